/*
 * Exports the rows of the SQLite table ad_cxtab_data to an Excel workbook (through Aspose.Cells)
 * or to CSV text, pivoting fact values into blocks of columns keyed by the values of one or more
 * dimension columns. MatrixExportFromFile first runs AnalysisSQL to split the export query into
 * dimension (B) and fact (S) column lists. It then loads fact and dimension metadata and reads
 * every query row into an in-memory DataTable tagged with a GROUPID hash, before passing that
 * table to one of six layout writers chosen by the file type. The writers group rows by GROUPID,
 * so rows that differ only in the pivot columns fold into one output line. Column lists, pivot
 * values, progress pacing and the progress window live in instance fields shared by every step, so
 * AnalysisSQL and CompletionVirtualCol must run before any writer. MatrixExportFromCSVFile instead
 * pages the query with LIMIT/OFFSET into several flat CSV files.
 */
using Aspose.Cells;
using CubeViewer.model;
using CubeViewer.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CubeViewer.ExportFlow
{
    /// <summary>
    /// Holds per-export state in instance fields that each entry point resets or overwrites at its
    /// start, so the column lists, pivot values and progress window a writer reads belong to the
    /// export that called it.
    /// </summary>
    public class MatrixExport
    {
        /// <summary>
        /// Static, so one DBUtil serves every instance; each step that opens a reader through it
        /// calls CloseConnection once the reader is drained, and the entry points close it again in
        /// their finally blocks.
        /// </summary>
        private static readonly DBUtil dbHelp = new DBUtil();
        private int sizeIndex = 0;
        /// <summary>
        /// Sorted distinct values of the matrix column. A value's position picks its block of
        /// output columns: with values [A, C] and two facts, A's facts fill the first two pivot
        /// columns and C's the next two.
        /// </summary>
        private List<string> colDefineList = new List<string>();
        /// <summary>
        /// Rows or groups per one-step progress increment, computed as count / 90 with a floor of
        /// 1, so about 90 increments fill the bar before the final jump to 100. For example 4500
        /// rows give 50, and 60 rows give 0, which is raised to 1.
        /// </summary>
        private int exportRate = 0;

        /// <summary>
        /// Largest number of groups one CSV writer call puts in a file; above it the CSV wrappers
        /// write exactly this many groups to a first file and the rest to a second.
        /// </summary>
        private int excelMaxNum = 1000000;
        private int matrixColSum = 1;

        /// <summary>
        /// Dimension column names such as "B0", parsed by AnalysisSQL from the export query; the
        /// number after B is used as a row index into the merged V/H/P dimension table to find each
        /// header text.
        /// </summary>
        private string[] bColumnList;
        /// <summary>
        /// Fact column names. AnalysisSQL fills it from the query, then CompletionVirtualCol
        /// replaces it with "S0".."Sn-1", one per fact row, so the number after S indexes a row of
        /// dtFact for its description and valueformat.
        /// </summary>
        private string[] sColumnList;

        /// <summary>
        /// 1 when a total column is wanted after each fact's pivot block, else 0; it is added
        /// straight into the column arithmetic, for example a block width of colDefineList.Count +
        /// totalRows.
        /// </summary>
        private int totalRows = 0;
        /// <summary>
        /// Progress window shared by the entry points, which create and close it, and the writers,
        /// which advance it and change its message.
        /// </summary>
        private ProgressBarForm waitForm;

        /// <summary>
        /// 矩阵导出
        /// </summary>
        /// <param name="exportPara"></param>
        public void MatrixExportFromFile(ExportParameter exportPara)
        {
            // 出来一个进度显示窗口
            waitForm = new ProgressBarForm(1, 100, $"正在导出【{exportPara.dataCount}】行数据，请等待...");
            waitForm.TopMost = true;
            waitForm.Show();
            // Everything after Show runs inside try, so the finally block closes the connection
            // and the window however the export ends.
            try
            {

                // Based on the source row count here; the CSV writers recompute it from the group
                // count before they write.
                exportRate = exportPara.dataCount / 90 != 0 ? exportPara.dataCount / 90 : 1;

                // 计算是否包含合计行
                totalRows = exportPara.includeTotals ? 1 : 0;

                // 拆解sql数据
                AnalysisSQL(exportPara);

                // Facts whose sgrade is at most the user's grade, in orderno order. A row's
                // position in this result becomes the fact's S number below, and the writers
                // resolve S numbers back through this same DataSet, so both sides see one order.
                DataSet dtFact = dbHelp.GetDataSet($"select id,description,function_,userfact,valuename,valueformat,sgrade from ad_cxtab_fact where sgrade<={exportPara.ad_cxtab_usr_sgrade} order by orderno asc", exportPara.dbFilePath);

                List<FieldInfo> rFields = new List<FieldInfo>();
                // One FieldInfo per fact row, named by position: the third row becomes "S2". A
                // non-empty userfact marks a computed fact whose value is evaluated per row
                // instead of read from the query.
                for (int s = 0; s < dtFact.Tables[0].Rows.Count; s++)
                {
                    rFields.Add(
                      new FieldInfo
                      {
                          ColumnName = $"S{s.ToString()}",
                          UserFact = dtFact.Tables[0].Rows[s]["userfact"].ToString(),
                          ValueName = dtFact.Tables[0].Rows[s]["valuename"].ToString(),
                          ValueFormat = dtFact.Tables[0].Rows[s]["valueformat"].ToString()
                      }
                    );
                }

                #region 生成临时数据表
                // 获取临时数据表列
                colDefineList.Clear();
                // Reset together with colDefineList so that values from an earlier export on this
                // instance do not carry over.
                sizeIndex = 0;
                // Without a matrix column name the list stays empty, which leaves the pivot blocks
                // of Model 1 and Model 3 with no columns.
                if (!string.IsNullOrEmpty(exportPara.matrixColumnName))
                {
                    // Distinct values of the matrix column sorted through the inner alias; each is
                    // stored as text, matching the ToString values the writers look up with
                    // IndexOf.
                    DataSet colDefine = dbHelp.GetDataSet($"select * from (select distinct({exportPara.matrixColumnName}) as {exportPara.matrixColumnName} from ad_cxtab_data) a order by a.{exportPara.matrixColumnName}", exportPara.dbFilePath);
                    foreach (DataRow col in colDefine.Tables[0].Rows)
                    {
                        colDefineList.Add(col[0].ToString());
                        sizeIndex++;
                    }
                }

                // Column order is fixed: B columns, then one S column per fact, then GROUPID last.
                // Positional writes in the loop below, including dataRow[bColumnList.Length +
                // rFields.Count] for the hash, depend on this order.
                DataTable dataTable = new DataTable();
                foreach (string s in bColumnList)
                    dataTable.Columns.Add(s);
                // Runs after AnalysisSQL has set sColumnList and before the S columns are added,
                // so the table gets S0..Sn-1 for every fact, including computed ones the query
                // does not select.
                CompletionVirtualCol(rFields);
                foreach (string s in sColumnList)
                    dataTable.Columns.Add(s);
                dataTable.Columns.Add("GROUPID");

                waitForm.SetMessage("正在生成矩阵数据...");
                // Reader columns arrive in query order: the B columns in bColumnList order, then
                // the fact columns the query selects.
                SQLiteDataReader sQLiteDataReader = dbHelp.GetDataReader(exportPara.exportSql, exportPara.dbFilePath);
                int rows = 0;
                // 根据列名添加列
                while (sQLiteDataReader.Read())
                {
                    DataRow dataRow = dataTable.NewRow();
                    // B values are copied by position, which holds because AnalysisSQL keeps the
                    // query's B list in the same order as bColumnList.
                    for (int i = 0; i < bColumnList.Length; i++)
                        dataRow[i] = sQLiteDataReader[i].ToString();
                    // Counts computed facts met so far in this row. A computed fact has no query
                    // column, so each later plain fact reads from its own position shifted left by
                    // this count. Example with two B columns and facts S0 plain, S1 computed, S2
                    // plain: S0 reads reader column 2, S1 is evaluated, and S2 reads column 2 + 2
                    // - 1 = 3.
                    int otherIndex = 0;
                    for (int i = 0; i < rFields.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(rFields[i].UserFact))
                        {
                            otherIndex++;
                            List<string> diffentCol = new List<string>();
                            Dictionary<string, string> nowValues = new Dictionary<string, string>();
                            // ColumnFormulaExtend returns the formula to evaluate and fills
                            // diffentCol with the column names it refers to; those values are then
                            // read from the reader by name, so every referenced column must be
                            // among the query's selected columns.
                            string retFormula = FormatUtil.ColumnFormulaExtend(rFields[i].UserFact, rFields, ref diffentCol);
                            foreach (string s in diffentCol)
                                nowValues.Add(s, sQLiteDataReader[s].ToString());
                            // RetResult receives the fact's value format, the expanded formula and
                            // this row's name-to-value map.
                            dataRow[i + bColumnList.Length] = FormatUtil.RetResult(rFields[i].ValueFormat, retFormula, nowValues);
                        }
                        else
                            dataRow[i + bColumnList.Length] = sQLiteDataReader[i + bColumnList.Length - otherIndex].ToString();
                    }

                    // The hash input joins the B values, each after its length, so that different
                    // values never join into the same string.
                    string md5String = string.Empty;
                    // Model 2 leaves out the three size-grid columns and the other types leave out
                    // only the matrix column, so rows that match on every other B value get one
                    // GROUPID and the writers fold them into one output line.
                    if (exportPara.fileType == FileType.XLSX_Model2 || exportPara.fileType == FileType.CSV_Model2)
                    {
                        for (int i = 0; i < bColumnList.Length; i++)
                        {
                            if (bColumnList[i] != exportPara.groupSize.SizeCol && bColumnList[i] != exportPara.groupSize.GroupSizeNameCol && bColumnList[i] != exportPara.groupSize.MatrixNumberCol)
                                md5String += dataRow[i].ToString().Length + ":" + dataRow[i];
                        }
                    }
                    else
                    {
                        for (int i = 0; i < bColumnList.Length; i++)
                        {
                            if (bColumnList[i] != exportPara.matrixColumnName)
                                md5String += dataRow[i].ToString().Length + ":" + dataRow[i];
                        }
                    }

                    // The hash from MD5Util goes into the last column, GROUPID, which every writer
                    // uses as its GroupBy key.
                    string md5 = MD5Util.MD5Encrypt64(md5String);
                    dataRow[bColumnList.Length + rFields.Count] = md5;

                    dataTable.Rows.Add(dataRow);

                    rows++;
                }

                // The reader has been read to the end, so the connection closes before the
                // dimension queries open it again.
                dbHelp.CloseConnection();


                // Dimension rows with position V, then H, then P, each in orderno order. Merged
                // rows follow in that order and Bn resolves to the n-th row across all three, so
                // the order of these merges decides which description each B column gets.
                DataSet dtDimension = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_ = 'V' order by orderno asc", exportPara.dbFilePath);
                DataSet dtVFormula = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_= 'H' order by orderno asc", exportPara.dbFilePath);
                DataSet dtPFormula = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_= 'P' order by orderno asc", exportPara.dbFilePath);
                // H and P rows are merged only when their query returned any;
                // MissingSchemaAction.AddWithKey adds any schema the target lacks.
                if (dtVFormula != null && dtVFormula.Tables[0].Rows.Count > 0)
                    dtDimension.Merge(dtVFormula, true, MissingSchemaAction.AddWithKey);
                if (dtPFormula != null && dtPFormula.Tables[0].Rows.Count > 0)
                    dtDimension.Merge(dtPFormula, true, MissingSchemaAction.AddWithKey);

                #endregion

                // Model 1 pivots on one matrix column, Model 2 on the matrix-number, group-name
                // and size columns, and Model 3 follows Model 1 with an optional total column per
                // fact. A file type outside these six writes nothing and still reaches the success
                // flags below.
                switch (exportPara.fileType)
                {
                    case FileType.XLSX_Model1:
                        ExportExcelModelOne(exportPara, dataTable, dtDimension, dtFact);
                        break;
                    case FileType.XLSX_Model2:
                        ExportExcelModelTwoMultiLine(exportPara, dataTable, dtDimension, dtFact);
                        break;
                    case FileType.XLSX_Model3:
                        ExportExcelModelThree(exportPara, dataTable, dtDimension, dtFact);
                        break;
                    case FileType.CSV_Model1:
                        ExportCSVModelOne(exportPara, dataTable, dtDimension, dtFact);
                        break;
                    case FileType.CSV_Model2:
                        ExportCSVModelTwo(exportPara, dataTable, dtDimension, dtFact);
                        break;
                    case FileType.CSV_Model3:
                        ExportCSVModelThree(exportPara, dataTable, dtDimension, dtFact);
                        break;
                }

                // Reached only when no exception escaped, so isSuccess stays unset on failure
                // while the finally block still runs.
                waitForm.SetProgress(100);
                waitForm.TopMost = false;
                waitForm.isSuccess = true;
            }
            finally
            {
                // The connection and the progress window are released when the export fails too.
                dbHelp.CloseConnection();
                waitForm.Close();
            }
        }

        /// <summary>
        /// 从csv文件读取数据并写入csv
        /// </summary>
        /// <param name="exportPara"></param>
        public void MatrixExportFromCSVFile(ExportParameter exportPara)
        {
            // 出来一个进度显示窗口
            waitForm = new ProgressBarForm(1, 100, $"正在导出【{exportPara.dataCount}】行数据，请等待...");
            waitForm.TopMost = true;
            waitForm.Show();
            try
            {

                exportRate = exportPara.dataCount / 90 != 0 ? exportPara.dataCount / 90 : 1;

                // 计算是否包含合计行
                totalRows = exportPara.includeTotals ? 1 : 0;

                // 拆解sql数据
                AnalysisSQL(exportPara);

                // Same fact query and S numbering as the single-file path; rFields is built once
                // and reused for every page.
                DataSet dtFact = dbHelp.GetDataSet($"select id,description,function_,userfact,valuename,valueformat,sgrade from ad_cxtab_fact where sgrade<={exportPara.ad_cxtab_usr_sgrade} order by orderno asc", exportPara.dbFilePath);

                List<FieldInfo> rFields = new List<FieldInfo>();
                for (int s = 0; s < dtFact.Tables[0].Rows.Count; s++)
                {
                    rFields.Add(
                      new FieldInfo
                      {
                          ColumnName = $"S{s.ToString()}",
                          UserFact = dtFact.Tables[0].Rows[s]["userfact"].ToString(),
                          ValueName = dtFact.Tables[0].Rows[s]["valuename"].ToString(),
                          ValueFormat = dtFact.Tables[0].Rows[s]["valueformat"].ToString()
                      }
                    );
                }

                #region 生成临时数据表


                // 获取临时数据表列
                colDefineList.Clear();
                // No matrix values are read on this path, so colDefineList stays empty and each
                // page is written as flat rows without pivot blocks or GROUPID.
                sizeIndex = 0;

                // Same V, H, P merge as the single-file path, loaded once and shared by every
                // page's header.
                DataSet dtDimension = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_ = 'V' order by orderno asc", exportPara.dbFilePath);
                DataSet dtVFormula = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_= 'H' order by orderno asc", exportPara.dbFilePath);
                DataSet dtPFormula = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_= 'P' order by orderno asc", exportPara.dbFilePath);
                if (dtVFormula != null && dtVFormula.Tables[0].Rows.Count > 0)
                    dtDimension.Merge(dtVFormula, true, MissingSchemaAction.AddWithKey);
                if (dtPFormula != null && dtPFormula.Tables[0].Rows.Count > 0)
                    dtDimension.Merge(dtPFormula, true, MissingSchemaAction.AddWithKey);

                #endregion

                // Rows per output file.
                int maxRows = exportPara.exportNumForCSV;
                // 计算总共需要拆分的文件数
                int num = Math.Max(1, (int)Math.Ceiling(exportPara.dataCount / (double)maxRows));
                // 写入到进度条的显示上，比如PageSize为1，size为5，那么需要写入5次，那么每次进度条需要加18，总共90可以分成5段
                int step = 90 / num;
                // Integer division can leave part of the 90 unused, e.g. 7 files give 12 each for
                // 84 in all; the SetProgress(100) after the loop covers the gap.
                for (int i = 0; i < num; i++)
                {
                    // The message shows the total rows, the file count and the 1-based file
                    // number. Each page then appends LIMIT/OFFSET to the export query, e.g. 10000
                    // per file and i = 2 give LIMIT 10000 OFFSET 20000.
                    waitForm.SetMessage($"共【{exportPara.dataCount}】行数据，分成{num.ToString()}个文件导出，正在执行第{(i + 1).ToString()}个....");
                    // 每次执行都生成一个SQLstring
                    string execSQL = $"{exportPara.exportSql} LIMIT {maxRows.ToString()} OFFSET {(maxRows * i)}";

                    // Every ".csv" is removed from the name before a 1-based suffix is added:
                    // "out.csv" becomes "out-1.csv", "out-2.csv" and so on.
                    string csvFileName = exportPara.excelFileName.Replace(".csv", "") + $"-{(i + 1).ToString()}.csv";

                    // The same list goes in both as the row fields and as the list that
                    // ColumnFormulaExtend resolves formula references against.
                    MatrixExportForCSV(rFields, rFields, exportPara, dtDimension, dtFact, execSQL, csvFileName);

                    // 进度递增
                    waitForm.SetProgress(waitForm.GetProgress() + step);
                }

                waitForm.SetProgress(100);
                waitForm.TopMost = false;
                waitForm.isSuccess = true;
            }
            finally
            {
                // The connection and the progress window are released when the export fails too.
                dbHelp.CloseConnection();
                waitForm.Close();
            }
        }

        /// <summary>
        /// 从csv文件中读取数据并写入新的csv文件
        /// </summary>
        private void MatrixExportForCSV(List<FieldInfo> rFields, List<FieldInfo> rFieldsForSort, ExportParameter exportPara, DataSet dtDimension, DataSet dtFact, string exportSql, string fileName)
        {
            #region 生成临时数据表


            // The table holds B then S columns only; rows are written one per query row, so no
            // GROUPID column is needed.
            DataTable dataTable = new DataTable();
            foreach (string s in bColumnList)
                dataTable.Columns.Add(s);
            // Rebuilt on every page from the same rFields, giving the same S0..Sn-1 each time.
            CompletionVirtualCol(rFields);
            foreach (string s in sColumnList)
                dataTable.Columns.Add(s);

            // The page query comes from the caller and is read with the same positional and
            // computed-fact rules as the single-file loop, including the otherIndex shift.
            SQLiteDataReader sQLiteDataReader = dbHelp.GetDataReader(exportSql, exportPara.dbFilePath);
            int rows = 0;
            // 根据列名添加列
            while (sQLiteDataReader.Read())
            {
                DataRow dataRow = dataTable.NewRow();
                for (int i = 0; i < bColumnList.Length; i++)
                    dataRow[i] = sQLiteDataReader[i].ToString();
                int otherIndex = 0;
                for (int i = 0; i < rFields.Count; i++)
                {
                    if (!string.IsNullOrEmpty(rFields[i].UserFact))
                    {
                        otherIndex++;
                        List<string> diffentCol = new List<string>();
                        Dictionary<string, string> nowValues = new Dictionary<string, string>();
                        string retFormula = FormatUtil.ColumnFormulaExtend(rFields[i].UserFact, rFieldsForSort, ref diffentCol);
                        foreach (string s in diffentCol)
                            nowValues.Add(s, sQLiteDataReader[s].ToString());
                        dataRow[i + bColumnList.Length] = FormatUtil.RetResult(rFields[i].ValueFormat, retFormula, nowValues);
                    }
                    else
                        dataRow[i + bColumnList.Length] = sQLiteDataReader[i + bColumnList.Length - otherIndex].ToString();
                }
                dataTable.Rows.Add(dataRow);

                rows++;
            }

            // The reader is read to the end, and the connection closes before the file is written.
            dbHelp.CloseConnection();

            #endregion

            // 开始写入
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            // FileMode.Create replaces any existing file of that name; text is written as UTF-8.
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);

            // 添加前置条件行
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                // filterDescriptionList must hold a JSON array whose items map to ErpFilter,
                // because the JArray cast throws for any other JSON shape. Each filter becomes one
                // name,value line above the header.
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                List<ErpFilter> erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    // Commas in the value become "+" so the line stays exactly two CSV fields.
                    streamWriter.WriteLine(s.name + "," + s.value.Replace(",", "+"));
                }
            }

            // Header texts are joined with a leading comma that Substring(1) removes. Bn looks up
            // row n of dtDimension and Sn row n of dtFact, e.g. "B2" takes the third merged
            // dimension row.
            string colJoinStr = string.Empty;
            foreach (string s in bColumnList)
                colJoinStr += "," + dtDimension.Tables[0].Rows[int.Parse(s.Replace("B", ""))]["description"].ToString();
            foreach (string s in sColumnList)
                colJoinStr += "," + dtFact.Tables[0].Rows[int.Parse(s.Replace("S", ""))]["description"].ToString();
            streamWriter.WriteLine(colJoinStr.Substring(1));

            foreach (DataRow dr in dataTable.Rows)
            {
                // One field per B column and then per S column, in the same order as the header.
                string[] tempStrings = new string[bColumnList.Length + sColumnList.Length];
                for (int i = 0; i < bColumnList.Length; i++)
                    tempStrings[i] = dr[bColumnList[i]].ToString();
                for (int i = 0; i < sColumnList.Length; i++)
                {
                    string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                    // Each fact value passes through GetValueformat with that fact's valueformat
                    // and "0" as the third argument.
                    tempStrings[bColumnList.Length + i] = FormatUtil.GetValueformat(valueformat, dr[sColumnList[i]].ToString(), "0").ToString();
                }

                streamWriter.WriteLine(string.Join(",", tempStrings));
            }

            // The writer is closed first so its buffered text reaches the stream before the stream
            // closes.
            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// 模型一导出
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportExcelModelOne(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            #region 写入Excel文件
            // Builds the whole sheet in memory (filter rows, a two-row header, then one row per
            // GROUPID group) and saves it to excelFileName at the end.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets[0];
            worksheet.Name = exportPara.tableName;

            // 设定第一行表头为指定样式
            Style titleStyle = workbook.Styles[workbook.Styles.Add()];
            // One bold style shared by every header cell and filter-name cell.
            titleStyle = FormatUtil.SetExcelStyle(titleStyle);
            titleStyle.Font.IsBold = true;

            // 设置前置条件
            int colIndex = 0;
            // Stays empty without query terms, so erpFilterList.Count() is also the header's top
            // row: 0 with no filters, 3 with three.
            List<ErpFilter> erpFilterList = new List<ErpFilter>();
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    worksheet.Cells[colIndex, 0].PutValue(s.name);
                    worksheet.Cells[colIndex, 0].SetStyle(titleStyle);
                    worksheet.Cells[colIndex, 1].PutValue(s.value.Replace(",", "+"));
                    colIndex++;
                }
            }

            // 写入固定列行数据
            int matrixIndex = 0;
            // Layout example with B0, B1 and matrix column B2, two facts and matrix values [A, C]:
            // B0 and B1 head columns 0 and 1, A spans columns 2-3 and C columns 4-5 on the first
            // header row, and the second row repeats the two fact descriptions under each value.
            for (int i = 0; i < bColumnList.Length; i++)
            {
                // The matrix column gets no header of its own; matrixIndex counts such columns so
                // the pivot blocks start at bColumnList.Length - matrixIndex.
                if (bColumnList[i].Equals(exportPara.matrixColumnName))
                {
                    matrixIndex++;
                    continue;
                }

                int colIdx = int.Parse(bColumnList[i].Replace("B", ""));
                string value = dtDimension.Tables[0].Rows[colIdx]["description"].ToString();

                worksheet.Cells[erpFilterList.Count(), i].PutValue(value);
                worksheet.Cells[erpFilterList.Count(), i].SetStyle(titleStyle);

                // Merged two rows tall so each fixed header spans both the matrix-value row and
                // the fact row.
                worksheet.Cells.Merge(erpFilterList.Count(), i, 2, 1);
            }

            // 写入变更列行数据
            for (int i = 0; i < colDefineList.Count; i++)
            {
                for (int j = 0; j < sColumnList.Length; j++)
                {
                    int sColIdx = int.Parse(sColumnList[j].Replace("S", ""));
                    string value = dtFact.Tables[0].Rows[sColIdx]["description"].ToString();

                    // The column is i * sColumnList.Length + bColumnList.Length - matrixIndex + j;
                    // in the example above, value C (i = 1) and fact j = 1 land at 2 + 3 - 1 + 1 =
                    // 5.
                    worksheet.Cells[1 + erpFilterList.Count(), (i * sColumnList.Length + bColumnList.Length - matrixIndex + j)].PutValue(value);
                    worksheet.Cells[1 + erpFilterList.Count(), (i * sColumnList.Length + bColumnList.Length - matrixIndex + j)].SetStyle(titleStyle);
                }
            }

            // 写入表头总计行数据
            colIndex++;
            for (int i = 0; i < colDefineList.Count; i++)
            {
                worksheet.Cells[erpFilterList.Count(), (bColumnList.Length - matrixIndex + i * sColumnList.Length)].PutValue(colDefineList[i]);
                worksheet.Cells[erpFilterList.Count(), (bColumnList.Length - matrixIndex + i * sColumnList.Length)].SetStyle(titleStyle);

                // Each matrix-value cell is merged across the sColumnList.Length fact columns
                // beneath it.
                worksheet.Cells.Merge(erpFilterList.Count(), (bColumnList.Length - matrixIndex + i * sColumnList.Length), 1, sColumnList.Length);
            }
            colIndex++;

            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                  .GroupBy(dr => dr["GROUPID"].ToString());

            // Enumerable.GroupBy yields groups in the order their first row appears, so sheet rows
            // follow the query order of each group's first row, and all rows of a group share one
            // sheet row.
            foreach (IGrouping<string, DataRow> gbD in dtGroupby)
            {
                foreach (DataRow eachDataRow in gbD)
                {
                    for (int i = 0; i < bColumnList.Length; i++)
                    {
                        // Fixed values are written at their own B index and every row of a group
                        // writes the same cells; the matrix column is skipped.
                        if (bColumnList[i] != exportPara.matrixColumnName)
                            worksheet.Cells[colIndex, i].PutValue(eachDataRow[bColumnList[i]].ToString());
                    }

                    // The row's matrix value picks its pivot block: with two facts and two fixed
                    // columns, value index 1 gives indexCol = 1 * 2 + 2 = 4.
                    int colNum = colDefineList.IndexOf(eachDataRow[exportPara.matrixColumnName].ToString());
                    int indexCol = (colNum * sColumnList.Length + bColumnList.Length - matrixIndex);
                    for (int i = 0; i < sColumnList.Length; i++)
                    {
                        string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                        // The cell's current content, or "0" when it is null or empty, is passed
                        // to GetValueformat as the third argument, so a second row of the same
                        // group that reaches this cell hands the earlier value to that helper
                        // instead of it being dropped here.
                        var value = worksheet.Cells[colIndex, indexCol + i].Value;
                        string cellValue = "0";
                        if (value != null)
                        {
                            if (!string.IsNullOrEmpty(value.ToString()))
                                cellValue = value.ToString();
                        }

                        worksheet.Cells[colIndex, indexCol + i].PutValue(FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), cellValue));
                    }
                }

                // One sheet row per group, advanced after all of the group's rows are placed.
                colIndex++;
                // Progress grows by 1 each time colIndex reaches a multiple of exportRate and
                // stops growing once the bar reads 100.
                if (waitForm.GetProgress() < 100)
                {
                    // 每隔一定量的数据去更新一次进度条
                    if (colIndex % exportRate == 0)
                        waitForm.SetProgress(waitForm.GetProgress() + 1);
                }
            }

            // 设置列宽为自适应
            if (exportPara.autoColumnWidth)
            {
                waitForm.SetMessage("正在设置所有列为自适应列宽...");
                // AutoFitColumns sizes each column to its content; the loop then widens every
                // fixed and pivot column by 20 pixels, e.g. 2 + 2 * 2 = 6 columns in the example.
                worksheet.AutoFitColumns();

                for (int i = 0; i < (bColumnList.Length - matrixIndex + (colDefineList.Count * sColumnList.Length)); i++)
                {
                    worksheet.Cells.SetColumnWidthPixel(i, (worksheet.Cells.GetColumnWidthPixel(i) + 20));
                }
            }

            // 冻结窗口
            worksheet.FreezePanes(2 + erpFilterList.Count(), 0, 2 + erpFilterList.Count(), 0);

            // 写入保存
            waitForm.SetMessage("正在保存文件...");
            // Any existing file is deleted, an empty file is created and closed, and then Save
            // writes the workbook to that path.
            if (File.Exists(exportPara.excelFileName))
                File.Delete(exportPara.excelFileName);

            FileStream stream = File.Create(exportPara.excelFileName);
            stream.Close();

            workbook.Save(exportPara.excelFileName);
            #endregion

            waitForm.SetProgress(100);
            waitForm.TopMost = false;
            waitForm.isSuccess = true;
            waitForm.Close();
        }

        /// <summary>
        /// 模型二导出，sink数据做分离
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportExcelModelTwoMultiLine(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            #region 写入Excel文件

            // 获取分离列
            List<GroupSize> matrixList = GetMatrixs(exportPara.groupSize.MatrixNumberCol, exportPara.groupSize.MatrixNumberCol, exportPara.dbFilePath);
            // Distinct matrix numbers and distinct group names, each sorted by itself, plus
            // distinct (size, group name, matrix number) triples sorted by size. A value's
            // position in the first two lists gives its column offset and its header row.
            List<GroupSize> groupList = GetGroups(exportPara.groupSize.GroupSizeNameCol, exportPara.groupSize.GroupSizeNameCol, exportPara.dbFilePath);
            List<GroupSize> sizeList = GetSizes($"{exportPara.groupSize.SizeCol},{exportPara.groupSize.GroupSizeNameCol},{exportPara.groupSize.MatrixNumberCol}", $"{exportPara.groupSize.SizeCol}", exportPara.dbFilePath);

            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets[0];
            worksheet.Name = exportPara.tableName;

            // 存储合计量
            string[,] totalStringArr = new string[sColumnList.Length, 3];

            // 设定第一行表头为指定样式
            Style titleStyle = workbook.Styles[workbook.Styles.Add()];
            titleStyle = FormatUtil.SetExcelStyle(titleStyle);
            titleStyle.Font.IsBold = true;

            // 设置前置条件
            int colIndex = 0;
            List<ErpFilter> erpFilterList = new List<ErpFilter>();
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    worksheet.Cells[colIndex, 0].PutValue(s.name);
                    worksheet.Cells[colIndex, 0].SetStyle(titleStyle);
                    worksheet.Cells[colIndex, 1].PutValue(s.value.Replace(",", "+"));
                    colIndex++;
                }
            }

            // 写入固定列行数据
            int matrixIndex = 0;
            // The three size-grid columns get no header; matrixIndex counts them, so when all
            // three are B columns the data area starts three columns left of bColumnList.Length.
            for (int i = 0; i < bColumnList.Length; i++)
            {
                if (bColumnList[i].Equals(exportPara.groupSize.SizeCol) || bColumnList[i].Equals(exportPara.groupSize.GroupSizeNameCol) || bColumnList[i].Equals(exportPara.groupSize.MatrixNumberCol))
                {
                    matrixIndex++;
                    continue;
                }

                string value = dtDimension.Tables[0].Rows[int.Parse(bColumnList[i].Replace("B", ""))]["description"].ToString();
                worksheet.Cells[erpFilterList.Count(), i].PutValue(dtDimension.Tables[0].Rows[int.Parse(bColumnList[i].Replace("B", ""))]["description"].ToString());
                worksheet.Cells[erpFilterList.Count(), i].SetStyle(titleStyle);
                // Merged from the row under the description down through groupList.Count rows,
                // covering the size-grid header rows.
                worksheet.Cells.Merge(1 + erpFilterList.Count(), i, groupList.Count, 1);
            }

            // 写入变更列行数据
            for (int i = 0; i < sColumnList.Length; i++)
            {
                // totalIdx is the fact's index when totals are on, which shifts each fact block
                // one column right per earlier block's total. Example with two fixed columns,
                // three matrix numbers, two facts and totals: S0 heads columns 2-5 and S1 columns
                // 6-9. Row i of totalStringArr holds the column name, the valueformat and a
                // running sum that starts at "0".
                int totalIdx = 0;
                if (totalRows > 0)
                {
                    totalStringArr[i, 0] = sColumnList[i];
                    totalStringArr[i, 1] = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                    totalStringArr[i, 2] = "0";
                    totalIdx = i;
                }

                worksheet.Cells[erpFilterList.Count(), (bColumnList.Length - matrixIndex + i * matrixList.Count + totalIdx)].PutValue(dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["description"].ToString());
                worksheet.Cells[erpFilterList.Count(), (bColumnList.Length - matrixIndex + i * matrixList.Count + totalIdx)].SetStyle(titleStyle);
                worksheet.Cells.Merge(erpFilterList.Count(), (bColumnList.Length - matrixIndex + i * matrixList.Count + totalIdx), 1, matrixList.Count + totalRows);
            }

            // 写入表头总计行数据
            for (int i = 0; i < sColumnList.Length; i++)
            {
                // num plays the same role as totalIdx above, for the size cells and the total
                // label.
                int num = 0;
                if (totalRows > 0)
                    num = i;
                foreach (GroupSize size in sizeList)
                {
                    // Each size triple fills one cell of the group-by-matrix grid: the row is the
                    // group index under the header, and the column is the fact block start plus
                    // the matrix index. Example for group 1, matrix 2, fact 0 in the layout above:
                    // row 2 below the filters, column 0 + 2 + 2 + 0 = 4.
                    GroupSize thisMatrix = matrixList.FirstOrDefault(a => a.MatrixNumberValue.Equals(size.MatrixNumberValue));
                    int thisMatrixIdx = matrixList.IndexOf(thisMatrix);

                    GroupSize thisGroup = groupList.FirstOrDefault(a => a.GroupSizeNameValue.Equals(size.GroupSizeNameValue));
                    int thisGroupIdx = groupList.IndexOf(thisGroup);

                    worksheet.Cells[thisGroupIdx + 1 + erpFilterList.Count(), i * matrixList.Count + bColumnList.Length - matrixIndex + thisMatrixIdx + num].PutValue(size.SizeValue);
                    worksheet.Cells[thisGroupIdx + 1 + erpFilterList.Count(), i * matrixList.Count + bColumnList.Length - matrixIndex + thisMatrixIdx + num].SetStyle(titleStyle);
                }

                if (totalRows > 0)
                {
                    // The total label sits on the last size-grid row, in the column after the
                    // fact's matrix columns: 1 * 3 + 2 + 0 = 5 for S0 and 2 * 3 + 2 + 1 = 9 for S1
                    // in the example.
                    worksheet.Cells[groupList.Count + erpFilterList.Count(), ((i + 1) * matrixList.Count + bColumnList.Length - matrixIndex + num)].PutValue("合计");
                    worksheet.Cells[groupList.Count + erpFilterList.Count(), ((i + 1) * matrixList.Count + bColumnList.Length - matrixIndex + num)].SetStyle(titleStyle);
                }
            }

            // Data starts below the fact header row and the groupList.Count size rows.
            colIndex = groupList.Count + 1 + erpFilterList.Count();
            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                  .GroupBy(dr => dr["GROUPID"].ToString());
            foreach (IGrouping<string, DataRow> gbD in dtGroupby)
            {
                // 重置统计信息
                if (totalRows > 0)
                {
                    // Sums restart at "0" for each group, so each total covers one output row.
                    for (int i = 0; i < totalStringArr.GetLength(0); i++)
                        totalStringArr[i, 2] = "0";
                }

                foreach (DataRow eachDataRow in gbD)
                {
                    for (int i = 0; i < bColumnList.Length; i++)
                    {
                        if (bColumnList[i] != exportPara.groupSize.SizeCol && bColumnList[i] != exportPara.groupSize.GroupSizeNameCol && bColumnList[i] != exportPara.groupSize.MatrixNumberCol)
                        {
                            worksheet.Cells[colIndex, i].PutValue(eachDataRow[bColumnList[i]].ToString());
                        }
                    }

                    // The row's matrix number chooses the column inside each fact block; its
                    // group-name and size values do not enter the cell position.
                    GroupSize thisMatrix = matrixList.FirstOrDefault(a => a.MatrixNumberValue.Equals(eachDataRow[exportPara.groupSize.MatrixNumberCol].ToString()));
                    int thisMatrixIdx = matrixList.IndexOf(thisMatrix);

                    int indexNum = 0;
                    // 固定量是一致的，需要找到不一致的数据进行拼接
                    for (int i = 0; i < sColumnList.Length; i++)
                    {
                        string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();

                        if (totalRows > 0)
                        {
                            // Values that do not parse as double are left out of the sum; parsed
                            // values are added to the running total, which is kept as text.
                            if (double.TryParse(eachDataRow[sColumnList[i]].ToString(), out double dValue))
                                totalStringArr[i, 2] = ((dValue + Convert.ToDouble(totalStringArr[i, 2])).ToString());
                            // With totals on, indexNum = i adds one column per preceding fact
                            // block for that block's total; with totals off it stays 0.
                            indexNum = i;
                        }

                        int j = matrixList.Count * i;
                        // The column is block start + fixed column count + matrix index + total
                        // shift; the cell's current content, or "0", goes on to GetValueformat as
                        // in Model 1.
                        var value = worksheet.Cells[colIndex, j + bColumnList.Length - matrixIndex + thisMatrixIdx + indexNum].Value;
                        string cellValue = "0";
                        if (value != null)
                        {
                            if (!string.IsNullOrEmpty(value.ToString()))
                                cellValue = value.ToString();
                        }

                        worksheet.Cells[colIndex, j + bColumnList.Length - matrixIndex + thisMatrixIdx + indexNum].PutValue(FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), cellValue));
                    }

                    // Checked once per source row but keyed on colIndex, so every row of a group
                    // whose sheet row is a multiple of exportRate adds a step.
                    if (waitForm.GetProgress() < 100)
                    {
                        // 每隔一定量的数据去更新一次进度条
                        if (colIndex % exportRate == 0)
                            waitForm.SetProgress(waitForm.GetProgress() + 1);
                    }
                }

                if (totalRows > 0)
                {
                    // Each fact's sum goes to the column after its matrix columns, (i + 1) *
                    // matrixList.Count + fixed + i, formatted with the fact's valueformat.
                    for (int i = 0; i < sColumnList.Length; i++)
                        worksheet.Cells[colIndex, ((i + 1) * matrixList.Count + bColumnList.Length - matrixIndex + i)].PutValue(FormatUtil.GetValueformat(totalStringArr[i, 1], totalStringArr[i, 2], "0"));

                }

                colIndex++;
            }

            // 设置列宽为自适应
            if (exportPara.autoColumnWidth)
            {
                waitForm.SetMessage("正在设置所有列为自适应列宽...");
                worksheet.AutoFitColumns();

                for (int i = 0; i < (bColumnList.Length - matrixIndex + (matrixList.Count * sColumnList.Length)); i++)
                {
                    worksheet.Cells.SetColumnWidthPixel(i, (worksheet.Cells.GetColumnWidthPixel(i) + 20));
                }
            }

            // 冻结窗口
            worksheet.FreezePanes(groupList.Count() + 1 + erpFilterList.Count(), 0, groupList.Count() + 1 + erpFilterList.Count(), 0);

            // 写入保存
            waitForm.SetMessage("正在保存文件...");
            // Same delete, create and save sequence as Model 1.
            if (File.Exists(exportPara.excelFileName))
                File.Delete(exportPara.excelFileName);

            FileStream stream = File.Create(exportPara.excelFileName);
            stream.Close();

            workbook.Save(exportPara.excelFileName);
            #endregion

            waitForm.SetProgress(100);
            waitForm.TopMost = false;
            waitForm.isSuccess = true;
            waitForm.Close();
        }

        /// <summary>
        /// 模型三导出
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportExcelModelThree(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            #region 写入Excel文件
            // Two-row header like Model 1, but fact descriptions go on the first row, and the
            // matrix values plus an optional total label go on the second.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets[0];
            worksheet.Name = exportPara.tableName;

            // 设定第一行表头为指定样式
            Style titleStyle = workbook.Styles[workbook.Styles.Add()];
            titleStyle = FormatUtil.SetExcelStyle(titleStyle);
            titleStyle.Font.IsBold = true;

            // 设置前置条件
            int colIndex = 0;
            List<ErpFilter> erpFilterList = new List<ErpFilter>();
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    worksheet.Cells[colIndex, 0].PutValue(s.name);
                    worksheet.Cells[colIndex, 0].SetStyle(titleStyle);
                    worksheet.Cells[colIndex, 1].PutValue(s.value.Replace(",", "+"));
                    colIndex++;
                }
            }

            // 存储合计量
            string[,] totalStringArr = new string[sColumnList.Length, 3];

            // 写入变更列行数据
            for (int i = 0; i < sColumnList.Length; i++)
            {
                // Offsets subtract 1 for one omitted matrix column. Example with B0, B1 and matrix
                // column B2, matrix values [A, C], totals on and two facts: S0 heads columns 2-4
                // and S1 columns 5-7, each merged across colDefineList.Count + totalRows columns.
                worksheet.Cells[erpFilterList.Count(), bColumnList.Length - 1 + i * (colDefineList.Count + totalRows)].PutValue(dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["description"].ToString());
                worksheet.Cells[erpFilterList.Count(), bColumnList.Length - 1 + i * (colDefineList.Count + totalRows)].SetStyle(titleStyle);
                worksheet.Cells.Merge(erpFilterList.Count(), bColumnList.Length - 1 + i * (colDefineList.Count + totalRows), 1, (colDefineList.Count + totalRows));

                if (totalRows > 0)
                {
                    // Row i holds the column name, the valueformat and the running-sum text for
                    // fact i.
                    totalStringArr[i, 0] = sColumnList[i];
                    totalStringArr[i, 1] = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                    totalStringArr[i, 2] = "0";
                }
            }

            // Moves colIndex from the filter count to the second header row; the increment after
            // the header loops moves it on to the first data row.
            colIndex++;

            // 写入固定列行数据
            for (int i = 0; i < bColumnList.Length; i++)
            {
                // Fixed descriptions skip the matrix column and are merged two rows tall over both
                // header rows.
                if (bColumnList[i] != exportPara.matrixColumnName)
                {
                    worksheet.Cells[erpFilterList.Count(), i].PutValue(dtDimension.Tables[0].Rows[int.Parse(bColumnList[i].Replace("B", ""))]["description"].ToString());
                    worksheet.Cells[erpFilterList.Count(), i].SetStyle(titleStyle);
                    worksheet.Cells.Merge(erpFilterList.Count(), i, 2, 1);
                }
            }

            // 写入表头总计行数据
            for (int i = 0; i < sColumnList.Length; i++)
            {
                for (int j = 0; j < colDefineList.Count; j++)
                {
                    // Matrix values repeat under each fact: in the example, A and C land in
                    // columns 2 and 3 for S0 and in columns 5 and 6 for S1.
                    worksheet.Cells[1 + erpFilterList.Count(), (i * (colDefineList.Count + totalRows) + bColumnList.Length + j - 1)].PutValue(colDefineList[j]);
                    worksheet.Cells[1 + erpFilterList.Count(), (i * (colDefineList.Count + totalRows) + bColumnList.Length + j - 1)].SetStyle(titleStyle);
                }

                if (totalRows > 0)
                {
                    // The total label is at (i + 1) * (colDefineList.Count + totalRows) +
                    // bColumnList.Length - 2, which is column 4 for S0 and column 7 for S1.
                    worksheet.Cells[1 + erpFilterList.Count(), ((i + 1) * (colDefineList.Count + totalRows) + bColumnList.Length - 2)].PutValue("合计");
                    worksheet.Cells[1 + erpFilterList.Count(), ((i + 1) * (colDefineList.Count + totalRows) + bColumnList.Length - 2)].SetStyle(titleStyle);
                }
            }

            colIndex++;

            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                  .GroupBy(dr => dr["GROUPID"].ToString());
            foreach (IGrouping<string, DataRow> gbD in dtGroupby)
            {
                // 重置统计信息
                if (totalRows > 0)
                {
                    for (int i = 0; i < totalStringArr.GetLength(0); i++)
                        totalStringArr[i, 2] = "0";
                }

                foreach (DataRow eachDataRow in gbD)
                {
                    for (int i = 0; i < bColumnList.Length; i++)
                    {
                        if (bColumnList[i] != exportPara.matrixColumnName)
                        {
                            worksheet.Cells[colIndex, i].PutValue(eachDataRow[bColumnList[i]].ToString());
                        }
                    }

                    // The index of the row's matrix value in colDefineList picks the column within
                    // each fact block.
                    int thisValue = colDefineList.IndexOf(eachDataRow[exportPara.matrixColumnName].ToString());
                    int indexNum = 0;
                    // 固定量是一致的，需要找到不一致的数据进行拼接
                    for (int i = 0; i < sColumnList.Length; i++)
                    {
                        string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();

                        if (totalRows > 0)
                        {
                            if (double.TryParse(eachDataRow[sColumnList[i]].ToString(), out double dValue))
                                totalStringArr[i, 2] = ((dValue + Convert.ToDouble(totalStringArr[i, 2])).ToString());
                            // indexNum = i shifts block i right past the i total columns before it
                            // when totals are on.
                            indexNum = i;
                        }

                        // For S1 and value C in the example: 2 * 1 + 3 - 1 + 1 + 1 = 6, matching
                        // the header.
                        var value = worksheet.Cells[colIndex, colDefineList.Count * i + bColumnList.Length - 1 + thisValue + indexNum].Value;
                        string cellValue = "0";
                        if (value != null)
                        {
                            if (!string.IsNullOrEmpty(value.ToString()))
                                cellValue = value.ToString();
                        }

                        worksheet.Cells[colIndex, colDefineList.Count * i + bColumnList.Length - 1 + thisValue + indexNum].PutValue(FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), cellValue));
                    }

                    if (waitForm.GetProgress() < 100)
                    {
                        // 每隔一定量的数据去更新一次进度条
                        if (colIndex % exportRate == 0)
                            waitForm.SetProgress(waitForm.GetProgress() + 1);
                    }
                }

                if (totalRows > 0)
                {
                    // Sums are written to the total columns found above, 4 and 7 in the example.
                    for (int i = 0; i < sColumnList.Length; i++)
                        worksheet.Cells[colIndex, ((i + 1) * (colDefineList.Count + totalRows) + bColumnList.Length - 2)].PutValue(FormatUtil.GetValueformat(totalStringArr[i, 1], totalStringArr[i, 2], "0"));
                }

                colIndex++;
            }

            // 设置列宽为自适应
            if (exportPara.autoColumnWidth)
            {
                waitForm.SetMessage("正在设置所有列为自适应列宽...");
                worksheet.AutoFitColumns();

                // Widens every fixed column and every block column, totals included, by 20 pixels.
                for (int i = 0; i < (bColumnList.Length - 1 + ((colDefineList.Count + totalRows) * sColumnList.Length)); i++)
                {
                    worksheet.Cells.SetColumnWidthPixel(i, (worksheet.Cells.GetColumnWidthPixel(i) + 20));
                }
            }

            // 冻结窗口
            worksheet.FreezePanes(2 + erpFilterList.Count(), 0, 2 + erpFilterList.Count(), 0);

            // 写入保存
            waitForm.SetMessage("正在保存文件...");
            if (File.Exists(exportPara.excelFileName))
                File.Delete(exportPara.excelFileName);

            FileStream stream = File.Create(exportPara.excelFileName);
            stream.Close();

            workbook.Save(exportPara.excelFileName);
            #endregion

            waitForm.SetProgress(100);
            waitForm.TopMost = false;
            waitForm.isSuccess = true;
            waitForm.Close();
        }

        /// <summary>
        /// csv写入模型一(文件需要分行)
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportCSVModelOne(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                  .GroupBy(dr => dr["GROUPID"].ToString());

            // dtGroupby is a deferred LINQ query, so each Count() and each Skip/Take below
            // regroups dt. Progress in the CSV writers steps per group, hence the rate is
            // recomputed from the group count.
            exportRate = dtGroupby.Count() / 90 != 0 ? dtGroupby.Count() / 90 : 1;

            // With more than excelMaxNum groups, exactly excelMaxNum go to "name-1.csv" and every
            // remaining group to "name-2.csv", however many; exportPara.excelFileName is left
            // pointing at the second file.
            if (dtGroupby.Count() > excelMaxNum)
            {
                string csvFileName = exportPara.excelFileName;
                exportPara.excelFileName = csvFileName.Replace(".csv", "") + "-1.csv";
                CreateCSVModelOne(exportPara, dtGroupby, dtDimension, dtFact, 0, excelMaxNum);

                exportPara.excelFileName = csvFileName.Replace(".csv", "") + "-2.csv";
                CreateCSVModelOne(exportPara, dtGroupby, dtDimension, dtFact, excelMaxNum, dtGroupby.Count());
            }
            else
            {
                // Otherwise a single file under the original name gets every group.
                CreateCSVModelOne(exportPara, dtGroupby, dtDimension, dtFact, 0, dtGroupby.Count());
            }
        }

        /// <summary>
        /// Writes groups startIndex up to endIndex (exclusive) of gbData as CSV: optional filter
        /// lines, two header lines and one line per group.
        /// </summary>
        private void CreateCSVModelOne(ExportParameter exportPara, IEnumerable<IGrouping<string, DataRow>> gbData, DataSet dtDimension, DataSet dtFact, int startIndex, int endIndex)
        {
            // 业务逻辑检查不用写，已经写过检查，保证传入的一定是合法的参数

            #region 重新计算colDefineList并写入csv文件
            FileStream fileStream = new FileStream(exportPara.excelFileName, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);

            // 添加前置条件行
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                List<ErpFilter> erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    streamWriter.WriteLine(s.name + "," + s.value.Replace(",", "+"));
                }
            }

            string colJoinStr = string.Empty;

            // numIndex counts omitted matrix columns, the CSV counterpart of matrixIndex in the
            // Excel writers.
            int numIndex = 0;
            foreach (string s in bColumnList)
            {
                if (s.Equals(exportPara.matrixColumnName))
                    numIndex++;
                else
                    colJoinStr += "," + dtDimension.Tables[0].Rows[int.Parse(s.Replace("B", ""))]["description"].ToString();
            }
            // First header line: the fixed descriptions, then each matrix value repeated once per
            // fact, e.g. A,A,C,C for two facts.
            for (int i = 0; i < colDefineList.Count; i++)
            {
                foreach (string s in sColumnList)
                {
                    colJoinStr += "," + colDefineList[i];
                }
            }

            string colSJoinStr = string.Empty;
            // Second header line: one empty field per fixed column, then the fact descriptions
            // under each matrix value. With two fixed columns the text is ",," + ",S0,S1,..." and
            // Substring(1) leaves two empty fields before the first description.
            for (int i = 0; i < bColumnList.Length - numIndex; i++)
                colSJoinStr += ",";
            for (int i = 0; i < colDefineList.Count; i++)
            {
                foreach (string s in sColumnList)
                    colSJoinStr += "," + dtFact.Tables[0].Rows[int.Parse(s.Replace("S", ""))]["description"].ToString();
            }
            streamWriter.WriteLine(colJoinStr.Substring(1));
            streamWriter.WriteLine(colSJoinStr.Substring(1));
            #endregion

            #region 写入数据行
            int rows = startIndex;
            if (rows < endIndex)
            {
                // Skip/Take selects the requested slice of groups; rows starts at startIndex, so
                // progress checks use the absolute group number.
                foreach (IGrouping<string, DataRow> gbD in gbData.Skip(startIndex).Take(endIndex - startIndex))
                {
                    // One slot per fixed column and per (matrix value, fact) pair; slots that are
                    // never written stay null and join as empty fields.
                    string[] tempStrings = new string[bColumnList.Length - numIndex + (colDefineList.Count * sColumnList.Length)];

                    foreach (DataRow eachDataRow in gbD)
                    {
                        for (int i = 0; i < bColumnList.Length; i++)
                        {
                            if (bColumnList[i] != exportPara.matrixColumnName)
                            {
                                // Fixed values go to their own B index.
                                tempStrings[i] = eachDataRow[bColumnList[i]].ToString();
                            }
                        }

                        int colNum = colDefineList.IndexOf(eachDataRow[exportPara.matrixColumnName].ToString());
                        // index = matrix position * fact count + bColumnList.Length, and slot
                        // index - 1 + i holds fact i. Example with three B columns (matrix last),
                        // two facts and three matrix values: the array has 2 + 6 = 8 slots, value
                        // 0 uses slots 2-3 and value 2 uses slots 6-7.
                        int index = colNum * sColumnList.Length + bColumnList.Length;
                        for (int i = 0; i < sColumnList.Length; i++)
                        {
                            string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                            // The slot's current text, or "0", is handed to GetValueformat, as in
                            // the Excel writers.
                            var value = tempStrings[index - 1 + i];
                            string cellValue = "0";
                            if (value != null)
                            {
                                if (!string.IsNullOrEmpty(value.ToString()))
                                    cellValue = value.ToString();
                            }

                            tempStrings[index - 1 + i] = FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), cellValue).ToString();
                        }

                    }

                    // One line per group, fields joined by commas.
                    streamWriter.WriteLine(string.Join(",", tempStrings));

                    // 每隔一定量的数据去更新一次进度条
                    if (waitForm.GetProgress() < 100)
                    {
                        if (rows % exportRate == 0)
                            waitForm.SetProgress(waitForm.GetProgress() + 1);
                    }

                    rows++;
                }
            }
            #endregion

            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// csv写入模型二(文件需要分行)
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportCSVModelTwo(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                  .GroupBy(dr => dr["GROUPID"].ToString());

            exportRate = dtGroupby.Count() / 90 != 0 ? dtGroupby.Count() / 90 : 1;

            // Same one-or-two-file split as the Model 1 wrapper, with the same renaming of
            // excelFileName.
            if (dtGroupby.Count() > excelMaxNum)
            {
                string csvFileName = exportPara.excelFileName;
                exportPara.excelFileName = csvFileName.Replace(".csv", "") + "-1.csv";
                CreateCSVModelTwoMultiLine(exportPara, dtGroupby, dtDimension, dtFact, 0, excelMaxNum);

                exportPara.excelFileName = csvFileName.Replace(".csv", "") + "-2.csv";
                CreateCSVModelTwoMultiLine(exportPara, dtGroupby, dtDimension, dtFact, excelMaxNum, dtGroupby.Count());
            }
            else
            {
                CreateCSVModelTwoMultiLine(exportPara, dtGroupby, dtDimension, dtFact, 0, dtGroupby.Count());
            }
        }

        /// <summary>
        /// Model 2 CSV: a header line of fact descriptions, one line per group name holding the
        /// size grid, then one line per group with values spread by matrix number per fact and an
        /// optional total.
        /// </summary>
        private void CreateCSVModelTwoMultiLine(ExportParameter exportPara, IEnumerable<IGrouping<string, DataRow>> gbData, DataSet dtDimension, DataSet dtFact, int startIndex, int endIndex)
        {
            // 业务逻辑检查不用写，已经写过检查，保证传入的一定是合法的参数

            #region 重新计算colDefineList并写入csv文件
            // 获取分离列
            List<GroupSize> matrixList = GetMatrixs(exportPara.groupSize.MatrixNumberCol, exportPara.groupSize.MatrixNumberCol, exportPara.dbFilePath);
            List<GroupSize> groupList = GetGroups(exportPara.groupSize.GroupSizeNameCol, exportPara.groupSize.GroupSizeNameCol, exportPara.dbFilePath);
            // Here the triples are ordered by group name and then size, but each row still selects
            // size, group name and matrix number in that order, which GetSizes reads by position.
            List<GroupSize> sizeList = GetSizes($"{exportPara.groupSize.SizeCol},{exportPara.groupSize.GroupSizeNameCol},{exportPara.groupSize.MatrixNumberCol}", $"{exportPara.groupSize.GroupSizeNameCol},{exportPara.groupSize.SizeCol}", exportPara.dbFilePath);

            #region 重新计算colDefineList并写入csv文件
            FileStream fileStream = new FileStream(exportPara.excelFileName, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
            // 存储合计量
            string[,] totalStringArr = new string[sColumnList.Length, 3];

            // 添加前置条件行
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                List<ErpFilter> erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    streamWriter.WriteLine(s.name + "," + s.value.Replace(",", "+"));
                }
            }

            string colJoinStr = string.Empty;

            // matrixIndex counts the size-grid columns among the B columns; these are left out of
            // the fixed fields.
            int matrixIndex = 0;
            foreach (string s in bColumnList)
            {
                if (s.Equals(exportPara.groupSize.SizeCol) || s.Equals(exportPara.groupSize.GroupSizeNameCol) || s.Equals(exportPara.groupSize.MatrixNumberCol))
                    matrixIndex++;
                else
                    colJoinStr += "," + dtDimension.Tables[0].Rows[int.Parse(s.Replace("B", ""))]["description"].ToString();
            }

            foreach (string s in sColumnList)
            {
                // Each fact description repeats once per matrix number, plus once more for its
                // total column.
                for (int i = 0; i < matrixList.Count + totalRows; i++)
                    colJoinStr += "," + dtFact.Tables[0].Rows[int.Parse(s.Replace("S", ""))]["description"].ToString();
            }

            streamWriter.WriteLine(colJoinStr.Substring(1));
            #endregion

            #region 重新计算表头列并写入csv文件
            // Size grid with one row per group name and one column per matrix number and total
            // slot in each fact block; cells never filled print as empty fields.
            string[,] tempSizeList = new string[groupList.Count, (matrixList.Count + totalRows) * sColumnList.Length];

            for (int i = 0; i < sColumnList.Length; i++)
            {
                foreach (GroupSize size in sizeList)
                {
                    GroupSize thisMatrix = matrixList.FirstOrDefault(a => a.MatrixNumberValue.Equals(size.MatrixNumberValue));
                    int thisMatrixIdx = matrixList.IndexOf(thisMatrix);

                    GroupSize thisGroup = groupList.FirstOrDefault(a => a.GroupSizeNameValue.Equals(size.GroupSizeNameValue));
                    int thisGroupIdx = groupList.IndexOf(thisGroup);

                    // Example with three matrix numbers, totals on and two facts: a size for
                    // matrix 1 in group 0 goes to [0, 1] for S0 and [0, 5] for S1.
                    tempSizeList[thisGroupIdx, i * (matrixList.Count + totalRows) + thisMatrixIdx] = size.SizeValue;
                }

                if (totalRows > 0)
                {
                    // The total label goes on the last group-name row at (i + 1) *
                    // matrixList.Count + i, i.e. slots 3 and 7 in the example.
                    tempSizeList[groupList.Count - 1, (i + 1) * matrixList.Count + i] = "合计";

                    totalStringArr[i, 0] = sColumnList[i];
                    totalStringArr[i, 1] = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                    totalStringArr[i, 2] = "0";
                }
            }

            for (int i = 0; i < groupList.Count; i++)
            {
                string sizeJoinStr = string.Empty;
                // Each grid line starts with empty fields for the fixed columns, then the grid
                // cells; the leading comma is dropped as in the header.
                for (int j = 0; j < bColumnList.Length - matrixIndex; j++)
                    sizeJoinStr += ",";
                for (int k = 0; k < (matrixList.Count + totalRows) * sColumnList.Length; k++)
                {
                    sizeJoinStr += "," + (string.IsNullOrEmpty(tempSizeList[i, k]) ? "" : tempSizeList[i, k]);
                }

                streamWriter.WriteLine(sizeJoinStr.Substring(1));
            }
            #endregion

            #region 重新计算colDefineList并写入csv文件
            int rows = startIndex;
            if (rows < endIndex)
            {
                foreach (IGrouping<string, DataRow> gbD in gbData.Skip(startIndex).Take(endIndex - startIndex))
                {
                    // 重置统计信息
                    if (totalRows > 0)
                    {
                        for (int i = 0; i < totalStringArr.GetLength(0); i++)
                            totalStringArr[i, 2] = "0";
                    }

                    // Slots: the fixed fields, then for each fact the matrix numbers plus a total
                    // slot when totals are on.
                    string[] tempStrings = new string[bColumnList.Length - matrixIndex + (matrixList.Count + totalRows) * sColumnList.Length];

                    foreach (DataRow eachDataRow in gbD)
                    {
                        for (int i = 0; i < bColumnList.Length; i++)
                        {
                            if (bColumnList[i] != exportPara.groupSize.SizeCol && bColumnList[i] != exportPara.groupSize.GroupSizeNameCol && bColumnList[i] != exportPara.groupSize.MatrixNumberCol)
                            {
                                tempStrings[i] = eachDataRow[bColumnList[i]].ToString();
                            }
                        }

                        GroupSize thisMatrix = matrixList.FirstOrDefault(a => a.MatrixNumberValue.Equals(eachDataRow[exportPara.groupSize.MatrixNumberCol].ToString()));
                        int thisMatrixIdx = matrixList.IndexOf(thisMatrix);

                        // 固定量是一致的，需要找到不一致的数据进行拼接
                        for (int i = 0; i < sColumnList.Length; i++)
                        {
                            string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                            int index = (matrixList.Count + totalRows) * i;

                            // The slot is block start (matrixList.Count + totalRows) * i + fixed
                            // count + matrix index, so with two fixed columns, matrix 1 of S1 in
                            // the example is slot 4 + 2 + 1 = 7.
                            var value = tempStrings[index + bColumnList.Length - matrixIndex + thisMatrixIdx];
                            string cellValue = "0";
                            if (value != null)
                            {
                                if (!string.IsNullOrEmpty(value.ToString()))
                                    cellValue = value.ToString();
                            }

                            tempStrings[index + bColumnList.Length - matrixIndex + thisMatrixIdx] = FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), cellValue).ToString();

                            if (totalRows > 0)
                            {
                                // Parsed values add to this group's running sum; non-numeric
                                // values are skipped.
                                if (double.TryParse(eachDataRow[sColumnList[i]].ToString(), out double dValue))
                                {
                                    totalStringArr[i, 2] = ((dValue + Convert.ToDouble(totalStringArr[i, 2])).ToString());
                                }
                            }
                        }
                    }

                    if (totalRows > 0)
                    {
                        // Totals land at (i + 1) * matrixList.Count + fixed + i, the last slot of
                        // each block: 5 and 9 with two fixed columns.
                        for (int i = 0; i < sColumnList.Length; i++)
                            tempStrings[(i + 1) * matrixList.Count + (bColumnList.Length - matrixIndex) + i] = FormatUtil.GetValueformat(totalStringArr[i, 1], totalStringArr[i, 2], "0").ToString();
                    }

                    streamWriter.WriteLine(string.Join(",", tempStrings));

                    // 每隔一定量的数据去更新一次进度条
                    if (waitForm.GetProgress() < 100)
                    {
                        if (rows % exportRate == 0)
                            waitForm.SetProgress(waitForm.GetProgress() + 1);
                    }

                    rows++;
                }
            }
            #endregion

            streamWriter.Close();
            fileStream.Close();
            #endregion
        }

        /// <summary>
        /// 模型二导出，sink数据做分离
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void CreateCSVModelTwo(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact, int startIndex, int endIndex)
        {
            // 业务逻辑检查不用写，已经写过检查，保证传入的一定是合法的参数

            #region 重新计算colDefineList并写入csv文件
            FileStream fileStream = new FileStream(exportPara.excelFileName, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);

            string colSJoinStr = string.Empty;
            for (int i = 0; i < bColumnList.Length; i++)
                colSJoinStr += ",";
            foreach (string s in sColumnList)
            {
                for (int i = 0; i < colDefineList.Count; i++)
                    colSJoinStr += "," + dtFact.Tables[0].Rows[int.Parse(s.Replace("S", ""))]["description"].ToString();
            }

            string colJoinStr = string.Empty;
            foreach (string s in bColumnList)
            {
                colJoinStr += "," + dtDimension.Tables[0].Rows[int.Parse(s.Replace("B", ""))]["description"].ToString();
            }
            foreach (string s in sColumnList)
            {
                for (int i = 0; i < colDefineList.Count; i++)
                    colJoinStr += "," + colDefineList[i];
            }

            streamWriter.WriteLine(colSJoinStr.Substring(1));
            streamWriter.WriteLine(colJoinStr.Substring(1));
            #endregion

            #region 写入数据行
            for (int i = startIndex; i < endIndex; i++)
            {
                string dataJoinStr = string.Empty;

                for (int j = 0; j < bColumnList.Length; j++)
                    dataJoinStr += "," + dt.Rows[i][bColumnList[j]].ToString();
                for (int j = 0; j < sColumnList.Length; j++)
                {
                    int idex = colDefineList.IndexOf(dt.Rows[i][exportPara.matrixColumnName].ToString());
                    for (int k = 0; k < idex; k++)
                        dataJoinStr += ",";
                    dataJoinStr += "," + dt.Rows[i][sColumnList[j]].ToString();
                    for (int k = idex + 1; k < colDefineList.Count; k++)
                        dataJoinStr += ",";
                }

                streamWriter.WriteLine(dataJoinStr.Substring(1));

                // 每隔一定量的数据去更新一次进度条
                if (waitForm.GetProgress() < 100)
                {
                    if (i % exportRate == 0)
                        waitForm.SetProgress(waitForm.GetProgress() + 1);
                }
            }
            #endregion

            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// csv模型三导出，文件需要分行
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportCSVModelThree(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                .GroupBy(dr => dr["GROUPID"].ToString());

            exportRate = dtGroupby.Count() / 90 != 0 ? dtGroupby.Count() / 90 : 1;

            // Same split rule as the Model 1 wrapper.
            if (dtGroupby.Count() > excelMaxNum)
            {
                string csvFileName = exportPara.excelFileName;
                exportPara.excelFileName = csvFileName.Replace(".csv", "") + "-1.csv";
                CreateCSVModelThree(exportPara, dtGroupby, dtDimension, dtFact, 0, excelMaxNum);

                exportPara.excelFileName = csvFileName.Replace(".csv", "") + "-2.csv";
                CreateCSVModelThree(exportPara, dtGroupby, dtDimension, dtFact, excelMaxNum, dtGroupby.Count());
            }
            else
            {
                CreateCSVModelThree(exportPara, dtGroupby, dtDimension, dtFact, 0, dtGroupby.Count());
            }
        }

        /// <summary>
        /// Model 3 CSV: the first header line repeats each fact description across its matrix
        /// values and total, the second names the matrix values and the total label, then one line
        /// follows per group.
        /// </summary>
        private void CreateCSVModelThree(ExportParameter exportPara, IEnumerable<IGrouping<string, DataRow>> gbData, DataSet dtDimension, DataSet dtFact, int startIndex, int endIndex)
        {
            // 业务逻辑检查不用写，已经写过检查，保证传入的一定是合法的参数

            #region 重新计算colDefineList并写入csv文件
            FileStream fileStream = new FileStream(exportPara.excelFileName, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
            // 存储合计量
            string[,] totalStringArr = new string[sColumnList.Length, 3];

            // 添加前置条件行
            if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
            {
                JArray somaJson = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                List<ErpFilter> erpFilterList = ((JToken)somaJson).ToObject<List<ErpFilter>>();
                foreach (ErpFilter s in erpFilterList)
                {
                    streamWriter.WriteLine(s.name + "," + s.value.Replace(",", "+"));
                }
            }

            int numIndex = 0;
            string colJoinStr = string.Empty;
            string backNote = string.Empty;
            // Each non-matrix B column adds a description to the first line and an empty field to
            // the second, so both header lines stay aligned.
            foreach (string s in bColumnList)
            {
                if (s.Equals(exportPara.matrixColumnName))
                    numIndex++;
                else
                {
                    colJoinStr += "," + dtDimension.Tables[0].Rows[int.Parse(s.Replace("B", ""))]["description"].ToString();
                    backNote += ",";
                }
            }
            // Each fact description repeats colDefineList.Count + totalRows times, covering its
            // matrix columns and its total.
            foreach (string s in sColumnList)
            {
                for (int i = 0; i < colDefineList.Count + totalRows; i++)
                    colJoinStr += "," + dtFact.Tables[0].Rows[int.Parse(s.Replace("S", ""))]["description"].ToString();
            }
            streamWriter.WriteLine(colJoinStr.Substring(1));

            // 表头行数据
            for (int i = 0; i < sColumnList.Length; i++)
            {
                // Example with two fixed columns, values [A, C] and totals on: after the leading
                // comma is dropped the second line reads ",,A,C,合计,A,C,合计".
                for (int j = 0; j < colDefineList.Count; j++)
                    backNote += "," + colDefineList[j];
                if (totalRows > 0)
                {
                    backNote += ",合计";
                    totalStringArr[i, 0] = sColumnList[i];
                    totalStringArr[i, 1] = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                    totalStringArr[i, 2] = "0";
                }
            }
            streamWriter.WriteLine(backNote.Substring(1));
            #endregion

            #region 重新计算colDefineList并写入csv文件
            int rows = startIndex;
            if (rows < endIndex)
            {
                foreach (IGrouping<string, DataRow> gbD in gbData.Skip(startIndex).Take(endIndex - startIndex))
                {

                    // 重置统计信息
                    if (totalRows > 0)
                    {
                        for (int i = 0; i < totalStringArr.GetLength(0); i++)
                            totalStringArr[i, 2] = "0";
                    }

                    // Slots: the fixed fields, then one block of colDefineList.Count + totalRows
                    // per fact.
                    string[] tempStrings = new string[bColumnList.Length - numIndex + (colDefineList.Count + totalRows) * sColumnList.Length];
                    foreach (DataRow eachDataRow in gbD)
                    {
                        for (int i = 0; i < bColumnList.Length; i++)
                            if (bColumnList[i] != exportPara.matrixColumnName)
                                tempStrings[i] = eachDataRow[bColumnList[i]].ToString();
                        for (int i = 0; i < sColumnList.Length; i++)
                        {
                            int index = colDefineList.IndexOf(eachDataRow[exportPara.matrixColumnName].ToString());
                            string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                            // The slot is fixed count + i * block width + matrix value index: for
                            // C (index 1) under S1 in the example, 2 + 1 * 3 + 1 = 6.
                            string value = tempStrings[bColumnList.Length - numIndex + i * (colDefineList.Count + totalRows) + index];
                            string cellValue = "0";
                            if (value != null)
                            {
                                if (!string.IsNullOrEmpty(value))
                                    cellValue = value;
                            }

                            tempStrings[bColumnList.Length - numIndex + i * (colDefineList.Count + totalRows) + index] = FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), cellValue).ToString();

                            // 获取合计值
                            if (totalRows > 0)
                            {
                                // Parsed values add to the group's running sum; text that is not a
                                // number is skipped.
                                if (double.TryParse(eachDataRow[sColumnList[i]].ToString(), out double dValue))
                                    totalStringArr[i, 2] = ((dValue + Convert.ToDouble(totalStringArr[i, 2])).ToString());
                            }
                        }
                    }

                    if (totalRows > 0)
                    {
                        // Totals go to (i + 1) * colDefineList.Count + fixed + i, the last slot of
                        // each block: 4 and 7 in the example.
                        for (int i = 0; i < sColumnList.Length; i++)
                            tempStrings[(i + 1) * colDefineList.Count + (bColumnList.Length - numIndex) + i] = FormatUtil.GetValueformat(totalStringArr[i, 1], totalStringArr[i, 2], "0").ToString();
                    }

                    // Unwritten slots are null and print as empty fields.
                    streamWriter.WriteLine(string.Join(",", tempStrings));

                    // 每隔一定量的数据去更新一次进度条
                    if (waitForm.GetProgress() < 100)
                    {
                        if (rows % exportRate == 0)
                            waitForm.SetProgress(waitForm.GetProgress() + 1);
                    }

                    rows++;
                }
            }
            #endregion

            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// csv模型四导出(文件不需要分行)
        /// </summary>
        /// <param name="exportPara"></param>
        /// <param name="dt"></param>
        /// <param name="dtDimension"></param>
        /// <param name="dtFact"></param>
        private void ExportCSVModelFour(ExportParameter exportPara, DataTable dt, DataSet dtDimension, DataSet dtFact)
        {
            // 以GROUPID列做GROUPBY操作
            IEnumerable<IGrouping<string, DataRow>> dtGroupby = dt.Rows.Cast<DataRow>()
                .GroupBy(dr => dr["GROUPID"].ToString());

            exportRate = dtGroupby.Count() / 90 != 0 ? dtGroupby.Count() / 90 : 1;

            CreateCSVModelFour(exportPara, dtGroupby, dtDimension, dtFact, 0, dtGroupby.Count());
        }

        private void CreateCSVModelFour(ExportParameter exportPara, IEnumerable<IGrouping<string, DataRow>> gbData, DataSet dtDimension, DataSet dtFact, int startIndex, int endIndex)
        {
            // 业务逻辑检查不用写，已经写过检查，保证传入的一定是合法的参数

            #region 重新计算colDefineList并写入csv文件
            FileStream fileStream = new FileStream(exportPara.excelFileName, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
            // 存储合计量
            string[,] totalStringArr = new string[sColumnList.Length, 3];

            int numIndex = 0;
            string colJoinStr = string.Empty;
            string backNote = string.Empty;
            foreach (string s in bColumnList)
            {
                if (s.Equals(exportPara.matrixColumnName))
                    numIndex++;
                else
                {
                    colJoinStr += "," + dtDimension.Tables[0].Rows[int.Parse(s.Replace("B", ""))]["description"].ToString();
                    backNote += ",";
                }
            }
            foreach (string s in sColumnList)
            {
                for (int i = 0; i < colDefineList.Count + totalRows; i++)
                    colJoinStr += "," + dtFact.Tables[0].Rows[int.Parse(s.Replace("S", ""))]["description"].ToString();
            }
            streamWriter.WriteLine(colJoinStr.Substring(1));

            // 表头行数据
            for (int i = 0; i < sColumnList.Length; i++)
            {
                for (int j = 0; j < colDefineList.Count; j++)
                    backNote += "," + colDefineList[j];
                if (totalRows > 0)
                {
                    backNote += ",合计";
                    totalStringArr[i, 0] = sColumnList[i];
                    totalStringArr[i, 1] = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                    totalStringArr[i, 2] = "0";
                }
            }
            streamWriter.WriteLine(backNote.Substring(1));
            #endregion

            #region 重新计算colDefineList并写入csv文件
            int rows = startIndex;
            if (rows < endIndex)
            {
                foreach (IGrouping<string, DataRow> gbD in gbData)
                {
                    // 重置统计信息
                    if (totalRows > 0)
                    {
                        for (int i = 0; i < totalStringArr.GetLength(0); i++)
                            totalStringArr[i, 2] = "0";
                    }

                    string[] tempStrings = new string[bColumnList.Length - numIndex + (colDefineList.Count + totalRows) * sColumnList.Length];
                    foreach (DataRow eachDataRow in gbD)
                    {
                        for (int i = 0; i < bColumnList.Length; i++)
                            if (bColumnList[i] != exportPara.matrixColumnName)
                                tempStrings[i] = eachDataRow[bColumnList[i]].ToString();
                        for (int i = 0; i < sColumnList.Length; i++)
                        {
                            int index = colDefineList.IndexOf(eachDataRow[exportPara.matrixColumnName].ToString());
                            string valueformat = dtFact.Tables[0].Rows[int.Parse(sColumnList[i].Replace("S", ""))]["valueformat"].ToString();
                            tempStrings[bColumnList.Length - numIndex + i * (colDefineList.Count + totalRows) + index] = FormatUtil.GetValueformat(valueformat, eachDataRow[sColumnList[i]].ToString(), "0").ToString();

                            // 获取合计值
                            if (totalRows > 0)
                            {
                                if (double.TryParse(eachDataRow[sColumnList[i]].ToString(), out double dValue)) totalStringArr[i, 2] = ((dValue + Convert.ToDouble(totalStringArr[i, 2])).ToString());
                            }
                        }
                    }

                    if (totalRows > 0)
                    {
                        for (int i = 0; i < sColumnList.Length; i++) tempStrings[(i + 1) * colDefineList.Count + (bColumnList.Length - numIndex) + i] = FormatUtil.GetValueformat(totalStringArr[i, 1], totalStringArr[i, 2], "0").ToString();
                    }

                    streamWriter.WriteLine(string.Join(",", tempStrings));

                    // 每隔一定量的数据去更新一次进度条
                    if (waitForm.GetProgress() < 100)
                    {
                        if (rows % exportRate == 0)
                            waitForm.SetProgress(waitForm.GetProgress() + 1);
                    }

                    rows++;
                }
            }
            #endregion

            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Distinct values of the matrix-number column in sorted order; a value's list position is
        /// its column offset inside each fact block.
        /// </summary>
        private List<GroupSize> GetMatrixs(string column, string orderByCol, string dbFilePath)
        {
            List<GroupSize> matrixList = new List<GroupSize>();
            // The helper's reader is read to the end before CloseConnection.
            SQLiteDataReader sizeReader = SQLiteDataReader(column, orderByCol, dbFilePath);
            while (sizeReader.Read())
            {
                matrixList.Add(new GroupSize { MatrixNumberCol = column, MatrixNumberValue = sizeReader[0].ToString() });
            }

            dbHelp.CloseConnection();

            return matrixList;
        }

        /// <summary>
        /// Distinct group names, sorted; a name's position is its row in the size grid.
        /// </summary>
        private List<GroupSize> GetGroups(string column, string orderByCol, string dbFilePath)
        {
            List<GroupSize> groupList = new List<GroupSize>();
            SQLiteDataReader sizeReader = SQLiteDataReader(column, orderByCol, dbFilePath);
            while (sizeReader.Read())
            {
                groupList.Add(new GroupSize { GroupSizeNameCol = column, GroupSizeNameValue = sizeReader[0].ToString() });
            }

            dbHelp.CloseConnection();

            return groupList;
        }

        /// <summary>
        /// Reads each row as (size, group name, matrix number) by positions 0, 1 and 2, so the
        /// column text must list them in that order.
        /// </summary>
        private List<GroupSize> GetSizes(string column, string orderByCol, string dbFilePath)
        {
            List<GroupSize> sizeList = new List<GroupSize>();
            SQLiteDataReader sizeReader = SQLiteDataReader(column, orderByCol, dbFilePath);
            while (sizeReader.Read())
            {
                sizeList.Add(new GroupSize { SizeValue = sizeReader[0].ToString(), GroupSizeNameValue = sizeReader[1].ToString(), MatrixNumberValue = sizeReader[2].ToString() });
            }

            dbHelp.CloseConnection();

            return sizeList;
        }

        /// <summary>
        /// Builds "select distinct &lt;column&gt; from ad_cxtab_data order by &lt;orderByCol&gt;",
        /// where column may hold several comma-separated names. Inside the class, calls by this
        /// name resolve to this method.
        /// </summary>
        private SQLiteDataReader SQLiteDataReader(string column, string orderByCol, string dbFilePath)
        {
            string sql = $"select distinct {column} from ad_cxtab_data order by {orderByCol}";
            SQLiteDataReader sizeReader = dbHelp.GetDataReader(sql, dbFilePath);
            return sizeReader;
        }

        /// <summary>
        /// 字段计算补充【该功能已停止使用，转移到FormatUtil中的ColumnFormulaExtend针对前台统一处理】
        /// </summary>
        /// <param name="exportPara"></param>
        public void MatrixFieldFill(ExportParameter exportPara)
        {
            if (exportPara.fileType == FileType.XLSX_Model2 || exportPara.fileType == FileType.CSV_Model2)
            {
            }
        }

        /// <summary>
        /// Splits exportSql into the B and S column lists and, for the Model 2 file types, rewrites
        /// exportSql so that the three size-grid columns are selected. It must run before
        /// CompletionVirtualCol, which clears the sColumnList set here.
        /// </summary>
        public void AnalysisSQL(ExportParameter exportPara)
        {
            string sql = exportPara.exportSql;
            // Removes the keywords, the table name, "1=1" and every space from a copy, leaving the
            // column list. Example: "select B0, B1, S0, S1 from ad_cxtab_data where 1=1" becomes
            // "B0,B1,S0,S1".
            sql = sql.Replace("select", "").Replace("from", "").Replace("ad_cxtab_data", "").Replace("where", "").Replace("1=1", "").Replace(" ", "");

            // 分解grid栏位，保留 B栏位
            Match keystr = Regex.Match(sql, "(.*)S0");
            // The greedy match runs from the start to the last "S0"; removing ",S0" leaves the B
            // list, "B0,B1" in the example.
            string noticeStr = keystr.Groups[0].Value.Replace(",S0", "");

            string bStr = noticeStr;

            // 追加比较栏位
            if (exportPara.fileType == FileType.XLSX_Model2 || exportPara.fileType == FileType.CSV_Model2)
            {
                // Each size-grid column absent from the query text is appended to the B list, e.g.
                // "B0,B1" plus matrix number B5 gives "B0,B1,B5".
                if (!exportPara.exportSql.Contains(exportPara.groupSize.MatrixNumberCol))
                    bStr += "," + exportPara.groupSize.MatrixNumberCol;
                if (!exportPara.exportSql.Contains(exportPara.groupSize.GroupSizeNameCol))
                    bStr += "," + exportPara.groupSize.GroupSizeNameCol;

                if (!exportPara.exportSql.Contains(exportPara.groupSize.SizeCol))
                    bStr += "," + exportPara.groupSize.SizeCol;

            }

            // Swaps the old B list for the extended one in the real query, so the appended columns
            // are selected just before S0; the swap finds its target when the B list appears in
            // exportSql without spaces, as in the stripped copy.
            exportPara.exportSql = exportPara.exportSql.Replace(noticeStr, bStr);

            // This order is the order the query returns the B columns and the order the DataTable
            // columns are added.
            this.bColumnList = bStr.Split(',');

            // 分解grid栏位，分解出 S 开始的栏位，这里需要精确分解，而不是一个范围分解
            Match s0str = Regex.Match(sql, "S0(.*)");
            // Everything from "S0" to the end, "S0,S1" in the example.
            string s0Colums = s0str.Groups[0].Value;

            // Replaced by CompletionVirtualCol before any table is built.
            this.sColumnList = s0Colums.Split(',');
        }

        private double checkDouble(string numberStr)
        {
            if (double.TryParse(numberStr, out double n))
                return n;
            else
                return 0;
        }

        // 补全虚拟字段数组
        private void CompletionVirtualCol(List<FieldInfo> rFields)
        {
            // Replaces the parsed list with one name per fact, S0 to S(n-1), so facts computed
            // from userfact get columns too; the list from AnalysisSQL must already be set when
            // this runs.
            Array.Clear(sColumnList, 0, sColumnList.Length);
            sColumnList = new string[rFields.Count];

            for (int i = 0; i < rFields.Count; i++)
                sColumnList[i] = rFields[i].ColumnName;
        }
    }
}
