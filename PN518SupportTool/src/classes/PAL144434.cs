/*
 * Wraps the palI14443p4 software layer on top of the Pn5180 HAL and turns each call into a
 * StatusMessage carrying trace and display messages. PALInit must run first: it takes the HAL from
 * the given HardwareLayerPN518, initialises the layer on it and keeps it for later calls. Each
 * operation starts from a StatusMessage set to success and passes it by reference to
 * PN518GUI_Tools.CheckSuccess after each library call. On a non-success type it appends "-->" and
 * the error text for the relevant key to the information. dataExchange configures receive CRC,
 * then transmit CRC, then exchanges data, stopping at the first failing step; getPAL and getHAL
 * let PALMifare build on the same layer and HAL.
 */
using BraviNor.palI14443p4;
using System;
using System.Collections.Generic;
using SupportToolControlLibrary;

namespace PN518SupportTool.classes
{
    class PAL144434
    {
        /// <summary>
        /// Created in the constructor; its Init is only called by PALInit.
        /// </summary>
        private BraviNor.palI14443p4.Sw pal4;
        /// <summary>
        /// Null until PALInit runs; dataExchange calls SetConfig on it directly.
        /// </summary>
        private BraviNor.Hal.Pn5180 halPN5180;
   
        public PAL144434()
        {
            pal4 = new Sw();
        }

        public StatusMessage PALInit(HardwareLayerPN518 hal)
        {
            StatusMessage status32 = new StatusMessage(new BraviNor.Status_t(), "palI14443p4 Initialization", LogEventType.COMMAND_STATUS_SUCCESS, null);
            // Kept so dataExchange sets CRC options on the same HAL that the layer was initialised
            // with.
            this.halPN5180 = hal.getHAL();
            PN518GUI_Tools.CheckSuccess(this.pal4.Init((BraviNor.Hal.Generic)this.halPN5180), ref status32);
            TraceMessage log = new TraceMessage(KeyMessage.PAL144434_INIT, null, null);
            // The trace is added whether or not Init succeeded, so the log shows the attempt
            // either way.
            status32.addMessage((Message)log);

            // Both paths return the same object; the failure branch only extends the information
            // text.
            if (!status32.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status32.setInformation(status32.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PAL144434_INIT).string_error);

                return status32;
            }
            
            return status32;

        }


