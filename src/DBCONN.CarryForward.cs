/*
 * Reads and rewrites the opening entries that the rest of the program keeps in its ordinary
 * tables. These are bank balances and a cash figure as Call rows with atype 99, per-office amounts
 * as BuySell rows with a caller-given atype or 91/92, bills as Call rows paired with Inout rows,
 * other opening Inout rows marked keyindex -1, and per-day stock adjustments as BuySell_Products
 * rows with atype 93. Every method shares the class's single Oledbcomm command and Oledbreader,
 * and most also share the dt field. Because of that, each method clears the parameter list before
 * its own work and closes a reader before opening the next. OleDb binds parameters by position,
 * not by name, so each Add sequence is ordered to match the placeholders in the SQL it runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace selvalin
{
  public partial class DBCONN
  {
    /// <summary>
    /// Replaces a bank account's opening entry and moves the Bank balance by the difference. For
    /// example, with baremain 1000 in Bank, an old_price of 300 and a new figure of 500, the row
    /// ends at 1000 - 300 + 500 = 1200.
    /// </summary>
    public void Db_move_bank_update(string num, string baname, string banumber, string baremain, string date, string old_price)
    {
      // Stays 0 when old_price, after decom, fails num_check. The balance is then only increased
      // by the new figure.
      long old_price1 = 0;

        if (num_check(this.decom(old_price)))
      {
        old_price1 = ConvertInt64(this.decom(old_price));
      }

        string mysql = "";
      try
      {
        Oledbcomm.Parameters.Clear();
        // @number plays no part in the delete. It is added here so that the insert below finds its
        // parameters in the positional order @num, @number, @price, @date.
        Oledbcomm.Parameters.Add("@num", num);
        Oledbcomm.Parameters.Add("@number", banumber); 
        Oledbcomm.CommandText = "delete from Call where in_num=@num and atype=99";
        Oledbcomm.ExecuteNonQuery();

        // An empty or "0" figure leaves the account with no Call entry at all. Db_move_bank's
        // outer join then reports it as 0.
        if (baremain!="0" && baremain!="")
        {
          mysql = "insert into Call(in_num,in_number,call_price,cdate,atype,call_type,charge) values(";
          mysql += "@num,";
          mysql += "@number,";
          mysql += "@price,";
          mysql += "@date,99,13,0)";

          Oledbcomm.Parameters.Add("@price", baremain);
          Oledbcomm.Parameters.Add("@date", date);

          Oledbcomm.CommandText = mysql;
          Oledbcomm.ExecuteNonQuery();
        }

        // Cleared and rebuilt because the UPDATE's placeholders come in the order @price then
        // @num, which differs from the insert's.
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@price", baremain);
        Oledbcomm.Parameters.Add("@num", num);
        // old_price1 is a long produced by ConvertInt64, so it is concatenated as digits. The new
        // figure is passed as a parameter.
        Oledbcomm.CommandText = "update Bank set baremain=baremain-" + old_price1 + "+@price where num=@num";
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }

    /// <summary>
    /// Lists every Bank row with its atype 99 Call entry, if one exists, optionally filtered by a
    /// substring of baname. Because the join is an outer join, an account without an entry still
    /// appears, with price 0 and no date.
    /// </summary>
    public DataTable Db_move_bank(string str)
    {
      // Assigns to the shared dt field, so the table returned by the previous listing call is no
      // longer referenced by it.
      dt = new DataTable("bank");

      dt.Columns.Add("num");
      dt.Columns.Add("bacode");
      dt.Columns.Add("baname");
      dt.Columns.Add("banumber");
      dt.Columns.Add("baremain");
      dt.Columns.Add("date");

      try
      {
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@str", str);

        // IIf/IsNull turns a missing joined price into 0. Format(...,0) yields text, which
        // com_clong then converts for display.
        Oledbcomm.CommandText = "SELECT B.num,cdate,bacode,baname,banumber,IIf(IsNull(call_price),0,Format(call_price,0)) AS price ";
        Oledbcomm.CommandText +=" FROM Bank AS B LEFT OUTER JOIN " +
      " ( SELECT IIf(IsNull(in_num),0,Format(in_num,0)) AS innum,call_price,cdate FROM Call AS C WHERE atype=99)" +
      " AS C ON(B.num = cint(C.innum)) ";
        if (str!="")
        {
          Oledbcomm.CommandText += "where baname like '%'+@str+'%'";
        }
        Oledbcomm.CommandText += " ORDER BY bacode,baname";
        Oledbreader = Oledbcomm.ExecuteReader();
        // Each row has its own try, so a row that fails to convert is reported through exception()
        // and left out while the rest are still read.
        while (Oledbreader.Read())
        {
          try
          {
            DataRow DR = dt.NewRow();
            DR["num"] = Oledbreader["num"];
            DR["bacode"] = Oledbreader["bacode"].ToString();
            DR["baname"] = Oledbreader["baname"].ToString();
            DR["banumber"] = Oledbreader["banumber"].ToString();
            DR["baremain"] = com_clong(Oledbreader["price"].ToString(),true);
            if (Oledbreader["cdate"].ToString() != "")
            {
              // Ordinal 1 is cdate in the SELECT list. The "u" format starts with yyyy-MM-dd, so
              // the first ten characters are the date alone.
              DR["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
            }
            dt.Rows.Add(DR);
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
      return dt;
    }

    /// <summary>
    /// Produces the same bank listing as Db_move_bank, but with display-named columns and only
    /// call_type 13 entries. An account with no entry gets today's date instead of an empty one.
    /// </summary>
    public DataTable Db_move_bank_new(string str)
    {
      dt = new DataTable("bank");

      dt.Columns.Add("계좌코드");
      dt.Columns.Add("은행명");
      dt.Columns.Add("계좌번호");
      dt.Columns.Add("이월일자");
      dt.Columns.Add("이월계좌잔고");

      try
      {
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@str", str);

        Oledbcomm.CommandText = "SELECT B.num,cdate,bacode,baname,banumber,IIf(IsNull(call_price),0,Format(call_price,0)) AS price ";
        Oledbcomm.CommandText += " FROM Bank AS B LEFT OUTER JOIN " +
      " ( SELECT IIf(IsNull(in_num),0,Format(in_num,0)) AS innum,call_price,cdate FROM Call AS C WHERE atype=99 and call_type=13)" +
      " AS C ON(B.num = cint(C.innum)) ";
        if (str != "")
        {
          Oledbcomm.CommandText += "where baname like '%'+@str+'%'";
        }
        Oledbcomm.CommandText += " ORDER BY bacode,baname";
        Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            DataRow DR = dt.NewRow();

            // The Bank key is kept in RowError rather than in a visible column, so a grid bound to
            // this table shows no key column while the key can still be read back per row.
            DR.RowError = Oledbreader["num"].ToString();

            DR["계좌코드"] = Oledbreader["bacode"].ToString();
            DR["은행명"] = Oledbreader["baname"].ToString();
            DR["계좌번호"] = Oledbreader["banumber"].ToString();
            // Passes false to com_clong here, where Db_move_bank passes true.
            DR["이월계좌잔고"] = com_clong(Oledbreader["price"].ToString(), false);
            if (Oledbreader["cdate"].ToString() != "")
            {
              DR["이월일자"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
            }
            else
            {
              DR["이월일자"] = DateTime.Now.ToString("u").Substring(0, 10);
            }
            dt.Rows.Add(DR);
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
      return dt;
    }
    /// <summary>
    /// Stamps one date on every bank opening entry at once. It has no try block, so a database
    /// error reaches the caller instead of going through exception().
    /// </summary>
    public void Db_move_bank_update_all_date(string date)
    {
      Oledbcomm.Parameters.Clear();
      Oledbcomm.Parameters.Add("@date", date);
      Oledbcomm.CommandText = "update call set cdate=@date where atype=99 and call_type=13";
      Oledbcomm.ExecuteNonQuery();
    }

    /// <summary>
    /// Lists every Office with its BuySell row of the given atype, optionally filtered by a
    /// substring of onames. Offices without such a row show a price of 0 and no date.
    /// </summary>
    public DataTable Db_move_nright(int type, string str)
    {
      dt = new DataTable("buysell");

      try
      {
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@str", str);
        Oledbcomm.CommandText = "SELECT O.num,adate,ocode,onames,IIf(IsNull(total_price),0,Format(total_price,0)) AS price ";
        Oledbcomm.CommandText += " FROM Office AS O LEFT OUTER JOIN "+
      " ( SELECT o_num,total_price,adate FROM BuySell AS S WHERE atype=" + type + ")" +
      " AS S ON(O.num = S.o_num)";

        dt.Columns.Add("num");
        dt.Columns.Add("ocode");
        dt.Columns.Add("onames");
        dt.Columns.Add("price");
        dt.Columns.Add("adate");

        if (str != "")
        {
          Oledbcomm.CommandText += " where onames like '%'+@str+'%'";
        }

        Oledbcomm.CommandText += " ORDER BY ocode,onames";
        Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            DataRow DR = dt.NewRow();
            DR["num"] = Oledbreader["num"];
            DR["ocode"] = Oledbreader["ocode"];
            DR["onames"] = Oledbreader["onames"];
            DR["price"] = com_clong(Oledbreader["price"].ToString(),true);
            if (Oledbreader["adate"].ToString() != "")
            {
              // Ordinal 1 is adate in this SELECT list.
              DR["adate"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
            }
            dt.Rows.Add(DR);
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
      return dt;
    }

    /// <summary>
    /// Builds one row per office holding both opening amounts, taken from atype 91 and atype 92
    /// rows. The outer join can return up to two rows per office, one per atype, and these are
    /// folded into a single output row.
    /// </summary>
    public DataTable Db_move_nright_new(string str)
    {
      dt = new DataTable("buysell");

      try
      {
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@str", str);

        Oledbcomm.CommandText = "SELECT O.num,adate,ocode,atype,onames,IIf(IsNull(total_price),0,Format(total_price,0)) AS price ";
        Oledbcomm.CommandText += " FROM Office AS O LEFT OUTER JOIN " +
        " ( SELECT o_num,total_price,atype,adate FROM BuySell AS S WHERE atype in (91,92))" +
        "  AS S ON(O.num = S.o_num) ";


        dt.Columns.Add("업체코드");
        dt.Columns.Add("업체명");
        dt.Columns.Add("이월일자");
        dt.Columns.Add("미수금");
        dt.Columns.Add("미지급금");

        if (str != "")
        {
          Oledbcomm.CommandText += " where onames like '%'+@str+'%'";
        }

        // Sorting by ocode and onames keeps an office's 91 and 92 rows next to each other. This
        // matters because the merge below only compares against the row added last.
        Oledbcomm.CommandText += " ORDER BY ocode,onames";
        Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            // RowError of the last added row holds that office's num, set below. A match means
            // this reader row is the second atype for the same office, so it only fills in the
            // other amount.
            if (dt.Rows.Count != 0 && Oledbreader["num"].ToString() == dt.Rows[dt.Rows.Count - 1].RowError)
            {
              // atype 91 fills 미지급금. Any other value, including 92, goes to 미수금.
              if (Oledbreader["atype"].ToString() == "91")
              {
                dt.Rows[dt.Rows.Count - 1]["미지급금"] = com_clong(Oledbreader["price"].ToString(), false);
              }
              else {
                dt.Rows[dt.Rows.Count - 1]["미수금"] = com_clong(Oledbreader["price"].ToString(), false);
              }
            }
            else {
              DataRow DR = dt.NewRow();

              DR.RowError = Oledbreader["num"].ToString();
              DR["업체코드"] = Oledbreader["ocode"];
              DR["업체명"] = Oledbreader["onames"];
              if (Oledbreader["atype"].ToString() == "91")
              {
                  DR["미지급금"] = com_clong(Oledbreader["price"].ToString(), false);
              } else
              {
                  DR["미수금"] = com_clong(Oledbreader["price"].ToString(), false);
              }
              if (Oledbreader["adate"].ToString() != "")
              {
                DR["이월일자"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
              }
              else
              {
                // An office without a stored date defaults to today's date in yyyy-MM-dd form.
                DR["이월일자"] = DateTime.Now.ToString("u").Substring(0, 10);
              }
              dt.Rows.Add(DR);
            }
          }
          catch (Exception e)
          {
             exception(e.ToString());
          }
        }
        Oledbreader.Close();
        // A column that no reader row filled stays empty. For example, an office with only a 91
        // row has an empty 미수금, which becomes "0" here.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
          if (dt.Rows[i]["미수금"].ToString() == "")
          {
            dt.Rows[i]["미수금"] = "0";
          }
          if (dt.Rows[i]["미지급금"].ToString() == "")
          {
            dt.Rows[i]["미지급금"] = "0";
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
    /// Replaces one office's opening row of the given atype. A price of exactly "0" removes the row
    /// without writing a new one.
    /// </summary>
    public void Db_move_nright_update(string o_num, string onames, string price, string date, int type)
    {
      string mysql = "";
      try
      {
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@o_num", o_num);
        Oledbcomm.CommandText = "delete from BuySell where o_num=@o_num and atype=" + type;
        Oledbcomm.ExecuteNonQuery();

        if (price != "0")
        {
          // keyindex is written as -1 and the same price goes into both total_price and
          // nright_price. Parameters are added in the order @o_num, @total_price, @nright_price,
          // @date, which is the order of the placeholders.
          mysql = "insert into BuySell(keyindex,o_num,total_price,nright_price,adate,atype) values(-1,";
          mysql += "@o_num,";
          mysql += "@total_price,";
          mysql += "@nright_price,";
          mysql += "@date,";
          mysql = mysql + type + ")";

          Oledbcomm.Parameters.Add("@total_price", price);
          Oledbcomm.Parameters.Add("@nright_price", price);
          Oledbcomm.Parameters.Add("@date", date);

          Oledbcomm.CommandText = mysql;
          Oledbcomm.ExecuteNonQuery();
        }
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }
    /// <summary>
    /// Sets one date on every atype 91 and 92 BuySell row. Like the bank version, it lets database
    /// errors propagate.
    /// </summary>
    public void Db_move_nright_update_all_date(string date)
    {
      Oledbcomm.Parameters.Clear();
      Oledbcomm.Parameters.Add("@date", date);
      Oledbcomm.CommandText = "update BuySell set adate=@date where atype in (91,92)";
      Oledbcomm.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns the opening cash figure as [price, yyyy-MM-dd date]. Both stay empty strings when no
    /// matching Call row exists. With several matching rows, the last one read wins.
    /// </summary>
    public string[] Db_move_cash()
    {
      string[] str = new string[2];
      str[0] = "";
      str[1] = "";

      try
      {
        // No parameters are cleared before this query, and it uses no placeholders.
        Oledbcomm.CommandText = "select call_price,cdate from Call where atype=99 and call_type=1";
        Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            str[0] = Oledbreader["call_price"].ToString();
            str[1] = Oledbreader.GetDateTime(1).ToString("u").Substring(0,10);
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

    /// <summary>
    /// Rewrites the single opening cash entry and moves caremain in Cash by the difference. For
    /// example, caremain 5000 with old 1000 and new 1500 becomes 5500.
    /// </summary>
    public void Db_move_cash_update(string price, string date,string old_price)
    {
      string mysql = "";

      // An empty old_price would break the arithmetic in the UPDATE, so it is treated as 0.
      if (old_price == "")
      {
        old_price = "0";
      }

      try
      {
        Oledbcomm.Parameters.Clear();
        // Deletes all atype 99 / call_type 1 rows, so at most the one inserted next remains.
        // Unlike the bank version, the insert below runs even when price is "0".
        Oledbcomm.CommandText = "delete from Call where atype=99 and call_type=1";
        Oledbcomm.ExecuteNonQuery();

        mysql += "insert into Call(atype,call_price,call_type,cdate) values(";
        mysql += 99 + ",";
        mysql += "@price,";
        mysql += 1 + ",";
        mysql += "@date)";

        Oledbcomm.Parameters.Add("@price", price);
        Oledbcomm.Parameters.Add("@date", date);

        Oledbcomm.CommandText = mysql;
        Oledbcomm.ExecuteNonQuery();

        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@old_price", old_price);
        Oledbcomm.Parameters.Add("@price", price);
        // The statement has no WHERE clause, so it applies to every row in Cash.
        Oledbcomm.CommandText = "update Cash set caremain=caremain-@old_price+@price";
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }

    /// <summary>
    /// Lists bill entries, which are atype 99 Call rows with call_type 21 or 22, joined to the
    /// Office name through o_num. When str is given, only rows whose out_num equals it exactly are
    /// kept.
    /// </summary>
    public DataTable Db_move_bill(string str)
    {
      dt = new DataTable("bill");

      dt.Columns.Add("num");
      dt.Columns.Add("number");
      dt.Columns.Add("type");
      dt.Columns.Add("price");
      dt.Columns.Add("end_date");
      dt.Columns.Add("oname");
      dt.Columns.Add("date");

      try
      {
        Oledbcomm.CommandText = "SELECT C.num,cdate,call_type,out_num,call_price,call_option,onames ";
        Oledbcomm.CommandText += " FROM Call AS C LEFT OUTER JOIN " +
      " ( SELECT O.num,onames FROM Office AS O)" +
      " AS O ON(O.num = C.o_num) where atype=99 and call_type in (21,22) ";
        if (str != "")
        {
          Oledbcomm.Parameters.Clear();
          Oledbcomm.Parameters.Add("@str", str);
          Oledbcomm.CommandText += " and C.out_num=@str";
        }

        Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            DataRow DR = dt.NewRow();
            DR["type"] = Oledbreader["call_type"].ToString();
            // call_type 22 gets the 지급어음 label. Any other value, meaning 21 under this query's
            // filter, gets 받을어음.
            if (Oledbreader["call_type"].ToString() == "22")
            {
              DR["type"] = "지급어음";
            }
            else
            {
              DR["type"] = "받을어음";
            }
            DR["number"] = Oledbreader["out_num"];
            DR["price"] = com_clong(Oledbreader["call_price"].ToString(),true);

            // end_date is taken as stored in call_option, with no date formatting.
            DR["end_date"] = Oledbreader["call_option"];
            DR["oname"] = Oledbreader["onames"];
            if (Oledbreader["cdate"].ToString() != "")
            {
              // Ordinal 1 is cdate in this SELECT list.
              DR["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
            }

            DR["num"] = Oledbreader["num"];

            dt.Rows.Add(DR);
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
      return dt;
    }

    /// <summary>
    /// Removes a bill's Call row and the Inout rows that point back to it through ref_num, which is
    /// the link Db_move_bill_update creates.
    /// </summary>
    public void Db_move_bill_delete(long num)
    {
      try
      {
        Oledbcomm.CommandText = "delete from Call where num=" + num;
        Oledbcomm.ExecuteNonQuery();

        Oledbcomm.CommandText = "delete from Inout where ref_num=" + num;
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }

    /// <summary>
    /// Saves a bill by deleting the old pair when num is not -1 and then inserting a fresh Call row
    /// plus its matching Inout row. An edit therefore gives the bill a new Call num.
    /// </summary>
    public void Db_move_bill_update(string part, string number, string price, string oname, string end_date, string date, string o_num, long num)
    {
      long num2 = 0;
      string mysql = "";
      // These deletes sit outside the try, so a failure here reaches the caller before anything is
      // inserted.
      if (num != -1)
      {
        mysql = "delete from Call where num=" + num;
        Oledbcomm.CommandText = mysql;
        Oledbcomm.ExecuteNonQuery();

        mysql = "delete from Inout where ref_num=" + num;
        Oledbcomm.CommandText = mysql;
        Oledbcomm.ExecuteNonQuery();
      }

      Oledbcomm.Parameters.Clear();
      Oledbcomm.Parameters.Add("@part", part);
      Oledbcomm.Parameters.Add("@number", number);
      Oledbcomm.Parameters.Add("@price", price);
      Oledbcomm.Parameters.Add("@end_date", end_date);
      // The parameter is named @num but carries o_num, which is the office the bill belongs to.
      // Order matches the VALUES list from @part to @date.
      Oledbcomm.Parameters.Add("@num", o_num);
      Oledbcomm.Parameters.Add("@date", date);

      mysql = "";
      mysql += "insert into Call(call_type,out_num,call_price,call_option,o_num,cdate,atype) values(";
      mysql += "@part,";
      mysql += "@number,";
      mysql += "@price,";
      mysql += "@end_date,";
      mysql += "@num,";
      mysql += "@date,99)";

      Oledbcomm.CommandText = mysql;

      try
      {
        Oledbcomm.ExecuteNonQuery();
        Oledbcomm.Parameters.Clear();
        // @@IDENTITY returns the autonumber of the insert just run on this connection. It must
        // follow the Call insert with no other insert in between.
        Oledbcomm.CommandText = "select @@IDENTITY";
        num2 = ConvertInt64(Oledbcomm.ExecuteScalar());

        Oledbcomm.Parameters.Add("@price", price);
        Oledbcomm.Parameters.Add("@date", date);
        mysql = "insert into Inout(total_price,adate,itype,iuact,igname,atype,i_num,relation,ref_num,call_num) values(";
        mysql += "@price,";
        mysql += "@date,";
        // For part "22", itype 1 and iuact 4 are written, and Db_move_inout displays iuact 4 as
        // 채무. Any other part writes itype 2 and iuact 2, which that listing shows as 채권. The
        // remaining literals fill igname, atype, i_num and relation in that order.
        if (part == "22")
        {
          mysql += "1,4,'지급어음',5,2,5,";
        }
        else
        {
          mysql += "2,2,'받을어음',5,1,5,";
        }
        // The new Call num goes into both ref_num and call_num. That ref_num is what
        // Db_move_bill_delete uses to find the Inout row.
        mysql = mysql + num2 + ",";
        mysql = mysql + num2 + ")";

        Oledbcomm.CommandText = mysql;
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
        // After logging, the exception is rethrown, so the caller learns that the Inout row may be
        // missing while the Call row already exists.
        throw;
      }

    }

    /// <summary>
    /// Lists the Inout rows marked keyindex -1, newest first, optionally filtered by a substring of
    /// igname. It then resolves, row by row, a type label and a display name for what each row
    /// refers to.
    /// </summary>
    public DataTable Db_move_inout(string str)
    {
      dt = new DataTable("inout");
      dt.Columns.Add("part");
      dt.Columns.Add("igname");
      dt.Columns.Add("ref_num");
      dt.Columns.Add("iname");
      dt.Columns.Add("price");
      dt.Columns.Add("date");
      dt.Columns.Add("num");
      dt.Columns.Add("i_num");
      dt.Columns.Add("type");

      try
      {
        if (str == "")
        {
          Oledbcomm.CommandText = "select iuact,igname,ref_num,total_price,adate,num,i_num from Inout where keyindex=-1 order by adate desc";
        }
        else
        {
          Oledbcomm.Parameters.Clear();
          Oledbcomm.Parameters.Add("@str", str);
          Oledbcomm.CommandText = "select iuact,igname,ref_num,total_price,adate,num,i_num from Inout where keyindex=-1 and igname like '%'+@str+'%' order by adate desc";
        }

          Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            DataRow DR = dt.NewRow();
            DR["part"] = Oledbreader["iuact"].ToString();
            DR["igname"] = Oledbreader["igname"];
            DR["ref_num"] = Oledbreader["ref_num"];
            DR["iname"] = "";
            DR["price"] = com_clong(Oledbreader["total_price"].ToString(),true);
            // Ordinal 4 is adate in this SELECT list.
            DR["date"] = Oledbreader.GetDateTime(4).ToString("u").Substring(0,10);
            DR["num"] = Oledbreader["num"].ToString();
            DR["i_num"] = Oledbreader["i_num"].ToString();

            dt.Rows.Add(DR);
          }
          catch (Exception e)
          {
            exception(e.ToString());
          }
        }
        Oledbreader.Close();

        string mysql = "";
        // Runs only after the main reader is closed, because the lookups below reuse the same
        // command and reader.
        for (int i=0;i<dt.Rows.Count;i++ )
        {
          //채무채권
          if (dt.Rows[i]["part"].ToString() == "4")
          {
            dt.Rows[i]["part"] = "채무";
          }
          else {
            dt.Rows[i]["part"] = "채권";
          }

          // i_num values "cout" and "cin" are not Item keys. For these rows the kind is read from
          // igname instead of from the Item table.
          if (dt.Rows[i]["i_num"].ToString() == "cout" || dt.Rows[i]["i_num"].ToString() == "cin")
          {

            // Compares the first two characters of igname, so an igname shorter than two
            // characters throws. That exception is caught by the outer handler, which ends the
            // whole loop.
            if (dt.Rows[i]["igname"].ToString().Substring(0, 2) == "카드")
            {
              dt.Rows[i]["type"] = "신용카드";
              mysql = "select baname from Card where num='" + dt.Rows[i]["ref_num"] + "'";
              Oledbcomm.CommandText = mysql;
              Oledbreader = Oledbcomm.ExecuteReader();
              while (Oledbreader.Read())
              {
                try
                {
                  dt.Rows[i]["iname"] = (string)Oledbreader[0];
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
              dt.Rows[i]["type"] = "어음";
              // For a bill, ref_num itself is shown as the name.
              dt.Rows[i]["iname"] = dt.Rows[i]["ref_num"].ToString();
            }
          }
          else 
          {
            // Otherwise irelative on the row's Item decides which table ref_num points into. Value
            // 1 means there is nothing to look up, while 2, 3 and 4 choose Office, Users and Card.
            Oledbcomm.CommandText = "select irelative from Item where num=" + dt.Rows[i]["i_num"] + "";
            Oledbreader = Oledbcomm.ExecuteReader();
            while (Oledbreader.Read())
            {
              try
              {
                if (Oledbreader["irelative"].ToString() == "1")
                {
                  mysql = "";
                  dt.Rows[i]["type"] = "(없음)";
                }
                else if (Oledbreader["irelative"].ToString() == "2")
                {
                  
                  dt.Rows[i]["type"] = "거래처";
                  mysql = "select onames,ocode from Office where num=" + dt.Rows[i]["ref_num"];
                }
                else if (Oledbreader["irelative"].ToString() == "3")
                {
                  
                  dt.Rows[i]["type"] = "사원";
                  mysql = "select uname,ucode from Users where num=" + dt.Rows[i]["ref_num"];
                }
                else if (Oledbreader["irelative"].ToString() == "4")
                {
                  dt.Rows[i]["type"] = "카드";
                  mysql = "select baname,bacode from Card where num=" + dt.Rows[i]["ref_num"];
                }
 
              }
              catch (Exception e)
              {
                exception(e.ToString());
              }
            }
            Oledbreader.Close();

            // Each lookup returns a name and a code. The name goes to iname and the code replaces
            // the numeric ref_num in this row.
            if (mysql != "")
            {
              Oledbcomm.CommandText = mysql;
              Oledbreader = Oledbcomm.ExecuteReader();
              while (Oledbreader.Read())
              {
                try
                {
                  dt.Rows[i]["iname"] = Oledbreader[0].ToString();
                  dt.Rows[i]["ref_num"] = Oledbreader[1].ToString();
                }
                catch (Exception e)
                {
                  exception(e.ToString());
                }
              }
              Oledbreader.Close();
            }

            // A stored 0 means no reference, so it is shown blank rather than as "0".
            if (dt.Rows[i]["iname"].ToString() == "0")
            {
              dt.Rows[i]["iname"] = "";
            }
            if (dt.Rows[i]["ref_num"].ToString() == "0")
            {
              dt.Rows[i]["ref_num"] = "";
            }
          }
        }
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
      return dt;
    }

    public void Db_move_inout_delete(long num)
    {
      try
      {
        Oledbcomm.CommandText = "delete from Inout where num=" + num;
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }

    /// <summary>
    /// Writes one opening Inout row from a positional array. The slots are: [0] kind label, [1]
    /// igname, [2] optional ref_num, [4] total_price, [5] date, [6] existing num or "-1", [7]
    /// i_num, [8] the value passed to type_relation. Slot [3] is never read.
    /// </summary>
    public void Db_move_inout_update(string[] data)
    {
      string mysql = "";
      try
      {
        // A num other than "-1" means an edit, so the old row is deleted first and the new one
        // takes its place.
        if (data[6] != "-1")
        {
          Oledbcomm.Parameters.Clear();
          Oledbcomm.Parameters.Add("@num", data[6]);
          mysql = "delete from Inout where num=@num";
          Oledbcomm.CommandText = mysql;
          Oledbcomm.ExecuteNonQuery();
        }

        mysql = "";
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@i_num", data[7]);
        Oledbcomm.Parameters.Add("@igname", data[1]);
        Oledbcomm.Parameters.Add("@total_price", data[4]);
        Oledbcomm.Parameters.Add("@date", data[5]);
        // ref_num is added only when present. Both the column list and the VALUES list below grow
        // or shrink the same way so that the positional parameters stay aligned.
        if (data[2] != "")
        {
          Oledbcomm.Parameters.Add("@ref_num", data[2]);
        }
 
        mysql += "insert into Inout(itype,iuact,i_num,igname,total_price,adate,keyindex,";
        if (data[2] != "")
        {
          mysql += "ref_num,";
        }
        mysql += "atype,relation) values(";
        // "채권이월" writes itype 2 and iuact 2, which Db_move_inout shows as 채권. Any other label
        // writes 1 and 4, which it shows as 채무.
        if (data[0] == "채권이월")
        {
          mysql += "2,2,";
        }
        else {
          mysql += "1,4,";
        }
        mysql += "@i_num,";
        mysql += "@igname,";
        mysql += "@total_price,";
        // keyindex -1 is what makes the row appear in Db_move_inout.
        mysql += "@date,-1,";
        if (data[2] != "")
        {
          mysql += "@ref_num,";
        }
        mysql = mysql + "99," + type_relation(data[8]) + ")";

        Oledbcomm.CommandText = mysql;
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }

    /// <summary>
    /// Computes, for every product, the stock held on the given day before and after that day's
    /// atype 93 adjustment, optionally filtered by a substring of pname.
    /// </summary>
    public DataTable Db_move_change(string date, string str)
    {
      // Lets the form process pending messages before the query runs.
      Application.DoEvents();

      // This local dt is separate from the shared dt field, so the shared table is left untouched.
      DataTable dt;
      string mysql = "";
      string[] dates = {"", ""};

      // dates[0] covers every BuySell_Products row up to the end of the given day. dates[1] limits
      // the atype 93 join to that day alone. Both use the bounds that make_start and make_end
      // return for "day".
      dates[0] = " (bsdate<cdate('" + make_end(Convert.ToDateTime(date), "day") + "')) ";
      dates[1] = " and (bsdate between cdate('" + make_start(Convert.ToDateTime(date), "day") + "') and cdate('" + make_end(Convert.ToDateTime(date), "day") + "')) ";
      
      mysql = "SELECT P.num,pcode,pname,pstandard,pdstandard,keys, ";
      mysql += "IIf(IsNull(PS.puni1),0,PS.puni1) AS punits1, ";
      mysql += "IIf(IsNull(PS.puni2),0,PS.puni2) AS punits2, ";
      mysql += "IIf(IsNull(S.uni_b),0,S.uni_b) AS units_b, ";
      mysql += "IIf(IsNull(S.price),0,S.price) AS prices  ";
      mysql += "FROM   ( Products AS P LEFT OUTER JOIN " +
        "(SELECT p_num, " +
        "SUM(IIF((atype=1 or atype=93 or atype=99),IIF((sub_type=2),(unit*-1),unit),0)) AS puni1, " +
        "SUM(IIF((atype=2),IIF((sub_type=8),(unit*-1),unit),0)) AS puni2  " +
        "FROM    BuySell_Products AS PS where " + dates[0] +
        " GROUP BY p_num)" +
        " AS PS ON(P.num = PS.p_num)) " +
        " LEFT OUTER JOIN (SELECT p_num, unit AS uni_b, stock_price AS price, num AS keys " +
        " FROM    BuySell_Products AS S where atype=93 " + dates[1] + " )" +
        " AS S ON(P.num = S.p_num) ";

      Oledbcomm.Parameters.Clear();
      if (str!="")
      {
        Oledbcomm.Parameters.Add("@str", str);
        mysql += " where pname like '%'+@str+'%'";
      }

      mysql += " ORDER BY pcode,pname,pstandard,pdstandard";
      Oledbcomm.CommandText = mysql;

      dt = new DataTable("final");
      dt.Columns.Add("p_num");
      dt.Columns.Add("pcode");
      dt.Columns.Add("pname");
      dt.Columns.Add("pstandard");
      dt.Columns.Add("pdstandard");

      dt.Columns.Add("remain_unit");
      dt.Columns.Add("change_unit");
      dt.Columns.Add("unit_price");
      dt.Columns.Add("after_unit");
 

      dt.Columns.Add("keyindex");


      try
      {
        Oledbreader = Oledbcomm.ExecuteReader();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }

      while (Oledbreader.Read())
      {
        try
        {
          
          long units_b = 0;
          long remain = 0;
          long after = 0;

          DataRow DR = dt.NewRow();

          DR["p_num"] = Oledbreader["num"];
          DR["pcode"] = Oledbreader["pcode"];
          DR["pname"] = Oledbreader["pname"];
          DR["pstandard"] = Oledbreader["pstandard"];
          DR["pdstandard"] = Oledbreader["pdstandard"];
          DR["keyindex"] = Oledbreader["keys"];

          units_b = ConvertInt64(Oledbreader["units_b"].ToString());
          // puni1 already includes the day's adjustment, so it is subtracted back out. For
          // example, puni1 120 including an adjustment of 20, with puni2 30, gives remain 70 and
          // after 90.
          remain = ConvertInt64(Oledbreader["punits1"].ToString()) - ConvertInt64(Oledbreader["punits2"].ToString()) - units_b;


          after = remain + units_b;
          DR["remain_unit"] = this.com(remain.ToString(), true, "unit");
          DR["change_unit"] = this.com(units_b.ToString(), true, "unit");
          DR["after_unit"] = this.com(after.ToString(), true, "unit");
          DR["unit_price"] = this.com(this.decom(Oledbreader["prices"].ToString()), true, "price");
          dt.Rows.Add(DR);
        }
        catch (Exception e)
        {
          exception(e.ToString());
        }
      }
      Oledbreader.Close();

      return dt;
    }

    /// <summary>
    /// Saves a product's stock adjustment for one day from [date, p_num, unit, price, existing
    /// key]. An empty or "-1" key inserts a new atype 93 row with sub_type 7. Any other key updates
    /// that day's atype 93 row for the product.
    /// </summary>
    public bool Db_movechange_insert(string[] data)
    {
      DateTime cur = make_start(Convert.ToDateTime(data[0]),"day");
      DateTime end = make_end(Convert.ToDateTime(data[0]), "day");

      string mysql = "";
      try
      {
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@bsdate", data[0]);
        Oledbcomm.Parameters.Add("@p_num", data[1]);
        Oledbcomm.Parameters.Add("@unit", data[2]);
        Oledbcomm.Parameters.Add("@unit_price", data[3]);
        // The same price is bound both as unit_price and as stock_price, in the order the SQL
        // expects them.
        Oledbcomm.Parameters.Add("@stock_price", data[3]);
        if (data[4] == "" || data[4] == "-1")
        {


          mysql = "insert into BuySell_products(atype,sub_type,bsdate,p_num,unit,unit_price,stock_price) values(93,7,@bsdate,@p_num,@unit,@unit_price,@stock_price)";


        } else {
            // Added last because in the UPDATE this placeholder follows the five SET placeholders.
            Oledbcomm.Parameters.Add("@where_p_num", data[1]);
            // cur and end are concatenated through DateTime's default ToString, so cdate has to
            // parse them in the current culture.
            mysql = "update BuySell_products set bsdate=@bsdate,p_num=@p_num,unit=@unit,unit_price=@unit_price,stock_price=@stock_price where (bsdate between cdate('" + cur + "') and cdate('" + end + "')) and p_num=@where_p_num and atype=93";
        }

        Oledbcomm.CommandText = mysql;
        // true only when exactly one row was written. An update that matches no rows, or more than
        // one, falls through and returns false.
        if (Oledbcomm.ExecuteNonQuery() == 1)
        {
          return true;
        }

        // Reads back the num of that day's adjustment row for the product. The method still
        // returns false afterwards.
        mysql = "-1";
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@p_num", data[1]);
        Oledbcomm.CommandText = "select num from BuySell_products where (bsdate between cdate('" + cur + "') and cdate('" + end + "')) and p_num=@p_num and atype=93";
        Oledbreader = Oledbcomm.ExecuteReader();
        while (Oledbreader.Read())
        {
          try
          {
            mysql = Oledbreader[0].ToString();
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
      return false;
    }

    /// <summary>
    /// Removes every atype 93 row for the product that falls within the given day, using the same
    /// bounds as Db_movechange_insert.
    /// </summary>
    public void Db_movechange_delete(string[] data)
    {
      try
      {
        DateTime cur = make_start(Convert.ToDateTime(data[0]), "day");
        DateTime end = make_end(Convert.ToDateTime(data[0]), "day");
        Oledbcomm.Parameters.Clear();
        Oledbcomm.Parameters.Add("@p_num", data[1]);
        Oledbcomm.CommandText = "delete from BuySell_products where p_num=@p_num and (bsdate between cdate('" + cur + "') and cdate('" + end + "')) and atype=93";
        Oledbcomm.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        exception(e.ToString());
      }
    }

  }
}
