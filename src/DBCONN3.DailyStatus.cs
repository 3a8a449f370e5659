/*
 * Builds per-date summary figures and detail tables from an OLE DB database. Each method parses
 * the date string with Convert.ToDateTime and passes it to make_start and make_end (Db_etc_data
 * uses only make_end) with "day" to bound its queries. Every query runs through the shared
 * Oledbcomm command and is read through the shared Oledbreader field, which is closed before the
 * command is reused. The summary methods turn SUM and COUNT results into numbers, often netting
 * one query's sum against a second, and return them as string arrays prefilled with "0". The
 * detail methods fill a new DataTable row by row, and exceptions are caught and handed to
 * exception rather than rethrown.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// provide method for database controll
	/// </summary>
	public partial class DBCONN3
	{
		/// <summary>
		/// ³¯Â¥¿¡ µû¸¥ ¸ÅÃâ Çö¿ì(¸ÅÃâÀÚ·á, ¹Ì¼öÀÚ·á)
		/// </summary>
		public string[] Db_right_status(string date)
		{
			// Prefilled with "0" so that if parsing or any query throws before the final
			// assignments, the caller still gets four parseable zero totals.
			string[] result = {"0", "0", "0", "0"};
			
			// Each total comes from a pair of queries: the first assigns a sum and the second
			// subtracts another. The pairs must stay in this order, because running the assigning
			// query second would overwrite the subtraction.
			long price_call = 0, price_out_call = 0, price_return = 0, price_out_return = 0;
			// A bad date string makes Convert.ToDateTime throw a FormatException inside this
			// block. The outer catch reports it and leaves result at its zeros.
			try
			{
				// [1]'¸ÅÃâ±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				this.Oledbcomm.CommandText += "(call_type=1)";
			
				// The reader lives in the shared Oledbreader field, so it has to be closed before
				// CommandText is replaced and the command is executed again.
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						// SUM over no matching rows yields NULL, which arrives as DBNull whose
						// ToString is empty. The check therefore leaves price_call at 0 rather
						// than handing an empty string to ConvertInt64. A failed conversion is
						// caught for that row and reported, and the loop carries on.
						if(this.Oledbreader["price"].ToString() != "")
							price_call = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [2]'¸ÅÃâ±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				// Subtracts the call_type 2 sum from the call_type 1 sum. For example, 50000 -
				// 12000 gives price_call 38000. If the first sum was NULL, price_call becomes
				// -12000.
				this.Oledbcomm.CommandText += "(call_type=2)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_call -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();
				// [3]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				// price_out_call is the call_type 13 sum minus the call_type 14 sum, using the
				// same assign-then-subtract order.
				this.Oledbcomm.CommandText += "(call_type=13)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_out_call = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [4]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				this.Oledbcomm.CommandText += "(call_type=14)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_out_call -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	
				// [5]'¹Ý³³±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				// price_return nets the call_type 31 sum against the call_type 32 sum that
				// follows.
				this.Oledbcomm.CommandText += "(call_type=31)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_return = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [6]'¹Ý³³±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				this.Oledbcomm.CommandText += "(call_type=32)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_return -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [7]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				this.Oledbcomm.CommandText += "(call_type=21)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_out_return = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [8]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=3 and (cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')) and ";
				// The OR sits inside parentheses so that the atype and date filters apply to both
				// call_type 22 and 23. price_out_return ends up as the call_type 21 sum minus
				// their combined sum.
				this.Oledbcomm.CommandText += "(call_type=22 or call_type=23)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							price_out_return -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// The slots take the four net totals in the order the pairs were run.
				result[0] = price_call.ToString();
				result[1] = price_out_call.ToString();
				result[2] = price_return.ToString();
				result[3] = price_out_return.ToString();
			}
			catch(Exception ex){exception(ex.ToString());}

			// The array is filled only at the end, so a failure in any later query leaves all four
			// slots at "0", not just the affected one.
			return result;
		}

		/// <summary>
		/// ³¯Â¥¿¡ µû¸¥ ¸ÅÀÔ Çö¿ì(¸ÅÀÔÀÚ·á, ¹Ì¼öÀÚ·á)
		/// </summary>
		public string[] Db_buy_status(string date)
		{
			// The slots receive the BuySell row count, its total, buy_price and wages_price. All
			// four stay "0" if anything throws before the end.
			string[] result = {"0", "0", "0", "0"};
			
			long num_price = 0, total_price = 0, buy_price = 0, wages_price = 0;
			try
			{
				// [1]ÀÏÀÚ¿¡ µû¸¥ ÃÑ ÇÕ°è
				this.Oledbcomm.CommandText = "select count(*),sum(total_price) as price from BuySell where atype=1 and adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')";
			   // Returns one row with the count of BuySell rows with atype 1 in the range at index
			   // 0 and their total_price sum as price. COUNT is never NULL, but the sum is NULL
			   // when nothing matches, which the empty-string check absorbs.
			   this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader[0].ToString() != "")
							num_price = ConvertInt64(this.Oledbreader[0].ToString());

						if(this.Oledbreader["price"].ToString() != "")
							total_price = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [3]'¸ÅÂÊÃÑ¾×'À» ¸ðµÎ ÇÕ¼ÓÇÑ´Ù.
				// ¸ÅÃâ±Ý, ¹Ì¼öÀÚ·áÀÇ ¸ðµç ¹Ýº¹µÈ ±ÝÀ¸·Î ÇÕ¼ºÇÔ
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=1 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				// wages_price starts as the sum of call_types 2, 14, 22, 23 and 32 for Call rows
				// with atype 1. The next query subtracts the sum of call_types 1, 13, 21 and 31,
				// so this one must run first.
				this.Oledbcomm.CommandText += "(call_type=2 or call_type=14 or call_type=22 or call_type=23 or call_type=32)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							wages_price = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// "³³ÀÖ´Â¾×"À» ¸ðµÎ ÇÕ¼ÓÇÑ´Ù.
				// ¸ÅÀÔ±Ý, ¹Ì¼öÀÚ·áÀÇ ¸ðµç ¹è½ÅµÈ ±ÝÀ¸·Î ÇÕ¼ºÇÔ
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=1 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				this.Oledbcomm.CommandText += "(call_type=1 or call_type=13 or call_type=21 or call_type=31)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							wages_price -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [4]¸ÅÂÊÃÑ¾×À» ¸ðµÎ ÇÕ¼ÓÇÑ´Ù.
				// ¸ÅÃâ±Ý, ¹Ì¼öÀÚ·áÀÇ ¸ðµç ¸ÅÃâµÈ ±ÝÀ¸·Î ÇÕ¼ºÇÔ
				
				buy_price = total_price - wages_price;
				// buy_price was derived as total_price minus the net wages_price. With total_price
				// 100000, a first Call sum of 30000 and a second of 10000, wages_price is 20000
				// and buy_price is 80000.
				result[0] = num_price.ToString();
				result[1] = total_price.ToString();
				result[2] = buy_price.ToString();
				result[3] = wages_price.ToString();
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}

		/// <summary>
		/// ³¯Â¥¿¡ µû¸¥ ¹ÝÃâ Çö¿ì(¹ÝÃâÀÚ·á, ¹Ì¼öÀÚ·á)
		/// </summary>
		public string[] Db_give_status(string date)
		{
			// Mirrors Db_right_status for Call rows with atype 4, but with each pair's roles
			// reversed. The call_type that Db_right_status assigns is the one subtracted here, and
			// vice versa.
			string[] result = {"0", "0", "0", "0"};

			long pcall = 0, pocall = 0, prtn = 0, poutrtn = 0;
			try
			{
				// [1]ÀÏÀÚ¿¡ µû¸¥'¸ÅÃâ±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				// pcall is the call_type 2 sum minus the call_type 1 sum. For example, 40000 -
				// 15000 gives 25000, and a NULL first sum leaves pcall at -15000.
				this.Oledbcomm.CommandText += "(call_type=2)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							pcall = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [2]'¸ÅÃâ±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				this.Oledbcomm.CommandText += "(call_type=1)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							pcall -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [3]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				// pocall starts from the call_type 14 sum, and the following query takes away the
				// call_type 13 sum.
				this.Oledbcomm.CommandText += "(call_type=14)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							pocall = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [4]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				this.Oledbcomm.CommandText += "(call_type=13)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							pocall -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	
				// [5]'¹Ý³³±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				// prtn starts from the call_type 32 sum, and the call_type 31 sum is subtracted
				// next.
				this.Oledbcomm.CommandText += "(call_type=32)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							prtn = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [6]'¹Ý³³±Ý'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				this.Oledbcomm.CommandText += "(call_type=31)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							prtn -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [7]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				// poutrtn starts from the combined call_type 22 and 23 sum. The following query
				// takes away the call_type 21 sum.
				this.Oledbcomm.CommandText += "(call_type=22 or call_type=23)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							poutrtn = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [8]'¹Ì¼öÀÚ·á'ÀÇ Çü½Ä¿¡ µû¸¥ ÃÑ ÇÕ°è 
				this.Oledbcomm.CommandText  = "select sum(call_price) as price from Call where atype=4 and cdate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "') and ";
				this.Oledbcomm.CommandText += "(call_type=21)";
				
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							poutrtn -= ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// The slots hold pcall, pocall, prtn and poutrtn in that order.
				result[0] = pcall.ToString();
				result[1] = pocall.ToString();
				result[2] = prtn.ToString();
				result[3] = poutrtn.ToString();
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}

		/// <summary>
		/// ÀÇ·Ê¿Í ±âÅ¸ ÃâÀÔ°í Çö¿ì
		/// </summary>
		public string[] Db_etc_inout_status(string date)
		{
			// output_data, input_data
			string[] result = {"0", "0"};

			// input comes from Inout rows with itype 1 and output from itype 2, yet the array
			// returns output first. Rows with iuact 6 are excluded from both sums.
			long output = 0, input = 0;
			try
			{
				// [1]ÀÇ·Ê »ç¿ë
				this.Oledbcomm.CommandText = "select sum(total_price) as price from Inout where atype=5 and itype=1 and not iuact=6 and ";
				// The date range filters on adate. The parentheses keep the whole BETWEEN clause
				// ANDed after the preceding conditions.
				this.Oledbcomm.CommandText += "(adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "'))";
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							input = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [2]°á¼³ ¹ÝÁö
				this.Oledbcomm.CommandText = "select sum(total_price) as price from Inout where atype=5 and itype=2 and not iuact=6 and ";
				this.Oledbcomm.CommandText += "(adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "'))";
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["price"].ToString() != "")
							output = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				result[0] = output.ToString();
				result[1] = input.ToString();
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}

		/// <summary>
		/// °ß¹Ø óÀÌ¹Ì Áã ¸ÅÃâÇöÈ²¿¡¼­ °ß¹Ø¼­ ÀÔ·Â ³»¿ª DB
		/// </summary>
		public string[] db_estimate_orders_data(string date)
		{
			// The slots hold the count and total_price sum for Orders with atype 2, then the same
			// pair for atype 1.
			string[] result = {"0", "0", "0", "0"};

			// price_y and price_n receive the COUNT values, and nprice_y and nprice_n receive the
			// sums.
			long price_y = 0, nprice_y = 0, price_n = 0, nprice_n = 0;
			try
			{
				// [1] °ß¹Ø¼­
				this.Oledbcomm.CommandText = "select count(*) as counts,sum(total_price) as price from Orders where atype=2 and adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')";
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						// The check reads the counts column by name but converts column 0; both
						// are the count(*) value. A day with no orders gives a count of 0 and a
						// NULL sum, which leaves nprice_y at 0.
						if(this.Oledbreader["counts"].ToString() != "")
							price_y = ConvertInt64(this.Oledbreader[0].ToString());

						if(this.Oledbreader["price"].ToString() != "")
							nprice_y = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// [2] ¹ßÁÖ¼­
				this.Oledbcomm.CommandText = "select count(*) as counts,sum(total_price) as price from Orders where atype=1 and adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')";
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["counts"].ToString() != "")
							price_n = ConvertInt64(this.Oledbreader[0].ToString());

						if(this.Oledbreader["price"].ToString() != "")
							nprice_n = ConvertInt64(this.Oledbreader["price"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				result[0] = price_y.ToString();
				result[1] = nprice_y.ToString();
				result[2] = price_n.ToString();
				result[3] = nprice_n.ToString();
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}

		/// <summary>
		/// ³¯Â¥º° ÀÚÀç°í å±â, instock, outstock
		/// </summary>
		public string[] Db_etc_data(string date)
		{
			string[] result = {"0", "0"}; // pr_item_price, buysell_price

			double pr_item_price = 0;
			long buysell_price = 0;

			
			try
			{
				// [1]¹®¼Æ¼° ºÒ·¯¿À°í 1³â Àü
				// ¸®½ºÆ®µÈ Àç°í¿¡ µû¸¥ ÃÑ ÇÕ°è
				this.Oledbcomm.CommandText  = "select SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(stock_price*unit*-1),stock_price*unit),0)) AS pre_stock1, ";
				this.Oledbcomm.CommandText += " SUM(IIF((atype in (2,6)),IIF((sub_type=8),(stock_price*unit*-1),stock_price*unit),0)) AS pre_stock2 from BuySell_Products where bsdate<cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')";
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["pre_stock1"].ToString() != "")
							pr_item_price  = Convert.ToDouble(this.Oledbreader["pre_stock1"].ToString());

						// For example, an atype 1 row with unit 5 and price 1000 plus an atype 1
						// row with sub_type 2, unit 2 and price 1000 give pre_stock1 3000. An
						// atype 2 row with unit 1 and price 1000 gives pre_stock2 1000, so
						// pr_item_price is 2000. If pre_stock1 is NULL, the subtraction starts
						// from 0.
						if(this.Oledbreader["pre_stock2"].ToString() != "")
							pr_item_price -= Convert.ToDouble(this.Oledbreader["pre_stock2"].ToString());
						
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	
				
				//[7]Ç¥±âÆÇÀÌ
				this.Oledbcomm.CommandText = "select count(num) as nums from Office where odate=cdate('"+ (make_end(Convert.ToDateTime(date),"day")).ToString().Substring(0,10) +"')";
				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						if(this.Oledbreader["nums"].ToString() != "")
							buysell_price = ConvertInt64(this.Oledbreader["nums"].ToString());
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();	

				// The double's default ToString is used, so a fractional total keeps its decimals
				// in the returned text.
				result[0] = pr_item_price.ToString();
				result[1] = buysell_price.ToString();
			
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}

		/// <summary>
		/// ÀÏÀÚº° ¸ÅÃâ»ó¼¼³»¿ª
		/// </summary>
		public DataTable Db_dailydetail_sale(string date)
		{
			// The columns are added without a type, so DataColumn gives each of them the string
			// type.
			DataTable result = new DataTable("sale");
			result.Columns.Add("ds_onames");
			result.Columns.Add("ds_total_price");
			result.Columns.Add("ds_right_price");
			result.Columns.Add("ds_nright_price");
			result.Columns.Add("ds_memo");

			try
			{
				// The LEFT JOIN keeps BuySell rows that have no matching Office. For those rows
				// onames comes back as DBNull and is stored as such in ds_onames.
				this.Oledbcomm.CommandText  = "select bs.o_num,bs.total_price,bs.right_price,bs.nright_price,bs.addinfo,os.onames from (BuySell AS bs ";
				this.Oledbcomm.CommandText += "LEFT JOIN Office AS os ON (bs.o_num=os.num)) ";
				this.Oledbcomm.CommandText += "where atype=2 and (bs.adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "'))";
				// Rows come back with the largest total_price first, and the table keeps that
				// order because rows are appended as they are read.
				this.Oledbcomm.CommandText += " order by bs.total_price DESC";

				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						// If any field assignment throws, Rows.Add is never reached, so that row
						// is reported and skipped while later rows are still read.
						DataRow drow = result.NewRow();
						
						drow["ds_onames"] = this.Oledbreader["onames"];
						drow["ds_total_price"] = com_clong(this.Oledbreader["total_price"].ToString(), true);
						drow["ds_right_price"] = com_clong(this.Oledbreader["right_price"].ToString(), true);
						drow["ds_nright_price"] = com_clong(this.Oledbreader["nright_price"].ToString(), true);
						drow["ds_memo"] = this.Oledbreader["addinfo"];

						result.Rows.Add(drow);
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();
			}
			catch(Exception ex){exception(ex.ToString());}

			// If the query fails, the table is returned with whatever rows were added before the
			// failure, possibly none, but it still carries its columns.
			return result;
		}

		/// <summary>
		/// ÀÏÀÚº° ¿öÃâ»ó¼¼³»¿ª
		/// </summary>
		public DataTable Db_dailydetail_right(string date)
		{
			// Same pattern as Db_dailydetail_sale, but over Supply rows with atype 3. Only the
			// total is kept, as right_price, and the column names have no prefix.
			DataTable result = new DataTable("right");
			result.Columns.Add("onames");
			result.Columns.Add("right_price");
			result.Columns.Add("memo");

			try
			{
				// The LEFT JOIN keeps Supply rows that have no Office match, and their onames cell
				// holds DBNull.
				this.Oledbcomm.CommandText  = "select su.o_num,su.total_price,su.addinfo,os.onames from (Supply AS su ";
				this.Oledbcomm.CommandText += "LEFT JOIN Office AS os ON(su.o_num=os.num)) ";
				this.Oledbcomm.CommandText += "where atype=3 and su.adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "')";
				this.Oledbcomm.CommandText += " order by su.total_price DESC";

				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					try
					{
						DataRow drow = result.NewRow();
						
						drow["onames"] = this.Oledbreader["onames"];
						drow["right_price"] = com_clong(this.Oledbreader["total_price"].ToString(), true);
						drow["memo"] = this.Oledbreader["addinfo"];

						result.Rows.Add(drow);
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}

		/// <summary>
		/// ÀÏÀÚº° ¸ÅÀÔ»ó¼¼³»¿ª
		/// </summary>
		public DataTable Db_daildetail_buy(string date)
		{
			// Same as Db_dailydetail_sale, except that it selects BuySell rows with atype 1 and
			// its columns carry a db_ prefix.
			DataTable result = new DataTable("buy");
			result.Columns.Add("db_onames");
			result.Columns.Add("db_total_price");
			result.Columns.Add("db_right_price");
			result.Columns.Add("db_nright_price");
			result.Columns.Add("db_memo");

			try
			{
				this.Oledbcomm.CommandText  = "select bs.o_num,bs.total_price,bs.right_price,bs.nright_price,bs.addinfo,os.onames from (BuySell AS bs ";
				this.Oledbcomm.CommandText += "LEFT JOIN Office AS os ON (bs.o_num=os.num)) ";
				this.Oledbcomm.CommandText += "where atype=1 and (bs.adate between cdate('" +make_start(Convert.ToDateTime(date), "day")+ "') and cdate('" +make_end(Convert.ToDateTime(date), "day")+ "'))";
				this.Oledbcomm.CommandText += " order by bs.total_price DESC";

				this.Oledbreader = this.Oledbcomm.ExecuteReader();
				while(this.Oledbreader.Read())
				{
					// As in the sale table, a row whose conversion throws is reported and left
					// out, and reading continues with the next row.
					try
					{
						DataRow drow = result.NewRow();
						
						drow["db_onames"] = this.Oledbreader["onames"];
						drow["db_total_price"] = com_clong(this.Oledbreader["total_price"].ToString(), true);
						drow["db_right_price"] = com_clong(this.Oledbreader["right_price"].ToString(), true);
						drow["db_nright_price"] = com_clong(this.Oledbreader["nright_price"].ToString(), true);
						drow["db_memo"] = this.Oledbreader["addinfo"];

						result.Rows.Add(drow);
					}
					catch(Exception ex){exception(ex.ToString());}
				}
				this.Oledbreader.Close();
			}
			catch(Exception ex){exception(ex.ToString());}

			return result;
		}
	}
}
