using System;
using System.Runtime.InteropServices;

namespace BraviNor.palI14443p4
{
    /// <summary>
    /// Errors of this component (0x80 and up); Status_t picks this enum by component code.
    /// </summary>
    public enum Error : byte { }

    /// <summary>
    /// ISO 14443-4 block transmission with an activated card. A subclass (Sw, DUT, Rd710) pins
    /// its parameter block in m_pDataParamsInt.
    /// </summary>
    public abstract class Generic : ComponentBase
    {
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p4_Deselect(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalI14443p4_Exchange(IntPtr pDataParams, ushort wOption, byte[] pTxBuffer, ushort wTxLength, ref IntPtr ppRxBuffer, ref ushort pRxLength);

        /// <summary>
        /// Sends S(DESELECT) to the card.
        /// </summary>
        public Status_t Deselect()
        {
            return (Status_t)phpalI14443p4_Deselect(m_pDataParams);
        }

        /// <summary>
        /// Sends pTxBuffer as I-block(s) and returns the card's answer; pRxBuffer is null when no
        /// data came.
        /// </summary>
        public Status_t Exchange(int wOption, byte[] pTxBuffer, out byte[] pRxBuffer)
        {
            ushort wRxLength = 0;
            IntPtr ppRxBuffer = IntPtr.Zero;
            Status_t status = (Status_t)phpalI14443p4_Exchange(m_pDataParams, (ushort)wOption, pTxBuffer, (ushort)pTxBuffer.Length, ref ppRxBuffer, ref wRxLength);

            if (ppRxBuffer != IntPtr.Zero && wRxLength > 0)
            {
                pRxBuffer = new byte[wRxLength];
                Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
            }
            else pRxBuffer = null;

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
        private static extern ushort phpalI14443p4_Sw_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(Hal.Generic pHal)
        {
            return (Status_t)phpalI14443p4_Sw_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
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
