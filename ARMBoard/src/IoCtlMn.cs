using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
	public class IoCtlMn
	{
		/// <summary>
		/// Disable
		/// </summary>
		public const byte DISABLE = 0;
		/// <summary>
		/// Enable
		/// </summary>
		public const byte ENABLE = 1;
		/// <summary>
		/// Nothing
		/// </summary>
		public const byte VOID = 255;
	}
}
