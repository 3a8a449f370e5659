/*
 * Builds report tables from the program's OLE DB database: a product price list, a collection
 * ledger, a payment ledger and a per-office comparison of balances, plus two private helpers that
 * sum one office's amounts. Each public report calls xml_load, builds SQL text on the shared
 * command Oledbcomm, reads rows through the shared reader Oledbreader, and fills a DataTable held
 * in the shared field dt, which it then returns. Because the command, its parameter list and dt
 * are shared, each query replaces whatever the previous one left behind. Errors go to
 * exception(...) instead of propagating, so a caller can get back a partly filled or empty table.
 */
using System; 
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using ADOX;

namespace selvalin
{
    public partial class DBCONN2
    {

        /// <summary>
        /// Products 로 부터 가격표를 출력합니다.
        /// </summary>
        /// <param name="product1">시작의 품목명,단위,비고</param>
        /// <param name="product2">마지막의 품목명,단위,비고</param>
        /// <returns>가격표의 DataSet</returns>
        public DataTable Db_product_unit_price(String product1, String product2)
        {
            // Each of the four public reports starts by calling xml_load and then lets the UI pump
            // pending messages before any query runs.
            xml_load();
            Application.DoEvents();

            String str_select="";

            try
            {
                // The new table is stored in the shared field dt and returned from it, so a later
                // report call replaces the table that dt refers to. Columns added by name only
                // hold strings, so the prices below are kept as formatted text.
                dt = new DataTable("products");
                dt.Columns.Add("product_code");
                dt.Columns.Add("product_name");
                dt.Columns.Add("p_standard");
                dt.Columns.Add("pd_standard");
                dt.Columns.Add("pstock_price");
                dt.Columns.Add("psale_price");
                dt.Columns.Add("pretail_price");

                // An empty product1 turns the range filter off, and product2 is then ignored.
                if (product1 != "")
                {
                    // OleDb binds parameters by position, so @pro1 and @pro2 must be added in the
                    // order they appear in the SQL text.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@pro1", product1);
                    Oledbcomm.Parameters.Add("@pro2", product2);

                    // The range is tested on one text key made of code, name and the two standard
                    // columns joined by commas, and the test is text-wise. For example,
                    // "P02,Bolt,M6,Zinc" lies between "P01,..." and "P03,...", and "P10,..." sorts
                    // before "P2,...".
                    str_select = "select pcode,pname,pstandard,pdstandard,pstock_price,psale_price,pretail_price from Products where pcode+','+pname+','+pstandard+','+pdstandard between @pro1 and @pro2";

                }
                else
                {
                    str_select = "select pcode,pname,pstandard,pdstandard,pstock_price,psale_price,pretail_price from Products";

                }

                // The sort order follows the same column order as the range key, so rows come back
                // in the order that the range test uses.
                str_select += " ORDER BY pcode,pname,pstandard,pdstandard";

                Oledbcomm.CommandText = str_select;

                // The result reader goes into the shared Oledbreader field and is closed after the
                // loop.
                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    // A row that fails to convert is logged and skipped, and reading continues
                    // with the next row.
                    try
                    {
                        DataRow dr = dt.NewRow();
                        dr["product_code"] = Oledbreader["pcode"];
                        dr["product_name"] = Oledbreader["pname"];
                        dr["p_standard"] = Oledbreader["pstandard"];
                        dr["pd_standard"] = Oledbreader["pdstandard"];
                        // Each price is stored as whatever com returns for the raw text with the
                        // "price" option, not as a number.
                        dr["pstock_price"] = com(Oledbreader["pstock_price"].ToString(),true,"price");
                        dr["psale_price"] = com(Oledbreader["psale_price"].ToString(),true,"price");
                        dr["pretail_price"] = com(Oledbreader["pretail_price"].ToString(),true,"price");
                        
                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                // The reader must be closed before the shared command can run another reader on
                // the same connection.
                Oledbreader.Close();

            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Call,Office를 통해 수금대장를 출력합니다.
        /// </summary>
        /// <param name="date_start">시작날짜</param>
        /// <param name="date_end">마지막날짜</param>
        /// <param name="office1">시작의 거래처명,대표자명</param>
        /// <param name="office2">마지막의 거래처명,대표자명</param>
        /// <returns>수금대장의 DataSet</returns>
        public DataTable Db_collect_statement(String date_start, String date_end, String office1, String office2, String user1, String user2)
        {
            xml_load();
            Application.DoEvents();
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);

            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }

            String str_select="";
            String keyindex1 = "";
            String date_check1 = "";
            String date_check2 = "";
            String atype = "";
            String call_type = "";
            long call_price = 0;
            long sum_total = 0;
            long sum_total1 = 0;
            long sum_total2 = 0;
            long sum_total3 = 0;
            DataRow dr, dr1;

            // The column expressions are laid out beside start/end value pairs: date, office key
            // and user key. Diagram_where_pra turns them into the leading part of the WHERE
            // clause.
            string[] cond = {"cdate", "ocode+','+onames", "ucode+','+uname" };
            string[] p_cond = { date_start, date_end,office1,office2,user1,user2 };

            try
            {
                long sum = 0;
                sum_total3 = sum;
                sum_total2 = sum;
                sum_total1 = sum;
                sum_total = sum;

                // In Access SQL every extra join needs another layer of parentheses, which is why
                // the FROM clause opens seven of them. LEFT OUTER joins keep every Call row even
                // when a side table has no match, and the missing columns then read as nulls.
                str_select = "SELECT * FROM (((((((Call AS ca ";
                str_select += "LEFT OUTER JOIN Supply AS su ON ca.keyindex=su.keyindex) ";
                str_select += "LEFT OUTER JOIN BuySell AS bs ON ca.keyindex=bs.keyindex) ";
                str_select += "LEFT OUTER JOIN inout AS io ON ca.num=io.call_num) ";
                str_select += "LEFT OUTER JOIN Office AS os ON ca.o_num=os.num) ";
                str_select += "LEFT OUTER JOIN Users AS us ON ca.u_num=us.num) ";
                // cstr turns the bank number into text, so it can be compared with ca.in_num;
                // out_bk is matched the same way against ca.out_num.
                str_select += "LEFT OUTER JOIN Bank AS in_bk ON ca.in_num=cstr(in_bk.num)) ";
                str_select += "LEFT OUTER JOIN Bank AS out_bk ON ca.out_num=cstr(out_bk.num)) ";
                // The card table is joined on the same ca.out_num value as out_bk, so a row can
                // carry both bank and card columns.
                str_select += "LEFT OUTER JOIN Card AS cd ON ca.out_num=cstr(cd.num) ";
                // Only atype 2 and 3 rows are reported, and call types 11, 12 and 15 are filtered
                // out. Ordering by date and then keyindex keeps the rows of one keyindex next to
                // each other and each day together, which the grouping and subtotal logic below
                // depends on.
                str_select += "WHERE " + Diagram_where_pra(cond, p_cond, true) + " AND ca.atype in (2,3) AND not ca.call_type in (11,12,15) ";
                str_select += "order by ca.cdate,ca.keyindex";

                Oledbcomm.CommandText = str_select;

                // The table name is "collect", and every column is text, including price.
                dt = new DataTable("collect");
                dt.Columns.Add("cdate");
                dt.Columns.Add("oname");
                dt.Columns.Add("uname");
                dt.Columns.Add("price");
                dt.Columns.Add("call_type");
                dt.Columns.Add("note");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");

                // If the query cannot run, the empty table with its columns is returned at once,
                // without calling exception.
                try
                {
                    Oledbreader = Oledbcomm.ExecuteReader();
                }
                catch
                {
                    return dt;
                }
                while (Oledbreader.Read())
                {
                    try
                    {
                        atype = Oledbreader["ca.atype"].ToString();
                        call_type = Oledbreader["call_type"].ToString();
                        // The amount is converted to a long for the running totals, while the
                        // displayed price is formatted again from this number.
                        call_price = ConvertInt64(Oledbreader["call_price"].ToString());

                        dr = dt.NewRow();
                        // Column ordinal 13 of the SELECT * result is read as a date, so the
                        // column order of the joined tables matters. Format "u" starts with
                        // yyyy-MM-dd, and the first 10 characters keep only that date.
                        dr["cdate"] = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);//날짜

                        // Only the first row of each keyindex shows the office, the user and the
                        // key. Later rows with the same keyindex get a blank date and blank names.
                        if (keyindex1 != Oledbreader["ca.keyindex"].ToString())
                        {
                            dr["oname"] = Oledbreader["onames"];//거래처
                            dr["uname"] = Oledbreader["uname"]; //담당자
                            dr["keyindex"] = Oledbreader["ca.keyindex"];//매입.매출고유키
                            keyindex1 = dr["keyindex"].ToString();

                            // When a new keyindex starts on a different day, a daily subtotal row
                            // for the previous day is inserted before the current row. Its amount
                            // is added to the month total, and the day total is reset.
                            if (date_check2 != "" && date_check2 != dr["cdate"].ToString())
                            {
                                sum_total2 += sum_total3;
                                dr1 = dt.NewRow();
                                dr1["oname"] = "(일계:" + date_check2 + ")";
                                dr1["price"] = com_clong(sum_total3.ToString(), true);
                                // RowError is used as a level tag, not as an error: "1" marks a
                                // day row, "11" a month row and "111" the grand total.
                                dr1.RowError = "1";
                                dt.Rows.Add(dr1);
                                sum_total3 = 0;
                            }

                            // This check runs after the daily one, so sum_total2 already holds the
                            // day just closed. The label takes its month from date_check2, the
                            // previous row's date, which names the month being closed. Example:
                            // days totalling 130 and 70 in one month, then a row in the next
                            // month, give a day row of 70 and then a month row of 200.
                            if (date_check1 != "" && date_check1 != dr["cdate"].ToString().Substring(0, 7))
                            {
                                sum_total1 += sum_total2;
                                dr1 = dt.NewRow();
                                dr1["oname"] = "(월계:" + date_check2.Substring(0, 7) + ")";
                                dr1["price"] = com_clong(sum_total2.ToString(), true);
                                dr1.RowError = "11";
                                dt.Rows.Add(dr1);
                                sum_total2 = 0;
                            }
                        }
                        else
                        {
                            // A continuation row keeps its amount, but its date is blanked so the
                            // group shows its date only once.
                            dr["cdate"] = "";//날짜
                        }

                        // The price is shown on every row, including continuation rows.
                        dr["price"] = com_clong(call_price.ToString(), true);
                        dr["call_type"] = Convert_call_type(Oledbreader["call_type"].ToString());

                        // The note text depends on call_type. Types 11–15 show a bank name and a
                        // number from the bank side chosen by the type.
                        if (call_type == "11")
                        {
                            dr["note"] = Oledbreader["in_bk.baname"]+","+ Oledbreader["in_number"];//계좌정보(등록번호) 
                        }
                        else if (call_type == "12")
                        {
                            dr["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];//계좌정보(등록번호) 
                        }
                        else if (call_type == "13")
                        {
                            dr["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];//계좌정보(발행일) 
                        }
                        else if (call_type == "14")
                        {
                            dr["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];//계좌정보(발행일) 
                        }
                        else if (call_type == "15")
                        {
                            dr["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];//계좌정보(발행일) 
                        }
                        else if (call_type == "21")
                        {
                            // Types 21–23 show a label with out_num and another with call_option.
                            dr["note"] = "어음번호:"+Oledbreader["out_num"]+", 만기일:"+Oledbreader["call_option"];
                            
                        }
                        else if (call_type == "22")
                        {
                            dr["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "23")
                        {
                            dr["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "31" || call_type =="32")
                        {
                            // Types 31 and 32 show the card's baname.
                            dr["note"] = Oledbreader["cd.baname"];
                        }

                        // For atype 2 the memo comes from the BuySell match and otherwise from the
                        // Supply match. Line breaks become spaces so the memo stays on one line.
                        if (atype == "2")
                        {
                            dr["memo"] = Oledbreader["bs.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else
                        {
                            dr["memo"] = Oledbreader["su.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        
                        dt.Rows.Add(dr);

                        // The date trackers are set from the reader, not from dr, because dr's
                        // date may have been blanked for a continuation row.
                        date_check2 = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);
                        date_check1 = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 7);

                        // Types 11, 12 and 15 never add to the totals. The amount is added after
                        // the subtotal checks, so the current row counts toward its own day.
                        if (call_type != "11" && call_type != "12" &&call_type!="15")
                        {
                            sum_total3 += call_price;
                        }
                    }
                    catch(Exception ex)
                    {
                        // A failing row is logged and skipped. Trackers or totals that were
                        // already updated for it stay changed.
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();
                Application.DoEvents();
               
                // The last day and month are never closed inside the loop, so they are flushed
                // here, followed by the grand total. Example: day rows of 130 and 70 in one month
                // end with day 70, month 200 and total 200.
                if (dt.Rows.Count != 0)
                {
                    sum_total2 += sum_total3;

                    dr1 = dt.NewRow();
                    dr1["oname"] = "(일계:" + date_check2 + ")";
                    dr1["price"] = com_clong(sum_total3.ToString(), true);
                    dr1.RowError = "1";
                    dt.Rows.Add(dr1);

                    sum_total1 += sum_total2;
                    dr1 = dt.NewRow();
                    dr1["oname"] = "(월계:" + date_check2.Substring(0, 7) + ")";
                    dr1["price"] = com_clong(sum_total2.ToString(), true);
                    dr1.RowError = "11";
                    dt.Rows.Add(dr1);

                    // The grand total row is tagged "111" and has no date.
                    dr1 = dt.NewRow();
                    dr1["oname"] = "(누계)";
                    dr1["price"] = com_clong(sum_total1.ToString(), true);
                    dr1.RowError = "111";

                    dt.Rows.Add(dr1);
                }

            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Call,Office를 통해 지급대장를 출력합니다.
        /// </summary>
        /// <param name="date_start">시작날짜</param>
        /// <param name="date_end">마지막날짜</param>
        /// <param name="office1">시작의 거래처명,대표자명</param>
        /// <param name="office2">마지막의 거래처명,대표자명</param>
        /// <returns>지급대장의 DataSet</returns>
        public DataTable Db_payment_statement(String date_start, String date_end, String office1, String office2)
        {
            xml_load();
            Application.DoEvents();
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);

            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }

            String str_select = "";
            String keyindex1 = "";
            String date_check1 = "";
            String date_check2 = "";
            String atype = "";
            String call_type = "";
            long call_price = 0;
            long sum_total = 0;
            long sum_total1 = 0;
            long sum_total2 = 0;
            long sum_total3 = 0;
            DataRow dr, dr1;

            // The filter uses only the date and office ranges, so there is no user pair and no
            // Users join, and the table has no uname column.
            string[] cond = { "cdate", "ocode+','+onames" };
            string[] p_cond = { date_start, date_end, office1, office2 };

            try
            {
                long sum = 0;
                sum_total3 = sum;
                sum_total2 = sum;
                sum_total1 = sum;
                sum_total = sum;

                // This uses the same join layout as the collection ledger with one join fewer, so
                // six parentheses open the FROM clause.
                str_select = "SELECT * FROM ((((((Call AS ca ";
                str_select += "LEFT OUTER JOIN Supply AS su ON ca.keyindex=su.keyindex) ";
                str_select += "LEFT OUTER JOIN BuySell AS bs ON ca.keyindex=bs.keyindex) ";
                str_select += "LEFT OUTER JOIN inout AS io ON ca.num=io.call_num) ";
                str_select += "LEFT OUTER JOIN Office AS os ON ca.o_num=os.num) ";
                str_select += "LEFT OUTER JOIN Bank AS in_bk ON ca.in_num=cstr(in_bk.num)) ";
                str_select += "LEFT OUTER JOIN Bank AS out_bk ON ca.out_num=cstr(out_bk.num)) ";
                // Here the card table is matched on ca.in_num, not on out_num.
                str_select += "LEFT OUTER JOIN Card AS cd ON ca.in_num=cstr(cd.num) ";
                // Only atype 1 and 4 rows are reported, with the same call types left out and the
                // same date/keyindex order that the grouping relies on.
                str_select += "WHERE " + Diagram_where_pra(cond, p_cond, true) + " AND  ca.atype in (1,4) AND not ca.call_type in (11,12,15)";
                str_select += "order by ca.cdate,ca.keyindex";

                Oledbcomm.CommandText = str_select;

                dt = new DataTable("collect");
                dt.Columns.Add("cdate");
                dt.Columns.Add("oname");
                dt.Columns.Add("price");
                dt.Columns.Add("call_type");
                dt.Columns.Add("note");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");


                try
                {
                    Oledbreader = Oledbcomm.ExecuteReader();
                }
                catch
                {
                    return dt;
                }

                while (Oledbreader.Read())
                {
                    try
                    {
                        atype = Oledbreader["ca.atype"].ToString();
                        call_type = Oledbreader["call_type"].ToString();
                        call_price = ConvertInt64(Oledbreader["call_price"].ToString());

                        dr = dt.NewRow();
                        // Column ordinal 13 is read as the row date here as well, so this query
                        // must keep that column at the same position.
                        dr["cdate"] = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);//날짜

                        // Grouping by keyindex and the day and month subtotal rows work as in
                        // Db_collect_statement, with the same RowError tags.
                        if (keyindex1 != Oledbreader["ca.keyindex"].ToString())
                        {
                            dr["oname"] = Oledbreader["onames"];//거래처
                            dr["keyindex"] = Oledbreader["ca.keyindex"];//매입.매출고유키
                            keyindex1 = dr["keyindex"].ToString();

                            if (date_check2 != "" && date_check2 != dr["cdate"].ToString())
                            {
                                sum_total2 += sum_total3;
                                dr1 = dt.NewRow();
                                dr1["oname"] = "(일계:" + date_check2 + ")";
                                dr1["price"] = com_clong(sum_total3.ToString(), true);
                                dr1.RowError = "1";
                                dt.Rows.Add(dr1);
                                sum_total3 = 0;
                            }

                            if (date_check1 != "" && date_check1 != dr["cdate"].ToString().Substring(0, 7))
                            {
                                sum_total1 += sum_total2;
                                dr1 = dt.NewRow();
                                dr1["oname"] = "(월계:" + date_check2.Substring(0, 7) + ")";
                                dr1["price"] = com_clong(sum_total2.ToString(), true);
                                dr1.RowError = "11";
                                dt.Rows.Add(dr1);
                                sum_total2 = 0;
                            }
                        }
                        else
                        {
                            dr["cdate"] = "";//날짜
                        }

                        dr["price"] = com_clong(call_price.ToString(), true);
                        dr["call_type"] = Convert_call_type(Oledbreader["call_type"].ToString());

                        if (call_type == "11")
                        {
                            dr["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];//계좌정보(등록번호) 
                        }
                        else if (call_type == "12")
                        {
                            dr["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];//계좌정보(등록번호) 
                        }
                        else if (call_type == "13")
                        {
                            dr["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];//계좌정보(발행일) 
                        }
                        else if (call_type == "14")
                        {
                            dr["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];//계좌정보(발행일) 
                        }
                        else if (call_type == "15")
                        {
                            dr["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];//계좌정보(발행일) 
                        }
                        else if (call_type == "21")
                        {
                            dr["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];

                        }
                        else if (call_type == "22")
                        {
                            dr["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "23")
                        {
                            dr["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "31")
                        {
                            dr["note"] = Oledbreader["cd.baname"];
                        }
                        else if (call_type == "32")
                        {
                            dr["note"] = Oledbreader["cd.baname"];
                        }

                        // For atype 1 the memo comes from BuySell and otherwise from Supply, with
                        // line breaks flattened to spaces.
                        if (atype == "1")
                        {
                            dr["memo"] = Oledbreader["bs.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else
                        {
                            dr["memo"] = Oledbreader["su.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }

                        // Pending UI messages are pumped once per row so the window stays
                        // responsive during long reads.
                        Application.DoEvents();
                        dt.Rows.Add(dr);
                        
                        date_check2 = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);
                        date_check1 = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 7);

                        // Only rows outside types 11, 12 and 15 add to the day total, and only
                        // after this row's subtotal checks have run.
                        if (call_type != "11" && call_type != "12" && call_type != "15")
                        {
                            sum_total3 += call_price;
                        }
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();

                // This closing sequence flushes the last day, the last month and the grand total
                // only when at least one row was added.
                if (dt.Rows.Count != 0)
                {
                    sum_total2 += sum_total3;

                    dr1 = dt.NewRow();
                    dr1["oname"] = "(일계:" + date_check2 + ")";
                    dr1["price"] = com_clong(sum_total3.ToString(), true);
                    dr1.RowError = "1";
                    dt.Rows.Add(dr1);

                    sum_total1 += sum_total2;
                    dr1 = dt.NewRow();
                    dr1["oname"] = "(월계:" + date_check2.Substring(0, 7) + ")";
                    dr1["price"] = com_clong(sum_total2.ToString(), true);
                    dr1.RowError = "11";
                    dt.Rows.Add(dr1);

                    dr1 = dt.NewRow();
                    dr1["oname"] = "(누계)";
                    dr1["price"] = com_clong(sum_total1.ToString(), true);
                    dr1.RowError = "111";

                    dt.Rows.Add(dr1);
                }

            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;

        }

        /// <summary>
        /// 수금/지급 비교 대장을 출력합니다.
        /// </summary>
        /// <param name="date_start">시작날짜</param>
        /// <param name="date_end">마지막날짜</param>
        /// <param name="office1">시작의 거래처명,대표자명</param>
        /// <param name="office2">마지막의 거래처명,대표자명</param>
        /// <returns>수금/지급 비교 대장의 DataSet</returns>
        public DataTable Db_collect_payment_present(String date_start, String date_end, String office1, String office2, int s_num)
        {
            xml_load();
            Application.DoEvents();
            String str_select = "";

            // date[0] selects records dated before the period start, which gives the opening
            // balance. date[1] selects records inside the period.
            string[] date = {"",""};
            DateTime start = Convert.ToDateTime(date_start);
            DateTime end = Convert.ToDateTime(date_end);

            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                start = Convert.ToDateTime(date_end);
                end = Convert.ToDateTime(date_start);
            }

            // The opening cutoff is written as yyyy-MM-dd text taken from format "u" of
            // make_start's result.
            date[0] = "and (adate<cdate('" + make_start(start, "day").ToString("u").Substring(0, 10) + "'))";
            // The period bounds are inserted using DateTime's default text form of make_start and
            // make_end.
            date[1] = "and (adate between cdate('" + make_start(start, "day") + "') and cdate('" + make_end(end, "day") + "'))";

            str_select = "SELECT os.num,os.ocode,onames,ophone, ";

            // Each balance expression is (b_total − s_sale) − (s_total + rights) + b_pass, with
            // IIf(IsNull(...)) turning a missing aggregate into 0. Example: 1000 − 50 − (300 +
            // 100) + 20 = 570.
            str_select += "((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS b_nright1, ";
            str_select += "((IIf(IsNull(B2.b_total),0,B2.b_total) - IIf(IsNull(S2.s_sale),0,S2.s_sale)) - (IIf(IsNull(S2.s_total),0,S2.s_total)  + IIf(IsNull(B2.rights),0,B2.rights)) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS s_nright1, ";
            str_select += "((IIf(IsNull(B3.b_total),0,B3.b_total) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) - (IIf(IsNull(S3.s_total),0,S3.s_total)  + IIf(IsNull(B3.rights),0,B3.rights)) + IIf(IsNull(B3.b_pass),0,B3.b_pass)) AS b_nright2, ";
            str_select += "((IIf(IsNull(B4.b_total),0,B4.b_total) - IIf(IsNull(S4.s_sale),0,S4.s_sale)) - (IIf(IsNull(S4.s_total),0,S4.s_total)  + IIf(IsNull(B4.rights),0,B4.rights)) + IIf(IsNull(B4.b_pass),0,B4.b_pass)) AS s_nright2  ";

            // B1 and S1 use the atype 1/91 and Supply atype 4 side before the start date, and give
            // b_nright1. B2 and S2 use the atype 2/92 and Supply atype 3 side and give s_nright1.
            str_select += "FROM (((((((Office AS os LEFT JOIN (SELECT B1.o_num, SUM(IIF((atype=1),B1.total_price,0)) AS b_total, SUM(IIF((atype=91),B1.total_price,0)) AS b_pass,  SUM(B1.right_price) AS rights FROM BuySell AS B1 ";
            str_select += "WHERE atype in (1,91) " + date[0] + " GROUP BY o_num) AS B1 ON os.num = B1.o_num)  ";
            str_select += "LEFT JOIN (SELECT S1.o_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale FROM  Supply AS S1 ";
            str_select += "WHERE atype=4 " + date[0] + " GROUP BY o_num) AS S1 ON os.num = S1.o_num) ";
            str_select += "LEFT JOIN (SELECT B2.o_num, SUM(IIF((atype=2),B2.total_price,0)) AS b_total, SUM(IIF((atype=92),B2.total_price,0)) AS b_pass,  SUM(B2.right_price) AS rights FROM BuySell AS B2 ";
            str_select += "WHERE  atype in (2,92) " + date[0] + " GROUP BY o_num) AS B2 ON os.num = B2.o_num) ";
            str_select += "LEFT JOIN (SELECT S2.o_num, SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale FROM  Supply AS S2 ";
            str_select += "WHERE atype=3 " + date[0] + " GROUP BY o_num) AS S2 ON os.num = S2.o_num) ";

            // B3 through S4 repeat the same four aggregates over the period itself, giving
            // b_nright2 and s_nright2.
            str_select += "LEFT JOIN (SELECT B3.o_num, SUM(IIF((atype=1),B3.total_price,0)) AS b_total, SUM(IIF((atype=91),B3.total_price,0)) AS b_pass,  SUM(B3.right_price) AS rights FROM BuySell AS B3 ";
            str_select += "WHERE atype in (1,91) " + date[1] + " GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
            str_select += "LEFT JOIN (SELECT S3.o_num, SUM(S3.total_price) AS s_total, SUM(S3.sale_price) AS s_sale FROM  Supply AS S3 ";
            str_select += "WHERE atype=4 " + date[1] + " GROUP BY o_num) AS S3 ON os.num = S3.o_num) ";
            str_select += "LEFT JOIN (SELECT B4.o_num, SUM(IIF((atype=2),B4.total_price,0)) AS b_total, SUM(IIF((atype=92),B4.total_price,0)) AS b_pass, SUM(B4.right_price) AS rights FROM BuySell AS B4 ";
            str_select += "WHERE  atype in (2,92) " + date[1] + " GROUP BY o_num) AS B4 ON os.num = B4.o_num) ";
            str_select += "LEFT JOIN (SELECT S4.o_num, SUM(S4.total_price) AS s_total, SUM(S4.sale_price) AS s_sale FROM  Supply AS S4 ";
            str_select += "WHERE atype=3 " + date[1] + " GROUP BY o_num) AS S4 ON os.num = S4.o_num ";

            // An empty office1 lists every office. Otherwise offices are limited by the text range
            // on "code,name", bound by position.
            if (office1 != "")
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p1", office1);
                Oledbcomm.Parameters.Add("@p2", office2);

                str_select += "where ocode+','+onames between @p1 AND @p2 ";
            }

            // The leading space keeps ORDER BY apart from the last joined alias when no WHERE
            // clause was added.
            str_select += " ORDER BY ocode,onames";

            try
            {

                // A failure here is logged and processing carries on into the read loop below.
                Oledbcomm.CommandText = str_select;

                Oledbreader = Oledbcomm.ExecuteReader();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            Application.DoEvents();
            // The table name is "collector", and all of its columns are text.
            dt = new DataTable("collector");
            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");
            dt.Columns.Add("ophone");
            dt.Columns.Add("pre");
            dt.Columns.Add("nsale");
            dt.Columns.Add("nbuy");
            dt.Columns.Add("price");
            dt.Columns.Add("type");

            long sum1 = 0;
            long sum2 = 0;
            long sum3 = 0;
            long sum4 = 0;
            DataRow dr;

            try
            {
                while (Oledbreader.Read())
                {
                    long pre = 0;
                    long nbuy = 0;
                    long nsale = 0;
                    long price = 0;
                    
                    dr = dt.NewRow();

                    try
                    {
                        dr["ocode"] = Oledbreader["ocode"];
                        dr["onames"] = Oledbreader["onames"];
                        dr["ophone"] = Oledbreader["ophone"];

                        // The opening balance is the 2/92/3 side minus the 1/91/4 side before the
                        // start date.
                        pre = ConvertInt64(Oledbreader["s_nright1"].ToString()) - ConvertInt64(Oledbreader["b_nright1"].ToString());
                        nsale = ConvertInt64(Oledbreader["s_nright2"].ToString());
                        nbuy = ConvertInt64(Oledbreader["b_nright2"].ToString());
                        // Example: s_nright1 500 and b_nright1 200 give pre 300. With nsale 100
                        // and nbuy 50, price is 350, which is positive and so gets the first type
                        // label.
                        price = pre + nsale - nbuy;
                        // s_num filters offices. 1 drops a zero balance, 2 keeps only a zero
                        // balance, 3 drops an office with period sales, and 4 drops one with
                        // period purchases. 0, or any other value, keeps every office.
                        switch (s_num)
                        {
                            case 0:
                                break;
                            case 1:
                                if (price == 0)
                                {
                                    // continue moves on to the next reader row. The new row is
                                    // dropped before it is added, and the skipped office is left
                                    // out of the totals.
                                    continue;
                                }
                                break;
                            case 2:
                                if (price != 0)
                                {
                                    continue;
                                }
                                break;
                            case 3:
                                if (nsale != 0)
                                {
                                    continue;
                                }
                                break;
                            case 4:
                                if (nbuy != 0)
                                {
                                    continue;
                                }
                                break;
                        }
                        dr["pre"] = com_clong(pre.ToString(), true);
                        dr["nsale"] = com_clong(nsale.ToString(), true);
                        dr["nbuy"] = com_clong(nbuy.ToString(), true);
                        dr["price"] = com_clong(price.ToString(), true);

                        // A positive balance gets one label and a negative one gets the other. A
                        // zero balance leaves type empty.
                        if (price > 0)
                        {
                            dr["type"] = "(미수)";
                        }
                        else if (price < 0)
                        {
                            dr["type"] = "(미지급)";
                        }

                        // Only offices that pass the filter add to the totals that make up the
                        // final row.
                        sum1 += pre;
                        sum2 += nsale;
                        sum3 += nbuy;
                        sum4 += price;

                        dt.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();

                // The total row is tagged with RowError "1" and is added only when at least one
                // office was listed.
                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();

                    dr.RowError = "1";
                    dr["onames"] = "(누계)";
                    dr["pre"] = com_clong(sum1.ToString(), true);
                    dr["nsale"] = com_clong(sum2.ToString(), true);
                    dr["nbuy"] = com_clong(sum3.ToString(), true);
                    dr["price"] = com_clong(sum4.ToString(), true);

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
        /// 매출 금액을 가져옵니다.
        /// </summary>
        private long sale_price(String o_num, DateTime date1, DateTime date2, String type)
        {
            // Only the yyyy-MM-dd part of each date is put into the SQL.
            String str_date1 = date1.ToString("u").Substring(0, 10);
            String str_date2 = date2.ToString("u").Substring(0, 10);
            String str_select = "";
            long sum = 0;

            try
            {
                // "sale" sums Supply atype 3 and "buy" sums atype 4. Any other type leaves the
                // query text empty, so the call fails inside the try, the error is logged and 0 is
                // returned.
                if (type == "sale")
                {
                    // The DateTime values are compared including their time. Unequal values select
                    // the range between the two dates.
                    if (date1 != date2)//start와 end의 날짜가 같지 않을경우
                    {
                        str_select = "select sum(sale_price) from Supply where atype=3 and adate between cdate('" + str_date1 + "') and cdate('" + str_date2 + "') and o_num=@o_num";
                    }
                    else//start와 end의 날짜가 같을경우
                    {
                        // Equal values mean "before this date", which gives an amount carried in
                        // from before date1.
                        str_select = "select sum(sale_price) from Supply where atype=3 and adate < cdate('" + str_date1 + "') and o_num=@o_num";
                    }
                }
                else if (type == "buy")
                {
                    if (date1 != date2)//start와 end의 날짜가 같지 않을경우
                    {
                        str_select = "select sum(sale_price) from Supply where atype=4 and adate between cdate('" + str_date1 + "') and cdate('" + str_date2 + "') and o_num=@o_num";
                    }
                    else//start와 end의 날짜가 같을경우
                    {
                        str_select = "select sum(sale_price) from Supply where atype=4 and adate < cdate('" + str_date1 + "') and o_num=@o_num";
                    }
                }

                // o_num is converted to a number before binding, and it is bound after the date
                // text, which is inserted directly into the SQL.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", ConvertInt64(o_num));
                Oledbcomm.CommandText = str_select;

                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        // SUM over no matching rows returns null, which reads as empty text, so
                        // sum stays 0.
                        if (Oledbreader[0].ToString() != "")
                        {
                            sum = ConvertInt64(Oledbreader[0].ToString());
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

            return sum;
        }

        /// <summary>
        /// 매매 금액을 가져옵니다.
        /// </summary>
        private long carry_price(String o_num, DateTime date1, DateTime date2, String type)
        {
            String str_date1 = date1.ToString("u").Substring(0, 10);
            String str_date2 = date2.ToString("u").Substring(0, 10);
            long sum = 0;
            String str_select = "";
            try
            {
                // This helper works like sale_price but sums BuySell total_price: atype 92 for
                // "sale" and 91 for "buy". Equal dates again select everything before date1.
                if (type == "sale")
                {
                    if (date1 != date2)//start와 end의 날짜가 같지 않을경우
                    {

                        str_select = "select sum(total_price) as price from BuySell where atype=92 and adate between cdate('" + str_date1 + "') and cdate('" + str_date2 + "') and o_num=@o_num";
                    }
                    else//start와 end의 날짜가 같을경우
                    {
                        str_select = "select sum(total_price) as price from BuySell where atype=92 and adate < cdate('" + str_date1 + "') and o_num=@o_num";
                    }
                }
                else if (type == "buy")
                {
                    if (date1 != date2)//start와 end의 날짜가 같지 않을경우
                    {
                        str_select = "select sum(total_price) as price from BuySell where atype=91 and adate between cdate('" + str_date1 + "') and cdate('" + str_date2 + "') and o_num=@o_num";
                    }
                    else//start와 end의 날짜가 같을경우
                    {
                        str_select = "select sum(total_price) as price from BuySell where atype=91 and adate < cdate('" + str_date1 + "') and o_num=@o_num";
                    }
                }
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", ConvertInt64(o_num));
                Oledbcomm.CommandText = str_select;

                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The aggregate is read by its alias price, and an empty (null) sum leaves
                        // the result at 0.
                        if (Oledbreader["price"].ToString() != "")
                        {
                            sum = ConvertInt64(Oledbreader["price"].ToString());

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
            // The method returns 0 when nothing matched, when the type was not recognized, or when
            // the query failed.
            return sum;
        }

    }

}
