/*
 * Drives a native hardware component in ObsariaRdLib.dll that controls a host board's GPIOs, its
 * I/O expanders and its I2C, SPI and HSU links to a device under test. Init pins managed transmit
 * and receive buffers and passes their addresses, with the BAL context, to the native init. Every
 * later wrapper passes m_pDataParams as the component context and turns the returned UInt16 into
 * Status_t. Receive-style wrappers copy the native response into a new managed array, or return
 * null when nothing came back. UHost_HIF_Switch and UHost_GPIO_Generic read the static board
 * identifier, which all instances share, to choose selector pins and to decide whether the
 * expanders are written over I2C.
 */
using System;
using System.Runtime.InteropServices;


namespace BraviNor.Hal
{
    public class UHost : BraviNor.Hal.Generic
    {
        /// <summary>
        /// Byte-packed sequential layout so the managed struct lines up field for field with the
        /// native parameter block. The first Init sends Marshal.SizeOf of this type as the block
        /// size, so adding, removing or reordering members changes what the native side receives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            // Members                    

            public UInt16 wId;

            public IntPtr pBalDataParams;

            public Byte bSlotNumber;

            public Byte bTxLastBits;

            public IntPtr pTxBuffer;

            public UInt16 wTxBufSize;

            public UInt16 wTxBufLen;

            public UInt16 wTxBufStart;

            public IntPtr pRxBuffer;

            public UInt16 wRxBufSize;

            public UInt16 wRxBufLen;

            public UInt16 wRxBufStartPos;

            public UInt16 wTxBufStartPos;

            public UInt16 wFdtPc;
        }

        /// <summary>
        /// Chooses the selector pin map in UHost_HIF_Switch and whether UHost_GPIO_Generic writes
        /// the expanders. UNKNOWN is also the starting value of the static field, and
        /// UHost_HIF_Switch refuses to run while it is set.
        /// </summary>
        public enum Board_Identifier
        {
            UNKNOWN = 0,
            PN640_EVAL_BOARD_1_0_BANGALORE = 1,
            PN640_PERF_BOARD_1_0_BANGALORE = 2,
            PN640_EVAL_BOARD_1_0_GRATKORN = 3,
            PN640_PERF_BOARD_1_1_BANGALORE = 4
        }

        public enum DUTRx_Handling
        {
            IRQ_LINE_BASED = 0x00,
            TIMER_BASED = 0x01
        }

        public enum DUT_HIF
        {
            I2C = 0x00,
            SPI = 0x01,
            HSU = 0x02,
            USB = 0x03
        }

        public enum UHost_MSMode
        {
            SLAVE = 0x00,
            MASTER = 0x01
        }

        /// <summary>
        /// Bit 1 carries the output level. UHost_GPIO_Generic extracts it with (value &amp; 0x02)
        /// &gt;&gt; 1, so OUTPUT_HIGH gives 1 while OUTPUT_LOW and INPUT both give 0 for an
        /// expander pin. UHost_HIF_Switch writes the same raw values 0x01 and 0x03 into its
        /// selector frame.
        /// </summary>
        public enum Gpio_Config
        {
            INPUT = 0x00,
            OUTPUT_LOW = 0x01,
            OUTPUT_HIGH = 0x03
        }

        public enum Gpio_Pulse
        {
            SHORT = 0x00,
            SHORT_INVERTED = 0x01,
            LONG = 0x02,
            LONG_INVERTED = 0x03
        }

        public enum HSU_DataBit
        {
            FIVE = 0x00,
            SIX = 0x01,
            SEVEN = 0x02,
            EIGHT = 0x03
        }

        public enum HSU_Parity
        {
            NONE = 0x00,
            ODD = 0x01,
            EVEN = 0x02,
            SP_1 = 0x03,
            SP_0 = 0x04
        }

        public enum HSU_StopBit
        {
            ONE = 0x00,
            TWO = 0x01
        }

        public enum I2C_Cmd
        {
            DEV_ID = 0x00,
            SOFT_RESET = 0x01
        }

        /// <summary>
        /// The high byte routes a pin in UHost_GPIO_Generic: 0x00 is a native GPIO sent as its low
        /// byte, 0x20 is the first I/O expander and 0x24 the second, and the low byte gives the bit
        /// position. For example, IO_INPUT_CLK_CTRL 0x2402 is bit 2 of the second expander, and
        /// IO_GPIO12 0x9D goes to the native GPIO call.
        /// </summary>
        public enum Pin_Num
        {
            IO_DWL = 0x15,
            IO_VEN = 0x45,
            IO_EN_ADP197_1 = 0x2000,
            IO_EN_ADP199_1 = 0x2001,
            IO_EN_ADP199_2 = 0x2002,
            IO_VBUS_MFET = 0x2003,
            IO_PVDD_MFET = 0x2004,
            IO_PVDD_M_MFET = 0x2005,
            IO_VBUS_MFET2 = 0x2006,
            IO_DVDD_TO_VDD = 0x2401,
            IO_INPUT_CLK_CTRL = 0x2402,
            IO_GPIO1 = 0x38,
            IO_GPIO2 = 0x39,
            IO_GPIO3 = 0x35,
            IO_GPIO4 = 0x36,
            IO_GPIO5 = 0x32,
            IO_GPIO6 = 0x33,
            IO_GPIO7 = 0x3C,
            IO_GPIO8 = 0x3B,
            IO_GPIO9 = 0x7A,
            IO_GPIO10 = 0x79,
            IO_GPIO11 = 0x13,
            IO_GPIO12 = 0x9D,
            IO_LAST = 0x9E
        }

