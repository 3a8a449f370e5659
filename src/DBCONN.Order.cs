/*
 * Builds the one-row party table for printed statements and slips. It reads the company's own
 * details from Admin and the other party from either a tax invoice row or a partner row. The row
 * is added filled with blanks and then overwritten field by field. Both queries share Oledbcomm
 * and Oledbreader, so each reader is closed and the parameters cleared before the command is
 * reused.
 */
using System;
using System.Data;
using System.IO;

namespace selvalin
{
    /// <summary>
    /// DBCONN: 거래명세서(INPUTTAX)·전표(INPUTTRADE) 인쇄의 공급자·공급받는자 줄.
    /// </summary>
    public partial class DBCONN
    {
        /// <summary>
        /// 인쇄할 한 줄 "users": s…는 자사(Admin), c…는 상대. 상대는 load_office가 true이거나 tax_out이 0이면
        /// 거래처(Office o_num; "" 또는 "0"이면 비움), 아니면 그 세금계산서(New_tax tax_out)에 적힌 받는자(o…)다.
        /// sfax는 자사 팩스, office는 "". stamp는 probe.xml의 도장 그림 파일이 있을 때 그 바이트, 없으면 DBNull.
        /// </summary>
        public DataTable Crystal_member(string o_num, long tax_out, bool load_office)
        {
            DataTable dt = new DataTable("users");
            // Only these sixteen columns are strings. stamp is added after them as index 16, so
            // the blanking loop, which runs over columns.Length, leaves stamp as DBNull.
            string[] columns = { "snumber", "snames", "sname", "sphone", "saddress", "soption1", "soption2",
                "cnumber", "cnames", "cname", "cphone", "caddress", "coption1", "coption2", "sfax", "office" };
            foreach (string column in columns)
                dt.Columns.Add(column);
            dt.Columns.Add("stamp", typeof(byte[]));

            // The row is added before any query runs, so the caller always gets exactly one row,
            // even when Admin is empty or an exception is logged.
            DataRow dr = dt.NewRow();
            for (int i = 0; i < columns.Length; i++)
                dr[i] = "";
            dt.Rows.Add(dr);

            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.CommandText = "select serial,company_name,president,phone,fax,address1,address2,cate1,cate2 from Admin";
                Oledbreader = Oledbcomm.ExecuteReader();
                if (Oledbreader.Read())
                {
                    dr["snumber"] = Oledbreader["serial"].ToString();
                    dr["snames"] = Oledbreader["company_name"].ToString();
                    dr["sname"] = Oledbreader["president"].ToString();
                    dr["sphone"] = Oledbreader["phone"].ToString();
                    dr["sfax"] = Oledbreader["fax"].ToString();
                    // Each part is trimmed and then the joined result is trimmed again, so an
                    // empty second line leaves no trailing space: "Main St" and "" give "Main St".
                    dr["saddress"] = (Oledbreader["address1"].ToString().Trim() + " " + Oledbreader["address2"].ToString().Trim()).Trim();
                    dr["soption1"] = Oledbreader["cate1"].ToString();
                    dr["soption2"] = Oledbreader["cate2"].ToString();
                }
                Oledbreader.Close();

                Oledbcomm.Parameters.Clear();
                // The tax invoice is used only when load_office is false and tax_out is nonzero.
                // With tax_out 0 the partner is used instead, and an o_num of "0" then leaves
                // every c column blank.
                if (!load_office && tax_out != 0)
                {
                    // New_tax has no phone column, so the empty ophone gives both queries the same
                    // columns for the shared read below.
                    Oledbcomm.CommandText = "select oserial,onames,oname,'' AS ophone,oaddress1,oaddress2,ooption1,ooption2 from New_tax where num=@num";
                    Oledbcomm.Parameters.Add("@num", tax_out.ToString());
                }
                else if (o_num != null && o_num != "" && o_num != "0")
                {
                    Oledbcomm.CommandText = "select oserial,onames,oname,ophone,oaddress1,oaddress2,ooption1,ooption2 from Office where num=@num";
                    Oledbcomm.Parameters.Add("@num", o_num);
                }
                else
                {
                    Oledbcomm.CommandText = "";
                }
                if (Oledbcomm.CommandText != "")
                {
                    Oledbreader = Oledbcomm.ExecuteReader();
                    if (Oledbreader.Read())
                    {
                        dr["cnumber"] = Oledbreader["oserial"].ToString();
                        dr["cnames"] = Oledbreader["onames"].ToString();
                        dr["cname"] = Oledbreader["oname"].ToString();
                        dr["cphone"] = Oledbreader["ophone"].ToString();
                        dr["caddress"] = (Oledbreader["oaddress1"].ToString().Trim() + " " + Oledbreader["oaddress2"].ToString().Trim()).Trim();
                        dr["coption1"] = Oledbreader["ooption1"].ToString();
                        dr["coption2"] = Oledbreader["ooption2"].ToString();
                    }
                    Oledbreader.Close();
                }
                Oledbcomm.Parameters.Clear();

                // A blank or missing stamp path leaves stamp as DBNull; otherwise the whole file
                // goes into the byte column.
                if (stamp.Trim() != "" && new FileInfo(stamp.Trim()).Exists)
                {
                    dr["stamp"] = File.ReadAllBytes(stamp.Trim());
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
                // After an error the reader may still be open, and closing it lets the next call
                // on Oledbcomm run. The partly filled row is still returned.
                if (Oledbreader != null && !Oledbreader.IsClosed)
                    Oledbreader.Close();
            }
            return dt;
        }
    }
}
