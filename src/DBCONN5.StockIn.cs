/*
 * Builds the report tables for bank balances, stock in/out detail, per-product stock summary and
 * sales with gross profit, using Access SQL (cdate, IIf, Format) run through the shared Oledbcomm,
 * Oledbadapter and Oledbreader objects. Each public method puts the date range in order, fills the
 * class-level dt table and returns it. The two detail reports walk rows sorted by date and call
 * the private diagram_* helpers at each day or month break to add subtotal rows. Those helpers
 * write into dt, so dt must be created before they run. Summary rows are tagged through RowError,
 * where "1", "11" and "111" mark the daily, monthly and grand-total levels.
 */
using System;
using System.Data;

namespace selvalin
{
    public partial class DBCONN5
    {
        /// <summary>
        /// For each bank, the opening balance is the incoming call_price total before the start
        /// date minus the outgoing call_price+charge total before it. The in-range incoming and
        /// outgoing totals are then added and subtracted to give the closing balance. Only Call
        /// rows with call_type strictly between 10 and 20 are counted.
        /// </summary>
        public DataTable Db_bank_remain_sum(string date_start, string date_end, string bank1, string bank2)
        {
            xml_load();
            // Lets the WinForms message loop run once before the blocking queries start.
            System.Windows.Forms.Application.DoEvents();

            DataTable bank_num = new DataTable("bank_num");
            DataRow newrow;
            DateTime type1_start;
            DateTime type1_end;

            type1_start = Convert.ToDateTime(date_start);
            type1_end = Convert.ToDateTime(date_end);

            // If the dates are reversed they are swapped, so the range is always in order and both
            // dates stay included.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                type1_start = Convert.ToDateTime(date_end);
                type1_end = Convert.ToDateTime(date_start);
            }

            // The grand totals add up only the banks that get a row. Banks skipped because all
            // four sums are zero add nothing.
            long in_total = 0; long out_total = 0; long remain_total = 0;
            long stock = 0, last_stock = 0;
            long inprice = 0, outprice = 0;

