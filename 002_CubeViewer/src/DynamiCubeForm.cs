/*
 * Reads settings and command-line values into public static fields. When the window loads, it
 * opens the report file, unpacking it first if it is compressed, and defines the grid's fields
 * from the dimension and fact tables. It also builds the SQL strings the exports use. dc_FetchData
 * reads every data row and passes its columns in dataColumns order, the same order in which the
 * fields were added. setProess drives this window's progress bar through the last instance
 * constructed.
 */
using AxDynamiCubeLib;
using CubeViewer.util;
using DynamiCubeLib;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CubeViewer
{
    /// <summary>
    /// Main window: shows one report's pivot grid from a local report data file and opens the
    /// export dialog.
    /// </summary>
    public class DynamiCubeForm : Form
    {
        // Settings from App.config
        public static int bigDataFlagNum = int.Parse(ConfigurationManager.AppSettings["bigDataFlagNum"] ?? "1000000");
        /// <summary>
        /// Each setting is read once, when the type is first used. A missing key takes the default
        /// shown, and a value that int.Parse or bool.Parse cannot read throws at that point.
        /// </summary>
        public static int matrixFlagNum = int.Parse(ConfigurationManager.AppSettings["matrixFlagNum"] ?? "100000");
        public static int pageControlPageSize = int.Parse(ConfigurationManager.AppSettings["pageControlPageSize"] ?? "10000");
        public static int matrixModelNum = int.Parse(ConfigurationManager.AppSettings["matrixModelNum"] ?? "1");
        public static bool imageEnable = bool.Parse(ConfigurationManager.AppSettings["imageEnable"] ?? "false");
        public static string imageServerAddress = ConfigurationManager.AppSettings["imageServerAddress"] ?? "";
        public static string url = ConfigurationManager.AppSettings["url"] ?? "http://{0}/";
        public static int imageWidth = int.Parse(ConfigurationManager.AppSettings["imageWidth"] ?? "60");
        public static int imageHeight = int.Parse(ConfigurationManager.AppSettings["imageHeight"] ?? "60");

        // The report's own values, from the command line's name=value pairs
        public static string ad_cxtab_id = "";
        public static string ad_cxtab_name = "";
        public static int ad_cxtab_usr_sgrade = 0;
        public static string style_columnID = "";
        public static string matrixColumnName = "";
        public static GroupSize groupSize = new GroupSize();
        public static string filterDescriptionList = "";
        /// <summary>
        /// ad_cxtab_rowcnt and ad_cxtab_sql are not taken from arguments; LoadReport fills them.
        /// </summary>
        public static int ad_cxtab_rowcnt = 0;
        public static string ad_cxtab_sql = "";

        /// <summary>
        /// Holds the last form constructed, which setProess writes to.
        /// </summary>
        private static DynamiCubeForm current;
        private readonly string reportFile;
        private string dbFilePath;
        private string groupBySumSql;
        /// <summary>
        /// Data column names in the order the grid's fields are added: B columns for dimensions,
        /// then S columns for shown facts.
        /// </summary>
        private readonly List<string> dataColumns = new List<string>();
        /// <summary>
        /// The maximum of 5 matches the range setProess clamps to.
        /// </summary>
        private readonly ToolStripProgressBar unpackProgress = new ToolStripProgressBar { Maximum = 5 };
        public readonly AxDCube dc = new AxDCube { Dock = DockStyle.Fill };

        /// <summary>
        /// args: the report data file, then name=value pairs for the report's values.
        /// </summary>
        public DynamiCubeForm(string[] args)
        {
            current = this;
            // At least one argument is required, or indexing args throws.
            reportFile = args[0];
            foreach (string arg in args.Skip(1))
            {
                // Each argument splits at its first '=', so a value may itself contain '='. An
                // argument without '=' gets an empty value, unknown names are ignored, and a
                // repeated name keeps its last value. An empty or non-numeric ad_cxtab_usr_sgrade
                // makes int.Parse throw.
                int eq = arg.IndexOf('=');
                string name = eq < 0 ? arg : arg.Substring(0, eq), value = eq < 0 ? "" : arg.Substring(eq + 1);
                switch (name)
                {
                    case "ad_cxtab_id": ad_cxtab_id = value; break;
                    case "ad_cxtab_name": ad_cxtab_name = value; break;
                    case "ad_cxtab_usr_sgrade": ad_cxtab_usr_sgrade = int.Parse(value); break;
                    case "style_columnID": style_columnID = value; break;
                    case "matrixColumnName": matrixColumnName = value; break;
                    case "MatrixNumberCol": groupSize.MatrixNumberCol = value; break;
                    case "GroupSizeNameCol": groupSize.GroupSizeNameCol = value; break;
                    case "SizeCol": groupSize.SizeCol = value; break;
                    case "filterDescriptionList": filterDescriptionList = value; break;
                }
            }
            Text = ad_cxtab_name;
            Width = 900;
            Height = 600;
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add("导出", null, (s, e) => OpenExportForm());
            toolStrip.Items.Add(unpackProgress);
            // The grid is added before the tool strip, so the tool strip docks first at the top
            // and the grid fills the space left.
            Controls.Add(dc);
            Controls.Add(toolStrip);
            dc.FetchData += dc_FetchData;
            Load += (s, e) => LoadReport();
        }

        /// <summary>
        /// Shows the unpacking step of a compressed report file, 0 to 5.
        /// </summary>
        public static void setProess(int step)
        {
            // Does nothing until a form has been constructed.
            if (current != null)
                current.unpackProgress.Value = Math.Max(0, Math.Min(5, step));
        }

        public static void Export2XLSX(AxDCube dc, bool includeTotals, bool saveFormat, bool colFormula, bool mergeEnable, bool isExportImage, bool isExportQueryTerm)
        {
            Export.ExportToExcel2007(dc, includeTotals, saveFormat, colFormula, mergeEnable, ad_cxtab_sql, ad_cxtab_name, isExportImage, isExportQueryTerm, filterDescriptionList);
        }

        private void LoadReport()
        {
            dbFilePath = reportFile;
            string ext = Path.GetExtension(reportFile).ToLowerInvariant();
            // Each load unpacks into its own new temporary folder. The name UnCompress returns is
            // taken as relative to that folder.
            if (ext == ".7z" || ext == ".zip")
            {
                string folder = Path.Combine(Path.GetTempPath(), "CubeViewer_" + Guid.NewGuid().ToString("N"));
                dbFilePath = Path.Combine(folder, CompressUtil.UnCompress(reportFile, folder));
            }
            DBUtil db = new DBUtil();
            // Dimensions sort with V (row) first, then H (column), then the rest, each by orderno.
            // The i-th dimension in this order reads data column B{i}.
            DataTable dims = db.GetDataSet("select id, description, position_ from ad_cxtab_dimension order by case position_ when 'V' then 0 when 'H' then 1 else 2 end, orderno", dbFilePath).Tables[0];
            DataTable facts = db.GetDataSet("select id, description, userfact, sgrade from ad_cxtab_fact order by orderno", dbFilePath).Tables[0];
            List<string> bColumns = new List<string>(), sColumns = new List<string>(), sSums = new List<string>();
            for (int i = 0; i < dims.Rows.Count; i++)
            {
                DataRow d = dims.Rows[i];
                string position = d["position_"].ToString();
                dc.Fields.Add("D" + d["id"], d["description"].ToString(), position == "V" ? FieldOrientation.Row : position == "H" ? FieldOrientation.Column : FieldOrientation.Page);
                dataColumns.Add("B" + i);
                bColumns.Add("B" + i);
            }
            int k = 0;
            foreach (DataRow f in facts.Rows)
            {
                // Formula facts are skipped before k++, so k counts plain facts only.
                if (!string.IsNullOrEmpty(f["userfact"].ToString()))
                    continue;
                // A fact shows only when its sgrade is at most the user's grade. A hidden fact
                // still advances k.
                if (Convert.ToInt32(f["sgrade"]) <= ad_cxtab_usr_sgrade)
                {
                    // Exports number the shown plain facts S0, S1, ...; a hidden fact before them
                    // shifts the data column, which the alias takes back.
                    string name = "S" + sColumns.Count;
                    // Example: shown plain facts P0 and P2, with hidden P1 between them. P0 gives
                    // S0 with sum(s0) s0. P2 has k 2 but takes name S1, giving "S2 as S1" with
                    // sum(s2) s1, and dataColumns gets S2.
                    sColumns.Add(k == sColumns.Count ? name : $"S{k} as {name}");
                    sSums.Add($"sum(s{k}) {name.ToLowerInvariant()}");
                    dc.Fields.Add("F" + f["id"], f["description"].ToString(), FieldOrientation.Data);
                    dataColumns.Add("S" + k);
                }
                k++;
            }
            // In that example, columns is the B list plus S0 and "S2 as S1". groupBySumSql sums s0
            // and s2 for each distinct dimension combination. Its outer list takes each alias by
            // splitting at the last space, giving S0 and S1. SQLite names are case-insensitive, so
            // the lower-case inner names match the upper-case outer ones.
            string bList = string.Join(",", bColumns), columns = string.Join(",", bColumns.Concat(sColumns));
            // The trailing where 1=1 lets a further condition be appended with and.
            ad_cxtab_sql = $"select {columns} from ad_cxtab_data where 1=1";
            // The outer list keeps the export query's shape, so MatrixExport.AnalysisSQL reads it.
            groupBySumSql = $"select {string.Join(",", bColumns.Concat(sColumns.Select(s => s.Split(' ').Last())))} from (select {bList.ToLowerInvariant()},{string.Join(",", sSums)} from ad_cxtab_data group by {bList.ToLowerInvariant()}) where 1=1";
            // The total row count sets the export's page count in OpenExportForm.
            ad_cxtab_rowcnt = Convert.ToInt32(db.GetDataSet("select count(*) from ad_cxtab_data", dbFilePath).Tables[0].Rows[0][0]);
            dc.RefreshData();
        }

        private void dc_FetchData(object sender, EventArgs e)
        {
            DBUtil db = new DBUtil();
            // Every column is read, but only those named in dataColumns are passed on, in that
            // order.
            using (var reader = db.GetDataReader("select * from ad_cxtab_data", dbFilePath))
            {
                while (reader.Read())
                    dc.AddRow(dataColumns.Select(c => reader[c]).ToArray());
            }
            // Runs after the reader has been disposed, and closes the connection GetDataReader
            // opened.
            db.CloseConnection();
        }

        private void OpenExportForm()
        {
            // Example: 25000 rows with a page size of 10000 give 3 pages, and 0 rows give 0.
            int pages = (int)Math.Ceiling((double)ad_cxtab_rowcnt / pageControlPageSize);
            new ExportForm(dc, ad_cxtab_sql, dbFilePath, ad_cxtab_name, matrixColumnName, groupSize, pages, !string.IsNullOrEmpty(filterDescriptionList), filterDescriptionList, groupBySumSql).ShowDialog(this);
        }
    }
}
