/*
 * Declares the main window's controls as internal fields and connects their user events to
 * MainWindow's handler methods in InitializeComponent. Each field initializer creates its control
 * as soon as a MainWindow object is built, before any constructor body runs, so every reference
 * InitializeComponent subscribes to is already non-null. Control then flows from a user action on
 * a control to the handler subscribed here. Handlers work on these same fields, which act as the
 * window's shared state and, being internal, can be reached from anywhere in the assembly. Nothing
 * here sets properties, parents or layout; only event wiring is done.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using SupportToolControlLibrary;

namespace PN518SupportTool
{
    public partial class MainWindow : System.Windows.Window, PN518SupportTool.classes.IDisplay 
    {
        /// <summary>
        /// Every field below holds its own instance, created per window, so two MainWindow objects
        /// never share a control; the grid and border for the card-type area carry no event
        /// handlers.
        /// </summary>
        internal Grid grid_typecard = new Grid();
        internal Border bo_typecard = new Border();
        /// <summary>
        /// tab_features and tab_typecard are two separate TabControl instances, and these
        /// declarations give neither of them a parent or any pages.
        /// </summary>
        internal TabControl tab_features = new TabControl();
        internal TabItem tabitem_typecards = new TabItem();
        internal TabControl tab_typecard = new TabControl();
        /// <summary>
        /// Type-A page. The lb_str_ prefix marks caption labels throughout the file, and these
        /// captions get no handlers; the only lb_str_ labels wired to anything are the
        /// lb_str_tb_bitN captions of the bit editor, which get toggleBit on double-click.
        /// </summary>
        internal TabItem tabitem_typea = new TabItem();
        internal Rectangle rectangle2 = new Rectangle();
        internal Label lb_str_tabitem_typea0 = new Label();
        internal Rectangle rectangle3 = new Rectangle();
        internal Label lb_str_tabitem_typea1 = new Label();
        /// <summary>
        /// First type-A group: its three buttons are wired to bt_activatelayer3_Click,
        /// bt_halt_Click and bt_reactivatelayer3_Click. The ATQA, SAK and UID labels and box get no
        /// handlers here.
        /// </summary>
        internal GroupBox gp_layer144433a = new GroupBox();
        internal Button bt_activatelayer3 = new Button();
        internal Button bt_halt = new Button();
        internal Button bt_reactivatelayer3 = new Button();
        internal Label lb_atqa = new Label();
        internal Label lb_str_lb_atqa0 = new Label();
        internal Label lb_str_lb_atqa1 = new Label();
        internal Label lb_sak = new Label();
        internal Label lb_str_lb_sak0 = new Label();
        internal Label lb_str_lb_sak1 = new Label();
        /// <summary>
        /// TextBoxBinHex comes from SupportToolControlLibrary and is the type used for the UID,
        /// ATS, send, response, PUPI, tb_idmpmm, inventory, register-bit, hex-value and status
        /// boxes; of these, only the 32 bit boxes and tb_hexvalue get a KeyUp handler.
        /// </summary>
        internal TextBoxBinHex tb_uid = new TextBoxBinHex();
        internal Label lb_str_tb_uid0 = new Label();
        internal Label lb_str_tb_uid1 = new Label();
        internal GroupBox gp_layer144434a = new GroupBox();
        /// <summary>
        /// Unlike cob_registername or cob_Gear_num, this baud-rate ComboBox has no SelectionChanged
        /// handler. Changing it raises nothing wired here, so it only takes effect where a handler
        /// reads its current selection.
        /// </summary>
        internal Label lb_str_cob_baudratelayer4a0 = new Label();
        internal ComboBox cob_baudratelayer4a = new ComboBox();
        internal Button bt_activatelayer4 = new Button();
        internal Button bt_deselecta = new Button();
        internal Label lb_str_tb_ats0 = new Label();
        internal TextBoxBinHex tb_ats = new TextBoxBinHex();
        internal Label lb_str_tb_ats1 = new Label();
        internal GroupBox gp_layer4a = new GroupBox();
        internal Label lb_str_tb_datasendlayer4a0 = new Label();
        internal TextBoxBinHex tb_datasendlayer4a = new TextBoxBinHex();
        internal Label lb_str_tb_datasendlayer4a1 = new Label();
        /// <summary>
        /// No events are subscribed on the TX and RX CRC check boxes, so toggling them runs no
        /// code; their IsChecked value matters only when a handler reads it.
        /// </summary>
        internal CheckBox chb_txcrca = new CheckBox();
        internal CheckBox chb_rxcrca = new CheckBox();
        internal Button bt_senddataa = new Button();
        internal Label lb_str_tb_cardresponsea0 = new Label();
        internal TextBoxBinHex tb_cardresponsea = new TextBoxBinHex();
        internal Label lb_str_tb_cardresponsea1 = new Label();
        /// <summary>
        /// bt_getappids is the only control in this group with a handler. li_applications has no
        /// selection handler, so picking an entry in the list triggers nothing wired here.
        /// </summary>
        internal GroupBox gp_getappids = new GroupBox();
        internal Button bt_getappids = new Button();
        internal Label lb_str_lib_applications0 = new Label();
        internal ListBox li_applications = new ListBox();
        internal GroupBox gp_loadprotocol_A = new GroupBox();
        /// <summary>
        /// The baud rate in cob_baudratea and the click on bt_loadProtocola are not tied by any
        /// event. Changing the ComboBox alone runs no handler; only the button click does.
        /// </summary>
        internal ComboBox cob_baudratea = new ComboBox();
        internal Button bt_loadProtocola = new Button();
        internal GroupBox gp_singlereqa = new GroupBox();
        /// <summary>
        /// InitializeComponent hooks Unchecked on both request-mode radios and Click on the
        /// single-request radio only. A handler therefore runs whenever either radio loses its
        /// check, plus once more when the single-request radio is clicked.
        /// </summary>
        internal RadioButton rb_singlereqa = new RadioButton();
        internal RadioButton rb_endlessreqa = new RadioButton();
        internal Label lb_str_tb_interreqa0 = new Label();
        /// <summary>
        /// The interval and timeout boxes are plain TextBox controls with no handlers, so any
        /// number typed into them is picked up only when a handler reads Text.
        /// </summary>
        internal TextBox tb_interreqa = new TextBox();
        internal Label lb_str_tb_interreqa1 = new Label();
        /// <summary>
        /// Both Checked and Unchecked are subscribed, so a handler runs on every change between
        /// true and false, whether it comes from a click or from code setting IsChecked. A change
        /// to null raises Indeterminate instead, which has no handler here.
        /// </summary>
        internal CheckBox chb_reseta = new CheckBox();
        internal Label lb_str_tb_timeouta0 = new Label();
        internal TextBox tb_timeouta = new TextBox();
        internal Label lb_str_tb_timeouta1 = new Label();
        /// <summary>
        /// Start and stop buttons for the type-A request loop, wired to bt_activatea_Click and
        /// bt_endlessreqa_stop_Click.
        /// </summary>
        internal Button bt_activatea = new Button();
        internal Button bt_endlessreqa_stop = new Button();
        /// <summary>
        /// The type-B page repeats the type-A pattern: load protocol, a request-mode group, a
        /// send/response group and an activate/deselect group with the PUPI box.
        /// </summary>
        internal TabItem tabitem_typeb = new TabItem();
        internal Rectangle rectangle4 = new Rectangle();
        internal Label lb_str_tabitem_typeb0 = new Label();
        internal GroupBox gp_loadprotocol_B = new GroupBox();
        internal ComboBox cob_baudrateb = new ComboBox();
        internal Button bt_loadProtocolb = new Button();
        internal GroupBox gp_singlereqb = new GroupBox();
        /// <summary>
        /// As for type A, both radios get Unchecked and only rb_singlereqb gets Click.
        /// </summary>
        internal RadioButton rb_singlereqb = new RadioButton();
        internal RadioButton rb_endlessreqb = new RadioButton();
        internal Label lb_str_tb_interreqb0 = new Label();
        internal TextBox tb_interreqb = new TextBox();
        internal Label lb_str_tb_interreqb1 = new Label();
        /// <summary>
        /// Like chb_reseta, chb_resetb has both Checked and Unchecked handlers, so every true/false
        /// change runs one of them.
        /// </summary>
        internal CheckBox chb_resetb = new CheckBox();
        internal Label lb_str_tb_timeoutb0 = new Label();
        internal TextBox tb_timeoutb = new TextBox();
        internal Label lb_str_tb_timeoutb1 = new Label();
        /// <summary>
        /// Type B's start and stop buttons are named differently from type A's. Each subscription
        /// uses the handler name built from its own field, so renaming a field means changing its
        /// subscription line too.
        /// </summary>
        internal Button bt_Start_single_endless_b = new Button();
        internal Button bt_Stop_single_endless_b = new Button();
        internal GroupBox gp_layer4b = new GroupBox();
        internal Label lb_str_tb_datasendlayer4b0 = new Label();
        internal TextBoxBinHex tb_datasendlayer4b = new TextBoxBinHex();
        internal Label lb_str_tb_datasendlayer4b1 = new Label();
        internal CheckBox chb_txcrcb = new CheckBox();
        internal CheckBox chb_rxcrcb = new CheckBox();
        internal Button bt_senddatab = new Button();
        internal Label lb_str_tb_cardresponseb0 = new Label();
        internal TextBoxBinHex tb_cardresponseb = new TextBoxBinHex();
        internal Label lb_str_tb_cardresponseb1 = new Label();
        internal GroupBox gp_activateb = new GroupBox();
        /// <summary>
        /// tb_pupi has no handler; it is filled or read only by code elsewhere in the window.
        /// </summary>
        internal TextBoxBinHex tb_pupi = new TextBoxBinHex();
        internal Label lb_str_tb_pupi0 = new Label();
        internal Label lb_str_tb_pupi1 = new Label();
        internal Button bt_activateb = new Button();
        internal Button bt_deselectb = new Button();
        /// <summary>
        /// The type-F page has only two wired controls: bt_loadProtocolfelica and bt_getidmpmm.
        /// cob_baudratef and tb_idmpmm get no handlers.
        /// </summary>
        internal TabItem tabitem_typef = new TabItem();
        internal Rectangle rectangle5 = new Rectangle();
        internal Label lb_str_tabitem_typef0 = new Label();
        internal GroupBox gp_performreqc = new GroupBox();
        internal ComboBox cob_baudratef = new ComboBox();
        internal Button bt_loadProtocolfelica = new Button();
        internal Button bt_getidmpmm = new Button();
        internal Label lb_str_tb_idmpmm0 = new Label();
        internal TextBoxBinHex tb_idmpmm = new TextBoxBinHex();
        internal Label lb_str_tb_idmpmm1 = new Label();
        /// <summary>
        /// ISO15693 page: an inventory group with a time-slot ComboBox, a send/response group, an
        /// inventory-mode group and a read-block group.
        /// </summary>
        internal TabItem tabitem_ISO15693 = new TabItem();
        internal GroupBox gp_layer15693Invnetory = new GroupBox();
        internal Label lb_str_cob_InventorySlot0 = new Label();
        /// <summary>
        /// cob_timeslots15693 has no SelectionChanged handler, so its choice matters only when
        /// bt_Inventory15693_Click or another handler reads it.
        /// </summary>
        internal ComboBox cob_timeslots15693 = new ComboBox();
        internal Label lb_str_cob_Inventory1 = new Label();
        internal Label lb_str_cob_Inventory2 = new Label();
        internal TextBoxBinHex tb_inventory = new TextBoxBinHex();
        internal Button bt_Inventory15693 = new Button();
        internal Rectangle ISO15693_rectangle4 = new Rectangle();
        internal Label lb_str_tabitem_ISO156930 = new Label();
        internal GroupBox gp_15693Exchg = new GroupBox();
        internal Label lb_str_tb_15693Exchg0 = new Label();
        internal TextBoxBinHex tb_15693Exchg = new TextBoxBinHex();
        internal Label lb_str_tb_15693Exchg1 = new Label();
        internal CheckBox chb_txcrc15693 = new CheckBox();
        internal CheckBox chb_rxcrc15693 = new CheckBox();
        internal Button bt_senddataIso15693 = new Button();
        internal Label lb_str_tb_iso15693tagresp0 = new Label();
        internal TextBoxBinHex tb_cardresponseIso15693 = new TextBoxBinHex();
        internal Label lb_str_tb_cardresponseIso15693_1 = new Label();
        internal GroupBox gp_get_inventory15693 = new GroupBox();
        internal GroupBox gp_SingleInventory = new GroupBox();
        internal Button bt_loadProtocol15693 = new Button();
        /// <summary>
        /// Of the four radios here, only rb_singleinventory15693 and rb_endlessInventory15693 get
        /// handlers. Switching between rb_inventory15693 and rb_fastInventory15693 raises nothing
        /// wired here and is seen only through IsChecked.
        /// </summary>
        internal RadioButton rb_singleinventory15693 = new RadioButton();
        internal RadioButton rb_endlessInventory15693 = new RadioButton();
        internal RadioButton rb_inventory15693 = new RadioButton();
        internal RadioButton rb_fastInventory15693 = new RadioButton();
        internal Label lb_str_tb_interInventory0 = new Label();
        internal TextBox tb_interInventory = new TextBox();
        internal Label lb_str_tb_interInventory1 = new Label();
        /// <summary>
        /// This reset box uses the ch_ prefix, not chb_, but it is wired the same way as
        /// chb_reseta, with both Checked and Unchecked.
        /// </summary>
        internal CheckBox ch_resetIso15693 = new CheckBox();
        internal Label lb_str_tb_timeout156930 = new Label();
        internal TextBox tb_timeout15693 = new TextBox();
        internal Label lb_str_tb_timeout156931 = new Label();
        internal Button bt_SendInventory15693 = new Button();
        internal Button bt_StopInventory15693 = new Button();
        internal GroupBox gp_ISO15693 = new GroupBox();
        internal Button bt_ReadBlockIso15693 = new Button();
        internal Label lb_str_cob_baudrate15693 = new Label();
        /// <summary>
        /// The block number is a plain TextBox with no handler, so bt_ReadBlockIso15693_Click has
        /// to get it from Text.
        /// </summary>
        internal TextBox tb_BlockNum15693 = new TextBox();
        internal Label lb_str_tb_15693ReadRsp1 = new Label();
        internal Label lb_str_tb_15693ReadRsp = new Label();
        internal TextBoxBinHex tb_ISO15693ReadResponse = new TextBoxBinHex();
        /// <summary>
        /// LPCD page: EEPROM configuration boxes with an update button, and a mode group with
        /// detect time, perform and stop buttons.
        /// </summary>
        internal TabItem tabitem_LPCD = new TabItem();
        internal GroupBox gp_Lpcd = new GroupBox();
        internal GroupBox LPCD_EEConfig = new GroupBox();
        internal Label lb_str_LpcdRef_Value = new Label();
        internal TextBox tb_lpcdref_val = new TextBox();
        internal Label lb_str_Threshold_Value = new Label();
        internal TextBox tb_lpcdThreshold_val = new TextBox();
        internal Label lb_str_lpcdfieldOnTime = new Label();
        internal TextBox tb_lpcdfieldOnTime = new TextBox();
        internal Label lb_str_lpcdToggleBeforeFieldOnTime = new Label();
        internal TextBox tb_lpcdToggleBeforeFieldOnTime = new TextBox();
        internal Label lb_str_lpcdToggleAfterFieldOffTime = new Label();
        internal TextBox tb_lpcdToggleAfterFieldOffTime = new TextBox();
        /// <summary>
        /// This is the only LPCD control that reacts to a change rather than a click.
        /// SelectionChanged also fires when code changes the selection, so setting it from code
        /// runs the handler too.
        /// </summary>
        internal ComboBox cob_UseLPCD_RefEEPROM = new ComboBox();
        /// <summary>
        /// chb_EnablerGPIO_Ctrl and the five value boxes above have no handlers; their values are
        /// taken when bt_lpcd_thres_Ref_val_update_Click or another handler reads them.
        /// </summary>
        internal CheckBox chb_EnablerGPIO_Ctrl = new CheckBox();
        internal Button bt_lpcd_thres_Ref_val_update = new Button();
        internal GroupBox gp_lpcdmode = new GroupBox();
        internal TextBox tb_lpcddetect_time = new TextBox();
        internal Label lb_str_tb_lpcddetect_time = new Label();
        internal Label lb_str_tb_lpcddetect_time_ms = new Label();
        internal Button bt_performlpcd = new Button();
        internal Button bt_stoplpcd = new Button();
        /// <summary>
        /// DPC page, with its own TabControl holding a correlation-test page and, declared below, a
        /// calibration page.
        /// </summary>
        internal TabItem tabitem_DPC = new TabItem();
        internal TabControl tab_CorrelationTest = new TabControl();
        internal TabItem tabitem_Correlation_tst = new TabItem();
        internal GroupBox gp_DPC_correlation = new GroupBox();
        internal GroupBox gp_DPC_correlation_userentry = new GroupBox();
        internal Label lb_str_lb_ITVDDUnloaded = new Label();
        internal TextBox tb_itvdd = new TextBox();
        internal Label lb_str_lb_ITVDDUnloaded_mA = new Label();
        internal Label lb_str_lb_LoadingCases = new Label();
        /// <summary>
        /// cob_Loadingcases_num has no SelectionChanged handler, unlike cob_Gear_num on the
        /// calibration page, so a change in it runs nothing here.
        /// </summary>
        internal ComboBox cob_Loadingcases_num = new ComboBox();
        internal Label lb_str_lb_StepSize = new Label();
        internal TextBox tb_stepSize = new TextBox();
        internal Label lb_str_lb_StepSize_range = new Label();
        internal Label lb_AGC_val = new Label();
        internal Label lb_str_lb_AGC = new Label();
        internal Label lb_str_lb_AGCval = new Label();
        internal Label lb_str_lb_ITVDDMax = new Label();
        internal TextBox tb_itvdd_max = new TextBox();
        internal Label lb_str_lb_ITVDDmax_mA = new Label();
        internal Label lb_ITVDD = new Label();
        internal Label lb_str_lb_ITVDD = new Label();
        internal Label lb_str_lb_ITVDDma = new Label();
        /// <summary>
        /// The three buttons of the correlation page are wired to bt_StartLoading_Click,
        /// bt_Save_AGC_Val_Click and bt_Export_AGC_Val_Click.
        /// </summary>
        internal Button bt_StartLoading = new Button();
        internal Button bt_Save_AGC_Val = new Button();
        internal Label lb_str_lb_ITVDDUnloaded_range = new Label();
        internal Button bt_Export_AGC_Val = new Button();
        internal GroupBox gb_dg_agcVal = new GroupBox();
        /// <summary>
        /// No events are hooked on either DataGrid, so edits or selections in them run no handler
        /// wired here.
        /// </summary>
        internal DataGrid dg_AGC_ITVDD = new DataGrid();
        internal TabItem tabitem_DPCCalibration = new TabItem();
        internal GroupBox gp_DPC_calibration = new GroupBox();
        internal Label lb_str_lb_NumofGear = new Label();
        /// <summary>
        /// cob_Gear_num is wired to cob_Gear_num_SelectionChanged, so a handler runs on each
        /// selection change, including ones made from code.
        /// </summary>
        internal ComboBox cob_Gear_num = new ComboBox();
        internal Label lb_str_lb_GearITVDDLimit = new Label();
        internal TextBox tb_gearitvddlimit = new TextBox();
        internal Label lb_str_lb_GearITVDDLimit_mA = new Label();
        internal Label lb_GEAR_AGC_val = new Label();
        internal Label lb_str_lb_GEAR_AGC = new Label();
        internal Label lb_str_lb_Gear_AGCval = new Label();
        /// <summary>
        /// The two clear check boxes have no handlers; only bt_ClearGearAGC has one, so their state
        /// matters only when a handler reads it.
        /// </summary>
        internal CheckBox chb_clearAGCThreshVal = new CheckBox();
        internal CheckBox chb_clearGearVal = new CheckBox();
        internal Button bt_ClearGearAGC = new Button();
        internal DataGrid dg_DPC_Cal = new DataGrid();
        internal Button bt_StartCalibration = new Button();
        internal Button bt_SaveGearAGC = new Button();
        internal Button bt_WriteGearAGCEEPROM = new Button();
        /// <summary>
        /// The EMVCo loopback page has two wired buttons: bt_EMVCoLoadBinary and bt_EMVCoStart.
        /// </summary>
        internal TabItem tabitem_EMVCoLoopback = new TabItem();
        internal GroupBox gp_EMVCoLoopback = new GroupBox();
        internal Button bt_EMVCoLoadBinary = new Button();
        internal Button bt_EMVCoStart = new Button();
        internal Grid grid_part_register = new Grid();
        /// <summary>
        /// Register panel: choosing a register name runs cob_registername_SelectionChanged, and
        /// reading or writing needs a button click.
        /// </summary>
        internal ComboBox cob_registername = new ComboBox();
        internal Button bt_readregister = new Button();
        internal Button bt_writeregister = new Button();
        internal Label lb_str_lb_registeraddress0 = new Label();
        internal Label lb_registeraddress = new Label();
        internal Label lb_str_lb_registeraddress1 = new Label();
        /// <summary>
        /// Bit editor of 32 rows, bit31 down to bit0, each a Grid holding a CheckBox, a
        /// TextBoxBinHex and a Label. InitializeComponent gives every row the same three handlers,
        /// so a handler can only tell which bit fired from its sender argument. Adding a row needs
        /// both its fields here and its three subscription lines.
        /// </summary>
        internal Grid grid_bit = new Grid();
        internal Grid grid_bit31 = new Grid();
        /// <summary>
        /// Only Unchecked is subscribed on the bit check boxes, not Checked or Click.
        /// </summary>
        internal CheckBox chb_bit31 = new CheckBox();
        /// <summary>
        /// In InitializeComponent each bit box is cast to UIElement before KeyUp is hooked, which
        /// binds to the UIElement KeyUp routed event rather than any member of that name on
        /// TextBoxBinHex.
        /// </summary>
        internal TextBoxBinHex tb_bit31 = new TextBoxBinHex();
        /// <summary>
        /// Double-clicking this caption runs toggleBit, the one handler attached to lb_str_ labels
        /// in this file.
        /// </summary>
        internal Label lb_str_tb_bit31 = new Label();
        internal Grid grid_bit30 = new Grid();
        internal CheckBox chb_bit30 = new CheckBox();
        internal TextBoxBinHex tb_bit30 = new TextBoxBinHex();
        internal Label lb_str_tb_bit30 = new Label();
        internal Grid grid_bit29 = new Grid();
        internal CheckBox chb_bit29 = new CheckBox();
        internal TextBoxBinHex tb_bit29 = new TextBoxBinHex();
        internal Label lb_str_tb_bit29 = new Label();
        internal Grid grid_bit28 = new Grid();
        internal CheckBox chb_bit28 = new CheckBox();
        internal TextBoxBinHex tb_bit28 = new TextBoxBinHex();
        internal Label lb_str_tb_bit28 = new Label();
        internal Grid grid_bit27 = new Grid();
        internal CheckBox chb_bit27 = new CheckBox();
        internal TextBoxBinHex tb_bit27 = new TextBoxBinHex();
        internal Label lb_str_tb_bit27 = new Label();
        internal Grid grid_bit26 = new Grid();
        internal CheckBox chb_bit26 = new CheckBox();
        internal TextBoxBinHex tb_bit26 = new TextBoxBinHex();
        internal Label lb_str_tb_bit26 = new Label();
        internal Grid grid_bit25 = new Grid();
        internal CheckBox chb_bit25 = new CheckBox();
        internal TextBoxBinHex tb_bit25 = new TextBoxBinHex();
        internal Label lb_str_tb_bit25 = new Label();
        internal Grid grid_bit24 = new Grid();
        internal CheckBox chb_bit24 = new CheckBox();
        internal TextBoxBinHex tb_bit24 = new TextBoxBinHex();
        internal Label lb_str_tb_bit24 = new Label();
        internal Grid grid_bit23 = new Grid();
        internal CheckBox chb_bit23 = new CheckBox();
        internal TextBoxBinHex tb_bit23 = new TextBoxBinHex();
        internal Label lb_str_tb_bit23 = new Label();
        internal Grid grid_bit22 = new Grid();
        internal CheckBox chb_bit22 = new CheckBox();
        internal TextBoxBinHex tb_bit22 = new TextBoxBinHex();
        internal Label lb_str_tb_bit22 = new Label();
        internal Grid grid_bit21 = new Grid();
        internal CheckBox chb_bit21 = new CheckBox();
        internal TextBoxBinHex tb_bit21 = new TextBoxBinHex();
        internal Label lb_str_tb_bit21 = new Label();
        internal Grid grid_bit20 = new Grid();
        internal CheckBox chb_bit20 = new CheckBox();
        internal TextBoxBinHex tb_bit20 = new TextBoxBinHex();
        internal Label lb_str_tb_bit20 = new Label();
        internal Grid grid_bit19 = new Grid();
        internal CheckBox chb_bit19 = new CheckBox();
        internal TextBoxBinHex tb_bit19 = new TextBoxBinHex();
        internal Label lb_str_tb_bit19 = new Label();
        internal Grid grid_bit18 = new Grid();
        internal CheckBox chb_bit18 = new CheckBox();
        internal TextBoxBinHex tb_bit18 = new TextBoxBinHex();
        internal Label lb_str_tb_bit18 = new Label();
        internal Grid grid_bit17 = new Grid();
        internal CheckBox chb_bit17 = new CheckBox();
        internal TextBoxBinHex tb_bit17 = new TextBoxBinHex();
        internal Label lb_str_tb_bit17 = new Label();
        internal Grid grid_bit16 = new Grid();
        internal CheckBox chb_bit16 = new CheckBox();
        internal TextBoxBinHex tb_bit16 = new TextBoxBinHex();
        internal Label lb_str_tb_bit16 = new Label();
        internal Grid grid_bit15 = new Grid();
        internal CheckBox chb_bit15 = new CheckBox();
        internal TextBoxBinHex tb_bit15 = new TextBoxBinHex();
        internal Label lb_str_tb_bit15 = new Label();
        internal Grid grid_bit14 = new Grid();
        internal CheckBox chb_bit14 = new CheckBox();
        internal TextBoxBinHex tb_bit14 = new TextBoxBinHex();
        internal Label lb_str_tb_bit14 = new Label();
        internal Grid grid_bit13 = new Grid();
        internal CheckBox chb_bit13 = new CheckBox();
        internal TextBoxBinHex tb_bit13 = new TextBoxBinHex();
        internal Label lb_str_tb_bit13 = new Label();
        internal Grid grid_bit12 = new Grid();
        internal CheckBox chb_bit12 = new CheckBox();
        internal TextBoxBinHex tb_bit12 = new TextBoxBinHex();
        internal Label lb_str_tb_bit12 = new Label();
        internal Grid grid_bit11 = new Grid();
        internal CheckBox chb_bit11 = new CheckBox();
        internal TextBoxBinHex tb_bit11 = new TextBoxBinHex();
        internal Label lb_str_tb_bit11 = new Label();
        internal Grid grid_bit10 = new Grid();
        internal CheckBox chb_bit10 = new CheckBox();
        internal TextBoxBinHex tb_bit10 = new TextBoxBinHex();
        internal Label lb_str_tb_bit10 = new Label();
        internal Grid grid_bit9 = new Grid();
        internal CheckBox chb_bit9 = new CheckBox();
        internal TextBoxBinHex tb_bit9 = new TextBoxBinHex();
        internal Label lb_str_tb_bit9 = new Label();
        internal Grid grid_bit8 = new Grid();
        internal CheckBox chb_bit8 = new CheckBox();
        internal TextBoxBinHex tb_bit8 = new TextBoxBinHex();
        internal Label lb_str_tb_bit8 = new Label();
        internal Grid grid_bit7 = new Grid();
        internal CheckBox chb_bit7 = new CheckBox();
        internal TextBoxBinHex tb_bit7 = new TextBoxBinHex();
        internal Label lb_str_tb_bit7 = new Label();
        internal Grid grid_bit6 = new Grid();
        internal CheckBox chb_bit6 = new CheckBox();
        internal TextBoxBinHex tb_bit6 = new TextBoxBinHex();
        internal Label lb_str_tb_bit6 = new Label();
        internal Grid grid_bit5 = new Grid();
        internal CheckBox chb_bit5 = new CheckBox();
        internal TextBoxBinHex tb_bit5 = new TextBoxBinHex();
        internal Label lb_str_tb_bit5 = new Label();
        internal Grid grid_bit4 = new Grid();
        internal CheckBox chb_bit4 = new CheckBox();
        internal TextBoxBinHex tb_bit4 = new TextBoxBinHex();
        internal Label lb_str_tb_bit4 = new Label();
        internal Grid grid_bit3 = new Grid();
        internal CheckBox chb_bit3 = new CheckBox();
        internal TextBoxBinHex tb_bit3 = new TextBoxBinHex();
        internal Label lb_str_tb_bit3 = new Label();
        internal Grid grid_bit2 = new Grid();
        internal CheckBox chb_bit2 = new CheckBox();
        internal TextBoxBinHex tb_bit2 = new TextBoxBinHex();
        internal Label lb_str_tb_bit2 = new Label();
        internal Grid grid_bit1 = new Grid();
        internal CheckBox chb_bit1 = new CheckBox();
        internal TextBoxBinHex tb_bit1 = new TextBoxBinHex();
        internal Label lb_str_tb_bit1 = new Label();
        /// <summary>
        /// Bit 0 is the last row; the shared handlers carry the bit0 name even though all 32 rows
        /// use them.
        /// </summary>
        internal Grid grid_bit0 = new Grid();
        internal CheckBox chb_bit0 = new CheckBox();
        internal TextBoxBinHex tb_bit0 = new TextBoxBinHex();
        internal Label lb_str_tb_bit0 = new Label();
        internal Label lb_str_chb_bit = new Label();
        internal Label lb_str_tb_hexvalue0 = new Label();
        internal Label lb_str_tb_hexvalue2 = new Label();
        internal Label lb_str_tb_hexvalue1 = new Label();
        /// <summary>
        /// tb_hexvalue has its own KeyUp handler, tb_hexvalue_KeyUp, separate from the one shared
        /// by the bit boxes.
        /// </summary>
        internal TextBoxBinHex tb_hexvalue = new TextBoxBinHex();
        internal Label lb_str_tb_hexvalue3 = new Label();
        internal Rectangle rectangle1 = new Rectangle();
        /// <summary>
        /// EEPROM/RAM selection: cob_startaddress_SelectionChanged runs on every selection change.
        /// </summary>
        internal GroupBox gp_eepromram = new GroupBox();
        internal ComboBox cob_startaddress = new ComboBox();
        /// <summary>
        /// rb_operationeeprom is wired to Checked, which WPF also raises when code sets IsChecked
        /// to true, while rb_operationram is wired to Click, which a user click raises but setting
        /// IsChecked from code does not.
        /// </summary>
        internal RadioButton rb_operationeeprom = new RadioButton();
        internal RadioButton rb_operationram = new RadioButton();
        internal GroupBox gp_writeoption = new GroupBox();
        /// <summary>
        /// Both write-option radios are wired to Click only, so changing their IsChecked from code
        /// runs neither handler.
        /// </summary>
        internal RadioButton rb_writeall = new RadioButton();
        internal RadioButton rb_singlebitoperation = new RadioButton();
        internal Label lb_str_bo_register0 = new Label();
        internal Border bo_register = new Border();
        internal Grid grid_testsignalpart = new Grid();
        internal Label lb_str_bo_testsignal = new Label();
        internal Label lb_str_cob_signalgroup0 = new Label();
        internal Label lb_str_cob_signalgroup1 = new Label();
        /// <summary>
        /// Test-signal section: all three ComboBoxes have SelectionChanged handlers, so each pick
        /// runs code straight away, while routing and enabling wait for their buttons.
        /// </summary>
        internal ComboBox cob_signalgroup = new ComboBox();
        internal Label lb_str_cob_testsignal0 = new Label();
        internal ComboBox cob_testsignal = new ComboBox();
        internal Label lb_str_cob_outputpin0 = new Label();
        internal ComboBox cob_outputpin = new ComboBox();
        internal Button bt_routesignal = new Button();
        internal Button bt_EnableTestSignal = new Button();
        internal Border bo_testsignal = new Border();
        internal Grid grid_genericcommands = new Grid();
        /// <summary>
        /// Generic commands: the three field buttons are each wired to their own click handler.
        /// </summary>
        internal Button bt_fieldon = new Button();
        internal Button bt_fieldoff = new Button();
        internal Button bt_fieldreset = new Button();
        internal Label lb_str_bo_genericcommands = new Label();
        internal Border bo_genericcommands = new Border();
        internal Grid grid_EEPROMcommands = new Grid();
        internal GroupBox gp_eepromsingle = new GroupBox();
        internal Grid grid_singleeepromreadwrite = new Grid();
        internal Label lb_str_lb_eepromregionaddress = new Label();
        /// <summary>
        /// The EEPROM address and data boxes are plain TextBox controls with no handlers;
        /// bt_Readeeprom_Click and bt_Writeeeprom_Click are the wired entry points next to them.
        /// </summary>
        internal TextBox tb_EEpromaddress = new TextBox();
        internal Label lb_str_lb_eepromregiondata = new Label();
        internal TextBox tb_EEpromdata = new TextBox();
        internal Button bt_Readeeprom = new Button();
        internal Button bt_Writeeeprom = new Button();
        internal Label lb_str_bo_eepromaacesscommands = new Label();
        /// <summary>
        /// The dump and load buttons are wired to bt_dumpeeprom_Click and bt_loadeeprom_Click.
        /// </summary>
        internal Button bt_dumpeeprom = new Button();
        internal Button bt_loadeeprom = new Button();
        internal Border bo_EEPROMcommands = new Border();
        internal Grid grid_logmonitor = new Grid();
        internal Border bo_logmonitor = new Border();
        internal Label lb_str_bo_logmonitor = new Label();
        /// <summary>
        /// logger_monitor is a LogViewer with no events hooked here; bt_savelog in the status bar
        /// is the wired control next to logging.
        /// </summary>
        internal LogViewer logger_monitor = new LogViewer();
        internal Grid grid_statusbar = new Grid();
        /// <summary>
        /// Status bar: its five buttons have click handlers, while the status label, image,
        /// CircularProgressBar and tb_status have none and serve as outputs that handlers write to.
        /// </summary>
        internal Button bt_start = new Button();
        internal Button bt_softreset = new Button();
        internal Button bt_Sfwu = new Button();
        internal Button bt_help = new Button();
        internal Button bt_savelog = new Button();
        internal Label lb_str_tb_status0 = new Label();
        internal Image img_status = new Image();
        internal CircularProgressBar progressBar = new CircularProgressBar();
        internal TextBoxBinHex tb_status = new TextBoxBinHex();
        internal Border bo_status = new Border();

        /// <summary>
        /// Only subscribes handlers with +=, and each += adds another delegate. A second call would
        /// therefore make every handler run twice per event, so the method must run exactly once
        /// per window, after the field initializers have created the controls.
        /// </summary>
        public void InitializeComponent()
        {
            this.Closed += Window_Closed;

            bt_activatelayer3.Click += bt_activatelayer3_Click;
            bt_halt.Click += bt_halt_Click;
            bt_reactivatelayer3.Click += bt_reactivatelayer3_Click;
            bt_activatelayer4.Click += bt_activatelayer4_Click;
            bt_deselecta.Click += bt_deselecta_Click;
            bt_senddataa.Click += bt_senddataa_Click;
            bt_getappids.Click += bt_getappids_Click;
            bt_loadProtocola.Click += bt_loadProtocola_Click;
            rb_singlereqa.Unchecked += rb_singlereqa_Unchecked;
            rb_singlereqa.Click += rb_singlereqa_Click;
            rb_endlessreqa.Unchecked += rb_endlessreqa_Unchecked;
            chb_reseta.Checked += chb_reseta_Checked;
            chb_reseta.Unchecked += chb_reseta_Unchecked;
            bt_activatea.Click += bt_activatea_Click;
            bt_endlessreqa_stop.Click += bt_endlessreqa_stop_Click;

            bt_loadProtocolb.Click += bt_loadProtocolb_Click;
            rb_singlereqb.Unchecked += rb_singlereqb_Unchecked;
            rb_singlereqb.Click += rb_singlereqb_Click;
            rb_endlessreqb.Unchecked += rb_endlessreqb_Unchecked;
            chb_resetb.Checked += chb_resetb_Checked;
            chb_resetb.Unchecked += chb_resetb_Unchecked;
            bt_Start_single_endless_b.Click += bt_Start_single_endless_b_Click;
            bt_Stop_single_endless_b.Click += bt_Stop_single_endless_b_Click;
            bt_senddatab.Click += bt_senddatab_Click;
            bt_activateb.Click += bt_activateb_Click;
            bt_deselectb.Click += bt_deselectb_Click;

            bt_loadProtocolfelica.Click += bt_loadProtocolfelica_Click;
            bt_getidmpmm.Click += bt_getidmpmm_Click;

            bt_Inventory15693.Click += bt_Inventory15693_Click;
            bt_senddataIso15693.Click += bt_senddataIso15693_Click;
            bt_loadProtocol15693.Click += bt_loadProtocol15693_Click;
            rb_singleinventory15693.Unchecked += rb_singleinventory15693_Unchecked;
            rb_singleinventory15693.Click += rb_singleinventory15693_Click;
            rb_endlessInventory15693.Unchecked += rb_endlessInventory15693_Unchecked;
            ch_resetIso15693.Checked += ch_resetIso15693_Checked;
            ch_resetIso15693.Unchecked += ch_resetIso15693_Unchecked;
            bt_SendInventory15693.Click += bt_SendInventory15693_Click;
            bt_StopInventory15693.Click += bt_StopInventory15693_Click;
            bt_ReadBlockIso15693.Click += bt_ReadBlockIso15693_Click;

            cob_UseLPCD_RefEEPROM.SelectionChanged += cob_UseLPCD_RefEEPROM_SelectionChanged;
            bt_lpcd_thres_Ref_val_update.Click += bt_lpcd_thres_Ref_val_update_Click;
            bt_performlpcd.Click += bt_performlpcd_Click;
            bt_stoplpcd.Click += bt_stoplpcd_Click;

            bt_StartLoading.Click += bt_StartLoading_Click;
            bt_Save_AGC_Val.Click += bt_Save_AGC_Val_Click;
            bt_Export_AGC_Val.Click += bt_Export_AGC_Val_Click;
            cob_Gear_num.SelectionChanged += cob_Gear_num_SelectionChanged;
            bt_ClearGearAGC.Click += bt_ClearGearAGC_Click;
            bt_StartCalibration.Click += bt_StartCalibration_Click;
            bt_SaveGearAGC.Click += bt_SaveGearAGC_Click;
            bt_WriteGearAGCEEPROM.Click += bt_WriteGearAGCEEPROM_Click;

            bt_EMVCoLoadBinary.Click += bt_EMVCoLoadBinary_Click;
            bt_EMVCoStart.Click += bt_EMVCoStart_Click;

            cob_registername.SelectionChanged += cob_registername_SelectionChanged;
            bt_readregister.Click += bt_readregister_Click;
            bt_writeregister.Click += bt_writeregister_Click;

            chb_bit31.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit31).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit31.MouseDoubleClick += toggleBit;
            chb_bit30.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit30).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit30.MouseDoubleClick += toggleBit;
            chb_bit29.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit29).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit29.MouseDoubleClick += toggleBit;
            chb_bit28.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit28).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit28.MouseDoubleClick += toggleBit;
            chb_bit27.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit27).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit27.MouseDoubleClick += toggleBit;
            chb_bit26.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit26).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit26.MouseDoubleClick += toggleBit;
            chb_bit25.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit25).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit25.MouseDoubleClick += toggleBit;
            chb_bit24.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit24).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit24.MouseDoubleClick += toggleBit;
            chb_bit23.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit23).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit23.MouseDoubleClick += toggleBit;
            chb_bit22.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit22).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit22.MouseDoubleClick += toggleBit;
            chb_bit21.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit21).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit21.MouseDoubleClick += toggleBit;
            chb_bit20.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit20).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit20.MouseDoubleClick += toggleBit;
            chb_bit19.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit19).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit19.MouseDoubleClick += toggleBit;
            chb_bit18.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit18).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit18.MouseDoubleClick += toggleBit;
            chb_bit17.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit17).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit17.MouseDoubleClick += toggleBit;
            chb_bit16.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit16).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit16.MouseDoubleClick += toggleBit;
            chb_bit15.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit15).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit15.MouseDoubleClick += toggleBit;
            chb_bit14.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit14).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit14.MouseDoubleClick += toggleBit;
            chb_bit13.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit13).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit13.MouseDoubleClick += toggleBit;
            chb_bit12.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit12).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit12.MouseDoubleClick += toggleBit;
            chb_bit11.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit11).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit11.MouseDoubleClick += toggleBit;
            chb_bit10.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit10).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit10.MouseDoubleClick += toggleBit;
            chb_bit9.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit9).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit9.MouseDoubleClick += toggleBit;
            chb_bit8.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit8).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit8.MouseDoubleClick += toggleBit;
            chb_bit7.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit7).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit7.MouseDoubleClick += toggleBit;
            chb_bit6.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit6).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit6.MouseDoubleClick += toggleBit;
            chb_bit5.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit5).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit5.MouseDoubleClick += toggleBit;
            chb_bit4.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit4).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit4.MouseDoubleClick += toggleBit;
            chb_bit3.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit3).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit3.MouseDoubleClick += toggleBit;
            chb_bit2.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit2).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit2.MouseDoubleClick += toggleBit;
            chb_bit1.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit1).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit1.MouseDoubleClick += toggleBit;
            chb_bit0.Unchecked += chb_bit0_Unchecked;
            ((UIElement)tb_bit0).KeyUp += tb_bit0_KeyUp;
            lb_str_tb_bit0.MouseDoubleClick += toggleBit;
            ((UIElement)tb_hexvalue).KeyUp += tb_hexvalue_KeyUp;

            cob_startaddress.SelectionChanged += cob_startaddress_SelectionChanged;
            rb_operationeeprom.Checked += rb_operationeeprom_Checked;
            rb_operationram.Click += rb_operationram_Click;
            rb_writeall.Click += rb_writeall_Click;
            rb_singlebitoperation.Click += rb_singlebitoperation_Click;

            cob_signalgroup.SelectionChanged += cob_signalgroup_SelectionChanged;
            cob_testsignal.SelectionChanged += cob_testsignal_SelectionChanged;
            cob_outputpin.SelectionChanged += cob_outputpin_SelectionChanged;
            bt_routesignal.Click += bt_routesignal_Click;
            bt_EnableTestSignal.Click += bt_EnableTestSignal_Click;

            bt_fieldon.Click += bt_fieldon_Click;
            bt_fieldoff.Click += bt_fieldoff_Click;
            bt_fieldreset.Click += bt_fieldreset_Click;

            bt_Readeeprom.Click += bt_Readeeprom_Click;
            bt_Writeeeprom.Click += bt_Writeeeprom_Click;
            bt_dumpeeprom.Click += bt_dumpeeprom_Click;
            bt_loadeeprom.Click += bt_loadeeprom_Click;

            bt_start.Click += bt_start_Click;
            bt_softreset.Click += bt_softreset_Click;
            bt_Sfwu.Click += bt_Sfwu_Click;
            bt_help.Click += bt_help_Click;
            bt_savelog.Click += bt_savelog_Click;
        }
    }
}
