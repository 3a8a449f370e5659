/*
 * Builds the bill (어음) report tables from Call rows of types 21, 22 and 23, which
 * Convert_call_type labels 어음수취, 어음발행 and 어음양도, and holds the lookup, WHERE-building, tax and
 * number-formatting helpers those reports use. Each report assigns a new table to dt, runs one
 * filtered query through the shared Oledbcomm, with the filter built by Diagram_where or
 * Diagram_where_pra, and reshapes or enriches the rows in memory. When rows exist, it then sums
 * the amounts, formats them with com_clong and appends a '(누계)' total row flagged with RowError
 * "1". Every query here reuses the same Oledbcomm and Oledbreader, so a reader has to be closed
 * before the next command is set, and parameters added by Diagram_where_pra last only until the
 * next Parameters.Clear. Errors are handed to exception() and the methods return whatever they had
 * built by then.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace selvalin
{
    public partial class DBCONN2
    {
        /// <summary>
        /// 어음내역서
        /// </summary>
        /// <param name="date_start">발행일 시작</param>
        /// <param name="date_end">발행일 끝</param>
        /// <param name="office1">거래처 시작</param>
        /// <param name="office2">거래처 끝</param>
        public DataTable Db_bill_expire_statement(string date_start, string date_end, string office1, string office2, string choice)
        {
            // 금액설정
            xml_load();

            // Lets the window process pending messages before the queries below block the UI
            // thread.
            Application.DoEvents();
            // Running total of bprice over the bill rows, taken before formatting; it becomes the
            // '(누계)' row.
            long stamount = 0;
            string str = "";
            // Call num of the bill whose status is being traced in the second pass.
            string bnum = "";

            DataRow rows;
            // Pairs with where: index 0 (first ten characters of call_option, the value shown as
            // end_date) takes date_start/date_end, and index 1 (ocode and onames joined by a
            // comma) takes office1/office2.
            string[] column_name = { "left(call_option,10)", "ocode+','+onames" };
            string[] where = { date_start, date_end, office1, office2 };
            try
            {
                // Columns added by name only are string columns, so every value written into them,
                // including the long total, is stored as text.
                dt = new DataTable("final");
                dt.Columns.Add("end_date");
                dt.Columns.Add("bnumber");
                dt.Columns.Add("bprice");
                dt.Columns.Add("office");
                dt.Columns.Add("birth_date");
                dt.Columns.Add("status");

                // 받을어음
                if (choice == "0")
                {
                    // choice "0" reads received bills (call_type 21). Diagram_where_pra clears and
                    // refills Oledbcomm.Parameters, so it has to run after nothing else is bound
                    // and before the query executes.
                    str = "select out_num,call_option,call_price,o_num,cdate from Call AS ca LEFT OUTER JOIN (select * from Office) " +
                        "AS oc ON oc.num=ca.o_num where call_type=21 and ";
                    // Its parameters stay on Oledbcomm until the status loop below clears them.
                    // Callers append this right after 'and ', so at least one pair needs a value.
                    str += Diagram_where_pra(column_name, where, true);
                    str += "order by call_option,keyindex";
                    Oledbcomm.CommandText = str;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            rows = dt.NewRow();
                            rows["end_date"] = Oledbreader["call_option"];
                            rows["bnumber"] = Oledbreader["out_num"];
                            rows["bprice"] = Oledbreader["call_price"];
                            rows["office"] = Oledbreader["o_num"];
                            // Ordinal 4 is cdate. Format "u" renders yyyy-MM-dd HH:mm:ssZ, so the
                            // first ten characters are the date. A DBNull cdate throws here, and
                            // the catch drops that row before it is added.
                            rows["birth_date"] = Oledbreader.GetDateTime(4).ToString("u").Substring(0, 10);
                            rows["status"] = "";
                            dt.Rows.Add(rows);
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();                 
                }
                    // 지급어음
                else if (choice == "1")
                {
                    // choice "1" reads issued bills (call_type 22) through Diagram_where, which
                    // writes the values into the SQL text as quoted literals. Any other choice
                    // leaves the table empty, with its columns but no total row.
                    str = "select out_num,call_option,call_price,o_num,cdate from Call AS ca LEFT OUTER JOIN (select * from Office) " +
                        "AS oc ON oc.num=ca.o_num where call_type=22 and ";
                    str += Diagram_where(column_name, where, true);
                    str += "order by call_option,keyindex";
                    Oledbcomm.CommandText = str;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {                                                          
                            rows = dt.NewRow();
                            rows["end_date"] = Oledbreader["call_option"];
                            rows["bnumber"] = Oledbreader["out_num"];
                            rows["bprice"] = Oledbreader["call_price"].ToString();
                            rows["office"] = Oledbreader["o_num"];
                            rows["birth_date"] = Oledbreader.GetDateTime(4).ToString("u").Substring(0,10);
                            rows["status"] = "";
                            dt.Rows.Add(rows);
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                  
                }
                // Second pass over the collected bills: it swaps the office num for its name and
                // derives a status. It runs only after the reader above is closed, because
                // get_office and the lookups reuse Oledbcomm and Oledbreader.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string moum = "";                                     
                    // get_office returns {ocode, onames}, and index 1 puts the name in place. A
                    // num with no Office row gives an empty name.
                    if (dt.Rows[i]["office"].ToString() != "") dt.Rows[i]["office"] = get_office(dt.Rows[i]["office"].ToString())[1];
                    if (dt.Rows[i]["bnumber"].ToString() != "")
                    {
                        // Clearing drops the filter parameters left by Diagram_where_pra, so only
                        // @out_num is bound to this lookup.
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@out_num", dt.Rows[i]["bnumber"].ToString());
                        // Finds Call rows of type 21 or 22 with the same bill number. When several
                        // match, the last one read sets bnum.
                        Oledbcomm.CommandText = "select num from Call where call_type in (21,22) and out_num=@out_num";
                        Oledbreader = Oledbcomm.ExecuteReader();
                        while (Oledbreader.Read())
                        {
                            try
                            {
                                if (Oledbreader["num"].ToString() != "")
                                {
                                    bnum = Oledbreader["num"].ToString();
                                }
                                else
                                {
                                    bnum = "";
                                }
                            }
                            catch (Exception e)
                            {
                                exception(e.ToString());
                            }
                        }
                        Oledbreader.Close();
                        // When bnum is empty, the status is not looked up here and ends up as 미결.
                        if (bnum != "")
                        {
                            // 양도
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@in_num", bnum);
                            // A type 23 Call whose in_num points at this bill marks it as
                            // transferred (양도). This check comes first, so a transfer overrides
                            // any Inout-based state.
                            Oledbcomm.CommandText = "select count(*) from Call where call_type=23 and in_num=@in_num";
                            if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0) dt.Rows[i]["status"] = "양도";
                            else
                            {
                                // 상태
                                Oledbcomm.CommandText = "select i_num from Inout where ref_num=" + bnum+ " and iuact in (2,3,4,5) ORDER BY adate, keyindex, num";
                                Oledbreader = Oledbcomm.ExecuteReader();
                                while (Oledbreader.Read())
                                {
                                    try
                                    {
                                        // Empty i_num values are skipped, so moum keeps the last
                                        // non-empty one.
                                        if (Oledbreader["i_num"].ToString() != "") moum = Oledbreader["i_num"].ToString();
                                    }
                                    catch (Exception e)
                                    {
                                        exception(e.ToString());
                                    }
                                }
                                Oledbreader.Close();
                                //상환,부도,만기
                                try
                                {
                                    // The second space-separated word of the Item's iuname decides
                                    // the status: 만기상환 gives 상환, 할인 gives 할인, and 부도 gives 부도. Any
                                    // other word, or a one-word name, leaves the status empty. If
                                    // moum is still empty, the text ends in 'num=' and the
                                    // resulting error goes to the catch below.
                                    Oledbcomm.CommandText = "select iuname from Item where num=" + moum;
                                    Oledbreader = Oledbcomm.ExecuteReader();
                                    while (Oledbreader.Read())
                                    {
                                        try
                                        {
                                            if (Oledbreader["iuname"].ToString() != "")
                                            {
                                                if (Oledbreader["iuname"].ToString().Split(' ').Length > 1)
                                                {
                                                    if (Oledbreader["iuname"].ToString().Split(' ')[1] == "만기상환")
                                                    {
                                                        dt.Rows[i]["status"] = "상환";
                                                    }
                                                    else if (Oledbreader["iuname"].ToString().Split(' ')[1] == "할인")
                                                    {
                                                        dt.Rows[i]["status"] = "할인";
                                                    }
                                                    else if (Oledbreader["iuname"].ToString().Split(' ')[1] == "부도")
                                                    {
                                                        dt.Rows[i]["status"] = "부도";
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            exception(e.ToString());
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    exception(e.ToString());
                                }
                                Oledbreader.Close();
                            }
                        }

                    }
                    // A bill with no transfer and no recognised Item word is shown as 미결.
                    if (dt.Rows[i]["status"].ToString() == "") dt.Rows[i]["status"] = "미결";
                    // The raw amount is summed before formatting; the formatting loop later
                    // rewrites every cell, including the total.
                    stamount += ConvertInt64(dt.Rows[i]["bprice"].ToString());
                }
                

                // 총액 넣기                 
                if (dt.Rows.Count != 0)
                {
                    // The total is only added when bill rows exist, so an empty result has no
                    // total row.
                    rows = dt.NewRow();
                    // Setting RowError makes the row report HasErrors, which sets the total apart
                    // from the bill rows for code that reads the table.
                    rows.RowError = "1";
                    rows["bnumber"] = "(누계)";
                    // The total is added before the formatting loop, so it gets the same com_clong
                    // treatment as the bill prices.
                    rows["bprice"] = stamount;
                    dt.Rows.Add(rows);

                    //금액 포매팅
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["bprice"] = com_clong(dt.Rows[i]["bprice"].ToString(),true);                        
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());

            }
            // The table is returned even after a caught error and holds whatever rows were added
            // before it.
            return dt;

        }

        /// <summary>
        /// 받을어음내역서
        /// </summary>
        /// <param name="date_start">발행일 시작</param>
        /// <param name="date_end">발행일 끝</param>
        /// <param name="office1">거래처 시작</param>
        /// <param name="office2">거래처 끝</param>
        public DataTable Db_billcollector_office_statement(string date_start, string date_end, string office1, string office2)
        {
            // 금액설정
            xml_load();

            Application.DoEvents();
            string str = "";
            // Sum of all received-bill prices, used for the total row.
            long stamount2 = 0;
            try
            {
                DataRow rows;
                // middle holds the raw Call rows, both bills and transfers; dt gets one row per
                // received bill.
                DataTable middle = new DataTable("middle");
                dt = new DataTable("final");
                dt.Columns.Add("office");
                dt.Columns.Add("bedate");
                dt.Columns.Add("bnumber");
                dt.Columns.Add("bprice");
                dt.Columns.Add("trade_date");
                dt.Columns.Add("trans_date");
                dt.Columns.Add("trans_office");
                // call_num carries each bill's Call num so transfers can be matched to it. It is
                // removed before return when rows exist.
                dt.Columns.Add("call_num");
                // Here index 0 filters on cdate rather than call_option, so the date range applies
                // to the trade date.
                string[] column_name = { "cdate", "ocode+','+onames" };
                string[] where = { date_start, date_end, office1, office2 };
                // Received bills (21) and transfers (23) come from one query, ordered by office
                // and keyindex. The transfers are matched to their bills afterwards in memory.
                str = "select ca.num,onames,call_option,out_num,call_price,cdate,call_type,in_num" +
                           " from Call AS ca LEFT OUTER JOIN (select * from Office) " +
                           "AS oc ON oc.num=ca.o_num where (call_type=21 or call_type=23) and ";
                str += Diagram_where_pra(column_name, where, true);
                str += "order by o_num,keyindex";
                Oledbcomm.CommandText = str;
                // The adapter runs Oledbcomm with the parameters Diagram_where_pra just added and
                // loads every row into middle in one call.
                Oledbadapter.SelectCommand=Oledbcomm;
                Oledbadapter.Fill(middle);

                // First pass: one output row per type 21 Call, with the transfer columns left
                // empty for the second pass.
                for (int i = 0; i < middle.Rows.Count; i++)
                {
                    if (middle.Rows[i]["call_type"].ToString() == "21")
                    {
                        rows = dt.NewRow();
                        rows["office"] = middle.Rows[i]["onames"];
                        rows["bedate"] = middle.Rows[i]["call_option"];
                        rows["bnumber"] = middle.Rows[i]["out_num"];
                        rows["bprice"] = middle.Rows[i]["call_price"];
                        // A DBNull cdate makes Convert.ToDateTime throw out of the loop into the
                        // outer catch, which ends the report with the rows built so far.
                        rows["trade_date"] = Convert.ToDateTime(middle.Rows[i]["cdate"]).ToString("u").Substring(0, 10);
                        rows["trans_date"] = "";
                        rows["trans_office"] = "";
                        rows["call_num"] = middle.Rows[i]["num"];
                        dt.Rows.Add(rows);
                    }
                }
                // Second pass: a type 23 row holds, in in_num, the Call num of the bill it
                // transfers. The first dt row with that call_num gets the transfer's cdate and
                // office name. middle only has rows inside the same date and office filter, so a
                // transfer outside that range leaves the bill's transfer columns empty.
                for (int i = 0; i < middle.Rows.Count; i++)
                {
                    if (middle.Rows[i]["call_type"].ToString() =="23")
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            if (middle.Rows[i]["in_num"].ToString() == dt.Rows[j]["call_num"].ToString())
                            {
                                dt.Rows[j]["trans_date"] = Convert.ToDateTime(middle.Rows[i]["cdate"]).ToString("u").Substring(0, 10);
                                dt.Rows[j]["trans_office"] = middle.Rows[i]["onames"];
                                break;
                            }
                        }
                    }
                }

                // 총액 넣기
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The sum is taken before com_clong rewrites the cell, so ConvertInt64 reads
                    // the unformatted value.
                    stamount2 += ConvertInt64(dt.Rows[i]["bprice"].ToString());
                    dt.Rows[i]["bprice"] = com_clong(dt.Rows[i]["bprice"].ToString(),true);
                }
                if (dt.Rows.Count != 0)
                {
                    // call_num is only used for matching and is dropped from the output. With zero
                    // rows this block is skipped, and the column stays in the returned table.
                    dt.Columns.Remove("call_num");
                    rows = dt.NewRow();
                    rows.RowError = "1";
                    rows["bnumber"] = "(누계)";
                    // The total is formatted here because it is added after the per-row formatting
                    // loop.
                    rows["bprice"] = com_clong(stamount2.ToString(),true);
                    dt.Rows.Add(rows);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());

            }
            return dt;

        }

        /// <summary>
        /// 발행어음내역서
        /// </summary>
        /// <param name="date_start">발행일 시작</param>
        /// <param name="date_end">발행일 끝</param>
        /// <param name="office1">거래처 시작</param>
        /// <param name="office2">거래처 끝</param>
        public DataTable Db_billpayment_office_statement(string date_start, string date_end, string office1, string office2)
        {
            // 금액설정
            xml_load();

            Application.DoEvents();
            string str = "";
            DataRow rows;
            long stamount3 = 0;
            try
            {
                dt = new DataTable("final");
                dt.Columns.Add("office");
                dt.Columns.Add("bedate");
                dt.Columns.Add("bnumber");
                dt.Columns.Add("price");
                dt.Columns.Add("trade_date");
                // keyindex is also shown to the user: the values 0 and -1 are replaced by a label
                // below.
                dt.Columns.Add("keyindex");
                // Same filter shape as the received-bill report: a cdate range and an office
                // range.
                string[] column_name = { "cdate", "ocode+','+onames" };
                string[] where = { date_start, date_end, office1, office2 };
                str = "select keyindex,onames,call_option,out_num,call_price,cdate from Call AS ca LEFT OUTER JOIN (select * from Office) " +
                            "AS oc ON oc.num=ca.o_num where call_type=22 and ";
                // Uses Diagram_where, so office values are embedded as quoted literals, with any
                // single quote doubled.
                str += Diagram_where(column_name, where, true);
                str += "order by o_num,keyindex";
                Oledbcomm.CommandText = str;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        rows = dt.NewRow();
                        rows["office"] = Oledbreader["onames"];
                        // Only the first ten characters of call_option are kept. A shorter value
                        // throws, and the catch skips that row.
                        rows["bedate"] = Oledbreader["call_option"].ToString().Substring(0, 10);
                        rows["bnumber"] = Oledbreader["out_num"];
                        // The amount passes through ConvertInt64 before it is stored, and it is
                        // read back as text when summed.
                        rows["price"] = ConvertInt64(Oledbreader["call_price"].ToString());
                        // Ordinal 5 is cdate, cut to yyyy-MM-dd the same way as the other reports.
                        rows["trade_date"] = Oledbreader.GetDateTime(5).ToString("u").Substring(0, 10);
                        rows["keyindex"] = Oledbreader["keyindex"];
                        dt.Rows.Add(rows);
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // 초기이월
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // keyindex 0 or -1 marks opening carry-forward rows, which are labelled
                        // (초기이월). Every other keyindex is shown as it is.
                        if (dt.Rows[i]["keyindex"].ToString() == "0" || dt.Rows[i]["keyindex"].ToString() == "-1") dt.Rows[i]["keyindex"] = "(초기이월)";
                        // Summed before com_clong formats the cell, for the same reason as in the
                        // other reports.
                        stamount3 += ConvertInt64(dt.Rows[i]["price"].ToString());
                        dt.Rows[i]["price"] = com_clong(dt.Rows[i]["price"].ToString(),true);
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                if (dt.Rows.Count != 0)
                {
                    // 총액 넣기
                    rows = dt.NewRow();
                    // Flags the total row in the same way as the other two reports.
                    rows.RowError = "1";
                    rows["bnumber"] = "(누계)";
                    rows["price"] = com_clong(stamount3.ToString(),true);
                    dt.Rows.Add(rows);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());

            }
            return dt;
        }

        /// <summary>
        /// 회사정보
        /// </summary>
        public string[] Db_Admin()
        {
            // st[0] is the company name and st[1] the contact line. Both stay empty when Admin has
            // no row or the query fails.
            string[] st = { "", "" };
            try
            {
                Oledbcomm.CommandText = "select company_name,phone,fax from Admin";
                Oledbreader = Oledbcomm.ExecuteReader();
                // Only the first Admin row is read.
                if (Oledbreader.Read())
                {
                    if (Oledbreader["company_name"].ToString() != "") st[0] = Oledbreader["company_name"].ToString();
                    else st[0] = "";
                    // Example: phone 111 and fax 222 give 'TEL) 111   FAX) 222'. With no phone,
                    // the line starts with the spaces before FAX).
                    if (Oledbreader["phone"].ToString() != "") st[1] = "TEL) " + Oledbreader["phone"].ToString();
                    if (Oledbreader["fax"].ToString() != "") st[1] += "   FAX) " + Oledbreader["fax"].ToString();
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return st;
        }

        // 쿼리where 통합
        string Diagram_where(string[] column_name, string[] where, bool day_check)
        {
            // Builds the WHERE fragment from column_name[i] paired with where[2i] (start) and
            // where[2i+1] (end). ok records that a clause has already been written, so later
            // clauses get the 'and ' prefix.
            string result = "";
            int ok = 0;
            try
            {
                for (int i = 0; i < column_name.Length; i++)
                {
                    // The "and " is put in only when an earlier pair was already handled and this
                    // pair has a start or an end value, so a pair with an empty start and a
                    // non-empty end also gets "and " in front of its clause.
                    if (ok != 0 && (where[i * 2] != "" || where[(i * 2) + 1] != "")) result = result + "and ";
                    // Equal, non-empty start and end: on index 0 with day_check, the single date
                    // becomes a between over that day; otherwise it is an equality test with
                    // single quotes doubled, so O'K becomes 'O''K'.
                    if (where[i * 2] == where[(i * 2) + 1] && where[i * 2] != "")
                    {
                        // make_start and make_end are given the 'day' unit, and
                        // ToString("u").Substring(0, 10) keeps only the yyyy-MM-dd part passed to
                        // cdate().
                        if (i == 0 && day_check != false) result = result + "(" + column_name[i] + " between cdate('" + (make_start(Convert.ToDateTime(where[i * 2]), "day")).ToString("u").Substring(0, 10) + "') and cdate('" + (make_end(Convert.ToDateTime(where[i * 2+1]), "day")).ToString("u").Substring(0, 10) + "'))";
                        else result = result + "(" + column_name[i] + "='" + where[i * 2].Replace("'", "''") + "') ";
                        ok = 1;
                    }
                    else if (where[i * 2] != where[(i * 2) + 1])
                    {
                        // Different values, including one side empty, give a between range. For
                        // the date pair, an empty side reaches Convert.ToDateTime(""), which
                        // throws, and the catch returns the fragment built so far. Example for
                        // offices A and B: (ocode+','+onames between 'A' and 'B').
                        if (i == 0 && day_check != false) result = result + "(" + column_name[i] + " between cdate('" + (make_start(Convert.ToDateTime(where[i * 2]), "day")).ToString("u").Substring(0, 10) + "') and cdate('" + (make_end(Convert.ToDateTime(where[i * 2+1]), "day")).ToString("u").Substring(0, 10) + "'))";
                        else result = result + "(" + column_name[i] + " between '" + where[i * 2].Replace("'", "''") + "' and '" + where[(i * 2) + 1].Replace("'", "''") + "') ";
                        ok = 1;
                    }
                    else
                    {
                        // Both sides empty: no clause is written for this pair.
                        result = result + "";
                        if (result != "") ok = 1;
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }

        // 쿼리where 통합(매개변수)
        string Diagram_where_pra(string[] column_name, string[] where, bool day_check)
        {
            // Uses the same clause rules as Diagram_where, but non-date values go into
            // Oledbcomm.Parameters instead of the SQL text.
            string result = "";
            int ok = 0;
            try
            {
                // Clears every parameter on the shared command first, so any parameter the caller
                // needs for the same query has to be added after this call.
                Oledbcomm.Parameters.Clear();
                for (int i = 0; i < column_name.Length; i++)
                {
                    if (ok != 0 && (where[i * 2] != "" || where[(i * 2) + 1] != "")) result = result + "and ";
                    if (where[i * 2] == where[(i * 2) + 1] && where[i * 2] != "")
                    {
                        // The date pair stays inline as cdate() literals built from the parsed
                        // dates, so it adds no parameters.
                        if (i == 0 && day_check != false) result = result + "(" + column_name[i] + " between cdate('" + (make_start(Convert.ToDateTime(where[i * 2]), "day")).ToString("u").Substring(0, 10) + "') and cdate('" + (make_end(Convert.ToDateTime(where[i * 2+1]), "day")).ToString("u").Substring(0, 10) + "'))";
                        else
                        {
                            // Each name combines the pair index with a suffix: pair 1 gives @10
                            // for equality, or @11 and @12 for a range. OleDb binds parameters by
                            // position, and the loop adds them in the same order as their
                            // placeholders appear in the text.
                            Oledbcomm.Parameters.Add("@" + i + "0", where[i * 2]);
                            result = result + "(" + column_name[i] + "=@" + i + "0) ";
                        }
                        ok = 1;
                    }
                    else if (where[i * 2] != where[(i * 2) + 1])
                    {
                        if (i == 0 && day_check != false) result = result + "(" + column_name[i] + " between cdate('" + (make_start(Convert.ToDateTime(where[i * 2]), "day")).ToString("u").Substring(0, 10) + "') and cdate('" + (make_end(Convert.ToDateTime(where[i * 2+1]), "day")).ToString("u").Substring(0, 10) + "'))";
                        else
                        {
                            Oledbcomm.Parameters.Add("@" + i + "1", where[i * 2]);
                            Oledbcomm.Parameters.Add("@" + i + "2", where[(i * 2) + 1]);
                            result = result + "(" + column_name[i] + " between @" + i + "1 and @" + i + "2) ";
                        }
                        ok = 1;
                    }
                    else
                    {
                        result = result + "";
                        if (result != "") ok = 1;
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }

        bool num_check(string str)
        {
            int count = 0;
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (!Char.IsNumber(str, i) && !(str.Substring(0, 1) == "-"))
                    {
                        if (str.Substring(i, 1) == ".")
                        {
                            if (count <= 1) count++;
                            else return false;
                        }
                        else return false;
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
        /// Splits an amount into {base, tax} with amount as a percent rate. Type '1' adds the tax
        /// on top, type '2' extracts it from a tax-inclusive total, and type '3', or any other type
        /// with a zero rate, gives no tax. Examples: type 1, str 1000, rate 10 gives {1000, 100};
        /// type 2, str 1250, rate 25 gives 1250/1.25 = 1000, so {1000, 250}.
        /// </summary>
        string[] tax_calcu(string str, string amount, string type)
        {
            // Defaults are the base unchanged and tax '0'. They are kept for unlisted types with a
            // non-zero rate, or from the point where a conversion fails.
            string[] result = { str, "0" };
            double po = 0;
            try
            {
                // A rate that fails num_check leaves po at 0, so type '1' then yields zero tax.
                if (num_check(amount) == true)
                {
                    po = Convert.ToDouble(amount);
                }
                if (type == "1")
                {
                    result[0] = str;
                    result[1] = ((Convert.ToDouble(str) * po) / 100).ToString();
                }
                else if (type == "2")
                {
                    result[0] = ((Convert.ToDouble(str) / ((po / 100) + 1))).ToString();
                    result[1] = (Convert.ToDouble(str) - Convert.ToDouble(result[0])).ToString();
                }
                else if (po == 0 || type == "3")
                {
                    // The value round-trips through double, so the base comes back in double's
                    // string form.
                    result[0] = Convert.ToDouble(str).ToString();
                    result[1] = "0";
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }

        // 현금출납장 거래처이름   
        string Convert_call_type(string values)
        {
            // Trimmed so that padded codes still match. Each listed code maps to a fixed label,
            // and every other value, including empty text, falls through to 카드출금.
            values = values.Trim();
            if (values == "1") return "현금입금";
            else if (values == "2") return "현금출금";
            else if (values == "11") return "자사현금을 예입";
            else if (values == "12") return "현금을 인출";
            else if (values == "13") return "은행으로 수금";
            else if (values == "14") return "은행으로 지급";
            else if (values == "15") return "자사통장간 이체";
            else if (values == "21") return "어음수취";
            else if (values == "22") return "어음발행";
            else if (values == "23") return "어음양도";
            else if (values == "31") return "카드입금";
            else return "카드출금";
        }


        #region <식별->ocode>

        // 거래처 식별
        internal string[] get_office(string num)
        {
            // Returns {ocode, onames}, left empty for a blank, non-numeric or unmatched num.
            // num_ok limits the text concatenated into the query to numeric characters. With
            // several matching rows, the last one read wins. Replaces Oledbcomm.CommandText and
            // Oledbreader, so a caller's open reader must be closed first.
            string[] result = { "", "" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select ocode,onames from Office where num="+num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader["ocode"].ToString();
                            result[1] = Oledbreader["onames"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }
        // 직원 식별
        internal string[] get_user(string num)
        {
            // Same pattern as get_office, over Users: {ucode, uname}.
            string[] result = { "", "" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select ucode,uname from Users where num="+num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader["ucode"].ToString();
                            result[1] = Oledbreader["uname"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }

        // 어음 식별
        internal string[] get_bill(string num)
        {
            // Same pattern over Call: {out_num, call_option} of one Call row.
            string[] result = { "", "" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select out_num,call_option from Call where num="+num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader["out_num"].ToString();
                            result[1] = Oledbreader["call_option"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }

        // 카드 식별
        internal string[] get_card(string num)
        {
            // Same pattern over Card: {bacode, baname}.
            string[] result = { "", "" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select bacode,baname from Card where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader["bacode"].ToString();
                            result[1] = Oledbreader["baname"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }

        // 상품 식별
        string[] get_product(string num)
        {
            // Reads by ordinal from select *, so the result depends on the column order of
            // Products: ordinals 1, 4, 5, 6 and 7. GetString throws on DBNull or non-string
            // values, and the catch keeps the fields filled before that point.
            string[] result = { "", "", "", "", "" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select * from Products where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader.GetString(1);
                            result[1] = Oledbreader.GetString(4);
                            result[2] = Oledbreader.GetString(5);
                            result[3] = Oledbreader.GetString(6);
                            result[4] = Oledbreader.GetString(7);                        
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }

        // 항목 식별
        internal string[] get_item(string num)
        {
            // Returns {icode, igname, iuname, itype, iuact, irelative}, following the same
            // empty-on-miss rule as the other lookups.
            string[] result = { "", "", "","","","" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select icode,igname,iuname,itype,iuact,irelative from Item where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader["icode"].ToString();
                            result[1] = Oledbreader["igname"].ToString();
                            result[2] = Oledbreader["iuname"].ToString();
                            result[3] = Oledbreader["itype"].ToString();
                            result[4] = Oledbreader["iuact"].ToString();
                            result[5] = Oledbreader["irelative"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }

        // 계좌 식별
        internal string[] get_bank(string num)
        {
            // Same pattern over Bank, with three fields: {bacode, banumber, baname}.
            string[] result = { "", "","" };
            if (num.Trim() != "")
            {
                if (num_ok(num) == true)
                {
                    Oledbcomm.CommandText = "select bacode,banumber,baname from Bank where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            result[0] = Oledbreader["bacode"].ToString();
                            result[1] = Oledbreader["banumber"].ToString();
                            result[2] = Oledbreader["baname"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// True only for non-blank text in which every character is numeric. Surrounding spaces, a
        /// minus sign or a decimal point all fail, so the get_ lookups only run for plain ids.
        /// </summary>
        bool num_ok(string str)
        {
            if (str.Trim() == "") return false;
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsNumber(str, i))
                {
                    return false;
                }
            }
            return true;
        }

        #region <com>
        // 숫자결과로 나오는 것을 3자리 콤마를 붙여서 반환합니다. //com, com_datatable
        public string com(string str, bool com, string type)
        {
            // number is how many decimals to show and protype is the rounding mode, both taken
            // from the price or unit settings. Any other type leaves 0 decimals and mode 0.
            int number = 0;
            int protype = 0;
            if (type == "price")
            {
                number = p_num;
                protype = p_pro;
            }
            else if (type == "unit")
            {
                number = u_num;
                protype = u_pro;
            }
            // Mode 3 is handled the same as mode 1 (Roundup).
            if (protype == 3) protype = 1;

            // null, empty and 'NaN' all format as zero.
            if (str == null || str == "" || str == "NaN") str = "0";
            string[] strclong;
            string strlong;
            try
            {
                strclong = str.Split('.');
                if (strclong.Length == 1)
                {
                    // The regex inserts a comma wherever a digit is followed by a multiple of
                    // three digits up to the end, so 1234567 becomes 1,234,567.
                    if (com) strlong = System.Text.RegularExpressions.Regex.Replace(strclong[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
                    else strlong = strclong[0];
                    // Whole numbers get number zeros after a point: with number 2, 1234567 becomes
                    // 1,234,567.00.
                    if (number != 0) strlong = strlong + ".".PadRight(number + 1, '0');
                }
                else
                {
                    // A fraction that is short enough is padded with zeros, so 1234.5 with number
                    // 2 becomes 1,234.50.
                    if (strclong[1].Length <= number)
                    {
                        if (com) strlong = System.Text.RegularExpressions.Regex.Replace(strclong[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ("." + strclong[1].PadRight(number,'0'));
                        else strlong = strclong[0] + ("." + strclong[1].PadRight(number,'0'));
                    }
                    else
                    {
                        // A fraction that is too long goes through Mathup in mode 0 or Roundup in
                        // mode 1, and is truncated in mode 2; any other mode leaves str unchanged.
                        // Example: 1234.567 with 2 decimals in mode 2 gives 1234.56, then
                        // 1,234.56.
                        if (protype == 0) str = Mathup(str, number);
                        else if (protype == 1) str = Roundup(str, number);
                        else if (protype == 2)
                        {
                            if (number == 0) str = strclong[0];
                            else str = strclong[0] + "." + strclong[1].Substring(0, number);
                        }

                        if (com)
                        {
                            // Commas go only into the integer part. The fraction is appended
                            // exactly as the rounding step left it, without zero padding.
                            if (str.Split('.').Length == 1) strlong = System.Text.RegularExpressions.Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
                            else strlong = System.Text.RegularExpressions.Regex.Replace(str.Split('.')[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ("." + str.Split('.')[1]);
                        }
                        else
                        {
                            if (str.Split('.').Length == 1) strlong = str;
                            else strlong = str.Split('.')[0] + ("." + str.Split('.')[1]);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
                // On failure the caller gets str, which may already have been rounded.
                return str;
            }
            return strlong;
        }

        // 반올림
        private String Roundup(String value, Int32 digits)
        {
            String numstr;
            try
            {
                // Rounds half away from zero: the magnitude is scaled by 10^digits, 0.5 is added
                // and the result floored, then the sign is restored. Example: -2.345 with digits 2
                // gives 234.5 + 0.5 = 235, so -2.35.
                Decimal number = Convert.ToDecimal(Convert.ToDouble(value));
                Int32 sign = System.Math.Sign(number);
                Decimal pow = Convert.ToDecimal(Math.Pow(10, digits));
                Decimal abs = Math.Floor(Math.Abs(number) * pow + 0.5m);
                numstr = ((sign * abs) / pow).ToString();
            }
            catch
            {
                // Non-numeric input comes back unchanged.
                numstr = value;
            }
            return numstr;
        }
        #endregion


    }
}
