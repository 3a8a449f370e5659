/*
 * Builds the data for a set of reports on a form. Each private method calls one query on Dbconn2,
 * Dbconn3 or Dbconn5 and stores the result in the shared field dt. Most queries take dates from
 * the Datetime_start and Datetime_end pickers, plus entries of the data1 array or combo box
 * indices. Each method then calls Fill_data and, in most cases, All_statement_dataset with a
 * report title and twelve further header strings taken from text boxes or literals. Every method
 * wraps its work in a try block and passes the full exception text to exception(), so no error
 * reaches the caller.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace selvalin
{
    public partial class DIAGRAM : Form
    {

        /// <summary>
        /// Queries bank balance totals for the picked date range, then fills the data and sets the
        /// report header.
        /// </summary>
        private void fill_bank_remain_price()
        {
            try
            {
                // An empty data1[2] sends empty strings for both filter arguments, so data1[3] is
                // never read on this path. A non-empty value sends data1[2] and data1[3] together.
                // The else-if test always holds when it is reached, so one of the two queries
                // always runs.
                if ((data1[2] == ""))
                {
                    // ToString("u") gives "yyyy-MM-dd HH:mm:ssZ" under the invariant culture, so
                    // Substring(0, 10) keeps only the year-month-day part whatever the machine's
                    // locale is. Every query date in this file is cut the same way.
                    dt = Dbconn5.Db_bank_remain_sum((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), "", "");
                }

                else if ((data1[2] != ""))
                {
                    dt = Dbconn5.Db_bank_remain_sum((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);
                }

                // Called only after dt holds this report's query result. The same order, assign dt
                // and then call Fill_data, is kept in every method below.
                Fill_data();
                // The title is followed by twelve strings. Here Textbox_11 and Textbox_12 take the
                // seventh and eighth of them, and the rest are empty. The slot positions differ
                // from report to report, so each call keeps its own argument order.
                All_statement_dataset(("은행계좌잔고현황"), "", "", "", "", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "");
            }
            catch (Exception ex)
            {
                // Any failure is shown as the full exception text and is not rethrown. This
                // includes an index beyond the end of data1 and a query error. If the failure
                // comes after the query, dt already holds the new result.
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// Passes the Combobox_2 index to the bill query as a string, and uses the same index to
        /// pick the header value.
        /// </summary>
        private void fill_bill_depart_price()
        {
            try
            {
                dt = Dbconn2.Db_bill_depart_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], Combobox_2.SelectedIndex.ToString());

                Fill_data();
                // Only indices 0 and 1 lead to an All_statement_dataset call. Any other index,
                // including -1 when nothing is selected, still runs the query and Fill_data but
                // sets no header.
                if ((Combobox_2.SelectedIndex.ToString() == "0")) {
                    // Textbox_11 and Textbox_12 fill the first two slots. Slots nine and ten carry
                    // a label and its value.
                    All_statement_dataset(("어음발생명세서"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", ("어음종류"), ("받을어음"), "", "");
                }
                else if ((Combobox_2.SelectedIndex.ToString() == "1"))
                {
                    All_statement_dataset(("어음발생명세서"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", ("어음종류"), ("지급어음"), "", "");
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }
        /// <summary>
        /// Has the same shape as fill_bill_depart_price but calls the expiry query with its own
        /// title. The mapping from index to header is the same.
        /// </summary>
        private void fill_bill_expire_price()
        {
            try
            {
                dt = Dbconn2.Db_bill_expire_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], Combobox_2.SelectedIndex.ToString());

                Fill_data();
                // As in fill_bill_depart_price, an index other than 0 or 1 skips the
                // All_statement_dataset call after Fill_data has run.
                if ((Combobox_2.SelectedIndex.ToString() == "0"))
                {
                    All_statement_dataset(("어음만기일명세서"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", ("어음종류"), ("받을어음"), "", "");
                }
                else if ((Combobox_2.SelectedIndex.ToString() == "1"))
                {
                    All_statement_dataset(("어음만기일명세서"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", ("어음종류"), ("지급어음"), "", "");
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Sends data1[2] and data1[3] with the date range. Textbox_11 and Textbox_12 fill header
        /// slots one and two.
        /// </summary>
        private void fill_billcollect_office_price()
        {
            try
            {
                dt = Dbconn2.Db_billcollector_office_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);
                Fill_data();
                All_statement_dataset(("받을어음명세서"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// Same argument and header layout as fill_billcollect_office_price, but calls the payment
        /// query.
        /// </summary>
        private void fill_billpayment_office_price()
        {

            try
            {
                dt = Dbconn2.Db_billpayment_office_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);
                Fill_data();
                All_statement_dataset(("지급어음명세서"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends data1[2] and data1[3] with the dates. The text boxes go to header slots five and
        /// six.
        /// </summary>
        private void fill_users_sale()
        {
            try
            {
                dt = Dbconn3.Db_users_sale_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);

                Fill_data();

                All_statement_dataset(("사원별영업현황"), "", "", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }


        }

        /// <summary>
        /// Reads two pairs from data1, [2]/[3] and [4]/[5], so data1 needs at least six entries.
        /// With fewer, the index fails and the error is caught below.
        /// </summary>
        private void fill_users_sale_right()
        {
            try
            {
                dt = Dbconn3.Db_users_sale_right_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);

                Fill_data();

                // Textbox_21 and Textbox_22 fill slots one and two, and Textbox_11 and Textbox_12
                // fill slots five and six.
                All_statement_dataset(("사원별거래처영업현황"), Textbox_21.Text, Textbox_22.Text, "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// The Combobox_2 index both filters the query and chooses one of five fixed header values.
        /// </summary>
        private void fill_product_status()
        {
            try
            {
                dt = Dbconn3.Db_product_status((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], Combobox_2.SelectedIndex.ToString());

                Fill_data();

                // Indices 0 through 4 each map to one fixed value in slot ten, with the same label
                // in slot nine. An index of -1 or above 4 skips All_statement_dataset.
                if ((Combobox_2.SelectedIndex.ToString() == "0"))
                {
                    // Textbox_11 and Textbox_12 fill header slots three and four in every branch.
                    All_statement_dataset("재고현황", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "재고상태별", "모든 상품을 표시", "", "");
                }
                else if ((Combobox_2.SelectedIndex.ToString() == "1"))
                {
                    All_statement_dataset("재고현황", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "재고상태별", "재고가 없는 상품만 표시", "", "");
                }
                else if ((Combobox_2.SelectedIndex.ToString() == "2"))
                {
                    All_statement_dataset("재고현황", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "재고상태별", "재고가 있는 상품만 표시", "", "");
                }
                else if ((Combobox_2.SelectedIndex.ToString() == "3"))
                {
                    All_statement_dataset("재고현황", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "재고상태별", "재고에 변동이 있는 상품만 표시", "", "");
                }
                else if ((Combobox_2.SelectedIndex.ToString() == "4"))
                {
                    All_statement_dataset("재고현황", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "재고상태별", "적정재고 미만의 상품만 표시", "", "");
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends data1[2] and data1[3] with the dates. Textbox_11 and Textbox_12 fill header slots
        /// one and two.
        /// </summary>
        private void fill_office_margin()
        {
            try
            {
                dt = Dbconn3.Db_office_margin_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);

                Fill_data();

                All_statement_dataset(("거래처별마진표"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }
        /// <summary>
        /// Same query arguments as the methods above. Here the text boxes take the last two header
        /// slots, eleven and twelve.
        /// </summary>
        private void fill_card_statement()
        {
            try
            {
                dt = Dbconn3.Db_card_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);

            Fill_data();

                All_statement_dataset(("매출카드명세서"), "", "", "", "", "", "", "", "", "", "", Textbox_11.Text, Textbox_12.Text);
            }
            catch (Exception ex)
            { 
            exception(ex.ToString());
        }
    }

    /// <summary>
    /// Passes the Combobox_1 index and data1[4]/data1[5] in place of data1[2]/data1[3]. The type
    /// string decides whether the start date is moved back.
    /// </summary>
    private void fill_expense_earning()
    {
            try
            {
            // A type with no comma splits into one element, so the picker's start date is used as
            // is. One or more commas take the else branch. A null type throws here and the error
            // is caught below.
            if ((type.Split(',').Length == 1))
            {
                dt = Dbconn3.Db_expense_earning((Datetime_start.Value.ToString("u").Substring(0, 10)), ((Datetime_end.Value.ToString("u").Substring(0, 10))), Combobox_1.SelectedIndex.ToString(), data1[4], data1[5]);
            }
            else
            {
                // AddMonths(-1) keeps the day number if the previous month has it, and otherwise
                // clamps to that month's last day. A start on the 31st therefore becomes the 30th
                // or earlier. The end date does not change, so the queried range grows by about a
                // month.
                dt = Dbconn3.Db_expense_earning((Datetime_start.Value.AddMonths(-1).ToString("u").Substring(0, 10)), ((Datetime_end.Value.ToString("u").Substring(0, 10))), Combobox_1.SelectedIndex.ToString(), data1[4], data1[5]);
            }

            Fill_data();

                // Slot one gets the raw index text of Combobox_1, such as "0", not the item's
                // display text. Textbox_21 and Textbox_22 fill slots two and three.
                All_statement_dataset(("비용수익명세서"), Combobox_1.SelectedIndex.ToString(), Textbox_21.Text, Textbox_22.Text, "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

}

        /// <summary>
        /// Total version of fill_expense_earning. It uses the same comma test and the same
        /// one-month move of the start date.
        /// </summary>
        private void fill_expense_earning_total()
        {
            try
            {
                if ((type.Split(',').Length == 1))
                {
                    dt = Dbconn3.Db_expense_earning_total((Datetime_start.Value.ToString("u").Substring(0, 10)), ((Datetime_end.Value.ToString("u").Substring(0, 10))), Combobox_1.SelectedIndex.ToString(), data1[4], data1[5]);
                }
                else
                {
                    dt = Dbconn3.Db_expense_earning_total((Datetime_start.Value.AddMonths(-1).ToString("u").Substring(0, 10)), ((Datetime_end.Value.ToString("u").Substring(0, 10))), Combobox_1.SelectedIndex.ToString(), data1[4], data1[5]);
                }
            // Runs after either branch has set dt, with the same order as every other method.
            Fill_data();

                // Only slots one and two are filled here: the Combobox_1 index text and
                // Textbox_21.
                All_statement_dataset(("비용수익현황"), Combobox_1.SelectedIndex.ToString(), Textbox_21.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Slot one holds a fixed label, and Textbox_11 and Textbox_12 follow in slots two and
        /// three.
        /// </summary>
        private void fill_bond_debt_statement()
        {
            try
            {
                dt = Dbconn3.Db_bond_debt_statement((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);

                Fill_data();

                All_statement_dataset(("채권채무명세서"), "채권채무그룹", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Same query arguments and header layout as fill_bond_debt_statement, but calls the total
        /// query.
        /// </summary>
        private void fill_bon_debt_total()
        {
            try
            {
                dt = Dbconn3.Db_bond_debt_total((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);

                Fill_data();

                All_statement_dataset(("채권채무현황"), "채권채무그룹", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// The Combobox_2 index goes to the query and, as digit text, into header slot ten. No
        /// branch is taken, so every index, including -1, leads to an All_statement_dataset call.
        /// </summary>
        private void fill_business_status()
        {
            try
            {
                dt = Dbconn3.Db_business_status((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], Combobox_2.SelectedIndex.ToString());

                Fill_data();
                All_statement_dataset(("종합전표현황"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", ("거래구분"), Combobox_2.SelectedIndex.ToString(), "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Reads both data1 pairs. Textbox_11 and Textbox_12 fill slots one and two, and Textbox_21
        /// and Textbox_22 fill slots five and six.
        /// </summary>
        private void fill_detail_trans()
        {
            try
            {
                dt = Dbconn3.Db_detail_transe((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);
                Fill_data();
                All_statement_dataset(("운송비명세서"), Textbox_11.Text, Textbox_12.Text, "", "", Textbox_21.Text, Textbox_22.Text, "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Reads nothing from data1. The Combobox_1 index is sent as a string and the Combobox_2
        /// index as an integer.
        /// </summary>
        private void fill_tax_sum()
        {
            try
            {
                // Turning SelectedIndex into a string and back with Convert.ToInt32 gives the same
                // integer, -1 included, so this conversion does not throw for any index.
                dt = Dbconn3.Db_tax_sum((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), Combobox_1.SelectedIndex.ToString(), Convert.ToInt32(Combobox_2.SelectedIndex.ToString()));

                Fill_data();

                // Slots nine to twelve carry two label and value pairs: the Combobox_2 index
                // follows the first label and the Combobox_1 index follows the second.
                All_statement_dataset(("세금계산서합계표"), "", "", "", "", "", "", "", "", ("세액처리"), Combobox_2.SelectedIndex.ToString(), ("거래구분"), Combobox_1.SelectedIndex.ToString());
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends data1[2] and data1[3]. Textbox_11 and Textbox_12 fill header slots one and two.
        /// </summary>
        private void fill_tax_list()
        {
            try
            {
                dt = Dbconn3.Db_tax_list((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);

                Fill_data();

                All_statement_dataset(("세금계산서발행대장"), Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            
        }

        /// <summary>
        /// Reads both data1 pairs. Header slots one to four take Textbox_11, Textbox_12, Textbox_21
        /// and Textbox_22 in that order.
        /// </summary>
        private void fill_buysale_detail_detail()
        {
            try
            {
                dt = Dbconn2.Db_buysale_statement_detail((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);

                Fill_data();
                All_statement_dataset(("매입매출명세서_상세"), Textbox_11.Text, Textbox_12.Text, Textbox_21.Text, Textbox_22.Text,  "", "", "", "", "", "", "", "");
               
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends only data1[2] with the dates. Textbox_11.Text fills both slot seven and slot
        /// eight, so Textbox_12 plays no part in this header.
        /// </summary>
        private void fill_charge()
        {
            try
            {
                dt = Dbconn5.Db_bank_charge((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2]);

                Fill_data();

                All_statement_dataset(("은행수수료명세서"), "", "", "", "", "", "", Textbox_11.Text, Textbox_11.Text, "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Reads both data1 pairs. The header layout matches fill_users_sale_right: Textbox_21 and
        /// Textbox_22 in slots one and two, and Textbox_11 and Textbox_12 in slots five and six.
        /// </summary>
        private void fill_users_office_sale_right() {
            try
            {
                dt = Dbconn5.Db_users_office_sale_right_statement(Datetime_start.Value.ToString("u").Substring(0, 10), Datetime_end.Value.ToString("u").Substring(0, 10), data1[2], data1[3], data1[4], data1[5]);

                Fill_data();
                All_statement_dataset("담당별업체매출수금현황", Textbox_21.Text, Textbox_22.Text, "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// Sends data1[2] and data1[3]. Textbox_11 and Textbox_12 fill header slots three and four.
        /// </summary>
        private void fill_product_sale_sum() {
            try
            {
                dt = Dbconn5.Db_fill_product_sale_sum(((Datetime_start.Value.ToString("u").Substring(0, 10))), ((Datetime_end.Value.ToString("u").Substring(0, 10))), data1[2], data1[3]);
                Fill_data();
                All_statement_dataset("상품별매출집계표", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }
        /// <summary>
        /// Six-argument version of fill_product_sale_sum. Textbox_21 and Textbox_22 fill slots one
        /// and two, and Textbox_11 and Textbox_12 fill slots three and four.
        /// </summary>
        private void fill_product_sale_sum2()
        {
            try
            {
                dt = Dbconn5.Db_fill_product_sale_sum2((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);
                Fill_data();
                All_statement_dataset("상품별매출집계표_상세", Textbox_21.Text, Textbox_22.Text, Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends data1[2] and data1[3]. Textbox_11 and Textbox_12 fill header slots one and two.
        /// </summary>
        private void fill_office_sale_sum2()
        {
            try
            {
                dt = Dbconn5.db_fill_office_sale_sum2((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);
                Fill_data();
                All_statement_dataset("업체별매출집계표", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Six-argument version of fill_office_sale_sum2. Textbox_11 and Textbox_12 fill slots one
        /// and two, and Textbox_21 and Textbox_22 fill slots three and four.
        /// </summary>
        private void fill_office_sale_sum3()
        {
            try
            {
                dt = Dbconn5.db_fill_office_sale_sum3((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);
                Fill_data();
                All_statement_dataset("업체별매출집계표_상세", Textbox_11.Text, Textbox_12.Text, Textbox_21.Text, Textbox_22.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends no dates. The arguments are data1[2], data1[3] and then data1[0]. Textbox_01 and
        /// Textbox_02 fill slots one and two, and Textbox_11 fills both slots three and four.
        /// </summary>
        private void fill_office_product_price()
        {
            try
            {
                dt = Dbconn5.db_fill_office_product_price(data1[2], data1[3], data1[0]);
                Fill_data();
                All_statement_dataset("업체별상품단가표", Textbox_01.Text, Textbox_02.Text, Textbox_11.Text, Textbox_11.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

          }

        /// <summary>
        /// Also sends no dates, but passes data1[0] first and then data1[2] and data1[3].
        /// Textbox_01 fills both slots three and four.
        /// </summary>
        private void fill_product_office_price()
        {
            try
            {
                dt = Dbconn5.db_fill_product_office_price(data1[0], data1[2], data1[3]);
                Fill_data();
                All_statement_dataset("상품별업체단가표", Textbox_11.Text, Textbox_12.Text, Textbox_01.Text, Textbox_01.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Sends only data1[2] with the dates. Textbox_11 fills both header slots one and two.
        /// </summary>
        private void fil_office_ledger()
        {
            try
            {
                dt = Dbconn5.db_fil_office_ledger((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2]);
                Fill_data();
                All_statement_dataset("거래처원장", Textbox_11.Text, Textbox_11.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Uses the same arguments and header layout as fil_office_ledger but calls the detail
        /// query.
        /// </summary>
        private void fil_office_ledger_detail()
        {
            try
            {
                dt = Dbconn5.db_fil_office_ledger_detail((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2]);
                Fill_data();
                All_statement_dataset("거래처원장_상세", Textbox_11.Text, Textbox_11.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Calls Dbconn5.db_product_buy_sum2 with both data1 pairs. Textbox_21 and Textbox_22 fill
        /// slots one and two, and Textbox_11 and Textbox_12 fill slots three and four.
        /// </summary>
        private void fill_product_sale_sum3()
        {
            try
            {
                dt = Dbconn5.db_product_buy_sum2((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);
                Fill_data();
                All_statement_dataset("상품별매입집계표_상세", Textbox_21.Text, Textbox_22.Text, Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }
        /// <summary>
        /// Calls Dbconn5.db_product_buy_total_sum with data1[2] and data1[3]. The text boxes fill
        /// header slots three and four.
        /// </summary>
        private void fill_product_sale_total_sum()
        {
            try
            {
                dt = Dbconn5.db_product_buy_total_sum((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);
                Fill_data();
                All_statement_dataset("상품별매입집계표", "", "", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Reads both data1 pairs. Textbox_11 and Textbox_12 fill slots one and two, and Textbox_21
        /// and Textbox_22 fill slots three and four.
        /// </summary>
        private void fill_office_sale_total_sum_detail()
        {
            try
            {
                dt = Dbconn5.db_office_sale_total_sum_detail((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3], data1[4], data1[5]);
                Fill_data();
                All_statement_dataset("업체별매입집계표_상세", Textbox_11.Text, Textbox_12.Text, Textbox_21.Text, Textbox_22.Text, "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

        /// <summary>
        /// Four-argument version of fill_office_sale_total_sum_detail. Only Textbox_11 and
        /// Textbox_12 are placed, in slots one and two.
        /// </summary>
        private void fill_office_sale_total_sum()
        {
            try
            {
                dt = Dbconn5.db_office_sale_total_sum((Datetime_start.Value.ToString("u").Substring(0, 10)), (Datetime_end.Value.ToString("u").Substring(0, 10)), data1[2], data1[3]);
                Fill_data();
                All_statement_dataset("업체별매입집계표", Textbox_11.Text, Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

        }

    }


}
