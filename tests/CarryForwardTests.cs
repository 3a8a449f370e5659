/*
 * Drives the program's carry-forward and stock forms as a user would, then reads the results back
 * from the reports, lists, grids and tables that use them, comparing whole rows joined by "|".
 * xUnit builds a new instance for each test, so each test starts from a fresh office with the
 * config files copied beside the program, two products (P001 볼펜, P002 연필) and two partners (A01
 * 가나상사, B01 다라유통). Forms are opened through MAIN's menu and found again in its forms table. Their
 * private controls, tables and event handlers are reached through TestSupport.Field and the
 * reflection helper Call. The message boxes raised by steps wrapped in TestSupport.Answering are
 * checked through TestSupport.Messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The carry-forward (이월) and stock jobs, opened from the started program's menu: opening stock,
    /// receivables and payables, bank and cash balances, bills and debts carried over for two products,
    /// partners or accounts, read back in the reports that use them; a stock adjustment; the cost
    /// recalculation; and a list exported to Excel.
    /// </summary>
    public class CarryForwardTests : IDisposable
    {
        /// <summary>
        /// The carried values are dated 30 days back, while most reports are searched from 10 days
        /// back. The carried amounts therefore appear as balances brought into the search window,
        /// for example 10|0|0|10 for 10 units carried with nothing in or out.
        /// </summary>
        static readonly DateTime opening = DateTime.Today.AddDays(-30);
        static readonly string openingText = opening.ToString("yyyy-MM-dd");
        readonly MAIN main;
        readonly DBCONN db;

        public CarryForwardTests()
        {
            foreach (string file in new string[] { "config.xml", "config_sum.xml" })
            {
                // The true argument overwrites the copy left at the startup path by the previous
                // test, so each test reads the same settings.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            }
            // NewOffice must come before Start, so the program opens the fresh office. Dbconn is
            // MAIN's private connection object, and every db call below shares it with the forms.
            TestSupport.NewOffice();
            main = TestSupport.Start();
            db = (DBCONN)TestSupport.Field(main, "Dbconn");
            // The products are entered in this order. The assertions rely on row 0 of a product
            // grid being P001 and row 1 being P002.
            Assert.True(db.Db_product_input(new string[] { "P001", "볼펜", "0", "", "", "EA", "1000", "1500", "0", "0", "", "1", DateTime.Today.ToString("yyyy-MM-dd"), "", "0", "0", "0", "0", "1", "0", "P001" }, -1));
            Assert.True(db.Db_product_input(new string[] { "P002", "연필", "0", "", "", "EA", "300", "500", "0", "0", "", "1", DateTime.Today.ToString("yyyy-MM-dd"), "", "0", "0", "0", "0", "1", "0", "P002" }, -1));
            // The partners follow the same rule: row 0 of the partner grid is A01 and row 1 is
            // B01.
            Assert.True(db.Db_office_input("A01", "3", "", "", "", "", "", "", "", "가나상사", "가나상사", "", "0", "0", -1, "", "", "", "", "", "", "", "", "", "A01", "", "", ""));
            Assert.True(db.Db_office_input("B01", "3", "", "", "", "", "", "", "", "다라유통", "다라유통", "", "0", "0", -1, "", "", "", "", "", "", "", "", "", "B01", "", "", ""));
        }

        public void Dispose()
        {
            // Disposing MAIN after each test keeps forms left open by one test from reaching the
            // next.
            main.Dispose();
        }

        [Fact]
        public void Opening_stock_of_two_new_products_shows_in_the_stock_report()
        {
            Form stock = Open("상품재고이월");
            // Row 0 is saved when EditRow moves the grid to row 1. Row 1 is saved by Close.
            // Expected values: 10 × 1,000 = 10,000 and 5 × 300 = 1,500, giving a total of 15 units
            // worth 11,500.
            EditRow(stock, 0, "이월수량", "10", "이월단가", "1000", "이월일자", openingText);
            EditRow(stock, 1, "이월수량", "5", "이월단가", "300", "이월일자", openingText);
            stock.Close();

            Assert.Equal(new[] { "P001|볼펜|||10|0|0|10|10,000", "P002|연필|||5|0|0|5|1,500", "||(누계)||15|0|0|15|11,500" },
                Report("재고현황", DateTime.Today.AddDays(-10), DateTime.Today, 9));
        }

        [Fact]
        public void Changing_an_opening_stock_replaces_it_instead_of_adding_a_second_one()
        {
            Form stock = Open("상품재고이월");
            EditRow(stock, 0, "이월수량", "10", "이월단가", "1000", "이월일자", openingText);
            stock.Close();
            stock = Open("상품재고이월");
            // The reopened grid shows the saved quantity, unit price and date, so the second edit
            // starts from the stored row. The date is not retyped at 626.
            Assert.Equal("P001|볼펜|||10|1000|" + openingText, string.Join("|", GridRow(stock, 0)));
            EditRow(stock, 0, "이월수량", "12", "이월단가", "900");
            stock.Close();

            // Had the second entry been added to the first, the report would show 22 units.
            // Replacing it gives 12 units at 900, so 12 × 900 = 10,800.
            Assert.Equal("P001|볼펜|||12|0|0|12|10,800", Report("재고현황", DateTime.Today.AddDays(-10), DateTime.Today, 9)[0]);
        }

        [Fact]
        public void A_non_numeric_opening_quantity_is_refused_and_nothing_is_saved()
        {
            Form stock = Open("상품재고이월");
            TestSupport.Answering(delegate
            {
                // Moving to row 1 saves row 0, which produces the one refusal message for "열개".
                // The grid then shows 0 again and the report finds no stock.
                EditRow(stock, 0, "이월수량", "열개");
                EditRow(stock, 1);
            });
            Assert.Equal(new[] { "'열개' 값이 잘못 입력되었습니다" }, TestSupport.Messages);
            Assert.Equal("0", GridRow(stock, 0)[4]);
            stock.Close();
            Assert.Equal("P001|볼펜|||0|0|0|0|0", Report("재고현황", DateTime.Today.AddDays(-10), DateTime.Today, 9)[0]);
        }

        [Fact]
        public void Opening_receivable_and_payable_of_two_partners_show_in_the_partner_balance_report()
        {
            Form balances = Open("미수미지급금이월");
            EditRow(balances, 0, "미수금", "50000", "이월일자", openingText);
            EditRow(balances, 1, "미지급금", "30000", "이월일자", openingText);
            balances.Close();

            // A receivable shows as positive and marked (미수), while a payable is negative and
            // marked (미지급). The cumulative row nets them: 50,000 − 30,000 = 20,000.
            Assert.Equal(new[] { "A01|가나상사||50,000|0|0|50,000|(미수)", "B01|다라유통||-30,000|0|0|-30,000|(미지급)", "|(누계)||20,000|0|0|20,000|" },
                Report("거래처별미수미지급현황", DateTime.Today.AddDays(-10), DateTime.Today, 8));
        }

        [Fact]
        public void Opening_balances_of_two_bank_accounts_show_in_the_account_balance_report()
        {
            // The bank grid lists accounts in the order they are entered, so K1 is row 0 and K2 is
            // row 1.
            Assert.True(db.Db_bank_input("K1", "국민은행", "111-22", "", true, -1, "", "", ""));
            Assert.True(db.Db_bank_input("K2", "신한은행", "333-44", "", true, -1, "", "", ""));
            Form banks = Open("은행잔고이월");
            EditRow(banks, 0, "이월계좌잔고", "200000", "이월일자", openingText);
            EditRow(banks, 1, "이월계좌잔고", "70000", "이월일자", openingText);
            banks.Close();

            // The cumulative row holds only the closing total: 200,000 + 70,000 = 270,000.
            Assert.Equal(new[] { "K1|국민은행|111-22|200,000|0|0|200,000", "K2|신한은행|333-44|70,000|0|0|70,000", "||(누계)||0|0|270,000" },
                Report("은행계좌잔고현황", DateTime.Today.AddDays(-10), DateTime.Today, 7));
        }

        [Fact]
        public void Opening_cash_shows_in_the_cash_statement()
        {
            EnterCash("40000");

            // The carried cash is the second row of the statement, dated on the opening day and
            // marked (이월처리).
            Assert.Equal(openingText + "|40,000|0|40,000|  (이월처리)", Report("현금명세서", opening, DateTime.Today, 5)[1]);
        }

        [Fact]
        public void Correcting_the_opening_cash_moves_the_cash_balance_by_the_difference()
        {
            EnterCash("40000");
            Form cash = Open("현금잔고이월");
            // The form shows the stored amount when it is reopened, so the second EnterCash
            // corrects that amount rather than starting from blank.
            Assert.Equal("40000", ((TextBox)TestSupport.Field(cash, "Textbox_price")).Text);
            cash.Close();
            EnterCash("50000");

            // Cash.caremain holds 50,000, not 40,000 + 50,000, so the correction replaced the
            // carried amount.
            Assert.Equal("50000", Scalar("select caremain from Cash"));
            Assert.Equal(openingText + "|50,000|0|50,000|  (이월처리)", Report("현금명세서", opening, DateTime.Today, 5)[1]);
        }

        [Fact]
        public void Carried_bills_of_two_partners_are_listed_and_show_in_the_bill_reports()
        {
            INPUTMOVE bills = (INPUTMOVE)Open("어음이월");
            TestSupport.Answering(delegate
            {
                // Kind 0 becomes 받을어음 and kind 1 becomes 지급어음. The partner names are picked from
                // the partial names "가나" and "다라".
                AddBill(bills, 0, "가1234", "150000", "가나");
                AddBill(bills, 1, "나5678", "80000", "다라");
            }, DialogResult.Yes);

            // AddBill sets each bill's due date 20 days ahead and its receipt date to the opening
            // date. Both dates show in the list and in the bill reports.
            string due = DateTime.Today.AddDays(20).ToString("yyyy-MM-dd");
            Assert.Equal(new[] { "가1234|받을어음|150,000|" + due + "|가나상사|" + openingText, "나5678|지급어음|80,000|" + due + "|다라유통|" + openingText },
                Lines((ListView)TestSupport.Field(bills, "Listview_main"), 6));
            Assert.Equal("가나상사|" + due + "|가1234|150,000|" + openingText, Report("받을어음명세서", opening, DateTime.Today, 5)[0]);
            Assert.Equal("다라유통|" + due + "|나5678|80,000|" + openingText, Report("지급어음명세서", opening, DateTime.Today, 5)[0]);
        }

        [Fact]
        public void A_carried_bill_without_an_amount_is_not_saved_and_says_so()
        {
            INPUTMOVE bills = (INPUTMOVE)Open("어음이월");
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<MOVEBILL>(bill =>
                {
                    ((TextBox)TestSupport.Field(bill, "Textbox_number")).Text = "가1234";
                    ((TextBox)TestSupport.Field(bill, "Textbox_price")).Text = "";
                    // With an empty amount, OK does not save and shows the refusal. The dialog is
                    // then closed by hand so the menu click returns.
                    TestSupport.Click(bill, "Button_ok");
                    bill.Close();
                }, () => ((MenuItem)TestSupport.Field(bills, "Menuitem_insert")).PerformClick());
            }, DialogResult.Yes);

            Assert.Contains("저장하지 못했습니다.", TestSupport.Messages);
            // Carried bills are rows of the Call table, so a count of zero proves nothing reached
            // the database.
            Assert.Equal("0", Scalar("select count(*) from Call"));
        }

        [Fact]
        public void Transferring_a_received_bill_leaves_the_bill_whose_number_begins_its_own_to_transfer()
        {
            // Bills 가00 … 가10 are numbered 1 … 11: 가10 (11) begins with the number of 가00 (1).
            for (int i = 0; i <= 10; i++)
            {
                // Kind "21" stores received bills. The list at 882 shows this kind as 받을어음.
                db.Db_move_bill_update("21", "가" + i.ToString("00"), "1000", "가나상사", DateTime.Today.AddDays(20).ToString("yyyy-MM-dd"), openingText, "1", -1);
            }
            INPUTAMOUNT transfer = new INPUTAMOUNT("bill", "지급", "0", db, main);
            ((ComboBox)TestSupport.Field(transfer, "Combobox_type")).SelectedIndex = 2;
            ComboBox bills = (ComboBox)TestSupport.Field(transfer, "Combobox_bill");
            bills.SelectedIndex = bills.FindString("가10");
            INPUTOTHER slip = new INPUTOTHER("지급전표", main, "", db);
            slip.Show();
            ((TextBox)TestSupport.Field(slip, "Textbox_first")).Text = "다라";
            // Typing into the partner box fills the quick list, and Return on its first entry
            // picks 다라유통 as the slip's partner.
            Call(slip, "Textbox_first_KeyUp", slip, new KeyEventArgs(Keys.A));
            ((ListBox)TestSupport.Field(slip, "Listbox_office")).SelectedIndex = 0;
            Call(slip, "Listbox_office_KeyUp", slip, new KeyEventArgs(Keys.Return));
            // OK on the amount dialog takes in the chosen bill. load_data hands it to the slip as
            // an 어음 line, and the save is answered Yes.
            Call(transfer, "Button_ok_Click", null, EventArgs.Empty);
            Call(slip, "acount_item", transfer.load_data(), "어음");
            TestSupport.Answering(delegate { TestSupport.Click(slip, "Button_save"); }, DialogResult.Yes);

            // A new amount dialog reloads the bills from the database. 가10 must be gone, and 가00
            // (number 1, whose number begins 가10's number 11) must still be offered.
            ComboBox left = (ComboBox)TestSupport.Field(new INPUTAMOUNT("bill", "지급", "0", db, main), "Combobox_bill");
            Assert.Equal(-1, left.FindString("가10"));
            Assert.NotEqual(-1, left.FindString("가00"));
        }

        [Fact]
        public void Deleting_a_carried_bill_after_sorting_the_list_deletes_the_bill_selected()
        {
            INPUTMOVE bills = (INPUTMOVE)Open("어음이월");
            TestSupport.Answering(delegate
            {
                AddBill(bills, 0, "가1234", "150000", "가나");
                AddBill(bills, 1, "나5678", "80000", "다라");
            }, DialogResult.Yes);
            ListView list = (ListView)TestSupport.Field(bills, "Listview_main");
            // Clicking column 2 sorts by face value. 80,000 comes before 150,000, so 나5678 moves
            // to the top, away from the row it was added in.
            Call(bills, "Listview_ColumnClick", list, new ColumnClickEventArgs(2));
            list.Items[0].Selected = true;
            Assert.Equal("나5678", list.Items[0].Text);
            TestSupport.Answering(delegate { ((MenuItem)TestSupport.Field(bills, "Menuitem_del")).PerformClick(); }, DialogResult.Yes);

            // Only 가1234 is left, so the delete removed the selected bill rather than the one
            // first added at that position.
            Assert.Equal(new[] { "가1234|받을어음|150,000" }, Lines(list, 3));
        }

        [Fact]
        public void Carried_credit_and_debt_of_two_partners_are_listed_and_show_in_the_debt_report()
        {
            // The search dialogs in AddDebt can only find 대여금 and 차입금 after these item groups
            // exist.
            ItemGroups();
            INPUTMOVE debts = (INPUTMOVE)Open("채권채무이월");
            TestSupport.Answering(delegate
            {
                AddDebt(debts, 0, "대여금", "가나상사", "60000");
                AddDebt(debts, 1, "차입금", "다라유통", "25000");
            }, DialogResult.Yes);

            Assert.Equal(new[] { "채권|대여금|A01|가나상사|60,000|" + openingText, "채무|차입금|B01|다라유통|25,000|" + openingText },
                Lines((ListView)TestSupport.Field(debts, "Listview_main"), 6));
            // The credit and the debt form groups with their own subtotals. The cumulative row
            // nets them: 60,000 − 25,000 = 35,000.
            Assert.Equal(new[] { "대여금|가나상사|60,000|0|60,000", "|(합계)|60,000|0|60,000", "차입금|다라유통|0|25,000|-25,000", "|(합계)|0|25,000|-25,000", "|(누계)|60,000|25,000|35,000" },
                Report("채권채무현황", opening, DateTime.Today, 5));
        }

        /// <summary>
        /// MOVEINOUT sets DialogResult before it clears its "unsaved input" flag. On Mono, setting
        /// DialogResult of a modal form raises Closing at once, so the saved debt is followed by the
        /// warning that it will not be saved, and a "No" keeps the list from being refreshed.
        /// </summary>
        [Fact]
        public void Saving_a_carried_debt_closes_its_dialog_without_the_unsaved_input_warning()
        {
            ItemGroups();
            INPUTMOVE debts = (INPUTMOVE)Open("채권채무이월");
            // Every box is answered No. If the unsaved-input warning appeared, No would keep the
            // list unrefreshed and Messages would not be empty.
            TestSupport.Answering(delegate { AddDebt(debts, 0, "대여금", "가나상사", "60000"); }, DialogResult.No);

            Assert.Equal(new[] { "채권|대여금|A01|가나상사|60,000|" + openingText }, Lines((ListView)TestSupport.Field(debts, "Listview_main"), 6));
            Assert.Empty(TestSupport.Messages);
        }

        [Fact]
        public void A_stock_adjustment_of_one_product_is_listed_and_lowers_its_stock()
        {
            // The opening stock is stored directly: 10 at 1,000 for product 1 (P001) and 5 at 300
            // for product 2 (P002). These match the grid row captured at 827 and the report at
            // 831.
            db.Db_move_product_update("1", "10", "1000", openingText, "0", "1");
            db.Db_move_product_update("2", "5", "300", openingText, "0", "2");
            MOVECHANGELIST changes = (MOVECHANGELIST)Open("재고조정");
            object[] shown = null;
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<MOVECHANGE2>(change =>
                {
                    DataTable rows = (DataTable)TestSupport.Field(change, "dt_product");
                    // The row is captured before the adjustment, so it shows P002 as the change
                    // form loads it, with 5 in stock at 300.
                    shown = rows.Rows[1].ItemArray;
                    rows.Rows[1]["조정수량"] = "-2";
                    ((TextBox)TestSupport.Field(change, "Textbox_memo")).Text = "파손";
                    TestSupport.Click(change, "Button_save");
                }, () => ((MenuItem)TestSupport.Field(changes, "menuItem5")).PerformClick());
            });

            Assert.Equal(new object[] { "2", "P002", "연필", "", "", "5", "0", "300", "5" }, shown);
            Assert.Equal(new[] { "1개 상품 재고조정되었습니다.\n정확한 원가산출을 위해, 조정이 된 상품은 상품원가재계산을 실행하기를 권장합니다." }, TestSupport.Messages);
            // The list's first column is skipped. The amount is −2 × 300 = −600.
            Assert.Equal(new[] { DateTime.Today.ToShortDateString().Substring(0, 10) + "|파손|연필|-600" },
                Lines((ListView)TestSupport.Field(changes, "Listview_main"), 5, 1));
            // P002 falls from 5 to 3 through the adjustment column. Its value falls to 3 × 300 =
            // 900, while P001 is untouched.
            Assert.Equal(new[] { "P001|볼펜|||10|0|0|10|10,000", "P002|연필|||5|-2|0|3|900" },
                Report("재고현황", DateTime.Today.AddDays(-10), DateTime.Today, 9).GetRange(0, 2));
        }

        [Fact]
        public void A_receivable_carried_after_the_partner_s_last_sale_shows_in_the_sales_ledger()
        {
            db.Db_move_product_update("1", "10", "1000", openingText, "0", "1");
            Trade(DateTime.Today.AddDays(-5), "매출전표", "A01", "P001", "2", "1500");
            Form balances = Open("미수미지급금이월");
            // The receivable is dated 2 days back, after the 5-days-back sale, so it is the last
            // entry in the partner's ledger.
            EditRow(balances, 0, "미수금", "50000", "이월일자", DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"));
            balances.Close();

            // The partner is found by typing part of its name and taking the first entry of the
            // quick list, as in the slips.
            DIAGRAM ledger = (DIAGRAM)Open("매출처원장_A");
            ((TextBox)TestSupport.Field(ledger, "Textbox_11")).Text = "가나";
            Call(ledger, "Textbox_11_KeyUp", ledger, new KeyEventArgs(Keys.A));
            ((ListBox)TestSupport.Field(ledger, "Listbox_11")).SelectedIndex = 0;
            Call(ledger, "Listbox_11_KeyUp", ledger, new KeyEventArgs(Keys.Return));
            ((DateTimePicker)TestSupport.Field(ledger, "Datetime_start")).Value = DateTime.Today.AddDays(-10);
            ((DateTimePicker)TestSupport.Field(ledger, "Datetime_end")).Value = DateTime.Today;
            TestSupport.Click(ledger, "Button_1_search");

            Assert.Contains(DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd") + "|(미수금액 이월)", Lines((ListView)TestSupport.Field(ledger, "Listview"), 2));
        }

        [Fact]
        public void Recalculation_after_a_back_dated_purchase_gives_first_in_first_out_costs_that_the_reports_agree_on()
        {
            db.Db_move_product_update("1", "10", "1000", openingText, "0", "1");
            // The sale is entered before the purchase, although the purchase is dated earlier.
            // Only the recalculation can give the sale the purchase's cost.
            Trade(DateTime.Today.AddDays(-5), "매출전표", "A01", "P001", "15", "3000");
            Trade(DateTime.Today.AddDays(-10), "매입전표", "B01", "P001", "10", "2000");

            List<string> progress = null;
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<RECALCU>(recalculation =>
                {
                    TestSupport.Click(recalculation, "Button_go");
                    // The progress lines are read between the two clicks on Button_go. They name
                    // the products in the order they were entered.
                    progress = Lines((ListView)TestSupport.Field(recalculation, "Listbox"), 1);
                    TestSupport.Click(recalculation, "Button_go");
                }, () => main.Menu_click("상품원가재계산"));
            });

            Assert.Equal(new[] { "상품 원가 재계산을 시작합니다.....", "'볼펜' 제품 계산이 완료되었습니다.", "'연필' 제품 계산이 완료되었습니다.", "원가 재계산이 완료 되었습니다." }, progress);

            // 15 sold: the 10 carried over at 1,000 and 5 of the purchase at 2,000; 5 of the purchase remain.
            Assert.Equal(DateTime.Today.AddDays(-5).ToString("yyyy-MM-dd") + "|가나상사||P001|볼펜|||EA|매출|15|3,000|45,000|4,500|49,500|20,000|29,500",
                Report("매출명세서", DateTime.Today.AddDays(-12), DateTime.Today, 16)[0]);
            // Stock: 10 carried + 10 bought − 15 sold = 5 left, valued at 5 × 2,000 = 10,000.
            // Sale: 15 × 3,000 = 45,000, plus 4,500 tax, gives 49,500. Cost: 10 × 1,000 + 5 ×
            // 2,000 = 20,000, leaving 49,500 − 20,000 = 29,500.
            Assert.Equal("P001|볼펜|||10|10|15|5|10,000", Report("재고현황", DateTime.Today.AddDays(-12), DateTime.Today, 9)[0]);
        }

        [Fact]
        public void A_list_exported_to_Excel_opens_again_as_a_sheet_with_the_same_rows()
        {
            string due = DateTime.Today.AddDays(20).ToString("yyyy-MM-dd");
            db.Db_move_bill_update("21", "가1234", "150000", "가나상사", due, openingText, "1", -1);
            db.Db_move_bill_update("22", "나5678", "80000", "다라유통", due, openingText, "2", -1);
            INPUTMOVE bills = (INPUTMOVE)Open("어음이월");
            // A new GUID per run keeps test runs from writing to the same file. The finally block
            // deletes the file even when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), "carry-forward-" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                TestSupport.Answering(delegate
                {
                    // The export opens a save dialog. SaveAs fills in the path and confirms it
                    // inside TestSupport.Dialog, so the menu click can return.
                    TestSupport.Dialog<Form>(dialog => SaveAs(dialog, file), () => ((MenuItem)TestSupport.Field(bills, "item_excel")).PerformClick());
                });

                Assert.Equal(new[] { "저장되었습니다.\n위치:" + file }, TestSupport.Messages);
                NPOI.SS.UserModel.ISheet sheet;
                using (FileStream stream = File.OpenRead(file)) sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(stream).GetSheet("Sheet1");
                List<string> rows = new List<string>();
                for (int r = 0; r <= sheet.LastRowNum; r++)
                {
                    List<string> cells = new List<string>();
                    foreach (NPOI.SS.UserModel.ICell cell in sheet.GetRow(r).Cells) cells.Add(cell.ToString());
                    rows.Add(string.Join("|", cells));
                }
                // The first row holds the list's column titles. Amounts are written unformatted
                // (150000), unlike the list's 150,000.
                Assert.Equal(new[] { "어음번호|어음구분|액면가|어음만기일|수취/지급처|수취일", "가1234|받을어음|150000|" + due + "|가나상사|" + openingText, "나5678|지급어음|80000|" + due + "|다라유통|" + openingText }, rows);
                // The face value is stored as a numeric cell, not as text.
                Assert.Equal(NPOI.SS.UserModel.CellType.Numeric, sheet.GetRow(1).GetCell(2).CellType);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>A form opened from the menu, as MAIN keeps it under its menu name.</summary>
        Form Open(string name)
        {
            main.Menu_click(name);
            // The Hashtable gives null for a name MAIN has not stored, so a form that failed to
            // open comes back as null.
            return (Form)((Hashtable)TestSupport.Field(main, "forms"))[name];
        }

        /// <summary>
        /// In a carry-forward grid: moves to the row (which saves the row left, as a cell move does)
        /// and types the values into its cells, given as column, value pairs. Closing the form saves
        /// the last row.
        /// </summary>
        static void EditRow(Form form, int row, params string[] cells)
        {
            DataGrid grid = (DataGrid)TestSupport.Field(form, "Datagrid");
            // The cell is moved only when the row changes, because moving is what saves the row
            // being left. Column 2 is just a cell on the wanted row.
            if (grid.CurrentRowIndex != row) grid.CurrentCell = new DataGridCell(row, 2);
            DataTable rows = (DataTable)TestSupport.Field(form, "dt");
            // The values go straight into the bound DataTable. The grid's move and the form's
            // close do the saving.
            for (int i = 0; i < cells.Length; i += 2) rows.Rows[row][cells[i]] = cells[i + 1];
        }

        static object[] GridRow(Form form, int row)
        {
            return ((DataTable)TestSupport.Field(form, "dt")).Rows[row].ItemArray;
        }

        void EnterCash(string price)
        {
            Form cash = Open("현금잔고이월");
            ((TextBox)TestSupport.Field(cash, "Textbox_price")).Text = price;
            ((DateTimePicker)TestSupport.Field(cash, "Date_picker")).Value = opening;
            // OK saves the amount dated on the opening day. The form is left to close itself.
            TestSupport.Click(cash, "Button_ok");
        }

        /// <summary>
        /// A bill added through the list's 추가 (MOVEBILL): kind 0 receivable, 1 payable; the partner is
        /// picked from the quick list that typing part of its name brings up.
        /// </summary>
        static void AddBill(INPUTMOVE bills, int kind, string number, string price, string partner)
        {
            TestSupport.Dialog<MOVEBILL>(bill =>
            {
                ((ComboBox)TestSupport.Field(bill, "Combobox_part")).SelectedIndex = kind;
                ((TextBox)TestSupport.Field(bill, "Textbox_number")).Text = number;
                ((TextBox)TestSupport.Field(bill, "Textbox_price")).Text = price;
                ((DateTimePicker)TestSupport.Field(bill, "Date_picker_end")).Value = DateTime.Today.AddDays(20);
                ((DateTimePicker)TestSupport.Field(bill, "Date_picker")).Value = opening;
                TextBox name = (TextBox)TestSupport.Field(bill, "Textbox_oname");
                name.Text = partner;
                // Any ordinary key, here A, runs the name search. Enter on the first match picks
                // that partner.
                Call(bill, "Textbox_oname_KeyUp", name, new KeyEventArgs(Keys.A));
                ListBox found = (ListBox)TestSupport.Field(bill, "List_office");
                found.SelectedIndex = 0;
                Call(bill, "List_office_KeyUp", found, new KeyEventArgs(Keys.Enter));
                TestSupport.Click(bill, "Button_ok");
            }, () => ((MenuItem)TestSupport.Field(bills, "Menuitem_insert")).PerformClick());
        }

        /// <summary>A credit (kind 0) or debt (kind 1) added through the list's 추가 (MOVEINOUT), its group and partner picked in the search dialogs.</summary>
        static void AddDebt(INPUTMOVE debts, int kind, string group, string partner, string price)
        {
            TestSupport.Dialog<MOVEINOUT>(debt =>
            {
                ((ComboBox)TestSupport.Field(debt, "Combobox_part")).SelectedIndex = kind;
                // button3 opens the search for the item group and button4 opens the search for the
                // partner. Each search is answered by Pick.
                TestSupport.Dialog<MULTISEARCH>(search => Pick(search, group), () => TestSupport.Click(debt, "button3"));
                TestSupport.Dialog<MULTISEARCH>(search => Pick(search, partner), () => TestSupport.Click(debt, "button4"));
                ((TextBox)TestSupport.Field(debt, "Textbox_price")).Text = price;
                ((DateTimePicker)TestSupport.Field(debt, "Date_picker")).Value = opening;
                TestSupport.Click(debt, "Button_ok");
            }, () => ((MenuItem)TestSupport.Field(debts, "Menuitem_insert")).PerformClick());
        }

        /// <summary>입출금항목: a loan given (채권증가) and a loan taken (채무증가), both related to a partner.</summary>
        void ItemGroups()
        {
            Assert.True(db.Db_item_input("I01", "대여금", "대여금", "1", "2", "2", -1, ""));
            Assert.True(db.Db_item_input("I02", "차입금", "차입금", "2", "4", "2", -1, ""));
        }

        /// <summary>Double-clicks the search result holding text.</summary>
        static void Pick(MULTISEARCH search, string text)
        {
            foreach (ListViewItem item in ((ListView)TestSupport.Field(search, "Listview_result")).Items)
            {
                foreach (ListViewItem.ListViewSubItem cell in item.SubItems)
                {
                    // A match anywhere in a row, on any sub-item, is enough. The first match wins.
                    if (cell.Text != text) continue;
                    item.Selected = true;
                    Call(search, "Listview_result_DoubleClick", search, EventArgs.Empty);
                    return;
                }
            }
            // When nothing matches, the search is closed unanswered, so the dialog's field stays
            // empty instead of the test waiting on an open window.
            search.Close();
        }

        /// <summary>A sale or purchase slip of one line on the work date, saved as a user enters it.</summary>
        void Trade(DateTime date, string kind, string partnerCode, string productCode, string quantity, string price)
        {
            // The work date is set before the slip is made, so the slip is dated on it.
            main.Datetimepicker.Value = date;
            INPUTTRADE slip = new INPUTTRADE(kind, main, "", db);
            slip.Show();
            ((TextBox)TestSupport.Field(slip, "Textbox_obacode")).Text = partnerCode;
            // Return after the partner code looks up the partner, as a user pressing Enter would.
            Call(slip, "Textbox_obacode_KeyUp", slip, new KeyEventArgs(Keys.Return));
            // The product's num and name are read from Products by its code. kind.Substring(0, 2)
            // gives the line its kind, 매출 or 매입.
            slip.List_add(Scalar("select num from Products where pcode='" + productCode + "'"), Scalar("select pname from Products where pcode='" + productCode + "'"), "", "", kind.Substring(0, 2), quantity, price, "EA", productCode, "1", "");
            TestSupport.Answering(delegate { TestSupport.Click(slip, "Button_save"); }, DialogResult.Yes);
        }

        /// <summary>Types the file name into the save dialog and clicks its Save button.</summary>
        static void SaveAs(Form dialog, string file)
        {
            ComboBox name = null;
            Button save = null;
            Walk(dialog, control =>
            {
                // The type is compared exactly, so controls derived from ComboBox are skipped. Of
                // the plain combo boxes, the one still empty is taken as the file-name box.
                if (control.GetType() == typeof(ComboBox) && control.Text == "") name = (ComboBox)control;
                if (control is Button && control.Text == "Save") save = (Button)control;
            });
            name.Text = file;
            save.PerformClick();
        }

        static void Walk(Control control, Action<Control> action)
        {
            action(control);
            // Controls are visited depth first, each one before its children, so the last match
            // found is the deepest and latest in order.
            foreach (Control child in control.Controls) Walk(child, action);
        }

        /// <summary>The report opened from the menu and searched over the dates: its rows, first columns joined by "|".</summary>
        List<string> Report(string name, DateTime from, DateTime to, int columns)
        {
            DIAGRAM report = (DIAGRAM)Open(name);
            ((DateTimePicker)TestSupport.Field(report, "Datetime_start")).Value = from;
            ((DateTimePicker)TestSupport.Field(report, "Datetime_end")).Value = to;
            TestSupport.Click(report, "Button_1_search");
            List<string> rows = Lines((ListView)TestSupport.Field(report, "Listview"), columns);
            // The report is closed after it is read, so a later Report call on the same name opens
            // it again through the menu.
            report.Close();
            return rows;
        }

        static List<string> Lines(ListView list, int columns, int skip = 0)
        {
            List<string> lines = new List<string>();
            foreach (ListViewItem item in list.Items)
            {
                List<string> cells = new List<string>();
                // Cells are taken from index skip up to columns − 1, or fewer if the row is
                // shorter. For example, skip 1 with columns 5 gives sub-items 1 to 4.
                for (int i = skip; i < columns && i < item.SubItems.Count; i++) cells.Add(item.SubItems[i].Text);
                lines.Add(string.Join("|", cells));
            }
            return lines;
        }

        string Scalar(string sql)
        {
            // Oledbcomm is the program's shared command, so parameters left by an earlier call are
            // cleared before the query runs.
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            return db.Oledbcomm.ExecuteScalar().ToString();
        }

        static object Call(object owner, string name, params object[] args)
        {
            // The handler is found by name among public and non-public instance methods, and
            // called directly with the given sender and event arguments.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(owner, args);
        }
    }
}
