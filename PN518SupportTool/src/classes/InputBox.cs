using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Class InputBox to obtain the value introduced by the user
    /// </summary>
    public class InputBox : Form
    {

        /// <summary>
        /// Method to obtain the menu with a message and a value to the user respond
        /// </summary>
        /// <param name="Prompt">Strign message</param>
        /// <param name="Title">title menu</param>
        /// <param name="Default">Initial value</param>
        /// <param name="XPos"> X Form position</param>
        /// <param name="YPos"> Y Form position</param>
        /// <param name="value">Value introduced by the user</param>
        public DialogResult Show(String Prompt, String Title, String Default, int XPos, int YPos, ref String value)
        {
            // A new form is built on every call, so this instance's own Form state is never used
            // and each dialog starts from the given defaults.
            Form form1 = new Form();
            System.Windows.Forms.Label thePrompt = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox enterValue = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Button buttonOk = new System.Windows.Forms.Button();
            System.Windows.Forms.Button buttonCancel = new System.Windows.Forms.Button();

            form1.Text = Title;  // window tittle 
            thePrompt.Text = Prompt; // message bar
            enterValue.Text = Default;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";


            // Giving the buttons a DialogResult makes ShowDialog close and return that result on
            // click without any event handlers.
            buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            thePrompt.SetBounds(9, 20, 372, 13);
            enterValue.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            thePrompt.AutoSize = true;
            enterValue.Anchor = enterValue.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // The client width starts at 396 and is then recomputed from the prompt's right edge,
            // with 300 as the minimum; for example, a prompt ending at 250 gives a width of 300.
            form1.ClientSize = new System.Drawing.Size(396, 107);
            form1.Controls.AddRange(new System.Windows.Forms.Control[] { thePrompt, enterValue, buttonOk, buttonCancel });
            // This runs after AddRange so the auto-sized label has its final Right value when the
            // width is computed.
            form1.ClientSize = new System.Drawing.Size(Math.Max(300, thePrompt.Right + 10), form1.ClientSize.Height);
            form1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            form1.StartPosition = FormStartPosition.CenterScreen;
            form1.MinimizeBox = false;
            form1.MaximizeBox = false;
            form1.AcceptButton = buttonOk;
            form1.CancelButton = buttonCancel;

            // Set the start position
            if (XPos > 0 || YPos > 0)
            {
                form1.StartPosition = FormStartPosition.Manual;
                form1.Left = XPos;
                form1.Top = YPos;
            }
            System.Windows.Forms.DialogResult dialogResult = form1.ShowDialog();
            // The text is copied out whatever button closed the dialog, so callers must check the
            // returned result before using value.
            value = enterValue.Text;
            return dialogResult;
        }
    }
}
