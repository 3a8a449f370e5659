/*
 * Builds per-user balance statements from the BuySell and Supply tables over the connection the
 * caller passes in, and returns them as string-valued DataTables. xml_load reads four integer
 * settings from probe.xml and creates a new command bound to that connection; each report calls it
 * first, so every report starts from a fresh command with no parameters. Both reports put the two
 * dates in order, build date filters for the period before the start day and for the chosen range,
 * and run Access-style SQL that left-joins summed subqueries. Rows whose figures are all zero are
 * dropped, running sums are kept, and closing total rows are marked through RowError. The command,
 * reader and result table are fields that each call overwrites, so calls must not overlap.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;
using System.Data.OleDb;
using System.Media;


namespace selvalin
{
	public partial class DBCONN3:Object {

        /// <summary>
        /// The connection comes from the constructor and is never opened here; the command and
        /// adapter are replaced by every xml_load call.
        /// </summary>
        private OleDbConnection Oledbconn = null;
        private OleDbCommand Oledbcomm = null;
        private OleDbDataAdapter Oledbadapter = null;
        private OleDbDataReader Oledbreader = null;
        /// <summary>
        /// Each report assigns a new table here, so a table returned by an earlier call stays a
        /// separate object.
        /// </summary>
        DataTable dt = null;

        /// <summary>
        /// Each stays 0 unless probe.xml has a matching element with non-blank text.
        /// </summary>
        private int u_num = 0,u_pro = 0, p_num = 0, p_pro = 0;

        /// <summary>
        /// Calls xml_load so the command exists before any report runs.
        /// </summary>
        public DBCONN3(OleDbConnection conn)
        {
            Oledbconn = conn;
            
            xml_load();
        }

        public void xml_load()
        {
            // Reads probe.xml from the application's startup folder.
            XmlTextReader probeXml = new XmlTextReader(Application.StartupPath.ToString() + "\\\\probe.xml");

            while (probeXml.Read())
            {

                // A closing tag has the same Name as its start tag. The extra Read then lands on
                // whitespace or on the next element, whose trimmed Value is empty, so the stored
                // number is kept.
                if (probeXml.Name == ("dot_unit"))
                {
                    // Moves to the node after the start tag, which is expected to be its text.
                    // Convert.ToInt32 throws on text that is not an integer, and nothing here
                    // catches it.
                    probeXml.Read();
                    if (probeXml.Value.ToString().Trim() != "")
                    {
                        u_num = Convert.ToInt32(probeXml.Value.ToString());
                    }
                }
                else if (probeXml.Name == ("dot_price"))
                {
                    probeXml.Read();
                    if (probeXml.Value.ToString().Trim() != "")
                    {
                        p_num = Convert.ToInt32(probeXml.Value.ToString());
                    }
                }
                else if (probeXml.Name == ("dot_process_unit"))
                {
                    probeXml.Read();
                    if (probeXml.Value.ToString().Trim() != "")
                    {
                        u_pro = Convert.ToInt32(probeXml.Value.ToString());
                    }
                }
                else if (probeXml.Name == ("dot_process_price"))
                {
                    probeXml.Read();
                    if (probeXml.Value.ToString().Trim() != "")
                    {
                        p_pro = Convert.ToInt32(probeXml.Value.ToString());
                    }
                }
            }
            probeXml.Close();

            // A new command is made on every load, which drops any parameters a previous report
            // added.
            Oledbcomm = new OleDbCommand();
            Oledbadapter = new OleDbDataAdapter();

            // ExecuteReader needs the connection to be open already.
            Oledbcomm.Connection = Oledbconn;
        }

        public DataTable Db_users_sale_statement(string date_start, string date_end,string user1,string user2)
        {
            // Reloads the settings and resets the command before this report builds its query.
            xml_load();
            // Lets the form handle pending messages before the query runs.
            Application.DoEvents();

            string sqlstr64 = "";
            string[] atype=new string[2];
            atype[0] = "";
            atype[1] = "";
            DataRow dr;
            DateTime start=Convert.ToDateTime(date_start);
            DateTime end=Convert.ToDateTime(date_end);
            // If the dates are given in the wrong order they are swapped, so start is never after
            // end.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }
            
            // Filter for rows dated before the start day. The "u" format begins with yyyy-MM-dd,
            // and the first 10 characters keep only that date.
            atype[0] = "and (adate<cdate('" + make_start(start, "day").ToString("u").Substring(0, 10) + "'))";
            // Filter for rows inside the range, from make_start of the start day to make_end of
            // the end day, both in their default string form.
            atype[1] = "and (adate between cdate('" + make_start(start, "day") + "') and cdate('" + make_end(end, "day") + "'))";


            // pre_nright is the balance carried in from before the range: (B1.b_total − S1.s_sale)
            // − (S1.s_total + B1.rights) + B1.b_pass. IIf(IsNull) makes a user with no joined rows
            // count as 0. Example: 1000 − 100 − (300 + 50) + 20 = 570.
            sqlstr64 = "SELECT os.num,os.ucode,uname, ((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS pre_nright, ";
            sqlstr64 += "IIF(IsNull(B2.b_total),0,B2.b_total) AS b_totals, IIF(IsNull(B2.b_tax),0,B2.b_tax) AS tax, ";
            // adds is in-range purchases minus in-range sale_price plus in-range atype 92 amounts.
            sqlstr64 += "(IIF(IsNull(B2.b_total),0,B2.b_total) - IIF(IsNull(S2.s_sale),0,S2.s_sale) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS adds, ";
            // sprice is the in-range right_price plus the in-range Supply totals.
            sqlstr64 += "(IIF(IsNull(B2.rights),0,B2.rights) +  IIf(IsNull(S2.s_total),0,S2.s_total)) AS sprice ";
            // The nested parentheses are required by Access syntax when a query has several joins.
            // Users stays the driving table, so every user appears even with no activity.
            sqlstr64 += "FROM (((Users AS os  LEFT JOIN (SELECT B1.u_num, ";
            // One pass over BuySell rows of atype 2 and 92 splits total_price into b_total (type
            // 2) and b_pass (type 92).
            sqlstr64 += "SUM(IIF((atype=2),B1.total_price,0)) AS b_total,SUM(IIF((atype=92),B1.total_price,0)) AS b_pass, SUM(B1.right_price) AS rights ";
            sqlstr64 += "FROM BuySell AS B1 WHERE atype in (2,92) " + atype[0];
            sqlstr64 += "GROUP BY u_num) AS B1 ON os.num = B1.u_num)  ";
            sqlstr64 += "LEFT JOIN (SELECT S1.u_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale ";
            sqlstr64 += "FROM  Supply AS S1 WHERE atype=3 " + atype[0];
            sqlstr64 += "GROUP BY u_num) AS S1 ON os.num = S1.u_num) ";
            sqlstr64 += "LEFT JOIN (SELECT B2.u_num, SUM(IIF((atype=2),B2.total_price,0)) AS b_total,SUM(IIF((atype=92),B2.total_price,0)) AS b_pass, SUM(B2.amount_price) AS b_tax, SUM(B2.right_price) AS rights ";
            sqlstr64 += "FROM    BuySell AS B2 WHERE atype in (2,92) " + atype[1];
            sqlstr64 += "GROUP BY u_num) AS B2 ON os.num = B2.u_num)  ";
            sqlstr64 += "LEFT JOIN (SELECT S2.u_num, ";
            sqlstr64 += "SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale ";
            sqlstr64 += "FROM  Supply AS S2 WHERE atype=3 " + atype[1];
            sqlstr64 += "GROUP BY u_num) AS S2 ON os.num = S2.u_num  ";
            
            // An empty user1 means every user is included. Otherwise only users whose
            // "ucode,uname" text sorts between the two bounds are kept.
            if (user1 != "")
            {
                Oledbcomm.Parameters.Clear();
                // OleDb binds parameters by position, so @us1 has to be added before @us2.
                Oledbcomm.Parameters.Add("@us1", user1);
                Oledbcomm.Parameters.Add("@us2", user2);
                sqlstr64 += "where os.ucode+','+uname between @us1 and @us2";
            }

			try
			{
                Oledbcomm.CommandText = sqlstr64;
                Oledbreader = Oledbcomm.ExecuteReader();
			}
            catch (Exception ee) { exception(ee.ToString()); }

            // Columns added by name alone are string columns, so they hold the values com_clong
            // returns.
            dt = new DataTable("collector");

            dt.Columns.Add("unum");
            dt.Columns.Add("ucode");
            dt.Columns.Add("uname");
            dt.Columns.Add("pre_nright");
            dt.Columns.Add("adds");
            dt.Columns.Add("price");
            dt.Columns.Add("nright");

            long pre_nright = 0, adds = 0, sprice = 0, nright=0;
            long t_pre_nright = 0, t_adds = 0, t_sprice = 0, t_nright = 0;

            try
            {
                while (Oledbreader.Read())
                {
                    nright = 0; adds = 0; pre_nright = 0;
                    dr = dt.NewRow();
                    try
                    {
                        dr["unum"] = Oledbreader["num"];
                        dr["ucode"] = Oledbreader["ucode"];
                        dr["uname"] = Oledbreader["uname"];

                        // Each figure is read through its string form and passed to ConvertInt64.
                        pre_nright = ConvertInt64(Oledbreader["pre_nright"].ToString());
                        adds = ConvertInt64(Oledbreader["adds"].ToString());
                        sprice = ConvertInt64(Oledbreader["sprice"].ToString());
                        // Closing balance for the range. Example: 570 + 200 − 120 = 650.
                        nright = pre_nright + adds - sprice;

                        dr["pre_nright"] = com_clong(pre_nright.ToString(),true);
                        dr["adds"] = com_clong(adds.ToString(), true);
                        dr["price"] = com_clong(sprice.ToString(), true);
                        dr["nright"] = com_clong(nright.ToString(), true);

                        // A user whose four figures are all zero gets no row and adds nothing to
                        // the totals.
                        if (pre_nright != 0 || adds != 0 || sprice != 0 || nright != 0)
                        {
                            t_pre_nright += pre_nright;
                            t_adds += adds;
                            t_sprice += sprice;
                            t_nright += nright;
                            dt.Rows.Add(dr);
                        }
                    }
                    catch (Exception e) { exception(e.ToString()); }
                }

                // The reader is closed before the totals row is built.
                Oledbreader.Close();
                // The totals row is added only when at least one user row exists. RowError "1"
                // sets it apart from user rows.
                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["uname"] = "(누계)";
                    dr["adds"] = com_clong(t_adds.ToString(), true);
                    dr["price"] = com_clong(t_sprice.ToString(), true);
                    dr["nright"] = com_clong(t_nright.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception e) { exception(e.ToString()); }
			return dt;
        }

        /// <summary>
        /// Works like the per-user report, but lists each user's offices with a subtotal row per
        /// user and a grand total row. It also adds a total column measured against a balance
        /// running up to the end of the range.
        /// </summary>
        public DataTable Db_users_sale_right_statement(string date_start, string date_end, string user1, string user2,string office1,string office2)
        {
            // Reloads the settings and resets the command, as the per-user report does.
            xml_load();
            Application.DoEvents();
            
            string sqlstr = "";
            string sqlstr64 = "";
            string[] atype=new string[3];
            atype[0] = "";
            atype[1] = "";
            atype[2] = "";
            DataRow dr;
            DateTime start=Convert.ToDateTime(date_start);
            DateTime end=Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }
            Application.DoEvents();

            atype[0] = "and (adate<cdate('" + make_start(start, "day").ToString("u").Substring(0, 10) + "'))";
            atype[1] = "and (adate between cdate('" + make_start(start, "day") + "') and cdate('" + make_end(end, "day") + "'))";
            // Filter for everything before the end of the range. It feeds the B3 and S3 subqueries
            // behind the total column.
            atype[2] = "and (adate<cdate('" + make_end(end, "day") + "'))";
            DataTable dt2;

            dt2 = new DataTable("users");
            // Loads the users to report on, filtered the same way as the per-user statement.
            Oledbcomm.CommandText = "select * from Users ";
            if (user1 != "")
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@us1", user1);
                Oledbcomm.Parameters.Add("@us2", user2);
                Oledbcomm.CommandText += "where ucode+','+uname between @us1 and @us2";
            }
            Oledbadapter.SelectCommand = Oledbcomm;
            // Fill opens the connection itself if it is closed and closes it again afterwards.
            Oledbadapter.Fill(dt2);

            dt = new DataTable("collector");
            dt.Columns.Add("ucode");
            dt.Columns.Add("uname");
            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");
            dt.Columns.Add("pre_nright");
            dt.Columns.Add("adds");
            dt.Columns.Add("price");
            dt.Columns.Add("nright");
            dt.Columns.Add("total");

            try
            {

                long pre_nright = 0, adds = 0, sprice = 0, nright = 0;
                // t_ values are the grand totals across all users. The b_ values and tb_total are
                // one user's subtotals and are reset for each user.
                long t_pre_nright = 0, t_adds = 0, t_sprice = 0, t_nright = 0, t_total = 0;
                long b_pre_nright = 0, b_adds = 0, b_sprice = 0, b_nright = 0,total=0,tb_total=0;

                for (int i = 0; i < dt2.Rows.Count; i++)
                {

                    // Limits every subquery to the current user's num.
                    sqlstr64 = " AND u_num=" + dt2.Rows[i]["num"].ToString();
                    // The same balance formulas as the per-user report, but grouped by o_num and
                    // driven by Office. Every office is listed for this user, and offices with no
                    // joined rows get zeros.
                    sqlstr = "SELECT os.num,os.ocode,onames, ((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS pre_nright, ";
                    sqlstr += "IIF(IsNull(B2.b_total),0,B2.b_total) AS b_totals, IIF(IsNull(B2.b_tax),0,B2.b_tax) AS tax, ";
                    sqlstr += "(IIF(IsNull(B2.b_total),0,B2.b_total) - IIF(IsNull(S2.s_sale),0,S2.s_sale) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS adds, ";
                    sqlstr += "(IIF(IsNull(B2.rights),0,B2.rights) +  IIf(IsNull(S2.s_total),0,S2.s_total)) AS sprice, ";
                    sqlstr += "((IIf(IsNull(B3.b_total),0,B3.b_total) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) - (IIf(IsNull(S3.s_total),0,S3.s_total)  + IIf(IsNull(B3.rights),0,B3.rights)) + IIf(IsNull(B3.b_pass),0,B3.b_pass)) AS total ";
                    sqlstr += "FROM (((((Office AS os  LEFT JOIN (SELECT B1.o_num, ";
                    sqlstr += "SUM(IIF((atype=2),B1.total_price,0)) AS b_total,SUM(IIF((atype=92),B1.total_price,0)) AS b_pass, SUM(B1.right_price) AS rights ";
                    sqlstr += "FROM BuySell AS B1 WHERE atype in (2,92) " + atype[0] + sqlstr64;
                    sqlstr += " GROUP BY o_num) AS B1 ON os.num = B1.o_num)  ";
                    sqlstr += "LEFT JOIN (SELECT S1.o_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale ";
                    sqlstr += "FROM  Supply AS S1 WHERE atype=3 " + atype[0] + sqlstr64;
                    sqlstr += " GROUP BY o_num) AS S1 ON os.num = S1.o_num) ";
                    sqlstr += "LEFT JOIN (SELECT B2.o_num, SUM(IIF((atype=2),B2.total_price,0)) AS b_total,SUM(IIF((atype=92),B2.total_price,0)) AS b_pass, SUM(B2.amount_price) AS b_tax, SUM(B2.right_price) AS rights ";
                    sqlstr += "FROM    BuySell AS B2 WHERE atype in (2,92) " + atype[1] + sqlstr64;
                    sqlstr += " GROUP BY o_num) AS B2 ON os.num = B2.o_num)  ";
                    sqlstr += "LEFT JOIN (SELECT S2.o_num, ";
                    sqlstr += "SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale ";
                    sqlstr += "FROM  Supply AS S2 WHERE atype=3 " + atype[1] + sqlstr64;
                    sqlstr += " GROUP BY o_num) AS S2 ON os.num = S2.o_num) ";
                    sqlstr += " LEFT JOIN (SELECT B3.o_num, ";
                    // The end-of-range balance uses BuySell types 1 and 91 and Supply type 4, not
                    // the types used for the other columns.
                    sqlstr += "SUM(IIF((atype=1),B3.total_price,0)) AS b_total,SUM(IIF((atype=91),B3.total_price,0)) AS b_pass, SUM(B3.right_price) AS rights ";
                    sqlstr += "FROM BuySell AS B3 WHERE atype in (1,91) " + atype[2] + sqlstr64;
                    sqlstr += " GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
                    sqlstr += "LEFT JOIN (SELECT S3.o_num, SUM(S3.total_price) AS s_total, SUM(S3.sale_price) AS s_sale ";
                    sqlstr += "FROM  Supply AS S3 WHERE atype=4 " + atype[2] + sqlstr64;
                    sqlstr += " GROUP BY o_num) AS S3 ON os.num = S3.o_num ";
                    // The office bounds replace the command's parameter list. Offices are kept
                    // when their "ocode,onames" text sorts between them.
                    if (office1 != "")
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@off1", office1);
                        Oledbcomm.Parameters.Add("@off2", office2);
                        sqlstr += "where os.ocode+','+os.onames between @off1 and @off2";
                    }


                    try
                    {
                        Oledbcomm.CommandText = sqlstr;
                        Oledbreader = Oledbcomm.ExecuteReader();
                    }
                    catch (Exception ee) { exception(ee.ToString()); }

                    // The figures and this user's subtotals start from zero for each user.
                    pre_nright = 0;
                    adds = 0;
                    sprice = 0;
                    nright = 0;
                    total = 0;

                    b_pre_nright=0;
                    b_adds=0;
                    b_sprice=0;
                    b_nright=0;
                    tb_total = 0;

                    try
                    {
                        while (Oledbreader.Read())
                        {
                            dr = dt.NewRow();
                            dt2.Rows[i].RowError = "1";

                            dr["ucode"] = dt2.Rows[i]["ucode"];
                            dr["uname"] = dt2.Rows[i]["uname"];

                            try
                            {
                                dr["ocode"] = Oledbreader["ocode"];
                                dr["onames"] = Oledbreader["onames"];

                                pre_nright = ConvertInt64(Oledbreader["pre_nright"].ToString());
                                adds = ConvertInt64(Oledbreader["adds"].ToString());
                                sprice = ConvertInt64(Oledbreader["sprice"].ToString());
                                total = ConvertInt64(Oledbreader["total"].ToString());


                                // An office with all four figures zero is skipped, and the new row
                                // is left out.
                                if (pre_nright == 0 && adds == 0 && sprice == 0 && total == 0)
                                {
                                    dt2.Rows[i].RowError = "";
                                    continue;
                                }
                                nright = pre_nright + adds - sprice;
                                // total becomes the range's closing balance minus the end-of-range
                                // balance. Example: 650 − 600 = 50.
                                total = nright - total;

                                dr["pre_nright"] = com_clong(pre_nright.ToString(), true);
                                dr["adds"] = com_clong(adds.ToString(), true);
                                dr["price"] = com_clong(sprice.ToString(), true);
                                dr["nright"] = com_clong(nright.ToString(), true);
                                dr["total"] = com_clong(total.ToString(), true);

                                b_pre_nright += pre_nright;
                                b_adds += adds;
                                b_sprice += sprice;
                                b_nright += nright;
                                tb_total += total;

                                dt.Rows.Add(dr);
                            }
                            catch (Exception e) { exception(e.ToString()); }

                        }
                        Oledbreader.Close();
                        // A subtotal is written only if this user added office rows. Otherwise the
                        // last row is the previous subtotal, marked "1". Example: user A adds two
                        // rows and gets a subtotal; user B adds none, the last row is still A's
                        // subtotal, so B gets none.
                        if (dt.Rows.Count != 0 && dt.Rows[dt.Rows.Count - 1].RowError!="1")
                        {
                            dr = dt.NewRow();
                            dr.RowError = "1";
                            dr["onames"] = "(소계)";
                            dr["pre_nright"] = com_clong(b_pre_nright.ToString(), true);
                            dr["adds"] = com_clong(b_adds.ToString(), true);
                            dr["price"] = com_clong(b_sprice.ToString(), true);
                            dr["nright"] = com_clong(b_nright.ToString(), true);
                            dr["total"] = com_clong(tb_total.ToString(), true);

                            // Grand totals grow only from subtotals that were actually written.
                            t_pre_nright += b_pre_nright;
                            t_adds += b_adds;
                            t_sprice += b_sprice;
                            t_nright += b_nright;
                            t_total += tb_total;

                            dt.Rows.Add(dr);
                        }
                    }
                    catch (Exception e) { exception(e.ToString()); }
                }

                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();
                    // RowError "11" separates the grand total from the per-user subtotals, which
                    // are marked "1".
                    dr.RowError = "11";
                    dr["onames"] = "(누계)";
                    dr["pre_nright"] = com_clong(t_pre_nright.ToString(), true);
                    dr["adds"] = com_clong(t_adds.ToString(), true);
                    dr["price"] = com_clong(t_sprice.ToString(), true);
                    dr["nright"] = com_clong(t_nright.ToString(), true);
                    dr["total"] = com_clong(t_total.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception e) { exception(e.ToString()); }
            return dt;
        }
        
	}
}
