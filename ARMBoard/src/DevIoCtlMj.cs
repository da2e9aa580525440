using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
	public class DevIoCtlMj
	{
		/// <summary>
		/// SPI Transfer Size multiplier
		/// </summary>
		public const byte SETTRSZMUL = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public const byte RESERVED_01 = 1;
		/// <summary>
		/// Set extended superstate status mode
		/// </summary>
		public const byte SET_SSUPER_STATUS_MODE = 16;
		/// <summary>
		/// Serial loopback
		/// </summary>
		public const byte LOOPBACK = 64;
		/// <summary>
		/// SPI autonss
		/// </summary>
		public const byte SPI_AUTONSS = 65;
		/// <summary>
		/// Device should read and write without attempting LLC/DLL 
		/// </summary>
		public const byte RAWMODE = 66;
		/// <summary>
		/// SPI need to keep reading or else clock will stop 
		/// </summary>
		public const byte SPI_FILL_WRBUF_ON_RD = 67;
		/// <summary>
		/// Set EINT Sensitivity
		/// </summary>
		public const byte SET_EINT_SENSE = 68;
		/// <summary>
		/// Set EINT timeout
		/// </summary>
		public const byte SET_EINT_TIMEOUT = 69;
		/// <summary>
		/// Set testmode usage (DLL to be replaced by other test FW)
		/// </summary>
		public const byte SET_EINT_TESTMODE = 70;
		/// <summary>
		/// Set DLL mode, none, download, NCI 
		/// </summary>
		public const byte SET_DLLMODE = 71;
        /// <summary>
        /// Mask out I2C address for PN547 Family
        /// </summary>
        public const byte MASK_I2C_ADDRESS_PN547 = 72;
        /// <summary>
        /// Set I2C address (for device that can switch to DWL-mode)
        /// </summary>
        public const byte SET_I2C_ADDRESS = 73;
        /// <summary>
        /// Force read on external interrupt timeout(for ES1.2 slave loop)
        /// </summary>
        public const byte FORCE_READ_ON_EXT_TIMEOUT = 74;
        /// <summary>
        /// Enable EINT timeout monitor for asynchr. EINT handler
        /// </summary>
        public const byte ENABLE_ASYN_TASK_MONITOR = 75;
        /// <summary>
        /// Asynchr. EINT timeout millisecond (only runtime, not stored)
        /// </summary>
        public const byte ASYN_TASK_MONITOR_TIMEOUT = 76;
		/// <summary>
		/// EINT Sensetive state enabled state
		/// </summary>
		public const byte EINT_SENSE_ENABLE = 77;
        /// <summary>
        /// CRC operations enabled state
        /// </summary>
        public const byte CRC_ENABLE = 78;
        /// <summary>
        /// I2C atomic transfers enabled state
        /// </summary>
        public const byte I2C_ATOMIC_TRX_ENABLE = 79;
        /// <summary>
        /// I2C mask set address pin
        /// </summary>
        public const byte I2C_SET_ADDRSEL = 80;
        /// <summary>
        /// SPI DLL header router tout SOF bit in reception
        /// </summary>
        public const byte RX_DLL_SOF_OMIT = 81;
        /// <summary>
        /// SPI DLL header router tout SOF bit in transmission
        /// </summary>
        public const byte TX_DLL_SOF_OMIT = 82;
		/// <summary>
		/// Set New Logical address
		/// </summary>
		public const byte SET_LOGICAL_ID = 83;
        /// <summary>
        /// Enable/Disable HW flow control in HSU
        /// </summary>
        public const byte HW_CTL_FLOW = 84;
        /// <summary>
        /// Full duplex mode on SPI transports eg.: Nfc bridge
        /// </summary>
        public const byte FULL_DUPLEX_ENABLE = 85;
        /// <summary>
        /// Device bus speed
        /// </summary>
        public const byte SET_SPEED = 86;
        /// <summary>
        /// Device Atomic control line Wait
        /// </summary>
        public const byte WAIT = 87;
        /// <summary>
        /// Device get IRQ line level
        /// </summary>
        public const byte GET_IRQLVL = 88;
        /// <summary>
        /// Device wait for IRQ line
        /// </summary>
        public const byte WAIT_IRQ = 89;
        /// <summary>
        /// HSU suspend / resume receive function at byte
        /// </summary>
        public const byte SUSPEND_R_AT_BYTE = 90;
        /// <summary>
        /// HSU suspend / resume receive function at time
        /// </summary>
        public const byte SUSPEND_R_TIME = 91;
        /// <summary>
        /// Get current device bus speed
        /// </summary>
        public const byte GET_SPEED = 92;
        /// <summary>
        /// Device HSU HW control flow CTS enable/disable
        /// </summary>
        public const byte HW_CTL_FLOW_CTS = 93;
        /// <summary>
        /// Return not available eof (corrupted frames)
        /// </summary>
        public const byte HSU_EOF_N_BYTES = 94;
        /// <summary>
        /// HSU baudrate, databits and stopbitrate
        /// </summary>
        public const byte HSU_FORMAT = 95;
        /// <summary>
        /// Device get last received CRC value.
        /// </summary>
        public const byte GET_LAST_CRC = 96;
        /// <summary>
        /// SPI DLL header transmit present or stipped SOF bit
        /// </summary>
        public const byte TX_SOF_MODE = 97;
        /// <summary>
        /// GPIO Debouncer
        /// </summary>
        public const byte IRQ_FILTER = 98;
        /// <summary>
        /// DEV RNG
        /// </summary>
        public const byte DEV_RND = 99;
        /// <summary>
        /// Host transaction SOF check default behaviour
        /// </summary>
        public const byte SOFCHECK_TX = 100;
        /// <summary>
        /// GPIO Debouncer
        /// </summary>
        public const byte GET_IRQ_FLT_COUNT = 101;
	}
}
