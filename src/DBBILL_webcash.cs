/*
 * Issues electronic tax invoices through a SQL Server database and checks the user's signing
 * certificate. After connect opens one connection and one shared command object, CheckSign sets up
 * the certificate component, lets the user pick a certificate and matches it against the logged-in
 * business number, leaving behind the DN and component that send_data later signs with. send_data
 * loads one invoice through DBCONN, fills the shared command's parameters, builds the invoice XML
 * from those same parameters, signs it, and inserts a master row plus up to four detail rows in
 * one transaction, decrementing the send counter before commit. checkCount and FillTaxState read
 * the remaining send count and the status of issued invoices, and many caught exceptions are
 * appended to err.log.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;


namespace selvalin
{
	/// <summary>
	/// Keeps a connection, a command and a certificate session as instance state, so its methods
	/// depend on call order: connect first, CheckSign before send_data.
	/// </summary>
	internal class DBBILL_webcash
	{
		private System.Data.SqlClient.SqlConnection	conn;		//연결
		/// <summary>
		/// This single command object serves every query in the class; each method clears its
		/// parameters and replaces its text before use, and send_data attaches its transaction to
		/// it.
		/// </summary>
		private System.Data.SqlClient.SqlCommand	com;        //명령
        private System.Data.SqlClient.SqlDataAdapter adapter;	//불러오기
        
        /// <summary>
        /// Supplies the invoice row, the administrator's business number, number conversions and
        /// the local save of issued numbers.
        /// </summary>
        private DBCONN dbconn;
        /// <summary>
        /// Holds the invoice loaded by send_data; FillXmlSheet reads its first row, so it is
        /// meaningful only during a send.
        /// </summary>
        private System.Data.DataTable dt_tax;

        /// <summary>
        /// Created in CheckSign and reused by send_data for signing; it stays null until CheckSign
        /// has run.
        /// </summary>
        private AXCROSSCERTLib.AxCrossCert CrossCert;

        /// <summary>
        /// DN chosen in CheckSign and passed to the signing and GetRFromKey calls in send_data.
        /// </summary>
        private string userdn;
        private string getR;

        public string SBILL_SEQ;

        /// <summary>
        /// Last return code from the certificate component; every check here treats zero as
        /// success.
        /// </summary>
        private int Ret = 0;
		/// <summary>
		/// Key of the etax_pay_info row in checkCount and DropCounter, and issu_seqno prefix in
		/// FillTaxState; send_data builds its sequence from the row's sweb_id instead.
		/// </summary>
		public string strWebId="";

		/// <summary>
		/// Only stores the DBCONN helper; conn and com stay null until connect runs, so connect
		/// must be called before any method that touches them.
		/// </summary>
		public DBBILL_webcash(DBCONN db)
		{
            dbconn = db;
        }



      
        /// <summary>
        /// Builds the connection string around the static DBCONN.server value with a three-second
        /// connect timeout, opens it and binds the shared command to it. Returns true only when the
        /// connection reports Open; an exception such as an unreachable server is logged and false
        /// is returned, leaving conn created but closed, so later State checks see Closed rather
        /// than a null reference.
        /// </summary>
        public bool connect()
        {
            try
            {
                
                string connetStr = "workstation id=app_user;packet size=4096;user id=app_user;data source=\"" + DBCONN.server + "\";persist security info=True;Connect Timeout=3;initial catalog=app_db;password=\"<password>\"";

                conn = new System.Data.SqlClient.SqlConnection();
                com = new System.Data.SqlClient.SqlCommand();

                conn.ConnectionString = connetStr;

                conn.Open();
                com.Connection = conn;
                if(conn.State== System.Data.ConnectionState.Open)
                {
                    return true;
                }
               
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return false;
       }

        /// <summary>
        /// Returns true only when every step passes: common settings accepted, algorithm settings
        /// accepted, a certificate DN chosen, an identifying value read from it, and that value
        /// validated against the administrator's business number. Each failing step shows its own
        /// message box and yields false. A successful call leaves CrossCert, userdn and getR set on
        /// the instance, which send_data relies on for signing.
        /// </summary>
        public bool CheckSign()
        {
            // Each policy identifier is followed by a '|', including the last one, so the joined
            // string ends with a separator when passed to SetCommonInfoFromVal.
            string strCertPoliID = "";

            strCertPoliID += "1.2.410.200004.5.1.1.7" + "|"; //병원서버용
            strCertPoliID += "1.2.410.200004.5.2.1.1" + "|"; //은행
            strCertPoliID += "1.2.410.200004.5.2.1.3" + "|"; //은행
            strCertPoliID += "1.2.410.200004.5.3.1.1" + "|"; //증권
            strCertPoliID += "1.2.410.200004.5.3.1.2" + "|"; //증권
            strCertPoliID += "1.2.410.200004.5.4.1.2" + "|"; //보험
            strCertPoliID += "1.2.410.200004.5.4.1.3" + "|"; //보험
            strCertPoliID += "1.2.410.200004.5.4.1.46" + "|"; //보험
            strCertPoliID += "1.2.410.200004.5.4.1.5" + "|"; //보험
            strCertPoliID += "1.2.410.200004.5.4.2.64" + "|"; //보험
            strCertPoliID += "1.2.410.200004.5.4.2.65" + "|"; //보험
            strCertPoliID += "1.2.410.200004.5.4.2.67" + "|"; //보험
            strCertPoliID += "1.2.410.200005.1.1.5" + "|"; //은행
            strCertPoliID += "1.2.410.200005.1.1.6.8" + "|"; //은행
            strCertPoliID += "1.2.410.200012.1.1.3" + "|"; //범용개인
            try
            {
                // Any exception from creating or calling the component lands in the catch below,
                // which logs it, reports the program as not installed and starts the setup
                // program.
                CrossCert = new AXCROSSCERTLib.AxCrossCertClass();

                // A non-zero code stops the chain here with a message; the later steps run only
                // inside the else branches.
                Ret = CrossCert.SetCommonInfoFromVal("211.192.169.70", 4502, "211.192.169.180", 389, "211.192.169.180", 389, "CN=ROOT-RSA-CRL,OU=ROOTCA,O=KISA,C=KR", "no", strCertPoliID);
                if (Ret != 0)
                {
                    System.Windows.Forms.MessageBox.Show("인증 초기 설정에 실패하였습니다");
                }
                //인증 알고리즘 설정
                else
                {
                    // Algorithm settings are applied only after the common settings succeed; the
                    // arguments go to the component unchanged.
                    Ret = CrossCert.SetPKCSInform(1, 0, 0, 0, 0, 0, 0, 1, "SEED");
                    if (Ret != 0)
                    {
                        System.Windows.Forms.MessageBox.Show("인증 초기 설정에 실패하였습니다.");
                    }
                    else
                    {
                        //사용자 DN 획득
                        userdn = CrossCert.GetUserDn();
                        // A null or empty DN is treated as a cancelled selection and falls through
                        // to the final return false.
                        if (userdn == null || userdn == "")
                        {
                            System.Windows.Forms.MessageBox.Show(" 사용자 DN 선택이 취소 되었습니다.");
                        }
                        else
                        {
                            //공인인증서에서 주민등록번호 획득
                            getR = CrossCert.GetRFromKey(userdn, "");
                            // The value read here stays in getR, but send_data reads it again from
                            // the certificate before storing it.
                            if (getR == "")
                            {
                                System.Windows.Forms.MessageBox.Show("주민번호/사업자번호를 확인할 수 없는 인증서입니다.");
                                return false;
                            }
                            //공인인증서의 대체확인값(Validation Code) 확인
                            if (CrossCert.ValidCert_VID(userdn, getR, dbconn.Db_load_admin_serial()[0].Replace("-", "")) != 0)
                            {
                                System.Windows.Forms.MessageBox.Show("로그인한 사업장의 사업자번호로 \n발행된 인증서로 전자서명을 해 주십시오.");
                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                System.Windows.Forms.MessageBox.Show("전자결제 프로그램이 설치되지 않았습니다.");
                // Process.Start launches the setup program from the application folder with the
                // argument ApplicationRun and does not wait for it, so false is returned at once.
                System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath+"\\one_click_setup.exe", "ApplicationRun");
                return false;
            }
            // Reached when the common settings, the algorithm settings or the DN selection fail,
            // each after its message box.
            return false;

        }

        /// <summary>
        /// Returns four strings: the web id, then etax_type, etax_end_date and last_send_num from
        /// the etax_pay_info row whose id is strWebId. The defaults are empty strings and a count
        /// of "0", so a closed connection, a missing row or a query error (swallowed without
        /// logging) all give a zero count; only the closed case also leaves the web id blank.
        /// </summary>
        public string[] checkCount()
        {
            string[] return_value = { "", "", "", "0" };
            // conn must already exist from connect; a closed connection shows a message asking the
            // user to reopen the window and returns the defaults.
            if (conn.State != System.Data.ConnectionState.Open) { MessageBox.Show("서버 정보를 가져오지 못했습니다. 창을 닫은 후 다시 열어주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information); return return_value; }
          
            try
            {
                // The web id is filled in before the query, so it survives even if the query
                // fails.
                return_value[0] = strWebId;

                // Parameters left over from an earlier use of the shared command are removed
                // before this query adds its own.
                com.Parameters.Clear();
                com.Parameters.Add("@WEB_ID", strWebId);
                com.CommandText = "SELECT * FROM etax_pay_info WHERE id=@WEB_ID";
                SqlDataReader dbread = com.ExecuteReader();

                // Only the first matching row is read; any other rows with the same id are
                // ignored.
                if (dbread.Read())
                {
                    return_value[1] = dbread["etax_type"].ToString();
                    return_value[2] = dbread["etax_end_date"].ToString();
                    return_value[3] = dbread["last_send_num"].ToString();
                }

                dbread.Close();
            }
            catch
            {
            }
            return return_value;
        }

        /// <summary>
        /// Subtracts intDropCount from last_send_num in strWebId's row. Without a guard or catch, a
        /// closed connection or SQL error reaches the caller. From send_data it runs while the
        /// shared command still carries the open transaction, so the decrement commits or rolls
        /// back together with the invoice.
        /// </summary>
        public void DropCounter(int intDropCount)
        {
            com.Parameters.Clear();
            com.Parameters.Add("@DROP_COUNT", intDropCount);
            com.Parameters.Add("@WEB_ID", strWebId);
            com.CommandText = "update etax_pay_info set last_send_num=last_send_num-@DROP_COUNT WHERE id=@WEB_ID";
            com.ExecuteNonQuery();
        }

		/// <summary>
		/// Returns issued invoices whose issu_seqno starts with strWebId and '|', with the given
		/// BILL_TYPE and a REGS_DATE inside the inclusive range, ordered by SELR_MGR_ID3
		/// descending. A closed connection or a logged error gives an empty table. send_data stores
		/// REGS_DATE as eight digits without dashes, so dates passed as yyyyMMdd compare in order
		/// with the stored strings.
		/// </summary>
		public System.Data.DataTable FillTaxState(string strDateStart, string strDateEnd, string strBillType)
		{
            System.Data.DataTable retDataTable = new System.Data.DataTable();
            if (conn.State != System.Data.ConnectionState.Open) { return retDataTable; }
            try
            {

                com.Parameters.Clear();
                // The '%' wildcard lets any counter follow the prefix, matching the
                // 'webid|00000001' form that send_data builds.
                com.Parameters.Add("@SEQNO_PATTERN", strWebId + "|%");
                com.Parameters.Add("@BILL_TYPE", strBillType);
                com.Parameters.Add("@DATE_START", strDateStart);
                com.Parameters.Add("@DATE_END", strDateEnd);
                // The left outer join keeps invoices that have no ITIS_BIZ_MAIL row; RCV_VIEW_YN
                // is null for them.
                com.CommandText = "SELECT ITIS_ISSU_MSTR.ISSU_ID,STAT_CODE,ITIS_ISSU_MSTR.ERR_MSG,ITIS_ISSU_MSTR.ERR_CD,RCV_VIEW_YN FROM ITIS_ISSU_MSTR LEFT OUTER JOIN ITIS_BIZ_MAIL ON  (ITIS_ISSU_MSTR.ISSU_ID=ITIS_BIZ_MAIL.ISSU_ID) WHERE ITIS_ISSU_MSTR.issu_seqno like @SEQNO_PATTERN AND BILL_TYPE=@BILL_TYPE AND REGS_DATE between @DATE_START AND @DATE_END  ORDER BY SELR_MGR_ID3 DESC";
                // The adapter runs the shared command with its parameters; the connection is
                // already open, so Fill leaves it open afterwards.
                adapter = new System.Data.SqlClient.SqlDataAdapter();
                adapter.SelectCommand = com;
                adapter.Fill(retDataTable);
            }
            catch (Exception ex)
            {
                this.exception(ex.ToString());
            }
            return retDataTable;
            
		}


        #region 전자세금계산서 작성

        /// <summary>
        /// Issues the invoice identified by tax_num and returns an error text, or an empty string
        /// on success. The order is fixed: validation, transaction, sequence and id allocation,
        /// parameter filling, XML building from those parameters, signing, master insert, detail
        /// inserts, counter decrement, commit, and finally the local save of the allocated numbers
        /// outside the transaction. CheckSign must have succeeded first, because signing uses
        /// CrossCert and userdn.
        /// </summary>
        public string send_data(string tax_num)
        {
            // SBILL_SEQ is reset at the start of each send.
            SBILL_SEQ = "";
            dt_tax = dbconn.tax_load_data(tax_num);
            // tax_load_data always returns a row; a missing invoice comes back with RowError set.
            DataRow r = dt_tax.Rows[0];

            // A RowError set by tax_load_data is returned as is, before any database work starts.
            if (r.RowError != "")
            {
                return r.RowError;
            }
            // Dashes are removed before the emptiness test, so a value made only of dashes also
            // counts as missing.
            if (r["snumber"].ToString().Replace("-","") == "")
            {
                r.RowError = "공급자 사업자번호가 입력이 되어있지 않습니다. 다시 확인하여 주십시요.\n";
                return r.RowError;
            }
            if (r["oserial"].ToString().Replace("-", "") == "")
            {
                r.RowError = "공급받는자 사업자번호가 입력이 되어있지 않습니다. 다시 확인하여 주십시요.\n";
                return r.RowError;
            }

            // From here on every statement runs through the shared command, which must carry this
            // transaction because SqlClient rejects commands on a connection with a pending local
            // transaction unless they are enlisted in it.
            System.Data.SqlClient.SqlTransaction sta = conn.BeginTransaction();
            com.Transaction = sta;
            try
            {


            string WRITE_SEQNO = "a26";
            
            string ISSU_ID = "";
            string ISSU_SEQNO = "";
            string TAX_TYPE = "";
            string BUYR_GB = "01";

            // The id prefix is the first ten characters of pdate with dashes removed, so a
            // yyyy-MM-dd value gives eight digits, followed by two fixed segments. A pdate shorter
            // than ten characters throws here and reaches the outer catch, which rolls back and
            // rethrows.
            string idTemp = r["pdate"].ToString().Substring(0, 10).Replace("-", "") + "41000026" + WRITE_SEQNO;

            try
            {
                com.Parameters.Clear();
                // Eight underscores make LIKE match exactly eight characters after 'sweb_id|', the
                // width that PadLeft(8) produces below.
                com.Parameters.Add("@SEQNO_PATTERN", r["sweb_id"].ToString() + "|________");
                com.CommandText = "SELECT MAX(ISSU_SEQNO) FROM ITIS_ISSU_MSTR WHERE ISSU_SEQNO LIKE @SEQNO_PATTERN";
                ISSU_SEQNO = com.ExecuteScalar().ToString();
                ISSU_SEQNO = ISSU_SEQNO.ToLower();
                // Example: with sweb_id 'Ab' and a stored maximum of 'Ab|00000041', the text is
                // lowercased, 'ab|' is removed, 41 + 1 gives 42, padded to 00000042, and the
                // result is 'Ab|00000042' with the original casing of sweb_id.
                ISSU_SEQNO = r["sweb_id"].ToString() + "|" + (Convert.ToInt32(ISSU_SEQNO.ToLower().Replace(r["sweb_id"].ToString().ToLower() + "|", "")) + 1).ToString().PadLeft(8, '0');
            }
            catch (System.Exception ex1)
            {
                // When no row matches, MAX returns DBNull, whose ToString is empty, so
                // Convert.ToInt32 throws; the error is logged and ISSU_SEQNO stays empty.
                exception(ex1.ToString());
            }
            // An empty value, including the no-match case above, starts the sequence at 00000001.
            if (ISSU_SEQNO == "")
            {
                ISSU_SEQNO = r["sweb_id"].ToString() + "|00000001";
            }

            try
            {

               
                com.Parameters.Clear();
                // Five underscores match exactly the five-digit counter appended to idTemp.
                com.Parameters.Add("@ID_PATTERN", idTemp + "_____");
                com.CommandText = "SELECT MAX(ISSU_ID) FROM ITIS_ISSU_MSTR WHERE ISSU_ID LIKE @ID_PATTERN";
                ISSU_ID = com.ExecuteScalar().ToString();
                // Example: a stored maximum of idTemp followed by 00007 has idTemp removed, 7 + 1
                // gives 8, padded to 00008 and appended to idTemp again.
                ISSU_ID = idTemp + (Convert.ToInt32(ISSU_ID.Replace(idTemp, "")) + 1).ToString().PadLeft(5, '0');

            }
            catch (System.Exception ex1)
            {
                exception(ex1.ToString());
            }
            // Same fallback as for the sequence: the first id under this prefix ends in 00001, and
            // the expression rebuilds the same prefix as idTemp.
            if (ISSU_ID == "")
            {
                ISSU_ID = r["pdate"].ToString().Substring(0, 10).Replace("-", "") + "41000026" + WRITE_SEQNO + "00001";
            }

            // TAX_TYPE is two two-digit parts. The first is 04 or 03 for tax_option 3, depending
            // on whether tax_option_sub is 1; otherwise tax_option_sub 1 gives 02 and anything
            // else 01. The second part is 02 when tax_option is 4, else 01. Example: tax_option 3
            // with sub 1 gives 0401; tax_option 4 with sub 0 gives 0102.
            if (r["tax_option"].ToString() == "3")
            {
                if (r["tax_option_sub"].ToString() == "1")
                {
                    TAX_TYPE = "04";
                }
                else
                {
                    TAX_TYPE = "03";
                }
            }
            else if (r["tax_option_sub"].ToString() == "1")
            {
                TAX_TYPE = "02";
            }
            else
            {
                TAX_TYPE = "01";
            }

            if (r["tax_option"].ToString() == "4")
            {
                TAX_TYPE += "02";
            }
            else
            {
                TAX_TYPE += "01";
            }

            // tax_option_sub 1 selects request status 06 and keeps MODY_CODE; any other value
            // selects 01 and blanks MODY_CODE on the row, and FillXmlSheet then leaves
            // AmendmentStatusCode out because it skips empty values.
            string REQ_STAT_CODE;
            if (r["tax_option_sub"].ToString() == "1")
            {
                REQ_STAT_CODE = "06";
            }
            else
            {
                REQ_STAT_CODE = "01";
                r["MODY_CODE"] = "";
            }

            // With dashes removed, a 13-digit buyer number gives BUYR_GB 02, except the all-nines
            // 13-digit value, which gives 03; any other length gives 01.
            if (r["oserial"].ToString().Replace("-","").Length == 13)
            {
                if (r["oserial"].ToString().Replace("-", "") == "9999999999999")
                {
                    BUYR_GB = "03";
                }
                else
                {
                    BUYR_GB = "02";
                }
            }
            else
            {
                BUYR_GB = "01";
            }


            // These parameters serve twice: as values for the master insert and as the source
            // FillXmlSheet reads by name, so they must all be added before it runs and must not be
            // cleared until the insert is done.
            com.Parameters.Clear();
            com.Parameters.Add("@ISSU_SEQNO", ISSU_SEQNO);
            com.Parameters.Add("@ISSU_ID", ISSU_ID);
            com.Parameters.Add("@SELR_MGR_ID3", r["tax_number"].ToString());
            com.Parameters.Add("@REGS_DATE", r["pdate"].ToString().Substring(0,10).Replace("-",""));
            com.Parameters.Add("@TAX_TYPE", TAX_TYPE);
            // pay_type is left-padded to two characters, so 1 becomes 01.
            com.Parameters.Add("@POPS_CODE", r["pay_type"].ToString().PadLeft(2,'0'));
            com.Parameters.Add("@SELR_CORP_NO", r["snumber"].ToString().Replace("-",""));
            com.Parameters.Add("@SELR_CORP_NM", r["snames"].ToString());
            com.Parameters.Add("@SELR_CEO", r["sname"].ToString());
            com.Parameters.Add("@SELR_ADDR", r["moaddress1"].ToString() + " " + r["moaddress2"].ToString());
            com.Parameters.Add("@SELR_BUSS_CONS", r["mooption1"].ToString());
            com.Parameters.Add("@SELR_BUSS_TYPE", r["mooption2"].ToString());
            com.Parameters.Add("@BUYR_CORP_NO", r["oserial"].ToString().Replace("-",""));
            com.Parameters.Add("@BUYR_CORP_NM", r["onames"].ToString());
            com.Parameters.Add("@BUYR_CEO", r["oname"].ToString());
            com.Parameters.Add("@BUYR_ADDR", r["oaddress1"].ToString() + " " + r["oaddress2"].ToString());
            com.Parameters.Add("@BUYR_BUSS_CONS", r["ooption1"].ToString());
            com.Parameters.Add("@BUYR_BUSS_TYPE", r["ooption2"].ToString());
            // Amounts pass through dbconn.com_clong; FillXmlSheet later writes their ToString text
            // into the XML.
            com.Parameters.Add("@TOTL_AMT", dbconn.com_clong(r["total_price"].ToString(), false));
            com.Parameters.Add("@CHRG_AMT", dbconn.com_clong(r["supply_price"].ToString(),false));
            com.Parameters.Add("@TAX_AMT", dbconn.com_clong(r["tax_price"].ToString(),false));
            com.Parameters.Add("@RECP_CD", "1");
            // ISSU_DATE is the local date of sending, while REGS_DATE comes from the invoice's
            // pdate.
            com.Parameters.Add("@ISSU_DATE", System.DateTime.Now.ToString("yyyyMMdd"));
            com.Parameters.Add("@MODY_CODE", r["MODY_CODE"].ToString());
            com.Parameters.Add("@REQ_STAT_CODE", REQ_STAT_CODE);
            com.Parameters.Add("@NOTE1", r["memos"].ToString());
            com.Parameters.Add("@BUYR_CHRG_EMAIL1", r["oemail"].ToString());
            com.Parameters.Add("@BUYR_GB", BUYR_GB);
            // atype 1 maps to BILL_TYPE 2 and anything else to 1; FillTaxState filters on this
            // same column.
            if (r["atype"].ToString() == "1")
            {
                com.Parameters.Add("@BILL_TYPE", "2");
            }
            else
            {
                com.Parameters.Add("@BILL_TYPE", "1");
            }
            com.Parameters.Add("@SND_MAL_YN", "Y");
            com.Parameters.Add("@SND_SMS_YN", "N");
            com.Parameters.Add("@SND_FAX_YN", "N");
            
            // Prices and quantities on the row are cut to two decimals in place before both the
            // XML and the detail inserts read them, so both see the same values.
            for (int g = 0; g <= 3; g++)
            {
                r["price_" + g] = strCutPont3(r["price_" + g].ToString());
                r["unit_" + g] = strCutPont3(r["unit_" + g].ToString());
            }

            // The XML is built before USER_R and SGIN_DATA are added, because the signature is
            // computed over this text.
            string xmDataText = FillXmlSheet();

            // Signing uses the DN chosen in CheckSign; a null or empty result rolls back and
            // returns the message before anything is inserted.
            string SGIN_DATA = CrossCert.MakeTaxXMLDSIG(userdn, "", xmDataText, 0);
            if (SGIN_DATA == null || SGIN_DATA == "")
            {
                sta.Rollback();
                MessageBox.Show("전자서명값 생성실패!!");
                return "전자서명값 생성실패!!\n";
            }

            // The identifying value is read again from the certificate instead of reusing the copy
            // from CheckSign, and is stored with the invoice as USER_R.
            getR = CrossCert.GetRFromKey(userdn, "");
            //공인인증서에서  주민등록번호 획득
            if (getR == "")
            {
                sta.Rollback();
                MessageBox.Show("주민번호/사업자번호를 확인할 수 없는 인증서입니다.");
                return "주민번호/사업자번호를 확인할 수 없는 인증서입니다.\n";
            }
            com.Parameters.Add("@USER_R", getR);
            com.Parameters.Add("@SGIN_DATA", SGIN_DATA);

            try
            {
                // The column list and the values list must stay in the same order; each value is a
                // named parameter added above.
                com.CommandText = "insert into ITIS_ISSU_MSTR(";
                com.CommandText += "ISSU_SEQNO,     ISSU_ID,            SELR_MGR_ID3,   REGS_DATE,      TAX_TYPE,       POPS_CODE,      SELR_CORP_NO,";
                com.CommandText += "SELR_CORP_NM,   SELR_CEO,           SELR_ADDR,      SELR_BUSS_CONS, SELR_BUSS_TYPE,BUYR_CORP_NO,   BUYR_CORP_NM,   BUYR_CEO,  BUYR_ADDR,	BUYR_BUSS_CONS,		BUYR_BUSS_TYPE, ";
                com.CommandText += "TOTL_AMT,       CHRG_AMT,           TAX_AMT,        RECP_CD,        ISSU_DATE,      MODY_CODE,      REQ_STAT_CODE, ";
                com.CommandText += "NOTE1,          BUYR_CHRG_EMAIL1,   BUYR_GB,        BILL_TYPE,      SND_MAL_YN,     SND_SMS_YN,     SND_FAX_YN, ";
                com.CommandText += "USER_R,         SGIN_DATA                ) values(";
                com.CommandText += "@ISSU_SEQNO,    @ISSU_ID,          @SELR_MGR_ID3,  @REGS_DATE,     @TAX_TYPE,      @POPS_CODE,     @SELR_CORP_NO,";
                com.CommandText += "@SELR_CORP_NM,  @SELR_CEO,          @SELR_ADDR,    @SELR_BUSS_CONS,@SELR_BUSS_TYPE,@BUYR_CORP_NO,  @BUYR_CORP_NM,  @BUYR_CEO, @BUYR_ADDR,	@BUYR_BUSS_CONS,	@BUYR_BUSS_TYPE, ";
                com.CommandText += "@TOTL_AMT,      @CHRG_AMT,          @TAX_AMT,       @RECP_CD,       @ISSU_DATE,     @MODY_CODE,    @REQ_STAT_CODE, ";
                com.CommandText += "@NOTE1,         @BUYR_CHRG_EMAIL1,  @BUYR_GB,       @BILL_TYPE,     @SND_MAL_YN,   @SND_SMS_YN,    @SND_FAX_YN, ";
                com.CommandText += "@USER_R,        @SGIN_DATA   )";
                com.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                // A master insert failure logs the SQL error, rolls back and returns a generic
                // retry message set on the row.
                exception("ITIS_ISSU_MSTR 전송 error\n" + ex.ToString());
                sta.Rollback();
                r.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.\n";
                return r.RowError;
            }

            // Only item slots 0 to 3 whose month, day and product are all filled are inserted, and
            // SEQ_NO is the slot number plus one, so filling slots 0 and 2 gives SEQ_NO 1 and 3.
            // FillXmlSheet repeats the same test, so the signed lines and the stored lines match.
            for (int g = 0; g <= 3; g++)
            {
                if (r["month_" + g].ToString() != "" && r["day_" + g].ToString() != "" && r["product_" + g].ToString() != "")
                {
                    // Clearing drops the master parameters; this is possible here only because the
                    // XML was already built from them.
                    com.Parameters.Clear();
                    com.Parameters.Add("@ITEM_NM", r["product_" + g].ToString());
                    // An empty amount field is sent as 0; a filled one passes through dbconn.decom
                    // first. The same rule applies to quantity, amount and tax below.
                    if (r["price_" + g].ToString() == "")
                    {
                        com.Parameters.Add("@UNIT_PRCE", "0");
                    }
                    else
                    {
                        com.Parameters.Add("@UNIT_PRCE", dbconn.decom(r["price_" + g].ToString()));
                    }
                    if (r["unit_" + g].ToString() == "")
                    {
                        com.Parameters.Add("@ITEM_QUNT", "0");
                    }
                    else
                    {
                        com.Parameters.Add("@ITEM_QUNT", dbconn.decom(r["unit_" + g].ToString()));
                    }
                    if (r["supply_" + g].ToString() == "")
                    {
                        com.Parameters.Add("@ITEM_AMT", "0");
                    }
                    else
                    {
                        com.Parameters.Add("@ITEM_AMT", dbconn.decom(r["supply_" + g].ToString()));
                    }
                    if (r["tax_" + g].ToString() == "")
                    {
                        com.Parameters.Add("@ITEM_TAX", "0");
                    }
                    else
                    {
                        com.Parameters.Add("@ITEM_TAX", dbconn.decom(r["tax_" + g].ToString()));
                    }
                    com.Parameters.Add("@BUY_DATE", r["pdate"].ToString().Substring(0, 10).Replace("-",""));
                    com.Parameters.Add("@SEQ_NO", (g + 1).ToString());
                    // The detail row links to its master through ISSU_SEQNO, under a parameter
                    // name of its own.
                    com.Parameters.Add("@DETAIL_ISSU_SEQNO", ISSU_SEQNO);

                    try
                    {
                        com.CommandText = "insert into ITIS_ISSU_DETAIL (";
                        com.CommandText += "SEQ_NO,     ISSU_SEQNO,     ITEM_NM,      UNIT_PRCE,     ITEM_QUNT,       ITEM_AMT,        ITEM_TAX,       BUY_DATE";
                        com.CommandText += ") VALUES (";
                        com.CommandText += "@SEQ_NO, @DETAIL_ISSU_SEQNO, @ITEM_NM,     @UNIT_PRCE,    @ITEM_QUNT,      @ITEM_AMT,       @ITEM_TAX,      @BUY_DATE        )";
                        com.ExecuteNonQuery();
                    }
                    catch (System.Exception ex)
                    {
                        exception("ITIS_ISSU_DETAIL" + g + " 전송 error\n" + ex.ToString());
                        sta.Rollback();
                        r.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.";
                        return r.RowError;
                    }


                }

            }

            // The counter drops by one inside the same transaction, so an exception from
            // DropCounter reaches the outer catch and undoes the inserts too.
            this.DropCounter(1);
            sta.Commit();
            // save_issu_seqno runs after commit, so its failure cannot undo the issued invoice; it
            // only appends a note, which makes the returned text non-empty.
            if (!dbconn.save_issu_seqno(ISSU_SEQNO,ISSU_ID,tax_num))
            {
                r.RowError += "\nissu_seqno중 에러";
            }
            return r.RowError;
            }
            catch
            {
                // After Commit or Rollback a SqlTransaction's Connection becomes null, so this
                // check skips a second rollback when, for example, save_issu_seqno throws after
                // commit; the exception then goes to the caller.
                if (sta.Connection != null) sta.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Cuts a value with exactly three decimals down to two by truncation, not rounding: 12.345
        /// becomes 12.34. Values with other decimal counts, no dot, or several dots come back
        /// unchanged, such as 12.3456 or 1.2.3.
        /// </summary>
        private string strCutPont3(string strValue)
        {
            string[] tmpstr = strValue.Split('.');
            if (tmpstr.Length == 2 && tmpstr[1].Length==3)
            {
                return tmpstr[0] + "." + tmpstr[1].Substring(0, 2);
            }
            else
            {
                return strValue;
            }
        }

        /// <summary>
        /// Builds the tax invoice XML as a string from the shared command's parameters, looked up
        /// by name, and from the item slots of dt_tax's first row. It only works between the
        /// parameter setup in send_data and the first Parameters.Clear there; a missing parameter
        /// throws, is logged, and the text built so far is returned. Optional elements appear only
        /// when their value is non-empty, and grouping elements are opened by the first child
        /// actually written.
        /// </summary>
        private string FillXmlSheet()
        {
            string xmDataText = "";
            try
            {

                //ID 						
                string ID = com.Parameters["@ISSU_SEQNO"].Value.ToString();
                //IssueID
                string ISSUE_ID = com.Parameters["@ISSU_ID"].Value.ToString();
                //TypeCode
                string TYPE_CODE = com.Parameters["@TAX_TYPE"].Value.ToString();
                //IssueDateTime
                string ISSUE_DATE_TIME = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                //DescriptionText 전자세금 계산서 - 비고
                string DESCRIPTION_TEXT1 = com.Parameters["@NOTE1"].Value.ToString();
                string DESCRIPTION_TEXT2 = "";
                string DESCRIPTION_TEXT3 = "";
                // The document-level IssueDateTime is REGS_DATE, eight digits from pdate, while
                // the one in ExchangedDocument is the current time down to seconds.
                string REFERENCED_ISSUE_DATE_TIME = com.Parameters["@REGS_DATE"].Value.ToString();
                string AMENDMENT_STATUS_CODE = com.Parameters["@MODY_CODE"].Value.ToString();
                //purpose_code 영수
                string PURPOSE_CODE = com.Parameters["@POPS_CODE"].Value.ToString();

                string REFERENCED_IMPORT_DOCUMENT_ID = "";
                string ITEM_QUANTITY = "";
                string START_DATE_TIME = "";
                string END_DATE_TIME = "";
                //공급자 사업자 등록번호
                string INVOICER_PARTY_ID = com.Parameters["@SELR_CORP_NO"].Value.ToString();
                string INVOICER_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT_TYPE_CODE = com.Parameters["@SELR_BUSS_CONS"].Value.ToString();
                //상호(법인명)
                string INVOICER_NAME_TEXT = com.Parameters["@SELR_CORP_NM"].Value.ToString();
                string INVOICER_CLASSIFICATION_CODE = com.Parameters["@SELR_BUSS_TYPE"].Value.ToString();
                string INVOICER_TAX_REGISTRATION_ID = "";
                //성명(대표자)
                string INVOICER_PERSON_NAME_TEXT = com.Parameters["@SELR_CEO"].Value.ToString();
                string INVOICER_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT = "";
                string INVOICER_DEFINED_CONTACT_PERSON_NAME_TEXT = "";
                string INVOICER_TELEPHONE_COMMUNICATION = "";
                string INVOICER_URI_COMMUNICATION = "";
                //사업장주소
                string INVOICER_LINE_ONE_TEXT = com.Parameters["@SELR_ADDR"].Value.ToString();

                //공급받는자 사업자 등록번호
                string INVOICEE_PARTY_ID = com.Parameters["@BUYR_CORP_NO"].Value.ToString();
                string INVOICEE_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT_TYPE_CODE = com.Parameters["@BUYR_BUSS_CONS"].Value.ToString();
                //상호(법인명)
                string INVOICEE_NAME_TEXT = com.Parameters["@BUYR_CORP_NM"].Value.ToString();
                string INVOICEE_CLASSIFICATION_CODE = com.Parameters["@BUYR_BUSS_TYPE"].Value.ToString();
                string INVOICEE_SPECIFIED_ORGANIZATION_TAX_REGISTRATION_ID = "";
                string INVOICEE_SPECIFIED_ORGANIZATION_BUSINESS_TYPE_CODE = com.Parameters["@BUYR_GB"].Value.ToString();
                //성명(대표자)
                string INVOICEE_SPECIFIED_PERSON_NAME_TEXT = com.Parameters["@BUYR_CEO"].Value.ToString();

                string INVOICEE_PRIMARY_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT = "";
                string INVOICEE_PRIMARY_DEFINED_CONTACT_PERSON_NAME_TEXT = "";
                string INVOICEE_PRIMARY_DEFINED_CONTACT_TELEPHONE_COMMUNICATION = "";
                string INVOICEE_PRIMARY_DEFINED_CONTACT_URI_COMMUNICATION = com.Parameters["@BUYR_CHRG_EMAIL1"].Value.ToString();

                string INVOICEE_SECONDARY_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT = "";
                string INVOICEE_SECONDARY_DEFINED_CONTACT_PERSON_NAME_TEXT = "";
                string INVOICEE_SECONDARY_DEFINED_CONTACT_TELEPHONE_COMMUNICATION = "";
                string INVOICEE_SECONDARY_DEFINED_CONTACT_URI_COMMUNICATION = "";

                //사업장주소
                string INVOICEE_LINE_ONE_TEXT = com.Parameters["@BUYR_ADDR"].Value.ToString();

                string INVOICEE_SPECIFIED_PAYMENT_MEANS1_TYPE_CODE = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS1_PAID_AMOUNT = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS2_TYPE_CODE = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS2_PAID_AMOUNT = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS3_TYPE_CODE = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS3_PAID_AMOUNT = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS4_TYPE_CODE = "";
                string INVOICEE_SPECIFIED_PAYMENT_MEANS4_PAID_AMOUNT = "";

                //  공급금액 합계
                string CHARGE_TOTAL_AMOUNT = com.Parameters["@CHRG_AMT"].Value.ToString();
                //TAX_TOTAL_AMOUNT 세액
                string TAX_TOTAL_AMOUNT = com.Parameters["@TAX_AMT"].Value.ToString();
                //GRAND_TOTAL_AMOUNT  총합계금액
                string GRAND_TOTAL_AMOUNT = com.Parameters["@TOTL_AMT"].Value.ToString();
                string chargeType = com.Parameters["@RECP_CD"].Value.ToString();
                string bizType = com.Parameters["@BILL_TYPE"].Value.ToString();
                string writeType = com.Parameters["@REQ_STAT_CODE"].Value.ToString();
                string mail = com.Parameters["@SND_MAL_YN"].Value.ToString();
                string sms = com.Parameters["@SND_SMS_YN"].Value.ToString();
                string fax = com.Parameters["@SND_FAX_YN"].Value.ToString();

                //--------------------------------------------------------------------------

                //xml파일 기본.
                xmDataText += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                xmDataText += "<TaxInvoice xmlns=\"urn:kr:or:kec:standard:Tax:ReusableAggregateBusinessInformationEntitySchemaModule:1:0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:kr:or:kec:standard:Tax:ReusableAggregateBusinessInformationEntitySchemaModule:1:0 http://www.kec.or.kr/standard/Tax/TaxInvoiceSchemaModule_1.0.xsd\">";
                xmDataText += "<ExchangedDocument>";	 //ExchangedDocument

                xmDataText += "<ID>" + ID.Trim() + "</ID>";
                xmDataText += "<IssueDateTime>" + ISSUE_DATE_TIME + "</IssueDateTime>";
                xmDataText += "</ExchangedDocument>";
                xmDataText += "<TaxInvoiceDocument>";	 //TaxInvoiceDocument						
                xmDataText += "<IssueID>" + ISSUE_ID + "</IssueID>";
                xmDataText += "<TypeCode>" + TYPE_CODE + "</TypeCode>";
                // Remarks go inside CDATA with double quotes replaced by two backticks; an empty
                // remark produces no element.
                if (!"".Equals(DESCRIPTION_TEXT1)) xmDataText += "<DescriptionText><![CDATA[" + DESCRIPTION_TEXT1.Trim().Replace("\"", "``") + "]]></DescriptionText>";
                if (!"".Equals(DESCRIPTION_TEXT2)) xmDataText += "<DescriptionText><![CDATA[" + DESCRIPTION_TEXT2.Trim().Replace("\"", "``") + "]]></DescriptionText>";
                if (!"".Equals(DESCRIPTION_TEXT3)) xmDataText += "<DescriptionText><![CDATA[" + DESCRIPTION_TEXT3.Trim().Replace("\"", "``") + "]]></DescriptionText>";

                xmDataText += "<IssueDateTime>" + REFERENCED_ISSUE_DATE_TIME.Trim() + "</IssueDateTime>"; //문서발행일자
               
                
                if (!"".Equals(AMENDMENT_STATUS_CODE)) xmDataText += "<AmendmentStatusCode>" + AMENDMENT_STATUS_CODE.Trim() + "</AmendmentStatusCode>";
                
                xmDataText += "<PurposeCode>" + PURPOSE_CODE.Trim() + "</PurposeCode>";//purpose_code
                if (!"".Equals(REFERENCED_IMPORT_DOCUMENT_ID))
                {
                    xmDataText += "<ReferencedImportDocument>";
                    xmDataText += "<ID>" + REFERENCED_IMPORT_DOCUMENT_ID.Trim() + "</ID>";
                    xmDataText += "<ItemQuantity>" + ITEM_QUANTITY.Trim() + "</ItemQuantity>";
                    xmDataText += "<AcceptablePeriod>";
                    xmDataText += "<StartDateTime>" + START_DATE_TIME.Trim() + "</StartDateTime>";
                    xmDataText += "<EndDateTime>" + END_DATE_TIME.Trim() + "</EndDateTime>";
                    xmDataText += "</AcceptablePeriod>";
                    xmDataText += "</ReferencedImportDocument>";
                }
                xmDataText += "</TaxInvoiceDocument>";
                xmDataText += "<TaxInvoiceTradeSettlement>";	 //TaxInvoiceTradeSettlement
                xmDataText += "<InvoicerParty>";
                xmDataText += "<ID>" + INVOICER_PARTY_ID.Trim() + "</ID>";//공급자 사업자 등록번호
                if (!"".Equals(INVOICER_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT_TYPE_CODE)) xmDataText += "<TypeCode><![CDATA[" + INVOICER_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT_TYPE_CODE + "]]></TypeCode>";
                xmDataText += "<NameText><![CDATA[" + INVOICER_NAME_TEXT + "]]></NameText>";
                if (!"".Equals(INVOICER_CLASSIFICATION_CODE)) xmDataText += "<ClassificationCode><![CDATA[" + INVOICER_CLASSIFICATION_CODE + "]]></ClassificationCode>";

                if (!"".Equals(INVOICER_TAX_REGISTRATION_ID))
                {
                    xmDataText += "<SpecifiedOrganization>";
                    xmDataText += "<TaxRegistrationID>" + INVOICER_TAX_REGISTRATION_ID.Trim() + "</TaxRegistrationID>";
                    xmDataText += "</SpecifiedOrganization>";
                }
                xmDataText += "<SpecifiedPerson>";
                xmDataText += "<NameText><![CDATA[" + INVOICER_PERSON_NAME_TEXT + "]]></NameText>";//성명(대표자)
                xmDataText += "</SpecifiedPerson>";

                // blTemp records whether the DefinedContact wrapper was opened: the first
                // non-empty child opens it, and the closing tag is written only if it was opened,
                // so no empty wrapper appears.
                string blTemp = null;
                if (!"".Equals(INVOICER_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT))
                {
                    if (blTemp == null) { blTemp = "<DefinedContact>"; xmDataText += "<DefinedContact>"; }
                    xmDataText += "<DepartmentNameText><![CDATA[" + INVOICER_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT + "]]></DepartmentNameText>";
                }
                if (!"".Equals(INVOICER_DEFINED_CONTACT_PERSON_NAME_TEXT))
                {
                    if (blTemp == null) { blTemp = "<DefinedContact>"; xmDataText += "<DefinedContact>"; }
                    xmDataText += "<PersonNameText><![CDATA[" + INVOICER_DEFINED_CONTACT_PERSON_NAME_TEXT + "]]></PersonNameText>";
                }
                if (!"".Equals(INVOICER_TELEPHONE_COMMUNICATION))
                {
                    if (blTemp == null) { blTemp = "<DefinedContact>"; xmDataText += "<DefinedContact>"; }
                    xmDataText += "<TelephoneCommunication>" + INVOICER_TELEPHONE_COMMUNICATION.Trim() + "</TelephoneCommunication>";
                }
                if (!"".Equals(INVOICER_URI_COMMUNICATION))
                {
                    if (blTemp == null) { blTemp = "<DefinedContact>"; xmDataText += "<DefinedContact>"; }
                    xmDataText += "<URICommunication><![CDATA[" + INVOICER_URI_COMMUNICATION + "]]></URICommunication>";
                }
                if (blTemp != null) xmDataText += "</DefinedContact>";

                if (!"".Equals(INVOICER_LINE_ONE_TEXT))
                {
                    xmDataText += "<SpecifiedAddress>";
                    xmDataText += "<LineOneText><![CDATA[" + INVOICER_LINE_ONE_TEXT + "]]></LineOneText>";//사업장주소
                    xmDataText += "</SpecifiedAddress>";
                }
                xmDataText += "</InvoicerParty>";
                xmDataText += "<InvoiceeParty>";
                xmDataText += "<ID>" + INVOICEE_PARTY_ID.Trim() + "</ID>";//공급받는자 사업자 등록번호
                if (!"".Equals(INVOICEE_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT_TYPE_CODE)) xmDataText += "<TypeCode><![CDATA[" + INVOICEE_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT_TYPE_CODE + "]]></TypeCode>";
                
                xmDataText += "<NameText><![CDATA[" + INVOICEE_NAME_TEXT + "]]></NameText>";//상호(법인명)
                
                if (!"".Equals(INVOICEE_CLASSIFICATION_CODE)) xmDataText += "<ClassificationCode><![CDATA[" + INVOICEE_CLASSIFICATION_CODE + "]]></ClassificationCode>";
                // Unlike the supplier block, the buyer always gets SpecifiedOrganization, because
                // BusinessTypeCode from BUYR_GB is always written.
                xmDataText += "<SpecifiedOrganization>";

                if (!"".Equals(INVOICEE_SPECIFIED_ORGANIZATION_TAX_REGISTRATION_ID)) xmDataText += "<TaxRegistrationID>" + INVOICEE_SPECIFIED_ORGANIZATION_TAX_REGISTRATION_ID.Trim() + "</TaxRegistrationID>";
                xmDataText += "<BusinessTypeCode>" + INVOICEE_SPECIFIED_ORGANIZATION_BUSINESS_TYPE_CODE.Trim() + "</BusinessTypeCode>";
                xmDataText += "</SpecifiedOrganization>";
                xmDataText += "<SpecifiedPerson>";
                xmDataText += "<NameText><![CDATA[" + INVOICEE_SPECIFIED_PERSON_NAME_TEXT + "]]></NameText>";//성명(대표자)
                xmDataText += "</SpecifiedPerson>";

                // Same lazy-wrapper scheme for the buyer's primary contact; the buyer email from
                // BUYR_CHRG_EMAIL1 goes into its URICommunication.
                string bl = null;
                if (!"".Equals(INVOICEE_PRIMARY_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT))
                {
                    if (bl == null) { bl = "<PrimaryDefinedContact>"; xmDataText += "<PrimaryDefinedContact>"; }
                    xmDataText += "<DepartmentNameText><![CDATA[" + INVOICEE_PRIMARY_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT + "]]></DepartmentNameText>";
                }
                if (!"".Equals(INVOICEE_PRIMARY_DEFINED_CONTACT_PERSON_NAME_TEXT))
                {
                    if (bl == null) { bl = "<PrimaryDefinedContact>"; xmDataText += "<PrimaryDefinedContact>"; }
                    xmDataText += "<PersonNameText><![CDATA[" + INVOICEE_PRIMARY_DEFINED_CONTACT_PERSON_NAME_TEXT + "]]></PersonNameText>";
                }
                if (!"".Equals(INVOICEE_PRIMARY_DEFINED_CONTACT_TELEPHONE_COMMUNICATION))
                {
                    if (bl == null) { bl = "<PrimaryDefinedContact>"; xmDataText += "<PrimaryDefinedContact>"; }
                    xmDataText += "<TelephoneCommunication>" + INVOICEE_PRIMARY_DEFINED_CONTACT_TELEPHONE_COMMUNICATION.Trim() + "</TelephoneCommunication>";
                }
                if (!"".Equals(INVOICEE_PRIMARY_DEFINED_CONTACT_URI_COMMUNICATION))
                {
                    if (bl == null) { bl = "<PrimaryDefinedContact>"; xmDataText += "<PrimaryDefinedContact>"; }
                    xmDataText += "<URICommunication><![CDATA[" + INVOICEE_PRIMARY_DEFINED_CONTACT_URI_COMMUNICATION + "]]></URICommunication>";
                }
                if (bl != null) xmDataText += "</PrimaryDefinedContact>";

                //---------------------------------
                string bl2 = null;
                // Same scheme again for the secondary contact, using its own marker bl2.
                if (!"".Equals(INVOICEE_SECONDARY_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT))
                {
                    if (bl2 == null) { bl2 = "<SecondaryDefinedContact>"; xmDataText += "<SecondaryDefinedContact>"; }
                    xmDataText += "<DepartmentNameText><![CDATA[" + INVOICEE_SECONDARY_DEFINED_CONTACT_DEPARTMENT_NAME_TEXT + "]]></DepartmentNameText>";
                }
                if (!"".Equals(INVOICEE_SECONDARY_DEFINED_CONTACT_PERSON_NAME_TEXT))
                {
                    if (bl2 == null) { bl2 = "<SecondaryDefinedContact>"; xmDataText += "<SecondaryDefinedContact>"; }
                    xmDataText += "<PersonNameText><![CDATA[" + INVOICEE_SECONDARY_DEFINED_CONTACT_PERSON_NAME_TEXT + "]]></PersonNameText>";
                }
                if (!"".Equals(INVOICEE_SECONDARY_DEFINED_CONTACT_TELEPHONE_COMMUNICATION))
                {
                    if (bl2 == null) { bl2 = "<SecondaryDefinedContact>"; xmDataText += "<SecondaryDefinedContact>"; }
                    xmDataText += "<TelephoneCommunication>" + INVOICEE_SECONDARY_DEFINED_CONTACT_TELEPHONE_COMMUNICATION.Trim() + "</TelephoneCommunication>";
                }
                if (!"".Equals(INVOICEE_SECONDARY_DEFINED_CONTACT_URI_COMMUNICATION))
                {
                    if (bl2 == null) { bl2 = "<SecondaryDefinedContact>"; xmDataText += "<SecondaryDefinedContact>"; }
                    xmDataText += "<URICommunication><![CDATA[" + INVOICEE_SECONDARY_DEFINED_CONTACT_URI_COMMUNICATION + "]]></URICommunication>";
                }
                if (bl2 != null) xmDataText += "</SecondaryDefinedContact>";

                if (!"".Equals(INVOICEE_LINE_ONE_TEXT))
                {
                    xmDataText += "<SpecifiedAddress>";
                    xmDataText += "<LineOneText><![CDATA[" + INVOICEE_LINE_ONE_TEXT + "]]></LineOneText>";//사업자주소
                    xmDataText += "</SpecifiedAddress>";
                }
                xmDataText += "</InvoiceeParty>";

                //현금6 수표9 어음2 외상7
                if (!INVOICEE_SPECIFIED_PAYMENT_MEANS1_PAID_AMOUNT.Equals("0") && !INVOICEE_SPECIFIED_PAYMENT_MEANS1_PAID_AMOUNT.Equals(""))
                {
                    // A payment block is written only when its amount is neither 0 nor empty.
                    xmDataText += "<SpecifiedPaymentMeans>";
                    xmDataText += "<TypeCode>" + INVOICEE_SPECIFIED_PAYMENT_MEANS1_TYPE_CODE.Trim() + "</TypeCode>";
                    xmDataText += "<PaidAmount>" + INVOICEE_SPECIFIED_PAYMENT_MEANS1_PAID_AMOUNT.Trim() + "</PaidAmount>";
                    xmDataText += "</SpecifiedPaymentMeans>";
                }
                if (!INVOICEE_SPECIFIED_PAYMENT_MEANS2_PAID_AMOUNT.Equals("0") && !INVOICEE_SPECIFIED_PAYMENT_MEANS2_PAID_AMOUNT.Equals(""))
                {
                    xmDataText += "<SpecifiedPaymentMeans>";
                    xmDataText += "<TypeCode>" + INVOICEE_SPECIFIED_PAYMENT_MEANS2_TYPE_CODE.Trim() + "</TypeCode>";
                    xmDataText += "<PaidAmount>" + INVOICEE_SPECIFIED_PAYMENT_MEANS2_PAID_AMOUNT.Trim() + "</PaidAmount>";
                    xmDataText += "</SpecifiedPaymentMeans>";
                }
                if (!INVOICEE_SPECIFIED_PAYMENT_MEANS3_PAID_AMOUNT.Equals("0") && !INVOICEE_SPECIFIED_PAYMENT_MEANS3_PAID_AMOUNT.Equals(""))
                {
                    xmDataText += "<SpecifiedPaymentMeans>";
                    xmDataText += "<TypeCode>" + INVOICEE_SPECIFIED_PAYMENT_MEANS3_TYPE_CODE.Trim() + "</TypeCode>";
                    xmDataText += "<PaidAmount>" + INVOICEE_SPECIFIED_PAYMENT_MEANS3_PAID_AMOUNT.Trim() + "</PaidAmount>";
                    xmDataText += "</SpecifiedPaymentMeans>";
                }
                if (!INVOICEE_SPECIFIED_PAYMENT_MEANS4_PAID_AMOUNT.Equals("0") && !INVOICEE_SPECIFIED_PAYMENT_MEANS4_PAID_AMOUNT.Equals(""))
                {
                    xmDataText += "<SpecifiedPaymentMeans>";
                    xmDataText += "<TypeCode>" + INVOICEE_SPECIFIED_PAYMENT_MEANS4_TYPE_CODE.Trim() + "</TypeCode>";
                    xmDataText += "<PaidAmount>" + INVOICEE_SPECIFIED_PAYMENT_MEANS4_PAID_AMOUNT.Trim() + "</PaidAmount>";
                    xmDataText += "</SpecifiedPaymentMeans>";
                }

                xmDataText += "<SpecifiedMonetarySummation>";
                xmDataText += "<ChargeTotalAmount>" + CHARGE_TOTAL_AMOUNT + "</ChargeTotalAmount>";

                // TaxTotalAmount is left out when the tax text is exactly 0, while
                // ChargeTotalAmount and GrandTotalAmount are always written.
                if (!"0".Equals(TAX_TOTAL_AMOUNT)) xmDataText += "<TaxTotalAmount>" + TAX_TOTAL_AMOUNT + "</TaxTotalAmount>";
                xmDataText += "<GrandTotalAmount>" + GRAND_TOTAL_AMOUNT + "</GrandTotalAmount>";
                xmDataText += "</SpecifiedMonetarySummation>";
                xmDataText += "</TaxInvoiceTradeSettlement>";

                // Reads the same row send_data loaded, whose price and unit fields are already cut
                // to two decimals.
                DataRow r = dt_tax.Rows[0];

                for (int g = 0; g <= 3; g++)
                {
                    // Uses the same filled-slot test as the detail insert loop in send_data, so
                    // SequenceNumeric here equals SEQ_NO there.
                    if (r["month_" + g].ToString() != "" && r["day_" + g].ToString() != "" && r["product_" + g].ToString() != "")
                    {
                        string SequenceNumeric = (g + 1).ToString();
                        string DescriptionText = "";
                        // Values pass through dbconn.decom and null_to_zero, so an empty result
                        // becomes 0, and a 0 amount then leaves InvoiceAmount out of the item.
                        string InvoiceAmount = null_to_zero(dbconn.decom(r["supply_" + g].ToString()));
                        string ChargeableUnitQuantity = null_to_zero(dbconn.decom(r["unit_" + g].ToString()));
                        string InformationText = "";
                        string NameText = r["product_" + g].ToString();
                        string PurchaseExpiryDateTime = r["pdate"].ToString().Substring(0, 10).Replace("-", "");
                        string TaxCalculatedAmount = null_to_zero(dbconn.decom(r["tax_" + g].ToString()));
                        string UnitAmount = null_to_zero(dbconn.decom(r["price_" + g].ToString()));

                        string bl3 = null;
                        // SequenceNumeric is never empty, so this first block opens the
                        // TaxInvoiceTradeLineItem wrapper for every slot that is written.
                        if (!"".Equals(SequenceNumeric))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<SequenceNumeric>" + SequenceNumeric + "</SequenceNumeric>";
                        }
                        if (!"".Equals(DescriptionText))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<DescriptionText><![CDATA[" + DescriptionText + "]]></DescriptionText>";
                        }
                        if (!"0".Equals(InvoiceAmount))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<InvoiceAmount>" + InvoiceAmount + "</InvoiceAmount>";
                        }
                        if (!"0".Equals(ChargeableUnitQuantity) && !"".Equals(ChargeableUnitQuantity))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<ChargeableUnitQuantity><![CDATA[" + ChargeableUnitQuantity + "]]></ChargeableUnitQuantity>";
                        }
                        if (!"".Equals(InformationText))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<InformationText><![CDATA[" + InformationText + "]]></InformationText>";
                        }
                        if (!"".Equals(NameText))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<NameText><![CDATA[" + NameText + "]]></NameText>";
                        }
                        if (!"".Equals(PurchaseExpiryDateTime))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<PurchaseExpiryDateTime>" + PurchaseExpiryDateTime + "</PurchaseExpiryDateTime>";
                        }
                        // TotalTax is always written, even when its amount is 0.
                        if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                        xmDataText += "<TotalTax>";
                        xmDataText += "<CalculatedAmount>" + TaxCalculatedAmount + "</CalculatedAmount>";
                        xmDataText += "</TotalTax>";
                        if (!"0".Equals(UnitAmount) && !"".Equals(UnitAmount))
                        {
                            if (bl3 == null) { bl3 = "<TaxInvoiceTradeLineItem>"; xmDataText += "<TaxInvoiceTradeLineItem>"; }
                            xmDataText += "<UnitPrice>";
                            xmDataText += "<UnitAmount>" + UnitAmount + "</UnitAmount>";
                            xmDataText += "</UnitPrice>";
                        }
                        if (bl3 != null) xmDataText += "</TaxInvoiceTradeLineItem>";

                    }
                }
                // Closes the root element; when an earlier step threw, this line is skipped and
                // the unclosed text is returned.
                xmDataText += "</TaxInvoice>";
            }
            catch (System.Exception a)   // Catch exceptions.
            {
                exception(a.ToString());
            }
            return xmDataText;
        }

        /// <summary>
        /// Maps null or empty to the string 0 and returns anything else unchanged, whitespace
        /// included.
        /// </summary>
        private string null_to_zero(string strValue)
        {

            if (strValue == null || strValue == "")
            {
                return "0";
            }
            else
            {
                return strValue;
            }

        }

        //에러로그 추가 프로시져
        private void exception(string ee)
        {
            // Appends a timestamped entry to err.log in the application folder by reading the
            // whole file into a DataSet, adding a row to the list column of the log table and
            // writing everything back. The table and column are created when the file is missing
            // or lacks them, and any failure while logging is swallowed, so logging never raises
            // to the caller.
            try
            {
                System.Data.DataSet dataSet1 = new System.Data.DataSet();
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(System.Windows.Forms.Application.StartupPath + @"\err.log");
                if (fileInfo.Exists)
                {
                    dataSet1.ReadXml(System.Windows.Forms.Application.StartupPath + @"\err.log");
                }
                if (!dataSet1.Tables.Contains("log"))
                {
                    dataSet1.Tables.Add("log");
                }
                if (!dataSet1.Tables["log"].Columns.Contains("list"))
                {
                    dataSet1.Tables["log"].Columns.Add("list");
                }
                System.Data.DataRow dow = dataSet1.Tables["log"].NewRow();
                // Each entry is the current local time, a newline, then the message.
                dow["list"] = System.DateTime.Now.ToString() + "\n" + ee;
                dataSet1.Tables["log"].Rows.Add(dow);
                dataSet1.WriteXml(System.Windows.Forms.Application.StartupPath + @"\err.log");
                fileInfo = null;
                dataSet1.Dispose();
            }
            catch
            {
            }
        }
        
        #endregion

    }
}
