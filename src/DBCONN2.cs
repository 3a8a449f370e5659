/*
 * Builds a sales ledger as a DataTable from an OLE DB database, with per-item rows, extra-charge
 * rows, and daily, monthly and cumulative subtotal rows. xml_load reads pricing and tax settings
 * from probe.xml next to the executable and prepares the shared command. Db_sale_statement runs
 * one joined query and walks its rows in date and voucher order, adding rows to the shared dt
 * field. Its running totals are flushed through diagram_sale_statement whenever the date or month
 * changes. Each row's kind is tagged in RowError: "5" for extra charges, and "1", "11" and "111"
 * for daily, monthly and cumulative totals.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

/*-- xml ----*/
using System.Xml;

namespace selvalin
{
	/// <summary>
	/// DBCONN의 요약 설명입니다.
	/// </summary>
	public partial class DBCONN2
	{
		/// <summary>
		/// Supplied by the caller; Db_sale_statement runs ExecuteReader on it without opening it,
		/// so it must already be open.
		/// </summary>
		private OleDbConnection Oledbconn;
		private OleDbCommand Oledbcomm;
		private OleDbDataAdapter Oledbadapter;
		/// <summary>
		/// Held as a field between the query and the loop; Db_sale_statement closes it after the
		/// last record.
		/// </summary>
		private OleDbDataReader Oledbreader;
		/// <summary>
		/// Shared result table: Db_sale_statement creates it, and both diagram helpers append to
		/// whatever table it currently holds, so they only work after it exists.
		/// </summary>
		private DataTable dt;

		/// <summary>
		/// Filled from probe.xml by xml_load; an empty element leaves the previous value in place.
		/// </summary>
		private int u_num = 0;
		private int u_pro = 0;
		private int p_num = 0;
		private int p_pro = 0;
		/// <summary>
		/// When true, a row's sale earning includes the tax part; when false, only the supply part
		/// counts as revenue.
		/// </summary>
		private bool tax_add = true;

		/// <summary>
		/// Loads settings at construction, which also creates the command bound to this connection;
		/// a malformed setting throws out of the constructor.
		/// </summary>
		public DBCONN2(OleDbConnection conn)
		{
			Oledbconn = conn;
			xml_load();

		}
		/// <summary>
		/// xml파일에서 단가등을 로드 한다.
		/// </summary>
		public void xml_load()
		{
			// The settings file is looked up in the executable's startup folder.
			XmlTextReader xread =new XmlTextReader(Application.StartupPath.ToString() + @"\\probe.xml");
			// With no resolver, the reader does not fetch external resources such as DTDs
			// referenced by the file.
			xread.XmlResolver = null;
			// Reads every node in the file; a matching element name triggers one extra Read to
			// reach its text content.
			while(xread.Read())
			{
				//수량
				if(xread.Name == "dot_unit")
				{
					// Steps from the start tag onto its text node, so Value holds the element's
					// content.
					xread.Read();
					// Blank content is ignored, keeping the default or earlier value; non-numeric
					// text makes Convert.ToInt32 throw.
					if(xread.Value.Trim() != "")
					{
						u_num =Convert.ToInt32(xread.Value);
					}
				}
					//단가
				else if(xread.Name == "dot_price")
				{
					xread.Read();
					if(xread.Value.Trim() != "")
					{
						p_num =Convert.ToInt32(xread.Value);
					}
				}
					//수량
				else if(xread.Name == "dot_process_unit")
				{
					xread.Read();
					if(xread.Value.Trim() != "")
					{
						u_pro = Convert.ToInt32(xread.Value);
					}
				}
					//단가
				else if(xread.Name == "dot_process_price")
				{
					xread.Read();
					if(xread.Value.Trim() != "")
					{
						p_pro = Convert.ToInt32(xread.Value);
					}
				}

					//부가세 단가별로 별도의 열 생성 여부
				else if(xread.Name == "tax_add")
				{
					xread.Read();
					if(xread.Value.Trim() != "")
					{
						// Convert.ToBoolean accepts "true" or "false" in any letter case and
						// throws on anything else.
						tax_add = Convert.ToBoolean(xread.Value);
					}
				}
			}
			xread.Close(); 

			// Each load replaces the command and adapter, so every report call works with a fresh
			// command on the same connection.
			Oledbcomm = new OleDbCommand();
			Oledbadapter = new OleDbDataAdapter();

			Oledbcomm.Connection = Oledbconn;


		}

