/*
 * Exercises the support tool's logic layer end to end through the reader library's card setting.
 * Each test gets a freshly initialised tool, may set the card in the field and switch the field
 * on, then calls one job's method and checks the StatusMessage it returns. Helpers unwrap the
 * message tree: StatusMessage, then Message by KeyMessage, then an output or input parameter's
 * bytes. They also turn register bytes into numbers, while Ok asserts success and passes the
 * message on so calls can chain. Several tests change outside state (the configuration XML files,
 * the boards the process can open, temporary files) and restore it in finally blocks, so a failed
 * assertion still leaves the next test a working setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ARMBoard;
using BraviNor;
using PN518SupportTool.classes;
using Xunit;
using Pn5180 = BraviNor.Hal.Pn5180;

namespace PN518SupportTool.Tests
{
    /// <summary>
    /// The tool's logic layer as the window drives it: new classes.PN518SupportTool(),
    /// initSupportTool (configuration files, board, chip and protocol layers), then the job's
    /// method, on the board and reader stand-ins. The card in the field is set with the reader
    /// stand-in's phStub_SetCard (hex bytes as the card sends them).
    /// </summary>
    public class SupportToolTests : IDisposable
    {
        /// <summary>
        /// Bound directly from the reader library so the tests can choose the card in the field;
        /// the string takes the form the CARD_ constants use: type letter, colon, then hex fields.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        static extern void phStub_SetCard(string card);

        const string CARD_A = "A:04112233445566:010000020000";     // 7-byte UID, two DESFire AIDs
        /// <summary>
        /// The hex after the colon holds the PUPI A1B2C3D4 that TypeB_Activate_AndExchange expects,
        /// and 112233 comes back in that test's exchange answer 00112233.
        /// </summary>
        const string CARD_B = "B:A1B2C3D4:112233";
        const string CARD_F = "F:0102030405060708A0A1A2A3A4A5A6A7";  // IDm, PMm
        /// <summary>
        /// Reversing the UID bytes gives E004010203040506, the MSB-first form the ISO 15693 test
        /// expects; both Hex and Card drop the underscores first.
        /// </summary>
        const string CARD_V = "V:060504030201_04E0:0A0B0C0D1A1B1C1D"; // UID LSB first; answers in slot 6 of 16
        const LogEventType OK = LogEventType.COMMAND_STATUS_SUCCESS;

        readonly classes.PN518SupportTool tool = new classes.PN518SupportTool();
        /// <summary>
        /// The status messages of the constructor's initSupportTool call, kept so
        /// Init_LoadsConfigurationAndConnectsBoard can inspect them.
        /// </summary>
        readonly List<StatusMessage> init;

        /// <summary>
        /// xUnit creates a new instance of this class for every test, so this constructor and
        /// Dispose run around each test and each one starts on a newly initialised tool.
        /// </summary>
        public SupportToolTests()
        {
            phStub_SetCard("");
            init = tool.initSupportTool();
        }

        public void Dispose()
        {
            // closePort releases the board so the next test's init can open it again, and the card
            // setting is cleared after that.
            tool.closePort();
            phStub_SetCard(null);
        }

        /// <summary>
        /// Parses hex while ignoring underscores, so the grouped CARD_ strings can be compared byte
        /// for byte; for example "060504030201_04E0" becomes eight bytes.
        /// </summary>
        static byte[] Hex(string s) => Convert.FromHexString(s.Replace("_", ""));

        static StatusMessage Ok(StatusMessage s)
        {
            // The failure text joins the message's information and status, so a failed test shows
            // which step failed and why.
            Assert.True(s.getType() == OK, s.getInformation() + " (" + s.getStatus() + ")");
            return s;
        }

        /// <summary>
        /// Walks a status message down to one output's raw bytes: first the sub-message with the
        /// given key, then that message's output of the given type.
        /// </summary>
        static byte[] Output(StatusMessage s, KeyMessage key, OutputType type) => s.getMessage(key).getOutput(type).getParameterValue();

        /// <summary>
        /// Takes the first output of a message, for keys whose output is not fetched by type.
        /// </summary>
        static byte[] FirstOutput(Message m) => m.getOutput()[0].getParameterValue();

        /// <summary>
        /// Reads back what a call sent rather than what it received, by input parameter name, for
        /// example "Value" or "pInstrPayLoad".
        /// </summary>
        static byte[] Input(StatusMessage s, KeyMessage key, string name) => s.getMessage(key).getInput(name).getParameterValue();

        static void Card(string card) => phStub_SetCard(card.Replace("_", ""));

        /// <summary>
        /// Single throws if no register, or more than one, has that name, so a renamed register in
        /// the XML makes the test fail at once.
        /// </summary>
        Register Reg(string name) => tool.getRegisterList().Single(r => r.getName() == name);

        /// <summary>
        /// Picks one protocol of an RF configuration register by its index in the register's
        /// protocol list; for example, index 0x00 is the one TX_DATA_MOD reads as 0x16.
        /// </summary>
        static Protocol Prot(Register reg, byte index) => reg.getListProtocol().Keys.Single(p => p.getIndex() == index);

        /// <summary>The register value as the window shows it (DISPLAY_READREGISTER, MSB first).</summary>
        uint Read(Register reg)
        {
            return PN518GUI_Tools.convertToUint(Output(Ok(tool.readRegister(reg, null)), KeyMessage.DISPLAY_READREGISTER, OutputType.REGISTER_CONTENT));
        }

        uint ReadRf(Register reg, Protocol prot)
        {
            // With a protocol given, readRegister answers under DISPLAY_READE2 with the protocol's
            // stored configuration value rather than the live register.
            return PN518GUI_Tools.convertToUint(Output(Ok(tool.readRegister(reg, prot)), KeyMessage.DISPLAY_READE2, OutputType.REGISTER_CONTENT));
        }

        byte ReadE2(byte address)
        {
            // ReadEEPROM hands the byte back through its out parameter; its status is only
            // checked.
            Ok(tool.ReadEEPROM(address, out byte data));
            return data;
        }

        void FieldOn()
        {
            Ok(tool.RFField(RFfieldState.ON));
            // RFField switches the field on the chip, and setRFState records it in the tool. The
            // tool refuses transactions while its recorded state is OFF, as the soft reset test
            // shows.
            tool.setRFState(RFfieldState.ON);
        }

        static string ConfigDir(string folder)
        {
            string assembly = typeof(classes.PN518SupportTool).Assembly.Location;
            // Goes one level above the folder holding the tool's assembly, so "ConfigurationXML"
            // resolves to a sibling of that folder.
            return Path.Combine(Directory.GetParent(Path.GetDirectoryName(assembly)).FullName, folder);
        }

        [Fact]
        public void Init_LoadsConfigurationAndConnectsBoard()
        {
            // One status message per init step; all fourteen must succeed for the tool to reach
            // CONNECTED.
            Assert.Equal(14, init.Count);
            Assert.All(init, s => Ok(s));
            Assert.Equal(SystemState.CONNECTED, tool.getState());
            Assert.Equal(0x1D, Reg("RF_STATUS").getAddress());
            Assert.Equal(new[] { "BUSY", "AUX1", "AUX2" }, tool.getOutputPin().Select(p => p.getName()));
            Assert.Equal(2, tool.getAnalogTestSignal().Count);
            Assert.Equal(new[] { "Disabled", "Transceive" }, tool.getDebugSignalGroup().Select(g => g.getName()));
            Assert.True(File.Exists(Path.Combine(ConfigDir("Examples"), "EMVCo_Polling.bin")));

            // Closing drops the connection; the next init opens the board again.
            Ok(tool.closePort());
            Assert.Equal(SystemState.NOT_CONNECTED, tool.getState());
            // A second initSupportTool on the same tool object reconnects after closePort.
            Assert.All(tool.initSupportTool(), s => Ok(s));
            Assert.Equal(SystemState.CONNECTED, tool.getState());
        }

        [Fact]
        public void Init_NoBoard_StopsAtBoardStep()
        {
            // The constructor's connection is closed first, so TakeAllBoards can also take the
            // board this tool held.
            tool.closePort();
            List<LibAbS> taken = TakeAllBoards();
            try
            {
                List<StatusMessage> result = tool.initSupportTool();
                // Init gets through three steps and stops at the fourth, opening the board's port;
                // the failed step is the last message returned.
                Assert.Equal(4, result.Count);
                StatusMessage bal = result.Last();
                Assert.Equal(LogEventType.COMMAND_STATUS_ERROR, bal.getType());
                Assert.Equal(Error_CompCode.BAL, bal.getStatus().CompCode);
                Assert.EndsWith(LogKeyMessage.getLogKey(KeyMessage.BAL_OPENPORT).string_error, bal.getInformation());
                Assert.Equal(SystemState.NOT_CONNECTED, tool.getState());
            }
            finally
            {
                // Closing the taken boards in finally gives them back even when an assertion
                // fails, since later tests need to open one.
                taken.ForEach(ab => ab.Close());
            }
        }

        /// <summary>Another program holds every board the stand-in serves (Open throws when none is left).</summary>
        static List<LibAbS> TakeAllBoards()
        {
            List<LibAbS> taken = new List<LibAbS>();
            // Each turn makes a new LibAbS and opens it. The loop has no condition and ends only
            // when Open throws, returning the boards opened so far but not the one that failed.
            for (LibAbS ab = new LibAbS("ARMBoard.dll"); ; ab = new LibAbS("ARMBoard.dll"))
            {
                try { ab.Open(null); } catch (Exception) { return taken; }
                taken.Add(ab);
            }
        }

        [Fact]
        public void ExampleApplication_RunAfterTheBoardWasTaken_ConnectsAgain()
        {
            List<LibAbS> taken = TakeAllBoards();
            try
            {
                // While every board is held elsewhere, RunApplication throws rather than returning
                // an error status.
                Assert.Throws<Exception>(() => tool.RunApplication());
            }
            finally
            {
                taken.ForEach(ab => ab.Close());
            }
            // Once the boards are closed the same tool connects again with no initSupportTool call
            // in between.
            Ok(tool.RunApplication());
            Assert.Equal(SystemState.EXAMPLE_APPLICATION, tool.getState());
            Ok(tool.CloseConnect());
        }

        [Fact]
        public void Init_MalformedConfigurationFile_StopsBeforeBoard()
        {
            // The port is closed first because each InitStopsOn call runs initSupportTool again on
            // this tool.
            tool.closePort();
            // Cutting the registers file before its first </Register> leaves unclosed XML, so init
            // stops at step 1, loading that file.
            InitStopsOn("registersPN518.xml", 1, good => good.Substring(0, good.IndexOf("</Register>")), "Incorrect XML layout");
            // A data region that lies wholly inside the span of the RF configurations.
            InitStopsOn("E2PromPN518mapping.xml", 2, good => good.Replace("<Region regionName=\"RFConfiguration\"",
                "<Region regionName=\"Inside\" regionOffset=\"0x150\" regionLength=\"0x04\" regionAccess=\"NOT_ACCESSIBLE\" regionType=\"DATA\"></Region>"
                + "<Region regionName=\"RFConfiguration\""), "interweaving of the regions");
        }

        void InitStopsOn(string fileName, int steps, Func<string, string> spoil, string error)
        {
            // This spoils the real configuration file the tool loads, so the original text is
            // restored in finally whatever the outcome.
            string file = Path.Combine(ConfigDir("ConfigurationXML"), fileName);
            string good = File.ReadAllText(file);
            File.WriteAllText(file, spoil(good));
            try
            {
                List<StatusMessage> done = tool.initSupportTool();
                // steps is the number of messages init returns, with the failing one last. A
                // USER_ERROR there means the file was rejected before the board was opened, so the
                // state stays NOT_CONNECTED.
                Assert.Equal(steps, done.Count);
                StatusMessage s = done.Last();
                Assert.Equal(LogEventType.USER_ERROR, s.getType());
                Assert.Contains(error, s.getInformation());
                Assert.Equal(SystemState.NOT_CONNECTED, tool.getState());
            }
            finally
            {
                File.WriteAllText(file, good);
            }
        }

        [Fact]
        public void RfField_OnOffReset_AndSoftReset()
        {
            const uint RF_ON = 1u << 17;   // RF_STATUS: the transmitter's field
            Register rfStatus = Reg("RF_STATUS");
            StatusMessage on = Ok(tool.RFField(RFfieldState.ON));
            Assert.NotNull(on.getMessage(KeyMessage.DISPLAY_FIELDON));
            Assert.Equal(RF_ON, Read(rfStatus) & RF_ON);
            Ok(tool.RFField(RFfieldState.OFF));
            Assert.Equal(0u, Read(rfStatus) & RF_ON);

            // setState forces L4 with no card present, to show that a field RESET returns the tool
            // to CONNECTED and leaves the field on.
            tool.setState(SystemState.L4);
            Ok(tool.RFField(RFfieldState.RESET));
            Assert.Equal(RF_ON, Read(rfStatus) & RF_ON);
            Assert.Equal(SystemState.CONNECTED, tool.getState());

            // A soft reset clears the registers, so the field goes off, and the tool refuses
            // transactions until the field is switched on again.
            Ok(tool.writeRegister(Reg("IRQ_ENABLE"), null, 0x3FF, 0xFFFFFFFF));
            Assert.NotNull(Ok(tool.softReset()).getMessage(KeyMessage.DISPLAY_SOFTRESET));
            Assert.Equal(0u, Read(Reg("IRQ_ENABLE")));
            Assert.Equal(0u, Read(rfStatus) & RF_ON);
            Assert.Equal(RFfieldState.OFF, tool.getRfState());
            // The refusal is a USER_ERROR raised by the tool itself rather than a failed card
            // command, because getRfState is OFF after the reset.
            StatusMessage refused = tool.activateLayer3A(true, true);
            Assert.Equal(LogEventType.USER_ERROR, refused.getType());
            Assert.Contains("RF FIELD", refused.getInformation());
        }

        [Fact]
        public void Register_ReadWrite_WithMask()
        {
            Register irq = Reg("IRQ_ENABLE");
            StatusMessage w = Ok(tool.writeRegister(irq, null, 0xAABBCCDD, 0xFFFFFFFF));
            // The message's "Value" input holds the written value as bytes, MSB first.
            Assert.Equal(Hex("AABBCCDD"), Input(w, KeyMessage.DISPLAY_WRITEREGISTER, "Value"));
            Assert.Equal(0xAABBCCDDu, Read(irq));
            // Only bits set in the mask change. Writing 0x00001200 under mask 0x0000FF00 over
            // 0xAABBCCDD keeps AA, BB and DD and puts 12 in the masked byte, giving 0xAABB12DD.
            Assert.NotNull(Ok(tool.writeRegister(irq, null, 0x00001200, 0x0000FF00)).getMessage(KeyMessage.DISPLAY_WRITEREGISTERMASK));
            Assert.Equal(0xAABB12DDu, Read(irq));

            // An RF configuration register: its value in the protocol's stored configuration.
            Register txMod = Reg("TX_DATA_MOD");
            Protocol a106 = Prot(txMod, 0x00);
            Assert.Equal(0x00000016u, ReadRf(txMod, a106));
            // With a protocol given, the write goes to the stored configuration. It answers under
            // DISPLAY_WRITEE2, or under DISPLAY_WRITEE2MASK when the mask is partial.
            Assert.NotNull(Ok(tool.writeRegister(txMod, a106, 0x11223344, 0xFFFFFFFF)).getMessage(KeyMessage.DISPLAY_WRITEE2));
            Assert.NotNull(Ok(tool.writeRegister(txMod, a106, 0x00000055, 0x000000FF)).getMessage(KeyMessage.DISPLAY_WRITEE2MASK));
            // 0x11223344, then 0x55 under mask 0x000000FF, gives 0x11223355.
            Assert.Equal(0x11223355u, ReadRf(txMod, a106));
            // The protocol at index 0x04 keeps its own value, so the writes changed index 0x00
            // only.
            Assert.Equal(0x00000416u, ReadRf(txMod, Prot(txMod, 0x04)));
        }

        [Fact]
        public void LoadProtocol_AFeliCaB15693_LoadTheirRfConfiguration()
        {
            Register txMod = Reg("TX_DATA_MOD");
            // card type, data rate, the TX configuration it loads
            foreach ((byte type, byte rate, byte tx) in new (byte, byte, byte)[] { (1, 0, 0x00), (2, 0, 0x04), (3, 1, 0x08), (4, 0, 0x0D) })
            {
                // Each stored value is made unique by its TX index (for example 0xC0DE000D for
                // index 0x0D), so reading the live register after LoadProtocol shows which
                // configuration was copied in.
                uint value = 0xC0DE0000u | tx;
                Ok(tool.writeRegister(txMod, Prot(txMod, tx), value, 0xFFFFFFFF));
                StatusMessage s = Ok(tool.LoadProtocol(type, rate));
                // The CardType input echoes the type argument as one byte.
                Assert.Equal(new[] { type }, Input(s, KeyMessage.LOAD_PROTOCOL, "CardType"));
                Assert.Equal(value, Read(txMod));
            }
        }

        [Fact]
        public void Eeprom_ByteReadWrite()
        {
            Ok(tool.WriteEEPROM(0x20, 0x5A));
            Assert.Equal(0x5A, ReadE2(0x20));
            // 0x21 lies next to the written byte and must read 0, showing the write changed one
            // byte only.
            Assert.Equal(0x00, ReadE2(0x21));
            // 0xFF is the top of the byte address range that ReadEEPROM and WriteEEPROM take.
            Ok(tool.WriteEEPROM(0xFF, 0x01));
            Assert.Equal(0x01, ReadE2(0xFF));
        }

        [Fact]
        public void Eeprom_DumpToFile_AndLoadBack()
        {
            // A unique temporary name keeps repeated runs apart; the file is deleted in finally.
            string file = Path.Combine(Path.GetTempPath(), "pn518_dump_" + Guid.NewGuid().ToString("N") + ".xml");
            Register rxWait = Reg("RX_WAIT_CONFIG");
            Protocol b106rx = Prot(rxWait, 0x84);
            try
            {
                Ok(tool.WriteEEPROM(0x30, 0xA5));
                Ok(tool.WriteEEPROM(0x00, 0x7E));   // read-only region: dumped, never written back
                Ok(tool.writeRegister(rxWait, b106rx, 0x01020304, 0xFFFFFFFF));
                Assert.NotNull(Ok(tool.dumpEEPROM()).getMessage(KeyMessage.DISPLAY_DUMP));
                // dumpEEPROM must run before saveEEPROMDump, which writes the dump taken there
                // into the XML file.
                Ok(tool.saveEEPROMDump(file));
                Assert.Contains("<Data dataValue=\"0xA5\"></Data>", File.ReadAllText(file));

                // Every dumped value is overwritten with zero, so the checks after loading pass
                // only if the values came from the file.
                Ok(tool.WriteEEPROM(0x30, 0x00));
                Ok(tool.WriteEEPROM(0x00, 0x00));
                Ok(tool.writeRegister(rxWait, b106rx, 0, 0xFFFFFFFF));
                // loadEEPROMFile reads and checks the file, and loadEEPROM then writes its
                // contents to the chip; these are separate calls.
                Ok(tool.loadEEPROMFile(file));
                Assert.NotNull(Ok(tool.loadEEPROM()).getMessage(KeyMessage.DISPLAY_LOADE2));
                Assert.Equal(0xA5, ReadE2(0x30));
                // Address 0x00 stays 0 because its region is read-only, so the 0x7E in the dump is
                // not written back.
                Assert.Equal(0x00, ReadE2(0x00));
                Assert.Equal(0x01020304u, ReadRf(rxWait, b106rx));

                // A region that READ_EEPROM can't reach, and a dump to a file that isn't .xml.
                File.WriteAllText(file, File.ReadAllText(file).Replace("regionOffset=\"0x59\"", "regionOffset=\"0xF0\""));
                StatusMessage far = tool.loadEEPROMFile(file);
                Assert.Equal(LogEventType.USER_ERROR, far.getType());
                Assert.Contains("address unreachable", far.getInformation());
                // saveEEPROMDump rejects a path with a .txt extension with a USER_ERROR.
                Assert.Equal(LogEventType.USER_ERROR, tool.saveEEPROMDump(Path.ChangeExtension(file, ".txt")).getType());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TypeA_ActivateToLayer4_Exchange_AppIds_Deselect_Halt()
        {
            Card(CARD_A);
            FieldOn();
            // Activating a fresh card gives the ATQA, CARD_A's full 7-byte UID and the SAK, and
            // moves the tool to L3A.
            StatusMessage l3 = Ok(tool.activateLayer3A(true, true));
            Assert.Equal(Hex("0044"), Output(l3, KeyMessage.DISPLAY_ATQA, OutputType.ATQA));
            Assert.Equal(Hex("04112233445566"), Output(l3, KeyMessage.DISPLAY_UID, OutputType.UID));
            Assert.Equal(Hex("20"), Output(l3, KeyMessage.DISPLAY_SAK, OutputType.SAK));
            Assert.Equal(SystemState.L3A, tool.getState());

            // The ATS moves the tool to L4, where getAppIds and dataExchange are then called.
            Assert.Equal(Hex("0578778102"), Output(Ok(tool.activateLayer4A(0)), KeyMessage.DISPLAY_ATS, OutputType.ATS));
            Assert.Equal(SystemState.L4, tool.getState());
            // The AIDs come back as the raw bytes that follow the UID in CARD_A.
            Assert.Equal(Hex("010000020000"), Output(Ok(tool.getAppIds()), KeyMessage.DISPLAY_AIDS, OutputType.AIDS));
            Assert.Equal(Hex("1C"), Output(Ok(tool.dataExchange(Hex("60"), true, true)), KeyMessage.DISPLAY_DATAEXCHANGEL4, OutputType.DATA_L4));
            Ok(tool.deselectCard());
            Assert.Equal(SystemState.IDLE, tool.getState());

            // A deselected or halted card answers WUPA only.
            Assert.Equal(LogEventType.COMMAND_STATUS_ERROR, tool.activateLayer3A(false, true).getType());
            Ok(tool.activateLayer3A(false, false));
            Ok(tool.haltA());
            Assert.Equal(SystemState.IDLE, tool.getState());
            // After HALT, the call with these arguments fails, and the call after it, with
            // different arguments, returns the ATQA again.
            Assert.Equal(LogEventType.COMMAND_STATUS_ERROR, tool.activateCardA(false, false, 0, 0, 0).getType());
            Assert.Equal(Hex("0044"), Output(Ok(tool.activateCardA(false, true, 0, 5, 0)), KeyMessage.DISPLAY_ATQA, OutputType.ATQA));
        }

        [Fact]
        public void TypeA_EndlessReqa_RaisesEachRoundUntilStopped()
        {
            Card(CARD_A);
            FieldOn();
            // The type A protocol is loaded explicitly before the endless REQA run.
            Ok(tool.LoadProtocol(1, 0));
            List<StatusMessage> rounds = new List<StatusMessage>();
            // MessageAdded fires once per round while activateCardA is still looping. Calling
            // setEnduserA(true) on the third round stops the loop, so exactly three rounds are
            // seen.
            tool.MessageAdded += (sender, m) =>
            {
                rounds.Add(m);
                if (rounds.Count == 3) tool.setEnduserA(true);
            };
            StatusMessage last = Ok(tool.activateCardA(true, false, 0, 0, 0));
            Assert.Equal(3, rounds.Count);
            Assert.All(rounds, r => Assert.Equal(Hex("0044"), FirstOutput(r.getMessage(KeyMessage.REQAENDLESS))));
            // All rounds share one counters message, so reading it from the first round shows the
            // final count of 3 with 0 failures.
            Message counters = rounds[0].getMessage(KeyMessage.DISPLAY_ENDLESSREQA);
            Assert.Equal(3u, PN518GUI_Tools.convertToUint(counters.getOutput(OutputType.NUMBER_REQA).getParameterValue()));
            Assert.Equal(0u, PN518GUI_Tools.convertToUint(counters.getOutput(OutputType.NUMBER_REQAFAIL).getParameterValue()));
            // The message returned after the stop carries the final counts for the window.
            Assert.Same(counters, last.getMessage(KeyMessage.DISPLAY_ENDLESSREQA));
        }

        [Fact]
        public void TypeB_Activate_AndExchange()
        {
            Card(CARD_B);
            FieldOn();
            // Activate_ISO14443B takes the tool straight to L4 and reports the PUPI from CARD_B.
            Assert.Equal(Hex("A1B2C3D4"), Output(Ok(tool.Activate_ISO14443B()), KeyMessage.DISPLAY_PUPI, OutputType.PUPI));
            Assert.Equal(SystemState.L4, tool.getState());
            Assert.Equal(Hex("00112233"), Output(Ok(tool.dataExchange(Hex("6A"), true, true)), KeyMessage.DISPLAY_DATAEXCHANGEL4, OutputType.DATA_L4));

            // A single REQB after a field reset: the card answers its ATQB again.
            StatusMessage reqb = Ok(tool.activateCardB(false, true, 0, 5, 0, true));
            // Take(5) compares only the REQB trace's first byte and the four PUPI bytes, ignoring
            // the rest of the answer.
            Assert.Equal(Hex("50A1B2C3D4"), FirstOutput(reqb.OfType<TraceMessage>().Single(m => m.getKey() == KeyMessage.REQB)).Take(5).ToArray());
            // A single REQB leaves the tool at L3B, below the L4 that the full activation reached.
            Assert.Equal(SystemState.L3B, tool.getState());
        }

        [Fact]
        public void FeliCa_IdmPmm()
        {
            Card(CARD_F);
            FieldOn();
            // Loading type 3 at rate 1 comes before getIDmPMm, which returns the 16 bytes after
            // "F:" in CARD_F and sets the state to F.
            Ok(tool.LoadProtocol(3, 1));
            Assert.Equal(Hex(CARD_F.Substring(2)), Output(Ok(tool.getIDmPMm(1, true)), KeyMessage.DISPLAY_IDMPMM, OutputType.IDMPMM));
            Assert.Equal(SystemState.F, tool.getState());
        }

        [Fact]
        public void Iso15693_Inventory_ReadBlock_Exchange()
        {
            Card(CARD_V);
            FieldOn();
            byte[] uid = Hex("E004010203040506");   // shown MSB first
            // With one slot, the UID comes back reversed from CARD_V's LSB-first form, and the
            // tool enters SLITag.
            Assert.Equal(uid, Output(Ok(tool.ISO15693_GetInventory(true, 1)), KeyMessage.DISPLAY_INVENTORY, OutputType.INVENTORY));
            Assert.Equal(SystemState.SLITag, tool.getState());
            Assert.Equal(Hex("1A1B1C1D"), Output(Ok(tool.ReadSLIBlock(1)), KeyMessage.DISPLAY_SLI_BLOCK, OutputType.READ_BLOCK_SLI));
            // The raw exchange answer has a leading 00 before block 0's four bytes 0A0B0C0D from
            // CARD_V.
            Assert.Equal(Hex("000A0B0C0D"), Output(Ok(tool.dataExchange_15693(Hex("022000"), true, true)), KeyMessage.DISPLAY_DATAEXCHANGE15693, OutputType.DATA_XCHG_15693));
            Assert.Equal(uid, Output(Ok(tool.InventoryRead_15693(false, false, false, 0, 0, true)), KeyMessage.DISPLAY_INVENTORY_READ, OutputType.SLI15693_INVENTORYREAD));

            // With 16 slots the tag answers in slot 6: the inventory goes on with EOFs until then.
            Assert.Equal(uid, Output(Ok(tool.ISO15693_GetInventory(true, 0x10)), KeyMessage.DISPLAY_INVENTORY, OutputType.INVENTORY));
        }

        [Fact]
        public void NoCard_ActivationsFailWithTimeout()
        {
            FieldOn();
            Status_t timeout = new Status_t(Error_CompCode.HAL, Error_Comm.TIMEOUT);
            // The three calls run in array order before any check, and each must fail with a HAL
            // timeout status.
            StatusMessage[] tries = { tool.activateLayer3A(true, true), tool.Activate_ISO14443B(), tool.ISO15693_GetInventory(true, 1) };
            foreach (StatusMessage s in tries)
            {
                Assert.Equal(LogEventType.COMMAND_STATUS_ERROR, s.getType());
                Assert.Equal(timeout, s.getStatus());
            }
            // The type A failure is reported on the WUPA step.
            Assert.EndsWith(LogKeyMessage.getLogKey(KeyMessage.WUPA).string_error, tries[0].getInformation());
            Ok(tool.LoadProtocol(3, 1));
            Assert.Equal(LogEventType.COMMAND_STATUS_ERROR, tool.getIDmPMm(1, true).getType());
            // Failed activations leave the tool CONNECTED.
            Assert.Equal(SystemState.CONNECTED, tool.getState());
        }

        [Fact]
        public void Lpcd_Configure_Threshold()
        {
            // Before any Card call this LPCD configuration reports an error; after Card(CARD_A)
            // the same call succeeds.
            StatusMessage none = tool.configLPCD(Pn5180.LpcdMode.POWERDOWN, Pn5180.LpcdOption.NONE, 0, 0, 100, 200);
            Assert.Equal(LogEventType.COMMAND_STATUS_ERROR, none.getType());
            Card(CARD_A);
            StatusMessage found = Ok(tool.configLPCD(Pn5180.LpcdMode.POWERDOWN, Pn5180.LpcdOption.NONE, 0, 0, 100, 200));
            // The LpcdMode input echoes the mode as one byte.
            Assert.Equal(new byte[] { (byte)Pn5180.LpcdMode.POWERDOWN }, Input(found, KeyMessage.DISPLAY_PERFORMLPCD, "LpcdMode"));
            // The power-down time reaches the chip as its LPCD wake-up time.
            object layer = typeof(classes.PN518SupportTool).GetField("PN518", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool);
            Pn5180 hal = (Pn5180)layer.GetType().GetMethod("getHAL").Invoke(layer, null);
            // A default Status_t is the success result of the HAL call, and 100 is the fifth
            // configLPCD argument.
            Assert.Equal(new Status_t(), hal.LPCD_GetConfig(Pn5180.LpcdConfig.SET_LPCD_WAKEUPTIME_MS, out ushort powerDownTime));
            Assert.Equal(100, powerDownTime);

            // Reference (LSB first in the EEPROM), field-on time, threshold, control, GPIO toggles.
            Ok(tool.LPCD_Ref_threshold_config(new byte[] { 0x12, 0x34 }, 0x05, 0x00, 0x10, 0x01, 0x02));
            // The read-back begins with the reference bytes reversed (34 12), then 0x10, 0x05 and
            // 0x00 (the fourth, second and third arguments), then the last two arguments.
            Assert.Equal(Hex("34121005000102"), Output(Ok(tool.GetLPCD_Config()), KeyMessage.DISPLAY_READLPCD, OutputType.NONE));
            // A control value with a reference option set leaves the stored reference as it is.
            Ok(tool.LPCD_Ref_threshold_config(new byte[] { 0x56, 0x78 }, 0x06, 0x01, 0x11, 0x03, 0x04));
            // Every byte but the reference follows the new arguments (11 06 01 03 04), while 34 12
            // stays.
            Assert.Equal(Hex("34121106010304"), Output(Ok(tool.GetLPCD_Config()), KeyMessage.DISPLAY_READLPCD, OutputType.NONE));
        }

        [Fact]
        public void TestSignals_EnableAndRoute()
        {
            Ok(tool.EnableTestSignal(true));
            // Enabling shows as 0xFF at EEPROM address 23, and disabling shows as 0x00.
            Assert.Equal(0xFF, ReadE2(23));

            List<OutputPin> pins = tool.getOutputPin();
            OutputPin busy = pins[0], aux1 = pins[1], aux2 = pins[2];
            // Index 1 is the Transceive group; index 0 is Disabled.
            DebugSignalsGroup transceive = tool.getDebugSignalGroup()[1];
            List<TestSignal> signals = transceive.getTestSignals();
            StatusMessage digital = Ok(tool.routeSignal(transceive,
                new Dictionary<int, TestSignal> { { 1, signals[0] }, { 2, signals[3] } },
                new Dictionary<int, OutputPin> { { 1, aux1 }, { 2, aux2 } }));
            // The routing is checked through the payload that routeSignal sent with EXECUTE_INSTR,
            // not by reading the pins.
            Assert.Equal(Hex("011023"), Input(digital, KeyMessage.EXECUTE_INSTR, "pInstrPayLoad"));

            // The analog payload is always (signal for BUSY, signal for AUX2).
            List<AnalogTestSignal> analog = tool.getAnalogTestSignal();
            // The pins are given as AUX2 then BUSY, yet the payload follows the fixed order above,
            // so the dictionary order does not decide it.
            StatusMessage routed = Ok(tool.routeSignal(new Dictionary<int, AnalogTestSignal> { { 1, analog[0] }, { 2, analog[1] } },
                new Dictionary<int, OutputPin> { { 1, aux2 }, { 2, busy } }));
            Assert.Equal(Hex("0201"), Input(routed, KeyMessage.EXECUTE_INSTR, "pInstrPayLoad"));

            Ok(tool.EnableTestSignal(false));
            Assert.Equal(0x00, ReadE2(23));
        }

        [Fact]
        public void Log_ExportToTextFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "pn518_log_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                FieldOn();
                // No Card call precedes this activation, so it is expected to fail and add an
                // error entry to the log.
                tool.activateLayer3A(true, true);
                Ok(tool.saveLogInformation(file));
                string log = File.ReadAllText(file);
                // The log holds every operation since the tool was created, including the init
                // steps run by the constructor.
                Assert.Contains("OPERATION: BAL Initialization-->COMMAND_STATUS_SUCCESS", log);
                Assert.Contains("NxpRdLib function called: Pn5180.Init  (HAL_INIT)", log);
                Assert.Contains("DETAILS OF THE ERROR:", log);
                Assert.Contains("OPERATION: Saving of the log file-->COMMAND_STATUS_SUCCESS", log);
                Assert.EndsWith("END OF LOG FILE" + Environment.NewLine, log);
                // A path with a .log extension is rejected with a USER_ERROR.
                Assert.Equal(LogEventType.USER_ERROR, tool.saveLogInformation(Path.ChangeExtension(file, ".log")).getType());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
