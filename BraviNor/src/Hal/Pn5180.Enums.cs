using System;
using System.Dynamic;

namespace BraviNor.Hal
{
    public partial class Pn5180 : Generic
    {
        /// <summary>
        /// Receive settings occupy 0x80 to 0x9C, with the high bit set, so they never collide with
        /// TxConfig values. The low seven bits follow the TxConfig numbering: 0x8D here and 0x0D
        /// there are both ISO15693 at 26 kbps. Keep the two enums aligned when adding entries.
        /// </summary>
        public enum RxConfig : byte
        {
            RX_ISO14443A_106_MANCH_SUBC = 0x80,	//!< RxConfig: ISO14443A Compliant, 106 kbps, Manchester Mod w/subcarrier                       
            RX_ISO14443A_212_BPSK = 0x81,	        //!< RxConfig: ISO14443A Compliant, 212 kbps,
            RX_ISO14443A_424_BPSK = 0x82,	        //!< RxConfig: ISO14443A Compliant, 424 kbps,
            RX_ISO14443A_848_BPSK = 0x83,	        //!< RxConfig: ISO14443A Compliant, 848 kbps,
            RX_ISO14443B_106_BPSK = 0x84,	        //!< RxConfig: ISO14443B Compliant, 106 kbps,
            RX_ISO14443B_212_BPSK = 0x85,	        //!< RxConfig: ISO14443B Compliant, 212 kbps,
            RX_ISO14443B_424_BPSK = 0x86,	        //!< RxConfig: ISO14443B Compliant, 424 kbps,
            RX_ISO14443B_848_BPSK = 0x87,	        //!< RxConfig: ISO14443B Compliant, 848 kbps,
            RX_FELICA_212 = 0x88,	                //!< RxConfig: FeliCa Compliant, 212 kbps,
            RX_FELICA_424 = 0x89,	                //!< RxConfig: FeliCa Compliant, 424 kbps,
            RX_NFC_AI_106 = 0x8A,	                //!< RxConfig: NFCIP1 Active Initiator Compliant, 106 kbps,
            RX_NFC_AI_212 = 0x8B,	                //!< RxConfig: NFCIP1 Active Initiator Compliant, 212 kbps,
            RX_NFC_AI_424 = 0x8C,	                //!< RxConfig: NFCIP1 Active Initiator Compliant, 424 kbps,
            RX_ISO15693_26_1OF4_SC = 0x8D,	        //!< RxConfig: ISO15693 Compliant, 26 kbps, 1 out of 4,
            RX_ISO15693_53_1OF4_SC = 0x8E,	        //!< RxConfig: ISO15693 Compliant, 53 kbps, 1 out of 4,
            RX_ISO180003M3_106_MANCH424_4_PERIOD = 0x8F,    //!< RxConfig: ISO180003M3 Compliant, 106 kbps,
            RX_ISO180003M3_212_MANCH424_2_PERIOD = 0x90,    //!< RxConfig: ISO180003M3 Compliant, 212 kbps,
            RX_ISO180003M3_212_MANCH848_4_PERIOD = 0x91,    //!< RxConfig: ISO180003M3 Compliant, 212 kbps,
            RX_ISO180003M3_424_MANCH848_2_PERIOD = 0x92,    //!< RxConfig: ISO180003M3 Compliant, 424 kbps,
            RX_ISO14443A_PICC_106_MILLER = 0x93,	//!< RxConfig: ISO14443A Compliant, 106 kbps, Miller                            
            RX_ISO14443A_PICC_212_MILLER = 0x94,	//!< RxConfig: ISO14443A Compliant, 212 kbps, Miller                            
            RX_ISO14443A_PICC_424_MILLER = 0x95,	//!< RxConfig: ISO14443A Compliant, 424 kbps, Miller                            
            RX_ISO14443A_PICC_848_MILLER = 0x96,	//!< RxConfig: ISO14443A Compliant, 848 kbps, Miller                            
            RX_NFC_PT_212 = 0x97,	                //!< RxConfig: NFCIP1 Passive Target Compliant, 212 kbps,                               
            RX_NFC_PT_424 = 0x98,	                //!< RxConfig: NFCIP1 Passive Target Compliant, 424 kbps,
            RX_NFC_AT_106 = 0x99,	                //!< RxConfig: NFCIP1 Active Target Compliant, 106 kbps,                               
            RX_NFC_AT_212 = 0x9A,	                //!< RxConfig: NFCIP1 Active Target Compliant, 212 kbps,                               
            RX_NFC_AT_424 = 0x9B,	                //!< RxConfig: NFCIP1 Active Target Compliant, 424 kbps,
            RX_GTM_All_All = 0x9C	                //!< RxConfig: Test mode for RF settings
        }

