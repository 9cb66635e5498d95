/*
 * Each export method asks the user for a target path with a save dialog and writes nothing if the
 * dialog is cancelled. The cube is saved in its own .cub format or exported to .xls by the control
 * itself. The .xlsx and .csv exports fill an ExportParameter with the chosen path and hand it to
 * CommonExport or MatrixExport. Excel 2007 exports of very many rows can instead go through
 * AsposeExcel's SQLite route. Default names join the table name, in most cases a report id, and a
 * timestamp.
 */
using CubeViewer.ExportFlow;
using DynamiCubeLib;
using System;
using System.Windows.Forms;

namespace CubeViewer
{
    class Export
    {
        /// <summary>
        /// Saves the live cube control directly rather than through an exporter class.
        /// </summary>
        public static void ExportToCub(AxDynamiCubeLib.AxDCube dc,string tableName)
        {
            // RestoreDirectory means browsing in the dialog does not change the process's current
            // directory.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Cub files (*.cub)|*.cub";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //不需要先创建
            sfd.CreatePrompt = false;
            sfd.Title = "保存为Cub文件";
            // hh is the 12-hour clock, so day 3 at 14:05:09 gives tableName followed by 03020509.
            sfd.FileName = tableName + DateTime.Now.ToString("ddhhmmss");
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                // Saving both cube state and data keeps the pivot layout along with the rows in
                // the .cub file.
                dc.Save(sfd.FileName, SaveOptions.eSaveCubeState | SaveOptions.eSaveData);
            }

        }
        /// <summary>
        /// 透视表导出Excel（含主子表格）
        /// </summary>
        /// <param name="exportPara"></param>
        public static void ExportToExcel(ExportParameter exportPara)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //创建保存文件对话框，输出的文件格式为可执行的excel文件
            sfd.CreatePrompt = false;
            sfd.Title = "保存为Excel文件";
            // With the 24-hour HH, table T, report 7, month 3, day 3 at 14:05:09 gives
            // T_7_0303140509.
            sfd.FileName = $@"{exportPara.tableName}_{exportPara.reportId}_{DateTime.Now.ToString("MMddHHmmss")}";//cube数据文件名
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                // The exporters read the destination from the parameter object, so the path must
                // be stored before either one is called.
                exportPara.excelFileName = sfd.FileName;

