/*
 * Builds two partner account reports from an Access-style OLE DB database (cdate, IIf, IsNull,
 * Format). db_fil_office_ledger turns a partner's "code,name" display string into its Office.num
 * and computes opening receivable and payable balances from everything before the start date. It
 * then walks that partner's Appear transactions in date order, writing one row per transaction
 * with running balances, inserting a carry-over row, daily and monthly subtotal rows, and a final
 * cumulative row. db_fil_office_ledger_detail writes one summary row per partner for the period,
 * plus a grand-total row. Both methods share the class's Oledbcomm command and Oledbreader fields,
 * so each reader is closed before the next query runs on that command; subtotal rows are marked
 * through DataRow.RowError instead of a column.
 */
using System.Windows.Forms;
using System;
using System.Data;

namespace selvalin
{
    public partial class DBCONN5
    {
        /// <summary>
        /// Returns a single partner's ledger as a string-typed DataTable. date1 and date2 may
        /// arrive in either order, and o_num is the partner's "ocode,onames" text, not its key. Any
        /// exception outside the inner try blocks is logged by exception() and ends processing, and
        /// the rows added up to that point are returned.
        /// </summary>
        public DataTable db_fil_office_ledger(string date1, string date2, string o_num)
        {
            xml_load();
            // An empty selection becomes "0" so the parameterised lookup below still receives a
            // value to compare against ocode+','+onames.
            if (o_num == "")
            {
                o_num = "0";
            }

            string cmdtext = "";
            // Running balances: nright is what the partner owes (receivable) and ngive is what is
            // owed to the partner (payable). Both start from the opening sums below and are then
            // carried through every transaction row.
            double nright = 0;
            double ngive = 0;
            // Defaults to 3 so that, if the Office row has no readable otype, the main query
            // includes all four transaction types.
            int otype = 3;

            // Carry-over record: [0] is its date as yyyy-MM-dd, "" when none was found. [1] and
            // [3] hold the atype 92 (sale side) amount, [2] and [4] the atype 91 (purchase side)
            // amount. [1]/[2] are shown in the sale/buy columns, and [3]/[4] are added to the
            // balances.
            string[] temp1 = { "", "0", "0", "0", "0" };
            // Set once the carry-over row has been inserted inside the transaction loop, so that
            // later transactions don't insert it again.
            bool check = false;
            // Date of the last row written, as yyyy-MM-dd (date_temp) and yyyy-MM (date_temp2). A
            // change in either one triggers a daily or monthly subtotal row before the next row is
            // added; an empty value means nothing has been written yet.
            string date_temp = "";
            string date_temp2 = "";
            // Accumulators in column order sale, right, buy, give. sell_00..03 reset at each day
            // change, sell_tot1..4 reset at each month change, and sell_sum1..4 never reset and
            // feed the cumulative row.
            double sell_00 = 0;
            double sell_01 = 0;
            double sell_02 = 0;
            double sell_03 = 0;
            double sell_tot1 = 0;
            double sell_tot2 = 0;
            double sell_tot3 = 0;
            double sell_tot4 = 0;
            double sell_sum1 = 0;
            double sell_sum2 = 0;
            double sell_sum3 = 0;
            double sell_sum4 = 0;


            // Columns are added by name only, so every column is typed as string and all amounts
            // are stored in the text form com_clong returns.
            DataTable table = new DataTable("data");

            table.Columns.Add("date");
            table.Columns.Add("types");
            table.Columns.Add("sale");
            table.Columns.Add("right");
            table.Columns.Add("buy");
            table.Columns.Add("give");
            table.Columns.Add("nright");
            table.Columns.Add("ngive");
            table.Columns.Add("result");
            table.Columns.Add("keyindex");

            try
            {
                // Oledbcomm is shared with other methods, so earlier parameters are removed before
                // this lookup binds the display string.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@office", o_num);

                Oledbcomm.CommandText = "select num from Office where ocode+','+onames=@office";
                // ExecuteScalar returns null when no Office matches, so ToString throws and the
                // catch sets "0"; a DBNull num gives "" instead, which the check below also turns
                // into "0".
                o_num = (Oledbcomm.ExecuteScalar()).ToString();
            }
            catch
            {
                o_num = "0";
            }

                
            if (o_num == "")
            {
                o_num = "0";
            }
            

            try
            {
                // Convert.ToDateTime throws on text it can't parse. That exception reaches the
                // outermost catch, and the table is returned with its columns but no rows.
                DateTime n_date1 = Convert.ToDateTime(date1);
                DateTime n_date2 = Convert.ToDateTime(date2);

                // Reversed dates are swapped so n_date1 is always the earlier bound; both the
                // opening-balance cut-off and the period filter depend on that.
                if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
                {
                    n_date1 = Convert.ToDateTime(date2);
                    n_date2 = Convert.ToDateTime(date1);
                }

                // Opening balances use every record dated before the start day. Receivable =
                // unpaid part (nright_price) of sales and sale carry-overs, minus collections
                // (Supply atype 3) counted as total_price+sale_price. Payable mirrors this with
                // purchases (1/91) and payments (Supply atype 4). For example, 50000 unpaid sales
                // and one collection of 30000 with sale_price 2000 give nright = 50000 - 32000 =
                // 18000.
                try
                {
                    //상품판매 이전금입고외상매출금
                    cmdtext = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=2 or atype=92) and o_num=" + o_num + " and (adate<cdate('" + make_start(n_date1, "day").ToString("u").Substring(0, 10) + "'))";
                    Oledbcomm.CommandText = cmdtext;
                    // The IIf/Format wrapper returns 0 or a whole-number string, which
                    // ConvertInt64 parses. If a later query of the four fails, the balances keep
                    // the values already computed, so a failure on the second query leaves nright
                    // at the plain sales sum.
                    nright = ConvertInt64((Oledbcomm.ExecuteScalar()).ToString());

                    //외상대수금 이전금입고외상매출금
                    cmdtext = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=3 and o_num=" + o_num + " and (adate<cdate('" + make_start(n_date1, "day").ToString("u").Substring(0, 10) + "'))";
                    Oledbcomm.CommandText = cmdtext;
                    nright -= ConvertInt64((Oledbcomm.ExecuteScalar()).ToString());

                    //상품구매 이전금입고외상매입금
                    cmdtext = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=1 or atype=91) and o_num=" + o_num + " and (adate<cdate('" + make_start(n_date1, "day").ToString("u").Substring(0, 10) + "'))";
                    Oledbcomm.CommandText = cmdtext;
                    ngive = ConvertInt64((Oledbcomm.ExecuteScalar()).ToString());

                    //외상대지급 이전금입고외상매입금
                    cmdtext = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=4 and o_num=" + o_num + " and (adate<cdate('" + make_start(n_date1, "day").ToString("u").Substring(0, 10) + "'))";
                    Oledbcomm.CommandText = cmdtext;
                    ngive -= ConvertInt64((Oledbcomm.ExecuteScalar()).ToString());
                }
                catch (System.Exception e1)
                {
                    exception(e1.ToString());
                }