        /// <summary>
        /// DEFAULT and TIMER_NOSTART share 0x00, so ToString on a zero value may print either name.
        /// TIMER_START (0x10) and RX_NO_TIMEOUT (0x20) are separate bits and can be combined with a
        /// bitwise OR. The enum has no Flags attribute, so combined values such as 0x30 print as
        /// plain numbers.
        /// </summary>
        public enum RxTxOption : Byte
        {
            DEFAULT = 0x00,
            /// <summary>
            /// Same value as DEFAULT: leaving the timer unstarted is the zero setting.
            /// </summary>
            TIMER_NOSTART = 0x00,
            TIMER_START = 0x10,
            RX_NO_TIMEOUT = 0x20
        }

        /// <summary>
        /// Transmit settings occupy 0x00 to 0x1C with the high bit clear. 0x11 and 0x12 have no
        /// member, so numbering jumps from 0x10 to the PICC entries at 0x13. Casting an arbitrary
        /// byte into this enum can produce a value with no name.
        /// </summary>
        public enum TxConfig : Byte
        {
            TX_ISO14443A_106_Miller = 0x00,  // TxConfig: ISO14443A Compliant, 106kbps, Miller w/o subcarrier                       
            TX_ISO14443A_212_Miller = 0x01,  // TxConfig: ISO14443A Compliant, 212kbps, Miller w/o subcarrier,                      
            TX_ISO14443A_424_Miller = 0x02,	 // TxConfig: ISO14443A Compliant, 424kbps, Miller w/o subcarrier,                      
            TX_ISO14443A_848_Miller = 0x03,  // TxConfig: ISO14443A Compliant, 848kbps, Miller w/o subcarrier,
            TX_ISO14443B_106_NRZ = 0x04,	// TxConfig: ISO14443B Compliant, 106kbps, 
            TX_ISO14443B_212_NRZ = 0x05,	// TxConfig: ISO14443B Compliant, 212kbps, 
            TX_ISO14443B_424_NRZ = 0x06,	// TxConfig: ISO14443B Compliant, 424kbps, 
            TX_ISO14443B_848_NRZ = 0x07,	// TxConfig: ISO14443B Compliant, 848kbps,
            TX_FELICA_212 = 0x08,	                // TxConfig: FeliCa Compliant, 212kbps,
            TX_FELICA_424 = 0x09,	                // TxConfig: FeliCa Compliant, 424kbps,
            TX_NFC_AI_106_106 = 0x0A,	// TxConfig: NFCIP1 Active Initiator Compliant, 106kbps, 106kbps 
            TX_NFC_AI_212_212 = 0x0B,	// TxConfig: NFCIP1 Active Initiator Compliant, 212kbps, 212kbps
            TX_NFC_AI_424_424 = 0x0C,	// TxConfig: NFCIP1 Active Initiator Compliant, 424kbps, 424kbps
            TX_ISO15693_26_1OF4_ASK100 = 0x0D,	//TxConfig: ISO15693 Compliant, 26kbps, 1 out of 4, 100% Asc                       
            TX_ISO15693_26_1OF4_ASK10 = 0x0E,	//TxConfig: ISO15693 Compliant, 26kbps, 1 out of 4, 10% Asc                       
            TX_ISO180003M3_TARI_18_88_ASK = 0x0F,	//TxConfig: ISO180003M3 Compliant, PQASK, 18.88 kbps, Tari 18.88 us, ASK         
            TX_ISO180003M3_TARI_9_44_ASK = 0x10,	//TxConfig: ISO180003M3 Compliant, PQASK, 9.44 kbps, Tari 9.44 us, ASK           
            TX_ISO14443A_PICC_106_MANCH_SUBC = 0x13,//TxConfig: ISO14443A Compliant, 106kbps transmission in PICC Mode                 
            TX_ISO14443A_PICC_212_BPSK = 0x14,	// TxConfig: ISO14443A Compliant, 212kbps transmission in PICC Mode                
            TX_ISO14443A_PICC_424_BPSK = 0x15,	// TxConfig: ISO14443A Compliant, 424kbps transmission in PICC Mode                
            TX_ISO14443A_PICC_848_BPSK = 0x16,	// TxConfig: ISO14443A Compliant, 848kbps transmission in PICC Mode                
            TX_NFC_PT_212 = 0x17,	        //TxConfig: NFCIP1 Passive Target Compliant, 212 kbps
            TX_NFC_PT_424 = 0x18,	        //TxConfig: NFCIP1 Passive Target Compliant, 424 kbps
            TX_NFC_AT_106 = 0x19,	        //TxConfig: NFCIP1 Active Target Compliant, 106 kbps
            TX_NFC_AT_212 = 0x1A,	        //TxConfig: NFCIP1 Active Target Compliant, 212 kbps
            TX_NFC_AT_424 = 0x1B,	        //TxConfig: NFCIP1 Active Target Compliant, 424 kbps
            TX_GTM_All_All = 0x1C	        //TxConfig: Test mode for all RF settings
        }

