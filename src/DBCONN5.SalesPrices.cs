/*
 * Builds three report tables for a sales screen from an OLE DB database, running every query
 * through the shared command and reader objects. db_fill_office_sale_sum3 sums sales per office
 * and product over a date range. It inserts an office subtotal row whenever the office name
 * changes and ends with a grand total. The two price methods first turn a display key ("code,name"
 * or "code,name,standard,detail standard") into a record number with a scalar query. They then
 * list the newest Last_price entry per product for one office, or per office for one product.
 * Query and row errors inside the try blocks go to exception() instead of propagating, so a
 * failure yields a partial or empty table.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN5 
    {
        /// <summary>
        /// Returns one row per office/product pair with quantity, supply, tax, total, cost and
        /// profit, sorted by office then product. The two dates may arrive in either order. An
        /// empty office1 or product1 turns that range filter off. Summary rows fill only pname and
        /// the figures, and are tagged through RowError.
        /// </summary>
        public DataTable db_fill_office_sale_sum3(string date1, string date2, string office1, string office2, string product1, string product2)
        {
            xml_load();
            // The result table is created anew on each call, so rows from an earlier call are
            // never carried over.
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
            dt.Columns.Add("cost_price");
            dt.Columns.Add("profit_price");

            // If date1 is later than date2 the two are swapped, so temp1 is always the earlier day
            // and the BETWEEN below never gets an inverted range.
            DateTime temp1 = Convert.ToDateTime(date1);
            DateTime temp2 = Convert.ToDateTime(date2);
            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                temp1 = Convert.ToDateTime(date2);
                temp2 = Convert.ToDateTime(date1);
            }
            DataRow Row;
            // The d* values hold the current office's subtotal and are reset at each office break;
            // the t_d* values add up every detail row for the grand total. Prev holds the previous
            // detail row's office name and is empty before the first row.
            double dunit = 0, dsupply = 0, dtax = 0, dtotal = 0, dcost = 0, dprofit = 0;
            string Prev = "";
            double t_dunit = 0, t_dsupply = 0, t_dtax = 0, t_dtotal = 0, t_dcost = 0, t_dprofit = 0;
            try
            {
                Oledbcomm.CommandText = "SELECT DISTINCT(o_num),S1.ocode,S1.onames,p_num,S2.pcode,S2.pname,S2.pstandard,S2.pdstandard, ";
                // Sign rules by sub_type: 8 counts negative and 1 or 4 count positive. For units,
                // any other sub_type also counts positive, but supply, tax and stock treat other
                // sub_types as 0. Example: a sub_type 1 line of 5 units and 500 supply, plus a
                // sub_type 8 line of 2 units and 200 supply, gives units 3 and supply 300.
                Oledbcomm.CommandText += "SUM(IIF(sub_type in (8),unit*-1,unit)) AS units, ";
                Oledbcomm.CommandText += "SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS supply, ";
                Oledbcomm.CommandText += "SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS tax, ";
                // Cost is stock_price times the signed quantity, using the same rule as supply: 1
                // or 4 positive, 8 negative, others zero.
                Oledbcomm.CommandText += "SUM(stock_price*IIf((sub_type=8),(unit*-1),IIF((sub_type in (1,4)),unit,0))) AS stock ";
                Oledbcomm.CommandText += "FROM ((BuySell_products as S0 ";
                // Only offices with otype 2, 3 or 4 are eligible. The office range filter sits
                // inside this derived table, so an office outside the range gets no S1 match. The
                // outer WHERE o_num=S1.num then drops its sales rows, making the LEFT JOIN behave
                // as an inner join.
                Oledbcomm.CommandText += "LEFT OUTER JOIN (SELECT num,ocode,onames FROM Office where otype in (2,3,4) ";
                // OLE DB binds parameters by position, not by name. They must therefore be added
                // in the order their placeholders appear in the text: office bounds first, then
                // product bounds.
                Oledbcomm.Parameters.Clear();
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    // The string "ocode,onames" is compared lexically, so office2 must sort at or
                    // after office1 in the database's text order for any office to match.
                    Oledbcomm.CommandText += "and ocode+','+onames between @office1 and @office2 ";
                }
                Oledbcomm.CommandText += ") AS S1 ON (S1.num=S0.o_num)) ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN (SELECT num,pcode,pname,pstandard,pdstandard FROM Products ";
                if (product1 != "")
                {
                    Oledbcomm.Parameters.Add("@product1", product1);
                    Oledbcomm.Parameters.Add("@product2", product2);
                    // The same lexical range test, applied to the four product fields joined with
                    // commas; the price methods below match on this key format.
                    Oledbcomm.CommandText += "where pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2";
                }
                Oledbcomm.CommandText += ") AS S2 ON(S2.num=S0.p_num)) ";
                // Only rows with atype 2 are summed. The date range runs from make_start of the
                // earlier day to make_end of the later day, written into the text as cdate
                // literals rather than bound as parameters.
                Oledbcomm.CommandText += "where atype=2 and o_num=S1.num and p_num=S2.num and bsdate between cdate('" + make_start(temp1, "day") + "') and cdate('" + make_end(temp2, "day") + "') ";
                // Grouping on both the record numbers and the display fields gives exactly one row
                // per office/product pair.
                Oledbcomm.CommandText += "GROUP BY p_num,pcode,pname,pstandard,pdstandard,o_num,S1.num,S2.num,ocode,onames ";
                // Office-first ordering keeps each office's rows together, which the subtotal
                // break below depends on.
                Oledbcomm.CommandText += "ORDER BY S1.ocode,S1.onames,S2.pcode,S2.pname,S2.pstandard,S2.pdstandard";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // On an office name change, the finished office's subtotal row is written
                        // and its accumulators are zeroed. The new name is then tracked, all
                        // before the current detail row is added.
                        if (Prev != "" && Prev != Oledbreader["onames"].ToString())
                        {
                            Row = dt.NewRow();
                            Row.RowError = "1";
                            Row["pname"] = "(업체합계:" + Prev + ")";
                            Row["unit"] = com(dunit.ToString(), true, "unit");
                            Row["supply_price"] = com_clong(dsupply.ToString(), true);
                            Row["tax_price"] = com_clong(dtax.ToString(), true);
                            Row["total_price"] = com_clong(dtotal.ToString(), true);
                            Row["cost_price"] = com(dcost.ToString(), true, "price");
                            Row["profit_price"] = com(dprofit.ToString(), true, "price");
                            dt.Rows.Add(Row);
                            dunit = 0;
                            dsupply = 0;
                            dtax = 0;
                            dtotal = 0;
                            dcost = 0;
                            dprofit = 0;
                            Prev = Oledbreader["onames"].ToString();
                        }
                        else if (Prev == "")
                        {
                            // For the first row only, the office name is recorded without writing
                            // a subtotal.
                            Prev = Oledbreader["onames"].ToString();
                        }

                        Row = dt.NewRow();
                        Row["ocode"] = Oledbreader["ocode"];
                        Row["oname"] = Oledbreader["onames"];
                        Row["pcode"] = Oledbreader["pcode"];
                        Row["pname"] = Oledbreader["pname"];
                        Row["pstandard"] = Oledbreader["pstandard"];
                        Row["pdstandard"] = Oledbreader["pdstandard"];
                        Row["unit"] = com(Oledbreader["units"].ToString(), true, "unit");
                        Row["supply_price"] = com_clong(Oledbreader["supply"].ToString(), true);
                        Row["tax_price"] = com_clong(Oledbreader["tax"].ToString(), true);
                        // The total is supply plus tax, computed here from the two sums rather
                        // than read from the query.
                        Row["total_price"] = com_clong((Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString())).ToString(), true);
                        Row["cost_price"] = com(Oledbreader["stock"].ToString(), true, "price");
                        // With tax_add set, profit counts tax as revenue. For supply 1000, tax 100
                        // and cost 700, profit is 400 with tax_add and 300 without.
                        if (tax_add)
                        {
                            Row["profit_price"] = com((Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString()) - Convert.ToDouble(Oledbreader["stock"].ToString())).ToString(), true, "price");
                        }
                        else
                        {
                            Row["profit_price"] = com((Convert.ToDouble(Oledbreader["supply"].ToString()) - Convert.ToDouble(Oledbreader["stock"].ToString())).ToString(), true, "price");
                        }
                        dt.Rows.Add(Row);
                        // The office subtotal is updated only after the detail row is added; these
                        // six sums feed the next break or the final subtotal.
                        dunit += Convert.ToDouble(Oledbreader["units"].ToString());
                        dsupply += Convert.ToDouble(Oledbreader["supply"].ToString());
                        dtax += Convert.ToDouble(Oledbreader["tax"].ToString());
                        dtotal += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());
                        dcost += Convert.ToDouble(Oledbreader["stock"].ToString());
                        if (tax_add)
                        {
                            dprofit += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString()) - Convert.ToDouble(Oledbreader["stock"].ToString());
                        }
                        else
                        {
                            dprofit += Convert.ToDouble(Oledbreader["supply"].ToString()) - Convert.ToDouble(Oledbreader["stock"].ToString());
                        }

                        // The grand-total sums are never reset, so they cover every office.
                        t_dunit += Convert.ToDouble(Oledbreader["units"].ToString());
                        t_dsupply += Convert.ToDouble(Oledbreader["supply"].ToString());
                        t_dtax += Convert.ToDouble(Oledbreader["tax"].ToString());
                        t_dtotal += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString());
                        t_dcost += Convert.ToDouble(Oledbreader["stock"].ToString());
                        if (tax_add)
                        {
                            t_dprofit += Convert.ToDouble(Oledbreader["supply"].ToString()) + Convert.ToDouble(Oledbreader["tax"].ToString()) - Convert.ToDouble(Oledbreader["stock"].ToString());
                        }
                        else
                        {
                            t_dprofit += Convert.ToDouble(Oledbreader["supply"].ToString()) - Convert.ToDouble(Oledbreader["stock"].ToString());

                        }
                    }
                    catch (Exception exce)
                    {
                        // A failing row, such as a NULL sum that cannot convert to double, is
                        // reported here and the loop continues with the next row.
                        exception(exce.ToString());
                    }
                }
                Oledbreader.Close();
                // The last office never meets a name change, so its subtotal is written here. The
                // row count check keeps an empty result free of summary rows.
                if (dt.Rows.Count != 0)
                {
                    Row = dt.NewRow();
                    // RowError "1" tags office subtotal rows and "11" tags the grand total, which
                    // separates them from detail rows, whose RowError is left unset.
                    Row.RowError = "1";
                    Row["pname"] = "(업체합계:" + Prev + ")";
                    Row["unit"] = com(dunit.ToString(), true, "unit");
                    Row["supply_price"] = com_clong(dsupply.ToString(), true);
                    Row["tax_price"] = com_clong(dtax.ToString(), true);
                    Row["total_price"] = com_clong(dtotal.ToString(), true);
                    Row["cost_price"] = com(dcost.ToString(), true, "price");
                    Row["profit_price"] = com(dprofit.ToString(), true, "price");
                    dt.Rows.Add(Row);
                    Row = dt.NewRow();
                    Row.RowError = "11";
                    Row["pname"] = "(누계)";
                    Row["unit"] = com(t_dunit.ToString(), true, "unit");
                    Row["supply_price"] = com_clong(t_dsupply.ToString(), true);
                    Row["tax_price"] = com_clong(t_dtax.ToString(), true);
                    Row["total_price"] = com_clong(t_dtotal.ToString(), true);
                    Row["cost_price"] = com(t_dcost.ToString(), true, "price");
                    Row["profit_price"] = com(t_dprofit.ToString(), true, "price");
                    dt.Rows.Add(Row);
                }
            }
            catch (Exception exce) { exception(exce.ToString()); }
            return dt;



        }
        /// <summary>
        /// Lists Last_price entries for one office, given by its "ocode,onames" key, keeping for
        /// each product only the row that passes the newest-entry test below. The products can
        /// optionally be limited to a range of product keys.
        /// </summary>
        public DataTable db_fill_office_product_price(string product1, string product2, string office)
        {
            xml_load();
            dt = new DataTable("final");
            dt.Columns.Add("pcode");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("p_type");
            dt.Columns.Add("price");
            dt.Columns.Add("date");
            try
            {
                try
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@office", office);
                    Oledbcomm.CommandText = "select num from Office where ocode+','+onames=@office";
                    // ExecuteScalar returns null when no office matches, and calling ToString on
                    // null throws, so the catch turns a missing office into record number 0.
                    office = Oledbcomm.ExecuteScalar().ToString();
                }
                catch { office = "0"; }
                // A DBNull num converts to an empty string, which is also mapped to 0.
                if (office == "")
                {
                    office = "0";
                }
                Oledbcomm.CommandText = "SELECT p_num,pcode,pname,pstandard,pdstandard,p_type,l_price,adate FROM Last_price AS lp,Products AS p where ";
                if (product1 != "")
                {
                    // The parameters are cleared again so that only the two product bounds remain,
                    // matching the only placeholders in this query.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@product1", product1);
                    Oledbcomm.Parameters.Add("@product2", product2);
                    Oledbcomm.CommandText += "pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2 and ";
                }
                // The office number is written into the text directly; it comes from the lookup
                // above or is 0.
                Oledbcomm.CommandText += "lp.o_num=" + office;
                // A row is kept only if its adate equals the latest adate and its keyindex equals
                // the highest keyindex, both taken over the same office and product.
                Oledbcomm.CommandText += " and lp.p_num=p.num and adate=(SELECT MAX(adate) FROM Last_price where o_num=" + office + " and p_num=lp.p_num ";
                Oledbcomm.CommandText += ") and keyindex=(SELECT MAX(keyindex) FROM Last_price WHERE o_num=" + office + " and p_num=lp.p_num)";
                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow Row = dt.NewRow();
                        Row["pcode"] = Oledbreader["pcode"];
                        Row["pname"] = Oledbreader["pname"];
                        Row["pstandard"] = Oledbreader["pstandard"];
                        Row["pdstandard"] = Oledbreader["pdstandard"];
                        Row["p_type"] = Oledbreader["p_type"];
                        Row["price"] = com_clong(Oledbreader["l_price"].ToString(), true);
                        // Ordinal 7 is adate in the SELECT list. The "u" format starts with
                        // yyyy-MM-dd, and Substring keeps just those ten characters.
                        Row["date"] = Oledbreader.GetDateTime(7).ToString("u").Substring(0, 10);
                        dt.Rows.Add(Row);
                    }
                    catch (Exception exce) { exception(exce.ToString()); }
                }
                Oledbreader.Close();
            }
            catch (Exception exce) { exception(exce.ToString()); }
            return dt;
        }
        /// <summary>
        /// Works like the method above with the roles swapped: one product, given by its four-field
        /// key, against a range of office keys. It lists the newest price recorded for each office.
        /// </summary>
        public DataTable db_fill_product_office_price(string product1, string office1, string office2)
        {
            xml_load();
            dt = new DataTable("final");
            dt.Columns.Add("ocode");
            dt.Columns.Add("oname");
            dt.Columns.Add("o_type");
            dt.Columns.Add("price");
            dt.Columns.Add("date");
            try
            {
                try
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@product1", product1);
                    Oledbcomm.CommandText = "select num from Products where pcode+','+pname+','+pstandard+','+pdstandard=@product1";
                    // As with the office lookup, a missing product makes ToString on the null
                    // scalar throw, and the product number becomes 0.
                    product1 = Oledbcomm.ExecuteScalar().ToString();
                }
                catch { product1 = "0"; }
                if (product1 == "")
                {
                    product1 = "0";
                }
                // Last_price and Office are joined implicitly through lp.o_num=o.num further down.
                Oledbcomm.CommandText = "SELECT o_num,ocode,onames,p_type,l_price,adate FROM Last_price AS lp,Office AS o where ";
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    Oledbcomm.CommandText += "ocode+','+onames between @office1 and @office2 and ";
                }
                Oledbcomm.CommandText += "lp.p_num=" + product1;
                Oledbcomm.CommandText += " and lp.o_num=o.num and adate=(SELECT MAX(adate) FROM Last_price where p_num=" + product1 + " and o_num=lp.o_num ";
                // The same latest-adate and highest-keyindex test, now taken per office for the
                // chosen product.
                Oledbcomm.CommandText += ") and keyindex=(SELECT MAX(keyindex) FROM Last_price WHERE p_num=" + product1 + " and o_num=lp.o_num)";
                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow Row = dt.NewRow();
                        Row["ocode"] = Oledbreader["ocode"];
                        Row["oname"] = Oledbreader["onames"];
                        // The p_type value from Last_price is shown under the o_type column.
                        Row["o_type"] = Oledbreader["p_type"];
                        Row["price"] = com_clong(Oledbreader["l_price"].ToString(), true);
                        // Ordinal 5 is adate in this SELECT list, trimmed to its yyyy-MM-dd part
                        // as above.
                        Row["date"] = Oledbreader.GetDateTime(5).ToString("u").Substring(0, 10);
                        dt.Rows.Add(Row);
                    }
                    catch (Exception exce) { exception(exce.ToString()); }
                }
                Oledbreader.Close();
            }
            catch (Exception exce) { exception(exce.ToString()); }

            return dt;
        }

    }
}
