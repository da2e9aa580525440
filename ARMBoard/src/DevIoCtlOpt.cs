using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
	public class DevIoCtlOpt : IoCtlOpt
	{
		/// <summary>
		/// Set no dlltype
		/// </summary>
		public const uint DEV_SET_DLLMODE_NONE = 0;
		/// <summary>
		/// Set download dlltype
		/// </summary>
		public const uint DEV_SET_DLLMODE_DNLD = 1;
		/// <summary>
		/// Set NCI dlltype
		/// </summary>
		public const uint DEV_SET_DLLMODE_NCI = 2;
		/// <summary>
		/// Set EINT Sensetivity
		/// </summary>
		public const uint EINT_SENSE_LEVEL_L = 1;
		/// <summary>
		/// Set EINT Sensetivity
		/// </summary>
		public const uint EINT_SENSE_LEVEL_H = 2;
		/// <summary>
		/// Set EINT Sensetivity
		/// </summary>
		public const uint EINT_SENSE_EDGE_F = 3;
		/// <summary>
		/// Set EINT Sensetivity
		/// </summary>
		public const uint EINT_SENSE_EDGE_R = 4;
        /// <summary>
        /// EINT Infinite timeout value
        /// </summary>
        public const uint EINT_TIMEOUT_INFINITE = 0xFFFF;
        /// <summary>
        /// SPI Transfer size multiplier default
        /// </summary>
        public const uint DEV_SETTRSZMUL_DEFAULT = 12;
        /// <summary>
        /// Extended superstate status mode: normal
        /// </summary>
        public const uint DEV_SET_SSUPER_STI_NORMAL = 1;
        /// <summary>
        /// Extended superstate status mode: watchdog feed
        /// </summary>
        public const uint DEV_SET_SSUPER_STI_WDFEED = 2;
        /// <summary>
        /// Extended superstate status mode: main
        /// </summary>
        public const uint DEV_SET_SSUPER_STI_MAIN = 3;

        /// <summary>
        /// I2C masked address bit defaults
        /// </summary>
        public const uint DEV_I2C_SET_ADDRSEL_00 = 0;
        /// <summary>
        /// I2C masked address bit defaults
        /// </summary>
        public const uint DEV_I2C_SET_ADDRSEL_01 = 1;
        /// <summary>
        /// I2C masked address bit defaults
        /// </summary>
        public const uint DEV_I2C_SET_ADDRSEL_10 = 2;
        /// <summary>
        /// I2C masked address bit defaults
        /// </summary>
        public const uint DEV_I2C_SET_ADDRSEL_11 = 3;
        /// <summary>
        /// I2C mandatory device ID address
        /// </summary>
        public const uint DEV_I2C_ADDR_DEVICE_ID_R = 0x7D;
        /// <summary>
        /// I2C mandatory device ID address
        /// </summary>
        public const uint DEV_I2C_ADDR_DEVICE_ID_W = 0x7C;

        /// <summary>
        /// HSU Parser databits 5
        /// </summary>
        public const uint HSU_FORMAT_DATABITS_5 = 0x00;
        /// <summary>
        /// HSU Parser databits 6
        /// </summary>
        public const uint HSU_FORMAT_DATABITS_6 = 0x01;
        /// <summary>
        /// HSU Parser databits 7
        /// </summary>
        public const uint HSU_FORMAT_DATABITS_7 = 0x02;
        /// <summary>
        /// HSU Parser databits 8
        /// </summary>
        public const uint HSU_FORMAT_DATABITS_8 = 0x03;
		/// <summary>
		/// HSU Parser databits mask
		/// </summary>
		public const uint HSU_FORMAT_DATABITS_MASK  = 0x0003;
		/// <summary>
		/// HSU Parser databits shift
		/// </summary>
		public const uint HSU_FORMAT_DATABITS_SHIFT = 0;
        /// <summary>
        /// HSU Parser stopbits 1
        /// </summary>
        public const uint HSU_FORMAT_STOPBIT_1 = (0 << 2);
        /// <summary>
        /// HSU Parser stopbits 2
        /// </summary>
        public const uint HSU_FORMAT_STOPBIT_2 = (1 << 2);
		/// <summary>
		/// HSU Parser stopbits mask
		/// </summary>
		public const uint HSU_FORMAT_STOPBIT_MASK  = 0x0004;
		/// <summary>
		/// HSU Parser stopbits shift
		/// </summary>
		public const uint HSU_FORMAT_STOPBIT_SHIFT = 1;
        /// <summary>
        /// HSU Parser Parity disable
        /// </summary>
        public const uint HSU_FORMAT_PARITY_DISABLE = (0 << 3);
        /// <summary>
        /// HSU Parser Parity odd
        /// </summary>
        public const uint HSU_FORMAT_PARITY_ODD = (1 << 3);
        /// <summary>
        /// HSU Parser Parity even
        /// </summary>
        public const uint HSU_FORMAT_PARITY_EVEN = (3 << 3);
        /// <summary>
        /// HSU Parser Parity stick 1
        /// </summary>
        public const uint HSU_FORMAT_PARITY_STICK_1 = (5 << 3);
        /// <summary>
        /// HSU Parser Parity stick 0
        /// </summary>
        public const uint HSU_FORMAT_PARITY_STICK_0 = (7 << 3);
		/// <summary>
		/// HSU Parser parity mask
		/// </summary>
		public const uint HSU_FORMAT_PARITY_MASK  = 0x0038;
		/// <summary>
		/// HSU Parser parity shift
		/// </summary>
		public const uint HSU_FORMAT_PARITY_SHIFT = 3;
	}
}
