using System.Windows;
using System.Windows.Controls;

namespace SupportToolControlLibrary
{
    /// <summary>
    /// The frame drawn over the bits of one bit group of a register: its title is the group's
    /// name, its tooltip the name and the description. It has no background, so the bit boxes
    /// under it still take the mouse and the keyboard.
    /// </summary>
    public class BitGroupBox : GroupBox
    {
        /// <summary>
        /// Splits a tooltip text into its header (before the first delimiter) and its body.
        /// </summary>
        public static readonly char charDelimiterToolTipHeader = '|';

        private string tooltipText = "";

        public BitGroupBox()
        {
            Background = null;
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        public string title
        {
            get { return Header as string; }
            set { Header = value; }
        }

        /// <summary>
        /// "header|body": the header is shown in bold above the body.
        /// </summary>
        public string tooltip
        {
            get { return tooltipText; }
            set
            {
                tooltipText = value;
                int cut = value.IndexOf(charDelimiterToolTipHeader);
                StackPanel panel = new StackPanel();
                TextBlock header = new TextBlock();
                header.FontWeight = FontWeights.Bold;
                header.Text = cut < 0 ? value : value.Substring(0, cut);
                panel.Children.Add(header);
                if (cut >= 0)
                {
                    TextBlock body = new TextBlock();
                    body.Text = value.Substring(cut + 1);
                    body.TextWrapping = TextWrapping.Wrap;
                    body.MaxWidth = 400;
                    panel.Children.Add(body);
                }
                ToolTip = panel;
            }
        }
    }
}
