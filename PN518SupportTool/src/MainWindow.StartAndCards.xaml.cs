/*
 * Builds the support tool's main window and keeps its command buttons in step with the tool's
 * system state. It also drives board connection and the card commands for ISO 14443 type A and B,
 * FeliCa and ISO 15693. The constructor builds the view, fills the lookup tables and combo boxes,
 * creates the logic object and the background workers, and starts a worker that polls for the
 * board; that worker's completion initializes the tool and fills the register and signal lists.
 * Button handlers call the logic object on the UI thread, show each returned status with
 * displayStatus and then call displayState, which enables every listed button from its row of
 * flags for the current state. Endless requests run in background workers that receive their
 * settings as a semicolon-separated string and loop inside the logic object until an end flag is
 * set; their final status comes back through a field that the completion handler reads on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BraviNor;
using BraviNor.Hal;
using System.ComponentModel;
using System.Threading;
using PN518SupportTool.classes;
using SupportToolControlLibrary;

namespace PN518SupportTool
{
    /// <summary>
    /// MainWindow interacts with the GUI elements and links them to the support tool
    /// </summary>
    public partial class MainWindow : Window, IDisplay
    {
        Dictionary<int, TestSignal> listTestSignalSelected = new Dictionary<int, TestSignal>();
        bool TestBusEnabled = false;
        Dictionary<int, OutputPin> listOutputPinSelected = new Dictionary<int, OutputPin>();
        Dictionary<int, AnalogTestSignal> listAnalogTestSignalSelected = new Dictionary<int, AnalogTestSignal>();
        DebugSignalsGroup debugSignalGroupSelected = null;

        bool CorrelationTestStarted = false;
        bool DPC_Calibration_Started = false;
        /// <summary>
        /// Appstarted is cleared when the start button leaves the example application state,
        /// together with the firmware status and the move back to NOT_CONNECTED.
        /// </summary>
        bool Appstarted = false;

		/// <summary>
		/// MainWindow constructor
		/// </summary>
        public MainWindow()
        {
            // Only Major and Minor reach the title below, so an assembly version 2.3.x.y is shown
            // as " v2.3".
            Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            // initializationUI puts the window's buttons, grids, text boxes and check boxes into
            // dictionaries and fills its combo boxes, so it must come after the two calls that
            // create those controls.
            InitializeComponent(); // Init the XAML part.
            buildView();            // Place the controls in the window (the view MainWindow.xaml would hold)
            initializationUI();     // Some additionnal initialization

            // Set "Title"
            this.Title += " v" + v.Major + "." + v.Minor;

            // Set size
            this.SizeToContent = SizeToContent.WidthAndHeight;

            // Create the ST object
            supporttool = new PN518SupportTool.classes.PN518SupportTool();
            InputBox_SupportTool = new InputBox();

            // Events
            supporttool.MessageAdded += delegate(object s, StatusMessage m)
            {
                // MessageAdded is raised on whichever thread runs the logic call, which is a
                // worker thread for endless requests, and WPF controls may only be touched on
                // their own thread. The handler therefore hands each message to the dispatcher,
                // and Invoke holds the raising thread until displayStatus has run.
                this.Dispatcher.Invoke(new Action(delegate()
                {
                    displayStatus(m, false);
                }));
            };

            // update UI
            displayState(supporttool.getState());

            // The status bar starts as not connected; the detection's completion handler replaces
            // the text only when the init succeeds.
            displayStatusBar("Board not connected");

            // Allow Backgroundworker to run asynchronously
            _bwCardA = new BackgroundWorker();
            // Each worker pairs a DoWork method, which runs on a pool thread, with a completion
            // handler. BackgroundWorker raises the completion on the UI thread here because
            // RunWorkerAsync is always called from the UI thread.
            _bwCardA.WorkerSupportsCancellation = true;
            _bwCardA.DoWork += new DoWorkEventHandler(doworkCardA);
            _bwCardA.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedCardA);

            _bwCardB = new BackgroundWorker();
            _bwCardB.WorkerSupportsCancellation = true;
            _bwCardB.DoWork += new DoWorkEventHandler(doworkCardB);
            _bwCardB.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedCardB);

            _bwDump = new BackgroundWorker();
            _bwDump.WorkerSupportsCancellation = true;
            _bwDump.DoWork += new DoWorkEventHandler(doworkDump);
            _bwDump.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedDump);

            _bwLoad = new BackgroundWorker();
            _bwLoad.WorkerSupportsCancellation = true;
            _bwLoad.DoWork += new DoWorkEventHandler(doworkLoad);
            _bwLoad.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedLoad);

            _bwLPCD = new BackgroundWorker();
            _bwLPCD.WorkerSupportsCancellation = true;
            _bwLPCD.DoWork += new DoWorkEventHandler(doworkLPCD);
            _bwLPCD.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedLPCD);

            _bw_DetectBoard = new BackgroundWorker();
            _bw_DetectBoard.WorkerSupportsCancellation = true;
            _bw_DetectBoard.DoWork += new DoWorkEventHandler(doworkBoardDetect);
            _bw_DetectBoard.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedBoardDetect);

            _bwDPC_Correlation = new BackgroundWorker();
            _bwDPC_Correlation.WorkerSupportsCancellation = true;
            _bwDPC_Correlation.DoWork += new DoWorkEventHandler(doworkDPC_Correlation);
            _bwDPC_Correlation.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedDPC_Correlation);

            _bwDPC_Calibration = new BackgroundWorker();
            _bwDPC_Calibration.WorkerSupportsCancellation = true;
            _bwDPC_Calibration.DoWork += new DoWorkEventHandler(doworkDPC_Calibration);
            _bwDPC_Calibration.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedDPC_Calibration);

            _bwCard15693 = new BackgroundWorker();
            _bwCard15693.WorkerSupportsCancellation = true;
            _bwCard15693.DoWork += new DoWorkEventHandler(doworkCard15693);
            _bwCard15693.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedCard15693);

            _bwSFWU = new BackgroundWorker();
            // The firmware upgrade worker is the only worker here that reports progress; its
            // ProgressChanged handler also runs on the UI thread.
            _bwSFWU.WorkerReportsProgress = true;
            _bwSFWU.WorkerSupportsCancellation = true;
            _bwSFWU.DoWork += new DoWorkEventHandler(doworkSFWU);
            _bwSFWU.ProgressChanged += new ProgressChangedEventHandler(_bwSFWU_ProgressChanged);
            _bwSFWU.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedSFWU);

            _bwEMVCoLoopbackApp = new BackgroundWorker();
            _bwEMVCoLoopbackApp.WorkerSupportsCancellation = true;
            _bwEMVCoLoopbackApp.DoWork += new DoWorkEventHandler(doworkEMVCoLoopbackApp);
            _bwEMVCoLoopbackApp.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bw_RunWorkerCompletedEMVCoLoopbackApp);


            // Detection starts only once supporttool exists, because doworkBoardDetect calls it
            // from the worker thread and keeps polling until the board answers.
            _bw_DetectBoard.RunWorkerAsync();

        }

		/// <summary>
		/// Initialization of the GUI. Fill ComboBoxes, HashMap...
		/// </summary>
        private void initializationUI()
        {

            #region GUI Hashmaps
            // listUICommands maps each command button to nine flags, one per system state.
            // displayState indexes a row with the state's integer value, so a row {false, false,
            // true, true, false, false, false, false, false} enables its button only in states 2
            // and 3. Every row has nine entries, so a state numbered 9 or above would index past
            // the end.
            listUICommands = new Dictionary<Button, bool[]>();
            listGridBit = new Dictionary<int, Grid>();
            listTextBoxBit = new Dictionary<int, TextBoxBinHex>();
            listCheckBoxBit = new Dictionary<int, CheckBox>();

            // Start/stop, save logs and help carry nine true flags, so they are enabled in every
            // state.
            listUICommands.Add(bt_start, new bool[] {true, true, true, true, true, true, true, true, true} ); // start/stop
            listUICommands.Add(bt_savelog, new bool[] {true, true, true, true, true, true, true, true, true}); // Save logs
            listUICommands.Add(bt_help, new bool[] { true, true, true, true, true, true, true, true, true }); // help

            listUICommands.Add(bt_routesignal, new bool[] { false, false, false, false, false, false, false, false, false }); // Route signals
            // Rows that are false at index 0 and index 8 and true in between turn the command on
            // in states 1 to 7 and off in the first and last state.
            listUICommands.Add(bt_EnableTestSignal, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_readregister, new bool[] { false, true, true, true, true, true, true, true, false });

            listUICommands.Add(bt_writeregister, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_softreset, new bool[] { false, true, true, true, true, true, true, true, false }); // SoftReset
            listUICommands.Add(bt_fieldon, new bool[] { false, true, true, true, true, true, true, true, false }); // RFOn
            listUICommands.Add(bt_fieldoff, new bool[] { false, true, true, true, true, true, true, true, false }); // RFOff
            listUICommands.Add(bt_fieldreset, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_loadProtocola, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_activatelayer3, new bool[] { false, true, true, true, true, true, true, true, false });
            // The narrower rows follow the card's progress. Reactivation is offered only in states
            // 1 and 7, while halt and layer 4 activation are offered only in states 2 and 3.
            listUICommands.Add(bt_reactivatelayer3, new bool[] { false, true, false, false, false, false, false, true, false });
            listUICommands.Add(bt_halt, new bool[] { false, false, true, true, false, false, false, false, false });
            listUICommands.Add(bt_activatelayer4, new bool[] { false, false, true, true, false, false, false, false, false });
            listUICommands.Add(bt_senddataa, new bool[] { false, false, false, true, false, false, false, false, false });
            // A row of nine false flags makes displayState disable the button in every state.
            // bt_activatea, bt_Start_single_endless_b and bt_SendInventory15693 are then enabled
            // only by requestMode and the request completion helpers.
            listUICommands.Add(bt_activatea, new bool[] { false, false, false, false, false, false, false, false, false });
            listUICommands.Add(bt_deselecta, new bool[] { false, false, false, true, false, false, false, true, false });
            listUICommands.Add(bt_endlessreqa_stop, new bool[] { false, true, true, true, false, false, false, false, false });
            listUICommands.Add(bt_getappids, new bool[] { false, false, false, true, false, false, false, false, false });
            listUICommands.Add(bt_loadProtocolb, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_Start_single_endless_b, new bool[] { false, false, false, false, false, false, false, false, false });
            listUICommands.Add(bt_Stop_single_endless_b, new bool[] { false, false, false, true, false, false, false, true, false });
            listUICommands.Add(bt_activateb, new bool[] { false, true, false, false, false, false, false, true, false });
            listUICommands.Add(bt_deselectb, new bool[] { false, false, false, true, false, false, false, false, false });
            listUICommands.Add(bt_senddatab, new bool[] { false, false, false, true, false, false, false, true, false });
            listUICommands.Add(bt_loadProtocolfelica, new bool[] { false, true, true, true, true, true, true, true, false });
            // FeliCa IDm/PMm polling is enabled in states 1 and 4 only.
            listUICommands.Add(bt_getidmpmm, new bool[] { false, true, false, false, true, false, false, false, false });
            listUICommands.Add(bt_loadeeprom, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_dumpeeprom, new bool[] { false, true, true, true, true, true, true, true, false });

            listUICommands.Add(bt_performlpcd, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_stoplpcd, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_lpcd_thres_Ref_val_update, new bool[] { false, true, true, true, true, true, true, true, false });

            //Operations
            listUICommands.Add(bt_StartLoading, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_Save_AGC_Val, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_Export_AGC_Val, new bool[] { false, false, false, false, false, false, false, false, false });
            listUICommands.Add(bt_StartCalibration, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_ClearGearAGC, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_SaveGearAGC, new bool[] { false, false, false, false, false, false, false, false, false });
            // Writing the gear AGC values to EEPROM is enabled in state 1 only.
            listUICommands.Add(bt_WriteGearAGCEEPROM, new bool[] { false, true, false, false, false, false, false, false, false });

            //EEProm
            listUICommands.Add(bt_Writeeeprom, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_Readeeprom, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_Sfwu, new bool[] { false, true, true, true, true, true, true, true, false });

            //Iso15693
            listUICommands.Add(bt_Inventory15693, new bool[] { false, true, true, true, true, true, true, true, false });
            listUICommands.Add(bt_SendInventory15693, new bool[] { false, false, false, false, false, false, false, false, false });
            // Sending data to and reading blocks of an ISO 15693 tag are enabled only in state 6,
            // the one flag set in each of these two rows.
            listUICommands.Add(bt_senddataIso15693, new bool[] { false, false, false, false, false, false, true, false, false });
            listUICommands.Add(bt_ReadBlockIso15693, new bool[] { false, false, false, false, false, false, true, false, false });
            listUICommands.Add(bt_loadProtocol15693, new bool[] { false, true, true, true, true, true, true, true, false });

            //EMVCo
            listUICommands.Add(bt_EMVCoLoadBinary, new bool[] { false, true, true, true, true, true, true, true, true }); // EMVCoLoadBinary
            // The two EMVCo rows are true from index 1 to index 8. Apart from start, save logs and
            // help, they are the only rows enabled at index 8.
            listUICommands.Add(bt_EMVCoStart, new bool[] { false, true, true, true, true, true, true, true, true }); // EMVCoStart

            // listGridBit, listTextBoxBit and listCheckBoxBit each hold one control per bit
            // position from 0 to 31, so one key reaches the grid, the text box and the check box
            // of the same bit. Add throws on a repeated key, so each position appears once in each
            // table.
            listGridBit.Add(0, grid_bit0);
            listGridBit.Add(1, grid_bit1);
            listGridBit.Add(2, grid_bit2);
            listGridBit.Add(3, grid_bit3);
            listGridBit.Add(4, grid_bit4);
            listGridBit.Add(5, grid_bit5);
            listGridBit.Add(6, grid_bit6);
            listGridBit.Add(7, grid_bit7);
            listGridBit.Add(8, grid_bit8);
            listGridBit.Add(9, grid_bit9);
            listGridBit.Add(10, grid_bit10);
            listGridBit.Add(11, grid_bit11);
            listGridBit.Add(12, grid_bit12);
            listGridBit.Add(13, grid_bit13);
            listGridBit.Add(14, grid_bit14);
            listGridBit.Add(15, grid_bit15);
            listGridBit.Add(16, grid_bit16);
            listGridBit.Add(17, grid_bit17);
            listGridBit.Add(18, grid_bit18);
            listGridBit.Add(19, grid_bit19);
            listGridBit.Add(20, grid_bit20);
            listGridBit.Add(21, grid_bit21);
            listGridBit.Add(22, grid_bit22);
            listGridBit.Add(23, grid_bit23);
            listGridBit.Add(24, grid_bit24);
            listGridBit.Add(25, grid_bit25);
            listGridBit.Add(26, grid_bit26);
            listGridBit.Add(27, grid_bit27);
            listGridBit.Add(28, grid_bit28);
            listGridBit.Add(29, grid_bit29);
            listGridBit.Add(30, grid_bit30);
            listGridBit.Add(31, grid_bit31);

            listTextBoxBit.Add(0, tb_bit0);
            listTextBoxBit.Add(1, tb_bit1);
            listTextBoxBit.Add(2, tb_bit2);
            listTextBoxBit.Add(3, tb_bit3);
            listTextBoxBit.Add(4, tb_bit4);
            listTextBoxBit.Add(5, tb_bit5);
            listTextBoxBit.Add(6, tb_bit6);
            listTextBoxBit.Add(7, tb_bit7);
            listTextBoxBit.Add(8, tb_bit8);
            listTextBoxBit.Add(9, tb_bit9);
            listTextBoxBit.Add(10, tb_bit10);
            listTextBoxBit.Add(11, tb_bit11);
            listTextBoxBit.Add(12, tb_bit12);
            listTextBoxBit.Add(13, tb_bit13);
            listTextBoxBit.Add(14, tb_bit14);
            listTextBoxBit.Add(15, tb_bit15);
            listTextBoxBit.Add(16, tb_bit16);
            listTextBoxBit.Add(17, tb_bit17);
            listTextBoxBit.Add(18, tb_bit18);
            listTextBoxBit.Add(19, tb_bit19);
            listTextBoxBit.Add(20, tb_bit20);
            listTextBoxBit.Add(21, tb_bit21);
            listTextBoxBit.Add(22, tb_bit22);
            listTextBoxBit.Add(23, tb_bit23);
            listTextBoxBit.Add(24, tb_bit24);
            listTextBoxBit.Add(25, tb_bit25);
            listTextBoxBit.Add(26, tb_bit26);
            listTextBoxBit.Add(27, tb_bit27);
            listTextBoxBit.Add(28, tb_bit28);
            listTextBoxBit.Add(29, tb_bit29);
            listTextBoxBit.Add(30, tb_bit30);
            listTextBoxBit.Add(31, tb_bit31);

            listCheckBoxBit.Add(0, chb_bit0);
            listCheckBoxBit.Add(1, chb_bit1);
            listCheckBoxBit.Add(2, chb_bit2);
            listCheckBoxBit.Add(3, chb_bit3);
            listCheckBoxBit.Add(4, chb_bit4);
            listCheckBoxBit.Add(5, chb_bit5);
            listCheckBoxBit.Add(6, chb_bit6);
            listCheckBoxBit.Add(7, chb_bit7);
            listCheckBoxBit.Add(8, chb_bit8);
            listCheckBoxBit.Add(9, chb_bit9);
            listCheckBoxBit.Add(10, chb_bit10);
            listCheckBoxBit.Add(11, chb_bit11);
            listCheckBoxBit.Add(12, chb_bit12);
            listCheckBoxBit.Add(13, chb_bit13);
            listCheckBoxBit.Add(14, chb_bit14);
            listCheckBoxBit.Add(15, chb_bit15);
            listCheckBoxBit.Add(16, chb_bit16);
            listCheckBoxBit.Add(17, chb_bit17);
            listCheckBoxBit.Add(18, chb_bit18);
            listCheckBoxBit.Add(19, chb_bit19);
            listCheckBoxBit.Add(20, chb_bit20);
            listCheckBoxBit.Add(21, chb_bit21);
            listCheckBoxBit.Add(22, chb_bit22);
            listCheckBoxBit.Add(23, chb_bit23);
            listCheckBoxBit.Add(24, chb_bit24);
            listCheckBoxBit.Add(25, chb_bit25);
            listCheckBoxBit.Add(26, chb_bit26);
            listCheckBoxBit.Add(27, chb_bit27);
            listCheckBoxBit.Add(28, chb_bit28);
            listCheckBoxBit.Add(29, chb_bit29);
            listCheckBoxBit.Add(30, chb_bit30);
            listCheckBoxBit.Add(31, chb_bit31);

            #endregion

            #region Combo Box Init

            // Layer4 A
            List<ComboBoxItem> listBR = new List<ComboBoxItem>();

            // Each baud rate item shows its rate as text and carries the RfDataRate value in Tag.
            // selectedDataRate reads that value back by unboxing, so Tag must hold an RfDataRate.
            // This layer 4 list offers 106 to 848 kBd/s and starts on 106.
            ComboBoxItem brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "106 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud106K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "212 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud212K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "424 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud424K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "848 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud848K;
            listBR.Add(brCreateItem);

            foreach (ComboBoxItem item in listBR)
            {
                cob_baudratelayer4a.Items.Add(item);
            }
            cob_baudratelayer4a.SelectedIndex = 0;

            // Layer3 A
            listBR = new List<ComboBoxItem>();

            // A ComboBoxItem can have only one parent, so the layer 3 A list gets its own four
            // item objects instead of reusing the layer 4 ones.
            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "106 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud106K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "212 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud212K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "424 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud424K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "848 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud848K;
            listBR.Add(brCreateItem);

            foreach (ComboBoxItem item in listBR)
            {
                cob_baudratea.Items.Add(item);
            }
            cob_baudratea.SelectedIndex = 0;

            //Felica
            List<ComboBoxItem> ListBRFelica = new List<ComboBoxItem>();

            // The FeliCa list offers only 212 and 424 kBd/s and starts on 212. Both
            // LoadProtocol(3) and getIDmPMm read it.
            ComboBoxItem brCreateItem2 = new ComboBoxItem();
            brCreateItem2 = new ComboBoxItem();
            brCreateItem2.Content = "212 kBd/s";
            brCreateItem2.Tag = RfDataRate.ftBaud212K;
            ListBRFelica.Add(brCreateItem2);

            brCreateItem2 = new ComboBoxItem();
            brCreateItem2.Content = "424 kBd/s";
            brCreateItem2.Tag = RfDataRate.ftBaud424K;
            ListBRFelica.Add(brCreateItem2);

            foreach (ComboBoxItem item in ListBRFelica)
            {
                cob_baudratef.Items.Add(item);
            }
            cob_baudratef.SelectedIndex = 0;

            // Layer3 B
            listBR = new List<ComboBoxItem>();

            // The layer 3 B list has the same four rates. selectedDataRate reads it both for
            // LoadProtocol(2) and for request B.
            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "106 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud106K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "212 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud212K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "424 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud424K;
            listBR.Add(brCreateItem);

            brCreateItem = new ComboBoxItem();
            brCreateItem.Content = "848 kBd/s";
            brCreateItem.Tag = RfDataRate.ftBaud848K;
            listBR.Add(brCreateItem);

            foreach (ComboBoxItem item in listBR)
            {
                cob_baudrateb.Items.Add(item);
            }

            cob_baudrateb.SelectedIndex = 0;

            List<ComboBoxItem> listLoadingcases = new List<ComboBoxItem>();

            // i takes the values 2, 3, 4 and 5, giving four loading cases shown as text, each with
            // a uint Tag; index 0 selects 2.
            for (int i = 2; i < 6; i++)
            {
                ComboBoxItem tmpLoadingcases = new ComboBoxItem();
                tmpLoadingcases.Content = i.ToString();
                tmpLoadingcases.Tag = (uint)i;
                listLoadingcases.Add(tmpLoadingcases);
            }

            foreach (ComboBoxItem item in listLoadingcases)
            {
                cob_Loadingcases_num.Items.Add(item);
            }
            cob_Loadingcases_num.SelectedIndex = 0;

            List<ComboBoxItem> listGear = new List<ComboBoxItem>();
            // DPC_Calibration_dt is set to null each time initializationUI runs.
            DPC_Calibration_dt = null;
            // i runs from 2 to 15, giving fourteen gear counts; SelectedIndex 3 selects the fourth
            // item, which is 5.
            for (int i = 2; i < 16; i++)
            {
                ComboBoxItem tmpGear = new ComboBoxItem();
                tmpGear.Content = i.ToString();
                tmpGear.Tag = (uint)i;
                listGear.Add(tmpGear);
            }

            foreach (ComboBoxItem item in listGear)
            {
                cob_Gear_num.Items.Add(item);
            }
            cob_Gear_num.SelectedIndex = 3;

            //15693
            List<ComboBoxItem> listTimeslots15693 = new List<ComboBoxItem>();

            // The Tags are boxed bytes, 1 and 16. bt_Inventory15693 unboxes them with a byte cast,
            // which would throw InvalidCastException if any other boxed type were stored here.
            ComboBoxItem timeslots15693 = new ComboBoxItem();
            timeslots15693.Content = (1).ToString();
            timeslots15693.Tag = (byte)1;
            listTimeslots15693.Add(timeslots15693);

            timeslots15693 = new ComboBoxItem();
            timeslots15693.Content = (16).ToString();
            timeslots15693.Tag = (byte)16;
            listTimeslots15693.Add(timeslots15693);

            foreach (ComboBoxItem item in listTimeslots15693)
            {
                cob_timeslots15693.Items.Add(item);
            }
            cob_timeslots15693.SelectedIndex = 0;

            //LPCD
            List<ComboBoxItem> UseLPCD_RefEEPROM = new List<ComboBoxItem>();

            // Three LPCD reference sources are tagged 0, 1 and 2 as bytes; index 0 selects the
            // EEPROM reference.
            ComboBoxItem RefEEPROM = new ComboBoxItem();
            RefEEPROM.Content = "Use EEPROM as Reference";
            RefEEPROM.Tag = (byte)0x00;
            UseLPCD_RefEEPROM.Add(RefEEPROM);

            RefEEPROM = new ComboBoxItem();
            RefEEPROM.Content = "Use Auto Calibration";
            RefEEPROM.Tag = (byte)0x01;
            UseLPCD_RefEEPROM.Add(RefEEPROM);

            RefEEPROM = new ComboBoxItem();
            RefEEPROM.Content = "Use AGC Ref Config Register";
            RefEEPROM.Tag = (byte)0x02;
            UseLPCD_RefEEPROM.Add(RefEEPROM);

            foreach (ComboBoxItem item in UseLPCD_RefEEPROM)
            {
                cob_UseLPCD_RefEEPROM.Items.Add(item);
            }
            cob_UseLPCD_RefEEPROM.SelectedIndex = 0;

            #endregion
        }

        /// <summary>
        /// Threaded method to detect board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void doworkBoardDetect(object sender, DoWorkEventArgs e)
        {
            SystemState state = supporttool.getState();


            // This runs on the worker thread. The board is searched for only when the state is
            // NOT_CONNECTED; in any other state the method returns at once and the completion
            // handler still runs the initialization.
            if (state == SystemState.NOT_CONNECTED)
            {
                // BALInit is retried every 500 ms until it reports SUCCESS, so
                // _bw_DetectBoard.IsBusy stays true for as long as no board answers. On success
                // the state becomes CONNECTED and the RF field is marked off.
                while (true)
                {
                    StatusMessage tmp = supporttool.BALInit();
                    if (tmp.getStatus().Equals(Error_Gen.SUCCESS))
                    {
                        supporttool.setState(SystemState.CONNECTED);
                        supporttool.setRFState(RFfieldState.OFF);
                        // e.Cancel marks the run as cancelled in the completion arguments.
                        // _bw_RunWorkerCompletedBoardDetect does not read that flag, so it behaves
                        // the same whether or not the flag is set.
                        e.Cancel = true;
                        break;
                    }
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Executed when board is detected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _bw_RunWorkerCompletedBoardDetect(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread, because RunWorkerAsync was called from it. Every message
            // from initSupportTool is shown in order, but success is judged only by the type of
            // the last one. When that last message is not a success, the combo boxes, the state
            // display and the start button are left as they are.
            List<StatusMessage> list = supporttool.initSupportTool();
            foreach (StatusMessage msg in list)
            {
                displayStatus(msg, true);
            }
            // if init phase succeeded
            if (list.Last().getType() == LogEventType.COMMAND_STATUS_SUCCESS)
            {
                // The register and signal combo boxes are filled only after a successful init,
                // because their contents come from the initialized tool.
                // A detection after a firmware upgrade or an EMVCo load finds them still filled.
                clearRegisterComboBox();
                clearSignalGroupBox();
                fillRegisterComboBox();
                fillSignalGroupComboBox();
                displayStatus(supporttool.GetLPCD_Config(), false);
                displayState(supporttool.getState());
                displayStatusBar("Board connected : Initialization phase done");

                // The button becomes visible with the stop caption, so the next click takes the
                // connected branch of bt_start_Click and closes the port.
                bt_start.Visibility = Visibility.Visible;
                bt_start.Content = (string)FindResource("bt_stop_n");
                bt_start.ToolTip = (string)FindResource("bt_stop_t");
            }
        }

        /// <summary>
        /// Connects or disconnects. Not connected (after the stop, a firmware upgrade or an EMVCo
        /// load, or with the EMVCo example application on the board), it runs the board detection
        /// again and stays hidden until the detection's completion shows it with the stop caption.
        /// Connected, it closes the port, clears what the connection filled in and takes the start
        /// caption.
        /// </summary>
        private void bt_start_Click(object sender, RoutedEventArgs e)
        {
            SystemState state = supporttool.getState();
            // The example application state is handled like NOT_CONNECTED: the board has to be
            // detected again before the tool's commands run.
            if (state == SystemState.NOT_CONNECTED || state == SystemState.EXAMPLE_APPLICATION)
            {
                if (state == SystemState.EXAMPLE_APPLICATION)
                {
                    // The example application keeps its own link to the board: it is closed, so
                    // the detection can open the board, and the next run of the application opens
                    // it again.
                    displayStatus(supporttool.CloseConnect(), true);
                    supporttool.SetSecFirmwareStatus(false);
                    supporttool.setState(SystemState.NOT_CONNECTED);
                    Appstarted = false;
                }
                // A failed EMVCo load or start has already restarted the detection.
                if (!_bw_DetectBoard.IsBusy)
                {
                    // The button is hidden while detection runs, so it cannot start the detection
                    // a second time. The IsBusy check above guards RunWorkerAsync, which throws
                    // InvalidOperationException on a worker that is still busy.
                    bt_start.Visibility = Visibility.Hidden;
                    clearStatusBar();
                    displayStatusBar("Board not connected");
                    _bw_DetectBoard.RunWorkerAsync();
                }
            }
            else
            {
                // closePort's status is shown first; displayState then applies each button's row
                // for the state that the close leaves behind.
                displayStatus(supporttool.closePort(), true);
                displayState(supporttool.getState());
                // Clears the register, start address, signal group and LPCD displays that were
                // filled while the board was connected.
                clearRegisterComboBox();
                clearStartAddressComboBox();
                clearSignalGroupBox();
                clear_LPCDData();
                displayStatusBar("Board not connected");
                bt_start.Content = (string)FindResource("bt_start_n");
                bt_start.ToolTip = (string)FindResource("bt_start_t");
            }
        }

        /// <summary>
        /// No help file ships with the tool: the button names the tool and its version, as the
        /// title does.
        /// </summary>
        private void bt_help_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(this.Title, "Help", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Ends the loops that the workers may still run (requests, inventories, LPCD, AGC loading
        /// and calibration), then closes the example application's link and the port.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Each flag is set to true, the same value the stop buttons use to end a loop.
            supporttool.setEnduserA(true);
            supporttool.setEnduserB(true);
            supporttool.setEnduser15693(true);
            supporttool.setEnduserLPCD(true);
            supporttool.setStoreAGCVal(true);
            supporttool.setStopAGCLoading(true);
            supporttool.CloseConnect();
            supporttool.closePort();
        }

        /// <summary>
        /// Enables/Disables the command buttons depending on the ST system state (called after any command)
        /// </summary>
        /// <param name="state"></param>
        private void displayState(SystemState state)
        {
            // Convert.ChangeType with the state's TypeCode yields the enum's underlying integer as
            // a boxed value, and the (int) cast unboxes it. This works as long as SystemState
            // keeps int as its underlying type. With state value 4, every listed button takes
            // item.Value[4].
            foreach (var item in listUICommands)
            {
                item.Key.IsEnabled = item.Value[(int)Convert.ChangeType(state, state.GetTypeCode())];
            }
        }

        #region Type A, type B, FeliCa, ISO 15693

        /// <summary>
        /// The data rate that the selected item of a baud rate combo box holds in its Tag
        /// (initializationUI), as the byte the logic layer takes.
        /// </summary>
        private byte selectedDataRate(ComboBox comboBox)
        {
            // The Tag is unboxed as RfDataRate and then narrowed to byte. initializationUI selects
            // index 0 of each baud rate list, so there is a selected item to read from the start.
            return (byte)(RfDataRate)((ComboBoxItem)comboBox.SelectedItem).Tag;
        }

        // Request A, request B and the ISO 15693 inventory loop work alike. Their radio buttons
        // choose single or endless requests: only the single one has a Click handler, and its
        // Unchecked event marks the choice of endless requests, which alone use the interval; the
        // Unchecked event of the endless one ends a run. The start button, which displayState
        // keeps disabled, is enabled by that choice. The endless requests run in their worker
        // until the stop button or the single request button sets the end flag; each request
        // reaches displayStatus through MessageAdded. The timeout is only used with the field
        // reset between requests.
        private void requestMode(TextBox interval, Button start, bool endless)
        {
            interval.IsEnabled = endless;
            start.IsEnabled = true;
        }

        /// <summary>
        /// Used for single requests, which run on the UI thread and return their status directly.
        /// displayState runs before the start button is re-enabled, because the button's all-false
        /// row would otherwise leave it disabled.
        /// </summary>
        private void singleRequestDone(StatusMessage status, Button start)
        {
            displayStatus(status, true);
            displayState(supporttool.getState());
            start.IsEnabled = true;
        }

        /// <summary>
        /// The end flag is cleared by the caller. The argument is "reset;...;timeout;interval".
        /// </summary>
        private void startEndlessRequests(BackgroundWorker worker, string argument, string text, Button start)
        {
            // The status bar is cleared and the progress bar is started with the given text before
            // the worker begins.
            clearStatusBar();
            startProgressBar(text);
            // With reset off, fast inventory, timeout 0 and interval 200, the ISO 15693 argument
            // reads "False;True;0;200", and the worker splits it back on ';'.
            worker.RunWorkerAsync(argument);
            // Disabling the start button stops a second RunWorkerAsync on the busy worker, which
            // would throw InvalidOperationException.
            start.IsEnabled = false;
        }

        private void endlessRequestsDone(StatusMessage status, string text, Button start)
        {
            // Called from the completion handlers on the UI thread once the logic loop has
            // returned. It stops the progress bar, shows the loop's final status and the stopped
            // text, and, as in singleRequestDone, re-enables the start button after displayState.
            stopProgressBar();
            displayStatus(status, true);
            displayStatusBar(text);
            displayState(supporttool.getState());
            start.IsEnabled = true;
        }

        // Each card type has a load protocol button (LoadProtocol, card types 1 to 4) with the
        // data rate chosen beside it. The requests grouped with it (requests A and B, FeliCa
        // IDm/PMm, the inventory loop) work with the protocol it loaded; the step-by-step
        // activations and the single inventory load their protocol themselves.
        private void bt_loadProtocola_Click(object sender, RoutedEventArgs e)
        {
            // Card type 1 is loaded with the layer 3 A data rate. The status is shown, but the
            // state display is not refreshed here.
            displayStatus(supporttool.LoadProtocol(1, selectedDataRate(cob_baudratea)), true);
        }

        /// <summary>
        /// Layer 3 with REQA; the reactivation sends WUPA, which also wakes a halted card.
        /// displayStatus shows the ATQA, UID and SAK.
        /// </summary>
        private void bt_activatelayer3_Click(object sender, RoutedEventArgs e)
        {
            // The second argument selects the request: true gives the REQA form used here, and
            // false gives the WUPA form used by the reactivation below.
            displayStatus(supporttool.activateLayer3A(true, true), true);
            displayState(supporttool.getState());
        }

        private void bt_reactivatelayer3_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.activateLayer3A(true, false), true);
            displayState(supporttool.getState());
        }

        private void bt_halt_Click(object sender, RoutedEventArgs e)
        {
            // The state is read again after the halt, so the button rows match the card's new
            // condition.
            displayStatus(supporttool.haltA(), true);
            displayState(supporttool.getState());
        }

        /// <summary>
        /// RATS at the data rate chosen beside the button; displayStatus shows the ATS.
        /// </summary>
        private void bt_activatelayer4_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.activateLayer4A(selectedDataRate(cob_baudratelayer4a)), true);
            displayState(supporttool.getState());
        }

        /// <summary>
        /// Deselects the layer 4 card; type A and type B share it.
        /// </summary>
        private void bt_deselecta_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.deselectCard(), true);
            displayState(supporttool.getState());
        }

        /// <summary>
        /// Sends the hex bytes of the data box to the layer 4 card with the CRC options checked;
        /// displayStatus shows the card's response.
        /// </summary>
        private void bt_senddataa_Click(object sender, RoutedEventArgs e)
        {
            // translateHexToDec turns the hex text into the bytes to send. IsChecked is a nullable
            // bool, so == true treats an indeterminate check box as unchecked.
            displayStatus(supporttool.dataExchange(PN518GUI_Tools.translateHexToDec(tb_datasendlayer4a.text), chb_txcrca.IsChecked == true, chb_rxcrca.IsChecked == true), true);
        }

        /// <summary>
        /// DESFire GetApplicationIDs; displayStatus lists the AIDs.
        /// </summary>
        private void bt_getappids_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.getAppIds(), true);
        }

        /// <summary>
        /// One REQA, or endless REQAs in _bwCardA, at the data rate of the loaded protocol.
        /// </summary>
        private void bt_activatea_Click(object sender, RoutedEventArgs e)
        {
            int interval;
            uint timeout;
            // TryParse leaves 0 when a box is empty or does not hold a number, so an empty
            // interval or timeout is passed on as 0.
            int.TryParse(tb_interreqa.Text, out interval);
            uint.TryParse(tb_timeouta.Text, out timeout);
            bool reset = chb_reseta.IsChecked == true;
            byte datarate = selectedDataRate(cob_baudratea);
            // Any state of the endless radio button other than checked, including null, runs one
            // request on the UI thread. The first argument of activateCardA is false for a single
            // request and true in the worker.
            if (rb_endlessreqa.IsChecked != true)
            {
                singleRequestDone(supporttool.activateCardA(false, reset, datarate, timeout, interval), bt_activatea);
            }
            else
            {
                // The end flag is cleared before the worker starts, as startEndlessRequests
                // expects; an earlier stop will have left it set to true.
                supporttool.setEnduserA(false);
                startEndlessRequests(_bwCardA, reset + ";" + datarate + ";" + timeout + ";" + interval, "Endless REQA ...", bt_activatea);
                // The stop button is enabled directly here, whatever its row for the current state
                // says.
                bt_endlessreqa_stop.IsEnabled = true;
            }
        }

        private void doworkCardA(object sender, DoWorkEventArgs e)
        {
            // This runs on a worker thread and returns only when the logic loop ends. The
            // arguments are parsed in the order they were joined: reset, data rate, timeout,
            // interval. The result goes to statusMessageCardA, which the completion handler reads
            // on the UI thread after DoWork has returned.
            string[] args = e.Argument.ToString().Split(';');
            statusMessageCardA = supporttool.activateCardA(true, Convert.ToBoolean(args[0]), Convert.ToByte(args[1]), Convert.ToUInt32(args[2]), Convert.ToInt32(args[3]));
        }

        private void _bw_RunWorkerCompletedCardA(object sender, RunWorkerCompletedEventArgs e)
        {
            endlessRequestsDone(statusMessageCardA, " Endless REQA stopped", bt_activatea);
        }

        private void bt_endlessreqa_stop_Click(object sender, RoutedEventArgs e)
        {
            // This only raises the end flag. The worker's completion handler does the UI clean-up
            // once the loop has ended.
            supporttool.setEnduserA(true);
        }

        private void rb_singlereqa_Click(object sender, RoutedEventArgs e)
        {
            requestMode(tb_interreqa, bt_activatea, false);
        }

        private void rb_singlereqa_Unchecked(object sender, RoutedEventArgs e)
        {
            requestMode(tb_interreqa, bt_activatea, true);
        }

        private void rb_endlessreqa_Unchecked(object sender, RoutedEventArgs e)
        {
            // Choosing single requests while an endless run is going ends the run through the same
            // flag that the stop button sets.
            supporttool.setEnduserA(true);
        }

        private void chb_reseta_Checked(object sender, RoutedEventArgs e)
        {
            tb_timeouta.IsEnabled = true;
        }

        private void chb_reseta_Unchecked(object sender, RoutedEventArgs e)
        {
            tb_timeouta.IsEnabled = false;
        }

        private void bt_loadProtocolb_Click(object sender, RoutedEventArgs e)
        {
            // Card type 2 is loaded with the layer 3 B data rate, the same list that request B
            // reads.
            displayStatus(supporttool.LoadProtocol(2, selectedDataRate(cob_baudrateb)), true);
        }

        /// <summary>
        /// REQB and ATTRIB of one card, then the layer 4 set-up; displayStatus shows its PUPI.
        /// </summary>
        private void bt_activateb_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.Activate_ISO14443B(), true);
            displayState(supporttool.getState());
        }

        private void bt_deselectb_Click(object sender, RoutedEventArgs e)
        {
            // Makes the same deselect call as the type A button.
            displayStatus(supporttool.deselectCard(), true);
            displayState(supporttool.getState());
        }

        private void bt_senddatab_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.dataExchange(PN518GUI_Tools.translateHexToDec(tb_datasendlayer4b.text), chb_txcrcb.IsChecked == true, chb_rxcrcb.IsChecked == true), true);
        }

        /// <summary>
        /// One REQB, or endless REQBs in _bwCardB, at the data rate of the loaded protocol.
        /// </summary>
        private void bt_Start_single_endless_b_Click(object sender, RoutedEventArgs e)
        {
            int interval;
            uint timeout;
            int.TryParse(tb_interreqb.Text, out interval);
            uint.TryParse(tb_timeoutb.Text, out timeout);
            bool reset = chb_resetb.IsChecked == true;
            byte datarate = selectedDataRate(cob_baudrateb);
            if (rb_endlessreqb.IsChecked != true)
            {
                // Built as for request A, with an extra final argument of false passed in both the
                // single call and the worker's call.
                singleRequestDone(supporttool.activateCardB(false, reset, datarate, timeout, interval, false), bt_Start_single_endless_b);
            }
            else
            {
                supporttool.setEnduserB(false);
                startEndlessRequests(_bwCardB, reset + ";" + datarate + ";" + timeout + ";" + interval, "Endless REQB ...", bt_Start_single_endless_b);
                bt_Stop_single_endless_b.IsEnabled = true;
            }
        }

        private void doworkCardB(object sender, DoWorkEventArgs e)
        {
            string[] args = e.Argument.ToString().Split(';');
            // The arguments are read in the same order as for request A: reset, data rate,
            // timeout, interval.
            statusMessageCardB = supporttool.activateCardB(true, Convert.ToBoolean(args[0]), Convert.ToByte(args[1]), Convert.ToUInt32(args[2]), Convert.ToInt32(args[3]), false);
        }

        private void _bw_RunWorkerCompletedCardB(object sender, RunWorkerCompletedEventArgs e)
        {
            endlessRequestsDone(statusMessageCardB, " Endless REQB stopped", bt_Start_single_endless_b);
        }

        private void bt_Stop_single_endless_b_Click(object sender, RoutedEventArgs e)
        {
            // Raises the type B end flag; _bw_RunWorkerCompletedCardB restores the buttons once
            // the loop has returned.
            supporttool.setEnduserB(true);
        }

        private void rb_singlereqb_Click(object sender, RoutedEventArgs e)
        {
            requestMode(tb_interreqb, bt_Start_single_endless_b, false);
        }

        private void rb_singlereqb_Unchecked(object sender, RoutedEventArgs e)
        {
            requestMode(tb_interreqb, bt_Start_single_endless_b, true);
        }

        private void rb_endlessreqb_Unchecked(object sender, RoutedEventArgs e)
        {
            supporttool.setEnduserB(true);
        }

        private void chb_resetb_Checked(object sender, RoutedEventArgs e)
        {
            tb_timeoutb.IsEnabled = true;
        }

        private void chb_resetb_Unchecked(object sender, RoutedEventArgs e)
        {
            tb_timeoutb.IsEnabled = false;
        }

        private void bt_loadProtocolfelica_Click(object sender, RoutedEventArgs e)
        {
            // Card type 3 is loaded with the FeliCa data rate, the same list that getIDmPMm reads.
            displayStatus(supporttool.LoadProtocol(3, selectedDataRate(cob_baudratef)), true);
        }

        /// <summary>
        /// FeliCa polling (ReqC) at the chosen data rate; displayStatus shows the IDm and PMm.
        /// </summary>
        private void bt_getidmpmm_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.getIDmPMm(selectedDataRate(cob_baudratef), false), true);
            displayState(supporttool.getState());
        }

        /// <summary>
        /// ISO 15693 has one protocol: LoadProtocol takes no data rate for it.
        /// </summary>
        private void bt_loadProtocol15693_Click(object sender, RoutedEventArgs e)
        {
            displayStatus(supporttool.LoadProtocol(4, 0), true);
        }

        /// <summary>
        /// One inventory in the number of time slots chosen (the Tag holds 1 or 16); displayStatus
        /// shows the UID, and the tag can then be read and sent data.
        /// </summary>
        private void bt_Inventory15693_Click(object sender, RoutedEventArgs e)
        {
            // The timeslot Tag is unboxed straight to byte, which matches the boxed bytes set in
            // initializationUI.
            displayStatus(supporttool.ISO15693_GetInventory(true, (byte)((ComboBoxItem)cob_timeslots15693.SelectedItem).Tag), true);
            displayState(supporttool.getState());
        }

        private void bt_senddataIso15693_Click(object sender, RoutedEventArgs e)
        {
            // Handles the CRC check boxes the same way as the type A send, but through the ISO
            // 15693 exchange.
            displayStatus(supporttool.dataExchange_15693(PN518GUI_Tools.translateHexToDec(tb_15693Exchg.text), chb_txcrc15693.IsChecked == true, chb_rxcrc15693.IsChecked == true), true);
        }

        /// <summary>
        /// Reads the block whose number (0 to 255) the box holds; displayStatus shows its data.
        /// </summary>
        private void bt_ReadBlockIso15693_Click(object sender, RoutedEventArgs e)
        {
            byte block;
            // byte.TryParse accepts only 0 to 255. "255" reads block 255, while "256", "-1" or an
            // empty box fails and shows the message without sending a command.
            if (byte.TryParse(tb_BlockNum15693.Text, out block))
                displayStatus(supporttool.ReadSLIBlock(block), true);
            else MessageBox.Show("Block number out of range. Please enter a number from 0 to 255.");
        }

        /// <summary>
        /// One inventory read, or endless ones in _bwCard15693, fast or plain as chosen, with the
        /// loaded protocol.
        /// </summary>
        private void bt_SendInventory15693_Click(object sender, RoutedEventArgs e)
        {
            int interval;
            uint timeout;
            int.TryParse(tb_interInventory.Text, out interval);
            uint.TryParse(tb_timeout15693.Text, out timeout);
            bool reset = ch_resetIso15693.IsChecked == true;
            bool fast = rb_fastInventory15693.IsChecked == true;
            if (rb_endlessInventory15693.IsChecked != true)
            {
                singleRequestDone(supporttool.InventoryRead_15693(false, reset, fast, timeout, interval, false), bt_SendInventory15693);
            }
            else
            {
                supporttool.setEnduser15693(false);
                // The argument is joined as reset, fast, timeout, interval. bool.ToString writes
                // "True" or "False", which Convert.ToBoolean in the worker reads back.
                startEndlessRequests(_bwCard15693, reset + ";" + fast + ";" + timeout + ";" + interval, "Endless inventory ...", bt_SendInventory15693);
            }
        }

        private void doworkCard15693(object sender, DoWorkEventArgs e)
        {
            string[] args = e.Argument.ToString().Split(';');
            // The arguments are read in the order they were joined. The final false is the same
            // value the single inventory call passes.
            statusMessageCard15693 = supporttool.InventoryRead_15693(true, Convert.ToBoolean(args[0]), Convert.ToBoolean(args[1]), Convert.ToUInt32(args[2]), Convert.ToInt32(args[3]), false);
        }

        private void _bw_RunWorkerCompletedCard15693(object sender, RunWorkerCompletedEventArgs e)
        {
            endlessRequestsDone(statusMessageCard15693, " Endless inventory stopped", bt_SendInventory15693);
        }

        /// <summary>
        /// bt_StopInventory15693 has no row in listUICommands, so displayState never changes
        /// whether it is enabled.
        /// </summary>
        private void bt_StopInventory15693_Click(object sender, RoutedEventArgs e)
        {
            supporttool.setEnduser15693(true);
        }

        private void rb_singleinventory15693_Click(object sender, RoutedEventArgs e)
        {
            requestMode(tb_interInventory, bt_SendInventory15693, false);
        }

        private void rb_singleinventory15693_Unchecked(object sender, RoutedEventArgs e)
        {
            requestMode(tb_interInventory, bt_SendInventory15693, true);
        }

        private void rb_endlessInventory15693_Unchecked(object sender, RoutedEventArgs e)
        {
            // Choosing single inventory while an endless run is going ends the run through the
            // same flag that the stop button sets.
            supporttool.setEnduser15693(true);
        }

        private void ch_resetIso15693_Checked(object sender, RoutedEventArgs e)
        {
            tb_timeout15693.IsEnabled = true;
        }

        private void ch_resetIso15693_Unchecked(object sender, RoutedEventArgs e)
        {
            tb_timeout15693.IsEnabled = false;
        }

        #endregion
    }
}
