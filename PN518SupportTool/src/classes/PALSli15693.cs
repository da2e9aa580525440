/*
 * Drives ISO 15693 card discovery and raw data exchange through the reader's HAL, turning each
 * library call into a StatusMessage whose trace messages log the call and whose display messages
 * carry results. Each public method starts a fresh StatusMessage and runs its steps in order,
 * letting CheckSuccess fold each step's status into it. After most steps it appends that step's
 * error text and returns early when the type is no longer success. InventoryRead15693 in multiple
 * mode loops on the calling thread until another thread calls setEnduser(true), handing each pass
 * out through PollResult. Two exception types are declared in the global namespace.
 */
using System;
using System.Collections.Generic;
using BraviNor.Hal;
using System.Diagnostics.Contracts;
using BraviNor;
using PN518SupportTool.classes;
using System.Threading;
using BraviNor.PalIso15693;

namespace PN518SupportTool.classes
{ 
    /// <summary>
    /// Wraps the ISO 15693 protocol layer of BraviNor and reports each step as a StatusMessage
    /// of trace and display messages. PALInit must run before any other method, since every call
    /// goes through halPN5180, which only PALInit sets.
    /// </summary>
    class PALSli15693
    {
        /// <summary>
        /// Created once in the constructor and kept for the object's lifetime; getPAL returns it,
        /// so the application layer in ALSLI15693 works on the same object.
        /// </summary>
        private Sw palsli15693_Sw;
        private Pn5180 halPN5180;
        /// <summary>
        /// Raised once per pass of the endless inventory loop with that pass's StatusMessage;
        /// single mode and the other methods never raise it.
        /// </summary>
        public event PollResultHandler PollResult;
        /// <summary>
        /// Stop request for the endless loop, read and written only inside lock(lockObject) so
        /// setEnduser can be called from another thread while the loop runs; nothing in this class
        /// sets it back to false except setEnduser(false).
        /// </summary>
        private Boolean endUser = false;
        private Object lockObject = new Object();

        public PALSli15693()
        {
            palsli15693_Sw = new Sw();
        }

        /// <summary>
        /// Call the LibNfc Init function for the PALSli15693 layer of LibNFC. It will configure PN51X to opperate
        /// as an ISO15693 reader/writer
        /// </summary>
        /// <param name="hal">The HAL to be used as required by LibNFC</param>
        /// <returns></returns>
        public StatusMessage PALInit(HardwareLayerPN518 hal)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "PALSLI15693 Initialization", LogEventType.COMMAND_STATUS_SUCCESS, null);

            // Kept for every later call in this class; calling PALInit again replaces it and
            // re-runs Init on the same palsli15693_Sw.
            halPN5180 = hal.getHAL();

            PN518GUI_Tools.CheckSuccess(palsli15693_Sw.Init(halPN5180), ref returnSt);

