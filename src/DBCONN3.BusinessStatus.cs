/*
 * Builds ledger report figures from an OLE DB database, using the shared Oledbcomm command and
 * Oledbreader reader of DBCONN3. Db_business_status lists dated transactions from Appear, joined
 * to BuySell, supply, inout, office, users and Item. It then walks those rows in date order and
 * inserts daily, monthly and grand-total rows, each marked through RowError. Db_property_status
 * gathers six balances by calling cash_remain, bank_remain, nrihgt_ngive and bond_debt in turn.
 * Db_sale_action and Db_sell_status compute cumulative and single-day sales figures from BuySell,
 * Call and BuySell_products. Errors are passed to exception instead of being thrown, so callers
 * get zeros or partial results.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;


namespace selvalin
{
	public partial class DBCONN3
	{
		/// <summary>
		/// Returns dt rebuilt as a flat list: transaction rows, a daily subtotal row after each
		/// day, a monthly subtotal row after each month, and one grand-total row at the end. choice
		/// "0" means every atype. A non-empty office1 limits rows to offices whose "ocode,onames"
		/// text falls between office1 and office2.
		/// </summary>
		public DataTable Db_business_status(string date_start,string date_end,string office1,string office2,string choice)
		{
			xml_load();
			Application.DoEvents();

			DataTable dt2;
			DataTable keydt;
			string sql = "";
			DataRow dr2;

			DateTime dstart = Convert.ToDateTime(date_start);
			DateTime dend = Convert.ToDateTime(date_end);

			// Swaps the bounds so the SQL BETWEEN always gets the earlier date first. For example,
			// a start after the end yields the same rows as the reversed pair.
			if((Convert.ToDateTime(date_start)) > Convert.ToDateTime(date_end))
			{
				dstart = Convert.ToDateTime(date_end);
				dend = Convert.ToDateTime(date_start);
			}

			// A request for choice "6" filters on atype 7 instead.
			if(choice == "6") choice = "7";
			string date = "";
			string pre_date = "";
			string pre_pre_date = "";
			// price collects the current day's sum and month_price the current month's sum. Both
			// are reset whenever their subtotal row is written.
			long price = 0;
			long month_price = 0;
			try
			{
                // keydt is only built here and never filled or returned.
                keydt = new DataTable("keyindex");

                keydt.Columns.Add("keyindex");
                keydt.Columns.Add("atype");

                // dt2 holds the raw query rows, and dt receives those rows plus the inserted
                // subtotal rows. The two tables have the same columns.
                dt2 = new DataTable("middle");

                dt2.Columns.Add("keyindex");
                dt2.Columns.Add("date");
                dt2.Columns.Add("o_num");
                dt2.Columns.Add("onames");
                dt2.Columns.Add("u_num");
                dt2.Columns.Add("uname");
                dt2.Columns.Add("type");
                dt2.Columns.Add("total_price");
                dt2.Columns.Add("memos");

                dt = new DataTable("final");

                dt.Columns.Add("keyindex");
                dt.Columns.Add("date");
                dt.Columns.Add("o_num");
                dt.Columns.Add("onames");
                dt.Columns.Add("u_num");
                dt.Columns.Add("uname");
                dt.Columns.Add("type");
                dt.Columns.Add("total_price");
                dt.Columns.Add("memos");

                sql = "SELECT ";
				sql += "ap.keyindex,ap.adate, ";
				// For atype 5 the item name takes the place of the numeric type, so that row's
				// type text falls through to the final else when labels are assigned.
				sql += "IIF(ap.atype=5,itm.iuname,ap.atype) as atype, ";
				// The amount comes from BuySell for atype 1, 2 and 7, from supply for 3 and 4, and
				// from inout otherwise. Office, user and memo columns follow a similar split, as
				// the next IIFs show.
				sql += "IIF(ap.atype in (1,2,7),bs.total_price,IIF(ap.atype in (3,4),sy.total_price,iu.total_price)) as total_price, ";
				
				sql += "IIF(ap.atype in (1,2),bs_ofc.ocode,sy_ofc.ocode) as o_num, ";
				sql += "IIF(ap.atype in (1,2),bs_ofc.onames,sy_ofc.onames) as onames, ";
				
				sql += "IIF(ap.atype in (1,2),bs_urs.ucode,sy_urs.ucode) as u_num, ";
				sql += "IIF(ap.atype in (1,2),bs_urs.uname,sy_urs.uname) as uname, ";
                sql += "IIF(ap.atype in (1,2),bs.addinfo,IIF(ap.atype in (3,4),sy.addinfo,iu.addinfo)) as memos  ";
				
				sql += "FROM (((((((Appear AS ap  ";
                sql += "LEFT JOIN BuySell AS bs ON ap.keyindex=bs.keyindex)   ";
                sql += "LEFT JOIN supply AS sy ON ap.keyindex=sy.keyindex)   ";
                // inout joins only when its own atype is 5, so other inout records never duplicate
                // an Appear row.
                sql += "LEFT JOIN inout AS iu ON (ap.keyindex=iu.keyindex and iu.atype=5))   ";
				sql += "LEFT JOIN office AS bs_ofc ON bs_ofc.num=bs.o_num)  ";
				sql += "LEFT JOIN office AS sy_ofc ON sy_ofc.num=sy.o_num)  ";
				sql += "LEFT JOIN users AS bs_urs ON bs_urs.num=bs.u_num)  ";
				sql += "LEFT JOIN users AS sy_urs ON sy_urs.num=sy.u_num)  ";
				sql += "LEFT JOIN Item AS itm ON itm.num=iu.i_num ";
				// The date bounds go into the SQL as text through cdate. Only choice and the
				// office range go in as parameters.
				sql += "where ap.adate between cdate('"+dstart+"') and cdate('"+dend+"')";
				// Clears parameters left from an earlier query on the shared command. OLE DB binds
				// them by position, so choice must be added before the offices, matching the order
				// of the conditions in the SQL.
				Oledbcomm.Parameters.Clear();
				if(choice != "0")
				{
                    Oledbcomm.Parameters.AddWithValue("@choice", choice);
                    sql = sql + " and ap.atype=@choice";
				}
                
                if (office1 != "")
                {
                    Oledbcomm.Parameters.Add("@office1", office1);
                    Oledbcomm.Parameters.Add("@office2", office2);
                    sql += " and ((bs_ofc.ocode+','+bs_ofc.onames between @office1 and @office2) or (sy_ofc.ocode+','+sy_ofc.onames between @office1 and @office2)) ";
                }
				// Ordering by date, then key, is what lets the loop below detect day and month
				// changes by comparing each row with the one before it.
				sql += " order by ap.adate,ap.keyindex  ";
				Oledbcomm.CommandText = sql;
				Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Rows without a keyindex are dropped, so every transaction row in dt2 has
                        // a non-empty key. The total-row search further down relies on this.
                        if (Oledbreader["keyindex"].ToString() != "")
                        {
                            dr2 = dt2.NewRow();
                            dr2["keyindex"] = Oledbreader["keyindex"];
                            // Column 1 is adate. The "u" format starts with yyyy-MM-dd, so the
                            // first 10 characters keep the date alone.
                            dr2["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                            dr2["o_num"] = Oledbreader["o_num"];
                            dr2["onames"] = Oledbreader["onames"];
                            dr2["u_num"] = Oledbreader["u_num"];
                            dr2["uname"] = Oledbreader["uname"];
                            dr2["type"] = Oledbreader["atype"];
                            dr2["total_price"] = Oledbreader["total_price"];
                            // Line breaks in memos become spaces so each memo stays on one line.
                            dr2["memos"] = Oledbreader["memos"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                            dt2.Rows.Add(dr2);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing row is reported and skipped while reading continues.
                        exception(ex.ToString());
                    }
                }
				// The shared reader must be closed before the command can run another query.
				Oledbreader.Close();
                // Worked trace: rows of 100 and 200 on one day, then 50 on the first day of a new
                // month. After the second row, price and month_price are both 300. The third row
                // writes a daily row of 300, then a monthly row of 300, then the 50 row. The end
                // adds daily 50, monthly 50 and a grand total of 350.
                for (int i = 0; i < dt2.Rows.Count; i++ )
				{
					// The first row seeds the day number, the month number and the full date text.
					// This way no subtotal is written before it.
					if(i==0)
					{
						pre_pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).ToString("u").Substring(0,10);
						pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Day.ToString();
						date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Month.ToString();
					}
					// Only the day-of-month number is compared here, and the month is checked
					// separately below.
					if(pre_date != Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Day.ToString())
					{
						dr2 = dt.NewRow();
						// RowError marks subtotal rows for whatever displays dt: "1" daily, "11"
						// monthly, "111" grand total.
						dr2.RowError = "1";
						dr2["type"] = "(일계:"+pre_pre_date+")";
						dr2["total_price"] = price;
						dt.Rows.Add(dr2);
						
						pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Day.ToString();
						// On a month change pre_pre_date is left at the old date, so the monthly
						// label written next still names the month that just ended.
						if(date == Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Month.ToString())
							pre_pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).ToString("u").Substring(0,10);
						price = 0;
					}
					if(date != Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Month.ToString())
					{
						dr2 = dt.NewRow();
						dr2.RowError = "11";
						// The first 7 characters of the yyyy-MM-dd text give the year and month.
						dr2["type"] = "(월계:"+pre_pre_date.Substring(0, 7)+")";
						dr2["total_price"] = month_price;
						dt.Rows.Add(dr2);
						date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Month.ToString();
						pre_pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).ToString("u").Substring(0, 10);
						month_price = 0;
					}
                    dr2 = dt.NewRow();
                    dr2["keyindex"] = dt2.Rows[i]["keyindex"];
                    dr2["date"] = dt2.Rows[i]["date"].ToString();
                    dr2["o_num"] = dt2.Rows[i]["o_num"];
                    dr2["onames"] = dt2.Rows[i]["onames"];
                    dr2["u_num"] = dt2.Rows[i]["u_num"];
                    dr2["uname"] = dt2.Rows[i]["uname"];
                    dr2["memos"] = dt2.Rows[i]["memos"];

					// Numeric atype codes become text labels. Any other value, such as an atype 5
					// item name, is copied as it is.
					if(dt2.Rows[i]["type"].ToString() == "1")
						dr2["type"] = "매입";
					else if(dt2.Rows[i]["type"].ToString() == "2")
						dr2["type"] = "매출";
					else if(dt2.Rows[i]["type"].ToString() == "3")
						dr2["type"] = "수금";
					else if(dt2.Rows[i]["type"].ToString() == "4")
						dr2["type"] = "지급";
					else if(dt2.Rows[i]["type"].ToString() == "7")
						dr2["type"] = "조립(생산)";
					else
						dr2["type"] = dt2.Rows[i]["type"];

					dr2["total_price"] = dt2.Rows[i]["total_price"];
					dt.Rows.Add(dr2);
					// Sums use the raw numeric text here, because the display formatting is only
					// applied after all totals are computed.
					price += ConvertInt64(dt2.Rows[i]["total_price"].ToString());
					month_price += ConvertInt64(dt2.Rows[i]["total_price"].ToString());
					// These three values record the row just added, which the next iteration
					// compares against.
					pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Day.ToString();
					date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).Month.ToString();
					pre_pre_date = Convert.ToDateTime(dt2.Rows[i]["date"].ToString()).ToString("u").Substring(0,10);
				}
                
                // The last day and month have no following row to trigger them, so their subtotals
                // are added here. An empty result gets no total rows at all.
                if (dt.Rows.Count != 0)
				{
					dr2 = dt.NewRow();
					dr2.RowError = "1";
					dr2["type"] = "(일계:"+pre_pre_date+")";
					dr2["total_price"] = price;
					dt.Rows.Add(dr2);

					dr2 = dt.NewRow();
					dr2.RowError = "11";
					dr2["type"] = "(월계:"+pre_pre_date.Substring(0, 7)+")";
					dr2["total_price"] = month_price;
					dt.Rows.Add(dr2);

					// Reset so that month_price now collects the grand total from the monthly rows
					// instead of the last month's value.
					month_price = 0;
                    for (int k = 0; k < dt.Rows.Count; k++)
					{
						// Subtotal rows are the only rows without a keyindex. Their label starts
						// with "(", so characters 1 and 2 pick out the monthly rows and skip the
						// daily ones.
						if(dt.Rows[k]["keyindex"].ToString() == "" && dt.Rows[k]["type"].ToString().Substring(1,2) == "월계")
						{
							month_price += ConvertInt64(dt.Rows[k]["total_price"].ToString());
						}
					}

					dr2 = dt.NewRow();
					dr2.RowError = "111";
					dr2["type"] = "(누계)";
					dr2["total_price"] = month_price;
					dt.Rows.Add(dr2);

                    for (int k = 0; k < dt.Rows.Count; k++)
					{
						// This runs last, because the summing above reads total_price through
						// ConvertInt64. Every amount, subtotals included, is replaced by
						// com_clong's output.
						dt.Rows[k]["total_price"] = com_clong(dt.Rows[k]["total_price"].ToString(), true);
					}
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			// Returns dt even after an exception, possibly partly filled.
			return dt;
		}

		/// <summary>
		/// Returns six strings in a fixed order: cash balance, bank balance, nrihgt_ngive's two
		/// values (give first, then right), and bond_debt's bond and debt. If one step throws, it
		/// and the steps after it stay "0".
		/// </summary>
		public string[] Db_property_status(string date)
		{
			xml_load();
			string[] t = new string[2];
			string[] b = new string[2];
			string[] dr = new string[6] {"0","0","0","0","0","0"};

			try
			{
				Application.DoEvents();
				DataTable dt2 = new DataTable("office");
				
				// An empty date here means no date limit in cash_remain, whereas bank_remain and
				// bond_debt pass it to Convert.ToDateTime.
				dr[0] = cash_remain(date).ToString();
				dr[1] = bank_remain(date).ToString();
				// An empty office number makes nrihgt_ngive total over all offices.
				t = nrihgt_ngive("",date);
				dr[2] = t[0];
				dr[3] = t[1];
				b = bond_debt(date);
				dr[4] = b[0];
				dr[5] = b[1];
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			
			return dr;

		}

		/// <summary>
		/// Cash balance: the sum for call_type 1 and 12 minus the sum for call_type 2 and 11, up to
		/// the end of the given day. An empty date removes the limit.
		/// </summary>
		public long cash_remain(string date)
		{
			long cash_remain = 0;
            long cash_in = 0;
            long cash_out = 0;
			
			try
			{
				Oledbcomm.CommandText = "select sum(call_price) as call_in from Call where (call_type=1 or call_type=12)"; 
				// The date condition is appended right after the closing parenthesis of the type
				// filter.
				if(date != "")
					Oledbcomm.CommandText = Oledbcomm.CommandText+"and cdate <= cdate('"+make_end(Convert.ToDateTime(date),"day")+"')";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
                    try
                    {
                        // SUM over no rows gives DBNull, whose text is empty, so the total is set
                        // to 0 instead of being converted.
                        if (Oledbreader["call_in"].ToString() != "")
                            cash_in = ConvertInt64(Oledbreader["call_in"].ToString());
                        else
                            cash_in = 0;
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
				}
				Oledbreader.Close();

				Oledbcomm.CommandText = "select sum(call_price) as call_out from Call where (call_type=2 or call_type=11)"; 
				if(date != "")
					Oledbcomm.CommandText = Oledbcomm.CommandText+"and cdate <= cdate('"+make_end(Convert.ToDateTime(date),"day")+"')";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
                    try
                    {
                        if (Oledbreader["call_out"].ToString() != "")
                            cash_out = ConvertInt64(Oledbreader["call_out"].ToString());
                        else
                            cash_out = 0;
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
				}
				Oledbreader.Close();

				cash_remain = cash_in-cash_out;
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return cash_remain;
		}

		/// <summary>
		/// Bank balance summed over every Bank record. For each bank it adds inbound call_price for
		/// call_type 11 to 19 whose in_num matches, and subtracts call_price plus charge whose
		/// out_num matches. An unparsable date throws into the catch and returns the total so far.
		/// </summary>
		private long bank_remain(string date)
		{
			long cash_remain = 0;
			long bank_in = 0;
			long bank_out = 0;
			
			DataTable dt2 = new DataTable("bank_num");
			
			try
			{
				Oledbcomm.CommandText = "select num as ba_num from Bank"; 
				Oledbadapter.SelectCommand = Oledbcomm;
				// Bank numbers are loaded into a table first because the shared reader is needed
				// for the per-bank sums inside the loop.
				Oledbadapter.Fill(dt2);
                for (int i = 0; i < dt2.Rows.Count; i++)
				{
					// Reset for each bank so an empty sum for one bank does not reuse the previous
					// bank's value.
					bank_in = 0;
					bank_out = 0;
					Oledbcomm.CommandText = "select sum(call_price) from Call where "; 
					Oledbcomm.CommandText += "call_type>10 and call_type<20 and ";
					Oledbcomm.CommandText = Oledbcomm.CommandText+" cdate <= cdate('"+make_start(Convert.ToDateTime(date),"day")+"')"; 
					// The bank number is compared as quoted text against in_num.
					Oledbcomm.CommandText += "and in_num='"+dt2.Rows[i]["ba_num"].ToString()+"'";
					Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
					{
						try
						{
                            if (Oledbreader[0].ToString() != "")
                                bank_in = ConvertInt64(Oledbreader[0].ToString());
						}
						catch(Exception ex)
						{
							exception(ex.ToString());
						}
					}
					Oledbreader.Close();

					// Outgoing amounts include the charge, so fees reduce the balance.
					Oledbcomm.CommandText = "select sum(call_price+charge) from Call where "; 
					Oledbcomm.CommandText += "call_type>10 and call_type<20 and ";
					Oledbcomm.CommandText = Oledbcomm.CommandText+" cdate <= cdate('"+make_start(Convert.ToDateTime(date),"day")+"')"; 
					Oledbcomm.CommandText += "and out_num='"+dt2.Rows[i]["ba_num"].ToString()+"'";
					Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
					{
						try
						{
                            if (Oledbreader[0].ToString() != "")
                                bank_out = ConvertInt64(Oledbreader[0].ToString());
						}
						catch(Exception ex)
						{
							exception(ex.ToString());
						}
					}
					Oledbreader.Close();

					cash_remain += bank_in-bank_out;
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return cash_remain;
		}

		/// <summary>
		/// Returns a pair {give, right} of receivable-style and payable-style balances up to the
		/// given date. Each is a BuySell nright_price total minus a Supply total_price+sale_price
		/// total. A non-empty o_num restricts all four sums to that office.
		/// </summary>
		public string[] nrihgt_ngive(string o_num,string date)
		{
			string[] dr = new string[2];
			long neck_right = 0;
			long neck_give = 0;
			string sql = "";
			// With no date, the first 10 characters of the current date-time text are used.
			if(date == "") date = DateTime.Now.ToString().Substring(0, 10);
			string o_num_value = o_num;
			// o_num is reused to hold the SQL fragment, and the original value is kept in
			// o_num_value for the parameter.
			if(o_num != "") o_num = "and o_num=@o_num";

			try
			{
				Oledbcomm.Parameters.Clear();
				// @o_num is added before @date, matching its position in each query, since OLE DB
				// binds parameters by order.
				if(o_num != "") Oledbcomm.Parameters.AddWithValue("@o_num", o_num_value);
				Oledbcomm.Parameters.AddWithValue("@date", date);

				// IIf/IsNull turns an empty SUM into 0, so ExecuteScalar always yields text that
				// can be converted.
				sql = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=2 or atype=92) "+o_num+" and (adate<=cdate(@date))";
				Oledbcomm.CommandText = sql;
				neck_right = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

				sql = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=3 "+o_num+" and (adate<=cdate(@date))";
				Oledbcomm.CommandText = sql;
				neck_right -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
				
				sql = "select IIf(IsNull(sum(nright_price)),0,Format(sum(nright_price),0)) from BuySell where (atype=1 or atype=91) "+o_num+" and (adate<=cdate(@date))";
				Oledbcomm.CommandText = sql;
				neck_give = ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

				sql = "select IIf(IsNull(sum(total_price+sale_price)),0,Format(sum(total_price+sale_price),0)) from Supply where atype=4 "+o_num+" and (adate<=cdate(@date))";
				Oledbcomm.CommandText = sql;
				neck_give -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());

				// Clears the parameters so later queries on the shared command start without them.
				Oledbcomm.Parameters.Clear();
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			dr[0] = neck_give.ToString();
			dr[1] = neck_right.ToString();
			return dr;
		}

		/// <summary>
		/// Returns {bond, debt} up to the end of the given day. Bond is the Inout total for iuact 2
		/// minus iuact 3, minus two card-related shares of call_type 31 payments. Debt is the total
		/// for iuact 4 minus iuact 5.
		/// </summary>
		private string[] bond_debt(string date)
		{
			string[] dr = new string[2] {"0","0"};
			long bond = 0;
			long debt = 0;
			
			try
			{
				// Both balances come from one pass over Inout, using conditional sums per iuact
				// value.
				Oledbcomm.CommandText = "select (sum(IIF(iuact=2,total_price,0))-sum(IIF(iuact=3,total_price,0))) as bond,"; 
				Oledbcomm.CommandText +="(sum(IIF(iuact=4,total_price,0))-sum(IIF(iuact=5,total_price,0))) as debt "; 
				Oledbcomm.CommandText = Oledbcomm.CommandText+"from Inout "; 
				Oledbcomm.CommandText = Oledbcomm.CommandText+"where adate <= cdate('"+make_end(Convert.ToDateTime(date),"day")+"')"; 
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						bond = ConvertInt64(Oledbreader[0].ToString());
						debt = ConvertInt64(Oledbreader[1].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				try
				{
					// Removes the card_per share contained in a gross amount. For example,
					// call_price 11000 with card_per 10 gives 11000/110*10 = 1000.
					Oledbcomm.CommandText = "select IIF(IsNULL(sum(call_price/(100+card_per)*card_per)),0,sum((call_price/(100+card_per)*card_per))) "; 
					Oledbcomm.CommandText = Oledbcomm.CommandText+"from Call where call_type=31 "; 
					Oledbcomm.CommandText = Oledbcomm.CommandText+" and cdate <= cdate('"+make_end(Convert.ToDateTime(date),"day")+"')";

					bond -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
				}
				catch
				{
				}

				try
				{
					// Same split, but scaled by the matching card's baamount. For example, 11000
					// with card_per 10 and baamount 5 gives 500. out_num is text, so the card
					// number is converted with cstr for the join.
					Oledbcomm.CommandText = "select IIF(IsNULL(sum((call_price/(100+card_per)*baamount))),0,sum((call_price/(100+card_per)*baamount))) "; 
					Oledbcomm.CommandText = Oledbcomm.CommandText+"from (Call AS cl left join card AS cr on (cl.out_num=cstr(cr.num))) where call_type=31 "; 
					Oledbcomm.CommandText = Oledbcomm.CommandText+" and cdate <= cdate('"+make_end(Convert.ToDateTime(date),"day")+"')";

					bond -= ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
				}
				catch
				{
				}

				// Results are written only after both subtractions, so an earlier exception leaves
				// both entries "0".
				dr[0] = bond.ToString();
				dr[1] = debt.ToString();
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return dr;
		}

		/// <summary>
		/// Returns four cumulative figures up to the given date: total sales (BuySell atype 2),
		/// total purchases (atype 1), and two Call balances. The Call balances use call_type groups
		/// {1,13,21,31} and {2,14,22,23,32} with opposite signs for the atype 2,3 group and the
		/// atype 1,4 group.
		/// </summary>
		public string[] Db_sale_action(string date)
		{
			string[] dr = new string[4] {"0","0","0","0"};
			long sale = 0;
			long buy = 0;
			long park = 0;
			long gap = 0;

			try
			{
				Oledbcomm.CommandText = "select sum(total_price) as sale from BuySell where atype=2 and adate<=cdate('"+make_start(Convert.ToDateTime(date),"day")+"')";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["sale"].ToString() != "")
                            sale = ConvertInt64(Oledbreader["sale"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				Oledbcomm.CommandText = "select sum(total_price) as buy from BuySell where atype=1 and adate<=cdate('"+make_start(Convert.ToDateTime(date),"day")+"')";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["buy"].ToString() != "")
                            buy = ConvertInt64(Oledbreader["buy"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				// park is the first group minus the second for atype 2 and 3.
				Oledbcomm.CommandText = "select sum(call_price) as rights from Call where atype in (2,3) and cdate<=cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and "; 
				Oledbcomm.CommandText +=" call_type in (1,13,21,31) ";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["rights"].ToString() != "")
                            park = ConvertInt64(Oledbreader["rights"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				Oledbcomm.CommandText = "select sum(call_price) as rights from Call where atype in (2,3) and cdate<=cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and "; 
				Oledbcomm.CommandText +=" call_type in (2,14,22,23,32) ";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        // If the first sum was empty, park stays 0 and this subtraction can make
                        // it negative.
                        if (Oledbreader["rights"].ToString() != "")
                            park -= ConvertInt64(Oledbreader["rights"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				// gap is the reverse of park: the second group minus the first, for atype 1 and 4.
				Oledbcomm.CommandText = "select sum(call_price) as gives from Call where (atype=1 or atype=4) and cdate<=cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and "; 
				Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["gives"].ToString() != "")
                            gap = ConvertInt64(Oledbreader["gives"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				Oledbcomm.CommandText = "select sum(call_price) as gives from Call where (atype=1 or atype=4) and cdate<=cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and "; 
				Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["gives"].ToString() != "")
                            gap -= ConvertInt64(Oledbreader["gives"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				dr[0] = sale.ToString();
				dr[1] = buy.ToString();
				dr[2] = park.ToString();
				dr[3] = gap.ToString();
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return dr;
		}

		/// <summary>
		/// Returns five figures for the single given day: sale count, sales total, net received,
		/// sales minus received, and sales minus stock cost. Each range runs from make_start to
		/// make_end of that date.
		/// </summary>
		public string[] Db_sell_status(string date)
		{
			string[] dr = new string[5] {"0","0","0","0","0"};
			long carts = 0;
			long price_sales = 0;
			long rights = 0;
			long price_sales_rights = 0;
			double price_stocks = 0;
			double gap_stocks = 0;

			try
			{
				// One query yields both the row count and the sum for the day's sales.
				Oledbcomm.CommandText = "select count(*) as counts,sum(total_price) as price from BuySell where atype=2 and adate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"')";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["counts"].ToString() != "")
                            carts = ConvertInt64(Oledbreader["counts"].ToString());
                        if (Oledbreader["price"].ToString() != "")
                            price_sales = ConvertInt64(Oledbreader["price"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				// Net received is the Call atype 2 inbound group {1,13,21,31} minus the outbound
				// group {2,14,22,23,32}, the same groups Db_sale_action uses.
				Oledbcomm.CommandText = "select sum(call_price) as price from Call where atype=2 and cdate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"') and "; 
				Oledbcomm.CommandText +="(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["price"].ToString() != "")
                            rights = ConvertInt64(Oledbreader["price"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				Oledbcomm.CommandText = "select sum(call_price) as price from Call where atype=2 and cdate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"') and "; 
				Oledbcomm.CommandText +="(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["price"].ToString() != "")
                            rights -= ConvertInt64(Oledbreader["price"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
				// For example, sales of 50000 and net received of 30000 leave 20000 outstanding.
				price_sales_rights = price_sales-rights;

				// Stock cost is unit times stock_price for sub_type 1, 3, 4, 5 and 6, minus
				// sub_type 8 below. It is held as a double because the product can be fractional.
				Oledbcomm.CommandText = "select sum(unit*stock_price) as stock from BuySell_products where atype=2 and (bsdate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"')) and "; 
				Oledbcomm.CommandText += "(sub_type=1 or sub_type=3 or sub_type=4 or sub_type=5 or sub_type=6)";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["stock"].ToString() != "")
                            price_stocks = Convert.ToDouble(Oledbreader["stock"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();

				Oledbcomm.CommandText = "select sum(unit*stock_price) as stock from BuySell_products where atype=2 and (bsdate between cdate('"+make_start(Convert.ToDateTime(date),"day")+"') and cdate('"+make_end(Convert.ToDateTime(date),"day")+"')) and "; 
				Oledbcomm.CommandText += "(sub_type=8)";
				Oledbreader = Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
                        if (Oledbreader["stock"].ToString() != "")
                            price_stocks -= Convert.ToDouble(Oledbreader["stock"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
				// The long sales total is promoted to double, so dr[4] is a double's text while
				// the other four are whole numbers.
				gap_stocks = price_sales-price_stocks;

				dr[0] = carts.ToString();
				dr[1] = price_sales.ToString();
				dr[2] = rights.ToString();
				dr[3] = price_sales_rights.ToString();
				dr[4] = gap_stocks.ToString();
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return dr;
		}
	
	}
}
