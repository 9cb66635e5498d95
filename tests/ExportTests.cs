/*
 * Runs each export path end to end against a small data file that ReportFile.Create writes into a
 * fresh temporary folder, then reads the results back with ClosedXML or as plain lines. Para fills
 * an ExportParameter per export, Cube builds a shown pivot grid fed from the same file, and the
 * export classes and FormatUtil are called directly. Picture exports fetch images from
 * ImageServer, a local HTTP listener that records which names it was asked for. The constructor
 * sets DynamiCubeForm's row count and grade before each test, and the ExportForm test saves and
 * restores the thresholds it changes.
 */
using AxDynamiCubeLib;
using ClosedXML.Excel;
using CubeViewer;
using CubeViewer.ExportFlow;
using CubeViewer.util;
using DynamiCubeLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BindingFlags = System.Reflection.BindingFlags;
using System.Windows.Forms;
using Xunit;

// The exports share static state (DynamiCubeForm's settings, the exporters' database helper).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and data
        /// file.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "cv-" + Guid.NewGuid().ToString("N"));
        readonly string db;

        public ExportTests()
        {
            Directory.CreateDirectory(dir);
            db = Path.Combine(dir, "report.db");
            ReportFile.Create(db);
            // Reset for every test because these fields are static and the ExportForm test sets
            // the row count to 150 without restoring it.
            DynamiCubeForm.ad_cxtab_rowcnt = ReportFile.Rows;
            DynamiCubeForm.ad_cxtab_usr_sgrade = ReportFile.Grade;
        }

        /// <summary>
        /// Removes the folder along with everything the test exported.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        // What btn_ok_Click builds, with the file name its save dialog gave.
        ExportParameter Para(FileType type, string file, string sql, bool totals = false, string matrix = ReportFile.MatrixColumn, AxDCube cube = null) => new ExportParameter
        {
            reportId = "7", cube = cube, exportSql = sql, dataCount = ReportFile.Rows, dbFilePath = db, tableName = "销售",
            matrixColumnName = matrix, imageColumn = "", imageServerAddress = "http://127.0.0.1/", imageWidth = 60, imageHigh = 60,
            groupSize = new GroupSize { MatrixNumberCol = ReportFile.MatrixNumberColumn, GroupSizeNameCol = ReportFile.SizeGroupColumn, SizeCol = ReportFile.SizeColumn },
            includeTotals = totals, isExportQueryTerm = true, filterDescriptionList = ReportFile.Filters, ad_cxtab_usr_sgrade = ReportFile.Grade,
            fileType = type, excelFileName = Path.Combine(dir, file)
        };

        // A cube on a shown form, fed the data file's records (B0 style, B1 colour, B2 size group,
        // B3 matrix number, B4 size, S0 qty).
        static AxDCube Cube(string db, params (string var, string caption, FieldOrientation orientation)[] fields)
        {
            // The form is shown before fields are added because the hosted control throws until
            // its form handle exists.
            var form = new Form();
            var dc = new AxDCube { Dock = DockStyle.Fill };
            form.Controls.Add(dc);
            form.Show();
            foreach (var f in fields)
                dc.Fields.Add(f.var, f.caption, f.orientation);
            // The query renames the data file's columns to the field variables, so r[f.var] finds
            // each field's value by name; S0 already matches.
            DataTable data = new DBUtil().GetDataSet("select B0 D11, B1 D12, B2 D21, B3 D22, B4 D31, S0 from ad_cxtab_data", db).Tables[0];
            dc.FetchData += (s, e) =>
            {
                // Each record lists its values in the order the fields were given, so the cube
                // reads them by position.
                foreach (DataRow r in data.Rows)
                    dc.AddRow(fields.Select(f => r[f.var]).ToArray());
            };
            // Raises FetchData, which fills the cube.
            dc.RefreshData();
            return dc;
        }

        /// <summary>
        /// Reads columns 1 to columns of one row as text in the invariant culture, so numbers read
        /// as 1 or 2.5 on any machine; a blank cell reads as an empty string.
        /// </summary>
        static string[] Row(IXLWorksheet ws, int row, int columns) =>
            Enumerable.Range(1, columns).Select(c => ws.Cell(row, c).Value.ToString(CultureInfo.InvariantCulture)).ToArray();

        static IXLWorksheet Sheet(string file) => new XLWorkbook(file).Worksheet(1);

        /// <summary>
        /// Gives the address of the merged range holding the cell, such as A3:A6, or null when the
        /// cell is not merged.
        /// </summary>
        static string Merged(IXLWorksheet ws, string cell) => ws.Cell(cell).MergedRange()?.RangeAddress.ToString();

        [Fact]
        public void CommonExport_WritesFiltersHeadersFormulaAndMergedLabels()
        {
            // Style, colour and size as rows with quantity as data; an empty matrix column selects
            // the common layout.
            var dc = Cube(db, ("D11", "款号", FieldOrientation.Row), ("D12", "颜色", FieldOrientation.Row), ("D31", "尺码", FieldOrientation.Row), ("S0", "数量", FieldOrientation.Data));
            var p = Para(FileType.Common, "common.xlsx", ReportFile.ExportSql, matrix: "", cube: dc);
            p.mergeEnable = true;
            new CommonExport().CommonExportFromFile(p);

            var ws = Sheet(p.excelFileName);
            // Row 1 is the filter row: 日期 (date), then its values in one cell, joined by a comma.
            Assert.Equal(new[] { "日期", "2024-01,2024-02" }, Row(ws, 1, 2));
            // The header has amount (金额) and unit price (单价) besides the cube's style, colour,
            // size and quantity.
            Assert.Equal(new[] { "款号", "颜色", "尺码", "数量", "金额", "单价" }, Row(ws, 2, 6));
            // Unit price is amount over quantity: 10 / 1 = 10.
            Assert.Equal(new[] { "A01", "红", "S", "1", "10", "10" }, Row(ws, 3, 6));
            // Where the quantity is 0, the unit price is written as 0 instead of 25 / 0.
            Assert.Equal(new[] { "B02", "黑", "XL", "0", "25", "0" }, Row(ws, 7, 6));
            // The merged runs: style A01 over rows 3 to 6 and B02 over rows 7 to 8, colour 红 (red)
            // over rows 3 to 5, and a size that repeats within that colour in rows 4 and 5.
            Assert.Equal("A3:A6", Merged(ws, "A3"));
            Assert.Equal("A7:A8", Merged(ws, "A7"));
            Assert.Equal("B3:B5", Merged(ws, "B3"));
            Assert.Equal("C4:C5", Merged(ws, "C4"));

            // With pictures of the colour, the colour and size labels are merged one column right.
            using (var server = new ImageServer())
            {
                // Pictures are keyed by the colour field D12 and fetched from the local server
                // while it runs, so the export finishes before the server is disposed.
                p = Para(FileType.Common, "common-img.xlsx", ReportFile.ExportSql, matrix: "", cube: dc);
                p.mergeEnable = p.isExportImage = true;
                p.imageColumn = "D12";
                p.imageServerAddress = $"http://127.0.0.1:{server.Port}/img/";
                new CommonExport().CommonExportFromFile(p);
            }
            ws = Sheet(p.excelFileName);
            Assert.Equal(new[] { "款号", "图片", "颜色", "尺码", "数量" }, Row(ws, 2, 5));
            // Column B now holds pictures, so nothing is merged there.
            Assert.Null(Merged(ws, "B3"));
            Assert.Equal("C3:C5", Merged(ws, "C3"));
            Assert.Equal("D4:D5", Merged(ws, "D4"));

            // Below the filter row, a size run is merged when the matrix number run beside it ends with it.
            dc = Cube(db, ("D21", "尺码组", FieldOrientation.Row), ("D22", "矩阵号", FieldOrientation.Row), ("D31", "尺码", FieldOrientation.Row), ("S0", "数量", FieldOrientation.Data));
            p = Para(FileType.Common, "common-groups.xlsx", ReportFile.ExportSql, matrix: "", cube: dc);
            p.mergeEnable = true;
            new CommonExport().CommonExportFromFile(p);
            ws = Sheet(p.excelFileName);
            // The matrix numbers are merged over rows 4 and 5, and the size beside them over the
            // same rows.
            Assert.Equal("B4:B5", Merged(ws, "B4"));
            Assert.Equal("C4:C5", Merged(ws, "C4"));

            // A failed save still closes the progress window.
            p.excelFileName = Path.Combine(dir, "missing", "common.xlsx");
            // The folder "missing" does not exist, so the save throws a
            // DirectoryNotFoundException, which ThrowsAny accepts as an IOException.
            Assert.ThrowsAny<IOException>(() => new CommonExport().CommonExportFromFile(p));
            // No ProgressBarForm may stay open after the failure.
            Assert.Empty(Application.OpenForms.OfType<ProgressBarForm>());
        }

        [Fact]
        public void MatrixExport_Xlsx_Models1To3()
        {
            // Model 1: a block of facts per size; two records of one cell are summed.
            var p = Para(FileType.XLSX_Model1, "m1.xlsx", ReportFile.MatrixSql);
            new MatrixExport().MatrixExportFromFile(p);
            var ws = Sheet(p.excelFileName);
            // Model 1 heads each size block in its first column only, and the sizes are sorted as
            // text: L, M, S, XL, XXL.
            Assert.Equal(new[] { "款号", "颜色", "尺码组", "L", "", "", "M" }, Row(ws, 2, 7));
            // Under each size come quantity, amount and unit price.
            Assert.Equal(new[] { "数量", "金额", "单价" }, Row(ws, 3, 6).Skip(3));
            // A01 red has no L. Its M cell sums two records: quantity 2 + 3 = 5, amount 20 + 30 =
            // 50, and unit price 10 + 10 = 20, summed like the other facts. S is 1, 10, 10.
            Assert.Equal(new[] { "A01", "红", "G1", "", "", "", "5", "50", "20", "1", "10", "10" }, Row(ws, 4, 12));
            // Row 6 is B02 black: XL is 0, 25, 0 and XXL is 6, 60, 10, in columns 13 to 18.
            Assert.Equal(new[] { "0", "25", "0", "6", "60", "10" }, Row(ws, 6, 18).Skip(12));

            // Model 2 from the grouped-sum query: columns by matrix number, a size row per size group, totals.
            p = Para(FileType.XLSX_Model2, "m2.xlsx", ReportFile.GroupSumSql, totals: true);
            new MatrixExport().MatrixExportFromFile(p);
            ws = Sheet(p.excelFileName);
            // Model 2 gives each fact a block of four columns: three matrix numbers and a total.
            Assert.Equal(new[] { "款号", "颜色", "数量", "", "", "", "金额" }, Row(ws, 2, 7));
            // One size row per size group: G1's S, M and L take matrix numbers 1 to 3, then G2's
            // XL and XXL follow, with 合计 (total) over the last column.
            Assert.Equal(new[] { "", "", "S", "M", "L", "", "S" }, Row(ws, 3, 7));
            Assert.Equal(new[] { "", "", "XL", "XXL", "", "合计", "XL" }, Row(ws, 4, 7));
            // A01 red: quantity 1 + 5 = 6 and amount 10 + 50 = 60. The grouped-sum query gives M a
            // unit price of 10, and the price total sums the row's prices, 10 + 10 = 20.
            Assert.Equal(new[] { "A01", "红", "1", "5", "", "6", "10", "50", "", "60", "10", "10", "", "20" }, Row(ws, 5, 14));
            // B02 black: XL and XXL fall in matrix numbers 1 and 2, giving quantity 0 + 6 = 6,
            // amount 25 + 60 = 85 and price 0 + 10 = 10.
            Assert.Equal(new[] { "B02", "黑", "0", "6", "", "6", "25", "60", "", "85", "0", "10", "", "10" }, Row(ws, 7, 14));

            // Model 3: a block of sizes (and a total) per fact.
            p = Para(FileType.XLSX_Model3, "m3.xlsx", ReportFile.MatrixSql, totals: true);
            new MatrixExport().MatrixExportFromFile(p);
            ws = Sheet(p.excelFileName);
            // Model 3 gives each fact a block of six columns: the five sizes and a total.
            Assert.Equal(new[] { "款号", "颜色", "尺码组", "数量", "", "", "", "", "", "金额" }, Row(ws, 2, 10));
            Assert.Equal(new[] { "L", "M", "S", "XL", "XXL", "合计", "L" }, Row(ws, 3, 10).Skip(3));
            // A01 red in G1: quantity M 5 and S 1, total 6; amount 50 and 10, total 60.
            Assert.Equal(new[] { "A01", "红", "G1", "", "5", "1", "", "", "6", "", "50", "10", "", "", "60" }, Row(ws, 4, 15));

            p.excelFileName = Path.Combine(dir, "missing", "m3.xlsx");
            // The same failure check as the common export: the save throws and the progress window
            // is closed.
            Assert.ThrowsAny<IOException>(() => new MatrixExport().MatrixExportFromFile(p));
            Assert.Empty(Application.OpenForms.OfType<ProgressBarForm>());
        }

        [Fact]
        public void MatrixExport_Csv_Models1To3()
        {
            var p = Para(FileType.CSV_Model1, "m1.csv", ReportFile.MatrixSql);
            new MatrixExport().MatrixExportFromFile(p);
            var lines = File.ReadAllLines(p.excelFileName);
            // Here the filter values are joined with + instead of the comma used in the xlsx cell,
            // so they stay in one CSV field.
            Assert.Equal("日期,2024-01+2024-02", lines[0]);
            // CSV has no merged cells, so each size label is repeated over its three fact columns.
            Assert.Equal("款号,颜色,尺码组,L,L,L,M,M,M,S,S,S,XL,XL,XL,XXL,XXL,XXL", lines[1]);
            Assert.StartsWith(",,,数量,金额,单价,数量,", lines[2]);
            // Money columns carry two decimals and quantities carry none; the empty L block is
            // three empty fields.
            Assert.Equal("A01,红,G1,,,,5,50.00,20.00,1,10.00,10.00,,,,,,", lines[3]);

            // Model 2 built from the plain export query rather than the grouped-sum one.
            p = Para(FileType.CSV_Model2, "m2.csv", ReportFile.ExportSql, totals: true);
            new MatrixExport().MatrixExportFromFile(p);
            lines = File.ReadAllLines(p.excelFileName);
            Assert.Equal("款号,颜色,数量,数量,数量,数量,金额,金额,金额,金额,单价,单价,单价,单价", lines[1]);
            Assert.Equal(",,S,M,L,,S,M,L,,S,M,L,", lines[2]);
            Assert.Equal(",,XL,XXL,,合计,XL,XXL,,合计,XL,XXL,,合计", lines[3]);
            // The two A01 red M records are summed here, giving a price of 10 + 10 = 20.00 and a
            // price total of 10.00 + 20.00 = 30.00, unlike the xlsx built from the grouped-sum
            // query.
            Assert.Equal("A01,红,1,5,,6,10.00,50.00,,60.00,10.00,20.00,,30.00", lines[4]);

            p = Para(FileType.CSV_Model3, "m3.csv", ReportFile.MatrixSql, totals: true);
            new MatrixExport().MatrixExportFromFile(p);
            lines = File.ReadAllLines(p.excelFileName);
            // In model 3, each fact's block lists the five sizes and 合计 (total).
            Assert.Equal(",,,L,M,S,XL,XXL,合计,L,M,S,XL,XXL,合计,L,M,S,XL,XXL,合计", lines[2]);
            Assert.Equal("A01,红,G1,,5,1,,,6,,50.00,10.00,,,60.00,,20.00,10.00,,,30.00", lines[3]);
            // B02 black: XL 0 and XXL 6, total 6; amounts 25.00 + 60.00 = 85.00; prices 0.00 +
            // 10.00 = 10.00.
            Assert.Equal("B02,黑,G2,,,,0,6,6,,,,25.00,60.00,85.00,,,,0.00,10.00,10.00", lines[5]);
        }

        [Fact]
        public void MatrixExport_Csv_SplitsTheGroupsPastTheLimitIntoTwoFiles()
        {
            // Each file holds its share of the groups (style and colour lines) below its header lines.
            string[] Groups(string file, int headerLines) => File.ReadAllLines(Path.Combine(dir, file)).Skip(headerLines).Select(l => l.Substring(0, 6)).ToArray();
            // Models 1 and 3 have three header lines (the filter and two label lines), and model 2
            // has four, because it has one size line per size group.
            foreach (var (type, sql, headerLines) in new[] { (FileType.CSV_Model1, ReportFile.MatrixSql, 3), (FileType.CSV_Model2, ReportFile.ExportSql, 4), (FileType.CSV_Model3, ReportFile.MatrixSql, 3) })
            {
                var export = new MatrixExport();
                // Sets the private limit to two groups per file through reflection, so the three
                // groups (A01 red, A01 blue, B02 black) need two files.
                typeof(MatrixExport).GetField("excelMaxNum", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(export, 2);
                export.MatrixExportFromFile(Para(type, $"{type}.csv", sql));
                // The files are named after the given one, with -1 and -2 before the extension.
                // Each repeats the header lines, and the first six characters of a data line are
                // the style and colour.
                Assert.Equal(new[] { "A01,红,", "A01,蓝," }, Groups($"{type}-1.csv", headerLines));
                Assert.Equal(new[] { "B02,黑," }, Groups($"{type}-2.csv", headerLines));
            }
        }

        [Fact]
        public void MatrixExportFromCSVFile_SplitsIntoFilesOfNRows()
        {
            // Common_CSV writes plain rows, and exportNumForCSV = 4 caps the data rows per file.
            var p = Para(FileType.Common_CSV, "plain.csv", ReportFile.ExportSql, matrix: "");
            p.exportNumForCSV = 4;
            new MatrixExport().MatrixExportFromCSVFile(p);
            var first = File.ReadAllLines(Path.Combine(dir, "plain-1.csv"));
            var second = File.ReadAllLines(Path.Combine(dir, "plain-2.csv"));
            // The filter line, the header and four data rows.
            Assert.Equal(6, first.Length);
            Assert.Equal("款号,颜色,尺码组,矩阵号,尺码,数量,金额,单价", first[1]);
            // Plain rows keep one record per line: style, colour, size group, matrix number and
            // size, then quantity and the money values with two decimals.
            Assert.Equal("A01,红,G1,2,M,3,30.00,10.00", first[4]);
            // The second file repeats the filter and header lines and takes the last two of the
            // six records.
            Assert.Equal(new[] { "日期,2024-01+2024-02", first[1], "B02,黑,G2,1,XL,0,25.00,0.00", "B02,黑,G2,2,XXL,6,60.00,10.00" }, second);
            // Six records fill exactly two files, so no third file is created.
            Assert.False(File.Exists(Path.Combine(dir, "plain-3.csv")));

            // No rows still give one file, with the filter and header lines.
            p = Para(FileType.Common_CSV, "none.csv", ReportFile.ExportSql + " and 1=0", matrix: "");
            p.exportNumForCSV = 4;
            p.dataCount = 0;
            new MatrixExport().MatrixExportFromCSVFile(p);
            Assert.Equal(new[] { "日期,2024-01+2024-02", first[1] }, File.ReadAllLines(Path.Combine(dir, "none-1.csv")));
        }

        [Fact]
        public void AsposeExcel_WritesTheGridWithAndWithoutTotals()
        {
            var dc = Cube(db, ("D11", "款号", FieldOrientation.Row), ("D12", "颜色", FieldOrientation.Row), ("D31", "尺码", FieldOrientation.Column), ("S0", "数量", FieldOrientation.Data));
            // Total cells are expected to take this fill colour, which is checked on I4.
            dc.TotalsBackColor = Color.Yellow;
            string file = Path.Combine(dir, "grid.xlsx");
            using (var server = new ImageServer())
            {
                // Pictures are keyed by style (D11), and the {0} in url takes the address, so
                // requests go to the local server's /img/ path.
                DynamiCubeForm.style_columnID = "D11";
                DynamiCubeForm.imageServerAddress = "127.0.0.1:" + server.Port;
                DynamiCubeForm.url = "http://{0}/img/";
                new AsposeExcel().ExportToExcel(dc, file, true, false, true, false, true, true, ReportFile.Filters);
                // These statics stay set for later tests, so the address is cleared right after
                // the export.
                DynamiCubeForm.imageServerAddress = "";
                // One request per data row, each named by that row's style: A01 for red and for
                // blue, then B02 for black.
                Assert.Equal(new[] { "A01", "A01", "B02" }, server.Asked.ToArray());
            }
            var ws = Sheet(file);
            Assert.Equal(new[] { "日期", "2024-01,2024-02" }, Row(ws, 1, 2));
            // Row 2 heads the size columns after three blank columns (picture, style, colour) and
            // ends with Total.
            Assert.Equal(new[] { "", "", "", "L", "M", "S", "XL", "XXL", "Total" }, Row(ws, 2, 9));
            // Row 3 holds 图片 (picture), the row-field captions, then the data caption.
            Assert.Equal(new[] { "图片", "款号", "颜色", "数量" }, Row(ws, 3, 4));
            // A01 red: M 5 and S 1, total 6.
            Assert.Equal(new[] { "", "A01", "红", "", "5", "1", "", "", "6" }, Row(ws, 4, 9));
            // The total row sums each size, and its last cell sums those: 4 + 5 + 1 + 0 + 6 = 16.
            Assert.Equal(new[] { "", "Total", "", "4", "5", "1", "0", "6", "16" }, Row(ws, 7, 9));
            // One picture per data row, anchored in column A.
            Assert.Equal(new[] { "A4", "A5", "A6" }, ws.Pictures.Select(x => x.TopLeftCell.Address.ToString()).ToArray());
            // I4 is A01 red's total cell, filled with TotalsBackColor.
            Assert.Equal(Color.Yellow.ToArgb(), ws.Cell("I4").Style.Fill.BackgroundColor.Color.ToArgb());

            // Overwrites the same file with the other flag values. The expected rows show the data
            // caption over each size column, no picture column, and no total column or row.
            new AsposeExcel().ExportToExcel(dc, file, false, true, false, true, false, false, ReportFile.Filters);
            ws = Sheet(file);
            Assert.Equal(new[] { "款号", "颜色", "数量", "数量", "数量", "数量", "数量", "" }, Row(ws, 2, 8));
            Assert.Equal(new[] { "A01", "红", "", "5", "1", "", "" }, Row(ws, 3, 7));
            Assert.Equal(new[] { "B02", "黑", "", "", "", "0", "6", "" }, Row(ws, 5, 8));
            // A01 spans rows 3 and 4 (red and blue), so its label is merged.
            Assert.Equal("A3:A4", Merged(ws, "A3"));
            // Three data rows under the two heading rows, so there is no total row.
            Assert.Equal(3, ws.LastRowUsed().RowNumber() - 2);
        }

        [Fact]
        public void AsposeExcel_ExportToSqlite_WritesHeadingsAndNumbers()
        {
            var dc = Cube(db, ("D11", "款号", FieldOrientation.Row), ("D31", "尺码", FieldOrientation.Column), ("S0", "数量", FieldOrientation.Data));
            string file = Path.Combine(dir, "big.xlsx");
            new AsposeExcel().ExportToSqlite(dc, file);
            var ws = Sheet(file);
            // Row 1 holds the size headings after one blank column.
            Assert.Equal(new[] { "", "L", "M", "S", "XL", "XXL" }, Row(ws, 1, 6));
            // Row 2 has the row-field caption, then the data caption over each value column.
            Assert.Equal(new[] { "款号", "数量", "数量" }, Row(ws, 2, 3));
            // A01 is one row for both colours: L 4, M 5, S 1.
            Assert.Equal(new[] { "A01", "4", "5", "1", "", "" }, Row(ws, 3, 6));
            Assert.Equal(new[] { "B02", "", "", "", "0", "6" }, Row(ws, 4, 6));
            // Values are written as numbers, not as text.
            Assert.True(ws.Cell("B3").Value.IsNumber);
            // Two data rows under two heading rows, with no total row.
            Assert.Equal(4, ws.LastRowUsed().RowNumber());
        }

        [Fact]
        public void FormatUtil_ExpandsFormulasGuardsDivisionAndSumsIntoACell()
        {
            // price has a UserFact, so it takes no S number; qty, amt and cost are numbered in
            // list order as S0, S1 and S2.
            var fields = new List<FieldInfo>
            {
                new FieldInfo { ValueName = "qty" },
                new FieldInfo { ValueName = "price", UserFact = "amt/qty" },
                new FieldInfo { ValueName = "amt" },
                new FieldInfo { ValueName = "cost" },
            };
            var columns = new List<string>();
            // amt becomes S1 and cost becomes S2, and price is replaced by its own formula in
            // brackets, (S1/S0); columns lists each S name once, in order of first use.
            string formula = FormatUtil.ColumnFormulaExtend("(amt-cost)/price", fields, ref columns);
            Assert.Equal("(S1-S2)/(S1/S0)", formula);
            Assert.Equal(new[] { "S1", "S2", "S0" }, columns);
            // (30 - 10) / (30 / 2) = 20 / 15 = 1.333, written with two decimals.
            Assert.Equal("1.33", FormatUtil.RetResult("0.00", formula, new Dictionary<string, string> { ["S0"] = "2", ["S1"] = "30", ["S2"] = "10" }));
            // With S0 = 0 the price part would divide by zero, and the result is 0.
            Assert.Equal("0", FormatUtil.RetResult("0", formula, new Dictionary<string, string> { ["S0"] = "0", ["S1"] = "30", ["S2"] = "10" }));
            // Adds the two values and formats the sum: 2.5 + 1.25 = 3.75.
            Assert.Equal("3.75", FormatUtil.GetValueformat("0.00", "2.5", "1.25").ToString());
            // 2.4 + 3.3 = 5.7, rounded to 6 by the format.
            Assert.Equal("6", FormatUtil.GetValueformat("#,##0", "2.4", "3.3").ToString());
            // A value that is not a number is returned as given.
            Assert.Equal("无", FormatUtil.GetValueformat("0", "无", "1"));
        }

        [Fact]
        public void ExportForm_Load_AppliesTheBigPagedAndMatrixRules()
        {
            // The thresholds are static and change what the form does, so the originals are kept
            // here and restored in finally.
            int big = DynamiCubeForm.bigDataFlagNum, page = DynamiCubeForm.pageControlPageSize, matrix = DynamiCubeForm.matrixFlagNum;
            try
            {
                // Reads one of the form's private control fields by reflection.
                Control Get(ExportForm f, string name) => (Control)typeof(ExportForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                ExportForm Open(int bigFlag, int pageSize, int matrixFlag, string matrixName, GroupSize gs)
                {
                    // 150 rows, so a threshold of 100 is exceeded and a threshold of 1000 is not.
                    DynamiCubeForm.ad_cxtab_rowcnt = 150;
                    DynamiCubeForm.bigDataFlagNum = bigFlag;
                    DynamiCubeForm.pageControlPageSize = pageSize;
                    DynamiCubeForm.matrixFlagNum = matrixFlag;
                    // Show raises Load, where the rules under test are applied.
                    var f = new ExportForm(null, ReportFile.ExportSql, db, "销售", matrixName, gs, 2, false, "", ReportFile.GroupSumSql);
                    f.Show();
                    return f;
                }
                var full = new GroupSize { MatrixNumberCol = "B3", GroupSizeNameCol = "B2", SizeCol = "B4" };

                // Big data (100 < 150): paged export, csv left on while cub is off, chbShow off,
                // and lblModel2Check hidden.
                var bigForm = Open(100, 1000, 1000, "", full);
                Assert.True(bigForm.isPageExport);
                Assert.False(Get(bigForm, "rb_cub").Enabled);
                Assert.True(Get(bigForm, "rb_csv").Enabled);
                Assert.False(Get(bigForm, "chbShow").Enabled);
                Assert.False(Get(bigForm, "lblModel2Check").Visible);
                bigForm.Close();

                // Page size 100 < 150: paged export with both cub and csv off, and the row count
                // of 150 shown.
                var paged = Open(1000, 100, 1000, "", full);
                Assert.True(paged.isPageExport);
                Assert.False(Get(paged, "rb_cub").Enabled);
                Assert.False(Get(paged, "rb_csv").Enabled);
                Assert.Equal("150", Get(paged, "lblSumRow").Text);
                paged.Close();

                // Matrix threshold 100 < 150, with a matrix column but no group-size columns: not
                // paged, csv forced, xlsx, merging and pictures off, lblModel2Check shown, and 是
                // (yes) in lblIsMatrix.
                var matrixForm = Open(1000, 1000, 100, "B4", new GroupSize());
                Assert.False(matrixForm.isPageExport);
                Assert.True(((RadioButton)Get(matrixForm, "rb_csv")).Checked);
                Assert.False(Get(matrixForm, "rb_xlsx").Enabled);
                Assert.False(Get(matrixForm, "ckbMerg").Enabled);
                Assert.False(Get(matrixForm, "cb_ExportImage").Enabled);
                Assert.True(Get(matrixForm, "lblModel2Check").Visible);
                Assert.Equal("是", Get(matrixForm, "lblIsMatrix").Text);
                matrixForm.Close();
            }
            finally
            {
                DynamiCubeForm.bigDataFlagNum = big;
                DynamiCubeForm.pageControlPageSize = page;
                DynamiCubeForm.matrixFlagNum = matrix;
            }
        }

        // Serves a 2x2 PNG for any path on this machine and records the names asked for.
        sealed class ImageServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly List<string> Asked = new List<string>();
            public int Port { get; }

            public ImageServer()
            {
                // Binding to port 0 lets the system pick a free port, which the HttpListener then
                // takes.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
                listener.Start();
                // The PNG bytes travel as the async state, so each callback hands the same array
                // on to the next one.
                var png = new MemoryStream();
                using (var bmp = new Bitmap(2, 2))
                    bmp.Save(png, ImageFormat.Png);
                listener.BeginGetContext(Serve, png.ToArray());
            }

            void Serve(IAsyncResult ar)
            {
                // Once Dispose closes the listener, the pending callback's EndGetContext throws,
                // and the empty catch ends that callback quietly.
                try
                {
                    var context = listener.EndGetContext(ar);
                    // The listener is re-armed before this request is answered, so later requests
                    // are accepted while this one is written.
                    listener.BeginGetContext(Serve, ar.AsyncState);
                    // Callbacks run on pool threads, so additions to Asked are locked.
                    lock (Asked)
                        Asked.Add(context.Request.Url.AbsolutePath.Replace("/img/", ""));
                    var png = (byte[])ar.AsyncState;
                    context.Response.ContentType = "image/png";
                    context.Response.OutputStream.Write(png, 0, png.Length);
                    context.Response.Close();
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Closing stops the listener, and the waiting callback then ends in the catch.
            /// </summary>
            public void Dispose() => listener.Close();
        }
    }
}
