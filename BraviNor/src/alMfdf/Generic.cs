using System;
using System.Runtime.InteropServices;

namespace BraviNor.alMfdf
{
    /// <summary>
    /// MIFARE DESFire application layer over a MIFARE protocol layer. A subclass pins its
    /// parameter block in m_pDataParamsInt.
    /// </summary>
    public abstract partial class Generic
    {
        /// <summary>
        /// Room for the most AIDs one answer carries: 28 of 3 bytes.
        /// </summary>
        private const int AID_BUFFER_SIZE = 84;

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfdf_GetApplicationIDs(IntPtr pDataParams, byte[] pAidBuff, ref byte pNumAIDs);

        /// <summary>
        /// Sends GetApplicationIDs to the card; pAidBuff holds 3 bytes per AID (LSB first), empty
        /// when the card has none.
        /// </summary>
        public Status_t GetApplicationIDs(out byte[] pAidBuff)
        {
            byte bNumAIDs = 0;
            pAidBuff = new byte[AID_BUFFER_SIZE];
            Status_t status = (Status_t)phalMfdf_GetApplicationIDs(m_pDataParams, pAidBuff, ref bNumAIDs);
            Array.Resize<byte>(ref pAidBuff, status.Equals(Error_Gen.SUCCESS) ? bNumAIDs * 3 : 0);
            return status;
        }
    }

    /// <summary>
    /// Software implementation over a MIFARE protocol layer.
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
            public IntPtr pPalMifareDataParams;
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfdf_Sw_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pPalMifareDataParams);

        public Status_t Init(palMifare.Generic pPalMifare)
        {
            return (Status_t)phalMfdf_Sw_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pPalMifare.m_pDataParams);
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
}
