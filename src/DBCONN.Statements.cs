/*
 * Reads and writes two kinds of documents, tax invoices (Tax) and statements (Tran), plus the
 * office and product rows attached to them, and assigns statement numbers. All SQL runs through
 * the shared Oledbcomm command, with Oledbreader or Oledbadapter for reads. The shared keyindex
 * field links the calls: tax_add and tran_add set it to the new row's identity, tax_update and
 * tran_update set it to the edited num, and the office and product add/update methods then key
 * their rows by it, so a header call must run before them. Errors are passed to exception(...), so
 * callers get empty strings, empty tables, false or 0 instead of a thrown exception.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    public partial class DBCONN
    {
        /// <summary>
        /// Inserts a Tax header, then stamps the row's t_num with its own autonumber so that t_num
        /// equals num. It leaves keyindex holding that key for the office and product calls that
        /// follow. The num argument is not read.
        /// </summary>
        public void tax_add(long num, int d_type, string o_num, string total_price, int amount_option, string amount, string t_date, ArrayList number)
        {
            // Built up piece by piece because the column list and the value list both depend on
            // d_type.
            string temp = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                temp = "insert into Tax(";
                temp += "d_type";
                temp += ",total_price";
                temp += ",amount_option";
                temp += ",amount";
                temp += ",t_date";
                // The odd types 1, 3, 5 and 7 carry an o_num column. For example, d_type 3 gives
                // "insert into Tax(d_type,...,t_date,o_num) values(3,...,@t_date,@o_num)", while
                // d_type 2 leaves o_num out of both lists.
                if (d_type == 1 || d_type == 3 || d_type == 5 || d_type == 7)		
                    temp += ",o_num";
                temp += ") values(";
                // d_type and amount_option are ints, so they are written straight into the SQL
                // text. The string values go in as parameters.
                temp += d_type;
                temp += ",@total_price";
                temp += "," + amount_option;
                temp += ",@amount";
                temp += ",@t_date";
                if (d_type == 1 || d_type == 3 || d_type == 5 || d_type == 7)
                    temp += ",@o_num";
                temp += ")";
                // OleDb binds parameters by position, not by name. These Add calls must therefore
                // follow the order of the placeholders in temp, with @o_num last, just as it is in
                // the values list.
                Oledbcomm.Parameters.Add("@total_price", total_price);
                Oledbcomm.Parameters.Add("@amount", amount);
                Oledbcomm.Parameters.Add("@t_date", t_date);
                if (d_type == 1 || d_type == 3 || d_type == 5 || d_type == 7)
                    Oledbcomm.Parameters.Add("@o_num", o_num);
                Oledbcomm.CommandText = temp;
                Oledbcomm.ExecuteNonQuery();

                //--auto_key 불러오기
                Oledbcomm.CommandText = "select @@IDENTITY";
                // @@IDENTITY returns the autonumber created by the insert above on this
                // connection, so it must run straight after ExecuteNonQuery. The result becomes
                // the shared keyindex.
                keyindex = ConvertInt64(Oledbcomm.ExecuteScalar());
                Oledbcomm.CommandText = "update Tax set t_num=" + keyindex + " where num=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

                // Hands the new invoice key and the caller's number list to update_tax_out.
                this.update_tax_out(number, keyindex);
            }
            catch (Exception e)
            {
                // Any failure in the insert, identity or update steps ends here. The rows already
                // written stay in the table.
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Updates an existing Tax row by num. It also sets keyindex to num, so a later
        /// tax_office_update or tax_product_add targets this invoice.
        /// </summary>
        public void tax_update(long num, int d_type, string o_num, string total_price, int amount_option, string amount, string t_date)	//세금계산서 수정
        {
            string temp = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                temp = "update Tax set ";
                // Only d_type 1 rewrites o_num. It is placed first in the SET list and its
                // parameter is added first, so the positional binding still lines up with
                // @total_price, @amount and @t_date.
                if (d_type == 1)
                {
                    temp += "o_num=@o_num, ";
                    Oledbcomm.Parameters.Add("@o_num", o_num);
                }
                temp += "total_price=@total_price";
                temp += ", amount_option=" + amount_option;
                temp += ", amount=@amount";
                temp += ", t_date=@t_date";
                Oledbcomm.Parameters.Add("@total_price", total_price);
                Oledbcomm.Parameters.Add("@amount", amount);
                Oledbcomm.Parameters.Add("@t_date", t_date);
                temp += " where num=" + num;
                // Set before the update runs, so keyindex points at num even if the update throws.
                keyindex = num;
                Oledbcomm.CommandText = temp;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Adds the office row for the current invoice, using keyindex as t_num. It must follow
        /// tax_add or tax_update, which set keyindex.
        /// </summary>
        public void tax_office_add(string serial, string c_name, string p_name, string add1, string add2, string cate1, string cate2)		//거래처 등록
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                // The Add order matches the column and placeholder order of the insert below,
                // which positional binding requires.
                Oledbcomm.Parameters.Add("@t_num", keyindex);
                Oledbcomm.Parameters.Add("@serial", serial);
                Oledbcomm.Parameters.Add("@c_name", c_name);
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@address1", add1);
                Oledbcomm.Parameters.Add("@address2", add2);
                Oledbcomm.Parameters.Add("@cate1", cate1);
                Oledbcomm.Parameters.Add("@cate2", cate2);
                Oledbcomm.CommandText = "insert into Tax_office(t_num,serial,c_name,p_name,address1,address2,cate1,cate2) values(@t_num,@serial,@c_name,@p_name,@address1,@address2,@cate1,@cate2)"; ;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Rewrites the office row whose t_num equals the shared keyindex, so tax_update (or
        /// tax_add) must run first to point keyindex at the right invoice.
        /// </summary>
        public void tax_office_update(string serial, string c_name, string p_name, string add1, string add2, string cate1, string cate2)		//거래처 수정
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@serial", serial);
                Oledbcomm.Parameters.Add("@c_name", c_name);
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@address1", add1);
                Oledbcomm.Parameters.Add("@address2", add2);
                Oledbcomm.Parameters.Add("@cate1", cate1);
                Oledbcomm.Parameters.Add("@cate2", cate2);
                Oledbcomm.CommandText = "update Tax_office set serial=@serial, c_name=@c_name, p_name=@p_name, address1=@address1, address2=@address2, cate1=@cate1, cate2=@cate2 where t_num=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Attaches one product line to the invoice held in keyindex.
        /// </summary>
        public void tax_product_add(string p_name, string p_standard, string p_unit, string p_stock, string p_price, string p_tax,string p_punit)
        {
            try
            {
                // Empty unit, stock, price and tax strings become "0", so the row gets a zero in
                // those columns instead of an empty string. Name, standard and p_punit are stored
                // as given.
                if (p_unit == "")
                    p_unit = "0";
                if (p_stock == "")
                    p_stock = "0";
                if (p_price == "")
                    p_price = "0";
                if (p_tax == "")
                    p_tax = "0";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@p_standard", p_standard);
                Oledbcomm.Parameters.Add("@p_unit", p_unit);
                Oledbcomm.Parameters.Add("@p_stock", p_stock);
                Oledbcomm.Parameters.Add("@p_price", p_price);
                Oledbcomm.Parameters.Add("@p_tax", p_tax);
                Oledbcomm.Parameters.Add("@p_punit",p_punit);
                // @t_num is added last to match its position at the end of the column list.
                Oledbcomm.Parameters.Add("@t_num", keyindex);

                Oledbcomm.CommandText = "insert into Tax_products(p_name,p_standard,p_unit,p_stock,p_price,p_tax,p_punit,t_num) values(@p_name,@p_standard,@p_unit,@p_stock,@p_price,@p_tax,@p_punit,@t_num)";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Deletes the product lines of invoice num. A num of 0 adds no WHERE clause, so every row
        /// of Tax_products is deleted.
        /// </summary>
        public void tax_product_del(long num)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Tax_products";
                if (num != 0)
                    Oledbcomm.CommandText += " where t_num=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Same pattern as tax_product_del for Tax_office: 0 empties the whole table.
        /// </summary>
        public void tax_office_del(long num)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Tax_office";
                if (num != 0)
                    Oledbcomm.CommandText += " where t_num=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Deletes the Tax header (all headers when num is 0). It then sets tax_out back to 0 on
        /// BuySell rows that pointed at num. With num 0 the second statement only matches rows
        /// already at 0.
        /// </summary>
        public void tax_list_del(long num)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Tax";
                if (num != 0)
                    Oledbcomm.CommandText += " where num=" + num;
                Oledbcomm.ExecuteNonQuery();

                // Runs only if the delete succeeded. If the delete throws, the catch skips this
                // reset.
                Oledbcomm.CommandText = "update BuySell set tax_out=0 where tax_out=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Removes an invoice in three steps. Each step catches its own errors, so a failure in one
        /// still lets the later steps run. Passing 0 clears all three tables.
        /// </summary>
        public void tax_del(long num)
        {
            tax_list_del(num);
            tax_office_del(num);
            tax_product_del(num);
        }
        /// <summary>
        /// Deletes a New_tax row and clears the tax_out links that point at it. num is a string
        /// here and goes in as a parameter, not into the text.
        /// </summary>
        public void tax_del_new(string num)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@num", num);
                Oledbcomm.CommandText = "delete from New_tax where num=@num";
                Oledbcomm.ExecuteNonQuery();

                // No Parameters.Clear between the two statements, so the single @num parameter
                // added above is reused by this second statement.
                Oledbcomm.CommandText = "update BuySell set tax_out=0 where tax_out=@num";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Returns the New_tax rows whose num is in a comma-separated list, in a table named
        /// "register".
        /// </summary>
        public DataTable getRegisterValidList(string strNumList)
        {
            DataTable dt = new DataTable("register");
            try
            {
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbcomm.Parameters.Clear();
                // Each entry gets its own numbered placeholder. For "12, 15" the loop adds
                // @num0="12" and @num1="15", and the text becomes "... where num in
                // (@num0,@num1);". An empty string still yields one placeholder bound to "".
                string[] nums = strNumList.Split(',');
                string[] marks = new string[nums.Length];
                for (int i = 0; i < nums.Length; i++)
                {
                    marks[i] = "@num" + i;
                    // Trim removes the blanks around each comma-separated entry.
                    Oledbcomm.Parameters.Add(marks[i], nums[i].Trim());
                }
                Oledbcomm.CommandText = string.Format("SELECT * FROM New_tax where num in ({0});", string.Join(",", marks));
                // Fill uses the shared command as the adapter's SelectCommand. On failure the
                // table comes back with whatever it had, possibly no rows.
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        //*** 명세서 ***\n
        public string tran_load_memo(long num)	//명세서 비고
        {
            // Stays "" when the query fails, including when no Tran row matches and ExecuteScalar
            // yields null, because the ToString call then throws into the catch.
            string temp = "";
            try
            {
                Oledbcomm.CommandText = "select one_memo from Tran where num=" + num;
                temp = Oledbcomm.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return temp;
        }
        public string tran_load_addinfo(long num)	//명세서 부가정보
        {
            // Same fallback as tran_load_memo: no matching row or any error gives "".
            string temp = "";
            try
            {
                Oledbcomm.CommandText = "select addinfo from Tran where num=" + num;
                temp = Oledbcomm.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return temp;
        }
        /// <summary>
        /// Returns 11 strings for one statement. Index 0 is the issue date, 1 the amount, 2 the
        /// amount_option, and 3 to 10 the office fields in the order of the o0 to o7 aliases. Any
        /// field not found stays "".
        /// </summary>
        public string[] tran_load_office(long num)	//거래처이름
        {
            string[] list = new string[11];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = "";
            }
            try
            {
                Oledbcomm.CommandText = "select t_date,d_type,o_num,amount_option,amount from Tran where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The "u" format starts with yyyy-MM-dd, so the first 10 characters give
                        // the date alone.
                        list[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10); //거래명세서 발행일
                        int type = Oledbreader.GetInt32(1);
                        Oledbreader[2].ToString();
                        // Column 3 is amount_option and column 4 is amount, so list[2] and list[1]
                        // are filled in reverse of the select order.
                        list[2] = Oledbreader[3].ToString();
                        list[1] =Oledbreader[4].ToString();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                // The reader must be closed before the shared command can open the next reader.
                Oledbreader.Close();

                // The aliases let the loop read the columns by short names. If several office rows
                // share this t_num, the last one read wins.
                Oledbcomm.CommandText = "select c_name as o0,p_name as o1,serial as o2,address1 as o3,address2 as o4,cate1 as o5,cate2 as o6,phone as o7 from Tran_office where t_num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        list[3] = Oledbreader["o0"].ToString();//상호
                        list[4] = Oledbreader["o1"].ToString();//성명
                        list[5] = Oledbreader["o2"].ToString();//사업장번호
                        list[6] = Oledbreader["o3"].ToString();//사업장소재지
                        list[7] = Oledbreader["o4"].ToString();
                        list[8] = Oledbreader["o5"].ToString();//업태
                        list[9] = Oledbreader["o6"].ToString();//업종
                        list[10] = Oledbreader["o7"].ToString();//전화번호
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return list;
        }
        /// <summary>
        /// Computes an outstanding balance for office o_num up to a point in time. It counts rows
        /// dated before date, and rows on date itself only if their keyindex is below the shared
        /// keyindex. The result is sales sum minus collections sum; when option is "True", the type
        /// 1/91 sums and type 4 sums are also subtracted from those two sums.
        /// </summary>
        public double tran_office_nright(string o_num, string date, long keys,string option)	//명세서 미수금
        {
            double total1 = 0;	//판매
            double total2 = 0;	//수금
            double total3 = 0;	//매출채권
            string temp = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", o_num);
                // The same date is bound twice under two names because OleDb binds by position.
                // Each cdate(...) placeholder in the text needs its own parameter, in order.
                Oledbcomm.Parameters.Add("@date1", date);
                Oledbcomm.Parameters.Add("@date2", date);
                //판매
                temp = "select sum(nright_price) from BuySell where (atype=2 or atype=92) and o_num=@o_num";
                // keyindex is written into the text, not bound, so only @o_num, @date1 and @date2
                // take positions. That keeps the three parameters valid for all four queries
                // below.
                temp += " and ( adate<cdate(@date1) or (adate=cdate(@date2) and keyindex<" + keyindex + "))";
                Oledbcomm.CommandText = temp;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // SUM over no rows gives a null field, which prints as "". That case
                        // leaves the total at 0.
                        if (Oledbreader[0].ToString() != "")
                            total1 = ConvertInt64(Oledbreader[0].ToString());
                        else
                            total1 = 0;
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                //수금
                temp = "select sum(total_price+sale_price) from Supply where o_num=@o_num";
                temp += " and atype=3";
                temp += " and ( adate<cdate(@date1) or (adate=cdate(@date2) and keyindex<" + keyindex + "))";
                Oledbcomm.CommandText = temp;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[0].ToString() != "")
                            total2 = ConvertInt64(Oledbreader[0].ToString());
                        else
                            total2 = 0;
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                //매출채권
                if (option == "True")
                {
                    //판매
                    temp = "select sum(nright_price) from BuySell where (atype=1 or atype=91) and o_num=@o_num";
                    temp += " and ( adate<cdate(@date1) or (adate=cdate(@date2) and keyindex<" + keyindex + "))";
                    Oledbcomm.CommandText = temp;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                                total1 -= ConvertInt64(Oledbreader[0].ToString());
                            else
                                total1 += 0;
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                    //수금
                    temp = "select sum(total_price+sale_price) from Supply where o_num=@o_num";
                    temp += " and atype=4";
                    temp += " and ( adate<cdate(@date1) or (adate=cdate(@date2) and keyindex<" + keyindex + "))";
                    Oledbcomm.CommandText = temp;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                                total2 -= ConvertInt64(Oledbreader[0].ToString());
                            else
                                total2 -= 0;
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
                // Example with option "True": type 2/92 sales of 500000 and type 1/91 sums of
                // 200000 give total1 = 300000. Collections of 300000 and type 4 sums of 50000 give
                // total2 = 250000. The result is 50000.
                total3 = total1 - total2;
            }
            catch (Exception e)
            {
                exception(e.ToString());
                // On failure the value returned is whatever total3 held, which is 0 unless the
                // final subtraction had already run.
                return total3;
            }
            return total3;
        }
        /// <summary>
        /// Loads the product lines of statement num into a new table named "product". Unlike the
        /// Ord version, it includes p_code.
        /// </summary>
        public DataTable tran_load_product(long num)
        {
            dt = new DataTable("product");
            try
            {
                //관련 테이블을 생성한다.
                Oledbcomm.CommandText = "select p_name,p_standard,p_unit,p_stock,p_price,p_tax,p_punit,p_code from Tran_products where t_num=" + num;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Returns seven strings for the Office row num. Index 3 is built in SQL as "(" + zipcode +
        /// ") " + oaddress1. Fields stay "" when no row matches or a read fails.
        /// </summary>
        public string[] tran_all_office(long num)
        {
            string[] temp = new string[7];
            for (int i = 0; i < temp.Length; i++)
            {
                temp[i] = "";
            }
            try
            {
                Oledbcomm.CommandText = "select onames,oname,oserial,'('+zipcode+') '+oaddress1,oaddress2,ooption1,ooption2 from Office where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        temp[0] = Oledbreader[0].ToString();
                        temp[1] = Oledbreader[1].ToString();
                        temp[2] = Oledbreader[2].ToString();
                        temp[3] = Oledbreader[3].ToString();
                        temp[4] = Oledbreader[4].ToString();
                        temp[5] = Oledbreader[5].ToString();
                        temp[6] = Oledbreader[6].ToString();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return temp;
        }

        /// <summary>
        /// Lists the statements dated from s_date to e_date inclusive, optionally limited to one
        /// office name. Each row gets its display fields.
        /// </summary>
        public DataTable tran_load_list(string s_date, string e_date, string oname)	//명세서 리스트
        {
            dt = new DataTable("list");
            #region colum_
            dt.Columns.Add("num");
            dt.Columns.Add("date");
            dt.Columns.Add("office");
            dt.Columns.Add("price");
            dt.Columns.Add("addinfo");
            dt.Columns.Add("b_num");
            dt.Columns.Add("type");
            dt.Columns.Add("keyindex");
            #endregion
            try
            {
                // The left outer join keeps statements that have no Tran_office row; their office
                // value is then empty.
                Oledbcomm.CommandText = "SELECT T.num,T.t_num,t_date, cname AS office,d_type,b_num,total_price,addinfo ";
                Oledbcomm.CommandText += "FROM (Tran AS T LEFT OUTER JOIN (SELECT t_num, c_name AS cname ";
                Oledbcomm.CommandText += "FROM Tran_office AS S1)  AS S1 ON(T.num = S1.t_num)) ";
                Oledbcomm.CommandText += " where t_date>=cdate(@s_date) and t_date<=cdate(@e_date)";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@s_date", s_date);
                Oledbcomm.Parameters.Add("@e_date", e_date);
                // @oname is added after @s_date and @e_date and its condition is appended at the
                // end of the text, so the positional order still matches.
                if (oname != "")
                {
                    Oledbcomm.Parameters.Add("@oname", oname);
                    Oledbcomm.CommandText += " and S1.cname=@oname";
                }
                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        // keyindex holds Tran.num, while num holds t_num. tran_add sets those two
                        // equal for rows it creates.
                        dr["keyindex"] = Oledbreader["num"];
                        dr["num"] = Oledbreader["t_num"];
                        dr["type"] = Oledbreader["d_type"];
                        dr["b_num"] = Oledbreader["b_num"];
                        dr["price"] = com_clong(Oledbreader["total_price"].ToString(),true);
                        // Line breaks in addinfo become spaces so each list row shows it on one
                        // line.
                        dr["addinfo"] = Oledbreader["addinfo"].ToString().Replace('\n',' ').Replace('\r',' ');
                        dr["office"] = Oledbreader["office"];
                        // Index 2 is the t_date column in the select list. The "u" format cut to
                        // 10 characters gives yyyy-MM-dd.
                        dr["date"] = Oledbreader.GetDateTime(2).ToString("u").Substring(0, 10);
                        dt.Rows.Add(dr);
                    }
                    catch (Exception e)
                    {
                        // A row that fails to convert is skipped and reading goes on with the next
                        // row.
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
               
                exception(e.ToString());
            }
            return dt;
        }

       // *** 명세서 정리 ***\n
        public string tran_check(string number)	//BuySell에 명세서 번호 등록 여부 검사
        {
            // Returns "" when no BuySell_tran row exists for number, so an empty result means no
            // number has been assigned yet.
            string temp = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@number", number);
                Oledbcomm.CommandText = "select t_date,b_numbers from BuySell_tran where keyindex=@number";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The result is the year and month from t_date, a dash, and b_numbers
                        // padded to five digits. For example, sequence 12 gives "yyyyMM-00012"
                        // with the year and month digits filled in.
                        if (Oledbreader[1] != null)
                            temp = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 4) + Oledbreader.GetDateTime(0).ToString("u").Substring(5, 2) + "-" + Oledbreader[1].ToString().PadLeft(5, '0');
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return temp;
        }
        /// <summary>
        /// Same format as tran_check, but it takes the year and month from Tran.number_date and the
        /// sequence from Tran.numbers.
        /// </summary>
        public string tran_check2(string nums)	//BuySell에 명세서 번호 등록 여부 검사
        {
            string temp = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@nums", nums);
                Oledbcomm.CommandText = "select number_date,num,numbers from Tran where num=@nums";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader[1] != null)
                            temp = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 4) + Oledbreader.GetDateTime(0).ToString("u").Substring(5, 2) + "-" + Oledbreader[2].ToString().PadLeft(5, '0');
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return temp;
        }



        /// <summary>
        /// Gives the sale keys a BuySell_tran number unless it already has one, then returns the
        /// formatted number from tran_check. Calling it twice for the same key returns the same
        /// number without inserting again.
        /// </summary>
        public string tran_list_add(long keys,string date)	//명세서 리스트를 BuySell_tran에 등록 중복 체크
        {
            string bnumber = "";
            long number = 0;
            bool check = false;
            try
            {
                string temp = "";
                Oledbcomm.CommandText = "select b_numbers from BuySell_tran where keyindex=" + keys;
                Oledbreader = Oledbcomm.ExecuteReader();	//이미 할당된 번호가 있는지 검사
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Any non-empty b_numbers counts as already assigned, so the insert below
                        // is skipped.
                        if(Oledbreader["b_numbers"].ToString()!="")
                            check = true;
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                if (!check)
                {	//미할당 번호에 대해서만 처리

                    // The first eight characters of date form the LIKE prefix. For a "yyyy-MM-dd"
                    // string that is the year, the month and the trailing dash, so the sequence
                    // restarts each month.
                    string cstr = date.Substring(0, 8);
                    string cstr2 = "";
                    try
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@cstr", cstr + "%");
                        Oledbcomm.CommandText = "select MAX(b_numbers) from BuySell_tran where cstr(t_date) like @cstr";
                        // If the month has no rows, MAX is null and ToString gives "".
                        // Convert.ToInt64("") then throws, and the catch below starts the sequence
                        // at 1. Otherwise MAX 7 gives 8.
                        cstr2 = Oledbcomm.ExecuteScalar().ToString();
                        number = Convert.ToInt64(cstr2) + 1;
                    }
                    catch //전주 처음 등록 시에는 number는 항상 1부터
                    {
                        number = 1;
                    }

                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@t_date", date);
                    // keys and number are longs written into the text. Only @t_date is bound,
                    // matching the one parameter added above.
                    temp = "insert into BuySell_tran(keyindex,b_numbers,t_date) values(";
                    temp += keys;
                    temp += "," + number;
                    temp += ",@t_date)";
                    Oledbcomm.CommandText = temp;
                    Oledbcomm.ExecuteNonQuery();
                }
                // Reads back the stored number whether it was just inserted or already present. A
                // date shorter than eight characters throws in Substring and the method returns
                // "".
                bnumber = tran_check(keys.ToString());

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return bnumber;
        }
        /// <summary>
        /// Inserts a Tran header with a month-scoped sequence number. It stamps t_num with the new
        /// autonumber, leaves keyindex pointing at it, and returns true; any failure returns false.
        /// </summary>
        public bool tran_add(long num, int d_type, string o_num, string total_price, int amount_option, string amount, string t_date, string one_memo, string addinfo)	//명세서 등록
        {
            string temp = "";
            long number = 0;
            // An empty o_num is stored as "0".
            if (o_num == "")
                o_num = "0";
            try
            {
                //이번달의 마지막 번호를 구함
                Oledbcomm.CommandText = "select MAX(numbers) from Tran where t_date between cdate('" + make_start(Convert.ToDateTime(t_date), "month") + "') and cdate('" + make_end(Convert.ToDateTime(t_date), "month") + "')";
                if (Oledbcomm.ExecuteScalar().ToString() != "")
                    number = ConvertInt64(Oledbcomm.ExecuteScalar().ToString()) + 1;
                else
                    number = 1;
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", o_num);
                Oledbcomm.Parameters.Add("@total_price", total_price);
                Oledbcomm.Parameters.Add("@amount", amount);
                Oledbcomm.Parameters.Add("@t_date", t_date);
                Oledbcomm.Parameters.Add("@one_memo", one_memo);
                Oledbcomm.Parameters.Add("@addinfo", addinfo);
                // number_date takes the same value as t_date. tran_check2 later reads the year and
                // month from it.
                Oledbcomm.Parameters.Add("@number_date", t_date);
                temp = "insert into Tran(";
                temp += "d_type";
                temp += ",o_num";
                temp += ",total_price";
                temp += ",amount_option";
                temp += ",amount";
                temp += ",t_date";
                temp += ",one_memo";
                temp += ",addinfo";
                temp += ",numbers,number_date";
                temp += ") values(";
                // d_type is written as the literal 2; the d_type argument is not used in this
                // insert.
                temp += "2";
                temp += ",@o_num";
                temp += ",@total_price";
                temp += "," + amount_option;
                temp += ",@amount";
                temp += ",@t_date";
                temp += ", @one_memo";
                temp += ", @addinfo";
                temp += "," + number;
                temp += ",@number_date";
                temp += ")";
                Oledbcomm.CommandText = temp;
                Oledbcomm.ExecuteNonQuery();

                //--auto_key 불러오기
                Oledbcomm.CommandText = "select @@IDENTITY";
                // Must follow the insert directly so @@IDENTITY returns this row's key. It then
                // becomes the shared keyindex for tran_office_add and tran_product_add.
                keyindex = ConvertInt64(Oledbcomm.ExecuteScalar());
                Oledbcomm.CommandText = "update Tran set t_num=" + keyindex + " where num=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Updates Tran row num and points keyindex at it for the office and product calls that
        /// follow. It returns true on success and false after any error. d_type, numbers and
        /// number_date are left unchanged.
        /// </summary>
        public bool tran_update(long num, int d_type,string o_num, string total_price, int amount_option, string amount, string t_date, string one_memo, string addinfo)	//명세서 수정
        {
            string temp = "";
            if (o_num == "")
                o_num = "0";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@total_price", total_price);
                // The Add order follows the SET list. amount_option is inlined, so it takes no
                // position.
                Oledbcomm.Parameters.Add("@o_num", o_num);
                Oledbcomm.Parameters.Add("@amount", amount);
                Oledbcomm.Parameters.Add("@t_date", t_date);
                Oledbcomm.Parameters.Add("@one_memo", one_memo);
                Oledbcomm.Parameters.Add("@addinfo", addinfo);
                temp = "update Tran set ";
                temp += "total_price=@total_price";
                temp += ", o_num=@o_num";
                temp += ", amount_option=" + amount_option;
                temp += ", amount=@amount";
                temp += ", t_date=@t_date";
                temp += ", one_memo=@one_memo";
                temp += ", addinfo=@addinfo";
                temp += " where num=" + num;
                keyindex = num;
                Oledbcomm.CommandText = temp;
                Oledbcomm.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Adds the statement's office row, keyed by keyindex from tran_add or tran_update. Unlike
        /// the Tax version, it also stores a phone number.
        /// </summary>
        public void tran_office_add(string serial,string c_name,string p_name,string add1,string add2,string cate1,string cate2,string phone)		//거래처 등록
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@t_num", keyindex);
                Oledbcomm.Parameters.Add("@serial", serial);
                Oledbcomm.Parameters.Add("@c_name", c_name);
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@address1", add1);
                Oledbcomm.Parameters.Add("@address2", add2);
                Oledbcomm.Parameters.Add("@cate1", cate1);
                Oledbcomm.Parameters.Add("@cate2", cate2);
                Oledbcomm.Parameters.Add("@phone", phone);
                Oledbcomm.CommandText = "insert into Tran_office(t_num,serial,c_name,p_name,address1,address2,cate1,cate2,phone) values(@t_num,@serial,@c_name,@p_name,@address1,@address2,@cate1,@cate2,@phone)";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Rewrites the Tran_office row whose t_num equals keyindex, so the header call must come
        /// first.
        /// </summary>
        public void tran_office_update(string serial, string c_name, string p_name, string add1, string add2, string cate1, string cate2, string phone)	//거래처 수정
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@serial", serial);
                Oledbcomm.Parameters.Add("@c_name", c_name);
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@address1", add1);
                Oledbcomm.Parameters.Add("@address2", add2);
                Oledbcomm.Parameters.Add("@cate1", cate1);
                Oledbcomm.Parameters.Add("@cate2", cate2);
                Oledbcomm.Parameters.Add("@phone", phone);
                Oledbcomm.CommandText = "update Tran_office set serial=@serial, c_name=@c_name, p_name=@p_name, address1=@address1, address2=@address2, cate1=@cate1, cate2=@cate2, phone=@phone where t_num=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Attaches one product line to the statement in keyindex. Empty unit, stock, price and tax
        /// become "0" as in tax_product_add.
        /// </summary>
        public void tran_product_add(string p_name,string p_standard,string p_unit,string p_stock,string p_price,string p_tax,string p_punit,string p_code)	//제품 첨부
        {
            try
            {
                if (p_unit == "")
                    p_unit = "0";
                if (p_stock == "")
                    p_stock = "0";
                if (p_price == "")
                    p_price = "0";
                if (p_tax == "")
                    p_tax = "0";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p_name", p_name);
                Oledbcomm.Parameters.Add("@p_standard", p_standard);
                Oledbcomm.Parameters.Add("@p_unit", p_unit);
                Oledbcomm.Parameters.Add("@p_stock", p_stock);
                Oledbcomm.Parameters.Add("@p_price", p_price);
                Oledbcomm.Parameters.Add("@p_tax", p_tax);
                Oledbcomm.Parameters.Add("@p_punit", p_punit);
                // @t_num and @p_code follow the column order of the insert text below.
                Oledbcomm.Parameters.Add("@t_num", keyindex);
                Oledbcomm.Parameters.Add("@p_code", p_code);
                Oledbcomm.CommandText = "insert into Tran_products(p_name,p_standard,p_unit,p_stock,p_price,p_tax,p_punit,t_num,p_code)";
                Oledbcomm.CommandText += " values(@p_name,@p_standard,@p_unit,@p_stock,@p_price,@p_tax,@p_punit,@t_num,@p_code)";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Deletes the statement's product lines. A num of 0 adds no WHERE clause and empties
        /// Tran_products.
        /// </summary>
        public void tran_product_del(long num)	//제품 첨부 삭제
        {
            try
            {
                Oledbcomm.CommandText = "delete from Tran_products";
                if (num != 0)
                    Oledbcomm.CommandText += " where t_num=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Deletes by t_num, or empties Tran_office when num is 0.
        /// </summary>
        public void tran_office_del(long num)	//거래처 삭제
        {
            try
            {
                Oledbcomm.CommandText = "delete from Tran_office";
                if (num != 0)
                    Oledbcomm.CommandText += " where t_num=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Deletes only the header. Unlike tax_list_del, it leaves the BuySell rows alone.
        /// </summary>
        public void tran_list_del(long num)	//명세서 삭제
        {
            try
            {
                Oledbcomm.CommandText = "delete from Tran";
                if (num != 0)
                    Oledbcomm.CommandText += " where num=" + num;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Removes the header, the office row and the product lines. Each step catches its own
        /// errors, so the later steps still run after a failure.
        /// </summary>
        public void tran_del(long num)
        {
            tran_list_del(num);
            tran_office_del(num);
            tran_product_del(num);
        }
        /// <summary>
        /// Loads an order's product lines from Ord_products into a new table named "product". It
        /// selects the same columns as tran_load_product except p_code.
        /// </summary>
        public DataTable ord_load_product(long num)	//발주 제품
        {
            dt = new DataTable("product");
            try
            {
                //관련 테이블을 생성한다.
                Oledbcomm.CommandText = "select p_name,p_standard,p_unit,p_stock,p_price,p_tax,p_punit from Ord_products where t_num=" + num;
                // The shared command becomes the adapter's SelectCommand, so Fill runs the query
                // set just above.
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
    }
}
