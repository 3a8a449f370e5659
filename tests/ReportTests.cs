/*
 * Builds one small office through the program's own slip forms, then checks what its reports,
 * ledgers, statistics pages, print preview and Excel export show for that office. Office creates a
 * fresh database and starts MAIN. It inserts partners, a product, a bank account and an expense
 * item through DBCONN. Trade and Other then drive the slip and amount windows through their
 * private handlers, reached by reflection. Report and Open start a report from MAIN's menu and
 * fetch its window from MAIN's form table; Search sets the period and clicks search. Row, Cell,
 * Line and Lines read the result out of a ListView, and Dialogs answers any modal windows an
 * action opens.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The reports (DIAGRAM, ALLSTATUS, DAILY2, DAILYDETAIL) opened from MAIN's menu on an office whose slips
    /// were entered through the slip forms: a purchase from 다라유통 ten days ago; five days ago a sale to
    /// 가나상사 paid partly in cash, its collection by bank and by bill, and a cash expense; today a sale to
    /// 다라유통.
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// The slip dates are counted back from today, so a period ending today takes in every
        /// slip. With day1 ten days back and day2 five days back, a search from day1 to day2 leaves
        /// out today's sale to B01.
        /// </summary>
        static readonly DateTime day1 = DateTime.Today.AddDays(-10);
        static readonly DateTime day2 = DateTime.Today.AddDays(-5);

        /// <summary>
        /// The reports read their columns from config.xml and their subtotals from config_sum.xml beside the
        /// program, and write them back when closed or printed: each test starts from, and leaves, the shipped ones.
        /// </summary>
        public ReportTests()
        {
            // xUnit builds a new instance for each test, so this copy runs before every test, and
            // Dispose runs the same copy after it.
            Settings();
        }

        public void Dispose()
        {
            Settings();
        }

        /// <summary>
        /// Copies each file from the test output folder over the one in the program's startup
        /// folder. A file missing from the output folder is skipped, and whatever copy is already
        /// in the startup folder stays.
        /// </summary>
        static void Settings()
        {
            foreach (string file in new string[] { "config.xml", "config_sum.xml" })
            {
                string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (File.Exists(from)) File.Copy(from, Path.Combine(Application.StartupPath, file), true);
            }
        }

        /// <summary>
        /// The sale to A01 is 3 at 1,500, which is 4,500 plus 450 tax, giving the 4,950 total. Its
        /// profit is 4,950 minus the cost of 3 at 1,000, which is 1,950. Today's sale to B01 lies
        /// after day2, so B01 has no row.
        /// </summary>
        [Fact]
        public void Sales_reports_list_the_sales_of_the_chosen_dates_by_partner()
        {
            MAIN main = Office();
            DIAGRAM statement = Report(main, "매출명세서", day1, day2);
            Assert.Equal("4,950", Cell(statement, "가나상사", "합계"));
            Assert.Equal("3", Cell(statement, "가나상사", "수량"));
            Assert.Null(Row(statement, "다라유통"));
            DIAGRAM partners = Report(main, "거래처별매출현황", day1, day2);
            Assert.Equal("4,950", Cell(partners, "가나상사", "매출합계"));
            Assert.Equal("1,950", Cell(partners, "가나상사", "매출이익"));
            Assert.Null(Row(partners, "다라유통"));
            main.Dispose();
        }

        [Fact]
        public void The_daily_sales_and_purchase_book_filtered_to_a_partner_lists_only_its_slips()
        {
            MAIN main = Office();
            // Pick must run before Search so the book's condition box holds the chosen partner
            // when the search is made.
            DIAGRAM book = Open(main, "매입매출장_일별");
            Pick(book, "가나");
            Search(book, day1, DateTime.Today);
            Assert.NotNull(Row(book, "가나상사"));
            Assert.Null(Row(book, "다라유통"));
            main.Dispose();
        }

        [Fact]
        public void Purchase_statement_lists_the_purchases_of_the_period()
        {
            MAIN main = Office();
            // The purchase from B01 is 10 at 1,000, which is 10,000 plus 1,000 tax, giving 11,000.
            DIAGRAM statement = Report(main, "매입명세서", day1, DateTime.Today);
            Assert.Equal("볼펜", Cell(statement, "다라유통", "상품명"));
            Assert.Equal("10", Cell(statement, "다라유통", "수량"));
            Assert.Equal("11,000", Cell(statement, "다라유통", "합계"));
            Assert.Null(Row(statement, "가나상사"));
            main.Dispose();
        }

        [Fact]
        public void Partner_ledgers_search_only_once_a_partner_is_picked_and_show_its_running_balance()
        {
            MAIN main = Office();
            DIAGRAM ledger = Open(main, "거래처원장");
            // The search button stays disabled until Pick has chosen a partner.
            Assert.False(((Button)TestSupport.Field(ledger, "Button_1_search")).Enabled);
            Pick(ledger, "가나");
            Search(ledger, day1, DateTime.Today);
            // A01's running balance is worked out this way. The sale of 4,950 less the 2,000 paid
            // in cash leaves 2,950. The collection of 1,000 by bank and 500 by bill then leaves
            // 1,450.
            Assert.Equal("4,950", Cell(ledger, "상품판매", "매출"));
            Assert.Equal("2,950", Cell(ledger, "상품판매", "잔액"));
            Assert.Equal("1,450", Cell(ledger, "외상대수금", "잔액"));
            Assert.Equal("0", Cell(ledger, "(누계)", "매입"));
            DIAGRAM sales = Open(main, "매출처원장_A");
            Pick(sales, "가나");
            Search(sales, day1, DateTime.Today);
            string[] sale = Row(sales, "상품판매");
            // In the second ledger layout, the sale row holds its amount, payment and balance in
            // cells 2, 3 and 4. The product line under it holds 3 × 1,500 = 4,500 before tax in
            // cell 2.
            Assert.Equal(new string[] { "4,950", "2,000", "2,950" }, new string[] { sale[2], sale[3], sale[4] });
            Assert.Equal("4,500", Row(sales, ">>> 볼펜, , , 3EA, 1500원")[2]);
            Assert.Equal("1,450", Row(sales, "외상대금 수금액")[4]);
            // Each value the ledger lists stands under a column title of its own.
            Assert.Equal(sale.Length, ((ListView)TestSupport.Field(sales, "Listview")).Columns.Count);
            main.Dispose();
        }

        [Fact]
        public void Stock_reports_show_the_quantities_in_and_out_with_their_partners()
        {
            MAIN main = Office();
            // The pen stock is 10 bought on day1 less 3 sold to A01 and 2 sold to B01, which
            // leaves 5.
            DIAGRAM stock = Report(main, "재고현황", day1, DateTime.Today);
            Assert.Equal("10", Cell(stock, "볼펜", "입고수량"));
            Assert.Equal("5", Cell(stock, "볼펜", "출고수량"));
            Assert.Equal("5", Cell(stock, "볼펜", "재고수량"));
            DIAGRAM moves = Report(main, "입출고명세서", day1, DateTime.Today);
            Assert.Equal("10", Cell(moves, "다라유통", "입고수량"));
            Assert.Equal("3", Cell(moves, "가나상사", "출고수량"));
            main.Dispose();
        }

        [Fact]
        public void Money_reports_show_collections_cash_and_the_bank_account()
        {
            MAIN main = Office();
            // The three collection rows match the cash paid with the sale and the bank and bill
            // payments entered in Office. The remark on the bank row joins the account's bank name
            // and number with a comma.
            DIAGRAM collections = Report(main, "수금명세서", day1, day2);
            Assert.Equal("2,000", Cell(collections, "현금입금", "금액"));
            Assert.Equal("1,000", Cell(collections, "은행으로 수금", "금액"));
            Assert.Equal("국민은행,111-22", Cell(collections, "은행으로 수금", "비고"));
            Assert.Equal("500", Cell(collections, "어음수취", "금액"));
            DIAGRAM cash = Report(main, "현금명세서", day1, day2);
            // Cash goes in by 2,000 with the sale and out by 3,000 for the expense item, so the
            // running balance ends at -1,000. The row labels keep their two leading spaces,
            // because Line matches whole cell text exactly.
            Assert.Equal("2,000", Cell(cash, "  상품판매대금 받음(가나상사)", "입금"));
            Assert.Equal("3,000", Cell(cash, "  기타입출금(잡비)", "출금"));
            Assert.Equal("-1,000", Cell(cash, "  기타입출금(잡비)", "잔액"));
            DIAGRAM bank = Open(main, "은행계좌명세서");
            Pick(bank, "국민");
            Search(bank, day1, day2);
            Assert.Equal("1,000", Cell(bank, "은행으로 수금", "입금"));
            Assert.Equal("가나상사,", Cell(bank, "은행으로 수금", "비고"));
            main.Dispose();
        }

        [Fact]
        public void Bill_maturity_report_lists_the_received_bill_by_its_due_date()
        {
            MAIN main = Office();
            // The bill entered in Office falls due 20 days from today, which lies inside this
            // 30-day period.
            DIAGRAM bills = Report(main, "어음만기일명세서", DateTime.Today, DateTime.Today.AddDays(30));
            Assert.Equal(DateTime.Today.AddDays(20).ToString("yyyy-MM-dd"), Cell(bills, "가123", "만기일"));
            Assert.Equal("500", Cell(bills, "가123", "금액"));
            Assert.Equal("가나상사", Cell(bills, "가123", "거래처명"));
            Assert.Equal("미결", Cell(bills, "가123", "상태"));
            main.Dispose();
        }

        [Fact]
        public void Expense_report_lists_the_in_out_slips_by_item()
        {
            MAIN main = Office();
            DIAGRAM expenses = Report(main, "비용수익명세서", day1, day2);
            Assert.Equal("비용", Cell(expenses, "잡비", "그룹명"));
            Assert.Equal("3,000", Cell(expenses, "잡비", "비용"));
            main.Dispose();
        }

        [Fact]
        public void A_linked_sales_statement_opens_filtered_to_the_partner()
        {
            MAIN main = Office();
            // The last argument passes the partner's code and name joined by a comma. The linked
            // report is found among MAIN's owned forms by its window title.
            main.diagram_show_link("매출명세서", "", "가나상사", "A01,가나상사");
            DIAGRAM linked = (DIAGRAM)Array.Find(main.OwnedForms, form => form.Text == "매출명세서");
            Assert.Equal("4,950", Cell(linked, "가나상사", "합계"));
            Assert.Null(Row(linked, "다라유통"));
            main.Dispose();
        }

        [Fact]
        public void A_linked_bill_maturity_report_reaches_the_bills_due_date()
        {
            MAIN main = Office();
            DateTime due = DateTime.Today.AddDays(20);
            // The second argument joins the due date, in the yyyy-MM-dd form, with a bill kind.
            // The test then checks that the report's end date lands on that date.
            main.diagram_show_link("어음만기일명세서", due.ToString("yyyy-MM-dd") + ",받을어음", "가나상사", "A01,가나상사");
            DIAGRAM linked = (DIAGRAM)Array.Find(main.OwnedForms, form => form.Text == "어음만기일명세서");
            Assert.Equal(due, ((DateTimePicker)TestSupport.Field(linked, "Datetime_end")).Value.Date);
            Assert.Equal("500", Cell(linked, "가123", "금액"));
            Assert.Equal(due.ToString("yyyy-MM-dd"), Cell(linked, "가123", "만기일"));
            main.Dispose();
        }

        [Fact]
        public void The_start_s_bill_alert_lists_a_bill_due_today_and_opens_the_maturity_report_with_it()
        {
            MAIN main = Office();
            DBCONN db = (DBCONN)TestSupport.Field(main, "Dbconn");
            db.Oledbcomm.Parameters.Clear();
            // Before the alert is built, today's date is written into call_option of the call_type
            // 21 row, through the same command object the program uses.
            db.Oledbcomm.CommandText = "update Call set call_option=? where call_type=21";
            db.Oledbcomm.Parameters.AddWithValue("?", DateTime.Today.ToString("yyyy-MM-dd"));
            db.Oledbcomm.ExecuteNonQuery();

            // After that update, the alert counts exactly the one bill entered in Office.
            BillAlert alert = new BillAlert(main, "", db);
            Assert.Equal(1, alert.count);
            alert.Show(main);
            ListView bills = (ListView)TestSupport.Field(alert, "Listview_bill");
            // The double-click handler acts on the selected row, so the bill row is selected
            // first. The handler is then invoked directly, because no real mouse event is raised.
            bills.Items[0].Selected = true;
            Call(alert, "Listview_bill_DoubleClick", alert, EventArgs.Empty);
            DIAGRAM linked = (DIAGRAM)Array.Find(main.OwnedForms, form => form.Text == "어음만기일명세서");
            Assert.Equal("500", Cell(linked, "가123", "금액"));
            alert.Dispose();
            main.Dispose();
        }

        [Fact]
        public void The_outstanding_summary_counts_a_side_without_slips_as_nothing_and_a_row_opens_the_partner_s_ledger()
        {
            MAIN main = Office();
            // A01 has no purchase slips, so its payable shows as 0. B01 is owed 4,400 for today's
            // sale of 2 × 2,000 plus tax and is owed to for 11,000. That gives 4,400 - 11,000 =
            // -6,600 as the offset amount.
            DIAGRAM summary = Report(main, "미수미지급집계표", DateTime.Today, DateTime.Today);
            Assert.Equal(new[] { "1,450|0|1,450", "4,400|11,000|-6,600" },
                new[] { "가나상사", "다라유통" }.Select(partner => Cell(summary, partner, "미수액") + "|" + Cell(summary, partner, "미지급액") + "|" + Cell(summary, partner, "상계액")));

            ListView list = (ListView)TestSupport.Field(summary, "Listview");
            // The second row belongs to B01. Double-clicking it opens the partner ledger with
            // B01's name in its condition box.
            list.Items[1].Selected = true;
            Call(summary, "Listview_DoubleClick", summary, EventArgs.Empty);
            DIAGRAM ledger = (DIAGRAM)Array.Find(main.OwnedForms, form => form.Text == "거래처원장");
            Assert.Equal("다라유통", ((TextBox)TestSupport.Field(ledger, "Textbox_11")).Text);
            main.Dispose();
        }

        [Fact]
        public void The_item_stock_statement_and_the_detailed_sales_summary_total_each_product_apart()
        {
            // In the item statement, lines whose date cell is empty begin with '|' and are
            // dropped. The stock value then runs 10 × 1,000 = 10,000, 7,000 and 5,000 for the pen,
            // and 5 × 2,000 = 10,000 and 6,000 for the notebook. For the summary, the pen sold 3 ×
            // 1,500 + 2 × 2,000 = 8,500, which is 9,350 with tax. The notebook sold 2 × 2,500 =
            // 5,000, which is 5,500 with tax.
            MAIN main = NotebookBoughtAndSold("2000", "2500");

            // 볼펜: 10 in at 1,000, then 3 and 2 out; 공책: 5 in at 2,000, then 2 out.
            Assert.Equal(new[] { "10,000", "7,000", "5,000", "10,000", "6,000" },
                Lines(Report(main, "품목별입출고명세서", day1, DateTime.Today), "일자", "재고금액").Where(line => !line.StartsWith("|")).Select(line => line.Split('|')[1]));
            Assert.Equal(new[] { "(규격합계:)|9,350", "(규격합계:)|5,500" },
                Lines(Report(main, "상품별매출집계표_상세", day1, DateTime.Today), "거래처명", "매출합계").Where(line => line.StartsWith("(규격합계")));
            main.Dispose();
        }

        [Fact]
        public void The_product_summaries_list_a_product_bought_and_sold_free_of_charge()
        {
            // With a price of 0, the product summaries must still list the quantities, 5 bought
            // and 2 sold.
            MAIN main = NotebookBoughtAndSold("0", "0");

            Assert.Equal("5", Cell(Report(main, "상품별매입집계표", day1, day2), "공책", "수량"));
            Assert.Equal("2", Cell(Report(main, "상품별매출집계표", day1, day2), "공책", "수량"));
            main.Dispose();
        }

        /// <summary>The office with 공책 (P002) added: 5 bought from 다라유통 on day1 at buy, 2 sold to 가나상사 on day2 at sale.</summary>
        static MAIN NotebookBoughtAndSold(string buy, string sale)
        {
            MAIN main = Office();
            DBCONN db = (DBCONN)TestSupport.Field(main, "Dbconn");
            // The product code is passed twice, first and last, in the same positions as P001 in
            // Office.
            Assert.True(db.Db_product_input(new string[] { "P002", "공책", "0", "", "", "EA", "2000", "2500", "0", "0", "", "1", DateTime.Today.ToString("yyyy-MM-dd"), "", "0", "0", "0", "0", "1", "0", "P002" }, -1));
            Trade(main, day1, "매입전표", "B01", "5", buy, null, "2", "공책", "P002");
            Trade(main, day2, "매출전표", "A01", "2", sale, null, "2", "공책", "P002");
            return main;
        }

        /// <summary>The report's rows, the cells under the titles joined by '|'.</summary>
        static string[] Lines(DIAGRAM report, params string[] titles)
        {
            ListView list = (ListView)TestSupport.Field(report, "Listview");
            // Each title is looked up by exact header text. First throws if a title is missing, so
            // a renamed column fails the test here.
            int[] at = titles.Select(title => list.Columns.Cast<ColumnHeader>().First(header => header.Text == title).Index).ToArray();
            // The cells are read by the header's index, in the order the titles were given.
            return list.Items.Cast<ListViewItem>().Select(item => string.Join("|", at.Select(i => item.SubItems[i].Text))).ToArray();
        }

        [Fact]
        public void Unticking_a_subtotal_hides_its_rows_and_stays_hidden_when_the_report_is_opened_again()
        {
            MAIN main = Office();
            DIAGRAM report = Report(main, "매출명세서", day1, DateTime.Today);
            // The daily subtotal row carries day2's date in its label. It exists before the
            // subtotal is unticked.
            Assert.NotNull(Row(report, "(일계:" + day2.ToString("yyyy-MM-dd") + ")"));
            foreach (MenuItem item in ((MenuItem)TestSupport.Field(report, "Context_sum")).MenuItems)
            {
                // Clicking the menu item toggles that subtotal off and refreshes the list. The
                // cumulative row stays, because only the daily subtotal was unticked.
                if (item.Text == "일계") item.PerformClick();
            }
            Assert.Null(Row(report, "(일계:" + day2.ToString("yyyy-MM-dd") + ")"));
            Assert.NotNull(Row(report, "(누계)"));
            // Closing the report writes its subtotal choice back to config_sum.xml. The fresh
            // report opened next reads that choice back.
            report.Close();
            DIAGRAM again = Report(main, "매출명세서", day1, DateTime.Today);
            Assert.Null(Row(again, "(일계:" + day2.ToString("yyyy-MM-dd") + ")"));
            Assert.Equal("4,950", Cell(again, "가나상사", "합계"));
            main.Dispose();
        }

        [Fact]
        public void Print_preview_gets_the_listed_rows_and_lays_them_out_on_a_page()
        {
            MAIN main = Office();
            DIAGRAM report = Report(main, "거래처별매출현황", day1, DateTime.Today);
            DataTable rows = null;
            int pages = 0;
            int laid = 0;
            // The preview click opens the print window modally, so the handler below runs from the
            // Dialogs timer while that window is up.
            Dialogs(delegate { ((MenuItem)TestSupport.Field(report, "item_preview")).PerformClick(); }, delegate (Form form)
            {
                if (!(form is Print_allist)) return;
                // The timer may tick several times before the form closes, so the pages are drawn
                // only on the first tick.
                if (rows == null)
                {
                    rows = ((DataSet)TestSupport.Field(form, "printData")).Tables["final"];
                    // What a print controller does for each page, drawn on a bitmap: Mono previews only on a printer.
                    PrintDocument doc = (PrintDocument)TestSupport.Field(form, "doc");
                    PrintPageEventArgs page;
                    do
                    {
                        // The sizes are an A4 page in hundredths of an inch, 827 × 1169, drawn
                        // with one-inch margins. The bitmap stands in for the printer surface.
                        page = new PrintPageEventArgs(Graphics.FromImage(new Bitmap(827, 1169)), new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), new PageSettings());
                        // OnPrintPage is protected, so it is called through reflection. It raises
                        // the print window's PrintPage handler, just as a print controller would.
                        typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(doc, new object[] { page });
                        pages++;
                    } while (page.HasMorePages && pages < 10);
                    // row_now is read after drawing to see how many data rows the page handler
                    // laid out.
                    laid = (int)TestSupport.Field(form, "row_now");
                }
                form.Close();
            });
            Assert.NotNull(rows);
            DataRow row = rows.Select("header2='가나상사'")[0];
            Assert.Equal("4,950", row["header7"]);
            // The print data holds three rows, and all three fit on a single page.
            Assert.Equal(3, rows.Rows.Count);
            Assert.Equal(1, pages);
            Assert.Equal(3, laid);
            main.Dispose();
        }

        [Fact]
        public void Excel_export_writes_the_listed_rows_to_the_chosen_xls_file()
        {
            MAIN main = Office();
            DIAGRAM report = Report(main, "거래처별매출현황", day1, day2);
            // A unique file name in the temp folder keeps one run from reading another run's
            // workbook.
            string path = Path.Combine(Path.GetTempPath(), "report_" + Guid.NewGuid().ToString("N") + ".xls");
            List<string> messages = Dialogs(delegate { ((MenuItem)TestSupport.Field(report, "item_excel")).PerformClick(); }, delegate (Form form)
            {
                // Only the save dialog is handled here. Its owning file dialog is reached through
                // the form's owner field, and then the private file name box and save button of
                // FileDialog are used to choose the path and confirm.
                if (form.GetType().Name != "DialogForm") return;
                object dialog = TestSupport.Field(form, "owner");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            });
            // The message box text that the Dialogs timer collected must report the save and the
            // file's location.
            Assert.Contains("저장되었습니다.\n위치:" + path, messages);
            List<string> sheet = new List<string>();
            using (FileStream file = File.OpenRead(path))
            {
                // NPOI walks only the rows and cells that were written, and each cell is turned
                // into its text.
                foreach (NPOI.SS.UserModel.IRow line in new NPOI.HSSF.UserModel.HSSFWorkbook(file).GetSheetAt(0))
                {
                    List<string> cells = new List<string>();
                    foreach (NPOI.SS.UserModel.ICell cell in line) cells.Add(cell.ToString());
                    sheet.Add(string.Join("|", cells));
                }
            }
            File.Delete(path);
            Assert.StartsWith("거래처코드|거래처명|", sheet[0]);
            // Amounts reach the sheet as plain numbers, so the sale total shows as 4950 with no
            // thousands separator.
            Assert.Contains(sheet, line => line.StartsWith("A01|가나상사|") && line.Contains("|4950|"));
            main.Dispose();
        }

        [Fact]
        public void Period_statistics_show_the_figures_of_the_picked_day()
        {
            MAIN main = Office();
            // The statistics window is not a DIAGRAM. It is fetched from MAIN's form table with
            // Child, and its own controls are used.
            main.Menu_click("기간별통계분석");
            Form status = Child(main, "기간별통계분석");
            ((DateTimePicker)TestSupport.Field(status, "dateTimePicker1")).Value = day2;
            TestSupport.Click(status, "Button_ok");
            ListView day = (ListView)TestSupport.Field(status, "Listview_day");
            // On day2, the figures in cell 3 come to these. Sales are 4,950, with 2,000 collected
            // at the sale. Cash is 2,000 - 3,000 = -1,000 and the bank holds 1,000. The in/out
            // slip paid out 3,000.
            Assert.Equal("4,950", Line(day, "매출액")[3]);
            Assert.Equal("0", Line(day, "매출액")[2]);
            Assert.Equal("2,000", Line(day, "매출시 수금액")[3]);
            Assert.Equal("-1,000", Line(day, "현금")[3]);
            Assert.Equal("1,000", Line(day, "은행계좌")[3]);
            Assert.Equal("3,000", Line(day, "입출금 출금")[3]);
            main.Dispose();
        }

        [Fact]
        public void Period_statistics_of_a_day_without_cash_show_no_cash_movement()
        {
            MAIN main = Office();
            main.Menu_click("기간별통계분석");
            Form status = Child(main, "기간별통계분석");
            ((DateTimePicker)TestSupport.Field(status, "dateTimePicker1")).Value = DateTime.Today;
            TestSupport.Click(status, "Button_ok");
            // Today's only slip is B01's sale with no payment, so the cash row reads 0.
            Assert.Equal("0", Line((ListView)TestSupport.Field(status, "Listview_day"), "현금")[3]);
            main.Dispose();
        }

        [Fact]
        public void Daily_report_shows_the_days_sales_collections_and_bank_balance()
        {
            MAIN main = Office();
            main.Menu_click("일계표");
            // Page reads the HTML the daily report writes and flattens it. Each phrase below is
            // matched as adjacent '|'-separated cells.
            string page = Page(Child(main, "일계표"), day2);
            Assert.Contains("[금일영업현황]", page);
            Assert.Contains("매출액|4,950|", page);
            Assert.Contains("매출이익|1,950|", page);
            Assert.Contains("국민은행  111-22|1,000|0|1,000|", page);
            main.Dispose();
        }

        [Fact]
        public void Daily_detail_lists_each_partners_sales_and_collections_of_the_day()
        {
            MAIN main = Office();
            main.Menu_click("일계표_상세");
            string page = Page(Child(main, "일계표_상세"), day2);
            // A01's sale of 4,950 has 2,000 settled and 2,950 open. B01 is absent, because its
            // only sale is today's, not day2's.
            Assert.Contains("[매출현황]|거래처명|매출금액|결제액|미결제액|비고|가나상사|4,950|2,000|2,950|", page);
            Assert.Contains("[기타출금현황]|항목명|금액|비고|잡비|3,000|", page);
            Assert.DoesNotContain("다라유통", page);
            main.Dispose();
        }

        /// <summary>Starts the program on a new office and enters the partners, product, account and slips.</summary>
        static MAIN Office()
        {
            // NewOffice prepares the empty database first, so Start opens the program on an office
            // with no records.
            TestSupport.NewOffice();
            MAIN main = TestSupport.Start();
            DBCONN db = (DBCONN)TestSupport.Field(main, "Dbconn");
            Assert.True(db.Db_office_input("A01", "3", "", "", "", "", "", "", "", "가나상사", "가나상사", "", "0", "0", -1, "", "", "", "", "", "", "", "", "", "A01", "", "", ""));
            Assert.True(db.Db_office_input("B01", "3", "", "", "", "", "", "", "", "다라유통", "다라유통", "", "0", "0", -1, "", "", "", "", "", "", "", "", "", "B01", "", "", ""));
            Assert.True(db.Db_product_input(new string[] { "P001", "볼펜", "0", "", "", "EA", "1000", "1500", "0", "0", "", "1", DateTime.Today.ToString("yyyy-MM-dd"), "", "0", "0", "0", "0", "1", "0", "P001" }, -1));
            Assert.True(db.Db_bank_input("K1", "국민은행", "111-22", "", true, -1, "", "", ""));
            Assert.True(db.Db_item_input("I1", "비용", "잡비", "1", "1", "1", -1, ""));
            // The slips are entered in date order: the purchase first, so the pen is in stock
            // before the sales. Only the day2 sale is paid in part, with 2,000 in cash.
            Trade(main, day1, "매입전표", "B01", "10", "1000", null);
            Trade(main, day2, "매출전표", "A01", "3", "1500", "2000");
            Trade(main, DateTime.Today, "매출전표", "B01", "2", "2000", null);
            // The bank and bill amount windows are filled in before the collection slip is built.
            // Other then confirms each one and adds it to the slip.
            INPUTAMOUNT bank = Amount(main, "bank", "수금", "1000");
            ((ComboBox)TestSupport.Field(bank, "Combobox_in")).SelectedIndex = 0;
            INPUTAMOUNT bill = Amount(main, "bill", "수금", "500");
            ((TextBox)TestSupport.Field(bill, "Textbox_bnumber")).Text = "가123";
            ((DateTimePicker)TestSupport.Field(bill, "Date_end")).Value = DateTime.Today.AddDays(20);
            Other(main, day2, "수금전표", "가나", bank, bill);
            // The expense is an in/out slip for 3,000 in cash, booked against the expense item
            // picked in Other.
            INPUTAMOUNT cost = Amount(main, "cash", "입출", "3000");
            cost.acount_set(2);
            Other(main, day2, "입출금전표", "잡비", cost);
            return main;
        }

        /// <summary>A sale or purchase slip of 볼펜 (or of product number pnum) on date: the partner read from its barcode, paid in cash if given.</summary>
        static void Trade(MAIN main, DateTime date, string kind, string partner, string quantity, string price, string cash, string pnum = "1", string pname = "볼펜", string pcode = "P001")
        {
            DBCONN db = (DBCONN)TestSupport.Field(main, "Dbconn");
            // The main window's date is set before the slip form is built. That is how each slip
            // here gets its date.
            main.Datetimepicker.Value = date;
            INPUTTRADE slip = new INPUTTRADE(kind, main, "", db);
            slip.Show();
            ((TextBox)TestSupport.Field(slip, "Textbox_obacode")).Text = partner;
            // Pressing Enter in the partner code box looks the partner up by its code.
            Call(slip, "Textbox_obacode_KeyUp", slip, new KeyEventArgs(Keys.Return));
            // 볼펜 is product number 1 of the new office.
            slip.List_add(pnum, pname, "", "", kind.Substring(0, 2), quantity, price, "EA", pcode, "1", "");
            // With no cash amount the slip is saved with nothing paid, so the whole sum stays open
            // for the partner.
            if (cash != null)
            {
                // The first two characters of kind select the slip side, such as the purchase or
                // sale side, for the trade line and the cash amount alike.
                INPUTAMOUNT amount = Amount(main, "cash", kind.Substring(0, 2), cash);
                Call(amount, "Button_ok_Click", null, EventArgs.Empty);
                Call(slip, "acount_add", amount.load_data(), "현금");
            }
            // Saving asks for confirmation, which Answering answers with Yes.
            TestSupport.Answering(delegate { TestSupport.Click(slip, "Button_save"); }, DialogResult.Yes);
        }

        /// <summary>A collection or in/out slip on date: the partner or item picked from the quick list, then the payments.</summary>
        static void Other(MAIN main, DateTime date, string kind, string pick, params INPUTAMOUNT[] amounts)
        {
            main.Datetimepicker.Value = date;
            INPUTOTHER slip = new INPUTOTHER(kind, main, "", (DBCONN)TestSupport.Field(main, "Dbconn"));
            slip.Show();
            ((TextBox)TestSupport.Field(slip, "Textbox_first")).Text = pick;
            // A key other than Enter fills the quick list from the typed text. Enter on the list's
            // first entry then takes it as the slip's partner or item.
            Call(slip, "Textbox_first_KeyUp", slip, new KeyEventArgs(Keys.A));
            ((ListBox)TestSupport.Field(slip, "Listbox_office")).SelectedIndex = 0;
            Call(slip, "Listbox_office_KeyUp", slip, new KeyEventArgs(Keys.Return));
            foreach (INPUTAMOUNT amount in amounts)
            {
                Call(amount, "Button_ok_Click", null, EventArgs.Empty);
                // The kind of each payment is chosen from the start of the amount window's title.
                // Any title not starting with the cash or account word is taken as a bill.
                Call(slip, "acount_item", amount.load_data(), amount.Text.StartsWith("현금") ? "현금" : amount.Text.StartsWith("계좌") ? "계좌" : "어음");
            }
            TestSupport.Answering(delegate { TestSupport.Click(slip, "Button_save"); }, DialogResult.Yes);
        }

        static INPUTAMOUNT Amount(MAIN main, string kind, string slip, string price)
        {
            // The third argument is passed as "0" for every amount window built here.
            INPUTAMOUNT amount = new INPUTAMOUNT(kind, slip, "0", (DBCONN)TestSupport.Field(main, "Dbconn"), main);
            ((TextBox)TestSupport.Field(amount, "Textbox_price")).Text = price;
            return amount;
        }

        static object Call(object owner, string name, params object[] args)
        {
            // Public and non-public instance methods are both searched, because most of the
            // handlers called here are private. GetMethod throws if two overloads share the name.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(owner, args);
        }

        static Form Child(MAIN main, string name)
        {
            // MAIN keeps its open child windows in a Hashtable keyed by menu name. A name with no
            // open window returns null.
            return (Form)((Hashtable)TestSupport.Field(main, "forms"))[name];
        }

        static DIAGRAM Open(MAIN main, string name)
        {
            // Menu_click opens the report and registers it under the menu name, where Child finds
            // it.
            main.Menu_click(name);
            return (DIAGRAM)Child(main, name);
        }

        /// <summary>Opens a report from the menu and searches the dates from … to.</summary>
        static DIAGRAM Report(MAIN main, string name, DateTime from, DateTime to)
        {
            DIAGRAM report = Open(main, name);
            Search(report, from, to);
            return report;
        }

        static void Search(DIAGRAM report, DateTime from, DateTime to)
        {
            ((DateTimePicker)TestSupport.Field(report, "Datetime_start")).Value = from;
            ((DateTimePicker)TestSupport.Field(report, "Datetime_end")).Value = to;
            // The search button reads both pickers when it is clicked, so both dates must be set
            // before the click.
            TestSupport.Click(report, "Button_1_search");
        }

        /// <summary>Types into the first condition box and takes the first suggestion with Enter.</summary>
        static void Pick(DIAGRAM report, string text)
        {
            ((TextBox)TestSupport.Field(report, "Textbox_11")).Text = text;
            // Keys.A stands for any non-Enter key, which makes the suggestion list fill. Enter on
            // the list's first entry then takes that suggestion.
            Call(report, "Textbox_11_KeyUp", report, new KeyEventArgs(Keys.A));
            ((ListBox)TestSupport.Field(report, "Listbox_11")).SelectedIndex = 0;
            Call(report, "Listbox_11_KeyUp", report, new KeyEventArgs(Keys.Return));
        }

        static string[] Line(ListView list, string text)
        {
            // Rows are tried from the top, and the first one with a cell exactly equal to text
            // wins. Partial matches do not count.
            foreach (ListViewItem item in list.Items)
            {
                string[] cells = new string[item.SubItems.Count];
                for (int i = 0; i < cells.Length; i++) cells[i] = item.SubItems[i].Text;
                if (Array.IndexOf(cells, text) >= 0) return cells;
            }
            return null;
        }

        /// <summary>The first row of the report holding text in one of its cells, or null.</summary>
        static string[] Row(DIAGRAM report, string text)
        {
            return Line((ListView)TestSupport.Field(report, "Listview"), text);
        }

        /// <summary>The cell under column title in the first row holding text.</summary>
        static string Cell(DIAGRAM report, string text, string column)
        {
            ListView list = (ListView)TestSupport.Field(report, "Listview");
            string[] row = Row(report, text);
            // A missing row fails the assertion here rather than giving a null cell.
            Assert.NotNull(row);
            foreach (ColumnHeader header in list.Columns)
            {
                if (header.Text == column) return row[header.Index];
            }
            // Reaching this point means no header carries the column title.
            throw new ArgumentException(column);
        }

        /// <summary>Picks the date, searches, and reads the page the report shows, as text cells joined by '|'.</summary>
        static string Page(Form daily, DateTime date)
        {
            ((DateTimePicker)TestSupport.Field(daily, "dateTimePicker1")).Value = date;
            // Bottun_ok is the window's search button under that field name. Clicking it
            // regenerates the page for the picked date.
            TestSupport.Click(daily, "Bottun_ok");
            // The browser's location is read as a local file path, and the HTML is decoded with
            // the system's default code page.
            string html = File.ReadAllText(((AxSHDocVw.AxWebBrowser)TestSupport.Field(daily, "Browser")).LocationURL, System.Text.Encoding.Default);
            // Only the body is kept. Each tag, with the whitespace around it, becomes '|', so
            // <td>a</td><td>b</td> turns into |a|b|.
            string text = System.Text.RegularExpressions.Regex.Replace(WebUtility.HtmlDecode(html.Substring(html.IndexOf("<body"))), @"\s*<[^>]*>\s*", "|");
            // Runs of separators left by nested or empty tags shrink to one '|'. Non-breaking
            // spaces, which HtmlDecode makes from &nbsp;, are removed.
            return System.Text.RegularExpressions.Regex.Replace(text, @"\|+", "|").Replace("\u00a0", "");
        }

        /// <summary>
        /// Runs action while a timer hands each other window that opens to handle, and answers each message box
        /// with OK; returns the message boxes' texts.
        /// </summary>
        static List<string> Dialogs(Action action, Action<Form> handle)
        {
            List<string> messages = new List<string>();
            // This is a Windows Forms timer, so its Tick runs on the test thread. It fires while a
            // modal dialog started by action is pumping messages.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The open forms are copied first, because handle and the message box answer may
                // close windows while the loop is running.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    // The main window and the reports under test are left alone, and so is any
                    // window not yet shown.
                    if (!form.Visible || form is MAIN || form is DIAGRAM) continue;
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)TestSupport.Field(form, "msgbox_text"));
                        // Setting DialogResult closes the modal message box, and its text is kept
                        // for the caller.
                        form.DialogResult = DialogResult.OK;
                    }
                    else handle(form);
                }
            };
            timer.Start();
            // The timer is stopped even when action throws, so no later test finds it still
            // answering windows.
            try { action(); }
            finally { timer.Stop(); }
            return messages;
        }
    }
}
