// Stand-in for the pivot-grid control's interop assembly (DynamiCubeLib): the interface, event sink, return objects and enums part 001 uses.
using System;
using stdole;

namespace DynamiCubeLib
{
    /// <summary>
    /// Declares what the hosted pivot-grid control exposes: its members, the callbacks it raises,
    /// the holder objects some callbacks carry and the enums its properties take. IDCube groups
    /// appearance, connection, printing and selection properties, field collections by orientation,
    /// and cell reads addressed by row and column index; the fonts have getters only and are
    /// replaced through the let_ methods. IDCubeEvents lists the callbacks: BeforeQuery passes the
    /// SQL by ref, and the ones carrying ReturnBool, ReturnString or ReturnInteger let a handler
    /// cancel a load or an error display, rewrite an error text or change a key. SaveOptions is a
    /// flag set, so state and data combine as 1 | 2 = 3.
    /// </summary>
    public interface IDCube
    {
        string DataSource { get; set; }
        StdFont HeadingsFont { get; }
        void let_HeadingsFont(StdFont font);
        StdFont FieldFont { get; }
        void let_FieldFont(StdFont font);
        AlignmentConstants RowAlignment { get; set; }
        AlignmentConstants ColAlignment { get; set; }
        HeadingStyles RowStyle { get; set; }
        HeadingStyles ColStyle { get; set; }
        OutlineIconAlignment OutlineIconAlignment { get; set; }
        uint GridColor { get; set; }
        uint BackColor { get; set; }
        string DCConnect { get; set; }
        string DCDatabaseName { get; set; }
        int ColCount { get; }
        CursorStyles CursorStyle { get; set; }
        uint FieldsBackColor { get; set; }
        uint FieldsForeColor { get; set; }
        uint HeadingsForeColor { get; set; }
        uint HeadingsBackColor { get; set; }
        int RowCount { get; }
        string DCRecordSource { get; set; }
        uint TotalsBackColor { get; set; }
        uint TotalsForeColor { get; set; }
        StdFont TotalsFont { get; }
        void let_TotalsFont(StdFont font);
        string Version { get; }
        GridStyles GridStyle { get; set; }
        uint ForeColor { get; set; }
        bool AllowFiltering { get; set; }
        bool AllowUserPivotFields { get; set; }
        float LeftMargin { get; set; }
        float RightMargin { get; set; }
        float TopMargin { get; set; }
        float BottomMargin { get; set; }
        float HeaderMargin { get; set; }
        float FooterMargin { get; set; }
        string FooterCaption { get; set; }
        string HeaderCaption { get; set; }
        Justification HeaderJustification { get; set; }
        Justification FooterJustification { get; set; }
        short ColPageBreak { get; set; }
        short RowPageBreak { get; set; }
        bool ColHeadingsOnEveryPage { get; set; }
        bool RowHeadingsOnEveryPage { get; set; }
        StdFont Font { get; }
        void let_Font(StdFont font);
        object DCOptions { get; set; }
        bool AutoDataRefresh { get; set; }
        bool PageFieldsWrap { get; set; }
        bool IncludeColorsInPrintout { get; set; }
        float PrinterColumnSpacing { get; set; }
        DCConnectTypes DCConnectType { get; set; }
        int DCQueryTimeOut { get; set; }
        string SQLYearPart { get; set; }
        string SQLQuarterPart { get; set; }
        string SQLMonthPart { get; set; }
        string SQLWeekPart { get; set; }
        BorderStyleConstants BorderStyle { get; set; }
        int SelStartCol { get; set; }
        int SelStartRow { get; set; }
        int SelEndCol { get; set; }
        int SelEndRow { get; set; }
        bool AllowSplitters { get; set; }
        bool QueryByPass { get; set; }
        string DataPath { get; set; }
        string DataNotAvailableCaption { get; set; }
        Fields Fields { get; }
        Fields RowFields { get; }
        Fields ColFields { get; }
        Fields DataFields { get; }
        Fields HiddenFields { get; }
        Fields PageFields { get; }
        bool PageFieldsVisible { get; set; }
        PrtOrientation PrinterOrientation { get; set; }
        uint CubeBackColor { get; set; }
        uint FilteredFieldBackColor { get; set; }
        uint FilteredFieldForeColor { get; set; }
        StdFont FilteredFieldFont { get; }
        void let_FilteredFieldFont(StdFont font);
        uint HeaderBackColor { get; set; }
        uint HeaderForeColor { get; set; }
        StdFont HeaderFont { get; }
        void let_HeaderFont(StdFont font);
        uint FooterBackColor { get; set; }
        uint FooterForeColor { get; set; }
        StdFont FooterFont { get; }
        void let_FooterFont(StdFont font);
        int LoadProgressNotifyDelay { get; set; }
        bool PrintRowFieldNames { get; set; }
        bool PrintColFieldNames { get; set; }
        short DriverPrompt { get; set; }
        string Password { get; set; }
        MousePointerConstants MousePointer { get; set; }
        bool PrinterSizeToFit { get; set; }
        string PrinterJobName { get; set; }

