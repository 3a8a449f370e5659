/*
 * Closes an accounting period and runs the table maintenance around it, all through the shared
 * Oledbcomm, Oledbadapter and Oledbreader objects of DBCONN, so each step resets CommandText and
 * Parameters before use. The closing routine works in three phases: it computes balances as of the
 * end date (stock, cash, accounts, office credit, bills, ledger items), deletes the dated rows,
 * and then writes opening rows dated the first day of the following month. The opening rows use
 * the same type codes that the balance queries sum, so the next closing counts them again. The
 * table helpers copy tables, swap them back in, empty them or read a link type. Errors are mostly
 * passed to exception() instead of being thrown.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.Text.RegularExpressions;
using Microsoft.Win32;

using System.Data.SqlClient;
using System.Management;
using System.Net.Sockets;

namespace selvalin
{
    public partial class DBCONN
	{
        /// <summary>
        /// end_date must start with a four-digit year at index 0 and a two-digit month at index 5.
        /// When after_del is true the tables are emptied completely instead of only up to end_date.
        /// The collected balances are carried forward in both cases.
        /// </summary>
        public void Db_ending(string end_date,bool after_del)
        {
            // Takes only year and month and pins the day to 1, so any day within the month gives
            // the same result.
            DateTime EndMonth = new DateTime(Convert.ToInt32(end_date.Substring(0,4)), Convert.ToInt32(end_date.Substring(5,2)), 1);
            // The first day of the month after end_date; every carry-forward row below is dated
            // here. For month 12, AddMonths rolls over to January of the next year.
            EndMonth = EndMonth.AddMonths(1);

            System.Data.DataTable pr = new System.Data.DataTable("products");
            System.Data.DataTable off = new System.Data.DataTable("office");
            System.Data.DataTable bill = new System.Data.DataTable("bill");
            System.Data.DataTable bill2 = new System.Data.DataTable("bill");
            System.Data.DataTable inout = new System.Data.DataTable("inout");
            System.Data.DataTable bank = new System.Data.DataTable("bank");
            string car_price = "0";

            try {
                //집계제품
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@end_date", end_date);
                // The LEFT OUTER JOIN keeps products that have no movement rows, and IIF/IsNull
                // turns their missing remain into 0.
                Oledbcomm.CommandText = "select num,last_price,IIF((IsNull(remain)),0,remain) AS unit from Products AS pr ";
                // Remaining quantity is incoming units (atype 1, 7, 93, 99; sub_type 2 counted
                // negative) minus outgoing units (atype 2, 6; sub_type 8 counted negative), up to
                // end_date. For example, atype 1 with unit 10 and atype 2 with unit 3 give remain
                // 7. atype 99 is included so that last period's carried-forward row counts as
                // opening stock.
                Oledbcomm.CommandText += "LEFT OUTER JOIN (select p_num,(SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0))-SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0))) AS remain from BuySell_products AS im where bsdate<=cdate(@end_date) Group by p_num) AS im ON im.p_num=pr.num";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(pr);
                Oledbcomm.Parameters.Clear();

                //마지막단가설정
                if (stock ==1)
                {
                    for (int i = 0; i < pr.Rows.Count; i++)
                    {
                        // When stock is 1, the product's stored last price is replaced by
                        // stack_price for its remaining quantity. The third argument is false, as
                        // given.
                        pr.Rows[i]["last_price"] = stack_price(pr.Rows[i]["num"].ToString(), Convert.ToDouble(pr.Rows[i]["unit"].ToString()),false);
                    }
                }

                //carmain
                try
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("@end_date", end_date);
                    Oledbcomm.CommandText = "select sum(IIF((call_type in (1,12)),call_price,(call_price*-1))) AS call_price FROM Call where call_type in (1,2,11,12) and cdate<=cdate(@end_date)";
                    // Call types 1 and 12 add and 2 and 11 subtract. ExecuteScalar returning null
                    // makes ToString throw, and the catch resets the value to "0".
                    car_price = Oledbcomm.ExecuteScalar().ToString();
                } catch (NullReferenceException) { car_price ="0"; }
                Oledbcomm.Parameters.Clear();

                //계좌잔고
                try
                {
                    Oledbcomm.CommandText = "select num,banumber FROM Bank";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(bank);
                    bank.Columns.Add("price");

                    double in_price = 0;
                    double out_price = 0;
                    // Each account gets its own pair of sums; in_price and out_price are reset per
                    // account so one account's value never leaks into the next.
                    for (int i = 0; i < bank.Rows.Count; i++)
                    {
                        in_price = out_price = 0;
                        // Incoming means in_num matches the account with call_type 11, 13 or 15.
                        // The cutoff is make_end(end_date, "day") rather than the raw string. An
                        // empty SUM yields an empty string, which is treated as 0.
                        Oledbcomm.CommandText = "select sum(call_price) as in_price from Call where in_num='" + bank.Rows[i]["num"].ToString() + "' and call_type in (11,13,15) and (cdate <= cdate('" + make_end(Convert.ToDateTime(end_date), "day") + "'))";
                        Oledbreader = Oledbcomm.ExecuteReader();
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                if (Oledbreader["in_price"].ToString() != "")
                                {
                                    in_price = Convert.ToDouble(Oledbreader["in_price"].ToString());
                                }
                                else
                                {
                                    in_price = 0;
                                }
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                        // Outgoing adds the charge to call_price and matches out_num with
                        // call_type 12, 14 or 15. A type 15 row is counted on whichever side its
                        // in_num or out_num names this account.
                        Oledbcomm.CommandText = "select sum(call_price+charge) as out_price from Call where out_num='" + bank.Rows[i]["num"].ToString() + "' and call_type in (12,14,15) and (cdate <= cdate('" + make_end(Convert.ToDateTime(end_date), "day") + "'))";

                        Oledbreader = Oledbcomm.ExecuteReader();
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                if (Oledbreader["out_price"].ToString() != "")
                                {
                                    out_price = Convert.ToDouble(Oledbreader["out_price"].ToString());
                                }
                                else
                                {
                                    out_price = 0;
                                }
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                        // The stored balance is in minus out, passed through com_clong. Only this
                        // value, not the two sums, is used when the opening rows are written.
                        bank.Rows[i]["price"] = com_clong((in_price - out_price).ToString(), true);
                    }

                    
                }
                catch { throw; }
               
                //받을돈 줄돈
                Oledbcomm.CommandText = "select num as o_num from Office";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(off);
                off.Columns.Add("nright");
                off.Columns.Add("ngive");


                string[] give_right = new string[2];

                for (int i = 0; i < off.Rows.Count; i++)
                {
                    // nrihgt_ngive returns a two-element array: index 0 goes to ngive and index 1
                    // to nright.
                    give_right = nrihgt_ngive(off.Rows[i]["o_num"].ToString(), end_date);
                    off.Rows[i]["ngive"] = give_right[0];
                    off.Rows[i]["nright"] = give_right[1];
                }

                // The two filter strings select the two bill sets. Each set is later re-inserted
                // as call_type 21 (bill) or 22 (bill2).
                bill = this.Db_search_bill("", "수취", end_date);
                bill2 = this.Db_search_bill("", "지급", end_date);

                //가수금 가지급금
                try
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("@end_date", end_date);
                    // Sums per igname, ref_num and relation: price1 over iuact 2 and 5, price2
                    // over iuact 3 and 4. relation 5 is excluded because bill carry-forward rows
                    // are written with relation 5 and are rebuilt separately from the bill lists.
                    Oledbcomm.CommandText = "select igname,ref_num,relation,sum(IIF(iuact in (2,5),total_price,0)) AS price1,sum(IIF(iuact in (3,4),total_price,0)) AS price2 from Inout where iuact in (2,3,4,5) and not relation=5 and adate<=cdate(@end_date)";
                    Oledbcomm.CommandText += " group by igname,ref_num,relation";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(inout);
                    inout.Columns.Add("i_num");
                    inout.Columns.Add("iuact");
                    inout.Columns.Add("itype");
                    inout.Columns.Add("price");

                    for (int i = 0; i < inout.Rows.Count; i++)
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.AddWithValue("@igname", inout.Rows[i]["igname"].ToString());
                        // Checks the whole Inout table with no date limit; the branch depends only
                        // on whether that name ever has an iuact 4 or 5 row.
                        Oledbcomm.CommandText = "select count(*) FROM inout where igname=@igname and iuact in (4,5)";
                        // No such rows: the item becomes iuact 2, itype 1 with price1 minus
                        // price2, for example 500 minus 200 gives 300. Otherwise it becomes iuact
                        // 4, itype 2 with the difference reversed.
                        if (Oledbcomm.ExecuteScalar().ToString() == "0")
                        {
                            inout.Rows[i]["iuact"] = "2";
                            inout.Rows[i]["itype"] = "1"; //수입
                            // Reuses the @igname parameter still attached from the count query.
                            // The first Item row by iuact supplies i_num, and a null result falls
                            // to the catch and gives "0".
                            Oledbcomm.CommandText = "select num FROM Item where igname=@igname Order By iuact";
                            inout.Rows[i]["price"] = ConvertInt64(inout.Rows[i]["price1"].ToString()) - ConvertInt64(inout.Rows[i]["price2"].ToString());
                            try
                            {
                                inout.Rows[i]["i_num"] = Oledbcomm.ExecuteScalar().ToString();
                            }
                            catch
                            {
                                inout.Rows[i]["i_num"] = "0";
                            }
                        }
                        else
                        {
                            inout.Rows[i]["iuact"] = "4";
                            inout.Rows[i]["itype"] = "2";
                            Oledbcomm.CommandText = "select num FROM Item where igname=@igname Order By iuact";
                            // Reversed subtraction, so a balance on the 3/4 side comes out
                            // positive here, as price1 minus price2 does in the other branch.
                            inout.Rows[i]["price"] = ConvertInt64(inout.Rows[i]["price2"].ToString()) - ConvertInt64(inout.Rows[i]["price1"].ToString());
                            try
                            {
                                inout.Rows[i]["i_num"] = Oledbcomm.ExecuteScalar().ToString();
                            }
                            catch
                            {
                                inout.Rows[i]["i_num"] = "0";
                            }
                        }
                    }
                }
                catch { throw; }
                Oledbcomm.Parameters.Clear();

                //받을어음정보
                bill.Columns.Add("o_num");
                bill2.Columns.Add("o_num");
               
                for (int i = 0; i < bill.Rows.Count; i++)
                {
                    // Finds the office of each receivable bill from its type 21 Call row. If
                    // several rows match, the last one read wins; if none match, o_num stays
                    // empty.
                    Oledbcomm.CommandText = "select o_num from Call where call_type=21 and num=" + bill.Rows[i]["num"].ToString();
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            bill.Rows[i]["o_num"] = Oledbreader[0].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }

                for (int i = 0; i < bill2.Rows.Count; i++)
                {
                    // Same lookup for bill2 using call_type 22 rows.
                    Oledbcomm.CommandText = "select o_num from Call where call_type=22 and num=" + bill2.Rows[i]["num"].ToString();
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            bill2.Rows[i]["o_num"] = Oledbreader[0].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }


        

                //이월처리
                Oledbcomm.Parameters.Clear();
                // The date parameter is added only when the WHERE clauses below reference it.
                // Every delete must run after all balances above are read, or those balances would
                // come from already-deleted rows.
                if (!after_del)
                {
                    Oledbcomm.Parameters.AddWithValue("@end_date", end_date);
                }
                Oledbcomm.CommandText = "delete from Appear";
                if (!after_del)
                {
                    Oledbcomm.CommandText += " where adate<=cdate(@end_date)";
                }
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from BuySell";
                if (!after_del)
                {
                    Oledbcomm.CommandText += " where adate<=cdate(@end_date)";
                }
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from BuySell_products";
                if (!after_del)
                {
                    // Also removes every atype 99 row regardless of date, so the previous
                    // opening-stock rows are replaced by the new ones rather than duplicated.
                    Oledbcomm.CommandText += " where bsdate<=cdate(@end_date) or atype=99";
                }
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from call";
                if (!after_del)
                {
                    Oledbcomm.CommandText += " where cdate<=cdate(@end_date)";
                }
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Inout";
                if (!after_del)
                {
                    Oledbcomm.CommandText += " where adate<=cdate(@end_date)";
                }
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Supply";
                if (!after_del)
                {
                    Oledbcomm.CommandText += " where adate<=cdate(@end_date)";
                }
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from New_tax";
                if (!after_del)
                {
                    Oledbcomm.CommandText += " where pdate<=cdate(@end_date)";
                }
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.Parameters.Clear();

                pr.Columns.Add("pname");
                pr.Columns.Add("date");
                string aquery = "";
                // One opening row per product, including products whose remain is 0. unit and
                // remain_unit both get the remain, and unit_price and stock_price both get
                // last_price.
                for (int i = 0; i < pr.Rows.Count; i++)
                {
                    aquery = "insert into BuySell_products(p_num,unit,remain_unit,unit_price,stock_price,bsdate,atype) values(";
                    aquery += pr.Rows[i]["num"].ToString() + ",";
                    aquery += pr.Rows[i]["unit"].ToString() + ",";
                    aquery += pr.Rows[i]["unit"].ToString() + ",";
                    aquery += pr.Rows[i]["last_price"].ToString() + ",";
                    aquery += pr.Rows[i]["last_price"].ToString() + ",";
                    // The "u" format begins with yyyy-MM-dd, so the first 10 characters are the
                    // date part of EndMonth.
                    aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',99)";
                    Oledbcomm.CommandText = aquery;
                    Oledbcomm.ExecuteNonQuery();

                    // Keeps Products.last_price equal to the price written into the opening row.
                    Oledbcomm.CommandText = "update Products set last_price=" + pr.Rows[i]["last_price"].ToString() + " where num=" + pr.Rows[i]["num"].ToString();
                    Oledbcomm.ExecuteNonQuery();
                }

                if (car_price == "") { car_price = "0";}
                Oledbcomm.CommandText = "insert into Call(atype,call_type,call_price,cdate) VALUES(99,1," + car_price + ",'" + EndMonth.ToString("u").Substring(0, 10) + "')";
                Oledbcomm.ExecuteNonQuery();

                // No WHERE clause, so every Cash row gets the same remaining amount; remake_cash
                // is what ensures a row exists.
                Oledbcomm.CommandText = "update Cash set caremain=" + car_price;
                Oledbcomm.ExecuteNonQuery();

                //계좌이월
                for (int i = 0; i < bank.Rows.Count; i++)
                {
                    // Accounts with an empty or zero balance get no opening row. A failure on one
                    // account is reported, and the loop continues with the next.
                    if (bank.Rows[i]["price"].ToString() != "" && bank.Rows[i]["price"].ToString() != "0")
                    {
                        try
                        {
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.AddWithValue("@in_number", bank.Rows[i]["banumber"].ToString());
                            Oledbcomm.CommandText = "insert into Call(atype,call_type,call_price,in_num,in_number,cdate,charge) VALUES(99,13,";
                            Oledbcomm.CommandText += "'" + bank.Rows[i]["price"].ToString() + "',";
                            Oledbcomm.CommandText += "'" + bank.Rows[i]["num"].ToString() + "',";
                            Oledbcomm.CommandText += "@in_number,";
                            Oledbcomm.CommandText += "'" + EndMonth.ToString("u").Substring(0, 10) + "',0)";
                            Oledbcomm.ExecuteNonQuery();
                            Oledbcomm.Parameters.Clear();
                            // Mirrors the carried balance into Bank.baremain for the same account
                            // number.
                            Oledbcomm.CommandText = "update Bank set baremain='" + bank.Rows[i]["price"].ToString() + "' where num=" + bank.Rows[i]["num"].ToString();
                            Oledbcomm.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                }

                //외상잔고재설정
                Oledbcomm.CommandText = "";
                for (int i = 0; i < off.Rows.Count; i++)
                {
                    // Offices with a nonzero ngive get an atype 91 BuySell row whose total_price
                    // and nright_price both hold the amount.
                    if (off.Rows[i]["ngive"].ToString() != "0")
                    {
                        aquery = "insert into BuySell(o_num,total_price,nright_price,adate,atype) values(";
                        aquery += off.Rows[i]["o_num"].ToString() + ",";
                        aquery += off.Rows[i]["ngive"].ToString() + ",";
                        aquery += off.Rows[i]["ngive"].ToString() + ",";
                        aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',";
                        aquery += "91)";
                        Oledbcomm.CommandText = aquery;
                        Oledbcomm.ExecuteNonQuery();
                    }
                }

                // nonzero nright amounts go in the same way with atype 92. An office can get both
                // rows.
                for (int i = 0; i < off.Rows.Count; i++)
                {
                    if (off.Rows[i]["nright"].ToString() != "0")
                    {
                        aquery = "insert into BuySell(o_num,total_price,nright_price,adate,atype) values(";
                        aquery += off.Rows[i]["o_num"].ToString() + ",";
                        aquery += off.Rows[i]["nright"].ToString() + ",";
                        aquery += off.Rows[i]["nright"].ToString() + ",";
                        aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',";
                        aquery += "92)";
                        Oledbcomm.CommandText = aquery;
                        Oledbcomm.ExecuteNonQuery();
                    }
                }

                Oledbcomm.Parameters.Clear();
                // The parameters are created once and only their values change per row. OleDb
                // binds by position, so this Add order must match the placeholder order in the
                // insert text.
                Oledbcomm.Parameters.Add("@out_num", "");
                Oledbcomm.Parameters.Add("@call_option", "");
                Oledbcomm.Parameters.Add("@o_num", "");

                //받을어음재설정
                for (int i = 0; i < bill.Rows.Count; i++)
                {
                    // Each receivable bill becomes a call_type 21 row carrying its number, due
                    // date (as call_option), amount and office.
                    Oledbcomm.Parameters["@out_num"].Value = bill.Rows[i]["bnumber"].ToString();
                    Oledbcomm.Parameters["@o_num"].Value = bill.Rows[i]["o_num"].ToString();
                    Oledbcomm.Parameters["@call_option"].Value = bill.Rows[i]["bedate"].ToString();

                    aquery = "";
                    aquery += "insert into Call(call_type,out_num,call_price,call_option,o_num,cdate,atype) values(";
                    aquery += 21 + ",";
                    aquery += "@out_num,";
                    aquery += bill.Rows[i]["bprice"].ToString() + ",";
                    aquery += "@call_option,";
                    aquery += "@o_num,";
                    aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',99)";
                    Oledbcomm.CommandText = aquery;
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "select @@IDENTITY";

                    aquery = "insert into Inout(i_num,total_price,adate,itype,iuact,igname,ref_num,relation) values(";
                    aquery += bill.Rows[i]["o_num"].ToString() + ",";
                    aquery += bill.Rows[i]["bprice"].ToString() + ",";
                    aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',";
                    aquery += "2,2,'받을어음',";
                    aquery += Oledbcomm.ExecuteScalar().ToString() + ",5)";
                    Oledbcomm.CommandText = aquery;
                    Oledbcomm.ExecuteNonQuery();
                }

                for (int i = 0; i < bill2.Rows.Count; i++)
                {
                    Oledbcomm.Parameters["@out_num"].Value = bill2.Rows[i]["bnumber"].ToString();
                    Oledbcomm.Parameters["@o_num"].Value = bill2.Rows[i]["o_num"].ToString();
                    Oledbcomm.Parameters["@call_option"].Value = bill2.Rows[i]["bedate"].ToString();

                    aquery = "";
                    aquery += "insert into Call(call_type,out_num,call_price,call_option,o_num,cdate,atype) values(";
                    aquery += 22 + ",";
                    aquery += "@out_num,";
                    aquery += bill2.Rows[i]["bprice"].ToString() + ",";
                    aquery += "@call_option,";
                    aquery += "@o_num,";
                    aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',99)";
                    Oledbcomm.CommandText = aquery;
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "select @@IDENTITY";

                    aquery = "insert into Inout(i_num,total_price,adate,itype,iuact,igname,ref_num,relation) values(";
                    aquery += bill2.Rows[i]["o_num"].ToString() + ",";
                    aquery += bill2.Rows[i]["bprice"].ToString() + ",";
                    aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',";
                    // Payable bills get itype 1, iuact 4 in their paired Inout row; the rest
                    // matches the receivable loop above.
                    aquery += "1,4,'지급어음',";
                    aquery += Oledbcomm.ExecuteScalar().ToString() + ",5)";
                    Oledbcomm.CommandText = aquery;
                    Oledbcomm.ExecuteNonQuery();
                }

                //가수금, 가불금, 예수금, 예수부담금, 미지급금, 미수금 재설정
                Oledbcomm.Parameters.Clear();
                // igname goes through a parameter; the other values are concatenated into the
                // text.
                Oledbcomm.Parameters.AddWithValue("@igname", "");
                for (int i = 0; i < inout.Rows.Count; i++)
                {
                    Oledbcomm.Parameters["@igname"].Value = inout.Rows[i]["igname"].ToString();
                    aquery = "insert into Inout(itype,iuact,i_num,igname,ref_num,total_price,relation,adate,keyindex) values(";
                    aquery += inout.Rows[i]["itype"].ToString() + ",";
                    aquery += inout.Rows[i]["iuact"].ToString() + ",";
                    aquery += inout.Rows[i]["i_num"].ToString() + ",";
                    aquery += "@igname,";
                    aquery += inout.Rows[i]["ref_num"].ToString() + ",";
                    aquery += inout.Rows[i]["price"].ToString() + ",";
                    aquery += inout.Rows[i]["relation"].ToString() + ",";
                    // keyindex -1 is written on every rebuilt ledger row.
                    aquery += "'" + EndMonth.ToString("u").Substring(0, 10) + "',-1)";
                    Oledbcomm.CommandText = aquery;
                    Oledbcomm.ExecuteNonQuery();
                }
            }

            catch (Exception e)
            {
                // Any exception not caught locally ends the closing here; the remaining steps
                // after the failing statement are skipped.
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Empties each table named in the list. The try wraps the whole loop, so the first failure
        /// stops the tables after it.
        /// </summary>
        public void Al_delete(System.Collections.ArrayList al)
        {
			try{
				for(int i=0;i<al.Count;i++){
					Oledbcomm.CommandText = "delete from "+al[i].ToString();
					Oledbcomm.ExecuteNonQuery();
				}
			}catch(Exception e)
			{
				exception(e.ToString());
			}
        }

        /// <summary>
        /// Copies each listed table into a new table named with a "1" suffix. Each table has its
        /// own try, so one failure does not stop the rest.
        /// </summary>
        public void AI_clear(System.Collections.ArrayList al)
        {
            for (int i = 0; i < al.Count; i++)
            {
                try
                {
                    Oledbcomm.CommandText = "select * into " + al[i].ToString() + "1 from " + al[i].ToString();
                    Oledbcomm.ExecuteNonQuery();
                }catch(Exception e)
                {
                    exception(e.ToString());
                }
            }
        }

        /// <summary>
        /// Drops each listed table and renames its "1" copy back to the original name. AI_clear
        /// must have created the copy first, otherwise the rename fails after the drop.
        /// </summary>
        public void Al_clear2(System.Collections.ArrayList al)
		{
			for(int i=0;i<al.Count;i++){	
				try
				{
					ADOX.Catalog cat = new ADOX.Catalog();
					// A new catalog and connection are opened for every table in the list, built
					// from sys.zion_runner(se) and mdbpoint as given.
					cat.let_ActiveConnection("Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=" + sys.zion_runner(se) + ";Data Source=" + mdbpoint);
					cat.Tables.Delete(al[i].ToString());
					// If the drop above throws, this rename is skipped for that table.
					cat.Tables[al[i].ToString() + "1"].Name = al[i].ToString();
                 }catch(Exception e)
				{
					exception(e.ToString());
				}
			}
		}
        public void remake_cash() //캐쉬 재등록
        {
            try
            {
                Oledbcomm.CommandText = "select count(*) from Cash";
                if (Oledbcomm.ExecuteScalar().ToString() == "0")
                {
                    Oledbcomm.CommandText = "insert into Cash(num,caremain) values(1,0)"; //캐쉬등록화일 초기화
                    Oledbcomm.ExecuteNonQuery();
                }
            }
            catch (Exception e) 
            {
                exception(e.ToString());
                // If the count itself fails, the error is reported and the insert is tried anyway.
                try
                {
                    Oledbcomm.CommandText = "insert into Cash(num,caremain) values(1,0)"; //캐쉬등록화일 초기화
                    Oledbcomm.ExecuteNonQuery();
                }
                catch(Exception e2)
                {
                    exception(e2.ToString());
                }
            }
        }

        /// <summary>
        /// Removes every row, including the atype 99 opening rows that remove_table keeps.
        /// </summary>
        public void delete_buysell_products() //buysell_products_delete
        {
            try
            {
                Oledbcomm.CommandText = "delete from Buysell_products";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        public void delete_call() //call_delete
        {
            try
            {
                Oledbcomm.CommandText = "delete from Call";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        public void delete_supply()
        {
            try
            {
                Oledbcomm.CommandText = "delete from Supply";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        public void delete_newtax()
        {
            try
            {
                Oledbcomm.CommandText = "delete from New_tax";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Returns the atype of the Appear row with this keyindex. It returns 0 if no row matches,
        /// and the last row read if several match.
        /// </summary>
        public int chase_link(long keyindex)
        {
            int temp_val = 0;
            // The tab before WHERE is whitespace to the SQL parser.
            Oledbcomm.CommandText = "select atype from Appear\twhere keyindex=" + keyindex;
            Oledbreader = Oledbcomm.ExecuteReader();
            while (Oledbreader.Read())
            {
                try
                {
                    // A value that fails to convert is reported, and temp_val keeps its previous
                    // value.
                    temp_val = Convert.ToInt32(Oledbreader[0].ToString());

                }
                catch (Exception e)
                {
                    exception(e.ToString());
                }
            }
            Oledbreader.Close();

            return temp_val;
        }

        /// <summary>
        /// Empties the named table; BuySell_products gets special handling that keeps its
        /// opening-stock rows while products exist.
        /// </summary>
        public void remove_table(string table, string id)
        {
            try
            {
                    if (table == "BuySell_products")
                    {
                        Oledbcomm.CommandText = "select count(*) from Products";                        
                        if (Oledbcomm.ExecuteScalar().ToString() != "0")
                        {
                            // Keeps only the atype 99 opening rows when Products is not empty.
                            Oledbcomm.CommandText = "delete from " + table + " where not atype=99";
                            Oledbcomm.ExecuteNonQuery();
                            Oledbcomm.CommandText = "update " + table + " set unit=0 , remain_unit=0 where atype=99";
                            Oledbcomm.ExecuteNonQuery();
                        }
                        else
                        {
                            // No products left, so the opening rows are removed too.
                            Oledbcomm.CommandText = "delete from " + table;
                            Oledbcomm.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                    Oledbcomm.CommandText = "delete from " + table;
                    Oledbcomm.ExecuteNonQuery();
                    }

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }





    }
}
