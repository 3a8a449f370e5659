using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN5
    {
        public DataTable Db_product_inout_price(string date_start, string date_end, string office1, string office2, string product1,
            string product2, string user1, string user2, string choice)
        {
            xml_load();

            String date_temp = "0";
            String m_date_temp = "0";
            double in_sum = 0, out_sum = 0, remain_sum = 0; //일별, 월별, 누계 합계 저장
            double m_in_sum = 0, m_out_sum = 0, m_remain_sum = 0;
            string[] searca_list = { "bsdate", "ocode+','+onames", "pcode+','+pname+','+pstandard+','+pdstandard", "ucode+','+uname" };
            string[] words_list = { date_start, date_end, office1, office2, product1, product2, user1, user2 };

            string sql="";
            double unit, base_price;
            try
            {
                dt = new DataTable("inout");
                dt.Columns.Add("date");
                dt.Columns.Add("product_num");
                dt.Columns.Add("product_name");
                dt.Columns.Add("product_standard");
                dt.Columns.Add("product_dstandard");
                dt.Columns.Add("product_unit");
                dt.Columns.Add("in_unit");
                dt.Columns.Add("out_unit");
                dt.Columns.Add("unit_price");
                dt.Columns.Add("remain_price");
                dt.Columns.Add("office");
                dt.Columns.Add("keyindex");

                Application.DoEvents();
                sql = "select bsdate,pcode,pname,pstandard,pdstandard,punit,atype,unit,IIF(ISNULL(unit_price),0,unit_price) as u_price,stock_price,onames,keyindex,sub_type ";
                sql += "from ((BuySell_products AS BS LEFT JOIN (select PT.num,pcode,pname,pstandard,pdstandard,punit from Products AS PT) AS PT ON PT.num=BS.p_num) LEFT JOIN (select UE.num,ucode,uname from Users AS UE) AS UE ON UE.num=BS.u_num)";
                sql += "LEFT JOIN (select OT.num,ocode,onames from Office AS OT) AS OT ON OT.num=BS.o_num ";
                sql += "where ";
                sql += " not (atype=99 AND unit=0) and ";
                if (choice == "0")
                    sql += " ";
                else if (choice == "1")
                    sql += "(sub_type=1) and ";
                else if (choice == "2")
                    sql += "(sub_type=8) and ";
                else if (choice == "3")
                    sql += "(sub_type=3) and ";
                else if (choice == "4")
                    sql += "(sub_type=4) and ";
                else if (choice == "5")
                    sql += "(sub_type=5) and ";
                else if (choice == "6")
                    sql += "(sub_type=6) and ";
                else if (choice == "7")
                    sql += "(sub_type=20) and ";
                else if (choice == "8")
                    sql += "(sub_type=7) and ";
                else if (choice == "9")
                    sql += "(sub_type=2) and ";
                else if (choice == "10")
                    sql += "(sub_type=9) and ";
                else if (choice == "11")
                    sql += "(sub_type=10) and ";
                else if (choice == "12")
                    sql += "(sub_type=11) and ";
                else if (choice == "13")
                    sql += "(sub_type=12) and ";
                else if (choice == "14")
                    sql += "(sub_type=21) and ";

                sql += Diagram_where_pra(searca_list, words_list, true);

                sql += "order by bsdate,keyindex,list_num";

                Oledbcomm.CommandText = sql;
                Oledbreader = Oledbcomm.ExecuteReader();

                while (Oledbreader.Read())
                {
                    try
                    {
                        unit = Convert.ToDouble(Oledbreader["unit"].ToString());
                        base_price = Convert.ToDouble(Oledbreader["u_price"].ToString());//단가

                        base_price = Convert.ToDouble(Oledbreader["stock_price"].ToString());//단가
                        if (date_temp != "0" && date_temp != Oledbreader["bsdate"].ToString().Substring(0, 10))//일계 처리
                        {
                            diagram_inout_products_statement(date_temp, in_sum, out_sum, remain_sum, "일계");
                            date_temp = Oledbreader["bsdate"].ToString().Substring(0, 10);
                            in_sum = 0; out_sum = 0; remain_sum = 0;

                            if (Oledbreader["atype"].ToString() == "1")
                            {
                                if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10")
                                {
                                    in_sum += unit;
                                    out_sum += 0;
                                    remain_sum += unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "2")
                                {
                                    in_sum -= unit;
                                    out_sum -= 0;
                                    remain_sum -= unit * base_price;
                                }
                                else
                                {
                                    in_sum += unit;
                                    out_sum += 0;
                                    remain_sum -= 0;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "2")
                            {
                                if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4")
                                {
                                    in_sum += 0;
                                    out_sum += unit;
                                    remain_sum -= unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "8")
                                {
                                    in_sum -= 0;
                                    out_sum -= unit;
                                    remain_sum += unit * base_price;
                                }
                                else
                                {
                                    in_sum += 0;
                                    out_sum += unit;
                                    remain_sum -= unit * base_price;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "6")
                            {
                                in_sum += 0;
                                out_sum += unit;
                                remain_sum -= unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "7")
                            {
                                in_sum += unit;
                                out_sum += 0;
                                remain_sum += unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")
                            {
                                in_sum += unit;
                                out_sum += 0;
                                remain_sum += unit * base_price;
                            }
                        }
                        else
                        {
                            if (Oledbreader["atype"].ToString() == "1")
                            {
                                if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10")
                                {
                                    in_sum += unit;
                                    out_sum += 0;
                                    remain_sum += unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "2")
                                {
                                    in_sum -= unit;
                                    out_sum -= 0;
                                    remain_sum -= unit * base_price;
                                }
                                else
                                {
                                    in_sum += unit;
                                    out_sum += 0;
                                    remain_sum -= 0;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "2")
                            {
                                if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4")
                                {
                                    in_sum += 0;
                                    out_sum += unit;
                                    remain_sum -= unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "8")
                                {
                                    in_sum -= 0;
                                    out_sum -= unit;
                                    remain_sum += unit * base_price;
                                }
                                else
                                {
                                    in_sum += 0;
                                    out_sum += unit;
                                    remain_sum -= unit * base_price;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "6")
                            {
                                in_sum += 0;
                                out_sum += unit;
                                remain_sum -= unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "7")
                            {
                                in_sum += unit;
                                out_sum += 0;
                                remain_sum += unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")
                            {
                                in_sum += unit;
                                out_sum += 0;
                                remain_sum += unit * base_price;
                            }
                            date_temp = Oledbreader["bsdate"].ToString().Substring(0, 10);
                        }


                        //=================================================
                        if (m_date_temp != "0" && m_date_temp != Oledbreader["bsdate"].ToString().Substring(0, 7))//월계
                        {
                            diagram_inout_products_statement(m_date_temp, m_in_sum, m_out_sum, m_remain_sum, "월계");
                            m_date_temp = Oledbreader["bsdate"].ToString().Substring(0, 7);
                            m_in_sum = 0; m_out_sum = 0; m_remain_sum = 0;

                            if (Oledbreader["atype"].ToString() == "1")
                            {
                                if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10")
                                {
                                    m_in_sum += unit;
                                    m_out_sum += 0;
                                    m_remain_sum += unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "2")
                                {
                                    m_in_sum -= unit;
                                    m_out_sum -= 0;
                                    m_remain_sum -= unit * base_price;
                                }
                                else
                                {
                                    m_in_sum += unit;
                                    m_out_sum += 0;
                                    m_remain_sum -= 0;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "2")
                            {
                                if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4")
                                {
                                    m_in_sum += 0;
                                    m_out_sum += unit;
                                    m_remain_sum -= unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "8")
                                {
                                    m_in_sum -= 0;
                                    m_out_sum -= unit;
                                    m_remain_sum += unit * base_price;
                                }
                                else
                                {
                                    m_in_sum += 0;
                                    m_out_sum += unit;
                                    m_remain_sum -= unit * base_price;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "6")
                            {
                                m_in_sum += 0;
                                m_out_sum += unit;
                                m_remain_sum -= unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "7")
                            {
                                m_in_sum += unit;
                                m_out_sum += 0;
                                m_remain_sum += unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")
                            {
                                m_in_sum += unit;
                                m_out_sum += 0;
                                m_remain_sum += unit * base_price;
                            }
                        }
                        else
                        {
                            if (Oledbreader["atype"].ToString() == "1")
                            {
                                if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10")
                                {
                                    m_in_sum += unit;
                                    m_out_sum += 0;
                                    m_remain_sum += unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "2")
                                {
                                    m_in_sum -= unit;
                                    m_out_sum -= 0;
                                    m_remain_sum -= unit * base_price;
                                }
                                else
                                {
                                    m_in_sum += unit;
                                    m_out_sum += 0;
                                    m_remain_sum -= 0;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "2")
                            {
                                if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4")
                                {
                                    m_in_sum += 0;
                                    m_out_sum += unit;
                                    m_remain_sum -= unit * base_price;
                                }
                                else if (Oledbreader["sub_type"].ToString() == "8")
                                {
                                    m_in_sum -= 0;
                                    m_out_sum -= unit;
                                    m_remain_sum += unit * base_price;
                                }
                                else
                                {
                                    m_in_sum += 0;
                                    m_out_sum += unit;
                                    m_remain_sum -= unit * base_price;
                                }
                            }
                            else if (Oledbreader["atype"].ToString() == "6")
                            {
                                m_in_sum += 0;
                                m_out_sum += unit;
                                m_remain_sum -= unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "7")
                            {
                                m_in_sum += unit;
                                m_out_sum += 0;
                                m_remain_sum += unit * base_price;
                            }
                            else if (Oledbreader["atype"].ToString() == "99" || Oledbreader["atype"].ToString() == "93")
                            {
                                m_in_sum += unit;
                                m_out_sum += 0;
                                m_remain_sum += unit * base_price;
                            }
                            m_date_temp = Oledbreader["bsdate"].ToString().Substring(0, 7);
                        }

                        DataRow dr = dt.NewRow();
                        dr["date"] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        dr["product_num"] = Oledbreader["pcode"];
                        dr["product_name"] = Oledbreader["pname"];
                        dr["product_standard"] = Oledbreader["pstandard"];
                        dr["product_dstandard"] = Oledbreader["pdstandard"];
                        dr["product_unit"] = Oledbreader["punit"];
                        if (Oledbreader["atype"].ToString() == "1")
                        {
                            if (Oledbreader["sub_type"].ToString() == "7" || Oledbreader["sub_type"].ToString() == "10")
                            {
                                dr["in_unit"] = unit;
                                dr["out_unit"] = "0";
                                dr["unit_price"] = base_price;
                                dr["remain_price"] = unit * base_price;
                            }
                            else if (Oledbreader["sub_type"].ToString() == "2")
                            {
                                dr["in_unit"] = -unit;
                                dr["out_unit"] = "0";
                                dr["unit_price"] = base_price;
                                dr["remain_price"] = -(unit * base_price);
                            }
                            else
                            {
                                dr["in_unit"] = unit;
                                dr["out_unit"] = "0";
                                dr["unit_price"] = "0";
                                dr["remain_price"] = "0";
                            }
                        }
                        else if (Oledbreader["atype"].ToString() == "2")
                        {
                            if (Oledbreader["sub_type"].ToString() == "1" || Oledbreader["sub_type"].ToString() == "4")
                            {
                                dr["in_unit"] = "0";
                                dr["out_unit"] = unit;
                                dr["unit_price"] = base_price;
                                dr["remain_price"] = -(unit * base_price);
                            }
                            else if (Oledbreader["sub_type"].ToString() == "8")
                            {
                                dr["in_unit"] = "0";
                                dr["out_unit"] = -unit;
                                dr["unit_price"] = base_price;
                                dr["remain_price"] = unit * base_price;
                            }
                            else
                            {
                                dr["in_unit"] = "0";
                                dr["out_unit"] = unit;
                                dr["unit_price"] = base_price;
                                dr["remain_price"] = -(unit * base_price);
                            }
                        }
                        else if (Oledbreader["atype"].ToString() == "6")
                        {
                            dr["in_unit"] = "0";
                            dr["out_unit"] = unit;
                            dr["unit_price"] = base_price;
                            dr["remain_price"] = -(unit * base_price);
                        }
                        else if (Oledbreader["atype"].ToString() == "7")
                        {
                            dr["in_unit"] = unit;
                            dr["out_unit"] = "0";
                            dr["unit_price"] = base_price;
                            dr["remain_price"] = unit * base_price;
                        }
                        else
                        {
                            dr["in_unit"] = unit;
                            dr["out_unit"] = "0";
                            dr["unit_price"] = base_price;
                            dr["remain_price"] = unit * base_price;
                        }
                        if (Oledbreader["atype"].ToString() == "99")
                        {
                            dr["office"] = "(이월처리)";
                            dr["keyindex"] = "";
                        }
                        else if (Oledbreader["atype"].ToString() == "93")
                        {
                            dr["office"] = "(재고조정)";
                            dr["keyindex"] = "";
                        }
                        else
                        {
                            dr["office"] = Oledbreader["onames"];
                            dr["keyindex"] = Oledbreader["keyindex"];
                        }
                        dt.Rows.Add(dr);
                        Application.DoEvents();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                if (dt.Rows.Count != 0)
                {
                    diagram_inout_products_statement(dt.Rows[dt.Rows.Count - 1]["date"].ToString(), in_sum, out_sum, remain_sum, "일계");
                    diagram_inout_products_statement(dt.Rows[dt.Rows.Count - 2]["date"].ToString(), m_in_sum, m_out_sum, m_remain_sum, "월계");

                    m_in_sum = 0; m_out_sum = 0; m_remain_sum = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["product_standard"].ToString() != "" && dt.Rows[i]["product_standard"].ToString().Length > 3)
                        {
                            if (dt.Rows[i]["product_standard"].ToString().Substring(1, 2) == "월계")
                            {
                                m_in_sum += Convert.ToDouble(dt.Rows[i]["in_unit"].ToString());
                                m_out_sum += Convert.ToDouble(dt.Rows[i]["out_unit"].ToString());
                                m_remain_sum += Convert.ToDouble(dt.Rows[i]["remain_price"].ToString());

                            }
                        }
                    }
                    diagram_inout_products_statement(dt.Rows[dt.Rows.Count - 3]["date"].ToString(), m_in_sum, m_out_sum, m_remain_sum, "누계");

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["in_unit"] = com(dt.Rows[i]["in_unit"].ToString(), true, "unit");
                        dt.Rows[i]["out_unit"] = com(dt.Rows[i]["out_unit"].ToString(), true, "unit");
                        if (dt.Rows[i]["unit_price"].ToString() != "")
                            dt.Rows[i]["unit_price"] = com(dt.Rows[i]["unit_price"].ToString(), true, "price");
                        dt.Rows[i]["remain_price"] = com(dt.Rows[i]["remain_price"].ToString(), true, "price");
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        private void diagram_inout_products_statement(string da, double inunit, double outunit, double remain, string type)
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
                if (da == "")
                    dr["product_standard"] = "(" + type + ")";
                else
                    dr["product_standard"] = "(" + type + ":" + da + ")";
                dr["in_unit"] = inunit;
                dr["out_unit"] = outunit;
                dr["remain_price"] = remain;
                dt.Rows.Add(dr);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        public DataTable Db_sum_inoutproduct(string date_start, string date_end, string product1, string product2, string choice)
        {
            xml_load();

            Application.DoEvents();
            string sql = "";
            string[] sql_where = new string[2];
            sql_where[0] = "";
            sql_where[1] = "";
            string sql_like = "";
            string sql_choice = "";
            DateTime max_date = Convert.ToDateTime(date_start);
            DateTime min_date = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                max_date = Convert.ToDateTime(date_end);
                min_date = Convert.ToDateTime(date_start);
            }

            sql_where[0] = " where (bsdate<cdate('" + make_start(max_date, "day") + "')) ";
            sql_where[1] = " where (bsdate between cdate('" + make_start(max_date, "day") + "') and cdate('" + make_end(min_date, "day") + "')) ";

            if (product1 != "")
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@pro1", product1);
                Oledbcomm.Parameters.AddWithValue("@pro2", product2);
                sql_like += " where pcode+','+pname+','+pstandard+','+pdstandard between @pro1 AND @pro2";
            }

            dt = new DataTable("final");
            dt.Columns.Add("pcode");
            dt.Columns.Add("pname");
            dt.Columns.Add("pstandard");
            dt.Columns.Add("pdstandard");
            dt.Columns.Add("pre_unit");
            dt.Columns.Add("in_unit");
            dt.Columns.Add("in_price");
            dt.Columns.Add("out_unit");
            dt.Columns.Add("out_price");
            dt.Columns.Add("total_unit");

            switch (choice)
            {
                case "0":
                    break;
                case "1":
                    sql_choice = " AND sub_type=1 ";
                    break;
                case "2":
                    sql_choice = " AND sub_type=8 ";
                    break;
                case "3":
                    sql_choice = " AND sub_type=3 ";
                    break;
                case "4":
                    sql_choice = "AND sub_type=4 ";
                    break;
                case "5":
                    sql_choice = " AND sub_type=5 ";
                    break;
                case "6":
                    sql_choice = " AND sub_type=6 ";
                    break;
                case "7":
                    sql_choice = " AND sub_type=20 ";
                    break;
                case "8":
                    sql_choice = " AND sub_type=7 ";
                    break;
                case "9":
                    sql_choice = " AND sub_type=2 ";
                    break;
                case "10":
                    sql_choice = " AND sub_type=9 ";
                    break;
                case "11":
                    sql_choice = " AND sub_type=10 ";
                    break;
                case "12":
                    sql_choice = " AND sub_type=11 ";
                    break;
                case "13":
                    sql_choice = " AND sub_type=12 ";
                    break;
                case "14":
                    sql_choice = " AND sub_type=21 ";
                    break;
                default:
                    break;
            }
            sql += "SELECT P.num,pcode,pname,pstandard,pdstandard, ";
            sql += "IIf(IsNull(PS.puni1),0,Format(PS.puni1,0)) AS punits1, ";
            sql += "IIf(IsNull(PS.puni2),0,Format(PS.puni2,0)) AS punits2, ";
            sql += "IIf(IsNull(S.uni_b),0,Format(S.uni_b,0)) AS units_b, ";
            sql += "IIf(IsNull(S.price_b),0,Format(S.price_b,0)) AS prices_b, ";
            sql += "IIf(IsNull(S.uni_s),0,Format(S.uni_s,0)) AS units_s, ";
            sql += "IIf(IsNull(S.price_s),0,Format(S.price_s,0)) AS prices_s ";
            sql += "FROM   ( Products AS P ";
            sql += "LEFT OUTER JOIN (SELECT p_num, ";
            sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) AS puni1, ";
            sql += "SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) AS puni2 ";
            sql += "FROM    BuySell_Products AS PS ";
            sql += sql_where[0] + sql_choice;
            sql += " GROUP BY p_num)  AS PS ON(P.num = PS.p_num)) ";
            sql += "LEFT OUTER JOIN (SELECT p_num, ";
            sql += "SUM(IIF((atype in (1,7,93,99)),IIF((sub_type=2),(unit*-1),unit),0)) AS uni_b, ";
            sql += "SUM(IIF((atype in (1,7,93,99)), (stock_price * IIF((sub_type=2),(unit*-1),unit)) ,0)) AS price_b, ";
            sql += "SUM(IIF((atype in (2,6)),IIF((sub_type=8),(unit*-1),unit),0)) AS uni_s, ";
            sql += "SUM(IIF((atype in (2,6)), IIF((sub_type=8),((supply_price+tax_price)*-1),(supply_price+tax_price)) ,0)) AS price_s ";
            sql += "FROM    BuySell_Products AS S ";
            sql += sql_where[1] + sql_choice;
            sql += " GROUP BY p_num)  AS S ON(P.num = S.p_num) ";
            sql += sql_like + " ORDER BY pcode,pname,pstandard,pdstandard";


            Oledbcomm.CommandText = sql;
            try
            {

                Oledbreader = Oledbcomm.ExecuteReader();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }

            double sum_q = 0, sum_o = 0, sum_r = 0, sum_t = 0, sum_in = 0;
            DataRow dr;
            while (Oledbreader.Read())
            {
                try
                {
                    double to = 0, pr = 0, pr2 = 0, pr3 = 0, pr01 = 0, to_price = 0;
                    dr = dt.NewRow();

                    Application.DoEvents();
                    dr["pcode"] = Oledbreader["pcode"];
                    dr["pname"] = Oledbreader["pname"];
                    dr["pstandard"] = Oledbreader["pstandard"];
                    dr["pdstandard"] = Oledbreader["pdstandard"];
                    pr01 = Convert.ToDouble(Oledbreader["punits1"].ToString()) - Convert.ToDouble(Oledbreader["punits2"].ToString());
                    pr = Convert.ToDouble(Oledbreader["units_b"].ToString());
                    to_price = Convert.ToDouble(Oledbreader["prices_b"].ToString());
                    pr3 = Convert.ToDouble(Oledbreader["units_s"].ToString());
                    pr2 = Convert.ToDouble(Oledbreader["prices_s"].ToString());
                    to = pr01 + pr - pr3;

                    dr["pre_unit"] = com(pr01.ToString(), true, "unit");
                    dr["in_unit"] = com(pr.ToString(), true, "unit");
                    dr["in_price"] = com(to_price.ToString(), true, "price");
                    dr["out_unit"] = com(pr3.ToString(), true, "unit");
                    dr["out_price"] = com(pr2.ToString(), true, "price");

                    dr["total_unit"] = com(to.ToString(), true, "unit");
                    dt.Rows.Add(dr);
                    sum_in += pr;
                    sum_o += to_price;
                    sum_r += pr3;
                    sum_t += pr2;
                    sum_q += to;
                }
                catch (Exception e)
                {
                    exception(e.ToString());
                }
            }
            Oledbreader.Close();

            dr = dt.NewRow();
            dr.RowError = "1";
            dr["pstandard"] = "(누계)";
            dr["in_unit"] = com(sum_in.ToString(), true, "unit");
            dr["in_price"] = com(sum_o.ToString(), true, "price");
            dr["out_unit"] = com(sum_r.ToString(), true, "unit");
            dr["out_price"] = com(sum_t.ToString(), true, "price");
            dr["total_unit"] = com(sum_q.ToString(), true, "unit");
            dt.Rows.Add(dr);

            return dt;
        }
    }
}
