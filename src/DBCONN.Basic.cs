/*
 * Lists, loads, searches, saves and deletes the base records (clients, products, categories,
 * margins, departments, staff, bank accounts, cards, cash items, assembled products) over OleDb.
 * Every method uses the class's shared Oledbcomm command. List and search methods also share the
 * dt field and Oledbreader, so one call must finish before the next starts, and callers that
 * post-process a list read dt after basic_fill or search_fill has filled it. Parameters are
 * positional "?" marks, so the AddWithValue order must match the placeholder order, and each
 * method clears the parameter list before and after its work. A failure is passed to exception and
 * yields a default: "0", an empty table, false or the preset array.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    /// <summary>
    /// 기초자료(거래처, 상품, 분류, 테마, 마진, 부서, 사원, 은행계좌, 신용카드, 입출금항목, 조립상품)의
    /// 목록, 검색, 저장, 삭제.
    /// </summary>
    public partial class DBCONN
    {
        #region 기초자료 목록 (INPUTBASIC)
        /// <summary>
        /// 등록된 항목 수. table은 INPUTBASIC이 넘기는 표 이름이다.
        /// </summary>
        public string Db_basic_allcount(string table)
        {
            try
            {
                // SQL parameters cannot stand in for a table name, so the name is concatenated
                // into the query; a name that IsTableName rejects yields "0" without any query
                // being run.
                if (!IsTableName(table)) return "0";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.CommandText = "select count(*) from " + table;
                // The count comes back from ExecuteScalar and is returned as text; a failure falls
                // through to the "0" below.
                return Oledbcomm.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return "0";
        }

        /// <summary>
        /// 목록 표를 채운다. 첫 열은 num(목록의 Tag), 나머지 열은 INPUTBASIC이 config.xml의 같은 순서 항목으로 보인다.
        /// 날짜 열은 yyyy-MM-dd로 바꾼다. str이 있으면 where의 조건을 더하고 그 ?에 '%str%'를 넣는다.
        /// </summary>
        DataTable basic_fill(string name, string sql, string where, string order, string str)
        {
            // Assigning the shared dt field lets Db_basic_office and Db_basic_inout ignore the
            // return value and rework dt afterward. A new table is made on every call, so a table
            // that an earlier caller still holds is not changed.
            dt = new DataTable(name);
            try
            {
                Oledbcomm.Parameters.Clear();
                if (str != "")
                {
                    // The filter joins with " and " when the base query already has its own where,
                    // as in Db_basic_inout, where "...from Item where num>5" becomes "...where
                    // num>5 and iuname like ?". Only one parameter is bound, so where must hold
                    // exactly one ?.
                    sql += (sql.Contains(" where ") ? " and " : " where ") + where;
                    Oledbcomm.Parameters.AddWithValue("?", "%" + str + "%");
                }
                // The order clause is appended last, so it follows any condition added above.
                Oledbcomm.CommandText = sql + " order by " + order;
                Oledbreader = Oledbcomm.ExecuteReader();
                // Column names come from the reader, so the table's columns follow the select
                // list's order, with num first.
                for (int i = 0; i < Oledbreader.FieldCount; i++)
                {
                    dt.Columns.Add(Oledbreader.GetName(i));
                }
                while (Oledbreader.Read())
                {
                    DataRow dr = dt.NewRow();
                    for (int i = 0; i < Oledbreader.FieldCount; i++)
                    {
                        object value = Oledbreader[i];
                        // DateTime values become yyyy-MM-dd; every other value is stored as its
                        // ToString text, so a DBNull becomes an empty string.
                        dr[i] = (value is DateTime) ? ((DateTime)value).ToString("yyyy-MM-dd") : value.ToString();
                    }
                    dt.Rows.Add(dr);
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                // The reader is closed on failure as well, so later calls on the shared command do
                // not meet a reader that is still open.
                if (Oledbreader != null && !Oledbreader.IsClosed) Oledbreader.Close();
                exception(e.ToString());
            }
            finally
            {
                // Clearing in finally leaves the shared command empty for the next method, whether
                // or not the query succeeded.
                Oledbcomm.Parameters.Clear();
            }
            return dt;
        }

        /// <summary>
        /// 상품등록 목록. pcode와 pname은 같은 코드로 추가(INPUTBASIC.menuItem3_Click)가 이름으로 읽는다.
        /// </summary>
        public DataTable Db_basic_product(string str)
        {
            return basic_fill("products",
                "select P.num,pcode,pname,pstandard,pdstandard,punit,cname,tname,pstock_price,psale_price,pretail_price,pright_unit,pbacode,pinfo from (Products AS P left outer join Category AS C on P.c_num=C.num) left outer join Tcategory AS T on P.t_num=T.num",
                "pname like ?", "pcode,pname,pstandard", str);
        }

        public DataTable Db_basic_upart(string str)
        {
            return basic_fill("part", "select num,part_code,part_name,part_content from Part", "part_name like ?", "part_code", str);
        }

        public DataTable Db_basic_user(string str)
        {
            return basic_fill("users",
                "select U.num,ucode,uname,part_name,ustatus,uphone,ucellphone,udate,zipcode,uaddress1,uaddress2,umemo from Users AS U left outer join Part AS P on U.part_num=P.num",
                "uname like ?", "ucode", str);
        }

        /// <summary>
        /// 거래처등록 목록. otype(1 매입처, 2 매출처, 3 매입매출처, 4 기타)은 글로 바꾸고, u_num은 담당 사원 이름이다.
        /// </summary>
        public DataTable Db_basic_office(string str)
        {
            // The return value is discarded because basic_fill also stores its table in dt, which
            // the loop below rewrites in place.
            basic_fill("office",
                "select O.num,ocode,onames,otype,oname,oserial,ophone,ocellphone,ofax,oemail,ooption1,ooption2,O.zipcode,oaddress1,oaddress2,uname,olimit_price,memos from Office AS O left outer join Users AS U on O.u_num=U.num",
                "onames like ?", "ocode", str);
            foreach (DataRow dr in dt.Rows)
            {
                // Stored codes become labels through office_type; for example, "3" becomes 매입매출처,
                // and an unknown or non-numeric code becomes an empty string.
                dr["otype"] = office_type(dr["otype"].ToString());
            }
            return dt;
        }

        /// <summary>거래처 구분(otype)의 이름. INPUTOFFICE의 구분 목록과 같은 순서다.</summary>
        public static readonly string[] office_types = { "매입처", "매출처", "매입매출처", "기타" };

        string office_type(string otype)
        {
            int i;
            // Codes start at 1 but the array starts at 0: "1" maps to office_types[0] (매입처), while
            // "0", "5" or "" fall outside 1..4 and give "".
            if (int.TryParse(otype, out i) && i >= 1 && i <= office_types.Length) return office_types[i - 1];
            return "";
        }

        public DataTable Db_basic_bank(string str)
        {
            return basic_fill("bank", "select num,bacode,baname,banumber,person,baurl from Bank", "baname like ?", "bacode", str);
        }

        public DataTable Db_basic_card(string str)
        {
            return basic_fill("card", "select num,bacode,baname,baamount from Card", "baname like ?", "bacode", str);
        }

        /// <summary>
        /// 입출금항목등록 목록. itype, iuact, irelative는 INPUTINOUT의 목록 글로 바꾼다.
        /// 처음 다섯 항목(어음, 카드의 기본 항목)은 이 목록의 빠른 찾기(quick_search_iuname)처럼 뺀다.
        /// </summary>
        public DataTable Db_basic_inout(string str)
        {
            // Because num>5 is written into the base SQL, basic_fill appends the search condition
            // with " and ".
            basic_fill("item", "select num,icode,igname,iuname,itype,iuact,irelative from Item where num>5", "iuname like ?", "icode", str);
            foreach (DataRow dr in dt.Rows)
            {
                dr["itype"] = item_text(item_types, dr["itype"].ToString());
                dr["iuact"] = item_text(item_uacts, dr["iuact"].ToString());
                dr["irelative"] = item_text(item_relatives, dr["irelative"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// These label arrays are indexed by code minus one, so their order fixes what each stored
        /// number means; for example, iuact 2 is 채권증가 and irelative 4 is 신용카드. Reordering them
        /// changes the lists, the searches and Db_fix_inout.
        /// </summary>
        static readonly string[] item_types = { "출금", "입금" };
        static readonly string[] item_uacts = { "비용발생", "채권증가", "채권감소", "채무증가", "채무감소", "처리안함", "수익발생" };
        static readonly string[] item_relatives = { "없음", "거래처", "사원", "신용카드", "어음" };

        string item_text(string[] texts, string code)
        {
            int i;
            // This is the same lookup as office_type: itype "2" gives 입금, and "0" or a non-number
            // gives "".
            if (int.TryParse(code, out i) && i >= 1 && i <= texts.Length) return texts[i - 1];
            return "";
        }

        /// <summary>분류 하나(INPUTPPART 수정): ccode, cname</summary>
        public DataTable Db_basic_cate(long keyindex)
        {
            return basic_row("cate", "select ccode,cname from Category where num=?", keyindex);
        }

        /// <summary>테마 하나(INPUTTEMA 수정): tcode, tname</summary>
        public DataTable Db_basic_tema(long keyindex)
        {
            return basic_row("tema", "select tcode,tname from Tcategory where num=?", keyindex);
        }

        /// <summary>마진율그룹 하나(INPUT_M_GROUP 수정): mg_code, mg_name</summary>
        public DataTable Db_basic_m_group(long keyindex)
        {
            return basic_row("m_group", "select mg_code,mg_name from Margin_group where num=?", keyindex);
        }

        /// <summary>
        /// 상품분류별 마진 하나(INPUT_M_CATE 수정): mg(그룹명), cate(분류명), margin. column은 찾을 Margin_cate의 열이다.
        /// </summary>
        public DataTable Db_basic_m_cate(long keyindex, string column)
        {
            // column is spliced into the SQL after "MC.", so it is checked first; a rejected name
            // returns an empty table with no columns.
            if (!IsTableName(column)) return new DataTable("m_cate");
            return basic_row("m_cate", "select mg_name AS mg,cname AS cate,margin from (Margin_cate AS MC left outer join Margin_group AS MG on MG.num=MC.mg_num) left outer join Category AS CA on CA.num=MC.cate_num where MC." + column + "=?", keyindex);
        }

        /// <summary>테마분류별 마진 하나: mg(그룹명), cate(테마명), margin</summary>
        public DataTable Db_basic_m_tcate(long keyindex, string column)
        {
            if (!IsTableName(column)) return new DataTable("m_tcate");
            return basic_row("m_tcate", "select mg_name AS mg,tname AS cate,margin from (Margin_tcate AS MC left outer join Margin_group AS MG on MG.num=MC.mg_num) left outer join Tcategory AS CA on CA.num=MC.tcate_num where MC." + column + "=?", keyindex);
        }

        DataTable basic_row(string name, string sql, long keyindex)
        {
            DataTable table = new DataTable(name);
            try
            {
                Oledbcomm.Parameters.Clear();
                // Every query passed here has a single ?, for num or for the chosen column, and
                // keyindex is bound to it.
                Oledbcomm.Parameters.AddWithValue("?", keyindex);
                Oledbcomm.CommandText = sql;
                Oledbadapter.SelectCommand = Oledbcomm;
                // The adapter creates the columns from the result; on failure the table stays
                // empty but keeps its name.
                Oledbadapter.Fill(table);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return table;
        }

        /// <summary>
        /// 기초자료 하나를 지운다. name은 표 이름, number는 그 num이다(견적서·발주서는 keyindex).
        /// 분류·테마·마진율그룹을 지우면 그것에 딸린 마진율 줄도, 상품을 지우면 그 조립 구성도 지운다.
        /// </summary>
        public void Db_basic_delete(string name, int number, string type)
        {
            try
            {
                // name is spliced into the generic delete, so a rejected name returns before any
                // statement runs.
                if (!IsTableName(name)) return;
                // Each branch lists the parent delete first and then the rows tied to it: deleting
                // Category 7 also deletes the Margin_cate rows with cate_num 7, and deleting
                // Margin_group 7 clears the rows with mg_num 7 from both margin tables.
                string[] sqls;
                if (name == "orders")
                    sqls = new string[] { "delete from Orders where keyindex=?", "delete from Orders_products where keyindex=?", "delete from Appear_ord where num=?" };
                else if (name == "Category")
                    sqls = new string[] { "delete from Category where num=?", "delete from Margin_cate where cate_num=?" };
                else if (name == "Tcategory")
                    sqls = new string[] { "delete from Tcategory where num=?", "delete from Margin_tcate where tcate_num=?" };
                else if (name == "Margin_group")
                    sqls = new string[] { "delete from Margin_group where num=?", "delete from Margin_cate where mg_num=?", "delete from Margin_tcate where mg_num=?" };
                else if (name == "Products")
                    sqls = new string[] { "delete from Products where num=?", "delete from Bom where p_num=?" };
                else
                    sqls = new string[] { "delete from " + name + " where num=?" };
                // Every statement is bound to the same number, and the parameter is added again
                // after each clear. If a statement throws, the remaining statements are not run
                // and the error is logged.
                foreach (string sql in sqls)
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", number);
                    Oledbcomm.CommandText = sql;
                    Oledbcomm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }
        #endregion

        #region 기초자료 저장
        /// <summary>
        /// 은행계좌 저장. num이 -1이면 새 계좌, 아니면 그 num을 고친다. code와 name은 수정 전 값이다.
        /// </summary>
        public bool Db_bank_input(string bacode, string baname, string banumber, string baurl, bool baact, int num, string code, string name, string person)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("?", bacode);
                Oledbcomm.Parameters.AddWithValue("?", baname);
                Oledbcomm.Parameters.AddWithValue("?", banumber);
                Oledbcomm.Parameters.AddWithValue("?", baurl);
                // baact is stored as 1 or 0.
                Oledbcomm.Parameters.AddWithValue("?", baact ? 1 : 0);
                Oledbcomm.Parameters.AddWithValue("?", person);
                // The parameters above match both the insert's values and the update's set list;
                // only the update adds num last, for its where.
                if (num == -1)
                {
                    Oledbcomm.CommandText = "insert into Bank(bacode,baname,banumber,baurl,baact,person) values(?,?,?,?,?,?)";
                }
                else
                {
                    Oledbcomm.CommandText = "update Bank set bacode=?,baname=?,banumber=?,baurl=?,baact=?,person=? where num=?";
                    Oledbcomm.Parameters.AddWithValue("?", num);
                }
                // Success means exactly one row was written; zero rows, for example for a num that
                // no longer exists, returns false.
                return Oledbcomm.ExecuteNonQuery() == 1;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return false;
        }

        /// <summary>
        /// 부서 저장. num이 -1이면 새 부서, 아니면 그 num을 고친다. _num은 수정 전 코드다.
        /// </summary>
        public bool Db_upart_input(string code, string name, string content, int num, string _num)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("?", code);
                Oledbcomm.Parameters.AddWithValue("?", name);
                Oledbcomm.Parameters.AddWithValue("?", content);
                // Insert and update share the first three parameters; for an update, num is bound
                // last to match "where num=?".
                if (num == -1)
                {
                    Oledbcomm.CommandText = "insert into Part(part_code,part_name,part_content) values(?,?,?)";
                }
                else
                {
                    Oledbcomm.CommandText = "update Part set part_code=?,part_name=?,part_content=? where num=?";
                    Oledbcomm.Parameters.AddWithValue("?", num);
                }
                return Oledbcomm.ExecuteNonQuery() == 1;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return false;
        }

        /// <summary>
        /// 상품 저장. list는 Db_product_load와 같은 21칸(pcode, pname, c_num, pstandard, pdstandard, punit,
        /// pstock_price, psale_price, pretail_price, pright_unit, pinfo, pstatus, pdate, (수정 전 코드), t_num,
        /// prate, prate_option, padd_unit, pact, ptype, pbacode)이다. num이 -1이면 새 상품(pdate는 이때만 넣는다),
        /// 아니면 그 num을 고친다. 처음 쓰는 단위는 단위 목록(Products_punit)에 더한다.
        /// </summary>
        public bool Db_product_input(string[] list, int num)
        {
            // Each column name sits at the same index as its value in list. The empty name marks
            // the slot that holds the pre-edit code, and that slot is skipped.
            string[] columns = { "pcode", "pname", "c_num", "pstandard", "pdstandard", "punit", "pstock_price", "psale_price", "pretail_price", "pright_unit", "pinfo", "pstatus", "pdate", "", "t_num", "prate", "prate_option", "padd_unit", "pact", "ptype", "pbacode" };
            try
            {
                string names = "", marks = "", sets = "";
                Oledbcomm.Parameters.Clear();
                for (int i = 0; i < columns.Length; i++)
                {
                    // pdate is written only on insert, so an edit keeps the creation date. An
                    // insert binds 20 values; an update binds 19 values plus num.
                    if (columns[i] == "" || (columns[i] == "pdate" && num != -1)) continue;
                    names += (names == "" ? "" : ",") + columns[i];
                    marks += (marks == "" ? "?" : ",?");
                    sets += (sets == "" ? "" : ",") + columns[i] + "=?";
                    // Null entries are bound as "" so every placeholder has a value.
                    Oledbcomm.Parameters.AddWithValue("?", list[i] ?? "");
                }
                if (num == -1)
                {
                    Oledbcomm.CommandText = "insert into Products(" + names + ") values(" + marks + ")";
                }
                else
                {
                    Oledbcomm.CommandText = "update Products set " + sets + " where num=?";
                    Oledbcomm.Parameters.AddWithValue("?", num);
                }
                // The unit-list step runs only after the product row has been written; any other
                // affected-row count returns false.
                if (Oledbcomm.ExecuteNonQuery() != 1) return false;

                // list[5] is punit, and a blank unit adds nothing to Products_punit.
                if ((list[5] ?? "").Trim() != "")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", list[5].Trim());
                    Oledbcomm.CommandText = "select count(*) from Products_punit where punit_name=?";
                    // The unit name bound for the count stays in the parameter list, so the insert
                    // reuses it without adding it again. Checking the count first keeps each unit
                    // name in the list only once.
                    if (ConvertInt64(Oledbcomm.ExecuteScalar()) == 0)
                    {
                        Oledbcomm.CommandText = "insert into Products_punit(punit_name) values(?)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return false;
        }

        #endregion

        #region 찾기 (MULTISEARCH)
        /// <summary>
        /// 거래처 찾기: num, ocode, onames, oname, ophone, ocellphone. type이 매출·견적이면 otype 2,3,4,
        /// 매입·발주면 1,3, 그 밖에는 모두. str은 코드, 상호, 사업자번호의 일부다.
        /// </summary>
        public DataTable Db_search_office(string str, string type)
        {
            // With three ? marks, search_fill binds '%str%' three times. The otype condition added
            // below holds no ?, so it adds no parameter.
            string where = "(ocode like ? or onames like ? or oserial like ?)";
            if (type == "매출" || type == "견적") where += " and otype in (2,3,4)";
            else if (type == "매입" || type == "발주") where += " and otype in (1,3)";
            return search_fill("office", "select num,ocode,onames,oname,ophone,ocellphone from Office", where, "onames", str);
        }

        /// <summary>사원 찾기: num, ucode, uname, part_name</summary>
        public DataTable Db_search_user(string str)
        {
            return search_fill("user", "select U.num,ucode,uname,part_name from Users AS U left outer join Part AS P on U.part_num=P.num", "(ucode like ? or uname like ?)", "uname", str);
        }

        /// <summary>신용카드 찾기: num, bacode, baname, baamount</summary>
        public DataTable Db_search_card(string str)
        {
            return search_fill("card", "select num,bacode,baname,baamount from Card", "(bacode like ? or baname like ?)", "baname", str);
        }

        /// <summary>은행계좌 찾기: num, bacode, baname, banumber</summary>
        public DataTable Db_search_bank(string str)
        {
            return search_fill("bank", "select num,bacode,baname,banumber from Bank", "(bacode like ? or baname like ? or banumber like ?)", "baname", str);
        }

        /// <summary>
        /// 입출금항목 찾기. type이 채권·채무(채권채무 이월의 그룹 찾기)이면 그 처리분류의 항목만
        /// num, iuname, igname, 관련항목, 구분으로 준다(MULTISEARCH가 이름과 관련항목을 골라 간다).
        /// 그 밖에는 모든 항목을 num, icode, iuname, igname, 관련항목, 구분(입금·출금)으로 준다:
        /// 고른 줄의 selectinto가 "관련항목,구분,그룹명"이 된다.
        /// </summary>
        public DataTable Db_search_inout(string str, string type)
        {
            string where = "iuname like ?";
            // These iuact codes follow item_uacts: 2 and 3 are 채권증가 and 채권감소, and 4 and 5 are 채무증가
            // and 채무감소.
            if (type == "채권") where += " and iuact in (2,3)";
            else if (type == "채무") where += " and iuact in (4,5)";
            // search_fill leaves its table in dt, which this method reworks instead of using the
            // return value.
            search_fill("inout", "select num,icode,iuname,igname,irelative,itype from Item", where, "icode", str);
            foreach (DataRow dr in dt.Rows)
            {
                dr["irelative"] = item_text(item_relatives, dr["irelative"].ToString());
                dr["itype"] = item_text(item_types, dr["itype"].ToString());
            }
            if (type == "채권" || type == "채무")
            {
                // icode is dropped only for the 채권 and 채무 lookups, so those rows begin num,
                // iuname, igname.
                dt.Columns.Remove("icode");
            }
            return dt;
        }

        /// <summary>
        /// 상품 찾기: num, cname, pcode, pname, pstandard, pdstandard. options는 코드, 이름, 바코드, 규격,
        /// 상세규격 순의 "1"/"0"이고, 켜진 열 가운데 하나라도 str을 담으면 찾는다(모두 꺼지면 이름).
        /// </summary>
        public DataTable Db_search_product(string str, string options)
        {
            string[] columns = { "pcode", "pname", "pbacode", "pstandard", "pdstandard" };
            string where = "";
            // When options is shorter than five characters, the remaining columns stay off. As a
            // trace, options "10100" gives "pcode like ? or pbacode like ?" and two bound copies
            // of '%str%'.
            for (int i = 0; i < columns.Length && i < options.Length; i++)
            {
                if (options[i] == '1') where += (where == "" ? "" : " or ") + columns[i] + " like ?";
            }
            // An options string that is all "0" or empty falls back to a search by name.
            if (where == "") where = "pname like ?";
            // The brackets keep the or-list together as one condition.
            return search_fill("product", "select P.num,cname,pcode,pname,pstandard,pdstandard from Products AS P left outer join Category AS C on P.c_num=C.num", "(" + where + ")", "pname,pstandard", str);
        }

        /// <summary>조립상품(box=1) 찾기: Db_search_product와 같은 열, 이름으로 찾는다.</summary>
        public DataTable Db_search_bom(string str)
        {
            return search_fill("product", "select P.num,cname,pcode,pname,pstandard,pdstandard from Products AS P left outer join Category AS C on P.c_num=C.num", "box=1 and pname like ?", "pname,pstandard", str);
        }

        /// <summary>
        /// where의 ?마다 '%str%'를 넣어 찾는다. str이 비면 모두 맞는다.
        /// </summary>
        DataTable search_fill(string name, string sql, string where, string order, string str)
        {
            dt = new DataTable(name);
            try
            {
                Oledbcomm.Parameters.Clear();
                // OleDb binds ? by position, so one parameter is added for each ? in where; for
                // example, Db_search_bank's condition has three and gets three copies of '%str%'.
                foreach (char c in where)
                {
                    if (c == '?') Oledbcomm.Parameters.AddWithValue("?", "%" + str + "%");
                }
                Oledbcomm.CommandText = sql + " where " + where + " order by " + order;
                Oledbreader = Oledbcomm.ExecuteReader();
                for (int i = 0; i < Oledbreader.FieldCount; i++)
                {
                    dt.Columns.Add(Oledbreader.GetName(i));
                }
                while (Oledbreader.Read())
                {
                    DataRow dr = dt.NewRow();
                    for (int i = 0; i < Oledbreader.FieldCount; i++)
                    {
                        // Unlike basic_fill, every value, dates included, is stored as its plain
                        // ToString text.
                        dr[i] = Oledbreader[i].ToString();
                    }
                    dt.Rows.Add(dr);
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                // The reader is closed here too, so the shared command is not left with an open
                // reader.
                if (Oledbreader != null && !Oledbreader.IsClosed) Oledbreader.Close();
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return dt;
        }
        #endregion

        #region 채권채무 이월, 조립상품 재계산
        /// <summary>
        /// 채권·채무 이월 하나(Inout, keyindex -1)를 MOVEINOUT의 9칸으로 읽는다: 0 채권이월·채무이월, 1 항목명(igname),
        /// 2 관련 대상 번호(ref_num), 3 관련 대상 이름, 4 금액, 5 날짜, 6 num, 7 항목 번호(i_num), 8 관련항목(거래처, 사원,
        /// 신용카드, 어음, 없음).
        /// </summary>
        public string[] Db_fix_inout(string num)
        {
            // These defaults remain when no row is found: the numeric slots hold "0", slot 6 keeps
            // the requested num and the rest are empty.
            string[] data = { "", "", "0", "", "0", "", num, "0", "" };
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(num));
                Oledbcomm.CommandText = "select iuact,igname,ref_num,total_price,adate,i_num,relation from Inout where num=?";
                Oledbreader = Oledbcomm.ExecuteReader();
                if (Oledbreader.Read())
                {
                    // Only iuact "4" reads as 채무이월; any other value, 5 included, is shown as 채권이월.
                    data[0] = Oledbreader["iuact"].ToString() == "4" ? "채무이월" : "채권이월";
                    data[1] = Oledbreader["igname"].ToString();
                    data[2] = Oledbreader["ref_num"].ToString();
                    data[4] = Oledbreader["total_price"].ToString();
                    // adate goes through Convert.ToDateTime, so a null date throws, and the catch
                    // then returns the partly filled array.
                    data[5] = Convert.ToDateTime(Oledbreader["adate"]).ToString("yyyy-MM-dd");
                    data[7] = Oledbreader["i_num"].ToString();
                    data[8] = item_text(item_relatives, Oledbreader["relation"].ToString());
                    // A relation code outside 1..5 becomes 없음, so slot 8 is never left empty once
                    // a row has been read.
                    if (data[8] == "") data[8] = "없음";
                }
                // The reader is closed before the name lookups run. 어음 and 없음 have no lookup and
                // leave slot 3 empty.
                Oledbreader.Close();
                if (data[8] == "거래처") data[3] = get_office(data[2])[1];
                else if (data[8] == "사원") data[3] = get_user(data[2])[1];
                else if (data[8] == "신용카드") data[3] = get_card(data[2])[1];
            }
            catch (Exception e)
            {
                if (Oledbreader != null && !Oledbreader.IsClosed) Oledbreader.Close();
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return data;
        }

        /// <summary>
        /// 조립상품 pnum의 조립 전표마다, 조립된 줄(atype 7, sub_type 21)의 단가를 같은 전표·같은 list_num의
        /// 구성품 출고 줄(atype 6, sub_type 20)의 원가 합을 조립 수량으로 나눈 값으로 고치고, 그 전표의 합계를 다시 낸다.
        /// </summary>
        public void Db_recalcu_bom(string pnum)
        {
            DataTable lines = new DataTable("bom");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(pnum));
                // The assembled lines are loaded into a table first, so the loop can issue its own
                // queries on the shared command while iterating.
                Oledbcomm.CommandText = "select num,keyindex,list_num,unit from BuySell_products where atype=7 and sub_type=21 and p_num=?";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(lines);
                foreach (DataRow line in lines.Rows)
                {
                    // An empty unit is treated as 0.
                    double unit = Convert.ToDouble(line["unit"].ToString() == "" ? "0" : line["unit"].ToString());
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(line["keyindex"]));
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(line["list_num"]));
                    // Component lines belong to an assembled line when they share its slip
                    // (keyindex) and its list_num.
                    Oledbcomm.CommandText = "select sum(stock_price*unit) from BuySell_products where atype=6 and sub_type=20 and keyindex=? and list_num=?";
                    string cost = Oledbcomm.ExecuteScalar().ToString();
                    // Worked example: components of 3 at 1000 and 2 at 500 sum to 4000, and an
                    // assembled unit of 2 gives 2000 per piece. A zero unit, or a sum over no rows
                    // (empty text), gives 0 and avoids dividing by zero.
                    double price = (unit == 0 || cost == "") ? 0 : Convert.ToDouble(cost) / unit;

                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", price);
                    Oledbcomm.Parameters.AddWithValue("?", price);
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(line["num"]));
                    // Sale price and cost price are both set to the same per-piece value.
                    Oledbcomm.CommandText = "update BuySell_products set unit_price=?,stock_price=? where num=?";
                    Oledbcomm.ExecuteNonQuery();

                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(line["keyindex"]));
                    // The slip total is recomputed from all of the slip's assembled lines after
                    // each update, so when one slip has several lines, the last pass includes
                    // every new price.
                    Oledbcomm.CommandText = "select sum(stock_price*unit) from BuySell_products where atype=7 and sub_type=21 and keyindex=?";
                    string total = Oledbcomm.ExecuteScalar().ToString();
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", total == "" ? 0 : Convert.ToDouble(total));
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(line["keyindex"]));
                    // The total is written to the BuySell header of the same slip that has atype
                    // 7.
                    Oledbcomm.CommandText = "update BuySell set total_price=? where atype=7 and keyindex=?";
                    Oledbcomm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }
        #endregion
    }
}
