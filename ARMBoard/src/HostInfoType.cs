using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Identifiers for host-side information queries; the value selects which entry is returned.
	/// </summary>
	public class HostInfoType
	{
		/// <summary>
		/// Identification of the PCLib Revision.
		/// </summary>
		public const byte PCLIB_SWID = 0;
	}
}
