/*
 * Wraps the palFelica software layer on the Pn5180 HAL, reporting each step through StatusMessage
 * trace and display messages. PALInit has to come first, because it stores the HAL that getIDmPMm
 * and Felica_LoadSelected_Datarate use. getIDmPMm sets the transmit data rate and sends a ReqC
 * with system code FF FF in one slot. It then puts the reply into its display message.
 * Felica_LoadSelected_Datarate loads a pair of RF configurations derived from the chosen rate and
 * returns the library status as it is.
 */
using BraviNor.Hal;
using System;
using System.Collections.Generic;
using Uint8 = System.Byte;
using SupportToolControlLibrary;

namespace PN518SupportTool.classes
{
    class PALFelica
    {
        private BraviNor.palFelica.Sw palFelica;
        /// <summary>
        /// Null until PALInit; the SetConfig and LoadRFConfig calls use it directly.
        /// </summary>
        private BraviNor.Hal.Pn5180 halPN5180;

        public PALFelica()
        {
            this.palFelica = new BraviNor.palFelica.Sw();
        }

        public StatusMessage PALInit(HardwareLayerPN518 hal)
        {
            StatusMessage status20 = new StatusMessage(new BraviNor.Status_t(), "palFelica Initialization", LogEventType.COMMAND_STATUS_SUCCESS, null);
            // Stored before Init so that later calls use the HAL the layer was initialised on.
            this.halPN5180 = hal.getHAL();
            PN518GUI_Tools.CheckSuccess(this.palFelica.Init((BraviNor.Hal.Generic)this.halPN5180), ref status20);
            TraceMessage log = new TraceMessage(KeyMessage.PALFELICA_INIT, null, null);
            status20.addMessage(log);
        
            if (!status20.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status20.setInformation(status20.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PALFELICA_INIT).string_error);

                return status20;
            }

            return status20;
        }

        /// <summary>
        /// dataRate 1 selects framing value 1, and any other value selects 2. The display message
        /// is added first and gets the ReqC reply as its IDMPMM output.
        /// </summary>
        public StatusMessage getIDmPMm(int dataRate, bool optionLoadProtocol)
        {
            StatusMessage status16 =
                new StatusMessage(new BraviNor.Status_t(), "palFelica Get IDmPMm", LogEventType.COMMAND_STATUS_SUCCESS, null);
           
            // These inputs only describe the request in the display message; the actual ReqC call
            // builds its own system code array.
            MessageInput systemCode = new MessageInput("SystemCode", new Uint8[]
            {
                (byte) 0xFFU,
                (byte) 0xFFU
              
            });
            MessageInput numTimeSlots = new MessageInput("NumTimeSlots", new Uint8[]
            {
                0
            });
            MessageOutput idmpmm = new MessageOutput(OutputType.IDMPMM, (byte[])null);
            DisplayMessage getIDMPMMMessage = new DisplayMessage(KeyMessage.DISPLAY_IDMPMM, new List<MessageOutput> { idmpmm }, new List<MessageInput> { systemCode, numTimeSlots });
            status16.addMessage(getIDMPMMMessage);
            
            // Each branch returns early when SetConfig fails, so ReqC is only sent after the data
            // rate has been set.
            if (dataRate == 1)
            {
                PN518GUI_Tools.CheckSuccess(((BraviNor.Hal.Generic)this.halPN5180).SetConfig(BraviNor.Hal.Config.TX_DATARATE_FRAMING, 1), ref status16);
                MessageInput config1 = new MessageInput("Config", new Uint8[]
                {
                    9
                });
                MessageInput value1 = new MessageInput("Value", new Uint8[]
                {
                    1
                });
                TraceMessage log = new TraceMessage(KeyMessage.TXDATARATE_CONFIG, null, new List<MessageInput> { config1, value1 });
                status16.addMessage(log);
           
                if (!status16.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status16.setInformation(status16.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.TXDATARATE_CONFIG).string_error);

                    return status16;
                }
               
            }
            else
            {
                PN518GUI_Tools.CheckSuccess(((BraviNor.Hal.Generic)this.halPN5180).SetConfig(BraviNor.Hal.Config.TX_DATARATE_FRAMING, 2), ref status16);
                MessageInput config2 = new MessageInput("Config", new Uint8[]
                {
                    9
                });
                MessageInput value2 = new MessageInput("Value", new Uint8[]
                {
                    2
                });
                TraceMessage log = new TraceMessage(KeyMessage.TXDATARATE_CONFIG, null, new List<MessageInput> { config2, value2 });
                status16.addMessage(log);
               
                if (!status16.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    status16.setInformation(status16.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.TXDATARATE_CONFIG).string_error);

                    return status16;
                }
            }
          
            byte[] rxBuffer;
            // The request uses system code FF FF with a single slot, and rxBuffer receives the
            // answer.
            PN518GUI_Tools.CheckSuccess(((BraviNor.palFelica.Generic)this.palFelica).ReqC(
                                     new Uint8[]
                                     {
                                (byte) 0xFFU,
                                (byte) 0xFFU
                                    }, BraviNor.palFelica.Slots.One_Slot, out rxBuffer), ref status16);

            // The same inputs are rebuilt for the trace, so the trace gets its own instances
            // rather than sharing those of the display message.
            MessageInput systemCode2 = new MessageInput("SystemCode", new Uint8[]
            {
                (byte) 0xFFU,
                (byte) 0xFFU
              
            });
            MessageInput numTimeSlots2 = new MessageInput("NumTimeSlots", new Uint8[]
            {
                0
            });

            
            MessageOutput dataReceived = new MessageOutput("RxBuffer", rxBuffer);
            TraceMessage log2 = new TraceMessage(KeyMessage.REQC, new List<MessageOutput> { dataReceived }, new List<MessageInput> { systemCode2, numTimeSlots2 });
            status16.addMessage(log2);

            // Fills the output that was left null when the display message was created. This
            // happens before the status check, so a failed ReqC still stores whatever rxBuffer
            // holds.
            status16.getMessage(KeyMessage.DISPLAY_IDMPMM).getOutput(OutputType.IDMPMM).setParameterValue(rxBuffer);

            if (!status16.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status16.setInformation(status16.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.REQC).string_error);

                return status16;
            }
            return status16;
        }

        public BraviNor.Status_t Felica_LoadSelected_Datarate(int datarate)
        {
            // Both configuration numbers are datarate plus 7, the second with bit 7 also set, each
            // cast to a byte. For example, datarate 1 gives 8 and 136 (0x88).
            BraviNor.Status_t status16 = this.halPN5180.LoadRFConfig((byte)((uint)datarate + 7U), (byte)((int)(uint)datarate + 7 | 128));

            // Both branches return the HAL status unchanged, success or not.
            if (!status16.Equals(new BraviNor.Status_t(BraviNor.Error_CompCode.NEXTAB_SUCCESS, BraviNor.Error_Gen.NEXTAB_SUCCESS)))
            {
                return status16;
            }
            return status16;
        }

        /// <summary>
        /// Lets callers use the same initialised layer.
        /// </summary>
        public BraviNor.palFelica.Sw getPAL()
        {
            return this.palFelica;
        }

    }
}