                // The opening row is always the table's first row and has no date. Later code
                // relies on this when it treats Rows.Count == 1 as "no transactions in range".
                // With nright 18000 and ngive 5000, result shows 13000.
                DataRow tablerow = table.NewRow();
                tablerow["types"] = "(전일이월)";
                tablerow["nright"] = com_clong(nright.ToString(), true);
                tablerow["ngive"] = com_clong(ngive.ToString(), true);
                tablerow["result"] = com_clong((nright - ngive).ToString(), true);
                table.Rows.Add(tablerow);


                
                try
                {
                    // otype chooses which transaction types the main query includes. If several
                    // rows came back the last one read would win; a value that fails to convert is
                    // logged and leaves the previous value.
                    Oledbcomm.CommandText = "select otype from Office where num=" + o_num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            otype = Convert.ToInt32(Oledbreader["otype"].ToString());
                        }
                        catch (System.Exception e1)
                        {
                            exception(e1.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
                catch (System.Exception e) { exception(e.ToString()); }
                


                //외상이월
                try
                {
                    // Carry-over rows are read with no date filter and no ORDER BY. Each row
                    // overwrites temp1[0] and only the slots for its own atype, so afterwards
                    // temp1 holds the last date read plus the amounts of the last 92 row and the
                    // last 91 row read.
                    Oledbcomm.CommandText = "select adate,atype,total_price from BuySell where o_num=" + o_num + " and (atype=91 or atype=92)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // GetDateTime throws on a null adate; that row is logged and skipped
                            // without touching temp1.
                            temp1[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                            if (Oledbreader["atype"].ToString()=="92")
                            {
                                if (Oledbreader["total_price"].ToString() != "")
                                {
                                    temp1[1] = Oledbreader["total_price"].ToString();
                                    temp1[3] = Oledbreader["total_price"].ToString();
                                }
                                else
                                {
                                    temp1[1] = "0";
                                    temp1[3] = "0";
                                }
                            }
                            else
                            {
                                if (Oledbreader["total_price"].ToString() != "")
                                {
                                    temp1[2] = Oledbreader["total_price"].ToString();
                                    temp1[4] = Oledbreader["total_price"].ToString();
                                }
                                else
                                {
                                    temp1[2] = "0";
                                    temp1[4] = "0";
                                }
                                
                            }
                            
                        }
                        catch (System.Exception e1)
                        {
                            exception(e1.ToString());
                        }
                    }
                    Oledbreader.Close();

                }
                catch (System.Exception e) { exception(e.ToString()); }
                



                //외상이외
                cmdtext = "SELECT A.Keyindex,A.adate,A.atype,(IIF(ISNULL(B.total_price),S.sale_price*-1,B.total_price)) AS btotal,B.right_price AS bright,B.nright_price AS bnright,S.total_price AS stotal From ";
                cmdtext = cmdtext + "((Appear AS A LEFT OUTER JOIN BuySell AS B ON B.keyindex=A.keyindex)";
                cmdtext = cmdtext + "LEFT OUTER JOIN Supply AS S ON S.keyindex=A.keyindex)";
                // The fragments are joined without spaces and rely on the parentheses to separate
                // keywords, so when editing them keep a parenthesis or a space at every join.
                cmdtext = cmdtext + "where";
                // otype 2 limits the ledger to sale-side types (2 sale, 3 collection), otype 1 to
                // purchase-side types (1 purchase, 4 payment), and 3 or 4 includes both.
                // Carry-over types 91/92 never come from this query; they come from temp1.
                if (otype == 2)
                {
                    cmdtext = cmdtext + "(A.atype=2 or A.atype=3) ";
                }
                else if (otype == 1)
                {
                    cmdtext = cmdtext + "(A.atype=1 or A.atype=4) ";
                }
                else if (otype == 3 || otype == 4)
                {
                    cmdtext = cmdtext + "(A.atype=1 or A.atype=4 or A.atype=2 or A.atype=3)";
                }

                // The period bounds concatenate the DateTime values from make_start/make_end in
                // their default string form, unlike the opening-balance queries, which pass only
                // the "u" date prefix.
                cmdtext = cmdtext + "and (A.adate between cdate('" + make_start(n_date1, "day") + "') and cdate('" + make_end(n_date2, "day") + "'))";
                // Rows are sorted by date then keyindex. The subtotal logic depends on this,
                // because it emits a daily or monthly total only when the date differs from the
                // previous row.
                cmdtext = cmdtext + " and (B.o_num=" + o_num + " or S.o_num=" + o_num + ") order by A.adate,A.keyindex";

                Oledbcomm.CommandText = cmdtext;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        //외상이월
                        if (temp1[0] != "")
                        {
                            // The carry-over is inserted only when its date is on or after the
                            // start of the range. An earlier carry-over is already in the opening
                            // balance.
                            if (Convert.ToDateTime(temp1[0]) >= make_start(n_date1, "day"))
                            {

                                // The string test catches a transaction on the carry-over's own
                                // day, and the DateTime test catches later days. With a carry-over
                                // on the 5th and transactions on the 3rd and 7th, the 3rd is
                                // written normally and the carry-over row goes in just before the
                                // 7th. If every transaction is earlier, no carry-over row is added
                                // here.
                                if (Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10) == temp1[0] || Oledbreader.GetDateTime(1) > Convert.ToDateTime(temp1[0]))
                                {
                                    if (!check)
                                    {
                                        // Only the [3]/[4] copies feed the balances, so the result
                                        // column of the carry-over row already includes it.
                                        nright = Convert.ToDouble(temp1[3]) + nright;
                                        ngive = Convert.ToDouble(temp1[4]) + ngive;

                                        tablerow = table.NewRow();
                                        tablerow["date"] = temp1[0];
                                        // The same day/month break logic as for ordinary rows runs
                                        // here, so a carry-over on a new date first closes the
                                        // previous day's and month's subtotals.
                                        if (date_temp != "" && date_temp != tablerow["date"].ToString())
                                        {
                                            DataRow sum_col = table.NewRow();
                                            sum_col["types"] = "(일계:" + date_temp + ")";
                                            sum_col["sale"] = com_clong(sell_00.ToString(), true);
                                            sum_col["right"] = com_clong(sell_01.ToString(), true);
                                            sum_col["buy"] = com_clong(sell_02.ToString(), true);
                                            sum_col["give"] = com_clong(sell_03.ToString(), true);
                                            // RowError "1" marks a daily subtotal. Setting
                                            // RowError also makes the row report HasErrors, which
                                            // is how these rows can be picked out without an extra
                                            // column.
                                            sum_col.RowError = "1";
                                            table.Rows.Add(sum_col);
                                            sell_00 = 0;
                                            sell_01 = 0;
                                            sell_02 = 0;
                                            sell_03 = 0;
                                        }

                                        if (date_temp2 != "" && date_temp2 != tablerow["date"].ToString().Substring(0, 7))
                                        {
                                            DataRow sum_col = table.NewRow();
                                            sum_col["types"] = "(월계:" + date_temp2.Substring(0, 7) + ")";
                                            sum_col["sale"] = com_clong(sell_tot1.ToString(), true);
                                            sum_col["right"] = com_clong(sell_tot2.ToString(), true);
                                            sum_col["buy"] = com_clong(sell_tot3.ToString(), true);
                                            sum_col["give"] = com_clong(sell_tot4.ToString(), true);
                                            sum_col.RowError = "11";
                                            table.Rows.Add(sum_col);
                                            sell_tot1 = 0;
                                            sell_tot2 = 0;
                                            sell_tot3 = 0;
                                            sell_tot4 = 0;
                                        }

                                        // Carry-over amounts appear only in sale and buy, with
                                        // right and give shown as zero.
                                        tablerow["types"] = "(이월처리)";
                                        tablerow["sale"] = com_clong(temp1[1],true);
                                        tablerow["right"] = "0";
                                        tablerow["buy"] = com_clong(temp1[2],true);
                                        tablerow["give"] = "0";
                                        tablerow["nright"] = com_clong(nright.ToString(), true);
                                        tablerow["ngive"] = com_clong(ngive.ToString(), true);
                                        tablerow["result"] = com_clong((nright - ngive).ToString(), true);

                                        table.Rows.Add(tablerow);

                                        // The date trackers move to the carry-over date, so a
                                        // transaction later on that same day joins the same daily
                                        // subtotal instead of starting a new one.
                                        date_temp = temp1[0].Substring(0, 10);
                                        date_temp2 = temp1[0].Substring(0, 7);

                                        check = true;
                                        // The carry-over amounts enter the daily, monthly and
                                        // cumulative totals just as a transaction's amounts would.
                                        sell_00 = sell_00 + Convert.ToDouble(temp1[1]);
                                        sell_01 = sell_01 + 0;
                                        sell_02 = sell_02 + Convert.ToDouble(temp1[2]);
                                        sell_03 = sell_03 + 0;

                                        sell_tot1 = sell_tot1 + Convert.ToDouble(temp1[1]);
                                        sell_tot2 = sell_tot2 + 0;
                                        sell_tot3 = sell_tot3 + Convert.ToDouble(temp1[2]);
                                        sell_tot4 = sell_tot4 + 0;

                                        sell_sum1 = sell_sum1 + Convert.ToDouble(temp1[1]);
                                        sell_sum2 = sell_sum2 + 0;
                                        sell_sum3 = sell_sum3 + Convert.ToDouble(temp1[2]);
                                        sell_sum4 = sell_sum4 + 0;
                                    }
                                }
                            }
                        }