        public enum TRx_Mode
        {
            HDLL = 0x00,
            HDLL_WITHOUT_CRC = 0x01,
            NATIVE = 0x02,
            NCI = 0x03,
            UHOST = 0x04
        }

        public enum TRx_Module
        {
            MODULE_0 = 0x00,
            MODULE_1 = 0x01,
            MODULE_2 = 0x02
        }

        public enum SPI_CPOL
        {
            ZERO = 0x00,
            ONE = 0x01
        }

        public enum SPI_CPHA
        {
            ZERO = 0x00,
            ONE = 0x01
        }

        /// <summary>
        /// Extra bytes that the first Init adds to each requested buffer size before clamping to
        /// UInt16.MaxValue.
        /// </summary>
        private const Int32 RESERVED_BUFFER_LEN = 8;
        private const UInt16 COMP_UHOST = 0x3000;
        private const Byte UHOST_DUMMY = 0;
        private const UInt16 SUCCESS = 0x0000;
        /// <summary>
        /// OR-ed with COMP_UHOST to form the status 0x3021 that UHost_GPIO_Generic returns for a
        /// pin it cannot route.
        /// </summary>
        private const UInt16 INVALID_PARAMETER = 0x21;

        /// <summary>
        /// High-byte value that marks a Pin_Num entry as a native GPIO rather than an expander bit.
        /// </summary>
        private const Byte UHOST_GPIO = 0x00;
        private const UInt32 Default_DataRate = 400000;
        private const UInt16 Default_TimeOut = 0x190; // 400 mS

        /// <summary>
        /// I2C addresses of the two expanders. UHost_GPIO_Generic tries these first and repeats
        /// with the matching _G address if configuration or the write fails. The values 0x20 and
        /// 0x24 also serve as the Pin_Num high bytes that route a pin to each expander.
        /// </summary>
        private const UInt16 IO_Ex1_SlaveAddr = 0x20;
        private const UInt16 IO_Ex1_SlaveAddr_G = 0x38;
        private const UInt16 IO_Ex2_SlaveAddr = 0x24;
        private const UInt16 IO_Ex2_SlaveAddr_G = 0x3C;


        /// <summary>
        /// Response of the last GPIO set issued by UHost_HIF_Switch or UHost_GPIO_Generic; each run
        /// of either method overwrites it.
        /// </summary>
        private Byte[] RxBuffer;
        /// <summary>
        /// Selector frame of (pin, level) byte pairs built by the last UHost_HIF_Switch call.
        /// </summary>
        private Byte[] TxBuffer;
        /// <summary>
        /// One output byte per expander, rebuilt from zero on every UHost_GPIO_Generic call, so
        /// only listed pins set to high carry a 1 bit.
        /// </summary>
        private Byte[] IO_Ex1_Buf;
        private Byte[] IO_Ex2_Buf;

        /// <summary>
        /// Static, so setting it through the two-argument UHost_HIF_Switch changes the board for
        /// every UHost instance. It holds UNKNOWN until it is first set.
        /// </summary>
        private static Board_Identifier m_BoardIdentifier;


        // Params
        private Byte[] m_bTxBuffer;
        /// <summary>
        /// Pin handles that keep the buffer arrays at fixed addresses. Each Init frees the previous
        /// handles before allocating new ones, and the finalizer frees whatever remains.
        /// </summary>
        private GCHandle m_pTxBuffer;
        private Byte[] m_bRxBuffer;
        private GCHandle m_pRxBuffer;
        /// <summary>
        /// One-element array so the struct sits inside a heap object that the constructor can pin.
        /// The DataParams property reads and writes element 0.
        /// </summary>
        private DataParams_t[] m_DataParamsIntUHost;

