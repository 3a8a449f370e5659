/*
 * Queues SMS and LMS messages as rows in the SDK_SMS_SEND and SDK_MMS_SEND tables of the
 * kt_sms_fax MySQL database, one row per message. Each send method calls connect() to replace the
 * shared conn and com, inserts through parameterized commands, and then disconnects. A failure for
 * a single number is logged to err.log and skipped. The schedule type is stored as passed, and
 * both the request time and the send time are written as minute-resolution strings. Results use
 * the same five-slot string array as DB_SMS_DAOU.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;

namespace selvalin
{
    class DB_SMS_KT
    {
        /// <summary>
        /// Replaced on every connect(), so the send methods use whichever connection and command
        /// were created last.
        /// </summary>
        MySqlConnection conn;      //MySql 연결 개체
        MySqlCommand com;

        private string userdn;
        private string getR;
        public string SBILL_SEQ;
        private int Ret = 0;

        public string strWebId = "";

        /// <summary>
        /// MySql 서버 연결
        /// </summary>
        private bool connect()
        {
            // Works like DB_SMS_DAOU.connect() but against kt_sms_fax. Returns true only once the
            // connection is open; otherwise it logs the exception and returns false.
            try
            {
                //SMS_KT 19번서버
                string strSQL = "SERVER=" + DBCONN.server + ";Database=kt_sms_fax;" + "Uid=sms_user;Pwd=<password>;charset=utf8;";

                conn = new MySqlConnection();
                com = new MySqlCommand();

                conn.ConnectionString = strSQL;
                conn.Open();  //DB연결시도

                com.Connection = conn;  //해당DB연결

                if (conn.State == System.Data.ConnectionState.Open)
                {
                    return true;
                }
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// MySql 서버 연결 해제
        /// </summary>
        public void disconnect()
        {
            // Expects a prior connect() so conn is set, and closes only a connection that is open.
            if (conn.State == System.Data.ConnectionState.Open)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// SMS 발송
        /// </summary>
        /// <param name="recive_number">수신자 번호</param>
        /// <param name="sms_contents">SMS 내용</param>
        /// <returns>[0]- 수신자번호  [1]- 보낸 건수  [2]- 성공한건수  [3]- 잔여건수  [4]- 에러메시지</returns>
        public string[] send_sms(string strWebid, string recive_number, string sms_contents, string sms_contents2, System.Windows.Forms.ListBox.ObjectCollection tb_sms_sender, System.Windows.Forms.ListBox.ObjectCollection tb_sms_sender_name, string schedule_type, DateTime schedule_time)
        {
            // If connect() failed, com has no connection and each insert throws inside the
            // per-recipient catch. That leaves the count at "0" and slot [4] empty.
            connect();

            string[] return_str = { "", "", "", "", "" };

            int Counttimes = 0;

            try
            {
                int nI = 0;
                bool isnameuse = false;
                // Names are used only when both lists have equal length, pairing name and number
                // by index.
                if (tb_sms_sender_name.Count == tb_sms_sender.Count)
                {
                    isnameuse = true;
                }

                for (nI = 0; nI < tb_sms_sender.Count; nI++)
                {
                    try {
                    string tmp_msg = sms_contents;

                    if(isnameuse)
                    {
                        tmp_msg = tmp_msg.Replace("#", tb_sms_sender_name[nI].ToString());
                    }

                    // SEND_DATE always comes from schedule_time, whatever schedule_type is. Both
                    // dates are cut to yyyyMMddHHmm by DATE_FORMAT, so a time of 14:05:59 ends in
                    // 1405. SUBJECT and CALLBACK_URL are empty and CDR_ID is always '1000'.
                    com.CommandText = string.Format(@"INSERT INTO SDK_SMS_SEND
                            ( USER_ID, SCHEDULE_TYPE, SUBJECT,  SMS_MSG, CALLBACK_URL, NOW_DATE,                         SEND_DATE,                         CALLBACK,   DEST_INFO,   CDR_ID ) values 
                            ( ?USER_ID,      ?SCHEDULE_TYPE,     ''     ,  ?SMS_MSG,        '',     DATE_FORMAT(now(),'%Y%m%d%H%i'), DATE_FORMAT('{0}','%Y%m%d%H%i')    ,   ?CALLBACK, ?DEST_INFO,  '1000' );",
                                                schedule_time.ToString("yyyy-MM-dd HH:mm:ss"));

                    com.Parameters.Clear();
                    com.Parameters.Add("?USER_ID", strWebid);
                    // The type is stored unchanged, unlike DB_SMS_DAOU, which turns it into a
                    // choice between now() and schedule_time.
                    com.Parameters.Add("?SCHEDULE_TYPE", schedule_type);
                    com.Parameters.Add("?SMS_MSG", tmp_msg);
                    com.Parameters.Add("?CALLBACK", recive_number);
                    // Each number is stored with "^" in front, so a number N becomes "^N".
                    com.Parameters.Add("?DEST_INFO", "^" + tb_sms_sender[nI].ToString());

                    com.ExecuteNonQuery();

                    // Counts inserted rows, so with a non-blank sms_contents2 one recipient can
                    // add two.
                    Counttimes++;

                    //추가 SMS 내용이 있을 경우
                    if (sms_contents2.Trim() != "")
                    {
                        // The second row repeats every field and time of the first. Only the body
                        // differs, and it gets the same name substitution.
                        tmp_msg = sms_contents2;

                        if (isnameuse)
                        {
                            tmp_msg = tmp_msg.Replace("#", tb_sms_sender_name[nI].ToString());
                        }

                        com.CommandText = string.Format(@"INSERT INTO SDK_SMS_SEND
                            ( USER_ID, SCHEDULE_TYPE, SUBJECT,  SMS_MSG, CALLBACK_URL, NOW_DATE,                         SEND_DATE,                         CALLBACK,   DEST_INFO,   CDR_ID ) values 
                            ( ?USER_ID,      ?SCHEDULE_TYPE,     ''     ,  ?SMS_MSG,        '',     DATE_FORMAT(now(),'%Y%m%d%H%i'), DATE_FORMAT('{0}','%Y%m%d%H%i')    ,   ?CALLBACK, ?DEST_INFO,  '1000' );",
                                                    schedule_time.ToString("yyyy-MM-dd HH:mm:ss"));

                        com.Parameters.Clear();
                        com.Parameters.Add("?USER_ID", strWebid);
                        com.Parameters.Add("?SCHEDULE_TYPE", schedule_type);
                        com.Parameters.Add("?SMS_MSG", tmp_msg);
                        com.Parameters.Add("?CALLBACK", recive_number);
                        com.Parameters.Add("?DEST_INFO", "^" + tb_sms_sender[nI].ToString());

                        com.ExecuteNonQuery();

                        Counttimes++;
                    }
                    }
                    catch (System.Exception e)
                    {
                        // Logged and skipped so the rest of the list is still inserted. The failed
                        // row is not counted.
                        exception(e.ToString());
                    }
                }

            }
            catch (System.Exception e)
            {
                // Only exceptions outside the per-recipient try reach here. The connection is
                // closed and the error text, ending with the exception details, goes into [4].
                disconnect(); //DB 끊기

                exception(e.ToString());
                return_str[4] = "네트워크접속 실패\n\n잠시후 다시 실행시켜주십시요.\n\n"
                                                    + "계속 실패하는 경우 홈페이지의 고객센터로 문의 주십시요.\n" + e.ToString();

                return return_str;
            }

            return_str[0] = recive_number;
            return_str[1] = Counttimes.ToString();
            // Slots [1] and [2] both carry the inserted-row count, and [3] is fixed at "0".
            return_str[2] = Counttimes.ToString();
            return_str[3] = "0";

            disconnect(); //DB 끊기

            return return_str;
        }

        
        /// <summary>
        /// LMS 발송
        /// </summary>
        /// <param name="recive_number">수신자 번호</param>
        /// <param name="sms_contents">SMS 내용</param>
        /// <returns>[0]- 수신자번호  [1]- 보낸 건수  [2]- 성공한건수  [3]- 잔여건수  [4]- 에러메시지</returns>
        public string[] send_lms(string strWebid, string recive_number, string sms_subject, string sms_contents, System.Windows.Forms.ListBox.ObjectCollection tb_sms_sender, System.Windows.Forms.ListBox.ObjectCollection tb_sms_sender_name, string schedule_type, DateTime schedule_time)
        {
            // Writes one SDK_MMS_SEND row per number with no second part. The subject is bound
            // unchanged for every recipient, while the body gets the "#" substitution.
            connect();

            string[] return_str = { "", "", "", "", "" };

            int Counttimes = 0;

            try
            {
                int nI = 0;
                bool isnameuse = false;
                if (tb_sms_sender_name.Count == tb_sms_sender.Count)
                {
                    isnameuse = true;
                }

                for (nI = 0; nI < tb_sms_sender.Count; nI++)
                {
                    try
                    {
                        string tmp_msg = sms_contents;

                        if (isnameuse)
                        {
                            tmp_msg = tmp_msg.Replace("#", tb_sms_sender_name[nI].ToString());
                        }

                        // Besides subject and body, each row gets DEST_COUNT 1, MSG_TYPE and
                        // CONTENT_COUNT 0, and an empty CONTENT_DATA. Both dates are cut to
                        // minutes as in send_sms.
                        com.CommandText = string.Format(@"INSERT INTO SDK_MMS_SEND
                            ( USER_ID, SCHEDULE_TYPE, SUBJECT,  MMS_MSG, NOW_DATE,                         SEND_DATE,                               CALLBACK,  DEST_COUNT,  DEST_INFO,   CDR_ID, MSG_TYPE, CONTENT_COUNT, CONTENT_DATA ) values 
                            ( ?USER_ID,     ?SCHEDULE_TYPE,      ?SUBJECT     ,  ?MMS_MSG,  DATE_FORMAT(now(),'%Y%m%d%H%i'), DATE_FORMAT('{0}','%Y%m%d%H%i'), ?CALLBACK,            1, ?DEST_INFO,  '1000',        0,             0, '' );",
                                                        schedule_time.ToString("yyyy-MM-dd HH:mm:ss"));

                        com.Parameters.Clear();
                        com.Parameters.Add("?USER_ID", strWebid);
                        com.Parameters.Add("?SCHEDULE_TYPE", schedule_type);
                        com.Parameters.Add("?SUBJECT", sms_subject);
                        com.Parameters.Add("?MMS_MSG", tmp_msg);
                        com.Parameters.Add("?CALLBACK", recive_number);
                        com.Parameters.Add("?DEST_INFO", "^" + tb_sms_sender[nI].ToString());

                        com.ExecuteNonQuery();

                        Counttimes++;
                    }
                    catch (System.Exception e)
                    {
                        exception(e.ToString());
                    }
                }

            }
            catch (System.Exception e)
            {
                disconnect(); //DB 끊기

                exception(e.ToString());
                return_str[4] = "네트워크접속 실패\n\n잠시후 다시 실행시켜주십시요.\n\n"
                                                    + "계속 실패하는 경우 홈페이지의 고객센터로 문의 주십시요.\n" + e.ToString();

                return return_str;
            }

            return_str[0] = recive_number;
            return_str[1] = Counttimes.ToString();
            return_str[2] = Counttimes.ToString();
            return_str[3] = "0";

            disconnect(); //DB 끊기

            return return_str;
        }
        
        /// <summary>
        /// Same logic as DB_SMS_DAOU.exception and the same err.log file, so entries from both
        /// classes land in one table. The whole file is reread and rewritten per call, and any
        /// error while logging is swallowed.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                using (DataSet ds_exception = new DataSet())
                {
                    if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                    {
                        ds_exception.ReadXml(Application.StartupPath + "\\err.log");
                    }

                    if (!ds_exception.Tables.Contains("log"))
                    {
                        ds_exception.Tables.Add("log");
                    }
                    if (!ds_exception.Tables["log"].Columns.Contains("list"))
                    {
                        ds_exception.Tables["log"].Columns.Add("list");
                    }

                    DataRow add_row = ds_exception.Tables["log"].NewRow();
                    add_row["list"] = System.DateTime.Now.ToString() + "\n" + ee;

                    ds_exception.Tables["log"].Rows.Add(add_row);

                    ds_exception.WriteXml(Application.StartupPath + "\\err.log");
                }
            }
            catch
            {

            }
        }
    }
}
