/*
 * Computes period totals and balances from the Call, BuySell, Supply, Inout, Office and card
 * tables over an OleDb connection, and returns most of them as comma-grouped whole-number strings.
 * The constructor reads decimal settings from probe.xml next to the executable and binds one
 * command to the caller's connection. Every query method then reuses that command and the shared
 * reader field, closing each reader before the next statement runs. The final_ methods widen their
 * date range with make_start and make_end for the chosen period group, sum price columns with SQL
 * built from text, and pass the result through com_clong. Errors inside a method's try are
 * appended to err.log by exception, so a failing query yields an empty or partial result; an end
 * date that cannot be parsed before the try still throws to the caller.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace selvalin						//classlibrary이름
{
    /// <summary>
    /// Most public final_ methods take text dates, an optional office name and a period group, and
    /// return a formatted string. bank_remain_price returns a raw long and Db_search_chit returns a
    /// DataTable of per-chit rows. All of them share one command and one reader field, so an
    /// instance serves one call at a time.
    /// </summary>
    public class DBCONN4					//dll 이름
    {


       /// <summary>
       /// This is the caller's connection, stored as given and never opened or closed here.
       /// ExecuteReader needs it to be open already. OleDbDataAdapter.Fill opens and closes a
       /// closed connection by itself.
       /// </summary>
       private OleDbConnection Oledbconn;
       /// <summary>
       /// This single command serves every query. Each method overwrites CommandText, so a call
       /// must finish before another call starts on the same instance.
       /// </summary>
       private OleDbCommand Oledbcomm;
       /// <summary>
       /// Each method that uses this adapter first points SelectCommand at Oledbcomm, then calls
       /// Fill to buffer chit keys into a table before running its per-chit queries.
       /// </summary>
       private OleDbDataAdapter Oledbadapter;
       /// <summary>
       /// Holds the most recent reader. Every method closes it before running new command text,
       /// because the connection serves only one open reader at a time.
       /// </summary>
       private OleDbDataReader Oledbreader;
       
       /// <summary>
       /// Db_search_chit builds its result table in this field, replacing it on each call. The
       /// other methods declare a local table with the same name instead.
       /// </summary>
       private DataTable dt;


        /// <summary>
        /// Set from the dot_unit element of probe.xml and left at 0 when that element is absent or
        /// blank. com uses it as the number of decimal places when type is "unit".
        /// </summary>
        private int u_num = 0;	//fromat 수량 자리수
        /// <summary>
        /// Set from dot_process_unit. In com, 0 raises, 1 rounds, 2 truncates, and 3 is turned into
        /// 1 before use.
        /// </summary>
        private int u_pro = 0;     //fromat 수량 처리방식
        /// <summary>
        /// Set from dot_price. com uses it as the number of decimal places when type is "price". It
        /// stays 0 when the element is absent or blank.
        /// </summary>
        private int p_num = 0;	//fromat 단가 자리수
        /// <summary>
        /// Set from dot_process_price, with the same meaning of 0 to 3 as u_pro.
        /// </summary>
        private int p_pro = 0;	//fromat 단가 처리방식
        

        /// <summary>
        /// Precondition: conn must be open before any query method that calls ExecuteReader runs.
        /// The four format settings are read once here, so later edits to probe.xml do not reach an
        /// existing instance.
        /// </summary>
        public DBCONN4(OleDbConnection conn)
        {
            // The file name is joined to Application.StartupPath. If the file does not exist,
            // reading it throws out of the constructor, because nothing here catches.
            XmlTextReader reader = new XmlTextReader(System.Windows.Forms.Application.StartupPath.ToString() + "\\\\" + "probe.xml");
            // With no resolver, external resources referenced by the file, such as a DTD, are not
            // fetched while it is read.
            reader.XmlResolver = null;
            // reader.Name matches both the start tag and the end tag of an element. On a start
            // tag, the inner Read steps onto the text node that holds the number. For example,
            // <dot_price>2</dot_price> sets p_num to 2.
            while (reader.Read())
            {
                if (reader.Name == "dot_unit")
                {
                    // On an end tag or an empty element, the next node is whitespace or another
                    // tag. Its Value trims to empty, so the check below skips it.
                    reader.Read();
                    // A value that is not an integer, such as "two", makes Convert.ToInt32 throw a
                    // FormatException, which ends construction.
                    if (reader.Value.ToString().Trim() != "") { u_num = Convert.ToInt32(reader.Value.ToString()); }
                }
                else if (reader.Name == "dot_price")
                {
                    reader.Read();
                    if (reader.Value.ToString().Trim() != "") { p_num = Convert.ToInt32(reader.Value.ToString()); }
                }
                else if (reader.Name == "dot_process_unit")
                {
                    reader.Read();
                    if (reader.Value.ToString().Trim() != "") { u_pro = Convert.ToInt32(reader.Value.ToString()); }
                }
                else if (reader.Name == "dot_process_price")
                {
                    reader.Read();
                    if (reader.Value.ToString().Trim() != "") { p_pro = Convert.ToInt32(reader.Value.ToString()); }
                }
            }
            // Closing here releases probe.xml before the connection fields are set.
            reader.Close();

            Oledbconn = conn;
            Oledbcomm = new OleDbCommand();
            Oledbadapter = new OleDbDataAdapter();
            // The command is bound to the connection once. Query methods only change its
            // CommandText afterwards.
            Oledbcomm.Connection = Oledbconn;

            
        }

        /// <summary>
        /// Subtracts the hours, minutes and seconds to reach midnight of the same day, keeping
        /// sub-second ticks. For example, 14:35:20.250 becomes 00:00:00.250. The result stays
        /// within the same day.
        /// </summary>
        private DateTime c_start_time(DateTime date)
        {
            try
            {
                date = date.AddHours(-date.Hour);
                date = date.AddMinutes(-date.Minute);
                date = date.AddSeconds(-date.Second);
            }
            catch { }
            return date;
        }

        /// <summary>
        /// Adds whatever remains up to 23:59:59 of the same day, keeping sub-second ticks. For
        /// example, 14:35:20 becomes 23:59:59, so a between filter ending here covers every whole
        /// second of that day.
        /// </summary>
        private DateTime c_end_time(DateTime date)
        {
            try
            {
                date = date.AddHours(23 - date.Hour);
                date = date.AddMinutes(59 - date.Minute);
                date = date.AddSeconds(59 - date.Second);
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return date;
        }

        /// <summary>
        /// Moves to December of the same year, keeping day and time. For example, 2024-02-15 10:00
        /// becomes 2024-12-15 10:00. December has 31 days, so AddMonths never has to clamp the day.
        /// make_end follows this with c_end_day to land on December 31.
        /// </summary>
        private DateTime c_end_month(DateTime date)
        {
            try
            {
                date = date.AddMonths(12 - date.Month);
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return date;
        }

        /// <summary>
        /// Steps back to the 1st, forward one month, then back one day, which gives the last day of
        /// the month with the time unchanged. For example, 2024-02-15 goes to 02-01, then 03-01,
        /// then 02-29. Going to the 1st first matters: adding a month to January 31 clamps to
        /// February 29, and subtracting a day would then give February 28.
        /// </summary>
        private DateTime c_end_day(DateTime date)
        {
            try
            {
                date = date.AddDays(-(date.Day - 1));
                date = date.AddMonths(1);
                date = date.AddDays(-1);
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return date;
        }

        /// <summary>
        /// Returns the first instant of the period that contains date, for group "year", "month",
        /// "half", "quater" or "day". The group text is compared exactly, spelling included. Any
        /// other group returns date unchanged, time and all.
        /// </summary>
        public DateTime make_start(DateTime date, string group)
        {
            try
            {
                if (group == "year")
                {
                    // Goes back Month - 1 months to January, keeping the day, then back Day - 1
                    // days. For example, 2024-08-17 becomes 2024-01-17, then 2024-01-01.
                    date = date.AddMonths(-(date.Month - 1));
                    date = date.AddDays(-(date.Day - 1));

                    date = c_start_time(date);
                }
                else if (group == "month")
                {
                    date = date.AddDays(-(date.Day - 1));
                    date = c_start_time(date);
                }
                else if (group == "half")
                {
                    // Months 1 to 6 map to January 1 and months 7 to 12 map to July 1. For
                    // example, 2024-08-10 gives 2024-07-01.
                    if (date.Month < 7)
                    {
                        // Convert.ToDateTime parses text such as "2024-01-01" with the current
                        // culture and yields midnight, so the c_start_time call that follows
                        // leaves this branch's value as it is.
                        date = Convert.ToDateTime(date.Year + "-01-01");
                    }
                    else if (6 < date.Month)
                    {
                        date = Convert.ToDateTime(date.Year + "-07-01");
                    }

                    date = c_start_time(date);
                }
                else if (group == "quater")
                {
                    // The quarter starts are January, April, July and October. For example, May
                    // gives 04-01 and November gives 10-01.
                    if (date.Month < 4) { date = Convert.ToDateTime(date.Year + "-01-01"); }
                    else if (3 < date.Month && date.Month < 7) { date = Convert.ToDateTime(date.Year + "-04-01"); }
                    else if (6 < date.Month && date.Month < 10) { date = Convert.ToDateTime(date.Year + "-07-01"); }
                    else if (9 < date.Month && date.Month < 13) { date = Convert.ToDateTime(date.Year + "-10-01"); }

                    date = c_start_time(date);
                }
                else if (group == "day")
                {

                    // For "day" only the time of day is cleared.
                    date = c_start_time(date);
                }
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return date;
        }

        /// <summary>
        /// Returns the last second of the period that contains date, for the same group names as
        /// make_start. For example, "quater" with 2024-05-17 08:00 gives 2024-06-30 23:59:59. An
        /// unknown group returns date unchanged.
        /// </summary>
        public DateTime make_end(DateTime date, string group)
        {

            try
            {
                if (group == "year")
                {
                    // December first, then its last day, then 23:59:59. For example, 2024-03-15
                    // 10:00 goes to 2024-12-15 10:00, then 2024-12-31 10:00, then 2024-12-31
                    // 23:59:59.
                    date = c_end_month(date);
                    date = c_end_day(date);

                    date = c_end_time(date);
                }
                else if (group == "month")
                {
                    // For example, 2024-02-10 08:00 becomes 2024-02-29 08:00 and then 2024-02-29
                    // 23:59:59.
                    date = c_end_day(date);

                    date = c_end_time(date);
                }
                else if (group == "half")
                {
                    if (date.Month < 7)
                    {
                        // This parses the first day of the closing month, and c_end_day then moves
                        // it to that month's last day. For example, 2024-08-10 gives 12-01, then
                        // 2024-12-31 23:59:59.
                        date = Convert.ToDateTime(date.Year + "-06-01");
                    }
                    else if (6 < date.Month)
                    {
                        date = Convert.ToDateTime(date.Year + "-12-01");
                    }
                    date = c_end_day(date);

                    date = c_end_time(date);
                }
                else if (group == "quater")
                {
                    // The closing months are March, June, September and December. For example, May
                    // gives 06-01, then 06-30 23:59:59.
                    if (date.Month < 4) { date = Convert.ToDateTime(date.Year + "-03-01"); }
                    else if (3 < date.Month && date.Month < 7) { date = Convert.ToDateTime(date.Year + "-06-01"); }
                    else if (6 < date.Month && date.Month < 10) { date = Convert.ToDateTime(date.Year + "-09-01"); }
                    else if (9 < date.Month && date.Month < 13) { date = Convert.ToDateTime(date.Year + "-12-01"); }
                    date = c_end_day(date);

                    date = c_end_time(date);
                }
                else if (group == "day")
                {

                    date = c_end_time(date);
                }
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return date;
        }

        /// <summary>
        /// Sums Call.call_price for call_type 1 or 12 and subtracts the sum for call_type 2 or 11,
        /// within the date range. The result is a comma-grouped whole number. For example, 500000
        /// and 120000 give "380,000".
        /// </summary>
        public string final_cash(string str_start, string str_end, string group)
        {
            string sql = "";
            string balance = "";

            DateTime st_start = new DateTime();							//start time
            // The 1990-01-01 default never reaches the query. When str_start is empty, the range
            // below is rebuilt from str_end alone.
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            // str_end is parsed outside the try. An empty or unparsable end date therefore throws
            // to the caller instead of being logged.
            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            long iput = 0;
            long oput = 0;

            // An empty group falls back to "day", so the range runs from midnight of the start
            // date to 23:59:59 of the end date.
            if (group == "") { group = "day"; }


            try
            {
                // With a start date, the range runs from the start of its period to the end of
                // str_end's period. For example, "2024-02-10" and "2024-05-17" with "quater" give
                // 2024-01-01 00:00:00 to 2024-06-30 23:59:59. Without a start date, the range is
                // the single period that holds str_end; "month" with 2024-05-17 gives 2024-05-01
                // to 2024-05-31 23:59:59.
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                // The DateTime values become text in the current culture and the provider's cdate
                // parses them back. between includes both ends. A sum over no rows is NULL, which
                // reads as empty text and counts as 0.
                sql = "select sum(call_price) as call_up from Call where (call_type=1 or call_type=12) and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                Oledbcomm.CommandText = sql;
                
                // An aggregate query returns exactly one row, so this loop body runs once.
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["call_up"].ToString() != "") { iput = ConvertInt64(Oledbreader["call_up"].ToString()); } else { iput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                // The reader must be closed before the next ExecuteReader on the shared command.
                Oledbreader.Close();

                sql = "select sum(call_price) as call_up from Call where (call_type=2 or call_type=11) and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["call_up"].ToString() != "") { oput = ConvertInt64(Oledbreader["call_up"].ToString()); } else { oput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                // For example, iput 500000 and oput 120000 give "380000", which com_clong turns
                // into "380,000".
                balance = (iput - oput).ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            // If anything in the try throws before balance is set, balance stays empty and
            // com_clong returns the empty string rather than "0".
            return com_clong(balance, true);
        }

        /// <summary>
        /// The range rules are the same as in final_cash. With banumber given, it sums Call rows
        /// whose in_number equals banumber and subtracts rows whose out_number equals it. With an
        /// empty banumber, it sums call_type 11 or 13 and subtracts call_type 12 or 14. For
        /// example, 2000000 and 750000 give "1,250,000".
        /// </summary>
        public string final_bank(string str_start, string str_end, string banumber, string group)
        {
            string sql = "";
            string balance = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            long iput = 0;
            long oput = 0;
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                // sql_str doubles any single quote in banumber, so the number stays one quoted
                // literal inside the statement.
                if (banumber != "") { sql = "select sum(call_price) as bank_up from Call where in_number='" + sql_str(banumber) + "' and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                else { sql = "select sum(call_price) as bank_up from Call where (call_type=11 or call_type=13) and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["bank_up"].ToString() != "") { iput = ConvertInt64(Oledbreader["bank_up"].ToString()); } else { iput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
                // The outgoing side has its own alias, bank_down, and the read below uses that
                // name.
                if (banumber != "") { sql = "select sum(call_price) as bank_down from Call where out_number='" + sql_str(banumber) + "' and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                else { sql = "select sum(call_price) as bank_down from Call where (call_type=12 or call_type=14) and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["bank_down"].ToString() != "") { oput = ConvertInt64(Oledbreader["bank_down"].ToString()); } else { oput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                balance = (iput - oput).ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(balance, true);
        }

        /// <summary>
        /// Returns totalprice - estimateprice - estimatecoprice for one office, or for all offices
        /// when office is empty. totalprice is the atype 2 chit totals plus the atype 92 sum.
        /// estimateprice is the per-chit Call net. estimatecoprice is the Supply atype 3
        /// total_price sum plus its sale_price sum. For example, 1,020,000 - 650,000 - 110,000
        /// gives "260,000".
        /// </summary>
        public string final_nright(string str_start, string str_end, string office, string group)
        {
            DataTable dt;
            string sql = "";
            string result = "";
            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            long totalprice = 0;
            long estimateprice = 0;
            long estimatecoprice = 0;
            string o_num = "";
            if (group == "") { group = "day"; }
            try
            {
                dt = new DataTable("keyindex");
               
                // Looks up the office number by name. If several rows share the name, the last row
                // read decides o_num. With an empty office the lookup searches for an empty name,
                // and o_num is not used later anyway.
                Oledbcomm.CommandText = "select num from Office where onames='" + sql_str(office) + "'";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["num"].ToString() != "") { o_num = Oledbreader["num"].ToString(); } else { o_num = ""; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                // The range is widened only after the office lookup, with the same start and end
                // rules as final_cash.
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

   
                

                // o_num is spliced into the SQL without quotes. If the office name has no Office
                // row, o_num stays empty and the statement has nothing after o_num=. The provider
                // rejects that statement, the outer catch logs it, and the method returns an empty
                // string.
                if (office != "") { sql = "select keyindex,total_price from BuySell where atype=2 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { sql = "select keyindex,total_price from BuySell where atype=2 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = sql;

                // Fill runs and closes its own reader. The loop below can then reuse the shared
                // command for per-chit Call queries while it walks the buffered rows.
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A NULL total_price reads as empty text, and ConvertInt64 counts it as 0.
                    totalprice += ConvertInt64(dt.Rows[i]["total_price"].ToString());
                    
                    // Call rows of this chit with call_type 1, 13, 21 or 31 are added to
                    // estimateprice one row at a time. The next query subtracts rows with
                    // call_type 2, 14, 22, 23 or 32.
                    Oledbcomm.CommandText = "select call_price from Call where atype=2 and (call_type=1 or call_type=13 or call_type=21 or call_type=31) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { estimateprice += ConvertInt64(Oledbreader["call_price"].ToString()); } else { estimateprice = estimateprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // For example, a chit with calls of 700000 and 50000 on the subtracting side
                    // changes estimateprice by a net 650000.
                    Oledbcomm.CommandText = "select call_price from Call where atype=2 and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { estimateprice -= ConvertInt64(Oledbreader["call_price"].ToString()); } else { estimateprice = estimateprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                }

                // Adds the atype 92 sum for the same office and range to totalprice. The sum has
                // no alias, so the read below uses column 0.
                if (office != "") { sql = "select sum(total_price) from BuySell where atype=92 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { sql = "select sum(total_price) from BuySell where atype=92 and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                        {
                            totalprice += ConvertInt64(Oledbreader[0].ToString());
                        }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();


                // estimatecoprice is set from the Supply atype 3 total_price sum. The sale_price
                // sum of the same rows is added next. For example, 100000 and 10000 give 110000.
                if (office != "") { sql = "select sum(total_price) as total_price from Supply where atype=3 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { sql = "select sum(total_price) as total_price from Supply where atype=3 and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {

                        if (Oledbreader["total_price"].ToString() != "") { estimatecoprice = ConvertInt64(Oledbreader["total_price"].ToString()); } else { estimatecoprice = 0; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                if (office != "") { sql = "select sum(sale_price) as sale_price from Supply where atype=3 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { sql = "select sum(sale_price) as sale_price from Supply where atype=3 and adate between cdate('" + st_start .ToString()+ "') and cdate('" + st_end .ToString()+ "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {

                        if (Oledbreader["sale_price"].ToString() != "") { estimatecoprice += ConvertInt64(Oledbreader["sale_price"].ToString()); } else { estimatecoprice = estimatecoprice; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                // For example, totalprice 1020000, estimateprice 650000 and estimatecoprice 110000
                // give "260000", which is returned as "260,000".
                result = (totalprice - estimateprice - estimatecoprice).ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(result, true);
        }

        /// <summary>
        /// Mirrors final_nright for atype 1 chits, atype 91 extra totals and Supply atype 4. The
        /// per-chit Call signs are swapped: types 2, 14, 22, 23 and 32 add, and types 1, 13, 21 and
        /// 31 subtract. For example, chits 800000 plus atype 91 30000 give 830000. Calls of 600000
        /// minus 100000 give 500000, supply is 55000, and the result is "275,000".
        /// </summary>
        public string final_ngive(string str_start, string str_end, string office, string group)
        {
            DataTable dt;
            string sql = "";
            string result = "";
            string o_num = "";
            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            long totalprice = 0;
            long estimateprice = 0;
            long estimatecoprice = 0;
            if (group == "") { group = "day"; }
            try
            {
                dt = new DataTable("keyindex");
                  
               
                // The office lookup works as in final_nright. An unknown name leaves o_num empty,
                // and the office-filtered statements then fail and return an empty string.
                Oledbcomm.CommandText = "select num from Office where onames='" + sql_str(office) + "'";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["num"].ToString() != "") { o_num = Oledbreader["num"].ToString(); } else { o_num = ""; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();



                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                if (office != "") { sql = "select keyindex,total_price from BuySell where atype=1 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { sql = "select keyindex,total_price from BuySell where atype=1 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbadapter.SelectCommand = Oledbcomm;
                // The chit keys are buffered first, so the loop can run its own reader per chit on
                // the shared command.
                Oledbadapter.Fill(dt);

                
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    totalprice += ConvertInt64(dt.Rows[i]["total_price"].ToString());

                    // For atype 1 chits these call types increase estimateprice, the opposite sign
                    // of final_nright's first per-chit query.
                    Oledbcomm.CommandText = "select call_price from Call where atype=1 and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { estimateprice += ConvertInt64(Oledbreader["call_price"].ToString()); } else { estimateprice = estimateprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                    Oledbcomm.CommandText = "select call_price from Call where atype=1 and (call_type=1 or call_type=13 or call_type=21 or call_type=31) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { estimateprice -= ConvertInt64(Oledbreader["call_price"].ToString()); } else { estimateprice = estimateprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
                
                // The atype 91 sum has no alias and is read by position.
                if (office != "") { sql = "select sum(total_price) from BuySell where atype=91 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { sql = "select sum(total_price) from BuySell where atype=91 and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                        {
                            totalprice += ConvertInt64(Oledbreader[0].ToString());
                        }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
                // Both Supply sums add onto estimatecoprice from 0. This gives the same total as
                // final_nright's assign-then-add.
                if (office != "") { Oledbcomm.CommandText = "select sum(total_price) as total_price from Supply where atype=4 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { Oledbcomm.CommandText = "select sum(total_price) as total_price from Supply where atype=4 and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {

                        if (Oledbreader["total_price"].ToString() != "") { estimatecoprice += ConvertInt64(Oledbreader["total_price"].ToString()); } else { estimatecoprice = estimatecoprice; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
                if (office != "") { Oledbcomm.CommandText = "select sum(sale_price) as sale_price from Supply where atype=4 and o_num=" + o_num + " and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                else { Oledbcomm.CommandText = "select sum(sale_price) as sale_price from Supply where atype=4 and adate between cdate('" + st_start.ToString() + "') and cdate('" + st_end.ToString() + "')"; }
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {

                        if (Oledbreader["sale_price"].ToString() != "") { estimatecoprice += ConvertInt64(Oledbreader["sale_price"].ToString()); } else { estimatecoprice = estimatecoprice; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                result = (totalprice - estimateprice - estimatecoprice).ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(result, true);
        }

        /// <summary>
        /// Returns the Inout iuact 2 sum, minus two amounts computed from call_type 31 Call rows,
        /// minus the Inout iuact 3 sum. For example, 500000 - 10000 - 5000 - 200000 gives
        /// "285,000". When str_start is empty, the 2000-01-01 default is still replaced by the
        /// period of str_end.
        /// </summary>
        public string final_bond(string str_start, string str_end, string group)
        {
            string sql = "";
            string balance = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("2000-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            long iput = 0;
            long oput = 0;
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                sql = "select sum(total_price) as total_price from Inout where iuact=2 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')";

                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_price"].ToString() != "") { iput = ConvertInt64(Oledbreader["total_price"].ToString()); } else { iput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                try
                {
                    // For each call_type 31 row this takes call_price / (100 + card_per) *
                    // card_per. For example, 110000 with card_per 10 gives 110000 / 110 * 10 =
                    // 10000. IIF with IsNULL turns an empty sum into 0. A failure here goes
                    // unlogged and leaves iput unchanged.
                    Oledbcomm.CommandText = "select IIF(IsNULL(sum(call_price/(100+card_per)*card_per)),0,sum((call_price/(100+card_per)*card_per))) from Call where call_type=31 and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                    // A fractional scalar such as "10000.4" goes through ConvertInt64's double
                    // path and becomes 10000.
                    iput -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                }
                catch { }
                try
                {
                    // Joins each Call row to card where out_num equals the card number as text,
                    // and takes call_price / (100 + card_per) * baamount. For example, 110000 with
                    // card_per 10 and baamount 5 gives 5000. Rows without a matching card have a
                    // NULL baamount, which sum skips.
                    Oledbcomm.CommandText = "select IIF(IsNULL(sum((call_price/(100+card_per)*baamount))),0,sum((call_price/(100+card_per)*baamount))) from (Call AS cl left join card AS cr on (cl.out_num=cstr(cr.num))) where call_type=31 and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                    iput -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                }
                catch { }

                // The iuact 3 total is the subtracted side. Its NULL sum counts as 0, like the
                // others.
                sql = "select sum(total_price) as total_price from Inout where iuact=3 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_price"].ToString() != "") { oput = ConvertInt64(Oledbreader["total_price"].ToString()); } else { oput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                balance = (iput - oput).ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(balance, true);
        }

        /// <summary>
        /// Returns the Inout iuact 4 sum minus the iuact 5 sum over the widened range. For example,
        /// 900000 and 400000 give "500,000".
        /// </summary>
        public string final_debt(string str_start, string str_end, string group)
        {
            string sql = "";
            string balance = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            long iput = 0;
            long oput = 0;
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }
                // Both sums filter Inout on adate, with the same inclusive range.
                sql = "select sum(total_price) as total_price from Inout where iuact=4 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                Oledbcomm.CommandText = sql;

                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_price"].ToString() != "") { iput = ConvertInt64(Oledbreader["total_price"].ToString()); } else { iput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
                sql = "select sum(total_price) as total_price from Inout where iuact=5 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')";
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_price"].ToString() != "") { oput = ConvertInt64(Oledbreader["total_price"].ToString()); } else { oput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                balance = (iput - oput).ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(balance, true);
        }

        /// <summary>
        /// Sum of sales chit totals (atype 2), returned as text and formatted. If no row comes
        /// back, total stays empty and the result is an empty string.
        /// </summary>
        public string final_sell(string str_start, string str_end, string office, string group)
        {
            string sql = "";
            string total = "";
            string o_num = "";
            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            try
            {
                // The office lookup works as in final_nright. o_num is used only when office is
                // not empty.
                Oledbcomm.CommandText = "select num from Office where onames='" + sql_str(office) + "'";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["num"].ToString() != "") { o_num = Oledbreader["num"].ToString(); } else { o_num = ""; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();



                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                // The aggregate always returns one row. With no matching chits the sum is NULL and
                // total becomes "0", so an empty result comes only from an exception inside the
                // try.
                if (office != "") { sql = "select sum(total_price) as total_price from BuySell where atype=2 and o_num=" + o_num + " and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                else { sql = "select sum(total_price) as total_price from BuySell where atype=2  and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The sum arrives as text and may have a fraction, such as "1234.5".
                        // com_clong later rounds it to "1,235".
                        if (Oledbreader["total_price"].ToString() != "") { total = Oledbreader["total_price"].ToString(); } else { total = "0"; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(total, true);
        }

        /// <summary>
        /// Returns the net Call amount over the atype 2 chits for the office and range. Types 1,
        /// 13, 21 and 31 add, and types 2, 14, 22, 23 and 32 subtract. This is the same net as
        /// final_nright's estimateprice. For example, 300000 + 200000 - 50000 gives "450,000".
        /// </summary>
        public string final_sell_call(string str_start, string str_end, string office, string group)
        {
            DataTable dt;
            string chit = "";
            string sql = "";
            string result = "";
            string o_num = "";
            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            long totalprice = 0;
            try
            {
                Oledbcomm.CommandText = "select num from Office where onames='" + sql_str(office) + "'";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["num"].ToString() != "") { o_num = Oledbreader["num"].ToString(); } else { o_num = ""; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                // The table receives only keyindex. Filling it before the loop frees the shared
                // command for the per-chit queries.
                dt = new DataTable("keyindex");
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                if (office != "") { chit = "select keyindex from BuySell where atype=2 and o_num=" + o_num + " and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                else { chit = "select keyindex from BuySell where atype=2  and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = chit;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);


                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // keyindex is passed through ConvertInt64, so the statement gets a bare
                    // integer such as keyindex=57.
                    sql = "select call_price from Call where atype=2 and (call_type=1 or call_type=13 or call_type=21 or call_type=31) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbcomm.CommandText = sql;
                    
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { totalprice += ConvertInt64(Oledbreader["call_price"].ToString()); } else { totalprice = totalprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                    sql = "select call_price from Call where atype=2 and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbcomm.CommandText = sql;
                    
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { totalprice -= ConvertInt64(Oledbreader["call_price"].ToString()); } else { totalprice = totalprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                }


                // A run with no chits leaves totalprice at 0, so the method returns "0".
                result = totalprice.ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(result, true);
        }

        /// <summary>
        /// Returns the Supply atype 3 total_price sum over the widened range, across all offices. A
        /// NULL sum gives "0"; an exception leaves the result empty.
        /// </summary>
        public string final_right(string str_start, string str_end, string group)
        {
            string sql = "";
            string total = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                sql = "select sum(total_price) as total_price from Supply where atype=3 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')";

                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {

                        if (Oledbreader["total_price"].ToString() != "") { total = Oledbreader["total_price"].ToString(); } else { total = "0"; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(total, true);
        }

        /// <summary>
        /// Returns the BuySell atype 1 total_price sum for the office named by onames, or for all
        /// offices when onames is empty. The widening and NULL handling are the same as in
        /// final_sell.
        /// </summary>
        public string final_buy(string str_start, string str_end, string onames, string group)
        {
            string sql = "";
            string total = "";
            string o_num = "";
            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            try
            {
                // An onames value with no Office row leaves o_num empty, and the filtered
                // statement below then fails into the outer catch.
                Oledbcomm.CommandText = "select num from Office where onames='" + sql_str(onames) + "'";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["num"].ToString() != "") { o_num = Oledbreader["num"].ToString(); } else { o_num = ""; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();

                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                if (onames != "") { sql = "select sum(total_price) as total_price from BuySell where atype=1 and o_num=" + o_num + " and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                else { sql = "select sum(total_price) as total_price from BuySell where atype=1  and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }

                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_price"].ToString() != "") { total = Oledbreader["total_price"].ToString(); } else { total = "0"; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(total, true);
        }

        /// <summary>
        /// Returns the per-chit Call net for atype 1 chits. Types 2, 14, 22, 23 and 32 add, and
        /// types 1, 13, 21 and 31 subtract, which matches final_ngive's estimateprice. For example,
        /// 600000 - 100000 gives "500,000".
        /// </summary>
        public string final_buy_call(string str_start, string str_end, string office, string group)
        {
            DataTable dt;
            string chit = "";
            string sql = "";
            string result = "";
            string o_num = "";
            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            long totalprice = 0;
            try
            {
                dt = new DataTable("keyindex");
                  

                Oledbcomm.CommandText = "select num from Office where onames='" + sql_str(office) + "'";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["num"].ToString() != "") { o_num = Oledbreader["num"].ToString(); } else { o_num = ""; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();


                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                if (office != "") { chit = "select keyindex from BuySell where atype=1 and o_num=" + o_num + " and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                else { chit = "select keyindex from BuySell where atype=1 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')"; }
                Oledbcomm.CommandText = chit;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);


                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // Each chit is summed in SQL, so every reader yields one row. A chit with no
                    // matching calls sums to NULL and adds nothing.
                    sql = "select sum(call_price) as call_price from Call where atype=1 and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbcomm.CommandText = sql;
                    
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { totalprice += ConvertInt64(Oledbreader["call_price"].ToString()); } else { totalprice = totalprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                    sql = "select sum(call_price) as call_price from Call where atype=1 and (call_type=1 or call_type=13 or call_type=21 or call_type=31) and keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                    Oledbcomm.CommandText = sql;
                    
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["call_price"].ToString() != "") { totalprice -= ConvertInt64(Oledbreader["call_price"].ToString()); } else { totalprice = totalprice; }
                        }
                        catch (Exception e5)
                        {
                            exception(e5.ToString());
                        }
                    }
                    Oledbreader.Close();
                }

                // totalprice can be negative, and com_clong keeps the sign; -25000 becomes
                // "-25,000".
                result = totalprice.ToString();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(result, true);
        }

        /// <summary>
        /// Returns the Supply atype 4 total_price sum over the widened range, across all offices. A
        /// NULL sum gives "0".
        /// </summary>
        public string final_give(string str_start, string str_end, string group)
        {
            string sql = "";
            string total = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                sql = "select sum(total_price) as total_price from Supply where atype=4 and adate between cdate('" + st_start + "') and cdate('" + st_end + "')";

                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_price"].ToString() != "") { total = Oledbreader["total_price"].ToString(); } else { total = "0"; }

                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(total, true);
        }

        /// <summary>
        /// Returns the sum of Call rows with atype 5 and call_type 1, 13, 21 or 31, using
        /// Call.cdate for the widened range.
        /// </summary>
        public string final_inout_in(string str_start, string str_end, string group)
        {
            string sql = "";
            string total = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                sql = "select sum(call_price) as call_price from Call where atype=5 and (call_type=1 or call_type=13 or call_type=21 or call_type=31) and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')";

                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["call_price"].ToString() != "") { total = Oledbreader["call_price"].ToString(); } else { total = "0"; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(total, true);
        }

        /// <summary>
        /// The counterpart of final_inout_in for atype 5 rows with call_type 2, 14, 22, 23 or 32.
        /// The two results are not combined here.
        /// </summary>
        public string final_inout_out(string str_start, string str_end, string group)
        {
            string sql = "";
            string total = "";

            DateTime st_start = new DateTime();							//start time
            if (str_start != "") { st_start = Convert.ToDateTime(str_start); }
            else { st_start = Convert.ToDateTime("1990-01-01"); }

            DateTime st_end = Convert.ToDateTime(str_end);					//end time	
            if (group == "") { group = "day"; }
            try
            {
                if (str_start != "")
                {
                    st_start = make_start(st_start, group);
                    st_end = make_end(st_end, group);
                }
                else
                {
                    st_start = make_start(st_end, group);
                    st_end = make_end(st_end, group);
                }

                sql = "select sum(call_price) as call_price from Call where atype=5 and (call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32) and cdate between cdate('" + st_start + "') and cdate('" + st_end + "')";

                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["call_price"].ToString() != "") { total = Oledbreader["call_price"].ToString(); } else { total = "0"; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return com_clong(total, true);
        }
       
        /// <summary>
        /// Returns, as an unformatted long, all Call amounts with call_type 11 to 19 whose in_num
        /// equals bank_number, minus those whose out_num equals it, up to the end of date's day.
        /// For example, 3000000 and 1200000 give 1800000. An exception anywhere in the try returns
        /// 0.
        /// </summary>
        public long bank_remain_price(string bank_number, DateTime date)
        {
            long result = 0;
            string sql = "";
            long iput = 0;
            long oput = 0;
            // Pushing date to 23:59:59 counts every call on that day. There is no lower bound, so
            // the history from the first row onward is included.
            date = make_end(date, "day");
            try
            {
                // call_type > 10 and < 20 selects the integer types 11 through 19. bank_number is
                // compared as quoted text after its quotes are doubled.
                sql = "select sum(call_price) as input1 from Call where call_type>10 and call_type<20 and cdate<=cdate('" + date + "') and in_num='" + sql_str(bank_number) + "'";
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["input1"].ToString() != "") { iput = ConvertInt64(Oledbreader["input1"].ToString()); } else { iput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
                sql = "select sum(call_price) as output1 from Call where call_type>10 and call_type<20 and cdate<=cdate('" + date + "') and out_num='" + sql_str(bank_number) + "'";
                Oledbcomm.CommandText = sql;
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["output1"].ToString() != "") { oput = ConvertInt64(Oledbreader["output1"].ToString()); } else { oput = 0; }
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }
                }
                Oledbreader.Close();
                // result is assigned only after both sums succeed. A failure in either query
                // leaves it at 0.
                result = iput - oput;
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return result;
        }

        
        

        /// <summary>
        /// Fills a four-column table with one row per BuySell chit for the office number o_num that
        /// has tax_out = 0. The date range runs from midnight of date_start to 23:59:59 of
        /// date_end. Prices are stored as comma-grouped text. A failure in the query returns the
        /// table with its columns and no rows.
        /// </summary>
        public DataTable Db_search_chit(string o_num, DateTime date_start, DateTime date_end, string type)
        {
            // Columns added by name alone hold strings, so num and the prices are kept as text.
            dt = new DataTable("chit");
            dt.Columns.Add("num");
            dt.Columns.Add("date");
            dt.Columns.Add("s_price");
            dt.Columns.Add("a_price");
            dt.Columns.Add("t_price");
            try
            {
                // Only the exact text "매출" selects atype 2. Any other type, including empty,
                // selects atype 1.
                if (type == "매출")
                {
                    // o_num goes through ConvertInt64, so "12" becomes 12 and "12.7" becomes 13.
                    // Non-numeric text throws into the outer catch. For example, dates 2024-05-01
                    // 15:00 and 2024-05-03 09:00 become 2024-05-01 00:00:00 to 2024-05-03
                    // 23:59:59.
                    Oledbcomm.CommandText = "select keyindex, adate, supply_price, amount_price from BuySell where atype=2 and o_num=" + ConvertInt64(o_num) + " and tax_out=0 and adate between cdate('" + make_start(date_start, "day").ToString() + "') and cdate('" + make_end(date_end, "day").ToString() + "')";
                }
                else { Oledbcomm.CommandText = "select keyindex, adate, supply_price, amount_price from BuySell where atype=1 and o_num=" + ConvertInt64(o_num) + " and tax_out=0 and adate between cdate('" + make_start(date_start, "day").ToString() + "') and cdate('" + make_end(date_end, "day").ToString() + "')"; }
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    // Each row has its own try. A bad row is logged and left out while the
                    // following chits are still added.
                    try
                    {
                        long total = 0;
                        long supply = 0;
                        long amount = 0;
                        DataRow dr = dt.NewRow();
                        dr["num"] = Oledbreader[0];
                        // The "u" format gives text such as "2024-05-02 00:00:00Z", and its first
                        // ten characters keep "2024-05-02". A NULL adate makes GetDateTime throw,
                        // so that chit is skipped.
                        dr["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        supply = ConvertInt64(Oledbreader[2].ToString());
                        amount = ConvertInt64(Oledbreader[3].ToString());
                        // total is the supply price plus the amount column. For example, 100000 plus
                        // 10000 gives 110000, shown as "110,000".
                        total = supply + amount;
                        // com_clong rounds each amount to a whole number and adds commas, so
                        // 100000 becomes "100,000".
                        dr["s_price"] = com_clong(supply.ToString(), true);
                        dr["a_price"] = com_clong(amount.ToString(), true);
                        dr["t_price"] = com_clong(total.ToString(), true);
                        dt.Rows.Add(dr);
                    }
                    catch (Exception e5)
                    {
                        exception(e5.ToString());
                    }

                }
                Oledbreader.Close();
            }
            catch (Exception e5)
            {
                exception(e5.ToString());
            }
            return dt;
        }

        

        
        

        /// <summary>
        /// Returns true for empty text, because the loop never runs. In the loop, number counts the
        /// dots seen so far. Any other character that fails Char.IsNumber returns false at once.
        /// </summary>
        private bool num_check(string value)
        {
            int number = 0;
            try
            {
                for (int i = 0; i < value.Length; i++)
                {
                    if (!Char.IsNumber(value, i) && !(value.Substring(0, 1) == "-"))
                    {
                        if (value.Substring(i, 1) == ".")
                        {
                            if (number > 1)
                            {
                                return false;
                            }
                            else
                            {
                                number += 1;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e6)
            {
                exception(e6.ToString());
            }
            return true;
        }

        /// <summary>
        /// Empty text gives 0. Integer text parses directly. Text with a fraction goes through
        /// double, where Convert.ToInt64 rounds to the nearest integer and sends ties to the even
        /// neighbour: "2.5" gives 2, "3.5" gives 4 and "1234.56" gives 1235. Text that is not
        /// numeric throws FormatException from the fallback.
        /// </summary>
        public long ConvertInt64(string value)	//string형 숫자 -> Int64
        {
            if (value == "")
            {
                return 0;
            }
            else
            {
                try
                {
                    // Whole-number text such as "1234" or "-5" returns here without touching
                    // double.
                    return Convert.ToInt64(value);
                }
                catch
                {
                    //정수가 아닌 소수가 올 경우
                    return Convert.ToInt64(Convert.ToDouble(value));
                }

            }
        }

        /// <summary>
        /// Uses the same rounding as the string overload, so 2.5 gives 2. NaN, infinity and values
        /// outside the long range make Convert throw, and the method then returns 0.
        /// </summary>
        public long ConvertInt64(double value)	//double형 숫자 -> Int64
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Converts value.ToString() as integer text only. "1.5" fails and gives 0, where the
        /// string overload would give 2. A null value also ends in 0.
        /// </summary>
        public long ConvertInt64(object value)	//데이터타입 맞지 않을때 안전한 Int64형 변환
        {
            try
            {
                return Convert.ToInt64(value.ToString());
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Formats a decimal string using the digit count and the handling mode read from
        /// probe.xml. type "price" uses the dot_price settings and "unit" uses the dot_unit
        /// settings. Any other type keeps decimals and pro at 0, which means whole numbers raised by
        /// Mathup.
        /// </summary>
        public string com(string value, bool com, string type)	// 소숫점 처리
        {
            int decimals = 0;	//재면수
            int pro = 0;	//처리방식 (올림, 반올림, 절사)
            if (type == "price")
            {
                // p_num and p_pro are the values read in the constructor. This call does not read
                // probe.xml again.
                decimals = p_num;
                pro = p_pro;
            }
            else if (type == "unit")
            {
                decimals = u_num;
                pro = u_pro;
            }

            if (pro == 3) { pro = 1; }	//처리방식이 format 매개변수일 경우 반올림으로 처리

            // These inputs are turned into "0" first so the Split and the Regex below always get a
            // digit string. With decimals = 2 the result is then "0.00".
            if (value == null || value == "" || value == "NaN") { value = "0"; }	//String.Split() 처리할 수 없는 값이 들어오면 '0'으로 처리

            // Text with no point yields one part and text with one point yields two. ".5" yields
            // an empty integer part, which stays empty, so with decimals = 2 and com true the
            // result is ".50".
            string[] parts = value.Split('.');		//소수점 제거

            string result = "";
            try
            {
                // The comma pattern inserts a comma at each position that has a digit before it
                // and a multiple of three digits after it up to the end. For example, "1234567"
                // gives "1,234,567", and "-1234" gives "-1,234" because the sign is not a digit.
                if (parts.Length == 1)		//소수점이 없을경우
                {
                    if (com)
                    {
                        // The ".".PadRight(decimals + 1, '0') call builds the decimal point followed by
                        // decimals zeros. With decimals = 2, "1234" becomes "1,234.00".
                        if (decimals == 0) { result = Regex.Replace(parts[0], @"(?<=\d)(?=(\d\d\d)+$)", ","); }
                        else { result = Regex.Replace(parts[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ".".PadRight(decimals + 1, '0'); }
                    }
                    else
                    {
                        // Without commas, decimals = 2 turns "1234" into "1234.00". decimals = 0
                        // returns the text as given.
                        if (decimals == 0) { result = parts[0]; }
                        else { result = parts[0] + ".".PadRight(decimals + 1, '0'); }
                    }
                }
                else   	//소수점이 있을경우
                {
                    // If the fraction already has decimals digits or fewer, it is only padded and no
                    // rounding applies. With decimals = 3, "1.5" becomes "1.500".
                    if (parts[1].Length <= decimals)
                    {
                        if (com)
                        {
                            // The fraction is padded to full width. With decimals = 2, "1234.5"
                            // becomes "1,234.50".
                            result = Regex.Replace(parts[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + parts[1].PadRight(decimals, '0');
                        }
                        else
                        {
                            result = parts[0] + "." + parts[1].PadRight(decimals, '0');
                        }
                    }
                    else                        //처리 방식 처리
                    {
                        // The modes below apply only when the fraction is longer than decimals. 0
                        // raises, 1 rounds half away from zero, and 2 truncates. A pro value
                        // outside 0 to 2 leaves value unchanged.
                        if (pro == 0)           //지정자리이하 올림
                        {
                            // Example of raising with decimals = 2: "1.234" becomes 123.4 + 0.9 =
                            // 124.3, which floors to 124, giving "1.24".
                            value = Mathup(value, decimals);
                        }
                        else if (pro == 1)      //지정자리이하 반올림
                        {
                            // Example of rounding with decimals = 2: "1.235" becomes 123.5 + 0.5 =
                            // 124, giving "1.24". "-1.235" gives "-1.24".
                            value = Roundup(value, decimals);
                        }
                        else if (pro == 2)      //지정자리이하 절사
                        {
                            if (decimals == 0 )
                            {
                                // With no decimal places, truncation keeps only the integer text:
                                // "3.99" becomes "3", and "-3.99" becomes "-3".
                                value = parts[0];
                            }
                            else
                            {
                                // Truncation keeps the first decimals digits of the fraction. With decimals
                                // = 2, "3.14159" becomes "3.14".
                                value = parts[0] + "." + parts[1].Substring(0, decimals);
                            }
                        }

                        // After Mathup or Roundup the string may have lost its decimal point or
                        // its trailing zeros. For example, 2.999 rounded to 2 digits becomes "3".
                        // So the value is split again here, and the result is not padded back to
                        // decimals digits.
                        if (com)
                        {
                            if (value.Split('.').Length == 1)
                            {
                                result = Regex.Replace(value, @"(?<=\d)(?=(\d\d\d)+$)", ",");
                            }
                            else
                            {
                                // Only the integer part gets commas. The fraction from Mathup,
                                // Roundup or truncation is appended as it is, so "1234.57" becomes
                                // "1,234.57".
                                result = Regex.Replace(value.Split('.')[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "."
                                     + value.Split('.')[1];
                            }
                        }
                        else
                        {
                            if (value.Split('.').Length == 1)
                            {
                                result = value;
                            }
                            else
                            {
                                result = value.Split('.')[0] + "."
                                     + value.Split('.')[1];
                            }
                        }
                    }
                }
            }
            catch (Exception e6)
            {
                // If anything in the formatting throws, the error is logged and the partly
                // processed value is returned in place of result.
                exception(e6.ToString());
                return value;
            }
            return result;
        }

        /// <summary>
        /// Rounds half away from zero to digits decimal places in decimal arithmetic. It works on
        /// the absolute value and puts the sign back at the end. For example, "2.345" with 2 digits
        /// gives 234.5 + 0.5 = 235, then 235 / 100 = "2.35"; "-2.345" gives "-2.35".
        /// </summary>
        private string Roundup(string value, int digits)	//지정가리 이하 반올림
        {
            string returnValue = "";
            try
            {
                // The text is parsed as double first and then converted to decimal. The multiply,
                // floor and divide after this point run without binary fractions.
                decimal number = Convert.ToDecimal(Convert.ToDouble(value));
                int sign = Math.Sign(number);
                decimal pow = Convert.ToDecimal(Math.Pow(10.0, digits));
                decimal roundValue = Math.Floor(Math.Abs(number) * pow + 0.5m);
                // Dividing the floored value by pow can drop trailing zeros, so 2.999 with 2
                // digits gives "3" and not "3.00". com deals with this by splitting the result
                // again.
                returnValue = (sign * (roundValue / pow)).ToString();
            }
            catch
            {
                // Text that does not parse is returned unchanged. For example, "abc" stays "abc".
                returnValue = value;
            }
            return returnValue;
        }

        /// <summary>
        /// Raises to digits decimal places in double arithmetic by adding 0.9 before the floor. The
        /// last kept digit rises only when the dropped part is at least a tenth of it. For example,
        /// with 1 digit, 1.25 gives 12.5 + 0.9 = 13.4, so "1.3", while 1.201 gives 12.91, so "1.2".
        /// The sign is applied afterwards, so negatives move away from zero.
        /// </summary>
        private string Mathup(string value, int digits)		//지정가리 이하 올림
        {
            string returnValue = "";
            try
            {
                double number = Convert.ToDouble(value);
                int sign = Math.Sign(number);
                double pow = Math.Pow(10.0, digits);
                double roundValue = Math.Floor(Math.Abs(number) * pow + 0.9);
                returnValue = (sign * (roundValue / pow)).ToString();
            }
            catch
            {
                returnValue = value;
            }
            return returnValue;
        }

        /// <summary>
        /// Blank or whitespace text is returned as given. With com true, the value is rounded half
        /// away from zero to a whole number and grouped with commas: "1234567.6" becomes
        /// "1,234,568". With com false, Mathup is applied with 0 digits and no commas: "12.3"
        /// becomes "13". Every caller shown passes true.
        /// </summary>
        private string com_clong(string value, bool com)	//소숫점 처리 공통
        {
            if (value.Trim() == "")
            {
                return value;
            }
            try
            {
                if (com)
                {
                    return Regex.Replace(Roundup(value, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
                }
                else
                {
                    return Mathup(value, 0);
                }
            }
            catch (Exception e6)
            {
                exception(e6.ToString());
            }
            // Reached only after an exception has been logged. The original text goes back to the
            // caller.
            return value;
        }

        /// <summary>
        /// Strips the thousands separators added by com and com_clong: "1,234,567.50" becomes
        /// "1234567.50". The decimal point and the sign are kept.
        /// </summary>
        public string decom(string value)
        {
            return (value.Replace(",", ""));
        }

        /// <summary>
        /// Doubles each single quote so the value stays one SQL literal: "a'b" becomes "a''b". A
        /// null value is returned as null, and concatenating it into a statement adds nothing, so
        /// the literal becomes ''.
        /// </summary>
        private string sql_str(string value)	//SQL 문자열 따옴표 처리
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Loads err.log as an XML DataSet when it exists and adds one row to its "log" table. It
        /// then writes the whole set back. Any failure, such as a locked or malformed file, is
        /// swallowed, so the catch blocks that call this never get a second exception.
        /// </summary>
        private void exception(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\" + "err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\" + "err.log");
                }
                // The table and column are created when the file is new or lacks them, so the row
                // below always has a "list" column.
                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }
                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }

                DataRow dr = ds.Tables["log"].NewRow();

                // Each entry is the local time from DateTime.Now, a newline, and the message
                // passed in, which is usually an exception's full ToString text.
                dr["list"] = DateTime.Now.ToString() + "\n" + message;
                ds.Tables["log"].Rows.Add(dr);

                // The file is rewritten in full. It keeps every earlier entry that was read back
                // in, plus the new one.
                ds.WriteXml(Application.StartupPath + "\\" + "err.log");
            }
            catch { }
        }

	}
}
