/*
 * Software variant of the EPC/UID layer: a pinned one-element array holds the native parameter
 * block, Init has the native side fill it and link it to a HAL's parameter block, and the
 * finalizer unpins it.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor.palEpcUid
{
    public class Sw : Generic
    {

        /// <summary>
        /// Byte-packed so the layout matches the native block that Init receives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pHalDataParams;
            public byte bUidValid;
            public byte bLabelType;
            public byte bMaskBitLength;

            /// <summary>
            /// Inline 19-byte buffer, the same size as IDD_LENGTH.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 0x13)]
            unsafe public struct LabelInfoBuffer
            {
                public fixed byte FixedElementField[19];
            }
            public LabelInfoBuffer LabelInfo;
        } 

        private DataParams_t[] m_DataParamsInt;

        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_Sw_Init")]
        private static extern UInt16 phpalEpcUid_Sw_Init(ref DataParams_t m_pDataParams, UInt16 wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(BraviNor.Hal.Generic pHal)
        {
            // The packed size of DataParams_t is sent as the block size.
            return (Status_t)phpalEpcUid_Sw_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
        }

        public Status_t Init(int wDataParamSize, BraviNor.Hal.Generic pHal)
        {
            return (Status_t)phpalEpcUid_Sw_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize, pHal.m_pDataParams);
        }

        /// <summary>
        /// The getter returns a copy; changes take effect only through the setter, which writes
        /// into the pinned array.
        /// </summary>
        public DataParams_t DataParams
        {
            get
            {
                return m_DataParamsInt[0];
            }
            set
            {
                m_DataParamsInt[0] = value;
            }
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public Sw()
        {
            // A one-element array is pinned so the base class can hand out a fixed address for
            // element 0.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }
        
        /// <summary>
        /// Destructor
        /// </summary>
        ~Sw()
        {
            if (m_pDataParamsInt.IsAllocated) 
                m_pDataParamsInt.Free();
        }
    }
}
