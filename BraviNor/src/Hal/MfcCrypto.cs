/*
 * Wraps the native MfcCrypto HAL functions. A pinned one-element DataParams_t array holds the
 * native state, and every call passes its single element by reference, so the library reads and
 * updates the same memory each time. Init binds that state to another HAL's data params and to a
 * pinned transmit buffer. The Cmd_ methods then encode and decode the two authentication steps and
 * code data through that state. Each Cmd_ method allocates its fixed-size output first and sets it
 * to null whenever the returned status differs from the default generic success status.
 */
namespace BraviNor.Hal
{
    using System;
    using System.Runtime.InteropServices;

    public class MfcCrypto : Generic
    {
        public enum Config : int
        {
            ENABLE = 0xe000
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_MfcCrypto_Init(
            ref DataParams_t pDataParams,
            UInt16 wSizeOfDataParams,
            IntPtr pHalDataParams,
            IntPtr pTxBuffer,
            UInt16 wTxBufSize);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_MfcCrypto_Cmd_EncodeAuth1(
            ref DataParams_t pDataParams,
            byte bAuthType,
            byte bBlockAddr,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] byte[] pAuth1Msg
        );

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_MfcCrypto_Cmd_DecodeAuth1(
            ref DataParams_t pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] byte[] pAuth1Reply,
            UInt16 wAuth1ReplyLength,
            byte bAuth1ReplyBits,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] byte[] pUid,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] byte[] pKey,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] byte[] pRndA,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] byte[] pRndB
        );

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_MfcCrypto_Cmd_EncodeAuth2(
            ref DataParams_t pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] pAuth2Msg
        );

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_MfcCrypto_Cmd_DecodeAuth2(
            ref DataParams_t pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] byte[] pAuth2Reply,
            UInt16 wAuth2ReplyLength,
            byte bAuth2ReplyBits,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] byte[] pRndB2
        );



        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_MfcCrypto_Cmd_CodeData(
            ref DataParams_t pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] pDataIn,
            UInt32 dwDataBitLen,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 9)] byte[] pDataOut
        );

        /// <summary>
        /// Sequential layout with Pack = 1 places the fields back to back with no padding. The
        /// native library reads this memory directly, so field order and the fixed buffer sizes (4,
        /// 4, 48 and 16 bytes) decide what it sees and the size that Init reports.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        unsafe struct DataParams_t
        {
            UInt16 wId;
            IntPtr pHalDataParams;
            fixed byte rA_buf[4];
            fixed byte rBp_buf[4];
            fixed byte cryptoReg[48];
            fixed byte randReg[16];
            IntPtr pTxBuffer;
            UInt16 wTxBufSize;
            UInt16 wTxBufLen;
            byte bCryptoState;
            byte bActivated;
            UInt32 uIdForSpFeed1;
            byte bEnabled;
            byte bRxBits;
        }


        public Status_t Cmd_EncodeAuth1(byte bAuthType, byte bBlockAddr, out byte[] pAuth1Msg)
        {
            // The native call writes into this array, so it must already exist at the 5 bytes the
            // import declares.
            pAuth1Msg = new byte[5];
            Status_t status = phhalHw_MfcCrypto_Cmd_EncodeAuth1(
                ref m_DataParamsInt[0],
                bAuthType,
                bBlockAddr,
                pAuth1Msg
            );
            // new Status_t() is the generic component with error 0. Any other status discards the
            // output, so callers get null rather than a partly written buffer.
            if (!status.Equals(new Status_t()))
            {
                pAuth1Msg = null;
            }
            return status;
        }

        public Status_t Cmd_DecodeAuth1(
            byte[] pAuth1Reply,
            int wAuth1ReplyLength,
            byte bAuth1ReplyBits,
            byte[] pUid,
            byte[] pKey,
            byte[] pRndA,
            out byte[] pRndB
            )
        {
            // pRndB is the only output; the reply, UID, key and RndA arrays pass through as given,
            // and the reply length is narrowed to 16 bits.
            pRndB = new byte[4];
            Status_t status = phhalHw_MfcCrypto_Cmd_DecodeAuth1(
                ref m_DataParamsInt[0],
                pAuth1Reply,
                (UInt16)wAuth1ReplyLength,
                bAuth1ReplyBits,
                pUid,
                pKey,
                pRndA,
                pRndB
            );
            if (!status.Equals(new Status_t()))
            {
                pRndB = null;
            }
            return status;
        }


        public Status_t Cmd_EncodeAuth2(out byte[] pAuth2Msg)
        {
            pAuth2Msg = new byte[9];
            Status_t status = phhalHw_MfcCrypto_Cmd_EncodeAuth2(
                ref m_DataParamsInt[0],
                pAuth2Msg
            );
            if (!status.Equals(new Status_t()))
            {
                pAuth2Msg = null;
            }
            return status;

        }

        public Status_t Cmd_DecodeAuth2(
            byte[] pAuth2Reply,
            int wAuth2ReplyLength,
            byte bAuth2ReplyBits,
            out byte[] pRndB2)
        {
            pRndB2 = new byte[4];

            Status_t status = phhalHw_MfcCrypto_Cmd_DecodeAuth2(
                ref m_DataParamsInt[0],
                pAuth2Reply,
                (UInt16)wAuth2ReplyLength,
                bAuth2ReplyBits,
                pRndB2
            );
            if (!status.Equals(new Status_t()))
            {
                pRndB2 = null;
            }
            return status;
        }

        public Status_t Cmd_CodeData(byte[] pDataIn, Int64 dwDataBitLen, out byte[] pDataOut)
        {
            Status_t status;
            // Rounds the bit count up to whole bytes. For 12 bits, 12 % 8 = 4, so the result is 12
            // >> 3 = 1, plus 1, giving 2 bytes. 16 bits gives exactly 2, and 0 bits gives an empty
            // array.
            Int32 dataLength = (Int32)(((dwDataBitLen % 8) == 0) ? dwDataBitLen >> 3 : (dwDataBitLen >> 3) + 1);
            pDataOut = new byte[dataLength];

            // The bit count reaches the native call as a UInt32, while pDataOut was sized from the
            // full Int64 value.
            status = phhalHw_MfcCrypto_Cmd_CodeData(
                    ref m_DataParamsInt[0],
                    pDataIn,
                    (UInt32)dwDataBitLen,
                    pDataOut
            );

            if (!status.Equals(new Status_t()))
            {
                pDataOut = null;
            }

            return status;
        }

        public Status_t Init(Generic pHal, Int32 wTxBufferSize)
        {
            // A repeated Init releases the previously pinned transmit buffer before pinning a new
            // one, so old buffers do not stay pinned.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            
            m_bTxBuffer = new byte[wTxBufferSize];
            // Pinned so the address handed to the native library stays fixed. It is freed only by
            // a later Init or by the finalizer.
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);

            // Marshal.SizeOf gives the packed size of DataParams_t. Both that size and the
            // transmit buffer length are passed as 16-bit values.
            return phhalHw_MfcCrypto_Init(ref m_DataParamsInt[0],
                                         (UInt16)Marshal.SizeOf(typeof(DataParams_t)),
                                         pHal.m_pDataParams,
                                         m_pTxBuffer.AddrOfPinnedObject(),
                                         (UInt16)wTxBufferSize);
        }

        public MfcCrypto()
        {
            // A one-element array is pinned instead of a lone struct, so ref m_DataParamsInt[0]
            // refers to the same fixed address on every native call.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~MfcCrypto()
        {
            // Both pinned handles are released only here, after which the garbage collector may
            // move or reclaim that memory.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();

            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        /// <summary>
        /// DataParams_t is a struct, so the getter returns a copy. Changes reach the native state
        /// only when written back through the setter.
        /// </summary>
        private DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }

        private byte[] m_bTxBuffer;
        private GCHandle m_pTxBuffer;

        private DataParams_t[] m_DataParamsInt;
    }

}
