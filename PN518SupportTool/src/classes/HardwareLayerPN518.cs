/*
 * Wraps a PN5180 driver object and the bus object it runs over, and turns each tool action into
 * driver calls whose outcome is collected in a StatusMessage. The actions are field control,
 * test-bus routing, register and RF configuration reads and writes, EEPROM access, dumps and
 * loads, LPCD and DPC setup, and AGC polling. Each chip operation other than the hard reset starts
 * a StatusMessage as success, appends TraceMessage entries for the raw driver calls and, for some,
 * DisplayMessage entries for the user view, and passes each driver status through
 * PN518GUI_Tools.CheckSuccess. A failed status has "-->" and the matching LogKeyMessage error text
 * appended before it is returned. The driver, bus and OS objects are fields shared by all methods,
 * and two lock-guarded flags let another thread end loops such as the AGC poll.
 */
using BraviNor;
using BraviNor.Bal;
using BraviNor.Hal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Keeps no card or register values of its own; apart from the two loop flags, all state lives
    /// in the driver, bus and OS objects held in the fields below.
    /// </summary>
    class HardwareLayerPN518
    {
        /// <summary>
        /// Created once in the constructor and used by every chip call here; getHAL hands out this
        /// same instance, so outside callers share its state.
        /// </summary>
        private Pn5180 halPN5180;
        /// <summary>
        /// Passed to the driver's Init in HALInit and used directly by PN5180_HardReset; setBAL
        /// replaces it, which changes what the next HALInit call passes on.
        /// </summary>
        private Abend balAbend;
        /// <summary>
        /// OS abstraction object; only OSALInit calls into it.
        /// </summary>
        private BraviNor.Osal.Generic Osal;
        /// <summary>
        /// Set to null in the constructor and never assigned again, so HALInit always passes null
        /// as the key store.
        /// </summary>
        private BraviNor.KeyStore.Generic keystore;

        /// <summary>
        /// Raised by ReadAGC_Value once per poll with that poll's status, and once more with the
        /// stored value when the loop is stopped; handlers run synchronously on the polling thread.
        /// </summary>
        public event PollResultHandler PollResult;
        /// <summary>
        /// Written only through setEnduserLPCD and only while LPCDlockObject is held.
        /// </summary>
        private bool endLPCD = false;
        private Object LPCDlockObject = new Object();
        /// <summary>
        /// Set to true through setEnduserStoreAGC to stop the ReadAGC_Value loop after its current
        /// poll; the loop clears it on entry and reads it only under StoreAGClockObject.
        /// </summary>
        private bool endStoreAGC = false;
        private Object StoreAGClockObject = new Object();

        /// <summary>
        /// Constructor of HardwareLayer class.
        /// Before to perform any operation, this class must be aware of which bus is to be used. This configuration need to be transfer to HardwarLayer constructor using a BAL object referencing the bus. 
        /// </summary>
        /// <param name="balAbend"></param>
        public HardwareLayerPN518(Abend balAbend)
        {
            this.balAbend = balAbend;
            // The driver is built unconfigured; it first receives the bus, key store and buffer
            // sizes when HALInit runs.
            this.halPN5180 = new Pn5180();
            this.Osal = new BraviNor.Osal.Generic();
            this.keystore = null;
        }

        /// <summary>
        /// Perform Hardware Abstration Layer Init. This performs any initializations necessary to communicate with the PN518 tranceiver.
        /// </summary>
        /// <returns></returns>
        public StatusMessage HALInit() {

            // Starts as success, so the type test at the end sees a failure only if CheckSuccess
            // has changed the type after Init.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "HAL Initialization", LogEventType.COMMAND_STATUS_SUCCESS);
            // Passes 300 for both buffer sizes, the same two values the trace records as
            // TxBufferSize and RxBufferSize.
            PN518GUI_Tools.CheckSuccess(halPN5180.Init(balAbend,keystore,300,300), ref status);
            // The trace is added whether or not Init succeeded, so a failed initialisation still
            // shows the parameters it was given.
            TraceMessage traceMessage = new TraceMessage(KeyMessage.HAL_INIT,
                null,
                new List<MessageInput>() { new MessageInput("TxBufferSize", PN518GUI_Tools.convertToArrayMSB(300)),
                                           new MessageInput("RxBufferSize", PN518GUI_Tools.convertToArrayMSB(300))});

            status.addMessage(traceMessage);

            // Both paths return status; failure only appends "-->" and the HAL_INIT error text,
            // giving for example "HAL Initialization-->" followed by that string.
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.HAL_INIT).string_error);
                return status;
            }
            return status;

        }

        /// <summary>
        /// Perform Operating System Abstration Layer Init. This performs any initializations necessary to communicate with the PN518 tranceiver.
        /// </summary>
        /// <returns></returns> 
        public StatusMessage OSALInit()
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "OSAL Initialization", LogEventType.COMMAND_STATUS_SUCCESS);

            // WinOs_Init is the only call; its result sets the status type through CheckSuccess,
            // and the trace that follows carries no inputs or outputs.
            PN518GUI_Tools.CheckSuccess(Osal.WinOs_Init(), ref status);
            TraceMessage traceMessage = new TraceMessage(KeyMessage.OSAL_INIT,
                null, null);

            status.addMessage(traceMessage);
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.HAL_INIT).string_error);
                return status;
            }
            return status;
        }

        /// <summary>
        /// Reset or switch on or off the RF field
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public StatusMessage RFField(RFfieldState state)
        {
            // Each case overwrites the initial text; a state value outside the three cases makes
            // no driver call and returns this status as success.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Field Reset", LogEventType.COMMAND_STATUS_SUCCESS);
            switch (state)
            {
                case RFfieldState.RESET:
                    status.setInformation("Field Reset");
                    // The reset result, its trace and its display entry are all recorded before
                    // the check, so the user sees the attempt even when it fails.
                    PN518GUI_Tools.CheckSuccess(halPN5180.FieldReset(), ref status);

                    TraceMessage traceMessage = new TraceMessage(KeyMessage.FIELD_RESET,
                        null, null);
                    status.addMessage(traceMessage);

                    DisplayMessage displayAction = new DisplayMessage(KeyMessage.DISPLAY_FIELDRESET,
                        null, null);
                    status.addMessage(displayAction);

                    // On failure the two register writes that follow are skipped and the method
                    // returns at once.
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                        return status;
                    }

                    // Fixed values go to registers 0x05 and 0x07 only after a successful field
                    // command; these writes are not passed to CheckSuccess, so their results
                    // cannot change status.
                    halPN5180.WriteRegister((byte)0x05, 0x00000004);
                    halPN5180.WriteRegister((byte)0x07, 0x00000004);
                    break;
                case RFfieldState.ON:
                    status.setInformation("Field On");
                    // Same pattern as the reset case: call, trace, display, then the type check.
                    PN518GUI_Tools.CheckSuccess(halPN5180.FieldOn(), ref status);

                    traceMessage = new TraceMessage(KeyMessage.FIELD_ON,
                        null, null);
                    status.addMessage(traceMessage);

                    displayAction = new DisplayMessage(KeyMessage.DISPLAY_FIELDON,
                        null, null);
                    status.addMessage(displayAction);

                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_ON).string_error);
                        return status;
                    }
                    // The same two writes as after a reset, again skipped when FieldOn failed.
                    halPN5180.WriteRegister((byte)0x05, 0x00000004);
                    halPN5180.WriteRegister((byte)0x07, 0x00000004);
                    break;
                case RFfieldState.OFF:
                    status.setInformation("Field Off");
                    // Same pattern as the other two cases, with its own trace and display keys.
                    PN518GUI_Tools.CheckSuccess(halPN5180.FieldOff(), ref status);

                    traceMessage = new TraceMessage(KeyMessage.FIELD_OFF,
                        null, null);
                    status.addMessage(traceMessage);

                    displayAction = new DisplayMessage(KeyMessage.DISPLAY_FIELDOFF,
                        null, null);
                    status.addMessage(displayAction);

                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_OFF).string_error);
                        return status;
                    }

                    // The off case differs from the other two only in writing 0 rather than 4 to
                    // register 0x07.
                    halPN5180.WriteRegister((byte)0x05, 0x00000004);
                    halPN5180.WriteRegister((byte)0x07, 0x00000000);
                    break;
            }

            return status;
        }

        /// <summary>
        /// Perform route a list of TestSignal to a list of OutputPin object. This method is used to debug PN5180 by providing its internal state, which is the result of a combination of different signals. Maximum four signals and corresponding output pin can be configured.
        /// </summary>
        /// <param name="signalgroup">group to debug, or disable all signals</param>
        /// <param name="listSignal">Signals to debug</param>
        /// <param name="listPin">Pins where signals should be routed to.</param>
        /// <returns></returns>
        public StatusMessage routeSignal(DebugSignalsGroup signalgroup, Dictionary<int, TestSignal> listSignal, Dictionary<int, OutputPin> listPin)
        {
            // Digital test-bus routing: one instruction whose payload holds the group byte
            // followed by one packed byte per signal.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Route signal", LogEventType.COMMAND_STATUS_SUCCESS);
            byte group = signalgroup.getGroup();
            byte[] response = null;

            // One group byte plus one byte per signal, so three signals make a four-byte payload.
            byte[] payLoad = new byte[listSignal.Count + 1];
            byte lowNibble;
            byte highNibble;
            byte pinValue;
            List<MessageInput> listDisplayInput = new List<MessageInput>();
            listDisplayInput.Add(new MessageInput("Test group selection", new byte[] { group }));

            Pn5180.Instruction instr_code = Pn5180.Instruction.PHHAL_HW_PN5180_SET_INSTR_CONFIGURE_TESTBUS_DIGITAL;

            payLoad[0] = group;
            // Keys are read as 1 to Count, so listSignal must use the consecutive keys 1..Count
            // and listPin must hold every one of them, otherwise the dictionary indexer throws
            // KeyNotFoundException.
            for (int i = 1; i <= listSignal.Count; i++)
            {
                lowNibble = listSignal[i].getLowNibble();
                highNibble = listPin[i].getHighNibble();
                // The pin nibble goes high and the signal nibble low: highNibble 0x3 and lowNibble
                // 0x5 give 0x35; bits above the low four of either input are dropped by the 0x0F
                // masks.
                pinValue = (byte)((highNibble & 0x0F) << 4 | (lowNibble & 0x0F));
                payLoad[i] = pinValue;
                listDisplayInput.Add(new MessageInput("Testsignal pin assignment", new byte[] { pinValue }));
            }

            // An expected response length of 0 is passed; whatever the driver returns through
            // response is still logged as pInstrResp.
            PN518GUI_Tools.CheckSuccess(halPN5180.ExecuteInstruction(instr_code, payLoad, 0, out response), ref status);

            TraceMessage traceMessage = new TraceMessage(KeyMessage.EXECUTE_INSTR,
                new List<MessageOutput>()
                    { new MessageOutput("pInstrResp",response)},
                    new List<MessageInput>(){ new MessageInput("bInstructionCode",new byte[]{(byte)instr_code}),
                                              new MessageInput("pInstrPayLoad",payLoad),
                                              new MessageInput("wExpectedResponseLength",new byte[]{ 0 } )});
            status.addMessage(traceMessage);

            // The display lists the group and then each packed byte, in the same order as the
            // payload.
            DisplayMessage displayAction = new DisplayMessage(KeyMessage.DISPLAY_ROUTESIGNAL,
                null, listDisplayInput);
            status.addMessage(displayAction);

            // Both paths return status; failure only appends the EXECUTE_INSTR error text.
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.EXECUTE_INSTR).string_error);
                return status;
            }

            return status;
        }

        /// <summary>
        /// Perform route analog signal to BUSY or AUX2
        /// </summary>
        /// <param name="listAnalogTestSignal"></param>
        /// <param name="listPin"></param>
        /// <returns></returns>
        public StatusMessage routeSignal(Dictionary<int, AnalogTestSignal> listAnalogTestSignal, Dictionary<int, OutputPin> listPin)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Route signal", LogEventType.COMMAND_STATUS_SUCCESS);
            byte[] response = null;
            byte pinSignal;
            byte AUX2Signal;

            // Two analog signals are expected under keys 1 and 2. If pin 1 is named exactly
            // "BUSY", signal 1 goes to BUSY and signal 2 to AUX2; any other name, including a
            // different letter case, swaps them.
            if (listPin[1].getName() == "BUSY")
            {
                pinSignal = listAnalogTestSignal[1].getParameter();
                AUX2Signal = listAnalogTestSignal[2].getParameter();
            }
            else
            {
                pinSignal = listAnalogTestSignal[2].getParameter();
                AUX2Signal = listAnalogTestSignal[1].getParameter(); ;
            }

            Pn5180.Instruction instr_code = Pn5180.Instruction.PHHAL_HW_PN5180_SET_INSTR_CONFIGURE_TESTBUS_ANALOG;
            // The payload order is fixed, with the BUSY signal first and the AUX2 signal second,
            // whatever order the dictionaries use.
            byte[] payLoad = { pinSignal, AUX2Signal };

            PN518GUI_Tools.CheckSuccess(halPN5180.ExecuteInstruction(instr_code, payLoad, 0, out response), ref status);

            // Unlike the digital overload, this trace records only the inputs, not the instruction
            // response.
            TraceMessage traceMessage = new TraceMessage(KeyMessage.EXECUTE_INSTR,
                null,
                new List<MessageInput>(){ new MessageInput("bInstructionCode",new byte[]{(byte)instr_code}),
                                              new MessageInput("pInstrPayLoad",payLoad),
                                              new MessageInput("wExpectedResponseLength",new byte[]{ 0 } )});
            status.addMessage(traceMessage);

            // The display reports the two parameter bytes after the BUSY/AUX2 choice, so it
            // matches the payload.
            DisplayMessage displayAction = new DisplayMessage(KeyMessage.DISPLAY_ROUTESIGNAL,
                null, new List<MessageInput>() { new MessageInput("analog test signal routed to BUSY", new byte[] { pinSignal }),
                                                 new MessageInput("analog test signal routed to AUX2", new byte[] { AUX2Signal }) });
            status.addMessage(displayAction);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.EXECUTE_INSTR).string_error);
                return status;
            }

            return status;
        }

        /// <summary>
        /// Reset to default value all the register except few. Field is turned off during reset then is on.
        /// </summary>
        /// <returns></returns>
        public StatusMessage softReset()
        {
            // The trace and both display entries are queued before the register write, so they
            // appear even if the write fails; no separate FieldReset call is made here.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Soft reset", LogEventType.COMMAND_STATUS_SUCCESS);

            TraceMessage traceMessage = new TraceMessage(KeyMessage.WRITE_REGISTER,
                null, new List<MessageInput>()
                    { new MessageInput("bAddress",new byte[]{ 0 }),
                      new MessageInput("dwValue", PN518GUI_Tools.convertToArrayMSB(0x00000100))});
            status.addMessage(traceMessage);

            DisplayMessage displayMessage = new DisplayMessage(KeyMessage.DISPLAY_SOFTRESET,
                null, null);
            status.addMessage(displayMessage);

            displayMessage = new DisplayMessage(KeyMessage.DISPLAY_FIELDRESET,
                null, null);
            status.addMessage(displayMessage);

            // Writes 0x00000100 to register 0 as one 32-bit value, the same value the trace shows
            // in MSB order.
            PN518GUI_Tools.CheckSuccess(halPN5180.WriteRegister((byte)0x00, (uint)0x00000100), ref status);
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.EXECUTE_CMD).string_error);
                return status;
            }
            return status;
        }

        /// <summary>
        /// Read a logical register or the RF Configuration register. In the latter case, it's possible to read out all listRegister of a given protocol.
        /// </summary>
        /// <param name="register">register to read</param>
        /// <param name="protocol">when protocol is null, read a logical register, otherwise read a register of the RF Configuration related to this protocol</param>
        /// <returns></returns>
        public StatusMessage readRegister(Register register, Protocol protocol)
        {
            // Information starts empty and is set by whichever branch runs.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS);
            TraceMessage traceMessage;
            DisplayMessage displayMessage;
            uint response = 0;
            // In the RF path this buffer is filled only when the address is found, and then passed
            // to the display entry.
            byte[] content = new byte[4];
            byte[] numOfRegisters = null;
            byte[] rfConfigurationChange = null;

            // A null protocol selects a direct register read by address; otherwise the register is
            // looked up in that protocol's RF configuration table.
            if (protocol == null)
            {
                status.setInformation("Reading logicial register");
                PN518GUI_Tools.CheckSuccess(halPN5180.ReadRegister(register.getAddress(), out response), ref status);
                // The 32-bit value is turned into bytes with convertToArrayMSB, and the same array
                // goes to both the trace and the display.
                content = PN518GUI_Tools.convertToArrayMSB(response);
                traceMessage = new TraceMessage(KeyMessage.READ_REGISTER,
                    new List<MessageOutput>() { new MessageOutput("Value", content) },
                    new List<MessageInput>() { new MessageInput("Address", new byte[] { register.getAddress() }) });
                status.addMessage(traceMessage);

                displayMessage = new DisplayMessage(KeyMessage.DISPLAY_READREGISTER,
                    new List<MessageOutput>() { new MessageOutput(OutputType.REGISTER_CONTENT, content) },
                    new List<MessageInput>() { new MessageInput("Address", new byte[] { register.getAddress() }) });
                status.addMessage(displayMessage);

                // The trace and display were added before this check, so a failed read still
                // records the address that was asked for.
                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.READ_REGISTER).string_error);
                    return status;
                }
                return status;
            }
            else
            {
                status.setInformation("Reading out an RF configuration register");

                // Added before any driver call, with null content, so the user view names the
                // protocol and register; the content is filled in later only when the address is
                // found.
                displayMessage = new DisplayMessage(KeyMessage.DISPLAY_READE2,
                    new List<MessageOutput>() { new MessageOutput(OutputType.REGISTER_CONTENT, (byte[])null) },
                    new List<MessageInput>() { new MessageInput("ProtocolSetting", new byte[] { protocol.getIndex() }),
                                               new MessageInput("RegisterAddress", new byte[]{register.getAddress()})} );
                status.addMessage(displayMessage);

                // The first call gives the size of the protocol's table; only its first byte is
                // used, as the count passed to RetrieveRFConfig.
                PN518GUI_Tools.CheckSuccess(halPN5180.RetrieveRFconfigSize(protocol.getIndex(), out numOfRegisters), ref status);

                traceMessage = new TraceMessage(KeyMessage.RETRIEVERFCONFIGSIZE,
                    new List<MessageOutput>() { new MessageOutput("NumOfRegisters", numOfRegisters) },
                    new List<MessageInput>() { new MessageInput("RfConfiguration", new byte[] { protocol.getIndex() }) });
                status.addMessage(traceMessage);

                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RETRIEVERFCONFIGSIZE).string_error);
                    return status;
                }

                // On success rfConfigurationChange holds the whole table as 5-byte entries: one
                // address byte followed by four value bytes.
                PN518GUI_Tools.CheckSuccess(halPN5180.RetrieveRFConfig(protocol.getIndex(), out rfConfigurationChange, numOfRegisters[0]), ref status);

                traceMessage = new TraceMessage(KeyMessage.RETRIEVERFCONFIG,
                    new List<MessageOutput>() { new MessageOutput("RfConfigurationResponse", rfConfigurationChange) },
                    new List<MessageInput>() { new MessageInput("RfConfiguration", new byte[] { protocol.getIndex() }),
                                               new MessageInput("NumOfRegisters", new byte[]{ numOfRegisters[0]})});
                status.addMessage(traceMessage);

                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RETRIEVERFCONFIG).string_error);
                    return status;
                }

                // Extract the concerned register from rfConfigurationChange
                for (int i = 0; i < rfConfigurationChange.Length; i += 5)
                {
                    // Only offsets 0, 5, 10 and so on are compared with the address, so a value
                    // byte equal to the address is never taken for an entry; the first matching
                    // entry wins.
                    if (rfConfigurationChange[i] == register.getAddress())
                    {
                        Array.Copy(rfConfigurationChange, i + 1, content, 0, 4);
                        // The four value bytes are reversed to match the logical-register output:
                        // entry 10 78 56 34 12 yields content 12 34 56 78.
                        Array.Reverse(content, 0, 4);
                        // This updates the display entry already held by status, so the returned
                        // message carries the value without adding a new entry.
                        displayMessage.getOutput(OutputType.REGISTER_CONTENT).setParameterValue(content);
                        return status;
                    }
                }

                // Reached when no entry has the address, including an empty table; the type
                // becomes USER_ERROR rather than a command failure.
                status.setType(LogEventType.USER_ERROR);
                status.setInformation(status.getInformation() + "-->Register address not found (please make sure that the register specified in protocolsPN518.xml is present in the EEPROM)");
                return status;
            }
        }

        /// <summary>
        /// Write a logical register or the RF Configuration register. In the latter case, it's possible to write out all listRegister of a given protocol. When a mask is provided, they only update the relevant bit of the register.
        /// </summary>
        /// <param name="register">register to write</param>
        /// <param name="protocol">when protocol is null, write a logical register, otherwise write a register of the RF Configuration related to this protocol</param>
        /// <param name="value">value to be written</param>
        /// <param name="mask">when mask all byte are updated, otherwise only the byte corresponding to a 1 in the bask pattern are updated</param>
        /// <returns></returns>
        public StatusMessage writeRegister(Register register, Protocol protocol, uint value, uint mask)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS);
            TraceMessage traceMessage;
            DisplayMessage displayWrite;
            uint response = 0;
            uint registerValue;
            // RF configuration record of six bytes: protocol index, register address, then four
            // value bytes.
            byte[] registerValueSetting = new byte[0x6];
            byte[] numOfRegisters = null;
            byte[] currentconfig = null;
            byte[] array1 = new byte[4];

            #region LogicalRegister
            if (protocol == null)
            {
                // A mask of all ones writes value as given; any other mask needs the current value
                // first, so the write becomes read, merge, write.
                if (mask == 0xFFFFFFFF)
                {
                    status.setInformation("Writing logical register");
                    // A single WriteRegister call; its trace and display are added after it, so
                    // both appear even if it fails.
                    PN518GUI_Tools.CheckSuccess(halPN5180.WriteRegister(register.getAddress(), value), ref status);

                    traceMessage = new TraceMessage(KeyMessage.WRITE_REGISTER,
                        null, new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }),
                                                         new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB(value)) });
                    status.addMessage(traceMessage);

                    displayWrite = new DisplayMessage(KeyMessage.DISPLAY_WRITEREGISTER,
                        null, new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }),
                                                         new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB(value)) });
                    status.addMessage(displayWrite);
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.WRITE_REGISTER).string_error);
                        return status;
                    }
                }
                else
                {
                    status.setInformation("Writing logical register with a mask");

                    displayWrite = new DisplayMessage(KeyMessage.DISPLAY_WRITEREGISTERMASK,
                        null, new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }),
                                                         new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB(value)),
                                                         new MessageInput("Mask", PN518GUI_Tools.convertToArrayMSB(mask))});
                    status.addMessage(displayWrite);

                    // The current register value is read first; if that read fails nothing is
                    // written.
                    PN518GUI_Tools.CheckSuccess(halPN5180.ReadRegister(register.getAddress(), out response), ref status);
                    traceMessage = new TraceMessage(KeyMessage.READ_REGISTER,
                        new List<MessageOutput>() { new MessageOutput("Value", PN518GUI_Tools.convertToArrayMSB(response)) },
                        new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }) });
                    status.addMessage(traceMessage);
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.READ_REGISTER).string_error);
                        return status;
                    }

                    // Bits set in mask come from value and the rest from the chip: mask
                    // 0x0000FF00, value 0x00001200 and current 0xAABBCCDD give 0xAABB12DD. A zero
                    // mask writes the current value back unchanged.
                    registerValue = (mask & value) | ((~mask) & response); // Update the relevant bits (based on the mask) with (updated) register.getValue(protocol).

                    traceMessage = new TraceMessage(KeyMessage.WRITE_REGISTER,
                        null, new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }),
                                                         new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB(registerValue)) });
                    // The trace for the write is added before WriteRegister runs, so it shows the
                    // merged value even if the write fails.
                    status.addMessage(traceMessage);
                    PN518GUI_Tools.CheckSuccess(halPN5180.WriteRegister(register.getAddress(), registerValue), ref status);
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.WRITE_REGISTER).string_error);
                        return status;
                    }
                }
            }
            #endregion LogicalRegister

            #region RFConfigurationRegister
            else
            {
                DisplayMessage displayWriteConfig;

                // Same all-ones test as the logical path, here deciding whether the table must be
                // read before writing.
                if (mask == 0xFFFFFFFF)
                {
                    status.setInformation("Writing RF configuration register to E2PROM");

                    // The record is first filled in the same byte order the traces use, then its
                    // value bytes are flipped for the driver.
                    registerValueSetting[0] = protocol.getIndex();
                    registerValueSetting[1] = register.getAddress();
                    Array.Copy((PN518GUI_Tools.convertToArrayMSB(value)), 0, registerValueSetting, 2, 4);
                    // The trace captures the record before the reversal below, so it shows the
                    // value bytes in MSB order.
                    traceMessage = new TraceMessage(KeyMessage.EXECUTE_CMD,
                        null, new List<MessageInput>() { new MessageInput("RfConfiguration", registerValueSetting),
                                                         new MessageInput("RfConfigurationSize", new byte[]{6})});
                    status.addMessage(traceMessage);

                    displayWriteConfig = new DisplayMessage(KeyMessage.DISPLAY_WRITEE2,
                        null, new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }),
                                                         new MessageInput("ProtocolIndex", new byte[] { protocol.getIndex() }),
                                                         new MessageInput("Value",PN518GUI_Tools.convertToArrayMSB(value))});
                    status.addMessage(displayWriteConfig);

                    // The value bytes are reversed only after the trace and display were built:
                    // for 0x12345678 the logs show 12 34 56 78 while the driver receives 78 56 34
                    // 12.
                    Array.Reverse(registerValueSetting, 2, 4);
                    // One six-byte record updates a single register in the protocol's table.
                    PN518GUI_Tools.CheckSuccess(halPN5180.UpdateRFConfig(registerValueSetting, 6), ref status);

                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.UPDATERFCONFIG).string_error);
                        return status;
                    }
                }
                else
                {
                    status.setInformation("Writing RF configuration register to E2PROM with a mask");

                    displayWriteConfig = new DisplayMessage(KeyMessage.DISPLAY_WRITEE2MASK,
                        null, new List<MessageInput>() { new MessageInput("Register", new byte[] { register.getAddress() }),
                                                         new MessageInput("ProtocolIndex", new byte[] { protocol.getIndex() }),
                                                         new MessageInput("Value",PN518GUI_Tools.convertToArrayMSB(value)),
                                                         new MessageInput("Mask",PN518GUI_Tools.convertToArrayMSB(mask))});
                    status.addMessage(displayWriteConfig);

                    // A masked RF write fetches the whole table first, size then entries, as
                    // readRegister does, to learn the register's current value.
                    PN518GUI_Tools.CheckSuccess(halPN5180.RetrieveRFconfigSize(protocol.getIndex(), out numOfRegisters), ref status);
                    traceMessage = new TraceMessage(KeyMessage.RETRIEVERFCONFIGSIZE,
                        new List<MessageOutput>() { new MessageOutput("NumOfRegisters", numOfRegisters) },
                        new List<MessageInput>() { new MessageInput("RfConfiguration", new byte[] { protocol.getIndex() }) });
                    status.addMessage(traceMessage);

                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RETRIEVERFCONFIGSIZE).string_error);
                        return status;
                    }

                    PN518GUI_Tools.CheckSuccess(halPN5180.RetrieveRFConfig(protocol.getIndex(), out currentconfig, numOfRegisters[0]), ref status);
                    traceMessage = new TraceMessage(KeyMessage.RETRIEVERFCONFIG,
                        new List<MessageOutput>() { new MessageOutput("RfConfigurationResponse", currentconfig) },
                        new List<MessageInput>() { new MessageInput("RfConfiguration", new byte[] { protocol.getIndex() }),
                                                   new MessageInput("NumOfRegisters",new byte[] {numOfRegisters[0]} )});
                    status.addMessage(traceMessage);
                    
                    

                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RETRIEVERFCONFIG).string_error);
                        return status;
                    }

                    // Extract current value of the corresponding register
                    int i = 0;
                    // Steps over 5-byte entries and stops at the matching address or past the end
                    // of the table.
                    while (i < currentconfig.Length && currentconfig[i] != register.getAddress())
                    {
                        i += 5; // 5 bytes per register addressed: 1 address + 4 bytes for corresponding value
                    }

                    // i only takes multiples of 5, so a value still below Length means a matching
                    // entry was found.
                    if (i < currentconfig.Length)
                    {
                        Array.Copy(currentconfig, i + 1, array1, 0, 4);
                    }
                    else
                    {
                        status.setType(LogEventType.USER_ERROR);
                        status.setInformation(status.getInformation() + "-->Register address not found (please make sure that the register specified in protocolsPN518.xml is present in the EEPROM)");
                        return status;
                    }

                    // Reversed to MSB order before convertToUint, the same order convertToArrayMSB
                    // produces elsewhere.
                    Array.Reverse(array1, 0, 4);
                    // Same merge as the logical path: only the bits set in mask take their new
                    // value.
                    registerValue = (mask & value) | ((~mask) & PN518GUI_Tools.convertToUint(array1)); // Update the relevant bits (based on the mask) with (updated) register.getValue(protocol).

                    registerValueSetting[0] = protocol.getIndex();
                    registerValueSetting[1] = register.getAddress();
                    // The merged value replaces the value bytes; index and address are written
                    // again as in the unmasked case.
                    Array.Copy(PN518GUI_Tools.convertToArrayMSB(registerValue), 0, registerValueSetting, 2, 4);
                    traceMessage = new TraceMessage(KeyMessage.EXECUTE_CMD,
                        null, new List<MessageInput>() { new MessageInput("RfConfiguration", registerValueSetting),
                                                         new MessageInput("RfConfigurationSize", new byte[]{6})});
                    status.addMessage(traceMessage);

                    // Reversed after tracing, as in the unmasked branch, so the driver gets the
                    // bytes in table order.
                    Array.Reverse(registerValueSetting, 2, 4);
                    PN518GUI_Tools.CheckSuccess(halPN5180.UpdateRFConfig(registerValueSetting, 6), ref status);
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.UPDATERFCONFIG).string_error);
                        return status;
                    }
                }
            }
            #endregion RFConfigurationRegister

            // Reached only when every driver call in the chosen branch succeeded.
            return status;

        }
        /// <summary>
        /// Configure parameters to be i used during the low power card detection.
        /// </summary>
        /// <param name="mode">indicate low power mode (active or stanby)</param>
        /// <param name="option">indicate whether the test should be conducted with or without a card.</param>
        /// <param name="bI">used to determine the output current drawn by IDET diode. This function only triggers LPCD if the current drawn is greater than IDET. This is measured during low power period.</param>
        /// <param name="bQ">used to determine the output current drawn by QDET diode. This function only triggers LPCD if the current drawn is greater than IDET. This is measured during low power period.</param>
        /// <param name="powerDownTimeMs">specifies the low power period, given in ms. This can only take values between 10 and 2550. Also, this function rounds down the given Power Down
        ///Time Value to the nearest 10 (for example, 0x3C is rounded down to 50).</param>
        /// <param name="detectionTimeUs">specifies the low power card detection time, given in Micro Seconds. This function rounds down the given detection time to the nearest Sample Frequency (FS). For present boards (FS = 30.52
        /// kHz), this is 32.76 us. Thus, for example: detectionTimeUs = 200, will be rounded down to the nearest 32.76 (6*32.76 = 196.56).</param>
        /// <returns></returns>
        public StatusMessage configLPCD(Pn5180.LpcdMode mode, Pn5180.LpcdOption option, byte bI, byte bQ, uint powerDownTimeMs, uint detectionTimeUs)
        {

            // Sets up the LPCD parameters and then starts one Lpcd call; only that call's result
            // decides the status.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "LPCD Configuration", LogEventType.COMMAND_STATUS_SUCCESS);

            // The mode is cast to one byte for the messages, and the detection time goes through
            // convertToArrayMSB.
            MessageInput msgin_mode = new MessageInput("LpcdMode", new byte[] { (byte)mode });
            MessageInput msgin_time = new MessageInput("detectionTimeUs", PN518GUI_Tools.convertToArrayMSB(detectionTimeUs));

            // Both modes pass the mode value as DPC_TIME. Only standby also sets the power-down
            // and detection times.
            if (mode == Pn5180.LpcdMode.ACTIVE_MODE)
            {
                halPN5180.LPCD_SetConfig(Pn5180.LpcdConfig.DPC_TIME, (ushort)mode);
            }
            else
            {
                // The times are cast to ushort with no range check here, so values above 65535
                // keep only their low 16 bits; 65536 becomes 0.
                halPN5180.LPCD_SetConfig(Pn5180.LpcdConfig.DPC_TIME, (ushort)mode);

                // Configure the low power period
                halPN5180.LPCD_SetConfig(Pn5180.LpcdConfig.SET_LPCD_WAKEUPTIME_MS, (ushort)powerDownTimeMs);

                // Configure the low power card detection time
                halPN5180.LPCD_SetConfig(Pn5180.LpcdConfig.TIME_TO_DETECT, (ushort)detectionTimeUs);
            }

            // The LPCD_SetConfig results above are not passed to CheckSuccess; only Lpcd can
            // change the status.
            PN518GUI_Tools.CheckSuccess(halPN5180.Lpcd(), ref status);

            // The display and the trace share the same two input objects and report mode and
            // detection time, not the power-down time.
            DisplayMessage displayMsg = new DisplayMessage(KeyMessage.DISPLAY_PERFORMLPCD,
                null, new List<MessageInput>() { msgin_mode, msgin_time });
            status.addMessage(displayMsg);

            TraceMessage traceMsg = new TraceMessage(KeyMessage.CMD_LPCD,
                null, new List<MessageInput>() { msgin_mode, msgin_time });
            status.addMessage(traceMsg);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_LPCD).string_error);
                return status;
            }
            return status;
        }

        /// <summary>
        /// Writes data in the EEPROM 
        /// </summary>
        /// <param name="StartAddress">start bit address in EEPROM</param>
        /// <param name="pDataToWrite">data pointer</param>
        /// <param name="bDataLength">data length</param>
        ///
        /// <returns></returns>
        public StatusMessage EEPROM_Write(byte StartAddress, byte[] pDataToWrite, byte bDataLength)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Write EEPROM Region", LogEventType.COMMAND_STATUS_SUCCESS);

            // The start address and the data go through convertToArrayMSB for the log; the length
            // is logged as one raw byte.
            MessageInput msgin_offset = new MessageInput("bE2PromAddress", PN518GUI_Tools.convertToArrayMSB(StartAddress));
            MessageInput msgin_data = new MessageInput("pDataToWrite", PN518GUI_Tools.convertToArrayMSB(pDataToWrite));
            MessageInput msgin_datalength = new MessageInput("bDataLength", new byte[] { bDataLength });

            // The trace is added before the write, so it appears even when WriteE2prom fails.
            TraceMessage traceMsg = new TraceMessage(KeyMessage.CMD_WRITEE2,
                null, new List<MessageInput>() { msgin_offset, msgin_data, msgin_datalength });
            status.addMessage(traceMsg);

            // bDataLength is passed to the driver apart from pDataToWrite; this method does not
            // compare the two.
            PN518GUI_Tools.CheckSuccess(halPN5180.WriteE2prom(StartAddress, pDataToWrite, bDataLength), ref status);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_WRITEE2).string_error);
                return status;
            }
            return status;
        }
        /// <summary>
        /// Reads Data from the EEPROM 
        /// </summary>
        /// <param name="StartAddress">start bit address in EEPROM</param>
        /// <param name="pReadData">read data pointer (output)</param>
        /// <param name="bDataLength">data length</param>
        /// <returns></returns>
        public StatusMessage EEPROM_Read(byte StartAddress, out byte[] pReadData, byte bDataLength)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Read EEPROM Region", LogEventType.COMMAND_STATUS_SUCCESS);


            // pReadData is assigned by the driver through its out parameter before any status
            // check, so the caller gets it even on the early return.
            PN518GUI_Tools.CheckSuccess(halPN5180.ReadE2Prom(StartAddress, out pReadData, bDataLength), ref status);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_WRITEE2).string_error);
                return status;
            }

            // These messages are built only after a successful read, so a failed read leaves no
            // CMD_READE2 entry.
            MessageInput msgin_offset = new MessageInput("bE2PromAddress", PN518GUI_Tools.convertToArrayMSB(StartAddress));
            MessageOutput msgout_data = new MessageOutput("ReadData", pReadData);
            MessageInput msgin_datalength = new MessageInput("bDataLength", new byte[] { bDataLength });

            TraceMessage traceMsg = new TraceMessage(KeyMessage.CMD_READE2,
                new List<MessageOutput>() { msgout_data }, new List<MessageInput>() { msgin_offset, msgin_datalength });
            status.addMessage(traceMsg);
            return status;
        }

        /// <summary>
        /// Creates Dump of EEPROM, where all the regions are stored, except regions determined as not accessible, as per the PN518 Memory mapping. This function should be used when the user wants to review content of the EEPROM.
        /// </summary>
        /// <returns></returns>
        public StatusMessage dumpE2Prom(ref E2PROM mapping)
        {
            // Fills the region data and protocol register values in mapping from the chip; the ref
            // parameter is never reassigned, and all changes are made to the objects it holds.
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "dumpEEPROM", LogEventType.COMMAND_STATUS_SUCCESS);
            TraceMessage traceMessage;
            DisplayMessage displayMessage;
            // Both collections come from mapping and are updated in place.
            List<RegionData> listRegionValues = mapping.getRegionData();
            RegionProtocols regionprotocolList = mapping.getRegionProtocol();
            byte[] readE2;
            byte[] readNumReg;
            byte[] pReadData;
            List<byte> dumpRegiondata;
            Register register;

            displayMessage = new DisplayMessage(KeyMessage.DISPLAY_DUMP,
                null, null);
            status.addMessage(displayMessage);

            foreach (RegionData region in listRegionValues)
            {
                // NOT_ACCESSIBLE regions keep whatever data they already had; all others are
                // cleared and refilled from the chip.
                if (region.getRegionAccess() != RegionAccess.NOT_ACCESSIBLE)
                {
                    dumpRegiondata = new List<byte>();
                    region.clearData();

                    // One byte per call from the offset up to offset plus length minus one: offset
                    // 0x10 and length 3 read 0x10, 0x11 and 0x12. A zero length reads nothing and
                    // stores an empty list.
                    for (byte j = (byte)region.getRegionOffset(); j < (byte)region.getRegionOffset() + (byte)region.getRegionLength(); j++)
                    {
                        PN518GUI_Tools.CheckSuccess(halPN5180.ReadE2Prom(j, out readE2, 1), ref status);

                        traceMessage = new TraceMessage(KeyMessage.CMD_READE2,
                            new List<MessageOutput>() { new MessageOutput("ReadData", new byte[] { readE2[0] }) },
                            new List<MessageInput>() { new MessageInput("E2PromAddress",PN518GUI_Tools.convertToArrayMSB(j)),
                                                       new MessageInput("DataLength",new byte[]{1})});
                        status.addMessage(traceMessage);

                        // A failure stops the whole dump; regions done before keep their new data,
                        // and the current region, already cleared, gets none.
                        if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                        {
                            status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_READE2).string_error);
                            return status;
                        }
                        dumpRegiondata.Add(readE2[0]);
                    }

                    // The bytes are stored only after the whole region was read without error.
                    region.addData(dumpRegiondata);
                }
            }

            // Read all the registers in the E2PROM and (store them) update mapping.regionProtocol
            foreach(Protocol protocolRegister in regionprotocolList)
            {
                // Each protocol's table is fetched as in readRegister: the size first, then the
                // entries.
                PN518GUI_Tools.CheckSuccess(halPN5180.RetrieveRFconfigSize(protocolRegister.getIndex(), out readNumReg), ref status);

                traceMessage = new TraceMessage(KeyMessage.RETRIEVERFCONFIGSIZE,
                    new List<MessageOutput>() { new MessageOutput("NumOfRegisters", readNumReg) },
                    new List<MessageInput>() { new MessageInput("RfConfiguration", new byte[] { protocolRegister.getIndex() }) });
                status.addMessage(traceMessage);

                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RETRIEVERFCONFIGSIZE).string_error);
                    return status;
                }

                PN518GUI_Tools.CheckSuccess(halPN5180.RetrieveRFConfig(protocolRegister.getIndex(), out pReadData, readNumReg[0]), ref status);
                traceMessage = new TraceMessage(KeyMessage.RETRIEVERFCONFIG,
                    new List<MessageOutput>() { new MessageOutput("RfConfigurationResponse", pReadData) },
                    new List<MessageInput>() { new MessageInput("RfConfiguration", new byte[] { protocolRegister.getIndex() }),
                                               new MessageInput("NumOfRegisters",new byte[] {readNumReg[0]} )});
                status.addMessage(traceMessage);

                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.RETRIEVERFCONFIG).string_error);
                    return status;
                }

                // An entry whose address matches a register known to the protocol sets that
                // register's value; other addresses are skipped. Bytes i+4 down to i+1 give MSB
                // order, so 10 78 56 34 12 sets 0x12345678.
                for(int i =0; i < pReadData.Length; i += 5)
                {
                    byte addressregister = pReadData[i];
                    register = protocolRegister.getRegister(addressregister);
                    if (register != null)
                        register.setValue(protocolRegister, PN518GUI_Tools.convertToUint(new byte[] { pReadData[i + 4], pReadData[i + 3], pReadData[i + 2], pReadData[i + 1] }));
                }
            }

            // Reached only when every region and every protocol table was read without error.
            return status;
        }

        /// <summary>
        /// Load the e2Prom with values stored in the region and protocol register
        /// </summary>
        /// <param name="mapping">object with data in the EEPROM and protocols settings</param>
        /// <returns></returns>
        public StatusMessage loadE2Prom(E2PROM mapping)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "Load EEPROM", LogEventType.COMMAND_STATUS_SUCCESS);
            TraceMessage traceMessage;
            DisplayMessage displayMessage;
            byte offsetAddress;
            // One six-byte record reused for every register; each pass overwrites all six bytes
            // before sending.
            byte[] Payload = new byte[6];

            List<RegionData> listRegion = mapping.getRegionData();
            RegionProtocols regionProtocols = mapping.getRegionProtocol();

            displayMessage = new DisplayMessage(KeyMessage.DISPLAY_LOADE2,
                null, null);
            status.addMessage(displayMessage);

            // Write all the E2PROM

            foreach (RegionData region in listRegion)
            {
                // Regions marked NOT_ACCESSIBLE or RO are skipped; every other region is written
                // from its stored data.
                if (region.getRegionAccess() != RegionAccess.NOT_ACCESSIBLE && region.getRegionAccess() != RegionAccess.RO)
                {
                    List<byte> dataToEeprom = new List<byte>();

                    offsetAddress = (byte)region.getRegionOffset();
                    // One trace per byte is recorded at its own address, even though the bytes are
                    // sent below in a single write per region.
                    foreach (byte data in region.getData())
                    {
                        dataToEeprom.Add(data);
                        traceMessage = new TraceMessage(KeyMessage.CMD_WRITEE2,
                                null,
                                new List<MessageInput>() { new MessageInput("bE2PromAddress",PN518GUI_Tools.convertToArrayMSB(offsetAddress)),
                                                       new MessageInput("pDataToWrite",PN518GUI_Tools.convertToArrayMSB(data)),
                                                       new MessageInput("bDataLength",new byte[]{1})});
                        status.addMessage(traceMessage);
                        offsetAddress++;
                    }
                    // The whole region goes out in one WriteE2prom call starting at its offset,
                    // with the count taken from the bytes collected.
                    PN518GUI_Tools.CheckSuccess(halPN5180.WriteE2prom((byte)region.getRegionOffset(), dataToEeprom.ToArray(), (byte)dataToEeprom.Count), ref status);

                    // A failure stops the load; regions written earlier stay written and no
                    // protocol registers are updated.
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_WRITEE2).string_error);
                        return status;
                    }
                }
            }

            // Update the Protocol

            if (regionProtocols != null)
            {
                // Protocol registers are written only after all regions; each register is one
                // UpdateRFConfig call with the same record layout and byte reversal as
                // writeRegister.
                foreach (Protocol protocol in regionProtocols)
                {
                    foreach (Register register in protocol.getListRegister())
                    {
                        Payload[0] = protocol.getIndex();
                        Payload[1] = register.getAddress();
                        Array.Copy((PN518GUI_Tools.convertToArrayMSB(register.getValue(protocol))), 0, Payload, 2, 4);
                        traceMessage = new TraceMessage(KeyMessage.EXECUTE_CMD,
                            null, new List<MessageInput>() { new MessageInput("RfConfiguration", Payload),
                                                         new MessageInput("RfConfigurationSize",new byte[]{6})});
                        status.addMessage(traceMessage);

                        // The reversal follows the trace, so the log shows MSB order while the
                        // driver gets the bytes in table order.
                        Array.Reverse(Payload, 2, 4);
                        PN518GUI_Tools.CheckSuccess(halPN5180.UpdateRFConfig(Payload, 6), ref status);
                        // A failure stops the remaining registers of this protocol and of all
                        // later protocols.
                        if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                        {
                            status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.UPDATERFCONFIG).string_error);
                            return status;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Set the variable that controls the LPCD loop.
        /// </summary>
        /// <param name="endLoop"></param>
        public void setEnduserLPCD(bool endLoop)
        {
            // The flag is changed under the same lock object used for it elsewhere, so the write
            // is made while holding it.
            lock (LPCDlockObject)
            {
                endLPCD = endLoop;
            }
        }

        public void PN5180_HardReset()
        {
            // Resets the chip through the bus object rather than the driver; the returned status
            // is discarded, so callers get no result.
            BraviNor.Status_t status = balAbend.ResetDut();
        }

        /// <summary>
        /// Enable or Disable the DPC for the next poll.
        /// </summary>
        /// <param name="DPCEnable"></param>
        /// <param name="DPC_ConfigAddress"></param>
        /// 
        /// <param name="loadprotocol"></param>
        /// <returns></returns>
        public StatusMessage DPC_EnableDisable(bool DPCEnable, byte DPC_ConfigAddress, bool loadprotocol)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "DPC Config", LogEventType.COMMAND_STATUS_SUCCESS);
            TraceMessage traceMessage;
            MessageInput msgin_offset;
            MessageInput msgin_data;
            MessageInput msgin_datalength;
            MessageOutput msgout_data;

            byte[] pReadData = new byte[1];//one register
            // Reads the one configuration byte at DPC_ConfigAddress so that every bit other than
            // bit 0 is kept.
            PN518GUI_Tools.CheckSuccess(halPN5180.ReadE2Prom(DPC_ConfigAddress, out pReadData, 1), ref status);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_READE2).string_error);
                return status;
            }

            msgin_offset = new MessageInput("E2PromAddress", PN518GUI_Tools.convertToArrayMSB(DPC_ConfigAddress));
            msgin_datalength = new MessageInput("DataLength", new byte[] { 1 });
            msgout_data = new MessageOutput("ReadData", new byte[] { pReadData[0] });

            traceMessage = new TraceMessage(KeyMessage.CMD_READE2,
                new List<MessageOutput>() { msgout_data }, new List<MessageInput>() { msgin_offset, msgin_datalength});
            status.addMessage(traceMessage);

            // Only bit 0 changes: 0x84 becomes 0x85 when enabling and 0x85 becomes 0x84 when
            // disabling; a bit already in the wanted state is written back unchanged.
            if (DPCEnable)
            {
                pReadData[0] |= 0x01;
            }
            else
            {
                pReadData[0] &= 0xFE;
            }

            // Writes the changed byte back; the write trace below is added only after this
            // succeeds.
            PN518GUI_Tools.CheckSuccess(halPN5180.WriteE2prom(DPC_ConfigAddress, pReadData, (byte)pReadData.Length), ref status);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_WRITEE2).string_error);
                return status;
            }

            msgin_offset = new MessageInput("bE2PromAddress", PN518GUI_Tools.convertToArrayMSB(DPC_ConfigAddress));
            msgin_data = new MessageInput("pDataToWrite", PN518GUI_Tools.convertToArrayMSB(pReadData));
            msgin_datalength = new MessageInput("bDataLength", new byte[] { 1 });

            traceMessage = new TraceMessage(KeyMessage.CMD_WRITEE2,
                null, new List<MessageInput>() { msgin_offset, msgin_data, msgin_datalength});
            status.addMessage(traceMessage);

            if (loadprotocol)
            {
                // Need to do a load protocol  to take into account the DPC in the next poll.
                PN518GUI_Tools.CheckSuccess(halPN5180.ApplyProtocolSettings(CardType.ISO_IEC_14443_TYPE_A), ref status);

                // The trace records the applied card type as a single byte.
                msgin_offset = new MessageInput("CardType", new byte[] { (byte)CardType.ISO_IEC_14443_TYPE_A });

                traceMessage = new TraceMessage(KeyMessage.LOAD_PROTOCOL,
                    null, new List<MessageInput>() { msgin_offset });
                status.addMessage(traceMessage);

                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                    return status;
                }
            }

            return status;
        }

        /// <summary>
        /// Reads the register every 500 ms and reports each reading through PollResult until
        /// setEnduserStoreAGC(true) is called; AGC_Val ends up holding the low 10 bits of the last
        /// reading.
        /// </summary>
        public StatusMessage ReadAGC_Value(Register Reg, byte ITVDD_Val, out uint AGC_Val)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS);
            // status carries the messages of each poll, while storestatus gathers only the final
            // stored value sent once at the end.
            StatusMessage storestatus = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS);

            TraceMessage traceMessage;
            MessageInput msgin_Address;
            MessageOutput msgout_value;

            uint response = 0;
            byte[] content = new byte[4];
            byte[] ITVDD_data = new byte[1];

            // The ITVDD value passed in is reported only once, in the first status.
            msgout_value = new MessageOutput(OutputType.REGISTER_CONTENT, new byte[] { ITVDD_Val });
            traceMessage = new TraceMessage(KeyMessage.DISPLAY_CURRENT_ITVDD,
                new List<MessageOutput>() { msgout_value }, null);
            status.addMessage(traceMessage);

            //Initialize variable for breaking the read loop
            setEnduserStoreAGC(false);

            // The flag was cleared just before this loop, so a stop request made before the call
            // is ignored.
            do
            {
                status.setInformation("Reading AGC Value");
                storestatus.setInformation("Save AGC Value");
                PN518GUI_Tools.CheckSuccess(halPN5180.ReadRegister(Reg.getAddress(), out response), ref status);

                // The AGC value is the low 10 bits and ITVDD is bits 20 to 23: a reading of
                // 0x00A00155 gives AGC 0x155 (341) and ITVDD 0xA.
                AGC_Val = response & 0x3FF;
                ITVDD_data[0] = (byte)((response >> 20) & 0x0F);

                content = PN518GUI_Tools.convertToArrayMSB(response);
                msgin_Address = new MessageInput("Address", new byte[] { Reg.getAddress() });
                msgout_value = new MessageOutput(OutputType.REGISTER_CONTENT, content);

                traceMessage = new TraceMessage(KeyMessage.DISPLAY_AGC_VALUE,
                    new List<MessageOutput>() { msgout_value }, new List<MessageInput>() { msgin_Address});
                status.addMessage(traceMessage);


                // A failed read returns at once, and that status is not passed to PollResult.
                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.READ_REGISTER).string_error);
                    return status;
                }

                // Each status is handed to the listeners and then replaced, so every event carries
                // one reading; with no listener the messages pile up in one status.
                if (PollResult != null)
                {
                    PollResult(this, status);
                    status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS);
                }

                /* Stop reading once the user asks to store the AGC value */
                lock(StoreAGClockObject)
                {
                    // Checked after the poll, so the stored value is the reading just made; the
                    // break leaves both the lock and the loop.
                    if(endStoreAGC == true)
                    {
                        msgin_Address = new MessageInput("Address", new byte[] { Reg.getAddress() });
                        msgout_value = new MessageOutput(OutputType.REGISTER_CONTENT, content);
                        traceMessage = new TraceMessage(KeyMessage.AGC_VALUE,
                            new List<MessageOutput>() { msgout_value }, new List<MessageInput>() { msgin_Address });
                        storestatus.addMessage(traceMessage);

                        if (PollResult != null)
                            PollResult(this, storestatus);
                        break;
                    }
                }

                // Sleeps the calling thread, so a stop request takes effect within about one pause
                // plus one read.
                Thread.Sleep(500);
            } while (true);

            // On a normal stop this returns a fresh status with no messages if a listener was
            // attached, and all the collected messages otherwise.
            return status;
        }

        /// <summary>
        /// Set the variable that ends the AGC read loop.
        /// </summary>
        public void setEnduserStoreAGC(bool endLoop)
        {
            lock (StoreAGClockObject)
            {
                endStoreAGC = endLoop;
            }
        }

        public StatusMessage DPC_RegionWrite(byte OffsetStartAddress, uint Numberofbytes, byte[] RegionData)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "DPC Region Write", LogEventType.COMMAND_STATUS_SUCCESS);
            TraceMessage traceMessage;
            MessageInput msgin_offset = new MessageInput("bE2PromAddress", PN518GUI_Tools.convertToArrayMSB(OffsetStartAddress));
            MessageInput msgin_data = new MessageInput("pDataToWrite", PN518GUI_Tools.convertToArrayMSB(RegionData));
            // Numberofbytes is only logged; the driver gets RegionData.Length, cast to byte, as
            // the count.
            MessageInput msgin_datalength = new MessageInput("bDataLength", new byte[] { (byte)Numberofbytes });

            traceMessage = new TraceMessage(KeyMessage.CMD_WRITEE2,
                null, new List<MessageInput>() { msgin_offset, msgin_data, msgin_datalength });
            status.addMessage(traceMessage);

            // The trace was added first, so it appears even when this write fails.
            PN518GUI_Tools.CheckSuccess(halPN5180.WriteE2prom(OffsetStartAddress, RegionData, (byte)RegionData.Length), ref status);

            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_WRITEE2).string_error);
                return status;
            }
            return status;
        }

        public StatusMessage DPC_RegionRead(byte RegionOffsetStartAddress, byte RegionLength, out byte[] DPC_Data)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "DPC Region Write", LogEventType.COMMAND_STATUS_SUCCESS);
            // Stays null if any read fails, so callers should check the status before using it.
            DPC_Data = null;
            TraceMessage traceMessage;
            MessageInput msgin_offset;
            MessageInput msgin_datalength;
            MessageOutput msgout_data;

            byte[] readE2;
            List<byte> dumpRegiondata = new List<byte>();

            // Reads one byte per call as dumpE2Prom does: start 0x20 and length 4 read 0x20 to
            // 0x23 into a four-byte array.
            for (byte j = RegionOffsetStartAddress; j < RegionOffsetStartAddress + RegionLength; j++)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.ReadE2Prom(j, out readE2, 1), ref status);

                msgin_offset = new MessageInput("E2PromAddress", PN518GUI_Tools.convertToArrayMSB(j));
                msgin_datalength = new MessageInput("DataLength", new byte[] { 1 });
                msgout_data = new MessageOutput("ReadData", new byte[] { readE2[0] });

                traceMessage = new TraceMessage(KeyMessage.CMD_READE2,
                    new List<MessageOutput>() { msgout_data }, new List<MessageInput>() { msgin_offset, msgin_datalength });
                status.addMessage(traceMessage);

                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.CMD_READE2).string_error);
                    return status;
                }
                dumpRegiondata.Add(readE2[0]);
            }
            // Set only after every read succeeded.
            DPC_Data = dumpRegiondata.ToArray();
            return status;
        }

        //Functions added to only change the BAL
        public void setBAL(Abend balAbend)
        {
            // Only the field changes; the driver is not re-initialised here, and HALInit passes
            // the new bus on its next call.
            this.balAbend = balAbend;
        }
     
        public Pn5180 getHAL()
        {
            // Returns the same driver object this class uses, so calls made through it act on the
            // same state.
            return halPN5180;
        }
    }
}