            TraceMessage messageInit = new TraceMessage(KeyMessage.PALSLI15693_INIT, null, null);
            returnSt.addMessage(messageInit);
            if ((returnSt.getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                return returnSt;
            }
            else
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PALSLI15693_INIT).string_error);
                return returnSt;
            }
        }

        /// <summary>
        /// multiple picks the endless loop over a single read; reset adds a recovery-timeout config
        /// once and a field reset before each read; timeout is used only when reset is true;
        /// FastInventory selects FastInventoryRead over InventoryRead; timeinterInventory is the
        /// sleep in milliseconds between loop passes and matters only in multiple mode;
        /// optionLoadProtocol applies the ISO 15693 protocol settings before anything else.
        /// </summary>
        public StatusMessage InventoryRead15693(Boolean multiple, Boolean reset, uint timeout, Boolean FastInventory, int timeinterInventory, Boolean optionLoadProtocol)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
            TraceMessage msgSt;
            DisplayMessage displaySt;

            MessageInput inputFlags, inputAfi, inputMaskBitLength;
            MessageOutput outputUid, outputInventory;

            // Fixed request values passed unchanged to every read in both modes; mask stays null
            // with maskBitLength 0, and uid and inventory are filled by the reads' out parameters.
            byte flags = 0x76;
            byte afi = 0x00;
            byte maskBitLength = 0x00;

            byte[] mask = null;
            byte[] uid = null;
            byte[] inventory = null;

            uint numberPiccInventory = 0;
            uint numberPiccInventorySuccess = 0;

            Status_t statusInventory = null;

            // Single mode registers its display message up front with a null inventory value and
            // the three request inputs; the UID is written into it only after a successful read.
            if (multiple == false)
            {
                returnSt.setInformation("Single Inventory 15693");

                inputFlags = new MessageInput("Flags", new Byte[] { flags });
                inputAfi = new MessageInput("Afi", new Byte[] { afi});
                inputMaskBitLength = new MessageInput("MaskBitLength", new Byte[] { maskBitLength });
               
                outputInventory = new MessageOutput(OutputType.SLI15693_INVENTORYREAD, null);
                displaySt = new DisplayMessage(KeyMessage.DISPLAY_INVENTORY_READ, new List<MessageOutput> { outputInventory }, new List<MessageInput> { inputFlags,inputAfi,inputMaskBitLength});
                returnSt.addMessage(displaySt);
            }
            else
            {
                returnSt.setInformation("Send endless Inventory 15693");
                outputUid = new MessageOutput(OutputType.NUMBER_INVENTORY, new byte[] { 0x00 });
                outputInventory = new MessageOutput(OutputType.NUMBER_INVENTORYFAIL, new byte[] { 0x00 });
                displaySt = new DisplayMessage(KeyMessage.DISPLAY_INVENTORYENDLESS, new List<MessageOutput> { outputUid, outputInventory }, null);
                returnSt.addMessage(displaySt);
            }
            
            // Protocol load comes before the field and inventory steps; a failure returns at once
            // with the LOAD_PROTOCOL error text appended.
            if (optionLoadProtocol)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.ApplyProtocolSettings(CardType.SLI15693_TAG), ref returnSt);

                MessageInput inputOption = new MessageInput("CardType", new byte[] { (byte)CardType.SLI15693_TAG });
                msgSt = new TraceMessage(KeyMessage.LOAD_PROTOCOL, null, new List<MessageInput> { inputOption });
                returnSt.addMessage(msgSt);

                if ((returnSt.getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    //should not return now, since it will not know if the field was on related to this command 
                }
                else
                {
                    returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                    return returnSt;
                }
            }


            // Recovery timeout is set once per call, before any pass, and only when reset is true;
            // (int)timeout turns values above int.MaxValue negative in the default unchecked
            // context.
            if (reset == true)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(Config.RECOVERY_TIMEOUT, (int)timeout), ref returnSt);

                MessageInput inputOption = new MessageInput("Config", new byte[] { (byte)Config.RECOVERY_TIMEOUT });
                MessageInput inputTimeout = new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB(timeout));
                msgSt = new TraceMessage(KeyMessage.SET_FIELD_RECOVERY_TIME, null, new List<MessageInput> { inputOption, inputTimeout });
                returnSt.addMessage(msgSt);

                if ((returnSt.getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    //should not return now, since it will not know if the field was on related to this command 
                }
                else
                {
                    returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.SET_FIELD_RECOVERY_TIME).string_error);
                    return returnSt;
                }
            }

            // Runs on the calling thread until endUser is true, so the caller blocks for the whole
            // run; it ends early only when a field reset fails.
            if (multiple == true)
            {
                while (true)
                {
                        // With reset, every pass starts with a field reset; a failed reset returns
                        // the StatusMessage as it stands and ends the loop.
                        if (reset == true)
                        {
                            Status_t statusFieldReset = halPN5180.FieldReset();
                            PN518GUI_Tools.CheckSuccess(statusFieldReset, ref returnSt);
                            msgSt = new TraceMessage(KeyMessage.FIELD_RESET, null, null);
                            returnSt.addMessage(msgSt);
                            if (statusFieldReset.Equals(Error_Gen.SUCCESS))
                            {
                                //should not return now, since it will not know if the field was on related to this command 
                            }
                            else
                            {
                                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                                return returnSt;
                            }
                        }

                        if (FastInventory == false)
                        {
                                // Both reads get the same fixed flags, AFI, mask and trailing
                                // arguments 0x00 and 0x01, so every pass sends an identical
                                // request.
                                statusInventory = palsli15693_Sw.InventoryRead(flags, afi, mask, maskBitLength, 0x00, 0x01, out uid, out inventory);
                        }
                        else
                        {
                                statusInventory = palsli15693_Sw.FastInventoryRead(flags, afi, mask, maskBitLength, 0x00, 0x01, out uid, out inventory);
                        }

                        numberPiccInventory++;
                        if (!statusInventory.Equals(new Status_t(0, Error_Gen.SUCCESS)))
                        {
                            numberPiccInventorySuccess++;
                        }

                        // A trace message is added on every pass, success or not, built from the
                        // read's out buffers.
                        outputUid = new MessageOutput("UID", PN518GUI_Tools.convertToArrayMSB(uid));
                        outputInventory = new MessageOutput("INVENTORY", PN518GUI_Tools.convertToArrayMSB(inventory));
                        msgSt = new TraceMessage(KeyMessage.INVENTORYENDLESS_15693, new List<MessageOutput> { outputUid, outputInventory }, null);
                        returnSt.addMessage(msgSt);

                        // A failed pass marks the StatusMessage as an error and stores the read's
                        // status, but the loop keeps polling; only endUser stops it.
                        if (!statusInventory.Equals(Error_Gen.SUCCESS))
                        {
                            returnSt.setType(LogEventType.COMMAND_STATUS_ERROR);
                            returnSt.setStatus(statusInventory);
                            returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.INVENTORYENDLESS_15693).string_error);
                        }

                        // With a subscriber, the pass's StatusMessage goes to the handler and a
                        // fresh one replaces it, so each event holds one pass; the fresh one has
                        // empty information, so an error on the next pass reads "-->" plus the
                        // error text. Without a subscriber, every pass's trace messages accumulate
                        // in one StatusMessage until the loop ends.
                        if (PollResult != null)
                        {
                            PollResult(this, returnSt);
                            returnSt = new StatusMessage(new Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
                        }

                        // Sleep comes before the stop check, so a stop request set during a read
                        // still waits out one interval before the loop breaks; Thread.Sleep throws
                        // for negative values other than -1.
                        Thread.Sleep(timeinterInventory);

                        lock (lockObject)
                        {
                            if (endUser == true)
                                break;
                        }
                    }
                    // With a subscriber this is the fresh, empty message created after the last
                    // pass; without one it holds every pass.
                    return returnSt;
            }

            else
            {
                // Single mode resets the field once, after the optional recovery-timeout step and
                // before the read.
                if (reset == true)
                {
                    PN518GUI_Tools.CheckSuccess(halPN5180.FieldReset(), ref returnSt);
                    msgSt = new TraceMessage(KeyMessage.FIELD_RESET, null, null);
                    returnSt.addMessage(msgSt);
                    if ((returnSt.getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        //should not return now, since it will not know if the field was on related to this command 
                    }
                    else
                    {
                        returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                        return returnSt;
                    }
                }

                if (FastInventory == false)
                {
                    statusInventory = palsli15693_Sw.InventoryRead(flags, afi, mask, maskBitLength, 0x00, 0x01, out uid, out inventory);
                }
                else
                {
                    statusInventory = palsli15693_Sw.FastInventoryRead(flags, afi, mask, maskBitLength, 0x00, 0x01, out uid, out inventory);
                }

                outputUid = new MessageOutput("UID", PN518GUI_Tools.convertToArrayMSB(uid));
                outputInventory = new MessageOutput("INVENTORY", PN518GUI_Tools.convertToArrayMSB(inventory));
                msgSt = new TraceMessage(KeyMessage.INVENTORYREAD_15693, new List<MessageOutput> { outputUid, outputInventory }, null);
                returnSt.addMessage(msgSt);
                // On success the converted UID goes into the display output registered above; on
                // failure the error type, the read's status and the INVENTORYREAD_15693 error text
                // are set instead.
                if (statusInventory.Equals(Error_Gen.SUCCESS))
                {
                    returnSt.getMessage(KeyMessage.DISPLAY_INVENTORY_READ).getOutput(OutputType.SLI15693_INVENTORYREAD).setParameterValue(PN518GUI_Tools.convertToArrayMSB(uid));
                }
                else
                {
                    returnSt.setType(LogEventType.COMMAND_STATUS_ERROR);
                    returnSt.setStatus(statusInventory);
                    returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.INVENTORYREAD_15693).string_error);
                    return returnSt;
                }
                return returnSt;
            }
        }

        /// <summary>
        /// Uses the same lock as the loop's check, so a value set from another thread is seen at
        /// the loop's next check. Passing true stops a running loop after its current pass; call
        /// setEnduser(false) before the next endless run, or that run breaks after its first pass.
        /// </summary>
        public void setEnduser(bool endLoop)
        {
            lock (lockObject)
            {
                endUser = endLoop;
            }
        }

        /// <summary>
        /// Sends one inventory with fixed AFI and mask; only timeslots 0x10 changes the flag byte,
        /// and optionLoadProtocol applies the protocol settings first. A failed 16-slot inventory
        /// is retried with EOFs before the result is reported.
        /// </summary>
        public StatusMessage ISO15693_Inventory(Boolean optionLoadProtocol, byte timeslots)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "ISO15693 Inventory", LogEventType.COMMAND_STATUS_SUCCESS, null);
            TraceMessage msgSt=null;
            DisplayMessage displaySt;

            byte inventoryFlag = 0x36;
            byte afi = 0x00;
            byte maskBitLength = 0x00;
            byte[] maskBitValue = null;
            byte[] uidBuffer = null;
            byte[] eofBuffer;

           
            // Example: timeslots 0x10 gives flag 0x16; any other value, such as 0x01, keeps 0x36.
            if (timeslots == 0x10) // 16 timeslots
            {
                inventoryFlag = 0x16;
            }

            MessageInput inputFlags, inputAfi, inputMaskBitLength;
            MessageOutput outputBf;

            if (optionLoadProtocol)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.ApplyProtocolSettings(CardType.SLI15693_TAG), ref returnSt);

                MessageInput inputOption = new MessageInput("CardType", new byte[] { (byte)CardType.SLI15693_TAG });
                msgSt = new TraceMessage(KeyMessage.LOAD_PROTOCOL, null, new List<MessageInput> { inputOption });
                returnSt.addMessage(msgSt);

                if (returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                   //should not return now, since it will not know if the field was on related to this command 
                }
                else
                {
                    returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                    return returnSt;
                }
            }

            // uidBuffer from this call is what gets reported unless the EOF loop below overwrites
            // it.
            Status_t st = palsli15693_Sw.Inventory(inventoryFlag, afi, maskBitValue, maskBitLength, out Byte ErrFlags, out uidBuffer);

            PN518GUI_Tools.CheckSuccess(st, ref returnSt);
            // Only after a failed 16-slot inventory: sends up to 16 EOFs, i running 1 to 16, each
            // overwriting uidBuffer, and stops at the first that succeeds.
            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS) && timeslots == 0x10)
            {
                for (byte i = 1; i < 17; i++)
                {
                    Status_t s = palsli15693_Sw.SendEof(0, out ErrFlags, out uidBuffer, out eofBuffer);
                    if (s.Equals(Error_Gen.SUCCESS))
                    {
                        // Replacing returnSt clears the error but also drops the LOAD_PROTOCOL
                        // trace message added above; if no EOF succeeds, the Inventory error
                        // stands and uidBuffer holds the last EOF's output.
                        returnSt = new StatusMessage(new Status_t(), "ISO15693 Inventory", LogEventType.COMMAND_STATUS_SUCCESS, null);
                        break;
                    }
                        
                }
            }

            inputFlags = new MessageInput("Flags", new Byte[] { inventoryFlag });
            inputAfi = new MessageInput("Afi", new Byte[] { afi });
            inputMaskBitLength = new MessageInput("MaskBitLength", new Byte[] { maskBitLength });
            outputBf = new MessageOutput(OutputType.INVENTORY, PN518GUI_Tools.convertToArrayMSB(uidBuffer));

            msgSt = new TraceMessage(KeyMessage.INVENTORY, new List<MessageOutput> { outputBf }, new List<MessageInput> { inputFlags, inputAfi, inputMaskBitLength});
            displaySt = new DisplayMessage(KeyMessage.DISPLAY_INVENTORY, new List<MessageOutput> { outputBf }, new List<MessageInput> { inputFlags, inputAfi, inputMaskBitLength });
            returnSt.addMessage(msgSt);
            returnSt.addMessage(displaySt);

            // Runs on failure too, before the error text is appended, so the display shows
            // whatever uidBuffer held.
            returnSt.getMessage(KeyMessage.DISPLAY_INVENTORY).getOutput(OutputType.INVENTORY).setParameterValue(PN518GUI_Tools.convertToArrayMSB(uidBuffer));
            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.INVENTORY).string_error);
                return returnSt;
            }
            return returnSt;
        }

        /// <summary>
        /// Before every exchange sets a timeout and writes both CRC options, 1 for true and 0 for
        /// false, so no setting from an earlier call carries over; then sends dataToTransmitt with
        /// option 0x00 and reports the received bytes.
        /// </summary>
        public StatusMessage dataExchange(byte[] dataToTransmitt, Boolean TXCRC, Boolean RXCRC)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "Data Exchange with PICC", LogEventType.COMMAND_STATUS_SUCCESS, null);

            MessageInput inputOption = new MessageInput("Option",new byte[] { 0x00 });
            TraceMessage msgSt; DisplayMessage displaySt;
            MessageInput inputDataTransmitt = new MessageInput("TxBuffer", dataToTransmitt);
            // Convert.ToByte(bool) gives 1 for true and 0 for false, matching the values written
            // to the HAL below.
            MessageInput inputTXCRC = new MessageInput("TXCRC", new byte[] { Convert.ToByte(TXCRC) });
            MessageInput inputRXCRC = new MessageInput("RXCRC", new byte[] { Convert.ToByte(RXCRC) });
            MessageOutput outputDataReceive = new MessageOutput(OutputType.DATA_XCHG_15693, null);

            // The display message is added first, with a null received value, so it is present
            // even when a config step returns early.
            displaySt = new DisplayMessage(KeyMessage.DISPLAY_DATAEXCHANGE15693, new List<MessageOutput> { outputDataReceive }, new List<MessageInput> { inputOption, inputDataTransmitt, inputTXCRC, inputRXCRC});
            returnSt.addMessage(displaySt);

            // This step adds no trace message, and its status is only checked together with the RX
            // CRC step, so its failure is reported under the RXCRC_CONFIG error text.
            PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(Config.TIMEOUT_VALUE_US, 5000), ref returnSt);
            if (RXCRC == true)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(Config.CRC_RX_CONFIG, 1), ref returnSt);

                MessageInput inputOption2 = new MessageInput("Config", new byte[] { (byte)Config.CRC_RX_CONFIG });
                MessageInput inputValue = new MessageInput("Value", new byte[] { 0x01 });
                msgSt = new TraceMessage(KeyMessage.RXCRC_CONFIG, null, new List<MessageInput> { inputOption2, inputValue });
                returnSt.addMessage(msgSt);
            }
            else
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(Config.CRC_RX_CONFIG, 0), ref returnSt);

                MessageInput inputOption2 = new MessageInput("Config", new byte[] { (byte)Config.CRC_RX_CONFIG });
                MessageInput inputValue = new MessageInput("Value", new byte[] { 0x00 });
                msgSt = new TraceMessage(KeyMessage.RXCRC_CONFIG, null, new List<MessageInput> { inputOption2, inputValue });
                returnSt.addMessage(msgSt);
            }

            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RXCRC_CONFIG).string_error);
                return returnSt;
            }

            if (TXCRC == true)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(Config.CRC_TX_CONFIG, 1), ref returnSt);

                MessageInput inputOption2 = new MessageInput("Config", new byte[] { (byte)Config.CRC_TX_CONFIG });
                MessageInput inputValue = new MessageInput("Value", new byte[] { 0x01 });
                msgSt = new TraceMessage(KeyMessage.TXCRC_CONFIG, null, new List<MessageInput> { inputOption2, inputValue });
                returnSt.addMessage(msgSt);
            }
            else
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(Config.CRC_TX_CONFIG, 0), ref returnSt);

                MessageInput inputOption2 = new MessageInput("Config", new byte[] { (byte)Config.CRC_TX_CONFIG });
                MessageInput inputValue = new MessageInput("Value", new byte[] { 0x00 });
                msgSt = new TraceMessage(KeyMessage.TXCRC_CONFIG, null, new List<MessageInput> { inputOption2, inputValue });
                returnSt.addMessage(msgSt);
            }

            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.TXCRC_CONFIG).string_error);
                return returnSt;
            }

            // Exchange uses option 0x00, the same value traced in inputOption3; RxBuffer is
            // written into the display output even when the exchange failed.
            PN518GUI_Tools.CheckSuccess(palsli15693_Sw.Exchange(0x00, dataToTransmitt, out byte[] RxBuffer), ref returnSt);

            MessageInput inputOption3 = new MessageInput("Option", new byte[] { 0x00 });
            MessageOutput outputData = new MessageOutput("RxBuffer", RxBuffer);
            msgSt = new TraceMessage(KeyMessage.DATAXCHG_15693, new List<MessageOutput> { outputData }, new List<MessageInput> { inputOption3, inputDataTransmitt });
            returnSt.addMessage(msgSt);


            returnSt.getMessage(KeyMessage.DISPLAY_DATAEXCHANGE15693).getOutput(OutputType.DATA_XCHG_15693).setParameterValue(RxBuffer);
            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.DATAXCHG_15693).string_error);
                return returnSt;
            }
            return returnSt;
        }

        /// <summary>
        /// Applies the ISO 15693 protocol settings alone, with no trace message and empty
        /// information; halPN5180 must already be set by PALInit.
        /// </summary>
        public StatusMessage ISO15693_Loadprotocol()
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
            PN518GUI_Tools.CheckSuccess(halPN5180.ApplyProtocolSettings(CardType.SLI15693_TAG), ref returnSt);
            return returnSt;
        }

        /// <summary>
        /// ALSLI15693.ALInit passes the object returned here to SoftwareIso15693.Init.
        /// </summary>
        public Sw getPAL()
        {
            return palsli15693_Sw;
        }

    } 
}

/// <summary>
/// Declared in the global namespace, so code in any namespace can use it without a using directive.
/// </summary>
public class TestSignalException : Exception
{
    public TestSignalException()
    {
    }

    public TestSignalException(string message) : base(message)
    {
    }
}

public class DebugSignalGroupException : Exception
{
    public DebugSignalGroupException()
    {
    }

    public DebugSignalGroupException(string message) : base(message)
    {
    }
}
