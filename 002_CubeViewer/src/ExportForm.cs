/*
 * Shows an export-settings dialog for a cube view and, when the user confirms, turns the chosen
 * options into a call to the export routines. The constructor stores the cube, SQL, file path,
 * matrix column and group-size data. ExportForm_Load then reads static state on DynamiCubeForm
 * (row count, thresholds, image settings) to enable or disable formats and options. The checkbox
 * and radio handlers keep conflicting options apart while the dialog is open. btn_ok_Click reads
 * the final control states, chooses .cub, XLSX or CSV export and a FileType from the matrix mode,
 * then closes the form.
 */
using AxDynamiCubeLib;
using CubeViewer.ExportFlow;
using Sunny.UI;
using System;
using System.Windows.Forms;

namespace CubeViewer
{
    public partial class ExportForm : Form
    {
        private AxDCube dc;
        private Label label2;
        private Label label4;
        private UIGroupBox uiGroupBox1;
        private RadioButton rb_cub;
        private RadioButton rb_xlsx;
        private UIPanel uiPanel1;
        private CheckBox ckbFormatted;
        private CheckBox ckbcludeTotals;
        private CheckBox ckbMerg;
        private CheckBox cb_ExportImage;
        private UIButton btn_ok;
        private UIButton btn_cancle;
        private Label label6;
        private Label lblSuggestXLS;
        private CheckBox cb_AutoColumnWidth;
        private Label label1;
        private Label lblSumRow;
        private Label label8;
        private Label lblIsMatrix;
        private RadioButton rb_csv;
        private Label lblSuggestCSV;
        private Label label7;
        private Label lblModel2Check;
        private UITextBox txtBigExportNum;
        private Label label3;
        private CheckBox chbShow;
        /// <summary>
        /// Set to true by ExportForm_Load when the row count exceeds the big-data threshold or
        /// needs more than one page.
        /// </summary>
        public bool isPageExport = false;
        private string tip = "例如：192.168.1.1:90";
        private string erportSql = "";
        private string cubFilePath = "";
        private string cubName = "";
        /// <summary>
        /// Defaults to 1, so a form built with the parameterless constructor takes the single-page
        /// XLSX path in btn_ok_Click when the column-field test passes.
        /// </summary>
        private int pageCount = 1;
        private bool exportQueryTerm = false;//导出器是否导出查询条件
        private string filterDescription = string.Empty;//查询条件
        private string matrixName = string.Empty;

        /// <summary>
        /// Alternative SQL that btn_ok_Click swaps in for erportSql when ckbrow is checked.
        /// </summary>
        private string groupBySum = string.Empty;
        private CheckBox ckbrow;
        /// <summary>
        /// Starts as an empty instance so the group-size checks in ExportForm_Load have an object
        /// to read when the parameterless constructor is used.
        /// </summary>
        private GroupSize groupSize = new GroupSize();

        public ExportForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the arguments; the controls are adjusted later in ExportForm_Load, which
        /// runs when the form is shown and reads these fields.
        /// </summary>
        public ExportForm(AxDCube dcube, string erport_sql, string filePath, string ad_cxtab_name, string matrixColumnName, GroupSize gs, int totalPage, bool isExportQueryTerm, string filterDescriptionList,string groupSum) {
            InitializeComponent();
            dc = dcube;
            erportSql = erport_sql;
            cubFilePath = filePath;
            cubName = ad_cxtab_name;
            matrixName = matrixColumnName;
            groupSize = gs;
            pageCount = totalPage;
            exportQueryTerm = isExportQueryTerm;
            filterDescription = filterDescriptionList;
            groupBySum = groupSum;
        }

