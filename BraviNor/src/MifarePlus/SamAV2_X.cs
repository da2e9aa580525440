using System;
using System.Runtime.InteropServices;

using BraviNor.Hal;
using BraviNor.palMifare;

namespace BraviNor.MifarePlus
{
    /// <summary>
    /// Active Layer MFP interface.
    /// This component is needed for communication with a SAM AV2 X.
    /// </summary>
    public class SamAV2_X : Generic
    {
        /// <summary>
        /// The DataParams structure that contains every relevant data for this component.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct DataParams_t
        {
            /// <summary>
            /// Layout and Pack = 1 must match the native structure; the SAM AV2 X variant has no
            /// key modifier field.
            /// </summary>
            private ushort wId;	                                /* Component ID. */
            private IntPtr pHalDataParams;
            private IntPtr pPalMifareDataParams;
        }

        /// <summary>
        /// The managed object that internally stores API specific data.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;

        /// <summary>
        /// Intermediate function for SAM AV2 X implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_SamAV2_X_Init(ref DataParams_t m_pDataParams,
                                         ushort wSizeOfDataParams,
                                         IntPtr pHalDataParams,
                                         IntPtr pPalMifareDataParams);

        /// <summary>
        /// Init after construction.
        /// </summary>
        /// <param name="pHal">HAL used by the MFP object.</param>
        /// <param name="pPalMifare">The PAL object used by the MFP component.</param>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Init(HalSamAV2 pHal,
                               BraviNor.palMifare.SamAV2_X pPalMifare)
        {
            // The size of this struct tells native code which layout it receives; the element is
            // inside the pinned array, so the address stays fixed.
            return (Status_t)phalMfp_SamAV2_X_Init(ref m_DataParamsInt[0],
                                                     (ushort)Marshal.SizeOf(typeof(SamAV2_X.DataParams_t)),
                                                     pHal.m_pDataParams,
                                                     pPalMifare.m_pDataParams
                                                     );
        }

        /// <summary>
        /// Constructor of the SamAV2_X class.
        /// The structure that contains every relevant data for this component is alloced.
        /// </summary>
        public SamAV2_X()
        {
            // A single-element array allows pinning the struct and exposing its address through
            // m_pDataParams.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destructor of the SamAV2_X class.
        /// The structure that contains every relevant data for this component is freed.
        /// </summary>
        ~SamAV2_X()
        {
            // The handle is freed only if allocated, so a partly built object finalises without
            // throwing.
            if (m_pDataParamsInt.IsAllocated)
            {
                m_pDataParamsInt.Free();
            }          
        }
        
        /// <summary>
        /// Getter and setter method for the DataParams structure.
        /// </summary>
        private DataParams_t DataParams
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
    }
}
