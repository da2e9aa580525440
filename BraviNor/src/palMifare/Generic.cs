using System;
using System.Runtime.InteropServices;

namespace BraviNor.palMifare
{
    /// <summary>
    /// Errors of this component (0x80 and up); Status_t picks this enum by component code.
    /// </summary>
    public enum Error : byte { }

    /// <summary>
    /// MIFARE protocol layer that the MIFARE application layers sit on. A subclass pins its
    /// parameter block in m_pDataParamsInt.
    /// </summary>
    public abstract class Generic : ComponentBase
    {
    }

    /// <summary>
    /// Software implementation over a HAL and an ISO 14443-4 layer.
    /// </summary>
    public class Sw : Generic
    {
        /// <summary>
        /// Must stay identical to the native structure (Pack = 1).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public ushort wId;
            public IntPtr pHalDataParams;
            public IntPtr pPalI14443p4DataParams;
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalMifare_Sw_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams, IntPtr pPalI14443p4DataParams);

        public Status_t Init(Hal.Generic pHal, palI14443p4.Generic pPalI14443p4)
        {
            return (Status_t)phpalMifare_Sw_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams, pPalI14443p4.m_pDataParams);
        }

        public Sw()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~Sw()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
    }

    /// <summary>
    /// SAM AV2 X-mode implementation; named as the lower layer of alMful.SamUltralight.
    /// </summary>
    public class SamAV2_X : Generic
    {
    }
}
