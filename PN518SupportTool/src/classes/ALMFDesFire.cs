using System;
using System.Collections.Generic;
using BraviNor;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Application layer for DESFire cards. It sits on the Mifare protocol layer from PALMifare,
    /// so PALInit has to succeed before ALInit, and the card must be activated to layer 4 before
    /// getAppIds.
    /// </summary>
    class ALMFDesFire
    {
        private BraviNor.alMfdf.Sw almfdf;

        /// <summary>
        /// Must run before getAppIds. Each call replaces the layer with a new one.
        /// </summary>
        public StatusMessage ALInit(PALMifare pal, HardwareLayerPN518 hal)
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "ALMFDFInit", LogEventType.COMMAND_STATUS_SUCCESS, null);
            almfdf = new BraviNor.alMfdf.Sw();

            PN518GUI_Tools.CheckSuccess(almfdf.Init(pal.getPAL()), ref returnSt);

            returnSt.addMessage(new TraceMessage(KeyMessage.ALMFDF_INIT, null, null));
            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.ALMFDF_INIT).string_error);
            }
            return returnSt;
        }

        /// <summary>
        /// Reads the application IDs of the card, 3 bytes each; the display output holds them all
        /// in a row.
        /// </summary>
        public StatusMessage getAppIds()
        {
            StatusMessage returnSt = new StatusMessage(new Status_t(), "Get application IDs", LogEventType.COMMAND_STATUS_SUCCESS, null);

            PN518GUI_Tools.CheckSuccess(almfdf.GetApplicationIDs(out byte[] aids), ref returnSt);

            returnSt.addMessage(new TraceMessage(KeyMessage.GETAPPIDS, new List<MessageOutput> { new MessageOutput("pAidBuff", aids) }, null));
            returnSt.addMessage(new DisplayMessage(KeyMessage.DISPLAY_AIDS, new List<MessageOutput> { new MessageOutput(OutputType.AIDS, aids) }, null));

            if (!returnSt.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                returnSt.setInformation(returnSt.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.GETAPPIDS).string_error);
            }
            return returnSt;
        }
    }
}
