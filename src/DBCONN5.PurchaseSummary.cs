/*
 * Builds report tables of purchase and sales totals from an OleDb database: purchase totals per
 * product and buyer, purchase totals per product, and sales totals per office, with and without
 * per-product detail. Each public method follows the same steps. It orders the two dates, builds
 * one SQL string, binds optional range filters as positional parameters on the shared Oledbcomm,
 * and reads the rows through the shared Oledbreader. While it reads, it adds detail rows and
 * subtotal rows whenever the group key changes. All numbers are stored as text formatted by com or
 * com_clong, and subtotal rows are marked through RowError codes. Diagram_where separately turns
 * arrays of column names and bound pairs into a WHERE fragment.
 */
using System;
using System.Data;
using System.Data.OleDb;

using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using MySql.Data.MySqlClient;


namespace selvalin
{
    public partial class DBCONN5
    {
        //공급받는자에 따른 품목별 매입합계 (상세)
        public DataTable db_product_buy_sum2(string date1, string date2, string product1, string product2, string office1, string office2)
        {
            // xml_load runs before any command text is set, as it does at the start of every
            // report method here.
            xml_load();
            string sql = "";

            // Columns added by name alone default to type string, so every amount goes into the
            // table as formatted text. Detail rows fill every column. Subtotal rows fill only
            // onames and the four amount columns.
            DataTable st = new DataTable("data");
            st.Columns.Add("pcode");
            st.Columns.Add("pname");
            st.Columns.Add("pstandard");
            st.Columns.Add("pdstandard");
            st.Columns.Add("ocode");
            st.Columns.Add("onames");
            st.Columns.Add("unit");
            st.Columns.Add("supply");
            st.Columns.Add("tax");
            st.Columns.Add("total_price");
            DataTable dts_p = new DataTable("product");

            DataRow dr;

            DateTime dates1 = Convert.ToDateTime(date1);
            DateTime dates2 = Convert.ToDateTime(date2);

            // The two dates are swapped when given in reverse order, so a range entered from the
            // later day to the earlier day still covers the same days.
            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                dates1 = Convert.ToDateTime(date2);
                dates2 = Convert.ToDateTime(date1);
            }


            // Three sets of running totals for the control-break report. The first set covers the
            // current pstandard and resets when the standard or product changes. The second covers
            // the current pname and resets when the name changes. The third is never reset and
            // feeds the final cumulative row.
            double sum_unit = 0;
            double sum_supply = 0;
            double sum_tax = 0;
            double sum_total = 0;

            double sum_unit2 = 0;
            double sum_supply2 = 0;
            double sum_tax2 = 0;
            double sum_total2 = 0;

            double sum_unit3 = 0;
            double sum_supply3 = 0;
            double sum_tax3 = 0;
            double sum_total3 = 0;

            // The current group keys. An empty pname means no group has been opened yet, so the
            // first row sets the keys instead of emitting a subtotal.
            string pname = "";
            string pstandard = "";
            try
            {
                // Lets the form process pending window messages before the query blocks the
                // thread.
                System.Windows.Forms.Application.DoEvents();

                sql = "SELECT DISTINCT(p_num),S1.pcode,S1.pname,S1.pstandard,S1.pdstandard,o_num,S2.ocode,S2.onames,";
                // Quantities of sub_type 2 rows count as negative, and every other sub_type counts
                // as positive.
                sql += "SUM(IIF(sub_type in (2),unit*-1,unit)) AS units,";
                // Only sub_type 7 and 10 add to the amount, sub_type 2 subtracts, and any other
                // sub_type adds zero. For example, a 7 row of 1000 and a 2 row of 300 give 700.
                // The units column above counts every sub_type, so quantity and amount can
                // disagree.
                sql += "SUM(IIF((sub_type in (7,10)),supply_price,IIF((sub_type=2),-1*(supply_price),0))) AS supply,";
                sql += "SUM(IIF((sub_type in (7,10)),tax_price,IIF((sub_type=2),-1*(tax_price),0))) AS tax ";
                sql += "FROM ((BuySell_products as S0 ";
                sql += "LEFT OUTER JOIN (SELECT num,pcode,pname,pstandard,pdstandard FROM Products";
                // OleDb binds parameters by position, not by name. Product parameters must
                // therefore be added before office parameters, because the product placeholders
                // come first in the SQL text.
                Oledbcomm.Parameters.Clear();
                if (product1 != "")
                {
                    Oledbcomm.Parameters.Add("@product1", product1);
                    Oledbcomm.Parameters.Add("@product2", product2);
                    // The range compares the whole comma-joined text of code, name and both
                    // standards as one string. A bound of "A001" therefore sorts before every key
                    // that starts with "A001,".
                    sql += " where pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2";
                }
                sql += ") AS S1 ON (S1.num=S0.p_num)) ";
                sql += "LEFT OUTER JOIN (SELECT num,ocode,onames FROM Office where otype in (1,3,4)";
                sql += ") AS S2 ON(S2.num=S0.o_num)) ";
                // Requiring p_num and o_num to match S1.num and S2.num drops rows whose product or
                // office was filtered out of the subqueries. This includes offices whose otype is
                // not 1, 3 or 4. The date bounds come from make_start and make_end and are spliced
                // into cdate text, not bound as parameters.
                sql += "where atype=1 and p_num=S1.num and o_num=S2.num and bsdate between cdate('" + make_start(dates1, "day") + "') and cdate('" + make_end(dates2, "day") + "') ";

                // The office range is compared against code and name joined by a comma, as text.
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    sql += " and S2.ocode+','+S2.onames between @office1 and @office2 ";
                }

