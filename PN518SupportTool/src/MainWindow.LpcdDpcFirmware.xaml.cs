// To work with DataGrid
#region DataGrid
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO.Ports;
using System.Data;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;
using Microsoft.Win32;
using PN518SupportTool.classes;
using BraviNor;
using System.Threading;
#endregion

namespace PN518SupportTool
{
    public partial class MainWindow : Window, IDisplay
    {
        #region All LPCD Functions

        /// <summary>
        /// Starts LPCD detection on the _bwLPCD worker with the argument "1;&lt;wake-up time
        /// text&gt;". The first field is the constant 1 and the second is the box text as typed.
        /// </summary>
        private void bt_performlpcd_Click(object sender, RoutedEventArgs e)
        {
            uint Time = 0;
            // Time only receives the parsed value and is not used afterwards. Text that fails to
            // parse, such as "abc", still reaches the worker unchanged because only an empty box
            // is rejected.
            uint.TryParse(tb_lpcddetect_time.Text, out Time);
            string parameter = "";
            // Only an empty box is refused here. A value of "0" or any non-numeric text passes
            // this check.
            if (tb_lpcddetect_time.Text == "")
            {
                MessageBox.Show("Action impossible to perform due to a wrong "
                   + "WakeUp Time: must be at least 1 ms"
                   , "Missing parameters"
                                , MessageBoxButton.OK
                                , MessageBoxImage.Exclamation);
            }
            else
            {
                // Clears the end-user LPCD flag before the worker starts. bt_stoplpcd_Click sets
                // the same flag back to true.
                supporttool.setEnduserLPCD(false);
				parameter = (1).ToString()+";"+ tb_lpcddetect_time.Text.ToString();
				clearStatusBar();
				startProgressBar("LPCD Activated ...");
				displayStatusBar( "Waiting For card ... ");
				_bwLPCD.RunWorkerAsync(parameter);
            }
            // This runs on both branches, so the start button stays disabled even after the
            // empty-time message. bt_stoplpcd_Click is what re-enables it.
            bt_performlpcd.IsEnabled = false;
        }
       
        /// <summary>
        /// Re-enables the start button, sets the end-user LPCD flag and resets the device, which
        /// together undo the state left by bt_performlpcd_Click.
        /// </summary>
        private void bt_stoplpcd_Click(object sender, RoutedEventArgs e)
        {
            bt_performlpcd.IsEnabled = true;
            supporttool.setEnduserLPCD(true);
            supporttool.RESET_DUT();
        }

        /// <summary>
        /// Reads the threshold, reference value and three timing bytes as hex, checks their ranges,
        /// writes them with LPCD_Ref_threshold_config, then reads the configuration back with
        /// GetLPCD_Config so the log shows what the device now holds.
        /// </summary>
        private void bt_lpcd_thres_Ref_val_update_Click(object sender, RoutedEventArgs e)
        {
            byte Attrval;
            int Refval;
            byte fieldOffTime, toggleBeforeFieldOnTime, toggleAfterFieldOffTime;
            ComboBoxItem selecteditem = (ComboBoxItem)cob_UseLPCD_RefEEPROM.SelectedItem;
            // The cast unboxes Tag, so each combo item's Tag must hold a boxed byte. If nothing is
            // selected, selecteditem is null and this line throws.
            byte ucUse_EEPROM_LPCD_Attributes = (byte)selecteditem.Tag;
            // Each box is expected to start with a two-character prefix such as "0x", which
            // Substring(2) drops. Text shorter than two characters reads as empty. An unparsable
            // value leaves 0, and 0 fails the range check below.
            byte.TryParse(StripPrefix(tb_lpcdThreshold_val.Text.ToString()), System.Globalization.NumberStyles.HexNumber, null, out Attrval);
            byte.TryParse(StripPrefix(tb_lpcdfieldOnTime.Text.ToString()), System.Globalization.NumberStyles.HexNumber, null, out fieldOffTime);
            byte.TryParse(StripPrefix(tb_lpcdToggleBeforeFieldOnTime.Text.ToString()), System.Globalization.NumberStyles.HexNumber, null, out toggleBeforeFieldOnTime);
            byte.TryParse(StripPrefix(tb_lpcdToggleAfterFieldOffTime.Text.ToString()), System.Globalization.NumberStyles.HexNumber, null, out toggleAfterFieldOffTime);
            int.TryParse(StripPrefix(tb_lpcdref_val.Text.ToString()), System.Globalization.NumberStyles.HexNumber, null, out Refval);
            byte[] AddrVal;
            // Sets bit 2 of the attribute byte when GPIO control is ticked. For example, a Tag of
            // 0x01 becomes 0x05, and a Tag that already has the bit set is unchanged.
            if (chb_EnablerGPIO_Ctrl.IsChecked == true)
            {
                ucUse_EEPROM_LPCD_Attributes = (byte)(ucUse_EEPROM_LPCD_Attributes | 0x04);
            }
            // Accepted ranges are 1..0xFFFE for the reference value and 1..0xFE for each of the
            // four bytes. For example, "0xFF" parses to 255 and is rejected, and "0x00" or an
            // unparsable box gives 0 and is also rejected.
            if (Refval > 0x00 && Refval < 0xFFFF && Attrval < 0xFF && Attrval > 0x0 && fieldOffTime < 0xFF && fieldOffTime > 0x0 && toggleBeforeFieldOnTime < 0xFF && toggleBeforeFieldOnTime > 0x0 && toggleAfterFieldOffTime < 0xFF && toggleAfterFieldOffTime > 0x0)
            {
                // The reference value goes through PN518GUI_Tools.convertToArrayMSB, and the
                // result is what LPCD_Ref_threshold_config receives.
                AddrVal = PN518GUI_Tools.convertToArrayMSB((uint)Refval);
                displayStatus(supporttool.LPCD_Ref_threshold_config(AddrVal, Attrval, ucUse_EEPROM_LPCD_Attributes, fieldOffTime, toggleBeforeFieldOnTime, toggleAfterFieldOffTime), true);
                // Reading the configuration back right after the write lets both status messages
                // appear together in the log.
                displayStatus(supporttool.GetLPCD_Config(), true);
            }
            else
            {
                MessageBox.Show(" The LPCD Threshold and Reference value is out of range. \n Enter Valid Values");
            }
        }

