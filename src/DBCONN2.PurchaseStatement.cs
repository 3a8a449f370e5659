/*
 * Builds two report tables from purchase line data read through the shared OLE DB command and
 * reader. The first is a purchase statement with day, month and grand subtotal rows plus
 * per-voucher charge rows; the second is a flat detail list with one grand total row. Both public
 * methods call xml_load, build a WHERE clause with Diagram_where_pra from aligned arrays of column
 * expressions and bound values, run the query and copy each record into a new DataTable stored in
 * the shared dt field. Summary and charge rows are told apart from item rows only by their
 * RowError marker. diagram_buy_statement appends to dt, so it must run only after Db_buy_statement
 * has created that table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Management;
using System.Data.OleDb;
using System.Web;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;

namespace selvalin
{
    public partial class DBCONN2
    {
        /// <summary>
        /// Returns a display-ready table of purchase lines between the two dates, filtered by
        /// office, product and user ranges. Money columns hold formatted strings, not numbers.
        /// Running subtotals are kept in local variables and written out as extra rows whenever the
        /// date or month changes. Passing true for etc_check suppresses the per-voucher discount,
        /// extra-cost and card-fee rows and keeps those amounts out of every total.
        /// </summary>
        public DataTable Db_buy_statement(string date_start, string date_end, string office1, string office2, string product1, string product2, string user1, string user2, bool etc_check)
        {
            xml_load();
            Application.DoEvents();
            Convert.ToDateTime(date_start);
            Convert.ToDateTime(date_end);

            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                Convert.ToDateTime(date_end);
                Convert.ToDateTime(date_start);
            }

            // The three query_* strings remember the previous item row's date, month prefix and
            // voucher key. An empty string means no row has been seen yet, so the first row
            // triggers no break.
            string query = "";
            string query_time_before = "";
            string query_time_top = "";
            string query_month_top = "";
            // Four tiers of accumulators cover the current row, the current day, the current month
            // and the whole run. Quantities are doubles and money values are longs.
            double unit_row = 0;
            long supply_row = 0;
            long tax_row = 0;
            long total_row = 0;
            double unit_total = 0;
            long supply_total = 0;
            long tax_total = 0;
            long total_total = 0;
            double unit_month_total = 0;
            long supply_month_total = 0;
            long tax_month_total = 0;
            long total_month_total = 0;
            double unit_all_total = 0;
            long supply_all_total = 0;
            long tax_all_total = 0;
            long total_all_total = 0;
            // These hold the discount, card-fee and extra-cost amounts of the previous voucher as
            // text; "0" means no charge row is emitted.
            string ndis = "0";
            string ncar = "0";
            string nput = "0";
            double unit_diagram = 0;
            double unit_diagram2 = 0;

            string[] sql_tax = { "0", "0" };
            // sql_where2 carries two values for each of the four expressions in sql_where1, in the
            // same order: the two dates for the date column, then the from/to values for the
            // office, product and user expressions. The two arrays must stay aligned when a filter
            // is changed.
            string[] sql_where1 = { "bp.bsdate", "oc.ocode+','+oc.onames", "pt.pcode+','+pt.pname+','+pt.pstandard+','+pt.pdstandard", "us.ucode+','+us.uname" };
            string[] sql_where2 = { date_start, date_end, office1, office2, product1, product2, user1, user2 };

            try
            {
                // This replaces the shared dt field, so diagram_buy_statement now writes into this
                // table.
                dt = new DataTable("final");

                // Columns are added without a type, so every value is stored as a string; later
                // arithmetic re-parses these strings after stripping commas.
                dt.Columns.Add("bsdate");
                dt.Columns.Add("oname");
                dt.Columns.Add("uname");
                dt.Columns.Add("p_num");
                dt.Columns.Add("pname");
                dt.Columns.Add("pstandard");
                dt.Columns.Add("pdstandard");
                dt.Columns.Add("sub_type");
                dt.Columns.Add("punit");
                dt.Columns.Add("unit");
                dt.Columns.Add("unit_price");
                dt.Columns.Add("supply_price");
                dt.Columns.Add("amount");
                dt.Columns.Add("total_price");
                dt.Columns.Add("pmemo");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");

                unit_row = total_row = tax_row = supply_row = 0;

                try
                {

                    // All joins are LEFT JOINs, so every BuySell_products line is kept even when
                    // its header, product, user or office record is missing.
                    query = "SELECT * FROM (((BuySell_products AS bp ";
                    query += "LEFT JOIN BuySell AS bs ON bs.keyindex=bp.keyindex)";
                    query += "LEFT JOIN Products AS pt ON bp.p_num=pt.num) ";
                    query += "LEFT JOIN Users AS us ON bp.u_num=us.num) ";
                    query += "LEFT JOIN Office AS oc ON bp.o_num=oc.num ";

                    // Only lines with atype 1 are read; Db_buysale_statement_detail has no such
                    // condition.
                    query += "WHERE " + Diagram_where_pra(sql_where1, sql_where2, true) + " AND bp.atype=1 ";

                    // The grouping below relies on this sort order. Day and month breaks are found
                    // by comparing each row with the previous one, and charge rows are emitted
                    // when keyindex changes, so rows of one date and of one voucher must be
                    // adjacent.
                    query += "order by bp.bsdate,bp.keyindex,bp.list_num";

                    Oledbcomm.CommandText = query;

                    Oledbreader = Oledbcomm.ExecuteReader();
                }
                catch
                {
                    // If the query cannot be run, the empty table with its columns is returned and
                    // nothing is logged.
                    return dt;
                }

                // Each record yields one item row. Before it may come the previous voucher's
                // charge rows, then a day subtotal, then a month subtotal, in that order.
                while (Oledbreader.Read())
                {
                    try
                    {
                        unit_diagram = Convert.ToDouble(Oledbreader["unit"].ToString());
                        unit_diagram2 = Convert.ToDouble(Oledbreader["unit_price"].ToString());

                        double tax_diagram = Convert.ToDouble(Oledbreader["stock_price"].ToString());

                        DataRow new_row = dt.NewRow();

                        // The date is read by ordinal 13 in the SELECT * column list, so the
                        // column layout of the joined tables decides which field this is. The "u"
                        // format starts with yyyy-MM-dd, and the first ten characters keep just
                        // that date text, which drives day grouping.
                        new_row["bsdate"] = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);
                        new_row["oname"] = Oledbreader["onames"];
                        new_row["uname"] = Oledbreader["uname"];
                        new_row["p_num"] = Oledbreader["pcode"];
                        new_row["pname"] = Oledbreader["pname"];
                        new_row["pstandard"] = Oledbreader["pstandard"];
                        new_row["pdstandard"] = Oledbreader["pdstandard"];
                        new_row["punit"] = Oledbreader["punit"];

                        // Codes other than the six listed leave sub_type empty; such rows fall
                        // into the zero-price branch below.
                        switch (Oledbreader["sub_type"].ToString())
                        {
                            case "7":
                                new_row["sub_type"] = "매입";
                                break;
                            case "2":
                                new_row["sub_type"] = "반품출";
                                break;
                            case "9":
                                new_row["sub_type"] = "기증";
                                break;
                            case "10":
                                new_row["sub_type"] = "대여";
                                break;
                            case "11":
                                new_row["sub_type"] = "샘플";
                                break;
                            case "12":
                                new_row["sub_type"] = "지원";
                                break;
                        }

                        // tax_calcu receives quantity × unit price as text plus the line's amount
                        // fields, and returns two strings that go into supply_price and amount.
                        // The table-qualified names select the BuySell_products columns because
                        // the same names occur in more than one joined table.
                        sql_tax = tax_calcu(Convert.ToDouble(unit_diagram2 * unit_diagram).ToString(), Oledbreader["bp.amount"].ToString(), Oledbreader["bp.amount_option"].ToString());

                        // Codes 7 and 10 keep the sign as stored; total_price is the sum of the
                        // two parsed parts.
                        if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10")
                        {
                            new_row["unit"] = unit_diagram;
                            new_row["unit_price"] = unit_diagram2;
                            new_row["supply_price"] = com_clong(sql_tax[0], false);
                            new_row["amount"] = com_clong(sql_tax[1], false);
                            new_row["total_price"] = Convert.ToInt32(new_row["supply_price"].ToString()) + Convert.ToInt32(new_row["amount"].ToString());
                        }
                        else if (Oledbreader["sub_type"].ToString() == "2")
                        {
                            // Code 2 is reversed: quantity, supply and tax all become negative,
                            // while unit_price stays positive. For example, a return of 3 units
                            // shows unit -3 and subtracts its amounts from every subtotal.
                            new_row["unit"] = unit_diagram * -1;
                            new_row["unit_price"] = unit_diagram2;
                            new_row["supply_price"] = -Convert.ToInt32(com_clong(sql_tax[0], false));
                            new_row["amount"] = -Convert.ToInt32(com_clong(sql_tax[1], false));
                            new_row["total_price"] = Convert.ToInt32(new_row["supply_price"].ToString()) + Convert.ToInt32(new_row["amount"].ToString());
                        }
                        else
                        {
                            // All other codes keep their quantity but carry no money.
                            new_row["unit"] = unit_diagram;
                            new_row["unit_price"] = unit_diagram2;
                            new_row["supply_price"] = 0;
                            new_row["amount"] = 0;
                            new_row["total_price"] = 0;
                        }

                        // Display formatting happens only after the arithmetic above. Its output
                        // may contain thousands separators, which is why the parsing further down
                        // removes commas first.
                        new_row["unit"] = com(new_row["unit"].ToString(), true, "unit");
                        new_row["unit_price"] = com(new_row["unit_price"].ToString(), true, "unit");
                        new_row["supply_price"] = com_clong(new_row["supply_price"].ToString(), true);
                        new_row["amount"] = com_clong(new_row["amount"].ToString(), true);
                        new_row["total_price"] = com_clong(new_row["total_price"].ToString(), true);

                        new_row["keyindex"] = Oledbreader["bp.keyindex"];
                        // Line breaks in the memo are flattened to spaces so the text stays on one
                        // line.
                        new_row["memo"] = Oledbreader["addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        new_row["pmemo"] = Oledbreader["pmemo"].ToString();

                        // A change of voucher key means the previous voucher is complete, so its
                        // charges are emitted now. They come before any day or month subtotal,
                        // which lets the charges count in the subtotal of the day they belong to.
                        // The empty-string check skips this on the first row.
                        if (query_time_before != "" && query_time_before != new_row["keyindex"].ToString() && !etc_check)
                        {
                            if (ndis != "0")
                            {
                                // Charge rows carry RowError "5", reuse the date and office of the
                                // last row added, and fill only total_price. The discount is shown
                                // negative and subtracted from the day and month totals; supply
                                // and tax totals are untouched.
                                DataRow new_row2 = dt.NewRow();
                                new_row2.RowError = "5";
                                new_row2["bsdate"] = dt.Rows[dt.Rows.Count - 1]["bsdate"];
                                new_row2["oname"] = dt.Rows[dt.Rows.Count - 1]["oname"];
                                new_row2["keyindex"] = query_time_before;
                                new_row2["pstandard"] = "(할인액)";
                                new_row2["total_price"] = com_clong((ConvertInt64(Convert.ToDouble(ndis)) * (-1)).ToString(), true);

                                dt.Rows.Add(new_row2);

                                total_total = total_total - ConvertInt64(Convert.ToDouble(ndis));
                                total_month_total = total_month_total - ConvertInt64(Convert.ToDouble(ndis));
                            }

                            // The extra cost here and the card fee below are added to the day and
                            // month totals, not subtracted.
                            if (nput != "0")
                            {
                                DataRow new_row2 = dt.NewRow();
                                new_row2.RowError = "5";
                                new_row2["bsdate"] = dt.Rows[dt.Rows.Count - 1]["bsdate"];
                                new_row2["oname"] = dt.Rows[dt.Rows.Count - 1]["oname"];
                                new_row2["keyindex"] = query_time_before;
                                new_row2["pstandard"] = "(제비용)";
                                new_row2["total_price"] = com_clong(nput, true);

                                dt.Rows.Add(new_row2);
                                total_total = total_total + ConvertInt64(Convert.ToDouble(nput));
                                total_month_total = total_month_total + ConvertInt64(Convert.ToDouble(nput));
                            }

                            if (ncar != "0")
                            {
                                DataRow new_row2 = dt.NewRow();
                                new_row2.RowError = "5";
                                new_row2["bsdate"] = dt.Rows[dt.Rows.Count - 1]["bsdate"];
                                new_row2["oname"] = dt.Rows[dt.Rows.Count - 1]["oname"];
                                new_row2["keyindex"] = query_time_before;
                                new_row2["pstandard"] = "(카드수수료)";
                                new_row2["total_price"] = com_clong(ncar, true);

                                dt.Rows.Add(new_row2);
                                total_total = total_total + ConvertInt64(Convert.ToDouble(ncar));
                                total_month_total = total_month_total + ConvertInt64(Convert.ToDouble(ncar));
                            }
                            Application.DoEvents();
                        }

                        // A date change closes the previous day: its subtotal row is appended and
                        // the day counters are reset. This runs before the month check, so on a
                        // month change the day subtotal always precedes the month subtotal.
                        if (query_time_top != "" && query_time_top != new_row["bsdate"].ToString())
                        {
                            diagram_buy_statement(query_time_top, unit_total, supply_total, tax_total, total_total, "일계");
                            total_total = tax_total = supply_total = 0;
                            unit_total = 0;
                        }

                        // Comparing the first seven characters (yyyy-MM) detects a month change.
                        // The closing month's figures are folded into the grand totals before
                        // being reset.
                        if (query_month_top != "" && query_month_top != new_row["bsdate"].ToString().ToString().Substring(0, 7))
                        {
                            diagram_buy_statement(query_month_top, unit_month_total, supply_month_total, tax_month_total, total_month_total, "월계");
                            unit_all_total += unit_month_total;
                            supply_all_total += supply_month_total;
                            tax_all_total += tax_month_total;
                            total_all_total += total_month_total;
                            tax_month_total = supply_month_total = total_month_total = 0;
                            unit_month_total = 0;
                        }

                        unit_row = unit_diagram;
                        // Totals are parsed back from the formatted strings with commas removed,
                        // so they match exactly what the row displays, including the negative sign
                        // for returns.
                        supply_row = ConvertInt64(Convert.ToDouble(new_row["supply_price"].ToString().Replace(",", "")));
                        tax_row = ConvertInt64(new_row["amount"].ToString().Replace(",", ""));
                        total_row = ConvertInt64(Convert.ToDouble(new_row["total_price"].ToString().Replace(",", "")));

                        // unit_row was set from the unsigned quantity, so returns are negated
                        // again here to match the displayed unit.
                        if (new_row["sub_type"].ToString() == "반품출")
                        {
                            unit_row = unit_diagram * -1;
                        }
                        unit_total = unit_total + unit_row;
                        supply_total = supply_total + supply_row;
                        tax_total = tax_total + tax_row;
                        total_total = total_total + total_row;
                        unit_month_total += unit_row;
                        supply_month_total += supply_row;
                        tax_month_total += tax_row;
                        total_month_total += total_row;

                        // This remembers the row's date, month and voucher, and captures its
                        // charge amounts. Every row overwrites these values, so the amounts
                        // emitted for a voucher come from its last row. A null column counts as
                        // "0", meaning no charge row.
                        query_time_top = new_row["bsdate"].ToString();
                        query_month_top = new_row["bsdate"].ToString().Substring(0, 7);
                        query_time_before = new_row["keyindex"].ToString();
                        ndis = Oledbreader["sale_price"] == DBNull.Value ? "0" : Oledbreader["sale_price"].ToString();
                        ncar = Oledbreader["card_price"] == DBNull.Value ? "0" : Oledbreader["card_price"].ToString();
                        nput = Oledbreader["etc_price"] == DBNull.Value ? "0" : Oledbreader["etc_price"].ToString();

                        // The item row is appended after any charge and subtotal rows that closed
                        // the previous group.
                        dt.Rows.Add(new_row);



                        // Yields to the message loop so the window keeps responding during a long
                        // read.
                        Application.DoEvents();
                    }
                    catch (Exception e)
                    {
                        // log
                        exception(e.ToString());
                    }
                }

                // Closes the shared reader once all records have been consumed.
                Oledbreader.Close();

                // The last voucher never sees a key change inside the loop, so its charges are
                // flushed here, dated with the last item date held in query_time_top.
                if (dt.Rows.Count != 0 && !etc_check)
                {
                    if (ndis != "0")
                    {
                        DataRow new_row = dt.NewRow();
                        new_row.RowError = "5";
                        new_row["bsdate"] = query_time_top;
                        new_row["oname"] = dt.Rows[dt.Rows.Count - 1]["oname"];
                        new_row["keyindex"] = query_time_before;
                        new_row["pstandard"] = "(할인액)";
                        new_row["total_price"] = com_clong((ConvertInt64(Convert.ToDouble(ndis)) * (-1)).ToString(), true);

                        dt.Rows.Add(new_row);

                        total_total = total_total - ConvertInt64(Convert.ToDouble(ndis));
                        total_month_total = total_month_total - ConvertInt64(Convert.ToDouble(ndis));
                    }

                    if (nput != "0")
                    {
                        DataRow new_row = dt.NewRow();
                        new_row.RowError = "5";
                        new_row["bsdate"] = query_time_top;
                        new_row["oname"] = dt.Rows[dt.Rows.Count - 1]["oname"];
                        new_row["keyindex"] = query_time_before;
                        new_row["pstandard"] = "(제비용)";
                        new_row["total_price"] = com_clong(nput, true);

                        dt.Rows.Add(new_row);
                        total_total = total_total + ConvertInt64(Convert.ToDouble(nput));
                        total_month_total = total_month_total + ConvertInt64(Convert.ToDouble(nput));
                    }

                    if (ncar != "0")
                    {
                        DataRow new_row = dt.NewRow();
                        new_row.RowError = "5";
                        new_row["bsdate"] = query_time_top;
                        new_row["oname"] = dt.Rows[dt.Rows.Count - 1]["oname"];
                        new_row["keyindex"] = query_time_before;
                        new_row["pstandard"] = "(카드수수료)";
                        new_row["total_price"] = com_clong(ncar, true);

                        dt.Rows.Add(new_row);
                        total_total = total_total + ConvertInt64(Convert.ToDouble(ncar));
                        total_month_total = total_month_total + ConvertInt64(Convert.ToDouble(ncar));
                    }
                    Application.DoEvents();
                }

                // These are the closing rows for the final day and month, followed by the grand
                // total. With no rows at all, no summary rows are written.
                if (dt.Rows.Count != 0)
                {
                    diagram_buy_statement(query_time_top, unit_total, supply_total, tax_total, total_total, "일계");
                    diagram_buy_statement(query_month_top, unit_month_total, supply_month_total, tax_month_total, total_month_total, "월계");

                    unit_all_total += unit_month_total;
                    supply_all_total += supply_month_total;
                    tax_all_total += tax_month_total;
                    total_all_total += total_month_total;

                    // An empty date gives the label without a date part.
                    diagram_buy_statement("", unit_all_total, supply_all_total, tax_all_total, total_all_total, "누계");
                    unit_month_total = 0;
                    supply_month_total = 0;
                    tax_month_total = 0;
                    total_month_total = 0;
                }
            }
            catch (Exception e)
            {
                // log
                exception(e.ToString());
            }

            // Rows added before an exception are still returned, so the table may be partial.
            return dt;
        }

        /// <summary>
        /// Appends one summary row to the shared dt table. The type text picks the RowError marker
        /// ("1", "11" or "111"); any other type leaves it unset. Together with the date, the type
        /// forms the label placed in pstandard. Only the quantity and money columns are filled,
        /// formatted like item rows, and a failure is logged while the row is dropped.
        /// </summary>
        private void diagram_buy_statement(string da, double unit, long supply, long tax, long total, string type)
        {
            try
            {
                DataRow new_row = dt.NewRow();

                if (type == "일계")
                {
                    new_row.RowError = "1";
                }
                else if (type == "월계")
                {
                    new_row.RowError = "11";
                }
                else if (type == "누계")
                {
                    new_row.RowError = "111";
                }

                if (da != "")
                {
                    new_row["pstandard"] = "(" + type + ":" + da + ")";
                }
                else
                {
                    new_row["pstandard"] = "(" + type + ")";
                }

                new_row["unit"] = com(unit.ToString(), true, "unit");
                new_row["supply_price"] = com_clong(supply.ToString(), true);
                new_row["amount"] = com_clong(tax.ToString(), true);
                new_row["total_price"] = com_clong(total.ToString(), true);

                dt.Rows.Add(new_row);
            }
            catch (Exception e)
            {
                // log
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Lists every line matching the date, office and product ranges in voucher order, with no
        /// atype or user filter, and ends with one grand total row for supply and tax. Unlike
        /// Db_buy_statement, it has no day or month breaks and no sign changes.
        /// </summary>
        public DataTable Db_buysale_statement_detail(string date_start, string date_end, string office1, string office2, string product1, string product2)
        {
            xml_load();
            Application.DoEvents();
            Convert.ToDateTime(date_start);
            Convert.ToDateTime(date_end);

            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                Convert.ToDateTime(date_end);
                Convert.ToDateTime(date_start);
            }

            // This also replaces the shared dt field.
            dt = new DataTable("buySell_detail");

            dt.Columns.Add("bsdate");
            dt.Columns.Add("keyindex");
            dt.Columns.Add("onames");
            dt.Columns.Add("subtype");
            dt.Columns.Add("pname");
            dt.Columns.Add("unit");
            dt.Columns.Add("unit_price");
            dt.Columns.Add("s_price");
            dt.Columns.Add("t_price");
            dt.Columns.Add("addinfo");

            try
            {
                string[] sql_where1 = { "bp.bsdate", "office.ocode+','+office.onames", "pro.pcode+','+pro.pname+','+pro.pstandard+','+pro.pdstandard" };
                string[] sql_where2 = { date_start, date_end, office1, office2, product1, product2 };

                Oledbcomm.CommandText = "";

                // Explicit aliases give this query fixed column names. A missing sub_type is
                // replaced in SQL by a literal label that is longer than one character.
                Oledbcomm.CommandText = "SELECT bp.bsdate as bsdate,bp.keyindex,office.onames,IIF(IsNull(sub_type),'(초기이월)',sub_type) as subtype,pname,unit,unit_price,bp.supply_price as s_price,bp.tax_price as t_price,addinfo FROM ((BuySell_products AS bp ";
                Oledbcomm.CommandText += "LEFT JOIN BuySell AS bs ON bp.keyindex=bs.keyindex) ";
                Oledbcomm.CommandText += "LEFT JOIN office ON office.num=bp.o_num) ";
                Oledbcomm.CommandText += "LEFT JOIN Products AS pro ON pro.num=bp.p_num ";

                Oledbcomm.CommandText += "where " + Diagram_where_pra(sql_where1, sql_where2, true);

                Oledbcomm.CommandText += " order by bp.keyindex,list_num ";

                long s_price = 0;
                long t_price = 0;
                long s_price_total = 0;
                long t_price_total = 0;

                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow new_row = dt.NewRow();

                        // Ordinal 0 is the aliased bsdate column; the first ten characters of the
                        // "u" format keep the yyyy-MM-dd part.
                        new_row["bsdate"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        new_row["keyindex"] = Oledbreader["keyindex"];
                        new_row["onames"] = Oledbreader["onames"];
                        new_row["pname"] = Oledbreader["pname"];
                        // Single-character codes are translated by Convert_type2. Anything longer,
                        // such as the literal label or a two-digit code, is shown as it comes.
                        if (Oledbreader["subtype"].ToString().Length == 1)
                        {
                            new_row["subtype"] = Convert_type2(Oledbreader["subtype"].ToString());
                        }
                        else
                        {
                            new_row["subtype"] = Oledbreader["subtype"].ToString();
                        }

                        // Totals are taken from the raw reader values before formatting, so no
                        // comma stripping is needed here.
                        s_price = ConvertInt64(Oledbreader["s_price"].ToString());
                        t_price = ConvertInt64(Oledbreader["t_price"].ToString());
                        new_row["unit"] = com(Oledbreader["unit"].ToString(), true, "unit");
                        new_row["unit_price"] = com(Oledbreader["unit_price"].ToString(), true, "price");
                        new_row["s_price"] = com_clong(Oledbreader["s_price"].ToString(), true);
                        new_row["t_price"] = com_clong(Oledbreader["t_price"].ToString(), true);
                        new_row["addinfo"] = Oledbreader["addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');

                        s_price_total = s_price_total + s_price;
                        t_price_total = t_price_total + t_price;

                        dt.Rows.Add(new_row);
                    }
                    catch (Exception e)
                    {
                        // log
                        exception(e.ToString());
                    }
                }

                Oledbreader.Close();

                // The total row is marked with RowError "1" and is added only when at least one
                // line was added.
                if (dt.Rows.Count != 0)
                {
                    DataRow new_row = dt.NewRow();

                    new_row.RowError = "1";
                    new_row["pname"] = "(누계)";
                    new_row["s_price"] = com_clong(s_price_total.ToString(), true);
                    new_row["t_price"] = com_clong(t_price_total.ToString(), true);

                    dt.Rows.Add(new_row);
                }
            }
            catch (Exception e)
            {
                // log
                exception(e.ToString());
            }


            // The table is returned even after a logged error, possibly with fewer rows.
            return dt;
        }
    }
}
