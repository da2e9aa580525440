/*
 * Binds the palI14443p4 layer to an Rd710 HAL: a pinned one-element array holds the native
 * parameter block, Init has the native side fill it with the HAL's parameter block address, and
 * the finalizer unpins it.
 */
using BraviNor.Hal;
using System;
using System.Runtime.InteropServices;

namespace BraviNor.palI14443p4
{
    public class Rd710 : Generic
    {
        /// <summary>
        /// Packed two-field block, laid out like the DUT variant.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pHalDataParams;
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalI14443p4_Rd710_Init")]
        private static extern UInt16 phpalI14443p4_Rd710_Init(ref DataParams_t m_pDataParams, UInt16 wSizeOfDataParams, IntPtr pHalDataParams);

        /// <summary>
        /// Accepts only a Hal.Rd710, so this layer pairs with that HAL type alone.
        /// </summary>
        public Status_t Init(Hal.Rd710 pHal)
        {
            return (Status_t)phpalI14443p4_Rd710_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
        }

        /// <summary>
        /// The caller-supplied size is passed instead of the packed struct size.
        /// </summary>
        public Status_t Init(int wDataParamSize, BraviNor.Hal.Rd710 pHal)
        {
            return (Status_t)phpalI14443p4_Rd710_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize, pHal.m_pDataParams);
        }

        /// <summary>
        /// The getter returns a copy; only the setter changes the pinned block.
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
        public Rd710()
        {
            // Pinned so the base class's m_pDataParams stays a fixed address.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Rd710()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
    }
}
