using System;
using System.Runtime.InteropServices;

using BraviNor.Hal;
using BraviNor.palMifare;

namespace BraviNor.MifarePlus
{
    /// <summary>
    /// Active Layer MFP interface.
    /// This component is needed for communication with a SAM AV2.
    /// </summary>
    public class SamAV2 : Generic
    {
        /// <summary>
        /// The DataParams structure that contains every relevant data for this component.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct DataParams_t
        {
            /// <summary>
            /// Field order and Pack = 1 must match the native structure exactly, since Init passes
            /// this struct's size and the native code writes into it.
            /// </summary>
            private ushort wId;	                                                    /* Component ID. */
            private IntPtr pPalMifareDataParams;
            private IntPtr pHalSamDataParams;
            /// <summary>
            /// Six-byte key modifier held inline so the struct layout has no managed references.
            /// </summary>
            unsafe private fixed byte bKeyModifier[6];         /* Key modifier. */
        }        

        /// <summary>
        /// The managed object that internally stores API specific data.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;

        /// <summary>
        /// Intermediate function for SAM AV2 implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_SamAV2_Init(ref DataParams_t m_pDataParams,
                                       ushort wSizeOfDataParams,
                                       IntPtr pHalSamDataParams,
                                       IntPtr pPalMifareDataParams);

        /// <summary>
        /// Init after construction.
        /// </summary>
        /// <param name="pHalSam">The HAL object used by the MFP/SAMV2 combination.</param>
        /// <param name="pPalMifare">The PAL MIFARE object to use for this MFP object.</param>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Init(HalSamAV2 pHalSam,
                                    BraviNor.palMifare.Generic pPalMifare)
        {
            // Passing the size lets the native init check it against its own struct;
            // m_DataParamsInt[0] lives in the pinned array, so its address stays valid for later
            // calls through m_pDataParams.
            return (Status_t)phalMfp_SamAV2_Init(ref m_DataParamsInt[0],
                                                   (ushort)Marshal.SizeOf(typeof(SamAV2.DataParams_t)),
                                                   pHalSam.m_pDataParams,
                                                   pPalMifare.m_pDataParams
                                                   );
        }

        /// <summary>
        /// Constructor of the SamAV2 class.
        /// The structure that contains every relevant data for this component is alloced.
        /// </summary>
        public SamAV2()
        {
            // A one-element array is used so the struct can be pinned through a GCHandle and its
            // address handed to native code.
            m_DataParamsInt = new DataParams_t[1];
            // The handle stays pinned for the object's lifetime; the garbage collector cannot move
            // the struct while native code holds its address.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destructor of the SamAV2 class.
        /// The structure that contains every relevant data for this component is freed.
        /// </summary>
        ~SamAV2()
        {
            // Freeing only an allocated handle avoids an InvalidOperationException if construction
            // did not complete.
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
