/*
 * Computes per-office outstanding balances from an OleDb database, for a buy side and a sale side.
 * Db_collect_payment builds one grouped query over Office, BuySell and Supply for a date range. It
 * reads each office into a DataTable of formatted amounts, labels each row by the sign of its
 * balance, and appends a running-total row. The two private helpers each compute one office's
 * balance by running two or three sum queries in sequence on the shared Oledbcomm command, adding
 * or subtracting each result. All three methods reuse the class-wide Oledbcomm, Oledbreader and
 * parameter collection, so each reader must be closed before the next query runs. Errors are
 * passed to exception rather than thrown to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Management;
using System.Security.Cryptography;
using System.Resources;
using AxSHDocVw;
using CROSSCERTLib;
using System.Data.OleDb;
using Scanner;
using MySql.Data.MySqlClient;
using mshtml;

namespace selvalin
{
    public partial class DBCONN2
    {
        /// <summary>
        /// Returns one office's balance for type "buy" or "sale": the BuySell total_price sum,
        /// minus one group of Call call_price sums, plus another group. The buy and sale branches
        /// swap which call_type group is subtracted and which is added. When date1 equals date2,
        /// each query sums rows dated strictly before that day. Otherwise it sums rows between the
        /// two days inclusive, so passing the same date twice gives the balance carried into that
        /// day.
        /// </summary>
        private long collect_payment_total_nright1(string o_num, DateTime date1, DateTime date2, string type)
        {    //총 미수금 구하기
            // Format "u" starts with the year-month-day part, so the first ten characters give a
            // date-only string for cdate in the query text, and the time of day is dropped.
            string s_date = date1.ToString("u").Substring(0, 10);
            string e_date = date2.ToString("u").Substring(0, 10);
            long nright1 = 0;
            string cmd_str = "";

            try
            {
                // The parameter list is cleared once and @o_num is bound only here. All three
                // queries below reuse this one binding, because none of them clears or re-adds
                // parameters. long.Parse throws on a non-numeric o_num, which the outer catch
                // reports before 0 is returned.
                this.Oledbcomm.Parameters.Clear();
                this.Oledbcomm.Parameters.AddWithValue("@o_num", long.Parse(o_num));
                // Any type other than "buy" or "sale" leaves cmd_str empty, so ExecuteReader
                // throws and the outer catch returns 0.
                if (type == "buy")
                {//매수
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(total_price) as total_nright from BuySell where (atype=1) and o_num=@o_num"
                                + @" and adate between cdate('" + s_date + "') and cdate('" + e_date + "')";   //통합정리-일자별검색
                    }
                    else
                    {
                        cmd_str = @"select sum(total_price) as total_nright from BuySell where (atype=1) and o_num=@o_num"
                                + @" and adate < cdate('" + s_date + "')";
                    }
                }             
                else if (type == "sale")
                {//매도
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(total_price) as total_nright from BuySell where (atype=2) and o_num=@o_num"
                                + @" and adate between cdate('" + s_date + "') and cdate('" + e_date + "')";   //통합정리-일자별검색
                    }
                    else
                    {
                        cmd_str = @"select sum(total_price) as total_nright from BuySell where (atype=2) and o_num=@o_num"
                                + @" and adate < cdate('" + s_date + "')";
                    }
                }
                this.Oledbcomm.CommandText = cmd_str;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                // A SUM without GROUP BY returns exactly one row. When no BuySell rows match, the
                // sum is NULL, its ToString is empty, and the balance starts at 0.
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        if (this.Oledbreader["total_nright"].ToString() != "")
                            nright1 = ConvertInt64(this.Oledbreader["total_nright"].ToString());
                        else
                            nright1 = 0;
                    }
                    catch (Exception e1)
                    {
                        // A conversion failure is reported and the loop goes on, leaving nright1
                        // at its earlier value.
                        exception(e1.ToString());
                    }
                }
                // The reader must be closed before the shared command can open another one.
                this.Oledbreader.Close();

                //콜비-우리가사준것(콜오더)
                if (type == "buy")
                {//매수
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=1 and o_num=@o_num"
                                + @" and cdate between cdate('" + s_date + "') and cdate('" + e_date + "')"   
                                + @" and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=1 and o_num=@o_num"
                        + @" and cdate < cdate('" + s_date + "') and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                }
                else if (type == "sale")
                {//매도
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=2 and o_num=@o_num"
                                + @" and cdate between cdate('" + s_date + "') and cdate('" + e_date + "')"
                                + @" and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=2 and o_num=@o_num"
                        + @" and cdate < cdate('" + s_date + "') and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                }
                // Second step: call_price sums for the first call_type group are subtracted. For
                // buy this group is 2, 13, 22, 23, 31; for sale it is 1, 13, 21, 31, the reverse
                // of the third step.
                this.Oledbcomm.CommandText = cmd_str;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        // An empty result leaves nright1 unchanged, unlike the first step, which
                        // resets it to 0.
                        if (this.Oledbreader["total_nright"].ToString() != "")
                            nright1 = nright1 - ConvertInt64(this.Oledbreader["total_nright"].ToString());                    
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                this.Oledbreader.Close();

                //콜비-남에게받은것(콜오더)
                if (type == "buy")
                {//매수
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=1 and o_num=@o_num"
                                + @" and (cdate between cdate('" + s_date + "') and cdate('" + e_date + "'))"
                                + @" and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=1 and o_num=@o_num"
                        + @" and cdate < cdate('" + s_date + "') and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                }
                else if (type == "sale")
                {//매도
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=2 and o_num=@o_num"
                                + @" and (cdate between cdate('" + s_date + "') and cdate('" + e_date + "'))"
                                + @" and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as total_nright from Call where atype=2 and o_num=@o_num"
                        + @" and cdate < cdate('" + s_date + "') and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                }
                // Third step adds the other group. Example: a BuySell sum of 1000, a second-step
                // sum of 150 and a third-step sum of 40 give 1000 - 150 + 40 = 890.
                this.Oledbcomm.CommandText = cmd_str;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        if (this.Oledbreader["total_nright"].ToString() != "")
                            nright1 = nright1 + ConvertInt64(this.Oledbreader["total_nright"].ToString());                        
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                this.Oledbreader.Close();
            }
            catch (Exception e1)
            {
                // Any failure in building, running or reading a query is reported here, and the
                // partial balance gathered so far is returned.
                exception(e1.ToString());
            }          
            return nright1;
        }

        /// <summary>
        /// Returns one office's payment balance from Call rows alone: the sum of one call_type
        /// group minus the sum of another. Buy uses atype 4 and sale uses atype 3. The plus group
        /// for buy (2, 14, 22, 23, 32) is the minus group for sale, and the reverse. Dates work as
        /// in collect_payment_total_nright1: equal dates mean strictly before that day, and
        /// different dates mean the inclusive range.
        /// </summary>
        private long collect_payment_right1(string o_num, DateTime date1, DateTime date2, string type)
        {   //총지급금 구하기
            string s_date = date1.ToString("u").Substring(0, 10);
            string e_date = date2.ToString("u").Substring(0, 10);
            long nright1 = 0;
            string cmd_str = "";
            try
            {
                this.Oledbcomm.Parameters.Clear();
                // Bound once for both queries; the second query reuses it because Parameters is
                // not cleared in between.
                this.Oledbcomm.Parameters.AddWithValue("@o_num", long.Parse(o_num));
                //입금(+)
                if (type == "buy")
                {//매수
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as rights from Call where atype=4 and o_num=@o_num"
                                + @" and (cdate between cdate('" + s_date + "') and cdate('" + e_date + "')) and ";
                        cmd_str += @"(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as rights from Call where atype=4 and o_num=@o_num"
                                + @" and (cdate < cdate('" + s_date + "')) and ";
                        cmd_str += @"(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }
                }
                else if (type == "sale")
                {//매도
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as rights from Call where atype=3 and o_num=@o_num"
                                + @" and (cdate between cdate('" + s_date + "') and cdate('" + e_date + "')) and ";
                        cmd_str += @"(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as rights from Call where atype=3 and o_num=@o_num"
                                + @" and (cdate < cdate('" + s_date + "')) and ";
                        cmd_str += @"(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                }
                this.Oledbcomm.CommandText = cmd_str;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        // A NULL sum, meaning no matching rows, sets the starting value to 0.
                        if (this.Oledbreader["rights"].ToString() != "")
                            nright1 = ConvertInt64(this.Oledbreader["rights"].ToString());
                        else
                            nright1 = 0;
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                this.Oledbreader.Close();

                //출금 계산(-)
                if (type == "buy")
                {//매수
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as nright from Call where atype=4 and o_num=@o_num"
                                + @" and (cdate between cdate('" + s_date + "') and cdate('" + e_date + "')) and ";
                        cmd_str += @"(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as nright from Call where atype=4 and o_num=@o_num"
                                + @" and (cdate < cdate('" + s_date + "')) and ";
                        cmd_str += @"(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                }
                else if (type == "sale")
                {//매도
                    if (date1 != date2)
                    {
                        cmd_str = @"select sum(call_price) as nright from Call where atype=3 and o_num=@o_num"
                                + @" and (cdate between cdate('" + s_date + "') and cdate('" + e_date + "')) and ";
                        cmd_str += @"(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }
                    else
                    {
                        cmd_str = @"select sum(call_price) as nright from Call where atype=3 and o_num=@o_num"
                                + @" and (cdate < cdate('" + s_date + "')) and ";
                        cmd_str += @"(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                    }
                }
                // Example: a plus-group sum of 500 and a minus-group sum of 120 give 380; a larger
                // minus group yields a negative result.
                this.Oledbcomm.CommandText = cmd_str;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        if (this.Oledbreader["nright"].ToString() != "")
                            nright1 = nright1 - ConvertInt64(this.Oledbreader["nright"].ToString());
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                this.Oledbreader.Close();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            // On any exception, the value accumulated before it is returned.
            return nright1;
        }

        //미수금 미지급 합계
        public DataTable Db_collect_payment(string date_start, string date_end, string office1, string office2)
        {
            // xml_load runs first on every call, before the query is built.
            xml_load();

            // Lets the Windows Forms message loop process pending events, so the window keeps
            // repainting while this work runs on the UI thread.
            Application.DoEvents();
            string str_woo;
            string[] str_date = new string[2] { "", "" };
            DateTime dt_start;
            DateTime dt_end;

            dt_start = Convert.ToDateTime(date_start);
            dt_end = Convert.ToDateTime(date_end);
            // Reversed bounds are swapped, so the range always runs from the earlier date to the
            // later one.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                dt_start = Convert.ToDateTime(date_end);
                dt_end = Convert.ToDateTime(date_start);
            }

            str_date[0] = "and (adate<cdate('" + make_start(dt_start, "day").ToString("u").Substring(0, 10) + "'))";
            // str_date[1] is the filter spliced into all four subqueries below; make_start and
            // make_end shape the range bounds with the "day" option.
            str_date[1] = "and (adate between cdate('" + make_start(dt_start, "day") + "') and cdate('" + make_end(dt_end, "day") + "'))";
            //매입합계+(콜비-출금(우리가지불한것-입금-남에게지급한금액-결산시빼기한것))
            //매출합계+(콜비-입금(우리가받은것-출금-남에게받은금액-폐차대금지금-결산시보탠것))
            str_woo = @"SELECT os.num,os.ocode,onames,ophone, ";
            // Each missing aggregate becomes 0 through IIf(IsNull(...)), because an office with no
            // rows in a LEFT JOINed table gets NULL. Example: b_total 1000, s_sale 100, s_total
            // 200, rights 50 and b_pass 30 give (1000 - 100) - (200 + 50) + 30 = 680.
            str_woo += @"((IIf(IsNull(B3.b_total),0,B3.b_total) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) - (IIf(IsNull(S3.s_total),0,S3.s_total)  + IIf(IsNull(B3.rights),0,B3.rights)) + IIf(IsNull(B3.b_pass),0,B3.b_pass)) AS b_nright2, ";  //매수합계
            // Same formula using B4 and S4, that is, the atype 2/92 BuySell rows and the atype 3
            // Supply rows.
            str_woo += @"((IIf(IsNull(B4.b_total),0,B4.b_total) - IIf(IsNull(S4.s_sale),0,S4.s_sale)) - (IIf(IsNull(S4.s_total),0,S4.s_total)  + IIf(IsNull(B4.rights),0,B4.rights)) + IIf(IsNull(B4.b_pass),0,B4.b_pass)) AS s_nright2  "; //매도합계
            // Access SQL requires each extra JOIN to be wrapped in parentheses, hence the nested
            // opening parentheses after FROM.
            str_woo += @"FROM (((Office AS os ";
            // B3 groups BuySell by o_num in one pass. It splits total_price into atype 1 and atype
            // 91 sums through IIF, while summing right_price over both.
            str_woo += @"LEFT JOIN (SELECT B3.o_num, SUM(IIF((atype=1),B3.total_price,0)) AS b_total, SUM(IIF((atype=91),B3.total_price,0)) AS b_pass,  SUM(B3.right_price) AS rights FROM BuySell AS B3 ";
            str_woo += @"WHERE atype in (1,91) " + str_date[1] + @" GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
            // S3 and S4 sum Supply total_price and sale_price per office, for atype 4 and atype 3
            // respectively.
            str_woo += @"LEFT JOIN (SELECT S3.o_num, SUM(S3.total_price) AS s_total, SUM(S3.sale_price) AS s_sale FROM  Supply AS S3 ";
            str_woo += @"WHERE atype=4 " + str_date[1] + @" GROUP BY o_num) AS S3 ON os.num = S3.o_num) ";
            str_woo += @"LEFT JOIN (SELECT B4.o_num, SUM(IIF((atype=2),B4.total_price,0)) AS b_total, SUM(IIF((atype=92),B4.total_price,0)) AS b_pass, SUM(B4.right_price) AS rights FROM BuySell AS B4 ";
            str_woo += @"WHERE  atype in (2,92) " + str_date[1] + @" GROUP BY o_num) AS B4 ON os.num = B4.o_num) ";
            str_woo += @"LEFT JOIN (SELECT S4.o_num, SUM(S4.total_price) AS s_total, SUM(S4.sale_price) AS s_sale FROM  Supply AS S4 ";
            str_woo += @"WHERE atype=3 " + str_date[1] + @" GROUP BY o_num) AS S4 ON os.num = S4.o_num ";

            //ocode,onames순으로 정렬
            if (office1 != "")
            {
                // OleDb binds parameters by position, so @p1 and @p2 must be added in the same
                // order they appear in the text.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p1", office1);
                Oledbcomm.Parameters.Add("@p2", office2);
                // Compares code and name, joined with a comma, as text. office1 and office2 must
                // therefore use that same combined form, and the range is inclusive at both ends.
                str_woo += "where ocode+','+onames between @p1 AND @p2 ";
            }
            str_woo += " ORDER BY ocode,onames";

            try
            {
                this.Oledbcomm.CommandText = str_woo;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
            }
            catch (Exception e1)
            {
                // If the query fails, the error is reported and execution continues. The later
                // Read then fails into the outer catch, so the caller gets a table with columns
                // but no rows.
                exception(e1.ToString());
            }
            // p2_nop2 stays 0 in this method, so each office's total is just s_nright2 minus
            // b_nright2.
            long p2_nop2 = 0;
            Application.DoEvents();

            // dt is a class-level field, replaced on every call, and is also the return value.
            dt = new DataTable("collector");
            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");
            dt.Columns.Add("ophone");
            dt.Columns.Add("nsale");
            dt.Columns.Add("nbuy");
            dt.Columns.Add("price");
            dt.Columns.Add("type");
            // hidden carries the Office num key for each row.
            dt.Columns.Add("hidden");

            long sum_total = 0;
            long sum_sale = 0;
            long sum_buy = 0;

            DataRow row;
            long b_nright2 = 0;
            long s_nright2 = 0;
            long total = 0;
            try
            {
                while (this.Oledbreader.Read())
                {
                    b_nright2 = 0;
                    s_nright2 = 0;
                    total = 0;
                    row = dt.NewRow();
                    try
                    {
                        row["hidden"] = this.Oledbreader["num"];
                        row["ocode"] = this.Oledbreader["ocode"];
                        row["onames"] = this.Oledbreader["onames"];
                        row["ophone"] = this.Oledbreader["ophone"];
                        s_nright2 = ConvertInt64(this.Oledbreader["s_nright2"].ToString());
                        b_nright2 = ConvertInt64(this.Oledbreader["b_nright2"].ToString());
                        // Example: an s_nright2 of 500 and a b_nright2 of 680 give a total of
                        // -180, which takes the first label; a total of 0 or above takes the
                        // second.
                        total = p2_nop2 + s_nright2 - b_nright2;
                        row["nsale"] = com_clong(s_nright2.ToString(), true);
                        row["nbuy"] = com_clong(b_nright2.ToString(), true);
                        row["price"] = com_clong(total.ToString(), true);
                        if (total < 0)
                            row["type"] = "(미지급)";
                        else
                            row["type"] = "(미수)";

                        // Running sums include only rows that converted without error, since a
                        // throw above skips both these lines and Rows.Add.
                        sum_sale = sum_sale + s_nright2;
                        sum_buy = sum_buy + b_nright2;
                        sum_total = sum_total + total;
                        dt.Rows.Add(row);
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                this.Oledbreader.Close();
                // A closing summary row is added only when at least one office row exists.
                // RowError set to "1" marks it apart from data rows, and its ocode, ophone, type
                // and hidden stay empty.
                if (dt.Rows.Count != 0)
                {
                    row = dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(누계)";
                    row["nsale"] = com_clong(sum_sale.ToString(), true);
                    row["nbuy"] = com_clong(sum_buy.ToString(), true);
                    row["price"] = com_clong(sum_total.ToString(), true);
                    dt.Rows.Add(row);
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            // Returned even after errors, holding whatever rows were added before the failure.
            return dt;
        }
    }
}
