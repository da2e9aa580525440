using System;
using System.Linq;
using System.Runtime.InteropServices;
using BraviNor;
using BraviNor.Bal;

namespace BraviNor.Hal
{
    /// <summary>
    /// Hardware Abstraction (Mp300) Layer Class.
    /// </summary>
    public class Mp300 : Generic
    {
        /// <summary>
        /// Additional MP300 specific configuration options.
        /// </summary>
        public enum Config : int
        {
            /// <summary>
            /// These values are passed as the configuration identifier. They start at 0xE000, apart
            /// from the ids that the generic HAL configuration enum already defines.
            /// </summary>
            FIELDSTRENGTH = 0xe000,
            CARRIER_FREQUENCY_SHIFT = 0xE001,
            RX_CHANNEL = 0xE002,
            RELAY = 0xE003,
            FIELD_RISE_TIME = 0xE004,
            FALL_TIME = 0xE005,
            RISE_TIME = 0xE006,
            PAUSE_WIDTH = 0xE007,
            COUPLER_NUMBER = 0xE008,
            RX_GAIN = 0xe009,
            TYPE_B_SOF_LOW_CYCLES = 0xE00a,
            TYPE_B_SOF_HIGH_CYCLES = 0xE00b,
            TYPE_B_EGT_CYCLES = 0xE00c,
            TYPE_B_EOF_CYCLES = 0xE00d
        }

        /// <summary>
        /// LogicalPCS/MP300
        /// </summary>
        /// <remarks>
        /// This structure must stay identical to the C level structure: phhalHw_Mp300_Sw_DataParams_t see file phhalHw_Mp300_Sw.h
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;    /* Layer ID for this component, NEVER MODIFY! */
            public IntPtr pBalDataParams;  /* Pointer to the BalControl layer */
            public IntPtr pTxBuffer;
            public UInt16 wTxBufSize;
            public UInt16 wTxBufLen;
            public IntPtr pRxBuffer;
            public UInt16 wRxBufSize;
            public UInt16 wRxBufLen;
            public UInt16 wRxBufStartPos;
            public UInt16 wTxBufStartPos;
            public Byte bCardType; /*<! Contains the selected card type*/
            /// <summary>
            /// Fixed storage of 15 ushorts (30 bytes), matching SHADOW_COUNT, so later fields keep
            /// their native offsets.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 15 * 2)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct ShadowConfigBlock {
                public UInt16 FixedElementField;
            }
            public ShadowConfigBlock wCfgShadow; /*<! Shadow buffer to hold the lower and upper byte values of the config register values*/

            /** \name Communication Time Measurement                          */
            /*\{*/
            public UInt16 wTimingMode;           /*!< Configured timing mode for hardware. */
            public Byte bTimeoutUnit;            /*!< Selected Timeout Unit */
            public UInt32 dwTimingCycles;        /*!< Set timeout value in carrier cycles.*/
            public UInt32 dwCommunicationTimePCDtoPICCCyclesAll;  /*!< Overall communication time from PCD to PICC, measured in carrier cycles (1/fc). */
            public UInt32 dwCommunicationTimePICCtoPCDCyclesAll;  /*!< Overall communication time from PICC to PCD, measured in carrier cycles (1/fc). */
            public UInt32 dwCommunicationTimePCDtoPICCCyclesCurrent; /*!< Communication time for last transmission from PCD to PICC, measured in carrier cycles (1/fc). */
            public UInt32 dwCommunicationTimePICCtoPCDCyclesCurrent; /*!< Communication time for last transmission from PICC to PCD, measured in carrier cycles (1/fc). */
            /*\}*/

