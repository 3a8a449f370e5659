/*
 * Builds the tax-invoice summary and detail tables and supplies the number formatting and error
 * logging they use. Db_tax_sum and Db_tax_list both rebuild the shared dt table, run one Access
 * SQL query through the shared Oledbcomm/Oledbreader pair, and turn each row into strings
 * formatted by com_clong. Db_tax_list appends daily, monthly and grand-total rows through
 * Db_tax_list_statement, which writes into the same dt, so dt must be rebuilt before that helper
 * is called. Any caught exception is appended to err.log by exception() instead of being rethrown,
 * so callers still get back whatever rows were built.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;

namespace selvalin
{
	public partial class DBCONN3
	{
		/// <summary>
		/// Returns one row per office that has any matching records in the date range, plus a
		/// closing total row. After the increment, input "1" selects BuySell rows with atype 2,
		/// input "0" selects New_tax rows with atype 1, and any other number selects New_tax rows
		/// with atype 2. A tax_type of 0 keeps rows whose option column is not 3, and any other
		/// value keeps only option 3.
		/// </summary>
		public System.Data.DataTable Db_tax_sum(string date_start, string date_end, string types, int tax_type)
		{
			xml_load();
			// types is shifted up by one here, so every later comparison uses the shifted value,
			// not the caller's value.
			types = (Convert.ToInt32(types) + 1).ToString();

			DataRow dr;
			string sql = "";
			long s1 = 0;
			long s2 = 0;
			long s3 = 0;
			
			string amo_opt = "";
			DateTime a1 = Convert.ToDateTime(date_start);
			DateTime a2 = Convert.ToDateTime(date_end);

			// Reversed bounds are swapped, so a start after the end still gives a valid BETWEEN
			// range.
			if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
			{
				a1 = Convert.ToDateTime(date_end);
				a2 = Convert.ToDateTime(date_start);
			}

			try
			{
				// dt is the shared field returned at the end, so each call replaces any table from
				// an earlier call.
				dt = new DataTable("final");
				dt.Columns.Add("o_code");
				dt.Columns.Add("o_name");
				dt.Columns.Add("oner_name");
				dt.Columns.Add("o_number");
				dt.Columns.Add("counts");
				dt.Columns.Add("supply");
				dt.Columns.Add("tax");

				if (Convert.ToInt32(types) == 2)
				{
					if (tax_type == 0)
						amo_opt = "amount_option <> 3";
					else
						amo_opt = "amount_option=3";

					// The LEFT OUTER JOIN keeps every office, and IIf(IsNull(...),0,...) turns
					// offices with no matching rows into zeros. Those rows are then dropped by the
					// all-zero check below.
					sql = "SELECT o.num,o.ocode,o.onames,o.oname,o.oserial,IIf(IsNull(bs.co),0,Format(bs.co,0)) AS s1,IIf(IsNull(bs.sp),0,Format(bs.sp,0)) AS s2, IIf(IsNull(bs.ap),0,Format(bs.ap,0)) AS s3 ";
					sql += "FROM (Office AS o LEFT OUTER JOIN(SELECT o_num,count(keyindex) AS co,sum(supply_price) AS sp,sum(amount_price) AS ap ";
					sql += "FROM BuySell AS bs WHERE atype=" + types + " and tax_out<>0 and " + amo_opt + " and (adate between cdate('" + make_start(a1, "day") + "') and cdate('" + make_end(a2, "day") + "')) GROUP BY o_num ) AS bs ON (o.num=bs.o_num))";
				}
				else if (Convert.ToInt32(types) == 1)
				{
					if (tax_type == 0)
						amo_opt = "tax_option <> 3";
					else
						amo_opt = "tax_option=3";

					sql = "SELECT o.num,o.ocode,o.onames,o.oname,o.oserial,IIf(IsNull(bs.co),0,Format(bs.co,0)) AS s1,IIf(IsNull(bs.sp),0,Format(bs.sp,0)) AS s2, IIf(IsNull(bs.ap),0,Format(bs.ap,0)) AS s3 FROM (Office AS o ";
					sql += "LEFT OUTER JOIN(SELECT o_num,count(tax_number) AS co,sum(supply_price) AS sp,sum(tax_price) AS ap FROM New_tax AS bs ";
					sql += "WHERE atype=1 and " + amo_opt + " and (pdate between cdate('" + make_start(a1, "day") + "') and cdate('" + make_end(a2, "day") + "')) GROUP BY o_num ) AS bs ON (o.num=bs.o_num))";
				}
				else
				{
					if (tax_type == 0)
						amo_opt = "tax_option <> 3";
					else
						amo_opt = "tax_option=3";

					sql = "SELECT o.num,o.ocode,o.onames,o.oname,o.oserial,IIf(IsNull(bs.co),0,Format(bs.co,0)) AS s1,IIf(IsNull(bs.sp),0,Format(bs.sp,0)) AS s2, IIf(IsNull(bs.ap),0,Format(bs.ap,0)) AS s3 FROM (Office AS o ";
					sql += "LEFT OUTER JOIN(SELECT o_num,count(tax_number) AS co,sum(supply_price) AS sp,sum(tax_price) AS ap FROM New_tax AS bs ";
					sql += "WHERE atype=2 and " + amo_opt + " and (pdate between cdate('" + make_start(a1, "day") + "') and cdate('" + make_end(a2, "day") + "')) GROUP BY o_num ) AS bs ON (o.num=bs.o_num))";
				}

				Oledbcomm.CommandText = sql;
				Oledbreader = Oledbcomm.ExecuteReader();

				while (Oledbreader.Read())
				{
					try
					{
						// A row is skipped only when count, supply and amount are all the literal
						// string "0", which is what the IIf branch yields for offices with no
						// records.
						if (!(Oledbreader["s1"].ToString() == "0" && Oledbreader["s2"].ToString() == "0" && Oledbreader["s3"].ToString() == "0"))
						{
							dr = dt.NewRow();
							dr["o_code"] = Oledbreader["ocode"].ToString();
							dr["o_name"] = Oledbreader["onames"];
							dr["oner_name"] = Oledbreader["oname"];
							dr["o_number"] = Oledbreader["oserial"];
							dr["counts"] = com_clong(Oledbreader["s1"].ToString(), true);
							dr["supply"] = com_clong(Oledbreader["s2"].ToString(), true);
							dr["tax"] = com_clong(Oledbreader["s3"].ToString(), true);
							dt.Rows.Add(dr);
							// The running totals are summed from the raw query values, not from
							// the comma-formatted cells, so the formatting never affects the sums.
							s1 = s1 + ConvertInt64(Oledbreader["s1"].ToString());
							s2 = s2 + ConvertInt64(Oledbreader["s2"].ToString());
							s3 = s3 + ConvertInt64(Oledbreader["s3"].ToString());

						}
					}
					catch (Exception ee)
					{
						exception(ee.ToString());
					}
				}
				Oledbreader.Close();
				// The total row is added only when at least one office row exists, so an empty
				// range returns a table with columns and no rows.
				if (dt.Rows.Count != 0)
				{
					dr = dt.NewRow();
					// RowError "1" marks this as a summary row; the same single-character marker
					// is used for daily totals in Db_tax_list.
					dr.RowError = "1";
					dr["o_number"] = "(누계)";
					dr["counts"] = com_clong(s1.ToString(), true);
					dr["supply"] = com_clong(s2.ToString(), true);
					dr["tax"] = com_clong(s3.ToString(), true);
					dt.Rows.Add(dr);
				}
			}
			catch (Exception ec)
			{
				exception(ec.ToString());
			}
			return dt;
		}
		/// <summary>
		/// Lists New_tax rows with atype 2 in date order, inserting a daily total whenever the day
		/// changes, a monthly total whenever the month changes, and a grand total at the end. When
		/// office1 is not empty, rows are kept only if the office code and name joined with a comma
		/// fall between office1 and office2.
		/// </summary>
		public System.Data.DataTable Db_tax_list(string date_start, string date_end, string office1,string office2)
		{
			xml_load();
			// DoEvents lets the UI process pending messages before the query runs.
			Application.DoEvents();

			try
			{
				DateTime a1 = Convert.ToDateTime(date_start);
				DateTime a2 = Convert.ToDateTime(date_end);

				if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
				{
					a1 = Convert.ToDateTime(date_end);
					a2 = Convert.ToDateTime(date_start);
				}

				dt = null;
				dt = new DataTable("all");
				dt.Columns.Add("pdate");
				dt.Columns.Add("number");
				dt.Columns.Add("ocode");
				dt.Columns.Add("onames");
				dt.Columns.Add("p1");
				dt.Columns.Add("p2");
				dt.Columns.Add("p3");
				DataRow dr;

				try
				{
					// Ordering by pdate is what makes the total breaks below correct, because each
					// day and month must arrive as one contiguous run.
					Oledbcomm.CommandText = "select pdate,tax_number,Office.ocode,New_tax.onames,supply_price,tax_price,total_price from New_tax LEFT OUTER JOIN Office ON New_tax.o_num=office.num where (pdate between cdate('" + make_start(a1, "day") + "') and cdate('" + make_end(a2, "day") + "')) and atype=2";
					if (office1 != "")
					{
						Oledbcomm.Parameters.Clear();
						Oledbcomm.Parameters.Add("@o1", office1);
						Oledbcomm.Parameters.Add("@o2", office2);
						Oledbcomm.CommandText += " and office.ocode+','+office.onames between @o1 AND @o2 ";
					}
					Oledbcomm.CommandText += " ORDER BY pdate,tax_number";
					Oledbreader = Oledbcomm.ExecuteReader();
				}
				catch (Exception ex)
				{
					exception(ex.ToString());
				}

				// Three accumulator levels are used: ssa* holds the current day, ms* the current
				// month and as* the grand total. Each level is flushed into the next one when its
				// period ends.
				string ttt = ""; //일계를 체크하기 위한 날짜
				string ttt2 = "";//월계를 체크하기 위한 날짜
				Int64 ssa1 = 0;
				Int64 ssa2 = 0;
				Int64 ssa3 = 0;

				Int64 ms1 = 0;
				Int64 ms2 = 0;
				Int64 ms3 = 0;

				Int64 as1 = 0;
				Int64 as2 = 0;
				Int64 as3 = 0;


				while (Oledbreader.Read())
				{
					try
					{
						dr = dt.NewRow();
						Int64 st1 = 0, st2 = 0, st3 = 0;
						st3 = ConvertInt64(Oledbreader["supply_price"].ToString());
						st2 = ConvertInt64(Oledbreader["tax_price"].ToString());
						st1 = ConvertInt64(Oledbreader["total_price"].ToString());
						dr["p1"] = com_clong(st3.ToString(), true);
						dr["p2"] = com_clong(st2.ToString(), true);
						dr["p3"] = com_clong(st1.ToString(), true);
						dr["ocode"] = Oledbreader["ocode"];
						dr["onames"] = Oledbreader["onames"];
						// The "u" format starts with yyyy-MM-dd, so its first 10 characters give
						// the day key and its first 7 characters give the year-month key used at
						// the month check.
						dr["pdate"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
						dr["number"] = Oledbreader["tax_number"];

						//일자 합계구하기
						if (ttt != "")
						{
							// The day check runs before the month check. A month change is always
							// also a day change, so the last day's sum reaches ms* before the
							// monthly row is written. For example, two rows on one day with
							// supplies 100 and 200 flush a daily supply of 300 into the month.
							if (ttt != Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10))
							{
								Db_tax_list_statement(ttt, ssa1, ssa2, ssa3, "일계");

								ms1 += ssa1;
								ms2 += ssa2;
								ms3 += ssa3;

								ssa3 = 0;
								ssa2 = 0;
								ssa1 = 0;
							}
						}
						if (ttt2 != "")
						{
							if (ttt2 != Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7))
							{
								Db_tax_list_statement(ttt2, ms1, ms2, ms3, "월계");

								as1 += ms1;
								as2 += ms2;
								as3 += ms3;

								ms3 = 0;
								ms2 = 0;
								ms1 = 0;
							}
						}


						// The keys and accumulators are updated only after any break rows are
						// written, so the current row counts toward the new period, not the one
						// just closed.
						ttt = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
						ttt2 = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 7);
						ssa1 += st3;
						ssa2 += st2;
						ssa3 += st1;

						dt.Rows.Add(dr);
					}
					catch (Exception ees)
					{
						exception(ees.ToString());
					}
				}
				Oledbreader.Close();

				// After the loop, the final day and month are still open, so they are flushed here
				// in the same order, followed by the grand total. This runs only if any detail row
				// was added.
				if (dt.Rows.Count != 0)
				{
					//일계 출력
					Db_tax_list_statement(ttt, ssa1, ssa2, ssa3, "일계");

					ms1 += ssa1;
					ms2 += ssa2;
					ms3 += ssa3;

					ssa3 = 0;
					ssa2 = 0;
					ssa1 = 0;
					//월계 출력
					Db_tax_list_statement(ttt2, ms1, ms2, ms3, "월계");

					as1 += ms1;
					as2 += ms2;
					as3 += ms3;

					ms3 = 0;
					ms2 = 0;
					ms1 = 0;

					Db_tax_list_statement("", as1, as2, as3, "누계");
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}

			return dt;
		}
		/// <summary>
		/// Appends one summary row to the shared dt. RowError is set to "1", "11" or "111" for
		/// daily, monthly and grand totals, so the marker length gives the level. The label is
		/// shown in onames, with the period key added when date is not empty.
		/// </summary>
		private void Db_tax_list_statement(string date, Int64 supply, Int64 tax, Int64 total, string type)
		{
			try
			{
				DataRow dr = dt.NewRow();
				if (type == "일계")
					dr.RowError = "1";
				else if (type == "월계")
					dr.RowError = "11";
				else if (type == "누계")
					dr.RowError = "111";

				if (date == "")
					dr["onames"] = "(" + type + ")";
				else
				{
					dr["onames"] = "(" + type + ":" + date + ")";
				}
				dr["p1"] = com_clong(supply.ToString(), true);
				dr["p2"] = com_clong(tax.ToString(), true);
				dr["p3"] = com_clong(total.ToString(), true);

				dt.Rows.Add(dr);
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}
		/// <summary>
		/// Empty text gives 0. Whole-number text is parsed directly. Text with a fraction falls
		/// back through double, which rounds to the nearest whole number with ties going to even,
		/// so "12.7" gives 13 and "12.5" gives 12. Text that is not a number throws from the
		/// fallback.
		/// </summary>
		public long ConvertInt64(string aaa)
		{
			if (aaa == "")
			{
				return 0;
			}
			else
			{
				try
				{
					return Convert.ToInt64(aaa);
				}
				catch
				{
					return Convert.ToInt64(Convert.ToDouble(aaa));
				}
			}
		}
		/// <summary>
		/// Values outside the long range and NaN make Convert throw, which is caught here, so the
		/// result is 0.
		/// </summary>
		public long ConvertInt64(double aaa)
		{
			try
			{
				return Convert.ToInt64(aaa);
			}
			catch
			{
			}
			return 0;
		}
		/// <summary>
		/// null (whose ToString throws) and text with a fraction such as "12.5" both end in the
		/// catch and give 0, unlike the string overload.
		/// </summary>
		public long ConvertInt64(object aaa)
		{
			try
			{
				return Convert.ToInt64(aaa.ToString());
			}
			catch
			{
			}
			return 0;
		}
		//------------------------------------------------------------------------------
		// 명   칭 : com(string str, bool com, string type)
		// 기   능 : 표시자리수에 맞추서 반올림또는버림 하고 ","를 붙여서 리턴해준다
		// 입   력 : str : 문자열 , type : 어떤타입의 자리수인지( 단가 또는 수량 )
		// 출   력 : string반환
		//------------------------------------------------------------------------------

		public string com(string str, bool com, string type)
		{
			// The price or unit settings give the number of digits and the rounding mode. Any
			// other type keeps 0 digits and mode 0, the round-up branch.
			int num = 0;
			int pro = 0;
			if (type == "price")
			{
				num = p_num;
				pro = p_pro;
			}
			else if (type == "unit")
			{
				num = u_num;
				pro = u_pro;
			}
			if (pro == 3)
			{
				pro = 1;//버림일때 반올림
			}

			if (str == null || str == "" || str == "NaN")
			{
				str = "0";
			}

			try
			{
				string[] arrs = str.Split(new Char[] { '.' });

				if (arrs.Length == 1)//소숫점이없다면
				{
					if (com)
					{
						if (num == 0)
						{
							// The regex puts a comma at each position that has a digit before it
							// and a multiple of three digits after it, so "1234567" becomes
							// "1,234,567".
							return Regex.Replace(arrs[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
						}
						else
						{
							// ".".PadRight(num + 1, '0') gives a point followed by num zeros, so
							// with num 2, "1234" becomes "1,234.00".
							return Regex.Replace(arrs[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ".".PadRight(num + 1, '0');
						}
					}
					else
					{
						if (num == 0)
						{
							return arrs[0];
						}
						else
						{
							return arrs[0] + ".".PadRight(num + 1, '0');
						}
					}
				}
				else//소숫점이 있다면
				{
					// A fraction no longer than num is padded with zeros, not rounded. With num 2,
					// "1234.5" becomes "1,234.50".
					if (arrs[1].Length <= num)
					{
						if (com)
						{
							return Regex.Replace(arrs[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + arrs[1].PadRight(num, '0');
						}
						else
						{
							return arrs[0] + "." + arrs[1].PadRight(num, '0');
						}
					}
					else
					{
						if (pro == 0)//올림
						{
							str = Mathup(str, num);
						}
						else if (pro == 1)//반올림
						{
							str = Roundup(str, num);
						}
						else if (pro == 2)//버림
						{
							if (num == 0)
							{
								str = arrs[0];
							}
							else
							{
								// Truncation keeps the first num fraction digits, so with num 2,
								// "1234.567" becomes "1234.56".
								str = arrs[0] + "." + arrs[1].Substring(0, num);
							}
						}

						if (com)
						{
							if (str.Split(new Char[] { '.' }).Length == 1)
							{
								return Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
							}
							else
							{
								return Regex.Replace(str.Split(new Char[] { '.' })[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + str.Split(new Char[] { '.' })[1];
							}
						}
						else
						{
							if (str.Split(new Char[] { '.' }).Length == 1)
							{
								return str;
							}
							else
							{
								return str.Split(new Char[] { '.' })[0] + "." + str.Split(new Char[] { '.' })[1];
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}

			return str;
		}
		//------------------------------------------------------------------------------
		// 명   칭 : Roundup(string value, int digits)
		// 기   능 : 반올림
		// 입   력 : value 입력값(문자열), digits(반올림할 소숫점 자리수)
		// 출   력 : string(반환값)
		//------------------------------------------------------------------------------
		private string Roundup(string value, int digits)
		{
			// Rounds half away from zero in decimal arithmetic. With digits 2, 2.345 becomes 234.5
			// + 0.5, which floors to 235, giving 2.35; -2.345 gives -2.35. If conversion fails,
			// the input text is returned unchanged.
			decimal aValue_db;
			int sign;
			decimal pow;
			decimal powResult;
			string returnValue;

			try
			{
				aValue_db = System.Convert.ToDecimal(System.Convert.ToDouble(value));
				sign = System.Math.Sign(aValue_db);

				pow = System.Convert.ToDecimal(System.Math.Pow(10, digits));
				powResult = System.Math.Floor((System.Math.Abs(aValue_db) * pow) + 0.5m);
				returnValue = ((sign * powResult) / pow).ToString();
			}
			catch
			{
				returnValue = value;
			}

			return returnValue;
		}
		private string Mathup(string value, int digits)
		{
			// Scales by 10^digits, adds 0.9 and floors, then reapplies the sign. With digits 1,
			// 1.23 becomes 12.3 + 0.9 = 13.2, which floors to 13, giving 1.3, while 1.205 becomes
			// 12.95, giving 1.2. If conversion fails, the input text is returned unchanged.
			double aValue_db;
			int sign;
			double pow;
			double powResult;
			string returnValue;

			try
			{
				aValue_db = System.Convert.ToDouble(value);
				sign = System.Math.Sign(aValue_db);

				pow = System.Math.Pow(10, digits);
				powResult = System.Math.Floor((System.Math.Abs(aValue_db) * pow) + 0.9);
				returnValue = ((sign * powResult) / pow).ToString();
			}
			catch
			{
				returnValue = value;
			}

			return returnValue;
		}
		//------------------------------------------------------------------------------
		// 명   칭 : com_clong(string price)
		// 기   능 : 출력될 가격자리수에 맡쳐서 출력
		// 입   력 : string price : 가격, boolean com : 천단위로 짜르기
		// 출   력 : string
		//------------------------------------------------------------------------------
		private string com_clong(string aa, bool com)
		{
			// Blank or whitespace-only text is returned as it is, without formatting.
			if (aa.Trim() == "")
				return aa;
			try
			{
				if (com)
				{
					// The value is rounded to a whole number and then grouped by thousands, so
					// "1234567.5" becomes "1,234,568".
					return Regex.Replace(Roundup(aa, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
				}
				else
				{
					return Mathup(aa, 0);//올림
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			return aa;
		}
		//------------------------------------------------------------------------------
		// 명   칭 : decom(string str)
		// 기   능 : ","를제거한다
		// 입   력 : str문자열  
		// 출   력 : string반환
		//------------------------------------------------------------------------------
		public string decom(string str)
		{
			// Removes the thousands separators added by com and com_clong, so the text can be
			// parsed as a number again.
			return str.Replace(",", "");
		}

		//------------------------------------------------------------------------------
		// 명   칭 : exception(string ee)
		// 기   능 : 예외상황 발생시 err.log파일에다가 텍스트를 기록한다
		// 입   력 : ee 예외 텍스트 
		//------------------------------------------------------------------------------
		private void exception(string ee)
		{

			// The log is a DataSet saved as XML. Each call reads the existing file, appends one
			// row holding the current time and the text, and writes the whole file back. Any
			// failure is swallowed, so logging never throws to the caller.
			try
			{
				DataSet DS = new DataSet();
				if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
					DS.ReadXml(Application.StartupPath + "\\" + @"err.log");
				if (!DS.Tables.Contains("log"))
				{
					DS.Tables.Add("log");
				}
				if (!DS.Tables["log"].Columns.Contains("list"))
				{
					DS.Tables["log"].Columns.Add("list");
				}
				DataRow dr = DS.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				DS.Tables["log"].Rows.Add(dr);
				DS.WriteXml(Application.StartupPath + "\\" + @"err.log");
			}
			catch
			{

			}
		}
	}
}
