/*
 * Builds three report tables from OleDb queries: a running statement per card company of card
 * receivables with fees and collections, a dated list of expense or receipt entries with day,
 * month and overall subtotals, and per-item totals of those entries grouped by igname. Each method
 * calls xml_load and Application.DoEvents first, then reuses the Oledbcomm command and the
 * Oledbreader member, closing each reader before the next query runs on that command. The finished
 * table is assigned to dt and returned. Summary rows are tagged through DataRow.RowError with "1",
 * "11" or "111" by level, and caught exceptions are passed as text to exception while the partly
 * built table is still returned.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;

namespace selvalin
{
    public partial class DBCONN3
    {
        /// <summary>
        /// Returns one table holding, per card company, an opening balance, one row per receivable
        /// or collection in the range with a running balance in ncom_price, three per-card summary
        /// rows, and three grand-total rows. Numbers are formatted by com_clong only at the very
        /// end, after all arithmetic on raw values is done. card1 and card2 bound an optional range
        /// over the "bacode,baname" text; when card1 is empty, every Card row is listed.
        /// </summary>
        public DataTable Db_card_statement(string date_start, string date_end, string card1, string card2)
        {
            xml_load();
            Application.DoEvents();

            DataTable dt_1; // 카드사
            DataTable dt_2;               // 카드 채권
            DataRow dr;
            string temp_price = "0";

            // Dates are swapped when given in reverse, so d1 is always the earlier one and the
            // range queries below never get an empty between.
            DateTime d1 = Convert.ToDateTime(date_start);
            DateTime d2 = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                d1 = Convert.ToDateTime(date_end);
                d2 = Convert.ToDateTime(date_start);
            }

            // temp_carry is the running balance per card; temp_carry_1, temp_carry_2 and
            // temp_car_trans total the sales, fees and collections for the current card;
            // temp_carry_5 and temp_carry_6 hold the opening debit and credit sums before d1.
            long temp_carry = 0;
            long temp_carry_1 = 0;
            long temp_carry_2 = 0;
            long temp_car_trans = 0;
            long temp_carry_5 = 0;
            long temp_carry_6 = 0;
            string[] temp_data = new string[2];

            try
            {
                // dt_1 holds the card companies to loop over; its baamount is the fallback fee
                // percentage used when a call carries no usable rate.
                dt_1 = new DataTable("card");
                dt_1.Columns.Add("num");
                dt_1.Columns.Add("baname");
                dt_1.Columns.Add("baamount");

                // dt_2 is a scratch table for one card's in-range entries; it is cleared after
                // each card's summary rows so the next card starts empty.
                dt_2 = new DataTable("middle");
                dt_2.Columns.Add("baname");
                dt_2.Columns.Add("date");
                dt_2.Columns.Add("price");
                dt_2.Columns.Add("card_per");
                dt_2.Columns.Add("keyindex");
                dt_2.Columns.Add("office");
                dt_2.Columns.Add("i_num");
                dt_2.Columns.Add("itype");
                dt_2.Columns.Add("iuact");
                dt_2.Columns.Add("call_num");
                dt_2.Columns.Add("u_num");

                // Every value is stored as text because the columns are added without types;
                // ncom_price is the balance after the row, com_price is the fee or the collected
                // amount, and check marks collection rows for the later memo lookup.
                dt = new DataTable("final");                    // 완성된 테이블
                dt.Columns.Add("baname");
                dt.Columns.Add("date");
                dt.Columns.Add("total_price");
                dt.Columns.Add("com_price");
                dt.Columns.Add("ncom_price");
                dt.Columns.Add("memo");
                dt.Columns.Add("uname");
                dt.Columns.Add("keyindex");
                dt.Columns.Add("check");
     
                // A leading row with num "0" makes the loop also gather entries whose ref_num is
                // 0; those rows keep an empty baname because the copy below skips "0".
                dr = dt_1.NewRow();
                dr["num"] = "0";
                dr["baname"] = "";
                dt_1.Rows.Add(dr);

                Oledbcomm.CommandText = "select num,baname,baamount from Card ";
                if (card1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@card1", card1);
                    Oledbcomm.Parameters.Add("@card2", card2);
                    // The filter compares the concatenation bacode+','+baname, so card1 and card2
                    // must be given in that same "code,name" form for the between to match.
                    Oledbcomm.CommandText += "where bacode+','+baname between @card1 and @card2";
                }

                Oledbadapter.SelectCommand = Oledbcomm;
                // Fill appends after the seeded "0" row, so dt_1 always has at least one row even
                // when the Card query returns none.
                Oledbadapter.Fill(dt_1);

                // 해당되는 카드사 갯수만큼 반복
                for (int i = 0; i < dt_1.Rows.Count; i++)
                {
                    // ========================== 전일이월 ==========================================
                    Oledbcomm.CommandText = "select sum(call_price) as price from Call where atype in (2,3) and call_type=31 and out_num='" + dt_1.Rows[i]["num"].ToString() + "' and cdate < cdate('" + make_start(d1, "dau") + "')";

                    // Opening debit part one: the sum of call_price over calls with atype 2 or 3
                    // and call_type 31 against this card dated before the start. A sum query
                    // yields one row, and a null sum reads as "" and becomes 0.
                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["price"].ToString() != "")
                            {
                                temp_carry_5 = ConvertInt64(Oledbreader["price"].ToString());
                            }
                            else
                            {
                                temp_carry_5 = 0;
                            }
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }

                    // The reader must be closed before Oledbcomm runs the next query, since the
                    // same command object is reused throughout.
                    Oledbreader.Close();

                    // Opening debit part two: earlier carry-over entries (keyindex -1, iuact 2)
                    // for this card are added onto temp_carry_5 rather than replacing it.
                    Oledbcomm.CommandText = "select sum(total_price) as carry from Inout where ref_num=" + dt_1.Rows[i]["num"].ToString() + " and adate < cdate('" + make_start(d1, "day") + "') and ";
                    Oledbcomm.CommandText += "igname='카드채권' and keyindex=-1 and itype=2 and iuact=2";

                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["carry"].ToString() != "")
                            {
                                temp_carry_5 += ConvertInt64(Oledbreader["carry"].ToString());
                            }
                            else
                            {
                                temp_carry_5 = temp_carry_5;
                            }
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }

                    Oledbreader.Close();
                    // Opening credit: the sum of collections (iuact 3) before the start, later
                    // subtracted from the debit side to give the carried balance.
                    Oledbcomm.CommandText = "select sum(total_price) as rights from Inout where ref_num=" + dt_1.Rows[i]["num"].ToString() + " and adate < cdate('" + make_start(d1, "day") + "') and ";
                    Oledbcomm.CommandText += "igname='카드채권' and itype=2 and iuact=3";

                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["rights"].ToString() != "")
                            {
                                temp_carry_6 = ConvertInt64(Oledbreader["rights"].ToString());
                            }
                            else
                                temp_carry_6 = 0;
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }

                    Oledbreader.Close();
                    // =========================================== 만들기 ============================================
                    Oledbcomm.CommandText = "select keyindex,ref_num,adate,total_price,i_num,itype,iuact,call_num,u_num from Inout LEFT OUTER JOIN (select num,u_num From Call) AS urs ON urs.num=Inout.Call_num  where igname='카드채권' and itype=2 and (iuact=2 or iuact=3) ";
                    // Lists this card's receivable (iuact 2) and collection (iuact 3) entries
                    // inside the range, ordered by date and keyindex so the running balance
                    // follows time order; the left join brings u_num from the matching Call row
                    // when there is one.
                    Oledbcomm.CommandText += " and ref_num=" + dt_1.Rows[i]["num"].ToString() + " and adate between cdate('" + make_start(d1, "day") + "') and cdate('" + make_end(d2, "day") + "') order by adate,keyindex";
                    Oledbreader = Oledbcomm.ExecuteReader();

                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // A failing row is reported through exception and skipped, so the
                            // other entries of the card still appear.
                            dr = dt_2.NewRow();
                            dr["baname"] = Oledbreader["ref_num"];
                            // Column 2 is adate; formatting it with the "u" pattern and keeping 10
                            // characters yields a yyyy-MM-dd string, independent of the current
                            // culture.
                            dr["date"] = Oledbreader.GetDateTime(2).ToString("u").Substring(0, 10);
                            dr["price"] = Oledbreader["total_price"];
                            dr["card_per"] = "";
                            dr["keyindex"] = Oledbreader["keyindex"];
                            dr["office"] = "";
                            dr["i_num"] = Oledbreader["i_num"];
                            dr["itype"] = Oledbreader["itype"];
                            dr["iuact"] = Oledbreader["iuact"];
                            dr["call_num"] = Oledbreader["call_num"];
                            dr["u_num"] = Oledbreader["u_num"];
                            dt_2.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }

                    Oledbreader.Close();
                    // The running balance restarts at zero for each card and is then seeded by the
                    // opening row below.
                    temp_carry = 0;
                    // Each entry falls into one of three cases: carry-over (keyindex -1),
                    // collection (iuact 3), or a receivable whose linked call decides whether it
                    // is shown.
                    for (int j = 0; j < dt_2.Rows.Count; j++)
                    {
                        bool use_query = false;

                        // The opening-balance row is emitted just once, before the first entry,
                        // and only for cards that have entries in the range; cards with no entries
                        // produce no rows at all.
                        if (j == 0 && dt_2.Rows.Count != 0)
                        {
                            dr = dt.NewRow();
                            if (dt_2.Rows[j]["baname"].ToString() != "0")
                            {
                                dr["baname"] = dt_2.Rows[j]["baname"];
                            }
                            // The opening row's date is d1 in the culture's default text cut to 10
                            // characters, not the yyyy-MM-dd form used for entry rows.
                            dr["date"] = d1.ToString().Substring(0, 10);
                            dr["total_price"] = "";
                            dr["com_price"] = "";
                            // Example: earlier debits of 120000 and earlier collections of 80000
                            // give an opening balance of 40000, which also becomes the starting
                            // temp_carry.
                            dr["ncom_price"] = temp_carry_5 - temp_carry_6;
                            dr["memo"] = "(전일이월)";
                            dr["keyindex"] = "";
                            dr["check"] = "false";
                            dt.Rows.Add(dr);
                            temp_carry += temp_carry_5 - temp_carry_6;
                        }

                        if (dt_2.Rows[j]["keyindex"].ToString() == "-1")
                        {
                            dr = dt.NewRow();
                            if (dt_2.Rows[j]["baname"].ToString() != "0")
                            {
                                dr["baname"] = dt_2.Rows[j]["baname"];
                            }
                            dr["date"] = dt_2.Rows[j]["date"].ToString();
                            dr["total_price"] = dt_2.Rows[j]["price"];
                            dr["com_price"] = "0";
                            // Carry-over entries raise the balance by their full amount with no
                            // fee and count toward the sales total but not toward collections.
                            dr["ncom_price"] = temp_carry + ConvertInt64(dt_2.Rows[j]["price"].ToString());
                            dr["memo"] = "초기이월";
                            dr["keyindex"] = "";
                            dr["check"] = "false";
                            dt.Rows.Add(dr);
                            temp_carry += ConvertInt64(dt_2.Rows[j]["price"].ToString());
                            temp_carry_1 += ConvertInt64(dt_2.Rows[j]["price"].ToString());
                            temp_carry_2 = temp_carry_2;
                            temp_car_trans = temp_car_trans;
                        }
                        else if (dt_2.Rows[j]["itype"].ToString() == "2" && dt_2.Rows[j]["iuact"].ToString() == "3")   // 수금
                        {
                            dr = dt.NewRow();
                            if (dt_2.Rows[j]["baname"].ToString() != "0")
                            {
                                dr["baname"] = dt_2.Rows[j]["baname"];
                            }
                            dr["date"] = dt_2.Rows[j]["date"].ToString();
                            dr["total_price"] = "0";
                            // For a collection the amount goes into com_price and total_price is
                            // 0; the balance drops by the amount and the amount adds to the
                            // collections total.
                            dr["com_price"] = dt_2.Rows[j]["price"];
                            dr["ncom_price"] = temp_carry - ConvertInt64(dt_2.Rows[j]["price"].ToString());
                            // The memo holds i_num and check is "true", so the final pass looks
                            // the number up in Item rather than Office.
                            dr["memo"] = dt_2.Rows[j]["i_num"].ToString();
                            dr["keyindex"] = dt_2.Rows[j]["keyindex"];
                            dr["check"] = "true";
                            dt.Rows.Add(dr);
                            temp_carry -= ConvertInt64(dt_2.Rows[j]["price"].ToString());
                            temp_carry_1 = temp_carry_1;
                            temp_carry_2 = temp_carry_2;
                            temp_car_trans += ConvertInt64(dt_2.Rows[j]["price"].ToString());
                        }
                        else
                        {
                            // For an entry linked to a call, the call's keyindex replaces the
                            // entry's own, and the call's atype decides inclusion: atype 2 or 3
                            // keeps the row, any other atype sets use_query and drops the row from
                            // both the listing and the totals.
                            if (dt_2.Rows[j]["call_num"].ToString() != "")
                            {
                                Oledbcomm.CommandText = "select keyindex,atype from Call where Call.num=" + dt_2.Rows[j]["call_num"].ToString();
                                Oledbreader = Oledbcomm.ExecuteReader();

                                while (Oledbreader.Read())
                                {
                                    try
                                    {
                                        dt_2.Rows[j]["keyindex"] = Oledbreader["keyindex"];

                                        if (Oledbreader["atype"].ToString() == "2" || Oledbreader["atype"].ToString() == "3")
                                            use_query = false;
                                        else
                                            use_query = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        exception(ex.ToString());
                                    }
                                }

                                Oledbreader.Close();
                            }

                            // Entries with no call_num skip the lookup, leave use_query false and
                            // are therefore always listed.
                            if (!use_query)
                            {
                                dr = dt.NewRow();
                                if (dt_2.Rows[j]["baname"].ToString() != "0")
                                {
                                    dr["baname"] = dt_2.Rows[j]["baname"];
                                }
                                dr["date"] = dt_2.Rows[j]["date"].ToString();

                                // The fee first comes from BuySell.card_price for the keyindex; a
                                // blank card_price gives a fee of 0.
                                if (dt_2.Rows[j]["keyindex"].ToString() != "")
                                {
                                    Oledbcomm.CommandText = "select card_price from BuySell where keyindex=" + ConvertInt64(dt_2.Rows[j]["keyindex"].ToString());

                                    Oledbreader = Oledbcomm.ExecuteReader();

                                    while (Oledbreader.Read())
                                    {
                                        try
                                        {
                                            if (Oledbreader["card_price"].ToString() != "")
                                            {
                                                temp_price = Oledbreader["card_price"].ToString();
                                            }
                                            else
                                            {
                                                temp_price = "0";
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            exception(ex.ToString());
                                        }
                                    }

                                    Oledbreader.Close();
                                }

                                // When a call is linked, its data overrides the BuySell fee: o_num
                                // becomes the memo, and the fee is recomputed as a percentage of
                                // the entry amount.
                                if (dt_2.Rows[j]["call_num"].ToString() != "")
                                {
                                Oledbcomm.CommandText = "select o_num,call_option from Call where num=" + dt_2.Rows[j]["call_num"].ToString();
                                Oledbreader = Oledbcomm.ExecuteReader();

                                while (Oledbreader.Read())
                                {
                                    try
                                    {
                                        if (Oledbreader["o_num"].ToString() != "")
                                        {
                                            dr["memo"] = Oledbreader["o_num"];
                                        }

                                        // A call_option with exactly six comma-separated fields
                                        // supplies the rate in its sixth field; example: amount
                                        // 10000 and field " 3.5" give 10000 × 0.035 = 350 as the
                                        // fee.
                                        if (Oledbreader["call_option"].ToString().Split(',').Length == 6)
                                        {
                                            try
                                            {
                                                temp_data = Oledbreader["call_option"].ToString().Split(',');
                                                temp_price = ConvertInt64((double)(ConvertInt64(dt_2.Rows[j]["price"].ToString()) * (Convert.ToSingle(temp_data[5].Trim()) / 100))).ToString();
                                            }
                                            catch
                                            {
                                                // If the sixth field cannot be parsed, the card
                                                // company's baamount percentage is used instead, as
                                                // it is for options that do not have six fields.
                                                temp_price = ConvertInt64((double)(ConvertInt64(dt_2.Rows[j]["price"].ToString()) * (Convert.ToSingle(dt_1.Rows[i]["baamount"].ToString()) / 100))).ToString();
                                            }
                                        }
                                        else
                                        {
                                            temp_price = ConvertInt64((double)(ConvertInt64(dt_2.Rows[j]["price"].ToString()) * (Convert.ToSingle(dt_1.Rows[i]["baamount"].ToString()) / 100))).ToString();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        exception(ex.ToString());
                                    }
                                }

                                Oledbreader.Close();
                                }
                                dr["total_price"] = dt_2.Rows[j]["price"];
                                dr["com_price"] = temp_price;

                                // Balance after a receivable is previous balance plus amount minus
                                // fee; example: 40000 + 10000 − 350 = 49650.
                                dr["ncom_price"] = temp_carry + ConvertInt64(dt_2.Rows[j]["price"].ToString()) - ConvertInt64(temp_price);
                                dr["keyindex"] = dt_2.Rows[j]["keyindex"];
                                dr["check"] = "false";
                                // uname temporarily holds the user number from the joined Call
                                // row; the final pass replaces it with the user's name.
                                dr["uname"] = dt_2.Rows[j]["u_num"];
                                dt.Rows.Add(dr);
                                // The amount adds to the sales total and the fee to the fee total,
                                // while the collections total is left unchanged.
                                temp_carry = temp_carry + ConvertInt64(dt_2.Rows[j]["price"].ToString()) - ConvertInt64(temp_price);
                                temp_carry_1 += ConvertInt64(dt_2.Rows[j]["price"].ToString());
                                temp_carry_2 += ConvertInt64(temp_price);
                                temp_car_trans = temp_car_trans;
                            }
                        }
                    }

                    // ============== 시트합계 ================
                    if (dt_2.Rows.Count != 0)
                    {
                        // Three per-card summary rows follow the card's entries:
                        // sales/receivables, fees, and collections, each tagged with RowError "1"
                        // and left without baname or date.
                        dr = dt.NewRow();
                        dr["total_price"] = temp_carry_1;
                        dr.RowError = "1";
                        dr["memo"] = "(매출/수금 합계)";
                        dt.Rows.Add(dr);

                        dr = dt.NewRow();
                        dr["com_price"] = temp_carry_2;
                        dr.RowError = "1";
                        dr["memo"] = "(수수료 합계)";
                        dt.Rows.Add(dr);

                        dr = dt.NewRow();
                        dr.RowError = "1";
                        dr["com_price"] = temp_car_trans;
                        dr["memo"] = "(결제액 합계)";
                        dt.Rows.Add(dr);

                        // Accumulators and the scratch table are reset only when the card had
                        // entries; otherwise they are still zero from the previous reset.
                        dt_2.Rows.Clear();
                        temp_carry_1 = 0;
                        temp_carry_2 = 0;
                        temp_car_trans = 0;
                        temp_carry = 0;
                        temp_carry_5 = 0;
                        temp_carry_6 = 0;
                    }
                }

                // ============== 누계 ================
                if (dt.Rows.Count != 0)
                {
                    // The grand totals are rebuilt from the per-card summary rows rather than
                    // carried through the loop, so only rows that made it into dt are counted.
                    temp_carry_1 = 0;
                    temp_carry_2 = 0;
                    temp_car_trans = 0;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Summary rows are recognised by having both baname and date empty; rows
                        // for the seeded "0" card also lack baname but always carry a date, so
                        // they are not counted.
                        if (dt.Rows[i]["baname"].ToString() == "" && dt.Rows[i]["date"].ToString() == "")
                        {
                            // Matching is by exact memo text, so these labels must stay identical
                            // to the ones written in the per-card summary rows.
                            if (dt.Rows[i]["memo"].ToString() == "(매출/수금 합계)")
                            {
                                temp_carry_1 += ConvertInt64(dt.Rows[i]["total_price"].ToString());
                            }
                            else if (dt.Rows[i]["memo"].ToString() == "(수수료 합계)")
                            {
                                temp_carry_2 += ConvertInt64(dt.Rows[i]["com_price"].ToString());
                            }
                            else if (dt.Rows[i]["memo"].ToString() == "(결제액 합계)")
                            {
                                temp_car_trans += ConvertInt64(dt.Rows[i]["com_price"].ToString());
                            }
                        }
                    }

                    dr = dt.NewRow();
                    // Grand-total rows are tagged "11" to set them apart from the per-card "1"
                    // rows.
                    dr.RowError = "11";
                    dr["total_price"] = temp_carry_1;
                    dr["memo"] = "(매출/수금 누계)";
                    dt.Rows.Add(dr);

                    dr = dt.NewRow();
                    dr.RowError = "11";
                    dr["com_price"] = temp_carry_2;
                    dr["memo"] = "(수수료 누계)";
                    dt.Rows.Add(dr);

                    dr = dt.NewRow();
                    dr.RowError = "11";
                    dr["com_price"] = temp_car_trans;
                    dr["memo"] = "(결제액 누계)";
                    dt.Rows.Add(dr);

                    // A final pass turns stored numbers into names and formats the amounts; it
                    // also walks the summary rows, which have empty fields and so skip the
                    // lookups.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["uname"].ToString() != "")
                        {
                            // A user number of "0" is shown as blank instead of being looked up.
                            if (dt.Rows[i]["uname"].ToString() != "0")
                            {
                                Oledbcomm.CommandText = "select uname from Users where num=" + dt.Rows[i]["uname"].ToString();

                                Oledbreader = Oledbcomm.ExecuteReader();

                                while (Oledbreader.Read())
                                {
                                    try
                                    {
                                        if (Oledbreader[0].ToString() != "")
                                        {
                                            dt.Rows[i]["uname"] = Oledbreader[0];
                                        }
                                        else
                                        {
                                            dt.Rows[i]["uname"] = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        exception(ex.ToString());
                                    }
                                }

                                Oledbreader.Close();
                            }
                            else
                            {
                                dt.Rows[i]["uname"] = "";
                            }
                        }

                        // baname still holds the card number here; rows for the seeded "0" card
                        // were left blank and are not looked up.
                        if (dt.Rows[i]["baname"].ToString() != "")
                        {
                            Oledbcomm.CommandText = "select baname from Card where num=" + dt.Rows[i]["baname"].ToString();

                            Oledbreader = Oledbcomm.ExecuteReader();

                            while (Oledbreader.Read())
                            {
                                try
                                {
                                    if (Oledbreader["baname"].ToString() != "")
                                    {
                                        dt.Rows[i]["baname"] = Oledbreader["baname"];
                                    }
                                    else
                                    {
                                        dt.Rows[i]["baname"] = "";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    exception(ex.ToString());
                                }
                            }

                            Oledbreader.Close();
                        }

                        // Only memos that start with a digit are looked up, so label memos
                        // beginning with "(" stay as they are.
                        if (dt.Rows[i]["memo"].ToString() != "" && Char.IsNumber(dt.Rows[i]["memo"].ToString(), 0))
                        {
                            // Receivable rows (check "false") hold an o_num to resolve through
                            // Office, where "0" becomes blank; collection rows hold an i_num
                            // resolved through Item. A number with no match keeps its digits.
                            if (dt.Rows[i]["check"].ToString() == "false")
                            {
                                if (dt.Rows[i]["memo"].ToString() == "0")
                                {
                                    dt.Rows[i]["memo"] = "";
                                }
                                else
                                {
                                    Oledbcomm.CommandText = "select onames from Office where num=" + dt.Rows[i]["memo"].ToString();

                                    Oledbreader = Oledbcomm.ExecuteReader();

                                    while (Oledbreader.Read())
                                    {
                                        try
                                        {
                                            if (Oledbreader["onames"].ToString() != "")
                                            {
                                                dt.Rows[i]["memo"] = Oledbreader["onames"];
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            exception(ex.ToString());
                                        }
                                    }

                                    Oledbreader.Close();
                                }
                            }
                            else
                            {
                                Oledbcomm.CommandText = "select iuname from Item where num=" + dt.Rows[i]["memo"].ToString();

                                Oledbreader = Oledbcomm.ExecuteReader();

                                while (Oledbreader.Read())
                                {
                                    try
                                    {
                                        if (Oledbreader["iuname"].ToString() != "")
                                        {
                                            dt.Rows[i]["memo"] = Oledbreader["iuname"];
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        exception(ex.ToString());
                                    }
                                }

                                Oledbreader.Close();
                            }
                        }

                        // Formatting with com_clong happens last so that every earlier sum and
                        // balance works on unformatted numbers.
                        dt.Rows[i]["total_price"] = com_clong(dt.Rows[i]["total_price"].ToString(), true);
                        dt.Rows[i]["com_price"] = com_clong(dt.Rows[i]["com_price"].ToString(), true);
                        dt.Rows[i]["ncom_price"] = com_clong(dt.Rows[i]["ncom_price"].ToString(), true);
                    }
                }
            
            // The check column only served the memo lookup and is removed before the table is
            // returned; if an exception occurs earlier, this step is skipped and the column
            // remains.
            dt.Columns.Remove("check");                                 // 체크 여부 항목 삭제
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return dt;
        }

        /// <summary>
        /// Returns the Inout entries in the date range as a dated list, either expenses (choice
        /// "0", iuact 1) or receipts (any other choice, iuact 7), optionally limited to an igname
        /// range. A day subtotal is inserted when the date changes, a month subtotal when the
        /// yyyy-MM prefix changes, and after the last row one closing day, month and cumulative row
        /// is appended.
        /// </summary>
        public DataTable Db_expense_earning(string date_start, string date_end, string choice, string igname1, string igname2)
        {
            //날짜, 그룹, 항목, 내역, 지출, 수령, 비고
            
            xml_load();
            Application.DoEvents();

            // date_temp and month_temp hold the previous row's date and month; empty means no row
            // has been seen yet, which suppresses a subtotal before the first row.
            string query = "";
            string date_temp = "";
            string month_temp = "";

            // money_1 and money_2 are the current row's expense and receipt amounts; money_3/4
            // accumulate the day, money_5/6 the month, and money_7/8 the whole range, each pair
            // rolling into the next level when that level closes.
            long money_1 = 0;
            long money_2 = 0;
            long money_3 = 0;
            long money_4 = 0;
            long money_5 = 0;
            long money_6 = 0;
            long money_7 = 0;
            long money_8 = 0;

            try
            {
                money_8 = money_7 = money_6 = money_5 = money_4 = money_3 = money_2 = money_1 = 0;

                query = "select adate,igname,total_price,keyindex,iuname,ref_num,addinfo, ";
                // ref_name takes the Office name when the item's irelative is 2, the User name
                // when it is 3; both joins use io.ref_num, so irelative decides which table's
                // match is meaningful.
                query += "IIF((irelative=2),onames,(IIF((irelative=3),uname))) AS ref_name ";
                query += "from ((Inout AS io ";
                query += "LEFT OUTER JOIN (SELECT im.num,iuname,irelative FROM Item AS im) AS im ON im.num=io.i_num) ";
                query += "LEFT OUTER JOIN (SELECT oc.num,onames FROM Office AS oc) AS oc ON oc.num=io.ref_num) ";
                query += "LEFT OUTER JOIN (SELECT us.num,uname FROM Users AS us) AS us ON us.num=io.ref_num ";
                query += "where ";
                query += "(adate between cdate('" + make_start(Convert.ToDateTime(date_start), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date_end), "day") + "')) ";
                
                // Any choice other than "0" selects receipts, not only "1".
                if (choice == "0")  // 지출
                {
                    query += " AND iuact=1 ";
                }
                else     // 수령
                {
                    query += " AND iuact=7 ";
                }

                if (igname1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@igname1", igname1);
                    Oledbcomm.Parameters.Add("@igname2", igname2);
                    query += " AND igname between @igname1 and @igname2 ";
                }
                // Ordering by date first is required because the subtotal logic only compares each
                // row with the one before it.
                query += "order by adate,keyindex ";

                dt = new DataTable("ex_ear");

                dt.Columns.Add("date");
                dt.Columns.Add("igname");
                dt.Columns.Add("iname");
                dt.Columns.Add("refname");
                dt.Columns.Add("minus");
                dt.Columns.Add("plus");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");

                Oledbcomm.CommandText = query;

                Oledbreader = Oledbcomm.ExecuteReader();

                DataRow dr;
                DataRow dr_sum;

                while (Oledbreader.Read())
                {
                    try
                    {
                        dr = dt.NewRow();
                        // adate formatted with "u" and cut to 10 characters gives yyyy-MM-dd,
                        // whose first 7 characters are used as the month key.
                        dr["date"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        dr["igname"] = Oledbreader["igname"];
                        dr["keyindex"] = Oledbreader["keyindex"];
                        dr["iname"] = Oledbreader["iuname"];
                        dr["refname"] = Oledbreader["ref_name"];

                        // Only one of money_1 or money_2 is ever assigned, so the other stays 0
                        // and each row shows its amount in just one of the two columns.
                        if (choice == "0")
                        {
                            money_1 = ConvertInt64(Oledbreader["total_price"].ToString());
                        }
                        else
                        {
                            money_2 = ConvertInt64(Oledbreader["total_price"].ToString());
                        }

                        dr["minus"] = com_clong(money_1.ToString(), true);
                        dr["plus"] = com_clong(money_2.ToString(), true);
                        // Line breaks in addinfo become spaces so the memo stays on one line.
                        dr["memo"] = Oledbreader["addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');

                        // 일계
                        if (date_temp != "" && date_temp != dr["date"].ToString())
                        {
                            // The finished day rolls into the month before the day row is written;
                            // the day check runs before the month check so the month total already
                            // includes that day.
                            money_5 += money_3;
                            money_6 += money_4;

                            dr_sum = dt.NewRow();
                            dr_sum["iname"] = "(일계:" + date_temp + ")";
                            dr_sum["minus"] = com_clong(money_3.ToString(), true);
                            dr_sum["plus"] = com_clong(money_4.ToString(), true);
                            dr_sum.RowError = "1";
                            dt.Rows.Add(dr_sum);

                            money_3 = 0;
                            money_4 = 0;
                        }

                        // 월계
                        if (month_temp != "" && month_temp != dr["date"].ToString().Substring(0, 7))
                        {
                            // Example: 03-31 with 100 then 04-01 with 200 first closes the day
                            // 03-31 at 100, then the month 03 at 100, and only then adds the 04-01
                            // row.
                            money_7 += money_5;
                            money_8 += money_6;

                            dr_sum = dt.NewRow();
                            dr_sum["iname"] = "(월계:" + month_temp + ")";
                            dr_sum["minus"] = com_clong(money_5.ToString(), true);
                            dr_sum["plus"] = com_clong(money_6.ToString(), true);
                            // RowError "1" marks day rows, "11" month rows and "111" the
                            // cumulative row.
                            dr_sum.RowError = "11";
                            dt.Rows.Add(dr_sum);

                            money_5 = 0;
                            money_6 = 0;
                        }

                        // The previous-date markers and day sums are updated only after any
                        // subtotal rows, so the current row starts the new day and month.
                        date_temp = dr["date"].ToString();
                        month_temp = dr["date"].ToString().Substring(0, 7);
                        money_3 += money_1;
                        money_4 += money_2;
                        // A failing row is reported through exception and neither added nor
                        // counted, leaving the markers at the previous row.
                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();

                // Closing rows are added only when something was listed; continuing the example,
                // they read day 200, month 200 and cumulative 300.
                if (dt.Rows.Count != 0)
                {
                    money_5 += money_3;
                    money_6 += money_4;

                    dr = dt.NewRow();
                    dr["iname"] = "(일계:" + date_temp + ")";
                    dr["minus"] = com_clong(money_3.ToString(), true);
                    dr["plus"] = com_clong(money_4.ToString(), true);
                    dr.RowError = "1";
                    dt.Rows.Add(dr);

                    money_7 += money_5;
                    money_8 += money_6;

                    dr = dt.NewRow();
                    dr["iname"] = "(월계:" + month_temp + ")";
                    dr["minus"] = com_clong(money_5.ToString(), true);
                    dr["plus"] = com_clong(money_6.ToString(), true);
                    dr.RowError = "11";
                    dt.Rows.Add(dr);

                    dr = dt.NewRow();
                    dr["iname"] = "(누계)";
                    dr["minus"] = com_clong(money_7.ToString(), true);
                    dr["plus"] = com_clong(money_8.ToString(), true);
                    dr.RowError = "111";
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return dt;
        }
        /// <summary>
        /// Returns one row per item number used by Inout entries in the date range, with the summed
        /// total_price, grouped by igname with a subtotal row after each group and a cumulative row
        /// at the end. choice "1" selects receipts (iuact 7), anything else expenses (iuact 1);
        /// igname1 and igname2 optionally limit the igname range.
        /// </summary>
        public DataTable Db_expense_earning_total(string date_start, string date_end, string choice, string igname1, string igname2)
        {
            xml_load();
            Application.DoEvents();

            DataRow dr;
            string query = "";

            long iuact = 1;
            long temp_money = 0;
            long temp_money_1 = 0;
            string temp_where = "";

            try
            {
                // temp_where ends in "and" so it can be placed straight before the date condition,
                // and stays empty when no igname range is given.
                if (igname1.Trim() != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@ig1", igname1);
                    Oledbcomm.Parameters.Add("@ig2", igname2);
                    temp_where = " igname between @ig1 and @ig2 and ";
                }

                if (choice == "1")
                {
                    iuact = 7;
                }

                dt = new DataTable("final");
                dt.Columns.Add("_num");
                dt.Columns.Add("igname");
                dt.Columns.Add("iname");
                dt.Columns.Add("result_price");

                // The distinct list fixes one row per item number and igname, ordered by igname so
                // that rows of the same group are adjacent for the subtotal pass.
                query = "select distinct i_num,igname from Inout where iuact=" + iuact + " and " + temp_where;
                // The start is cut to its date part (10 characters) and the end to date and time
                // (19 characters) of the "u" pattern, so the whole end day is inside the range.
                query += "(adate between cdate('" + make_start(Convert.ToDateTime(date_start), "day").ToString("u").Substring(0, 10) + "') and cdate('" + make_end(Convert.ToDateTime(date_end), "day").ToString("u").Substring(0, 19) + "')) ";
                query += "Order by igname";

                Oledbcomm.CommandText = query;

                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        dr = dt.NewRow();
                        dr["_num"] = Oledbreader["i_num"].ToString();
                        dr["igname"] = Oledbreader["igname"].ToString();
                        dr["iname"] = "";
                        // result_price starts at "0" so an item with no matching sum still shows
                        // zero.
                        dr["result_price"] = "0";
                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();

                // Sums are grouped only by i_num, so an item number that appears under two ignames
                // gets the same total on both rows.
                query = "select i_num,sum(total_price) as total_price from Inout where iuact=" + iuact + " and " + temp_where;
                query += "(adate between cdate('" + make_start(Convert.ToDateTime(date_start), "day").ToString("u").Substring(0, 10) + "') and cdate('" + make_end(Convert.ToDateTime(date_end), "day").ToString("u").Substring(0, 19) + "')) ";
                query += "Group by i_num";

                Oledbcomm.CommandText = query;

                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        // Each sum is copied to the first row with the same item number; the break
                        // stops at the first match.
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            if (dt.Rows[j]["_num"].ToString() == Oledbreader["i_num"].ToString())
                            {
                                dt.Rows[j]["result_price"] = Oledbreader["total_price"].ToString();
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();

                // dt.Rows.Count is read on every pass, so rows inserted inside the loop are taken
                // into account.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // igname1 is reused as the previous row's group; the first row takes the else
                    // path and sets it, and a subtotal is inserted only when a later row's group
                    // differs.
                    if (i != 0 && igname1!= dt.Rows[i]["igname"].ToString())
                    {
                        dr = dt.NewRow();
                        dr.RowError = "1";
                        // The subtotal label names the previous group and is read before the
                        // insert, while dt.Rows[i-1] still points at that group's last row.
                        dr["iname"] = "(그룹별 합계:" + dt.Rows[i - 1]["igname"].ToString() + ")";
                        dr["result_price"] = com_clong(temp_money.ToString(), true);

                        string[] iname_list;
                        // Elements 0 and 2 of the array from get_item replace the item number and
                        // fill iname.
                        iname_list = get_item(dt.Rows[i]["_num"].ToString());

                        dt.Rows[i]["_num"] = iname_list[0];
                        dt.Rows[i]["iname"] = iname_list[2];

                        igname1 = dt.Rows[i]["igname"].ToString();
                        temp_money = 0;
                        // The new group's running sum restarts at this row's amount, while the
                        // cumulative total keeps growing.
                        temp_money = ConvertInt64(dt.Rows[i]["result_price"].ToString());
                        temp_money_1 += ConvertInt64(dt.Rows[i]["result_price"].ToString());
                        dt.Rows[i]["result_price"] = com_clong(dt.Rows[i]["result_price"].ToString(), true);
                        // Inserting at i moves the current row to i+1, and the extra increment
                        // steps past it so it is not handled twice. Example: A 100, A 200, B 50
                        // gives A 100, A 200, subtotal 300, B 50, then a final subtotal of 50 and
                        // a cumulative total of 350.
                        dt.Rows.InsertAt(dr, i);
                        i++;
                    }
                    else
                    {
                        string[] iname_list;
                        iname_list = get_item(dt.Rows[i]["_num"].ToString());

                        dt.Rows[i]["_num"] = iname_list[0];
                        dt.Rows[i]["iname"] = iname_list[2];

                        igname1 = dt.Rows[i]["igname"].ToString();
                        // Within a group the amount adds to both the group sum and the cumulative
                        // total before being formatted.
                        temp_money += ConvertInt64(dt.Rows[i]["result_price"].ToString());
                        temp_money_1 += ConvertInt64(dt.Rows[i]["result_price"].ToString());
                        dt.Rows[i]["result_price"] = com_clong(dt.Rows[i]["result_price"].ToString(), true);
                    }
                }

                // The last group's subtotal and the cumulative row are added after the loop, and
                // only when there are rows.
                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["iname"] = "(그룹별 합계:" + dt.Rows[dt.Rows.Count - 1]["igname"].ToString() + ")";
                    dr["result_price"] = com_clong(temp_money.ToString(), true);
                    dt.Rows.Add(dr);

                    dr = dt.NewRow();
                    dr.RowError = "11";
                    dr["iname"] = "(누계)";
                    dr["result_price"] = com_clong(temp_money_1.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return dt;
        }
    }
}
