/*
 * Builds three partner reports as DataTables of display strings from an OLE DB database. The first
 * is a balance summary up to one date. The other two are ledgers over a date range that read the
 * BuySell, Supply and Call tables with opposite atype sets and opposite payment signs. Each report
 * first calls xml_load, which rereads probe.xml and binds a fresh command to the connection given
 * to the constructor. It then splices date literals into an Access-style SQL string, passes the
 * optional office range as parameters, and reads one row per Office record. Per-partner figures
 * are formatted through com_clong, and a final "(누계)" total row is appended. The fields dt,
 * Oledbcomm and Oledbreader are shared: every report call overwrites them, and errors go to
 * exception() instead of being thrown.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Xml;
using System.Management;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
namespace selvalin
{
    public partial class DBCONN5
    {
        #region 선언

        /// <summary>
        /// Supplied by the caller and never opened or closed here, so it must already be open when
        /// a report runs, because ExecuteReader needs an open connection.
        /// </summary>
        OleDbConnection Oledbconn;
        OleDbCommand Oledbcomm;
        OleDbDataAdapter Oledbadapter;
        OleDbDataReader Oledbreader;
        /// <summary>
        /// Each report replaces this table and returns it, so the returned object stays referenced
        /// here until the next report call.
        /// </summary>
        DataTable dt;

        /// <summary>
        /// Settings read from probe.xml; if the file lacks an element, or the element is empty,
        /// these defaults (0 and true) remain.
        /// </summary>
        int u_num=0;
        int u_pro = 0;
        int p_num = 0;
        int p_pro = 0;
        bool tax_add = true;

        #endregion

        public DBCONN5(OleDbConnection conn)
        {
            Oledbconn = conn;
            // Loads the settings and creates the first command, so Oledbcomm is never null after
            // construction.
            xml_load();
        }

        /// <summary>
        /// Reloads the settings file and replaces the command and adapter, so each report starts
        /// with an empty parameter list. Any failure, including a missing file, is passed to
        /// exception(); the settings keep their earlier values, and the command and adapter are
        /// still replaced.
        /// </summary>
        public void xml_load()
        {

            try
            {
                XmlTextReader rd = new XmlTextReader(System.Windows.Forms.Application.StartupPath.ToString() + "\\\\probe.xml");
                // Walks every node of the file; element names are compared exactly, so a
                // differently cased tag is ignored.
                while (rd.Read())
                {
                    if (rd.Name == "dot_unit")
                    {
                        // Moves from the element start to its child text node, whose Value holds
                        // the setting; an element with no text yields an empty Value and is
                        // skipped by the check below.
                        rd.Read();
                        if (rd.Value.ToString().Trim() != "")
                        {
                            // A non-numeric value throws FormatException, which ends the whole
                            // read; settings parsed before it keep their new values and later ones
                            // keep their old ones.
                            u_num = Convert.ToInt32(rd.Value.ToString());
                        }
                    }
                    else if (rd.Name == "dot_price")
                    {
                        rd.Read();
                        if (rd.Value.ToString().Trim() != "")
                        {
                            p_num = Convert.ToInt32(rd.Value.ToString());
                        }
                    }
                    else if (rd.Name == "dot_process_unit")
                    {
                        rd.Read();
                        if (rd.Value.ToString().Trim() != "")
                        {
                            u_pro = Convert.ToInt32(rd.Value.ToString());
                        }
                    }
                    else if (rd.Name == "dot_process_price")
                    {
                        rd.Read();
                        if (rd.Value.ToString().Trim() != "")
                        {
                            p_pro = Convert.ToInt32(rd.Value.ToString());
                        }
                    }
                    else if (rd.Name == "tax_add")
                    {
                        rd.Read();
                        if (rd.Value.Trim() != "")
                        {
                            // Convert.ToBoolean accepts "True" or "False" in any case; any other
                            // text throws and stops the read the same way as a bad number.
                            tax_add = System.Convert.ToBoolean(rd.Value);
                        }
                    }
                }
                rd.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            finally
            {
                // Runs after success or failure, so every report gets a command with no leftover
                // CommandText or parameters, tied to the same connection.
                Oledbcomm = new OleDbCommand();
                Oledbadapter = new OleDbDataAdapter();
                Oledbcomm.Connection = Oledbconn;
            }
        }

        #region 사업자별 미수금잔액현황(금액.가격.수량)

        /// <summary>
        /// 사업자별 미수금잔액현황(금액.가격.수량)
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="office1"></param>
        /// <param name="office2"></param>
        /// <param name="s_num">1:잔액0,2:잔액있음,3:미수있음,4:미지급있음</param>
        /// <method name="All_Nright">사업자별 미수금잔액현황(금액.가격.수량)</method>
        /// <returns></returns>
        public DataTable Db_nright_ngive_sum(string date1, string office1, string office2, int s_num)//사업자별 미수금잔액현황(금액.가격.수량)
        {
            // Reloading first also clears parameters left by an earlier report, so a call with an
            // empty office1 adds no range filter.
            xml_load();
            // The columns have no type, so they hold strings; nright1, ngive1 and final1 are
            // working columns that are removed before the table is returned.
            dt = new DataTable("final");
            dt.Columns.Add("o_code");
            dt.Columns.Add("o_name");
            dt.Columns.Add("o_phone");
            dt.Columns.Add("nright");
            dt.Columns.Add("ngive");
            dt.Columns.Add("final");
            dt.Columns.Add("type");
            dt.Columns.Add("hidden");
            dt.Columns.Add("nright1");
            dt.Columns.Add("ngive1");
            dt.Columns.Add("final1");

            string select = "";
            // A date1 that does not parse throws here, outside the try, so the exception reaches
            // the caller instead of exception().
            DateTime date =Convert.ToDateTime(date1);
            DataRow dr;

            double sum_1 = 0;
            double sum_2 = 0;
            double sum_3 = 0;
                                
            try
            {
            // ngive = BuySell nright_price for atype 1 and 91, minus Supply total_price+sale_price
            // for atype 4. nright = BuySell nright_price for atype 2 and 92, minus Supply totals
            // for atype 3. For example, nrightb 800 and rights 300 give nright 500.
            select = "SELECT os.num,os.ocode,onames,ophone,";
            select += "(IIf(IsNull(ngiveb),0,ngiveb) - IIf(IsNull(gives),0,gives)) AS ngive, ";
            select += "(IIf(IsNull(nrightb),0,nrightb) - IIf(IsNull(rights),0,rights)) AS nright  ";
            select += "FROM (((Office AS os ";
            // IIf(IsNull(sum())) turns a partner with no matching rows inside the group into 0, and
            // IIf(IsNull()) above does the same for a partner the LEFT JOIN finds no group for.
            select += "LEFT JOIN (SELECT B3.o_num, IIf(IsNull(sum(nright_price)),0,sum(nright_price)) AS ngiveb FROM BuySell AS B3 ";
            // Format "u" begins with yyyy-MM-dd HH:mm:ss, and Substring(0, 19) keeps that part. With
            // adate<=, records up to the end of that date are included.
            select += "WHERE atype in (1,91) and (adate<=cdate('" + make_end(date, "day").ToString("u").Substring(0, 19) + "')) GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
            // Each subquery is grouped by o_num and LEFT JOINed to Office, so every partner
            // appears once even with no transactions, and all four sums use the same cutoff date.
            select += "LEFT JOIN (SELECT S3.o_num, IIf(IsNull(sum(total_price+sale_price)),0,sum(total_price+sale_price)) AS gives FROM  Supply AS S3 ";
            select += "WHERE atype=4 and (adate<=cdate('" + make_end(date, "day").ToString("u").Substring(0, 19) + "')) GROUP BY o_num) AS S3 ON os.num = S3.o_num) ";
            select += "LEFT JOIN (SELECT B4.o_num, IIf(IsNull(sum(nright_price)),0,sum(nright_price)) AS nrightb FROM BuySell AS B4 ";
            select += "WHERE  atype in (2,92) and (adate<=cdate('" + make_end(date, "day").ToString("u").Substring(0, 19) + "')) GROUP BY o_num) AS B4 ON os.num = B4.o_num) ";
            select += "LEFT JOIN (SELECT S4.o_num, IIf(IsNull(sum(total_price+sale_price)),0,sum(total_price+sale_price)) AS rights FROM  Supply AS S4 ";
            select += "WHERE atype=3 and (adate<=cdate('" + make_end(date, "day").ToString("u").Substring(0, 19) + "')) GROUP BY o_num) AS S4 ON os.num = S4.o_num ";


            // The filter compares the text "ocode,onames" as a string with an inclusive range. For
            // example, with office1 "100" and office2 "200", a partner coded "1500" also falls
            // inside, because "1500,…" sorts between them.
            if (office1 != "")
            {
                Oledbcomm.Parameters.Clear();
                // OleDb binds these by the order they are added, not by name, so office1 must be
                // added before office2 to match the two markers in the WHERE text.
                Oledbcomm.Parameters.Add("@office1", office1);
                Oledbcomm.Parameters.Add("@office2", office2);
                select += "where ocode+','+onames between @offce1 and @office2";
            }
            select += " ORDER BY ocode,onames";
            Oledbcomm.CommandText = select;
            Oledbreader = Oledbcomm.ExecuteReader();


            // A failure on one row is swallowed by the inner catch and that partner is skipped,
            // while the remaining rows still load.
            while (Oledbreader.Read())
            {
                try
                {
                    dr = dt.NewRow();
                    dr["o_code"] = Oledbreader["ocode"];
                    dr["o_name"] = Oledbreader["onames"];
                    dr["o_phone"] = Oledbreader["ophone"];
                    // The partner's number: the row opens the partner's 거래처원장 (DIAGRAM's linker 5).
                    dr["hidden"] = Oledbreader["num"];
                    dr["nright1"] = ConvertInt64(Oledbreader["nright"].ToString());
                    dr["ngive1"] = ConvertInt64(Oledbreader["ngive"].ToString());
                    // The balance is receivable minus payable. With nright 500 and ngive 200,
                    // final1 is 300; with nright 100 and ngive 400, it is -300.
                    dr["final1"] = ConvertInt64(Oledbreader["nright"].ToString()) - ConvertInt64(Oledbreader["ngive"].ToString());
                    dt.Rows.Add(dr);
                }
                catch { }
            }
            Oledbreader.Close();


            // Runs backwards so that removing row r does not shift the rows still to be visited;
            // an s_num outside 1 to 4 removes nothing.
            for (Int32 r = dt.Rows.Count - 1; r >= 0; r--)
            {
                dr = dt.Rows[r];
                switch (s_num)
                {
                    case 1: //잔액일경우제거
                        // The columns hold strings, so zero tests compare the text "0" that the
                        // stored number produced.
                        if (dr["final1"].ToString() != "0")
                        {
                            dt.Rows.Remove(dr);
                            continue;
                        }
                        break;
                    case 2://0일경우제거
                        if (dr["final1"].ToString() == "0")
                        {
                            dt.Rows.Remove(dr);
                            continue;
                        }
                        break;
                    case 3: //미수0일경우제거
                        if (dr["nright1"].ToString() == "0")
                        {
                            dt.Rows.Remove(dr);
                            continue;
                        }
                        break;
                    case 4: //미지급0일경우제거
                        if (dr["ngive1"].ToString() == "0")
                        {
                            dt.Rows.Remove(dr);
                            continue;
                        }
                        break;
                }

                // Only rows that survive the filter reach these sums, because removed rows leave
                // through continue; the total row therefore matches the visible rows.
                sum_1 += ConvertInt64(dr["nright1"].ToString());
                sum_2 += ConvertInt64(dr["ngive1"].ToString());
                sum_3 += ConvertInt64(dr["final1"].ToString());

                // The raw working values are formatted into the display columns, and the raw
                // copies are dropped at the end.
                dr["nright"] = com_clong(dr["nright1"].ToString().ToString(), true);
                dr["ngive"] = com_clong(dr["ngive1"].ToString(), true);
                dr["final"] = com_clong(dr["final1"].ToString(), true);
                // A zero balance is labelled "(미수)", the same as a positive one; only a negative
                // final1, such as -300, becomes "(미지급)".
                if (Convert.ToInt64(dr["final1"].ToString()) < 0)
                {
                    dr["type"] = "(미지급)";
                }
                else
                {
                    dr["type"] = "(미수)";
                }
            }

            // No total row is added when the filter leaves nothing. On the total row, o_code,
            // o_phone, type and hidden stay empty.
            if (dt.Rows.Count != 0)
            {
                dr = dt.NewRow();
                // Setting RowError makes the row's HasErrors true, which sets the total apart from
                // the partner rows; no other row here gets a RowError.
                dr.RowError = "1";
                dr["o_name"] = "(누계)";

                dr["nright"] = com_clong(sum_1.ToString(), true);
                dr["ngive"] = com_clong(sum_2.ToString(), true);
                dr["final"] = com_clong(sum_3.ToString(), true);
                dt.Rows.Add(dr);
            }
            }
            catch (Exception ex)
            {
                // Closes a reader left open by a failure, because an open reader keeps the shared
                // connection busy for the next report.
                if (Oledbreader != null && !Oledbreader.IsClosed)
                {
                    Oledbreader.Close();
                }
                exception(ex.ToString());
            }

            // Runs after the try, so the working columns are removed even when the query failed,
            // and a partial table comes back with only display columns.
            dt.Columns.Remove("nright1");
            dt.Columns.Remove("ngive1");
            dt.Columns.Remove("final1");

            return dt;
        }
        #endregion

        #region 수금원장

        /// <summary>
        /// 수금원장
        /// <description>
        /// Office o
        /// Call c
        /// </description>
        /// <method name="Collector_Statement">수금원장</method>    
        /// </summary>
        /// <param name="date_start"></param>
        /// <param name="date_end"></param>
        /// <param name="office1"></param>
        /// <param name="office2"></param>
        /// 
        public DataTable Db_paymentor_statement(string date_start, string date_end, string office1, string office2)
        {
            xml_load();
            // Lets the UI handle pending messages before the query is built and run.
            Application.DoEvents();

            string select = "";
            string[] mass_date = new string[] { "", "" };

            DateTime date1 = Convert.ToDateTime(date_start);
            DateTime date2 = Convert.ToDateTime(date_end);

            // Swaps reversed dates so that date1 is always the earlier one and the range below is
            // never empty because of input order.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                date1 = Convert.ToDateTime(date_end);
                date2 = Convert.ToDateTime(date_start);
            }

            // Opening balance window: everything dated before date1. Substring(0, 10) keeps
            // yyyy-MM-dd from the "u" format, so the cutoff is the start of date1.
            mass_date[0] = "and (adate<cdate('" + make_start(date1, "day").ToString("u").Substring(0, 10) + "'))";
            // Period window from the start of date1 to the end of date2. Here the DateTime values
            // are turned into text by their default ToString, not the "u" format used just above.
            mass_date[1] = "and (adate between cdate('" + make_start(date1, "day") + "') and cdate('"
                + make_end(date2, "day") + "'))";

            // Opening balance = (sales b_total − Supply discount s_sale) − (Supply total s_total +
            // BuySell right_price) + b_pass. For example, 1000, 50, 300, 100 and 20 give 950 − 400
            // + 20 = 570.
            select = "SELECT os.num,os.ocode,onames, ((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS pre_nright, ";
            select += "IIF(IsNull(B2.b_total),0,B2.b_total) AS b_totals, IIF(IsNull(B2.b_tax),0,B2.b_tax) AS tax, ";
            // adds is the period's sales minus discounts plus atype 91 amounts; sprice is the
            // period's right_price plus Supply totals. The same formulas over the earlier window
            // make up pre_nright.
            select += "(IIF(IsNull(B2.b_total),0,B2.b_total) - IIF(IsNull(S2.s_sale),0,S2.s_sale) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS adds, ";
            select += "(IIF(IsNull(B2.rights),0,B2.rights) +  IIf(IsNull(S2.s_total),0,S2.s_total)) AS sprice,";
            select += "IIF(IsNull(cash),0,cash) AS cashs, IIF(IsNull(bank),0,bank) AS banks, ";
            select += "IIF(IsNull(bill),0,bill) AS bills, IIF(IsNull(card),0,card) AS cards  ";
            select += "FROM ((((Office AS os  LEFT OUTER JOIN (SELECT o_num, ";
            // For each method, the second code counts as positive and the first as negative; for
            // bills, 22 and 23 are positive and 21 is negative. A refund recorded under code 1
            // therefore lowers cash.
            select += "SUM(IIF((call_type in (1,2)),IIF((call_type=2),call_price,call_price*-1),0)) AS cash,  ";
            select += "SUM(IIF((call_type in (13,14)),IIF((call_type=14),call_price,call_price*-1),0)) AS bank,  ";
            select += "SUM(IIF((call_type in (21,22,23)),IIF((call_type in (22,23)),call_price,call_price*-1),0)) AS bill,  ";
            select += "SUM(IIF((call_type in (31,32)),IIF((call_type=32),call_price,call_price*-1),0)) AS card  ";
            // The payment sums cover only Call rows with atype 1 or 4 whose cdate column falls
            // inside the period; these four columns are shown but do not enter nright.
            select += "FROM Call AS ca WHERE atype in (1,4) and (cdate between cdate('" + make_start(date1, "day") + "') and cdate('" + make_end(date2, "day") + "'))";
            select += " GROUP BY o_num) AS ca ";
            select += "ON os.num=ca.o_num) LEFT JOIN (SELECT B1.o_num, ";
            // b_total takes only atype 1 rows and b_pass only atype 91 rows, while rights sums
            // right_price across both.
            select += "SUM(IIF((atype=1),B1.total_price,0)) AS b_total,SUM(IIF((atype=91),B1.total_price,0)) AS b_pass, SUM(B1.right_price) AS rights ";
            select += "FROM BuySell AS B1 WHERE atype in (1,91) " + mass_date[0];
            select += "GROUP BY o_num) AS B1 ON os.num = B1.o_num)  ";
            select += "LEFT JOIN (SELECT S1.o_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale ";
            select += "FROM  Supply AS S1 WHERE atype=4 " + mass_date[0];
            select += "GROUP BY o_num) AS S1 ON os.num = S1.o_num) ";
            // tax comes from amount_price of the period's atype 1 and 91 rows and is shown only;
            // it is not part of adds or nright.
            select += "LEFT JOIN (SELECT B2.o_num, SUM(IIF((atype=1),B2.total_price,0)) AS b_total,SUM(IIF((atype=91),B2.total_price,0)) AS b_pass, SUM(B2.amount_price) AS b_tax, SUM(B2.right_price) AS rights ";
            select += "FROM    BuySell AS B2 WHERE atype in (1,91) " + mass_date[1];
            select += "GROUP BY o_num) AS B2 ON os.num = B2.o_num)  ";
            select += "LEFT JOIN (SELECT S2.o_num, ";
            select += "SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale ";
            select += "FROM  Supply AS S2 WHERE atype=4 " + mass_date[1];
            select += "GROUP BY o_num) AS S2 ON os.num = S2.o_num  ";
            // As in the balance summary, the range applies to the "ocode,onames" text, and the two
            // values are bound by the order they are added.
            if (office1 != "")
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p1", office1);
                Oledbcomm.Parameters.Add("@p2", office2);
                select += "where ocode+','+onames between @p1 AND @p2 ";
            }
            select += " ORDER BY ocode,onames";
            try
            {

                // If the query fails, the error goes to exception() and the method continues; the
                // reading step below then runs inside its own try.
                Oledbcomm.CommandText = select;
                Oledbreader = Oledbcomm.ExecuteReader();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            dt = new DataTable("collector");

            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");

            dt.Columns.Add("pre_nright");
            dt.Columns.Add("sale");
            dt.Columns.Add("tax");
            dt.Columns.Add("adds");
            dt.Columns.Add("price");

            dt.Columns.Add("cash");
            dt.Columns.Add("bank");
            dt.Columns.Add("bill");
            dt.Columns.Add("card");
            dt.Columns.Add("nright");


            long pre_nright_sum = 0;
            long sale_sum = 0;
            long tax_sum = 0;
            long adds_sum = 0;
            long sprice_sum = 0;

            long cash_sum = 0;
            long bank_sum = 0;
            long bill_sum = 0;
            long card_sum = 0;
            long nright_sum = 0;

            long pre_nright = 0;
            long b_totals = 0;
            long tax = 0;
            long adds = 0;
            long sprice = 0;

            long cash = 0;
            long bank = 0;
            long bill = 0;
            long card = 0;
            long nright = 0;


            try
            {
                // Working values are reset for each row, so a row that fails partway cannot
                // inherit figures from the previous partner.
                while (Oledbreader.Read())
                {
                    pre_nright = 0;
                    b_totals = 0;
                    tax = 0;
                    adds = 0;
                    sprice = 0;
                    
                    cash = 0;
                    bank = 0;
                    bill = 0;
                    card = 0;
                    nright = 0;

                    DataRow dr = dt.NewRow();
                    try
                    {
                        dr["ocode"] = Oledbreader["ocode"];
                        dr["onames"] = Oledbreader["onames"];

                        pre_nright = ConvertInt64(Oledbreader["pre_nright"].ToString());
                        b_totals = ConvertInt64(Oledbreader["b_totals"].ToString());
                        tax = ConvertInt64(Oledbreader["tax"].ToString());
                        adds = ConvertInt64(Oledbreader["adds"].ToString());
                        sprice = ConvertInt64(Oledbreader["sprice"].ToString());

                        cash = ConvertInt64(Oledbreader["cashs"].ToString());
                        bank = ConvertInt64(Oledbreader["banks"].ToString());
                        bill = ConvertInt64(Oledbreader["bills"].ToString());
                        card = ConvertInt64(Oledbreader["cards"].ToString());

                        // Closing balance = opening + additions − settlements. For example, 570 +
                        // 200 − 150 = 620.
                        nright = pre_nright + adds - sprice;

                        dr["pre_nright"] = com_clong(pre_nright.ToString(), true);
                        dr["sale"] = com_clong(b_totals.ToString(), true);
                        dr["tax"] = com_clong(tax.ToString(), true);
                        dr["adds"] = com_clong(adds.ToString(), true);
                        dr["price"] = com_clong(sprice.ToString(), true);

                        dr["cash"] = com_clong(cash.ToString(), true);
                        dr["bank"] = com_clong(bank.ToString(), true);
                        dr["bill"] = com_clong(bill.ToString(), true);
                        dr["card"] = com_clong(card.ToString(), true);

                        dr["nright"] = com_clong(nright.ToString(), true);

                        // A partner is listed only if a balance or sales figure is non-zero.
                        // Payment columns alone do not keep a row, and sums include only listed
                        // rows.
                        if (pre_nright != 0 || b_totals != 0 || tax != 0 || adds != 0 || sprice != 0 || nright != 0)
                        {
                            pre_nright_sum += pre_nright;
                            sale_sum += b_totals;
                            tax_sum += tax;
                            adds_sum += adds;
                            sprice_sum += sprice;
                            cash_sum += cash;
                            bank_sum += bank;
                            bill_sum += bill;
                            card_sum += card;
                            nright_sum += nright;
                            dt.Rows.Add(dr);
                        }
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();
                // The total row is added only when at least one partner was listed; its ocode
                // stays empty and RowError marks it as the total.
                if (dt.Rows.Count != 0)
                {
                    DataRow dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["onames"] = "(누계)";
                    dr["pre_nright"] = com_clong(pre_nright_sum.ToString(), true);
                    dr["sale"] = com_clong(sale_sum.ToString(), true);
                    dr["tax"] = com_clong(tax_sum.ToString(), true);
                    dr["adds"] = com_clong(adds_sum.ToString(), true);
                    dr["price"] = com_clong(sprice_sum.ToString(), true);
                    dr["cash"] = com_clong(cash_sum.ToString(), true);
                    dr["bank"] = com_clong(bank_sum.ToString(), true);
                    dr["bill"] = com_clong(bill_sum.ToString(), true);
                    dr["card"] = com_clong(card_sum.ToString(), true);
                    dr["nright"] = com_clong(nright_sum.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        #endregion


        #region 지급원장

        /// <summary>
        /// Mirrors the ledger above for the opposite side. BuySell rows use atype 2 and 92, Supply
        /// rows use atype 3 and Call rows use atype 2 and 3, and the payment signs are reversed.
        /// </summary>
        public DataTable Db_collector_statement(string date_start, string date_end, string office1, string office2)
        {
            // Reloading gives a fresh command, so the parameters from the previous report are gone
            // before the range is added again.
            xml_load();
            Application.DoEvents();

            string select = "";
            string[] mass_date = new string[] { "", "" };


            DateTime date1 = Convert.ToDateTime(date_start);
            DateTime date2 = Convert.ToDateTime(date_end);

            // The same swap as in the other ledger, so date1 is always the earlier date.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                date1 = Convert.ToDateTime(date_end);
                date2 = Convert.ToDateTime(date_start);
            }

            // Everything before the start of date1 forms the opening balance, and the inclusive
            // window from date1 to date2 forms the period columns.
            mass_date[0] = "and (adate<cdate('" + make_start(date1, "day").ToString("u").Substring(0, 10) + "'))";
            mass_date[1] = "and (adate between cdate('" + make_start(date1, "day") + "') and cdate('"
                + make_end(date2, "day") + "'))";


            // The opening balance, additions and settlements use the same formulas as the other
            // ledger; only the atype codes in the subqueries differ.
            select = "SELECT os.num,os.ocode,onames, ((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS pre_nright, ";
            select += "IIF(IsNull(B2.b_total),0,B2.b_total) AS b_totals, IIF(IsNull(B2.b_tax),0,B2.b_tax) AS tax, ";
            select += "(IIF(IsNull(B2.b_total),0,B2.b_total) - IIF(IsNull(S2.s_sale),0,S2.s_sale) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS adds, ";
            select += "(IIF(IsNull(B2.rights),0,B2.rights) +  IIf(IsNull(S2.s_total),0,S2.s_total)) AS sprice,";
            select += "IIF(IsNull(cash),0,cash) AS cashs, IIF(IsNull(bank),0,bank) AS banks, ";
            select += "IIF(IsNull(bill),0,bill) AS bills, IIF(IsNull(card),0,card) AS cards  ";
            select += "FROM ((((Office AS os  LEFT OUTER JOIN (SELECT o_num, ";
            // Here the first code of each pair counts as positive and the others as negative. For
            // bills, 21 is positive and 22 and 23 are negative, which is the opposite of the other
            // ledger.
            select += "SUM(IIF((call_type in (1,2)),IIF((call_type=1),call_price,call_price*-1),0)) AS cash,  ";
            select += "SUM(IIF((call_type in (13,14)),IIF((call_type=13),call_price,call_price*-1),0)) AS bank,  ";
            select += "SUM(IIF((call_type in (21,22,23)),IIF((call_type=21),call_price,call_price*-1),0)) AS bill,  ";
            select += "SUM(IIF((call_type in (31,32)),IIF((call_type=31),call_price,call_price*-1),0)) AS card  ";
            // Payments are limited to Call rows with atype 2 or 3 inside the period and, as
            // before, are shown and totalled without entering nright.
            select += "FROM Call AS ca WHERE atype in (2,3) and (cdate between cdate('" + make_start(date1, "day") + "') and cdate('" + make_end(date2, "day") + "'))";
            select += " GROUP BY o_num) AS ca ";
            select += "ON os.num=ca.o_num) LEFT JOIN (SELECT B1.o_num, ";
            // b_total counts atype 2 rows and b_pass counts atype 92 rows; tax further below sums
            // amount_price over the period.
            select += "SUM(IIF((atype=2),B1.total_price,0)) AS b_total,SUM(IIF((atype=92),B1.total_price,0)) AS b_pass, SUM(B1.right_price) AS rights ";
            select += "FROM BuySell AS B1 WHERE atype in (2,92) " + mass_date[0];
            select += "GROUP BY o_num) AS B1 ON os.num = B1.o_num)  ";
            select += "LEFT JOIN (SELECT S1.o_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale ";
            select += "FROM  Supply AS S1 WHERE atype=3 " + mass_date[0];
            select += "GROUP BY o_num) AS S1 ON os.num = S1.o_num) ";
            select += "LEFT JOIN (SELECT B2.o_num, SUM(IIF((atype=2),B2.total_price,0)) AS b_total,SUM(IIF((atype=92),B2.total_price,0)) AS b_pass, SUM(B2.amount_price) AS b_tax, SUM(B2.right_price) AS rights ";
            select += "FROM    BuySell AS B2 WHERE atype in (2,92) " + mass_date[1];
            select += "GROUP BY o_num) AS B2 ON os.num = B2.o_num)  ";
            select += "LEFT JOIN (SELECT S2.o_num, ";
            select += "SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale ";
            select += "FROM  Supply AS S2 WHERE atype=3 " + mass_date[1];
            select += "GROUP BY o_num) AS S2 ON os.num = S2.o_num  ";
            // The office range works on the same "ocode,onames" text comparison as in the other
            // reports.
            if (office1 != "")
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p1", office1);
                Oledbcomm.Parameters.Add("@p2", office2);
                select += "where ocode+','+onames between @p1 AND @p2 ";
            }
            select += " ORDER BY ocode,onames";
            try
            {

                // A query failure is reported and execution continues to the reading step, which
                // has its own try.
                Oledbcomm.CommandText = select;
                Oledbreader = Oledbcomm.ExecuteReader();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            dt = new DataTable("collector");

            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");

            dt.Columns.Add("pre_nright");
            dt.Columns.Add("sale");
            dt.Columns.Add("tax");
            dt.Columns.Add("adds");
            dt.Columns.Add("price");

            dt.Columns.Add("cash");
            dt.Columns.Add("bank");
            dt.Columns.Add("bill");
            dt.Columns.Add("card");
            dt.Columns.Add("nright");


            long pre_nright_sum = 0;
            long sale_sum = 0;
            long tax_sum = 0;
            long adds_sum = 0;
            long sprice_sum = 0;

            long cash_sum = 0;
            long bank_sum = 0;
            long bill_sum = 0;
            long card_sum = 0;
            long nright_sum = 0;

            long pre_nright = 0;
            long b_totals = 0;
            long tax = 0;
            long adds = 0;
            long sprice = 0;

            long cash = 0;
            long bank = 0;
            long bill = 0;
            long card = 0;
            long nright = 0;


            try
            {
                // Each row starts from zero values so that a failed conversion cannot carry
                // figures over from the previous partner.
                while (Oledbreader.Read())
                {
                    pre_nright = 0;
                    b_totals = 0;
                    tax = 0;
                    adds = 0;
                    sprice = 0;

                    cash = 0;
                    bank = 0;
                    bill = 0;
                    card = 0;
                    nright = 0;

                    DataRow dr = dt.NewRow();
                    try
                    {
                        dr["ocode"] = Oledbreader["ocode"];
                        dr["onames"] = Oledbreader["onames"];

                        pre_nright = ConvertInt64(Oledbreader["pre_nright"].ToString());
                        b_totals = ConvertInt64(Oledbreader["b_totals"].ToString());
                        tax = ConvertInt64(Oledbreader["tax"].ToString());
                        adds = ConvertInt64(Oledbreader["adds"].ToString());
                        sprice = ConvertInt64(Oledbreader["sprice"].ToString());

                        cash = ConvertInt64(Oledbreader["cashs"].ToString());
                        bank = ConvertInt64(Oledbreader["banks"].ToString());
                        bill = ConvertInt64(Oledbreader["bills"].ToString());
                        card = ConvertInt64(Oledbreader["cards"].ToString());

                        // Closing balance = opening + additions − settlements, as in the other
                        // ledger.
                        nright = pre_nright + adds - sprice;

                        dr["pre_nright"] = com_clong(pre_nright.ToString(), true);
                        dr["sale"] = com_clong(b_totals.ToString(), true);
                        dr["tax"] = com_clong(tax.ToString(), true);
                        dr["adds"] = com_clong(adds.ToString(), true);
                        dr["price"] = com_clong(sprice.ToString(), true);

                        dr["cash"] = com_clong(cash.ToString(), true);
                        dr["bank"] = com_clong(bank.ToString(), true);
                        dr["bill"] = com_clong(bill.ToString(), true);
                        dr["card"] = com_clong(card.ToString(), true);

                        dr["nright"] = com_clong(nright.ToString(), true);

                        // Rows whose balance and sales figures are all zero are left out even if
                        // they have payments, and they are not added to the totals.
                        if (pre_nright != 0 || b_totals != 0 || tax != 0 || adds != 0 || sprice != 0 || nright != 0)
                        {
                            pre_nright_sum += pre_nright;
                            sale_sum += b_totals;
                            tax_sum += tax;
                            adds_sum += adds;
                            sprice_sum += sprice;
                            cash_sum += cash;
                            bank_sum += bank;
                            bill_sum += bill;
                            card_sum += card;
                            nright_sum += nright;
                            dt.Rows.Add(dr);
                        }
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }

                Oledbreader.Close();
                // The total row is appended only if some partner was listed, and it is marked with
                // RowError like the other reports.
                if (dt.Rows.Count != 0)
                {
                    DataRow dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["onames"] = "(누계)";
                    dr["pre_nright"] = com_clong(pre_nright_sum.ToString(), true);
                    dr["sale"] = com_clong(sale_sum.ToString(), true);
                    dr["tax"] = com_clong(tax_sum.ToString(), true);
                    dr["adds"] = com_clong(adds_sum.ToString(), true);
                    dr["price"] = com_clong(sprice_sum.ToString(), true);
                    dr["cash"] = com_clong(cash_sum.ToString(), true);
                    dr["bank"] = com_clong(bank_sum.ToString(), true);
                    dr["bill"] = com_clong(bill_sum.ToString(), true);
                    dr["card"] = com_clong(card_sum.ToString(), true);
                    dr["nright"] = com_clong(nright_sum.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        #endregion
    }
}