        #region pn5180RegisterMap

        /// <summary>
        /// Addresses the code reads but never writes. Each value matches the member of the same
        /// base name in the register enum, such as IRQ_STATUS at 0x02.
        /// </summary>
        public enum readOnlyRegister : byte
        {
            IRQ_STATUS_RO = 0x02,
            TIMER0_STATUS_RO = 0x08,
            TIMER1_STATUS_RO = 0x09,
            TIMER2_STATUS_RO = 0x0A,
            RX_STATUS_RO = 0x13,
            RF_STATUS_RO = 0x1D,
            SYSTEM_STATUS_RO = 0x24
        }

        /// <summary>
        /// Writable register addresses. The values are unique, but they are not listed in ascending
        /// order. Extended addresses 0x80 to 0x8C are interleaved with 0x2E to 0x3B, so never rely
        /// on declaration order, or on casting an index, to walk the map.
        /// </summary>
        public enum readWriteRegister : byte
        {
            SYSTEM_CONFIG_RW = 0x00,
            TRANSCEIVER_CONFIG_RW = 0x04,
            PADCONFIG_REG_RW = 0x05,
            PADIN_REG_RW = 0x06,
            PADOUT_REG_RW = 0x07,
            TIMER0_RELOAD_RW = 0x0B,
            TIMER1_RELOAD_RW = 0x0C,
            TIMER2_RELOAD_RW = 0x0D,
            TIMER0_CONFIG_RW = 0x0E,
            TIMER1_CONFIG_RW = 0x0F,
            TIMER2_CONFIG_RW = 0x10,
            RX_WAIT_CONFIG_RW = 0x11,
            CRC_RX_CONFIG_RW = 0x12,
            TX_UNDERSHOOT_CONFIG_RW = 0x14,
            TX_OVERSHOOT_CONFIG_RW = 0x15,
            TX_DATA_MOD_RW = 0x16,
            TX_WAIT_CONFIG_RW = 0x17,
            TX_CONFIG_RW = 0x18,
            CRC_TX_CONFIG_RW = 0x19,
            SIGPRO_CONFIG_RW = 0x1A,
            SIGPRO_CM_CONFIG_RW = 0x1B,
            SIGPRO_RM_CONFIG_RW = 0x1C,
            AGC_CONFIG_RW = 0x1E,
            AGC_VALUE_RW = 0x1F,
            ANA_RF_CONTROL_TX_RW = 0x20,
            ANA_RF_CONTROL_TX_CLK_RW = 0x21,
            ANA_RF_CONTROL_RX_RW = 0x22,
            LD_CONTROL_RW = 0x23,
            TEMP_CONTROL_RW = 0x25,
            TRANSCEIVER_CONFIG_EXT_RW = 0x2A,
            AGC_CONFIG0_EXT_RW = 0x2B,
            AGC_CONFIG1_EXT_RW = 0x2C,
            ANA_RX_EXT_RW = 0x2D,
            ANA_RX_POWER_CONTROL_EXT_RW = 0x2E,
            /// <summary>
            /// 0x80 sits between 0x2E and 0x2F in this list. The order follows grouping rather than
            /// address.
            /// </summary>
            ANA_TX_AMPLITUDE_EXT_RW = 0x80,
            ANA_TX_CONTROL_EXT_RW = 0x2F,
            CLOCK_CONTROL_EXT_RW = 0x81,
            DPLL_CONTROL_EXT_RW = 0x30,
            DPLL_GEAR_EXT_RW = 0x82,
            DPLL_INIT_EXT_RW = 0x31,
            DPLL_INIT_FREQ_EXT_RW = 0x32,
            MISC_CONTROL_EXT_RW = 0x33,
            PAD_CONFIG_EXT_RW = 0x34,
            ANA_AGC_EXT_RW = 0x35,
            TX_CONTROL_EXT_RW = 0x36,
            SIGPRO_CM_CONFIG_EXT_RW = 0x37,
            SIGPRO_CM_CONFIG2_EXT_RW = 0x38,
            SIGPRO_RM_CONFIG_EXT_RW = 0x39,
            RX_CONFIG_REG_EXT_RW = 0x3A,
            TX_WATERLEVEL_EXT_RW = 0x87,
            RX_WATERLEVEL_EXT_RW = 0x88,
            RF_CONTROL_EXT_RW = 0x89,
            TX_DATA_MOD_EXT_RW = 0x3B,
            TX_FRAME_CONFIG_EXT_RW = 0x3C,
            TX_SYMBOL_CONFIG_EXT_RW = 0x3D,
            TX_SYMBOL0_DEF_EXT_RW = 0x3E,
            TX_SYMBOL1_DEF_EXT_RW = 0x3F,
            TX_SYMBOL23_DEF_EXT_RW = 0x40,
            TX_SYMBOL01_MOD_EXT_RW = 0x41,
            TX_SYMBOL23_MOD_EXT_RW = 0x42,
            CLIF_TBVALUE_REG_EXT_RW = 0x8A,
            CLIF_DACCONTROL_REG_EXT_RW = 0x8B,
            CLIF_TBCONTROL_REG_EXT_RW = 0x8C
        }

