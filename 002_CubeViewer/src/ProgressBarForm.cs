/*
 * A fixed dialog with no close box shows a message above a progress bar. SetMessage and
 * SetProgress update it and then pump pending window messages, so changes are painted even while
 * the calling code keeps the UI thread busy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CubeViewer
{
    /// <summary>
    /// Small window with a message and a progress bar, shown while an export runs.
    /// </summary>
    public class ProgressBarForm : Form
    {
        private readonly Label lblMessage = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 24 };
        /// <summary>
        /// Set by the export once the file is written.
        /// </summary>
        public bool isSuccess = false;

        public ProgressBarForm(int min, int max, string message)
        {
            Text = "导出";
            ClientSize = new Size(420, 72);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            progressBar.Minimum = min;
            progressBar.Maximum = max;
            progressBar.Value = min;
            lblMessage.Text = message;
            Controls.Add(lblMessage);
            Controls.Add(progressBar);
        }

        public void SetMessage(string message)
        {
            lblMessage.Text = message;
            Application.DoEvents();
        }

        public void SetProgress(int value)
        {
            // Clamping keeps a value outside Minimum and Maximum from making ProgressBar.Value
            // throw.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
            Application.DoEvents();
        }

        public int GetProgress()
        {
            return progressBar.Value;
        }
    }
}
