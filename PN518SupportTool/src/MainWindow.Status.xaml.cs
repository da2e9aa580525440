/*
 * Shows the result of a device command in the main window. displayStatus receives one
 * StatusMessage, which carries an overall LogEventType and a sequence of Message items. It sets
 * the status icon, starts a fresh status line and walks the messages. For each message key it
 * appends a bracketed segment to the status line and copies output values into the matching card,
 * register or LPCD controls. Trace messages go to logger_monitor when the log monitor is enabled.
 * The status-line helpers share tb_status.text, so clearStatusBar must run before the
 * displayStatusBar calls that build one line; the progress-bar helpers show and hide the bar
 * around background jobs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Timers;
using PN518SupportTool.classes;
using DownloadLibNet;
using System.Windows.Threading;
using System.Xml.Xsl;
using SupportToolControlLibrary.MVM.MessageDefinitions;
using SupportToolControlLibrary.MVM.MessageDefinitions.General;

namespace PN518SupportTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow : Window, IDisplay
    {
        /// <summary>
        /// Renders one command result. The overall status, not any single message, picks the
        /// success or failure branch in every case below. displayLogMonitor only gates whether
        /// trace messages are written to the log monitor.
        /// </summary>
        public void displayStatus(StatusMessage statusMessage, bool displayLogMonitor)
        {
            // Local to this call. It becomes true once the first trace line has been logged, so
            // only that line gets a timestamp and later ones are indented under it. The check
            // after the loop also reads it to decide whether to highlight.
            bool trace_message_found = false;
            // Read once and reused by every case, so all messages in one status share the same
            // success or failure outcome.
            LogEventType status = statusMessage.getType();
            // Starts a new status line on each call. The segments appended below build on an empty
            // string rather than on the text left from the previous command. The status icon is
            // not reset here, so a status type not handled below leaves the previous icon in
            // place.
            clearStatusBar();
            // On a command error, the headline shows the message information followed by the
            // status value in parentheses, for example "Timeout(5)". The bracketed segments from
            // the loop are then appended after it.
            if (status == LogEventType.COMMAND_STATUS_ERROR)
            {
                img_status.Source = (ImageSource)Application.Current.FindResource("img_error");
                displayStatusBar(statusMessage.getInformation() + "(" + statusMessage.getStatus().ToString() + ")");
            }
            else if (status == LogEventType.COMMAND_STATUS_SUCCESS)
            {
                // On success only the icon changes. The status line starts empty and is filled by
                // the per-key segments alone.
                img_status.Source = (ImageSource)Application.Current.FindResource("img_information");
            }
            else if (status == LogEventType.USER_ERROR)
            {
                // MessageBox.Show is modal and returns only after the user closes the box. The
                // icon update and all message processing below wait until then.
                MessageBox.Show("Error occurred: " + statusMessage.getInformation(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                img_status.Source = (ImageSource)Application.Current.FindResource("img_error");
            }

            // StatusMessage is enumerated directly, one Message per item. Keys without a case fall
            // to the default branch, which handles only trace messages. Any other message is
            // skipped without output.
            foreach (Message message in statusMessage)
            {
                switch (message.getKey())
                {
                    // Most cases follow the same pattern: " [", then the key's success or error
                    // string from LogKeyMessage.getLogKey, optionally "-->" plus the message text,
                    // then "]". Two successful ATQA and SAK messages would read " [ok-->…]
                    // [ok-->…]" on one line.
                    case KeyMessage.DISPLAY_ATQA:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            // LogKeyMessage.getLogKey maps the message key to an entry holding the
                            // texts used here: string_success, string_error, and function_name
                            // used by the trace output.
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            // A message can carry several outputs. Only the output whose type
                            // matches this key updates a control, and the others are ignored by
                            // the default branch.
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.ATQA:
                                        // The ATQA label shows the output bytes as converted by
                                        // PN518GUI_Tools.translateDecToHex.
                                        lb_atqa.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // On failure the message text is still appended after the error
                            // string, and the ATQA label is blanked. Only an ATQA-typed output
                            // triggers the blanking, so the label keeps its old value if no such
                            // output is present.
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.ATQA:
                                        lb_atqa.Content = "";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        displayStatusBar("]");
                        break;

                    // The ATS value goes into tb_ats on success and is blanked on failure. In the
                    // failure branch only the error string is written inside the brackets.
                    case KeyMessage.DISPLAY_ATS:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.ATS:
                                        // Stores the converted ATS bytes as the label content.
                                        tb_ats.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.ATS:
                                        // Blanks the ATS display by setting a single space.
                                        tb_ats.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // Clears the application list before the status is checked. After a failed
                    // command the list is therefore empty rather than showing the previous card's
                    // applications.
                    case KeyMessage.DISPLAY_AIDS:

                        displayStatusBar(" [");
                        li_applications.Items.Clear();
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.AIDS:
                                        // The AIDS output is a flat byte array with three bytes
                                        // per application identifier.
                                        byte[] aids = output.getParameterValue();
                                        // A single three-byte buffer is refilled for every
                                        // identifier. Each pass converts it to display text before
                                        // the next copy overwrites it.
                                        byte[] aid_array = new byte[3];
                                        // Steps through the array three bytes at a time. For a
                                        // 6-byte output, i takes the values 0 and 3, and two
                                        // entries are added to the list.
                                        for (int i = 0; i < aids.Length; i = i + 3)
                                        {
                                            Array.Copy(aids, i, aid_array, 0, 3);
                                            li_applications.Items.Add(PN518GUI_Tools.translateDecToHex(aid_array));
                                        }
                                        // The count is the byte length divided by three, so the
                                        // 6-byte example reports 2. This text lands inside the
                                        // brackets after the success string.
                                        displayStatusBar(" Number of application found: " + (aids.Length / 3).ToString());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // On failure only the error string is shown. The AIDS output case does
                            // nothing because the list was already cleared above.
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.AIDS:
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // A layer-4 data exchange response is written to both response controls,
                    // cardresponsea and cardresponseb. The same converted text is shown in each,
                    // and both are blanked on failure.
                    case KeyMessage.DISPLAY_DATAEXCHANGEL4:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.DATA_L4:
                                        // translateDecToHex is called separately for each control,
                                        // each time on the same output bytes.
                                        tb_cardresponsea.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        tb_cardresponseb.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.DATA_L4:
                                        tb_cardresponsea.Content = " ";
                                        tb_cardresponseb.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // Deselect only reports success or failure on the status line and leaves the
                    // card controls untouched.
                    case KeyMessage.DISPLAY_DESELECTCARD:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // Switching the field off resets every card-related display: ATQA, SAK, UID,
                    // ATS, both layer-4 responses, the application list, IDm/PMm, PUPI, the ISO
                    // 15693 read response and the inventory. This happens only on success.
                    case KeyMessage.DISPLAY_FIELDOFF:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            // ATQA and SAK are cleared to an empty string, while the other content
                            // controls get a single space.
                            lb_atqa.Content = "";
                            lb_sak.Content = "";
                            tb_uid.Content = " ";
                            tb_ats.Content = " ";
                            tb_cardresponsea.Content = " ";
                            tb_cardresponseb.Content = " ";
                            li_applications.Items.Clear();
                            tb_idmpmm.Content = " ";
                            tb_pupi.Content = " ";
                            tb_ISO15693ReadResponse.Content = " ";
                            tb_inventory.Content = " ";

                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // Field on only reports on the status line. It clears no card data, unlike
                    // field off and field reset.
                    case KeyMessage.DISPLAY_FIELDON:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }

                        displayStatusBar("]");
                        break;

                    // A successful field reset clears the same set of card controls as field off
                    // does.
                    case KeyMessage.DISPLAY_FIELDRESET:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            lb_atqa.Content = "";
                            lb_sak.Content = "";
                            tb_uid.Content = " ";
                            tb_ats.Content = " ";
                            tb_cardresponsea.Content = " ";
                            tb_cardresponseb.Content = " ";
                            li_applications.Items.Clear();
                            tb_idmpmm.Content = " ";
                            tb_pupi.Content = " ";
                            tb_ISO15693ReadResponse.Content = " ";
                            tb_inventory.Content = " ";
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // HaltA only reports success or failure on the status line.
                    case KeyMessage.DISPLAY_HALTA:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // IDm/PMm output goes to tb_idmpmm on success and is blanked on failure. The
                    // message text is appended in both branches.
                    case KeyMessage.DISPLAY_IDMPMM:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.IDMPMM:
                                        tb_idmpmm.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.IDMPMM:
                                        tb_idmpmm.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // Register reads fill two views: a binary bit view through
                    // fillBinaryRepresentation and a hex text box.
                    case KeyMessage.DISPLAY_READREGISTER:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        byte[] bytes_reg;
                                        bytes_reg = new byte[4];
                                        // The output holds the four register bytes most
                                        // significant first. On a little-endian machine they are
                                        // reversed so that BitConverter.ToUInt32 yields the
                                        // register value. For example, bytes 12 34 56 78 become 78
                                        // 56 34 12 and read as 0x12345678.
                                        if (BitConverter.IsLittleEndian)
                                        {
                                            for (int i = 0; i < 4; i++)
                                            {
                                                // getParameterValue is called on every pass and
                                                // indexes byte 3 - i. The loop expects at least four
                                                // bytes in the output.
                                                bytes_reg[i] = output.getParameterValue()[3 - i];
                                            }
                                        }
                                        else
                                        {
                                            // A big-endian machine already reads the bytes in
                                            // stored order, so the output array is used without
                                            // reordering.
                                            bytes_reg = output.getParameterValue();
                                        }
                                        // Passes the assembled 32-bit value to the bit view.
                                        fillBinaryRepresentation(BitConverter.ToUInt32(bytes_reg, 0));
                                        // The hex box is filled from the original byte order, not
                                        // from the reversed buffer.
                                        tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        // PadLeft brings the text up to eight characters with
                                        // leading zeros, so "1A2B" becomes "00001A2B". Text
                                        // already eight or more characters long is left unchanged.
                                        tb_hexvalue.text = tb_hexvalue.text.PadLeft(8, '0');
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        // A fresh four-byte array is all zeros, so on failure the
                                        // bit view shows 0 and the hex box shows the conversion of
                                        // 0.
                                        byte[] bytes_reg;
                                        bytes_reg = new byte[4];
                                        fillBinaryRepresentation(BitConverter.ToUInt32(bytes_reg, 0));
                                        tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(0x00);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // EEPROM reads use the same REGISTER_CONTENT output and the same byte
                    // reversal, bit view and eight-character hex padding as register reads.
                    case KeyMessage.DISPLAY_READE2:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        byte[] bytes_reg;
                                        bytes_reg = new byte[4];
                                        // Same reversal as for register reads: 12 34 56 78 becomes
                                        // 78 56 34 12, so ToUInt32 yields 0x12345678 on
                                        // little-endian hardware.
                                        if (BitConverter.IsLittleEndian)
                                        {
                                            for (int i = 0; i < 4; i++)
                                            {
                                                bytes_reg[i] = output.getParameterValue()[3 - i];
                                            }
                                        }
                                        else
                                        {
                                            bytes_reg = output.getParameterValue();
                                        }
                                        fillBinaryRepresentation(BitConverter.ToUInt32(bytes_reg, 0));
                                        tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        tb_hexvalue.text = tb_hexvalue.text.PadLeft(8, '0');
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        byte[] bytes_reg;
                                        bytes_reg = new byte[4];
                                        // On failure the all-zero array shows 0 in the bit view.
                                        fillBinaryRepresentation(BitConverter.ToUInt32(bytes_reg, 0));
                                        tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(0x00);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        displayStatusBar("]");
                        break;

                    // SAK output fills lb_sak on success and clears it to an empty string on
                    // failure.
                    case KeyMessage.DISPLAY_SAK:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.SAK:
                                        lb_sak.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.SAK:
                                        lb_sak.Content = "";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // Soft reset only reports on the status line and keeps the displayed card
                    // data.
                    case KeyMessage.DISPLAY_SOFTRESET:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // The UID goes to tb_uid on success. On failure it is blanked, and only the
                    // error string appears inside the brackets.
                    case KeyMessage.DISPLAY_UID:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.UID:
                                        tb_uid.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.UID:
                                        tb_uid.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        displayStatusBar("]");
                        break;

                    // The four write cases (register, EEPROM, and their mask variants) update no
                    // controls. On success they append the message text after the success string.
                    case KeyMessage.DISPLAY_WRITEREGISTER:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    case KeyMessage.DISPLAY_WRITEE2:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    case KeyMessage.DISPLAY_WRITEREGISTERMASK:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    case KeyMessage.DISPLAY_WRITEE2MASK:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;


                    // PUPI output fills tb_pupi on success and is blanked on failure.
                    case KeyMessage.DISPLAY_PUPI:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.PUPI:
                                        tb_pupi.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.PUPI:
                                        tb_pupi.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        displayStatusBar("]");
                        break;

                    // Performing LPCD only reports on the status line.
                    case KeyMessage.DISPLAY_PERFORMLPCD:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // Reading the LPCD configuration fills the LPCD controls from a single output
                    // of type NONE.
                    case KeyMessage.DISPLAY_READLPCD:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            // Both buffers are created up front. configRegBytes is then replaced
                            // by the output's array, which must hold at least seven bytes for the
                            // indexes used below.
                            byte[] configRegBytes = new byte[7];
                            byte[] ByteArray = new byte[2];

                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.NONE:
                                        configRegBytes = output.getParameterValue();
                                        // The first two bytes are copied into ByteArray for the
                                        // reference value.
                                        System.Array.ConstrainedCopy(configRegBytes, 0, ByteArray, 0x00, 2);
                                        // ToUInt16 reads in machine byte order, so on
                                        // little-endian hardware bytes 34 12 give 0x1234. The
                                        // value is cast to uint before conversion, and "0x" is
                                        // prefixed to the shown text.
                                        tb_lpcdref_val.Text = "0x" + PN518GUI_Tools.translateDecToHex((uint)System.BitConverter.ToUInt16(ByteArray, 0x00)).ToString();
                                        // Bytes 2, 3, 5 and 6 each go to their own text box with a
                                        // "0x" prefix. Byte 4 is used as a bit field below
                                        // instead.
                                        tb_lpcdfieldOnTime.Text = "0x" + PN518GUI_Tools.translateDecToHex(configRegBytes[2]).ToString();
                                        tb_lpcdThreshold_val.Text = "0x" + PN518GUI_Tools.translateDecToHex(configRegBytes[3]).ToString();
                                        tb_lpcdToggleBeforeFieldOnTime.Text = "0x" + PN518GUI_Tools.translateDecToHex(configRegBytes[5]).ToString();
                                        tb_lpcdToggleAfterFieldOffTime.Text = "0x" + PN518GUI_Tools.translateDecToHex(configRegBytes[6]).ToString();
                                        // The low two bits of byte 4 select the combo box entry,
                                        // giving an index of 0 to 3. For byte 4 = 0x06, the index
                                        // is 0x06 & 0x03 = 2.
                                        cob_UseLPCD_RefEEPROM.SelectedIndex = (int)((configRegBytes[4] & 0x03));
                                        // The shift binds tighter than the bitwise AND, so this
                                        // tests bit 2 of byte 4. For 0x06, (0x06 >> 2) & 1 = 1,
                                        // and the checkbox is ticked.
                                        if ((configRegBytes[4] >> 2 & 0x01) == 0x01)
                                        {
                                            chb_EnablerGPIO_Ctrl.IsChecked = true;
                                        }
                                        else
                                        {
                                            chb_EnablerGPIO_Ctrl.IsChecked = false;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        displayStatusBar("]");
                        break;

                    // Signal routing only reports on the status line.
                    case KeyMessage.DISPLAY_ROUTESIGNAL:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        displayStatusBar("]");
                        break;

                    // The three XML configuration cases append nothing on success and write no
                    // brackets. On failure only the error string is added.
                    case KeyMessage.DISPLAY_CONFIGXMLFILEREGISTERS:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {

                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    case KeyMessage.DISPLAY_CONFIGXMLFILEE2:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {

                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    case KeyMessage.DISPLAY_CONFIGXMLFILETESTSIGNALS:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {

                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    // After a successful dump the user is asked where to save it. The save itself
                    // is done by the handler wired to FileOk.
                    case KeyMessage.DISPLAY_DUMP:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            SaveFileDialog saveDumpFileDialog = new SaveFileDialog();
                            // FileOk fires only when the user confirms a file name, so cancelling
                            // the dialog saves nothing.
                            saveDumpFileDialog.FileOk += (sender, e) => saveDumpFileDialog_FileOk(sender, e);
                            saveDumpFileDialog.Filter = "XMLFile|*.xml";
                            saveDumpFileDialog.Title = "Save the dump file generated";
                            // ShowDialog is modal, and its result is not checked. Processing of
                            // further messages resumes after the dialog closes.
                            saveDumpFileDialog.ShowDialog();
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    case KeyMessage.DISPLAY_FILELOADE2:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {

                            // Clears the status line again, which removes any segments earlier
                            // messages in this call had appended. The progress text then stands
                            // alone.
                            clearStatusBar();
                            displayStatusBar("load of the EEPROM in progress ...");
                            // The progress bar stays visible until stopProgressBar is called; no
                            // call to it appears in this file.
                            startProgressBar("load of the EEPROM in progress ...");

                            // Start the asynchronous load of the EEPROM.
                            _bwLoad.RunWorkerAsync();
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    // Load EEPROM, save dump and save log file report only the success or error
                    // string, without brackets.
                    case KeyMessage.DISPLAY_LOADE2:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    case KeyMessage.DISPLAY_SAVEEEPROMDUMP:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;

                    case KeyMessage.DISPLAY_SAVELOGFILE:

                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }
                        break;
                    // The endless REQA and REQB polls update no controls. They append the message
                    // text on success.
                    case KeyMessage.DISPLAY_ENDLESSREQA:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }

                        displayStatusBar("]");
                        break;

                    case KeyMessage.DISPLAY_ENDLESSREQB:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }

                        displayStatusBar("]");
                        break;

                    // The AGC reading goes to one of two labels, chosen by which test mode is
                    // running.
                    case KeyMessage.DISPLAY_AGC_VALUE:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        byte[] bytes_reg;
                                        bytes_reg = new byte[4];
                                        // Same four-byte reversal as for register reads.
                                        if (BitConverter.IsLittleEndian)
                                        {
                                            for (int i = 0; i < 4; i++)
                                            {
                                                bytes_reg[i] = output.getParameterValue()[3 - i];
                                            }
                                        }
                                        else
                                        {
                                            bytes_reg = output.getParameterValue();
                                        }

                                        // The shown value comes from PN518GUI_Tools.convertToUint
                                        // applied to the original output bytes, not from the
                                        // reversed buffer.
                                        uint gear_agc_val = PN518GUI_Tools.convertToUint(output.getParameterValue());
                                        // Keeps the low 10 bits. For example, 0x1234 & 0x3FF =
                                        // 0x234.
                                        gear_agc_val &= 0x3FF;
                                        // CorrelationTestStarted is checked first. If it is false
                                        // and DPC_Calibration_Started is true, the GEAR AGC label
                                        // is used instead. If neither is set, no label changes.
                                        if (CorrelationTestStarted == true)
                                            lb_AGC_val.Content = "0x" + PN518GUI_Tools.translateDecToHex(gear_agc_val);
                                        else if ((DPC_Calibration_Started == true))
                                            lb_GEAR_AGC_val.Content = "0x" + PN518GUI_Tools.translateDecToHex(gear_agc_val);

                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        // On failure lb_AGC_val shows the conversion of 0, without
                                        // the "0x" prefix used on success.
                                        lb_AGC_val.Content = PN518GUI_Tools.translateDecToHex(0x00);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // The ITVDD current is shown only while the correlation test runs. Outside
                    // that mode, a successful read changes only the status line.
                    case KeyMessage.DISPLAY_CURRENT_ITVDD:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        byte[] ItVdd_Val;
                                        ItVdd_Val = output.getParameterValue();
                                        if (CorrelationTestStarted == true)
                                        {
                                            // Only the first output byte is shown, as a decimal
                                            // number. For example, byte 0x1F shows as "31".
                                            lb_ITVDD.Content = ItVdd_Val[0].ToString();
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.REGISTER_CONTENT:
                                        // On failure during the correlation test, lb_AGC_val is
                                        // set to the conversion of 0.
                                        if (CorrelationTestStarted == true)
                                        {
                                            lb_AGC_val.Content = PN518GUI_Tools.translateDecToHex(0x00);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // Endless inventory only reports on the status line.
                    case KeyMessage.DISPLAY_INVENTORYENDLESS:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                        }

                        displayStatusBar("]");
                        break;

                    // Inventory output fills tb_inventory on success and is blanked on failure.
                    case KeyMessage.DISPLAY_INVENTORY:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.INVENTORY:
                                        tb_inventory.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.INVENTORY:
                                        tb_inventory.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // ISO 15693 data exchange output goes to tb_cardresponseIso15693 on success
                    // and is blanked on failure. This control is not part of the set cleared by
                    // field off and field reset.
                    case KeyMessage.DISPLAY_DATAEXCHANGE15693:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.DATA_XCHG_15693:
                                        tb_cardresponseIso15693.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.DATA_XCHG_15693:
                                        tb_cardresponseIso15693.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    // The ISO 15693 block read response fills tb_ISO15693ReadResponse on success
                    // and is blanked on failure.
                    case KeyMessage.DISPLAY_SLI_BLOCK:

                        displayStatusBar(" [");
                        if (status == LogEventType.COMMAND_STATUS_SUCCESS)
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_success);
                            displayStatusBar("-->" + message.ToString());
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.READ_BLOCK_SLI:
                                        tb_ISO15693ReadResponse.Content = PN518GUI_Tools.translateDecToHex(output.getParameterValue());
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            displayStatusBar(LogKeyMessage.getLogKey(message.getKey()).string_error);
                            foreach (MessageOutput output in message.getOutput())
                            {
                                switch (output.getTypeOutPut())
                                {
                                    case OutputType.READ_BLOCK_SLI:
                                        tb_ISO15693ReadResponse.Content = " ";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        displayStatusBar("]");
                        break;

                    default:
                        // GetType returns the exact runtime type, so only messages whose type name
                        // equals this string are logged. Derived types would not match, and
                        // nothing is logged when displayLogMonitor is false.
                        if (displayLogMonitor == true && message.GetType().ToString() == "PN518SupportTool.classes.TraceMessage")
                        {
                            string traceMessageString = "";
                            // One flag spans both the input loop and the output loop. The first
                            // parameter of either kind gets no leading comma, and a comma
                            // separates the last input from the first output.
                            bool first = true;
                            if (trace_message_found == false)
                            {
                                // The first trace of a call is stamped with unpadded hour, minute
                                // and second, so 09:05:03 shows as "9:5:3". A tab follows, then
                                // the function name from the log key.
                                traceMessageString = DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "\t" + LogKeyMessage.getLogKey(message.getKey()).function_name + "(";
                                foreach (MessageInput input in message.getInput())
                                {
                                    if (first == false)
                                    {
                                        traceMessageString = traceMessageString + ",";
                                    }
                                    first = false;
                                    // Each input is written as name:hex followed by " 0h". With
                                    // input A and output B, the line reads func(A:… 0h,OUT B:…
                                    // 0h).
                                    traceMessageString = traceMessageString + input.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(input.getParameterValue()) + " 0h";
                                }
                                foreach (MessageOutput output in message.getOutput())
                                {
                                    if (first == false)
                                    {
                                        traceMessageString = traceMessageString + ",";
                                    }
                                    first = false;
                                    traceMessageString = traceMessageString + "OUT " + output.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(output.getParameterValue()) + " 0h";
                                }
                                traceMessageString = traceMessageString + ")";
                                logger_monitor.addLog(traceMessageString, LogEntryFontType.NORMAL);
                                // Later traces in this same call take the else branch and are
                                // indented under this stamped line.
                                trace_message_found = true;
                            }
                            else
                            {
                                // Follow-up traces start with a tab instead of a time stamp and
                                // otherwise use the same name, input and output format.
                                traceMessageString = "\t" + LogKeyMessage.getLogKey(message.getKey()).function_name + "(";
                                foreach (MessageInput input in message.getInput())
                                {
                                    if (first == false)
                                    {
                                        traceMessageString = traceMessageString + ",";
                                    }
                                    first = false;
                                    traceMessageString = traceMessageString + input.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(input.getParameterValue()) + " 0h";
                                }
                                foreach (MessageOutput output in message.getOutput())
                                {
                                    if (first == false)
                                    {
                                        traceMessageString = traceMessageString + ",";
                                    }
                                    first = false;
                                    traceMessageString = traceMessageString + "OUT " + output.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(output.getParameterValue()) + " 0h";
                                }
                                traceMessageString = traceMessageString + ")";
                                logger_monitor.addLog(traceMessageString, LogEntryFontType.NORMAL);
                            }
                        }
                        break;
                }
            }
            // Highlighting happens only when the command failed and at least one trace was logged
            // during this call. The last log entry is then the final trace line added above.
            if ((status == LogEventType.COMMAND_STATUS_ERROR) && (trace_message_found == true))
            {
                logger_monitor.highLightLastEntry();
            }
        }

        /// <summary>
        /// Appends the text to the status line; displayStatus builds the line of a command from
        /// several calls, and clearStatusBar starts a new one.
        /// </summary>
        private void displayStatusBar(string text)
        {
            // The text is concatenated without separators, so callers supply their own spacing,
            // such as the leading space in " [".
            tb_status.text = tb_status.text + text;
        }

        private void clearStatusBar()
        {
            // Besides the start of displayStatus, the EEPROM file-load case also calls this, so it
            // can wipe segments appended earlier in the same call.
            tb_status.text = "";
        }

        /// <summary>
        /// Shows the turning progress bar while a worker runs. Its callers write their own status
        /// line, so the text of the running job goes into the bar's tooltip.
        /// </summary>
        private void startProgressBar(string text)
        {
            // The tooltip keeps the text of the running job available while the status line is
            // used for other messages.
            progressBar.ToolTip = text;
            progressBar.Visibility = Visibility.Visible;
        }

        private void stopProgressBar()
        {
            // Hidden removes the bar from view but keeps its layout space, so surrounding controls
            // do not move when it appears or disappears.
            progressBar.Visibility = Visibility.Hidden;
        }
    }
}
