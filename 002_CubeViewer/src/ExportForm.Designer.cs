namespace CubeViewer
{
    partial class ExportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Sunny.UI.UIGroupBox();
            this.lblSuggestCSV = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.rb_csv = new System.Windows.Forms.RadioButton();
            this.lblSuggestXLS = new System.Windows.Forms.Label();
            this.rb_cub = new System.Windows.Forms.RadioButton();
            this.rb_xlsx = new System.Windows.Forms.RadioButton();
            this.uiPanel1 = new Sunny.UI.UIPanel();
            this.chbShow = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBigExportNum = new Sunny.UI.UITextBox();
            this.cb_AutoColumnWidth = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ckbFormatted = new System.Windows.Forms.CheckBox();
            this.ckbcludeTotals = new System.Windows.Forms.CheckBox();
            this.ckbMerg = new System.Windows.Forms.CheckBox();
            this.cb_ExportImage = new System.Windows.Forms.CheckBox();
            this.btn_ok = new Sunny.UI.UIButton();
            this.btn_cancle = new Sunny.UI.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSumRow = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblIsMatrix = new System.Windows.Forms.Label();
            this.lblModel2Check = new System.Windows.Forms.Label();
            this.ckbrow = new System.Windows.Forms.CheckBox();
            this.uiGroupBox1.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(201, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "不支持分页导出";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Location = new System.Drawing.Point(202, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "支持分页导出";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.lblSuggestCSV);
            this.uiGroupBox1.Controls.Add(this.label7);
            this.uiGroupBox1.Controls.Add(this.rb_csv);
            this.uiGroupBox1.Controls.Add(this.lblSuggestXLS);
            this.uiGroupBox1.Controls.Add(this.rb_cub);
            this.uiGroupBox1.Controls.Add(this.label4);
            this.uiGroupBox1.Controls.Add(this.rb_xlsx);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Font = new System.Drawing.Font("宋体", 9F);
            this.uiGroupBox1.Location = new System.Drawing.Point(31, 36);
            this.uiGroupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox1.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.uiGroupBox1.Size = new System.Drawing.Size(368, 124);
            this.uiGroupBox1.Style = Sunny.UI.UIStyle.Custom;
            this.uiGroupBox1.TabIndex = 16;
            this.uiGroupBox1.Text = null;
            this.uiGroupBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSuggestCSV
            // 
            this.lblSuggestCSV.AutoSize = true;
            this.lblSuggestCSV.ForeColor = System.Drawing.Color.LightCoral;
            this.lblSuggestCSV.Location = new System.Drawing.Point(102, 90);
            this.lblSuggestCSV.Name = "lblSuggestCSV";
            this.lblSuggestCSV.Size = new System.Drawing.Size(53, 12);
            this.lblSuggestCSV.TabIndex = 19;
            this.lblSuggestCSV.Text = "（推荐）";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Gray;
            this.label7.Location = new System.Drawing.Point(202, 89);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 18;
            this.label7.Text = "百万数据导出";
            // 
            // rb_csv
            // 
            this.rb_csv.AutoSize = true;
            this.rb_csv.Location = new System.Drawing.Point(19, 88);
            this.rb_csv.Name = "rb_csv";
            this.rb_csv.Size = new System.Drawing.Size(89, 16);
            this.rb_csv.TabIndex = 17;
            this.rb_csv.Text = "CSV格式文件";
            this.rb_csv.UseVisualStyleBackColor = true;
            this.rb_csv.CheckedChanged += new System.EventHandler(this.rb_csv_CheckedChanged);
            // 
            // lblSuggestXLS
            // 
            this.lblSuggestXLS.AutoSize = true;
            this.lblSuggestXLS.ForeColor = System.Drawing.Color.LightCoral;
            this.lblSuggestXLS.Location = new System.Drawing.Point(132, 63);
            this.lblSuggestXLS.Name = "lblSuggestXLS";
            this.lblSuggestXLS.Size = new System.Drawing.Size(53, 12);
            this.lblSuggestXLS.TabIndex = 16;
            this.lblSuggestXLS.Text = "（推荐）";
            // 
            // rb_cub
            // 
            this.rb_cub.AutoSize = true;
            this.rb_cub.Location = new System.Drawing.Point(19, 33);
            this.rb_cub.Name = "rb_cub";
            this.rb_cub.Size = new System.Drawing.Size(143, 16);
            this.rb_cub.TabIndex = 5;
            this.rb_cub.Text = "透视表数据文件(.cub)";
            this.rb_cub.UseVisualStyleBackColor = true;
            this.rb_cub.CheckedChanged += new System.EventHandler(this.rb_cub_CheckedChanged_1);
            // 
            // rb_xlsx
            // 
            this.rb_xlsx.AutoSize = true;
            this.rb_xlsx.Checked = true;
            this.rb_xlsx.Location = new System.Drawing.Point(19, 61);
            this.rb_xlsx.Name = "rb_xlsx";
            this.rb_xlsx.Size = new System.Drawing.Size(119, 16);
            this.rb_xlsx.TabIndex = 4;
            this.rb_xlsx.TabStop = true;
            this.rb_xlsx.Text = "Excel2007(.xlsx)";
            this.rb_xlsx.UseVisualStyleBackColor = true;
            this.rb_xlsx.CheckedChanged += new System.EventHandler(this.rb_xlsx_CheckedChanged_1);
            // 
            // uiPanel1
            // 
            this.uiPanel1.Controls.Add(this.ckbrow);
            this.uiPanel1.Controls.Add(this.chbShow);
            this.uiPanel1.Controls.Add(this.label3);
            this.uiPanel1.Controls.Add(this.txtBigExportNum);
            this.uiPanel1.Controls.Add(this.cb_AutoColumnWidth);
            this.uiPanel1.Controls.Add(this.label6);
            this.uiPanel1.Controls.Add(this.ckbFormatted);
            this.uiPanel1.Controls.Add(this.ckbcludeTotals);
            this.uiPanel1.Controls.Add(this.ckbMerg);
            this.uiPanel1.Controls.Add(this.cb_ExportImage);
            this.uiPanel1.Font = new System.Drawing.Font("宋体", 9F);
            this.uiPanel1.Location = new System.Drawing.Point(31, 173);
            this.uiPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel1.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(368, 226);
            this.uiPanel1.TabIndex = 17;
            this.uiPanel1.Text = null;
            this.uiPanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chbShow
            // 
            this.chbShow.AutoSize = true;
            this.chbShow.Location = new System.Drawing.Point(21, 8);
            this.chbShow.Name = "chbShow";
            this.chbShow.Size = new System.Drawing.Size(96, 16);
            this.chbShow.TabIndex = 28;
            this.chbShow.Text = "显示查询条件";
            this.chbShow.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.label3.Location = new System.Drawing.Point(95, 195);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(227, 12);
            this.label3.TabIndex = 27;
            this.label3.Text = "百万级数据分文件导出，生成多个CSV文件";
            // 
            // txtBigExportNum
            // 
            this.txtBigExportNum.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtBigExportNum.DoubleValue = 1000000D;
            this.txtBigExportNum.Enabled = false;
            this.txtBigExportNum.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtBigExportNum.IntValue = 1000000;
            this.txtBigExportNum.Location = new System.Drawing.Point(21, 189);
            this.txtBigExportNum.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtBigExportNum.MinimumSize = new System.Drawing.Size(1, 16);
            this.txtBigExportNum.Name = "txtBigExportNum";
            this.txtBigExportNum.Padding = new System.Windows.Forms.Padding(5);
            this.txtBigExportNum.ShowText = false;
            this.txtBigExportNum.Size = new System.Drawing.Size(72, 24);
            this.txtBigExportNum.TabIndex = 26;
            this.txtBigExportNum.Text = "1000000";
            this.txtBigExportNum.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtBigExportNum.Watermark = "";
            this.txtBigExportNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBigExportNum_KeyPress);
            // 
            // cb_AutoColumnWidth
            // 
            this.cb_AutoColumnWidth.AutoSize = true;
            this.cb_AutoColumnWidth.Checked = true;
            this.cb_AutoColumnWidth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AutoColumnWidth.Location = new System.Drawing.Point(21, 161);
            this.cb_AutoColumnWidth.Name = "cb_AutoColumnWidth";
            this.cb_AutoColumnWidth.Size = new System.Drawing.Size(138, 16);
            this.cb_AutoColumnWidth.TabIndex = 24;
            this.cb_AutoColumnWidth.Text = "Excel表格自适应列宽";
            this.cb_AutoColumnWidth.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.label6.Location = new System.Drawing.Point(19, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(317, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "合并会消耗电脑性能且导出时间翻倍，请根据实际情况选择";
            // 
            // ckbFormatted
            // 
            this.ckbFormatted.AutoSize = true;
            this.ckbFormatted.Location = new System.Drawing.Point(21, 134);
            this.ckbFormatted.Name = "ckbFormatted";
            this.ckbFormatted.Size = new System.Drawing.Size(120, 16);
            this.ckbFormatted.TabIndex = 22;
            this.ckbFormatted.Text = "保存格式化的结果";
            this.ckbFormatted.UseVisualStyleBackColor = true;
            // 
            // ckbcludeTotals
            // 
            this.ckbcludeTotals.AutoSize = true;
            this.ckbcludeTotals.Location = new System.Drawing.Point(21, 105);
            this.ckbcludeTotals.Name = "ckbcludeTotals";
            this.ckbcludeTotals.Size = new System.Drawing.Size(96, 16);
            this.ckbcludeTotals.TabIndex = 21;
            this.ckbcludeTotals.Text = "包含合计信息";
            this.ckbcludeTotals.UseVisualStyleBackColor = true;
            // 
            // ckbMerg
            // 
            this.ckbMerg.AutoSize = true;
            this.ckbMerg.Location = new System.Drawing.Point(21, 34);
            this.ckbMerg.Name = "ckbMerg";
            this.ckbMerg.Size = new System.Drawing.Size(120, 16);
            this.ckbMerg.TabIndex = 20;
            this.ckbMerg.Text = "合并数据相同的行";
            this.ckbMerg.UseVisualStyleBackColor = true;
            this.ckbMerg.CheckedChanged += new System.EventHandler(this.ckbMerg_CheckedChanged);
            // 
            // cb_ExportImage
            // 
            this.cb_ExportImage.AutoSize = true;
            this.cb_ExportImage.Location = new System.Drawing.Point(21, 76);
            this.cb_ExportImage.Name = "cb_ExportImage";
            this.cb_ExportImage.Size = new System.Drawing.Size(114, 16);
            this.cb_ExportImage.TabIndex = 16;
            this.cb_ExportImage.Text = "导出图片到Excel";
            this.cb_ExportImage.UseVisualStyleBackColor = true;
            this.cb_ExportImage.CheckedChanged += new System.EventHandler(this.cb_ExportImage_CheckedChanged);
            // 
            // btn_ok
            // 
            this.btn_ok.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_ok.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_ok.Location = new System.Drawing.Point(130, 434);
            this.btn_ok.MinimumSize = new System.Drawing.Size(1, 1);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(80, 30);
            this.btn_ok.TabIndex = 18;
            this.btn_ok.Text = "确定";
            this.btn_ok.TipsFont = new System.Drawing.Font("宋体", 9F);
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancle
            // 
            this.btn_cancle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_cancle.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_cancle.Location = new System.Drawing.Point(230, 434);
            this.btn_cancle.MinimumSize = new System.Drawing.Size(1, 1);
            this.btn_cancle.Name = "btn_cancle";
            this.btn_cancle.Size = new System.Drawing.Size(80, 30);
            this.btn_cancle.TabIndex = 19;
            this.btn_cancle.Text = "取消";
            this.btn_cancle.TipsFont = new System.Drawing.Font("宋体", 9F);
            this.btn_cancle.Click += new System.EventHandler(this.btn_cancle_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 20;
            this.label1.Text = "导出行数：";
            // 
            // lblSumRow
            // 
            this.lblSumRow.AutoSize = true;
            this.lblSumRow.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.lblSumRow.Location = new System.Drawing.Point(90, 27);
            this.lblSumRow.Name = "lblSumRow";
            this.lblSumRow.Size = new System.Drawing.Size(63, 14);
            this.lblSumRow.TabIndex = 21;
            this.lblSumRow.Text = "1000000";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(194, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 22;
            this.label8.Text = "是否矩阵：";
            // 
            // lblIsMatrix
            // 
            this.lblIsMatrix.AutoSize = true;
            this.lblIsMatrix.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.lblIsMatrix.Location = new System.Drawing.Point(254, 27);
            this.lblIsMatrix.Name = "lblIsMatrix";
            this.lblIsMatrix.Size = new System.Drawing.Size(18, 12);
            this.lblIsMatrix.TabIndex = 23;
            this.lblIsMatrix.Text = "是";
            // 
            // lblModel2Check
            // 
            this.lblModel2Check.AutoSize = true;
            this.lblModel2Check.ForeColor = System.Drawing.Color.LightCoral;
            this.lblModel2Check.Location = new System.Drawing.Point(28, 404);
            this.lblModel2Check.Name = "lblModel2Check";
            this.lblModel2Check.Size = new System.Drawing.Size(365, 12);
            this.lblModel2Check.TabIndex = 24;
            this.lblModel2Check.Text = "当前报表缺少：矩阵列号、尺寸组、尺寸 所以不支持 <模式2> 导出";
            this.lblModel2Check.Visible = false;
            // 
            // ckbrow
            // 
            this.ckbrow.AutoSize = true;
            this.ckbrow.Location = new System.Drawing.Point(147, 34);
            this.ckbrow.Name = "ckbrow";
            this.ckbrow.Size = new System.Drawing.Size(84, 16);
            this.ckbrow.TabIndex = 29;
            this.ckbrow.Text = "按分类汇总";
            this.ckbrow.UseVisualStyleBackColor = true;
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(431, 483);
            this.Controls.Add(this.lblModel2Check);
            this.Controls.Add(this.lblIsMatrix);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblSumRow);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_cancle);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.uiPanel1);
            this.Controls.Add(this.uiGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出设置";
            this.Load += new System.EventHandler(this.ExportForm_Load);
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.uiPanel1.ResumeLayout(false);
            this.uiPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
