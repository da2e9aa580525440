using System;
using System.Runtime.InteropServices;

namespace BraviNor.alT1T
{
    /// <summary>
    /// Base for Type 1 tag commands. Output buffers are allocated here before each call, so the
    /// native side writes into arrays whose size this code chooses.
    /// </summary>
    public abstract class Generic
    {
        /// <summary>
        /// Expected size of a full-memory read. ReadAll allocates it first but then replaces it
        /// with the length the native side reports.
        /// </summary>
        public const Byte PHAL_T1T_RALL_SIZE = 124;
        /// <summary>
        /// A Type 1 UID is 4 bytes. The same constant is also used to size the ReadByte output
        /// buffer.
        /// </summary>
        public const Byte PHAL_T1T_UID_LENGTH = 4;

        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// The byte arrays are marshalled as pointers to their first element. The native side gets
        /// no length, so each buffer must be at least as large as it writes.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_ReadUID(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[Out]  */ref ushort pLength);
        /// <summary>
        /// The data comes back as a pointer into native memory, not a managed buffer. The wrapper
        /// copies from it right after the call.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_ReadAll(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[Out]  */ref IntPtr pData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_ReadByte(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[Out]  */byte[] pData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_WriteEraseByte(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[In]   */byte bTxData,
            /*[Out]  */ref byte pRxData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_WriteNoEraseByte(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[In]   */byte bTxData,
            /*[Out]  */ref byte pRxData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_ReadSegment(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[Out]  */ref IntPtr pData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_ReadBlock(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[Out]  */byte[] pData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_WriteEraseBlock(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[In]   */byte[] bTxData,
            /*[Out]  */byte[] pRxData,
            /*[Out]  */ref ushort pLength);
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_WriteNoEraseBlock(
            /*[In]   */IntPtr pDataParams,
            /*[In]   */byte[] pUid,
            /*[In]   */byte bAddress,
            /*[In]   */byte[] bTxData,
            /*[Out]  */byte[] pRxData,
            /*[Out]  */ref ushort pLength);

        /// <summary>
        /// This command returns the UID-register.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The read command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t ReadUID(out byte[] pUid, out ushort pLength)
        {
            // Sized to the 4-byte UID, so the native call must write no more than that.
            pUid = new byte[PHAL_T1T_UID_LENGTH];
            pLength = 0;
            return (Status_t)phalT1T_ReadUID(m_pDataParams, pUid, ref pLength);
        }

        /// <summary>
        /// This command returns the complete memory content starting with UID
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="pData">
        /// Memory of the card type T1T
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The read command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t ReadAll(byte[] pUid, out byte[] pData, out ushort pLength)
        {
            Status_t status;
            IntPtr ptr = IntPtr.Zero;
            // This first buffer is never passed to native code. It is replaced below by an array
            // of the reported length, or by null.
            pData = new byte[PHAL_T1T_RALL_SIZE];
            pLength = 0;
            status = (Status_t)phalT1T_ReadAll(m_pDataParams,
                  pUid,
                  ref ptr,
                  ref pLength);
            // The copy runs only when a length is reported. If the status is an error but the
            // length is not zero, data is still copied.
            if (pLength != 0)
            {
                pData = new byte[pLength];
                // The data is copied out of native memory at once, because the native buffer may
                // be reused by the next call on this object.
                Marshal.Copy(ptr, pData, 0, pLength);
            }
            else
            {
                // On a zero length, pData is null rather than empty, so callers must check for
                // null.
                pData = null;
            }
            return status;
        }

        /// <summary>
        /// This command returns the flagged byte.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="pData">
        /// Data read from specified TOPAZ card block
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The read command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t ReadByte(byte[] pUid, byte bAddress, out byte[] pData, out ushort pLength)
        {
            // The buffer holds 4 bytes, because it reuses the UID length constant. The native read
            // must write at most 4 bytes here.
            pData = new byte[PHAL_T1T_UID_LENGTH];
            pLength = 0;
            return (Status_t)phalT1T_ReadByte(m_pDataParams, pUid, bAddress, pData, ref pLength);
        }

        /// <summary>
        /// This command loads the UID-register (if Address=0x00) or writes a single byte with automatic erase (if Address>9).
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="bTxData">
        /// The data byte that will be written - It is a ReadData byte that is sent to the card to write
        /// </param>
        /// <param name="pRxData">
        /// The data read from specified TOPAZ card block - It is the ReadData byte sent by the card
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The write command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t WriteEraseByte(byte[] pUid, byte bAddress, byte bTxData, out byte pRxData, out ushort pLength)
        {
            // Both outputs are set to 0 so they are defined even if the native call leaves them
            // unwritten.
            pRxData = 0;
            pLength = 0;
            return (Status_t)phalT1T_WriteEraseByte(m_pDataParams, pUid, bAddress, bTxData, ref pRxData, ref pLength);
        }

        /// <summary>
        /// This command writes a single byte without performing an erase before.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="bTxData">
        /// The data byte that will be written - It is a ReadData byte that is sent to the card to write
        /// </param>
        /// <param name="pRxData">
        /// The data read from specified TOPAZ card block - It is the ReadData byte sent by the card 
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The write command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t WriteNoEraseByte(byte[] pUid, byte bAddress, byte bTxData, out byte pRxData, out ushort pLength)
        {
            pRxData = 0;
            pLength = 0;
            return (Status_t)phalT1T_WriteNoEraseByte(m_pDataParams, pUid, bAddress, bTxData, ref pRxData, ref pLength);
        }

        /// <summary>
        /// This command returns the complete segment.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="pData">
        /// Memory of the card type T1T
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The read command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t ReadSegment(byte[] pUid, byte bAddress, out byte[] pData, out ushort pLength)
        {
            Status_t status;
            IntPtr ptr = IntPtr.Zero;
            // 16 × 8 + 3 = 131 bytes. As in ReadAll, this array is replaced before return and
            // never reaches native code.
            pData = new byte[16 * 8 + 3];
            pLength = 0;
            status = (Status_t)phalT1T_ReadSegment(m_pDataParams,
                  pUid,
                  bAddress,
                  ref ptr,
                  ref pLength);
            // Same rule as ReadAll: copy only a non-zero reported length, and otherwise return
            // null.
            if (pLength != 0)
            {
                pData = new byte[pLength];
                Marshal.Copy(ptr, pData, 0, pLength);
            }
            else
            {
                pData = null;
            }
            return status;
        }

        /// <summary>
        /// This command returns the specified block.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="pData">
        /// Data read from specified TOPAZ card block
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The read command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t ReadBlock(byte[] pUid, byte bAddress, out byte[] pData, out ushort pLength)
        {
            // 8 + 2 + 1 = 11 bytes for the block read. The native side writes into this array
            // directly, so it must not write more than 11 bytes.
            pData = new byte[8 + 2 + 1];
            pLength = 0;
            return (Status_t)phalT1T_ReadBlock(m_pDataParams, pUid, bAddress, pData, ref pLength);
        }

        /// <summary>
        /// This command erases and writes 8 data bytes.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="bTxData">
        /// The data byte that will be written - It is a ReadData byte that is sent to the card to write
        /// </param>
        /// <param name="pRxData">
        /// The data read from specified TOPAZ card block - It is the ReadData byte sent by the card
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The write command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t WriteEraseBlock(byte[] pUid, byte bAddress, byte[] bTxData, out byte[] pRxData, out ushort pLength)
        {
            // The receive buffer is the same 11 bytes as ReadBlock. bTxData is passed as is, with
            // no length check on the managed side.
            pRxData = new byte[8 + 2 + 1];
            pLength = 0;
            return (Status_t)phalT1T_WriteEraseBlock(m_pDataParams, pUid, bAddress, bTxData, pRxData, ref pLength);
        }

        /// <summary>
        /// This command writes 8 data bytes without performing an erase before.
        /// </summary>
        /// <param name="pUid">
        /// Data is the 4 byte of UID
        /// </param>
        /// <param name="bAddress">
        /// Address of flagged byte
        /// </param>
        /// <param name="bTxData">
        /// The data byte that will be written - It is a ReadData byte that is sent to the card to write
        /// </param>
        /// <param name="pRxData">
        /// The data read from specified TOPAZ card block - It is the ReadData byte sent by the card
        /// </param>
        /// <param name="pLength">
        /// Number of valid bytes in data buffer
        /// </param>
        /// <returns>
        /// Status Code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - The write command was processed successfully
        /// <br /><see cref="Status_t.PH_ERR_FRAMING_ERROR"/> - The response was missing the CRC or there was an error in the CRC
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_PROTOCOL_ERROR"/> - Wrong response from card.
        /// <br /><see cref="Status_t.PH_ERR_RF_ERROR"/> - Data too long during communication.
        /// <br /><see cref="Status_t.PH_ERR_TIMEOUT"/> - Communication timeout.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_COMMAND"/> - Unsupported command.
        /// </returns>
        public Status_t WriteNoEraseBlock(byte[] pUid, byte bAddress, byte[] bTxData, out byte[] pRxData, out ushort pLength)
        {
            // Same 11-byte receive buffer and unchecked bTxData as WriteEraseBlock.
            pRxData = new byte[8 + 2 + 1];
            pLength = 0;
            return (Status_t)phalT1T_WriteNoEraseBlock(m_pDataParams, pUid, bAddress, bTxData, pRxData, ref pLength);
        }

        /// <summary>
        /// Get a pointer of DataParams.
        /// </summary>
        /// <returns>
        /// A pointer(IntPtr) of DataParams.
        /// </returns>
        public IntPtr m_pDataParams
        {
            // Valid only while the derived class keeps its handle pinned and allocated.
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }

    /// <summary>
    /// Software implementation over an ISO 14443-3A protocol wrapper. Its parameter block keeps
    /// that wrapper's address.
    /// </summary>
    public class Sw : Generic
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public ushort wId;
            public IntPtr pPalDataParams;
            /// <summary>
            /// HrBuffer and UidBuffer are inline byte blocks of 2 and 4 bytes in the packed layout.
            /// Only their first byte has a name.
            /// </summary>
            public HrBuffer abHR;

            [System.Runtime.CompilerServices.UnsafeValueType]
            [StructLayout(LayoutKind.Sequential, Size = 2)]
            public struct HrBuffer
            {
                public Byte FixedElementField;
            }

            public UidBuffer abUid;

            [System.Runtime.CompilerServices.UnsafeValueType]
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct UidBuffer
            {
                public Byte FixedElementField;
            }
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phalT1T_Sw_Init(
            /*[Out]*/ref DataParams_t m_pDataParams,
            /*[In] */UInt16 wSizeOfDataParams,
            /*[In] */IntPtr pPalDataParams);

        /// <param name="pPalI14443p3aDataParams">Pointer ti ObsariaRdLib.palI14443p3a.Generic.</param>
        /// <returns>
        /// <br /> Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Initialization successful.
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_CHAINING"/> - Additional information will be received.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter is out of valid range.
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_CONFIGURATION"/> - Invalid DSP configuration, big performance penalty
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_VERSION"/> - Operation performed successfully, but with unknown DSP configuration
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_BIT_VERSION"/> - Operation performed successfully, but with unknown DSP bit version. Functionality of driver library limited
        /// </returns>
        public Status_t Init(BraviNor.palI14443p3a.Generic pPalI14443p3aDataParams)
        {
            // The size is taken from the packed managed layout, so the native side can reject a
            // mismatched structure.
            return (Status_t)phalT1T_Sw_Init(ref (m_DataParamsInt[0]),
                (UInt16)Marshal.SizeOf(typeof(DataParams_t)),
                pPalI14443p3aDataParams.m_pDataParams);
        }

        /// <summary>
        /// This overload passes a size chosen by the caller instead of the real layout size. A
        /// value over 65535 is cut short by the UInt16 cast.
        /// </summary>
        public Status_t Init(int wDataParamSize, BraviNor.palI14443p3a.Generic pPalI14443p3aDataParams)
        {
            return (Status_t)phalT1T_Sw_Init(ref (m_DataParamsInt[0]),
                (UInt16)wDataParamSize,
                pPalI14443p3aDataParams.m_pDataParams);
        }

        public Sw()
        {
            // One-element array pinned for the object's lifetime. Init writes into element 0, and
            // m_pDataParams returns its fixed address.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~Sw()
        {
            if (m_pDataParamsInt.IsAllocated) { m_pDataParamsInt.Free(); }
        }

        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
    }
}
