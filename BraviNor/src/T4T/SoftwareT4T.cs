using System;

using BraviNor;
using BraviNor.Iso14443p4;

using System.Runtime.InteropServices;

namespace BraviNor.T4T
{
    /// <summary>
    /// Software Card Emulation
    /// </summary>
    public class SoftwareT4T : BraviNor.T4T.Generic
    {
        /// <summary>
        /// NDEF TLV structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]

        public struct phceT4T_NDEF_Tlv
        {
            /// <summary>
            /// Field order and Pack = 1 mirror the native NDEF TLV layout, which is embedded inside
            /// DataParams_t.
            /// </summary>
            public Byte bNdefSeqNo;
            public UInt16 wNdefFileId;
            public UInt16 wNdefFileSize;
            public Byte bNdefFileReadAC;
            public Byte bNdefFileWriteAC;
            /// <summary>
            /// Native pointer to the NDEF content. The struct holds only the address, so whatever
            /// buffer it points to must outlive its use.
            /// </summary>
            public IntPtr pNDEFBuffer;
            public UInt16 wNDEFLength;
        }

        /// <summary>
        /// Single-element array pinned in the constructor so that the native layer can keep the
        /// struct's address.
        /// </summary>
        private SoftwareT4T.DataParams_t[] m_DataParamsInt;
        /// <summary>
        /// phceT4T_Sw param struct and coresponding methods
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// layer ID for this component, NEVER MODIFY!
            /// </summary>
            public UInt16 wId;
            public Byte bMappingVersion;
            public UInt16 wMLe;
            public UInt16 wMLc;
            public Byte bState;
            public Byte bSelApp;
            public Byte bSelFile;
            public Byte bSw1;
            public Byte bSw2;
            public UInt16 bReadOffset;
            public UInt16 bReadLength;
            /// <summary>
            /// An ponter to a lower layer on which this component relies: ISO-14443p4(CompA)
            /// </summary>
            public IntPtr pPalI14443p4mCDataParams;
            /// <summary>
            /// NDEF TLV structure
            /// </summary>
            public phceT4T_NDEF_Tlv asNDEFTvl;
        }

        /// <summary>
        /// The struct is passed by ref into the pinned array element, so the native init writes
        /// straight into the memory used by later calls.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_Sw_Init (ref SoftwareT4T.DataParams_t pDataParams,
								        UInt16 wSizeOfDataParams,
								        IntPtr pPalI14443p4CDataParams
								        );

        /// <summary>
        /// Global Init
        /// </summary>
        public Status_t Init(BraviNor.Iso14443p4.Generic pI14443p4mC)
        {
            // Uses the marshalled size of DataParams_t so the native side can check that the
            // layout matches.
            return ((Status_t)phceT4T_Sw_Init(ref m_DataParamsInt[0],
                                                                         (UInt16)Marshal.SizeOf(typeof(SoftwareT4T.DataParams_t)),
                                                                         pI14443p4mC.m_pDataParams
                                                                         ));
        }

        /// <summary>
        /// Global Init
        /// </summary>
        public Status_t Init(int wDataParamSize, BraviNor.Iso14443p4.Generic pI14443p4mC)
        {
            // Lets the caller state the size passed to the native check. A value different from
            // the real struct size will make the two sides disagree.
            return ((Status_t)phceT4T_Sw_Init(ref m_DataParamsInt[0],
                                                                         (UInt16)wDataParamSize,
                                                                         pI14443p4mC.m_pDataParams
                                                                         ));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SoftwareT4T()
            : base()
        {
            // Allocated and pinned before any Init call; the pinned address is what m_pDataParams
            // returns.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Firce the GC to fulfill the pinned memory
        /// </summary>
        ~SoftwareT4T()
        {
            // Firce the GC to UNPIN the memory
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        /// <summary>
        /// DataParams (named as pointed in the library)
        /// </summary>
        public DataParams_t DataParams
        {
            // Returns a copy; edits must be written back through the setter to take effect.
            get { return m_DataParamsInt[0]; }
            // Writes into the pinned element, so the native layer sees the new values at the same
            // address.
            set { m_DataParamsInt[0] = value; }
        }
    }
}