        /// <summary>
        /// Same addresses as readWriteRegister, minus SYSTEM_CONFIG, TRANSCEIVER_CONFIG, the PAD
        /// registers 0x05 to 0x07, the TIMERn_CONFIG registers, DPLL_CONTROL_EXT (0x30) and
        /// RF_CONTROL_EXT (0x89). Unlike its parent list, this one is sorted by address. If
        /// readWriteRegister gains an entry, decide separately whether it belongs here.
        /// </summary>
        public enum readWriteRegisterWOImplementation : byte
        {
            TIMER0_RELOAD_RW = 0x0B,
            TIMER1_RELOAD_RW = 0x0C,
            TIMER2_RELOAD_RW = 0x0D,
            RX_WAIT_CONFIG_RW = 0x11,
            CRC_RX_CONFIG_RW = 0x12,
            TX_UNDERSHOOT_CONFIG_RW = 0x14,
            TX_OVERSHOOT_CONFIG_RW = 0x15,
            TX_DATA_MOD_RW = 0x16,
            TX_WAIT_CONFIG_RW = 0x17,
            TX_CONFIG_RW = 0x18,
            CRC_TX_CONFIG_RW = 0x19,
            SIGPRO_CONFIG_RW = 0x1A,
            SIGPRO_CM_CONFIG_RW = 0x1B,
            SIGPRO_RM_CONFIG_RW = 0x1C,
            AGC_CONFIG_RW = 0x1E,
            AGC_VALUE_RW = 0x1F,
            ANA_RF_CONTROL_TX_RW = 0x20,
            ANA_RF_CONTROL_TX_CLK_RW = 0x21,
            ANA_RF_CONTROL_RX_RW = 0x22,
            LD_CONTROL_RW = 0x23,
            TEMP_CONTROL_RW = 0x25,
            TRANSCEIVER_CONFIG_EXT_RW = 0x2A,
            AGC_CONFIG0_EXT_RW = 0x2B,
            AGC_CONFIG1_EXT_RW = 0x2C,
            ANA_RX_EXT_RW = 0x2D,
            ANA_RX_POWER_CONTROL_EXT_RW = 0x2E,
            ANA_TX_CONTROL_EXT_RW = 0x2F,
            DPLL_INIT_EXT_RW = 0x31,
            DPLL_INIT_FREQ_EXT_RW = 0x32,
            MISC_CONTROL_EXT_RW = 0x33,
            PAD_CONFIG_EXT_RW = 0x34,
            ANA_AGC_EXT_RW = 0x35,
            TX_CONTROL_EXT_RW = 0x36,
            SIGPRO_CM_CONFIG_EXT_RW = 0x37,
            SIGPRO_CM_CONFIG2_EXT_RW = 0x38,
            SIGPRO_RM_CONFIG_EXT_RW = 0x39,
            RX_CONFIG_REG_EXT_RW = 0x3A,
            TX_DATA_MOD_EXT_RW = 0x3B,
            TX_FRAME_CONFIG_EXT_RW = 0x3C,
            TX_SYMBOL_CONFIG_EXT_RW = 0x3D,
            TX_SYMBOL0_DEF_EXT_RW = 0x3E,
            TX_SYMBOL1_DEF_EXT_RW = 0x3F,
            TX_SYMBOL23_DEF_EXT_RW = 0x40,
            TX_SYMBOL01_MOD_EXT_RW = 0x41,
            TX_SYMBOL23_MOD_EXT_RW = 0x42,
            ANA_TX_AMPLITUDE_EXT_RW = 0x80,
            CLOCK_CONTROL_EXT_RW = 0x81,
            DPLL_GEAR_EXT_RW = 0x82,
            TX_WATERLEVEL_EXT_RW = 0x87,
            RX_WATERLEVEL_EXT_RW = 0x88,
            CLIF_TBVALUE_REG_EXT_RW = 0x8A,
            CLIF_DACCONTROL_REG_EXT_RW = 0x8B,
            CLIF_TBCONTROL_REG_EXT_RW = 0x8C
        }

