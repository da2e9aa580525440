using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// Default call paramter size for electrical HW-function control
	/// </summary>
	public class IoLineCtlOpt
	{
		/// <summary>
		/// Not Applicable
		/// </summary>
		public const uint NOT_APPLICABLE = 0xFFFFFFFF;
		/// <summary>
		/// Trigger line ST1 triggered (low confirmed)
		/// </summary>
		public const uint TRIGGER_LINE_STATE_MASK = 0x80000000;

		/// <summary>
		/// 1 uS
		/// </summary>
		public const uint VEN_1_US = 1;
		/// <summary>
		/// 50 uS
		/// </summary>
		public const uint VEN_50_US = 50;
		/// <summary>
		/// 500 uS
		/// </summary>
		public const uint VEN_500_US = 500;
		/// <summary>
		/// 1 mS
		/// </summary>
		public const uint VEN_1_MS = 1000;
		/// <summary>
		/// 50 mS
		/// </summary>
		public const uint VEN_50_MS = 50000;
		/// <summary>
		/// 500 mS
		/// </summary>
		public const uint VEN_500_MS = 500000;
		/// <summary>
		/// 1 S
		/// </summary>
		public const uint VEN_1_S = 1000000;
		/// <summary>
		/// 1 uS min
		/// </summary>
		public const uint VEN_MIN = 1;
		/// <summary>
		/// 1 S max duration
		/// </summary>
		public const uint VEN_MAX = 1000000;
		/// <summary>
		/// 50 mS default duration
		/// </summary>
		public const uint VEN_DEFAULT = 50000;
		/// <summary>
		/// Mximum time in uS
		/// </summary>
		public const uint PWR_REQ_MAX = 100000;
		/// <summary>
		/// infinity 
		/// </summary>
		public const uint PWR_REQ_INFINITE = 0xFFFFFFFF;
		/// <summary>
		/// Mximum time in uS
		/// </summary>
		public const uint CLK_REQ_MAX = 100000;
		/// <summary>
		/// infinity 
		/// </summary>
		public const uint CLK_REQ_INFINITE = 0xFFFFFFFF;
		/// <summary>
		/// Mximum time in uS
		/// </summary>
		public const uint TX_PWR_REQ_MAX = 100000;
		/// <summary>
		/// infinity 
		/// </summary>
		public const uint TX_PWR_REQ_INFINITE = 0xFFFFFFFF;
		/// <summary>
		/// LLC (USB)
		/// </summary>
		public const uint MUX0 = 0;
		/// <summary>
		/// JTAG (Cortex)
		/// </summary>
		public const uint MUX1 = 1;
		/// <summary>
		/// SWP (libnfc)
		/// </summary>
		public const uint MUX2 = 2;
		/// <summary>
		/// HOST (SPI/HSU)
		/// </summary>
		public const uint MUX3 = 3;

        /// <summary>
        /// Exp 1. flags Operation
        /// </summary>
        public const uint EXP_1_NONE = 0;
        /// <summary>
        /// Setting all eight expansion 1 flags at once.
        /// </summary>
        public const uint EXP_1_ALL  = 0xFF;
		/// <summary>
		/// Power-enable and voltage-select flags for expansion 1; OR them together to build the
		/// option value.
		/// </summary>
		public const uint EXP_1_EN_VBAT      		 = 1 << 0;
		public const uint EXP_1_EN_PVDD      		 = 1 << 1;
		public const uint EXP_1_EN_SIM_PMUVCC 		 = 1 << 2;
		public const uint EXP_1_VBAT_2V5     		 = 1 << 3;
		public const uint EXP_1_PVDD_3V0     		 = 1 << 4;
		public const uint EXP_1_PMUVCC_3V0   		 = 1 << 5;
		public const uint EXP_1_VBAT_2V2     		 = 1 << 6;
        /// <summary>
        /// Top bit of the 0xFF expansion 1 range.
        /// </summary>
        public const uint EXP_1_SVDD_PWR_REQ_LPC     = 1 << 7;

		/// <summary>
		/// A second naming of the same expansion 1 bits 0 to 6 for the MFET variant; these overlap
		/// the flags above, so only one set applies to a given board.
		/// </summary>
		public const uint EXP_1_EN197_1       		 = 1 << 0;
		public const uint EXP_1_EN199_1       		 = 1 << 1;
		public const uint EXP_1_EN199_2       		 = 1 << 2;
		public const uint EXP_1_VBAT_VBAT2_MFET 	 = 1 << 3;
		public const uint EXP_1_PVDD_MFET       	 = 1 << 4;
		public const uint EXP_1_PMUVCC_MFET     	 = 1 << 5;
		public const uint EXP_1_VBAT_VBAT2_MFET2	 = 1 << 6;


        /// <summary>
        /// HW Expansion 2 No Operation
        /// </summary>
		public const uint EXP_2_NONE = 0;
        /// <summary>
        /// HW Expansion 2 Complete Operation
        /// </summary>
        public const uint EXP_2_ALL  = 0xFF;
		/// <summary>
		/// Expansion 2 flags, one per bit within EXP_2_ALL; combine them with OR.
		/// </summary>
		public const uint EXP_2_AVDD_TO_VDD		= 1 << 0;
		public const uint EXP_2_DVDD_TO_VDD     = 1 << 1;
        /// <summary>
        /// Bits 3 to 7 are host interface selection lines 1 to 5.
        /// </summary>
        public const uint EXP_2_INPUT_CLK_CTRL  = 1 << 2;
        public const uint EXP_2_HOST_IF_SEL1    = 1 << 3;
		public const uint EXP_2_HOST_IF_SEL2    = 1 << 4;
        public const uint EXP_2_HOST_IF_SEL3    = 1 << 5;
        public const uint EXP_2_HOST_IF_SEL4    = 1 << 6;
        public const uint EXP_2_HOST_IF_SEL5    = 1 << 7;

        /// <summary>
        /// HW Expansion 3 No Operation
        /// </summary>
		public const uint EXP_3_NONE = 0;
        /// <summary>
        /// HW Expansion 3 Complete Operation
        /// </summary>
        public const uint EXP_3_ALL  = 0xFF;
		/// <summary>
		/// Expansion 3 flags, one per bit within EXP_3_ALL; bits 3 to 7 carry no named function.
		/// </summary>
		public const uint EXP_3_SIM_PRESENT		= 1 << 0;
		public const uint EXP_3_WKUP_REQUEST    = 1 << 1;
        public const uint EXP_3_RELAY_TVDD_EXT  = 1 << 2;
        public const uint EXP_3_B3              = 1 << 3;
		public const uint EXP_3_B4              = 1 << 4;
        public const uint EXP_3_B5              = 1 << 5;
        public const uint EXP_3_B6              = 1 << 6;
        /// <summary>
        /// Highest bit covered by EXP_3_ALL.
        /// </summary>
        public const uint EXP_3_B7              = 1 << 7;
    }
}