            try
            {
                DataTable hidden_num = new DataTable("bank");
                hidden_num.Columns.Add("bank_name");
                hidden_num.Columns.Add("bank_num");
                hidden_num.Columns.Add("bank_number");
                hidden_num.Columns.Add("pre_price");
                hidden_num.Columns.Add("in_price");
                hidden_num.Columns.Add("out_price");
                
                // Replaces the class-level dt, which is the table returned. Any earlier report
                // held in dt is dropped.
                dt = new DataTable("bank_remain");
                dt.Columns.Add("b_num");
                dt.Columns.Add("bname");
                dt.Columns.Add("bnumber");
                dt.Columns.Add("before_price");
                dt.Columns.Add("in_price");
                dt.Columns.Add("out_price");
                dt.Columns.Add("final_price");
                dt.Columns.Add("hidden");

                // The bank filter compares the string bacode+','+baname as a text range. For
                // example, a bank with code 05 is matched as "05,name" and falls between bank1
                // "01," and bank2 "09,".
                if (bank1 != "")
                {
                    // OleDb binds parameters by position, so @bank1 must be added before @bank2 to
                    // match their order in the SQL.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@bank1", bank1);
                    Oledbcomm.Parameters.Add("@bank2", bank2);
                    Oledbcomm.CommandText = "select num as ba_num,baname,banumber from Bank where bacode+','+baname between @bank1 and @bank2";
                }
                else
                {
                    Oledbcomm.CommandText = "select num as ba_num,baname,banumber from Bank";
                }

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(bank_num);

                // Runs four aggregate queries for each bank, always in the same order: opening in,
                // opening out, range in, range out.
                for (int i = 0; i < bank_num.Rows.Count; i++)
                {
                    // Resets the sums, so a bank whose SUM comes back as NULL keeps 0 instead of
                    // the previous bank's value.
                    inprice = outprice = 0;
                    stock = last_stock = 0;

                    #region 은행처리
                    // Money received by this bank (in_num) before the start date becomes stock.
                    Oledbcomm.CommandText = "select sum(call_price) as call from Call where ";
                    Oledbcomm.CommandText += "(call_type>10 and call_type<20) and ";
                    Oledbcomm.CommandText += "( cdate < cdate('" + make_start(type1_start, "day") + "'))";
                    Oledbcomm.CommandText += "and in_num='" + bank_num.Rows[i]["ba_num"].ToString() + "'";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // SUM over no rows returns DBNull, whose ToString is "", so the value
                            // is left at 0.
                            if (Oledbreader["call"].ToString() != "")
                            {
                                stock = ConvertInt64(Oledbreader["call"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            this.exception(ex.ToString());
                        }
                    }
                    // The reader is closed before the shared command gets new text, because the
                    // next ExecuteReader runs on the same command.
                    Oledbreader.Close();

                    // Money sent out by this bank (out_num) before the start date, with charge
                    // added, becomes last_stock.
                    Oledbcomm.CommandText = "select sum(call_price+charge) as call from Call where ";
                    Oledbcomm.CommandText += "(call_type>10 and call_type<20) and ";
                    Oledbcomm.CommandText += "( cdate < cdate('" + make_start(type1_start, "day") + "'))";
                    Oledbcomm.CommandText += "and out_num='" + bank_num.Rows[i]["ba_num"].ToString() + "'";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call"].ToString() != "")
                            {
                                last_stock = ConvertInt64(Oledbreader["call"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            this.exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // Incoming total inside the range, from make_start of the start day to
                    // make_end of the end day.
                    Oledbcomm.CommandText = "select sum(call_price) as call from Call where ";
                    Oledbcomm.CommandText += "(call_type>10 and call_type<20) and ";
                    Oledbcomm.CommandText += "( cdate between cdate('" + make_start(type1_start, "day") + "') and cdate('" + make_end(type1_end, "day") + "'))";
                    Oledbcomm.CommandText += "and in_num='" + bank_num.Rows[i]["ba_num"].ToString() + "'";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call"].ToString() != "")
                            {
                                inprice = ConvertInt64(Oledbreader["call"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            this.exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // Outgoing total inside the range, charge included, so fees lower the balance
                    // as well.
                    Oledbcomm.CommandText = "select sum(call_price+charge) as call from Call where ";
                    Oledbcomm.CommandText += "(call_type>10 and call_type<20) and ";
                    Oledbcomm.CommandText += "( cdate between cdate('" + make_start(type1_start, "day") + "') and cdate('" + make_end(type1_end, "day") + "'))";
                    Oledbcomm.CommandText += "and out_num='" + bank_num.Rows[i]["ba_num"].ToString() + "'";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call"].ToString() != "")
                            {
                                outprice = ConvertInt64(Oledbreader["call"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            this.exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                    #endregion

                    // A bank is listed if any of the four sums is nonzero, even when they cancel
                    // to a net balance of zero.
                    if (stock != 0 || last_stock != 0 || inprice != 0 || outprice != 0)
                    {
                        newrow = dt.NewRow();
                        // b_num holds the first element returned by get_bank for the bank's num,
                        // while hidden keeps the raw num.
                        newrow["b_num"] = get_bank(bank_num.Rows[i]["ba_num"].ToString())[0];
                        newrow["hidden"] = bank_num.Rows[i]["ba_num"].ToString();
                        newrow["bname"] = bank_num.Rows[i]["baname"];
                        newrow["bnumber"] = bank_num.Rows[i]["banumber"];
                        // Example: 500000 received and 200000 sent before the start gives
                        // before_price 300000. With 100000 in and 50000 out in the range,
                        // final_price is 350000.
                        newrow["before_price"] = stock - last_stock;
                        newrow["in_price"] = inprice;
                        newrow["out_price"] = outprice;
                        newrow["final_price"] = stock - last_stock + (inprice - outprice);
                        dt.Rows.Add(newrow);

                        in_total += inprice;
                        out_total += outprice;
                        remain_total += stock - last_stock + (inprice - outprice);
                    }

                }

                // The totals row is added only when at least one bank row exists. It is tagged
                // with RowError "1" and leaves before_price empty.
                if (dt.Rows.Count != 0)
                {
                    newrow = dt.NewRow();
                    newrow.RowError = "1";
                    newrow["bnumber"] = "(누계)";
                    newrow["in_price"] = in_total;
                    newrow["out_price"] = out_total;
                    newrow["final_price"] = remain_total;
                    dt.Rows.Add(newrow);

                    // Reformatting runs after every sum has been taken. Once the columns hold
                    // com_clong's result they are no longer used for arithmetic.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["before_price"] = com_clong(dt.Rows[i]["before_price"].ToString(), true);
                        dt.Rows[i]["in_price"] = com_clong(dt.Rows[i]["in_price"].ToString(), true);
                        dt.Rows[i]["out_price"] = com_clong(dt.Rows[i]["out_price"].ToString(), true);
                        dt.Rows[i]["final_price"] = com_clong(dt.Rows[i]["final_price"].ToString(), true);
                    }
                }


            }
            catch (Exception ex)
            {
                // Any failure is logged through exception, and dt is returned as far as it was
                // built.
                this.exception(ex.ToString());
            }


            return dt;
        }



        /// <summary>
        /// Lists stock movements in the date range, one row per BuySell_products line. After each
        /// day a "일계" subtotal row is added, after each month a "월계" row, and at the end a "누계"
        /// row.
        /// </summary>
        public DataTable Db_inout_detail(string date_start, string date_end, string office1, string office2, string product1, string product2, string user1, string user2, string choice)
        {
            xml_load();
            System.Windows.Forms.Application.DoEvents();
            string sql = "";
            string[] sql_u_p = new string[] { "", "" };
            DateTime type1_start, type1_end;
            DataRow newrow;
            string day_da = "";
            string month_da = "";
            double all_stock, month_stock, total_stock;
            double unit, month_unit, total;
            double units, prices;


            type1_start = Convert.ToDateTime(date_start);
            type1_end = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                type1_start = Convert.ToDateTime(date_end);
                type1_end = Convert.ToDateTime(date_start);
            }
            // The "u" format followed by Substring(0, 10) keeps only the yyyy-MM-dd part of the
            // start date. sql_u_p[0] selects rows before the range and sql_u_p[1] selects rows
            // inside it.
            sql_u_p[0] += " and (bsdate<cdate('" + make_start(type1_start, "day").ToString("u").Substring(0, 10) + "'))";
            sql_u_p[1] += " and (bsdate between cdate('" + make_start(type1_start, "day") + "') and cdate('" + make_end(type1_end, "day") + "'))";

            // day_da and month_da hold the date key of the last row added. While they are empty,
            // no break has happened yet.
            day_da = ""; month_da = "";
            total = month_unit = unit = 0;
            total_stock = month_stock = all_stock = 0;

            try
            {
                sql = "SELECT bsdate, pcode, pname, atype, pstandard, pdstandard, punit, unit, stock_price, ";
                sql += "(stock_price*unit) AS price, onames, uname, sub_type, keyindex ";
                sql += "FROM ((BuySell_products AS B ";
                sql += "LEFT JOIN Products AS P ON B.p_num = P.num) ";
                sql += "LEFT JOIN Users AS U ON B.u_num = U.num) ";
                sql += "LEFT JOIN Office AS O ON B.o_num = O.num ";
                sql += "WHERE ";
                // choice is inserted into the SQL as it is, as the first WHERE condition. It must
                // be a complete condition, because every later filter is joined to it with " and
                // ".
                sql += choice;
                // Leaves out atype 99 rows whose unit is 0.
                sql += " and not (atype=99 AND unit=0) ";

                // Parameters are added in the same order as their filters are appended to the SQL
                // (product, user, office), because OleDb binds them by position.
                Oledbcomm.Parameters.Clear();

                if (product1 != "")
                {
                    Oledbcomm.Parameters.Add("@pro1", product1);
                    Oledbcomm.Parameters.Add("@pro2", product2);
                    sql += " and pcode+','+pname+','+pstandard+','+pdstandard between @pro1 and @pro2";
                }

                if (user1 != "")
                {
                    Oledbcomm.Parameters.Add("@user1", user1);
                    Oledbcomm.Parameters.Add("@user2", user2);
                    sql += " and ucode+','+uname between @user1 and @user2";
                }
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    sql += " and ocode+','+onames between @office1 and @office2";
                }


                sql += sql_u_p[1];
                // Sorting by bsdate first keeps each day and each month together, which the break
                // detection below depends on.
                sql += " ORDER BY B.bsdate, B.keyindex,B.list_num";

                dt = new DataTable("out_product");
                dt.Columns.Add("adate");
                dt.Columns.Add("pnum");
                dt.Columns.Add("pname");
                dt.Columns.Add("pstandard");
                dt.Columns.Add("pdstandard");
                dt.Columns.Add("punit");
                dt.Columns.Add("unit");
                dt.Columns.Add("stock_price");
                dt.Columns.Add("price");
                dt.Columns.Add("onames");
                dt.Columns.Add("uname");
                dt.Columns.Add("sub_type");
                dt.Columns.Add("keyindex");
                Oledbcomm.CommandText = sql;
                Oledbreader = Oledbcomm.ExecuteReader();
                System.Windows.Forms.Application.DoEvents();
                while (Oledbreader.Read())
                {
                    try
                    {
                        newrow = dt.NewRow();
                        units = 0;
                        prices = 0;
                        // The date key is yyyy-MM-dd. Its first 7 characters (yyyy-MM) serve as
                        // the month key.
                        newrow["adate"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        // When the date changes, the previous day's totals are written as a
                        // subtotal row and added to the month totals. The day totals then restart
                        // at zero.
                        if (day_da != "" && day_da != newrow["adate"].ToString())
                        {

                            diagram_into_statement(day_da, unit, total, "일계");
                            month_unit += unit;
                            month_stock += total;
                            unit = total = 0;

                            // A month check only happens inside a day change, since a new month
                            // always brings a new date. The month totals are then written and
                            // added to the grand totals.
                            if (month_da != "" && month_da != newrow["adate"].ToString().Substring(0, 7))
                            {
                                diagram_into_statement(month_da, month_unit, month_stock, "월계");
                                all_stock += month_unit;
                                total_stock += month_stock;
                                month_unit = month_stock = 0;
                            }
                        }
                        newrow["pnum"] = Oledbreader["pcode"];
                        newrow["pname"] = Oledbreader["pname"];
                        newrow["pstandard"] = Oledbreader["pstandard"];
                        newrow["pdstandard"] = Oledbreader["pdstandard"];
                        newrow["punit"] = Oledbreader["punit"];
                        newrow["onames"] = Oledbreader["onames"];
                        // atype 99 rows show the label "(이월처리)" in onames in place of the office
                        // name.
                        if(Oledbreader["atype"].ToString()=="99")
                            newrow["onames"] = "(이월처리)";
                        newrow["uname"] = Oledbreader["uname"];
                        newrow["sub_type"] = c_sub_type(Oledbreader["sub_type"].ToString());
                        newrow["keyindex"] = Oledbreader["keyindex"];

                        // sub_type "2" rows count as negative. For example, unit 5 and price 2500
                        // become -5 and -2500, in both the row and the running totals.
                        if (Oledbreader["sub_type"].ToString() == "2")
                        {
                            units = Convert.ToDouble(Oledbreader["unit"].ToString()) * -1;
                            prices = Convert.ToDouble(Oledbreader["price"].ToString()) * -1;
                        }
                        else
                        {
                            units = Convert.ToDouble(Oledbreader["unit"].ToString());
                            prices = Convert.ToDouble(Convert.ToDouble(Oledbreader["price"].ToString()));
                        }
                        // stock_price is shown with its stored sign, while only unit and price are
                        // flipped.
                        newrow["stock_price"] = com(Oledbreader["stock_price"].ToString(), true, "price");
                        newrow["unit"] = com(units.ToString(), true, "unit");
                        newrow["price"] = com(prices.ToString(), true, "price");
                        // The running totals add the signed numbers, not the formatted strings put
                        // into the row.
                        unit += units;
                        total += prices;
                        // The date keys are updated only after the row is built. A row whose
                        // conversion throws does not move them.
                        day_da = newrow["adate"].ToString();
                        month_da = newrow["adate"].ToString().Substring(0, 7);
                        dt.Rows.Add(newrow);
                    }
                    catch (Exception ex) { this.exception(ex.ToString()); }
                }
                Oledbreader.Close();
            }
            catch (Exception ex) { this.exception(ex.ToString()); }
            // Final flush: the last day and the last month never meet a break. Example: rows of
            // unit 3 and unit 2 on day A, then unit 1 on day B of the same month, give day A 5,
            // day B 1, month 6 and grand total 6.
            if (dt.Rows.Count != 0)
            {
                diagram_into_statement(day_da, unit, total, "일계");
                month_unit += unit;
                month_stock += total;

                diagram_into_statement(month_da, month_unit, month_stock, "월계");
                all_stock += month_unit;
                total_stock += month_stock;

                // An empty da makes the helper write the label without a date.
                diagram_into_statement("", all_stock, total_stock, "누계");
            }

            return dt;
        }


        /// <summary>
        /// Adds a subtotal row to the class-level dt. It carries only the label in pstandard and
        /// the formatted unit and price. A type other than the three known labels leaves RowError
        /// unset.
        /// </summary>
        private void diagram_into_statement(string da, double unit, double cost, string type)
        {
            try
            {
                DataRow newrow = dt.NewRow();
                if (type == "일계")
                {
                    newrow.RowError = "1";
                }
                else if (type == "월계")
                {
                    newrow.RowError = "11";
                }
                else if (type == "누계")
                {
                    newrow.RowError = "111";
                }

                // The label reads "(type)" for the grand total, or "(type:da)" with a date key,
                // for example the daily label followed by the yyyy-MM-dd key.
                if (da == "")
                    newrow["pstandard"] = "(" + type + ")";
                else
                    newrow["pstandard"] = "(" + type + ":" + da + ")";

                // unit and price use the same com formats as the detail rows, so subtotal columns
                // line up with them.
                newrow["unit"] = com(unit.ToString(), true, "unit");
                newrow["price"] = com(cost.ToString(), true, "price");

                dt.Rows.Add(newrow);
            }
            catch (Exception ex) { this.exception(ex.ToString()); }
        }

        /// <summary>
        /// Gives one row per product: the opening quantity before the range (p_unit), the signed
        /// quantity and stock value inside the range, and the closing quantity (all_unit). A single
        /// total row follows.
        /// </summary>
        public DataTable Db_sum_inproduct(string date_start, string date_end, string product1, string product2, string choice)
        {
            // The whole method is inside one try, so a failed query is logged and dt is returned
            // as it stood.
            try
            {
                xml_load();
                System.Windows.Forms.Application.DoEvents();
                string sql = "";
                string[] sql_u_p = new string[] { "", "" };
                DateTime type1_start, type1_end;
                DataRow newrow;

                string day_da, month_da;
                type1_start = Convert.ToDateTime(date_start);
                type1_end = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    type1_start = Convert.ToDateTime(date_end);
                    type1_end = Convert.ToDateTime(date_start);
                }
                sql_u_p[0] += " and (bsdate<cdate('" + make_start(type1_start, "day").ToString("u").Substring(0, 10) + "'))";
                sql_u_p[1] += " and (bsdate between cdate('" + make_start(type1_start, "day") + "') and cdate('" + make_end(type1_end, "day") + "'))";

                day_da = ""; month_da = "";
                // Here day_da holds the "WHERE " + choice clause and month_da holds the product
                // filter. Both are spliced into the two queries below.
                day_da = "WHERE " + choice;

                if (product1 != "")
                {
                    // Parameters are cleared and added only when a product filter is used. Both
                    // queries use the same two parameters.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@pro1", product1);
                    Oledbcomm.Parameters.Add("@pro2", product2);
                    month_da += " where pcode+','+pname+','+pstandard+','+pdstandard between @pro1 AND @pro2";
                }

                DataTable before = new DataTable("before");
                // The opening-quantity query starts from Products with a LEFT OUTER JOIN, so every
                // product that passes the filter gets a row. A product with no earlier movements
                // gets 0.
                sql = "SELECT IIf(IsNull(S.uni),0,Format(S.uni,0)) AS units ";
                sql += "FROM    Products AS P LEFT OUTER JOIN ";
                // sub_type 2 quantities are subtracted, matching the sign rule of the detail
                // report.
                sql += "  (SELECT p_num, SUM(IIf((sub_type=2),(unit*-1),unit)) AS uni ";
                sql += " FROM    BuySell_Products AS S ";
                sql = sql + day_da + sql_u_p[0];
                // The ORDER BY is the same as in the range query below, so row n of before belongs
                // to row n of the range result.
                sql = sql + " GROUP BY p_num) AS S ON(P.num = S.p_num) " + month_da + " ORDER BY pcode,pname,pstandard";
                Oledbcomm.CommandText = sql;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(before);

                // The range query returns the signed quantity and the stock value (stock_price
                // times the signed unit) for each product within the dates.
                sql = "SELECT P.num,pcode,pname,pstandard,pdstandard,";
                sql += "IIf(IsNull(S.uni),0,Format(S.uni,0)) AS units, ";
                sql += "IIf(IsNull(S.stock),0,Format(S.stock,0)) AS stocks ";
                sql += "FROM    Products AS P LEFT OUTER JOIN ";
                sql += "  (SELECT p_num, SUM(IIf((sub_type=2),(unit*-1),unit)) AS uni, ";
                sql += " SUM(stock_price*IIf((sub_type=2),(unit*-1),unit)) AS stock";
                sql += " FROM    BuySell_Products AS S ";
                sql = sql + day_da + sql_u_p[1];
                sql = sql + " GROUP BY p_num) AS S ON(P.num = S.p_num) " + month_da + " ORDER BY pcode,pname,pstandard";
                Oledbcomm.CommandText = sql;
                Oledbreader = Oledbcomm.ExecuteReader();
                System.Windows.Forms.Application.DoEvents();

                dt = new DataTable("out_product");
                dt.Columns.Add("pnum");
                dt.Columns.Add("pname");
                dt.Columns.Add("pstandard");
                dt.Columns.Add("pdstandard");
                dt.Columns.Add("p_unit");
                dt.Columns.Add("unit");
                dt.Columns.Add("stock");
                dt.Columns.Add("all_unit");
                // bcnt moves through before in step with the reader. The pairing holds only while
                // both results list the same products in the same order.
                int bcnt = 0;

                double month_unit, month_stock;
                double unit, stock, all_unit, total_stock;

                unit = stock = month_unit = month_stock = all_unit = total_stock = 0;
                while (Oledbreader.Read())
                {
                    try
                    {
                        newrow = dt.NewRow();
                        newrow["pnum"] = Oledbreader["pcode"];
                        newrow["pname"] = Oledbreader["pname"];
                        newrow["pstandard"] = Oledbreader["pstandard"];
                        newrow["pdstandard"] = Oledbreader["pdstandard"];
                        newrow["p_unit"] = before.Rows[bcnt]["units"];

                        unit = Convert.ToDouble(Oledbreader["units"].ToString());
                        stock = Convert.ToDouble(Oledbreader["stocks"].ToString());
                        // Example: an opening quantity of 10 and a range quantity of -3 give
                        // all_unit 7.
                        all_unit = Convert.ToDouble(newrow["p_unit"].ToString()) + unit;
                        newrow["unit"] = com(unit.ToString(), true, "unit");
                        newrow["stock"] = com(stock.ToString(), true, "price");
                        newrow["all_unit"] = com(all_unit.ToString(), true, "unit");
                        dt.Rows.Add(newrow);

                        // month_unit and month_stock add up the range quantity and value over all
                        // products, and total_stock adds up closing quantities, for the single
                        // total row.
                        month_unit += unit;
                        month_stock += stock;
                        total_stock += all_unit;
                        bcnt++;
                    }
                    catch (Exception ex) { this.exception(ex.ToString()); }
                }
                Oledbreader.Close();

                // The total row is tagged with RowError "1" and labelled "(누계)" in pstandard.
                if (dt.Rows.Count != 0)
                {
                    newrow = dt.NewRow();
                    newrow.RowError = "1";
                    newrow["pstandard"] = "(누계)";
                    newrow["unit"] = com(month_unit.ToString(), true, "unit");
                    newrow["stock"] = com(month_stock.ToString(), true, "price");
                    newrow["all_unit"] = com(total_stock.ToString(), true, "unit");
                    dt.Rows.Add(newrow);
                }
            }
            catch (Exception ex) { exception(ex.ToString()); }
            return dt;
        }

        /// <summary>
        /// Lists sales lines in the range with quantity, cost (stock_price × quantity), sale amount
        /// and gross profit. Daily, monthly and grand subtotals are added as in Db_inout_detail.
        /// </summary>
        public DataTable Db_product_output_price(string date_start, string date_end, string office1, string office2, string product1, string product2, string user1, string user2, string choice)
        {
            // Only the per-row work is inside a try. A failure in the query or in xml_load passes
            // to the caller.
            xml_load();
            System.Windows.Forms.Application.DoEvents();
            string sql = "";
            string[] sql_u_p = new string[] { "", "" };
            DateTime type1_start, type1_end;
            DataRow newrow;

            string day_da, month_da;
            type1_start = Convert.ToDateTime(date_start);
            type1_end = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                type1_start = Convert.ToDateTime(date_end);
                type1_end = Convert.ToDateTime(date_start);
            }
            sql_u_p[0] += " and (bsdate<cdate('" + make_start(type1_start, "day").ToString("u").Substring(0, 10) + "'))";
            sql_u_p[1] += " and (bsdate between cdate('" + make_start(type1_start, "day") + "') and cdate('" + make_end(type1_end, "day") + "'))";

            sql = "SELECT bsdate, pcode, pname, pstandard, pdstandard, punit, unit, stock_price, ";
            // When tax_add is set the sale amount includes tax_price, otherwise it is supply_price
            // alone.
            if (tax_add)
                sql += "(supply_price+tax_price) AS price, onames, uname, sub_type, keyindex ";
            else
                sql += "supply_price AS price, onames, uname, sub_type, keyindex ";
            sql += "FROM ((BuySell_products AS B ";
            sql += "LEFT JOIN Products AS P ON B.p_num = P.num) ";
            sql += "LEFT JOIN Users AS U ON B.u_num = U.num) ";
            sql += "LEFT JOIN Office AS O ON B.o_num = O.num ";
            sql += "WHERE ";
            // choice opens the WHERE clause as it is. Unlike Db_inout_detail, no atype 99 filter
            // is added.
            sql += choice;

            // Filters and parameters are added in matching order, because OleDb binds parameters
            // by position.
            Oledbcomm.Parameters.Clear();

            if (product1 != "")
            {
                Oledbcomm.Parameters.Add("@pro1", product1);
                Oledbcomm.Parameters.Add("@pro2", product2);
                sql += " and pcode+','+pname+','+pstandard+','+pdstandard between @pro1 and @pro2";
            }

            if (user1 != "")
            {
                Oledbcomm.Parameters.Add("@user1", user1);
                Oledbcomm.Parameters.Add("@user2", user2);
                sql += " and ucode+','+uname between @user1 and @user2";
            }
            if (office1 != "")
            {
                Oledbcomm.Parameters.Add("@office1", office1);
                Oledbcomm.Parameters.Add("@office2", office2);
                sql += " and ocode+','+onames between @office1 and @office2";
            }


            sql += sql_u_p[1];

            // Sorting by date keeps each day and month together, which the break logic needs.
            sql += " ORDER BY B.bsdate,B.keyindex,B.list_num";

            Oledbcomm.CommandText = sql;
            Oledbreader = Oledbcomm.ExecuteReader();
            System.Windows.Forms.Application.DoEvents();

            dt = new DataTable("out_product");
            dt.Columns.Add("adate");
            dt.Columns.Add("pnum");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("punit");
            dt.Columns.Add("unit");
            dt.Columns.Add("stock_price");
            dt.Columns.Add("price");
            dt.Columns.Add("sale_price");
            dt.Columns.Add("earning");
            dt.Columns.Add("onames");
            dt.Columns.Add("uname");
            dt.Columns.Add("sub_type");
            dt.Columns.Add("keyindex");


            // There are three levels of accumulators: unit/stock/total/gain for the current day,
            // all_* for the current month, and sum_* for the whole report.
            day_da = ""; month_da = "";
            double sum_unit, sum_stock, sum_total, sum_gain;
            double all_unit, all_stock, all_total, all_gain;
            double unit, stock, total, gain;

            unit = stock = total = gain = 0;
            all_unit = all_stock = all_total = all_gain = 0;
            sum_unit = sum_stock = sum_total = sum_gain = 0;

            while (Oledbreader.Read())
            {
                try
                {
                    newrow = dt.NewRow();
                    double stock_price;
                    double qty = 0, supply_price = 0, stock_total = 0, gross_profit = 0;
                    stock_price = 0;
                    newrow["adate"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                    // When the date changes, the previous day's subtotal is written and added into
                    // the month totals. The day totals then reset.
                    if (day_da != "" && day_da != newrow["adate"].ToString())
                    {
                        diagram_out_products_statement(day_da, unit, stock, total, gain, "일계");
                        all_unit += unit;
                        all_stock += stock;
                        all_total += total;
                        all_gain += gain;

                        unit = stock = total = gain = 0;

                        // When the month also changes, the month subtotal is written, added into
                        // the sum_* totals, and reset.
                        if (month_da != "" && month_da != newrow["adate"].ToString().Substring(0, 7))
                        {
                            diagram_out_products_statement(month_da, all_unit, all_stock, all_total, all_gain, "월계");
                            sum_unit += all_unit;
                            sum_stock += all_stock;
                            sum_total += all_total;
                            sum_gain += all_gain;
                            all_unit = all_stock = all_total = all_gain = 0;
                        }

                    }
                    newrow["pnum"] = Oledbreader["pcode"];
                    newrow["pname"] = Oledbreader["pname"];
                    newrow["pstandard"] = Oledbreader["pstandard"];
                    newrow["pdstandard"] = Oledbreader["pdstandard"];
                    newrow["punit"] = Oledbreader["punit"];
                    newrow["onames"] = Oledbreader["onames"];
                    newrow["uname"] = Oledbreader["uname"];
                    newrow["sub_type"] = c_sub_type(Oledbreader["sub_type"].ToString());
                    newrow["keyindex"] = Oledbreader["keyindex"];

                    // sub_type "8" rows count as negative. An empty unit or price stays 0 instead
                    // of failing.
                    if (Oledbreader["sub_type"].ToString() == "8")
                    {
                        if (Oledbreader["unit"].ToString() != "")
                            qty = Convert.ToDouble(Oledbreader["unit"].ToString()) * -1;
                        if (Oledbreader["price"].ToString() != "")
                            supply_price = Convert.ToDouble(Oledbreader["price"].ToString()) * -1;
                    }
                    else
                    {
                        if (Oledbreader["unit"].ToString() != "")
                            qty = Convert.ToDouble(Oledbreader["unit"].ToString());
                        if (Oledbreader["price"].ToString() != "")
                            supply_price = Convert.ToDouble(Oledbreader["price"].ToString());
                    }
                    // stock_price is not negated, so cost takes the sign of qty. Example: qty 4 at
                    // 1500 with a sale of 8000 gives cost 6000 and profit 2000. As a sub_type 8
                    // row this becomes -6000 and -2000.
                    stock_price = Convert.ToDouble(Oledbreader["stock_price"].ToString());
                    stock_total = Convert.ToDouble(stock_price * qty);
                    gross_profit = supply_price - stock_total;
                    newrow["unit"] = com(qty.ToString(), true, "unit");
                    newrow["stock_price"] = com(stock_price.ToString(), true, "price");
                    newrow["price"] = com(stock_total.ToString(), true, "price");
                    // sale_price is formatted with com_clong while the other money columns use com
                    // "price". The subtotal helper follows the same split.
                    newrow["sale_price"] = com_clong(supply_price.ToString(), true);
                    newrow["earning"] = com(gross_profit.ToString(), true, "price");
                    unit += qty;
                    stock += stock_total;
                    total += supply_price;
                    gain += gross_profit;
                    // The date keys are set only after the row's values are computed and added to
                    // the totals.
                    day_da = newrow["adate"].ToString();
                    month_da = newrow["adate"].ToString().Substring(0, 7);
                    dt.Rows.Add(newrow);
                }
                catch (Exception ex) { this.exception(ex.ToString()); }
            }
            Oledbreader.Close();

            // The last day and month have no later break, so their subtotals and the grand total
            // are written here, in that order.
            if (dt.Rows.Count != 0)
            {
                diagram_out_products_statement(day_da, unit, stock, total, gain, "일계");
                all_unit += unit;
                all_stock += stock;
                all_total += total;
                all_gain += gain;

                diagram_out_products_statement(month_da, all_unit, all_stock, all_total, all_gain, "월계");
                sum_unit += all_unit;
                sum_stock += all_stock;
                sum_total += all_total;
                sum_gain += all_gain;
 
                diagram_out_products_statement("", sum_unit, sum_stock, sum_total, sum_gain, "누계");
            }

            return dt;
        }


        /// <summary>
        /// Adds a subtotal row to the class-level dt for the sales report, formatted the same way
        /// as detail rows. RowError "1", "11" or "111" marks the level, and other type values leave
        /// it unset.
        /// </summary>
        private void diagram_out_products_statement(string da, double unit, double cost, double total, double gain, string type)
        {
            try
            {
                DataRow newrow = dt.NewRow();
                if (type == "일계")
                {
                    newrow.RowError = "1";
                }
                else if (type == "월계")
                {
                    newrow.RowError = "11";
                }
                else if (type == "누계")
                {
                    newrow.RowError = "111";
                }

                // The grand total has no date key, so its label is just "(type)".
                if (da == "")
                    newrow["pstandard"] = "(" + type + ")";
                else
                    newrow["pstandard"] = "(" + type + ":" + da + ")";

                newrow["unit"] = com(unit.ToString(), true, "unit");
                newrow["price"] = com(cost.ToString(), true, "price");
                newrow["sale_price"] = com_clong(total.ToString(), true);
                newrow["earning"] = com(gain.ToString(), true, "price");

                dt.Rows.Add(newrow);
            }
            catch (Exception ex) { this.exception(ex.ToString()); }
        }
    }
}
