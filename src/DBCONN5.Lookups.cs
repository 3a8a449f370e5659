/*
 * Resolves numeric record keys to code and name pairs with single-row queries, splits amounts into
 * net and tax, moves a date to the start or end of its day, month, quarter, half or year, and
 * builds three report tables: today's plan entries, due bills, and per-user, per-office balances.
 * Every query runs on the shared Oledbcomm command and is read through the shared Oledbreader
 * field, so each reader is closed before the next command runs on that connection. The report
 * methods store their table in the shared dt field and also return it. A failure while reading one
 * row goes to exception(), and the loop moves on to the next row.
 */
#pragma warning disable 0168
#pragma warning disable 0219

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace selvalin
{
	public partial class DBCONN5
	{
		/// <summary>
		/// Splits an amount string into {net, tax} using a percentage rate in amount; type "1"
		/// treats str as net, type "2" treats it as tax-inclusive, and type "3" or a zero rate
		/// gives no tax.
		/// </summary>
		private string[] tax_calcu(string str, string amount, string type)
		{
			// Default result: str unchanged with zero tax. It is returned as is for any other type
			// when the rate is non-zero, or if parsing throws before output is reassigned.
			string[] output = new string[] { str, "0" };
			int vatjuso = 0;
			try
			{
				if (num_check(amount))
				{
					// A non-numeric rate leaves vatjuso at 0, so type "1" gives zero tax and type
					// "2" returns the whole amount as net.
					vatjuso = Convert.ToInt32(amount);
				}
				// Type "1" example: str "10000" with rate 10 gives net 10000 and tax 10000*10/100
				// = 1000.
				if (Operators.CompareString(type, "1", false) == 0)
				{
					output[0] = ConvertInt64(Conversions.ToDouble(str)).ToString();
					output[1] = ConvertInt64(Conversions.ToDouble(str) * (double)vatjuso / 100.0).ToString();
				}
				else if (Operators.CompareString(type, "2", false) == 0)
				{
					// Type "2" example: str "11000" with rate 10 gives net 11000/1.1 = 10000. Tax
					// is taken as the difference, 11000 - 10000 = 1000, so net plus tax always
					// rebuilds the rounded total.
					output[0] = ConvertInt64((double)ConvertInt64(Conversions.ToDouble(str) / ((double)vatjuso / 100.0 + 1.0))).ToString();
					output[1] = Conversions.ToString(ConvertInt64(Conversions.ToDouble(str)) - ConvertInt64(output[0]));
				}
				else if (vatjuso == 0 || Operators.CompareString(type, "3", false) == 0)
				{
					// The zero-rate test sits after types 1 and 2, so it only catches other types.
					// Here only the amount is normalised.
					output[0] = ConvertInt64(Conversions.ToDouble(str)).ToString();
					output[1] = "0";
				}
			}
			catch (Exception ex)
			{
				// A non-numeric str lands here, and the caller still gets a two-element array.
				exception(ex.ToString());
			}
			return output;
		}

		/// <summary>
		/// Returns {ocode, onames} for the Office row with this num, or two empty strings when num
		/// is blank, not all digits, or matches no row. num_ok means only a digit string is joined
		/// into the SQL.
		/// </summary>
		private string[] get_office(string num)
		{
			string[] result = new string[] { "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select ocode,onames from Office where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				// If several rows match, each overwrites result, so the last row read wins.
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["ocode"].ToString();
						result[1] = Oledbreader["onames"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				// Closing here frees the shared reader for the next lookup. An exception from
				// ExecuteReader is not caught in this method.
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// Same pattern as get_office: {ucode, uname} from Users, or empty strings.
		/// </summary>
		private string[] get_user(string num)
		{
			string[] result = new string[] { "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select ucode,uname from Users where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["ucode"].ToString();
						result[1] = Oledbreader["uname"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// Same pattern: {out_num, call_option} from Call, i.e. the bill's number and the column
		/// get_bill_alert treats as its due date.
		/// </summary>
		private string[] get_bill(string num)
		{
			string[] result = new string[] { "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select out_num,call_option from Call where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["out_num"].ToString();
						result[1] = Oledbreader["call_option"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// Same pattern: {bacode, baname} from Card.
		/// </summary>
		private string[] get_card(string num)
		{
			string[] result = new string[] { "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select bacode,baname from Card where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["bacode"].ToString();
						result[1] = Oledbreader["baname"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// Same pattern with five slots: code, name, two standard columns and unit from Products.
		/// </summary>
		private string[] get_product(string num)
		{
			string[] result = new string[] { "", "", "", "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select pcode,pname,pstandard,pdstandard,punit from Products where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["pcode"].ToString();
						result[1] = Oledbreader["pname"].ToString();
						result[2] = Oledbreader["pstandard"].ToString();
						result[3] = Oledbreader["pdstandard"].ToString();
						result[4] = Oledbreader["punit"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// Same pattern with six slots from Item, in select order: icode, igname, iuname, itype,
		/// iuact, irelative.
		/// </summary>
		private string[] get_item(string num)
		{
			string[] result = new string[] { "", "", "", "", "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select icode,igname,iuname,itype,iuact,irelative from Item where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["icode"].ToString();
						result[1] = Oledbreader["igname"].ToString();
						result[2] = Oledbreader["iuname"].ToString();
						result[3] = Oledbreader["itype"].ToString();
						result[4] = Oledbreader["iuact"].ToString();
						result[5] = Oledbreader["irelative"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// Same pattern with three slots from Bank: code, account number, name.
		/// </summary>
		private string[] get_bank(string num)
		{
			string[] result = new string[] { "", "", "" };
			if (Operators.CompareString(num.Trim(), "", false) != 0 && num_ok(num))
			{
				Oledbcomm.CommandText = "select bacode,banumber,baname from Bank where num=" + num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						result[0] = Oledbreader["bacode"].ToString();
						result[1] = Oledbreader["banumber"].ToString();
						result[2] = Oledbreader["baname"].ToString();
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
			}
			return result;
		}

		/// <summary>
		/// True only for a non-empty string whose every character is numeric. Surrounding spaces
		/// make it false, because only the empty check trims.
		/// </summary>
		private bool num_ok(string str)
		{
			if (Operators.CompareString(str.Trim(), "", false) == 0)
			{
				return false;
			}
			int i = 0;
			int num = str.Length - 1;
			while (i <= num)
			{
				// char.IsNumber accepts any Unicode number category, not only ASCII 0-9.
				if (!char.IsNumber(str, i))
				{
					return false;
				}
				i = i + 1;
			}
			return true;
		}

		/// <summary>
		/// Moves the time to 00:00:00 by subtracting hours, minutes and seconds. Milliseconds are
		/// left as they were.
		/// </summary>
		private DateTime c_start_time(DateTime date)
		{
			date = date.AddHours(-date.Hour);
			date = date.AddMinutes(-date.Minute);
			date = date.AddSeconds(-date.Second);
			return date;
		}

		/// <summary>
		/// Moves the time to 23:59:59 on the same day, also keeping milliseconds.
		/// </summary>
		private DateTime c_end_time(DateTime date)
		{
			date = date.AddHours(23 - date.Hour);
			date = date.AddMinutes(59 - date.Minute);
			date = date.AddSeconds(59 - date.Second);
			return date;
		}

		/// <summary>
		/// Moves to December of the same year. The day of month is kept, since December has 31
		/// days.
		/// </summary>
		private DateTime c_end_month(DateTime date)
		{
			date = date.AddMonths(12 - date.Month);
			return date;
		}

		/// <summary>
		/// Moves to the last day of the month. Example: the 15th of February in a leap year goes to
		/// the 1st, then 1 March, then back one day to the 29th.
		/// </summary>
		private DateTime c_end_day(DateTime date)
		{
			date = date.AddDays(-(date.Day - 1));
			date = date.AddMonths(1);
			date = date.AddDays(-1.0);
			return date;
		}

		/// <summary>
		/// Returns the first moment of the named period containing date. An unknown period name
		/// returns date unchanged.
		/// </summary>
		public DateTime make_start(DateTime date, string str)
		{
			try
			{
				if (Operators.CompareString(str, "year", false) == 0)
				{
					date = date.AddMonths(-(date.Month - 1));
					date = date.AddDays(-(date.Day - 1));
					date = c_start_time(date);
				}
				else if (Operators.CompareString(str, "month", false) == 0)
				{
					date = date.AddDays(-(date.Day - 1));
					date = c_start_time(date);
				}
				else if (Operators.CompareString(str, "half", false) == 0)
				{
					if (date.Month < 7)
					{
						// Convert.ToDateTime parses the built year-month-day text at midnight, so
						// any time of day on the input is dropped.
						date = Convert.ToDateTime(date.Year + "-01-01");
					}
					else if (date.Month > 6)
					{
						date = Convert.ToDateTime(date.Year + "-07-01");
					}
					date = c_start_time(date);
				}
				else if (Operators.CompareString(str, "quater", false) == 0)
				{
					// Each quarter maps its months to its first month: 1-3 to January, 4-6 to
					// April, 7-9 to July, 10-12 to October.
					if (date.Month < 4)
					{
						date = Convert.ToDateTime(date.Year + "-01-01");
					}
					else if (date.Month > 3 && date.Month < 7)
					{
						date = Convert.ToDateTime(date.Year + "-04-01");
					}
					else if (date.Month > 6 && date.Month < 10)
					{
						date = Convert.ToDateTime(date.Year + "-07-01");
					}
					else if (date.Month > 9 && date.Month < 13)
					{
						date = Convert.ToDateTime(date.Year + "-10-01");
					}
					date = c_start_time(date);
				}
				else if (Operators.CompareString(str, "day", false) == 0)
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
		/// Mirror of make_start: returns the last second (23:59:59) of the named period. Example
		/// for "year": any day goes to the same day in December, then 31 December, then 23:59:59.
		/// </summary>
		public DateTime make_end(DateTime date, string str)
		{
			try
			{
				if (Operators.CompareString(str, "year", false) == 0)
				{
					date = c_end_month(date);
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if (Operators.CompareString(str, "month", false) == 0)
				{
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if (Operators.CompareString(str, "half", false) == 0)
				{
					if (date.Month < 7)
					{
						// Jumps to the first of the period's final month; c_end_day then moves to
						// that month's last day.
						date = Convert.ToDateTime(date.Year + "-06-01");
					}
					else if (date.Month > 6)
					{
						date = Convert.ToDateTime(date.Year + "-12-01");
					}
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if (Operators.CompareString(str, "quater", false) == 0)
				{
					if (date.Month < 4)
					{
						date = Convert.ToDateTime(date.Year + "-03-01");
					}
					else if (date.Month > 3 && date.Month < 7)
					{
						date = Convert.ToDateTime(date.Year + "-06-01");
					}
					else if (date.Month > 6 && date.Month < 10)
					{
						date = Convert.ToDateTime(date.Year + "-09-01");
					}
					else if (date.Month > 9 && date.Month < 13)
					{
						date = Convert.ToDateTime(date.Year + "-12-01");
					}
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if (Operators.CompareString(str, "day", false) == 0)
				{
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
		/// Packs the six bounds into an array in argument order: office pair, product pair, user
		/// pair.
		/// </summary>
		private string[] change__num(string office1, string office2, string product1, string product2, string user1, string user2)
		{
			string[] result = new string[] { office1, office2, product1, product2, user1, user2 };
			return result;
		}

		/// <summary>
		/// Returns the num of the Bank row whose baname equals bank_name, or "" when the name is
		/// empty or no row has a non-empty num.
		/// </summary>
		private string bank_num_change(string bank_name)
		{
			string result = "";
			if (Operators.CompareString(bank_name, "", false) != 0)
			{
				try
				{
					// Single quotes are doubled so the name stays inside the SQL string literal.
					Oledbcomm.CommandText = "select num from Bank where baname='" + bank_name.Replace("'", "''") + "'";
					Oledbreader = Oledbcomm.ExecuteReader();
					while (Oledbreader.Read())
					{
						try
						{
							if (Operators.CompareString(Oledbreader["num"].ToString(), "", false) != 0)
							{
								result = Oledbreader["num"].ToString();
							}
						}
						catch (Exception ex)
						{
							exception(ex.ToString());
						}
					}
					Oledbreader.Close();
				}
				catch (Exception ex2)
				{
					exception(ex2.ToString());
				}
			}
			return result;
		}

		/// <summary>
		/// Lists plan entries dated today, from today's midnight up to but not including tomorrow's
		/// midnight, ordered by time and then num.
		/// </summary>
		public DataTable get_diary_alert()
		{
			dt = new DataTable("diary");
			dt.Columns.Add("num");
			dt.Columns.Add("dates");
			dt.Columns.Add("title");
			dt.Columns.Add("import");
			dt.Columns.Add("ing");
			// Both bounds are formatted with the current culture's date text and parsed back by
			// the database's cdate.
			Oledbcomm.CommandText = "select num,dates,title,import,ing from plan where dates >= cdate('" + DateTime.Now.Date.ToString() + "') and dates <cdate('" + DateTime.Now.Date.AddDays(1.0).ToShortDateString() + "') order by dates,num";
			Oledbreader = Oledbcomm.ExecuteReader();
			while (Oledbreader.Read())
			{
				try
				{
					DataRow Row = dt.NewRow();
					Row["num"] = Oledbreader["num"];
					// Keeps the first ten characters of the date text. A shorter value throws, and
					// that row is skipped.
					Row["dates"] = Oledbreader["dates"].ToString().Substring(0, 10);
					Row["title"] = Oledbreader["title"];
					Row["import"] = Oledbreader["import"];
					Row["ing"] = Oledbreader["ing"];
					dt.Rows.Add(Row);
				}
				catch (Exception ex)
				{
					exception(ex.ToString());
				}
			}
			Oledbreader.Close();
			return dt;
		}

		/// <summary>
		/// Lists bills of call_type 21 or 22 whose due date (call_option) is on or before
		/// date_today, together with the joined office name. Bills already settled are then
		/// removed, as described below.
		/// </summary>
		public DataTable get_bill_alert(string date_today)
		{
			try
			{
				dt = new DataTable("bill");
				dt.Columns.Add("num");
				dt.Columns.Add("type");
				dt.Columns.Add("end_date");
				dt.Columns.Add("number");
				dt.Columns.Add("price");
				dt.Columns.Add("office");
				dt.Columns.Add("onum");
				// LEFT JOIN keeps bills with no matching office; their office column is then null.
				Oledbcomm.CommandText = "select c.num,c.call_type,c.call_option,c.out_num,c.call_price,o.onames,c.o_num from (Call AS c LEFT JOIN Office AS o ON c.o_num=o.num) where call_option <= cdate('" + (date_today ?? "").Replace("'", "''") + "') and (call_type=21 or call_type=22) order by c.call_option,c.out_num";
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						DataRow Row = dt.NewRow();
						Row["num"] = Oledbreader["num"];
						if (Operators.CompareString(Oledbreader["call_type"].ToString(), "21", false) == 0)
						{
							Row["type"] = "받을어음";
						}
						else
						{
							Row["type"] = "지급어음";
						}
						Row["end_date"] = Oledbreader["call_option"];
						Row["number"] = Oledbreader["out_num"];
						Row["price"] = com_clong(Oledbreader["call_price"].ToString(), true);
						Row["office"] = Oledbreader["onames"];
						Row["onum"] = Oledbreader["o_num"];
						dt.Rows.Add(Row);
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
				// Walks rows from last to first, so removing row i does not shift the rows still
				// to be checked.
				int i = dt.Rows.Count - 1;
				while (i > -1)
				{
					string inum = "0";
					// Any Call of type 23 with the same bill number drops the bill.
					Oledbcomm.CommandText = "select count(*) from Call where out_num='" + dt.Rows[i]["number"].ToString().Replace("'", "''") + "' and call_type=23";
					if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0)
					{
						dt.Rows.Remove(dt.Rows[i]);
					}
					else
					{
						// Otherwise it finds the Inout entry that refers to this bill with iuact 2
						// to 5. Since rows are ordered by adate, the last non-empty i_num (the
						// latest) wins; with none found inum stays "0".
						Oledbcomm.CommandText = "select i_num from Inout where ref_num=" + dt.Rows[i]["num"].ToString() + " and (iuact=2 or iuact=3 or iuact=4 or iuact=5) ORDER BY adate";
						Oledbreader = Oledbcomm.ExecuteReader();
						while (Oledbreader.Read())
						{
							try
							{
								if (Operators.CompareString(Oledbreader["i_num"].ToString(), "", false) != 0)
								{
									inum = Oledbreader["i_num"].ToString();
								}
							}
							catch (Exception ex2)
							{
								exception(ex2.ToString());
							}
						}
						Oledbreader.Close();
						// Looks up that Item's iuname and checks its second space-separated word.
						Oledbcomm.CommandText = "select iuname from Item where num=" + inum;
						Oledbreader = Oledbcomm.ExecuteReader();
						while (Oledbreader.Read())
						{
							try
							{
								if (Operators.CompareString(Oledbreader["iuname"].ToString(), "", false) != 0)
								{
									// The bill is dropped when that word is "만기상환", "할인" or "부도".
									// A name without a space keeps the bill.
									if (Oledbreader["iuname"].ToString().Split(' ').Length > 1 && Operators.CompareString(Oledbreader["iuname"].ToString().Split(' ')[1], "만기상환", false) == 0)
									{
										dt.Rows.Remove(dt.Rows[i]);
									}
									else if (Oledbreader["iuname"].ToString().Split(' ').Length > 1 && Operators.CompareString(Oledbreader["iuname"].ToString().Split(' ')[1], "할인", false) == 0)
									{
										dt.Rows.Remove(dt.Rows[i]);
									}
									else if (Oledbreader["iuname"].ToString().Split(' ').Length > 1 && Operators.CompareString(Oledbreader["iuname"].ToString().Split(' ')[1], "부도", false) == 0)
									{
										dt.Rows.Remove(dt.Rows[i]);
									}
								}
							}
							catch (Exception ex3)
							{
								exception(ex3.ToString());
							}
						}
						Oledbreader.Close();
					}
					i += -1;
				}
				// The key column is only needed for the checks above, so it is removed before
				// callers see the table.
				dt.Columns.Remove("num");
			}
			catch (Exception ex4)
			{
				exception(ex4.ToString());
			}
			return dt;
		}

		/// <summary>
		/// Builds a per-user, per-office balance table for a date range: opening balance, amount
		/// added and amount settled in the range, closing balance, and a difference column. Each
		/// user's rows are followed by a subtotal, and a grand total comes at the end.
		/// </summary>
		public DataTable Db_users_office_sale_right_statement(string date1, string date2, string user1, string user2, string office1, string office2)
		{
			xml_load();
			string query = "";
			DataRow Row = null;
			string uquery = "";
			var linsert = new string[3]
			{
				"",
				"",
				""
			};
			// Dates given in reverse order are swapped, so wdate is always the earlier one.
			DateTime wdate = Convert.ToDateTime(date1);
			DateTime xdate = Convert.ToDateTime(date2);
			if (Convert.ToDateTime(date1) > Convert.ToDateTime(date2))
			{
				wdate = Convert.ToDateTime(date2);
				xdate = Convert.ToDateTime(date1);
			}
			// Three windows: before the first day (date part as yyyy-MM-dd from the "u" format),
			// within first-day start to last-day 23:59:59, and up to the last day's end.
			linsert[0] = "and (adate<cdate('" + make_start(wdate, "day").ToString("u").Substring(0, 10) + "'))";
			linsert[1] = "and (adate between cdate('" + make_start(wdate, "day") + "') and cdate('" + make_end(xdate, "day") + "'))";
			linsert[2] = "and (adate<cdate('" + make_end(xdate, "day") + "'))";
			string prs = "";
			double finalpre = 0.0;
			double finalsal = 0.0;
			double finalsup = 0.0;
			double finaltotal = 0.0;
			double finalpre2 = 0.0;
			double finalsal2 = 0.0;
			double finalsup2 = 0.0;
			double finaltotal2 = 0.0;
			try
			{
				dt = new DataTable("final");
				dt.Columns.Add("ucode");
				dt.Columns.Add("uname");
				dt.Columns.Add("ocode");
				dt.Columns.Add("onames");
				dt.Columns.Add("pre_price");
				dt.Columns.Add("sale_price");
				dt.Columns.Add("nright_price");
				dt.Columns.Add("all_nright");
				dt.Columns.Add("final_nright");
				if (Operators.CompareString(user1, "", false) != 0)
				{
					// The parameters are added in the order the placeholders appear in uquery,
					// user pair before office pair. Both ranges compare "code,name" text, so
					// "A01,x" sorts between bounds on the code first.
					Oledbcomm.Parameters.AddWithValue("@user1", user1);
					Oledbcomm.Parameters.AddWithValue("@user2", user2);
					uquery = " and us.ucode+','+us.uname between @user1 and @user2";
				}
				if (Operators.CompareString(office1, "", false) != 0)
				{
					Oledbcomm.Parameters.AddWithValue("@office1", office1);
					Oledbcomm.Parameters.AddWithValue("@office2", office2);
					uquery = uquery + " and os.ocode+','+os.onames between @office1 and @office2";
				}
				// pre_nright is the opening balance from the pre-period B1/S1 subqueries: (bought
				// minus discount) minus (supplied plus rights) plus pass-through amounts, with
				// nulls counted as 0.
				query = query + "SELECT us.num as unum,us.ucode as ucode,us.uname as uname,os.ocode,onames, sum((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS pre_nright, ";
				query += "sum(IIF(IsNull(B2.b_total),0,B2.b_total)) AS b_totals, sum(IIF(IsNull(B2.b_tax),0,B2.b_tax)) AS tax, ";
				query += "sum(IIF(IsNull(B2.b_total),0,B2.b_total) - IIF(IsNull(S2.s_sale),0,S2.s_sale) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS adds, ";
				query += "sum(IIF(IsNull(B2.rights),0,B2.rights) +  IIf(IsNull(S2.s_total),0,S2.s_total)) AS sprice, ";
				query += "sum((IIf(IsNull(B3.b_total),0,B3.b_total) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) - (IIf(IsNull(S3.s_total),0,S3.s_total)  + IIf(IsNull(B3.rights),0,B3.rights)) + IIf(IsNull(B3.b_pass),0,B3.b_pass)) AS total ";
				// Each of the six derived tables is grouped by o_num and left-joined to Office, so
				// offices with no activity still appear with nulls.
				query += "FROM ((((((Office AS os LEFT JOIN (SELECT B1.o_num, ";
				query += "SUM(IIF((atype=2),B1.total_price,0)) AS b_total,SUM(IIF((atype=92),B1.total_price,0)) AS b_pass, SUM(B1.right_price) AS rights ";
				query = query + "FROM BuySell AS B1 WHERE atype in (2,92) " + linsert[0];
				query += " GROUP BY o_num) AS B1 ON os.num = B1.o_num)  ";
				query += "LEFT JOIN (SELECT S1.o_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale ";
				query = query + "FROM  Supply AS S1 WHERE atype=3 " + linsert[0];
				query += " GROUP BY o_num) AS S1 ON os.num = S1.o_num) ";
				query += "LEFT JOIN (SELECT B2.o_num, SUM(IIF((atype=2),B2.total_price,0)) AS b_total,SUM(IIF((atype=92),B2.total_price,0)) AS b_pass, SUM(B2.amount_price) AS b_tax, SUM(B2.right_price) AS rights ";
				query = query + "FROM    BuySell AS B2 WHERE atype in (2,92) " + linsert[1];
				query += " GROUP BY o_num) AS B2 ON os.num = B2.o_num)  ";
				query += "LEFT JOIN (SELECT S2.o_num, ";
				query += "SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale ";
				query = query + "FROM  Supply AS S2 WHERE atype=3 " + linsert[1];
				query += " GROUP BY o_num) AS S2 ON os.num = S2.o_num) ";
				// B3/S3 use atype 1/91 and Supply atype 4 up to the end date, and feed the
				// separate "total" figure.
				query += " LEFT JOIN (SELECT B3.o_num, ";
				query += "SUM(IIF((atype=1),B3.total_price,0)) AS b_total,SUM(IIF((atype=91),B3.total_price,0)) AS b_pass, SUM(B3.right_price) AS rights ";
				query = query + "FROM BuySell AS B3 WHERE atype in (1,91) " + linsert[2];
				query += " GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
				query += "LEFT JOIN (SELECT S3.o_num, SUM(S3.total_price) AS s_total, SUM(S3.sale_price) AS s_sale ";
				query = query + "FROM  Supply AS S3 WHERE atype=4 " + linsert[2];
				query += " GROUP BY o_num) AS S3 ON os.num = S3.o_num)";
				query += " LEFT JOIN (SELECT * FROM  Users) AS us ON us.num = os.u_num ";
				// The filter on os.u_num=us.num turns the Users left join into a match, so offices
				// without a user are excluded. Only office types 2, 3 and 4 are kept.
				query = query + " where os.u_num=us.num and os.otype in (2,3,4) " + uquery + "  GROUP BY us.num,us.ucode,us.uname,os.ocode,onames";
				Oledbcomm.CommandText = query;
				Oledbreader = Oledbcomm.ExecuteReader();
				while (Oledbreader.Read())
				{
					try
					{
						double pre = Convert.ToDouble(Oledbreader["pre_nright"].ToString());
						double add = Convert.ToDouble(Oledbreader["adds"].ToString());
						double sal = Convert.ToDouble(Oledbreader["sprice"].ToString());
						double total2 = Convert.ToDouble(Oledbreader["total"].ToString());
						// Closing balance = opening + added - settled. Example: pre 1000, add 500,
						// sal 300 gives 1200.
						double total = pre + add - sal;
						// final_nright is this closing balance minus the B3/S3 total. With total
						// 1100 in the example above it is 100.
						total2 = total - total2;
						// Offices with no opening, added or settled amount are skipped and do not
						// count toward any total.
						if (pre != 0.0 || add != 0.0 || sal != 0.0)
						{
							// A change of user number closes the previous user's group with a
							// subtotal row. This needs each user's rows to arrive one after
							// another.
							if (Operators.CompareString(prs, "", false) != 0 && Operators.CompareString(prs, Oledbreader["unum"].ToString(), false) != 0)
							{
								Row = dt.NewRow();
								// RowError tags summary rows: "1" for a user subtotal, "11" for
								// the grand total.
								Row.RowError = "1";
								Row["uname"] = "(소계)";
								Row["pre_price"] = com_clong(finalpre.ToString(), true);
								Row["sale_price"] = com_clong(finalsal.ToString(), true);
								Row["nright_price"] = com_clong(finalsup.ToString(), true);
								Row["all_nright"] = com_clong(finaltotal.ToString(), true);
								dt.Rows.Add(Row);
								finalpre = 0.0;
								finalsal = 0.0;
								finalsup = 0.0;
								finaltotal = 0.0;
							}
							Row = dt.NewRow();
							// User code and name are filled only on the first row of each user.
							if (Operators.CompareString(prs, Oledbreader["unum"].ToString(), false) != 0)
							{
								Row["ucode"] = Oledbreader["ucode"];
								Row["uname"] = Oledbreader["uname"];
								prs = Oledbreader["unum"].ToString();
							}
							Row["ocode"] = Oledbreader["ocode"];
							Row["onames"] = Oledbreader["onames"];
							Row["pre_price"] = com_clong(pre.ToString(), true);
							Row["sale_price"] = com_clong(add.ToString(), true);
							Row["nright_price"] = com_clong(sal.ToString(), true);
							Row["all_nright"] = com_clong(total.ToString(), true);
							Row["final_nright"] = com_clong(total2.ToString(), true);
							dt.Rows.Add(Row);
							finalpre += pre;
							finalsal += add;
							finalsup += sal;
							finaltotal += total;
							// The second set of sums is never reset, so it accumulates the grand
							// total over all users. Neither set sums final_nright.
							finalpre2 += pre;
							finalsal2 += add;
							finalsup2 += sal;
							finaltotal2 += total;
						}
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
				Oledbreader.Close();
				// The last user's subtotal and the grand total are added only when some row was
				// written; an empty result stays empty.
				if (dt.Rows.Count != 0)
				{
					Row = dt.NewRow();
					Row.RowError = "1";
					Row["uname"] = "(소계)";
					Row["pre_price"] = com_clong(finalpre.ToString(), true);
					Row["sale_price"] = com_clong(finalsal.ToString(), true);
					Row["nright_price"] = com_clong(finalsup.ToString(), true);
					Row["all_nright"] = com_clong(finaltotal.ToString(), true);
					dt.Rows.Add(Row);
					Row = dt.NewRow();
					// The grand total row uses the "11" tag so it can be told apart from
					// subtotals.
					Row.RowError = "11";
					Row["uname"] = "(누계)";
					Row["pre_price"] = com_clong(finalpre2.ToString(), true);
					Row["sale_price"] = com_clong(finalsal2.ToString(), true);
					Row["nright_price"] = com_clong(finalsup2.ToString(), true);
					Row["all_nright"] = com_clong(finaltotal2.ToString(), true);
					dt.Rows.Add(Row);
				}
			}
			catch (Exception ex2)
			{
				exception(ex2.ToString());
			}
			return dt;
		}
	}
}
