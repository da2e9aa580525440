using System.Windows;
using System.Windows.Controls;

#pragma warning disable 87, 1591
namespace PN518SupportTool.classes {
    /// <summary>
    /// AsyncMessageHandler()
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="m">StatusMessage</param>
    public delegate void AsyncMessageHandler(object sender, StatusMessage m);

    /// <summary>IDisplay Interface, used in a "call back" way to be sure that the GUI is not freezed.</summary>
    internal interface IDisplay {
        /// <summary>
        /// displayLogMonitor selects whether the message also goes to the log monitor; MainWindow's
        /// async handler always passes true.
        /// </summary>
        void displayStatus(StatusMessage statusMessage, bool displayLogMonitor);
    }

    /// <summary>
    /// PollResultHandler()
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="m">StatusMessage</param>
    public delegate void PollResultHandler(object sender, StatusMessage m);
}