		/// <summary>
		/// 매출 장부 테이블을 완성해서 리턴해준다.
		/// </summary>
		/// <param name="date_start"></param>
		/// <param name="date_end"></param>
		/// <param name="office1"></param>
		/// <param name="office2"></param>
		/// <param name="product1"></param>
		/// <param name="product2"></param>
		/// <param name="user1"></param>
		/// <param name="user2"></param>
		/// <param name="etc_check"> true이면 할인액, 제비용, 카드수수료를 넣지 않는다 </param>
		/// <returns></returns>
		public System.Data.DataTable Db_sale_statement(string date_start, string date_end, string office1, string office2, string product1, string product2, string user1, string user2, bool etc_check)
		{
			//--- xml 파일 다시 로드 ---//
			xml_load();
			//--------------------------//

			Application.DoEvents();

			// Both bounds are parsed before any query runs, so an unparsable date throws here.
			System.DateTime d_s= Convert.ToDateTime(date_start);
			System.DateTime d_e= Convert.ToDateTime(date_end);

			//--- 변수 초기화 ---//
			string oldkeyindex = "";
			// Previous-record keys used to detect a change of day ("yyyy-MM-dd"), month
			// ("yyyy-MM") and voucher keyindex.
			string olddate = "";
			string oldmonth = "";

			// Amounts of the record just added, re-read from its formatted columns so the totals
			// match what is displayed.
			double oldunit = 0;
			long oldsupply = 0;
			long oldamount = 0;
			long oldtotal = 0;
			double oldcost = 0;
			double oldearning = 0;

			// Daily accumulators, flushed as a "일계" row and reset when bsdate changes.
			double totalunit = 0;
			long totalsupply = 0;
			long totalamount = 0;
			long totaltotal = 0;
			double totalcost = 0;
			double totalearning = 0;

			// Monthly accumulators; on a month change they are flushed as "월계" and rolled into the
			// grand totals.
			double montotalunit = 0;
			long montotalsupply = 0;
			long montotalamount = 0;
			long montotaltotal = 0;
			double montotalcost = 0;
			double montotalearning = 0;

			// Grand totals, fed only from finished months and written once at the end as "누계".
			double alltotalunit = 0;
			long alltotalsupply = 0;
			long alltotalamount = 0;
			long alltotaltotal = 0;
			double alltotalcost = 0;
			double alltotalearning = 0;

			// Discount, other-cost and card-fee amounts of the previous voucher, held until its
			// last item row has been added.
			string amount_tax = "0";
			string sale_price = "0";
			string card_price = "0";

			double unit = 0;
			double uni_price = 0;
			double supply_price = 0;

			string[] supply_add = new String[2];
			supply_add[0] = "0";
			supply_add[1] = "0";

			// Receives tax_calcu's result; index 0 is used as the supply amount and index 1 as the
			// tax amount.
			string[] tax_pro_price = new string[6];

			// Column expressions for the filter, in the same order as the start/end pairs in
			// data2: date, office, product, user.
			string[] data1 = new string[4];
			data1[0] = "bp.bsdate";
			data1[1] = "oc.ocode+','+oc.onames";
			data1[2] = "pt.pcode+','+pt.pname+','+pt.pstandard+','+pt.pdstandard";
			data1[3] = "us.ucode+','+us.uname";

			string[] data2 = new string[8];
			data2[0] = date_start;
			data2[1] = date_end;
			data2[2] = office1;
			data2[3] = office2;
			data2[4] = product1;
			data2[5] = product2;
			data2[6] = user1;
			data2[7] = user2;

			System.Data.DataRow da_row, sub_row;

			try
			{
				// A new table on every call, so repeated reports never mix rows.
				dt = new DataTable("diagram");

				dt.Columns.Add("bsdate");
				dt.Columns.Add("oname");
				dt.Columns.Add("uname");
				dt.Columns.Add("p_num");
				dt.Columns.Add("pname");
				dt.Columns.Add("pstandard");
				dt.Columns.Add("pdstandard");
				dt.Columns.Add("punit");

				// Column values are stored as formatted strings, so later arithmetic strips commas
				// and parses them again.
				dt.Columns.Add("sub_type");
				dt.Columns.Add("unit");
				dt.Columns.Add("unit_price");
				dt.Columns.Add("supply_price");
				dt.Columns.Add("amount");
				dt.Columns.Add("total_price");
				dt.Columns.Add("sale_cost");
				dt.Columns.Add("sale_earning");
				dt.Columns.Add("pmemo");
				dt.Columns.Add("memo");
				dt.Columns.Add("keyindex");

				//--- 테이블 초기화 ---//
				oldunit = oldsupply = oldamount = oldtotal = 0L;
				oldcost = oldearning = 0d;

				try
				{
					string sql_diagram = "";
					sql_diagram = "SELECT * FROM (((BuySell_products AS bp ";
					sql_diagram += "LEFT OUTER JOIN BuySell AS bs ON bs.keyindex=bp.keyindex)";
					sql_diagram += "LEFT OUTER JOIN Products AS pt ON bp.p_num=pt.num) ";
					sql_diagram += "LEFT OUTER JOIN Users AS us ON bp.u_num=us.num) ";
					sql_diagram += "LEFT OUTER JOIN Office AS oc ON bp.o_num=oc.num ";
					// Only records with atype 2 are kept, and ordering by date and then voucher is
					// what makes the day, month and voucher break checks below valid.
					sql_diagram = sql_diagram + "WHERE " + Diagram_where_pra(data1, data2, true)  + " AND bp.atype=2 ";
					sql_diagram += "order by bp.bsdate,bp.keyindex,bp.list_num";
				
					Oledbcomm.CommandText = sql_diagram;
					// If building or running the query throws, the error is reported and the loop
					// below still reads from Oledbreader.
					Oledbreader = Oledbcomm.ExecuteReader();
				}
				catch(Exception error3)
				{
					exception(error3.ToString());
				}
			
				// Every iteration is wrapped in its own try, so an exception on one record is
				// reported and the loop goes on to the next record.
				while(Oledbreader.Read())
				{
					try
					{
						// unit_price is the selling price and stock_price the cost per unit; the
						// cost of a line is stock_price × unit.
						unit = Convert.ToDouble(Oledbreader["unit"].ToString());
						uni_price = Convert.ToDouble(Oledbreader["unit_price"].ToString());
						supply_price = Convert.ToDouble(Oledbreader["stock_price"].ToString());

						//----- 순서 변경 가능 ------// 
						da_row = dt.NewRow();
						// Ordinal 13 is read as the date; the sortable "u" format starts with
						// "yyyy-MM-dd", and the first ten characters keep just the date.
						da_row["bsdate"] = Convert.ToDateTime(Oledbreader.GetDateTime(13)).ToString("u").Substring(0,10);
						da_row["oname"] = Oledbreader["onames"];
						da_row["uname"] = Oledbreader["uname"];
						da_row["p_num"] = Oledbreader["pcode"];
						da_row["pname"] = Oledbreader["pname"];

						da_row["punit"] = Oledbreader["punit"];

						da_row["pstandard"] = Oledbreader["pstandard"];
						da_row["pdstandard"] = Oledbreader["pdstandard"];

						//--- 판매 타입 ---//
						if(Oledbreader["sub_type"].ToString()=="1")
							da_row["sub_type"] = "매출";
						else if(Oledbreader["sub_type"].ToString()=="8")
							da_row["sub_type"] = "반품입";
						else if(Oledbreader["sub_type"].ToString()=="3")
							da_row["sub_type"] = "기증";
						else if(Oledbreader["sub_type"].ToString()=="4")
							da_row["sub_type"] = "대여";
						else if(Oledbreader["sub_type"].ToString()=="5")
							da_row["sub_type"] = "샘플";
						else if(Oledbreader["sub_type"].ToString()=="6")
							da_row["sub_type"] = "지원";

						// Splits the line value (unit_price × unit) into supply and tax according
						// to the record's amount and amount_option.
						tax_pro_price = tax_calcu(Convert.ToDouble( uni_price * unit).ToString(), Oledbreader["bp.amount"].ToString(), Oledbreader["bp.amount_option"].ToString());

						// Sale and rental count as revenue. For example, with supply 1000, tax
						// 100, stock_price 300 and unit 2: total 1100, cost 600, earning 500 when
						// tax_add is true, or 400 when it is false.
						if(Oledbreader["sub_type"].ToString()=="1" || Oledbreader["sub_type"].ToString()=="4")	//매출 대여이면
						{
							da_row["unit"] = unit;
							da_row["unit_price"] = uni_price;
							da_row["supply_price"] = com_clong(tax_pro_price[0],false);
							da_row["amount"] =com_clong(tax_pro_price[1],false);
							da_row["total_price"] = Convert.ToInt32(da_row["supply_price"].ToString()) + Convert.ToInt32(da_row["amount"].ToString());
							da_row["sale_cost"] = supply_price * unit;

							if(tax_add == true)
							{
								da_row["sale_earning"] = Convert.ToDouble(tax_pro_price[0]) + Convert.ToDouble(tax_pro_price[1]) - supply_price * unit;
							}
							else
							{
								da_row["sale_earning"] = Convert.ToDouble(tax_pro_price[0]) - supply_price * unit;
							}
						}
						else if(Oledbreader["sub_type"].ToString()=="8") //반품입일 때
						{
							// A return reverses every sign; with the same numbers it shows unit
							// -2, total -1100 and earning -500 (or -400).
							da_row["unit"] = -unit;
							da_row["unit_price"] = uni_price;
							da_row["supply_price"] = -Convert.ToInt32(com_clong(tax_pro_price[0],false));
							da_row["amount"] =-Convert.ToInt32(com_clong(tax_pro_price[1],false));
							da_row["total_price"] = Convert.ToInt32(da_row["supply_price"].ToString()) + Convert.ToInt32(da_row["amount"].ToString());
							da_row["sale_cost"] = -(supply_price * unit);

							if(tax_add == true)
							{
								da_row["sale_earning"] = -(Convert.ToDouble(tax_pro_price[0]) + Convert.ToDouble(tax_pro_price[1]) - supply_price * unit);
							}
							else
							{
								da_row["sale_earning"] = -(Convert.ToDouble(tax_pro_price[0]) - supply_price * unit);
							}
							
						}
						else	//다른 입출이면
						{
							// Donations, samples, support and any unrecognised code bring no
							// revenue. The cost still counts, and the earning is its negative:
							// unit 2 at 300 gives cost 600 and earning -600.
							da_row["unit"] = unit;
							da_row["unit_price"] = uni_price;
							da_row["supply_price"] = "0";
							da_row["amount"] = "0";
							da_row["total_price"] = "0";
							da_row["sale_cost"] = supply_price * unit;
							da_row["sale_earning"] = -(supply_price * unit);
						}
						//----- 순서 변경 가능 ------//

						//소수점 두자리 포맷으로 변화
						da_row["unit"] = com(da_row["unit"].ToString(),true,"unit");
						da_row["unit_price"] = com(da_row["unit_price"].ToString(),true,"price");
						// Every amount column is rewritten in display form; the totals below
						// depend on stripping "," from these strings.
						da_row["supply_price"] = com_clong(da_row["supply_price"].ToString(),true);
						da_row["amount"] = com_clong(da_row["amount"].ToString(),true);
						da_row["total_price"] = com_clong(da_row["total_price"].ToString(),true);
						da_row["sale_cost"] = com(da_row["sale_cost"].ToString(), true,"price");
						da_row["sale_earning"] = com(da_row["sale_earning"].ToString(),true,"price");

						da_row["keyindex"] = Oledbreader["bp.keyindex"];
						// Line breaks in the memo become spaces, so each row's memo stays on one
						// line.
						da_row["memo"] = Oledbreader["addinfo"].ToString().Replace('\n', ' ').Replace('\r' , ' ');
						da_row["pmemo"] = Oledbreader["pmemo"].ToString();

						// A new keyindex means the previous voucher ended. Its charge rows are
						// added now, before the current row, so they sit directly under that
						// voucher's items. etc_check suppresses them entirely.
						if(oldkeyindex != "" && oldkeyindex != da_row["keyindex"].ToString() && !etc_check)
						{
							if(amount_tax != "0")
							{
								sub_row = dt.NewRow();
								sub_row.RowError = "5";
								// The last row in dt still belongs to the previous voucher,
								// because the current row is added only at the end of the
								// iteration.
								sub_row["bsdate"] = dt.Rows[dt.Rows.Count-1]["bsdate"];
								sub_row["oname"] = dt.Rows[dt.Rows.Count-1]["oname"];
								sub_row["keyindex"] = oldkeyindex;
								sub_row["pstandard"] = "(할인액)";
								// The discount is shown as a negative total and earning and is
								// subtracted from the day and month totals. The cost and card-fee
								// rows below are added with their stored sign.
								sub_row["total_price"] = com_clong((-ConvertInt64(amount_tax)).ToString(),true);
								sub_row["sale_earning"] = com_clong((-ConvertInt64(amount_tax)).ToString(),true);
								dt.Rows.Add(sub_row);

								totaltotal = totaltotal - ConvertInt64(Convert.ToDouble(amount_tax));
								montotaltotal = montotaltotal - ConvertInt64(Convert.ToDouble(amount_tax));
								totalearning = totalearning - ConvertInt64(Convert.ToDouble(amount_tax));
								montotalearning = montotalearning - ConvertInt64(Convert.ToDouble(amount_tax));
							}

							if(sale_price != "0")
							{
								sub_row = dt.NewRow();
								sub_row.RowError = "5";
								sub_row["bsdate"] = dt.Rows[dt.Rows.Count-1]["bsdate"];
								sub_row["oname"] = dt.Rows[dt.Rows.Count-1]["oname"];
								sub_row["keyindex"] = oldkeyindex;
								sub_row["pstandard"] = "(제비용)";
								sub_row["total_price"] = com_clong(sale_price,true);
								sub_row["sale_earning"] = com_clong(sale_price,true);
								dt.Rows.Add(sub_row);

								totaltotal = totaltotal + ConvertInt64(Convert.ToDouble(sale_price));
								montotaltotal = montotaltotal + ConvertInt64(Convert.ToDouble(sale_price));
								totalearning = totalearning + ConvertInt64(Convert.ToDouble(sale_price));
								montotalearning = montotalearning + ConvertInt64(Convert.ToDouble(sale_price));
							}

							if(card_price != "0")
							{
								sub_row = dt.NewRow();
								sub_row.RowError = "5";
								sub_row["bsdate"] = dt.Rows[dt.Rows.Count-1]["bsdate"];
								sub_row["oname"] = dt.Rows[dt.Rows.Count-1]["oname"];
								sub_row["keyindex"] = oldkeyindex;
								sub_row["pstandard"] = "(카드수수료)";
								sub_row["total_price"] = com_clong(card_price,true);
								sub_row["sale_earning"] = com_clong(card_price,true);
								dt.Rows.Add(sub_row);

								totaltotal = totaltotal + ConvertInt64(Convert.ToDouble(card_price));
								montotaltotal = montotaltotal + ConvertInt64(Convert.ToDouble(card_price));
								totalearning = totalearning + ConvertInt64(Convert.ToDouble(card_price));
								montotalearning = montotalearning + ConvertInt64(Convert.ToDouble(card_price));
							}

							Application.DoEvents();
						}
				
						// Checked after the charge rows, so a voucher's charges count toward the
						// day it belongs to before that day's totals are flushed.
						if(olddate != "" && olddate != da_row["bsdate"].ToString())
						{
							diagram_sale_statement(olddate, totalunit, totalsupply, totalamount, totaltotal, totalcost, totalearning, "일계");
							
							totalunit = totaltotal = totalamount = totalsupply = 0;
							totalcost = totalearning = 0;

						}

						// The month check follows the day check, so at a month boundary the last
						// "일계" row comes before the "월계" row.
						if(oldmonth != "" && oldmonth != da_row["bsdate"].ToString().Substring(0,7))
						{
							diagram_sale_statement(oldmonth, montotalunit, montotalsupply, montotalamount, montotaltotal, montotalcost, montotalearning, "월계");

							alltotalunit = alltotalunit + montotalunit;
							alltotalsupply = alltotalsupply + montotalsupply;
							alltotalamount = alltotalamount + montotalamount;
							alltotaltotal = alltotaltotal + montotaltotal;
							alltotalcost = alltotalcost + montotalcost;
							alltotalearning = alltotalearning + montotalearning;

							montotalunit = montotaltotal = montotalamount = montotalsupply = 0;
							montotalcost = montotalearning = 0;
						}

						oldunit = unit;
						// The totals are taken from the formatted columns rather than the raw
						// values, so they carry the same rounding as the displayed rows.
						oldsupply = ConvertInt64(Convert.ToDouble(da_row["supply_price"].ToString().Replace(",","")));
						oldamount = ConvertInt64(da_row["amount"].ToString().Replace(",",""));
						oldtotal = ConvertInt64(Convert.ToDouble(da_row["total_price"].ToString().Replace(",","")));
						oldcost = Convert.ToDouble(da_row["sale_cost"].ToString().Replace(",",""));
						oldearning = Convert.ToDouble(da_row["sale_earning"].ToString().Replace(",",""));

						// Return rows already show a negated unit, and the same sign is applied to
						// the unit total.
						if(da_row["sub_type"].ToString()=="반품입")
							oldunit = -oldunit;

						totalunit = totalunit + oldunit;
						totalsupply = totalsupply + oldsupply;
						totalamount = totalamount + oldamount;
						totaltotal = totaltotal + oldtotal;
						totalcost = totalcost + oldcost;
						totalearning = totalearning + oldearning;

						montotalunit = montotalunit + oldunit;
						montotalsupply = montotalsupply + oldsupply;;
						montotalamount = montotalamount + oldamount;
						montotaltotal = montotaltotal + oldtotal;
						montotalcost = montotalcost + oldcost;
						montotalearning = montotalearning + oldearning;

						olddate = da_row["bsdate"].ToString();
						oldmonth = da_row["bsdate"].ToString().Substring(0,7);
						oldkeyindex = da_row["keyindex"].ToString();
						// The voucher-level charges are captured from this record; they are
						// emitted only when the next voucher starts or after the loop ends.
						amount_tax = Oledbreader["sale_price"] == DBNull.Value ? "0" : Oledbreader["sale_price"].ToString();
						sale_price = Oledbreader["etc_price"] == DBNull.Value ? "0" : Oledbreader["etc_price"].ToString();
						card_price = Oledbreader["card_price"] == DBNull.Value ? "0" : Oledbreader["card_price"].ToString();
						
						// Added last, after any charge and subtotal rows for earlier groups, so
						// every subtotal precedes the first row of the next group.
						dt.Rows.Add(da_row);

						Application.DoEvents();
					}
					catch(Exception error)
					{
						exception(error.ToString());
					}
				}

				Oledbreader.Close();

				// Flushes the charge rows of the final voucher, which no later keyindex change
				// could trigger.
				if(dt.Rows.Count!=0)
				{
					if(!etc_check)
					{
						if(amount_tax != "0")
						{
							sub_row = dt.NewRow();
							sub_row.RowError = "5";
							sub_row["bsdate"] = dt.Rows[dt.Rows.Count-1]["bsdate"];
							sub_row["oname"] = dt.Rows[dt.Rows.Count-1]["oname"];
							sub_row["keyindex"] = oldkeyindex;
							sub_row["pstandard"] = "(할인액)";
							sub_row["total_price"] = com_clong((-ConvertInt64(Convert.ToDouble(amount_tax))).ToString(),true);
							sub_row["sale_earning"] = com_clong((-ConvertInt64(Convert.ToDouble(amount_tax))).ToString(),true);
							dt.Rows.Add(sub_row);

							totaltotal = totaltotal - ConvertInt64(Convert.ToDouble(amount_tax));
							montotaltotal = montotaltotal - ConvertInt64(Convert.ToDouble(amount_tax));
							totalearning = totalearning - ConvertInt64(Convert.ToDouble(amount_tax));
							montotalearning = montotalearning - ConvertInt64(Convert.ToDouble(amount_tax));
						}

						if(sale_price != "0")
						{
							sub_row = dt.NewRow();
							sub_row.RowError = "5";
							sub_row["bsdate"] = dt.Rows[dt.Rows.Count-1]["bsdate"];
							sub_row["oname"] = dt.Rows[dt.Rows.Count-1]["oname"];
							sub_row["keyindex"] = oldkeyindex;
							sub_row["pstandard"] = "(제비용)";
							sub_row["total_price"] = com_clong(sale_price,true);
							sub_row["sale_earning"] = com_clong(sale_price,true);
							dt.Rows.Add(sub_row);

							totaltotal = totaltotal + ConvertInt64(Convert.ToDouble(sale_price));
							montotaltotal = montotaltotal + ConvertInt64(Convert.ToDouble(sale_price));
							totalearning = totalearning + ConvertInt64(Convert.ToDouble(sale_price));
							montotalearning = montotalearning + ConvertInt64(Convert.ToDouble(sale_price));
						}

						if(card_price != "0")
						{
							sub_row = dt.NewRow();
							sub_row.RowError = "5";
							sub_row["bsdate"] = dt.Rows[dt.Rows.Count-1]["bsdate"];
							sub_row["oname"] = dt.Rows[dt.Rows.Count-1]["oname"];
							sub_row["keyindex"] = oldkeyindex;
							sub_row["pstandard"] = "(카드수수료)";
							sub_row["total_price"] = com_clong(card_price,true);
							sub_row["sale_earning"] = com_clong(card_price,true);
							dt.Rows.Add(sub_row);

							totaltotal = totaltotal + ConvertInt64(Convert.ToDouble(card_price));
							montotaltotal = montotaltotal + ConvertInt64(Convert.ToDouble(card_price));
							totalearning = totalearning + ConvertInt64(Convert.ToDouble(card_price));
							montotalearning = montotalearning + ConvertInt64(Convert.ToDouble(card_price));
						}
					}
					
					Application.DoEvents();
				}
			
				// The final day and month are still open when the loop ends, so they are written
				// here, followed by the cumulative row. An empty result gets no total rows.
				if(dt.Rows.Count!=0)
				{
					diagram_sale_statement(olddate, totalunit, totalsupply, totalamount, totaltotal, totalcost, totalearning, "일계");
					diagram_sale_statement(oldmonth, montotalunit, montotalsupply, montotalamount, montotaltotal, montotalcost, montotalearning, "월계");

					alltotalunit = alltotalunit + montotalunit;
					alltotalsupply = alltotalsupply + montotalsupply;
					alltotalamount = alltotalamount + montotalamount;
					alltotaltotal = alltotaltotal + montotaltotal;
					alltotalcost = alltotalcost + montotalcost;
					alltotalearning = alltotalearning + montotalearning;

					diagram_sale_statement("", alltotalunit, alltotalsupply, alltotalamount, alltotaltotal, alltotalcost, alltotalearning, "누계");
				}

			}
			catch(Exception error4)
			{
				exception(error4.ToString());
			}
			return dt; 
		}

