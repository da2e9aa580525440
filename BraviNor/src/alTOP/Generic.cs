using System;
using System.Linq;

using System.Runtime.InteropServices;

namespace BraviNor.alTOP
{
    /// <summary>
    /// Generic wrapper for the TOP product
    /// </summary>
    public abstract class Generic
    {
        /// <summary>
        /// Constant holder - T1T segment size
        /// </summary>
        public const byte PHAL_TOP_T1T_SEGMENT_SIZE = 131;
        /// <summary>
        /// Constant holder - T1T blocks number per Segment
        /// </summary>
        public const byte PHAL_TOP_T1T_BLOCKS_PER_SEGMENT = 16;
        /// <summary>
        /// Constant holder - T2T sector size
        /// </summary>
        public const ushort PHAL_TOP_T2T_SECTOR_SIZE = 1024;
        /// <summary>
        /// Constant holder - T2T blocks number per Sector
        /// </summary>
        public const byte PHAL_TOP_T2T_BLOCKS_PER_SECTOR = 255;
        /// <summary>
        /// Constant holder - T3T block size
        /// </summary>
        public const byte PHAL_TOP_T3T_BLOCK_SIZE = 16;
        /// <summary>
        /// Constant holder - Select TopazDyna for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_TAG_TYPE_T1T_TAG = 0x01;
        /// <summary>
        /// Constant holder - Select Type 2 tag for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_TAG_TYPE_T2T_TAG = 0x02;
        /// <summary>
        /// Constant holder - Select Type 3 tag for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_TAG_TYPE_T3T_TAG = 0x03;
        /// <summary>
        /// Constant holder - Select Type 4 tag for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_TAG_TYPE_T4T_TAG = 0x04;
        /// <summary>
        /// Constant holder - Select Type 5 tag for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_TAG_TYPE_T5T_TAG = 0x05;
        /// <summary>
        /// Constant holder - Select Tag Type for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_TAG_TYPE = 0x51;
        /// <summary>
        /// Constant holder - Select Tag State for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_TAG_STATE = 0x52;
        /// <summary>
        /// Constant holder - Select NDEF Length for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_NDEF_LENGTH = 0x53;
        /// <summary>
        /// Constant holder - Select Maximum NDEF Length for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_MAX_NDEF_LENGTH = 0x54;
        /// <summary>
        /// Constant holder - Select NDEF Version for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_NDEF_VERSION = 0x55;
        /// <summary>
        /// Constant holder - Select T1T TMS for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T1T_TMS = 0x03;
        /// <summary>
        /// Constant holder - Select T1T Terminator TLV presense for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T1T_TERMINATOR_TLV = 0x05;
        /// <summary>
        /// Constant holder - Select T2T TMS for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T2T_TMS = 0x09;
        /// <summary>
        /// Constant holder - Select T2T Terminator TLV presense for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T2T_TERMINATOR_TLV = 0x0B;
        /// <summary>
        /// Constant holder - Select T4T NDEF FILE ID for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T4T_NDEF_FILE_ID = 0x15;
        /// <summary>
        /// Constant holder - Select T4T NDEF FILE SIZE for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T4T_NDEF_FILE_SIZE = 0x18;
        /// <summary>
        /// Constant holder - Select T4T MLE for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T4T_MLE = 0x19;
        /// <summary>
        /// Constant holder - Select T4T MLC for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T4T_MLC = 0x1A;
        /// <summary>
        /// Constant holder - Select T5T MLEN for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_MLEN = 0x1D;
        /// <summary>
        /// Constant holder - Select T5T Terminator TLV presence @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_TERMINATOR_TLV = 0x1F;
        /// <summary>
        /// Constant holder - Select T5T MULTIPLE BLOCK READ for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_MBREAD = 0x20;
        /// <summary>
        /// Constant holder - Select T5T LOCK BLOCK for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_LOCKBLOCK = 0x21;
        /// <summary>
        /// Constant holder - Select T5T Spl_Frame for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_SPL_FRM = 0x22;
        /// <summary>
        /// Constant holder - Set T5T Proprietary TLV presence @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_PROPRIETARY_TLV = 0x25;
        /// <summary>
        /// Constant holder - Select T5T Optional flag for @ref phalTop_SetConfig()
        /// </summary>
        public const byte PHAL_TOP_CONFIG_T5T_OPTIONAL_FLAG = 0x26;
        /// <summary>
        /// Constant holder - T4T NDEF TLV
        /// </summary>
        public const byte PHAL_TOP_T4T_NDEF_TLV = 0x04;
        /// <summary>
        /// Constant holder - T4T PROPRIETARY TLV
        /// </summary>
        public const byte PHAL_TOP_T4T_PROPRIETARY_TLV = 0x05;
        /// <summary>
        /// Constant holder - T1T NDEF supported Version Number
        /// </summary>
        public const byte PHAL_TOP_T1T_NDEF_SUPPORTED_VNO = 0x10;
        /// <summary>
        /// Constant holder - T2T NDEF Magic Number
        /// </summary>
        public const byte PHAL_TOP_T2T_NDEF_MAGIC_NUMBER = 0xE1;
        /// <summary>
        /// Constant holder - T2T NDEF supported Version Number
        /// </summary>
        public const byte PHAL_TOP_T2T_NDEF_SUPPORTED_VNO = 0x10;
        /// <summary>
        /// Constant holder - T3T NDEF supported Attributes Information Block
        /// </summary>
        public const byte PHAL_TOP_T3T_WRITE_FLAG_ADDRESS = 9;
        /// <summary>
        /// Constant holder - T3T NDEF supported Version Number
        /// </summary>
        public const byte PHAL_TOP_T3T_NDEF_SUPPORTED_VNO = 0x11;
        /// <summary>
        /// Constant holder - T4T NDEF supported Version Number
        /// </summary>
        public const byte PHAL_TOP_T4T_NDEF_SUPPORTED_VNO = 0x20;
        /// <summary>
        /// Constant holder - T5T NDEF supported Version Number
        /// </summary>
        public const byte PHAL_TOP_T5T_NDEF_SUPPORTED_VNO = 0x04;
        /// <summary>
        /// Constant holder - T1T Read Write Authorization(RWA) Read/Write
        /// </summary>
        public const byte PHAL_TOP_T1T_CC_RWA_RW = 0x00;
        /// <summary>
        /// Constant holder - T1T Read Write Authorization(RWA) Read only
        /// </summary>
        public const byte PHAL_TOP_T1T_CC_RWA_RO = 0x0F;
        /// <summary>
        /// Constant holder - T2T Read Write Authorization(RWA) Read/Write
        /// </summary>
        public const byte PHAL_TOP_T2T_CC_RWA_RW = 0x00;
        /// <summary>
        /// Constant holder - T2T Read Write Authorization(RWA) Read only
        /// </summary>
        public const byte PHAL_TOP_T2T_CC_RWA_RO = 0x0F;
        /// <summary>
        /// Constant holder - T3T Read Write Authorization(RWA) Read/Write
        /// </summary>
        public const byte PHAL_TOP_T3T_AIB_RWA_RW = 0x01;
        /// <summary>
        /// Constant holder - T3T Read Write Authorization(RWA) Read only
        /// </summary>
        public const byte PHAL_TOP_T3T_AIB_RWA_RO = 0x00;
        /// <summary>
        /// Constant holder - T4T Select EF FID
        /// </summary>
        public const UInt16 PHAL_TOP_T4T_NDEF_APP_ID = 0x0001;
        /// <summary>
        /// Constant holder - T4T ISOFILE ID
        /// </summary>
        public const UInt16 PHAL_TOP_T4T_ISOFILEID_APP = 0x05E1;
        /// <summary>
        /// T4T NDEF File Read Access
        /// </summary>
        public const byte PHAL_TOP_T4T_NDEF_FILE_READ = 0x00;
        /// <summary>
        /// T4T NDEF File Write Access
        /// </summary>
        public const byte PHAL_TOP_T4T_NDEF_FILE_WRITE_ACCESS = 0x00;
        /// <summary>
        /// T4T NDEF File No Write Access
        /// </summary>
        public const byte PHAL_TOP_T4T_NDEF_FILE_NO_WRITE_ACCESS = 0xFF;
        /// <summary>
        /// Constant holder - T4T Select EF ID
        /// </summary>
        public const byte PHAL_TOP_T4T_SELECT_EF_ID = 0x02;
        /// <summary>
        /// Constant holder - T4T Select DF Name
        /// </summary>
        public const byte PHAL_TOP_T4T_SELECT_DF_NAME = 0x04;
        /// <summary>
        /// Constant holder - T4T CCFileLenOffset
        /// </summary>
        public const byte PHAL_TOP_T4T_CCLEN_OFFSET = 0x00;
        /// <summary>
        /// Constant holder - T4T VersionOffset
        /// </summary>
        public const byte PHAL_TOP_T4T_VERSION_OFFSET = 0x02;
        /// <summary>
        /// Constant holder - T4T MaxLengthExpectedOffset
        /// </summary>
        public const byte PHAL_TOP_T4T_MAX_LENGTH_EXPECTED_OFFSET = 0x03;
        /// <summary>
        /// Constant holder - T4T MaxCmdLenOffset
        /// </summary>
        public const byte PHAL_TOP_T4T_MAX_CMD_LENGTH_OFFSET = 0x05;
        /// <summary>
        /// Constant holder - T4T NDEF TLVOffset
        /// </summary>
        public const byte PHAL_TOP_T4T_NDEFTLV_OFFSET = 0x07;
        /// <summary>
        /// Constant holder - T5T CC Length
        /// </summary>
        public const byte PHAL_TOP_T5T_CC_LENGTH = 0x04;
        /// <summary>
        /// Constant holder - T5T CC Block
        /// </summary>
        public const byte PHAL_TOP_T5T_CC_BLOCK = 0x00;
        /// <summary>
        /// Constant holder - T5T default Bytes Per Block value
        /// </summary>
        public const byte PHAL_TOP_T5T_BYTES_PER_BLOCK_DEFAULT = 0x04;
        /// <summary>
        /// T5T CC Read/Write Authorization(RWA) Read/Write
        /// </summary>
        public const byte PHAL_TOP_T5T_CC_RWA_RW = 0x00;
        /// <summary>
        /// T5T CC Read/Write Authorization(RWA) Read only
        /// </summary>
        public const byte PHAL_TOP_T5T_CC_RWA_RO = 0x03;
        /// <summary>
        /// T1T Tag States - No State
        /// </summary>
        public const byte PHAL_TOP_T1T_STATE_NONE = 0x00;
        /// <summary>
        /// T1T Tag States - Initialized
        /// </summary>
        public const byte PHAL_TOP_T1T_STATE_INITIALIZED = 0x01;
        /// <summary>
        /// T1T Tag States - Read Only
        /// </summary>
        public const byte PHAL_TOP_T1T_STATE_READONLY = 0x02;
        /// <summary>
        /// T1T Tag States - Read/Write
        /// </summary>
        public const byte PHAL_TOP_T1T_STATE_READWRITE = 0x04;
        /// <summary>
        /// T2T Tag States - No State
        /// </summary>
        public const byte PHAL_TOP_T2T_STATE_NONE = 0x00;
        /// <summary>
        /// T2T Tag States - Initialized
        /// </summary>
        public const byte PHAL_TOP_T2T_STATE_INITIALIZED = 0x01;
        /// <summary>
        /// T2T Tag States - Read Only
        /// </summary>
        public const byte PHAL_TOP_T2T_STATE_READONLY = 0x02;
        /// <summary>
        /// T2T Tag States - Read/Write
        /// </summary>
        public const byte PHAL_TOP_T2T_STATE_READWRITE = 0x04;
        /// <summary>
        /// T3T Tag States - No State
        /// </summary>
        public const byte PHAL_TOP_T3T_STATE_NONE = 0x00;
        /// <summary>
        /// T3T Tag States - Initialized
        /// </summary>
        public const byte PHAL_TOP_T3T_STATE_INITIALIZED = 0x01;
        /// <summary>
        /// T3T Tag States - Read Only
        /// </summary>
        public const byte PHAL_TOP_T3T_STATE_READONLY = 0x02;
        /// <summary>
        /// T3T Tag States - Read/Write
        /// </summary>
        public const byte PHAL_TOP_T3T_STATE_READWRITE = 0x04;
        /// <summary>
        /// T4T Tag States - No State
        /// </summary>
        public const byte PHAL_TOP_T4T_STATE_NONE = 0x00;
        /// <summary>
        /// T4T Tag States - Initialized
        /// </summary>
        public const byte PHAL_TOP_T4T_STATE_INITIALIZED = 0x01;
        /// <summary>
        /// T4T Tag States - Read Only
        /// </summary>
        public const byte PHAL_TOP_T4T_STATE_READONLY = 0x02;
        /// <summary>
        /// T4T Tag States - Read/Write
        /// </summary>
        public const byte PHAL_TOP_T4T_STATE_READWRITE = 0x04;
        /// <summary>
        /// T5T Tag States - No State
        /// </summary>
        public const byte PHAL_TOP_T5T_STATE_NONE = 0x00;
        /// <summary>
        /// T5T Tag States - Initialized
        /// </summary>
        public const byte PHAL_TOP_T5T_STATE_INITIALIZED = 0x01;
        /// <summary>
        /// T5T Tag States - Read Only
        /// </summary>
        public const byte PHAL_TOP_T5T_STATE_READONLY = 0x02;
        /// <summary>
        /// T5T Tag States - Read/Write
        /// </summary>
        public const byte PHAL_TOP_T5T_STATE_READWRITE = 0x04;
        /// <summary>
        /// Tag States - No State
        /// </summary>
        public const byte PHAL_TOP_STATE_NONE = 0x00;
        /// <summary>
        /// Tag States - Initialized
        /// </summary>
        public const byte PHAL_TOP_STATE_INITIALIZED = 0x01;
        /// <summary>
        /// Tag States - Read Only
        /// </summary>
        public const byte PHAL_TOP_STATE_READONLY = 0x02;
        /// <summary>
        /// Tag States - Read/Write
        /// </summary>
        public const byte PHAL_TOP_STATE_READWRITE = 0x04;
        /// <summary>
        /// Topaz Tag Memory Size
        /// </summary>
        public const UInt16 PHAL_TOPAZ_TAG_MEMORY_SIZE = 512;
        /// <summary>
        /// MIFARE DESFire Tag Memory Size
        /// </summary>
        public const UInt16 PHAL_MFDF_TAG_MEMORY_SIZE = 1024;
        /// <summary>
        /// T2T Tag Memory Type Static
        /// </summary>
        public const byte PHAL_TOP_T2T_TAG_MEMORY_TYPE_STATIC = 0x00;
        /// <summary>
        /// T2T Tag Memory Type Dynamic
        /// </summary>
        public const byte PHAL_TOP_T2T_TAG_MEMORY_TYPE_DYNAMIC = 0x01;
        /// <summary>
        /// Mifare Ultralight Tag Static Memory Size
        /// </summary>
        public const UInt16 PHAL_STATIC_TAG_MEMORY_SIZE = 48;
        /// <summary>
        /// Mifare Ultralight Tag Dynamic Memory Size
        /// </summary>
        public const UInt16 PHAL_MFUL_TAG_MEMORY_SIZE = 48;
        /// <summary>
        /// FELICA Lite Tag Memory Size
        /// </summary>
        public const UInt16 PHAL_FELICA_LITE_TAG_MEMORY_SIZE = 208;
        /// <summary>
        /// FELICA Lite minimum Tag Memory Size
        /// </summary>
        public const UInt16 PHAL_FELICA_LITE_TAG_MEMORY_SIZE_MIN = 13;
        /// <summary>
        /// T3T Tag NBR Size
        /// </summary>
        public const UInt16 PHAL_FELICA_LITE_TAG_NBR = 1;
        /// <summary>
        /// T3T Tag NBW Size
        /// </summary>
        public const UInt16 PHAL_FELICA_LITE_TAG_NBW = 1;
        /// <summary>
        /// T3T Write Flag reset value OFF
        /// </summary>
        public const byte PHAL_TOP_T3T_WRITE_FLAG_SET = 0xF;
        /// <summary>
        /// T3T Write Flag reset value ON
        /// </summary>
        public const byte PHAL_TOP_T3T_WRITE_FLAG_RESET = 0x00;

