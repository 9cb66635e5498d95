using AxDynamiCubeLib;

namespace CubeViewer.ExportFlow
{
    /// <summary>
    /// Settings for one export, filled by the caller and read by CommonExport.
    /// </summary>
    public class ExportParameter
    {
        public AxDCube cube { get; set; }
        /// <summary>
        /// 报表ID
        /// </summary>
        public string reportId { get; set; }
        /// <summary>
        /// 导出的文件名，包括文件夹
        /// </summary>
        public string excelFileName { get; set; }
        /// <summary>
        /// Query that returns the data rows; its columns must be named B followed by a number for
        /// dimensions and S followed by a number for facts.
        /// </summary>
        public string exportSql { get; set; }
        /// <summary>
        /// Row count used for the progress step and the merge bound.
        /// </summary>
        public int dataCount { get; set; }
        /// <summary>
        /// Path of the local database file that every query reads.
        /// </summary>
        public string dbFilePath { get; set; }
        /// <summary>
        /// 报表名称
        /// </summary>
        public string tableName { get; set; }
        /// <summary>
        /// 是否启用合并
        /// </summary>
        public bool mergeEnable { get; set; }
        /// <summary>
        /// 是否自适应列宽
        /// </summary>
        public bool autoColumnWidth { get; set; }
        /// <summary>
        /// 交叉表列 名称
        /// </summary>
        public string matrixColumnName { get; set; }
        /// <summary>
        /// 是否导出图片
        /// </summary>
        public bool isExportImage { get; set; }
        /// <summary>
        /// 图片栏位
        /// </summary>
        public string imageColumn { get; set; }
        /// <summary>
        /// 图片服务器地址
        /// </summary>
        public string imageServerAddress { get; set; }
        /// <summary>
        /// Height handed to the image download; the picture is then shown at 60 by 60.
        /// </summary>
        public int imageHigh { get; set; }
        public int imageWidth { get; set; }
        public FileType fileType { get; set; }
        public GroupSize groupSize { get; set; }
        public bool includeTotals { get; set; }
        public int exportNumForCSV { get; set; }
        /// <summary>
        /// 是否导出过滤条件
        /// </summary>
        public bool isExportQueryTerm { get; set; }
        /// <summary>
        /// 过滤条件结果集
        /// </summary>
        public string filterDescriptionList { get; set; }
        /// <summary>
        /// 报表权限
        /// </summary>
        public int ad_cxtab_usr_sgrade { get; set; }

        public string groupBySum { get; set; }
    }
}
