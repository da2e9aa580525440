using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BraviNor.Hal
{
    /// <summary>
    /// Class for accessing the Rc523's driver instance.
    /// </summary>
    public class Rc523 : BraviNor.Hal.Generic
    {

        /* * \name Caution!
        * Caution: do not change! This value is predefined by HW.
        */
        public const byte FIFOSIZE = 64; //!< Size of Rc523 FIFO

        /* * \name DataParams
        * HAL component name and other configuration information.
        */
        public const int DEFAULT_TIMEOUT = 150;
        /// <summary>
        /// Number of UInt16 register shadow slots; it also sets the byte size of CfgShadowBuffer30,
        /// so 15 slots reserve 30 bytes in DataParams_t.
        /// </summary>
        public const int SHADOW_COUNT = 15;

        /// <summary>
        /// The send and receive arrays stay pinned for as long as this object lives, because their
        /// addresses are passed to the native layer and kept in DataParams_t.pTxBuffer and
        /// pRxBuffer.
        /// </summary>
        byte[] m_bTxBuffer;
        GCHandle m_pTxBuffer;
        byte[] m_bRxBuffer;
        GCHandle m_pRxBuffer;

        /// <summary>
        /// This option specifies how the receive or transmit shall be processed.
        /// </summary>
        public enum RxTxOption : byte
        {
            DEFAULT = 0x00                          //!< Wait until communication ends.
        };

        /* * \name Data Parameters
        * Base members of hardware dataparams structure
        */

        /// <summary>
        /// Represents the data parameters of the Rc523.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        unsafe public struct DataParams_t
        {
            // Hardware dataparams settings
            public UInt16 wId;                          //!< Layer ID for this HAL component, NEVER MODIFY!
            /// <summary>
            /// DataParams_t uses Pack = 1, so its fields sit with no padding and must keep exactly
            /// this order and these types. Init passes Marshal.SizeOf of this struct, so any added,
            /// removed or resized field changes the size the native side receives.
            /// </summary>
            public IntPtr pBalDataParams;               //!< Pointer to Bal component
            public IntPtr pKeyStoreDataParams;          //!< Pointer to Keystore component
            public UInt32 dwTimingUs;                   //!< Internal timing variable for Tx purpose
            public IntPtr pTxBuffer;                    //!< Pointer to Txbuffer (data out to card)
            public IntPtr pRxBuffer;                    //!< Pointer to Answeredbuffer (data in from card)
            public UInt16 wTxBufSize;                   //!< Size of Txbuffer
            public UInt16 wTxBufLen;                    //!< Size of relevant data in Txbuffer
            public UInt16 wRxBufSize;                   //!< Size of Answeredbuffer
            public UInt16 wRxBufLen;                    //!< Size of relevant data in Answeredbuffer
            public UInt16 wRxBufStartPos;               //!< Start position of relevant data in Answeredbuffer
            public UInt16 wMaxPrecachedBytes;           //!< Maximum number of bytes that can be received prior to a receive command.

            /// <summary>
            /// Allows to hold register parameters.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = SHADOW_COUNT * 2)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct CfgShadowBuffer30
            {
                /// <summary>
                /// Only one UInt16 is declared, but the StructLayout Size widens the struct to
                /// SHADOW_COUNT * 2 bytes so it takes up the whole shadow area.
                /// </summary>
                public UInt16 FixedElementField;
            }
            public CfgShadowBuffer30 wCfgShadow;        //!< Register configurations
            public UInt16 wTimingMode;
            public UInt16 wFieldOffTime;
            public UInt16 wFieldRecoveryTime;
            public UInt16 wAdditionalInfo;
            public UInt16 wFdtPc;
            // extends Rc523 dataparams
            public UInt16 wTargetMode;                  //!< PCD target mode
            public UInt16 bTxWaitPrescaler;
            public UInt16 bTimeoutPrescaler;
            public UInt16 wTxWaitReloadVal;
            public UInt16 wTimeoutReloadVal;
            public byte bCardType;
            public byte bTimeoutUnit;                   //!< Unit of timeout (phhalHw_Exchange)
            public byte bBalConnectionType;
            public byte bRfResetAfterTo;
            public byte bRxMultiple;
            public byte bActiveMode;                    //!<  Determines if active or passive mode is configured.
            public byte bRfca;                          //!<  Stores active communication mode and bitrate
            public byte bJewelActivated;                //!< Stores current state of type A Jewel activation, please refer to #PH_EXTERNAL_HAL_CONFIG_ENABLE_JEWEL
            public byte bOpeMode;                       //!< stores current Operation Mode.
            public byte bNfcipMode;
            public byte bSkipSend;                      //!<  When set, send is skipped to allow continuation/completion in #phpalI14443p3a_ActivateCard
            public byte bCheckEmdErr;
            public byte bEmdNoiseMaxDataLen;
        };
        /// <summary>
        /// Reads and writes a copy of the struct. Setting it replaces the pinned element that the
        /// native layer works on.
        /// </summary>
        public Rc523.DataParams_t DataParams
        {
            get
            {
                // The getter returns a struct copy, so changing a field on the result does not
                // reach the native state unless it is assigned back.
                return m_DataParamsInt[0];
            }
            set
            {
                m_DataParamsInt[0] = value;
            }
        }
        DataParams_t[] m_DataParamsInt;

        public Rc523()
        {
            // A one-element array is used so the struct can be pinned through a GCHandle; a lone
            // struct field could not be pinned like this. The base class exposes the pinned
            // address as m_pDataParams.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Each handle is freed only if it was allocated, so this is correct whether or not Init
        /// ever ran.
        /// </summary>
        ~Rc523()
        {
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
       
        ///<summary>
        /// Initialize RC523
        ///</summary>
        ///<param name="pBal">The parameter contains the pointer to BAL component that is used for initializing the chip. Also the calls from HAL component are passed through BAL.</param>
        ///<param name="pKeyStore">The parameter contains the pointer to the KeyStore component that will be used by the CRYPTO1-Module for storing keys for authentication.</param>
        ///<param name="wTxBufferSize">specifies the size of the send-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        ///<param name="wRxBufferSize">specifies the size of the receive-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        ///<returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        ///<errreturn>#PH_ERR_SUCCESS</errreturn>
        ///<errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        ///<errreturn>#PH_ERR_INSUFFICIENT_RESOURCES</errreturn>
        public Status_t Init(BraviNor.Bal.Generic pBal, BraviNor.KeyStore.Generic pKeyStore, int wTxBufferSize, int wRxBufferSize)
        {
            // With no key store, a null native pointer is passed.
            IntPtr ptr;

            if (pKeyStore != null)
                ptr = pKeyStore.m_pDataParams;
            else
                ptr = IntPtr.Zero;

            //
            // come here buffer size 0x0000 ~0xFFFF
            // 0xFFFF = auto assignment(maximum size)
            // max value of work param is 0xFFFE
            //
            if (wTxBufferSize < 65535)
                wTxBufferSize++;

            // Every size below 65535 grows by one before it is allocated and passed on, so 0 gives
            // a 1-byte buffer and 255 gives 256. The value 65535 is left as it is, and it is the
            // largest value that still fits the UInt16 cast.
            if (wRxBufferSize < 65535)
                wRxBufferSize++;

            // Calling Init again frees the old pins before new buffers are made, so earlier arrays
            // do not stay pinned.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();

            m_bTxBuffer = new byte[wTxBufferSize];
            m_bRxBuffer = new byte[wRxBufferSize];
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);

            // The native side is given the pinned addresses and the adjusted sizes, which are the
            // same lengths as the arrays just allocated.
            return (Status_t)phhalHw_Rc523_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)),
                                 pBal.m_pDataParams, ptr,
                                 (IntPtr)(m_pTxBuffer.AddrOfPinnedObject()), (UInt16)wTxBufferSize,
                                 (IntPtr)(m_pRxBuffer.AddrOfPinnedObject()), (UInt16)wRxBufferSize);
        }


        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pBalDataParams, IntPtr pKeyStoreDataParams,
            IntPtr pTxBuffer, ushort wTxBufSize, IntPtr pRxBuffer, ushort wRxBufSize);
        


        /// <summary>
        /// This function initializing RC523
        /// </summary>
        /// <param name="wDataParamSize">has to set to the size of the Init command structure. This value is used to check the structure against misalignment.</param>
        /// <param name="pBal">The parameter point to initialization information of the BAL layer.</param>
        /// <param name="pKeyStore">If original crypto functions of the Rc523 like transmit encrypted or transmit decrypted are used the KeyStore is queried for storing keys for authentication.</param>
        /// <param name="wTxBufferSize">specifies the size of the send-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        /// <param name="wRxBufferSize">specifies the size of the receive-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_BUFFER_OVERFLOW</errreturn>
        /// <errreturn>PH_ERR_INIT_FAILED</errreturn>
        public Status_t Init(int wDataParamSize, BraviNor.Bal.Generic pBal, BraviNor.KeyStore.Generic pKeyStore, int wTxBufferSize, byte[] m_bTxBuffer, int wRxBufferSize, byte[] m_bRxBuffer)
        {

            // This overload pins arrays the caller supplies, not new ones. The given sizes and
            // wDataParamSize go to the native side unchecked against the arrays' real lengths, and
            // pBal must not be null.
            IntPtr ptr;

            if (pKeyStore != null)
                ptr = pKeyStore.m_pDataParams;
            else
                ptr = IntPtr.Zero;

            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();

            // These parameters hide the fields of the same name, so the fields m_bTxBuffer and
            // m_bRxBuffer are left as they were; only the handles keep the caller's arrays pinned.
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);

            return (Status_t)phhalHw_Rc523_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize,
                                 pBal.m_pDataParams, ptr,
                                 (IntPtr)(m_pTxBuffer.AddrOfPinnedObject()), (UInt16)wTxBufferSize,
                                 (IntPtr)(m_pRxBuffer.AddrOfPinnedObject()), (UInt16)wRxBufferSize);

        }

        /// <summary>
        /// This function sends a command to the MEM
        /// </summary>
        /// <param name="pDataIn">pointer to the send buffer, which contains the command and all command data for the MEM</param>
        /// <param name="bDataLength">length of command data  the size of the MEM command structure</param>
        /// <param name="pDataOut">pointer to the output data from the mem</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn> 
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_SUCCESS_TARGET_NOT_RELEASED</errreturn>
        /// <errreturn>#PH_ERR_SUCCESS_CHAINING </errreturn>
        public Status_t Cmd_Mem(byte[] pDataIn, byte bDataLength, out byte[] pDataOut)
        {
            Status_t wStatus;
            // The output is always a new 25-byte array, whatever bDataLength is, and it is
            // returned even when the status is an error.
            byte[] buffer = new byte[25];
            wStatus = (Status_t)phhalHw_Rc523_Cmd_Mem(m_pDataParams, pDataIn, bDataLength, buffer);
            pDataOut = buffer;
            return wStatus;
        }

        /// <summary>
        /// This function configures the reader as listen target.
        /// </summary>
        /// <param name="pSensRes">SENS response (ATQA) of the NFCIP-1 target, 2 bytes</param>
        /// <param name="pNfcId1">First part (3 bytes) of the NfcId1 to be used in a two CL configuration</param>
        /// <param name="SelRes">Select response to be used whenever the PCD selects NFCIP-1 target or ISO14443-4 type A</param>
        /// <param name="pPollingResp">bytes of the polling response frame sent if JCOP1 configuration, 18 bytes</param>
        /// <param name="bNfcId3">Last byte of the NfcId3</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_SetListenParameters(byte[] pSensRes, byte[] pNfcId1, byte SelRes, byte[] pPollingResp, byte bNfcId3)
        {
            return (Status_t)phhalHw_Rc523_SetListenParameters(m_pDataParams, pSensRes, pNfcId1, SelRes, pPollingResp, bNfcId3);
        }

        /// <summary>
        /// This function generates a random ID
        /// </summary>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_GenerateRandomId()
        {
            return (Status_t)phhalHw_Rc523_Cmd_GenerateRandomId(m_pDataParams);
        }

        /// <summary>
        /// This function calculates the CRC
        /// </summary>
        /// <param name="pData">Input data buffer</param>
        /// <param name="wDataLength">Input data length</param>
        /// <param name="pCrcResult">Pointer to CRC result</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_CalcCrc(byte[] pData, ushort wDataLength, ref ushort pCrcResult)
        {
            return (Status_t)phhalHw_Rc523_Cmd_CalcCrc(m_pDataParams, pData, wDataLength, ref pCrcResult);
        }

        /// <summary>
        /// This function performs a soft reset of the RC523
        /// </summary>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_SoftReset()
        {
            return (Status_t)phhalHw_Rc523_Cmd_SoftReset(m_pDataParams);
        }


        /// <summary>
        /// The imports below take m_pDataParams, the address of the pinned struct. The register
        /// read and write imports have no public wrapper here.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_Cmd_Mem(IntPtr pDataParams, byte[] pDataIn, byte bDataLength, byte[] pDataOut);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_SetListenParameters(IntPtr pDataParams, byte[] pSensRes, byte[] pNfcId1, byte SelRes, byte[] pPollingResp, byte bNfcId3);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_Cmd_GenerateRandomId(IntPtr pDataParams);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_Cmd_CalcCrc(IntPtr pDataParams, byte[] pData, ushort wDataLength, ref ushort pCrcResult);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_WriteRegister(IntPtr pDataParams, byte bAddress, byte bValue);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_ReadRegister(IntPtr pDataParams, byte bAddress, ref byte pValue);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_ReadRegister32(IntPtr pDataParams, UInt32 bAddress, ref UInt32 pValue);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_WriteRegister32(IntPtr pDataParams, UInt32 bAddress, UInt32 bValue);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc523_Cmd_SoftReset(IntPtr pDataParams);
    }
}
