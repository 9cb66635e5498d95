// Part 002's start (design.md jobs 5 and 6): the main window on a report data file.
using CubeViewer;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        // The README's start command uses this file.
        static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-report.db");

        /// <summary>
        /// Builds the argument array the form takes, the data file first and then name=value pairs,
        /// and shows the form so each test inspects a loaded window; callers dispose it with using.
        /// </summary>
        static DynamiCubeForm Start(string file, params string[] pairs)
        {
            var form = new DynamiCubeForm(new[] { file }.Concat(pairs).ToArray());
            form.Show();
            return form;
        }

        /// <summary>
        /// Reads a private instance field by reflection; a wrong name makes GetField return null
        /// and the call throw, so a renamed field fails the test instead of passing silently.
        /// </summary>
        static T Private<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void Start_OpensTheReportGridAndUnpacksAZippedFileFirst()
        {
            // Rebuilds the sample file on each run, since Create deletes any old copy first.
            ReportFile.Create(Sample);
            using (var form = Start(Sample, "ad_cxtab_name=销售", "ad_cxtab_usr_sgrade=" + ReportFile.Grade))
            {
                var dc = form.dc;
                Assert.Equal("销售", form.Text);
                // The expected query leaves out S2, the cost fact with sgrade 9, for a user of
                // grade 5.
                Assert.Equal(ReportFile.ExportSql, DynamiCubeForm.ad_cxtab_sql);
                Assert.Equal(ReportFile.Rows, DynamiCubeForm.ad_cxtab_rowcnt);
                // Rows A01/红, A01/蓝, B02/黑 and the total; 5 size group and matrix pairs by qty and amount, and 2 totals.
                Assert.Equal(4, dc.RowCount);
                Assert.Equal(12, dc.ColCount);
                Assert.Equal(new object[] { "A01", "蓝" }, new[] { dc.get_RowHeading(1, 0), dc.get_RowHeading(1, 1) });
                // Row 3 is the total row: qty 1+2+3+4+0+6 gives 16, and amount 10+20+30+40+25+60
                // gives 185 in the next column.
                Assert.Equal(16, dc.get_DataValue(3, 10));
                Assert.Equal(185, dc.get_DataValue(3, 11));
                Assert.Equal(new object[] { "数量", "金额" }, new[] { dc.get_ColHeading(10, 2), dc.get_ColHeading(11, 2) });
            }

            // A fresh name for each run, so repeated or parallel runs do not share one zip.
            string zip = Path.Combine(Path.GetTempPath(), "cv-" + Guid.NewGuid().ToString("N") + ".zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                archive.CreateEntryFromFile(Sample, "report.db");
            try
            {
                using (var form = Start(zip, "ad_cxtab_usr_sgrade=" + ReportFile.Grade))
                {
                    // After unpacking, the test expects the progress bar at 5 and the form to read
                    // the extracted report.db, which gives the same amount total.
                    Assert.Equal(5, Private<ToolStripProgressBar>(form, "unpackProgress").Value);
                    Assert.Equal("report.db", Path.GetFileName(Private<string>(form, "dbFilePath")));
                    Assert.Equal(185, form.dc.get_DataValue(3, 11));
                }
            }
            finally
            {
                File.Delete(zip);
            }
        }

        [Fact]
        public void ExportButton_OpensTheDialogWithTheMatrixReportsRules()
        {
            string db = Path.Combine(Path.GetTempPath(), "cv-" + Guid.NewGuid().ToString("N") + ".db");
            ReportFile.Create(db);
            int matrixFlag = DynamiCubeForm.matrixFlagNum;
            // The flag is static and shared by every form, so its old value is saved above and put
            // back in the finally block; here it is one below the file's 6 rows.
            DynamiCubeForm.matrixFlagNum = ReportFile.Rows - 1;
            bool seen = false;
            // A Windows Forms timer ticks on the UI thread whenever messages are pumped, such as
            // inside a dialog's own loop; it polls every 200 ms for an open ExportForm.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ExportForm>().FirstOrDefault();
                if (dialog == null)
                    return;
                // Stopped first so that later ticks cannot read or close a second dialog.
                timer.Stop();
                Control Get(string name) => Private<Control>(dialog, name);
                seen = ((RadioButton)Get("rb_csv")).Checked && Get("lblSuggestCSV").Visible && !Get("rb_xlsx").Enabled
                    && Get("lblIsMatrix").Text == "是" && Get("lblSumRow").Text == ReportFile.Rows.ToString() && Get("lblModel2Check").Visible == false;
                // Closes the dialog once its controls have been read, before the main form is
                // disposed.
                dialog.Close();
            };
            try
            {
                using (var form = Start(db, "ad_cxtab_usr_sgrade=" + ReportFile.Grade, "matrixColumnName=" + ReportFile.MatrixColumn,
                    "MatrixNumberCol=" + ReportFile.MatrixNumberColumn, "GroupSizeNameCol=" + ReportFile.SizeGroupColumn, "SizeCol=" + ReportFile.SizeColumn))
                {
                    timer.Start();
                    // The first item of the form's only ToolStrip is the export button; Single
                    // throws unless the form holds exactly one ToolStrip.
                    form.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();
                }
                // Stays false if no export dialog appeared or if any of its checks failed.
                Assert.True(seen);
            }
            finally
            {
                timer.Dispose();
                DynamiCubeForm.matrixFlagNum = matrixFlag;
                File.Delete(db);
            }
        }
    }
}