        /// <summary>
        /// Generic DataParams (named as pointed in the library)
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// T1T DataParams (named as pointed in the library)
        /// </summary>
        protected GCHandle m_pT1TDataParamsInt;

        /// <summary>
        /// T2T DataParams (named as pointed in the library)
        /// </summary>
        protected GCHandle m_pT2TDataParamsInt;

        /// <summary>
        /// T3T DataParams (named as pointed in the library)
        /// </summary>
        protected GCHandle m_pT3TDataParamsInt;

        /// <summary>
        /// T4T DataParams (named as pointed in the library)
        /// </summary>
        protected GCHandle m_pT4TDataParamsInt;

        /// <summary>
        /// T5T DataParams (named as pointed in the library)
        /// </summary>
        protected GCHandle m_pT5TDataParamsInt;

        /// <summary>
        /// phalTop_SetConfig
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_SetConfig (IntPtr pDataParams,
														    UInt16 wConfig,
														    UInt16 wValue);
        /// <summary>
        /// phalTop_FormatNdef
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_FormatNdef (IntPtr pDataParams);
        /// <summary>
        /// phalTop_ReadNdef
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_ReadNdef (IntPtr pDataParams,
														    Byte[] pData,
														    ref UInt16 pLength);
        /// <summary>
        /// phalTop_WriteNdef
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_WriteNdef (IntPtr pDataParams,
														    Byte[] pData,
														    UInt16 wLength);
        /// <summary>
        /// phalTop_CheckNdef
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_CheckNdef (IntPtr pDataParams,
														    ref Byte pTagState);
        /// <summary>
        /// phalTop_Reset
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_Reset (IntPtr pDataParams);
        /// <summary>
        /// phalTop_GetConfig
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_GetConfig (IntPtr pDataParams,
														    UInt16 wConfig,
														    ref UInt16 pValue);
        /// <summary>
        /// phalTop_EraseNdef
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_EraseNdef (IntPtr pDataParams);
        /// <summary>
        /// phalTop_SetPtr
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_SetPtr (IntPtr pDataParams,
														    IntPtr pT1T,
														    IntPtr pT2T,
														    IntPtr pT3T,
														    IntPtr pT4T,
														    IntPtr pT5T);

