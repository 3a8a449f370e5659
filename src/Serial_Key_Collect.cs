/*
 * Registers this installation in a MySQL database and decides whether it may keep running, based
 * on how many machines recently reported the same registry count value. checkCdKeyUserDB reads the
 * key pair from the registry, makes sure a userlist_all row exists for a per-user UUID kept under
 * HKCU, appends a detail row, and then counts distinct UUIDs for that value. Registry_uuid caches
 * the UUID in the uuid field and writes new ones back to the registry. Every database method opens
 * its own connection; all of them except DemoNaverReg finish by calling Kill_sleep_process, which
 * opens a second one. Errors are appended to err.log in the startup folder.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.IO;
using Microsoft.Win32;

using MySql.Data.MySqlClient;


namespace selvalin
{
    public class Serial_Key_Collect
    {
        /// <summary>
        /// Admin table whose row 0 is read by column position in DbRegUserList, so columns 0 to 11
        /// must stay in that order and the table needs at least one row.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Cache for Registry_uuid; an empty string means it has not been loaded yet.
        /// </summary>
        private string uuid = "";

        // 현재db
        private string connectionstring = "SERVER=" + DBCONN.server + ";Database=easy_current_data;Uid=easy_serial;Pwd=YOUR_PASSWORD;Pooling=false;";
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that is shared by regi_value and Registry_uuid.
        /// </summary>
        private string regist = "SOFTWARE\\NewSollerexBarcode";
        
        private string strCollectTableName = "";
        private string strShowTableName = "";

        /// <summary>
        /// Becomes true when a matched serial row has no web_id; it is never reset within this
        /// class.
        /// </summary>
        public bool isShowWebId = false;

        /// <summary>
        /// 인증 허용일 이전 까지만 인증을 실시한다.
        /// </summary>
        private int UserCheckDayBefore = 10;

        /// <summary>
        /// Stores the caller's DataTable reference, so changes the caller makes later are seen when
        /// rows are read.
        /// </summary>
        public Serial_Key_Collect(DataTable dtAdmin)
        {
            this.dt = dtAdmin;
        }
        /// <summary>
        /// DataBase를 이용하여 인증을 실시한다.
        /// </summary>
        /// <returns></returns>
        public bool checkCdKeyUserDB()
        {
            // Created before the try block so that the catch and finally blocks can reuse them.
            MySqlConnection conn = new MySqlConnection(connectionstring);
            MySqlCommand comm = new MySqlCommand();

            try
            {
                // regi_value never returns null; on any failure both entries are empty strings.
                string[] strSerial = regi_value(); // 레지스터리에서 시리얼 측정
                // A specific marker value in the key slot skips every query and passes. The
                // finally block still runs, so Kill_sleep_process is called a second time there.
                if (strSerial[0] == "www.sollerex.co.kr")
                {
                    // 쌓여있는 세션삭제
                    Kill_sleep_process();
                    return true;
                }

                conn.Open();
                comm.Connection = conn;

                // The first read of Registry_uuid goes to the registry and fills the uuid cache.
                if (Registry_uuid != "")
                {
                    comm.Parameters.Clear();
                    comm.Parameters.Add("?v_uuid", Registry_uuid);
                    comm.CommandText = "SELECT count(*) FROM userlist_all WHERE KEY_UUID=?v_uuid";
                    // A row that already exists for this UUID is left as it is; an insert happens
                    // only when the local UUID is missing from the table.
                    if (comm.ExecuteScalar().ToString() == "0")
                    {
                        // true keeps the existing UUID instead of asking the server for a new one.
                        DbRegUserList(ref comm, strSerial, true);
                    }
                }
                else
                {
                    // 처음 수집된 경우
                    DbRegUserList(ref comm, strSerial, false);
                }
                // 수집에 대한 상세 자료
                DbRegUserDetailList(ref comm, strSerial);
                // The check result becomes the method's result; a false here is the only way this
                // method returns false.
                return DbRegUserCheck(ref comm, strSerial);
            }
            catch (Exception ee)
            {
                //Block에러를 중단하고 진행함.
                try
                {
                    // The error path reuses the same command. If the connection never opened, this
                    // insert throws and is swallowed.
                    comm.Parameters.Clear();
                    comm.Parameters.Add("?v_uuid", Registry_uuid);
                    comm.Parameters.Add("?v_err", ee.Message);
                    comm.CommandText = "INSERT INTO collect_error (key_uuid, err_msg) values(?v_uuid,?v_err);";
                    comm.ExecuteNonQuery();
                }
                catch { }

                exception(ee.ToString());
                // Any exception, including a failed connection, makes the check pass.
                return true;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
                // 쌓여있는 세션삭제
                Kill_sleep_process();
            }
        }

        private void DbRegUserList(ref MySqlCommand comm, string[] strSerial, bool haveUUID)
        {
            comm.Parameters.Clear();
            
            // When false, MySQL's UUID() supplies a new value. Assigning Registry_uuid writes it
            // to the registry before the insert runs, so even if the insert fails the next run
            // takes the haveUUID branch and retries the insert with the same UUID.
            if (!haveUUID)
            {
                // UUID 를 값을 새로 생성한다 -> 그래야 DB에서 구별 가능하다.

                comm.CommandText = "SELECT UUID();";
                Registry_uuid = comm.ExecuteScalar().ToString();
            }

            string strQry = string.Format(
                        @"
							INSERT into userlist_all
							( 
								company_name
								, president
								, serial
								, cate1
								, cate2
								, phone
								, fax
								, email
								, zipcode
								, address1
								, address2
								, web_id
								, ip
								, computer_name
								, serial_key
								, serial_count
								, KEY_UUID
							) 
							VALUES
							( 
								?P_company_name
								, ?P_president
								, ?P_serial
								, ?P_cate1
								, ?P_cate2
								, ?P_phone
								, ?P_fax
								, ?P_email
								, ?P_zipcode
								, ?P_address1
								, ?P_address2
								, ?P_web_id
								, ?P_ip
								, ?P_computer_name
								, ?P_serial_key
								, ?P_serial_count
								, ?V_UUID
							)", strCollectTableName);

            comm.CommandText = strQry;
            comm.Parameters.Clear();
            comm.Parameters.Add("?P_company_name", dt.Rows[0][0]);
            comm.Parameters.Add("?P_president", dt.Rows[0][1]);
            // Dashes are stripped before storing, for example "123-45-67890" becomes "1234567890".
            comm.Parameters.Add("?P_serial", dt.Rows[0][2].ToString().Replace("-", ""));
            comm.Parameters.Add("?P_cate1", dt.Rows[0][3]);
            comm.Parameters.Add("?P_cate2", dt.Rows[0][4]);
            comm.Parameters.Add("?P_phone", dt.Rows[0][5]);
            comm.Parameters.Add("?P_fax", dt.Rows[0][6]);
            comm.Parameters.Add("?P_email", dt.Rows[0][7]);
            comm.Parameters.Add("?P_zipcode", dt.Rows[0][8]);
            comm.Parameters.Add("?P_address1", dt.Rows[0][9]);
            comm.Parameters.Add("?P_address2", dt.Rows[0][10]);
            comm.Parameters.Add("?P_web_id", dt.Rows[0][11]);
            // The IP column is always written as empty.
            comm.Parameters.Add("?P_ip", "");
            comm.Parameters.Add("?P_computer_name", Environment.MachineName);
            // The registry "keys" and "count" values, in that order.
            comm.Parameters.Add("?P_serial_key", strSerial[0]);
            comm.Parameters.Add("?P_serial_count", strSerial[1]);
            comm.Parameters.Add("?V_UUID", Registry_uuid);

            comm.ExecuteNonQuery();
        }

        private void DbRegUserDetailList(ref MySqlCommand comm, string[] strSerial)
        {
            comm.Parameters.Clear();

            comm.CommandText =string.Format( @"
INSERT INTO `userlist_detail_all` ( 
    SERIAL_KEY, SERIAL_COUNT, KEY_UUID, ETC2
) values(
    ?P_SERIAL_KEY,?P_SERIAL_COUNT,?P_KEY_UUID,?P_ETC2
);", strCollectTableName);

            comm.Parameters.Add("?P_SERIAL_KEY", strSerial[0]);
            comm.Parameters.Add("?P_SERIAL_COUNT", strSerial[1]);
            comm.Parameters.Add("?P_KEY_UUID", Registry_uuid);
            // ETC2 receives the framework information string reported by SYSCHECK.
            comm.Parameters.Add("?P_ETC2", new SYSCHECK().GetFrameWorkInformation());
            comm.ExecuteNonQuery();

            // 수집버튼 클릭시 사용
            // 수집한 정보에 대하여 제목을 보여준다 -> 자체 개발관련
            Collect_Log.strVersion = strSerial[1];
            Collect_Log.uuid = Registry_uuid;
        }

        private bool DbRegUserCheck(ref MySqlCommand comm, string[] strSerial)
        {
            try
            {
                string strQry;
                int regCnt = 0;
                // The fifth character of the count string is the allowed machine count, for
                // example "IBS210-…" gives Substring(4,1) = "1", so the limit is 1. A string
                // shorter than five characters or a non-digit there throws, and the outer catch
                // turns that into false.
                int intMaxUserCnt = Convert.ToInt32(strSerial[1].Substring(4, 1));

                comm.Parameters.Clear();
                comm.Parameters.Add("?v_serial_count", strSerial[1]);
                // The inner query groups detail rows from the last UserCheckDayBefore (10) days
                // that share this count value by KEY_UUID; the outer count therefore gives the
                // number of distinct machines.
                strQry = String.Format("SELECT count(*) FROM (SELECT count(*) FROM userlist_detail_all WHERE IPT_TIME>DATE_ADD(NOW(), INTERVAL -{0} DAY) AND SERIAL_COUNT=?v_serial_count GROUP BY KEY_UUID) as AAA", UserCheckDayBefore);
                comm.CommandText = strQry;
                try
                {
                    // If this query fails, regCnt stays 0, which passes the limit check below.
                    regCnt = Convert.ToInt32(comm.ExecuteScalar());
                }
                catch { }


                // This branch runs only for a limit of 1 with exactly 2 machines. Any path inside
                // it that does not return falls through to the final return false. For example,
                // prefix "IBSC1D-" with an active member gives true, and a row without web_id sets
                // isShowWebId and gives false. Other prefixes also give false. A limit of 1 with 3
                // machines goes to the else branch instead.
                if (intMaxUserCnt == 1 && regCnt == 2)
                {
                    if (strSerial[1].Substring(0, 7) == "IBS210-" || strSerial[1].Substring(0, 7) == "IBSC1D-" || strSerial[1].Substring(0, 7) == "BZPB1N-" || strSerial[1].Substring(0, 7) == "BZPB1S-")
                    {
                        comm.Parameters.Add("?v_serial_key", strSerial[0]);
                        // ExecuteScalar takes the first row, which is the highest web_id for this
                        // key. "as string" yields null when there is no row or the value is
                        // DBNull.
                        comm.CommandText = @"select web_id FROM `easy_current_data`.`userlist_all` where serial_key=?v_serial_key ORDER BY web_id desc";
                        string mb_id = comm.ExecuteScalar() as string;

                        if (mb_id != null && mb_id != "")
                        {
                            // Parameters are added without clearing, so earlier parameters stay
                            // attached alongside the new ones.
                            comm.Parameters.Add("?v_mb_id", mb_id);
                            // Counts member rows for which the current time lies between mb_4 and
                            // mb_4 plus mb_3 days; exactly one such row passes.
                            comm.CommandText = @"select count(*) from `sollerex`.`g5_member` where now() >= mb_4 and now() <= DATE_ADD(mb_4, INTERVAL mb_3 DAY) AND mb_id=?v_mb_id";
                            if (comm.ExecuteScalar().ToString() == "1")
                            {
                                return true;
                            }

                            // Only the first column, the count, is compared. A count of 1 returns
                            // false, and any other count also ends in the final return false.
                            comm.CommandText = @"select count(*),DATE_ADD(edate, INTERVAL 1 DAY) from `sollerex`.`tbl_black_respite` where now() >= sdate and now() < DATE_ADD(edate, INTERVAL 1 DAY) AND mb_id=?v_mb_id";
                            if (comm.ExecuteScalar().ToString() == "1")
                            {
                                return false;
                            }
                        }
                        else
                        {
                            isShowWebId = true;
                        }

                            
                    }
                }
                else
                {
                    // For example, with a limit of 3, three machines pass and four fail.
                    if (regCnt > intMaxUserCnt) return false;
                    else
                        return true;
                }
            }
            catch { }

            return false;
        }

        private string Registry_uuid
        {
            get 
            {
                if (uuid == "")
                {
                    RegistryKey rk = Registry.CurrentUser;
                    rk = rk.OpenSubKey(regist, true);
                    // A missing subkey returns "" without caching anything, so every later read
                    // checks the registry again.
                    if (rk == null)
                    {
                        return "";
                    }
                    if (rk.GetValue("uuid_all") != null)
                    {
                        uuid = Convert.ToString(rk.GetValue("uuid_all"));
                    }
                }
                return uuid; 
            }
            set 
            {
                // CreateSubKey opens the subkey or creates it. The value is written before the
                // cache is updated, so a failed write leaves the cache unchanged.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(regist);
                rk.SetValue("uuid_all", value);
                uuid = value;
            }
        }


        public void Kill_sleep_process()
        {
            MySqlConnection conn = new MySqlConnection(connectionstring);
            MySqlCommand comm = new MySqlCommand();
            try
            {
                conn.Open();
                comm.Connection = conn;

                // Lists MySQL sessions of two accounts that have been in the Sleep state for more
                // than 12000 seconds, since PROCESSLIST reports TIME in seconds.
                comm.CommandText = string.Format(@"   	SELECT 
                                                         ID 
                                                        FROM INFORMATION_SCHEMA.PROCESSLIST 
                                                        where time > 12000 
                                                            and `USER` in ('sollerex', 'easy_serial') 
                                                            and command = 'Sleep';");

                // This local table hides the dt field inside this method only.
                DataTable dt = new DataTable("process");

                MySqlDataAdapter DA = new MySqlDataAdapter();

                DA.SelectCommand = comm;
                DA.Fill(dt);

                string strQry = "";

                foreach (DataRow row in dt.Rows)
                {
                    // Builds one batch such as "KILL 12;KILL 15;" that ends every listed session
                    // in a single call.
                    strQry += "KILL " + row[0].ToString() + ";";
                }

                comm.CommandText = strQry;

                // Skipped when no session qualifies, because an empty command text would fail.
                if (strQry != "")
                    comm.ExecuteNonQuery();
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
            // Runs after the catch block too, because the catch does not rethrow.
            if (conn.State != ConnectionState.Closed)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 실시간 IP를 알려준다
        /// </summary>
        public string UserIP
        {
            get
            {
                // Always returns an empty string.
                return "";
            }
        }

        public string[] regi_value()
        {
            string[] re = new string[2] { "", "" };
            try
            {
                RegistryKey rk = Registry.CurrentUser;
                // CreateSubKey creates the key if it is missing, so the key exists after this call
                // even on a first run.
                rk = rk.CreateSubKey(regist);
                if (rk == null || rk.ValueCount == 0)
                {
                    return re;
                }
                // A missing value makes ToString throw inside the try. For example, if "keys"
                // exists but "count" does not, re[0] is filled and re[1] stays "".
                re[0] = rk.GetValue("keys").ToString();
                re[1] = rk.GetValue("count").ToString(); ;
            }
            catch { }
            return re;
        }
        private void exception(string ee)
        {
            try
            {
                // Reads the whole XML log, appends one row holding the current time and the text,
                // and rewrites the file, so the file keeps every entry. Any failure is swallowed.
                using (DataSet dset1 = new DataSet())
                {
                    if ((new FileInfo(Application.StartupPath + @"\err.log")).Exists)
                    {
                        dset1.ReadXml(Application.StartupPath + @"\err.log");
                    }
                    // The table and column are created when the file is absent or was written
                    // without them.
                    if (!dset1.Tables.Contains("log"))
                    {
                        dset1.Tables.Add("log");
                    }
                    if (!dset1.Tables["log"].Columns.Contains("list"))
                    {
                        dset1.Tables["log"].Columns.Add("list");
                    }
                    DataRow dr = dset1.Tables["log"].NewRow();
                    dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                    dset1.Tables["log"].Rows.Add(dr);
                    dset1.WriteXml(Application.StartupPath + @"\err.log");
                }
            }
            catch { }
        }
        
        //         alter key user
        //  serial count 기준
        // kind = 1Class(210-), 3Class(230-), 5Class(260-) ->count
        public bool AlterCheck()
        {
            // 키값 체크
            string[] strRegiVal = new SYSCHECK().regi_value();

            // The key pair comes from SYSCHECK().regi_value rather than this class's own
            // regi_value.
            MySqlConnection conn = new MySqlConnection(connectionstring);
            MySqlCommand comm = new MySqlCommand();
            int intUpdateCount = 0;
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                comm.Connection = conn;
                comm.Parameters.Add("?v_serial_key", strRegiVal[0]);
                // The CASE expression maps the first seven characters of each count value to a
                // limit of 1, 3 or 5, and to 0 for any other prefix. The subquery keeps values
                // whose row count exceeds that limit; for example, four rows under an "IBN230-"
                // value exceed 3. Any value with an unknown prefix qualifies as soon as it has one
                // row. The outer count then keeps only rows for this serial key.
                comm.CommandText = string.Format(@"SELECT count(*) AS counter from `easy_current_data`.`{0}`  where
                    serial_count in(
                            select SERIAL_COUNT from (
                        SELECT SERIAL_COUNT, substr(SERIAL_COUNT,1, 6) as s_c , count(*) AS counter,
 
                         (case 

                         when  substr(SERIAL_COUNT, 1, 7) = 'IBS210-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'IBSC1D-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPB1N-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPB1S-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'IBSL10-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPB1L-'
 
                          then '1'
 
                         when substr(SERIAL_COUNT, 1, 7) = 'IBN230-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'IBNC3D-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPN3N-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPN3S-'
 
                          then '3'
 
                         when substr(SERIAL_COUNT, 1, 7) = 'IBN250-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'IBNC5D-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPN5N-'
 
                          or substr(SERIAL_COUNT, 1, 7) = 'BZPN5S-'
 
                          then '5'
						else '0' END) as u_c

                        FROM `easy_current_data`.`{0}` 
								
						group by SERIAL_COUNT
						) as counterd

                        where

                           counter > u_c
					) AND serial_key=?v_serial_key", strShowTableName);

                intUpdateCount = Convert.ToInt32(comm.ExecuteScalar());

                // Exactly 2 matching rows together with one of four prefixes and an active member
                // returns false. The finally block still runs after that return.
                if (intUpdateCount == 2)
                {
                    // 제품별 체크 로직 추가
                    if (strRegiVal[1].Substring(0, 7) == "IBS210-" || strRegiVal[1].Substring(0, 7) == "IBSC1D-"
                        || strRegiVal[1].Substring(0, 7) == "BZPB1N-" || strRegiVal[1].Substring(0, 7) == "BZPB1S-")
                    {
                        comm.CommandText = string.Format(@"select web_id FROM `easy_current_data`.`{0}` where serial_key=?v_serial_key ORDER BY web_id desc", strShowTableName);
                        string mb_id = comm.ExecuteScalar() as string;

                        if (mb_id != null && mb_id != "")
                        {
                            comm.Parameters.Add("?v_mb_id", mb_id);
                            comm.CommandText = @"select count(*) from `sollerex`.`g5_member` where now() >= mb_4 and now() <= DATE_ADD(mb_4, INTERVAL mb_3 DAY) AND mb_id=?v_mb_id";
                            if (comm.ExecuteScalar().ToString() == "1")
                            {
                                // 정상적인 가입이 되어있는 경우
                                return false;
                            }
                        }
                        else
                        {
                            isShowWebId = true;
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
                // 쌓여있는 세션삭제
                Kill_sleep_process();
            }

            // Any nonzero count returns true. An exception thrown before the count leaves 0, which
            // returns false.
            if (intUpdateCount == 0)
                return false;
            else
                return true;
        }

        public void DemoNaverReg(string strCompanyName, string strUserName, string strEmail, string strPhone)
        {
            MySqlConnection conn = new MySqlConnection(connectionstring);
            MySqlCommand comm = new MySqlCommand();
            try
            {
                conn.Open();
                comm.Connection = conn;

                comm.Parameters.Clear();
                // The parameters use the @ prefix here, while the other methods use ?.
                comm.Parameters.Add("@company", strCompanyName);
                comm.Parameters.Add("@username", strUserName);
                comm.Parameters.Add("@email", strEmail);
                comm.Parameters.Add("@phone", strPhone);

                // Most columns are fixed literals; the phone number goes into wr_3, and both
                // timestamps come from the server's now().
                comm.CommandText = string.Format(
                        @"INSERT INTO sollerex.g5_write_demo_reg
                                                            (wr_option, wr_subject, wr_content, wr_name, wr_email, wr_datetime, wr_last, wr_1, wr_2, wr_3)
                                                        VALUES
                                                            ('secret',@company, '무료체험판 다운로드 정보입력',@username,@email,now(),now(),'기타','네이버자료실',@phone);");

                comm.ExecuteNonQuery();
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }
    }
}
