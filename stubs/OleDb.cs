// Stand-in for System.Data.OleDb over SQLite (Mono.Data.Sqlite): Access's Jet engine does not
// exist here and Mono's own OleDb is not implemented. Only the members that the site calls.
// The Access SQL is turned into SQLite's: "select top n ..." becomes "... limit n", rnd(x)
// becomes random(), and parameters (? or @name) bind in the order they were added, as Jet binds.
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Each OleDbCommand builds a new SqliteCommand on every ExecuteReader, ExecuteNonQuery or
    /// Fill, from the converted SQL and the added values in order, on the connection's SQLite file.
    /// </summary>
    public enum OleDbType { VarChar }

    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            string file = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            file = file.Replace("|DataDirectory|", HttpRuntime.AppDomainAppPath + "App_Data/");
            sqlite = new SqliteConnection("Data Source=" + file);
        }

        public void Open() { sqlite.Open(); }

        public void Close() { sqlite.Close(); }

        internal static string ToSqlite(string sql)
        {
            // String literals are kept as they are; parameter markers become positional.
            sql = Regex.Replace(sql, @"'(?:[^']|'')*'|\?|@\w+", m => m.Value[0] == '\'' ? m.Value : "?");
            sql = Regex.Replace(sql, @"\brnd\s*\(\s*\w+\s*\)", "random()", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            return sql;
        }
    }

    public class OleDbParameter
    {
        public object Value;
    }

    public class OleDbParameterCollection
    {
        internal List<OleDbParameter> list = new List<OleDbParameter>();

        /// <summary>
        /// The name, type and size are ignored in this stub, unlike System.Data.OleDb, which keeps
        /// them on the parameter; only Value and the order of adding reach SQLite.
        /// </summary>
        public OleDbParameter Add(string name, OleDbType type, int size)
        {
            OleDbParameter p = new OleDbParameter();
            list.Add(p);
            return p;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = Add(name, OleDbType.VarChar, 0);
            p.Value = value;
            return p;
        }
    }

    public class OleDbCommand
    {
        private string sql;
        private OleDbConnection connection;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            this.sql = sql;
            this.connection = connection;
        }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand c = new SqliteCommand(OleDbConnection.ToSqlite(sql), connection.sqlite);
            foreach (OleDbParameter p in Parameters.list)
            {
                c.Parameters.Add(new SqliteParameter { Value = p.Value });
            }
            return c;
        }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(ToSqlite().ExecuteReader()); }

        public int ExecuteNonQuery() { return ToSqlite().ExecuteNonQuery(); }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

        public object this[string name] { get { return reader[name]; } }

        public bool Read() { return reader.Read(); }

        public void Close() { reader.Close(); }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand command;

        public OleDbDataAdapter(string sql, OleDbConnection connection) { command = new OleDbCommand(sql, connection); }

        public int Fill(DataSet ds) { return new SqliteDataAdapter(command.ToSqlite()).Fill(ds); }
    }
}
