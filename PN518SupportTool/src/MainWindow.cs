/*
 * Gives a window for inspecting and changing chip registers, reading and writing EEPROM bytes,
 * switching the RF field, routing debug or analog test signals to output pins and running LPCD,
 * all through the `supporttool` object. Choosing a register in cob_registername lays out its bit
 * groups over the 32 columns of grid_bit and lists its protocols in cob_startaddress. The value
 * being edited lives in listTextBoxBit, as one "0"/"1" text per bit, indexed by bit position, and
 * in the hex box; getValueBinaryRepresentation and fillBinaryRepresentation convert between those
 * boxes and a uint, and listCheckBoxBit supplies the write mask. Signal routing keeps three
 * 1-based, ordered selection dictionaries, each with its own counter, and the combo boxes show
 * them with circled numbers. EEPROM dump and load and LPCD have DoWork handlers that only store a
 * status in a field, which the matching completed handler then displays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BraviNor;
using BraviNor.Hal;
using System.Windows;
using PN518SupportTool.classes;

namespace PN518SupportTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window, IDisplay
    {
        private void cob_startaddress_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)cob_startaddress.SelectedItem;
            if (item != null)
            {
                // The cast holds for items added by fillStartAddressComboBox, which stores a
                // Protocol in each Tag.
                classes.Protocol prt = (classes.Protocol)item.Tag;
                System.Windows.Controls.ComboBoxItem item2 = (System.Windows.Controls.ComboBoxItem)cob_registername.SelectedItem;
                if (item2 != null)
                {
                    classes.Register reg = (classes.Register)item2.Tag;
                }
            }
        }
        /// <summary>
        /// Fills the list with one item per protocol key of the register, showing getName() and
        /// keeping the Protocol in Tag for getOperationProtocol. The uint values of the dictionary
        /// are not used here.
        /// </summary>
        private void fillStartAddressComboBox(classes.Register reg)
        {
            Dictionary<classes.Protocol, uint> dicoProtocol = reg.getListProtocol();
            List<System.Windows.Controls.ComboBoxItem> items = new List<System.Windows.Controls.ComboBoxItem>();
            // Clearing first means that choosing another register replaces the list rather than
            // adding to it.
            cob_startaddress.Items.Clear();
            foreach (System.Collections.Generic.KeyValuePair<classes.Protocol, uint> keyValue in dicoProtocol)
            {
                System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                item.Content = keyValue.Key.getName();
                item.Tag = keyValue.Key;
                items.Add(item);
            }
            foreach (System.Windows.Controls.ComboBoxItem item in items)
            {
                cob_startaddress.Items.Add(item);
            }
        }
        private void clearStartAddressComboBox()
        {
            cob_startaddress.Items.Clear();
        }
        /// <summary>
        /// Rebuilds the bit layout for one register. It first removes the previous group boxes and
        /// option combos, then adds for each bit group a BitGroupBox over its columns, plus an
        /// option combo when the group has options. Finally it marks each bit text box editable or
        /// not from the bit's access right.
        /// </summary>
        private void displayRegister(classes.Register reg)
        {
            clearDisplayRegister();
            SupportToolControlLibrary.BitGroupBox bitGroupBox;
            System.Windows.Controls.ComboBox comboBox;
            foreach (classes.BitGroup groupBit in reg.getMap())
            {
                bitGroupBox = new SupportToolControlLibrary.BitGroupBox();
                bitGroupBox.title = groupBit.getName();
                // The width is 20 per bit, so a 3-bit group is 60 wide, which matches its column
                // span below.
                bitGroupBox.Width = 20 * groupBit.getBit().Count();
                bitGroupBox.tooltip = groupBit.getName() + SupportToolControlLibrary.BitGroupBox.charDelimiterToolTipHeader.ToString() + groupBit.getDescription();
                grid_bit.Children.Add(bitGroupBox);
                // The columns run from bit 31 down to bit 0, so a bit's column is 31 minus its
                // position. For example, a 4-bit group with MSB 7 starts at column 24 and spans
                // columns 24 to 27.
                System.Windows.Controls.Grid.SetColumn(bitGroupBox, 31 - groupBit.getMsb().getPosition());
                System.Windows.Controls.Grid.SetColumnSpan(bitGroupBox, groupBit.getBit().Count());
                List<GroupBitConfiguration> groupBitOption = groupBit.getOption();
                if (groupBitOption.Count > 0)
                {
                    comboBox = new System.Windows.Controls.ComboBox();
                    int firstbit = -1;
                    // The combo is 5 narrower than the group box it sits in and is pushed 70 down
                    // by its margin, so it appears below the title.
                    comboBox.Width = 20 * groupBit.getBit().Count() - 5;
                    comboBox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    comboBox.HorizontalAlignment = HorizontalAlignment.Left;
                    comboBox.Margin = new System.Windows.Thickness(3, 70, 0, 0);
                    firstbit = groupBit.getMsb().getPosition();
                    // The MSB position is captured for the handler, so it knows where to write the
                    // option's bit string.
                    comboBox.SelectionChanged += (sender, e) => { listOption_SelectionChanged(sender, e, firstbit); };
                    foreach (classes.GroupBitConfiguration option in groupBitOption)
                    {
                        System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                        item.ToolTip = option.getDescription();
                        String str = System.Convert.ToString(option.getBitValue(), 2);
                        // Left-pads the binary digits to the group width. For example, option
                        // value 2 in a 4-bit group becomes "0010" rather than "10".
                        for (int i = str.Length; i < groupBit.getBit().Count; i++) str = "0" + str;
                        item.Content = str;
                        item.Tag = option;
                        comboBox.Items.Add(item);
                    }
                    grid_bit.Children.Add(comboBox);
                    System.Windows.Controls.Grid.SetColumn(comboBox, 31 - groupBit.getMsb().getPosition());
                    System.Windows.Controls.Grid.SetColumnSpan(comboBox, groupBit.getBit().Count());
                }
                foreach (classes.BitRegister bit in groupBit)
                {
                    // Bits with only READ rights get non-editable boxes; every other right makes
                    // the box editable.
                    if (bit.getRight() == AccessRight.READ) listTextBoxBit[bit.getPosition()].type = typeTexBox.NOTEDITABLE;
                    else listTextBoxBit[bit.getPosition()].type = typeTexBox.EDITABLE;
                }
            }
            // The register address is shown as hex, built from a single byte.
            lb_registeraddress.Content = classes.PN518GUI_Tools.translateDecToHex(new byte[] { reg.getAddress() });
        }
        /// <summary>
        /// Copies the chosen option's bit string into the bit boxes, MSB first: character i goes to
        /// bit bitPosition - i. With "0010" and MSB 7, bits 7, 6, 5 and 4 become 0, 0, 1 and 0. The
        /// boxes are then read back into a uint and rewritten as 32 digits, and the hex box is
        /// updated.
        /// </summary>
        private void listOption_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e, int bitPosition)
        {
            System.Windows.Controls.ComboBox combobox = (System.Windows.Controls.ComboBox)sender;
            System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)combobox.SelectedItem;
            for (int i = 0; i < item.Content.ToString().Length; i++) listTextBoxBit[bitPosition - i].text = item.Content.ToString()[i].ToString();
            fillBinaryRepresentation(getValueBinaryRepresentation());
            tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(getValueBinaryRepresentation());
        }
        /// <summary>
        /// Removes only the children whose exact type name is BitGroupBox or ComboBox, so the other
        /// children of grid_bit stay. The elements to remove are collected first, because removing
        /// from Children inside the foreach would break the enumeration.
        /// </summary>
        private void clearDisplayRegister()
        {
            System.Windows.Controls.Grid gd = grid_bit;
            List<System.Windows.UIElement> childrenList2Remove = new List<System.Windows.UIElement>();
            foreach (object o in gd.Children)
            {
                System.Windows.UIElement u = (System.Windows.UIElement)o;
                if (u.GetType().ToString() == "SupportToolControlLibrary.BitGroupBox" || u.GetType().ToString() == "System.Windows.Controls.ComboBox") childrenList2Remove.Add(u);
            }
            foreach (System.Windows.UIElement u in childrenList2Remove)
            {
                gd.Children.Remove(u);
            }
        }
        private void fillRegisterComboBox()
        {
            List<classes.Register> listRegister = supporttool.getRegisterList();
            System.Windows.Controls.ComboBoxItem item;
            foreach (classes.Register currentRegister in listRegister)
            {
                // Registers whose names begin with "RFU" are not listed.
                if (currentRegister.getName().Substring(0, 3) != "RFU")
                {
                    item = new System.Windows.Controls.ComboBoxItem();
                    item.Content = currentRegister.getName();
                    // A tooltip is set only when the description is not empty.
                    if (currentRegister.getDescription() != "") item.ToolTip = currentRegister.getDescription();
                    item.Tag = currentRegister;
                    cob_registername.Items.Add(item);
                }
            }
            // Selecting the first item raises cob_registername_SelectionChanged, which displays
            // that register and fills its protocol list straight away.
            cob_registername.SelectedIndex = 0;
        }
        private void clearRegisterComboBox()
        {
            cob_registername.Items.Clear();
        }
        private void cob_registername_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)cob_registername.SelectedItem;
            // After clearRegisterComboBox nothing is selected and the display is left as it is.
            if (item != null)
            {
                classes.Register reg = (classes.Register)item.Tag;
                displayRegister(reg);
                fillStartAddressComboBox(reg);
            }
        }
        /// <summary>
        /// The protocol a register operation works on: null for RAM, which reads or writes the
        /// register itself; for EEPROM, the protocol picked in cob_startaddress, whose RF
        /// configuration holds the register. Returns false, after telling the user, when EEPROM is
        /// chosen without a protocol.
        /// </summary>
        private bool getOperationProtocol(out classes.Protocol protocol)
        {
            protocol = null;
            // IsChecked is a bool?, so an EEPROM button that is null or false both mean RAM, and
            // RAM uses a null protocol.
            if (rb_operationeeprom.IsChecked != true) return true;
            System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)cob_startaddress.SelectedItem;
            if (item == null)
            {
                MessageBox.Show("Missing parameters: select the protocol whose RF configuration holds the register", "Action impossible to perform due to a missing parameter(s)", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            protocol = (classes.Protocol)item.Tag;
            return true;
        }
        /// <summary>
        /// The selected register item is cast without a null check, so cob_registername must have a
        /// selection.
        /// </summary>
        private void bt_readregister_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            classes.Protocol protocol;
            // displayStatus shows the value read in the bit boxes and the hex box.
            if (getOperationProtocol(out protocol))
                displayStatus(supporttool.readRegister((classes.Register)((System.Windows.Controls.ComboBoxItem)cob_registername.SelectedItem).Tag, protocol), true);
        }
        private void bt_writeregister_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            classes.Protocol protocol;
            // Writes the value the bit boxes show; only the bits whose mask box is checked change
            // (all of them with "write all").
            if (getOperationProtocol(out protocol))
                displayStatus(supporttool.writeRegister((classes.Register)((System.Windows.Controls.ComboBoxItem)cob_registername.SelectedItem).Tag, protocol, getValueBinaryRepresentation(), getMask()), true);
        }
        /// <summary>
        /// Builds the write mask, setting bit i when mask box i is checked. Checking boxes 0 and 3
        /// gives 1 + 8 = 9. IsChecked.Value needs every box to be checked or unchecked, not
        /// indeterminate.
        /// </summary>
        private uint getMask()
        {
            uint mask = 0;
            for (int i = 0; i < 32; i++)
            {
                if (listCheckBoxBit[i].IsChecked.Value == true)
                {
                    mask = mask + (uint)Math.Pow(2, i);
                }
            }
            return mask;
        }
        /// <summary>
        /// Writes a uint into the 32 bit boxes. The value is turned into base-2 digits and padded
        /// to 32 characters, and box i gets character 31 - i, so box 0 holds the least significant
        /// bit. With 5 ("...101"), boxes 0 and 2 read "1" and all the others read "0".
        /// </summary>
        private void fillBinaryRepresentation(uint val)
        {
            String valDec = System.Convert.ToString(val, 2);
            String valDec32 = "";
            for (int i = 0; i < 32 - valDec.Length; i++)
                valDec32 = valDec32 + "0";
            valDec32 = valDec32 + valDec;
            for (int i = 0; i < 32; i++)
            {
                listTextBoxBit[i].text = valDec32[31 - i].ToString();
            }
        }
        /// <summary>
        /// This is the inverse of fillBinaryRepresentation: box i adds 2^i when its text is exactly
        /// "1". Any other text, including an empty box, counts as 0.
        /// </summary>
        private uint getValueBinaryRepresentation()
        {
            uint val = 0;
            for (int i = 0; i < 32; i++)
            {
                if (listTextBoxBit[i].text == "1") val += (uint)Math.Pow(2, i);
            }
            return val;
        }
        private void tb_hexvalue_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The hex box is parsed as base 16, and an empty box gives all bits 0. Digits that
            // don't fit in 32 bits leave the bits as they are.
            uint val;
            if (tb_hexvalue.text == "") fillBinaryRepresentation(0);
            else if (UInt32.TryParse(tb_hexvalue.text, System.Globalization.NumberStyles.HexNumber, null, out val)) fillBinaryRepresentation(val);
        }
        /// <summary>
        /// After a bit box is edited, the hex box is recomputed from all 32 boxes and padded on the
        /// left with '0' to at least 8 characters. PadLeft never shortens longer text.
        /// </summary>
        private void tb_bit0_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(getValueBinaryRepresentation());
            tb_hexvalue.text = tb_hexvalue.text.PadLeft(8, '0');
        }
        /// <summary>
        /// "Write all" checks every mask box, so getMask returns 0xFFFFFFFF.
        /// </summary>
        private void rb_writeall_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            for (int i = 0; i < 32; i++)
            {
                listCheckBoxBit[i].IsChecked = true;
            }
        }
        /// <summary>
        /// Single-bit mode starts with every mask box unchecked, so getMask returns 0 until bits
        /// are checked.
        /// </summary>
        private void rb_singlebitoperation_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            for (int i = 0; i < 32; i++)
            {
                listCheckBoxBit[i].IsChecked = false;
            }
        }
        /// <summary>
        /// Unchecking a mask box switches the radio to single-bit mode. Setting IsChecked in code
        /// does not raise Click, so rb_singlebitoperation_Click does not run and the other mask
        /// boxes keep their state.
        /// </summary>
        private void chb_bit0_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            rb_singlebitoperation.IsChecked = true;
        }
        /// <summary>
        /// The protocol list is usable only for EEPROM operations, matching getOperationProtocol,
        /// which ignores it for RAM.
        /// </summary>
        private void rb_operationram_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            cob_startaddress.IsEnabled = false;
        }
        private void rb_operationeeprom_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            cob_startaddress.IsEnabled = true;
        }
        /// <summary>
        /// Clears the status bar and starts the progress bar, then runs the dump on _bwDump. The
        /// result is shown only when the worker completes.
        /// </summary>
        private void bt_dumpeeprom_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            clearStatusBar();
            displayStatusBar("dump of the EEPROM in progress ...");
            startProgressBar("dump of the EEPROM in progress ...");
            _bwDump.RunWorkerAsync();
        }
        /// <summary>
        /// This runs on the worker thread, so it only stores the status. _bw_RunWorkerCompletedDump
        /// shows it and stops the progress bar.
        /// </summary>
        private void doworkDump(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            statusMessageDump = supporttool.dumpEEPROM();
        }
        private void _bw_RunWorkerCompletedDump(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            stopProgressBar();
            displayStatus(statusMessageDump, false);
        }
        /// <summary>
        /// The file is loaded in the FileOk handler, so cancelling the dialog loads nothing. Only
        /// .xml files are offered.
        /// </summary>
        private void bt_loadeeprom_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.FileOk += new System.ComponentModel.CancelEventHandler(openLoadEEPROMFileDialog_FileOk);
            dialog.Title = "Select a file containing data to load into E2Prom";
            dialog.Multiselect = false;
            dialog.Filter = "XML File|*.xml";
            dialog.ShowDialog();
        }
        private void openLoadEEPROMFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            String fileName = ((Microsoft.Win32.OpenFileDialog)sender).FileName;
            // Passes the chosen path to loadEEPROMFile and shows the status it returns.
            displayStatus(supporttool.loadEEPROMFile(fileName), true);
        }
        /// <summary>
        /// This is the worker-thread half of the EEPROM load. It only stores the status for
        /// _bw_RunWorkerCompletedLoad to display.
        /// </summary>
        private void doworkLoad(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            statusMessageLoad = supporttool.loadEEPROM();
        }
        private void _bw_RunWorkerCompletedLoad(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            stopProgressBar();
            displayStatus(statusMessageLoad, false);
        }
        private void saveDumpFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            String fileName = ((Microsoft.Win32.SaveFileDialog)sender).FileName;
            // Writes the EEPROM dump to the file chosen in the save dialog and shows the returned
            // status.
            displayStatus(supporttool.saveEEPROMDump(fileName), true);
        }
        private void bt_savelog_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The log is written only in the FileOk handler, so cancelling the dialog saves nothing.
            Microsoft.Win32.SaveFileDialog saveLogFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveLogFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(saveLogFileDialog_FileOk);
            saveLogFileDialog.Filter = "Text File|*.txt";
            // DefaultExt is appended when the user types a file name with no extension.
            saveLogFileDialog.DefaultExt = ".txt";
            saveLogFileDialog.Title = "Save the log of the session";
            saveLogFileDialog.ShowDialog();
        }
        private void saveLogFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            String fileName = ((Microsoft.Win32.SaveFileDialog)sender).FileName;
            displayStatus(supporttool.saveLogInformation(fileName), true);
        }
        /// <summary>
        /// Flips one bit when its label is clicked. The bit number is the label Name with
        /// "lb_str_tb_bit" removed, so "lb_str_tb_bit12" gives bit 12. Text other than "1" becomes
        /// "1". The hex box is updated without the 8-digit padding that tb_bit0_KeyUp adds.
        /// </summary>
        private void toggleBit(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            string str_constStart = "lb_str_tb_bit";
            System.Windows.Controls.Label lb = (System.Windows.Controls.Label)sender;
            uint bitnumber = UInt32.Parse(lb.Name.Replace(str_constStart, ""));
            if (listTextBoxBit[(int)bitnumber].text == "1") listTextBoxBit[(int)bitnumber].text = "0";
            else listTextBoxBit[(int)bitnumber].text = "1";
            tb_hexvalue.text = PN518GUI_Tools.translateDecToHex(getValueBinaryRepresentation());
        }
        private void bt_Readeeprom_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            byte add;
            // StripPrefix drops the two-character "0x" prefix; shorter text reads as empty. If
            // parsing fails, the address is refused as out of range.
            bool addParsed = Byte.TryParse(StripPrefix(tb_EEpromaddress.Text.ToString()),
                System.Globalization.NumberStyles.HexNumber, null, out add);
            // Read addresses run from 0x00 to 0xEC (236). For example, "0xED" parses to 237 and is
            // refused with the message below.
            if (addParsed && add >= 0 && add < 237)
            {
                byte data;
                displayStatus(supporttool.ReadEEPROM(add, out data), true);
                // The data byte read is shown with a "0x" prefix, the same form the write path
                // accepts back.
                tb_EEpromdata.Text = "0x" + PN518GUI_Tools.translateDecToHex(data).ToString();
            }
            else System.Windows.MessageBox.Show("Address out of range. Please enter correct address(0x00 - 0xEC). " +
                 "\n \t\tEg: 0x05");
        }
        private void bt_Writeeeprom_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            byte add;
            Byte.TryParse(StripPrefix(tb_EEpromaddress.Text.ToString()),
                System.Globalization.NumberStyles.HexNumber, null, out add);
            byte data;
            // Same "0x" prefix rule as the address; if parsing fails, nothing is written.
            bool dataParsed = Byte.TryParse(StripPrefix(tb_EEpromdata.Text.ToString()),
                System.Globalization.NumberStyles.HexNumber, null, out data);
            // Writes are accepted only from 0x16 to 0xEC, so addresses below 0x16 can be read but
            // not written from here. An unparsable address stays 0 and is refused too. A byte can
            // never fall outside 0 to 255, so the data range test always passes.
            if (dataParsed && add >= 0x16 && add < 237 && data >= 0 && data <= 255)
            {
                displayStatus(supporttool.WriteEEPROM(add, data), true);
            }
            else System.Windows.MessageBox.Show("Address or Data out of range. Please enter correct data/address(0x16 - 0xEC). " +
                 "\n \t\tEg: Data and Address format: 0x05");
        }
        /// <summary>
        /// Sends the field-on command and then records ON as the state, whatever status the command
        /// returned.
        /// </summary>
        private void bt_fieldon_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            displayStatus(supporttool.RFField(RFfieldState.ON), true);
            supporttool.setRFState(RFfieldState.ON);
        }
        private void bt_fieldoff_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            displayStatus(supporttool.RFField(RFfieldState.OFF), true);
            supporttool.setRFState(RFfieldState.OFF);
        }
        private void bt_fieldreset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // After a field reset the recorded state is ON, and displayState shows the state read
            // back from supporttool.
            displayStatus(supporttool.RFField(RFfieldState.RESET), true);
            supporttool.setRFState(RFfieldState.ON);
            displayState(supporttool.getState());
        }
        /// <summary>
        /// After the soft reset, the state is read and shown before HALInit runs. The two AGC flags
        /// are then set to true.
        /// </summary>
        private void bt_softreset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            displayStatus(supporttool.softReset(), true);
            displayState(supporttool.getState());
            supporttool.HALInit();
            supporttool.setStoreAGCVal(true);
            supporttool.setStopAGCLoading(true);
        }
        /// <summary>
        /// Checks the digital group first. A digital route needs the same number of test signals
        /// and output pins, at least one and at most four of each, since the add methods cap at
        /// four. Otherwise an analog route needs exactly two analog signals and two pins.
        /// </summary>
        private void bt_routesignal_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (debugSignalGroupSelected != null)
            {
                if (numberOutputpinSelected == numberTestSignalSelected && numberTestSignalSelected > 0)
                {
                    displayStatus(supporttool.routeSignal(debugSignalGroupSelected, listTestSignalSelected, listOutputPinSelected), true);
                }
                else
                {
                    MessageBox.Show("Missing parameters: select the same number of test signals and outputs (at least one)", "Action impossible to perform due to a missing parameter(s)", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else if (listAnalogTestSignalSelected != null)
            {
                // This branch is reached when an analog signal was the last group chosen, because
                // choosing one sets debugSignalGroupSelected to null.
                if (numberOutputpinSelected == numberAnalogTestSignalSelected && numberAnalogTestSignalSelected == 2)
                {
                    displayStatus(supporttool.routeSignal(listAnalogTestSignalSelected, listOutputPinSelected), true);
                }
                else
                {
                    MessageBox.Show("Missing parameters: 2 analog test signals and 2 outputs", "Action impossible to perform due to a missing parameter(s)", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Action impossible to perform due to a missing parameter(s)", "Missing parameters", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Every change of group resets the test-signal and output-pin selections and empties both
        /// combos. An analog item hides the test-signal combo, lists analog-capable pins and
        /// toggles that signal in the analog selection, so analog choices build up across picks (up
        /// to two). A debug group lists its signals and the digital pins, and clears the analog
        /// selection.
        /// </summary>
        private void cob_signalgroup_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)cob_signalgroup.SelectedItem;
            cob_testsignal.Items.Clear();
            cob_outputpin.Items.Clear();
            listOutputPinSelected = new Dictionary<int, classes.OutputPin>();
            numberOutputpinSelected = 0;
            listTestSignalSelected = new Dictionary<int, classes.TestSignal>();
            numberTestSignalSelected = 0;
            if (item != null)
            {
                // The kind of the Tag is found by its exact type name, so only items whose Tag is
                // exactly AnalogTestSignal or DebugSignalsGroup are handled.
                if (item.Tag.GetType().ToString() == "PN518SupportTool.classes.AnalogTestSignal")
                {
                    classes.AnalogTestSignal analog = (classes.AnalogTestSignal)item.Tag;
                    cob_testsignal.Visibility = System.Windows.Visibility.Hidden;
                    lb_str_cob_testsignal0.Visibility = System.Windows.Visibility.Hidden;
                    fillOutputPinComboBox(analog: true, digital: false);
                    addAnalogTestSignalSelected((classes.AnalogTestSignal)item.Tag);
                    // Redraws the group combo so that the chosen analog signals show their circled
                    // numbers.
                    displaySelectedAnalogTestSignal();
                    debugSignalGroupSelected = null;
                }
                else if (item.Tag.GetType().ToString() == "PN518SupportTool.classes.DebugSignalsGroup")
                {
                    classes.DebugSignalsGroup debugSignalsGroup = (classes.DebugSignalsGroup)item.Tag;
                    debugSignalGroupSelected = debugSignalsGroup;
                    cob_testsignal.Visibility = System.Windows.Visibility.Visible;
                    lb_str_cob_testsignal0.Visibility = System.Windows.Visibility.Visible;
                    fillTestSignalComboBox(debugSignalsGroup);
                    fillOutputPinComboBox(analog: false, digital: true);
                    listAnalogTestSignalSelected = new Dictionary<int, classes.AnalogTestSignal>();
                    numberAnalogTestSignalSelected = 0;
                    displaySelectedAnalogTestSignal();
                }
            }
        }
        /// <summary>
        /// Clearing the items in cob_signalgroup_SelectionChanged raises this handler with no
        /// selection, so item is null. The catch ignores that case. Picking the item that is
        /// already selected raises no SelectionChanged, so toggling the same signal needs another
        /// item picked in between.
        /// </summary>
        private void cob_testsignal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)cob_testsignal.SelectedItem;
                addTestSignalSelected((classes.TestSignal)item.Tag);
                displaySelectedTestSignal();
            }
            catch (NullReferenceException)
            {
            }
        }
        /// <summary>
        /// Toggles a signal in the selection. A new signal goes under the next number, 1 to 4. When
        /// 4 are already chosen, the count stays at 4 and the new signal replaces number 4. For
        /// example, {1:A,2:B,3:C,4:D} plus E gives {1:A,2:B,3:C,4:E}.
        /// </summary>
        private void addTestSignalSelected(classes.TestSignal testsignal)
        {
            if (isTestSignalAlreadySelected(testsignal) == -1)
            { // this name isn't in the dictionnary => add the name to the dictionnary
                if (numberTestSignalSelected == 4)
                { // we cannot add a new test signal, the maximum number of numberTestSignal selected has already been reached

                }
                else
                { // the maximum hasn't been reached => add a new TestSignal
                    numberTestSignalSelected++;
                }
                listTestSignalSelected[numberTestSignalSelected] = testsignal;
            }
            else
            { // the name is already in the dictionnary => remove the name to the dictionnary
                // Removal comes before the decrement, because removeTestSignalSelected scans keys
                // up to the count that still includes the removed entry.
                removeTestSignalSelected(testsignal);
                numberTestSignalSelected--;
            }
        }
        /// <summary>
        /// Finds the signal's number n, moves every later entry down by one and deletes the last
        /// key, so the numbers stay 1..count with no gaps. For example, removing B from
        /// {1:A,2:B,3:C} gives n = 2, slot 2 gets C and key 3 is removed, leaving {1:A,2:C}.
        /// </summary>
        private void removeTestSignalSelected(classes.TestSignal testsignal)
        {
            int n = 1, i = 1;
            while (i <= numberTestSignalSelected)
            {
                if (object.Equals(testsignal, listTestSignalSelected[i])) n = i;
                i++;
            }
            i = n;
            while (i < numberTestSignalSelected)
            {
                listTestSignalSelected[i] = listTestSignalSelected[i + 1];
                i++;
            }
            listTestSignalSelected.Remove(i);
        }
        /// <summary>
        /// Redraws every test-signal item. Unselected items are white and normal weight with their
        /// plain name; selected items are beige and bold, with their selection number in front.
        /// </summary>
        private void displaySelectedTestSignal()
        {
            classes.TestSignal testsignal;
            int numeroTestSignalSelected;
            char circle1 = '①';
            char symbole;
            System.Windows.Media.Brush backgroundDefault = System.Windows.Media.Brushes.White;
            System.Windows.Media.Brush backgroundSelected = System.Windows.Media.Brushes.Beige;
            System.Windows.FontWeight boldDefault = System.Windows.FontWeights.Normal;
            System.Windows.FontWeight boldSelected = System.Windows.FontWeights.Bold;
            foreach (System.Windows.Controls.ComboBoxItem item in cob_testsignal.Items)
            {
                testsignal = (classes.TestSignal)item.Tag;
                numeroTestSignalSelected = isTestSignalAlreadySelected(testsignal);
                if (numeroTestSignalSelected == -1)
                { // isn't selected => default presentation
                    item.Background = backgroundDefault;
                    item.FontWeight = boldDefault;
                    item.Content = testsignal.getName();
                }
                else
                { // is selected => symbol be placed before the text
                    item.Background = backgroundSelected;
                    item.FontWeight = boldSelected;
                    // Circled digits are consecutive characters, so adding n - 1 to '①' gives '②'
                    // for n = 2. Selections never pass four, so the result stays in the circled
                    // range.
                    symbole = (char)(circle1 + (ushort)(numeroTestSignalSelected - 1));
                    item.Content = symbole.ToString() + " " + testsignal.getName();
                }
            }
        }
        /// <summary>
        /// Scans keys 1..count and returns the signal's 1-based selection number, or -1 when it is
        /// not selected. object.Equals uses the type's Equals, which is reference equality unless
        /// that type overrides it.
        /// </summary>
        private int isTestSignalAlreadySelected(classes.TestSignal testsignal)
        {
            int i = 1;
            while (i <= numberTestSignalSelected)
            {
                if (object.Equals(testsignal, listTestSignalSelected[i])) return i;
                i++;
            }
            return -1;
        }
        /// <summary>
        /// Same pattern as cob_testsignal_SelectionChanged: the catch covers a null selection after
        /// the items are cleared.
        /// </summary>
        private void cob_outputpin_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)cob_outputpin.SelectedItem;
                addOutputPinSelected((classes.OutputPin)item.Tag);
                displaySelectedOutputPin();
            }
            catch (NullReferenceException) { }
        }
        /// <summary>
        /// Same toggle rules as addTestSignalSelected, also capped at four. At the cap the new pin
        /// replaces number 4.
        /// </summary>
        private void addOutputPinSelected(classes.OutputPin outputpin)
        {
            if (isOutputPinAlreadySelected(outputpin) == -1)
            { // this name isn't in the dictionnary => add the name to the dictionnary
                if (numberOutputpinSelected == 4)
                { // we cannot add a new output pin, the maximum number of output pins selected has already been reached

                }
                else
                { // the maximum hasn't been reached => add a new OutputPin
                    numberOutputpinSelected++;
                }
                listOutputPinSelected[numberOutputpinSelected] = outputpin;
            }
            else
            { // the name is already in the dictionnary => remove the name to the dictionnary
                // As with test signals, the count is lowered only after removal, because the shift
                // loop relies on the old count.
                removeOutputPinSelected(outputpin);
                numberOutputpinSelected--;
            }
        }
        /// <summary>
        /// Closes the gap left by the removed pin by shifting later numbers down and deleting the
        /// highest key, as removeTestSignalSelected does.
        /// </summary>
        private void removeOutputPinSelected(classes.OutputPin outputpin)
        {
            int n = 1, i = 1;
            while (i <= numberOutputpinSelected)
            {
                if (object.Equals(outputpin, listOutputPinSelected[i])) n = i;
                i++;
            }
            i = n;
            while (i < numberOutputpinSelected)
            {
                listOutputPinSelected[i] = listOutputPinSelected[i + 1];
                i++;
            }
            listOutputPinSelected.Remove(i);
        }
        private int isOutputPinAlreadySelected(classes.OutputPin outputpin)
        {
            int i = 1;
            while (i <= numberOutputpinSelected)
            {
                if (object.Equals(outputpin, listOutputPinSelected[i])) return i;
                i++;
            }
            return -1;
        }
        /// <summary>
        /// Shows the pins' selection order with circled numbers, in the same style as
        /// displaySelectedTestSignal.
        /// </summary>
        private void displaySelectedOutputPin()
        {
            classes.OutputPin outputpin;
            int numeroOutputPinSelected;
            char circle1 = '①';
            char symbole;
            foreach (System.Windows.Controls.ComboBoxItem item in cob_outputpin.Items)
            {
                outputpin = (classes.OutputPin)item.Tag;
                numeroOutputPinSelected = isOutputPinAlreadySelected(outputpin);
                if (numeroOutputPinSelected == -1)
                { // isn't selected => default presentation
                    item.Background = System.Windows.Media.Brushes.White;
                    item.FontWeight = System.Windows.FontWeights.Normal;
                    item.Content = outputpin.getName();
                }
                else
                { // is selected => symbol be placed before the text
                    item.Background = System.Windows.Media.Brushes.Beige;
                    item.FontWeight = System.Windows.FontWeights.Bold;
                    symbole = (char)(circle1 + (ushort)(numeroOutputPinSelected - 1));
                    item.Content = symbole.ToString() + " " + outputpin.getName();
                }
            }
        }
        /// <summary>
        /// Toggles an analog signal, capped at two. When two are chosen, a new one replaces number
        /// 2, so bt_routesignal never sees more than two.
        /// </summary>
        private void addAnalogTestSignalSelected(classes.AnalogTestSignal analogtestsignal)
        {
            if (isAnalogTestSignalAlreadySelected(analogtestsignal) == -1)
            { // this name isn't in the dictionnary => add the name to the dictionnary
                if (numberAnalogTestSignalSelected == 2)
                { // we cannot add a new test signal, the maximum number of numberTestSignal selected has already been reached

                }
                else
                { // the maximum hasn't been reached => add a new TestSignal
                    numberAnalogTestSignalSelected++;
                }
                listAnalogTestSignalSelected[numberAnalogTestSignalSelected] = analogtestsignal;
            }
            else
            { // the name is already in the dictionnary => remove the name to the dictionnary
                removeAnalogTestSignalSelected(analogtestsignal);
                numberAnalogTestSignalSelected--;
            }
        }
        /// <summary>
        /// Uses the same gap-closing shift as the other remove methods, applied to the analog
        /// selection.
        /// </summary>
        private void removeAnalogTestSignalSelected(classes.AnalogTestSignal analogsignal)
        {
            int n = 1, i = 1;
            while (i <= numberAnalogTestSignalSelected)
            {
                if (object.Equals(analogsignal, listAnalogTestSignalSelected[i])) n = i;
                i++;
            }
            i = n;
            while (i < numberAnalogTestSignalSelected)
            {
                listAnalogTestSignalSelected[i] = listAnalogTestSignalSelected[i + 1];
                i++;
            }
            listAnalogTestSignalSelected.Remove(i);
        }
        private int isAnalogTestSignalAlreadySelected(classes.AnalogTestSignal analogTestSignal)
        {
            int i = 1;
            while (i <= numberAnalogTestSignalSelected)
            {
                if (object.Equals(analogTestSignal, listAnalogTestSignalSelected[i])) return i;
                i++;
            }
            return -1;
        }
        /// <summary>
        /// Walks the group combo and touches only the analog items. It labels them with
        /// getFunction() and puts circled numbers on the selected ones; debug-group items keep
        /// their look.
        /// </summary>
        private void displaySelectedAnalogTestSignal()
        {
            classes.AnalogTestSignal analogsignal;
            int numeroAnalogSelected;
            char circle1 = '①';
            char symbole;
            foreach (System.Windows.Controls.ComboBoxItem item in cob_signalgroup.Items)
            {
                if (item.Tag.GetType().ToString() == "PN518SupportTool.classes.AnalogTestSignal")
                {
                    analogsignal = (classes.AnalogTestSignal)item.Tag;
                    numeroAnalogSelected = isAnalogTestSignalAlreadySelected(analogsignal);
                    if (numeroAnalogSelected == -1)
                    { // isn't selected => default presentation
                        item.Background = System.Windows.Media.Brushes.White;
                        item.FontWeight = System.Windows.FontWeights.Normal;
                        item.Content = analogsignal.getFunction();
                    }
                    else
                    { // is selected => symbol be placed before the text
                        item.Background = System.Windows.Media.Brushes.Beige;
                        item.FontWeight = System.Windows.FontWeights.Bold;
                        symbole = (char)(circle1 + (ushort)(numeroAnalogSelected - 1));
                        item.Content = symbole.ToString() + " " + analogsignal.getFunction();
                    }
                }
            }
        }
        /// <summary>
        /// Lists the analog signals first, in dark gray, then the debug groups, in black. Each Tag
        /// keeps the object, and cob_signalgroup_SelectionChanged uses the Tag's type to tell the
        /// two kinds apart.
        /// </summary>
        private void fillSignalGroupComboBox()
        {
            List<classes.AnalogTestSignal> listAnalogSignalGroup = supporttool.getAnalogTestSignal();
            List<classes.DebugSignalsGroup> listDebugSignalGroup = supporttool.getDebugSignalGroup();
            System.Windows.Controls.ComboBoxItem item;
            System.Windows.Media.Brush colorAnalogSignal = System.Windows.Media.Brushes.DarkGray;
            System.Windows.Media.Brush colorDebugSignal = System.Windows.Media.Brushes.Black;
            foreach (classes.AnalogTestSignal signalGroup in listAnalogSignalGroup)
            {
                item = new System.Windows.Controls.ComboBoxItem();
                item.Foreground = colorAnalogSignal;
                item.Content = signalGroup.getFunction();
                item.Tag = signalGroup;
                cob_signalgroup.Items.Add(item);
            }
            foreach (classes.DebugSignalsGroup signalGroup in listDebugSignalGroup)
            {
                item = new System.Windows.Controls.ComboBoxItem();
                item.Foreground = colorDebugSignal;
                item.Content = signalGroup.getName();
                item.Tag = signalGroup;
                cob_signalgroup.Items.Add(item);
            }
        }
        private void clearSignalGroupBox()
        {
            cob_signalgroup.Items.Clear();
        }
        /// <summary>
        /// Adds one item per TestSignal that the group enumerates. It does not clear the combo;
        /// cob_signalgroup_SelectionChanged clears it before calling this.
        /// </summary>
        private void fillTestSignalComboBox(classes.DebugSignalsGroup debugGroup)
        {
            System.Windows.Controls.ComboBoxItem item;
            foreach (classes.TestSignal testSignal in debugGroup)
            {
                item = new System.Windows.Controls.ComboBoxItem();
                item.Content = testSignal.getName();
                item.Tag = testSignal;
                cob_testsignal.Items.Add(item);
            }
        }
        private void fillOutputPinComboBox(bool analog, bool digital)
        {
            System.Windows.Controls.ComboBoxItem item;
            List<classes.OutputPin> listOutputPin = supporttool.getOutputPin();
            OutputPinType type;
            foreach (classes.OutputPin outputpin in listOutputPin)
            {
                type = outputpin.getType();
                // A BOTH pin qualifies for either list. The else-if adds a pin at most once, even
                // when both flags are true.
                if ((type == OutputPinType.ANALOG || type == OutputPinType.BOTH) && analog == true)
                {
                    item = new System.Windows.Controls.ComboBoxItem();
                    item.Content = outputpin.getName();
                    item.Tag = outputpin;
                    cob_outputpin.Items.Add(item);
                }
                else if ((type == OutputPinType.DIGITAL || type == OutputPinType.BOTH) && digital == true)
                {
                    item = new System.Windows.Controls.ComboBoxItem();
                    item.Content = outputpin.getName();
                    item.Tag = outputpin;
                    cob_outputpin.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Toggles the test bus and keeps the button text, the tooltip and the Route button in step
        /// with TestBusEnabled. Routing is enabled only while the bus is on.
        /// </summary>
        private void bt_EnableTestSignal_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (TestBusEnabled == false)
            {
                supporttool.EnableTestSignal(true);
                TestBusEnabled = true;
                bt_EnableTestSignal.Content = this.FindResource("bt_DisableTestSignal_n");
                bt_EnableTestSignal.ToolTip = this.FindResource("bt_DisableTestSignal_t");
                bt_routesignal.IsEnabled = true;
            }
            else
            {
                supporttool.EnableTestSignal(false);
                TestBusEnabled = false;
                bt_EnableTestSignal.Content = this.FindResource("bt_EnableTestSignal_n");
                bt_EnableTestSignal.ToolTip = this.FindResource("bt_EnableTestSignal_t");
                bt_routesignal.IsEnabled = false;
            }
        }
        private void bt_loadprotocol_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The worker argument is read as "threshold;timeout", so "5;1000" gives TxpThreshold 5 and
        /// timeout 1000. The threshold is cast to a byte and then to LpcdMode. The other configLPCD
        /// arguments are fixed.
        /// </summary>
        private void doworkLPCD(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string[] args = e.Argument.ToString().Split(';');
            // Cleared first, so a run that throws leaves no earlier result behind.
            statusMessageLPCD = null;
            uint timeout = System.Convert.ToUInt32(args[1]);
            uint TxpThreshold = System.Convert.ToUInt32(args[0]);
            statusMessageLPCD = supporttool.configLPCD((BraviNor.Hal.Pn5180.LpcdMode)(byte)TxpThreshold, default(BraviNor.Hal.Pn5180.LpcdOption), 0, 0, 100, timeout);
        }
        /// <summary>
        /// Runs on the UI thread after doworkLPCD. It stops the progress bar, shows any status, and
        /// turns the result into the message in the status bar.
        /// </summary>
        private void _bw_RunWorkerCompletedLPCD(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            stopProgressBar();
            if (statusMessageLPCD != null)
            {
                displayStatus(statusMessageLPCD, true);
            }
            clearStatusBar();
            // No status (the run threw) or an error status from LPCD is reported as no card, and
            // any other status as a card detected.
            if (statusMessageLPCD == null || statusMessageLPCD.getType() == LogEventType.COMMAND_STATUS_ERROR)
                displayStatusBar("CARD NOT DETECTED ... ");
            else
                displayStatusBar("CARD DETECTED ... ");
            // bt_performlpcd is enabled again once a run finishes, whatever its result.
            bt_performlpcd.IsEnabled = true;
        }

    }
}
