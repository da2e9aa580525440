using System;
using System.Runtime.InteropServices;

namespace BraviNor.palI14443p3a
{
    /// <summary>
    /// ISO 14443-3 type A protocol layer: request, anticollision, select and halt of a card.
    /// A subclass pins its parameter block in m_pDataParamsInt.
    /// </summary>
    public abstract class Generic : ComponentBase
    {
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3a_RequestA(IntPtr pDataParams, byte[] pAtqa);

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3a_WakeUpA(IntPtr pDataParams, byte[] pAtqa);

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3a_HaltA(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3a_Anticollision(IntPtr pDataParams, byte bCascadeLevel, byte[] pUidIn, byte bNvbUidIn, byte[] pUidOut, ref byte pNvbUidOut);

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3a_Select(IntPtr pDataParams, byte bCascadeLevel, byte[] pUidIn, ref byte pSak);

        /// <summary>
        /// Sends REQA; pAtqa holds the 2 bytes of the answer (zeros when none came).
        /// </summary>
        public Status_t RequestA(out byte[] pAtqa)
        {
            pAtqa = new byte[2];
            return (Status_t)phpalI14443p3a_RequestA(m_pDataParams, pAtqa);
        }

        /// <summary>
        /// Sends WUPA, which also wakes halted cards; pAtqa as for RequestA.
        /// </summary>
        public Status_t WakeUpA(out byte[] pAtqa)
        {
            pAtqa = new byte[2];
            return (Status_t)phpalI14443p3a_WakeUpA(m_pDataParams, pAtqa);
        }

        public Status_t HaltA()
        {
            return (Status_t)phpalI14443p3a_HaltA(m_pDataParams);
        }

        /// <summary>
        /// One anticollision step of the cascade level (0x93, 0x95, 0x97). bNvbUidIn gives the
        /// known bits of pUidIn (high nibble bytes, low nibble bits); pNvbUidOut is 0x40 once the 4
        /// bytes of the level are complete, and on a collision it gives the bits that are known.
        /// </summary>
        public Status_t Anticollision(byte bCascadeLevel, byte[] pUidIn, byte bNvbUidIn, out byte[] pUidOut, out byte pNvbUidOut)
        {
            pUidOut = new byte[4];
            pNvbUidOut = 0;
            return (Status_t)phpalI14443p3a_Anticollision(m_pDataParams, bCascadeLevel, pUidIn, bNvbUidIn, pUidOut, ref pNvbUidOut);
        }

        /// <summary>
        /// Selects the card with the 4 UID bytes of the cascade level; bit 0x04 of pSak says the
        /// UID goes on at the next level.
        /// </summary>
        public Status_t Select(byte bCascadeLevel, byte[] pUidIn, out byte pSak)
        {
            pSak = 0;
            return (Status_t)phpalI14443p3a_Select(m_pDataParams, bCascadeLevel, pUidIn, ref pSak);
        }
    }

    /// <summary>
    /// Software implementation over a HAL. The native layer keeps the UID of the selected card in
    /// the pinned parameter block, where DataParams reads it.
    /// </summary>
    public class Sw : Generic
    {
        public const int UID_SIZE = 10;

        /// <summary>
        /// Must stay identical to the native structure (Pack = 1).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public unsafe struct DataParams_t
        {
            public ushort wId;
            public IntPtr pHalDataParams;
            private fixed byte m_abUid[UID_SIZE];
            public byte bUidLength;
            public byte bUidComplete;

            /// <summary>
            /// Copy of the UID bytes (bUidLength of them are valid).
            /// </summary>
            public byte[] abUid
            {
                get
                {
                    byte[] uid = new byte[UID_SIZE];
                    for (int i = 0; i < UID_SIZE; i++)
                        uid[i] = m_abUid[i];
                    return uid;
                }
            }
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p3a_Sw_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(Hal.Generic pHal)
        {
            return (Status_t)phpalI14443p3a_Sw_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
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

        /// <summary>
        /// Returns a copy of the parameter block.
        /// </summary>
        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
        }
    }
}
