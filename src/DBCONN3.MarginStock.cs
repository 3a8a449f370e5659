/*
 * Builds report tables for the sales and stock screens from an Access-style database, using Jet
 * SQL functions such as IIf, IsNull and cdate. All three methods share the class's Oledbcomm
 * command, its Oledbreader reader and its dt table field, so their calls must not overlap.
 * Db_office_margin_statement sums one period's sales value and stock cost per office.
 * Db_product_status builds a per-product stock movement table with an opening balance, period
 * in/out and remainder. Both add a final totals row. nright_price returns three summed amounts for
 * one u_num/o_num pair, either within a date range or before a start date.
 */
#define __INCLUDE_COMMENT__


using System;
using System.Data;
using System.Windows.Forms;

using AxSHDocVw;
using CROSSCERTLib;

using System.Security.Cryptography;
using System.Xml.XPath;
using System.Management;

using MySql.Data.MySqlClient;

namespace selvalin
{
    public partial class DBCONN3
    {
        #region "영업현황-거래처별 미수금 현황"

        /// <summary>
        /// Returns one row per office with the period's price, stock cost and margin, plus a "(누계)"
        /// totals row. If office1 is non-empty, offices are limited to those whose "ocode,onames"
        /// string falls between the bounds. Errors are passed to exception() and not rethrown, so
        /// the caller may get a partly filled table.
        /// </summary>
        public System.Data.DataTable Db_office_margin_statement(string date_start, string date_end, string office1, string office2)
        {

            xml_load();

            string sql = "";
            dt = new System.Data.DataTable("all");

            // The dates are parsed before the try block, so an unparsable date string throws out
            // of this method instead of going to exception().
            DateTime ddate_start = Convert.ToDateTime(date_start);
            DateTime ddate_end = Convert.ToDateTime(date_end);

            // Reversed bounds are swapped so the BETWEEN filter below always runs from the earlier
            // day to the later one.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                ddate_start = Convert.ToDateTime(date_end);
                ddate_end = Convert.ToDateTime(date_start);
            }

            try
            {
                // Stays empty when office1 is empty, which leaves the outer query unfiltered so
                // every office row is returned.
                string as_wheres = "";
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);

                    // Concatenates code and name with a comma so the range compares one combined
                    // string, for example "A01,Name" against both bounds.
                    as_wheres = "where ocode+','+onames between @us1 and @us2";
                }



                // Each IIf(IsNull(...)) turns a missing aggregate into 0. Offices with no matching
                // BuySell_Products rows still appear through the LEFT OUTER JOIN, with zero
                // totals.
                sql = "SELECT O.num,ocode,onames, ";

                sql += "IIf(IsNull(S1.uni1),0,Format(S1.uni1,0)) AS units1, ";
                sql += "IIf(IsNull(S1.price1),0,Format(S1.price1,0)) AS prices1, ";
                sql += "IIf(IsNull(S1.stock1),0,Format(S1.stock1,0)) AS stocks1, ";

                sql += "IIf(IsNull(S2.uni2),0,Format(S2.uni2,0)) AS units2, ";
                sql += "IIf(IsNull(S2.sprice2),0,Format(S2.sprice2,0)) AS sprices2, ";
                sql += "IIf(IsNull(S2.tprice2),0,Format(S2.tprice2,0)) AS tprices2, ";
                sql += "IIf(IsNull(S2.stock2),0,Format(S2.stock2,0)) AS stocks2 ";

                // Access requires the first join to be wrapped in parentheses before a second LEFT
                // OUTER JOIN can be chained onto Office.
                sql += "FROM   ( Office AS O ";
                sql += "LEFT OUTER JOIN ";
                sql += "(SELECT o_num, SUM(unit) AS uni1, ";
                sql += "SUM(supply_price+tax_price) AS price1, ";
                // Stock cost is stock_price times unit, with unit negated for sub_type=8 rows so
                // those rows reduce the sum instead of adding to it.
                sql += "SUM(stock_price*IIf((sub_type=8),(unit*-1),unit)) AS stock1 ";
                sql += "FROM    BuySell_Products AS S1 ";
                sql += "WHERE atype=2";
                // S1 covers rows dated strictly before the start day, so it is the balance carried
                // in before the period.
                sql += " AND (bsdate<cdate('" + make_start(ddate_start, "day") + "')) ";
                sql += "GROUP BY o_num ";
                sql += ")  AS S1 ON(O.num = S1.o_num)) ";


