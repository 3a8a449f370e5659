// Stand-in for the maker's SQL Server servers (System.Data.SqlClient): e-tax invoice issue and
// credits (DBBILL, DBBILL_webcash), the road-name postcode search (DBZIP) and the member check
// (sql_connect). The SqlClient classes and members that the program calls, compiled into
// Program.exe (they win over System.Data's, warning CS0436), in the way stubs/OleDb.cs does for
// OleDb. Nothing goes over the network: a server is reachable only when the connection string's
// data source is this machine (the probe.xml server setting, 127.0.0.1). Each database
// (initial catalog) is an SQLite file beside the program, sqlserver.CATALOG.db, made on first
// open from its tables in sqlserver.CATALOG.sql (stubs/); a catalog without one turns the login
// away, as the member check (itopseed) does. User and password are not used. Only the
// SQL Server SQL that the program sends and SQLite lacks is rewritten (see SqlCommand.Translate).
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Compared with System.Data.SqlClient, the calls below do less or other than the real classes
    /// in the ways noted where they occur.
    /// </summary>
    public sealed class SqlException : DbException
    {
        internal SqlException(string message) : base(message) { }
    }

    public sealed class SqlConnection : IDisposable
    {
        internal SqliteConnection Db;

        public SqlConnection() { }
        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }
        public ConnectionState State => Db == null ? ConnectionState.Closed : ConnectionState.Open;

        public void Open()
        {
            DbConnectionStringBuilder settings = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string source = settings.ContainsKey("data source") ? settings["data source"].ToString().Trim() : "";
            string catalog = settings.ContainsKey("initial catalog") ? settings["initial catalog"].ToString().Trim() : "";
            if (source != "localhost" && !(IPAddress.TryParse(source, out IPAddress ip) && IPAddress.IsLoopback(ip)))
                throw new SqlException("A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. (" + source + ")");
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqlserver." + catalog);
            bool make = !File.Exists(path + ".db");
            if (make && !File.Exists(path + ".sql"))
                throw new SqlException("Cannot open database \"" + catalog + "\" requested by the login. The login failed.");
            Db = new SqliteConnection("Data Source=" + path + ".db");
            Db.Open();
            if (make)
                using (SqliteCommand c = new SqliteCommand(File.ReadAllText(path + ".sql"), Db)) c.ExecuteNonQuery();
        }

        public SqlTransaction BeginTransaction()
        {
            using (SqliteCommand c = new SqliteCommand("BEGIN", Db)) c.ExecuteNonQuery();
            return new SqlTransaction(this);
        }

        public void Close()
        {
            if (Db != null) Db.Dispose();
            Db = null;
        }

        public void Dispose() { Close(); }
    }

    public sealed class SqlTransaction
    {
        SqlConnection connection;
        internal SqlTransaction(SqlConnection connection) { this.connection = connection; }
        public SqlConnection Connection => connection;

        void End(string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, connection.Db)) c.ExecuteNonQuery();
            connection = null;
        }

        /// <summary>
        /// Once a transaction has ended, its connection is null, so a second Commit or Rollback
        /// throws NullReferenceException here; SqlClient throws InvalidOperationException because
        /// the transaction has completed.
        /// </summary>
        public void Commit() { End("COMMIT"); }
        public void Rollback() { End("ROLLBACK"); }
    }

    public sealed class SqlParameter
    {
        public SqlParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class SqlParameterCollection : List<SqlParameter>
    {
        public SqlParameter Add(string name, object value)
        {
            SqlParameter p = new SqlParameter(name, value);
            Add(p);
            return p;
        }
        public SqlParameter AddWithValue(string name, object value) { return Add(name, value); }
        /// <summary>
        /// A name that is not in the collection gives null here, unlike SqlClient, which throws
        /// IndexOutOfRangeException.
        /// </summary>
        public SqlParameter this[string name] => Find(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase));
    }

    public sealed class SqlCommand
    {
        // A quoted literal is set aside as \x01n\x02 while the text is rewritten.
        static readonly Regex Literal = new Regex("'(?:[^']|'')*'");
        static readonly Regex Mark = new Regex(@"\x01(\d+)\x02");

        public SqlCommand() { }
        public SqlCommand(string commandText, SqlConnection connection) { CommandText = commandText; Connection = connection; }

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        /// <summary>
        /// This property is never read. SqlClient refuses a command whose connection has a pending
        /// transaction unless the command carries that transaction; here every command simply runs
        /// inside whatever BEGIN is open.
        /// </summary>
        public SqlTransaction Transaction { get; set; }
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        /// <summary>
        /// The statement for SQLite. Parameters go by name, as SQL Server binds them; one given but not
        /// named in the text is left out.
        /// </summary>
        SqliteCommand Translate()
        {
            if (Connection == null || Connection.Db == null) throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            List<string> literals = new List<string>();
            string sql = Literal.Replace(CommandText, m => { literals.Add(m.Value); return "\x01" + (literals.Count - 1) + "\x02"; });
            // select @@IDENTITY after an insert (DBBILL).
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            // ISNULL(MAX(...),0) (DBBILL): SQLite's ifnull.
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            // + beside a quoted literal joins strings (DBZIP: @doro + '%'): SQLite's ||.
            sql = Regex.Replace(sql, @"\s*\+\s*(?=\x01)|(?<=\x02)\s*\+\s*", "||");
            sql = Mark.Replace(sql, m => literals[int.Parse(m.Groups[1].Value)]);

            SqliteCommand c = new SqliteCommand(sql, Connection.Db);
            foreach (SqlParameter p in Parameters)
                if (Regex.IsMatch(sql, Regex.Escape(p.ParameterName) + @"(?!\w)", RegexOptions.IgnoreCase))
                    c.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            return c;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = Translate()) return c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqlDataReader r = ExecuteReader()) return r.Read() ? r.GetValue(0) : null;
        }

        public SqlDataReader ExecuteReader()
        {
            SqliteCommand c = Translate();
            return new SqlDataReader(c, c.ExecuteReader());
        }
    }

    public sealed class SqlDataReader : DbDataReader
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader r;

        internal SqlDataReader(SqliteCommand command, SqliteDataReader reader) { this.command = command; r = reader; }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < r.FieldCount; i++)
                if (string.Equals(r.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        public override void Close() { r.Close(); command.Dispose(); }
        public override object GetValue(int i) => r.GetValue(i);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override Type GetFieldType(int i) => r.GetFieldType(i);
        public override bool Read() => r.Read();
        public override bool NextResult() => r.NextResult();
        public override bool IsClosed => r.IsClosed;
        public override bool HasRows => r.HasRows;
        public override int FieldCount => r.FieldCount;
        public override int RecordsAffected => r.RecordsAffected;
        public override int Depth => 0;
        public override object this[int i] => GetValue(i);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override string GetName(int i) => r.GetName(i);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        /// <summary>
        /// These getters convert the value, so, for example, GetInt32 on text "12" gives 12.
        /// SqlClient's typed getters throw InvalidCastException when the column's type does not
        /// match.
        /// </summary>
        public override bool GetBoolean(int i) => Convert.ToBoolean(GetValue(i));
        public override byte GetByte(int i) => Convert.ToByte(GetValue(i));
        public override char GetChar(int i) => Convert.ToChar(GetValue(i));
        public override short GetInt16(int i) => Convert.ToInt16(GetValue(i));
        public override int GetInt32(int i) => Convert.ToInt32(GetValue(i));
        public override long GetInt64(int i) => Convert.ToInt64(GetValue(i));
        public override float GetFloat(int i) => Convert.ToSingle(GetValue(i));
        public override double GetDouble(int i) => Convert.ToDouble(GetValue(i));
        public override decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i));
        public override DateTime GetDateTime(int i) => Convert.ToDateTime(GetValue(i));
        public override string GetString(int i) => Convert.ToString(GetValue(i));
        public override Guid GetGuid(int i) => (Guid)GetValue(i);
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(i, offset, buffer, bufferOffset, length);
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) => r.GetChars(i, offset, buffer, bufferOffset, length);
        public override Collections.IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override DataTable GetSchemaTable() => r.GetSchemaTable();
    }

    public sealed class SqlDataAdapter : DataAdapter
    {
        public SqlDataAdapter() { }
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }

        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            // Fill needs the connection already open, because Translate throws otherwise.
            // SqlClient's Fill opens a closed connection itself and closes it again afterwards.
            using (SqlDataReader r = SelectCommand.ExecuteReader()) return Fill(dataTable, r);
        }
    }
}
