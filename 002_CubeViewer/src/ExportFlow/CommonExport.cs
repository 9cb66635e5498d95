/*
 * Writes the rows of a prepared SQLite export query into an Excel workbook with Aspose.Cells and
 * shows a progress window while it runs. Dimension rows from ad_cxtab_dimension that match the
 * cube's row fields become label columns named B<n>, ordered by their position in the cube. The
 * facts the user's grade allows become value columns named S<n> or computed formula columns. The
 * sheet gets optional filter rows, one bold header row, then one row per query row, with an
 * optional picture column placed before the image dimension. When merging is on, per-column
 * trackers follow runs of equal labels and merge them as each run ends and after the last row,
 * before the optional auto-fit and the save.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using CubeViewer.model;
using CubeViewer.util;
using DynamiCubeLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CubeViewer.ExportFlow
{
    /// <summary>
    /// Its only state is exportRate; each call to CommonExportFromFile runs a complete export.
    /// </summary>
    public class CommonExport
    {
        /// <summary>
        /// Static, so every CommonExport instance uses the same DBUtil object.
        /// </summary>
        private static readonly DBUtil dbHelp = new DBUtil();
        /// <summary>
        /// Rows per progress step, set again at the start of each export.
        /// </summary>
        private int exportRate = 0;

        /// <summary>
        /// 公共导出方法
        /// </summary>
        /// <param name="exportPara"></param>
        public void CommonExportFromFile(ExportParameter exportPara)
        {
            //进度条
            ProgressBarForm proform = new ProgressBarForm(1, 100, string.Format("正在导出【{0}】行数据，请等待...", exportPara.dataCount));
            // TopMost is cleared only after the workbook has been saved.
            proform.TopMost = true;
            proform.Show();
            try
            {
                // Spreads about 90 progress steps over the expected row count: 9000 rows give one
                // step every 100 rows. Under 90 rows the division gives 0, so it falls back to one
                // step per row.
                exportRate = exportPara.dataCount / 90 != 0 ? exportPara.dataCount / 90 : 1;
                //制表表格
                DataSet ds = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_ = 'V' order by orderno asc", exportPara.dbFilePath);
                DataSet dsH = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_= 'H' order by orderno asc", exportPara.dbFilePath);
                DataSet dsP = dbHelp.GetDataSet("select id, description, position_, hidehtml  from ad_cxtab_dimension where position_= 'P' order by orderno asc", exportPara.dbFilePath);
                // The horizontal and page dimension rows are merged into the vertical result's
                // table. An empty or null result is skipped.
                if (dsH != null && dsH.Tables[0].Rows.Count > 0)
                    ds.Merge(dsH, true, MissingSchemaAction.AddWithKey);
                if (dsP != null && dsP.Tables[0].Rows.Count > 0)
                    ds.Merge(dsP, true, MissingSchemaAction.AddWithKey);
                List<FieldInfo> leftIndexFieldList = new List<FieldInfo>();
                int i = 0;
                // i counts every dimension row, matched or not, so the B<n> suffix is the
                // dimension's position in the combined table. The export query must return its
                // label columns under these names.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int index = 0;
                    string varName = "D" + dr["id"].ToString();
                    // Linear search of the cube's row fields for the one whose VarName is D plus
                    // the dimension id. index ends as that field's position, and dimensions not on
                    // the cube's rows are left out.
                    for (short j = 0; j < exportPara.cube.RowFields.Count(); j++)
                    {
                        Field bmField = exportPara.cube.RowFields.ItemByPosition(j);
                        if (varName.Equals(bmField.VarName))
                        {
                            FieldInfo leftIndexField = new FieldInfo
                            {
                                FieldID = bmField.VarName,
                                FieldName = bmField.Caption,
                                ColumnName = "B" + i.ToString(),
                                ReportColSort = index
                            };
                            leftIndexFieldList.Add(leftIndexField);
                            break;
                        }
                        index++;
                    }
                    i++;
                }
                // Orders the label columns the way the cube shows its row fields, not by table
                // order. For example, B0 at cube position 2 and B1 at position 0 end up as B1, B0.
                leftIndexFieldList.Sort((x, y) => x.ReportColSort.CompareTo(y.ReportColSort));
                // Only facts whose sgrade is at most the user's grade are read. Each gets S<n> in
                // order, formula facts included, although plain values are later looked up with
                // formula facts skipped.
                SQLiteDataReader dataReader = dbHelp.GetDataReader(string.Format("select id, description, function_,userfact,valuename,valueformat,sgrade from ad_cxtab_fact where sgrade<={0} order by orderno asc", exportPara.ad_cxtab_usr_sgrade), exportPara.dbFilePath);
                List<FieldInfo> rightIndexFieldList = new List<FieldInfo>();
                int j1 = 0;
                while (dataReader.Read())
                {
                    FieldInfo rightIndexField = new FieldInfo
                    {
                        FieldID = dataReader["id"].ToString(),
                        FieldName = dataReader["description"].ToString(),
                        ColumnName = "S" + j1.ToString(),
                        UserFact = dataReader["userfact"].ToString(),
                        ValueName = dataReader["valuename"].ToString(),
                        ValueFormat = dataReader["valueformat"].ToString()
                    };
                    rightIndexFieldList.Add(rightIndexField);
                    j1++;
                }
                // Streams the export rows; label cells are read by their B<n> names and plain
                // values by S<n> names.
                SQLiteDataReader sQLiteDataReader = dbHelp.GetDataReader(exportPara.exportSql, exportPara.dbFilePath);
                Workbook workbook = new Workbook();
                Worksheet worksheet = workbook.Worksheets[0];
                worksheet.Name = exportPara.tableName;
                //记录当前赋值到哪一行
                int currentRow = 0;
                //记录当前赋值到哪一列
                int currentColumn = 0;
                //总设置列号，设置自适应列宽使用
                int totalColumns = leftIndexFieldList.Count + rightIndexFieldList.Count;
                //总条数
                int dataCount = exportPara.dataCount;

                // Bold copy of the shared cell style, used for filter names and header cells.
                Style s0 = workbook.Styles[workbook.Styles.Add()];
                s0 = FormatUtil.SetExcelStyle(s0);
                s0.Font.IsBold = true;
                //输出过滤条件
                if (exportPara.isExportQueryTerm && !string.IsNullOrEmpty(exportPara.filterDescriptionList))
                {
                    // The filter list is a JSON array of name/value objects. Each one fills a row
                    // above the header, with the bold name in the first column and its value in
                    // the second.
                    JArray jArray = (JArray)JsonConvert.DeserializeObject(exportPara.filterDescriptionList);
                    List<ErpFilter> erpFilters = jArray.ToObject<List<ErpFilter>>();
                    foreach (ErpFilter erpFilter in erpFilters)
                    {
                        worksheet.Cells[currentRow, 0].PutValue(erpFilter.name);
                        worksheet.Cells[currentRow, 0].SetStyle(s0);
                        worksheet.Cells[currentRow, 1].PutValue(erpFilter.value);
                        currentRow++;
                    }
                }
                //抬头信息

                for (int k = 0; k < leftIndexFieldList.Count; k++)
                {
                    //是否导出图片
                    if (leftIndexFieldList[k].FieldID.Equals(exportPara.imageColumn))
                    {
                        // The picture column is added only when image export is on and a server
                        // address is set. It gets its own header and counts toward totalColumns
                        // for the padding step.
                        if (exportPara.isExportImage && !string.IsNullOrEmpty(exportPara.imageServerAddress))
                        {
                            worksheet.Cells[currentRow, currentColumn].PutValue("图片");
                            worksheet.Cells[currentRow, currentColumn].SetStyle(s0);
                            currentColumn++;
                            totalColumns++;
                        }
                    }
                    worksheet.Cells[currentRow, currentColumn].PutValue(leftIndexFieldList[k].FieldName);
                    worksheet.Cells[currentRow, currentColumn].SetStyle(s0);
                    // Label columns start at width 255; when autoColumnWidth is set, the auto-fit
                    // step replaces this.
                    worksheet.Cells.SetColumnWidth(currentColumn, 255);
                    currentColumn++;
                }
                // Value headers follow the labels and get no fixed width.
                for (int k = 0; k < rightIndexFieldList.Count; k++)
                {
                    worksheet.Cells[currentRow, currentColumn].PutValue(rightIndexFieldList[k].FieldName);
                    worksheet.Cells[currentRow, currentColumn].SetStyle(s0);
                    currentColumn++;
                }

                //数据
                Style s = workbook.Styles[workbook.Styles.Add()];
                s = FormatUtil.SetExcelStyle(s);
                // Moves below the header to the first data row.
                currentRow++;
                List<MergeInfo> mergeInfos = new List<MergeInfo>();
                if (exportPara.mergeEnable)
                {
                    // The picture column stands before its dimension's labels and moves them and
                    // every later label column one column right.
                    int pictureIndex = exportPara.isExportImage && !string.IsNullOrEmpty(exportPara.imageServerAddress) ? leftIndexFieldList.FindIndex(f => f.FieldID.Equals(exportPara.imageColumn)) : -1;
                    //初始化合并对象
                    for (int n = 0; n < leftIndexFieldList.Count; n++)
                    {
                        // Each merge tracker starts at the first data row, below the filter rows and
                        // the header, with a height of one row.
                        mergeInfos.Add(new MergeInfo
                        {
                            ColumnName = leftIndexFieldList[n].ColumnName,
                            FirstRow = currentRow,
                            FirstColumn = pictureIndex >= 0 && n >= pictureIndex ? n + 1 : n,
                            TotalRows = 1,
                            TotalColumns = 1
                        });
                    }
                }
                // Sliding window of the label values of the last three rows, oldest first. The
                // merge step uses it to compare the current row with the one and two rows above
                // it.
                List<Dictionary<string, object>> dicList = new List<Dictionary<string, object>>();
                var indexForProgress = 0;
                while (sQLiteDataReader.Read())
                {
                    currentColumn = 0;
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    for (int l = 0; l < leftIndexFieldList.Count; l++)
                    {
                        if (leftIndexFieldList[l].FieldID.Equals(exportPara.imageColumn))
                        {
                            if (exportPara.isExportImage && !string.IsNullOrEmpty(exportPara.imageServerAddress))
                            {
                                // The image dimension's cell text is passed to the download as the
                                // image key, together with the dimension name and the requested
                                // size.
                                using (Stream stream = ImageUtil.DownLoadImage(exportPara.imageServerAddress,
                                    sQLiteDataReader[leftIndexFieldList[l].ColumnName].ToString(),
                                    leftIndexFieldList[l].FieldName,
                                    exportPara.imageWidth,
                                    exportPara.imageHigh))
                                {
                                    if (stream != null)
                                    {
                                        // A picture that can't be placed is skipped, and the row
                                        // still gets its label cell.
                                        try
                                        {
                                            worksheet.Cells.SetRowHeight(currentRow, 60);
                                            int imgId = worksheet.Pictures.Add(currentRow, currentColumn, stream);
                                            Picture img = worksheet.Pictures[imgId];
                                            img.Height = 60;
                                            img.Width = 60;
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        stream.Close();
                                    }
                                    // Advances past the picture column even when no image came
                                    // back, so later cells stay under their headers.
                                    currentColumn++;
                                }
                            }
                        }
                        worksheet.Cells[currentRow, currentColumn].PutValue(sQLiteDataReader[leftIndexFieldList[l].ColumnName].ToString());
                        worksheet.Cells[currentRow, currentColumn].SetStyle(s);
                        currentColumn++;
                        // Records the label text for the merge comparisons.
                        dic.Add(leftIndexFieldList[l].ColumnName, sQLiteDataReader[leftIndexFieldList[l].ColumnName].ToString());
                    }

                    // When the window already holds three rows, the oldest is dropped. After the
                    // add, dicList has at most three entries and the current row is last.
                    var test = dicList.Count;
                    if (test.Equals(3))
                    {
                        dicList.RemoveAt(0);
                    }
                    dicList.Add(dic);
                    var nullNum = 0;
                    for (int l1 = 0; l1 < rightIndexFieldList.Count; l1++)
                    {
                        string value = string.Empty;
                        // For a formula fact, ColumnFormulaExtend expands the UserFact expression
                        // and fills varList with the query columns it uses. Their values from this
                        // row feed RetResult along with the ValueFormat.
                        if (!string.IsNullOrEmpty(rightIndexFieldList[l1].UserFact))
                        {
                            nullNum++;
                            List<string> varList = new List<string>();
                            Dictionary<string, string> columnDic = new Dictionary<string, string>();
                            //扩展自定义公式
                            string factFunction = FormatUtil.ColumnFormulaExtend(rightIndexFieldList[l1].UserFact, rightIndexFieldList, ref varList);
                            foreach (string column in varList)
                                columnDic.Add(column, sQLiteDataReader[column].ToString());
                            value = FormatUtil.RetResult(rightIndexFieldList[l1].ValueFormat, factFunction, columnDic);
                        }
                        else
                        {
                            // Plain facts read S columns numbered without the formula facts seen
                            // so far. With facts A, F (formula), B, fact B at l1 = 2 reads
                            // rightIndexFieldList[1].ColumnName, which is S1.
                            value = sQLiteDataReader[rightIndexFieldList[l1 - nullNum].ColumnName].ToString();
                        }
                        // Every value passes through GetValueformat with the fact's ValueFormat
                        // and "0" before it is written.
                        worksheet.Cells[currentRow, currentColumn].PutValue(FormatUtil.GetValueformat(rightIndexFieldList[l1].ValueFormat, value, "0"));
                        worksheet.Cells[currentRow, currentColumn].SetStyle(s);
                        currentColumn++;
                    }
                    //合并列
                    if (exportPara.mergeEnable)
                    {
                        // The first data row only opens the runs. Each later row either extends a
                        // column's run or closes it and may merge it.
                        if (indexForProgress < dataCount)
                        {
                            if (indexForProgress > 0)
                            {
                                foreach (FieldInfo leftIndexField in leftIndexFieldList)
                                {
                                    // Trackers are found by column name. They were built in label
                                    // order, so listIndex equals dbIndex.
                                    MergeInfo mergeInfo = mergeInfos.Where(a => a.ColumnName.Equals(leftIndexField.ColumnName)).FirstOrDefault();
                                    if (mergeInfo != null)
                                    {
                                        //当前的物理列位置
                                        int dbIndex = leftIndexFieldList.IndexOf(leftIndexField);
                                        int listIndex = mergeInfos.IndexOf(mergeInfo);
                                        // The current row is last in the window, so dicIndex - 1
                                        // is the previous row and dicIndex - 2 the row before it.
                                        var dicIndex = dicList.IndexOf(dic);
                                        // A changed label ends this column's run.
                                        if (dicList[dicIndex - 1][leftIndexField.ColumnName].ToString() != sQLiteDataReader[leftIndexField.ColumnName].ToString())
                                        {
                                            // The first two label columns merge each finished run
                                            // outright. From the third column on, a run is merged
                                            // only when the window holds three rows. The column to
                                            // its left must also hold equal values in the two
                                            // previous rows, and the cell two rows up in that
                                            // column's tracker column must be merged.
                                            if (listIndex > 1)
                                            {
                                                if (dicList.Count > 2)
                                                {
                                                    var itemColumnName = dicList[dicIndex - 2][leftIndexFieldList[dbIndex - 1].ColumnName].ToString();
                                                    var dicColumnName = dicList[dicIndex - 1][leftIndexFieldList[dbIndex - 1].ColumnName].ToString();
                                                    var ismerged = worksheet.Cells[currentRow - 2, mergeInfos[listIndex - 1].FirstColumn].IsMerged;
                                                    if (itemColumnName.Equals(dicColumnName) & ismerged)
                                                        worksheet.Cells.Merge(mergeInfo.FirstRow, mergeInfo.FirstColumn, mergeInfo.TotalRows, mergeInfo.TotalColumns);
                                                }
                                            }
                                            else
                                            {
                                                worksheet.Cells.Merge(mergeInfo.FirstRow, mergeInfo.FirstColumn, mergeInfo.TotalRows, mergeInfo.TotalColumns);
                                            }
                                            // The next run starts on the current row. A run with
                                            // FirstRow 5 and TotalRows 3 covers rows 5 to 7, so
                                            // the new run starts at row 8 with one row.
                                            mergeInfo.FirstRow += mergeInfo.TotalRows;
                                            mergeInfo.TotalRows = 1;
                                        }
                                        else
                                        {
                                            // An equal label extends the run by one row.
                                            mergeInfo.TotalRows += 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    indexForProgress++;
                    currentRow++;
                    // Progress rises one step per exportRate rows and stops rising at 100.
                    if (proform.GetProgress() < 100)
                    {
                        if (indexForProgress % exportRate == 0)
                            proform.SetProgress(proform.GetProgress() + 1);
                    }
                }
                // Reading is finished at this point, so the connection is closed before the
                // workbook work; the finally block calls CloseConnection again.
                dbHelp.CloseConnection();
                if (exportPara.mergeEnable)
                {
                    // Closes the runs still open after the last row. Once one tracker's final run
                    // is a single row, merFlag stays false, so that column and every later one
                    // stay unmerged. Final run lengths 3, 2, 1, 4 merge only the first two
                    // columns.
                    bool merFlag = true;
                    foreach (MergeInfo mergeInfo in mergeInfos)
                    {
                        if (mergeInfo.TotalRows.Equals(1))
                            merFlag = false;
                        if (merFlag)
                            worksheet.Cells.Merge(mergeInfo.FirstRow, mergeInfo.FirstColumn, mergeInfo.TotalRows, mergeInfo.TotalColumns);
                    }
                }
                //自适应列宽
                if (exportPara.autoColumnWidth)
                {
                    proform.SetMessage("正在设置所有列为自适应列宽...");
                    worksheet.AutoFitColumns();
                    // totalColumns covers the label, value and picture columns.
                    for (int i1 = 0; i1 < totalColumns; i1++)
                    {
                        // Adds 20 pixels of padding to each auto-fitted column, the picture column
                        // included.
                        worksheet.Cells.SetColumnWidthPixel(i1, worksheet.Cells.GetColumnWidthPixel(i1) + 20);
                    }
                }
                proform.SetMessage("正在保存文件...");
                // An existing file is removed and an empty one is created first. If the path can't
                // be written, File.Create throws here and nothing is saved.
                if (File.Exists(exportPara.excelFileName))
                    File.Delete(exportPara.excelFileName);
                FileStream fileStream = File.Create(exportPara.excelFileName);
                fileStream.Close();
                //执行保存
                workbook.Save(exportPara.excelFileName);
                // isSuccess is set true only here, after Save has returned; any exception before
                // this skips it.
                proform.SetProgress(100);
                proform.TopMost = false;
                proform.isSuccess = true;
            }
            finally
            {
                // The connection and the progress window are released when the export fails too.
                dbHelp.CloseConnection();
                proform.Close();
            }
        }
    }
}
