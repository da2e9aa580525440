/*
 * Wraps a native discovery-loop library for the managed side. The abstract Generic class holds a
 * pinned GCHandle and turns it into the IntPtr that every native call takes first.
 * SoftwareDiscLoop allocates that handle over a one-element array of its DataParams_t struct, so
 * native code and managed code share the same block of memory. Callers construct a
 * SoftwareDiscLoop, call Init with the HAL and OSAL wrappers, bind the protocol-layer wrappers
 * with SetPtr, and then use SetConfig, phacDiscLoop_Start, GetConfig and ActivateCard. Each
 * wrapper returns the native 16-bit result converted to Status_t.
 */
using System;
using System.Runtime.InteropServices;
using BraviNor.Hal; 
using BraviNor.Osal; 

namespace BraviNor.acDiscLoop
{
    /// <summary>
    /// Shared base for discovery-loop wrappers: it holds the protocol constants and the pinned
    /// handle, and forwards every public call to the native entry point with the address of the
    /// subclass's parameter block.
    /// </summary>
    public abstract class Generic
    {
        //Poll Mode
        public const byte PHAC_DISCLOOP_SET_POLL_MODE = (byte)1;
        /// <summary>
        /// The poll, listen and pause mode values are 1, 2 and 4, each a separate bit, so no two of
        /// them share a bit.
        /// </summary>
        public const byte PHAC_DISCLOOP_SET_LISTEN_MODE = (byte)2;
        public const byte PHAC_DISCLOOP_SET_PAUSE_MODE = (byte)4;
        /* Polling constants */
        /**< \internal Minimum number of loops for the polling cycle. */
        public const byte PHAC_DISCLOOP_POLL_MIN_LOOPTIME = (byte)1;
        /**< \internal Maximum number of loops for the polling cycle. */
        public const byte PHAC_DISCLOOP_POLL_MAX_LOOPTIME = (byte)32;
        /// <summary>
        /// Default device limits, poll limits, slot counts and time slots for types A, B and F,
        /// kept as byte values.
        /// </summary>
        public const byte PHAC_DISCLOOP_TYPEA_DEFAULT_DEVICE_LIMIT = (byte)3;
        public const byte PHAC_DISCLOOP_TYPEA_DEFAULT_POLL_LIMIT = (byte)32;
        public const byte PHAC_DISCLOOP_TYPEB_DEFAULT_SLOT_NUM = (byte)0;
        public const byte PHAC_DISCLOOP_TYPEB_DEFAULT_DEVICE_LIMIT = (byte)3;
        public const byte PHAC_DISCLOOP_TYPEF_DEFAULT_DEVICE_LIMIT = (byte)3;
        public const byte PHAC_DISCLOOP_TYPEF_DEFAULT_POLL_LIMIT = (byte)32;
        public const byte PHAC_DISCLOOP_TYPEF_DEFAULT_TIME_SLOT = (byte)0;
        /// <summary>
        /// Default guard-time values are stored as ushort because 5100, 15300 and 20400 do not fit
        /// in a byte; their unit is set separately through the GT*_VALUE_UNIT config ids.
        /// </summary>
        public const ushort PHAC_DISCLOOP_TYPEA_DEFAULT_GT = (ushort)5100;
        public const ushort PHAC_DISCLOOP_TYPEB_DEFAULT_GT = (ushort)5100;
        public const ushort PHAC_DISCLOOP_TYPEF_DEFAULT_GT = (ushort)20400;
        public const ushort PHAC_DISCLOOP_TYPEB_TOF_DEFAULT_GT = (ushort)15300;
        public const ushort PHAC_DISCLOOP_DEFAULT_PAUSE_TIME = (ushort)500;
        public const byte PHAC_DISCLOOP_I3P3A_MAX_ATQA_LENGTH = (byte)2;
        public const byte PHAC_DISCLOOP_I3P3A_MAX_UID_LENGTH = (byte)10;
        public const byte PHAC_DISCLOOP_I3P4A_MAX_ATS_LENGTH = (byte)0xff;
        public const byte PHAC_DISCLOOP_JEWEL_HR_LENGTH = (byte)2;
        public const byte PHAC_DISCLOOP_JEWEL_UID_LENGTH = (byte)4;
        public const byte PHAC_DISCLOOP_I3P3A_MAX_SAK_LENGTH = (byte)2;
        public const byte PHAC_DISCLOOP_FELICA_IDM_LENGTH = (byte)8;
        public const byte PHAC_DISCLOOP_FELICA_PMM_LENGTH = (byte)8;
        public const byte PHAC_DISCLOOP_TYPEA_I3P3_NR = (byte)3;
        public const byte PHAC_DISCLOOP_TYPEF_NR = (byte)3;
        /// <summary>
        /// Detection result flags each take their own bit, starting at 0x01 and doubling, so
        /// several can be set in wTagsFound at once; 0x00 means no tag was found.
        /// </summary>
        public const byte PHAC_DISCLOOP_NO_TAGS_FOUND = (byte)0x00;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED_TAG_TYPE1 = (byte)0x1;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED_TAG_TYPE2 = (byte)0x2;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED_TAG_TYPE4A = (byte)0x4;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED_TAG_NFC_DEP = (byte)0x8;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED_TAG_NFC_DEP_TYPE4A = (byte)0x10;
        public const byte PHAC_DISCLOOP_TYPEF_DETECTED_TAG_P2P = (byte)0x20;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED_TAG_P2P = (byte)0x40;
        public const byte PHAC_DISCLOOP_TYPEA_DETECTED = (byte)0x80;
        /// <summary>
        /// These two flags are ushort because 0x100 and 0x200 exceed a byte, which is also why
        /// wTagsFound in DataParams_t is a UInt16 and not a byte.
        /// </summary>
        public const ushort PHAC_DISCLOOP_TYPEB_DETECTED = (ushort)0x100;
        public const ushort PHAC_DISCLOOP_TYPEF_DETECTED = (ushort)0x200;
        public const byte PHAC_DISCLOOP_TYPEA_ACTIVATE = (byte)0;
        public const byte PHAC_DISCLOOP_TYPEB_ACTIVATE = (byte)1;
        /// <summary>
        /// The CON_POLL bits and the CON_ANTICOLL bits reuse the values 0x01 and 0x02, so a value
        /// only makes sense alongside the config id it is used with.
        /// </summary>
        public const byte PHAC_DISCLOOP_CON_POLL_A = (byte)0x01;
        public const byte PHAC_DISCLOOP_CON_POLL_B = (byte)0x02;
        public const byte PHAC_DISCLOOP_CON_POLL_F = (byte)0x04;
        public const byte PHAC_DISCLOOP_CON_ANTICOLL_A = (byte)0x01;
        public const byte PHAC_DISCLOOP_CON_ANTICOLL_B = (byte)0x02;
        public const byte PHAC_DISCLOOP_TYPEA_POLL_LIMIT = (byte)50;
        public const byte PHAC_DISCLOOP_TYPEB_POLL_LIMIT = (byte)50;
        public const byte PHAC_DISCLOOP_TYPEF_POLL_LIMIT = (byte)50;
        public const byte PHAC_DISCLOOP_CON_BITR_212 = (byte)2;
        public const byte PHAC_DISCLOOP_CON_BITR_424 = (byte)3;
        public const byte PHAC_DISCLOOP_CON_BAIL_OUT_A = (byte)0x01;
        public const byte PHAC_DISCLOOP_CON_BAIL_OUT_B = (byte)0x02;
        /// <summary>
        /// Loop-state values use the high nibble (0x10 to 0x50), while the tag-type values 0x01 to
        /// 0x03 use the low nibble, so a value from one set never collides with a value from the
        /// other.
        /// </summary>
        public const byte PHAC_DISCLOOP_STATE_UNKNOWN = (byte)0x00;
        public const byte PHAC_DISCLOOP_STATE_IDLE = (byte)0x10;
        /* Detecting state*/
        public const byte PHAC_DISCLOOP_STATE_DETECTING = (byte)0x20;
        public const byte PHAC_DISCLOOP_STATE_DETECTED = (byte)0x30;
        public const byte PHAC_DISCLOOP_STATE_ACTIVATING = (byte)0x40;
        public const byte PHAC_DISCLOOP_STATE_ACTIVATED = (byte)0x50;
        public const byte PHAC_DISCLOOP_STATE_TAG_TYPEA = (byte)0x01;
        public const byte PHAC_DISCLOOP_STATE_TAG_TYPEB = (byte)0x02;
        public const byte PHAC_DISCLOOP_STATE_TAG_TYPEF = (byte)0x03;
        /// <summary>
        /// The per-type substates overlap: TYPEA_STATE_READY and TYPEB_STATE_SLEEP_B are both 0x04,
        /// so which one a value means depends on the tag type.
        /// </summary>
        public const byte PHAC_DISCLOOP_TYPEA_STATE_READY = (byte)0x04;
        public const byte PHAC_DISCLOOP_TYPEA_STATE_ACTIVATED = (byte)0x05;
        public const byte PHAC_DISCLOOP_TYPEB_STATE_SLEEP_B = (byte)0x04;
        /// <summary>
        /// Config ids for GetConfig and SetConfig; the byte constants widen implicitly to the
        /// UInt16 wConfig parameter, so they can be passed directly.
        /// </summary>
        public const byte PHAC_DISCLOOP_CONFIG_GTA_VALUE_US = (byte)0x00;
        public const byte PHAC_DISCLOOP_CONFIG_GTB_VALUE_US = (byte)0x01;
        public const byte PHAC_DISCLOOP_CONFIG_GTF_VALUE_US = (byte)0x02;
        public const byte PHAC_DISCLOOP_CONFIG_GTA_VALUE_MS = (byte)0x03;
        public const byte PHAC_DISCLOOP_CONFIG_GTB_VALUE_MS = (byte)0x04;
        public const byte PHAC_DISCLOOP_CONFIG_GTF_VALUE_MS = (byte)0x05;
        public const byte PHAC_DISCLOOP_CONFIG_MODE = (byte)0x06;
        public const byte PHAC_DISCLOOP_CONFIG_NUM_POLL_LOOPS = (byte)0x07;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_POLL_LIMIT = (byte)0x08;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_DEVICE_LIMIT = (byte)0x09;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_DEVICE_LIMIT = (byte)0x0A;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_DEVICE_LIMIT = (byte)0x0B;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_NCODING_SLOT = (byte)0x0C;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_POLL_LIMIT = (byte)0x0D;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_AFI_REQ = (byte)0x0E;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_EXTATQB = (byte)0x0F;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_FSDI = (byte)0x10;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_CID = (byte)0x11;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_DRI = (byte)0x12;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_DSI = (byte)0x13;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_SYSTEM_CODE = (byte)0x14;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_TIME_SLOT = (byte)0x15;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_POLL_LIMIT = (byte)0x16;
        public const byte PHAC_DISCLOOP_CONFIG_TAGS_DETECTED = (byte)0x17;
        public const byte PHAC_DISCLOOP_CONFIG_GTA_VALUE_UNIT = (byte)0x18;
        public const byte PHAC_DISCLOOP_CONFIG_GTB_VALUE_UNIT = (byte)0x19;
        public const byte PHAC_DISCLOOP_CONFIG_GTF_VALUE_UNIT = (byte)0x1A;
        public const byte PHAC_DISCLOOP_CONFIG_LOOP_STATE = (byte)0x1B;
        public const byte PHAC_DISCLOOP_CONFIG_BAIL_OUT = (byte)0x1C;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_NR_TAGS_FOUND = (byte)0x1D;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_NR_TAGS_ACTIVATED = (byte)0x1E;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_NR_TAGS_FOUND = (byte)0x1F;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEB_NR_TAGS_ACTIVATED = (byte)0x20;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_NR_TAGS_FOUND = (byte)0x21;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_NR_TAGS_ACTIVATED = (byte)0x22;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_I3P4_FSDI = (byte)0x23;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_I3P4_CID = (byte)0x24;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_I3P4_DRI = (byte)0x25;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_I3P4_DSI = (byte)0x26;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_P2P_DID = (byte)0x27;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_P2P_LRI = (byte)0x28;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_P2P_NAD_ENABLE = (byte)0x29;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_P2P_NAD = (byte)0x2A;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_P2P_GI_LEN = (byte)0x2B;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEA_P2P_ATR_RES_LEN = (byte)0x2C;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_P2P_DID = (byte)0x2D;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_P2P_LRI = (byte)0x2E;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_P2P_NAD_ENABLE = (byte)0x2F;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_P2P_NAD = (byte)0x30;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_P2P_GI_LEN = (byte)0x31;
        public const byte PHAC_DISCLOOP_CONFIG_TYPEF_P2P_ATR_RES_LEN = (byte)0x32;
        public const byte PHAC_DISCLOOP_CONFIG_PAUSE_PERIOD = (byte)0x33;
        public const byte PHAC_DISCLOOP_CONFIG_PAUSE_PERIOD_MS = (byte)0x34;
        public const byte PHAC_DISCLOOP_CONFIG_PAUSE_PERIOD_US = (byte)0x35;
        public const byte PHAC_DISCLOOP_CONFIG_DETECT_TAGS = (byte)0x36;
        public const byte PHAC_DISCLOOP_CONFIG_STOP = (byte)0x37;
        public const byte PHAC_DISCLOOP_CONFIG_GTBF_VALUE_US = (byte)0x38;
        public const byte PHAC_DISCLOOP_CONFIG_GTBF_VALUE_MS = (byte)0x39;
        public const byte PHAC_DISCLOOP_CONFIG_GTBF_VALUE = (byte)0x40;
        public const byte PHAC_DISCLOOP_CONFIG_ANTI_COLL = (byte)0x41;
        public const byte PHAC_DISCLOOP_TYPEB_I3P3B_NR = (byte)3;
        public const byte PHAC_DISCLOOP_TYPEB_BPRIME_NR = (byte)3;
        public const byte PHAC_DISCLOOP_TYPEB_BPRIME_DIV_LENGTH = (byte)4;
        public const byte PHAC_DISCLOOP_TYPEB_MAX_HIS_LEN = (byte)0x0F;
        /// <summary>
        /// Ids 0x01 to 0x05 follow the same order as the protocol-layer arguments of SetPtr:
        /// 14443-3A, 14443-4A, 14443-3B, FeliCa and 18092 mPI.
        /// </summary>
        public const byte PHAC_DISCLOOP_CONFIG_SETPTR_I14443P3A = (byte)0x01;
        public const byte PHAC_DISCLOOP_CONFIG_SETPTR_I14443P4A = (byte)0x02;
        public const byte PHAC_DISCLOOP_CONFIG_SETPTR_I14443P3B = (byte)0x03;
        public const byte PHAC_DISCLOOP_CONFIG_SETPTR_FELICA = (byte)0x04;
        public const byte PHAC_DISCLOOP_CONFIG_SETPTR_18092_MPI = (byte)0x05;
        public const byte PHAC_DISCLOOP_TARGET_SENS_RESP_LEN = (byte)0x02;
        public const byte PHAC_DISCLOOP_TARGET_NFCID1_LEN = (byte)0x03;
        public const byte PHAC_DISCLOOP_TARGET_POLLING_RESP_LEN = (byte)0x12;//(18u)
        /// <summary>
        /// Pinned handle to the subclass's DataParams_t array; it stays unallocated in the base and
        /// must be allocated by a subclass constructor before m_pDataParams is read.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phacDiscLoop_Start
        (IntPtr pDataParams);
        /// <summary>
        /// Runs the native discovery loop over the parameter block. Init and SetPtr must already
        /// have filled the block, because the native side reads the pointers stored there.
        /// </summary>
        public Status_t phacDiscLoop_Start()
        {
            return (Status_t)phacDiscLoop_Start(m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phacDiscLoop_GetConfig
        (IntPtr pDataParams,
         UInt16 wConfig,
         ref UInt16 pValue);
        /// <summary>
        /// pValue is passed by ref, so the native side writes the value for wConfig straight into
        /// the caller's variable; compare the returned status before trusting it.
        /// </summary>
        public Status_t GetConfig(UInt16 wConfig, ref UInt16 pValue)
        {
            return (Status_t)phacDiscLoop_GetConfig(m_pDataParams, wConfig, ref pValue);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phacDiscLoop_SetConfig
        (IntPtr pDataParams,
         UInt16 wConfig,
         UInt16 wValue);
        /// <summary>
        /// Sets a single config id on the native block; a later GetConfig with the same id reads
        /// from that same shared memory.
        /// </summary>
        public Status_t SetConfig(UInt16 wConfig, UInt16 wValue)
        {
            return (Status_t)phacDiscLoop_SetConfig(m_pDataParams, wConfig, wValue);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phacDiscLoop_ActivateCard
        (IntPtr pDataParams,
         byte bTagType,
         byte bTagIndex);
        /// <summary>
        /// Passes the tag type and the index among found tags through unchanged; no range check is
        /// done here.
        /// </summary>
        public Status_t ActivateCard(byte bTagType, byte bTagIndex)
        {
            return (Status_t)phacDiscLoop_ActivateCard(m_pDataParams, bTagType, bTagIndex);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phacDiscLoop_SetPtr
        (IntPtr pDataParams,
         IntPtr pI14443p3a,
         IntPtr pI14443p4a,
         IntPtr pI14443p3b,
         IntPtr pFelica,
         IntPtr pI18092mPI);
        /// <summary>
        /// Reads m_pDataParams from each of the five wrappers, so every argument must be non-null
        /// (else a NullReferenceException is thrown before the native call) and must already own a
        /// pinned handle.
        /// </summary>
        public Status_t SetPtr(BraviNor.palI14443p3a.Generic I14443p3a,
                               BraviNor.palI14443p4a.Generic I14443p4a,
                               BraviNor.Iso14443p3bLayer.Generic I14443p3b,
                               BraviNor.palFelica.Generic Felica,
                               BraviNor.palI18092mPI.Generic I18092mPI)
        {
            return (Status_t)phacDiscLoop_SetPtr(m_pDataParams, I14443p3a.m_pDataParams, I14443p4a.m_pDataParams, I14443p3b.m_pDataParams, Felica.m_pDataParams, I18092mPI.m_pDataParams);
        }


        /// <summary>
        /// Computed on every access from the pinned handle; AddrOfPinnedObject throws
        /// InvalidOperationException if the handle was never allocated or has been freed.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject();}
        }
        /// <summary>
        /// Protected so that only subclasses, which allocate the handle, can be created.
        /// </summary>
        protected Generic() { }
    }

    /// <summary>
    /// AutoDual makes COM generate a dual class interface for this type, so its public members can
    /// also be reached through COM.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SoftwareDiscLoop : Generic
    {
        /// <summary>
        /// Sequential layout with Pack = 1 puts fields in declaration order with no padding. The
        /// native side receives this memory, so the field order and types must match its structure
        /// exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public byte bDetectionConfiguration;
            public UInt16 wGTa;
            public UInt16 wGTb;
            public UInt16 wGTf;
            public UInt16 wGTbf;
            public byte bGTaUnit;
            public byte bGTbUnit;
            public byte bGTfUnit;
            public byte bGTbfUnit;
            public byte bNumPollLoops;
            public byte bState;
            /// <summary>
            /// Holds the OR of the DETECTED flags above; with type A and type B found, for example,
            /// it would hold 0x80 | 0x100 = 0x180.
            /// </summary>
            public ushort wTagsFound;
            public byte bBailOut;
            public byte bLoopMode;
            /// <summary>
            /// IntPtr fields change size with process bitness, so the size of this struct differs
            /// between 32-bit and 64-bit processes.
            /// </summary>
            public IntPtr pErrHandler;
            public ushort wPausePeriod;
            public byte bPausePeriodUnit;
            public byte bStopFlag;
            public byte bConColl;
            public IntPtr pHalDataParams;
            public IntPtr pPal1443p3aDataParams;
            public IntPtr pPal1443p4aDataParams;
            public IntPtr pPalFelicaDataParams;
            public IntPtr pPal1443p3bDataParams;
            public IntPtr pPal18092mPIDataParams;
            public IntPtr pPal18092mTDataParams;
            public IntPtr pOsal;
            /// <summary>
            /// The target-info structs are embedded by value, so their full size counts toward
            /// Marshal.SizeOf of DataParams_t.
            /// </summary>
            public phacDiscLoop_TypeA_Tags_t sTypeATargetInfo;
            public phacDiscLoop_TypeF_Tags_t sTypeFTargetInfo;
            public phacDiscLoop_TypeB_Tags_t sTypeBTargetInfo;
            public phacDiscLoop_TargetParams sTargetParams;
        }
        /// <summary>
        /// A one-element array rather than a bare field, so that GCHandle can pin it and the native
        /// side gets a fixed address for element 0.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phacDiscLoop_Sw_Init
        (ref DataParams_t m_pDataParams,
         UInt16 wSizeOfDataParams,
         IntPtr pHalDataParams,
         IntPtr pOsal);
        /// <summary>
        /// Passes element 0 by ref together with the managed size of the struct; because the array
        /// is pinned, the native side initializes the same memory that m_pDataParams later points
        /// to.
        /// </summary>
        public Status_t Init(BraviNor.Hal.Generic pHalDataParms, BraviNor.Osal.Generic pOsal)
        {
            return (Status_t)phacDiscLoop_Sw_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pHalDataParms.m_pDataParams, pOsal.m_pDataParams);
        }
        /// <summary>
        /// Same as the other overload, but the caller supplies the size reported to the native side
        /// instead of Marshal.SizeOf.
        /// </summary>
        public Status_t Init(UInt16 wDataParamSize, BraviNor.Hal.Generic pHalDataParms, BraviNor.Osal.Generic pOsal)
        {
            return (Status_t)phacDiscLoop_Sw_Init(ref m_DataParamsInt[0], wDataParamSize, pHalDataParms.m_pDataParams, pOsal.m_pDataParams);
        }

        /// <summary>
        /// Allocates and pins the array once for the object's lifetime, so the address handed to
        /// native code does not move.
        /// </summary>
        public SoftwareDiscLoop()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }
        /// <summary>
        /// Unpins on finalization only if allocated; after this, any native pointer taken from
        /// m_pDataParams no longer refers to pinned memory.
        /// </summary>
        ~SoftwareDiscLoop()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
        /// <summary>
        /// The getter returns a copy of the struct, so changing a field on that copy does not reach
        /// native memory; write the whole struct back through the setter to change the shared
        /// block.
        /// </summary>
        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
    }
}