        /// <summary>
        /// Sets the layer configuration (ISO-14443A or ISO-14443A with extended length APDU support)
        /// </summary>
        /// <param name="wConfig">Configuration to modify
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T1T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T2T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T3T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T4T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T5T_TAG </br>
        /// <br> - PHAL_TOP_CONFIG_TAG_TYPE</br>
        /// <br> - PHAL_TOP_CONFIG_TAG_STATE</br> 
        /// <br> - PHAL_TOP_CONFIG_NDEF_LENGTH</br>  
        /// <br> - PHAL_TOP_CONFIG_MAX_NDEF_LENGTH</br>
        /// <br> - PHAL_TOP_CONFIG_NDEF_VERSION</br> 
        /// <br> - PHAL_TOP_CONFIG_T1T_TMS</br>
        /// <br> - PHAL_TOP_CONFIG_T1T_TERMINATOR_TLV</br>
        /// <br> - PHAL_TOP_CONFIG_T2T_TMS</br> 
        /// <br> - PHAL_TOP_CONFIG_T2T_TERMINATOR_TLV</br>
        /// <br> - PHAL_TOP_CONFIG_T4T_NDEF_FILE_ID</br>  
        /// <br> - PHAL_TOP_CONFIG_T4T_NDEF_FILE_SIZE</br>
        /// <br> - PHAL_TOP_CONFIG_T4T_MLE</br> 
        /// <br> - PHAL_TOP_CONFIG_T4T_MLC</br> 
        /// <br> - PHAL_TOP_CONFIG_T5T_MLEN</br>
        /// <br> - PHAL_TOP_CONFIG_T5T_TERMINATOR_TLV</br>
        /// <br> - PHAL_TOP_CONFIG_T5T_MBREAD</br></param>
        /// <param name="wValue">
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T1T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T2T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T3T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T4T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T5T_TAG </br>
        /// <br> - @ref PHAL_TOP_STATE_READONLY(Only Reader) </br>  
        /// <br> - @ref PHAL_TOP_STATE_READWRITE(Both Reader and Writer) </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_NDEF_LENGTH </br>  
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_MAX_NDEF_LENGTH </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_TAG_NDEF_VERSION </br> 
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T1T_TMS </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T1T_TERMINATOR_TLV 
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T2T_TMS </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T2T_TERMINATOR_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_NDEF_FILE_ID </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_NDEF_FILE_SIZE </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_MLC </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_MLE </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_MLEN </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_TERMINATOR_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_MBREAD </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_LOCKBLOCK </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_SPL_FRM </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_PROPRIETARY_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_OPTIONAL_FLAG </br></param>
        /// <returns>Status code</returns>
        /// <br> PH_TOP_ERROR_DATA_INTEGRITY</br>
        /// <br> PH_TOP_ERROR_PARAMETER_OVERFLOW</br> 
        /// <br> PH_TOP_ERROR_DATA_OVERFLOW</br> 
        /// <br> PH_TOP_ERROR_INVALID_DATA_PARAMS</br>
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_ERROR_INVALID_TAG_TYPE</br> 
        /// <br> PH_TOP_ERROR_CMD_ABORTED</br> 
        /// <br> PH_TOP_ERROR_FAILED</br> 
        /// <br> PH_TOP_ERROR_FORMAT_ERROR</br>
        /// <br> PH_TOP_ERROR_INSUFFICIENT_PRIVILEGE</br> 
        /// <br> PH_TOP_ERROR_INTERNAL</br>
        /// <br> PH_TOP_ERROR_INVALID_DATA</br> 
        /// <br> PH_TOP_ERROR_INVALID_TOKEN</br> 
        /// <br> PH_TOP_ERROR_INSUFFICIENT_MEMORY</br>
        /// <br> PH_TOP_ERROR_NOT_FORMATTED</br> 
        /// <br> PH_TOP_ERROR_NO_TAG_FOUND</br>
        /// <br> PH_TOP_ERROR_PROTOCOL_ERROR</br> 
        /// <br> PH_TOP_ERROR_READ_FAILED</br>
        /// <br> PH_TOP_ERROR_WRITE_FAILED</br> 
        /// <br> PH_TOP_INVALID_PARAMETER</br>
        public Status_t SetConfig(UInt16 wConfig, UInt16 wValue)
        {
            // wConfig and wValue go to the native layer unchecked; range and meaning checks happen
            // there.
            return ((Status_t)phalTop_SetConfig (m_pDataParams,
													    wConfig,
													    wValue));
        }

