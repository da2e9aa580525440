/*
 * Writes a list of StatusMessage objects to a text log. The path is validated first: the extension
 * must be exactly ".txt" or ".TXT" and the name without it must not be empty. Each status message
 * gets a banner with its information and type, then extra details for errors or user errors, then
 * every logged Message with its inputs and outputs rendered in hex by
 * PN518GUI_Tools.translateDecToHex. A missing directory or denied access is rethrown as
 * LogFileTextException, and other I/O exceptions pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BraviNor.Hal;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Static class Logging Library for TXT file
    /// </summary>
    internal class LogFileText
    {
        /// <summary>
        /// exports status messages into a txt file
        /// </summary>
        /// <param name="fileLogPath">file path</param>
        /// <param name="list">list of status messages</param>
        public static void exportLog(String fileLogPath, List<StatusMessage> list)
        {
            // The comparison is case-exact, so "log.Txt" is rejected.
            if(Path.GetExtension(fileLogPath) != ".txt" && Path.GetExtension(fileLogPath) != ".TXT")
            {
                throw new LogFileTextException("The extension of the file:" + fileLogPath + " is not correct (.txt file expected)");
            }

            // Replace removes every occurrence of the extension, so ".txt" becomes "" and is
            // rejected, while "a.txt" becomes "a" and passes.
            if (Path.GetFileName(fileLogPath).Replace(Path.GetExtension(fileLogPath), "") == "")
            {
                throw new LogFileTextException("The name file:" + fileLogPath + " is not correct");
            }

            try
            {
                // This StreamWriter constructor overwrites any existing file instead of appending
                // to it.
                using (StreamWriter sw = new StreamWriter(fileLogPath))
                {
                    //consultation of the List of status message
                    foreach (StatusMessage sm in list)
                    {
                        sw.WriteLine("-----------------------------------------------------------------------------------------");
                        sw.WriteLine("OPERATION: " + sm.getInformation() + "-->" + sm.getType());
                        sw.WriteLine("-----------------------------------------------------------------------------------------");

                        // COMMAND_STATUS_ERROR entries dump the status with its CompCode and Error
                        // fields; USER_ERROR entries repeat the information text; other types get
                        // no details section.
                        if (sm.getType() == LogEventType.COMMAND_STATUS_ERROR)
                        {
                            sw.WriteLine("DETAILS OF THE ERROR:");
                            sw.WriteLine("Status:" + sm.getStatus() + "; Comp code:" + sm.getStatus().CompCode + "; Error:" + sm.getStatus().Error);
                        }
                        else if (sm.getType() == LogEventType.USER_ERROR)
                        {
                            sw.WriteLine("DETAILS OF THE USER ERROR:");
                            sw.WriteLine(sm.getInformation());
                        }

                        sw.WriteLine("Messages logged:");

                        foreach (Message me in sm.getMessage())
                        {
                            List<MessageInput> myListMessageInput = me.getInput();
                            // Inputs are joined as name(hex) with a trailing space, e.g. "addr(0A)
                            // len(04) ", and an empty string suppresses the parameters line.
                            String convert = "";
                            foreach (MessageInput mi in myListMessageInput)
                            {
                                convert = convert + mi.getParameter() + "(" + PN518GUI_Tools.translateDecToHex(mi.getParameterValue()) + ") ";
                            }

                            // The match is on the exact runtime type name, so only TraceMessage
                            // itself, not a subclass, is written as a library call.
                            if (me.GetType().ToString() == "PN518SupportTool.classes.TraceMessage")
                            {
                                sw.Write("NxpRdLib function called: " + LogKeyMessage.getLogKey(me.getKey()).function_name + " ");
                                sw.WriteLine(" ("+me.getKey()+")");
                                if (convert != "") sw.WriteLine("    parameters: [" + convert + "]");
                            }
                            else
                            {
                               sw.WriteLine("Display message (" + me.getKey() + ")");
                               if (convert != "") sw.WriteLine("    parameters: [" + convert + "]");
                            }

                            List<MessageOutput> myListMessageOutput = me.getOutput();
                            convert = "";
                            foreach (MessageOutput mo in myListMessageOutput)
                            {
                                // Outputs use name:hex instead of the name(hex) form used for
                                // inputs.
                                convert = convert + mo.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(mo.getParameterValue()) + " ";
                            }
                            if (convert != "") sw.WriteLine("    outputs: [" + convert + "]");
                            sw.WriteLine("");

                        }

                        sw.WriteLine("=========================================================================================");
                    }

                    sw.WriteLine("END OF LOG FILE");

                    sw.Close();
                }
            }
            catch (DirectoryNotFoundException)
            {
                // Both catches discard the original exception and report only the path and the
                // reason.
                throw new LogFileTextException("The file: " + fileLogPath + " is not accessible. Directory not found.");
            }
            catch (UnauthorizedAccessException)
            {
                throw new LogFileTextException("The file: " + fileLogPath + " is not accessible. Unauthorized access attempt.");
            }

        }
    }
}
