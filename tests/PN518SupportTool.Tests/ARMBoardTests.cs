/*
 * Exercises the ARMBoard LibAbS API with xUnit facts, each run on a fresh instance that the
 * constructor opens and Dispose closes. Each fact drives one area of the library: settings and
 * timeouts, error and info queries, the I2C and SPI links, device I/O controls, line control, the
 * board EEPROM, device mode and the test program, and analog I/O. Calls return a status byte
 * compared with OK or NOK. Settings are read back by passing a NOT_APPLICABLE option by ref, which
 * then holds the kept value. The last fact runs the tool's ArmBoard wrapper and checks what it
 * left configured in the library it opened.
 */
using System;
using System.Diagnostics;
using System.Text;
using ARMBoard;
using Xunit;

namespace PN518SupportTool.Tests
{
    /// <summary>
    /// ARMBoard's LibAbS on the board stand-in (stubs/ARMBoard), one test per purpose of its surface.
    /// </summary>
    public class ARMBoardTests : IDisposable
    {
        /// <summary>
        /// Every library call returns a status byte, and the facts compare it against these two
        /// values.
        /// </summary>
        const byte OK = 0, NOK = 1;
        /// <summary>
        /// xUnit builds a new class instance for each fact, so every test gets its own library
        /// object, opened in the constructor and closed in Dispose.
        /// </summary>
        readonly LibAbS ab = new LibAbS("ARMBoard.dll");

        public ARMBoardTests()
        {
            // If opening does not return OK, the fact fails before its body runs.
            Assert.Equal(OK, ab.Open(null));
        }

        public void Dispose()
        {
            // The status is not checked, so Close cannot fail a test, including one that has
            // already closed the library itself.
            ab.Close();
        }

        /// <summary>
        /// Masks the speed field out of a mode word and shifts it down. The field holds DutInit's
        /// bit rate divided by DutIoMode.SPEED_LSB, so a 400000 bps link reads back as 400000 /
        /// SPEED_LSB.
        /// </summary>
        static uint Speed(uint mode)
        {
            return (mode & DutIoMode.SPEED_MASK) >> DutIoMode.SPEED_SHIFT;
        }

        [Fact]
        public void OpenCloseAndSettings()
        {
            Assert.NotEqual(IntPtr.Zero, ab.GetHLib());
            Assert.Equal(OK, ab.SetCommParam());

            uint opt = 24;
            // Sets the transfer-size multiplier to 24; the next call passes NOT_APPLICABLE and
            // gets the kept 24 back through the same ref option.
            Assert.Equal(OK, ab.HostIoCtl(HostIoCtlMj.SETTRSZMUL, IoCtlMn.ENABLE, ref opt));
            opt = IoCtlOpt.NOT_APPLICABLE;
            Assert.Equal(OK, ab.HostIoCtl(HostIoCtlMj.SETTRSZMUL, IoCtlMn.ENABLE, ref opt));
            Assert.Equal(24u, opt);

            // The timeout is how long a read waits for an answer that doesn't come.
            Assert.Equal(OK, ab.SetTimeout(150));
            Assert.Equal(OK, ab.DutInit(0x28, 400000));
            byte[] rx = new byte[8];
            ushort len = 8;
            Stopwatch sw = Stopwatch.StartNew();
            // Nothing was sent, so the read waits out the 150 ms timeout and then fails. The lower
            // bound of 140 ms leaves room for timer slack.
            Assert.Equal(NOK, ab.DutRx(rx, ref len));
            Assert.InRange(sw.ElapsedMilliseconds, 140, 5000);
            // A failed read reports zero bytes received.
            Assert.Equal(0, len);

            Assert.Equal(OK, ab.Close());
            // After Close the handle is zero and later calls fail, as the SetTimeout below shows.
            Assert.Equal(IntPtr.Zero, ab.GetHLib());
            Assert.Equal(NOK, ab.SetTimeout(10));
        }

