/*
 * Builds three sales summary tables from the BuySell_Products records with atype 2 whose bsdate
 * falls in a date range. The first is per product, with product subtotals. The second is per
 * product and office, with standard and product subtotals. The third is per office. Each method
 * puts a new DataTable in the shared dt field, composes Access-style SQL on the shared Oledbcomm,
 * and reads it through the shared Oledbreader. It then walks the ordered records, keeping running
 * sums that are written out as labelled subtotal rows whenever a break key changes. In the SQL,
 * sub_type 8 counts negatively, and sub_types 1 and 4 count positively in the amounts. Subtotal
 * and total rows carry RowError strings of one to three "1" characters for their level.
 */
namespace selvalin
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Data.OleDb;

    public partial class DBCONN5
    {
        /// <summary>
        /// Returns one detail row per listed product and a subtotal row after each run of records
        /// sharing a pcode. A grand total row ends the table. date1 and date2 go through
        /// Convert.ToDateTime before the try block, so text that does not parse as a date throws to
        /// the caller instead of being reported through exception.
        /// </summary>
        public DataTable Db_fill_product_sale_sum(string date1, string date2, string product1, string product2)
        {
            xml_load();
            string cmdText = "";
            // Columns added by name only are of type string, so every value stored below,
            // including raw reader values, is kept as text.
            this.dt = new DataTable("final");
            this.dt.Columns.Add("pcode");
            this.dt.Columns.Add("pname");
            this.dt.Columns.Add("pstandard");
            this.dt.Columns.Add("pdstandard");
            this.dt.Columns.Add("unit");
            this.dt.Columns.Add("supply_price");
            this.dt.Columns.Add("tax_price");
            this.dt.Columns.Add("total_price");
            this.dt.Columns.Add("cost_price");
            this.dt.Columns.Add("profit_price");
            // The two dates are ordered so the range is never inverted. If date1 is later than
            // date2, startDate comes from date2 and endDate from date1.
            DateTime startDate = Convert.ToDateTime(date1);
            DateTime endDate = Convert.ToDateTime(date2);
            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                startDate = Convert.ToDateTime(date2);
                endDate = Convert.ToDateTime(date1);
            }
            // The prod accumulators hold the current pcode run and are reset at each break. The
            // sum accumulators cover the whole report and are never reset.
            double prodUnit = 0.0;
            double prodSupply = 0.0;
            double prodTax = 0.0;
            double prodTotal = 0.0;
            double prodCost = 0.0;
            double prodProfit = 0.0;
            double sumUnit = 0.0;
            double sumSupply = 0.0;
            double sumTax = 0.0;
            double sumTotal = 0.0;
            double sumCost = 0.0;
            double sumProfit = 0.0;
            // pcode and pname hold the key and label of the run being summed. An empty pcode means
            // no record has been listed yet.
            string pcode = "";
            string pname = "";
            try
            {
                cmdText = "SELECT P.num,pcode,pname,pstandard,pdstandard, ";
                cmdText = cmdText + "IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";
                cmdText = cmdText + "IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";
                cmdText = cmdText + "IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2, ";
                cmdText = cmdText + "IIf(IsNull(S2.stock2),0,S2.stock2) AS stocks2 ";
                cmdText = cmdText + "FROM   ( Products AS P ";
                cmdText = cmdText + "LEFT OUTER JOIN ";
                // Per product, units count positively except for sub_type 8, which subtracts. Take
                // one sub_type 1 record with unit 5 and supply_price 1000 and one sub_type 8
                // record with unit 2 and supply_price 400. They give uni2 = 3 and sprice2 = 600.
                // Any other sub_type adds its units but nothing to the amounts.
                cmdText = cmdText + "(SELECT p_num, SUM(IIF(sub_type in (8),unit*-1,unit)) AS uni2, ";
                cmdText = cmdText + "SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS sprice2, ";
                cmdText = cmdText + "SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS tprice2, ";
                // Cost is stock_price times a signed quantity. That quantity is unit for sub_types
                // 1 and 4, minus unit for 8, and 0 otherwise. So 5 units at stock_price 150 with 2
                // returned at 150 give 450.
                cmdText = cmdText + "SUM(stock_price*IIf((sub_type=8),(unit*-1),IIF((sub_type in (1,4)),unit,0))) AS stock2 ";
                cmdText = cmdText + "FROM    BuySell_Products AS S2 ";
                cmdText = cmdText + "WHERE atype=2";
                // The dates are inserted as literal text inside cdate rather than as parameters,
                // so they take up no parameter slot.
                cmdText = cmdText + " AND (bsdate between cdate('" + this.make_start(startDate, "day") + "') and cdate('" + this.make_end(endDate, "day") + "')) ";
                cmdText = cmdText + "GROUP BY p_num ";
                cmdText = cmdText + ")  AS S2 ON(P.num = S2.p_num)) ";
                // This WHERE drops products with no aggregate row, so only products with records
                // in the range reach the loop. The IIf wrappers above then see values that are not
                // null.
                cmdText = cmdText + " where not IsNull(S2.uni2) and not IsNull(S2.sprice2) and not IsNull(S2.tprice2) and not IsNull(S2.stock2) ";
                // The range filter compares the comma-joined text of code, name and both standards
                // with BETWEEN, so it follows string ordering. Parameters are added only when a
                // range is given. OleDb binds them by position, so @product1 must precede
                // @product2.
                if (product1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@product1", product1);
                    this.Oledbcomm.Parameters.Add("@product2", product2);
                    cmdText = cmdText + "and pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2 ";
                }
                // Ordering by pcode first keeps records with the same pcode next to each other.
                // The break test below depends on that.
                cmdText = cmdText + "order by pcode,pname,pstandard,pdstandard";
                this.Oledbcomm.CommandText = cmdText;
                // The reader is kept in a field and closed after the loop.
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        // A product is listed when its quantity or its supply is nonzero. The
                        // values are compared as text against "0". Skipped products add nothing to
                        // any subtotal or to the grand total.
                        if ((this.Oledbreader["units2"].ToString() != "0") || (this.Oledbreader["sprices2"].ToString() != "0"))
                        {
                            DataRow row;
                            // On a new pcode, the previous run's subtotal is written, labelled
                            // with the previous pname. Then the new key is taken and the run sums
                            // are reset. The current record is added afterwards, so it opens the
                            // new run.
                            if ((pcode != "") && (pcode != this.Oledbreader["pcode"].ToString()))
                            {
                                row = this.dt.NewRow();
                                // RowError "1" tags a product subtotal in this table, and "11"
                                // tags the grand total.
                                row.RowError = "1";
                                row["pstandard"] = "(품목합계:" + pname + ")";
                                row["unit"] = this.com(prodUnit.ToString(), true, "unit");
                                row["supply_price"] = this.com_clong(prodSupply.ToString(), true);
                                row["tax_price"] = this.com_clong(prodTax.ToString(), true);
                                row["total_price"] = this.com_clong(prodTotal.ToString(), true);
                                row["cost_price"] = this.com(prodCost.ToString(), true, "price");
                                row["profit_price"] = this.com(prodProfit.ToString(), true, "price");
                                this.dt.Rows.Add(row);
                                pcode = this.Oledbreader["pcode"].ToString();
                                pname = this.Oledbreader["pname"].ToString();
                                prodUnit = 0.0;
                                prodSupply = 0.0;
                                prodTax = 0.0;
                                prodTotal = 0.0;
                                prodCost = 0.0;
                                prodProfit = 0.0;
                            }
                            else if (pcode == "")
                            {
                                // The first listed record only sets the key and label, because
                                // there is no earlier run to close.
                                pcode = this.Oledbreader["pcode"].ToString();
                                pname = this.Oledbreader["pname"].ToString();
                            }
                            // Detail row: the identifying columns are copied from the reader, and
                            // the amounts are formatted through com and com_clong.
                            row = this.dt.NewRow();
                            row["pcode"] = this.Oledbreader["pcode"];
                            row["pname"] = this.Oledbreader["pname"];
                            row["pstandard"] = this.Oledbreader["pstandard"];
                            row["pdstandard"] = this.Oledbreader["pdstandard"];
                            row["unit"] = this.com(this.Oledbreader["units2"].ToString(), true, "unit");
                            row["supply_price"] = this.com_clong(this.Oledbreader["sprices2"].ToString(), true);
                            row["tax_price"] = this.com_clong(this.Oledbreader["tprices2"].ToString(), true);
                            // The total is supply plus tax, added as doubles and turned back to
                            // text for formatting. For example, 600 and 60 give 660.
                            row["total_price"] = this.com_clong((Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())).ToString(), true);
                            row["cost_price"] = this.com(this.Oledbreader["stocks2"].ToString(), true, "price");
                            // With tax_add set, profit is supply plus tax minus cost, otherwise
                            // supply minus cost. For example, supply 1000, tax 100 and cost 700
                            // give 400 with tax_add and 300 without.
                            if (this.tax_add)
                            {
                                row["profit_price"] = this.com((((Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString()))).ToString(), true, "price");
                            }
                            else
                            {
                                row["profit_price"] = this.com(((Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString()))).ToString(), true, "price");
                            }
                            this.dt.Rows.Add(row);
                            // The same figures go into the run sums and the grand sums, using the
                            // same profit rule as the detail row, so subtotals and the total agree
                            // with the listed rows.
                            prodUnit += Convert.ToDouble(this.Oledbreader["units2"].ToString());
                            prodSupply += Convert.ToDouble(this.Oledbreader["sprices2"].ToString());
                            prodTax += Convert.ToDouble(this.Oledbreader["tprices2"].ToString());
                            prodTotal += Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString());
                            prodCost += Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            if (this.tax_add)
                            {
                                prodProfit += (Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            }
                            else
                            {
                                prodProfit += Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            }
                            sumUnit += Convert.ToDouble(this.Oledbreader["units2"].ToString());
                            sumSupply += Convert.ToDouble(this.Oledbreader["sprices2"].ToString());
                            sumTax += Convert.ToDouble(this.Oledbreader["tprices2"].ToString());
                            sumTotal += Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString());
                            sumCost += Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            if (this.tax_add)
                            {
                                sumProfit += (Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            }
                            else
                            {
                                sumProfit += Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure while handling one record is passed to exception, and the loop
                        // goes on with the next record.
                        this.exception(exception.ToString());
                    }
                }
                this.Oledbreader.Close();
                // The last run is still open after the loop, so its subtotal is written here,
                // followed by the grand total. Both are written only when something was listed, so
                // an empty range returns the columns with no rows. For records A, A, B the rows
                // are A, A, subtotal A, B, subtotal B, total.
                if (this.dt.Rows.Count != 0)
                {
                    DataRow totalRow = this.dt.NewRow();
                    totalRow.RowError = "1";
                    totalRow["pstandard"] = "(품목합계:" + pname + ")";
                    totalRow["unit"] = this.com(prodUnit.ToString(), true, "unit");
                    totalRow["supply_price"] = this.com_clong(prodSupply.ToString(), true);
                    totalRow["tax_price"] = this.com_clong(prodTax.ToString(), true);
                    totalRow["total_price"] = this.com_clong(prodTotal.ToString(), true);
                    totalRow["cost_price"] = this.com(prodCost.ToString(), true, "price");
                    totalRow["profit_price"] = this.com(prodProfit.ToString(), true, "price");
                    this.dt.Rows.Add(totalRow);
                    totalRow = this.dt.NewRow();
                    totalRow.RowError = "11";
                    totalRow["pstandard"] = "(누계)";
                    totalRow["unit"] = this.com(sumUnit.ToString(), true, "unit");
                    totalRow["supply_price"] = this.com_clong(sumSupply.ToString(), true);
                    totalRow["tax_price"] = this.com_clong(sumTax.ToString(), true);
                    totalRow["total_price"] = this.com_clong(sumTotal.ToString(), true);
                    totalRow["cost_price"] = this.com(sumCost.ToString(), true, "price");
                    totalRow["profit_price"] = this.com(sumProfit.ToString(), true, "price");
                    this.dt.Rows.Add(totalRow);
                }
                return this.dt;
            }
            catch (Exception exception2)
            {
                // A failure in the query or outside the per-record handler is reported, and dt is
                // returned as far as it was filled.
                this.exception(exception2.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Returns one detail row per product and office pair. Subtotals are nested in two levels:
        /// a standard subtotal within each product and a product subtotal, followed by a grand
        /// total. The office range filters the records, and the product range filters the products.
        /// </summary>
        public DataTable Db_fill_product_sale_sum2(string date1, string date2, string product1, string product2, string office1, string office2)
        {
            xml_load();
            // Lets the Windows Forms message loop process pending messages before the query runs.
            Application.DoEvents();
            this.dt = new DataTable("final");
            this.dt.Columns.Add("pcode");
            this.dt.Columns.Add("pname");
            this.dt.Columns.Add("pstandard");
            this.dt.Columns.Add("pdstandard");
            this.dt.Columns.Add("ocode");
            this.dt.Columns.Add("oname");
            this.dt.Columns.Add("unit");
            this.dt.Columns.Add("supply_price");
            this.dt.Columns.Add("tax_price");
            this.dt.Columns.Add("total_price");
            this.dt.Columns.Add("cost_price");
            this.dt.Columns.Add("profit_price");
            // A single row variable is reused for detail, subtotal and total rows.
            DataRow row;
            DateTime startDate = Convert.ToDateTime(date1);
            DateTime endDate = Convert.ToDateTime(date2);
            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                startDate = Convert.ToDateTime(date2);
                endDate = Convert.ToDateTime(date1);
            }
            double prodUnit = 0.0;
            double prodSupply = 0.0;
            double prodTax = 0.0;
            double prodTotal = 0.0;
            double prodCost = 0.0;
            double prodProfit = 0.0;
            double sumUnit = 0.0;
            double sumSupply = 0.0;
            double sumTax = 0.0;
            double sumTotal = 0.0;
            double sumCost = 0.0;
            double sumProfit = 0.0;
            // The std accumulators sum the current pstandard within the current product. They are
            // reset whenever the standard or the product changes.
            double stdUnit = 0.0;
            double stdSupply = 0.0;
            double stdTax = 0.0;
            double stdTotal = 0.0;
            double stdCost = 0.0;
            double stdProfit = 0.0;
            // pname and pstandard are the break keys. pcode is not tracked here.
            string pstandard = "";
            string pname = "";
            try
            {
                // Reads the raw records joined to their product and office, aggregated to one row
                // per product and office. The signed sums follow the same rules as the per-product
                // query above.
                this.Oledbcomm.CommandText = "SELECT DISTINCT(p_num),S1.pcode,S1.pname,S1.pstandard,S1.pdstandard,o_num,S2.ocode,S2.onames,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "SUM(IIF(sub_type in (8),unit*-1,unit)) AS units,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS supply,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS tax,";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "SUM(stock_price*IIf((sub_type=8),(unit*-1),IIF((sub_type in (1,4)),unit,0))) AS stock ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "FROM ((BuySell_products as S0 ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT OUTER JOIN (SELECT num,pcode,pname,pstandard,pdstandard FROM Products ";
                // Parameters are cleared on every call here. Product parameters, then office
                // parameters, are appended in the same order as their placeholders appear in the
                // text.
                this.Oledbcomm.Parameters.Clear();
                if (product1 != "")
                {
                    this.Oledbcomm.Parameters.Add("@product1", product1);
                    this.Oledbcomm.Parameters.Add("@product2", product2);
                    // The product filter sits inside the S1 subquery. Records for products outside
                    // the range get null S1 columns, and the p_num=S1.num condition below then
                    // drops them.
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "where pcode+','+pname+','+pstandard+','+pdstandard between @product1 and @product2 ";
                }
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + ") AS S1 ON (S1.num=S0.p_num)) ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "LEFT OUTER JOIN (SELECT num,ocode,onames FROM Office ";
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + ") AS S2 ON(S2.num=S0.o_num)) ";
                // command refers to the same object as Oledbcomm, so appending to its text extends
                // the same query.
                OleDbCommand command = this.Oledbcomm;
                command.CommandText = command.CommandText + "where atype=2 and p_num=S1.num and bsdate between cdate('" + this.make_start(startDate, "day") + "') and cdate('" + this.make_end(endDate, "day") + "') ";
                if (office1 != "")
                {
                    // The office placeholders come after the product ones in the text. Since OleDb
                    // binds by position, these must be added after the product pair.
                    this.Oledbcomm.Parameters.Add("@office1", office1);
                    this.Oledbcomm.Parameters.Add("@office2", office2);
                    this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + " and S2.ocode+','+S2.onames between @office1 and @office2 ";
                }
                // Every selected column that is not aggregated is grouped, giving one row per
                // product and office combination.
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "GROUP BY p_num,pcode,pname,pstandard,pdstandard,o_num,S1.num,S2.num,ocode,onames ";
                // The loop detects breaks on pname and pstandard. It relies on this ordering to
                // keep records with equal names and standards next to each other.
                this.Oledbcomm.CommandText = this.Oledbcomm.CommandText + "ORDER BY S1.pcode,S1.pname,S1.pstandard,S1.pdstandard,S2.ocode,S2.onames";
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        // pname being non-empty serves as the "a row has already been read" flag
                        // for both levels. The standard check runs before the product check so
                        // that a standard subtotal is always written ahead of the product subtotal
                        // it belongs to; a new product closes its last standard too.
                        if ((pname != "") && (pstandard != this.Oledbreader["pstandard"].ToString() || pname != this.Oledbreader["pname"].ToString()))
                        {
                            // Take records Bolt/M6/X, Bolt/M6/Y, Bolt/M8/X, Nut/M6/X. They produce
                            // X, Y, standard M6 subtotal, X, standard M8 subtotal, product Bolt
                            // subtotal, and Nut X. The M6 and Nut subtotals and the grand total
                            // are written after the loop.
                            row = this.dt.NewRow();
                            row.RowError = "1";
                            // Subtotal labels go in the oname column, and the product columns of
                            // subtotal rows stay empty.
                            row["oname"] = "(규격합계:" + pstandard + ")";
                            row["unit"] = this.com(stdUnit.ToString(), true, "unit");
                            row["supply_price"] = this.com_clong(stdSupply.ToString(), true);
                            row["tax_price"] = this.com_clong(stdTax.ToString(), true);
                            row["total_price"] = this.com_clong(stdTotal.ToString(), true);
                            row["cost_price"] = this.com(stdCost.ToString(), true, "price");
                            row["profit_price"] = this.com(stdProfit.ToString(), true, "price");
                            this.dt.Rows.Add(row);
                            stdUnit = 0.0;
                            stdSupply = 0.0;
                            stdTax = 0.0;
                            stdTotal = 0.0;
                            stdCost = 0.0;
                            stdProfit = 0.0;
                            // Only the standard key moves here. pname is still the old value, so
                            // the product test below can still see the change.
                            pstandard = this.Oledbreader["pstandard"].ToString();
                        }
                        else if (pstandard == "")
                        {
                            // The first record sets the standard key without writing a subtotal.
                            pstandard = this.Oledbreader["pstandard"].ToString();
                        }
                        // A new pname also closes the product, and its standard was already closed
                        // above. RowError "11" marks the product level.
                        if ((pname != "") && (pname != this.Oledbreader["pname"].ToString()))
                        {
                            row = this.dt.NewRow();
                            row.RowError = "11";
                            row["oname"] = "(품목합계:" + pname + ")";
                            row["unit"] = this.com(prodUnit.ToString(), true, "unit");
                            row["supply_price"] = this.com_clong(prodSupply.ToString(), true);
                            row["tax_price"] = this.com_clong(prodTax.ToString(), true);
                            row["total_price"] = this.com_clong(prodTotal.ToString(), true);
                            row["cost_price"] = this.com(prodCost.ToString(), true, "price");
                            row["profit_price"] = this.com(prodProfit.ToString(), true, "price");
                            this.dt.Rows.Add(row);
                            prodUnit = 0.0;
                            prodSupply = 0.0;
                            prodTax = 0.0;
                            prodTotal = 0.0;
                            prodCost = 0.0;
                            prodProfit = 0.0;
                            // Both keys are taken from the new record, so the next record is
                            // compared with the new product's first standard.
                            pname = this.Oledbreader["pname"].ToString();
                            pstandard = this.Oledbreader["pstandard"].ToString();
                        }
                        else if (pname == "")
                        {
                            pname = this.Oledbreader["pname"].ToString();
                            pstandard = this.Oledbreader["pstandard"].ToString();
                        }
                        // Product columns are stored as text through ToString, while the office
                        // code and name are stored as the raw reader values.
                        row = this.dt.NewRow();
                        row["pcode"] = this.Oledbreader["pcode"].ToString();
                        row["pname"] = this.Oledbreader["pname"].ToString();
                        row["pstandard"] = this.Oledbreader["pstandard"].ToString();
                        row["pdstandard"] = this.Oledbreader["pdstandard"].ToString();
                        row["ocode"] = this.Oledbreader["ocode"];
                        row["oname"] = this.Oledbreader["onames"];
                        row["unit"] = this.com(this.Oledbreader["units"].ToString(), true, "unit");
                        row["supply_price"] = this.com_clong(this.Oledbreader["supply"].ToString(), true);
                        row["tax_price"] = this.com_clong(this.Oledbreader["tax"].ToString(), true);
                        // The total per record is supply plus tax, and profit follows tax_add as
                        // in the per-product method.
                        row["total_price"] = this.com_clong((Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString())).ToString(), true);
                        row["cost_price"] = this.com(this.Oledbreader["stock"].ToString(), true, "price");
                        if (this.tax_add)
                        {
                            row["profit_price"] = this.com((((Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString())) - Convert.ToDouble(this.Oledbreader["stock"].ToString()))).ToString(), true, "price");
                        }
                        else
                        {
                            row["profit_price"] = this.com(((Convert.ToDouble(this.Oledbreader["supply"].ToString()) - Convert.ToDouble(this.Oledbreader["stock"].ToString()))).ToString(), true, "price");
                        }
                        this.dt.Rows.Add(row);
                        // Each record feeds three accumulator sets: product, grand and standard.
                        // This keeps every level's sum equal to the detail rows beneath it.
                        prodUnit += Convert.ToDouble(this.Oledbreader["units"].ToString());
                        prodSupply += Convert.ToDouble(this.Oledbreader["supply"].ToString());
                        prodTax += Convert.ToDouble(this.Oledbreader["tax"].ToString());
                        prodTotal += Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString());
                        prodCost += Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        if (this.tax_add)
                        {
                            prodProfit += (Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString())) - Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        }
                        else
                        {
                            prodProfit += Convert.ToDouble(this.Oledbreader["supply"].ToString()) - Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        }
                        sumUnit += Convert.ToDouble(this.Oledbreader["units"].ToString());
                        sumSupply += Convert.ToDouble(this.Oledbreader["supply"].ToString());
                        sumTax += Convert.ToDouble(this.Oledbreader["tax"].ToString());
                        sumTotal += Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString());
                        sumCost += Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        if (this.tax_add)
                        {
                            sumProfit += (Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString())) - Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        }
                        else
                        {
                            sumProfit += Convert.ToDouble(this.Oledbreader["supply"].ToString()) - Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        }
                        stdUnit += Convert.ToDouble(this.Oledbreader["units"].ToString());
                        stdSupply += Convert.ToDouble(this.Oledbreader["supply"].ToString());
                        stdTax += Convert.ToDouble(this.Oledbreader["tax"].ToString());
                        stdTotal += Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString());
                        stdCost += Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        if (this.tax_add)
                        {
                            stdProfit += (Convert.ToDouble(this.Oledbreader["supply"].ToString()) + Convert.ToDouble(this.Oledbreader["tax"].ToString())) - Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        }
                        else
                        {
                            stdProfit += Convert.ToDouble(this.Oledbreader["supply"].ToString()) - Convert.ToDouble(this.Oledbreader["stock"].ToString());
                        }
                    }
                    catch (Exception exception)
                    {
                        // A record that fails is reported, and reading continues with the next
                        // one.
                        this.exception(exception.ToString());
                    }
                }
                this.Oledbreader.Close();
                // After the loop, the open standard and product are closed, then the grand total
                // is written. RowError values "1", "11" and "111" mark the three levels. None of
                // these rows are written when no record was listed.
                if (this.dt.Rows.Count != 0)
                {
                    row = this.dt.NewRow();
                    row.RowError = "1";
                    row["oname"] = "(규격합계:" + pstandard + ")";
                    row["unit"] = this.com(stdUnit.ToString(), true, "unit");
                    row["supply_price"] = this.com_clong(stdSupply.ToString(), true);
                    row["tax_price"] = this.com_clong(stdTax.ToString(), true);
                    row["total_price"] = this.com_clong(stdTotal.ToString(), true);
                    row["cost_price"] = this.com(stdCost.ToString(), true, "price");
                    row["profit_price"] = this.com(stdProfit.ToString(), true, "price");
                    this.dt.Rows.Add(row);
                    row = this.dt.NewRow();
                    row.RowError = "11";
                    row["oname"] = "(품목합계:" + pname + ")";
                    row["unit"] = this.com(prodUnit.ToString(), true, "unit");
                    row["supply_price"] = this.com_clong(prodSupply.ToString(), true);
                    row["tax_price"] = this.com_clong(prodTax.ToString(), true);
                    row["total_price"] = this.com_clong(prodTotal.ToString(), true);
                    row["cost_price"] = this.com(prodCost.ToString(), true, "price");
                    row["profit_price"] = this.com(prodProfit.ToString(), true, "price");
                    this.dt.Rows.Add(row);
                    row = this.dt.NewRow();
                    row.RowError = "111";
                    row["oname"] = "(누계)";
                    row["unit"] = this.com(sumUnit.ToString(), true, "unit");
                    row["supply_price"] = this.com_clong(sumSupply.ToString(), true);
                    row["tax_price"] = this.com_clong(sumTax.ToString(), true);
                    row["total_price"] = this.com_clong(sumTotal.ToString(), true);
                    row["cost_price"] = this.com(sumCost.ToString(), true, "price");
                    row["profit_price"] = this.com(sumProfit.ToString(), true, "price");
                    this.dt.Rows.Add(row);
                }
                return this.dt;
            }
            catch (Exception exception2)
            {
                // Query failures are reported, and whatever dt holds is returned.
                this.exception(exception2.ToString());
            }
            return this.dt;
        }

        /// <summary>
        /// Returns one row per office with sales figures in the range, followed by a grand total
        /// row. The column names here are shorter than in the product tables.
        /// </summary>
        public DataTable db_fill_office_sale_sum2(string date1, string date2, string office1, string office2)
        {
            xml_load();
            string cmdText = "";
            this.dt = new DataTable("final");
            this.dt.Columns.Add("ocode");
            this.dt.Columns.Add("oname");
            this.dt.Columns.Add("unit");
            this.dt.Columns.Add("supply");
            this.dt.Columns.Add("tax");
            this.dt.Columns.Add("total");
            this.dt.Columns.Add("cost");
            this.dt.Columns.Add("profit");
            DateTime startDate = Convert.ToDateTime(date1);
            DateTime endDate = Convert.ToDateTime(date2);
            if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
            {
                startDate = Convert.ToDateTime(date2);
                endDate = Convert.ToDateTime(date1);
            }
            double sumUnit = 0.0;
            double sumSupply = 0.0;
            double sumTax = 0.0;
            double sumTotal = 0.0;
            double sumCost = 0.0;
            double sumProfit = 0.0;
            try
            {
                // Every office is left joined to its signed sums, and IIf turns offices without
                // records into zeros. There is no WHERE on nulls here, so all offices in range
                // reach the loop.
                cmdText = "SELECT O.num,ocode,onames, ";
                cmdText = cmdText + "IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";
                cmdText = cmdText + "IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";
                cmdText = cmdText + "IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2, ";
                cmdText = cmdText + "IIf(IsNull(S2.stock2),0,S2.stock2) AS stocks2 ";
                cmdText = cmdText + "FROM   ( Office AS O ";
                cmdText = cmdText + "LEFT OUTER JOIN ";
                cmdText = cmdText + "(SELECT o_num, SUM(IIF(sub_type in (8),unit*-1,unit)) AS uni2, ";
                cmdText = cmdText + "SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS sprice2, ";
                cmdText = cmdText + "SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS tprice2, ";
                cmdText = cmdText + "SUM(stock_price*IIf((sub_type=8),(unit*-1),IIF((sub_type in (1,4)),unit,0))) AS stock2 ";
                cmdText = cmdText + "FROM    BuySell_Products AS S2 ";
                cmdText = cmdText + "WHERE atype=2";
                // The dates are inlined as text, as in the product query, so only the office range
                // uses parameters.
                cmdText = cmdText + " AND (bsdate between cdate('" + this.make_start(startDate, "day") + "') and cdate('" + this.make_end(endDate, "day") + "')) ";
                cmdText = cmdText + "GROUP BY o_num ";
                cmdText = cmdText + ")  AS S2 ON(O.num = S2.o_num))";
                // The office filter compares the text of ocode and onames joined by a comma. Its
                // two parameters are bound by position.
                if (office1 != "")
                {
                    this.Oledbcomm.Parameters.Clear();
                    this.Oledbcomm.Parameters.Add("@office1", office1);
                    this.Oledbcomm.Parameters.Add("@office2", office2);
                    cmdText = cmdText + " where ocode+','+onames between @office1 and @office2 ";
                }
                cmdText = cmdText + " order by ocode,onames";
                this.Oledbcomm.CommandText = cmdText;
                this.Oledbreader = this.Oledbcomm.ExecuteReader();
                while (this.Oledbreader.Read())
                {
                    try
                    {
                        // An office is skipped when both its quantity and its tax read as the text
                        // "0". An office with no records has all zeros and is therefore left out.
                        if ((this.Oledbreader["units2"].ToString() != "0") || (this.Oledbreader["tprices2"].ToString() != "0"))
                        {
                            DataRow row = this.dt.NewRow();
                            row["ocode"] = this.Oledbreader["ocode"];
                            row["oname"] = this.Oledbreader["onames"];
                            row["unit"] = this.com(this.Oledbreader["units2"].ToString(), true, "unit");
                            row["supply"] = this.com_clong(this.Oledbreader["sprices2"].ToString(), true);
                            row["tax"] = this.com_clong(this.Oledbreader["tprices2"].ToString(), true);
                            row["total"] = this.com_clong((Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())).ToString(), true);
                            row["cost"] = this.com(this.Oledbreader["stocks2"].ToString(), true, "price");
                            if (this.tax_add)
                            {
                                row["profit"] = this.com((((Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString()))).ToString(), true, "price");
                            }
                            else
                            {
                                row["profit"] = this.com(((Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString()))).ToString(), true, "price");
                            }
                            // The row is listed only if its formatted unit or total is not "0".
                            // The sums below still take the record's figures even when this check
                            // leaves the row out.
                            if ((row["unit"].ToString() != "0") || (row["total"].ToString() != "0"))
                            {
                                this.dt.Rows.Add(row);
                            }
                            // The grand sums use the same supply, tax and profit rules as the
                            // detail row above.
                            sumUnit += Convert.ToDouble(this.Oledbreader["units2"].ToString());
                            sumSupply += Convert.ToDouble(this.Oledbreader["sprices2"].ToString());
                            sumTax += Convert.ToDouble(this.Oledbreader["tprices2"].ToString());
                            sumTotal += Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString());
                            sumCost += Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            if (this.tax_add)
                            {
                                sumProfit += (Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) + Convert.ToDouble(this.Oledbreader["tprices2"].ToString())) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            }
                            else
                            {
                                sumProfit += Convert.ToDouble(this.Oledbreader["sprices2"].ToString()) - Convert.ToDouble(this.Oledbreader["stocks2"].ToString());
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failing record is reported, and the loop goes on.
                        this.exception(exception.ToString());
                    }
                }
                this.Oledbreader.Close();
                // The total row is added only when at least one office was listed. RowError "1" is
                // the grand total here, because this table has no subtotal level.
                if (this.dt.Rows.Count != 0)
                {
                    DataRow totalRow = this.dt.NewRow();
                    totalRow.RowError = "1";
                    totalRow["oname"] = "(누계)";
                    totalRow["unit"] = this.com(sumUnit.ToString(), true, "unit");
                    totalRow["supply"] = this.com_clong(sumSupply.ToString(), true);
                    totalRow["tax"] = this.com_clong(sumTax.ToString(), true);
                    totalRow["total"] = this.com_clong(sumTotal.ToString(), true);
                    totalRow["cost"] = this.com(sumCost.ToString(), true, "price");
                    totalRow["profit"] = this.com(sumProfit.ToString(), true, "price");
                    this.dt.Rows.Add(totalRow);
                }
                return this.dt;
            }
            catch (Exception exception2)
            {
                // Query failures are reported, and dt is returned in whatever state it reached.
                this.exception(exception2.ToString());
            }
            return this.dt;
        }
    }
}
