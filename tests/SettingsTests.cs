/*
 * These tests drive the program's settings dialogs from the main window's menu and check what
 * outlasts the dialog: company details, environment options, print margins, the creation and
 * switching of sites, backups and the postcode search. The constructor copies four shipped files
 * into the application's startup folder and makes a private temporary folder. Dispose puts
 * probe.xml back and deletes that folder. Most tests call TestSupport.NewOffice, start MAIN, and
 * use Drive to open a modal dialog, fill its controls and click its buttons. They then assert on
 * the recorded message boxes, the window title and the DBCONN the window holds.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The 파일 menu: 자사정보등록, 환경설정, 새사업장구성, 사업장구성관리, the print settings and the
    /// postcode search. Each test starts and ends on the shipped probe.xml (the one default site).
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Folder of the test assembly, which holds the untouched copies of the files each test
        /// starts from.
        /// </summary>
        readonly string shipped = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Folder the program itself reads its files from; every copy and restore in this class
        /// writes here.
        /// </summary>
        readonly string home = Application.StartupPath;
        /// <summary>
        /// Unique per test instance: the "N" format writes the GUID as 32 hex digits with no
        /// hyphens, so repeated or parallel runs never share a folder.
        /// </summary>
        readonly string scratch = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            // Overwrite is on, so any of these files that an earlier test changed is replaced
            // before this test begins.
            foreach (string file in new string[] { "probe.xml", "office.sql", "config.xml", "zip.sql" })
            {
                File.Copy(Path.Combine(shipped, file), Path.Combine(home, file), true);
            }
            Directory.CreateDirectory(scratch);
        }

        public void Dispose()
        {
            // Only probe.xml is restored on the way out; the other three files are copied again by
            // the next test's constructor.
            File.Copy(Path.Combine(shipped, "probe.xml"), Path.Combine(home, "probe.xml"), true);
            // The delete is recursive, so site folders and .bak files made inside scratch go with
            // it.
            Directory.Delete(scratch, true);
        }

        // ---- the jobs ----

        [Fact]
        public void Company_information_saved_in_자사정보등록_is_shown_again_after_a_restart()
        {
            // NewOffice is called before Start in every test here that opens MAIN, so the window
            // reads the fresh office when it starts.
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            Drive<INPUTCONFIG>(() => main.Menu_click("자사정보등록"), config =>
            {
                Set(config, "Textbox_office_names", "우리상사");
                Set(config, "Textbox_office_name", "홍길동");
                Set(config, "Textbox_office_number", "123-45-67890");
                Set(config, "Textbox_office_address1", "서울 강남구 역삼동");
                TestSupport.Click(config, "Button_ok");
            });
            // The title is checked straight after OK, before any restart, so the dialog must
            // update the running window as well as storing the name.
            Assert.Equal("판매재고관리 - 우리상사 (체험판)", main.Text);
            main.Dispose();

            // A second MAIN, started after the first is disposed, proves the values come back from
            // storage and not from the old form.
            MAIN again = TestSupport.Start();
            // This INPUTCONFIG is constructed but never shown; its text boxes are read as the
            // constructor filled them.
            INPUTCONFIG shown = new INPUTCONFIG(1, again, Dbconn(again));
            Assert.Equal("판매재고관리 - 우리상사 (체험판)", again.Text);
            Assert.Equal("우리상사", Get(shown, "Textbox_office_names"));
            Assert.Equal("홍길동", Get(shown, "Textbox_office_name"));
            Assert.Equal("123-45-67890", Get(shown, "Textbox_office_number"));
            Assert.Equal("서울 강남구 역삼동", Get(shown, "Textbox_office_address1"));
            // A single admin row after saving shows that the dialog updated the existing row
            // rather than adding one.
            Assert.Equal(1, Dbconn(again).Db_load_admin().Rows.Count);
            again.Dispose();
        }

        [Fact]
        public void Digits_and_stock_price_chosen_in_환경설정_change_a_new_sales_slip()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            Drive<INPUTCONFIG>(() => main.Menu_click("환경설정"), config =>
            {
                ((ComboBox)TestSupport.Field(config, "Combobox_basic_num_unit")).SelectedIndex = 2;
                ((ComboBox)TestSupport.Field(config, "Combobox_basic_stock")).SelectedIndex = 1;
                TestSupport.Click(config, "Button_ok");
            });
            // The slip is opened after the dialog closes, so the new settings must already be live
            // in the running program.
            main.Menu_click("매출전표");
            INPUTTRADE trade = main.OwnedForms.OfType<INPUTTRADE>().Single();
            trade.List_add("1", "콜라", "", "", "매출", "3", "1000", "개", "P1", "1", "");

            ListView list = (ListView)TestSupport.Field(trade, "Listview");
            // The quantity "3" given to List_add appears as "3.00" in the seventh column under the
            // digit setting chosen above.
            Assert.Equal("3.00", list.Items[0].SubItems[6].Text);
            // "최종 매입단가" is the second choice and is kept one-based.
            Assert.Equal(2, Dbconn(main).stock);
            // A fresh DBCONN(false) reads the stored setting, so this checks persistence as well
            // as the live connection's value.
            Assert.Equal(2, new DBCONN(false).stock);
            main.Dispose();
        }

        [Fact]
        public void Closing_the_program_asks_first_only_when_환경설정_says_so()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            // The close confirmation is off by default, so the No answer is never used: no message
            // appears and the window is gone.
            TestSupport.Answering(() => main.Close(), DialogResult.No);
            Assert.Empty(TestSupport.Messages);
            Assert.True(main.IsDisposed);

            MAIN again = TestSupport.Start();
            Drive<INPUTCONFIG>(() => again.Menu_click("환경설정"), config =>
            {
                ((CheckBox)TestSupport.Field(config, "Checkbox_exitcheck")).Checked = true;
                TestSupport.Click(config, "Button_ok");
            });
            // With the check box saved on, the question appears and the No answer keeps the window
            // open.
            TestSupport.Answering(() => again.Close(), DialogResult.No);
            Assert.Equal(new[] { "프로그램을 종료하시겠습니까?" }, TestSupport.Messages);
            Assert.False(again.IsDisposed);
            again.Dispose();
        }

        [Fact]
        public void Print_margins_are_kept_for_each_print_type()
        {
            // Each type gets different margins (2/5, 3/6, 4/7), so if two types shared one stored
            // value, the second loop would read the last pair for both.
            string[] types = { "세금계산서", "거래명세표", "견적서" };
            for (int i = 0; i < types.Length; i++)
            {
                PRINTSETTING setting = new PRINTSETTING(types[i]);
                setting.Show();
                ((NumericUpDown)TestSupport.Field(setting, "Textbox_margin_top")).Value = i + 2;
                ((NumericUpDown)TestSupport.Field(setting, "Textbox_margin_left")).Value = i + 5;
                TestSupport.Click(setting, "btn_save");
                // btn_save must both store the values and set DialogResult to OK.
                Assert.Equal(DialogResult.OK, setting.DialogResult);
            }
            for (int i = 0; i < types.Length; i++)
            {
                // New instances are never shown; the NumericUpDown's Text holds the stored value,
                // for example "2" for the first type.
                PRINTSETTING shown = new PRINTSETTING(types[i]);
                Assert.Equal((i + 2).ToString(), Get(shown, "Textbox_margin_top"));
                Assert.Equal((i + 5).ToString(), Get(shown, "Textbox_margin_left"));
                shown.Dispose();
            }
        }

        [Fact]
        public void A_second_site_is_added_connected_to_and_switched_back()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            // DialogResult.Yes answers the "connect now?" question, so the window switches to the
            // new site.
            Drive<MOVEOFFICE>(() => main.Menu_click("새사업장구성"), move =>
            {
                Set(move, "Textbox_mdbpoint", scratch);
                TestSupport.Type(move, "Textbox_onames", "지점");
                TestSupport.Click(move, "Button_insert");
            }, DialogResult.Yes);
            Assert.Equal(new[] { "새로운 사업장이 생성되었습니다.\n새로운 사업장으로 바로 연결 하시겠습니까?" }, TestSupport.Messages);
            Assert.Equal("판매재고관리 - 지점 (체험판)", main.Text);
            // The new site's database is created in a subfolder of the chosen location, named
            // after the site.
            Assert.True(File.Exists(Path.Combine(scratch, "지점", "office.mdb")));
            Assert.Equal("지점", Dbconn(main).Db_load_admin().Rows[0]["company_name"]);

            Drive<OFFICE>(() => main.Menu_click("사업장구성관리"), office =>
            {
                ListView sites = (ListView)TestSupport.Field(office, "Listview_list");
                sites.Items[0].Selected = true;
                // Row 0 is the original site 본사; the title change below shows that button1
                // connects to the selected site.
                TestSupport.Click(office, "button1");
            });
            Assert.Equal("판매재고관리 - 본사 (체험판)", main.Text);
            // mdbpoint may hold backslashes, so they become slashes and the path is made absolute
            // before it is compared with the startup folder's office.mdb.
            Assert.Equal(Path.Combine(home, "office.mdb"), Path.GetFullPath(Dbconn(main).mdbpoint.Replace('\\', '/')));
            // Both sites stay listed, in order of creation, after switching back.
            Assert.Equal(new string[] { "본사", "지점" }, Dbconn(main).names.Cast<string>());
            main.Dispose();
        }

        [Fact]
        public void The_site_database_is_backed_up_from_환경설정()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            Drive<INPUTCONFIG>(() => main.Menu_click("환경설정"), config =>
            {
                Set(config, "Textbox_basic_backup", scratch);
                TestSupport.Click(config, "Button_backup");
                // Button_cancel closes the dialog after the backup, so the backup does not depend
                // on saving the settings.
                TestSupport.Click(config, "Button_cancel");
            });
            Assert.Equal(new string[] { "성공적으로 백업되었습니다." }, TestSupport.Messages);
            // Exactly one .bak file must exist, and its size must equal the live office.mdb.
            string backup = Directory.GetFiles(scratch, "*.bak").Single();
            Assert.Equal(new FileInfo(Path.Combine(home, "office.mdb")).Length, new FileInfo(backup).Length);
            main.Dispose();
        }

        [Fact]
        public void A_postcode_found_by_dong_fills_the_customer_address()
        {
            // Starts from no zip.mdb in the startup folder, so the search runs without one left by
            // an earlier test.
            File.Delete(Path.Combine(home, "zip.mdb"));
            INPUTOFFICE customer = new INPUTOFFICE(TestSupport.NewOffice());
            customer.Show();
            Drive<ZIP>(() => TestSupport.Click(customer, "Button_zip"), zip =>
            {
                Set(zip, "Textbox_input", "역삼");
                TestSupport.Click(zip, "Button_search");
                // The asserts below show that button1 copies the found postcode and address into
                // the form that opened the search.
                TestSupport.Click(zip, "button1");
            });
            Assert.Equal("135-080", Get(customer, "Textbox_zipcode"));
            Assert.Equal("서울 강남구 역삼동", Get(customer, "Textbox_oaddress1"));
            customer.Dispose();
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void Postcode_search_refuses_an_empty_word_and_says_when_nothing_is_found()
        {
            File.Delete(Path.Combine(home, "zip.mdb"));
            // Also removes this database file from the test folder, so the road-name search begins
            // without it.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqlserver.zip_probe.db"));
            ZIP zip = new ZIP();
            zip.Show();
            TabControl tabs = (TabControl)TestSupport.Field(zip, "tabZip");
            TestSupport.Answering(delegate
            {
                // Two spaces count as empty: this yields the first "검색할 주소를 입력해 주십시요".
                Set(zip, "Textbox_input", "  ");
                TestSupport.Click(zip, "Button_search");
                Set(zip, "Textbox_input", "없는동");
                TestSupport.Click(zip, "Button_search");
                // DoEvents lets the tab switch be processed before the road-name box is filled.
                tabs.SelectedIndex = 1;
                Application.DoEvents();
                Set(zip, "Textbox_input_doro", "");
                TestSupport.Click(zip, "Button_search_doro");
                Set(zip, "Textbox_input_doro", "없는길");
                TestSupport.Click(zip, "Button_search_doro");
                // Failed or refused searches leave strAddr empty.
                Assert.Equal("", zip.strAddr);
                // The postcode server's stand-in finds a road name.
                Set(zip, "Textbox_input_doro", "테헤란로");
                TestSupport.Click(zip, "Button_search_doro");
            });
            Assert.Equal(new string[] { "검색할 주소를 입력해 주십시요", "검색된 결과가 없습니다.", "검색할 주소를 입력해 주십시요", "검색된 결과가 없습니다." }, TestSupport.Messages);
            // StartsWith allows more text after the street number.
            Assert.StartsWith("(06236)서울 강남구 테헤란로 152", zip.strAddr);
            zip.Close();
        }

        [Fact]
        public void A_new_site_keeps_only_the_data_chosen_to_go_with_it()
        {
            // One category and one card are written through the first DBCONN before the window
            // starts, so the new site has something to copy or leave.
            DBCONN dbconn = TestSupport.NewOffice();
            Assert.True(dbconn.Db_ppart_input("A1", "음료", 0));
            Assert.True(dbconn.Db_card_input("C1", "국민카드", 0, -1, ""));
            MAIN main = TestSupport.Start();
            Drive<MOVEOFFICE>(() => main.Menu_click("새사업장구성"), move =>
            {
                Set(move, "Textbox_mdbpoint", scratch);
                Set(move, "Textbox_onames", "지점");
                ((CheckedListBox)TestSupport.Field(move, "Checklist_move")).SetItemChecked(1, true);
                TestSupport.Click(move, "Button_insert");
            }, DialogResult.Yes);
            Assert.Equal("1", Count(Dbconn(main), "Category"));
            Assert.Equal("0", Count(Dbconn(main), "Card"));
            // Item must match the source count whatever is checked in the list.
            Assert.Equal(Count(dbconn, "Item"), Count(Dbconn(main), "Item"));
            main.Dispose();
        }

        [Fact]
        public void A_new_site_is_refused_without_a_name_or_with_a_name_in_use_and_not_connected_when_declined()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            Drive<MOVEOFFICE>(() => main.Menu_click("새사업장구성"), move =>
            {
                Set(move, "Textbox_mdbpoint", scratch);
                // The first click has no site name and gives "값이 다 입력되지 않았습니다."; the next, with
                // the name in use, gives two messages.
                TestSupport.Click(move, "Button_insert");
                Set(move, "Textbox_onames", "본사");
                TestSupport.Click(move, "Button_insert");
            });
            Assert.Equal(new string[] { "값이 다 입력되지 않았습니다.", "이미 존재하는 사업장 명 입니다.", "새로운 사업장을 구성하지 못했습니다" }, TestSupport.Messages);
            // A refused name leaves no folder behind.
            Assert.False(Directory.Exists(Path.Combine(scratch, "본사")));

            Drive<MOVEOFFICE>(() => main.Menu_click("새사업장구성"), move =>
            {
                Set(move, "Textbox_mdbpoint", scratch);
                Set(move, "Textbox_onames", "지점");
                TestSupport.Click(move, "Button_insert");
            }, DialogResult.No);
            Assert.Equal("판매재고관리 - 본사 (체험판)", main.Text);
            // num stays "1", the site in use from the start.
            Assert.Equal("1", Dbconn(main).num);
            Assert.Equal(new string[] { "본사", "지점" }, Dbconn(main).names.Cast<string>());
            main.Dispose();
        }

        [Fact]
        public void The_site_in_use_cannot_be_deleted_in_사업장구성관리()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            Drive<OFFICE>(() => main.Menu_click("사업장구성관리"), office =>
            {
                ((ListView)TestSupport.Field(office, "Listview_list")).Items[0].Selected = true;
                // Two button clicks with Yes answering any question still produce only the in-use
                // refusal.
                TestSupport.Click(office, "button2");
                TestSupport.Click(office, "button3");
            }, DialogResult.Yes);
            Assert.Equal(new string[] { "현재 사용중인 사업장은 삭제하실수 없습니다.\n다른 사업장으로 변경하신뒤 삭제해주십시요." }, TestSupport.Messages);
            // A fresh DBCONN confirms the stored list still holds just 본사.
            Assert.Equal(new string[] { "본사" }, new DBCONN(false).names.Cast<string>());
            main.Dispose();
        }

        [Fact]
        public void A_backup_to_a_missing_folder_fails_and_settings_are_not_saved_without_a_database_location_or_an_SMS_sender()
        {
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            // The settings file is captured now, so the last check can prove that neither OK click
            // saved anything.
            string before = File.ReadAllText(Path.Combine(home, "probe.xml"));
            bool open = false;
            Drive<INPUTCONFIG>(() => main.Menu_click("환경설정"), config =>
            {
                Set(config, "Textbox_basic_backup", Path.Combine(scratch, "없는폴더"));
                TestSupport.Click(config, "Button_backup");
                Set(config, "Textbox_basic_db", "");
                TestSupport.Click(config, "Button_ok");
                // Visible is read after each refused OK; the &= below keeps open true only if the
                // dialog stayed open both times.
                open = config.Visible;
                ((ComboBox)TestSupport.Field(config, "Combobox_basic_num_unit")).SelectedIndex = 2;
                Set(config, "Textbox_basic_db", home);
                ((CheckBox)TestSupport.Field(config, "chk_SMS_TAX")).Checked = true;
                TestSupport.Click(config, "Button_ok");
                open &= config.Visible;
                TestSupport.Click(config, "Button_cancel");
            });
            Assert.True(open);
            Assert.Equal(new string[] { "백업에 실패하였습니다.", "데이터베이스의 위치가 설정되지 않았습니다.", "문자자동발신을 위한 발신번호가 등록되어 있지 않습니다.\r\n\r\n발신번호 등록후 사용이 가능합니다." }, TestSupport.Messages);
            Assert.Equal(before, File.ReadAllText(Path.Combine(home, "probe.xml")));
            // The SMS flag in the admin row stays "0" after the refused save.
            Assert.Equal("0", Dbconn(main).Db_load_admin().Rows[0]["sms_check_tax"]);
            main.Dispose();
        }

        // ---- helpers ----

        /// <summary>
        /// Runs open, which shows a modal dialog of type T, and hands that dialog to step once it is on
        /// screen, while message boxes are answered with answer. The dialog is closed after step if step
        /// left it open, so a failing step ends the test instead of hanging it.
        /// </summary>
        static void Drive<T>(Action open, Action<T> step, DialogResult answer = DialogResult.OK) where T : Form
        {
            // An exception thrown inside the timer's tick would be raised inside the modal
            // dialog's message loop, so it is kept here and rethrown after open returns.
            Exception failed = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while open() is
            // blocked inside the dialog's modal loop.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Only a visible, modal T counts, so a form of the same type that is hidden or
                // non-modal is not taken for the dialog.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (form == null) return;
                // The timer is stopped before step runs, so a nested dialog that step opens cannot
                // fire the tick again and re-enter it.
                timer.Stop();
                try { step(form); }
                catch (Exception e) { failed = e; }
                // Closing a dialog that step left open lets ShowDialog return, so open() finishes
                // even when step failed.
                if (!form.IsDisposed && form.Visible) form.Close();
            };
            TestSupport.Answering(delegate
            {
                timer.Start();
                // The finally stops the timer even when the dialog never appeared or open threw.
                try { open(); }
                finally { timer.Stop(); }
            }, answer);
            // The captured exception is wrapped with the dialog type's name, so the failing step
            // shows which form was being driven.
            if (failed != null) throw new Exception("driving " + typeof(T).Name, failed);
        }

        static DBCONN Dbconn(MAIN main)
        {
            // Reads the window's current connection, which changes when the window switches site.
            return (DBCONN)TestSupport.Field(main, "Dbconn");
        }

        static void Set(Control form, string name, string text)
        {
            ((Control)TestSupport.Field(form, name)).Text = text;
        }

        static string Get(Control form, string name)
        {
            return ((Control)TestSupport.Field(form, name)).Text;
        }

        /// <summary>
        /// Returns the count as a string, so callers compare with "0" or "1", or with another
        /// Count.
        /// </summary>
        static string Count(DBCONN dbconn, string table)
        {
            // The shared command may still carry parameters from the program's last query, so they
            // are cleared first.
            dbconn.Oledbcomm.Parameters.Clear();
            dbconn.Oledbcomm.CommandText = "select count(*) from " + table;
            return dbconn.Oledbcomm.ExecuteScalar().ToString();
        }
    }
}
