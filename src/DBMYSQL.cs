/*
 * Sends registration and product data to a MySQL database on DBCONN.server. The constructor opens
 * one connection, and every upload reuses a single command object, so calls must not overlap.
 * data_admin reads the admin row through the DBCONN instance, adds machine values from SYSCHECK,
 * and inserts one User_data row. data_trans inserts each row of a given table into User_Products,
 * keyed by the serial and user values from Db_load_admin_serial. connect only reports whether the
 * connection is open and disconnect closes it; neither reopens it. Errors are appended to err.log.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace selvalin
{
    public class DBMYSQL
    {
        private MySqlConnection conn;
        private MySqlCommand comm;
        private MySqlDataAdapter adapter;
        private MySqlDataReader reader;

        private DBCONN Dbconn;

        /// <summary>
        /// A failed Open is logged, and the object is still built with a closed connection, which
        /// connect then reports as false. Pooling=false makes each Close drop the physical
        /// connection rather than return it to a pool.
        /// </summary>
        public DBMYSQL(DBCONN dbconn)
        {
            try
            {
                Dbconn = dbconn;

                // The database name is fixed in the string; only the server comes from
                // DBCONN.server.
                String cn = "SERVER=" + DBCONN.server + ";Database=easy_current_data;Uid=<USER>;Pwd=<PASSWORD>;Pooling=false;";
                conn = new MySqlConnection(cn);
                comm = new MySqlCommand();
                adapter = new MySqlDataAdapter();
                comm.Connection = conn;
                conn.Open();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        public bool connect()
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return false;
        }

        public void disconnect()
        {
            try
            {
                conn.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// Returns 17 strings: the admin row's columns from index 0, then the SYSCHECK values at 12
        /// to 16, which overwrite any admin columns past index 11. The array stays all null when
        /// the admin table is empty or company_name is blank. Any failure, including the insert, is
        /// swallowed without logging, so the caller gets whatever was filled before it.
        /// </summary>
        public string[] data_admin()
        {
            string[] str = new string[17];
            try
            {
                DataTable dt = Dbconn.GetAdminData();
                if (dt.Rows.Count != 0)
                {
                    if (dt.Rows[0]["company_name"].ToString().Trim() != "")
                    {
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            str[i] = dt.Rows[0][i].ToString();
                        }

                        SYSCHECK sys = new selvalin.SYSCHECK();
                        string[] mac = sys.MacAddress();
                        // The array from MacAddress is used in reverse order: element 2 goes to
                        // mac_address, 1 to ip and 0 to computer_name.
                        str[12] = mac[2];
                        str[13] = mac[1];
                        str[14] = mac[0];

                        string[] checks = sys.regi_value();
                        str[15] = checks[0];
                        str[16] = checks[1];

                        // Parameters from an earlier use of the shared command are cleared before
                        // this insert binds its own.
                        comm.Parameters.Clear();
                        comm.CommandText = "INSERT INTO User_data(company_name,president,serial,cate1,cate2,phone,fax,email,zipcode,address1,address2,web_id, mac_address, ip,  computer_name, serial_key, serial_count) VALUES(?company_name, ?president, ?serial, ?cate1, ?cate2, ?phone, ?fax, ?email, ?zipcode, ?address1, ?address2, ?web_id, ?mac_address, ?ip, ?computer_name, ?serial_key, ?serial_count)";
                        comm.Parameters.Add("?company_name", str[0]);
                        comm.Parameters.Add("?president", str[1]);
                        // The serial is stored without hyphens, as data_trans also does.
                        comm.Parameters.Add("?serial", str[2].Replace("-", ""));
                        comm.Parameters.Add("?cate1", str[3]);
                        comm.Parameters.Add("?cate2", str[4]);
                        comm.Parameters.Add("?phone", str[5]);
                        comm.Parameters.Add("?fax", str[6]);
                        comm.Parameters.Add("?email", str[7]);
                        comm.Parameters.Add("?zipcode", str[8]);
                        comm.Parameters.Add("?address1", str[9]);
                        comm.Parameters.Add("?address2", str[10]);
                        comm.Parameters.Add("?web_id", str[11]);
                        comm.Parameters.Add("?mac_address", str[12]);
                        comm.Parameters.Add("?ip", str[13]);
                        comm.Parameters.Add("?computer_name", str[14]);
                        comm.Parameters.Add("?serial_key", str[15]);
                        comm.Parameters.Add("?serial_count", str[16]);
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch { }
            return str;
        }

        /// <summary>
        /// Returns false when the user value from Db_load_admin_serial is blank, when the table is
        /// empty, or when an error escapes the row loop. Otherwise it returns true, even if single
        /// rows failed.
        /// </summary>
        public bool data_trans(DataTable dts)
        {
            try
            {
                string[] serial = Dbconn.Db_load_admin_serial();
                if (serial[1].Trim() != "")
                {
                    if (dts.Rows.Count == 0)
                        return false;
                    else
                    {
                        for (int i = 0; i < dts.Rows.Count; i++)
                        {
                            // Each row has its own try, so a row that fails is logged with its
                            // pname and the loop moves on to the next row.
                            try
                            {
                                // Without this clear, each pass would add another set of
                                // parameters with the same names.
                                comm.Parameters.Clear();
                                DataRow dr = dts.Rows[i];
                                comm.Parameters.Add("?serial_number", serial[0].Replace("-", ""));
                                comm.Parameters.Add("?uid", serial[1]);
                                comm.Parameters.Add("?pnum", dr["num"].ToString());
                                comm.Parameters.Add("?pcode", dr["pcode"].ToString());
                                comm.Parameters.Add("?pname", dr["pname"].ToString());
                                comm.Parameters.Add("?pstandard", dr["pstandard"].ToString());
                                comm.Parameters.Add("?pdstandard", dr["pdstandard"].ToString());
                                comm.Parameters.Add("?punit", dr["punit"].ToString());
                                comm.Parameters.Add("?pstock_price", dr["pstock_price"].ToString());
                                comm.Parameters.Add("?psale_price", dr["psale_price"].ToString());
                                comm.Parameters.Add("?pretail_price", dr["pretail_price"].ToString());
                                comm.Parameters.Add("?last_price", dr["last_price"].ToString());
                                comm.CommandText = "INSERT INTO User_Products(";
                                comm.CommandText += " serial_number,  uid,  pnum,  pcode,  pname,  pstandard,  pdstandard,  punit,  pstock_price,  psale_price,  pretail_price,  last_price, reg_date ) VALUES(";
                                // reg_date is set by the server's now(), not by a parameter.
                                comm.CommandText += "?serial_number, ?uid, ?pnum, ?pcode, ?pname, ?pstandard, ?pdstandard, ?punit, ?pstock_price, ?psale_price, ?pretail_price, ?last_price, now() )";

                                comm.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                exception(comm.Parameters["?pname"].Value + "\n" + ex.ToString());
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the same log format as the other classes' exception methods, here disposing the
        /// DataSet after use, so all of them share one log table in err.log.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                using (DataSet ds = new DataSet())
                {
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
            }
            catch { }
        }
    }

    
}