                // Grouping by product and office yields one row per product–office pair. The ORDER
                // BY keeps rows of the same product and standard together, and the subtotal breaks
                // below depend on that order.
                sql += "GROUP BY p_num,pcode,pname,pstandard,pdstandard,o_num,S1.num,S2.num,ocode,onames ";
                sql += "ORDER BY S1.pcode,S1.pname,S1.pstandard,S1.pdstandard,S2.ocode,S2.onames";

                Oledbcomm.CommandText = sql;
                // Oledbreader is shared state. It is closed after the loop, before the next method
                // can reuse it.
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    // A failure on one row is passed to exception, and the loop goes on with the
                    // next row. That row's detail line and sums may be partly applied.
                    try
                    {
                        // A new product closes its last standard too.
                        if ((pname != "") && (pstandard != Oledbreader["pstandard"].ToString() || pname != Oledbreader["pname"].ToString()))
                        {
                            // Standard subtotal row with RowError "1". It is emitted when either
                            // pstandard or pname differs from the incoming row.
                            dr = st.NewRow();
                            dr.RowError = "1";
                            dr["onames"] = "(규격합계:" + pstandard + ")";
                            dr["unit"] = com(sum_unit.ToString(), true, "unit");
                            dr["supply"] = com_clong(sum_supply.ToString(), true);
                            dr["tax"] = com_clong(sum_tax.ToString(), true);
                            dr["total_price"] = com_clong(sum_total.ToString(), true);
                            st.Rows.Add(dr);

                            sum_unit = 0;
                            sum_supply = 0;
                            sum_tax = 0;
                            sum_total = 0;

                            // Opens the next standard group after its totals were reset.
                            pstandard = Oledbreader["pstandard"].ToString();
                        }
                        else if (pstandard == "")
                        {
                            // Sets the standard on the very first row, when no standard group is
                            // open yet.
                            pstandard = Oledbreader["pstandard"].ToString();
                        }
                        // Product subtotal with RowError "11". For example, with rows
                        // (X,S1),(X,S1),(X,S2),(Y,S3): row 3 emits only an S1 standard subtotal.
                        // Row 4 emits the S2 standard subtotal and then the X product subtotal.
                        if ((pname != "") && (pname != Oledbreader["pname"].ToString()))
                        {
                            dr = st.NewRow();
                            dr.RowError = "11";
                            dr["onames"] = "(품목합계:" + pname + ")";
                            dr["unit"] = com(sum_unit2.ToString(), true, "unit");
                            dr["supply"] = com_clong(sum_supply2.ToString(), true);
                            dr["tax"] = com_clong(sum_tax2.ToString(), true);
                            dr["total_price"] = com_clong(sum_total2.ToString(), true);
                            st.Rows.Add(dr);

                            sum_unit2 = 0;
                            sum_supply2 = 0;
                            sum_tax2 = 0;
                            sum_total2 = 0;

                            // Both keys are taken from the new row, so the next standard
                            // comparison starts inside the new product.
                            pname = Oledbreader["pname"].ToString();
                            pstandard = Oledbreader["pstandard"].ToString();
                        }
                        else if (pname == "")
                        {
                            pname = Oledbreader["pname"].ToString();
                            pstandard = Oledbreader["pstandard"].ToString();
                        }
                        //품목목록
                        dr = st.NewRow();
                        // Detail row for one product–office pair.
                        dr["pcode"] = Oledbreader["pcode"];
                        dr["pname"] = Oledbreader["pname"];
                        dr["pstandard"] = Oledbreader["pstandard"];
                        dr["pdstandard"] = Oledbreader["pdstandard"];
                        dr["ocode"] = Oledbreader["ocode"];
                        dr["onames"] = Oledbreader["onames"];
                        dr["unit"] = com(Oledbreader["units"].ToString(), true, "unit");
                        dr["supply"] = com_clong(Oledbreader["supply"].ToString(), true);
                        dr["tax"] = com_clong(Oledbreader["tax"].ToString(), true);
                        // The row total is supply plus tax. For example, supply 700 and tax 70
                        // give 770.
                        dr["total_price"] = com_clong((Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString())).ToString(), true);

