/*
 * Saves and deletes the money side of a slip: the detail rows an 입출금 slip (atype 5) writes into
 * Inout, Supply and Call, plus the cleanup that removes a slip's rows again. Every method works on
 * the record named by the shared keyindex field, so Db_appear_input, or whatever else sets
 * keyindex, must run first. Most statements are built by joining caller strings straight into the
 * SQL, with only some text values bound as parameters on the shared Oledbcomm. The save methods
 * return true only when their last statement affects exactly one row. Errors are passed to
 * exception() and the method then returns false. A Call row (cash, bank, bill or card) is paired
 * with an Inout row whose call_num holds that Call's num, and delete_call_num removes both.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using MySql.Data.MySqlClient;

namespace selvalin
{
    public partial class DBCONN
    {
        //표준전화
        public bool Db_stand_call_input(string[] stand_call)
        {
            // stand_call as this method reads it: [0] item number (i_num), [1] date, [2] itype,
            // [3] ref_num or "어음,<number>", [4] amount, [6] addinfo, [7] relation; [5] is not read
            // here.
            string sql = "", item=stand_call[0];
            string[] fs;
            try
            {
                // fs is the item row from get_item: fs[1] is stored as igname and fs[4] as iuact,
                // so the item's own settings decide these two columns, not the caller.
                fs = get_item(item);
                item = fs[1];
                Oledbcomm.Parameters.Clear();
                // OleDb binds parameters by position, so these two must be added in the same order
                // as @igname and @addinfo appear in the insert text below.
                Oledbcomm.Parameters.Add("@igname", item);
                Oledbcomm.Parameters.Add("@addinfo", stand_call[6]);

                // A bill reference arrives as "어음,<number>"; only the part after the comma goes
                // into ref_num. For example, "어음,15" stores ref_num 15.
                if (stand_call[3].Split(',')[0] == "어음")
                {
                    // Numeric values are joined in unquoted and the date in single quotes, so each
                    // caller string must already be a valid literal; atype is always 5 here.
                    sql = "insert into Inout(keyindex,relation,ref_num,adate,itype,i_num,total_price,iuact,igname,atype,addinfo) values("
                        + keyindex + ","
                        + stand_call[7] + ","
                        + stand_call[3].Split(',')[1] + ",'"
                        + stand_call[1] + "',"
                        + stand_call[2] + ","
                        + stand_call[0] + ","
                        + stand_call[4] + ","
                        + fs[4]
                        + ",@igname,5,@addinfo)";
                    Oledbcomm.CommandText = sql;
                    // ExecuteNonQuery returns the number of inserted rows, so exactly one row
                    // means success.
                    if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                    return false;
                }
                else
                {
                    // An empty reference becomes 0 so the unquoted ref_num literal still forms
                    // valid SQL.
                    if (stand_call[3] == "") stand_call[3] = "0";

                    sql = "insert into Inout(keyindex,relation,ref_num,adate,itype,i_num,total_price,iuact,igname,atype,addinfo) values("
                        + keyindex + ","
                        + stand_call[7] + ","
                        + stand_call[3] + ",'"
                        + stand_call[1] + "',"
                        + stand_call[2] + ","
                        + stand_call[0] + ","
                        + stand_call[4] + ","
                        + fs[4]
                        + ",@igname,5,@addinfo)";
                    Oledbcomm.CommandText = sql;
                    if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                    return false;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// True when str converts to a double under the current culture. An empty or non-numeric
        /// string throws inside Convert and gives false. A null string converts to 0 and gives
        /// true.
        /// </summary>
        private bool num_check(String str)
        {
            try
            {
                double d = Convert.ToDouble(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        //공급가액
        public bool Db_inout_supply_input(string[] inout_supply)
        {
            // The default "0" for o_num (trading partner) and u_num (employee) means that no
            // partner or employee is linked to the Supply row.
            string o_num = "0", u_num = "0", sql = "";
            /*
            supply[0],타입
            supply[1],num
            supply[2],가격
            supply[3],adate - 수금일자
            */
            try
            {
                try
                {
                    // inout_supply[0] holds the relation kind before its first comma. For a bill,
                    // the partner and employee are copied from the Call row whose out_num matches
                    // the part of inout_supply[1] after its comma.
                    if (inout_supply[0].Split(',')[0].ToString() == "어음")
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@out_num", inout_supply[1].Split(',')[1]);

                        sql = "select o_num,u_num from Call where out_num=@out_num";
                        Oledbcomm.CommandText = sql;
                        Oledbreader = Oledbcomm.ExecuteReader();
                        // If several Call rows share the bill number, each row overwrites the
                        // previous values, so the last row read wins. Empty columns fall back to
                        // "0".
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                if (Oledbreader["o_num"].ToString() != "") o_num = Oledbreader["o_num"].ToString();
                                else o_num = "0";
                                if (Oledbreader["u_num"].ToString() != "") u_num = Oledbreader["u_num"].ToString();
                                else u_num = "0";
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                    }
                    else
                    {
                        // For an employee, inout_supply[1] is the employee number. For a trading
                        // partner, it is the partner number. Any other kind links neither.
                        if (inout_supply[0].Split(',')[0].ToString() == "사원")
                        {
                            o_num = "0";
                            u_num = inout_supply[1];
                        }
                        else if (inout_supply[0].Split(',')[0].ToString() == "거래처")
                        {
                            o_num = inout_supply[1];
                            u_num = "0";
                        }
                        else
                        {
                            o_num = "0";
                            u_num = "0";
                        }
                    }
                }
                catch
                {
                    // Any failure while working out the link, such as a value with no comma, falls
                    // back to no partner and no employee instead of aborting the insert.
                    o_num = "0";
                    u_num = "0";
                }
                if (o_num == "") o_num = "0";
                if (u_num == "") u_num = "0";
                // The Supply row takes atype 5, the amount from [2] and the date from [3]. Its
                // keyindex ties it to the current slip, which delete_call_key uses later.
                sql = "insert into Supply(keyindex,atype,o_num,u_num,total_price,adate) values("
                    + keyindex + ",5,"
                    + o_num + ","
                    + u_num + ","
                    + inout_supply[2] + ",'"
                    + inout_supply[3] + "')";
                Oledbcomm.CommandText = sql;
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                else return false;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }

            return false;
        }

        //입출금
        public bool Db_inout_call_input(string[] inout_call)
        {
            // add holds the closing values of the Inout insert for bills and cards, and add1 holds
            // the num of the Call row just inserted.
            string sql = "", add = "", add1 = "";
            /*
            call[0],
            atype[1],
            cdate[2],
            o_num[3],
            u_num[4],
            out_num[5],
            type[6],
            price[7],
            option[8],
            out_number[9],
            in_num[10],
            in_number[11]
             */

            try
            {
                // Empty partner and employee numbers become 0 because both are written as unquoted
                // numeric literals.
                if (inout_call[3] == null || inout_call[3] == "") inout_call[3] = "0";
                if (inout_call[4] == null || inout_call[4].Trim() == "") inout_call[4] = "0";

                // inout_call[16] is the num of an existing Call row. Empty means insert a new one;
                // otherwise that row is updated in place.
                if (inout_call[16] == "")
                {
                    // [0] picks the payment kind. A kind other than 현금, 은행, 어음 or 카드 matches no
                    // case and the method returns false. In each case, break is reached only when
                    // the final statement did not affect exactly one row.
                    switch (inout_call[0].ToString())
                    {
                        case "현금":
                            sql = "insert into Call(atype,cdate,o_num,u_num,keyindex,call_type,call_price) values(";
                            sql = sql + inout_call[1];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql = sql + "," + inout_call[3];
                            sql = sql + "," + inout_call[4];
                            sql = sql + "," + keyindex;
                            sql = sql + "," + inout_call[6];
                            sql = sql + "," + inout_call[7];
                            sql += ")";
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                        case "은행":
                            // For bank transfers, [8] and [10] are account numbers and [17] is the
                            // fee. When empty they default to "0" before being bound.
                            if (inout_call[8] == "") inout_call[8] = "0";
                            if (inout_call[10] == "") inout_call[10] = "0";
                            if (inout_call[17] == "") inout_call[17] = "0";

                            // Added in the same order as the @ names in the values list, because
                            // OleDb matches parameters by position.
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@out_num", inout_call[8]);
                            Oledbcomm.Parameters.Add("@out_number", inout_call[9]);
                            Oledbcomm.Parameters.Add("@in_num", inout_call[10]);
                            Oledbcomm.Parameters.Add("@in_number", inout_call[11]);
                            Oledbcomm.Parameters.Add("@call_option", inout_call[12]);
                            Oledbcomm.Parameters.Add("@charge", inout_call[17]);

                            sql = "insert into Call(atype,cdate,o_num,u_num,keyindex,call_type,call_price,out_num,out_number,in_num,in_number,call_option,charge) values(";
                            sql = sql + inout_call[1];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql = sql + "," + inout_call[3];
                            sql = sql + "," + inout_call[4];
                            sql = sql + "," + keyindex;
                            sql = sql + "," + inout_call[6];
                            sql = sql + "," + inout_call[7];
                            sql += ",@out_num";
                            sql += ",@out_number";
                            sql += ",@in_num";
                            sql += ",@in_number";
                            sql += ",@call_option";
                            sql += ",@charge";
                            sql += ")";
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                        case "어음":
                            // For a bill, [5] is the bill number (out_num) and [8] goes to
                            // call_option. Db_search_bill reads call_option as the bill's due
                            // date. call_type 21 is a received bill, 22 an issued bill and 23 a
                            // transfer.
                            sql = "insert into Call(atype,cdate,o_num,u_num,keyindex,call_type,call_price,out_num,call_option";
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@out_num", inout_call[5]);
                            Oledbcomm.Parameters.Add("@call_option", inout_call[8]);
                            // For a transfer (23), in_num stores [10], the num of the received
                            // bill being passed on. Db_search_bill looks for call_type 23 with
                            // that in_num to drop the received bill from the open list.
                            if (inout_call[6] == "23")
                            {
                                sql += ",in_num";
                                Oledbcomm.Parameters.Add("@in_num", inout_call[10]);
                            }
                            sql += ") values(";
                            sql = sql + inout_call[1];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql = sql + "," + inout_call[3];
                            sql = sql + "," + inout_call[4];
                            sql = sql + "," + keyindex;
                            sql = sql + "," + inout_call[6];
                            sql = sql + "," + inout_call[7];
                            sql += ",@out_num";
                            sql += ",@call_option";
                            if (inout_call[6] == "23") sql += ",@in_num";
                            sql += ")";
                            Oledbcomm.CommandText = sql;
                            Oledbcomm.ExecuteNonQuery();

                            // @@IDENTITY on this same connection returns the num of the Call row
                            // just inserted. It becomes call_num of the Inout row, so
                            // delete_call_num can remove both together.
                            Oledbcomm.CommandText = "select @@IDENTITY";
                            add1 = Oledbcomm.ExecuteScalar().ToString();
                            if (inout_call[10] == "") inout_call[10] = "0";
                            // Closing values for itype, iuact, igname and relation: 21 gives
                            // 2,2,'받을어음',5; 22 gives 1,4,'지급어음',5; 23 gives 1,3,'받을어음',5.
                            if (inout_call[6] == "21") add = ",2,2,'받을어음',5)";
                            else if (inout_call[6] == "22") add = ",1,4,'지급어음',5)";
                            else if (inout_call[6] == "23") add = ",1,3,'받을어음',5)";
                            // i_num is 3 for a transfer, 2 for an issued bill and 1 for a received
                            // bill. A transfer's ref_num points to the original received bill.
                            // Together with iuact 3, this makes Db_search_bill treat that bill as
                            // settled. For 21 and 22, ref_num is the new Call num itself.
                            if (inout_call[6] == "23") sql = "insert into Inout(keyindex,i_num,ref_num,call_num,total_price,adate,itype,iuact,igname,relation) values(" + keyindex + "," + "3," + inout_call[10] + "," + add1;
                            else if (inout_call[6] == "22") sql = "insert into Inout(keyindex,i_num,ref_num,call_num,total_price,adate,itype,iuact,igname,relation) values(" + keyindex + "," + "2," + add1 + "," + add1;
                            else sql = "insert into Inout(keyindex,i_num,ref_num,call_num,total_price,adate,itype,iuact,igname,relation) values(" + keyindex + "," + "1," + add1 + "," + add1;
                            sql = sql + "," + inout_call[7];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql += add;
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                        // For a card, [5] is the card number (out_num, and later the Inout
                        // ref_num), [8] goes to call_option, and [9] is card_per, written
                        // unquoted.
                        case "카드":
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@call_option", inout_call[8]);
                            Oledbcomm.Parameters.Add("@out_num", inout_call[5]);
                            sql = "insert into Call(atype,cdate,o_num,u_num,keyindex,call_type,call_price,call_option,card_per,out_num) values(";
                            sql = sql + inout_call[1];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql = sql + "," + inout_call[3];
                            sql = sql + "," + inout_call[4];
                            sql = sql + "," + keyindex;
                            sql = sql + "," + inout_call[6];
                            sql = sql + "," + inout_call[7];
                            sql += ",@call_option";
                            sql = sql + "," + inout_call[9];
                            sql += ",@out_num";
                            sql += ")";
                            Oledbcomm.CommandText = sql;
                            Oledbcomm.ExecuteNonQuery();

                            Oledbcomm.CommandText = "select @@IDENTITY";
                            add1 = Oledbcomm.ExecuteScalar().ToString();
                            // Closing values for itype, iuact, igname, i_num and relation: 31
                            // (card receivable) gives 2,2,'카드채권',4,4; 32 (card payable) gives
                            // 1,4,'카드채무',5,4.
                            if (inout_call[6] == "31") add = ",2,2,'카드채권',4,4)";
                            else if (inout_call[6] == "32") add = ",1,4,'카드채무',5,4)";
                            // Relation 4 means ref_num names a card, which get_item_realation
                            // resolves through get_card.
                            sql = "insert into Inout(keyindex,call_num,ref_num,total_price,adate,itype,iuact,igname,i_num,relation) values(" + keyindex + ",";
                            sql += add1;
                            sql = sql + "," + inout_call[5].ToString();
                            sql = sql + "," + inout_call[7];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql += add;
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                    }
                }
                else
                {
                    // The edit path rewrites every column of Call row [16], including keyindex,
                    // which moves the row to the current slip.
                    switch (inout_call[0].ToString())
                    {
                        case "현금":
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@call_option", inout_call[8]);
                            // Unlike the insert path, the cash update also writes call_option from
                            // [8].
                            sql = "update Call set ";
                            sql = sql + "atype=" + inout_call[1];
                            sql = sql + ",cdate='" + inout_call[2] + "'";
                            sql = sql + ",o_num=" + inout_call[3];
                            sql = sql + ",u_num=" + inout_call[4];
                            sql = sql + ",keyindex=" + keyindex;
                            sql = sql + ",call_type=" + inout_call[6];
                            sql = sql + ",call_price=" + inout_call[7];
                            sql += ",call_option=@call_option";
                            sql = sql + " where num=" + inout_call[16];
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                        case "은행":
                            if (inout_call[8] == "") inout_call[8] = "0";
                            if (inout_call[10] == "") inout_call[10] = "0";
                            if (inout_call[17] == "") inout_call[17] = "0";

                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@out_num", inout_call[8]);
                            Oledbcomm.Parameters.Add("@out_number", inout_call[9]);
                            Oledbcomm.Parameters.Add("@in_num", inout_call[10]);
                            Oledbcomm.Parameters.Add("@in_number", inout_call[11]);
                            Oledbcomm.Parameters.Add("@call_option", inout_call[12]);
                            Oledbcomm.Parameters.Add("@charge", inout_call[17]);

                            sql = "update Call set ";
                            sql = sql + "atype=" + inout_call[1];
                            sql = sql + ",cdate='" + inout_call[2] + "'";
                            sql = sql + ",o_num=" + inout_call[3];
                            sql = sql + ",u_num=" + inout_call[4];
                            sql = sql + ",keyindex=" + keyindex;
                            sql = sql + ",call_type=" + inout_call[6];
                            sql = sql + ",call_price=" + inout_call[7];
                            sql += ",out_num=@out_num";
                            sql += ",out_number=@out_number";
                            sql += ",in_num=@in_num";
                            sql += ",in_number=@in_number";
                            sql += ",call_option=@call_option";
                            sql += ",charge=@charge";
                            sql = sql + " where num=" + inout_call[16];
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                        // For a bill edit, the Call row is updated, but its Inout row is inserted
                        // anew with call_num set to [16]; delete_call_key removes Inout rows by
                        // keyindex.
                        case "어음":
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@out_num", inout_call[5]);
                            Oledbcomm.Parameters.Add("@call_option", inout_call[8]);

                            sql = "update Call set ";
                            sql = sql + "atype=" + inout_call[1];
                            sql = sql + ",cdate='" + inout_call[2] + "'";
                            sql = sql + ",o_num=" + inout_call[3];
                            sql = sql + ",u_num=" + inout_call[4];
                            sql = sql + ",keyindex=" + keyindex;
                            sql = sql + ",call_type=" + inout_call[6];
                            sql = sql + ",call_price=" + inout_call[7];
                            sql += ",out_num=@out_num";
                            sql += ",call_option=@call_option";
                            if (inout_call[6] == "23")
                            {
                                Oledbcomm.Parameters.Add("@in_num", inout_call[10]);
                                sql += ",in_num=@in_num";
                            }
                            sql = sql + " where num=" + inout_call[16];
                            Oledbcomm.CommandText = sql;
                            Oledbcomm.ExecuteNonQuery();

                            if (inout_call[10] == "") inout_call[10] = "0";
                            if (inout_call[6] == "21") add = ",2,2,'받을어음',5)";
                            else if (inout_call[6] == "22") add = ",1,4,'지급어음',5)";
                            else if (inout_call[6] == "23") add = ",1,3,'받을어음',5)";
                            // Same i_num and ref_num rules as on insert, but the edited Call num
                            // [16] stands in for the identity value.
                            if (inout_call[6] == "23") sql = "insert into Inout(keyindex,i_num,ref_num,call_num,total_price,adate,itype,iuact,igname,relation) values(" + keyindex + "," + "3," + inout_call[10] + "," + inout_call[16];
                            else if (inout_call[6] == "22") sql = "insert into Inout(keyindex,i_num,ref_num,call_num,total_price,adate,itype,iuact,igname,relation) values(" + keyindex + "," + "2," + inout_call[16] + "," + inout_call[16];
                            else sql = "insert into Inout(keyindex,i_num,ref_num,call_num,total_price,adate,itype,iuact,igname,relation) values(" + keyindex + "," + "1," + inout_call[16] + "," + inout_call[16];
                            sql = sql + "," + inout_call[7];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql += add;
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                        case "카드":
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@call_option", inout_call[8]);
                            Oledbcomm.Parameters.Add("@out_num", inout_call[5]);
                            sql = "update Call set ";
                            sql = sql + "atype=" + inout_call[1];
                            sql = sql + ",cdate='" + inout_call[2] + "'";
                            sql = sql + ",o_num=" + inout_call[3];
                            sql = sql + ",u_num=" + inout_call[4];
                            sql = sql + ",keyindex=" + keyindex;
                            sql = sql + ",call_type=" + inout_call[6];
                            sql = sql + ",call_price=" + inout_call[7];
                            sql += ",call_option=@call_option";
                            sql = sql + ",card_per=" + inout_call[9];
                            sql += ",out_num=@out_num";
                            sql = sql + " where num=" + inout_call[16];
                            Oledbcomm.CommandText = sql;
                            Oledbcomm.ExecuteNonQuery();

                            // Same closing values as on insert, keyed on call_type 31 or 32.
                            if (inout_call[6] == "31") add = ",2,2,'카드채권',4,4)";
                            else if (inout_call[6] == "32") add = ",1,4,'카드채무',5,4)";
                            sql = "insert into Inout(keyindex,call_num,ref_num,total_price,adate,itype,iuact,igname,i_num,relation) values(" + keyindex + ",";
                            sql += inout_call[16];
                            sql = sql + "," + inout_call[5].ToString();
                            sql = sql + "," + inout_call[7];
                            sql = sql + ",'" + inout_call[2] + "'";
                            sql += add;
                            Oledbcomm.CommandText = sql;
                            if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        //장단기수금
        public bool Db_supply_collect_input(string[] supply_collect)
        {
            string sql = "";
            try
            {
                // supply_collect: [0] atype, [2] date, [3] partner, [4] employee, [5] amount, [6]
                // sale_price, [7] addinfo; [1] is not read.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@addinfo", supply_collect[7]);
                sql = "insert into Supply(atype,keyindex,adate,o_num,u_num,total_price,sale_price,addinfo) values(";
                sql = sql + supply_collect[0];
                sql = sql + "," + keyindex;
                sql = sql + ",'" + supply_collect[2] + "'";
                sql = sql + "," + supply_collect[3];
                sql = sql + "," + supply_collect[4];
                sql = sql + "," + supply_collect[5];
                // sale_price is passed through decom before being joined in as a numeric literal.
                sql = sql + "," + decom(supply_collect[6]);
                sql += ",@addinfo";
                sql += ")";
                Oledbcomm.CommandText = sql;
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        //장단기수금
        public bool Db_supply_collect_update(string[] supply_collect)
        {
            string sql = "";

            try
            {
                // The slip's existing Supply rows are deleted before the new row is inserted, so
                // after this method the slip holds only the single row written below.
                Oledbcomm.CommandText = "delete from Supply where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@addinfo", supply_collect[7]);

                // The slip header's date follows the edited date so that Appear and Supply stay in
                // step.
                Oledbcomm.CommandText = "update Appear set adate='" + supply_collect[2] + "' where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

                sql = "insert into Supply(atype,keyindex,adate,o_num,u_num,total_price,sale_price,addinfo) values(";
                sql = sql + supply_collect[0];
                sql = sql + "," + keyindex;
                sql = sql + ",'" + supply_collect[2] + "'";
                sql = sql + "," + supply_collect[3];
                sql = sql + "," + supply_collect[4];
                sql = sql + "," + supply_collect[5];
                sql = sql + "," + decom(supply_collect[6]);
                sql += ",@addinfo";
                sql += ")";
                Oledbcomm.CommandText = sql;
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Each call replaces the shared dt field with a new table, so a table returned earlier is
        /// not refilled. On error the empty table is returned.
        /// </summary>
        public DataTable Db_select_category()
        {
            dt = new DataTable("Category");
            try
            {
                Oledbcomm.CommandText = "select cname,num from Category";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Same pattern as Db_select_category, for the Tcategory names and numbers.
        /// </summary>
        public DataTable Db_select_tcategory()
        {
            dt = new DataTable("Tcategory");
            try
            {
                Oledbcomm.CommandText = "select tname,num from Tcategory";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Always returns true without touching the database.
        /// </summary>
        public bool Db_input_cash_bank_inout(string[] inout_call)
        {
            return true;
        }

        /// <summary>
        /// keyindex -1 deletes every Appear row; any other value deletes only that slip's header.
        /// </summary>
        public void delete_appear()
        {
            try
            {
                //전체리스트의 경우도 고려하여
                if (keyindex == -1) Oledbcomm.CommandText = "delete from appear";
                else Oledbcomm.CommandText = "delete from appear where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Deletes the current slip's product lines and gives each outgoing quantity back to the
        /// product's incoming lots, so remain_unit shows the stock as if the slip had never been
        /// saved. Returns true even when an error was reported.
        /// </summary>
        public bool delete_products_part()
        {
            dt = new DataTable("products");
            try
            {
                // Lines are read before the delete because their quantities are needed to restore
                // the lots afterwards.
                Oledbcomm.CommandText = "select IIF(sub_type=8,unit*-1,unit) as units,p_num,sub_type from BuySell_products where keyindex=" + keyindex + " order by bsdate,keyindex,num desc";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

                try
                {
                    // A failure here is ignored so the product lines are still deleted.
                    Oledbcomm.CommandText = "delete from Last_price where keyindex=" + keyindex;
                    Oledbcomm.ExecuteNonQuery();
                }
                catch { }

                // Lots are restored only when at least one line was actually deleted.
                Oledbcomm.CommandText = "delete from BuySell_products where keyindex=" + keyindex;
                if (Oledbcomm.ExecuteNonQuery() != 0)
                {
                    double rest_unit;
                    double sub_rest_unit;
                    int count;
                    DataTable dt1;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        sub_rest_unit = 0;

                        // Only outgoing lines (sub_type below 7) took stock out of lots. A null
                        // sub_type fails to convert and ends the whole loop through the outer
                        // catch.
                        if (Convert.ToInt32(dt.Rows[i]["sub_type"].ToString()) < 7)
                        {
                            dt1 = new DataTable("rest");

                            rest_unit = Convert.ToDouble(dt.Rows[i]["units"].ToString());

                            // Candidate lots are the incoming lines of the same product
                            // (purchase-side sub_types and atypes 77, 93, 99). The extra column
                            // remain keeps the value as read, so only changed rows are written
                            // back.
                            Oledbcomm.CommandText = "select remain_unit,unit,remain_unit AS remain,num,unit_price from BuySell_products where p_num=" + dt.Rows[i]["p_num"].ToString() + " and (sub_type in (7,8,9,10,11,12,21) or atype in (77,93,99))  order by bsdate,num desc";

                            Oledbadapter.SelectCommand = Oledbcomm;
                            Oledbadapter.Fill(dt1);

                            count = 0;
                            for (count = 0; count < dt1.Rows.Count; count++)
                            {
                                // A null remain_unit is treated as 0 so the arithmetic below
                                // works.
                                if (dt1.Rows[count]["remain_unit"].ToString() == "") dt1.Rows[count]["remain_unit"] = "0";

                                // Lots that have gone negative (oversold) are skipped and get
                                // nothing back here.
                                if (Convert.ToDouble(dt1.Rows[count]["remain_unit"]) < 0) continue;

                                // sub_rest_unit is how much was already taken from this lot. With
                                // unit 10 and remain 4, it is 6.
                                sub_rest_unit = Convert.ToDouble(dt1.Rows[count]["unit"]) - Convert.ToDouble(dt1.Rows[count]["remain_unit"]);
                                // The break happens before this row is touched, so count ends up
                                // one past the last row that may have changed.
                                if (rest_unit == 0) break;
                                // With 6 taken, returning 3 sets remain to 7 and finishes.
                                // Returning 8 fills the lot back to 10 and carries 2 on to the
                                // next lot.
                                if (sub_rest_unit > rest_unit) { dt1.Rows[count]["remain_unit"] = Convert.ToDouble(dt1.Rows[count]["remain_unit"]) + rest_unit; rest_unit = 0; }
                                else if (sub_rest_unit == rest_unit) { dt1.Rows[count]["remain_unit"] = dt1.Rows[count]["unit"]; rest_unit = 0; }
                                else if (sub_rest_unit < rest_unit) { dt1.Rows[count]["remain_unit"] = dt1.Rows[count]["unit"]; rest_unit = rest_unit - sub_rest_unit; }
                            }
                            // Any quantity still left after every lot is added to the first row in
                            // bsdate order.
                            if (rest_unit != 0 && dt1.Rows.Count > 0)
                                dt1.Rows[0]["remain_unit"] = Convert.ToDouble(dt1.Rows[0]["remain_unit"].ToString()) + rest_unit;

                            // Only rows before count can have changed, and each one is written
                            // back only if its remain_unit differs from the value first read.
                            if (stock == 1)
                            {
                                for (int j = 0; j < count; j++)
                                {
                                    if (dt1.Rows[j]["remain"].ToString() != dt1.Rows[j]["remain_unit"].ToString())
                                    {
                                        Oledbcomm.CommandText = "update BuySell_products set remain_unit=" + dt1.Rows[j]["remain_unit"].ToString() + " where num=" + dt1.Rows[j]["num"].ToString();
                                        Oledbcomm.ExecuteNonQuery();
                                    }
                                }
                            }
                            else
                            {
                                // Under the moving-average setting (stock not 1), a lot that is
                                // full again also gets stock_price reset to its unit_price.
                                for (int j = 0; j < count; j++)
                                {
                                    if (dt1.Rows[j]["remain"].ToString() != dt1.Rows[j]["remain_unit"].ToString())
                                    {
                                        // Fullness is tested by comparing the text forms of
                                        // remain_unit and unit.
                                        if (dt1.Rows[j]["remain_unit"].ToString() == dt1.Rows[j]["unit"].ToString())
                                        {
                                            Oledbcomm.CommandText = "update BuySell_products set remain_unit=" + dt1.Rows[j]["remain_unit"].ToString() + ",stock_price=" + dt1.Rows[j]["unit_price"].ToString() + " where num=" + dt1.Rows[j]["num"].ToString();
                                        }
                                        else Oledbcomm.CommandText = "update BuySell_products set remain_unit=" + dt1.Rows[j]["remain_unit"].ToString() + " where num=" + dt1.Rows[j]["num"].ToString();
                                        Oledbcomm.ExecuteNonQuery();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return true;
        }

        /// <summary>
        /// Always returns true without touching the database.
        /// </summary>
        public bool delete_call_part()
        {
            return true;
        }

        /// <summary>
        /// Removes the current slip's Supply and Inout rows. Its Call rows are left in place;
        /// delete_call_sub removes those.
        /// </summary>
        public void delete_call_key()
        {
            try
            {
                Oledbcomm.CommandText = "delete from Supply where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.CommandText = "delete from Inout where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        public void delete_call_num(string num)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@num", num);
                Oledbcomm.CommandText = "delete from Inout where call_num=@num";
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.CommandText = "delete from Call where num=@num";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Removes every Call row of the current slip.
        /// </summary>
        public void delete_call_sub()
        {
            try
            {
                Oledbcomm.CommandText = "delete from Call where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// keyindex -1 empties BuySell; otherwise only the current slip's row is removed.
        /// </summary>
        public void delete_buysell()
        {
            try
            {
                if (keyindex == -1) Oledbcomm.CommandText = "delete from BuySell";
                else Oledbcomm.CommandText = "delete from BuySell where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// keyindex -1 empties Inout; otherwise only the current slip's rows are removed.
        /// </summary>
        public void delete_inout()
        {
            try
            {
                if (keyindex == -1) Oledbcomm.CommandText = "delete from Inout";
                else Oledbcomm.CommandText = "delete from Inout where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
    }
}
