/*
 * Starts Windows Forms on a single-threaded apartment thread and runs the report window with the
 * command-line arguments until it closes.
 */
using System;
using System.Windows.Forms;

namespace CubeViewer
{
    static class Program
    {
        /// <summary>
        /// CubeViewer.exe &lt;report data file&gt; [name=value ...]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DynamiCubeForm(args));
        }
    }
}
