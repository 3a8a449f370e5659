/*
 * Tests the features that reach remote servers: sending SMS through a gateway database, sending
 * e-tax invoices when credits allow it, the serial key check at start, and the data transfer of
 * the company and its products. Most tests make a new office, write a company record with a fresh
 * web id through SetCompany, add credits if needed with SetCredits, start MAIN and drive its forms
 * by reflection. They then check the rows on the MySQL servers through MySql, with ?id bound to
 * that web id. finally blocks delete the rows a test added on those servers, and Dispose puts back
 * the registry value that Form_sms writes.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The parts that reach the maker's servers: the SMS gateway and the e-tax credits behind
    /// Form_sms and REGISTER, the serial key check at start, and the data transfer. The MySQL
    /// servers are the MariaDB stand-in (stubs/mysql.sql); the e-tax server is the SqlClient
    /// stand-in, whose credit account is unpaid until a test's own call sets it. Each test uses a
    /// web id of its own, so rows of other runs do not count, and removes the MariaDB rows it adds.
    /// </summary>
    public class RemoteTests : IDisposable
    {
        /// <summary>
        /// Both connection strings are built on DBCONN.server, so they point wherever the program's
        /// server setting points.
        /// </summary>
        static string Gateway => "SERVER=" + DBCONN.server + ";Database=daou_fax;Uid=sms_user;Pwd=<password>;charset=utf8;";
        static string CurrentData => "SERVER=" + DBCONN.server + ";Database=easy_current_data;Uid=<USER>;Pwd=<PASSWORD>;charset=utf8;";

        /// <summary>Form_sms keeps the last sender number in the registry: put back as it was after each test.</summary>
        const string SmsKey = "SOFTWARE\\EasyPanme2015";
        /// <summary>
        /// These fields are read when the instance is built, before the test body runs. xUnit
        /// builds one instance per test and calls Dispose after it.
        /// </summary>
        readonly bool smsKeyExisted = Registry.CurrentUser.OpenSubKey(SmsKey) != null;
        readonly object senderBefore = Registry.CurrentUser.OpenSubKey(SmsKey)?.GetValue("sms_sendphone");

        /// <summary>REGISTER reads its layout from config.xml beside the program.</summary>
        public RemoteTests()
        {
            // File.Copy throws when config.xml is missing from the output folder, so the test
            // stops before it runs.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"), Path.Combine(Application.StartupPath, "config.xml"), true);
        }

        public void Dispose()
        {
            // A key that did not exist is deleted with its whole tree, and false means no error if
            // it is already gone. Otherwise only the sender value is restored, or removed if it
            // was absent.
            if (!smsKeyExisted) Registry.CurrentUser.DeleteSubKeyTree(SmsKey, false);
            else RestoreValue(SmsKey, "sms_sendphone", senderBefore);
        }

        [Fact]
        public void An_sms_and_a_long_message_to_two_numbers_are_rows_in_the_gateway_and_the_points_left_are_read_back()
        {
            string webId = NewWebId();
            DBCONN dbconn = TestSupport.NewOffice();
            SetCompany(dbconn, webId);
            SetCredits(dbconn, webId, 1000);
            // Registers one sender number for this web id, so the sender combo has an item at
            // index 0.
            MySql(Gateway, "insert into uds_sender values(?id,'0299998888')", webId);
            MAIN main = TestSupport.Start();
            try
            {
                Form_sms sms = OpenSms(main);
                // tb_sms shows the credit points left, which is the 1,000 just charged.
                Assert.Equal("1000", ((TextBox)TestSupport.Field(sms, "tb_sms")).Text);
                ((ComboBox)TestSupport.Field(sms, "tb_sms_sender")).SelectedIndex = 0;
                AddNumber(sms, "010-1111-2222");
                // One number has hyphens and one has none. The gateway rows below show both stored
                // without hyphens.
                AddNumber(sms, "01033334444");

                ((TextBox)TestSupport.Field(sms, "tb_sms_contents")).Text = "안녕하세요";
                // A time left in the schedule picker does not hold back a message that is not scheduled.
                ((DateTimePicker)TestSupport.Field(sms, "date_Schedule")).Value = DateTime.Now.AddDays(1);
                TestSupport.Answering(delegate { TestSupport.Click(sms, "btn_sms_send"); }, DialogResult.Yes);
                Assert.Equal(new[] { "총 2건(SMS)을 전송하시겠습니까?", "전송하였습니다.\n\n전송성공: 2 건." }, TestSupport.Messages);
                // Two SMS took the points from 1,000 to 960, so 20 each.
                Assert.Equal("960", ((TextBox)TestSupport.Field(sms, "tb_sms")).Text);

                // The refresh after a send reloads the sender list, and the choice with it.
                ((ComboBox)TestSupport.Field(sms, "tb_sms_sender")).SelectedIndex = 0;
                ((TabControl)TestSupport.Field(sms, "tabSms")).SelectedTab = (TabPage)TestSupport.Field(sms, "page_LMS");
                ((TextBox)TestSupport.Field(sms, "tb_lms_subject")).Text = "알림";
                ((TextBox)TestSupport.Field(sms, "tb_lms_contents")).Text = "긴 알림 글";
                TestSupport.Answering(delegate { TestSupport.Click(sms, "btn_sms_send"); }, DialogResult.Yes);
                Assert.Equal("총 2건(LMS)을 전송하시겠습니까?", TestSupport.Messages[0]);
                // Two LMS took them from 960 to 860, so 50 each.
                Assert.Equal("860", ((TextBox)TestSupport.Field(sms, "tb_sms")).Text);

                // The last column is 1 when SEND_TIME is within 300 seconds of now, which shows
                // the schedule picker set for tomorrow was ignored. Rows are ordered by message
                // type (0 here for SMS, 5 for LMS) and then by phone number.
                DataTable rows = MySql(Gateway, "select MSG_TYPE,DEST_PHONE,SEND_PHONE,SUBJECT,MSG_BODY,abs(timestampdiff(SECOND,SEND_TIME,now()))<300 from uds_msg where CMID like concat('easy_',?id,'_%') order by MSG_TYPE,DEST_PHONE", webId);
                // The SMS rows have an empty subject, which shows up as two spaces between the
                // sender and the text.
                Assert.Equal(new[] {
                    "0 01011112222 0299998888  안녕하세요 1", "0 01033334444 0299998888  안녕하세요 1",
                    "5 01011112222 0299998888 알림 긴 알림 글 1", "5 01033334444 0299998888 알림 긴 알림 글 1" },
                    rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            }
            finally
            {
                main.Dispose();
                // Cleanup matches the messages by the CMID prefix built from the web id, and the
                // sender by WEB_ID. Both statements run in one call.
                MySql(Gateway, "delete from uds_msg where CMID like concat('easy_',?id,'_%'); delete from uds_sender where WEB_ID=?id", webId);
            }
        }

        [Fact]
        public void A_message_without_a_mobile_number_is_refused_and_nothing_is_sent()
        {
            string webId = NewWebId();
            DBCONN dbconn = TestSupport.NewOffice();
            SetCompany(dbconn, webId);
            SetCredits(dbconn, webId, 1000);
            MySql(Gateway, "insert into uds_sender values(?id,'0299998888')", webId);
            MAIN main = TestSupport.Start();
            try
            {
                Form_sms sms = OpenSms(main);
                ((ComboBox)TestSupport.Field(sms, "tb_sms_sender")).SelectedIndex = 0;
                ((TextBox)TestSupport.Field(sms, "tb_sms_contents")).Text = "안녕하세요";
                AddNumber(sms, "");
                AddNumber(sms, "02-123-4567");
                // The empty entry and the landline number together produce only this one message,
                // and neither is added to the list.
                Assert.Equal(new[] { "잘못된 휴대폰 번호입니다." }, TestSupport.Messages);
                Assert.Empty(((ListBox)TestSupport.Field(sms, "List_sms")).Items);

                TestSupport.Answering(delegate { TestSupport.Click(sms, "btn_sms_send"); }, DialogResult.Yes);
                Assert.Equal(new[] { "전송할 핸드폰 번호를 추가해주십시요." }, TestSupport.Messages);
                // A refused send leaves the points at 1,000 and writes no gateway rows.
                Assert.Equal("1000", ((TextBox)TestSupport.Field(sms, "tb_sms")).Text);
                Assert.Equal(0L, Convert.ToInt64(MySql(Gateway, "select count(*) from uds_msg where CMID like concat('easy_',?id,'_%')", webId).Rows[0][0]));
            }
            finally
            {
                main.Dispose();
                MySql(Gateway, "delete from uds_sender where WEB_ID=?id", webId);
            }
        }

        [Fact]
        public void Sending_an_etax_invoice_is_refused_without_credits_and_with_credits_for_want_of_a_certificate()
        {
            string webId = NewWebId();
            DBCONN dbconn = TestSupport.NewOffice();
            SetCompany(dbconn, webId);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            dbconn.Oledbcomm.Parameters.Clear();
            // The invoice row is written directly, so the register lists exactly one invoice to
            // tick.
            dbconn.Oledbcomm.CommandText = "insert into New_tax(atype,pdate,tax_number,pay_type,oserial,onames,oname,tax_option,tax_option_sub,company_state,supply_price,tax_price,total_price,month_0,day_0,product_0,unit_0,price_0,supply_0,tax_0,monames,moname,moserial) "
                + "values(2,'" + today + "','T1','1','220-81-62517','거래처','김',1,0,0,10000,1000,11000,'1','1','사과','1','10000','10000','1000','테스트상사','홍길동','124-81-00998')";
            dbconn.Oledbcomm.ExecuteNonQuery();
            MAIN main = TestSupport.Start();
            try
            {
                TestSupport.Answering(delegate { main.Menu_click("매출세금계산서"); });
                // The register is looked up in MAIN's forms table, keyed by menu name.
                REGISTER register = (REGISTER)((Hashtable)TestSupport.Field(main, "forms"))["매출세금계산서"];
                Label points = (Label)TestSupport.Field(register, "lblEtaxCount");
                // No credit account exists yet for this fresh web id, so the count reads 0.
                Assert.Equal("0", points.Text);
                ListView list = (ListView)TestSupport.Field(register, "Listview");
                list.Items[0].Checked = true;
                TestSupport.Answering(delegate { ClickSend(register); });
                Assert.Equal(new[] { "전자세금계산서 전송은 포인트 충전후 사용이 가능합니다. \n\n이지판매재고관리 홈페이지에서 포인트를 충전후 사용해주십시요." }, TestSupport.Messages);

                SetCredits(dbconn, webId, 1000);
                // Credits added after the window opened show up only after the refresh button
                // reloads them.
                TestSupport.Click(register, "btn_reflash");
                Assert.Equal("1000", points.Text);
                TestSupport.Answering(delegate { ClickSend(register); });
                // With credits, sending gets as far as choosing a certificate. No certificate is
                // chosen, signing fails, and the points stay at 1,000.
                Assert.Equal(new[] { " 사용자 DN 선택이 취소 되었습니다.", "전자서명을 하지 못했습니다.\n\n문제가 계속 되는 경우 고객센터로 문의 바랍니다." }, TestSupport.Messages);
                Assert.Equal("1000", points.Text);
            }
            finally
            {
                main.Dispose();
            }
        }

        [Fact]
        public void A_serial_key_typed_in_is_refused_and_the_program_goes_on_as_the_trial()
        {
            SYSCHECK syscheck = new SYSCHECK();
            // The stored key values are saved first, so the finally block can put them back.
            string[] saved = syscheck.regi_value();
            try
            {
                // regi_insert accepts and stores the typed key, yet check_version returns 0 and
                // MAIN still starts as the trial.
                Assert.True(syscheck.regi_insert(new[] { "7A3F-0B21-C9D4-E805-11AA", "IBSC5D-20240101-0001" }));
                Assert.Equal(0, syscheck.check_version());
                TestSupport.NewOffice();
                MAIN main = TestSupport.Start();
                Assert.Equal(0, main.check_ins());
                Assert.Contains("체험판", main.Text);
                main.Dispose();
            }
            finally
            {
                // Two empty values are taken to mean nothing was stored before, so both values are
                // deleted instead of rewritten.
                if (saved[0] == "" && saved[1] == "")
                {
                    RestoreValue("SOFTWARE\\NewSollerexBarcode", "keys", null);
                    RestoreValue("SOFTWARE\\NewSollerexBarcode", "count", null);
                }
                else syscheck.regi_insert(saved);
            }
        }

        [Fact]
        public void The_data_transfer_writes_the_company_and_its_products_to_the_server()
        {
            string webId = NewWebId();
            DBCONN dbconn = TestSupport.NewOffice();
            SetCompany(dbconn, webId);
            // The transfer object is built on the office's OleDb connection and has to connect
            // before data_admin and data_trans.
            DBMYSQL transfer = new DBMYSQL(dbconn);
            try
            {
                Assert.True(transfer.connect());
                transfer.data_admin();
                DataTable products = new DataTable();
                // Every column is left untyped, so each value is passed as a string.
                foreach (string column in "num pcode pname pstandard pdstandard punit pstock_price psale_price pretail_price last_price".Split(' ')) products.Columns.Add(column);
                products.Rows.Add("1", "A1", "사과", "", "", "개", "100", "200", "300", "200");
                Assert.True(transfer.data_trans(products));

                DataTable company = MySql(CurrentData, "select company_name,president,serial from User_data where web_id=?id", webId);
                // The business number reaches the server without its hyphens.
                Assert.Equal(new[] { "테스트상사 홍길동 1248100998" }, company.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
                DataTable sent = MySql(CurrentData, "select serial_number,pcode,pname,psale_price from User_Products where uid=?id", webId);
                Assert.Equal(new[] { "1248100998 A1 사과 200" }, sent.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            }
            finally
            {
                transfer.disconnect();
                MySql(CurrentData, "delete from User_data where web_id=?id; delete from User_Products where uid=?id", webId);
            }
        }

        /// <summary>A web id no other run uses.</summary>
        static string NewWebId()
        {
            // Returns "t" followed by the first 12 hex digits of a new GUID, 13 characters in all.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>The company record (자사정보) with a business number and the web id.</summary>
        static void SetCompany(DBCONN dbconn, string webId)
        {
            dbconn.Oledbcomm.Parameters.Clear();
            dbconn.Oledbcomm.Parameters.Add("@web_id", webId);
            // OleDb binds the ? by position, so the name given to the parameter does not matter.
            // Parameters are cleared afterwards so that later commands on the shared connection do
            // not pick this one up.
            dbconn.Oledbcomm.CommandText = "update Admin set company_name='테스트상사',president='홍길동',serial='124-81-00998',web_id=?";
            dbconn.Oledbcomm.ExecuteNonQuery();
            dbconn.Oledbcomm.Parameters.Clear();
        }

        /// <summary>
        /// Charges the web id's e-tax credit account: its row in the stand-in's etax_pay_info, put
        /// there through the program's own connection to the e-tax server (DBBILL_webcash's command).
        /// </summary>
        static void SetCredits(DBCONN dbconn, string webId, int points)
        {
            // The connection's private command object is reached by reflection, and its
            // CommandText and ExecuteNonQuery are used by reflection as well. points is written
            // straight into the SQL, with an empty end date.
            DBBILL_mysql bill = new DBBILL_mysql(dbconn);
            bill.connect();
            object command = TestSupport.Field(TestSupport.Field(bill, "Webcash"), "com");
            command.GetType().GetProperty("CommandText").SetValue(command, "insert into etax_pay_info(id,etax_type,etax_end_date,last_send_num) values('" + webId + "','1',''," + points + ")");
            command.GetType().GetMethod("ExecuteNonQuery").Invoke(command, null);
        }

        /// <summary>Form_sms as the menu 부가서비스 - 문자발송 opens it.</summary>
        static Form_sms OpenSms(MAIN main)
        {
            TestSupport.Answering(delegate { main.Menu_click("문자발송"); });
            // Opening the window must not raise any message box.
            Assert.Empty(TestSupport.Messages);
            return (Form_sms)((Hashtable)TestSupport.Field(main, "forms"))["문자발송"];
        }

        /// <summary>Types a number in the recipient box and clicks ">>".</summary>
        static void AddNumber(Form_sms sms, string number)
        {
            ((TextBox)TestSupport.Field(sms, "tb_sms_reciver")).Text = number;
            TestSupport.Answering(delegate { TestSupport.Click(sms, "btn_sms_add_reciver"); });
        }

        /// <summary>Clicks the e-tax send button (the first of Toolbar3) as a user would.</summary>
        static void ClickSend(REGISTER register)
        {
            ToolBar toolbar = (ToolBar)TestSupport.Field(register, "Toolbar3");
            // The protected OnButtonClick raises ButtonClick for the button whose ImageIndex is 0.
            // First throws if no such button exists.
            typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(toolbar, new object[] { new ToolBarButtonClickEventArgs(toolbar.Buttons.Cast<ToolBarButton>().First(b => b.ImageIndex == 0)) });
        }

        /// <summary>Puts a registry value back as it was before the test (null: there was none).</summary>
        static void RestoreValue(string key, string name, object value)
        {
            // CreateSubKey opens the key, or creates it if it is missing. DeleteValue with false
            // does not throw when the value is absent.
            RegistryKey k = Registry.CurrentUser.CreateSubKey(key);
            if (value == null) k.DeleteValue(name, false);
            else k.SetValue(name, value);
        }

        /// <summary>A plain statement on the MariaDB stand-in, ?id bound to id.</summary>
        static DataTable MySql(string connection, string sql, string id)
        {
            using (MySqlConnection c = new MySqlConnection(connection))
            {
                MySqlCommand command = new MySqlCommand(sql, c);
                // Every ?id in the statement binds to the same value, which lets one call hold
                // several statements.
                command.Parameters.AddWithValue("?id", id);
                DataTable table = new DataTable();
                // Fill opens the closed connection and closes it again, and the using block
                // disposes it.
                new MySqlDataAdapter(command).Fill(table);
                return table;
            }
        }
    }
}