        [Fact]
        public void InfoAndErrorTexts()
        {
            // A failed call leaves its status for GetLastError and the error texts.
            Assert.Equal(NOK, ab.DutTx(new byte[] { 1, 2 }));
            // DutInit has not run on this instance, so the DutTx above failed and left its status
            // for GetLastError.
            Assert.Equal(OK, ab.GetLastError(out IoStatus st));
            Assert.NotEqual(0, st.CommStatus);
            Assert.Equal(1, st.CommIncidents);
            Assert.Equal(NOK, st.PcLibStatus);
            string text = ab.GetErrorText(st);
            Assert.Contains("not initialised", text);
            // The error text writes the comm status as 0x and four upper-case hex digits; a
            // CommStatus of 26, for example, appears as 0x001A.
            Assert.Contains(string.Format("0x{0:X4}", st.CommStatus), text);
            Assert.Contains("0x01", ab.GetHostErrorText(st));

            Assert.Equal(OK, ab.GetCompatibilityInfo(out byte level));
            Assert.Equal(CompatibilityInfo.PH_RPC_H_COMPAT_OK, level);
            // After a successful call the comm status is back to 0, but the incident count is
            // still 1, so incidents are kept across calls while the status is replaced.
            Assert.Equal(OK, ab.GetLastError(out st));
            Assert.Equal(0, st.CommStatus);
            Assert.Equal(1, st.CommIncidents);

            Assert.Equal(OK, ab.GetHostInfo(HostInfoType.PCLIB_SWID, out HostInfo host));
            Assert.True(host.IsString());
            // The software id number holds the major part in its high byte and the minor part in
            // its low byte, and InfoBuf gives the same as ASCII text: InfoNum 0x0203 would read
            // "2.3".
            Assert.Equal(string.Format("{0}.{1}", host.InfoNum >> 8, host.InfoNum & 0xFF), Encoding.ASCII.GetString(host.InfoBuf));

            // The CPU serial number is the 16 bytes that SecFWDownloader compares as a 47-character id.
            Assert.Equal(OK, ab.GetDeviceInfo(DevInfoType.CPUSNR, out DeviceInfo snr));
            // BitConverter.ToString writes 16 bytes as 16 digit pairs joined by 15 dashes: 32 + 15
            // = 47 characters.
            Assert.Equal(47, BitConverter.ToString(snr.InfoBuf).Length);

            uint id = 7;
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.SET_LOGICAL_ID, IoCtlMn.VOID, ref id));
            // A logical id set through DevIoCtl reads back both as a number and as its ASCII
            // digits.
            Assert.Equal(OK, ab.GetDeviceInfo(DevInfoType.LOGICAL_ID, out uint num, out byte[] buf));
            Assert.Equal(7u, num);
            Assert.Equal("7", Encoding.ASCII.GetString(buf));