            public UInt16 wAdditionalInfo;       /*!< Additional Info used by specific command. */
            public UInt16 wFieldOffTime;         /*!< Time from Field OFF on MFRC to ADC conversion start. (usec) */
            public UInt16 wFieldRecoveryTime;    /*!< Time from MFRC initialisation to ADC conversion start. (usec) */
            public Byte bSymbolStart;             /*!< Start bit of the 3-bit values. */
            public Byte bSymbolEnd;               /*!< Stop bit of the 3-bit values. */
            public Byte bCurrentFieldStrength;    /*!< Current field strength. Needed for buffer calculations. */
            public Byte bRfResetAfterTo;          /*!< Resetting, enabling/disabling RF-Field after timeout was received.*/
            /// <summary>
            /// These are private but still take part in the sequential layout, so they must not be
            /// removed or reordered.
            /// </summary>
            private IntPtr pIntBuffer;          /*!< Internal buffer for storing the responses */
            private UInt16 wIntBufferSize;        /*!< Length of the internal buffer*/
            private UInt16 wIntBufferLen;         /*!< Length of the internal buffer*/
            public UInt16 wIntBufferReadPos;      /*!< Current Read position in the internal buffer. */
            /// <summary>
            /// int keeps the native 32-bit width.
            /// </summary>
            public int dwCarrierFrequency;      /*!< Carrier frequency value. */
            public byte bRxGain;                  /*!< The Rx-Gain value in dB. */
            public byte bRXChannel;               /*!< Channel to be used, RF or CD */
            public byte bCouplerNumber;           /*!< Chosen coupler */
            public UInt16 wFieldRiseTime;         /*!< Time from Field ON on MFRC to ADC conversion start. */
            public byte bRelay;                   /*!< Relay on or off */
            public UInt16 wFallTime;              /*!< Edge Type B fall time for further measurement */
            public UInt16 wRiseTime;              /*!< Edge Type B rise time for further measurement */
            public UInt16 wPauseWidth;            /*!< Pause width, equals typeB PA + PB */
            /// <summary>
            /// Fixed storage of 14 ushorts (28 bytes), so the struct size matches the native one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 14 * 2)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct TypeBTimingBlock
            {
                public UInt16 FixedElementField;
            }
            public TypeBTimingBlock wTypeBTimingParameter;    /*! Type B timing parameter: 0: SOF low count, 1: SOF high count, 2: EGT, 3: EOF High count */
            /// <summary>
            /// Last field; Marshal.SizeOf of this struct is sent to native init as the expected
            /// size.
            /// </summary>
            public UInt16 wCouplerResourceId;     /*!< Coupler type ID used in Dynamic Speed Settings */
        };
        
        /// <summary>
        /// The default timeout (milliseconds) is 5ms.
        /// </summary>
        public const int DEFAULT_TIMEOUT_MS = 5;
        /// <summary>
        /// LPCD Shadow Count, 15 Registers.
        /// </summary>
        const int SHADOW_COUNT = 15;

        /// <summary>
        /// Reserved Buffer Length
        /// </summary>
        const int RESERVED_BUFFER_LEN = 32;
        /// <summary>
        /// Reserved CRC Length
        /// </summary>
        const int RESERVED_BUFFER_CRC_LEN = 2;

        /// <summary>
        /// Byte buffer to provide a pinned memory container between C# and c.
        /// </summary>
        private byte[] m_bTxBuffer;
        /// <summary>
        /// Pinned address location for the m_bTxBuffer value on garbage collection.
        /// </summary>
        private GCHandle m_pTxBuffer;
        /// <summary>
        /// Byte buffer to provide a pinned memory container between C# and c.
        /// </summary>
        private byte[] m_bRxBuffer;
        /// <summary>
        /// Pinned address location for the m_bRxBuffer value on garbage collection.
        /// </summary>
        private GCHandle m_pRxBuffer;
        /// <summary>
        /// Byte buffer to provide a pinned memory container between C# and c.
        /// </summary>
        private byte[] m_bIntBuffer;
        /// <summary>
        /// Pinned address location for the m_bintBuffer value on garbage collection.
        /// </summary>
        private GCHandle m_pIntBuffer;

        /// <summary>
        /// Structure to hold the members of the c level structure "DataParams".
        /// </summary>
        private DataParams_t[] m_DataParamsInt;
        /// <summary>
        /// Modify the DataParams used in the dll library wrapper object.
        /// </summary>
        public DataParams_t DataParams
        {
            set { m_DataParamsInt[0] = value; }
            get { return m_DataParamsInt[0]; }
        }

        /// <summary>
        /// Import the 'phhalHw_Mp300_Init' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phhalHw_Mp300_Init(
            ref DataParams_t pDataParams,
            ushort wSizeOfDataParams,
            IntPtr pBalDataParams,
            IntPtr pTxBuffer,
            ushort wTxBufSize,
            IntPtr pRxBuffer,
            ushort wRxBufSize,
            IntPtr pInternalBuffer,
            ushort wInternalBufferLen);

        /// <summary>
        /// Initializes the HAL with respect to the communication with the MP300, and measurement of various timing parameters.
        /// </summary>
        /// <param name="pBal">Pointer to Balconnection.</param>
        /// <param name="wTxBufferSize">Transmit buffer size. To overcome fragmentation during transmit.</param>
        /// <param name="wRxBufferSize">Receive buffer size. Receive buffer should be atleast twice or equal to transmit buffer size.</param>
        public Status_t Init(
            BraviNor.Bal.Generic pBal,
            int wTxBufferSize,
            int wRxBufferSize)
        {
            int wIntBufferSize = 0;
            // Internal buffer is twice the larger of the two buffers plus RESERVED_BUFFER_LEN,
            // capped at the ushort maximum. For example, tx 256 and rx 512 give 2*512+32 = 1056.
            if (2 * (Math.Max(wTxBufferSize, wRxBufferSize)) + RESERVED_BUFFER_LEN > 65535)
                wIntBufferSize = 65535;
            else
                wIntBufferSize = (2 * (Math.Max(wTxBufferSize, wRxBufferSize)) + RESERVED_BUFFER_LEN);
            // Receive buffer gets 2 extra bytes, capped at 65535; 512 becomes 514. The internal
            // size above is computed before this increase.
            if ((wRxBufferSize + 2) > 65535)
                wRxBufferSize = 65535;
            else
                wRxBufferSize += 2;

            // Frees earlier pins so that calling Init again does not leak pinned handles or leave
            // old arrays pinned.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
            if (m_pIntBuffer.IsAllocated)
                m_pIntBuffer.Free();

            // The transmit buffer uses the size as given; only the receive buffer got the extra 2
            // bytes.
            m_bTxBuffer = new byte[wTxBufferSize];
            m_bRxBuffer = new byte[wRxBufferSize];
            m_bIntBuffer = new byte[wIntBufferSize];
            m_pTxBuffer= GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);
            m_pIntBuffer = GCHandle.Alloc(m_bIntBuffer, GCHandleType.Pinned);

            // Native code keeps these addresses, so the arrays stay pinned until the next Init or
            // the finalizer.
            Status_t status = (Status_t)phhalHw_Mp300_Init(
                ref m_DataParamsInt[0],
                (ushort)Marshal.SizeOf(typeof(DataParams_t)),
                pBal.m_pDataParams,
                m_pTxBuffer.AddrOfPinnedObject(),
                (ushort)wTxBufferSize,
                m_pRxBuffer.AddrOfPinnedObject(),
                (ushort)wRxBufferSize,
                m_pIntBuffer.AddrOfPinnedObject(),
                (ushort)wIntBufferSize);

            return status;
        }

        /// <summary>
        /// Initializes the HAL with respect to the communication with the MP300, and measurement of various timing parameters.
        /// </summary>
        /// <param name="wDataParamSize">Size of the Hal data params.</param>
        /// <param name="pBal">Pointer to Balconnection.</param>
        /// <param name="wTxBufferSize">Transmit buffer size. To overcome fragmentation during transmit.</param>
        /// <param name="wRxBufferSize">Receive buffer size. Receive buffer should be atleast twice or equal to transmit buffer size.</param>
        public Status_t Init(
            int wDataParamSize,
            BraviNor.Bal.Generic pBal,
            int wTxBufferSize,
            int wRxBufferSize)
        {
            // Same sizing as the first Init: for example, tx 256 and rx 512 give an internal
            // buffer of 1056 and a receive buffer of 514.
            int wIntBufferSize = 0;
            if (2 * (Math.Max(wTxBufferSize, wRxBufferSize)) + RESERVED_BUFFER_LEN > 65535)
                wIntBufferSize = 65535;
            else
                wIntBufferSize = (2 * (Math.Max(wTxBufferSize, wRxBufferSize)) + RESERVED_BUFFER_LEN);
            if ((wRxBufferSize + 2) > 65535)
                wRxBufferSize = 65535;
            else
                wRxBufferSize += 2;

            // Allocated here but pinned only in the eight-argument Init, which also frees any
            // older pins.
            m_bTxBuffer = new byte[wTxBufferSize];
            m_bRxBuffer = new byte[wRxBufferSize];
            m_bIntBuffer = new byte[wIntBufferSize];
            
            // The adjusted receive size and the computed internal size are passed on, so the sizes
            // the native side sees match the arrays.
            return Init(
                wDataParamSize,
                pBal,
                wTxBufferSize, 
                m_bTxBuffer, 
                wRxBufferSize, 
                m_bRxBuffer, 
                wIntBufferSize, 
                m_bIntBuffer);
        }

        /// <summary>
        /// Initializes the HAL with respect to the communication with the MP300, and measurement of various timing parameters.
        /// </summary>
        /// <param name="wDataParamSize">Size of the Hal data params.</param>
        /// <param name="pBal">Pointer to Balconnection.</param>
        /// <param name="wTxBufferSize">Transmit buffer size. To overcome fragmentation during transmit.</param>
        /// <param name="bTxBuffer">A pre-allocated container to hold the transmit byte data.</param>
        /// <param name="wRxBufferSize">Receive buffer size. Receive buffer should be atleast twice or equal to transmit buffer size.</param>
        /// <param name="bRxBuffer">A pre-allocated container to hold the receive byte data.</param>
        public Status_t Init(
            int wDataParamSize,
            BraviNor.Bal.Generic pBal,
            int wTxBufferSize, 
            byte[] bTxBuffer,
            int wRxBufferSize,
            byte[] bRxBuffer)
        {
            int wIntBufferSize = 0;
            // Unlike the overloads above, this one does not add 2 to the receive size; the
            // caller's arrays are used at the sizes given.
            if (2 * Math.Max(wTxBufferSize, wRxBufferSize) + RESERVED_BUFFER_LEN > 65535)
                wIntBufferSize = 65535;
            else
                wIntBufferSize = 2 * Math.Max(wTxBufferSize, wRxBufferSize) + RESERVED_BUFFER_LEN;

            // Only the internal buffer is owned here; the transmit and receive arrays belong to
            // the caller.
            m_bIntBuffer = new byte[wIntBufferSize];

            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
            if (m_pIntBuffer.IsAllocated)
                m_pIntBuffer.Free();

            // Pins the caller's arrays. They stay in use by native code until the next Init or the
            // finalizer.
            m_pTxBuffer = GCHandle.Alloc(bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(bRxBuffer, GCHandleType.Pinned);
            m_pIntBuffer = GCHandle.Alloc(m_bIntBuffer, GCHandleType.Pinned);

            // The sizes should not exceed the arrays' lengths, since native code writes through
            // the pinned addresses.
            Status_t status = (Status_t)phhalHw_Mp300_Init(
                ref m_DataParamsInt[0],
                (ushort)wDataParamSize,
                pBal.m_pDataParams,
                m_pTxBuffer.AddrOfPinnedObject(),
                (ushort)wTxBufferSize,
                m_pRxBuffer.AddrOfPinnedObject(),
                (ushort)wRxBufferSize,
                m_pIntBuffer.AddrOfPinnedObject(),
                (ushort)wIntBufferSize);

            return status;
        }

        /// <summary>
        /// Initializes the HAL with respect to the communication with the MP300, and measurement of various timing parameters.
        /// </summary>
        /// <param name="wDataParamSize">Size of the Hal data params.</param>
        /// <param name="pBal">Pointer to Balconnection.</param>
        /// <param name="wTxBufferSize">Transmit buffer size. To overcome fragmentation during transmit.</param>
        /// <param name="bTxBuffer">A pre-allocated container to hold the transmit byte data.</param>
        /// <param name="wRxBufferSize">Receive buffer size. Receive buffer should be atleast twice or equal to transmit buffer size.</param>
        /// <param name="bRxBuffer">A pre-allocated container to hold the receive byte data.</param>
        /// <param name="wIntBufferSize">Internal buffer size.</param>
        /// <param name="bIntBuffer">A pre-allocated container to hold the intermediate byte data for the chaining process.</param>
        public Status_t Init(
            int wDataParamSize,
            BraviNor.Bal.Generic pBal,
            int wTxBufferSize,
            byte[] bTxBuffer,
            int wRxBufferSize,
            byte[] bRxBuffer,
            int wIntBufferSize,
            byte[] bIntBuffer)
        {
            // Releases the old pins before repinning, so repeated Init calls do not pile up
            // handles.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
            if (m_pIntBuffer.IsAllocated)
                m_pIntBuffer.Free();

            // All three arrays come from the caller and are pinned as they are; none of them is
            // allocated here.
            m_pTxBuffer = GCHandle.Alloc(bTxBuffer, GCHandleType.Pinned);
            m_pRxBuffer = GCHandle.Alloc(bRxBuffer, GCHandleType.Pinned);
            m_pIntBuffer = GCHandle.Alloc(bIntBuffer, GCHandleType.Pinned);

            // Sizes are cast to ushort, so values above 65535 keep only their low 16 bits.
            Status_t status = (Status_t)phhalHw_Mp300_Init(
                ref m_DataParamsInt[0],
                (ushort)wDataParamSize,
                pBal.m_pDataParams,
                m_pTxBuffer.AddrOfPinnedObject(),
                (ushort)wTxBufferSize,
                m_pRxBuffer.AddrOfPinnedObject(),
                (ushort)wRxBufferSize,
                m_pIntBuffer.AddrOfPinnedObject(),
                (ushort)wIntBufferSize);

            return status;
        }

        /// <summary>
        /// Defines the triggers
        /// further developments are simple, rising edge is used all the time
        /// the definition of the port which should be used can be chosen
        /// </summary>
        public enum TriggerPort: byte
        {
           /// <summary>
           /// Cast to byte and passed as the trigger port number.
           /// </summary>
           TRIG_PORT_1 = 0x01,
           TRIG_PORT_2 = 0x02
        }
        /// <summary>
        /// Defines the trigger modes.
        /// </summary>
        public enum TriggerMode: int
        {
            /// <summary>
            /// Passed to native as the trigger configuration.
            /// </summary>
            TRIG_FORCE = 1,
            TRIG_TX_ON = 2,
            TRIG_TX_OUT = 3,
            TRIG_RX_ON = 6,
            TRIG_DELAY_AFTER_TX = 7,
            TRIG_CARRIER = 8
        }
        /// <summary>
        /// Import the 'phhalHw_Mp300_Cmd_TriggerOut' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phhalHw_Mp300_Cmd_TriggerOut(
            IntPtr pDataParams,
            byte bTriggerPort,
            uint dwConfig,
            uint dwValue);
        /// <summary>
        /// sets the configuration of the HV-Wrapper
        /// </summary>
        /// <remarks>
        /// INFOS USED:
        /// chosen TriggerMode
        /// value which is needed for forced trigger (in us)
        /// value which is needed for delay after transmission
        /// if external RX is enabled trigger on start rx is not possible
        /// </remarks>
        /// <param name="bTriggerPort">
        /// TriggerPort
        /// </param>
        /// <param name="dwConfig">
        /// TriggerMode
        /// </param>
        /// <param name="dwValue">
        /// Value for the chosen trigger mode.
        /// </param>
        public Status_t Cmd_TriggerOut(
            TriggerPort bTriggerPort,
            TriggerMode dwConfig,
            uint dwValue)
        {
            // The enums are widened or narrowed to the native parameter types; dwValue is passed
            // unchanged.
            Status_t status = (Status_t)phhalHw_Mp300_Cmd_TriggerOut(
                m_pDataParams,
                (byte)bTriggerPort,
                (uint)dwConfig,
                dwValue);

            return status;
        }
        /// <summary>
        /// This command sets the respective channel for communication.
        /// </summary>
        /// <remarks>
        /// INFOS USED:
        /// value applies CD normal (1) or external RF connection (2) - external RF CD is not supported
        /// </remarks>
        public enum RxChannel : byte
        {
            /// <summary>
            /// These byte values are what the native side receives for the channel setting.
            /// </summary>
            RXCHANNEL_NORMAL = 0x01, /*!< Normal RX Channel. */
            RXCHANNEL_EXTERNAL = 0x02 /*!< External RX Channel. */
        }
        /// <summary>
        /// for details see ecoReXX user manual
        /// </summary>
        public enum Error: byte
        {
            MP300 = 0x80
        }
        /// <summary>
        /// for ON|OFF-Command
        /// </summary>
        public enum Relay: byte
        {
            OFF = 0,
            ON = 1
        }

        /// <summary>
        /// Activate will adjust the channel this way that the lower amplitude of the two channels will be used.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phhalHw_Mp300_Cmd_AdjustRXChannel(
            IntPtr pDataParams);

        /// <summary>
        /// Activate will adjust the channel this way that the lower amplitude of the two channels will be used.
        /// </summary>
        public Status_t Cmd_AdjustRXChannel()
        {
            // Acts on the instrument through the HAL state set up by Init.
            Status_t status = (Status_t)phhalHw_Mp300_Cmd_AdjustRXChannel(m_pDataParams);
            return status;
        }

        /// <summary>
        /// Construct a new Hal (Mp300) Object.
        /// </summary>
        public Mp300()
        {
            // Construct the member variables and pin them in memory for c# to c interoperability.
            m_DataParamsInt = new DataParams_t[1];
            // The data params must be pinned before any Init, because Init passes this element by
            // ref and later calls use its address.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destroy the Hal (Mp300) Object.
        /// </summary>
        ~Mp300()
        {
           
            // All four handles are freed here; native code must not use these buffers once the
            // object is finalized.
            if (m_pTxBuffer.IsAllocated)
                m_pTxBuffer.Free();
            if (m_pRxBuffer.IsAllocated)
                m_pRxBuffer.Free();
            if (m_pIntBuffer.IsAllocated)
                m_pIntBuffer.Free();
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
    }
}
