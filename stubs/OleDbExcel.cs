// Stand-in for Jet's Excel driver (a Jet OLE DB connection whose Extended Properties name Excel,
// as DBCONN_EXCEL opens one): the workbook's sheets are loaded into an in-memory SQLite database,
// the OleDb stand-in (stubs/OleDb.cs) runs the statements on it as on the office database, and
// Close writes the sheets back to a real .xls file through NPOI. A sheet is a table: its first row
// holds the column names (HDR=YES) and each further row is a record. Jet addresses a sheet made by
// CREATE TABLE [Name] as [Name$] too.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    static class OleDbExcel
    {
        sealed class Book
        {
            internal string Path;
            internal long Version, Changes;
        }

        static readonly ConditionalWeakTable<SqliteConnection, Book> books = new ConditionalWeakTable<SqliteConnection, Book>();

        static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

        /// <summary>
        /// For a connection string whose Extended Properties name Excel: a new in-memory database
        /// holding the sheets of the workbook at path (none when the file does not exist yet).
        /// Otherwise null, and the connection is an Access database.
        /// </summary>
        internal static SqliteConnection Open(string connectionString, string path)
        {
            if (!Regex.IsMatch(connectionString, @"Extended Properties\s*=\s*['""]?[^;'""]*Excel", RegexOptions.IgnoreCase)) return null;
            SqliteConnection db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            if (File.Exists(path))
            {
                IWorkbook workbook;
                using (FileStream file = File.OpenRead(path)) workbook = new HSSFWorkbook(file);
                for (int s = 0; s < workbook.NumberOfSheets; s++) Load(db, workbook.GetSheetAt(s));
            }
            books.Add(db, new Book { Path = path, Version = Scalar(db, "PRAGMA schema_version"), Changes = Scalar(db, "select total_changes()") });
            return db;
        }

        /// <summary>A sheet becomes a table: float columns where every cell is a number, nvarchar otherwise.</summary>
        static void Load(SqliteConnection db, ISheet sheet)
        {
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            if (header == null || header.LastCellNum <= 0) return;
            List<string> names = new List<string>();
            for (int c = 0; c < header.LastCellNum; c++)
            {
                string name = header.GetCell(c) == null ? "" : header.GetCell(c).ToString().Trim();
                names.Add(name == "" ? "F" + (c + 1) : name);
            }
            List<object[]> rows = new List<object[]>();
            bool[] text = new bool[names.Count];
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                object[] values = new object[names.Count];
                for (int c = 0; c < names.Count; c++)
                {
                    ICell cell = row.GetCell(c);
                    CellType type = cell == null ? CellType.Blank : cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                    if (type == CellType.Numeric) values[c] = cell.NumericCellValue;
                    else if (type == CellType.Blank) values[c] = DBNull.Value;
                    else { values[c] = type == CellType.Boolean ? cell.BooleanCellValue.ToString() : cell.StringCellValue; text[c] = true; }
                }
                rows.Add(values);
            }
            List<string> columns = new List<string>();
            for (int c = 0; c < names.Count; c++) columns.Add(Quote(names[c]) + (text[c] ? " nvarchar" : " float"));
            Run(db, "CREATE TABLE " + Quote(sheet.SheetName) + " (" + string.Join(",", columns) + ")");
            foreach (object[] values in rows)
            {
                using (SqliteCommand insert = new SqliteCommand(db))
                {
                    List<string> marks = new List<string>();
                    for (int c = 0; c < values.Length; c++)
                    {
                        marks.Add("@p" + c);
                        insert.Parameters.Add(new SqliteParameter("@p" + c, values[c]));
                    }
                    insert.CommandText = "INSERT INTO " + Quote(sheet.SheetName) + " VALUES(" + string.Join(",", marks) + ")";
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>[Name$] (the sheet) is the table Name on an Excel connection; other SQL is left as it is.</summary>
        internal static string Sheets(SqliteConnection db, string sql)
        {
            return db != null && books.TryGetValue(db, out Book book) ? Regex.Replace(sql, @"\[([^\]]*)\$\]", "[$1]") : sql;
        }

        /// <summary>
        /// Before an Excel connection closes: when a sheet was made or a row written, the workbook
        /// is written to its file, one sheet per table, numbers as numeric cells.
        /// </summary>
        internal static void Close(SqliteConnection db)
        {
            if (db == null || !books.TryGetValue(db, out Book book)) return;
            books.Remove(db);
            if (Scalar(db, "select total_changes()") == book.Changes && Scalar(db, "PRAGMA schema_version") == book.Version) return;
            HSSFWorkbook workbook = new HSSFWorkbook();
            List<string> tables = new List<string>();
            using (SqliteCommand c = new SqliteCommand("select name from sqlite_master where type='table' order by rowid", db))
            using (SqliteDataReader r = c.ExecuteReader())
                while (r.Read()) tables.Add(r.GetString(0));
            foreach (string table in tables)
            {
                ISheet sheet = workbook.CreateSheet(table);
                using (SqliteCommand c = new SqliteCommand("select * from " + Quote(table), db))
                using (SqliteDataReader r = c.ExecuteReader())
                {
                    IRow header = sheet.CreateRow(0);
                    for (int i = 0; i < r.FieldCount; i++) header.CreateCell(i).SetCellValue(r.GetName(i));
                    for (int n = 1; r.Read(); n++)
                    {
                        IRow row = sheet.CreateRow(n);
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            object v = r.GetValue(i);
                            if (v is DBNull) continue;
                            if (v is double || v is long || v is int || v is decimal) row.CreateCell(i).SetCellValue(Convert.ToDouble(v));
                            else row.CreateCell(i).SetCellValue(Convert.ToString(v));
                        }
                    }
                }
            }
            using (FileStream file = File.Create(book.Path)) workbook.Write(file);
        }

        static long Scalar(SqliteConnection db, string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, db)) return Convert.ToInt64(c.ExecuteScalar());
        }

        static void Run(SqliteConnection db, string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, db)) c.ExecuteNonQuery();
        }
    }
}
