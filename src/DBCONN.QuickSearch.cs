/*
 * Stores and reads order and quote records, posts and reverses assembly (bill-of-materials) stock
 * movements, and runs the substring lookups behind the quick-search code fields. All of it goes
 * through the OLE DB command, reader and adapter kept on the shared DBCONN instance. The shared
 * keyindex field carries the current record key between calls. ord_add and ord_update set it
 * before ord_product_add attaches line rows, and the BOM methods read it, so the caller must set
 * it first. Each method reuses the one command object, clearing or replacing its parameters and
 * text, so one call must finish before the next begins. Failures are passed to exception() and not
 * rethrown, so callers get empty or partly filled results instead of an error.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN
    {
        // Appear와Ord DB 관련
        #region  Appear, Ord DB 관련
        public void ord_add(Int64 num, Int32 d_type, String o_num, String total_price, Int32 amount_option, String amount, String t_date, string title, string enddate, string validate, string etcorder)
        {//한 줄씩 db에 입력
            String sqlstr = "";
            try
            {
                // Parameters left over from an earlier call would be bound to this command's
                // placeholders, so the list is emptied first.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@a_date", t_date);
                // d_type is an Int32, so writing it into the text cannot change the shape of the
                // SQL; the date string stays a parameter.
                Oledbcomm.CommandText = "insert into Appear_ord(a_type,a_date) values(" + d_type + ",@a_date)";
                Oledbcomm.ExecuteNonQuery();
                // @@IDENTITY gives the last autonumber created on this connection, so it has to
                // run right after the insert above, with no other insert in between.
                Oledbcomm.CommandText = "select @@IDENTITY";
                keyindex = ConvertInt64(Oledbcomm.ExecuteScalar());

                // OLE DB binds parameters by position, not by name, so these Add calls must stay
                // in the same order as the placeholders in the values list.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@total_price", total_price);
                Oledbcomm.Parameters.Add("@amount", amount);
                Oledbcomm.Parameters.Add("@office", o_num);
                Oledbcomm.Parameters.Add("@title", title);
                Oledbcomm.Parameters.Add("@enddate", enddate);
                Oledbcomm.Parameters.Add("@validate", validate);
                Oledbcomm.Parameters.Add("@etcorder", etcorder);
                sqlstr = "insert into Ord(a_num,total_price,amount_option,amount,office,title,enddate,validate,etcorder";
                sqlstr += ") values(";
                // The header key and amount_option are numbers written straight into the text; all
                // free-text fields go through parameters.
                sqlstr += keyindex;
                sqlstr += ",@total_price";
                sqlstr += "," + amount_option;
                sqlstr += ",@amount";
                sqlstr += ",@office";
                sqlstr += ",@title";
                sqlstr += ",@enddate";
                sqlstr += ",@validate";
                sqlstr += ",@etcorder";
                sqlstr += ")";
                Oledbcomm.CommandText = sqlstr;
                Oledbcomm.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed. If the header insert has already run when the
                // Ord insert fails, the header row stays in Appear_ord.
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Rewrites an existing order in place: the header date, matched by num, and every editable
        /// Ord field, matched by a_num. Setting keyindex to num makes later ord_product_add calls
        /// attach their lines to this same order.
        /// </summary>
        public void ord_update(Int64 num, Int32 d_type, String o_num, String total_price, Int32 amount_option, String amount, String t_date, string title, string enddate, string validate, string etcorder)
        {
            String sqlstr = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@a_date", t_date);
                Oledbcomm.CommandText = "update Appear_ord set a_date=@a_date where num=" + num;
                Oledbcomm.ExecuteNonQuery();

                // The same positional-binding rule as in ord_add applies. The Add order here
                // follows the SET clause, from total_price through etcorder.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@total_price", total_price);
                Oledbcomm.Parameters.Add("@amount", amount);
                Oledbcomm.Parameters.Add("@enddate", enddate);
                Oledbcomm.Parameters.Add("@validate", validate);
                Oledbcomm.Parameters.Add("@office", o_num);
                Oledbcomm.Parameters.Add("@title", title);
                Oledbcomm.Parameters.Add("@etcorder", etcorder);
                sqlstr = "update Ord set ";
                sqlstr += " total_price=@total_price";
                sqlstr += ", amount_option=" + amount_option;
                sqlstr += ", amount=@amount";
                sqlstr += ", enddate=@enddate";
                sqlstr += ", validate=@validate";
                sqlstr += ", office=@office";
                sqlstr += ", title=@title";
                sqlstr += ", etcorder=@etcorder";
                sqlstr += " where a_num=" + num;
                // keyindex is assigned before the Ord update runs, so it changes even if that
                // update then fails.
                keyindex = num;
                Oledbcomm.CommandText = sqlstr;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Adds one line item to the order whose key is in keyindex, so ord_add or ord_update has
        /// to run first.
        /// </summary>
        public void ord_product_add(string p_name, string p_standard, string p_unit, string p_stock, string p_price, string p_tax, string p_punit)
        {
            try
            {
                // Empty unit and stock strings become "0", so these two columns never receive an
                // empty string; the other fields are passed on as given.
                if (p_unit == "") p_unit = "0";
                if (p_stock == "") p_stock = "0";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@p_standard", p_standard);
                Oledbcomm.Parameters.Add("@p_unit", p_unit);
                Oledbcomm.Parameters.Add("@p_stock", p_stock);
                Oledbcomm.Parameters.Add("@p_price", p_price);
                Oledbcomm.Parameters.Add("@p_tax", p_tax);
                Oledbcomm.Parameters.Add("@p_punit", p_punit);
                // keyindex is bound here as a parameter value rather than written into the SQL
                // text.
                Oledbcomm.Parameters.Add("@t_num", keyindex);
                Oledbcomm.CommandText = "insert into ord_products(p_name,p_standard,p_unit,p_stock,p_price,p_tax,p_punit,t_num) values(@p_name,@p_standard,@p_unit,@p_stock,@p_price,@p_tax,@p_punit,@t_num)";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Returns one row per header dated from s_date to e_date, with the office, title and price
        /// taken from Ord or from Orders depending on the header type. The six columns are created
        /// before the query runs, so the table keeps its layout even when the query fails.
        /// </summary>
        public DataTable ord_load_list(String s_date, String e_date, Int32 type, String o_num) //type=1매출,type=2매입
        {
            dt = new DataTable("list");
            dt.Columns.Add("num");
            dt.Columns.Add("date");
            dt.Columns.Add("office");
            dt.Columns.Add("title");
            dt.Columns.Add("price");
            dt.Columns.Add("state");
            String sqlstr = "";

            // type 1 keeps header types 2 and 4, and any other value keeps 1 and 3. This condition
            // is appended to the WHERE clause below.
            if (type == 1)
                sqlstr = " and a_type in (2,4)";
            else
                sqlstr = " and a_type in (1,3)";

            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@s_date", s_date);
                Oledbcomm.Parameters.Add("@e_date", e_date);

                // For a_type 3 or 4 the IIFs take office, title and price from the Ord row (S1).
                // For other types they take them from Orders (S2), whose office name comes from
                // Office.onames. state always comes from the Orders side.
                Oledbcomm.CommandText = "SELECT T.num,a_date,IIF((a_type in(3,4)),cname,o_name) AS office,";         
                Oledbcomm.CommandText += "IIF((a_type in(3,4)),S1.ti,S2.ti) AS Title, ";
                Oledbcomm.CommandText += "IIF((a_type in(3,4)),S1.price,S2.price) AS Price,state FROM (Appear_ord AS T ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN (SELECT a_num, office AS cname, title AS ti, total_price AS price ";
                Oledbcomm.CommandText += "FROM Ord AS S1)  AS S1 ON(T.num = S1.a_num)) ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN(SELECT S2.keyindex,S2.o_num,O.name AS o_name,otitle AS ti, total_price AS price,state  ";
                Oledbcomm.CommandText += "FROM Orders AS S2 LEFT OUTER JOIN (SELECT O.num, onames AS name FROM Office AS O ";
                Oledbcomm.CommandText += " ) AS O ON(S2.o_num=O.num) ";

                Oledbcomm.CommandText += ")  AS S2 ON(T.num = S2.keyindex) ";
                // cdate turns both date strings into dates before the comparison, and both ends of
                // the range are inclusive.
                Oledbcomm.CommandText += "where a_date>=cdate(@s_date) and a_date<=cdate(@e_date)" + sqlstr;
                // The office filter tests S2.o_num, on the Orders side. A non-numeric o_num makes
                // Convert.ToInt64 throw before the query runs, and the outer catch then returns
                // the empty table.
                if (o_num != "")
                    Oledbcomm.CommandText += " and S2.o_num=" + Convert.ToInt64(o_num);
                
                

                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow newrow = dt.NewRow();
                        newrow["num"] = Oledbreader["num"];
                        // The "u" pattern begins with the year-month-day part, so the first ten
                        // characters give the date without the time.
                        newrow["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        newrow["office"] = Oledbreader["office"];
                        newrow["title"] = Oledbreader["Title"];
                        newrow["price"] = com_clong(Oledbreader["Price"].ToString(), true);
                        // Any state other than "1", including a null from a header with no Orders
                        // row, is shown as "X".
                        if (Oledbreader["state"].ToString() == "1")
                            newrow["state"] = "O";
                        else
                            newrow["state"] = "X";
                        dt.Rows.Add(newrow);

                    }
                    catch (Exception ex)
                    {
                        // A row that fails to convert is reported and skipped, and reading goes on
                        // with the next row.
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return dt;
        }
        /// <summary>
        /// Deletes the line items whose t_num is num. num 0 removes every row in Ord_products.
        /// </summary>
        public void ord_product_del(Int64 num)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Ord_products";
                if (num != 0)
                {
                    Oledbcomm.CommandText += " where t_num=" + num;
                }
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Deletes the header (by num) and the Ord detail (by a_num) of one order, and num 0
        /// empties both tables. Both deletes share one try, so if the first fails the second never
        /// runs.
        /// </summary>
        public void ord_list_del(Int64 num)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Appear_ord";
                if (num != 0)
                    Oledbcomm.CommandText = "delete from Appear_ord where num=" + num;
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.CommandText = "delete from Ord";
                if (num != 0)
                    Oledbcomm.CommandText = "delete from Ord where a_num=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Returns the Ord fields of one order as strings in a fixed order: end date, validity
        /// date, title, amount option, amount and etcorder. Each slot stays empty when no row
        /// matches, and if several rows share the a_num, the last one read wins.
        /// </summary>
        public String[] ord_load(Int64 num)
        {
            String[] return_str ={ "", "", "", "","","" };
            try
            {
                Oledbcomm.CommandText = "select enddate,validate,title,amount_option,amount,etcorder from Ord where a_num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // GetDateTime throws on a null date, and the inner catch reports it. For
                        // that row, the failing slot and every slot after it are left as they
                        // were.
                        return_str[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        return_str[1] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        return_str[2] = Oledbreader["title"].ToString();
                        return_str[3] = Oledbreader["amount_option"].ToString();
                        return_str[4] = Oledbreader["amount"].ToString();
                        return_str[5] = Oledbreader["etcorder"].ToString();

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
            return return_str;

        }
        /// <summary>
        /// Returns the office text stored on the order's Ord row, or an empty string when there is
        /// no such row.
        /// </summary>
        public string ord_oname(Int64 num)
        {
            String oname = "";
            try
            {
                Oledbcomm.CommandText = "select office from Ord where a_num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {

                        if(Oledbreader["office"].ToString()!=null)
                            oname =Oledbreader["office"] .ToString();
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
            return oname;
        }
        public void ord_del(Int64 num)
        {
            // Removes an order in three steps: the header and Ord detail, then the line items,
            // then the Orders record through Db_basic_delete.
            ord_list_del(num);
            // With num 0, this call and the one above empty Appear_ord, Ord and Ord_products
            // completely, and the Orders delete below is skipped.
            ord_product_del(num);
            // Quotes and purchase orders (a_type 1, 2) keep their header and lines in Orders.
            if (num != 0) Db_basic_delete("orders", (int)num, "");
        }
        #endregion



        // 조립 제조 출고 관련 
        #region 조립/제조 BOM 관련
        public String[] Db_load_bomform() 
        {
            // Reads the date and memo of the assembly record for the current keyindex. Both slots
            // stay empty when no BuySell row has that key.
            String[] return_str ={ "", "" };
            try
            {
                // keyindex comes from the shared field, so it must already point at the assembly
                // record.
                Oledbcomm.CommandText = "SELECT adate,addinfo FROM BuySell where keyindex=" + keyindex;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        return_str[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        return_str[1] = Oledbreader["addinfo"].ToString();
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
            return return_str;
        }
        /// <summary>
        /// Returns the finished-product rows (sub_type 21) of the current assembly, with name,
        /// standard and unit name joined in from Products. pnum and unit are the columns that
        /// Db_buysell_product_input_bom later reads from such a table.
        /// </summary>
        public DataTable Db_load_buysell_products_bom() 
        {
            dt = new DataTable("product");
            try
            {
                Oledbcomm.CommandText = "SELECT p_num AS pnum,pname,pstandard,punit,unit FROM BuySell_products AS bp LEFT OUTER JOIN (SELECT pr.num,pname,pstandard,punit FROM Products AS pr)  AS pr ON(bp.p_num = pr.num) where keyindex=" + keyindex + " and sub_type=21";
                Oledbadapter.SelectCommand = Oledbcomm;

                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Saves the assembly header for keyindex. With is_update, the Appear date and the BuySell
        /// row are rewritten and atype is set to 7. Otherwise only a new BuySell row with atype 7
        /// is inserted; no Appear row is created here.
        /// </summary>
        public void Db_buysell_input_bom(String date,string memo,bool is_update)
        {
            try {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", date);
                if (is_update == true) {
                    Oledbcomm.CommandText = "update Appear set adate=@adate where keyindex=" + keyindex;
                    Oledbcomm.ExecuteNonQuery();
                    // @addinfo is added only after the first update has run, so that update binds
                    // just @adate. This one binds @adate and then @addinfo, matching the order of
                    // its SET clause.
                    Oledbcomm.Parameters.Add("@addinfo", memo);
                    Oledbcomm.CommandText = "update BuySell set atype=7, adate=@adate, addinfo=@addinfo where keyindex=" + keyindex;
                    Oledbcomm.ExecuteNonQuery();     
                }
                else
                {                   
                    Oledbcomm.Parameters.Add("@addinfo", memo);
                    Oledbcomm.CommandText = "insert into BuySell(keyindex,adate,atype,addinfo) values(" + keyindex + ",@adate,7,@addinfo)";
                    Oledbcomm.ExecuteNonQuery();            
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }   
        }
        /// <summary>
        /// Posts the material movements of an assembly. For each finished product in dtb it looks
        /// up the product's Bom components and writes one consumption row per component (atype 6,
        /// sub_type 20), then one finished-goods row (atype 7, sub_type 21). At the end it stores
        /// the summed value on the BuySell header.
        /// </summary>
        public void Db_buysell_product_input_bom(String date, DataTable dtb)
        {
            Double unit_price = 0;
            Double stock_price = 0;
            Double price = 0;
	        // This Add runs outside any try, so if dtb already has a stock_price column the method
	        // throws before anything is written.
	        dtb.Columns.Add("stock_price"); 
            int i; int j;
            DataTable source_table;

            // The single @bsdate parameter is added once and never cleared, so every insert in the
            // loop relies on one placeholder, and it sits last.
            Oledbcomm.Parameters.Clear();
            Oledbcomm.Parameters.Add("@bsdate", date);
            for (i = 0; i < dtb.Rows.Count; i++)
            {
                price = 0;
                source_table = new DataTable("source");
                try
                {
                    // If this lookup fails, source_table stays empty, the component loop is
                    // skipped, and the finished row is still written with a price of 0.
                    Oledbcomm.CommandText = "select sp_num,sp_unit from Bom where p_num=" + Convert.ToInt64(dtb.Rows[i]["pnum"].ToString());
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(source_table);

                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
                for (j = 0; j < source_table.Rows.Count; j++)
                {
                    
                    try
                    {
                        // The component quantity is the BOM quantity per finished unit times the
                        // finished quantity. stack_price receives that quantity, and its result is
                        // stored as the component's stock_price. price adds that result times the
                        // per-unit BOM quantity, giving a cost for one finished unit. Example:
                        // unit 3, with A (sp_unit 2, stack_price 100) and B (sp_unit 1,
                        // stack_price 50), gives rows of 6 and 3 units and price 100*2 + 50*1 =
                        // 250.
                        unit_price = stack_price(source_table.Rows[j]["sp_num"].ToString(), Convert.ToDouble(source_table.Rows[j]["sp_unit"].ToString()) * Convert.ToDouble(dtb.Rows[i]["unit"].ToString()), true);
                        price = price + unit_price * Convert.ToDouble(source_table.Rows[j]["sp_unit"]);
                        Oledbcomm.CommandText = "insert into BuySell_products(keyindex,atype,sub_type,list_num,p_num,stock_price,unit,bsdate) ";
                        // list_num i + 1 ties each component row to the 1-based position of its
                        // finished product, and the finished row below carries the same list_num.
                        Oledbcomm.CommandText += "values(" + keyindex + ",6,20," + (i + 1) + "," + source_table.Rows[j]["sp_num"].ToString() + "," + unit_price + ",";
                        Oledbcomm.CommandText += (Convert.ToDouble(source_table.Rows[j]["sp_unit"].ToString()) * Convert.ToDouble(dtb.Rows[i]["unit"].ToString())) + ",";
                        Oledbcomm.CommandText += "@bsdate)";
                        Oledbcomm.ExecuteNonQuery();                    
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
	            }//for j
                try
                {
                    // unit_price and stock_price both receive the per-unit cost, and remain_unit
                    // starts equal to unit, so the whole output counts as still in stock. In the
                    // example, this row gets 250, 250, 3 and 3.
                    Oledbcomm.CommandText = "insert into BuySell_products(keyindex,atype,sub_type,list_num,p_num,unit_price,stock_price,unit,remain_unit,bsdate) ";
                    Oledbcomm.CommandText += "values(" + keyindex + ",7,21," + (i + 1) + "," + Convert.ToInt64(dtb.Rows[i]["pnum"].ToString()) + "," + price + ",";
                    Oledbcomm.CommandText += price + "," + Convert.ToDouble(dtb.Rows[i]["unit"].ToString()) + "," + Convert.ToDouble(dtb.Rows[i]["unit"].ToString()) + ",";
                    Oledbcomm.CommandText += "@bsdate)";
                    Oledbcomm.ExecuteNonQuery();
                    // The header total is per-unit cost times quantity, summed over the finished
                    // products; the example adds 750. It is added only after this insert succeeds.
                    stock_price = stock_price + price * Convert.ToDouble(dtb.Rows[i]["unit"].ToString());
                    

                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }// for i 
            try
            {
                // The total goes on the atype 7 BuySell row for this keyindex, which is the row
                // Db_buysell_input_bom writes.
                Oledbcomm.CommandText = "update BuySell set total_price=" + stock_price + " where atype=7 and keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }
        #endregion
        /// <summary>
        /// Removes every product row of the current assembly. For each consumption row (sub_type
        /// 20), it hands the quantity back to stock-in rows of the same product by raising their
        /// remain_unit. It returns true in every case, including after a reported error.
        /// </summary>
        public Boolean delete_products_part_bom()
        {
            dt = new DataTable("products");
            try
            {
                // The rows are read before the delete so their quantities are still known
                // afterwards; num desc visits the newest first.
                Oledbcomm.CommandText = "select unit,p_num,sub_type from BuySell_products where keyindex=" + keyindex + " order by num desc";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
                Oledbcomm.CommandText = "delete from BuySell_products where keyindex=" + keyindex;
                // Nothing is handed back when the delete removed no rows.
                if (Oledbcomm.ExecuteNonQuery() != 0)
                {
                    Int64 rest_unit = 0;
                    Int64 unit_cnt = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        rest_unit = 0;
                        if (dt.Rows[i]["sub_type"].ToString() == "20")
                        {  
                            
                            DataTable table = new DataTable("rest");

                            unit_cnt = ConvertInt64(dt.Rows[i]["unit"].ToString());
                            // Candidates are the stock-in rows of sub_type 7 to 12 and 21 for the
                            // same product, ordered by bsdate and, within a date, by num
                            // descending. The quantity is given back to them in that order.
                            Oledbcomm.CommandText = "select remain_unit,unit,num,unit_price from BuySell_products where p_num=" + dt.Rows[i]["p_num"].ToString() + " and sub_type in (7,8,9,10,11,12,21) order by bsdate,num desc";
                            Oledbadapter.SelectCommand = Oledbcomm;
                            Oledbadapter.Fill(table);
                            
                            int j;
                            for (j=0; j < table.Rows.Count; j++)
                            {
                                // rest_unit is how much of this row has been used (unit minus
                                // remain_unit), and so how much it can take back. Example: giving
                                // back 5 to rows (unit 10, remain 7) and (unit 4, remain 0): the
                                // first takes 3 and is full, leaving 2; the second's remain_unit
                                // becomes 2, and the count reaches 0.
                                rest_unit = ConvertInt64(table.Rows[j]["unit"]) - ConvertInt64(table.Rows[j]["remain_unit"]);
                                // The zero check sits at the top of the next pass, so on exit j
                                // counts the rows reached. If the rows run out first, j equals the
                                // row count and any leftover quantity is not recorded.
                                if (unit_cnt == 0)
                                    break;
                                if (rest_unit > unit_cnt)
                                {
                                    table.Rows[j]["remain_unit"] = ConvertInt64(table.Rows[j]["remain_unit"]) + unit_cnt;
                                    unit_cnt = 0;
                                }
                                else if (rest_unit == unit_cnt)
                                {
                                    table.Rows[j]["remain_unit"] = table.Rows[j]["unit"];
                                    unit_cnt = 0;
                                }
                                else if (rest_unit < unit_cnt)
                                {
                                    table.Rows[j]["remain_unit"] = table.Rows[j]["unit"];
                                    unit_cnt = unit_cnt - rest_unit;
                                }
                            }

                            // Only rows 0 to j-1 were reached, so only those are written back,
                            // each matched by its num.
                            for (int x = 0; x < j; x++)
                            {
                                Oledbcomm.CommandText = "update BuySell_products set remain_unit=" + table.Rows[x]["remain_unit"].ToString() + " where num=" + table.Rows[x]["num"].ToString();
                                Oledbcomm.ExecuteNonQuery();
                            }
                            table.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return true;
        }


        #region 단축코드 관련
        /// <summary>
        /// Matches the search text anywhere in onames only. The otype text selects office types:
        /// "매출" or "견적" give types 2, 3 and 4, "매입" or "발주" give 1 and 3, and any other value
        /// applies no type filter. Results are sorted by name.
        /// </summary>
        public DataTable quick_search_office(String oname, string otype) //oname=주민번호, 사업자번호, 거래처이름 otype=매출 OR 매입
        {
            DataTable table = new DataTable("office");
            try
            {
                Oledbcomm.Parameters.Clear(); 
                Oledbcomm.Parameters.Add("@oname", oname);
                if (otype == "매출" || otype == "견적")
                    Oledbcomm.CommandText = "select num,onames AS name, ocode AS code from Office where otype in (2,3,4) and onames like '%'+@oname+'%' order by onames";
                else if (otype == "매입" || otype == "발주")
                    Oledbcomm.CommandText = "select num,onames AS name, ocode AS code from Office where otype in (1,3) and onames like '%'+@oname+'%' order by onames";
                else
                    Oledbcomm.CommandText = "select num,onames AS name, ocode AS code from Office where onames like '%'+@oname+'%' order by onames";

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return table;
        }
        /// <summary>
        /// Searches the iuname column of the Office table and returns num with that name.
        /// </summary>
        public DataTable quick_search_inout(String name)//입출금 단축코드
        {
            DataTable table = new DataTable("inout");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@iuname", name);
                Oledbcomm.CommandText = "select num,iuname AS name from Office where iuname like '%'+@iuname+'%' order by iuname";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return table;
        }
        /// <summary>
        /// Substring search on card names; baamount is passed through unchanged for the caller.
        /// </summary>
        public DataTable quick_search_card(String cname) // 카드명
        {
            DataTable table = new DataTable("cards");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@cname", cname);
                Oledbcomm.CommandText = "select num,baname AS name,baamount from Card where baname like '%'+@cname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return table;
        }
        /// <summary>
        /// Substring search on bank names, returning bacode as code, baname as name, and banumber
        /// alongside num.
        /// </summary>
        public DataTable quick_search_bank(String bname)
        {
            DataTable table = new DataTable("bank");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@bname", bname);
                Oledbcomm.CommandText = "select num,bacode AS code,baname AS name,banumber from Bank where baname like '%'+@bname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return table;
        }
        /// <summary>
        /// Searches Item names while skipping num 1 to 5. It then writes display text for the
        /// irelative and iuact codes into new relative and uact columns and drops the two code
        /// columns.
        /// </summary>
        public DataTable quick_search_iuname(String name) //Item
        {
            DataTable table = new DataTable("iuname");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@iuname", name);
                Oledbcomm.CommandText = "select num,icode,iuname AS name,irelative,iuact,igname from Item where num>5 and iuname like '%'+@iuname+'%' order by num";

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);

                table.Columns.Add("relative");
                table.Columns.Add("uact");

                for (int x=0; x < table.Rows.Count; x++)
                {
                    // irelative codes 1 to 5 map to the labels below; any other code leaves
                    // relative null.
                    switch (table.Rows[x]["irelative"].ToString())     
                    { 
                        case "1": table.Rows[x]["relative"] = "없음"; 
                        break;                                    
                        case "2": table.Rows[x]["relative"] = "거래처"; 
                        break;                                    
                        case "3": table.Rows[x]["relative"] = "사원"; 
                        break;                                    
                        case "4": table.Rows[x]["relative"] = "신용카드"; 
                        break;                                    
                        case "5": table.Rows[x]["relative"] = "어음"; 
                        break;                                    
                    
 
                    }
                    // Only "1" gives the first label; every other iuact value, null included,
                    // gives the second.
                    if (table.Rows[x]["iuact"].ToString() == "1")
                        table.Rows[x]["uact"] = "출금";
                    else
                        table.Rows[x]["uact"] = "입금";

                }

                table.Columns.Remove("irelative");
                table.Columns.Remove("iuact");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return table;
        }

        /// <summary>
        /// Returns the stored product unit names, newest num first, and appends default entries
        /// after them when certain names are missing.
        /// </summary>
        public DataTable quick_search_punit()
        {
            DataTable table = new DataTable("punit");
            try
            {
                Oledbcomm.CommandText = "select punit_name from Products_punit order by num DESC";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            {
                // This block runs whether or not the query above failed.
                Boolean ea_bool = true;
                Boolean kae_bool = true;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // The comparison trims spaces but is case-sensitive, so "EA" does not match
                    // "ea".
                    if (table.Rows[i]["punit_name"].ToString().Trim() == "ea")
                        ea_bool = false;
                    if (table.Rows[i]["punit_name"].ToString().Trim() == "kae")
                        kae_bool = false;
                }

                // "EA" is added when no row is exactly "kae", and "개" is added when no row is
                // exactly "ea".
                if (kae_bool == true)
                {
                    DataRow row = table.NewRow();
                    row["punit_name"] = "EA";
                    table.Rows.Add(row);
                }
                if (ea_bool == true)
                {
                    DataRow row = table.NewRow();
                    row["punit_name"] = "개";
                    table.Rows.Add(row);
                }
            }
            return table;
        }
        /// <summary>
        /// Lists notes by number. Type "수취" searches call_type 21 and "발행" searches call_type 22,
        /// each filtered by a substring of out_num unless str is empty. Any other type runs no
        /// query and returns an empty table.
        /// </summary>
        public DataTable quick_search_bill(String str, String type)
        {
            dt = new DataTable("bill");
            dt.Columns.Add("num");
            dt.Columns.Add("bnumber");
            dt.Columns.Add("bprice");
            dt.Columns.Add("bedate");
            dt.Columns.Add("check");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str1", str);
                if (type == "수취")//받을어음에 대한 검색
                {
                    // An empty str selects the unfiltered query; @str1 is still bound but has no
                    // placeholder to fill.
                    if (str != "")
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=21 and out_num like '%'+@str1+'%'";
                    else
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=21";

                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            DataRow newrow = dt.NewRow();
                            newrow["bnumber"] = Oledbreader["out_num"];
                            newrow["bprice"] = Oledbreader["call_price"];
                            newrow["bedate"] = Oledbreader["call_option"];
                            newrow["num"] = Oledbreader["num"];
                            // check starts as "false" and is settled by the lookups further down.
                            newrow["check"] = "false";
                            dt.Rows.Add(newrow);
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }

                    }
                    Oledbreader.Close();
                }
                else if (type == "발행")//어음입금에 대한 검색
                {
                    if (str != "")
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=22 and out_num like '%'+@str1+'%'";
                    else
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=22";

                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            DataRow newrow = dt.NewRow();
                            newrow["bnumber"] = Oledbreader["out_num"];
                            newrow["bprice"] = Oledbreader["call_price"];
                            newrow["bedate"] = Oledbreader["call_option"];
                            newrow["num"] = Oledbreader["num"];
                            newrow["check"] = "false";
                            dt.Rows.Add(newrow);
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
                // A note is dropped when a call_type 23 row's in_num is its num, or when
                // an Inout row with iuact 3 or 5 refers to it. Only notes still open are returned.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A fresh parameter is made for each note, and its Value is set to the note's
                    // num, so the count compares in_num with that num.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@str", str);
                    Oledbcomm.Parameters["@str"].Value = dt.Rows[i]["num"].ToString();
                    Oledbcomm.CommandText = "select count(*) from Call where call_type=23 and in_num=@str";
                    if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0)
                        dt.Rows[i]["check"] = "true";
                    else
                    {
                        dt.Rows[i]["check"] = "false";
                        // This second count runs only when the first found nothing, and ref_num is
                        // compared with the num read earlier.
                        Oledbcomm.CommandText = "select count(*) from Inout where ref_num=" + dt.Rows[i]["num"].ToString() + " and (iuact=3 or iuact=5)";
                        if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0)
                            dt.Rows[i]["check"] = "true";
                        else
                            dt.Rows[i]["check"] = "false";
                    }
                }
                // Walking from the last index down keeps the indexes of rows not yet visited valid
                // while rows are removed.
                for (int i = (dt.Rows.Count - 1); -1 < i; i--)
                {
                    if (dt.Rows[i]["check"].ToString() == "true")
                        dt.Rows.RemoveAt(i);
                }
                // check is only a work column, so it is dropped before the table is returned.
                dt.Columns.Remove("check");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;

        }
        /// <summary>
        /// Substring search on product names alone; the code column keeps its name, pcode.
        /// </summary>
        public DataTable quick_search_product(String pname)
        {
            DataTable table = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pname", pname);
                Oledbcomm.CommandText = "select num,pcode,pname AS name,pstandard,pdstandard,punit from Products where pname like '%'+@pname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return table;

        }
        /// <summary>
        /// Searches name, standard and detail standard together by joining them with commas, and
        /// returns pcode renamed to code. Example: "bolt,M8" matches a row with pname "bolt" and
        /// pstandard "M8", because the joined text holds "bolt,M8".
        /// </summary>
        public DataTable quick_search_product_1(String pname)//code(pcode)를 출력하기 위해 상품명 검색
        {
            DataTable table = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pname", pname);
                Oledbcomm.CommandText = "select num,pcode AS code,pname AS name,pstandard,pdstandard,punit from Products where pname+','+pstandard+','+pdstandard like '%'+@pname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return table;

        }
        /// <summary>
        /// Works like quick_search_product, but keeps only products with box=1.
        /// </summary>
        public DataTable quick_search_bom(String pname)
        {
            DataTable table = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pname", pname);
                Oledbcomm.CommandText = "select num,pcode,pname AS name,pstandard,pdstandard,punit from Products where box=1 AND pname like '%'+@pname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return table;

        }
        /// <summary>
        /// Substring search on user names, returning num, name, and ucode as code.
        /// </summary>
        public DataTable quick_search_user(String uname)
        {
            DataTable table = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@uname", uname);
                Oledbcomm.CommandText = "select num,uname AS name, ucode AS code from Users where uname like '%'+@uname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return table;
        }
        #endregion
    }
}
