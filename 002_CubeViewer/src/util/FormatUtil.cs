using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CubeViewer.util
{
    /// <summary>
    /// Cell look, formula facts and number shaping for the exports. A valueformat is a number
    /// format such as "0", "0.00" or "#,##0.00": only its count of decimals (the digits after the
    /// point) is applied, so values stay numbers in a sheet and never gain a comma in a CSV line.
    /// An empty valueformat leaves the number as it is.
    /// </summary>
    public class FormatUtil
    {
        public static Style SetExcelStyle(Style style)
        {
            foreach (BorderType border in new[] { BorderType.TopBorder, BorderType.BottomBorder, BorderType.LeftBorder, BorderType.RightBorder })
            {
                style.Borders[border].LineStyle = CellBorderType.Thin;
                style.Borders[border].Color = System.Drawing.Color.Black;
            }
            return style;
        }

        /// <summary>
        /// Replaces each fact named by valuename with its data column S{k} (k counts the plain
        /// facts before it in fields) and each formula fact with its own formula in parentheses.
        /// Every data column used is added once to columns.
        /// </summary>
        public static string ColumnFormulaExtend(string userfact, List<FieldInfo> fields, ref List<string> columns)
        {
            List<string> used = columns;
            return Regex.Replace(userfact ?? "", @"[^\W\d]\w*", m =>
            {
                int i = fields.FindIndex(f => m.Value.Equals(f.ValueName));
                if (i < 0)
                    return m.Value;
                if (!string.IsNullOrEmpty(fields[i].UserFact))
                    return "(" + ColumnFormulaExtend(fields[i].UserFact, fields, ref used) + ")";
                string column = "S" + fields.Take(i).Count(f => string.IsNullOrEmpty(f.UserFact));
                if (!used.Contains(column))
                    used.Add(column);
                return column;
            });
        }

        /// <summary>
        /// Computes the formula (+ - * / and parentheses over numbers and the columns in values);
        /// a division by zero or a formula that cannot be read gives 0.
        /// </summary>
        public static string RetResult(string valueformat, string formula, Dictionary<string, string> values)
        {
            double result;
            try
            {
                int pos = 0;
                result = Sum(formula.Replace(" ", ""), ref pos, values);
            }
            catch (Exception)
            {
                result = 0;
            }
            return Shape(valueformat, double.IsNaN(result) || double.IsInfinity(result) ? 0 : result).ToString();
        }

        /// <summary>
        /// value plus existing (several rows can land in one cell) as a number shaped by
        /// valueformat; a value that is not a number comes back as it is.
        /// </summary>
        public static object GetValueformat(string valueformat, string value, string existing)
        {
            if (!TryNumber(value, out double number))
                return value;
            TryNumber(existing, out double sum);
            return Shape(valueformat, number + sum);
        }

        private static decimal Shape(string valueformat, double number)
        {
            decimal d = (decimal)number;
            if (string.IsNullOrEmpty(valueformat))
                return d;
            int point = valueformat.IndexOf('.');
            int decimals = point < 0 ? 0 : valueformat.Skip(point + 1).TakeWhile(c => c == '0' || c == '#').Count();
            return decimal.Parse(Math.Round(d, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals));
        }

        private static bool TryNumber(string text, out double number)
        {
            return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number);
        }

        private static double Sum(string f, ref int p, Dictionary<string, string> values)
        {
            double r = Product(f, ref p, values);
            while (p < f.Length && (f[p] == '+' || f[p] == '-'))
                r = f[p++] == '+' ? r + Product(f, ref p, values) : r - Product(f, ref p, values);
            return r;
        }

        private static double Product(string f, ref int p, Dictionary<string, string> values)
        {
            double r = Operand(f, ref p, values);
            while (p < f.Length && (f[p] == '*' || f[p] == '/'))
            {
                bool times = f[p++] == '*';
                double d = Operand(f, ref p, values);
                if (!times && d == 0)
                    throw new DivideByZeroException();
                r = times ? r * d : r / d;
            }
            return r;
        }

        private static double Operand(string f, ref int p, Dictionary<string, string> values)
        {
            if (f[p] == '-' || f[p] == '+')
                return f[p++] == '-' ? -Operand(f, ref p, values) : Operand(f, ref p, values);
            if (f[p] == '(')
            {
                p++;
                double r = Sum(f, ref p, values);
                p++;
                return r;
            }
            int start = p;
            while (p < f.Length && (char.IsLetterOrDigit(f[p]) || f[p] == '_' || f[p] == '.'))
                p++;
            string token = f.Substring(start, p - start);
            if (values != null && values.TryGetValue(token, out string v))
                token = v;
            return double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) || TryNumber(token, out n) ? n : 0;
        }
    }
}
