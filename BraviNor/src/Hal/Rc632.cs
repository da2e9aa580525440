using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BraviNor.Hal
{
    /// <summary>
    /// Class for accessing the Rc632's driver instance.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Rc632 : BraviNor.Hal.Generic
    {

        public enum Config : int
        {
            /// <summary>
            /// This is a config value of 57344; it is separate from the FifoSize enum below.
            /// </summary>
            FIFOSIZE = 57344
        };

        /* * \name DataParams
        * Base members of hardware dataparams structure
        */
        public const int DEFAULT_TIMEOUT = 150;
        /// <summary>
        /// Sixteen UInt16 shadow slots, which make CfgShadowBuffer32 32 bytes long.
        /// </summary>
        public const int SHADOW_COUNT = 16;

        byte[] m_bTxBuffer;
        GCHandle m_pTxBuffer;
        byte[] m_bRxBuffer;
        GCHandle m_pRxBuffer;

        public enum FifoSize : byte
        {
            VALUE_64 = 0x00
        };

        /// <summary>
        /// Represents the basic data parameters of the Rc632.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// This struct is packed (Pack = 1) and its size goes to the native Init through
            /// Marshal.SizeOf, so fields must not be reordered or retyped. Its field order differs
            /// from the Rc523 layout.
            /// </summary>
            public UInt16 wId;                          //!< NEVER MODIFY! Used id.
            public IntPtr pBalDataParams;               //!< Pointer to the BAL Layer.
            public IntPtr pTxBuffer;                    //!< Transmision buffer.
            public UInt16 wTxBufSize;                   //!< Size of the transmision buffer.
            public UInt16 wTxBufLen;                    //!< Length of data in the transmision buffer.
            public IntPtr pRxBuffer;                    //!< Receive buffer.
            public UInt16 wRxBufSize;                   //!< Size of the receive buffer.
            public UInt16 wRxBufLen;                    //!< Length of data in the receive buffer.
            public UInt16 wRxBufStartPos;               //!< Start position of the receive buffer.
            public UInt16 wTxBufStartPos;
            public UInt16 wMaxPrecachedBytes;
            public byte bCardType;                      //!< Card type of PCD operating mode
            /// <summary>
            /// Represents a cache for the Rc632 register shadow.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = SHADOW_COUNT * 2)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct CfgShadowBuffer32
            {
                public UInt16 FixedElementField;
            }
            public CfgShadowBuffer32 wCfgShadow;        //!< Register cache.
            public UInt16 wTimingMode;
            public byte bTimeoutUnit;
            public uint dwTimingUs;
            public uint dwTimeoutUs;
            public UInt16 wFieldOffTime;
            public UInt16 wFieldRecoveryTime;
            public byte bSymbolStart;
            public byte bSymbolEnd;
            public byte bDisablePcdReset;
            public byte bFlags;
            public byte bFifoSize;
            public UInt16 wAdditionalInfo;
            public byte bBalConnectionType;
            public byte bRfResetAfterTo;
            public byte bTimerControlPc;
            public UInt16 wFdtPc;
        };
        public Rc632.DataParams_t DataParams
        {
            get
            {
                return m_DataParamsInt[0];
            }
            set
            {
                m_DataParamsInt[0] = value;
            }
        }
        DataParams_t[] m_DataParamsInt;

        public Rc632()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~Rc632()
        {
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        ///<summary>
        /// Initialize RC632
        ///</summary>
        ///<param name="pBal">The parameter contains the pointer to Bal component that is used for initializing the chip. Also the calls from HAL component are passed through Bal.</param>
        ///<param name="wTxBufferSize">specifies the size of the send-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        ///<param name="wRxBufferSize">specifies the size of the receive-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        ///<returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        ///<errreturn>#PH_ERR_SUCCESS</errreturn>
        ///<errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        ///<errreturn>#PH_ERR_INSUFFICIENT_RESOURCES</errreturn>
        public Status_t Init(BraviNor.Bal.Generic pBal, int wTxBufferSize, int wRxBufferSize)
        {

            // Here too, a size below 65535 gains one byte; for example 256 becomes a 257-byte
            // buffer, and that size is passed to the native side.
            if (wTxBufferSize < 65535)
                wTxBufferSize++;

            if (wRxBufferSize < 65535)
                wRxBufferSize++;

            // On repeated Init calls the old pins are released before the buffers are swapped.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();

            m_bTxBuffer = new byte[wTxBufferSize];
            m_bRxBuffer = new byte[wRxBufferSize];
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned); 

            return (Status_t)phhalHw_Rc632_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)),
                                 pBal.m_pDataParams, (IntPtr)(m_pTxBuffer.AddrOfPinnedObject()), (UInt16)wTxBufferSize,
                                 (IntPtr)(m_pRxBuffer.AddrOfPinnedObject()), (UInt16)wRxBufferSize);
        }


        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc632_Init(ref DataParams_t pDataParams, ushort wSizeOfDataParams, IntPtr pBalDataParams,
            IntPtr pTxBuffer, ushort wTxBufSize, IntPtr pRxBuffer, ushort wRxBufSize);

        /// <summary>
        /// This function initializing RC632
        /// </summary>
        /// <param name="wDataParamSize">has to set to the size of the Init command structure. This value is used to check the structure against misalignment.</param>
        /// <param name="pBal">The parameter point to initialization information of the BAL layer.</param>
        /// <param name="wTxBufferSize">specifies the size of the send-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        /// <param name="wRxBufferSize">specifies the size of the receive-buffer. If the parameter is not a magic number, the component assumes that the size of the buffer is specified for read commands.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_BUFFER_OVERFLOW</errreturn>
        /// <errreturn>#PH_ERR_INIT_FAILED</errreturn>
        public Status_t Init(int wDataParamSize, BraviNor.Bal.Generic pBal, int wTxBufferSize, byte[] m_bTxBuffer, int wRxBufferSize, byte[] m_bRxBuffer)
        {
            // The caller's arrays are pinned and the given sizes go through unchanged; the
            // parameter names hide the fields of the same name.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
   
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);

            return (Status_t)phhalHw_Rc632_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize,
                                 pBal.m_pDataParams, (IntPtr)(m_pTxBuffer.AddrOfPinnedObject()), (UInt16)wTxBufferSize,
                                 (IntPtr)(m_pRxBuffer.AddrOfPinnedObject()), (UInt16)wRxBufferSize);

        }

        /// <summary>
        /// This function loads a key into the ASIC E2PROM.
        /// </summary>
        /// <param name="pKey"> has to point to 6 bytes (Mifare keys) or 8 bytes (DES keys)</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_LoadKey(byte[] pKey)
        {
            return (Status_t)phhalHw_Rc632_Cmd_LoadKey(m_pDataParams, pKey);
        }

        /// <summary>
        /// This function performs a receive action of any lenght. To use this function you have to
        /// call phHal_TRx_Configure(..,E_PHHAL_HW_CMD_RECV,E_PHHAL_HW_DATA_RXALIGN_MODE,..)
        /// first to specify the desired number of valid bits in last byte.
        /// </summary>
        /// <param name="wOption">Process options   0x00 = No tasks active
        ///                                  PH_EXCHANGE_LEAVE_BUFFER_BIT shift for PCD_COMMAND</param>
        /// <param name="pRxBuffer">pointer to the data which are received</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_SUCCESS_TARGET_RELEASED</errreturn>
        /// <errreturn>#PH_ERR_SUCCESS_CHAINING</errreturn>
        public Status_t Cmd_Receive(int wOption, out byte[] pRxBuffer)
        {
            Status_t ret;
            ushort bufLen = 0;
            IntPtr bufPtr = new IntPtr();
            // The native side hands back a pointer into its own buffer together with a length. The
            // bytes are copied out at once, since that memory is owned by the native layer.
            ret = (Status_t)phhalHw_Rc632_Cmd_Receive(m_pDataParams, (UInt16)wOption, ref bufPtr, ref bufLen);
            // A null pointer or a zero length gives a null output, not an empty array. The status
            // is returned whichever way this goes.
            if (bufPtr != IntPtr.Zero && bufLen > 0)
            {
                pRxBuffer = new byte[bufLen];
                Marshal.Copy(bufPtr, pRxBuffer, 0, bufLen);
            }
            else
                pRxBuffer = null;
            return ret;
        }

        /// <summary>
        /// This function calculates the CRC-16 value over a data block.
        /// </summary>
        /// <param name="pData">input data buffer</param>
        /// <param name="wDataLength">input data length</param>
        /// <param name="pCrcResult">pointer to CRC reuslt</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_CalcCrc(byte[] pData, ushort wDataLength, ref ushort pCrcResult)
        {
            return (Status_t)phhalHw_Rc632_Cmd_CalcCrc(m_pDataParams, pData, wDataLength, ref pCrcResult);
        }

        /// <summary>
        /// This function performs a transmit action of any length. If the byte length is not a multiple of 8,
        /// the value must be stored before in the register:
        /// phhalHw_TRx_Configure(pDataParams, PH_BNA, PH_REGISTER_TRX_WRITE, PH_PARAM_RXALIGN, X);
        /// </summary>
        /// <param name="wOption">Process options   0x00 = No tasks active</param>
        /// <param name="pTxBuffer">is a pointer to the buffer containing data.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_SUCCESS_TARGET_RELEASED </errreturn>
        /// <errreturn>#PH_ERR_SUCCESS_CHAINING </errreturn>
        public Status_t Cmd_Transmit(int wOption, byte[] pTxBuffer)
        {
            // A null buffer is sent with length 0. Lengths above 65535 are truncated by the ushort
            // cast.
            ushort wTxLength = 0;
            if (pTxBuffer != null)
                wTxLength = (ushort)pTxBuffer.Length;
            return (Status_t)phhalHw_Rc632_Cmd_Transmit(m_pDataParams, (UInt16)wOption, pTxBuffer, wTxLength);
        }


        /// <summary>
        /// This function writes data into the E2PROM at the specified address.
        /// </summary>
        /// <param name="wAddress">is the physical address in the reader's EEPROM. </param>
        /// <param name="pData">is the buffer to write.</param>
        /// <param name="bLength">is the size of the buffer in bytes.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_RESOURCE_ERROR</errreturn>
        public Status_t Cmd_WriteE2(int wAddress, byte[] pData, byte bLength)
        {
            return (Status_t)phhalHw_Rc632_Cmd_WriteE2(m_pDataParams, (UInt16)wAddress, pData, bLength);
        }

        /// <summary>
        /// This function reads data from the E2PROM at the specified address. This bank is
        /// transferred into the shadow buffer. The desired number of bytes is copied into the output buffer.
        /// </summary>
        /// <param name="wAddress">is the physical address in the reader's EEPROM.</param>
        /// <param name="wNumBytes">is the number of bytes to copy into the buffer.</param>
        /// <param name="pData">is the buffer to store read data in.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        /// <errreturn>#PH_ERR_RESOURCE_ERROR</errreturn>
        public Status_t Cmd_ReadE2(int wAddress, int wNumBytes, out byte[] pData)
        {
            // A count of 0 allocates 256 bytes, but 0 is still what is passed to the native read,
            // which then decides how many bytes it fills.
            if (wNumBytes == 0)
                pData = new byte[256];
            else
                pData = new byte[wNumBytes];
            // pData is allocated before the call, so it is non-null even when the read fails.
            return (Status_t)phhalHw_Rc632_Cmd_ReadE2(m_pDataParams, (UInt16)wAddress, (UInt16)wNumBytes, pData);
        }

        /// <summary>
        /// Loads the Config Data block from the E2PROM. 
        /// This area is copied to the shadow RAM for RC632 register access. This command is useful when running an application
        /// from selected E2PROM profile.
        /// </summary>
        /// <param name="wEEAddress">is the physical address in the reader's EEPROM. Valid values are 0x1000 to 0x17FF.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>     
        public Status_t Cmd_LoadConfig(int wEEAddress)
        {
            return (Status_t)phhalHw_Rc632_Cmd_LoadConfig(m_pDataParams, (UInt16)wEEAddress);
        }

        /// <summary>
        /// This function loads the Key at the specified block in the IC E2PROM area from E2PROM to the RC632 Key buffer. 
        /// Any custom Crypto keys can be loaded using this command also.
        /// </summary>
        /// <param name="bKeyNo">specifies the Key sector number.</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_INVALID_PARAMETER</errreturn>
        public Status_t Cmd_LoadKeyE2(byte bKeyNo)
        {
            return (Status_t)phhalHw_Rc632_Cmd_LoadKeyE2(m_pDataParams, bKeyNo);
        }

        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phhalHw_Rc632_Cmd_LoadKey(IntPtr pDataParams, byte[] pKey);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phhalHw_Rc632_Cmd_Receive(IntPtr pDataParams, ushort wOption, ref IntPtr ppRxBuffer, ref ushort pRxLength);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phhalHw_Rc632_Cmd_Transmit(IntPtr pDataParams, ushort wOption, byte[] pTxBuffer, ushort wTxLength);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phhalHw_Rc632_Cmd_WriteE2(IntPtr pDataParams, ushort wAddress, byte[] pData, byte bLength);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phhalHw_Rc632_Cmd_ReadE2(IntPtr pDataParams, ushort wAddress, ushort wNumBytes, byte[] pData);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc632_Cmd_LoadConfig(IntPtr pDataParams, ushort wEEAddress);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc632_Cmd_LoadKeyE2(IntPtr pDataParams, byte bKeyNo);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc632_Cmd_CalcCrc(IntPtr pDataParams, byte[] pData, ushort wDataLength, ref ushort pCrcResult);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc632_WriteRegister(IntPtr pDataParams, byte bAddress, byte bValue);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phhalHw_Rc632_ReadRegister(IntPtr pDataParams, byte bAddress, ref byte pValue);
    }
}
