/*
 * Exports rows to an Excel workbook through OLE DB. Connect opens the file and one shared command.
 * Columns are then registered with a numeric flag, and Make_column creates the sheet and builds an
 * INSERT prefix. After that, each Add_data or Add_data_grid call appends one row to that prefix,
 * so calls must follow that order. Failures in Close and in the row methods are appended to
 * err.log in the startup folder, while Connect and Make_column report failure only through their
 * return value.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
namespace selvalin
{
    public class DBCONN_EXCEL
    {
        OleDbConnection Econn;
        OleDbCommand Ecomm;
        private string filename = "";
        System.Collections.ArrayList Columns;
        /// <summary>
        /// Parallel to Columns: entry i holds "1" when column i is numeric (float), and any other
        /// value means text; Make_column and both row methods index it by column position.
        /// </summary>
        System.Collections.ArrayList ints;
        /// <summary>
        /// INSERT text ending in "VALUES(", built by Make_column; each row method copies it into
        /// CommandText and appends its placeholders.
        /// </summary>
        private string comm_header = "";
        /// <summary>
        /// Number of fields Add_data_grid reads from each DataRow; it stays 0 unless the caller
        /// sets it.
        /// </summary>
        public int columns_count = 0;
        public DBCONN_EXCEL()
        {
            Columns = new System.Collections.ArrayList();
            ints = new System.Collections.ArrayList();
        }
        public bool Connect(string file)
        {
            try
            {
                this.filename = file;
                // HDR=YES makes the first sheet row hold the column names.
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=YES'";
                Econn = new OleDbConnection(connectionString);
                Econn.Open();
                Ecomm = new OleDbCommand();
                Ecomm.Connection = Econn;
            }
            catch
            {
                return false;
            }
            return true;
        }
        public void Close()
        {
            try
            {
                Econn.Close();
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }
        }
        /// <summary>
        /// Pass "1" as intss to make the column numeric.
        /// </summary>
        public void Add_column1(string column, string intss)
        {
            Columns.Add(column);
            ints.Add(intss);
        }
        public void Add_column(string column)
        {
            Columns.Add(column);

        }
        /// <summary>
        /// Example: columns A (flag "1") and B (flag "0") give CREATE TABLE [Sheet1] ([A] float
        /// ,[B] nvarchar ) and INSERT INTO[Sheet1$]([A],[B]) VALUES(.
        /// </summary>
        public bool Make_column()
        {
            string S;
            try
            {
                S = "CREATE TABLE [Sheet1] (";
                comm_header = "INSERT INTO[Sheet1$](";
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (ints[i].ToString() == "1")
                    {
                        S += "[" + Columns[i] + "] float ,";
                    }
                    else
                    {
                        S += "[" + Columns[i] + "] nvarchar ,";
                    }
                    comm_header += "[" + Columns[i] + "],";
                }
                // Both Substring calls drop the comma left after the last column by the loop.
                S = S.Substring(0, S.Length - 1) + ")";
                comm_header = comm_header.Substring(0, comm_header.Length - 1) + ") VALUES(";

                Ecomm.CommandText = S;
                Ecomm.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            return true;
        }
        public void Add_data(ListViewItem li)
        {
            try
            {
                Ecomm.CommandText = comm_header;
                // Clearing first matters because the command object is reused for every row.
                Ecomm.Parameters.Clear();
                // One parameter and one placeholder per subitem; numeric columns go through decom
                // first.
                for (int i = 0; i < li.SubItems.Count; i++)
                {
                    if (ints[i].ToString() == "1")
                    {
                        Ecomm.Parameters.Add("@" + i, decom(li.SubItems[i].Text));
                    }
                    else
                    {
                        Ecomm.Parameters.Add("@" + i, li.SubItems[i].Text);
                    }
                    Ecomm.CommandText += "@" + i + ",";
                }
                // Drops the trailing comma and closes VALUES, e.g. VALUES(@0,@1).
                Ecomm.CommandText = Ecomm.CommandText.Substring(0, Ecomm.CommandText.Length - 1) + ")";
                Ecomm.ExecuteNonQuery();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }

        }
        public void Add_data_grid(DataRow li)
        {
            try
            {
                Ecomm.CommandText = comm_header;
                Ecomm.Parameters.Clear();
                // Reads exactly columns_count fields by position, whatever the DataRow holds.
                for (int i = 0; i < columns_count; i++)
                {
                    if (ints[i].ToString() == "1")
                    {
                        Ecomm.Parameters.Add( i.ToString(), decom(li[i].ToString()));
                    }
                    else
                    {
                        Ecomm.Parameters.Add( i.ToString(), li[i].ToString());
                    }

                    Ecomm.CommandText += "@" + i + ",";
                }
                Ecomm.CommandText = Ecomm.CommandText.Substring(0, Ecomm.CommandText.Length - 1) + ")";
                Ecomm.ExecuteNonQuery();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
        }
        /// <summary>
        /// Prepares numeric text: an empty value becomes "0" and commas are removed, so "1,234.5"
        /// becomes "1234.5"; the result is still a string.
        /// </summary>
        public string decom(string str)
        {
            if (str == "") return "0";
            return str.Replace(",", "");
        }

        #region Error Handling
        /// <summary>
        /// Timestamps the message and adds it as a row of table "log", column "list", in the XML
        /// file err.log; the existing file is read first so earlier entries are kept, and any
        /// failure while logging is ignored.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet dstExc = new DataSet();
                // On the first error there is no file yet, so the table and column are created
                // below.
                if ((new FileInfo(Application.StartupPath + "\\err.log")).Exists)
                {
                    dstExc.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!dstExc.Tables.Contains("log"))
                {
                    dstExc.Tables.Add("log");
                }
                if (!dstExc.Tables["log"].Columns.Contains("list"))
                {
                    dstExc.Tables["log"].Columns.Add("list");
                }

                DataRow er = dstExc.Tables["log"].NewRow();
                er["list"] = System.DateTime.Now.ToString() + "\n" + ee;
                dstExc.Tables["log"].Rows.Add(er);

                dstExc.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }
        #endregion
    }
}
