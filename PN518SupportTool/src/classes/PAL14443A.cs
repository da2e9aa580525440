/*
 * Drives ISO 14443 Type A card activation through a Pn5180 HAL. It wraps a layer-3 object and a
 * layer-4 object, and records every step's trace and display entries in a StatusMessage that is
 * returned to the caller. PALInit must run first, because it stores the HAL handle that later HAL
 * calls dereference. activateLayer3A runs request or wake-up, anticollision and select over the
 * cascade levels, and activateLayer4A then requests the ATS. activateCardA either sends one REQA
 * or polls REQA until setEnduser sets a flag, passing each round's message to PollResult
 * subscribers; that flag is shared between threads under lockObject.
 */
using ARMBoard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PN518SupportTool.classes
{
    class PAL14443A
    {
        /// <summary>
        /// Created in the constructor and bound to the HAL in PALInit; after a layer-3 activation
        /// its DataParams supply the full UID.
        /// </summary>
        BraviNor.palI14443p3a.Sw pal3a;
        /// <summary>
        /// Bound to the HAL in PALInit and used only by activateLayer4A.
        /// </summary>
        BraviNor.palI14443p4a.Sw pal4a;
        /// <summary>
        /// Stays null until PALInit runs; activateCardA, the ISO14443A helpers and the
        /// protocol-loading branch of activateLayer3A all call through it.
        /// </summary>
        BraviNor.Hal.Pn5180 halPN5180;
        /// <summary>
        ///  The event associated to this delegate
        /// </summary>
        public event PollResultHandler PollResult;
        /// <summary>
        /// Boolean used to end the polling
        /// </summary>
        private bool endUser = false;
        /// <summary>
        /// A lock object to end the polling
        /// </summary>
        private Object lockObject = new Object();


        /// <summary>
        /// Only constructs the protocol objects; they are not tied to any hardware until PALInit is
        /// called.
        /// </summary>
        public PAL14443A()
        {
                pal3a = new BraviNor.palI14443p3a.Sw();
                pal4a = new BraviNor.palI14443p4a.Sw();
        }

        /// <summary>
        /// Initialises layer 3, then layer 4, on the same HAL handle. The message type is tested
        /// after each CheckSuccess, and the method returns at the first failure with that step's
        /// error text appended. Each step's trace entry is added before the test, so a failed step
        /// is still traced.
        /// </summary>
        public StatusMessage PALInit(HardwareLayerPN518 hal)
        {
            StatusMessage message = new StatusMessage(new BraviNor.Status_t(), "PAL14443A Initialization", LogEventType.COMMAND_STATUS_SUCCESS,null);
            halPN5180 = hal.getHAL();
            PN518GUI_Tools.CheckSuccess(pal3a.Init(halPN5180), ref message);
            TraceMessage t = new TraceMessage(KeyMessage.PAL14443A_INIT,null,null);
            message.addMessage(t);
            if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PAL14443A_INIT).string_error);
                return message;
            }            
            // Reached only when layer 3 initialised successfully.
            PN518GUI_Tools.CheckSuccess(pal4a.Init(halPN5180), ref message);
            t = new TraceMessage(KeyMessage.PAL14444A_INIT,null,null);
            message.addMessage(t);
            if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PAL14444A_INIT).string_error);					
			    return message;
            }
            return message;
        }
        /// <summary>
        /// The trace and display entries are both added before the status test, so a failed halt
        /// still shows them in the returned message.
        /// </summary>
        public StatusMessage haltA()
        {
            StatusMessage message = new StatusMessage(new BraviNor.Status_t(), "Halt A", LogEventType.COMMAND_STATUS_SUCCESS,null);
            PN518GUI_Tools.CheckSuccess(pal3a.HaltA(), ref message);
            TraceMessage t = new TraceMessage(KeyMessage.HALT_A,null,null);
            message.addMessage(t);
            DisplayMessage d = new DisplayMessage(KeyMessage.DISPLAY_HALTA,null,null);
            message.addMessage(d);
            if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.HALT_A).string_error);
                return message;
            }
            return message;
        }

        /// <summary>
        /// optionLoadProtocol applies the ISO14443_A_PICC protocol settings first. ActivateLayer3
        /// picks REQA when true and WUPA when false. The method then resolves the UID level by
        /// level and fills the pre-created display entries.
        /// </summary>
        public unsafe StatusMessage activateLayer3A(Boolean optionLoadProtocol, Boolean ActivateLayer3)
        {
            StatusMessage message;
            message = new StatusMessage(new BraviNor.Status_t(), "Layer3A activation", LogEventType.COMMAND_STATUS_SUCCESS, null);
            TraceMessage t = null;

            // ATQA, UID and SAK display entries are added empty so later steps can find them by
            // key; on an early return they stay empty.
            MessageOutput mo = new MessageOutput(OutputType.ATQA, null);
            DisplayMessage d = new DisplayMessage(KeyMessage.DISPLAY_ATQA, new List<MessageOutput>() { mo }, null);
            message.addMessage(d);
            mo = new MessageOutput(OutputType.UID, null);
            d = new DisplayMessage(KeyMessage.DISPLAY_UID, new List<MessageOutput>() { mo }, null);
            message.addMessage(d);
            mo = new MessageOutput(OutputType.SAK, null);
            d = new DisplayMessage(KeyMessage.DISPLAY_SAK, new List<MessageOutput>() { mo }, null);
            message.addMessage(d);

            if (optionLoadProtocol)
            {
                PN518GUI_Tools.CheckSuccess(halPN5180.ApplyProtocolSettings(BraviNor.Hal.CardType.ISO14443_A_PICC), ref message);
                // The logged card type is a fixed byte; it is not read back from the HAL.
                MessageInput mocard = new MessageInput("CardType", new Byte[1] { 0x01 });

                t = new TraceMessage(KeyMessage.LOAD_PROTOCOL, null, new List<MessageInput>() { mocard });
                message.addMessage(t);
                if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                    return message;
                }
            }


            byte[] retVal;
            if (ActivateLayer3)
            {
                PN518GUI_Tools.CheckSuccess(pal3a.RequestA(out retVal), ref message);
                mo = new MessageOutput("atqA", PN518GUI_Tools.convertToArrayMSB(retVal));
                t = new TraceMessage(KeyMessage.REQA, new List<MessageOutput>() { mo }, null);
                
            }
            else
            {

                PN518GUI_Tools.CheckSuccess(pal3a.WakeUpA(out retVal), ref message);
                mo = new MessageOutput("atqA", PN518GUI_Tools.convertToArrayMSB(retVal));
                t = new TraceMessage(KeyMessage.WUPA, new List<MessageOutput>() { mo }, null);
            }
            message.addMessage(t);
            // The ATQA display is filled before the status test, so a failed request still shows
            // whatever retVal holds.
            message.getMessage(KeyMessage.DISPLAY_ATQA).getOutput(OutputType.ATQA).setParameterValue(PN518GUI_Tools.convertToArrayMSB(retVal));
            if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                // The error text comes from the WUPA key whichever request was sent.
                message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.WUPA).string_error);
                return message;
            }

            // UIDOut is passed into Anticollision and replaced through its out parameter. Only
            // nvbUid is reset at each cascade level, not UIDOut.
            byte[] UIDOut = new byte[4];
            byte nvbUid;
            byte cascadeLevel=0;
            byte[] sak = new byte[1];
            BraviNor.Status_t status;
            // At most three cascade levels, using select codes 0x93, 0x95 and 0x97. The loop
            // leaves early once a SAK reports the UID complete.
            for (byte detectCascadeLevel = 0; detectCascadeLevel < 3; detectCascadeLevel++)
            {
                switch (detectCascadeLevel)
                {
                    case 0:
                        cascadeLevel = 0x93;
                        break;
                    case 1:
                        cascadeLevel = 0x95;
                        break;
                    case 2:
                        cascadeLevel = 0x97;
                        break;
                }
                // The high nibble counts bytes and the low three bits count extra bits, as the
                // collision step shows. Anticollision is repeated until it reports 0x40.
                nvbUid = 0x00;
                // No iteration limit: the loop ends only when nvbUid reaches 0x40 or a
                // non-collision error returns.
                while (nvbUid != 0x40)
                {
                    status = pal3a.Anticollision(cascadeLevel, UIDOut, nvbUid, out UIDOut, out nvbUid);
                    MessageInput mocascade = new MessageInput("CascadeLevel", new byte[1] { cascadeLevel });
                    MessageInput mouid = new MessageInput("UidIn", UIDOut);
                    MessageInput monvb = new MessageInput("NvbUidIn", new byte[1] { nvbUid });

                    MessageOutput mouidout = new MessageOutput("UidOut", UIDOut);
                    MessageOutput monvbout = new MessageOutput("NvbUidOut", new byte[1] { nvbUid });

                    t = new TraceMessage(KeyMessage.ANTICOLISSION_L3A, new List<MessageOutput>() { mouidout, monvbout }, new List<MessageInput>() { mocascade, mouid, monvb });
                    message.addMessage(t);
                    // A collision raises the bit count by one. For example, 0x12 becomes 0x13,
                    // while 0x17 rolls over to ((1+1)<<4) = 0x20, which clears the bit field and
                    // adds one byte.
                    if (status.Equals(BraviNor.Error_Comm.COLLISION_ERROR))
                    {
                        if ((nvbUid & 0x07) < 7)
                            nvbUid = (byte)((nvbUid) + 1);
                        else
                            nvbUid = (byte)((((nvbUid & 0xF0) >> 4) + 1) << 4);
                    }
                    else if (!status.Equals(BraviNor.Error_Gen.SUCCESS))
                    {
                        // Any status other than collision or success aborts the activation. Type
                        // and status are set directly here because CheckSuccess is not used for
                        // this call.
                        message.setType(LogEventType.COMMAND_STATUS_ERROR);
                        message.setStatus(status);
                        message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.ANTICOLISSION_L3A).string_error);
                        return message;
                    }
                }
                // Selects with the UID resolved at this level; the SAK lands in sak[0].
                PN518GUI_Tools.CheckSuccess(pal3a.Select(cascadeLevel, UIDOut, out sak[0]), ref message);
                MessageInput mocascadeselect = new MessageInput("CascadeLevel", new byte[1] { cascadeLevel });
                MessageInput mouidselect = new MessageInput("UidIn", UIDOut);

                MessageOutput mosak = new MessageOutput("Sak", new byte[1] { sak[0] });
                t = new TraceMessage(KeyMessage.SELECT_L3A, new List<MessageOutput>() { mosak }, new List<MessageInput>() { mocascadeselect,mouidselect});
                message.addMessage(t);
                if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.SELECT_L3A).string_error);
                    return message;
                }
                // SAK bit 0x04 is the cascade bit. When it is clear the UID is complete; when it
                // is set the loop moves to the next level.
                if ((sak[0] & 0x04) == 0x00)
                {
                    break; // UID complete, PICC in Active state
                }

            }

            // The full UID is read from the layer-3 parameters rather than from UIDOut, which is
            // overwritten at each cascade level.
            var dataParams = pal3a.DataParams;
            var uidlength=dataParams.bUidLength;

            // Copies only the first bUidLength bytes of abUid.
            byte[] uid= new byte[uidlength];
            for (int index=0;index<uidlength;index++)
            {
                uid[index]=dataParams.abUid[index];
            }
            message.getMessage(KeyMessage.DISPLAY_UID).getOutput(OutputType.UID).setParameterValue(uid);
            // The displayed SAK is the one from the last Select performed.
            message.getMessage(KeyMessage.DISPLAY_SAK).getOutput(OutputType.SAK).setParameterValue(PN518GUI_Tools.convertToArrayMSB(sak));
            return message;
        }

        /// <summary>
        /// Activates layer 4 with a fixed Fsdi of 8 and Cid of 0, using dataRate for both Dri and
        /// Dsi. There is no early return: trace and display entries are always added, and only the
        /// information text changes on failure.
        /// </summary>
        public StatusMessage activateLayer4A(byte dataRate)
        {
            StatusMessage message;
            message = new StatusMessage(new BraviNor.Status_t(), "Layer 4A activation", LogEventType.COMMAND_STATUS_SUCCESS, null);
            byte[] Ats;
            PN518GUI_Tools.CheckSuccess(pal4a.ActivateCard(8, 0x00, dataRate, dataRate, out Ats), ref message);
            MessageInput mofsdi = new MessageInput("Fsdi", new Byte[1] { 0x08 });
            MessageInput mocid = new MessageInput("Cid", new Byte[1] { 0x00 });
            MessageInput modri = new MessageInput("Dri", new Byte[1] { dataRate });
            MessageInput modsi = new MessageInput("Dsi", new Byte[1] { dataRate });

            MessageOutput mo = new MessageOutput("Ats", Ats);
            TraceMessage t = new TraceMessage(KeyMessage.PAL14444A_ACTIVATECARD, new List<MessageOutput>() { mo }, new List<MessageInput>() { mofsdi, mocid, modri, modsi });
            message.addMessage(t);
            MessageInput modatarate = new MessageInput("DataRate", new Byte[1] { dataRate });
            mo = new MessageOutput(OutputType.ATS, Ats);
            DisplayMessage d = new DisplayMessage(KeyMessage.DISPLAY_ATS, new List<MessageOutput>() { mo }, new List<MessageInput>() { modatarate });
            message.addMessage(d);

            if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PAL14444A_ACTIVATECARD).string_error);
            }
            return message;
        }
        /// <summary>
        /// With multiple false, it sends one REQA, and an ATS display slot is also created but not
        /// filled here. With multiple true, it sends REQA repeatedly until setEnduser(true). With
        /// reset, it loads timeout as the timer reload value and cycles the RF field before each
        /// REQA. timeinterREQ is the pause in milliseconds between rounds.
        /// </summary>
        public StatusMessage activateCardA(Boolean multiple, Boolean reset, byte datarate, uint timeout, int timeinterREQ)
        {
            StatusMessage message = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
            TraceMessage t;
            DisplayMessage d;
            MessageInput m;
            MessageOutput mo;

            Byte[] atqA = null;
            BraviNor.Status_t retVal;
            uint i = 0;
            uint cpt_err = 0;

            if (!multiple)
            {
                message.setInformation("Activate card A");
                mo = new MessageOutput(OutputType.ATQA, null);
                d = new DisplayMessage(KeyMessage.DISPLAY_ATQA, new List<MessageOutput>() { mo }, null);
                message.addMessage(d);
                mo = new MessageOutput(OutputType.UID, null);
                d = new DisplayMessage(KeyMessage.DISPLAY_UID, new List<MessageOutput>() { mo }, null);
                message.addMessage(d);
                mo = new MessageOutput(OutputType.SAK, null);
                d = new DisplayMessage(KeyMessage.DISPLAY_SAK, new List<MessageOutput>() { mo }, null);
                message.addMessage(d);

                MessageInput mofsdi = new MessageInput("Fsdi", new Byte[1] { 0x08 });
                MessageInput mocid = new MessageInput("Cid", new Byte[1] { 0x00 });
                MessageInput modri = new MessageInput("Dri", new Byte[1] { datarate });
                MessageInput modsi = new MessageInput("Dsi", new Byte[1] { datarate });

                mo = new MessageOutput(OutputType.ATS, null);
                DisplayMessage d1 = new DisplayMessage(KeyMessage.DISPLAY_ATS, new List<MessageOutput>() { mo },new List<MessageInput>() { mofsdi, mocid, modri, modsi } );
                message.addMessage(d1);
            }
            else
            {
                message.setInformation("Send endless REQA");
                // The attempt and failure counters start as zero bytes and receive the final
                // totals after the loop.
                mo = new MessageOutput(OutputType.NUMBER_REQA, new byte[] { 0x00 });
                MessageOutput mofail = new MessageOutput(OutputType.NUMBER_REQAFAIL, new byte[] { 0x00 });
                d = new DisplayMessage(KeyMessage.DISPLAY_ENDLESSREQA, new List<MessageOutput>() { mo, mofail }, null);
                message.addMessage(d);
            }

            if (reset)
            {
                //Timer reload value
                PN518GUI_Tools.CheckSuccess(halPN5180.SetConfig(BraviNor.Hal.Config.TIMER_RELOAD_VALUE, (int)timeout), ref message);
                m = new MessageInput("Config", new byte[] { (byte)BraviNor.Hal.Config.TIMER_RELOAD_VALUE });
                MessageInput mcpt = new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB(timeout));
                t = new TraceMessage(KeyMessage.SET_FIELD_RECOVERY_TIME, null, new List<MessageInput>() { m, mcpt });
                message.addMessage(t);
                if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.SET_FIELD_RECOVERY_TIME).string_error);
                    return message;
                }
            }

            if (multiple)
            {
                // Kept so the end of the loop can tell whether the message was replaced by a fresh
                // one for subscribers.
                StatusMessage firstMessage = message;
                while (true)
                {
                    if (reset)
                    {
                        //RF field cycle
                        retVal = halPN5180.FieldReset();
                        PN518GUI_Tools.CheckSuccess(retVal, ref message);
                        t = new TraceMessage(KeyMessage.FIELD_RESET, null, null);
                        message.addMessage(t);
                        if (!retVal.Equals(BraviNor.Error_Gen.SUCCESS))
                        {
                            message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                            return message;
                        }
                    }
                    // i counts every attempt and cpt_err counts the attempts whose status is not
                    // fully OK.
                    retVal = ISO14443A_ReqA(datarate, out atqA);
                    i++;
                    if (!(retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS))))
                        cpt_err++;
                    mo = new MessageOutput("atqA", PN518GUI_Tools.convertToArrayMSB(atqA));
                    t = new TraceMessage(KeyMessage.REQAENDLESS, new List<MessageOutput>() { mo }, null);
                    message.addMessage(t);
                    // A failed REQA marks this round's message as an error, but polling continues.
                    if (!retVal.Equals(BraviNor.Error_Gen.SUCCESS))
                    {
                        message.setType(LogEventType.COMMAND_STATUS_ERROR);
                        message.setStatus(retVal);
                        message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.REQA).string_error);

                    }

                    // With subscribers, each round's message is handed off and replaced, so every
                    // round reports on its own. Without subscribers, one message collects the
                    // traces of every round.
                    if (PollResult != null)
                    {
                        PollResult(this, message);
                        message = new StatusMessage(new BraviNor.Status_t(),"", LogEventType.COMMAND_STATUS_SUCCESS,null);
                    }
                    // The stop flag is checked only after this sleep, so stopping can lag by one
                    // interval plus one REQA.
                    Thread.Sleep(timeinterREQ);


                    bool lockTaken = false;
                    try
                    {
                        // Breaking inside the try still runs the finally, so the lock is always
                        // released.
                        Monitor.Enter(lockObject, ref lockTaken);
                        if (endUser)
                            break;
                    }
                    finally
                    {
                        if (lockTaken) Monitor.Exit(lockObject);
                    }


                }
                // d still refers to the endless-REQA display created above. After 5 rounds with 2
                // failures, it holds 5 and 2, converted MSB-first.
                d.getOutput(OutputType.NUMBER_REQA).setParameterValue(PN518GUI_Tools.convertToArrayMSB(i));
                d.getOutput(OutputType.NUMBER_REQAFAIL).setParameterValue(PN518GUI_Tools.convertToArrayMSB(cpt_err));
                // firstMessage already contains d. It is added again only to a replacement
                // message, which happens when subscribers exist.
                if (!ReferenceEquals(message, firstMessage))
                    message.addMessage(d);

                return message;
            }
            else
            {
                // Single-shot path: an optional field cycle, then one REQA.
                if (reset)
                {
                    //RF field cycle
                    PN518GUI_Tools.CheckSuccess(halPN5180.FieldReset(), ref message);
                    t = new TraceMessage(KeyMessage.FIELD_RESET, null, null);
                    message.addMessage(t);
                    if (!message.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                        return message;
                    }
                }
                retVal = ISO14443A_ReqA(datarate, out atqA);


                mo = new MessageOutput("atqA", PN518GUI_Tools.convertToArrayMSB(atqA));
                t = new TraceMessage(KeyMessage.REQA, new List<MessageOutput>() { mo }, null);
                message.addMessage(t);
                // The ATQA display is filled only on success; on failure the trace still records
                // the returned atqA.
                if (retVal.Equals(BraviNor.Error_Gen.SUCCESS))
                {
                    message.getMessage(KeyMessage.DISPLAY_ATQA).getOutput(OutputType.ATQA).setParameterValue(PN518GUI_Tools.convertToArrayMSB(atqA));
                }
                else
                {
                    message.setType(LogEventType.COMMAND_STATUS_ERROR);
                    message.setStatus(retVal);
                    message.setInformation(message.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.REQA).string_error);
                    return message;
                }
                return message;
            }
        }

        /// <summary>
        /// Configures the HAL step by step and returns the first failing status, in which case atqa
        /// stays null. It then sends 0x26, the REQA command, as a 7-bit short frame (TX_LAST_BITS
        /// 7) with CRC off both ways and a 150 µs timeout.
        /// </summary>
        public BraviNor.Status_t ISO14443A_ReqA(int datarate, out Byte[] atqa)
        {
            atqa = null;
            BraviNor.Status_t retVal = halPN5180.SetConfig(BraviNor.Hal.Config.RX_BIT_CTRL, 0x01);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            // The same datarate value sets both the transmit and the receive framing.
            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.TX_DATARATE_FRAMING, datarate);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.RX_DATARATE_FRAMING, datarate);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.RX_WAIT_US, 0x08);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.TX_CRC, 0x00);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.RX_CRC, 0x00);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            //Timeout value
            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.TIMEOUT_VALUE_US, 150);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            retVal = halPN5180.SetConfig(BraviNor.Hal.Config.TX_LAST_BITS, 0x07);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
                return retVal;

            byte[] reqA = new Byte[1] { 0x26 };
            retVal = halPN5180.Exchange(0, reqA, out atqa);
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
            {
                // When the exchange fails, atqa becomes two zero bytes, so callers that convert it
                // receive an array rather than the exchange output.
                atqa = new Byte[2];
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Passes datarate as the first byte and the same value with the high bit set as the
        /// second. For example, 0x01 gives 0x01 and 0x81. The int is truncated to its low byte by
        /// the cast.
        /// </summary>
        public BraviNor.Status_t ISO14443A_LoadProtocol_Selected_datarate(int datarate)
        {
            BraviNor.Status_t retVal = halPN5180.LoadRFConfig((byte)datarate, (byte)(datarate | 0x80));
            if (!retVal.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.SUCCESS)))
            {
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Sets the flag the polling loop reads, under the same lock. activateCardA never clears
        /// it, so it must be set back to false before polling again; otherwise the next loop stops
        /// after its first round.
        /// </summary>
        public void setEnduser(Boolean endLoop)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                endUser = endLoop;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(lockObject);
            }
        }
    }
}