		/// <summary>
		/// Appends one subtotal row to dt. type picks the RowError tag and the label in pstandard;
		/// the amounts are formatted the same way as item rows.
		/// </summary>
		private void diagram_sale_statement(string da, double unit, long supply, long amount, long total, double cost, double earning, string type)
		{
			try
			{
				System.Data.DataRow da_row = dt.NewRow();
				if(type == "일계")
				{
					da_row.RowError = "1";
				}else if(type == "월계")
				{
					da_row.RowError = "11";
				}else if(type == "누계")
				{
					da_row.RowError = "111";
				}

				// An empty period gives a bare label such as "(누계)"; otherwise the period is
				// appended, as in "(일계:2024-01-05)".
				if(da != "")
					da_row["pstandard"] = "(" + type + ":" + da + ")";
				else
					da_row["pstandard"] = "(" + type + ")";

				da_row["unit"] = com(unit.ToString(),true,"unit");
				da_row["supply_price"] = com_clong(supply.ToString(),true);
				da_row["amount"] =  com_clong(amount.ToString(),true);
				da_row["total_price"] = com_clong(total.ToString(),true);
				da_row["sale_cost"] = com(cost.ToString(),true,"price");
				da_row["sale_earning"]  = com(earning.ToString(),true,"price");

				dt.Rows.Add(da_row);
			}
			catch(Exception error)
			{
				exception(error.ToString());
			}
		}

		/// <summary>
		/// Appends a subtotal row labelled in pname with raw, unformatted long values. Any
		/// exception, including from a column dt lacks, is passed to exception instead of being
		/// thrown.
		/// </summary>
		private void diagram_sale_office_statement(string da, long supply, long amount, long total, long right, long enury,string type)
		{
			try
			{
				System.Data.DataRow da_row = dt.NewRow();
				if(type == "일계")
				{
					da_row.RowError = "1";
				}else if(type == "월계")
				{
					da_row.RowError = "11";
				}else if(type == "누계")
				{
					da_row.RowError = "111";
				}

					da_row["pname"] = "(" + type + ":" + da + ")";

				da_row["supply_price"] = supply;
				da_row["amount"] = amount;
				da_row["total_price"] = total;
				// The row indexer needs dt to have right_price and right_enury columns; otherwise
				// it throws and this catch handles it.
				da_row["right_price"] = right;
				da_row["right_enury"] = enury;

				dt.Rows.Add(da_row);
			}
			catch(Exception error)
			{
				exception(error.ToString());
			}
		}
	}
}
