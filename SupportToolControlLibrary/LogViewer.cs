using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SupportToolControlLibrary.MVM.MessageDefinitions.General;

namespace SupportToolControlLibrary
{
    /// <summary>
    /// The on-screen log: one line an entry, the newest at the bottom and kept in view.
    /// </summary>
    public class LogViewer : ListBox, IDisposable
    {
        public LogViewer()
        {
            FontFamily = new FontFamily("Consolas, Courier New");
        }

        public void addLog(string log, LogEntryFontType fontType)
        {
            ListBoxItem entry = new ListBoxItem();
            entry.Content = log;
            // NORMAL, the one face callers use, is the plain upright face.
            if (fontType == LogEntryFontType.NORMAL)
            {
                entry.FontWeight = FontWeights.Normal;
                entry.FontStyle = FontStyles.Normal;
            }
            Items.Add(entry);
            ScrollIntoView(entry);
        }

        /// <summary>
        /// Marks the newest entry (the trace of a command that failed) in bold red.
        /// </summary>
        public void highLightLastEntry()
        {
            if (Items.Count == 0) return;
            ListBoxItem last = (ListBoxItem)Items[Items.Count - 1];
            last.Foreground = Brushes.Red;
            last.FontWeight = FontWeights.Bold;
            ScrollIntoView(last);
        }

        /// <summary>
        /// Drops every entry.
        /// </summary>
        public void Dispose()
        {
            Items.Clear();
        }
    }
}
