// Stand-in for the pivot-grid ActiveX control: keeps fields and records, builds the pivot grid, shows it in a DataGridView and raises IDCubeEvents to the connected sinks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using AxDynamiCubeLib;
using stdole;

namespace DynamiCubeLib
{
    // The grid. R, C, D = row, column and data fields in position order.
    // Rows: the distinct tuples of row-field values among the records, sorted by the values' strings
    // (ordinal), then one grand-total row (RowCount = tuples + 1).
    // Columns: per distinct column-field tuple (sorted likewise) one column per data field, then, with
    // column fields, one grand-total column per data field; with no column fields one column per data field.
    // GetMaxRowDepth() = |R|; GetMaxColDepth() = |C| + 1 (the last level names the data field).
    // get_RowHeading(row, d): the row's value of R[d]; total row "Total" at depth 0, "" deeper.
    // get_ColHeading(col, d): d < |C| the value of C[d] ("Total" at depth 0, "" deeper for total columns);
    // d = |C| the data field's Caption.
    // get_DataValue: the sum (Convert.ToDouble; null, DBNull and unparsable values skipped) of the data
    // field over the records of the cell's row and column tuples (a total row/column takes all).
    // get_IsNull: no record falls in the cell. get_TextValue: "#,##0.##" (invariant), "" when null.
    // IsRowHasTotal/IsColumnHasTotal: the total row/columns. GetRowDepth/GetColDepth: the levels naming
    // the row's/column's own values (|R| or 0 for the total row; |C| + 1, or 1 for total columns).
    // GetNextRow/GetNextCol: the next index, -1 after the last.
    [Guid("6d63f73d-3688-3000-9c0f-00a0c90f29fc")]
    public class DCube : UserControl, IDCube
    {
        private const string Magic = "DCube stand-in cube file 1";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        internal readonly List<IDCubeEvents> Sinks = new List<IDCubeEvents>();
        internal readonly List<Field> AllFields = new List<Field>();
        internal int NextPos;
        private readonly List<object[]> records = new List<object[]>();
        private readonly HashSet<string> collapsed = new HashSet<string>();
        private readonly Dictionary<int, float> colWidths = new Dictionary<int, float>();
        private readonly Dictionary<int, int> previewWidths = new Dictionary<int, int>();
        private readonly Grid grid;
        private bool cancelled;
        private Field[] rf, cf, df;
        private List<object[]> rows, cols;
        private Dictionary<long, double[]> cells;
        private StdFont font = new OleFont(DefaultFont);

