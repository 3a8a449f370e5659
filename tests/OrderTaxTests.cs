/*
 * Drives the program's order and tax-invoice windows end to end, the way a user would, and checks
 * their lists and database rows. Each test starts from OpenMain, which gives a new office with one
 * partner and two products, and opens a list window from the main menu with OpenRegister. A modal
 * dialog is filled by When<T>: the test starts the action that shows the dialog, and a 100 ms
 * timer hands the dialog to a delegate that fills it and closes it. Message boxes are answered
 * through TestSupport.Answering and read back from TestSupport.Messages. Queries reuse the
 * program's own OleDb command, so every helper clears its parameters first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 발행관리: quotes and purchase orders (REGISTER → INPUTORDER), a quote turned into a sales slip, and sales tax
    /// invoices (REGISTER → FORMTAX) with the 세금계산서발행대장 report.
    /// </summary>
    public class OrderTaxTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the config files are copied before every
        /// test. Each copy overwrites the file in the start-up folder, and a file missing from the
        /// output folder is skipped.
        /// </summary>
        public OrderTaxTests()
        {
            foreach (string file in new string[] { "config.xml", "config_sum.xml" })
            {
                string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (File.Exists(from)) File.Copy(from, Path.Combine(Application.StartupPath, file), true);
            }
        }

        /// <summary>
        /// Uses the yyyy-MM-dd form, which is how the lists show dates and how the SQL literals in
        /// these tests write them.
        /// </summary>
        static string Today { get { return DateTime.Today.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// The test runs once per register: quotes carry sales lines and purchase orders carry
        /// purchase lines.
        /// </summary>
        [Theory]
        [InlineData("견적서관리", "매출")]
        [InlineData("발주서관리", "매입")]
        public void An_order_with_two_lines_is_entered_listed_edited_and_deleted_in_its_register(string menu, string line)
        {
            MAIN main = OpenMain();
            REGISTER register = OpenRegister(main, menu);
            ListView list = (ListView)TestSupport.Field(register, "Listview");

            EnterOrder(register, "menuItem4_Click", delegate (INPUTORDER io)
            {
                PickPartner(io, "Button_search_office");
                AddTwoLines(io, line);
                ((TextBox)TestSupport.Field(io, "Textbox_title")).Text = "볼트 외";
                TestSupport.Click(io, "Button_save");
            });
            // The total 27,500 is the supply of 10 × 1,500 + 20 × 500 = 25,000, plus tax of 2,500.
            Assert.Equal(new[] { "1 | " + Today + " | 가나상사 | 볼트 외 | 27,500 | X" }, Rows(list));

            // The fix handler loads the selected order, so the row has to be selected before the
            // handler runs.
            list.Items[0].Selected = true;
            int loaded = 0;
            EnterOrder(register, "Menuitem_fix_Click", delegate (INPUTORDER io)
            {
                ListView lines = (ListView)TestSupport.Field(io, "Listview");
                loaded = lines.Items.Count;
                // The selection is cleared so that only the second line, 20 × 500, is deleted.
                lines.SelectedItems.Clear();
                lines.Items[1].Selected = true;
                ((TextBox)TestSupport.Field(io, "Textbox_title")).Text = "볼트만";
                Handle(io, "Link_del_Click");
                TestSupport.Click(io, "Button_save");
            });
            Assert.Equal(2, loaded);
            // Without the 10,000 line, the supply is 15,000, the tax 1,500 and the total 16,500.
            // The count of 1 on the next line shows that saving the edit replaced the stored lines
            // rather than adding to them.
            Assert.Equal(new[] { "1 | " + Today + " | 가나상사 | 볼트만 | 16,500 | X" }, Rows(list));
            Assert.Equal(1L, Scalar(Db(main), "select count(*) from Orders_products"));

            list.Items[0].Selected = true;
            // Yes confirms the deletion. The two expected messages are the question and then the
            // notice that the deletion is done.
            TestSupport.Answering(delegate { Handle(register, "Menuitem_del_Click"); }, DialogResult.Yes);
            Assert.Equal(new[] { "삭제 하시겠습니까?", "삭제되었습니다." }, TestSupport.Messages);
            Assert.Empty(Rows(list));
            // Both the order header and its product lines must be gone.
            Assert.Equal(new long[] { 0, 0 }, new long[] { Scalar(Db(main), "select count(*) from Orders"), Scalar(Db(main), "select count(*) from Orders_products") });
            main.Dispose();
        }

        [Fact]
        public void A_quote_printed_before_saving_is_saved_and_its_preview_lays_out_one_page()
        {
            MAIN main = OpenMain();
            REGISTER register = OpenRegister(main, "견적서관리");
            List<string> preview = new List<string>();

            // The preview comes up as a form. Its title and the page count are recorded, and then
            // it is closed so that the entry dialog can go on to Cancel.
            When<Print_order>(delegate (Print_order print)
            {
                preview.Add(print.Text);
                preview.Add(LayOut((PrintDocument)TestSupport.Field(print, "doc")) + " page(s) drawn");
                print.Close();
            }, delegate
            {
                EnterOrder(register, "menuItem4_Click", delegate (INPUTORDER io)
                {
                    PickPartner(io, "Button_search_office");
                    AddTwoLines(io, "매출");
                    // Printing an unsaved quote first asks whether to save it. EnterOrder answers
                    // Yes, so the quote is stored before Print_order opens.
                    TestSupport.Click(io, "Button_print");
                    TestSupport.Click(io, "Button_cancel");
                });
            });

            Assert.Contains("견적서를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", TestSupport.Messages);
            Assert.Equal(new[] { "인쇄 미리보기", "1 page(s) drawn" }, preview);
            // The title column is empty because no title was typed.
            Assert.Equal(new[] { "1 | " + Today + " | 가나상사 |  | 27,500 | X" }, Rows((ListView)TestSupport.Field(register, "Listview")));
            main.Dispose();
        }

        [Fact]
        public void A_quote_turned_into_a_sales_slip_is_saved_as_a_sale_and_marked_done()
        {
            MAIN main = OpenMain();
            REGISTER register = OpenRegister(main, "견적서관리");

            EnterOrder(register, "menuItem4_Click", delegate (INPUTORDER io)
            {
                PickPartner(io, "Button_search_office");
                AddTwoLines(io, "매출");
                // The slip button closes the register and opens an INPUTTRADE owned by MAIN,
                // carrying the quote's two lines.
                TestSupport.Click(io, "Button_slip");
            });
            Assert.True(register.IsDisposed);
            Form trade = Array.Find(main.OwnedForms, f => f is INPUTTRADE);
            Assert.Equal(2, ((ListView)TestSupport.Field(trade, "Listview")).Items.Count);
            TestSupport.Answering(delegate { TestSupport.Click(trade, "Button_save"); });

            DBCONN db = Db(main);
            // After the trade is saved, the quote's state reads 1, and a BuySell row with atype 2
            // holds the full 27,500.
            Assert.Equal(1L, Scalar(db, "select state from Orders"));
            Assert.Equal(27500L, Scalar(db, "select total_price from BuySell where atype=2"));
            Assert.Equal(2L, Scalar(db, "select count(*) from BuySell_products where atype=2 and sub_type=1"));
            main.Dispose();
        }

        [Fact]
        public void An_order_without_a_partner_or_lines_is_refused()
        {
            MAIN main = OpenMain();
            REGISTER register = OpenRegister(main, "발주서관리");
            List<string> refusals = new List<string>();

            EnterOrder(register, "menuItem4_Click", delegate (INPUTORDER io)
            {
                // The first save has no partner and the second has no lines. The messages are
                // copied inside the dialog, before Cancel closes it.
                TestSupport.Click(io, "Button_save");
                PickPartner(io, "Button_search_office");
                TestSupport.Click(io, "Button_save");
                refusals.AddRange(TestSupport.Messages);
                TestSupport.Click(io, "Button_cancel");
            });

            Assert.Equal(new[] { "거래처를 선택해 주세요.", "상품을 입력해 주세요." }, refusals);
            Assert.Equal(0L, Scalar(Db(main), "select count(*) from Orders"));
            main.Dispose();
        }

        [Fact]
        public void A_quote_does_not_take_stock()
        {
            MAIN main = OpenMain();
            // A purchase slip of 100 units at 1,000 is saved first, so the product has stock.
            TestSupport.Answering(delegate { main.Menu_click("매입전표"); });
            Form purchase = Array.Find(main.OwnedForms, f => f is INPUTTRADE);
            ((INPUTTRADE)purchase).List_add(Product(Db(main), "P001"), "볼트", "M8", "", "매입", "100", "1000", "EA", "P001", "", "");
            TestSupport.Answering(delegate { TestSupport.Click(purchase, "Button_save"); });

            REGISTER register = OpenRegister(main, "견적서관리");
            EnterOrder(register, "menuItem4_Click", delegate (INPUTORDER io)
            {
                PickPartner(io, "Button_search_office");
                // The quote takes 10 of the same units at 1,500.
                io.List_add(Product(Db(main), "P001"), "볼트", "M8", "", "매출", "10", "1500", "EA", "P001", "", "");
                TestSupport.Click(io, "Button_save");
            });

            DBCONN db = Db(main);
            Assert.Equal(1L, Scalar(db, "select count(*) from Orders"));
            // The remaining units on the purchase row are still 100, so the quote took no stock.
            // The quote line records 1,000 as its stock price.
            Assert.Equal(100L, Scalar(db, "select remain_unit from BuySell_products where atype=1"));
            Assert.Equal(1000L, Scalar(db, "select stock_price from Orders_products"));
            main.Dispose();
        }

        [Fact]
        public void A_sales_tax_invoice_written_for_a_partner_is_listed_and_shown_in_the_tax_invoice_report()
        {
            MAIN main = OpenMain();
            REGISTER register = OpenRegister(main, "매출세금계산서");

            When<FORMTAX>(delegate (FORMTAX tax)
            {
                PickPartner(tax, "Button_office");
                // The invoice lines are a two-dimensional TextBox grid indexed by row and column.
                // Here row 0 gets text in columns 2, 3 and 4: 2 × 5,000.
                TextBox[,] lines = (TextBox[,])TestSupport.Field(tax, "lines");
                lines[0, 2].Text = "볼트";
                lines[0, 3].Text = "2";
                lines[0, 4].Text = "5000";
                // Raising the leave handler, as a focus change would, lets the form work out the
                // line amounts: supply 10,000 and tax 1,000, as the asserts show.
                Handle(tax, "line_Leave", lines[0, 4]);
                TestSupport.Click(tax, "Button_save");
            }, delegate { TestSupport.Answering(delegate { Handle(register, "Menuitem_insert_Click"); }); });

            // The expected number is the current year and month followed by 0001, because this is
            // the first invoice in a new office.
            string number = DateTime.Today.ToString("yyyy-MM-") + "0001";
            Assert.Contains(number + " | 세금계산서 | 전송전 | 미개봉 | " + Today + " | 가나상사 | 10,000 | 1,000 | 11,000",
                string.Join("\n", Rows((ListView)TestSupport.Field(register, "Listview"))));
            Assert.Equal("가나상사|222-33-44444|10000|1000|11000",
                string.Join("|", Row(Db(main), "select onames,oserial,supply_price,tax_price,total_price from New_tax where tax_number='" + number + "'")));

            TestSupport.Answering(delegate { main.Menu_click("세금계산서발행대장"); });
            Form report = Array.Find(main.OwnedForms, f => f is DIAGRAM);
            // The report stays empty until its search button is clicked.
            TestSupport.Answering(delegate { TestSupport.Click(report, "Button_1_search"); });
            Assert.Contains(Today + " | " + number + " | A001 | 가나상사 | 10,000 | 1,000 | 11,000", Rows((ListView)TestSupport.Field(report, "Listview")));
            main.Dispose();
        }

        [Fact]
        public void A_tax_invoice_without_a_name_a_registration_number_or_a_product_line_is_refused()
        {
            MAIN main = OpenMain();
            REGISTER register = OpenRegister(main, "매출세금계산서");
            List<string> refusals = new List<string>();

            When<FORMTAX>(delegate (FORMTAX tax)
            {
                TextBox[,] lines = (TextBox[,])TestSupport.Field(tax, "lines");
                // Each save adds one more field than the last, so each refusal in turn is for the
                // next field still missing.
                TestSupport.Click(tax, "Button_save");
                ((TextBox)TestSupport.Field(tax, "Textbox_onames")).Text = "가나상사";
                TestSupport.Click(tax, "Button_save");
                ((TextBox)TestSupport.Field(tax, "Textbox_oserial")).Text = "222-33-44444";
                TestSupport.Click(tax, "Button_save");
                ((ComboBox)TestSupport.Field(tax, "Combobox_tax_option")).SelectedIndex = 2;
                lines[0, 2].Text = "볼트";
                lines[0, 5].Text = "10000";
                lines[0, 6].Text = "1000";
                TestSupport.Click(tax, "Button_save");
                refusals.AddRange(TestSupport.Messages);
                TestSupport.Click(tax, "Button_cancel");
            }, delegate { TestSupport.Answering(delegate { Handle(register, "Menuitem_insert_Click"); }, DialogResult.Yes); });

            Assert.Equal(new[] { "공급받는자의 상호를 입력해 주세요.", "공급받는자의 등록번호를 입력해 주세요.", "품목을 입력해 주세요.",
                "면세·영세율 세금계산서는 세액이 0이어야 합니다." }, refusals);
            // Only rows with a non-empty tax number are counted, and none may exist.
            Assert.Equal(0L, Scalar(Db(main), "select count(*) from New_tax where tax_number<>''"));
            main.Dispose();
        }

        [Fact]
        public void The_list_of_sales_without_a_tax_invoice_shows_the_partner_whole_and_the_amounts_as_money()
        {
            MAIN main = OpenMain();
            DBCONN db = Db(main);
            // A long partner name is stored to check that the list does not cut it.
            Execute(db, "update Office set onames='가나상사주식회사부산지점', oserial='123-45-67891'");
            // The sale has supply 12,000 and tax 1,200, and tax_out is 0. The list should show the
            // total as 13,200 with thousands separators.
            Execute(db, "insert into BuySell(keyindex,adate,o_num,atype,tax_out,supply_price,amount_price) values(1,'" + Today + "',1,2,0,12000,1200)");
            REGISTER register = OpenRegister(main, "미발행 매출리스트");
            TestSupport.Click(register, "Button_ok");
            Assert.Equal(new[] { "A001 | 가나상사주식회사부산지점 | 김대표 | 123-45-67891 | 1 | 12,000 | 1,200 | 13,200" }, Rows((ListView)TestSupport.Field(register, "Listview")));
            main.Dispose();
        }

        // ---- helpers ----

        /// <summary>Starts the program on a new office with one partner (매입·매출처 가나상사) and two products.</summary>
        static MAIN OpenMain()
        {
            // NewOffice runs before Start so that the program opens on the new database.
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            DBCONN db = Db(main);
            // This partner is the only Office row, so PickPartner's choice of the first search
            // result lands on it.
            Execute(db, "insert into Office(ocode,otype,onames,oname,oserial,oaddress1,ooption1,ooption2) values('A001',3,'가나상사','김대표','222-33-44444','부산','제조','부품')");
            Execute(db, "insert into Products(pname,pstandard,pdstandard,punit,pcode) values('볼트','M8','','EA','P001')");
            Execute(db, "insert into Products(pname,pstandard,pdstandard,punit,pcode) values('너트','M8','','EA','P002')");
            return main;
        }

        static DBCONN Db(MAIN main)
        {
            return (DBCONN)TestSupport.Field(main, "Dbconn");
        }

        static string Product(DBCONN db, string pcode)
        {
            // Returns a product's num as a string, which is what List_add takes as its first
            // argument.
            return Scalar(db, "select num from Products where pcode='" + pcode + "'").ToString();
        }

        /// <summary>Opens a 발행관리 list from MAIN's menu.</summary>
        static REGISTER OpenRegister(MAIN main, string menu)
        {
            TestSupport.Answering(delegate { main.Menu_click(menu); });
            // Takes the first REGISTER among MAIN's owned forms, so each test opens only one
            // register.
            return (REGISTER)Array.Find(main.OwnedForms, f => f is REGISTER);
        }

        /// <summary>Runs a REGISTER handler that opens INPUTORDER as a dialog; user fills it and closes it.</summary>
        static void EnterOrder(REGISTER register, string handler, Action<INPUTORDER> user)
        {
            // Yes answers every message box raised while the handler runs, including the prompt to
            // save before printing.
            When<INPUTORDER>(user, delegate { TestSupport.Answering(delegate { Handle(register, handler); }, DialogResult.Yes); });
        }

        /// <summary>Two lines as ADDPRODUCT hands them over: 볼트 10 × 1,500 and 너트 20 × 500 (supply 25,000, tax 2,500).</summary>
        static void AddTwoLines(INPUTORDER io, string line)
        {
            // Uses the dialog's own connection, which the lookups run on.
            DBCONN db = (DBCONN)TestSupport.Field(io, "Dbconn");
            io.List_add(Product(db, "P001"), "볼트", "M8", "", line, "10", "1500", "EA", "P001", "", "");
            io.List_add(Product(db, "P002"), "너트", "M8", "", line, "20", "500", "EA", "P002", "", "");
        }

        /// <summary>Clicks a form's partner search button and picks the first partner in the search dialog.</summary>
        static void PickPartner(Form form, string button)
        {
            // The search dialog is modal. Its double-click handler takes the selected row and
            // closes the dialog.
            When<MULTISEARCH>(delegate (MULTISEARCH search)
            {
                ListView found = (ListView)TestSupport.Field(search, "Listview_result");
                found.Items[0].Selected = true;
                Handle(search, "Listview_result_DoubleClick");
            }, delegate { TestSupport.Click(form, button); });
        }

        /// <summary>
        /// Runs action; each form of type T that shows meanwhile (a dialog the action opens) is handed once to user,
        /// who fills it and clicks its buttons.
        /// </summary>
        static void When<T>(Action<T> user, Action action) where T : Form
        {
            // seen stops a dialog that is still visible from being handed over again on a later
            // tick.
            List<Form> seen = new List<Form>();
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop that action starts, and inside nested dialogs.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // A message box on top is answered first (TestSupport.Answering), as a user would.
                if (new List<Form>(OpenForms()).Exists(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) return;
                // The list is copied because user can open or close forms, which changes
                // Application.OpenForms during the loop.
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    if (form is T && form.Visible && !seen.Contains(form))
                    {
                        seen.Add(form);
                        user((T)form);
                        // Only one form is handed over per tick.
                        return;
                    }
                }
            };
            timer.Start();
            // The finally block stops the timer even when action throws or an assert fails.
            try { action(); }
            finally { timer.Stop(); }
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms) yield return form;
        }

        /// <summary>Calls a form's event handler the way its menu item, link or focus change would.</summary>
        static void Handle(object form, string handler, object sender = null)
        {
            // Finds the non-public instance handler by name. When no sender is given, the form
            // itself is the sender.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { sender ?? form, EventArgs.Empty });
        }

        /// <summary>
        /// Lays a print document out page by page onto blank pages, raising its print events as a preview does, and
        /// returns how many pages it drew on. (Mono's preview, and PrintDocument.Print with any print controller,
        /// refuse to run without an installed printer.)
        /// </summary>
        static int LayOut(PrintDocument document)
        {
            // The protected On... methods are raised directly, so the document's handlers run with
            // no printer at all.
            Raise(document, "OnBeginPrint", new PrintEventArgs());
            int drawn = 0;
            PrintPageEventArgs page;
            do
            {
                // Each page is 827 × 1169 units, the A4 size in hundredths of an inch. The margin
                // rectangle leaves 40 on each side: 827 − 80 = 747 and 1169 − 80 = 1089.
                using (Bitmap image = new Bitmap(827, 1169))
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.White);
                    page = new PrintPageEventArgs(graphics, new Rectangle(40, 40, 747, 1089), new Rectangle(0, 0, 827, 1169), null);
                    Raise(document, "OnPrintPage", page);
                    // Only pages with dark pixels count as drawn. The limit of 10 stops a document
                    // that never clears HasMorePages.
                    if (Inked(image)) drawn++;
                }
            } while (page.HasMorePages && drawn < 10);
            Raise(document, "OnEndPrint", new PrintEventArgs());
            return drawn;
        }

        static void Raise(PrintDocument document, string name, EventArgs e)
        {
            typeof(PrintDocument).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new object[] { e });
        }

        static bool Inked(Bitmap image)
        {
            // Every third pixel in each direction is sampled. Any pixel darker than 0.5 brightness
            // counts as ink, so a page cleared to pure white counts as blank.
            for (int x = 0; x < image.Width; x += 3)
                for (int y = 0; y < image.Height; y += 3)
                    if (image.GetPixel(x, y).GetBrightness() < 0.5f) return true;
            return false;
        }

        static string[] Rows(ListView list)
        {
            List<string> rows = new List<string>();
            foreach (ListViewItem item in list.Items)
            {
                List<string> cells = new List<string>();
                // SubItems includes the item's own text as its first cell, so each row reads
                // "first column | second column | ...".
                foreach (ListViewItem.ListViewSubItem cell in item.SubItems) cells.Add(cell.Text);
                rows.Add(string.Join(" | ", cells));
            }
            return rows.ToArray();
        }

        static void Execute(DBCONN db, string sql)
        {
            // The command is shared with the program and may still hold its parameters, so they
            // are cleared before the SQL is set.
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            db.Oledbcomm.ExecuteNonQuery();
        }

        static long Scalar(DBCONN db, string sql)
        {
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            // The result is converted to long. A NULL result, returned as DBNull, makes
            // Convert.ToInt64 throw.
            return Convert.ToInt64(db.Oledbcomm.ExecuteScalar());
        }

        static object[] Row(DBCONN db, string sql)
        {
            DataTable table = new DataTable();
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            // The adapter is pointed at the shared command. Only the first row is returned, and an
            // empty result throws.
            db.Oledbadapter.SelectCommand = db.Oledbcomm;
            db.Oledbadapter.Fill(table);
            return table.Rows[0].ItemArray;
        }
    }
}
