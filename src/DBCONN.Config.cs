/*
 * Saves the company's record in the Admin table through the shared command Oledbcomm. It first
 * counts the rows in Admin, then binds every field as a parameter. If any row exists it runs an
 * update; otherwise it runs an insert that also records today's date as regdate. Any error is
 * passed as text to exception instead of being thrown, so the caller is not told that saving
 * failed.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    /// <summary>
    /// 환경설정·자사정보등록(INPUTCONFIG)이 쓰는 DBCONN의 부분: 자사 정보 저장.
    /// </summary>
    public partial class DBCONN
    {
        /// <summary>
        /// 자사 정보(Admin 표의 한 줄)를 저장한다. 줄이 없으면 오늘 등록일로 새로 넣는다.
        /// login은 1이면 시작할 때 아이디(aid)와 비밀번호(apass)를 묻는다.
        /// </summary>
        public void Db_admin_input(string company_name, string president, string serial, string cate1, string cate2, string phone, string fax, string address1, string address2, string email, int login, string aid, string apass, string zipcode, string web_id,
            string sms_contents1, string sms_contents2, string sms_contents3, string sms_contents4, string sms_contents_fax, string sms_check_tax, string sms_check_fax, string sms_send_tax, string sms_send_fax)
        {
            try
            {
                // Oledbcomm is shared with the other methods, so parameters left on it, for
                // example by an earlier call that failed before its final Clear, are removed
                // before this method adds its own.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.CommandText = "select count(*) from Admin";
                // ExecuteScalar returns the row count. Any count above zero chooses the update
                // path, and zero chooses the insert path.
                bool exists = Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0;

                // OLE DB binds parameters by position, not by name, so the order of these Add
                // calls must match the order of the placeholders in both the update and the insert
                // text. Reordering either one would save values into the wrong columns.
                Oledbcomm.Parameters.Add("@company_name", company_name);
                Oledbcomm.Parameters.Add("@president", president);
                Oledbcomm.Parameters.Add("@serial", serial);
                Oledbcomm.Parameters.Add("@cate1", cate1);
                Oledbcomm.Parameters.Add("@cate2", cate2);
                Oledbcomm.Parameters.Add("@phone", phone);
                Oledbcomm.Parameters.Add("@fax", fax);
                Oledbcomm.Parameters.Add("@email", email);
                Oledbcomm.Parameters.Add("@zipcode", zipcode);
                Oledbcomm.Parameters.Add("@address1", address1);
                Oledbcomm.Parameters.Add("@address2", address2);
                Oledbcomm.Parameters.Add("@login", login);
                Oledbcomm.Parameters.Add("@aid", aid);
                Oledbcomm.Parameters.Add("@apass", apass);
                Oledbcomm.Parameters.Add("@web_id", web_id);
                Oledbcomm.Parameters.Add("@sms_contents1", sms_contents1);
                Oledbcomm.Parameters.Add("@sms_contents2", sms_contents2);
                Oledbcomm.Parameters.Add("@sms_contents3", sms_contents3);
                Oledbcomm.Parameters.Add("@sms_contents4", sms_contents4);
                Oledbcomm.Parameters.Add("@sms_contents_fax", sms_contents_fax);
                Oledbcomm.Parameters.Add("@sms_check_tax", sms_check_tax);
                Oledbcomm.Parameters.Add("@sms_check_fax", sms_check_fax);
                Oledbcomm.Parameters.Add("@sms_send_tax", sms_send_tax);
                Oledbcomm.Parameters.Add("@sms_send_fax", sms_send_fax);
                if (exists)
                {
                    // The update has no where clause, so it overwrites every row in Admin with the
                    // same values.
                    Oledbcomm.CommandText = "update Admin set company_name=@company_name,president=@president,serial=@serial,cate1=@cate1,cate2=@cate2,phone=@phone,fax=@fax,email=@email,zipcode=@zipcode,address1=@address1,address2=@address2,login=@login,aid=@aid,apass=@apass,web_id=@web_id,"
                        + "sms_contents1=@sms_contents1,sms_contents2=@sms_contents2,sms_contents3=@sms_contents3,sms_contents4=@sms_contents4,sms_contents_fax=@sms_contents_fax,sms_check_tax=@sms_check_tax,sms_check_fax=@sms_check_fax,sms_send_tax=@sms_send_tax,sms_send_fax=@sms_send_fax";
                }
                else
                {
                    // The "u" format starts with yyyy-MM-dd, so the first 10 characters give the
                    // date alone. It is added last because @regdate is the last placeholder in the
                    // insert.
                    Oledbcomm.Parameters.Add("@regdate", DateTime.Now.ToString("u").Substring(0, 10));
                    Oledbcomm.CommandText = "insert into Admin(company_name,president,serial,cate1,cate2,phone,fax,email,zipcode,address1,address2,login,aid,apass,web_id,"
                        + "sms_contents1,sms_contents2,sms_contents3,sms_contents4,sms_contents_fax,sms_check_tax,sms_check_fax,sms_send_tax,sms_send_fax,regdate) "
                        + "values(@company_name,@president,@serial,@cate1,@cate2,@phone,@fax,@email,@zipcode,@address1,@address2,@login,@aid,@apass,@web_id,"
                        + "@sms_contents1,@sms_contents2,@sms_contents3,@sms_contents4,@sms_contents_fax,@sms_check_tax,@sms_check_fax,@sms_send_tax,@sms_send_fax,@regdate)";
                }
                Oledbcomm.ExecuteNonQuery();
                // Leaves the shared command without parameters for the next query that uses it.
                Oledbcomm.Parameters.Clear();
            }
            catch (Exception e)
            {
                // The full exception text, including its stack trace, is passed on.
                exception(e.ToString());
            }
        }
    }
}