                // Every file type other than Common goes to the matrix exporter.
                if (exportPara.fileType == FileType.Common)
                {
                    CommonExport commonExport = new CommonExport();
                    commonExport.CommonExportFromFile(exportPara);
                }
                else
                {
                    MatrixExport matrixExport = new MatrixExport();
                    matrixExport.MatrixExportFromFile(exportPara);
                }
            }
        }

        public static void ExportToCSV(ExportParameter exportPara)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV (逗号分隔)(*.csv)|*.csv";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //创建保存文件对话框，输出的文件格式为可执行的csv文件
            sfd.CreatePrompt = false;
            sfd.Title = "保存为csv文件";
            sfd.FileName = $@"{exportPara.tableName}_{exportPara.reportId}_{DateTime.Now.ToString("MMddHHmmss")}";//cube数据文件名
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                exportPara.excelFileName = sfd.FileName;

                // Unlike ExportToExcel, fileType is not checked here: the same
                // MatrixExportFromFile runs with a .csv path.
                MatrixExport matrixExport = new MatrixExport();
                matrixExport.MatrixExportFromFile(exportPara);
            }
        }

        public static void ExportToCSVNonMatrix(ExportParameter exportPara)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV (逗号分隔)(*.csv)|*.csv";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //创建保存文件对话框，输出的文件格式为可执行的csv文件
            sfd.CreatePrompt = false;
            sfd.Title = "保存为csv文件";
            sfd.FileName = $@"{exportPara.tableName}_{exportPara.reportId}_{DateTime.Now.ToString("MMddHHmmss")}";//cube数据文件名
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                exportPara.excelFileName = sfd.FileName;
                MatrixExport matrixExport = new MatrixExport();
                // This variant goes through MatrixExportFromCSVFile instead of
                // MatrixExportFromFile.
                matrixExport.MatrixExportFromCSVFile(exportPara);
            }
        }

        
        /// <summary>
        /// 透视表导出Excel2007
        /// </summary>
        public static void ExportToExcel2007(AxDynamiCubeLib.AxDCube dc, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns, string ad_cxtab_sql, string tableName, bool isExportImage, bool isExportQueryTerm, string filterDescriptionList)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //不需要先创建
            sfd.CreatePrompt = false;
            sfd.Title = "保存为Excel文件";
            // The id in the name comes from the form's static ad_cxtab_id, not from a parameter.
            sfd.FileName = $@"{tableName}_{DynamiCubeForm.ad_cxtab_id}_{DateTime.Now.ToString("MMddHHmmss")}";//cube数据文件名
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                AsposeExcel pose = new AsposeExcel();
                // Above 1,000,000 rows the user must confirm. OK sends the cube through
                // ExportToSqlite with none of the formatting, image or query-term flags, and
                // Cancel writes nothing.
                if (dc.RowCount > 1000000)
                {
                    if (MessageBox.Show("当前数据量过大，且当前内存使用率过高，需要关闭当前程序来导出，且图片导出功能无法使用。确定要继续导出吗？", "系统提示！", MessageBoxButtons.OKCancel, MessageBoxIcon.Question).Equals(DialogResult.OK))
                    {
                        pose.ExportToSqlite(dc, sfd.FileName);
                    }
                }
                else
                {
                    // Up to 1,000,000 rows, every display option is passed on to the Aspose-based
                    // export.
                    pose.ExportToExcel(dc, sfd.FileName, includeTotals, exportFormattedNumbers, includeColors, mergeSameRowsAndColumns, isExportImage,isExportQueryTerm, filterDescriptionList);
                }
            }
        }


        /// <summary>
        /// SQLite直接导出核心方法，需要传入相关查询语句
        /// </summary>
        /// <param name="dc">Cube对象</param>
        /// <param name="erportSql">导出数据库语句</param>
        /// <param name="dataCount">导出的数据大小</param>
        /// <param name="dbFilePath">SQLite数据库存放路径</param>
        /// <param name="tableName"></param>
        /// <param name="mergeEnable">是否合并单元格</param>
        public static void ToExcelFromSQLite(AxDynamiCubeLib.AxDCube dc, string erportSql, int dataCount, string dbFilePath,string tableName,bool mergeEnable,string matrixName,bool autoColumnWidth = false)
        {
            // No default file name is set here, unlike the other exports.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel files (*.xlsx)|*.xlsx";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //不需要先创建
            sfd.CreatePrompt = false;
            sfd.Title = "保存为Excel文件";
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                AsposeExcel pose = new AsposeExcel();
                MatrixExport matrixExport = new MatrixExport();
                // fileType is not set and there is no Common branch here, so the export always
                // goes to MatrixExportFromFile. matrixName fills matrixColumnName.
                ExportParameter exportParameter = new ExportParameter
                {
                    cube = dc,
                    excelFileName = sfd.FileName,
                    exportSql = erportSql,
                    dataCount = dataCount,
                    dbFilePath = dbFilePath,
                    tableName = tableName,
                    mergeEnable = mergeEnable,
                    autoColumnWidth = autoColumnWidth,
                    matrixColumnName = matrixName
                };

                matrixExport.MatrixExportFromFile(exportParameter);

            }
        }

        /// <summary>
        /// Unlike ExportToExcel2007, this uses the day-based 12-hour timestamp name and no exporter
        /// class.
        /// </summary>
        public static void ExportToExcel2003(AxDynamiCubeLib.AxDCube dc, bool includeTotals, bool exportFormattedNumbers, bool includeColors, bool mergeSameRowsAndColumns, string tableName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel files (*.xls)|*.xls";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            //不需要先创建
            sfd.CreatePrompt = false;
            sfd.Title = "保存为Excel文件";
            sfd.FileName = tableName + DateTime.Now.ToString("ddhhmmss");
            if (sfd.ShowDialog().Equals(DialogResult.OK))
            {
                // The control writes the .xls file itself, taking the four display flags as given.
                dc.ExportToExcel(sfd.FileName, includeTotals, exportFormattedNumbers, includeColors, mergeSameRowsAndColumns);
            }
        }
    }
}
