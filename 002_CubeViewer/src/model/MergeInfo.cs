namespace CubeViewer.model
{
    /// <summary>
    /// The open run of equal labels in one sheet column, merged once the label changes.
    /// </summary>
    public class MergeInfo
    {
        public string ColumnName { get; set; }
        public int FirstRow { get; set; }
        public int FirstColumn { get; set; }
        public int TotalRows { get; set; }
        public int TotalColumns { get; set; }
    }
}