        private void btn_cancle_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void btn_ok_Click(object sender, EventArgs e) {
            bool includeTotals = false;
            bool saveFormat = false;
            bool colFormula = false;
            bool mergeEnable = false;
            bool autoColumnWidth = false;
            bool isExportImage = false;

            autoColumnWidth = this.cb_AutoColumnWidth.Checked;
            isExportImage = this.cb_ExportImage.Checked;
            includeTotals = this.ckbcludeTotals.Checked;
            saveFormat = this.ckbFormatted.Checked;
            mergeEnable = this.ckbMerg.Checked;
            // The replacement changes only the SQL given to the XLSX and CSV paths; .cub export
            // ignores erportSql.
            if (ckbrow.Checked)
            {
                erportSql = groupBySum;
            }

            if (this.rb_cub.Checked) {
                Export.ExportToCub(dc, cubName);
            } else {
                // Collects everything the ExportFlow routines need. Several values come from
                // static DynamiCubeForm state rather than this form; the image address is
                // DynamiCubeForm.url with each "{0}" replaced by the image server address.
                CubeViewer.ExportFlow.ExportParameter cp = new CubeViewer.ExportFlow.ExportParameter() {
                    reportId = DynamiCubeForm.ad_cxtab_id,
                    cube = dc,
                    exportSql = erportSql,
                    dataCount = DynamiCubeForm.ad_cxtab_rowcnt,
                    dbFilePath = cubFilePath,
                    tableName = cubName,
                    mergeEnable = mergeEnable,
                    autoColumnWidth = autoColumnWidth,
                    matrixColumnName = matrixName,
                    isExportImage = isExportImage,
                    imageColumn = DynamiCubeForm.style_columnID,
                    imageServerAddress = DynamiCubeForm.url.Replace("{0}", DynamiCubeForm.imageServerAddress),
                    imageWidth = DynamiCubeForm.imageWidth,
                    imageHigh = DynamiCubeForm.imageHeight,
                    groupSize = groupSize,
                    includeTotals = includeTotals,
                    isExportQueryTerm = chbShow.Checked,
                    filterDescriptionList = this.filterDescription,
                    ad_cxtab_usr_sgrade=DynamiCubeForm.ad_cxtab_usr_sgrade
                };
                if (this.rb_xlsx.Checked) {           
                    //判断导出的Excel版本,单页且列字段不是一个(或为模式4)时直接导出(模式4导出无分页,所以页数统一由模式决定)                 
                    if (pageCount == 1 && (dc.ColFields.Count() > 1 || dc.ColFields.Count() == 0 || (dc.ColFields.Count() == 1 && DynamiCubeForm.matrixModelNum == 4))) {//模式4
                        // This path passes the option flags directly; from cp it uses only
                        // isExportQueryTerm.
                        DynamiCubeForm.Export2XLSX(dc, includeTotals, saveFormat, colFormula, mergeEnable, isExportImage, cp.isExportQueryTerm);
                    }
                    else {
                        //如果没有矩阵,采用普通模式导出;否则根据模式导出
                        if (string.IsNullOrEmpty(matrixName)) {
                            cp.fileType = FileType.Common;//普通导出
                        }
                        else {
                            // For modes 1 to 3 the XLSX model type is chosen. Any other mode
                            // leaves fileType as ExportParameter initialises it.
                            switch (DynamiCubeForm.matrixModelNum ) {
                                case 1:
                                    cp.fileType = FileType.XLSX_Model1;
                                    break;
                                case 2:
                                    cp.fileType = FileType.XLSX_Model2;
                                    break;
                                case 3:
                                    cp.fileType = FileType.XLSX_Model3;
                                    break;
                            }

                            // lblModel2Check is made visible in ExportForm_Load when groupSize
                            // lacks the matrix number, group-size name or size column. Model 2 is
                            // then replaced by Model 1.
                            if (lblModel2Check.Visible==true&& cp.fileType == FileType.XLSX_Model2) {
                                cp.fileType = FileType.XLSX_Model1;
                            }
                        }
                        Export.ExportToExcel(cp);
                    }
                } else {
                    //对于普通导出且没有矩阵,会导出百万数据,后面会导出多个文件
                    if (string.IsNullOrEmpty(matrixName) && rb_csv.Checked==true) {
                        int i = 0;
                        // Resets to 1000000 when the text is empty, is zero, or does not fit in an
                        // int. Example: "99999999999" overflows, TryParse fails, and the box is
                        // rewritten to 1000000 before int.Parse reads it.
                        if (!int.TryParse(this.txtBigExportNum.Text.Trim(),out i)|| i<=0) {
                            i = 1000000;
                            txtBigExportNum.Text = "1000000";
                        }
                        cp.exportNumForCSV = int.Parse(this.txtBigExportNum.Text);
                        cp.fileType = FileType.Common_CSV;
                        Export.ExportToCSVNonMatrix(cp);
                    }
                    else {
                        // Reached for any CSV export with a matrix column. The same Model 2 to
                        // Model 1 fallback as the XLSX path is applied below.
                        switch (DynamiCubeForm.matrixModelNum) {
                            case 1:
                                cp.fileType = FileType.CSV_Model1;
                                break;
                            case 2:
                                cp.fileType = FileType.CSV_Model2;
                                break;
                            case 3:
                                cp.fileType = FileType.CSV_Model3;
                                break;
                        }

                        if (lblModel2Check.Visible == true && cp.fileType == FileType.CSV_Model2) {
                            cp.fileType = FileType.CSV_Model1;
                        }
                        Export.ExportToCSV(cp);
                    }
                }
            }
            this.Close();
        }

