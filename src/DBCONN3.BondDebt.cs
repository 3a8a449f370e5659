/*
 * Builds two DataTable reports from Inout movements whose iuact is 2 to 5, counting iuact 2 and 5
 * as incoming amounts (price1, bond_up) and 3 and 4 as outgoing amounts (price2, debt_up).
 * Db_bond_debt_statement lists each movement in a date range with a running balance per igname,
 * opening each group with a balance from earlier movements and closing it with a subtotal row.
 * Db_bond_debt_total gives one row per igname and ref_num, with subtotals added through
 * group_total. Both fill and return the shared dt field, mark subtotal rows with RowError "1" and
 * the grand-total row with RowError "11", and for igname "카드채권" count baamount percent of iuact-2
 * amounts from Card as extra outgoing. group_total writes to dt, so it only works while dt holds
 * the total report's columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN3
    {
        /// <summary>
        /// Returns one row per movement plus an opening row and a "(합계)" subtotal per igname, and a
        /// "(누계)" row at the end. A failure anywhere outside the per-row handlers goes to
        /// exception() and returns whatever dt holds at that point.
        /// </summary>
        public DataTable Db_bond_debt_statement(string date_start, string date_end, string iu_item1, string iu_item2)
        {
            try
            {
                xml_load();
                // Processes pending window messages before the queries start.
                Application.DoEvents();

                // A second connection with the same connection string, so that lookups through
                // Oledbcomm2 can run while the main reader is still open on Oledbcomm.
                System.Data.OleDb.OleDbConnection Oledbconn2 = new System.Data.OleDb.OleDbConnection(Oledbconn.ConnectionString);
                System.Data.OleDb.OleDbCommand Oledbcomm2 = new System.Data.OleDb.OleDbCommand();
                System.Data.OleDb.OleDbDataReader Oledbreader2;
                Oledbcomm2.Connection = Oledbconn2;

                Oledbconn2.Open();
                DateTime start = Convert.ToDateTime(date_start);
                DateTime end = Convert.ToDateTime(date_end);
                // Reversed dates are swapped, so the BETWEEN range below is always ascending.
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    start = Convert.ToDateTime(date_end);
                    end = Convert.ToDateTime(date_start);
                }
                // dt is a shared field, so this replaces whatever table an earlier call left
                // there.
                dt = new DataTable("final");
                dt.Columns.Add("date");
                dt.Columns.Add("igname");
                dt.Columns.Add("iuname");
                dt.Columns.Add("ref_name");
                dt.Columns.Add("rela");
                dt.Columns.Add("price1");
                dt.Columns.Add("price2");
                dt.Columns.Add("total");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");

                string[] qqq = new string[2] { "", "" };

                string Scmd = "";
                // The first ten characters of the "u" pattern are the date part. This filter
                // selects movements before the start day and feeds the opening-balance query.
                qqq[0] = "and (adate<cdate('" + make_start(start, "day").ToString("u").Substring(0, 10) + "'))";


                // The range filter used by the main query.
                qqq[1] = "and (adate between cdate('" + make_start(start, "day") + "') and cdate('" + make_end(end, "day") + "'))";

                Scmd = "SELECT io.num,adate,io.keyindex,uname,i_num,iuact,ref_num,rela,total_price,itype,iuact,igname,call_num,addinfo, ";
                // Splits total_price by direction, so each row has a value in only one of price1
                // and price2 and 0 in the other.
                Scmd += "IIF((iuact in (2,5)),total_price,0) AS price1, IIF((iuact in (3,4)),total_price,0) AS price2, ";
                Scmd += "IIf(IsNull(uname),0,Format(uname,0)) AS units,ca.card_per ";
                Scmd += "FROM ((Inout AS io LEFT OUTER JOIN ";
                Scmd += "(SELECT im.num, iuname AS uname, irelative AS rela ";
                Scmd += "FROM Item AS im";
                Scmd += ")  AS im ON(io.i_num = im.num)) LEFT OUTER JOIN (SELECT num,card_per,keyindex FROM Call AS ca ) AS ca ON (ca.num=io.call_num))";
                Scmd += "where iuact in (2,3,4,5) ";
                Scmd += qqq[1];
                // Group filtering is applied only when the first bound is non-empty. The BETWEEN
                // is inclusive on both igname bounds.
                if (iu_item1 != "")
                {
                    // OleDb binds parameters by position. They are cleared first so earlier
                    // parameters do not shift the two added here.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@igname1", iu_item1);
                    Oledbcomm.Parameters.Add("@igname2", iu_item2);
                    Scmd += " AND igname between @igname1 and @igname2";
                }
                // Ordering by igname first keeps each group's rows adjacent, which the
                // group-change check below depends on.
                Scmd += " ORDER BY io.igname,io.i_num,io.adate,io.keyindex ";


                Oledbcomm.CommandText = Scmd;
                Oledbreader = Oledbcomm.ExecuteReader();

                // tprice is the running balance of the current group. ttprice1 and ttprice2 are
                // the group's column sums, and total, total_price1 and total_price2 add up the
                // groups for the final row.
                int iuact = 0;
                string odata = "";
                string ogname = "";
                long iprice1 = 0, iprice2 = 0;
                long ttprice1 = 0, ttprice2 = 0;
                long total_price1 = 0, total_price2 = 0;
                long tprice = 0;
                long total = 0;
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        // Column 1 of the select list is adate, written as the date part only.
                        dr["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        iuact = 0;
                        // A keyindex of "-1" marks the row with the "(초기이월)" memo and leaves
                        // keyindex blank. Any other value is copied across. In both cases iuact is
                        // read for the card-fee check below.
                        if (Oledbreader["keyindex"].ToString() != "")
                        {
                            if (Oledbreader["iuact"].ToString() != "")
                                iuact = Convert.ToInt32(Oledbreader["iuact"].ToString());
                            if (Oledbreader["keyindex"].ToString() != "-1")
                            {
                                dr["keyindex"] = Oledbreader["keyindex"];
                            }
                            else
                            {
                                dr["memo"] = "(초기이월)";
                            }
                        }
                        else if (Oledbreader["keyindex"].ToString() == "" && Oledbreader["call_num"].ToString() != "")
                        {
                            Oledbcomm2.CommandText = "select keyindex,iuact from Call where num=" + Oledbreader["call_num"];
                            Oledbreader2 = Oledbcomm2.ExecuteReader();
                            while (Oledbreader2.Read())
                            {
                                if (Oledbreader2["keyindex"].ToString() != "-1")
                                {
                                    dr["keyindex"] = Oledbreader2["keyindex"];
                                    if (Oledbreader["iuact"].ToString() != "")
                                        iuact = Convert.ToInt32(Oledbreader["iuact"].ToString());

                                }
                                else
                                {
                                    dr["memo"] = "(초기이월)";
                                }

                            }
                            Oledbreader2.Close();
                        }

                        // A change of igname closes the previous group and opens a new one. On the
                        // first row odata is still empty, so only the opening row is written.
                        if (ogname != Oledbreader["igname"].ToString())
                        {
                            if (odata != "")
                            {
                                DataRow rs = dt.NewRow();
                                // RowError "1" marks subtotal rows. The ref_name pass below leaves
                                // their "(합계)" label alone because of it.
                                rs.RowError = "1";
                                rs["ref_name"] = "(합계)";
                                rs["price1"] = com_clong(ttprice1.ToString(), true);
                                rs["price2"] = com_clong(ttprice2.ToString(), true);
                                rs["total"] = com_clong(tprice.ToString(), true);
                                dt.Rows.Add(rs);
                                // The subtotal's balance and column sums are added to the report
                                // totals before being reset for the next group.
                                total += tprice;
                                total_price1 += ttprice1;
                                total_price2 += ttprice2;
                                tprice = 0;
                                ttprice1 = ttprice2 = 0;
                            }
                            tprice = 0;
                            long tt = 0;
                            Oledbcomm2.Parameters.Clear();
                            Oledbcomm2.Parameters.Add("@igname", Oledbreader["igname"].ToString());
                            // Opening balance = incoming before the start day - outgoing before
                            // the start day - the Card fee on "카드채권" iuact-2 rows. For example,
                            // 80000 in, 30000 out and a 2% fee on 50000 gives 80000 - 30000 - 1000
                            // = 49000.
                            Oledbcomm2.CommandText = "select (sum(IIF((iuact in (2,5)),total_price,0)) - sum(IIF((iuact in (3,4)),total_price,0)) - sum(IIF((igname='카드채권' AND iuact=2 AND baamount<>0),total_price*(baamount*0.01),0)) ) AS bprice from Inout left outer join Card on (Inout.ref_num=Card.num) where igname=@igname " + qqq[0];
                            Oledbreader2 = Oledbcomm2.ExecuteReader();
                            while (Oledbreader2.Read())
                            {
                                DataRow rs = dt.NewRow();
                                rs["iuname"] = "(전일이월)";
                                tt = ConvertInt64(Oledbreader2["bprice"].ToString());
                                rs["price1"] = com_clong(ttprice1.ToString(), true);
                                rs["price2"] = com_clong(ttprice2.ToString(), true);
                                rs["total"] = com_clong(tt.ToString(), true);
                                dt.Rows.Add(rs);
                                // The opening balance seeds the running balance, so the group's
                                // first movement adds to it.
                                tprice += tt;
                                tt = 0;
                            }
                            Oledbreader2.Close();
                            // Cleared so the later Oledbcomm2 lookups, which take no parameters,
                            // run without a leftover binding.
                            Oledbcomm2.Parameters.Clear();
                        }

                        dr["iuname"] = Oledbreader["uname"];
                        dr["igname"] = Oledbreader["igname"];
                        dr["ref_name"] = Oledbreader["ref_num"];
                        dr["rela"] = Oledbreader["rela"];
                        iprice1 = ConvertInt64(Oledbreader["price1"].ToString());
                        // For "카드채권" receipts, price2 is replaced by the Card fee computed from
                        // baamount. For other rows it is the SQL price2 value.
                        if (iuact == 2 && Oledbreader["igname"].ToString() == "카드채권")
                        {
                            iprice2 = 0;
                            Oledbcomm2.CommandText = "select baamount from Card where num=" + Oledbreader["ref_num"].ToString();
                            Oledbreader2 = Oledbcomm2.ExecuteReader();
                            while (Oledbreader2.Read())
                            {
                                if (Oledbreader2["baamount"].ToString() != "0")
                                {
                                    // The card fee is baamount percent of the received amount. For
                                    // example, 50000 at baamount 2.5 gives 1250. A baamount of "0"
                                    // leaves iprice2 at zero.
                                    iprice2 = ConvertInt64(iprice1*(Convert.ToDouble(Oledbreader2["baamount"].ToString())*0.01));
                                }
                            }
                            Oledbreader2.Close();
                        }
                        else
                            iprice2 = ConvertInt64(Oledbreader["price2"].ToString());
                        dr["price1"] = com_clong(iprice1.ToString(), true);
                        dr["price2"] = com_clong(iprice2.ToString(), true);
                        // Running balance: for example, opening 10000, then +5000 gives 15000,
                        // then -3000 gives 12000.
                        tprice = tprice + iprice1 - iprice2;
                        dr["total"] = com_clong(tprice.ToString(), true);
                        // The "(초기이월)" marker set above takes priority over the movement's addinfo
                        // text.
                        if (dr["memo"].ToString() != "(초기이월)")
                        {
                            dr["memo"] = Oledbreader["addinfo"].ToString();
                        }
                        dt.Rows.Add(dr);
                        try
                        {
                            // odata records that a data row has been written, which enables the
                            // subtotal at the next group change. If reading fails, it is left
                            // empty and that subtotal is skipped.
                            odata = Oledbreader["i_num"].ToString();
                            ogname = Oledbreader["igname"].ToString();
                        }
                        catch
                        {
                            odata = "";
                        }
                        // Column sums for the current group's subtotal. Opening rows are not
                        // included.
                        ttprice1 += iprice1;
                        ttprice2 += iprice2;
                    }
                    catch (Exception e)
                    {
                        // A failing row is reported and skipped, and the loop continues with the
                        // next movement.
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // Second pass over the built rows: for rela values 2 to 5, ref_name holds a number
                // that is replaced by the matching name from Office, Users, Card or Call. This
                // pass runs before the final total rows are added.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        if (dt.Rows[i]["rela"].ToString() != "" && dt.Rows[i]["rela"].ToString() != "0" && dt.Rows[i]["rela"].ToString() != "1")
                        {
                            if (dt.Rows[i]["rela"].ToString() == "2")
                            {
                                Oledbcomm.CommandText = "SELECT onames AS tnames FROM Office WHERE num=" + dt.Rows[i]["ref_name"].ToString();
                            }
                            else if (dt.Rows[i]["rela"].ToString() == "3")
                            {
                                Oledbcomm.CommandText = "SELECT uname AS tnames FROM Users WHERE num=" + dt.Rows[i]["ref_name"].ToString();
                            }
                            else if (dt.Rows[i]["rela"].ToString() == "4")
                            {
                                Oledbcomm.CommandText = "SELECT baname AS tnames FROM Card WHERE num=" + dt.Rows[i]["ref_name"].ToString();
                            }
                            else if (dt.Rows[i]["rela"].ToString() == "5")
                            {
                                Oledbcomm.CommandText = "SELECT out_num AS tnames FROM Call WHERE num=" + dt.Rows[i]["ref_name"].ToString();
                            }
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read())
                            {
                                try
                                {
                                    dt.Rows[i]["ref_name"] = Oledbreader[0];
                                }
                                catch (Exception e)
                                {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                        }
                        else if (dt.Rows[i].RowError != "1")
                            dt.Rows[i]["ref_name"] = "";
                        Oledbcomm.CommandText = "";
                        // memo values of "" or "99" end up empty.
                        if (dt.Rows[i]["memo"].ToString() != "" && dt.Rows[i]["memo"].ToString() != "99")
                        {
                            if (dt.Rows[i]["keyindex"].ToString() != "" && Oledbcomm.CommandText != "")
                            {
                                if (dt.Rows[i]["memo"].ToString() == "1" || dt.Rows[i]["memo"].ToString() == "2")
                                    Oledbcomm.CommandText = "SELECT addinfo FROM BuySell WHERE keyindex=" + dt.Rows[i]["keyindex"].ToString();
                                else if (dt.Rows[i]["memo"].ToString() == "3" || dt.Rows[i]["memo"].ToString() == "4")
                                    Oledbcomm.CommandText = "SELECT addinfo FROM Supply WHERE keyindex=" + dt.Rows[i]["keyindex"].ToString();
                                else if (dt.Rows[i]["memo"].ToString() == "5")
                                    Oledbcomm.CommandText = "SELECT addinfo FROM Inout WHERE keyindex=" + dt.Rows[i]["keyindex"].ToString();
                                Oledbreader = Oledbcomm.ExecuteReader();
                                while (Oledbreader.Read())
                                {
                                    try { dt.Rows[i]["memo"] = Oledbreader[0].ToString().Replace('\n', ' ').Replace('\r', ' '); }
                                    catch (Exception e) { exception(e.ToString()); }
                                }
                                Oledbreader.Close();
                            }
                        }
                        else dt.Rows[i]["memo"] = "";
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }

                // Adds the last group's subtotal, which the loop never reaches, and then the
                // "(누계)" row. Its total is the sum of every group's closing balance, for example
                // 12000 + 5000 = 17000. Its price columns exclude opening balances.
                if (dt.Rows.Count != 0)
                {
                    DataRow rs = dt.NewRow();
                    rs.RowError = "1";
                    rs["ref_name"] = "(합계)";
                    rs["price1"] = com_clong(ttprice1.ToString(), true);
                    rs["price2"] = com_clong(ttprice2.ToString(), true);
                    rs["total"] = com_clong(tprice.ToString(), true);
                    dt.Rows.Add(rs);
                    total_price1 += ttprice1;
                    total_price2 += ttprice2;
                    total += tprice;
                    rs = dt.NewRow();
                    rs.RowError = "11";
                    rs["ref_name"] = "(누계)";
                    rs["price1"] = com_clong(total_price1.ToString(), true);
                    rs["price2"] = com_clong(total_price2.ToString(), true);
                    rs["total"] = com_clong(total.ToString(), true);
                    dt.Rows.Add(rs);
                }
                Oledbconn2.Close();
                // rela is needed only for the ref_name pass, so it is dropped before the table is
                // returned.
                dt.Columns.Remove("rela");
                return dt;
            }
            catch (Exception e)
            {
                exception(e.ToString());
                return dt;
            }
        }

        public string memo_load(string key, string atype)
        {
            string sText = "";
            return sText;
        }

        /// <summary>
        /// Returns, per igname, one row for each ref_num with its incoming, outgoing and running
        /// remainder, then a "(합계)" row per group and a "(누계)" row. Exceptions are reported and the
        /// partly built dt is returned.
        /// </summary>
        public DataTable Db_bond_debt_total(string date_start, string date_end, string group1, string group2)
        {

            xml_load();
            Application.DoEvents();
            DataTable middle;
            DataRow sRow;
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);
            string Scmd;
            string igname_tmp = "", irelative = "";
            string call_num_tmp="";
            long price1 = 0, price2 = 0, price3 = 0, price4 = 0;
            long total_bond = 0, total_debt = 0, total_remain = 0;
            double baamount_price = 0;
            long baprice = 0;
            try
            {
                // Reversed dates are swapped so the BETWEEN range stays ascending.
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    start = Convert.ToDateTime(date_end);
                    end = Convert.ToDateTime(date_start);
                }
                middle = new DataTable("middle");
                DataTable group = new DataTable("group");
                dt = new DataTable("final");
                dt.Columns.Add("gname");
                dt.Columns.Add("item");
                dt.Columns.Add("bond_up");
                dt.Columns.Add("debt_up");
                dt.Columns.Add("remain");

                // middle gets one row per igname and ref_num pair that has movements of iuact 2 to
                // 5 in the range.
                Scmd = "select igname,ref_num from Inout where iuact in (2,3,4,5) and adate between cdate('" + make_start(start, "day") + "') and cdate('" + make_end(end, "day") + "')";
                if (group1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@igname1", group1);
                    Oledbcomm.Parameters.Add("@igname2", group2);
                    // The clause needs no leading space because the date condition above ends with
                    // a closing parenthesis.
                    Scmd += "and (igname between @igname1 and @igname2)";
                }
                Scmd += " group by igname,ref_num";
                Oledbcomm.CommandText = Scmd;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(middle);
                // The group-change logic assumes rows of the same igname are adjacent in middle.
                // Otherwise a group would get more than one subtotal.
                for (int i = 0; i < middle.Rows.Count; i++)
                {
                    price1 = 0; price2 = 0; price3 = 0; price4 = 0;
                    // Seeding igname_tmp from the first row keeps the first iteration from writing
                    // an empty subtotal.
                    if (i == 0)
                    {
                        igname_tmp = middle.Rows[i]["igname"].ToString();
                    }
                    if (igname_tmp != middle.Rows[i]["igname"].ToString())
                    {
                        // Writes the finished group's subtotal before this row starts the next
                        // group.
                        group_total(total_bond, total_debt, total_remain);
                        igname_tmp = middle.Rows[i]["igname"].ToString();
                        total_bond = 0; total_debt = 0; total_remain = 0;
                    }
                    
                    // Parameters are replaced here because the group-bound parameters were only
                    // needed for the Fill above.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@igname", igname_tmp);
                    // Sums total_price for this igname and ref_num per iuact. Each result row is
                    // routed by its iuact into price1 to price4.
                    Oledbcomm.CommandText="select sum(total_price),iuact from Inout where igname=@igname and ref_num=" + middle.Rows[i]["ref_num"].ToString() + " group by iuact";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[1].ToString() == "2") price1 = ConvertInt64(Oledbreader[0].ToString());
                            else if (Oledbreader[1].ToString() == "3") price2 = ConvertInt64(Oledbreader[0].ToString());
                            else if (Oledbreader[1].ToString() == "4") price3 = ConvertInt64(Oledbreader[0].ToString());
                            else if (Oledbreader[1].ToString() == "5") price4 = ConvertInt64(Oledbreader[0].ToString());
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // Reset for every row, so the fee is 0 except for "카드채권" rows.
                    baamount_price = 0;
                    baprice = 0;
                    if (igname_tmp == "카드채권")
                    {
                        Scmd = "select baamount from Card where num=" + middle.Rows[i]["ref_num"].ToString();
                        Oledbcomm.CommandText = Scmd;
                        Oledbreader = Oledbcomm.ExecuteReader();
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                baamount_price = Convert.ToDouble(Oledbreader["baamount"].ToString());
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                        // Reuses the @igname parameter bound above to sum the iuact-2 amounts for
                        // this card.
                        Oledbcomm.CommandText = "select sum(total_price) from Inout where igname=@igname and iuact=2 and ref_num=" + middle.Rows[i]["ref_num"].ToString();
                        Oledbreader = Oledbcomm.ExecuteReader();
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                if (Oledbreader[0].ToString() != "")
                                    baprice = ConvertInt64(Oledbreader[0].ToString());
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                        // Fee = iuact-2 sum times baamount percent. For example, 200000 at
                        // baamount 1.5 gives 3000. A baamount of 0 gives no fee.
                        if (baamount_price != 0)
                            baprice = ConvertInt64(baprice * (baamount_price * 0.01));
                        else
                            baprice = 0;
                    }
                    sRow = dt.NewRow();
                    sRow["gname"] = middle.Rows[i]["igname"];
                    sRow["item"] = middle.Rows[i]["ref_num"];
                    sRow["bond_up"] = price1 + price4;
                    if (igname_tmp == "카드채권")
                        sRow["debt_up"] = price3 + price2 + baprice;
                    else
                        sRow["debt_up"] = price3 + price2;
                    // remain carries the group's running balance. For example, a first ref_num
                    // with 100 in and 30 out shows 70, and a second with 50 in shows 120.
                    sRow["remain"] = total_remain + (price1 + price4) - (price3 + price2 + baprice);
                    dt.Rows.Add(sRow);
                    total_bond += price1 + price4;
                    total_debt += price3 + price2 + baprice;
                    total_remain += (price1 + price4) - (price3 + price2 + baprice);
                }
                // Closes the last group. The grand total then adds only the subtotal rows,
                // identified by an empty gname and the "(합계)" item.
                if (dt.Rows.Count != 0)
                {
                    group_total(total_bond, total_debt, total_remain);
                    total_bond = 0; total_debt = 0; total_remain = 0;
                    igname_tmp = "";
                    #region
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["gname"].ToString() == "" && dt.Rows[i]["item"].ToString() == "(합계)")
                        {
                            // Amounts are still plain numbers at this point, because formatting
                            // happens only in the last loop.
                            total_bond += ConvertInt64(dt.Rows[i]["bond_up"].ToString());
                            total_debt += ConvertInt64(dt.Rows[i]["debt_up"].ToString());
                            total_remain += ConvertInt64(dt.Rows[i]["remain"].ToString());
                        }
                    }

                    #endregion
                    sRow = dt.NewRow();
                    sRow["item"] = "(누계)";
                    sRow.RowError = "11";
                    sRow["bond_up"] = total_bond;
                    sRow["debt_up"] = total_debt;
                    sRow["remain"] = total_remain;
                    dt.Rows.Add(sRow);
                }
                Oledbcomm.Parameters.Clear();
                // One parameter is created once and its Value is changed for each row. Subtotal
                // and total rows have an empty gname and are skipped.
                Oledbcomm.Parameters.Add("@igname","");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["gname"].ToString() != "" && num_ok(dt.Rows[i]["item"].ToString()))
                    {
                        Oledbcomm.Parameters["@igname"].Value=dt.Rows[i]["gname"].ToString();
                        // The first Item row of the group decides whether item holds an Office,
                        // User, Card or Call number.
                        Oledbcomm.CommandText = "select TOP 1 irelative from Item where igname=@igname";
                        Oledbreader = Oledbcomm.ExecuteReader();
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                if (Oledbreader["irelative"].ToString() != "")
                                irelative = Oledbreader["irelative"].ToString();
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                        if (irelative == "2")
                        {
                            // item is replaced by element 1 of the array that get_office returns.
                            dt.Rows[i]["item"] = get_office(dt.Rows[i]["item"].ToString())[1];
                        }
                        else if (irelative == "3")
                        {
                            dt.Rows[i]["item"] = get_user(dt.Rows[i]["item"].ToString())[1];
                        }
                        else if (irelative == "4")
                        {
                            dt.Rows[i]["item"] = get_card(dt.Rows[i]["item"].ToString())[1];
                        }
                        else if (irelative == "5")
                        {
                            // call_num_tmp records whether a Call row was found. If none is found,
                            // item is blanked.
                            call_num_tmp = "";
                            Scmd = "select out_num from Call where num=" + dt.Rows[i]["item"].ToString();
                            Oledbcomm.CommandText = Scmd;
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read())
                            {
                                try
                                {
                                    if (Oledbreader["out_num"].ToString() != "")
                                    {
                                        dt.Rows[i]["item"] = Oledbreader["out_num"].ToString();
                                        call_num_tmp = "true";
                                    }
                                    else
                                    {
                                        dt.Rows[i]["item"] = "";
                                        call_num_tmp = "true";
                                    }
                                }
                                catch (Exception e)
                                {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                            if (call_num_tmp == "")
                                dt.Rows[i]["item"] = "";
                        }
                    }
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Rows with an empty gname and item "0" show a blank item.
                    if (dt.Rows[i]["item"].ToString() == "0" && dt.Rows[i]["gname"].ToString() == "")
                    {
                        dt.Rows[i]["item"] = "";
                    }
                    // Formats the amounts as the last step, after all arithmetic on them is done.
                    dt.Rows[i]["bond_up"] = com_clong(dt.Rows[i]["bond_up"].ToString(), true);
                    dt.Rows[i]["debt_up"] = com_clong(dt.Rows[i]["debt_up"].ToString(), true);
                    dt.Rows[i]["remain"] = com_clong(dt.Rows[i]["remain"].ToString(), true);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Appends a subtotal row, marked RowError "1" and with an empty gname, to whatever table
        /// dt currently holds. The grand-total loop depends on both of those values.
        /// </summary>
        private void group_total(long total_bond, long total_debt, long total_remain)
        {
            try
            {
                DataRow sRow = dt.NewRow();
                sRow.RowError = "1";
                sRow["item"] = "(합계)";
                sRow["bond_up"] = total_bond;
                sRow["debt_up"] = total_debt;
                sRow["remain"] = total_remain;
                dt.Rows.Add(sRow);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }


    }
}
