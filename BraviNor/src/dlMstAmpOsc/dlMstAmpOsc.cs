using System;
using System.Runtime.InteropServices;

namespace BraviNor.dlMstAmpOsc
{
    /// <summary>
    /// Base class for field-strength control. Derived classes must assign m_pDataParamsInt to a
    /// pinned handle before any call, because AddrOfPinnedObject throws on an unallocated handle.
    /// </summary>
    public abstract class Generic
    {
        protected GCHandle m_pDataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_SetConfig(
            /*[In]*/IntPtr pDataParams,
            /*[In]*/UInt16 wIdentifier,
            /*[In]*/UInt16 wValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_GetConfig(
            /*[In]  */IntPtr pDataParams,
            /*[In]  */UInt16 wIdentifier,
            /*[Out] */ref UInt16 pwValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_InitMstAmpOsc(
            /*[In]  */IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_Cal(
            /*[In]  */IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_SetFieldStrength(
            /*[In]  */IntPtr pDataParams,
            /*[In]  */UInt16 wFieldStrength);

        /// <summary>
        /// Sets a configuration parameter of the RFID MST Module.
        /// </summary>
        /// <param name="wIdentifier">
        /// Identifies which configuration parameter to set.
        /// </param>
        /// <param name="wValue">
        /// Configuration value.
        /// <br />Refer to the description of wIdentifier for a possible configuration values.
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Configuration value set successfully.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_PARAMETER"/> - The HAL configuration can not be set.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_VALUE"/> - The HAL configuration value is not supported.
        /// </returns>
        public Status_t SetConfig(UInt16 wIdentifier, UInt16 wValue)
        {
            return (Status_t)phdlMstAmpOsc_SetConfig(m_pDataParams, wIdentifier, wValue);
        }

        /// <summary>
        /// Get a configuration parameter of the RFID MST Module.
        /// </summary>
        /// <param name="wIdentifier">Identifies which configuration parameter to get.</param>
        /// <param name="wValue">Configuration value.</param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Configuration value got successfully.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_PARAMETER"/> - The HAL configuration can not be set.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_VALUE"/> - The HAL configuration value is not supported.
        /// </returns>
        public Status_t GetConfig(UInt16 wIdentifier, out UInt16 wValue)
        {
            Status_t status;
            // The local copy is used so the out parameter is assigned on every path. If the native
            // call leaves it unwritten, the caller receives 0.
            UInt16 value = 0; //Just needed to avoid error message
            status = (Status_t)phdlMstAmpOsc_GetConfig(m_pDataParams, wIdentifier, ref value);
            wValue = value;
            return status;
        }
        
        /// <summary>
        /// This function initializes all possible settings. There are several config commands available which can be run afterwards if needed.
        /// </summary>
        /// <remarks>
        /// This function performs the following tasks:
        /// <br />- Initializes objects if needed.
        /// <br />- Sets HAL configurations. Refer to the HAL configuration commands phdlMstAmpOsc_SetConfig and phdlMstAmpOsc_GetConfig for a comprehensive description.
        /// <br />- Sets the RF field to a standart value.
        /// <br />- Starts the calibration procedure if reqiured.
        /// </remarks>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Init was successful; all parameters written to persistent storage.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_PARAMETER"/> - The HAL configuration can not be set.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_VALUE"/> - The HAL configuration value is not supported.
        /// </returns>
        public Status_t InitMstAmpOsc()
        {
            return (Status_t) phdlMstAmpOsc_InitMstAmpOsc(m_pDataParams);
        }

        /// <summary>
        /// Calibrate the MST Module field amplitude
        /// </summary>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Calibration was successful
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_CONFIGURATION"/> - DSP configuration is missing
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_VERSION"/> - DSP version does not work with declared DSP configuration
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_CHAINING"/> - Operation successful, further data expected to complete calibration               
        /// </returns>
        public Status_t Cal()
        {
            return (Status_t)phdlMstAmpOsc_Cal(m_pDataParams);
        }

        /// <summary>
        /// This function changes the field strength by setting the amplifier gain, ADC voltages and field offset to the appropriate values.
        /// This function does not specifically set any of these values, but calculates them in a background calibration function.
        /// </summary>
        /// <param name="wFieldStrength">
        /// ADC target value which corresponds to the intended field strength.<p />
        /// EXAMPLE: wFieldStrength = 90 will set the RF field to a strength detectable by S-Cards, because it corresponds to an RF field between 120 and 180 mV[rms].
        /// <br />wFieldStrength = 180 will set the RF field to a strength detectable by V-Cards, because it corresponds to an RF field between 240 and 360 mV[rms].
        /// So with a resolution of 0.5 mV[rms] the range of RF field strength will be between 0.5 mV[rms] and 512 mV[rms].
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - New field strength was set successfully.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_CONFIGURATION"/> - Invalid DSP configuration, big performance penalty
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_VERSION"/> - Operation performed successfully, but with unknown DSP configuration
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_BIT_VERSION"/> - Operation performed successfully, but with unknown DSP bit version. Functionality of driver library limited
        /// <br />
        /// <br />Note: According to ISO/IEC 14443 and ISO/IEC 15693 the minimum strength is 180mV[rms].
        /// </returns>
        public Status_t SetFieldStrength(UInt16 wFieldStrength)
        {
            return (Status_t)phdlMstAmpOsc_SetFieldStrength(m_pDataParams, wFieldStrength);
        }

        /// <summary>
        /// Get a pointer of DataParams.
        /// </summary>
        /// <returns>
        /// A pointer(IntPtr) of DataParams.
        /// </returns>
        public IntPtr m_pDataParams
        {
            // This works only while the handle is allocated and pinned. After the finalizer frees
            // it, the call throws.
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }

    /// <summary>
    /// Binds an amplifier and an oscilloscope wrapper together. The native structure keeps both of
    /// their addresses, so both objects must stay alive as long as this one.
    /// </summary>
    public class AR75A250 : Generic
    {
        /// <summary>
        /// Layout must match the native structure in order and packing. The two IntPtr fields
        /// change size between 32-bit and 64-bit processes, and the native library must be built
        /// for the same width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public ushort wId;
            public IntPtr pDlAmpDataParams;
            public IntPtr pDlOsciDataParams;
            public UInt16 wMinFieldStrengthAmp;
            public UInt16 wMaxFieldStrengthAmp;
            public Byte bChannel;
            public Byte bPrecision;
            public Byte bCheckPrecision;
            public Byte bCal;
            public UInt16 wMinGainVal;
            public UInt16 wMaxGainVal;
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_AR75A250_Init(
            /*[Out] */ref DataParams_t m_pDataParams,
            /*[In]  */ushort wSizeOfDataParams,
            /*[In]  */IntPtr pAlAmpDataParams,
            /*[In]  */IntPtr pAlOsciDataParams,
            /*[In]  */byte bChannel);

        /// <param name="pDlAmp">Pointer to object.</param>
        /// <param name="pDlOsci">Pointer to DataParams.</param>
        /// <param name="bChannel">
        /// Defines which channel of the DAC is used for field level control.<br />Valid values are:
        /// <br /> PHDL_MSTAMPOSC_AR75A250_RF1_DAC_CHANNEL - For differential coils on TX1 and TX2.
        /// <br /> PHDL_MSTAMPOSC_AR75A250_RF2_DAC_CHANNEL - For differential coils on TX3 and TX4.
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Object initialized successfully.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_CONFIGURATION"/> - Invalid DSP configuration, big performance penalty
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_VERSION"/> - Operation performed successfully, but with unknown DSP configuration
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_BIT_VERSION"/> - Operation performed successfully, but with unknown DSP bit version. Functionality of driver library limited
        /// </returns>
        public Status_t Init(BraviNor.dlAmp.Generic pDlAmp, BraviNor.dlOsci.Generic pDlOsci, byte bChannel)
        {
            // Only the parameter-block addresses of the amplifier and oscilloscope are passed.
            // Those objects keep their blocks pinned, but this wrapper holds no reference to them,
            // so the caller must keep them reachable.
            return (Status_t)phdlMstAmpOsc_AR75A250_Init(ref (m_DataParamsInt[0]),
                (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pDlAmp.m_pDataParams, pDlOsci.m_pDataParams, bChannel);
        }

        public AR75A250()
        {
            // This follows the same one-element pinned-array pattern as the stepper wrapper: Init
            // fills element 0 and m_pDataParams points at it.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~AR75A250()
        {
            if (m_pDataParamsInt.IsAllocated) { m_pDataParamsInt.Free(); }
        }

        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
    }

    /// <summary>
    /// Like AR75A250, but also takes an FPGA wrapper and RX gain thresholds. The per-ID field and
    /// gain tables hold PHDL_MSTAMPOSC_ID_CNT entries.
    /// </summary>
    public class ISOSetup : Generic
    {
        /// <summary>
        /// This sets the size of the three inline buffers below. With 4 IDs, each is 2 × 4 = 8
        /// bytes of UInt16 entries.
        /// </summary>
        public const Byte PHDL_MSTAMPOSC_ID_CNT = 4;    //Number of IDs

        public enum Config : ushort
        {
            /// <summary>
            /// These identifiers are passed as wIdentifier to SetConfig and GetConfig on this
            /// object.
            /// </summary>
            FIND_GAIN_VALS = 0xe000,                //Find Gain-Values (HFO OFF) for the difference between 0x8000 and 0xC000 level
            USE_MAX_GAIN = 0xe001,                  //Use max. Gain for this mode and 0x8000 directly
            GAIN_0 = 0xe002,                        //Gain 0 Value - Only for Debug purposes
            GAIN_1 = 0xe003,                        //Gain 1 Value - Only for Debug purposes
            GAIN_2 = 0xe004,                        //Gain 2 Value - Only for Debug purposes
            GAIN_3 = 0xe005,                        //Gain 3 Value - Only for Debug purposes
            MAX_FIELD_FIND = 0xe006,                //Calculates a value for the maximum supported field strength
            MIN_FIELD_OVERLAP = 0xe007,             //Max value to overlap lower and higher fieldstrength
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pDlAmpDataParams;
            public IntPtr pDlOsciDataParams;
            public IntPtr pDlRdFpgaDataParams;
            public UInt16 wMinFieldStrengthLowField;
            /// <summary>
            /// The three buffer types below stand in for fixed arrays of 4 UInt16 values, so these
            /// fields take 8 bytes each in the packed layout.
            /// </summary>
            public MinFieldStrengthBuffer wMinFieldStrength;
            public MaxFieldStrengthBuffer wMaxFieldStrength;
            public GainValueBuffer wGainValue;
            public Byte bCurrGainId;
            public Byte bUseMaxGain;
            public Byte bChannel;
            public Byte bPrecision;
            public Byte bCheckPrecision;
            public Byte bCal;
            public UInt16 wFieldRxGainLowerThresh;
            public UInt16 wFieldRxGainUpperThresh;
            public Byte bRxGainStandard;
            public Byte bFindGainVals;
            public UInt16 wMinPotiVal;
            public UInt16 wMaxPotiVal;
            public UInt16 wSNRLimitPotiVal;
            public UInt16 wMinGainVal;
            public UInt16 wMaxGainVal;
            public UInt16 wMaxFindFieldStrength;
            public UInt16 wMinOverlap;

            /// <summary>
            /// The Size attribute makes the structure 8 bytes although only one UInt16 field is
            /// declared. Only the first entry is reachable by name, and the others exist only as
            /// raw bytes.
            /// </summary>
            [System.Runtime.CompilerServices.UnsafeValueType]
            [StructLayout(LayoutKind.Sequential, Size = 2 * PHDL_MSTAMPOSC_ID_CNT)]
            public struct MinFieldStrengthBuffer
            {
                public UInt16 FixedElementField;
            }

            [System.Runtime.CompilerServices.UnsafeValueType]
            [StructLayout(LayoutKind.Sequential, Size = 2 * PHDL_MSTAMPOSC_ID_CNT)]
            public struct MaxFieldStrengthBuffer
            {
                public UInt16 FixedElementField;
            }

            [System.Runtime.CompilerServices.UnsafeValueType]
            [StructLayout(LayoutKind.Sequential, Size = 2 * PHDL_MSTAMPOSC_ID_CNT)]
            public struct GainValueBuffer
            {
                public UInt16 FixedElementField;
            }
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlMstAmpOsc_ISOSetup_Init(
            /*[Out] */ref DataParams_t m_pDataParams,
            /*[In]  */ushort wSizeOfDataParams,
            /*[In]  */IntPtr pAlAmpDataParams,
            /*[In]  */IntPtr pAlOsciDataParams,
            /*[In]  */IntPtr pDlRdFpgaDataParams,
            byte bChannel,
            UInt16 wFieldRxGainLowerThresh,
            UInt16 wFieldRxGainUpperThresh,
            byte bRxGainStandard);

        /// <param name="pDlAmp">Pointer to object.</param>
        /// <param name="pDlOsci">Pointer to object.</param>
        /// <param name="pDLRdFpga">Pointer to object.</param>
        /// <param name="bChannel">
        /// - 0: Reader IC Driver will work on TX1 and TX2
        /// - 1: Reader IC Driver will work on TX3 and TX4
        /// - 2: Reader IC Driver will work on all the TXs
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Initialization of the HAL driver was successful.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_RESOURCE_ERROR"/> - A memory allocation has failed
        /// </returns>
        public Status_t Init(BraviNor.dlAmp.Generic       pDlAmp, 
                             BraviNor.dlOsci.Generic      pDlOsci, 
                             BraviNor.dlRdFpga.Generic    pDLRdFpga, 
                             byte bChannel,
                             UInt16 wFieldRxGainLowerThresh, 
                             UInt16 wFieldRxGainUpperThresh, 
                             byte bRxGainStandard)
        {
            // This call passes four more value arguments after the three object addresses. Their
            // order must match the native signature exactly, because Cdecl carries no names.
            return (Status_t)phdlMstAmpOsc_ISOSetup_Init(ref (m_DataParamsInt[0]),
                (UInt16)Marshal.SizeOf(typeof(DataParams_t)), 
                pDlAmp.m_pDataParams, pDlOsci.m_pDataParams, pDLRdFpga.m_pDataParams, 
                bChannel, wFieldRxGainLowerThresh, wFieldRxGainUpperThresh, bRxGainStandard);
        }

        public ISOSetup()
        {
            // Same pinned-array setup as the other wrappers. The handle must be set here, because
            // the base class reads it on every call.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~ISOSetup()
        {
            if (m_pDataParamsInt.IsAllocated) { m_pDataParamsInt.Free(); }
        }

        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
    }
}
