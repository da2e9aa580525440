using System;
using System.Runtime.InteropServices;
using BraviNor;
using BraviNor.PalIso15693;

namespace BraviNor.Sli
{
    /// <summary>
    /// Sli Software Application Layer Interface
    /// </summary>
    public class SliSoftware : Generic
    {
        /// <summary>
        /// This structure defines the layout for the Application Layer Interface for .NET wrapper library.
        /// </summary>
        /// <remarks>
        /// This structure must stay identical to the C level structure: phalSli_Sw_DataParams_t see file phalSli_Sw.h
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// Field order, types and Pack = 1 must match the native struct exactly, because the
            /// native side reads it at these byte offsets.
            /// </summary>
            public ushort wId;	/* Registered ID value. */
            /// <summary>
            /// Holds the address of the PAL's pinned data params, so that PAL object must stay
            /// alive and pinned while this layer is used.
            /// </summary>
            public IntPtr pPalSli15693DataParams;	/* Pointer to the pal data parameters for initialisation and data exchange. */
        }
        /// <summary>
        /// Structure to hold the members of the c level structure "DataParams".
        /// </summary>
        private DataParams_t[] m_DataParamsInt;
        /// <summary>
        /// Modify the DataParams used in the dll library wrapper object.
        /// </summary>
        public DataParams_t DataParams
        {
            // Replaces the element inside the pinned array, so the native side sees the new value
            // at the same address.
            set { m_DataParamsInt[0] = value; }
            get { return m_DataParamsInt[0]; }
        }

        /// <summary>
        /// Import the 'phalSli_Sw_Init' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phalSli_Sw_Init(
            ref DataParams_t m_pDataParams,
            ushort wSizeOfDataParams,
            IntPtr pPalSli15693DataParams);

        /// <summary>
        /// Initialise the ApplicationLayerInterface.
        /// </summary>
        /// <param name="pPalSli15693DataParams">Software PAL Data Parameters for .NET Container.</param>
        public Status_t Init(BraviNor.PalIso15693.Generic pPalSli15693DataParams)
        {
            // Passes the pinned array element by ref, so the native init fills the same memory
            // that m_pDataParams points at later.
            Status_t status = (Status_t)phalSli_Sw_Init(
                ref m_DataParamsInt[0],
                (ushort)Marshal.SizeOf(typeof(DataParams_t)),
                pPalSli15693DataParams.m_pDataParams);

            return status;
        }

        /// <summary>
        /// Initialise the ApplicationLayerInterface.
        /// </summary>
        /// <param name="wDataParamSize">Application layer Data Parameter Size.</param>
        /// <param name="pPalSli15693DataParams">Software PAL Data Parameters for .NET Container.</param>
        public Status_t Init(
            int wDataParamSize,
            BraviNor.PalIso15693.Generic pPalSli15693DataParams)
        {
            // The caller's size is cast to ushort, which keeps only the low 16 bits, and is passed
            // as given to the native init.
            Status_t status = (Status_t)phalSli_Sw_Init(
                ref m_DataParamsInt[0],
                (ushort)wDataParamSize,
                pPalSli15693DataParams.m_pDataParams);

            return status;
        }

        /// <summary>
        /// Construct a new Application Layer Interface (Sw) Object.
        /// </summary>
        public SliSoftware()
        {
            // Construct the member variables and pin them in memory for c# to c interoperability.
            m_DataParamsInt = new DataParams_t[1];
            // Pinning the one-element array keeps its address fixed for native code until the
            // finalizer frees the handle.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destroy the Application Layer Interface (Sw) Object.
        /// </summary>
        ~SliSoftware()
        {
            // The check stops a second Free on an unallocated handle, which would throw.
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
    }
}
