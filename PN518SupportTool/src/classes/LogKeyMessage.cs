/*
 * Holds one fixed, read-only table that pairs each KeyMessage with three texts, and hands out an
 * entry through getLogKey. The table is built once, when the class is first used, and only the
 * private constructor creates entries, so callers can read entries but can never add or change
 * one. Callers such as ALMFDesFire.ALInit and getAppIds look up their own key after a library
 * call. When the status they hold is not a success, they append "-->" and that entry's
 * string_error to the status information.
 */
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// The texts of each message key: the library function a trace stands for (the log monitor
    /// and the log file print it), and what the status bar shows when the operation succeeded or
    /// failed (an error text is also appended to the information of a failed status).
    /// </summary>
    public class LogKeyMessage
    {
        /// <summary>
        /// Name of the library call that a trace stands for. The name is not unique: RXCRC_CONFIG,
        /// TXCRC_CONFIG, SET_FIELD_RECOVERY_TIME and TXDATARATE_CONFIG all hold Hal.SetConfig, and
        /// the endless polling keys reuse the name of their single-shot call, so a key cannot be
        /// found back from this text. Most DISPLAY_ keys hold an empty string here, but
        /// DISPLAY_READLPCD and DISPLAY_AGC_VALUE name a call.
        /// </summary>
        public readonly string function_name;
        /// <summary>
        /// Text for a successful operation. The DISPLAY_ keys hold short labels here, such as
        /// "ATQA", "UID" or "Application IDs", while the other keys hold full sentences such as
        /// "Board connected".
        /// </summary>
        public readonly string string_success;
        /// <summary>
        /// Text for a failed operation. ALInit and getAppIds append it after "--&gt;" only when the
        /// status type is not COMMAND_STATUS_SUCCESS. With the key GETAPPIDS, for example, a failed
        /// read gets "--&gt;Application IDs could not be read" added to whatever information the
        /// status already holds.
        /// </summary>
        public readonly string string_error;

        /// <summary>
        /// Private, so the table below is the only place that creates entries, and adding a new
        /// message means adding a line to that table.
        /// </summary>
        private LogKeyMessage(string function_name, string string_success, string string_error)
        {
            // All three fields are readonly and are set only here. One entry is shared by every
            // caller that asks for its key, and none of those callers can alter it.
            this.function_name = function_name;
            this.string_success = string_success;
            this.string_error = string_error;
        }

        /// <summary>
        /// The field is static readonly, so the reference cannot be replaced, and the dictionary is
        /// private with only getLogKey reading it, so its content stays as listed. A static field
        /// initialiser runs before the class is first used. A duplicate key in this list would
        /// therefore make the collection initialiser's Add throw, and every access to LogKeyMessage
        /// after that would fail with a TypeInitializationException.
        /// </summary>
        private static readonly Dictionary<KeyMessage, LogKeyMessage> keys = new Dictionary<KeyMessage, LogKeyMessage>()
        {
            { KeyMessage.BAL_INIT, new LogKeyMessage("Bal.Init", "Board library loaded", "Board library could not be loaded") },
            { KeyMessage.BAL_OPENPORT, new LogKeyMessage("Bal.OpenPort", "Board connected", "No board found: check the USB connection") },
            { KeyMessage.BAL_CLOSEPORT, new LogKeyMessage("Bal.ClosePort", "Board disconnected", "Board could not be disconnected") },
            { KeyMessage.DOWNLOADLIB_INIT, new LogKeyMessage("LibDlS.Open", "Download library initialised", "Download library could not be initialised") },
            { KeyMessage.SECURE_FW_UPGRADE, new LogKeyMessage("LibDlS.SendCheckResponse", "Firmware upgraded", "Firmware upgrade failed") },
            { KeyMessage.ABLIB_INTERFACE_INIT, new LogKeyMessage("LibAbS.DutInit", "Board interface initialised", "Board interface could not be initialised") },
            { KeyMessage.PAL144434_INIT, new LogKeyMessage("palI14443p4.Init", "ISO 14443-4 layer initialised", "ISO 14443-4 layer could not be initialised") },
            { KeyMessage.PAL14443A_INIT, new LogKeyMessage("palI14443p3a.Init", "ISO 14443-3A layer initialised", "ISO 14443-3A layer could not be initialised") },
            { KeyMessage.PAL14443B_INIT, new LogKeyMessage("Iso14443p3bLayer.Init", "ISO 14443-3B layer initialised", "ISO 14443-3B layer could not be initialised") },
            { KeyMessage.PAL14444A_INIT, new LogKeyMessage("palI14443p4a.Init", "ISO 14443-4A layer initialised", "ISO 14443-4A layer could not be initialised") },
            { KeyMessage.PALSLI15693_INIT, new LogKeyMessage("PalIso15693.Init", "ISO 15693 layer initialised", "ISO 15693 layer could not be initialised") },
            { KeyMessage.PALFELICA_INIT, new LogKeyMessage("palFelica.Init", "FeliCa layer initialised", "FeliCa layer could not be initialised") },
            { KeyMessage.PALMIFARE_INIT, new LogKeyMessage("palMifare.Init", "Mifare layer initialised", "Mifare layer could not be initialised") },
            { KeyMessage.ALMFDF_INIT, new LogKeyMessage("alMfdf.Init", "DESFire application layer initialised", "Application layer could not be initialised") },
            { KeyMessage.ALSLI15693_INIT, new LogKeyMessage("Iso15693.Init", "ISO 15693 application layer initialised", "ISO 15693 application layer could not be initialised") },
            { KeyMessage.HAL_INIT, new LogKeyMessage("Pn5180.Init", "Front-end initialised", "Front-end could not be initialised") },
            { KeyMessage.OSAL_INIT, new LogKeyMessage("Osal.WinOs_Init", "Operating system layer initialised", "Operating system layer could not be initialised") },
            { KeyMessage.LOAD_PROTOCOL, new LogKeyMessage("Hal.ApplyProtocolSettings", "Protocol loaded", "Protocol could not be loaded") },
            { KeyMessage.SOFT_RESET, new LogKeyMessage("Pn5180.WriteRegister", "Soft reset done", "Soft reset failed") },
            { KeyMessage.REQA, new LogKeyMessage("palI14443p3a.RequestA", "REQA answered", "No answer to REQA") },
            { KeyMessage.WUPA, new LogKeyMessage("palI14443p3a.WakeUpA", "Card A woken up", "No type A card answered") },
            { KeyMessage.REQAENDLESS, new LogKeyMessage("palI14443p3a.RequestA", "REQA answered", "No answer to REQA") },
            { KeyMessage.REQB, new LogKeyMessage("Iso14443p3bLayer.RequestB", "REQB answered", "No answer to REQB") },
            { KeyMessage.REQBENDLESS, new LogKeyMessage("Iso14443p3bLayer.RequestB", "REQB answered", "No answer to REQB") },
            { KeyMessage.ATTRIB, new LogKeyMessage("Iso14443p3bLayer.Attrib", "Card B selected", "ATTRIB failed") },
            { KeyMessage.ANTICOLISSION_L3A, new LogKeyMessage("palI14443p3a.Anticollision", "Anticollision done", "Anticollision failed") },
            { KeyMessage.SELECT_L3A, new LogKeyMessage("palI14443p3a.Select", "Card A selected", "Select failed") },
            { KeyMessage.HALT_A, new LogKeyMessage("palI14443p3a.HaltA", "Card halted", "HALT failed") },
            { KeyMessage.PAL14444A_ACTIVATECARD, new LogKeyMessage("palI14443p4a.ActivateCard", "Card activated to layer 4", "Layer 4 activation failed") },
            { KeyMessage.DATA4, new LogKeyMessage("palI14443p4.Exchange", "Data exchanged", "Data exchange failed") },
            { KeyMessage.RXCRC_CONFIG, new LogKeyMessage("Hal.SetConfig", "RX CRC set", "RX CRC could not be set") },
            { KeyMessage.TXCRC_CONFIG, new LogKeyMessage("Hal.SetConfig", "TX CRC set", "TX CRC could not be set") },
            { KeyMessage.GETAPPIDS, new LogKeyMessage("alMfdf.GetApplicationIDs", "Application IDs read", "Application IDs could not be read") },
            { KeyMessage.DESELECT_CARD, new LogKeyMessage("palI14443p4.Deselect", "Card deselected", "Deselect failed") },
            { KeyMessage.SET_FIELD_RECOVERY_TIME, new LogKeyMessage("Hal.SetConfig", "Field recovery time set", "Field recovery time could not be set") },
            { KeyMessage.FIELD_ON, new LogKeyMessage("Hal.FieldOn", "RF field on", "RF field could not be switched on") },
            { KeyMessage.FIELD_OFF, new LogKeyMessage("Hal.FieldOff", "RF field off", "RF field could not be switched off") },
            { KeyMessage.FIELD_RESET, new LogKeyMessage("Hal.FieldReset", "RF field reset", "RF field could not be reset") },
            { KeyMessage.READ_REGISTER, new LogKeyMessage("Pn5180.ReadRegister", "Register read", "Register could not be read") },
            { KeyMessage.WRITE_REGISTER, new LogKeyMessage("Pn5180.WriteRegister", "Register written", "Register could not be written") },
            { KeyMessage.REQC, new LogKeyMessage("palFelica.ReqC", "FeliCa card answered", "No FeliCa card answered") },
            { KeyMessage.TXDATARATE_CONFIG, new LogKeyMessage("Hal.SetConfig", "Data rate set", "Data rate could not be set") },
            { KeyMessage.CMD_LPCD, new LogKeyMessage("Pn5180.Lpcd", "Low power card detection done", "Low power card detection failed") },
            { KeyMessage.EXECUTE_CMD, new LogKeyMessage("Pn5180.UpdateRFConfig", "Command executed", "Command failed") },
            { KeyMessage.EXECUTE_INSTR, new LogKeyMessage("Pn5180.ExecuteInstruction", "Instruction executed", "Instruction failed") },
            { KeyMessage.CMD_WRITEE2, new LogKeyMessage("Pn5180.WriteE2prom", "EEPROM written", "EEPROM could not be written") },
            { KeyMessage.CMD_READE2, new LogKeyMessage("Pn5180.ReadE2Prom", "EEPROM read", "EEPROM could not be read") },
            { KeyMessage.RETRIEVERFCONFIGSIZE, new LogKeyMessage("Pn5180.RetrieveRFconfigSize", "RF configuration size read", "RF configuration size could not be read") },
            { KeyMessage.RETRIEVERFCONFIG, new LogKeyMessage("Pn5180.RetrieveRFConfig", "RF configuration read", "RF configuration could not be read") },
            { KeyMessage.UPDATERFCONFIG, new LogKeyMessage("Pn5180.UpdateRFConfig", "RF configuration written", "RF configuration could not be written") },
            { KeyMessage.AGC_VALUE, new LogKeyMessage("Pn5180.ReadRegister", "AGC value stored", "AGC value could not be read") },
            { KeyMessage.INVENTORY, new LogKeyMessage("PalIso15693.Inventory", "Tag found", "No ISO 15693 tag answered") },
            { KeyMessage.READ_SLI_BLOCK, new LogKeyMessage("Iso15693.ReadSingleBlock", "Block read", "Block could not be read") },
            { KeyMessage.INVENTORYREAD_15693, new LogKeyMessage("PalIso15693.InventoryRead", "Tag found", "No ISO 15693 tag answered") },
            { KeyMessage.INVENTORYENDLESS_15693, new LogKeyMessage("PalIso15693.InventoryRead", "Tag found", "No ISO 15693 tag answered") },
            { KeyMessage.DATAXCHG_15693, new LogKeyMessage("PalIso15693.Exchange", "Data exchanged", "Data exchange failed") },
            { KeyMessage.DISPLAY_AIDS, new LogKeyMessage("", "Application IDs", "No application IDs") },
            { KeyMessage.DISPLAY_FIELDON, new LogKeyMessage("", "RF field on", "RF field not switched on") },
            { KeyMessage.DISPLAY_FIELDOFF, new LogKeyMessage("", "RF field off", "RF field not switched off") },
            { KeyMessage.DISPLAY_FIELDRESET, new LogKeyMessage("", "RF field reset", "RF field not reset") },
            { KeyMessage.DISPLAY_SOFTRESET, new LogKeyMessage("", "Soft reset", "Soft reset failed") },
            { KeyMessage.DISPLAY_READREGISTER, new LogKeyMessage("", "Register read", "Register not read") },
            { KeyMessage.DISPLAY_WRITEREGISTER, new LogKeyMessage("", "Register written", "Register not written") },
            { KeyMessage.DISPLAY_DESELECTCARD, new LogKeyMessage("", "Card deselected", "Card not deselected") },
            { KeyMessage.DISPLAY_DATAEXCHANGEL4, new LogKeyMessage("", "Card response", "No card response") },
            { KeyMessage.DISPLAY_HALTA, new LogKeyMessage("", "Card halted", "Card not halted") },
            { KeyMessage.DISPLAY_ATQA, new LogKeyMessage("", "ATQA", "No ATQA") },
            { KeyMessage.DISPLAY_UID, new LogKeyMessage("", "UID", "No UID") },
            { KeyMessage.DISPLAY_SAK, new LogKeyMessage("", "SAK", "No SAK") },
            { KeyMessage.DISPLAY_ATS, new LogKeyMessage("", "ATS", "No ATS") },
            { KeyMessage.DISPLAY_IDMPMM, new LogKeyMessage("", "IDm/PMm", "No IDm/PMm") },
            { KeyMessage.DISPLAY_PUPI, new LogKeyMessage("", "PUPI", "No PUPI") },
            { KeyMessage.DISPLAY_PERFORMLPCD, new LogKeyMessage("", "Low power card detection", "Low power card detection failed") },
            { KeyMessage.DISPLAY_ROUTESIGNAL, new LogKeyMessage("", "Test signals routed", "Test signals not routed") },
            { KeyMessage.DISPLAY_READE2, new LogKeyMessage("", "RF configuration register read", "RF configuration register not read") },
            { KeyMessage.DISPLAY_WRITEE2, new LogKeyMessage("", "RF configuration register written", "RF configuration register not written") },
            { KeyMessage.DISPLAY_WRITEREGISTERMASK, new LogKeyMessage("", "Register written with mask", "Register not written") },
            { KeyMessage.DISPLAY_WRITEE2MASK, new LogKeyMessage("", "RF configuration register written with mask", "RF configuration register not written") },
            { KeyMessage.DISPLAY_READLPCD, new LogKeyMessage("Pn5180.ReadE2Prom", "LPCD configuration read", "LPCD configuration not read") },
            { KeyMessage.DISPLAY_DUMP, new LogKeyMessage("", "EEPROM dumped", "EEPROM dump failed") },
            { KeyMessage.DISPLAY_LOADE2, new LogKeyMessage("", "EEPROM loaded", "EEPROM load failed") },
            { KeyMessage.DISPLAY_CONFIGXMLFILEREGISTERS, new LogKeyMessage("", "Register file loaded", "Register file not loaded") },
            { KeyMessage.DISPLAY_CONFIGXMLFILETESTSIGNALS, new LogKeyMessage("", "Test signal file loaded", "Test signal file not loaded") },
            { KeyMessage.DISPLAY_CONFIGXMLFILEE2, new LogKeyMessage("", "EEPROM mapping file loaded", "EEPROM mapping file not loaded") },
            { KeyMessage.DISPLAY_FILELOADE2, new LogKeyMessage("", "EEPROM file read", "EEPROM file not read") },
            { KeyMessage.DISPLAY_SAVEEEPROMDUMP, new LogKeyMessage("", "EEPROM dump saved", "EEPROM dump not saved") },
            { KeyMessage.DISPLAY_SAVELOGFILE, new LogKeyMessage("", "Log saved", "Log not saved") },
            { KeyMessage.DISPLAY_ENDLESSREQA, new LogKeyMessage("", "REQA polling ended", "REQA polling failed") },
            { KeyMessage.DISPLAY_ENDLESSREQB, new LogKeyMessage("", "REQB polling ended", "REQB polling failed") },
            { KeyMessage.DISPLAY_AGC_VALUE, new LogKeyMessage("Pn5180.ReadRegister", "AGC value", "AGC value not read") },
            { KeyMessage.DISPLAY_CURRENT_ITVDD, new LogKeyMessage("", "ITVDD value", "ITVDD value not set") },
            { KeyMessage.DISPLAY_INVENTORY, new LogKeyMessage("", "Inventory", "No tag in inventory") },
            { KeyMessage.DISPLAY_SLI_BLOCK, new LogKeyMessage("", "Block", "No block") },
            { KeyMessage.DISPLAY_INVENTORY_READ, new LogKeyMessage("", "Inventory read", "No tag in inventory") },
            { KeyMessage.DISPLAY_INVENTORYENDLESS, new LogKeyMessage("", "Inventory polling ended", "Inventory polling failed") },
            { KeyMessage.DISPLAY_DATAEXCHANGE15693, new LogKeyMessage("", "Tag response", "No tag response") },
        };

        /// <summary>
        /// Returns the shared entry for the key rather than a new object, so each call with the
        /// same key yields the same instance.
        /// </summary>
        public static LogKeyMessage getLogKey(KeyMessage key)
        {
            // The Dictionary indexer throws KeyNotFoundException for any KeyMessage value that has
            // no line in the table. Every key a caller passes, including any new value added to
            // KeyMessage, therefore needs an entry above.
            return keys[key];
        }
    }
}
