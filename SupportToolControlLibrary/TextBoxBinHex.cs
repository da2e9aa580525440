using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SupportToolControlLibrary
{
    /// <summary>
    /// A text box that holds a value written in hex digits, or in binary digits, which are hex
    /// digits too: what the user types or pastes is kept to hex digits, so the text always parses
    /// as hex. Text set by the program (a status line, for instance) is shown as given.
    /// </summary>
    public class TextBoxBinHex : TextBox
    {
        private typeTexBox boxType = typeTexBox.EDITABLE;

        public TextBoxBinHex()
        {
            // Space is handled by the key, not as text input, so it is refused here.
            PreviewKeyDown += (sender, e) => { if (e.Key == Key.Space) e.Handled = true; };
            PreviewTextInput += (sender, e) => { e.Handled = !isHex(e.Text); };
            DataObject.AddPastingHandler(this, onPasting);
        }

        /// <summary>
        /// The digits shown in the box.
        /// </summary>
        public string text
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// What the box shows, given as any object and shown as its string.
        /// </summary>
        public object Content
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        /// <summary>
        /// NOTEDITABLE makes the box read-only and greys it; EDITABLE gives it back.
        /// </summary>
        public typeTexBox type
        {
            get { return boxType; }
            set
            {
                boxType = value;
                IsReadOnly = value == typeTexBox.NOTEDITABLE;
                if (IsReadOnly) Background = SystemColors.ControlBrush;
                else ClearValue(BackgroundProperty);
            }
        }

        private void onPasting(object sender, DataObjectPastingEventArgs e)
        {
            string pasted = e.DataObject.GetData(typeof(string)) as string;
            if (pasted == null || !isHex(pasted)) e.CancelCommand();
        }

        private static bool isHex(string s)
        {
            foreach (char c in s)
            {
                if (!Uri.IsHexDigit(c)) return false;
            }
            return true;
        }
    }
}
