/*
 * Builds DataTables for daily report views and for a transaction listing with subtotals, and
 * supplies the date-range, lookup and validation helpers those queries use. Each query method sets
 * Oledbcomm.CommandText, runs Oledbreader over the rows, closes it, and reports any exception
 * through exception() instead of throwing, so a failure yields a partly filled or empty table.
 * Every method shares the same Oledbcomm and Oledbreader, so each reader is closed before the next
 * query runs on the command. make_start and make_end turn a date and a period keyword into
 * inclusive bounds for the date filters. The lookup helpers return fixed-length string arrays that
 * stay empty strings when no row is found.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing.Printing;
using mshtml;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Management;
using System.Data;
using System.Data.OleDb;
using SHDocVw;
using MySql.Data;
using MySql.Data.MySqlClient;
using MySql.Data.Types;

namespace selvalin
{
    public partial class DBCONN3
    {
        /// <summary>
        /// Lists the day's Supply rows with atype 4, largest total_price first, each named from
        /// Office through a left join, so a row with no matching office still appears. The date
        /// text is parsed inside the try, so an unparseable date is reported through exception()
        /// and the empty three-column table is returned.
        /// </summary>
        public DataTable Db_dailydetail_give(string date)
        {
            // All three columns are strings, so prices are stored as the text com_clong returns
            // rather than as numbers.
            DataTable alpha = new DataTable("give");
            alpha.Columns.Add("dg_onames", typeof(string));
            alpha.Columns.Add("dg_right_price", typeof(string));
            alpha.Columns.Add("dg_memo", typeof(string));
            try
            {
                Oledbcomm.CommandText = "select su.o_num,su.total_price,su.addinfo,os.onames from (Supply AS su ";
                Oledbcomm.CommandText += "LEFT JOIN Office AS os ON(su.o_num=os.num)) ";
                // make_start and make_end with "day" give midnight and 23:59:59 of the given date.
                // The DateTime values become text through string concatenation and are parsed back
                // by cdate, making the range inclusive at both ends.
                Oledbcomm.CommandText = Oledbcomm.CommandText + "where atype=4 and su.adate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "')";
                Oledbcomm.CommandText += " order by su.total_price DESC";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    // A failing row is reported and skipped, so the rest of the day's rows are
                    // still added.
                    try
                    {
                        
                        DataRow newalpha = alpha.NewRow();
                        // onames comes from the joined Office and is DBNull when no office
                        // matches, which the row stores as is.
                        newalpha["dg_onames"] = Oledbreader["onames"];
                        newalpha["dg_right_price"] = com_clong(Oledbreader["total_price"].ToString(), true);
                        newalpha["dg_memo"] = Oledbreader["addinfo"];
                        alpha.Rows.Add(newalpha);
                    }
                    catch(Exception ex)
                    {
                        exception(ex.ToString());
                    }
                }
                // The reader is shared with every other query in the class and must be closed
                // before the command runs again.
                Oledbreader.Close();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            // After any caught failure the table is returned with whatever rows were added before
            // it.
            return alpha;
        }
        /// <summary>
        /// Same shape as Db_dailydetail_give, but over Inout rows with atype 5 and itype 2, leaving
        /// out iuact 6, named from Item.iuname. The only filter difference from Db_daildetail_out
        /// is itype 2 here against 1 there.
        /// </summary>
        public DataTable Db_dailydetail_in(string date)
        {
            DataTable alpha = new DataTable("inout_in");
            alpha.Columns.Add("di_iname", typeof(string));
            alpha.Columns.Add("di_total_price", typeof(string));
            alpha.Columns.Add("di_memo", typeof(string));
            try
            {
                // "not io.iuact=6" also leaves out rows whose iuact is NULL, because the
                // comparison with NULL is not true.
                Oledbcomm.CommandText = "select io.i_num,io.total_price,io.addinfo,im.iuname from (Inout AS io LEFT JOIN Item AS im ON(io.i_num=im.num)) where io.atype=5 and io.itype=2 and not io.iuact=6 and ";
                Oledbcomm.CommandText = Oledbcomm.CommandText + "(io.adate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))";
                Oledbcomm.CommandText += " order by io.total_price DESC";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        
                        DataRow newalpha = alpha.NewRow();
                        newalpha["di_iname"] = Oledbreader["iuname"];
                        newalpha["di_total_price"] = com_clong(Oledbreader["total_price"].ToString(), true);
                        newalpha["di_memo"] = Oledbreader["addinfo"];
                        alpha.Rows.Add(newalpha);
                    }
                    catch(Exception ex)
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
            return alpha;
        }
        /// <summary>
        /// Mirror of Db_dailydetail_in with itype 1 in place of 2; the columns carry the "do_"
        /// prefix where that method uses "di_".
        /// </summary>
        public DataTable Db_daildetail_out(string date)
        {
            DataTable alpha = new DataTable("inout_out");
            alpha.Columns.Add("do_iname", typeof(string));
            alpha.Columns.Add("do_total_price", typeof(string));
            alpha.Columns.Add("do_memo", typeof(string));
            try
            {
                Oledbcomm.CommandText = "select io.i_num,io.total_price,io.addinfo,im.iuname from (Inout AS io LEFT JOIN Item AS im ON(io.i_num=im.num)) where io.atype=5 and io.itype=1 and not io.iuact=6 and ";
                Oledbcomm.CommandText = Oledbcomm.CommandText + "(io.adate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))";
                Oledbcomm.CommandText += " order by io.total_price DESC";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow newalpha = alpha.NewRow();
                        newalpha["do_iname"] = Oledbreader["iuname"];
                        newalpha["do_total_price"] = com_clong(Oledbreader["total_price"].ToString(), true);
                        newalpha["do_memo"] = Oledbreader["addinfo"];
                        alpha.Rows.Add(newalpha);
                    }
                    catch(Exception ex)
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
            return alpha;
        }
        /// <summary>
        /// Builds one row per Bank record with the day's incoming and outgoing sums and the balance
        /// up to the end of that day. For each bank, four aggregate queries run in turn on the
        /// shared command: day in, day out, in up to day end, and out up to day end. The balance is
        /// the last two subtracted.
        /// </summary>
        public DataTable Db_dailydetail_bank(string date)
        {
            DataTable ori_bank = new DataTable("ori_bank");
            DataTable bank = new DataTable("bank");
            bank.Columns.Add("bank_name", typeof(string));
            bank.Columns.Add("bank_in_price", typeof(string));
            bank.Columns.Add("bank_out_price", typeof(string));
            bank.Columns.Add("bank_remain_price", typeof(string));
            DataRow newbank;
            // Both totals are declared outside the loop, yet each bank assigns them again, because
            // an aggregate query always returns exactly one row.
            double ctotal = 0;
            double dtotal = 0;
            try
            {
                Oledbcomm.CommandText = "select * from Bank";
                // The adapter reuses Oledbcomm as its select command. ori_bank is filled before
                // the loop changes that command's text for the per-bank sums.
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(ori_bank);
                for (int count = 0; count < ori_bank.Rows.Count; count++)
                {
                    newbank = bank.NewRow();
                    // Two spaces separate baname from banumber in the displayed name.
                    newbank["bank_name"] = ori_bank.Rows[count]["baname"] + "  " + ori_bank.Rows[count]["banumber"].ToString();
                    // Incoming money is call_price summed over Call rows whose in_num is this
                    // bank's num and whose call_type is 11, 13 or 15, within the day.
                    Oledbcomm.CommandText = "select sum(call_price) as in_price from Call where in_num='" + ori_bank.Rows[count]["num"].ToString() + "' and call_type in(11,13,15) and (cdate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // A sum over no matching rows is NULL, which ToString turns into "",
                            // so the day value falls back to 0.
                            if (Oledbreader["in_price"].ToString() != "")
                            {
                                newbank["bank_in_price"] = com_clong(Oledbreader["in_price"].ToString(), true);
                            }
                            else
                            {
                                // The integer 0 goes into a string column and is kept there as
                                // text.
                                newbank["bank_in_price"] = 0;
                            }
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // Outgoing money adds charge to call_price and matches out_num with call_type
                    // 12, 14 or 15. Type 15 appears in both lists, so it counts as incoming for
                    // the in_num bank and as outgoing for the out_num bank.
                    Oledbcomm.CommandText = "select sum(call_price+charge) as out_price from Call where out_num='" + ori_bank.Rows[count]["num"].ToString() + "' and call_type in (12,14,15) and (cdate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["out_price"].ToString() != "")
                            {
                                newbank["bank_out_price"] = com_clong(Oledbreader["out_price"].ToString(), true);
                            }
                            else
                            {
                                newbank["bank_out_price"] = 0;
                            }
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();

                    // The balance queries repeat the same filters but take every row up to
                    // 23:59:59 of the day, with no lower bound.
                    Oledbcomm.CommandText = "select sum(call_price) as in_price from Call where in_num='" + ori_bank.Rows[count]["num"].ToString() + "' and call_type in (11,13,15) and (cdate <= cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["in_price"].ToString() != "")
                            {
                                // These sums are read as double rather than passed through
                                // com_clong, so the subtraction below works on numbers.
                                ctotal = Convert.ToDouble(Oledbreader["in_price"].ToString());
                            }
                            else
                            {
                                ctotal = 0;
                            }
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                    Oledbcomm.CommandText = "select sum(call_price+charge) as out_price from Call where out_num='" + ori_bank.Rows[count]["num"].ToString() + "' and call_type in (12,14,15) and (cdate <= cdate('" + make_end(Convert.ToDateTime(date), "day") + "'))";
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            if (Oledbreader["out_price"].ToString() != "")
                            {
                                dtotal = Convert.ToDouble(Oledbreader["out_price"].ToString());
                            }
                            else
                            {
                                dtotal = 0;
                            }
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                    // Example: 500000 in and 120000 out up to the day's end give
                    // com_clong("380000", true).
                    newbank["bank_remain_price"] = com_clong((ctotal - dtotal).ToString(), true);
                    bank.Rows.Add(newbank);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return bank;
        }
        /// <summary>
        /// Packs the six bounds as three low/high pairs (office, product, user), the layout
        /// Diagram_where reads through where[a*2] and where[a*2+1].
        /// </summary>
        private string[] change__num(string office1, string office2, string product1, string product2, string user1, string user2)
        {
            string[] num;
            num = new string[] { office1, office2, product1, product2, user1, user2 };
            return num;
        }
        /// <summary>
        /// Builds the body of a where clause from pairs of bounds, where column a takes where[a*2]
        /// as its low bound and where[a*2+1] as its high bound. Equal non-empty bounds give an
        /// equality test, differing bounds give a between test, and two empty bounds skip the
        /// column. With day_check set, the first column becomes a date range widened to whole days.
        /// The result has no leading "where" or "and", and is "" when every pair is empty.
        /// </summary>
        private string Diagram_where(string[] column_name, string[] where, bool day_check)
        {
            string str = "";
            // count marks that a clause has been written, so later clauses know to prefix "and ".
            int count = 0;
            try
            {
                for (int a = 0; a < column_name.Length; a++)
                {
                    // "and " is added before a pair with a low or a high end, once an earlier pair
                    // has added a clause.
                    if (count != 0 && (where[a * 2] != "" || where[a * 2 + 1] != ""))
                    {
                        str += "and ";
                    }
                    // Example with day_check false, columns {"o_num","p_num"} and bounds
                    // {"3","3","10","20"}: column 0 gives "(o_num=3) ", then column 1 adds "and
                    // (p_num between 10 and 20) ".
                    if (where[a * 2] == where[a * 2 + 1] && where[a * 2] != "")
                    {
                        // Only the first column can be treated as a date; day_check has no effect
                        // on the others.
                        if (a == 0 && day_check != false)
                        {
                            // "u" formats as "yyyy-MM-dd HH:mm:ssZ": the low end keeps just the
                            // date (midnight), the high end its time too (23:59:59).
                            str = str + "(" + column_name[a] + " between cdate('" + make_start(Convert.ToDateTime(where[a * 2]), "day").ToString("u").Substring(0, 10) + "') and cdate('" + make_end(Convert.ToDateTime(where[a * 2 + 1]), "day").ToString("u").Substring(0, 19) + "'))";
                        }
                        else
                        {
                            // number_literal throws for anything that does not parse as a decimal,
                            // so only numeric text is placed unquoted into the SQL.
                            str = str + "(" + column_name[a] + "=" + number_literal(where[a * 2]) + ") ";
                        }
                        count = 1;
                    }
                    else if (where[a * 2] != where[a * 2 + 1])
                    {
                        // Reached when the bounds differ, which includes the case where only one
                        // of them is empty.
                        if (a == 0 && day_check != false)
                        {
                            str = str + "(" + column_name[a] + " between cdate('" + make_start(Convert.ToDateTime(where[a * 2]), "day").ToString("u").Substring(0, 10) + "') and cdate('" + make_end(Convert.ToDateTime(where[a * 2 + 1]), "day").ToString("u").Substring(0, 19) + "'))";
                        }
                        else
                        {
                            // An empty bound makes number_literal throw. The catch below reports
                            // it, and the method returns the clauses built before this column.
                            str = str + "(" + column_name[a] + " between " + number_literal(where[a * 2]) + " and " + number_literal(where[a * 2 + 1]) + ") ";
                        }
                        count = 1;
                    }
                    else
                    {
                        str += "";
                        // Both bounds empty adds nothing, so count stays 0 until a clause is added.
                        if (str != "") count = 1;
                    }
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return str;
        }
        /// <summary>
        /// Checks that the text parses as a decimal in the invariant culture, allowing only
        /// surrounding whitespace, a leading sign and a decimal point, then returns the text
        /// unchanged. Example: " -12.5 " is returned as given, while "1,000", "1e3" and null throw
        /// FormatException.
        /// </summary>
        private string number_literal(string str)
        {
            decimal value;
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint;
            if (str == null || !decimal.TryParse(str, styles, System.Globalization.CultureInfo.InvariantCulture, out value))
                throw new FormatException("Invalid numeric filter value: " + str);
            return str;
        }
        /// <summary>
        /// Looks up an Office by num and returns {ocode, onames}. The pair stays {"",""} when num
        /// is blank, not all digits, or matches no row.
        /// </summary>
        private string[] get_office(string num)
        {
            string[] office = new string[]{"",""};
            try
            {
                // num_ok lets only digit text through, which is why num is placed in the SQL
                // unquoted. A null num throws at Trim; the catch reports it and the empty pair is
                // returned.
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select ocode,onames from Office where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            // Each row read replaces the whole array, so with several matches the
                            // last row wins, and a failing row leaves the earlier array in place.
                            office = new string[] { Oledbreader["ocode"].ToString(), Oledbreader["onames"].ToString() };
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return office;
        }
        /// <summary>
        /// Same lookup pattern as get_office, against Users, returning {ucode, uname}.
        /// </summary>
        private string[] get_user(string num)
        {
            string[] office = new string[] { "", "" };
            try
            {
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select ucode,uname from Users where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            office = new string[] { Oledbreader["ucode"].ToString(), Oledbreader["uname"].ToString() };
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return office;
        }
        /// <summary>
        /// Same lookup pattern, against Call, returning {out_num, call_option} of the Call row with
        /// the given num.
        /// </summary>
        private string[] get_bill(string num)
        {
            string[] bill = new string[] { "", "" };
            try
            {
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select out_num,call_option from Call where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            bill = new string[] { Oledbreader["out_num"].ToString(), Oledbreader["call_option"].ToString() };
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return bill;
        }
        /// <summary>
        /// Same lookup pattern, against Card, returning {bacode, baname}.
        /// </summary>
        private string[] get_card(string num)
        {
            string[] office = new string[] { "", "" };
            try
            {
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select bacode,baname from Card where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            office = new string[] { Oledbreader["bacode"].ToString(), Oledbreader["baname"].ToString() };
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return office;
        }
        /// <summary>
        /// Returns five Products fields in the order pcode, pname, pstandard, pdstandard, punit, or
        /// five empty strings when nothing is found.
        /// </summary>
        private string[] get_product(string num)
        {
            string[] pro = new string[] { "", "", "", "", "" };
            try
            {
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select pcode,pname,pstandard,pdstandard,punit from Products where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            pro = new string[] { Oledbreader["pcode"].ToString(), Oledbreader["pname"].ToString(), Oledbreader["pstandard"].ToString(), Oledbreader["pdstandard"].ToString(), Oledbreader["punit"].ToString() };
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return pro;
        }
        /// <summary>
        /// Returns six Item fields as text in the order icode, igname, iuname, itype, iuact,
        /// irelative, or six empty strings when nothing is found.
        /// </summary>
        private string[] get_item(string num)
        {
            string[] item = new string[] { "", "", "","","","" };
            try
            {
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select icode,igname,iuname,itype,iuact,irelative from Item where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            item = new string[] { Oledbreader["icode"].ToString(), Oledbreader["igname"].ToString(), Oledbreader["iuname"].ToString(),Oledbreader["itype"].ToString(),Oledbreader["iuact"].ToString(),Oledbreader["irelative"].ToString() };
                        }
                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return item;
        }
        /// <summary>
        /// Returns {bacode, banumber, baname} from Bank; banumber comes before baname, the reverse
        /// of the order Db_dailydetail_bank displays them.
        /// </summary>
        private string[] get_bank(string num)
        {
            string[] bank = new string[] { "", "","" };
            try
            {
                if (num.Trim() != "" && num_ok(num))
                {
                    Oledbcomm.CommandText = "select bacode,banumber,baname from Bank where num=" + num;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            bank = new string[] { Oledbreader["bacode"].ToString(), Oledbreader["banumber"].ToString(),Oledbreader["baname"].ToString() };
                        }

                        catch(Exception ex)
                        {
                            exception(ex.ToString());
                        }
                    }
                    Oledbreader.Close();
                }
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return bank;
        }
        /// <summary>
        /// True only when the text is non-blank and every character of the untrimmed text is a
        /// number, so " 12" passes the blank check but fails on its leading space.
        /// </summary>
        private bool num_ok(string str)
        {
            try
            {
                if (str.Trim() == "")
                    return false;
                for (int a = 0; a < str.Length; a++)
                {
                    if (!char.IsNumber(str, a))
                        return false;
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return true;
        }
        /// <summary>
        /// Moves the value back to midnight of the same day by subtracting its hour, minute and
        /// second; the sub-second part is left as is. Example: 14:35:20 becomes 00:00:00.
        /// </summary>
        private DateTime c_start_time(DateTime date)
        {
            try
            {
                date = date.AddHours(-date.Hour);
                date = date.AddMinutes(-date.Minute);
                date = date.AddSeconds(-date.Second);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return date;
        }
        /// <summary>
        /// Moves the value forward to 23:59:59 of the same day. Example: 08:10:05 gains 15 hours,
        /// 49 minutes and 54 seconds.
        /// </summary>
        private DateTime c_end_time(DateTime date)
        {
            try
            {
                date = date.AddHours(23 - date.Hour);
                date = date.AddMinutes(59 - date.Minute);
                date = date.AddSeconds(59 - date.Second);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return date;
        }
        /// <summary>
        /// Moves the value to December of the same year, keeping day and time. December has 31
        /// days, so the day never needs clamping.
        /// </summary>
        private DateTime c_end_month(DateTime date)
        {
            try
            {
                date = date.AddMonths(12 - date.Month);
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return date;
        }
        /// <summary>
        /// Moves to the last day of the value's month, keeping the time: back to day 1, forward one
        /// month, back one day. Example: day 15 of a 30-day month goes to day 1, then to day 1 of
        /// the next month, then to day 30. February in a leap year ends on day 29 the same way.
        /// </summary>
        private DateTime c_end_day(DateTime date)
        {
            try
            {
                date = date.AddDays(-(date.Day - 1));
                date = date.AddMonths(1);
                date = date.AddDays(-1);
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            return date;
        }
        /// <summary>
        /// Returns the start of the period that contains date, for the keywords "year", "month",
        /// "half", "quater" and "day". Any other keyword returns date unchanged, time included.
        /// </summary>
        public DateTime make_start(DateTime date, string str)
        {
            try
            {
                if (str == "year")
                {
                    // Months are removed before days, so the day count is taken from the January
                    // value; January has 31 days, so no clamping can happen between the two steps.
                    date = date.AddMonths(-(date.Month - 1));
                    date = date.AddDays(-(date.Day - 1));
                    date = c_start_time(date);
                }
                else if (str == "month")
                {
                    date = date.AddDays(-(date.Day - 1));
                    date = c_start_time(date);
                }
                else if (str == "half")
                {
                    if (date.Month < 7)
                    {
                        // The period start is rebuilt from year-month-day text, which parses to
                        // midnight, so the following c_start_time call has no time to remove.
                        date = Convert.ToDateTime(date.Year + "-01-01");
                    }
                    else if (6 < date.Month)
                    {
                        date = Convert.ToDateTime(date.Year + "-07-01");
                    }
                    date = c_start_time(date);
                }
                else if (str == "quater")
                {
                    // Months 1 to 3 start in January, 4 to 6 in April, 7 to 9 in July and 10 to 12
                    // in October; the four branches cover every month.
                    if (date.Month < 4)
                    {
                        date = Convert.ToDateTime(date.Year + "-01-01");
                    }
                    else if (3 < date.Month && date.Month < 7)
                    {
                        date = Convert.ToDateTime(date.Year + "-04-01");
                    }
                    else if (6 < date.Month && date.Month < 10)
                    {
                        date = Convert.ToDateTime(date.Year + "-07-01");
                    }
                    else if (9 < date.Month && date.Month < 13)
                    {
                        date = Convert.ToDateTime(date.Year + "-10-01");
                    }
                    date = c_start_time(date);
                }
                else if (str == "day")
                {
                    date = c_start_time(date);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return date;
        }
        /// <summary>
        /// Returns 23:59:59 on the last day of the period that contains date, for the same keywords
        /// as make_start. Any other keyword returns date unchanged.
        /// </summary>
        public DateTime make_end(DateTime date, string str)
        {
            try
            {
                if (str == "year")
                {
                    // c_end_month moves to December and c_end_day then moves to its 31st. Swapping
                    // these two calls would keep the original month's last day number in December,
                    // for example the 28th.
                    date = c_end_month(date);
                    date = c_end_day(date);
                    date = c_end_time(date);
                }
                else if (str == "month")
                {
                    date = c_end_day(date);
                    date = c_end_time(date);
                }
                else if (str == "half")
                {
                    if (date.Month < 7)
                    {
                        // The first day of the period's last month is built, and c_end_day then
                        // moves it to that month's last day.
                        date = Convert.ToDateTime(date.Year + "-06-01");
                    }
                    else if (6 < date.Month)
                    {
                        date = Convert.ToDateTime(date.Year + "-12-01");
                    }
                    date = c_end_day(date);
                    date = c_end_time(date);
                }
                else if (str == "quater")
                {
                    // Example: a date in May selects the first of June, which c_end_day and
                    // c_end_time turn into June 30 at 23:59:59.
                    if (date.Month < 4)
                    {
                        date = Convert.ToDateTime(date.Year + "-03-01");
                    }
                    else if (3 < date.Month && date.Month < 7)
                    {
                        date = Convert.ToDateTime(date.Year + "-06-01");
                    }
                    else if (6 < date.Month && date.Month < 10)
                    {
                        date = Convert.ToDateTime(date.Year + "-09-01");
                    }
                    else if (9 < date.Month && date.Month < 13)
                    {
                        date = Convert.ToDateTime(date.Year + "-12-01");
                    }
                    date = c_end_day(date);
                    date = c_end_time(date);
                }
                else if (str == "day")
                {
                    // For "day" only the time changes, giving 23:59:59 of the same date.
                    date = c_end_time(date);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return date;
        }
        /// <summary>
        /// When the text does not begin with "-", it passes only if every character is a digit,
        /// apart from at most one "."; a second "." or any other character returns false. Empty
        /// text returns true because the loop never runs.
        /// </summary>
        private bool num_check(string str)
        {
            int count = 0;
            try
            {
                for (int a = 0; a < str.Length; a++)
                {
                    if (!char.IsNumber(str, a) && !(str.Substring(0, 1) == "-"))
                    {
                        if (str.Substring(a, 1) == ".")
                        {
                            if (count > 0)
                                return false;
                            else
                                count++;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return true;
        }
        /// <summary>
        /// Lists BuySell rows with a non-zero etc_price between two dates, in date and then
        /// keyindex order. A subtotal row is inserted whenever the day or month changes, and the
        /// list closes with day, month and grand totals. Subtotal rows are marked by RowError: "1"
        /// for a day, "11" for a month, "111" for the grand total. The result is the class field
        /// dt, which gets a new table on each call.
        /// </summary>
        public DataTable Db_detail_transe(string date_start,string date_end,string office1,string office2,string user1,string user2)
        {
            // xml_load and the date conversions below run outside the try, so a failure in them
            // reaches the caller instead of going through exception().
            xml_load();
            DataRow newdt;
            // atotal and ctotal sum total_price and etc_price for the current day, btotal and
            // dtotal for the current month, and etotal and ftotal over all rows.
            long atotal=0, btotal=0, ctotal=0,dtotal=0,etotal=0,ftotal=0;
            // adate holds the current day as "yyyy-MM-dd" and bdate the current month as
            // "yyyy-MM". Both start empty, so the first row opens its groups without emitting a
            // subtotal.
            string adate="";
            string bdate="";
            DateTime one = Convert.ToDateTime(date_start);
            DateTime two = Convert.ToDateTime(date_end);
            // The bounds are swapped when given in reverse, so the range always runs from the
            // earlier date to the later one.
            if(Convert.ToDateTime(date_start)>Convert.ToDateTime(date_end))
            {
                one=Convert.ToDateTime(date_end);
                two=Convert.ToDateTime(date_start);
            }
            try
            {
                dt = new DataTable("final");
                dt.Columns.Add("date",typeof(string));
                dt.Columns.Add("office", typeof(string));
                dt.Columns.Add("total_price", typeof(string));
                dt.Columns.Add("tran_price", typeof(string));
                dt.Columns.Add("user", typeof(string));
                dt.Columns.Add("type", typeof(string));
                dt.Columns.Add("keyindex", typeof(string));
                // Access SQL needs the nested parentheses when two joins are chained.
                Oledbcomm.CommandText = "select bs.adate,o.onames,bs.total_price,bs.etc_price,u.uname,bs.atype,bs.keyindex from ((BuySell As bs LEFT JOIN Office AS o ON bs.o_num=o.num) LEFT JOIN Users AS u ON bs.u_num=u.num) ";
                // The lower bound is used with whatever time it carries, while the upper bound is
                // widened to 23:59:59 of its day.
                Oledbcomm.CommandText = Oledbcomm.CommandText + "where bs.etc_price <> 0 and (bs.adate between cdate('" + one + "') and cdate('" + make_end(two, "day") + "'))";
                // The command is shared, so parameters left by an earlier query are cleared first.
                Oledbcomm.Parameters.Clear();
                if (office1 != "")
                {
                    // OleDb binds parameters by position, so the office pair is added before the
                    // user pair to match the order of the placeholders in the text. The comparison
                    // runs on the combined text of code, comma and name.
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    Oledbcomm.CommandText += " and o.ocode+','+o.onames between " + "@office1" + " and " + "@office2" + " ";
                }
                // The same filter for users, applied only when user1 is not empty.
                if (user1 != "")
                {
                    Oledbcomm.Parameters.Add("@user1", user1);
                    Oledbcomm.Parameters.Add("@user2", user2);
                    Oledbcomm.CommandText += " and u.ucode+','+u.uname between " + "@user1" + " and " + "@user2" + " ";
                }
                Oledbcomm.CommandText += " order by bs.adate,bs.keyindex";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // GetDateTime(0) reads bs.adate, the first selected column. A change of
                        // day emits the day's subtotal row and restarts the day totals with this
                        // row's values. Because rows are ordered by adate, each day forms one run.
                        if ((adate != "" && adate != Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10)))
                        {
                            newdt = dt.NewRow();
                            newdt.RowError = "1";
                            newdt["office"] = "(일계:" + adate + ")";
                            newdt["total_price"] = com_clong(atotal.ToString(), true);
                            newdt["tran_price"] = com_clong(ctotal.ToString(), true);
                            dt.Rows.Add(newdt);
                            adate = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                            atotal = 0;
                            ctotal = 0;
                            atotal = atotal + ConvertInt64(Oledbreader["total_price"].ToString());
                            ctotal = ctotal + ConvertInt64(Oledbreader["etc_price"].ToString());
                        }
                        else
                        {
                            atotal = atotal + ConvertInt64(Oledbreader["total_price"].ToString());
                            ctotal = ctotal + ConvertInt64(Oledbreader["etc_price"].ToString());
                        }
                        // The month check comes after the day check, so when both change, the day
                        // subtotal row comes before the month subtotal row.
                        if (bdate != "" && bdate != Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7))
                        {
                            newdt = dt.NewRow();
                            newdt.RowError = "11";
                            newdt["office"] = "(월계:" + bdate + ")";
                            newdt["total_price"] = com_clong(btotal.ToString(), true);
                            newdt["tran_price"] = com_clong(dtotal.ToString(), true);
                            dt.Rows.Add(newdt);
                            bdate = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7);
                            btotal = 0;
                            dtotal = 0;
                            btotal = btotal + ConvertInt64(Oledbreader["total_price"].ToString());
                            dtotal = dtotal + ConvertInt64(Oledbreader["etc_price"].ToString());
                        }
                        else
                        {
                            btotal = btotal + ConvertInt64(Oledbreader["total_price"].ToString());
                            dtotal = dtotal + ConvertInt64(Oledbreader["etc_price"].ToString());
                        }
                        if (adate == "")
                        {
                            adate = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        }
                        if (bdate == "")
                        {
                            bdate = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7);
                        }

                        // The detail row follows any subtotal rows, so a subtotal always sits
                        // below the rows it sums. Example: two rows on one day with 100/10 and
                        // 200/20, then one row in the next month with 50/5. Before the third row
                        // come a day and a month subtotal of 300/30; after the loop come day and
                        // month rows of 50/5 and a grand total of 350/35.
                        newdt = dt.NewRow();
                        newdt["date"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        newdt["office"] = Oledbreader["onames"];
                        newdt["total_price"] = com_clong(Oledbreader["total_price"].ToString(), true);
                        newdt["tran_price"] = com_clong(Oledbreader["etc_price"].ToString(), true);
                        newdt["user"] = Oledbreader["uname"];
                        // atype "1" is labelled "매입"; every other value gets "매출".
                        if (Oledbreader["atype"].ToString() == "1")
                        {
                            newdt["type"] = "매입";
                        }
                        else
                        {
                            newdt["type"] = "매출";
                        }
                        newdt["keyindex"] = Oledbreader["keyindex"];
                        dt.Rows.Add(newdt);
                        // etotal and ftotal are never reset, so they sum every listed row.
                        etotal = etotal + ConvertInt64(Oledbreader["total_price"].ToString());
                        ftotal = ftotal + ConvertInt64(Oledbreader["etc_price"].ToString());
                    }
                    catch (Exception ex)
                    {
                        // A failing row is reported, and the loop goes on with the next row.
                        exception(ex.ToString());
                    }
                }
                Oledbreader.Close();
                // The closing rows are added only when at least one row was listed, so an empty
                // result has no subtotal rows. The last day and month groups are never emitted
                // inside the loop, which is why they are written here.
                if (dt.Rows.Count != 0)
                {
                    newdt = dt.NewRow();
                    newdt.RowError = "1";
                    newdt["office"] = "(일계:" + adate + ")";
                    newdt["total_price"] = com_clong(atotal.ToString(), true);
                    newdt["tran_price"] = com_clong(ctotal.ToString(), true);
                    dt.Rows.Add(newdt);
                    newdt = dt.NewRow();
                    newdt.RowError = "11";
                    newdt["office"] = "(월계:" + bdate + ")";
                    newdt["total_price"] = com_clong(btotal.ToString(), true);
                    newdt["tran_price"] = com_clong(dtotal.ToString(), true);
                    dt.Rows.Add(newdt);
                    newdt = dt.NewRow();
                    newdt.RowError = "111";
                    newdt["office"] = "(누계)";
                    newdt["total_price"] = com_clong(etotal.ToString(), true);
                    newdt["tran_price"] = com_clong(ftotal.ToString(), true);
                    dt.Rows.Add(newdt);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
    }
}
