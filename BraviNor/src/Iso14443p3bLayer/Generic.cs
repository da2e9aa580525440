using System;
using System.Runtime.InteropServices;

namespace BraviNor.Iso14443p3bLayer
{
    /// <summary>
    /// ISO 14443-3 type B protocol layer: request and ATTRIB of a card. A subclass pins its
    /// parameter block in m_pDataParamsInt.
    /// </summary>
    public abstract class Generic : ComponentBase
    {
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3b_RequestB(IntPtr pDataParams, byte bNumSlots, byte bAfi, byte bExtAtqb, byte[] pAtqb, ref byte pAtqbLen);

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3b_Attrib(IntPtr pDataParams, byte[] pAtqb, byte bAtqbLen, byte bFsdi, byte bCid, byte bDri, byte bDsi, ref byte pMbli);

        /// <summary>
        /// Sends REQB; pAtqb is the ATQB (starting with 0x50, then the 4 PUPI bytes), empty when
        /// none came.
        /// </summary>
        public Status_t RequestB(byte bNumSlots, byte bAfi, byte bExtAtqb, out byte[] pAtqb)
        {
            byte bAtqbLen = 0;
            pAtqb = new byte[13];
            Status_t status = (Status_t)phpalI14443p3b_RequestB(m_pDataParams, bNumSlots, bAfi, bExtAtqb, pAtqb, ref bAtqbLen);
            Array.Resize<byte>(ref pAtqb, bAtqbLen);
            return status;
        }

        /// <summary>
        /// Sends ATTRIB to the card of pAtqb; pMbli is the MBLI of the card's answer.
        /// </summary>
        public Status_t Attrib(byte[] pAtqb, byte bFsdi, byte bCid, byte bDri, byte bDsi, out byte pMbli)
        {
            pMbli = 0;
            return (Status_t)phpalI14443p3b_Attrib(m_pDataParams, pAtqb, (byte)pAtqb.Length, bFsdi, bCid, bDri, bDsi, ref pMbli);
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
        private static extern ushort phpalI14443p3b_Sw_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(Hal.Generic pHal)
        {
            return (Status_t)phpalI14443p3b_Sw_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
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
