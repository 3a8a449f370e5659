/*
 * Reads and writes rows in the Category, Margin_group, Tcategory, Card, Users, Office, Item, Bom,
 * Products and BuySell_products tables through OLE DB, using Access-style SQL (IIf, IsNull, cstr,
 * @@IDENTITY). All of this goes through one shared command (Oledbcomm), adapter, reader and
 * DataTable (dt) held as fields of DBCONN. Each method overwrites the command's CommandText, and
 * most clear its parameters first, so calls must not overlap and a reader must be closed before
 * the next command runs. Save methods treat row number 0 (categories, groups) or -1 (cards, users,
 * offices, items) as "insert" and any other value as "update that row"; a new category, group or
 * Tcategory also gets zero-margin link rows. Most failures are passed as text to exception and end
 * in false, "0" or a partly filled result rather than being rethrown.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Drawing.Printing;
using MySql.Data.MySqlClient;
using System.Data.OleDb;




namespace selvalin
{
    public partial class DBCONN
    {
        /// <summary>
        /// Saves a Category row: number 0 inserts a new category and links it to every margin
        /// group, while any other number renames the category with that num. Returns true when no
        /// exception occurred, whatever the number of rows touched.
        /// </summary>
        public bool Db_ppart_input(string code, string name, long number)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", code);
                Oledbcomm.Parameters.Add("@name", name);
                if (number == 0)
                {
                    // The margin group list is read before the insert, so that each group existing
                    // at this moment gets a link row for the new category.
                    dt = new DataTable();
                    Oledbcomm.CommandText = "select num from Margin_group";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(dt);
                    Oledbcomm.CommandText = "insert into Category(ccode,cname) values(@code,@name)";
                    Oledbcomm.ExecuteNonQuery();

                    // @@IDENTITY returns the autonumber made by the last insert on this
                    // connection, so it must run directly after the Category insert; if a
                    // Margin_cate insert came first, this would return that row's id instead.
                    Oledbcomm.CommandText = "select @@IDENTITY";
                    long lastnum = ConvertInt64(Oledbcomm.ExecuteScalar());
                    // One Margin_cate row per group, with a starting margin of 0. Example: groups
                    // 1, 2 and 5 with new category id 12 give rows (1,12,0), (2,12,0) and
                    // (5,12,0).
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Oledbcomm.CommandText = "insert into Margin_cate(mg_num,cate_num,margin) values(" + dt.Rows[i]["num"].ToString() + "," + lastnum + ",0)";
                        Oledbcomm.ExecuteNonQuery();

                    }
                }
                else
                {
                    // An update leaves the Margin_cate link rows as they are; only the code and
                    // name change.
                    Oledbcomm.CommandText = "update Category set ccode=@code, cname=@name where num=" + number;
                    Oledbcomm.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;

        }
        /// <summary>
        /// Sets the margin of one row in the named link table. The table name cannot be passed as a
        /// parameter, so it is concatenated only after IsTableName accepts it. Returns true only
        /// when exactly one row changed. Zero rows, several rows, a rejected name or any exception
        /// all give false, and exceptions here are not passed to exception.
        /// </summary>
        public bool Db_m_cate_update(long number, string margin,string table)
        {
            try
            {
                if (!IsTableName(table))
                {
                    return false;
                }
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@margin", margin);
                Oledbcomm.CommandText = "update " + table + " set margin=@margin where num=" + number;
                if (Oledbcomm.ExecuteNonQuery() == 1)
                {
                    return true;
                }
            }
            catch { return false; }
            return false;
        }
        /// <summary>
        /// Accepts a name only if it is non-empty and made of letters, digits and underscores.
        /// Example: "Margin_cate" passes, while "Margin cate" (space), "dbo.X" (dot) and "[X]"
        /// (brackets) return false.
        /// </summary>
        private static bool IsTableName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            foreach (char c in name)
            {
                // char.IsLetterOrDigit tests Unicode categories, so non-Latin letters such as
                // Hangul also count as letters here.
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }
        /// <summary>
        /// Saves a Margin_group row. Number 0 inserts the group and then gives it a zero-margin
        /// link to each existing Category (Margin_cate) and each Tcategory (Margin_tcate); any
        /// other number only renames the group. Returns true when no exception occurred.
        /// </summary>
        public bool Db_m_group_input(string code, string name, long number)
        {
            DataTable tcatetable = new DataTable("tcate");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", code);
                Oledbcomm.Parameters.Add("@name", name);
                if (number == 0)
                {
                    Oledbcomm.CommandText = "insert into Margin_group(mg_code,mg_name) values(@code,@name)";
                    Oledbcomm.ExecuteNonQuery();

                    // The identity is read straight after the group insert, before the category
                    // select and the link inserts replace the command text.
                    Oledbcomm.CommandText = "select @@IDENTITY";
                    long lastnum = ConvertInt64(Oledbcomm.ExecuteScalar());

                    /*cate insert*/
                    dt = new DataTable();
                    // Here the new group id comes first in each Margin_cate row, the reverse of
                    // the operand order in Db_ppart_input, which puts the group num in the loop.
                    Oledbcomm.CommandText = "select num from Category";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(dt);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["num"].ToString() != "")
                        {
                            Oledbcomm.CommandText = "insert into Margin_cate(mg_num,cate_num,margin) values(" + lastnum + "," + dt.Rows[i]["num"].ToString() + ",0)";
                        }
                        Oledbcomm.ExecuteNonQuery();

                    }
                    /*tcate insert*/
                    Oledbcomm.CommandText = "select num from Tcategory";
                    // A separate local table (tcatetable) holds the Tcategory numbers, so the
                    // shared dt filled above is not mixed with them.
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(tcatetable);
                    for (int i = 0; i < tcatetable.Rows.Count; i++)
                    {
                        // A num that renders as an empty string (DBNull) is skipped, so no link
                        // row is written for it.
                        if (tcatetable.Rows[i]["num"].ToString() != "")
                        {
                            Oledbcomm.CommandText = "insert into Margin_tcate(mg_num,tcate_num,margin) values(" + lastnum + "," + tcatetable.Rows[i]["num"].ToString() + ",0)";
                            Oledbcomm.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    // Renaming leaves both kinds of link row untouched.
                    Oledbcomm.CommandText = "update Margin_group set mg_code=@code, mg_name=@name where num=" + number;
                    Oledbcomm.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;

        }
        /// <summary>
        /// Saves a Tcategory row in the same way as Db_ppart_input saves a Category: number 0
        /// inserts it and gives each margin group a Margin_tcate row with margin 0; any other
        /// number updates tcode and tname. Returns true when no exception occurred.
        /// </summary>
        public bool Db_tema_input(string code, string name, long number)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", code);
                Oledbcomm.Parameters.Add("@name", name);
                if (number == 0)
                {
                    // Groups are read before the insert so the identity query below still follows
                    // the Tcategory insert directly.
                    dt = new DataTable();
                    Oledbcomm.CommandText = "select num from Margin_group";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(dt);
                    Oledbcomm.CommandText = "insert into Tcategory(tcode,tname) values(@code,@name)";
                    Oledbcomm.ExecuteNonQuery();

                    // Must run right after the insert above; the link inserts in the loop would
                    // otherwise change the value @@IDENTITY returns.
                    Oledbcomm.CommandText = "select @@IDENTITY";
                    long lastnum = ConvertInt64(Oledbcomm.ExecuteScalar());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["num"].ToString() != "")
                        {
                            // Column order is group num, then the new Tcategory id, then margin 0.
                            Oledbcomm.CommandText = "insert into Margin_tcate(mg_num,tcate_num,margin) values(" + dt.Rows[i]["num"].ToString() + "," + lastnum + ",0)";
                            Oledbcomm.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    Oledbcomm.CommandText = "update Tcategory set tcode=@code, tname=@name where num=" + number;
                    Oledbcomm.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;

        } 

        /// <summary>
        /// Saves a Card row: num -1 inserts, any other num updates that row. Code and name go in as
        /// parameters; baamount is written into the SQL text through double.ToString, which formats
        /// with the current culture.
        /// </summary>
        public bool Db_card_input(string bacode, string baname, double baamount, int num, string code)
        {
            string sql = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", bacode);
                Oledbcomm.Parameters.Add("@name", baname);
                
                if (num != -1)
                {
                    sql = "update Card set ";
                    sql += "bacode=@code";
                    sql += ",baname=@name";
                    sql += ",baamount=" + baamount;

                    sql += " where num=" + num;
                    Oledbcomm.CommandText = sql;
                }
                else
                {
                    Oledbcomm.CommandText = "insert into Card(bacode,baname,baamount) values(@code,@name," + baamount + ")";
                }
                // True only when exactly one row was inserted or updated.
                if (Oledbcomm.ExecuteNonQuery() == 1)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Saves a Users row: num -1 inserts a new user, any other num updates the row with that
        /// num. Returns true only when exactly one row is affected; exceptions go to exception and
        /// give false.
        /// </summary>
        public bool Db_user_input(string ucode, string upass, string part_num, string uname, string uphone, string ucellphone, string uaddress1, string uaddress2, string uresno, string udate, int act, string ulevel, int num, string code, string ustatus, string umemo, string zipcode)
        {
            string sql = "";
            try
            {
                // OleDbCommand matches parameters by position, not by name, so the order of these
                // Add calls must equal the order in which the placeholders appear in both the
                // update and the insert text; act is written inline and takes no slot.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", ucode);
                Oledbcomm.Parameters.Add("@pass", upass);
                Oledbcomm.Parameters.Add("@part_num", part_num);
                Oledbcomm.Parameters.Add("@name", uname);
                Oledbcomm.Parameters.Add("@phone", uphone);
                Oledbcomm.Parameters.Add("@cellphone", ucellphone);
                Oledbcomm.Parameters.Add("@zipcode", zipcode);
                Oledbcomm.Parameters.Add("@address1", uaddress1);
                Oledbcomm.Parameters.Add("@address2", uaddress2);
                Oledbcomm.Parameters.Add("@resno", uresno);
                Oledbcomm.Parameters.Add("@udate", udate);
                Oledbcomm.Parameters.Add("@level", ulevel);
                Oledbcomm.Parameters.Add("@ustatus", ustatus);
                Oledbcomm.Parameters.Add("@umemo", umemo);
                if (num != -1)
                {
                    sql = "update Users set ";
                    sql += "ucode=@code";
                    sql += ",upass=@pass";
                    sql += ",part_num=@part_num";
                    sql += ",uname=@name";
                    sql += ",uphone=@phone";
                    sql += ",ucellphone=@cellphone";
                    sql += ",zipcode=@zipcode";
                    sql += ",uaddress1=@address1";
                    sql += ",uaddress2=@address2";
                    sql += ",uresno=@resno";
                    sql += ",udate=@udate";
                    // act is an int and is concatenated directly, between udate and ulevel in both
                    // statements.
                    sql += ",act=" + act;
                    sql += ",ulevel=@level";
                    sql += ",ustatus=@ustatus";
                    sql += ",umemo=@umemo";
                    sql += " where num=" + num;
                    Oledbcomm.CommandText = sql;
                }
                else
                {
                    sql = "insert into Users(ucode, upass, part_num, uname, uphone, ucellphone, zipcode, uaddress1, uaddress2, uresno, udate, act,ulevel,ustatus,umemo) values(";
                    sql += "@code";
                    sql += ",@pass";
                    sql += ",@part_num";
                    sql += ",@name";
                    sql += ",@phone";
                    sql += ",@cellphone";
                    sql += ",@zipcode";
                    sql += ",@address1";
                    sql += ",@address2";
                    sql += ",@resno";
                    sql += ",@udate";
                    sql += "," + act;
                    sql += ",@level";
                    sql += ",@ustatus";
                    sql += ",@umemo";
                    sql += ")";
                }
                // Covers both branches; the update branch already set the same text above.
                Oledbcomm.CommandText = sql;
                if (Oledbcomm.ExecuteNonQuery() == 1)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        
        /// <summary>
        /// Saves an Office row with 26 parameterised fields: num -1 inserts, any other num updates
        /// that row. Only the insert stamps odate. Returns true only when exactly one row is
        /// affected.
        /// </summary>
        public bool Db_office_input(string ocode, string otype, string ophone, string ocellphone, string ofax, string oemail, string ohomepage, string oaddress1, string oaddress2, string oname, string onames, string oserial, string u_num, string olimit_price, int num, string code, string option1, string option2, string group, string pass , string tema, string banks, string banknumber, string bankowner,string bacode,string memos,string zipcode,string onamed)
        {
            string sql = "";
            try
            {
                // The Add order must match the placeholder order, because OLE DB binds by
                // position. Several names differ from their columns: @group fills plevel, @tema
                // fills tcate_use, @pass fills opass, @option1/2 fill ooption1/2 and @bacode fills
                // obacode.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", ocode);
                Oledbcomm.Parameters.Add("@type", otype);
                Oledbcomm.Parameters.Add("@phone", ophone);
                Oledbcomm.Parameters.Add("@cellphone", ocellphone);
                Oledbcomm.Parameters.Add("@fax", ofax);
                Oledbcomm.Parameters.Add("@email", oemail);
                Oledbcomm.Parameters.Add("@homepage", ohomepage);
                Oledbcomm.Parameters.Add("@zipcode", zipcode);
                Oledbcomm.Parameters.Add("@address1", oaddress1);
                Oledbcomm.Parameters.Add("@address2", oaddress2);
                Oledbcomm.Parameters.Add("@name", oname);
                Oledbcomm.Parameters.Add("@names", onames);
                Oledbcomm.Parameters.Add("@serial", oserial);
                Oledbcomm.Parameters.Add("@u_num", u_num);
                Oledbcomm.Parameters.Add("@limit_price", olimit_price);
                Oledbcomm.Parameters.Add("@option1", option1);
                Oledbcomm.Parameters.Add("@option2", option2);
                Oledbcomm.Parameters.Add("@group", group);
                Oledbcomm.Parameters.Add("@tema", tema);
                Oledbcomm.Parameters.Add("@pass", pass);

                Oledbcomm.Parameters.Add("@obank", banks);
                Oledbcomm.Parameters.Add("@obanknumber", banknumber);
                Oledbcomm.Parameters.Add("@obankowner", bankowner);
                Oledbcomm.Parameters.Add("@bacode", bacode);
                Oledbcomm.Parameters.Add("@memos", memos);
                Oledbcomm.Parameters.Add("@named", onamed);
                if (num != -1)
                {
                    sql = "update Office set ";
                    sql += "ocode=@code";
                    sql += ",otype=@type";
                    sql += ",ophone=@phone";
                    sql += ",ocellphone=@cellphone";
                    sql += ",ofax=@fax";
                    sql += ",oemail=@email";
                    sql += ",ohomepage=@homepage";
                    sql += ",zipcode=@zipcode";
                    sql += ",oaddress1=@address1";
                    sql += ",oaddress2=@address2";
                    sql += ",oname=@name";
                    sql += ",onames=@names";
                    sql += ",oserial=@serial";
                    sql += ",u_num=@u_num";
                    sql += ",olimit_price=@limit_price";
                    sql += ",ooption1=@option1";
                    sql += ",ooption2=@option2";
                    sql += ",plevel=@group";
                    sql += ",tcate_use=@tema";
                    sql += ",opass=@pass";
                    sql+= ",obank=@obank";
                    sql+= ",obanknumber=@obanknumber";
                    sql+= ",obankowner=@obankowner";
                    sql += ",obacode=@bacode";
                    sql += ",memos=@memos";
                    sql += ",onamed=@named";
                    sql += " where num=" + num;
                    Oledbcomm.CommandText = sql;
                }
                else
                {
                    // The insert lists odate between opass and obank; it is the only value not
                    // taken from a parameter, so the parameter sequence still lines up.
                    sql = "insert into Office(ocode,otype,ophone,ocellphone,ofax,oemail,ohomepage,zipcode,oaddress1,oaddress2,oname,onames,oserial,u_num,olimit_price,ooption1,ooption2,plevel,tcate_use,opass,odate,obank,obanknumber,obankowner,obacode,memos,onamed) values(";
                    sql += "@code";
                    sql += ",@type";
                    sql += ",@phone";
                    sql += ",@cellphone";
                    sql += ",@fax";
                    sql += ",@email";
                    sql += ",@homepage";
                    sql += ",@zipcode";
                    sql += ",@address1";
                    sql += ",@address2";
                    sql += ",@name";
                    sql += ",@names";
                    sql += ",@serial";
                    sql += ",@u_num";
                    sql += ",@limit_price";
                    sql += ",@option1";
                    sql += ",@option2";
                    sql += ",@group";
                    sql += ",@tema";
                    sql += ",@pass";
                    // Format "u" gives "yyyy-MM-dd HH:mm:ssZ"; its first 10 characters are the
                    // yyyy-MM-dd date, written as a quoted literal.
                    sql += ",'"+DateTime.Now.ToString("u").Substring(0,10)+"'";
                    sql+= ",@obank";
                    sql+= ",@obanknumber";
                    sql+= ",@obankowner";
                    sql += ",@bacode";
                    sql += ",@memos";
                    sql += ",@named";
                    sql += ")";
                }
                Oledbcomm.CommandText = sql;
                // True only for exactly one affected row.
                if (Oledbcomm.ExecuteNonQuery() == 1)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Saves an Item row: unlike the other save methods, the insert branch comes first, for num
        /// -1. Returns true only when exactly one row is affected.
        /// </summary>
        public bool Db_item_input(string code, string igname, string iuname, string itype, string iuact, string irelative, int num,string _num1)
        {
            string sql = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@code", code);
                Oledbcomm.Parameters.Add("@igname", igname);
                Oledbcomm.Parameters.Add("@iuname", iuname);
                Oledbcomm.Parameters.Add("@itype", itype);
                Oledbcomm.Parameters.Add("@iuact", iuact);
                Oledbcomm.Parameters.Add("@irelative", irelative);
                if (num == -1)
                {
                    sql = "insert into Item(icode,igname,iuname,itype,iuact,irelative) values(";
                    sql += "@code";
                    sql += ",@igname";
                    sql += ",@iuname";
                    sql += ",@itype";
                    sql += ",@iuact";
                    sql += ",@irelative";
                    sql += ")";
                }
                else
                {
                    sql = "update Item set ";
                    sql += "icode=@code";
                    sql += ",igname=@igname";
                    sql += ",iuname=@iuname";
                    sql += ",itype=@itype";
                    sql += ",iuact=@iuact";
                    sql += ",irelative=@irelative";

                    sql += " where num=" + num;
                }
                Oledbcomm.CommandText = sql;
                if (Oledbcomm.ExecuteNonQuery() == 1)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Removes every Bom row whose parent product is pnum. Parameters are not cleared here, and
        /// the statement contains no placeholders.
        /// </summary>
        public void Db_bom_delete(int pnum)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Bom where p_num=" + pnum;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Writes the box value into the Products row with num pnum; errors are passed to
        /// exception.
        /// </summary>
        public void Db_bom_products(int pnum,int box)
        {
            try
            {
                Oledbcomm.CommandText = "update Products set box=" + box + " where num=" + pnum;
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        
        /// <summary>
        /// Adds one Bom row linking parent product bom_pnum to a source product and its unit count.
        /// The parent number is inlined, and the source and count are bound in placeholder order.
        /// True only when one row was inserted.
        /// </summary>
        public bool Db_bom_input(int bom_pnum, string source_pnum, string count)
        {
           string sql = "";
            try
            {
                    sql = "insert into Bom(p_num,sp_num,sp_unit) VALUES(";

                    sql += bom_pnum + ",@source_pnum,@count)";
                    
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.Add("@source_pnum", source_pnum);
                    Oledbcomm.Parameters.Add("@count", count);
                    Oledbcomm.CommandText = sql;
                    if (Oledbcomm.ExecuteNonQuery() == 1)
                    {
                        return true;
                    }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Builds a one-row table of stock and price figures for product p_num, optionally limited
        /// to office o_num. For an office, type's first two characters choose whether the last sale
        /// (atype 2) or last purchase (atype 1) date and price are looked up. Every figure is
        /// finally passed through com together with its kind ("unit" or "price").
        /// </summary>
        public DataTable Db_product_infor(String p_num,string o_num, string type)
        {
            DataTable infor = new DataTable("product");
            double stotal = 0;
            double sremain = 0;
            try
            {
                // All eight columns are untyped, so they take whatever objects the reader or com
                // hand over.
                infor.Columns.Add("pnow_unit");
                infor.Columns.Add("pright_unit");
                infor.Columns.Add("last_date");
                infor.Columns.Add("stock_price");
                infor.Columns.Add("pstock_price");
                infor.Columns.Add("psale_price");
                infor.Columns.Add("pretail_price");
                infor.Columns.Add("last_price");
               
                DataRow rows = infor.NewRow();
                Oledbcomm.Parameters.Clear();
                // Missing aggregates (a product with no BuySell_products rows) come back as NULL
                // from the left join; IIf(IsNull(...),0,...) turns them into 0.
                Oledbcomm.CommandText = "SELECT IIf(IsNull(bp.total),0,bp.total) as totals,pright_unit,pstock_price,psale_price,pretail_price,IIf(IsNull(bp.remain1),0,bp.remain1) as remains1, IIf(IsNull(bp.remain2),0,bp.remain2) as remains2 ";
                Oledbcomm.CommandText += "FROM Products AS pr LEFT OUTER JOIN ";
                // total adds remain_unit*stock_price over atype 1 rows. remain1 adds units of
                // atype 1, 7, 93 and 99, negated when sub_type is 2. remain2 adds units of atype 2
                // and 6, negated when sub_type is 8.
                Oledbcomm.CommandText += "(SELECT bp.p_num,sum(IIF((atype=1),remain_unit*stock_price,0)) as total, SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) as remain1, SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) as remain2 ";		  
                Oledbcomm.CommandText += "FROM BuySell_products AS bp where p_num=@p_num";
                // Parameters are added in the order their placeholders appear: @p_num, then @o_num
                // when used, then @num.
                Oledbcomm.Parameters.Add("@p_num", p_num);
                // An o_num of "0" or "" means every office, so no office filter is added.
                if (o_num != "0" && o_num != "")
                {
                    Oledbcomm.CommandText += " and o_num=@o_num";
                    Oledbcomm.Parameters.Add("@o_num", o_num);
                }
                // Grouping by p_num gives at most one aggregate row, which is joined back to the
                // single Products row whose num equals p_num.
                Oledbcomm.CommandText += " Group by p_num) AS bp ON(bp.p_num = pr.num) where num=@num";
                Oledbcomm.Parameters.Add("@num", p_num);
                
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        rows["pright_unit"] = Oledbreader["pright_unit"];
                        rows["pstock_price"] = Oledbreader["pstock_price"];
                        rows["psale_price"] = Oledbreader["psale_price"];
                        rows["pretail_price"] = Oledbreader["pretail_price"];
                        // Example: atype 1 rows (unit 10, remain_unit 6, stock_price 100) and
                        // (unit 5, remain_unit 5, stock_price 120), plus an atype 2 row of 4
                        // units. That gives total 1200, remain1 15, remain2 4 and sremain 11.
                        stotal = Convert.ToDouble(Oledbreader["totals"].ToString());
                        sremain = Convert.ToDouble(Oledbreader["remains1"].ToString()) - Convert.ToDouble(Oledbreader["remains2"].ToString());
                        // With no net quantity the average cannot be divided out, so the product's
                        // own pstock_price is used, or 0 when that field is empty.
                        if (sremain==0)
                        {
                            
                            if (Oledbreader["pstock_price"].ToString() != "")
                            {
                                 rows["stock_price"] = Oledbreader["pstock_price"].ToString();
                            }
                           else
                            {
                                rows["stock_price"] = 0;   
                            }
                        }
                        else
                        {
                            // Average cost is total / sremain; for the example above, 1200 / 11,
                            // about 109.09, which is passed through com.
                            rows["stock_price"] = com((stotal / sremain).ToString(),false,"price");   

                        }

                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                // The reader is closed before the next command runs, because an OLE DB connection
                // serves one open reader at a time.
                Oledbreader.Close();

                // Defaults kept when no office is given or no matching history row is found.
                rows["last_date"] = "";
                rows["last_price"] = "0";
                if (o_num != "0")
                {
                    // The first prefix looks up atype 2 rows, the second atype 1 rows. The newest
                    // row wins, ordered by bsdate, then keyindex, then list_num, all descending.
                    if (type.Substring(0, 2) == "매출")
                    {
                        try
                        {
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@o_num", o_num);
                            Oledbcomm.Parameters.Add("@p_num", p_num);
                            Oledbcomm.CommandText = "select top 1 bsdate,unit_price from BuySell_products where o_num=@o_num and p_num=@p_num and atype=2 order by bsdate desc,keyindex desc,list_num desc";
                            Oledbreader = Oledbcomm.ExecuteReader();
                            // If no row exists or its date is empty, the defaults of "" and "0"
                            // stay.
                            if (Oledbreader.Read() && Oledbreader[0].ToString()!="")
                            {

                                // Keeps only the yyyy-MM-dd part of the "u" format.
                                rows["last_date"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                rows["last_price"] = Convert.ToDouble(Oledbreader["unit_price"].ToString());
                            }
                            Oledbreader.Close();
                            
                        }
                        catch { Oledbreader.Close(); }
                    }
                    // Both prefix checks run independently; since the two prefixes differ, at most
                    // one lookup happens per call.
                    if (type.Substring(0, 2) == "매입")
                    {
                        try
                        {
                            Oledbcomm.Parameters.Clear();
                            Oledbcomm.Parameters.Add("@o_num", o_num);
                            Oledbcomm.Parameters.Add("@p_num", p_num);
                            Oledbcomm.CommandText = "select top 1 bsdate,unit_price from BuySell_products where o_num=@o_num and p_num=@p_num and atype=1 order by bsdate desc,keyindex desc,list_num desc";
                            Oledbreader = Oledbcomm.ExecuteReader();
                            if (Oledbreader.Read() && Oledbreader[0].ToString() != "")
                            {
                                rows["last_date"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                                rows["last_price"] = Oledbreader["unit_price"];
                            }
                            Oledbreader.Close();
                        }
                        catch { }
                    }
                }
                // The row is added even when the product query returned nothing; its fields are
                // then DBNull apart from last_date and last_price.
                infor.Rows.Add(rows);
                if (infor.Rows.Count != 0)
                {
                    // pnow_unit comes from Db_product_now_unit, which counts every office, while
                    // stock_price above honours o_num. Each value is then passed through com with
                    // true and a kind string.
                    infor.Rows[0]["pnow_unit"] = com(Db_product_now_unit(p_num), true, "unit");
                    infor.Rows[0]["pright_unit"] = com(infor.Rows[0]["pright_unit"].ToString(), true, "unit");
                    infor.Rows[0]["stock_price"] = com(infor.Rows[0]["stock_price"].ToString(), true, "price");
                    infor.Rows[0]["pstock_price"] = com(infor.Rows[0]["pstock_price"].ToString(), true, "price");
                    infor.Rows[0]["psale_price"] = com(infor.Rows[0]["psale_price"].ToString(), true, "price");
                    infor.Rows[0]["pretail_price"] = com(infor.Rows[0]["pretail_price"].ToString(), true, "price");
                    infor.Rows[0]["last_price"] = com(infor.Rows[0]["last_price"].ToString(), true, "price");
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return infor;
        }
        /// <summary>
        /// Returns the net on-hand quantity of product num as a string, using the same remain1 -
        /// remain2 formula as Db_product_infor but over every office. Example: an atype 1 row of 10
        /// units, an atype 1 row of 3 units with sub_type 2, and an atype 2 row of 4 units give 10
        /// - 3 - 4 = 3.
        /// </summary>
        public string Db_product_now_unit(string num)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@num", num);
                // The outer IIf(IsNull(...)) makes a product with no rows yield 0 instead of NULL.
                Oledbcomm.CommandText = "select  IIf(IsNull((SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0))-SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)))),0,(SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0))-SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)))) from BuySell_products where p_num=@num";
                // Any exception gives "0", so callers cannot tell a failure from zero stock.
                return Oledbcomm.ExecuteScalar().ToString();
            }
            catch { return "0"; }
        }
        /// <summary>
        /// Fills the shared dt with the distinct igname values of Item and returns it; after an
        /// error the partly filled or empty table is still returned.
        /// </summary>
        public DataTable Db_load_gname()
        {

            try
            {
                dt = new DataTable("gname");
                Oledbcomm.CommandText = "select DISTINCT igname from Item";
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
        /// Loads one product as 21 strings in SELECT order: 0 pcode, 1 pname, 2 c_num, 3 pstandard,
        /// 4 pdstandard, 5 punit, 6–9 prices and pright_unit, 10 pinfo, 11 pstatus, 12 pdate, 13
        /// num, 14 t_num, 15 prate, 16 prate_option, 17 padd_unit, 18 pact, 19 ptype, 20 pbacode.
        /// Slots stay null when no row matches.
        /// </summary>
        public string[] Db_product_load(int num)
        {
                string[] load = new string[21];
                try
                {
                    // cstr converts the price and unit columns to text inside the query.
                    Oledbcomm.CommandText = "select pcode,pname,c_num,pstandard,pdstandard,punit,cstr(pstock_price),cstr(psale_price),cstr(pretail_price),cstr(pright_unit),pinfo,";
                    Oledbcomm.CommandText += "pstatus,pdate,num,t_num,prate,prate_option,padd_unit,pact,ptype,pbacode";
                    Oledbcomm.CommandText += " from Products where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            for (int i = 0; i < 21; i++)
                            {
                                // pdate is reduced to yyyy-MM-dd through the "u" format; an empty
                                // pdate falls through to the plain ToString branch.
                                if (Oledbreader.GetName(i) == "pdate" && Oledbreader["pdate"].ToString() != "")
                                { load[i] = Oledbreader.GetDateTime(i).ToString("u").Substring(0, 10); }
                                else
                                { load[i] = Oledbreader[i].ToString(); }

                            }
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
                return load;
        }
        /// <summary>
        /// Loads one office as 26 strings in SELECT order, which differs from Db_office_input's
        /// parameter order. For example, index 1 is onames, 2 otype, 3 u_num, 4 oname, 13
        /// olimit_price and 24 zipcode.
        /// </summary>
        public string[] Db_office_load(int num)
        {
            string[] load = new string[26 ];
            // Every slot starts as "", so a missing office gives empty strings rather than the
            // nulls the other load methods return.
            for (int i = 0; i < load.Length; i++) { load[i] = ""; }

            try
            {

                Oledbcomm.CommandText = "select ocode,onames,otype,u_num,oname,ophone,oserial,ocellphone,ofax,oemail,ohomepage,oaddress1,oaddress2,cstr(olimit_price),ooption1,ooption2,plevel,tcate_use,opass,obank,obanknumber,obankowner,obacode,memos,zipcode,onamed from Office where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        for (int i = 0; i < 26; i++)
                        {
                            load[i] = Oledbreader[i].ToString();
                        }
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
            Oledbreader.Close();
            return load;
        }
        /// <summary>
        /// Loads one user as 15 strings in SELECT order: 0 ucode through 13 umemo, with zipcode
        /// last at index 14 (not in its Db_user_input position). Slots stay null when no row
        /// matches.
        /// </summary>
        public string[] Db_user_load(int num)
        {
            string[] load = new string[15];
            try
            {
                Oledbcomm.CommandText = "select ucode, upass, part_num, uname, uphone, ucellphone, uaddress1, uaddress2, uresno, udate, act,ulevel,ustatus,umemo,zipcode from Users where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        for (int i = 0; i < 15; i++)
                        {
                            load[i] = Oledbreader[i].ToString();
                        }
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
            return load;
        }
        /// <summary>
        /// Loads part_code, part_name and part_content of one Part row into indexes 0–2; null when
        /// no row matches.
        /// </summary>
        public string[] Db_upart_load(int num)
        {
            string[] load = new string[3];
            try
            {
                Oledbcomm.CommandText = "select part_code,part_name,part_content from Part where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            load[i] = Oledbreader[i].ToString();
                        }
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
            return load;
        }
        /// <summary>
        /// Loads one Bank row: 0 bacode, 1 baname, 2 banumber, 3 baurl, 4 baact, 5 person; slots
        /// stay null when no row matches.
        /// </summary>
        public string[] Db_bank_load(int num)
        {
            string[] load = new string[6];
            try
            {
                Oledbcomm.CommandText = "select bacode,baname,banumber,baurl,baact,person from Bank where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            load[i] = Oledbreader[i].ToString();
                        }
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
            return load;
        }
        /// <summary>
        /// Loads bacode, baname and baamount of one Card row by inlined num; Db_load_cardname reads
        /// a similar pair through a parameter.
        /// </summary>
        public string[] Db_card_load(int num)
        {
            string[] load = new string[3];
            try
            {
                Oledbcomm.CommandText = "select bacode,baname,baamount from Card where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            load[i] = Oledbreader[i].ToString();
                        }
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
            return load;
        }
        /// <summary>
        /// Returns the shared dt holding user names and numbers, starting with a blank entry whose
        /// num is "0".
        /// </summary>
        public DataTable Db_load_user()
        {
            
            dt = new DataTable("result");
            dt.Columns.Add("uname");
            dt.Columns.Add("num");

                // The blank first row gives list consumers an empty choice, with num "0" meaning
                // none.
                DataRow rows = dt.NewRow();
                rows["uname"] = "";
                rows["num"] = "0";
                dt.Rows.Add(rows);
            try
            {
                Oledbcomm.CommandText = "select uname,num from Users";
                Oledbadapter.SelectCommand = Oledbcomm;
                // Fill appends the Users rows after the blank row, matching the uname and num
                // columns by name.
                Oledbadapter.Fill(dt);
                return dt;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }

            return dt;
        }
        /// <summary>
        /// Fills the shared dt with mg_name and num of every margin group; the table is returned
        /// even after an error.
        /// </summary>
        public DataTable Db_load_group()
        {

            dt = new DataTable("group");
            try
            {
                Oledbcomm.CommandText = "select mg_name,num from Margin_group";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
                return dt;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Returns {baname, baamount} for card _num, or {"", ""} when no row matches or reading
        /// fails.
        /// </summary>
        public string[] Db_load_cardname(string _num)
        {
            string[] str = new string[2] {"",""};
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@num", _num);
                Oledbcomm.CommandText="select baname,baamount from Card where num=@num";
                Oledbreader = Oledbcomm.ExecuteReader();
                // If several rows matched, the values from the last one read are kept.
                while (Oledbreader.Read())
                {
                    try
                    {
                        str[0] = Oledbreader[0].ToString();
                        str[1] = Oledbreader[1].ToString();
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

            return str;
        }
    }

}
