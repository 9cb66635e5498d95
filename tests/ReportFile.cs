using System.Data.SQLite;
using System.IO;

namespace Tests
{
    // A small report data file: style and colour (V), size group and matrix number (H), size (P, the
    // matrix column); plain facts qty and amount, a formula fact price = amt/qty, and cost (sgrade 9)
    // hidden from users of grade Grade.
    public static class ReportFile
    {
        public const int Grade = 5;
        public const int Rows = 6;
        public const string ExportSql = "select B0,B1,B2,B3,B4,S0,S1 from ad_cxtab_data where 1=1";
        public const string GroupSumSql = "select B0,B1,B2,B3,B4,S0,S1 from (select b0,b1,b2,b3,b4,sum(s0) s0,sum(s1) s1 from ad_cxtab_data group by b0,b1,b2,b3,b4) where 1=1";
        // The query of a report that shows no matrix number: the matrix column, size, is its last column.
        public const string MatrixSql = "select B0,B1,B2,B4,S0,S1 from ad_cxtab_data where 1=1";
        public const string MatrixColumn = "B4", SizeGroupColumn = "B2", MatrixNumberColumn = "B3", SizeColumn = "B4";
        public const string Filters = "[{\"name\":\"日期\",\"value\":\"2024-01,2024-02\"}]";

        public static void Create(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
            using (var conn = new SQLiteConnection($"Data Source={path}"))
            using (var cmd = conn.CreateCommand())
            {
                conn.Open();
                cmd.CommandText = @"
create table ad_cxtab_dimension(id integer primary key, description text, position_ text, hidehtml text, orderno integer);
insert into ad_cxtab_dimension values (11,'款号','V','N',1),(12,'颜色','V','N',2),(21,'尺码组','H','N',1),(22,'矩阵号','H','N',2),(31,'尺码','P','N',1);
create table ad_cxtab_fact(id integer primary key, description text, function_ text, userfact text, valuename text, valueformat text, sgrade integer, orderno integer);
insert into ad_cxtab_fact values (1,'数量','sum','','qty','0',1,1),(2,'金额','sum','','amt','0.00',1,2),(3,'单价','','amt/qty','price','0.00',1,3),(4,'成本','sum','','cost','0.00',9,4);
create table ad_cxtab_data(B0 text, B1 text, B2 text, B3 text, B4 text, S0 real, S1 real, S2 real);
insert into ad_cxtab_data values ('A01','红','G1','1','S',1,10,5),('A01','红','G1','2','M',2,20,10),('A01','红','G1','2','M',3,30,15),
 ('A01','蓝','G1','3','L',4,40,20),('B02','黑','G2','1','XL',0,25,8),('B02','黑','G2','2','XXL',6,60,30);";
                cmd.ExecuteNonQuery();
            }
        }
    }
}