        /// <summary>
        /// Drops the first two characters whatever they are, so "0x1A" gives "1A", "1A2" gives "2",
        /// and "A" gives "". The empty result then fails to parse in the caller, leaving 0.
        /// </summary>
        private static string StripPrefix(string text)
        {
            return text.Length < 2 ? "" : text.Substring(2);
        }

        /// <summary>
        /// Empties the five LPCD boxes and unticks GPIO control. The reference-EEPROM combo keeps
        /// its selection.
        /// </summary>
        public void clear_LPCDData()
        {
            tb_lpcdref_val.Text = "";
            tb_lpcdfieldOnTime.Text = "";
            tb_lpcdThreshold_val.Text = "";
            tb_lpcdToggleBeforeFieldOnTime.Text = "";
            tb_lpcdToggleAfterFieldOffTime.Text = "";
            chb_EnablerGPIO_Ctrl.IsChecked = false;
        }
        /// <summary>
        /// The reference box is editable only when the selected Tag is 0x00. When the selection is
        /// null, the box keeps its current enabled state.
        /// </summary>
        private void cob_UseLPCD_RefEEPROM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem selecteditem = (ComboBoxItem)cob_UseLPCD_RefEEPROM.SelectedItem;
            if (selecteditem != null)
            {
                if ((byte)selecteditem.Tag == 0x00)
                {
                    tb_lpcdref_val.IsEnabled = true;
                }
                else
                {
                    tb_lpcdref_val.IsEnabled = false;
                }
            }
        }
        #endregion

