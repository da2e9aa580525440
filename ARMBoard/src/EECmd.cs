using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of EEPROM commands
	/// </summary>
	public class EECmd
	{
		/// <summary>
		/// Execute sequential read operation from host EEPROM
		/// </summary>
		public const byte READ_SEQ = 0;
		/// <summary>
		/// Execute page write operation to host EEPROM
		/// </summary>
		public const byte WRITE_PAGE = 1;
	}
}
