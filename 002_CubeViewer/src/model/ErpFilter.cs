namespace CubeViewer.model
{
    /// <summary>
    /// One filter condition of the report, as the filter list's JSON gives it.
    /// </summary>
    public class ErpFilter
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