        public DCube()
        {
            Fields = new Fields(this, null);
            grid = new Grid { Cube = this, Dock = DockStyle.Fill, ReadOnly = true, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            grid.CellValueNeeded += (s, e) => e.Value = e.ColumnIndex < rf.Length ? get_RowHeading(e.RowIndex, e.ColumnIndex) : get_TextValue(e.RowIndex, e.ColumnIndex - rf.Length);
            grid.Click += (s, e) => Raise(x => x.Click());
            grid.DoubleClick += (s, e) => Raise(x => x.DblClick());
            grid.SelectionChanged += (s, e) => Raise(x => x.SelChange());
            grid.MouseDown += (s, e) => Raise(x => x.MouseDown(Button(e.Button), Shift(ModifierKeys), e.X, e.Y));
            grid.MouseUp += (s, e) => Raise(x => x.MouseUp(Button(e.Button), Shift(ModifierKeys), e.X, e.Y));
            grid.MouseMove += (s, e) => Raise(x => x.MouseMove(Button(e.Button), Shift(ModifierKeys), e.X, e.Y));
            Controls.Add(grid);
            RecalcData();
        }

        // Keys go to the sinks first; a handler's changed code is the key the grid gets (0 swallows it).
        private class Grid : DataGridView
        {
            internal DCube Cube;

            protected override void OnKeyDown(KeyEventArgs e)
            {
                var a = Key(e, (k, shift) => Cube.Raise(x => x.KeyDown(k, shift)));
                if (a != null) base.OnKeyDown(a);
                e.Handled = a == null || a.Handled;
            }

            protected override void OnKeyUp(KeyEventArgs e)
            {
                var a = Key(e, (k, shift) => Cube.Raise(x => x.KeyUp(k, shift)));
                if (a != null) base.OnKeyUp(a);
                e.Handled = a == null || a.Handled;
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                var k = new ReturnInteger { Value = e.KeyChar };
                Cube.Raise(x => x.KeyPress(k));
                e.KeyChar = (char)k.Value;
                if (k.Value == 0) e.Handled = true;
                else base.OnKeyPress(e);
            }

            private static KeyEventArgs Key(KeyEventArgs e, Action<ReturnInteger, short> raise)
            {
                var k = new ReturnInteger { Value = (int)e.KeyCode };
                raise(k, Shift(e.Modifiers));
                return k.Value == 0 ? null : k.Value == (int)e.KeyCode ? e : new KeyEventArgs((Keys)k.Value | e.Modifiers);
            }
        }

        private static short Button(MouseButtons b) => (short)((int)b >> 20 & 7);
        private static short Shift(Keys modifiers) => (short)((int)modifiers >> 16 & 7);

        internal void Raise(Action<IDCubeEvents> raise)
        {
            foreach (var sink in Sinks.ToArray()) raise(sink);
        }

        internal void Pivoted()
        {
            RecalcData();
            Raise(x => x.Pivot());
        }

        public Fields Fields { get; }
        public Fields RowFields => new Fields(this, FieldOrientation.Row);
        public Fields ColFields => new Fields(this, FieldOrientation.Column);
        public Fields DataFields => new Fields(this, FieldOrientation.Data);
        public Fields HiddenFields => new Fields(this, FieldOrientation.Hidden);
        public Fields PageFields => new Fields(this, FieldOrientation.Page);

        public void AddRow(object record)
        {
            if (cancelled) return;
            records.Add(((IEnumerable)record).Cast<object>().ToArray());
            var cancel = new ReturnBool();
            Raise(x => x.LoadProgress(records.Count - 1, cancel));
            cancelled = cancel.Value;
        }

        public void AddRowEx(object record) { AddRow(record); }

        /// <summary>
        /// No database is opened here: DCConnect, DCConnectType, DCQueryTimeOut and the other
        /// connection settings are ignored, and records come only from FetchData handlers calling
        /// AddRow. The real control can fetch DCRecordSource from its connection itself.
        /// </summary>
        public void RefreshData()
        {
            records.Clear();
            cancelled = false;
            string sql = DCRecordSource;
            Raise(x => x.BeforeQuery(ref sql));
            DCRecordSource = sql;
            Raise(x => x.FetchData());
            cancelled = false;
            Raise(x => x.LoadCompleted());
            RecalcData();
        }

        /// <summary>
        /// Page and hidden fields take no part and no field filter is applied, though
        /// AllowFiltering and PageFieldsVisible are kept; the real control narrows the records by
        /// them.
        /// </summary>
        public void RecalcData()
        {
            rf = RowFields.Items;
            cf = ColFields.Items;
            df = DataFields.Items;
            var rowKeys = new SortedDictionary<string, object[]>(StringComparer.Ordinal);
            var colKeys = new SortedDictionary<string, object[]>(StringComparer.Ordinal);
            if (cf.Length == 0) colKeys[""] = new object[0];
            var keys = records.Select(r => (row: Key(r, rf), col: Key(r, cf))).ToList();
            for (int n = 0; n < records.Count; n++)
            {
                var r = records[n];
                if (!rowKeys.ContainsKey(keys[n].row)) rowKeys[keys[n].row] = rf.Select(f => Value(r, f)).ToArray();
                if (!colKeys.ContainsKey(keys[n].col)) colKeys[keys[n].col] = cf.Select(f => Value(r, f)).ToArray();
            }
            rows = rowKeys.Values.ToList();
            cols = colKeys.Values.ToList();
            var rowIndex = rowKeys.Keys.Select((k, i) => (k, i)).ToDictionary(p => p.k, p => p.i);
            var colIndex = colKeys.Keys.Select((k, i) => (k, i)).ToDictionary(p => p.k, p => p.i);
            cells = new Dictionary<long, double[]>();
            for (int n = 0; n < records.Count; n++)
            {
                var r = records[n];
                int i = rowIndex[keys[n].row], j = colIndex[keys[n].col];
                foreach (long cell in new[] { CellKey(i, j), CellKey(i, cols.Count), CellKey(rows.Count, j), CellKey(rows.Count, cols.Count) })
                {
                    if (!cells.TryGetValue(cell, out var sums)) cells[cell] = sums = new double[df.Length];
                    for (int d = 0; d < df.Length; d++) sums[d] += Number(Value(r, df[d]));
                }
            }
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int c = 0; c < rf.Length + ColCount; c++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable, HeaderText = c < rf.Length ? rf[c].Caption : string.Join(" / ", Enumerable.Range(0, GetMaxColDepth()).Select(d => get_ColHeading(c - rf.Length, d))) });
            if (grid.ColumnCount > 0) grid.RowCount = RowCount;
        }

