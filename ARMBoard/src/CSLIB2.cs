/*
 * Declares the internal contract for a board access library and a plain status record. Its section
 * comments group the calls into host control, DUT interface transfers and direct device control.
 * Every member except Init and GetErrorText returns a byte. Query results come back through out or
 * ref parameters.
 */
namespace ARMBoard {
    using System;

    internal interface ILibAbS {
        /// <summary>
        /// Init returns nothing, unlike the other members, and takes no device name, which Open
        /// takes separately.
        /// </summary>
        void Init(string libName);
        byte Open(string devName);
        byte Close();
        /// <summary>
        /// The timeout is a UInt16, so it ranges from 0 to 65535 milliseconds, about 65.5 seconds
        /// at most.
        /// </summary>
        byte SetTimeout(UInt16 timeoutMilliseconds);
        byte GetCompatibilityInfo(out byte cptLvl);
        byte GetLastError(out IoStatus ioStatus);
        string GetErrorText(IoStatus ioStatus);
        	//Debug Processor Control
        byte HostIoCtl(byte ctrlMj, byte ctrlMn, ref UInt32 ctrlOpt);
        byte HostIoCtl(byte ctrlMj, byte ctrlMn);
        byte GetHostInfo(byte infoType, out HostInfo hostInfo);
        /// <summary>
        /// The overload above fills a HostInfo value; this one must assign a count and a byte array
        /// back to the caller.
        /// </summary>
        byte GetHostInfo(byte infoType, out UInt32 infoNum, out byte[] infoBuf);
        	//Device Control via DUT Processor Interface (SPI,UART,(I2C))
        byte DutInit();
        byte DutInit(UInt32 devSpeed);
        byte DutInit(byte devAddr, UInt32 devSpeed);
        byte DutInit(UInt32 devSpeed, byte clkPol, byte clkPha);
        byte DutInit(byte ioFn, byte devAddr, UInt32 devSpeed, byte clkPol, byte clkPha);
        byte DutGetMode(out UInt32 ifMode);
        byte DutGetMode(out UInt32 ifModeBasic, out UInt32 ifModeExtended);
        /// <summary>
        /// The caller passes rxLength in with rxBuf, and the implementation may overwrite it, so
        /// read it back after the call.
        /// </summary>
        byte DutRx(byte[] rxBuf, ref UInt16 rxLength);
        byte DutTx(byte[] txBuf);
        byte DutTx(byte[] txBuf, ref UInt16 txLength);
        byte DutTRx(byte[] txBuf, byte[] rxBuf, ref UInt16 rxLength);
        byte DutTRx(byte[] txBuf, ref UInt16 txLength, byte[] rxBuf, ref UInt16 rxLength);
        	//Direct Device Control
        byte DevIoCtl(byte ctrlMj, byte ctrlMn, ref UInt32 ctrlOpt);
        byte DevIoCtl(byte ctrlMj, byte ctrlMn);
        byte DevIoLineCtl(byte ctrlMj, byte ctrlAction, ref UInt32 ctrlOpt);
        byte DevIoLineCtl(byte ctrlMj, byte ctrlAction);
        byte DutSetMinIOMode(ref byte altAddr, bool activationState);
        byte SetCommParam();
        byte GetDeviceInfo(byte infoType, out UInt32 infoNum, out byte[] infoBuf);
        byte GetDeviceInfo(byte infoType, out DeviceInfo devInfo);
        /// <summary>
        /// resBuf is a ref array, so the implementation may replace the caller's array outright
        /// rather than only fill it.
        /// </summary>
        byte CtrlDeviceDiag(byte[] reqBuf, ref byte[] resBuf, byte diagJob);
        byte SetDeviceMode(byte deviceMode);
        byte GetDeviceCtInfo(byte infoType, out UInt32 infoNum, out byte[] infoBuf);
        byte GetDeviceCtInfo(byte infoType, out DeviceCtInfo devInfo);
        byte EECfg(byte eeCmd);
        byte EE(byte eeCmd, UInt16 eeAddr, byte[] eeBuf);
        byte AdcGetValue(byte channelID, ref Int32 daqVal);
        byte DacSetValue(byte channelID, Int32 newValue);
        byte DacSetWave(byte channelID, byte waveType, UInt32 waveFrequency,
                Int32 waveAmplitude, Int32 waveOffset);
        byte DaqGetVRef(ref UInt32 vrefVal);
        byte DaqSetVRef(UInt32 vrefVal);
        byte DaqSetGain(byte hwType, byte channelID, Int32 gainVal);
        byte DaqGetGain(byte hwType, byte channelID, ref Int32 gainVal);
        /// <summary>
        /// Start and stop each report a status byte through an out parameter besides the byte
        /// return value.
        /// </summary>
        byte StartTestSw(UInt32 startParam, out byte startStatus);
        byte StopTestSw(out byte stopStatus);
        /// <summary>
        /// Here the caller states txLength explicitly; the overload below takes no txLength.
        /// </summary>
        byte DataExchangeTestSw(byte[] txBuf, UInt16 txLength, byte[]
              rxBuf, ref UInt16 rxLength);
        byte DataExchangeTestSw(byte[] txBuf, byte[] rxBuf, ref UInt16 rxLength);
    }

    /// <summary>
    /// This value type holds four UInt16 fields and one byte, so each assignment copies all five.
    /// </summary>
    internal struct IoStatusS
    {
        public UInt16 Cs;
        public UInt16 Ci;
        public UInt16 LTx;
        public UInt16 LRx;
        public byte Hs;
    };
}
