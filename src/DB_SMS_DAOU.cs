/*
 * Queues SMS and LMS messages as rows in the uds_msg table of the daou_fax MySQL database, one row
 * per message, and writes failures to an XML log beside the executable. Each send method calls
 * connect() to replace the shared conn and com, runs parameterized INSERTs through com, and calls
 * disconnect() before it returns. Results come back as a five-slot string array whose error slot
 * is filled only when the outer try fails. A failure inside the per-recipient loop is logged by
 * exception() and skipped, so the rest of the list is still processed.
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
    class DB_SMS_DAOU
    {
        /// <summary>
        /// Both fields are replaced on every connect() call, so each send method works on whatever
        /// connection and command the most recent connect() created.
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
            // A new connection and command are built on every call. The server comes from
            // DBCONN.server, and the database and charset are fixed here. Returns true only once
            // the connection reports Open. If Open throws, the exception goes to err.log, false is
            // returned, and conn is left holding the new, unopened connection.
            try
            {
                string strSQL = "SERVER=" + DBCONN.server + ";Database=daou_fax;" + "Uid=sms_user;Pwd=<password>;charset=utf8;";

                conn = new MySqlConnection();
                com = new MySqlCommand();

                conn.ConnectionString = strSQL;
                conn.Open();  //DB연결시도

                // Binding here lets the send methods call com.ExecuteNonQuery without naming a
                // connection.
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
            // Expects connect() to have run at least once, since conn is only assigned there. Only
            // an open connection is closed, so a call after a failed connect() does nothing.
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
            // When connect() fails, com has no open connection, so every insert below throws
            // inside the per-recipient catch. The method then returns a count of "0" with slot [4]
            // still empty.
            connect();

            // Every slot starts as "", so the outer-failure path returns only the error text in
            // [4] and leaves the other four empty.
            string[] return_str = { "", "", "", "", "" };

            // Counts inserted rows, not recipients. A recipient adds 2 when sms_contents2 is
            // non-blank and both inserts succeed.
            int Counttimes = 0;

            try
            {
                int nI = 0;
                bool isnameuse = false;
                // Names are substituted only when both lists have the same length, pairing name
                // and number by index. With 3 numbers and 2 names, any "#" stays in the text.
                if (tb_sms_sender_name.Count == tb_sms_sender.Count)
                {
                    isnameuse = true;
                }

                for (nI = 0; nI < tb_sms_sender.Count; nI++)
                {
                    try
                    {
                        // Restarting from sms_contents for each recipient keeps one name from
                        // carrying into the next message. Every "#" is replaced, so "# and #" with
                        // name "X" becomes "X and X".
                        string tmp_msg = sms_contents;

                        if (isnameuse)
                        {
                            tmp_msg = tmp_msg.Replace("#", tb_sms_sender_name[nI].ToString());
                        }

                        // A send that is not scheduled (schedule_type other than "1") goes at
                        // now(); a scheduled one at schedule_time, sent as a quoted literal.
                        com.CommandText = string.Format(@"INSERT INTO daou_fax.uds_msg
                                (MSG_TYPE,      CMID,       REQUEST_TIME,   SEND_TIME,                         DEST_PHONE,     SEND_PHONE,  MSG_BODY) VALUES 
                                ('0',           ?CMID,      now(),          {0},                               ?DEST_INFO,     ?CALLBACK,   ?SMS_MSG);",
                                        schedule_type != "1" ? "now()" : "'" + schedule_time.ToString("yyyy-MM-dd HH:mm:ss") + "'");

                        // The command is shared across inserts, so the previous parameter set is
                        // cleared before the new one is added.
                        com.Parameters.Clear();
                        // CMID is "easy_", then the web id, "_", and the current time to
                        // ten-thousandths of a second (18 digits). For web id "abc" that is
                        // "easy_abc_" followed by those digits.
                        com.Parameters.Add("?CMID", "easy_" + strWebid + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                        // The list entry fills DEST_PHONE, while recive_number goes to SEND_PHONE
                        // through ?CALLBACK.
                        com.Parameters.Add("?DEST_INFO", tb_sms_sender[nI].ToString());
                        com.Parameters.Add("?CALLBACK", recive_number);
                        com.Parameters.Add("?SMS_MSG", tmp_msg);
                                                
                        com.ExecuteNonQuery();

                        // This is reached only after ExecuteNonQuery returns. An exception skips
                        // this count and the second-part insert for the same recipient.
                        Counttimes++;
                        //추가 SMS 내용이 있을 경우
                        if (sms_contents2.Trim() != "")
                        {
                            // The second row goes to the same number with the same schedule and
                            // the same name substitution. It takes its own CMID from the clock at
                            // that moment.
                            tmp_msg = sms_contents2;

                            if (isnameuse)
                            {
                                tmp_msg = tmp_msg.Replace("#", tb_sms_sender_name[nI].ToString());
                            }

                            com.CommandText = string.Format(@"INSERT INTO daou_fax.uds_msg
                                (MSG_TYPE,      CMID,       REQUEST_TIME,   SEND_TIME,                         DEST_PHONE,     SEND_PHONE,  MSG_BODY) VALUES 
                                ('0',           ?CMID,      now(),          {0},                               ?DEST_INFO,     ?CALLBACK,   ?SMS_MSG);",
                                        schedule_type != "1" ? "now()" : "'" + schedule_time.ToString("yyyy-MM-dd HH:mm:ss") + "'");

                            com.Parameters.Clear();
                            com.Parameters.Add("?CMID", "easy_" + strWebid + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                            com.Parameters.Add("?DEST_INFO", tb_sms_sender[nI].ToString());
                            com.Parameters.Add("?CALLBACK", recive_number);
                            com.Parameters.Add("?SMS_MSG", tmp_msg);
                            com.ExecuteNonQuery();

                            Counttimes++;
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Logging and continuing lets one bad number fail without stopping the
                        // list. Its rows are simply left out of the count.
                        exception(e.ToString());
                    }
                }

            }
            catch (System.Exception e)
            {
                // Only exceptions outside the per-recipient try land here, such as reading the
                // list counts. The connection is closed, and the message in [4] ends with the full
                // exception text.
                disconnect(); //DB 끊기

                exception(e.ToString());
                return_str[4] = "네트워크접속 실패\n\n잠시후 다시 실행시켜주십시요.\n\n"
                                                    + "계속 실패하는 경우 홈페이지의 고객센터로 문의 주십시요.\n" + e.ToString();

                return return_str;
            }

            return_str[0] = recive_number;
            // Slots [1] and [2] both hold the inserted-row count, and [3] is fixed at "0". Nothing
            // here reads a result back from the database.
            return_str[1] = Counttimes.ToString();
            return_str[2] = Counttimes.ToString();
            return_str[3] = "0";

            disconnect(); //DB 끊기

            return return_str;
        }


        /// <summary>
        /// SMS 발송
        /// </summary>
        /// <param name="recive_number">수신자 번호</param>
        /// <param name="sms_contents">SMS 내용</param>
        /// <returns>[0]- 수신자번호  [1]- 보낸 건수  [2]- 성공한건수  [3]- 잔여건수  [4]- 에러메시지</returns>
        public string[] send_sms_one(string strWebid, string recive_number, string sms_contents, string sms_contents2, string sms_sender, string sms_sender_name, string schedule_type, DateTime schedule_time)
        {
            // Writes at most one row, with sms_sender as DEST_PHONE. Slots [1] and [2] come back
            // as "1" on success, or "0" when the insert threw or no connection was made.
            connect();

            string[] return_str = { "", "", "", "", "" };

            int Counttimes = 0;

            try
            {
                bool isnameuse = false;

                try
                {
                    string tmp_msg = sms_contents;

                    if (isnameuse)
                    {
                        tmp_msg = tmp_msg.Replace("#", sms_sender_name);
                    }

                    com.CommandText = string.Format(@"INSERT INTO daou_fax.uds_msg
                                (MSG_TYPE,      CMID,       REQUEST_TIME,   SEND_TIME,   DEST_PHONE,     SEND_PHONE,  MSG_BODY) VALUES 
                                ('0',           ?CMID,      now(),          {0},         ?DEST_INFO,     ?CALLBACK,   ?SMS_MSG);",
                                        schedule_type != "1" ? "now()" : "'" + schedule_time.ToString("yyyy-MM-dd HH:mm:ss") + "'");

                    com.Parameters.Clear();
                    com.Parameters.Add("?CMID", "easy_" + strWebid + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                    com.Parameters.Add("?DEST_INFO", sms_sender);
                    com.Parameters.Add("?CALLBACK", recive_number);
                    com.Parameters.Add("?SMS_MSG", tmp_msg);

                    com.ExecuteNonQuery();

                    Counttimes++;
                }
                catch (System.Exception e)
                {
                    // An insert failure is logged here and not reported in [4], so the caller can
                    // tell only from a count of "0".
                    exception(e.ToString());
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
        /// LMS 발송
        /// </summary>
        /// <param name="recive_number">수신자 번호</param>
        /// <param name="sms_contents">SMS 내용</param>
        /// <returns>[0]- 수신자번호  [1]- 보낸 건수  [2]- 성공한건수  [3]- 잔여건수  [4]- 에러메시지</returns>
        public string[] send_lms(string strWebid, string recive_number, string sms_subject, string sms_contents, System.Windows.Forms.ListBox.ObjectCollection tb_sms_sender, System.Windows.Forms.ListBox.ObjectCollection tb_sms_sender_name, string schedule_type, DateTime schedule_time)
        {
            // Follows the send_sms flow but writes one row per recipient with no second part. Rows
            // carry MSG_TYPE '5' instead of '0' and add SUBJECT.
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

                        com.CommandText = string.Format(@"INSERT INTO daou_fax.uds_msg
                                (MSG_TYPE,      CMID,       REQUEST_TIME,   SEND_TIME,             DEST_PHONE,     SEND_PHONE,  SUBJECT,    MSG_BODY) VALUES 
                                ('5',           ?CMID,      now(),          {0},                   ?DEST_INFO,     ?CALLBACK,   ?SUBJECT,   ?SMS_MSG);",
                                        schedule_type != "1" ? "now()" : "'" + schedule_time.ToString("yyyy-MM-dd HH:mm:ss") + "'");

                        com.Parameters.Clear();
                        com.Parameters.Add("?CMID", "easy_" + strWebid + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                        com.Parameters.Add("?DEST_INFO", tb_sms_sender[nI].ToString());
                        com.Parameters.Add("?CALLBACK", recive_number);
                        // The subject is bound unchanged for every recipient. Only the body gets
                        // the "#" name substitution.
                        com.Parameters.Add("?SUBJECT", sms_subject);
                        com.Parameters.Add("?SMS_MSG", tmp_msg);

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
        /// Appends one entry to err.log in the startup folder, stored as DataSet XML. The existing
        /// file is read in, table "log" and column "list" are created if missing, a row of local
        /// time, a newline and the message is added, and the whole set is written back. Each call
        /// rereads and rewrites the entire file. Any error, including a file ReadXml cannot parse,
        /// is swallowed and that entry is lost, so logging never throws into the send methods.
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
