namespace selvalin
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class DBCONN5
    {
        public DataTable Db_buysale_total_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            // Lets pending window messages run before the database work starts on the UI thread.
            Application.DoEvents();
            // dt is a shared field replaced on each call. The returned table is the same object
            // the next call will replace.
            this.dt = new DataTable("final");
            try
            {
                DataRow row;
                DateTime time = Convert.ToDateTime(date_start);
                DateTime time2 = Convert.ToDateTime(date_end);
                // A reversed range is accepted and swapped, so callers may pass the two dates in
                // either order.
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    time = Convert.ToDateTime(date_end);
                    time2 = Convert.ToDateTime(date_start);
                }
                string[] strArray = new string[] { "atype=1 ", "atype=2 " };
                string[] strArray2 = new string[] { "atype=4 ", "atype=3 " };
                string[] strArray3 = new string[] { "", "" };
                string str = "";
                // The opening-balance clause takes everything strictly before the start day.
                // Format "u" begins with yyyy-MM-dd, so the first 10 characters are the bare date.
                strArray3[0] = "and (adate<cdate('" + this.make_start(time, "day").ToString("u").Substring(0, 10) + "'))";
                // The in-range clause spans from the start of the first day to the end of the last
                // day, as returned by make_start and make_end.
                strArray3[1] = "and (adate between cdate('" + this.make_start(time, "day") + "') and cdate('" + this.make_end(time2, "day") + "'))";
                // With an empty office1 no partner filter is added. The filter compares the string
                // "code,name", so office1 and office2 must be given in that same joined form. The
                // parameters are attached to the shared command and reused by every query that
                // follows.
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@o1", office1);
                    this.Oledbcomm.Parameters.Add("@o2", office2);
                    // Each of the four queries ends with this clause, so @o1 and @o2 appear once
                    // per query in this order, matching the order they were added.
                    str = "where ocode+','+onames between @o1 AND @o2 ";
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
                DataTable table = new DataTable("dt1");
                DataTable table2 = new DataTable("dt2");
                DataTable table3 = new DataTable("dt3");
                DataTable table4 = new DataTable("dt4");
                try
                {
                    // The four fills give: before the start for types 1/4, before the start for
                    // types 2/3, in range for types 1/4, and in range for types 2/3.
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(strArray[0], strArray2[0], strArray3[0], str);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(table);
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(strArray[1], strArray2[1], strArray3[0], str);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(table2);
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(strArray[0], strArray2[0], strArray3[1], str);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(table3);
                    this.Oledbcomm.CommandText = this.Db_buysale_total_statement_sql(strArray[1], strArray2[1], strArray3[1], str);
                    this.Oledbadapter.SelectCommand = this.Oledbcomm;
                    this.Oledbadapter.Fill(table4);
                }
                catch (Exception exception)
                {
                    this.exception(exception.ToString());
                }
                long[] numArray = new long[14];
                long[] numArray2 = new long[10];
                // Row i of table is paired with row i of table2, table3 and table4. This relies on
                // all four queries returning the same partners in the same order: each is a left
                // join from Office with the same partner filter and differs only in type and date
                // clauses.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // A failing row is reported and skipped while the remaining partners are still
                    // processed. That row's values are then missing from the grand total as well.
                    try
                    {
                        // Per-partner values are cleared each row. numArray2 is never cleared, so
                        // it keeps the running grand total.
                        for (int j = 0; j < numArray.Length; j++)
                        {
                            numArray[j] = 0L;
                        }
                        row = this.dt.NewRow();
                        row["o_num"] = table.Rows[i]["ocode"];
                        row["onames"] = table.Rows[i]["onames"];
                        // Values before the start day for types 1/4. btotal is summed BuySell
                        // total_price and sale is summed Supply sale_price. For example, btotal
                        // 1000 and sale 100 give pre_buy 900.
                        numArray[0] = (this.ConvertInt64(table.Rows[i]["btotal"].ToString()) - this.ConvertInt64(table.Rows[i]["sale"].ToString()));
                        numArray[1] = this.ConvertInt64(table.Rows[i]["nrights"].ToString()) - this.ConvertInt64(table.Rows[i]["stotal"].ToString());
                        numArray[2] = this.ConvertInt64(table2.Rows[i]["btotal"].ToString()) - this.ConvertInt64(table2.Rows[i]["sale"].ToString());
                        numArray[3] = this.ConvertInt64(table2.Rows[i]["nrights"].ToString()) - this.ConvertInt64(table2.Rows[i]["stotal"].ToString());
                        // Values inside the range for types 1/4. numArray[6] is filled before
                        // numArray[5] because the ngive value is derived from it: for example, buy
                        // 5000 minus give 3000 leaves ngive 2000.
                        numArray[4] = this.ConvertInt64(table3.Rows[i]["btotal"].ToString()) - this.ConvertInt64(table3.Rows[i]["sale"].ToString());
                        numArray[6] = this.ConvertInt64(table3.Rows[i]["nrights"].ToString()) - this.ConvertInt64(table3.Rows[i]["stotal"].ToString());
                        numArray[5] = numArray[4] - numArray[6];
                        numArray[7] = this.ConvertInt64(table4.Rows[i]["btotal"].ToString()) - this.ConvertInt64(table4.Rows[i]["sale"].ToString());
                        numArray[9] = this.ConvertInt64(table4.Rows[i]["nrights"].ToString()) - this.ConvertInt64(table4.Rows[i]["stotal"].ToString());
                        numArray[8] = numArray[7] - numArray[9];
                        // Totals are the balance before the start plus the in-range figure. For
                        // example, pre_buy 900 plus buy_total 5000 gives total_buy 5900.
                        numArray[10] = numArray[0] + numArray[4];
                        numArray[11] = numArray[1] + numArray[6];
                        numArray[12] = numArray[2] + numArray[7];
                        numArray[13] = numArray[3] + numArray[9];
                        // numArray index k is written to column k+2, so indexes 0..13 map in order
                        // onto pre_buy..total_nright. The array layout and the column order must
                        // change together.
                        for (int k = 0; k < numArray.Length; k++)
                        {
                            row[k + 2] = this.com_clong(numArray[k].ToString(), true);
                        }
                        // Only indexes 4..13 are accumulated; the opening balances (0..3) get no
                        // grand total. numArray2[m] lands in column m+6, which is buy_total
                        // onward, matching numArray[4..13].
                        numArray2[0] += numArray[4];
                        numArray2[1] += numArray[5];
                        numArray2[2] += numArray[6];
                        numArray2[3] += numArray[7];
                        numArray2[4] += numArray[8];
                        numArray2[5] += numArray[9];
                        numArray2[6] += numArray[10];
                        numArray2[7] += numArray[11];
                        numArray2[8] += numArray[12];
                        numArray2[9] += numArray[13];
                        this.dt.Rows.Add(row);
                    }
                    catch (Exception exception2)
                    {
                        this.exception(exception2.ToString());
                    }
                }
                try
                {
                    // No grand total row is added when no partner rows exist, so an empty range
                    // returns only the column layout.
                    if (this.dt.Rows.Count != 0)
                    {
                        row = this.dt.NewRow();
                        row["onames"] = "(누계)";
                        // RowError is used as a marker for summary rows rather than as an error
                        // text. "1" marks partner or day subtotals and the grand total here, "11"
                        // a monthly subtotal and "111" the grand total of the daily report.
                        row.RowError = "1";
                        for (int m = 0; m < numArray2.Length; m++)
                        {
                            row[m + 6] = this.com_clong(numArray2[m].ToString(), true);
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
        /// Builds one per-partner query over Office, left-joining BuySell totals filtered by
        /// w_type1 and Supply totals filtered by w_type2, both under the same date clause w_date.
        /// Partners with no matching entries still appear, and IIf(IsNull(...),0,...) turns their
        /// sums into 0. w_num is appended last, so its two parameters are the only ones in the
        /// text.
        /// </summary>
        private string Db_buysale_total_statement_sql(string w_type1, string w_type2, string w_date, string w_num) =>
            "SELECT num,ocode,onames, IIf(IsNull(b_total),0,Format(b_total,0)) AS btotal, IIf(IsNull(nright),0,Format(nright,0)) AS nrights, IIf(IsNull(s_total),0,Format(s_total,0)) AS stotal, IIf(IsNull(s_sale),0,Format(s_sale,0)) AS sale FROM   (Office AS O LEFT OUTER JOIN ( SELECT B.o_num, sum(total_price) AS b_total, SUM(nright_price) AS nright FROM BuySell AS B WHERE " + w_type1 + w_date + " GROUP BY B.o_num )  AS B ON(O.num = B.o_num)) LEFT OUTER JOIN ( SELECT S.o_num, sum(total_price) AS s_total, SUM(S.sale_price) AS s_sale FROM    Supply AS S WHERE " + w_type2 + w_date + " GROUP BY S.o_num )  AS S ON(O.num = S.o_num) " + w_num;

        public DataTable Db_buysale_date_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            Application.DoEvents();
            this.dt = new DataTable("final");
            try
            {
                DateTime time = Convert.ToDateTime(date_start);
                DateTime time2 = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    time = Convert.ToDateTime(date_end);
                    time2 = Convert.ToDateTime(date_start);
                }
                string str = "and (adate between cdate('" + this.make_start(time, "day") + "') and cdate('" + this.make_end(time2, "day") + "'))";
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@off1", office1);
                    this.Oledbcomm.Parameters.Add("@off2", office2);
                    str = str + " and (bs.ocode+','+bs.onames between @off1 and @off2 or su.ocode+','+su.onames between @off1 and @off2)";
                }
                // One row per Appear entry below type 5. Types 1 and 2 take partner data from
                // BuySell and types 3 and 4 from Supply. price1 is the type-2 total and price2 is
                // the type-2 right_price or the type-3 supply total. price3 is the type-1 total
                // and price4 is the type-1 right_price or the type-4 supply total.
                this.Oledbcomm.CommandText = "SELECT * FROM (SELECT Appear.adate,IIF(Appear.atype in (1,2),bs.o_num,su.o_num) as o_nums,IIF(Appear.atype in (1,2),bs.ocode,su.ocode) as ocode,IIF(Appear.atype in (1,2),bs.onames,su.onames) as onames,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=2,bs.total_price,0) as price1,IIF(Appear.atype in (2,3),IIF(Appear.atype=2,bs.right_price,su.total_price),0) as price2,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=1,bs.total_price,0) as price3,IIF(Appear.atype in (1,4),IIF(Appear.atype=1,bs.right_price,su.total_price),0) as price4  ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "FROM (Appear ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc.ocode,oc.onames,total_price,right_price FROM BuySell LEFT JOIN (select num,ocode,onames FROM Office) as oc ON oc.num=BuySell.o_num) AS bs ON bs.keyindex=Appear.keyindex)";
                System.Data.OleDb.OleDbCommand oledbcomm = this.Oledbcomm;
                // Ordering by adate then ocode is what makes the day and month breaks below work.
                // An unordered result would emit a subtotal at every change of date.
                oledbcomm.CommandText = oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc1.ocode,oc1.onames,total_price FROM Supply LEFT JOIN (select num,ocode,onames FROM Office) as oc1 ON oc1.num=Supply.o_num) as su ON su.keyindex=Appear.keyindex where Appear.atype<5 " + str + ") order by adate,ocode";
                this.dt.Columns.Add("date");
                this.dt.Columns.Add("ocode");
                this.dt.Columns.Add("onames");
                this.dt.Columns.Add("sale");
                this.dt.Columns.Add("right");
                this.dt.Columns.Add("buy");
                this.dt.Columns.Add("give");
                long num = 0;
                long num2 = 0;
                long num3 = 0;
                long num4 = 0;
                long num5 = 0;
                long num6 = 0;
                long num7 = 0;
                long num8 = 0;
                long num9 = 0;
                long num11 = 0;
                long num12 = 0;
                long num13 = 0;
                string str2 = "";
                string str3 = "";
                string str4 = "";
                DataRow row = this.dt.NewRow();
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    // A failing entry is reported and skipped; its amounts are left out of every
                    // subtotal.
                    try
                    {
                        // str3 is the yyyy-MM-dd day of the entry. Its first 7 characters,
                        // yyyy-MM, identify the month.
                        str3 = Convert.ToDateTime(this.Oledbreader.GetDateTime(0)).ToString("u").Substring(0, 10);
                        // A change of day closes the previous day's subtotal before the new entry
                        // is written. str4 is empty only before the first entry, so no subtotal
                        // precedes the first row.
                        if ((str4 != "") && (str3 != str4))
                        {
                            row = this.dt.NewRow();
                            row.RowError = "1";
                            row["onames"] = "(일계:" + str4 + ")";
                            row["sale"] = this.com_clong(num.ToString(), true);
                            row["right"] = this.com_clong(num2.ToString(), true);
                            row["buy"] = this.com_clong(num11.ToString(), true);
                            row["give"] = this.com_clong(num12.ToString(), true);
                            this.dt.Rows.Add(row);
                            num7 += num;
                            num8 += num2;
                            num5 += num11;
                            num6 += num12;
                            // Daily sums are rolled into the monthly sums and reset only after the
                            // daily row is written.
                            num11 = num12 = num = num2 = 0L;
                            str4 = str3;
                            // The month check sits inside the day check because a new month always
                            // means a new day. The daily subtotal is emitted first, so the monthly
                            // row follows the last day of its month. str2 still holds the previous
                            // month here because it is only updated after each entry.
                            if ((str2 != "") && (str3.Substring(0, 7) != str2))
                            {
                                row = this.dt.NewRow();
                                row.RowError = "11";
                                row["onames"] = "(월계:" + str2 + ")";
                                row["sale"] = this.com_clong(num7.ToString(), true);
                                row["right"] = this.com_clong(num8.ToString(), true);
                                row["buy"] = this.com_clong(num5.ToString(), true);
                                row["give"] = this.com_clong(num6.ToString(), true);
                                this.dt.Rows.Add(row);
                                num4 += num7;
                                num13 += num8;
                                num3 += num5;
                                num9 += num6;
                                num6 = num5 = num8 = num7 = 0L;
                                str2 = str3.Substring(0, 7);
                            }
                        }
                        row = this.dt.NewRow();
                        row["date"] = str3;
                        row["ocode"] = this.Oledbreader["ocode"];
                        row["onames"] = this.Oledbreader["onames"];
                        row["sale"] = this.com_clong(this.Oledbreader["price1"].ToString(), true);
                        row["right"] = this.com_clong(this.Oledbreader["price2"].ToString(), true);
                        row["buy"] = this.com_clong(this.Oledbreader["price3"].ToString(), true);
                        row["give"] = this.com_clong(this.Oledbreader["price4"].ToString(), true);
                        num += this.ConvertInt64(this.Oledbreader["price1"].ToString());
                        num2 += this.ConvertInt64(this.Oledbreader["price2"].ToString());
                        num11 += this.ConvertInt64(this.Oledbreader["price3"].ToString());
                        num12 += this.ConvertInt64(this.Oledbreader["price4"].ToString());
                        this.dt.Rows.Add(row);
                        // Set after every entry so that the next entry's comparison sees this
                        // entry's day and month.
                        str4 = str3;
                        str2 = str3.Substring(0, 7);
                    }
                    catch (Exception exception)
                    {
                        this.exception(exception.ToString());
                    }
                }
                this.Oledbreader.Close();
                // After the last entry, the final day and month are closed and the grand total
                // follows. This happens only if at least one row was produced, so an empty result
                // gets no summary rows.
                if (this.dt.Rows.Count != 0)
                {
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(일계:" + str4 + ")";
                    row["sale"] = this.com_clong(num.ToString(), true);
                    row["right"] = this.com_clong(num2.ToString(), true);
                    row["buy"] = this.com_clong(num11.ToString(), true);
                    row["give"] = this.com_clong(num12.ToString(), true);
                    this.dt.Rows.Add(row);
                    num7 += num;
                    num8 += num2;
                    num5 += num11;
                    num6 += num12;
                    row = this.dt.NewRow();
                    row.RowError = "11";
                    row["onames"] = "(월계:" + str2 + ")";
                    row["sale"] = this.com_clong(num7.ToString(), true);
                    row["right"] = this.com_clong(num8.ToString(), true);
                    row["buy"] = this.com_clong(num5.ToString(), true);
                    row["give"] = this.com_clong(num6.ToString(), true);
                    this.dt.Rows.Add(row);
                    // Monthly sums roll into the grand total; num4/num13/num3/num9 hold
                    // sale/right/buy/give.
                    num4 += num7;
                    num13 += num8;
                    num3 += num5;
                    num9 += num6;
                    row = this.dt.NewRow();
                    row.RowError = "111";
                    row["onames"] = "(누계)";
                    row["sale"] = this.com_clong(num4.ToString(), true);
                    row["right"] = this.com_clong(num13.ToString(), true);
                    row["buy"] = this.com_clong(num3.ToString(), true);
                    row["give"] = this.com_clong(num9.ToString(), true);
                    this.dt.Rows.Add(row);
                }
            }
            catch (Exception exception2)
            {
                this.exception(exception2.ToString());
            }
            return this.dt;
        }

        public DataTable Db_buysale_office_statement(string date_start, string date_end, string office1, string office2)
        {
            this.xml_load();
            Application.DoEvents();
            this.dt = new DataTable("final");
            DataTable dataTable = new DataTable("middles");
            try
            {
                DateTime time = Convert.ToDateTime(date_start);
                DateTime time2 = Convert.ToDateTime(date_end);
                if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
                {
                    time = Convert.ToDateTime(date_end);
                    time2 = Convert.ToDateTime(date_start);
                }
                string str = "and (adate between cdate('" + this.make_start(time, "day") + "') and cdate('" + this.make_end(time2, "day") + "'))";
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@off1", office1);
                    this.Oledbcomm.Parameters.Add("@off2", office2);
                    str = str + " and (bs.ocode+','+bs.onames between @off1 and @off2 or su.ocode+','+su.onames between @off1 and @off2)";
                }
                // Same query as the daily report but unsorted by partner. The result is filled
                // into a separate table and re-sorted in memory by partner.
                this.Oledbcomm.CommandText = "SELECT Appear.adate,IIF(Appear.atype in (1,2),bs.o_num,su.o_num) as o_nums,IIF(Appear.atype in (1,2),bs.ocode,su.ocode) as ocode,IIF(Appear.atype in (1,2),bs.onames,su.onames) as onames,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=2,bs.total_price,0) as price1,IIF(Appear.atype in (2,3),IIF(Appear.atype=2,bs.right_price,su.total_price),0) as price2,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "IIF(Appear.atype=1,bs.total_price,0) as price3,IIF(Appear.atype in (1,4),IIF(Appear.atype=1,bs.right_price,su.total_price),0) as price4  ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "FROM (Appear ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc.ocode,oc.onames,total_price,right_price FROM BuySell LEFT JOIN (select num,ocode,onames FROM Office) as oc ON oc.num=BuySell.o_num) AS bs ON bs.keyindex=Appear.keyindex)";
                System.Data.OleDb.OleDbCommand oledbcomm = this.Oledbcomm;
                oledbcomm.CommandText = oledbcomm.CommandText + "LEFT JOIN (SELECT keyindex,o_num,oc1.ocode,oc1.onames,total_price FROM Supply LEFT JOIN (select num,ocode,onames FROM Office) as oc1 ON oc1.num=Supply.o_num) as su ON su.keyindex=Appear.keyindex where Appear.atype<5 " + str + " order by Appear.adate";
                this.dt.Columns.Add("ocode");
                this.dt.Columns.Add("onames");
                this.dt.Columns.Add("date");
                this.dt.Columns.Add("sale");
                this.dt.Columns.Add("right");
                this.dt.Columns.Add("buy");
                this.dt.Columns.Add("give");
                long num = 0;
                long num2 = 0;
                long num3 = 0;
                long num4 = 0;
                long num6 = 0;
                long num7 = 0;
                long num8 = 0;
                long num9 = 0;
                string str2 = "";
                string str3 = "";
                DataRow row = this.dt.NewRow();
                this.Oledbadapter.SelectCommand = this.Oledbcomm;
                this.Oledbadapter.Fill(dataTable);
                string str4 = "";
                for (int i = 0; i < this.dt.Columns.Count; i++)
                {
                    str4 = str4 + "[" + this.dt.Columns[i].ColumnName + "]";
                }
                // The sort by ocode, onames, adate groups each partner's entries together, which
                // the partner break below depends on.
                DataRow[] rowArray = dataTable.Select("", " ocode,onames,adate");
                for (int j = 0; j < rowArray.Length; j++)
                {
                    // The break compares o_nums, the partner number, while the label uses str3,
                    // the name of the last entry of the finished group. The first entry never
                    // triggers a subtotal.
                    if ((j != 0) && (str2 != rowArray[j]["o_nums"].ToString()))
                    {
                        row = this.dt.NewRow();
                        row.RowError = "1";
                        row["onames"] = "(집계:" + str3 + ")";
                        row["sale"] = this.com_clong(num6.ToString(), true);
                        row["right"] = this.com_clong(num4.ToString(), true);
                        row["buy"] = this.com_clong(num2.ToString(), true);
                        row["give"] = this.com_clong(num.ToString(), true);
                        row.RowError = "1";
                        this.dt.Rows.Add(row);
                        num3 += num6;
                        num7 += num4;
                        num8 += num2;
                        num9 += num;
                        // Partner sums are rolled into the grand total before being reset for the
                        // next partner.
                        num = num2 = num4 = num6 = 0L;
                    }
                    row = this.dt.NewRow();
                    // Column 0 of the query is Appear.adate, shown as yyyy-MM-dd.
                    row["date"] = Convert.ToDateTime(rowArray[j][0].ToString()).ToString("u").Substring(0, 10);
                    row["ocode"] = rowArray[j]["ocode"];
                    row["onames"] = rowArray[j]["onames"];
                    row["sale"] = this.com_clong(rowArray[j]["price1"].ToString(), true);
                    row["right"] = this.com_clong(rowArray[j]["price2"].ToString(), true);
                    row["buy"] = this.com_clong(rowArray[j]["price3"].ToString(), true);
                    row["give"] = this.com_clong(rowArray[j]["price4"].ToString(), true);
                    num6 += this.ConvertInt64(rowArray[j]["price1"].ToString());
                    num4 += this.ConvertInt64(rowArray[j]["price2"].ToString());
                    num2 += this.ConvertInt64(rowArray[j]["price3"].ToString());
                    num += this.ConvertInt64(rowArray[j]["price4"].ToString());
                    str2 = rowArray[j]["o_nums"].ToString();
                    str3 = rowArray[j]["onames"].ToString();
                    this.dt.Rows.Add(row);
                }
                // Closes the last partner's group and adds the grand total only when rows exist.
                // Unlike the daily report, the grand total row here is also marked "1".
                if (this.dt.Rows.Count != 0)
                {
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(집계:" + str3 + ")";
                    row["sale"] = this.com_clong(num6.ToString(), true);
                    row["right"] = this.com_clong(num4.ToString(), true);
                    row["buy"] = this.com_clong(num2.ToString(), true);
                    row["give"] = this.com_clong(num.ToString(), true);
                    this.dt.Rows.Add(row);
                    num3 += num6;
                    num7 += num4;
                    num8 += num2;
                    num9 += num;
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["onames"] = "(누계)";
                    row["sale"] = this.com_clong(num3.ToString(), true);
                    row["right"] = this.com_clong(num7.ToString(), true);
                    row["buy"] = this.com_clong(num8.ToString(), true);
                    row["give"] = this.com_clong(num9.ToString(), true);
                    this.dt.Rows.Add(row);
                }
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
            return this.dt;
        }
    }
}