        /// <summary>
        /// Formats tag by writing proper NDEF version number, TMS bytes and terminator TLV if required
        /// </summary>
        /// <returns>Status code</returns>
        /// <br> @ref PH_ERR_SUCCESS</br> 
        /// <br> PH_ADD_COMPCODE(PH_TOP_ERROR_OPERATION_COMPLETED,CID_TOP)</br> 
        /// <br> PH_TOP_ERROR_ALREADY_FORMATED</br> 
        /// <br> PH_TOP_ERROR_COMMAND_ABORTED</br> 
        /// <br> PH_TOP_ERROR_DATA_OVERFLOW</br>
        /// <br> PH_TOP_ERROR_EXT_RF_ERROR</br>
        /// <br> PH_TOP_ERROR_FORMAT_ERROR</br> 
        /// <br> PH_TOP_ERROR_INSUFFICIENT_PRIVILEGE</br>
        /// <br> PH_TOP_ERROR_INTERNAL</br> 
        /// <br> PH_TOP_ERROR_INVALID_DATA_PARAMS</br> 
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_ERROR_INVALID_TAG_TYPE</br>
        /// <br> PH_TOP_ERROR_NO_TAG_FOUND</br> 
        /// <br> PH_TOP_ERROR_NOT_FORMATTED</br> 
        /// <br> PH_TOP_ERROR_PROTOCOL_ERROR</br>
        /// <br> PH_TOP_ERROR_READ_FAILED</br> 
        /// <br> PH_TOP_ERROR_WRITE_FAILED</br>
        /// <br> PH_TOP_INVALID_PARAMETER</br> 
        public Status_t FormatNdef()
        {
            // Acts on whichever tag type was selected through SetConfig with the tag-type config.
            return ((Status_t)phalTop_FormatNdef (m_pDataParams));
        }

