/*
 * Builds a partner ledger statement as a DataTable for one office and date range. It starts from
 * an opening balance, then lists each purchase or sale with its product lines and add-on amounts,
 * each payment, and a carried-forward balance entry, with daily, monthly and cumulative subtotal
 * rows in between. Db_buy_office_statement drives it: it fills the shared dt field and calls
 * diagram_office_statement to append subtotal rows, which carry a level marker in RowError. All
 * queries run through the shared Oledbcomm and Oledbreader fields, so each reader is closed before
 * the next ExecuteReader. nright_carry separately computes the balance owed before a given date
 * from BuySell, Call and Supply sums.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Data.OleDb;
using NewEasypanmeBarcode;

namespace selvalin
{
    public partial class DBCONN2
    {
        /// <summary>
        /// Returns the statement for the office text, matched against ocode+','+onames, between the
        /// two dates. type 1 is the payable (purchase) side and any other value the receivable
        /// (sale) side. The running balance in carry grows by each transaction's total and shrinks
        /// by what was paid or collected, and it is written to nright_price on each entry row.
        /// </summary>
        public DataTable Db_buy_office_statement(string date_start, string date_end, string office, int type)
        {
            xml_load();
            // Lets the UI thread process pending messages before the queries run.
            Application.DoEvents();

            string sql = "";
            string kind_name;
            string[] option = { "", "", "", "" };
            string[] bsdate = { "", "" };
            // Running unpaid or uncollected balance; it starts as the opening balance and moves
            // with every entry row.
            long carry = 0; 
            DateTime dt_start = Convert.ToDateTime(date_start);
            DateTime dt_end = Convert.ToDateTime(date_end);

            // Reversed bounds are swapped, so dt_start is never later than dt_end.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                dt_start = Convert.ToDateTime(date_end);
                dt_end = Convert.ToDateTime(date_start);
            }

            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o1", office);
                // type picks which otype values count as a partner for this side, and 3 is
                // accepted on both sides. The office text is then replaced by the office num,
                // which all later SQL concatenates in.
                Oledbcomm.CommandText = string.Format("select num from Office where ocode+','+onames=@o1 AND otype in {0}", type == 1 ? "(1,3)" : "(2,3,4)");
                office = Oledbcomm.ExecuteScalar().ToString();
            }
            catch
            {
                // If no office matches, ExecuteScalar returns null and ToString throws. The method
                // then returns whatever dt the field already holds, without building a new table.
                return dt;
            }

            // option[0] selects Appear entries for the listing (trades plus payments), option[1]
            // the carried-forward BuySell record, option[2] the BuySell types counted in the
            // opening balance, and option[3] the Supply payment type subtracted from it. kind_name
            // labels the payment rows.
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

            // bsdate[0] keeps records before the start day, compared on the yyyy-MM-dd prefix of
            // the "u" format. bsdate[1] keeps Appear entries between the make_start and make_end
            // bounds.
            bsdate[0] = "and (adate<cdate('" + make_start(dt_start, "day").ToString("u").Substring(0, 10) + "'))";
            bsdate[1] = "and (A.adate between cdate('" + make_start(dt_start, "day") + "') and cdate('" + make_end(dt_end, "day") + "'))";
            try
            {
                // Replaces the shared dt. diagram_office_statement appends to this same table, so
                // the table must exist before any subtotal call. Every column holds formatted
                // strings.
                dt = new DataTable("diagram");
                dt.Columns.Add("bsdate");
                dt.Columns.Add("contents");
                dt.Columns.Add("total_price");
                dt.Columns.Add("right_price");
                dt.Columns.Add("nright_price");
                dt.Columns.Add("keyindex");
                dt.Columns.Add("addinfo");

                DataRow Dr;
                // preadate holds the date of the pending carried-forward entry and is cleared once
                // that row is written. nextadate is the date of the last emitted entry, the day an
                // open daily subtotal belongs to. tmp_key is the keyindex being listed.
                string preadate = "";
                string nextadate = "";
                string tmp_key = "";
                string tax_apply = "";
                // The plain, 2 and 3 suffixes are the day, month and cumulative accumulators. Each
                // level is added into the next one when its subtotal row is written, then zeroed.
                // giveposttotamt* sum total_price and totalprofitamt* sum right_price.
                long giveposttotamt = 0, totalprofitamt = 0;
                long giveposttotamt2 = 0, totalprofitamt2 = 0;
                long giveposttotamt3 = 0, totalprofitamt3 = 0;
                long tmp_total = 0, tmp_right = 0;
                // Per-transaction add-ons are buffered until the next keyindex starts, so their
                // rows appear after that transaction's product lines.
                long tmp_supply_amt = 0, tmp_tax_amt = 0, tmp_sale_amt = 0;
                long tmp_etc_amt = 0, tmp_card_amt = 0;

                try
                {
                    try
                    {
                        // First part of the opening balance: outstanding nright_price of trades
                        // and carried-forward records before the start day. IIf/IsNull turns an
                        // empty sum into 0.
                        sql = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where " + option[2] + " and o_num=" + office + " " + bsdate[0];
                        Oledbcomm.CommandText = sql;
                        carry = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }

                    try
                    {
                        // Subtracts payments made before the start day, counting both total_price
                        // and sale_price. If either query fails, the error is logged and carry
                        // keeps its current value.
                        sql = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where " + option[3] + " and o_num=" + office + " " + bsdate[0];
                        Oledbcomm.CommandText = sql;
                        carry -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }

                    // The opening-balance row is always the first row, and the later Rows.Count >=
                    // 2 test relies on that.
                    Dr = dt.NewRow();
                    if (type == 1)
                        Dr["contents"] = "(전일미지급액)";
                    else
                        Dr["contents"] = "(전일미수금액)";
                    Dr["nright_price"] = com_clong(carry.ToString(), true);
                    dt.Rows.Add(Dr);

                    // Only the first carried-forward record in the range is read. Its amount and
                    // date wait in tmp_total and preadate until its place in date order is
                    // reached.
                    sql = "select total_price,adate from BuySell AS A WHERE o_num=" + office + " and " + option[1] + bsdate[1];
                    Oledbcomm.CommandText = sql;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    if (Oledbreader.Read())
                    {
                        tmp_total = ConvertInt64(Oledbreader["total_price"].ToString());
                        preadate = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                    }
                    Oledbreader.Close();

                    // Produces one result row per product line of a trade. Payments and trades
                    // without products still give one row through the outer joins. Sorting by
                    // adate and then keyindex keeps each transaction's rows together, which the
                    // tmp_key change test depends on.
                    sql = "SELECT A.keyindex,A.adate,A.atype,B.total_price,B.right_price,B.sale_price,B.addinfo,B.amount_option,etc_price,card_price,";
                    sql += "S.total_price,S.sale_price,S.addinfo,";
                    sql += "BP.supply_price,BP.tax_price,BP.sub_type, ";
                    sql += "('>>> '+P.pname+', '+P.pstandard+', '+P.pdstandard+', '+CSTR(BP.unit)+P.punit+', '+CSTR(BP.unit_price)+'원') as context ";
                    sql += "FROM (((Appear AS A ";
                    sql += "LEFT OUTER JOIN BuySell AS B ON B.keyindex=A.keyindex)";
                    sql += "LEFT OUTER JOIN Supply AS S ON S.keyindex=A.keyindex)";
                    sql += "LEFT OUTER JOIN BuySell_products AS BP ON BP.keyindex=A.keyindex )";
                    sql += "LEFT OUTER JOIN Products AS P ON BP.p_num=P.num ";
                    // Keeps entries whose joined BuySell or Supply record belongs to the office.
                    sql += "WHERE "+option[0]+bsdate[1] + "and (B.o_num="+office+" or B.o_num="+office+" or S.o_num="+office+" or s.o_num="+office+") ";
                    sql += "order by A.adate,A.keyindex,BP.list_num";

                    Oledbcomm.CommandText = sql;
                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // On the first row of a new transaction: flush the previous
                            // transaction's add-on rows, close any subtotals that the date change
                            // finishes, then write the new header row.
                            if (tmp_key == "" || tmp_key != Oledbreader["keyindex"].ToString())
                            {
                                if (tmp_tax_amt != 0)
                                {
                                    Dr = dt.NewRow();
                                    Dr["contents"] = ">>> 부가세" + tax_apply;
                                    Dr["total_price"] = com_clong(tmp_tax_amt.ToString(), true);
                                    dt.Rows.Add(Dr);
                                }
                                if (tmp_sale_amt != 0)
                                {
                                    Dr = dt.NewRow();
                                    Dr["contents"] = ">>> 할인액";
                                    // The discount is shown as a negative amount.
                                    Dr["total_price"] = com_clong((-1 * tmp_sale_amt).ToString(), true);
                                    dt.Rows.Add(Dr);
                                }
                                if (tmp_etc_amt != 0)
                                {
                                    Dr = dt.NewRow();
                                    Dr["contents"] = ">>> 제비용";
                                    Dr["total_price"] = com_clong(tmp_etc_amt.ToString(), true);
                                    dt.Rows.Add(Dr);
                                }
                                if (tmp_card_amt != 0)
                                {
                                    Dr = dt.NewRow();
                                    Dr["contents"] = ">>> 카드수수료";
                                    Dr["total_price"] = com_clong(tmp_card_amt.ToString(), true);
                                    dt.Rows.Add(Dr);
                                }

                                // Zeroing these starts the buffers afresh for the transaction
                                // whose header follows.
                                tmp_card_amt = tmp_etc_amt = tmp_sale_amt = tmp_tax_amt = 0;

                                // The carried-forward entry is inserted before the first
                                // transaction dated strictly after it, so transactions on its own
                                // date are listed ahead of it.
                                if (preadate.Length == 10 && Oledbreader.GetDateTime(1) > Convert.ToDateTime(preadate))
                                {
                                    // First closes the day and month of the last emitted entry if
                                    // they differ from the carried-forward date. If the dates
                                    // match, the carried-forward amount joins that open day
                                    // instead.
                                    if (preadate != nextadate)
                                    {
                                        if (nextadate != "" && preadate != nextadate)
                                        {
                                            diagram_office_statement(nextadate, giveposttotamt, totalprofitamt, "일계");
                                            giveposttotamt2 += giveposttotamt;
                                            totalprofitamt2 += totalprofitamt;
                                            giveposttotamt = totalprofitamt = 0;
                                        }
                                        if (nextadate != "" && preadate.Substring(0, 7) != nextadate.Substring(0, 7))
                                        {
                                            diagram_office_statement(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, "월계");

                                            giveposttotamt3 += giveposttotamt2;
                                            totalprofitamt3 += totalprofitamt2;
                                            giveposttotamt2 = totalprofitamt2 = 0;
                                        }
                                    }
                                    Dr = dt.NewRow();
                                    Dr["bsdate"] = preadate;
                                    if (type == 1)
                                        Dr["contents"] = "(미지급금액 이월)";
                                    else
                                        Dr["contents"] = "(미수금액 이월)";
                                    // The carried-forward amount raises both the balance and the
                                    // day's total, and right_price is 0 because nothing was
                                    // settled. Setting nextadate to its date lets the check below
                                    // close its day at once, since the current entry is later.
                                    carry += tmp_total;
                                    giveposttotamt += tmp_total;
                                    Dr["right_price"] = (0).ToString();
                                    Dr["nright_price"] = com_clong(carry.ToString(), true);
                                    Dr["total_price"] = com_clong(tmp_total.ToString(), true);
                                    nextadate = preadate;
                                    preadate = "";
                                    dt.Rows.Add(Dr);
                                }
                                //일자, 월 계산
                                if (nextadate != "")
                                {
                                    //일자계산
                                    if (Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10) != nextadate)
                                    {
                                        // The current entry starts a new day, so the open day's
                                        // totals are written and folded into the month.
                                        diagram_office_statement(nextadate, giveposttotamt, totalprofitamt, "일계");
                                        giveposttotamt2 += giveposttotamt;
                                        totalprofitamt2 += totalprofitamt;
                                        giveposttotamt = totalprofitamt = 0;
                                    }
                                }

                                if (nextadate != "")
                                {
                                    // Comparing the first 7 characters of the yyyy-MM-dd strings
                                    // detects a change of month, and the month row is labelled
                                    // with that year-month prefix.
                                    if (Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10).Substring(0, 7) != nextadate.Substring(0, 7))
                                    {
                                        //월별계산
                                        diagram_office_statement(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, "월계");
                                        giveposttotamt3 += giveposttotamt2;
                                        totalprofitamt3 += totalprofitamt2;
                                        giveposttotamt2 = totalprofitamt2 = 0;
                                    }
                                }

                                // atype 3 and 4 are Supply payments. total_price shows the negated
                                // Supply sale_price and right_price the amount paid, so both lower
                                // the balance. Example: carry 130000, S.total_price 30000 and
                                // S.sale_price 1000 give 130000 - 30000 + (-1000) = 99000.
                                if (Oledbreader["atype"].ToString() == "3" || Oledbreader["atype"].ToString() == "4")
                                {
                                    tmp_supply_amt = ConvertInt64(Oledbreader["S.sale_price"].ToString()) * -1;
                                    tmp_right = ConvertInt64(Oledbreader["S.total_price"].ToString());
                                    carry = carry - tmp_right + tmp_supply_amt;
                                    Dr = dt.NewRow();
                                    Dr["bsdate"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                                    Dr["contents"] = kind_name;
                                    Dr["total_price"] = com_clong(tmp_supply_amt.ToString(), true);
                                    Dr["right_price"] = com_clong(tmp_right.ToString(), true);
                                    Dr["nright_price"] = com_clong(carry.ToString(), true);
                                    Dr["keyindex"] = Oledbreader["keyindex"].ToString();
                                    Dr["addinfo"] = Oledbreader["S.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                                    dt.Rows.Add(Dr);
                                }
                                else
                                {
                                    // For trades, the BuySell total raises the balance and its
                                    // right_price, the part settled with the trade, lowers it.
                                    // Example: carry 100000, total 50000 and right 20000 give
                                    // 130000.
                                    tmp_supply_amt = ConvertInt64(Oledbreader["B.total_price"].ToString()); ;
                                    tmp_right = ConvertInt64(Oledbreader["right_price"].ToString());
                                    carry = carry - tmp_right + tmp_supply_amt;
                                    Dr = dt.NewRow();
                                    Dr["bsdate"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);

                                    if (type == 1)
                                        Dr["contents"] = "상품구매";
                                    else
                                        Dr["contents"] = "상품판매";

                                    Dr["total_price"] = com_clong(tmp_supply_amt.ToString(), true);
                                    Dr["right_price"] = com_clong(tmp_right.ToString(), true);
                                    Dr["nright_price"] = com_clong(carry.ToString(), true);
                                    Dr["keyindex"] = Oledbreader["keyindex"].ToString();
                                    Dr["addinfo"] = Oledbreader["B.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');

                                    dt.Rows.Add(Dr);

                                    // An amount_option of 1, 2 or 3 becomes a label appended to
                                    // the later VAT row. Any other value is appended as it stands.
                                    tax_apply = Oledbreader["amount_option"].ToString();
                                    if (tax_apply == "1") tax_apply = "(부가세별도)";
                                    else if (tax_apply == "2") tax_apply = "(부가세포함)";
                                    else if (tax_apply == "3") tax_apply = "(면세율적용)";

                                    // These amounts are only stored here. Their rows are written
                                    // when the next transaction starts or after the loop ends.
                                    tmp_etc_amt = ConvertInt64(Oledbreader["etc_price"].ToString());
                                    tmp_sale_amt = ConvertInt64(Oledbreader["B.sale_price"].ToString());
                                    tmp_card_amt = ConvertInt64(Oledbreader["card_price"].ToString());
                                }

                                // Payments add a negative total here, so the daily total_price
                                // sums are net of payment discounts.
                                giveposttotamt += tmp_supply_amt;
                                totalprofitamt += tmp_right;
                                tmp_key = Oledbreader["keyindex"].ToString();
                                nextadate = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                            }

                            //productslist
                            if (Oledbreader["atype"].ToString() == "1" || Oledbreader["atype"].ToString() == "2")
                            {
                                // Every result row of a trade gives one product line, including
                                // the row that wrote the header. Lines with sub_type 2 or 8 are
                                // shown negative, and their tax is subtracted from the buffered
                                // VAT.
                                Dr = dt.NewRow();
                                Dr["contents"] = Oledbreader["context"].ToString();
                                if (Oledbreader["sub_type"].ToString() == "2" || Oledbreader["sub_type"].ToString() == "8")
                                {
                                    Dr["total_price"] = com_clong((Convert.ToDouble(Oledbreader["supply_price"].ToString()) * -1).ToString(), true);
                                    tmp_tax_amt -= ConvertInt64(Oledbreader["tax_price"].ToString());
                                }
                                else
                                {
                                    Dr["total_price"] = com_clong(Oledbreader["supply_price"].ToString(), true);
                                    tmp_tax_amt += ConvertInt64(Oledbreader["tax_price"].ToString());
                                }
                                dt.Rows.Add(Dr);
                            }
                        }
                        catch (Exception e1) { exception(e1.ToString()); }
                    }
                    // Closes the reader before the final flush, so the last transaction's add-on
                    // rows come after its product lines.
                    Oledbreader.Close();

                    // Writes the last transaction's buffered add-ons, since no later keyindex
                    // change flushed them.
                    if (tmp_tax_amt != 0)
                    {
                        Dr = dt.NewRow();
                        Dr["contents"] = ">>> 부가세" + tax_apply;
                        Dr["total_price"] = com_clong(tmp_tax_amt.ToString(), true);
                        dt.Rows.Add(Dr);
                    }

                    if (tmp_sale_amt != 0)
                    {
                        Dr = dt.NewRow();
                        Dr["contents"] = ">>> 할인액";
                        Dr["total_price"] = com_clong((-1 * tmp_sale_amt).ToString(), true);
                        dt.Rows.Add(Dr);
                    }
                    if (tmp_etc_amt != 0)
                    {
                        Dr = dt.NewRow();
                        Dr["contents"] = ">>> 제비용";
                        Dr["total_price"] = com_clong(tmp_etc_amt.ToString(), true);
                        dt.Rows.Add(Dr);
                    }
                    if (tmp_card_amt != 0)
                    {
                        Dr = dt.NewRow();
                        Dr["contents"] = ">>> 카드수수료";
                        Dr["total_price"] = com_clong(tmp_card_amt.ToString(), true);
                        dt.Rows.Add(Dr);
                    }

                    // preadate is still set, meaning no transaction followed the carried-forward
                    // entry. The carried-forward line is added here so it is not lost, after
                    // closing any day and month totals still open for nextadate.
                    if (preadate != "")
                    {
                        if (nextadate != "" && preadate != nextadate)
                        {
                            diagram_office_statement(nextadate, giveposttotamt, totalprofitamt, "일계");
                            giveposttotamt2 += giveposttotamt;
                            totalprofitamt2 += totalprofitamt;
                            giveposttotamt = totalprofitamt = 0;
                        }
                        if (nextadate != "" && preadate.Substring(0, 7) != nextadate.Substring(0, 7))
                        {
                            diagram_office_statement(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, "월계");
                            giveposttotamt3 += giveposttotamt2;
                            totalprofitamt3 += totalprofitamt2;
                            giveposttotamt2 = totalprofitamt2 = 0;
                        }
                        Dr = dt.NewRow();
                        Dr["bsdate"] = preadate;
                        if (type == 1)
                            Dr["contents"] = "(미지급금액 이월)";
                        else
                            Dr["contents"] = "(미수금액 이월)";
                        carry += tmp_total;
                        giveposttotamt += tmp_total;
                        Dr["right_price"] = (0).ToString();
                        Dr["nright_price"] = com_clong(carry.ToString(), true);
                        Dr["total_price"] = com_clong(tmp_total.ToString(), true);
                        nextadate = preadate;
                        preadate = "";
                        dt.Rows.Add(Dr);
                    }

                    // More than the opening-balance row means at least one entry was written, so
                    // the last open day and month are closed and a cumulative row is added. With
                    // only the opening row, no subtotal rows appear.
                    if (dt.Rows.Count >= 2)
                    {
                        diagram_office_statement(nextadate, giveposttotamt, totalprofitamt, "일계");
                        giveposttotamt2 += giveposttotamt;
                        totalprofitamt2 += totalprofitamt;
                        diagram_office_statement(nextadate.Substring(0, 7), giveposttotamt2, totalprofitamt2, "월계");

                        giveposttotamt3 += giveposttotamt2;
                        totalprofitamt3 += totalprofitamt2;
                        Dr = dt.NewRow();
                        // RowError tags the row level: "1" for a day, "11" for a month, "111" for
                        // the cumulative total. This cumulative row is built inline rather than
                        // through diagram_office_statement.
                        Dr.RowError = "111";
                        Dr["contents"] = "(누계)";
                        Dr["total_price"] = com_clong(giveposttotamt3.ToString(), true);
                        Dr["right_price"] = com_clong(totalprofitamt3.ToString(), true);
                        dt.Rows.Add(Dr);
                    }
                }
                catch (Exception e1) { exception(e1.ToString()); }
            }
            catch (Exception e2) { exception(e2.ToString()); return dt; }
            // A failure after the table was created is logged, and the partly built dt is
            // returned.
            return dt;
        }

        /// <summary>
        /// Appends one subtotal row to the shared dt. type "일계" marks a day, "월계" a month and "누계"
        /// the cumulative total, stored in RowError. da appears in the contents text, and any other
        /// type leaves RowError empty.
        /// </summary>
        private void diagram_office_statement(string da, long total, long right, string type)
        {
            try
            {
                DataRow Dr = dt.NewRow();
                if (type == "일계") Dr.RowError = "1";
                else if (type == "월계") Dr.RowError = "11";
                else if (type == "누계") Dr.RowError = "111";
                Dr["contents"] = "(" + type + ":" + da + ")";
                Dr["total_price"] = com_clong(total.ToString(), true);
                Dr["right_price"] = com_clong(right.ToString(), true);
                dt.Rows.Add(Dr);
            }
            catch (Exception e2) { exception(e2.ToString()); }
        }

        /// <summary>
        /// Like diagram_office_statement, but also writes supply, tax and sale amounts, so dt needs
        /// supply_price, tax_price and sale_price columns. If a column is missing, the indexer
        /// throws, the error is logged, and no row is added.
        /// </summary>
        private void diagram_office_statement_b(string da, long total, long right, long supply, long tax, long sale, string type)
        {
            try
            {
                DataRow Dr = dt.NewRow();
                if (type == "일계") Dr.RowError = "1";
                else if (type == "월계") Dr.RowError = "11";
                else if (type == "누계") Dr.RowError = "111";
                Dr["contents"] = "(" + type + ":" + da + ")";
                Dr["supply_price"] = com_clong(supply.ToString(), true);
                Dr["tax_price"] = com_clong(tax.ToString(), true);
                Dr["total_price"] = com_clong(total.ToString(), true);
                Dr["right_price"] = com_clong(right.ToString(), true);
                Dr["sale_price"] = com_clong(sale.ToString(), true);
                dt.Rows.Add(Dr);
            }
            catch (Exception e2) { exception(e2.ToString()); }
        }

        /// <summary>
        /// Returns the balance owed with o_num before the start of date. type 1 uses BuySell types
        /// 1 and 91 and Supply type 4; any other type uses 2, 92 and Supply type 3. The result is
        /// BuySell sums minus net Call sums minus the Supply sum.
        /// </summary>
        private long nright_carry(string o_num, string date, int type)
        {
            DateTime bsdate = Convert.ToDateTime(date);
            long carry = 0;

            long ptax_buy = 0;
            long ptax_sale = 0;
            string m_ptax = "", m_ptax_ex = "";
            string p_tax = "";
            long ptax_call_price = 0;

            if (type == 1)
            {
                m_ptax = "1";
                m_ptax_ex = "4";
                p_tax = "91";
            }
            else
            {
                m_ptax = "2";
                m_ptax_ex = "3";
                p_tax = "92";
            }

            try
            {
                Oledbcomm.Parameters.Clear();
                // OleDb binds parameters by position. Each query below has one ?, so this single
                // parameter serves all of them without clearing.
                Oledbcomm.Parameters.Add("@o_num", o_num);

                Oledbcomm.CommandText = "select sum(total_price) from BuySell where o_num=? and atype=" + m_ptax + " and adate < cdate('" + make_start(bsdate, "day") + "')";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // A sum over no rows gives DBNull, whose ToString is empty, so this check
                        // leaves the value at 0.
                        if (Oledbreader[0].ToString() != "")
                            ptax_buy = ConvertInt64(Oledbreader[0].ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }
                }
                Oledbreader.Close();

                Oledbcomm.CommandText = "select sum(total_price) from BuySell where o_num=? and atype=" + p_tax + " and adate < cdate('" + make_start(bsdate, "day") + "')";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                            ptax_buy += ConvertInt64(Oledbreader[0].ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }
                }
                Oledbreader.Close();

                // The first Call sum uses one set of call_type codes and the second uses the other
                // set; the sets swap between the two sides. ptax_call_price ends as the first sum
                // minus the second, e.g. 40000 - 5000 = 35000 subtracted from the balance.
                Oledbcomm.CommandText = "select sum(call_price) as price from Call where o_num=? and atype=" + m_ptax + " and cdate <cdate('" + make_start(bsdate, "day") + "')";

                if (m_ptax == "1")
                    Oledbcomm.CommandText += " and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
                else
                    Oledbcomm.CommandText += " and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";

                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["price"].ToString() != "")
                            ptax_call_price = ConvertInt64(Oledbreader["price"].ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }
                }
                Oledbreader.Close();

                Oledbcomm.CommandText = "select sum(call_price) as price from Call where o_num=? and atype=" + m_ptax + " and cdate <cdate('" + make_start(bsdate, "day") + "')";

                if (m_ptax == "1")
                    Oledbcomm.CommandText += " and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                else
                    Oledbcomm.CommandText += " and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";

                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["price"].ToString() != "")
                            ptax_call_price -= ConvertInt64(Oledbreader["price"].ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }
                }
                Oledbreader.Close();

                Oledbcomm.CommandText = "select sum(total_price) from Supply where o_num=? and atype=" + m_ptax_ex + " and adate < cdate('" + make_start(bsdate, "day") + "')";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                            ptax_sale = ConvertInt64(Oledbreader[0].ToString());
                    }
                    catch (Exception e1) { exception(e1.ToString()); }
                }
                Oledbreader.Close();

                // Example: trades 200000 plus carried-forward records 10000, net calls 35000 and
                // Supply 15000 give 160000. An error outside the per-row handlers is logged and
                // leaves carry at 0.
                carry = ptax_buy - ptax_call_price - ptax_sale;
            }
            catch (Exception e1) { exception(e1.ToString()); }

            return carry;
        }
    }
}