        private static object Value(object[] record, Field f) => f.Index < record.Length ? record[f.Index] : null;
        private static string Str(object v) => Convert.ToString(v is DBNull ? null : v, Inv) ?? "";
        private static string Key(object[] record, Field[] fields) => string.Concat(fields.Select(f => "\u0001" + Str(Value(record, f))));
        private long CellKey(int row, int colTuple) => (long)row * (cols.Count + 1) + colTuple;

        private static double Number(object v)
        {
            if (v == null || v is DBNull) return 0;
            try { return Convert.ToDouble(v, Inv); }
            catch (Exception) { return 0; }
        }

        private (int tuple, int data) ColAt(int column) => cf.Length == 0 ? (0, column) : (column / df.Length, column % df.Length);
        private double[] Cell(int row, int column) => cells.TryGetValue(CellKey(row, ColAt(column).tuple), out var sums) ? sums : null;

        public int RowCount => rows.Count + 1;
        public int ColCount => cf.Length == 0 ? df.Length : (cols.Count + 1) * df.Length;
        public int GetMaxRowDepth() => rf.Length;
        public int GetMaxColDepth() => cf.Length + 1;
        public bool IsRowHasTotal(int rowIndex) => rowIndex == rows.Count;
        public bool IsColumnHasTotal(int columnIndex) => cf.Length > 0 && ColAt(columnIndex).tuple == cols.Count;
        public object get_RowHeading(int row, int depth) => IsRowHasTotal(row) ? (depth == 0 ? "Total" : "") : rows[row][depth];

        public object get_ColHeading(int column, int depth)
        {
            var (tuple, data) = ColAt(column);
            if (depth == cf.Length) return df[data].Caption;
            return tuple == cols.Count ? (depth == 0 ? "Total" : "") : cols[tuple][depth];
        }

        public double get_DataValue(int row, int column) => Cell(row, column)?[ColAt(column).data] ?? 0;
        public bool get_IsNull(int row, int column) => Cell(row, column) == null;
        /// <summary>
        /// A cell with no records always shows an empty string here, whatever
        /// DataNotAvailableCaption holds.
        /// </summary>
        public string get_TextValue(int row, int column) => get_IsNull(row, column) ? "" : get_DataValue(row, column).ToString("#,##0.##", Inv);
        public Field GetDataFieldFromColumn(int columnIndex) => df[ColAt(columnIndex).data];
        public int DataPosition(int row, int column) => ColAt(column).data;
        public int GetRowDepth(int row) => IsRowHasTotal(row) ? 0 : rf.Length;
        public int GetColDepth(int column) => IsColumnHasTotal(column) ? 1 : cf.Length + 1;
        public int GetNextRow(int row) => row + 1 < RowCount ? row + 1 : -1;
        public int GetNextCol(int column) => column + 1 < ColCount ? column + 1 : -1;
        public int get_RowDepth(int row) => GetRowDepth(row);
        public int get_ColDepth(int column) => GetColDepth(column);
        public int get_NextRow(int row) => GetNextRow(row);
        public int get_NextCol(int column) => GetNextCol(column);