        /// <summary>
        /// Reads NDEF message from the tag
        /// </summary>
        /// <param name="pData">NDEF message from the tag. Pass Null to get the length of NDEF message</param>
        /// <param name="pLength">Length of the NDEF message</param>
        /// <returns>Status code</returns>
        /// <br> @ref PH_ERR_SUCCESS</br> 
        /// <br> PH_ADD_COMPCODE(PH_TOP_ERROR_OPERATION_COMPLETED,CID_TOP)</br> 
        /// <br> PH_TOP_ERROR_COMMAND_ABORTED</br> 
        /// <br> PH_TOP_ERROR_DATA_OVERFLOW</br>
        /// <br> PH_TOP_ERROR_EXT_RF_ERROR</br>
        /// <br> PH_TOP_ERROR_FORMAT_ERROR</br> 
        /// <br> PH_TOP_ERROR_INSUFFICIENT_PRIVILEGE</br>
        /// <br> PH_TOP_ERROR_INTERNAL</br> 
        /// <br> PH_TOP_ERROR_INVALID_DATA_PARAMS</br> 
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_ERROR_INVALID_TAG_TYPE</br>
        /// <br> PH_TOP_ERROR_NO_TAG_FOUND</br> 
        /// <br> PH_TOP_ERROR_NOT_FORMATTED</br> 
        /// <br> PH_TOP_ERROR_PROTOCOL_ERROR</br>
        /// <br> PH_TOP_ERROR_READ_FAILED</br> 
        /// <br> PH_TOP_ERROR_WRITE_FAILED</br>
        /// <br> PH_TOP_INVALID_PARAMETER</br> 
        public Status_t ReadNdef(out Byte[] pData, out UInt16 pLength)
        {
            // The buffer is sized to UInt16.MaxValue, the largest length pLength can report. The
            // native call gets only the array, not its size.
            pData = new Byte[UInt16.MaxValue];
            pLength = 0;
            // pLength starts at 0 and is set by the library to the message length.
            UInt16 status = phalTop_ReadNdef (m_pDataParams, pData, ref pLength);
            // The array is cut down to the reported length: 37 bytes read gives a 37-byte array.
            // If the length stays 0, for example on failure, the array comes back empty rather
            // than null.
            Array.Resize <byte> (ref pData, pLength); 

            return ((Status_t)status);
        }

