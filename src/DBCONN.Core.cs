using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace selvalin
{
    /// <summary>
    /// DBCONN의 핵심 부분: 사업장(probe.xml)과 office.mdb 연결, 설정값, 공용 도우미.
    /// 숫자 서식, 날짜 구간, 거래처/사원/항목 식별은 DBCONN2의 같은 이름 메서드에 맡긴다.
    /// </summary>
    public partial class DBCONN
    {
        public OleDbConnection Oledbconn;
        public OleDbCommand Oledbcomm;
        public OleDbDataAdapter Oledbadapter;
        public OleDbDataReader Oledbreader;
        DataTable dt = new DataTable();
        DBCONN2 Dbconn2;

        SYSCHECK sys = new SYSCHECK();
        string se = "";

        public long keyindex;
        public string mdbpoint = "";

        /// <summary>
        /// 사업장 목록(probe.xml의 basic/office). nums, names, offices는 같은 순서로 짝을 이룬다.
        /// num은 선택된 사업장 번호, office_title은 그 이름이다.
        /// </summary>
        public string num = "";
        public ArrayList nums = new ArrayList();
        public ArrayList names = new ArrayList();
        public ArrayList offices = new ArrayList();
        public string office_title = "";

        /// <summary>probe.xml의 설정값</summary>
        public int u_num = 0;
        public int u_pro = 0;
        public int p_num = 0;
        public int p_pro = 0;
        public int stock = 1;
        public string stamp = "";
        public bool message = false;
        public int lang = 0;
        public int ins = 0;
        bool sub_types = false;

        /// <summary>
        /// main_conn이 true이면 프로그램 본 연결로서, office.mdb가 없을 때 스키마(office.sql)로 새로 만든다.
        /// MOVEOFFICE는 방금 복사한 새 사업장의 파일에 false로 연결한다.
        /// </summary>
        public DBCONN(bool main_conn)
        {
            try
            {
                xml_load();
                if (main_conn && !File.Exists(mdbpoint))
                {
                    Db_make(mdbpoint);
                }
                Oledbconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdbpoint);
                Oledbcomm = new OleDbCommand();
                Oledbcomm.Connection = Oledbconn;
                Oledbadapter = new OleDbDataAdapter();
                Oledb_Open();
                Dbconn2 = new DBCONN2(Oledbconn);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// probe.xml에서 선택된 사업장과 소수점, 재고, 메시지, 검색 언어 설정을 읽는다.
        /// </summary>
        public void xml_load()
        {
            DataSet ds = new DataSet("probe");
            ds.ReadXml(Application.StartupPath + "\\probe.xml");
            DataRow basic = ds.Tables["basic"].Rows[0];
            num = basic["select"].ToString();
            u_num = Convert.ToInt32(basic["dot_unit"].ToString());
            p_num = Convert.ToInt32(basic["dot_price"].ToString());
            u_pro = Convert.ToInt32(basic["dot_process_unit"].ToString());
            p_pro = Convert.ToInt32(basic["dot_process_price"].ToString());
            stock = Convert.ToInt32(basic["stock"].ToString());
            message = basic["message"].ToString() != "0";
            stamp = basic["stamp"].ToString().Trim();
            lang = Convert.ToInt32(basic["search_lang"].ToString());

            nums.Clear();
            names.Clear();
            offices.Clear();
            foreach (DataRow office in ds.Tables["office"].Rows)
            {
                nums.Add(office["num"].ToString());
                names.Add(office["name"].ToString());
                // 상대 경로는 프로그램 폴더에서 찾는다.
                string path = office["office_Text"].ToString().Trim();
                if (!Path.IsPathRooted(path)) path = Application.StartupPath + "\\" + path;
                offices.Add(path);
                if (office["num"].ToString() == num)
                {
                    office_title = office["name"].ToString();
                    mdbpoint = path;
                }
            }
        }

        /// <summary>
        /// 스키마 파일(프로그램 폴더의 office.sql)을 한 문장씩 실행하여 새 office.mdb를 만든다.
        /// </summary>
        void Db_make(string path)
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path);
            conn.Open();
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            string sql = File.ReadAllText(Application.StartupPath + "\\office.sql");
            foreach (string statement in sql.Split(new string[] { ";\n", ";\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string text = statement.Trim();
                // 주석 줄은 건너뛴다.
                while (text.StartsWith("--"))
                {
                    int end = text.IndexOf('\n');
                    text = end < 0 ? "" : text.Substring(end + 1).Trim();
                }
                if (text.TrimEnd(';') == "") continue;
                comm.CommandText = text.TrimEnd(';');
                comm.ExecuteNonQuery();
            }
            conn.Close();
        }

        /// <summary>연결이 닫혀 있어 열어야 하면 true</summary>
        public bool Oledb_run()
        {
            return Oledbconn.State != ConnectionState.Open;
        }

        public void Oledb_Open()
        {
            if (Oledb_run())
            {
                Oledbconn.Open();
            }
        }

        /// <summary>
        /// 사용 권한이 없으면 true. office.mdb에는 사용자별 권한 표가 없으므로 모든 창을 열 수 있다.
        /// </summary>
        public bool can_open(string id, string group, string type)
        {
            return false;
        }

        public string com(string str, bool com, string type)
        {
            return Dbconn2.com(str, com, type);
        }

        public string com_clong(string aa, bool com)
        {
            return Dbconn2.com_clong(aa, com);
        }

        public string decom(string str)
        {
            return Dbconn2.decom(str);
        }

        public DateTime make_start(DateTime date, string str)
        {
            return Dbconn2.make_start(date, str);
        }

        public DateTime make_end(DateTime date, string str)
        {
            return Dbconn2.make_end(date, str);
        }

        string[] get_office(string num) { return Dbconn2.get_office(num); }
        string[] get_user(string num) { return Dbconn2.get_user(num); }
        string[] get_card(string num) { return Dbconn2.get_card(num); }
        string[] get_bank(string num) { return Dbconn2.get_bank(num); }
        string[] get_item(string num) { return Dbconn2.get_item(num); }

        /// <summary>
        /// 입출금 항목 전표(Appear atype 5)의 항목 이름과 관련 대상 이름: [0] 항목명, [1] 거래처·카드·어음, [2] 사원.
        /// 항목의 irelative가 ref_num이 가리키는 대상을 정한다(1 없음, 2 거래처, 3 사원, 4 카드, 5 어음).
        /// </summary>
        string[] get_item_realation(string inum, string keyindex)
        {
            string[] result = { "", "", "" };
            string[] item = get_item(inum);
            result[0] = item[2];
            OleDbCommand comm = new OleDbCommand("select ref_num from Inout where keyindex=@keyindex", Oledbconn);
            comm.Parameters.Add("@keyindex", ConvertInt64(keyindex));
            string ref_num = comm.ExecuteScalar() + "";
            if (item[5] == "2") result[1] = get_office(ref_num)[1];
            else if (item[5] == "3") result[2] = get_user(ref_num)[1];
            else if (item[5] == "4") result[1] = get_card(ref_num)[1];
            else if (item[5] == "5") result[1] = Dbconn2.get_bill(ref_num)[0];
            return result;
        }

        /// <summary>
        /// 아직 결제되지 않은 어음: type이 수취·양도이면 받을어음(call_type 21), 발행·지급이면 지급어음(22).
        /// str은 어음번호의 일부, end_date가 있으면 그 날까지 받거나 발행한 어음만. 열: num, bnumber, bprice, bedate.
        /// </summary>
        public DataTable Db_search_bill(string str, string type, string end_date)
        {
            DataTable bills = new DataTable("bill");
            try
            {
                OleDbCommand comm = new OleDbCommand("", Oledbconn);
                comm.Parameters.Add("@str", str);
                comm.CommandText = "select num,out_num AS bnumber,call_price AS bprice,call_option AS bedate from Call where call_type=" + (type == "발행" || type == "지급" ? 22 : 21) + " and out_num like '%'+@str+'%'";
                if (end_date != "")
                {
                    comm.Parameters.Add("@end_date", make_end(Convert.ToDateTime(end_date), "day"));
                    comm.CommandText += " and cdate<=@end_date";
                }
                new OleDbDataAdapter(comm).Fill(bills);
                // 양도(call_type 23)되었거나 입출금(iuact 3, 5)으로 결제된 어음은 뺀다.
                for (int i = bills.Rows.Count - 1; i >= 0; i--)
                {
                    comm.Parameters.Clear();
                    comm.Parameters.Add("@in_num", bills.Rows[i]["num"].ToString());
                    comm.Parameters.Add("@ref_num", ConvertInt64(bills.Rows[i]["num"]));
                    comm.CommandText = "select (select count(*) from Call where call_type=23 and in_num=@in_num)+(select count(*) from Inout where ref_num=@ref_num and (iuact=3 or iuact=5))";
                    if (Convert.ToInt32(comm.ExecuteScalar().ToString()) > 0) bills.Rows.RemoveAt(i);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return bills;
        }

        /// <summary>입력된 전표(매출, 매입, 수금, 지급, 입출금)의 수</summary>
        public long Db_slip_count()
        {
            OleDbCommand comm = new OleDbCommand("select count(*) from Appear where atype in (1,2,3,4,5)", Oledbconn);
            return ConvertInt64(comm.ExecuteScalar());
        }

        /// <summary>자사 정보(Admin 표의 한 줄). 부르는 쪽은 office.sql의 열 순서대로 읽는다.</summary>
        public DataTable Db_load_admin()
        {
            DataTable admin = new DataTable("admin");
            Oledbcomm.CommandText = "select * from Admin";
            Oledbadapter.SelectCommand = Oledbcomm;
            Oledbadapter.Fill(admin);
            return admin;
        }

        /// <summary>자사 사업자등록번호 [0]와 전자세금계산서 아이디 [1]</summary>
        public string[] Db_load_admin_serial()
        {
            string[] result = { "", "" };
            try
            {
                Oledbcomm.CommandText = "select serial,web_id from Admin";
                Oledbreader = Oledbcomm.ExecuteReader();
                if (Oledbreader.Read())
                {
                    result[0] = Oledbreader[0].ToString();
                    result[1] = Oledbreader[1].ToString();
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }

        /// <summary>
        /// sql_connect가 회원 확인에 보내는 자사 정보: 상호, 대표자, 사업자번호, 전화, 메일, 등록일.
        /// </summary>
        public string[] Db_send_admin()
        {
            string[] result = { "", "", "", "", "", "" };
            try
            {
                Oledbcomm.CommandText = "select company_name,president,serial,phone,email,regdate from Admin";
                Oledbreader = Oledbcomm.ExecuteReader();
                if (Oledbreader.Read())
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = Oledbreader[i].ToString();
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }
    }
}