                        tablerow = table.NewRow();
                        // "u" formatting begins with yyyy-MM-dd, so Substring(0, 10) keeps the day
                        // and Substring(0, 7) the year-month; every date comparison in this method
                        // relies on that prefix.
                        tablerow["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);

                        // The daily subtotal is skipped for the first row (date_temp is "") and
                        // when the date repeats. With rows on day 1, day 1, day 2, one subtotal
                        // covering the first two rows is inserted before the day-2 row, and the
                        // day accumulators restart.
                        if (date_temp != "" && date_temp != tablerow["date"].ToString())
                        {
                            DataRow sum_col = table.NewRow();
                            sum_col["types"] = "(일계:" + date_temp + ")";
                            sum_col["sale"] = com_clong(sell_00.ToString(), true);
                            sum_col["right"] = com_clong(sell_01.ToString(), true);
                            sum_col["buy"] = com_clong(sell_02.ToString(), true);
                            sum_col["give"] = com_clong(sell_03.ToString(), true);
                            sum_col.RowError = "1";
                            table.Rows.Add(sum_col);
                            sell_00 = 0;
                            sell_01 = 0;
                            sell_02 = 0;
                            sell_03 = 0;
                        }

                        // A month change also changes the date, so the daily subtotal is always
                        // written before the monthly one.
                        if (date_temp2 != "" &&  date_temp2 != tablerow["date"].ToString().Substring(0, 7))
                        {
                            DataRow sum_col = table.NewRow();
                            sum_col["types"] = "(월계:" + date_temp2.Substring(0, 7) + ")";
                            sum_col["sale"] = com_clong(sell_tot1.ToString(), true);
                            sum_col["right"] = com_clong(sell_tot2.ToString(), true);
                            sum_col["buy"] = com_clong(sell_tot3.ToString(), true);
                            sum_col["give"] = com_clong(sell_tot4.ToString(), true);
                            sum_col.RowError = "11";
                            table.Rows.Add(sum_col);
                            sell_tot1 = 0;
                            sell_tot2 = 0;
                            sell_tot3 = 0;
                            sell_tot4 = 0;
                        }

                        // Purchase: only the unpaid part raises the payable. For btotal 10000 and
                        // bright 4000 with bnright 6000, buy shows 10000, give 4000, and ngive
                        // rises by 6000. The result column shows -ngive here, not nright - ngive.
                        if (Oledbreader["atype"].ToString() == "1")
                        {
                            //상품구매
                            ngive = Convert.ToDouble(Oledbreader["bnright"].ToString()) + ngive;
                            tablerow["types"] = "상품구매";
                            tablerow["sale"] = "0";
                            tablerow["right"] = "0";
                            tablerow["buy"] = com_clong(Oledbreader["btotal"].ToString(), true);
                            tablerow["give"] = com_clong(Oledbreader["bright"].ToString(), true);
                            tablerow["nright"] = "0";
                            tablerow["ngive"] = com_clong(ngive.ToString(), true);
                            tablerow["result"] = com_clong((0 - ngive).ToString(), true);


                            sell_00 = sell_00 + 0;
                            sell_01 = sell_01 + 0;
                            sell_02 = sell_02 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_03 = sell_03 + Convert.ToDouble(Oledbreader["bright"].ToString());

                            sell_tot1 = sell_tot1 + 0;
                            sell_tot2 = sell_tot2 + 0;
                            sell_tot3 = sell_tot3 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_tot4 = sell_tot4 + Convert.ToDouble(Oledbreader["bright"].ToString());

                            sell_sum1 = sell_sum1 + 0;
                            sell_sum2 = sell_sum2 + 0;
                            sell_sum3 = sell_sum3 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_sum4 = sell_sum4 + Convert.ToDouble(Oledbreader["bright"].ToString());
                        }
                        else if (Oledbreader["atype"].ToString() == "2")
                        {
                            //상품판매
                            nright = Convert.ToDouble(Oledbreader["bnright"].ToString()) + nright;
                            tablerow["types"] = "상품판매";
                            tablerow["sale"] = com_clong(Oledbreader["btotal"].ToString(), true);
                            tablerow["right"] = com_clong(Oledbreader["bright"].ToString(), true);
                            tablerow["buy"] = "0";
                            tablerow["give"] = "0";
                            tablerow["nright"] = com_clong(nright.ToString(), true);
                            tablerow["ngive"] = "0";
                            tablerow["result"] = com_clong((nright - 0).ToString(), true);

                            sell_00 = sell_00 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_01 = sell_01 + Convert.ToDouble(Oledbreader["bright"].ToString());
                            sell_02 = sell_02 + 0;
                            sell_03 = sell_03 + 0;

                            sell_tot1 = sell_tot1 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_tot2 = sell_tot2 + Convert.ToDouble(Oledbreader["bright"].ToString());
                            sell_tot3 = sell_tot3 + 0;
                            sell_tot4 = sell_tot4 + 0;

                            sell_sum1 = sell_sum1 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_sum2 = sell_sum2 + Convert.ToDouble(Oledbreader["bright"].ToString());
                            sell_sum3 = sell_sum3 + 0;
                            sell_sum4 = sell_sum4 + 0;
                        }
                        else if (Oledbreader["atype"].ToString() == "3")
                        {
                            //외상대수금
                            nright = nright - Convert.ToDouble(Oledbreader["stotal"].ToString()) + ConvertInt64(Oledbreader["btotal"].ToString());
                            tablerow["types"] = "외상대수금";
                            tablerow["sale"] = com_clong(ConvertInt64(Oledbreader["btotal"].ToString()).ToString(), true);
                            tablerow["right"] = com_clong(Oledbreader["stotal"].ToString(), true);
                            tablerow["buy"] = "0";
                            tablerow["give"] = "0";
                            tablerow["nright"] = com_clong(nright.ToString(), true);
                            tablerow["ngive"] = "0";
                            tablerow["result"] = com_clong((nright - 0).ToString(), true);

                            sell_00 = sell_00 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_01 = sell_01 + Convert.ToDouble(Oledbreader["stotal"].ToString());
                            sell_02 = sell_02 + 0;
                            sell_03 = sell_03 + 0;

                            sell_tot1 = sell_tot1 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_tot2 = sell_tot2 + Convert.ToDouble(Oledbreader["stotal"].ToString());
                            sell_tot3 = sell_tot3 + 0;
                            sell_tot4 = sell_tot4 + 0;

                            sell_sum1 = sell_sum1 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_sum2 = sell_sum2 + Convert.ToDouble(Oledbreader["stotal"].ToString());
                            sell_sum3 = sell_sum3 + 0;
                            sell_sum4 = sell_sum4 + 0;
                        }
                        else if (Oledbreader["atype"].ToString() == "4")
                        {
                            //외상대지급
                            ngive = ngive - Convert.ToDouble(Oledbreader["stotal"].ToString()) + ConvertInt64(Oledbreader["btotal"].ToString());
                            tablerow["types"] = "외상대지급";
                            tablerow["sale"] = "0";
                            tablerow["right"] = "0";
                            tablerow["buy"] = com_clong(Oledbreader["btotal"].ToString(), true);
                            tablerow["give"] = com_clong(Oledbreader["stotal"].ToString(), true);
                            tablerow["nright"] = "0";
                            tablerow["ngive"] = com_clong(ngive.ToString(), true);
                            tablerow["result"] = com_clong((0 - ngive).ToString(), true);

                            sell_00 = sell_00 + 0;
                            sell_01 = sell_01 + 0;
                            sell_02 = sell_02 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_03 = sell_03 + Convert.ToDouble(Oledbreader["stotal"].ToString());

                            sell_tot1 = sell_tot1 + 0;
                            sell_tot2 = sell_tot2 + 0;
                            sell_tot3 = sell_tot3 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_tot4 = sell_tot4 + Convert.ToDouble(Oledbreader["stotal"].ToString());

                            sell_sum1 = sell_sum1 + 0;
                            sell_sum2 = sell_sum2 + 0;
                            sell_sum3 = sell_sum3 + Convert.ToDouble(Oledbreader["btotal"].ToString());
                            sell_sum4 = sell_sum4 + Convert.ToDouble(Oledbreader["stotal"].ToString());
                        }

                        // Only transaction rows carry the Appear keyindex; the opening, carry-over
                        // and subtotal rows leave it empty.
                        tablerow["keyindex"] = Oledbreader["keyindex"];

                        table.Rows.Add(tablerow);
                        // The trackers are updated only after a row has been added, so a row that
                        // failed doesn't move the day/month break point.
                        date_temp = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        date_temp2 = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 7);
                    }
                    catch (System.Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                Oledbreader.Close();


                // One row means only the opening row exists, so no transaction fell in the range.
                // An in-range carry-over is then written along with daily, monthly and cumulative
                // rows; otherwise only the opening row is returned, with no totals.
                if (table.Rows.Count == 1)
                {
                    if (temp1[0] != "")
                    {
                        if (Convert.ToDateTime(temp1[0]) >= make_start(n_date1, "day"))
                        {
                            nright = Convert.ToDouble(temp1[3]) + nright;
                            ngive = Convert.ToDouble(temp1[4]) + ngive;

                            tablerow = table.NewRow();
                            tablerow["date"] = temp1[0];
                            tablerow["types"] = "(이월처리)";
                            tablerow["sale"] = com_clong(temp1[1],true);
                            tablerow["right"] = "0";
                            tablerow["buy"] = com_clong(temp1[2],true);
                            tablerow["give"] = "0";
                            tablerow["nright"] = com_clong(nright.ToString(), true);
                            tablerow["ngive"] = com_clong(ngive.ToString(), true);
                            tablerow["result"] = com_clong((nright - ngive).ToString(), true);

                            table.Rows.Add(tablerow);

                            date_temp = temp1[0].Substring(0, 10);
                            date_temp2 = temp1[0].Substring(0, 7);

                            sell_00 = sell_00 + Convert.ToDouble(temp1[1]);
                            sell_01 = sell_01 + 0;
                            sell_02 = sell_02 + Convert.ToDouble(temp1[2]);
                            sell_03 = sell_03 + 0;

                            sell_tot1 = sell_tot1 + Convert.ToDouble(temp1[1]);
                            sell_tot2 = sell_tot2 + 0;
                            sell_tot3 = sell_tot3 + Convert.ToDouble(temp1[2]);
                            sell_tot4 = sell_tot4 + 0;

                            sell_sum1 = sell_sum1 + Convert.ToDouble(temp1[1]);
                            sell_sum2 = sell_sum2 + 0;
                            sell_sum3 = sell_sum3 + Convert.ToDouble(temp1[2]);
                            sell_sum4 = sell_sum4 + 0;

                            DataRow sum_col = table.NewRow();
                            sum_col["types"] = "(일계:" + date_temp + ")";
                            sum_col["sale"] = com_clong(sell_00.ToString(), true);
                            sum_col["right"] = com_clong(sell_01.ToString(), true);
                            sum_col["buy"] = com_clong(sell_02.ToString(), true);
                            sum_col["give"] = com_clong(sell_03.ToString(), true);
                            sum_col.RowError = "1";
                            table.Rows.Add(sum_col);


                            sum_col = table.NewRow();
                            sum_col["types"] = "(월계:" + date_temp2.Substring(0, 7) + ")";
                            sum_col["sale"] = com_clong(sell_tot1.ToString(), true);
                            sum_col["right"] = com_clong(sell_tot2.ToString(), true);
                            sum_col["buy"] = com_clong(sell_tot3.ToString(), true);
                            sum_col["give"] = com_clong(sell_tot4.ToString(), true);
                            sum_col.RowError = "11";
                            table.Rows.Add(sum_col);


                            sum_col = table.NewRow();
                            sum_col["types"] = "(누계)";
                            sum_col["sale"] = com_clong(sell_sum1.ToString(), true);
                            sum_col["right"] = com_clong(sell_sum2.ToString(), true);
                            sum_col["buy"] = com_clong(sell_sum3.ToString(), true);
                            sum_col["give"] = com_clong(sell_sum4.ToString(), true);
                            // RowError "111" marks the cumulative row, "11" the monthly and "1"
                            // the daily rows.
                            sum_col.RowError = "111";      //누계
                            table.Rows.Add(sum_col);

                        }


                    }
                }
                else if (table.Rows.Count > 1)
                {
                    DataRow sum_col = table.NewRow();
                    sum_col["types"] = "(일계:" + date_temp + ")";
                    sum_col["sale"] = com_clong(sell_00.ToString(), true);
                    sum_col["right"] = com_clong(sell_01.ToString(), true);
                    sum_col["buy"] = com_clong(sell_02.ToString(), true);
                    sum_col["give"] = com_clong(sell_03.ToString(), true);
                    sum_col.RowError = "1";
                    table.Rows.Add(sum_col);


                    sum_col = table.NewRow();
                    sum_col["types"] = "(월계:" + date_temp2.Substring(0, 7) + ")";
                    sum_col["sale"] = com_clong(sell_tot1.ToString(), true);
                    sum_col["right"] = com_clong(sell_tot2.ToString(), true);
                    sum_col["buy"] = com_clong(sell_tot3.ToString(), true);
                    sum_col["give"] = com_clong(sell_tot4.ToString(), true);
                    sum_col.RowError = "11";
                    table.Rows.Add(sum_col);


                    sum_col = table.NewRow();
                    sum_col["types"] = "(누계)";
                    sum_col["sale"] = com_clong(sell_sum1.ToString(), true);
                    sum_col["right"] = com_clong(sell_sum2.ToString(), true);
                    sum_col["buy"] = com_clong(sell_sum3.ToString(), true);
                    sum_col["give"] = com_clong(sell_sum4.ToString(), true);
                    sum_col.RowError = "111";      //누계
                    table.Rows.Add(sum_col);
                }
            }
            catch (System.Exception e) { exception(e.ToString()); }
            return table;
        }




        /// <summary>
        /// Returns one row per partner summarising period sales, collections, purchases and
        /// payments, plus a grand-total row. The result is also kept in the shared dt field, which
        /// each call replaces.
        /// </summary>
        public DataTable db_fil_office_ledger_detail(string date_start, string date_end, string office1)
        {
            xml_load();


            // Lets the Windows Forms message loop process pending events between the stages of
            // this query.
            Application.DoEvents();

            string command_text = "";
            string[] sdate = { "", "" };

            DateTime d_e;
            DateTime d_n;

            d_e = Convert.ToDateTime(date_start);
            d_n = Convert.ToDateTime(date_end); ;

            // As in the ledger, reversed dates are swapped so d_e is the start and d_n the end.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                d_e = Convert.ToDateTime(date_end);
                d_n = Convert.ToDateTime(date_start);
            }

            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@office", office1);

                Oledbcomm.CommandText = "select num from Office where ocode+','+onames=@office";
                // An unmatched partner makes ExecuteScalar return null and ToString throw, so
                // office1 becomes "0"; the check below does the same for "".
                office1 = (Oledbcomm.ExecuteScalar()).ToString();
            }
            catch
            {
                office1 = "0";
            }

            if (office1 == "")
            {
                office1 = "0";
            }


            



            sdate[0] = "and (adate<cdate('" + make_start(d_e, "day").ToString("u").Substring(0, 10) + "'))";
            // sdate[1] is the period filter appended to each of the four subqueries, so every
            // amount below covers only the chosen range.
            sdate[1] = "and (adate between cdate('" + make_start(d_e, "day") + "') and cdate('" + make_end(d_n, "day") + "'))";


            //외상이월포함
            command_text = "SELECT os.num,os.ocode,onames,ophone, ";
            // For the sale side: sell_total = sales(2) + sale carry-overs(92) - collection
            // sale_price, and sell_right = collection totals + paid part of sales. s_nright2 works
            // out to sell_total - sell_right. For example, b_total 100000, b_pass 20000 and rights
            // 40000, with s_total 30000 and s_sale 5000, give 115000, 70000 and 45000.
            command_text = command_text + "(IIf(IsNull(B4.b_total),0,B4.b_total) + IIf(IsNull(B4.b_pass),0,B4.b_pass) - IIf(IsNull(S4.s_sale),0,S4.s_sale)) AS sell_total, ";
            command_text = command_text + "(IIf(IsNull(S4.s_total),0,S4.s_total) + IIf(IsNull(B4.rights),0,B4.rights)) AS sell_right, ";
            // The buy-side columns mirror the sale side using purchases (1/91) and payments
            // (Supply atype 4), so b_nright2 equals buy_total - buy_right.
            command_text = command_text + "(IIf(IsNull(B3.b_total),0,B3.b_total) + IIf(IsNull(B3.b_pass),0,B3.b_pass) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) AS buy_total, ";
            command_text = command_text + "(IIf(IsNull(S3.s_total),0,S3.s_total) + IIf(IsNull(B3.rights),0,B3.rights)) AS buy_right, ";
            command_text = command_text + "((IIf(IsNull(B3.b_total),0,B3.b_total) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) - (IIf(IsNull(S3.s_total),0,S3.s_total)  + IIf(IsNull(B3.rights),0,B3.rights)) + IIf(IsNull(B3.b_pass),0,B3.b_pass)) AS b_nright2, ";
            command_text = command_text + "((IIf(IsNull(B4.b_total),0,B4.b_total) - IIf(IsNull(S4.s_sale),0,S4.s_sale)) - (IIf(IsNull(S4.s_total),0,S4.s_total)  + IIf(IsNull(B4.rights),0,B4.rights)) + IIf(IsNull(B4.b_pass),0,B4.b_pass)) AS s_nright2  ";
            // Office is the left side of every join, so partners with no activity still appear;
            // IsNull turns their missing sums into 0.
            command_text = command_text + "FROM (((Office AS os ";
            command_text = command_text + "LEFT JOIN (SELECT B3.o_num, SUM(IIF((atype=1),B3.total_price,0)) AS b_total, SUM(IIF((atype=91),B3.total_price,0)) AS b_pass,  SUM(B3.right_price) AS rights FROM BuySell AS B3 ";
            command_text = command_text + "WHERE atype in (1,91) " + sdate[1] + " GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
            command_text = command_text + "LEFT JOIN (SELECT S3.o_num, SUM(S3.total_price) AS s_total, SUM(S3.sale_price) AS s_sale FROM  Supply AS S3 ";
            command_text = command_text + "WHERE atype=4 " + sdate[1] + " GROUP BY o_num) AS S3 ON os.num = S3.o_num) ";
            command_text = command_text + "LEFT JOIN (SELECT B4.o_num, SUM(IIF((atype=2),B4.total_price,0)) AS b_total, SUM(IIF((atype=92),B4.total_price,0)) AS b_pass, SUM(B4.right_price) AS rights FROM BuySell AS B4 ";
            command_text = command_text + "WHERE  atype in (2,92) " + sdate[1] + " GROUP BY o_num) AS B4 ON os.num = B4.o_num) ";
            command_text = command_text + "LEFT JOIN (SELECT S4.o_num, SUM(S4.total_price) AS s_total, SUM(S4.sale_price) AS s_sale FROM  Supply AS S4 ";
            command_text = command_text + "WHERE atype=3 " + sdate[1] + " GROUP BY o_num) AS S4 ON os.num = S4.o_num ";

            // office1 is "0" here when no partner was selected or matched; the filter is then
            // skipped and the summary covers every partner.
            if (office1 != "" && office1 != "0")
            {
                command_text = command_text + "where os.num=" + office1;
            }
            command_text = command_text + " ORDER BY ocode,onames";


            Application.DoEvents();

            try
            {
                Oledbcomm.CommandText = command_text;

                // If this fails the error is only logged. The Read loop below runs inside its own
                // try, so the method then returns the empty column set.
                Oledbreader = Oledbcomm.ExecuteReader();
            }
            catch (System.Exception e1)
            {
                exception(e1.ToString());
            }

            Application.DoEvents();


            dt = new DataTable("collector");

            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");
            dt.Columns.Add("ophone");
            dt.Columns.Add("sale");
            dt.Columns.Add("re_sale");
            dt.Columns.Add("buy");
            dt.Columns.Add("re_buy");
            dt.Columns.Add("nsale");
            dt.Columns.Add("nbuy");
            dt.Columns.Add("price");
            dt.Columns.Add("type");


            ///////전체합
            Int64 total_sell_total = 0; 
            Int64 total_sell_right = 0; 
            Int64 total_buy_total = 0; 
            Int64 total_buy_right = 0; 
            Int64 total_b_nright2 = 0; 
            Int64 total_s_nright2 = 0;

            DataRow tablerow;
            
            try
            {
                while (Oledbreader.Read())
                {
                    
                    Int64 sell_total = 0;  //판매금
                    Int64 sell_right = 0;  //판매회수금
                    Int64 buy_total = 0;  //구매금
                    Int64 buy_right = 0;  //구매지급금
                    Int64 s_nright2 = 0;  //매출금
                    Int64 b_nright2 = 0;  //매입금
                    Int64 price = 0;

                    tablerow = dt.NewRow();
                    try
                    {
                        tablerow["ocode"] = Oledbreader["ocode"];
                        tablerow["onames"] = Oledbreader["onames"];
                        tablerow["ophone"] = Oledbreader["ophone"];


                        // Each computed column is parsed with ConvertInt64, so all arithmetic here
                        // is in Int64 and not double as in the ledger.
                        sell_total = ConvertInt64(Oledbreader["sell_total"].ToString());
                        sell_right = ConvertInt64(Oledbreader["sell_right"].ToString());
                        buy_total = ConvertInt64(Oledbreader["buy_total"].ToString());
                        buy_right = ConvertInt64(Oledbreader["buy_right"].ToString());
                        s_nright2 = ConvertInt64(Oledbreader["s_nright2"].ToString());
                        b_nright2 = ConvertInt64(Oledbreader["b_nright2"].ToString());

                        // Net position is receivable minus payable. 45000 owed by the partner
                        // against 60000 owed to them gives -15000, which takes the first label;
                        // zero or positive takes the second.
                        price = s_nright2 - b_nright2;

                        tablerow["sale"] = com_clong(sell_total.ToString(), true);
                        tablerow["re_sale"] = com_clong(sell_right.ToString(), true);
                        tablerow["buy"] = com_clong(buy_total.ToString(), true);
                        tablerow["re_buy"] = com_clong(buy_right.ToString(), true);
                        tablerow["nsale"] = com_clong(s_nright2.ToString(), true);
                        tablerow["nbuy"] = com_clong(b_nright2.ToString(), true);
                        tablerow["price"] = com_clong(price.ToString(), true);

                        if (price < 0)
                        {
                            tablerow["type"] = "(미지급)";
                        }
                        else
                        {
                            tablerow["type"] = "(미수)";
                        }

                        total_sell_total = total_sell_total + sell_total;
                        total_sell_right = total_sell_right + sell_right;
                        total_buy_total = total_buy_total + buy_total;
                        total_buy_right = total_buy_right + buy_right;
                        total_b_nright2 = total_b_nright2 + b_nright2;
                        total_s_nright2 = total_s_nright2 + s_nright2;

                        dt.Rows.Add(tablerow);
                    }
                    catch (System.Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                Oledbreader.Close();

                // The grand-total row is added only when at least one partner row exists. Here
                // RowError "1" marks the total row, unlike the ledger, where "1" means a daily
                // subtotal.
                if (dt.Rows.Count != 0)
                {
                    tablerow = dt.NewRow();
                    tablerow.RowError = "1";
                    tablerow["onames"] = "(누계)";
                    tablerow["sale"] = com_clong(total_sell_total.ToString(), true);
                    tablerow["re_sale"] = com_clong(total_sell_right.ToString(), true);
                    tablerow["buy"] = com_clong(total_buy_total.ToString(), true);
                    tablerow["re_buy"] = com_clong(total_buy_right.ToString(), true);
                    tablerow["nsale"] = com_clong(total_s_nright2.ToString(), true);
                    tablerow["nbuy"] = com_clong(total_b_nright2.ToString(), true);
                    // The total net is computed from the summed columns, so it equals the sum of
                    // the per-partner price values.
                    tablerow["price"] = com_clong((total_s_nright2 - total_b_nright2).ToString(), true);
                    dt.Rows.Add(tablerow);      
                }
            }
            catch (System.Exception e1)
            {
                exception(e1.ToString());
            }
            // Returns the shared dt, which is the same instance other members of this class can
            // see until the next call replaces it.
            return dt;
        }


    }
}
