// Part 001 (design.md jobs 1 to 4): AxDCube on a form, hosting the stand-in control, under Xvfb.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxDynamiCubeLib;
using DynamiCubeLib;
using Xunit;
using Font = System.Drawing.Font;

/// <summary>
/// Every test builds its own form and cube, and feeds data only after the form is shown, because
/// the control is hosted only once the form's handle exists.
/// </summary>
public class AxDCubeTests
{
    /// <summary>
    /// Region, year and sales, in the order Feed adds the fields. The text "3" and the DBNull entry
    /// test how the cube reads sales that are not plain numbers: Expected shows South 2020 as 3 and
    /// North 2020 as 1,000, so the string counts as a number and the DBNull entry adds nothing.
    /// </summary>
    static readonly object[][] Records =
    {
        new object[] { "North", 2021, 2.5 },
        new object[] { "South", 2020, "3" },
        new object[] { "North", 2020, 1000 },
        new object[] { "North", 2020, DBNull.Value },
    };

    /// <summary>
    /// Two heading lines (years, then the data caption under each column), then three rows. North's
    /// total is 1000 + 2.5 = 1,002.5, the 2020 total is 1000 + 3 = 1,003 and the grand total is
    /// 1,003 + 2.5 = 1,005.5. South has no 2021 record, so that cell's text is empty.
    /// </summary>
    const string Expected = "2020|2021|Total\nSales|Sales|Sales\nNorth|1,000|2.5|1,002.5\nSouth|3||3\nTotal|1,003|2.5|1,005.5";

    /// <summary>
    /// Showing the form creates the handle that hosting needs; until then the cube throws, as the
    /// first test checks.
    /// </summary>
    static AxDCube Show(Form form)
    {
        var cube = new AxDCube { Dock = DockStyle.Fill };
        form.Controls.Add(cube);
        form.Show();
        return cube;
    }

    /// <summary>
    /// RefreshData raises FetchData, whose handler adds every record, each listing its values in
    /// the order the fields were added.
    /// </summary>
    static void Feed(AxDCube cube)
    {
        cube.Fields.Add("D1", "Region", FieldOrientation.Row);
        cube.Fields.Add("D2", "Year", FieldOrientation.Column);
        cube.Fields.Add("S0", "Sales", FieldOrientation.Data);
        cube.FetchData += (s, e) => { foreach (var r in Records) cube.AddRow(r); };
        cube.RefreshData();
    }

    // Column headings, then per row its headings and text values.
    static string Snapshot(AxDCube c) => string.Join("\n",
        Enumerable.Range(0, c.GetMaxColDepth()).Select(d => string.Join("|", Enumerable.Range(0, c.ColCount).Select(col => c.get_ColHeading(col, d))))
        .Concat(Enumerable.Range(0, c.RowCount).Select(r => string.Join("|", Enumerable.Range(0, c.GetMaxRowDepth()).Select(d => c.get_RowHeading(r, d))
            .Concat(Enumerable.Range(0, c.ColCount).Select(col => c.get_TextValue(r, col)))))));

