/*
 * Works out stock cost for products from their lots in BuySell_products and saves buy/sell and
 * order records, all through the one command, reader, adapter and dt table that DBCONN shares.
 * stack_price uses the stock field to pick a costing path. stack_price1 takes units out of the
 * open lots and returns the product's stored average price, while stack_price2 returns the
 * lot-weighted cost of the units it takes; average_move_price folds an incoming quantity into that
 * stored average. The buy/sell and order methods depend on the keyindex field: Db_orders_input
 * sets it from the new Appear_ord row, and the update, line, read and delete methods reuse it, so
 * it must be set before they run. Because one command and reader serve every query, readers are
 * closed and parameters cleared before the next command. Most methods log failures through
 * exception and return false, 0 or partly filled results instead of throwing.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace selvalin
{
	/// <summary>
	/// DBCONN 
	/// description: Database class.
	/// </summary>
	public partial class DBCONN
	{
		/// <summary>
		/// Blends an incoming quantity p_unit at price p_price into the product's stored average,
		/// (p_unit*p_price + last_price*stock on hand) / (p_unit + stock on hand), then saves it to
		/// Products.last_price and returns it. Example: 10 units on hand at 100 and 5 arriving at
		/// 130 give (650 + 1000) / 15 = 110.
		/// </summary>
		private double average_move_price(string _num, double p_unit, double p_price)
		{
			// Starts as the total cost of the incoming units only; the value of the stock on hand
			// is added below.
			double unit = p_price * p_unit;
			double last_price = 0;
			double remain_unit = 0;
			try
			{
				try
				{
					//calculate current stock 
					Oledbcomm.CommandText = "select sum(remain_unit) as unit from BuySell_products where atype in (1,7,93,99) and remain_unit>0 and p_num=" + _num;
					try
					{
						// An empty SUM comes back as DBNull, whose text is empty, so the
						// conversion throws and the stock on hand counts as 0.
						remain_unit=Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
					}
					catch{remain_unit=0;}
					Oledbcomm.CommandText = "select last_price from Products where num="+ _num;
					// A product with no readable last_price is priced at 0, so its stock on hand
					// adds quantity but no value to the average.
					try
					{
						last_price=Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
					}
					catch{last_price=0;}
					unit=unit+(last_price*remain_unit);
					p_unit=p_unit+remain_unit;
				}
				catch (Exception e)
				{
					exception(e.ToString());
				}
				// Runs after the inner block whether or not it failed; after an early failure,
				// p_unit is still the incoming quantity alone.
				unit=unit/p_unit;
				Oledbcomm.CommandText = "update Products set last_price="+unit+" where num="+_num;
				Oledbcomm.ExecuteNonQuery();
			}
			catch
			{
				// A failure in the division or the update is swallowed after the shared reader is
				// closed if it is open, and unit is still returned.
				if(!Oledbreader.IsClosed)
				{
					Oledbreader.Close();
				}
			}
			return unit;
		}
		//current stock price
		private double stack_price(string _num,double unit,bool run)
		{
			// A stock value of 1 gives the weighted lot cost from stack_price2; any other value
			// gives the stored average from stack_price1.
			if(stock==1) 
			{
				return stack_price2(_num,unit,run);
			}
			else	
			{
				return stack_price1(_num,unit,run);
			}
		}
		
		/// <summary>
		/// Takes unit out of the product's open lots in date order but returns Products.last_price,
		/// not a cost taken from the lots. When there are no open lots, it marks the latest
		/// matching row with negative stock or falls back to pstock_price.
		/// </summary>
		private double stack_price1(string _num,double unit,bool run)
		{
			double sub_unit = 0;
			long list=0;
			// Replaces the shared dt field, so the lot rows live in it only during this call.
			dt=new DataTable("rest");
			try
			{
				// Only lots that still hold stock (remain_unit>0) and have one of the listed atype
				// values are candidates, oldest bsdate first.
				Oledbcomm.CommandText="select num,remain_unit,stock_price,unit,amount_option,amount from BuySell_products where atype in (1,7,93,99) AND remain_unit>0 AND p_num="+_num+" order by bsdate,num";
				// sub_types is a one-shot switch that is cleared here, so only this call sees it.
				// The appended DESC binds to num, the last sort key, so rows stay ascending by
				// bsdate and are reversed only within a date.
				if(sub_types==true) 
				{
					Oledbcomm.CommandText=Oledbcomm.CommandText+" DESC";
					sub_types=false;
				}
				Oledbadapter.SelectCommand=Oledbcomm;
				Oledbadapter.Fill(dt);
				// spend records how many units each lot gives up; the column is added with no
				// type, so it holds its values as strings.
				dt.Columns.Add("spend");
				sub_unit=unit;
				if(dt.Rows.Count!=0)
				{
					int n=0;
					// Walks the lots until the demand is met, and n ends as the count of rows
					// visited. Example: lots of 4 and 6 with unit 7 give spend 4 (remain 0), then
					// spend 3 (remain 3), then the loop breaks with n = 2.
					for(n=0;n<dt.Rows.Count;n++)
					{
						try
						{
							// A row with an empty num is skipped and consumes nothing.
							if(dt.Rows[n]["num"].ToString()!="")
							{
								if(sub_unit==0) break;
								if(Convert.ToDouble(dt.Rows[n]["remain_unit"].ToString())>sub_unit)
								{
									dt.Rows[n]["spend"]=sub_unit;
									dt.Rows[n]["remain_unit"]=Convert.ToDouble(dt.Rows[n]["remain_unit"].ToString())-sub_unit;
									sub_unit=0;
								}
								else if(Convert.ToDouble(dt.Rows[n]["remain_unit"].ToString())==sub_unit)
								{
									dt.Rows[n]["spend"]=sub_unit;
									dt.Rows[n]["remain_unit"]=0;
									sub_unit=0;
								}
								else if(Convert.ToDouble(dt.Rows[n]["remain_unit"].ToString())<sub_unit)
								{
									dt.Rows[n]["spend"]=Convert.ToDouble(dt.Rows[n]["remain_unit"].ToString());
									sub_unit=sub_unit-Convert.ToDouble(dt.Rows[n]["remain_unit"].ToString());
									dt.Rows[n]["remain_unit"]=0;
								}
							}
						}
						catch (Exception e)
						{
							exception(e.ToString());
						}
					}
					// Demand larger than all open lots is charged to the last lot, which goes
					// negative. Example: lots of 4 and 6 with unit 12 leave 2 unmet, so the last
					// lot ends at remain -2 with spend 8.
					if(sub_unit!=0 && dt.Rows.Count!=0)
					{
						dt.Rows[dt.Rows.Count - 1]["remain_unit"]=(0-sub_unit);
						dt.Rows[dt.Rows.Count - 1]["spend"]=Convert.ToDouble(dt.Rows[dt.Rows.Count - 1]["spend"].ToString())+sub_unit;
						sub_unit=0;
					}
					// Only the first n rows changed, so only they are revisited; when run is true,
					// each gets its new remain_unit written back by num.
					for(int i=0;i<n;i++)
					{
						if(run==true)
							Oledbcomm.CommandText="update BuySell_products set remain_unit="+dt.Rows[i]["remain_unit"].ToString()+" where num="+dt.Rows[i]["num"].ToString();
						Oledbcomm.ExecuteNonQuery();
					}
					Oledbcomm.CommandText="";
					// The returned price is the stored average, or 0 when it is missing or
					// unreadable.
					Oledbcomm.CommandText="select last_price from Products where num="+_num;
					try
					{
						return Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
					}
					catch
					{
						return 0;
					}
				}
				else
				{
					// With no open lots, this finds the row with one of the listed sub_type values
					// on the product's latest bsdate; if several rows share that date, the last
					// one read wins.
					Oledbcomm.CommandText="select num from BuySell_products where sub_type in (7,8,9,10,11,12,21) and p_num="+_num+" and bsdate=(select max(bsdate) from BuySell_products where sub_type in (7,8,9,10,11,12,21) and p_num="+_num+")";
					Oledbreader=Oledbcomm.ExecuteReader();
					while(Oledbreader.Read())
					{
						try
						{
							if(Oledbreader["num"].ToString()!="")
							{        
                                list = ConvertInt64(Oledbreader["num"].ToString());                            
							}
						}
						catch  (Exception e)
						{
							exception(e.ToString());
						}
					}
					Oledbreader.Close();
					// list stays 0 when no such row exists or its num could not be read.
					if(list!=0)
					{
						if(run==true)
						{
							// Records the shortfall as negative stock on that row; for example,
							// unit 5 sets remain_unit to -5.
							Oledbcomm.CommandText="update BuySell_products set remain_unit="+(-1*unit)+" where num="+list+"";
							Oledbcomm.ExecuteNonQuery();
						}
						Oledbcomm.CommandText="select last_price from Products where num="+_num;
						return Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
					}
					else
					{
                      
							try
							{
								// With no earlier row, the product's pstock_price is the cost; if
								// it cannot be read, the method falls through to return 0.
								Oledbcomm.CommandText="select pstock_price from Products where num="+_num;
                               
								return Convert.ToDouble(Oledbcomm.ExecuteScalar().ToString());
							}
							catch (Exception e)
							{exception(e.ToString());}
						
						
					}
				}
			}
			catch  (Exception e)
			{
				exception(e.ToString());
			}
			return 0;
		}//stack_price
		/// <summary>
		/// Takes unit out of the product's lots in bsdate, keyindex, list_num order and returns
		/// their weighted cost per unit, sum(spend*stock_price)/unit. When run is true, the new
		/// remain_unit of each lot it touched is written back. With no lots at all, it returns
		/// Products.pstock_price.
		/// </summary>
		private double stack_price2(string _num,double unit,bool run)
		{
			double sub_unit = 0;
			long list=0;
			double stock_price=0;
			dt=new DataTable("rest");
			try
			{
				// There is no remain_unit>0 filter here, so lots already at 0 are visited too;
				// they take the less-than branch with spend 0 and leave the demand unchanged.
				// DESC, when appended, binds only to list_num.
				Oledbcomm.CommandText="select num,remain_unit,stock_price,unit,amount_option,amount from " +
                                      "BuySell_products  where (atype=7 OR (atype in (93,99) AND unit>=0) OR " +
                                      "(atype=2 AND sub_type=8) OR (atype=1 AND NOT sub_type=2)) AND p_num=" +
                                      _num+" ORDER BY bsdate,keyindex,list_num";
				if(sub_types==true)
				{
					Oledbcomm.CommandText=Oledbcomm.CommandText+" DESC";
					sub_types=false;
				}
				Oledbadapter.SelectCommand=Oledbcomm;
				Oledbadapter.Fill(dt);
				dt.Columns.Add("spend");  
				sub_unit=unit; 
				// i lives outside the loop because it later bounds both the cost sum and the
				// write-back to the rows visited.
				int i=0; DataRow row;
				if(dt.Rows.Count!=0)
				{	
					// Uses the same consumption steps as stack_price1, but a conversion error on a
					// row is ignored here instead of logged.
					for(i=0;i<dt.Rows.Count;i++)  //save to Dt
					{
						try
						{
							if(sub_unit==0) break;
							if(Convert.ToDouble(dt.Rows[i]["remain_unit"].ToString())>sub_unit)
							{
								dt.Rows[i]["spend"]=sub_unit;
								dt.Rows[i]["remain_unit"]=(Convert.ToDouble(dt.Rows[i]["remain_unit"])-sub_unit);
								sub_unit=0;
							}
							else if(Convert.ToDouble(dt.Rows[i]["remain_unit"].ToString())==sub_unit)
							{
								dt.Rows[i]["spend"]=sub_unit;
								dt.Rows[i]["remain_unit"]=0;  
								sub_unit=0;
							}
							else if(Convert.ToDouble(dt.Rows[i]["remain_unit"].ToString())<sub_unit)
							{
								dt.Rows[i]["spend"]=Convert.ToDouble(dt.Rows[i]["remain_unit"].ToString());
								sub_unit=sub_unit-Convert.ToDouble(dt.Rows[i]["remain_unit"].ToString());
								dt.Rows[i]["remain_unit"]=0;     
							}
						}
						catch{}
					}
					// Unmet demand goes onto the last row as negative stock and extra spend, so
					// the spends add up to unit.
					if(sub_unit!=0 && dt.Rows.Count!=0)
					{
						dt.Rows[dt.Rows.Count - 1]["remain_unit"]=(0-sub_unit);
						dt.Rows[dt.Rows.Count - 1]["spend"]=Convert.ToDouble(dt.Rows[dt.Rows.Count - 1]["spend"].ToString())+sub_unit;
						sub_unit=0;
					}
					// Example: lots of 4 at 100 and 6 at 120 with unit 7 spend 4 and 3, giving 400
					// + 360 = 760 and a cost of 760 / 7 ≈ 108.57.
					for(int j=0;j<i;j++)//integrate stock_price 
					{
						row=dt.Rows[j];
						stock_price=stock_price+(Convert.ToDouble(row["spend"].ToString())*Convert.ToDouble(row["stock_price"]));
					}
					// Zero demand or a zero total cost gives 0 instead of a division.
					if(unit!=0 && stock_price!=0) 
					{
						stock_price=stock_price/unit; 
					}
					else 
					{
						stock_price=0;
					}
                   // Quantities are written back only after the cost is summed, and only for the i
                   // rows visited.
                   if(run==true) 
                   {
                       for (int l = 0; l < i; l++)
                       {
                           Oledbcomm.CommandText = "update BuySell_products set remain_unit=" + dt.Rows[l]["remain_unit"].ToString() + " where num=" + dt.Rows[l]["num"].ToString();
                           Oledbcomm.ExecuteNonQuery();
                       }
                   }
					return stock_price;
				}
              			string pstock_price="";
               if(dt.Rows.Count==0) 
               {
                    // Reached when the product has no matching lot rows; the cost falls back to
                    // pstock_price, or 0 when that is null or missing.
                    Oledbcomm.CommandText="select pstock_price from Products where num="+_num;
                    Oledbreader=Oledbcomm.ExecuteReader();
                    while(Oledbreader.Read())
                    {
                        try
                        {
                            pstock_price=Oledbreader[0].ToString();
                        }
                        catch  (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();
                    if(pstock_price!="")
                    {
                        return Convert.ToDouble(pstock_price);
                    }
                    else
                    {
                        return 0;
                    }
               }
               else
               {
						Oledbcomm.CommandText="select num,unit_price from BuySell_products where num=(select max(bsdate) from BuySell_products where atype=1 and p_num="+_num+")";
						Oledbreader=Oledbcomm.ExecuteReader();
						while(Oledbreader.Read())
						{
							try
							{
								list= ConvertInt64(Oledbreader["num"].ToString());
								stock_price= Convert.ToDouble(Oledbreader["unit_price"].ToString());
							}
							catch  (Exception e)
							{
								exception(e.ToString());
							} 
						}
						Oledbreader.Close();
						Oledbcomm.CommandText="update BuySell_products set remain_unit="+(-1*(unit))+" where num="+list+"";
						Oledbcomm.ExecuteNonQuery();
						if(unit!=0)
						{
							return stock_price/unit;
						}
						else
						{
							return 0;
						}
               }
			}
			catch  (Exception e)
			{
				exception(e.ToString());
			}
			return 0;
		}
		/////////////////////////////////////////////////////////////
		//   DB Action to buysell Input-output forms
		////////////////////////////////////////////////////////////
		public bool Db_buysell_input(string[] db_input)
		{
			string test="";
			try
			{
                // Inserts one BuySell row, keyed by the current keyindex field, from the form
                // values in db_input; indexes 12 and 13 are not used. OLE DB binds parameters by
                // position, so the Add order must follow the placeholder order in the SQL, not the
                // array order: amount comes from index 14 and addinfo from 15.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", db_input[0]);
                Oledbcomm.Parameters.Add("@o_num", db_input[1]);
                Oledbcomm.Parameters.Add("@u_num", db_input[2]);
                Oledbcomm.Parameters.Add("@amount_option", db_input[3]);
                Oledbcomm.Parameters.Add("@supply_price", db_input[4]);
                Oledbcomm.Parameters.Add("@amount_price", db_input[5]);
                Oledbcomm.Parameters.Add("@sale_price", db_input[6]);
                Oledbcomm.Parameters.Add("@product_price", db_input[7]);
                Oledbcomm.Parameters.Add("@etc_price", db_input[8]);
                Oledbcomm.Parameters.Add("@card_price", db_input[9]);
                Oledbcomm.Parameters.Add("@total_price", db_input[10]);
                Oledbcomm.Parameters.Add("@atype", db_input[11]);
                Oledbcomm.Parameters.Add("@amount", db_input[14]);
                Oledbcomm.Parameters.Add("@right_price", db_input[16]);
                Oledbcomm.Parameters.Add("@nright_price", db_input[17]);
                Oledbcomm.Parameters.Add("@addinfo", db_input[15]);
                Oledbcomm.Parameters.Add("@one_memo", db_input[18]);

				test="insert into BuySell(keyindex,adate,o_num,u_num,amount_option,supply_price,amount_price,sale_price,product_price,etc_price,card_price,total_price,atype,amount,right_price,nright_price,addinfo,one_memo,tax_out,tran) values(";                
				test=test+keyindex;
				test=test+",@adate,@o_num,@u_num,@amount_option,@supply_price,@amount_price,@sale_price,@product_price,@etc_price,@card_price,@total_price,@atype,@amount,@right_price,@nright_price";
                // tax_out and tran are written as 0 for a new row.
                test += ",@addinfo,@one_memo,0,0";
                test += ")";
				Oledbcomm.CommandText=test;
          		int i=Oledbcomm.ExecuteNonQuery();
				// Success means exactly one row was inserted; any other count, or an exception,
				// returns false.
				if(i==1)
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

		public bool Db_buysell_updates(string[] db_input)
		{
			string test="";

			try
			{
				  // Updates the Appear header date and then the BuySell row for keyindex, clearing
				  // parameters between the two because they share the command. Only the BuySell
				  // row count decides the result; the Appear update's count is not checked.
				  Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", db_input[0]);

				Oledbcomm.CommandText="update Appear set adate=@adate where keyindex="+keyindex;
				Oledbcomm.ExecuteNonQuery();

                // Positional binding applies here too, so this Add order must match the SET order
                // below.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", db_input[0]);
                Oledbcomm.Parameters.Add("@o_num", db_input[1]);
                Oledbcomm.Parameters.Add("@u_num", db_input[2]);
                Oledbcomm.Parameters.Add("@amount_option", db_input[3]);
                Oledbcomm.Parameters.Add("@supply_price", db_input[4]);
                Oledbcomm.Parameters.Add("@amount_price", db_input[5]);
                Oledbcomm.Parameters.Add("@sale_price", db_input[6]);
                Oledbcomm.Parameters.Add("@product_price", db_input[7]);
                Oledbcomm.Parameters.Add("@etc_price", db_input[8]);
                Oledbcomm.Parameters.Add("@card_price", db_input[9]);
                Oledbcomm.Parameters.Add("@total_price", db_input[10]);
                Oledbcomm.Parameters.Add("@atype", db_input[11]);
                Oledbcomm.Parameters.Add("@amount", db_input[14]);
                Oledbcomm.Parameters.Add("@right_price", db_input[16]);
                Oledbcomm.Parameters.Add("@nright_price", db_input[17]);
                Oledbcomm.Parameters.Add("@addinfo", db_input[15]);
                Oledbcomm.Parameters.Add("@one_memo", db_input[18]);

				test="update BuySell set";
				test=test+" adate=@adate";
				test=test+", o_num=@o_num";
				test=test+", u_num=@u_num";
				test=test+", amount_option=@amount_option";
				test=test+", supply_price=@supply_price";
				test=test+", amount_price=@amount_price";
				test=test+", sale_price=@sale_price";
				test=test+", product_price=@product_price";
				test=test+", etc_price=@etc_price";
				test=test+", card_price=@card_price";
				test=test+", total_price=@total_price";
				test=test+", atype=@atype";
				test=test+", amount=@amount";
                test = test + ", right_price=@right_price";
                test = test + ", nright_price=@nright_price";
                test += ", addinfo=@addinfo";
                test += ", one_memo=@one_memo ";
                test = test + " where keyindex=" + keyindex;
				Oledbcomm.CommandText=test;	
				int i=Oledbcomm.ExecuteNonQuery();
				if(i==1)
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

		/////////////////////////////////////////////////////////////
		//   DB Action to order Input-output forms
		////////////////////////////////////////////////////////////
		public bool Db_orders_input(string[] db_input)
		{
			string test="";

			try
			{
				// Creates the Appear_ord header first, because its autonumber becomes keyindex for
				// the Orders row and for the later line, read and update calls.
				Oledbcomm.Parameters.Clear();
				Oledbcomm.Parameters.Add("@a_date", db_input[0]);
				Oledbcomm.Parameters.Add("@a_type", db_input[11]);
				Oledbcomm.CommandText="insert into Appear_ord(a_date,a_type) values(@a_date,@a_type)";
     			Oledbcomm.ExecuteNonQuery();
				Oledbcomm.Parameters.Clear();
				// @@IDENTITY returns the last autonumber made on this connection, so it must run
				// right after the header insert, with no other insert in between.
				Oledbcomm.CommandText="select @@IDENTITY";
     			keyindex=ConvertInt64(Oledbcomm.ExecuteScalar().ToString());
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", db_input[0]);
                Oledbcomm.Parameters.Add("@o_num", db_input[1]);
                Oledbcomm.Parameters.Add("@u_num", db_input[2]);
                Oledbcomm.Parameters.Add("@amount_option", db_input[3]);
                Oledbcomm.Parameters.Add("@supply_price", db_input[4]);
                Oledbcomm.Parameters.Add("@amount_price", db_input[5]);
                Oledbcomm.Parameters.Add("@sale_price", db_input[6]);
                Oledbcomm.Parameters.Add("@product_price", db_input[7]);
                Oledbcomm.Parameters.Add("@etc_price", db_input[8]);
                // Index 9 is etcorder here, where the buy/sell forms use it for card_price; the
                // title from index 14 goes to the otitle column.
                Oledbcomm.Parameters.Add("@etcorder", db_input[9]);
                Oledbcomm.Parameters.Add("@total_price", db_input[10]);
                Oledbcomm.Parameters.Add("@atype", db_input[11]);
                Oledbcomm.Parameters.Add("@validate", db_input[12]);
                Oledbcomm.Parameters.Add("@enddate", db_input[13]);
                Oledbcomm.Parameters.Add("@title", db_input[14]);
                Oledbcomm.Parameters.Add("@amount", db_input[15]);
                Oledbcomm.Parameters.Add("@order_memo", db_input[16]);
                Oledbcomm.Parameters.Add("@manager", db_input[17]);
				test="insert into Orders(keyindex,adate,o_num,u_num,amount_option,supply_price,amount_price,sale_price,product_price,etc_price,";
                test += "etcorder,total_price,atype,validate,enddate,otitle,amount,order_memo,manager) values(" + keyindex;
				test=test+",@adate,@o_num,@u_num,@amount_option,@supply_price,@amount_price,@sale_price,@product_price,@etc_price";
                test += ",@etcorder";
				test=test+",@total_price,@atype,@validate,@enddate";
                test += ",@title";
                test = test + ",@amount,@order_memo,@manager)";
				Oledbcomm.CommandText=test;
				int i=Oledbcomm.ExecuteNonQuery();
				if(i==1)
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

		public void Db_order_state(long num)
		{
			try
			{
				// Marks order num as state 1; it uses the argument, not keyindex, and ignores how
				// many rows changed.
				Oledbcomm.CommandText="UPDATE Orders SET state=1 where keyindex="+num;
					Oledbcomm.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		public void delete_order_products_part()
		{
			// Removes every line of the current order; there is no catch here, so failures reach
			// the caller.
			Oledbcomm.CommandText="delete from Orders_products where keyindex="+keyindex;
			Oledbcomm.ExecuteNonQuery();
		}

		public bool Db_orders_updates(string[] db_input)
		{
			string test="";

			try
			{
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@a_date", db_input[0]);
				// The header is matched by num because keyindex holds the Appear_ord autonumber;
				// the Orders row is matched by its keyindex column.
				Oledbcomm.CommandText="update Appear_ord set a_date=@a_date where num="+keyindex;
				Oledbcomm.ExecuteNonQuery();
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", db_input[0]);
                Oledbcomm.Parameters.Add("@o_num", db_input[1]);
                Oledbcomm.Parameters.Add("@u_num", db_input[2]);
                Oledbcomm.Parameters.Add("@amount_option", db_input[3]);
                Oledbcomm.Parameters.Add("@supply_price", db_input[4]);
                Oledbcomm.Parameters.Add("@amount_price", db_input[5]);
                Oledbcomm.Parameters.Add("@sale_price", db_input[6]);
                Oledbcomm.Parameters.Add("@product_price", db_input[7]);
                Oledbcomm.Parameters.Add("@etc_price", db_input[8]);
                Oledbcomm.Parameters.Add("@etcorder", db_input[9]);
                Oledbcomm.Parameters.Add("@total_price", db_input[10]);
                Oledbcomm.Parameters.Add("@atype", db_input[11]);
                Oledbcomm.Parameters.Add("@validate", db_input[12]);
                Oledbcomm.Parameters.Add("@enddate", db_input[13]);
                Oledbcomm.Parameters.Add("@title", db_input[14]);
                Oledbcomm.Parameters.Add("@amount", db_input[15]);
                Oledbcomm.Parameters.Add("@order_memo", db_input[16]);
                Oledbcomm.Parameters.Add("@manager", db_input[17]);

				test="update Orders set";
				test=test+" adate=@adate";
				test=test+", o_num=@o_num";
				test=test+", u_num=@u_num";
				test=test+", amount_option=@amount_option";
				test=test+", supply_price=@supply_price";
				test=test+", amount_price=@amount_price";
				test=test+", sale_price=@sale_price";
				test=test+", product_price=@product_price";
				test=test+", etc_price=@etc_price";
				test+=", etcorder=@etcorder";
				test=test+", total_price=@total_price";
				test=test+", atype=@atype";
				test=test+", validate=@validate";
				test=test+", enddate=@enddate";
                test += ", otitle=@title";
				test=test+", amount=@amount";
                test += ", order_memo=@order_memo";
                test += ", manager=@manager";
                test = test + " where keyindex=" + keyindex;
				Oledbcomm.CommandText=test;	
				int i=Oledbcomm.ExecuteNonQuery();
				if(i==1)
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


		public bool Db_orders_product_input(string[] buysell_products)
		{
			string test="";
			try
			{
				// Sub types below 7 get a stock cost from stack_price; other lines store their own
				// unit as remain_unit and their unit_price as stock_price. A non-numeric sub type
				// throws and makes the method return false.
				bool priced=Convert.ToInt32(buysell_products[6])<7;
				double stock_price=0;
				if(priced)
				{
					// With run false, the lot quantities are only read, not changed, so this
					// yields a cost figure for the line; unit is parsed as a whole number.
					stock_price=stack_price(buysell_products[0],ConvertInt64(buysell_products[3]),false); //StockPrice
				}
				Oledbcomm.Parameters.Clear();
				Oledbcomm.Parameters.Add("@p_num", buysell_products[0]);
				Oledbcomm.Parameters.Add("@o_num", buysell_products[1]);
				Oledbcomm.Parameters.Add("@u_num", buysell_products[2]);
				Oledbcomm.Parameters.Add("@unit", buysell_products[3]);
				Oledbcomm.Parameters.Add("@unit_price", buysell_products[4]);
				Oledbcomm.Parameters.Add("@amount_option", buysell_products[5]);
				Oledbcomm.Parameters.Add("@sub_type", buysell_products[6]);
				Oledbcomm.Parameters.Add("@bsdate", buysell_products[8]);
				Oledbcomm.Parameters.Add("@atype", buysell_products[9]);
				if(priced)
				{
					test="insert into Orders_products(keyindex, p_num, o_num, u_num, unit, unit_price, amount_option,sub_type,bsdate,atype,stock_price) values(";
					test=test+keyindex;
					test=test+",@p_num,@o_num,@u_num,@unit,@unit_price,@amount_option,@sub_type,@bsdate,@atype";
					// The computed cost is concatenated into the SQL as text, after the bound
					// parameters, instead of being bound.
					test=test+","+stock_price; //StockPrice
					test=test+")";
				}
				else
				{
					Oledbcomm.Parameters.Add("@remain_unit", buysell_products[3]);
					Oledbcomm.Parameters.Add("@stock_price", buysell_products[4]);
					test="insert into Orders_products(keyindex, p_num, o_num, u_num, unit, unit_price, amount_option, sub_type, bsdate, atype, remain_unit ,stock_price) values(";
					test=test+keyindex;
					test=test+",@p_num,@o_num,@u_num,@unit,@unit_price,@amount_option,@sub_type,@bsdate,@atype";
					test=test+",@remain_unit,@stock_price";
					test=test+")";
				}
				Oledbcomm.CommandText=test;
				Oledbcomm.ExecuteNonQuery();

				// Returns true whenever the insert does not throw; the affected count is not
				// checked.
				return true;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			return false;
		}

		public string[] Db_order_first()
		{
			// Slots: 0 order date, 1 office num, 2 user num, 3 office name, 4 user name, 5
			// amount_option, 6 sale_price, 7 etc_price, 8 etcorder, 9 validate, 10 enddate, 11
			// title, 12 amount, 13 order_memo, 14 manager.
			string[] rs=new string[15];
			try
			{
				Oledbcomm.CommandText="select adate,o_num,u_num,amount_option,sale_price,etc_price,etcorder,validate ,enddate ,otitle,amount,order_memo,manager from Orders where keyindex="+keyindex;
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						// The "u" format starts with yyyy-MM-dd, so the first 10 characters are
						// the date. A null date makes GetDateTime throw, which leaves the later
						// slots of this row unset.
						rs[0]=Oledbreader.GetDateTime(0).ToString("u").Substring(0,10);
						rs[1]=Oledbreader["o_num"].ToString();
						rs[2]=Oledbreader["u_num"].ToString();
						rs[5]=Oledbreader["amount_option"].ToString();
						rs[6]=Oledbreader["sale_price"].ToString();
						rs[7]=Oledbreader["etc_price"].ToString();
						rs[8]=Oledbreader["etcorder"].ToString();
						rs[9]=Oledbreader.GetDateTime(7).ToString("u").Substring(0,10);
						rs[10]=Oledbreader.GetDateTime(8).ToString("u").Substring(0,10);
						rs[11]=Oledbreader["otitle"].ToString();
						rs[12]=Oledbreader["amount"].ToString();
                        rs[13] = Oledbreader["order_memo"].ToString();
                        rs[14] = Oledbreader["manager"].ToString();
                     }
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				// The names are looked up only after the order reader is closed, since the
				// connection allows one open reader; the office and user numbers go into the SQL
				// as text.
				Oledbcomm.CommandText="select onames from Office where num="+rs[1];
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						rs[3]=Oledbreader[0].ToString();
					}
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				Oledbcomm.CommandText="select uname from Users where num="+rs[2];
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						rs[4]=Oledbreader[0].ToString();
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
			return rs;
		}

		public DataTable Db_order_products()
		{
			// Builds a fresh table in the shared dt field: first the order lines of keyindex in
			// entry order, then the product details for each row.
			dt=new DataTable("products");
			dt.Columns.Add("p_num");
			dt.Columns.Add("pname");
			dt.Columns.Add("pstandard");
			dt.Columns.Add("pdstandard");
			dt.Columns.Add("sub_type");
			dt.Columns.Add("unit");
			dt.Columns.Add("unit_price");
			dt.Columns.Add("punit");
            dt.Columns.Add("pcode");
            dt.Columns.Add("memo");
			try
			{
				Oledbcomm.CommandText="select p_num,sub_type,unit,unit_price from Orders_products where keyindex="+keyindex+" order by num";
				// All lines are read and the reader closed before the per-product lookups, because
				// each lookup opens the shared reader again.
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						DataRow row1=dt.NewRow();
                        row1["p_num"] = Oledbreader["p_num"];
                        row1["pname"] = "";
                        row1["pstandard"] = "";
                        row1["pdstandard"] = "";
                        row1["sub_type"] = Oledbreader["sub_type"].ToString();
                        row1["unit"] = Oledbreader["unit"].ToString();
                        // A non-numeric unit_price throws and drops that line; the column has no
                        // type, so it stores the number as text.
                        row1["unit_price"] = Convert.ToDouble(Oledbreader["unit_price"].ToString());
						dt.Rows.Add(row1);
					}
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				for(int i=0;i<dt.Rows.Count;i++)
				{
					Oledbcomm.CommandText="select pname, pstandard, pdstandard, punit, pcode from Products where num="+dt.Rows[i]["p_num"].ToString();
					Oledbreader=Oledbcomm.ExecuteReader();
					while(Oledbreader.Read())
					{
						try
						{
							// These casts throw on a null column, which stops filling that row, so
							// memo is set only when all five succeed.
							dt.Rows[i]["pname"]=(string)Oledbreader["pname"];
							dt.Rows[i]["pstandard"]=(string)Oledbreader["pstandard"];
							dt.Rows[i]["pdstandard"]=(string)Oledbreader["pdstandard"];
							dt.Rows[i]["punit"]=(string)Oledbreader["punit"];
							dt.Rows[i]["pcode"]=(string)Oledbreader["pcode"];
                            dt.Rows[i]["memo"] = "";
						}
						catch (Exception e)
						{
							exception(e.ToString());
						}
										}
					Oledbreader.Close();
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			return dt;
		}

		public string[] Db_search_inputother_office(string str)
		{
			// Slots for office str: 0 phone, 1 last BuySell date with it, 2 olimit_price formatted
			// by com_clong, and 3 and 4 the two values from nrihgt_ngive formatted the same way.
			// Every slot starts empty, so missing data comes back as an empty string.
			string[] rs=new string[5];
			rs[0]="";
			rs[1]="";
			rs[2]="";
			rs[3]="";
			rs[4]="";
			string[] temp_value=new string[2];
			try
			{
				Oledbcomm.CommandText="select ophone,olimit_price from Office where num="+str;
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						rs[0]=Oledbreader[0].ToString();
						rs[2]=com_clong(Oledbreader[1].ToString(),true);
					}
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				Oledbcomm.CommandText="select max(adate) as adate from BuySell where o_num="+str;
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						// A null max date prints as an empty string, which this length test skips.
						if(Oledbreader[0].ToString().Length>10) rs[1]=Oledbreader.GetDateTime(0).ToString("u").Substring(0,10);
					}
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				temp_value=nrihgt_ngive(str,"");
				rs[3]=com_clong(temp_value[0],true);
				rs[4]=com_clong(temp_value[1],true);
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			return rs;
		}//end_in

		public string[] Db_search_call(string _num,string date)
		{
			string[] rs=new string[3];
			// The date is parsed outside the try, so an unparseable date throws to the caller.
			// Slot 0 gets the latest Inout date for i_num, slot 1 the total_price sum between the
			// month bounds, and slot 2 the sum between the year bounds.
			DateTime temp_date_a=System.Convert.ToDateTime(date);
			DateTime temp_date_b=System.Convert.ToDateTime(date);
			try
			{
				// cdate converts adate before max is taken, so the latest row is chosen by date
				// value.
				Oledbcomm.CommandText="select max(cdate(adate)) as adate from Inout where i_num="+_num;
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						if(Oledbreader[0].ToString()!="") rs[0]=Oledbreader.GetDateTime(0).ToString("u").Substring(0,10);
					}
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				temp_date_a=make_start(temp_date_a,"month");
				temp_date_b=make_end(temp_date_b,"month");
				// The bounds go into the SQL as DateTime text in the current culture and are
				// parsed back by cdate.
				Oledbcomm.CommandText="select sum(total_price) from Inout where i_num="+_num+" and adate between "+"cdate('"+temp_date_a+"') and cdate('"+temp_date_b+"')";
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						rs[1]=com_clong(Oledbreader[0].ToString(),true);
					}
					catch (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
				// The year bounds are computed from the month bounds already held in these
				// variables, not from the original date.
				temp_date_a=make_start(temp_date_a,"year");
				temp_date_b=make_end(temp_date_b,"year");
				Oledbcomm.CommandText="select sum(total_price) from Inout where i_num="+_num+" and adate between "+"cdate('"+temp_date_a+"') and cdate('"+temp_date_b+"')";
				Oledbreader=Oledbcomm.ExecuteReader();
				while(Oledbreader.Read())
				{
					try
					{
						rs[2]=com_clong(Oledbreader[0].ToString(),true);
					}
					catch  (Exception e)
					{
						exception(e.ToString());
					}
				}
				Oledbreader.Close();
			}
			catch  (Exception e)
			{
				exception(e.ToString());
			}
			return rs;
		}

	}//end class DBCONN
}//namespace
