using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// DUT host interface SPI mode.
	/// * Encode bit groups using DUTIO_DEV_MODE*
	/// * like specified in define header below and mask with redefined defines below
	/// </summary>
	public class DutIoMode
	{
		/// <summary>
		/// Device mode mask that selects the host interface operational mode: 
		/// 0: Void (default)
		/// 4: HSU bus in configuration-mode
		/// 5: HSU bus configured and in non-DLL-mode
		/// </summary>
		public const uint MODE_MASK        		= 0x0000000F;
        /// <summary>
        /// Mode mask shift
        /// </summary>
        public const int  MODE_SHIFT       		= 0; 
		/// <summary>
		/// Device DLL mode mask that selects the driver instance used for the host interface in specific operation modes: 
		/// 0: void (default)
		/// 1: DNLD: Download mode enabled
		/// 2: NCI: NCI packet router enabled
		/// </summary>
		public const uint DLLMODE_MASK     		= 0x00000070;
        /// <summary>
        /// DLL mode mask shift
        /// </summary>
        public const int  DLLMODE_SHIFT    		= 4;
        /// <summary>
        /// Loopback enable
        /// </summary>
   		public const uint LOOPBACK_MASK    		= 0x00000080;
        /// <summary>
        /// Raw mode enable: Device should read and write without attempting LLC/DLL 
        /// </summary>
   		public const uint RAWMODE_MASK			= 0x00000100;
        /// <summary>
        /// Enable SPI autonss
        /// </summary>
   		public const uint AUTONSS_MASK			= 0x00000200;
        /// <summary>
        /// SPI transaction ClockPolarity Low / High
        /// </summary>
   		public const uint CPOL_MASK				= 0x00000400;
        /// <summary>
        /// SPI transaction ClockPhase 1st Edge / 2nd Edge
        /// </summary>
   		public const uint CPHA_MASK				= 0x00000800;
        /// <summary>
        /// SPI content of the control byte transmitted after complerting the command 
        /// </summary>
   		public const uint CTLBYTE_MASK			= 0x000FF000;
        /// <summary>
        /// SPI control byte shift
        /// </summary>
		public const int  CTLBYTE_SHIFT		   	= 12;
		/// <summary>
		/// SPI bus speed
		/// </summary>
		public const uint SPEED_MASK			= 0x0FF00000;
        /// <summary>
        /// SPI bus speed shift
        /// </summary>
		public const int  SPEED_SHIFT			=  20;
        /// <summary>
        /// SPI bus speed minimal incremetn 0,5 MHz * 10
        /// </summary>
		public const uint SPEED_LSB				= 50000;
		/// <summary>
		/// EINT Timeout detector off
		/// </summary>
		public const uint IGNORE_EINT_TIMEOUT_MASK = 0x10000000;
		/// <summary>
		/// EINT Sensitive state enabled
		/// </summary>
		public const uint ENABLE_EINT_SENSE_MASK   = 0x20000000;
        /// <summary>
        /// CRC operations generation and monitoring
        /// </summary>
		public const uint ENABLE_CRC_MASK   	= 0x40000000;
        /// <summary>
        /// Selects interrupt line EXP_GROUP
        /// For access to the expansino board context of the ARM Module.
        /// 0: TRIGGER (default) / 1: IO_EXPANSION
        /// </summary>
		public const uint EXPG                  = 0x80000000;
		/// <summary>
		/// Expansion group mode mask
		/// </summary>
		public const uint EXPG_MASK             = 0x0000000F;
		/// <summary>
		/// Expansion group mode shift
		/// </summary>
		public const int  EXPG_SHIFT            = 0;
		/// <summary>
		/// hwctrl flow
		/// </summary>
		public const uint HW_CTRL_FLOW          = 0x0010;
        /// <summary>
        /// Full duplex mode in NCI(SPI) Interface
        /// </summary>
		public const uint FULLDUPLEX            = 0x0020;
        /// <summary>
        /// TX SOF bit
        /// </summary>
		public const uint TX_SOF_PRESENT        = 0x0040;
        /// <summary>
        /// RX SOF bit
        /// </summary>
        public const uint RX_SOF_PRESENT        = 0x0080;
        /// <summary>
        /// I2C Atomic transfers enabled
        /// </summary>
        public const uint I2C_ATOMIC_TRANSFER   = 0x0100;
        /// <summary>
        /// HSU HW flow control
        /// </summary>
        public const uint HW_CTRL_FLOW_CTS      = 0x0200;
		/// <summary>
		/// HSU Parser EOF stateful adjustment mask
		/// (i.e. when no eof was found after channel msg only)
		/// </summary>
		public const uint EOF_N_MASK            = 0x003C000;
		/// <summary>
		/// HSU stateful EOF shift
		/// </summary>
		public const int EOF_N_SHIFT            = 14;
		/// <summary>
		/// HSU Parser and rate mask
		/// </summary>
		public const uint HSUFMT_MASK           = 0x00FC0000;
		/// <summary>
		/// HSU Parser databits shift
		/// </summary>
		public const int HSUFMT_SHIFT           = 18;
    }
}
