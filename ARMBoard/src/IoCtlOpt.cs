using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
	public class IoCtlOpt
	{
		/// <summary>
		/// Reserved for future use only
		/// </summary>
		public const uint RESERVED_1 = 0;

		/// <summary>
		/// Not Applicable
		/// </summary>
		public const uint NOT_APPLICABLE = 0xFFFFFFFF;
	}
}
