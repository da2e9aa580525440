/*
 * Polls and activates ISO/IEC 14443 Type B cards through a reader HAL and records every step as
 * trace and display messages inside a StatusMessage. PALInit must run first: it stores the HAL and
 * binds the protocol layer object to it, and the card methods go through those two objects.
 * activateCardB sends one REQB, or loops sending REQB until setEnduser(true) is called, handing
 * each pass to PollResult subscribers. ActivateCard_ISO14443B does REQB then ATTRIB for one card
 * and extracts its PUPI, while ISO14443B_RequestB builds the REQB frame itself and exchanges it
 * through the HAL.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Diagnostics;
using BraviNor;
using BraviNor.Iso14443p3bLayer;
using BraviNor.Hal;

namespace PN518SupportTool.classes
{
    class PAL14443B
    {
        /// <summary>
        /// Raised once per pass of the endless REQB loop with that pass's StatusMessage; when it
        /// has subscribers the loop starts a fresh status after each raise.
        /// </summary>
        public event PollResultHandler PollResult;
        /// <summary>
        /// Type B protocol layer; it cannot send anything until PALInit binds it to the HAL.
        /// </summary>
        private BraviNor.Iso14443p3bLayer.Sw pal3b;
        /// <summary>
        /// Set only by PALInit; until then it is null, so any card or RF-config method called first
        /// throws a NullReferenceException.
        /// </summary>
        private BraviNor.Hal.Pn5180 halPN5180;
        /// <summary>
        /// Stop request for the endless REQB loop, read and written only under lockObject. Nothing
        /// here sets it back to false, so a new endless run after a stop ends after one pass unless
        /// setEnduser(false) is called first.
        /// </summary>
        private bool endUser = false;
        private object lockObject = new object();


        /// <summary>
        /// Only creates the protocol layer object; PALInit must follow before any card command.
        /// </summary>
        public PAL14443B()
        {
            pal3b = new BraviNor.Iso14443p3bLayer.Sw();
        }
        
        

        /*
        Function：PALInit - PN5180 PAL14443B init
        Method：PALInit(HAL)
        Inputs：HAL-hal library instance
        Return：StatusCode
        printMessage：PALInit in PAL14443B class
        */

        //---------------HIGH LEVEL FUNCTIONS------------------
        public StatusMessage PALInit(HardwareLayerPN518 hal)
        {
            BraviNor.Status_t statuscode;
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "PAL14443B Initialization", LogEventType.COMMAND_STATUS_SUCCESS, null);
            // Keeps the HAL for direct use by the other methods, then hands the same object to the
            // protocol layer as its generic HAL.
            this.halPN5180 = hal.getHAL();
            statuscode = pal3b.Init((BraviNor.Hal.Generic)halPN5180);
            PN518GUI_Tools.CheckSuccess(statuscode, ref status);

            TraceMessage tracemessage = new TraceMessage(KeyMessage.PAL14443B_INIT, null, null);
            status.addMessage(tracemessage);

            // Both branches return the same status; a failure only appends the init error text to
            // its information.
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PAL14443B_INIT).string_error);
                return status;
            }
            return status;
        }        


        /// <summary>
        /// Sends REQB in one of two modes: with multiple false it does at most one protocol load,
        /// one field reset and one REQB; with multiple true it repeats REQB every timeinterREQ
        /// milliseconds until setEnduser(true), counting attempts and failures. optionLoadProtocol
        /// true both applies the Type B settings and routes REQB through the protocol layer; false
        /// skips the settings and uses ISO14443B_RequestB. reset true sets the field recovery time
        /// to timeout and resets the field before each REQB.
        /// </summary>
        public StatusMessage activateCardB(bool multiple, bool reset, byte datarate, uint timeout, int timeinterREQ, bool optionLoadProtocol)
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
            DisplayMessage displaymessage;
            TraceMessage tracemessage;
            BraviNor.Status_t statuscode;
            MessageInput input1, input2, input3;
            MessageOutput outputpupi, outputnumreqb, outputnumreqbfailed;
            byte[] atqB;
            uint numberREQB = 0, numberREQBFAILED = 0;
            
            if (!multiple){
                status.setInformation("Activate card B"); 
            
                outputpupi = new MessageOutput(OutputType.PUPI, null);
                displaymessage = new DisplayMessage(KeyMessage.REQB, null, null);
                status.addMessage(displaymessage);
            }else{
                status.setInformation("Send endless REQB");
                
                // One-byte placeholders; the real counters replace them after the loop ends.
                outputnumreqb  = new MessageOutput(OutputType.NUMBER_REQB, new byte[1]);
                outputnumreqbfailed = new MessageOutput(OutputType.NUMBER_REQBFAIL, new byte[1]);
                displaymessage = new DisplayMessage(KeyMessage.DISPLAY_ENDLESSREQB, new List<MessageOutput>{outputnumreqb,outputnumreqbfailed}, null);
                status.addMessage(displaymessage);
            }        

            if (optionLoadProtocol == true)
            {
               statuscode = halPN5180.ApplyProtocolSettings(BraviNor.Hal.CardType.ISO14443B_TYPE);
               PN518GUI_Tools.CheckSuccess(statuscode, ref status);
               input1 = new MessageInput("CardType", new byte[] { (byte)BraviNor.Hal.CardType.ISO14443B_TYPE });
               tracemessage = new TraceMessage(KeyMessage.LOAD_PROTOCOL, null, new List<MessageInput> { input1 });
               status.addMessage(tracemessage);
               if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
               {
                 status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                 return status;
               }
            }
     
            if (reset == true)
            {
                // Configured once, before any field reset in either branch below; a timeout above
                // int.MaxValue turns negative in this cast, while the trace logs the unsigned
                // value.
                statuscode = halPN5180.SetConfig(BraviNor.Hal.Config.FIELD_RECOVERY_TIME, (int)timeout);
                PN518GUI_Tools.CheckSuccess(statuscode, ref status);
                input1 = new MessageInput("Config", new byte[] { (byte)BraviNor.Hal.Config.FIELD_RECOVERY_TIME });
                input2 = new MessageInput("Value", PN518GUI_Tools.convertToArrayMSB((uint)timeout));
                tracemessage = new TraceMessage(KeyMessage.SET_FIELD_RECOVERY_TIME, null, new List<MessageInput> { input1, input2 });
                status.addMessage(tracemessage);
                if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.SET_FIELD_RECOVERY_TIME).string_error);
                    return status;
                }
            }

            if (multiple){  
                // Kept so that, after the loop, the code can tell whether status was replaced by a
                // fresh one for PollResult subscribers.
                StatusMessage firstStatus = status;
                while (true)
                {
                    if (reset == true)
                    {
                        statuscode = halPN5180.FieldReset();
                        PN518GUI_Tools.CheckSuccess(statuscode, ref status);
                        tracemessage = new TraceMessage(KeyMessage.FIELD_RESET, null, null);
                        status.addMessage(tracemessage);
                        // In the loop a failed reset is judged from the raw status code and ends
                        // the whole run, returning the current pass's status without the counters.
                        if (!statuscode.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.NXPRDLIB_OK)))
                        {
                            status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                            return status;
                        }
                    }
                    //-----
                    //REQB
                    //----
                    if (optionLoadProtocol == true)
                       statuscode = pal3b.RequestB((byte)0, (byte)0, (byte)0, out atqB);
                    else statuscode = ISO14443B_RequestB(datarate, 0, 0, 0, out atqB);         //Only Numslot , Afi, ExtatqB for now
                    // Counts every attempt; a failure is any code other than COMP_OK with
                    // NXPRDLIB_OK, so three passes with one timeout end as 3 and 1.
                    numberREQB++;
                    if(!statuscode.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.NXPRDLIB_OK)))
                        numberREQBFAILED++;
                    //---> Trace Message
                    input1 = new MessageInput("NumSlot", new byte[] { (byte)0 });
                    input2 = new MessageInput("Afi", new byte[] { (byte)0 });
                    input3 = new MessageInput("ExtAtqB", new byte[] { (byte)0 });
                    // On the ISO14443B_RequestB path atqB is null if setting the timeout failed
                    // and a zeroed two-byte array if the exchange failed.
                    outputpupi = new MessageOutput("atqB", atqB);
                    tracemessage = new TraceMessage(KeyMessage.REQBENDLESS, new List<MessageOutput> { outputpupi }, new List<MessageInput> { input1, input2, input3 });
                    status.addMessage(tracemessage);
                    //--->Information Message
                    if (!statuscode.Equals(BraviNor.Error_Gen.NXPRDLIB_OK))
                    {
                        // The error is recorded but the loop goes on; without subscribers the same
                        // status keeps the error type and keeps growing its information text for
                        // all later passes.
                        status.setType(LogEventType.COMMAND_STATUS_ERROR);
                        status.setStatus(statuscode);
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.REQB).string_error);
                    } 
                    // With subscribers each pass is reported and the next pass starts a new
                    // status; without them every pass's trace accumulates in one status, returned
                    // at the end.
                    if (this.PollResult != null)
                    {
                        PollResult.Invoke(this, status);
                        //initialize again this.status for polling
                        status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
                    }
                    // The stop flag is checked only after the sleep, so a stop request waits for
                    // the current REQB and one full interval.
                    System.Threading.Thread.Sleep(timeinterREQ);
                    object obj = this.lockObject;
                    lock (obj)
                    {
                        if (this.endUser == true)
                            break;
                    }
                }
                // The counters go into the display message created before the loop, as big-endian
                // arrays, which the returned status carries.
                displaymessage.getOutput(OutputType.NUMBER_REQB).setParameterValue(PN518GUI_Tools.convertToArrayMSB(numberREQB));
                displaymessage.getOutput(OutputType.NUMBER_REQBFAIL).setParameterValue(PN518GUI_Tools.convertToArrayMSB(numberREQBFAILED));
                // Without subscribers status is still the first one, which already holds
                // displaymessage, so it is not added twice; with subscribers the last fresh status
                // needs it. The counters set above reach it either way because it is the same
                // object.
                if (!ReferenceEquals(status, firstStatus))
                    status.addMessage(displaymessage);
                return status;
            }else
            {
                if (reset == true)
                {
                    statuscode = halPN5180.FieldReset();
                    PN518GUI_Tools.CheckSuccess(statuscode, ref status);
                    tracemessage = new TraceMessage(KeyMessage.FIELD_RESET, null, null);
                    status.addMessage(tracemessage);
                    // Unlike the loop, a failed reset here is judged from the status type after
                    // CheckSuccess.
                    if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.FIELD_RESET).string_error);
                        return status;
                    }
                }
                //-----
                //REQB
                //----
                if (optionLoadProtocol == true)
                    statuscode = pal3b.RequestB((byte)0, (byte)0, (byte)0, out atqB);   
                else  statuscode = ISO14443B_RequestB(datarate, 0, 0, 0, out atqB);       //Only Numslot , Afi, ExtatqB for now
                    
                //---> Trace Message
                input1 = new MessageInput("NumSlot", new byte[] { (byte)0 });
                input2 = new MessageInput("Afi", new byte[] { (byte)0 });
                input3 = new MessageInput("ExtAtqB", new byte[] { (byte)0 });
                outputpupi = new MessageOutput("atqB", atqB);
                tracemessage = new TraceMessage(KeyMessage.REQB, new List<MessageOutput> { outputpupi }, new List<MessageInput> { input1, input2, input3 });
                status.addMessage(tracemessage);
                //--->Information Message
                if (statuscode.Equals(BraviNor.Error_Gen.NXPRDLIB_OK))
                {
                    return status;
                }
                else
                {
                    status.setType(LogEventType.COMMAND_STATUS_ERROR);
                    status.setStatus(statuscode);
                    status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.REQB).string_error);
                    return status;
                }
            }    
        }

        /// <summary>
        /// Activates one Type B card: always applies the Type B protocol settings, sends REQB with
        /// slot value 0, AFI 0 and no extended ATQB through the protocol layer, then ATTRIB with
        /// the returned ATQB. Any failing step returns at once with its error text; on success the
        /// PUPI display output made at the start is filled in.
        /// </summary>
        public StatusMessage ActivateCard_ISO14443B()  //Only for a single card!!!
        {
            StatusMessage status = new StatusMessage(new BraviNor.Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
            DisplayMessage displaymessage;
            TraceMessage tracemessage;
            BraviNor.Status_t statuscode;
            MessageInput input1, input2, input3, input4, input5;
            MessageOutput outputpupi;
            byte bNumSlots = 0, bAfi = 0, bExtAtqb = 0;
            byte[] atqB = null;
            byte cid = 0;
            byte fsdi = 0, dri = 0, dsi = 0, mbli = 5;

            status.setInformation("Activate card B");

            outputpupi = new MessageOutput(OutputType.PUPI, null);
            // Added first with no value so the PUPI output already exists in status; it gets a
            // value only after ATTRIB succeeds.
            displaymessage = new DisplayMessage(KeyMessage.DISPLAY_PUPI, new List<MessageOutput> { outputpupi }, null);    //put pupi in Dico Error File
            status.addMessage(displaymessage);

            statuscode = halPN5180.ApplyProtocolSettings(BraviNor.Hal.CardType.ISO14443B_TYPE);
            PN518GUI_Tools.CheckSuccess(statuscode, ref status);
            input1 = new MessageInput("CardType", new byte[]{(byte)BraviNor.Hal.CardType.ISO14443B_TYPE});
            tracemessage = new TraceMessage(KeyMessage.LOAD_PROTOCOL, null, new List<MessageInput> { input1 });
            status.addMessage(tracemessage);
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                return status;
            }

            //-----
            //REQB
            //----
            statuscode = pal3b.RequestB(bNumSlots, bAfi, bExtAtqb, out atqB);
            //---> Trace Message
            input1 = new MessageInput("NumSlot", new byte[] { bNumSlots });
            input2 = new MessageInput("Afi", new byte[] { bAfi });
            input3 = new MessageInput("ExtAtqB", new byte[] { bExtAtqb });
            outputpupi = new MessageOutput("atqB", atqB);
            tracemessage = new TraceMessage(KeyMessage.REQB, new List<MessageOutput> { outputpupi }, new List<MessageInput> { input1, input2, input3 });
            status.addMessage(tracemessage);
            //--->Information Message
            if (statuscode.Equals(BraviNor.Error_Gen.NXPRDLIB_OK))
            {
                
            }
            else
            {
                status.setType(LogEventType.COMMAND_STATUS_ERROR);
                status.setStatus(statuscode);
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.REQB).string_error);
                return status;
            }

            // ATTRIB parameters: FSDI 2, CID 0, DRI and DSI 0; the starting value of mbli is
            // overwritten by the out parameter.
            fsdi = 0x02; cid = 0; dri = 0; dsi = 0; mbli = 5;
            //----------
            //ATTRIB
            //----------
            PN518GUI_Tools.CheckSuccess(pal3b.Attrib(atqB,
                                             fsdi,
                                             cid, dri, dsi,
                                             out mbli), ref status);
                

            //---> Trace Message

            input1 = new MessageInput("atqB", atqB);
            input2 = new MessageInput("Fsdi", new byte[] { fsdi });
            input3 = new MessageInput("Cid", new byte[] { cid });
            input4 = new MessageInput("Dri", new byte[] { dri });
            input5 = new MessageInput("Dsi", new byte[] { dsi });
            outputpupi = new MessageOutput("Mbli", new byte[] { mbli });
            tracemessage = new TraceMessage(KeyMessage.ATTRIB, new List<MessageOutput> { outputpupi }, new List<MessageInput> { input1, input2, input3, input4, input5 });
            status.addMessage(tracemessage);
            //--->Information Message
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.ATTRIB).string_error);
                return status;
            } 
                //STORE PUPI in Dico file
            MessageOutput output1 = status.getMessage(KeyMessage.DISPLAY_PUPI).getOutput(OutputType.PUPI);
            // The PUPI is ATQB bytes 1 to 4, after the leading byte, as in ISO/IEC 14443-3; atqB
            // must hold at least five bytes or this indexing throws.
            output1.setParameterValue(new byte[] { atqB[1], atqB[2], atqB[3], atqB[4] });
            return status;

        }


        /// <summary>
        /// Takes lockObject, the same lock the endless loop reads the flag under, so another thread
        /// can stop a running loop.
        /// </summary>
        public void setEnduser(bool endLoop)
        {
            object obj = this.lockObject;
            lock (obj)
            {
                this.endUser = endLoop;
            }
        }


        //---------------LOW LEVEL FUNCTIONS-------------------
        /*
        Function：ISO14443B_RequestB - REQB Command

        Param：datarate - datarate use by the PN5180       PICC:Always 106kbps
               bNumSlots - Number of time slots minus 1 (for request and ATTRIBs)
                           0x00 = 1 slot
                           0x1 = 2 slot
                           0x2 = 3 slot
                           0x3 = 4 slot
                           0x4 = 5 slot
               bAfi - Application Family Identifier (applications can be selected at this stage, use always 0x00 ), 
                      The PCD uses the AFI byte to determine which card types to respond. Use 0x00 to select all card types
               bExtAtqb -Extended ATQB - Use to request additional card details in the ATQB, e.g. SRID

        Return：StatusCode - NXPRDLIB_OK if success
                Atq[] - see HAL_ISO14443_APIs_BSB_V3.1.pdf

        Description : Low level function, does not send display message
        */

        public BraviNor.Status_t ISO14443B_RequestB(byte datarate, byte bNumSlots, byte bAfi, byte bExtAtqb, out byte[] pAtqB)
        {
            // Null until the exchange, and still null on the early returns before it.
            pAtqB = null;
            BraviNor.Status_t statuscode;
            byte[] cmdbuf = new byte[3];
            if (bNumSlots > 4)
            {
                statuscode = new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.NXPRDLIB_OK);
                return statuscode;
            }
            // REQB frame as in ISO/IEC 14443-3: prefix byte 0x05, then AFI, then the parameter
            // byte.
            cmdbuf[0] = (byte)0x05;
            cmdbuf[1] = bAfi;
            // Only 0 to 4 pass the range check, so the mask leaves the slot value unchanged; bit 4
            // (0x10) is added for extended ATQB, e.g. bNumSlots 2 with bExtAtqb 1 gives 0x12.
            cmdbuf[2] = (byte)(bNumSlots & (byte)0x0F);
            if (bExtAtqb != 0)
            {
                cmdbuf[2] |= 0b00010000;
            }
            
            // Sets the HAL response timeout to 660 µs before the exchange; if that fails the code
            // is returned and nothing is sent.
            statuscode = halPN5180.SetConfig(BraviNor.Hal.Config.TIMEOUT_VALUE_US, 660);
                    if (!statuscode.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.NXPRDLIB_OK)))
                        return statuscode;
            statuscode = halPN5180.Exchange(0, cmdbuf, out pAtqB);
            if (!statuscode.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.NXPRDLIB_OK)))
            {
                // On a failed exchange callers receive a zeroed two-byte array instead of whatever
                // the HAL returned.
                pAtqB = new byte[2];
                return statuscode;
            }
            return statuscode;
        }

        /// <summary>
        /// Loads a pair of RF configuration indexes derived from datarate: the first is datarate +
        /// 4 and the second the same with bit 7 set, since + binds tighter than |, so datarate 0
        /// gives 0x04 and 0x84. The LoadRFConfig status is returned unchanged on either branch.
        /// </summary>
        public BraviNor.Status_t ISO14443B_LoadSelected_Datarate(int datarate)
        {
            BraviNor.Status_t statuscode;
            statuscode = halPN5180.LoadRFConfig((byte)(datarate + 4), (byte)(datarate + 4 | 0x80));            
            if (!statuscode.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.COMP_OK, BraviNor.Error_Gen.NXPRDLIB_OK)))
            {                              
                return statuscode;
            }
            return statuscode;
        }


    }
}
