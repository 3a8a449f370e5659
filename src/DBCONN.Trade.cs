using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// DBCONN: 매출·매입 전표(INPUTTRADE)의 품목 줄 저장.
    /// </summary>
    public partial class DBCONN
    {
        /// <summary>
        /// 전표(keyindex)의 품목 한 줄을 BuySell_products에 넣고, 그 단가와 단가유형을 Last_price에 남긴다.
        /// 두 표에 줄 순번(list_num)을 같이 적어 Db_trade_products가 이것으로 둘을 다시 잇는다.
        /// p: [0]상품번호 [1]거래처 [2]사원 [3]수량 [4]단가 [5]부가세구분(1~3) [6]구분(sub_type) [7]화면의 수량
        ///    [8]일자 [9]전표구분(atype) [10]세율 [11]공급가 [12]세액 [13]단가유형 [14]품목메모
        /// 나가는 줄(구분 7 미만)은 재고를 들어온 순서로 덜어 그 원가를 stock_price로 쓰고, 들어오는 줄은
        /// 남은수량을 수량으로, 원가를 단가로 넣는다(Db_orders_product_input과 같다). 매입(구분 7)은 이동평균
        /// 재고법(stock이 1이 아님)일 때 넣기 전에 상품의 평균원가를 고친다.
        /// </summary>
        public bool Db_buysell_product_input(string[] p, int list_num)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                int sub_type = Convert.ToInt32(p[6]);
                bool priced = sub_type < 7;
                double stock_price = 0;
                if (priced)
                {
                    stock_price = stack_price(p[0], Convert.ToDouble(p[3]), true);
                }
                else if (sub_type == 7 && stock != 1)
                {
                    average_move_price(p[0], Convert.ToDouble(p[3]), Convert.ToDouble(p[4]));
                }

                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p_num", p[0]);
                Oledbcomm.Parameters.Add("@o_num", p[1]);
                Oledbcomm.Parameters.Add("@u_num", p[2]);
                Oledbcomm.Parameters.Add("@unit", p[3]);
                Oledbcomm.Parameters.Add("@unit_price", p[4]);
                Oledbcomm.Parameters.Add("@amount_option", p[5]);
                Oledbcomm.Parameters.Add("@sub_type", p[6]);
                Oledbcomm.Parameters.Add("@bsdate", p[8]);
                Oledbcomm.Parameters.Add("@atype", p[9]);
                Oledbcomm.Parameters.Add("@amount", p[10]);
                Oledbcomm.Parameters.Add("@supply_price", p[11]);
                Oledbcomm.Parameters.Add("@tax_price", p[12]);
                Oledbcomm.Parameters.Add("@pmemo", p[14]);
                string sql = "insert into BuySell_products(keyindex,list_num,p_num,o_num,u_num,unit,unit_price,amount_option,sub_type,bsdate,atype,amount,supply_price,tax_price,pmemo,stock_price";
                if (priced)
                {
                    Oledbcomm.Parameters.Add("@stock_price", stock_price);
                    sql += ") values(" + keyindex + "," + list_num;
                    sql += ",@p_num,@o_num,@u_num,@unit,@unit_price,@amount_option,@sub_type,@bsdate,@atype,@amount,@supply_price,@tax_price,@pmemo,@stock_price)";
                }
                else
                {
                    Oledbcomm.Parameters.Add("@stock_price", p[4]);
                    Oledbcomm.Parameters.Add("@remain_unit", p[3]);
                    sql += ",remain_unit) values(" + keyindex + "," + list_num;
                    sql += ",@p_num,@o_num,@u_num,@unit,@unit_price,@amount_option,@sub_type,@bsdate,@atype,@amount,@supply_price,@tax_price,@pmemo,@stock_price,@remain_unit)";
                }
                Oledbcomm.CommandText = sql;
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@p_num", p[0]);
                Oledbcomm.Parameters.Add("@o_num", p[1]);
                Oledbcomm.Parameters.Add("@p_type", p[13]);
                Oledbcomm.Parameters.Add("@unit", p[3]);
                Oledbcomm.Parameters.Add("@l_price", p[4]);
                Oledbcomm.Parameters.Add("@adate", p[8]);
                Oledbcomm.CommandText = "insert into Last_price(p_num,o_num,p_type,unit,l_price,keyindex,list_num,adate) values(@p_num,@o_num,@p_type,@unit,@l_price," + keyindex + "," + list_num + ",@adate)";
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.Parameters.Clear();
                return true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }
    }
}
