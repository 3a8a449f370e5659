using System;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using AxSHDocVw;
using mshtml;
namespace selvalin
{
    public partial class DIAGRAM : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the search button. It normalises the five from/to filter pairs, shows the wait
        /// panel, runs the report-filling method chosen by type_sub and then restores the UI.
        /// Main.running is a shared busy flag, so a click that arrives while a search is in
        /// progress does nothing.
        /// </summary>
        private void Button_1_search_Click(object sender, System.EventArgs e)
        {
            // The flag is checked here, set to true just before dispatch, and set back to false
            // after the try/catch. Because exceptions are caught inside, the reset at the end runs
            // even when a fill method throws.
            if (Main.running == false)
            {
                try
                {
                    // data1 holds five bound pairs: indexes 0/1, 2/3, 4/5, 6/7 and 8/9, each
                    // paired with a textbox pair. If one bound is empty, it takes the other
                    // bound's value. For example, data1[0]="" and data1[1]="A100" become "A100"
                    // and "A100", so a single value searches that exact key instead of an open
                    // range. When both bounds are empty, the inequality test fails and nothing
                    // changes.
                    if (data1[0] == "" && data1[1] != data1[0])
                    {
                        // The textbox is updated along with data1 so the form shows the bounds
                        // actually used for the search.
                        data1[0] = data1[1]; Textbox_01.Text = Textbox_02.Text;
                    }
                    // This mirrors the step above in the other direction. If the step above has
                    // just filled data1[0], both bounds are now equal, so this branch cannot undo
                    // it.
                    if (data1[1] == "" && data1[0] != data1[1])
                    {
                        data1[1] = data1[0]; Textbox_02.Text = Textbox_01.Text;
                    }
                    // The same fill rule for the second pair, indexes 2 and 3, shown in Textbox_11
                    // and Textbox_12.
                    if (data1[2] == "" && data1[3] != data1[2])
                    {
                        data1[2] = data1[3]; Textbox_11.Text = Textbox_12.Text;
                    }
                    if (data1[3] == "" && data1[2] != data1[3])
                    {
                        data1[3] = data1[2]; Textbox_12.Text = Textbox_11.Text;
                    }
                    // The same fill rule for the third pair, indexes 4 and 5, shown in Textbox_21
                    // and Textbox_22.
                    if (data1[4] == "" && data1[5] != data1[4])
                    {
                        data1[4] = data1[5]; Textbox_21.Text = Textbox_22.Text;
                    }
                    if (data1[5] == "" && data1[4] != data1[5])
                    {
                        data1[5] = data1[4]; Textbox_22.Text = Textbox_21.Text;
                    }
                    // The same fill rule for the fourth pair, indexes 6 and 7, shown in Textbox_31
                    // and Textbox_32.
                    if (data1[6] == "" && data1[7] != data1[6])
                    {
                        data1[6] = data1[7]; Textbox_31.Text = Textbox_32.Text;
                    }
                    if (data1[7] == "" && data1[6] != data1[7])
                    {
                        data1[7] = data1[6]; Textbox_32.Text = Textbox_31.Text;
                    }
                    // The same fill rule for the fifth pair, indexes 8 and 9, shown in Textbox_41
                    // and Textbox_42.
                    if (data1[8] == "" && data1[9] != data1[8])
                    {
                        data1[8] = data1[9]; Textbox_41.Text = Textbox_42.Text;
                    }
                    if (data1[9] == "" && data1[8] != data1[9])
                    {
                        data1[9] = data1[8]; Textbox_42.Text = Textbox_41.Text;
                    }
                    // This centres the wait panel horizontally and keeps its vertical position. A
                    // form 800 wide gives x = (800 - 280) / 2 = 260. A form narrower than 280
                    // would give a small or negative x, so x is pinned to 10 instead.
                    if (this.Size.Width < 280) Panel_wait.Location = new Point(10, Panel_wait.Location.Y);
                    else Panel_wait.Location = new Point((this.Size.Width - 280) / 2, Panel_wait.Location.Y);
                    // Refresh forces an immediate repaint, so the panel is visible before the
                    // search blocks the UI thread.
                    Panel_wait.Show(); Panel_wait.Refresh();
                    // The busy flag is raised only after the bound normalisation, so an exception
                    // in the normalisation code still leaves the flag false.
                    Main.running = true;
                    this.Cursor = Cursors.WaitCursor; Listview.Cursor = Cursors.WaitCursor;
                    // Rows from the previous search are removed before the selected report runs.
                    Listview.Items.Clear();

                    // type_sub selects exactly one fill method by its report name. A value that
                    // matches no case runs nothing, and the list stays empty after being cleared
                    // above.
                    switch (type_sub)
                    {
                        // Sales reports start here. The detail, per-customer and per-product
                        // reports each have their own method.
                        case "매출명세서":
                            fill_sale_detail();
                            break;
                        case "거래처별매출현황":
                            fill_office_sale_sum();
                            break;
                        case "상품별매출현황":
                            fill_products_sale_sum();
                            break;
                        // The _A and _B ledger variants call separate methods.
                        case "매출처원장_A":
                            fill_sale_office_detail();
                            break;
                        case "매출처원장_B":
                            fill_sale_office_detail_B();
                            break;
                        // Purchase reports mirror the sales cases above.
                        case "매입명세서":
                            fill_buy_detail();
                            break;
                        case "거래처별매입현황":
                            fill_office_buy_sum();
                            break;
                        case "상품별매입현황":
                            fill_products_buy_sum();
                            break;
                        case "매입처원장":
                            fill_buy_office_detail();
                            break;
                        // Combined purchase and sales reports follow, including the daily and
                        // per-customer ledgers.
                        case "매입매출명세서":
                            fill_buysale_detail();
                            break;
                        case "매입매출원장":
                            fill_buusale_total_detail();
                            break;
                        case "매입매출장_일별":
                            fill_buusale_date_detail();
                            break;
                        case "매입매출장_거래처별":
                            fill_buusale_office_detail();
                            break;
                        // Product price lists and stock movement reports follow: incoming,
                        // outgoing and combined.
                        case "상품단가표":
                            fill_product_unit_price();
                            break;
                        case "입고명세서":
                            fill_product_in_price();
                            break;
                        case "입고현황":
                            fill_in_product_sum();
                            break;
                        case "출고명세서":
                            fill_product_output_price();
                            break;
                        case "출고현황":
                            fill_out_product_sum();
                            break;
                        case "입출고명세서":
                            fill_product_inout_price();
                            break;
                        case "품목별입출고명세서":
                            fill_product_inout_price_dt();
                            break;
                        case "입출고현황":
                            fill_prosuct_inout_sum();
                            break;
                        // Collection, payment and receivable/payable summaries follow.
                        case "수금명세서":
                            fill_collect_price();
                            break;
                        case "수금현황":
                            fill_collector_price();
                            break;
                        case "지급명세서":
                            fill_payment_price();
                            break;
                        case "지급현황":
                            fill_paymentor_price();
                            break;
                        case "거래처별미수미지급현황":
                            fill_collect_payment_present();
                            break;
                        case "미수미지급집계표":
                            fill_nright_ngive_sum();
                            break;
                        // Cash, bank account and bill (어음) reports follow.
                        case "현금명세서":
                            fill_cash_price();
                            break;
                        case "은행계좌명세서":
                            fill_bank_price();
                            break;
                        case "은행계좌잔고현황":
                            fill_bank_remain_price();
                            break;
                        case "어음발생명세서":
                            fill_bill_depart_price();
                            break;
                        case "어음만기일명세서":
                            fill_bill_expire_price();
                            break;
                        case "받을어음명세서":
                            fill_billcollect_office_price();
                            break;
                        case "지급어음명세서":
                            fill_billpayment_office_price();
                            break;
                        // Staff sales, stock status and margin reports follow.
                        case "사원별영업현황":
                            fill_users_sale();
                            break;
                        case "사원별거래처영업현황":
                            fill_users_sale_right();
                            break;
                        case "재고현황":
                            fill_product_status();
                            break;
                        case "거래처별마진표":
                            fill_office_margin();
                            break;
                        // Card, expense/earning, bond/debt, transport, tax invoice and bank charge
                        // reports follow.
                        case "매출카드명세서":
                            fill_card_statement();
                            break;
                        case "비용수익명세서":
                            fill_expense_earning();
                            break;
                        case "비용수익현황":
                            fill_expense_earning_total();
                            break;
                        case "채권채무명세서":
                            fill_bond_debt_statement();
                            break;
                        case "채권채무현황":
                            fill_bon_debt_total();
                            break;
                        case "종합전표현황":
                            fill_business_status();
                            break;
                        case "운송비명세서":
                            fill_detail_trans();
                            break;
                        case "세금계산서합계표":
                            fill_tax_sum();
                            break;
                        case "세금계산서발행대장":
                            fill_tax_list();
                            break;
                        case "매입매출명세서_상세":
                            fill_buysale_detail_detail();
                            break;
                        case "은행수수료명세서":
                            fill_charge();
                            break;
                        // Aggregate sales and purchase tables follow, with detail variants,
                        // per-customer and per-product price tables, and the customer ledgers.
                        case "상품별매출집계표":
                            fill_product_sale_sum();
                            break;
                        case "업체별매출집계표":
                            fill_office_sale_sum2();
                            break;
                        case "담당별업체매출수금현황":
                            fill_users_office_sale_right();
                            break;
                        case "상품별매출집계표_상세":
                            fill_product_sale_sum2();
                            break;
                        case "업체별매출집계표_상세":
                            fill_office_sale_sum3();
                            break;
                        case "업체별상품단가표":
                            fill_office_product_price();
                            break;
                        case "상품별업체단가표":
                            fill_product_office_price();
                            break;
                        case "거래처원장":
                            fil_office_ledger();
                            break;
                        case "거래처원장_상세":
                            fil_office_ledger_detail();
                            break;
                        case "상품별매입집계표_상세":
                            fill_product_sale_sum3();
                            break;
                        case "상품별매입집계표":
                            fill_product_sale_total_sum();
                            break;
                        case "업체별매입집계표_상세":
                            fill_office_sale_total_sum_detail();
                            break;
                        case "업체별매입집계표":
                            fill_office_sale_total_sum();
                            break;
                    }
                }
                catch (Exception e1)
                {
                    // Any failure in a fill method is passed to exception() as the full exception
                    // text. It is not rethrown, so the cleanup below still runs.
                    exception(e1.ToString());
                }
                // Cleanup after every search: the wait panel is hidden, the cursors are restored
                // and the busy flag is cleared for the next click.
                Panel_wait.Hide(); Listview.Cursor = Cursors.Arrow;
                this.Cursor = Cursors.Arrow; Main.running = false;
            }
        }
        /// <summary>
        /// Builds the print header dataset for a report. It creates a one-row table of
        /// human-readable search-criteria labels and copies that row by position into the
        /// nine-column table final_con. It also adds a one-row table holding the five check flags.
        /// Only final_con and dt_users are added to Ds_print; Dt_print itself is used only as a
        /// staging table.
        /// </summary>
        private void All_statement_dataset(string type, string office1, string office2, string product1, string product2,
            string user1, string user2, string bank1, string bank2, string etc_name, string etc_choice, string card1, string card2)
        {
            try
            {

                // Each call replaces Ds_print and Dt_print, so no header from an earlier report is
                // carried over.
                Ds_print = new System.Data.DataSet(); Dt_print = new System.Data.DataTable("state_data");
                Dt_print.Columns.Add("type");
                if (type != "상품단가표" || type != "업체별상품단가표" || type != "상품별업체단가표")
                {
                    Dt_print.Columns.Add("period");
                }
                // An office column is added for every type except those listed, which are
                // per-product, staff, cash, bank or tax summaries. The label itself is filled in
                // further down.
                if (type != "상품별매출현황" && type != "상품별매출집계표" && type != "상품별매입집계표" && type != "상품별매입현황" && type != "입고현황" && type != "출고현황" && type != "입출고현황" && type != "상품단가표" && type != "재고현황" && type != "사원별영업현황" && type != "현금명세서" && type != "은행계좌명세서"
                    && type != "은행계좌잔고현황" && type != "세금계산서합계표")
                {
                    Dt_print.Columns.Add("office");
                }
                // Only product-oriented report types get a products column. This list must match
                // the list at the labelling step further down, otherwise a label would be written
                // to a column that does not exist.
                if (type == "매출명세서" || type == "상품별매출현황" || type == "상품별매출집계표" || type == "상품별매출집계표_상세" || type == "업체별매출집계표_상세"
                    || type == "상품별매입집계표" || type == "상품별매입집계표_상세" || type == "업체별매입집계표_상세"
                    || type == "상품별매입현황"
                    || type == "매입명세서" || type == "상품단가표" || type == "입고명세서" || type == "입고현황" || type == "출고명세서" ||
                    type == "출고현황" || type == "입출고명세서" || type == "품목별입출고명세서" || type == "입출고현황" || type == "재고현황"
                    || type == "비용수익명세서" || type=="비용수익현황" || type=="채권채무명세서" || type=="채권채무현황" || type=="종합전표현황" || type == "매입매출명세서_상세"
                    || type == "업체별상품단가표" || type == "상품별업체단가표")
                {
                    Dt_print.Columns.Add("products");
                }
                
                // A user column for staff-filtered report types. A second group of types gets the
                // same column below. The two lists share no type, so the column is never added
                // twice.
                if (type == "매출명세서" || type == "매입명세서" || type == "수금명세서" || type == "입고명세서" ||
                    type == "출고명세서" || type == "입출고명세서" || type == "사원별영업현황" || type == "사원별거래처영업현황" ||
                    type == "담당별업체매출수금현황" || type == "운송비명세서")
                {
                    Dt_print.Columns.Add("user");
                }
                // A bank column for bank reports and the tax invoice summary. The tax summary
                // reuses this column for its card1/card2 label.
                if (type == "은행계좌명세서" || type == "은행계좌잔고현황" || type == "세금계산서합계표" || type=="은행수수료명세서")
                {
                    Dt_print.Columns.Add("bank");
                }
                if (type == "은행계좌명세서" || type == "현금명세서" || type=="매출카드명세서")
                {
                    Dt_print.Columns.Add("user");
                }
                // The etc column exists only when etc_name is non-empty. The etc labelling further
                // down uses the same test, so a label is never written without a column.
                if (etc_name != "")
                {
                    Dt_print.Columns.Add("etc");
                }
                // Pads the header to six leading columns named by their index. Example: 현금명세서 with
                // no etc_name has type, period and user (3 columns), so this loop adds "3", "4"
                // and "5". With admin, time and tel added next, that gives the nine positions
                // final_con expects.
                for (int i = Dt_print.Columns.Count; i < 6; i++)
                {
                    Dt_print.Columns.Add(i.ToString());
                }
                // These three columns always come last. In the padded case they land at positions
                // 6 to 8, which are final_con's seven, eight and nine.
                Dt_print.Columns.Add("admin"); Dt_print.Columns.Add("time"); Dt_print.Columns.Add("tel");
                DataRow da = Dt_print.NewRow();
                da["type"] = type;
                // Balance and outstanding summaries show a single date ending in 현재. The "u"
                // format starts with the ten-character year-month-day part, so Substring(0, 10)
                // keeps the date and drops the time.
                if (type == "은행계좌잔고현황")
                {
                    da["period"] = "검색기간: " + Datetime_start.Value.ToString("u").Substring(0, 10) + " 현재";
                }
                else if (type == "미수미지급집계표")
                {
                    da["period"] = "검색기간: " + Datetime_start.Value.ToString("u").Substring(0, 10) + " 현재";
                }
                else if (type != "상품단가표" && type != "업체별상품단가표" && type != "상품별업체단가표" && type != "은행계좌잔고현황")
                {
                    da["period"] = "검색기간: " + Datetime_start.Value.ToString("u").Substring(0, 10) + " 부터 " + Datetime_end.Value.ToString("u").Substring(0, 10) + " 까지";
                }
                if (type != "상품별매출현황" && type != "상품별매출집계표" && type != "상품별매입집계표" && type != "상품별매입현황" && type != "입고현황" && type != "출고현황" && type != "입출고현황"
                    && type != "상품단가표" && type != "재고현황" && type != "사원별영업현황" && type != "현금명세서" && type != "은행계좌명세서"
                    && type != "은행계좌잔고현황" && type != "세금계산서합계표" && type != "매입매출명세서_상세")
                {
                    // Office label rule: a non-empty office1 that differs from office2 shows a
                    // range, and an equal pair shows a single office. With office1 empty, the two
                    // ledger types show a bare label and every other type shows 모든거래처.
                    if (office1 != "" && office1 != office2) da["office"] = "거래처검색: " + office1 + " 에서 " + office2 + " 까지";
                    else if (office1 != "" && office1 == office2) da["office"] = "거래처검색: " + office1;
                    else if(type=="거래처원장" || type=="거래처원장_상세") da["office"]="거래처검색:";
                    else da["office"] = "거래처검색: (모든거래처)";
                }
                if (type == "매출명세서" || type == "상품별매출현황" || type == "상품별매출집계표" || type == "상품별매출집계표_상세" || type == "업체별매출집계표_상세"
                    || type == "상품별매입집계표" || type == "상품별매입집계표_상세" || type == "업체별매입집계표_상세"
                    || type == "매입명세서" || type == "상품별매입현황" || type == "상품단가표" || type == "입고명세서" || type == "입고현황" || type == "출고명세서" ||
                    type == "출고현황" || type == "입출고명세서" || type == "품목별입출고명세서" || type == "입출고현황" || type == "재고현황"
                    || type == "매입매출명세서_상세" || type == "업체별상품단가표" || type == "상품별업체단가표")
                {
                    // The same three-way range rule for products: a range, a single product, or
                    // 모든상품 when product1 is empty.
                    if (product1 != "" && product1 != product2) da["products"] = "상품검색: " + product1 + " 에서 " + product2 + " 까지";
                    else if (product1 != "" && product1 == product2) da["products"] = "상품검색: " + product1;
                    else da["products"] = "상품검색: (모든상품)";
                }
                if (type == "매출명세서" || type == "매입명세서" || type == "수금명세서" || type == "입고명세서" ||
                    type == "출고명세서" || type == "입출고명세서" || type == "사원별영업현황" || type == "사원별거래처영업현황" ||
                    type == "담당별업체매출수금현황" || type == "운송비명세서"|| type=="은행계좌명세서" || type=="현금명세서" || type=="매출카드명세서")
                {
                    // The same range rule for staff. This list covers both groups that received
                    // the user column above.
                    if (user1 != "" && user1 != user2) da["user"] = "사원검색: " + user1 + " 에서 " + user2 + " 까지";
                    else if (user1 != "" && user1 == user2) da["user"] = "사원검색: " + user1;
                    else da["user"] = "사원검색: (모든사원)";
                }
                if (type == "은행계좌명세서" || type == "은행계좌잔고현황")
                {
                    // The same range rule for bank accounts. The tax invoice summary has a bank
                    // column but is excluded here, because its bank cell is set from card1/card2
                    // further down.
                    if (bank1 != "" && bank1 != bank2) da["bank"] = "계좌검색: " + bank1 + " 에서 " + bank2 + " 까지";
                    else if (bank1 != "" && bank1 == bank2) da["bank"] = "계좌검색: " + bank1;
                    else da["bank"] = "계좌검색: (모든계좌)";
                }
                if (etc_name != "")
                {
                    // etc_choice is an index string whose meaning depends on the report type. A
                    // choice that matches no branch or case leaves the etc cell empty.
                    if (type == "종합전표현황")
                    {
                        if (etc_choice=="0") da["etc"] = etc_name + ": 모든거래";
                        else if(etc_choice=="1") da["etc"]=etc_name + ": 상품구매(매입)";
                        else if(etc_choice=="2") da["etc"]=etc_name + ": 상품판매(매출)";
                        else if(etc_choice=="3") da["etc"]=etc_name + ": 수금";
                        else if(etc_choice=="4") da["etc"]=etc_name + ": 지급";
                        else if(etc_choice=="5") da["etc"]=etc_name + ": 기타입출금";
                    }
                    else if (type == "입고명세서" || type == "입고현황")
                    {
                        // Incoming-stock reasons for the incoming reports, "0" through "6". The
                        // outgoing block below uses the same indexes with outgoing wording.
                        switch (etc_choice)
                        {
                            case "0":
                                da["etc"] = etc_name + ": 모든입고";
                                break;
                            case "1":
                                da["etc"] = etc_name + ": 매입시";
                                break;
                            case "2":
                                da["etc"] = etc_name + ": 반품출시";
                                break;
                            case "3":
                                
                                da["etc"] = etc_name + ": 기증시";
                                break;
                            case "4":
                                da["etc"] = etc_name + ": 대여시";
                                break;
                            case "5":
                                da["etc"] = etc_name + ": 샘플시";
                                break;
                            case "6":
                                da["etc"] = etc_name + ": 지원시";
                                break;
                        }
                    }
                    else if (type == "출고명세서" || type == "출고현황")
                    {
                        switch (etc_choice)
                        {
                            case "0":
                                da["etc"] = etc_name + ": 모든출고";
                                break;
                            case "1":
                                da["etc"] = etc_name + ": 매출시";
                                break;
                            case "2":
                                da["etc"] = etc_name + ": 반품입시";
                                break;
                            case "3":
                                da["etc"] = etc_name + ": 기증시";
                                break;
                            case "4":
                                da["etc"] = etc_name + ": 대여시";
                                break;
                            case "5":
                                da["etc"] = etc_name + ": 샘플시";
                                break;
                            case "6":
                                da["etc"] = etc_name + ": 지원시";
                                break;
                        }
                    }
                    else if (type == "입출고명세서" || type == "품목별입출고명세서" || type == "입출고현황")
                    {
                        // The combined in/out reports use fifteen indexes. "1" to "7" are outgoing
                        // reasons and "8" to "14" are incoming reasons, with "0" meaning all.
                        switch (etc_choice)
                        {
                            case "0":
                                da["etc"] = etc_name + ": 모든입출고";
                                break;
                            case "1":
                                da["etc"] = etc_name + ": 매출시";
                                break;
                            case "2":
                                da["etc"] = etc_name + ": 반품출시";
                                break;
                            case "3":
                                da["etc"] = etc_name + ": 출고시기증";
                                break;
                            case "4":
                                da["etc"] = etc_name + ": 출고시대여";
                                break;
                            case "5":
                                da["etc"] = etc_name + ": 출고시샘플";
                                break;
                            case "6":
                                da["etc"] = etc_name + ": 출고시지원";
                                break;
                            case "7":
                                da["etc"] = etc_name + ": 출고시조립";
                                break;
                            case "8":
                                da["etc"] = etc_name + ": 매입시";
                                break;
                            case "9":
                                da["etc"] = etc_name + ": 반품입시";
                                break;
                            case "10":
                                da["etc"] = etc_name + ": 입고시기증";
                                break;
                            case "11":
                                da["etc"] = etc_name + ": 입고시대여";
                                break;
                            case "12":
                                da["etc"] = etc_name + ": 입고시샘플";
                                break;
                            case "13":
                                da["etc"] = etc_name + ": 입고시지원";
                                break;
                            case "14":
                                da["etc"] = etc_name + ": 입고시조립";
                                break;
                        }
                    }
                    else if (type == "세금계산서합계표")
                    {
                        // The tax summary maps "0" and "1" to 과세 and 비과세. It also puts a space
                        // before the colon, unlike the other labels.
                        if (etc_choice == "0") da["etc"] = etc_name + " : 과세";
                        else if(etc_choice=="1") da["etc"] = etc_name + " : 비과세";
                    }
                    else {
                        // For any other type, the raw etc_choice value is shown after the label
                        // instead of being mapped.
                        da["etc"] = etc_name + ": " + etc_choice;
                    }
                }
                // For the tax invoice summary, card2 acts as a selector (0 for 매입, 1 for sales by
                // transaction, 2 for sales by issued invoice) and card1 as the caption. The label
                // goes into the bank column. Any other card2 leaves that cell empty.
                if (type == "세금계산서합계표")
                {
                    switch (card2)
                    {
                        case "0": da["bank"] = card1 + ": 매입"; break;
                        case "1": da["bank"] = card1 + ": 매출(거래기준)"; break;
                        case "2": da["bank"] = card1 + ": 매출(세금계산서 발행기준)"; break;
                    }
                }
                // This runs after the general office labelling, so for the card report it
                // overwrites the office cell with a card range. The card report is not in the
                // office exclusion list, so the column exists.
                if (type == "매출카드명세서")
                {
                    if (card1 != "" && card1 == card2)
                    {
                        da["office"] = "검색카드: " + card1;
                    }
                    else if (card1 != "" && card1 != card2)
                    {
                        da["office"] = "검색카드: " + card1 + " 에서 " + card2 + " 까지";
                    }
                    else
                    {
                        da["office"] = "모든카드";
                    }
                }
                // For expense/earning types, office1 is a flag rather than an office: "0" means 비용
                // and anything else means 수익. office2 is an optional sub-category shown in
                // parentheses. This also overwrites the office label set earlier.
                if (type == "비용수익명세서" || type=="비용수익현황")
                {
                    if (office1 == "0")
                    {
                        if (office2 != "")
                            da["office"] = "항목구분: 비용(" + office2 + ")";
                        else da["office"] = "항목구분: 비용";
                    }
                    else
                    {
                        if (office2 != "")
                            da["office"] = "항목구분: 수익(" + office2 + ")";
                        else da["office"] = "항목구분: 수익";
                    }
                }
                // For bond/debt types, office1 is the caption and office2 the group, with an empty
                // group shown as 모든그룹. This also overwrites the earlier office label.
                if (type == "채권채무명세서" || type=="채권채무현황")
                {
                    if (office2 == "") da["office"] = office1 + ": (모든그룹)";
                    else if(office2!="") da["office"] = office1 + ": " + office2;
                }
                // Db_Admin's result is read at indexes 0 and 1, admin and tel, so it must hold at
                // least two entries. The time cell is today's date, trimmed the same way as the
                // period dates.
                string[] t = Dbconn2.Db_Admin();
                da["admin"] = t[0]; da["time"] = DateTime.Now.ToString("u").Substring(0, 10); da["tel"] = t[1];
                Dt_print.Rows.Add(da);
                // final_con has nine generic columns so the report can bind to fixed names
                // whatever type was chosen. Values are copied by position, so column order in
                // Dt_print decides which label lands in first through nine.
                final_con = new System.Data.DataTable("final2");
                final_con.Columns.Add("first");
                final_con.Columns.Add("second");
                final_con.Columns.Add("third");
                final_con.Columns.Add("fourth");
                final_con.Columns.Add("fiveth");
                final_con.Columns.Add("sixth");
                final_con.Columns.Add("seven");
                final_con.Columns.Add("eight");
                final_con.Columns.Add("nine");
                // Dt_print holds only the single header row built above, so this loop copies
                // exactly one row.
                for (int i = 0; i < Dt_print.Rows.Count; i++)
                {
                    DataRow temprow = final_con.NewRow();
                    for (int j = 0; j < Dt_print.Columns.Count; j++)
                    {
                        temprow[j] = Dt_print.Rows[i][j];
                    }
                    final_con.Rows.Add(temprow);
                }
                // dt_users stores the first five entries of check as strings in one row. check
                // must therefore hold at least five elements, or the assignment below throws and
                // is reported by the catch.
                dt_users = new DataTable("users");
                dt_users.Columns.Add("check1", System.Type.GetType("System.String"));
                dt_users.Columns.Add("check2", System.Type.GetType("System.String"));
                dt_users.Columns.Add("check3", System.Type.GetType("System.String"));
                dt_users.Columns.Add("check4", System.Type.GetType("System.String"));
                dt_users.Columns.Add("check5", System.Type.GetType("System.String"));
                DataRow dataRow = dt_users.NewRow();
                dataRow["check1"] = check[0]; dataRow["check2"] = check[1]; dataRow["check3"] = check[2];dataRow["check4"] = check[3];dataRow["check5"] = check[4];
                dt_users.Rows.Add(dataRow);
                // Only the positional table and the check table are published to the report
                // dataset, in this order.
                Ds_print.Tables.Add(final_con);
                Ds_print.Tables.Add(dt_users);
            }
            catch (System.Exception ex)
            {
                // A failure anywhere above is reported through exception(), and Ds_print may be
                // left without one or both tables.
                exception(ex.ToString());
            }
            
        }

    }
}
