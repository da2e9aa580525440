/*
 * Wraps the native EPC/UID protocol functions behind an abstract base whose subclasses pin a
 * native parameter block and expose its address through m_pDataParams. Each method passes that
 * address first and returns the native 16-bit result as a Status_t. Methods that receive data
 * allocate a 19-byte buffer, let the native call fill it and report a byte count, then on success
 * trim the buffer to that count and on any other result return null.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor.palEpcUid
{
    /// <summary>
    /// Defines the interface to the EPC/UID protocol layer.
    /// </summary>
    public abstract class Generic
    {
        #region DllImports

        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_ActivateCard")]
        private static extern UInt16 phpalEpcUid_ActivateCard(IntPtr pDataParams, byte bTagType, byte bNumSlots, byte[] pMask, byte bMaskBitLength, byte bHash, Byte[] pRxBuffer, ref byte pRxLength, ref byte pMoreCardsAvailable);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_BeginRound")]
        private static extern UInt16 phpalEpcUid_BeginRound(IntPtr pDataParams, byte bTagType, byte bNumSlots, byte[] pMask, byte bMaskBitLength, byte bHash, Byte[] pRxBuffer, ref byte pRxLength);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_CloseSlot")]
        private static extern UInt16 phpalEpcUid_CloseSlot(IntPtr pDataParams, byte bOption, Byte[] pRxBuffer, ref byte pRxLength);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_FixSlot")]
        private static extern UInt16 phpalEpcUid_FixSlot(IntPtr pDataParams, byte bTagType, byte[] pMask, byte bMaskBitLength);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_Write")]
        private static extern UInt16 phpalEpcUid_Write(IntPtr pDataParams, byte bTagType, byte bBlockNo, byte bData);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_Destroy")]
        private static extern UInt16 phpalEpcUid_Destroy(IntPtr pDataParams, byte bTagType, byte[] pData, byte bDataLength, byte[] pDestroyCode);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phpalEpcUid_GetSerialNo")]
        private static extern UInt16 phpalEpcUid_GetSerialNo(IntPtr pDataParams, Byte[] pRxBuffer, ref byte pRxLength);

        #endregion
        /// <summary>
        /// EPC fixed length
        /// </summary>
        public const byte EPC_LENGTH = 0x0C;
        /// <summary>
        /// maximum length of the received data
        /// </summary>
        public const byte IDD_LENGTH = 0x13;
        public const byte DESTROYCODE_LENGTH = 0x03;

        /// <summary>
        /// Pinned handle to the subclass's parameter block; Sw allocates it in its constructor and
        /// frees it in its finalizer.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// ActivateCard
        /// </summary>
        public Status_t ActivateCard(LabelType bTagType, NumSlots bNumSlots, Byte[] pMask, Byte bMaskBitLength, Byte bHash, out Byte[] pRxBuffer, out Byte pMoreCardsAvailable)
        {
            Status_t Ret;
            byte Error;

            Error = 0x00;
            // 0x13 equals IDD_LENGTH, the largest reply the buffer can take.
            pRxBuffer = new byte[0x13];
            pMoreCardsAvailable = 0x00;

            // The local named Error receives the number of bytes received, not an error code.
            Ret = (Status_t)phpalEpcUid_ActivateCard(m_pDataParams, (byte)bTagType, (byte)bNumSlots, pMask, bMaskBitLength, bHash, pRxBuffer, ref Error, ref pMoreCardsAvailable);
            // Success is judged by the status's Error part cast to Error_Gen; a reported count of
            // 12 then yields a 12-byte array.
            if ((Error_Gen)Ret.Error == Error_Gen.SUCCESS)
                Array.Resize(ref pRxBuffer, Error);
            else
                pRxBuffer = null;

            return Ret;
        }
        /// <summary>
        /// BeginRound
        /// </summary>
        public Status_t BeginRound(LabelType bTagType, NumSlots bNumSlots, Byte[] pMask, Byte bMaskBitLength, Byte bHash, out Byte[] pRxBuffer)
        {            
            Status_t Ret;
            byte Error;

            Error = 0x00;
            pRxBuffer = new byte[0x13];

            // Same buffer handling as ActivateCard, without the more-cards flag.
            Ret = (Status_t)phpalEpcUid_BeginRound(m_pDataParams, (byte)bTagType, (byte)bNumSlots, pMask, bMaskBitLength, bHash, pRxBuffer, ref Error);
            if ((Error_Gen)Ret.Error == Error_Gen.SUCCESS)
                Array.Resize(ref pRxBuffer, Error);
            else
                pRxBuffer = null;

            return Ret;
        }
        /// <summary>
        /// CloseSlot
        /// </summary>
        public Status_t CloseSlot(CloseSlotOption bOption, out Byte[] pRxBuffer)
        {
            Status_t Ret;
            byte Error;

            Error = 0x00;
            pRxBuffer = new byte[0x13];

            // The option is sent as its byte value; the reply is trimmed or nulled as in
            // ActivateCard.
            Ret = (Status_t)phpalEpcUid_CloseSlot(m_pDataParams, (byte)bOption, pRxBuffer, ref Error);
            if ((Error_Gen)Ret.Error == Error_Gen.SUCCESS)
                Array.Resize(ref pRxBuffer, Error);
            else
                pRxBuffer = null;

            return Ret;
        }
        
        /// <summary>
        /// FixSlot
        /// </summary>
        public Status_t FixSlot(LabelType bTagType, Byte[] pMask, Byte bMaskBitLength)
        {
            // The mask length is given in bits, separately from the mask array.
            return (Status_t)phpalEpcUid_FixSlot(m_pDataParams, (byte)bTagType, pMask, bMaskBitLength);
        }

        /// <summary>
        /// Write
        /// </summary>
        public Status_t Write(LabelType bTagType, Byte bBlockNo, Byte bData)
        {
            return (Status_t)phpalEpcUid_Write(m_pDataParams, (byte)bTagType, bBlockNo, bData);
        }

        /// <summary>
        /// Destroy
        /// </summary>
        public Status_t Destroy(LabelType bTagType, Byte[] pData, Byte[] pDestroyCode)
        {
            // A null pData is sent with length 0; a longer array's length is cast to a byte, so
            // 300 bytes would be reported as 44.
            return (Status_t)phpalEpcUid_Destroy(m_pDataParams, (byte)bTagType, pData, (pData == null ? (byte)0 : (byte)pData.Length), pDestroyCode);
        }

        /// <summary>
        /// GetSerialNo
        /// </summary>
        public Status_t GetSerialNo(out Byte[] pRxBuffer)
        {
            Status_t Ret;
            byte Error;

            Error = 0x00;
            pRxBuffer = new byte[0x13];

            // Reply handling matches ActivateCard: trimmed to the reported count on success, null
            // otherwise.
            Ret = (Status_t)phpalEpcUid_GetSerialNo(m_pDataParams, pRxBuffer, ref Error);
            if ((Error_Gen)Ret.Error == Error_Gen.SUCCESS)
                Array.Resize(ref pRxBuffer, Error);
            else
                pRxBuffer = null;

            return Ret;
        }


        /// <summary>
        /// Address of the pinned parameter block passed to each native call here and to
        /// Log.Register; reading it before a subclass has allocated the handle throws
        /// InvalidOperationException.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }
}