        // Expanded state of a heading, kept by its values up to fieldPosition.
        private string HeadingKey(bool isRow, int index, int fieldPosition) =>
            isRow + string.Concat(Enumerable.Range(0, fieldPosition + 1).Select(d => "\u0001" + Str(isRow ? get_RowHeading(index, d) : get_ColHeading(index, d))));

        /// <summary>
        /// Only the state is recorded and Expand raised. RecalcData never reads collapsed, so the
        /// grid keeps every row and column, whereas collapsing a heading in the real control hides
        /// its detail.
        /// </summary>
        private void SetExpanded(string key, bool expand, bool isRow)
        {
            if (expand) collapsed.Remove(key);
            else collapsed.Add(key);
            Raise(x => x.Expand(expand, isRow));
        }

        public bool IsRowHeadingExpanded(int rowIndex, int fieldPosition) => !collapsed.Contains(HeadingKey(true, rowIndex, fieldPosition));
        public bool IsColumnHeadingExpanded(int columnIndex, int fieldPosition) => !collapsed.Contains(HeadingKey(false, columnIndex, fieldPosition));
        public void ExpandRow(int rowIndex, int fieldPosition, bool expand) { SetExpanded(HeadingKey(true, rowIndex, fieldPosition), expand, true); }
        public void ExpandColumn(int columnIndex, int fieldPosition, bool expand) { SetExpanded(HeadingKey(false, columnIndex, fieldPosition), expand, false); }

        public void EnsureVisible(int row, int column)
        {
            if (row >= 0 && row < grid.RowCount && column >= 0 && column + rf.Length < grid.ColumnCount) grid.FirstDisplayedCell = grid[column + rf.Length, row];
        }

        // Own file format: fields (eSaveCubeState) and records (eSaveData), values typed by TypeCode.
        public bool Save(string fileName, SaveOptions options)
        {
            using (var w = new BinaryWriter(File.Create(fileName)))
            {
                w.Write(Magic);
                w.Write((int)options);
                if (options.HasFlag(SaveOptions.eSaveCubeState))
                {
                    w.Write(AllFields.Count);
                    foreach (var f in AllFields)
                    {
                        w.Write(f.VarName);
                        w.Write(f.Caption);
                        w.Write((int)f.Orientation);
                        w.Write(f.Pos);
                    }
                }
                if (options.HasFlag(SaveOptions.eSaveData))
                {
                    w.Write(records.Count);
                    foreach (var r in records)
                    {
                        w.Write(r.Length);
                        foreach (var v in r)
                        {
                            w.Write((int)(v == null ? TypeCode.Empty : Convert.GetTypeCode(v)));
                            w.Write(string.Format(Inv, v is DateTime ? "{0:o}" : v is double || v is float ? "{0:R}" : "{0}", v));
                        }
                    }
                }
            }
            return true;
        }