    /// <summary>
    /// Calls the protected WndProc through reflection, so a key message goes through the control's
    /// own handling with no focused window or real keyboard input.
    /// </summary>
    static void Send(Control control, int message, int wParam) =>
        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { Message.Create(control.Handle, message, (IntPtr)wParam, IntPtr.Zero) });

    [Fact]
    public void Hosts_the_control_once_the_form_handle_exists()
    {
        using (var form = new Form())
        {
            var cube = new AxDCube();
            form.Controls.Add(cube);
            // Before the form is shown, reading a property or calling a method throws
            // InvalidActiveXStateException.
            Assert.Throws<AxDynamiCubeLib.AxHost.InvalidActiveXStateException>(() => cube.RowCount);
            Assert.Throws<AxDynamiCubeLib.AxHost.InvalidActiveXStateException>(() => cube.RefreshData());
            form.Show();
            // An empty cube reports one row.
            Assert.Equal(1, cube.RowCount);
            cube.GridColor = Color.FromArgb(10, 20, 30);
            cube.BackColor = Color.Teal;
            // Colours are compared by ToArgb because Color equality also compares names, so
            // Color.Teal would not equal the same value read back as ARGB.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), cube.GridColor.ToArgb());
            Assert.Equal(Color.Teal.ToArgb(), cube.BackColor.ToArgb());
            var font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold | FontStyle.Italic);
            cube.HeadingsFont = font;
            // Compared by name, point size and style rather than by object, so this holds whether
            // or not the getter gives back the same Font instance.
            Assert.Equal((font.Name, 12f, FontStyle.Bold | FontStyle.Italic), (cube.HeadingsFont.Name, cube.HeadingsFont.SizeInPoints, cube.HeadingsFont.Style));
            cube.DCRecordSource = "select 1";
            Assert.Equal("select 1", cube.DCRecordSource);
        }
    }

    [Fact]
    public void Feeds_and_reads_the_grid()
    {
        using (var form = new Form())
        {
            var cube = Show(form);
            Feed(cube);
            Assert.Equal(Expected, Snapshot(cube));
            // Three rows (North, South, Total) and three columns; rows have one heading level, and
            // columns have two (the year, then the data caption).
            Assert.Equal((3, 3, 1, 2), (cube.RowCount, cube.ColCount, cube.GetMaxRowDepth(), cube.GetMaxColDepth()));
            // Row 2, column 2 is the grand total, 1,005.5.
            Assert.Equal(1005.5, cube.get_DataValue(2, 2));
            // South has no 2021 record, so its cell is null rather than zero.
            Assert.True(cube.get_IsNull(1, 1));
            // Only the last row and the last column are totals.
            Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(cube.IsRowHasTotal));
            Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(cube.IsColumnHasTotal));

            // Collapsing North's region heading leaves South's expanded, so the expanded state is
            // kept per row.
            cube.ExpandRow(0, 0, false);
            Assert.Equal((false, true), (cube.IsRowHeadingExpanded(0, 0), cube.IsRowHeadingExpanded(1, 0)));
            cube.ExpandRow(0, 0, true);
            Assert.True(cube.IsRowHeadingExpanded(0, 0));

            // A row added outside FetchData shows only after RecalcData. East sorts first, so the
            // grand total moves to row 3: 1,005.5 + 4 = 1,009.5.
            cube.AddRow(new object[] { "East", 2020, 4 });
            cube.RecalcData();
            Assert.Equal(("East", 1009.5), (cube.get_RowHeading(0, 0), cube.get_DataValue(3, 2)));

            // Moving Year (position 1) to the rows leaves no column fields. The rows are East
            // 2020, North 2020, North 2021, South 2020 and Total, five in all, with one data
            // column and no total column.
            cube.Fields.ItemByPosition(1).Orientation = FieldOrientation.Row;
            Assert.Equal((2, 0, 5, 1), (cube.RowFields.Count(), cube.ColFields.Count(), cube.RowCount, cube.ColCount));
            // Row 2 is North 2021, and the year heading comes back as the integer 2021, not as
            // text.
            Assert.Equal(("North", 2021, 2.5), (cube.get_RowHeading(2, 0), cube.get_RowHeading(2, 1), cube.get_DataValue(2, 0)));
        }
    }

    [Fact]
    public void Saves_loads_and_exports()
    {
        // A fresh folder under the temp path, deleted at the end.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        using (var form = new Form())
        using (var other = new Form())
        {
            var cube = Show(form);
            Feed(cube);
            // Both flags save state and data, so the copy needs no FetchData of its own.
            Assert.True(cube.Save(Path.Combine(dir, "a.cub"), SaveOptions.eSaveCubeState | SaveOptions.eSaveData));
            // A second cube on its own form, so Load is checked on a cube that was never fed.
            var copy = Show(other);
            Assert.True(copy.Load(Path.Combine(dir, "a.cub")));
            Assert.Equal(Expected, Snapshot(copy));
            // The year heading survives the round trip as an integer.
            Assert.Equal(2020, copy.get_ColHeading(0, 0));

            string error = null;
            // Setting cancelDisplay keeps the error from being shown; the handler only records the
            // text.
            copy.Error += (s, e) => { error = e.description.Value; e.cancelDisplay.Value = true; };
            File.WriteAllText(Path.Combine(dir, "junk.cub"), "junk");
            // A file that is not a saved cube makes Load return false and raise Error naming the
            // file, and it leaves the grid that was already loaded unchanged.
            Assert.False(copy.Load(Path.Combine(dir, "junk.cub")));
            Assert.Contains("junk.cub", error);
            Assert.Equal(Expected, Snapshot(copy));

            // With totals and formatted numbers on, values read 1,000 and a Total heading appears.
            cube.ExportToHTML(Path.Combine(dir, "a.html"), true, true, false, false);
            string html = File.ReadAllText(Path.Combine(dir, "a.html"));
            Assert.Contains("<tr><th>North</th><td>1,000</td><td>2.5</td><td>1,002.5</td></tr>", html);
            Assert.Contains("<th>Total</th>", html);
            // With totals and formatting off, the raw 1000 is written and no Total text appears
            // anywhere. The file is read as text and holds an HTML table.
            cube.ExportToExcel(Path.Combine(dir, "a.xls"), false, false, false, false);
            string xls = File.ReadAllText(Path.Combine(dir, "a.xls"));
            Assert.Contains("<tr><th>North</th><td>1000</td><td>2.5</td></tr>", xls);
            Assert.DoesNotContain("Total", xls);
        }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void Events_reach_handlers_and_their_answers_reach_the_control()
    {
        using (var form = new Form())
        {
            var cube = Show(form);
            var seen = new List<string>();
            cube.DCRecordSource = "select * from t";
            // The handler appends a condition to the SQL, and the assertion after Feed expects the
            // record source to read back with that text.
            cube.BeforeQuery += (s, e) => e.sql += " where 1=1";
            // Cancels at record index 1. The expected grand total of 5.5 is 2.5 + 3, the first two
            // records, so the records after index 1 are not loaded.
            cube.LoadProgress += (s, e) => e.cancelLoad.Value = e.recordIndex == 1;
            cube.LoadCompleted += (s, e) => seen.Add("LoadCompleted");
            cube.Pivot += (s, e) => seen.Add("Pivot");
            cube.Expand += (s, e) => seen.Add($"Expand {e.isExpanding} {e.isRow}");
            cube.SelChange += (s, e) => seen.Add("SelChange");
            Feed(cube);
            Assert.Equal("select * from t where 1=1", cube.DCRecordSource);
            Assert.Equal(5.5, cube.get_DataValue(cube.RowCount - 1, cube.ColCount - 1));

            cube.ExpandColumn(0, 0, false);
            cube.DataFields.ItemByPosition(0).Orientation = FieldOrientation.Hidden;
            // SelChange is filtered out, so only the order of the other three is checked: the
            // load, the collapsed column, then the pivot caused by hiding Sales.
            Assert.Equal(new[] { "LoadCompleted", "Expand False False", "Pivot" }, seen.Where(e => e != "SelChange"));

            // Error text that is not cancelled is expected on standard error, so it is captured in
            // a StringWriter and the original writer is restored in finally.
            var errors = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(errors);
            bool cancel = false;
            // Prefixes the description and cancels the display only once cancel is set, so the
            // first load's text is written and the second's is not.
            cube.Error += (s, e) => { e.description.Value = "edited " + e.description.Value; e.cancelDisplay.Value = cancel; };
            try
            {
                Assert.False(cube.Load(Path.Combine(Path.GetTempPath(), "no such file.cub")));
                cancel = true;
                Assert.False(cube.Load(Path.Combine(Path.GetTempPath(), "no such file either.cub")));
            }
            finally { Console.SetError(stderr); }
            // The written text starts with the handler's edited description, so the control shows
            // the handler's answer, not its own text.
            Assert.StartsWith("edited Cannot load", errors.ToString());
            Assert.DoesNotContain("either", errors.ToString());

            // Sales goes back to the data area so the grid has value cells to select.
            cube.Fields.ItemByPosition(2).Orientation = FieldOrientation.Data;
            // The hosted control's first child is the DataGridView that draws the cube, and its
            // events show what the grid itself receives.
            var grid = (DataGridView)((Control)cube.GetOcx()).Controls[0];
            var gridKeys = new List<object>();
            grid.KeyDown += (s, e) => gridKeys.Add(e.KeyCode);
            grid.KeyPress += (s, e) => gridKeys.Add(e.KeyChar);
            // The cube's handlers rewrite the key: Down becomes Up and the typed character is
            // upper-cased. The grid's own handlers must then see the rewritten values.
            cube.KeyDownEvent += (s, e) => { if (e.keyCode.Value == (int)Keys.Down) e.keyCode.Value = (int)Keys.Up; };
            cube.KeyPressEvent += (s, e) => e.keyAscii.Value = char.ToUpper((char)e.keyAscii.Value);
            // Column 1, row 1. After the rewritten key the current row becomes 0, so the selection
            // moves up, not down.
            grid.CurrentCell = grid[1, 1];
            seen.Clear();
            // A key-down message carrying Keys.Down, then a character message carrying 'a'.
            Send(grid, 0x100, (int)Keys.Down);
            Send(grid, 0x102, 'a');
            Assert.Equal(new object[] { Keys.Up, 'A' }, gridKeys);
            Assert.Equal(0, grid.CurrentCell.RowIndex);
            Assert.Contains("SelChange", seen);
        }
    }
}