                // S2 covers the requested period itself. make_start and make_end give the
                // day-level bounds for the BETWEEN.
                sql += "LEFT OUTER JOIN ";
                sql += "(SELECT o_num, SUM(unit) AS uni2, ";
                sql += "SUM(supply_price) AS sprice2, ";
                sql += "SUM(tax_price) AS tprice2, ";
                sql += "SUM(stock_price*IIf((sub_type=8),(unit*-1),unit)) AS stock2 ";
                sql += "FROM    BuySell_Products AS S2 ";
                sql += "WHERE atype=2";
                sql += " AND (bsdate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "')) ";
                sql += "GROUP BY o_num ";
                sql += ")  AS S2 ON(O.num = S2.o_num) " + as_wheres;

                // Every column is untyped, so it holds the formatted strings produced by com and
                // com_clong.
                dt.Columns.Add("ocode");
                dt.Columns.Add("onames");
                dt.Columns.Add("stock");
                dt.Columns.Add("price");
                dt.Columns.Add("merit");

                // Running totals for the summary row. They accumulate across every office row that
                // was added without an exception.
                long o_price = 0;
                long o_tprice = 0;
                double df_count = 0;
                double o_stock = 0;
                double o_merit = 0;
                double t_merit = 0;

                DataRow r;

                // The same command object carries any parameters added above, so the SQL text must
                // be set after them and before ExecuteReader.
                Oledbcomm.CommandText = sql;

                try
                {
                    Oledbreader = Oledbcomm.ExecuteReader();
                }
                catch (Exception eq)
                {
                    exception(eq.ToString());
                }

                // The loop reads only the S2 (in-period) columns. An exception on one row is
                // logged and that office is skipped, while the loop continues.
                while (Oledbreader.Read())
                {
                    try
                    {
                        r = dt.NewRow();

                        r["ocode"] = Oledbreader["ocode"];
                        r["onames"] = Oledbreader["onames"];

                        //매출
                        o_price = 0;
                        o_merit = 0;

                        // The sale value is supply plus tax. Example: sprices2 1,000 and tprices2
                        // 100 give o_price 1,100.
                        o_price = ConvertInt64(Oledbreader["sprices2"].ToString()) + ConvertInt64(Oledbreader["tprices2"].ToString());
                        o_stock = Convert.ToDouble(Oledbreader["stocks2"].ToString());
                        // The margin is the sale value minus stock cost. Continuing the example,
                        // with stocks2 700 the merit is 1,100 − 700 = 400.
                        o_merit = o_price - o_stock;

                        r["price"] = com_clong(o_price.ToString(), true);
                        r["stock"] = com(o_stock.ToString(), true, "price");
                        r["merit"] = com(o_merit.ToString(), true, "price");

                        // Added only after the row's values parsed, so a row that failed above
                        // does not affect the totals.
                        o_tprice += o_price;
                        df_count += o_stock;
                        t_merit += o_merit;


                        dt.Rows.Add(r);


                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }

                // The reader must be closed before the shared command can run another query.
                Oledbreader.Close();

                // The totals row is added only when at least one office row exists, so an empty
                // result stays empty.
                if (dt.Rows.Count != 0)
                {
                    r = dt.NewRow();

                    // Setting RowError makes DataRow.HasErrors true. This marks the row as the
                    // summary row rather than an office.
                    r.RowError = "1";

                    r["onames"] = "(누계)";
                    r["price"] = com_clong(o_tprice.ToString(), true);
                    r["stock"] = com(df_count.ToString(), true, "price");
                    r["merit"] = com(t_merit.ToString(), true, "price");

                    dt.Rows.Add(r);
                }

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }

