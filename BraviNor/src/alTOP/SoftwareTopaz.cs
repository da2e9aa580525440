using System;

using System.Runtime.InteropServices;

namespace BraviNor.alTOP
{
    /// <summary>
    /// TOP
    /// </summary>
    public class SoftwareTopaz : BraviNor.alTOP.Generic
    {
        /// <summary>
        /// T1T Parameters description
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct phalTop_T1T_t
        {
            /// <summary>
            /// phalT1T data parameters
            /// </summary>
            public IntPtr phalT1TDataParams; 

            /// <summary>
            /// Ndef state presence flag
            /// </summary>
            public Byte bNdefFormatted;

            /// <summary>
            /// Ndef presence flag
            /// </summary>
            public Byte bNdefPresence;

            /// <summary>
            /// Ndef version number
            /// </summary>
            public Byte bVno;

            /// <summary>
            /// Tag state
            /// </summary>
            public Byte TagState;

            /// <summary>
            /// Ndef support flag
            /// </summary>
            public Byte bNdefSupport;

            /// <summary>
            /// Read Write Authorisation flag
            /// </summary>
            public Byte bRwa;

            /// <summary>
            /// Tag Memory Size
            /// </summary>
            public Byte bTms;

            /// <summary>
            /// Tag Memory Type
            /// </summary>
            public Byte bTagMemoryType;

            /// <summary>
            ///Terminator Tlv present flag
            /// </summary>
            public Byte bTerminatorTlvPresence;

            /// <summary>
            /// Lock Tlv count
            /// </summary>
            public Byte bLockTlvCount;

            /// <summary>
            /// Memory Tlv count
            /// </summary>
            public Byte bMemoryTlvCount;

            /// <summary>
            /// Proprietary Tlv count
            /// </summary>
            public Byte bProprietaryTlvCount;

            /// <summary>
            /// Ndef Header Address
            /// </summary>
            public UInt16 wNdefHeaderAddr;

            /// <summary>
            /// Ndef message Address
            /// </summary>
            public UInt16 wNdefMsgAddr;

            /// <summary>
            /// Ndef length
            /// </summary>
            public UInt16 wNdefLength;

            /// <summary>
            /// Maximum Ndef length
            /// </summary>
            public UInt16 wMaxNdefLength;

            /// <summary>
            /// uid of the tag
            /// </summary>
            public UidBytes4 bUid;

            /// <summary>
            /// Memory control Tlv array
            /// </summary>
            public phalTop_T1T_MemCtrlTlv_t asMemCtrlTlv;

            /// <summary>
            /// Lock control Tlv array
            /// </summary>
            public phalTop_T1T_LockCtrlTlv_t asLockCtrlTlv;

            /// <summary>
            /// Proprietary Tlv array
            /// </summary>
            public phalTop_T1T_ProprietaryTlv_t asPropTlv; /**< Proprietary Tlv array */


            /// <summary>
            /// T1T segement
            /// </summary>
            public phalTop_TIT_Segment_t sSegment;/**< T1T segment */

            /// <summary>
            /// 4 byte uid buffer
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct UidBytes4
            {
                /// <summary>
                /// One declared byte inside a struct of fixed Size = 4 reserves the 4-byte native
                /// array in the layout. The extra bytes cannot be reached through this field.
                /// </summary>
                public Byte FixedElementField;
            }
        }

        /// <summary>
        /// T2T Parameters description
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct phalTop_T2T_t
        {
            /// <summary>
            /// phalT2T data parameters
            /// </summary>
            public IntPtr phalT2TDataParams;

            /// <summary>
            /// Read Write Authorisation flag
            /// </summary>
            public Byte bRwa;

            /// <summary>
            /// Tag Memory Size
            /// </summary>
            public Byte bTms;

            /// <summary>
            /// Tag Memory Type
            /// </summary>
            public Byte bTagMemoryType;

            /// <summary>
            /// Lock Tlv count
            /// </summary>
            public Byte bLockTlvCount;

            /// <summary>
            /// Memory Tlv count
            /// </summary>
            public Byte bMemoryTlvCount;

            /// <summary>
            /// Ndef Header Address
            /// </summary>
            public UInt16 wNdefHeaderAddr;

            /// <summary>
            /// Ndef message Address
            /// </summary>
            public UInt16 wNdefMsgAddr;

            /// <summary>
            /// Memory control Tlv array
            /// </summary>
            public phalTop_T2T_MemCtrlTlv_t asMemCtrlTlv;

            /// <summary>
            /// Lock control Tlv array
            /// </summary>
            public phalTop_T2T_LockCtrlTlv_t asLockCtrlTlv;

            /// <summary>
            /// T2T sector for phalT2T layer
            /// </summary>
            public phalTop_T2T_Sector_t sSector;
        }

