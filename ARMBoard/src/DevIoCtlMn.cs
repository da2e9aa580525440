using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
	public class DevIoCtlMn : IoCtlMn
	{
	}
}