        bool IDCube.Load(string fileName)
        {
            try
            {
                using (var r = new BinaryReader(File.OpenRead(fileName)))
                {
                    if (r.ReadString() != Magic) throw new InvalidDataException("Not a cube file.");
                    var options = (SaveOptions)r.ReadInt32();
                    var fields = new List<Field>();
                    var data = new List<object[]>();
                    if (options.HasFlag(SaveOptions.eSaveCubeState))
                        for (int i = r.ReadInt32(); i > 0; i--)
                            fields.Add(new Field(this, r.ReadString(), r.ReadString(), (FieldOrientation)r.ReadInt32(), fields.Count, r.ReadInt32()));
                    if (options.HasFlag(SaveOptions.eSaveData))
                        for (int i = r.ReadInt32(); i > 0; i--)
                            data.Add(Enumerable.Range(0, r.ReadInt32()).Select(_ => ReadValue((TypeCode)r.ReadInt32(), r.ReadString())).ToArray());
                    if (options.HasFlag(SaveOptions.eSaveCubeState))
                    {
                        AllFields.Clear();
                        AllFields.AddRange(fields);
                        NextPos = fields.Select(f => f.Pos + 1).DefaultIfEmpty().Max();
                    }
                    if (options.HasFlag(SaveOptions.eSaveData))
                    {
                        records.Clear();
                        records.AddRange(data);
                    }
                }
            }
            catch (Exception e)
            {
                var description = new ReturnString { Value = $"Cannot load '{fileName}': {e.Message}" };
                var cancelDisplay = new ReturnBool();
                Raise(x => x.Error(321, description, e.HResult, nameof(DCube), "", 0, cancelDisplay));
                if (!cancelDisplay.Value) Console.Error.WriteLine(description.Value);
                return false;
            }
            RecalcData();
            return true;
        }

        private static object ReadValue(TypeCode type, string text) =>
            type == TypeCode.Empty ? null : type == TypeCode.DBNull ? DBNull.Value : Convert.ChangeType(text, type, Inv);

