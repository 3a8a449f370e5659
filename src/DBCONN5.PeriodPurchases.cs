/*
 * Builds period-by-period purchase reports and expense/income reports from an OleDb database, as
 * DataTables with the grand total in the first row. Each method takes a start date, an end date
 * and a choice code: "0" for months, "1" for quarters, "2" for half-years. It orders the two
 * dates, aligns both ends with make_start, and then moves a cursor forward one period at a time.
 * Each period gets its own SUM queries, run one after another through the shared Oledbcomm and
 * Oledbreader fields. Both methods also replace the shared dt field with a new table, and that
 * table is what they return.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace selvalin
{
    public partial class DBCONN5
    {
        //--------------------------------------------------------------------------------
        //---------------총 매입(매입/공급가/세액/할인/기타) from start to end------------
        //--------------------------------------------------------------------------------

        //총 매입 & 공급가 & 세액 & 할인 & 기타 (월별 or 분기별 or 반기별)
        private DataTable db_total_buy(string date_start, string date_end, string choice)
        {
            // The per-period values are cleared at the end of each loop pass. The total_ values
            // keep adding up across passes and end up in the summary row.
            long buy = 0, supply = 0, tax = 0, discount = 0, etc = 0;
            long total_buy = 0, total_supply = 0, total_tax = 0, total_discount = 0, total_etc = 0;

            // The result is built in the class-level dt field, so each call replaces whatever dt
            // held before. Columns.Add(name) with no type gives string columns, so the long values
            // stored below are kept as text.
            dt = new DataTable("buy");
            dt.Columns.Add("buy");
            dt.Columns.Add("supply");
            dt.Columns.Add("tax");
            dt.Columns.Add("discount");
            dt.Columns.Add("etc");
            DataRow dr;

            // If the dates are given in reverse order they are swapped, so the loop always runs
            // forward from the earlier date. A string that Convert.ToDateTime cannot parse throws
            // here, outside the try block, so the exception reaches the caller.
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }

            try
            {
                // Both ends are moved to the start of their period with the same period key.
                // Stepping by 1, 3 or 6 months then lands on period boundaries. Only "0", "1" and
                // "2" pick a period, and only these codes set CommandText and move the cursor
                // inside the loop.
                if (choice == "0")      //월별
                {
                    start = make_start(start, "month");
                    end = make_start(end, "month");
                }
                else if (choice == "1") //분기별
                {
                    start = make_start(start, "quater");
                    end = make_start(end, "quater");
                }
                else if (choice == "2") //반기별
                {
                    start = make_start(start, "half");
                    end = make_start(end, "half");
                }

                // The loop compares both ends through make_start with the month key. It runs while
                // the cursor's period has not passed the period that holds the end date, which was
                // aligned above. For example, with choice "1" and dates in the first and third
                // quarter of one year, it runs three times.
                while (make_start(start, "month") <= make_start(end, "month"))
                {
                    // Adds up total_price over BuySell rows with atype=1 whose adate falls between
                    // the period's make_start and make_end values. The same atype and date window
                    // are reused by every query in this pass.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(total_price) as buy from BuySell where atype=1 and adate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "')";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(total_price) as buy from BuySell where atype=1 and adate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "')";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(total_price) as buy from BuySell where atype=1 and adate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "')";

                    // ExecuteReader needs Oledbcomm to already have an open connection. Each
                    // reader is closed before the next query, because an OleDb connection allows
                    // only one open data reader at a time.
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // SUM over no matching rows returns DBNull, and its ToString() is an
                            // empty string. In that case the variable keeps its value from the
                            // reset at the end of the previous pass, which is 0.
                            if (Oledbreader["buy"].ToString() != "")
                            {
                                // The sum is parsed as a double first, so fractional totals are
                                // accepted, and then passed to ConvertInt64. A read that fails
                                // goes to exception() and leaves buy unchanged.
                                buy = ConvertInt64(Convert.ToDouble(Oledbreader["buy"].ToString()));
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    // Closing the reader here frees the connection for the supply query.
                    Oledbreader.Close();

                    // IIf(IsNull(...)) turns a missing supply_price into 0 row by row before
                    // summing.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(IIf(IsNull(supply_price),0,supply_price)) as supply from BuySell where atype=1 and adate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "')";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(IIf(IsNull(supply_price),0,supply_price)) as supply from BuySell where atype=1 and adate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "')";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(IIf(IsNull(supply_price),0,supply_price)) as supply from BuySell where atype=1 and adate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "')";

                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["supply"].ToString() != "")
                            {
                                supply = ConvertInt64(Convert.ToDouble(Oledbreader["supply"].ToString()));
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The tax for the period comes from four queries on BuySell_products, each
                    // with a different sub_type and amount_option. This first one treats amount as
                    // a percentage added on top of unit*unit_price. For example, unit 2,
                    // unit_price 500 and amount 10 give 1000 * 0.1 = 100.
                    Oledbcomm.CommandText = "select sum((unit*unit_price)*(amount/100)) as amount from BuySell_products where atype=1 and ";
                    if (choice == "0")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "')) and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "')) and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "')) and ";
                    // Rows with sub_type 7 or 10 add to tax. The sub_type 2 queries further down
                    // subtract from it.
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=7 or sub_type=10) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=1)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "")
                            {
                                // This is the only tax query that assigns with = instead of adding
                                // or subtracting. It must stay first in the sequence, or it would
                                // overwrite the amounts already gathered.
                                tax = ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString()));
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // With amount_option=2 the price already includes the tax, so the tax is the
                    // gross minus the gross divided by (1 + amount/100). For example, unit 2,
                    // unit_price 550 and amount 10 give 1100 - 1100/1.1 = 100.
                    Oledbcomm.CommandText = "select sum((unit*unit_price)-((unit*unit_price)/((amount/100)+1))) as amount from BuySell_products where atype=1 and ";
                    if (choice == "0")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "')) and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "')) and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "')) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=7 or sub_type=10) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=2)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "")
                            {
                                // The included-tax amount for sub_type 7/10 is added to the figure
                                // from the query before it.
                                tax += ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString()));
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    Oledbcomm.CommandText = "select sum((unit*unit_price)*(amount/100)) as amount from BuySell_products where atype=1 and ";
                    if (choice == "0")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "')) and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "')) and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "')) and ";
                    // Rows with sub_type 2 use the same added-tax formula as above, but their
                    // result is subtracted from tax. The net for the period can therefore be
                    // negative.
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=2) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=1)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "")
                            {
                                // A DBNull sum here leaves tax unchanged, so there is nothing to
                                // subtract.
                                tax -= ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString()));
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    Oledbcomm.CommandText = "select sum((unit*unit_price)-((unit*unit_price)/((amount/100)+1))) as amount from BuySell_products where atype=1 and ";
                    if (choice == "0")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "')) and ";
                    else if (choice == "1")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "')) and ";
                    else if (choice == "2")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "')) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=2) and ";
                    // This is the last tax query: included tax on sub_type 2 rows, again
                    // subtracted.
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=2)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "")
                            {
                                tax -= ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString()));
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The discount total is the sum of sale_price from BuySell over the same
                    // atype=1 rows and date window as buy.
                    Oledbcomm.CommandText = "select sum(sale_price) as discount from BuySell where atype=1 and ";
                    if (choice == "0")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["discount"].ToString() != "")
                            {
                                discount = ConvertInt64(Oledbreader["discount"].ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The etc total is the sum of etc_price for the same rows.
                    Oledbcomm.CommandText = "select sum(etc_price) as etc from BuySell where atype=1 and ";
                    if (choice == "0")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["etc"].ToString() != "")
                            {
                                // A failed conversion is reported through exception(). In that
                                // case etc stays 0 for this period.
                                etc = ConvertInt64(Oledbreader["etc"].ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    //검색 및 더해주기
                    dr = dt.NewRow();
                    // One row is appended per period, so the rows follow time order. The running
                    // totals are updated right after.
                    dr["buy"] = buy;
                    dr["supply"] = supply;
                    dr["tax"] = tax;
                    dr["discount"] = discount;
                    dr["etc"] = etc;
                    dt.Rows.Add(dr);
                    //총액 합치기
                    total_buy = total_buy + buy;
                    total_supply = total_supply + supply;
                    total_tax = total_tax + tax;
                    total_discount = total_discount + discount;
                    total_etc = total_etc + etc;

                    // The cursor moves one period forward, matching the length picked by choice.
                    if (choice == "0")
                        start = start.AddMonths(1);
                    else if (choice == "1")
                        start = start.AddMonths(3);
                    else if (choice == "2")
                        start = start.AddMonths(6);

                    // The values are cleared so that a period whose SUM comes back as DBNull shows
                    // 0 instead of the previous period's figure. The tax reset also matters
                    // because later tax queries add or subtract.
                    buy = 0;
                    supply = 0;
                    tax = 0;
                    discount = 0;
                    etc = 0;
                }

                //총 합쳐서 추가해준옆에 값 넣기
                dr = dt.NewRow();
                // The summary row holds the sum of all periods for each column.
                dr["buy"] = total_buy;
                dr["supply"] = total_supply;
                dr["tax"] = total_tax;
                dr["discount"] = total_discount;
                dr["etc"] = total_etc;
                // InsertAt(dr, 0) puts the totals first, so row 0 is the grand total and rows 1
                // onward are the periods in order. With three quarters the table has four rows.
                dt.Rows.InsertAt(dr, 0);
            }
            catch (Exception e)
            {
                // An exception from a query lands here, which skips the summary row. dt is then
                // returned with only the period rows added so far.
                exception(e.ToString());
            }
            // The returned reference is the same object as the dt field until the next report call
            // replaces that field.
            return dt;
        }

        //지출 & 수입 (월별 or 분기별 or 반기별)
        private DataTable db_expense_earning(string date_start, string date_end, string choice)
        {
            // ex and ear hold one period's expense and earning. The total_ values add them up for
            // the summary row.
            long ex = 0, ear = 0;
            long total_ex = 0, total_ear = 0;

            //월별 저장
            dt = new DataTable("ex_ea");
            // The column names "expanse" and "earning" are the keys callers must use. Both columns
            // are string-typed because no type is given.
            dt.Columns.Add("expanse");
            dt.Columns.Add("earning");
            DataRow dr2;

            // The dates are ordered and aligned the same way as in db_total_buy. A bad date string
            // throws before the try block is entered.
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }

            try
            {
                if (choice == "0")      //월별
                {
                    start = make_start(start, "month");
                    end = make_start(end, "month");
                }
                else if (choice == "1") //분기별
                {
                    start = make_start(start, "quater");
                    end = make_start(end, "quater");
                }
                else if (choice == "2") //반기별
                {
                    start = make_start(start, "half");
                    end = make_start(end, "half");
                }
                // This loop compares the cursor against make_end of the end date rather than
                // make_start, so the upper bound is the end of that month. The cursor itself stays
                // on the boundaries set by the alignment and stepping.
                while (make_start(start, "month") <= make_end(end, "month"))
                {
                    // The expense for the period is the sum of total_price over Inout rows with
                    // iuact=1 in the period's date window.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=1 and (adate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=1 and (adate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=1 and (adate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                            {
                                // The sum string goes straight to ConvertInt64. A DBNull result
                                // leaves ex at 0.
                                ex = ConvertInt64(Oledbreader["price"].ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The earning uses the same query with iuact=7.
                    if (choice == "0")
                        Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=7 and (adate between cdate('" + make_start(start, "month") + "') and cdate('" + make_end(start, "month") + "'))";
                    else if (choice == "1")
                        Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=7 and (adate between cdate('" + make_start(start, "quater") + "') and cdate('" + make_end(start, "quater") + "'))";
                    else if (choice == "2")
                        Oledbcomm.CommandText = "select sum(total_price) as price from Inout where iuact=7 and (adate between cdate('" + make_start(start, "half") + "') and cdate('" + make_end(start, "half") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                            {
                                ear = ConvertInt64(Oledbreader["price"].ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    //검색 및 더해주기
                    dr2 = dt.NewRow();
                    // Each period becomes one row in time order, and its values are added to the
                    // totals.
                    dr2["expanse"] = ex;
                    dr2["earning"] = ear;
                    dt.Rows.Add(dr2);
                    //총액 합치기
                    total_ex = total_ex + ex;
                    total_ear = total_ear + ear;

                    // The step size matches the choice code: 1, 3 or 6 months.
                    if (choice == "0")
                        start = start.AddMonths(1);
                    else if (choice == "1")
                        start = start.AddMonths(3);
                    else if (choice == "2")
                        start = start.AddMonths(6);

                    // The values are reset so an empty period reports 0 instead of the previous
                    // period's amounts.
                    ex = 0;
                    ear = 0;
                }

                //총 합쳐서 추가해준옆에 값 넣기
                dr2 = dt.NewRow();
                dr2["expanse"] = total_ex;
                dr2["earning"] = total_ear;
                // The totals row is inserted at index 0, ahead of the period rows.
                dt.Rows.InsertAt(dr2, 0);
            }
            catch (Exception e)
            {
                // A failure inside the loop ends up here and returns the table without the totals
                // row.
                exception(e.ToString());
            }
            return dt;
        }
    }
}