        /// <summary>
        /// Same addresses as readWriteRegister, minus only the pad registers PADCONFIG_REG,
        /// PADIN_REG and PADOUT_REG (0x05 to 0x07). The order of the other entries matches
        /// readWriteRegister.
        /// </summary>
        public enum readWriteRegisterWOVirtual : byte
        {
            SYSTEM_CONFIG_RW = 0x00,
            TRANSCEIVER_CONFIG_RW = 0x04,
            TIMER0_RELOAD_RW = 0x0B,
            TIMER1_RELOAD_RW = 0x0C,
            TIMER2_RELOAD_RW = 0x0D,
            TIMER0_CONFIG_RW = 0x0E,
            TIMER1_CONFIG_RW = 0x0F,
            TIMER2_CONFIG_RW = 0x10,
            RX_WAIT_CONFIG_RW = 0x11,
            CRC_RX_CONFIG_RW = 0x12,
            TX_UNDERSHOOT_CONFIG_RW = 0x14,
            TX_OVERSHOOT_CONFIG_RW = 0x15,
            TX_DATA_MOD_RW = 0x16,
            TX_WAIT_CONFIG_RW = 0x17,
            TX_CONFIG_RW = 0x18,
            CRC_TX_CONFIG_RW = 0x19,
            SIGPRO_CONFIG_RW = 0x1A,
            SIGPRO_CM_CONFIG_RW = 0x1B,
            SIGPRO_RM_CONFIG_RW = 0x1C,
            AGC_CONFIG_RW = 0x1E,
            AGC_VALUE_RW = 0x1F,
            ANA_RF_CONTROL_TX_RW = 0x20,
            ANA_RF_CONTROL_TX_CLK_RW = 0x21,
            ANA_RF_CONTROL_RX_RW = 0x22,
            LD_CONTROL_RW = 0x23,
            TEMP_CONTROL_RW = 0x25,
            TRANSCEIVER_CONFIG_EXT_RW = 0x2A,
            AGC_CONFIG0_EXT_RW = 0x2B,
            AGC_CONFIG1_EXT_RW = 0x2C,
            ANA_RX_EXT_RW = 0x2D,
            ANA_RX_POWER_CONTROL_EXT_RW = 0x2E,
            ANA_TX_AMPLITUDE_EXT_RW = 0x80,
            ANA_TX_CONTROL_EXT_RW = 0x2F,
            CLOCK_CONTROL_EXT_RW = 0x81,
            DPLL_CONTROL_EXT_RW = 0x30,
            DPLL_GEAR_EXT_RW = 0x82,
            DPLL_INIT_EXT_RW = 0x31,
            DPLL_INIT_FREQ_EXT_RW = 0x32,
            MISC_CONTROL_EXT_RW = 0x33,
            PAD_CONFIG_EXT_RW = 0x34,
            ANA_AGC_EXT_RW = 0x35,
            TX_CONTROL_EXT_RW = 0x36,
            SIGPRO_CM_CONFIG_EXT_RW = 0x37,
            SIGPRO_CM_CONFIG2_EXT_RW = 0x38,
            SIGPRO_RM_CONFIG_EXT_RW = 0x39,
            RX_CONFIG_REG_EXT_RW = 0x3A,
            TX_WATERLEVEL_EXT_RW = 0x87,
            RX_WATERLEVEL_EXT_RW = 0x88,
            RF_CONTROL_EXT_RW = 0x89,
            TX_DATA_MOD_EXT_RW = 0x3B,
            TX_FRAME_CONFIG_EXT_RW = 0x3C,
            TX_SYMBOL_CONFIG_EXT_RW = 0x3D,
            TX_SYMBOL0_DEF_EXT_RW = 0x3E,
            TX_SYMBOL1_DEF_EXT_RW = 0x3F,
            TX_SYMBOL23_DEF_EXT_RW = 0x40,
            TX_SYMBOL01_MOD_EXT_RW = 0x41,
            TX_SYMBOL23_MOD_EXT_RW = 0x42,
            CLIF_TBVALUE_REG_EXT_RW = 0x8A,
            CLIF_DACCONTROL_REG_EXT_RW = 0x8B,
            CLIF_TBCONTROL_REG_EXT_RW = 0x8C
        }

