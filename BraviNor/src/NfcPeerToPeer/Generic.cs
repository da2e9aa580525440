using System;
using System.Runtime.InteropServices;

namespace BraviNor.NfcPeerToPeer
{
    abstract public class Generic
    {
        /// <summary>
        /// Holds the pinned handle a derived class allocates in its constructor; every wrapper call
        /// reads m_pDataParams through it, so it must be allocated before any call.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        ///     Returns the internal Data parameters of the object.
        /// </summary>
        public IntPtr m_pDataParams { get { return m_pDataParamsInt.AddrOfPinnedObject(); } }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_ResetProtocol")]
        private static extern UInt16 phpalI18092mT_ResetProtocol(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_Rtox")]
        private static extern UInt16 phpalI18092mT_Rtox(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_Activate")]
        private static extern UInt16 phpalI18092mT_Activate(IntPtr pDataParams, Byte[] pAtrReq, UInt16 wAtrReqLength, Byte[] pAtrRes, UInt16 wAtrResLength,
            ref IntPtr pGeneralDataBytes, ref UInt16 wGeneralDataBytesLength);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_Transmit")]
        private static extern UInt16 phpalI18092mT_Transmit(IntPtr pDataParams, UInt16 wOption, Byte[] pTransportDataBytes, UInt16 wTransportDataBytesLength);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_Receive")]
        private static extern UInt16 phpalI18092mT_Receive(IntPtr pDataParams, UInt16 wOption, ref IntPtr pTransportDataBytes, ref UInt16 wTransportDataBytesLength);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_SetConfig")]
        private static extern UInt16 phpalI18092mT_SetConfig(IntPtr pDataParams, UInt16 wConfig, UInt16 wValue);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_GetConfig")]
        private static extern UInt16 phpalI18092mT_GetConfig(IntPtr pDataParams, UInt16 wConfig, ref UInt16 wValue);

        public Status_t ResetProtocol()
        {
            return (Status_t)phpalI18092mT_ResetProtocol(m_pDataParams);
        }

        public Status_t Rtox()
        {
            return (Status_t)phpalI18092mT_Rtox(m_pDataParams);
        }

        public Status_t Activate(byte[] pAtrReq, byte[] pAtrRes, out byte[] pGeneralDataBytes)
        {
            Status_t wStatus;
            ushort wGeneralDataBytesLength = 0;
            IntPtr pGeneralDataBytesPtr = IntPtr.Zero;

            // The request and response lengths are cast to UInt16, so arrays over 65535 bytes have
            // their lengths truncated; a null array throws before the native call.
            wStatus = (Status_t)phpalI18092mT_Activate(m_pDataParams, pAtrReq, (UInt16)pAtrReq.Length, pAtrRes, (UInt16)pAtrRes.Length,
                ref pGeneralDataBytesPtr, ref wGeneralDataBytesLength);

            // Copies the general bytes into a managed array while the native pointer is still
            // valid; with a length of zero the out value is null, not an empty array.
            if (wGeneralDataBytesLength > 0)
            {
                pGeneralDataBytes = new byte[wGeneralDataBytesLength];
                Marshal.Copy(pGeneralDataBytesPtr, pGeneralDataBytes, 0, (int)wGeneralDataBytesLength);
            }
            else
                pGeneralDataBytes = null;

            return wStatus;
        }


        public Status_t Receive(UInt16 option, out byte[] pTransportDataBytes)
        {
            Status_t wStatus;
            ushort wTransportDataBytesLength = 0;
            IntPtr pTransportDataBytesPtr = IntPtr.Zero;

            wStatus = (Status_t)phpalI18092mT_Receive(m_pDataParams, option, ref pTransportDataBytesPtr, ref wTransportDataBytesLength);

            // As with Activate, received bytes are copied out at once, and zero length gives null;
            // this happens even when the status is an error.
            if (wTransportDataBytesLength > 0)
            {
                pTransportDataBytes = new byte[wTransportDataBytesLength];
                Marshal.Copy(pTransportDataBytesPtr, pTransportDataBytes, 0, (int)wTransportDataBytesLength);
            }
            else
                pTransportDataBytes = null;

            return wStatus;
        }

        /// <summary>
        ///     Sends data to an activated peer target / peer initiator.
        /// </summary>
        /// <param name="option">Transmit option.</param>
        /// <param name="pTransportDataBytes">Byte array to be sent.</param>
        /// <returns>Operation result.</returns>
        public Status_t Transmit(UInt16 option, byte[] pTransportDataBytes)
        {
            // A null array throws on Length before the native call; longer than 65535 bytes wraps
            // the length.
            return (Status_t)phpalI18092mT_Transmit(m_pDataParams, option, pTransportDataBytes, (UInt16)pTransportDataBytes.Length);
        }


        /// <summary>
        ///     Set a parameter value for the specified configuration id.
        /// </summary>
        /// <param name="wConfig">Configuration identifier e.g. PHPAL_I18092MT_CONFIG_xxx</param>
        /// <param name="wValue">Configuration value.</param>
        /// <returns>Status code. Refer enum Status_t for possible return values</returns>
        public Status_t SetConfig(Config wConfig, int wValue)
        {
            // The value is cast to UInt16, so inputs outside 0..65535 are truncated, e.g. 65537 is
            // sent as 1.
            return (Status_t)phpalI18092mT_SetConfig(m_pDataParams, (ushort)wConfig, (UInt16)wValue);
        }

        /// <summary>
        ///     Read out the value for the specified configuration from component.
        /// </summary>
        /// <param name="wConfig">Configuration identifier e.g. PHPAL_I18092MT_CONFIG_xxx </param>
        /// <param name="pValue">Read out parameter value</param>
        /// <returns>Status code. Refer enum Status_t for possible return values.</returns>
        public Status_t GetConfig(Config wConfig, out int pValue)
        {
            Status_t wStatus;
            UInt16 wValue = 0;

            wStatus = (Status_t)phpalI18092mT_GetConfig(m_pDataParams, (ushort)wConfig, ref wValue);
            // The 16-bit native value widens to int without loss, so the result is always within
            // 0..65535.
            pValue = wValue;

            return wStatus;
        }
    }

    /// <summary>
    ///     Software based implementation of PAL layer for ISO18092.
    /// </summary>
    public class SoftwareProtocol : Generic
    {
        public const Byte NFCID3_LENGTH = 10; // Length of the NFCID3

        SoftwareProtocol.DataParams_t[] m_DataParamsInt;

        // Init
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI18092mT_Sw_Init")]

        static extern UInt16 phpalI18092mT_Sw_Init(ref SoftwareProtocol.DataParams_t m_pDataParams, UInt16 wSizeOfDataParams, IntPtr pHalDataParams, IntPtr pRtoxCallback);

        /// <summary>
        /// Initializes the ISO 18092 NFC protocol component.
        /// </summary>
        /// <param name="pHal">HAL layer instance that will be used for communication</param>
        /// <returns></returns>
        public Status_t Init(Hal.Generic pHal)
        {
            // A zero pointer passes no timeout extension callback to the native layer.
            IntPtr pCallback = new System.IntPtr(0);
            // The size passed is the marshalled size of DataParams_t, letting the native side
            // check that the managed record matches its own layout.
            return (Status_t)phpalI18092mT_Sw_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(SoftwareProtocol.DataParams_t)), pHal.m_pDataParams, pCallback);
        }