        private void ExportForm_Load(object sender, EventArgs e) {
            //导出行数
            //是否是矩阵数据  
            lblSumRow.Text = DynamiCubeForm.ad_cxtab_rowcnt.ToString();
            // Any non-empty matrix column name counts as matrix data for the display and for every
            // later check in this method.
            lblIsMatrix.Text = string.IsNullOrEmpty(matrixName) ? "否" : "是";
            chbShow.Checked = this.exportQueryTerm;
            // With no query conditions to export, the checkbox stays unchecked and cannot be
            // turned on.
            if (this.exportQueryTerm == false) {
                chbShow.Enabled = false;
            }
            // 导出行数达到百万时启用CSV导出，报表行数超过分页大小时按分页导出
            if (DynamiCubeForm.ad_cxtab_rowcnt > DynamiCubeForm.bigDataFlagNum) {
                this.rb_cub.Enabled = false;
                this.ckbcludeTotals.Enabled = true;
                this.ckbFormatted.Enabled = false;
                this.cb_AutoColumnWidth.Enabled = false;
                isPageExport = true;
                this.rb_csv.Enabled = true;
                this.lblSuggestCSV.Visible = false;
            } else {
                // Pages needed for the current row count. Example: 2500 rows with a page size of
                // 1000 gives Ceiling(2.5) = 3, so the export is treated as paged.
                double d = System.Math.Ceiling((double)DynamiCubeForm.ad_cxtab_rowcnt / (double)DynamiCubeForm.pageControlPageSize);
                if (d > 1) {
                    this.rb_cub.Enabled = false;
                    this.ckbcludeTotals.Enabled = true;
                    this.ckbFormatted.Enabled = false;
                    this.cb_AutoColumnWidth.Enabled = false;
                    isPageExport = true;
                }
                // Below the big-data threshold CSV is disabled whatever the page count.
                this.rb_csv.Enabled = false;
                this.lblSuggestCSV.Visible = false;
            }
            //当行数大于指定行数时，若是矩阵可以以简洁的方式导出
            if (DynamiCubeForm.ad_cxtab_rowcnt > DynamiCubeForm.matrixFlagNum && string.IsNullOrEmpty(matrixName) == false) {
                rb_csv.Checked = true;
                rb_csv.Enabled = true;
                rb_cub.Enabled = false;
                rb_xlsx.Enabled = false;
                lblSuggestXLS.Visible = false;
                lblSuggestCSV.Visible = true;
                ckbcludeTotals.Enabled = true;
                ckbFormatted.Enabled = false;
                cb_AutoColumnWidth.Enabled = false;
                cb_ExportImage.Enabled = false;
                ckbMerg.Enabled = false;
            }
            //是否启用导出图片功能
            if (DynamiCubeForm.imageEnable == false || DynamiCubeForm.imageServerAddress.Length == 0 || !string.IsNullOrEmpty(matrixName)) {
                this.cb_ExportImage.Enabled = false;
            }
            if (string.IsNullOrEmpty(groupSize.MatrixNumberCol) || string.IsNullOrEmpty(groupSize.GroupSizeNameCol) || string.IsNullOrEmpty(groupSize.SizeCol)) {
                lblModel2Check.Visible = true;
            }
            // The final state of this checkbox follows the selected format, overriding the
            // assignments above.
            cb_AutoColumnWidth.Enabled = rb_xlsx.Checked;
        }

