/*
 * Builds an .xlsx from the cube grid in one of two ways. ExportToExcel writes the sheet directly:
 * optional filter rows at the top, then one row per column-heading level, then one row per data
 * row. Cells go through Put with styles made by NewStyle, pictures can be downloaded into an extra
 * column, and equal headings can be merged through MergeRuns. ExportToSqlite drops totals and
 * styling, stages headings and values in a temporary SQLite table, then copies that table cell by
 * cell into a workbook.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using AxDynamiCubeLib;
using CubeViewer.model;
using CubeViewer.util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;

namespace CubeViewer
{
    /// <summary>
    /// Writes the cube's grid (column headings, row headings and cells) to an .xlsx file.
    /// </summary>
    public class AsposeExcel
    {
        public void ExportToExcel(AxDCube dc, string fileName, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns, bool isExportImage, bool isExportQueryTerm, string filterDescriptionList)
        {
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets[0];
            // Four styles are made once and shared by every cell written below. The bold style
            // never takes colours, so filter names look plain whatever includeColors says.
            Style bold = NewStyle(workbook, false, Color.Empty, Color.Empty);
            bold.Font.IsBold = true;
            Style head = NewStyle(workbook, includeColors, dc.HeadingsBackColor, dc.HeadingsForeColor);
            head.Font.IsBold = true;
            Style cell = NewStyle(workbook, includeColors, dc.CubeBackColor, dc.ForeColor);
            Style total = NewStyle(workbook, includeColors, dc.TotalsBackColor, dc.TotalsForeColor);

            // Filter rows come first, name in column 0 and value in column 1, as CommonExport writes them.
            int top = 0;
            // The filter list must be a JSON array of objects with name and value. Afterwards top
            // is one past the last filter row, so the grid starts below the filters.
            if (isExportQueryTerm && !string.IsNullOrEmpty(filterDescriptionList))
            {
                foreach (ErpFilter filter in JsonConvert.DeserializeObject<List<ErpFilter>>(filterDescriptionList))
                {
                    Put(sheet, top, 0, filter.name, bold);
                    sheet.Cells[top++, 1].PutValue(filter.value);
                }
            }

            int rowDepth = dc.GetMaxRowDepth();
            int colDepth = dc.GetMaxColDepth();
            // The picture column goes just before the image field, as in CommonExport.
            int image = -1;
            // The loop overwrites image on each match, so only the last row field whose VarName
            // equals style_columnID is kept. With no match, or with no server address, image stays
            // -1 and no picture column is added.
            if (isExportImage && !string.IsNullOrEmpty(DynamiCubeForm.imageServerAddress))
            {
                for (short j = 0; j < dc.RowFields.Count(); j++)
                    if (dc.RowFields.ItemByPosition(j).VarName.Equals(DynamiCubeForm.style_columnID))
                        image = j;
            }
            // Row heading level d lands in sheet column d, or in d+1 from the picture field on.
            // Example: with three row levels and image 1, levels 0, 1 and 2 go to columns 0, 2 and
            // 3, the picture to column 1, and data starts at left = 4.
            Func<int, int> headingColumn = d => image >= 0 && d >= image ? d + 1 : d;
            int left = rowDepth + (image >= 0 ? 1 : 0);
            // rows and cols map sheet order to grid indices. With includeTotals false, total rows
            // and columns are left out and the rest close up.
            List<int> rows = Enumerable.Range(0, dc.RowCount).Where(r => includeTotals || !dc.IsRowHasTotal(r)).ToList();
            List<int> cols = Enumerable.Range(0, dc.ColCount).Where(c => includeTotals || !dc.IsColumnHasTotal(c)).ToList();

            // Column headings take one row per level; the last one also names the row fields.
            for (int d = 0; d < colDepth; d++)
                for (int k = 0; k < cols.Count; k++)
                    Put(sheet, top + d, left + k, dc.get_ColHeading(cols[k], d), dc.IsColumnHasTotal(cols[k]) ? total : head);
            // Row field captions sit on the last column-heading row, above their row heading
            // columns.
            for (short d = 0; d < rowDepth; d++)
                Put(sheet, top + colDepth - 1, headingColumn(d), dc.RowFields.ItemByPosition(d).Caption, head);
            if (image >= 0)
                Put(sheet, top + colDepth - 1, image, "图片", head);

            // first is the sheet row of the first data row, just below all heading rows.
            int first = top + colDepth;
            string address = DynamiCubeForm.url.Replace("{0}", DynamiCubeForm.imageServerAddress);
            for (int k = 0; k < rows.Count; k++)
            {
                int r = rows[k];
                bool totalRow = dc.IsRowHasTotal(r);
                for (int d = 0; d < rowDepth; d++)
                    Put(sheet, first + k, headingColumn(d), dc.get_RowHeading(r, d), totalRow ? total : head);
                for (int c = 0; c < cols.Count; c++)
                {
                    // With exportFormattedNumbers the cell gets the grid's display text. Otherwise
                    // it gets the raw value, or null for a null cell, which Put leaves empty but
                    // still bordered.
                    object value = exportFormattedNumbers ? dc.get_TextValue(r, cols[c]) : dc.get_IsNull(r, cols[c]) ? null : (object)dc.get_DataValue(r, cols[c]);
                    Put(sheet, first + k, left + c, value, totalRow || dc.IsColumnHasTotal(cols[c]) ? total : cell);
                }
                // Total rows get no picture. The image level's row heading is appended to the
                // address, whose {0} has been replaced by the server address, to make the request.
                if (image >= 0 && !totalRow)
                {
                    using (Stream stream = ImageUtil.DownLoadImage(address, Convert.ToString(dc.get_RowHeading(r, image)), dc.RowFields.ItemByPosition((short)image).Caption, DynamiCubeForm.imageWidth, DynamiCubeForm.imageHeight))
                    {
                        // A null stream, from an empty value, a failed download or an unreadable
                        // image, leaves the row at its normal height. Otherwise the row is raised
                        // to 60 and the picture is sized 60 by 60.
                        if (stream != null)
                        {
                            sheet.Cells.SetRowHeight(first + k, 60);
                            Picture picture = sheet.Pictures[sheet.Pictures.Add(first + k, image, stream)];
                            picture.Height = 60;
                            picture.Width = 60;
                        }
                    }
                }
            }

            if (mergeSameRowsAndColumns)
            {
                // A run of equal headings is merged only inside the run of the level above it.
                for (int d = 0; d < rowDepth; d++)
                {
                    int depth = d;
                    // The key for row k joins heading levels 0 through depth with a separator. Two
                    // rows therefore merge at a level only when all their parent levels are equal
                    // too. A merge spans n sheet rows in that level's column.
                    MergeRuns(rows.Count, k => string.Join("\u0001", Enumerable.Range(0, depth + 1).Select(e => dc.get_RowHeading(rows[k], e))), (k, n) => sheet.Cells.Merge(first + k, headingColumn(depth), n, 1));
                }
                // The last column-heading level is never merged, since it shares its sheet row
                // with the row field captions. The levels above merge across n columns.
                for (int d = 0; d < colDepth - 1; d++)
                {
                    int depth = d;
                    MergeRuns(cols.Count, k => string.Join("\u0001", Enumerable.Range(0, depth + 1).Select(e => dc.get_ColHeading(cols[k], e))), (k, n) => sheet.Cells.Merge(top + depth, left + k, 1, n));
                }
            }
            workbook.Save(fileName);
        }

        /// <summary>
        /// For grids too large to hold twice in memory: the grid's headings and numbers, without
        /// totals, colours, merging or pictures, go into a table of a temporary SQLite file and
        /// from there into the .xlsx.
        /// </summary>
        public void ExportToSqlite(AxDCube dc, string fileName)
        {
            int rowDepth = dc.GetMaxRowDepth();
            int colDepth = dc.GetMaxColDepth();
            // Total columns are always dropped here, and total rows are skipped below.
            List<int> cols = Enumerable.Range(0, dc.ColCount).Where(c => !dc.IsColumnHasTotal(c)).ToList();
            int width = rowDepth + cols.Count;
            // GetTempFileName creates an empty file, which SQLite opens as a new database.
            string tempFile = Path.GetTempFileName();
            try
            {
                using (SQLiteConnection conn = DBUtil.Open(tempFile))
                {
                    // Columns c0 to c{width-1} have no declared type, so each value keeps the
                    // storage class it was inserted with.
                    using (SQLiteCommand create = new SQLiteCommand($"create table grid({string.Join(",", Enumerable.Range(0, width).Select(i => "c" + i))})", conn))
                        create.ExecuteNonQuery();
                    // All inserts share one transaction and are committed together.
                    using (SQLiteTransaction transaction = conn.BeginTransaction())
                    using (SQLiteCommand insert = new SQLiteCommand($"insert into grid values({string.Join(",", Enumerable.Range(0, width).Select(i => "@c" + i))})", conn, transaction))
                    {
                        // Parameters are made anew for each row: one keeps the type of its first value.
                        void Insert(Func<int, object> value)
                        {
                            insert.Parameters.Clear();
                            for (int i = 0; i < width; i++)
                                insert.Parameters.AddWithValue("@c" + i, value(i) ?? DBNull.Value);
                            insert.ExecuteNonQuery();
                        }
                        // Example: rowDepth 2 and 3 columns give width 5. On each heading row, c2
                        // to c4 hold that level's column headings. c0 and c1 are null, except on
                        // the last level, where they hold the row field captions.
                        for (int d = 0; d < colDepth; d++)
                            Insert(i => i >= rowDepth ? dc.get_ColHeading(cols[i - rowDepth], d) : d == colDepth - 1 ? dc.RowFields.ItemByPosition((short)i).Caption : null);
                        for (int r = 0; r < dc.RowCount; r++)
                            if (!dc.IsRowHasTotal(r))
                                Insert(i => i < rowDepth ? dc.get_RowHeading(r, i) : dc.get_IsNull(r, cols[i - rowDepth]) ? null : (object)dc.get_DataValue(r, cols[i - rowDepth]));
                        transaction.Commit();
                    }

                    Workbook workbook = new Workbook();
                    Worksheet sheet = workbook.Worksheets[0];
                    // Ordering by rowid returns rows in insertion order, so the heading rows come
                    // first, as in ExportToExcel.
                    using (SQLiteCommand select = new SQLiteCommand("select * from grid order by rowid", conn))
                    using (SQLiteDataReader reader = select.ExecuteReader())
                    {
                        for (int row = 0; reader.Read(); row++)
                            for (int i = 0; i < width; i++)
                                if (!reader.IsDBNull(i))
                                    sheet.Cells[row, i].PutValue(reader.GetValue(i));
                    }
                    workbook.Save(fileName);
                }
            }
            finally
            {
                // The connection closes at the end of the inner using, before the file is deleted
                // here. The delete also runs when the export throws.
                File.Delete(tempFile);
            }
        }

        /// <summary>
        /// Each call adds a new style to the workbook with thin black borders. Colours apply only
        /// when includeColors is set, with a solid pattern so the background fill shows.
        /// </summary>
        private static Style NewStyle(Workbook workbook, bool includeColors, Color back, Color fore)
        {
            Style style = FormatUtil.SetExcelStyle(workbook.Styles[workbook.Styles.Add()]);
            if (includeColors)
            {
                style.ForegroundColor = back;
                style.Pattern = BackgroundType.Solid;
                style.Font.Color = fore;
            }
            return style;
        }

        /// <summary>
        /// A null value leaves the cell empty, but the style is set anyway, so empty grid cells
        /// keep their borders.
        /// </summary>
        private static void Put(Worksheet sheet, int row, int column, object value, Style style)
        {
            if (value != null)
                sheet.Cells[row, column].PutValue(value);
            sheet.Cells[row, column].SetStyle(style);
        }

        /// <summary>
        /// Calls merge(first, count) for every run of two or more equal, non-empty keys.
        /// </summary>
        private static void MergeRuns(int count, Func<int, string> key, Action<int, int> merge)
        {
            // end stops at the first key that differs from key(start), and the next run starts
            // there. Example: keys A, A, B, C, C, C give merge(0, 2) and merge(3, 3), and the lone
            // B is skipped.
            for (int start = 0, end; start < count; start = end)
            {
                string value = key(start);
                for (end = start + 1; end < count && key(end) == value; end++) { }
                // A key made only of separators, meaning every heading level in it is empty, is
                // never merged.
                if (end - start > 1 && value.Trim('\u0001').Length > 0)
                    merge(start, end - start);
            }
        }
    }
}
