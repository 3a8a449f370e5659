namespace selvalin
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class DBCONN2
    {
        /// <summary>
        /// Builds one partner's statement as rows of this.dt: an opening balance, a carry-over row,
        /// one header row per transaction followed by its product lines, then discount, cost and
        /// card fee rows, with daily, monthly and overall subtotals. type 1 selects the purchase
        /// side (atype 1 and 4, carry-over 91); any other value selects the sales side (atype 2 and
        /// 3, carry-over 92).
        /// </summary>
        public DataTable Db_buy_office_statement_B(string date_start, string date_end, string office, int type)
        {
            this.xml_load();
            Application.DoEvents();
            string cmdtext = "";
            string str3 = "";
            string[] strArray = new string[] { "", "", "", "" };
            string[] strArray2 = new string[] { "", "" };
            string[] strArray3;
            long num = 0L;
            DateTime time = Convert.ToDateTime(date_start);
            DateTime time2 = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                time = Convert.ToDateTime(date_end);
                time2 = Convert.ToDateTime(date_start);
            }
            if (type == 1)
            {
                strArray[0] = "(A.atype=1 or A.atype=4) ";
                strArray[1] = "atype=91 ";
                strArray[2] = "(atype=1 or atype=91) ";
                strArray[3] = "atype=4 ";
                str3 = "외상대금 지급액";
            }
            else
            {
                strArray[0] = "(A.atype=2 or A.atype=3) ";
                strArray[1] = "atype=92 ";
                strArray[2] = "(atype=2 or atype=92) ";
                strArray[3] = "atype=3 ";
                str3 = "외상대금 수금액";
            }
            try
            {
                this.Oledbcomm.Parameters.Clear();
                this.Oledbcomm.Parameters.Add("@o1", office);
                // office arrives as "code,name" and is matched against ocode+','+onames. It is
                // then replaced by the partner's numeric key, which is concatenated into every
                // later query. If no partner matches, ExecuteScalar returns null, ToString throws,
                // and the method returns whatever this.dt held before.
                this.Oledbcomm.CommandText = string.Format("select num from Office where ocode+','+onames=@o1 AND otype in {0}", (type == 1) ? "(1,3)" : "(2,3,4)");
                office = this.Oledbcomm.ExecuteScalar().ToString();
            }
            catch
            {
                return this.dt;
            }
            // strArray2[0] bounds the opening balance to everything strictly before the start day.
            // strArray2[1] bounds the listed rows to the whole range, from the start of the first
            // day to the end of the last.
            strArray2[0] = "and (adate<cdate('" + make_start(time, "day").ToString("u").Substring(0, 10) + "'))";
            strArray2[1] = "and (A.adate between cdate('" + make_start(time, "day") + "') and cdate('" + make_end(time2, "day") + "'))";
            try
            {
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
                string str4 = "";
                string str5 = "";
                string str6 = "";
                long num2 = 0L;
                long num3 = 0L;
                long num4 = 0L;
                long num5 = 0L;
                long num6 = 0L;
                long num7 = 0L;
                long num8 = 0L;
                long num9 = 0L;
                long num10 = 0L;
                long num11 = 0L;
                long num12 = 0L;
                long num13 = 0L;
                long num14 = 0L;
                long num15 = 0L;
                long num16 = 0L;
                long num17 = 0L;
                long num18 = 0L;
                long num19 = 0L;
                long num20 = 0L;
                long num21 = 0L;
                long num22 = 0L;
                try
                {
                    try
                    {
                        strArray3 = new string[6];
                        // This sums the remaining balance of the transactions and carry-overs
                        // dated before the range, giving the opening figure. Format(...,0) returns
                        // text, which is why the result goes through ConvertInt64. A missing sum
                        // becomes 0.
                        strArray3[0] = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where ";
                        strArray3[1] = strArray[2];
                        strArray3[2] = " and o_num=";
                        strArray3[3] = office;
                        strArray3[4] = " ";
                        strArray3[5] = strArray2[0];
                        cmdtext = string.Concat(strArray3);
                        this.Oledbcomm.CommandText = cmdtext;
                        num = ConvertInt64(this.Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch (Exception exception)
                    {
                        this.exception(exception.ToString());
                    }
                    try
                    {
                        strArray3 = new string[6];
                        // This subtracts payments, together with their discounts, made before the
                        // range from the opening balance.
                        strArray3[0] = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where ";
                        strArray3[1] = strArray[3];
                        strArray3[2] = " and o_num=";
                        strArray3[3] = office;
                        strArray3[4] = " ";
                        strArray3[5] = strArray2[0];
                        cmdtext = string.Concat(strArray3);
                        this.Oledbcomm.CommandText = cmdtext;
                        num -= ConvertInt64(this.Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch (Exception exception2)
                    {
                        this.exception(exception2.ToString());
                    }
                    DataRow row = this.dt.NewRow();
                    if (type == 1)
                    {
                        row["contents"] = "(전일미지급액)";
                    }
                    else
                    {
                        row["contents"] = "(전일미수금액)";
                    }
                    row["nright_price"] = com_clong(num.ToString(), true);
                    this.dt.Rows.Add(row);
                    strArray3 = new string[5];
                    strArray3[0] = "select total_price,adate from BuySell AS A WHERE o_num=";
                    strArray3[1] = office;
                    strArray3[2] = " and ";
                    strArray3[3] = strArray[1];
                    strArray3[4] = strArray2[1];
                    cmdtext = string.Concat(strArray3);
                    this.Oledbcomm.CommandText = cmdtext;
                    // Only the first carry-over row in the range is used. Its date is kept as
                    // yyyy-MM-dd so it can be compared with the transaction dates.
                    this.Oledbreader = this.Oledbcomm.ExecuteReader();
                    if (this.Oledbreader.Read())
                    {
                        num2 = ConvertInt64(this.Oledbreader["total_price"].ToString());
                        str4 = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                    }
                    this.Oledbreader.Close();
                    cmdtext = "SELECT A.keyindex,A.adate,A.atype,B.total_price,B.right_price,B.sale_price,B.supply_price,B.amount_price,B.addinfo,etc_price,card_price,";
                    cmdtext = cmdtext + "S.total_price,S.sale_price,S.addinfo,";
                    cmdtext = cmdtext + "BP.supply_price,BP.tax_price,";
                    cmdtext = cmdtext + "P.pname,P.pstandard,P.pdstandard,P.punit,CSTR(BP.unit) as Units,CSTR(BP.unit_price) AS unit_prices,BP.sub_type ";
                    cmdtext = cmdtext + "FROM (((Appear AS A ";
                    cmdtext = cmdtext + "LEFT OUTER JOIN BuySell AS B ON B.keyindex=A.keyindex)";
                    cmdtext = cmdtext + "LEFT OUTER JOIN Supply AS S ON S.keyindex=A.keyindex)";
                    cmdtext = cmdtext + "LEFT OUTER JOIN BuySell_products AS BP ON BP.keyindex=A.keyindex )";
                    cmdtext = cmdtext + "LEFT OUTER JOIN Products AS P ON BP.p_num=P.num ";
                    // The header query left-joins BuySell, Supply and product lines onto Appear. A
                    // purchase or sale therefore yields one reader row per product line, all
                    // sharing the same keyindex, while a payment yields a single row. Ordering by
                    // adate, keyindex and list_num keeps those rows together, and the loop relies
                    // on that to write the header only once per keyindex.
                    string str7 = (cmdtext + "WHERE ") + strArray[0] + strArray2[1] + "and (B.o_num=" + office + " or B.o_num=" + office + " or S.o_num=" + office + " or s.o_num=" + office + ") ";
                    str7 = str7 + "order by A.adate,A.keyindex,BP.list_num";
                    this.Oledbcomm.CommandText = str7;
                    this.Oledbreader = this.Oledbcomm.ExecuteReader();
                    long num23 = 0L;
                    long num24 = 0L;
                    long num25 = 0L;
                    long num26 = 0L;
                    while (this.Oledbreader.Read())
                    {
                        try
                        {
                            // This branch runs once per keyindex, on the first reader row of each
                            // transaction. Before the new header is written, it flushes the
                            // previous transaction's discount, cost and card fee rows, because
                            // those amounts belong under that transaction's product lines.
                            if ((str6 == "") || (str6 != this.Oledbreader["keyindex"].ToString()))
                            {
                                if (num23 != 0L)
                                {
                                    row = this.dt.NewRow();
                                    row["contents"] = ">> 할인액";
                                    // The discount is shown negated. For example, a sale_price of
                                    // 5,000 appears as -5,000 so that it reads as a deduction.
                                    row["total_price"] = com_clong((-1L * num23).ToString(), true);
                                    this.dt.Rows.Add(row);
                                }
                                if (num25 != 0L)
                                {
                                    row = this.dt.NewRow();
                                    row["contents"] = ">> 제비용";
                                    row["total_price"] = com_clong(num25.ToString(), true);
                                    this.dt.Rows.Add(row);
                                }
                                if (num26 != 0L)
                                {
                                    row = this.dt.NewRow();
                                    row["contents"] = ">> 카드수수료";
                                    row["total_price"] = com_clong(num26.ToString(), true);
                                    this.dt.Rows.Add(row);
                                }
                                num26 = num23 = num25 = num24 = 0L;
                                // The carry-over row from the 91/92 query is inserted at the first
                                // transaction dated after the carry-over day. This keeps it in
                                // date order among the listed rows. str4 is cleared afterwards so
                                // the row is added only once, and its amount counts toward that
                                // day's total_price subtotal.
                                if ((str4.Length == 10) && (this.Oledbreader.GetDateTime(1) > Convert.ToDateTime(str4)))
                                {
                                    // If the previous transaction was on a different day or month
                                    // than the carry-over date, those subtotals are closed first.
                                    // This stops the carry-over from being counted in the wrong
                                    // day's total.
                                    if (str4 != str5)
                                    {
                                        if ((str5 != "") && (str4 != str5))
                                        {
                                            this.diagram_office_statement_b(str5, num7, num8, num17, num18, num19, "일계");
                                            num9 += num7;
                                            num10 += num8;
                                            num20 += num17;
                                            num21 += num18;
                                            num22 += num19;
                                            num19 = num18 = num17 = num8 = num7 = 0L;
                                        }
                                        if ((str5 != "") && (str4.Substring(0, 7) != str5.Substring(0, 7)))
                                        {
                                            this.diagram_office_statement_b(str5.Substring(0, 7), num9, num10, num20, num21, num22, "월계");
                                            num11 += num9;
                                            num12 += num10;
                                            num13 += num20;
                                            num14 += num21;
                                            num15 += num22;
                                            num22 = num21 = num20 = num10 = num9 = 0L;
                                        }
                                    }
                                    row = this.dt.NewRow();
                                    row["bsdate"] = str4;
                                    if (type == 1)
                                    {
                                        row["contents"] = "(미지급금액 이월)";
                                    }
                                    else
                                    {
                                        row["contents"] = "(미수금액 이월)";
                                    }
                                    num += num2;
                                    num7 += num2;
                                    row["right_price"] = 0;
                                    row["nright_price"] = com_clong(num.ToString(), true);
                                    row["total_price"] = com_clong(num2.ToString(), true);
                                    str5 = str4;
                                    str4 = "";
                                    this.dt.Rows.Add(row);
                                }
                                // The day changed, so the daily subtotal row is emitted, its sums
                                // are rolled into the month, and the day is reset. The month check
                                // comes next, so a month change always closes its last day first.
                                if ((str5 != "") && (this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10) != str5))
                                {
                                    this.diagram_office_statement_b(str5, num7, num8, num17, num18, num19, "일계");
                                    num9 += num7;
                                    num10 += num8;
                                    num20 += num17;
                                    num21 += num18;
                                    num22 += num19;
                                    num19 = num18 = num17 = num8 = num7 = 0L;
                                }
                                // The first 7 characters of the "u" format are yyyy-MM, so this
                                // detects a month change.
                                if ((str5 != "") && (this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10).Substring(0, 7) != str5.Substring(0, 7)))
                                {
                                    this.diagram_office_statement_b(str5.Substring(0, 7), num9, num10, num20, num21, num22, "월계");
                                    num11 += num9;
                                    num12 += num10;
                                    num13 += num20;
                                    num14 += num21;
                                    num15 += num22;
                                    num22 = num21 = num20 = num10 = num9 = 0L;
                                }
                                if ((this.Oledbreader["atype"].ToString() == "3") || (this.Oledbreader["atype"].ToString() == "4"))
                                {
                                    num6 = this.ConvertInt64(this.Oledbreader["S.sale_price"].ToString());
                                    num16 = this.ConvertInt64(this.Oledbreader["S.total_price"].ToString());
                                    // For a payment row, both the amount paid and its discount
                                    // lower the running balance. For example, with a balance of
                                    // 100,000, a payment of 70,000 and a discount of 1,000, the
                                    // new balance is 29,000.
                                    num = (num - num16) - num6;
                                    row = this.dt.NewRow();
                                    row["bsdate"] = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                                    row["contents"] = str3;
                                    row["sale_price"] = com_clong(num6.ToString(), true);
                                    row["right_price"] = com_clong(num16.ToString(), true);
                                    row["nright_price"] = com_clong(num.ToString(), true);
                                    row["keyindex"] = this.Oledbreader["keyindex"].ToString();
                                    row["addinfo"] = this.Oledbreader["S.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                                    this.dt.Rows.Add(row);
                                }
                                else
                                {
                                    num3 = this.ConvertInt64(this.Oledbreader["B.total_price"].ToString());
                                    num16 = this.ConvertInt64(this.Oledbreader["right_price"].ToString());
                                    num4 = this.ConvertInt64(this.Oledbreader["B.supply_price"].ToString());
                                    num5 = this.ConvertInt64(this.Oledbreader["amount_price"].ToString());
                                    // For a purchase or sale row, the total raises the balance and
                                    // the amount settled at the time of the deal lowers it. For
                                    // example, with a balance of 10,000, a total of 50,000 and
                                    // 20,000 paid, the new balance is 40,000.
                                    num = (num - num16) + num3;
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
                                    row["total_price"] = com_clong(num3.ToString(), true);
                                    row["right_price"] = com_clong(num16.ToString(), true);
                                    row["supply_price"] = com_clong(num4.ToString(), true);
                                    row["tax_price"] = com_clong(num5.ToString(), true);
                                    row["nright_price"] = com_clong(num.ToString(), true);
                                    row["keyindex"] = this.Oledbreader["keyindex"].ToString();
                                    row["addinfo"] = this.Oledbreader["B.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                                    this.dt.Rows.Add(row);
                                    // These amounts are only held here. They are written as
                                    // separate rows after this transaction's product lines, either
                                    // when the next keyindex starts or after the loop ends.
                                    num25 = this.ConvertInt64(this.Oledbreader["etc_price"].ToString());
                                    num23 = this.ConvertInt64(this.Oledbreader["B.sale_price"].ToString());
                                    num26 = this.ConvertInt64(this.Oledbreader["card_price"].ToString());
                                }
                                num7 += num3;
                                num8 += num16;
                                num17 += num4;
                                num18 += num5;
                                num19 += num6;
                                // The per-transaction amounts are zeroed after being added to the
                                // daily sums. This matters because a payment row never sets num3,
                                // num4 or num5, and a purchase row never sets num6, so any value
                                // left over would be counted twice.
                                num6 = num5 = num4 = num16 = num3 = 0L;
                                str6 = this.Oledbreader["keyindex"].ToString();
                                str5 = this.Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                            }
                            // This runs for every reader row of a purchase or sale, including the
                            // first one, so each product line is listed under the header just
                            // written.
                            if ((this.Oledbreader["atype"].ToString() == "1") || (this.Oledbreader["atype"].ToString() == "2"))
                            {
                                row = this.dt.NewRow();
                                row["pname"] = this.Oledbreader["pname"];
                                row["pstandard"] = this.Oledbreader["pstandard"];
                                row["pdstandard"] = this.Oledbreader["pdstandard"];
                                row["punit"] = this.Oledbreader["punit"];
                                // If sub_type matches none of these values, atype stays empty and
                                // the line is shown without the usual negation.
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
                                // Returns are shown with negated quantity and amounts, so they
                                // subtract in the line totals. The check uses the label assigned
                                // above, not sub_type itself.
                                if ((row["atype"].ToString() == "반품입") || (row["atype"].ToString() == "반품출"))
                                {
                                    row["unit"] = Convert.ToDouble(this.Oledbreader["Units"]) * -1.0;
                                    row["supply_price"] = com_clong(((Convert.ToDouble(this.Oledbreader["BP.supply_price"].ToString()) * -1.0)).ToString(), true);
                                    row["tax_price"] = com_clong(((Convert.ToDouble(this.Oledbreader["tax_price"].ToString()) * -1.0)).ToString(), true);
                                    row["total_price"] = com_clong(((ConvertInt64(this.Oledbreader["BP.supply_price"]) * -1L) + (ConvertInt64(this.Oledbreader["tax_price"]) * -1L)).ToString(), true);
                                    num24 -= ConvertInt64(this.Oledbreader["tax_price"]);
                                }
                                else
                                {
                                    row["unit"] = this.Oledbreader["Units"];
                                    row["supply_price"] = com_clong(this.Oledbreader["BP.supply_price"].ToString(), true);
                                    row["tax_price"] = com_clong(this.Oledbreader["tax_price"].ToString(), true);
                                    row["total_price"] = com_clong((ConvertInt64(this.Oledbreader["BP.supply_price"]) + ConvertInt64(this.Oledbreader["tax_price"])).ToString(), true);
                                    num24 += ConvertInt64(this.Oledbreader["tax_price"]);
                                }
                                this.dt.Rows.Add(row);
                            }
                        }
                        catch (Exception exception3)
                        {
                            this.exception(exception3.ToString());
                        }
                    }
                    // After the loop, the last transaction's discount, cost and card fee rows
                    // still have to be flushed, because no later keyindex triggered them.
                    this.Oledbreader.Close();
                    if (num23 != 0L)
                    {
                        row = this.dt.NewRow();
                        row["contents"] = ">> 할인액";
                        row["total_price"] = com_clong((-1L * num23).ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                    if (num25 != 0L)
                    {
                        row = this.dt.NewRow();
                        row["contents"] = ">> 제비용";
                        row["total_price"] = com_clong(num25.ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                    if (num26 != 0L)
                    {
                        row = this.dt.NewRow();
                        row["contents"] = ">> 카드수수료";
                        row["total_price"] = com_clong(num26.ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                    // str4 is still set: no transaction came after the carry-over entry. The
                    // carry-over row is added here so it is not lost, after closing any day and
                    // month totals still open for str5.
                    if (str4 != "")
                    {
                        if ((str5 != "") && (str4 != str5))
                        {
                            this.diagram_office_statement_b(str5, num7, num8, num17, num18, num19, "일계");
                            num9 += num7;
                            num10 += num8;
                            num20 += num17;
                            num21 += num18;
                            num22 += num19;
                            num19 = num18 = num17 = num8 = num7 = 0L;
                        }
                        if ((str5 != "") && (str4.Substring(0, 7) != str5.Substring(0, 7)))
                        {
                            this.diagram_office_statement_b(str5.Substring(0, 7), num9, num10, num20, num21, num22, "월계");
                            num11 += num9;
                            num12 += num10;
                            num13 += num20;
                            num14 += num21;
                            num15 += num22;
                            num22 = num21 = num20 = num10 = num9 = 0L;
                        }
                        row = this.dt.NewRow();
                        row["bsdate"] = str4;
                        if (type == 1)
                        {
                            row["contents"] = "(미지급금액 이월)";
                        }
                        else
                        {
                            row["contents"] = "(미수금액 이월)";
                        }
                        num += num2;
                        num7 += num2;
                        row["right_price"] = 0;
                        row["nright_price"] = com_clong(num.ToString(), true);
                        row["total_price"] = com_clong(num2.ToString(), true);
                        str5 = str4;
                        str4 = "";
                        this.dt.Rows.Add(row);
                    }
                    // With at least the opening row and one more, the last day and month are
                    // closed unconditionally, followed by the grand total. RowError "111" marks
                    // the total row, the same marker diagram_buy_sale_statement uses for its
                    // overall total.
                    if (this.dt.Rows.Count >= 2)
                    {
                        this.diagram_office_statement_b(str5, num7, num8, num17, num18, num19, "일계");
                        num9 += num7;
                        num10 += num8;
                        num20 += num17;
                        num21 += num18;
                        num22 += num19;
                        this.diagram_office_statement_b(str5.Substring(0, 7), num9, num10, num20, num21, num22, "월계");
                        num11 += num9;
                        num12 += num10;
                        num13 += num20;
                        num14 += num21;
                        num15 += num22;
                        row = this.dt.NewRow();
                        row.RowError = "111";
                        row["contents"] = "(누계)";
                        row["total_price"] = com_clong(num11.ToString(), true);
                        row["right_price"] = com_clong(num12.ToString(), true);
                        row["supply_price"] = com_clong(num13.ToString(), true);
                        row["tax_price"] = com_clong(num14.ToString(), true);
                        row["sale_price"] = com_clong(num15.ToString(), true);
                        this.dt.Rows.Add(row);
                    }
                }
                catch (Exception exception4)
                {
                    this.exception(exception4.ToString());
                }
                return this.dt;
            }
            catch (Exception exception5)
            {
                this.exception(exception5.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Lists every purchase, sale, collection and payment in the range, with daily, monthly and
        /// overall subtotals. p1 holds sales and collection discounts, p2 collections, p3 purchases
        /// and payment discounts, and p4 payments. office1 empty means all partners; otherwise only
        /// partners whose "code,name" lies between office1 and office2 are included.
        /// </summary>
        public DataTable Db_buysale_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            Application.DoEvents();
            try
            {
                DateTime time = Convert.ToDateTime(date_start);
                DateTime time2 = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    time = Convert.ToDateTime(date_end);
                    time2 = Convert.ToDateTime(date_start);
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
                    // The sale_price of a collection or payment is negated to give price, so its
                    // discount enters the p1 or p3 sums as a deduction.
                    this.Oledbcomm.CommandText = "SELECT ap.adate,ap.keyindex,ap.atype,bs.total_price,o_bs.ocode,o_bs.onames,sy.total_price,(sy.sale_price*-1) as price,o_sy.ocode,o_sy.onames FROM (((Appear AS ap ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN BuySell AS bs ON ap.keyindex=bs.keyindex) ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN supply AS sy ON ap.keyindex=sy.keyindex) ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN office AS o_sy ON o_sy.num=sy.o_num)";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN office AS o_bs ON o_bs.num=bs.o_num ";
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "where (ap.adate between cdate('" + make_start(time, "day") + "') and cdate('" + make_end(time2, "day") + "'))";
                    if (office1 != "")
                    {
                        this.Oledbcomm.Parameters.Clear();
                        this.Oledbcomm.Parameters.Add("@o1", office1);
                        this.Oledbcomm.Parameters.Add("@o2", office2);
                        this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + " and (o_sy.ocode+','+o_sy.onames between @o1 AND @o2 or o_bs.ocode+','+o_bs.onames between @o1 AND @o2 ) ";
                    }
                    // atype<5 excludes the carry-over types 91 and 92. Ordering by adate first is
                    // what the day and month breaks below depend on.
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + " and ap.atype<5 order by ap.adate,o_bs.ocode,o_bs.onames";
                    this.Oledbreader = this.Oledbcomm.ExecuteReader();
                }
                catch (Exception exception)
                {
                    this.exception(exception.ToString());
                }
                string cmdtext = "";
                string str4 = "";
                long num2 = 0L;
                long num3 = 0L;
                long num4 = 0L;
                long num5 = 0L;
                long num6 = 0L;
                long num7 = 0L;
                long num8 = 0L;
                long num9 = 0L;
                long num10 = 0L;
                long num11 = 0L;
                long num12 = 0L;
                long num13 = 0L;
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        DataRow row = this.dt.NewRow();
                        long num15;
                        long num16;
                        long num17;
                        long num14 = num15 = num16 = num17 = 0L;
                        switch (this.Oledbreader["atype"].ToString())
                        {
                            case "1":
                                row["atype"] = "매입";
                                num16 = this.ConvertInt64(this.Oledbreader["bs.total_price"].ToString());
                                row["p3"] = com_clong(num16.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_bs.ocode"];
                                row["onames"] = this.Oledbreader["o_bs.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;

                            case "3":
                                row["atype"] = "수금";
                                num15 = this.ConvertInt64(this.Oledbreader["sy.total_price"].ToString());
                                row["p2"] = com_clong(num15.ToString(), true);
                                num14 = this.ConvertInt64(this.Oledbreader["price"].ToString());
                                row["p1"] = com_clong(num14.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_sy.ocode"];
                                row["onames"] = this.Oledbreader["o_sy.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;

                            case "2":
                                row["atype"] = "매출";
                                num14 = this.ConvertInt64(this.Oledbreader["bs.total_price"].ToString());
                                row["p1"] = com_clong(num14.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_bs.ocode"];
                                row["onames"] = this.Oledbreader["o_bs.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;

                            case "4":
                                row["atype"] = "지급";
                                num17 = this.ConvertInt64(this.Oledbreader["sy.total_price"].ToString());
                                row["p4"] = com_clong(num17.ToString(), true);
                                num16 = this.ConvertInt64(this.Oledbreader["price"].ToString());
                                row["p3"] = com_clong(num16.ToString(), true);
                                row["ocode"] = this.Oledbreader["o_sy.ocode"];
                                row["onames"] = this.Oledbreader["o_sy.onames"];
                                row["date"] = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                row["keyindex"] = this.Oledbreader["keyindex"];
                                break;
                        }
                        // str4 holds the previous row's day and cmdtext that row's yyyy-MM,
                        // despite its name. Both are empty before the first row, so no subtotal is
                        // emitted ahead of it.
                        if (str4 != "")
                        {
                            if (str4 != this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10))
                            {
                                this.diagram_buy_sale_statement(str4, num2, num3, num4, num5, "일계");
                                num6 += num2;
                                num7 += num3;
                                num8 += num4;
                                num9 += num5;
                                num5 = num4 = num3 = num2 = 0L;
                            }
                        }
                        // The day subtotal is already rolled into the month sums before the month
                        // check. This makes the month row include the last day.
                        if (cmdtext != "")
                        {
                            if (cmdtext != this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7))
                            {
                                this.diagram_buy_sale_statement(cmdtext, num6, num7, num8, num9, "월계");
                                num10 += num6;
                                num11 += num7;
                                num12 += num8;
                                num13 += num9;
                                num9 = num8 = num7 = num6 = 0L;
                            }
                        }
                        str4 = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        cmdtext = this.Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7);
                        num2 += num14;
                        num3 += num15;
                        num4 += num16;
                        num5 += num17;
                        this.dt.Rows.Add(row);
                    }
                    catch (Exception exception2)
                    {
                        this.exception(exception2.ToString());
                    }
                }
                this.Oledbreader.Close();
                // With no rows the table stays empty and has no subtotal rows. Otherwise the last
                // day, the last month and the grand total ("누계", written with no date) are closed
                // here.
                if (this.dt.Rows.Count != 0)
                {
                    this.diagram_buy_sale_statement(str4, num2, num3, num4, num5, "일계");
                    num6 += num2;
                    num7 += num3;
                    num8 += num4;
                    num9 += num5;
                    num5 = num4 = num3 = num2 = 0L;
                    this.diagram_buy_sale_statement(cmdtext, num6, num7, num8, num9, "월계");
                    num10 += num6;
                    num11 += num7;
                    num12 += num8;
                    num13 += num9;
                    num9 = num8 = num7 = num6 = 0L;
                    this.diagram_buy_sale_statement("", num10, num11, num12, num13, "누계");
                }
            }
            catch (Exception exception3)
            {
                this.exception(exception3.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Any value other than "1" to "4" falls back to the sale label.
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
        /// Adds one subtotal row to this.dt. RowError carries the subtotal level: "1" for a day,
        /// "11" for a month, "111" for the overall total. The label goes in onames, with the date
        /// or month appended when one is given.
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
