/*
 * Binds a packed native parameter block, held in a pinned one-element array, to a HAL instance
 * through Init. After Init, the methods inherited from Generic pass the block's fixed address to
 * the native library.
 */
namespace BraviNor.PalIso15693
{
    using BraviNor.Hal;
    using System;
    using System.Runtime.InteropServices;

    public class DUT : Generic
    {
        private DUT.DataParams_t[] m_DataParamsInt;

        public DUT()
        {
            this.m_DataParamsInt = new DUT.DataParams_t[1];
            // Pinning fixes the array's first element in memory, so the element Init fills through
            // the ref argument sits at the same address that m_pDataParams later returns.
            this.m_pDataParamsInt = GCHandle.Alloc(this.m_DataParamsInt, GCHandleType.Pinned);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_DUT_Init(ref DUT.DataParams_t m_pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);
        public Status_t Init(Hal.Generic pHal)
        {
            return (Status_t) phpalSli15693_DUT_Init(ref this.m_DataParamsInt[0], (ushort) Marshal.SizeOf(typeof(DUT.DataParams_t)), pHal.m_pDataParams);
        }

        public Status_t Init(int wDataParamSize, Hal.Generic pHal)
        {
            return (Status_t) phpalSli15693_DUT_Init(ref this.m_DataParamsInt[0], (ushort) wDataParamSize, pHal.m_pDataParams);
        }

        ~DUT()
        {
            if (this.m_pDataParamsInt.IsAllocated)
            {
                this.m_pDataParamsInt.Free();
            }
        }

        public DUT.DataParams_t DataParams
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
        /// Pack=1 leaves no padding, so the pointer follows wId at offset 2 and Marshal.SizeOf
        /// gives 10 on a 64-bit process and 6 on a 32-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct DataParams_t
        {
            public ushort wId;
            public IntPtr pHalDataParams;
        }
    }
}
