/*
 * Builds two product-level inventory reports as DataTables from an OLE DB database, using the
 * BuySell_Products transactions joined to Products. Db_sum_outproruct runs two grouped queries,
 * one for movement before the start date and one for movement inside the range, and pairs their
 * rows by position into carry-over, quantity, sales, stock-value and running-quantity columns,
 * plus a totals row. Db_product_inout_price_dt reads matching transactions ordered by product,
 * date and keyindex. It writes one ledger row per record with a running quantity and value, and
 * calls diagram_inout_products_statement2 to insert subtotal rows when the day, month or product
 * changes. Both methods rebuild the shared dt field and reuse the shared Oledbcomm and
 * Oledbreader. Both mark summary rows through RowError, route exceptions to exception() and still
 * return dt.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net.Mime;
using System.Management;
using System.Net.NetworkInformation;


namespace selvalin
{
    public partial class DBCONN5
    {

        //제품별 거래 집계
        public DataTable Db_sum_outproruct(string date_start ,string date_end,string product1,string product2, string choice)
        {
            // Returns one row per product with its carry-over quantity before the range and its
            // net quantity, sales amount and stock value inside the range. It also gives the
            // carry-over plus period quantity, and ends with one totals row.
            try
            {
                // xml_load runs before any command text is set, and DoEvents lets pending window
                // messages run before the queries start.
                xml_load();
                Application.DoEvents();

                // s holds the SQL text being built. st holds the two date conditions: index 0 for
                // before the range, index 1 for inside it.
                string s=""; string[] st = { "", "" };
                string[] SS ; 

                DateTime ds;
                DateTime de;

                st[0] = "";
                st[1] = "";

                // SS and st are the same array object, so the writes through SS below fill st too.
                SS=st;

                // Both strings are parsed with Convert.ToDateTime, which throws on text it cannot
                // read; the outer catch then reports it.
                ds = System.Convert.ToDateTime(date_start);
                de = System.Convert.ToDateTime(date_end);

                // When the start is later than the end, the two are swapped, so ds is always the
                // earlier day and de the later one.
                if (System.Convert.ToDateTime(date_start) > System.Convert.ToDateTime(date_end))
                {
                    ds = Convert.ToDateTime(date_end);
                    de = Convert.ToDateTime(date_start);
                }


               


                // Carry-over filter: strictly before the day make_start returns for ds. Format "u"
                // gives "yyyy-MM-dd HH:mm:ssZ", and Substring(0, 10) keeps only the "yyyy-MM-dd"
                // part for cdate.
                SS[0] = @" and (bsdate<cdate('" + make_start(ds, "day").ToString("u").Substring(0, 10) + "'))"; // 이월
                // Period filter, inclusive at both ends through BETWEEN. Unlike SS[0], these
                // DateTime values go into the text through their default string conversion.
                SS[1] = @" and (bsdate between cdate('" + make_start(ds, "day") + "') and cdate('" + make_end(de, "day") + "'))"; // 내역


                // where_text2 stays empty when no product range is given, so every product is then
                // listed.
                string where_text = "", where_text2 = "";
               

                // choice becomes the first condition of both inner subqueries as raw SQL, so it
                // must be a complete condition on BuySell_Products columns. SS[0] and SS[1] then
                // append to it with " and ".
                where_text = "WHERE " + choice;

                // The product range compares one concatenated key
                // "pcode,pname,pstandard,pdstandard" as text between the two bounds. Products are
                // therefore chosen by string order of that key, not by code alone.
                if( product1 != "" )
                {
                    // Old parameters are cleared before adding. OleDb binds parameters by
                    // position, so @pro1 must be added before @pro2 to match their order in the
                    // text. Both queries below use these same bound values.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@pro1", product1);
                    Oledbcomm.Parameters.Add("@pro2", product2);
                    where_text2 += " where pcode+','+pname+','+pstandard+','+pdstandard between @pro1 AND @pro2";

                }



               // data_before receives one carry-over quantity per product. It uses the same join,
               // outer filter and ORDER BY as the detail query, so its rows line up with the
               // reader rows by index.
               DataTable data_before = new DataTable("before");
               
               //이월
               s = "SELECT IIf(IsNull(S.uni),0,Format(S.uni,0)) AS units ";
               // The LEFT OUTER JOIN keeps every product, and a product with no earlier movement
               // gets 0 through IIf(IsNull(...)). Inside, sub_type 8 rows count negative. For
               // example, units 10 (sub_type 1) and 3 (sub_type 8) sum to 7.
               s += "FROM    Products AS P LEFT OUTER JOIN ";
               s += "  (SELECT p_num, SUM(IIf((sub_type=8),(unit*-1),unit)) AS uni ";
               s += " FROM    BuySell_Products AS S ";
               // The inner WHERE restricts transactions by choice plus the before-start filter.
               s = s + where_text + SS[0];
               // where_text2 filters product columns after the join, so the product range limits
               // the rows listed, not the transactions summed.
               s = s + " GROUP BY p_num) AS S ON(P.num = S.p_num) " + where_text2 + "  ORDER BY pcode,pname,pstandard";


                Oledbcomm.CommandText = s;

                // Fill runs the carry-over query now, before CommandText is replaced by the detail
                // query on the same command object.
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(data_before);

               //내역
               s = "SELECT P.num,pcode,pname,pstandard,pdstandard,";
               s += "IIf(IsNull(S.uni),0,Format(S.uni,0)) AS units, ";
               s += "IIf(IsNull(S.price),0,Format(S.price,0)) AS prices, ";
               s += "IIf(IsNull(S.stock),0,Format(S.stock,0)) AS stocks ";
               s += "FROM    Products AS P LEFT OUTER JOIN ";
               // price sums supply_price plus tax_price, with sub_type 8 negated. stock sums
               // stock_price times the signed unit. For example, stock_price 500 with units 4 and
               // 1 (sub_type 8) gives 500*4 - 500*1 = 1500.
               s += "  (SELECT p_num, SUM(IIf((sub_type=8),(unit*-1),unit)) AS uni, sum((supply_price+tax_price)*IIf((sub_type=8),(-1),1)) AS price, ";
               s += " SUM(stock_price*IIf((sub_type=8),(unit*-1),unit)) AS stock";
               s += " FROM    BuySell_Products AS S ";
               s = s + where_text + SS[1];
               s = s + " GROUP BY p_num) AS S ON(P.num = S.p_num) " + where_text2 + " ORDER BY pcode,pname,pstandard";

                Oledbcomm.CommandText = s;
                // The detail query runs as a reader on the same command that still carries the
                // product parameters.
                Oledbreader = Oledbcomm.ExecuteReader();
                Application.DoEvents();
                 


                // dt is shared class state and is replaced on every call. Columns added by name
                // alone are string-typed, so every value below is stored as text.
                dt = new DataTable("out_product");

                dt.Columns.Add("pnum");
                dt.Columns.Add("pname");
                dt.Columns.Add("pstandard");
                dt.Columns.Add("pdstandard");

                dt.Columns.Add("p_unit"); //이월
                dt.Columns.Add("unit");   //수량
                dt.Columns.Add("sale"); //매출액
                dt.Columns.Add("stock"); //재고액
               
                dt.Columns.Add("all_unit"); //총합

                // t2 is the index into data_before and advances only after a row is added. The *2
                // doubles hold the column totals for the final row.
                int t2 = 0;
                double tsale = 0, tstock = 0;
                double tsale2 = 0, tstock2 = 0;
                double tunit2 = 0, tunit = 0;
                double tall = 0, tall2 = 0;

                DataRow dr;

                while (Oledbreader.Read())
                {

                    try
                    {
                        dr = dt.NewRow();

                        dr["pnum"] = Oledbreader["pcode"];
                        dr["pname"] = Oledbreader["pname"];
                        dr["pstandard"] = Oledbreader["pstandard"];
                        dr["pdstandard"] = Oledbreader["pdstandard"];

                        // Carry-over is matched by position, so this relies on both queries
                        // returning the same products in the same order. If data_before has fewer
                        // rows, the index throws and the inner catch reports it. That product is
                        // then skipped without advancing t2.
                        dr["p_unit"] = data_before.Rows[t2]["units"];

                        // A null or unparsable value throws here. The product row is then never
                        // added and its amounts stay out of the totals.
                        tunit = System.Convert.ToDouble(Oledbreader["units"].ToString());

                        tsale = System.Convert.ToDouble(Oledbreader["prices"].ToString());

                        tstock = System.Convert.ToDouble(Oledbreader["stocks"].ToString());

                        // Period quantity is added to the carry-over. For example, p_unit "7" and
                        // tunit 5 give tall 12.
                        tall = System.Convert.ToDouble(dr["p_unit"].ToString())+tunit;

                        // Each stored value is the string com returns for the "unit" or "price"
                        // mode. The raw doubles are kept for the totals.
                        dr["unit"] = com(tunit.ToString(), true, "unit");
                        dr["sale"] = com(tsale.ToString(), true, "price");
                        dr["stock"] = com(tstock.ToString(), true, "price");
                        dr["all_unit"] = com(tall.ToString(), true, "unit");

                        dt.Rows.Add(dr);

                        // Totals add the unformatted doubles, so formatting in com never feeds
                        // back into the sums.
                        tunit2 += tunit;
                        tsale2 += tsale;
                        tstock2 += tstock;
                        tall2 += tall;

                        t2++;

                    }
                    catch (Exception e)
                    {
                        // A failing record is reported and the loop goes on with the next one.
                        exception(e.ToString());
                    }

                }
                // The reader is closed before anything else uses the connection, since the
                // connection can serve only one open reader.
                Oledbreader.Close();

                // The totals row is added only when at least one product row exists. RowError "1"
                // flags it as a summary row, and its label sits in the pstandard column. Its pnum,
                // pname and p_unit cells stay empty.
                if (dt.Rows.Count != 0)
                {

                    dr = dt.NewRow();

                    dr.RowError = "1";
                    dr["pstandard"] = "(누계)";

                    dr["unit"] = com(tunit2.ToString(), true, "unit");
                    dr["sale"] = com(tsale2.ToString(), true, "price");
                    dr["stock"] = com(tstock2.ToString(), true, "price");
                    dr["all_unit"] = com(tall2.ToString(), true, "unit");

                    dt.Rows.Add(dr);

                }
              

            }
            catch (Exception e)
            {
                // Any failure outside the row loop is reported. dt is still returned, either
                // partly filled or, if the failure came before it was rebuilt, whatever the
                // previous call left in it.
                exception(e.ToString());

            }

            return dt;
        }


        /// <summary>
        /// Builds a transaction ledger: one row per BuySell_Products record, joined to its product,
        /// user and office, ordered by product, date and keyindex. Each row carries in and out
        /// quantities, a running remaining quantity, the stock price, a signed value and a running
        /// value. Day, month and cumulative subtotal rows are inserted through
        /// diagram_inout_products_statement2 whenever the date or the product changes.
        /// </summary>
        public DataTable Db_product_inout_price_dt(string date_start, string date_end,string product1,string product2 , string choice)
        {

            #region 1. detail report

            // xml_load runs before the query text is built.
            xml_load();

            // date_day and date_month hold the first 10 and 7 characters of the last record's
            // bsdate text. "0" means that no record of the current product has been seen yet.
            string date_day = "0";
            string date_month = "0";

            // u1, u2 and u3 are the current day's in quantity, out quantity and value. w1, w2 and
            // w3 are the same for the current month.
            double u1 = 0;
            double u2 = 0;
            double u3 = 0;

            double w1 = 0;
            double w2 = 0;
            double w3 = 0;

            // all_u1, all_u2 and all_u3 are the product's cumulative totals. They grow only by
            // whole months, when a month closes or the product ends.
            double all_u1 = 0;
            double all_u2 = 0;
            double all_u3 = 0;


            string s="";
            string p = "";


            // month_total and pra go together to Diagram_where_pra. Its returned text completes
            // the WHERE clause, which already ends in "and" at that point.
            string[] month_total = { "bsdate", "pcode+','+pname+','+pstandard+','+pdstandard" };

            string[] pra = { date_start, date_end,product1,product2 };


            // unit and stock come from the current record. remain and price are the running
            // quantity and running value of the current product, reset when the product changes.
            double unit = 0, stock = 0;
            double price = 0, remain = 0;

            try
            {
                // The shared dt is replaced with a new string-typed table.
                // diagram_inout_products_statement2 also writes into it, so it must be created
                // before that helper is called.
                dt = new DataTable("inout");

                dt.Columns.Add("date");
                dt.Columns.Add("product_num");
                dt.Columns.Add("product_name");
                dt.Columns.Add("product_standard");
                dt.Columns.Add("product_dstandard");
                dt.Columns.Add("product_unit");
                dt.Columns.Add("in_unit");
                dt.Columns.Add("out_unit");
                dt.Columns.Add("remain_unit");
                dt.Columns.Add("unit_price"); //단가
                dt.Columns.Add("remain_price");
                dt.Columns.Add("price1");
                dt.Columns.Add("office"); //출처
                dt.Columns.Add("keyindex");

                Application.DoEvents();

                // bsdate must stay the first selected column, because the row date is read with
                // GetDateTime(0) further down.
                s = "select bsdate,pcode,pname,pstandard,pdstandard,punit,atype,unit,unit_price,stock_price,onames,keyindex,sub_type,PT.num ";
                // The LEFT JOINs keep a transaction even without a matching product, user or
                // office; those fields then read as empty. Jet SQL needs each extra join wrapped
                // in parentheses, as done here.
                s += "from ((BuySell_products AS BS LEFT JOIN (select PT.num,pcode,pname,pstandard,pdstandard,punit from Products AS PT) AS PT ON PT.num=BS.p_num)  LEFT JOIN (select UE.num,ucode,uname from Users AS UE) AS UE ON UE.num=BS.u_num) ";
                s += "LEFT JOIN (select OT.num,ocode,onames from Office AS OT) AS OT ON OT.num=BS.o_num ";
                
                s += "where ";
                // Drops atype 99 records whose unit is 0, so empty carry-over entries produce no
                // ledger rows.
                s += " not (atype=99 AND unit=0) and ";

                // choice "0" adds no filter and "1" to "14" each add one sub_type condition. The
                // mapping is not the same number: for example "2" selects sub_type 8 and "7"
                // selects 20. Any other value adds nothing, the same as "0".
                if (choice == "0") { s += " "; }
              
                else if (choice == "1") { s += "(sub_type=1) and "; }
                else if (choice == "2") { s += "(sub_type=8) and "; }
              
                else if (choice == "3") { s += "(sub_type=3) and "; }
                else if (choice == "4") { s += "(sub_type=4) and "; }
                else if (choice == "5") { s += "(sub_type=5) and "; }
                else if (choice == "6") { s += "(sub_type=6) and "; }
                else if (choice == "7") { s += "(sub_type=20) and "; }
                else if (choice == "8") { s += "(sub_type=7) and "; }
                else if (choice == "9") { s += "(sub_type=2) and "; }
                else if (choice == "10") { s += "(sub_type=9) and "; }
                else if (choice == "11") { s += "(sub_type=10) and "; }
                else if (choice == "12") { s += "(sub_type=11) and "; }
                else if (choice == "13") { s += "(sub_type=12) and "; }
                else if (choice == "14") { s += "(sub_type=21) and "; }

                s += Diagram_where_pra(month_total, pra, true);

                // Sorting by product first keeps each product's records together and in date
                // order. The change checks below depend on that.
                s += " order by pcode,pname,pstandard,bsdate,keyindex";
                Oledbcomm.CommandText = s;

                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {

                    try
                    {

                        unit = System.Convert.ToDouble(Oledbreader["unit"].ToString());
                        System.Convert.ToDouble(Oledbreader["unit_price"].ToString());
                        stock = System.Convert.ToDouble(Oledbreader["stock_price"].ToString());


                        // p holds the num of the previous record's product. This branch handles a
                        // further record of the same product; the else handles the first record of
                        // a new product.
                        if (p != "" && Oledbreader["num"].ToString() == p)
                        {
                            // When the day changes, the finished day's totals are written out
                            // first. That subtotal row therefore lands after that day's ledger
                            // rows and before the current record's row.
                            if (date_day != "0" && date_day != Oledbreader["bsdate"].ToString().Substring(0, 10))
                            {

                                // After the flush, the day totals are reset and seeded with the
                                // current record, using the same classification as below.
                                diagram_inout_products_statement2(date_day, u1, u2, u3,"일계");


                                date_day = Oledbreader["bsdate"].ToString().Substring(0, 10);

                                //단가 수량 금액
                                u1 = 0; u2 = 0; u3 = 0;

                                // Classification shared by the day, month and row logic. atype 1
                                // with sub_type 7 or 10 adds in quantity and +unit*stock; sub_type
                                // 2 subtracts both; other atype 1 adds quantity only. atype 2 with
                                // sub_type 1 or 4 adds out quantity and -unit*stock; 8 reverses
                                // both; other atype 2 adds out quantity only. atype 6 is out with
                                // value; 7, 99 and 93 are in with value.
                                if (Oledbreader["atype"].ToString() == "1")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                                    {
                                        u1 += unit;
                                        u2 += 0;
                                        u3 += unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                                    {
                                        u1 -= unit;
                                        u2 -= 0;
                                        u3 -= unit * stock;
                                    }
                                    else //매입,매입환출,생산,유입
                                    {
                                        u1 += unit;
                                        u2 += 0;
                                        u3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "2")
                                {

                                    // For example, atype 2 with sub_type 1, unit 3 and stock 1000
                                    // adds 3 to the out total and takes 3000 off the value.
                                    if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                                    {
                                        u1 += 0;
                                        u2 += unit;
                                        u3 -= unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                                    {
                                        u1 -= 0;
                                        u2 -= unit;
                                        u3 += unit * stock;
                                    }
                                    else //폐기(분해) 또는 유출
                                    {
                                        u1 += 0;
                                        u2 += unit;
                                        u3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "6")  //시송품
                                {
                                    u1 += 0;
                                    u2 += unit;
                                    u3 -= unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                                {
                                    u1 += unit;
                                    u2 += 0;
                                    u3 += unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")  //이월
                                {
                                    u1 += unit;
                                    u2 += 0;
                                    u3 += unit * stock;
                                }


                            }
                            else
                            {

                                // Same day: the current record is added to the running day totals.
                                // An atype outside the listed codes adds nothing here.
                                if (Oledbreader["atype"].ToString() == "1")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                                    {
                                        u1 += unit;
                                        u2 += 0;
                                        u3 += unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                                    {
                                        u1 -= unit;
                                        u2 -= 0;
                                        u3 -= unit * stock;
                                    }
                                    else //매입,매입환출,생산,유입
                                    {
                                        u1 += unit;
                                        u2 += 0;
                                        u3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "2")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                                    {
                                        u1 += 0;
                                        u2 += unit;
                                        u3 -= unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                                    {
                                        u1 -= 0;
                                        u2 -= unit;
                                        u3 += unit * stock;
                                    }
                                    else //폐기(분해) 또는 유출
                                    {
                                        u1 += 0;
                                        u2 += unit;
                                        u3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "6")  //시송품
                                {
                                    u1 += 0;
                                    u2 += unit;
                                    u3 -= unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                                {
                                    u1 += unit;
                                    u2 += 0;
                                    u3 += unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")  //이월
                                {
                                    u1 += unit;
                                    u2 += 0;
                                    u3 += unit * stock;
                                }

                                // The key is refreshed on every record, so it always reflects the
                                // last record seen.
                                date_day = Oledbreader["bsdate"].ToString().Substring(0, 10);

                            }


                           

                            // A month change is checked independently of the day change. A record
                            // that starts a new month has therefore already flushed its day above,
                            // so the day subtotal comes before the month subtotal.
                            if (date_month != "0" && date_month != Oledbreader["bsdate"].ToString().Substring(0, 7))
                            {

                                diagram_inout_products_statement2(date_month, w1, w2, w3, "월계");


                                date_month = Oledbreader["bsdate"].ToString().Substring(0, 7);

                                // The closed month is folded into the cumulative totals before w1
                                // to w3 are reset, so the cumulative row is the sum of the
                                // product's month totals.
                                all_u1 += w1;
                                all_u2 += w2;
                                all_u3 += w3;

                                //단가 수량 금액
                                w1 = 0; w2 = 0; w3 = 0;

                                if (Oledbreader["atype"].ToString() == "1")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                                    {
                                        w1 += unit;
                                        w2 += 0;
                                        w3 += unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                                    {
                                        w1 -= unit;
                                        w2 -= 0;
                                        w3 -= unit * stock;
                                    }
                                    else //매입,매입환출,생산,유입
                                    {
                                        w1 += unit;
                                        w2 += 0;
                                        w3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "2")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                                    {
                                        w1 += 0;
                                        w2 += unit;
                                        w3 -= unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                                    {
                                        w1 -= 0;
                                        w2 -= unit;
                                        w3 += unit * stock;
                                    }
                                    else //폐기(분해) 또는 유출
                                    {
                                        w1 += 0;
                                        w2 += unit;
                                        w3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "6")  //시송품
                                {
                                    w1 += 0;
                                    w2 += unit;
                                    w3 -= unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                                {
                                    w1 += unit;
                                    w2 += 0;
                                    w3 += unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")  //이월
                                {
                                    w1 += unit;
                                    w2 += 0;
                                    w3 += unit * stock;
                                }

                            }
                            else
                            {

                                if (Oledbreader["atype"].ToString() == "1")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                                    {
                                        w1 += unit;
                                        w2 += 0;
                                        w3 += unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                                    {
                                        w1 -= unit;
                                        w2 -= 0;
                                        w3 -= unit * stock;
                                    }
                                    else //매입,매입환출,생산,유입
                                    {
                                        w1 += unit;
                                        w2 += 0;
                                        w3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "2")
                                {

                                    if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                                    {
                                        w1 += 0;
                                        w2 += unit;
                                        w3 -= unit * stock;
                                    }
                                    else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                                    {
                                        w1 -= 0;
                                        w2 -= unit;
                                        w3 += unit * stock;
                                    }
                                    else //폐기(분해) 또는 유출
                                    {
                                        w1 += 0;
                                        w2 += unit;
                                        w3 -= 0;
                                    }

                                }
                                else if (Oledbreader["atype"].ToString() == "6")  //시송품
                                {
                                    w1 += 0;
                                    w2 += unit;
                                    w3 -= unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                                {
                                    w1 += unit;
                                    w2 += 0;
                                    w3 += unit * stock;
                                }
                                else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")  //이월
                                {
                                    w1 += unit;
                                    w2 += 0;
                                    w3 += unit * stock;
                                }

                                // Same month: the key is refreshed after the record is added to
                                // the month totals.
                                date_month = Oledbreader["bsdate"].ToString().Substring(0, 7);

                            }




                        }
                        else
                        {

                            // Rows already in dt mean a previous product exists. Its last day,
                            // last month and cumulative totals are written out, in that order,
                            // before the new product starts.
                            if (dt.Rows.Count != 0)
                            {
                                diagram_inout_products_statement2(date_day, u1, u2, u3, "일계");
                                diagram_inout_products_statement2(date_month, w1, w2, w3, "월계");

                                all_u1 += w1;
                                all_u2 += w2;
                                all_u3 += w3;

                                // An empty date gives the cumulative row a label without a date
                                // part. The totals are then cleared so the new product starts from
                                // zero.
                                diagram_inout_products_statement2("", all_u1, all_u2, all_u3, "누계");

                                all_u1 = 0;
                                all_u2 = 0;
                                all_u3 = 0;
                            }



                            // The running quantity and value restart at 0, so each product's
                            // remain_unit and price1 count only its own records.
                            remain = 0;
                            price = 0;

                            u1 = 0;
                            u2 = 0;
                            u3 = 0;

                            w1 = 0; w2 = 0; w3 = 0;

                            date_day = "0";
                            date_month = "0";

                            // The first record of a product seeds the day totals with the same
                            // classification as above.
                            if (Oledbreader["atype"].ToString() == "1")
                            {

                                if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                                {
                                    u1 += unit;
                                    u2 += 0;
                                    u3 += unit * stock;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                                {
                                    u1 -= unit;
                                    u2 -= 0;
                                    u3 -= unit * stock;
                                }
                                else //매입,매입환출,생산,유입
                                {
                                    u1 += unit;
                                    u2 += 0;
                                    u3 -= 0;
                                }

                            }
                            else if (Oledbreader["atype"].ToString() == "2")
                            {

                                if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                                {
                                    u1 += 0;
                                    u2 += unit;
                                    u3 -= unit * stock;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                                {
                                    u1 -= 0;
                                    u2 -= unit;
                                    u3 += unit * stock;
                                }
                                else //폐기(분해) 또는 유출
                                {
                                    u1 += 0;
                                    u2 += unit;
                                    u3 -= 0;
                                }

                            }
                            else if (Oledbreader["atype"].ToString() == "6")  //시송품
                            {
                                u1 += 0;
                                u2 += unit;
                                u3 -= unit * stock;
                            }
                            else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                            {
                                u1 += unit;
                                u2 += 0;
                                u3 += unit * stock;
                            }
                            else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")  //이월
                            {
                                u1 += unit;
                                u2 += 0;
                                u3 += unit * stock;
                            }

                            // Setting the keys here means the next record of the same product is
                            // compared against this record's day and month.
                            date_day = Oledbreader["bsdate"].ToString().Substring(0, 10);





                            // The month totals are seeded from the same record, since a new
                            // product also starts a new month group.
                            if (Oledbreader["atype"].ToString() == "1")
                            {

                                if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                                {
                                    w1 += unit;
                                    w2 += 0;
                                    w3 += unit * stock;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                                {
                                    w1 -= unit;
                                    w2 -= 0;
                                    w3 -= unit * stock;
                                }
                                else //매입,매입환출,생산,유입
                                {
                                    w1 += unit;
                                    w2 += 0;
                                    w3 -= 0;
                                }

                            }
                            else if (Oledbreader["atype"].ToString() == "2")
                            {

                                if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                                {
                                    w1 += 0;
                                    w2 += unit;
                                    w3 -= unit * stock;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                                {
                                    w1 -= 0;
                                    w2 -= unit;
                                    w3 += unit * stock;
                                }
                                else //폐기(분해) 또는 유출
                                {
                                    w1 += 0;
                                    w2 += unit;
                                    w3 -= 0;
                                }

                            }
                            else if (Oledbreader["atype"].ToString() == "6")  //시송품
                            {
                                w1 += 0;
                                w2 += unit;
                                w3 -= unit * stock;
                            }
                            else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                            {
                                w1 += unit;
                                w2 += 0;
                                w3 += unit * stock;
                            }
                            else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")  //이월
                            {
                                w1 += unit;
                                w2 += 0;
                                w3 += unit * stock;
                            }

                            date_month = Oledbreader["bsdate"].ToString().Substring(0, 7);


                        }



                        // The ledger row for the current record is built after any subtotal rows,
                        // so subtotals always sit between groups.
                        DataRow dr;

                        dr = dt.NewRow();

                        // Format "u" is culture-invariant, so the date column is always
                        // "yyyy-MM-dd". The date_day and date_month keys instead come from the
                        // reader's default text of bsdate.
                        dr["date"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0,10);

                        // Product identity is written only on the first row of each product. Later
                        // rows leave those cells empty, so the product is named once per group.
                        if (p == "" || Oledbreader["num"].ToString() != p)
                        {

                            p = Oledbreader["num"].ToString();

                            dr["product_num"] = Oledbreader["pcode"];
                            dr["product_name"] = Oledbreader["pname"];
                            dr["product_standard"] = Oledbreader["pstandard"];
                            dr["product_dstandard"] = Oledbreader["pdstandard"];
                            dr["product_unit"] = Oledbreader["punit"];

                        }

                        // The same classification decides the row's columns. remain adds in minus
                        // out, so with 10 in followed by 4 out, remain_unit reads 10 and then 6.
                        if (Oledbreader["atype"].ToString() == "1")
                        {

                            if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10") //위탁,시송
                            {
                                dr["in_unit"] = unit;
                                dr["out_unit"] = "0";

                                dr["unit_price"] = stock;

                                remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                                dr["remain_unit"] = remain;

                                dr["remain_price"] = unit * stock;
                            }
                            else if (Oledbreader["sub_type"].ToString() == "2") //매출취소()
                            {
                                dr["in_unit"] = -unit;
                                dr["out_unit"] = "0";
                                remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                                dr["remain_unit"] = remain;

                                dr["unit_price"] = stock;
                                dr["remain_price"] = -(unit * stock);
                            }
                            else //매입,매입환출,생산,유입
                            {
                                dr["in_unit"] = unit;
                                dr["out_unit"] = "0";
                                remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                                dr["remain_unit"] = remain;

                                // This kind of inflow carries "0" price and value, so it raises
                                // remain_unit without changing price1.
                                dr["unit_price"] = "0";
                                dr["remain_price"] = "0";
                            }

                        }
                        else if (Oledbreader["atype"].ToString() == "2")
                        {

                            if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4") //매출, 매입환출
                            {
                                dr["in_unit"] = "0";
                                dr["out_unit"] = unit;

                                remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                                dr["remain_unit"] = remain;

                                dr["unit_price"] = stock;
                                dr["remain_price"] = -(unit * stock);
                            }
                            else if (Oledbreader["sub_type"].ToString() == "8") //매입취소()
                            {
                                dr["in_unit"] = "0";
                                // out_unit holds -unit, so remain grows by unit. For example, unit
                                // 2 at stock 1000 gives out_unit -2, remain +2 and remain_price
                                // +2000.
                                dr["out_unit"] = -unit;

                                remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                                dr["remain_unit"] = remain;

                                dr["unit_price"] = stock;
                                dr["remain_price"] = unit * stock;
                            }
                            else //폐기(분해) 또는 유출
                            {
                                dr["in_unit"] = "0";
                                dr["out_unit"] = unit;
                                remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                                dr["remain_unit"] = remain;

                                // This outflow lowers remain_unit but carries no value, so price1
                                // does not change.
                                dr["unit_price"] = 0;
                                dr["remain_price"] = 0;
                            }

                        }
                        else if (Oledbreader["atype"].ToString() == "6")  //시송품
                        {
                            dr["in_unit"] = "0";
                            dr["out_unit"] = unit;
                            remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                            dr["remain_unit"] = remain;

                            dr["unit_price"] = stock;
                            dr["remain_price"] = -(unit * stock);
                        }
                        else if (Oledbreader["atype"].ToString() == "7")  // 위탁품
                        {
                            dr["in_unit"] = unit;
                            dr["out_unit"] = "0";
                            remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                            dr["remain_unit"] = remain;

                            dr["unit_price"] = stock;
                            dr["remain_price"] = unit * stock;
                        }
                        else //이월
                        {
                            dr["in_unit"] = unit;
                            dr["out_unit"] = "0";
                            remain += System.Convert.ToDouble(dr["in_unit"].ToString()) - System.Convert.ToDouble(dr["out_unit"].ToString());
                            dr["remain_unit"] = remain;

                            dr["unit_price"] = stock;
                            dr["remain_price"] = unit * stock;
                        }

                        // atype 99 and 93 rows get a fixed label in the office column and an empty
                        // keyindex. All others show the office name and the record's keyindex.
                        if (Oledbreader["atype"].ToString() == "99")
                        {
                            dr["office"] = "(이월처리)";
                            dr["keyindex"] = "";
                        }
                        else if (Oledbreader["atype"].ToString() == "93")
                        {
                            dr["office"] = "(재고조정)";
                            dr["keyindex"] = "";
                        }
                        else
                        {
                            dr["office"] = Oledbreader["onames"];
                            dr["keyindex"] = Oledbreader["keyindex"];
                        }

                        // price1 is the product's running value, the sum of remain_price. For
                        // example, a carry-over of 10 at 1000 gives 10000, and a sale of 4 at 1000
                        // then gives 6000.
                        price += System.Convert.ToDouble(dr["remain_price"].ToString());
                        dr["price1"] = price;

                        dt.Rows.Add(dr);

                        Application.DoEvents();

                    }
                    catch (Exception e)
                    {

                        // A failing record is reported and adds no ledger row. Totals already
                        // updated for it in this pass keep their change.
                        exception(e.ToString());

                    }

                }
                // The reader is closed before the final subtotals and the formatting pass.
                Oledbreader.Close();



                // The last product never meets a product change inside the loop, so its day, month
                // and cumulative rows are written here.
                if (dt.Rows.Count != 0)
                {

                    // Before this call, the last row is the final ledger row, whose date is
                    // already "yyyy-MM-dd".
                    diagram_inout_products_statement2(dt.Rows[dt.Rows.Count - 1]["date"].ToString(), u1, u2, u3, "일계");
                    // The day row just added is now last, so Count - 2 points back to the final
                    // ledger row, and its first 7 characters give the month label.
                    diagram_inout_products_statement2(dt.Rows[dt.Rows.Count - 2]["date"].ToString().Substring(0, 7), w1, w2, w3, "월계");

                    all_u1 += w1;
                    all_u2 += w2;
                    all_u3 += w3;

                    diagram_inout_products_statement2("", all_u1, all_u2, all_u3, "누계");

                    // Formatting runs once over every row, summary rows included, after all
                    // arithmetic is done. The arithmetic above needs the raw numeric text, so this
                    // pass must stay last.
                    for (int t = 0; t < dt.Rows.Count; t++)
                    {
                        dt.Rows[t]["in_unit"] = com(dt.Rows[t]["in_unit"].ToString(), true, "unit");
                        dt.Rows[t]["out_unit"] = com(dt.Rows[t]["out_unit"].ToString(), true, "unit");

                        // Summary rows leave remain_unit and unit_price empty, so those two cells
                        // are formatted only when they hold a value.
                        if (dt.Rows[t]["remain_unit"].ToString() != "")
                        {
                            dt.Rows[t]["remain_unit"] = com(dt.Rows[t]["remain_unit"].ToString(), true, "unit");
                        }

                        if (dt.Rows[t]["unit_price"].ToString() != "")
                        {
                            dt.Rows[t]["unit_price"] = com(dt.Rows[t]["unit_price"].ToString(), true, "price");
                        }

                        dt.Rows[t]["remain_price"] = com(dt.Rows[t]["remain_price"].ToString(), true, "price");
                        dt.Rows[t]["price1"] = com(dt.Rows[t]["price1"].ToString(), true, "price");

                    }

                }

                #endregion

            }
            catch (Exception e)
            {
                // A failure outside the record loop, including one while building the query, is
                // reported. dt is returned as it stands.
                exception(e.ToString());
            }

            return dt;


        }






        

        #region 괴목제외 총 합계

        //기본
        void diagram_inout_products_statement2(string da, double inunit, double outunit, double remain , string type)
        {
            // Appends one subtotal row to the shared dt. RowError marks the level: "1" for 일계,
            // "11" for 월계 and "111" for 누계; any other type leaves it unset. The caller must have
            // created dt with the ledger columns first.
            try
            {
                DataRow dr = dt.NewRow();

                if (type == "일계")
                {
                    dr.RowError = "1";
                }
                else if (type == "월계")
                {
                    dr.RowError = "11";
                }
                else if (type == "누계")
                {
                    dr.RowError = "111";
                }

               // The label goes into product_standard. For example, type 월계 with da d becomes
               // "(월계:d)", while an empty da gives "(누계)".
               if (da == "")
               {

                dr["product_standard"] = "(" + type + ")";

               }
               else
               {
                   dr["product_standard"] = "(" + type + ":" + da + ")";
               }

                // Raw doubles are stored here. The formatting pass in Db_product_inout_price_dt
                // turns them into com strings only for rows that exist when that pass runs.
                dr["in_unit"] = inunit;
                dr["out_unit"] = outunit;

                // The third argument is the value total and fills remain_price, not remain_unit.
                // remain_unit stays empty on subtotal rows.
                dr["remain_price"] = remain;

                dt.Rows.Add(dr);

            }
            catch (Exception e)
            {
                // A failure is reported and that subtotal row is not added; the caller goes on.
                exception(e.ToString());
            }

        }


        #endregion

    }
}
