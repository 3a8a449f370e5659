/*
 * Builds a cash ledger table for a date range. It reads the incoming and outgoing Call entries
 * into an intermediate table, optionally limited to a range of users. It then walks those entries
 * in date order to produce transaction rows with a running balance, starting from an opening
 * balance that covers everything before the range. Daily and monthly subtotal rows are inserted at
 * date and month boundaries, and a cumulative row is added at the end. Db_cash_statement drives
 * this through the shared dt field, which diagram_cash_statement appends its summary rows to, so
 * dt must be assigned before any summary row is written. Finally each transaction's text is
 * rewritten by atype using names and memos from other tables, the amounts are formatted, and the
 * atype column is dropped.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Controls;
using System.Windows.Forms;

namespace selvalin {
    public partial class DBCONN2 {

        // 수불부
        public DataTable Db_cash_statement(string date_start, string date_end, string user1, string user2)
        {
            // DoEvents lets the UI process pending messages between the slow database steps.
            xml_load();
            Application.DoEvents();

            // These conversions run outside the try block, so an unparsable date string throws to
            // the caller instead of going to exception.
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);
            // A reversed range is swapped rather than rejected, so passing the dates in either
            // order gives the same statement.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end)) { start = Convert.ToDateTime(date_end); end = Convert.ToDateTime(date_start); }

            // Running balance: it is seeded from the pre-range totals and then moved by every
            // transaction row in order.
            long balance_price = 0;
            string sql = "";

            DataRow new_row;

            // temp_day (yyyy-MM-dd) and temp_month (yyyy-MM) hold the day and month currently
            // being summed, so the loop can tell when the next row starts a new group.
            string temp_day = "";
            string temp_month = "";
            long day_in_price = 0;
            long day_out_price = 0;
            long month_in_price = 0;
            long month_out_price = 0;
            long total_in_price = 0;
            long total_out_price = 0;

            // i_num and w_contents2 are declared outside the rewrite loop, so their values persist
            // from one atype 5 row to the next.
            string i_num = "";
            string w_contents2 = "";

            // Pre-range sums of incoming and outgoing amounts; they stay 0 if the database returns
            // nulls for an empty history.
            long add_in_price = 0;
            long add_out_price = 0;

            // Any exception escaping the steps below is reported, and dt is returned as far as it
            // was built.
            try {
                // 중간
                System.Data.DataTable middle = new System.Data.DataTable("middle");
                // Intermediate table holding one row per Call entry, with the price already split
                // into in or out by call_type.
                middle.Columns.Add("cdate");
                middle.Columns.Add("call_type");
                middle.Columns.Add("in_price");
                middle.Columns.Add("out_price");
                middle.Columns.Add("keyindex");
                middle.Columns.Add("atype");
                middle.Columns.Add("o_num");
                middle.Columns.Add("uname");
                // 화면출력
                dt = new System.Data.DataTable("cash");
                // Output table. It is assigned to the class field because diagram_cash_statement
                // writes subtotal rows into the same table.
                dt.Columns.Add("date");
                dt.Columns.Add("in_price");
                dt.Columns.Add("out_price");
                dt.Columns.Add("remain_price");
                dt.Columns.Add("contents");
                dt.Columns.Add("uname");
                dt.Columns.Add("keyindex");
                dt.Columns.Add("memo");
                dt.Columns.Add("atype");

                // Types 1 and 12 count as incoming and types 2 and 11 as outgoing. Only entries of
                // those types fall between the start of the first day and the end of the last day.
                sql = "select cdate,call_type,call_price,keyindex,atype,o_num,uname from Call LEFT OUTER JOIN (select num,ucode,uname From Users) AS urs ON urs.num=Call.u_num where (call_type=1 or call_type=2 or call_type=11 or call_type=12) and cdate between cdate('" + make_start(start, "day") + "') and cdate('" + make_end(end, "day") + "') ";

                // The user filter is applied only when user1 is non-empty. It compares the
                // combined "ucode,uname" string against the inclusive range user1..user2.
                if (user1 != "") {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@p1", user1);
                    Oledbcomm.Parameters.Add("@p2", user2);
                    // OleDb binds parameters by position, not by name, so @p1 and @p2 must stay in
                    // the order they were added.
                    sql += "and ucode+\',\'+uname between @p1 AND @p2 ";
                }
                // Sorting by date and then keyindex is required: the subtotal logic below assumes
                // rows of the same day and month are adjacent.
                sql += " order by cdate,keyindex";
                Oledbcomm.CommandText = sql;
                // Each row is wrapped in its own try, so a row that fails to convert is reported
                // and skipped while reading continues.
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read()) {
                    try {
                        new_row = middle.NewRow();
                        // The "u" format starts with yyyy-MM-dd, so the first 10 characters give
                        // the day key. For example, a date formatted as "yyyy-MM-dd HH:mm:ssZ"
                        // keeps only "yyyy-MM-dd".
                        new_row["cdate"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        new_row["call_type"] = Oledbreader["call_type"];
                        // Exactly one of in_price and out_price carries the amount; the other is
                        // "0", so later sums can add both columns without checking the type.
                        if (Oledbreader["call_type"].ToString() == "1" || Oledbreader["call_type"].ToString() == "12") {
                            new_row["in_price"] = Oledbreader["call_price"];
                            new_row["out_price"] = "0";
                        } else if (Oledbreader["call_type"].ToString() == "2" || Oledbreader["call_type"].ToString() == "11") {
                            new_row["in_price"] = "0";
                            new_row["out_price"] = Oledbreader["call_price"];
                        }
                        new_row["keyindex"] = Oledbreader["keyindex"];
                        new_row["atype"] = Oledbreader["atype"];
                        new_row["o_num"] = Oledbreader["o_num"];
                        new_row["uname"] = Oledbreader["uname"];
                        middle.Rows.Add(new_row);
                    } catch (Exception e) {
                        exception(e.ToString());
                    }
                }
                // The reader must be closed before the command is reused for the next query.
                Oledbreader.Close();
                Application.DoEvents();

                // If middle is empty, this loop does nothing, so no opening-balance row and no
                // totals are produced and dt comes back with columns only.
                for (int i = 0; i < middle.Rows.Count; i++) {
                    if (i == 0) {
                        try {
                            // 전일잔액
                            Oledbcomm.CommandText = "select SUM(IIF((call_type in (1,12)),call_price,0)) AS price1,SUM(IIF((call_type in (2,11)),call_price,0)) AS price2 ";
                            // The opening balance sums every Call row before the start day using
                            // the same in/out type split. No user condition appears in this query.
                            Oledbcomm.CommandText += "from Call where cdate < cdate('" + make_start(start, "day") + "')";
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read()) {
                                try {
                                    // SUM returns null when no rows match, which reads as an empty
                                    // string here, so the pre-range amounts stay 0.
                                    if (Oledbreader[0].ToString() != "") { add_in_price = ConvertInt64(Oledbreader[0].ToString()); }
                                    if (Oledbreader[1].ToString() != "") { add_out_price = ConvertInt64(Oledbreader[1].ToString()); }
                                } catch (Exception e) {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();

                            // Example: 5,000 in and 3,000 out before the range gives an opening
                            // balance of 2,000.
                            balance_price = add_in_price - add_out_price;

                            // The opening-balance row leaves date empty, so the description
                            // rewrite below leaves its text as it is.
                            new_row = dt.NewRow();
                            new_row["date"] = "";
                            new_row["in_price"] = "";
                            new_row["out_price"] = "";
                            new_row["remain_price"] = balance_price;
                            new_row["contents"] = "  (전일잔액)";
                            new_row["keyindex"] = "";
                            new_row["atype"] = "";
                            dt.Rows.Add(new_row);

                            // The group trackers start at the first entry's day and month.
                            temp_day = middle.Rows[i]["cdate"].ToString();
                            temp_month = middle.Rows[i]["cdate"].ToString().Substring(0, 7);
                        } catch (Exception e) {
                            exception(e.ToString());
                        }
                    }
                    // A transaction row always precedes any subtotal rows for its day or month,
                    // because those are appended after it.
                    new_row = dt.NewRow();
                    new_row["date"] = middle.Rows[i]["cdate"].ToString();
                    new_row["uname"] = middle.Rows[i]["uname"];
                    if (middle.Rows[i]["call_type"].ToString() == "2" || middle.Rows[i]["call_type"].ToString() == "11") {
                        new_row["in_price"] = middle.Rows[i]["in_price"];
                        new_row["out_price"] = middle.Rows[i]["out_price"];
                        // Example: a balance of 2,000 followed by an outgoing 500 shows 1,500 on
                        // this row, and 1,500 carries on to the next row.
                        new_row["remain_price"] = balance_price - ConvertInt64(middle.Rows[i]["out_price"].ToString());
                        balance_price = balance_price - ConvertInt64(middle.Rows[i]["out_price"].ToString());
                    } else if (middle.Rows[i]["call_type"].ToString() == "1" || middle.Rows[i]["call_type"].ToString() == "12") {
                        new_row["in_price"] = middle.Rows[i]["in_price"];
                        new_row["out_price"] = middle.Rows[i]["out_price"];
                        new_row["remain_price"] = balance_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        balance_price = balance_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                    }
                    new_row["contents"] = middle.Rows[i]["o_num"];
                    new_row["keyindex"] = middle.Rows[i]["keyindex"];
                    new_row["atype"] = middle.Rows[i]["atype"];
                    dt.Rows.Add(new_row);

                    //$$$ 일계
                    // 마지막 Row 이면
                    if ((i + 1) == middle.Rows.Count) {
                        // On the last row the day is closed with temp_day, which by now equals
                        // this row's date. The day's sums are also added to the grand totals.
                        day_in_price = day_in_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        day_out_price = day_out_price + ConvertInt64(middle.Rows[i]["out_price"].ToString());
                        // 누계
                        total_in_price = total_in_price + day_in_price;
                        total_out_price = total_out_price + day_out_price;
                        diagram_cash_statement(temp_day, day_in_price, day_out_price, "일계");
                    } else if (middle.Rows[i + 1]["cdate"].ToString() != "" && temp_day != middle.Rows[i + 1]["cdate"].ToString()) {
                        // The next row starts a new day: this row is added, the day subtotal is
                        // written and folded into the totals, and then the sums are reset.
                        day_in_price = day_in_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        day_out_price = day_out_price + ConvertInt64(middle.Rows[i]["out_price"].ToString());
                        // 누계
                        total_in_price = total_in_price + day_in_price;
                        total_out_price = total_out_price + day_out_price;

                        // Example: two entries of 300 and 200 incoming on one day give a day
                        // subtotal of 500 in before the next day's first row.
                        diagram_cash_statement(middle.Rows[i]["cdate"].ToString(), day_in_price, day_out_price, "일계");

                        // The tracker moves to the next row's date so that the following
                        // comparisons look for the next boundary.
                        temp_day = middle.Rows[i + 1]["cdate"].ToString();
                        day_in_price = 0;
                        day_out_price = 0;
                    } else {
                        day_in_price = day_in_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        day_out_price = day_out_price + ConvertInt64(middle.Rows[i]["out_price"].ToString());
                    }

                    //$$$ 월계
                    // 마지막 Row 이면
                    if ((i + 1) == middle.Rows.Count) {
                        // Monthly subtotals follow the same pattern using the yyyy-MM prefix. They
                        // are written after the day subtotal, so the last day of a month shows its
                        // day row and then its month row.
                        month_in_price = month_in_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        month_out_price = month_out_price + ConvertInt64(middle.Rows[i]["out_price"].ToString());
                        diagram_cash_statement(temp_month, month_in_price, month_out_price, "월계");
                    } else if (middle.Rows[i + 1]["cdate"].ToString() != "" && temp_month != middle.Rows[i + 1]["cdate"].ToString().Substring(0, 7)) {
                        // At a month boundary the month subtotal is written under the month being
                        // closed, and then the tracker moves to the next row's month.
                        month_in_price = month_in_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        month_out_price = month_out_price + ConvertInt64(middle.Rows[i]["out_price"].ToString());
                        diagram_cash_statement(temp_month, month_in_price, month_out_price, "월계");
                        temp_month = middle.Rows[i + 1]["cdate"].ToString().Substring(0, 7);
                        month_in_price = 0;
                        month_out_price = 0;
                    } else {
                        month_in_price = month_in_price + ConvertInt64(middle.Rows[i]["in_price"].ToString());
                        month_out_price = month_out_price + ConvertInt64(middle.Rows[i]["out_price"].ToString());
                    }
                }

                // 종료 시점에 누계 만들기위해 rowcount 이용
                if (dt.Rows.Count != 0) {
                    month_in_price = 0;
                    month_out_price = 0;
                    for (int i = 0; i < dt.Rows.Count; i++) {
                        if (dt.Rows[i]["date"].ToString() == "" && dt.Rows[i]["contents"].ToString().Substring(1, 2) == "월계") {
                            month_in_price = month_in_price + ConvertInt64(dt.Rows[i]["in_price"].ToString());
                            month_out_price = month_out_price + ConvertInt64(dt.Rows[i]["out_price"].ToString());
                        }
                    }
                    // The cumulative row uses the grand totals built from the daily sums, so it
                    // covers only entries inside the range and leaves out the opening balance.
                    diagram_cash_statement("", total_in_price, total_out_price, "누계");
                }

                // 내용 변경 ---------------
                for (int i = 0; i < dt.Rows.Count; i++) {
                    // Only transaction rows have a date; opening-balance and subtotal rows are
                    // skipped here, and only their amounts are formatted below.
                    if (dt.Rows[i]["date"].ToString() != "") {
                        if (dt.Rows[i]["atype"].ToString() == "1") {
                            // Before this step, contents holds o_num. It is turned into a
                            // description using the second field returned by get_office, and the
                            // memo comes from BuySell addinfo when that is non-empty.
                            dt.Rows[i]["contents"] = "  상품구매대금 지급함(" + get_office(dt.Rows[i]["contents"].ToString())[1] + ")";

                            // keyindex is placed directly into the SQL text, so it must be numeric
                            // for the query to run.
                            Oledbcomm.CommandText = "select addinfo from BuySell where keyindex=" + dt.Rows[i]["keyindex"].ToString();
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read()) {
                                try {
                                    if (Oledbreader["addinfo"].ToString() != "") { dt.Rows[i]["memo"] = Oledbreader["addinfo"].ToString(); }
                                } catch (Exception e) {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                        } else if (dt.Rows[i]["atype"].ToString() == "2") {
                            dt.Rows[i]["contents"] = "  상품판매대금 받음(" + get_office(dt.Rows[i]["contents"].ToString())[1] + ")";

                            Oledbcomm.CommandText = "select addinfo from BuySell where keyindex=" + dt.Rows[i]["keyindex"].ToString();
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read()) {
                                try {
                                    if (Oledbreader["addinfo"].ToString() != "") { dt.Rows[i]["memo"] = Oledbreader["addinfo"].ToString(); }
                                } catch (Exception e) {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                        } else if (dt.Rows[i]["atype"].ToString() == "3") {
                            // Types 3 and 4 read their memo from Supply rather than BuySell.
                            dt.Rows[i]["contents"] = "  외상대수금(" + get_office(dt.Rows[i]["contents"].ToString())[1] + ")";

                            Oledbcomm.CommandText = "select addinfo from Supply where keyindex=" + dt.Rows[i]["keyindex"].ToString();
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read()) {
                                try {
                                    if (Oledbreader["addinfo"].ToString() != "") { dt.Rows[i]["memo"] = Oledbreader["addinfo"].ToString(); }
                                } catch (Exception e) {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                        } else if (dt.Rows[i]["atype"].ToString() == "4") {
                            dt.Rows[i]["contents"] = "  외상대 지급(" + get_office(dt.Rows[i]["contents"].ToString())[1] + ")";

                            Oledbcomm.CommandText = "select addinfo from Supply where keyindex=" + dt.Rows[i]["keyindex"].ToString();
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read()) {
                                try {
                                    if (Oledbreader["addinfo"].ToString() != "") { dt.Rows[i]["memo"] = Oledbreader["addinfo"].ToString(); }
                                } catch (Exception e) {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                        } else if (dt.Rows[i]["atype"].ToString() == "5") {
                            // Type 5 looks up the Inout entry: a non-zero i_num selects an item
                            // whose third field from get_item becomes the description.
                            sql = "select i_num,addinfo from Inout where keyindex=" + ConvertInt64(dt.Rows[i]["keyindex"].ToString());
                            Oledbcomm.CommandText = sql;
                            Oledbreader = Oledbcomm.ExecuteReader();
                            while (Oledbreader.Read()) {
                                try {
                                    if (Oledbreader["i_num"].ToString() != "0") { i_num = Oledbreader["i_num"].ToString(); }
                                    if (Oledbreader["addinfo"].ToString() != "") { dt.Rows[i]["memo"] = Oledbreader["addinfo"].ToString(); }
                                } catch (Exception e) {
                                    exception(e.ToString());
                                }
                            }
                            Oledbreader.Close();
                            // If no i_num has been seen yet, w_contents2 is still empty and the
                            // description shows empty parentheses.
                            if (i_num != "") { w_contents2 = get_item(i_num.ToString())[2]; }
                            dt.Rows[i]["contents"] = "  기타입출금(" + w_contents2 + ")";
                        } else if (dt.Rows[i]["atype"].ToString() == "99") {
                            // The carry-over row gets keyindex -1, which the check below clears to
                            // an empty string once formatting is done.
                            dt.Rows[i]["contents"] = "  (이월처리)";
                            dt.Rows[i]["keyindex"] = "-1";
                        }
                    }
                    // 금액에 , 넣기
                    dt.Rows[i]["in_price"] = com_clong(dt.Rows[i]["in_price"].ToString(), true);
                    dt.Rows[i]["out_price"] = com_clong(dt.Rows[i]["out_price"].ToString(), true);
                    dt.Rows[i]["remain_price"] = com_clong(dt.Rows[i]["remain_price"].ToString(), true);
                    if (dt.Rows[i]["keyindex"].ToString() == "-1") { dt.Rows[i]["keyindex"] = ""; }
                }
                dt.Columns.Remove("atype");
            } catch (Exception e) {
                // The same handler catches failures anywhere in the build, including the
                // description queries.
                exception(e.ToString());
            }

            // dt is returned even after an error, so callers may receive a partly filled table.
            return dt;
        }

        /// <summary>
        /// Appends a summary row to the shared dt. type selects the RowError marker: "1" for a day,
        /// "11" for a month and "111" for the cumulative row. Setting RowError also makes HasErrors
        /// true, which lets callers pick these rows out. date is never set, so the rewrite loop
        /// treats the row as a non-transaction row. When da is empty, the label omits the colon and
        /// key, as with the cumulative row. Failures go to exception and no row is added.
        /// </summary>
        void diagram_cash_statement(string da, long in_price, long out_price, string type) {
            try {
                DataRow daig_row = dt.NewRow();
                if (type == "일계") {
                    daig_row.RowError = "1";
                } else if (type == "월계") {
                    daig_row.RowError = "11";
                } else if (type == "누계") {
                    daig_row.RowError = "111";
                }
                daig_row["in_price"] = in_price;
                daig_row["out_price"] = out_price;
                if (da != "") {
                    daig_row["contents"] = "  (" + type + ":" + da + ")";
                } else {
                    daig_row["contents"] = "  (" + type + ")";
                }

                dt.Rows.Add(daig_row);
            } catch (Exception e) {
                exception(e.ToString());
            }
        }
    }
}