        /// <summary>
        /// T3T Parameters description
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct phalTop_T3T_t
        {
            /// <summary>
            /// phalT3T data parameters
            /// </summary>
            public IntPtr phalT3TDataParams;

            /// <summary>
            /// Ndef state presence flag
            /// </summary>
            public Byte bNdefFormatted;

            /// <summary>
            /// Ndef presence flag
            /// </summary>
            public Byte bNdefPresence;

            /// <summary>
            /// Ndef version number
            /// </summary>
            public Byte bVno;

            /// <summary>
            /// Tag state
            /// </summary>
            public Byte bTagState;

            /// <summary>
            /// Ndef support flag
            /// </summary>
            public Byte bNdefSupport;

            /// <summary>
            /// Read Write Authorisation flag
            /// </summary>
            public Byte bRwa;

            /// <summary>
            ///Number of Blocks to read (8 blocks)
            /// </summary>
            public Byte bNbr;

            /// <summary>
            /// Number of Block to write (8 blocks)
            /// </summary>
            public Byte bNbw;

            /// <summary>
            /// Maximum Number of Blocks (13)
            /// </summary>
            public UInt16 bNmaxb;

            /// <summary>
            /// Ndef length
            /// </summary>
            public UInt32 wNdefLength;

            /// <summary>
            /// uid of the tag
            /// </summary>
            public UidBytes16 bUid;

            /// <summary>
            /// 16 byte uid buffer
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 16)]
            public struct UidBytes16
            {
                /// <summary>
                /// Same pattern: Size = 16 reserves the 16-byte native array, while only the first
                /// byte is exposed.
                /// </summary>
                public Byte FixedElementField;
            }

        }

        /// <summary>
        /// T4T Parameters description
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct phalTop_T4T_t
        {
            /// <summary>
            /// phalT4T data parameters
            /// </summary>
            public IntPtr phalT4TDataParams;

            /// <summary>
            /// Ndef FILE ID
            /// </summary>
            public FileIdBytes2 bNdef_FileID;

            /// <summary>
            /// Read Authorisation flag
            /// </summary>
            public Byte bRa;

            /// <summary>
            /// Write Authorisation flag
            /// </summary>
            public Byte bWa;

            /// <summary>
            /// Currently Selected file
            /// </summary>
            public Byte bCurrentSelectedFile;

            /// <summary>
            /// Maximum Le value
            /// </summary>
            public UInt16 wMLe;

            /// <summary>
            /// Maximum Lc value
            /// </summary>
            public UInt16 wMLc;

            /// <summary>
            /// Ndef length
            /// </summary>
            public UInt16 wCCLEN;

            /// <summary>
            /// Maximum File size
            /// </summary>
            public UInt16 wMaxFileSize;

            /// <summary>
            /// 2 byte file id buffer
            /// </summary> 
            [StructLayout(LayoutKind.Sequential, Size = 2)]
            public struct FileIdBytes2
            {
                /// <summary>
                /// Size = 2 reserves the 2-byte file id in the native layout.
                /// </summary>
                public Byte FixedElementField;
            }
        }

        /// <summary>
        /// T5T Parameters description
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct phalTop_T5T_t
        {
            /// <summary>
            /// phalT5T data parameters
            /// </summary>
            public IntPtr pAlI15693DataParams;

            /// <summary>
            /// Read Write Authorisation flag
            /// </summary>
            public Byte bRwa;

            /// <summary>
            /// Terminator TLV presence flag
            /// </summary>
            public Byte bTerminatorTlvPresence;

            /// <summary>
            /// Multi block read support flasg
            /// </summary>
            public Byte bMbRead;

            /// <summary>
            /// Lock block support flag
            /// </summary>
            public Byte bLockBlock;

            /// <summary>
            /// Special frame support flag
            /// </summary>
            public Byte bSplFrm;

            /// <summary>
            /// Extended command support flag
            /// </summary>
            public Byte bExtendedCommandSupport;

            /// <summary>
            /// Option flag
            /// </summary>
            public Byte bOptionFlag;

            /// <summary>
            /// Maximum length
            /// </summary>
            public UInt16 wMlen;

            /// <summary>
            /// Ndef Header Address
            /// </summary>
            public UInt16 wNdefHeaderAddr;

            /// <summary>
            /// Ndef message Address
            /// </summary>
            public UInt16 wNdefMsgAddr;

            /// <summary>
            /// Block size
            /// </summary>
            public UInt16 bBlockSize;

            /// <summary>
            /// Maximum number of blocks
            /// </summary>
            public UInt16 bMaxBlockNum;
        }

        /// <summary>
        /// Each of these six single-element arrays is pinned in the constructor. Their addresses
        /// are stored by the native top layer during Init.
        /// </summary>
        private SoftwareTopaz.DataParams_t[] m_DataParamsInt;
        private SoftwareTopaz.phalTop_T1T_t[] m_T1TDataParamsInt;
        private SoftwareTopaz.phalTop_T2T_t[] m_T2TDataParamsInt;
        private SoftwareTopaz.phalTop_T3T_t[] m_T3TDataParamsInt;
        private SoftwareTopaz.phalTop_T4T_t[] m_T4TDataParamsInt;
        private SoftwareTopaz.phalTop_T5T_t[] m_T5TDataParamsInt;
        /// <summary>
        /// phalTop_Sw param struct and coresponding methods
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// layer ID for this component, NEVER MODIFY!
            /// </summary>
            public UInt16 wId;
            /// <summary>
            /// Tag type
            /// </summary>
            public Byte bTagType;
            /// <summary>
            /// version number
            /// </summary>
            public Byte bVno;
            /// <summary>
            /// Tag State
            /// </summary>
            public Byte bTagState;
            /// <summary>
            /// Ndef length
            /// </summary>
            public UInt16 wNdefLength;
            /// <summary>
            /// maximum Ndef length
            /// </summary>
            public UInt16 wMaxNdefLength;
            /// <summary>
            /// An ponter to a lower layer on which this component relies: T1T
            /// </summary>
            public IntPtr pT1T;
            /// <summary>
            /// An ponter to a lower layer on which this component relies: T2T
            /// </summary>
            public IntPtr pT2T;
            /// <summary>
            /// An ponter to a lower layer on which this component relies: T3T
            /// </summary>
            public IntPtr pT3T;
            /// <summary>
            /// An ponter to a lower layer on which this component relies: T4T
            /// </summary>
            public IntPtr pT4T;
            /// <summary>
            /// An ponter to a lower layer on which this component relies: T5T
            /// </summary>
            public IntPtr pT5T;
        }

        /// <summary>
        /// The five pointer arguments must come in T1T to T5T order, matching the native signature.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalTop_Sw_Init (ref SoftwareTopaz.DataParams_t m_pDataParams,
												        UInt16 wSizeOfDataParams,
												        IntPtr m_pT1TDataParams,
												        IntPtr m_pT2TDataParams,
												        IntPtr m_pT3TDataParams,
												        IntPtr m_pT4TDataParams,
												        IntPtr m_pT5TDataParams);

        /// <summary>
        /// Global Init
        /// </summary>
        public Status_t Init()
        {
            // All six arrays are pinned by the constructor before this call, so the addresses
            // passed here stay fixed for the object's lifetime.
            return ((Status_t)phalTop_Sw_Init(ref m_DataParamsInt[0], 
                                                (UInt16)Marshal.SizeOf(typeof(SoftwareTopaz.DataParams_t)),
                                                m_pT1TDataParams,
                                                m_pT2TDataParams,
                                                m_pT3TDataParams,
                                                m_pT4TDataParams,
                                                m_pT5TDataParams
                                                ));
        }

        /// <summary>
        /// Global Init - variable DataParam size
        /// </summary>
        public Status_t Init(int wDataParamSize)
        {
            // A size different from the marshalled size of DataParams_t will make the native size
            // check disagree with the real layout.
            return ((Status_t)phalTop_Sw_Init(ref m_DataParamsInt[0],
                                                (UInt16)wDataParamSize,
                                                m_pT1TDataParams,
                                                m_pT2TDataParams,
                                                m_pT3TDataParams,
                                                m_pT4TDataParams,
                                                m_pT5TDataParams
                                                ));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SoftwareTopaz()
            : base()
        {
            // Each array is pinned right after it is created. The base-class handles must be set
            // before any m_p*DataParams accessor is used.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);

            m_T1TDataParamsInt = new phalTop_T1T_t[1];
            m_pT1TDataParamsInt = GCHandle.Alloc(m_T1TDataParamsInt, GCHandleType.Pinned);

            m_T2TDataParamsInt = new phalTop_T2T_t[1];
            m_pT2TDataParamsInt = GCHandle.Alloc(m_T2TDataParamsInt, GCHandleType.Pinned);

            m_T3TDataParamsInt = new phalTop_T3T_t[1];
            m_pT3TDataParamsInt = GCHandle.Alloc(m_T3TDataParamsInt, GCHandleType.Pinned);

            m_T4TDataParamsInt = new phalTop_T4T_t[1];
            m_pT4TDataParamsInt = GCHandle.Alloc(m_T4TDataParamsInt, GCHandleType.Pinned);

            m_T5TDataParamsInt = new phalTop_T5T_t[1];
            m_pT5TDataParamsInt = GCHandle.Alloc(m_T5TDataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Firce the GC to fulfill the pinned memory
        /// </summary>
        ~SoftwareTopaz()
        {
            // Firce the GC to UNPIN the memory
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
            // Each handle is freed only if allocated. After this, the native layer must not use
            // the stored sub-layer pointers.
            if (m_pT1TDataParamsInt.IsAllocated)
                m_pT1TDataParamsInt.Free();
            if (m_pT2TDataParamsInt.IsAllocated)
                m_pT2TDataParamsInt.Free();
            if (m_pT3TDataParamsInt.IsAllocated)
                m_pT3TDataParamsInt.Free();
            if (m_pT4TDataParamsInt.IsAllocated)
                m_pT4TDataParamsInt.Free();
            if (m_pT5TDataParamsInt.IsAllocated)
                m_pT5TDataParamsInt.Free();
        }

        /// <summary>
        /// DataParams (named as pointed in the library)
        /// </summary>
        public DataParams_t DataParams
        {
            // Returns a copy of the pinned struct, including the sub-layer pointers that Init
            // stored.
            get { return m_DataParamsInt[0]; }
            // Assigning a struct with different pT1T to pT5T values changes which memory the
            // native layer will use.
            set { m_DataParamsInt[0] = value; }
        }

        /// <summary>
        /// T1TParams (named as pointed in the library)
        /// </summary>
        public phalTop_T1T_t T1TParams
        {
            // Getter returns a snapshot copy; the setter writes back into the pinned memory that
            // the native T1T code uses.
            get { return m_T1TDataParamsInt[0]; }
            set { m_T1TDataParamsInt[0] = value; }
        }

        /// <summary>
        /// T2TParams (named as pointed in the library)
        /// </summary>
        public phalTop_T2T_t T2TParams
        {
            get { return m_T2TDataParamsInt[0]; }
            set { m_T2TDataParamsInt[0] = value; }
        }

        /// <summary>
        /// T3TParams (named as pointed in the library)
        /// </summary>
        public phalTop_T3T_t T3TParams
        {
            get { return m_T3TDataParamsInt[0]; }
            set { m_T3TDataParamsInt[0] = value; }
        }

        /// <summary>
        /// T4TParams (named as pointed in the library)
        /// </summary>
        public phalTop_T4T_t T4TParams
        {
            get { return m_T4TDataParamsInt[0]; }
            set { m_T4TDataParamsInt[0] = value; }
        }

        /// <summary>
        /// T5TParams (named as pointed in the library)
        /// </summary>
        public phalTop_T5T_t T5TParams
        {
            get { return m_T5TDataParamsInt[0]; }
            set { m_T5TDataParamsInt[0] = value; }
        }
    }
}
