/*
 * Turns the state of the trade-entry form into values for its side panels and into the tables a
 * printed slip or tax invoice is filled from. Call_data_input flattens one row of decide_datatable
 * into an 18-slot string array whose layout depends on the payment kind. Fill_office_data reads a
 * client's limit and balances into fields and caches them, then Fill_office_price adds the amount
 * currently entered to the matching cached balance. DataSet_input assembles item rows, page
 * subtotals, both parties, balances and totals into Ds_data, calling fill_datas2 to copy tax
 * invoice lines when printing "세금". Exceptions raised inside their try blocks are passed to
 * exception rather than rethrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
    public partial class INPUTTRADE : Form
    {
        /// <summary>
        /// Returns one payment line from row i of decide_datatable as an 18-slot string array. The
        /// integer call_type picks the layout: strictly between 0 and 10 gives "현금", strictly
        /// between 10 and 20 "은행", strictly between 20 and 30 "어음", and any other value, including
        /// 0, 10, 20 and 30 themselves, the "카드" layout. For example 15 passes the first test (15
        /// &gt;= 10), fails both halves of the second, and lands in the bank branch. Slots a layout
        /// does not write stay null.
        /// </summary>
        private string[] Call_data_input(int i)
        {
            string[] call_record;
            // Parsed outside every try block, so a call_type that is not an integer throws out of
            // this method to the caller instead of being reported.
            int call_type = Convert.ToInt32(this.decide_datatable.Rows[i]["call_type"].ToString());
            if ((0 >= call_type) || (call_type >= 10))
            {
                if ((10 >= call_type) || (call_type >= 20))
                {
                    if ((20 >= call_type) || (call_type >= 30))
                    {
                        // Card layout: slot 9 carries card_per and slot 10 the constant "1"; slots
                        // 11 to 15 and 17 stay null, and slot 16 (0x10) holds the row's num.
                        call_record = new string[18];
                        try
                        {
                            // Slots 0 to 4, 6, 7 and 16 are filled the same way in all four
                            // layouts: kind label, converted trade type, date, client number, user
                            // number, call_type, price and num.
                            call_record[0] = "카드";
                            call_record[1] = this.Type_change_int(this.type).ToString();
                            // The "u" format begins with the year-month-day part, so the first ten
                            // characters give the trade date without the time.
                            call_record[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                            call_record[3] = this.office_num;
                            call_record[4] = this.user_num;
                            call_record[5] = this.decide_datatable.Rows[i]["out__num"].ToString();
                            call_record[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                            call_record[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                            call_record[8] = this.decide_datatable.Rows[i]["call_option"].ToString();
                            call_record[9] = this.decide_datatable.Rows[i]["card_per"].ToString();
                            call_record[10] = "1";
                            call_record[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                        }
                        catch (Exception exception2)
                        {
                            // If a column is missing, the exception is reported and the partly
                            // filled array is still returned.
                            exception(exception2.ToString());
                        }
                    }
                    else
                    {
                        // Note layout: the "1" flag moves to slot 9, and slot 10 receives card_per
                        // only when call_type is exactly "23"; for any other value it stays null.
                        call_record = new string[18];
                        try
                        {
                            call_record[0] = "어음";
                            call_record[1] = this.Type_change_int(this.type).ToString();
                            call_record[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                            call_record[3] = this.office_num;
                            call_record[4] = this.user_num;
                            call_record[5] = this.decide_datatable.Rows[i]["out__num"].ToString();
                            call_record[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                            call_record[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                            call_record[8] = this.decide_datatable.Rows[i]["call_option"].ToString();
                            call_record[9] = "1";
                            if (this.decide_datatable.Rows[i]["call_type"].ToString() == "23")
                            {
                                call_record[10] = this.decide_datatable.Rows[i]["card_per"].ToString();
                            }
                            call_record[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                        }
                        catch (Exception exception)
                        {
                            this.exception(exception.ToString());
                        }
                    }
                }
                else
                {
                    // Bank layout is the only one that uses slots 11 to 14 and 17: the outgoing
                    // and incoming account columns fill slots 8 to 11, the option moves to 12, the
                    // "1" flag sits in 14 and the row's charge in 17 (0x11). Slot 5 is an empty
                    // string here rather than out__num.
                    call_record = new string[18];
                    try
                    {
                        call_record[0] = "은행";
                        call_record[1] = this.Type_change_int(this.type).ToString();
                        call_record[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                        call_record[3] = this.office_num;
                        call_record[4] = this.user_num;
                        call_record[5] = "";
                        call_record[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                        call_record[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                        call_record[8] = this.decide_datatable.Rows[i]["out__num"].ToString();
                        call_record[9] = this.decide_datatable.Rows[i]["out_number"].ToString();
                        call_record[10] = this.decide_datatable.Rows[i]["in__num"].ToString();
                        call_record[11] = this.decide_datatable.Rows[i]["in_number"].ToString();
                        call_record[12] = this.decide_datatable.Rows[i]["call_option"].ToString();
                        call_record[13] = "";
                        call_record[14] = "1";
                        call_record[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                        call_record[0x11] = this.decide_datatable.Rows[i]["charge"].ToString();
                    }
                    catch (Exception exception3)
                    {
                        exception(exception3.ToString());
                    }
                }
            }
            else
            {
                // Cash layout leaves slots 5 and 8 as empty strings, puts the "1" flag in slot 9,
                // and otherwise fills only the common slots.
                call_record = new string[18];
                try
                {
                    call_record[0] = "현금";
                    call_record[1] = this.Type_change_int(this.type).ToString();
                    call_record[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                    call_record[3] = this.office_num;
                    call_record[4] = this.user_num;
                    call_record[5] = "";
                    call_record[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                    call_record[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                    call_record[8] = "";
                    call_record[9] = "1";
                    call_record[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                }
                catch (Exception exception4)
                {
                    exception(exception4.ToString());
                }
            }
            // Every branch allocates the array before its try, so the returned value is never null
            // even when filling fails part way.
            return call_record;
        }

        /// <summary>
        /// 선택한 거래처 거래정보 set
        /// </summary>

        private void Fill_office_data(string _num)
        {
            // Loads one client's credit limit, contact details, last trade date and two balances,
            // shows them, caches the balances and limit in office_price_in, office_price_out and
            // olimit_price, and ends by calling Fill_office_price so the shown balances include
            // the current entry. Index use here: 0 limit, 1 phone, 2 fax, 3 last trade date, 4 the
            // office_price_in balance, 5 the office_price_out balance.
            string[] office_data;
            try
            {
                // DoEvents lets pending window messages, such as repaints, run before the database
                // call holds the UI thread.
                Application.DoEvents();
                int index;
                // A keyindex of 0 or -1 sends only the client number; any other value is appended
                // after a comma, e.g. "1200,57", so the lookup also receives that key.
                if (((this.keyindex == 0L) || (this.keyindex == -1L)))
                    office_data = Dbconn.Db_load_office_data(_num);
                else
                    office_data = Dbconn.Db_load_office_data(_num + "," + this.keyindex);

                // Null slots become "(없음)", which is both what the fields show for a missing value
                // and the marker the next test uses to detect that no limit came back.
                for (index = 0; index < office_data.Length; index++)
                {
                    if (office_data[index] == null)
                        office_data[index] = "(없음)";
                }

                // When the partner's row is not found (office_data[0] is "(없음)"), the cached balances
                // and limit are cleared, but the other client fields are not refreshed and their
                // previous values stay on screen. The balance recalculation below still runs.
                if (office_data[0] != "(없음)")
                {
                    this.Textbox_olimit_price.Text = this.com_clong(office_data[0], true) + "원";
                    this.Textbox_ophone.Text = office_data[1];
                    this.Textbox_ofax.Text = office_data[2];
                    // 최종거래일이 있으면 표시, 없으면 (거래없음)
                    if (office_data[3].Length == 10)
                        this.Textbox_ordate.Text = office_data[3].Substring(0, 10);
                    else
                        this.Textbox_ordate.Text = "(거래없음)";

                    // These cached values are the base Fill_office_price adds the current trade
                    // to, so they must be set before the call at the end of this method.
                    office_price_in = this.Dbconn.ConvertInt64(office_data[4]);
                    office_price_out = this.Dbconn.ConvertInt64(office_data[5]);
                    this.olimit_price = this.Dbconn.ConvertInt64(office_data[0]);

                    // The field turns red when the limit is below the office_price_in balance,
                    // e.g. a limit of 1,000,000 against a balance of 1,200,000.
                    if (office_data[4] != "0")
                    {
                        if (this.Dbconn.ConvertInt64(office_data[0]) < this.Dbconn.ConvertInt64(office_data[4]))
                            this.Textbox_adabt.ForeColor = Color.Red;
                        this.Textbox_adabt.Text = this.com_clong(office_data[4], true) + "원";
                    }
                    else
                        this.Textbox_adabt.Text = "0원";

                    if (office_data[5] != "0")
                        this.Textbox_ogive.Text = this.com_clong(office_data[5], true) + "원";
                    else
                        this.Textbox_ogive.Text = "0원";
                }
                else
                {
                    // Zeroed so Fill_office_price does not build on the cached balances of a
                    // previously loaded client.
                    office_price_in = 0;
                    office_price_out = 0;
                    this.olimit_price = 0;
                }
                // Runs whether or not the client was found, so both balance fields are rewritten
                // from the cache either way.
                this.Fill_office_price();
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }


        /// <summary>
        /// Shows the client's balances as they will stand once the current trade counts. office_num
        /// "0" means no client, which clears both fields and the cache. Otherwise the amount in
        /// Textbox_bnright_price goes onto office_price_in when type starts with "매출" and onto
        /// office_price_out for any other type; e.g. 100,000 cached plus 50,000 entered shows
        /// 150,000원. The cached fields are read but not changed, so calling this again after each
        /// edit does not accumulate.
        /// </summary>
        private void Fill_office_price()
        {
            if (office_num == "0")
            {
                office_price_in = 0;
                office_price_out = 0;
                Textbox_adabt.Text = "";
                Textbox_ogive.Text = "";
            }
            else
            {
                long in_price = office_price_in;
                long out_price = office_price_out;

                // type must hold at least two characters or Substring throws, and this method has
                // no catch.
                if (type.Substring(0, 2) == "매출")
                    in_price = office_price_in + Dbconn.ConvertInt64(decom(Textbox_bnright_price.Text));
                else
                    out_price = office_price_out + Dbconn.ConvertInt64(decom(Textbox_bnright_price.Text));

                // Compared against the total including the current amount, e.g. a limit of 120,000
                // against 100,000 plus 50,000 turns the field red.
                if (olimit_price < in_price)
                    Textbox_adabt.ForeColor = Color.Red;

                Textbox_adabt.Text = com_clong(in_price.ToString(), true) + "원";
                Textbox_ogive.Text = com_clong(out_price.ToString(), true) + "원";
            }
        }



        /// <summary>
        /// 선택제품 정보 set
        /// </summary>
        private void Fill_product_data(string _num, double unit)
        {
            // Fills the product panel from the first row Db_product_infor returns for this
            // product, client and trade type. When no row comes back, the fields keep their
            // previous text. A negative current stock turns Textbox_pnow_unit red.
            try
            {
                DataTable dt = this.Dbconn.Db_product_infor(_num, this.office_num, this.type);
                if (dt.Rows.Count != 0)
                {
                    if (Convert.ToDouble(dt.Rows[0]["pnow_unit"].ToString()) < 0.0)
                        Textbox_pnow_unit.ForeColor = Color.Red;
                    Textbox_pnow_unit.Text = dt.Rows[0]["pnow_unit"].ToString();
                    Textbox_lastsale.Text = dt.Rows[0]["last_date"].ToString();
                    Textbox_lastprice.Text = dt.Rows[0]["last_price"].ToString();
                    Textbox_pright_unit.Text = dt.Rows[0]["pright_unit"].ToString();
                    Textbox_stock_price.Text = dt.Rows[0]["pstock_price"].ToString();
                }
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }


        /// <summary>
        /// 제품 출력을 위한 Dataset 생성
        /// </summary>
        private void DataSet_input(string print_type)
        {


            // Rebuilds Ds_data for printing. It builds item rows from Listview and Dt_product,
            // then extra rows for card fee, discount, other costs and memo. It adds page subtotals
            // in tran_sub, blank rows to fill the last page, and summary totals in datas1. It also
            // fills date and balances in other, both parties in users, and the check flags.
            // tax_count is the number of rows per printed page and must be positive, because it is
            // used as a divisor.
            try
            {
                // New objects on every call, so rows from an earlier print never carry into the
                // next one.
                this.Ds_data = new DataSet();
                this.Dt_users = new DataTable("users");
                this.Dt_datas = new DataTable("datas");
                this.Dt_datas1 = new DataTable("datas1");
                this.Dt_other = new DataTable("other");

                this.Dt_users.Columns.Add("snumber");
                this.Dt_users.Columns.Add("snames");
                this.Dt_users.Columns.Add("sname");
                this.Dt_users.Columns.Add("sphone");
                this.Dt_users.Columns.Add("saddress");
                this.Dt_users.Columns.Add("soption1");
                this.Dt_users.Columns.Add("soption2");
                this.Dt_users.Columns.Add("cnumber");
                this.Dt_users.Columns.Add("cnames");
                this.Dt_users.Columns.Add("cname");
                this.Dt_users.Columns.Add("cphone");
                this.Dt_users.Columns.Add("caddress");
                this.Dt_users.Columns.Add("coption1");
                this.Dt_users.Columns.Add("coption2");
                this.Dt_users.Columns.Add("sfax");
                this.Dt_users.Columns.Add("office");
                // The stamp column is typed as a byte array so binary data from the member table
                // can be stored in it unchanged.
                this.Dt_users.Columns.Add("stamp", System.Type.GetType("System.Byte[]"));

                this.Dt_other.Columns.Add("year");
                this.Dt_other.Columns.Add("month");
                this.Dt_other.Columns.Add("day");
                this.Dt_other.Columns.Add("tran_number");
                this.Dt_other.Columns.Add("tran_bremain");
                this.Dt_other.Columns.Add("tran_remain");
                this.Dt_other.Columns.Add("tax_check");

                // Dt_datas mirrors the Listview headers, renaming "부가세" to "세액". The row code
                // below writes 번호, 구분, 상품명, 규격, 상세규격, 단위, 단가, 수량, 공급가액, 세액 and 메모 by name, so
                // those headers must exist or every item row fails. Two headers with the same text
                // make Columns.Add throw and stop the whole build.
                for (int index = 0; index < this.Listview.Columns.Count; index++)
                {
                    if (this.Listview.Columns[index].Text == "부가세")
                    {
                        this.Dt_datas.Columns.Add("세액");
                    }
                    else
                    {
                        this.Dt_datas.Columns.Add(this.Listview.Columns[index].Text);
                    }
                }

                this.Dt_datas.Columns.Add("제품코드");
                this.Dt_datas.Columns.Add("numbers");
                // tran_sub receives one subtotal row per printed page, identified by sub_num.
                this.Dt_transub = new DataTable("tran_sub");
                this.Dt_transub.Columns.Add("all_supply");
                this.Dt_transub.Columns.Add("all_tax");
                this.Dt_transub.Columns.Add("all_total");
                this.Dt_transub.Columns.Add("sub_num");
                int item_index = 0;

                // Listview item k is assumed to match Dt_product row k. A row whose fill throws is
                // reported and dropped, and the loop moves on to the next item.
                while (item_index < this.Listview.Items.Count)
                {
                    try
                    {
                        DataRow row = this.Dt_datas.NewRow();
                        row["번호"] = this.Listview.Items[item_index].Text;
                        row["구분"] = this.Dt_product.Rows[item_index]["sub_type"].ToString();
                        row["상품명"] = this.Dt_product.Rows[item_index]["pname"].ToString();
                        row["규격"] = this.Dt_product.Rows[item_index]["pstandard"].ToString();
                        row["상세규격"] = this.Dt_product.Rows[item_index]["pdstandard"].ToString();
                        row["단위"] = this.Dt_product.Rows[item_index]["punit"].ToString();
                        row["단가"] = this.com(this.Dt_product.Rows[item_index]["stock_price"].ToString(), true, "price");
                        // Return lines ("반품입", "반품출") are printed with quantity, supply and tax
                        // negated, e.g. a stored unit of 5 prints as -5.
                        if ((row["구분"].ToString() == "반품입") || (row["구분"].ToString() == "반품출"))
                        {
                            row["수량"] = this.com((Convert.ToDouble(this.Dt_product.Rows[item_index]["unit"].ToString()) * -1.0).ToString(), true, "unit");
                            row["공급가액"] = this.com_clong((Convert.ToDouble(this.Dt_product.Rows[item_index]["supply_price"].ToString()) * -1.0).ToString(), true);
                            row["세액"] = this.com_clong((Convert.ToDouble(this.Dt_product.Rows[item_index]["tax_price"].ToString()) * -1.0).ToString(), true);
                        }
                        else
                        {
                            row["수량"] = this.com(this.Dt_product.Rows[item_index]["unit"].ToString(), true, "unit");
                            row["공급가액"] = this.com_clong(this.Dt_product.Rows[item_index]["supply_price"].ToString(), true);
                            row["세액"] = this.com_clong(this.Dt_product.Rows[item_index]["tax_price"].ToString(), true);
                        }

                        row["제품코드"] = this.Dt_product.Rows[item_index]["pcode"].ToString();
                        row["메모"] = this.Dt_product.Rows[item_index]["memo"].ToString();
                        // numbers keeps the 1-based item position, because 번호 is overwritten with
                        // a page number further down.
                        row["numbers"] = item_index + 1;
                        Dt_datas.Rows.Add(row);
                    }

                    catch (Exception exception)
                    {
                        this.exception(exception.ToString());
                    }
                    item_index++;
                }
                DataRow extra_row;
                // Each extra row starts blank in every column with 0 in the first, so only the
                // named fields show. Card fee and other costs print as entered.
                if (this.Textbox_card_price.Text != "0")
                {
                    extra_row = this.Dt_datas.NewRow();
                    for (int k = 0; k < this.Dt_datas.Columns.Count; k++)
                    {
                        extra_row[k] = "";
                    }
                    extra_row[0] = 0;
                    extra_row["상품명"] = "카드수수료";
                    extra_row["공급가액"] = this.com_clong(this.Textbox_card_price.Text, true);
                    Dt_datas.Rows.Add(extra_row);
                }
                int discount_col;
                if (this.Textbox_sale_price.Text != "0")
                {
                    extra_row = this.Dt_datas.NewRow();
                    for (discount_col = 0; discount_col < this.Dt_datas.Columns.Count; discount_col++)
                    {
                        extra_row[discount_col] = "";
                    }
                    extra_row[0] = 0;
                    extra_row["상품명"] = "할인액";
                    // The discount is negated so it reduces the printed supply, e.g. 3000 entered
                    // prints as -3,000.
                    extra_row["공급가액"] = this.com_clong((Convert.ToDouble(this.Textbox_sale_price.Text) * -1.0).ToString(), true);
                    Dt_datas.Rows.Add(extra_row);
                }
                int cost_col;
                if (this.Textbox_betc_price.Text != "0")
                {
                    extra_row = this.Dt_datas.NewRow();
                    for (cost_col = 0; cost_col < this.Dt_datas.Columns.Count; cost_col++)
                    {
                        extra_row[cost_col] = "";
                    }
                    extra_row[0] = 0;
                    extra_row["상품명"] = "제비용";
                    extra_row["공급가액"] = this.com_clong(this.Textbox_betc_price.Text, true);
                    Dt_datas.Rows.Add(extra_row);
                }
                int memo_col;
                // The memo is written into the 제품코드 column. A memo row is also added when no row
                // exists at all, so the item table is never empty. With no memo, the configured
                // tranmemo is used instead when tranmemocheck is "True"; dt_config must have at
                // least one row.
                if ((this.one_memo != "") || (this.Dt_datas.Rows.Count == 0))
                {
                    extra_row = this.Dt_datas.NewRow();
                    for (memo_col = 0; memo_col < this.Dt_datas.Columns.Count; memo_col++)
                    {
                        extra_row[memo_col] = "";
                    }
                    extra_row[0] = 0;
                    extra_row["제품코드"] = this.one_memo;
                    Dt_datas.Rows.Add(extra_row);
                }
                else
                {
                    if (this.dt_config.Rows[0]["tranmemocheck"].ToString() == "True")
                    {
                        extra_row = this.Dt_datas.NewRow();
                        for (memo_col = 0; memo_col < this.Dt_datas.Columns.Count; memo_col++)
                        {
                            extra_row[memo_col] = "";
                        }
                        extra_row[0] = 0;
                        extra_row["제품코드"] = this.dt_config.Rows[0]["tranmemo"];
                        Dt_datas.Rows.Add(extra_row);
                    }
                }
                // Subtotals and page padding are built only when Dt_product has rows.
                if (this.Dt_product.Rows.Count != 0)
                {
                    int row_index;
                    double supply_sum = 0.0;
                    double tax_sum = 0.0;
                    int page_index = 0;
                    for (row_index = 0; row_index < this.Dt_datas.Rows.Count; row_index++)
                    {
                        // At the first row of each page after the first (row_index a multiple of
                        // tax_count), a subtotal for the page just finished is written with
                        // sub_num page_index. Only then are that row's own amounts added. With
                        // tax_count 10 and 23 rows, subtotals are written at rows 10 and 20
                        // (sub_num 0 and 1), and the final one after the loop gets sub_num 2.
                        if ((row_index != 0) && (row_index % this.tax_count == 0))
                        {
                            // tranresult "2" prints blank page subtotals while the sums keep
                            // running, so only the final row shows a figure. "0" resets the sums
                            // after each page, so every subtotal covers one page. Any other value
                            // keeps them cumulative. Example with pages worth 100 and 200: "0"
                            // gives 100 then 200, other values give 100 then 300.
                            if (this.dt_config.Rows[0]["tranresult"].ToString() == "2")
                            {
                                extra_row = this.Dt_transub.NewRow();
                                extra_row["all_supply"] = " ";
                                extra_row["all_tax"] = " ";
                                extra_row["all_total"] = " ";
                                extra_row["sub_num"] = page_index;
                                Dt_transub.Rows.Add(extra_row);
                            }
                            else
                            {
                                extra_row = this.Dt_transub.NewRow();
                                extra_row["all_supply"] = this.com_clong(supply_sum.ToString(), true);
                                // Per-page tax shows only when trantax is "True", though the page
                                // total still includes it; the final subtotal after the loop
                                // always shows tax.
                                if (this.dt_config.Rows[0]["trantax"].ToString() == "True")
                                    extra_row["all_tax"] = this.com_clong(tax_sum.ToString(), true);
                                else
                                    extra_row["all_tax"] = "";
                                extra_row["all_total"] = this.com_clong((supply_sum + tax_sum).ToString(), true);
                                extra_row["sub_num"] = page_index;
                                Dt_transub.Rows.Add(extra_row);
                                if (this.dt_config.Rows[0]["tranresult"].ToString() == "0")
                                {
                                    supply_sum = 0.0;
                                    tax_sum = 0.0;
                                }
                            }

                            page_index++;
                            // The row that opens a new page is added to the running sums here.
                            // continue then skips the general accumulation below so the row is not
                            // counted twice.
                            if ((this.Dt_datas.Rows[row_index]["공급가액"].ToString() != "") && (this.Dt_datas.Rows[row_index]["상품명"].ToString() != "카드수수료") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "기증"))
                            {
                                supply_sum += Convert.ToDouble(this.Dt_datas.Rows[row_index]["공급가액"].ToString());
                            }
                            if ((this.Dt_datas.Rows[row_index]["세액"].ToString() != "") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "기증"))
                            {
                                tax_sum += Convert.ToDouble(this.Dt_datas.Rows[row_index]["세액"].ToString());
                            }
                            continue;
                        }
                        // Rows typed 샘플, 대여 or 기증 and rows with a blank amount are left out of the
                        // sums. Padding rows are only added after this loop, so they never reach
                        // it.
                        if ((this.Dt_datas.Rows[row_index]["공급가액"].ToString() != "") &&
                            (this.Dt_datas.Rows[row_index]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "기증"))
                        {
                            supply_sum += Convert.ToDouble(this.Dt_datas.Rows[row_index]["공급가액"].ToString());
                        }
                        if ((this.Dt_datas.Rows[row_index]["세액"].ToString() != "") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[row_index]["구분"].ToString() != "기증"))
                        {
                            tax_sum += Convert.ToDouble(this.Dt_datas.Rows[row_index]["세액"].ToString());
                        }
                    }

                    // The subtotal for the last page is written after the loop, since no later row
                    // triggers it.
                    extra_row = this.Dt_transub.NewRow();
                    extra_row["all_supply"] = this.com_clong(supply_sum.ToString(), true);
                    extra_row["all_tax"] = this.com_clong(tax_sum.ToString(), true);
                    extra_row["all_total"] = this.com_clong((supply_sum + tax_sum).ToString(), true);
                    extra_row["sub_num"] = page_index;
                    Dt_transub.Rows.Add(extra_row);
                    // Blank rows pad the table to whole pages: 23 rows with tax_count 10 leave 3
                    // on the last page, so 7 blank rows are added for 30.
                    if ((this.Dt_datas.Rows.Count % this.tax_count) != 0)
                    {
                        int last_page_rows = 0;
                        int count = 0;

                        last_page_rows = this.Dt_datas.Rows.Count % this.tax_count;

                        count = this.tax_count - last_page_rows;

                        if (count != 0)
                        {
                            for (row_index = 0; row_index < count; row_index++)
                            {
                                extra_row = this.Dt_datas.NewRow();
                                for (int k = 0; k < this.Dt_datas.Columns.Count; k++)
                                {
                                    extra_row[k] = "";
                                }
                                Dt_datas.Rows.Add(extra_row);
                            }



                        }
                    }
                }


                // 번호 is replaced by a zero-based page number from integer division, e.g. row 23
                // with tax_count 10 gives 2, matching that page's sub_num. When tran_check is set,
                // the divisor is 48 instead.
                for (int i = 0; i < Dt_datas.Rows.Count; i++)
                {

                    if (tran_check)
                    {
                        //거래명세서 합계 48
                        this.Dt_datas.Rows[i]["번호"] = this.Dbconn.ConvertInt64((double)(i / 48));
                    }
                    else
                    {
                        this.Dt_datas.Rows[i]["번호"] = this.Dbconn.ConvertInt64((double)(i / this.tax_count));
                    }
                }
                // datas1 starts from the table Make_datas returns; the branches below write into
                // its first row, so that row must exist.
                this.Dt_datas1 = this.Dbconn.Make_datas();

                // For "세금" the tax invoice list is refreshed first, then Db_tax_sum_print_check on
                // tax_out decides: false leads to fill_datas2, true to fill_datas1. This runs
                // before tax_number is copied into other, so a number set by fill_datas2 is the
                // one printed.
                if (print_type == "세금")
                {
                    this.new_tax_list_add();
                    if (!this.Dbconn.Db_tax_sum_print_check(this.tax_out))
                    {
                        this.fill_datas2();
                    }
                    else
                    {
                        this.fill_datas1();
                    }
                }

                else if (print_type == "세금")
                {
                    DataRow tax_sum_row = this.Dt_datas1.Rows[0];
                    tax_sum_row["sum_supply"] = decom(this.Textbox_bsupply_price.Text);
                    tax_sum_row["sum_tex"] = decom(this.Textbox_amount.Text);
                    tax_sum_row["tex_total"] = this.com_clong((this.Dbconn.ConvertInt64(decom(this.Textbox_bsupply_price.Text)) + this.Dbconn.ConvertInt64(decom(this.Textbox_amount.Text))).ToString(), true);
                }

                else
                {
                    // For any other print type the totals come from the form: supply is the total
                    // price minus tax, e.g. 110,000 with tax 10,000 gives 100,000, and the grand
                    // total is the total price itself.
                    DataRow sum_row = this.Dt_datas1.Rows[0];

                    sum_row["sum_supply"] = decom((this.Dbconn.ConvertInt64(decom(this.Textbox_bprice.Text)) - this.Dbconn.ConvertInt64(decom(this.Textbox_amount.Text))).ToString());
                    sum_row["sum_tex"] = decom(this.Textbox_amount.Text);
                    sum_row["tex_total"] = this.com_clong(decom(this.Textbox_bprice.Text), true);

                }
                DataRow other_row = this.Dt_other.NewRow();
                other_row["year"] = this.dateTimePicker1.Value.Year.ToString();
                other_row["month"] = this.dateTimePicker1.Value.Month.ToString();
                other_row["day"] = this.dateTimePicker1.Value.Day.ToString();
                other_row["tran_number"] = this.tax_number;
                double prev_balance = 0.0;
                // prev_balance is the client's balance up to the trade date, as computed by
                // tran_office_nright. The previous balance and the remaining balance both start
                // from it.
                prev_balance = this.Dbconn.tran_office_nright(this.office_num, this.dateTimePicker1.Value.ToString("u").Substring(0, 10), this.keyindex, this.dt_config.Rows[0]["tranremain3"].ToString());
                // tranremain1 controls the previous-balance line and tranremain2 the remaining
                // balance; a disabled line prints as an empty string.
                if (this.dt_config.Rows[0]["tranremain1"].ToString() == "True")
                {
                    other_row["tran_bremain"] = this.com_clong(prev_balance.ToString(), true);
                }
                else
                {
                    other_row["tran_bremain"] = "";
                }
                if (this.dt_config.Rows[0]["tranremain2"].ToString() == "True")
                {
                    other_row["tran_remain"] = this.com_clong(prev_balance.ToString(), true);
                    // The current amount is added only when it is non-empty, not "0", and passes
                    // check_num, e.g. 300,000 plus 50,000 gives 350,000; otherwise the remaining
                    // balance equals the previous one.
                    if ((this.Textbox_bnright_price.Text != "") && (this.Textbox_bnright_price.Text != "0"))
                    {
                        if (this.check_num(this.decom(this.Textbox_bnright_price.Text)))
                            other_row["tran_remain"] = this.com_clong((prev_balance + Convert.ToDouble(this.Textbox_bnright_price.Text)).ToString(), true);
                        else
                            other_row["tran_remain"] = this.com_clong(prev_balance.ToString(), true);
                    }
                    else
                        other_row["tran_remain"] = this.com_clong(prev_balance.ToString(), true);
                }
                else
                {
                    other_row["tran_remain"] = "";
                }
                // tax_check is stored as the lower-case strings "true" or "false".
                if (this.dt_config.Rows[0]["trantax"].ToString() == "True")
                {
                    other_row["tax_check"] = "true";
                }
                else
                {
                    other_row["tax_check"] = "false";
                }
                Dt_other.Rows.Add(other_row);
                // For sales the member table replaces the users table built above as it is. For
                // any other type the same data is copied into that table with the s and c columns
                // swapped, so the two parties trade places on the printout, and sfax and office
                // are left blank. member_table must have at least one row.
                if (this.type.Substring(0, 2) == "매출")
                {
                    this.Dt_users = this.Dbconn.Crystal_member(this.office_num, this.tax_out, load_office);
                }
                else //매입
                {
                    DataTable member_table = this.Dbconn.Crystal_member(this.office_num, this.tax_out, load_office);
                    DataRow user_row = this.Dt_users.NewRow();
                    user_row["snumber"] = member_table.Rows[0]["cnumber"];
                    user_row["snames"] = member_table.Rows[0]["cnames"];
                    user_row["sname"] = member_table.Rows[0]["cname"];
                    user_row["sphone"] = member_table.Rows[0]["cphone"];
                    user_row["saddress"] = member_table.Rows[0]["caddress"];
                    user_row["soption1"] = member_table.Rows[0]["coption1"];
                    user_row["soption2"] = member_table.Rows[0]["coption2"];
                    user_row["cnumber"] = member_table.Rows[0]["snumber"];
                    user_row["cnames"] = member_table.Rows[0]["snames"];
                    user_row["cname"] = member_table.Rows[0]["sname"];
                    user_row["cphone"] = member_table.Rows[0]["sphone"];
                    user_row["caddress"] = member_table.Rows[0]["saddress"];
                    user_row["coption1"] = member_table.Rows[0]["soption1"];
                    user_row["coption2"] = member_table.Rows[0]["soption2"];
                    user_row["sfax"] = "";
                    user_row["office"] = "";
                    user_row["stamp"] = member_table.Rows[0]["stamp"];
                    this.Dt_users.Rows.Add(user_row);
                }
                // The five check flags go into a one-row checklist table, so check must hold at
                // least five entries.
                DataTable check_table = new DataTable("checklist");
                check_table.Columns.Add("check1");
                check_table.Columns.Add("check2");
                check_table.Columns.Add("check3");
                check_table.Columns.Add("check4");
                check_table.Columns.Add("check5");
                DataRow check_row = check_table.NewRow();
                check_row["check1"] = this.check[0];
                check_row["check2"] = this.check[1];
                check_row["check3"] = this.check[2];
                check_row["check4"] = this.check[3];
                check_row["check5"] = this.check[4];
                check_table.Rows.Add(check_row);
                // Tables are attached only at the end, so an exception anywhere earlier leaves
                // Ds_data with no tables at all.
                this.Ds_data.Tables.Add(check_table);
                this.Ds_data.Tables.Add(this.Dt_users);
                this.Ds_data.Tables.Add(this.Dt_datas);
                this.Ds_data.Tables.Add(this.Dt_datas1);
                this.Ds_data.Tables.Add(this.Dt_other);
                this.Ds_data.Tables.Add(this.Dt_transub);
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }

        /// <summary>
        /// Copies the first row of dt_tax into the first row of Dt_datas1 for a tax invoice:
        /// totals, the 영수 or 청구 marker, and four item lines with suffixes 0 to 3. When tax_print is
        /// set, tax_number is also taken from dt_tax, and DataSet_input later prints it in other.
        /// dt_tax must have at least one row with all these columns, or the catch reports the error
        /// and the remaining fields stay unset.
        /// </summary>
        private void fill_datas2()
        {
            try
            {
                if (this.tax_print)
                {
                    this.tax_number = this.dt_tax.Rows[0]["tax_number"].ToString();
                }
                this.Dt_datas1.Rows[0]["sum_supply"] = this.dt_tax.Rows[0]["supply_price"];
                this.Dt_datas1.Rows[0]["sum_tex"] = this.dt_tax.Rows[0]["tax_price"];
                this.Dt_datas1.Rows[0]["tex_total"] = this.com_clong(this.dt_tax.Rows[0]["total_price"].ToString(), true);

                // pay_type "1" prints "영수"; any other value, blank included, prints "청구".
                if (this.dt_tax.Rows[0]["pay_type"].ToString() == "1")
                {
                    this.Dt_datas1.Rows[0]["etc"] = "영수";
                }
                else
                {
                    this.Dt_datas1.Rows[0]["etc"] = "청구";
                }
                this.Dt_datas1.Rows[0]["month_0"] = this.dt_tax.Rows[0]["month_0"];
                this.Dt_datas1.Rows[0]["day_0"] = this.dt_tax.Rows[0]["day_0"];
                this.Dt_datas1.Rows[0]["product_0"] = this.dt_tax.Rows[0]["product_0"];
                // Unit and price are formatted only when present; an empty value leaves that cell
                // as Make_datas created it. Supply and tax always pass through com_clong.
                if (this.dt_tax.Rows[0]["unit_0"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["unit_0"] = this.com(this.dt_tax.Rows[0]["unit_0"].ToString(), true, "unit");
                }
                if (this.dt_tax.Rows[0]["price_0"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["price_0"] = this.com(this.dt_tax.Rows[0]["price_0"].ToString(), true, "price");
                }
                this.Dt_datas1.Rows[0]["supply_0"] = this.com_clong(this.dt_tax.Rows[0]["supply_0"].ToString(), true);
                this.Dt_datas1.Rows[0]["tax_0"] = this.com_clong(this.dt_tax.Rows[0]["tax_0"].ToString(), true);
                this.Dt_datas1.Rows[0]["month_1"] = this.dt_tax.Rows[0]["month_1"];
                this.Dt_datas1.Rows[0]["day_1"] = this.dt_tax.Rows[0]["day_1"];
                this.Dt_datas1.Rows[0]["product_1"] = this.dt_tax.Rows[0]["product_1"];
                if (this.dt_tax.Rows[0]["unit_1"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["unit_1"] = this.com(this.dt_tax.Rows[0]["unit_1"].ToString(), true, "unit");
                }
                if (this.dt_tax.Rows[0]["price_1"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["price_1"] = this.com(this.dt_tax.Rows[0]["price_1"].ToString(), true, "price");
                }

                this.Dt_datas1.Rows[0]["supply_1"] = this.com_clong(this.dt_tax.Rows[0]["supply_1"].ToString(), true);
                this.Dt_datas1.Rows[0]["tax_1"] = this.com_clong(this.dt_tax.Rows[0]["tax_1"].ToString(), true);
                this.Dt_datas1.Rows[0]["month_2"] = this.dt_tax.Rows[0]["month_2"];
                this.Dt_datas1.Rows[0]["day_2"] = this.dt_tax.Rows[0]["day_2"];
                this.Dt_datas1.Rows[0]["product_2"] = this.dt_tax.Rows[0]["product_2"];
                if (this.dt_tax.Rows[0]["unit_2"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["unit_2"] = this.com(this.dt_tax.Rows[0]["unit_2"].ToString(), true, "unit");
                }
                if (this.dt_tax.Rows[0]["price_2"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["price_2"] = this.com(this.dt_tax.Rows[0]["price_2"].ToString(), true, "price");
                }

                this.Dt_datas1.Rows[0]["supply_2"] = this.com_clong(this.dt_tax.Rows[0]["supply_2"].ToString(), true);
                this.Dt_datas1.Rows[0]["tax_2"] = this.com_clong(this.dt_tax.Rows[0]["tax_2"].ToString(), true);
                this.Dt_datas1.Rows[0]["month_3"] = this.dt_tax.Rows[0]["month_3"];
                this.Dt_datas1.Rows[0]["day_3"] = this.dt_tax.Rows[0]["day_3"];
                this.Dt_datas1.Rows[0]["product_3"] = this.dt_tax.Rows[0]["product_3"];
                if (this.dt_tax.Rows[0]["unit_3"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["unit_3"] = this.com(this.dt_tax.Rows[0]["unit_3"].ToString(), true, "unit");
                }
                if (this.dt_tax.Rows[0]["price_3"].ToString() != "")
                {
                    this.Dt_datas1.Rows[0]["price_3"] = this.com(this.dt_tax.Rows[0]["price_3"].ToString(), true, "price");
                }

                this.Dt_datas1.Rows[0]["supply_3"] = this.com_clong(this.dt_tax.Rows[0]["supply_3"].ToString(), true);
                this.Dt_datas1.Rows[0]["tax_3"] = this.com_clong(this.dt_tax.Rows[0]["tax_3"].ToString(), true);
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }
    }
}
