/*
 * Helper routines for DBCONN2: rounding numeric strings and adding thousands separators,
 * converting to long with 0 as the fallback, mapping type codes to labels, and finding period
 * bounds. make_start and make_end take a date and a period key and return the first moment or the
 * 23:59:59 end of that day, month, quarter, half or year. Several methods catch their own
 * exceptions and pass the text to exception, which appends it to err.log. Callers then get the
 * input or a default back instead of an error.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace selvalin
{
	/// <summary>
	/// 이지판매관리 Database Control Class
	/// </summary>
	public partial class DBCONN2
	{

		/// <summary>
		/// Rounds the magnitude up at the given number of digits, then restores the sign. For
		/// "1.23" with 1 digit: 12.3+0.9=13.2, floor 13, giving 1.3. For "1.201": 12.01+0.9=12.91,
		/// floor 12, giving 1.2.
		/// </summary>
		private string Mathup(string value,int digits) {
			string result="";
			try {
				double dValue=System.Convert.ToDouble(value);
				int Sign=System.Math.Sign(dValue);
				double aa=System.Math.Pow(10,digits);
				double dValueRoundUp=System.Math.Floor((System.Math.Abs(dValue)*aa+0.9));
				result=((((double)Sign)*dValueRoundUp)/((double)aa)).ToString();
			}
			catch {
				// Input that does not parse as a number is returned unchanged.
				result=value;
			}
			return result; 
		}
		internal string com_clong(string aa,bool com) {
			// Blank or whitespace-only text is returned as it is, without rounding.
			if(aa.Trim()=="") return aa;
			try {
                if (com) {
                    // The lookahead matches between digits wherever a multiple of three digits
                    // remains before the end, so "1234567" becomes "1,234,567".
                    return System.Text.RegularExpressions.Regex.Replace(Roundup(aa, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
                }
				else {
					return Roundup(aa,0);
				}
			}
			catch(Exception b) {
				exception(b.ToString());
			}
			return aa;
		}
		/// <summary>
		/// Undoes the separators that com_clong adds.
		/// </summary>
		public string decom(string str) {
			return str.Replace(",","");
		}
		private System.DateTime c_start_time(System.DateTime date) {
			try {
				// Subtracting the current hour, minute and second moves the date to 00:00:00 of
				// the same day.
				date = date.AddHours(-date.Hour);
				date = date.AddMinutes(-date.Minute);
				date = date.AddSeconds(-date.Second);
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return date;
		}
		private System.DateTime c_end_time(System.DateTime date) {
			try {
				date = date.AddHours(23-date.Hour);
				date = date.AddMinutes(59-date.Minute);
				date = date.AddSeconds(59-date.Second);
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return date;
		}
		private System.DateTime c_end_month(System.DateTime date) {
			try {
				// Moves the date to December of the same year, keeping the day where that month
				// allows it.
				date = date.AddMonths(12-date.Month);
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return date;
		}
		private System.DateTime c_end_day(System.DateTime date) {
			try {
				// Goes back to day 1 before adding a month. AddMonths clamps the day, so 31 Jan
				// plus one month would land on 28 Feb, and minus one day would then give 27 Feb.
				// The actual sequence for 10 Feb 2023 is 1 Feb, then 1 Mar, then 28 Feb.
				date = date.AddDays(-(date.Day-1));
				date=date.AddMonths(1);
				date=date.AddDays(-1);
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return date;
		}
		public System.DateTime make_start(System.DateTime date,string str) {
			try {
				// Keys must match exactly, including "quater". Any other key returns the date
				// unchanged.
				if(str=="year") {
					date = date.AddMonths(-(date.Month-1));
					date = date.AddDays(-(date.Day-1));
					date = c_start_time(date);
				}
				else if(str=="month") {
					date = date.AddDays(-(date.Day-1));
					date = c_start_time(date);
				}
				else if(str=="half") {
					if(date.Month<7) {
						// The date string is parsed with Convert.ToDateTime, so it depends on the
						// current culture accepting the yyyy-MM-dd form.
						date=System.Convert.ToDateTime(date.Year+"-01-01");
					}
					else if(6<date.Month) {
						date=System.Convert.ToDateTime(date.Year+"-07-01");
					}
					date = c_start_time(date);
				}
				else if(str=="quater") {
					if(date.Month<4) {
						date=System.Convert.ToDateTime(date.Year+"-01-01");
					}
					else if(3<date.Month && date.Month<7) {
						date=System.Convert.ToDateTime(date.Year+"-04-01");
					}
					else if(6<date.Month && date.Month<10) {
						date=System.Convert.ToDateTime(date.Year+"-07-01");
					}
					else if(9<date.Month && date.Month<13) {
						date=System.Convert.ToDateTime(date.Year+"-10-01");
					}
					date = c_start_time(date);
				}
				else if(str=="day") {
					date = c_start_time(date);
				}
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return date;
		}
		public System.DateTime make_end(System.DateTime date,string str) {
			try {
				if(str=="year") {
					// The order matters: jump to December, then to its last day, then to 23:59:59,
					// which gives 31 Dec 23:59:59.
					date = c_end_month(date);
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if(str=="month") {
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if(str=="half") {
					if(date.Month<7) {
						// Sets the first of the period's last month, so c_end_day then yields that
						// month's final day, for example 30 Jun.
						date=System.Convert.ToDateTime(date.Year+"-06-01");
					}
					else if(6<date.Month) {
						date=System.Convert.ToDateTime(date.Year+"-12-01");
					}
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if(str=="quater") {
					if(date.Month<4) {
						date=System.Convert.ToDateTime(date.Year+"-03-01");
					}
					else if(3<date.Month && date.Month<7) {
						date=System.Convert.ToDateTime(date.Year+"-06-01");
					}
					else if(6<date.Month && date.Month<10) {
						date=System.Convert.ToDateTime(date.Year+"-09-01");
					}
					else if(9<date.Month && date.Month<13) {
						date=System.Convert.ToDateTime(date.Year+"-12-01");
					}
					date = c_end_day(date);
					date = c_end_time(date);
				}
				else if(str=="day") {
					date = c_end_time(date);
				}
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return date;
		}
		/// <summary>
		/// Maps codes "1" to "12" to display labels. Codes 3–6 and 9–12 share labels pairwise. Any
		/// other code gives "".
		/// </summary>
		public string Convert_type2(string str) {
			try {
				if(str=="1") {
					return "매출";
				}
				else if(str=="2") {
					return "반품출";
				}
				else if(str=="3") {
					return "기증";
				}
				else if(str=="4") {
					return "대여";
				}
				else if(str=="5") {
					return "샘플";
				}
				else if(str=="6") {
					return "지원";
				}
				else if(str=="7") {
					return "매입";
				}
				else if(str=="8") {
					return "반품입";
				}
				else if(str=="9") {
					return "기증";
				}
				else if(str=="10") {
					return "대여";
				}
				else if(str=="11") {
					return "샘플";
				}
				else if(str=="12") {
					return "지원";
				}
			}
			catch(Exception bb) {
				exception(bb.ToString());
			}
			return "";
		}
		public long ConvertInt64(string aaa) {
			// Empty or non-numeric text gives 0. Integer text is parsed directly. Decimal text
			// goes through double, and Convert.ToInt64 rounds it to the nearest even integer, so
			// "2.5" becomes 2 and "3.5" becomes 4.
			if(aaa=="") return 0;
			try {
				System.Convert.ToDouble(aaa);
			}
			catch {
				return 0;
			}
			try {
				return System.Convert.ToInt64(aaa);
			}
			catch {
				return System.Convert.ToInt64(System.Convert.ToDouble(aaa));
			}
		}
		public long ConvertInt64(double aaa) {
			try {
				// NaN or a value outside the long range ends in the catch and returns 0.
				return System.Convert.ToInt64(aaa);
			}
			catch {
			}
			return 0;
		}
		public long ConvertInt64(object aaa) {
			try {
				// Only integer text converts. "12.5" or a null argument ends in the catch and
				// returns 0.
				return System.Convert.ToInt64(aaa.ToString());
			}
			catch {
			}
			return 0;
		}
		/// <summary>
		/// Reads the whole err.log as a DataSet, adds a row with the current time and the message,
		/// and rewrites the file. Any failure here is swallowed, so logging never throws back into
		/// the caller.
		/// </summary>
		private void exception(string ee) {
			try {
				System.Data.DataSet vvv = new System.Data.DataSet();
				if(new System.IO.FileInfo(Application.StartupPath+"\\err.log").Exists) {
					vvv.ReadXml(Application.StartupPath+"\\err.log");
				}
				if(!vvv.Tables.Contains("log")) {
					vvv.Tables.Add("log");
				}
				if(!vvv.Tables["log"].Columns.Contains("list")) {
					vvv.Tables["log"].Columns.Add("list");
				}
				System.Data.DataRow bbb = vvv.Tables["log"].NewRow();
				bbb["list"] = System.DateTime.Now.ToString()+"\n"+ee;
				vvv.Tables["log"].Rows.Add(bbb);
				vvv.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch {
			}
		}
	}
}
