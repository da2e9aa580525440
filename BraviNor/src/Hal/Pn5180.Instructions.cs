namespace BraviNor.Hal {
    using System;
    using BraviNor.Bal;
    using System.Runtime.InteropServices;
    using BraviNor.KeyStore;

    public partial class Pn5180:Generic {
        
        #region Enum
        public enum Config:int
        {
            /** Set/Get Fifo size(Both tx and rx fifo size is chosen together)
              *  -Below value set is applicable only for PN5180
              *  - Setting FIFO size will make it required to re-init with new buffer sizes
              *  Set/Get
              */
            FIFOSIZE = 0xE000, 
            /** Set/Get LOAD_REG mode
              *  - 0 - Mandatory Wait implemented after Load Reg operation
              *  - 1 - LOAD_REG_TIME_MS parameter controls the wait time after each Load Reg operation
              *  Set/Get
              */
            LOADREG_MODE,
        }
        /** Defines FIFO buffer length */
        public enum FifoSize : byte
        {
            VALUE_255 = 0x00,/**< FIFO size value 255 bytes */
            VALUE_512 = 0x01,/**<FIFO size value 512 bytes */
        }
        /** Defines LPCD related config options */
        public enum LpcdConfig : byte{
            /** config: Configures the LPCD sleep time configuration (range 1-999)*/
            SET_LPCD_WAKEUPTIME_MS = 0x70,
            /**  config: Configures the LPCD mode setting */
            LPCD_MODE = 0x71,
            /**  config: Configures the LPCD reference value*/
            LPCD_REF = 0x72,
            /**  config: The LPCD mode under the name the tool uses */
            DPC_TIME = LPCD_MODE,
            /**  config: Configures the card detection time, in us */
            TIME_TO_DETECT = 0x73,
        }

        /** Defines available LPCD modes */
        public enum LpcdMode : byte
        {
            DEFAULT = 0x00,
            /** Use closed-loop Power down mode with polling wakeup*/
            POWERDOWN = 0x01,
            /**Use guarded closed-loop Power down mode with polling wakeup*/
            POWERDOWN_GUARDED = 0x02,
            /** Stay active between detections: no power down, no detection time */
            ACTIVE_MODE = 0x03
        }
        /** Defines lpcd option */
        public enum LpcdOption : byte
        {
            /** Normal mode*/
            NONE = 0x00,
            /** For every LPCD option value 128, the LPO clock is trimmed using crystal oscillator*/
            TRIMM_LPO = 0x80,
            /** lpcdOption- 64 , Ignore the output of IQ comparator , card power applied when TO to ignore cap sensor inbetween process is selected*/
            IGNORE_IQ = 0x40
        }

        /**Defines the Instruction value */
        public enum Instruction : byte
        {
            SET_INSTR_WRITE_REGISTER = 0x00,                                         /**Instruction write register*/
            SET_INSTR_WRITE_REGISTER_OR_MASK = 0x01,                                 /**Instruction write register using mask*/
            SET_INSTR_WRITE_REGISTER_AND_MASK = 0X02,                                /**Instruction write register using OR mask*/
            SET_INSTR_WRITE_REGISTER_MULTIPLE = 0x03,                                /**Instruction write register multiple*/
            GET_INSTR_READ_REGISTER = 0x04,                                         /**Instruction read register*/
            GET_INSTR_READ_REGISTER_MULTIPLE = 0x05,                                /**Instruction read register multiple*/
            SET_INSTR_WRITE_E2PROM = 0x06,                                          /**Instruction write E2Prom*/
            GET_INSTR_READ_E2PROM = 0x07,                                           /**Instruction read E2Prom*/
            SET_INSTR_WRITE_TX_DATA = 0x08,                                         /**Instruction write Tx data*/
            SET_INSTR_SEND_DATA = 0x09,                                             /**Instruction Send data*/
            GET_INSTR_RETRIEVE_RX_DATA = 0x0A,                                      /**Instruction Retriece data*/
            SET_INSTR_SWITCH_MODE = 0x0B,                                           /**Instruction Switch mode */
            GET_INSTR_MFC_AUTHENTICATE = 0x0C,                                      /**Instruction MFC Authenticate*/
            SET_INSTR_EPC_GEN2_INVENTORY = 0x0D,                                    /**Instruction EPC GEN2 Inventory */
            SET_INSTR_EPC_GEN2_RESUME_INVENTORY = 0x0E,                             /**Instruction EPC GEN2 Resume Inventory*/
            GET_INSTR_EPC_GEN2_RETRIEVE_INVENTORY_RESULT_SIZE = 0x0F,               /**Instruction EPC GEN2 Retieve result size*/
            GET_INSTR_EPC_GEN2_RETRIEVE_INVENTORY_RESULT = 0x10,                    /**Instruction EPC GEN2 Retieve inventory result*/
            SET_INSTR_LOAD_RF_CONFIGURATION = 0x11,                                 /**Instruction load rf configuration*/
            SET_INSTR_UPDATE_RF_CONFIGURATION = 0x12,                               /**Instruction update rf configuration*/
            GET_INSTR_RETRIEVE_RF_CONFIGURATION_SIZE = 0x13,                        /**Instruction retrieve rf configuration size*/
            GET_INSTR_RETRIEVE_RF_CONFIGURATION = 0x14,                             /**Instruction retrieve rf configuration*/
            SET_INSTR_CONFIGURE_TESTBUS = 0x15,                                     /**Instruction configuration testbus*/
            SET_INSTR_RF_ON = 0x16,                                                 /**Instruction rf on*/
            SET_INSTR_RF_OFF = 0x17,                                                /**Instruction rf OFF*/
            PHHAL_HW_PN5180_SET_INSTR_CONFIGURE_TESTBUS_DIGITAL = 0x18,             /**Instruction configuration testbus digital**/
            PHHAL_HW_PN5180_SET_INSTR_CONFIGURE_TESTBUS_ANALOG  = 0x19,             /**Instruction configuration testbus analog*/
            INVALID_INSTR                                       = 0xFF              /**Invalid Instruction */
        }

        #endregion
        /* Register masks */
        public UInt32[] RegMasks = new UInt32[] {
            0x0000026F,0x000003FF,0x000FFFFF,0x000FFFFF,0x000FFFFF,0x001FFFFF,
            0x001FFFFF,0x001FFFFF,0x0FFFFFFF,0xFFFF0FFF,0xFFFF001F,0xFFFF001F,
            0x0000FFFF,0x0FFFFFFF,0x00003FFF,0xFFFF007F,0x00000007,0x7FFFFFFF,
            0x00FFFFFF,0x0000FFFB,0x000FFFFF,0x07FFFFFF,0x0007FFFF,0x000000ff,
            0x00007FFF,0x0000000F,0x00000001,0x0000001B,0x000FFFFF,0x000000ff,
            0x000000ff,0x0000001f,0x00ff0000,0x003f3f3f,0x3F1FFFFF
        };
        /* Register masks without interrupt registers*/
        public UInt32[] RegMasksWOI = new UInt32[] {
            0x000FFFFF,0x000FFFFF,0x000FFFFF,0x0FFFFFFF,0xFFFF0FFF,0xFFFF001F,0xFFFF001F,0x0000FFFF,
            0x0FFFFFFF,0x00003FFF,0xFFFF007F,0x00000007,0x7FFFFFFF,0x00FFFFFF,0x0000FFFB,0x000FFFFF,
            0x07FFFFFF,0x0007FFFF,0x000000ff,0x00007FFF,0x0000000F,0x0000002A,0x0000002B,0x0000002C,
            0x0000002D,0x0000002E,0x0000002F,0x00000030,0x00000031,0x00000032,0x00000033,0x00000034,
            0x00000035,0x00000036,0x00000037,0x00000038,0x00000039,0x0000003A,0x0000003b,0x0000003C,
            0x0000003D,0x0000003E,0x0000003F,0x00000040,0x00000041,0x00000042,0x00000001,0x0000001B,
            0x000FFFFF,0x000000ff,0x000000ff,0x00ff0000,0x003f3f3f,0x3F1FFFFF
        };
        #region Pn5180 Constructor
        public Pn5180()
        {
            //Initialize the target type
            m_DataParamsInt = new DataParams_t[1];
            // The params array is pinned so the native layer can hold its address across calls;
            // DataParams reads and writes element 0 of this same array rather than a copy.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
            m_LoadRegConfigInt = new LoadRegConfig_t[1];
            // Pinned for the same reason as the data params; the LoadRegConfig setter writes into
            // element 0 so the pinned address stays valid.
            m_pLoadRegConfigInt = GCHandle.Alloc(m_LoadRegConfigInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Frees every pinned handle this instance may hold; each is checked with IsAllocated
        /// because Init may never have run, leaving the buffer handles unallocated.
        /// </summary>
        ~Pn5180() {
            if (m_pTxBuffer.IsAllocated)
            {
                m_pTxBuffer.Free();
            }
            if (m_pRxBuffer.IsAllocated)
            {
                m_pRxBuffer.Free();
            }
            if (m_pLoadRegConfigInt.IsAllocated)
            {
                m_pLoadRegConfigInt.Free();
            }
            if (m_pDataParamsInt.IsAllocated)
            {
                m_pDataParamsInt.Free();
            }
        }
        #endregion

        #region Pn5180 DataParams
        /// <summary>
        /// Gets or sets the PN5180 HAL data parameters
        /// </summary>
        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
        #endregion

        #region Pn5180 Hal Function from general
        /// <summary>
        /// This API is used to initialize PN5180 HAL
        /// </summary>
        /// <param name="pBal">An Interface layer API</param>
        /// <param name="pKeyStore">A Keystore API</param>
        /// <param name="wTxBufferSize"> Transmit buffer size</param>
        /// <param name="wRxBufferSize"> Receive buffer size</param>
        /// <returns>
        /// #NXPRDLIB_STATUS_SUCCESS -              Operation successful
        /// #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES-    The operation failed because of insufficient
        ///                             resources.
        /// #NXPRDLIB_STATUS_INVALID_DATA -             The provided buffers are not set-up as expected
        ///</returns>
        /// <seealso cref="BraviNor.Bal.Pn5180"/>
        /// <seealso cref="BraviNor.KeyStore.Generic"/>
        public Status_t Init(Bal.Generic pBal, BraviNor.KeyStore.Generic pKeyStore, int wTxBufferSize, int wRxBufferSize){
            /* Reserving zero'th index ; spec says Reserving 0-512 or 0-255 index.
             * If tx buffer size is 0, trying to create array with index 0 cause the failure in the JNI layer, Hence adding one
             */
            if (wTxBufferSize < 0xFFFF)
            {
                // One extra byte is reserved so a requested size of 0 still yields a non-empty
                // array; for example a size of 255 becomes a 256-byte array and 256 is passed as
                // the native size. Sizes of 0xFFFF or more are left as is, so the later ushort
                // cast cannot wrap to 0.
                wTxBufferSize += 1;
            }
            if (wRxBufferSize < 0xFFFF)
            {
                wRxBufferSize += 1;
            }
            // A null key store is passed to the native layer as a null pointer instead of failing
            // here.
            IntPtr pKeyStoreTemp;
            if (pKeyStore != null)
            {
               pKeyStoreTemp = pKeyStore.m_pDataParams;
            }
            else
            {
                pKeyStoreTemp = IntPtr.Zero;
            }
            // Any buffers pinned by an earlier Init are released first so that calling Init again
            // does not leak pinned handles.
            if (m_pTxBuffer.IsAllocated)
            {
                m_pTxBuffer.Free();
            }
            if (m_pRxBuffer.IsAllocated)
            {
                m_pRxBuffer.Free();
            }
            // The arrays are kept in fields so they stay reachable, and stay pinned, for as long
            // as the native layer uses their addresses.
            m_bTxBuffer=new byte[wTxBufferSize];
            m_bRxBuffer=new byte[wRxBufferSize];
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);
            // The native layer receives the addresses of the pinned arrays, so these arrays must
            // not be replaced without freeing and re-pinning the handles.
            return (Status_t)phhalHw_Pn5180_Init(
                    ref m_DataParamsInt[0],
                    (ushort)Marshal.SizeOf(typeof(DataParams_t)),
                    pBal.m_pDataParams,
                    pKeyStoreTemp,
                    m_pTxBuffer.AddrOfPinnedObject(), 
                    (ushort)wTxBufferSize,
                    m_pRxBuffer.AddrOfPinnedObject(), 
                    (ushort)wRxBufferSize);
        }

        /// <summary>
        /// Initializes the PN5180 HAL
        /// </summary>
        /// <param name="wDataParamSize">DataParams structure  size of pDataParams</param>
        /// <param name="pBal">An Interface layer API</param>
        /// <param name="pKeyStore">A Keystore API</param>
        /// <param name="wTxBufferSize"> Transmit buffer size</param>
        /// <param name="m_bTxBuffer">Transmit buffer. 
        /// This buffer is used by the upper layer to send/transmit the commands and this lowerlayer will refer the buffer to send/transmit the data.
        /// All the operation happen on the supplied buffer(no local buffer so no memory cost)
        /// </param>
        /// <param name="wRxBufferSize"> Receive buffer size</param>
        /// <param name="m_bRxBuffer"> Receive buffer
        /// This buffer is used by the lower layer for receive API's to store the received data. 
        /// So that on return from the function upper layer can use or copy the data from the same buffer.
        /// All the operation happen on the supplied buffer(no local buffer so no memory cost)
        /// </param>
        /// <returns></returns>
        public Status_t Init(int wDataParamSize, Bal.Generic pBal, BraviNor.KeyStore.Generic pKeyStore, int wTxBufferSize,byte[] m_bTxBuffer, int wRxBufferSize, byte[] m_bRxBuffer)
        {
            // This overload pins caller-supplied arrays as given and does not add the reserved
            // byte; the sizes passed should not exceed the array lengths.
            IntPtr pKeyStoreTemp;
            if (pKeyStore != null)
            {
                pKeyStoreTemp = pKeyStore.m_pDataParams;
            }
            else
            {
                pKeyStoreTemp = IntPtr.Zero;
            }
            // Earlier pinned buffers are released before the new ones are pinned, so repeated Init
            // calls keep at most one pinned pair.
            if (m_pTxBuffer.IsAllocated)
            {
                m_pTxBuffer.Free();
            }
            if (m_pRxBuffer.IsAllocated)
            {
                m_pRxBuffer.Free();
            }

            // The caller's arrays become the shared buffers; the caller must keep using them,
            // since the native layer writes straight into them.
            m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);
            return (Status_t)phhalHw_Pn5180_Init(
                    ref m_DataParamsInt[0],
                    (ushort)wDataParamSize,
                    pBal.m_pDataParams,
                    pKeyStoreTemp,
                    m_pTxBuffer.AddrOfPinnedObject(),
                    (ushort)wTxBufferSize,
                    m_pRxBuffer.AddrOfPinnedObject(),
                    (ushort)wRxBufferSize);
        }

        #endregion
        #region PN5180 HAL functions for all instruction types
        #region PN5180 API for phApp execute instruction
        /// <summary>
        /// Executes the specified instruction on NFC chip.
        /// </summary>
        /// <param name="bInstructionCode">buffer containing the execute code</param>
        /// <param name="pInstrPayload">Instruction payload</param>
        /// <param name="wExpectedResponseLength">Expected Response Length</param>
        /// <param name="ppInstrResponse">Required return length.</param>
        /// <returns>
        /// #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        /// #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                             system or transport resources.*
        /// </returns>
        public Status_t ExecuteInstruction(Instruction bInstructionCode, byte[] pInstrPayload, ushort wExpectedResponseLength, out byte[] ppInstrResponse)
        {
            // The native call returns a pointer into memory it owns, so the response is copied
            // into a managed array before returning.
            IntPtr pInstrResponseTemp = new IntPtr(0);
            ppInstrResponse = new byte[wExpectedResponseLength];
            // A null payload is sent with length 0.
            ushort pInstrPayloadLength = 0;
            if (pInstrPayload != null)
            {
                pInstrPayloadLength = (ushort)pInstrPayload.Length;
            }
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_Execute(
                                                                        m_pDataParams,
                                                                        (byte)bInstructionCode,
                                                                        pInstrPayload,
                                                                        pInstrPayloadLength,
                                                                        wExpectedResponseLength,
                                                                        ref pInstrResponseTemp
                                                                        );
            // On failure the returned array keeps its zeroed content and the pointer is not read.
            if (!wStatus.Equals(Error_Gen.SUCCESS))
            {
                return wStatus;
            }
            // Exactly wExpectedResponseLength bytes are copied, so the native side must provide at
            // least that many.
            Marshal.Copy(pInstrResponseTemp, ppInstrResponse, 0, wExpectedResponseLength);
            return wStatus;
        }

        #endregion
        #region PN5180 API for phHal Pn5180 Instruction write register 
        /// <summary>
        /// Configures a register on the PN5180 with an 32-bit value
        /// </summary>
        /// <param name="bRegister"> Select a register to update </param>
        /// <param name="dwValue"> The new value of the register </param>
        /// <returns>
        ///#NXPRDLIB_STATUS_SUCCESS                    Operation successful.
        ///#NXPRDLIB_STATUS_INVALID_PARAMETER          One or more of the supplied parameters could
        ///                            not be properly interpreted.
        ///#NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES     The operation failed because of lack of
        ///                            system or transport resources.*
        ///</returns>
        public Status_t WriteRegister(byte bRegister, uint dwValue)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_WriteRegister(
                                                            m_pDataParams,
                                                            bRegister,
                                                            dwValue);
            return wStatus;
        }

        #endregion
        #region PN5180 API for phHal Pn5180 Instruction write register with OR mask
        /// <summary>
        /// Configures a register on the PN5180 with an specified mask using Logical OR 
        /// </summary>
        /// <param name="bRegister">Select a register to update</param>
        /// <param name="dwMask">Bits to activate</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied
        ///                              parameters could not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t WriteRegisterOrMask(byte bRegister, uint dwMask)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_WriteRegisterOrMask(
                                                                        m_pDataParams, 
                                                                        bRegister,
                                                                        dwMask);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction write register with AND mask
        /// <summary>
        /// Configures a register on the PN5180 with an specified mask using Logical AND
        /// </summary>
        /// <param name="bRegister">Select a register to update</param>
        /// <param name="dwMask">Bits to activate</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied
        ///                              parameters could not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -    The operation failed because of lack of
        ///                              system or transport resources.*
        ///</returns>
        public Status_t WriteRegisterAndMask(byte bRegister,uint dwMask)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_WriteRegisterAndMask(
                                                                        m_pDataParams, 
                                                                        bRegister,
                                                                        dwMask);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction write register multiple
        /// <summary>
        /// Writes <B> n</B> PN5180 registers sequentially with an n-long 32-bit value set
        /// </summary>
        /// <param name="pRegTypeValueSets"> Set of registers types and correlated 32-bit pValue pairs</param>
        /// <param name="wSizeOfRegTypeValueSets">Size of the list of the pair</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t WriteRegisterMultiple(byte[] pRegTypeValueSets,ushort wSizeOfRegTypeValueSets)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_WriteRegisterMultiple(
                                                                        m_pDataParams, 
                                                                        pRegTypeValueSets,
                                                                        wSizeOfRegTypeValueSets);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction read register 
        /// <summary>
        /// Reads a PN5180 register value.
        /// </summary>
        /// <param name="bRegister"> Specifies a register to read </param>
        /// <param name="dwValue"> Value of the specified register</param>
        /// <returns>
        ///#NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///#NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                            not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                            system or transport resources.*
        /// </returns>
        public Status_t ReadRegister(byte bRegister, out uint dwValue)
        {
            // The out value is 0 when the read fails, since the temporary starts at 0.
            dwValue = 0;
            uint dwValueTemp = 0;
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_ReadRegister(
                                                                            m_pDataParams,
                                                                            bRegister,
                                                                            ref dwValueTemp);
            dwValue = dwValueTemp;
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction read register multiple
        /// <summary>
        /// Reads <b>n</b> Pn5180 registers sequentially, <b>n</b> = wNumOfRegisters
        /// </summary>
        /// <param name="pRegisters"> Specifies a register to read </param>
        /// <param name="bNumOfRegisters"> Value of the specified register</param>
        /// <param name="ppValues"> Value of the specified register</param>
        /// <returns>
        /// #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        /// #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                             system or transport resources.*
        /// </returns>
        public Status_t ReadRegisterMultiple(byte[] pRegisters,byte bNumOfRegisters, out byte[] ppValues)
        {
            // Each register value is 4 bytes, so for example 3 registers give 12 bytes; the byte
            // count times 4 is at most 1020 and fits in a ushort.
            ushort wRegValueLen = (ushort)(bNumOfRegisters * 4);//1 Register type has 4 bytes
            IntPtr pRegValueTemp=new IntPtr(0);
            ppValues = new byte[wRegValueLen];
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_ReadRegisterMultiple(m_pDataParams, pRegisters, bNumOfRegisters, ref pRegValueTemp);
            // On failure the pointer is not read and ppValues stays zero-filled.
            if (!wStatus.Equals(Error_Gen.SUCCESS))
            {
                return wStatus;
            }
            Marshal.Copy(pRegValueTemp, ppValues, 0, wRegValueLen);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction write E2 prom
        /// <summary>
        /// Writes a (boarder aligned) dataset to the E2PROM
        /// </summary>
        /// <param name="bE2PromAddress"> start address in the E2PRO for writing</param>
        /// <param name="pDataToWrite">contains data to write</param>
        /// <param name="bDataLength">length of data to write to the EEPROM.</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t WriteE2prom(byte bE2PromAddress,byte[] pDataToWrite,byte bDataLength)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_WriteE2Prom(
                                                                        m_pDataParams,
                                                                        bE2PromAddress,
                                                                        pDataToWrite, 
                                                                        bDataLength);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Read E2 prom
        /// <summary>
        /// Reads a dataset from the E2PROM
        /// </summary>
        /// <param name="bE2PromAddress">start address in the E2PRO for reading</param>
        /// <param name="pReadData1"> Pointer to the receive buffer.</param>
        /// <param name="bDataLength">Length of data to read from the EEPROM</param>
        /// <returns>
        ///  NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.* 
        /// </returns>
        public Status_t ReadE2Prom(byte bE2PromAddress,out byte[] pReadData1, byte bDataLength)
        {
            // The native layer fills this caller-side array directly, so it is sized to exactly
            // bDataLength bytes.
            pReadData1 = new byte[bDataLength];
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_ReadE2Prom(m_pDataParams, bE2PromAddress, pReadData1, bDataLength);    
            return wStatus;
        }

        public Status_t ReadE2PromNegative(byte bE2PromAddress, byte bDataLength)
        {
            // A null read buffer is passed on purpose, so the returned status shows how the native
            // layer handles a missing buffer.
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_ReadE2Prom(m_pDataParams, bE2PromAddress, null, bDataLength);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Write Tx data
        /// <summary>
        /// Writes data which has to be sent in the internal Tx buffer. This operations internally check for the transmit buffer status before writing the data
        /// </summary>
        /// <param name="pTxBuffer"> Pointer to the transmit buffer</param>
        /// <param name="wTxBufferLength"> Length of the data to be sent</param>
        /// <returns>
        ///  NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t WriteTxData(byte[] pTxBuffer,ushort wTxBufferLength)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_WriteTxData(m_pDataParams, pTxBuffer, wTxBufferLength);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Send Data
        /// <summary>
        /// Sends data from the internal Tx buffer to the RF interface.
        /// </summary>
        /// <param name="pTxBuffer"> Pointer to the transmit buffer</param>
        /// <param name="bTxBufferLength"> Length of the data to be sent</param>
        /// <param name="bNumberOfValidBits">Defines the number of transmitted bits for the last transmitted byte,
          ///10250 and 14296 Series products have the below values
            ///   - 00 All bits are transmitted -Default.
            ///   - 07 Bits 7 are transmitted and bit 8 is ignored.
            ///   - 01-06 Reserved.
        /// </param>
        /// <returns>
        ///  NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t SendData(byte[] pTxBuffer,ushort bTxBufferLength,byte bNumberOfValidBits)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_SendData(m_pDataParams, pTxBuffer, bTxBufferLength, bNumberOfValidBits);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Retrieve Rx Data
        /// <summary>
        /// Retrieves the response from internally buffered RX Data. Call this function after RfIrq is set
        /// </summary>
        /// <param name="pRxBuffer"> receive buffer data </param>
        /// <param name="wExpectedResponseLength"> Length of the rxbuffer </param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t RetrieveRxData(out byte[] ppRxBuffer,ushort wExpectedResponseLength)
        {
            IntPtr pRxBufferTemp = new IntPtr(0);
            // The response array is allocated up front and stays zeroed if the call fails.
            ppRxBuffer = new byte[wExpectedResponseLength];
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_RetrieveRxData(m_pDataParams, ref pRxBufferTemp, wExpectedResponseLength);
            if (!wStatus.Equals(Error_Gen.SUCCESS))
            {
                return wStatus;
            }
            // The data pointer is native-owned, so the bytes are copied out before the next call
            // can reuse it.
            Marshal.Copy(pRxBufferTemp, ppRxBuffer, 0, wExpectedResponseLength);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Switch Mode standby
        /// <summary>
        /// Switches the default power state to “Standby” mode
        /// </summary>
        /// <param name="bWakeupControlMask">Selects the wakeup control mask</param>
        /// <param name="wWakeupCounterInMs">defines the duration in milliseconds for the wail up timer value to reside.(ONLY available when timer has been enabled using SetConfig(TIMER_ENABLE_WAKEUPCONTROL,1))</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t SwitchModeStandby(byte bWakeupControlMask,ushort wWakeupCounterInMs)
        {            
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_SwitchModeStandby(m_pDataParams,bWakeupControlMask,wWakeupCounterInMs);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction switch mode Lpcd
        /// <summary>
        /// Switches the default power state to "LPCD" mode
        /// </summary>
        /// <param name="wWakeupCounterInMs">defines the duration in milliseconds for the wait up timer value to reside.(ONLY available when timer has been enabled using SetConfig(TIMER_ENABLE_WAKEUPCONTROL))</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t SwitchModeLpcd(ushort wWakeupCounterInMs)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_SwitchModeLpcd(m_pDataParams, wWakeupCounterInMs);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction switch mode Autocoll
        /// <summary>
        /// Switches the default power state to "Auto collision" mode
        /// </summary>
        /// <param name="bRfTechnologyMask">selects the type of RF technology to be used</param>
        /// <param name="bAutocollMode">defines the options for the Autocoll mode</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t SwitchModeAutocoll(byte bRfTechnologyMask,byte bAutocollMode)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_SwitchModeAutocoll(m_pDataParams, bRfTechnologyMask, bAutocollMode);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction MFC Authenticate
        /// <summary>
        /// Performs a MIFARE classic authentication on the current established RF connection.
        /// </summary>
        /// <param name="pKey">pointer to the appropriate sector key. Always points to a 6-bytes long key</param>
        /// <param name="bKeyType">one of the PHHAL_HW_NXPNFCRDLIB_KEY_TYPE_A/_B constants defines Authentication Type</param>
        /// <param name="bBlockNo">valid Mifare Classic block number (block to be authenticated)</param>
        /// <param name="pUid">pointer to UID</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t MFCAuthenticate(byte[] pKey,byte bKeyType,byte bBlockNo,byte[] pUid)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_MifareAuthenticate(m_pDataParams, pKey, bKeyType, bBlockNo, pUid);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction EpcGen2Inventory
        /// <summary>
        /// Performs EPC/UID tag Inventory and places the result in PN5180 internal buffer
        /// </summary>
        /// <param name="pSelectCommand"> pointer to the select command to be issued before starting the inventory</param>
        /// <param name="bSelectCommandLength">Length of the select command in bytes(Max length : 47Bytes)Note:only applicable when LC field flag is != 0</param>
        /// <param name="bSelectCommandBitsInLastByte"> valid bits in the SELECT command in the last byte.(Note: only applicable when LC field flag is != 0</param>
        /// <param name="pBeginRoundCmmand"> pointer to be begin round command  to be issued before starting the inventory</param>
        /// <param name="bTimeslotProcessingBehavior">bit0..n: defines behavior after processing a single timeslot.
          ///                                           0... (Per) default - If a tag has been detected:  the current timeslot processing will be aborted 
          //                                                                        and quit the command, another command will be needed to further process the timeslots and resolve also collisions.
          ///                                           1... Wait until processing of all time slots is finished and quit the command.
        ///                                          bit1..7:Reserved 
        /// </param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
          ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t EPCGen2Inventory(byte[] pSelectCommand,byte bSelectCommandLength,byte bSelectCommandBitsInLastByte,byte[] pBeginRoundCmmand,byte bTimeslotProcessingBehavior)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_EpcGen2Inventory(
                                            m_pDataParams, 
                                            pSelectCommand, 
                                            bSelectCommandLength, 
                                            bSelectCommandBitsInLastByte, 
                                            pBeginRoundCmmand, 
                                            bTimeslotProcessingBehavior);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction EpcGen2 Resume Inventory
        /// <summary>
        /// Resume processing of time slots after a tag has been detected and the EPC Gen2 Inventory has been aborted
        /// </summary>
        /// <returns>
        /// #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        /// #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                             system or transport resources.*
        /// </returns>
        public Status_t EPCGen2ResumeInventory()
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_EpcGen2ResumeInventory(m_pDataParams);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction EpcGen2RetreiveInventoryResultSize
        /// <summary>
        /// Retrieves the size of EPC-UIDs, RN16's and their associated Length+RSSI values which has been resolved after running a successful EPC Gen2 Inventory command
        /// </summary>
        /// <param name="wResultSize">Result size</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t EPCGen2RetreiveInventoryResultSize(out ushort wResultSize)
        {
            wResultSize = 0;
            ushort wResultSizeTemp=0;
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_EpcGen2RetrieveResultSize(m_pDataParams, ref wResultSizeTemp);
            wResultSize = wResultSizeTemp;
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction EpcGen2Retrieve result 
        /// <summary>
        /// Retrieves the result of the EPC Gen2 Inventory command
        /// </summary>
        /// <param name="ppInventoryResultResponse">pointer to a buffer to receive the Inventory result</param>
        /// <param name="wResultSize">Size of the inventory</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t EPCGen2RetieveInventoryResult(out byte[] ppInventoryResultResponse,ushort wResultSize)
        {
            IntPtr pInventoryResultResponseTemp = new IntPtr(0);
            // The result array has the size passed in, normally the value from
            // EPCGen2RetreiveInventoryResultSize.
            ppInventoryResultResponse = new byte[wResultSize];
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_EpcGen2RetrieveResult(
                                                                    m_pDataParams, 
                                                                    ref pInventoryResultResponseTemp, 
                                                                    wResultSize);
            if (!wStatus.Equals(Error_Gen.SUCCESS))
            {
                return wStatus;
            }
            // Only wResultSize bytes are copied from the native buffer.
            Marshal.Copy(pInventoryResultResponseTemp, ppInventoryResultResponse, 0, wResultSize);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Load RF Config
        /// <summary>
        /// Load RF Configuration sets
        /// </summary>
        /// <param name="bRfTxConfiguration">index for a certain TX configuration</param>
        /// <param name="bRfRxConfiguration">index for a certain RX configuration</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t LoadRFConfig(byte bRfTxConfiguration,byte bRfRxConfiguration)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_LoadRfConfiguration(m_pDataParams, bRfTxConfiguration, bRfRxConfiguration);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Update RF Config
        /// <summary>
        /// Updates a RF Configuration list 
        /// </summary>
        /// <param name="pRfConfiguration"> List of register address and correlated value pairs</param>
        /// <param name="bRfConfigurationSize"> length of the Configuration list</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t UpdateRFConfig(byte[] pRfConfiguration, byte bRfConfigurationSize)
        {
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_UpdateRfConfiguration(
                    m_pDataParams, pRfConfiguration, bRfConfigurationSize);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Retrieve RF config size
        /// <summary>
        /// Retrieves the size of a RF Configuration list which is currently related to a configuration index e.g. modified by PN5180_InstrLoadRfConfig()
        /// </summary>
        /// <param name="bRfConfiguration">Specific RF Configuration</param>
        /// <param name="pNumOfRegisters"> Number of Registers</param>
        /// <returns>
        /// #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        /// #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                             system or transport resources.*
        /// </returns>
        public Status_t RetrieveRFconfigSize(byte bRfConfiguration, out byte[] pNumOfRegisters)
        {
            // A one-byte array receives the register count from the native layer.
            pNumOfRegisters=new byte[1];
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_RetrieveRfConfigurationSize(
                                        m_pDataParams, 
                                        bRfConfiguration, 
                                        pNumOfRegisters);
            return wStatus;
        }
        #endregion
        #region PN5180 API for phHal Pn5180 Instruction Retrieve RF config
        /// <summary>
        /// Retrieves a RF Configuration List which is currently related to a configuration index
        /// </summary>
        /// <param name="bRfConfiguration">Specific RF Configuration</param>
        /// <param name="ppRfConfigurationResponse">Pointer to RF Configuration list to be updated</param>
        /// <param name="bNumOfRegisters">Number of Registers to be retrieved. 
        /// Also indicates the length of the Rf configuration retrieved in the ppRfCongurationResponse
        /// Since it consists of register number and register value in 1 byte each 
        /// the length of the received RfConfigration shall be twice the bNumOfRegister</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                              system or transport resources.*
        /// </returns>
        public Status_t RetrieveRFConfig(byte bRfConfiguration, out byte[] ppRfConfigurationResponse,byte bNumOfRegisters)
        {
            IntPtr pRfConfigurationResponseTemp = new IntPtr(0);
            // Each entry is 1 address byte plus 4 value bytes, so for example 4 registers give 20
            // bytes.
            ppRfConfigurationResponse = new byte[bNumOfRegisters*5];//1 register 1byte address + 4 byte value
            Status_t wStatus = (Status_t)phhalHw_Pn5180_Instr_RetrieveRfConfiguration(
                                                                    m_pDataParams, 
                                                                    bRfConfiguration,
                                                                    ref  pRfConfigurationResponseTemp, 
                                                                    bNumOfRegisters);
            if (!wStatus.Equals(Error_Gen.SUCCESS))
            {
                return wStatus;
            }
            // The copy length must match the allocation above: 5 bytes per register.
            Marshal.Copy(pRfConfigurationResponseTemp, ppRfConfigurationResponse, 0, bNumOfRegisters*5);
            return wStatus;
        }

        #endregion

        #endregion
        #region PN5180 API for LoadRegConfig
        /// <summary>
        /// Configures Load Reg Memory
        /// </summary>
        public LoadRegConfig_t LoadRegConfig { 
            get { return m_LoadRegConfigInt[0]; }
            // Fields are copied into element 0 of the pinned array rather than replacing it, so
            // the address the native layer holds stays valid.
            set { 
                m_LoadRegConfigInt[0].EEAddressMsb = value.EEAddressMsb;
                m_LoadRegConfigInt[0].EEAddressLsb = value.EEAddressLsb;
                m_LoadRegConfigInt[0].bRegAddress  = value.bRegAddress;
                m_LoadRegConfigInt[0].bNumBytes    = value.bNumBytes;
            }
        }
        #endregion
        #region PN5180 API for phHal Pn518 settings
        #region PN5180 API for phHal Pn518 SetConfig
        /// <summary>
        /// The PN5180-specific Config values are cast to the base config type and forwarded to the
        /// shared SetConfig.
        /// </summary>
        private Status_t SetConfig(Config wConfig, int wValue)
        {
            return base.SetConfig((Hal.Config)wConfig, wValue);
        }
        #endregion
        #region PN5180 API for phHal Pn518 GetConfig
        private Status_t GetConfig(Config wConfig, out int pValue)
        {
            return base.GetConfig((Hal.Config)wConfig, out pValue);
        }
        #endregion
        #region PN5180 API for phHal Pn518 LPCD_SetConfig
        /// <summary>
        /// Sets the specified lpcd config to passed value
        /// </summary>
        /// <param name="wConfig"> Lpcd configuration</param>
        /// <param name="wValue">specifies the value to be configured</param>
        /// <returns>
        /// NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        /// NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                             system or transport resources.*
        /// </returns>
        public Status_t LPCD_SetConfig(LpcdConfig wConfig, ushort wValue)
        {
            return (Status_t)phhalHw_Pn5180_Int_LPCD_SetConfig(m_pDataParams, (byte)wConfig, wValue);
        }
        #endregion
        #region PN5180 API for phHal Pn518 LPCD_GetConfig
        /// <summary>
        /// Retrieves the specified lpcd config
        /// </summary>
        /// <param name="wConfig"> Lpcd configuration</param>
        /// <param name="wValue">Specifies the value to be retrieved</param>
        /// <returns>
        /// NXPRDLIB_STATUS_SUCCESS -                  Operation successful.
        /// NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                             not be properly interpreted.
        /// NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of lack of
        ///                             system or transport resources.*
        /// </returns>
        public Status_t LPCD_GetConfig(LpcdConfig wConfig, out ushort wValue)
        {
            return (Status_t)phhalHw_Pn5180_Int_LPCD_GetConfig(m_pDataParams, (byte)wConfig, out wValue);                                                           
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_Receive
        /// <summary>
        /// The received data is copied only when the native layer returns a non-null pointer and a
        /// non-zero length; otherwise pRxBuffer is null, even on success.
        /// </summary>
        public Status_t Cmd_Receive(int wOption, out byte[] pRxBuffer)
        {
            Status_t status;
            ushort RxLen=0;
            IntPtr pRxTemp=IntPtr.Zero;
            status = (Status_t)phhalHw_Pn518_Cmd_Receive(m_pDataParams, (ushort)wOption, ref pRxTemp, ref RxLen);
            if (pRxTemp != IntPtr.Zero && RxLen > 0)
            {
                pRxBuffer = new byte[RxLen];
                Marshal.Copy(pRxTemp, pRxBuffer, 0, RxLen);
            }
            else {
                pRxBuffer = null;
            }
            return status;
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_Transmit
        public Status_t Cmd_Transmit(int wOption, byte[] pTxBuffer)
        {
            // A null transmit buffer is sent with length 0.
            ushort pTxLen=0;
            if (pTxBuffer != null) {
                pTxLen =(ushort)pTxBuffer.Length;
            }
            return (Status_t)phhalHw_Pn518_Cmd_Transmit(m_pDataParams, (ushort)wOption, pTxBuffer, pTxLen);
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_WriteE2Multiple
        public Status_t Cmd_WriteE2Multiple(int wAddress,byte[] pData)
        {
            // The length is cast to a byte, so data longer than 255 bytes passes a truncated
            // length; for example 300 bytes gives a length of 44.
            byte pDataLength = 0;
            if (pData != null)
            {
                pDataLength=(byte)pData.Length;
            }
            return (Status_t)phhalHw_Pn518_Cmd_WriteE2Multiple(m_pDataParams, (ushort)wAddress, pData, pDataLength);
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_LoadReg
        public Status_t Cmd_LoadReg(int wEEAddress, byte bRegAddress, byte bNumBytes)
        {
            return (Status_t)phhalHw_Pn518_Cmd_LoadReg(m_pDataParams, (ushort)wEEAddress, bRegAddress, bNumBytes);
        }
        #endregion
        #region PN5180 API for phHal Pn518 InstrLoadRfConfiguration
        public Status_t Instr_LoadRfConfiguration(byte bTxProtocol, byte bRxProtocol)
        {
            return (Status_t)phhalHw_Pn518_Instr_LoadRfConfiguration(m_pDataParams, bTxProtocol, bRxProtocol);
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_LoadKeyE2
        /// <summary>
        /// Loads a reader key from keystore into the reader for memory based authentication
        /// </summary>
        /// <param name="bKeyNo">key index to be loaded.</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of insufficient
        ///                              resources.
        ///  #NXPRDLIB_STATUS_UNSUPPORTED_COMMAND -      The command is not supported by hardware
        ///</returns>
        public Status_t Cmd_LoadKeyE2(byte bKeyNo)
        {
            return (Status_t)phhalHw_Pn518_Cmd_LoadKeyE2(m_pDataParams, bKeyNo);                   
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_StoreKeyE2
        public Status_t Cmd_StoreKeyE2(byte bKeyNo, byte[] pKeys)
        {
            // A null key array is passed with a key count of 0.
            byte bNumberOfKeys = 0;
            if (pKeys != null)
            {
                // Keys are 6 bytes each, so the array length must be a multiple of 6; for example
                // 12 bytes are 2 keys and 13 bytes are rejected before any native call.
                if (pKeys.Length % 6 != 0)
                {
                    return new Status_t(Error_CompCode.NFCSTATUS_INVALID_PARAMETER, Error_Param.INVALID_PARAMETER);
                }
                bNumberOfKeys = (byte)(pKeys.Length / 6);
            }
            return (Status_t)phhalHw_Pn518_Cmd_StoreKeyE2(m_pDataParams, bKeyNo, pKeys, bNumberOfKeys);
        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_SoftReset
        public Status_t Cmd_SoftReset()
        {
            return (Status_t)phhalHw_Pn518_Cmd_SoftReset(m_pDataParams);

        }
        #endregion
        #region PN5180 API for phHal Pn518 Cmd_AckReq
        public Status_t Cmd_AckReq(out byte[] pRxBuffer)
        {
            Status_t status;
            ushort pRxLen=0;
            // The native layer writes into this 15-byte array, and the array is then trimmed to
            // the length it reports.
            pRxBuffer = new byte[15];
            status = (Status_t)phhalHw_Pn518_Cmd_AckReq(m_pDataParams, pRxBuffer, ref pRxLen);
            // A reported length of 0 leaves an empty array, not null.
            Array.Resize<byte>(ref pRxBuffer, pRxLen);
            return status;
        }
        #endregion
        #region PN5180 API for phHal Pn518 settings

       #endregion
        #region PN5180 API for phHal Pn518 RfOn
        /// <summary>
        /// Switches on RF field
        /// </summary>
        /// <param name="bRfOnConfiguration">Selects the RF On configuration</param>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of insufficient
        ///                              resources.
        ///  #NXPRDLIB_STATUS_UNSUPPORTED_COMMAND -      The command is not supported by hardware
        ///</returns>
        /// <seealso cref="BraviNor.Hal.Hal3rdGen"/>
        public Status_t RfON(byte bRfOnConfiguration)
        {
            Status_t status = (Status_t)phhalHw_Pn5180_Instr_RfOn(m_pDataParams, bRfOnConfiguration);
            return status;
        }
        #endregion
        #region PN5180 API for phHal Pn518 RfOFF
        /// <summary>
        /// Switches off RF field
        /// </summary>
        /// <returns>
        ///  #NXPRDLIB_STATUS_SUCCESS -                  Operation successful
        ///  #NXPRDLIB_STATUS_INVALID_PARAMETER -        One or more of the supplied parameters could
        ///                              not be properly interpreted.
        ///  #NXPRDLIB_STATUS_INSUFFICIENT_RESOURCES -   The operation failed because of insufficient
        ///                              resources.
        ///  #NXPRDLIB_STATUS_UNSUPPORTED_COMMAND -      The command is not supported by hardware
        ///</returns>
        /// <seealso cref="BraviNor.Hal.Hal3rdGen"/>
        public Status_t RfOFF()
        {
            Status_t status = (Status_t)phhalHw_Pn5180_Instr_RfOff(m_pDataParams);
            return status;
        }
        #endregion
        #endregion
        #region PN5180 Datastructures
        /// <summary>
        /// The layout is packed to 1 so its four bytes match the native struct with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LoadRegConfig_t
        {
            public byte EEAddressMsb;
            public byte EEAddressLsb;
            public byte bRegAddress;
            public byte bNumBytes;

        }


        /// <summary>
        /// The field order, types and Pack = 1 must match the native params struct exactly, because
        /// Init passes Marshal.SizeOf of this type as the structure size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public byte bBalConnectionType;
            public byte bRfca;
            public IntPtr pBalDataParams;
            public IntPtr pKeyStoreDataParams;
            public IntPtr pTxBuffer;
            public UInt16 wTxBufSize;
            public UInt16 wTxBufLen;
            public IntPtr pRxBuffer;
            public UInt16 wRxBufSize;
            public UInt16 wRxBufLen;
            public UInt16 wTxBufStartPos;
            public UInt16 wRxBufStartPos;
            public UInt32 dwTimingUs;
            public UInt32 dwTxWaitMs;
            public UInt16 wTimingMode;
            public UInt16 wFdtPc;
            public UInt16 wFieldOffTime;
            public UInt16 wFieldRecoveryTime;
            public UInt16 wAdditionalInfo;
            public UInt16 wTargetMode;
            public UInt16 wWakeupCounterInMs;
            public UInt16 wLpcdReference;
            public byte bLpcdMode;
            public byte bSymbolStart;
            public byte bSymbolEnd;
            public byte bRfResetAfterTo;
            public byte bActicveMode;
            public byte bJewelActivated;
            public byte bNfcipMode;
            public byte bCardType;
            public byte bTimeoutUnit;
            public byte bRxMultiple;
            public byte bSkipSend;
            public byte bTransmited;
            public byte bMfCryptoEnabled;
            public byte bCardMode;
            public byte bOpeMode;
            public byte bEmdFlag;
            public CfgShadowData wCfgShadow;
            public InstrBufferData pInstrBuffer;
         
            /// <summary>
            /// This is a fixed 32-byte inline block; only its size matters to the layout, and the
            /// single field marks its start.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            [System.Runtime.CompilerServices.UnsafeValueType()]
            public struct CfgShadowData
            {
                public UInt16 FixedElementField;
            }
            /// <summary>
            /// This is a fixed 262-byte inline buffer; like the shadow block, it keeps the struct
            /// size and later offsets aligned with the native side.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 262)]
            [System.Runtime.CompilerServices.UnsafeValueType()]
            public struct InstrBufferData
            {
                public byte FixedElementField;
            }

        }

        /////////////////////////////////////////////////////////////////////
        // PN5180 Register addresses 
        /////////////////////////////////////////////////////////////////////

        /** Presentation Layer register: SYSTEM_CONFIG_REG(0x10) default value */
        public struct RegDefaultValues {
            public const UInt32 SYSTEM_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: IRQ_ENABLE_REG(0x12) default value */
            public const UInt32 IRQ_ENABLLE_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: IRQ_STATUS_REG(0x71) default value */
            public const uint IRQ_STATUS_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: IRQ_CLEAR_REG(0x13) default value  */
            public const uint IRQ_SET_CLEAR_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TRANSCEIVE_CONTROL_REG(0x20) default value  */
            public const uint TRANSCEIVER_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: PADCONFIG_REG(0x40) default value */
            public const uint PADCONFIG_REG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: PADIN_REG(0x50) default value */
            public const uint PADIN_REG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: PADOUT_REG(0x51) default value */
            public const uint PADOUT_REG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER0_STATUS_REG(0x83) default value */
            public const uint TIMER0_STATUS_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER1_STATUS_REG(0x93) default value */
            public const uint TIMER1_STATUS_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER2_STATUS_REG(0xA3) default value */
            public const uint TIMER2_STATUS_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER0_RELOAD_REG(0x80) default value */
            public const uint TIMER0_RELOAD_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER1_RELOAD_REG(0x90) default value */
            public const uint TIMER1_RELOAD_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER2_RELOAD_REG(0xA0) default value */
            public const uint TIMER2_RELOAD_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TIMER0_CONFIG_REG(0x81) default value */
            public const uint TIMER0_CONFIG_DEFAULT_VAL= 0x00000000;
            /** Presentation Layer register: TIMER1_CONFIG_REG(0x91) default value */
            public const uint TIMER1_CONFIG_DEFAULT_VAL= 0x00000000;
            /** Presentation Layer register: TIMER2_CONFIG_REG(0xA1) default value */
            public const uint TIMER2_CONFIG_DEFAULT_VAL= 0x00000000;
            /** Presentation Layer register: RX_WAIT_CONFIG_REG(0x22) default value */
            public const uint RX_WAIT_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: CRC_RX_CONFIG_REG(0x23) default value */
            public const uint CRC_RX_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: RX_STATUS_REG(0x24) default value */
            public const uint RX_STATUS_DEFAULT_VAL_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TX_UNDERSHOOT_CONFIG_REG(0x26) default value */
            public const uint TX_UNDERSHOOT_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TX_OVERSHOOT_CONFIG_REG(0x27) default value */
            public const uint TX_OVERSHOOT_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TX_DATA_MOD_REG(0x28) default value */
            public const uint TX_DATA_MOD_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TX_WAIT_CONFIG_REG(0x29) default value */
            public const uint TX_WAIT_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: TX_CONFIG_REG(0x2A) default value */
            public const uint TX_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: CRC_TX_CONFIG_REG(0x2B) default value */
            public const uint CRC_TX_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: SIGPRO_CONFIG_REG(0x2C) default value */
            public const uint SIGPRO_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: SIGPRO_CM_CONFIG_REG(0x2D) default value */
            public const uint SIGPRO_CM_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: SIGPRO_RM_CONFIG_REG(0x2E) default value */
            public const uint SIGPRO_RM_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer register: RF_STATUS_REG(0x3C) default value */
            public const uint RF_STATUS_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer Register: AGC_CONFIG_REG(0x42) default value */
            public const uint AGC_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presentation Layer Register: AGC_VALUE_REG(0x43) default value  */
            public const uint AGC_VALUE_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ANA_RF_CONTROL_TX_REG(0x58) default value */
            public const uint ANA_RF_CONTROL_TX_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ANA_RF_CONTROL_TX_CLK_REG(0x59) default value */
            public const uint ANA_RF_CONTROL_TX_CLK_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ANA_RF_CONTROL_RX_REG(0x5A) default value  */
            public const uint ANA_RF_CONTROL_RX_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: LD_CONTROL_REG(0x5B) default value */
            public const uint LD_CONTROL_DEFAULT_VAL = 0x00000000;

            //RFU Register values
            /** Presampation Layer Register: System_status_Reg Address(0x70) default value */
            public const uint SYSTEM_STATUS_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: tempcontrol default value */
            public const uint TEMP_CONTROL_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: agс_ref_config default value */
            public const uint AGC_REF_CONFIG_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: txocp_control default value */
            public const uint TXOCP_CONTROL_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: emd_control default value */
            public const uint EMD_CONTROL_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ana_pbf_control default value */
            public const uint ANA_PBF_CONTROL_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: transceive_control_rfu_reg default value */
            public const uint TRANSCEIVER_CONFIG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: agc_config0_rfu default value */
            public const uint AGC_CONFIG0_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: agc_config1_rfu default value */
            public const uint AGC_CONFIG1_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ana_clk_man_ext default value */
            public const uint ANA_CLK_MAN_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ana_pbf_control_ext default value */
            public const uint ANA_PBF_CONTROL_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: Ana_rx_rfu default value */
            public const uint ANA_RX_RFU_DEFAULT_VAL = 0x00000000;

            /** Presampation Layer Register: ana_rx_power_control_rfu default value */
            public const uint ANA_RX_POWER_CONTROL_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ana_tx_amplitude_ext default value */
            public const uint ANA_TX_AMPLITUDE_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ana_tx_control_rfu default value */
            public const uint ANA_TX_CONTROL_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: clock_control_ext default value */
            public const uint CLOCK_CONTROL_EXT_DEFAULT_VAL = 0x00000000; 
            /** Presampation Layer Register: tc_dpll_rfu default value */
            public const uint DPLL_CONTROL_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: dpll_gear_ext default value */
            public const uint DPLL_GEAR_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: dpll_init_rfu default value */
            public const uint DPLL_INIT_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: dpll_init_freq_rfu default value */
            public const uint DPLL_INIT_FREQ_RFU_DEFAULT_VAL = 0x00000000;

            /** Presampation Layer Register: irq_enable_ext default value */
            public const uint IRQ_ENABLE_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: irq_status_ext default value */
            public const uint IRQ_STATUS_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: irq_set_clear_ext default value */
            public const uint IRQ_SET_CLEAR_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: misc_control_rfu default value */
            public const uint MISC_CONTROL_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: pad_config_rfu default value */
            public const uint PAD_CONFIG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: ANA_TX_AGC_rfu default value */
            public const uint ANA_AGC_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: RF_status_ext default value */
            public const uint RF_STATUS_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_control_rfu default value */
            public const uint TX_CONTROL_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: SIGPRO_CM_config_rfu default value */
            public const uint SIGPRO_CM_CONFIG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: SIGPRO_CM_config2_rfu default value */
            public const uint SIGPRO_CM_CONFIG2_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: SIGPRO_RM_config_rfu default value */
            public const uint SIGPRO_RM_CONFIG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: RXconfig_reg_rfu default value */
            public const uint RX_CONFIG_REG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: tx_wait_ext default value */
            public const uint TX_WATERLEVEL_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: rx_waterlevel_ext default value */
            public const uint RX_WATERLEVEL_EXT_DEFAULT_VAL = 0x00000000;

            /** Presampation Layer Register: RF_control_ext default value */
            public const uint RF_CONTROL_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_data_mod_rfu default value_VAL */
            public const uint TX_DATA_MOD_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_frame_config_rfu default value */
            public const uint TX_FRAME_CONFIG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: tx_symbol_config_rfu default value */
            public const uint TX_SYMBOL_CONFIG_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_symbol_0_def_rfu default value */
            public const uint TX_SYMBOL0_DEF_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_symbol_1_def_rfu default value */
            public const uint TX_SYMBOL1_DEF_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_symbol_23_def_rfu default value */
            public const uint TX_SYMBOL23_DEF_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_symbol_01_mod_rfu default value */
            public const uint TX_SYMBOL01_MOD_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: TX_symbol_23_mod_rfu default value */
            public const uint TX_SYMBOL23_MOD_RFU_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: CLIF_TBVALUE_REG_EXT default value */
            public const uint CLIF_TBVALUE_REG_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: CLIF_DACCONTROL_REG_EXT default value */
            public const uint CLIF_DACCONTROL_REG_EXT_DEFAULT_VAL = 0x00000000;
            /** Presampation Layer Register: Dclif_tbcontrol_rfu default value */
            public const uint CLIF_TBCONTROL_REG_EXT_DEFAULT_VAL = 0x00000000;

        }
       #endregion
    }
}