        /// <summary>
        /// Updates NDEF message on a tag
        /// </summary>
        /// <param name="pData">Buffer to contain NDEF message to be written</param>
        /// <param name="pLength">Length of the NDEF message</param>
        /// <returns>Status code</returns>
        /// <br> @ref PH_ERR_SUCCESS</br> 
        /// <br> PH_ADD_COMPCODE(PH_TOP_ERROR_OPERATION_COMPLETED,CID_TOP)</br> 
        /// <br> PH_TOP_ERROR_COMMAND_ABORTED</br> 
        /// <br> PH_TOP_ERROR_DATA_OVERFLOW</br>
        /// <br> PH_TOP_ERROR_EXT_RF_ERROR</br>
        /// <br> PH_TOP_ERROR_FORMAT_ERROR</br> 
        /// <br> PH_TOP_ERROR_INSUFFICIENT_PRIVILEGE</br>
        /// <br> PH_TOP_ERROR_INTERNAL</br> 
        /// <br> PH_TOP_ERROR_INVALID_DATA_PARAMS</br> 
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_ERROR_INVALID_TAG_TYPE</br>
        /// <br> PH_TOP_ERROR_NO_TAG_FOUND</br> 
        /// <br> PH_TOP_ERROR_NOT_FORMATTED</br> 
        /// <br> PH_TOP_ERROR_PROTOCOL_ERROR</br>
        /// <br> PH_TOP_ERROR_READ_FAILED</br> 
        /// <br> PH_TOP_ERROR_WRITE_FAILED</br>
        /// <br> PH_TOP_INVALID_PARAMETER</br> 
        public Status_t WriteNdef (Byte[] pData, UInt16 pLength)
        {
            // The array and its length are passed separately; pLength should not exceed
            // pData.Length, since the library reads pLength bytes from the array.
            return ((Status_t)phalTop_WriteNdef (m_pDataParams,
                pData,
                    pLength));
        }

