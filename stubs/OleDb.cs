// Stand-in for the Jet OLE DB provider (System.Data.OleDb with Provider=Microsoft.Jet.OLEDB.4.0):
// the OleDb classes and members that the program calls, compiled into Program.exe (they win over
// System.Data's, warning CS0436). Each statement runs on SQLite through Mono.Data.Sqlite: the
// office database keeps its name (office.mdb) and is an SQLite file; the password in the connection
// string is not used. Only the Jet SQL that the program sends and SQLite lacks is rewritten (see Jet
// below), and the Access functions it uses are registered as SQLite functions.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Db;
        // Names of the DATETIME columns of every table, read when first needed (see Jet.Translate).
        internal HashSet<string> DateColumns;

        static OleDbConnection()
        {
            foreach (Type f in typeof(Jet).GetNestedTypes(Reflection.BindingFlags.NonPublic))
                if (f.IsSubclassOf(typeof(SqliteFunction))) SqliteFunction.RegisterFunction(f);
        }

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }
        public ConnectionState State => Db == null ? ConnectionState.Closed : ConnectionState.Open;

        public void Open()
        {
            // A connection whose Extended Properties name Excel (DBCONN_EXCEL.cs) opens an Excel
            // workbook, not an Access database: that stand-in takes over here (and in Close, and
            // for its [Sheet1$] names in Jet.Translate); every other connection is an SQLite file.
            string path = Regex.Match(ConnectionString, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            path = Regex.Replace(path.Replace('\\', '/'), "/{2,}", "/");
            if ((Db = OleDbExcel.Open(ConnectionString, path)) != null) { DateColumns = null; return; }
            Db = new SqliteConnection("Data Source=" + path);
            Db.Open();
            DateColumns = null;
        }

        public void Close()
        {
            OleDbExcel.Close(Db);
            if (Db != null) Db.Dispose();
            Db = null;
        }

        public void Dispose() { Close(); }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter Add(string name, object value)
        {
            OleDbParameter p = new OleDbParameter(name, value);
            Add(p);
            return p;
        }
        public OleDbParameter AddWithValue(string name, object value) { return Add(name, value); }
        public OleDbParameter this[string name] => Find(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase));
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand() { }
        public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            // Jet's "select * into New from Old" makes New with Old's columns and rows.
            Match into = Regex.Match(CommandText, @"^\s*select\s+\*\s+into\s+(\w+)\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (into.Success)
            {
                string create;
                using (SqliteCommand c = new SqliteCommand("select sql from sqlite_master where type='table' and name='" + into.Groups[2].Value + "' collate nocase", Connection.Db))
                    create = (string)c.ExecuteScalar();
                Run(Regex.Replace(create, @"^CREATE TABLE\s+(""[^""]*""|\[[^\]]*\]|`[^`]*`|\w+)", "CREATE TABLE " + into.Groups[1].Value));
                return Run("insert into " + into.Groups[1].Value + " select * from " + into.Groups[2].Value);
            }
            // Jet's "alter table T add a type, b type, ..." adds each column (DBCONN.SchemaUpgrade.cs); SQLite takes one a statement.
            Match add = Regex.Match(CommandText, @"^\s*alter\s+table\s+(\w+)\s+add\s+(.*,.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (add.Success)
            {
                foreach (string column in Regex.Split(add.Groups[2].Value, @",(?![^(]*\))")) Run("alter table " + add.Groups[1].Value + " add " + column.Trim());
                Connection.DateColumns = null;
                return 0;
            }
            return Jet.Execute(this, c => { using (c) return c.ExecuteNonQuery(); });
        }

        int Run(string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, Connection.Db)) return c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader()) return r.Read() ? r.GetValue(0) : null;
        }

        public OleDbDataReader ExecuteReader()
        {
            return Jet.Execute(this, c => new OleDbDataReader(c, c.ExecuteReader()));
        }
    }

    /// <summary>
    /// Rows as Jet gives them: DATETIME columns (and dates computed by max() and the like) as
    /// DateTime, numbers computed by an expression typed Double for Fill (SQLite types them row by
    /// row), column names matched in any case.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader r;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader) { this.command = command; r = reader; }

        bool IsDate(int i) => Regex.IsMatch(r.GetDataTypeName(i) ?? "", "DATE|TIME", RegexOptions.IgnoreCase);

        public override object GetValue(int i)
        {
            if (r.IsDBNull(i)) return DBNull.Value;
            if (IsDate(i)) return Jet.ParseDate(r.GetString(i));
            object v = r.GetValue(i);
            // max(adate) and the like have no declared type: Jet still gives a date.
            return (r.GetDataTypeName(i) ?? "") == "" && v is string s && Jet.Canonical.IsMatch(s) ? Jet.ParseDate(s) : v;
        }

        public override Type GetFieldType(int i)
        {
            if (IsDate(i)) return typeof(DateTime);
            Type t = r.GetFieldType(i);
            return (r.GetDataTypeName(i) ?? "") == "" && t == typeof(long) ? typeof(double) : t;
        }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < r.FieldCount; i++)
                if (string.Equals(r.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, r.FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override void Close() { r.Close(); command.Dispose(); }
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
        public override string GetString(int i) => (string)GetValue(i);
        public override Guid GetGuid(int i) => (Guid)GetValue(i);
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(i, offset, buffer, bufferOffset, length);
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) => r.GetChars(i, offset, buffer, bufferOffset, length);
        public override Collections.IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override DataTable GetSchemaTable() => r.GetSchemaTable();
    }

    public sealed class OleDbDataAdapter : DataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            using (OleDbDataReader r = SelectCommand.ExecuteReader()) return Fill(dataTable, r);
        }
    }

    /// <summary>
    /// Jet SQL on SQLite. Jet runs one statement per command. Its parameters are the names in the text
    /// that are no column (@name, or any other unknown name) and each ?; they take the values added,
    /// in the order of their first appearance, whatever the names: a name used twice is one parameter
    /// (DBCONN3.BusinessStatus.cs, DBCONN5.BuySaleLedger.cs add @office1/@office2 once for two uses each), and values added
    /// beyond the parameters are left unused (DBCONN.CarryForward.cs). Dates are kept as text 'yyyy-MM-dd
    /// HH:mm:ss' so that they compare in order; a value given for a DATETIME column (parameter or
    /// quoted literal) is turned into that form, as Jet turns it into a date.
    /// </summary>
    static class Jet
    {
        internal static readonly Regex Canonical = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$");
        // A quoted literal is set aside as \x01n\x02 while the text is rewritten.
        static readonly Regex Literal = new Regex("'(?:[^']|'')*'");
        static readonly Regex Mark = new Regex(@"\x01(\d+)\x02");
        static readonly Regex Slot = new Regex(@"(?<!@)@\w+|\?|\x01\d+\x02");

        internal static DateTime ParseDate(string s) => DateTime.Parse(s.Trim().TrimEnd('Z'), CultureInfo.CurrentCulture);
        internal static string Canon(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        internal static T Execute<T>(OleDbCommand command, Func<SqliteCommand, T> run)
        {
            List<string> unknown = new List<string>();
            SqliteException first = null;
            while (true)
            {
                SqliteCommand c = Translate(command, unknown);
                try
                {
                    return run(c);
                }
                catch (SqliteException e)
                {
                    c.Dispose();
                    // Jet takes a name that is no column for a parameter (e.g. "between @product1
                    // and product2" in DBCONN5.SalesSummary.cs).
                    Match m = Regex.Match(e.Message, @"no such column: ([\w.]+)\s*$");
                    if (!m.Success || unknown.Contains(m.Groups[1].Value)) throw first ?? e;
                    first = first ?? e;
                    unknown.Add(m.Groups[1].Value);
                }
            }
        }

        static SqliteCommand Translate(OleDbCommand command, List<string> unknown)
        {
            List<string> literals = new List<string>();
            string sql = Literal.Replace(command.CommandText, m => { literals.Add(m.Value); return "\x01" + (literals.Count - 1) + "\x02"; });
            foreach (string name in unknown)
                sql = Regex.Replace(sql, @"(?<![.@\w])" + Regex.Escape(name) + @"\b", "@" + name.Replace('.', '_'));
            // Jet reads "o_num=0and ..." (DBCONN5.SalesPrices.cs): a number runs up to the first letter.
            sql = Regex.Replace(sql, @"(?<![\w.])(\d+(?:\.\d+)?)(?=[A-Za-z_])(?![eE][+-]?\d)", "$1 ");

            // select @@IDENTITY: the autonumber of the connection's last insert.
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = OleDbExcel.Sheets(command.Connection.Db, sql);
            // select top n ... (DBCONN.cs, DBCONN.Lookups.cs, DBCONN.SchemaUpgrade.cs, DBCONN3.BondDebt.cs).
            sql = Regex.Replace(sql, @"^(\s*select\s+)top\s+(\d+)\s+(.*)$", "$1$3 LIMIT $2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // update New_tax,Admin set ... where ... (DBCONN.TaxIssue.cs): SQLite's UPDATE ... FROM.
            Match u = Regex.Match(sql, @"^\s*update\s+(\w+)\s*,\s*(\w+)\s+set\s+(.*?)(\s+where\s+.*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (u.Success)
                sql = "update " + u.Groups[1].Value + " set " + Regex.Replace(Regex.Replace(u.Groups[3].Value, @"\b" + u.Groups[1].Value + @"\.", "", RegexOptions.IgnoreCase), @"=\s*([A-Za-z_]\w*)\s*(?=,|$)", "=" + u.Groups[2].Value + ".$1")
                    + " from " + u.Groups[2].Value + u.Groups[4].Value;
            // Jet has no comments: "baremain-" + a negative number (DBCONN.CarryForward.cs) is a double minus.
            sql = sql.Replace("--", "- -");
            // Jet's + joins strings: a + beside a quoted literal or a CStr(...) is SQLite's ||.
            sql = Regex.Replace(sql, @"\s*\+\s*(?=\x01|cstr\s*\()|(?<=\x02|\bcstr\s*\([^()]*\))\s*\+\s*", "||", RegexOptions.IgnoreCase);
            // IsNull and Left are SQLite keywords, so their functions go by other names.
            sql = Regex.Replace(sql, @"\b(IsNull|Left)\s*\(", "Jet$1(", RegexOptions.IgnoreCase);
            sql = NameColumns(ExpandStar(sql, command.Connection.Db));

            SqliteCommand c = new SqliteCommand { Connection = command.Connection.Db };
            Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            string text = sql;
            sql = Slot.Replace(text, m =>
            {
                string column = ColumnOf(text, m.Index);
                bool date = column != null && DateColumns(command.Connection).Contains(column);
                if (m.Value[0] == '\x01')
                {
                    string literal = literals[int.Parse(m.Value.Trim('\x01', '\x02'))];
                    return date && DateTime.TryParse(literal.Trim('\'').Trim().TrimEnd('Z'), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime d)
                        ? "'" + Canon(d) + "'" : m.Value;
                }
                if (names.TryGetValue(m.Value, out int k)) return "@p" + k;
                k = c.Parameters.Count;
                if (m.Value != "?") names[m.Value] = k;
                if (k >= command.Parameters.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
                object v = command.Parameters[k].Value ?? DBNull.Value;
                if (v is DateTime) v = Canon((DateTime)v);
                else if (date && v is string) v = Canon(ParseDate((string)v));
                c.Parameters.Add(new SqliteParameter("@p" + k, v));
                return "@p" + k;
            });
            c.CommandText = Mark.Replace(sql, m => literals[int.Parse(m.Groups[1].Value)]);
            if (Regex.IsMatch(sql, @"^\s*(create|alter|drop)\b", RegexOptions.IgnoreCase)) command.Connection.DateColumns = null;
            return c;
        }

        /// <summary>
        /// "select * from (Call AS ca left join Bank AS in_bk ...)" lists every column of each aliased
        /// table in turn, so that NameColumns can name the shared ones "ca.atype", "in_bk.baname" as Jet
        /// does (DBCONN2.PurchaseStatement.cs, DBCONN2.CollectionPayment.cs). Only a join of plain tables is expanded.
        /// </summary>
        static string ExpandStar(string sql, SqliteConnection db)
        {
            Match star = Regex.Match(sql, @"^\s*select\s+\*\s+from\s+", RegexOptions.IgnoreCase);
            if (!star.Success || Regex.IsMatch(sql.Substring(star.Length), @"\(\s*select\b", RegexOptions.IgnoreCase)) return sql;
            List<string> columns = new List<string>();
            MatchCollection tables = Regex.Matches(sql.Substring(star.Length), @"\b(\w+)\s+as\s+(\w+)", RegexOptions.IgnoreCase);
            if (tables.Count < 2) return sql;
            foreach (Match t in tables)
            {
                using (SqliteCommand info = new SqliteCommand("pragma table_info(" + t.Groups[1].Value + ")", db))
                using (SqliteDataReader r = info.ExecuteReader())
                    while (r.Read()) columns.Add(t.Groups[2].Value + "." + r["name"]);
            }
            return sql.Substring(0, star.Index) + "select " + string.Join(",", columns) + " from " + sql.Substring(star.Length);
        }

        /// <summary>
        /// Jet names two selected columns of the same name after their tables: "select bs.total_price,
        /// sy.total_price" gives "bs.total_price" and "sy.total_price" (DBCONN2.ItemizedLedger.cs, DBCONN2.PartnerLedger.cs).
        /// </summary>
        static string NameColumns(string sql)
        {
            Match select = Regex.Match(sql, @"^\s*select\s+", RegexOptions.IgnoreCase);
            if (!select.Success) return sql;
            List<int> starts = new List<int> { select.Length };
            int depth = 0, end = sql.Length;
            foreach (Match t in Regex.Matches(sql.Substring(select.Length), @"[(),]|\bfrom\b", RegexOptions.IgnoreCase))
            {
                if (t.Value == "(") depth++;
                else if (t.Value == ")") depth--;
                else if (depth > 0) continue;
                else if (t.Value == ",") starts.Add(select.Length + t.Index + 1);
                else { end = select.Length + t.Index; break; }
            }
            starts.Add(end + 1);
            List<string> items = new List<string>(), names = new List<string>();
            for (int i = 0; i + 1 < starts.Count; i++)
            {
                items.Add(sql.Substring(starts[i], starts[i + 1] - 1 - starts[i]));
                names.Add(Regex.Match(items[i], @"(\w+)\s*$").Groups[1].Value.ToLowerInvariant());
            }
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Match q = Regex.Match(items[i], @"^\s*(\w+\.\w+)\s*$");
                if (q.Success && names.FindAll(n => n == names[i]).Count > 1)
                    sql = sql.Insert(starts[i + 1] - 1, " AS \"" + q.Groups[1].Value + "\" ");
            }
            return sql;
        }

        /// <summary>
        /// The column that a value at pos in the text is given for: "col = v", "col between v and v",
        /// or the matching column of "insert into T(cols) values(...)"; null if none.
        /// </summary>
        static string ColumnOf(string sql, int pos)
        {
            string before = sql.Substring(0, pos);
            Match m = Regex.Match(before, @"(\w+)(?:\s*(?:<>|<=|>=|=|<|>)\s*|\s+between\s+(?:\S+\s+and\s+)?)$", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            if (m.Success) return m.Groups[1].Value;
            m = Regex.Match(before, @"^\s*insert\s+into\s+\w+\s*\(([^)]*)\)\s*values\s*\(", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            int depth = 0, index = 0;
            for (int k = m.Length; k < pos; k++)
            {
                if (sql[k] == '(') depth++;
                else if (sql[k] == ')') depth--;
                else if (sql[k] == ',' && depth == 0) index++;
            }
            string[] columns = m.Groups[1].Value.Split(',');
            return depth == 0 && index < columns.Length ? columns[index].Trim() : null;
        }

        static HashSet<string> DateColumns(OleDbConnection connection)
        {
            if (connection.DateColumns != null) return connection.DateColumns;
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (SqliteCommand c = new SqliteCommand("select p.name, p.type from sqlite_master m, pragma_table_info(m.name) p where m.type='table'", connection.Db))
            using (SqliteDataReader r = c.ExecuteReader())
                while (r.Read())
                    if (Regex.IsMatch(r.GetString(1), "DATE|TIME", RegexOptions.IgnoreCase)) names.Add(r.GetString(0));
            return connection.DateColumns = names;
        }

        static bool Null(object v) => v == null || v is DBNull;

        // The Access functions that the program's SQL calls. A function must not throw (it runs
        // inside SQLite), so a value it cannot read gives Null.

        /// <summary>CDate('...') and CDate(@p) beside DATETIME columns (DBCONN*.cs).</summary>
        [SqliteFunction(Name = "cdate", Arguments = 1, FuncType = FunctionType.Scalar)]
        class CDate : SqliteFunction
        {
            public override object Invoke(object[] a) =>
                !Null(a[0]) && DateTime.TryParse(Convert.ToString(a[0]).Trim().TrimEnd('Z'), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime d)
                    ? Canon(d) : (object)DBNull.Value;
        }

        /// <summary>CStr(number) in joins and lists (DBCONN.cs, DBCONN.SlipLoad.cs, DBCONN2.CollectionPayment.cs, DBCONN2.PartnerLedger.cs),
        /// CStr(t_date) like 'yyyy-MM-%' (DBCONN.Statements.cs): a date prints as the system's date.</summary>
        [SqliteFunction(Name = "cstr", Arguments = 1, FuncType = FunctionType.Scalar)]
        class CStr : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                string s = Convert.ToString(a[0]);
                if (!Canonical.IsMatch(s)) return s;
                DateTime d = ParseDate(s);
                return d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString();
            }
        }

        /// <summary>CInt(C.innum) in a join (DBCONN.CarryForward.cs).</summary>
        [SqliteFunction(Name = "cint", Arguments = 1, FuncType = FunctionType.Scalar)]
        class CInt : SqliteFunction
        {
            public override object Invoke(object[] a) =>
                double.TryParse(Convert.ToString(a[0]), out double d) ? (long)Math.Round(d) : (object)DBNull.Value;
        }

        /// <summary>Format(x, 0) (DBCONN.Lookups.cs, DBCONN.SlipLoad.cs, DBCONN.CarryForward.cs, DBCONN3.*, DBCONN5.*): the number
        /// as text in that format. Takes the place of SQLite's own format(), which is printf.</summary>
        [SqliteFunction(Name = "format", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Format : SqliteFunction
        {
            public override object Invoke(object[] a) =>
                Null(a[0]) ? DBNull.Value
                : double.TryParse(Convert.ToString(a[0]), out double d) ? d.ToString(Convert.ToString(a[1])) : a[0];
        }

        /// <summary>IIf(cond, x) with no false part is Null when cond is false (DBCONN.SlipLoad.cs); SQLite's
        /// own iif() takes the three-part IIf.</summary>
        [SqliteFunction(Name = "iif", Arguments = 2, FuncType = FunctionType.Scalar)]
        class IIf : SqliteFunction
        {
            public override object Invoke(object[] a) =>
                double.TryParse(Convert.ToString(a[0]), out double d) && d != 0 ? a[1] : DBNull.Value;
        }

        /// <summary>IsNull(x) (IIf(IsNull(...),0,...) all through the reports).</summary>
        [SqliteFunction(Name = "JetIsNull", Arguments = 1, FuncType = FunctionType.Scalar)]
        class IsNull : SqliteFunction
        {
            public override object Invoke(object[] a) => Null(a[0]) ? 1L : 0L;
        }

        /// <summary>Len(column) in "group by len(...)" (DBCONN.Lookups.cs).</summary>
        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Len : SqliteFunction
        {
            public override object Invoke(object[] a) => Null(a[0]) ? DBNull.Value : (object)(long)Convert.ToString(a[0]).Length;
        }

        /// <summary>Left(call_option, 10) between CDate(..) and CDate(..) (DBCONN2.BillReports.cs). Jet compares a
        /// text that reads as a date with a date as dates: such a text is given in the stored date form.</summary>
        [SqliteFunction(Name = "JetLeft", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Left : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                string s = Convert.ToString(a[0]);
                s = s.Substring(0, Math.Min(s.Length, Convert.ToInt32(a[1])));
                return Regex.IsMatch(s, @"^\d{4}-\d\d-\d\d$") ? s + " 00:00:00" : s;
            }
        }
    }
}
