using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BraviNor.Bal
{
    /// <summary>
    /// Base for every bus abstraction layer wrapper; each subclass must pin its own parameter array
    /// into m_pDataParamsInt before any call that uses m_pDataParams.
    /// </summary>
    public abstract class Generic
    {
        private const int ReaderStringLen = 256;
        private byte[] m_PortNameInt;
        private GCHandle m_pPortNameInt;
        protected GCHandle m_pDataParamsInt;

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_GetPortList", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_GetPortList(IntPtr m_pDataParams, ushort PortBufSize, byte[] PortNames, ref ushort NumOfPorts);

        public Status_t GetPortList(int MaxPorts, out string[] Ports)
        {
            Status_t status;
            int i = 0;
            int j = 0;
            ushort wNumPorts = 0;
            // Allots 256 bytes per expected port name; the byte count is cut to 16 bits, so
            // MaxPorts above 255 overflows the size passed to native code.
            byte[] bValue = new byte[ReaderStringLen * MaxPorts];

            // The native call fills bValue with back-to-back null-terminated names and reports how
            // many there are in wNumPorts.
            status = (Status_t)phbalReg_GetPortList(m_pDataParams, (ushort)bValue.Length, bValue, ref wNumPorts);
            Ports = new string[wNumPorts];
            for (i = 0; i < wNumPorts; i++) {
                string str2 = null;
                // Names are read one byte per char, so only single-byte characters come through
                // intact; an empty name leaves str2 null rather than "".
                while (bValue[j] != Convert.ToByte('\0')) {
                    str2 += ((char)bValue[j++]).ToString();
                }
                // Skips the terminator so j starts at the next name.
                j++;
                Ports[i] = str2;
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_SetPort", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_SetPort(IntPtr m_pDataParams, byte[] PortName);

        public Status_t SetPort(string PortName)
        {
            // Convert string to bytes
            m_PortNameInt = new byte[PortName.Length + 1];
            for (int i = 0; i < PortName.Length; i++)
                m_PortNameInt[i] = (byte)PortName[i];

            // Add Terminating Character
            m_PortNameInt[PortName.Length] = Convert.ToByte('\0');

            // The name buffer stays pinned after the call, so a previous pin from an earlier
            // SetPort is replaced without being freed.
            m_pPortNameInt = GCHandle.Alloc(m_PortNameInt, GCHandleType.Pinned);

            return (Status_t)phbalReg_SetPort(m_pDataParams, m_PortNameInt);
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_OpenPort", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_OpenPort(IntPtr m_pDataParams);

        public Status_t OpenPort()
        {
            return (Status_t)phbalReg_OpenPort(m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_ClosePort", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_ClosePort(IntPtr m_pDataParams);

        public Status_t ClosePort()
        {
            return (Status_t)phbalReg_ClosePort(m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_Exchange", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_Exchange(IntPtr pDataParams, ushort wOption, byte[] pTxBuffer, ushort wTxLength, ushort wRxBufSize, byte[] pRxBuffer, ref ushort pRxLength);

        public Status_t Exchange(int wOption, byte[] pTxBuffer, int wRxBufSize, out byte[] pRxBuffer)
        {
            Status_t status;
            ushort wRxLength = 0;

            pRxBuffer = new byte[wRxBufSize];
            // Lengths are cut to 16 bits, so buffers over 65535 bytes overflow; a null pTxBuffer
            // throws before the native call.
            status = (Status_t)phbalReg_Exchange(m_pDataParams, (ushort)wOption, pTxBuffer, (ushort)pTxBuffer.Length, (ushort)wRxBufSize, pRxBuffer, ref wRxLength);
            // Shrinks the reply to the byte count the reader reported; on failure that count may
            // be 0, which leaves an empty array.
            Array.Resize(ref pRxBuffer, wRxLength);

            return status;
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_SetConfig", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_SetConfig(IntPtr pDataParams, ushort wConfig, ushort wValue);

        public Status_t SetConfig(Enum wConfig, int wValue)
        {
            // Every config enum is cast through SerialWin.Config to get its number, so any enum
            // passed here only carries its integer value.
            return (Status_t)phbalReg_SetConfig(m_pDataParams, (ushort)(SerialWin.Config)wConfig, (ushort)wValue);
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_GetConfig", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_GetConfig(IntPtr pDataParams, ushort wConfig, ref ushort pValue);

        public Status_t GetConfig(Enum wConfig, out int pValue)
        {
            Status_t status;
            ushort value = 0;

            status = (Status_t)phbalReg_GetConfig(m_pDataParams, (ushort)(SerialWin.Config)wConfig, ref value);
            pValue = value;

            return status;
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_Abend_ResetChip", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_Abend_ResetChip(IntPtr pDataParams);

        public Status_t ResetDut()
        {
            return (Status_t)phbalReg_Abend_ResetChip(m_pDataParams);
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_Abend_IsIRQSet", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phbalReg_Abend_IsIRQSet(IntPtr pDataParams);

        public Status_t Irq_Set()
        {
            return (Status_t)phbalReg_Abend_IsIRQSet(m_pDataParams);
        }

        private IntPtr m_pPortName {
            get
            {
                return m_pPortNameInt.AddrOfPinnedObject();
            }
        }

        ~Generic()
        {
            if (m_pPortNameInt.IsAllocated)
                m_pPortNameInt.Free();
        }

        /// <summary>
        /// Indexer form of Get/SetConfig that turns any non-success status into an exception
        /// instead of returning it.
        /// </summary>
        public int this[Enum wConfig]
        {
            get
            {
                int ConfigValue;      // config value read from reader ic 
                Status_t status = GetConfig(wConfig, out ConfigValue);  // invoke GET_CONFIG of Reader layer    

                if ((Error_Gen)status.Error != Error_Gen.SUCCESS)
                    throw new Exception(status.ToString());
                return ConfigValue;
            }

            set
            {
                Status_t status = SetConfig(wConfig, value); // invoke SET_CONFIG of Reader layer
                if ((Error_Gen)status.Error != Error_Gen.SUCCESS)
                    throw new Exception(status.ToString());
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        // 
        // PN640: RTL Support
        // 
        //////////////////////////////////////////////////////////////////////////////

        public int PN640_RTLCmd(string command, out string response)
        {
            // Commands are sent as ASCII ending in a newline; characters outside ASCII become '?'.
            Byte[] sendBytes = Encoding.ASCII.GetBytes(command + "\n");
            Byte[] rspBytes = new Byte[1024];

            Console.WriteLine("###RTL:Tx:\t{0}", command);
            // The Exchange status is ignored, and the method always returns 0, so failures show
            // only through the response text.
            Exchange(0, sendBytes, rspBytes.Length, out rspBytes);
            Console.WriteLine(rspBytes.ToString());
            // Trim drops surrounding whitespace but not unused zero bytes; the buffer was already
            // shrunk to the received length.
            response = Encoding.ASCII.GetString(rspBytes).Trim();
            Console.WriteLine("###RTL:Rx:\t{0}", response);
            return (0);
        }
        /// <summary>
        /// Delegages to PN640_RTLCmd_Wait_ForAck with retries=5
        /// </summary>
        /// <param name="command"></param>
        /// <returns>0 for ack.   1 for err   2 for responed with BUSY too many times</returns>
        public int PN640_RTLCmd_Wait_ForAck(string command, out string response)
        {
            return (PN640_RTLCmd_Wait_ForAck(command, out response, 5));
        }

        /// <summary>
        /// Polls this method with _POLL extension.
        /// </summary>
        /// <param name="RealCommand">It is the real command (without the leading SET or GET).</param>
        /// <param name="response">Full response is returned.</param>
        /// <param name="wait_count">wait_count should be set to a #of seconds to wait</param>
        /// <returns>0 for ack.   1 for err   2 for responed with BUSY too many times</returns>
        public int PN640_RTLCmd_POLL(string RealCommand, out string response, int wait_count)
        {
            // Each loop pass takes one wait unit plus a 5 s sleep only on BUSY, so wait_count
            // counts polls, not seconds.
            int original_wait = wait_count;
            // Counts down on each reply that is neither ACK, ERR nor BUSY; reaching 0 only logs
            // and does not end the loop.
            int health = 3;             // To determine if responses are seeming unhealthy.

            while (wait_count > 0)
            {
                PN640_RTLCmd(RealCommand + "_POLL", out response);

                // A reply is taken as belonging to this poll only if it echoes the command name.
                if (response.Contains(RealCommand))
                {
                    // BUSY is checked before ACK and ERR, so a reply holding both is treated as
                    // busy.
                    if (response.Contains("BUSY"))
                    {
                        Console.WriteLine("\rWait:5s {0}/{1}", 1 + original_wait - wait_count, original_wait);
                        System.Threading.Thread.Sleep(5000);    // Wait 5 seconds
                    }
                    else
                    {
                        if(response.Contains("ACK"))
                            return (0);
                        else if (response.Contains("ERR"))
                            return (1);
                        else
                        {
                            Console.WriteLine("Unexepected response=" + response);
                            health--;
                        }
                    }
                }
                else
                {
                    Console.WriteLine("Unexepected response=" + response);
                    health--;
                }
                if (health == 0)
                    Console.WriteLine("Aborting Unexepected response=" + response + " for command=" + RealCommand);

                wait_count--;
            }

            // The loop only exits through a return or when wait_count reaches 0, so a positive
            // start always ends here; a start at or below 0 skips the loop and reaches the else
            // branch only when below 0.
            if (wait_count == 0)
            {
                response = "Error. We waited too long no response.";
                return (2);
            }
            else
            {
                response = "RTLCmd_POLL: Error. We should never reach here";
                return (3);
            }
        }

        /// <summary>
        /// Waits for response that is appropriate for the command. Could include a poll.
        /// </summary>
        /// <param name="command">Tx string of what is expected.</param>
        /// <param name="wait_count">
        /// wait count should be 
        ///    0   if short command and you want only WaitForAck for 1st response
        ///    N>0 if you want to wait_count seconds waiting for ack before failing.
        /// </param>
        /// <returns> 
        ///   0 - OK!
        ///   1 - response haderror
        /// </returns>
        public int PN640_RTLCmd_Wait_ForAck(string command, out string response, int wait_count)
        {
            // The command name after a leading SET or GET is polled, e.g. "SET FOO 1" polls "FOO" with
            // "_POLL" appended.
            string[] tokens = null;

            // First we have to Tx the command
            PN640_RTLCmd(command, out response);

            // Parse out the "Real" command by ignoring the get/set
            tokens = command.Split(' ');

            // With wait_count 0 the method reports success without looking at the reply.
            if (wait_count == 0)
                return (0);     // Don't wait and don't poll.
            else
            {
                // Now repeatedly poll this command.
                return (PN640_RTLCmd_POLL((tokens.Length > 1 && (tokens[0] == "SET" || tokens[0] == "GET")) ? tokens[1] : tokens[0], out response, wait_count));
            }
        }

        public IntPtr m_pDataParams {
            get
            {
                return m_pDataParamsInt.AddrOfPinnedObject();
            }
        }

    } // class Generic

/// <summary>
/// Serial port layer; the enumeration buffer handed to native code must stay pinned as long as the
/// instance can use it.
/// </summary>
public class SerialWin : Generic //class used for setting rs232 port i.e port name, baud rate, time out,serial port handle
{
    private byte[] m_bEnumBuffer;
    private GCHandle m_pEnumBuffer;
    private DataParams_t[] m_DataParamsInt;
    public enum BitRate : int
    {
        VALUE_9600 = 0, VALUE_19200 = 1, VALUE_38400 = 2, VALUE_57600 = 3, VALUE_115200 = 4, VALUE_230400 = 5, VALUE_460800 = 6
    }
    public enum Config : int
    {
        /// <summary>
        /// BITRATE and STOPBITS sit in the 0xE000 range, while the timeouts use the low numbers.
        /// </summary>
        WRITE_TIMEOUT_MS = 0x0000, READ_TIMEOUT_MS = 0x0001, BITRATE = 0xE000, STOPBITS = 0xE001
    }
    public enum StopBits : int
    {
        VALUE_ONE = 0, VALUE_ONE5 = 1, VALUE_TWO = 2
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataParams_t
    {
        public ushort wId;                          //ID of this layer:PHBAL_REG_ID_SCC
        public IntPtr pComPortString;                  //Com port string   e.g “COM1”
        public IntPtr pComHandle;                    //Handle of serial port
        public uint dwBitRate;                      //Bit rate of the connection
        public ushort wTimeout;                      //The one direction timeout
        public ushort wEnumBufSize;                  // EnumBufSize
        public IntPtr pEnumBuffer;                   // EnumBuffer Pointer
        public byte bStopBits;                      //Stop Byte Size.
    }
    public SerialWin()
        : base()
    {
        m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
        m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
    }
    [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_SerialWin_Init", CallingConvention = CallingConvention.Winapi)]
    private static extern ushort phbalReg_SerialWin_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, ushort wEnumBufSize, IntPtr EnumBuffer);

    /// <summary>
    /// Initializes a SW RS232 BAL instance.
    /// </summary>
    /// <param name="EnumBufSize">The size of the EnumBuffer to store the list of available ports.Port list size * Max port string.</param>
    /// 
    public Status_t Init(ushort EnumBufSize)
    {
        // Re-running Init frees the old enumeration buffer before pinning a new one, so native
        // code must not keep the old address.
        if (m_pEnumBuffer.IsAllocated)
            m_pEnumBuffer.Free();
        m_bEnumBuffer = new byte[EnumBufSize];                                  //Config BAL - Set EnumBufferSize
        m_pEnumBuffer = GCHandle.Alloc(m_bEnumBuffer, GCHandleType.Pinned);    //Config BAL - Point bEnumBuffer
        // The enumeration buffer address and size are stored by native code, so this buffer must
        // stay pinned until the finalizer.
        return (Status_t)phbalReg_SerialWin_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), EnumBufSize, m_pEnumBuffer.AddrOfPinnedObject());

    }
    /// <summary>
    /// Initializes a SW RS232 BAL instance.
    /// </summary>
    /// <param name="wDataParamSize">The size of the struct type DataParams_t used for initialization of the BAL RS232.</param>
    /// <param name="EnumBufSize">Size of the buffer to store enumerated ports required by the Init function.</param>
    public Status_t Init(int wDataParamSize, ushort EnumBufSize)
    {
        if (m_pEnumBuffer.IsAllocated)
            m_pEnumBuffer.Free();
        m_bEnumBuffer = new byte[EnumBufSize];                                //Config BAL - Set EnumBufferSize
        m_pEnumBuffer = GCHandle.Alloc(m_bEnumBuffer, GCHandleType.Pinned); //Config BAL - Point bEnumBuffer
        return (Status_t)phbalReg_SerialWin_Init(ref m_DataParamsInt[0], (ushort)wDataParamSize, EnumBufSize, m_pEnumBuffer.AddrOfPinnedObject());

    }

    // Retrieves/Sets the data parameters X.
    public DataParams_t DataParams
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


    ~SerialWin()
    {
        if (m_pDataParamsInt.IsAllocated)
            m_pDataParamsInt.Free();
        if (m_pEnumBuffer.IsAllocated)
            m_pEnumBuffer.Free();
    }
}
/// <summary>
/// PC/SC reader layer that holds a pinned ATR buffer for the native side to fill.
/// </summary>
public class PcscWin : Generic
{
    private GCHandle m_pAtrBuffer;
    private DataParams_t[] m_DataParamsInt;
    public enum Protocol : int
    {
        T0 = 0, T1 = 1, UNDEFINED = 2
    }
    public enum Share : int
    {
        SHARED = 0, EXCLUSIVE = 1, DIRECT = 2
    }
    public enum Config : int
    {
        PROTOCOL = 0xE000, SHARE = 0xE001
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataParams_t
    {
        public ushort wId;              // ID of this layer: PHBAL_REG_ID_PCSCWIN                                
        public byte bProtocolType;      // PCSC protocol type
        public byte bShare;             // Type of connection - shared, exclusive or direct
        public IntPtr pAtrBuffer;       // Atr Buffer Pointer                  
        public ushort wAtrBufSize;      // Atr Buffer Size                      
        public IntPtr hContext;          // Context handle
        public IntPtr hCard;             // Card handle
        public IntPtr pReaderName;       // Reader name                          
        public ushort wTimeoutWrMs;      // Write timeout value                
        public ushort wTimeoutRdMs;      // Read Timeout value    
    }
    public static class ExchangeOptions
    {
        public const int SCARDCONTROL = 0x00;
    }
    public PcscWin()
        : base()
    {
        m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
        m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
    }

    // Retrieves/Sets the data parameters X.
    public DataParams_t DataParams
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

    [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_PcscWin_Init", CallingConvention = CallingConvention.Winapi)]
    private static extern ushort phbalReg_PcscWin_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, IntPtr pAtrBuffer, ushort wAtrBufSize);

    /// <summary>
    /// Initializes the PCSC Reader BAL.
    /// </summary>
    /// <param name="AtrBuffer">ATR buffer from reader</param>		
    /// 
    public Status_t Init(out byte[] AtrBuffer)
    {
        // A repeat Init unpins the previous ATR array; callers keeping it must not expect it to be
        // updated.
        if (m_pAtrBuffer.IsAllocated)
            m_pAtrBuffer.Free();
        // The 254-byte buffer the caller receives is the same array native code writes the ATR
        // into.
        AtrBuffer = new byte[254] ;                                   // Config BAL - Set AtrBufSize
        m_pAtrBuffer = GCHandle.Alloc(AtrBuffer, GCHandleType.Pinned);                        // Config BAL - Point bAtrBuffer
        return (Status_t)phbalReg_PcscWin_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), m_pAtrBuffer.AddrOfPinnedObject(), (ushort)AtrBuffer.Length);
    }

    ~PcscWin()
    {
        if (m_pDataParamsInt.IsAllocated)
            m_pDataParamsInt.Free();
        if (m_pAtrBuffer.IsAllocated)
            m_pAtrBuffer.Free();
    }
}
/// <summary>
/// Simulation layer that loads a board library from a path given at Init.
/// </summary>
public class Abend : Generic //class used for simulation of  dut-class functiontions 
{
    private DataParams_t[] m_DataParamsInt;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataParams_t
    {
        public ushort wId;                          // ID of this layer: PHBAL_REG_ID_ABEND                               
        public IntPtr pLibrary;                     // Library handle 
        public IntPtr pDutTx;                       // DutTx function pointer 
        public IntPtr pDutRx;                       // DutRx function pointer  
        public IntPtr pDutGetDevInfo;               // DutGetDevInfo function pointer 
        public IntPtr pDutDevIoCtl;                 // DutDevIoCtl function pointer  
        public IntPtr pAbendHandle;                 // handle for opening ABEND interface 
        public IntPtr pLpcId;                       // id for opening LPC interface            
        public IntPtr hdlIrqThread;                 // IRQ thread handle 
        public uint dwThreadId;                     // IRQ thread id 
        public byte bIrqThreadStopRequested;        // flag for stopping thread 
        public IntPtr pMutex;                       // mutex object 
    }

    /// <summary>
    /// Initializes the Abend. 
    /// </summary>
    public Abend()
        : base()
    {
        m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
        m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
    }

    [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_Abend_Init", CallingConvention = CallingConvention.Winapi)]
    private static extern ushort phbalReg_Abend_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, byte[] pArmBoardDllLocationString);

        /// <summary>
        /// Initializes the Abend BAL.
        /// </summary>
        /// <param name="ArmBoardDllLocation">Full path to the ARM Board code (e.g. xxx.dll).</param>
        /// 
        public Status_t Init(string ArmBoardDllLocation)
    {
        byte[] wAbendUsb2LpcDll = System.Text.Encoding.ASCII.GetBytes(ArmBoardDllLocation);

        // Copies into a buffer one byte longer so the path ends in a null byte for native code.
        byte[] endOfString = new byte[wAbendUsb2LpcDll.Length + 1];
        Array.Copy(wAbendUsb2LpcDll, endOfString, wAbendUsb2LpcDll.Length);

        endOfString[wAbendUsb2LpcDll.Length] = 0;

        return (Status_t)phbalReg_Abend_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), endOfString);
    }

    // Retrieves/Sets the data parameters X.
    public DataParams_t DataParams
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

    ~Abend()
    {
        if (m_pDataParamsInt.IsAllocated)
            m_pDataParamsInt.Free();
    }
}
/// <summary>
/// USB reader layer; Init needs no buffers beyond the pinned parameter struct.
/// </summary>
public class Rd70xUsbWin : Generic
{
    public Rd70xUsbWin() : base()
    {
        m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
        m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
    }

    ~Rd70xUsbWin()
    {
        if (m_pDataParamsInt.IsAllocated)
            m_pDataParamsInt.Free();
    }

    private DataParams_t[] m_DataParamsInt;

    [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_Rd70xUsbWin_Init", CallingConvention = CallingConvention.Winapi)]
    private static extern ushort phbalReg_Rd70xUsbWin_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams);

    public Status_t Init()
    {
        return (Status_t)phbalReg_Rd70xUsbWin_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)));
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataParams_t
    {
        public ushort wId;
        public byte ucTxSeq;
        public IntPtr pDeviceName;
        public IntPtr pDeviceHandle;
        public IntPtr pPipeOut;
        public IntPtr pPipeIn;

        public ushort wTimeoutWrMs;
        public ushort wTimeoutRdMs;
    }

    // Retrieves/Sets the data parameters X.
    public DataParams_t DataParams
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
}
/// <summary>
/// Pipe layer; the pinned TX buffer stores poll responses and is handed to native code at Init.
/// </summary>
public class PipeLin : Generic //class used for connecting tool through rs232 lin port. 
{
    const byte TX_TWO_CARDS = 0x80;     //  Bit7 Tx TWO_CARDS indicator

    private byte[] m_bTxBuffer;
    private GCHandle m_pTxBuffer;

    private DataParams_t[] m_DataParamsInt;

    public enum Mode : byte
    {
        RAW = 0,
        RS232 = 1,
        I2C = 2,
        SPI = 3,
        }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataParams_t
    {
        public ushort wId;                          // ID of this layer: PHBAL_REG_TYPE_PIPELIN
        public byte bMode;                          // Data pipe type
        public IntPtr pPipeNameRx;                  // Input data pipe name in octal notation
        public IntPtr pPipeNameTx;                  // Output data pipe name in octal notation
        public IntPtr pPipeRx;                      // Input data pipe file descriptor
        public IntPtr pPipeTx;                      // Output data pipe file descriptor
        public IntPtr pTxBuffer;                     // Buffer area to store the received poll response
        public ushort wTxBufSize;                   // Size of the TX buffer
        public byte bI2cSlaveAddr;                  // I2C slave address
        public byte bConfigValue;                   // Configuration value
    }

        /// <summary>
        /// Pipe Comm Settings
        /// </summary>
        /// <param name="Mode">Mode</param>
        /// <param name="wTxBufferSize">Size of buffer for storing received poll response data.</param>
        public Status_t Init(PipeLin.Mode Mode, int wTxBufferSize)
    {
        // A repeat Init unpins the old buffer before handing the new address to native code.
        if (m_pTxBuffer.IsAllocated)
            m_pTxBuffer.Free();
        m_bTxBuffer = new byte[wTxBufferSize];
        m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned);
        // The size is cut to 16 bits, so wTxBufferSize above 65535 gives native code a smaller
        // length than the array.
        return (Status_t)phbalReg_PipeLin_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), (byte)Mode, (ushort)wTxBufferSize, m_pTxBuffer.AddrOfPinnedObject());
    }
    public enum RxTx : byte
    {
        RXTX_MIFARE_106 = 0,
        RXTX_MIFARE_212 = 1,
        RXTX_MIFARE_424 = 2,
        RXTX_MIFARE_848 = 3,
        RXTX_TYPEB_106 = 4,
        RXTX_TYPEB_212 = 5,
        RXTX_TYPEB_424 = 6,
        RXTX_TYPEB_848 = 7,
        RXTX_FELICA_212 = 8,
        RXTX_FELICA_424 = 9,
        RXTX_I15693_1OO4 = 10,
        RXTX_I15693_1OO256 = 11
    }
    // Config class to set the RX, TX value
    public class RxTxConfig_t
    {
        // Constructor method
        public RxTxConfig_t(PipeLin.RxTx Tx, PipeLin.RxTx Rx, bool DualCards)
        {
            // Packs Tx into bits 8-15 and Rx into bits 0-7; e.g. Tx TYPEB_106 (4), Rx TYPEB_212
            // (5) gives 0x0405.
            Config = (byte)Tx << 8;
            Config |= (byte)Rx;
            if (DualCards)
                Config |= 0x8000;   // Dual Card Mode MSB is set
        }

        // Implicit conversion of RxTxConfig_t to int
        static public implicit operator int(RxTxConfig_t status)
        {
            return status.Config;
        }

        // Exposed config value variable
        private int Config;
    }
    public enum BitRate : int 
    {
        RS232_9600 = 0,
        RS232_19200 = 1,
        RS232_38400 = 2,
        RS232_57600 = 3,
        RS232_115200 = 4,
        RS232_128000 = 5,
        RS232_230400 = 6,
        RS232_460800 = 7,
        RS232_921600 = 8,
        RS232_1228800 = 9,
        SPI_10K = 0x10,
        SPI_100K = 0x11,
        SPI_1M = 0x12,
        SPI_3M = 0x13,
        SPI_5M = 0x14,
        SPI_8M = 0x15,
        I2C_10K = 0x20,
        I2C_100K = 0x21,
        I2C_200K = 0x22,
        I2C_400K = 0x23,
        I2CL_1M = 0x44,
        I2CL_3M = 0x45,
        I2CL_5M = 0x46,
    }
    public enum Config : int
    {
        MODE = 0xE000,
        BITRATE = 0xE001,
        I2C_SLAVE_ADDR = 0xE002,
        SETCARD = 0xE003,
        RESET = 0xE004
    }
    public PipeLin()
        : base()
    {
        m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
        m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
    }
    // Retrieves/Sets the data parameters X.
    public DataParams_t DataParams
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
    [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_PipeLin_Init", CallingConvention = CallingConvention.Winapi)]
    private static extern ushort phbalReg_PipeLin_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, byte bMode, ushort wTxBufSize, IntPtr pTxBuffer);

    ~PipeLin()
    {
        if (m_pDataParamsInt.IsAllocated)
            m_pDataParamsInt.Free();
        if (m_pTxBuffer.IsAllocated)
            m_pTxBuffer.Free();
    }
}


/// <summary>
/// Socket layer; both the response buffer and the 400-byte WSA data block stay pinned for native
/// use.
/// </summary>
public class SocketWin : Generic
{
    private byte[] m_bTxBuffer;
    private GCHandle m_pTxBuffer;

    private byte[] m_bWSADATA;
    private GCHandle m_pWSADATA;

    private DataParams_t[] m_DataParamsInt;
    // CONSTANTS

    const byte TX_TWO_CARDS = 0x80;     //  Bit7 Tx TWO_CARDS indicator

    public enum Mode : byte
    {
        RAW = 0,
        RS232 = 1,
        I2C = 2,
        SPI = 3,
        }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataParams_t
    {
        public ushort wId;                          // ID of this layer
        public IntPtr wsaData;                       // pointer to WSAData[400]
        public IntPtr pSocketHostName;               // pointer to Host name or IP address
        public IntPtr pSocketPortName;               // pointer to Port name of TargetBoard
        public IntPtr pUserName;                     // pointer to User name as prefix of TCP stream (i.e. 1>ABCD)
        public uint dwServerSocket;                 // raw handle of communication services / not visible / unsigned
        public IntPtr pTxBuffer;                     // Buffer to store responses from TargetBoard
        public ushort wTxBufSize;                   // Size of response buffer
        public byte bMode;                          // Mode configuration
        public byte bConfigValue;                   // Config value
        public byte bI2cSlaveAddr;                  // config value: I2C address
    }

        /// <summary>
        /// Initializes a RS or I2C or LIN connection.
        /// </summary>
        /// <param name="Mode">Type of interface to use.</param>
        /// <param name="wTxBufferSize">The size of the send and receive buffers.</param>
        /// 
        public Status_t Init(SocketWin.Mode Mode, int wTxBufferSize)
    {

        // Size of the block handed to native code for WSA startup data; the struct comment
        // describes it as WSAData[400].
        ushort WSA_BUFFERSIZE = 400;

        if (m_pTxBuffer.IsAllocated)
            m_pTxBuffer.Free();
        // Both pins are freed before new ones are made, so repeating Init leaks neither handle.
        if (m_pWSADATA.IsAllocated)
            m_pWSADATA.Free();

        m_bTxBuffer = new byte[wTxBufferSize];                                  //Config BAL - Set TxBufferSize
        m_pTxBuffer = GCHandle.Alloc(m_bTxBuffer, GCHandleType.Pinned); //Config BAL - Point pRxBuffer

        m_bWSADATA = new byte[WSA_BUFFERSIZE];                                  //Config BAL - Set WsaSize
        m_pWSADATA = GCHandle.Alloc(m_bWSADATA, GCHandleType.Pinned); //Config BAL - Point pRxBuffer
        return (Status_t)phbalReg_SocketWin_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), (byte)Mode, (ushort)wTxBufferSize, m_pTxBuffer.AddrOfPinnedObject(), WSA_BUFFERSIZE, m_pWSADATA.AddrOfPinnedObject());
    }

    // Config class to set the RX, TX config parameter
    public class RxTxConfig_t
    {
        // Constructor method
        public RxTxConfig_t(SocketWin.RxTx Tx, SocketWin.RxTx Rx, bool DualCards)
        {
            // Same layout as the pipe layer: Tx in bits 8-15, Rx in bits 0-7, bit 15 for dual
            // cards.
            Config = (byte)Tx << 8;
            Config |= (byte)Rx;
            if (DualCards)
                Config |= 0x8000;   // Dual Card Mode MSB is set
        }

        // Implicit conversion of RxTxConfig_t to int
        static public implicit operator int(RxTxConfig_t status)
        {
            return status.Config;
        }

        // Exposed config value variable
        private int Config;
    }

    public enum RxTx : byte
    {
        RXTX_MIFARE_106 = 0,
        RXTX_MIFARE_212 = 1,
        RXTX_MIFARE_424 = 2,
        RXTX_MIFARE_848 = 3,
        RXTX_TYPEB_106 = 4,
        RXTX_TYPEB_212 = 5,
        RXTX_TYPEB_424 = 6,
        RXTX_TYPEB_848 = 7,
        RXTX_FELICA_212 = 8,
        RXTX_FELICA_424 = 9,
        RXTX_I15693_1OO4 = 10,
        RXTX_I15693_1OO256 = 11
    }

    public enum BitRate : int
    {
        RS232_9600 = 0,
        RS232_19200 = 1,
        RS232_38400 = 2,
        RS232_57600 = 3,
        RS232_115200 = 4,
        RS232_128000 = 5,
        RS232_230400 = 6,
        RS232_460800 = 7,
        RS232_921600 = 8,
        RS232_1228800 = 9,
        SPI_10K = 0x10,
        SPI_100K = 0x11,
        SPI_1M = 0x12,
        SPI_3M = 0x13,
        SPI_5M = 0x14,
        SPI_8M = 0x15,
        I2C_10K = 0x20,
        I2C_100K = 0x21,
        I2C_200K = 0x22,
        I2C_400K = 0x23,
        I2CL_1M = 0x44,
        I2CL_3M = 0x45,
        I2CL_5M = 0x46,
        }

    public enum Config : int
    {
        MODE = 0xE000,
        BITRATE = 0xE001,
        I2C_SLAVE_ADDR = 0xE002,
        SETCARD = 0xE003,
        RESET = 0xE004
    }

    public SocketWin()
        : base()
    {
        m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
        m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
    }

    // Retrieves/Sets the data parameters X.
    public DataParams_t DataParams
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

    [DllImport("ObsariaRdLib.dll", EntryPoint = "phbalReg_SocketWin_Init", CallingConvention = CallingConvention.Winapi)]
    private static extern ushort phbalReg_SocketWin_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, byte bMode, ushort wTxBufSize, IntPtr pTxBuffer, ushort wWsaBufferSize, IntPtr pWsaBuffer);

    ~SocketWin()
    {
        if (m_pDataParamsInt.IsAllocated)
            m_pDataParamsInt.Free();
        if (m_pTxBuffer.IsAllocated)
            m_pTxBuffer.Free();
        if (m_pWSADATA.IsAllocated)
            m_pWSADATA.Free();
    }

}

}