        // Please note that not all registers are implemented as real registers.
        public enum register : byte
        {
            /// <summary>
            /// Full address map, covering read-only, writable and extended registers. Names ending
            /// in RFU here share their values with the _EXT_RW names in the other enums, for
            /// example 0x2A is both TRANSCEIVER_CONFIG_RFU and TRANSCEIVER_CONFIG_EXT_RW. Compare
            /// by numeric value, never by name, when converting between these enums.
            /// </summary>
            SYSTEM_CONFIG = 0x00,
            /// <summary>
            /// The spelling IRQ_ENABLLE is part of the public name. Renaming it breaks any caller
            /// that refers to it.
            /// </summary>
            IRQ_ENABLLE = 0x01,
            IRQ_STATUS = 0x02,
            IRQ_SET_CLEAR = 0x03,
            TRANSCEIVER_CONFIG = 0x04,
            PADCONFIG_REG = 0x05,
            PADIN_REG = 0x06,
            PADOUT_REG = 0x07,
            TIMER0_STATUS = 0x08,
            TIMER1_STATUS = 0x09,
            TIMER2_STATUS = 0x0A,
            TIMER0_RELOAD = 0x0B,
            TIMER1_RELOAD = 0x0C,
            TIMER2_RELOAD = 0x0D,
            TIMER0_CONFIG = 0x0E,
            TIMER1_CONFIG = 0x0F,
            TIMER2_CONFIG = 0x10,
            RX_WAIT_CONFIG = 0x11,
            CRC_RX_CONFIG = 0x12,
            RX_STATUS = 0x13,
            TX_UNDERSHOOT_CONFIG = 0x14,
            TX_OVERSHOOT_CONFIG = 0x15,
            TX_DATA_MOD = 0x16,
            TX_WAIT_CONFIG = 0x17,
            TX_CONFIG = 0x18,
            CRC_TX_CONFIG = 0x19,
            SIGPRO_CONFIG = 0x1A,
            SIGPRO_CM_CONFIG = 0x1B,
            SIGPRO_RM_CONFIG = 0x1C,
            RF_STATUS = 0x1D,
            AGC_CONFIG = 0x1E,
            AGC_VALUE = 0x1F,
            ANA_RF_CONTROL_TX = 0x20,
            ANA_RF_CONTROL_TX_CLK = 0x21,
            ANA_RF_CONTROL_RX = 0x22,
            LD_CONTROL = 0x23,
            SYSTEM_STATUS = 0x24,
            TEMP_CONTROL = 0x25,
            AGC_REF_CONFIG = 0x26,
            TXOCP_CONTROL = 0x27,
            EMD_CONTROL = 0x28,
            ANA_PBF_CONTROL = 0x29,
            TRANSCEIVER_CONFIG_RFU = 0x2A,
            AGC_CONFIG0_RFU = 0x2B,
            AGC_CONFIG1_RFU = 0x2C,
            ANA_RX_RFU = 0x2D,
            ANA_RX_POWER_CONTROL_RFU = 0x2E,
            ANA_TX_CONTROL_RFU = 0x2F,
            DPLL_CONTROL_RFU = 0x30,
            DPLL_INIT_RFU = 0x31,
            DPLL_INIT_FREQ_RFU = 0x32,
            MISC_CONTROL_RFU = 0x33,
            PAD_CONFIG_RFU = 0x34,
            ANA_AGC_RFU = 0x35,
            TX_CONTROL_RFU = 0x36,
            SIGPRO_CM_CONFIG_RFU = 0x37,
            SIGPRO_CM_CONFIG2_RFU = 0x38,
            SIGPRO_RM_CONFIG_RFU = 0x39,
            RX_CONFIG_REG_RFU = 0x3A,
            TX_DATA_MOD_RFU = 0x3B,
            TX_FRAME_CONFIG_RFU = 0x3C,
            TX_SYMBOL_CONFIG_RFU = 0x3D,
            TX_SYMBOL0_DEF_RFU = 0x3E,
            TX_SYMBOL1_DEF_RFU = 0x3F,
            TX_SYMBOL23_DEF_RFU = 0x40,
            TX_SYMBOL01_MOD_RFU = 0x41,
            TX_SYMBOL23_MOD_RFU = 0x42,
            /// <summary>
            /// From 0x80 upward the names end in _EXT instead of _RFU. 0x83 to 0x86 and 0x8D appear
            /// only in this enum and in none of the write lists.
            /// </summary>
            ANA_TX_AMPLITUDE_EXT = 0x80,
            CLOCK_CONTROL_EXT = 0x81,
            DPLL_GEAR_EXT = 0x82,
            IRQ_ENABLE_EXT = 0x83,
            IRQ_STATUS_EXT = 0x84,
            IRQ_SET_CLEAR_EXT = 0x85,
            RF_STATUS_EXT = 0x86,
            TX_WATERLEVEL_EXT = 0x87,
            RX_WATERLEVEL_EXT = 0x88,
            RF_CONTROL_EXT = 0x89,
            CLIF_TBVALUE_REG_EXT = 0x8A,
            CLIF_DACCONTROL_REG_EXT = 0x8B,
            CLIF_TBCONTROL_REG_EXT = 0x8C,
            CLIF_ANA_TESTBUS_SELECT_EXT = 0x8D
        }

