/*
 * Runs SQL against a SQLite file named on each call. GetDataSet opens a connection, loads every
 * row into a DataTable and closes it in one call. GetDataReader instead returns a live reader and
 * keeps its connection in openConnections for a later CloseConnection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CubeViewer.util
{
    /// <summary>
    /// Queries a local SQLite file. Readers keep their connection open until CloseConnection,
    /// which closes every connection opened for a reader since the last call.
    /// </summary>
    public class DBUtil
    {
        private readonly List<SQLiteConnection> openConnections = new List<SQLiteConnection>();

        public static SQLiteConnection Open(string dbFilePath)
        {
            // The path is placed unchanged into the connection string.
            SQLiteConnection conn = new SQLiteConnection($"Data Source={dbFilePath}");
            conn.Open();
            return conn;
        }

        public DataSet GetDataSet(string sql, string dbFilePath)
        {
            DataSet ds = new DataSet();
            using (SQLiteConnection conn = Open(dbFilePath))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                DataTable dt = new DataTable();
                // Load reads all rows, so the using blocks can close the reader and connection
                // before the data set is returned.
                dt.Load(reader);
                ds.Tables.Add(dt);
            }
            return ds;
        }

        public SQLiteDataReader GetDataReader(string sql, string dbFilePath)
        {
            SQLiteConnection conn = Open(dbFilePath);
            openConnections.Add(conn);
            return new SQLiteCommand(sql, conn).ExecuteReader();
        }

        public void CloseConnection()
        {
            foreach (SQLiteConnection conn in openConnections)
                conn.Dispose();
            // Clearing the list lets the same instance open and close further readers.
            openConnections.Clear();
        }
    }
}