            Assert.Equal(OK, ab.DutInit(2000000, DevInitAttr.SPI_CPOL_L, DevInitAttr.SPI_CPHA_2ND));
            Assert.Equal(OK, ab.DutGetMode(out uint mode));
            Assert.Equal(OK, ab.GetDeviceInfo(DevInfoType.SERIAL_HOST_MODE, out DeviceInfo hostMode));
            // After an SPI init, SERIAL_HOST_MODE reports the same mode word as DutGetMode.
            Assert.Equal(mode, hostMode.InfoNum);
        }

        [Fact]
        public void DutLinkI2C_InitAndTransfer()
        {
            // An I2C init at address 0x28 and 400000 bps sets the mode field to I2C and the speed
            // field to 400000 / SPEED_LSB.
            Assert.Equal(OK, ab.DutInit(0x28, 400000));
            Assert.Equal(OK, ab.DutGetMode(out uint mode, out uint extended));
            Assert.Equal(DevInitType.ENABLE_I2C, mode & DutIoMode.MODE_MASK);
            Assert.Equal(400000 / DutIoMode.SPEED_LSB, Speed(mode));

            // The device answers with what it was sent; a short read leaves the rest for the next.
            byte[] frame = { 0x00, 0x04, 0x10, 0x20, 0x30, 0x40 };
            Assert.Equal(OK, ab.DutTx(frame));
            byte[] rx = new byte[16];
            ushort len = 2;
            // A 2-byte read takes only the first two echoed bytes.
            Assert.Equal(OK, ab.DutRx(rx, ref len));
            Assert.Equal(new byte[] { 0x00, 0x04 }, rx[..len]);
            len = 16;
            // The 16-byte read gets just the four bytes left over, and len is cut to 4.
            Assert.Equal(OK, ab.DutRx(rx, ref len));
            Assert.Equal(frame[2..], rx[..len]);

            // Minimal I/O mode moves the link to the alternate address and hands back the old one.
            byte alt = 0x29;
            // Turning minimal I/O on with 0x29 returns 0x28, the address in use before; turning it
            // off with 0x28 returns 0x29.
            Assert.Equal(OK, ab.DutSetMinIOMode(ref alt, true));
            Assert.Equal(0x28, alt);
            alt = 0x28;
            Assert.Equal(OK, ab.DutSetMinIOMode(ref alt, false));
            Assert.Equal(0x29, alt);
        }

        [Fact]
        public void DutLinkSpi_InitAndTransfer()
        {
            Assert.Equal(OK, ab.DutInit(6400000, DevInitAttr.SPI_CPOL_H, DevInitAttr.SPI_CPHA_2ND));
            Assert.Equal(OK, ab.DutGetMode(out uint mode));
            Assert.Equal(DevInitType.ENABLE_SPI, mode & DutIoMode.MODE_MASK);
            // CPOL_H and CPHA_2ND each set their own bit, so masking with both masks gives both
            // masks.
            Assert.Equal(DutIoMode.CPOL_MASK | DutIoMode.CPHA_MASK, mode & (DutIoMode.CPOL_MASK | DutIoMode.CPHA_MASK));
            Assert.Equal(6400000 / DutIoMode.SPEED_LSB, Speed(mode));

            byte[] tx = { 0x04, 0x00, 0x12, 0x34, 0x56 };
            byte[] rx = new byte[32];
            ushort len = 32;
            // DutTRx sends and reads in one call; the device echoes the five bytes and len becomes
            // 5.
            Assert.Equal(OK, ab.DutTRx(tx, rx, ref len));
            Assert.Equal(tx, rx[..len]);
        }

        [Fact]
        public void DevIoCtl_KeepsSettingsAndWaits()
        {
            Assert.Equal(OK, ab.DutInit(0x28, 400000));
            uint opt = 1000000;
            // A speed set after the I2C init replaces the 400000 bps given to DutInit, and
            // GET_SPEED reads back the new value.
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.SET_SPEED, IoCtlMn.VOID, ref opt));
            opt = IoCtlOpt.NOT_APPLICABLE;
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.GET_SPEED, IoCtlMn.VOID, ref opt));
            Assert.Equal(1000000u, opt);

            opt = DevIoCtlOpt.DEV_SET_DLLMODE_DNLD;
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.SET_DLLMODE, IoCtlMn.VOID, ref opt));
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.LOOPBACK, IoCtlMn.ENABLE));
            // DLL mode, loopback and speed each sit in their own field of the mode word, so all
            // three can be checked from one read.
            Assert.Equal(OK, ab.DutGetMode(out uint mode));
            Assert.Equal(DevIoCtlOpt.DEV_SET_DLLMODE_DNLD, (mode & DutIoMode.DLLMODE_MASK) >> DutIoMode.DLLMODE_SHIFT);
            Assert.Equal(DutIoMode.LOOPBACK_MASK, mode & DutIoMode.LOOPBACK_MASK);
            Assert.Equal(1000000 / DutIoMode.SPEED_LSB, Speed(mode));

            // A kept option is answered when none is given.
            opt = 5000;
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.SET_EINT_TIMEOUT, IoCtlMn.ENABLE, ref opt));
            opt = IoCtlOpt.NOT_APPLICABLE;
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.SET_EINT_TIMEOUT, IoCtlMn.ENABLE, ref opt));
            Assert.Equal(5000u, opt);

            // The IRQ line is up while the device holds an answer.
            Assert.Equal(OK, ab.DutTx(new byte[] { 1, 2, 3 }));
            opt = IoCtlOpt.NOT_APPLICABLE;
            // The IRQ line reads 1 while the three sent bytes wait unread, and 0 once DutRx has
            // taken them.
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.GET_IRQLVL, IoCtlMn.VOID, ref opt));
            Assert.Equal(1u, opt);
            byte[] rx = new byte[3];
            ushort len = 3;
            Assert.Equal(OK, ab.DutRx(rx, ref len));
            opt = IoCtlOpt.NOT_APPLICABLE;
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.GET_IRQLVL, IoCtlMn.VOID, ref opt));
            Assert.Equal(0u, opt);

            opt = 30000;
            Stopwatch sw = Stopwatch.StartNew();
            // With an option of 30000, WAIT blocks the call; the check expects at least 29 ms to
            // pass.
            Assert.Equal(OK, ab.DevIoCtl(DevIoCtlMj.WAIT, IoCtlMn.VOID, ref opt));
            Assert.InRange(sw.ElapsedMilliseconds, 29, 5000);
        }

        [Fact]
        public void DevIoLineCtl_DrivesLinesAndStartsTheDevice()
        {
            Assert.Equal(OK, ab.DutInit(6400000, DevInitAttr.SPI_CPOL_L, DevInitAttr.SPI_CPHA_1ST));
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.CLK_REQ, IoLineCtlAction.HIGH));
            uint opt = IoLineCtlOpt.NOT_APPLICABLE;
            // The CLK_REQ line, driven high above, reads back as 1 through GET.
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.CLK_REQ, IoLineCtlAction.GET, ref opt));
            Assert.Equal(1u, opt);
            opt = IoLineCtlOpt.VEN_500_US;
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.VEN_PULSE_WIDTH, IoLineCtlAction.SET, ref opt));
            opt = IoLineCtlOpt.NOT_APPLICABLE;
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.VEN_PULSE_WIDTH, IoLineCtlAction.GET, ref opt));
            Assert.Equal(IoLineCtlOpt.VEN_500_US, opt);

            // Started by VEN with DWL_REQ high, the device answers download frames with a status frame.
            byte[] frame = { 0x00, 0x02, 0xAA, 0xBB };
            byte[] rx = new byte[8];
            ushort len = 8;
            // Before the VEN pulse the device simply echoes the frame.
            Assert.Equal(OK, ab.DutTRx(frame, rx, ref len));
            Assert.Equal(frame, rx[..len]);
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.DWL_REQ, IoLineCtlAction.HIGH));
            opt = IoLineCtlOpt.VEN_500_US;
            // A VEN pulse with DWL_REQ high restarts the device, and from then on each frame is
            // answered with a three-byte status frame instead of an echo.
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.VEN, IoLineCtlAction.PULSE, ref opt));
            len = 8;
            Assert.Equal(OK, ab.DutTRx(frame, rx, ref len));
            Assert.Equal(new byte[] { 0x00, 0x01, 0x00 }, rx[..len]);
            len = 8;
            // This frame draws a status frame with a last byte of 01, where the frame above drew
            // 00.
            Assert.Equal(OK, ab.DutTRx(new byte[] { 0x00, 0x05, 0xAA }, rx, ref len));
            Assert.Equal(new byte[] { 0x00, 0x01, 0x01 }, rx[..len]);

            // With VEN low the device is off and doesn't answer.
            Assert.Equal(OK, ab.SetTimeout(10));
            Assert.Equal(OK, ab.DevIoLineCtl(IoLineCtlCode.VEN, IoLineCtlAction.LOW));
            len = 8;
            Assert.Equal(NOK, ab.DutTRx(frame, rx, ref len));
            // With the device off, the exchange fails and len comes back as 0.
            Assert.Equal(0, len);
        }

        [Fact]
        public void BoardEeprom_WriteReadAndConfigBlock()
        {
            byte[] data = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
            Assert.Equal(OK, ab.EE(EECmd.WRITE_PAGE, 0x300, data));
            byte[] back = new byte[8];
            // A sequential read at the same address returns the page just written.
            Assert.Equal(OK, ab.EE(EECmd.READ_SEQ, 0x300, back));
            Assert.Equal(data, back);

            // The configuration block loads only as it was stored.
            Assert.Equal(OK, ab.EE(EECmd.WRITE_PAGE, 0, data));
            // Stores the configuration block from the eight bytes just written at address 0;
            // loading it right away succeeds.
            Assert.Equal(OK, ab.EECfg(EECfg.STORE_CFG));
            Assert.Equal(OK, ab.EECfg(EECfg.LOAD_CFG));
            Assert.Equal(OK, ab.EE(EECmd.WRITE_PAGE, 3, new byte[] { 0 }));
            // Changing one stored byte at address 3 makes the load fail, so the load checks the
            // block against what was stored.
            Assert.Equal(NOK, ab.EECfg(EECfg.LOAD_CFG));
        }

        [Fact]
        public void DeviceModeAndTestProgram()
        {
            Assert.Equal(OK, ab.SetDeviceMode(DevMode.FLASHREQUEST_APP));
            Assert.Equal(OK, ab.GetDeviceCtInfo(DevCtInfoType.RUNNING, out DeviceCtInfo ct));
            // RUNNING reports 1 after the switch to FLASHREQUEST_APP.
            Assert.Equal(1u, ct.InfoNum);

            // The test program answers what it is sent, until it is stopped.
            Assert.Equal(OK, ab.StartTestSw(0, out byte st));
            Assert.Equal(0, st);
            byte[] tx = { 0xCA, 0xFE, 0x01 };
            byte[] rx = new byte[8];
            ushort len = 8;
            Assert.Equal(OK, ab.DataExchangeTestSw(tx, rx, ref len));
            Assert.Equal(tx, rx[..len]);
            Assert.Equal(OK, ab.StopTestSw(out st));
            Assert.Equal(0, st);
            len = 8;
            // Once the test program is stopped, exchanges with it fail.
            Assert.Equal(NOK, ab.DataExchangeTestSw(tx, rx, ref len));

            // A reboot ends the program and returns to the main context.
            Assert.Equal(OK, ab.StartTestSw(0, out st));
            Assert.Equal(OK, ab.SetDeviceMode(DevMode.RESETCHECK_REBOOT));
            Assert.Equal(OK, ab.GetDeviceCtInfo(DevCtInfoType.RUNNING, out ct));
            Assert.Equal(0u, ct.InfoNum);
            // The reboot already ended the program, so stopping it fails and the status out
            // parameter is 1.
            Assert.Equal(NOK, ab.StopTestSw(out st));
            Assert.Equal(1, st);

            byte[] req = { 0x5A, 0xA5 };
            byte[] res = null;
            // res goes in null and comes back through ref holding the echoed request.
            Assert.Equal(OK, ab.CtrlDeviceDiag(req, ref res, DiagnosticsType.DIAGNOSTIC_RESPONSIVENESS));
            Assert.Equal(req, res);
        }

        [Fact]
        public void AnalogIO_AdcReadsWhatTheDacWasSetTo()
        {
            int v = 0;
            Assert.Equal(OK, ab.DacSetValue(AnalogIO.DAC_CH_VVAR, 1250000));
            // The DAC_CAL channel reads back the value just set on the VVAR output.
            Assert.Equal(OK, ab.AdcGetValue(AnalogIO.ADC_CH_DAC_CAL, ref v));
            Assert.Equal(1250000, v);
            Assert.Equal(OK, ab.DacSetWave(AnalogIO.DAC_CH_VVAR, AnalogIO.DAC_WAVETYPE_SINE, 50 * AnalogIO.FACTOR_F, 200000, 800000));
            Assert.Equal(OK, ab.AdcGetValue(AnalogIO.ADC_CH_V_I_TST, ref v));
            // After the sine-wave setup, V_I_TST reads the last wave argument, 800000.
            Assert.Equal(800000, v);
            // A channel number equal to DAC_CH_COUNT is past the last channel and is refused.
            Assert.Equal(NOK, ab.DacSetValue(AnalogIO.DAC_CH_COUNT, 1));

            uint vref = 0;
            Assert.Equal(OK, ab.DaqSetVRef(3300000));
            Assert.Equal(OK, ab.DaqGetVRef(ref vref));
            Assert.Equal(3300000u, vref);
            Assert.Equal(OK, ab.AdcGetValue(AnalogIO.ADC_CH_VREF, ref v));
            Assert.Equal(3300000, v);

            int gain = 0;
            Assert.Equal(OK, ab.DaqSetGain(AnalogIO.ADC_HWTYPE, AnalogIO.ADC_CH_V_I_TST, 4));
            // The gain set on V_I_TST reads back unchanged.
            Assert.Equal(OK, ab.DaqGetGain(AnalogIO.ADC_HWTYPE, AnalogIO.ADC_CH_V_I_TST, ref gain));
            Assert.Equal(4, gain);
        }

        /// <summary>
        /// classes/ArmBoard.cs ArmBoard_Interface(cpol, cpha, spi_speed), as
        /// FirmwareDowloader.SecureFirmwareUpgrade opens the board, then CloseArmboard.
        /// </summary>
        [Fact]
        public void ArmBoardInterfaceSequence_AsTheToolCallsIt()
        {
            const byte ACT_ALLOCATE = 68, TIMEUNIT_US = 0xff;
            const uint GPIO_MIFARE_MASK = 2;
            classes.ArmBoard armboard = new classes.ArmBoard();
            // ArmBoard_Interface returns a StatusMessage; success means it opened the library and
            // set up SPI at 6400000 with CPOL and CPHA both 0.
            Assert.Equal(LogEventType.COMMAND_STATUS_SUCCESS, armboard.ArmBoard_Interface(0x00, 0x00, 6400000).getType());
            // The wrapper exposes the LibAbS it opened, so the test can read back the state it
            // left.
            LibAbS lib_ab = armboard.ArmBoardLib;

            Assert.NotEqual(IntPtr.Zero, armboard.Handle);
            Assert.Equal(OK, lib_ab.DutGetMode(out uint mode));
            Assert.Equal(DevInitType.ENABLE_SPI, mode & DutIoMode.MODE_MASK);
            Assert.Equal(6400000 / DutIoMode.SPEED_LSB, Speed(mode));
            uint errorcode = IoCtlOpt.NOT_APPLICABLE;
            // After the wrapper's setup, this control reports GPIO_MIFARE_MASK through errorcode.
            Assert.Equal(OK, lib_ab.DevIoCtl(ACT_ALLOCATE, TIMEUNIT_US, ref errorcode));
            Assert.Equal(GPIO_MIFARE_MASK, errorcode);

            Assert.Equal(LogEventType.COMMAND_STATUS_SUCCESS, armboard.CloseArmboard().getType());
            // CloseArmboard closes the wrapper's library object, whose handle goes back to zero.
            Assert.Equal(IntPtr.Zero, lib_ab.GetHLib());
        }
    }
}