        Field GetDataFieldFromColumn(int columnIndex);
        void ExportToHTML(string fileName, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns);
        void ExportToExcel(string fileName, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns);
        bool IsRowHasTotal(int rowIndex);
        bool IsColumnHasTotal(int columnIndex);
        int GetMaxRowDepth();
        int GetMaxColDepth();
        bool IsColumnHeadingExpanded(int columnIndex, int fieldPosition);
        bool IsRowHeadingExpanded(int rowIndex, int fieldPosition);
        void ExpandColumn(int columnIndex, int fieldPosition, bool expand);
        void ExpandRow(int rowIndex, int fieldPosition, bool expand);
        void EnsureVisible(int row, int column);
        string get_TextValue(int row, int column);
        int GetPreviewColumnCount();
        int GetPreviewColumnWidth(int column);
        void SetPreviewColumnWidth(int column, int width);
        void PropSheet(int options);
        void _DDRenderToCanvas(object pPrinter, object pPages);
        void _PropSheet();
        int get_RowDepth(int row);
        int get_ColDepth(int column);
        int get_NextRow(int row);
        int get_NextCol(int column);
        void AddRowEx(object record);
        HitRecord CalcHit();
        void About();
        void AddRow(object record);
        object get_RowHeading(int row, int depth);
        object get_ColHeading(int column, int depth);
        bool Load(string fileName);
        bool Save(string fileName, SaveOptions options);
        bool get_IsNull(int row, int column);
        double get_DataValue(int row, int column);
        void set_ColWidth(int column, float retval);
        float get_ColWidth(int column);
        int DataPosition(int row, int column);
        void RecalcData();
        void RefreshData();
        bool Print(bool displayPrintDialog, short fromPage, short toPage);
        void PrintPreview();
        void Refresh();
        int GetRowDepth(int row);
        int GetColDepth(int column);
        int GetNextRow(int row);
        int GetNextCol(int column);
        void PerformanceDlg();
    }

    public interface IDCubeEvents
    {
        void BeforeQuery(ref string sql);
        void InvalidFilter();
        void LoadProgress(int recordIndex, ReturnBool cancelLoad);
        void Expand(bool isExpanding, bool isRow);
        void FetchData();
        void LoadCompleted();
        void Filter();
        void Pivot();
        void QueryCompleted();
        void Error(short number, ReturnString description, int scode, string source, string helpFile, int helpContext, ReturnBool cancelDisplay);
        void FetchAttributes(Attrib cellAttrib);
        void MouseUp(short button, short shift, int x, int y);
        void MouseMove(short button, short shift, int x, int y);
        void MouseDown(short button, short shift, int x, int y);
        void DblClick();
        void Click();
        void KeyUp(ReturnInteger keyCode, short shift);
        void KeyDown(ReturnInteger keyCode, short shift);
        void KeyPress(ReturnInteger keyAscii);
        void SelChange();
    }

    // Return objects: handlers set Value, the control reads it afterwards.
    public class ReturnBool { public bool Value { get; set; } }
    public class ReturnString { public string Value { get; set; } }
    public class ReturnInteger { public int Value { get; set; } }

    public class Attrib { }
    public class HitRecord { }

    [Flags]
    public enum SaveOptions { eSaveCubeState = 1, eSaveData = 2 }

    public enum FieldOrientation { Row, Column, Page, Data, Hidden }
    public enum AlignmentConstants { Left, Right, Center }
    public enum HeadingStyles { Plain, Outline }
    public enum OutlineIconAlignment { Left, Right }
    public enum CursorStyles { Cell, Row }
    public enum GridStyles { Flat, Raised }
    public enum Justification { Left, Center, Right }
    public enum DCConnectTypes { None, Odbc, OleDb }
    public enum BorderStyleConstants { None, FixedSingle }
    public enum PrtOrientation { Portrait, Landscape }
    public enum MousePointerConstants { Default, Arrow, Hourglass }
}
