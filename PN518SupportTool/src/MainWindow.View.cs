/*
 * Builds the whole main window in code. buildView's local helpers each set a few properties on a
 * control and return that same control, so the calls nest into one expression whose shape mirrors
 * the layout. The work runs in this order: the helpers, then the starting states of the controls,
 * then the tab pages, then the register bit grid, then the other framed parts, the status bar and
 * the root DockPanel. The controls are fields that already exist when buildView runs. A WPF
 * element can have only one parent, so each control is placed exactly once; adding it under a
 * second parent would throw.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using SupportToolControlLibrary;

namespace PN518SupportTool
{
    public partial class MainWindow
    {
        /// <summary>
        /// The status-bar panel: it holds the status label, img_status, progressBar and tb_status,
        /// and its background can mark the status line (red for an error, yellow for a cancel).
        /// </summary>
        internal DockPanel Panel_StatusBar = new DockPanel();

        /// <summary>
        /// The view, the part MainWindow.xaml would hold: it places every control that the field
        /// initializers of MainWindow.Controls.cs create into the window, and gives labels and buttons
        /// their text. It gives the window its base title, so it must run before the constructor
        /// appends the version to it.
        /// </summary>
        private void buildView()
        {
            // Every later caption here is fixed text, apart from the buttons set up by resource.
            this.Title = "PN518 Support Tool";

            #region Helpers
            // Sets the caption and returns the same control, so the call can sit inside row, group
            // or page as an argument. Being generic keeps the concrete type: title, for example,
            // gets a Label back. Only a Button gets the 8 by 2 padding; labels, check boxes and
            // radio buttons keep their default padding.
            T text<T>(T control, string s) where T : ContentControl
            {
                control.Content = s;
                if (control is Button) control.Padding = new Thickness(8, 2, 8, 2);
                return control;
            }
            // Gives a fixed width. Combo boxes and text boxes use it so that the boxes of one
            // group share a width, for example 60 for the interval and timeout fields and 200 for
            // hex data.
            T sized<T>(T element, double width) where T : FrameworkElement
            {
                element.Width = width;
                return element;
            }
            // A label that shows a value the code writes into it.
            Label shown(Label label)
            {
                // The gray one-pixel border and the 60 minimum width make the box visible even
                // before any value is written into it.
                label.MinWidth = 60;
                label.BorderBrush = Brushes.Gray;
                label.BorderThickness = new Thickness(1);
                return label;
            }
            // Caption and tooltip from the application's resources, which the code switches later.
            Button resource(Button button, string caption, string tooltip)
            {
                // The button gets the same padding as the buttons made by text, so the two kinds
                // look alike. SetResourceReference is a dynamic reference, so replacing the
                // resource under that key later changes the caption or tooltip on screen. Passing
                // null as the tooltip skips it, as bt_EMVCoStart does.
                button.Padding = new Thickness(8, 2, 8, 2);
                button.SetResourceReference(ContentControl.ContentProperty, caption);
                if (tooltip != null) button.SetResourceReference(FrameworkElement.ToolTipProperty, tooltip);
                return button;
            }
            // Shared by row and columns. Each item is cast to FrameworkElement so its
            // VerticalAlignment can be set, and an item that is not one would throw. Every caller
            // here passes controls or panels.
            StackPanel line(VerticalAlignment alignment, UIElement[] items)
            {
                StackPanel panel = new StackPanel();
                panel.Orientation = Orientation.Horizontal;
                foreach (FrameworkElement item in items)
                {
                    item.VerticalAlignment = alignment;
                    panel.Children.Add(item);
                }
                return panel;
            }
            // One line of controls; a label at its start is given a fixed width so the lines of a
            // group line up.
            StackPanel row(params UIElement[] items)
            {
                // Every item gets a margin of 2. The check reads items[0], so a row needs at least
                // one item, and every call here passes some. For example, the ATQA, SAK and UID
                // labels all get width 100, so their value boxes start at the same x.
                foreach (FrameworkElement item in items) item.Margin = new Thickness(2);
                if (items[0] is Label) ((Label)items[0]).MinWidth = 100;
                return line(VerticalAlignment.Center, items);
            }
            // Aligns to the top, so that groups or stacks of different heights placed side by side
            // share their top edge instead of being centred.
            StackPanel columns(params UIElement[] items)
            {
                return line(VerticalAlignment.Top, items);
            }
            // A StackPanel with its default vertical orientation: items go top to bottom in the
            // order given.
            StackPanel stack(params UIElement[] items)
            {
                StackPanel panel = new StackPanel();
                foreach (UIElement item in items) panel.Children.Add(item);
                return panel;
            }
            // Sets the header and a margin of 3, and stacks the items vertically as the box's
            // content. The box itself is returned, so groups can nest, as the inventory group
            // inside the load-protocol group does.
            GroupBox group(GroupBox box, string header, params UIElement[] items)
            {
                box.Header = header;
                box.Margin = new Thickness(3);
                box.Content = stack(items);
                return box;
            }
            // A section title: the label above a coloured bar.
            StackPanel section(Rectangle bar, Label label)
            {
                // A 2-pixel steel-blue bar under a bold label. stack takes the label first, so the
                // bar lies below it.
                bar.Height = 2;
                bar.Fill = Brushes.SteelBlue;
                label.FontWeight = FontWeights.Bold;
                return stack(label, bar);
            }
            // Fills a TabItem that already exists. The content can itself be a TabControl, which
            // is how the card-type and DPC tabs nest inside tab_features.
            TabItem page(TabItem item, string header, UIElement content)
            {
                item.Header = header;
                item.Content = content;
                return item;
            }
            TabControl tabs(TabControl control, params TabItem[] items)
            {
                foreach (TabItem item in items) control.Items.Add(item);
                return control;
            }
            // A part of the window: its grid holds its border, the border its title and controls.
            Grid framed(Grid grid, Border border, params UIElement[] items)
            {
                // Sets up the border (gray, 1 wide, margin 3), stacks the items inside it and adds
                // it to the grid. It returns the grid, which is the element that the root layout
                // places.
                border.BorderBrush = Brushes.Gray;
                border.BorderThickness = new Thickness(1);
                border.Margin = new Thickness(3);
                border.Child = stack(items);
                grid.Children.Add(border);
                return grid;
            }
            Label title(Label label, string s)
            {
                // Bold, then text sets the caption; used for the heading of each framed part.
                label.FontWeight = FontWeights.Bold;
                return text(label, s);
            }
            #endregion

            #region Initial states
            // The connect button is shown once the board is found (_bw_RunWorkerCompletedBoardDetect).
            bt_start.Visibility = Visibility.Hidden;
            // The progress bar starts hidden, and the status line is read-only because the code
            // writes it and the user does not.
            progressBar.Visibility = Visibility.Hidden;
            tb_status.IsReadOnly = true;
            // The single modes are selected, so choosing endless mode unchecks them.
            rb_singlereqa.IsChecked = true;
            rb_singlereqb.IsChecked = true;
            rb_singleinventory15693.IsChecked = true;
            // Plain inventory is selected rather than fast inventory.
            rb_inventory15693.IsChecked = true;
            // CRC is on for sending and receiving under all three protocols by default.
            chb_txcrca.IsChecked = true;
            chb_rxcrca.IsChecked = true;
            chb_txcrcb.IsChecked = true;
            chb_rxcrcb.IsChecked = true;
            chb_txcrc15693.IsChecked = true;
            chb_rxcrc15693.IsChecked = true;
            // RAM operation: no EEPROM start address (as rb_operationram_Click sets it).
            rb_operationram.IsChecked = true;
            cob_startaddress.IsEnabled = false;
            // Write all bits: every mask box checked (as rb_writeall_Click sets them).
            rb_writeall.IsChecked = true;
            // The EEPROM boxes are read as "0x" and hex digits.
            tb_EEpromaddress.Text = "0x00";
            tb_EEpromdata.Text = "0x00";
            // These fixed heights keep the list, the log monitor and the two data grids from
            // stretching with what is written into them. Otherwise the window, which sizes to its
            // content, would grow with them.
            li_applications.Height = 60;
            logger_monitor.Height = 150;
            dg_AGC_ITVDD.Height = 250;
            dg_DPC_Cal.Height = 250;
            // Room for the largest page, so the window keeps its size from tab to tab.
            tab_features.MinWidth = 700;
            tab_features.MinHeight = 500;
            #endregion

            #region Card types, ISO 15693, LPCD, DPC, EMVCo
            // The card-type tabs. The Type A page has two columns: on the left, step-by-step
            // activation through layers 3 and 4, data exchange and application IDs; on the right,
            // loading the protocol and the single or endless request loop. Type B has the same
            // split, and FeliCa is one stack. Check boxes and radio buttons checked above get
            // their captions here through text.
            tabs(tab_typecard,
                page(tabitem_typea, "Type A", columns(
                    stack(section(rectangle2, text(lb_str_tabitem_typea0, "Activation step by step")),
                        group(gp_layer144433a, "ISO/IEC 14443-3A",
                            row(text(bt_activatelayer3, "Activate layer 3"), text(bt_halt, "Halt"), text(bt_reactivatelayer3, "Reactivate")),
                            row(text(lb_str_lb_atqa0, "ATQA"), shown(lb_atqa), text(lb_str_lb_atqa1, "hex")),
                            row(text(lb_str_lb_sak0, "SAK"), shown(lb_sak), text(lb_str_lb_sak1, "hex")),
                            row(text(lb_str_tb_uid0, "UID"), sized(tb_uid, 200), text(lb_str_tb_uid1, "hex"))),
                        group(gp_layer144434a, "ISO/IEC 14443-4A",
                            row(text(lb_str_cob_baudratelayer4a0, "Baud rate"), sized(cob_baudratelayer4a, 100), text(bt_activatelayer4, "Activate layer 4"), text(bt_deselecta, "Deselect")),
                            row(text(lb_str_tb_ats0, "ATS"), sized(tb_ats, 200), text(lb_str_tb_ats1, "hex"))),
                        group(gp_layer4a, "Data exchange",
                            row(text(lb_str_tb_datasendlayer4a0, "Data to send"), sized(tb_datasendlayer4a, 200), text(lb_str_tb_datasendlayer4a1, "hex")),
                            row(text(chb_txcrca, "TX CRC"), text(chb_rxcrca, "RX CRC"), text(bt_senddataa, "Send")),
                            row(text(lb_str_tb_cardresponsea0, "Card response"), sized(tb_cardresponsea, 200), text(lb_str_tb_cardresponsea1, "hex"))),
                        group(gp_getappids, "Applications",
                            row(text(bt_getappids, "Get application IDs"), text(lb_str_lib_applications0, "AIDs (hex)"), sized(li_applications, 120)))),
                    stack(section(rectangle3, text(lb_str_tabitem_typea1, "Protocol and requests")),
                        group(gp_loadprotocol_A, "Load protocol",
                            row(sized(cob_baudratea, 100), text(bt_loadProtocola, "Load protocol"))),
                        group(gp_singlereqa, "Request A",
                            row(text(rb_singlereqa, "Single request"), text(rb_endlessreqa, "Endless requests")),
                            row(text(lb_str_tb_interreqa0, "Interval"), sized(tb_interreqa, 60), text(lb_str_tb_interreqa1, "ms")),
                            row(text(chb_reseta, "Field reset between requests")),
                            row(text(lb_str_tb_timeouta0, "Timeout"), sized(tb_timeouta, 60), text(lb_str_tb_timeouta1, "ms")),
                            row(text(bt_activatea, "Activate"), text(bt_endlessreqa_stop, "Stop")))))),
                page(tabitem_typeb, "Type B", columns(
                    stack(section(rectangle4, text(lb_str_tabitem_typeb0, "ISO/IEC 14443 type B")),
                        group(gp_loadprotocol_B, "Load protocol",
                            row(sized(cob_baudrateb, 100), text(bt_loadProtocolb, "Load protocol"))),
                        group(gp_singlereqb, "Request B",
                            row(text(rb_singlereqb, "Single request"), text(rb_endlessreqb, "Endless requests")),
                            row(text(lb_str_tb_interreqb0, "Interval"), sized(tb_interreqb, 60), text(lb_str_tb_interreqb1, "ms")),
                            row(text(chb_resetb, "Field reset between requests")),
                            row(text(lb_str_tb_timeoutb0, "Timeout"), sized(tb_timeoutb, 60), text(lb_str_tb_timeoutb1, "ms")),
                            row(text(bt_Start_single_endless_b, "Start"), text(bt_Stop_single_endless_b, "Stop")))),
                    stack(
                        group(gp_activateb, "Activation (layers 3 and 4)",
                            row(text(bt_activateb, "Activate"), text(bt_deselectb, "Deselect")),
                            row(text(lb_str_tb_pupi0, "PUPI"), sized(tb_pupi, 200), text(lb_str_tb_pupi1, "hex"))),
                        group(gp_layer4b, "Data exchange",
                            row(text(lb_str_tb_datasendlayer4b0, "Data to send"), sized(tb_datasendlayer4b, 200), text(lb_str_tb_datasendlayer4b1, "hex")),
                            row(text(chb_txcrcb, "TX CRC"), text(chb_rxcrcb, "RX CRC"), text(bt_senddatab, "Send")),
                            row(text(lb_str_tb_cardresponseb0, "Card response"), sized(tb_cardresponseb, 200), text(lb_str_tb_cardresponseb1, "hex")))))),
                page(tabitem_typef, "FeliCa", stack(section(rectangle5, text(lb_str_tabitem_typef0, "FeliCa")),
                    group(gp_performreqc, "Request C",
                        row(sized(cob_baudratef, 100), text(bt_loadProtocolfelica, "Load protocol"), text(bt_getidmpmm, "Get IDm / PMm")),
                        row(text(lb_str_tb_idmpmm0, "IDm PMm"), sized(tb_idmpmm, 300), text(lb_str_tb_idmpmm1, "hex"))))));

            // The DPC tabs: loading cases for the correlation test with their AGC table, and gear
            // calibration with its table. The start buttons take caption and tooltip from
            // resources, so the code can change them later. The ranges shown in brackets are fixed
            // label text only; nothing here checks the entries against them.
            tabs(tab_CorrelationTest,
                page(tabitem_Correlation_tst, "Correlation test", group(gp_DPC_correlation, "Correlation test", columns(
                    group(gp_DPC_correlation_userentry, "Loading cases",
                        row(text(lb_str_lb_ITVDDUnloaded, "ITVDD unloaded"), sized(tb_itvdd, 60), text(lb_str_lb_ITVDDUnloaded_mA, "mA"), text(lb_str_lb_ITVDDUnloaded_range, "(0 - 250)")),
                        row(text(lb_str_lb_ITVDDMax, "ITVDD max"), sized(tb_itvdd_max, 60), text(lb_str_lb_ITVDDmax_mA, "mA")),
                        row(text(lb_str_lb_StepSize, "Step size"), sized(tb_stepSize, 60), text(lb_str_lb_StepSize_range, "(1 - 20)")),
                        row(text(lb_str_lb_LoadingCases, "Loading cases"), sized(cob_Loadingcases_num, 60)),
                        row(text(lb_str_lb_AGC, "AGC"), shown(lb_AGC_val), text(lb_str_lb_AGCval, "hex")),
                        row(text(lb_str_lb_ITVDD, "ITVDD"), shown(lb_ITVDD), text(lb_str_lb_ITVDDma, "mA")),
                        row(resource(bt_StartLoading, "bt_StartLoading_n", "bt_StartLoading_t"), text(bt_Save_AGC_Val, "Save AGC value"), text(bt_Export_AGC_Val, "Export"))),
                    group(gb_dg_agcVal, "AGC per ITVDD", sized(dg_AGC_ITVDD, 320))))),
                page(tabitem_DPCCalibration, "Calibration", group(gp_DPC_calibration, "DPC calibration", columns(
                    stack(
                        row(text(lb_str_lb_NumofGear, "Number of gears"), sized(cob_Gear_num, 60)),
                        row(text(lb_str_lb_GearITVDDLimit, "ITVDD limit"), sized(tb_gearitvddlimit, 60), text(lb_str_lb_GearITVDDLimit_mA, "mA")),
                        row(text(lb_str_lb_GEAR_AGC, "Gear AGC"), shown(lb_GEAR_AGC_val), text(lb_str_lb_Gear_AGCval, "hex")),
                        row(resource(bt_StartCalibration, "bt_StartCalibration_n", "bt_StartCalibration_t"), text(bt_SaveGearAGC, "Save gear AGC")),
                        row(text(bt_WriteGearAGCEEPROM, "Write gears to EEPROM")),
                        row(text(chb_clearGearVal, "Gear TX settings"), text(chb_clearAGCThreshVal, "AGC thresholds")),
                        row(text(bt_ClearGearAGC, "Clear in EEPROM"))),
                    sized(dg_DPC_Cal, 320)))));

            // The outer tab control. Its first and fourth pages hold the two tab controls built
            // above, and the others are built inline. The inventory group sits inside the
            // load-protocol group, so the inventory loop appears below the Load protocol button.
            tabs(tab_features,
                page(tabitem_typecards, "Card types", tab_typecard),
                page(tabitem_ISO15693, "ISO 15693", columns(
                    stack(section(ISO15693_rectangle4, text(lb_str_tabitem_ISO156930, "ISO/IEC 15693")),
                        group(gp_layer15693Invnetory, "Inventory",
                            row(text(lb_str_cob_InventorySlot0, "Time slots"), sized(cob_timeslots15693, 60), text(bt_Inventory15693, "Inventory")),
                            row(text(lb_str_cob_Inventory1, "UID"), sized(tb_inventory, 200), text(lb_str_cob_Inventory2, "hex"))),
                        group(gp_15693Exchg, "Data exchange",
                            row(text(lb_str_tb_15693Exchg0, "Data to send"), sized(tb_15693Exchg, 200), text(lb_str_tb_15693Exchg1, "hex")),
                            row(text(chb_txcrc15693, "TX CRC"), text(chb_rxcrc15693, "RX CRC"), text(bt_senddataIso15693, "Send")),
                            row(text(lb_str_tb_iso15693tagresp0, "Tag response"), sized(tb_cardresponseIso15693, 200), text(lb_str_tb_cardresponseIso15693_1, "hex"))),
                        group(gp_ISO15693, "Read single block",
                            row(text(lb_str_cob_baudrate15693, "Block number"), sized(tb_BlockNum15693, 60), text(bt_ReadBlockIso15693, "Read block")),
                            row(text(lb_str_tb_15693ReadRsp, "Block data"), sized(tb_ISO15693ReadResponse, 200), text(lb_str_tb_15693ReadRsp1, "hex")))),
                    group(gp_get_inventory15693, "Load protocol and inventory loop",
                        row(text(bt_loadProtocol15693, "Load protocol")),
                        group(gp_SingleInventory, "Inventory",
                            row(text(rb_singleinventory15693, "Single inventory"), text(rb_endlessInventory15693, "Endless inventory")),
                            row(text(rb_inventory15693, "Inventory"), text(rb_fastInventory15693, "Fast inventory")),
                            row(text(lb_str_tb_interInventory0, "Interval"), sized(tb_interInventory, 60), text(lb_str_tb_interInventory1, "ms")),
                            row(text(ch_resetIso15693, "Field reset between inventories")),
                            row(text(lb_str_tb_timeout156930, "Timeout"), sized(tb_timeout15693, 60), text(lb_str_tb_timeout156931, "ms")),
                            row(text(bt_SendInventory15693, "Start"), text(bt_StopInventory15693, "Stop")))))),
                page(tabitem_LPCD, "LPCD", group(gp_Lpcd, "Low power card detection",
                    group(LPCD_EEConfig, "Configuration in EEPROM",
                        row(text(lb_str_LpcdRef_Value, "Reference value"), sized(tb_lpcdref_val, 80)),
                        row(text(lb_str_Threshold_Value, "Threshold value"), sized(tb_lpcdThreshold_val, 80)),
                        row(text(lb_str_lpcdfieldOnTime, "Field on time"), sized(tb_lpcdfieldOnTime, 80)),
                        row(text(lb_str_lpcdToggleBeforeFieldOnTime, "GPIO toggle before field on"), sized(tb_lpcdToggleBeforeFieldOnTime, 80)),
                        row(text(lb_str_lpcdToggleAfterFieldOffTime, "GPIO toggle after field off"), sized(tb_lpcdToggleAfterFieldOffTime, 80)),
                        row(sized(cob_UseLPCD_RefEEPROM, 200), text(chb_EnablerGPIO_Ctrl, "Enable GPIO control")),
                        row(text(bt_lpcd_thres_Ref_val_update, "Update"))),
                    group(gp_lpcdmode, "Card detection",
                        row(text(lb_str_tb_lpcddetect_time, "Wake-up time"), sized(tb_lpcddetect_time, 80), text(lb_str_tb_lpcddetect_time_ms, "ms")),
                        row(text(bt_performlpcd, "Start LPCD"), text(bt_stoplpcd, "Stop LPCD"))))),
                page(tabitem_DPC, "DPC", tab_CorrelationTest),
                page(tabitem_EMVCoLoopback, "EMVCo loopback", group(gp_EMVCoLoopback, "EMVCo loopback application",
                    row(text(bt_EMVCoLoadBinary, "Load binary"), resource(bt_EMVCoStart, "bt_EMVCoStart_n", null)))));

            // Places the whole feature area inside the framed grid_typecard. The root layout
            // places that grid on the left.
            framed(grid_typecard, bo_typecard, tab_features);
            #endregion

            #region Registers
            // Index i of each of these four arrays belongs to bit i. The loop below pairs them by
            // index alone, so the order of each list has to stay bit 0 to bit 31.
            Grid[] bitGrid = { grid_bit0, grid_bit1, grid_bit2, grid_bit3, grid_bit4, grid_bit5, grid_bit6, grid_bit7,
                grid_bit8, grid_bit9, grid_bit10, grid_bit11, grid_bit12, grid_bit13, grid_bit14, grid_bit15,
                grid_bit16, grid_bit17, grid_bit18, grid_bit19, grid_bit20, grid_bit21, grid_bit22, grid_bit23,
                grid_bit24, grid_bit25, grid_bit26, grid_bit27, grid_bit28, grid_bit29, grid_bit30, grid_bit31 };
            Label[] bitLabel = { lb_str_tb_bit0, lb_str_tb_bit1, lb_str_tb_bit2, lb_str_tb_bit3, lb_str_tb_bit4, lb_str_tb_bit5, lb_str_tb_bit6, lb_str_tb_bit7,
                lb_str_tb_bit8, lb_str_tb_bit9, lb_str_tb_bit10, lb_str_tb_bit11, lb_str_tb_bit12, lb_str_tb_bit13, lb_str_tb_bit14, lb_str_tb_bit15,
                lb_str_tb_bit16, lb_str_tb_bit17, lb_str_tb_bit18, lb_str_tb_bit19, lb_str_tb_bit20, lb_str_tb_bit21, lb_str_tb_bit22, lb_str_tb_bit23,
                lb_str_tb_bit24, lb_str_tb_bit25, lb_str_tb_bit26, lb_str_tb_bit27, lb_str_tb_bit28, lb_str_tb_bit29, lb_str_tb_bit30, lb_str_tb_bit31 };
            TextBoxBinHex[] bitBox = { tb_bit0, tb_bit1, tb_bit2, tb_bit3, tb_bit4, tb_bit5, tb_bit6, tb_bit7,
                tb_bit8, tb_bit9, tb_bit10, tb_bit11, tb_bit12, tb_bit13, tb_bit14, tb_bit15,
                tb_bit16, tb_bit17, tb_bit18, tb_bit19, tb_bit20, tb_bit21, tb_bit22, tb_bit23,
                tb_bit24, tb_bit25, tb_bit26, tb_bit27, tb_bit28, tb_bit29, tb_bit30, tb_bit31 };
            CheckBox[] bitMask = { chb_bit0, chb_bit1, chb_bit2, chb_bit3, chb_bit4, chb_bit5, chb_bit6, chb_bit7,
                chb_bit8, chb_bit9, chb_bit10, chb_bit11, chb_bit12, chb_bit13, chb_bit14, chb_bit15,
                chb_bit16, chb_bit17, chb_bit18, chb_bit19, chb_bit20, chb_bit21, chb_bit22, chb_bit23,
                chb_bit24, chb_bit25, chb_bit26, chb_bit27, chb_bit28, chb_bit29, chb_bit30, chb_bit31 };
            // grid_bit has one column 20 wide per bit, bit 31 in column 0, and one row: displayRegister
            // lays each bit group's box over the whole height of its columns, with its option combo
            // box 70 down. Each bit's grid sits under the box's title, above the combo box: the bit
            // number (double-click toggles the bit), the bit value, the write-mask box.
            grid_bit.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100) });
            // Column 31 - i puts bit 31 at the left and bit 0 at the right, as a number is
            // written: bit 0 goes to column 31 and bit 24 to column 7.
            for (int i = 0; i < 32; i++)
            {
                grid_bit.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                // The 16 top margin plus rows of 18, 20 and 16 gives 70, which is exactly where
                // the combo box starts. The bit cells therefore end just above it, inside the
                // 100-high row.
                bitGrid[i].Margin = new Thickness(0, 16, 0, 0);
                bitGrid[i].VerticalAlignment = VerticalAlignment.Top;
                bitGrid[i].RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
                bitGrid[i].RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                bitGrid[i].RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                // toggleBit reads the bit number from the label's name.
                bitLabel[i].Name = "lb_str_tb_bit" + i;
                // The label shows only the bit number, with no padding and 10-point text, so that
                // it fits the 20-wide column.
                bitLabel[i].Content = i.ToString();
                bitLabel[i].Padding = new Thickness(0);
                bitLabel[i].FontSize = 10;
                bitLabel[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                bitBox[i].Padding = new Thickness(0);
                bitBox[i].HorizontalContentAlignment = HorizontalAlignment.Center;
                bitMask[i].HorizontalAlignment = HorizontalAlignment.Center;
                // Every mask box starts checked, which matches rb_writeall being selected.
                bitMask[i].IsChecked = true;
                // The label stays in row 0 by default, so only the value and mask boxes need a row
                // set.
                Grid.SetRow(bitBox[i], 1);
                Grid.SetRow(bitMask[i], 2);
                bitGrid[i].Children.Add(bitLabel[i]);
                bitGrid[i].Children.Add(bitBox[i]);
                bitGrid[i].Children.Add(bitMask[i]);
                Grid.SetColumn(bitGrid[i], 31 - i);
                grid_bit.Children.Add(bitGrid[i]);
            }
            // Level with the mask boxes.
            lb_str_chb_bit.Content = "Mask";
            lb_str_chb_bit.Padding = new Thickness(0);
            // The top margin of 54 is 16 + 18 + 20, the height above the third row of a bit cell.
            // This puts the word level with the mask check boxes in that row.
            lb_str_chb_bit.Margin = new Thickness(3, 54, 3, 0);
            // A one-pixel gray line that separates the register value row from the RAM or EEPROM
            // and write-option groups below it.
            rectangle1.Height = 1;
            rectangle1.Fill = Brushes.Gray;
            rectangle1.Margin = new Thickness(3);

            // The register part, from top to bottom: the register choice with read and write
            // buttons and its address, then the bit grid with the Mask label to its left, then the
            // hex value, the separator, and the option groups.
            framed(grid_part_register, bo_register, title(lb_str_bo_register0, "Registers"),
                row(sized(cob_registername, 200), text(bt_readregister, "Read"), text(bt_writeregister, "Write"),
                    text(lb_str_lb_registeraddress0, "Address"), shown(lb_registeraddress), text(lb_str_lb_registeraddress1, "hex")),
                columns(lb_str_chb_bit, grid_bit),
                row(text(lb_str_tb_hexvalue0, "Register value"), text(lb_str_tb_hexvalue2, "="), text(lb_str_tb_hexvalue1, "0x"), sized(tb_hexvalue, 80), text(lb_str_tb_hexvalue3, "hex")),
                rectangle1,
                columns(
                    group(gp_eepromram, "Operation on",
                        row(text(rb_operationram, "RAM"), text(rb_operationeeprom, "EEPROM, protocol:"), sized(cob_startaddress, 150))),
                    group(gp_writeoption, "Write option",
                        row(text(rb_writeall, "All bits"), text(rb_singlebitoperation, "Bits of the mask")))));
            #endregion

            #region Test signals, generic commands, EEPROM commands, log monitor
            // Test-signal routing: the signal group, the signal and the output pin, each chosen
            // from a combo box of width 200, with an enable button whose text comes from
            // resources.
            framed(grid_testsignalpart, bo_testsignal, title(lb_str_bo_testsignal, "Test signals"),
                row(text(lb_str_cob_signalgroup0, "Signal group"), sized(cob_signalgroup, 200), text(lb_str_cob_signalgroup1, "gray: analog, black: digital")),
                row(text(lb_str_cob_testsignal0, "Test signal"), sized(cob_testsignal, 200)),
                row(text(lb_str_cob_outputpin0, "Output pin"), sized(cob_outputpin, 200)),
                row(resource(bt_EnableTestSignal, "bt_EnableTestSignal_n", "bt_EnableTestSignal_t"), text(bt_routesignal, "Route signals")));

            // Field on, off and reset in one row.
            framed(grid_genericcommands, bo_genericcommands, title(lb_str_bo_genericcommands, "Generic commands"),
                row(text(bt_fieldon, "RF field ON"), text(bt_fieldoff, "RF field OFF"), text(bt_fieldreset, "RF field reset")));

            // The two single-byte rows go into the grid first, and the grid is then placed inside
            // the Single byte group.
            grid_singleeepromreadwrite.Children.Add(stack(
                row(text(lb_str_lb_eepromregionaddress, "Address"), sized(tb_EEpromaddress, 60), text(bt_Readeeprom, "Read")),
                row(text(lb_str_lb_eepromregiondata, "Data"), sized(tb_EEpromdata, 60), text(bt_Writeeeprom, "Write"))));
            framed(grid_EEPROMcommands, bo_EEPROMcommands, title(lb_str_bo_eepromaacesscommands, "EEPROM commands"),
                columns(group(gp_eepromsingle, "Single byte", grid_singleeepromreadwrite),
                    stack(row(text(bt_dumpeeprom, "Dump EEPROM")), row(text(bt_loadeeprom, "Load EEPROM")))));

            // The log monitor is the only content of its frame, at the fixed height set above.
            framed(grid_logmonitor, bo_logmonitor, title(lb_str_bo_logmonitor, "Log monitor"), logger_monitor);
            #endregion

            #region Status bar
            lb_str_tb_status0.Content = "Status";
            img_status.Width = 16;
            img_status.Height = 16;
            img_status.Margin = new Thickness(2);
            progressBar.Margin = new Thickness(2);
            // A DockPanel docks its children to the left by default, and its last child fills what
            // is left. So tb_status, added last, takes the rest of the status width.
            Panel_StatusBar.Children.Add(lb_str_tb_status0);
            Panel_StatusBar.Children.Add(img_status);
            Panel_StatusBar.Children.Add(progressBar);
            Panel_StatusBar.Children.Add(tb_status);
            bo_status.BorderBrush = Brushes.Gray;
            bo_status.BorderThickness = new Thickness(1);
            bo_status.Margin = new Thickness(3);
            bo_status.Child = Panel_StatusBar;
            // An auto-width column for the button row and a star column that gives bo_status the
            // remaining width.
            grid_statusbar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid_statusbar.ColumnDefinitions.Add(new ColumnDefinition());
            // Only bt_start takes its caption from a resource, so the code can change it. It
            // starts hidden.
            grid_statusbar.Children.Add(row(resource(bt_start, "bt_start_n", "bt_start_t"), text(bt_softreset, "Soft reset"),
                text(bt_Sfwu, "Firmware upgrade"), text(bt_help, "Help"), text(bt_savelog, "Save log")));
            Grid.SetColumn(bo_status, 1);
            grid_statusbar.Children.Add(bo_status);
            #endregion

            // Status bar and log monitor along the bottom; above them the features on the left,
            // the registers and the other commands on the right.
            DockPanel root = new DockPanel();
            // A DockPanel docks its children in the order they are added: the status bar, added
            // first, lies at the very bottom and the log monitor just above it. The parts, added
            // last, fill the space left over.
            DockPanel.SetDock(grid_statusbar, Dock.Bottom);
            DockPanel.SetDock(grid_logmonitor, Dock.Bottom);
            root.Children.Add(grid_statusbar);
            root.Children.Add(grid_logmonitor);
            // The features are on the left; on the right, the registers sit above a row of the
            // test signals next to a stack of the generic and EEPROM commands.
            StackPanel parts = columns(grid_typecard,
                stack(grid_part_register, columns(grid_testsignalpart, stack(grid_genericcommands, grid_EEPROMcommands))));
            // The window sizes to its content: the log and the status line take the width of the
            // parts above them rather than that of their longest line.
            grid_logmonitor.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = parts });
            grid_statusbar.SetBinding(FrameworkElement.WidthProperty, new Binding("ActualWidth") { Source = parts });
            root.Children.Add(parts);
            // Replaces the window's content with this tree; no markup content is set anywhere else
            // in this file.
            this.Content = root;
        }
    }
}
