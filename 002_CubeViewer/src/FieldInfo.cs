/*
 * Plain data holders describing a report field. A FieldInfo may point to a MatrixInfo that names
 * the matrix, size-group and size columns. Neither type has any logic.
 */
using Newtonsoft.Json;

namespace CubeViewer
{
    /// <summary>
    /// 字段信息
    /// </summary>
    public class FieldInfo
    {
        private string fieldID;
       public string FieldID { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string ColumnName { get; set; }
        public string ColumnLink { get; set; }
        public int ReportColSort { get; set; }
        public string UserFact { get; set; }
        public string ValueName { get; set; }
        public string ValueFormat { get; set; }
        /// <summary>
        /// Stays null until assigned, so callers must check it before reading the matrix column
        /// names.
        /// </summary>
        public MatrixInfo matrixInfo { get; set; }
        public string extend { get; set; }
    }

    /// <summary>
    /// 矩阵信息
    /// </summary>
    public class MatrixInfo
    {
        public string MatrixColumnName { get; set; }
        public string SizeGroupColumnName { get; set; }
        public string SizeColumnName { get; set; }
    }
}
