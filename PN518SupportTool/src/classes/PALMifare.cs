/*
 * Wraps the palMifare software layer, initialising it on the HAL and palI14443p4 layer taken from
 * a PAL144434, so PAL144434.PALInit must run before PALInit here. The outcome is reported as a
 * StatusMessage with a PALMIFARE_INIT trace, and getPAL exposes the layer.
 */
using BraviNor;
using System;
using palMifare = BraviNor.palMifare;
using palI14443p4 = BraviNor.palI14443p4;
using Hal = BraviNor.Hal;

namespace PN518SupportTool.classes
{
    class PALMifare
    {
        private  palMifare.Sw palMifare;
     

        public PALMifare()
        {
            palMifare = new palMifare.Sw();
        }


        public StatusMessage PALInit(PAL144434 pal)
        {
            StatusMessage status32 = new StatusMessage(new Status_t(), "palMifare Initialization", LogEventType.COMMAND_STATUS_SUCCESS, null);
            palI14443p4.Sw pal4 = pal.getPAL();
            Hal.Pn5180 halPN5180 = pal.getHAL();
            // Both collaborators come from the same PAL144434, so the layers share one HAL.
            PN518GUI_Tools.CheckSuccess(palMifare.Init((Hal.Generic)halPN5180, (palI14443p4.Generic)pal4), ref status32);
            TraceMessage log = new TraceMessage(KeyMessage.PALMIFARE_INIT, null, null);
            status32.addMessage(log);

            if (!status32.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status32.setInformation(status32.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.PALMIFARE_INIT).string_error);

                return status32;
            }

            return status32;

        }

        public palMifare.Sw getPAL()
        {
            return this.palMifare;
        }


    }
}
