using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;

using PN518SupportTool;
using PN518SupportTool.classes;
using SupportToolControlLibrary;

namespace PN518SupportTool
{
    public partial class MainWindow : Window, IDisplay
    {
        private classes.PN518SupportTool supporttool;
        private classes.InputBox InputBox_SupportTool;

        private System.Collections.Generic.Dictionary<System.Windows.Controls.Button, bool[]> listUICommands;

        /// <summary>
        /// These workers are static, so every MainWindow instance shares them. Each constructor
        /// replaces them with new workers wired to its own handlers.
        /// </summary>
        static BackgroundWorker _bw_DetectBoard = null;
        static BackgroundWorker _bwCardB = null;
        StatusMessage statusMessageCardB = new StatusMessage();
        StatusMessage statusMessageCardA = new StatusMessage();
        static BackgroundWorker _bwCardA = null;
        StatusMessage statusMessageCard15693 = new StatusMessage();
        static BackgroundWorker _bwCard15693 = null;

        private Dictionary<int, TextBoxBinHex> listTextBoxBit;
        private Dictionary<int, Grid> listGridBit;
        private Dictionary<int, CheckBox> listCheckBoxBit;
        StatusMessage statusMessageDump = new StatusMessage();
        StatusMessage statusMessageLoad = new StatusMessage();
        static BackgroundWorker _bwDump = null;
        static BackgroundWorker _bwLoad = null;

        static BackgroundWorker _bwLPCD = null;
        StatusMessage statusMessageLPCD = new StatusMessage();

        private DataTable AGC_ITVDD_dt;
        private byte bTxocpVal;
        byte bLUTSize;
        static BackgroundWorker _bwDPC_Correlation = null;
        StatusMessage statusMessageDPC_Correlation = new StatusMessage();

        private DataTable DPC_Calibration_dt;
        static BackgroundWorker _bwDPC_Calibration = null;
        StatusMessage statusMessageDPC_Calibration = new StatusMessage();


        StatusMessage statusMessageSFWU = new StatusMessage();
        public progressbar_show ProgressBarUpdate;
        static BackgroundWorker _bwSFWU = null;
        StatusMessage statusMessageEMVCoLoopbackApp = new StatusMessage();
        static BackgroundWorker _bwEMVCoLoopbackApp = null;
        // Out of the build: an older copy of the constructor, MainWindow_Closing and their worker
        // set, which name members nothing holds; the window is built from MainWindow.StartAndCards.xaml.cs.
#if OLDER_COPY
        #region constructor

        void DPC_Cal_DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based hexadecimal. The row at index 9 shows "0A" and index 15
            // shows "10". X2 pads to at least two digits but never truncates, so index 255 shows
            // "100".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString("X2");
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            // InitializeComponent creates the named XAML controls, so it must come before
            // everything below that reads them.
            InitializeComponent();

            supporttool = new classes.PN518SupportTool();
            InputBox_SupportTool = new classes.InputBox();
            // progressbar_show receives supporttool, so supporttool has to exist first.
            ProgressBarUpdate = new progressbar_show(supporttool, this);

            buildUICommands();

            // Notify is attached to all three debug levels, the base debug event and
            // mDisplayOutput before anything else runs. Output produced by the calls below
            // therefore reaches the window.
            supporttool.mDebugHelpers.DebugDisplay += Notify;
            supporttool.mDebugHelpers.DebugDisplay_L1 += Notify;
            supporttool.mDebugHelpers.DebugDisplay_L2 += Notify;
            supporttool.mDebugHelpers.DebugDisplay_L3 += Notify;
            supporttool.mDisplayOutput += Notify;
            supporttool.EraseDisplayOutput();
            supporttool.CB_StartCardDetection = true;
            supporttool.CA_StartCardDetection = true;
            supporttool.rb_stopContinuousreq = true;

            supporttool.mDebugHelpers.isMonitorON = true;

            supporttool.mDebugHelpers.isDebugMsgElapsedTimeON = true;

