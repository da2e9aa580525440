/*
 * Wraps the native ISO 15693 proximity-layer calls (inventory, quiet, select, reads, raw exchange,
 * configuration) in managed methods that all work on one native parameter block. A subclass
 * constructor must first pin that block into m_pDataParamsInt. Each method shapes its managed
 * arguments for the native side, calls the matching function with m_pDataParams, and casts the
 * returned 16-bit code to Status_t. Outputs start as fixed managed buffers: 8 bytes for a UID and
 * 512 bytes for data. Several methods trim these to the lengths the native code reports on
 * success, and on failure the array outputs are replaced by empty arrays.
 */
namespace BraviNor.PalIso15693
{
    using System;
    using System.Runtime.InteropServices;

    public abstract class Generic
    {
        /// <summary>
        /// Set by each subclass constructor to a pinned handle on that subclass's one-element
        /// parameter array, and freed in the subclass finalizer. m_pDataParams reads its address.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// UID_LENGTH equals the literal 8 used for every UID buffer and SizeConst in the methods
        /// below.
        /// </summary>
        public const byte UID_LENGTH = 8;
        public const byte BLOCK_LENGTH = 4;
        public const byte PAGE_LENGTH = 0x10;

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_Inventory(IntPtr pDataParams, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, ref byte pDsfid, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid);
        public Status_t Inventory(byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, out byte pDsfid, out byte[] pUid)
        {
            // An out parameter has to be assigned before it can be passed by ref. pUid is
            // preallocated at 8 bytes because [Out] with SizeConst=8 marshals 8 bytes back into
            // it. On success it stays 8 bytes long, unlike the trimmed UIDs of SendEof or
            // GetSerialNo.
            pDsfid = 0;
            pUid = new byte[8];
            Status_t retStatus = (Status_t) phpalSli15693_Inventory(this.m_pDataParams, bFlags, bAfi, pMask, bMaskBitLength, ref pDsfid, pUid);
            if (!retStatus.Equals(Error_Gen.SUCCESS))
            {
                // On failure the caller gets an empty UID rather than whatever the 8-byte buffer
                // holds, so Length == 0 marks the failure.
                pUid = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_SendEof(IntPtr pDataParams, byte bOption, ref byte pDsfid, byte[] pUid, ref byte pUidLength, byte[] pData, ref ushort pDataLength);
        public Status_t SendEof(OptionsEof bOption, out byte pDsfid, out byte[] pUid, out byte[] pData)
        {
            // Byte arrays are passed pinned, so native writes into pUid and pData land in these
            // managed arrays, and 0x200 gives 512 bytes of room for returned data. The native call
            // reports the used lengths in bUidLength and wDataLength, which both start at 0.
            pDsfid = 0;
            pUid = new byte[8];
            pData = new byte[0x200];
            byte bUidLength = 0;
            ushort wDataLength = 0;
            Status_t retStatus = (Status_t) phpalSli15693_SendEof(this.m_pDataParams, (byte) bOption, ref pDsfid, pUid, ref bUidLength, pData, ref wDataLength);
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                // The arrays are trimmed to the reported lengths. For example, a reported UID
                // length of 8 and data length of 4 give arrays of 8 and 4 bytes, and a reported 0
                // gives an empty array.
                Array.Resize<byte>(ref pUid, bUidLength);
                Array.Resize<byte>(ref pData, wDataLength);
            }
            else
            {
                pUid = new byte[0];
                pData = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_StayQuiet(IntPtr pDataParams);
        /// <summary>
        /// StayQuiet, Select, ResetToReady and StayQuietPersistent take nothing beyond the
        /// parameter block, so each only forwards the native status.
        /// </summary>
        public Status_t StayQuiet()
        {
            return (Status_t) phpalSli15693_StayQuiet(this.m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_Select(IntPtr pDataParams);
        public Status_t Select()
        {
            return (Status_t) phpalSli15693_Select(this.m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_ResetToReady(IntPtr pDataParams);
        public Status_t ResetToReady()
        {
            return (Status_t) phpalSli15693_ResetToReady(this.m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_Exchange(IntPtr pDataParams, ushort wOption, byte[] pTxBuffer, ushort wTxLength, ref IntPtr ppRxBuffer, ref ushort pRxLength);
        public Status_t Exchange(int wOption, byte[] pTxBuffer, out byte[] pRxBuffer)
        {
            ushort wTxLength = 0;
            ushort wRxLength = 0;
            IntPtr pRxArray = IntPtr.Zero;
            // A null transmit buffer is sent with length 0.
            if (pTxBuffer != null)
            {
                wTxLength = (ushort) pTxBuffer.Length;
            }
            // The native side hands back a pointer to its own receive data in pRxArray instead of
            // filling a managed buffer, so the bytes are copied out below.
            Status_t retStatus = (Status_t) phpalSli15693_Exchange(this.m_pDataParams, (ushort) wOption, pTxBuffer, wTxLength, ref pRxArray, ref wRxLength);
            // Both checks matter. pRxArray starts as IntPtr.Zero and Marshal.Copy must not read
            // from it on failure, and a zero length leaves nothing to copy, so either case yields
            // an empty array.
            if (retStatus.Equals(Error_Gen.SUCCESS) && (wRxLength > 0))
            {
                pRxBuffer = new byte[wRxLength];
                Marshal.Copy(pRxArray, pRxBuffer, 0, wRxLength);
            }
            else
            {
                pRxBuffer = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_ActivateCard(IntPtr pDataParams, byte bOptions, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, ref byte pDsfid, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, ref byte pMoreCardsAvailable);
        public Status_t ActivateCard(OptionsActivate bOptions, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, out byte pDsfid, out byte[] pUid, out byte pMoreCardsAvailable)
        {
            // Buffers are handled as in Inventory: the 8-byte UID stays untrimmed on success and
            // is emptied on failure. pMoreCardsAvailable holds whatever the native call writes, or
            // 0 if it is not written.
            pDsfid = 0;
            pUid = new byte[8];
            pMoreCardsAvailable = 0;
            Status_t retStatus = (Status_t) phpalSli15693_ActivateCard(this.m_pDataParams, (byte) bOptions, bFlags, bAfi, pMask, bMaskBitLength, ref pDsfid, pUid, ref pMoreCardsAvailable);
            if (!retStatus.Equals(Error_Gen.SUCCESS))
            {
                pUid = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_GetSerialNo(IntPtr pDataParams, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, ref byte bUidLength);
        public Status_t GetSerialNo(out byte[] pUid)
        {
            pUid = new byte[8];
            byte bUidLength = 0;
            Status_t retStatus = (Status_t) phpalSli15693_GetSerialNo(this.m_pDataParams, pUid, ref bUidLength);
            // Unlike Inventory, the UID is trimmed to bUidLength, so a reported length of 4
            // returns 4 bytes.
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<byte>(ref pUid, bUidLength);
            }
            else
            {
                pUid = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_SetSerialNo(IntPtr pDataParams, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, byte bUidLength);
        public Status_t SetSerialNo(byte[] pUid, byte bUidLength)
        {
            // The native signature takes 8 bytes, so the input is copied into a new 8-byte buffer.
            // A 10-byte UID keeps its first 8 bytes, a 4-byte UID is followed by 4 zero bytes, and
            // null leaves the buffer as allocated. bUidLength is passed unchanged and is not
            // derived from pUid.Length.
            byte[] pUidBuffer = new byte[8];
            if (pUid != null)
            {
                Array.Copy(pUid, pUidBuffer, Math.Min(pUid.Length, pUidBuffer.Length));
            }
            pUid = pUidBuffer;
            Status_t retStatus = (Status_t) phpalSli15693_SetSerialNo(this.m_pDataParams, pUid, bUidLength);
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<byte>(ref pUid, bUidLength);
            }
            else
            {
                pUid = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_SetConfig(IntPtr pDataParams, ushort wConfig, ushort wValue);
        public Status_t SetConfig(int wConfig, int wValue)
        {
            // Both ints are cast to ushort, which keeps the low 16 bits, so 0x10005 is sent as 5.
            return (Status_t) phpalSli15693_SetConfig(this.m_pDataParams, (ushort) wConfig, (ushort) wValue);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_GetConfig(IntPtr pDataParams, ushort wConfig, ref ushort wValue);
        public Status_t GetConfig(int wConfig, out int wValue)
        {
            ushort wTempVal = 0;
            Status_t retStatus = (Status_t) phpalSli15693_GetConfig(this.m_pDataParams, (ushort) wConfig, ref wTempVal);
            // wValue is set even when the call fails. It is 0 unless the native code wrote
            // wTempVal, and widening from ushort keeps it within 0..65535.
            wValue = wTempVal;
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_InventoryRead(IntPtr pDataParams, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bBlockNo, ushort wNoOfBlocks, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, ref byte bUidLength, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pData, ref ushort pDataLength);
        public Status_t InventoryRead(byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bBlockNo, ushort wNumOfBlocks, out byte[] pUid, out byte[] pData)
        {
            pUid = new byte[8];
            // Data room is fixed at 512 bytes whatever wNumOfBlocks asks for, which is 128 blocks
            // of BLOCK_LENGTH. The reported lengths then trim both arrays on success.
            pData = new byte[0x200];
            byte bUidLength = 0;
            ushort wDataLength = 0;
            Status_t retStatus = (Status_t) phpalSli15693_InventoryRead(this.m_pDataParams, bFlags, bAfi, pMask, bMaskBitLength, bBlockNo, wNumOfBlocks, pUid, ref bUidLength, pData, ref wDataLength);
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<byte>(ref pUid, bUidLength);
                Array.Resize<byte>(ref pData, wDataLength);
            }
            else
            {
                pUid = new byte[0];
                pData = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_FastInventoryRead(IntPtr pDataParams, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bBlockNo, ushort wNoOfBlocks, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, ref byte bUidLength, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pData, ref ushort pDataLength);
        public Status_t FastInventoryRead(byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bBlockNo, ushort wNumOfBlocks, out byte[] pUid, out byte[] pData)
        {
            pUid = new byte[8];
            // Buffering and trimming are the same as in InventoryRead; only the native function
            // called differs.
            pData = new byte[0x200];
            byte bUidLength = 0;
            ushort wDataLength = 0;
            Status_t retStatus = (Status_t) phpalSli15693_FastInventoryRead(this.m_pDataParams, bFlags, bAfi, pMask, bMaskBitLength, bBlockNo, wNumOfBlocks, pUid, ref bUidLength, pData, ref wDataLength);
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<byte>(ref pUid, bUidLength);
                Array.Resize<byte>(ref pData, wDataLength);
            }
            else
            {
                pUid = new byte[0];
                pData = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_InventoryPageRead(IntPtr pDataParams, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bPageNo, ushort wNoOfPages, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, ref byte bUidLength, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pData, ref ushort pDataLength);
        public Status_t InventoryPageRead(byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bPageNo, ushort wNumOfPages, out byte[] pUid, out byte[] pData)
        {
            pUid = new byte[8];
            // The page form uses the same 512-byte buffer, which holds 32 pages of PAGE_LENGTH,
            // and trims the same way.
            pData = new byte[0x200];
            byte bUidLength = 0;
            ushort wDataLength = 0;
            Status_t retStatus = (Status_t) phpalSli15693_InventoryPageRead(this.m_pDataParams, bFlags, bAfi, pMask, bMaskBitLength, bPageNo, wNumOfPages, pUid, ref bUidLength, pData, ref wDataLength);
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<byte>(ref pUid, bUidLength);
                Array.Resize<byte>(ref pData, wDataLength);
            }
            else
            {
                pUid = new byte[0];
                pData = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_FastInventoryPageRead(IntPtr pDataParams, byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bPageNo, ushort wNoOfPages, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst=8)] byte[] pUid, ref byte bUidLength, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pData, ref ushort pDataLength);
        public Status_t FastInventoryPageRead(byte bFlags, byte bAfi, byte[] pMask, byte bMaskBitLength, byte bPageNo, ushort wNumOfPages, out byte[] pUid, out byte[] pData)
        {
            pUid = new byte[8];
            // Page-based counterpart of FastInventoryRead, with identical buffer handling.
            pData = new byte[0x200];
            byte bUidLength = 0;
            ushort wDataLength = 0;
            Status_t retStatus = (Status_t) phpalSli15693_FastInventoryPageRead(this.m_pDataParams, bFlags, bAfi, pMask, bMaskBitLength, bPageNo, wNumOfPages, pUid, ref bUidLength, pData, ref wDataLength);
            if (retStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<byte>(ref pUid, bUidLength);
                Array.Resize<byte>(ref pData, wDataLength);
            }
            else
            {
                pUid = new byte[0];
                pData = new byte[0];
            }
            return retStatus;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phpalSli15693_StayQuietPersistent(IntPtr pDataParams);
        public Status_t StayQuietPersistent()
        {
            return (Status_t) phpalSli15693_StayQuietPersistent(this.m_pDataParams);
        }

        /// <summary>
        /// Returns the address of the pinned array's first element, which is the struct the
        /// subclass Init filled. Every native call above receives it as pDataParams.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get
            {
                return this.m_pDataParamsInt.AddrOfPinnedObject();
            }
        }
    }
}
