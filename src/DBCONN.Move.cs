using System;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    /// <summary>
    /// 상품 원가 재계산(RECALCU): 상품 목록, 재고조정 줄 정리, 입출고를 날짜 순으로 다시 밟아 남은수량과 출고 원가를 다시 낸다.
    /// </summary>
    public partial class DBCONN
    {
        #region 원가 재계산 (RECALCU)
        /// <summary>
        /// 재계산할 상품: num, box, pstock_price, pname. start·end는 상품 번호(num)의 처음과 끝이며 빈 값이면
        /// 그쪽 끝을 두지 않는다(둘 다 비면 모든 상품). 조립상품(box 1)은 그 구성품 뒤에 계산되도록 맨 뒤에 둔다.
        /// </summary>
        public DataTable recalcu_list(string start, string end)
        {
            DataTable list = new DataTable("recalcu");
            try
            {
                string where = "";
                Oledbcomm.Parameters.Clear();
                if (start != "")
                {
                    where += " where num>=?";
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(start));
                }
                if (end != "")
                {
                    where += (where == "" ? " where" : " and") + " num<=?";
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(end));
                }
                Oledbcomm.CommandText = "select num,box,pstock_price,pname from Products" + where + " order by box,num";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(list);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
            return list;
        }

        /// <summary>
        /// 상품 pnum의 재고조정 줄(atype 93) 가운데 수량이 0이거나 없는 것을 지운다. 조정하지 않은 줄이 재고와 평균 원가에 끼지 않게 한다.
        /// </summary>
        public void db_clean_93(string pnum)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(pnum));
                Oledbcomm.CommandText = "delete from BuySell_products where atype=93 and p_num=? and (unit=0 or unit is null)";
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }

        /// <summary>
        /// 상품 pnum의 모든 줄을 날짜·번호 순으로 다시 밟는다. 들어오는 줄(구분 7 이상, 이월, 수량이 0 이상인 조정)은 남은수량을
        /// 수량으로 두고 들어온 순서대로 쌓이며, 나가는 줄(구분 7 미만, 조립 구성품 출고 구분 20, 수량이 음수인 조정)은 그 수량을
        /// 먼저 들어온 것부터 덜어 낸다. 나가는 전표 줄의 원가(stock_price)는 stock이 1이면 덜어 낸 것들의 원가 평균이고, 아니면
        /// 매입(구분 7)과 이월 때마다 고친 이동평균이다. 들어온 것이 없을 때의 원가는 상품의 기본 원가 pstock_price다.
        /// 모자라는 수량은 마지막으로 들어온 줄의 남은수량을 음수로 하고(전표 저장 때와 같다), 그런 줄도 없으면 다음에 들어오는 줄에서 던다.
        /// 이동평균법이면 상품의 last_price도 마지막 평균으로 고친다.
        /// </summary>
        public void Db_recalcu(string pnum, string pstock_price)
        {
            DataTable rows = new DataTable("recalcu");
            try
            {
                double base_price = pstock_price.Trim() == "" ? 0 : Convert.ToDouble(pstock_price);
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(pnum));
                Oledbcomm.CommandText = "select num,atype,sub_type,unit,stock_price,remain_unit from BuySell_products where p_num=? order by bsdate,num";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(rows);

                System.Collections.Generic.List<DataRow> lots = new System.Collections.Generic.List<DataRow>();
                int first = 0;          // 아직 남은 것이 있는 가장 먼저 들어온 줄
                double short_unit = 0;  // 들어온 것 없이 나간 수량
                double average = 0;
                bool averaged = false;
                foreach (DataRow row in rows.Rows)
                {
                    int atype = row["atype"] is DBNull ? 0 : Convert.ToInt32(row["atype"]);
                    int sub_type = row["sub_type"] is DBNull ? -1 : Convert.ToInt32(row["sub_type"]);
                    double unit = row["unit"] is DBNull ? 0 : Convert.ToDouble(row["unit"]);
                    double price = row["stock_price"] is DBNull ? 0 : Convert.ToDouble(row["stock_price"]);
                    bool outgoing = (sub_type >= 0 && sub_type < 7) || sub_type == 20 || (atype == 93 && unit < 0);
                    if (!outgoing)
                    {
                        double stocked = 0;
                        for (int i = first; i < lots.Count; i++)
                        {
                            // 평균에 드는 재고는 전표 저장 때(average_move_price)처럼 매입·조립·조정·이월 줄의 남은수량이다.
                            int lot_atype = lots[i]["atype"] is DBNull ? 0 : Convert.ToInt32(lots[i]["atype"]);
                            if (lot_atype == 1 || lot_atype == 7 || lot_atype == 93 || lot_atype == 99) stocked += Math.Max(0, Convert.ToDouble(lots[i]["remain_unit"]));
                        }
                        if (atype == 99 || (atype == 1 && sub_type == 7))
                        {
                            average = (stocked + unit) == 0 ? price : (average * stocked + price * unit) / (stocked + unit);
                            averaged = true;
                        }
                        row["remain_unit"] = unit - short_unit;
                        short_unit = 0;
                        lots.Add(row);
                        continue;
                    }

                    double need = Math.Abs(unit), cost = 0;
                    while (need > 0 && first < lots.Count)
                    {
                        double remain = Convert.ToDouble(lots[first]["remain_unit"]);
                        double spend = Math.Min(remain, need);
                        if (spend > 0)
                        {
                            cost += spend * Convert.ToDouble(lots[first]["stock_price"] is DBNull ? 0 : lots[first]["stock_price"]);
                            lots[first]["remain_unit"] = remain - spend;
                            need -= spend;
                        }
                        if (Convert.ToDouble(lots[first]["remain_unit"]) <= 0) first++;
                    }
                    if (need > 0)
                    {
                        if (lots.Count != 0)
                        {
                            DataRow last = lots[lots.Count - 1];
                            last["remain_unit"] = Convert.ToDouble(last["remain_unit"]) - need;
                            cost += need * Convert.ToDouble(last["stock_price"] is DBNull ? 0 : last["stock_price"]);
                            first = lots.Count - 1;
                        }
                        else
                        {
                            short_unit += need;
                            cost += need * base_price;
                        }
                    }
                    row["remain_unit"] = 0;
                    if (atype != 93)
                    {
                        if (stock == 1) row["stock_price"] = unit == 0 ? 0 : cost / Math.Abs(unit);
                        else row["stock_price"] = averaged ? average : base_price;
                    }
                }

                foreach (DataRow row in rows.Rows)
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", row["remain_unit"]);
                    Oledbcomm.Parameters.AddWithValue("?", row["stock_price"]);
                    Oledbcomm.Parameters.AddWithValue("?", row["num"]);
                    Oledbcomm.CommandText = "update BuySell_products set remain_unit=?,stock_price=? where num=?";
                    Oledbcomm.ExecuteNonQuery();
                }
                if (stock != 1 && averaged)
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("?", average);
                    Oledbcomm.Parameters.AddWithValue("?", ConvertInt64(pnum));
                    Oledbcomm.CommandText = "update Products set last_price=? where num=?";
                    Oledbcomm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }
        #endregion
    }
}
