/*
 * Holds one size combination within a matrix. Each of its three parts has a fixed Chinese label, a
 * source column and the value read back from a query.
 */
namespace CubeViewer
{
    /// <summary>
    /// 表示一个尺寸组合，带矩阵
    /// </summary>
    public class GroupSize
    {
        public string MatrixNumberCN = "矩阵列号";
        public string MatrixNumberCol { get; set; }//表名.列名
        public string MatrixNumberValue { get; set; }//查询结果值，51
        public string GroupSizeNameCN = "尺寸组";
        public string GroupSizeNameCol { get; set; }//表名.列名
        public string GroupSizeNameValue { get; set; }//查询结果值，算式结果
        public string SizeCN = "尺寸";
        public string SizeCol { get; set; }//表名.列名
        public string SizeValue { get; set; }//查询结果值，算式结果
    }
}
