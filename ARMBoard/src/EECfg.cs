using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of EEPROM configuration block operations
	/// </summary>
	public class EECfg
	{
	
        /// <summary>
        /// Open EE block from the host for arm to read
        /// </summary>
        public const byte AUTOLOAD_CFG = 2;
        /// <summary>
        /// Autoload variant selected by a switch.
        /// </summary>
        public const byte AUTOLOAD_CFG_SWITCH = 3;
        /// <summary>
        /// Disables autoload of the configuration block.
        /// </summary>
        public const byte NO_AUTOLOAD_CFG   = 4;
        /// <summary>
        /// Preload device configuration block and verify CRC before using it
        /// </summary>
        public const byte LOAD_CFG= 5;
		/// <summary>
		/// Open EE block on the host for arm to write, validate configuration block and write CRC value to eeprom
		/// </summary>
        public const byte STORE_CFG = 6;
	}
}
