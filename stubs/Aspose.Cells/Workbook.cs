// Stand-in for Aspose.Cells (needs a paid licence, not used): the workbook, sheet and cell members the exports call; the work is handed to ClosedXML.
using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Cells.Drawing;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Workbook
    {
        readonly XLWorkbook book = new XLWorkbook();

        public Workbook() { Worksheets = new[] { new Worksheet(book.AddWorksheet("Sheet1")) }; }

        public IReadOnlyList<Worksheet> Worksheets { get; }
        public StyleCollection Styles { get; } = new StyleCollection();

        public void Save(string fileName) { book.SaveAs(fileName); }
    }

    public class StyleCollection
    {
        readonly List<Style> styles = new List<Style>();

        public Style this[int index] => styles[index];

        public int Add() { styles.Add(new Style()); return styles.Count - 1; }
    }

    public class Worksheet
    {
        readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet) { this.sheet = sheet; Cells = new Cells(sheet); Pictures = new PictureCollection(sheet); }

        public string Name { get => sheet.Name; set => sheet.Name = value; }
        public Cells Cells { get; }
        public PictureCollection Pictures { get; }

        public void AutoFitColumns() { sheet.ColumnsUsed().AdjustToContents(); }

        // row and column (the first cell below and right of the split) follow from the counts in the xlsx.
        public void FreezePanes(int row, int column, int freezedRows, int freezedColumns) { sheet.SheetView.Freeze(freezedRows, freezedColumns); }
    }

    public class Cells
    {
        readonly IXLWorksheet sheet;

        internal Cells(IXLWorksheet sheet) { this.sheet = sheet; }

        public Cell this[int row, int column] => new Cell(sheet.Cell(row + 1, column + 1));

        // A one-cell range is left alone: there is nothing to merge.
        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            if (totalRows > 1 || totalColumns > 1) sheet.Range(firstRow + 1, firstColumn + 1, firstRow + totalRows, firstColumn + totalColumns).Merge();
        }

        // Widths are in characters of the default font (7 pixels a digit, plus 5 pixels of padding).
        public void SetColumnWidth(int column, double width) { sheet.Column(column + 1).Width = width; }
        public void SetColumnWidthPixel(int column, int pixels) { sheet.Column(column + 1).Width = Math.Max(0, pixels - 5) / 7.0; }
        public int GetColumnWidthPixel(int column) => (int)Math.Round(sheet.Column(column + 1).Width * 7 + 5);
        public void SetRowHeight(int row, double height) { sheet.Row(row + 1).Height = height; }
    }

    public class Cell
    {
        readonly IXLCell cell;

        internal Cell(IXLCell cell) { this.cell = cell; }

        // Blank gives null, a number a double, a bool a bool, anything else its text.
        public object Value
        {
            get
            {
                XLCellValue v = cell.Value;
                if (v.IsBlank) return null;
                if (v.IsNumber) return v.GetNumber();
                if (v.IsBoolean) return v.GetBoolean();
                return v.ToString(CultureInfo.InvariantCulture);
            }
        }

        public bool IsMerged => cell.IsMerged();

        public void PutValue(object value) { cell.Value = XLCellValue.FromObject(value, CultureInfo.InvariantCulture); }

        public void SetStyle(Style style) { style.ApplyTo(cell); }
    }
}
