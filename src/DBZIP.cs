/*
 * Looks up postal addresses in two sources. runs searches the Post table of zip.mdb, a local
 * Access file in the startup folder, by part of a dong name. runs_doro searches a zipcode table on
 * the SQL Server at DBCONN.server by the start of a road name. The constructor opens both
 * connections and runs zip.sql through Db_make when zip.mdb was absent before Open. Both searches
 * clear and refill the shared dt, whose single zipcode column holds one display string per
 * address, and return that same table, so each search replaces what the previous one returned.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace selvalin
{
    public class DBZIP
    {
        public DataTable dt;////검색결과 테이블
        public DataTable dt_doro;////검색결과 테이블(도로명)

        public DataColumn dc;////우편번호

        public DataColumn dc_doro;////우편번호(도로명)

        /// <summary>
        /// Both searches use this field for the row being filled.
        /// </summary>
        public DataRow dr;

        OleDbConnection conn;
        OleDbCommand com;
        OleDbDataReader reader;
        SqlConnection Sqlconn;
        SqlCommand Sqlcom;
        SqlDataReader Sqlreader;

        public DBZIP()
        {
            try
            {
                conn = new OleDbConnection();
                // The Jet 4.0 OLE DB provider exists only as a 32-bit component, so this
                // connection opens only in a 32-bit process.
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath.ToString() + "\\zip.mdb";
                dt = new DataTable("zip");
                dt_doro = new DataTable("zip");

                dc = new DataColumn("zipcode", Type.GetType("System.String"));
                dc_doro = new DataColumn("zipcode", Type.GetType("System.String"));

                dt.Columns.Add(dc);
                dt_doro.Columns.Add(dc_doro);

                // zip.mdb가 없으면 프로그램 폴더의 zip.sql로 만든다.
                bool make = !File.Exists(Application.StartupPath.ToString() + "\\zip.mdb");
                conn.Open();
                if (make) Db_make();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            // The SQL Server connection has its own try, so a failure there leaves the local
            // lookup ready. Connect Timeout=1 caps the wait for an unreachable server at one
            // second, and runs_doro reopens a closed Sqlconn.
            try
            {

                string Constr = "workstation id=zip_probe;packet size=4096;user id=<USER>;data source=\"" + DBCONN.server + "\";persist security info=True;Connect Timeout=1;initial catalog=zip_probe;password=\"<PASSWORD>\"";
                Sqlconn = new SqlConnection();
                Sqlcom = new SqlCommand();
                Sqlconn.ConnectionString = Constr;

                Sqlconn.Open();
                Sqlcom.Connection = Sqlconn;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            
        }

        /// <summary>
        /// zip.sql을 한 문장씩 실행하여 열린 zip.mdb에 Post 표와 그 줄들을 만든다.
        /// </summary>
        void Db_make()
        {
            OleDbCommand make = new OleDbCommand();
            make.Connection = conn;
            string sql = File.ReadAllText(Application.StartupPath.ToString() + "\\zip.sql");
            // Statements are split only at a semicolon that ends a line, so a semicolon inside a
            // line stays in its statement. Jet runs one statement per command, hence the loop.
            foreach (string statement in sql.Split(new string[] { ";\n", ";\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string text = statement.Trim();
                // 주석 줄은 건너뛴다.
                while (text.StartsWith("--"))
                {
                    // Only comment lines before the statement are removed: "-- a\nCREATE TABLE
                    // ..." leaves "CREATE TABLE ...", while a "--" line further down stays in the
                    // text.
                    int end = text.IndexOf('\n');
                    text = end < 0 ? "" : text.Substring(end + 1).Trim();
                }
                if (text.TrimEnd(';') == "") continue;
                // A trailing ';', such as on the file's last statement, is cut off before the
                // statement runs.
                make.CommandText = text.TrimEnd(';');
                // A failing statement throws to the constructor, which logs it, and the later
                // statements are not run.
                make.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each connection is closed only when it is open, and any error is swallowed.
        /// </summary>
        public void CloseDb()
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                if (Sqlconn.State == ConnectionState.Open)
                {
                    Sqlconn.Close();
                }
            }
            catch { }
            
        }

        /// <summary>
        /// Matches road names that start with doro; null is searched as empty, which matches every
        /// row. Each row is formatted as "(zip)si gu road bldg1-bldg2 [dong_bub, nm_bldg]". A
        /// six-digit code is split after its third digit, so "123456" shows as "(123-456)".
        /// </summary>
        public DataTable runs_doro(string doro)
        {
            try
            {
                dt.Rows.Clear();
                // A connection that is not open, including a broken one, is closed before
                // reopening, since a broken connection must be closed first.
                if (Sqlconn.State != ConnectionState.Open)
                {
                    Sqlconn.Close();
                    Sqlconn.Open();
                }
                Sqlcom.Connection = Sqlconn;
                string query = "SELECT zipcode, si, gu, nm_doro, bldg1, bldg2 ,dong_bub, nm_bldg FROM zipcode WHERE nm_doro Like @doro + '%'";
                Sqlcom.CommandText = query;
                Sqlcom.Parameters.Clear();
                Sqlcom.Parameters.AddWithValue("@doro", doro ?? "");
                // The reader must be closed before the shared command runs again; on an exception
                // the whole connection is closed instead, and the next search reopens it.
                Sqlreader = Sqlcom.ExecuteReader();

                while (Sqlreader.Read())
                {
                    // A null zip code shows the no-result message and stops reading; rows added
                    // before it stay in dt.
                    if (Sqlreader.IsDBNull(0))
                    {
                        MessageBox.Show("검색 결과가 없습니다.\n다시 확인하고 입력해 주십시요.");
                        break;
                    }

                    dr = dt.NewRow();
                    if (Sqlreader[0].ToString().Length == 6)
                    {
                        dr["zipcode"] = "(" + Sqlreader[0].ToString().Substring(0, 3) + "-" + Sqlreader[0].ToString().Substring(3) +
                                        ")" + Sqlreader[1].ToString() + " " + Sqlreader[2].ToString() + " " + Sqlreader[3].ToString() + " " + Sqlreader[4].ToString() + "-" + Sqlreader[5].ToString() + 
                                        " [" + Sqlreader[6].ToString() + ", " + Sqlreader[7].ToString() + "]";

                    }
                    else
                    {
                        dr["zipcode"] = "(" + Sqlreader[0].ToString() + ")" + Sqlreader[1].ToString() + " " + Sqlreader[2].ToString() + " " +
                                        Sqlreader[3].ToString() + " " + Sqlreader[4].ToString() + "-" + Sqlreader[5].ToString() + 
                                        " [" + Sqlreader[6].ToString() + ", " + Sqlreader[7].ToString() + "]";
                    }
                    dt.Rows.Add(dr);
                }

                Sqlreader.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                if (Sqlconn.State.ToString() == "Open")
                {
                    Sqlconn.Close();
                }
            }

            return dt;
        }
        
        public DataTable runs(string dong)
        {
            try
            {
                dt.Rows.Clear();
                if (conn.State != ConnectionState.Open)
                {
                    conn.Close();
                    conn.Open();
                }

                // A new command is made on each call, so no parameters linger from earlier
                // searches.
                com = new OleDbCommand();
                com.Connection = conn;

                com.Parameters.Add("@Dong", dong);
                string query = "SELECT Zip,Sido,Gugun,Dong,Lee,Detail,Bunji FROM Post WHERE Dong Like '%'+@dong+'%'";

                com.CommandText = query;
                reader = com.ExecuteReader();

                while (reader.Read())
                {
                    if (reader.IsDBNull(0))
                    {
                        MessageBox.Show("검색 결과가 없습니다.\n다시 확인하고 입력해 주십시요.");
                        break;
                    }

                    dr = dt.NewRow();
                    if (reader[0].ToString().Length == 6)
                    {
                        dr["zipcode"] = "(" + reader[0].ToString().Substring(0, 3) + "-" + reader[0].ToString().Substring(3) + ")" + reader[1].ToString() + " " + reader[2].ToString() + " " + reader[3].ToString() + " " + reader[4].ToString() + " " + reader[5].ToString() + " " + reader[6].ToString();
                    }
                    else
                    {
                        dr["zipcode"] = "(" + reader[0].ToString() + ")" + reader[1].ToString() + " " + reader[2].ToString() + " " + reader[3].ToString() + " " + reader[4].ToString() + " " + reader[5].ToString() + " " + reader[6].ToString();
                    }
                    dt.Rows.Add(dr);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                // On any error the local connection is closed and is reopened by the next call.
                if (conn.State.ToString() == "Open")
                {
                    conn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Uses the same err.log format as the other exception methods.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet ds = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }

                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }

                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }

                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(dr);

                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }
    }
}
