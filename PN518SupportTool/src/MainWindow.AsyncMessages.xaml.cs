/*
 * Routes status messages that arrive off the UI thread into the window. asyncMessageHandler passes
 * each StatusMessage to displayStatus through the window's Dispatcher, always with log-monitor
 * display turned on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PN518SupportTool.classes;
using System.Security.Cryptography;

#pragma warning disable 87, 1591

namespace PN518SupportTool {
    public partial class MainWindow : Window, PN518SupportTool.classes.IDisplay {

        #region HandleAsyncMessage

        /// <summary>
        /// The signature matches asyncMessageHandler, so that method can be bound to this delegate
        /// type.
        /// </summary>
        public delegate void AsyncMessageHandler(object sender, PN518SupportTool.classes.StatusMessage m);

        #endregion HandleAsyncMessage

        #region PrivateAttributes

        /// <summary>
        /// These static counters start at zero and are shared by every MainWindow instance.
        /// </summary>
        private static int numberTestSignalSelected = 0;
        private static int numberOutputpinSelected = 0;
        private static int numberAnalogTestSignalSelected = 0;

        #endregion PrivateAttributes

        #region IDisplay

        /// <summary>
        /// AsyncMessageHandler()
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="m">StatusMessage</param>
        public void asyncMessageHandler(object sender, PN518SupportTool.classes.StatusMessage m) {
            // Dispatcher.Invoke runs displayStatus on the thread that owns the window and blocks
            // the calling thread until it returns, because WPF controls may only be touched from
            // their owning thread.
            Dispatcher.Invoke((Action)(() => displayStatus(m, true)));
        }

        #endregion IDisplay
    }
}
