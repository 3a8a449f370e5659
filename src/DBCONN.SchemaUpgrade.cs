/*
 * Builds inventory-adjustment grids from an OleDb database that uses Access SQL syntax, deletes
 * one day's adjustment records, reads and rewrites the positional accept_check flag string in
 * admin, and brings the database schema up to date. Every query shares the Oledbcomm command,
 * Oledbadapter and Oledbreader fields, so calls must run one at a time, and each sets CommandText
 * before it executes. ChecK_db_version reads the version number stored in Check_db and applies
 * each pending upgrade step in ascending order. version_up records each finished step so that a
 * later start resumes after it. Most failures go to exception(...), and the method then returns a
 * default value.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using ADOX;
using System.Data;
using System.Drawing.Imaging;

namespace selvalin
{    
    public partial class DBCONN
    {
        /// <summary>
        /// Returns one row per product (or only product numbers when it is non-zero). Each row
        /// holds the stock on hand before the given day, the adjustment quantity and unit price for
        /// that day, and the quantity after adjustment. The stock field decides where the price
        /// comes from. pc_num decides whether the day's recorded adjustment is shown or a blank
        /// adjustment of "0" is offered. Both the shared field dt and the return value refer to the
        /// table built here.
        /// </summary>
        public DataTable Move_update_product(int numbers, string date, long pc_num)
        {
            dt = new DataTable("product");
            DataTable middle_table = new DataTable("middle");
            DataTable price_table = new DataTable("price");
            DataTable price_table2 = new DataTable();
            // Columns are added by name only, so they default to string type. Numbers such as
            // pre_num are therefore stored in their string form.
            dt.Columns.Add("pnum");            
            dt.Columns.Add("상품코드");
            dt.Columns.Add("품목명");
            dt.Columns.Add("규격");
            dt.Columns.Add("상세규격");
            dt.Columns.Add("현재수량");
            dt.Columns.Add("조정수량");
            dt.Columns.Add("단가");
            dt.Columns.Add("조정후수량");

            middle_table.Columns.Add("pnum");
            middle_table.Columns.Add("unit");
            middle_table.Columns.Add("price");

            string sql = "";
            string sql2 = "";
            // Reused for every row: it holds the stock on hand before the day for the product
            // currently being built.
            double pre_num = 0;

            try
            {
                // Zero means all products. Otherwise a single product is selected, e.g. numbers=12
                // appends " where P.num=12" after the joins.
                if (numbers != 0) sql2 = " where P.num=" + numbers;

                // With stock==1 the price is the average stock_price of the product's earlier
                // transactions. Any other value takes the price from Products.last_price instead.
                if (stock == 1)     //원가
                {                    
                    sql = "SELECT P.num,pcode,pname,pstandard,pdstandard,pright_unit,";
                    sql += "IIf(IsNull(chan_unit),0,chan_unit) AS cha_unit, ";                                  //조정수량
                    sql += "IIf(IsNull(chan_unit_price),0,chan_unit_price) AS cha_unit_price, ";                //조정단가   
                    sql += "IIf(IsNull(PS.puni1),0,PS.puni1) AS punits1, ";                                     //점점입고량                    
                    sql += "IIf(IsNull(PS.puni2),0,PS.puni2) AS punits2, ";                                     //점점출고량                    
                    sql += "IIf(IsNull(PS.pre_stock1),0,PS.pre_stock1) AS stocks1 ";                            //원가 (매입단가)
                    sql += "FROM   (( Products AS P LEFT JOIN (SELECT p_num, ";
                    // puni1 adds up the units of rows whose atype is 1, 7, 93 or 99, counting a
                    // row negative when its sub_type is 2. puni2 does the same for atype 2 or 6
                    // with sub_type 8. Example: rows of 10 and 3 units, where the 3 has sub_type
                    // 2, give puni1 = 10 - 3 = 7.
                    sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) AS puni1, ";
                    sql += "SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) AS puni2, ";
                    sql += "avg(stock_price) AS pre_stock1 ";
                    sql += "FROM    BuySell_Products AS PS ";
                    // Counts only rows dated before the end of the given day. It leaves out atype
                    // 93 rows dated inside that day, so the day's own adjustment is not already
                    // part of the current quantity; the chan join below shows it separately.
                    sql += " where (bsdate<cdate('"+make_end(Convert.ToDateTime(date),"day")+"') AND (NOT (atype=93 and bsdate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"')))) ";
                    sql += " GROUP BY p_num)  AS PS ON(P.num = PS.p_num)) ";
                    // The chan subquery supplies that day's atype 93 row for each product. If a
                    // product has two such rows that day, the outer join returns that product
                    // twice.
                    sql += "LEFT OUTER JOIN (select p_num,unit as chan_unit,unit_price as chan_unit_price from BuySell_products where atype=93 and bsdate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"'))  AS chan ON(P.num=chan.p_num))"+sql2;
                }
                else    //재고평가방법에 따름
                {
                    // The same query as the stock==1 branch, except that stocks1 is the product's
                    // last_price and no average is computed.
                    sql = "SELECT P.num,pcode,pname,pstandard,pdstandard,pright_unit,last_price AS stocks1, ";
                    sql += "IIf(IsNull(chan_unit),0,chan_unit) AS cha_unit, ";                                  //조정수량
                    sql += "IIf(IsNull(chan_unit_price),0,chan_unit_price) AS cha_unit_price, ";                //조정단가
                    sql += "IIf(IsNull(PS.puni1),0,PS.puni1) AS punits1, ";                                     //점점입고량                    
                    sql += "IIf(IsNull(PS.puni2),0,PS.puni2) AS punits2 ";                                     //점점출고량                    
                    sql += "FROM   (( Products AS P LEFT JOIN (SELECT p_num, ";
                    sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) AS puni1, ";
                    sql += "SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) AS puni2 ";
                    sql += "FROM    BuySell_Products AS PS ";
                    sql += " where (bsdate<cdate('" + make_end(Convert.ToDateTime(date), "day") + "') AND (NOT (atype=93 and bsdate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "')))) ";
                    sql += " GROUP BY p_num)  AS PS ON(P.num = PS.p_num)) ";
                    sql += "LEFT OUTER JOIN (select p_num,unit as chan_unit,unit_price as chan_unit_price from BuySell_products where atype=93 and bsdate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))  AS chan ON(P.num=chan.p_num))" + sql2;
                }
                sql += " ORDER BY pcode,pname,pstandard,pdstandard";
                // Runs on the shared command and adapter. price_table2 is the only table filled
                // from the database here; dt is then built from it row by row.
                Oledbcomm.CommandText = sql;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(price_table2);

                // Each row has its own try, so a row whose values fail to convert is reported and
                // left out while the remaining products are still added.
                for (int i = 0; i < price_table2.Rows.Count; i++)
                {
                    try
                    {
                        DataRow rows = dt.NewRow();
                        rows["pnum"] = price_table2.Rows[i]["num"];
                        rows["상품코드"] = price_table2.Rows[i]["pcode"];
                        rows["품목명"] = price_table2.Rows[i]["pname"];
                        rows["규격"] = price_table2.Rows[i]["pstandard"];
                        rows["상세규격"] = price_table2.Rows[i]["pdstandard"];

                        //-누적재고 계산
                        pre_num = Convert.ToDouble(price_table2.Rows[i]["punits1"].ToString()) - Convert.ToDouble(price_table2.Rows[i]["punits2"].ToString());

                        rows["현재수량"] = com(pre_num.ToString(), true, "unit");
                        // The stored adjustment is shown only when editing an existing adjustment
                        // (pc_num non-zero) and the day's adjustment unit is not the string "0".
                        // Otherwise a zero adjustment is offered at the stocks1 price.
                        if (pc_num != 0 && price_table2.Rows[i]["cha_unit"].ToString() != "0")
                        {
                            rows["조정수량"] = price_table2.Rows[i]["cha_unit"];
                            rows["단가"] = price_table2.Rows[i]["cha_unit_price"];
                        }
                        else
                        {
                            rows["조정수량"] = "0";
                            rows["단가"] = com(price_table2.Rows[i]["stocks1"].ToString(), false, "unit");
                        }
                        // The "0" set in the else branch above, or a stored "0", keeps the
                        // after-adjustment quantity equal to pre_num. Otherwise the two are added,
                        // e.g. 15 + (-3) = 12.
                        if (rows["조정수량"].ToString() != "0")  //기초재고에 조정수량을 더한다
                            rows["조정후수량"] = pre_num + Convert.ToDouble(rows["조정수량"].ToString());
                        else
                            rows["조정후수량"] = pre_num;
                        dt.Rows.Add(rows);
                        rows = null;
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                
            }
            catch (Exception ex)
            {
                // On a query failure the error is reported and dt is returned with no rows,
                // because the row loop never ran.
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Returns the pc_num of a Products_change row dated on the given day. If several rows
        /// match, the last one read wins. The result is 0 when none match or the query fails.
        /// </summary>
        public long Move_get_num(DateTime date)
        {
            long num = 0;

            try
            {
                Oledbcomm.CommandText = "select pc_num from Products_change where pc_date between cdate('" + make_start(date, "day") + "') and cdate('" + make_end(date, "day") + "')";
                // Uses the shared reader field. It is closed after the loop so that later commands
                // on the same connection can run.
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // A NULL pc_num reads as "" and is skipped, so it does not overwrite a
                        // value found in an earlier row.
                        if (Oledbreader["pc_num"].ToString() != "")
                            num = ConvertInt64(Oledbreader["pc_num"].ToString());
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
            return num;
        }

        //재고조정 수정시 data delete
        public void Move_update_delete(long pc_num, DataTable dt_product,string date)
        {           
            try
            {
                // Removes the adjustment header first and then the day's atype 93 product rows.
                // The second delete is keyed only by type and date, so it removes every such row
                // on that day, whatever pc_num they belonged to. The two statements run
                // separately, so a failure in the second leaves the first one done.
                Oledbcomm.CommandText = "delete from Products_change where pc_num=" + pc_num;
                Oledbcomm.ExecuteNonQuery();               

                Oledbcomm.CommandText = "delete from BuySell_products where atype=93 and (bsdate between cdate('" + make_start(Convert.ToDateTime(date),"day") + "') and cdate('" + make_end(Convert.ToDateTime(date),"day") + "'))";
                Oledbcomm.ExecuteNonQuery();             
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        private string type_relation(string text)
        {
            // Maps the four Korean labels to codes "2" to "5". Any other text, including null,
            // gives "1".
            if (text == "거래처") return "2";
            else if (text == "사원") return "3";
            else if (text == "신용카드") return "4";
            else if (text == "어음") return "5";
            else return "1";            
        }


        //accout거래처 삭제
        public Boolean delete_buysell_tran()
        {
            try
            {
                // Deletes by the keyindex field, which must be set before the call. The result is
                // true whenever the statement runs, even if no row matched; it is false only when
                // the statement throws.
                Oledbcomm.CommandText = "delete from BuySell_tran where keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            return true;
        }

        //수주장 번호가 있는지 테스트
        public string Db_get_BILL_office(string onum)
        {
            try
            {
                // "0" and any text that does not parse as a long return "0" without touching the
                // database. Only the parsed number is placed in the query text.
                if (onum == "0") return "0";
                long onumValue;
                if (!long.TryParse(onum, out onumValue)) return "0";
                Oledbcomm.CommandText = "SELECT o_num from Call where num=" + onumValue;
                // With no matching Call row, ExecuteScalar returns null, ToString throws, and the
                // catch returns "0". A NULL o_num becomes "".
                return Oledbcomm.ExecuteScalar().ToString();
            }
            catch
            {
                return "0";
            }
        }

        //공백을 0으로 바꾼다
        public string null_to_zero(string strValue)
        {
            // Only null and the empty string become "0". Whitespace such as " " is returned
            // unchanged.
            if (strValue == null || strValue == "")
                return "0";
            else
                return strValue;
        }

        //Null값을 ""로 바꾼다
        public string null2Void(string strValue)
        {
            if (strValue == null)
                return "";
            else
                return strValue;
        }

        #region 입력된 문자열을 long형으로 변환합니다
        public long ConvertInt64(string aaa)
        {
            // Empty text gives 0. A null string reaches Convert.ToInt64, which returns 0 for null.
            if (aaa == "") return 0;

            try
            {
                return Convert.ToInt64(aaa);
            }
            catch
            {
                return Convert.ToInt64(Convert.ToDouble(aaa));
            }
        }
        public long ConvertInt64(double aaa)
        {
            try
            {
                // Rounds to nearest with halves to even, e.g. 2.5 gives 2. NaN and values outside
                // the long range throw, and the method then returns 0.
                return Convert.ToInt64(aaa);
            }
            catch { }
            return 0;
        }

        public long ConvertInt64(object aaa)
        {
            try
            {
                // Unlike the string overload, a fractional value such as "12.5" fails to parse and
                // yields 0. A null argument also throws inside the try and yields 0, and so does
                // DBNull, whose text is "".
                return Convert.ToInt64(aaa.ToString());
            }
            catch { }
            return 0;
        }
        #endregion

        #region admin 정보 select
        /// <summary>
        /// Has no try, so a failing query throws to the caller. The local dt hides the class field
        /// of the same name, which stays unchanged.
        /// </summary>
        public DataTable GetAdminData()
        {
            Oledbcomm.CommandText = "SELECT company_name,president,serial,cate1,cate2,phone,fax,email,zipcode,address1,address2,web_id FROM Admin";
            DataTable dt = new DataTable("data");
            Oledbadapter.SelectCommand = Oledbcomm;
            Oledbadapter.Fill(dt);
            return dt;
        }
        #endregion

        #region accept_check가져오기
        public bool IsAcceptCheck()
        {
            try
            {
                Oledbcomm.CommandText = "select accept_check FROM admin";
                // Only the first character of accept_check is tested. An empty value or a NULL
                // column makes the Substring or ToString call throw, and the result is false.
                if (Oledbcomm.ExecuteScalar().ToString().Substring(0,1) == "1") return true;
            }
            catch
            {
                return false;
            }
            return false;
        }

        //특정자리수 값을 알아낸다
        public bool IsTransCheck(int digit, string tranValue)
        {
            try
            {
                Oledbcomm.CommandText = "select accept_check FROM admin";
                // digit is a zero-based position in accept_check, e.g. "0100000000" with digit 1
                // and tranValue "1" gives true. A position past the end of the string throws and
                // gives false.
                if (Oledbcomm.ExecuteScalar().ToString().Substring(digit, 1) == tranValue) return true;
            }
            catch
            {
                return false;
            }
            return false;
        }

        //일괄 송신체크 저장
        public bool TransSubmit(int digit,string tranValue)
        {
            string str = "";
            try
            {
                Oledbcomm.CommandText = "SELECT accept_check FROM admin";
                str = Oledbcomm.ExecuteScalar().ToString();
                if (str != "")
                {
                    // Replaces the character at position digit, e.g. "0000000000" with digit 2 and
                    // "1" becomes "0010000000". A digit at or beyond the string's length throws
                    // and returns false. An empty stored value skips the update and also returns
                    // false.
                    str = str.Substring(0, digit) + tranValue + str.Substring(digit + 1);
                    // The statement has no WHERE clause, so every admin row is rewritten. The
                    // method reports success only when exactly one row was affected.
                    Oledbcomm.CommandText = "UPDATE admin SET accept_check=?";
                    Oledbcomm.Parameters.AddWithValue("@accept_check", str);
                    try
                    {
                        if (Oledbcomm.ExecuteNonQuery() == 1) return true;
                    }
                    finally
                    {
                        // The parameter is removed even when the update throws. Otherwise it would
                        // remain attached to the shared command and be sent with its next
                        // statement.
                        Oledbcomm.Parameters.Clear();
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        #endregion

        #region 예제 버전 생성
        public DataTable MakeData()
        {
            try
            {
                // Picks the products with the most BuySell_products rows, highest count first. The
                // inner join leaves out products with no rows at all.
                Oledbcomm.CommandText = "SELECT  TOP 100 p1.num,p1.pcode, p1.pname,p1.pstandard,p1.pdstandard,p1.punit,p1.pstock_price,p1.psale_price,p1.pretail_price,p1.last_price FROM Products p1 INNER JOIN (SELECT  p_num, count(*) AS bscount FROM BuySell_products GROUP BY p_num) bsp ON bsp.p_num = p1.num  ORDER BY bscount DESC";
                dt = new DataTable("data");
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                // On failure the shared dt is returned, as whatever table Fill had reached: empty
                // or partly filled.
                exception(ex.ToString());
            }
            return dt;
        }
        #endregion
        
        public bool ChecK_db_version()
        {
            // Replaces the shared command with a fresh one bound to Oledbconn. This drops any
            // earlier text or parameters, and it requires the connection to be set up before this
            // method is called.
            Oledbcomm = new OleDbCommand();
            Oledbcomm.Connection = Oledbconn;
            Oledbcomm.CommandText = "select ver from Check_db";

            version = 0;
            try
            {
                // A missing Check_db table, or a table with no row, makes this throw; a missing
                // row gives null from ExecuteScalar. The catch then creates the table and starts
                // from version 10000.
                version = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
            }
            catch
            {                
                try
                {
                    // If the table exists but is empty, this CREATE fails and is only logged. The
                    // insert below still adds the missing row.
                    Oledbcomm.CommandText = "CREATE TABLE Check_db ( ver long )";
                    Oledbcomm.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    exception(ex.ToString());
                }

                try
                {
                    Oledbcomm.CommandText = "insert into Check_db(ver) values(10000)";
                    Oledbcomm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
                version = 10000;
            }


            // Each block applies only when the stored version is below its number, and it calls
            // version_up after its statements succeed. A block that has run is therefore skipped
            // on every later start.
            if (version < 10001)
            {
                try
                {                    
                    Oledbcomm.CommandText = "ALTER TABLE Office ADD zipcode string(8)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10001);
                }
                catch { return false; }
            }

            if (version < 10002)
            {
                try
                {                    
                    Oledbcomm.CommandText = "ALTER TABLE Admin ADD zipcode string(8)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10002);
                }
                catch { return false; }
            }

            if (version < 10003)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE Users ADD zipcode string(8)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10003);
                }
                catch { return false; }
            }

            if (version < 10004)
            {
                try
                {
                    // From this step onward a failure is logged and the checks continue. Once a
                    // later step calls version_up, the stored version passes the failed step, and
                    // that step is not tried again.
                    Oledbcomm.CommandText = "CREATE TABLE Last_price (num autoincrement, p_num long ,o_num long,p_type string(10),unit long,l_price currency,keyindex long, list_num long,adate date)";
                    Oledbcomm.ExecuteNonQuery();

                    // Index pp covers the (p_num, o_num) pair in Last_price.
                    Oledbcomm.CommandText = "CREATE INDEX pp ON Last_price(p_num,o_num)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10004);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10005)
            {
                try
                {
                    Oledbcomm.CommandText = "update Item set iuact=4 where num=5";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10005);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10006)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE Tran_office ADD zipcode string(8)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10006);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10007)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE Tax_office ADD zipcode string(8)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10007);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10008)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE BuySell_products ADD pmemo MEMO";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10008);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10010)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE New_tax ADD monames STRING(50), moname STRING(20), moserial STRING(15), ";                    
                    Oledbcomm.CommandText += " mooption1 STRING(30), mooption2 STRING(40), mzipcode STRING(8), moaddress1 STRING(70), moaddress2 STRING(50)";
                    Oledbcomm.ExecuteNonQuery();

                    // A newly added column holds NULL in existing rows, so each new column is then
                    // set to 0 for all existing Orders.
                    Oledbcomm.CommandText = "ALTER TABLE Orders ADD state int";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "UPDATE Orders SET state=0";
                    Oledbcomm.ExecuteNonQuery();
                    
                    version_up(10010);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10011)
            {
                try
                {
                    // Joining New_tax with Admin without a condition copies the Admin company
                    // fields into every New_tax row. This needs the mo* columns from step 10010
                    // and Admin.zipcode from step 10002 to exist already.
                    Oledbcomm.CommandText = "UPDATE New_tax,Admin set monames=company_name, moname=president, moserial=serial,mooption1=cate1,mooption2=cate2,mzipcode=zipcode,moaddress1=address1,moaddress2=address2";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10011);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10012)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE BuySell ADD tran int";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "update BuySell SET tran=0";
                    Oledbcomm.ExecuteNonQuery();                    

                    version_up(10012);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10013)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE inout ADD relation int";
                    Oledbcomm.ExecuteNonQuery();

                    // Rows in inout whose i_num has no matching Item row are left with relation
                    // NULL.
                    Oledbcomm.CommandText = "update inout inner join Item on inout.i_num=Item.num set inout.relation=Item.irelative";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10013);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            if (version < 10014)
            {
                try
                {
                    // Sets every NULL charge in call to 0.
                    Oledbcomm.CommandText = "update call set charge=0 where charge is null";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10014);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            if (version < 10015)
            {
                try
                {
                    // Zeroes stock_price for rows whose sub_type is 9, 11 or 12. The averaged
                    // prices in Move_update_product then count these rows as 0.
                    Oledbcomm.CommandText = "update BuySell_products set stock_price=0 where sub_type in (9,11,12)";
                    Oledbcomm.ExecuteNonQuery();
                    
                    version_up(10015);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }


            if (version < 10016)
            {
                try
                {                    
                    // This step writes no schema change and only advances the stored version.
                    version_up(10016);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10017)
            {
                try
                {
                    // Repeats the 10014 update, so any NULL charge written after that step is also
                    // zeroed. Access table names ignore case, so Call and call are the same table.
                    Oledbcomm.CommandText = "update Call set charge=0 where charge is null";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10017);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10018)
            {
                try
                {
                    // Replaces NULL with '' in pstandard and pdstandard, both of which
                    // Move_update_product sorts on.
                    Oledbcomm.CommandText = "update Products set pdstandard='' where pdstandard is null";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "update Products set pstandard='' where pstandard is null";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10018);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10019)
            {
                try
                {
                    // Removes rows of type 93 whose unit is 0.
                    Oledbcomm.CommandText = "delete from BuySell_products where atype=93 and unit=0";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10019);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            if (version < 10020)
            {
                try
                {
                    Oledbcomm.CommandText = "update Office set otype=2 where otype is null";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10020);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            if (version < 10021)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE Office ADD onamed string(50)";
                    Oledbcomm.ExecuteNonQuery();

                    // The new onamed column starts as a copy of onames for every existing office.
                    Oledbcomm.CommandText = "update Office set onamed=onames";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10021);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10022)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE Orders ADD manager string(10)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10022);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            if (version < 10023)
            {
                try
                {
                    try
                    {
                        // Lets the window process pending messages before the call below runs.
                        // Errors from that call are logged, and the version still advances, so
                        // this step runs once whether or not the call succeeds.
                        Application.DoEvents();
                        new sql_connect(Db_send_admin());
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    version_up(10023);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10024)
            {
                try
                {
                    Oledbcomm.CommandText = "CREATE TABLE plan (num autoincrement, title string(100) ,contents memo,dates date, import string(5))";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10024);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10025)
            {
                try
                {
                    // Adds sbill_seq, set to 0 for existing rows, and Admin.web_id, which
                    // GetAdminData selects.
                    Oledbcomm.CommandText = "ALTER TABLE New_tax ADD sbill_seq long";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "update New_tax set sbill_seq=0";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "ALTER TABLE Admin ADD web_id string(20)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10025);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            if (version < 10026)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE New_tax ADD  BILL_TYPE string(2), MOD_CODE STRING(2)";
                    Oledbcomm.ExecuteNonQuery();

                    // Every row gets BILL_TYPE '01' and MOD_CODE '00' first. Rows with tax_option
                    // 3 are then changed to '03'.
                    Oledbcomm.CommandText = "update New_tax set BILL_TYPE='01', MOD_CODE='00'";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "update New_tax set BILL_TYPE='03' where tax_option=3";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10026);
                }
                catch (Exception ex)
                {
                    exception(ex.ToString());
                }
            }

            if (version < 10027)
            {
                try
                {
                    try
                    {
                        // Repeats the three statements of step 10025, each in its own try. A
                        // database where 10025 stopped partway still gets the missing columns, and
                        // errors from columns that already exist are logged and passed over.
                        Oledbcomm.CommandText = "ALTER TABLE New_tax ADD sbill_seq long";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception ex) { exception(ex.ToString()); }

                    try
                    {
                        Oledbcomm.CommandText = "update New_tax set sbill_seq=0";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception ex) { exception(ex.ToString()); }

                    try
                    {
                        Oledbcomm.CommandText = "ALTER TABLE Admin ADD web_id string(20)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception ex) { exception(ex.ToString()); }

                    version_up(10027);
                }
                catch (Exception ex){ exception(ex.ToString()); }
            }
            if (version < 10028)
            {
                try
                {
                    try
                    {
                        // Adds the new New_tax columns and then sets defaults. Rows with sbill_seq
                        // above 0 get company_state 1 and stat_code '00', which relies on
                        // sbill_seq from step 10025 or 10027.
                        Oledbcomm.CommandText = "ALTER TABLE New_tax ADD issu_id string(24), issu_seqno string(24), company_state long, bfo_issu_seqno string(24), bfo_issu_id string(24), stat_code string(2), tax_option_sub long;";
                        Oledbcomm.ExecuteNonQuery();

                        Oledbcomm.CommandText = "update new_tax set tax_option_sub=0, company_state=0, stat_code='';";
                        Oledbcomm.ExecuteNonQuery();

                        Oledbcomm.CommandText = "update new_tax set company_state=1, stat_code='00' where sbill_seq>0;";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception ex) { exception(ex.ToString()); }


                    try
                    {
                        Oledbcomm.CommandText = "update New_tax set issu_seqno=''";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception ex) { exception(ex.ToString()); }

                    try
                    {
                        // Attempts the web_id column again, as in steps 10025 and 10027. An error
                        // when the column already exists is only logged.
                        Oledbcomm.CommandText = "ALTER TABLE Admin ADD web_id string(20)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception ex) { exception(ex.ToString()); }

                    version_up(10028);
                }
                catch (Exception ex){ exception(ex.ToString()); }
            }

            if (version < 10029)
            {
                try
                {
                    try
                    {
                        Oledbcomm.CommandText = "ALTER TABLE New_tax DROP MOD_CODE";
                    }
                    catch { }

                    // Adds MODY_CODE and sets it to '00' for every existing row.
                    Oledbcomm.CommandText = "ALTER TABLE New_tax ADD MODY_CODE STRING(2)";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "update New_tax set MODY_CODE='00'";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10029);
                }
                catch (Exception ex) { exception(ex.ToString()); }
            }

            //팝업창 관리 테이블 추가 2012-07-11
            if (version < 10030)
            {
                try
                {
                    // Creates the Popup table, then an index named popup_index on popIndex.
                    Oledbcomm.CommandText = "CREATE TABLE Popup (popIndex autoincrement, startDate datetime ,endDate datetime,notShowDate datetime,width long,height long,imgFile string(50), linkUrl string(100));";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.CommandText = "CREATE INDEX popup_index ON Popup(popIndex)";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10030);
                }
                catch (Exception ex) { exception(ex.ToString()); }
            }

            //accept_check 컬럼 추가 2012-09-17
            if (version < 10031)
            {
                try
                {                    
                    Oledbcomm.CommandText = "ALTER TABLE admin ADD accept_check STRING(10)";
                    Oledbcomm.ExecuteNonQuery();

                    // Ten '0' characters: these are the positions read by IsAcceptCheck and
                    // IsTransCheck and rewritten by TransSubmit.
                    Oledbcomm.CommandText = "UPDATE admin SET accept_check='0000000000'";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10031);                    
                }
                catch (Exception ex) { exception(ex.ToString()); }

            }

            if (version < 10032)
            {
                try
                {
                    Oledbcomm.CommandText = "ALTER TABLE Admin ADD sms_check_tax string(2), sms_check_fax string(2), sms_contents1 string(200),sms_contents2 string(200),sms_contents3 string(200),sms_contents4 string(200),sms_contents_fax string(200), sms_send_tax string(30), sms_send_fax string(30)";
                    Oledbcomm.ExecuteNonQuery();

                    // Both new SMS check flags start as '0' in every Admin row.
                    Oledbcomm.CommandText = "update Admin SET sms_check_tax='0', sms_check_fax='0';";
                    Oledbcomm.ExecuteNonQuery();

                    version_up(10032);
                }
                catch (Exception ex) { exception(ex.ToString()); }
            }
            // Reached whenever none of the first three steps failed, even if a later step was only
            // logged as an error.
            return true;
        }
        /// <summary>
        /// Writes the new number to every Check_db row and then to the version field, which the
        /// parameter of the same name hides here. On failure it returns false and the field keeps
        /// its old value. The steps above do not check this result, so the same step runs again on
        /// the next start.
        /// </summary>
        private bool version_up(long version)
        {
            try
            {
                Oledbcomm.CommandText = "update Check_db set ver=" + version;
                Oledbcomm.ExecuteNonQuery();
                this.version = version;
            }
            catch
            {
                return false;
            }
            return true;
        }

    }
}
