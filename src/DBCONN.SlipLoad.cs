/*
 * Loads and saves the parts of one slip (trade header, product lines, payments, other entries) and
 * computes cash and bank-account balances from the Call table. All methods share the Oledbcomm
 * command and Oledbreader reader fields, and most read rows for the current keyindex field. The
 * readers copy columns into a string array or a new DataTable stored in dt, close the reader, and
 * then turn numbers into names through get_office, get_user, get_bank, get_card, get_item and
 * get_item_realation. Parameterised commands clear Parameters first and add values in placeholder
 * order, because OleDb binds them by position. In every method but the last, errors go to
 * exception and the caller gets whatever was filled so far.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Globalization;


namespace selvalin
{
    public partial class DBCONN
    {
        //매출가능금액 확인을 위해서 입력된 현금입출금 확인
        public long cash_now()
        {
            // Stays 0 when Call has no rows. SUM over no rows returns Null, which reads back as an
            // empty string and is skipped below.
            long max_int = 0;
            try
            {
                // Types 1 and 12 count as money in, types 2 and 11 as money out, and every other
                // type adds 0. Example: rows (1, 5000), (2, 2000), (12, 1000) and (21, 9000) give
                // 5000 - 2000 + 1000 + 0 = 4000.
                Oledbcomm.CommandText = "select SUM(IIF((call_type in (1,12)),call_price,IIF((call_type in (2,11)),call_price*-1,0))) FROM Call";
                Oledbreader = Oledbcomm.ExecuteReader();

                // The aggregate query returns a single row, so this loop runs once.
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                        {
                            max_int = ConvertInt64(Convert.ToDouble(Oledbreader[0].ToString()));
                        }
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return max_int;
        }


        //계좌 매출가능금액 확인을 위해서 입력된 계좌 입출금 확인
        public long bank_now(string bank_num)
        {
            // An empty account number returns 0 without touching the database.
            if (bank_num == "") return 0;

            long max_int = 0;
            try
            {
                Oledbcomm.Parameters.Clear();
                // The query text uses @bank_num four times, and OleDb fills placeholders by
                // position rather than by name. So the same value is added once for each
                // occurrence.
                for (int pidx = 0; pidx < 4; pidx++)
                {
                    Oledbcomm.Parameters.Add("@bank_num", bank_num ?? "");
                }

                // Gives deposits into the account minus withdrawals from it, over call types 11 to
                // 15 only. Example: an incoming 10000 and an outgoing 3000 leave 7000. A row whose
                // in_num and out_num both match counts once each way and nets to zero.
                Oledbcomm.CommandText = "select SUM(IIF((in_num=@bank_num),call_price,0))-SUM(IIF((out_num=@bank_num),call_price,0)) from Call where (in_num=@bank_num or out_num=@bank_num) AND call_type in (11,12,13,14,15)";
                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                        {
                            max_int = ConvertInt64(Oledbreader[0].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                // Unlike cash_now, a failure in the outer block returns 0 explicitly.
                return 0;
            }
            return max_int;
        }

        //거래내역 읽기
        public string[] Db_trade_first()
        {
            // Fifteen slots, filled as: 0 date, 1 office number, 2 user number, 3 office name, 4
            // user name, 5 amount option, 6 sale price, 7 extra price, 8 amount, 13 additional
            // info, 14 memo. Slots 9 to 12 stay empty strings in this method.
            string[] reback = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

            try
            {
                Oledbcomm.CommandText = "SELECT bs.num,adate,o_num,u_num,o_names,u_name,amount_option,sale_price,etc_price,amount,addinfo,one_memo ";
                Oledbcomm.CommandText += "FROM (BuySell AS bs LEFT JOIN (SELECT num, uname AS u_name ";
                Oledbcomm.CommandText += "FROM   Users AS us) AS us ON bs.u_num = us.num) ";
                Oledbcomm.CommandText += "LEFT JOIN (SELECT num,onames AS o_names FROM    Office AS os ";
                // Office and user names come from left joins, so a trade whose office or user row
                // is missing still loads, with an empty name.
                Oledbcomm.CommandText += ") AS os ON bs.o_num = os.num where keyindex=" + keyindex;

                Oledbreader = Oledbcomm.ExecuteReader();
                // If several BuySell rows share the keyindex, each one overwrites the slots and
                // the last row read wins.
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Column 1 is adate. The "u" format begins with year-month-day, so its
                        // first 10 characters give the date without the time.
                        reback[0] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        reback[1] = Oledbreader["o_num"].ToString();
                        reback[2] = Oledbreader["u_num"].ToString();
                        reback[3] = Oledbreader["o_names"].ToString();
                        reback[4] = Oledbreader["u_name"].ToString();
                        reback[5] = Oledbreader["amount_option"].ToString();
                        reback[6] = Oledbreader["sale_price"].ToString();
                        reback[7] = Oledbreader["etc_price"].ToString();
                        reback[8] = Oledbreader["amount"].ToString();
                        reback[13] = Oledbreader["addinfo"].ToString();
                        reback[14] = Oledbreader["one_memo"].ToString();
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return reback;

        }

        /// <summary>
        /// Builds the product lines of the current slip in list_num order. Each line is joined to
        /// its product's name, code, standards and unit, and to the price type stored in Last_price
        /// for the same keyindex and line number. Each call replaces dt with a new table.
        /// </summary>
        public DataTable Db_trade_products()
        {
            dt = new DataTable("products");
            dt.Columns.Add("p_num");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("sub_type");
            dt.Columns.Add("unit");
            dt.Columns.Add("unit_price");
            dt.Columns.Add("punit");
            dt.Columns.Add("pcode");
            dt.Columns.Add("price_type");
            dt.Columns.Add("memo");

            try
            {
                Oledbcomm.CommandText = "SELECT bs.num,p_num,p_name,p_code,stan,dstan,pu,sub_type,unit,unit_price,p_type,pmemo FROM (BuySell_products AS bs ";
                Oledbcomm.CommandText += "LEFT JOIN (SELECT num, pname AS p_name ,pcode AS p_code,pstandard AS stan, pdstandard AS dstan, punit AS pu FROM   Products AS us) AS us ON bs.p_num = us.num) ";
                Oledbcomm.CommandText += "LEFT JOIN (SELECT list_num,p_type FROM Last_price where keyindex=" + keyindex + ") AS lp ON lp.list_num=bs.list_num where keyindex=" + keyindex + " Order by bs.list_num";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        dr["p_num"] = Oledbreader["p_num"];
                        dr["pname"] = Oledbreader["p_name"];
                        dr["pstandard"] = Oledbreader["stan"];
                        dr["pdstandard"] = Oledbreader["dstan"];
                        dr["punit"] = Oledbreader["pu"];
                        dr["sub_type"] = Oledbreader["sub_type"].ToString();
                        dr["unit"] = Oledbreader["unit"].ToString();
                        // An empty or non-numeric unit_price throws here. Because the catch sits
                        // inside the loop, only that line is dropped and reading continues.
                        dr["unit_price"] = Convert.ToDouble(Oledbreader["unit_price"].ToString());
                        dr["pcode"] = Oledbreader["p_code"].ToString();
                        dr["price_type"] = Oledbreader["p_type"].ToString();
                        dr["memo"] = Oledbreader["pmemo"].ToString();
                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Builds the payment rows of the current slip from Call. The type, out_name and in_name
        /// columns start empty and are filled in a second pass after the reader is closed.
        /// </summary>
        public DataTable Db_trade_call()
        {
            dt = new DataTable("products");
            dt.Columns.Add("call_type");
            dt.Columns.Add("call_price");
            dt.Columns.Add("type");
            dt.Columns.Add("out_num");
            dt.Columns.Add("out_name");
            dt.Columns.Add("out_number");
            dt.Columns.Add("in_num");
            dt.Columns.Add("in_name");
            dt.Columns.Add("in_number");
            dt.Columns.Add("call_option");
            dt.Columns.Add("card_per");
            dt.Columns.Add("update");
            dt.Columns.Add("num");
            dt.Columns.Add("charge");
            try
            {
                Oledbcomm.CommandText = "select call_type,atype,call_price,out_num,out_number,in_num,in_number,call_option,card_per,num,charge from Call where keyindex=" + keyindex;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        dr["call_type"] = Oledbreader["call_type"];

                        // ConvertInt64 turns the stored price text into a whole number for the
                        // call_price column.
                        long value=ConvertInt64(Oledbreader["call_price"].ToString());

                        dr["call_price"] = value;
                        dr["type"] = "";
                        dr["out_num"] = Oledbreader["out_num"];
                        dr["out_name"] = "";
                        dr["out_number"] = Oledbreader["out_number"];
                        dr["in_num"] = Oledbreader["in_num"];
                        dr["in_name"] = "";
                        dr["in_number"] = Oledbreader["in_number"];
                        dr["call_option"] = Oledbreader["call_option"];
                        dr["card_per"] = Oledbreader["card_per"];
                        dr["num"] = Oledbreader["num"];
                        dr["charge"] = Oledbreader["charge"];
                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();

                for (int idex = 0; idex < dt.Rows.Count; idex++)
                {
                    // The call_type range picks the kind: below 10 is cash (현금), 11 to 19 is
                    // account (계좌), 21 to 29 is bill (어음). Everything else, including exactly 10
                    // and 20, is card (카드).
                    if (Convert.ToInt32(dt.Rows[idex]["call_type"].ToString()) < 10)
                        dt.Rows[idex]["type"] = "현금";
                    else if (Convert.ToInt32(dt.Rows[idex]["call_type"].ToString()) > 10 && Convert.ToInt32(dt.Rows[idex]["call_type"].ToString()) < 20)
                        dt.Rows[idex]["type"] = "계좌";
                    else if (Convert.ToInt32(dt.Rows[idex]["call_type"].ToString()) > 20 && Convert.ToInt32(dt.Rows[idex]["call_type"].ToString()) < 30)
                    {
                        dt.Rows[idex]["type"] = "어음";
                        // For bills, the in_num value is moved into card_per and in_num is
                        // blanked, so the receiving-bank lookup below is skipped for them.
                        dt.Rows[idex]["card_per"] = dt.Rows[idex]["in_num"];
                        dt.Rows[idex]["in_num"] = "";
                    }
                    else
                        dt.Rows[idex]["type"] = "카드";

                    //송금 은행건    
                    if (dt.Rows[idex]["out_num"].ToString() != "" && dt.Rows[idex]["type"].ToString() == "계좌")
                    {
                        // Only account rows with a sending number look up a bank, and element 2 of
                        // the get_bank result becomes out_name.
                        dt.Rows[idex]["out_name"] = get_bank(dt.Rows[idex]["out_num"].ToString())[2];
                    }
                    else if (dt.Rows[idex]["type"].ToString() == "카드")//송금건
                    {
                        // Card rows look up the card by out_num even when it is empty, and element
                        // 1 of the get_card result becomes out_name.
                        dt.Rows[idex]["out_name"] = get_card(dt.Rows[idex]["out_num"].ToString())[1];
                    }

                    //입금 은행건    
                    if (dt.Rows[idex]["in_num"].ToString() != "")
                    {
                        // Any row still holding an in_num gets element 2 of get_bank as in_name.
                        // Bills are excluded here because of the move above.
                        dt.Rows[idex]["in_name"] = get_bank(dt.Rows[idex]["in_num"].ToString())[2];
                    }

                }

            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return dt;
        }

        //일반거래처정보(새버젼용)
        public string[] Db_other_supply_load()
        {
            // Slots 0 date, 1 office number, 3 user number, 5 price and 6 additional info come
            // from Supply. Slots 2 and 4 are names looked up after the reader closes. If no Supply
            // row matches, the array entries stay null.
            string[] reback = new string[7];

            try
            {
                // cstr turns the price into text inside the query, and the text is then passed
                // through com_clong with true as its second argument.
                Oledbcomm.CommandText = "select o_num,u_num,cstr(sale_price) as sale_price,adate,addinfo from Supply where keyindex=" + keyindex;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        reback[0] = Oledbreader.GetDateTime(3).ToString("u").Substring(0, 10);
                        reback[1] = Oledbreader["o_num"].ToString();
                        reback[3] = Oledbreader["u_num"].ToString();
                        reback[5] = com_clong(Oledbreader["sale_price"].ToString(), true);
                        reback[6] = Oledbreader["addinfo"].ToString();
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();

                // The names are element 1 of the get_office and get_user results, looked up with
                // whatever office and user numbers were read, null included.
                reback[2] = get_office(reback[1])[1];
                reback[4] = get_user(reback[3])[1];
            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return reback;
        }

        //일반개인정보(새버젼용)
        public string[] Db_other_inout_load()
        {
            // Slots: 0 date, 1 item number, 2 item name from get_item, 3 reference number (for
            // bills, a comma string), 4 counterpart name, 5 a "kind,direction" label, 6 additional
            // info.
            string[] reback = new string[7];

            string cnum = "";
            string cname = "";
            string iname = "";

            try
            {
                // Only Inout entries of the current keyindex with atype 5 are read, which is the
                // atype that Db_stand_call_update inserts.
                Oledbcomm.CommandText = "select adate,i_num,ref_num,itype,iuact,addinfo from Inout where keyindex=" + keyindex + " and atype=5";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        reback[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        reback[1] = Oledbreader["i_num"].ToString();
                        reback[3] = Oledbreader["ref_num"].ToString();

                        // itype 1 means withdrawal (출금). Any other value, empty included, is
                        // labelled deposit (입금).
                        if (Oledbreader["itype"].ToString() == "1") reback[5] = "출금";
                        else reback[5] = "입금";

                        reback[6] = Oledbreader["addinfo"].ToString();
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();

                // Element 5 of the item record decides what ref_num points to: 1 nothing, 2 an
                // office, 3 a user, 4 a card, 5 a bill. Each branch prefixes the kind to slot 5
                // and sets slot 4. Any other value leaves slot 5 without a prefix and slot 4
                // unset.
                string[] ivalue = get_item(reback[1]);
                reback[2] = ivalue[2];
                iname = ivalue[5];

                if (iname == "1")
                {
                    // With no counterpart, slot 4 is never assigned and stays null.
                    reback[5] = "없음," + reback[5];
                }
                else if (iname == "2")
                {
                    reback[5] = "거래처," + reback[5];
                    reback[4] = get_office(reback[3])[1];
                }
                else if (iname == "3")
                {
                    reback[5] = "사원," + reback[5];
                    reback[4] = get_user(reback[3])[1];
                }
                else if (iname == "4")
                {
                    reback[5] = "신용카드," + reback[5];
                    reback[4] = get_card(reback[3])[1];
                }
                else if (iname == "5")
                {
                    Oledbcomm.Parameters.Clear();
                    // Slot 3 is parsed with the invariant culture. An empty or non-numeric value
                    // throws and ends the method at the outer catch with the partly filled array.
                    Oledbcomm.Parameters.Add("@ref_num", Convert.ToDouble(reback[3], CultureInfo.InvariantCulture));
                    Oledbcomm.CommandText = "select ref_num,igname from Inout where ref_num=@ref_num";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // If several Inout rows share the ref_num, the last one read supplies
                            // cnum and cname.
                            cnum = Oledbreader["ref_num"].ToString();
                            cname = Oledbreader["igname"].ToString();
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();

                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@num", Convert.ToDouble(cnum, CultureInfo.InvariantCulture));
                    Oledbcomm.CommandText = "select out_num,call_price,call_option from Call where num=@num";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // Slot 3 becomes "어음,out_num,ref_num,call_price,call_option". Example:
                            // ref 12, out_num 7, price 50000 and option 0 give "어음,7,12,50000,0".
                            reback[3] = "어음," + Oledbreader["out_num"].ToString() + "," + reback[3] + "," + Oledbreader["call_price"].ToString() + "," + Oledbreader["call_option"].ToString();
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // Slot 5 reads like "어음,입금,name", and slot 4 repeats the bill string from slot
                    // 3.
                    reback[5] = "어음," + reback[5] + "," + cname;
                    reback[4] = reback[3];
                }
            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return reback;
        }

        //일반개인거래처수정시 일반거래 및 기타거래 삭제
        public void Db_stand_inout_del()
        {
            try
            {
                // Db_stand_call_update only inserts Inout and Supply rows. Running this first
                // keeps the current keyindex from ending up with a second copy of each.
                Oledbcomm.CommandText = "delete from Inout where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from supply where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
        }

        //일반개인거래처수정시 입력된 재무거래내용을 일반거래장과 기타거래장에  업데이트
        public bool Db_stand_call_update(string[] stand_call, string[] inout_supply)
        {
            // stand_call slots: 0 item number, 1 date, 2 itype, 3 reference number or a string
            // starting with "어음,", 4 total, 5 bill reference, 6 additional info, 7 relation.
            // inout_supply slots: 0 kind label, 1 counterpart number or bill string, 2 total, 3
            // date.
            string onum = "";
            string unum = "";

            string sqlValue = "";

            try
            {
                // Only the adate of the Appear row for this keyindex is rewritten.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", stand_call[1] ?? "");
                Oledbcomm.CommandText = "update Appear set adate=@adate where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

                // The get_item result supplies element 4 as iuact and element 1 as igname for the
                // new Inout row.
                string[] ivalue = get_item(stand_call[0]);

                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@relation", Convert.ToDouble(stand_call[7], CultureInfo.InvariantCulture));

                // For a bill, slot 3 holds the comma string rather than a number, so the numeric
                // reference comes from slot 5 instead.
                if (stand_call[3].Split(',')[0] == "어음")
                {
                    Oledbcomm.Parameters.Add("@ref_num", Convert.ToDouble(stand_call[5], CultureInfo.InvariantCulture));
                }
                else
                {
                    Oledbcomm.Parameters.Add("@ref_num", Convert.ToDouble(stand_call[3], CultureInfo.InvariantCulture));
                }

                // Parameters are added in exactly the order their placeholders appear in the
                // insert below, because OleDb matches them by position. Reordering either side
                // would put values into the wrong columns.
                Oledbcomm.Parameters.Add("@adate", stand_call[1] ?? "");
                Oledbcomm.Parameters.Add("@itype", Convert.ToDouble(stand_call[2], CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@i_num", Convert.ToDouble(stand_call[0], CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@total_price", Convert.ToDouble(stand_call[4], CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@iuact", Convert.ToDouble(ivalue[4], CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@igname", ivalue[1]);
                Oledbcomm.Parameters.Add("@addinfo", stand_call[6] ?? "");

                // keyindex is written as a quoted literal, and atype is fixed at 5, the value
                // Db_other_inout_load filters on.
                sqlValue = "insert into Inout(keyindex,relation,ref_num,adate,itype,i_num,total_price,iuact,igname,atype,addinfo) values('" + keyindex + "',@relation,@ref_num,@adate,@itype,@i_num,@total_price,@iuact,@igname,5,@addinfo)";
                Oledbcomm.CommandText = sqlValue;
                Oledbcomm.ExecuteNonQuery();

                // The kind is the first comma-separated part of inout_supply[0]. For example,
                // "사원,입금" takes the user branch.
                if (inout_supply[0].Split(',')[0].ToString() == "어음")
                {
                    string ref_num = "0";
                    // If inout_supply[1] has the bill layout Db_other_inout_load builds
                    // ("어음,out_num,..."), element 1 is the Call out_num. A string with no comma
                    // falls back to "0".
                    try { ref_num = inout_supply[1].Split(',')[1]; }
                    catch { ref_num = "0"; }

                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@out_num", ref_num);

                    //어음에 정보를 참조해서 다시 거래처 정보를 확인
                    sqlValue = "select o_num,u_num from Call where out_num=@out_num";
                    Oledbcomm.CommandText = sqlValue;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // If several Call rows share the out_num, the last row read supplies
                            // onum and unum. No match leaves both empty.
                            onum = Oledbreader["o_num"].ToString();
                            unum = Oledbreader["u_num"].ToString();
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
                else if (inout_supply[0].Split(',')[0].ToString() == "사원")
                {
                    onum = "0";
                    unum = inout_supply[1];
                }
                else if (inout_supply[0].Split(',')[0].ToString() == "거래처")
                {
                    onum = inout_supply[1];
                    unum = "0";
                }
                else
                {
                    onum = "0";
                    unum = "0";
                }

                if (onum == "") onum = "0";
                if (unum == "") unum = "0";

                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", Convert.ToDouble(onum, CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@u_num", Convert.ToDouble(unum, CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@total_price", Convert.ToDouble(inout_supply[2], CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@adate", inout_supply[3] ?? "");

                // keyindex is concatenated into the text, and atype is fixed at 5 to match the
                // Inout row.
                sqlValue = "insert into Supply(keyindex,atype,o_num,u_num,total_price,adate) values(" + keyindex + ",5,@o_num,@u_num,";
                sqlValue += "@total_price,@adate)";
                Oledbcomm.CommandText = sqlValue;
                // Returns true only when the Supply insert reports exactly one row. An exception
                // anywhere above, for example a non-numeric array slot, leads to false, even if
                // the Appear update or Inout insert had already run.
                if ((Oledbcomm.ExecuteNonQuery()) == 1)
                {
                    return true;
                }

            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }

            return false;
        }

        //메인테이블 로드
        public DataTable Db_list_main(string date, int atype)
        {
            try
            {
                // aReback is later replaced by get_item_realation's result and read at indexes 0
                // to 2.
                string[] aReback = { "", "" };
                DataRow dr;

                dt = new DataTable("list");
                dt.Columns.Add("keyindex");
                dt.Columns.Add("oname");
                dt.Columns.Add("uname");
                dt.Columns.Add("type");
                dt.Columns.Add("price");
                dt.Columns.Add("memo");

                // Each Appear row in the day is left-joined to BuySell, Supply and atype-5 Inout
                // by keyindex. Atype 1, 2 and 7 take office, user and total from BuySell, and 3
                // and 4 take them from Supply. Any other atype gets only the Inout total, with
                // Null office and user.
                Oledbcomm.CommandText = "SELECT AP.keyindex,AP.adate, AP.atype,IO.inum, ";
                Oledbcomm.CommandText += "IIF((atype in (1,2,7)),BS.onum,IIF((atype in (3,4)),SY.onum)) AS oname,IIF((atype in (1,2,7)),BS.unum,IIF((atype in (3,4)),SY.unum)) AS uname, ";
                Oledbcomm.CommandText += "IIF((atype in (1,2,7)),BS.tprice,IIF((atype in (3,4)),SY.tprice,IO.tprice)) AS price,add1,add2,add3 FROM ((Appear AS AP  ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN(SELECT keyindex,o_num AS onum,u_num AS unum,total_price AS tprice,addinfo AS add1 ";
                Oledbcomm.CommandText += "FROM BuySell AS BS)  AS BS ON(AP.keyindex = BS.keyindex)) ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN (SELECT keyindex,o_num AS onum, u_num AS unum, total_price AS tprice, addinfo AS add2 ";
                Oledbcomm.CommandText += "FROM Supply AS SY)  AS SY ON(AP.keyindex = SY.keyindex)) ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN (SELECT keyindex,i_num AS inum,total_price AS tprice, addinfo AS add3 ";
                // The day's bounds come from make_start and make_end with "day", applied to the
                // parsed date string. An unparsable date throws here, and the method returns the
                // empty table it has just built.
                Oledbcomm.CommandText += "FROM Inout AS IO where atype=5)  AS IO ON(AP.keyindex = IO.keyindex) where AP.adate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "')";

                // An atype of 0 lists every kind of entry.
                if (atype != 0)
                {
                    Oledbcomm.CommandText += " AND AP.atype=" + atype;
                }

                Oledbcomm.CommandText += " order by AP.keyindex";

                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    aReback[0] = "";
                    aReback[1] = "";

                    dr = dt.NewRow();
                    try
                    {
                        dr["keyindex"] = Oledbreader["keyindex"];

                        dr["oname"] = Oledbreader["oname"];
                        dr["uname"] = Oledbreader["uname"];

                        // The atype parameter is reused from here on to hold each row's own type.
                        atype=Convert.ToInt32(Oledbreader["atype"].ToString());

                        if (atype == 1)
                        {
                            dr["type"] = "매입";
                            dr["memo"] = Oledbreader["add1"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else if (atype == 2)
                        {
                            dr["type"] = "매출";
                            dr["memo"] = Oledbreader["add1"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else if (atype == 3)
                        {
                            dr["type"] = "수금";
                            dr["memo"] = Oledbreader["add2"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else if (atype == 4)
                        {
                            dr["type"] = "지급";
                            dr["memo"] = Oledbreader["add2"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else if (atype == 5)
                        {
                            // For atype 5 the Inout item number is put into type temporarily. The
                            // second pass below replaces it.
                            dr["type"] = Oledbreader["inum"];
                            dr["memo"] = Oledbreader["add3"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else if (atype == 7)
                        {
                            dr["type"] = "조립(생산)";
                            dr["memo"] = Oledbreader["add1"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }

                        // Atype values without a branch (for example 6) leave type and memo empty
                        // but still get a price.
                        dr["price"] = com_clong(Oledbreader["price"].ToString(), true);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    // The row is added even when copying a column failed, so it still appears with
                    // whatever had been set.
                    dt.Rows.Add(dr);
                }

                Oledbreader.Close();

                //거래처명과 사원명으로 변경한다.
                for (int idex = 0; idex < dt.Rows.Count; idex++)
                {
                    if (dt.Rows[idex]["type"].ToString() == "매입" || dt.Rows[idex]["type"].ToString() == "매출" || dt.Rows[idex]["type"].ToString() == "수금" || dt.Rows[idex]["type"].ToString() == "지급")
                    {
                        // Element 1 of the get_office and get_user results turns the stored
                        // numbers into names.
                        dt.Rows[idex]["oname"] = get_office(dt.Rows[idex]["oname"].ToString())[1];
                        dt.Rows[idex]["uname"] = get_user(dt.Rows[idex]["uname"].ToString())[1];
                    }
                    else if (dt.Rows[idex]["type"].ToString() != "조립(생산)")
                    {
                        // Any other type, meaning atype-5 item numbers or rows left with an empty
                        // type, is resolved through get_item_realation(type, keyindex). Element 0
                        // becomes the type, 1 the office name and 2 the user name.
                        aReback = get_item_realation(dt.Rows[idex]["type"].ToString(), dt.Rows[idex]["keyindex"].ToString());
                        dt.Rows[idex]["type"] = aReback[0];
                        dt.Rows[idex]["oname"] = aReback[1];
                        dt.Rows[idex]["uname"] = aReback[2];
                    }

                    // Blank names are shown as "(없음)".
                    if (dt.Rows[idex]["oname"].ToString() == "")
                    {
                        dt.Rows[idex]["oname"] = "(없음)";
                    }
                    if (dt.Rows[idex]["uname"].ToString() == "")
                    {
                        dt.Rows[idex]["uname"] = "(없음)";
                    }

                }
            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }

            return dt;
        }

        //상품목록 새로고침(이월재고의 새로운 시스템)
        public DataTable Db_move_product(string str)
        {
            // Lists every product with its carry-over stock, which is the BuySell_Products row
            // with atype 99. Products without such a row get 0 quantity and price and an empty
            // date.
            dt = new DataTable("product");
            dt.Columns.Add("num");
            dt.Columns.Add("pcode");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("item");
            dt.Columns.Add("price");
            dt.Columns.Add("date");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);

                // DoEvents lets the window handle pending messages before the query runs.
                Application.DoEvents();

                Oledbcomm.CommandText = "SELECT P.num,bsdate,P.pcode,P.pname,P.pstandard,P.pdstandard, IIf(IsNull(unit),0,Format(unit,0)) AS item, IIf(IsNull(stock_price),0,Format(stock_price,0)) AS price ";
                Oledbcomm.CommandText += " FROM Products AS P LEFT OUTER JOIN  ( SELECT p_num, unit, stock_price,bsdate FROM BuySell_Products AS S WHERE atype=99)  AS S ON(P.num = S.p_num) ";
                if (str!="")
                {
                    // The filter matches any product name containing str. An empty str lists all
                    // products.
                    Oledbcomm.CommandText += " where pname like '%'+@str+'%'";
                }
                Oledbcomm.CommandText += " ORDER by pcode,pname,pstandard,pdstandard";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        dr["num"] = Oledbreader["num"];
                        dr["pcode"] = Oledbreader["pcode"];
                        dr["pname"] = Oledbreader["pname"].ToString();
                        dr["pstandard"] = Oledbreader["pstandard"].ToString();
                        dr["pdstandard"] = Oledbreader["pdstandard"].ToString();                                                
                        // Price and quantity are passed through com with true and the kinds
                        // "price" and "unit".
                        dr["price"] = com(Oledbreader["price"].ToString(), true,"price");
                        dr["item"] = com(Oledbreader["item"].ToString(), true,"unit");

                        if (Oledbreader["bsdate"].ToString() != "")
                        {
                            // Column 1 is bsdate, and GetDateTime is called only when it is not
                            // Null.
                            dr["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        }

                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();

            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Reads the same carry-over data as Db_move_product but into Korean display columns. A
        /// missing quantity or price becomes 0, and a product with no carry-over date gets today's
        /// date.
        /// </summary>
        public DataTable Db_move_product_new(string str)
        {
            dt = new DataTable("product");
            dt.Columns.Add("상품코드");
            dt.Columns.Add("상품명");
            dt.Columns.Add("규격");
            dt.Columns.Add("상세규격");
            dt.Columns.Add("이월수량");
            dt.Columns.Add("이월단가");
            dt.Columns.Add("이월일자");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);

                // Today's date as year-month-day, used for products that have no bsdate.
                string ref_date = DateTime.Now.ToString("u").Substring(0, 10);
                
                Application.DoEvents();

                Oledbcomm.CommandText = "SELECT P.num,bsdate,P.pcode,P.pname,P.pstandard,P.pdstandard, IIf(IsNull(unit),0,Format(unit,0)) AS item, IIf(IsNull(stock_price),0,Format(stock_price,0)) AS price ";
                Oledbcomm.CommandText += " FROM Products AS P LEFT OUTER JOIN  ( SELECT p_num, unit, stock_price,bsdate FROM BuySell_Products AS S WHERE atype=99)  AS S ON(P.num = S.p_num) ";
                if (str != "")
                {
                    Oledbcomm.CommandText += " where pname like '%'+@str+'%'";
                }
                Oledbcomm.CommandText += " ORDER by pcode,pname,pstandard,pdstandard";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        // The table has no column for the product number, so it is kept in each
                        // row's RowError.
                        dr.RowError = Oledbreader["num"].ToString();
                        dr["상품코드"] = Oledbreader["pcode"];
                        dr["상품명"] = Oledbreader["pname"].ToString();
                        dr["규격"] = Oledbreader["pstandard"].ToString();
                        dr["상세규격"] = Oledbreader["pdstandard"].ToString();
                        // Empty values are replaced by 0 before formatting, so com always receives
                        // a number string here.
                        if (Oledbreader["item"].ToString()=="") dr["이월수량"] = 0;
                        else dr["이월수량"] =Oledbreader["item"];
                        if (Oledbreader["price"].ToString() == "") dr["이월단가"] = 0;
                        else dr["이월단가"] = Oledbreader["price"];
                        // Both values are passed through com with false this time, with the kinds
                        // "unit" and "price".
                        dr["이월수량"] = com(dr["이월수량"].ToString(), false, "unit");
                        dr["이월단가"] = com(dr["이월단가"].ToString(), false, "price");
                        
                        if (Oledbreader["bsdate"].ToString() != "")
                        {
                            dr["이월일자"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        }
                        else
                        {
                            dr["이월일자"] = ref_date;
                        }

                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();

            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
            return dt;
        }

        //단가 업데이트 (gtax용)
        public void Db_move_product_update(string p_num, string unit, string price, string date, string old_unit, string num)
        {
            // The carry-over row is found by atype 99 and p_num equal to num. unit fills both unit
            // and remain_unit, and price fills both unit_price and stock_price.
            string sqlValue = "";
            try
            {
                // The parameter order matches both the update and the insert below, so the same
                // list serves either statement. A non-numeric unit, price or num throws here, and
                // nothing is written.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@unit", Convert.ToDouble(unit, CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@unit_price", Convert.ToDouble(price, CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@stock_price", Convert.ToDouble(price, CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@remain_unit", Convert.ToDouble(unit, CultureInfo.InvariantCulture));
                Oledbcomm.Parameters.Add("@date", date ?? "");
                Oledbcomm.Parameters.Add("@num", Convert.ToDouble(num, CultureInfo.InvariantCulture));

                sqlValue = "update buySell_products set ";
                sqlValue += " unit=@unit";
                sqlValue += " ,unit_price=@unit_price";
                sqlValue += " ,stock_price=@stock_price";
                sqlValue += " ,remain_unit=@remain_unit";
                sqlValue += " ,bsdate=@date";
                sqlValue += " where atype=99 and p_num=@num";

                Oledbcomm.CommandText = sqlValue;
                // A product with no carry-over row yet (a new product) gets one.
                if (Oledbcomm.ExecuteNonQuery() == 0)
                {
                    Oledbcomm.CommandText = "insert into BuySell_products(unit,unit_price,stock_price,remain_unit,bsdate,p_num,atype) values(@unit,@unit_price,@stock_price,@remain_unit,@date,@num,99)";
                    Oledbcomm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)  //오류가 발생했다면?
            {
                exception(ex.ToString());
            }
        }

        //이월일자 일괄 업데이트 (gtax용)
        public void Db_move_product_update_all_date(string date)
        {
            // This method has no catch, so a database error reaches the caller instead of
            // exception. Every carry-over row receives the same date.
            Oledbcomm.Parameters.Clear();
            Oledbcomm.Parameters.Add("@date", date ?? "");
            Oledbcomm.CommandText = "update BuySell_products set bsdate=@date where atype=99";
            Oledbcomm.ExecuteNonQuery();
        }        
    }
}