        /// <summary>
        /// includeColors and mergeSameRowsAndColumns are ignored here, so the table has no colours
        /// and repeated headings are written in full in every cell.
        /// </summary>
        public void ExportToHTML(string fileName, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns)
        {
            var rowList = Enumerable.Range(0, RowCount).Where(r => includeTotals || !IsRowHasTotal(r)).ToList();
            var colList = Enumerable.Range(0, ColCount).Where(c => includeTotals || !IsColumnHasTotal(c)).ToList();
            string Cell(string tag, object v) => $"<{tag}>{WebUtility.HtmlEncode(Str(v))}</{tag}>";
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">\n");
            for (int d = 0; d < GetMaxColDepth(); d++)
                html.Append("<tr>").Append(string.Concat(rf.Select(f => Cell("th", d == cf.Length ? f.Caption : ""))))
                    .Append(string.Concat(colList.Select(c => Cell("th", get_ColHeading(c, d))))).Append("</tr>\n");
            foreach (int r in rowList)
                html.Append("<tr>").Append(string.Concat(Enumerable.Range(0, rf.Length).Select(d => Cell("th", get_RowHeading(r, d)))))
                    .Append(string.Concat(colList.Select(c => Cell("td", exportFormattedNumbers || get_IsNull(r, c) ? get_TextValue(r, c) : (object)get_DataValue(r, c))))).Append("</tr>\n");
            File.WriteAllText(fileName, html.Append("</table></body></html>\n").ToString(), Encoding.UTF8);
        }

        // The .xls file is the same HTML table, which spreadsheet programs open.
        public void ExportToExcel(string fileName, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns)
        {
            ExportToHTML(fileName, includeTotals, exportFormattedNumbers, includeColors, mergeSameRowsAndColumns);
        }

        /// <summary>
        /// Widths set here are only stored and the grid's columns keep their own widths; the real
        /// control resizes the column.
        /// </summary>
        public void set_ColWidth(int column, float retval) { colWidths[column] = retval; }
        public float get_ColWidth(int column) => colWidths.TryGetValue(column, out var width) ? width : 1440;
        public int GetPreviewColumnCount() => rf.Length + ColCount;
        public int GetPreviewColumnWidth(int column) => previewWidths.TryGetValue(column, out var width) ? width : 1440;
        public void SetPreviewColumnWidth(int column, int width) { previewWidths[column] = width; }

        // Printing, dialogs and the about box do nothing here.
        public bool Print(bool displayPrintDialog, short fromPage, short toPage) => false;
        public void PrintPreview() { }
        public void PropSheet(int options) { }
        public void _PropSheet() { }
        public void _DDRenderToCanvas(object pPrinter, object pPages) { }
        public void About() { }
        public void PerformanceDlg() { }
        public HitRecord CalcHit() => new HitRecord();

        /// <summary>
        /// A fixed text here; the real control reports its own version.
        /// </summary>
        public string Version => "DCube stand-in 1.0";
        /// <summary>
        /// The colours and fonts from here on are only stored. The DataGridView paints with its own
        /// defaults, whereas the real control draws with them.
        /// </summary>
        uint IDCube.BackColor { get; set; } = 0xFFFFFF;
        uint IDCube.ForeColor { get; set; }
        BorderStyleConstants IDCube.BorderStyle { get; set; } = BorderStyleConstants.FixedSingle;
        StdFont IDCube.Font => font;
        void IDCube.let_Font(StdFont value) { font = value; }
        public StdFont HeadingsFont { get; private set; } = new OleFont(DefaultFont);
        public void let_HeadingsFont(StdFont value) { HeadingsFont = value; }
        public StdFont FieldFont { get; private set; } = new OleFont(DefaultFont);
        public void let_FieldFont(StdFont value) { FieldFont = value; }
        public StdFont TotalsFont { get; private set; } = new OleFont(DefaultFont);
        public void let_TotalsFont(StdFont value) { TotalsFont = value; }
        public StdFont FilteredFieldFont { get; private set; } = new OleFont(DefaultFont);
        public void let_FilteredFieldFont(StdFont value) { FilteredFieldFont = value; }
        public StdFont HeaderFont { get; private set; } = new OleFont(DefaultFont);
        public void let_HeaderFont(StdFont value) { HeaderFont = value; }
        public StdFont FooterFont { get; private set; } = new OleFont(DefaultFont);
        public void let_FooterFont(StdFont value) { FooterFont = value; }
        public uint GridColor { get; set; } = 0xC0C0C0;
        public uint FieldsBackColor { get; set; } = 0xE0E0E0;
        public uint FieldsForeColor { get; set; }
        public uint HeadingsBackColor { get; set; } = 0xF0F0F0;
        public uint HeadingsForeColor { get; set; }
        public uint TotalsBackColor { get; set; } = 0xF0F0F0;
        public uint TotalsForeColor { get; set; }
        public uint CubeBackColor { get; set; } = 0x808080;
        public uint FilteredFieldBackColor { get; set; } = 0xE0E0E0;
        public uint FilteredFieldForeColor { get; set; } = 0xFF;
        public uint HeaderBackColor { get; set; } = 0xFFFFFF;
        public uint HeaderForeColor { get; set; }
        public uint FooterBackColor { get; set; } = 0xFFFFFF;
        public uint FooterForeColor { get; set; }
        public string DataSource { get; set; }
        public string DCConnect { get; set; }
        public string DCDatabaseName { get; set; }
        public string DCRecordSource { get; set; } = "";
        public DCConnectTypes DCConnectType { get; set; }
        public int DCQueryTimeOut { get; set; } = 30;
        public object DCOptions { get; set; }
        public string DataPath { get; set; }
        public string Password { get; set; }
        public short DriverPrompt { get; set; }
        public bool QueryByPass { get; set; }
        public string SQLYearPart { get; set; }
        public string SQLQuarterPart { get; set; }
        public string SQLMonthPart { get; set; }
        public string SQLWeekPart { get; set; }
        public AlignmentConstants RowAlignment { get; set; }
        public AlignmentConstants ColAlignment { get; set; }
        public HeadingStyles RowStyle { get; set; }
        public HeadingStyles ColStyle { get; set; }
        public OutlineIconAlignment OutlineIconAlignment { get; set; }
        public CursorStyles CursorStyle { get; set; }
        public GridStyles GridStyle { get; set; }
        public MousePointerConstants MousePointer { get; set; }
        public bool AllowFiltering { get; set; } = true;
        public bool AllowUserPivotFields { get; set; } = true;
        public bool AllowSplitters { get; set; } = true;
        public bool AutoDataRefresh { get; set; } = true;
        public bool PageFieldsVisible { get; set; } = true;
        public bool PageFieldsWrap { get; set; }
        public string DataNotAvailableCaption { get; set; } = "";
        public int LoadProgressNotifyDelay { get; set; }
        /// <summary>
        /// These four are plain storage here, neither set from nor applied to the grid's selection;
        /// in the real control they follow the selected cells.
        /// </summary>
        public int SelStartCol { get; set; }
        public int SelStartRow { get; set; }
        public int SelEndCol { get; set; }
        public int SelEndRow { get; set; }
        public float LeftMargin { get; set; } = 0.5f;
        public float RightMargin { get; set; } = 0.5f;
        public float TopMargin { get; set; } = 0.5f;
        public float BottomMargin { get; set; } = 0.5f;
        public float HeaderMargin { get; set; } = 0.25f;
        public float FooterMargin { get; set; } = 0.25f;
        public string HeaderCaption { get; set; } = "";
        public string FooterCaption { get; set; } = "";
        public Justification HeaderJustification { get; set; } = Justification.Center;
        public Justification FooterJustification { get; set; } = Justification.Center;
        public short ColPageBreak { get; set; }
        public short RowPageBreak { get; set; }
        public bool ColHeadingsOnEveryPage { get; set; } = true;
        public bool RowHeadingsOnEveryPage { get; set; } = true;
        public bool IncludeColorsInPrintout { get; set; } = true;
        public float PrinterColumnSpacing { get; set; }
        public PrtOrientation PrinterOrientation { get; set; }
        public bool PrinterSizeToFit { get; set; }
        public string PrinterJobName { get; set; } = "";
        public bool PrintRowFieldNames { get; set; } = true;
        public bool PrintColFieldNames { get; set; } = true;
    }

    public class Field
    {
        private readonly DCube cube;
        private FieldOrientation orientation;
        internal readonly int Index;
        internal int Pos;

        internal Field(DCube cube, string varName, string caption, FieldOrientation orientation, int index, int pos)
        {
            this.cube = cube;
            VarName = varName;
            Caption = caption;
            this.orientation = orientation;
            Index = index;
            Pos = pos;
        }

        public string VarName { get; }
        public string Caption { get; }

        // Moving a field to another orientation puts it last there, rebuilds the grid and raises Pivot.
        public FieldOrientation Orientation
        {
            get => orientation;
            set
            {
                if (value == orientation) return;
                orientation = value;
                Pos = cube.NextPos++;
                cube.Pivoted();
            }
        }
    }

    // All fields in Fields order (the order of Add, which is the order of a record's values), or one
    // orientation's fields in position order.
    public class Fields
    {
        private readonly DCube cube;
        private readonly FieldOrientation? orientation;

        internal Fields(DCube cube, FieldOrientation? orientation)
        {
            this.cube = cube;
            this.orientation = orientation;
        }

        internal Field[] Items => orientation == null ? cube.AllFields.ToArray() : cube.AllFields.Where(f => f.Orientation == orientation).OrderBy(f => f.Pos).ToArray();

        public int Count() => Items.Length;
        public Field ItemByPosition(short position) => Items[position];

        public Field Add(string varName, string caption, FieldOrientation orientation)
        {
            var field = new Field(cube, varName, caption, orientation, cube.AllFields.Count, cube.NextPos++);
            cube.AllFields.Add(field);
            return field;
        }
    }
}