                        st.Rows.Add(dr);

                        // Each detail row feeds all three accumulator sets at once, so the
                        // standard, product and grand totals stay consistent with the rows shown.
                        sum_unit += Convert.ToDouble(Oledbreader["units"].ToString());
                        sum_supply += Convert.ToDouble(Oledbreader["supply"].ToString());
                        sum_tax += Convert.ToDouble(Oledbreader["tax"].ToString());
                        sum_total += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());

                        sum_unit2 += Convert.ToDouble(Oledbreader["units"].ToString());
                        sum_supply2 += Convert.ToDouble(Oledbreader["supply"].ToString());
                        sum_tax2 += Convert.ToDouble(Oledbreader["tax"].ToString());
                        sum_total2 += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());

                        sum_unit3 += Convert.ToDouble(Oledbreader["units"].ToString());
                        sum_supply3 += Convert.ToDouble(Oledbreader["supply"].ToString());
                        sum_tax3 += Convert.ToDouble(Oledbreader["tax"].ToString());
                        sum_total3 += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }//while
                Oledbreader.Close();
                // The closing rows are added only when at least one row was produced. An empty
                // result returns a table with columns and no totals. Otherwise the last open
                // standard and product groups are closed, followed by the grand total.
                if (st.Rows.Count != 0)
                {
                    dr = st.NewRow();
                    dr.RowError = "1";
                    dr["onames"] = "(규격합계:" + pstandard + ")";
                    dr["unit"] = com(sum_unit.ToString(), true, "unit");
                    dr["supply"] = com_clong(sum_supply.ToString(), true);
                    dr["tax"] = com_clong(sum_tax.ToString(), true);
                    dr["total_price"] = com_clong(sum_total.ToString(), true);
                    st.Rows.Add(dr);

                    dr = st.NewRow();
                    dr.RowError = "11";
                    dr["onames"] = "(품목합계:" + pname + ")";
                    dr["unit"] = com(sum_unit2.ToString(), true, "unit");
                    dr["supply"] = com_clong(sum_supply2.ToString(), true);
                    dr["tax"] = com_clong(sum_tax2.ToString(), true);
                    dr["total_price"] = com_clong(sum_total2.ToString(), true);
                    st.Rows.Add(dr);

                    dr = st.NewRow();
                    // RowError "111" marks the cumulative row built from the never-reset third
                    // set.
                    dr.RowError = "111";
                    dr["onames"] = "(누계)";
                    dr["unit"] = com(sum_unit3.ToString(), true, "unit");
                    dr["supply"] = com_clong(sum_supply3.ToString(), true);
                    dr["tax"] = com_clong(sum_tax3.ToString(), true);
                    dr["total_price"] = com_clong(sum_total3.ToString(), true);
                    st.Rows.Add(dr);
                }
            }
            catch (Exception e)
            {
                // A failure in building or running the query is passed to exception, and the table
                // built so far is returned.
                exception(e.ToString());
            }
            return st;

        }

        //품목별 매입합계표
        public DataTable db_product_buy_total_sum(string date1, string date2, string product1, string product2)
        {
            // Purchase totals per product, with a subtotal whenever pcode changes and one
            // cumulative row at the end.
            xml_load();
            string sql = "";
            // dt is a field, not a local. The returned table also stays stored in it until the
            // next method replaces it.
            dt = new DataTable("final");

            dt.Columns.Add("pcode");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("unit");
            dt.Columns.Add("supply_price");
            dt.Columns.Add("tax_price");
            // The amount columns here are named supply_price and tax_price. Subtotal labels go
            // into pstandard.
            dt.Columns.Add("total_price");

            DateTime dates1 = Convert.ToDateTime(date1);
            DateTime dates2 = Convert.ToDateTime(date2);

            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                dates1 = Convert.ToDateTime(date2);
                dates2 = Convert.ToDateTime(date1);
            }

            DataRow dr;

            double sum_unit2 = 0;
            double sum_supply2 = 0;
            double sum_tax2 = 0;
            double sum_total2 = 0;

            double sum_unit3 = 0;
            double sum_supply3 = 0;
            double sum_tax3 = 0;
            double sum_total3 = 0;

            string pcode = "";
            string pname = "";
            try
            {
                // Every product is read, and its purchases in the date range are aggregated per
                // p_num and left-joined. IIf(IsNull(...)) turns products with no purchases into
                // zeros instead of nulls.
                sql = "SELECT P.num,pcode,pname,pstandard,pdstandard, ";
                sql += "IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";
                sql += "IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";
                sql += "IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2 ";
                sql += "FROM   ( Products AS P ";
                sql += "LEFT OUTER JOIN ";
                sql += "(SELECT p_num, SUM(IIF(sub_type in (2),unit*-1,unit)) AS uni2, ";
                sql += "SUM(IIF((sub_type in (7,10)),supply_price,IIF((sub_type=2),-1*(supply_price),0))) AS sprice2, ";
                sql += "SUM(IIF((sub_type in (7,10)),tax_price,IIF((sub_type=2),-1*(tax_price),0))) AS tprice2 ";
                sql += "FROM    BuySell_Products AS S2 ";
                sql += "WHERE atype=1";
                // The date bounds are spliced into the SQL text as cdate literals. Only the
                // product range below is bound as parameters.
                sql += " AND (bsdate between cdate('" + make_start(dates1, "day") + "') and cdate('" + make_end(dates2, "day") + "')) "; //직값
                sql += "GROUP BY p_num ";
                sql += ")  AS S2 ON(P.num = S2.p_num))";

                // The product filter is applied to the outer join result, so it limits which
                // products are listed, not which purchases are summed.
                if (product1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@product1", product1);
                    Oledbcomm.Parameters.Add("@product2", product2);
                    sql += " where pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2";
                }

                sql += " order by pcode,pname,pstandard,pdstandard";

                Oledbcomm.CommandText = sql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Products whose quantity and supply sum both read as the text "0" are
                        // skipped entirely. They add no detail row and no totals.
                        if ((Oledbreader["units2"].ToString() != "0") || (Oledbreader["sprices2"].ToString() != "0"))
                        {
                            // Product subtotal with RowError "1", emitted when pcode differs from
                            // the incoming row. Each product with several standards is grouped
                            // under its code.
                            if ((pcode != "") && (pcode != Oledbreader["pcode"].ToString()))
                            {
                                dr = dt.NewRow();
                                dr.RowError = "1";
                                dr["pstandard"] = "(품목합계:" + pname + ")";
                                dr["unit"] = com(sum_unit2.ToString(), true, "unit");
                                dr["supply_price"] = com_clong(sum_supply2.ToString(), true);
                                dr["tax_price"] = com_clong(sum_tax2.ToString(), true);
                                dr["total_price"] = com_clong(sum_total2.ToString(), true);
                                dt.Rows.Add(dr);

                                pcode = Oledbreader["pcode"].ToString();
                                pname = Oledbreader["pname"].ToString();

                                sum_unit2 = 0;
                                sum_supply2 = 0;
                                sum_tax2 = 0;
                                sum_total2 = 0;
                            }
                            else if (pcode == "")
                            {
                                pcode = Oledbreader["pcode"].ToString();
                                pname = Oledbreader["pname"].ToString();
                            }

                            // Detail row for one product with its net quantity and amounts.
                            dr = dt.NewRow();
                            dr["pcode"] = Oledbreader["pcode"];
                            dr["pname"] = Oledbreader["pname"];
                            dr["pstandard"] = Oledbreader["pstandard"];
                            dr["pdstandard"] = Oledbreader["pdstandard"];
                            dr["unit"] = com(Oledbreader["units2"].ToString(), true, "unit");
                            dr["supply_price"] = com_clong(Oledbreader["sprices2"].ToString(), true);
                            dr["tax_price"] = com_clong(Oledbreader["tprices2"].ToString(), true);
                            dr["total_price"] = com_clong((Convert.ToDouble(Oledbreader["sprices2"].ToString()) + Convert.ToDouble(Oledbreader["tprices2"].ToString())).ToString(), true);
                            // A second check on the formatted text can leave out a detail row
                            // while its values are still added to the sums below.
                            if (dr["unit"].ToString() != "0" || dr["total_price"].ToString() != "0")
                            {
                                dt.Rows.Add(dr);
                            }

                            // The second set resets at each pcode change. The third set runs for
                            // the whole report.
                            sum_unit2 += Convert.ToDouble(Oledbreader["units2"].ToString());
                            sum_supply2 += Convert.ToDouble(Oledbreader["sprices2"].ToString());
                            sum_tax2 += Convert.ToDouble(Oledbreader["tprices2"].ToString());
                            sum_total2 += Convert.ToDouble(Oledbreader["sprices2"].ToString()) + Convert.ToDouble(Oledbreader["tprices2"].ToString());

                            sum_unit3 += Convert.ToDouble(Oledbreader["units2"].ToString());
                            sum_supply3 += Convert.ToDouble(Oledbreader["sprices2"].ToString());
                            sum_tax3 += Convert.ToDouble(Oledbreader["tprices2"].ToString());
                            sum_total3 += Convert.ToDouble(Oledbreader["sprices2"].ToString()) + Convert.ToDouble(Oledbreader["tprices2"].ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }

                }//while
                Oledbreader.Close();
                // Closes the last product group and adds the cumulative row. This happens only if
                // any row was added, so an empty report has no total rows.
                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["pstandard"] = "(품목합계:" + pname + ")";
                    dr["unit"] = com(sum_unit2.ToString(), true, "unit");
                    dr["supply_price"] = com_clong(sum_supply2.ToString(), true);
                    dr["tax_price"] = com_clong(sum_tax2.ToString(), true);
                    dr["total_price"] = com_clong(sum_total2.ToString(), true);
                    dt.Rows.Add(dr);

                    dr = dt.NewRow();
                    // In this method "1" marks product subtotals and "11" marks the grand total.
                    // The codes carry a different meaning in each method.
                    dr.RowError = "11";
                    dr["pstandard"] = "(누계)";
                    dr["unit"] = com(sum_unit3.ToString(), true, "unit");
                    dr["supply_price"] = com_clong(sum_supply3.ToString(), true);
                    dr["tax_price"] = com_clong(sum_tax3.ToString(), true);
                    dr["total_price"] = com_clong(sum_total3.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

    //업체별 매출합계표
        public DataTable db_office_sale_total_sum(string date1, string date2, string office1, string office2)
        {
            // Totals per office, with one cumulative row and no group breaks.
            xml_load();
            string sql = "";
            dt = new DataTable("final");

            dt.Columns.Add("ocode");
            dt.Columns.Add("oname");
            dt.Columns.Add("unit");
            dt.Columns.Add("supply");
            dt.Columns.Add("tax");
            dt.Columns.Add("total");

            DateTime dates1 = Convert.ToDateTime(date1);
            DateTime dates2 = Convert.ToDateTime(date2);

            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                dates1 = Convert.ToDateTime(date2);
                dates2 = Convert.ToDateTime(date1);
            }

            DataRow dr;

            double sum_unit2 = 0;
            double sum_supply2 = 0;
            double sum_tax2 = 0;
            double sum_total2 = 0;
            try
            {
                // Each office row gets its aggregated amounts from the inner query through a left
                // join, with nulls turned into 0.
                sql = "SELECT O.num,ocode,onames, ";
                sql += "IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";
                sql += "IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";
                sql += "IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2 ";
                sql += "FROM   ( Office AS O ";
                sql += "LEFT OUTER JOIN ";
                sql += "(SELECT o_num, SUM(IIF(sub_type in (2),unit*-1,unit)) AS uni2, ";
                sql += "SUM(IIF((sub_type in (7,10)),supply_price,IIF((sub_type=2),-1*(supply_price),0))) AS sprice2, ";
                sql += "SUM(IIF((sub_type in (7,10)),tax_price,IIF((sub_type=2),-1*(tax_price),0))) AS tprice2 ";
                sql += "FROM    BuySell_Products AS S2 ";
                // The inner query sums the same atype=1 rows used by the purchase reports, grouped
                // by o_num. The sign rules by sub_type are the same as above.
                sql += "WHERE atype=1";
                sql += " AND (bsdate between cdate('" + make_start(dates1, "day") + "') and cdate('" + make_end(dates2, "day") + "')) "; //직값
                sql += "GROUP BY o_num ";
                sql += ")  AS S2 ON(O.num = S2.o_num))";

                // The office filter compares code and name joined by a comma against the two
                // bounds, as text.
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    sql += " where ocode+','+onames between @office1 and @office2";
                }
                sql += " order by ocode,onames";

                Oledbcomm.CommandText = sql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The row is kept when the quantity or tax text is not "0". An office with
                        // only supply and zero tax and zero quantity is skipped.
                        if ((Oledbreader["units2"].ToString() != "0") || (Oledbreader["tprices2"].ToString() != "0") )//수량,금액이 있어야지 조회한다.
                        {
                            dr = dt.NewRow();
                            dr["ocode"] = Oledbreader["ocode"];
                            dr["oname"] = Oledbreader["onames"];
                            dr["unit"] = com(Oledbreader["units2"].ToString(), true, "unit");
                            dr["supply"] = com_clong(Oledbreader["sprices2"].ToString(), true);
                            dr["tax"] = com_clong(Oledbreader["tprices2"].ToString(), true);
                            dr["total"] = com_clong((Convert.ToDouble(Oledbreader["sprices2"].ToString()) + Convert.ToDouble(Oledbreader["tprices2"].ToString())).ToString(), true);
                            // The formatted quantity and total are checked again before the row is
                            // added. The sums below are still updated either way.
                            if (dr["unit"].ToString() != "0" || dr["total"].ToString() != "0")
                            {
                                dt.Rows.Add(dr);
                            }
                            sum_unit2 += Convert.ToDouble(Oledbreader["units2"].ToString());
                            sum_supply2 += Convert.ToDouble(Oledbreader["sprices2"].ToString());
                            sum_tax2 += Convert.ToDouble(Oledbreader["tprices2"].ToString());
                            sum_total2 += Convert.ToDouble(Oledbreader["sprices2"].ToString()) + Convert.ToDouble(Oledbreader["tprices2"].ToString());

                        }
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }

                }//while
                Oledbreader.Close();
                // A single cumulative row with RowError "1" is added only when at least one office
                // row was added.
                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["oname"] = "(누계)";
                    dr["unit"] = com(sum_unit2.ToString(), true, "unit");
                    dr["supply"] = com_clong(sum_supply2.ToString(), true);
                    dr["tax"] = com_clong(sum_tax2.ToString(), true);
                    dr["total"] = com_clong(sum_total2.ToString(), true);
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        //업체별 매출합계표(상세)
        public DataTable db_office_sale_total_sum_detail(string date1, string date2, string office1, string office2, string product1, string product2)
        {
            // Per office, one line per product, with an office subtotal at each change of office
            // name and a cumulative row at the end.
            xml_load();
            string sql = "";
            dt = new DataTable();

            dt.Columns.Add("ocode");
            dt.Columns.Add("oname");
            dt.Columns.Add("pcode");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("unit");
            dt.Columns.Add("supply_price");
            dt.Columns.Add("tax_price");
            dt.Columns.Add("total_price");

            DataTable dts_o = new DataTable("office");

            DateTime dates1 = Convert.ToDateTime(date1);
            DateTime dates2 = Convert.ToDateTime(date2);

            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                dates1 = Convert.ToDateTime(date2);
                dates2 = Convert.ToDateTime(date1);
            }

            DataRow dr;

            double sum_unit = 0;
            double sum_supply = 0;
            double sum_tax = 0;
            double sum_total = 0;

            double sum_unit2 = 0;
            double sum_supply2 = 0;
            double sum_tax2 = 0;
            double sum_total2 = 0;


            string oname = "";
            try
            {
                // Grouping by office and product gives one row per office–product pair with net
                // quantity, supply and tax.
                sql = "SELECT DISTINCT(o_num),S1.ocode,S1.onames,p_num,S2.pcode,S2.pname,S2.pstandard,S2.pdstandard,";
                sql += "SUM(IIF(sub_type in (2),unit*-1,unit)) AS units, ";
                sql += "SUM(IIF((sub_type in (7,10)),supply_price,IIF((sub_type=2),-1*(supply_price),0))) AS supply,";
                sql += "SUM(IIF((sub_type in (7,10)),tax_price,IIF((sub_type=2),-1*(tax_price),0))) AS tax ";
                sql += "FROM ((BuySell_products as S0 ";
                // The office subquery already has a WHERE on otype, so the office range is
                // appended with "and". The product subquery below starts its own WHERE.
                sql += "LEFT OUTER JOIN (SELECT num,ocode,onames FROM Office where otype in (1,3,4)";
                Oledbcomm.Parameters.Clear();
                if (office1 != "")
                {
                    // Office parameters are added before product parameters because OleDb binds
                    // them by position and the office placeholder appears first in the SQL text.
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    sql += " and (ocode+','+onames between @office1 and @office2) ";
                }
                sql += ") AS S1 ON (S1.num=S0.o_num)) ";
                sql += "LEFT OUTER JOIN (SELECT num,pcode,pname,pstandard,pdstandard FROM Products";
                if (product1 != "")
                {
                    Oledbcomm.Parameters.Add("@product1", product1);
                    Oledbcomm.Parameters.Add("@product2", product2);
                    sql += " where pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2 ";
                }
                sql += ") AS S2 ON(S2.num=S0.p_num)) ";
                // Matching o_num and p_num to the subquery keys drops rows whose office or product
                // fell outside the filters. The date range is spliced as cdate text.
                sql += "where atype=1 and o_num=S1.num and p_num=S2.num and bsdate between cdate('" + make_start(dates1, "day") + "') and cdate('" + make_end(dates2, "day") + "') ";

                sql += "GROUP BY p_num,pcode,pname,pstandard,pdstandard,o_num,S1.num,S2.num,ocode,onames ";
                // Sorting by office first keeps each office's rows together, which the break on
                // onames relies on.
                sql += "ORDER BY S1.ocode,S1.onames,S2.pcode,S2.pname,S2.pstandard,S2.pdstandard";

                Oledbcomm.CommandText = sql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Office subtotal with RowError "1". It is emitted when the office name
                        // changes, and the label goes into the pname column.
                        if ((oname != "") && (oname != Oledbreader["onames"].ToString()))
                        {
                            dr = dt.NewRow();
                            dr.RowError = "1";
                            dr["pname"] = "(업체합계:" + oname + ")";
                            dr["unit"] = com(sum_unit.ToString(), true, "unit");
                            dr["supply_price"] = com_clong(sum_supply.ToString(), true);
                            dr["tax_price"] = com_clong(sum_tax.ToString(), true);
                            dr["total_price"] = com_clong(sum_total.ToString(), true);
                            dt.Rows.Add(dr);

                            sum_unit = 0;
                            sum_supply = 0;
                            sum_tax = 0;
                            sum_total = 0;

                            oname = Oledbreader["onames"].ToString();
                        }
                        else if (oname == "")
                        {
                            oname = Oledbreader["onames"].ToString();
                        }

                        // Detail row for one office–product pair. Its total is supply plus tax.
                        dr = dt.NewRow();
                        dr["ocode"] = Oledbreader["ocode"];
                        dr["oname"] = Oledbreader["onames"];
                        dr["pcode"] = Oledbreader["pcode"];
                        dr["pname"] = Oledbreader["pname"];
                        dr["pstandard"] = Oledbreader["pstandard"];
                        dr["pdstandard"] = Oledbreader["pdstandard"];
                        dr["unit"] = com(Oledbreader["units"].ToString(), true, "unit");
                        dr["supply_price"] = com_clong(Oledbreader["supply"].ToString(), true);
                        dr["tax_price"] = com_clong(Oledbreader["tax"].ToString(), true);
                        dr["total_price"] = com_clong((Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString())).ToString(), true);

                        dt.Rows.Add(dr);

                        // The first set resets at each office break. The second set is never reset
                        // and feeds the cumulative row.
                        sum_unit += Convert.ToDouble(Oledbreader["units"].ToString());
                        sum_supply += Convert.ToDouble(Oledbreader["supply"].ToString());
                        sum_tax += Convert.ToDouble(Oledbreader["tax"].ToString());
                        sum_total += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());

                        sum_unit2 += Convert.ToDouble(Oledbreader["units"].ToString());
                        sum_supply2 += Convert.ToDouble(Oledbreader["supply"].ToString());
                        sum_tax2 += Convert.ToDouble(Oledbreader["tax"].ToString());
                        sum_total2 += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());

 
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }//while
                Oledbreader.Close();
                // Closes the last office group and adds the cumulative row. This happens only when
                // rows exist, so an empty result stays a bare table.
                if (dt.Rows.Count != 0)
                {
                    dr = dt.NewRow();
                    dr.RowError = "1";
                    dr["pname"] = "(업체합계:" + oname + ")";
                    dr["unit"] = com(sum_unit.ToString(), true, "unit");
                    dr["supply_price"] = com_clong(sum_supply.ToString(), true);
                    dr["tax_price"] = com_clong(sum_tax.ToString(), true);
                    dr["total_price"] = com_clong(sum_total.ToString(), true);
                    dt.Rows.Add(dr);

                    dr = dt.NewRow();
                    // RowError "12" marks the cumulative row in this report.
                    dr.RowError = "12";
                    dr["pname"] = "(누계)";
                    dr["unit"] = com(sum_unit2.ToString(), true, "unit");
                    dr["supply_price"] = com_clong(sum_supply2.ToString(), true);
                    dr["tax_price"] = com_clong(sum_tax2.ToString(), true);
                    dr["total_price"] = com_clong(sum_total2.ToString(), true);
                    dt.Rows.Add(dr);

                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Builds a WHERE fragment without the keyword. It expects where to hold two bounds per
        /// column, at 2i and 2i+1. Values are spliced in as text, so callers must supply any
        /// quoting themselves.
        /// </summary>
        private string Diagram_where(string[] column_name, string[] where, bool day_check)
        {
            string sql = "";
            // Set once any condition has been written, so later conditions are prefixed with "and
            // ".
            int and_check = 0;

            try
            {
                for (int i = 0; i < column_name.Length; i++)
                {
                    // The "and " prefix is added only when an earlier condition exists and this
                    // column has a non-empty bound. A column with both bounds empty adds nothing.
                    if ((and_check != 0) && (where[(i * 2)] != "" || where[(i * 2) + 1] != ""))
                    {
                        sql += "and ";
                    }

                    // Equal non-empty bounds give an equality test, except for a date first
                    // column.
                    if ((where[(i * 2)] == where[(i * 2) + 1]) && (where[(i * 2)] != ""))
                    {
                        if (i == 0 && day_check != false )
                        {
                            // With day_check set, column 0 is treated as a date range.
                            // ToString("u") yields "yyyy-MM-dd HH:mm:ssZ": the first 10 characters
                            // keep only the start day, and the first 19 keep the end time without
                            // the Z.
                            sql += "(" + column_name[i] + " between cdate('" + (make_start(Convert.ToDateTime(where[(i * 2)]), "day")).ToString("u").Substring(0, 10) + "') and cdate('" + (make_end(Convert.ToDateTime(where[(i * 2) + 1]), "day")).ToString("u").Substring(0, 19) + "'))";
                        }
                        else
                        {
                            // For example, column_name {"o_num","p_num"} and where
                            // {"5","5","3","7"} give "(o_num=5) and (p_num between 3 and 7) ".
                            sql += "(" + column_name[i] + "=" + where[(i * 2)] + ") ";
                        }
                        and_check = 1;
                    }
                    else if (where[(i * 2)] != where[(i * 2) + 1])
                    {
                        // Unequal bounds reach this branch, including one empty and one filled.
                        // For a date column, an unparseable bound throws, and the catch below
                        // returns the text built so far.
                        if (i == 0 && day_check != false )
                        {
                            sql += "(" + column_name[i] + " between cdate('" + (make_start(Convert.ToDateTime(where[(i * 2)]), "day")).ToString("u").Substring(0, 10) + "') and cdate('" + (make_end(Convert.ToDateTime(where[(i * 2) + 1]), "day")).ToString("u").Substring(0, 19) + "'))";
                        }
                        else
                        {
                            // With where {"","","3","7"}, the first column adds nothing and
                            // and_check stays 0, so the result is just "(p_num between 3 and 7) ".
                            sql += "(" + column_name[i] + " between " + where[(i * 2)] + " and " + where[(i * 2) + 1] + ") ";
                        }
                        and_check = 1;
                    }
                    else
                    {
                        sql += "";
                        // Both bounds are empty here. The flag is only set if an earlier column
                        // already wrote text.
                        if (sql != "") and_check = 1;
                    }
                }//for
            }
            catch (Exception e)
            {
                // Exceptions, such as a where array shorter than twice the column count, are
                // passed to exception. The fragment built up to that point is returned.
                exception(e.ToString());
            }

            // May return an empty string when every pair of bounds is empty.
            return sql;

        }
    }//end class
}//end namespace
