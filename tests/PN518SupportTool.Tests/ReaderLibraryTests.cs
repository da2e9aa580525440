/*
 * Exercises the BraviNor reader-library wrappers the way the tool's classes call them: register
 * and E2PROM access, RF configurations, field control, LPCD, and card activation for ISO 14443 A
 * and B, FeliCa and ISO 15693. Each test gets a fresh bus and HAL from the constructor and picks
 * the card in the field through phStub_SetCard, which it can change mid-test. Dispose closes the
 * port and clears the card, so no test sees another's card or open port. Several tests share the
 * helpers ActivateLayer3A and ActivateLayer4A; the second needs a card already selected by the
 * first.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using BraviNor;
using BraviNor.Bal;
using BraviNor.Hal;
using Xunit;

namespace PN518SupportTool.Tests
{
    /// <summary>
    /// BraviNor's wrappers of the reader library as the tool's classes/ call them, on the reader
    /// stand-in (stubs/ObsariaRdLib) over the board stand-in. Each test opens its own board the way
    /// BoardCommunication.BALInit, HardwareLayerPN518.OSALInit and HALInit do, and sets the card in
    /// the field with the stand-in's phStub_SetCard.
    /// </summary>
    public class ReaderLibraryTests : IDisposable
    {
        [DllImport("ObsariaRdLib.dll")]
        static extern void phStub_SetCard(string card);

        /// <summary>
        /// A default Status_t is the success value every call is compared with; TIMEOUT is the
        /// HAL's no-answer status, which the tests expect whenever no card, or no card of the
        /// loaded type, replies.
        /// </summary>
        static readonly Status_t OK = new Status_t();
        static readonly Status_t TIMEOUT = new Status_t(Error_CompCode.HAL, Error_Comm.TIMEOUT);
        /// <summary>
        /// Card descriptions start with a type letter; the tests expect CARD_A's UID and
        /// application IDs, and CARD_V's UID and block data, to be the hex fields read back below.
        /// </summary>
        const string CARD_A = "A:04A1B2C3D4E5F6:0100001020304A5B6C";
        const string CARD_V = "V:0B1122334455E0E0:0A0B0C0D1A1B1C1D";

        readonly Abend bal = new Abend();
        readonly Pn5180 hal = new Pn5180();

        /// <summary>
        /// Order matters: the bus must be initialised and its port open before HAL Init binds to
        /// it. The card is then set to "" so each test starts with an empty field.
        /// </summary>
        public ReaderLibraryTests()
        {
            Assert.Equal(OK, bal.Init("ARMBoard.dll"));
            Assert.Equal(OK, bal.OpenPort());
            Assert.Equal(OK, new BraviNor.Osal.Generic().WinOs_Init());
            Assert.Equal(OK, hal.Init(bal, null, 300, 300));
            phStub_SetCard("");
        }

        public void Dispose()
        {
            bal.ClosePort();
            phStub_SetCard(null);
        }

        static byte[] Hex(string s) => Convert.FromHexString(s);

        /// <summary>
        /// Register 0x1D is read as the RF status, and only the TX RF status bit is kept.
        /// </summary>
        bool FieldIsOn()
        {
            Assert.Equal(OK, hal.ReadRegister(0x1D, out uint rfStatus));
            return (rfStatus & Pn5180.RF_STATUS_TX_RF_STATUS_MASK) != 0;
        }

        /// <summary>
        /// PAL14443A.activateLayer3A with protocol loading and REQA (anticollision and select per
        /// cascade level), on the field that RFField(ON) switches on.
        /// </summary>
        BraviNor.palI14443p3a.Sw ActivateLayer3A(out byte[] atqa, out byte sak)
        {
            // Protocol settings are applied before the field is switched on, so the card sees a
            // type A field from the start.
            var pal3a = new BraviNor.palI14443p3a.Sw();
            Assert.Equal(OK, pal3a.Init(hal));
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.ISO14443_A_PICC));
            Assert.Equal(OK, hal.FieldOn());

            Assert.Equal(OK, pal3a.RequestA(out atqa));
            byte[] uidOut = new byte[4];
            sak = 0;
            // Cascade levels 0x93, 0x95 and 0x97 step by 2. Anticollision repeats until NVB
            // reaches 0x40, all 40 bits known, and the next level is taken only while SAK bit 0x04
            // reports the UID as incomplete. For a 7-byte UID this stops after 0x95.
            for (byte level = 0x93; level <= 0x97; level += 2)
            {
                byte nvb = 0;
                while (nvb != 0x40)
                    Assert.Equal(OK, pal3a.Anticollision(level, uidOut, nvb, out uidOut, out nvb));
                Assert.Equal(OK, pal3a.Select(level, uidOut, out sak));
                if ((sak & 0x04) == 0)
                    break;
            }
            return pal3a;
        }

        /// <summary>
        /// PAL14443A.activateLayer4A(0) on the selected card; gives the ISO 14443-4 layer that
        /// PAL144434.dataExchange uses.
        /// </summary>
        BraviNor.palI14443p4.Sw ActivateLayer4A(out byte[] ats)
        {
            // Both layers are initialised on the same HAL; pal4a does the activation and returns
            // the ATS, and pal4 is what the tests then exchange blocks through.
            var pal4a = new BraviNor.palI14443p4a.Sw();
            var pal4 = new BraviNor.palI14443p4.Sw();
            Assert.Equal(OK, pal4a.Init(hal));
            Assert.Equal(OK, pal4.Init(hal));
            Assert.Equal(OK, pal4a.ActivateCard(8, 0x00, 0, 0, out ats));
            return pal4;
        }

        [Fact]
        public void RegisterWriteRead_SoftResetRestoresDefaults()
        {
            Assert.Equal(OK, hal.WriteRegister((byte)0x11, 0x12345678));
            Assert.Equal(OK, hal.ReadRegister(0x11, out uint value));
            Assert.Equal(0x12345678u, value);

            // writeRegister with a mask: read, merge, write back.
            uint merged = (0x0000FF00 & 0x0000AB00) | (~0x0000FF00u & value);
            Assert.Equal(OK, hal.WriteRegister((byte)0x11, merged));
            Assert.Equal(OK, hal.ReadRegister(0x11, out value));
            Assert.Equal(0x1234AB78u, value);

            // softReset: register 0 bit 0x100 resets every register and switches the field off.
            Assert.Equal(OK, hal.FieldOn());
            Assert.Equal(OK, hal.WriteRegister((byte)0x00, 0x00000100));
            Assert.Equal(OK, hal.ReadRegister(0x11, out value));
            Assert.Equal(0u, value);
            Assert.False(FieldIsOn());
        }

        [Fact]
        public void EepromWriteRead_AndOutOfRange()
        {
            // LPCD_Ref_threshold_config writes 7 bytes at SystemConfiguration + 30; GetLPCD_Config reads them.
            byte[] lpcd = { 0x34, 0x12, 0x05, 0x08, 0x00, 0x01, 0x02 };
            Assert.Equal(OK, hal.WriteE2prom((byte)(0x16 + 30), lpcd, (byte)lpcd.Length));
            Assert.Equal(OK, hal.ReadE2Prom((byte)(0x16 + 30), out byte[] read, 7));
            Assert.Equal(lpcd, read);

            // DPC_EnableDisable: one byte read, bit 0 set, written back.
            Assert.Equal(OK, hal.ReadE2Prom(0x59, out read, 1));
            read[0] |= 0x01;
            Assert.Equal(OK, hal.WriteE2prom(0x59, read, 1));
            Assert.Equal(OK, hal.ReadE2Prom(0x59, out byte[] dpc, 1));
            Assert.Equal(0x01, dpc[0]);

            // 0xFC plus 8 bytes reaches past the byte address 0xFF, and the write is refused as an
            // invalid parameter.
            Assert.Equal(Error_Param.INVALID_PARAMETER, hal.WriteE2prom(0xFC, new byte[8], 8).Error);
            Assert.Equal(Error_Param.INVALID_PARAMETER, hal.ReadE2PromNegative(0x00, 4).Error);
        }

        [Fact]
        public void RfConfiguration_UpdateRetrieveLoad()
        {
            // readRegister(register, protocol): size, then records of address + value LSB first.
            Assert.Equal(OK, hal.RetrieveRFconfigSize(0x80, out byte[] count));
            // Each record is 5 bytes, one address byte and four value bytes, so rx[5 * i] is the
            // address of record i.
            Assert.Equal(4, count[0]);
            Assert.Equal(OK, hal.RetrieveRFConfig(0x80, out byte[] rx, count[0]));
            Assert.Equal(new byte[] { 0x11, 0x12, 0x1A, 0x22 }, Enumerable.Range(0, 4).Select(i => rx[5 * i]));

            // writeRegister(register, protocol, value, all ones): index, address, value LSB first.
            byte[] update = { 0x00, 0x18, 0x78, 0x56, 0x34, 0x12 };
            Assert.Equal(OK, hal.UpdateRFConfig(update, 6));
            Assert.Equal(OK, hal.RetrieveRFconfigSize(0x00, out count));
            Assert.Equal(OK, hal.RetrieveRFConfig(0x00, out byte[] tx, count[0]));
            // The record for register 0x18 is looked up by address, because its position in
            // configuration 0x00 is not fixed; the four bytes after its address must equal the
            // value written.
            int at = 5 * Enumerable.Range(0, count[0]).First(i => tx[5 * i] == 0x18);
            Assert.Equal(update[2..], tx[(at + 1)..(at + 5)]);

            // ISO14443A_LoadProtocol_Selected_datarate(0): both configurations go into the registers.
            Assert.Equal(OK, hal.LoadRFConfig(0x00, 0x80));
            Assert.Equal(OK, hal.ReadRegister(0x18, out uint value));
            Assert.Equal(0x12345678u, value);
            Assert.Equal(OK, hal.ReadRegister(0x1A, out value));
            // Record 2 starts at byte 10, so its value sits at bytes 11 to 14; BitConverter reads
            // them in machine order, which matches the LSB-first records on a little-endian
            // machine.
            Assert.Equal(BitConverter.ToUInt32(rx, 5 * 2 + 1), value);

            // A register that the configuration does not hold is not added.
            Assert.Equal(Error_Param.INVALID_PARAMETER, hal.UpdateRFConfig(new byte[] { 0x00, 0x11, 1, 0, 0, 0 }, 6).Error);
            Assert.Equal(Error_Param.INVALID_PARAMETER, hal.LoadRFConfig(0x80, 0x00).Error);
        }

        [Fact]
        public void FieldOnOffReset_AndTheFieldRegisterBits()
        {
            phStub_SetCard(CARD_A);
            var pal3a = new BraviNor.palI14443p3a.Sw();
            Assert.Equal(OK, pal3a.Init(hal));
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.ISO14443_A_PICC));

            Assert.False(FieldIsOn());
            // RequestA is tried before FieldOn to show that, with the field off, the same call
            // gets no answer.
            Assert.Equal(TIMEOUT, pal3a.RequestA(out byte[] atqa));   // with the field off nothing answers
            Assert.Equal(OK, hal.FieldOn());
            Assert.True(FieldIsOn());
            Assert.Equal(OK, pal3a.RequestA(out atqa));

            // RFField(OFF): FieldOff, then GPIO3 as output (0x05) and low (0x07).
            Assert.Equal(OK, hal.FieldOff());
            Assert.False(FieldIsOn());
            // In this test the RF status read by FieldIsOn follows bit 0x04 of register 0x07 after
            // register 0x05 sets it up, and not only FieldOn and FieldOff.
            Assert.Equal(OK, hal.WriteRegister((byte)0x05, 0x00000004));
            Assert.Equal(OK, hal.WriteRegister((byte)0x07, 0x00000004));
            Assert.True(FieldIsOn());
            Assert.Equal(OK, hal.WriteRegister((byte)0x07, 0x00000000));
            Assert.False(FieldIsOn());

            Assert.Equal(OK, hal.FieldReset());
            Assert.True(FieldIsOn());
            Assert.Equal(OK, pal3a.RequestA(out atqa));
        }

        [Fact]
        public void LpcdConfiguration_KeptAndDetection()
        {
            // configLPCD(standby mode) sets, among others, the mode as DPC_TIME and the detection time, then calls Lpcd.
            Assert.Equal(OK, hal.LPCD_SetConfig(Pn5180.LpcdConfig.DPC_TIME, (ushort)Pn5180.LpcdMode.POWERDOWN));
            Assert.Equal(OK, hal.LPCD_SetConfig(Pn5180.LpcdConfig.TIME_TO_DETECT, 200));
            Assert.Equal(OK, hal.LPCD_GetConfig(Pn5180.LpcdConfig.LPCD_MODE, out ushort mode));
            Assert.Equal((ushort)Pn5180.LpcdMode.POWERDOWN, mode);
            Assert.Equal(OK, hal.LPCD_GetConfig(Pn5180.LpcdConfig.TIME_TO_DETECT, out ushort time));
            Assert.Equal(200, time);

            // With no card, set by the constructor, Lpcd times out; once CARD_V is in the field it
            // succeeds.
            Assert.Equal(TIMEOUT, hal.Lpcd());
            phStub_SetCard(CARD_V);
            Assert.Equal(OK, hal.Lpcd());
        }

        [Fact]
        public void TypeA_ActivationToLayer4_AndExchange()
        {
            phStub_SetCard(CARD_A);
            var pal3a = ActivateLayer3A(out byte[] atqa, out byte sak);
            var pal4 = ActivateLayer4A(out byte[] ats);

            Assert.Equal(new byte[] { 0x44, 0x00 }, atqa);   // double-size UID, bit frame anticollision
            Assert.Equal(0x20, sak);   // complete, ISO 14443-4
            var dataParams = pal3a.DataParams;
            Assert.Equal(Hex("04A1B2C3D4E5F6"), dataParams.abUid.Take(dataParams.bUidLength));
            // The first ATS byte is its length byte, so it must equal the array length.
            Assert.Equal(ats[0], ats.Length);

            // dataExchange: the card answers GetApplicationIDs with status 00 and its AIDs.
            Assert.Equal(OK, pal4.Exchange(0, new byte[] { 0x6A }, out byte[] rx));
            Assert.Equal(Hex("000100001020304A5B6C"), rx);
            Assert.Equal(OK, pal4.Exchange(0, new byte[] { 0x60 }, out rx));
            Assert.Equal(new byte[] { 0x1C }, rx);

            // deselectCard: the card leaves layer 4 and answers no more blocks.
            Assert.Equal(OK, pal4.Deselect());
            // After Deselect the exchange times out and leaves rx null rather than empty.
            Assert.Equal(TIMEOUT, pal4.Exchange(0, new byte[] { 0x6A }, out rx));
            Assert.Null(rx);
        }

        [Fact]
        public void TypeA_HaltedCardAnswersWakeUpOnly()
        {
            phStub_SetCard("A:11223344");
            var pal3a = ActivateLayer3A(out _, out _);
            Assert.Equal(Hex("11223344"), pal3a.DataParams.abUid.Take(pal3a.DataParams.bUidLength));

            // haltA, then activateLayer3A with REQA (ActivateLayer3) or WUPA.
            Assert.Equal(OK, pal3a.HaltA());
            // A halted card ignores REQA, and atqa comes back as two zero bytes; WUPA still
            // reaches it.
            Assert.Equal(TIMEOUT, pal3a.RequestA(out byte[] atqa));
            Assert.Equal(new byte[2], atqa);
            Assert.Equal(OK, pal3a.WakeUpA(out atqa));
            Assert.Equal(new byte[] { 0x04, 0x00 }, atqa);
        }

        [Fact]
        public void TypeB_RequestAndAttrib()
        {
            phStub_SetCard("B:A1B2C3D4");
            var pal3b = new BraviNor.Iso14443p3bLayer.Sw();
            Assert.Equal(OK, pal3b.Init(hal));

            // ActivateCard_ISO14443B
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.ISO14443B_TYPE));
            Assert.Equal(OK, hal.FieldOn());
            Assert.Equal(OK, pal3b.RequestB(0, 0, 0, out byte[] atqB));
            Assert.Equal(12, atqB.Length);
            // The ATQB is 12 bytes: 0x50, then the four PUPI bytes the card was given.
            Assert.Equal(Hex("50A1B2C3D4"), atqB[..5]);

            byte[] other = (byte[])atqB.Clone();
            // Flipping the first PUPI byte addresses another card, so Attrib gets no answer; the
            // true ATQB then succeeds.
            other[1] ^= 0xFF;
            Assert.Equal(TIMEOUT, pal3b.Attrib(other, 0x02, 0, 0, 0, out byte mbli));
            Assert.Equal(OK, pal3b.Attrib(atqB, 0x02, 0, 0, 0, out mbli));
        }

        [Fact]
        public void Felica_ReqCGivesIDmPMm()
        {
            phStub_SetCard("F:0102030405060708A0A1A2A3A4A5A6A7");
            var palFelica = new BraviNor.palFelica.Sw();
            Assert.Equal(OK, palFelica.Init(hal));

            // LoadProtocol(3, 1), RFField(ON), then getIDmPMm(1).
            Assert.Equal(OK, hal.LoadRFConfig(1 + 7, (1 + 7) | 0x80));
            Assert.Equal(OK, hal.FieldOn());
            Assert.Equal(OK, hal.SetConfig(Config.TX_DATARATE_FRAMING, 1));
            Assert.Equal(OK, palFelica.ReqC(new byte[] { 0xFF, 0xFF }, BraviNor.palFelica.Slots.One_Slot, out byte[] rx));
            // The 16 bytes received are the IDm followed by the PMm.
            Assert.Equal(Hex("0102030405060708A0A1A2A3A4A5A6A7"), rx);
        }

        [Fact]
        public void Iso15693_InventoryOneAndSixteenSlots()
        {
            phStub_SetCard(CARD_V);
            var pal = new BraviNor.PalIso15693.Sw();
            Assert.Equal(OK, pal.Init(hal));
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.SLI15693_TAG));
            Assert.Equal(OK, hal.FieldOn());

            // ISO15693_Inventory with one slot (flags 0x36).
            Assert.Equal(OK, pal.Inventory(0x36, 0, null, 0, out byte dsfid, out byte[] uid));
            Assert.Equal(Hex("0B1122334455E0E0"), uid);

            // With 16 slots (0x16) the UID's low nibble (0xB) is the slot: EOFs reach it.
            Assert.Equal(TIMEOUT, pal.Inventory(0x16, 0, null, 0, out dsfid, out uid));
            int eofs = 0;
            Status_t s;
            // Inventory itself covers slot 0 and times out; each SendEof moves on one slot, so the
            // UID's low nibble 0xB is reached on the 11th EOF. The loop stops at 16 so a missing
            // answer cannot spin forever.
            do { s = pal.SendEof(0, out dsfid, out uid, out byte[] eof); eofs++; } while (!s.Equals(OK) && eofs < 16);
            Assert.Equal(0x0B, eofs);
            Assert.Equal(Hex("0B1122334455E0E0"), uid);
        }

        [Fact]
        public void Iso15693_InventoryReadAndReadSingleBlock()
        {
            phStub_SetCard(CARD_V);
            var pal = new BraviNor.PalIso15693.Sw();
            var al = new BraviNor.Iso15693.SoftwareIso15693();
            Assert.Equal(OK, pal.Init(hal));
            Assert.Equal(OK, al.Init(pal));
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.SLI15693_TAG));
            Assert.Equal(OK, hal.FieldOn());

            // InventoryRead15693: flags 0x76 (option: block security status first), block 0.
            Assert.Equal(OK, pal.InventoryRead(0x76, 0, null, 0, 0x00, 0x01, out byte[] uid, out byte[] data));
            Assert.Equal(Hex("0B1122334455E0E0"), uid);
            Assert.Equal(Hex("000A0B0C0D"), data);
            Assert.Equal(OK, pal.FastInventoryRead(0x36, 0, null, 0, 0x01, 0x01, out uid, out data));
            Assert.Equal(Hex("1A1B1C1D"), data);

            // ALSLI15693.ReadSingleBlock, addressed to the tag found.
            Assert.Equal(OK, al.ReadSingleBlock(BraviNor.Iso15693.Generic.Option.DEFAULT, 1, out byte[] block));
            Assert.Equal(Hex("1A1B1C1D"), block);
            // Block 2 fails, and the additional info 0x10 is what the test expects for a block the
            // tag does not have.
            Assert.NotEqual(OK, al.ReadSingleBlock(BraviNor.Iso15693.Generic.Option.DEFAULT, 2, out block));
            Assert.Equal(0x10, pal.DataParams.wAdditionalInfo);   // block not available
        }

        [Fact]
        public void Desfire_ApplicationIDs()
        {
            phStub_SetCard(CARD_A);
            ActivateLayer3A(out _, out _);
            var pal4 = ActivateLayer4A(out _);
            var palMifare = new BraviNor.palMifare.Sw();
            var alMfdf = new BraviNor.alMfdf.Sw();
            Assert.Equal(OK, palMifare.Init(hal, pal4));
            Assert.Equal(OK, alMfdf.Init(palMifare));

            Assert.Equal(OK, alMfdf.GetApplicationIDs(out byte[] aids));
            Assert.Equal(Hex("0100001020304A5B6C"), aids);

            // The same UID without application IDs: after reactivating both layers,
            // GetApplicationIDs succeeds with an empty list.
            phStub_SetCard("A:04A1B2C3D4E5F6");
            ActivateLayer3A(out _, out _);
            ActivateLayer4A(out _);
            Assert.Equal(OK, alMfdf.GetApplicationIDs(out aids));
            Assert.Empty(aids);
        }

        [Fact]
        public void BoardLibraryMissing_BusInitFails()
        {
            Abend other = new Abend();
            Assert.NotEqual(OK, other.Init("NoSuchBoard.dll"));
            Assert.NotEqual(OK, other.OpenPort());

            // Without its board the chip is out of reach.
            Assert.Equal(OK, bal.ClosePort());
            Assert.Equal(Error_CompCode.BAL, hal.ReadRegister(0x00, out _).CompCode);
        }

        [Fact]
        public void NoCardOrAnotherType_TimeOut()
        {
            var pal = new BraviNor.PalIso15693.Sw();
            Assert.Equal(OK, pal.Init(hal));
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.ISO14443_A_PICC));
            Assert.Equal(OK, hal.FieldOn());

            // ISO14443A_ReqA: a raw REQA through the HAL, no card in the field.
            Assert.Equal(TIMEOUT, hal.Exchange(0, new byte[] { 0x26 }, out byte[] atqa));
            // A raw HAL exchange with no answer leaves atqa null, whereas a failed Inventory below
            // leaves uid empty.
            Assert.Null(atqa);

            // ISO15693_Inventory without loading its protocol: the chip still speaks type A.
            phStub_SetCard(CARD_V);
            Assert.Equal(TIMEOUT, pal.Inventory(0x36, 0, null, 0, out _, out byte[] uid));
            Assert.Empty(uid);
            // Only after the ISO 15693 settings are applied does the same Inventory find CARD_V.
            Assert.Equal(OK, hal.ApplyProtocolSettings(CardType.SLI15693_TAG));
            Assert.Equal(OK, pal.Inventory(0x36, 0, null, 0, out _, out uid));
        }
    }
}
