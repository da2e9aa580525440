/*
 * Runs ISO 15693 block reads at the application level on top of the protocol object taken from
 * PALSli15693. ALInit must come first: it builds a SoftwareIso15693 over that protocol object and
 * stores it. ReadSingleBlock then uses it for every read and reports the result as display and
 * trace messages in a StatusMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
// added from BraviNor
using BraviNor;
using BraviNor.Hal;

namespace PN518SupportTool.classes
{
    class ALSLI15693
    {

        /// <summary>
        /// Null until ALInit runs, so ReadSingleBlock before ALInit throws NullReferenceException;
        /// each ALInit call replaces it with a new instance.
        /// </summary>
        private BraviNor.Iso15693.SoftwareIso15693 alsli15693;

        public StatusMessage ALInit(PALSli15693 pal, HardwareLayerPN518 hal)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "ALSLI15693Init", LogEventType.COMMAND_STATUS_SUCCESS, null);
            TraceMessage msgSt;
            BraviNor.PalIso15693.Sw palsli15693_sw = pal.getPAL();
            Pn5180 halpn5180 = hal.getHAL();
            alsli15693 = new BraviNor.Iso15693.SoftwareIso15693();

            // Init receives the same protocol object that PALSli15693.getPAL returns, so both
            // layers work on one instance.
            PN518GUI_Tools.CheckSuccess(alsli15693.Init(palsli15693_sw), ref returnSt);

            msgSt = new TraceMessage(KeyMessage.ALSLI15693_INIT, null, null);
            returnSt.addMessage(msgSt);
            if ((returnSt.getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                return returnSt;
            }
            else
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.ALMFDF_INIT).string_error);
                return returnSt;
            }
        }

        public StatusMessage ReadSingleBlock(byte bBlockNum)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "Read SLI Block", LogEventType.COMMAND_STATUS_SUCCESS, null);
            TraceMessage msgSt;
            DisplayMessage displaySt;
            MessageOutput output;

            // Reads with the default option; blockData goes into both the display and the trace
            // message, even when the read failed.
            PN518GUI_Tools.CheckSuccess(alsli15693.ReadSingleBlock(BraviNor.Iso15693.Generic.Option.DEFAULT, bBlockNum, out byte[] blockData), ref returnSt);

            output = new MessageOutput(OutputType.READ_BLOCK_SLI, blockData);
            displaySt = new DisplayMessage(KeyMessage.DISPLAY_SLI_BLOCK, new List<MessageOutput> { output }, null);
            returnSt.addMessage(displaySt);

            output = new MessageOutput("SLI Read Block", blockData);
            msgSt = new TraceMessage(KeyMessage.READ_SLI_BLOCK, new List<MessageOutput> { output }, null);
            returnSt.addMessage(msgSt);

            // Looks up the display message by its key and sets blockData on its READ_BLOCK_SLI
            // output.
            returnSt.getMessage(KeyMessage.DISPLAY_SLI_BLOCK).getOutput(OutputType.READ_BLOCK_SLI).setParameterValue(blockData);

            if (!(returnSt.getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.READ_SLI_BLOCK).string_error);
            }
            return returnSt;
        }
    }
}
