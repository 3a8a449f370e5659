/*
 * Builds three buy/sale ledger reports as DataTables from an OLE DB database. Each report covers a
 * date range, which is swapped into order if given backwards, and can be limited to a range of
 * partners compared by code and name. The totals report runs four grouped queries per partner and
 * combines them row by row: balances before the range and within it, for types 1/4 and types 2/3.
 * The date and partner reports read one joined entry query and insert subtotal rows at each break.
 * All three share the instance's command, adapter, reader and dt field, which each call replaces
 * and returns. Exceptions go to exception() instead of being thrown, so a failure yields a partial
 * or empty table.
 */
namespace selvalin
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class DBCONN5
    {
        /// <summary>
        /// Returns one row per partner with sixteen columns: o_num and onames, four opening
        /// balances before the start day, six values within the range, and four running totals that
        /// add the two. A final row holds grand totals for the range and running-total columns
        /// only.
        /// </summary>
        public DataTable Db_buysale_total_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            // DoEvents lets the window process pending messages before the queries run on this
            // thread.
            Application.DoEvents();
            // The table is assigned to the dt field before the try, so the caller gets it back
            // even when parsing or a query fails. A bad date string leaves it with no columns,
            // since columns are added only later.
            this.dt = new DataTable("final");
            try
            {
                DataRow row;
                DateTime dt_start = Convert.ToDateTime(date_start);
                DateTime dt_end = Convert.ToDateTime(date_end);
                // A reversed range is swapped, so passing the later day first gives the same
                // report as the ordered pair.
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    dt_start = Convert.ToDateTime(date_end);
                    dt_end = Convert.ToDateTime(date_start);
                }
                // Index 0 feeds the buy-side columns (BuySell atype 1 with Supply atype 4) and
                // index 1 the sale side (atype 2 with 3). The trailing space lets a date clause
                // that begins with "and" be appended directly.
                string[] buysell_types = new string[] { "atype=1 ", "atype=2 " };
                string[] supply_types = new string[] { "atype=4 ", "atype=3 " };
                string[] date_clauses = new string[] { "", "" };
                string office_where = "";
                // The opening clause keeps entries strictly before the start day, compared against
                // the yyyy-MM-dd date that ToString("u") puts in its first ten characters. The
                // range clause runs from make_start of the start day to make_end of the end day,
                // so entries on the start day fall only in the range.
                date_clauses[0] = "and (adate<cdate('" + this.make_start(dt_start, "day").ToString("u").Substring(0, 10) + "'))";
                date_clauses[1] = "and (adate between cdate('" + this.make_start(dt_start, "day") + "') and cdate('" + this.make_end(dt_end, "day") + "'))";
                // With an empty office1 no partner filter is applied and office2 is ignored.
                // Otherwise partners are kept whose code and name, joined by a comma, compare as
                // text between office1 and office2 inclusive.
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@o1", office1);
                    this.Oledbcomm.Parameters.Add("@o2", office2);
                    office_where = "where ocode+','+onames between @o1 AND @o2 ";
                }
                this.dt.Columns.Add("o_num");
                this.dt.Columns.Add("onames");
                this.dt.Columns.Add("pre_buy");
                this.dt.Columns.Add("pre_ngive");
                this.dt.Columns.Add("pre_sale");
                this.dt.Columns.Add("pre_nright");
                this.dt.Columns.Add("buy_total");
                this.dt.Columns.Add("give_price");
                this.dt.Columns.Add("ngive_price");
                this.dt.Columns.Add("sale_total");
                this.dt.Columns.Add("right_price");
                this.dt.Columns.Add("nright_price");
                this.dt.Columns.Add("total_buy");
                this.dt.Columns.Add("total_ngive");
                this.dt.Columns.Add("total_sale");
                this.dt.Columns.Add("total_nright");
                // Each table receives one query result: opening buy side, opening sale side, range
                // buy side, range sale side.
                DataTable pre_buy_table = new DataTable("dt1");
                DataTable pre_sale_table = new DataTable("dt2");
                DataTable range_buy_table = new DataTable("dt3");
                DataTable range_sale_table = new DataTable("dt4");
                // The four fills share one try, so a failure in any of them is logged and leaves
                // that table and the later ones unfilled. The loop below then runs over whatever
                // pre_buy_table holds.
                try
                {
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(buysell_types[0], supply_types[0], date_clauses[0], office_where);
                    // Only CommandText changes between the four queries, so the same office
                    // parameters apply to all of them.
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(pre_buy_table);
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(buysell_types[1], supply_types[1], date_clauses[0], office_where);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(pre_sale_table);
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(buysell_types[0], supply_types[0], date_clauses[1], office_where);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(range_buy_table);
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(buysell_types[1], supply_types[1], date_clauses[1], office_where);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(range_sale_table);
                }
                catch (Exception exception)
                {
                    // A failed fill is logged and processing continues with the tables as they
                    // stand.
                    this.exception(exception.ToString());
                }
                // partner_values holds one partner's fourteen derived values in column order;
                // grand_totals holds the ten summed values that reach the total row.
                long[] partner_values = new long[14];
                long[] grand_totals = new long[10];
                // Row i of pre_buy_table is paired with row i of pre_sale_table, range_buy_table and range_sale_table. This relies on
                // all four queries returning the same partners in the same order: each is a left
                // join from Office with the same partner filter and differs only in type and date
                // clauses.
                for (int i = 0; i < pre_buy_table.Rows.Count; i++)
                {
                    try
                    {
                        // Per-partner values are cleared each row. grand_totals is never cleared, so
                        // it keeps the running grand total.
                        for (int j = 0; j < partner_values.Length; j++)
                        {
                            partner_values[j] = 0L;
                        }
                        row = this.dt.NewRow();
                        // o_num is filled from the partner's ocode, not from its num.
                        row["o_num"] = pre_buy_table.Rows[i]["ocode"];
                        row["onames"] = pre_buy_table.Rows[i]["onames"];
                        // Opening buy side is the BuySell total_price sum minus the Supply
                        // sale_price sum before the start day: 8000 minus 1500 gives 6500. The
                        // next value is the nright_price sum minus the Supply total_price sum.
                        partner_values[0] = (this.ConvertInt64(pre_buy_table.Rows[i]["btotal"].ToString()) - this.ConvertInt64(pre_buy_table.Rows[i]["sale"].ToString()));
                        partner_values[1] = this.ConvertInt64(pre_buy_table.Rows[i]["nrights"].ToString()) - this.ConvertInt64(pre_buy_table.Rows[i]["stotal"].ToString());
                        // The same two differences are taken for the sale side, types 2 and 3.
                        partner_values[2] = this.ConvertInt64(pre_sale_table.Rows[i]["btotal"].ToString()) - this.ConvertInt64(pre_sale_table.Rows[i]["sale"].ToString());
                        partner_values[3] = this.ConvertInt64(pre_sale_table.Rows[i]["nrights"].ToString()) - this.ConvertInt64(pre_sale_table.Rows[i]["stotal"].ToString());
                        // Values inside the range for types 1/4. partner_values[6] is filled before
                        // partner_values[5] because the ngive value is derived from it: for example, buy
                        // 5000 minus give 3000 leaves ngive 2000.
                        partner_values[4] = this.ConvertInt64(range_buy_table.Rows[i]["btotal"].ToString()) - this.ConvertInt64(range_buy_table.Rows[i]["sale"].ToString());
                        partner_values[6] = this.ConvertInt64(range_buy_table.Rows[i]["nrights"].ToString()) - this.ConvertInt64(range_buy_table.Rows[i]["stotal"].ToString());
                        partner_values[5] = partner_values[4] - partner_values[6];
                        partner_values[7] = this.ConvertInt64(range_sale_table.Rows[i]["btotal"].ToString()) - this.ConvertInt64(range_sale_table.Rows[i]["sale"].ToString());
                        partner_values[9] = this.ConvertInt64(range_sale_table.Rows[i]["nrights"].ToString()) - this.ConvertInt64(range_sale_table.Rows[i]["stotal"].ToString());
                        partner_values[8] = partner_values[7] - partner_values[9];
                        // Running totals add the opening value to the range value: pre_buy 6500
                        // plus buy_total 5000 gives total_buy 11500. The ngive total pairs index 1
                        // with 6 and the nright total pairs 3 with 9, leaving out the derived
                        // indexes 5 and 8.
                        partner_values[10] = partner_values[0] + partner_values[4];
                        partner_values[11] = partner_values[1] + partner_values[6];
                        partner_values[12] = partner_values[2] + partner_values[7];
                        partner_values[13] = partner_values[3] + partner_values[9];
                        // partner_values index k is written to column k+2, so indexes 0..13 map in order
                        // onto pre_buy..total_nright. The array layout and the column order must
                        // change together.
                        for (int k = 0; k < partner_values.Length; k++)
                        {
                            row[k + 2] = this.com_clong(partner_values[k].ToString(), true);
                        }
                        // Only indexes 4..13 are accumulated; the opening balances (0..3) get no
                        // grand total. grand_totals[m] lands in column m+6, which is buy_total
                        // onward, matching partner_values[4..13].
                        grand_totals[0] += partner_values[4];
                        grand_totals[1] += partner_values[5];
                        grand_totals[2] += partner_values[6];
                        grand_totals[3] += partner_values[7];
                        grand_totals[4] += partner_values[8];
                        grand_totals[5] += partner_values[9];
                        grand_totals[6] += partner_values[10];
                        grand_totals[7] += partner_values[11];
                        grand_totals[8] += partner_values[12];
                        grand_totals[9] += partner_values[13];
                        // If any read from the four tables fails for index i, for example because
                        // a later fill returned fewer rows, the row is dropped and nothing is
                        // added to grand_totals for it, since the sums come after all reads.
                        this.dt.Rows.Add(row);
                    }
                    catch (Exception exception2)
                    {
                        this.exception(exception2.ToString());
                    }
                }
                try
                {
                    // The grand-total row is written only when at least one partner row was added;
                    // o_num and the four opening columns stay empty in it.
                    if (this.dt.Rows.Count != 0)
                    {
                        row = this.dt.NewRow();
                        row["onames"] = "(누계)";
                        // A non-empty RowError makes HasErrors true for the row, which here tags
                        // it as a total row rather than a partner row.
                        row.RowError = "1";
                        for (int m = 0; m < grand_totals.Length; m++)
                        {
                            row[m + 6] = this.com_clong(grand_totals[m].ToString(), true);
                        }
                        this.dt.Rows.Add(row);
                    }
                }
                catch (Exception exception3)
                {
                    this.exception(exception3.ToString());
                }
            }
            catch (Exception exception4)
            {
                this.exception(exception4.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Office is the left side of both outer joins, so every partner passing w_num appears even
        /// with no entries, and IsNull turns its missing sums into 0. BuySell rows are grouped by
        /// o_num into total_price and nright_price sums, and Supply rows into total_price and
        /// sale_price sums. Each side is filtered by its own type and the shared date clause.
        /// </summary>
        private string Db_buysale_total_statement_sql(string w_type1, string w_type2, string w_date, string w_num) =>
            "SELECT num,ocode,onames, IIf(IsNull(b_total),0,Format(b_total,0)) AS btotal, IIf(IsNull(nright),0,Format(nright,0)) AS nrights, IIf(IsNull(s_total),0,Format(s_total,0)) AS stotal, IIf(IsNull(s_sale),0,Format(s_sale,0)) AS sale FROM   (Office AS O LEFT OUTER JOIN ( SELECT B.o_num, sum(total_price) AS b_total, SUM(nright_price) AS nright FROM BuySell AS B WHERE " + w_type1 + w_date + " GROUP BY B.o_num )  AS B ON(O.num = B.o_num)) LEFT OUTER JOIN ( SELECT S.o_num, sum(total_price) AS s_total, SUM(S.sale_price) AS s_sale FROM    Supply AS S WHERE " + w_type2 + w_date + " GROUP BY S.o_num )  AS S ON(O.num = S.o_num) " + w_num;

        /// <summary>
        /// Returns entries in the range ordered by date and then partner code. A daily subtotal
        /// follows each day, a monthly subtotal follows the last day of each month, and a grand
        /// total ends the table. These rows carry RowError "1" for a day, "11" for a month and
        /// "111" for the grand total.
        /// </summary>
        public DataTable Db_buysale_date_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            Application.DoEvents();
            this.dt = new DataTable("final");
            try
            {
                DateTime dt_start = Convert.ToDateTime(date_start);
                DateTime dt_end = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    dt_start = Convert.ToDateTime(date_end);
                    dt_end = Convert.ToDateTime(date_start);
                }
                // Unlike the totals report there is no opening clause; only entries from
                // make_start of the first day to make_end of the last day are read.
                string where_clause = "and (adate between cdate('" + this.make_start(dt_start, "day") + "') and cdate('" + this.make_end(dt_end, "day") + "'))";
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@off1", office1);
                    this.Oledbcomm.Parameters.Add("@off2", office2);
                    // An entry matches if either its BuySell partner or its Supply partner lies in
                    // the code,name range, since each entry takes its partner from only one of the
                    // two joins depending on its type.
                    where_clause = where_clause + " and (bs.ocode+','+bs.onames between @off1 and @off2 or su.ocode+','+su.onames between @off1 and @off2)";
                }
                // Appear entries drive the query. Types 1 and 2 take their partner fields from the
                // BuySell join and other types from the Supply join, both matched on keyindex.
                this.Oledbcomm.CommandText = "SELECT * FROM (SELECT Appear.adate,IIF(Appear.atype in (1,2),bs.o_num,su.o_num) as o_nums,IIF(Appear.atype in (1,2),bs.ocode,su.ocode) as ocode,IIF(Appear.atype in (1,2),bs.onames,su.onames) as onames,";
                // Amounts are spread over four columns by type: price1 is the BuySell total for
                // type 2, and price2 is the BuySell right_price for type 2 or the Supply total for
                // type 3. price3 is the BuySell total for type 1, and price4 is the BuySell
                // right_price for type 1 or the Supply total for type 4. Every other case is 0.
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=2,bs.total_price,0) as price1,IIF(Appear.atype in (2,3),IIF(Appear.atype=2,bs.right_price,su.total_price),0) as price2,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=1,bs.total_price,0) as price3,IIF(Appear.atype in (1,4),IIF(Appear.atype=1,bs.right_price,su.total_price),0) as price4  ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "FROM (Appear ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc.ocode,oc.onames,total_price,right_price FROM BuySell LEFT JOIN (select num,ocode,onames FROM Office) as oc ON oc.num=BuySell.o_num) AS bs ON bs.keyindex=Appear.keyindex)";
                System.Data.OleDb.OleDbCommand oledbcomm = this.Oledbcomm;
                // Only types below 5 are read. The outer SELECT * lets the result be ordered by
                // the adate and ocode aliases, which keeps each day's entries together for the
                // break logic below.
                oledbcomm.CommandText = oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc1.ocode,oc1.onames,total_price FROM Supply LEFT JOIN (select num,ocode,onames FROM Office) as oc1 ON oc1.num=Supply.o_num) as su ON su.keyindex=Appear.keyindex where Appear.atype<5 " + where_clause + ") order by adate,ocode";
                // Columns sale, right, buy and give receive price1 to price4 in that order.
                this.dt.Columns.Add("date");
                this.dt.Columns.Add("ocode");
                this.dt.Columns.Add("onames");
                this.dt.Columns.Add("sale");
                this.dt.Columns.Add("right");
                this.dt.Columns.Add("buy");
                this.dt.Columns.Add("give");
                // Amounts are summed at three levels: day_* since the last daily row, month_*
                // since the last monthly row, and cum_* for the whole report. Each level is rolled
                // into the next when its row is emitted.
                long day_sale = 0;
                long day_right = 0;
                long cum_buy = 0;
                long cum_sale = 0;
                long month_buy = 0;
                long month_give = 0;
                long month_sale = 0;
                long month_right = 0;
                long cum_give = 0;
                long day_buy = 0;
                long day_give = 0;
                long cum_right = 0;
                string prev_month = "";
                string cur_date = "";
                string prev_date = "";
                DataRow row = this.dt.NewRow();
                // Entries are streamed through the shared Oledbreader field and processed in the
                // order the query returns them.
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    // A failing entry is logged and skipped. Because prev_date is updated only at
                    // the end of the try, the next entry is compared with the last one that
                    // succeeded.
                    try
                    {
                        // cur_date is the yyyy-MM-dd day of the entry. Its first 7 characters,
                        // yyyy-MM, identify the month.
                        cur_date = Convert.ToDateTime(this.Oledbreader.GetDateTime(0)).ToString("u").Substring(0, 10);
                        // A change of day closes the previous day's subtotal before the new entry
                        // is written. prev_date is empty only before the first entry, so no subtotal
                        // precedes the first row.
                        if ((prev_date != "") && (cur_date != prev_date))
                        {
                            row = this.dt.NewRow();
                            row.RowError = "1";
                            // The label carries the finished day, read from prev_date before it
                            // moves to the new day.
                            row["onames"] = "(일계:" + prev_date + ")";
                            row["sale"] = this.com_clong(day_sale.ToString(), true);
                            row["right"] = this.com_clong(day_right.ToString(), true);
                            row["buy"] = this.com_clong(day_buy.ToString(), true);
                            row["give"] = this.com_clong(day_give.ToString(), true);
                            this.dt.Rows.Add(row);
                            month_sale += day_sale;
                            month_right += day_right;
                            month_buy += day_buy;
                            month_give += day_give;
                            day_buy = day_give = day_sale = day_right = 0L;
                            prev_date = cur_date;
                            // The month check sits inside the day check because a new month always
                            // means a new day. The daily subtotal is emitted first, so the monthly
                            // row follows the last day of its month. prev_month still holds the previous
                            // month here because it is only updated after each entry.
                            if ((prev_month != "") && (cur_date.Substring(0, 7) != prev_month))
                            {
                                row = this.dt.NewRow();
                                row.RowError = "11";
                                row["onames"] = "(월계:" + prev_month + ")";
                                row["sale"] = this.com_clong(month_sale.ToString(), true);
                                row["right"] = this.com_clong(month_right.ToString(), true);
                                row["buy"] = this.com_clong(month_buy.ToString(), true);
                                row["give"] = this.com_clong(month_give.ToString(), true);
                                this.dt.Rows.Add(row);
                                cum_sale += month_sale;
                                cum_right += month_right;
                                cum_buy += month_buy;
                                cum_give += month_give;
                                month_give = month_buy = month_right = month_sale = 0L;
                                prev_month = cur_date.Substring(0, 7);
                            }
                        }
                        // Each entry row shows its own four amounts and adds them to the day sums;
                        // a type 2 entry with total 300 and right_price 200 puts 300 in sale and
                        // 200 in right.
                        row = this.dt.NewRow();
                        row["date"] = cur_date;
                        row["ocode"] = this.Oledbreader["ocode"];
                        row["onames"] = this.Oledbreader["onames"];
                        row["sale"] = this.com_clong(this.Oledbreader["price1"].ToString(), true);
                        row["right"] = this.com_clong(this.Oledbreader["price2"].ToString(), true);
                        row["buy"] = this.com_clong(this.Oledbreader["price3"].ToString(), true);
                        row["give"] = this.com_clong(this.Oledbreader["price4"].ToString(), true);
                        day_sale += this.ConvertInt64(this.Oledbreader["price1"].ToString());
                        day_right += this.ConvertInt64(this.Oledbreader["price2"].ToString());
                        day_buy += this.ConvertInt64(this.Oledbreader["price3"].ToString());
                        day_give += this.ConvertInt64(this.Oledbreader["price4"].ToString());
                        this.dt.Rows.Add(row);
                        prev_date = cur_date;
                        prev_month = cur_date.Substring(0, 7);
                    }
                    catch (Exception exception)
                    {
                        this.exception(exception.ToString());
                    }
                }
                this.Oledbreader.Close();
                // After the last entry the open day and month are closed and the grand total is
                // written, but only if some row was added, so an empty range returns a table with
                // columns and no rows. Day A with sale 100 and buy 50, then day B of the same
                // month with sale 30, yields entry, entry, daily 100/50, entry, and here daily
                // 30/0, monthly 130/50 and total 130/50.
                if (this.dt.Rows.Count != 0)
                {
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(일계:" + prev_date + ")";
                    row["sale"] = this.com_clong(day_sale.ToString(), true);
                    row["right"] = this.com_clong(day_right.ToString(), true);
                    row["buy"] = this.com_clong(day_buy.ToString(), true);
                    row["give"] = this.com_clong(day_give.ToString(), true);
                    this.dt.Rows.Add(row);
                    month_sale += day_sale;
                    month_right += day_right;
                    month_buy += day_buy;
                    month_give += day_give;
                    row = this.dt.NewRow();
                    row.RowError = "11";
                    row["onames"] = "(월계:" + prev_month + ")";
                    row["sale"] = this.com_clong(month_sale.ToString(), true);
                    row["right"] = this.com_clong(month_right.ToString(), true);
                    row["buy"] = this.com_clong(month_buy.ToString(), true);
                    row["give"] = this.com_clong(month_give.ToString(), true);
                    this.dt.Rows.Add(row);
                    // Monthly sums roll into the grand total; cum_sale/cum_right/cum_buy/cum_give hold
                    // sale/right/buy/give.
                    cum_sale += month_sale;
                    cum_right += month_right;
                    cum_buy += month_buy;
                    cum_give += month_give;
                    row = this.dt.NewRow();
                    row.RowError = "111";
                    row["onames"] = "(누계)";
                    row["sale"] = this.com_clong(cum_sale.ToString(), true);
                    row["right"] = this.com_clong(cum_right.ToString(), true);
                    row["buy"] = this.com_clong(cum_buy.ToString(), true);
                    row["give"] = this.com_clong(cum_give.ToString(), true);
                    this.dt.Rows.Add(row);
                }
            }
            catch (Exception exception2)
            {
                // A failure outside the per-entry try, such as in ExecuteReader, is logged and the
                // partly built table is returned.
                this.exception(exception2.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Returns the same entries as the date report, grouped by partner and sorted by code, name
        /// and date, with a subtotal after each partner and a grand total at the end; both kinds of
        /// row carry RowError "1".
        /// </summary>
        public DataTable Db_buysale_office_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            Application.DoEvents();
            this.dt = new DataTable("final");
            // middles holds the raw query result, which is sorted in memory before its rows are
            // copied into dt.
            DataTable dataTable = new DataTable("middles");
            try
            {
                DateTime dt_start = Convert.ToDateTime(date_start);
                DateTime dt_end = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    dt_start = Convert.ToDateTime(date_end);
                    dt_end = Convert.ToDateTime(date_start);
                }
                string where_clause = "and (adate between cdate('" + this.make_start(dt_start, "day") + "') and cdate('" + this.make_end(dt_end, "day") + "'))";
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@off1", office1);
                    this.Oledbcomm.Parameters.Add("@off2", office2);
                    where_clause = where_clause + " and (bs.ocode+','+bs.onames between @off1 and @off2 or su.ocode+','+su.onames between @off1 and @off2)";
                }
                this.Oledbcomm.CommandText = "SELECT Appear.adate,IIF(Appear.atype in (1,2),bs.o_num,su.o_num) as o_nums,IIF(Appear.atype in (1,2),bs.ocode,su.ocode) as ocode,IIF(Appear.atype in (1,2),bs.onames,su.onames) as onames,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=2,bs.total_price,0) as price1,IIF(Appear.atype in (2,3),IIF(Appear.atype=2,bs.right_price,su.total_price),0) as price2,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=1,bs.total_price,0) as price3,IIF(Appear.atype in (1,4),IIF(Appear.atype=1,bs.right_price,su.total_price),0) as price4  ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "FROM (Appear ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc.ocode,oc.onames,total_price,right_price FROM BuySell LEFT JOIN (select num,ocode,onames FROM Office) as oc ON oc.num=BuySell.o_num) AS bs ON bs.keyindex=Appear.keyindex)";
                System.Data.OleDb.OleDbCommand oledbcomm = this.Oledbcomm;
                // Here the query is ordered only by date; the partner order comes from the
                // in-memory sort below.
                oledbcomm.CommandText = oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc1.ocode,oc1.onames,total_price FROM Supply LEFT JOIN (select num,ocode,onames FROM Office) as oc1 ON oc1.num=Supply.o_num) as su ON su.keyindex=Appear.keyindex where Appear.atype<5 " + where_clause + " order by Appear.adate";
                this.dt.Columns.Add("ocode");
                this.dt.Columns.Add("onames");
                this.dt.Columns.Add("date");
                this.dt.Columns.Add("sale");
                this.dt.Columns.Add("right");
                this.dt.Columns.Add("buy");
                this.dt.Columns.Add("give");
                long partner_give = 0;
                long partner_buy = 0;
                long cum_sale = 0;
                long partner_right = 0;
                long partner_sale = 0;
                long cum_right = 0;
                long cum_buy = 0;
                long cum_give = 0;
                string prev_partner_num = "";
                string prev_partner_name = "";
                DataRow row = this.dt.NewRow();
                this.Oledbadapter.SelectCommand = this.Oledbcomm;
                // Fill reads every matching entry at once instead of streaming, so the whole range
                // is held in memory.
                this.Oledbadapter.Fill(dataTable);
                string column_names = "";
                for (int i = 0; i < this.dt.Columns.Count; i++)
                {
                    column_names = column_names + "[" + this.dt.Columns[i].ColumnName + "]";
                }
                // Select with an empty filter keeps all rows and returns them sorted by ocode,
                // onames, then adate. The grouping below relies on all entries of one o_nums
                // becoming adjacent under this sort.
                DataRow[] sorted_rows = dataTable.Select("", " ocode,onames,adate");
                for (int j = 0; j < sorted_rows.Length; j++)
                {
                    // The break compares o_nums, the partner number, while the label uses prev_partner_name,
                    // the name of the last entry of the finished group. The first entry never
                    // triggers a subtotal.
                    if ((j != 0) && (prev_partner_num != sorted_rows[j]["o_nums"].ToString()))
                    {
                        row = this.dt.NewRow();
                        row.RowError = "1";
                        row["onames"] = "(집계:" + prev_partner_name + ")";
                        row["sale"] = this.com_clong(partner_sale.ToString(), true);
                        row["right"] = this.com_clong(partner_right.ToString(), true);
                        row["buy"] = this.com_clong(partner_buy.ToString(), true);
                        row["give"] = this.com_clong(partner_give.ToString(), true);
                        row.RowError = "1";
                        this.dt.Rows.Add(row);
                        cum_sale += partner_sale;
                        cum_right += partner_right;
                        cum_buy += partner_buy;
                        cum_give += partner_give;
                        partner_give = partner_buy = partner_right = partner_sale = 0L;
                    }
                    row = this.dt.NewRow();
                    // Column 0 is adate; its yyyy-MM-dd date part is taken from the "u" format.
                    row["date"] = Convert.ToDateTime(sorted_rows[j][0].ToString()).ToString("u").Substring(0, 10);
                    row["ocode"] = sorted_rows[j]["ocode"];
                    row["onames"] = sorted_rows[j]["onames"];
                    row["sale"] = this.com_clong(sorted_rows[j]["price1"].ToString(), true);
                    row["right"] = this.com_clong(sorted_rows[j]["price2"].ToString(), true);
                    row["buy"] = this.com_clong(sorted_rows[j]["price3"].ToString(), true);
                    row["give"] = this.com_clong(sorted_rows[j]["price4"].ToString(), true);
                    partner_sale += this.ConvertInt64(sorted_rows[j]["price1"].ToString());
                    partner_right += this.ConvertInt64(sorted_rows[j]["price2"].ToString());
                    partner_buy += this.ConvertInt64(sorted_rows[j]["price3"].ToString());
                    partner_give += this.ConvertInt64(sorted_rows[j]["price4"].ToString());
                    // Number and name are stored only after the entry's amounts are summed, so the
                    // next iteration compares against this entry.
                    prev_partner_num = sorted_rows[j]["o_nums"].ToString();
                    prev_partner_name = sorted_rows[j]["onames"].ToString();
                    this.dt.Rows.Add(row);
                }
                // dt holds rows only if the loop added at least one, so an empty range gets no
                // subtotal or total. Partner X with sales 100 and 40, then partner Y with buy 70,
                // gives X, X, subtotal sale 140, Y, and here subtotal buy 70 and total sale 140,
                // buy 70.
                if (this.dt.Rows.Count != 0)
                {
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(집계:" + prev_partner_name + ")";
                    row["sale"] = this.com_clong(partner_sale.ToString(), true);
                    row["right"] = this.com_clong(partner_right.ToString(), true);
                    row["buy"] = this.com_clong(partner_buy.ToString(), true);
                    row["give"] = this.com_clong(partner_give.ToString(), true);
                    this.dt.Rows.Add(row);
                    cum_sale += partner_sale;
                    cum_right += partner_right;
                    cum_buy += partner_buy;
                    cum_give += partner_give;
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(누계)";
                    row["sale"] = this.com_clong(cum_sale.ToString(), true);
                    row["right"] = this.com_clong(cum_right.ToString(), true);
                    row["buy"] = this.com_clong(cum_buy.ToString(), true);
                    row["give"] = this.com_clong(cum_give.ToString(), true);
                    this.dt.Rows.Add(row);
                }
            }
            catch (Exception exception)
            {
                // There is no per-entry try in this method, so one failing entry ends the loop,
                // skips the final subtotal and total, and returns what dt holds so far.
                this.exception(exception.ToString());
            }
            return this.dt;
        }
    }
}
