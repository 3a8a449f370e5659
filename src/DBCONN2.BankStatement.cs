/*
 * Builds three report tables from the Bank, Call and Office data through the class's shared OleDb
 * command, reader and adapter, and returns each through the shared field dt: a bank-account ledger
 * with a running balance and subtotals, a per-account balance summary, and a list of bill
 * transactions. Each public method calls xml_load first, rebuilds dt from scratch, fills
 * intermediate tables from queries and then rewrites codes into display text before returning.
 * Summary rows are told apart from data rows by an empty date column and a RowError tag, set in
 * diagram_bank_statement or inline. Errors are passed to exception() and the possibly partial dt
 * is still returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN2
    {
        //은행입출금 내역
        public DataTable Db_bank_statement(string date_start, string date_end, string bank_name)
        {
            // xml_load runs before any query; every public method in this file starts the same way
            // before touching the shared command objects.
            xml_load();
            Application.DoEvents();
            DateTime past = Convert.ToDateTime(date_start);
            DateTime future = Convert.ToDateTime(date_end);
                // Reversed bounds are swapped, so a start later than the end still covers the same
                // span; past is always the earlier day and future the later one.
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    past = Convert.ToDateTime(date_end);
                    future = Convert.ToDateTime(date_start);
                }  
            DataTable middle;
            string bank_num = "";
            // Starts as the balance before the period and is advanced row by row below; it is the
            // running balance written into each ledger row.
            long balgi_remain = 0;
            string select = "";
            DataRow ins;
            //통장합계를 위한
            string day_tday_date = "", month_tday_date = "";
            // Accumulators for the current day and month; each is reset to zero only right after
            // its subtotal row is written.
            long day_in_sum=0, day_out_sum=0, month_in_sum = 0, month_out_sum = 0;
                try
                {
                    // Holds the raw ledger rows in query order; in_out is "1" for money into the
                    // account and "2" for money out, and drives the subtotals.
                    middle = new DataTable("middle");
                    middle.Columns.Add("atype");
                    middle.Columns.Add("cdate");
                    middle.Columns.Add("keyindex");
                    middle.Columns.Add("call_type");
                    middle.Columns.Add("call_price");
                    middle.Columns.Add("o_num");
                    middle.Columns.Add("u_num");
                    middle.Columns.Add("our_num");
                    middle.Columns.Add("user_num");
                    middle.Columns.Add("in_out");

                    // Result table in display order, written to the shared field so
                    // diagram_bank_statement can append subtotal rows to it.
                    dt = new DataTable("bank");
                    dt.Columns.Add("atype");
                    dt.Columns.Add("cdate");
                    dt.Columns.Add("keyindex");
                    dt.Columns.Add("call_type");
                    dt.Columns.Add("bank_in"); //입금액
                    dt.Columns.Add("bank_out"); //출금액
                    dt.Columns.Add("bank_remain"); //통장잔액
                    dt.Columns.Add("contents"); //적 요
                    dt.Columns.Add("note");
                    dt.Columns.Add("u_num");
                    dt.Columns.Add("our_num");
                    dt.Columns.Add("user_num");

                    //금융기관명 번호
                    try
                    {
                        // bank_name must match the Bank row's code and name joined by a comma;
                        // with no match ExecuteScalar returns null, ToString throws and the catch
                        // leaves bank_num empty.
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@bank1", bank_name);
                        Oledbcomm.CommandText = "select num from Bank where bacode+','+baname=@bank1";
                        bank_num = Oledbcomm.ExecuteScalar().ToString();
                    }
                    catch { bank_num = ""; }
                    //입금 데이타테이블 가져오기
                    select = "select atype,cdate,keyindex,call_type,(IIF((in_num='" + bank_num + "'),call_price,call_price+charge)) AS call_price,o_num,u_num,out_num,in_num,out_number,in_number from Call where ";
                    // Call types from 11 to 19 are read; only 11 to 15 get a direction below, so
                    // any other type in that range adds a row with empty in_out.
                    select += "call_type>10 and call_type<20 and ";
                    select += "( cdate between cdate('" + make_start(past, "day")+ "') and cdate('" + make_end(future, "day") + "'))";
                    select += " and (out_num='" + bank_num + "' or in_num='" + bank_num + "'";
                    select += ")";
                    // Ordering by date then keyindex is what the subtotal pass relies on: rows of
                    // one day, and of one month, must be adjacent.
                    select += " order by cdate,keyindex";
                    Oledbcomm.CommandText = select;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // Rows without a date are skipped, since the date is needed for the
                            // ledger and for the subtotal keys.
                            if (Oledbreader["cdate"].ToString() != "") // cdate가 없는건 값을 넣지 않는다.
                            {
                                ins = middle.NewRow();
                                ins["atype"] = Oledbreader["atype"];
                                // Column 1 is cdate; the "u" format starts with yyyy-MM-dd, so the
                                // first ten characters keep only the day.
                                ins["cdate"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                                ins["keyindex"] = Oledbreader["keyindex"];
                                ins["call_type"] = Oledbreader["call_type"];
                                ins["call_price"] = Oledbreader["call_price"];
                                ins["o_num"] = Oledbreader["o_num"];
                                ins["u_num"] = Oledbreader["u_num"];
                                // For types 11 to 14 the direction is fixed by the type; our_num
                                // is the account side and user_num the counterpart number where
                                // one exists.
                                if (Oledbreader["call_type"].ToString() == "11") //자사현금을 예입
                                {
                                    ins["our_num"] = Oledbreader["in_num"];
                                    ins["user_num"] = "";
                                    ins["in_out"] = "1";
                                }
                                else if (Oledbreader["call_type"].ToString() == "12") //은행에서 인출
                                {
                                    ins["our_num"] = Oledbreader["out_num"];
                                    ins["user_num"] = "";
                                    ins["in_out"] = "2";
                                }
                                else if (Oledbreader["call_type"].ToString() == "13") //관리처로 수금
                                {
                                    ins["our_num"] = Oledbreader["in_num"];
                                    ins["user_num"] = Oledbreader["out_number"];
                                    ins["in_out"] = "1";
                                }
                                else if (Oledbreader["call_type"].ToString() == "14") //은행으로 수금
                                {
                                    ins["our_num"] = Oledbreader["out_num"];
                                    ins["user_num"] = Oledbreader["in_number"];
                                    ins["in_out"] = "2";
                                }
                                else if (Oledbreader["call_type"].ToString() == "15") //자사통장간 이체
                                {
                                    // A transfer between own accounts has this account on either
                                    // side, so the direction is decided by which side equals
                                    // bank_num; out is "2", in is "1".
                                    if (Oledbreader["out_num"].ToString() == bank_num)
                                    {
                                        ins["our_num"] = Oledbreader["out_num"];
                                        ins["user_num"] = Oledbreader["in_num"];
                                        ins["in_out"] = "2";
                                    }
                                    else if (Oledbreader["in_num"].ToString() == bank_num)
                                    {
                                        ins["our_num"] = Oledbreader["in_num"];
                                        ins["user_num"] = Oledbreader["out_num"];
                                        ins["in_out"] = "1";
                                    }
                                }
                                middle.Rows.Add(ins);
                            }
                        }
                        catch (Exception er)
                        {
                            // A failing row is logged and skipped, and reading continues with the
                            // next row.
                            exception(er.ToString());
                        }
                    }
                    // The shared reader is closed here because the same command object is executed
                    // again just below.
                    Oledbreader.Close();

                	try{
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@date1", make_start(past, "day"));
                    // Opening balance: everything received before the start day minus everything
                    // sent with its charge, over types 11 to 15. For example receipts of 500 and
                    // payments of 120 with a charge of 5 give 375.
                    Oledbcomm.CommandText = "select SUM(IIF((in_num='"+ bank_num +"'),call_price,0))-SUM(IIF((out_num='"+ bank_num +"'),call_price+charge,0)) from Call where (in_num='"+ bank_num +"' or out_num='"+ bank_num +"')" +
                                        " AND call_type in (11,12,13,14,15) AND cdate < cdate(@date1)";
                    string balgi_remain2 = Oledbcomm.ExecuteScalar().ToString();
                    // SUM over no rows returns a null, which ToString turns into an empty string,
                    // so it is treated as a zero balance.
                    if (balgi_remain2 == "")
                        balgi_remain2 = "0";
                    balgi_remain = ConvertInt64(balgi_remain2);
                    	
                        // The opening-balance row has an empty date, so the later date-based loops
                        // treat it like a summary row.
                        ins=dt.NewRow();
                        ins["call_type"] = "전일잔액";  
                        ins["bank_remain"] = com_clong(balgi_remain2, true);
                        dt.Rows.Add(ins);
                	}catch(Exception e){exception(e.ToString());}

                    // Each transaction row is appended, then possibly a day subtotal and a month
                    // subtotal, in that order, so at a month end the day row comes before the
                    // month row.
                    for (int j = 0; j < middle.Rows.Count; j++)
                    {
                        day_tday_date = middle.Rows[j]["cdate"].ToString();
                        month_tday_date = middle.Rows[j]["cdate"].ToString().Substring(0,7);
                        
                        ins = dt.NewRow();
                        ins["atype"] = middle.Rows[j]["atype"];
                        ins["cdate"] = middle.Rows[j]["cdate"].ToString();
                        ins["keyindex"] = middle.Rows[j]["keyindex"];
                        ins["call_type"] = middle.Rows[j]["call_type"];
                        // Types 11 and 13 add to the balance and types 12 and 14 subtract; the
                        // value stored is the balance after this row, e.g. 375 then a deposit of
                        // 100 gives 475.
                        if (middle.Rows[j]["call_type"].ToString() == "11") //자사현금을 예입
                        {
                            ins["bank_in"]=middle.Rows[j]["call_price"];
                            ins["bank_out"]="0";
                            ins["bank_remain"] = balgi_remain + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            balgi_remain = balgi_remain + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                        }
                        else if (middle.Rows[j]["call_type"].ToString() == "12") //현금을 인출
                        {
                            ins["bank_in"] ="0";
                            ins["bank_out"] = middle.Rows[j]["call_price"].ToString(); ;
                            ins["bank_remain"] = balgi_remain - ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            balgi_remain = balgi_remain - ConvertInt64(middle.Rows[j]["call_price"].ToString());
                        }
                        else if (middle.Rows[j]["call_type"].ToString() == "13") //은행으로 수금
                        {
                            ins["bank_in"] = middle.Rows[j]["call_price"];
                            ins["bank_out"] = "0";
                            ins["bank_remain"] = balgi_remain + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            balgi_remain = balgi_remain + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                        }
                        else if (middle.Rows[j]["call_type"].ToString() == "14") //은행에서 지급
                        {
                            ins["bank_in"] = "0";
                            ins["bank_out"] = middle.Rows[j]["call_price"];
                            ins["bank_remain"] = balgi_remain - ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            balgi_remain = balgi_remain - ConvertInt64(middle.Rows[j]["call_price"].ToString());
                        }
                        else if (middle.Rows[j]["call_type"].ToString() == "15") //자사통장간 이체
                        {
                            // For type 15 the direction saved in the first pass decides the sign
                            // of the balance change.
                            if (middle.Rows[j]["in_out"].ToString() == "1")
                            {
                                ins["bank_in"] = middle.Rows[j]["call_price"];
                                ins["bank_out"] = "0";
                                ins["bank_remain"] = balgi_remain + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                balgi_remain = balgi_remain + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2")
                            {
                                ins["bank_in"] = "0";
                                ins["bank_out"] = middle.Rows[j]["call_price"];
                                ins["bank_remain"] = balgi_remain - ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                balgi_remain = balgi_remain - ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }   
                        }
                        ins["contents"] = "";
                        // note holds the office number for now; the final loop swaps it for names.
                        ins["note"] = middle.Rows[j]["o_num"];
                        ins["u_num"] = middle.Rows[j]["u_num"];
                        ins["our_num"] = middle.Rows[j]["our_num"];
                        ins["user_num"] = middle.Rows[j]["user_num"];
                        dt.Rows.Add(ins);

                        //일계가 필요한곳에 일자입출금의 계를 넣어준다.
                        if (j + 1 == middle.Rows.Count)
                        {//마지막이라
                            if (middle.Rows[j]["in_out"].ToString() == "1") //입금
                            {
                                day_in_sum = day_in_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                // Rows with an in_out other than "1" or "2" add nothing to either
                                // sum.
                                day_out_sum = day_out_sum + 0;
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2") //출금
                            {
                                day_in_sum = day_in_sum + 0;
                                day_out_sum = day_out_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                            diagram_bank_statement(day_tday_date, day_in_sum, day_out_sum, "일계");
                        }
                        else if (day_tday_date != middle.Rows[j + 1]["cdate"].ToString()) //현재날짜랑 다음날짜가 다를때
                        {
                            if (middle.Rows[j]["in_out"].ToString() == "1") //입금
                            {
                                day_in_sum = day_in_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                day_out_sum = day_out_sum + 0;
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2") //출금
                            {
                                day_in_sum = day_in_sum + 0;
                                day_out_sum = day_out_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                            diagram_bank_statement(day_tday_date, day_in_sum, day_out_sum, "일계");
                            day_tday_date = middle.Rows[j + 1]["cdate"].ToString();
                            day_in_sum = 0;
                            day_out_sum = 0;
                        }
                        else
                        {
                            if (middle.Rows[j]["in_out"].ToString() == "1") //입금
                            {
                                day_in_sum = day_in_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                day_out_sum = day_out_sum + 0;
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2") //출금
                            {
                                day_in_sum = day_in_sum + 0;
                                day_out_sum = day_out_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                        }
                        //월계
                        if (j + 1 == middle.Rows.Count)
                        {//마지막이라
                            if (middle.Rows[j]["in_out"].ToString() == "1") //입금
                            {
                                month_in_sum = month_in_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                month_out_sum = month_out_sum + 0;
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2") //출금
                            {
                                month_in_sum = month_in_sum + 0;
                                month_out_sum = month_out_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                            diagram_bank_statement(month_tday_date, month_in_sum, month_out_sum, "월계");
                        }
                        else if (month_tday_date != middle.Rows[j + 1]["cdate"].ToString().Substring(0,7)) //현재월과 다음월이 다를때
                        {
                            if (middle.Rows[j]["in_out"].ToString() == "1") //입금
                            {
                                month_in_sum = month_in_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                month_out_sum = month_out_sum + 0;
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2") //출금
                            {
                                month_in_sum = month_in_sum + 0;
                                month_out_sum = month_out_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                            diagram_bank_statement(month_tday_date, month_in_sum, month_out_sum, "월계");
                            month_tday_date = middle.Rows[j + 1]["cdate"].ToString().Substring(0, 7);
                            month_in_sum = 0;
                            month_out_sum = 0;
                        }
                        else
                        {
                            if (middle.Rows[j]["in_out"].ToString() == "1") //입금
                            {
                                month_in_sum = month_in_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                                month_out_sum = month_out_sum + 0;
                            }
                            else if (middle.Rows[j]["in_out"].ToString() == "2") //출금
                            {
                                month_in_sum = month_in_sum + 0;
                                month_out_sum = month_out_sum + ConvertInt64(middle.Rows[j]["call_price"].ToString());
                            }
                        }
                        // Keeps the window responsive during long loops.
                        Application.DoEvents();
                    }

                    //월계합계
                    if (dt.Rows.Count != 0)
                    {
                        // The month sums are reused here to total every month subtotal row into
                        // one cumulative row.
                        month_in_sum = 0;
                        month_out_sum = 0;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // Summary rows have an empty date; a month subtotal's call_type looks
                            // like "(월계:yyyy-MM)", whose characters from index 1 are "월계". The
                            // empty check stops Substring running on the opening-balance row's
                            // empty fields, and transaction rows never reach it because their date
                            // is set.
                            if (dt.Rows[j]["cdate"].ToString()=="" && dt.Rows[j]["call_type"].ToString() != "" && 
                                dt.Rows[j]["call_type"].ToString().Substring(1,2) == "월계")
                            {
                                // This runs before the comma formatting below, while bank_in and
                                // bank_out still hold plain digit strings from
                                // diagram_bank_statement.
                                month_in_sum = month_in_sum + ConvertInt64(dt.Rows[j]["bank_in"].ToString());
                                month_out_sum = month_out_sum + ConvertInt64(dt.Rows[j]["bank_out"].ToString());
                            }
                        }

                        // An empty date makes diagram_bank_statement write the label without a
                        // date part.
                        diagram_bank_statement("", month_in_sum, month_out_sum, "누계");
                    }

                    //데이터 테이블(dt)의 bank_remain을 계속 ,를 붙여주는 작업
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Display formatting happens only after all arithmetic on the amounts is
                        // finished.
                        dt.Rows[j]["bank_in"] = com_clong(dt.Rows[j]["bank_in"].ToString(), true);
                        dt.Rows[j]["bank_out"] = com_clong(dt.Rows[j]["bank_out"].ToString(), true);
                        dt.Rows[j]["bank_remain"] = com_clong(dt.Rows[j]["bank_remain"].ToString(), true);
                    }

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                            string name1 = "",name2="";
                            // Only transaction rows are relabelled; summary rows keep the text
                            // they already have.
                            if(dt.Rows[j]["cdate"].ToString() != "") //합계행을 제외한 행만
                            {
                                if (dt.Rows[j]["call_type"].ToString() == "11") //자사현금을 예입
                                {
                                    dt.Rows[j]["call_type"] = "자사현금을 예입";
                                }
                                else if (dt.Rows[j]["call_type"].ToString() == "12") //현금을 인출
                                {
                                    dt.Rows[j]["call_type"] = "현금을 인출";
                                }
                                else if (dt.Rows[j]["call_type"].ToString() == "13") //은행으로 수금
                                {
                                    // A type 13 row with atype 99 is shown as a carry-over entry,
                                    // with its keyindex and contents blanked.
                                    if (dt.Rows[j]["atype"].ToString() == "99")
                                    {
                                        dt.Rows[j]["keyindex"] = "";
                                        dt.Rows[j]["call_type"] = "(이월처리)";
                                        dt.Rows[j]["contents"] = "";
                                    }
                                    else
                                        dt.Rows[j]["call_type"] = "은행으로 수금";
                                }
                                else if (dt.Rows[j]["call_type"].ToString() == "14") //은행으로 지급
                                {
                                    dt.Rows[j]["call_type"] = "은행으로 지급";
                                }
                                else if (dt.Rows[j]["call_type"].ToString() == "15") //자사통장간 이체
                                {
                                    dt.Rows[j]["call_type"] = "자사통장간 이체";
                                }
                                // get_bank looks up the counterpart number; its entries at indices
                                // 2 and 1 are joined into the contents text.
                                if (dt.Rows[j]["user_num"].ToString() != "")
                                {
                                    string[] gt_bank = get_bank(dt.Rows[j]["user_num"].ToString());
                                    name1 = gt_bank[2];
                                    name2 = gt_bank[1];
                                }
                                // With no name found, the raw counterpart number is shown instead;
                                // atype picks the prefix, and any atype not listed leaves contents
                                // as it was.
                                if (name1 != "")
                                {
                                    if (dt.Rows[j]["atype"].ToString() == "1")
                                    {
                                        dt.Rows[j]["contents"] = "매입대금 지급," + name1 + "," + name2;
                                    }
                                    else if (dt.Rows[j]["atype"].ToString() == "2")
                                    {
                                        dt.Rows[j]["contents"] = "매출대금 수금," + name1 + "," + name2;
                                    }
                                    else if (dt.Rows[j]["atype"].ToString() == "3")
                                    {
                                        dt.Rows[j]["contents"] = "외상대수금," + name1 + "," + name2;
                                    }
                                    else if (dt.Rows[j]["atype"].ToString() == "4")
                                    {
                                        dt.Rows[j]["contents"] = "외상대 지급," + name1 + "," + name2;
                                    }
                                    else if (dt.Rows[j]["atype"].ToString() == "5")
                                    {
                                        dt.Rows[j]["contents"] = "입출금 경비," + name1 + "," + name2;
                                    }
                                }
                                else
                                {
                                    if (dt.Rows[j]["atype"].ToString() == "1")
                                        dt.Rows[j]["contents"] = "매입대금 지급," + dt.Rows[j]["user_num"].ToString();
                                    else if (dt.Rows[j]["atype"].ToString() == "2")
                                        dt.Rows[j]["contents"] = "매출대금 수금," + dt.Rows[j]["user_num"].ToString();
                                    else if (dt.Rows[j]["atype"].ToString() == "3")
                                        dt.Rows[j]["contents"] = "외상대수금," + dt.Rows[j]["user_num"].ToString();
                                    else if (dt.Rows[j]["atype"].ToString() == "4")
                                        dt.Rows[j]["contents"] = "외상대 지급," + dt.Rows[j]["user_num"].ToString();
                                    else if (dt.Rows[j]["atype"].ToString() == "5")
                                        dt.Rows[j]["contents"] = "입출금 경비," + dt.Rows[j]["user_num"].ToString();
                                    else if (dt.Rows[j]["atype"].ToString() == "99")
                                        dt.Rows[j]["contents"] = "";
                                }
                                //회 사명,수신팩스번호을 적어줘!
                                if (dt.Rows[j]["atype"].ToString() != "99")
                                {
                                    // note still holds the office number from the first pass and
                                    // u_num the user number; both are replaced by the lookup entry
                                    // at index 1, joined by a comma.
                                    string office123 = get_office(dt.Rows[j]["note"].ToString())[1];
                                    string faxuser = get_user(dt.Rows[j]["u_num"].ToString())[1];
                                    dt.Rows[j]["note"] = office123 + "," + faxuser;
                                }
                                else if (dt.Rows[j]["atype"].ToString() == "99")
                                    dt.Rows[j]["note"] = "";
                            }
                        Application.DoEvents();
                    }
                    // These columns served only the lookups and the carry-over check and are
                    // removed before returning.
                    dt.Columns.Remove("atype");
                    dt.Columns.Remove("u_num");
                    dt.Columns.Remove("our_num");
                    dt.Columns.Remove("user_num");
                }
                catch (Exception er)
                {
                    exception(er.ToString());
                }
                // On an early failure dt may be partly filled, or hold whatever the shared field
                // held before.
                return dt;
        }
        /// <summary>
        /// Appends one summary row to the shared dt, so dt must already have been created with the
        /// ledger columns. The RowError tag is "1" for the day subtotal, "11" for month and "111"
        /// for the cumulative row, and call_type becomes "(type:date)", or "(type)" when da is
        /// empty. Amounts are stored as plain digit strings, and cdate is left empty so other loops
        /// can spot the row. Any other type value gets no RowError tag.
        /// </summary>
        private void diagram_bank_statement(string da, long in_price, long out_price, string type)
        {
            try
            {
                DataRow ins = dt.NewRow();
                if (type == "일계")
                {
                    ins.RowError = "1";
                }
                else if (type == "월계")
                {
                    ins.RowError = "11";
                }
                else if (type =="누계")
                {
                    ins.RowError = "111";
                }

                if(da != "")
                    ins["call_type"] = "("+type+":"+da+")";
                else
                    ins["call_type"] = "(" + type + ")";
                
                ins["bank_in"]=in_price.ToString();
                ins["bank_out"] = out_price.ToString();
                dt.Rows.Add(ins);
                
            }
            catch (Exception er)
            {
                exception(er.ToString());
            }
        }

        //은행잔액표
        public DataTable Db_bank_remain_statemnt(string date_start, string date_end, string bank_num1, string bank_num2)
        {
            xml_load();
            Application.DoEvents();
            // Receives the list of accounts to report on.
            DataTable tt = new DataTable("bank_num");
            DataTable middle;
            DataRow ins;
            long sum_remain = 0;
            // Sums for the current account, reset for each one; a_price is what it received and
            // a_price2 what it sent, charges included.
            long a_price = 0, a_price2 = 0;
            try 
            {
                middle = new DataTable("bank");
                middle.Columns.Add("bank_name");
                middle.Columns.Add("bank_num");
                middle.Columns.Add("bank_number");
                middle.Columns.Add("in_price");
                middle.Columns.Add("out_price");

                dt = new DataTable("bank_remain");
                dt.Columns.Add("b_num");
                dt.Columns.Add("bname");
                dt.Columns.Add("bnumber");
                dt.Columns.Add("price");

                //등록되어있는 은행 num 가져오기
                Oledbcomm.Parameters.Clear();
                // With bank_num1 set, only account numbers from bank_num1 to bank_num2 inclusive
                // are read; both must then parse as Int64, or the outer catch is reached.
                if (bank_num1 != "")
                {
                    Oledbcomm.Parameters.Add("@bank_num1", Convert.ToInt64(bank_num1));
                    Oledbcomm.Parameters.Add("@bank_num2", Convert.ToInt64(bank_num2));
                    Oledbcomm.CommandText = "select num as ba_num,baname,banumber from Bank where num between @bank_num1 and @bank_num2";
                }
                else
                {
                    Oledbcomm.CommandText = "select num as ba_num,baname,banumber from Bank";
                }

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(tt);
                // Cleared so the per-account queries below run with no parameters left over.
                Oledbcomm.Parameters.Clear();

                for (int k = 0; k < tt.Rows.Count; k++)
                {
                    a_price = 0;
                    a_price2 = 0;
                    //입금내역중 은행번호와 일치하는것 데이터테이블 만들기
                    Oledbcomm.CommandText = "select sum(call_price) from Call where ";
                    Oledbcomm.CommandText += "call_type>10 and call_type<20 and ";
                    // An empty start date means today; once set, later passes reuse it.
                    if (date_start =="")
                        date_start = DateTime.Now.ToString("u").Substring(0, 10);
                    // Only the start date bounds these sums: they cover everything up to the start
                    // day, so the result is the balance as of that day.
                    Oledbcomm.CommandText += " cdate <= cdate('" + make_start(Convert.ToDateTime(date_start), "day")+ "')";
                    Oledbcomm.CommandText += "and in_num='" + tt.Rows[k]["ba_num"].ToString() + "'";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                a_price = ConvertInt64(Oledbreader[0].ToString());
                            }
                        }
                        catch (Exception er)
                        { exception(er.ToString()); }
                    }
                    Oledbreader.Close();

                    //출금내역중 은행번호와 일치하는것 데이터테이블 만들기
                    Oledbcomm.CommandText = "select sum(call_price+charge) from Call where ";
                    Oledbcomm.CommandText += "call_type>10 and call_type<20 and ";
                    if (date_start == "")
                        date_start = DateTime.Now.ToString("u").Substring(0, 10);
                    Oledbcomm.CommandText += " cdate <= cdate('" + make_start(Convert.ToDateTime(date_start), "day")+ "')";
                    Oledbcomm.CommandText += "and out_num='" + tt.Rows[k]["ba_num"].ToString() + "'";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                a_price2 = ConvertInt64(Oledbreader[0].ToString());
                            }
                        }
                        catch (Exception er)
                        { exception(er.ToString()); }
                    }
                    Oledbreader.Close();

                    // Accounts with no movement on either side are left out of the report.
                    if(a_price!=0 || a_price2!=0)
                    {
                        ins = middle.NewRow();
                        ins["bank_name"] = tt.Rows[k]["baname"];
                        ins["bank_num"] = tt.Rows[k]["ba_num"];
                        ins["bank_number"] = tt.Rows[k]["banumber"];
                        ins["in_price"] = a_price;
                        ins["out_price"] =  a_price2;
                        middle.Rows.Add(ins); 
                    }
                }
                if (middle.Rows.Count != 0)
                {
                    for (int j = 0; j < middle.Rows.Count; j++)
                    {
                        ins = dt.NewRow();
                        ins["b_num"] = middle.Rows[j]["bank_num"];
                        ins["bname"] = middle.Rows[j]["bank_name"];
                        ins["bnumber"] = middle.Rows[j]["bank_number"];
                        // The balance is received minus sent, e.g. 900 in and 250 out give 650;
                        // sum_remain totals these over all listed accounts.
                        ins["price"] = ConvertInt64(middle.Rows[j]["in_price"].ToString()) -
                                       ConvertInt64(middle.Rows[j]["out_price"].ToString());
                        dt.Rows.Add(ins);
                        sum_remain = sum_remain + ConvertInt64(middle.Rows[j]["in_price"].ToString()) - ConvertInt64(middle.Rows[j]["out_price"].ToString());
                        // dt started empty and gets one row per middle row, so index j finds the
                        // row just added; its account number is replaced by get_bank's entry at
                        // index 0.
                        if (dt.Rows[j]["b_num"].ToString() != "")
                        { dt.Rows[j]["b_num"] = get_bank(dt.Rows[j]["b_num"].ToString())[0]; }
                    }
                }
                //누계합계
                if (dt.Rows.Count != 0)
                {
                    ins = dt.NewRow();
                    // The total row is tagged with RowError "1" and labelled in bnumber, matching
                    // the summary rows of the other reports.
                    ins.RowError = "1";
                    ins["bnumber"] = "(누계)";
                    ins["price"] = sum_remain;
                    dt.Rows.Add(ins);
                    for (int j = 0; j < dt.Rows.Count; j++) //데이터 테이블(dt)의 com으로 ,를 붙여주는 작업
                    {
                        // Formatting runs last, over the total row too, once sum_remain has been
                        // computed from plain numbers.
                        dt.Rows[j]["price"] = com_clong (dt.Rows[j]["price"].ToString(), true);
                    }

                }
            }
            catch(Exception er)
            {
                exception(er.ToString());
            }
            return dt;
        }
        
        //매출, 매입 담당자별 내역
        public DataTable Db_bill_depart_statement(string date_start, string date_end, string office1, string office2,string choice)
        {
            xml_load();
            Application.DoEvents();
            // The swap gives an ordered pair, but the filter below is built from the strings as
            // passed in.
            DateTime past = Convert.ToDateTime(date_start);
            DateTime future = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                past = Convert.ToDateTime(date_end);
                future = Convert.ToDateTime(date_start);
            }  

            DataTable middle;
            long bill_remain = 0;
            string select = "";
            DataRow ins;

            // Field names and values passed to Diagram_where_pra to build the rest of the where
            // clause: a date field and the office code joined with its name, against the two dates
            // and the two office bounds.
            string[] str_1 ={"cdate", "oc.ocode+','+oc.onames " };
            string[] str_2 = { date_start, date_end, office1, office2 };

            try
            {
                middle = new DataTable("middle");
                // Result table; num and atype are working columns that are removed once the total
                // is built.
                dt = new DataTable("bill");
                dt.Columns.Add("date"); //날짜
                dt.Columns.Add("bnumber"); //환어음번호
                dt.Columns.Add("bprice"); //금액
                dt.Columns.Add("bedate"); //만기일
                dt.Columns.Add("getoffice"); //받는 처
                dt.Columns.Add("giveoffice"); //주는 처
                dt.Columns.Add("keyindex"); //키인덱스
                dt.Columns.Add("num");
                dt.Columns.Add("atype");


                // choice "0" reads types 21 and 23, "1" reads type 22; any other value leaves dt
                // with its columns and no rows.
                if (choice=="0") //매출환어음
                {
                    select = "select ca.num,call_type,cdate,out_num,keyindex,call_price,call_option,o_num,in_num,atype from Call" +
                             " AS ca LEFT OUTER JOIN (select * from Office) AS oc ON oc.num=ca.o_num" +
                             " where (call_type=21 or call_type=23) and ";
                    select += Diagram_where_pra(str_1, str_2, true);
                    select += "order by cdate,keyindex";
                    Oledbcomm.CommandText = select;
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(middle);
                    if (middle.Rows.Count != 0)
                    {
                        // The first pass adds only type 21 bills, so that type 23 endorsement rows
                        // can then find the bill they belong to.
                        for (int j = 0; j < middle.Rows.Count; j++) //환어음소스테이블(우선당기기)
                        {
                            if (middle.Rows[j]["call_type"].ToString() == "21") //매출환어음
                            {
                                ins = dt.NewRow();
                                ins["date"] = Convert.ToDateTime(middle.Rows[j]["cdate"]).ToString("u").Substring(0, 10);
                                ins["bnumber"] = middle.Rows[j]["out_num"];
                                ins["bprice"] = middle.Rows[j]["call_price"];
                                ins["bedate"] = middle.Rows[j]["call_option"];
                                ins["getoffice"] = middle.Rows[j]["o_num"];
                                ins["giveoffice"] = "";
                                ins["keyindex"] = middle.Rows[j]["keyindex"];
                                ins["num"] = middle.Rows[j]["num"];
                                ins["atype"] = middle.Rows[j]["atype"];
                                dt.Rows.Add(ins);
                            }
                        }
                        // Each type 23 row names its bill's Call num in in_num; the first bill
                        // with that num gets the endorser's office as giveoffice. Endorsements
                        // with no matching bill are dropped.
                        for (int j = 0; j < middle.Rows.Count; j++) //환어음이서테이블
                        {
                            if (middle.Rows[j]["call_type"].ToString() == "23") //환어음 이서
                            {
                                for (int p = 0; p < dt.Rows.Count; p++)
                                {
                                    if (middle.Rows[j]["in_num"].ToString() == dt.Rows[p]["num"].ToString())
                                    {
                                        dt.Rows[p]["giveoffice"] = middle.Rows[j]["o_num"];
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (choice == "1") //매입입금표
                {
                    select = "select ca.num,call_type,cdate,out_num,keyindex,call_price,call_option,o_num,in_num,atype from Call" +
                         " AS ca LEFT OUTER JOIN (select * from Office) AS oc ON oc.num=ca.o_num" +
                         " where call_type=22 and ";
                    select += Diagram_where_pra(str_1, str_2, true);
                    select += "order by cdate,keyindex";
                    Oledbcomm.CommandText = select;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // Rows without a date are skipped; column 2 is cdate, trimmed to
                            // yyyy-MM-dd.
                            if (Oledbreader["cdate"].ToString() != "")
                            {
                                ins = dt.NewRow();
                                ins["date"] = Oledbreader.GetDateTime(2).ToString("u").Substring(0,10);
                                ins["bnumber"] = Oledbreader["out_num"];
                                ins["bprice"] =  Oledbreader["call_price"].ToString(); ;
                                ins["bedate"] = Oledbreader["call_option"];
                                ins["getoffice"] ="";
                                ins["giveoffice"] = Oledbreader["o_num"];
                                ins["keyindex"] = Oledbreader["keyindex"];
                                ins["atype"] = Oledbreader["atype"];
                                dt.Rows.Add(ins);
                            }
                        }
                        catch (Exception er)
                        {
                            // A failing row is logged and reading goes on with the next.
                            exception(er.ToString());
                        }
                    }
                    // Closed here because the shared reader must be free before the next command
                    // runs.
                    Oledbreader.Close();
                }
                //이름 바꿔주기
                for (int j = 0; j < dt.Rows.Count; j++) 
                {
                    //오피스번호를 오피스이름으로 바꿔주기
                    dt.Rows[j]["getoffice"] = get_office(dt.Rows[j]["getoffice"].ToString())[1];
                    // Office numbers, or empty strings, are replaced by get_office's entry at
                    // index 1.
                    dt.Rows[j]["giveoffice"] = get_office(dt.Rows[j]["giveoffice"].ToString())[1];
                    // atype 99 rows are kept but show no keyindex.
                    if (dt.Rows[j]["atype"].ToString() == "99")
                    {
                        dt.Rows[j]["keyindex"] = "";
                    }
                    // The total is taken from the raw amounts, before any comma formatting.
                    bill_remain = bill_remain + ConvertInt64(dt.Rows[j]["bprice"].ToString());
                }

                //누계합계
                if (dt.Rows.Count != 0)
                {
                    // The working columns are removed only when there are rows; an empty result
                    // keeps them.
                    dt.Columns.Remove("num");
                    dt.Columns.Remove("atype");
                    ins = dt.NewRow();
                    // The total row is tagged with RowError "1" and its label is put in bnumber,
                    // as in the balance summary.
                    ins.RowError = "1";
                    ins["bnumber"] = "(누계)";
                    ins["bprice"] = bill_remain;
                    dt.Rows.Add(ins);
                    for (int j = 0; j < dt.Rows.Count; j++) //데이터 테이블(dt)의 com으로 ,를 붙여주는 작업
                    {
                        // Every amount, the total included, is formatted only after the sum is
                        // complete.
                        dt.Rows[j]["bprice"] = com_clong(dt.Rows[j]["bprice"].ToString(), true);
                    }
                }
            }
            catch (Exception er)
            {
                // Failures are logged, and dt is returned in whatever state it reached.
                exception(er.ToString());
            }
            return dt;
        }
    }
}
