/*
 * Copies one saved tax invoice from the local data source into a separate SQL Server billing
 * database. connect() opens the connection and builds the shared command object; it must succeed
 * before send_data runs, which reuses that command for every statement. send_data loads the
 * invoice row, checks the business numbers, then writes one master row, one detail row, up to four
 * item rows and one status-history row in a single transaction. It commits and records the new key
 * through DBCONN. Errors are written to an XML log file beside the executable, and the user-facing
 * message is returned as the row's RowError.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;

namespace selvalin
{
    public class DBBILL
    {
        /// <summary>
        /// Connection and command are created by connect() and shared by send_data and rollback, so
        /// the two calls must come in that order.
        /// </summary>
        private System.Data.SqlClient.SqlConnection conn;
        private System.Data.SqlClient.SqlCommand com;
        private DBCONN dbconn;
        /// <summary>
        /// Key of the BILL_MASTER row created by the last send_data call. It is reset to empty at
        /// the start of each call and stays empty if the master insert fails.
        /// </summary>
        public string SBILL_SEQ;
        public DBBILL(DBCONN db)
        {
            dbconn = db;
        }
        /// <summary>
        /// Returns true only when the connection reaches the Open state. Any exception is logged
        /// and gives false, and the timeout of 3 seconds keeps a missing server from blocking long.
        /// </summary>
        public bool connect()
        {
            try
            {
                string ConnectionString;
                ConnectionString = "workstation id=bill_easypanme;";
                ConnectionString += "packet size=4096;";
                ConnectionString += "user id=bill_easypanme;";
                // The server name comes from a static member of DBCONN, so every instance connects
                // to the same server.
                ConnectionString += "data source=\"" + DBCONN.server + "\";";
                ConnectionString += "persist security info=True;";
                ConnectionString += "Connect Timeout=3;";
                ConnectionString += "initial catalog=bill_easypanme;";
                ConnectionString += "password=\"<password>\"";

                conn = new System.Data.SqlClient.SqlConnection();
                com = new System.Data.SqlClient.SqlCommand();
                conn.ConnectionString = ConnectionString;
                conn.Open();
                com.Connection = conn;
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    return true ;
                }
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false ;
        }
        /// <summary>
        /// Returns an empty string on success; otherwise it returns the message stored in the row's
        /// RowError. Each failure after the transaction starts rolls back, so no partial invoice is
        /// left in the billing tables.
        /// </summary>
        public string send_data( string tax_num)
        {
            SBILL_SEQ = "";
            DataTable dt = dbconn.tax_load_data(tax_num);
            // Assumes tax_load_data returns at least one row for this tax number.
            DataRow dr = dt.Rows[0];
            if (dr.RowError != "") return dr.RowError;//입력을 한번하고 값을 가져올수 없는 경우 에러가 존재함
            // Hyphens are removed before the blank check, so a value made only of hyphens counts
            // as missing.
            if (dr["snumber"].ToString().Replace("-", "") == "")
            {                
                dr.RowError = "공급자 사업자번호가 입력이 되어있지 않습니다. 다시 확인하여 주십시요.";
                return dr.RowError;
            }
            if (dr["oserial"].ToString().Replace("-", "") == "")
            {
                dr.RowError = "공급자 사업자번호가 입력이 되어있지 않습니다. 다시 확인하여 주십시요.";
                return dr.RowError;
            }
             com.Parameters.Clear();
            com.Parameters.Add("@BILL_NO",dr["tax_number"].ToString());
            // The first 10 characters of pdate with hyphens removed, so a "yyyy-MM-dd" prefix
            // becomes "yyyyMMdd". A pdate shorter than 10 characters throws here, before any
            // transaction is opened.
            com.Parameters.Add("@BILL_DT",dr["pdate"].ToString().Substring(0,10).Replace("-",""));
            // tax_option "3" maps to bill type "03" and every other value to "01". Separately, "4"
            // selects tax rate "02" further down.
            if(dr["tax_option"].ToString() =="3")
            {
                com.Parameters.Add("@BILL_TYPE","03");
            }
            else
            {
                com.Parameters.Add("@BILL_TYPE","01");
            }
            // pay_type is left-padded to two digits, so "1" becomes "01".
            com.Parameters.Add("@BILL_GUBUN",dr["pay_type"].ToString().PadLeft(2,'0'));
            // The supplier number is sent without hyphens, so "123-45-67890" becomes "1234567890".
            // The same cleaned value is also used for COMP_VENDERNO.
            com.Parameters.Add("@SCOMP_VENDERNO",dr["snumber"].ToString().Replace("-",""));
            com.Parameters.Add("@SCOMP_NAME",dr["snames"].ToString());
            com.Parameters.Add("@SCOMP_CEO",dr["sname"].ToString());
            com.Parameters.Add("@RCOMP_VENDERNO",dr["oserial"].ToString().Replace("-",""));
            com.Parameters.Add("@RCOMP_NAME",dr["onames"].ToString());
            com.Parameters.Add("@RCOMP_CEO",dr["oname"].ToString());
            com.Parameters.Add("@PAY_SUM_AMOUNT",dr["supply_price"].ToString());
            com.Parameters.Add("@PAY_SUM_TAX",dr["tax_price"].ToString());
            if(dr["tax_option"].ToString()=="4")
            {
                com.Parameters.Add("@PAY_TAX_RATE","02");
            }
            else
            {
                com.Parameters.Add("@PAY_TAX_RATE","01");
            }
            com.Parameters.Add("@ITEM_NAME",dr["product_0"].ToString());
            com.Parameters.Add("@REG_DATE",DateTime.Now.ToShortDateString());
            com.Parameters.Add("@SCOMP_EMP_ID",dr["sweb_id"].ToString());
            com.Parameters.Add("@RCOMP_EMP_ID",dr["oemail"].ToString());
            com.Parameters.Add("@COMP_VENDERNO",dr["snumber"].ToString().Replace("-",""));
            // Ends any transaction still attached to the shared command from an earlier call
            // before a new one begins. A committed or rolled-back transaction has no connection,
            // so rollback skips it.
            rollback();
            com.Transaction = conn.BeginTransaction();
            try
            {
                com.CommandText = "insert into BILL_MASTER(BILL_NO,BILL_DT,BILL_TYPE,BILL_GUBUN,SCOMP_VENDERNO,SCOMP_NAME,SCOMP_CEO,RCOMP_VENDERNO,RCOMP_NAME,RCOMP_CEO,PAY_SUM_AMOUNT,PAY_SUM_TAX,PAY_TAX_RATE,REVERSE_YN,ITEM_NAME,REG_DATE,SCOMP_EMP_ID,RCOMP_EMP_ID,DEL_YN,NOW_STAT,COMP_VENDERNO) values(";
                com.CommandText += "@BILL_NO,@BILL_DT,@BILL_TYPE,@BILL_GUBUN,@SCOMP_VENDERNO,@SCOMP_NAME,@SCOMP_CEO,@RCOMP_VENDERNO,@RCOMP_NAME,@RCOMP_CEO,@PAY_SUM_AMOUNT,@PAY_SUM_TAX,@PAY_TAX_RATE,'F',@ITEM_NAME,@REG_DATE,@SCOMP_EMP_ID,@RCOMP_EMP_ID,'N','5',@COMP_VENDERNO)";
                com.ExecuteNonQuery();
            }
            catch (System.Exception Ka)
            {
                exception("bill_master 전송 error\n" + Ka.ToString());
                rollback();
                dr.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.";
                return dr.RowError;
            }
            // @@IDENTITY returns the last identity value made on this connection, which here is
            // the master row just inserted. It becomes the link key for the detail, item and
            // history rows.
            com.CommandText = "select @@IDENTITY";
            SBILL_SEQ = com.ExecuteScalar().ToString();
            if (SBILL_SEQ =="")
            {
                rollback();
                dr.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.";
                return dr.RowError;
            }
            // The master-row parameters are cleared because the detail insert uses a different
            // parameter set on the same command.
            com.Parameters.Clear();
            com.Parameters.Add("@SBILL_SEQ", SBILL_SEQ);
            com.Parameters.Add("@SCOMP_ADDR", dr["saddress"].ToString());
            com.Parameters.Add("@SCOMP_COND", dr["soption1"].ToString());
            com.Parameters.Add("@SCOMP_CLASS", dr["soption2"].ToString());
            com.Parameters.Add("@SCOMP_USER", "");
            com.Parameters.Add("@SCOMP_TELNO", "");
            com.Parameters.Add("@SCOMP_HP", "");
            com.Parameters.Add("@SCOMP_EMAIL", dr["semail"].ToString());
            // The buyer address is the two address parts joined by a single space.
            com.Parameters.Add("@RCOMP_ADDR", dr["oaddress1"].ToString() + " " + dr["oaddress2"].ToString());
            com.Parameters.Add("@RCOMP_COND", dr["ooption1"].ToString());
            com.Parameters.Add("@RCOMP_CLASS", dr["ooption2"].ToString());
            com.Parameters.Add("@RCOMP_USER", "");
            com.Parameters.Add("@RCOMP_TELNO", "");
            com.Parameters.Add("@RCOMP_HP", "");
            com.Parameters.Add("@RCOMP_EMAIL", dr["oemail"].ToString());
            com.Parameters.Add("@BILL_BIGO", dr["memos"].ToString() );
            try
            {
                com.CommandText = "insert into BILL_DETAIL(SBILL_SEQ,SCOMP_ADDR,SCOMP_COND,SCOMP_CLASS,SCOMP_USER,SCOMP_TELNO,SCOMP_HP,SCOMP_EMAIL,RCOMP_ADDR,RCOMP_COND,RCOMP_CLASS,RCOMP_USER,RCOMP_TELNO,RCOMP_HP,RCOMP_EMAIL,BILL_BIGO) values(";
                com.CommandText += "@SBILL_SEQ,@SCOMP_ADDR,@SCOMP_COND,@SCOMP_CLASS,@SCOMP_USER,@SCOMP_TELNO,@SCOMP_HP,@SCOMP_EMAIL,@RCOMP_ADDR,@RCOMP_COND,@RCOMP_CLASS,@RCOMP_USER,@RCOMP_TELNO,@RCOMP_HP,@RCOMP_EMAIL,@BILL_BIGO)";
                com.ExecuteNonQuery();
            }
            catch (System.Exception Ka)
            {
                exception("bill_DETAIL 전송 error\n" + Ka.ToString());
                rollback();
                dr.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.";
                return dr.RowError;
            }
            // Handles the four fixed item slots, 0 to 3, read from columns suffixed with the slot
            // number.
            for( int i=0;i<4;i++) 
            {
                // A slot is skipped when its month, day or product name is blank. Slots with only
                // price or amount blanks are still inserted, with zeros for those blanks.
                if (dr["month_" + i].ToString() == "" || dr["day_" + i].ToString() == "" || dr["product_" + i].ToString() == "") continue;//빈칸잇으면  item입력 안됨.
                com.Parameters.Clear();	
                com.Parameters.Add("@ITEM_NAME", dr["product_" + i].ToString() );
                if(dr["price_" + i].ToString()=="")
                {
                    com.Parameters.Add("@ITEM_PRICE", "0");
                }
                else
                {
                    // Non-blank numeric fields are passed through dbconn.decom before binding;
                    // blank ones are sent as "0".
                    com.Parameters.Add("@ITEM_PRICE", dbconn.decom( dr["price_" + i].ToString() ) );
                }
                if (dr["unit_" + i].ToString() == "")
                {
                    com.Parameters.Add("@ITEM_CNT", "0");
                }
                else
                {
                    com.Parameters.Add("@ITEM_CNT", dbconn.decom(dr["unit_" + i].ToString()) );
                }
                if (dr["supply_" + i].ToString() == "")
                {
                    com.Parameters.Add("@ITEM_AMOUNT", "0");
                }
                else
                {	
                    com.Parameters.Add("@ITEM_AMOUNT", dbconn.decom(dr["supply_" + i].ToString()) );
                }
                if (dr["tax_" + i].ToString() == "")
                {
                    com.Parameters.Add("@ITEM_TAX", "0");
                }
                else
                {
                    com.Parameters.Add("@ITEM_TAX", dbconn.decom( dr["tax_" + i].ToString()) );
                }
                // The item date takes the year from the first four characters of pdate and pads
                // month and day, so month "5" and day "7" give year + "05" + "07".
                com.Parameters.Add("@ITEM_DT", dr["pdate"].ToString().Substring(0,4) +  dr["month_" + i].ToString().PadLeft(2,'0') + dr["day_" + i].ToString().PadLeft(2,'0') );
                com.Parameters.Add("@SBILL_SEQ", SBILL_SEQ);
                try
                {
                    com.CommandText = "insert into BILL_ITEM(ITEM_SEQ,SBILL_SEQ,ITEM_NAME,ITEM_PRICE,ITEM_CNT,ITEM_AMOUNT,ITEM_TAX,ITEM_DT) ";
                    // The item sequence is numbered per invoice as the highest existing ITEM_SEQ
                    // for this SBILL_SEQ plus one. ISNULL makes the first item 1, and if items 1
                    // and 2 exist the next is 3.
                    com.CommandText += "select ISNULL(MAX(ITEM_SEQ),0)+1,@SBILL_SEQ,@ITEM_NAME,@ITEM_PRICE,@ITEM_CNT,@ITEM_AMOUNT,@ITEM_TAX,@ITEM_DT FROM BILL_ITEM WHERE SBILL_SEQ=@SBILL_SEQ";
                    com.ExecuteNonQuery();
                }
                catch (System.Exception ee)
                {
                    exception("bill_ITEM" + i.ToString() + " 전송 error\n" + ee.ToString());
                    rollback();
                    dr.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.";
                    return dr.RowError;
                }
            }
            com.Parameters.Clear();
            com.Parameters.Add("@EDIT_DATE", DateTime.Now.ToShortDateString() );
            // The status "5" matches the NOW_STAT value written into the master row.
            com.Parameters.Add("@SEND_STAT","5");
            com.Parameters.Add("@EDITOR",dr["sweb_id"].ToString());
            com.Parameters.Add("@COMP_VENDERNO",dr["snumber"].ToString().Replace("-","") );
            com.Parameters.Add("@SBILL_SEQ", SBILL_SEQ);
            try
            {
                com.CommandText = "insert into BILL_STAT_HISTORY(STAT_SEQ,SBILL_SEQ,EDIT_DATE,SEND_STAT,EDITOR,COMP_VENDERNO) ";
                // History rows use the same per-invoice numbering as items, starting at 1 for a
                // new invoice.
                com.CommandText += "select ISNULL(MAX(STAT_SEQ),0)+1,@SBILL_SEQ,@EDIT_DATE,@SEND_STAT,@EDITOR,@COMP_VENDERNO FROM BILL_STAT_HISTORY WHERE SBILL_SEQ=@SBILL_SEQ";
                com.ExecuteNonQuery();
            }
            catch(System.Exception kiki)
            {
                exception("bill_STAT_HISTORY 전송 error\n" + kiki.ToString());
                rollback();
                dr.RowError = "세금계산서 전송에 실패하였습니다. 잠시후 다시 시도해 주십시요.";
                return dr.RowError;
            }
            // Everything is committed before save_sbill_seq runs. A failure there only appends a
            // note to the returned message and does not undo the billing rows.
            com.Transaction.Commit();
            if (dbconn.save_sbill_seq(SBILL_SEQ, tax_num) == false)
            {
                dr.RowError += "\nsave_sbill_seq중 에러";
            }
            return dr.RowError;
        }
        /// <summary>
        /// Errors during rollback are logged and swallowed, so a caller's own error message is
        /// still returned.
        /// </summary>
        private void rollback()
        {
            try
            {
                if (com.Transaction != null && com.Transaction.Connection != null) com.Transaction.Rollback();
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Appends a time-stamped entry to err.log in the application folder. The file is held as
        /// an XML DataSet with a "log" table and a single "list" column, and the whole file is read
        /// and rewritten on each call. Any failure while logging is ignored, so logging never
        /// throws into the caller.
        /// </summary>
        void exception(string ee)
        {
            try
            {
                DataSet ds = new DataSet();

                FileInfo fi = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\err.log");
                // On the first write the file does not exist yet, so the table and column are
                // created in an empty DataSet instead.
                if (fi.Exists == true)
                {
                    ds.ReadXml(System.Windows.Forms.Application.StartupPath + "\\err.log");
                }

                if (ds.Tables.Contains("log") == false)
                {
                    ds.Tables.Add("log");
                }

                if (ds.Tables["log"].Columns.Contains("list") == false)
                {
                    ds.Tables["log"].Columns.Add("list");
                }

                DataRow dr = ds.Tables["log"].NewRow();

                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(dr);
                ds.WriteXml(System.Windows.Forms.Application.StartupPath + "\\err.log");
                ds.Dispose();
            }
            catch
            {
            }
        }//예외처리
    }
}
