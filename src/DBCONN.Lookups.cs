/*
 * Implements the lookup half of a partial database class for an Access-style OLE DB store. It
 * fills DataTables for grid and list binding, returns fixed-size string arrays for forms, and
 * computes office balances and a product's price/margin table. Every method reuses the class's
 * shared command, adapter, reader and `dt` fields. Each method therefore overwrites `CommandText`
 * and, for table lookups, replaces `dt`, so calls must run one at a time. Failures are passed to
 * `exception` and the method still returns whatever it had filled so far. Numeric text spliced
 * into SQL goes through `safe_num`, and date text goes through `safe_date`.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Management;

namespace selvalin
{
    public partial class DBCONN
    {
        /// <summary>
        /// Returns one row per distinct length of `column`, holding the largest value of that
        /// length among values starting with `str`. For example, with values A9, A10 and A11 and
        /// `str` "A", length 2 gives A9 and length 3 gives A11. Grouping by length matters because
        /// a plain text max would rank A9 above A11. Only `str` is bound as a parameter; `table`
        /// and `column` are spliced into the SQL text as given.
        /// </summary>
        public DataTable Db_load_num(String str,String table,String column)
        {
            dt = new DataTable("_num");
            try
            {
                // Clearing first keeps parameters added by an earlier call on the shared command
                // from binding to this query's single marker.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                Oledbcomm.CommandText = "select max("+column+") from "+table+" where " + column + " like @str+'%' group by len(" + column + ")";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

                return dt;
            }
            catch (Exception e)
            {
                exception(e.ToString());
                // On failure the caller gets the fresh, possibly empty table rather than null.
                return dt;
            }
        }

        /// <summary>
        /// Fills a two-column table in which the first column joins bank name and number with " : "
        /// into one display string, and the second is `bacode`.
        /// </summary>
        public DataTable Db_load_bank()
        {
            dt = new DataTable("bank");
            try
            {
                Oledbcomm.CommandText = "select baname+' : '+banumber, bacode from Bank";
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
        /// Lists every `Part` row as part name and number. No filter or ordering is applied.
        /// </summary>
        public DataTable Db_load_upart()
        {
            dt = new DataTable("u_num");
            try
            {
                Oledbcomm.CommandText = "select part_name,num from Part";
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
        /// `o_num` is either an office number or "office,keyindex". The two-part form switches the
        /// balance lookup to `nrihgt_ngive2`, which leaves out rows carrying that keyindex. The
        /// result is [limit price, phone, fax, latest purchase/sale date, left balance, right
        /// balance]. Slots that are never reached stay null.
        /// </summary>
        public string[] Db_load_office_data(string o_num)
        {
            bool dif = false;
            long index = 0;
            string[] A = new string[6];
            string[] A2 = new string[2];
            // Only exactly one comma selects the two-part form. A string with two or more commas
            // is passed whole to `safe_num`, which turns it into "0".
            if (o_num.Split(',').Length == 2)
            {
                dif = true;
                index = ConvertInt64(o_num.Split(',')[1]);
                o_num = o_num.Split(',')[0];
            }
            try
            {
                Oledbcomm.CommandText = "select olimit_price, ophone, ofax from Office where num=" + safe_num(o_num);
                Oledbreader = Oledbcomm.ExecuteReader();
                // If more than one office row matches, the last row read wins.
                while (Oledbreader.Read())
                {
                    try
                    {
                        A[0] = Oledbreader["olimit_price"].ToString();
                        A[1] = Oledbreader["ophone"].ToString();
                        A[2] = Oledbreader["ofax"].ToString();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // Takes the date of the highest-numbered `BuySell` row with `atype` below 3 for
                // this office.
                Oledbcomm.CommandText = "select adate from BuySell where num=(select max(num) from BuySell where atype<3 and o_num=" + safe_num(o_num) + ")";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The "u" format yields "yyyy-MM-dd HH:mm:ssZ", so the first 10 characters
                        // are the date part alone.
                        A[3] = Oledbreader.GetDateTime(0).ToString("u").Substring(0,10);
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                // Both balance helpers return [right, left], so the order is swapped here into
                // A[4] = left and A[5] = right.
                if(dif)
                    A2= nrihgt_ngive2(o_num, index);
                else
                    A2 = nrihgt_ngive(o_num,"");
                A[4] = A2[1];
                A[5] = A2[0];
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return A;
        }

        /// <summary>
        /// Loads one `Item` by number into six slots in select order: icode, igname, iuname, itype,
        /// iuact, irelative. When no row matches, every slot stays null, not "".
        /// </summary>
        public string[] Db_inout_load(int num)
        {
            string[] A = new string[6];
            try
            {
                Oledbcomm.CommandText = "select icode,igname,iuname,itype,iuact,irelative from Item where num=" + num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The loop relies on the select listing exactly six columns in the order
                        // the slots expect.
                        for (int k = 0; k < 6; k++)
                        {
                            A[k] = Oledbreader[k].ToString();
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
            return A;
        }


        /// <summary>
        /// An empty `str` lists all products. Otherwise the method first tries an exact barcode
        /// match on `pbacode` and falls back to a product-name substring search only when that
        /// match returns no rows. Column aliases are display headers for the bound grid.
        /// </summary>
        public DataTable Db_load_productname(string str)
        {
            dt = new DataTable("product");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                // The parameter is added before the branch but used only by the two filtered
                // queries. Each of those uses the marker once, matching the single parameter.
                if (str == "")
                {
                    Oledbcomm.CommandText = "select num, pcode as 제품코드, pname as 제품명, pstandard as 규격, pdstandard as 상세규격, punit as 단위 from Products order by pcode";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(dt);
                }
                else
                {
                    Oledbcomm.CommandText = "select num, pcode as 제품코드, pname as 제품명, pstandard as 규격, pdstandard as 상세규격, punit as 단위 from Products where pbacode=@str order by pcode";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(dt);
                    if (dt.Rows.Count < 1)
                    {
                        // A fresh table is built so the fallback fill starts empty and does not
                        // add to the first fill's table.
                        dt.Dispose();
                        dt = new DataTable("product");
                        Oledbcomm.CommandText = "select num, pcode as 제품코드, pname as 제품명, pstandard as 규격, pdstandard as 상세규격, punit as 단위 from Products where pname like '%'+@str+'%' order by pcode";
                        Oledbadapter.SelectCommand = Oledbcomm;
                        Oledbadapter.Fill(dt);
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Returns the single product whose `num` matches. A non-numeric `pnum` becomes 0 through
        /// `safe_num`.
        /// </summary>
        public DataTable Db_load_productinfo(string pnum)
        {
            dt = new DataTable("product");
            try
            {
                Oledbcomm.CommandText = "select num,pcode as 제품코드, pname as 제품명, pstandard as 규격, pdstandard as 상세규격, punit as 단위 from Products where num=" + safe_num(pnum);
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
        /// Returns [name, standard] for one product, or two empty strings when no row matches.
        /// </summary>
        public string[] Db_load_bom(string pnum)
        {
            string[] A = { "", "" };
            try
            {
                Oledbcomm.CommandText = "select pname,pstandard from Products where num=" + safe_num(pnum);
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        A[0] = Oledbreader["pname"].ToString();
                        A[1] = Oledbreader["pstandard"].ToString();
                    }
                    catch(Exception e)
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
            return A;
        }

        /// <summary>
        /// Lists the bill-of-materials lines for product `pnum`. The left outer join keeps a line
        /// even when its component number `sp_num` has no matching product, leaving name, standard
        /// and unit null for that line. `sp_num` and `sp_unit` are renamed `pnum` and `unit` for
        /// the caller.
        /// </summary>
        public DataTable Db_load_source_product(int pnum)
        {
            dt = new DataTable("Bom");
            try
            {
                Oledbcomm.CommandText = "select p_num,sp_num AS pnum,pname,pstandard,punit,sp_unit AS unit from Bom LEFT OUTER JOIN (SELECT pr.num,pname,pstandard,punit FROM Products AS pr) AS pr ON Bom.sp_num=pr.num where p_num=" + pnum;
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
        /// Computes two running balances from four aggregate queries. Left is `nright_price` of
        /// `BuySell` types 2/92 minus `total_price+sale_price` of `Supply` type 3. Right is
        /// `BuySell` types 1/91 minus `Supply` type 4. The result is [right, left]. For example,
        /// 500 from types 2/92 and 200 from `Supply` type 3 give left = 300.
        /// </summary>
        public string[] nrihgt_ngive(string o_num,string date)
        {
            string[] A = new string[2];
            long left = 0,
                right = 0;
            String ps="",pdd="";
            // An empty date means no date filter. Otherwise rows up to and including that date are
            // counted (`<=`).
            if (date == "")
                pdd = " ";
            else
                pdd = " and (adate<=cdate('" + safe_date(date) + "')) ";
            // An empty `o_num` leaves the office filter out, so the sums cover every office.
            if (o_num != "")
                o_num = "and o_num="+safe_num(o_num);
            try
            {
                // `IIf(IsNull(sum(...)),0,...)` turns the null that SUM gives over zero matching
                // rows into 0 before the text reaches `ConvertInt64`.
                ps = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=2 or atype=92) " + o_num + pdd;
                Oledbcomm.CommandText = ps;
                left = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                
                ps = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=3 " + o_num  + pdd;
                Oledbcomm.CommandText = ps;
                left -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

                ps = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=1 or atype=91) " + o_num  + pdd;
                Oledbcomm.CommandText = ps;
                right = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

                ps = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=4 " + o_num  + pdd;
                Oledbcomm.CommandText = ps;
                right -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
            }
            catch (Exception E)
            {
                exception(E.ToString());
            }
            // If a query fails partway, the balances hold only the steps completed before the
            // exception.
            A[0] = right.ToString();
            A[1] = left.ToString();
            return A;
        }

        /// <summary>
        /// Uses the same four sums and [right, left] layout as `nrihgt_ngive`, with no date filter,
        /// always filtered to one office, and with rows whose `keyindex` equals `index` left out.
        /// </summary>
        public string[] nrihgt_ngive2(string o_num,long index)
        {
            string[] A = new string[2];
            long left = 0,
                right = 0;
            string ps = "";
            try
            {
                o_num = safe_num(o_num);
                // The explicit `keyindex is null` test is needed because `not keyindex=index` is
                // unknown for a null keyindex, which would silently drop rows that have no
                // keyindex.
                ps = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=2 or atype=92) and o_num=" + o_num + " and (keyindex is null or not keyindex=" + index + ")";
                Oledbcomm.CommandText = ps;
                left = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

                ps = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=3 and o_num=" + o_num + " and (keyindex is null or not keyindex=" + index + ")";
                Oledbcomm.CommandText = ps;
                left -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

                ps = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=1 or atype=91) and o_num=" + o_num + " and (keyindex is null or not keyindex=" + index + ")";
                Oledbcomm.CommandText = ps;
                right = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

                ps = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=4 and o_num=" + o_num + " and (keyindex is null or not keyindex=" + index + ")";
                Oledbcomm.CommandText = ps;
                right -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
            }
            catch (Exception E)
            {
                exception(E.ToString());
            }
            A[0] = right.ToString();
            A[1] = left.ToString();
            return A;
        }

        /// <summary>
        /// Looks up the office's `otype` and then computes a net figure into `total`. `otype` 1 or
        /// 3 runs the first block, and 2, 3 or 4 runs the second. The result is [left, total]. An
        /// office number that matches no row leaves `otype` empty, so neither block runs.
        /// </summary>
        public string[] nrihgt_ngive1(string o_num, string date)
        {
            string[] A = new string[2];
            String B;
            long left = 0,
                right = 0,
                total = 0,
                fright = 0;
            string otype = "";
            try
            {
                o_num = safe_num(o_num);
                date = safe_date(date);
                Oledbcomm.CommandText = "select otype from Office where num=" + o_num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["otype"].ToString() != "")
                            otype = Oledbreader["otype"].ToString();
                        else
                            otype = "";
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();



                // First block: `right` sums `total_price` of `BuySell` types 1/91. Type 92 rows
                // pass the filter but add 0 through the IIF. `fright` sums `call_price` of the
                // listed call types for `Call` rows with `atype` 1 or 4.
                if (otype == "1" || otype == "3")
                {
                    // With a date, only rows strictly before it count (`<`), unlike the inclusive
                    // filter in `nrihgt_ngive`.
                    if (date == "")
                        B = "select sum(IIF(atype in (1,91),total_price,0)) from BuySell where o_num=" + o_num + " and atype in (1,91,92)";
                    else
                        B = "select sum(IIF(atype in (1,91),total_price,0)) from BuySell where o_num=" + o_num + " and atype in (1,91,92) and adate<cdate('" + date + "')";
                    Oledbcomm.CommandText = B;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // SUM over no rows comes back as DBNull, which prints as "", so that
                            // case maps to 0 instead of reaching `ConvertInt64`.
                            if (Oledbreader[0].ToString() != "")
                            {
                                right = ConvertInt64(Oledbreader[0].ToString());
                            }
                            else
                                right = 0;                            
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    if (date == "")
                        B = "select sum(IIF(call_type in (2,14,22,23,32),call_price,0)) as gprice FROM Call where o_num=" + o_num + " and atype in (1,4)";
                    else
                        B = "select sum(IIF(call_type in (2,14,22,23,32),call_price,0)) as gprice FROM Call where o_num=" + o_num + " and atype in (1,4) and cdate<cdate('" + date + "')";
                    Oledbcomm.CommandText = B;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                fright = ConvertInt64(Oledbreader[0].ToString());
                            }
                            else
                                fright = 0;
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                    total = right - fright;
                }
                else
                    total = 0;


                // Second block: `right` is the type 2/92 total minus the type 91 total, and
                // `fright` is call types (1,13,21,31) minus (2,14,22,23,32) for `Call` rows with
                // `atype` 2 or 3. This block's `total`, or its else branch, replaces whatever the
                // first block set.
                if (otype == "2" || otype == "3" || otype == "4")
                {
                    if (date == "")
                        B = "select sum(IIF(atype in (2,92),total_price,0))-sum(IIF(atype=91,total_price,0)) from BuySell where o_num=" + o_num + " and atype in (2,91,92)";
                    else
                        B = "select sum(IIF(atype in (2,92),total_price,0))-sum(IIF(atype=91,total_price,0)) from BuySell where o_num=" + o_num + " and atype in (2,91,92) and adate<cdate('" + date + "')";
                    Oledbcomm.CommandText = B;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                right = ConvertInt64(Oledbreader[0].ToString());
                            }
                            else
                                right = 0;
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();


                    if (date == "")
                        B = "select (sum(IIF(call_type in (1,13,21,31),call_price,0))-sum(IIF(call_type in (2,14,22,23,32),call_price,0))) as gprice FROM Call where o_num=" + o_num + " and atype in (2,3)";
                    else
                        B = "select (sum(IIF(call_type in (1,13,21,31),call_price,0))-sum(IIF(call_type in (2,14,22,23,32),call_price,0))) as gprice FROM Call where o_num=" + o_num + " and atype in (2,3) and cdate<cdate('" + date + "')";
                    Oledbcomm.CommandText = B;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader[0].ToString() != "")
                            {
                                fright = ConvertInt64(Oledbreader[0].ToString());
                            }
                            else
                                fright = 0;
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                    total = right - fright;
                }
                else
                    total = 0;

                // These slots are filled only when every step inside the try succeeds. Otherwise
                // both stay null.
                A[0] = left.ToString();
                A[1] = total.ToString();
            }
            catch (Exception E)
            {
                exception(E.ToString());
            }

            return A;
        }


        /// <summary>
        /// Finds an office by barcode and returns [num, name], or ["0", ""] when nothing matches.
        /// The type label narrows the `otype` values: "매출" allows 2, 3 and 4, "매입" allows 1 and 3,
        /// and any other label applies no `otype` filter. With several matches, the last row read
        /// wins.
        /// </summary>
        public string[] Db_search_obacode(string bacode,String type)
        {
            string[] A = { "0", "" };
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@obacode", bacode);
                if (type == "매출")
                {
                    Oledbcomm.CommandText = "select num,onames from Office where otype in (2,3,4) and obacode=@obacode";
                }
                else if (type == "매입")
                {
                    Oledbcomm.CommandText = "select num,onames from Office where otype in (1,3) and obacode=@obacode";
                }
                else
                {
                    Oledbcomm.CommandText = "select num,onames from Office where obacode=@obacode";
                }
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        A[0] = Oledbreader[0].ToString();
                        A[1] = Oledbreader[1].ToString();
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
            return A;
        }

        /// <summary>
        /// Finds a product by barcode and returns ten slots: num, code, name, standard, detail
        /// standard, unit, stock price, sale price, retail price, then the last price charged to
        /// office `o_num`. Defaults are "0" for number and price slots and "" for text slots.
        /// </summary>
        public string[] Db_search_pbacode(string bacode, String type, string o_num)
        {
            string[] A = { "0", "", "", "", "", "", "0", "0", "0","0" };
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@pbacode", bacode);
                if (type == "매출")
                {
                    Oledbcomm.CommandText = "select num,pcode,pname,pstandard,pdstandard,punit,pstock_price,psale_price,pretail_price from Products where pbacode=@pbacode";
                }
                else
                {
                    Oledbcomm.CommandText = "select num,pcode,pname,pstandard,pdstandard,punit,pstock_price,psale_price,pretail_price from Products where pbacode=@pbacode";
                }
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        A[0] = Oledbreader[0].ToString();
                        A[1] = Oledbreader[1].ToString();
                        A[2] = Oledbreader[2].ToString();
                        A[3] = Oledbreader[3].ToString();
                        A[4] = Oledbreader[4].ToString();
                        A[5] = Oledbreader[5].ToString();
                        A[6] = Oledbreader[6].ToString();
                        A[7] = Oledbreader[7].ToString();
                        A[8] = Oledbreader[8].ToString();

                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                // The last-price lookup runs unless `o_num` is "0". It uses A[0], so when no
                // product matched it queries product 0.
                if (o_num != "0")
                {
                    try
                    {
                        Oledbcomm.CommandText = "select top 1 IIF(IsNull(l_price),0,l_price) FROM Last_price where p_num=" + A[0] + " and o_num=" + safe_num(o_num) + " ORDER BY adate DESC";
                        // ExecuteScalar returns null when no `Last_price` row exists. `ToString`
                        // then throws, the inner catch reports it, and A[9] keeps its "0".
                        A[9] = Oledbcomm.ExecuteScalar().ToString();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return A;
        }

        /// <summary>
        /// Returns [user number, user field from `get_user`] for an office.
        /// </summary>
        public string[] Db_office_user(string str)
        {
            string[] A = { "", "" };
            try
            {
                Oledbcomm.CommandText = "select u_num from Office where num=" + safe_num(str);
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        A[0] = Oledbreader["u_num"].ToString();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // `get_user` receives the raw value, which is "" when no office row was read. The
                // "" becomes "0" only after this call.
                A[1] = get_user(A[0])[1];
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            if (A[0] == "")
                A[0] = "0";
            return A;
        }

        /// <summary>
        /// `str` filters item group names by substring. `str2` must contain a comma, and its second
        /// part picks the item kind: "0" selects `iuact` 1 and anything else selects `iuact` 7.
        /// Without a comma no `CommandText` is assigned here, so the fill runs whatever text the
        /// shared command last held.
        /// </summary>
        public DataTable Db_search_expense(string str, string str2)
        {
            try
            {
                // Here the new table is created inside the try, so `dt` is replaced only when the
                // method gets that far.
                dt = new DataTable("expense");
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                if (str != "")
                {
                    if (str2.Split(',').Length > 1)
                    {
                        if (str2.Split(',')[1].ToString() == "0")
                            Oledbcomm.CommandText = "select DISTINCT igname from Item where (iuact=1) and igname like '%'+@str+'%'";
                        else
                            Oledbcomm.CommandText = "select DISTINCT igname from Item where (iuact=7) and igname like '%'+@str+'%'";
                    }
                }
                else
                {
                    if (str2.Split(',').Length > 1)
                    {
                        if (str2.Split(',')[1].ToString() == "0")
                            Oledbcomm.CommandText = "select DISTINCT igname from Item where iuact=1";
                        else
                            Oledbcomm.CommandText = "select DISTINCT igname from Item where iuact=7";
                    }
                }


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
        /// Lists item number, code and unit name, filtered by a group-name substring when `str` is
        /// not empty, otherwise every item.
        /// </summary>
        public DataTable Db_search_expense_item(string str)
        {
            dt = new DataTable("expense_item");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                if (str != "")
                {
                    Oledbcomm.CommandText = "select num,icode,iuname from Item where igname like '%'+@str+'%'";
                }
                else
                {
                    Oledbcomm.CommandText = "select num,icode,iuname from Item";
                }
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
        /// With text the search covers all items by group name, whatever their `iuact`. With empty
        /// text it lists only group names for `iuact` 2 to 5. DISTINCT collapses repeated group
        /// names to one row.
        /// </summary>
        public DataTable Db_search_debt(string str)
        {
            dt = new DataTable("debt");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                if (str != "")
                {
                    Oledbcomm.CommandText = "select DISTINCT igname from Item where igname like '%'+@str+'%'";
                }
                else
                {
                    Oledbcomm.CommandText = "select DISTINCT igname from Item where (iuact=2 or iuact=3 or iuact=4 or iuact=5)";
                }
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
        /// Lists margin groups ordered by `num`, optionally filtered by a name substring.
        /// </summary>
        public DataTable Db_basic_group(string str)
        {
            dt = new DataTable("m_group");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@str", str);
                if (str != "")
                {
                    Oledbcomm.CommandText = "select num,mg_code,mg_name from Margin_group where mg_name like '%'+@str+'%' order by num";
                }
                else
                {
                    Oledbcomm.CommandText = "select num,mg_code,mg_name from Margin_group order by num";
                }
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
        /// `str` is "productNum,officeNum". The method builds a five-row table of type, price and
        /// margin note. The first row is the margin-applied price, followed by stock, wholesale,
        /// retail and last prices. The margin source depends on the product's `prate_option`: "1"
        /// uses the category margin for the office's price level, "2" uses the theme margin for
        /// that level, and any other value uses the product's own `prate`. A `str` with no comma
        /// throws when the office part is read, so only the empty table with its three columns is
        /// returned.
        /// </summary>
        public DataTable Db_margin(string str)
        {
            String temp = "1";
            double r = 0, rprice;
            String level = "0",
                    mnum = "0",
                    cnum = "0";
            // Slots: 0 stock price, 1 sale price, 2 retail price, 4 last price. Slot 3 is not read
            // or written.
            double[] A = new double[5];
            DataRow drow;
            dt = new DataTable("margin");
            dt.Columns.Add("type");
            dt.Columns.Add("price");
            dt.Columns.Add("margin");
            try
            {

                Oledbcomm.CommandText = "select prate,pstock_price,psale_price,pretail_price,prate_option,c_num,t_num from Products where num=" + safe_num(str.Split(',')[0]);
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Prices, rate and category numbers load only when `prate_option` is not
                        // empty. Otherwise the option stays "1" and every price stays 0.
                        if (Oledbreader["prate_option"].ToString() != "")
                        {
                            temp = Oledbreader["prate_option"].ToString();
                            A[0] = Convert.ToDouble(Oledbreader["pstock_price"].ToString());
                            A[1] = Convert.ToDouble(Oledbreader["psale_price"].ToString());
                            A[2] = Convert.ToDouble(Oledbreader["pretail_price"].ToString());
                            r = Convert.ToDouble(Oledbreader["prate"].ToString());
                            mnum = Oledbreader["t_num"].ToString();
                            cnum = Oledbreader["c_num"].ToString();
                        }

                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                Oledbcomm.CommandText = "select top 1 IIF(IsNull(l_price),0,l_price) FROM Last_price where p_num=" + safe_num(str.Split(',')[0]) + " and o_num=" + safe_num(str.Split(',')[1]) + " ORDER BY adate DESC";
                try
                {
                    // No `Last_price` row makes the scalar null and `ToString` throw, which the
                    // bare catch turns into a last price of 0.
                    A[4] = Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
                }
                catch
                {
                    A[4] = 0;
                }

                drow = dt.NewRow();
                drow["type"] = "마진율적용단가";
                if (temp == "1" || temp == "2")
                {
                    // The office's `plevel` picks the margin group. Offices with no level use "0".
                    Oledbcomm.CommandText = "select plevel from Office where num=" + safe_num(str.Split(',')[1]);
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["plevel"].ToString() != "")
                                level = Oledbreader["plevel"].ToString();
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                    if (temp == "1")
                    {
                        Oledbcomm.CommandText = "select margin from Margin_cate where mg_num=" + level + " and cate_num=" + cnum;
                        drow["margin"] = "분류별마진율적용";
                    }
                    else if (temp == "2")
                    {
                        Oledbcomm.CommandText = "select margin from Margin_tcate where mg_num=" + level + " and tcate_num=" + mnum;
                        drow["margin"] = "테마별마진율적용";
                    }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["margin"].ToString() != "")
                            {
                                if (Oledbreader["margin"].ToString() == "0")
                                {
                                    // A margin of "0" means the retail price is used unchanged.
                                    drow["price"] = A[2];
                                }
                                else
                                {
                                    r = Convert.ToDouble(Oledbreader["margin"].ToString());
                                    // Retail plus r percent: retail 10000 with margin 15 gives
                                    // 10000 + 1500 = 11500.
                                    rprice = A[2] + A[2] * (r / 100);
                                    drow["price"] = Convert.ToDouble(rprice).ToString();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
                else
                {
                    // For other options the product's own `prate` is applied the same way, and a
                    // rate of 0 keeps the retail price.
                    if (r==0)
                    {
                        drow["price"] = Convert.ToDouble(A[2]);
                    }
                    else
                    {
                        rprice = A[2] + A[2] * (r / 100);
                        drow["price"] = Convert.ToDouble(rprice).ToString();
                    }
                    drow["margin"] = "상품마진율적용";
                }
                // If no margin row was found for options 1/2, or its margin was empty, this row's
                // price cell stays unset.
                dt.Rows.Add(drow);
                drow = dt.NewRow();
                drow["type"] = "입고가";
                // The remaining four rows pass their prices through `com` with the "price" mode.
                drow["price"] = com(A[0].ToString(), true, "price");
                drow["margin"] = "";
                dt.Rows.Add(drow);
                drow = dt.NewRow();
                drow["type"] = "도매가";
                drow["price"] = com(A[1].ToString(), true, "price");
                drow["margin"] = "";
                dt.Rows.Add(drow);
                drow = dt.NewRow();
                drow["type"] = "소매가(소비자가)";
                drow["price"] = com(A[2].ToString(), true, "price");
                drow["margin"] = "";
                dt.Rows.Add(drow);
                drow = dt.NewRow();
                drow["type"] = "최종단가";
                drow["price"] = com(A[4].ToString(), true, "price");
                drow["margin"] = "";
                dt.Rows.Add(drow);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Returns `s` re-rendered as a 64-bit integer, or "0" when it does not parse. For example,
        /// "-5" stays "-5", and "12a", "" and null all become "0". The result is always plain
        /// digits with an optional sign, so it can be spliced into SQL as a number.
        /// </summary>
        private string safe_num(string s)
        {
            long v;
            if (long.TryParse(s, out v))
                return v.ToString();
            return "0";
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside the '...' literal given to `cdate`,
        /// for example O'x becomes O''x. Null is returned as null.
        /// </summary>
        private string safe_date(string s)
        {
            if (s == null)
                return s;
            return s.Replace("'", "''");
        }
    }
}
