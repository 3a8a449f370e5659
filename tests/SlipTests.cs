/*
 * These tests enter, save, list, reopen, edit and delete trade and payment slips through the same
 * forms and dialogs a user would. The constructor copies config.xml, builds a new office and
 * inserts one partner, two products with barcodes 8801 and 8802, and one expense item, then starts
 * MAIN; Dispose closes it. SaveTrade and SaveOther fill a slip form by picking in MULTISEARCH,
 * scanning barcodes and paying through INPUTAMOUNT, and answer every question with Yes. Results
 * are read back from the main window's list through List and straight from the database through
 * Rows. Raise invokes the protected On* methods of Control, so key presses and clicks reach the
 * forms' handlers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The slips of the 전표 menu, entered in their forms as a user would (partner picked in the search,
    /// products scanned by barcode, payments in the payment dialog), saved with the form's save button,
    /// listed in the main window's list of the day's slips and reopened from it.
    /// </summary>
    public class SlipTests : IDisposable
    {
        readonly DBCONN db;
        readonly MAIN main;

        public SlipTests()
        {
            // Only config.xml is refreshed here; the office itself comes from NewOffice.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"), Path.Combine(Application.StartupPath, "config.xml"), true);
            db = TestSupport.NewOffice();
            // This partner's name 거래처A is what Pick looks for and what the day's list shows.
            Exec("insert into Office(ocode,onames,otype,u_num) values('A01','거래처A',3,0)");
            // With these prices, scanning 8801 twice and 8802 once records 2×1000 + 1×3000 =
            // 5,000, and the slip total of 5,500 is 5,000 plus a tenth.
            Exec("insert into Products(pcode,pname,punit,pstock_price,psale_price,pretail_price,pbacode) values('P1','상품A','EA',1000,1500,2000,'8801')");
            Exec("insert into Products(pcode,pname,punit,pstock_price,psale_price,pretail_price,pbacode) values('P2','상품B','EA',3000,4500,6000,'8802')");
            // The expense item 잡비 is what a cash slip picks in place of a partner.
            Exec("insert into Item(icode,igname,iuname,itype,iuact,irelative) values('I1','비용','잡비',1,1,1)");
            main = TestSupport.Start();
        }

        public void Dispose()
        {
            main.Dispose();
        }

        [Theory]
        [InlineData("매출전표")]
        [InlineData("매입전표")]
        public void A_sales_or_purchase_slip_with_two_product_lines_is_saved_and_listed_for_the_day(string kind)
        {
            INPUTTRADE trade = SaveTrade(kind);

            Assert.True(trade.IsDisposed);
            // Substring(0, 2) turns 매출전표 into 매출, the kind shown in the list's first column.
            Assert.Equal(new[] { kind.Substring(0, 2) + "|거래처A|(없음)|5,500|" }, List());
            // Both kinds record the same two lines: two units at 1000 and one at 3000.
            Assert.Equal(new[] { "1|2|1000", "2|1|3000" }, Rows("select p_num,unit,unit_price from BuySell_products order by num"));
            // The sum of Call equals the total because SaveTrade accepts INPUTAMOUNT with the
            // amount it already shows, which pays the whole 5,500.
            Assert.Equal(new[] { "1|5500|5500" }, Rows("select o_num,total_price,(select sum(call_price) from Call) from BuySell"));
        }

        [Theory]
        [InlineData("수금전표")]
        [InlineData("지급전표")]
        public void A_collection_or_payment_slip_is_saved_and_listed_for_the_day(string kind)
        {
            INPUTOTHER other = SaveOther(kind, "거래처A", "7,000");

            Assert.True(other.IsDisposed);
            Assert.Equal(new[] { kind.Substring(0, 2) + "|거래처A|(없음)|7,000|" }, List());
            // Collections and payments are stored in Supply, and again the cash paid equals the
            // total.
            Assert.Equal(new[] { "1|7000|7000" }, Rows("select o_num,total_price,(select sum(call_price) from Call) from Supply"));
        }

        [Fact]
        public void A_sales_slip_kept_open_by_answering_No_on_closing_stays_the_one_the_menu_opens()
        {
            main.Menu_click("매출전표");
            INPUTTRADE trade = Child<INPUTTRADE>();
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<MULTISEARCH>(search => Pick(search, "거래처A"), () => TestSupport.Click(trade, "Button_search_office"));
            });
            // Answering No to the close question keeps the unsaved slip; the menu must then bring
            // back that same instance rather than open a second one.
            TestSupport.Answering(delegate { trade.Close(); }, DialogResult.No);
            main.Menu_click("매출전표");

            Assert.False(trade.IsDisposed);
            Assert.Same(trade, main.OwnedForms.OfType<INPUTTRADE>().Single());
        }

        [Fact]
        public void A_cash_slip_for_an_expense_item_is_saved_listed_and_reopened_from_the_list()
        {
            SaveOther("입출금전표", "잡비", "3,000");

            // A cash slip shows its item in the first column and (없음) for both partner and
            // employee.
            Assert.Equal(new[] { "잡비|(없음)|(없음)|3,000|" }, List());
            Assert.Equal(new[] { "잡비|3000|3000" }, Rows("select iuname,total_price,(select sum(call_price) from Call) from Inout,Item where Item.num=Inout.i_num"));
            // Reopen returns the newest owned form, which is the slip that the double-click
            // opened.
            INPUTOTHER reopened = (INPUTOTHER)Reopen(0);
            Assert.Equal("입출금전표", reopened.Text);
            Assert.Equal("잡비", ((TextBox)TestSupport.Field(reopened, "Textbox_first")).Text);
            Assert.Equal("3,000", ((Label)TestSupport.Field(reopened, "Label_total_price")).Text);
        }

        [Fact]
        public void A_sales_slip_reopened_from_the_list_keeps_only_its_remaining_line_when_one_is_deleted_and_saved()
        {
            SaveTrade("매출전표");
            INPUTTRADE trade = (INPUTTRADE)Reopen(0);
            ListView lines = (ListView)TestSupport.Field(trade, "Listview");
            Assert.Equal("매출전표수정", trade.Text);
            Assert.Equal(2, lines.Items.Count);
            // The reopened slip brings back its one payment, and the 5,500 total as well.
            Assert.Equal(1, ((ListView)TestSupport.Field(trade, "Listview_acount")).Items.Count);
            Assert.Equal("5,500", ((TextBox)TestSupport.Field(trade, "Textbox_bprice")).Text);

            TestSupport.Answering(delegate
            {
                lines.SelectedItems.Clear();
                // The old selection is cleared first, so only the second line (상품B) is removed.
                lines.Items[1].Selected = true;
                ((MenuItem)TestSupport.Field(trade, "Item_product_del")).PerformClick();
                TestSupport.Click(trade, "Button_save");
            }, DialogResult.Yes);

            Assert.Equal(new[] { "삭제하시겠습니까?" }, TestSupport.Messages);
            // One line is left: 2×1000 = 2,000, shown as 2,200 with the added tenth.
            Assert.Equal(new[] { "매출|거래처A|(없음)|2,200|" }, List());
            Assert.Equal(new[] { "1|2|1000" }, Rows("select p_num,unit,unit_price from BuySell_products"));
        }

        /// <summary>
        /// A sale takes its units from the purchase lots (BuySell_products.remain_unit, first in first out);
        /// saving it again after reopening first gives them back (DBCONN.delete_products_part), here with a
        /// line of 상품B, which was never bought.
        /// </summary>
        [Fact]
        public void Resaving_a_reopened_sale_leaves_the_purchase_lot_it_took_from_as_it_was()
        {
            // A purchase of five 상품A is saved first; the sale then takes two of them, leaving
            // remain_unit 3.
            SaveTrade("매입전표", "8801", "8801", "8801", "8801", "8801");
            SaveTrade("매출전표");
            Assert.Equal(new[] { "3" }, Rows("select remain_unit from BuySell_products where sub_type=7"));

            // Row 1 is the sale, which comes after the purchase in the day's list.
            INPUTTRADE sale = (INPUTTRADE)Reopen(1);
            TestSupport.Answering(delegate { TestSupport.Click(sale, "Button_save"); }, DialogResult.Yes);

            // Still 3 after resaving: the two units were given back and taken again, not taken
            // twice.
            Assert.Equal(new[] { "3" }, Rows("select remain_unit from BuySell_products where sub_type=7"));
        }

        [Fact]
        public void A_sale_deleted_from_the_days_list_gives_its_units_back_and_leaves_no_rows()
        {
            SaveTrade("매입전표", "8801", "8801", "8801", "8801", "8801");
            SaveTrade("매출전표");
            ListView list = (ListView)TestSupport.Field(main, "Listview_main");
            list.Items[1].Selected = true;
            // The Delete key is raised on the day's list, and Yes answers its confirmation.
            TestSupport.Answering(delegate { Raise(list, "OnKeyUp", new KeyEventArgs(Keys.Delete)); }, DialogResult.Yes);

            Assert.Equal(new[] { "매출 전표를 삭제하시겠습니까?" }, TestSupport.Messages);
            Assert.Equal(new[] { "매입|거래처A|(없음)|5,500|" }, List());
            // The purchase lot is back to all five units once the sale is gone.
            Assert.Equal(new[] { "5" }, Rows("select remain_unit from BuySell_products"));
            // Only the purchase's BuySell row and its one Call row remain.
            Assert.Equal(new[] { "1|1" }, Rows("select (select count(*) from BuySell),(select count(*) from Call)"));
        }

        [Fact]
        public void A_collection_reopened_from_the_list_is_saved_with_its_payment_replaced()
        {
            SaveOther("수금전표", "거래처A", "7,000");
            INPUTOTHER other = (INPUTOTHER)Reopen(0);
            ListView payments = (ListView)TestSupport.Field(other, "listView1");
            Assert.Equal("거래처A", ((TextBox)TestSupport.Field(other, "Textbox_first")).Text);
            Assert.Equal(1, payments.Items.Count);

            TestSupport.Answering(delegate
            {
                payments.Items[0].Selected = true;
                ((MenuItem)TestSupport.Field(other, "menuItem11")).PerformClick();
                Pay(other, "Link_cash", "9,000");
                TestSupport.Click(other, "Button_save");
            }, DialogResult.Yes);

            Assert.True(other.IsDisposed);
            Assert.Equal(new[] { "수금|거래처A|(없음)|9,000|" }, List());
            Assert.Equal(new[] { "9000" }, Rows("select call_price from Call"));
            // The same Supply row is updated to 9000, not duplicated.
            Assert.Equal(new[] { "1|9000" }, Rows("select o_num,total_price from Supply"));
        }

        [Fact]
        public void A_cash_slip_without_its_item_is_refused_and_the_item_search_opens()
        {
            main.Menu_click("입출금전표");
            INPUTOTHER other = Child<INPUTOTHER>();
            bool searched = false;
            TestSupport.Answering(delegate
            {
                Pay(other, "Link_cash", "3,000");
                // Saving without an item opens the item search; it is only noted and closed here.
                TestSupport.Dialog<MULTISEARCH>(search => { searched = true; search.Close(); }, () => TestSupport.Click(other, "Button_save"));
            });

            Assert.Equal(new[] { "입출금항목을 선택해야 합니다." }, TestSupport.Messages);
            Assert.True(searched);
            Assert.False(other.IsDisposed);
            // The refused save leaves no slip counted.
            Assert.Equal(0, db.Db_slip_count());
        }

        /// <summary>
        /// Mono draws a print preview only with a printer installed (without one the preview shows "No
        /// printers are installed."), so the statement's pages are laid out here on a bitmap by its own
        /// PrintPage handler.
        /// </summary>
        [Fact]
        public void The_transaction_statement_of_a_saved_slip_is_previewed_with_its_lines_on_one_page()
        {
            SaveTrade("매출전표");
            INPUTTRADE trade = (INPUTTRADE)Reopen(0);
            DataSet data = null;
            int pages = 0;
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<Print_tran>(preview =>
                {
                    data = (DataSet)TestSupport.Field(preview, "printData");
                    // The preview's PrintDocument is laid out on bitmaps by Pages, since a
                    // printer-drawn preview cannot be relied on here.
                    pages = Pages((PrintDocument)TestSupport.Field(preview, "doc"));
                    preview.Close();
                }, () => Raise((Control)TestSupport.Field(trade, "Link_tran1"), "OnClick", EventArgs.Empty));
            });

            // Rows with an empty 상품명 are skipped, so only the two product lines are compared.
            Assert.Equal(new[] { "상품A", "상품B" }, data.Tables["datas"].Rows.Cast<DataRow>().Select(r => r["상품명"].ToString()).Where(n => n != ""));
            Assert.Equal(1, pages);
        }

        [Fact]
        public void A_part_payment_on_a_sales_slip_shows_the_partner_s_receivable_with_the_rest_at_once()
        {
            main.Menu_click("매출전표");
            INPUTTRADE trade = Child<INPUTTRADE>();
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<MULTISEARCH>(search => Pick(search, "거래처A"), () => TestSupport.Click(trade, "Button_search_office"));
                foreach (string barcode in new[] { "8801", "8801", "8802" })
                {
                    TextBox box = (TextBox)TestSupport.Field(trade, "Textbox_pbacode");
                    box.Text = barcode;
                    Raise(box, "OnKeyUp", new KeyEventArgs(Keys.Return));
                }
                TestSupport.Dialog<INPUTAMOUNT>(amount =>
                {
                    ((TextBox)TestSupport.Field(amount, "Textbox_price")).Text = "1,500";
                    TestSupport.Click(amount, "Button_ok");
                }, () => TestSupport.Click(trade, "Button_cash"));
            });

            // The 1,500 paid leaves 5,500 − 1,500 = 4,000 owed, shown at once without saving.
            Assert.Equal("4,000원", ((TextBox)TestSupport.Field(trade, "Textbox_adabt")).Text);
            trade.Dispose();
        }

        [Fact]
        public void The_statement_preview_s_print_button_sends_its_page_to_the_printer()
        {
            SaveTrade("매출전표");
            INPUTTRADE trade = (INPUTTRADE)Reopen(0);
            // Printed pages are expected as new files in the PDF folder under the user's profile;
            // the current count is taken first.
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            int printed = Directory.Exists(output) ? Directory.GetFiles(output).Length : 0;
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<Print_tran>(preview =>
                {
                    // The print dialog that opens from the preview is accepted through its
                    // AcceptButton.
                    TestSupport.Dialog<Form>(print => ((Button)print.AcceptButton).PerformClick(), () => TestSupport.Click(preview, "Button_print"), "DialogForm");
                    preview.Close();
                }, () => Raise((Control)TestSupport.Field(trade, "Link_tran1"), "OnClick", EventArgs.Empty));
            });

            // The file can appear after the click returns, so this waits up to 60 × 500 ms = 30
            // seconds for the count to grow.
            for (int i = 0; i < 60 && (!Directory.Exists(output) || Directory.GetFiles(output).Length == printed); i++) System.Threading.Thread.Sleep(500);
            Assert.Equal(printed + 1, Directory.GetFiles(output).Length);
        }

        [Fact]
        public void The_trial_takes_a_hundredth_slip_and_then_refuses_a_new_one_with_the_limit_notice()
        {
            // 99 Appear rows, with atype cycling 1 to 5 by i % 5 + 1, bring the slip count to 99;
            // the collection below makes 100.
            for (int i = 0; i < 99; i++) Exec("insert into Appear(adate,atype) values('2020-01-01'," + (i % 5 + 1) + ")");
            SaveOther("수금전표", "거래처A", "7,000");
            bool limit = false;
            TestSupport.Dialog<SAIMESSAGE>(notice =>
            {
                // The notice's Label_text must be visible when the 101st slip is refused.
                limit = ((Label)TestSupport.Field(notice, "Label_text")).Visible;
                TestSupport.Click(notice, "Btn_left");
            }, () => main.Menu_click("매출전표"));

            Assert.Equal(100, db.Db_slip_count());
            Assert.True(limit);
            // No owned form is left, so the refused menu click opened no slip form.
            Assert.Empty(main.OwnedForms);
        }

        /// <summary>Opens kind from the menu, picks 거래처A, scans the barcodes (상품A twice and 상품B once unless told), pays the rest in cash and saves.</summary>
        INPUTTRADE SaveTrade(string kind, params string[] barcodes)
        {
            // Child takes the newest INPUTTRADE, so this is the form the menu click just opened.
            main.Menu_click(kind);
            INPUTTRADE trade = Child<INPUTTRADE>();
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<MULTISEARCH>(search => Pick(search, "거래처A"), () => TestSupport.Click(trade, "Button_search_office"));
                // With no barcodes given, the default three scans give the two lines used by most
                // tests.
                foreach (string barcode in barcodes.Length > 0 ? barcodes : new[] { "8801", "8801", "8802" })
                {
                    TextBox box = (TextBox)TestSupport.Field(trade, "Textbox_pbacode");
                    box.Text = barcode;
                    // Enter released in the barcode box is what adds the scanned product to the
                    // slip.
                    Raise(box, "OnKeyUp", new KeyEventArgs(Keys.Return));
                }
                // OK is clicked without typing an amount, so the payment is whatever INPUTAMOUNT
                // shows; the tests above show this is the full total.
                TestSupport.Dialog<INPUTAMOUNT>(amount => TestSupport.Click(amount, "Button_ok"), () => TestSupport.Click(trade, "Button_cash"));
                TestSupport.Click(trade, "Button_save");
            }, DialogResult.Yes);
            return trade;
        }

        /// <summary>Opens kind from the menu, picks the partner (or the item of a cash slip), pays price in cash and saves.</summary>
        INPUTOTHER SaveOther(string kind, string pick, string price)
        {
            main.Menu_click(kind);
            INPUTOTHER other = Child<INPUTOTHER>();
            TestSupport.Answering(delegate
            {
                // button1 opens the search for a partner, or for an item on a cash slip.
                TestSupport.Dialog<MULTISEARCH>(search => Pick(search, pick), () => TestSupport.Click(other, "button1"));
                Pay(other, "Link_cash", price);
                TestSupport.Click(other, "Button_save");
            }, DialogResult.Yes);
            return other;
        }

        static void Pay(Form form, string link, string price)
        {
            TestSupport.Dialog<INPUTAMOUNT>(amount =>
            {
                ((TextBox)TestSupport.Field(amount, "Textbox_price")).Text = price;
                TestSupport.Click(amount, "Button_ok");
            }, () => Raise((Control)TestSupport.Field(form, link), "OnClick", EventArgs.Empty));
        }

        /// <summary>Double-clicks the row-th slip of the main window's list; returns the form it opens.</summary>
        Form Reopen(int row)
        {
            ListView list = (ListView)TestSupport.Field(main, "Listview_main");
            list.Items[row].Selected = true;
            Raise(list, "OnDoubleClick", EventArgs.Empty);
            // This relies on the double-click adding the newest owned form.
            return main.OwnedForms.Last();
        }

        T Child<T>() where T : Form
        {
            // Last picks the newest of several open forms of the same type.
            return main.OwnedForms.OfType<T>().Last();
        }

        /// <summary>The main window's list of the day's slips: kind|partner|employee|amount|memo.</summary>
        string[] List()
        {
            return ((ListView)TestSupport.Field(main, "Listview_main")).Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>In a search dialog, double-clicks the row showing text.</summary>
        static void Pick(MULTISEARCH search, string text)
        {
            ListView list = (ListView)TestSupport.Field(search, "Listview_result");
            // First throws if no row shows the text, so a missing partner or item fails the test
            // here.
            list.Items.Cast<ListViewItem>().First(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == text)).Selected = true;
            Raise(list, "OnDoubleClick", EventArgs.Empty);
        }

        /// <summary>Raises a control's event (OnKeyUp, OnClick, OnDoubleClick …) as the user's key or mouse would.</summary>
        static void Raise(Control control, string on, EventArgs e)
        {
            // The method must be a non-public instance method declared on Control and named
            // exactly; any other name makes GetMethod return null and Invoke fail.
            typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>The pages a print document's PrintPage handler lays out, drawn on A4 bitmaps.</summary>
        static int Pages(PrintDocument doc)
        {
            MethodInfo print_page = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            int pages = 0;
            PrintPageEventArgs e;
            do
            {
                // 827×1169 is A4 at 100 pixels per inch; a 100-pixel margin on each side leaves
                // the 627×969 margin box below.
                using (Bitmap paper = new Bitmap(827, 1169))
                using (Graphics g = Graphics.FromImage(paper))
                {
                    e = new PrintPageEventArgs(g, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), doc.DefaultPageSettings);
                    print_page.Invoke(doc, new object[] { e });
                    pages++;
                }
            } while (e.HasMorePages && pages < 10);
            return pages;
        }

        void Exec(string sql)
        {
            // Exec and Rows share the program's command object, so old parameters are cleared each
            // time.
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            db.Oledbcomm.ExecuteNonQuery();
        }

        string[] Rows(string sql)
        {
            DataTable table = new DataTable();
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            db.Oledbadapter.SelectCommand = db.Oledbcomm;
            db.Oledbadapter.Fill(table);
            // Each row's values are joined with "|" as text, so 5500 is compared as "5500" and not
            // with grouping.
            return table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }
    }
}
