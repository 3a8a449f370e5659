/*
 * Builds four summary reports as string-valued DataTables for a date range: purchases by product,
 * sales by office, sales by product and purchases by office. Each method runs xml_load and pumps
 * UI messages, puts the two dates in order, then builds one SQL query. The query joins the
 * Products or Office table to two grouped subqueries over BuySell_Products: one over rows dated
 * before the range (carried over) and one over rows inside it. The rows are read through the
 * shared Oledbcomm and Oledbreader, formatted with com or com_clong, and added up, and a total row
 * is appended. All four methods reuse the class fields dt, Oledbcomm and Oledbreader, and the
 * sales reports also read tax_add.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO.Ports;
using System.Windows.Forms;
namespace selvalin
{
	public partial class DBCONN5
	{
		#region 제품별 구매집계
		/// <summary>
		/// 제품별 구매집계를 출력합니다.
		/// </summary>
		public DataTable db_product_buy_sum(string date_start,string date_end,string product1,string product2)
		{
			// xml_load runs before anything else in each of the four reports. Application.DoEvents
			// lets the form process pending window messages before the query blocks the UI thread.
			xml_load();
			Application.DoEvents();
			string sql="";
			// dt is a class field, so each call replaces it with a fresh table named "all". The
			// same object is also the return value.
			dt=new DataTable("all");
			DateTime date_temp;			
			// Both dates are parsed outside the try block. An unparsable string therefore throws
			// to the caller instead of going to exception().
			DateTime d1=Convert.ToDateTime(date_start);
			DateTime d2=Convert.ToDateTime(date_end);			
			// A reversed range is swapped so that d1 is always the earlier day and d2 the later. A
			// caller may pass the two dates in either order and get the same report.
			if(Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
			{
				date_temp=Convert.ToDateTime(date_start);
				d1=Convert.ToDateTime(date_end);
				d2=Convert.ToDateTime(date_temp);
			}
			try
			{
				string where="";
				// The optional filter compares the comma-joined text
				// "pcode,pname,pstandard,pdstandard" as a string between the two bounds. Callers
				// must pass product1 and product2 in that same joined form. OleDb binds parameters
				// by position, so they must be added in the order @p1, @p2.
				if(product1!="")
				{
					Oledbcomm.Parameters.Clear();
					Oledbcomm.Parameters.Add("@p1", product1);
					Oledbcomm.Parameters.Add("@p2", product2);
					where = "where pcode+','+pname+','+pstandard+','+pdstandard between @p1 AND @p2 ";
				}

				// A left outer join keeps every product, even one with no movements.
				// IIf(IsNull(...),0,...) turns the missing subquery values into 0, so the reader
				// never returns DBNull for these columns.
				sql="SELECT P.num,pcode,pname,pstandard,pdstandard, ";
				//----이월분
				sql+="IIf(IsNull(S1.uni1),0,S1.uni1) AS units1, ";
				//공급가격+부가세포함---입고
				sql+="IIf(IsNull(S1.price1),0,S1.price1) AS prices1, ";
				//----기간내
				sql+="IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";
				sql+="IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";
				sql+="IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2 ";
				sql+="FROM   ( Products AS P ";
				sql+="LEFT OUTER JOIN ";
				// Carry-over subquery: units are summed with sub_type 2 negated. The amount adds
				// supply plus tax for sub_type 7 or 10, subtracts it for 2, and ignores other
				// types. Example: a sub_type 7 row with unit 5 and amount 1000+100, and a sub_type
				// 2 row with unit 2 and amount 400+40, give uni1 3 and price1 660.
				sql+="(SELECT p_num, SUM(IIf((sub_type=2),(unit*-1),unit)) AS uni1, ";
				//--이월잔액(공급가+부가세 포함 , 출고는 -로 처리하기)
				sql+="SUM(IIF((sub_type in (7,10)),supply_price+tax_price,IIF((sub_type=2),-1*(supply_price+tax_price),0))) AS price1 ";
				sql+="FROM    BuySell_Products AS S1 ";
				sql+="WHERE atype=1 ";
				// The carry-over covers only rows dated earlier than the value make_start returns
				// for d1. The period subquery below starts from that same value, so no row falls
				// in both subqueries.
				sql+=" AND (bsdate<cdate('"+make_start(d1,"day")+"')) ";
				sql+="GROUP BY p_num ";
				sql+=")  AS S1 ON(P.num = S1.p_num)) ";
				sql+="LEFT OUTER JOIN ";
				// The period subquery uses the same sign rules, but it keeps supply and tax as
				// separate sums so that each can fill its own report column.
				sql+="(SELECT p_num, SUM(IIf((sub_type=2),(unit*-1),unit)) AS uni2, ";
				sql+="SUM(IIF((sub_type in (7,10)),supply_price,IIF((sub_type=2),-1*(supply_price),0))) AS sprice2, ";
				sql+="SUM(IIF((sub_type in (7,10)),tax_price,IIF((sub_type=2),-1*(tax_price),0))) AS tprice2 ";
				sql+="FROM    BuySell_Products AS S2 ";
				sql+="WHERE atype=1 ";
				sql+=" AND (bsdate between cdate('"+make_start(d1,"day")+"') and cdate('"+make_end(d2,"day")+"')) ";
				sql+="GROUP BY p_num ";
				// The filter text begins with "where" here because the product query has no WHERE
				// clause of its own.
				sql+=")  AS S2 ON(P.num = S2.p_num) "+where;
				sql+=" ORDER BY pcode,pname,pstandard,pdstandard";
				
				//이월분
				dt.Columns.Add("pcode");
				// Columns are added without a type, so each one is a string column. Every value
				// stored in them is the formatted text from com or com_clong.
				dt.Columns.Add("pname");
				dt.Columns.Add("pstandard");
				dt.Columns.Add("pdstandard");
				dt.Columns.Add("pre_unit");
				dt.Columns.Add("pre_price");
				//기간분
				dt.Columns.Add("unit");  
				dt.Columns.Add("supply");
				dt.Columns.Add("amount");
				dt.Columns.Add("price");	
				//누계 (이월과 기간을 합함)
				dt.Columns.Add("final_unit");
				dt.Columns.Add("final_price");
				//출력한 금액 합산용
				long price,supply,amount,price1,price2,price3,price_sum,price_final;
				double unit,units1,unit1,unit2;
				
				unit=unit1=unit2=units1=0; 
				price2=price1=supply=amount=price=price_final=0;
				price_final=price3=price2=price1=price_sum=0;
				Oledbcomm.CommandText=sql;
				try{
					Oledbreader=Oledbcomm.ExecuteReader();
				}catch(Exception ee){exception(ee.ToString());}
				while(Oledbreader.Read())
				{
					try{					    
						// Each row is built inside its own try. A failing product is reported
						// through exception() and skipped, and the loop goes on to the next one.
						DataRow dr=dt.NewRow();
						//제품정보
						dr["pcode"]=Oledbreader["pcode"];
						dr["pname"]=Oledbreader["pname"];
						dr["pstandard"]=Oledbreader["pstandard"];
						dr["pdstandard"]=Oledbreader["pdstandard"];
						//이월잔액
						price=price1=price2=price3=0;
						unit1=unit2=0;
						// Values go through ToString before parsing. This works because the SQL
						// already replaced nulls with 0.
						unit1=Convert.ToDouble(Oledbreader["units1"].ToString());
						price=ConvertInt64(Oledbreader["prices1"].ToString()) ;
						//기간내
						unit2=Convert.ToDouble(Oledbreader["units2"].ToString());
						price3=ConvertInt64(Oledbreader["sprices2"].ToString()) ;
						price1=ConvertInt64(Oledbreader["tprices2"].ToString()) ;
						// price2 is the period total including tax, for example supply 2000 plus
						// tax 200 gives 2200.
						price2=price3+price1;
						//이월분
						dr["pre_unit"]=com(unit1.ToString(),true,"unit");
						dr["pre_price"]=com_clong(price.ToString(),true);
						//기간분
						dr["unit"]=com(unit2.ToString(),true,"unit");
						dr["supply"]=com_clong((price3).ToString(),true);
						dr["amount"]=com_clong((price1).ToString(),true);
						dr["price"]=com_clong((price2).ToString(),true);
						dr["price"]=com_clong((price3+price1).ToString(),true);
						dr["pre_price"]=com_clong(price.ToString(),true);
						//누계
						dr["final_unit"]=com((unit2+unit1).ToString(),true,"unit");
						dr["final_price"]=com_clong((price2+price).ToString(),true);
						//누계를 구함
						units1+=unit2;
						supply+=price3;
						amount+=price1;
						price_sum+=price2;
						unit+=unit2+unit1;
						price_final+=price2+price;
						dt.Rows.Add(dr);
					}catch(Exception aa){exception(aa.ToString());}
				}
				Oledbreader.Close();
				//합계추가
				if(dt.Rows.Count != 0)
				{
					// The total row is appended only when at least one product row exists. Its
					// RowError "1" is the marker that flags it apart from the data rows. The label
					// sits in pstandard, and the carry-over columns are left empty.
					DataRow dr=dt.NewRow();
					dr.RowError="1";//줄바꿈 조건(이줄에서만 사용한다.)
					dr["pstandard"]="(누계)";
					dr["unit"]=com(units1.ToString(),true,"unit");
					dr["supply"]=com_clong((supply).ToString(),true);
					dr["amount"]=com_clong((amount).ToString(),true);
					dr["price"]=com_clong((price_sum).ToString(),true);
					//누계
					dr["final_unit"]=com((unit).ToString(),true,"unit");
					dr["final_price"]=com_clong(price_final.ToString(),true);
					dt.Rows.Add(dr);
				}
			}
			catch(Exception ee){exception(ee.ToString());}
			return dt;
		}
		#endregion
		#region 21.거래처별 판매집계
		/// <summary>
		/// 거래처별 판매집계 일 때
		/// </summary>
		public DataTable db_office_sale_sum(string date_start,string date_end,string office1,string office2)
		{
			// Same setup as the product purchase report, but grouped by office and restricted to
			// sales rows (atype 2).
			xml_load();
			Application.DoEvents();
			string sql="";
			dt=new DataTable("all");
			DateTime date_temp;			
			DateTime d1=Convert.ToDateTime(date_start);
			DateTime d2=Convert.ToDateTime(date_end);
			if(Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
			{
				date_temp=Convert.ToDateTime(date_start);
				d1=Convert.ToDateTime(date_end);
				d2=Convert.ToDateTime(date_temp);
			}
			try
			{
				string where="";
				// This filter begins with AND because the main query ends with its own WHERE on
				// otype. The bounds must use the joined form "ocode,onames".
				if(office1!="")
				{
					Oledbcomm.Parameters.Clear();
					Oledbcomm.Parameters.Add("@o1", office1);
					Oledbcomm.Parameters.Add("@o2", office2);
					where = "AND O.ocode+','+O.onames between @o1 AND @o2 ";
				}

				sql="SELECT O.num,ocode,onames, ";
				//----이월분
				sql+="IIf(IsNull(S1.uni1),0,S1.uni1) AS units1, ";//이월수운
				// The carry-over supply and tax come back separately so the loop can build the
				// margin with or without tax.
				sql+="IIf(IsNull(S1.prices),0,S1.prices) AS pricess, ";//이월공급
				sql+="IIf(IsNull(S1.pricet),0,S1.pricet) AS pricest, ";//이월부가세
				sql+="IIf(IsNull(S1.stock1),0,S1.stock1) AS stocks1, ";//이월 매입가
				sql+="IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";//수운
				sql+="IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";//공급
				sql+="IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2, ";//부가세
				sql+="IIf(IsNull(S2.stock2),0,S2.stock2) AS stocks2 ";//매입가
				sql+="FROM   ( Office AS O ";
				sql+="LEFT OUTER JOIN ";
				//공급가격 부가세별 따로
				sql+="(SELECT o_num, SUM(unit) AS uni1, ";//수운
				// Sales amounts count sub_type 1 and 4 as positive, subtract sub_type 8, and
				// ignore every other type.
				sql+="SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS prices, ";//출고(에누리 공급제외)
				sql+="SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS pricet, ";//출고(에누리 부가제뺌)
				//매입가 되는 시점(출고-반품)
				sql+="SUM(stock_price*IIf((sub_type=8),(unit*-1),unit)) AS stock1 ";
				sql+="FROM    BuySell_Products AS S1 ";
				sql+="WHERE atype=2";
				sql+=" AND (bsdate<cdate('"+make_start(d1,"day")+"')) ";
				sql+="GROUP BY o_num ";
				sql+=")  AS S1 ON(O.num = S1.o_num)) ";
				sql+="LEFT OUTER JOIN ";
				sql+="(SELECT o_num, SUM(unit) AS uni2, ";
				sql+="SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS sprice2, ";
				sql+="SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS tprice2, ";
				// The period cost counts only sub_types 1, 4 and 8, so other types add 0 to
				// stock2.
				sql+="SUM(stock_price*IIf((sub_type=8),(unit*-1),IIF((sub_type in (1,4)),unit,0))) AS stock2 ";
				sql+="FROM    BuySell_Products AS S2 ";
				sql+="WHERE atype=2";
				sql+=" AND (bsdate between cdate('"+make_start(d1,"day")+"') and cdate('"+make_end(d2,"day")+"')) ";
				sql+="GROUP BY o_num ";
				// Only offices whose otype is 2, 3 or 4 are listed.
				sql+=")  AS S2 ON(O.num = S2.o_num) WHERE otype in (2,3,4) "+where;
				sql+=" ORDER BY ocode,onames";
				//이월분
				dt.Columns.Add("ocode");
				dt.Columns.Add("onames");
				dt.Columns.Add("pre_price");
				dt.Columns.Add("pre_merit");  
				//기간분
				dt.Columns.Add("supply");
				dt.Columns.Add("amount");
				dt.Columns.Add("price");	
				dt.Columns.Add("stock");
				dt.Columns.Add("merit");
				//누계 (이월과 기간을 합함)
				dt.Columns.Add("final_price");
				dt.Columns.Add("final_merit");
				//출력한 금액 합산용
				long price,price1,supply1,amount1,price_final;
				long supply,amount,unit_final;
				double  merit1,merit,stock,merit2,merit_final,stock2_temp;
				merit=stock=merit1=merit2=merit_final=0;
				price=0L;
				supply=amount=supply1=amount1=0L;
				price1=0L;
				unit_final=0L;
				price_final=0L;
				stock2_temp=0;
				merit1=0;
				Oledbcomm.CommandText=sql;
				try{
					Oledbreader=Oledbcomm.ExecuteReader();
				}catch(Exception ee){exception(ee.ToString());}
				while(Oledbreader.Read())
				{
					try{					    
						DataRow dr=dt.NewRow();
						//거래처정보
						dr["ocode"]=Oledbreader["ocode"];
						dr["onames"]=Oledbreader["onames"];
						//이월액
						price=0L;
						// price and the margins are reset for each office so that values from the
						// previous reader row do not carry over.
						merit1=merit2=0;
						//--이월출고액(공급+부가세(에누리는 제외))
						price=ConvertInt64(Oledbreader["pricess"].ToString()) +
							ConvertInt64(Oledbreader["pricest"].ToString())  ;
						//--이월순매출(공급+부가세(에누리 제외))-이월매입가
						if(tax_add)//부가세포함
						{
							// tax_add decides whether the carry-over margin includes tax. With
							// pricess 1000, pricest 100 and stocks1 700, the margin is 400 when
							// tax is included and 300 when it is not.
							merit2=ConvertInt64(Oledbreader["pricess"].ToString())+
								ConvertInt64(Oledbreader["pricest"].ToString())-
								Convert.ToDouble(Oledbreader["stocks1"].ToString());
						}
						else//공급가격 별도 
						{
							merit2=ConvertInt64(Oledbreader["pricess"].ToString())-
								Convert.ToDouble(Oledbreader["stocks1"].ToString());
						}
						unit_final=supply1=amount1=0L;
						supply1=ConvertInt64(Oledbreader["sprices2"].ToString());							
						amount1=ConvertInt64(Oledbreader["tprices2"].ToString());
						// unit_final here holds the period amount, supply plus tax, not a unit
						// count.
						unit_final=supply1+amount1;
						// An office whose period amount and carry-over amount are both 0 is
						// skipped. The partly filled dr is never added, and nothing is added to
						// the totals. The check looks at amounts only, not at stock or units.
						if(unit_final == 0 && price == 0)
							continue;
						//매입가 주의(누계는 기초잔액은 입고로 계산을 안한다.)
						stock2_temp=Convert.ToDouble(Oledbreader["stocks2"].ToString());
						if(tax_add)//부가세포함
						{
							// Period margin: supply1 2000, amount1 200 and stock 1500 give 700
							// with tax included, or 500 with supply only.
							merit1=supply1+amount1-stock2_temp;
						}
						else//공급가격 별도
						{
							merit1=supply1-stock2_temp;
						}
						dr["pre_price"]=com_clong(price.ToString(),true);
						dr["supply"]=com_clong(supply1.ToString(),true);
						dr["amount"]=com_clong(amount1.ToString(),true);
						dr["price"]=com_clong(unit_final.ToString(),true);
						dr["stock"]=com(stock2_temp.ToString(),true,"price");
						dr["price"]=com_clong(unit_final.ToString(),true);
						dr["pre_price"]=com_clong(price.ToString(),true);
						dr["merit"]=com(merit1.ToString(),true,"price");
						// The final columns add the period and carry-over figures: amounts as
						// longs, margins as doubles formatted with the "price" mode.
						dr["final_price"]=com_clong((unit_final+price).ToString(),true);
						dr["final_merit"]=com((merit1+merit2).ToString(),true,"price");
						dr["pre_merit"]=com(merit2.ToString(),true,"price");
						// Totals cover period supply, tax, amount, cost and margin, plus the
						// carry-over-inclusive final amount and margin.
						supply+=supply1;
						amount+=amount1;
						price1+=unit_final;
						stock+=stock2_temp;
						merit+=merit1;//누계를 구함
						price_final+=unit_final+price;
						merit_final+=merit1+merit2;
						dt.Rows.Add(dr);
					}catch(Exception aa){exception(aa.ToString());}
				}
				Oledbreader.Close();
				//합계추가
				if(dt.Rows.Count != 0)
				{
					// The total row is labelled in onames and flagged with RowError "1". Its
					// carry-over columns stay empty.
					DataRow dr=dt.NewRow();
					dr.RowError="1";//줄바꿈 조건(이줄에서만 사용한다.)
					dr["onames"]="(누계)";
					dr["supply"]=com_clong(supply.ToString(),true);
					dr["amount"]=com_clong(amount.ToString(),true);
					dr["price"]=com_clong(price1.ToString(),true);
					dr["stock"]=com(stock.ToString(),true,"price");
					dr["merit"]=com(merit.ToString(),true,"price");
					dr["final_price"]=com_clong(price_final.ToString(),true);
					dr["final_merit"]=com(merit_final.ToString(),true,"price");
					dt.Rows.Add(dr);
				}
			}catch(Exception ee){exception(ee.ToString());}
			return dt;
		}
		#endregion

		#region 24.제품별 매출집계
		/// <summary>
		/// 제품별 매출집계 일 때
		/// </summary>
		public DataTable db_product_sale_sum(string date_start,string date_end,string product1,string product2)
		{
			// Sales by product: the same queries as the office sales report but grouped by p_num,
			// with signed units and no filter on otype.
			xml_load();
			Application.DoEvents();
			string sql="";
			dt=new DataTable("all");
			DateTime date_temp;			
			DateTime d1=Convert.ToDateTime(date_start);
			DateTime d2=Convert.ToDateTime(date_end);
			if(Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
			{
				date_temp=Convert.ToDateTime(date_start);
				d1=Convert.ToDateTime(date_end);
				d2=Convert.ToDateTime(date_temp);
			}
			try
			{
				string where="";
				// This uses the same joined-key filter as the product purchase report, and again
				// it is the query's only WHERE.
				if(product1!="")
				{
					Oledbcomm.Parameters.Clear();
					Oledbcomm.Parameters.Add("@p1", product1);
					Oledbcomm.Parameters.Add("@p2", product2);
					where = "where pcode+','+pname+','+pstandard+','+pdstandard between @p1 AND @p2 ";
				}
				sql="SELECT P.num,pcode,pname,pstandard,pdstandard, ";
				//----이월분
				sql+="IIf(IsNull(S1.uni1),0,S1.uni1) AS units1, ";//이월수운
				sql+="IIf(IsNull(S1.prices),0,S1.prices) AS pricess, ";//이월공급
				sql+="IIf(IsNull(S1.pricet),0,S1.pricet) AS pricest, ";//이월부가세
				sql+="IIf(IsNull(S1.stock1),0,S1.stock1) AS stocks1, ";//이월 매입가
				sql+="IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";//수운
				sql+="IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";//공급
				sql+="IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2, ";//부가세
				sql+="IIf(IsNull(S2.stock2),0,S2.stock2) AS stocks2 ";//매입가
				
				sql+="FROM   ( Products AS P ";
				sql+="LEFT OUTER JOIN ";
				//공급가격 부가세별 따로
				sql+="(SELECT p_num, SUM(IIf((sub_type=8),(unit*-1),unit)) AS uni1, ";//수운
				// As in the office report, sub_type 1 and 4 add to the sums, 8 subtracts and other
				// types add nothing. In this query the unit sums also negate sub_type 8.
				sql+="SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS prices, ";//출고(에누리 공급제외)
				sql+="SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS pricet, ";//출고(에누리 부가제뺌)
				//매입가 되는 시점(출고-반품)
				sql+="SUM(stock_price*IIf((sub_type=8),(unit*-1),unit)) AS stock1 ";
				sql+="FROM    BuySell_Products AS S1 ";
				sql+="WHERE atype=2 ";
				sql+=" AND (bsdate<cdate('"+make_start(d1,"day")+"')) ";
				sql+="GROUP BY p_num ";
				sql+=")  AS S1 ON(P.num = S1.p_num)) ";
				sql+="LEFT OUTER JOIN ";
				sql+="(SELECT p_num, SUM(IIf((sub_type=8),(unit*-1),unit)) AS uni2, ";
				sql+="SUM(IIF((sub_type in (1,4)),supply_price,IIF((sub_type=8),-1*(supply_price),0))) AS sprice2, ";
				sql+="SUM(IIF((sub_type in (1,4)),tax_price,IIF((sub_type=8),-1*(tax_price),0))) AS tprice2, ";
				// As in the office sales report, the period cost leaves out sub_types other than
				// 1, 4 and 8.
				sql+="SUM(stock_price*IIf((sub_type=8),(unit*-1),IIF((sub_type in (1,4)),unit,0))) AS stock2 ";
				sql+="FROM    BuySell_Products AS S2 ";
				sql+="WHERE atype=2 ";
				sql+=" AND (bsdate between cdate('"+make_start(d1,"day")+"') and cdate('"+make_end(d2,"day")+"')) ";
				sql+="GROUP BY p_num ";
				sql+=")  AS S2 ON(P.num = S2.p_num) "+where;
				sql+=" ORDER BY pcode,pname,pstandard,pdstandard";
				
				//이월분
				dt.Columns.Add("pcode");
				dt.Columns.Add("pname");
				dt.Columns.Add("pstandard");
				dt.Columns.Add("pdstandard");
				dt.Columns.Add("pre_unit");
				dt.Columns.Add("pre_price");
				dt.Columns.Add("pre_merit");  
				//기간분
				dt.Columns.Add("unit");
				dt.Columns.Add("supply");
				dt.Columns.Add("amount");
				dt.Columns.Add("price");	
				dt.Columns.Add("stock");
				dt.Columns.Add("merit");
				//누계 (이월과 기간을 합함)
				dt.Columns.Add("final_unit");
				dt.Columns.Add("final_price");
				dt.Columns.Add("final_merit");
				//출력한 금액 합산용
				long price,price1,price_final;
				long supply,amount,unit_final,supply_temp,amount_temp;
				double unit1,unit2,unit_final1;
				double  merit1,stock2,merit,stock,merit_final,unit;
				double merit_pre;
				unit1=merit=stock=unit_final1=merit_final=
					merit1=stock2=0;
				unit_final=0L;
				supply=amount=supply_temp=amount_temp=0L;
				price1=0L;
				price=0L;
				price_final=0L;
				unit=unit2=0;
				merit1=merit_pre=0;
				Oledbcomm.CommandText=sql;
				try{
					Oledbreader=Oledbcomm.ExecuteReader();
				}catch(Exception ee){exception(ee.ToString());}
				while(Oledbreader.Read())
				{
					try{					    
						DataRow dr=dt.NewRow();
						//제품정보
						dr["pcode"]=Oledbreader["pcode"];
						dr["pname"]=Oledbreader["pname"];
						dr["pstandard"]=Oledbreader["pstandard"];
						dr["pdstandard"]=Oledbreader["pdstandard"];						
						//기간전 이전
						price=supply=amount=unit_final=0L;
						unit2=merit_pre=merit1=unit1=0;
						unit1=Convert.ToDouble(Oledbreader["units1"].ToString());  //이월출고	
						//이월출고액(공급+부가세(에누리는 제외))
						price=ConvertInt64(Oledbreader["pricess"].ToString()) +
							ConvertInt64(Oledbreader["pricest"].ToString())  ;
						//이월순매출(공급+부가세(에누리 제외))-이월매입가
						if(tax_add)//부가세포함
						{
							// The carry-over margin follows tax_add in the same way as the office
							// report: supply plus tax minus cost, or supply minus cost.
							merit_pre=Convert.ToDouble(Oledbreader["pricess"].ToString())+
								ConvertInt64(Oledbreader["pricest"].ToString())-
								Convert.ToDouble(Oledbreader["stocks1"].ToString());
						}
						else//공급가격 별도 
						{
							merit_pre=Convert.ToDouble(Oledbreader["pricess"].ToString())-
								Convert.ToDouble(Oledbreader["stocks1"].ToString());
						}						
						unit2=Convert.ToDouble(Oledbreader["units2"].ToString());
						supply=ConvertInt64(Oledbreader["sprices2"].ToString()) ;
						amount=ConvertInt64(Oledbreader["tprices2"].ToString()) ;
						// unit_final holds the period amount (supply plus tax), not units.
						unit_final=supply+amount;
						stock2=Convert.ToDouble(Oledbreader["stocks2"].ToString());
						dr["pre_unit"]=com(unit1.ToString(),true,"unit");
						dr["pre_price"]=com_clong(price.ToString(),true);
						dr["unit"]=com(unit2.ToString(),true,"unit");
						dr["supply"]=com_clong(supply.ToString(),true);
						dr["amount"]=com_clong(amount.ToString(),true);
						dr["price"]=com_clong(unit_final.ToString(),true);
						dr["stock"]=com(stock2.ToString(),true,"price");
						dr["price"]=com_clong((supply+amount).ToString(),true);
						dr["pre_price"]=com_clong(price.ToString(),true);
						// The period margin is written to the row here and recomputed into merit1
						// below with the same tax_add rule, so that it can feed final_merit and
						// the totals.
						if(tax_add)//부가세포함
						{
							dr["merit"]=com((supply+amount-stock2).ToString(),true,"price");
						}
						else
						{
							dr["merit"]=com((supply-stock2).ToString(),true,"price");
						}
						dr["final_unit"]=com((unit2+unit1).ToString(),true,"unit");
						dr["final_price"]=com_clong((unit_final+price).ToString(),true);
						//합산용 변수
						merit1=tax_add ? supply+amount-stock2 : supply-stock2;
						dr["final_merit"]=com((merit1+merit_pre).ToString(),true,"price");
						dr["pre_merit"]=com(merit_pre.ToString(),true,"price");
						unit+=unit2;
						supply_temp+=supply;
						amount_temp+=amount;
						price1+=unit_final;
						stock+=stock2;
						merit+=merit1;
						// The totals keep period units in unit and carry-over plus period units in
						// unit_final1.
						unit_final1+=unit1+unit2;//좌측의 합계변수.이월량+기간
						price_final+=unit_final+price;//합계의 이월액+기간액
						merit_final+=merit1+merit_pre;
						dt.Rows.Add(dr);
					}catch(Exception aa){exception(aa.ToString());}
				}
				Oledbreader.Close();
				//합계추가
				if(dt.Rows.Count != 0)
				{
					// The total row is added once after the loop. It holds only period and final
					// totals, marked with RowError "1" and labelled in pstandard.
					DataRow dr=dt.NewRow();
					dr.RowError="1";//줄바꿈 조건(이줄에서만 사용한다.)
					dr["pstandard"]="(누계)";
					dr["unit"]=com(unit.ToString(),true,"unit");
					dr["supply"]=com_clong(supply_temp.ToString(),true);
					dr["amount"]=com_clong(amount_temp.ToString(),true);
					dr["price"]=com_clong(price1.ToString(),true);
					dr["stock"]=com(stock.ToString(),true,"price");
					dr["merit"]=com(merit.ToString(),true,"price");
					//이월포함된 누계
					dr["final_unit"]=com((unit_final1).ToString(),true,"unit");
					dr["final_price"]=com_clong(price_final.ToString(),true);
					dr["final_merit"]=com(merit_final.ToString(),true,"price");
					dt.Rows.Add(dr);
				}
			}catch(Exception ee){exception(ee.ToString());}
			return dt;
		}
		#endregion

		#region 19.거래처별 구매집계
		/// <summary>
		/// Purchases by office: carry-over and period purchase amounts (atype 1) per office, shown
		/// as totals only and without units or margins.
		/// </summary>
		public DataTable db_office_buy_sum(string date_start,string date_end,string office1,string office2)
		{
			xml_load();
			Application.DoEvents();
			string sql="";
			dt=new DataTable("all");
			DateTime date_temp;			
			DateTime d1=Convert.ToDateTime(date_start);
			DateTime d2=Convert.ToDateTime(date_end);			
			if(Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
			{
				date_temp=Convert.ToDateTime(date_start);
				d1=Convert.ToDateTime(date_end);
				d2=Convert.ToDateTime(date_temp);
			}
			try
			{
				string where="";
				// The filter is appended after the main WHERE on otype, so it starts with AND and
				// takes bounds in the "ocode,onames" form.
				if(office1!="")
				{
					Oledbcomm.Parameters.Clear();
					Oledbcomm.Parameters.Add("@o1", office1);
					Oledbcomm.Parameters.Add("@o2", office2);
					where = " AND O.ocode+','+O.onames between @o1 AND @o2 ";
				}

				sql="SELECT O.num,ocode,onames, ";

				//----이월분
				sql+="IIf(IsNull(S1.uni1),0,S1.uni1) AS units1, ";
				sql+="IIf(IsNull(S1.price1),0,S1.price1) AS prices1, ";
				//----기간내
				sql+="IIf(IsNull(S2.uni2),0,S2.uni2) AS units2, ";
				sql+="IIf(IsNull(S2.sprice2),0,S2.sprice2) AS sprices2, ";
				sql+="IIf(IsNull(S2.tprice2),0,S2.tprice2) AS tprices2 ";
				sql+="FROM   ( Office AS O ";
				sql+="LEFT OUTER JOIN ";

				//공급가격 부가세 별로 표시
				
				sql+="(SELECT o_num, SUM(unit) AS uni1, ";
				// The carry-over amount adds supply plus tax for sub_type 7 or 10, subtracts it
				// for sub_type 2, and ignores other types.
				sql+="SUM(IIF((sub_type in (7,10)),supply_price+tax_price,IIF((sub_type=2),-1*(supply_price+tax_price),0))) AS price1 ";
				sql+="FROM    BuySell_Products AS S1 ";
				sql+="WHERE atype=1 ";
				sql+=" AND (bsdate<cdate('"+make_start(d1,"day")+"')) ";
				sql+="GROUP BY o_num ";
				sql+=")  AS S1 ON(O.num = S1.o_num)) ";
				sql+="LEFT OUTER JOIN ";
				sql+="(SELECT o_num, SUM(unit) AS uni2, ";
				sql+="SUM(IIF((sub_type in (7,10)),supply_price,IIF((sub_type=2),-1*(supply_price),0))) AS sprice2, ";
				sql+="SUM(IIF((sub_type in (7,10)),tax_price,IIF((sub_type=2),-1*(tax_price),0))) AS tprice2 ";
				sql+="FROM    BuySell_Products AS S2 ";
				sql+="WHERE atype=1 ";
				sql+=" AND (bsdate between cdate('"+make_start(d1,"day")+"') and cdate('"+make_end(d2,"day")+"')) ";
				sql+="GROUP BY o_num ";
				// Only offices whose otype is 1 or 3 are listed.
				sql+=")  AS S2 ON(O.num = S2.o_num) WHERE otype in (1,3) "+where;
				

				
				sql+=" ORDER BY ocode,onames";

				//이월분
				dt.Columns.Add("ocode");
				dt.Columns.Add("onames");
				dt.Columns.Add("pre_price");
				//기간분
				dt.Columns.Add("supply");
				dt.Columns.Add("amount");
				dt.Columns.Add("price");	
				//누계 (이월과 기간을 합함)
				dt.Columns.Add("final_price");


				//출력한 금액 합산용
				long price=0,supply,amount,price1,price3,price_final,supply_total,amount_total;
				price1=supply=amount=supply_total=amount_total=0L;
				price_final=price3=price1=0L;
				price_final=0;
				price=0;

				Oledbcomm.CommandText=sql;
				try{
					Oledbreader=Oledbcomm.ExecuteReader();
				}catch(Exception ee){exception(ee.ToString());}
				while(Oledbreader.Read())
				{
					try{					    
						DataRow dr=dt.NewRow();
						//거래처정보
						dr["ocode"]=Oledbreader["ocode"];
						dr["onames"]=Oledbreader["onames"];
						// The per-office amounts are reset before reading so that a failed row
						// cannot reuse the previous office's figures.
						price=supply=amount=0L;
						//이월잔액
						price=ConvertInt64(Oledbreader["prices1"].ToString()) ;

						supply=ConvertInt64(Oledbreader["sprices2"].ToString()) ;
						amount=ConvertInt64(Oledbreader["tprices2"].ToString()) ;
						// price1 is the period amount with tax. An office whose period and
						// carry-over amounts are both 0 is skipped without adding a row or
						// touching the totals.
						price1=supply+amount;

						//기간분
						if(price1==0 && price==0)
							continue;
						dr["supply"]=com_clong(supply.ToString(),true);
						dr["amount"]=com_clong(amount.ToString(),true);
						dr["price"]=com_clong(price1.ToString(),true);
						//-이월분
						dr["pre_price"]=com_clong(price.ToString(),true);					
						//누계
						dr["final_price"]=com_clong((price1+price).ToString(),true);
						// These totals feed only the closing row. The carry-over column of that
						// row stays empty.
						supply_total+=supply;
						amount_total+=amount;
						price3+=price1;
						//누계를 구함
						price_final+=price1+price;
						dt.Rows.Add(dr);
					}catch(Exception aa){exception(aa.ToString());}
				}
				Oledbreader.Close();
				//합계추가
				if(dt.Rows.Count != 0)
				{
					// The total row is added only when at least one office row was kept, and it is
					// marked with RowError "1" like the other reports.
					DataRow dr=dt.NewRow();
					dr.RowError="1";//줄바꿈 조건(이줄에서만 사용한다.)
					dr["onames"]="(누계)";
					dr["supply"]=com_clong(supply_total.ToString(),true);
					dr["amount"]=com_clong(amount_total.ToString(),true);
					dr["price"]=com_clong(price3.ToString(),true);
					//누계
					dr["final_price"]=com_clong(price_final.ToString(),true);
					dt.Rows.Add(dr);
				}
			}
			catch(Exception ee){exception(ee.ToString());}
			// On any handled error the table is returned with the columns and rows built so far,
			// possibly empty.
			return dt;
		}
		#endregion
	}
}