        #region  DPC_Correlation Code
        /// <summary>
        /// Runs one correlation loading case on the worker thread. Results go back to the UI
        /// through the statusMessageDPC_Correlation field and a Dispatcher call, and e.Result
        /// carries the parameters on to the completion handler.
        /// </summary>
        private void doworkDPC_Correlation(object sender, DoWorkEventArgs e)
        {  // Thread 1: The Background process.
            //   This thread could do multiple background threads,
            //   or break up the work in other ways, but for this example, 
            //   it's all in one method for simplicity's sake.
            string[] data = e.Argument.ToString().Split(new Char[] { ';' });
            // Field order here is itvdd;stepSize;ITVDD_MAX;name;caseNumber. e.Result is rebuilt in
            // this same order, so the completion handler can forward data[0..2] unchanged to the
            // next case.
            ushort itvdd = Convert.ToUInt16(data[0]);
            byte stepSize = Convert.ToByte(data[1]);
            byte ITVDD_MAX = Convert.ToByte(data[2]);
            string LoadingName = data[3] as string;
            byte GenericCaseNbr = Convert.ToByte(data[4]);
            // Clears the stop flag that the Stop path of bt_StartLoading_Click sets, so a stop
            // from a previous case does not end this case at once.
            supporttool.setStopAGCLoading(false);
            List<uint> AGC_itvdd = null;
            // The status is kept in a field because the completion handler reads it on the UI
            // thread. AGC_itvdd receives the measured values as a flat list of pairs.
            statusMessageDPC_Correlation = supporttool.CorrelationTest(itvdd, ITVDD_MAX, stepSize, LoadingName, out AGC_itvdd);
            // AGC_ITVDD_dt
            Dispatcher.Invoke(new Action(() => fillAGC_ITVDD_datatable(AGC_itvdd, LoadingName)));

            // The case number is echoed unchanged; the completion handler is what decrements it.
            e.Result = itvdd.ToString() + ";" + stepSize.ToString() + ";" + ITVDD_MAX.ToString() + ";" + LoadingName.ToString() + ";" + GenericCaseNbr.ToString();

        }
        #region _bw_RunWorkerCompleted
        /// <summary>
        /// Drives the sequence of loading cases. Each completion decrements the case number and,
        /// while it stays above zero and the test is still running, asks for a new name and starts
        /// the worker again. For example, a start count of 3 runs cases 3, 2 and 1 and then
        /// finishes.
        /// </summary>
        private void _bw_RunWorkerCompletedDPC_Correlation(object sender, RunWorkerCompletedEventArgs e)
        {
            // Thread 2: Code to run after the background process is done running.
            byte GenericCaseNbr;
            string calibration_para = "";
            stopProgressBar();
            if (statusMessageDPC_Correlation != null)
            {
                displayStatus(statusMessageDPC_Correlation, true);
            }
            displayState(supporttool.getState());
            String[] data = e.Result.ToString().Split(new Char[] { ';' });
            // The count comes back as it was sent, so subtracting 1 here gives the number of cases
            // still to run.
            GenericCaseNbr = (byte)(Convert.ToByte(data[4]) - 1);
            // Rebinding to the same DefaultView lets the grid pick up the AGC columns added for
            // each case.
            if (dg_AGC_ITVDD.Items.Count > 1)
                dg_AGC_ITVDD.ItemsSource = null;
            dg_AGC_ITVDD.ItemsSource = AGC_ITVDD_dt.DefaultView;
            // CorrelationTestStarted is false only when the user chose Cancel in the stop prompt
            // or cancelled a name box, and in that case no further case is started.
            if (GenericCaseNbr > 0 && CorrelationTestStarted == true)
            {
                // The suggested name is "Default" plus the remaining count mod 5, so 7 remaining
                // gives "Default2". The entered name replaces data[3] through ref.
                if (InputBox_SupportTool.Show("Please enter the Name Loading cases", "Loading case Name", "Default" + ((GenericCaseNbr) % 5), 750, 480, ref data[3]) == System.Windows.Forms.DialogResult.OK)
                {
                    // Itvdd, step size and maximum are forwarded unchanged, and the
                    // already-decremented count takes the place of the old one.
                    calibration_para = data[0].ToString() + ";" + data[1].ToString() + ";" + data[2].ToString() + ";" + data[3].ToString() + ";" + (GenericCaseNbr).ToString();

                    clearStatusBar();
                    startProgressBar("Performing correlation test ...");
                    displayStatusBar("Correlation test Undergoing...");

                    // Each case adds its own pair of columns named after the case name.
                    // DataColumnCollection.Add throws on a name that already exists, so every case
                    // name must be different.
                    AGC_ITVDD_dt.Columns.Add((data[3] as string) + " AGC in Dec", typeof(uint));
                    AGC_ITVDD_dt.Columns.Add((data[3] as string) + " AGC in Hex", typeof(string));

                    _bwDPC_Correlation.RunWorkerAsync(calibration_para);
                }
                else
                {
                    // Cancelling the name ends the whole run, so the EEPROM bytes at 0x59 and 0x81
                    // saved in bTxocpVal and bLUTSize before the test are written back.
                    displayStatus(supporttool.WriteEEPROM(0x59, bTxocpVal), true);
                    displayStatus(supporttool.WriteEEPROM(0x81, bLUTSize), true);
                    MessageBox.Show(" Please Start Loading again as the loading case is cancelled.");
                    CorrelationTestStarted = false;
                    bt_StartLoading.Content = (string)this.FindResource("bt_StartLoading_n");
                    bt_StartLoading.ToolTip = (string)this.FindResource("bt_StartLoading_t");
                    bt_Export_AGC_Val.IsEnabled = true;
                }
            }
            else
            {
                // A false flag here means the user stopped the run. A true flag means the count
                // reached zero.
                if (CorrelationTestStarted == false)
                    MessageBox.Show("Loading Cases Stopped");
                else
                    MessageBox.Show("Loading Cases Completed");
                // Restores the two EEPROM bytes that bt_StartLoading_Click overwrote with 0x01 for
                // the test.
                displayStatus(supporttool.WriteEEPROM(0x59, bTxocpVal), true);
                displayStatus(supporttool.WriteEEPROM(0x81, bLUTSize), true);
                
                CorrelationTestStarted = false;
                bt_StartLoading.Content = (string)this.FindResource("bt_StartLoading_n");
                bt_StartLoading.ToolTip = (string)this.FindResource("bt_StartLoading_t");
                bt_Export_AGC_Val.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Acts as Start or Stop depending on CorrelationTestStarted. Start validates inputs, saves
        /// two EEPROM bytes, writes test values and launches the first case. Stop asks whether to
        /// end only the current case or the whole run.
        /// </summary>
        private void bt_StartLoading_Click(object sender, RoutedEventArgs e)
        {
            int itvdd, stepsize, ITVDD_MAX;
            uint Genericnumber;
            string LoadingNames = string.Empty;
           string calibrationparam = "";
            if (CorrelationTestStarted == false)
            {
                // Boxes that fail to parse leave 0, which the range check treats like any other
                // value.
                int.TryParse(tb_itvdd.Text, out itvdd);
                int.TryParse(tb_stepSize.Text, out stepsize);
                int.TryParse(tb_itvdd_max.Text, out ITVDD_MAX);
                ComboBoxItem selecteditem = (ComboBoxItem)cob_Loadingcases_num.SelectedItem;
                // Tag must hold a boxed uint. Its value is the number of loading cases to run.
                Genericnumber = (uint)selecteditem.Tag;

                // A new table is created on every start, so the results of an earlier run are
                // dropped from the grid at the next rebind.
                AGC_ITVDD_dt = new DataTable();
                supporttool.setStopAGCLoading(false);
                // Accepted values are itvdd 0..250, step size 1..20, and ITVDD_MAX at most 250.
                // The worker converts each one with Convert.ToByte or Convert.ToUInt16, so values
                // outside those types would throw there.
                if (itvdd > 250 || itvdd < 0 || stepsize > 20 || stepsize <= 0 || ITVDD_MAX > 250)
                {
                    MessageBox.Show("Please Enter ITVDD, ITVDD Max and StepSize value correctly.");
                }
                else
                {
                    if (itvdd == 0)
                    {
                        MessageBox.Show("Since the Value is not entered for ITVDD value, it will be taken as Zero by Default");
                    }
                    // Saves the current bytes at 0x59 and 0x81 so that every exit path can write
                    // them back.
                    displayStatus(supporttool.ReadEEPROM(0x59, out bTxocpVal), true);
                    displayStatus(supporttool.ReadEEPROM(0x81, out bLUTSize), true);
                    if(InputBox_SupportTool.Show("Please enter the Name Loading cases", "Loading case Name" , "Default"+((Genericnumber) % 5), 750, 480, ref LoadingNames) == System.Windows.Forms.DialogResult.OK)
                    {

                        // Built as itvdd;stepsize;ITVDD_MAX;..., the order in which the worker
                        // reads them.
                        calibrationparam = itvdd.ToString() + ";" + stepsize.ToString() + ";" + ITVDD_MAX.ToString() + ";" + LoadingNames.ToString() + ";" + Genericnumber;

                        clearStatusBar();
                        startProgressBar("Performing correlation test ...");
                        displayStatusBar("Correlation test Undergoing...");

                        // Both bytes are set to 0x01 for the whole test. They are restored on
                        // cancel, on stop and on completion.
                        displayStatus(supporttool.WriteEEPROM(0x59, 0x01), true);
                        displayStatus(supporttool.WriteEEPROM(0x81, 0x01), true);

                        // Only the first case creates the ITVDD column. Later cases add AGC
                        // columns, and fillAGC_ITVDD_datatable fills those into the existing rows.
                        AGC_ITVDD_dt.Columns.Add("ITVDD", typeof(uint));
                        AGC_ITVDD_dt.Columns.Add((LoadingNames.ToString() + " AGC in Dec"), typeof(uint));
                        AGC_ITVDD_dt.Columns.Add((LoadingNames.ToString() + " AGC in Hex"), typeof(string));
                        _bwDPC_Correlation.RunWorkerAsync(calibrationparam);
                        // This is set after RunWorkerAsync, but RunWorkerCompleted is raised on
                        // the UI thread only after this handler returns, so the completion handler
                        // sees true.
                        CorrelationTestStarted = true;
                        bt_StartLoading.Content = (string)this.FindResource("bt_StopLoading_n");
                        bt_StartLoading.ToolTip =(string)this.FindResource("bt_StopLoading_t");
                    }
                    else
                    {
                        MessageBox.Show(" Please Start Loading again as the loading case is cancelled.");
                        CorrelationTestStarted = false;
                        displayStatus(supporttool.WriteEEPROM(0x59, bTxocpVal), true);
                        displayStatus(supporttool.WriteEEPROM(0x81, bLUTSize), true);
                        bt_StartLoading.Content = (string)this.FindResource("bt_StartLoading_n");
                        bt_StartLoading.ToolTip = (string)this.FindResource("bt_StartLoading_t");
                        bt_Export_AGC_Val.IsEnabled = true;
                    }
                }
            }
            else
            {
                // OK stops only the current case: the flag stays true, so the completion handler
                // moves on to the next case. Cancel clears the flag and restores the EEPROM bytes
                // so the sequence ends.
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to stop current Loading case, If yes then select OK \n else Select Cancel to Stop entire Loading process ", "Stop Loading", System.Windows.Forms.MessageBoxButtons.OKCancel);
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    CorrelationTestStarted = false;
                    displayStatus(supporttool.WriteEEPROM(0x59, bTxocpVal), true);
                    displayStatus(supporttool.WriteEEPROM(0x81, bLUTSize), true);
                    bt_StartLoading.Content = (string)this.FindResource("bt_StartLoading_n");
                    bt_StartLoading.ToolTip = (string)this.FindResource("bt_StartLoading_t");
                    bt_Export_AGC_Val.IsEnabled = true;
                }
                // Both answers set the store and stop flags on supporttool. Only the Cancel answer
                // also changes CorrelationTestStarted, which decides whether another case follows.
                supporttool.setStoreAGCVal(true);
                supporttool.setStopAGCLoading(true);
            }
        }
        /// <summary>
        /// Sets only the store flag. Unlike Stop, it leaves the stop flag untouched.
        /// </summary>
        private void bt_Save_AGC_Val_Click(object sender, RoutedEventArgs e)
        {
            supporttool.setStoreAGCVal(true);
        }

        /// <summary>
        /// Val is a flat list of pairs, ITVDD then AGC; for example, {10,300,12,310} holds two
        /// points. The first case adds one row per pair. Later cases find rows already present and
        /// write Val[2i+1] into row i of their own columns, ignoring the ITVDD values.
        /// </summary>
        public void fillAGC_ITVDD_datatable(List<uint> Val, string loadingname)
        {
            bool dataavailabe = false;
            int k = 0;
            try
            {
                // If Val has fewer pairs than the table has rows, Val[k+1] throws. The empty catch
                // then leaves the remaining rows without a value for this case. Extra pairs beyond
                // the row count are not used.
                foreach (DataRow row1 in AGC_ITVDD_dt.Rows)
                {
                    dataavailabe = true;
                    row1[(loadingname as string) + " AGC in Dec"] = (uint)Val[k + 1];
                    row1[(loadingname as string) + " AGC in Hex"] = "0x" + PN518GUI_Tools.translateDecToHex((uint)Val[k + 1]);
                    k = k + 2;
                }
            }
            catch
            {
            }
            
            // Rows are added only when the table had no rows, which is the first case of a run.
            if(dataavailabe == false)
            {
                // Reading Val[j+1] requires an even count. An odd count throws here, outside the
                // try block.
                for (int j = 0; j < Val.Count(); j = j + 2)
                {
                    AGC_ITVDD_dt.Rows.Add(Val[j], Val[j + 1], "0x" + PN518GUI_Tools.translateDecToHex((uint)Val[j + 1]));
                }// print row  
                dataavailabe = true;
            }
        }
        
        #region bt_Export_AGC_Val_Click
        /// <summary>
        /// Exports the grid by copying all cells with their headers to the clipboard, then writing
        /// the tab-separated text form to the chosen file. Commas become spaces. The file gets an
        /// .xls name but holds plain text.
        /// </summary>
        private void bt_Export_AGC_Val_Click(object sender, RoutedEventArgs e)
        {
            // Stays disabled until a run ends: the stop, cancel and completion paths of the
            // loading cases re-enable it.
            bt_Export_AGC_Val.IsEnabled = false;
            if (dg_AGC_ITVDD.Items.Count != 0)
            {
                //Select all cells on the DataGrid
                dg_AGC_ITVDD.SelectAllCells();
                //Create the clipboard content
                dg_AGC_ITVDD.ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;
                // The copy goes through the system clipboard, which replaces whatever the user had
                // copied before.
                ApplicationCommands.Copy.Execute(null, dg_AGC_ITVDD);
                //Convert to string
                string resultstring = (string)Clipboard.GetData(DataFormats.CommaSeparatedValue);
                // The text format separates cells with tabs, and this string is the one written to
                // the file.
                string resultText = (string)Clipboard.GetData(DataFormats.Text);
                //Unselect cells
                dg_AGC_ITVDD.UnselectAllCells();
                //Create Save file dialog
                SaveFileDialog savefile = new SaveFileDialog();
                //Define some properties
                savefile.InitialDirectory = "C:\\";
                savefile.Filter = "Excel files (*.xls)|*.xls";
                savefile.FilterIndex = 0;
                savefile.RestoreDirectory = true;
                savefile.Title = "Export Excel File To";
                // If the dialog is cancelled, FileName stays "" and nothing is written.
                savefile.ShowDialog();
                if (savefile.FileName != "")
                {
                    // StreamWriter overwrites any existing file at that path.
                    System.IO.StreamWriter Textwriter = new System.IO.StreamWriter(savefile.FileName);
                    Textwriter.WriteLine(resultText.Replace(',', ' '));
                    Textwriter.Close();
                    MessageBox.Show("Exporting Loading Case data to Excel Completed.!!!");
                }
                // The binding is cleared after every export attempt, including a cancelled one, so
                // the data is no longer shown.
                dg_AGC_ITVDD.ItemsSource = null;
            }
            else
            {
                MessageBox.Show("Datagrid empty. Please run the loading cases before Exporting.");
            }
        }
        #endregion
        #endregion
        #region DPC_Calibration_Code
        /// <summary>
        /// Measures one gear. The argument is "gearCount;index;itvddLimit;tx1;...;txN". For
        /// example, "3;0;100;0x10;0x20;0x30" measures the first gear with TX "0x10" and reports its
        /// AGC to row 0 of the grid.
        /// </summary>
        private void doworkDPC_Calibration(object sender, DoWorkEventArgs e)
        {  // Thread 1: The Background process.
            //   This thread could do multiple background threads,
            //   or break up the work in other ways, but for this example, 
            //   it's all in one method for simplicity's sake.
            string[] data = e.Argument.ToString().Split(new Char[] { ';' });
            string[] calibtx = null;
            uint maxloop = Convert.ToUInt16(data[0]);
            uint ui_ITVdd = Convert.ToUInt16(data[2]);
            calibtx = new string[maxloop];
            uint AGC_Value;
            byte loopcount = Convert.ToByte(data[1]);
            // ConstrainedCopy takes the gear TX strings that follow the three header fields. data
            // must hold at least 3 + gearCount entries, or the call throws.
            System.Array.ConstrainedCopy(data, 3, calibtx, 0, (int)maxloop);
            statusMessageDPC_Calibration = supporttool.CalibrationTest(ui_ITVdd, PN518GUI_Tools.translateHexToDec(calibtx[loopcount]), out AGC_Value);
            // Dispatcher.Invoke is needed because the table is bound to the grid. The gear index,
            // not the Gear column value, chooses the row.
            Dispatcher.Invoke(new Action(() => DPC_Calibration_AddAGC_Value(loopcount, AGC_Value)));
            // The full argument is rebuilt with the index unchanged, so the completion handler can
            // advance it and pass the TX list on.
            e.Result = data[0] + ";" + loopcount.ToString() + ";" + data[2];
            for (int i = 0; i < maxloop; i++)
                e.Result += ";" + data[3 + i];

        }
        #region _bw_RunWorkerCompleted
        /// <summary>
        /// Steps through the gears one worker run at a time. For 3 gears, the index goes 0, 1, 2;
        /// after 2 it becomes 3, which is not below 3, so calibration ends. Clearing
        /// DPC_Calibration_Started lets the current gear finish and then stops.
        /// </summary>
        private void _bw_RunWorkerCompletedDPC_Calibration(object sender, RunWorkerCompletedEventArgs e)
        {
            // Thread 2: Code to run after the background process is done running.
            string calibration_para = "";
            stopProgressBar();
            if (statusMessageDPC_Calibration != null)
            {
                displayStatus(statusMessageDPC_Calibration, true);
            }
            uint maxgear;
            uint ui_ITVdd;
            byte loopcount;
            String[] data = e.Result.ToString().Split(new Char[] { ';' });
            maxgear = Convert.ToUInt16(data[0]);
            ui_ITVdd = Convert.ToUInt16(data[2]);
            loopcount = Convert.ToByte(data[1]);
            // Incremented here, so the next run measures the next row.
            loopcount++;
            if ((loopcount < maxgear) && (DPC_Calibration_Started == true))
            {

                calibration_para = maxgear.ToString() + ";" + loopcount.ToString() + ";" + ui_ITVdd.ToString();
                for (int i = 0; i < maxgear; i++)
                    calibration_para = calibration_para + ";" + data[3 + i];

                clearStatusBar();
                startProgressBar("Performing DPC Calibration ...");
                displayStatusBar("DPC Calibration Under Progress...");
                _bwDPC_Calibration.RunWorkerAsync(calibration_para);
            }
            else
            {
                // The end path runs for both a finished and a stopped calibration. It unlocks the
                // grid, restores the Start caption and clears the store flag.
                displayState(supporttool.getState());
                clearStatusBar();
                displayStatusBar("DPC Calibration Completed..");
                DPC_Calibration_Started = false;
                dg_DPC_Cal.IsReadOnly = false;
                bt_StartCalibration.Content = (string)this.FindResource("bt_StartCalibration_n");
                bt_StartCalibration.ToolTip = (string)this.FindResource("bt_StartCalibration_t");
                supporttool.setStoreAGCVal(false);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the gear table for the selected count: a unique, read-only Gear column holding
        /// 1..N and an empty TX column for the user to fill. It reads only the combo, so
        /// bt_WriteGearAGCEEPROM_Click can call it with null arguments to reset the table.
        /// </summary>
        private void cob_Gear_num_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            uint GearCount;
            uint[] geardata = null;
            DPC_Calibration_dt = new DataTable();
            dg_DPC_Cal.IsReadOnly = false;
            DataColumn GearNumber = new DataColumn("Gear", typeof(uint));
            DPC_Calibration_dt.Columns.Add(GearNumber);
            GearNumber.Unique = true;
            GearNumber.ReadOnly = true;
            DataColumn GearTXSetting = new DataColumn("GEAR TX SETTING", typeof(string));
            DPC_Calibration_dt.Columns.Add(GearTXSetting);
            ComboBoxItem selecteditem = (ComboBoxItem)cob_Gear_num.SelectedItem;
            // Tag must hold a boxed uint. For example, a count of 3 gives geardata {1,2,3}.
            GearCount = (uint)selecteditem.Tag;
            geardata = new uint[GearCount];
            while (GearCount != 0)
            {
                geardata[GearCount - 1] = GearCount;
                GearCount--;
            }
            Fill_GearNumbers((uint)selecteditem.Tag, geardata);
            dg_DPC_Cal.ItemsSource = DPC_Calibration_dt.DefaultView;
            // Blocking new rows keeps the row count equal to the gear count, which calibration and
            // the EEPROM write depend on.
            dg_DPC_Cal.CanUserAddRows = false;
        }
        /// <summary>
        /// columndata must hold at least RowCount values. Each row starts with an empty TX setting.
        /// </summary>
        private void Fill_GearNumbers(uint RowCount, uint[] columndata)
        {

            for (int i = 0; i < RowCount; i++)
            {
                DPC_Calibration_dt.Rows.Add(columndata[i], "");
            }// print row  
        }

        /// <summary>
        /// Start validates every TX setting as hex in 1..0xFF and a ushort ITVDD limit, then
        /// launches gear 0. Stop only clears the flag that the completion handler checks.
        /// </summary>
        private void bt_StartCalibration_Click(object sender, RoutedEventArgs e)
        {
            uint loopval = (uint)DPC_Calibration_dt.Rows.Count;
            uint loopcount = 0;
            string calibration_para = "";
            if (DPC_Calibration_Started == false)
            {
                // The two AGC columns are only ever added together in
                // DPC_Calibration_AddAGC_Value, so removing both is consistent.
                // DPC_Calibration_AddAGC_Value re-adds them for gear 0 of the new run.
                if (DPC_Calibration_dt.Columns.Contains("Gear AGC-Hex") || DPC_Calibration_dt.Columns.Contains("Gear AGC-Dec"))
                {
                    DPC_Calibration_dt.Columns.Remove("Gear AGC-Hex");
                    DPC_Calibration_dt.Columns.Remove("Gear AGC-Dec");
                }
                // The limit must fit a ushort because the worker converts it with
                // Convert.ToUInt16.
                if (!ushort.TryParse(tb_gearitvddlimit.Text, out _))
                {
                    MessageBox.Show(" Enter correct ITVDD limit value.");
                    return;
                }
                // The header is the gear count, a starting index of 0 and the raw limit text,
                // followed by one field per gear below.
                calibration_para = loopval.ToString() + ";" + 0.ToString() + ";" + tb_gearitvddlimit.Text;
                foreach (DataRow row1 in DPC_Calibration_dt.Rows)
                {

                    // One invalid row aborts the start, and no worker runs. By that point the old
                    // AGC columns have already been removed.
                    int dataval = (int)PN518GUI_Tools.ParseHexString((row1[1].ToString()));

                    if (dataval > 0 && dataval < 256)
                    {
                        // The original text is forwarded rather than the parsed number, and the
                        // worker parses it again.
                        calibration_para = calibration_para + ";" + row1[1].ToString();
                    }
                    else
                    {
                        MessageBox.Show(" Enter correct TX Setting value for Gears.\n Hexadecimal values entered must be in range of 1 to 0xFF ");
                        return;
                    }
                    loopcount++;
                }

                clearStatusBar();
                startProgressBar("Performing DPC Calibration ...");
                displayStatusBar("DPC Calibration Under Progress...");
                _bwDPC_Calibration.RunWorkerAsync(calibration_para);
                // The grid is locked so the TX settings and row order cannot change while gears
                // are being measured.
                dg_DPC_Cal.IsReadOnly = true;
                DPC_Calibration_Started = true;
                bt_ClearGearAGC.IsEnabled = false;
                bt_WriteGearAGCEEPROM.IsEnabled = false;
                bt_SaveGearAGC.IsEnabled = true;
                bt_StartCalibration.Content = (string)this.FindResource("bt_StopCalibration_n");
                bt_StartCalibration.ToolTip = (string)this.FindResource("bt_StopCalibration_t");
            }
            else
            {
                // The gear being measured still completes. Its completion handler then sees false
                // and ends the loop.
                DPC_Calibration_Started = false;
                supporttool.setStoreAGCVal(true);
            }
        }
        /// <summary>
        /// Sets only the store flag on supporttool. The calibration loop and grid are not changed.
        /// </summary>
        private void bt_SaveGearAGC_Click(object sender, RoutedEventArgs e)
        {
            supporttool.setStoreAGCVal(true);
        }
        /// <summary>
        /// Writes one AGC result into row GearNumber. The columns are addressed by position: 0 is
        /// Gear, 1 is TX, 2 is hex AGC and 3 is decimal AGC. Gear index 0 first creates columns 2
        /// and 3, so results must start at index 0.
        /// </summary>
        private void DPC_Calibration_AddAGC_Value(byte GearNumber, uint AGC_Value)
        {
            if (GearNumber == 0)
            {
                DataColumn AGCValue_H = new DataColumn("Gear AGC-Hex", typeof(string));
                DPC_Calibration_dt.Columns.Add(AGCValue_H);
                DataColumn AGCValue_D = new DataColumn("Gear AGC-Dec", typeof(uint));
                DPC_Calibration_dt.Columns.Add(AGCValue_D);
                DPC_Calibration_dt.Rows[GearNumber][2] = "0x" + PN518GUI_Tools.translateDecToHex(AGC_Value);
                DPC_Calibration_dt.Rows[GearNumber][3] = AGC_Value;

            }
            else
            {
                DPC_Calibration_dt.Rows[GearNumber][2] = "0x" + PN518GUI_Tools.translateDecToHex(AGC_Value);
                DPC_Calibration_dt.Rows[GearNumber][3] = AGC_Value;
            }

            // Setting ItemsSource to null forces the grid to refresh.
            dg_DPC_Cal.ItemsSource = null;
            dg_DPC_Cal.ItemsSource = DPC_Calibration_dt.DefaultView;

        }

        /// <summary>
        /// Writes two blocks through Update_DPC_Calibrationdata. The block at 0x28 holds the gear
        /// count followed by each TX byte. The block at 0x06 holds each AGC as two bytes. For
        /// example, 2 gears with TX 0x10 and 0x20 and AGC 300 and 310 give {2,0x10,0x20} and, on a
        /// little-endian machine, {0x2C,0x01,0x36,0x01}.
        /// </summary>
        private void bt_WriteGearAGCEEPROM_Click(object sender, RoutedEventArgs e)
        {
            uint rowcount;
            List<byte> localdata = new List<byte>();
            List<byte[]> localAGCdata = new List<byte[]>();
            byte[] combined;
            byte size_Eeprom = 0x06;
            byte temp_Eeprom = 0x28;
            ushort maxAGCval = 0;
            // More than two columns means the AGC columns exist, which happens once gear 0 has
            // been measured.
            if (DPC_Calibration_dt.Columns.Count <= 2)
            {
                MessageBox.Show("No values to be exported.");
            }
            else
            {
                rowcount = (uint)DPC_Calibration_dt.Rows.Count;
                localdata.Add((byte)rowcount);

                foreach (DataRow row1 in DPC_Calibration_dt.Rows)
                {
                    localdata.Add(Convert.ToByte(row1[1].ToString(), 16));
                    // Unboxing row1[3] throws for a row with no AGC yet, and Convert.ToUInt16
                    // throws above 65535, so every gear needs a measured value. BitConverter
                    // follows the machine's byte order.
                    localAGCdata.Add(BitConverter.GetBytes(Convert.ToUInt16((uint)row1[3])));
                    if (maxAGCval < (uint)row1[3])
                        maxAGCval = Convert.ToUInt16((uint)row1[3]);
                }
                combined = localAGCdata.SelectMany(c => c).ToArray();
                clearStatusBar();
                startProgressBar("Updating GEAR AGC values ...");
                displayStatusBar("Updated GEAR AGC value Under Progress...");
                // The length is cast to byte, so each block is limited to 255 bytes.
                displayStatus(supporttool.Update_DPC_Calibrationdata(temp_Eeprom, (byte)localdata.Count, localdata.ToArray()), true);
                displayStatus(supporttool.Update_DPC_Calibrationdata(size_Eeprom, (byte)(combined).Length, combined), true);

                MessageBox.Show("EEPROM updated with AGC values");
                dg_DPC_Cal.ItemsSource = null;
                // Rebuilding the table clears both the measured AGC values and the entered TX
                // settings.
                cob_Gear_num_SelectionChanged(null, null);
                stopProgressBar();

                displayStatusBar("Updated GEAR AGC values...");
                displayState(supporttool.getState());
            }
        }

        /// <summary>
        /// Zeroes the same two EEPROM areas that bt_WriteGearAGCEEPROM_Click writes: 16 bytes at
        /// 0x28 for the gear count and TX settings, and 30 bytes at 0x06 for the AGC values. Each
        /// area is cleared only if its checkbox is ticked; with neither ticked, only the status bar
        /// changes.
        /// </summary>
        private void bt_ClearGearAGC_Click(object sender, RoutedEventArgs e)
        {
            byte[] clearData_AGC = new byte[16];

            byte[] clearData_AGCCalibrationSetting = new byte[30];
            byte addr_Eeprom = 0x06;
            byte temp_Eeprom = 0x28;
            Array.Clear(clearData_AGC, 0, 16);
            Array.Clear(clearData_AGCCalibrationSetting, 0, 30);

            clearStatusBar();
            startProgressBar("Clearing GEAR AGC values ...");
            displayStatusBar("Clearing GEAR AGC value Under Progress...");
            if (chb_clearGearVal.IsChecked == true)
            {
                displayStatus(supporttool.Update_DPC_Calibrationdata(temp_Eeprom, (byte)clearData_AGC.Length, clearData_AGC), true);
            }
            if (chb_clearAGCThreshVal.IsChecked == true)
            {
                displayStatus(supporttool.Update_DPC_Calibrationdata(addr_Eeprom, (byte)clearData_AGCCalibrationSetting.Length, clearData_AGCCalibrationSetting), true);
            }
            stopProgressBar();

            displayStatusBar("Cleared GEAR AGC values to ZERO...");
            displayState(supporttool.getState());
        }

        #endregion
        #region SFWU_code

        /// <summary>
        /// The file path comes from openSFWUFileDialog_FileOk. The worker itself is handed to
        /// supporttool.SFWU, and _bwSFWU_ProgressChanged interprets its progress reports.
        /// </summary>
        private void doworkSFWU(object sender, DoWorkEventArgs e)
        {  // Thread 1: The Background process.
            //   This thread could do multiple background threads,
            //   or break up the work in other ways, but for this example, 
            //   it's all in one method for simplicity's sake.
            string data = e.Argument.ToString();
            statusMessageSFWU = supporttool.SFWU(true, data, "", _bwSFWU);
        }
        #region _bw_RunWorkerCompleted
        private void _bw_RunWorkerCompletedSFWU(object sender, RunWorkerCompletedEventArgs e)
        {
            // Thread 2: Code to run after the background process is done running.
            if (statusMessageSFWU != null)
            {
                displayStatus(statusMessageSFWU, true);
            }
            // The progress window created in openSFWUFileDialog_FileOk is closed before the state
            // is refreshed.
            ProgressBarUpdate.Close_Progressbar();

            displayState(supporttool.getState());
            // After the upgrade, the start button's handler is called directly with null sender
            // and arguments.
            bt_start_Click(null, null);
        }
        /// <summary>
        /// A report tagged "Framecount" opens the progress window sized to its value plus one.
        /// Every other report moves the bar. UserState must not be null, because ToString is called
        /// on it.
        /// </summary>
        private void _bwSFWU_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState.ToString() != "Framecount")
            {
                ProgressBarUpdate.Update_ProgressBar(e.ProgressPercentage);
            }
            else
            {
                ProgressBarUpdate.Show_progressbar(e.ProgressPercentage + 1);
            }
        }
        #endregion
        /// <summary>
        /// The port is closed first. The upgrade only starts once a file is confirmed, through the
        /// FileOk handler.
        /// </summary>
        private void bt_Sfwu_Click(object sender, RoutedEventArgs e)
        {
            StatusMessage closemsg;
            // The port is closed. Only the NxpNfcRdLib is used during the SFWU.
            closemsg = supporttool.closePort();
            displayStatus(closemsg, true);
            displayState(supporttool.getState());
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // The handler is attached to this dialog instance only, so each click wires up its own
            // dialog.
            openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(openSFWUFileDialog_FileOk);
            openFileDialog1.Title = "Select Secure firmware Upgrade File";
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = "SFWU|*.sfwu";
            openFileDialog1.ShowDialog();
        }

