using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace selvalin
{
    /// <summary>
    /// 전자세금계산서와 문자 서비스의 서버 창구(REGISTER의 매출·매입세금계산서, Form_sms).
    /// 계산서 발행과 상태, 포인트(etax_pay_info)는 DBBILL_webcash에 맡기고, 등록된 발신번호와
    /// 서버 날짜는 문자 서버(daou_fax)에서 읽는다. 다른 메서드보다 connect가 먼저 불려야 한다.
    /// </summary>
    public class DBBILL_mysql
    {
        private MySqlConnection conn;
        private MySqlCommand comm;
        private DBBILL_webcash Webcash;

        public DBBILL_mysql(DBCONN dbconn)
        {
            Webcash = new DBBILL_webcash(dbconn);
        }

        /// <summary>자사 웹아이디. 계산서 상태 조회와 포인트가 이 아이디로 간다.</summary>
        public string strWebId
        {
            get { return Webcash.strWebId; }
            set { Webcash.strWebId = value; }
        }

        /// <summary>문자 서버와 전자세금계산서 서버에 연결한다. 둘 다 열려야 true. 실패는 err.log에 남는다.</summary>
        public bool connect()
        {
            bool opened = false;
            try
            {
                conn = new MySqlConnection("SERVER=" + DBCONN.server + ";Database=daou_fax;Uid=sms_user;Pwd=<password>;charset=utf8;");
                comm = new MySqlCommand();
                comm.Connection = conn;
                conn.Open();
                opened = conn.State == ConnectionState.Open;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return Webcash.connect() && opened;
        }

        /// <summary>
        /// 전자서명할 인증서를 고른다(DBBILL_webcash.CheckSign이 까닭을 알린다). 되면 "", 안 되면
        /// "코드|메시지": 서명 프로그램을 부를 수 없으면 0, 인증서를 쓸 수 없으면 1.
        /// </summary>
        public string CheckSign()
        {
            try
            {
                if (Webcash.CheckSign()) return "";
                return "1|전자서명을 하지 못했습니다.";
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                return "0|전자서명 프로그램을 실행하지 못했습니다.";
            }
        }

        public DataTable FillTaxState(string strDateStart, string strDateEnd, string strBillType)
        {
            return Webcash.FillTaxState(strDateStart, strDateEnd, strBillType);
        }

        /// <summary>계산서 하나를 서명하여 보낸다. CheckSign이 먼저 되어야 한다. 빈 문자열이면 성공.</summary>
        public string send_data(string tax_num)
        {
            return Webcash.send_data(tax_num);
        }

        /// <summary>사업자등록번호(숫자 10자리)의 검증번호가 맞으면 true. '-'는 빼고 본다.</summary>
        public bool IsValidBizNo(string bizNo)
        {
            string no = bizNo.Replace("-", "").Trim();
            if (no.Length != 10 || !long.TryParse(no, out long n)) return false;
            int[] weight = { 1, 3, 7, 1, 3, 7, 1, 3, 5 };
            int sum = 0;
            for (int i = 0; i < 9; i++) sum += (no[i] - '0') * weight[i];
            sum += (no[8] - '0') * 5 / 10;
            return (10 - sum % 10) % 10 == no[9] - '0';
        }

        /// <summary>
        /// 주민등록번호(숫자 13자리)의 검증번호가 맞으면 true. '-'는 빼고 본다. 9999999999999는
        /// 외국인 구매자의 번호(DBBILL_webcash의 BUYR_GB "03")로 받는다.
        /// </summary>
        public bool IsAvailableRRN(string rrn)
        {
            string no = rrn.Replace("-", "").Trim();
            if (no.Length != 13 || !long.TryParse(no, out long n)) return false;
            if (no == "9999999999999") return true;
            int[] weight = { 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5 };
            int sum = 0;
            for (int i = 0; i < 12; i++) sum += (no[i] - '0') * weight[i];
            return (11 - sum % 11) % 10 == no[12] - '0';
        }

        /// <summary>web_id로 등록된 문자 발신번호들로 callers의 목록을 채운다.</summary>
        public void SMScheckCaller(string web_id, ref ComboBox callers)
        {
            try
            {
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("?WEB_ID", web_id);
                comm.CommandText = "SELECT SEND_PHONE FROM uds_sender WHERE WEB_ID=?WEB_ID";
                DataTable senders = new DataTable("sender");
                new MySqlDataAdapter(comm).Fill(senders);
                // 고른 발신번호는 목록을 다시 읽은 뒤에도 그대로 둔다.
                string chosen = callers.Text;
                callers.Items.Clear();
                foreach (DataRow dr in senders.Rows)
                {
                    callers.Items.Add(dr["SEND_PHONE"].ToString());
                }
                if (callers.Items.Contains(chosen)) callers.SelectedItem = chosen;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// web_id의 남은 포인트(etax_pay_info의 last_send_num). 그 아이디의 줄이 없으면 0(충전 안 됨),
        /// 읽지 못하면 -1.
        /// </summary>
        public int SMScheckCount(string web_id)
        {
            try
            {
                Webcash.strWebId = web_id;
                return Convert.ToInt32(Webcash.checkCount()[3]);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return -1;
        }

        /// <summary>보낸 문자 수만큼 포인트를 줄인다: SMS는 건당 20, LMS("lms")는 50.</summary>
        public void sms_send_count(string count, string type)
        {
            try
            {
                Webcash.DropCounter(Convert.ToInt32(count) * (type == "lms" ? 50 : 20));
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>서버의 오늘 날짜(yyyy-MM-dd). 읽지 못하면 "".</summary>
        public string getNowDate()
        {
            try
            {
                comm.Parameters.Clear();
                comm.CommandText = "SELECT DATE_FORMAT(NOW(),'%Y-%m-%d')";
                return comm.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return "";
        }

        private void exception(string ee)
        {
            try
            {
                using (DataSet ds = new DataSet())
                {
                    if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                    {
                        ds.ReadXml(Application.StartupPath + "\\err.log");
                    }
                    if (!ds.Tables.Contains("log"))
                    {
                        ds.Tables.Add("log");
                    }
                    if (!ds.Tables["log"].Columns.Contains("list"))
                    {
                        ds.Tables["log"].Columns.Add("list");
                    }
                    DataRow dr = ds.Tables["log"].NewRow();
                    dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                    ds.Tables["log"].Rows.Add(dr);
                    ds.WriteXml(Application.StartupPath + "\\err.log");
                }
            }
            catch { }
        }
    }
}
