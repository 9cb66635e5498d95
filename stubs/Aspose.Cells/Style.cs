// Stand-in for Aspose.Cells (needs a paid licence, not used): the style members the exports set; a style is copied onto a cell by Cell.SetStyle.
using System.Drawing;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// Only None and Solid exist here; Aspose.Cells's BackgroundType also has gray and striped
    /// patterns.
    /// </summary>
    public enum BackgroundType { None, Solid }

    public enum BorderType { TopBorder, BottomBorder, LeftBorder, RightBorder }

    /// <summary>
    /// Only None and Thin exist here, so Build draws no other line. Aspose.Cells's CellBorderType
    /// also has medium, thick, dashed, dotted and double lines.
    /// </summary>
    public enum CellBorderType { None, Thin }

    public class Style
    {
        public Font Font { get; } = new Font();
        public Color ForegroundColor { get; set; }
        public BackgroundType Pattern { get; set; }
        public BorderCollection Borders { get; } = new BorderCollection();

        string builtKey;
        IXLStyle built;

        // Replaces the cell's style with this one as it is now; later changes to this object do not reach the cell.
        internal void ApplyTo(IXLCell cell)
        {
            string key = string.Join("|", Font.IsBold, Font.Color, ForegroundColor, Pattern, Borders.Key);
            if (key != builtKey) { built = Build(); builtKey = key; }
            cell.Style = built;
        }

        IXLStyle Build()
        {
            IXLStyle s = XLWorkbook.DefaultStyle;
            if (Font.IsBold) s.Font.Bold = true;
            if (!Font.Color.IsEmpty) s.Font.FontColor = ToXL(Font.Color);
            if (Pattern == BackgroundType.Solid && !ForegroundColor.IsEmpty) s.Fill.SetPatternType(XLFillPatternValues.Solid).Fill.SetBackgroundColor(ToXL(ForegroundColor));
            Border b = Borders[BorderType.TopBorder];
            if (b.LineStyle == CellBorderType.Thin) s.Border.SetTopBorder(XLBorderStyleValues.Thin).Border.SetTopBorderColor(ToXL(b.Color));
            b = Borders[BorderType.BottomBorder];
            if (b.LineStyle == CellBorderType.Thin) s.Border.SetBottomBorder(XLBorderStyleValues.Thin).Border.SetBottomBorderColor(ToXL(b.Color));
            b = Borders[BorderType.LeftBorder];
            if (b.LineStyle == CellBorderType.Thin) s.Border.SetLeftBorder(XLBorderStyleValues.Thin).Border.SetLeftBorderColor(ToXL(b.Color));
            b = Borders[BorderType.RightBorder];
            if (b.LineStyle == CellBorderType.Thin) s.Border.SetRightBorder(XLBorderStyleValues.Thin).Border.SetRightBorderColor(ToXL(b.Color));
            return s;
        }

        static XLColor ToXL(Color color) => color.IsEmpty ? XLColor.Black : XLColor.FromArgb(color.ToArgb());
    }

    public class Font
    {
        public bool IsBold { get; set; }
        public Color Color { get; set; }
    }

    public class BorderCollection
    {
        readonly Border[] borders = { new Border(), new Border(), new Border(), new Border() };

        public Border this[BorderType type] => borders[(int)type];

        internal string Key => string.Join("|", borders.Select(b => b.LineStyle + " " + b.Color));
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
        public Color Color { get; set; }
    }
}
