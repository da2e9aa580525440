using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
	public class IoLineCtlCode
	{
		/// <summary>
		/// ATMEL MUX
		/// </summary>
		public const byte MUX                   = 0;
		/// <summary>
		/// *	TVDD (VEN1) ON/OFF, LOW/HIGH, ON/OFF-PULSE
		/// </summary>
		public const byte VEN                   = 4;
		/// <summary>
		/// *	TVDD (VEN) ON-PULSE width in µs 
		/// </summary>
		public const byte VEN_PULSE_WIDTH       = 5;
		/// <summary>
		/// *	DWL-REQ ON/OFF, LOW/HIGH, ON/OFF-PULSE
		/// </summary>
		public const byte DWL_REQ               = 8;
		/// <summary>
		/// *	CLK-REQ
		/// </summary>
		public const byte CLK_REQ               = 12;
		/// <summary>
		/// *	CLK-REQ ON delay in µs
		/// </summary>
		public const byte CLK_REQ_DELAY         = 13;
		/// <summary>
		/// *	PWR-REQ ON/OFF, LOW/HIGH, ON/OFF-PULSE
		/// </summary>
		public const byte PWR_REQ               = 16;
		/// <summary>
		/// *	PWR-REQ ON delay in µs
		/// </summary>
		public const byte PWR_REQ_DELAY         = 20;
		/// <summary>
		/// *	PMU VCC (SVDD) ON/OFF
		/// </summary>
		public const byte PMUVCC                = 24;
		/// <summary>
		/// *	Host Interface Selection
		/// </summary>
		public const byte HOST_IF_SEL_7         = 24;
		/// <summary>
		/// *	CLK_CTL function line (shared HIF)
		/// </summary>
		public const byte CLK_CTL               = 25;
		/// <summary>
		/// *	VBAT2 (PWR_CTL) function line (shared HIF)
		/// </summary>
		public const byte PWR_CTL               = 26;
		/// <summary>
		/// *	Host Interface Selection
		/// </summary>
		public const byte HOST_IF_SEL_6         = 26;
		/// <summary>
		/// *	Enable component states of CLK/PWR HW control
		/// </summary>
		public const byte PWR_CLK_CTL_ENABLESTATE = 27;
        /// <summary>
        /// *	CLK-REQ frequency
        /// </summary>
        public const byte CLK_REQ_FREQUENCY     = 28;
        /// <summary>
        /// Reserved
        /// </summary>
        public const byte RESERVED_1D           = 29;
        /// <summary>
        /// *	Control EXP Board 1 MFET Flags
        /// </summary>
        public const byte CTL_EXP_1              = 30;
        /// <summary>
        /// *	Control EXP Board 2 DVDD/AVDD Flags
        /// </summary>
        public const byte CTL_EXP_2              = 31;
        /// <summary>
        /// *	Host Interface Selection
        /// </summary>
        public const byte HOST_IF_SEL_8         = 32;
        /// <summary>
        /// *	TVDD_PU (VEN2) ON/OFF
        /// </summary>
        public const byte TX_PWR_CTL            = 33;
        /// <summary>
        /// *	TVDD_PU (VEN2) ON-PULSE width in µs 
        /// </summary>
        public const byte TX_PWR_REQ_DELAY      = 34;
        /// <summary>
        /// *	TX_PWR_REQ ON/OFF, LOW/HIGH, ON/OFF-PULSE
        /// </summary>
        public const byte TX_PWR_REQ            = 35;
        /// <summary>
        /// User trigger line reflection
        /// </summary>
        public const byte CTL_TRIGGER           = 36;
        /// <summary>
        /// *	Control EXP Board 3 Flags
        /// </summary>
        public const byte CTL_EXP_3             = 37;
	}
}