            supporttool.mDebugHelpers.isDebugMsgLevel1ON = true;
            supporttool.mDebugHelpers.isDebugMsgLevel2ON = true;
            supporttool.mDebugHelpers.isDebugMsgLevel3ON = true;
            supporttool.mDebugHelpers.isDebugLogMsgON = true;

            Initcontrols();
            Closing += MainWindow_Closing;

            _bw_DetectBoard = new BackgroundWorker();
            _bw_DetectBoard.WorkerReportsProgress = true;
            _bw_DetectBoard.WorkerSupportsCancellation = true;
            _bw_DetectBoard.DoWork += new DoWorkEventHandler(bw_DetectBoard);
            _bw_DetectBoard.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_DetectBoard);
            _bw_DetectBoard.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_DetectBoard);

            _bwCardA = new BackgroundWorker();
            _bwCardA.WorkerReportsProgress = true;
            _bwCardA.WorkerSupportsCancellation = true;
            _bwCardA.DoWork += new DoWorkEventHandler(bw_CardA);
            _bwCardA.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_CardA);
            _bwCardA.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_CardA);

            _bwCardB = new BackgroundWorker();
            _bwCardB.WorkerReportsProgress = true;
            _bwCardB.WorkerSupportsCancellation = true;
            _bwCardB.DoWork += new DoWorkEventHandler(bw_CardB);
            _bwCardB.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_CardB);
            _bwCardB.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_CardB);


            _bwCard15693 = new BackgroundWorker();
            _bwCard15693.WorkerReportsProgress = true;
            _bwCard15693.WorkerSupportsCancellation = true;
            _bwCard15693.DoWork += new DoWorkEventHandler(bw_Card15693);
            _bwCard15693.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_Card15693);
            _bwCard15693.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_Card15693);

            _bwLPCD = new BackgroundWorker();
            _bwLPCD.WorkerReportsProgress = true;
            _bwLPCD.WorkerSupportsCancellation = true;
            _bwLPCD.DoWork += new DoWorkEventHandler(bw_LPCD);
            _bwLPCD.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_LPCD);
            _bwLPCD.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_LPCD);

            _bwDPC_Correlation = new BackgroundWorker();
            _bwDPC_Correlation.WorkerReportsProgress = true;
            _bwDPC_Correlation.WorkerSupportsCancellation = true;
            _bwDPC_Correlation.DoWork += new DoWorkEventHandler(bw_DPC_Correlation);
            _bwDPC_Correlation.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_DPC_Correlation);
            _bwDPC_Correlation.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_DPC_Correlation);

            _bwDPC_Calibration = new BackgroundWorker();
            _bwDPC_Calibration.WorkerReportsProgress = true;
            _bwDPC_Calibration.WorkerSupportsCancellation = true;
            _bwDPC_Calibration.DoWork += new DoWorkEventHandler(bw_DPC_Calibration);
            _bwDPC_Calibration.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_DPC_Calibration);
            _bwDPC_Calibration.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_DPC_Calibration);


            //SFWU background worker
            _bwSFWU = new BackgroundWorker();
            _bwSFWU.WorkerReportsProgress = true;
            _bwSFWU.WorkerSupportsCancellation = true;
            _bwSFWU.DoWork += new DoWorkEventHandler(bw_SFWU);
            _bwSFWU.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_SFWU);
            _bwSFWU.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_SFWU);




            _bwEMVCoLoopbackApp = new BackgroundWorker();
            _bwEMVCoLoopbackApp.WorkerReportsProgress = true;
            _bwEMVCoLoopbackApp.WorkerSupportsCancellation = true;
            _bwEMVCoLoopbackApp.DoWork += new DoWorkEventHandler(bw_EMVCoLoopbackApp);
            _bwEMVCoLoopbackApp.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_EMVCoLoopbackApp);
            _bwEMVCoLoopbackApp.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_EMVCoLoopbackApp);


            _bwDump = new BackgroundWorker();
            _bwDump.WorkerReportsProgress = true;
            _bwDump.WorkerSupportsCancellation = true;
            _bwDump.DoWork += new DoWorkEventHandler(bw_DumpEeprom);
            _bwDump.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_DumpEeprom);
            _bwDump.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_DumpEeprom);

            _bwLoad = new BackgroundWorker();
            _bwLoad.WorkerReportsProgress = true;
            _bwLoad.WorkerSupportsCancellation = true;
            _bwLoad.DoWork += new DoWorkEventHandler(bw_LoadEeprom);
            _bwLoad.ProgressChanged += new ProgressChangedEventHandler(PorgressChanged_LoadEeprom);
            _bwLoad.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_LoadEeprom);
            // ChangeTab runs last, after every worker has been created and wired to its handlers.
            this.ChangeTab();
        }

        /// <summary>
        /// supporttool is reset and then set to null. The completion handlers dereference it, so no
        /// worker may complete after the window has closed.
        /// </summary>
        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            logger_monitor.Dispose();
            supporttool.Reset();
            supporttool = null;
        }

        #endregion

        #region bw_DetectBoard
        private void bw_DetectBoard(object sender, DoWorkEventArgs e)
        {
            Debug.WriteLine("Detect Board on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            // DoWork runs on a thread-pool thread, so any control touched by the called method
            // must be reached through the Dispatcher. The worker and its DoWorkEventArgs are
            // passed on. Setting e.Cancel or e.Result there is what the completion handler later
            // sees as Cancelled and Result.
            Detect_Board(sender, e);
        }
        private void PorgressChanged_DetectBoard(object sender, ProgressChangedEventArgs e)
        {

        }
        private void RunWorkerCompleted_DetectBoard(object sender, RunWorkerCompletedEventArgs e)
        {
            supporttool.NotifyInformation(Status.Information, "Processing completed!");
        }
        #endregion

        #region STR_bwCardB
        private void bw_CardB(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("Card Detection in Thread on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            CardDetectionB(sender, e);
        }

        private void PorgressChanged_CardB(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises ProgressChanged on the thread that started it, normally the
            // UI thread. If the handler is entered on any other thread, it calls itself again
            // synchronously through the Dispatcher and returns. Code added below this check
            // therefore always runs on the UI thread.
            if (this.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new ThreadStart(delegate { PorgressChanged_CardB(sender, e); }));
                return;
            }
        }

        private void RunWorkerCompleted_CardB(object sender, RunWorkerCompletedEventArgs e)
        {
            // For every outcome, only activation is offered again, while send and deselect are
            // switched off.
            listUICommands[bt_activateb].SetArray(true);
            listUICommands[bt_senddatab].SetArray(false);
            listUICommands[bt_deselectb].SetArray(false);

            setUICommandStatus_b(true);

            // Error is tested before Cancelled, so an exception from DoWork is reported as an
            // error even when cancellation was also requested.
            if (e.Error != null)
            {
                // Red marks an error and yellow marks a cancellation. The same colours are used by
                // every completion handler in this class.
                Panel_StatusBar.Background = Brushes.Red;
                tb_status.Text = "Error: " + e.Error.Message;
            }
            else if (e.Cancelled)
            {
                Panel_StatusBar.Background = Brushes.Yellow;
                tb_status.Text = "TypeB Detection cancelled!";
            }
            else
            {
                supporttool.NotifyInformation(Status.Information, "Processing completed!");
            }
        }
        #endregion

        #region Detection 15693
        private void bw_Card15693(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("Card Detection in Thread on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            CardDetection15693(sender, e);
        }
        private void PorgressChanged_Card15693(object sender, ProgressChangedEventArgs e)
        { }
        private void RunWorkerCompleted_Card15693(object sender, RunWorkerCompletedEventArgs e)
        { }
        #endregion
        #region bwCardA
        private void bw_CardA(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("Card Detection in Thread on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            CardDetectionA(sender, e);
        }

        private void PorgressChanged_CardA(object sender, ProgressChangedEventArgs e)
        {
            // Same Dispatcher re-entry as PorgressChanged_CardB.
            if (this.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new ThreadStart(delegate { PorgressChanged_CardA(sender, e); }));
                return;
            }
        }

        private void RunWorkerCompleted_CardA(object sender, RunWorkerCompletedEventArgs e)
        {
            // The display output is cleared for every outcome, before the status line is written.
            SetUICommandStatus_a(true);

            supporttool.EraseDisplayOutput();

            if (e.Error != null)
            {
                Panel_StatusBar.Background = Brushes.Red;
                tb_status.Text = "Error: " + e.Error.Message;
            }
            else if (e.Cancelled)
            {
                Panel_StatusBar.Background = Brushes.Yellow;
                tb_status.Text = "TypeA Detection cancelled!";
            }
            else
            {
                supporttool.NotifyInformation(Status.Information, "Processing completed!");
            }
        }
        #endregion

        #region LPCD
        private void bw_LPCD(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("LP Card Detection in Thread on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            LPCD_PerformLPCD(sender, e);
        }

        private void PorgressChanged_LPCD(object sender, ProgressChangedEventArgs e)
        {
            // Same Dispatcher re-entry as PorgressChanged_CardB.
            if (this.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new ThreadStart(delegate { PorgressChanged_LPCD(sender, e); }));
                return;
            }
        }

        private void RunWorkerCompleted_LPCD(object sender, RunWorkerCompletedEventArgs e)
        {
            bt_lpcd_thres_Ref_val_update.Content = "Read";
            tb_lpcdThreshold_val.IsEnabled = false;
            tb_lpcdref_val.IsEnabled = false;
            bt_performlpcd.IsEnabled = true;
            bt_stoplpcd.IsEnabled = false;
            if (gDevice == ChipType.CLRC663)
            {
                // This must stay after the unconditional enable above. For a CLRC663 whose
                // reference compensation state is false, it turns the start button back off and
                // points the user to LPCD calibration.
                if (supporttool.pLPCD.getARefCompensationSate() == false)
                {
                    bt_performlpcd.IsEnabled = false;
                    tb_status.Text = "Validate false; Perform LPCD Calibration";
                }
            }
            cob_UseLPCD_RefEEPROM.IsEnabled = true;
            ShowLPCDStatus(WhichButton.DISABLE);

            if (e.Error != null)
            {
                Panel_StatusBar.Background = Brushes.Red;
                tb_status.Text = "Error: " + e.Error.Message;
            }
            else if (e.Cancelled)
            {
                Panel_StatusBar.Background = Brushes.Yellow;
                tb_status.Text = "Card Detection cancelled!";
            }
            else
            {
                supporttool.NotifyInformation(Status.Information, "Processing completed!");
            }
            chb_EnablerGPIO_Ctrl.IsEnabled = true;
        }
        #endregion
        #region DPC Correlation
        private void bw_DPC_Correlation(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("DPC_Correlation on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            DPC_Correlation_Test(sender, e);
        }

        private void PorgressChanged_DPC_Correlation(object sender, ProgressChangedEventArgs e)
        {
            // Same Dispatcher re-entry as PorgressChanged_CardB.
            if (this.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new ThreadStart(delegate { PorgressChanged_DPC_Correlation(sender, e); }));
                return;
            }
        }

        private void RunWorkerCompleted_DPC_Correlation(object sender, RunWorkerCompletedEventArgs e)
        {
            // These inputs are re-enabled before the outcome is examined, so they come back after
            // an error or a cancellation as well.
            tb_itvdd.IsEnabled = true;
            tb_itvdd_max.IsEnabled = true;
            tb_stepSize.IsEnabled = true;
            cob_Loadingcases_num.IsEnabled = true;
            bt_StartLoading.IsEnabled = true;
            bt_Export_AGC_Val.IsEnabled = true;
            dg_AGC_ITVDD.IsReadOnly = false;


            // The bar is forced to 100 only on a run that finished without error or cancellation
            // and with bISO18Cycle set.
            if (((e.Error == null) && (e.Cancelled == false)) && (supporttool.bISO18Cycle == true))
            {
                ProgressBarUpdate.progressbar.Value = 100;
                ProgressBarUpdate.tb_progressbar.Text = "";
                ProgressBarUpdate.tb_completed.Text = "Completed";
            }

            // The enabled state of bt_Save_AGC_Val decides whether the LUT is checked. While it is
            // disabled, no LUT status is read and no message box appears.
            if (bt_Save_AGC_Val.IsEnabled == true)
            {
                DPC_CalibrationSettings objDPC_Calibration = new DPC_CalibrationSettings();
                // CheckLUTStatus fills objDPC_Calibration through ref. deviceModeLUTStatus and
                // stMinLUT are read from it afterwards.
                supporttool.pDPC.CheckLUTStatus(bLUTSize, ref objDPC_Calibration);
                chb_clearAGCThreshVal.IsChecked = false;
                chb_clearAGCThreshVal.IsEnabled = true;
                switch (objDPC_Calibration.deviceModeLUTStatus)
                {
                    case LUTStatus.LUTNOTFULL_CALIBRATIONREQD:
                        tabitem_DPCCalibration.IsEnabled = false;
                        MessageBox.Show("The device requires Calibration of settings for Low Power Card Detection.\n\n" +
                                        "After preparing your setup to LPCD functionality, please perform the steps mentioned in the “Calibration” tab.\n" +
                                        "Post the completion of Calibration tab settings only, when Lower Power Card Detection (Auto PPC mode) is selected.",
                                        "Normal Loading",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                        break;
                    case LUTStatus.LUTNOTFULL_NOCALIBREQD:
                        MessageBox.Show("The device has paramters for Low Power Card Detection (Auto PPC mode), however the LUT size is lesser than expected.\n" +
                                 "Recommended Min.LUT Size = " + objDPC_Calibration.stMinLUT.ToString("X2") + "\n" +
                                 "Note: Tx PPC mode selection affects Maximum Current consumption parameter in LPCD test.\n",
                                "DPC Correlation Test",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
                        break;
                    case LUTStatus.LUTFULL_CALIBRATIONDONE:
                        tabitem_DPCCalibration.IsEnabled = false;
                        MessageBox.Show("Note: Tx PPC mode selection affects Maximum Current consumption parameter in LPCD test.\n",
                                    "DPC Correlation Test",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Information);
                        break;
                    // Any LUT status not listed above lands here and is reported as good for LPCD.
                    default:
                        tabitem_DPCCalibration.IsEnabled = false;
                        MessageBox.Show("The device is good for Low Power Card Detection (Auto PPC mode).\n" +
                                        "Note: Tx PPC mode selection affects Maximum Current consumption parameter in LPCD test.\n",
                                    "DPC Correlation Test",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Information);
                        break;
                }
            }

            if (e.Error != null)
            {
                Panel_StatusBar.Background = Brushes.Red;
                tb_status.Text = "Error: " + e.Error.Message;
            }
            else if (e.Cancelled)
            {
                Panel_StatusBar.Background = Brushes.Yellow;
                tb_status.Text = "DPC_Correlation_Test cancelled!";
            }
            else
            {
                supporttool.NotifyInformation(Status.Information, "Processing completed!");
                ProgressBarUpdate.progressbar.Value = 0;
                ProgressBarUpdate.tb_completed.Text = "";
                // Convert.ToInt32 throws FormatException for text that is not a decimal integer,
                // an empty box included. It throws OverflowException outside the Int32 range.
                // These boxes were re-enabled at the top of this handler, and they must hold valid
                // numbers here or the exception leaves the completion handler.
                ADD_Value_DataTable(
                    AGC_ITVDD_dt,
                    Convert.ToInt32(tb_itvdd.Text),
                    Convert.ToInt32(tb_itvdd_max.Text),
                    Convert.ToInt32(tb_stepSize.Text));
            }

            // The LPCD tab is enabled only if the LPCD start button is enabled at this moment. A
            // device whose start button was left off therefore keeps the whole tab closed.
            if (bt_performlpcd.IsEnabled)
                tabitem_LPCD.IsEnabled = true;
            else
                tabitem_LPCD.IsEnabled = false;
        }
        #endregion

        #region DPC Calibration
        private void bw_DPC_Calibration(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("DPC_Calibration on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            DPC_Calibration(sender, e);
        }

        private void PorgressChanged_DPC_Calibration(object sender, ProgressChangedEventArgs e)
        {
            // Same Dispatcher re-entry as PorgressChanged_CardB.
            if (this.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new ThreadStart(delegate { PorgressChanged_DPC_Calibration(sender, e); }));
                return;
            }
        }
        private void RunWorkerCompleted_DPC_Calibration(object sender, RunWorkerCompletedEventArgs e)
        {
            // As with the correlation test, the inputs return for every outcome, including errors
            // and cancellations.
            tb_gearitvddlimit.IsEnabled = true;
            cob_Gear_num.IsEnabled = true;
            bt_StartCalibration.IsEnabled = true;
            dg_DPC_Cal.IsReadOnly = false;

            if (e.Error != null)
            {
                Panel_StatusBar.Background = Brushes.Red;
                tb_status.Text = "Error: " + e.Error.Message;
            }
            else if (e.Cancelled)
            {
                Panel_StatusBar.Background = Brushes.Yellow;
                tb_status.Text = "DPC_Calibration_Test cancelled!";
            }
            else
            {
                supporttool.NotifyInformation(Status.Information, "Processing completed!");
                // The gear combo box starts at gear 2, so index 0 means gear 2 and index 3 means
                // gear 5. The EEPROM write button is enabled only when the calibration ended on
                // exactly the selected gear. With no selection the index is -1, which makes the
                // target gear 1.
                if (supporttool.pDPC.tempgear == (int)(cob_Gear_num.SelectedIndex + 2))
                    bt_WriteGearAGCEEPROM.IsEnabled = true;
            }
        }
        #endregion

        #region STR_bwDump
        private void bw_DumpEeprom(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("DumpEeprom on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            dumpEeprom();
        }
        private void PorgressChanged_DumpEeprom(object sender, ProgressChangedEventArgs e) { }
        void RunWorkerCompleted_DumpEeprom(object sender, RunWorkerCompletedEventArgs e) { }
        #endregion

        #region STR_bwLoad
        private void bw_LoadEeprom(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("DumpEeprom on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            loadEeprom();
        }
        private void PorgressChanged_LoadEeprom(object sender, ProgressChangedEventArgs e) { }
        void RunWorkerCompleted_LoadEeprom(object sender, RunWorkerCompletedEventArgs e) { }
        #endregion
        #region bwSFWU
        private void bw_SFWU(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Debug.WriteLine("SFWU on background thread");
            Debug.WriteLine("Is Thread pool? '" + Thread.CurrentThread.IsThreadPoolThread + "'");

            SFWU_UpdateFW(sender, e);
        }
        private void PorgressChanged_SFWU(object sender, ProgressChangedEventArgs e) { }
        void RunWorkerCompleted_SFWU(object sender, RunWorkerCompletedEventArgs e) { }
        #endregion
        #region bwEMVCoLoopbackApp
        private void bw_EMVCoLoopbackApp(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            EMVCoLoopback_LoadbinaryOrStartApp(sender, e);
        }
        void PorgressChanged_EMVCoLoopbackApp(object sender, ProgressChangedEventArgs e) { }
        void RunWorkerCompleted_EMVCoLoopbackApp(object sender, RunWorkerCompletedEventArgs e) { }
        #endregion
#endif
    }
}