        /// <summary>
        /// Initializes the ISO 18092 NFC protocol component.
        /// </summary>
        /// <param name="wDataParamSize">dataparam size</param>
        /// <param name="pHal">HAL layer instance that will be used for communication</param>
        /// <returns></returns>
        public Status_t Init(int wDataParamSize, Hal.Generic pHal)
        {
            IntPtr pCallback = new System.IntPtr(0);
            // The caller supplies the size; a value that differs from the native record size is
            // passed through unchanged for the native side to judge.
            return (Status_t)phpalI18092mT_Sw_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize, pHal.m_pDataParams, pCallback);
        }

        public SoftwareProtocol()
        {
            m_DataParamsInt = new SoftwareProtocol.DataParams_t[1];
            // Pins the one-element array so its address stays fixed; native code keeps pointers
            // into this record between calls, and m_pDataParams reads the address through this
            // handle.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~SoftwareProtocol()
        {
            // The handle is freed only if it was allocated, so finalizing a partly constructed
            // object does not throw.
            if (m_pDataParamsInt.IsAllocated)
            {
                m_pDataParamsInt.Free();
            }
        }

        /// <summary>
        ///     Property to retrieve and set the data parameters.
        /// </summary>
        public SoftwareProtocol.DataParams_t DataParams
        {
            // Returns a copy of the struct; changing its fields does not touch the pinned record
            // unless the value is assigned back through the setter.
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }

        /// <summary>
        /// Pack = 1 with sequential layout mirrors the native record byte for byte; field order,
        /// types and packing must match the native definition, or Init's size argument and every
        /// field read will be off.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public unsafe struct DataParams_t
        {
            public UInt16 ProtocolId;
            public IntPtr pHalDataParams;
            public IntPtr phOsal;
            public IntPtr ovrTask;
            public IntPtr pRtoxCallback;
            public UInt32 dwTimerId;
            public UInt16 wLastTxLen;
            /// <summary>
            /// The fixed buffers make the struct unsafe; each holds NFCID3_LENGTH bytes inline, as
            /// the native layout expects.
            /// </summary>
            public fixed Byte aNfcid3i[NFCID3_LENGTH]; // NFCID3 of initiator
            public fixed Byte aNfcid3t[NFCID3_LENGTH]; // NFCID3 of target
            public Byte bStateNow;
            public Byte DeviceId;
            public Byte bNadEnabled;
            public Byte bNadVal;
            public Byte FrameSizeCode;
            public Byte PniValue;
            public Byte bDst;
            public Byte DataRateTarget;
            public Byte SendBlockIndex;
            public Byte ReceiveBlockIndex;
            public Byte LastReceiveIndex;
            public Byte SendBlockTimeout;
            public Byte ReceiveBlockTimeout;
            public Byte LastReceiveTimeout;
            public Byte Timeout;
            public Byte bRtoxDisabled;
            public Byte bRtoxExtnVal;
            public Byte CommandType;
        }
    }
}
