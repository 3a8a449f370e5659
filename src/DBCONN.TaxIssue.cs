/*
 * These DBCONN methods run OleDb queries for New_tax invoice records, for the BuySell rows tied to
 * them through tax_out, and for product stock adjustments kept in Products_change and in atype 93
 * BuySell_products rows. They share the class's Oledbcomm command, Oledbadapter and Oledbreader
 * fields, and several of them also share the dt field. Each call therefore rewrites CommandText,
 * and most calls clear the parameter list first. A reader has to be closed before the next command
 * runs on that command object. The update methods find their New_tax row by the num that
 * Db_tax_num_input inserts and returns. Most failures go to exception, and the method then returns
 * its default: an empty or partly filled table, 0, -1, "" or false.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
namespace selvalin
{
    ///
    ///기본 DB
    ///


    public partial class DBCONN
    {
        //품명 윅셔널 서치
        public DataTable quick_search_igname(String str)
        {
            // Builds a table named igname with a single column, name, holding the distinct igname
            // values that contain str anywhere. An empty str makes the pattern '%%', which matches
            // every non-null igname. If the query fails, the table is returned empty.
            DataTable dt = new DataTable("igname");
            try
            {
                // OleDb binds parameters by position, not by name. Parameters left over from an
                // earlier call on the shared command would shift that binding, so they are cleared
                // here.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                Oledbcomm.CommandText = "select DISTINCT igname AS name from Item where igname like '%'+@str+'%'";
                // The shared command is set as the adapter's SelectCommand so that Fill runs this
                // exact query.
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return dt;
        }

        //비용 구분 윅서널 서치
        public DataTable quick_search_expense(String str, int choice)
        {
            DataTable dt = new DataTable("expense");
            try
            {

                dt = new DataTable("expense");
                Oledbcomm.Parameters.Clear();

                Oledbcomm.Parameters.Add("@str", str);
                // A choice of 0 limits the search to iuact=1. Any other value, including a
                // negative one, limits it to iuact=7.
                if (choice == 0)
                { Oledbcomm.CommandText = "select DISTINCT igname AS name from Item where (iuact=1) and igname like '%'+@str+'%'"; }
                else
                { Oledbcomm.CommandText = "select DISTINCT igname AS name from Item where (iuact=7) and igname like '%'+@str+'%'"; }
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return dt;
        }

        //내부 구동 함수

        //미발행 소계산서 선택
        public void update_tax_out(ArrayList numbers, long tax_num)
        {
            try
            {
                if (numbers.Count != 0)
                {
                    // Runs one UPDATE per key, with no transaction around them. The catch is
                    // outside the loop, so one failing key stops the loop and leaves the earlier
                    // keys already changed.
                    for (int i = 0; i < numbers.Count; i++)
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@keyindex", numbers[i].ToString());
                        // tax_num is written straight into the SQL text as a number, while
                        // keyindex is bound as the single positional parameter.
                        Oledbcomm.CommandText = "update BuySell set tax_out=" + tax_num + " where keyindex=@keyindex";
                        Oledbcomm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }

        }
        //조건별 selection 출력 함수
        public DataTable select_tax_infomation(string o_num, DateTime d1, DateTime d2, int option1, int option2, long keys, string type)
        {
            //출력 dataTable 초기화
            dt = new DataTable("chit");
            // Assigns to the class field dt, not to a local. The caller keeps this table, but a
            // later Make_datas or Db_tax_load call points the field at a new table. The product
            // columns and count are left empty by the first pass and filled by the second pass.
            dt.Columns.Add("num");
            dt.Columns.Add("date");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("count");
            dt.Columns.Add("s_price");
            dt.Columns.Add("a_price");
            dt.Columns.Add("t_price");
            dt.Columns.Add("check");
            //type 구분 함수
            int asset_type = 2;


            try
            {
                //type
                if (type == "매입")
                {
                    // atype is 1 only when type equals the literal above. Any other string,
                    // including an empty one, selects atype 2.
                    asset_type = 1;
                }
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", o_num);
                // Selects rows for office o_num whose tax_out is 0 or equals keys, so one list
                // holds both unassigned rows and rows already on invoice keys. adate must fall
                // within whole days from d1 to d2. amount_option must lie between option1+1 and
                // option2+1; for example, option1=0 and option2=2 allow values 1 to 3.
                Oledbcomm.CommandText = "select keyindex, adate, supply_price, amount_price,tax_out from BuySell where atype=" + asset_type + " and o_num=@o_num"
                    + " and tax_out in (0," + keys
                    + ") and adate between cdate('" + make_start(d1, "day").ToString() + "') and cdate('" + make_end(d2, "day")
                    + "') and amount_option between " + (option1 + 1) + " and " + (option2 + 1) + "";

                // This reader must be closed before the second pass, because that pass reuses
                // Oledbcomm for its own readers.
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        long supply_cost = 0;
                        long taxing_cost = 0;
                        long total_cost = 0;

                        DataRow dr = dt.NewRow();
                        dr["num"] = Oledbreader[0];
                        // The "u" format starts with yyyy-MM-dd, so taking the first 10 characters
                        // keeps only the date part.
                        dr["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        supply_cost = ConvertInt64(Oledbreader[2].ToString());
                        taxing_cost = ConvertInt64(Oledbreader[3].ToString());
                        // The row total is supply plus tax; for example, 10000 supply and 1000 tax
                        // give a t_price of 11000.
                        total_cost = supply_cost + taxing_cost;
                        dr["s_price"] = supply_cost.ToString();
                        dr["a_price"] = taxing_cost.ToString();
                        dr["t_price"] = total_cost.ToString();
                        // check holds the raw tax_out value for now. The second pass rewrites 0 as
                        // -1.
                        dr["check"] = Oledbreader["tax_out"].ToString();
                        dt.Rows.Add(dr);

                    }
                    catch (Exception e1)
                    {
                        // A row that fails to convert is reported and skipped, and the loop moves
                        // on to the next row.
                        exception(e1.ToString());
                    }

                }
                Oledbreader.Close();

                int count = 0;
                // Second pass: for each selected BuySell row, reads its BuySell_products lines,
                // left-joined to Products for the product's name and standards.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        count = 0;
                        Oledbcomm.Parameters.Clear();
                        //품목 개수
                        Oledbcomm.CommandText = "SELECT bs.num,bs.p_num,keyindex,pname,pstandard,pdstandard " +
               "FROM BuySell_products AS bs LEFT OUTER JOIN" +
               " (SELECT p.num, pname,pstandard,pdstandard FROM Products" +
               " AS p )  AS p ON(bs.p_num = p.num) where keyindex=" + dt.Rows[i]["num"].ToString();
                        Oledbreader = Oledbcomm.ExecuteReader();

                        while (Oledbreader.Read())
                        {
                            try
                            {
                                // Only the first product line fills the name and standard columns,
                                // but every line is counted. Three lines give the first product's
                                // details and a count of 3. A line whose p_num has no match in
                                // Products is still counted, with empty names.
                                if (count == 0)
                                {
                                    dt.Rows[i]["pname"] = Oledbreader["pname"].ToString();
                                    dt.Rows[i]["pstandard"] = Oledbreader["pstandard"].ToString();
                                    dt.Rows[i]["pdstandard"] = Oledbreader["pdstandard"].ToString();
                                }
                                count++;
                            }
                            catch (Exception e1)
                            {
                                exception(e1.ToString());
                            }
                        }
                        // A row with no product lines gets a count of 0 and keeps empty product
                        // columns.
                        dt.Rows[i]["count"] = count;
                        // A tax_out of 0 becomes "-1". Any other value, meaning the keys invoice,
                        // stays as it is.
                        if (dt.Rows[i]["check"].ToString() == "0")
                        {
                            dt.Rows[i]["check"] = "-1";
                        }
                        Oledbreader.Close();
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return dt;
        }

        //db input 함수
        //소계산서 생성
        public int Db_tax_num_input(int atype)
        {
            //일단 데이터 기초는 소계산서 번호 , 수취용인지 청구용인지
            string command = "";
            try
            {
                // Inserts a New_tax row with only atype set. Every other column keeps its table
                // default until one of the save methods fills it.
                command = "insert into New_tax(atype) " +
                    "values(" + atype + ")";
                Oledbcomm.CommandText = command;
                Oledbcomm.ExecuteNonQuery();

                // @@IDENTITY returns the last identity value generated on this connection. It must
                // therefore run right after the insert, with no other insert in between.
                Oledbcomm.CommandText = "select @@IDENTITY";
                return Convert.ToInt32((Oledbcomm.ExecuteScalar()));

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            // A return value of 0 means the insert or the identity read failed.
            return 0;
        }
        //제작된 tax_number 를 buysell에 넣기위해 저장
        public void Db_tax_buysell(string keyindex, long keys)
        {
            try
            {
                // Same single-row update as one pass of update_tax_out: keyindex is a parameter
                // and keys is written into the text.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@keyindex", keyindex);
                Oledbcomm.CommandText = "update BuySell set tax_out=" + keys + " where keyindex=@keyindex";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }


        //1차 저장
        public void Db_tax_save(OleDbCommand comm2, long keys)
        {
            // Takes its parameters from comm2, which the caller fills. Because OleDb binds by
            // position, the caller must add them in the exact order of the placeholders below,
            // from @pdate through @tax_option_sub.
            string command = "";
            command = "update New_tax,Admin set ";
            // The update lists New_tax and Admin with no join condition. The mo-prefixed fields
            // and mzipcode are copied from Admin's columns, so they depend on the single Admin row
            // that input_offices leaves behind.
            command += "monames=company_name, moname=president, moserial=serial,mooption1=cate1,mooption2=cate2,mzipcode=zipcode,moaddress1=address1,moaddress2=address2,";
            command += " pdate=@pdate, ";
            command += "tax_number=@tax_number, ";
            command += "write_type=@write_type,";
            command += "pay_type=@pay_type, ";
            command += "search_date1=@search_date1,";
            command += "search_date2=@search_date2,";
            command += "search_option1=@search_option1,";
            command += "search_option2=@search_option2,";
            command += "o_num=@o_num,";
            command += "oserial=@oserial,";
            command += "onames=@onames,";
            command += "oname=@oname,";
            command += "oaddress1=@oaddress1,";
            command += "oaddress2=@oaddress2,";
            command += "ooption1=@ooption1,";
            command += "ooption2=@ooption2,";
            command += "detail_type=@detail_type,";
            command += "New_tax.memos=@memos,";
            command += "tax_option=@tax_option,";
            command += "tax=@tax,";
            command += "supply_price=@supply_price,";
            command += "tax_price=@tax_price,";
            command += "total_price=@total_price,";
            command += "month_0=@month_0,";
            command += "day_0=@day_0,";
            command += "product_0=@product_0,";
            command += "unit_0=@unit_0,";
            command += "price_0=@price_0,";
            command += "supply_0=@supply_0,";
            command += "tax_0=@tax_0,";
            command += "month_1=@month_1,";
            command += "day_1=@day_1,";
            command += "product_1=@product_1,";
            command += "unit_1=@unit_1,";
            command += "price_1=@price_1,";
            command += "supply_1=@supply_1,";
            command += "tax_1=@tax_1,";
            command += "month_2=@month_2,";
            command += "day_2=@day_2,";
            command += "product_2=@product_2,";
            command += "unit_2=@unit_2,";
            command += "price_2=@price_2,";
            command += "supply_2=@supply_2,";
            command += "tax_2=@tax_2,";
            command += "month_3=@month_3,";
            command += "day_3=@day_3,";
            command += "product_3=@product_3,";
            command += "unit_3=@unit_3,";
            command += "price_3=@price_3,";
            command += "supply_3=@supply_3,";
            command += "tax_3=@tax_3, ";
            command += "bfo_issu_seqno=@bfo_issu_seqno, ";
            command += "bfo_issu_id=@bfo_issu_id, ";
            command += "MODY_CODE=@MODY_CODE, ";
            command += "tax_option_sub=@tax_option_sub, ";
            // Every save resets company_state and sbill_seq to 0.
            command += "company_state=0, ";
            command += "sbill_seq=0 ";
            command += " where num=" + keys;

            comm2.CommandText = command;
            try
            {
                comm2.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        //1차 저장
        public void Db_tax_buy_save(OleDbCommand comm2, long keys)
        {
            string command = "";
            command = "update New_tax,Admin set ";
            // Works like Db_tax_save, except that here Admin's data fills the o-prefixed fields
            // and the caller supplies the mo-prefixed ones. Placeholders from @moserial to
            // @mooption2 therefore take the positions that @oserial to @ooption2 hold in
            // Db_tax_save, and the caller's parameter order must follow this text.
            command += "onames=company_name, oname=president, oserial=serial,ooption1=cate1,ooption2=cate2,zipcode=zipcode,oaddress1=address1,oaddress2=address2,";
            command += " pdate=@pdate, ";
            command += "tax_number=@tax_number, ";
            command += "write_type=@write_type,";
            command += "pay_type=@pay_type, ";
            command += "search_date1=@search_date1,";
            command += "search_date2=@search_date2,";
            command += "search_option1=@search_option1,";
            command += "search_option2=@search_option2,";
            command += "o_num=@o_num,";
            command += "moserial=@moserial,";
            command += "monames=@monames,";
            command += "moname=@moname,";
            command += "moaddress1=@moaddress1,";
            command += "moaddress2=@moaddress2,";
            command += "mooption1=@mooption1,";
            command += "mooption2=@mooption2,";
            command += "detail_type=@detail_type,";
            command += "New_tax.memos=@memos,";
            command += "tax_option=@tax_option,";
            command += "tax=@tax,";
            command += "supply_price=@supply_price,";
            command += "tax_price=@tax_price,";
            command += "total_price=@total_price,";
            command += "month_0=@month_0,";
            command += "day_0=@day_0,";
            command += "product_0=@product_0,";
            command += "unit_0=@unit_0,";
            command += "price_0=@price_0,";
            command += "supply_0=@supply_0,";
            command += "tax_0=@tax_0,";
            command += "month_1=@month_1,";
            command += "day_1=@day_1,";
            command += "product_1=@product_1,";
            command += "unit_1=@unit_1,";
            command += "price_1=@price_1,";
            command += "supply_1=@supply_1,";
            command += "tax_1=@tax_1,";
            command += "month_2=@month_2,";
            command += "day_2=@day_2,";
            command += "product_2=@product_2,";
            command += "unit_2=@unit_2,";
            command += "price_2=@price_2,";
            command += "supply_2=@supply_2,";
            command += "tax_2=@tax_2,";
            command += "month_3=@month_3,";
            command += "day_3=@day_3,";
            command += "product_3=@product_3,";
            command += "unit_3=@unit_3,";
            command += "price_3=@price_3,";
            command += "supply_3=@supply_3,";
            command += "tax_3=@tax_3, ";
            command += "bfo_issu_seqno=@bfo_issu_seqno, ";
            command += "bfo_issu_id=@bfo_issu_id, ";
            command += "MODY_CODE=@MODY_CODE, ";
            command += "tax_option_sub=@tax_option_sub, ";
            command += "company_state=0, ";
            command += "sbill_seq=0 ";
            command += " where num=" + keys;
            comm2.CommandText = command;
            try
            {
                comm2.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        //tax_option 1~2에 대한종함수
        public DataTable Make_datas()
        {
            // Replaces the dt field with a one-row template. Columns added by name only are
            // string-typed, and the single row starts with every value DBNull. The four _0 to _3
            // groups match the four line-item column groups written by the save methods.
            dt = new DataTable("datas1");

            dt.Columns.Add("sum_supply");
            dt.Columns.Add("sum_tex");
            dt.Columns.Add("tex_total");
            dt.Columns.Add("etc");
            dt.Columns.Add("memos");
            dt.Columns.Add("month_0");
            dt.Columns.Add("day_0");
            dt.Columns.Add("product_0");
            dt.Columns.Add("unit_0");
            dt.Columns.Add("price_0");
            dt.Columns.Add("supply_0");
            dt.Columns.Add("tax_0");
            dt.Columns.Add("month_1");
            dt.Columns.Add("day_1");
            dt.Columns.Add("product_1");
            dt.Columns.Add("unit_1");
            dt.Columns.Add("price_1");
            dt.Columns.Add("supply_1");
            dt.Columns.Add("tax_1");
            dt.Columns.Add("month_2");
            dt.Columns.Add("day_2");
            dt.Columns.Add("product_2");
            dt.Columns.Add("unit_2");
            dt.Columns.Add("price_2");
            dt.Columns.Add("supply_2");
            dt.Columns.Add("tax_2");
            dt.Columns.Add("month_3");
            dt.Columns.Add("day_3");
            dt.Columns.Add("product_3");
            dt.Columns.Add("unit_3");
            dt.Columns.Add("price_3");
            dt.Columns.Add("supply_3");
            dt.Columns.Add("tax_3");

            DataRow dr = dt.NewRow();

            dt.Rows.Add(dr);


            return dt;
        }
        //현재 번호에 따른 tax_number
        public string Db_load_tax_number(long keys)
        {
            try
            {
                // If no row matches, ExecuteScalar yields null and ToString throws. The catch then
                // reports the error and the method returns an empty string.
                Oledbcomm.CommandText = "select tax_number from New_tax where num=" + keys;
                return Oledbcomm.ExecuteScalar().ToString();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return "";
        }
        //번호 생성 부분
        public string Db_tax_serial(string dates, string atype)
        {

            string serial;
            try
            {
                serial = "";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@atype", atype);
                Oledbcomm.Parameters.Add("@dates", dates);
                // Finds the highest tax_number for this atype that starts with dates. The atype
                // value is passed as a string parameter.
                Oledbcomm.CommandText = "select max(tax_number) from New_tax where atype=@atype and tax_number like @dates+'%'";
                serial = Oledbcomm.ExecuteScalar().ToString();
                // Treats the first 8 characters as the prefix and the next 4 as a counter. For
                // example, a prefix P followed by 0041 becomes P followed by 0042. PadLeft only
                // pads and never cuts, so a counter past 9999 gives five digits.
                serial = serial.Substring(0, 8) + (Convert.ToInt32(serial.Substring(8, 4)) + 1).ToString().PadLeft(4, '0');
                return serial;
            }
            catch
            {
            }
            // Reached when the query or the parsing fails. With no matching rows, max returns
            // DBNull, its text is empty, and Substring throws. The result is dates with a first
            // counter of 0001.
            return dates + "0001";
        }
        //기존 info를 불러옴
        public DataTable Db_tax_load(int num)
        {
            // Replaces the dt field with every New_tax column of row num. The table is empty if no
            // row matches or the query fails.
            dt = new DataTable("datas1");
            try
            {
                Oledbcomm.CommandText = "select * from New_tax where num=" + num;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return dt;
        }

        public bool Db_tax_sum_print_check(int num)
        {
            try
            {
                Oledbcomm.CommandText = "select count(*) from BuySell where tax_out=" + num;
                // Returns true only when two or more BuySell rows carry this tax_out. A single row
                // gives false, as does a failure.
                if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 1) { return true; }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return false;
        }
        //기존 tax_out을 불러오기
        public int Db_get_tax_num(long number)
        {
            int num = 0;
            try
            {
                // Reads tax_out for one keyindex. A DBNull value leaves the result at 0. If
                // several rows matched, the last row read would win.
                Oledbcomm.CommandText = "select tax_out from BuySell where keyindex=" + number;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["tax_out"].ToString() != "") { num = Convert.ToInt32(Oledbreader["tax_out"].ToString()); }
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return num;
        }
        //수정된 소계산서 저장 함수
        public void Db_tax_insert_new(DataTable dts,int keys)
        {
            // Binds row 0 of dts, column by column, as string parameters. The column order of dts
            // must match the placeholder order below, from @pdate through @moaddress2. Rows[0] is
            // read before the try, so an empty dts throws to the caller.
            Oledbcomm.Parameters.Clear();
            for (int i = 0; i < dts.Columns.Count; i++)
            {
                Oledbcomm.Parameters.Add("@" + dts.Columns[i].ColumnName, dts.Rows[0][i].ToString());
            }
            string command = "";
            // Unlike the two save methods, this update does not read from Admin: every o- and
            // mo-prefixed field comes from dts, and tax_option_sub is fixed at 0.
            command = "update New_tax set ";
            command += "pdate=@pdate, ";
            command += "tax_number=@tax_number, ";
            command += "write_type=@write_type, ";
            command += "pay_type=@pay_type, ";
            command += "search_date1=@search_date1, ";
            command += "search_date2=@search_date2, ";
            command += "search_option1=@search_option1, ";
            command += "search_option2=@search_option2, ";
            command += "o_num=@o_num, ";
            command += "oserial=@oserial, ";
            command += "onames=@onames, ";
            command += "oname=@oname, ";
            command += "oaddress1=@oaddress1, ";
            command += "oaddress2=@oaddress2, ";
            command += "ooption1=@ooption1, ";
            command += "ooption2=@ooption2, ";
            command += "detail_type=@detail_type, ";
            command += "memos=@memos, ";
            command += "tax_option=@tax_option, ";
            command += "tax=@tax, ";
            command += "supply_price=@supply_price, ";
            command += "tax_price=@tax_price, ";
            command += "total_price=@total_price, ";
            command += "month_0=@month_0, ";
            command += "day_0=@day_0, ";
            command += "product_0=@product_0, ";
            command += "unit_0=@unit_0, ";
            command += "price_0=@price_0, ";
            command += "supply_0=@supply_0, ";
            command += "tax_0=@tax_0, ";
            command += "month_1=@month_1, ";
            command += "day_1=@day_1, ";
            command += "product_1=@product_1, ";
            command += "unit_1=@unit_1, ";
            command += "price_1=@price_1, ";
            command += "supply_1=@supply_1, ";
            command += "tax_1=@tax_1, ";
            command += "month_2=@month_2, ";
            command += "day_2=@day_2, ";
            command += "product_2=@product_2, ";
            command += "unit_2=@unit_2, ";
            command += "price_2=@price_2, ";
            command += "supply_2=@supply_2, ";
            command += "tax_2=@tax_2, ";
            command += "month_3=@month_3, ";
            command += "day_3=@day_3, ";
            command += "product_3=@product_3,";
            command += "unit_3=@unit_3,";
            command += "price_3=@price_3, ";
            command += "supply_3=@supply_3, ";
            command += "tax_3=@tax_3, ";
            command += "monames=@monames, ";
            command += "moname=@moname, ";
            command += "moserial=@moserial, ";
            command += "mooption1=@mooption1, ";
            command += "mooption2=@mooption2, ";
            command += "mzipcode=@mzipcode, ";
            command += "moaddress1=@moaddress1, ";
            command += "moaddress2=@moaddress2, ";
            command += "tax_option_sub=0, ";
            command += "company_state=0, ";
            command += "sbill_seq=0 ";
            command += " where num=" + keys;


            Oledbcomm.CommandText = command;
            try
            {
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }




        }

        public double office_limitprice(string onum)
        {
            double tax_limit = 0;
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@onum", onum);
                // Runs the scalar query twice: once to test the value, once to convert it. A
                // DBNull limit leaves 0. No matching office makes ToString throw, which is caught,
                // so the result is also 0.
                Oledbcomm.CommandText = "select olimit_price from Office where num=@onum";
                if (Oledbcomm.ExecuteScalar().ToString() != "")
                {
                    tax_limit = Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return tax_limit;
        }


        //전체 재고

        public double product_remain_unit(string pnum)
        {
            // The default of -1 stays when the sum is DBNull, which happens when the product has
            // no rows, and also on failure. A real total of -1 cannot be told apart from these
            // cases.
            double out_remain = -1;
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pnum", pnum);
                // Sums remain_unit over every BuySell_products row for the product, whatever its
                // atype.
                Oledbcomm.CommandText = "select sum(remain_unit) AS remain from BuySell_products where p_num=@pnum";
                if (Oledbcomm.ExecuteScalar().ToString() != "")
                {
                    out_remain = Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return out_remain;
        }

        public void input_offices(string onames)
        {
            try
            {
                // Deletes every Admin row and then inserts one with today's date as yyyy-MM-dd and
                // the given company name. If the insert fails, Admin is left empty, which the
                // Admin-joined save updates depend on.
                Oledbcomm.CommandText = "delete from Admin";
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@onames", onames);
                Oledbcomm.CommandText = "insert into Admin(regdate,company_name) values('" + DateTime.Now.ToString("u").Substring(0, 10) + "',@onames)";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }

        public int load_tax(string o_num)
        {
            string tax = "-1"; ;
            try
            {
                // An empty office number returns -1 without running a query.
                if (o_num == "") { return -1; }

                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@o_num", o_num);
                // ExecuteScalar takes the first row, so this returns the amount_option of the
                // office's BuySell row with the highest num. No rows, or a DBNull value, gives -1.
                Oledbcomm.CommandText = "select amount_option from BuySell where o_num=@o_num order by num desc";
                tax = Oledbcomm.ExecuteScalar().ToString();
                if (tax == "") { return -1; }
                return Convert.ToInt32(tax);
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return -1;

        }


        //제품 조정부분
        public DataTable Move_product_list()
        {
            DataTable dt = new DataTable("move_product");
            dt.Columns.Add("num");
            dt.Columns.Add("pc_date");
            dt.Columns.Add("pc_memo");
            dt.Columns.Add("pc_count");
            dt.Columns.Add("total_price");
            DataRow dr;
            Int64 count = 0;
            try
            {
                // Lists each Products_change record in date order. The left join supplies the name
                // of the product stored in p_num; it is empty when that product is missing.
                Oledbcomm.CommandText = "select pc.pc_num,pc.pc_date,pc.pc_memo,pc.p_num,pc.pc_count,pc.total_price,p.pname from (Products_change AS pc LEFT JOIN Products AS p ON pc.p_num=p.num) order by pc.pc_date";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        dr = dt.NewRow();
                        dr["num"] = Oledbreader["pc_num"];
                        dr["pc_date"] = Oledbreader.GetDateTime(1).ToShortDateString().Substring(0, 10);
                        dr["pc_memo"] = Oledbreader["pc_memo"];
                        count = ConvertInt64(Oledbreader["pc_count"].ToString());
                        // Summarises the item count. 0 gives an empty cell, and 1 gives the
                        // product name. For example, 3 gives the name followed by " 외 2 건", which
                        // is the count minus one.
                        if (count == 0) { dr["pc_count"] = ""; }
                        else if (count == 1) { dr["pc_count"] = Oledbreader["pname"].ToString(); }
                        else { dr["pc_count"] = Oledbreader["pname"].ToString() + " 외 " + (ConvertInt64(Oledbreader["pc_count"].ToString()) - 1).ToString() + " 건"; }


                        dr["total_price"] = com_clong(Oledbreader["total_price"].ToString(), true);

                        dt.Rows.Add(dr);
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return dt;
        }

        public Boolean Move_product_save(DataTable dt_product, DataTable dt_data, long ori_num, bool updates)
        {
            Boolean Ischeck = false;


            // Maps each product num to the net adjustment already recorded for that day. It is
            // filled before any delete, so it reflects the rows as they stood when the call began.
            DataTable remain = new DataTable("remain");
            remain.Columns.Add("num");
            remain.Columns.Add("remain");

            try
            {
                // For each product, this collects the net change of that day's type-93 adjustment
                // rows as remain_unit minus unit. A product with no such row gets 0.
                Oledbcomm.CommandText = "select pro.num,units from Products as pro LEFT OUTER JOIN (select p_num,IIF(IsNull(unit-remain_unit),0,remain_unit-unit) as units from BuySell_products where atype=93 and (bsdate between " +
                    "cdate('" + make_start(Convert.ToDateTime(dt_data.Rows[0]["pc_date"].ToString()), "day") + "') and cdate('" + make_end(Convert.ToDateTime(dt_data.Rows[0]["pc_date"].ToString()), "day") + "'))" +
                    ") as bp ON(bp.p_num=pro.num)";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow dr = remain.NewRow();
                        dr["num"] = Oledbreader["num"];
                        dr["remain"] = Oledbreader["units"] is DBNull ? 0 : Oledbreader["units"];
                        remain.Rows.Add(dr);
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                Oledbreader.Close();
                if (updates)
                {
                    // Runs only after remain has been read, so the remain_unit values computed
                    // below still include the day's rows as they were before this call.
                    Move_update_delete(ori_num, dt_product, dt_data.Rows[0]["pc_date"].ToString());

                }


                // Inserts the Products_change header from row 0 of dt_data. Ischeck becomes true
                // as soon as this insert affects one row.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pc_date", dt_data.Rows[0]["pc_date"].ToString());
                Oledbcomm.Parameters.Add("@memo", dt_data.Rows[0]["pc_memo"].ToString());
                Oledbcomm.Parameters.Add("@p_num", dt_data.Rows[0]["p_num"].ToString());
                Oledbcomm.Parameters.Add("@pc_count", dt_data.Rows[0]["pc_count"].ToString());
                Oledbcomm.Parameters.Add("@total_price", dt_data.Rows[0]["total_price"].ToString());
                Oledbcomm.CommandText = "insert into Products_change(pc_date,pc_memo,p_num,pc_count,total_price) values(";
                Oledbcomm.CommandText += "@pc_date,@memo,@p_num";
                Oledbcomm.CommandText += ",@pc_count,@total_price)";
                if (Oledbcomm.ExecuteNonQuery() == 1) { Ischeck = true; }
                for (int i = 0; i < dt_product.Rows.Count; i++)
                {
                    // Skips rows whose adjustment text is exactly "0". A value such as "0.0" is
                    // not skipped.
                    if (dt_product.Rows[i]["조정수량"].ToString() != "0")
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.Add("@pnum", dt_product.Rows[i]["pnum"].ToString());
                        Oledbcomm.Parameters.Add("@unit", dt_product.Rows[i]["조정수량"].ToString());
                        Oledbcomm.Parameters.Add("@unit_price", dt_product.Rows[i]["단가"].ToString());
                        Oledbcomm.Parameters.Add("@stock_price", dt_product.Rows[i]["단가"].ToString());
                        Oledbcomm.Parameters.Add("@bsdate", dt_data.Rows[0]["pc_date"].ToString());
                        // Each non-zero product row gets an atype 93 line. Its pnum must exist in
                        // Products, because only a pnum found in remain appends the sub_type and
                        // remain_unit values that the eight-column list expects.
                        Oledbcomm.CommandText = "insert into BuySell_products(atype,p_num,unit,unit_price,sub_type,remain_unit,stock_price,bsdate) values(";
                        Oledbcomm.CommandText += "93,@pnum";
                        Oledbcomm.CommandText += ",@unit";
                        Oledbcomm.CommandText += ",@unit_price";


                        for (int j = 0; j < remain.Rows.Count; j++)
                        {
                            if (dt_product.Rows[i]["pnum"].ToString() == remain.Rows[j]["num"].ToString())
                            {
                                // Writes 7 as sub_type and sets remain_unit to the day's prior net
                                // plus this adjustment. For example, a prior net of 5 and an
                                // adjustment of -2 give 3.
                                Oledbcomm.CommandText += ",7," + (Convert.ToDouble(remain.Rows[j]["remain"].ToString()) + Convert.ToDouble(dt_product.Rows[i]["조정수량"].ToString()));
                                break;
                            }
                        }

                        Oledbcomm.CommandText += ",@stock_price";
                        Oledbcomm.CommandText += ",@bsdate)";

                        // Ischeck is never reset. A failure on a later row ends the loop in the
                        // outer catch, yet the method still returns true if an earlier insert
                        // succeeded.
                        if (Oledbcomm.ExecuteNonQuery() == 1) { Ischeck = true; }
                    }
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return Ischeck;
        }

        public Boolean Move_product_delete(long pc_num, string date)
        {
            try
            {
                // Deletes the header by pc_num, then every atype 93 line dated that whole day, not
                // only the lines of this header. On failure it returns false without reporting,
                // and the header may already be gone.
                Oledbcomm.CommandText = "delete from Products_change where pc_num=" + pc_num;
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.CommandText = "delete from BuySell_products where atype=93 and bsdate between " +
                    "cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "')";
                Oledbcomm.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            return true;
        }

        public string[] Move_update_general(long pc_num)
        {
            // This local array hides the dt field. It returns pc_date and pc_memo as text, and
            // both stay "" when no record matches or the read fails.
            string[] dt = { "", "" };

            try
            {
                Oledbcomm.CommandText = "select * from Products_change where pc_num=" + pc_num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        dt[0] = Oledbreader["pc_date"].ToString();
                        dt[1] = Oledbreader["pc_memo"].ToString();
                    }
                    catch (Exception e1)
                    {
                        exception(e1.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            return dt;
        }

    }
}