        /// <summary>
        /// Checks for NDEF message availability
        /// </summary>
        /// <param name="pNdefPresence">Pointer to NDEF presence state
        /// <br> PH_TOP_STATE_READONLY</br> 
        /// <br> PH_TOP_STATE_READWRITE
        /// <br> PH_TOP_STATE_NONE</br></param>
        /// <returns>Status code</returns>
        /// <br> @ref PH_ERR_SUCCESS</br> 
        /// <br> PH_ADD_COMPCODE(PH_TOP_ERROR_OPERATION_COMPLETED,CID_TOP)</br> 
        /// <br> PH_TOP_ERROR_COMMAND_ABORTED</br> 
        /// <br> PH_TOP_ERROR_DATA_OVERFLOW</br>
        /// <br> PH_TOP_ERROR_EXT_RF_ERROR</br>
        /// <br> PH_TOP_ERROR_FORMAT_ERROR</br> 
        /// <br> PH_TOP_ERROR_INSUFFICIENT_PRIVILEGE</br>
        /// <br> PH_TOP_ERROR_INTERNAL</br> 
        /// <br> PH_TOP_ERROR_INVALID_DATA_PARAMS</br> 
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_ERROR_INVALID_TAG_TYPE</br>
        /// <br> PH_TOP_ERROR_NO_TAG_FOUND</br> 
        /// <br> PH_TOP_ERROR_NOT_FORMATTED</br> 
        /// <br> PH_TOP_ERROR_PROTOCOL_ERROR</br>
        /// <br> PH_TOP_ERROR_READ_FAILED</br> 
        /// <br> PH_TOP_ERROR_WRITE_FAILED</br>
        /// <br> PH_TOP_INVALID_PARAMETER</br> 
        public Status_t CheckNdef (out Byte pNdefPresence)
        {
            // Cleared first so the out value is defined even if the library does not write it.
            pNdefPresence = 0;
            return ((Status_t)phalTop_CheckNdef (m_pDataParams,
                                        ref pNdefPresence));
        }

        /// <summary>
        /// Resets the tag by issueing WUPB
        /// </summary>
        public Status_t Reset()
        {
            return ((Status_t) phalTop_Reset (m_pDataParams));
        }

        /// <summary>
        /// Gets the operation mode of phalTop_1
        /// </summary>
        /// <param name="wConfig">Configuration to modify
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T1T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T2T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T3T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T4T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T5T_TAG </br>
        /// <br> - @ref PHAL_TOP_CONFIG_TAG_TYPE</br>  
        /// <br> - @ref PHAL_TOP_CONFIG_TAG_STATE</br>
        /// <br> - @ref PHAL_TOP_CONFIG_NDEF_LENGTH</br>  
        /// <br> - @ref PHAL_TOP_CONFIG_MAX_NDEF_LENGTH</br>
        /// <br> - @ref PHAL_TOP_CONFIG_NDEF_VERSION</br>  
        /// <br> - @ref PHAL_TOP_CONFIG_T1T_TMS</br>
        /// <br> - @ref PHAL_TOP_CONFIG_T1T_TERMINATOR_TLV</br>
        /// <br> - @ref PHAL_TOP_CONFIG_T2T_TMS</br>  
        /// <br> - @ref PHAL_TOP_CONFIG_T2T_TERMINATOR_TLV</br>
        /// <br> - @ref PHAL_TOP_CONFIG_T4T_NDEF_FILE_ID</br>  
        /// <br> - @ref PHAL_TOP_CONFIG_T4T_NDEF_FILE_SIZE</br>
        /// <br> - @ref PHAL_TOP_CONFIG_T4T_MLE</br>  
        /// <br> - @ref PHAL_TOP_CONFIG_T4T_MLC</br> 
        /// <br> - @ref PHAL_TOP_CONFIG_T5T_MLEN</br>
        /// <br> - @ref PHAL_TOP_CONFIG_T5T_TERMINATOR_TLV</br>
        /// <br> - @ref PHAL_TOP_CONFIG_T5T_MBREAD</br></param>
        /// <param name="pValue">Pointer to the values to get
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T1T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T2T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T3T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T4T_TAG </br>  
        /// <br> - @ref PHAL_TOP_TAG_TYPE_T5T_TAG </br>
        /// <br> - @ref PHAL_TOP_STATE_READONLY(Only Reader) </br>  
        /// <br> - @ref PHAL_TOP_STATE_READWRITE(Both Reader and Writer) </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_NDEF_LENGTH </br>  
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_MAX_NDEF_LENGTH </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_TAG_NDEF_VERSION </br> 
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T1T_TMS </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T1T_TERMINATOR_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T2T_TMS </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T2T_TERMINATOR_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_NDEF_FILE_ID </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_NDEF_FILE_SIZE </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_MLC </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T4T_MLE </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_MLEN </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_TERMINATOR_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_MBREAD </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_LOCKBLOCK </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_SPL_FRM </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_PROPRIETARY_TLV </br>
        /// <br> - Used only when SetConfig with parameter as @ref PHAL_TOP_CONFIG_T5T_OPTIONAL_FLAG </br></param>
        /// <returns>Status code</returns>
        /// <br> @ref PH_ERR_SUCCESS</br> 
        /// <br> PH_ADD_COMPCODE(PH_TOP_ERROR_OPERATION_COMPLETED,CID_TOP)</br> 
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_INVALID_PARAMETER</br>
        public Status_t GetConfig (UInt16 wConfig,
											    out UInt16 pValue)
        {
            // Cleared first so pValue is 0 when the library does not set it.
            pValue = 0;
            return ((Status_t)phalTop_GetConfig (m_pDataParams,
														    wConfig,
														    ref pValue));
        }