        /// <summary>
        /// Mixes status addresses with configuration addresses in one unsorted list. It includes
        /// the extended status registers 0x84 and 0x86, which readOnlyRegister lacks, and leaves
        /// out TIMER2_STATUS (0x0A) and SYSTEM_STATUS (0x24). Values match the register enum
        /// address for address.
        /// </summary>
        public enum registerShuffled : byte
        {
            IRQ_STATUS_SHUF = 0x02,
            TIMER0_STATUS_SHUF = 0x08,
            TIMER1_STATUS_SHUF = 0x09,
            RX_STATUS_SHUF = 0x13,
            RF_STATUS_SHUF = 0x1D,
            IRQ_STATUS_EXT_SHUF = 0x84,
            RF_STATUS_EXT_SHUF = 0x86,
            /// <summary>
            /// Configuration entries start here. The earlier entries are the status registers.
            /// </summary>
            SYSTEM_CONFIG_SHUF = 0x00,
            TRANSCEIVER_CONFIG_SHUF = 0x04,
            TIMER0_RELOAD_SHUF = 0x0B,
            TIMER1_RELOAD_SHUF = 0x0C,
            TIMER2_RELOAD_SHUF = 0x0D,
            TIMER0_CONFIG_SHUF = 0x0E,
            TIMER1_CONFIG_SHUF = 0x0F,
            TIMER2_CONFIG_SHUF = 0x10,
            RX_WAIT_CONFIG_SHUF = 0x11,
            CRC_RX_CONFIG_SHUF = 0x12,
            TX_UNDERSHOOT_CONFIG_SHUF = 0x14,
            TX_OVERSHOOT_CONFIG_SHUF = 0x15,
            TX_DATA_MOD_SHUF = 0x16,
            TX_WAIT_CONFIG_SHUF = 0x17,
            TX_CONFIG_SHUF = 0x18,
            CRC_TX_CONFIG_SHUF = 0x19,
            SIGPRO_CONFIG_SHUF = 0x1A,
            SIGPRO_CM_CONFIG_SHUF = 0x1B,
            SIGPRO_RM_CONFIG_SHUF = 0x1C,
            AGC_CONFIG_SHUF = 0x1E,
            AGC_VALUE_SHUF = 0x1F,
            ANA_RF_CONTROL_TX_SHUF = 0x20,
            ANA_RF_CONTROL_TX_CLK_SHUF = 0x21,
            ANA_RF_CONTROL_RX_SHUF = 0x22,
            LD_CONTROL_SHUF = 0x23,
            TEMP_CONTROL_SHUF = 0x25,
            TRANSCEIVER_CONFIG_EXT_SHUF = 0x2A,
            AGC_CONFIG0_EXT_SHUF = 0x2B,
            AGC_CONFIG1_EXT_SHUF = 0x2C,
            ANA_RX_EXT_SHUF = 0x2D,
            ANA_RX_POWER_CONTROL_EXT_SHUF = 0x2E,
            ANA_TX_AMPLITUDE_EXT_SHUF = 0x80
        }

        /// <summary>
        /// Numbering starts at 1, so default(types), which is 0, is not a named mode. An
        /// uninitialised field of this type holds none of the three write modes.
        /// </summary>
        public enum types : Byte
        {
            DIRECT = 1, // write or read the register directly
            /// <summary>
            /// OR with a mask can only set bits, and AND with a mask can only clear them. Changing
            /// a single field in a register takes an AND to clear it followed by an OR to set it.
            /// </summary>
            OR_MASK = 2, // write the mask to register with "register OR mask”
            AND_MASK = 3 // write the mask to the register with "register AND mask"
        }
        #endregion
    }
}
