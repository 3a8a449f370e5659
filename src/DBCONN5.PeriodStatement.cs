/*
 * Builds a period-by-period income and cash statement as a DataTable, splitting a date range into
 * months, quarters or half-years. The single method turns the range into a list of period labels,
 * then asks six other DBCONN5 methods for sales, purchases, collections and payments, other
 * receivables and payables, expenses and earnings, and outstanding balances. Their rows are copied
 * side by side into the shared field dt: one column per period after a label column and a total
 * column. Derived rows (gross profit and net profit) are computed here from the sales and expense
 * tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Management;


using Microsoft.Win32;
using System.Data.SqlClient;
using AxSHDocVw;



using System.Net.Sockets;
using System.Net.NetworkInformation;

using System.Data.Common;
using MySql.Data.MySqlClient;
using System.Net.Mail;
using selvalin;

namespace selvalin
{
   public partial class DBCONN5
    {
        /// <summary>
        /// choice "0" gives monthly columns, "1" quarterly and "2" half-yearly. Any other value
        /// builds no period columns at all. The returned table is the class field dt, not a fresh
        /// local, so callers share it with the rest of DBCONN5.
        /// </summary>
        public DataTable db_total_statement(string date_start,string date_end,string choice)
        {
            // xml_load runs before any date parsing, so it happens even when the dates later fail
            // to parse.
            xml_load();

            DataRow date_row;
            DataTable date_array;
            DataTable dt_sale = new DataTable("sale");
            DataTable dt_buy = new DataTable("buy");
            DataTable dt_dright = new DataTable("right");
            DataTable dt_dbond = new DataTable("bond");
            DataTable dt_expanse = new DataTable("expanse");
            DataTable dt_nright = new DataTable("nright");

            // These conversions sit outside the try block, so a date string that cannot be parsed
            // throws straight to the caller instead of reaching the catch below.
            DateTime tempdate_start = Convert.ToDateTime(date_start); 
            DateTime tempdate_end = Convert.ToDateTime(date_end); 

            // Reversed input is accepted: the two bounds are swapped so the loop below always
            // walks forward in time.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end)) 
            {
                tempdate_start = Convert.ToDateTime(date_end);
                tempdate_end = Convert.ToDateTime(date_start);
            }
            try
            {
                // date_array holds one row per period, with a single string column "date" carrying
                // the header text later used as a column name in dt.
                date_array = new DataTable();
                date_array.Columns.Add("date");
               
                

                // Both bounds are passed through make_start at the chosen granularity before
                // iteration, so the loop starts and steps from the beginning of each period.
                if(choice=="0")
                {// 월초로 매월로 만든다.
                    tempdate_start = make_start(tempdate_start,"month");
                    tempdate_end = make_start(tempdate_end,"month");
                }
                else if(choice=="1")
                {//분기 바로직전 분기초로 만든다. 1분기면 1월1일
                    tempdate_start = make_start(tempdate_start,"quater");
                    tempdate_end = make_start(tempdate_end,"quater");
                }
                else if(choice=="2")
                {//반기로 만든다.
                    tempdate_start = make_start(tempdate_start,"half");
                    tempdate_end = make_start(tempdate_end,"half");
                }

               // The loop compares the month starts of both bounds, so a period is included
               // whenever its first month is not after the end bound's month. The choice test
               // keeps the loop from running for unknown choices.
               while ((choice == "0" || choice == "1" || choice == "2") && make_start(tempdate_start,"month") <= make_start(tempdate_end,"month")) 
               {
                    date_row = date_array.NewRow();
                    if (choice == "0") 
                    {//월
                       // The label is the first seven characters of the DateTime's default string
                       // form. It is a year-month prefix only when the current culture's format
                       // begins with a four-digit year and a two-digit month.
                       date_row["date"] = make_start(tempdate_start,"month").ToString().Substring(0, 7);
                    }
                    else if (choice == "1")
                    {//분기
                        // The quarter is chosen from the two characters at index 5–6, read as the
                        // month number. For example, month 05 is above 3 and below 7, so the label
                        // is the year followed by "년 2분기". The same string layout as the monthly
                        // label is assumed.
                        if (ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))>0 
                            && ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))<4)
                        {
                            date_row["date"] = make_start(tempdate_start,"quater").ToString().Substring(0, 4)+"년 1분기";
                        }
                        else if (ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))>3
                            && ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))<7)
                        {
                            date_row["date"] = make_start(tempdate_start,"quater").ToString().Substring(0, 4)+"년 2분기";
                        }
                        else if (ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))>6
                            && ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))<10)
                        {
                            date_row["date"] = make_start(tempdate_start,"quater").ToString().Substring(0, 4)+"년 3분기";
                        }
                        else if (ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))>9
                            && ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))<13)
                        {
                            date_row["date"] = make_start(tempdate_start,"quater").ToString().Substring(0, 4)+"년 4분기";
                        }
                    }
                    else if (choice == "2") 
                    {//반기
                        // Half-years reuse the quarter start, not the half start, for the label.
                        // Months 1–6 give "1반기" and months 7–12 give "2반기", so a quarter start in
                        // month 07 is labelled as the second half.
                        if (ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))>0
                            && ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))<7)
                        {
                            date_row["date"] = make_start(tempdate_start,"quater").ToString().Substring(0, 4) + "년 1반기";
                        }
                        else if (ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))>6
                            && ConvertInt64(make_start(tempdate_start,"quater").ToString().Substring(5,2))<13)
                        {
                            date_row["date"] = make_start(tempdate_start,"quater").ToString().Substring(0, 4) + "년 2반기";
                        }
                    }
                    date_array.Rows.Add(date_row);

                    if (choice == "0") 
                    {//월
                        // The step matches the period length (1, 3 or 6 months). That way each
                        // iteration lands on the next period and produces a distinct label.
                        tempdate_start = tempdate_start.AddMonths(1);
                    }
                    else if (choice == "1") 
                    {//분기
                        tempdate_start= tempdate_start.AddMonths(3);
                    }
                    else if (choice == "2") 
                    {//반기
                        tempdate_start = tempdate_start.AddMonths(6);
                    }
               }

               // The helpers receive the original strings and choice, not the swapped or
               // normalized bounds. Their row counts must match the period count for the columns
               // below to line up.
               dt_sale = db_total_sale(date_start,date_end,choice);
               dt_buy = db_total_buy(date_start,date_end, choice);
               dt_dright = db_right_give(date_start, date_end, choice);
               dt_dbond = db_dond_debt(date_start, date_end, choice);
               dt_expanse = db_expense_earning(date_start, date_end, choice);
               dt_nright = db_nright_ngive(date_start, date_end, choice); //미수, 미급금 구하기

               // dt is replaced here. If an exception occurs before this line, the method returns
               // whatever dt held from an earlier call.
               dt = new DataTable("final");
               for (int i = 0; i < date_array.Rows.Count; i++)
               {
                   // The label column "구분" and total column "합계" are added only on the first pass.
                   // With no periods, dt ends up with no columns at all.
                   if (i == 0)
                   {
                    dt.Columns.Add("구분");
                    dt.Columns.Add("합계");
                   }
                   dt.Columns.Add(date_array.Rows[i]["date"].ToString());
               }

               // Each block below builds one statement line. Column 0 gets the line's label, and
               // row i of the source table fills column i+1. Source row 0 therefore lands in "합계",
               // and row k lands in the k-th period column.
               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "I.매출액";
                   }
                   // Columns were added without a type, so they are string columns. Values are
                   // stored as their string form.
                   date_row[i + 1] = dt_sale.Rows[i]["sale"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -공급가액";
                   }
                   date_row[i + 1] = dt_sale.Rows[i]["supply"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -세액";
                   }
                   date_row[i + 1] = dt_sale.Rows[i]["tax"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -할인액";
                   }
                   date_row[i + 1] = dt_sale.Rows[i]["discount"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -운송비";
                   }
                   date_row[i + 1] = dt_sale.Rows[i]["etc"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "II.매출원가";
                   }
                   // Cost of sales comes from the "stock" column of the sales table, not from the
                   // purchase table.
                   date_row[i + 1] = dt_sale.Rows[i]["stock"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_buy.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "III.매입액";
                   }
                   date_row[i + 1] = dt_buy.Rows[i]["buy"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_buy.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -공급가액";
                   }
                   date_row[i + 1] = dt_buy.Rows[i]["supply"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_buy.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -세액";
                   }
                   date_row[i + 1] = dt_buy.Rows[i]["tax"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_buy.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -할인액";
                   }
                   date_row[i + 1] = dt_buy.Rows[i]["discount"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_buy.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "  -운송비";
                   }
                   date_row[i + 1] = dt_buy.Rows[i]["etc"].ToString();
               }
               dt.Rows.Add(date_row);


               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "IV.매출총이익(I-II)";
                   }
                   // Gross profit is computed here rather than fetched. For example, sale 1000 and
                   // stock 600 give 400 for that column.
                   date_row[i + 1] = ConvertInt64(dt_sale.Rows[i]["sale"].ToString()) - Convert.ToDouble(dt_sale.Rows[i]["stock"].ToString());
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_expanse.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "VI.비용";
                   }
                   date_row[i + 1] = dt_expanse.Rows[i]["expanse"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_expanse.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "V.수익";
                   }
                   date_row[i + 1] = dt_expanse.Rows[i]["earning"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_sale.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "순이익(IV+V-VI)";
                   }
                   // Net profit is gross profit plus earnings minus expenses, row by row. For
                   // example, sale 1000, stock 600, earning 50 and expense 120 give 330. The loop
                   // runs over the sales rows but indexes the expense table with the same i, so
                   // dt_expanse needs at least as many rows as dt_sale.
                   date_row[i + 1] = ConvertInt64(dt_sale.Rows[i]["sale"].ToString()) - Convert.ToDouble(dt_sale.Rows[i]["stock"].ToString()) + ConvertInt64(dt_expanse.Rows[i]["earning"].ToString()) - ConvertInt64(dt_expanse.Rows[i]["expanse"].ToString());
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_dright.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "VII.수금액";
                   }
                   // Collections here and payments on the next line both come from the same
                   // dt_dright table, from its "right" and "give" columns.
                   date_row[i + 1] = dt_dright.Rows[i]["right"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_dright.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "VIII.지급액";
                   }
                   date_row[i + 1] = dt_dright.Rows[i]["give"].ToString();
               }
               dt.Rows.Add(date_row);


               date_row = dt.NewRow();
               for (int i = 0; i < dt_nright.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "미수금";
                   }
                   // Outstanding receivable and payable lines come from the separate dt_nright
                   // table.
                   date_row[i + 1] = dt_nright.Rows[i]["nright"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_nright.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "미지급금";
                   }
                   date_row[i + 1] = dt_nright.Rows[i]["ngive"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_dbond.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "IX.기타채권";
                   }
                   // Other receivables and other payables both come from dt_dbond, from its "bond"
                   // and "debt" columns.
                   date_row[i + 1] = dt_dbond.Rows[i]["bond"].ToString();
               }
               dt.Rows.Add(date_row);

               date_row = dt.NewRow();
               for (int i = 0; i < dt_dbond.Rows.Count; i++)
               {
                   if (i == 0)
                   {
                       date_row[0] = "X.기타채무";
                   }
                   date_row[i + 1] = dt_dbond.Rows[i]["debt"].ToString();
               }
               dt.Rows.Add(date_row);
            }
            catch (Exception ex)
            {
                // Any failure while building is handed to exception as text and is not rethrown.
                // The caller then gets dt as filled up to the failing step.
                exception(ex.ToString());
            }
               return dt;
        }
    }
}