        /// <summary>
        /// Erases NDEF message on a tag
        /// </summary> 
        /// <returns>Status code</returns>
        /// <br> @ref PH_ERR_SUCCESS</br> 
        /// <br> PH_ADD_COMPCODE(PH_TOP_ERROR_OPERATION_COMPLETED,CID_TOP)</br> 
        /// <br> PH_TOP_ERROR_COMMAND_ABORTED</br> 
        /// <br> PH_TOP_ERROR_DATA_OVERFLOW</br>
        /// <br> PH_TOP_ERROR_EXT_RF_ERROR</br>
        /// <br> PH_TOP_ERROR_FORMAT_ERROR</br> 
        /// <br> PH_TOP_ERROR_INSUFFICIENT_PRIVILEGE</br>
        /// <br> PH_TOP_ERROR_INTERNAL</br> 
        /// <br> PH_TOP_ERROR_INVALID_DATA_PARAMS</br> 
        /// <br> PH_TOP_ERROR_INVALID_PARAMETER</br>
        /// <br> PH_TOP_ERROR_INVALID_TAG_TYPE</br>
        /// <br> PH_TOP_ERROR_NO_TAG_FOUND</br> 
        /// <br> PH_TOP_ERROR_NOT_FORMATTED</br> 
        /// <br> PH_TOP_ERROR_PROTOCOL_ERROR</br>
        /// <br> PH_TOP_ERROR_READ_FAILED</br> 
        /// <br> PH_TOP_ERROR_WRITE_FAILED</br>
        /// <br> PH_TOP_INVALID_PARAMETER</br> 
        public Status_t EraseNdef()
        {
            return ((Status_t) phalTop_EraseNdef (m_pDataParams));
        }

        /// <summary>
        /// Sets the Pointers of all the child layers of TOP
        /// </summary>
        /// <param name="T1T">BraviNor.alT1T.Generic pointer to T1T Layer datatype phalT1T_t</param>
        /// <param name="T2T">BraviNor.alMful.Generic pointer to T2T Layer datatype phalT2T_t</param>
        /// <param name="T3T">BraviNor.alFelica.Generic pointer to T3T Layer datatype phalT3T_t</param>
        /// <param name="T4T">BraviNor.alMfdf.Generic pointer to T4T Layer datatype phalT4T_t</param>
        /// <param name="T5T">BraviNor.Iso15693.Generic pointer to T5T Layer datatype phalT5T_t</param>
        public Status_t SetPtr (BraviNor.alT1T.Generic T1T,
                                    BraviNor.alMful.Generic T2T,
                                    BraviNor.alFelica.Generic T3T,
                                    BraviNor.alMfdf.Generic T4T,
                                    BraviNor.Iso15693.Generic T5T)
        {
            // Reads m_pDataParams from all five arguments, so none of them may be null or a
            // NullReferenceException is thrown. The five layers must stay alive while this layer
            // uses their pointers.
            return ((Status_t)phalTop_SetPtr (m_pDataParams,
														T1T.m_pDataParams,
														T2T.m_pDataParams,
														T3T.m_pDataParams,
														T4T.m_pDataParams,
														T5T.m_pDataParams)
														);
        }
        /// <summary>
        /// phalTop_DataParams pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pDataParams
        {
            // These accessors throw once the matching handle has been freed by the finalizer.
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// phalTop_T1T_t pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pT1TDataParams
        {
            // Address handed to phalTop_Sw_Init, which stores it as the T1T sub-layer state.
            get { return m_pT1TDataParamsInt.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// phalTop_T2T_t pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pT2TDataParams
        {
            get { return m_pT2TDataParamsInt.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// phalTop_t3T_t pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pT3TDataParams
        {
            get { return m_pT3TDataParamsInt.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// phalTop_T4T_t pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pT4TDataParams
        {
            get { return m_pT4TDataParamsInt.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// phalTop_T5T_t pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pT5TDataParams
        {
            get { return m_pT5TDataParamsInt.AddrOfPinnedObject(); }
        }
    }
}