        private void openSFWUFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string path = ((OpenFileDialog)sender).FileName;
            // A new progress window is stored in ProgressBarUpdate before the worker starts,
            // because the progress and completion handlers use that field.
            ProgressBarUpdate = new progressbar_show();
            _bwSFWU.RunWorkerAsync(path);
        }


        #endregion

        #region EMVCo_Loopback_Application

        #region _bw_RunWorkerCompleted
        /// <summary>
        /// The argument string selects the action: "LoadImage" loads the application,
        /// "StartApplication" runs it and passes the test ID list, and any other value stops it.
        /// The outcome is returned as a result string for the completion handler.
        /// </summary>
        private void doworkEMVCoLoopbackApp(object sender, DoWorkEventArgs e)
        {  // Thread 1: The Background process.
            //   This thread could do multiple background threads,
            //   or break up the work in other ways, but for this example, 
            //   it's all in one method for simplicity's sake.

            if (e.Argument.ToString() == "LoadImage")
            {
                statusMessageEMVCoLoopbackApp = supporttool.LoadEMVCo_Application();
                e.Result = "LoadImage";
            }
            else if(e.Argument.ToString() == "StartApplication")
            {
                string[] localarr = { "11" };
                // Defaults to failure so that a failure in either RunApplication or
                // PassTestID_Application leaves this result. Only success in both changes it.
                e.Result = "Application_Start_FAILED";
                statusMessageEMVCoLoopbackApp = supporttool.RunApplication();
                if (((statusMessageEMVCoLoopbackApp as StatusMessage).getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    // PassTestID_Application is called only after RunApplication succeeds, and its
                    // status replaces the earlier one in the field.
                    statusMessageEMVCoLoopbackApp = supporttool.PassTestID_Application(localarr);
                    if (((statusMessageEMVCoLoopbackApp as StatusMessage).getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                    {
                        e.Result = "Application_Start_SUCCESS";
                    }
                }
            }
            else
            {
                statusMessageEMVCoLoopbackApp = supporttool.StopApplciation();
                if (((statusMessageEMVCoLoopbackApp as StatusMessage).getType()).Equals(LogEventType.COMMAND_STATUS_SUCCESS))
                {
                    e.Result = "Application_Stop_SUCCESS";
                }
                else
                {
                    e.Result = "Application_Stop_FAILED";
                }
            }
        }
        #region _bw_RunWorkerCompleted
        /// <summary>
        /// Updates the buttons according to the result string. A failed load or a failed start
        /// launches _bw_DetectBoard again. A successful start switches the button caption to Stop.
        /// </summary>
        private void _bw_RunWorkerCompletedEMVCoLoopbackApp(object sender, RunWorkerCompletedEventArgs e)
        {
            // Thread 2: Code to run after the background process is done running.
            if (e.Result.ToString() == "LoadImage")
            {
                stopProgressBar();
                clearStatusBar();
                displayStatusBar("Loading EMVCo Loopback Application Completed ");
                // Only an error status re-enables loading. Any other status enables the Start
                // button.
                if (((statusMessageEMVCoLoopbackApp as StatusMessage).getType()).Equals(LogEventType.COMMAND_STATUS_ERROR))
                {
                    bt_EMVCoLoadBinary.IsEnabled = true;
                    _bw_DetectBoard.RunWorkerAsync();
                }
                else
                {
                    bt_EMVCoStart.IsEnabled = true;
                    bt_EMVCoStart.Content = (string)this.FindResource("bt_EMVCoStart_n");
                }
            }
            else if (e.Result.ToString() == "Application_Start_SUCCESS")
            {
                
                displayStatus(statusMessageEMVCoLoopbackApp, true);
                displayStatusBar("SUCCESS: Starting EMVCo Loopback Application...");
                bt_EMVCoStart.IsEnabled = true;
                bt_EMVCoStart.Content = (string)this.FindResource("bt_EMVCoStop_n");
            }
            else if (e.Result.ToString() == "Application_Start_FAILED")
            {
                stopProgressBar();
                clearStatusBar();
                Appstarted = false;
                displayStatus(statusMessageEMVCoLoopbackApp, true);
                displayStatusBar("FAILED: Starting EMVCo Loopback Application...");
                bt_EMVCoStart.Content = (string)this.FindResource("bt_EMVCoStart_n");
                _bw_DetectBoard.RunWorkerAsync();
                
            }
            else
            {
                stopProgressBar();
                clearStatusBar();
                Appstarted = false;
                displayStatus(statusMessageEMVCoLoopbackApp, true);
                displayStatusBar("SUCCESS: Stopped EMVCo Loopback Application...");
                bt_EMVCoStart.Content = (string)this.FindResource("bt_EMVCoStart_n");
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Closes the port and starts the worker with "LoadImage". The main start button's caption
        /// and tooltip are reset to their Start resources.
        /// </summary>
        private void bt_EMVCoLoadBinary_Click(object sender, RoutedEventArgs e)
        {
            StatusMessage closemsg;
            string temp = "LoadImage";
            // The port is closed. Only the NxpNfcRdLib is used during the SFWU.
            closemsg = supporttool.closePort();
            displayStatus(closemsg, true);
            displayState(supporttool.getState());
            clearStatusBar();
            startProgressBar("EMVCo Loopback Application Loading ...");
            displayStatusBar("Loading EMVCo Loopback Application...");
            _bwEMVCoLoopbackApp.RunWorkerAsync(temp);
            bt_start.Content = (string)this.FindResource("bt_start_n");
            bt_start.ToolTip = (string)this.FindResource("bt_start_t");
        }

        #endregion


    }
}
