/*
 * Shows a small always-on-top WinForms window with a caption and a progress bar for firmware
 * updates, built in code. The constructor only creates the controls; Show_progressbar lays them
 * out and opens the window without blocking, then Update_ProgressBar moves the bar and
 * Close_Progressbar closes it, in that order.
 */
using System.Windows.Forms;
using ARMBoard;
using System.Drawing;

namespace PN518SupportTool.classes
{
    public class progressbar_show
    {
        /*******************Controls*************************/
        public Form form;
        public ProgressBar progressbar;
        Label label;

        /***************Constructor*************************/
        public progressbar_show()
        {
            form = new Form();
            progressbar = new ProgressBar();
            label = new Label();
        }
        /*****************************************************/
        /// <summary>
        /// To show the ProgressBar.
        /// </summary>
        /// <param name="maxvalue">Max value to set for ProgressBar</param>
        public void Show_progressbar(int maxvalue)
        {

            form.Text = "Firmware Update, In progress...";

            label.Text = "Firmware Update......";
            label.SetBounds(9, 15, 372, 20);
            label.AutoSize = true;
            label.Font = new Font("Tahoma", 12);


            // SetBounds below replaces this width and height with 372 by 20.
            progressbar.Width = 150;
            progressbar.Height = 20;
            progressbar.SetBounds(12, 45, 372, 20);
            progressbar.Style = ProgressBarStyle.Continuous;
            progressbar.MarqueeAnimationSpeed = 30;
            progressbar.Minimum = 0;
            progressbar.Maximum = maxvalue;
            progressbar.ForeColor = System.Drawing.Color.LawnGreen;
            progressbar.BackColor = System.Drawing.Color.White;
            progressbar.Enabled = true;
            progressbar.Show();

            form.ClientSize = new System.Drawing.Size(396, 107);

            form.Controls.AddRange(new System.Windows.Forms.Control[] { progressbar, label });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;

            form.MaximizeBox = false;
            form.TopMost = true;
            // Show returns at once, so the caller keeps running and must call Update_ProgressBar
            // and Close_Progressbar itself.
            form.Show();

        }
        /*************************************************************************/
        /// <summary>
        /// To Update the Value to ProgressBar.
        /// </summary>
        /// <param name="value">The Value to Update.</param>
        public void Update_ProgressBar(int value)
        {

            // ProgressBar.Value throws ArgumentOutOfRangeException outside 0 to the maxvalue given
            // to Show_progressbar.
            progressbar.Value = value;
        }
        /************************************************************************/
        /// <summary>
        /// To Close the Progressbar.
        /// </summary>
        public void Close_Progressbar()
        {
            progressbar.Enabled = false;
            // A form opened with Show is disposed when closed, so this instance can't be shown
            // again and a new progressbar_show is needed.
            form.Close();
        }
    }
}
