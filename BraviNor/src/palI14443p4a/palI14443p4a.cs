using System;
using System.Runtime.InteropServices;

namespace BraviNor.palI14443p4a
{
    /// <summary>
    /// ISO 14443-4 type A activation (RATS / PPS) of a card selected at layer 3. A subclass pins
    /// its parameter block in m_pDataParamsInt.
    /// </summary>
    public abstract class Generic : ComponentBase
    {
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p4a_ActivateCard(IntPtr pDataParams, byte bFsdi, byte bCid, byte bDri, byte bDsi, byte[] pAts);

        /// <summary>
        /// Sends RATS with bFsdi and bCid, then PPS with bDri / bDsi. pAts is the ATS, as long as
        /// its first byte (TL) says; empty when none came.
        /// </summary>
        public Status_t ActivateCard(byte bFsdi, byte bCid, byte bDri, byte bDsi, out byte[] pAts)
        {
            pAts = new byte[256];
            Status_t status = (Status_t)phpalI14443p4a_ActivateCard(m_pDataParams, bFsdi, bCid, bDri, bDsi, pAts);
            Array.Resize<byte>(ref pAts, status.Equals(Error_Gen.SUCCESS) ? pAts[0] : 0);
            return status;
        }
    }

    /// <summary>
    /// Software implementation over a HAL.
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
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p4a_Sw_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(Hal.Generic pHal)
        {
            return (Status_t)phpalI14443p4a_Sw_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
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
