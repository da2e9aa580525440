using PN518SupportTool.classes;
using System.Windows;
using System.Windows.Controls;

namespace PN518SupportTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void bt_EMVCoStart_Click(object sender, RoutedEventArgs e)
        {
            if (Appstarted == false)
            {
                // close port
                StatusMessage sm = supporttool.closePort();
                displayStatus(sm, true);
                displayState(supporttool.getState());

                string task = "StartApplication";

                clearStatusBar();
                startProgressBar("EMVCo Loopback Application Started ...");

                // The string passed here tells the background worker whether to start or stop; it
                // accepts no new run while one is still busy, so a second click before it finishes
                // is ignored.
                _bwEMVCoLoopbackApp.RunWorkerAsync(task);

                Appstarted = true;
            }
            else
            {
                string task = "StopApplication";
                if (_bwEMVCoLoopbackApp.IsBusy)
                {
                    return;
                }
                // The flag is cleared before the stop run, so the next click always starts again.
                Appstarted = false;
                _bwEMVCoLoopbackApp.RunWorkerAsync(task);
            }
            // Both branches set the same label and tooltip.
            bt_start.Content = (string)FindResource("bt_start_n");
            bt_start.ToolTip = (string)FindResource("bt_start_t");
        }
    }
}
