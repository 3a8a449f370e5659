/*
 * Builds a per-period sales summary over a date range, split into months, quarters or half years
 * by a choice code. The one method steps forward through the range a period at a time. For each
 * period it runs a fixed series of aggregate queries through the class's shared Oledbcomm command
 * and Oledbreader reader fields, and stores the results as one row of the class's shared dt table.
 * Running totals are kept alongside, and after the loop a grand-total row is put at the top. Query
 * and conversion errors go to the class's exception method instead of being thrown, and the table
 * is returned either way.
 */
using System;

using System.Data;

using System.Data.OleDb;

using selvalin;

namespace selvalin
{
    public partial class DBCONN5
    {
        /// <summary>
        /// choice picks the period length: "0" is months, "1" quarters and "2" half years.
        /// date_start and date_end are date strings and may come in either order. When no error
        /// occurs, the result has a grand-total first row, then one row per period in ascending
        /// order, each with sale, supply, tax, discount, etc and stock values.
        /// </summary>
        private DataTable db_total_sale(string date_start, string date_end, string choice)
        {
            // This assigns the class field dt, so each call replaces the table that other members
            // of the class see. Columns added by name with no type are string columns, so the
            // numeric values below are stored as text.
            dt = new DataTable("sale");
            DataRow row;
            long sale = 0; long sale1 = 0;
            long supply = 0; long supply1 = 0;
            long tax = 0; long tax1 = 0;
            long discount = 0; long discount1 = 0;
            long etc = 0; long etc1 = 0;
            double stock = 0; double stock1 = 0;
            dt.Columns.Add("sale");
            dt.Columns.Add("supply");
            dt.Columns.Add("tax");
            dt.Columns.Add("discount");
            dt.Columns.Add("etc");
            dt.Columns.Add("stock");

            
            // Parsing happens before the try block, so a date string that Convert.ToDateTime
            // cannot read throws to the caller instead of being reported through exception.
            DateTime date_dtstart = Convert.ToDateTime(date_start);
            DateTime date_dtend = Convert.ToDateTime(date_end);
            // Swaps the bounds when they arrive reversed, so the loop below always moves forward
            // from the earlier date.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end)) { date_dtstart = Convert.ToDateTime(date_end); date_dtend = Convert.ToDateTime(date_start); }
            try
            {
                // Both bounds go through make_start for the chosen period kind before looping, so
                // the walk begins from that result instead of the raw parsed date.
                if(choice=="0") { date_dtstart = make_start(date_dtstart, "month"); date_dtend = make_start(date_dtend, "month"); }
                else if (choice == "1") { date_dtstart = make_start(date_dtstart, "quater"); date_dtend = make_start(date_dtend, "quater"); }
                else if (choice == "2") { date_dtstart = make_start(date_dtstart, "half"); date_dtend = make_start(date_dtend, "half"); }
                // The loop compares the month-start forms of the current and end dates, and the
                // step at the bottom adds 1, 3 or 6 months. With choice "0" and an end date three
                // months after the start, the passes cover the start month and the next three,
                // giving four period rows.
                while (make_start(date_dtstart, "month") <= make_start(date_dtend, "month"))
                {
                    // Each period's queries filter on atype=2 and bound the date column between
                    // make_start and make_end of the current date for the chosen period kind. Both
                    // dates are put into the SQL as DateTime text and turned back into dates there
                    // by cdate.
                    if (choice == "0") { Oledbcomm.CommandText = "select sum(total_price) as total from BuySell where atype=2 and adate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "')"; }
                    else if (choice == "1") { Oledbcomm.CommandText = "select sum(total_price) as total from BuySell where atype=2 and adate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "')"; }
                    else if (choice == "2") { Oledbcomm.CommandText = "select sum(total_price) as total from BuySell where atype=2 and adate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "')"; }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    // An aggregate query returns one row. When no BuySell rows fall in the period,
                    // the sum is NULL, whose DBNull text is empty, so the check leaves sale at 0.
                    while (Oledbreader.Read())
                    {
                        // A failed conversion is reported through exception and leaves sale at its
                        // reset value instead of stopping the whole report.
                        try
                        {
                            if (Oledbreader["total"].ToString() != "") { sale = ConvertInt64(Convert.ToDouble(Oledbreader["total"].ToString()));
                            }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    // IIf(IsNull(...)) counts a missing supply_price as 0, so a period whose rows
                    // all lack it yields 0 rather than NULL.
                    if (choice == "0") { Oledbcomm.CommandText = "select sum(IIf(IsNull(supply_price),0,supply_price)) as supply from BuySell where atype=2 and adate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "')"; }
                    else if (choice == "1") { Oledbcomm.CommandText = "select sum(IIf(IsNull(supply_price),0,supply_price)) as supply from BuySell where atype=2 and adate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "')"; }
                    else if (choice == "2") { Oledbcomm.CommandText = "select sum(IIf(IsNull(supply_price),0,supply_price)) as supply from BuySell where atype=2 and adate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "') "; }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["supply"].ToString() != "") { supply = ConvertInt64(Convert.ToDouble(Oledbreader["supply"].ToString())); }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    // Tax is built from four queries on BuySell_products, run in this order: the
                    // first assigns tax, the second adds to it and the last two subtract. This one
                    // covers sub_type 1 or 4 with amount_option=1, treating amount as a percentage
                    // rate added on top of the price. For example, unit 2 at unit_price 500 with
                    // amount 10 gives 1000 * 0.1 = 100.
                    Oledbcomm.CommandText = "select sum((unit*unit_price)*(amount/100)) as amount from BuySell_products where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "')) and "; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "')) and "; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "')) and "; }
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=1 or sub_type=4) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=1)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "") { tax = ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString()));
                        }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    // For amount_option=2 the price already includes the rate, so the tax part is
                    // gross minus gross divided by (1 + rate). A gross of 1100 at amount 10 gives
                    // 1100 - 1100 / 1.1 = 100, matching the option-1 example.
                    Oledbcomm.CommandText = "select sum((unit*unit_price)-((unit*unit_price)/((amount/100)+1))) as amount from BuySell_products where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "')) and "; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "')) and "; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "')) and "; }
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=1 or sub_type=4) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=2)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // Adds the option-2 tax to the option-1 tax. Each query result goes
                            // through ConvertInt64 on its own before being combined.
                            if (Oledbreader["amount"].ToString() != "") { tax = tax + ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString())); }
                            else { tax = tax; }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    // The same two formulas are repeated for sub_type 8, and their results are
                    // subtracted from tax. So sub_type 8 lines lower the period's tax while
                    // sub_type 1 and 4 lines raise it.
                    Oledbcomm.CommandText = "select sum((unit*unit_price)*(amount/100)) as amount from BuySell_products where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "')) and "; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "')) and "; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "')) and "; }
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=8) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=1)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "") { tax = tax - ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString())); }
                            else { tax = tax; }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    Oledbcomm.CommandText = "select sum((unit*unit_price)-((unit*unit_price)/((amount/100)+1))) as amount from BuySell_products where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "')) and "; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "')) and "; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "')) and "; }
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(sub_type=8) and ";
                    Oledbcomm.CommandText = Oledbcomm.CommandText + "(amount_option=2)";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["amount"].ToString() != "") { tax = tax - ConvertInt64(Convert.ToDouble(Oledbreader["amount"].ToString())); }
                            else { tax = tax; }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    Oledbcomm.CommandText = "select sum(sale_price) as discount from BuySell where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "'))"; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "'))"; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "'))"; }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["discount"].ToString() != "") { discount = ConvertInt64((Oledbreader["discount"].ToString())); }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    Oledbcomm.CommandText = "select sum(etc_price) as etc from BuySell where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "'))"; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "'))"; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(adate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "'))"; }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["etc"].ToString() != "") { etc = ConvertInt64((Oledbreader["etc"].ToString())); }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    // Stock is unit * stock_price summed over sub_type 1 and 4 lines, minus the
                    // same sum over sub_type 8 lines. For example, 3 units at 200 under sub_type 1
                    // and 1 unit at 200 under sub_type 8 give 600 - 200 = 400.
                    Oledbcomm.CommandText = "select (sum(IIF(sub_type in(1,4),unit*stock_price,0))-sum(IIF(sub_type in(8),unit*stock_price,0))) as stock from BuySell_products where atype=2 and ";
                    if (choice == "0") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "month") + "') and cdate('" + make_end(date_dtstart, "month") + "'))"; }
                    else if (choice == "1") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "quater") + "') and cdate('" + make_end(date_dtstart, "quater") + "'))"; }
                    else if (choice == "2") { Oledbcomm.CommandText = Oledbcomm.CommandText + "(bsdate between cdate('" + make_start(date_dtstart, "half") + "') and cdate('" + make_end(date_dtstart, "half") + "'))"; }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["stock"].ToString() != "") { stock = Convert.ToDouble(Convert.ToDouble(Oledbreader["stock"].ToString())); }
                        }
                        catch (Exception oe) { exception(oe.ToString()); }
                    } Oledbreader.Close();

                    // One row per period is appended in loop order, so the period rows end up in
                    // ascending date order.
                    row = dt.NewRow();
                    row["sale"] = sale;
                    row["supply"] = supply;
                    row["tax"] = tax;
                    row["discount"] = discount;
                    row["etc"] = etc;
                    row["stock"] = stock;
                    dt.Rows.Add(row);

                    // The totals are added up here, before the per-period values are reset below.
                    sale1 = sale1 + sale;
                    supply1 = supply1 + supply;
                    tax1 = tax1 + tax;
                    discount1 = discount1 + discount;
                    etc1 = etc1 + etc;
                    stock1 = stock1 + stock;

                    // Moves the current date forward by one period length, so the next pass
                    // queries the following period.
                    if (choice == "0") { date_dtstart = date_dtstart.AddMonths(1); }
                    else if (choice == "1") { date_dtstart = date_dtstart.AddMonths(3); }
                    else if (choice == "2") { date_dtstart = date_dtstart.AddMonths(6); }
                    // These resets matter because most values are assigned only when a query's sum
                    // is non-NULL and converts. Without them, an empty period would repeat the
                    // previous period's values, and tax would carry the old total into its later
                    // add and subtract steps.
                    sale = 0;
                    supply = 0;
                    tax = 0;
                    discount = 0;
                    etc = 0;
                    stock = 0;
                }
                // The grand-total row is built only after the loop finishes. An exception inside
                // the loop therefore leaves the table with the period rows completed so far and no
                // total row.
                row = dt.NewRow();
                row["sale"] = sale1;
                row["supply"] = supply1;
                row["tax"] = tax1;
                row["discount"] = discount1;
                row["etc"] = etc1;
                row["stock"] = stock1;
                // Inserting at index 0 puts the grand total ahead of the period rows, which stay
                // in their loop order after it.
                dt.Rows.InsertAt(row, 0);
            }
            catch (Exception oe) { exception(oe.ToString()); }
            // The shared dt table is returned whether or not an error occurred, holding whatever
            // rows were built.
            return dt;
        }
    }
}
