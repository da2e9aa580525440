/*
 * Supplies a concrete parameter block, with more fields than DUT's, in a pinned one-element array.
 * Init fills that block with a HAL reference, after which the Generic methods use its fixed
 * address.
 */
namespace BraviNor.PalIso15693
{
    using BraviNor.Hal;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class Sw : Generic
    {
        private Sw.DataParams_t[] m_DataParamsInt;

        public Sw()
        {
            this.m_DataParamsInt = new Sw.DataParams_t[1];
            this.m_pDataParamsInt = GCHandle.Alloc(this.m_DataParamsInt, GCHandleType.Pinned);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_Sw_Init(ref Sw.DataParams_t m_pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);
        public Status_t Init(Hal.Generic pHal)
        {
            return (Status_t) phpalSli15693_Sw_Init(ref this.m_DataParamsInt[0], (ushort) Marshal.SizeOf(typeof(Sw.DataParams_t)), pHal.m_pDataParams);
        }

        public Status_t Init(int wDataParamSize, Hal.Generic pHal)
        {
            // Sends the caller's size instead of Marshal.SizeOf, and the cast to ushort passes
            // only its low 16 bits.
            return (Status_t) phpalSli15693_Sw_Init(ref this.m_DataParamsInt[0], (ushort) wDataParamSize, pHal.m_pDataParams);
        }

        ~Sw()
        {
            if (this.m_pDataParamsInt.IsAllocated)
            {
                this.m_pDataParamsInt.Free();
            }
        }

        /// <summary>
        /// Reading returns a copy of the struct. Assigning writes into the pinned element, so the
        /// native side sees the new values at the same address.
        /// </summary>
        public Sw.DataParams_t DataParams
        {
            get
            {
                return this.m_DataParamsInt[0];
            }
            set
            {
                this.m_DataParamsInt[0] = value;
            }
        }

        /// <summary>
        /// With Pack=1 the fields sit back to back: 2+8+2+1+8+1 gives 22 bytes on a 64-bit process
        /// and 18 on a 32-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct DataParams_t
        {
            public ushort wId;
            public IntPtr pHalDataParams;
            public ushort wAdditionalInfo;
            public byte bFlags;
            public UidBuffer bUid;
            public byte bUidBitLength;

            /// <summary>
            /// Size=8 reserves eight bytes inline, though only the first is declared as a field.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size=8), UnsafeValueType]
            public struct UidBuffer
            {
                public byte FixedElementField;
            }
        }
    }
}
