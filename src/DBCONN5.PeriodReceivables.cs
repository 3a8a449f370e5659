/*
 * Builds the period summary tables and the bank transfer charge list for the reports, using OleDb
 * queries against the Call, BuySell, Inout, Bank, Office, Item and card tables. Every method
 * reuses the class fields dt, Oledbcomm and Oledbreader: it assigns a fresh DataTable to dt, runs
 * its queries one after another on the same command, and closes each reader before the next query
 * executes. The three period methods share one scheme: "0", "1" or "2" picks month, quarter or
 * half-year steps, with make_start and make_end giving each period's bounds. Each writes one row
 * per period plus a totals row at index 0. Errors go to exception() as text, and the method still
 * returns whatever rows dt holds by then.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN5
    {
        /// <summary>
        /// Returns one row per period with the net Call amounts for the "right" and "give" columns,
        /// preceded by a totals row. Each side is a positive call_type group minus the opposite
        /// group, limited to the side's atype values.
        /// </summary>
        private DataTable db_right_give(string date_start, string date_end, string choice)//월별매입매출
        {
            // sum_r and sum_g hold the current period's values. t_sum_r and t_sum_g build up the
            // totals across all periods for the first row.
            long sum_r = 0, sum_g = 0, t_sum_r = 0, t_sum_g = 0;
            // A new table goes into the shared dt field on each call, so a table returned by an
            // earlier call is not changed by this one.
            dt = new DataTable("ri_gi");
            dt.Columns.Add("right");//매입
            dt.Columns.Add("give");//매출

            DataRow dr;
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            // Reversed input is swapped, so the loop always runs forward from the earlier date to
            // the later one.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }

            try
            {
                // Both ends are moved to the start of their period, so stepping s_date by 1, 3 or
                // 6 months lands on each later period's start.
                if (choice == "0")
                {
                    s_date = make_start(s_date, "month");
                    e_date = make_start(e_date, "month");
                }
                else if (choice == "1")
                {
                    s_date = make_start(s_date, "quater");
                    e_date = make_start(e_date, "quater");
                }
                else if (choice == "2")
                {
                    s_date = make_start(s_date, "half");
                    e_date = make_start(e_date, "half");
                }

                // Compares month starts, so the last period is included once s_date reaches
                // e_date's period start. For example, with quarters and aligned starts six months
                // apart, the loop runs at +0, +3 and +6 months, giving three period rows plus the
                // totals row.
                while (make_start(s_date, "month") <= make_start(e_date, "month"))//시작월>종료월
                {
                    // Sums Call amounts of atype 2 or 3 in this period. The call_type group added
                    // on the next line selects the amounts counted as positive for "right".
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=2 or atype=3) and cdate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "') and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=2 or atype=3) and cdate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "') and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=2 or atype=3) and cdate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "') and ";
                    Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    // An aggregate query with no WHERE matches still returns one row. Its price is
                    // DBNull, which ToString turns into "", so the empty check below leaves the
                    // value at 0.
                    Oledbreader = Oledbcomm.ExecuteReader();

                    //매입정보 검색
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // The first query assigns the sum. The second query subtracts from it,
                            // so the order of these two queries matters.
                            if (Oledbreader["price"].ToString() != "")
                                sum_r = ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    // The reader must be closed before the next ExecuteReader on the same command
                    // and connection.
                    Oledbreader.Close();
                    //매입 "-" 정보 검색

                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=2 or atype=3) and cdate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "') and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=2 or atype=3) and cdate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "') and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=2 or atype=3) and cdate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "') and ";
                    // Same period and atype, but the opposite call_type group. Its sum is
                    // subtracted, for example 500000 - 20000 = 480000.
                    Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";

                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                sum_r -= ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The "give" side uses atype 1 or 4. Here the call_type groups are reversed:
                    // (2,14,22,23,32) is added and (1,13,21,31) is subtracted.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=1 or atype=4) and cdate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "') and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=1 or atype=4) and cdate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "') and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=1 or atype=4) and cdate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "') and ";
                    Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";

                    Oledbreader = Oledbcomm.ExecuteReader();

                    //매출정보 검색
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                sum_g = ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    //매출 "-" 정보 검색
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=1 or atype=4) and cdate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "') and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=1 or atype=4) and cdate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "') and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(call_price) as price from Call where (atype=1 or atype=4) and cdate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "') and ";
                    Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";

                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                sum_g -= ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The period row is added in loop order, so rows run from the earliest period
                    // to the latest.
                    dr = dt.NewRow();
                    dr["right"] = sum_r;
                    dr["give"] = sum_g;
                    dt.Rows.Add(dr);
                    t_sum_r += sum_r;
                    t_sum_g += sum_g;
                    // Moves s_date to the next period's start. The step must match the make_start
                    // unit chosen above, or periods would overlap or be skipped.
                    if (choice == "0")
                        s_date = s_date.AddMonths(1);
                    else if (choice == "1")
                        s_date = s_date.AddMonths(3);
                    else if (choice == "2")
                        s_date = s_date.AddMonths(6);
                    // The reset is required because the first query only assigns when its sum is
                    // not empty. Without it, a period with no matching rows would repeat the
                    // previous period's value.
                    sum_r = 0; sum_g = 0;
                }

                dr = dt.NewRow();
                dr["right"] = t_sum_r;
                dr["give"] = t_sum_g;
                // InsertAt index 0 puts the totals row first, ahead of the period rows.
                dt.Rows.InsertAt(dr, 0);
            }
            catch (Exception error)
            {
                // On a failed query, the table returned holds only the rows finished so far and no
                // totals row.
                exception(error.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Same period loop, but each row shows BuySell totals minus the net Call amounts. "nright"
        /// and "ngive" are the BuySell amount still left after the figures that db_right_give
        /// reports for the same period.
        /// </summary>
        private DataTable db_nright_ngive(string date_start, string date_end, string choice)//월별매입매출
        {
            // cha_r and cha_g hold the net Call amount for the period. It is subtracted from the
            // matching BuySell sum.
            long sum_r = 0, sum_g = 0, t_sum_r = 0, t_sum_g = 0, cha_r = 0, cha_g = 0;
            dt = new DataTable("nr_ng");
            dt.Columns.Add("nright");//매입
            dt.Columns.Add("ngive");//매출

            DataRow dr;
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }

            try
            {
                if (choice == "0")
                {
                    s_date = make_start(s_date, "month");
                    e_date = make_start(e_date, "month");
                }
                else if (choice == "1")
                {
                    s_date = make_start(s_date, "quater");
                    e_date = make_start(e_date, "quater");
                }
                else if (choice == "2")
                {
                    s_date = make_start(s_date, "half");
                    e_date = make_start(e_date, "half");
                }
                while (make_start(s_date, "month") <= make_start(e_date, "month"))//시작월>종료월
                {
                    // IIF(IsNull(...)) treats null total_price values as 0 inside the sum. If no
                    // rows match at all, the sum itself can still be null, which the empty check
                    // handles.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(IIF(IsNull(total_price),0,total_price)) AS price from BuySell where atype in (2,92) and (adate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(IIF(IsNull(total_price),0,total_price)) AS price from BuySell where atype in (2,92) and (adate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(IIF(IsNull(total_price),0,total_price)) AS price from BuySell where atype in (2,92) and (adate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                sum_r = ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // Computes in one query the same net amount db_right_give builds for "right":
                    // the (1,13,21,31) amounts minus the (2,14,22,23,32) amounts, for atype 2 or
                    // 3.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select (sum(IIF(call_type in (1,13,21,31),call_price,0))-sum(IIF(call_type in (2,14,22,23,32),call_price,0))) as price FROM Call where atype in (2,3) and (cdate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select (sum(IIF(call_type in (1,13,21,31),call_price,0))-sum(IIF(call_type in (2,14,22,23,32),call_price,0))) as price FROM Call where atype in (2,3) and (cdate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select (sum(IIF(call_type in (1,13,21,31),call_price,0))-sum(IIF(call_type in (2,14,22,23,32),call_price,0))) as price FROM Call where atype in (2,3) and (cdate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                cha_r = ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // For example, BuySell 1000000 minus a net Call amount of 480000 leaves nright
                    // = 520000.
                    sum_r -= cha_r;
                    //매출
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(IIF(IsNull(total_price),0,total_price)) AS price from BuySell where atype in (1,91) and (adate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(IIF(IsNull(total_price),0,total_price)) AS price from BuySell where atype in (1,91) and (adate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(IIF(IsNull(total_price),0,total_price)) AS price from BuySell where atype in (1,91) and (adate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "'))";
                    // The "ngive" side sums BuySell atype 1 and 91 for the same adate period.
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                sum_g = ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // Reversed groups for atype 1 or 4. This matches the "give" figure of
                    // db_right_give.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select (sum(IIF(call_type in (2,14,22,23,32),call_price,0))-sum(IIF(call_type in (1,13,21,31),call_price,0))) as price FROM Call where atype in (1,4) and cdate between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "')";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select (sum(IIF(call_type in (2,14,22,23,32),call_price,0))-sum(IIF(call_type in (1,13,21,31),call_price,0))) as price FROM Call where atype in (1,4) and cdate between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "')";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select (sum(IIF(call_type in (2,14,22,23,32),call_price,0))-sum(IIF(call_type in (1,13,21,31),call_price,0))) as price FROM Call where atype in (1,4) and cdate between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "')";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                                cha_g = ConvertInt64(Oledbreader["price"].ToString());
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // If either query returned nothing, its value stays 0. The row then shows the
                    // other amount alone, or its negative.
                    sum_g -= cha_g;

                    dr = dt.NewRow();
                    dr["nright"] = sum_r;
                    dr["ngive"] = sum_g;
                    dt.Rows.Add(dr);
                    t_sum_r += sum_r;
                    t_sum_g += sum_g;
                    if (choice == "0")
                        s_date = s_date.AddMonths(1);
                    else if (choice == "1")
                        s_date = s_date.AddMonths(3);
                    else if (choice == "2")
                        s_date = s_date.AddMonths(6);
                    // All four values are reset because each query only assigns when its result is
                    // not empty.
                    sum_r = 0; sum_g = 0; cha_r = 0; cha_g = 0;
                }

            
                dr = dt.NewRow();
                dr["nright"] = t_sum_r;
                dr["ngive"] = t_sum_g;
                // The totals row goes first, as in db_right_give.
                dt.Rows.InsertAt(dr, 0);
            }
            catch (Exception error)
            {
                exception(error.ToString());
            }
            return dt;
        }


        /// <summary>
        /// Builds a bond/debt row per period from Inout totals for iuact 2 and 3 and for iuact 4
        /// and 5. Card fee deductions from Call rows with call_type 31 are also taken off the bond
        /// side.
        /// </summary>
        private DataTable db_dond_debt(string date_start, string date_end, string choice)//월별수금지급
        {
            long sum_r = 0, sum_g = 0, t_sum_r = 0, t_sum_g = 0;
            dt = new DataTable("bo_de");
            dt.Columns.Add("bond");//수금
            dt.Columns.Add("debt");//지급


            DataRow dr;
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }

            try
            {
                if (choice == "0")
                {
                    s_date = make_start(s_date, "month");
                    e_date = make_start(e_date, "month");
                }
                else if (choice == "1")
                {
                    s_date = make_start(s_date, "quater");
                    e_date = make_start(e_date, "quater");
                }
                else if (choice == "2")
                {
                    s_date = make_start(s_date, "half");
                    e_date = make_start(e_date, "half");
                }
                // date is the shared "between ... and ..." part, built once per period and added
                // after both the adate and cdate columns below.
                string date="";
                while (make_start(s_date, "month") <= make_start(e_date, "month"))//시작월>종료월
                {
                    if (choice == "0")
                        date="  between cdate('" + make_start(s_date, "month") + "') and cdate('" + make_end(s_date, "month") + "')";
                    else if (choice == "1")
                    date=" between cdate('" + make_start(s_date, "quater") + "') and cdate('" + make_end(s_date, "quater") + "')";
                    else if (choice == "2")
                        date = " between cdate('" + make_start(s_date, "half") + "') and cdate('" + make_end(s_date, "half") + "')";
                    //수금(+)
                    Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=2 and adate"+date;
                    // iuact=2 is added to sum_r. Its result is assigned, not added, so the reset
                    // at the end of the loop keeps periods separate.
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {

                            if (Oledbreader["price"].ToString() != "")
                                sum_r = ConvertInt64(Oledbreader["price"].ToString());

                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    //수금(-)
                    Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=3 and adate"+date;
                    // iuact=3 is subtracted from the same bond total.
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {

                            if (Oledbreader["price"].ToString() != "")
                                sum_r -= ConvertInt64(Oledbreader["price"].ToString());

                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    //수금(신용카드 매출취소수수료)
                    try
                    {
                        // Takes out the card_per share of a price that already includes it. For
                        // example, call_price 110000 with card_per 10 gives 110000 / 110 * 10 =
                        // 10000, which is then subtracted from sum_r.
                        Oledbcomm.CommandText = "select IIF(IsNULL(sum(call_price/(100+card_per)*card_per)),0,sum((call_price/(100+card_per)*card_per))) from Call where call_type=31 and cdate" + date;
                        // The IIF returns 0 when no call_type 31 rows fall in the period. Any
                        // failure is swallowed by the empty catch, and sum_r stays unchanged.
                        sum_r -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch { }
                    try
                    {
                        // The same base price, call_price / (100 + card_per), is multiplied by
                        // baamount from the card row. That row is joined when out_num equals the
                        // card num converted to text. With the numbers above and baamount 2, this
                        // gives 2000.
                        Oledbcomm.CommandText = "select IIF(IsNULL(sum((call_price/(100+card_per)*baamount))),0,sum((call_price/(100+card_per)*baamount))) from (Call AS cl left join card AS cr on (cl.out_num=cstr(cr.num))) where call_type=31 and cdate" + date;
                        sum_r -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch { }


                    //지급(+)
                    Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=4 and adate"+date;
                    // The debt side is iuact=4 minus iuact=5, using the same period fragment.
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {

                            if (Oledbreader["price"].ToString() != "")
                                sum_g = ConvertInt64(Oledbreader["price"].ToString());

                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();
                    //지급(-)
                    Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=5 and adate"+date;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {

                            if (Oledbreader["price"].ToString() != "")
                                sum_g -= ConvertInt64(Oledbreader["price"].ToString());

                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // bond is the net of iuact 2 and 3 minus both card deductions. debt is the net
                    // of iuact 4 and 5.
                    dr = dt.NewRow();
                    dr["bond"] = sum_r;
                    dr["debt"] = sum_g;
                    dt.Rows.Add(dr);
                    t_sum_r += sum_r;
                    t_sum_g += sum_g;
                    if (choice == "0")
                        s_date = s_date.AddMonths(1);
                    else if (choice == "1")
                        s_date = s_date.AddMonths(3);
                    else if (choice == "2")
                        s_date = s_date.AddMonths(6);
                    sum_r = 0; sum_g = 0;
                }

                dr = dt.NewRow();
                dr["bond"] = t_sum_r;
                dr["debt"] = t_sum_g;
                // The totals row goes first, as in the other period tables.
                dt.Rows.InsertAt(dr, 0);
            }
            catch (Exception error)
            {
                exception(error.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Lists Call rows with call_type 12, 14 or 15 in the date range, optionally for one bank
        /// account. Rows are ordered by date, with day and month subtotal rows of the charge column
        /// inserted at each break and a grand total at the end.
        /// </summary>
        public DataTable Db_bank_charge(string date_start, string date_end, string bank_num)//계좌별이체수수료
        {
            // xml_load runs first. DoEvents then lets the window process pending messages before
            // the queries run.
            xml_load();
            Application.DoEvents();
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }
            dt = new DataTable("bank_list");
            dt.Columns.Add("date");//날짜
            dt.Columns.Add("keyindex");//키인덱스
            dt.Columns.Add("atype");//구분(매입,매출,수금,지급)
            dt.Columns.Add("onames");//거래처
            dt.Columns.Add("number");//입금.출금계좌
            dt.Columns.Add("price");//금액
            dt.Columns.Add("charge");//계좌수수료
            dt.Columns.Add("addinfo");//기타

            DataRow dr;
            string s_day = "";
            string s_month = "";
            long sum_t = 0, sum_d = 0, sum_m = 0;
            // A non-empty bank_num is looked up as the text bacode + "," + baname. If there is no
            // match, ExecuteScalar returns null, ToString throws, and bank_num becomes "", so no
            // account filter is applied.
            if (bank_num != "")
            {
                try
                {
                    // The parameter collection is cleared so that parameters left from earlier
                    // queries on the shared command are not bound to @bank1.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@bank1", bank_num);
                    Oledbcomm.CommandText = "select num from Bank where bacode+','+baname=@bank1";
                    bank_num = Oledbcomm.ExecuteScalar().ToString();
                }
                catch { bank_num = ""; }
            }
                try
                {
                    // Cleared again so @bank1 is not sent with the main query. OleDb binds
                    // parameters by position, not by name.
                    Oledbcomm.Parameters.Clear();
                    // Each Call row brings the Office name, the BuySell addinfo (binfo), and the
                    // Inout addinfo with its Item name (iinfo, iuname), all matched by keyindex or
                    // o_num.
                    Oledbcomm.CommandText = "select cdate,atype,ca.keyindex,call_type,call_price,o_num,u_num,out_num,out_number,charge,iot.iuname,ofi.onames,bs.addinfo as binfo,iot.addinfo as iinfo from ((Call as ca ";
                    Oledbcomm.CommandText += "LEFT OUTER JOIN (select num,onames from Office) as ofi ON(ofi.num=ca.o_num))";
                    Oledbcomm.CommandText += "LEFT OUTER JOIN (select keyindex,addinfo from BuySell) as bs ON(bs.keyindex=ca.keyindex)) ";
                    Oledbcomm.CommandText += "LEFT OUTER JOIN (select Inout.num,i_num,itm.iuname,keyindex,addinfo from Inout ";
                    Oledbcomm.CommandText += "  LEFT OUTER JOIN (select item.num,iuname from Item) as itm On(Inout.i_num=itm.num)";
                    Oledbcomm.CommandText += ") as iot On(iot.keyindex=ca.keyindex)";
                    Oledbcomm.CommandText += "where call_type in (12,14,15) and ( cdate between cdate('" + s_date + "') and cdate('" + e_date + "')) ";
                    // Both "" and "0" mean all accounts. Otherwise only rows whose out_num equals
                    // the resolved Bank num are kept.
                    if (bank_num != "" && bank_num != "0")
                    {
                        Oledbcomm.CommandText += "and (out_num=@out_num)";
                        Oledbcomm.Parameters.AddWithValue("@out_num", bank_num);
                    }
                    // The ordering by cdate is required because the subtotal logic below only
                    // compares each row with the one before it.
                    Oledbcomm.CommandText += " order by cdate,ca.keyindex";
                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            //일계
                            if (s_day != "")
                            {
                                // Skipped for the first row, because s_day is still "". When the
                                // day changes, the previous day's charge total is written as a row
                                // tagged with RowError "1".
                                if (s_day != Oledbreader.GetDateTime(0).ToString("yyyy-MM-dd"))
                                {
                                        dr = dt.NewRow();
                                        dr.RowError = "1";
                                        dr["atype"] = "(일계:" + s_day + ")";
                                        dr["charge"] = com_clong(sum_d.ToString(), true);
                                        dt.Rows.Add(dr);
                                    sum_d = 0;
                                }
                                // Compares the yyyy-MM prefix. A change of month writes a month
                                // subtotal tagged "11", after that day's subtotal row.
                                if (s_month != Oledbreader.GetDateTime(0).ToString("yyyy-MM-dd").Substring(0, 7))
                                {
                                    dr = dt.NewRow();
                                    dr.RowError = "11";
                                    dr["atype"] = "(월계:" + s_month + ")";
                                    dr["charge"] = com_clong(sum_m.ToString(), true);
                                    dt.Rows.Add(dr);
                                    sum_m = 0;
                                }
                            }
                            // Detail row. price and charge hold com_clong results, while the
                            // running sums below use the raw charge value.
                            dr = dt.NewRow();
                            dr["date"] = Oledbreader.GetDateTime(0).ToString("yyyy-MM-dd");
                            dr["keyindex"] = Oledbreader["keyindex"];
                            dr["price"] = com_clong(Oledbreader["call_price"].ToString(), true);
                            dr["charge"] = com_clong(Oledbreader["charge"].ToString(), true);
                            dr["number"] = Oledbreader["out_number"];
                            // atype 5 rows are described by the Item name and Inout addinfo, with
                            // no office. The other rows use the Office name and BuySell addinfo.
                            if (Oledbreader["atype"].ToString() == "5")
                            {
                                dr["atype"] = Oledbreader["iuname"];
                                dr["onames"] = "(없음)";
                                dr["addinfo"] = Oledbreader["iinfo"];
                            }
                            else
                            {
                                // Only atype 1 to 4 get a label. Any other value leaves the atype
                                // column empty.
                                if (Oledbreader["atype"].ToString() == "1")
                                    dr["atype"] = "매입";
                                else if (Oledbreader["atype"].ToString() == "2")
                                    dr["atype"] = "매출";
                                else if (Oledbreader["atype"].ToString() == "3")
                                    dr["atype"] = "수금";
                                else if (Oledbreader["atype"].ToString() == "4")
                                    dr["atype"] = "지급";

                                dr["onames"] = Oledbreader["onames"];
                                dr["addinfo"] = Oledbreader["binfo"];
                            }
                            dt.Rows.Add(dr);
                            // The same charge is added to the day, month and grand totals. For
                            // example, charges of 500 and 500 on one day and 1000 on the next day
                            // of the same month give day rows of 1000 and 1000, a month row of
                            // 2000 and a total of 2000.
                            sum_d += ConvertInt64(Oledbreader["charge"].ToString());
                            sum_m += ConvertInt64(Oledbreader["charge"].ToString());
                            sum_t += ConvertInt64(Oledbreader["charge"].ToString());
                            // s_day and s_month are updated only after the row is done, so the
                            // next row compares against this row's date.
                            s_day = Oledbreader.GetDateTime(0).ToString("yyyy-MM-dd");
                            s_month = s_day.Substring(0, 7);
                        }
                        catch (Exception error)
                        {
                            exception(error.ToString());
                        }
                    }

                    Oledbreader.Close();
                    // An empty result gets no subtotal rows, so the caller receives an empty
                    // table.
                    if (dt.Rows.Count != 0)
                    {
                        //마지막 일계월계
                            dr = dt.NewRow();
                            // The last day and month never hit a break in the loop, so their
                            // subtotals are written here, followed by the grand total tagged
                            // "111".
                            dr.RowError = "1";
                            dr["atype"] = "(일계:" + s_day + ")";
                            dr["charge"] = com_clong(sum_d.ToString(), true);
                            dt.Rows.Add(dr);

                        dr = dt.NewRow();
                        dr.RowError = "11";
                        dr["atype"] = "(월계:" + s_month + ")";
                        dr["charge"] = com_clong(sum_m.ToString(), true);
                        dt.Rows.Add(dr);

                        dr = dt.NewRow();
                        dr.RowError = "111";
                        dr["atype"] = "(누계)";
                        dr["charge"] = com_clong(sum_t.ToString(), true);
                        dt.Rows.Add(dr);
                    }
                }
                catch (Exception error)
                {
                    exception(error.ToString());
                }
            return dt;
        }

        /// <summary>
        /// Returns false when the text contains a character that is neither numeric (per
        /// Char.IsNumber) nor ".". Dots are counted in districts. An empty string passes, because
        /// the loop never runs.
        /// </summary>
        bool num_check(string str)
        {
            int districts = 0;
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    // str.Substring(0, 1) is the first character. When it is "-", no character of
                    // the string goes through the checks below.
                    if (!Char.IsNumber(str, i) && str.Substring(0, 1) != "-")
                    {
                        if (str.Substring(i, 1) == ".")
                        {
                            if (districts > 1) return false;
                            else districts++;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                exception(error.ToString());
            }
            // A caught exception, such as from null input, is reported and the method still
            // returns true.
            return true;
        }
    }
}