        private void rb_xlsx_CheckedChanged(object sender, EventArgs e) {
            if (rb_xlsx.Checked) {

            }
        }

        /// <summary>
        /// Wired to rb_xlsx's CheckedChanged, so it runs when XLSX is selected and also when it is
        /// deselected. It re-enables merge, totals and column width, and locks the CSV file-size
        /// box.
        /// </summary>
        private void rb_xlsx_CheckedChanged_1(object sender, EventArgs e) {
            this.ckbMerg.Enabled = true;
            this.ckbcludeTotals.Enabled = true;
            this.txtBigExportNum.Enabled = false;
            this.cb_AutoColumnWidth.Enabled = true;
        }

        private void rb_xls_CheckedChanged_1(object sender, EventArgs e) {

        }
        /// <summary>
        /// Clears and disables auto column width while .cub is involved; rb_xlsx_CheckedChanged_1
        /// enables it again.
        /// </summary>
        private void rb_cub_CheckedChanged_1(object sender, EventArgs e) {
            this.cb_AutoColumnWidth.Enabled = false;
            this.cb_AutoColumnWidth.Checked = false;
        }

        /// <summary>
        /// Merging and image export exclude each other; cb_ExportImage_CheckedChanged handles the
        /// opposite direction.
        /// </summary>
        private void ckbMerg_CheckedChanged(object sender, EventArgs e) {
            if (ckbMerg.Checked == true) {
                cb_ExportImage.Checked = false;
                cb_ExportImage.Enabled = false;
            }
        }

        /// <summary>
        /// Unchecking image export is the only place here that re-enables merging after image
        /// export has disabled it.
        /// </summary>
        private void cb_ExportImage_CheckedChanged(object sender, EventArgs e) {
            if (cb_ExportImage.Checked == true) {
                ckbMerg.Checked = false;
                ckbMerg.Enabled = false;
            }
            else {
                ckbMerg.Enabled = true;
            }
        }

        /// <summary>
        /// Clears and disables merge, totals and column width, and unlocks the rows-per-file box
        /// read by btn_ok_Click for the non-matrix CSV export.
        /// </summary>
        private void rb_csv_CheckedChanged(object sender, EventArgs e) {
            ckbMerg.Checked = false;
            ckbMerg.Enabled = false;
            ckbcludeTotals.Checked = false;
            ckbcludeTotals.Enabled = false;
            txtBigExportNum.Enabled = true;
            cb_AutoColumnWidth.Enabled = false;
            cb_AutoColumnWidth.Checked = false;
        }

        private void txtBigExportNum_KeyPress(object sender, KeyPressEventArgs e) {
            // Accepts only digits and backspace (character code 8) typed into the rows-per-file
            // box.
            if (e.KeyChar != 8 && !char.IsDigit(e.KeyChar)) {
                e.Handled = true;
            }
        }
    }
}