        public StatusMessage deselectCard()
        {
            StatusMessage status16 =
                new StatusMessage(new BraviNor.Status_t(), "Deselect card", LogEventType.COMMAND_STATUS_SUCCESS, null);
            PN518GUI_Tools.CheckSuccess(((BraviNor.palI14443p4.Generic)this.pal4).Deselect(), ref status16);
            TraceMessage log = new TraceMessage(KeyMessage.DESELECT_CARD, null, null);
            status16.addMessage((Message)log);
            // Unlike PALInit, this also adds a display message, so the result is shown as well as
            // logged.
            DisplayMessage box = new DisplayMessage(KeyMessage.DISPLAY_DESELECTCARD, null, null);
            status16.addMessage((Message)box);
            if (!status16.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status16.setInformation(status16.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.DESELECT_CARD).string_error);

                return status16;
            }
            return status16;

        }








        /// <summary>
        /// dataToTransmitt is sent as given with option 0. TXCRC and RXCRC become 0 or 1, both for
        /// the HAL settings and for the logged inputs.
        /// </summary>
        public StatusMessage dataExchange(byte[] dataToTransmitt, bool TXCRC, bool RXCRC)
        {
            StatusMessage status8 =
                new StatusMessage(new BraviNor.Status_t(), "Data Exchange with PICC", LogEventType.COMMAND_STATUS_SUCCESS, null);

            MessageInput optionInput = new MessageInput("Option", new byte[] { 0 });
            MessageInput txBufferInput = new MessageInput("TxBuffer", dataToTransmitt);
            MessageInput crc3 = new MessageInput("TXCRC", new byte[] { Convert.ToByte(TXCRC) });
            MessageInput crc4 = new MessageInput("RXCRC", new byte[] { Convert.ToByte(RXCRC) });

            // The display output starts empty and is filled with the received bytes once the
            // exchange has run.
            MessageOutput outputData = new MessageOutput(OutputType.DATA_L4, (byte[])null);
            DisplayMessage response = new DisplayMessage(KeyMessage.DISPLAY_DATAEXCHANGEL4, new List<MessageOutput> { outputData }, new List<MessageInput> { optionInput, txBufferInput, crc3, crc4 });
            status8.addMessage(response);

            // RXCRC is configured before TXCRC, and a failure here returns before TXCRC is touched
            // or any data is sent.
            if (RXCRC)
            {
                PN518GUI_Tools.CheckSuccess(((BraviNor.Hal.Generic)this.halPN5180).SetConfig(BraviNor.Hal.Config.RXCRC, (byte)1), ref status8);
                MessageInput config1 = new MessageInput("Config", new byte[] { 2 });
                MessageInput value1 = new MessageInput("Value", new byte[] { 1 });

                TraceMessage log = new TraceMessage(KeyMessage.RXCRC_CONFIG, null, new List<MessageInput> { config1, value1 });
                status8.addMessage(log);
            }
            else
            {
                PN518GUI_Tools.CheckSuccess(((BraviNor.Hal.Generic)this.halPN5180).SetConfig(BraviNor.Hal.Config.RXCRC, (byte)0), ref status8);
                MessageInput config1 = new MessageInput("Config", new byte[] { 2 });
                MessageInput value1 = new MessageInput("Value", new byte[] { 0 });

                TraceMessage log = new TraceMessage(KeyMessage.RXCRC_CONFIG, null, new List<MessageInput> { config1, value1 });
                status8.addMessage(log);
            }


            if (!status8.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status8.setInformation(status8.getInformation()+ "-->" +  LogKeyMessage.getLogKey(KeyMessage.RXCRC_CONFIG).string_error);

                return status8;
            }
           

            if (TXCRC)
            {
                PN518GUI_Tools.CheckSuccess(((BraviNor.Hal.Generic)this.halPN5180).SetConfig(BraviNor.Hal.Config.TXCRC, (byte)1), ref status8);
                MessageInput config2 = new MessageInput("Config", new byte[] { 1 });
                MessageInput value2 = new MessageInput("Value", new byte[] { 1 });
                
                TraceMessage log = new TraceMessage(KeyMessage.TXCRC_CONFIG, null, new List<MessageInput> { config2, value2 });
                status8.addMessage(log);
            }
            else
            {
                PN518GUI_Tools.CheckSuccess(((BraviNor.Hal.Generic)this.halPN5180).SetConfig(BraviNor.Hal.Config.TXCRC, (byte)0), ref status8);
                MessageInput config2 = new MessageInput("Config", new byte[] { 1 });
                MessageInput value2 = new MessageInput("Value", new byte[] { 0 });
               
                TraceMessage log = new TraceMessage(KeyMessage.TXCRC_CONFIG, null, new List<MessageInput> { config2, value2 });
                status8.addMessage(log);
            }

            // Checked again so that a TXCRC failure also stops before the exchange.
            if (!status8.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status8.setInformation(status8.getInformation()+"-->" + LogKeyMessage.getLogKey(KeyMessage.TXCRC_CONFIG).string_error);

                return status8;
            }
           
            byte[] RxBuffer;
            // The exchange runs with option 0. RxBuffer holds whatever the layer returns, and it
            // is logged and displayed whether the exchange succeeded or not.
            PN518GUI_Tools.CheckSuccess(((BraviNor.palI14443p4.Generic)this.pal4).Exchange(0, dataToTransmitt, out RxBuffer),
                ref status8);

            MessageInput option = new MessageInput("Option", new byte[] { 0 });
            MessageInput dataToTransmitt2 = new MessageInput("TxBuffer", dataToTransmitt);
            
            MessageOutput dataReceived = new MessageOutput("RxBuffer", RxBuffer);
            TraceMessage log2 = new TraceMessage(KeyMessage.DATA4, new List<MessageOutput> { dataReceived }, new List<MessageInput> { option, dataToTransmitt2 });
            status8.addMessage(log2);


            // Finds the display message by its key and stores the reply in its DATA_L4 output,
            // completing the message added at the start.
            status8.getMessage(KeyMessage.DISPLAY_DATAEXCHANGEL4).getOutput(OutputType.DATA_L4).setParameterValue(RxBuffer);
         
            // No early return here, since this is the last step.
            if (!status8.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status8.setInformation(status8.getInformation()+ "-->" + LogKeyMessage.getLogKey(KeyMessage.DATA4).string_error);


            }
            
            return status8;
        }

        /// <summary>
        /// Used by PALMifare.PALInit to reuse this layer.
        /// </summary>
        public BraviNor.palI14443p4.Sw getPAL() 
        {
            return this.pal4;
        }
        /// <summary>
        /// Null before PALInit.
        /// </summary>
        public BraviNor.Hal.Pn5180 getHAL()
        {
            return this.halPN5180;
        }


    }


   
}
