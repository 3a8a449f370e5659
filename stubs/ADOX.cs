// Stand-in for ADOX (Microsoft ADO Ext. for DDL and Security), which DBCONN.Al_clear2 (src/DBCONN.PeriodClosing.cs)
// uses to delete a table and rename another. The database is the same SQLite file that the OleDb
// stand-in (stubs/OleDb.cs) opens; each call runs one statement on its own connection.
using System.Data.OleDb;

namespace ADOX
{
    public class Catalog
    {
        public Tables Tables { get; private set; }

        public void let_ActiveConnection(string connectionString) { Tables = new Tables(connectionString); }
    }

    public class Tables
    {
        readonly string connectionString;

        internal Tables(string connectionString) { this.connectionString = connectionString; }

        internal void Run(string sql)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                new OleDbCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public void Delete(object name) { Run("drop table " + name); }

        public Table this[object name] => new Table(this, name.ToString());
    }

    public class Table
    {
        readonly Tables tables;
        string name;

        internal Table(Tables tables, string name) { this.tables = tables; this.name = name; }

        public string Name
        {
            get { return name; }
            set { tables.Run("alter table " + name + " rename to " + value); name = value; }
        }
    }
}