		/// <summary>
		/// Each import returns a UInt16 status that the wrappers below convert to Status_t. For
		/// imports with out IntPtr ppRxBuffer, the native side yields a pointer and a length; the
		/// wrappers copy from that pointer and never release it.
		/// </summary>
		[DllImport("ObsariaRdLib.dll")]
        protected static extern UInt16 phhalHw_UHost_Init(IntPtr pDataParams, [MarshalAs(UnmanagedType.U2)] UInt16 wSizeOfDataParams, IntPtr pBalDataParams, [MarshalAs(UnmanagedType.U1)] Byte bSlotNumber, IntPtr pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxBufSize, IntPtr pRxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wRxBufSize);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_TestOS_TransparentExchange(IntPtr pDataParams, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_TransparentExchange(IntPtr pDataParams, [MarshalAs(UnmanagedType.U2)] UInt16 wOption, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_GPIO_GetValue(IntPtr pDataParams, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_GPIO_SetValue(IntPtr pDataParams, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_GPIO_Pulse(IntPtr pDataParams, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_I2C_Config(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U1)] Byte bFunctionality, [MarshalAs(UnmanagedType.U2)] UInt16 wSlaveAddress, [MarshalAs(UnmanagedType.U4)] UInt32 dwDataRate, [MarshalAs(UnmanagedType.U1)] Byte bDutRxHandlingMode, [MarshalAs(UnmanagedType.U1)] Byte bHIF_FrameMode, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_I2C_Tx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wSlaveAddress, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_I2C_Rx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut, [MarshalAs(UnmanagedType.U2)] UInt16 wBytesToReceive, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_I2C_Tx_Rx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wSlaveAddress, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut, [MarshalAs(UnmanagedType.U2)] UInt16 wBytesToReceive, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr pPRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_SPI_Config(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U1)] Byte bFunctionality, [MarshalAs(UnmanagedType.U1)] Byte bCPOL, [MarshalAs(UnmanagedType.U1)] Byte bCPHA, [MarshalAs(UnmanagedType.U4)] UInt32 dwDataRate, [MarshalAs(UnmanagedType.U1)] Byte bDutRxHandlingMode, [MarshalAs(UnmanagedType.U1)] Byte bHIF_FrameMode, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_SPI_Tx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_SPI_Rx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut, [MarshalAs(UnmanagedType.U2)] UInt16 wBytesToReceive, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_SPI_Tx_Rx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wTimeOut, [MarshalAs(UnmanagedType.U2)] UInt16 wBytesToReceive, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_HSU_Config(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U4)] UInt32 dwDataRate, [MarshalAs(UnmanagedType.U1)] Byte bDataBits, [MarshalAs(UnmanagedType.U1)] Byte bParity, [MarshalAs(UnmanagedType.U1)] Byte bStopBits, [MarshalAs(UnmanagedType.U1)] Byte bHIF_FrameMode);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_HSU_Tx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_HSU_Rx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wBytesToReceive, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_HSU_Tx_Rx(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bModule, [MarshalAs(UnmanagedType.U2)] UInt16 wBytesToReceive, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.U2)] UInt16 wTxLength, out IntPtr ppRxBuffer, out UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_GetVersion(IntPtr pDataParams, out Byte pProductVersion, out UInt16 pMajor, out Byte pMinor, out UInt32 pPatch_Dev, IntPtr pVersionString, out UInt16 pVersionStringLen);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_Reset(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phhalHw_UHost_I2C_SpecialModes(IntPtr pDataParams, [MarshalAs(UnmanagedType.U1)] Byte bCmd, [MarshalAs(UnmanagedType.U2)] UInt16 wParameter, out IntPtr ppRxBuffer, out UInt16 pRxLength);


        /// <summary>
        /// Builds a frame of (pin, level) byte pairs for the board's PVDD, VBUS, RX and TX selector
        /// pins, plus the two expander pins where the board has them. It sets the levels for the
        /// chosen interface and writes them in one UHost_GPIO_SetValue call. For USB on boards
        /// other than the performance boards, it first drives the expander pins in
        /// pTxBuffer_GPIO_USB through UHost_GPIO_Generic and stops on any failure.
        /// </summary>
        public Status_t UHost_HIF_Switch(DUT_HIF Comm)
        {
            // Never returned as is: each path either returns a new status or replaces this value
            // before returning it.
            Status_t wStatus = new Status_t(Error_CompCode.COMPCODE_HAL, Error_Param.UNSUPPORTED_PARAMETER);
            Byte bTX_Selector, bRX_Selector, bVBUS_Selector, bPVDD_Selector, bIO_EX1_Pin, bIO_EX2_Pin;
            // Expander writes needed for USB: the three enable pins high and the four MFET pins
            // low. Traced through UHost_GPIO_Generic, every entry has high byte 0x20, so the first
            // expander receives the byte 0x07 (bits 0 to 2 set) and no native GPIO call is made.
            UInt16[] pTxBuffer_GPIO_USB = new UInt16[] 
            { 
				(UInt16) Pin_Num.IO_EN_ADP197_1, (UInt16) Gpio_Config.OUTPUT_HIGH,
				(UInt16) Pin_Num.IO_EN_ADP199_1, (UInt16) Gpio_Config.OUTPUT_HIGH,	
 				(UInt16) Pin_Num.IO_EN_ADP199_2, (UInt16) Gpio_Config.OUTPUT_HIGH, 
				(UInt16) Pin_Num.IO_VBUS_MFET, (UInt16) Gpio_Config.OUTPUT_LOW,
                (UInt16) Pin_Num.IO_PVDD_MFET, (UInt16) Gpio_Config.OUTPUT_LOW,
                (UInt16) Pin_Num.IO_PVDD_M_MFET, (UInt16) Gpio_Config.OUTPUT_LOW,
                (UInt16) Pin_Num.IO_VBUS_MFET2, (UInt16) Gpio_Config.OUTPUT_LOW
            };

            // Checked first because the pin tables below depend on the board. The error status is
            // returned before any GPIO is touched.
            if (m_BoardIdentifier.Equals(Board_Identifier.UNKNOWN)) 
            {
                Console.WriteLine("ERROR. BraviNor::Uhost Can not do anything with m_BoardIdentifier == Board_Identifier.UNKNOWN");
               return new Status_t(Error_CompCode.COMPCODE_HAL, Error_Param.USE_CONDITION);
            }

            // Configure IO_Exs
            if (m_BoardIdentifier.Equals(Board_Identifier.PN640_EVAL_BOARD_1_0_BANGALORE) ||
                m_BoardIdentifier.Equals(Board_Identifier.PN640_EVAL_BOARD_1_0_GRATKORN))
            {
                // Figure 10. Board schematics - HIF part
                bTX_Selector = 0x17;
                bRX_Selector = 0x18;
                bVBUS_Selector = 0x19;
                bPVDD_Selector = 0x1A;
                bIO_EX1_Pin = 0x3E;
                bIO_EX2_Pin = 0x3F;
            }
            // Configure IO_Exs
            else if (m_BoardIdentifier.Equals(Board_Identifier.PN640_PERF_BOARD_1_1_BANGALORE))
            {
                // Figure 8. Performance Board schematics - HIF part
                bTX_Selector = 0x17;
                // Performance board 1.1 swaps the RX and PVDD selector pins relative to the eval
                // boards and has no expander pins. Its zero bIO_EX1_Pin keeps the frame at four
                // pairs and skips every index 9 and 11 write below.
                bRX_Selector = 0x1A;
                bVBUS_Selector = 0x19;
                bPVDD_Selector = 0x18;
                bIO_EX1_Pin = 0x00;
                bIO_EX2_Pin = 0x00;


            }
            // Configure IO_Exs
            else if (m_BoardIdentifier.Equals(Board_Identifier.PN640_PERF_BOARD_1_0_BANGALORE))
            {
                // Figure 8. Performance Board schematics - HIF part
                bTX_Selector = 0x17;
                bRX_Selector = 0x1A;
                bVBUS_Selector = 0x19;
                bPVDD_Selector = 0x18;
                bIO_EX1_Pin = 0x3E;
                bIO_EX2_Pin = 0x3F;
            }
            else {
                // No board selected
                bTX_Selector = bRX_Selector = bVBUS_Selector = bPVDD_Selector = bIO_EX1_Pin = bIO_EX2_Pin = 0x00;
            }

            // Initializations
            TxBuffer = new Byte[] { bPVDD_Selector, 0x01, bVBUS_Selector, 0x01, bRX_Selector, 0x01, bTX_Selector, 0x01 };
            // Frame layout: indices 0/1 are the PVDD selector and its level, 2/3 VBUS, 4/5 RX, 6/7
            // TX, and 8/9 and 10/11 the two expander pins. 0x01 and 0x03 are the
            // Gpio_Config.OUTPUT_LOW and OUTPUT_HIGH values, so every pin starts low.
            if (bIO_EX1_Pin != 0)
            {
                TxBuffer = new Byte[] { bPVDD_Selector, 0x01, bVBUS_Selector, 0x01, bRX_Selector, 0x01, bTX_Selector, 0x01, bIO_EX1_Pin, 0x01, bIO_EX2_Pin, 0x01 };
            }
            switch (Comm)
            {
                // I2C drives only the RX selector and the second expander pin high. Indices 1, 3,
                // 7 and 9 are rewritten with the low value they already hold.
                case (DUT_HIF.I2C):
                    TxBuffer[1] = 0x01;
                    TxBuffer[3] = 0x01;
                    TxBuffer[5] = 0x03;
                    TxBuffer[7] = 0x01;
                    if (bIO_EX1_Pin != 0)
                    {
                        TxBuffer[9] = 0x01;
                        TxBuffer[11] = 0x03;
                    }
                    break;
                // SPI writes the low value into indices 5 and 9, which they already hold, so every
                // pin in the frame ends low.
                case (DUT_HIF.SPI):
                    TxBuffer[5] = 0x01;
                    if (bIO_EX1_Pin != 0)
                    {
                        TxBuffer[9] = 0x01;
                    }
                    break;
                // HSU raises the VBUS and RX selectors and, where present, both expander pins,
                // leaving PVDD and TX low.
                case (DUT_HIF.HSU):
                    TxBuffer[3] = 0x03;
                    TxBuffer[5] = 0x03;
                    if (bIO_EX1_Pin != 0)
                    {
                        TxBuffer[9] = 0x03;
                        TxBuffer[11] = 0x03;
                    }
                    break;
                // USB raises all four selectors and leaves both expander pins low in the frame.
                case (DUT_HIF.USB):
                    TxBuffer[1] = 0x03;
                    TxBuffer[3] = 0x03;
                    TxBuffer[5] = 0x03;
                    TxBuffer[7] = 0x03;

                    // The performance boards skip the expander step. Every other known board,
                    // including the Bangalore eval board through default, runs it. On the
                    // performance boards UHost_GPIO_Generic would make no I2C write anyway.
                    switch (m_BoardIdentifier)
                    {
                        case (Board_Identifier.PN640_PERF_BOARD_1_0_BANGALORE):
                        case (Board_Identifier.PN640_PERF_BOARD_1_1_BANGALORE):
                            break;
                        case (Board_Identifier.PN640_EVAL_BOARD_1_0_GRATKORN): // Same IO_Exs
                        default:
                            wStatus = UHost_GPIO_Generic(pTxBuffer_GPIO_USB);
                            if (wStatus != (Status_t)SUCCESS)
                            {
                                return wStatus;
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
            // Sends the whole frame in one call. The response lands in the RxBuffer field and only
            // the status is returned.
            wStatus = UHost_GPIO_SetValue(TxBuffer, out RxBuffer);
            return wStatus;
        }

        /// <summary>
        /// Stores the board in the static field before switching, so it stays in effect for later
        /// one-argument calls on any instance.
        /// </summary>
        public Status_t UHost_HIF_Switch(DUT_HIF Comm, Board_Identifier Board_Identifier)
        {
            m_BoardIdentifier = Board_Identifier;
            return UHost_HIF_Switch(Comm);
        }

        /// <summary>
        /// The Tx length is narrowed to 16 bits, so callers must keep the array within 65535 bytes,
        /// and a null array throws before the native call. The response is copied out of native
        /// memory into a new array. A zero pointer or zero length yields null rather than an empty
        /// array, whatever the status.
        /// </summary>
        public Status_t UHost_TestOS_TransparentExchange([MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.LPArray)] out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_TestOS_TransparentExchange(m_pDataParams, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Same copy-out pattern as UHost_TestOS_TransparentExchange, with wOption passed unchanged
        /// to the native call.
        /// </summary>
        public Status_t UHost_TransparentExchange(UInt16 wOption, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.LPArray)] out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_TransparentExchange(m_pDataParams, wOption, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Passes the caller's request bytes unchanged and returns the native response as a managed
        /// copy, or null when none came back.
        /// </summary>
        public Status_t UHost_GPIO_GetValue([MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.LPArray)] out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_GPIO_GetValue(m_pDataParams, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Takes (pin, value) byte pairs, the format that UHost_HIF_Switch and UHost_GPIO_Generic
        /// both build, and copies any response into a new array.
        /// </summary>
        public Status_t UHost_GPIO_SetValue([MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.LPArray)] out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_GPIO_SetValue(m_pDataParams, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Same copy-out pattern. The request bytes are passed through unchanged, so their layout
        /// is set entirely by the native call.
        /// </summary>
        public Status_t UHost_GPIO_Pulse([MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, [MarshalAs(UnmanagedType.LPArray)] out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_GPIO_Pulse(m_pDataParams, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Splits a list of (pin, config) UInt16 pairs by each pin's high byte. Native GPIO pins go
        /// into a byte frame for UHost_GPIO_SetValue, and expander pins become bits in a one-byte
        /// image per expander, written over I2C on the eval boards. The result is the bitwise OR of
        /// the three statuses, so it equals SUCCESS (0) only when every part succeeded or was
        /// skipped.
        /// </summary>
        public Status_t UHost_GPIO_Generic([MarshalAs(UnmanagedType.LPArray)] UInt16[] pTxBuffer)
        {
            Status_t wStatus = (Status_t)SUCCESS, wStatus_I2C1 = (Status_t)SUCCESS, wStatus_I2C2 = (Status_t)SUCCESS;

            // Sized for the case where every pair is a native GPIO, which needs one byte per input
            // element; trimmed to j afterwards.
            Byte[] tmpTxBuffer = new Byte[pTxBuffer.Length];

            IO_Ex1_Buf = new Byte[1];
            IO_Ex2_Buf = new Byte[1];

            int j = 0;
            int countIOEx1 = 0;
            int countIOEx2 = 0;

            // The input must hold whole pairs. With an odd length, reading the config element goes
            // past the end and throws IndexOutOfRangeException.
            for (int i = 0; i < pTxBuffer.Length; i++)
            {
                switch ((pTxBuffer[i] >> 8))
                {
                    case (UHOST_GPIO):
                        // Native GPIO pair: the low bytes of the pin and of the config are copied,
                        // and ++i consumes the config element.
                        tmpTxBuffer[j++] = (Byte)pTxBuffer[i];
                        tmpTxBuffer[j++] = (Byte)pTxBuffer[++i];
                        break;

                    case ((Int32)IO_Ex1_SlaveAddr):
                        // Sets the bit numbered by the pin's low byte when the config has bit 1
                        // set. For IO_EN_ADP199_2 0x2002 with OUTPUT_HIGH 3: (3 & 0x02) >> 1 = 1,
                        // and shifting it left by 2 gives 0x04. A low byte above 7 shifts the bit
                        // out of the Byte cast, and a low config leaves the bit at 0.
                        IO_Ex1_Buf[0] |= (Byte)((pTxBuffer[i + 1] & 0x02) >> 1 << (0xFF & pTxBuffer[i]));
                        i++;
                        countIOEx1++;
                        break;

                    case ((Int32)IO_Ex2_SlaveAddr):
                        IO_Ex2_Buf[0] |= (Byte)((pTxBuffer[i + 1] & 0x02) >> 1 << (0xFF & pTxBuffer[i]));
                        i++;
                        countIOEx2++;
                        break;
                    default:
                        // Any other high byte, such as 0x21, ends the call with 0x3021 before any
                        // I2C or GPIO write is made.
                        return (Status_t)(UInt16)(COMP_UHOST | INVALID_PARAMETER);
                }
            }
            Array.Resize<Byte>(ref tmpTxBuffer, j);
            // Only the eval boards write the expanders. On other boards, expander entries are
            // parsed and counted but never sent.
            if (m_BoardIdentifier.Equals(Board_Identifier.PN640_EVAL_BOARD_1_0_BANGALORE) ||
                m_BoardIdentifier.Equals(Board_Identifier.PN640_EVAL_BOARD_1_0_GRATKORN))
            {
                // EN_ADP199_1
                if (countIOEx1 != 0)
                {
                    // Reconfigures module 1 with this expander's address before each write. If
                    // either step fails, the sequence is retried once with IO_Ex1_SlaveAddr_G, and
                    // the retry's status is the one kept.
                    wStatus_I2C1 = UHost_I2C_Config(TRx_Module.MODULE_1, UHost_MSMode.MASTER, IO_Ex1_SlaveAddr, Default_DataRate, DUTRx_Handling.TIMER_BASED, TRx_Mode.NATIVE, Default_TimeOut);
                    if (wStatus_I2C1.Equals((Status_t)SUCCESS))
                    {
                        wStatus_I2C1 = UHost_I2C_Tx(TRx_Module.MODULE_1, IO_Ex1_SlaveAddr, Default_TimeOut, IO_Ex1_Buf);
                    }
                    if (!wStatus_I2C1.Equals((Status_t)SUCCESS))
                    {
                        wStatus_I2C1 = UHost_I2C_Config(TRx_Module.MODULE_1, UHost_MSMode.MASTER, IO_Ex1_SlaveAddr_G, Default_DataRate, DUTRx_Handling.TIMER_BASED, TRx_Mode.NATIVE, Default_TimeOut);
                        if (wStatus_I2C1.Equals((Status_t)SUCCESS))
                        {
                            wStatus_I2C1 = UHost_I2C_Tx(TRx_Module.MODULE_1, IO_Ex1_SlaveAddr_G, Default_TimeOut, IO_Ex1_Buf);
                        }
                    }
                }
                // EN_ADP199_2
                if (countIOEx2 != 0)
                {
                    // Same configure-write-retry sequence for the second expander on module 1. It
                    // runs after the first, so the module ends up configured for the last address
                    // used.
                    wStatus_I2C2 = UHost_I2C_Config(TRx_Module.MODULE_1, UHost_MSMode.MASTER, IO_Ex2_SlaveAddr, Default_DataRate, DUTRx_Handling.TIMER_BASED, TRx_Mode.NATIVE, Default_TimeOut);
                    if (wStatus_I2C2.Equals((Status_t)SUCCESS))
                    {
                        wStatus_I2C2 = wStatus_I2C2 = UHost_I2C_Tx(TRx_Module.MODULE_1, IO_Ex2_SlaveAddr, Default_TimeOut, IO_Ex2_Buf);
                    }
                    if (!wStatus_I2C2.Equals((Status_t)SUCCESS))
                    {
                        wStatus_I2C2 = UHost_I2C_Config(TRx_Module.MODULE_1, UHost_MSMode.MASTER, IO_Ex2_SlaveAddr_G, Default_DataRate, DUTRx_Handling.TIMER_BASED, TRx_Mode.NATIVE, Default_TimeOut);
                        if (wStatus_I2C2.Equals((Status_t)SUCCESS))
                        {
                            wStatus_I2C2 = UHost_I2C_Tx(TRx_Module.MODULE_1, IO_Ex2_SlaveAddr_G, Default_TimeOut, IO_Ex2_Buf);
                        }
                    }
                }
            }
            // Skips the native GPIO call when the list held only expander pins, as with the USB
            // table in UHost_HIF_Switch.
            if (j != 0)
                wStatus = UHost_GPIO_SetValue(tmpTxBuffer, out RxBuffer);
            // When more than one part fails, the returned value is the bitwise union of their
            // codes.
            return (Status_t)(UInt16)((Int32)wStatus | (Int32)wStatus_I2C1 | (Int32)wStatus_I2C2);
        }

        /// <summary>
        /// Enums are narrowed to their byte values, while dwDataRate and wTimeOut pass through
        /// unchanged. UHost_GPIO_Generic calls this with Default_DataRate, Default_TimeOut,
        /// timer-based Rx handling and NATIVE frame mode.
        /// </summary>
        public Status_t UHost_I2C_Config(TRx_Module bModule, UHost_MSMode bFunctionality, UInt16 wSlaveAddress, UInt32 dwDataRate, DUTRx_Handling bDutRxHandlingMode, TRx_Mode bHIF_FrameMode, UInt16 wTimeOut)
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_I2C_Config(m_pDataParams, (byte)bModule, (byte)bFunctionality, wSlaveAddress, dwDataRate, (byte)bDutRxHandlingMode, (byte)bHIF_FrameMode, wTimeOut);
            return wStatus;
        }

        /// <summary>
        /// Writes the whole array. Its length is narrowed to 16 bits, and a null array throws
        /// before the native call.
        /// </summary>
        public Status_t UHost_I2C_Tx(TRx_Module bModule, UInt16 wSlaveAddress, UInt16 wTimeOut, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer)
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_I2C_Tx(m_pDataParams, (byte)bModule, wSlaveAddress, wTimeOut, pTxBuffer, (ushort)pTxBuffer.Length);
            return wStatus;
        }

        /// <summary>
        /// Sizes the result from the length the native side reports, not from wBytesToReceive. The
        /// result is null when the pointer or length is zero.
        /// </summary>
        public Status_t UHost_I2C_Rx(TRx_Module bModule, UInt16 wTimeOut, UInt16 wBytesToReceive, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_I2C_Rx(m_pDataParams, (byte)bModule, wTimeOut, wBytesToReceive, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Transmit and receive in one native call. The response is copied as in UHost_I2C_Rx,
        /// sized by the reported length.
        /// </summary>
        public Status_t UHost_I2C_Tx_Rx(TRx_Module bModule, UInt16 wSlaveAddress, UInt16 wTimeOut, UInt16 wBytesToReceive, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_I2C_Tx_Rx(m_pDataParams, (byte)bModule, wSlaveAddress, wTimeOut, wBytesToReceive, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Same narrowing as UHost_I2C_Config. Clock polarity and phase are passed as 0 or 1, and
        /// no slave address is given.
        /// </summary>
        public Status_t UHost_SPI_Config(TRx_Module bModule, UHost_MSMode bFunctionality, SPI_CPOL bCPOL, SPI_CPHA bCPHA, UInt32 dwDataRate, DUTRx_Handling bDutRxHandlingMode, TRx_Mode bHIF_FrameMode, UInt16 wTimeOut)
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_SPI_Config(m_pDataParams, (byte)bModule, (byte)bFunctionality, (byte)bCPOL, (byte)bCPHA, dwDataRate, (byte)bDutRxHandlingMode, (byte)bHIF_FrameMode, wTimeOut);
            return wStatus;
        }

        public Status_t UHost_SPI_Tx(TRx_Module bModule, UInt16 wTimeOut, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer)
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_SPI_Tx(m_pDataParams, (byte)bModule, wTimeOut, pTxBuffer, (ushort)pTxBuffer.Length);
            return wStatus;
        }

        /// <summary>
        /// Sized from the reported length rather than wBytesToReceive, with null for an empty
        /// response.
        /// </summary>
        public Status_t UHost_SPI_Rx(TRx_Module bModule, UInt16 wTimeOut, UInt16 wBytesToReceive, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_SPI_Rx(m_pDataParams, (byte)bModule, wTimeOut, wBytesToReceive, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Transmit and receive in one native call with no slave address. The response follows the
        /// same copy-out rule as the other receive wrappers.
        /// </summary>
        public Status_t UHost_SPI_Tx_Rx(TRx_Module bModule, UInt16 wTimeOut, UInt16 wBytesToReceive, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_SPI_Tx_Rx(m_pDataParams, (byte)bModule, wTimeOut, wBytesToReceive, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// The frame format is passed as enum codes, for example EIGHT = 0x03 data bits, NONE =
        /// 0x00 parity and ONE = 0x00 stop bit. Unlike I2C and SPI, there is no timeout or Rx
        /// handling mode.
        /// </summary>
        public Status_t UHost_HSU_Config(TRx_Module bModule, UInt32 dwDataRate, HSU_DataBit bDataBits, HSU_Parity bParity, HSU_StopBit bStopBits, TRx_Mode bHIF_FrameMode)
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_HSU_Config(m_pDataParams, (byte)bModule, dwDataRate, (byte)bDataBits, (byte)bParity, (byte)bStopBits, (byte)bHIF_FrameMode);
            return wStatus;
        }

        public Status_t UHost_HSU_Tx(TRx_Module bModule, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer)
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_HSU_Tx(m_pDataParams, (byte)bModule, pTxBuffer, (ushort)pTxBuffer.Length);
            return wStatus;
        }

        /// <summary>
        /// Takes no timeout argument, unlike the I2C and SPI reads. The result follows the same
        /// copy-out rule.
        /// </summary>
        public Status_t UHost_HSU_Rx(TRx_Module bModule, UInt16 wBytesToReceive, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_HSU_Rx(m_pDataParams, (byte)bModule, wBytesToReceive, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        public Status_t UHost_HSU_Tx_Rx(TRx_Module bModule, UInt16 wBytesToReceive, [MarshalAs(UnmanagedType.LPArray)] Byte[] pTxBuffer, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_HSU_Tx_Rx(m_pDataParams, (byte)bModule, wBytesToReceive, pTxBuffer, (ushort)pTxBuffer.Length, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, (Int32)length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Pins a 100-byte array so the native side can write the version string in place, then
        /// shrinks the array to the reported length and releases the pin.
        /// </summary>
        public Status_t UHost_GetVersion(out Byte ProductVer, out UInt16 Major, out Byte Minor, out UInt32 Dev_Patch, [MarshalAs(UnmanagedType.LPArray)] out Byte[] VersionString)
        {
            VersionString = new Byte[100];
            UInt16 VersionStringLen = 0;
            Major = 0;
            Dev_Patch = 0;
            ProductVer = Minor = 0x00;
            GCHandle pointerVersionString = GCHandle.Alloc(VersionString, GCHandleType.Pinned);
            Status_t wStatus = (Status_t)phhalHw_UHost_GetVersion(m_pDataParams, out ProductVer, out Major, out Minor, out Dev_Patch, pointerVersionString.AddrOfPinnedObject(), out VersionStringLen);
            // Array.Resize replaces the reference with a new array unless the reported length is
            // exactly 100, so the handle freed next still refers to the original pinned array.
            Array.Resize<Byte>(ref VersionString, VersionStringLen);
            pointerVersionString.Free();
            return wStatus;
        }

        public Status_t UHost_Reset()
        {
            Status_t wStatus = (Status_t)phhalHw_UHost_Reset(m_pDataParams);
            return wStatus;
        }

        /// <summary>
        /// The command byte comes from I2C_Cmd and wParameter is passed unchanged. The response is
        /// copied as in the other receive wrappers.
        /// </summary>
        public Status_t UHost_I2C_SpecialModes(I2C_Cmd bCmd, UInt16 wParameter, out Byte[] pRxBuffer)
        {
            IntPtr pointer = new IntPtr();
            UInt16 length = 0;
            Status_t wStatus = (Status_t)phhalHw_UHost_I2C_SpecialModes(m_pDataParams, (byte)bCmd, wParameter, out pointer, out length);
            if (pointer != IntPtr.Zero && length > 0)
            {
                pRxBuffer = new Byte[length];
                Marshal.Copy(pointer, pRxBuffer, 0, length);
            }
            else
            {
                pRxBuffer = null;
            }
            return wStatus;
        }

        /// <summary>
        /// Adds RESERVED_BUFFER_LEN to each requested size and clamps to 65535, so 256 becomes 264
        /// and 65530 becomes 65535. It then allocates and pins new arrays and passes their
        /// addresses to the native init, with Marshal.SizeOf(DataParams_t) as the parameter block
        /// size.
        /// </summary>
        public Status_t Init(BraviNor.Bal.Generic pBal, [MarshalAs(UnmanagedType.U1)] Byte bSlotNumber, Int32 wTxBufferSize, Int32 wRxBufferSize)
        {
            // If a request is still negative after adding 8, the array allocation below throws
            // OverflowException.
            if ((wTxBufferSize + RESERVED_BUFFER_LEN) > UInt16.MaxValue)
            {
                wTxBufferSize = UInt16.MaxValue;
            }
            else
            {
                wTxBufferSize = (wTxBufferSize + RESERVED_BUFFER_LEN);
            }

            if ((wRxBufferSize + RESERVED_BUFFER_LEN) > UInt16.MaxValue)
            {
                wRxBufferSize = UInt16.MaxValue;
            }
            else
            {
                wRxBufferSize = (wRxBufferSize + RESERVED_BUFFER_LEN);
            }

            // Releases handles from an earlier Init, so calling Init again does not leave the old
            // arrays pinned.
            if (this.m_pTxBuffer.IsAllocated)
            {
                this.m_pTxBuffer.Free();
            }

            if (this.m_pRxBuffer.IsAllocated)
            {
                this.m_pRxBuffer.Free();
            }

            this.m_bTxBuffer = new Byte[wTxBufferSize];
            this.m_bRxBuffer = new Byte[wRxBufferSize];

            this.m_pTxBuffer = GCHandle.Alloc(this.m_bTxBuffer, GCHandleType.Pinned);
            this.m_pRxBuffer = GCHandle.Alloc(this.m_bRxBuffer, GCHandleType.Pinned);

            // After the clamp both sizes fit in 16 bits, so the UInt16 casts keep their values.
            Status_t wStatus = (Status_t)phhalHw_UHost_Init(m_pDataParams, (ushort)Marshal.SizeOf(typeof(DataParams_t)), pBal.m_pDataParams, bSlotNumber, this.m_pTxBuffer.AddrOfPinnedObject(), (UInt16)wTxBufferSize, this.m_pRxBuffer.AddrOfPinnedObject(), (UInt16)wRxBufferSize);
            return wStatus;
        }

        /// <summary>
        /// Pins the caller's arrays instead of allocating new ones. Sizes are passed as given, with
        /// no reserved bytes added and no comparison to the array lengths, so the caller must keep
        /// each size within its array. The parameters shadow the m_bTxBuffer and m_bRxBuffer
        /// fields, which keep whatever the other Init last stored.
        /// </summary>
        public Status_t Init(Int32 wDataParamSize, BraviNor.Bal.Generic pBal, [MarshalAs(UnmanagedType.U1)] Byte bSlotNumber, Int32 wTxBufferSize, [MarshalAs(UnmanagedType.LPArray)] Byte[] m_bTxBuffer, Int32 wRxBufferSize, [MarshalAs(UnmanagedType.LPArray)] Byte[] m_bRxBuffer)
        {
            if (this.m_pTxBuffer.IsAllocated)
            {
                this.m_pTxBuffer.Free();
            }

            if (this.m_pRxBuffer.IsAllocated)
            {
                this.m_pRxBuffer.Free();
            }

            this.m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
            this.m_pRxBuffer = GCHandle.Alloc(m_bRxBuffer, GCHandleType.Pinned);

            // wDataParamSize takes the place of Marshal.SizeOf(DataParams_t) as the parameter
            // block size given to the native init.
            Status_t wStatus = (Status_t)phhalHw_UHost_Init(m_pDataParams, (ushort)wDataParamSize, pBal.m_pDataParams, bSlotNumber, this.m_pTxBuffer.AddrOfPinnedObject(), (UInt16)wTxBufferSize, this.m_pRxBuffer.AddrOfPinnedObject(), (UInt16)wRxBufferSize);
            return wStatus;
        }




        /// <summary>
        /// Pins the one-element struct array and keeps the handle in m_pDataParamsInt until the
        /// finalizer releases it.
        /// </summary>
        public UHost()
        {
            this.m_DataParamsIntUHost = new DataParams_t[1];
          
            this.m_pDataParamsInt = GCHandle.Alloc(this.m_DataParamsIntUHost, GCHandleType.Pinned);
           
        }

        /// <summary>
        /// Frees the three pinned handles. Each is checked with IsAllocated because Init may never
        /// have run.
        /// </summary>
        ~UHost()
        {
            // We free the memory here.
            if (this.m_pTxBuffer.IsAllocated)
            {
                this.m_pTxBuffer.Free();
            }

            if (this.m_pRxBuffer.IsAllocated)
            {
                this.m_pRxBuffer.Free();
            }
            if (this.m_pDataParamsInt.IsAllocated)
            {
                this.m_pDataParamsInt.Free();
            }
            
        }

        /// <summary>
        /// Element 0 is returned by value, so changes to the returned struct reach the pinned
        /// memory only when assigned back through the setter.
        /// </summary>
        public DataParams_t DataParams
        {
            get { return this.m_DataParamsIntUHost[0]; }
            set { this.m_DataParamsIntUHost[0] = value; }
        }


    }
}
