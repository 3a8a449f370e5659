/*
 * Builds report tables for a trading ledger over a date range, reading the database through the
 * shared OleDb command and reader fields. Db_buy_office_statement_B produces one office's running
 * statement: an opening balance, a row per purchase or sale and per payment or collection, that
 * entry's product lines and adjustment lines, and day, month and cumulative totals.
 * Db_buysale_statement lists entries of types 1 to 4 across offices, with daily, monthly and
 * cumulative subtotals that diagram_buy_sale_statement appends. Both methods replace this.dt and
 * return it. Their subtotal helpers append to whatever this.dt holds when called, so they must run
 * only after the method has built its table.
 */
namespace selvalin
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class DBCONN2
    {
        /// <summary>
        /// Builds one office's statement. A type of 1 selects the purchase side (Appear types 1 and
        /// 4, carry-over type 91); any other value, including 0, selects the sale side (2 and 3,
        /// carry-over 92). office must be the "ocode,onames" text of an Office row. It is resolved
        /// to that row's num, and the num is then concatenated into every later query. date_start
        /// and date_end must be parseable by Convert.ToDateTime; otherwise the exception escapes
        /// this method.
        /// </summary>
        public DataTable Db_buy_office_statement_B(string date_start, string date_end, string office, int type)
        {
            this.xml_load();
            // Lets pending Windows Forms messages run before the blocking database work starts.
            Application.DoEvents();
            string cmdtext = "";
            string kind_name = "";
            // option[0] filters Appear rows in the main listing. option[1] picks the carry-over
            // entry type in BuySell. option[2] picks the BuySell types summed into the opening
            // balance, and option[3] the Supply types subtracted from it.
            string[] option = new string[] { "", "", "", "" };
            string[] bsdate = new string[] { "", "" };
            string[] sql_parts;
            // Running balance, shown in the nright_price column. It starts as the opening balance,
            // goes up by each entry's unpaid part, and goes down by each payment and its discount.
            long carry = 0L;
            DateTime dt_start = Convert.ToDateTime(date_start);
            DateTime dt_end = Convert.ToDateTime(date_end);
            // A reversed range is swapped, so the report always runs from the earlier day to the
            // later one.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                dt_start = Convert.ToDateTime(date_end);
                dt_end = Convert.ToDateTime(date_start);
            }
            if (type == 1)
            {
                option[0] = "(A.atype=1 or A.atype=4) ";
                option[1] = "atype=91 ";
                option[2] = "(atype=1 or atype=91) ";
                option[3] = "atype=4 ";
                kind_name = "외상대금 지급액";
            }
            else
            {
                option[0] = "(A.atype=2 or A.atype=3) ";
                option[1] = "atype=92 ";
                option[2] = "(atype=2 or atype=92) ";
                option[3] = "atype=3 ";
                kind_name = "외상대금 수금액";
            }
            try
            {
                // Looks up the office number with a parameter, limited to otype 1 or 3 for
                // purchases or 2, 3 or 4 for sales. When no office matches, ExecuteScalar returns
                // null and ToString throws. The catch then returns this.dt unchanged, which may be
                // a table left by an earlier call.
                this.Oledbcomm.Parameters.Clear();
                this.Oledbcomm.Parameters.Add("@o1", office);
                this.Oledbcomm.CommandText = string.Format("select num from Office where ocode+','+onames=@o1 AND otype in {0}", (type == 1) ? "(1,3)" : "(2,3,4)");
                office = this.Oledbcomm.ExecuteScalar().ToString();
            }
            catch
            {
                return this.dt;
            }
            // bsdate[0] bounds the opening balance to everything strictly before the start day.
            // bsdate[1] bounds the listed rows to the whole range, from the start of the first
            // day to the end of the last.
            bsdate[0] = "and (adate<cdate('" + make_start(dt_start, "day").ToString("u").Substring(0, 10) + "'))";
            bsdate[1] = "and (A.adate between cdate('" + make_start(dt_start, "day") + "') and cdate('" + make_end(dt_end, "day") + "'))";
            try
            {
                // The table mixes several row kinds. Balance and carry-over rows fill contents and
                // nright_price. Entry rows fill the amount columns, keyindex and addinfo. Product
                // lines fill pname through total_price, and adjustment lines fill only contents
                // and total_price.
                this.dt = new DataTable("diagram");
                this.dt.Columns.Add("bsdate");
                this.dt.Columns.Add("contents");
                this.dt.Columns.Add("pname");
                this.dt.Columns.Add("pstandard");
                this.dt.Columns.Add("pdstandard");
                this.dt.Columns.Add("punit");
                this.dt.Columns.Add("atype");
                this.dt.Columns.Add("unit");
                this.dt.Columns.Add("unit_price");
                this.dt.Columns.Add("supply_price");
                this.dt.Columns.Add("tax_price");
                this.dt.Columns.Add("total_price");
                this.dt.Columns.Add("right_price");
                this.dt.Columns.Add("sale_price");
                this.dt.Columns.Add("nright_price");
                this.dt.Columns.Add("keyindex");
                this.dt.Columns.Add("addinfo");
                string preadate = "";
                string nextadate = "";
                string tmp_key = "";
                // tmp_total is the carry-over entry's amount. preadate is its day, kept until the
                // row is placed. nextadate is the day of the last entry header written, and
                // tmp_key is that header's keyindex.
                long tmp_total = 0L;
                long cur_total = 0L;
                long cur_supply = 0L;
                long cur_tax = 0L;
                long cur_sale = 0L;
                // Three levels of accumulators. giveposttotamt and totalprofitamt sum the
                // total_price and right_price columns for the current day, the "2" versions for
                // the current month, and the "3" versions for the whole report. day_*, month_* and
                // cum_* do the same for supply, tax and discount.
                long giveposttotamt = 0L;
                long totalprofitamt = 0L;
                long giveposttotamt2 = 0L;
                long totalprofitamt2 = 0L;
                long giveposttotamt3 = 0L;
                long totalprofitamt3 = 0L;
                long cum_supply = 0L;
                long cum_tax = 0L;
                long cum_sale = 0L;
                long tmp_right = 0L;
                long day_supply = 0L;
                long day_tax = 0L;
                long day_sale = 0L;
                long month_supply = 0L;
                long month_tax = 0L;
                long month_sale = 0L;
                try
                {
                    try
                    {
                        sql_parts = new string[6];
                        // Opening balance, part one: the sum of nright_price for the chosen
                        // BuySell types before the start day. IIf/IsNull gives 0 when no rows
                        // match. If the query throws, the error is logged and carry stays 0.
                        sql_parts[0] = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where ";
                        sql_parts[1] = option[2];
                        sql_parts[2] = " and o_num=";
                        sql_parts[3] = office;
                        sql_parts[4] = " ";
                        sql_parts[5] = bsdate[0];
                        cmdtext = string.Concat(sql_parts);
                        this.Oledbcomm.CommandText = cmdtext;
                        carry = ConvertInt64(this.Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch (Exception exception)
                    {
                        this.exception(exception.ToString());
                    }
                    try
                    {
                        sql_parts = new string[6];
                        // Opening balance, part two: subtracts payments plus their discounts made
                        // before the start day. For example, 500000 from BuySell less 200000 from
                        // Supply opens the statement at 300000.
                        sql_parts[0] = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where ";
                        sql_parts[1] = option[3];
                        sql_parts[2] = " and o_num=";
                        sql_parts[3] = office;
                        sql_parts[4] = " ";
                        sql_parts[5] = bsdate[0];
                        cmdtext = string.Concat(sql_parts);
                        this.Oledbcomm.CommandText = cmdtext;
                        carry -= ConvertInt64(this.Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch (Exception exception2)
                    {
                        this.exception(exception2.ToString());
                    }
                    // The first table row always holds the opening balance, labelled as the prior
                    // unpaid or uncollected amount for the chosen side. Only nright_price is
                    // filled.
                    DataRow row = this.dt.NewRow();
                    if (type == 1)
                    {
                        row["contents"] = "(전일미지급액)";
                    }
                    else
                    {
                        row["contents"] = "(전일미수금액)";
                    }
                    row["nright_price"] = com_clong(carry.ToString(), true);
                    this.dt.Rows.Add(row);
                    sql_parts = new string[5];
                    // Fetches the carry-over entry in the range. Only the first returned row is
                    // read. If there is none, preadate stays empty and no carry-over row is
                    // written.
                    sql_parts[0] = "select total_price,adate from BuySell AS A WHERE o_num=";
                    sql_parts[1] = office;
                    sql_parts[2] = " and ";
                    sql_parts[3] = option[1];
                    sql_parts[4] = bsdate[1];
                    cmdtext = string.Concat(sql_parts);
                    this.Oledbcomm.CommandText = cmdtext;
                    this.Oledbreader = this.Oledbcomm.ExecuteReader();
                    if (this.Oledbreader.Read())
                    {
                        tmp_total = ConvertInt64(this.Oledbreader["total_price"].ToString());
                        preadate = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                    }
                    this.Oledbreader.Close();
                    // The main listing joins each Appear entry to its BuySell or Supply record and
                    // to every BuySell_products line. An entry with three product lines therefore
                    // comes back as three reader rows sharing one keyindex. Sorting by date,
                    // keyindex and list_num keeps those rows together, which the keyindex grouping
                    // below depends on.
                    cmdtext = "SELECT A.keyindex,A.adate,A.atype,B.total_price,B.right_price,B.sale_price,B.supply_price,B.amount_price,B.addinfo,etc_price,card_price,";
                    cmdtext = cmdtext + "S.total_price,S.sale_price,S.addinfo,";
                    cmdtext = cmdtext + "BP.supply_price,BP.tax_price,";
                    cmdtext = cmdtext + "P.pname,P.pstandard,P.pdstandard,P.punit,CSTR(BP.unit) as Units,CSTR(BP.unit_price) AS unit_prices,BP.sub_type ";
                    cmdtext = cmdtext + "FROM (((Appear AS A ";
                    cmdtext = cmdtext + "LEFT OUTER JOIN BuySell AS B ON B.keyindex=A.keyindex)";
                    cmdtext = cmdtext + "LEFT OUTER JOIN Supply AS S ON S.keyindex=A.keyindex)";
                    cmdtext = cmdtext + "LEFT OUTER JOIN BuySell_products AS BP ON BP.keyindex=A.keyindex )";
                    cmdtext = cmdtext + "LEFT OUTER JOIN Products AS P ON BP.p_num=P.num ";
                    // Keeps entries of the selected types inside the range whose BuySell or Supply
                    // record belongs to the resolved office number.
                    string list_sql = (cmdtext + "WHERE ") + option[0] + bsdate[1] + "and (B.o_num=" + office + " or B.o_num=" + office + " or S.o_num=" + office + " or s.o_num=" + office + ") ";
                    list_sql = list_sql + "order by A.adate,A.keyindex,BP.list_num";
                    this.Oledbcomm.CommandText = list_sql;
                    this.Oledbreader = this.Oledbcomm.ExecuteReader();
                    // Discount, other-cost and card-fee amounts of the most recent purchase or
                    // sale header. They are written as lines once the next entry starts, or after
                    // the loop ends. tmp_tax_amt collects the product-line tax of the current
                    // entry.
                    long tmp_sale_amt = 0L;
                    long tmp_tax_amt = 0L;
                    long tmp_etc_amt = 0L;
                    long tmp_card_amt = 0L;
                    while (this.Oledbreader.Read())
                    {
                        // If one reader row fails, the error is logged and only that row is
                        // skipped; the rest of the listing is still built.
                        try
                        {
                            // Runs once per entry: on the first reader row and whenever keyindex
                            // changes. Further product rows of the same entry skip straight to the
                            // product-line part below.
                            if ((tmp_key == "") || (tmp_key != this.Oledbreader["keyindex"].ToString()))
                            {
                                // Writes the previous entry's adjustment lines under its product
                                // lines. The discount is shown negated; other costs and card fees
                                // are shown as stored. These lines change neither carry nor any
                                // subtotal.
                                if (tmp_sale_amt != 0L)
                                {
                                    row = this.dt.NewRow();
                                    row["contents"] = ">> 할인액";
                                    row["total_price"] = com_clong((-1L * tmp_sale_amt).ToString(), true);
                                    this.dt.Rows.Add(row);
                                }
                                if (tmp_etc_amt != 0L)
                                {
                                    row = this.dt.NewRow();
                                    row["contents"] = ">> 제비용";
                                    row["total_price"] = com_clong(tmp_etc_amt.ToString(), true);
                                    this.dt.Rows.Add(row);
                                }
                                if (tmp_card_amt != 0L)
                                {
                                    row = this.dt.NewRow();
                                    row["contents"] = ">> 카드수수료";
                                    row["total_price"] = com_clong(tmp_card_amt.ToString(), true);
                                    this.dt.Rows.Add(row);
                                }
                                tmp_card_amt = tmp_sale_amt = tmp_etc_amt = tmp_tax_amt = 0L;
                                // The carry-over row from the 91/92 query is inserted at the first
                                // transaction dated after the carry-over day. This keeps it in
                                // date order among the listed rows. preadate is cleared afterwards so
                                // the row is added only once, and its amount counts toward that
                                // day's total_price subtotal.
                                if ((preadate.Length == 10) && (this.Oledbreader.GetDateTime(1) > Convert.ToDateTime(preadate)))
                                {
                                    // Before placing the carry-over row, the open day is closed if
                                    // the carry-over falls on a different day. The open month is
                                    // also closed if its yyyy-MM (the first seven characters of
                                    // the "u" format) differs.
                                    if (preadate != nextadate)
                                    {
                                        if ((nextadate != "") && (preadate != nextadate))
                                        {
                                            this.diagram_office_statement_b(nextadate, giveposttotamt, totalprofitamt, day_supply, day_tax, day_sale, "일계");
                                            giveposttotamt2 += giveposttotamt;
                                            totalprofitamt2 += totalprofitamt;
                                            month_supply += day_supply;
                                            month_tax += day_tax;
                                            month_sale += day_sale;
                                            day_sale = day_tax = day_supply = totalprofitamt = giveposttotamt = 0L;
                                        }
                                        if ((nextadate != "") && (preadate.Substring(0, 7) != nextadate.Substring(0, 7)))
                                        {
                                            this.diagram_office_statement_b(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, month_supply, month_tax, month_sale, "월계");
                                            giveposttotamt3 += giveposttotamt2;
                                            totalprofitamt3 += totalprofitamt2;
                                            cum_supply += month_supply;
                                            cum_tax += month_tax;
                                            cum_sale += month_sale;
                                            month_sale = month_tax = month_supply = totalprofitamt2 = giveposttotamt2 = 0L;
                                        }
                                    }
                                    row = this.dt.NewRow();
                                    row["bsdate"] = preadate;
                                    if (type == 1)
                                    {
                                        row["contents"] = "(미지급금액 이월)";
                                    }
                                    else
                                    {
                                        row["contents"] = "(미수금액 이월)";
                                    }
                                    // The carry-over amount raises the balance and counts in that
                                    // day's total_price sum, but not in its right_price sum, which
                                    // is why right_price is shown as 0.
                                    carry += tmp_total;
                                    giveposttotamt += tmp_total;
                                    row["right_price"] = 0;
                                    row["nright_price"] = com_clong(carry.ToString(), true);
                                    row["total_price"] = com_clong(tmp_total.ToString(), true);
                                    // From here the carry-over day becomes the open day. The
                                    // day-break check below then closes it when the current entry
                                    // falls on a later day.
                                    nextadate = preadate;
                                    preadate = "";
                                    this.dt.Rows.Add(row);
                                }
                                // Day break: when this entry's yyyy-MM-dd differs from the open
                                // day, the day subtotal is written and the day sums roll into the
                                // month before being zeroed. This must come before the month
                                // check, so the closed day reaches the month total.
                                if ((nextadate != "") && (this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10) != nextadate))
                                {
                                    this.diagram_office_statement_b(nextadate, giveposttotamt, totalprofitamt, day_supply, day_tax, day_sale, "일계");
                                    giveposttotamt2 += giveposttotamt;
                                    totalprofitamt2 += totalprofitamt;
                                    month_supply += day_supply;
                                    month_tax += day_tax;
                                    month_sale += day_sale;
                                    day_sale = day_tax = day_supply = totalprofitamt = giveposttotamt = 0L;
                                }
                                // Month break: compares yyyy-MM only. When it changes, the month
                                // subtotal is written and the month sums roll into the cumulative
                                // ones.
                                if ((nextadate != "") && (this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10).Substring(0, 7) != nextadate.Substring(0, 7)))
                                {
                                    this.diagram_office_statement_b(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, month_supply, month_tax, month_sale, "월계");
                                    giveposttotamt3 += giveposttotamt2;
                                    totalprofitamt3 += totalprofitamt2;
                                    cum_supply += month_supply;
                                    cum_tax += month_tax;
                                    cum_sale += month_sale;
                                    month_sale = month_tax = month_supply = totalprofitamt2 = giveposttotamt2 = 0L;
                                }
                                // Types 3 and 4 are Supply entries, so both the payment and its
                                // discount lower the balance. For example, a balance of 300000
                                // with S.total_price 100000 and S.sale_price 5000 becomes 195000.
                                if ((this.Oledbreader["atype"].ToString() == "3") || (this.Oledbreader["atype"].ToString() == "4"))
                                {
                                    cur_sale = this.ConvertInt64(this.Oledbreader["S.sale_price"].ToString());
                                    tmp_right = this.ConvertInt64(this.Oledbreader["S.total_price"].ToString());
                                    carry = (carry - tmp_right) - cur_sale;
                                    row = this.dt.NewRow();
                                    row["bsdate"] = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                                    row["contents"] = kind_name;
                                    row["sale_price"] = com_clong(cur_sale.ToString(), true);
                                    row["right_price"] = com_clong(tmp_right.ToString(), true);
                                    row["nright_price"] = com_clong(carry.ToString(), true);
                                    row["keyindex"] = this.Oledbreader["keyindex"].ToString();
                                    row["addinfo"] = this.Oledbreader["S.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                                    this.dt.Rows.Add(row);
                                }
                                else
                                {
                                    // Purchase or sale header: the balance grows by the unpaid
                                    // part, total_price minus right_price. For example, 195000
                                    // plus 110000 minus 10000 gives 295000. amount_price is shown
                                    // in the tax column.
                                    cur_total = this.ConvertInt64(this.Oledbreader["B.total_price"].ToString());
                                    tmp_right = this.ConvertInt64(this.Oledbreader["right_price"].ToString());
                                    cur_supply = this.ConvertInt64(this.Oledbreader["B.supply_price"].ToString());
                                    cur_tax = this.ConvertInt64(this.Oledbreader["amount_price"].ToString());
                                    carry = (carry - tmp_right) + cur_total;
                                    row = this.dt.NewRow();
                                    row["bsdate"] = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                                    if (type == 1)
                                    {
                                        row["contents"] = "상품구매";
                                    }
                                    else
                                    {
                                        row["contents"] = "상품판매";
                                    }
                                    row["total_price"] = com_clong(cur_total.ToString(), true);
                                    row["right_price"] = com_clong(tmp_right.ToString(), true);
                                    row["supply_price"] = com_clong(cur_supply.ToString(), true);
                                    row["tax_price"] = com_clong(cur_tax.ToString(), true);
                                    row["nright_price"] = com_clong(carry.ToString(), true);
                                    row["keyindex"] = this.Oledbreader["keyindex"].ToString();
                                    row["addinfo"] = this.Oledbreader["B.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                                    this.dt.Rows.Add(row);
                                    // Saved here and written only when the next entry begins, so
                                    // they appear after this entry's product lines.
                                    tmp_etc_amt = this.ConvertInt64(this.Oledbreader["etc_price"].ToString());
                                    tmp_sale_amt = this.ConvertInt64(this.Oledbreader["B.sale_price"].ToString());
                                    tmp_card_amt = this.ConvertInt64(this.Oledbreader["card_price"].ToString());
                                }
                                // For a Supply entry, tmp_right holds the payment. The day's
                                // right_price sum therefore counts both payments and amounts
                                // settled on purchases or sales.
                                giveposttotamt += cur_total;
                                totalprofitamt += tmp_right;
                                day_supply += cur_supply;
                                day_tax += cur_tax;
                                day_sale += cur_sale;
                                // The per-transaction amounts are zeroed after being added to the
                                // daily sums. This matters because a payment row never sets cur_total,
                                // cur_supply or cur_tax, and a purchase row never sets cur_sale, so any value
                                // left over would be counted twice.
                                cur_sale = cur_tax = cur_supply = tmp_right = cur_total = 0L;
                                // Records the header just written, so later reader rows with the
                                // same keyindex are treated as its product lines.
                                tmp_key = this.Oledbreader["keyindex"].ToString();
                                nextadate = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                            }
                            // Product lines are written for every reader row of a type 1 or 2
                            // entry, including the row that produced the header. Each item
                            // therefore appears directly under its entry.
                            if ((this.Oledbreader["atype"].ToString() == "1") || (this.Oledbreader["atype"].ToString() == "2"))
                            {
                                row = this.dt.NewRow();
                                row["pname"] = this.Oledbreader["pname"];
                                row["pstandard"] = this.Oledbreader["pstandard"];
                                row["pdstandard"] = this.Oledbreader["pdstandard"];
                                row["punit"] = this.Oledbreader["punit"];
                                // Labels the line from sub_type. Several code pairs share a label.
                                // A sub_type outside the listed codes leaves the atype column
                                // empty.
                                if (this.Oledbreader["sub_type"].ToString() == "1")
                                {
                                    row["atype"] = "매출";
                                }
                                else if (this.Oledbreader["sub_type"].ToString() == "2")
                                {
                                    row["atype"] = "반품출";
                                }
                                else if ((this.Oledbreader["sub_type"].ToString() == "3") || (this.Oledbreader["sub_type"].ToString() == "9"))
                                {
                                    row["atype"] = "기증";
                                }
                                else if ((this.Oledbreader["sub_type"].ToString() == "4") || (this.Oledbreader["sub_type"].ToString() == "10"))
                                {
                                    row["atype"] = "대여";
                                }
                                else if ((this.Oledbreader["sub_type"].ToString() == "5") || (this.Oledbreader["sub_type"].ToString() == "11"))
                                {
                                    row["atype"] = "샘플";
                                }
                                else if ((this.Oledbreader["sub_type"].ToString() == "6") || (this.Oledbreader["sub_type"].ToString() == "12"))
                                {
                                    row["atype"] = "지원";
                                }
                                else if (this.Oledbreader["sub_type"].ToString() == "7")
                                {
                                    row["atype"] = "매입";
                                }
                                else if (this.Oledbreader["sub_type"].ToString() == "8")
                                {
                                    row["atype"] = "반품입";
                                }
                                row["unit_price"] = com(this.Oledbreader["unit_prices"].ToString(), true, "unit");
                                // Returns are shown negated in every amount. For example, supply
                                // 10000 and tax 1000 become -10000, -1000 and a total of -11000.
                                // Other lines show supply plus tax as the total.
                                if ((row["atype"].ToString() == "반품입") || (row["atype"].ToString() == "반품출"))
                                {
                                    row["unit"] = Convert.ToDouble(this.Oledbreader["Units"]) * -1.0;
                                    row["supply_price"] = com_clong(((Convert.ToDouble(this.Oledbreader["BP.supply_price"].ToString()) * -1.0)).ToString(), true);
                                    row["tax_price"] = com_clong(((Convert.ToDouble(this.Oledbreader["tax_price"].ToString()) * -1.0)).ToString(), true);
                                    row["total_price"] = com_clong(((ConvertInt64(this.Oledbreader["BP.supply_price"]) * -1L) + (ConvertInt64(this.Oledbreader["tax_price"]) * -1L)).ToString(), true);
                                    tmp_tax_amt -= ConvertInt64(this.Oledbreader["tax_price"]);
                                }
                                else
                                {
                                    row["unit"] = this.Oledbreader["Units"];
                                    row["supply_price"] = com_clong(this.Oledbreader["BP.supply_price"].ToString(), true);
                                    row["tax_price"] = com_clong(this.Oledbreader["tax_price"].ToString(), true);
                                    row["total_price"] = com_clong((ConvertInt64(this.Oledbreader["BP.supply_price"]) + ConvertInt64(this.Oledbreader["tax_price"])).ToString(), true);
                                    tmp_tax_amt += ConvertInt64(this.Oledbreader["tax_price"]);
                                }
                                this.dt.Rows.Add(row);
                            }
                        }
                        catch (Exception exception3)
                        {
                            this.exception(exception3.ToString());
                        }
                    }
                    // The last entry's adjustment lines are still pending after the loop and are
                    // written here.
                    this.Oledbreader.Close();
                    if (tmp_sale_amt != 0L)
                    {
                        row = this.dt.NewRow();
                        row["contents"] = ">> 할인액";
                        row["total_price"] = com_clong((-1L * tmp_sale_amt).ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                    if (tmp_etc_amt != 0L)
                    {
                        row = this.dt.NewRow();
                        row["contents"] = ">> 제비용";
                        row["total_price"] = com_clong(tmp_etc_amt.ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                    if (tmp_card_amt != 0L)
                    {
                        row = this.dt.NewRow();
                        row["contents"] = ">> 카드수수료";
                        row["total_price"] = com_clong(tmp_card_amt.ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                    // preadate is still set: no transaction came after the carry-over entry. The
                    // carry-over row is added here so it is not lost, after closing any day and
                    // month totals still open for nextadate.
                    if (preadate != "")
                    {
                        if ((nextadate != "") && (preadate != nextadate))
                        {
                            this.diagram_office_statement_b(nextadate, giveposttotamt, totalprofitamt, day_supply, day_tax, day_sale, "일계");
                            giveposttotamt2 += giveposttotamt;
                            totalprofitamt2 += totalprofitamt;
                            month_supply += day_supply;
                            month_tax += day_tax;
                            month_sale += day_sale;
                            day_sale = day_tax = day_supply = totalprofitamt = giveposttotamt = 0L;
                        }
                        if ((nextadate != "") && (preadate.Substring(0, 7) != nextadate.Substring(0, 7)))
                        {
                            this.diagram_office_statement_b(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, month_supply, month_tax, month_sale, "월계");
                            giveposttotamt3 += giveposttotamt2;
                            totalprofitamt3 += totalprofitamt2;
                            cum_supply += month_supply;
                            cum_tax += month_tax;
                            cum_sale += month_sale;
                            month_sale = month_tax = month_supply = totalprofitamt2 = giveposttotamt2 = 0L;
                        }
                        // Same carry-over row as inside the loop. Writing it resets preadate, so
                        // it is added once.
                        row = this.dt.NewRow();
                        row["bsdate"] = preadate;
                        if (type == 1)
                        {
                            row["contents"] = "(미지급금액 이월)";
                        }
                        else
                        {
                            row["contents"] = "(미수금액 이월)";
                        }
                        carry += tmp_total;
                        giveposttotamt += tmp_total;
                        row["right_price"] = 0;
                        row["nright_price"] = com_clong(carry.ToString(), true);
                        row["total_price"] = com_clong(tmp_total.ToString(), true);
                        nextadate = preadate;
                        preadate = "";
                        this.dt.Rows.Add(row);
                    }
                    // The opening row is always present, so two or more rows means there is
                    // something to total. The open day and month are closed, then a cumulative row
                    // is added with the same "111" RowError marker that diagram_buy_sale_statement
                    // uses. The cumulative figures exclude the opening balance.
                    if (this.dt.Rows.Count >= 2)
                    {
                        this.diagram_office_statement_b(nextadate, giveposttotamt, totalprofitamt, day_supply, day_tax, day_sale, "일계");
                        giveposttotamt2 += giveposttotamt;
                        totalprofitamt2 += totalprofitamt;
                        month_supply += day_supply;
                        month_tax += day_tax;
                        month_sale += day_sale;
                        this.diagram_office_statement_b(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, month_supply, month_tax, month_sale, "월계");
                        giveposttotamt3 += giveposttotamt2;
                        totalprofitamt3 += totalprofitamt2;
                        cum_supply += month_supply;
                        cum_tax += month_tax;
                        cum_sale += month_sale;
                        row = this.dt.NewRow();
                        row.RowError = "111";
                        row["contents"] = "(누계)";
                        row["total_price"] = com_clong(giveposttotamt3.ToString(), true);
                        row["right_price"] = com_clong(totalprofitamt3.ToString(), true);
                        row["supply_price"] = com_clong(cum_supply.ToString(), true);
                        row["tax_price"] = com_clong(cum_tax.ToString(), true);
                        row["sale_price"] = com_clong(cum_sale.ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                }
                catch (Exception exception4)
                {
                    this.exception(exception4.ToString());
                }
                // Normal exit. The return below is reached only after the outer catch has logged
                // an exception.
                return this.dt;
            }
            catch (Exception exception5)
            {
                this.exception(exception5.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Lists Appear entries of types below 5 in the range across offices. The p columns hold
        /// amounts by kind: p1 sales, p2 collections, p3 purchases, p4 payments. Day, month and
        /// cumulative subtotal rows are inserted as the dates change. office1 and office2 bound an
        /// optional office range.
        /// </summary>
        public DataTable Db_buysale_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            Application.DoEvents();
            try
            {
                DateTime dt_start = Convert.ToDateTime(date_start);
                DateTime dt_end = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    dt_start = Convert.ToDateTime(date_end);
                    dt_end = Convert.ToDateTime(date_start);
                }
                this.dt = new DataTable("all");
                this.dt.Columns.Add("date");
                this.dt.Columns.Add("ocode");
                this.dt.Columns.Add("onames");
                this.dt.Columns.Add("p1");
                this.dt.Columns.Add("p2");
                this.dt.Columns.Add("p3");
                this.dt.Columns.Add("p4");
                this.dt.Columns.Add("atype");
                this.dt.Columns.Add("keyindex");
                try
                {
                    // BuySell supplies amounts for types 1 and 2, and Supply for types 3 and 4.
                    // Each side has its own Office join. price is the Supply discount negated.
                    this.Oledbcomm.CommandText = "SELECT ap.adate,ap.keyindex,ap.atype,bs.total_price,o_bs.ocode,o_bs.onames,sy.total_price,(sy.sale_price*-1) as price,o_sy.ocode,o_sy.onames FROM (((Appear AS ap ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN BuySell AS bs ON ap.keyindex=bs.keyindex) ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN supply AS sy ON ap.keyindex=sy.keyindex) ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN office AS o_sy ON o_sy.num=sy.o_num)";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN office AS o_bs ON o_bs.num=bs.o_num ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "where (ap.adate between cdate('" + make_start(dt_start, "day") + "') and cdate('" + make_end(dt_end, "day") + "'))";
                    // An empty office1 turns off the office filter and ignores office2. Otherwise
                    // an entry is kept when either joined office's "ocode,onames" text falls
                    // between the two bounds in string order.
                    if (office1 != "")
                    {
                        this.Oledbcomm.Parameters.Clear();
                        this.Oledbcomm.Parameters.Add("@o1", office1);
                        this.Oledbcomm.Parameters.Add("@o2", office2);
                        this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + " and (o_sy.ocode+','+o_sy.onames between @o1 AND @o2 or o_bs.ocode+','+o_bs.onames between @o1 AND @o2 ) ";
                    }
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + " and ap.atype<5 order by ap.adate,o_bs.ocode,o_bs.onames";
                    this.Oledbreader = this.Oledbcomm.ExecuteReader();
                }
                catch (Exception exception)
                {
                    this.exception(exception.ToString());
                }
                string prev_month = "";
                string prev_date = "";
                long day_sale = 0L;
                long day_right = 0L;
                long day_buy = 0L;
                long day_pay = 0L;
                long month_sale = 0L;
                long month_right = 0L;
                long month_buy = 0L;
                long month_pay = 0L;
                long cum_sale = 0L;
                long cum_right = 0L;
                long cum_buy = 0L;
                long cum_pay = 0L;
                // Each entry becomes one row. Subtotal rows are added before it whenever its day
                // or month differs from the previous entry's.
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        DataRow row = this.dt.NewRow();
                        long cur_right;
                        long cur_buy;
                        long cur_pay;
                        long cur_sale = cur_right = cur_buy = cur_pay = 0L;
                        switch (this.Oledbreader["atype"].ToString())
                        {
                            // A purchase adds its BuySell total to p3.
                            case "1":
                                row["atype"] = "매입";
                                cur_buy = this.ConvertInt64(this.Oledbreader["bs.total_price"].ToString());
                                row["p3"] = com_clong(cur_buy.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_bs.ocode"];
                                row["onames"] = this.Oledbreader["o_bs.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;

                            // A collection adds its amount to p2 and its negated discount to p1,
                            // so a 5000 discount lowers the sales column by 5000.
                            case "3":
                                row["atype"] = "수금";
                                cur_right = this.ConvertInt64(this.Oledbreader["sy.total_price"].ToString());
                                row["p2"] = com_clong(cur_right.ToString(), true);
                                cur_sale = this.ConvertInt64(this.Oledbreader["price"].ToString());
                                row["p1"] = com_clong(cur_sale.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_sy.ocode"];
                                row["onames"] = this.Oledbreader["o_sy.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;

                            case "2":
                                row["atype"] = "매출";
                                cur_sale = this.ConvertInt64(this.Oledbreader["bs.total_price"].ToString());
                                row["p1"] = com_clong(cur_sale.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_bs.ocode"];
                                row["onames"] = this.Oledbreader["o_bs.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;

                            // A payment adds its amount to p4 and its negated discount to p3,
                            // reducing the purchase column.
                            case "4":
                                row["atype"] = "지급";
                                cur_pay = this.ConvertInt64(this.Oledbreader["sy.total_price"].ToString());
                                row["p4"] = com_clong(cur_pay.ToString(), true);
                                cur_buy = this.ConvertInt64(this.Oledbreader["price"].ToString());
                                row["p3"] = com_clong(cur_buy.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_sy.ocode"];
                                row["onames"] = this.Oledbreader["o_sy.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;
                        }
                        // prev_date holds the previous row's day and prev_month that row's yyyy-MM.
                        // Both are empty before the first row, so no subtotal is
                        // emitted ahead of it.
                        if (prev_date != "")
                        {
                            // The day subtotal for the previous entry's day is added before the
                            // current row, so it sits between the two days' entries.
                            if (prev_date != this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10))
                            {
                                this.diagram_buy_sale_statement(prev_date, day_sale, day_right, day_buy, day_pay, "일계");
                                month_sale += day_sale;
                                month_right += day_right;
                                month_buy += day_buy;
                                month_pay += day_pay;
                                day_pay = day_buy = day_right = day_sale = 0L;
                            }
                        }
                        if (prev_month != "")
                        {
                            if (prev_month != this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7))
                            {
                                this.diagram_buy_sale_statement(prev_month, month_sale, month_right, month_buy, month_pay, "월계");
                                cum_sale += month_sale;
                                cum_right += month_right;
                                cum_buy += month_buy;
                                cum_pay += month_pay;
                                month_pay = month_buy = month_right = month_sale = 0L;
                            }
                        }
                        // The current entry's amounts are added to the day sums only after any
                        // break has been handled, so they count toward the new day.
                        prev_date = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        prev_month = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7);
                        day_sale += cur_sale;
                        day_right += cur_right;
                        day_buy += cur_buy;
                        day_pay += cur_pay;
                        this.dt.Rows.Add(row);
                    }
                    catch (Exception exception2)
                    {
                        this.exception(exception2.ToString());
                    }
                }
                this.Oledbreader.Close();
                // Closes the last day and month and adds the cumulative row. The empty date makes
                // its label just "(누계)". Nothing is added when no entry was listed.
                if (this.dt.Rows.Count != 0)
                {
                    this.diagram_buy_sale_statement(prev_date, day_sale, day_right, day_buy, day_pay, "일계");
                    month_sale += day_sale;
                    month_right += day_right;
                    month_buy += day_buy;
                    month_pay += day_pay;
                    day_pay = day_buy = day_right = day_sale = 0L;
                    this.diagram_buy_sale_statement(prev_month, month_sale, month_right, month_buy, month_pay, "월계");
                    cum_sale += month_sale;
                    cum_right += month_right;
                    cum_buy += month_buy;
                    cum_pay += month_pay;
                    month_pay = month_buy = month_right = month_sale = 0L;
                    this.diagram_buy_sale_statement("", cum_sale, cum_right, cum_buy, cum_pay, "누계");
                }
            }
            catch (Exception exception3)
            {
                this.exception(exception3.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Maps Appear type codes 1 to 4 to their labels. Any other value, including null, gets the
        /// same label as "2".
        /// </summary>
        private string Convert_atype(string atype)
        {
            switch (atype)
            {
                case "1":
                    return "매입";

                case "2":
                    return "매출";

                case "3":
                    return "수금";

                case "4":
                    return "지급";
            }
            return "매출";
        }

        /// <summary>
        /// Appends one subtotal row to the current this.dt. RowError is set to "1", "11" or "111"
        /// for 일계, 월계 or 누계, and left unset for any other type. The label in onames is
        /// "(type:date)", or "(type)" when date is empty, and the four amounts go to p1 through p4.
        /// This only works on a table with onames and p1 to p4 columns; on any other table the
        /// column access throws and the error is logged.
        /// </summary>
        private void diagram_buy_sale_statement(string date, long sale, long right, long buy, long pay, string type)
        {
            try
            {
                DataRow row = this.dt.NewRow();
                if (type == "일계")
                {
                    row.RowError = "1";
                }
                else if (type == "월계")
                {
                    row.RowError = "11";
                }
                else if (type == "누계")
                {
                    row.RowError = "111";
                }
                if (date == "")
                {
                    row["onames"] = "(" + type + ")";
                }
                else
                {
                    row["onames"] = "(" + type + ":" + date + ")";
                }
                row["p1"] = com_clong(sale.ToString(), true);
                row["p2"] = com_clong(right.ToString(), true);
                row["p3"] = com_clong(buy.ToString(), true);
                row["p4"] = com_clong(pay.ToString(), true);
                this.dt.Rows.Add(row);
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }
    }
}
