using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
    public partial class INPUTTRADE : Form
    {
        private string[] Call_data_input(int i)
        {
            string[] strArray;
            int num2 = Convert.ToInt32(this.decide_datatable.Rows[i]["call_type"].ToString());
            // call_type is bucketed by decade: 1–9 builds a cash record, 11–19 a bank record and
            // 21–29 a note record. Every other value becomes a card record, including 0, 10, 20,
            // 30 and above, and negatives.
            if ((0 >= num2) || (num2 >= 10))
            {
                if ((10 >= num2) || (num2 >= 20))
                {
                    if ((20 >= num2) || (num2 >= 30))
                    {
                        // Every kind of record uses an 18-slot array, but each kind lays out the
                        // slots differently. Slots that are not assigned stay null, so readers of
                        // this array must tolerate nulls.
                        strArray = new string[18];
                        // If reading the row throws, the exception is reported and the partly
                        // filled array is still returned, not null.
                        try
                        {
                            strArray[0] = "카드";
                            strArray[1] = this.Type_change_int(this.type).ToString();
                            // The "u" format starts with "yyyy-MM-dd", so the first 10 characters
                            // are the trade date alone.
                            strArray[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                            strArray[3] = this.office_num;
                            strArray[4] = this.user_num;
                            strArray[5] = this.decide_datatable.Rows[i]["out__num"].ToString();
                            strArray[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                            strArray[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                            strArray[8] = this.decide_datatable.Rows[i]["call_option"].ToString();
                            strArray[9] = this.decide_datatable.Rows[i]["card_per"].ToString();
                            // For card records the constant "1" sits in slot 10 and card_per in
                            // slot 9. This is the reverse of the note layout below.
                            strArray[10] = "1";
                            // Slot 16 always carries the decide row's "num" in every record kind,
                            // so callers can map a record back to its row.
                            strArray[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                        }
                        catch (Exception exception2)
                        {
                            exception(exception2.ToString());
                        }
                    }
                    else
                    {
                        strArray = new string[18];
                        try
                        {
                            strArray[0] = "어음";
                            strArray[1] = this.Type_change_int(this.type).ToString();
                            strArray[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                            strArray[3] = this.office_num;
                            strArray[4] = this.user_num;
                            strArray[5] = this.decide_datatable.Rows[i]["out__num"].ToString();
                            strArray[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                            strArray[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                            strArray[8] = this.decide_datatable.Rows[i]["call_option"].ToString();
                            strArray[9] = "1";
                            // Only note type 23 carries card_per, in slot 10. Other note types
                            // leave slot 10 null.
                            if (this.decide_datatable.Rows[i]["call_type"].ToString() == "23")
                            {
                                strArray[10] = this.decide_datatable.Rows[i]["card_per"].ToString();
                            }
                            strArray[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                        }
                        catch (Exception exception)
                        {
                            this.exception(exception.ToString());
                        }
                    }
                }
                else
                {
                    strArray = new string[18];
                    try
                    {
                        // A bank record leaves slot 5 empty. It moves out__num to slot 8 and the
                        // option to slot 12, and puts the "1" flag in slot 14. It is the only kind
                        // that fills slot 17, with the charge.
                        strArray[0] = "은행";
                        strArray[1] = this.Type_change_int(this.type).ToString();
                        strArray[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                        strArray[3] = this.office_num;
                        strArray[4] = this.user_num;
                        strArray[5] = "";
                        strArray[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                        strArray[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                        strArray[8] = this.decide_datatable.Rows[i]["out__num"].ToString();
                        strArray[9] = this.decide_datatable.Rows[i]["out_number"].ToString();
                        strArray[10] = this.decide_datatable.Rows[i]["in__num"].ToString();
                        strArray[11] = this.decide_datatable.Rows[i]["in_number"].ToString();
                        strArray[12] = this.decide_datatable.Rows[i]["call_option"].ToString();
                        strArray[13] = "";
                        strArray[14] = "1";
                        strArray[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                        strArray[0x11] = this.decide_datatable.Rows[i]["charge"].ToString();
                    }
                    catch (Exception exception3)
                    {
                        exception(exception3.ToString());
                    }
                }
            }
            else
            {
                strArray = new string[18];
                try
                {
                    // A cash record has no account data, so slots 5 and 8 are empty strings and
                    // the flag "1" sits in slot 9.
                    strArray[0] = "현금";
                    strArray[1] = this.Type_change_int(this.type).ToString();
                    strArray[2] = this.dateTimePicker1.Value.ToString("u").Substring(0, 10);
                    strArray[3] = this.office_num;
                    strArray[4] = this.user_num;
                    strArray[5] = "";
                    strArray[6] = this.decide_datatable.Rows[i]["call_type"].ToString();
                    strArray[7] = this.decide_datatable.Rows[i]["call_price"].ToString();
                    strArray[8] = "";
                    strArray[9] = "1";
                    strArray[0x10] = this.decide_datatable.Rows[i]["num"].ToString();
                }
                catch (Exception exception4)
                {
                    exception(exception4.ToString());
                }
            }
            return strArray;
        }

        /// <summary>
        /// 선택한 거래처 거래정보 set
        /// </summary>

        private void Fill_office_data(string _num)
        {
            string[] strArray;
            try
            {
                Application.DoEvents();
                int index;
                // A keyindex of 0 or -1 is treated as "no key", so only the client number is sent.
                // Otherwise the key is appended after a comma in the same argument.
                if (((this.keyindex == 0L) || (this.keyindex == -1L)))
                    strArray = Dbconn.Db_load_office_data(_num);
                else
                    strArray = Dbconn.Db_load_office_data(_num + "," + this.keyindex);

                // Null fields become "(없음)" so the Length and comparison checks below never see
                // null.
                for (index = 0; index < strArray.Length; index++)
                {
                    if (strArray[index] == null)
                        strArray[index] = "(없음)";
                }

                // When the partner's row is not found (strArray[0] is "(없음)"), the cached balances
                // and limit are cleared, but the other client fields are not refreshed and their
                // previous values stay on screen. The balance recalculation below still runs.
                if (strArray[0] != "(없음)")
                {
                    this.Textbox_olimit_price.Text = this.com_clong(strArray[0], true) + "원";
                    this.Textbox_ophone.Text = strArray[1];
                    this.Textbox_ofax.Text = strArray[2];
                    // 최종거래일이 있으면 표시, 없으면 (거래없음)
                    if (strArray[3].Length == 10)
                        this.Textbox_ordate.Text = strArray[3].Substring(0, 10);
                    else
                        this.Textbox_ordate.Text = "(거래없음)";

                    // The balances are cached in fields so Fill_office_price can add the current
                    // trade to them without reloading.
                    office_price_in = this.Dbconn.ConvertInt64(strArray[4]);
                    office_price_out = this.Dbconn.ConvertInt64(strArray[5]);
                    this.olimit_price = this.Dbconn.ConvertInt64(strArray[0]);

                    // The receivable turns red when it exceeds the limit. Example: limit 1,000,000
                    // and receivable 1,200,000 gives red. The colour is only ever set to red here,
                    // never reset.
                    if (strArray[4] != "0")
                    {
                        if (this.Dbconn.ConvertInt64(strArray[0]) < this.Dbconn.ConvertInt64(strArray[4]))
                            this.Textbox_adabt.ForeColor = Color.Red;
                        this.Textbox_adabt.Text = this.com_clong(strArray[4], true) + "원";
                    }
                    else
                        this.Textbox_adabt.Text = "0원";

                    if (strArray[5] != "0")
                        this.Textbox_ogive.Text = this.com_clong(strArray[5], true) + "원";
                    else
                        this.Textbox_ogive.Text = "0원";
                }
                else
                {
                    office_price_in = 0;
                    office_price_out = 0;
                    this.olimit_price = 0;
                }
                // This runs even when no limit was found, so the shown balances always include the
                // amount of the trade being entered.
                this.Fill_office_price();
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }


        private void Fill_office_price()
        {
            // Client "0" means no client is selected, so the cached balances are zeroed and the
            // balance boxes are blanked.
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

                // A sale adds the current trade amount to the receivable, and a purchase adds it
                // to the payable. Example: receivable 500,000 plus a 120,000 sale shows 620,000.
                // The type must be at least 2 characters long or Substring throws.
                if (type.Substring(0, 2) == "매출")
                    in_price = office_price_in + Dbconn.ConvertInt64(decom(Textbox_bnright_price.Text));
                else
                    out_price = office_price_out + Dbconn.ConvertInt64(decom(Textbox_bnright_price.Text));

                // The limit check uses the projected receivable, so it can turn red before the
                // trade is saved.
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
            try
            {
                DataTable dt = this.Dbconn.Db_product_infor(_num, this.office_num, this.type);
                if (dt.Rows.Count != 0)
                {
                    // Negative stock is shown in red. A non-numeric pnow_unit throws here, and the
                    // catch then skips filling every box.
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


            try
            {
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
                this.Dt_users.Columns.Add("stamp", System.Type.GetType("System.Byte[]"));

                this.Dt_other.Columns.Add("year");
                this.Dt_other.Columns.Add("month");
                this.Dt_other.Columns.Add("day");
                this.Dt_other.Columns.Add("tran_number");
                this.Dt_other.Columns.Add("tran_bremain");
                this.Dt_other.Columns.Add("tran_remain");
                this.Dt_other.Columns.Add("tax_check");

                // The statement columns copy the list view headers, except that "부가세" is stored as
                // "세액". The rows below write to columns by header name, so the list view must have
                // headers such as 번호, 구분, 상품명 and 메모.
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
                this.Dt_transub = new DataTable("tran_sub");
                this.Dt_transub.Columns.Add("all_supply");
                this.Dt_transub.Columns.Add("all_tax");
                this.Dt_transub.Columns.Add("all_total");
                this.Dt_transub.Columns.Add("sub_num");
                int num2 = 0;

                // List view item n is paired with Dt_product row n, so the two must stay in the
                // same order and have the same count.
                while (num2 < this.Listview.Items.Count)
                {
                    try
                    {
                        DataRow row = this.Dt_datas.NewRow();
                        row["번호"] = this.Listview.Items[num2].Text;
                        row["구분"] = this.Dt_product.Rows[num2]["sub_type"].ToString();
                        row["상품명"] = this.Dt_product.Rows[num2]["pname"].ToString();
                        row["규격"] = this.Dt_product.Rows[num2]["pstandard"].ToString();
                        row["상세규격"] = this.Dt_product.Rows[num2]["pdstandard"].ToString();
                        row["단위"] = this.Dt_product.Rows[num2]["punit"].ToString();
                        row["단가"] = this.com(this.Dt_product.Rows[num2]["stock_price"].ToString(), true, "price");
                        // Return rows are stored as positive numbers but printed negated. Example:
                        // a return of 3 units at 30,000 prints -3 and -30,000.
                        if ((row["구분"].ToString() == "반품입") || (row["구분"].ToString() == "반품출"))
                        {
                            row["수량"] = this.com((Convert.ToDouble(this.Dt_product.Rows[num2]["unit"].ToString()) * -1.0).ToString(), true, "unit");
                            row["공급가액"] = this.com_clong((Convert.ToDouble(this.Dt_product.Rows[num2]["supply_price"].ToString()) * -1.0).ToString(), true);
                            row["세액"] = this.com_clong((Convert.ToDouble(this.Dt_product.Rows[num2]["tax_price"].ToString()) * -1.0).ToString(), true);
                        }
                        else
                        {
                            row["수량"] = this.com(this.Dt_product.Rows[num2]["unit"].ToString(), true, "unit");
                            row["공급가액"] = this.com_clong(this.Dt_product.Rows[num2]["supply_price"].ToString(), true);
                            row["세액"] = this.com_clong(this.Dt_product.Rows[num2]["tax_price"].ToString(), true);
                        }

                        row["제품코드"] = this.Dt_product.Rows[num2]["pcode"].ToString();
                        row["메모"] = this.Dt_product.Rows[num2]["memo"].ToString();
                        row["numbers"] = num2 + 1;
                        Dt_datas.Rows.Add(row);
                    }

                    catch (Exception exception)
                    {
                        this.exception(exception.ToString());
                    }
                    num2++;
                }
                DataRow row2;
                // The card fee, discount and extra-cost rows fill every column with "" first, so
                // the sums below skip them wherever their amount is blank. They use 0 as their
                // number.
                if (this.Textbox_card_price.Text != "0")
                {
                    row2 = this.Dt_datas.NewRow();
                    for (int k = 0; k < this.Dt_datas.Columns.Count; k++)
                    {
                        row2[k] = "";
                    }
                    row2[0] = 0;
                    row2["상품명"] = "카드수수료";
                    row2["공급가액"] = this.com_clong(this.Textbox_card_price.Text, true);
                    Dt_datas.Rows.Add(row2);
                }
                int num6;
                if (this.Textbox_sale_price.Text != "0")
                {
                    row2 = this.Dt_datas.NewRow();
                    for (num6 = 0; num6 < this.Dt_datas.Columns.Count; num6++)
                    {
                        row2[num6] = "";
                    }
                    row2[0] = 0;
                    row2["상품명"] = "할인액";
                    // The discount is printed as a negative supply amount, so it lowers the page
                    // sums.
                    row2["공급가액"] = this.com_clong((Convert.ToDouble(this.Textbox_sale_price.Text) * -1.0).ToString(), true);
                    Dt_datas.Rows.Add(row2);
                }
                int num7;
                if (this.Textbox_betc_price.Text != "0")
                {
                    row2 = this.Dt_datas.NewRow();
                    for (num7 = 0; num7 < this.Dt_datas.Columns.Count; num7++)
                    {
                        row2[num7] = "";
                    }
                    row2[0] = 0;
                    row2["상품명"] = "제비용";
                    row2["공급가액"] = this.com_clong(this.Textbox_betc_price.Text, true);
                    Dt_datas.Rows.Add(row2);
                }
                int num8;
                // A memo row is added when there is a one-off memo, or when the table would
                // otherwise be empty. This means at least one row always reaches the report. The
                // memo text goes in the 제품코드 column.
                if ((this.one_memo != "") || (this.Dt_datas.Rows.Count == 0))
                {
                    row2 = this.Dt_datas.NewRow();
                    for (num8 = 0; num8 < this.Dt_datas.Columns.Count; num8++)
                    {
                        row2[num8] = "";
                    }
                    row2[0] = 0;
                    row2["제품코드"] = this.one_memo;
                    Dt_datas.Rows.Add(row2);
                }
                else
                {
                    // With no one-off memo, the configured default memo is used only when
                    // tranmemocheck is on.
                    if (this.dt_config.Rows[0]["tranmemocheck"].ToString() == "True")
                    {
                        row2 = this.Dt_datas.NewRow();
                        for (num8 = 0; num8 < this.Dt_datas.Columns.Count; num8++)
                        {
                            row2[num8] = "";
                        }
                        row2[0] = 0;
                        row2["제품코드"] = this.dt_config.Rows[0]["tranmemo"];
                        Dt_datas.Rows.Add(row2);
                    }
                }
                // Subtotals are only built when there are products. Each page holds tax_count
                // rows, and a subtotal row is emitted at each page boundary. With tranresult "2"
                // the subtotals are blank. With "0" the sums reset per page. Any other value keeps
                // a running total across pages.
                if (this.Dt_product.Rows.Count != 0)
                {
                    int num9;
                    double d = 0.0;
                    double num11 = 0.0;
                    int num12 = 0;
                    for (num9 = 0; num9 < this.Dt_datas.Rows.Count; num9++)
                    {
                        // At a page boundary, the subtotal for the rows before it is written
                        // first. Only then is the boundary row itself added to the sums for the
                        // next page.
                        if ((num9 != 0) && (num9 % this.tax_count == 0))
                        {
                            if (this.dt_config.Rows[0]["tranresult"].ToString() == "2")
                            {
                                row2 = this.Dt_transub.NewRow();
                                row2["all_supply"] = " ";
                                row2["all_tax"] = " ";
                                row2["all_total"] = " ";
                                row2["sub_num"] = num12;
                                Dt_transub.Rows.Add(row2);
                            }
                            else
                            {
                                row2 = this.Dt_transub.NewRow();
                                row2["all_supply"] = this.com_clong(d.ToString(), true);
                                if (this.dt_config.Rows[0]["trantax"].ToString() == "True")
                                    row2["all_tax"] = this.com_clong(num11.ToString(), true);
                                else
                                    row2["all_tax"] = "";
                                row2["all_total"] = this.com_clong((d + num11).ToString(), true);
                                row2["sub_num"] = num12;
                                Dt_transub.Rows.Add(row2);
                                if (this.dt_config.Rows[0]["tranresult"].ToString() == "0")
                                {
                                    d = 0.0;
                                    num11 = 0.0;
                                }
                            }

                            num12++;
                            // Sample, rental and donation rows never count toward supply or tax,
                            // and neither do rows with a blank amount.
                            if ((this.Dt_datas.Rows[num9]["공급가액"].ToString() != "") && (this.Dt_datas.Rows[num9]["상품명"].ToString() != "카드수수료") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "기증"))
                            {
                                d += Convert.ToDouble(this.Dt_datas.Rows[num9]["공급가액"].ToString());
                            }
                            if ((this.Dt_datas.Rows[num9]["세액"].ToString() != "") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "기증"))
                            {
                                num11 += Convert.ToDouble(this.Dt_datas.Rows[num9]["세액"].ToString());
                            }
                            continue;
                        }
                        if ((this.Dt_datas.Rows[num9]["공급가액"].ToString() != "") &&
                            (this.Dt_datas.Rows[num9]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "기증"))
                        {
                            d += Convert.ToDouble(this.Dt_datas.Rows[num9]["공급가액"].ToString());
                        }
                        if ((this.Dt_datas.Rows[num9]["세액"].ToString() != "") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "샘플") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "대여") && (this.Dt_datas.Rows[num9]["구분"].ToString() != "기증"))
                        {
                            num11 += Convert.ToDouble(this.Dt_datas.Rows[num9]["세액"].ToString());
                        }
                    }

                    // The final subtotal always shows tax, whatever the trantax setting.
                    row2 = this.Dt_transub.NewRow();
                    row2["all_supply"] = this.com_clong(d.ToString(), true);
                    row2["all_tax"] = this.com_clong(num11.ToString(), true);
                    row2["all_total"] = this.com_clong((d + num11).ToString(), true);
                    row2["sub_num"] = num12;
                    Dt_transub.Rows.Add(row2);
                    // The last page is padded with blank rows up to tax_count. Example: with
                    // tax_count 10 and 23 rows, 7 blank rows are added to make 30.
                    if ((this.Dt_datas.Rows.Count % this.tax_count) != 0)
                    {
                        int num13 = 0;
                        int count = 0;

                        num13 = this.Dt_datas.Rows.Count % this.tax_count;

                        count = this.tax_count - num13;

                        if (count != 0)
                        {
                            for (num9 = 0; num9 < count; num9++)
                            {
                                row2 = this.Dt_datas.NewRow();
                                for (int k = 0; k < this.Dt_datas.Columns.Count; k++)
                                {
                                    row2[k] = "";
                                }
                                Dt_datas.Rows.Add(row2);
                            }



                        }
                    }
                }


                // 번호 is overwritten with the page index, which the report uses to group rows. A
                // statement fixes 48 rows per page, so row 50 gets 1. Other prints use tax_count.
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
                this.Dt_datas1 = this.Dbconn.Make_datas();

                // For a tax print, the sums come from the saved tax invoice.
                // Db_tax_sum_print_check decides whether fill_datas2 or fill_datas1 fills them.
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
                    DataRow row2222 = this.Dt_datas1.Rows[0];
                    row2222["sum_supply"] = decom(this.Textbox_bsupply_price.Text);
                    row2222["sum_tex"] = decom(this.Textbox_amount.Text);
                    row2222["tex_total"] = this.com_clong((this.Dbconn.ConvertInt64(decom(this.Textbox_bsupply_price.Text)) + this.Dbconn.ConvertInt64(decom(this.Textbox_amount.Text))).ToString(), true);
                }

                else
                {
                    // For other prints, supply is derived as total minus tax. Example: total
                    // 110,000 and tax 10,000 gives supply 100,000.
                    DataRow row3 = this.Dt_datas1.Rows[0];

                    row3["sum_supply"] = decom((this.Dbconn.ConvertInt64(decom(this.Textbox_bprice.Text)) - this.Dbconn.ConvertInt64(decom(this.Textbox_amount.Text))).ToString());
                    row3["sum_tex"] = decom(this.Textbox_amount.Text);
                    row3["tex_total"] = this.com_clong(decom(this.Textbox_bprice.Text), true);

                }
                DataRow row4 = this.Dt_other.NewRow();
                row4["year"] = this.dateTimePicker1.Value.Year.ToString();
                row4["month"] = this.dateTimePicker1.Value.Month.ToString();
                row4["day"] = this.dateTimePicker1.Value.Day.ToString();
                row4["tran_number"] = this.tax_number;
                double num14 = 0.0;
                // num14 is the client's balance up to the trade date, as computed by
                // tran_office_nright. The previous balance and the remaining balance both start
                // from it.
                num14 = this.Dbconn.tran_office_nright(this.office_num, this.dateTimePicker1.Value.ToString("u").Substring(0, 10), this.keyindex, this.dt_config.Rows[0]["tranremain3"].ToString());
                if (this.dt_config.Rows[0]["tranremain1"].ToString() == "True")
                {
                    row4["tran_bremain"] = this.com_clong(num14.ToString(), true);
                }
                else
                {
                    row4["tran_bremain"] = "";
                }
                if (this.dt_config.Rows[0]["tranremain2"].ToString() == "True")
                {
                    row4["tran_remain"] = this.com_clong(num14.ToString(), true);
                    // The remaining balance adds this trade's amount only when that amount is
                    // numeric and nonzero. Otherwise it equals the previous balance.
                    if ((this.Textbox_bnright_price.Text != "") && (this.Textbox_bnright_price.Text != "0"))
                    {
                        if (this.check_num(this.decom(this.Textbox_bnright_price.Text)))
                            row4["tran_remain"] = this.com_clong((num14 + Convert.ToDouble(this.Textbox_bnright_price.Text)).ToString(), true);
                        else
                            row4["tran_remain"] = this.com_clong(num14.ToString(), true);
                    }
                    else
                        row4["tran_remain"] = this.com_clong(num14.ToString(), true);
                }
                else
                {
                    row4["tran_remain"] = "";
                }
                if (this.dt_config.Rows[0]["trantax"].ToString() == "True")
                {
                    row4["tax_check"] = "true";
                }
                else
                {
                    row4["tax_check"] = "false";
                }
                Dt_other.Rows.Add(row4);
                // For sales the member table is used as returned. For purchases the s* and c*
                // fields are swapped so the client prints as the supplier. Fax and office are left
                // blank in the swapped row.
                if (this.type.Substring(0, 2) == "매출")
                {
                    this.Dt_users = this.Dbconn.Crystal_member(this.office_num, this.tax_out, load_office);
                }
                else //매입
                {
                    DataTable dataTable = this.Dbconn.Crystal_member(this.office_num, this.tax_out, load_office);
                    DataRow row5 = this.Dt_users.NewRow();
                    row5["snumber"] = dataTable.Rows[0]["cnumber"];
                    row5["snames"] = dataTable.Rows[0]["cnames"];
                    row5["sname"] = dataTable.Rows[0]["cname"];
                    row5["sphone"] = dataTable.Rows[0]["cphone"];
                    row5["saddress"] = dataTable.Rows[0]["caddress"];
                    row5["soption1"] = dataTable.Rows[0]["coption1"];
                    row5["soption2"] = dataTable.Rows[0]["coption2"];
                    row5["cnumber"] = dataTable.Rows[0]["snumber"];
                    row5["cnames"] = dataTable.Rows[0]["snames"];
                    row5["cname"] = dataTable.Rows[0]["sname"];
                    row5["cphone"] = dataTable.Rows[0]["sphone"];
                    row5["caddress"] = dataTable.Rows[0]["saddress"];
                    row5["coption1"] = dataTable.Rows[0]["soption1"];
                    row5["coption2"] = dataTable.Rows[0]["soption2"];
                    row5["sfax"] = "";
                    row5["office"] = "";
                    row5["stamp"] = dataTable.Rows[0]["stamp"];
                    this.Dt_users.Rows.Add(row5);
                }
                // Print options are passed as a one-row table. check must hold at least 5 entries.
                DataTable dataTable2 = new DataTable("checklist");
                dataTable2.Columns.Add("check1");
                dataTable2.Columns.Add("check2");
                dataTable2.Columns.Add("check3");
                dataTable2.Columns.Add("check4");
                dataTable2.Columns.Add("check5");
                DataRow row6 = dataTable2.NewRow();
                row6["check1"] = this.check[0];
                row6["check2"] = this.check[1];
                row6["check3"] = this.check[2];
                row6["check4"] = this.check[3];
                row6["check5"] = this.check[4];
                dataTable2.Rows.Add(row6);
                // Every table is added to Ds_data under its own name (checklist, users, datas,
                // datas1, other, tran_sub), and the report looks tables up by these names.
                this.Ds_data.Tables.Add(dataTable2);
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

        private void fill_datas2()
        {
            try
            {
                // The invoice number is taken from the saved invoice only when tax_print is set.
                // Otherwise the current tax_number is kept.
                if (this.tax_print)
                {
                    this.tax_number = this.dt_tax.Rows[0]["tax_number"].ToString();
                }
                this.Dt_datas1.Rows[0]["sum_supply"] = this.dt_tax.Rows[0]["supply_price"];
                this.Dt_datas1.Rows[0]["sum_tex"] = this.dt_tax.Rows[0]["tax_price"];
                this.Dt_datas1.Rows[0]["tex_total"] = this.com_clong(this.dt_tax.Rows[0]["total_price"].ToString(), true);

                // pay_type "1" prints "영수". Any other value, including empty, prints "청구".
                if (this.dt_tax.Rows[0]["pay_type"].ToString() == "1")
                {
                    this.Dt_datas1.Rows[0]["etc"] = "영수";
                }
                else
                {
                    this.Dt_datas1.Rows[0]["etc"] = "청구";
                }
                // The invoice form has four item lines, indexed 0 to 3. Unit and price are
                // formatted only when present, so blank lines stay blank instead of showing 0.
                this.Dt_datas1.Rows[0]["month_0"] = this.dt_tax.Rows[0]["month_0"];
                this.Dt_datas1.Rows[0]["day_0"] = this.dt_tax.Rows[0]["day_0"];
                this.Dt_datas1.Rows[0]["product_0"] = this.dt_tax.Rows[0]["product_0"];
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