            return dt;
        }
        #endregion

        #region "영업현황-제품별 가맹점 판매현황"
        /// <summary>
        /// Returns three amounts for one u_num/o_num pair. [0] is the BuySell total plus the
        /// o_num-wide automatic amount, [1] is the Call price of one call_type set minus another
        /// set, and [2] is [0] − [1]. Type 1 reads atype 1/4/91 rows, and any other type reads
        /// atype 2/3/92 rows with the two call_type sets swapped.
        /// </summary>
        private long[] nright_price(string u_num, string o_num, int type, string date_start, string date_end)
        {

            //날짜 설정
            DateTime ddate_start = Convert.ToDateTime(date_start);
            // The end date starts out equal to the start date. It only matters when date_end is
            // supplied and replaces it below.
            DateTime ddate_end = Convert.ToDateTime(date_start);

            // An empty date_end switches every query to the "before start day" form, which gives
            // the cumulative amount prior to the start.
            if (date_end != "")
            {
                ddate_end = Convert.ToDateTime(date_end);
            }

            // New long arrays are zero-filled, so any sum that comes back NULL or fails leaves its
            // slot at 0.
            long[] lprice = new long[3];

            try
            {
                // The round trip through Int64 rejects non-numeric ids before they are
                // concatenated into SQL. A FormatException here jumps to the outer catch, and all
                // three slots are returned as 0.
                u_num = Convert.ToInt64(u_num).ToString();
                o_num = Convert.ToInt64(o_num).ToString();

                //매출
                if (type == 1)
                {

                    //총 판매금액
                    if (date_end != "")
                    {
                        // This query filters by both u_num and o_num. The automatic-amount queries
                        // further down filter by o_num only.
                        Oledbcomm.CommandText = "select sum(total_price) as total_price from BuySell where u_num=" + u_num + " and o_num=" + o_num + " and atype=1 and ";
                        Oledbcomm.CommandText += " adate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "')";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(total_price) as total_price from BuySell where u_num=" + u_num + " and o_num=" + o_num + " and atype=1 and ";
                        Oledbcomm.CommandText += " adate < cdate('" + make_start(ddate_start, "day") + "')";
                    }


                    // A SUM query returns exactly one row, so the while loop runs once. A NULL sum
                    // reads as an empty string and is skipped by the check below.
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // Assigns rather than adds, so lprice[0] holds just this sum before
                            // the automatic amount is added later.
                            if (Oledbreader["total_price"].ToString() != "")
                            {
                                lprice[0] = ConvertInt64(Oledbreader["total_price"].ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();


                    //총 공급가액
                    if (date_end != "")
                    {
                        // Call rows of atype 1 or 4 with call_type 2, 14, 22, 23 or 32 form the
                        // amount that the next query's call_type set is subtracted from.
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=1 or atype=4) and ";
                        Oledbcomm.CommandText += " cdate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=1 or atype=4) and ";
                        Oledbcomm.CommandText += " cdate < cdate('" + make_start(ddate_start, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "")
                            {
                                lprice[1] = ConvertInt64(Oledbreader["call_price"].ToString());
                            }
                        }
                        catch (Exception ascd)
                        {
                            exception(ascd.ToString());
                        }
                    }
                    Oledbreader.Close();


                    //총 공급가 - 반품 
                    if (date_end != "")
                    {
                        // Reads the opposite call_type set (1, 13, 21, 31). Its sum is subtracted
                        // from lprice[1] in the loop below.
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=1 or atype=4) and ";
                        Oledbcomm.CommandText += " cdate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=1 or atype=4) and ";
                        Oledbcomm.CommandText += " cdate < cdate('" + make_start(ddate_start, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "")
                            {
                                // Example: with 2,000 from the previous query and 500 here,
                                // lprice[1] becomes 1,500.
                                lprice[1] = lprice[1] - ConvertInt64(Oledbreader["call_price"].ToString());
                            }
                        }
                        catch (Exception ee)
                        {
                            exception(ee.ToString());
                        }
                    }
                    Oledbreader.Close();


                    //자동 지급금 - 매출일때만 적용
                    if (date_end != "")
                    {
                        // The column is unnamed, so the result is read by ordinal 0 rather than by
                        // name.
                        Oledbcomm.CommandText = "select sum(total_price) from BuySell where o_num=" + o_num + " and atype=91 and ";
                        Oledbcomm.CommandText += " adate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "')";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(total_price) from BuySell where o_num=" + o_num + " and atype=91 and ";
                        Oledbcomm.CommandText += " adate < cdate('" + make_start(ddate_start, "day") + "')";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                // Adds onto the BuySell total. Example: 5,000 plus 300 gives
                                // lprice[0] = 5,300.
                                lprice[0] = lprice[0] + ConvertInt64(Oledbreader[0].ToString());
                            }
                            else
                            {
                                lprice[0] = lprice[0];
                            }
                        }
                        catch (Exception qqqq)
                        {
                            exception(qqqq.ToString());
                        }

                    }
                    Oledbreader.Close();

                }

                //매입
                else
                {
                    //총 구입금액
                    if (date_end != "")
                    {
                        // The purchase branch has the same four-query shape as the sales branch,
                        // with atype 2 here instead of 1.
                        Oledbcomm.CommandText = "select sum(total_price) as total_price from BuySell where u_num=" + u_num + " and o_num=" + o_num + " and atype=2 and ";
                        Oledbcomm.CommandText += " adate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "')";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(total_price) as total_price from BuySell where u_num=" + u_num + " and o_num=" + o_num + " and atype=2 and ";
                        Oledbcomm.CommandText += " adate < cdate('" + make_start(ddate_start, "day") + "')";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["total_price"].ToString() != "")
                            {
                                lprice[0] = ConvertInt64(Oledbreader["total_price"].ToString());
                            }
                        }
                        catch (Exception eqwr)
                        {
                            exception(eqwr.ToString());
                        }
                    }
                    Oledbreader.Close();


                    //총 공급가액
                    if (date_end != "")
                    {
                        // For atype 2 or 3, the positive call_type set is 1, 13, 21, 31, which is
                        // the set the sales branch subtracts.
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=2 or atype=3) and ";
                        Oledbcomm.CommandText += " cdate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=2 or atype=3) and ";
                        Oledbcomm.CommandText += " cdate < cdate('" + make_start(ddate_start, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "")
                            {
                                lprice[1] = ConvertInt64(Oledbreader["call_price"].ToString());
                            }
                        }
                        catch (Exception qwdd)
                        {
                            exception(qwdd.ToString());
                        }
                    }
                    Oledbreader.Close();


                    //총 공급가 - 반품 
                    if (date_end != "")
                    {
                        // Here call_type 2, 14, 22, 23 and 32 are subtracted, mirroring the sales
                        // branch in reverse.
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=2 or atype=3) and ";
                        Oledbcomm.CommandText += " cdate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(call_price) as call_price from Call where u_num=" + u_num + " and o_num=" + o_num + " and (atype=2 or atype=3) and ";
                        Oledbcomm.CommandText += " cdate < cdate('" + make_start(ddate_start, "day") + "') and ";
                        Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "")
                            {
                                lprice[1] = lprice[1] - ConvertInt64(Oledbreader["call_price"].ToString());
                            }
                        }
                        catch (Exception qqrwr)
                        {
                            exception(qqrwr.ToString());
                        }
                    }
                    Oledbreader.Close();


                    //자동 지급금
                    if (date_end != "")
                    {
                        // atype 92 rows for this o_num are added to the purchase total, just as
                        // atype 91 rows are in the sales branch.
                        Oledbcomm.CommandText = "select sum(total_price) from BuySell where o_num=" + o_num + " and atype=92 and ";
                        Oledbcomm.CommandText += " adate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "')";
                    }
                    else
                    {
                        Oledbcomm.CommandText = "select sum(total_price) from BuySell where o_num=" + o_num + " and atype=92 and ";
                        Oledbcomm.CommandText += " adate < cdate('" + make_start(ddate_start, "day") + "')";
                    }


                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                lprice[0] = lprice[0] + ConvertInt64(Oledbreader[0].ToString());
                            }
                            else
                            {
                                lprice[0] = lprice[0];
                            }
                            
                        }
                        catch (Exception qqefff)
                        {
                            exception(qqefff.ToString());
                        }
                    }
                    Oledbreader.Close();

                }

                // Continuing the sales example, 5,300 − 1,500 gives lprice[2] = 3,800. The line is
                // skipped if an earlier step threw, and slot 2 then stays 0.
                lprice[2] = lprice[0] - lprice[1];


            }
            catch (Exception eww)
            {
                // Any failure is only logged, so the caller gets whatever slots had been filled by
                // then.
                exception(eww.ToString());
            }


            return lprice;
        }
        #endregion


        #region "보고서-입출고내역통보 [기간별,품목별]"
        /// <summary>
        /// Returns one row per product, with the stock balance before the start day, input and
        /// output within the period, the remaining quantity and its stock value, plus a totals row.
        /// choice "1" to "4" filters rows by remainder or activity, and any other value keeps every
        /// product.
        /// </summary>
        public System.Data.DataTable Db_product_status(string date_start, string date_end, string product1, string product2, string choice)
        {

            xml_load();

            // Pumps pending UI messages so the form can repaint before the query starts.
            Application.DoEvents();
            Application.DoEvents();


            string sql = "";
            string[] wheres = { "", "" };
            string as_wheres = "";

            DateTime ddate_start = Convert.ToDateTime(date_start);
            DateTime ddate_end = Convert.ToDateTime(date_end);

            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                ddate_start = Convert.ToDateTime(date_end);
                ddate_end = Convert.ToDateTime(date_start);
            }

            // wheres[0] selects movements before the start day, giving the opening balance.
            // wheres[1] selects movements within the period.
            wheres[0] = " where (bsdate<cdate('" + make_start(ddate_start, "day") + "')) ";
            wheres[1] = " where (bsdate between cdate('" + make_start(ddate_start, "day") + "') and cdate('" + make_end(ddate_end, "day") + "')) ";


            // When product1 is empty, no product filter is applied and no parameters are added.
            if (product1 != "")
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pro1", product1);
                Oledbcomm.Parameters.Add("@pro2", product2);

                as_wheres = " where pcode+','+pname+','+pstandard+','+pdstandard between @pro1 and @pro2 ";
            }


            // The "hidden" column carries the Products.num key alongside the visible product code.
            dt = new System.Data.DataTable("final");

            dt.Columns.Add("p_num");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("pre_unit");
            dt.Columns.Add("input");
            dt.Columns.Add("output");
            dt.Columns.Add("remain");
            dt.Columns.Add("stock_price");
            dt.Columns.Add("pright_unit");
            dt.Columns.Add("hidden");


            // Per-product sums come from two aggregate subqueries. PS covers the opening part, and
            // S covers the period.
            sql = "SELECT P.num,pcode,pname,pstandard,pdstandard,pright_unit, ";

            sql += "IIf(IsNull(PS.puni1),0,PS.puni1) AS punits1, ";
            sql += "IIf(IsNull(PS.puni2),0,PS.puni2) AS punits2, ";
            sql += "IIf(IsNull(S.uni_b),0,S.uni_b) AS units_b, ";
            sql += "IIf(IsNull(S.uni_s),0,S.uni_s) AS units_s, ";
            sql += "(IIf(IsNull(PS.pre_stock1),0,PS.pre_stock1) - IIf(IsNull(PS.pre_stock2),0,PS.pre_stock2)) AS stocks1, ";
            sql += "(IIf(IsNull(S.stock1),0,S.stock1) - IIf(IsNull(S.stock2),0,S.stock2)) AS stocks2 ";



            sql += "FROM   ( Products AS P LEFT OUTER JOIN (SELECT p_num, ";
            // atype 1, 7, 93 and 99 count as input, with sub_type=2 rows negated. atype 2 and 6
            // count as output, with sub_type=8 rows negated. Any other atype adds 0.
            sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) AS puni1, ";
            sql += " SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) AS puni2, ";
            sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(stock_price*unit*-1),stock_price*unit),0)) AS pre_stock1, ";
            sql += " SUM(IIF((atype in (2,6)),IIF((sub_type=8),(stock_price*unit*-1),stock_price*unit),0)) AS pre_stock2 ";
            sql += "FROM    BuySell_Products AS PS ";
            sql += wheres[0];
            sql += " GROUP BY p_num)  AS PS ON(P.num = PS.p_num))  ";
            // The period subquery uses the same input/output rules as PS, so opening and period
            // figures are directly comparable.
            sql += "LEFT OUTER JOIN (SELECT p_num,";
            sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) AS uni_b, ";
            sql += "SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) AS uni_s, ";
            sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(stock_price*unit*-1),stock_price*unit),0)) AS stock1, ";
            sql += " SUM(IIF((atype in (2,6)),IIF((sub_type=8),(stock_price*unit*-1),stock_price*unit),0)) AS stock2 ";
            sql += "FROM BuySell_Products AS S  ";
            sql += wheres[1];

            // Sorting by code, name and both standard columns gives a stable row order for the
            // display.
            sql += " GROUP BY p_num)  AS S ON(P.num = S.p_num) " + as_wheres;
            sql += " ORDER BY pcode,pname,pstandard,pdstandard";


            try
            {
                Oledbcomm.CommandText = sql;

                try
                {
                    Oledbreader = Oledbcomm.ExecuteReader();
                }
                catch (Exception e)
                {
                    exception(e.ToString());
                }



                // These are running totals for the summary row. pu_b, iu_s and ou_b sum opening,
                // input and output over every kept row. iu_b and stock_price sum only rows with a
                // non-zero remainder.
                double stock_price, cu_stock_price, pu_b, iu_s, ou_b, iu_b;

                double cu_b = 0.0;

                DataRow r;

                stock_price = cu_stock_price = pu_b = iu_s = ou_b = iu_b = 0.0;

                while (Oledbreader.Read())
                {
                    try
                    {
                        // The per-product quantities are reset on each pass so a skipped product
                        // does not leave values behind.
                        double ru_b = 0.0, ru_s = 0.0, ou_s = 0.0;
                        ru_b = ru_s = ou_s = cu_b = 0.0;

                        // The opening balance is earlier input minus earlier output. Example:
                        // punits1 10 and punits2 4 give ru_b 6.
                        ru_b = Convert.ToDouble(Oledbreader["punits1"].ToString()) - Convert.ToDouble(Oledbreader["punits2"].ToString());
                        ru_s = Convert.ToDouble(Oledbreader["units_b"].ToString());
                        ou_s = Convert.ToDouble(Oledbreader["units_s"].ToString());

                        // The remainder is opening plus input minus output. Example: 6 + 5 − 8 =
                        // 3.
                        cu_b = ru_b + ru_s - ou_s;

                        // The stock value adds the opening value (earlier input minus output cost)
                        // to the period value computed the same way.
                        cu_stock_price = Convert.ToDouble(Oledbreader["stocks1"].ToString()) + Convert.ToDouble(Oledbreader["stocks2"].ToString());

                        // choice "1" keeps products with a remainder of 0 or less. "2" keeps those
                        // with a positive remainder. "3" keeps those with any input or output in
                        // the period.
                        if (choice == "1")
                        {
                            if (cu_b > 0) continue;
                        }
                        else if (choice == "2")
                        {
                            if (cu_b <= 0) continue;
                        }
                        else if (choice == "3")
                        {
                            if (ru_s == 0 && ou_s == 0) continue;
                        }
                        else if (choice == "4")
                        {
                            // Skips products whose pright_unit is below the remainder. Example:
                            // pright_unit 5 and cu_b 3 is kept, while pright_unit 2 and cu_b 3 is
                            // skipped.
                            if (Convert.ToDouble(Oledbreader["pright_unit"].ToString()) < cu_b) continue;
                        }

                        r = dt.NewRow();

                        // Rows are built only after the filter passed, so skipped products add
                        // nothing to any total.
                        r["hidden"] = Oledbreader["num"];

                        r["p_num"] = Oledbreader["pcode"];
                        r["pname"] = Oledbreader["pname"];
                        r["pstandard"] = Oledbreader["pstandard"];
                        r["pdstandard"] = Oledbreader["pdstandard"];
                        r["pre_unit"] = com(ru_b.ToString(), true, "unit");
                        r["input"] = com(ru_s.ToString(), true, "unit");
                        r["output"] = com(ou_s.ToString(), true, "unit");
                        r["remain"] = com(cu_b.ToString(), true, "unit");

                        // A zero remainder shows a stock value of 0, and that product is left out
                        // of the remaining-quantity and stock-value totals.
                        if (cu_b == 0)
                        {
                            r["stock_price"] = 0;
                        }
                        else
                        {
                            r["stock_price"] = com(cu_stock_price.ToString(), true, "price");
                            iu_b += cu_b;
                            stock_price += cu_stock_price;
                        }


                        r["pright_unit"] = com(Oledbreader["pright_unit"].ToString(), true, "unit");


                        dt.Rows.Add(r);



                        // These totals are collected for every row that was added, including rows
                        // with a zero remainder.
                        pu_b += ru_b;
                        iu_s += ru_s;
                        ou_b += ou_s;

                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }

                    // Yields to the UI once per product so long reports do not freeze the window.
                    Application.DoEvents();
                }

                Oledbreader.Close();

                // As in the office report, the "(누계)" totals row is added only when rows exist,
                // and RowError flags it as the summary row.
                if (dt.Rows.Count != 0)
                {
                    r = dt.NewRow();

                    r.RowError = "1";

                    r["pstandard"] = "(누계)";
                    r["pre_unit"] = com(pu_b.ToString(), true, "unit");
                    r["input"] = com(iu_s.ToString(), true, "unit");
                    r["output"] = com(ou_b.ToString(), true, "unit");
                    r["remain"] = com(iu_b.ToString(), true, "unit");

                    r["stock_price"] = com(stock_price.ToString(), true, "price");
                    dt.Rows.Add(r);
                }

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        #endregion

    }
    
}
