using System;
using BraviNor;
using BraviNor.palMifare;
using BraviNor.Hal;

using System.Runtime.InteropServices;

namespace BraviNor.alMful
{
    /// <summary>
    /// alMful
    /// </summary>
    public class SamUltralight : BraviNor.alMful.Generic
    {
        /// <summary>
        /// Single-element array so that the struct can be pinned by a GCHandle and the native
        /// library can keep its address between calls.
        /// </summary>
        private SamUltralight.DataParams_t[] m_DataParamsInt;

        /// <summary>
        /// phalMful_SamAV2_X param struct
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// layer ID for this component, NEVER MODIFY!
            /// </summary>
            public UInt16 wId;
            /// <summary>
            /// Pointer to the SAM HAL layer
            /// </summary>
            public IntPtr pHalSamDataParams;
            /// <summary>
            /// Pointer to the MIFARE PAL layer
            /// </summary>
            public IntPtr pPalMifareDataParams;
        }

        /// <summary>
        /// Data Parameters
        /// </summary>
        public SamUltralight.DataParams_t DataParams
        {
            // Returns a copy of the pinned struct; changing fields on the returned value does not
            // reach the native side until it is assigned back.
            get { return m_DataParamsInt[0]; }
            // Overwrites the pinned element in place, so the address already handed to the native
            // library stays valid.
            set { m_DataParamsInt[0] = value; }
        }

        /// <summary>
        /// Field order and Pack = 1 in DataParams_t must match the native struct, because the
        /// library writes into this memory directly.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_SamAV2_X_Init (ref SamUltralight.DataParams_t m_pDataParams,
                                                                      UInt16 wSizeOfDataParams,
                                                                        IntPtr pHalSamDataParams,
                                                                      IntPtr pPalMifareDataParams
                                                                       );

        /// <summary>
        /// Global Init
        /// </summary>
        public Status_t Init(BraviNor.Hal.HalSamAV2 pHal, BraviNor.palMifare.SamAV2_X pPalMifare)
        {
            // Passes the managed struct size so the native init can check it against its own
            // layout. Both lower-layer objects must already be set up, and their pinned memory
            // must stay alive for as long as this layer is used.
            return ((Status_t)phalMful_SamAV2_X_Init(ref m_DataParamsInt[0],
                                                                         (UInt16)Marshal.SizeOf(typeof(SamUltralight.DataParams_t)),
                                                                          pHal.m_pDataParams,
                                                                         pPalMifare.m_pDataParams
                                                                         ));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SamUltralight()
            : base()
        {
            // Must run before Alloc, because the handle pins this exact array instance. Replacing
            // the array later would leave the native side pointing at the old one.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Firce the GC to fulfill the pinned memory
        /// </summary>
        ~SamUltralight()
        {
            // Firce the GC to UNPIN the memory
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

    }
}
