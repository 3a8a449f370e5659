/*
 * Handles the sales or purchase slip form's memo dialog, a separator line painted near its bottom
 * edge, and the printing of tax invoices and transaction statements. Each print handler runs only
 * while Main.running is false. If the slip has unsaved changes or no key, it asks the user to
 * save, and it continues only when save_input succeeds. It then fills Ds_data through
 * DataSet_input, passes it to Print_tax or Print_tran, and either previews or prints. setting_tax
 * creates the empty dt_tax schema, save_tax_setting adds one invoice row from the form, and
 * tax_save writes dt_tax to the database under the id held in tax_out.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Windows.Forms;
using System.Timers;
using MySql.Data.MySqlClient;

namespace selvalin {
    public partial class INPUTTRADE : Form {
        /// <summary>
        /// Passes the current memo texts to the dialog and copies them back only when it closes
        /// with OK. Setting form_exit to false marks the slip as changed, so the next print handler
        /// asks the user to save first. If the dialog is cancelled, nothing changes.
        /// </summary>
        private void Link_memo_Click(object sender, EventArgs e) {
            inputmemo.Memo_Text = memo_text;
            inputmemo.One_Memo_Text = one_memo;
            if (inputmemo.ShowDialog(this) == DialogResult.OK) {
                memo_text = inputmemo.Memo_Text;
                one_memo = inputmemo.One_Memo_Text;
                form_exit = false;
            }
        }
        private void INPUTTRADE_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawLine(new Pen(Color.White), 0, Height - 77, Size.Width, Height - 77);
            e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, Height - 76, Size.Width, Height - 76);
        }
        /// <summary>
        /// Prints a tax invoice. When the slip is unsaved (form_exit false) or has no key (keyindex
        /// -1), the user must agree to save and save_input must succeed. If the user answers No or
        /// the save fails, nothing is printed, but the cleanup at the end still runs. The layout
        /// name depends on Combobox_bamount, and tax_save runs before the preview or print, so the
        /// invoice is stored even if the preview is closed without printing.
        /// </summary>
        private void Link_tax_Click(object sender, EventArgs e) {
            if (!Main.running) {
                try {
                    if (form_exit == false || keyindex == -1) {
                        if (MessageBox.Show("세금계산서를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                            if (save_input()) {
                                show_wait();
                                DataSet_input("세금");
                                // Index 2 selects the alternative invoice layouts.
                                // save_tax_setting stores this index plus one as tax_option, so
                                // index 2 is saved as option 3.
                                if (Combobox_bamount.SelectedIndex == 2) {
                                    using (Print_tax a = new Print_tax(Main)) {
                                        // The config value must be exactly the string "True" to
                                        // choose layout 3. Any other text, including "False" or
                                        // empty, gives layout 2. Reading Rows[0] requires
                                        // dt_config to hold at least one row.
                                        if (dt_config.Rows[0]["taxtool2"].ToString() == "True") {
                                            a.setting_basic("세금계산서3", Ds_data);
                                        }
                                        else {
                                            a.setting_basic("세금계산서2", Ds_data);
                                        }
                                        a.user = Textbox_user.Text;
                                        // Records the invoice through tax_save after the layout
                                        // has taken Ds_data and before anything is shown or
                                        // printed. A failure here jumps to the catch block and
                                        // prints nothing.
                                        tax_save();
                                        if (taxpreview) {
                                            a.ShowDialog();
                                        }
                                        else {
                                            a.Print_go();
                                        }
                                    }
                                }
                                else {
                                    using (Print_tax a = new Print_tax(Main)) {
                                        a.setting_basic("세금계산서", Ds_data);
                                        a.user = Textbox_user.Text;
                                        tax_save();
                                        if (taxpreview) {
                                            a.ShowDialog();
                                        }
                                        else {
                                            a.Print_go();
                                        }
                                    }
                                }
                                // The account list is refreshed only on this path, where the slip
                                // was saved just now.
                                account_reflash();
                            }
                        }
                    }
                    else {
                        // Slip already saved and keyed: it prints with no prompt and no account
                        // refresh, but tax_save still runs. If tax_out is set, tax_save reuses
                        // that invoice id instead of taking a new one.
                        show_wait();
                        DataSet_input("세금");
                        if (Combobox_bamount.SelectedIndex == 2) {
                            using (Print_tax a = new Print_tax(Main)) {
                                if (dt_config.Rows[0]["taxtool2"].ToString() == "True") {
                                    a.setting_basic("세금계산서3", Ds_data);
                                }
                                else {
                                    a.setting_basic("세금계산서2", Ds_data);
                                }
                                a.user = Textbox_user.Text;
                                tax_save();
                                if (taxpreview) {
                                    a.ShowDialog();
                                }
                                else {
                                    a.Print_go();
                                }
                            }
                        }
                        else {
                            using (Print_tax a = new Print_tax(Main)) {
                                a.setting_basic("세금계산서", Ds_data);
                                a.user = Textbox_user.Text;
                                tax_save();
                                if (taxpreview) {
                                    a.ShowDialog();
                                }
                                else {
                                    a.Print_go();
                                }
                            }
                        }
                    }
                } catch (Exception ex) {
                    // Any failure in saving, loading or printing is reported through exception(),
                    // and execution then falls through to the cleanup below.
                    exception(ex.ToString());
                }
            }
            // The cleanup runs on every path, including when the Main.running guard skipped the
            // body. It hides the wait panel, clears the running flag and drops Ds_data. It then
            // forces a full garbage collection and waits for finalizers before returning.
            Panel_wait.Visible = false;
            Main.running = false;
            Ds_data = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Replaces dt_tax with a new empty table. Because Columns.Add(name) creates string
        /// columns, numbers assigned later (such as write_type = 1) are stored as their text. The
        /// column names must match the keys that save_tax_setting writes and that Db_tax_insert_new
        /// reads. Any failure is reported and leaves dt_tax in whatever state it reached.
        /// </summary>
        private void setting_tax() {
            try {
                dt_tax = new DataTable("tax");
                dt_tax.Columns.Add("pdate");
                dt_tax.Columns.Add("tax_number");
                dt_tax.Columns.Add("write_type");
                dt_tax.Columns.Add("pay_type");
                dt_tax.Columns.Add("search_date1");
                dt_tax.Columns.Add("search_date2");
                dt_tax.Columns.Add("search_option1");
                dt_tax.Columns.Add("search_option2");
                dt_tax.Columns.Add("o_num");
                dt_tax.Columns.Add("oserial");
                dt_tax.Columns.Add("onames");
                dt_tax.Columns.Add("oname");
                dt_tax.Columns.Add("oaddress1");
                dt_tax.Columns.Add("oaddress2");
                dt_tax.Columns.Add("ooption1");
                dt_tax.Columns.Add("ooption2");
                dt_tax.Columns.Add("detail_type");
                dt_tax.Columns.Add("memos");
                dt_tax.Columns.Add("tax_option");
                dt_tax.Columns.Add("tax");
                dt_tax.Columns.Add("supply_price");
                dt_tax.Columns.Add("tax_price");
                dt_tax.Columns.Add("total_price");
                // Four item slots, numbered 0 to 3, each with month, day, product, unit, price,
                // supply and tax. save_tax_setting never writes more than four item rows.
                dt_tax.Columns.Add("month_0");
                dt_tax.Columns.Add("day_0");
                dt_tax.Columns.Add("product_0");
                dt_tax.Columns.Add("unit_0");
                dt_tax.Columns.Add("price_0");
                dt_tax.Columns.Add("supply_0");
                dt_tax.Columns.Add("tax_0");
                dt_tax.Columns.Add("month_1");
                dt_tax.Columns.Add("day_1");
                dt_tax.Columns.Add("product_1");
                dt_tax.Columns.Add("unit_1");
                dt_tax.Columns.Add("price_1");
                dt_tax.Columns.Add("supply_1");
                dt_tax.Columns.Add("tax_1");
                dt_tax.Columns.Add("month_2");
                dt_tax.Columns.Add("day_2");
                dt_tax.Columns.Add("product_2");
                dt_tax.Columns.Add("unit_2");
                dt_tax.Columns.Add("price_2");
                dt_tax.Columns.Add("supply_2");
                dt_tax.Columns.Add("tax_2");
                dt_tax.Columns.Add("month_3");
                dt_tax.Columns.Add("day_3");
                dt_tax.Columns.Add("product_3");
                dt_tax.Columns.Add("unit_3");
                dt_tax.Columns.Add("price_3");
                dt_tax.Columns.Add("supply_3");
                dt_tax.Columns.Add("tax_3");
                // save_tax_setting does not assign these columns or the other fields in this
                // group, so they keep the empty string it sets on every column.
                dt_tax.Columns.Add("monames");
                dt_tax.Columns.Add("moname");
                dt_tax.Columns.Add("moserial");
                dt_tax.Columns.Add("mooption1");
                dt_tax.Columns.Add("mooption2");
                dt_tax.Columns.Add("mzipcode");
                dt_tax.Columns.Add("moaddress1");
                dt_tax.Columns.Add("moaddress2");
                dt_tax.Columns.Add("etc");
            }
            catch (Exception ex) {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// A tax_out of 0 means no invoice is linked yet. A new id is then requested with kind 1
        /// when type starts with the purchase prefix, and kind 2 otherwise. Otherwise tax_number is
        /// reloaded from the stored invoice. Every row in dt_tax is then inserted under tax_out,
        /// and the slip keyindex is linked to that id. type must have at least two characters, or
        /// Substring throws.
        /// </summary>
        private void tax_save() {
            if (tax_out == 0) {
                if (type.Substring(0, 2) == "매입") {
                    tax_out = Dbconn.Db_tax_num_input(1);
                }
                else {
                    tax_out = Dbconn.Db_tax_num_input(2);
                }
            }
            else {
                tax_number = Dbconn.Db_load_tax_number(tax_out);
            }
            Dbconn.Db_tax_insert_new(dt_tax, tax_out);
            Dbconn.Db_tax_buysell(keyindex.ToString(), Convert.ToInt32(tax_out));
        }
        /// <summary>
        /// Builds one invoice row from the form and appends it to dt_tax. The serial kind follows
        /// the same purchase test as tax_save: "1" for purchase, "2" otherwise. Every column starts
        /// as an empty string, so any slot not filled below holds "" rather than DBNull.
        /// </summary>
        private void save_tax_setting() {
            try {
                string serial = "2";
                if (type.Substring(0, 2) == "매입") {
                    serial = "1";
                }
                DataRow dr = dt_tax.NewRow();
                int cnt;
                for (cnt = 0; cnt < dt_tax.Columns.Count; cnt++) {
                    dr[cnt] = "";
                }
                // A new number is built only when none is cached. The "u" date format begins
                // "yyyy-MM-dd", so Substring(0, 10) gives the full date. Substring(0, 8) gives the
                // "yyyy-MM-" prefix that Db_tax_serial numbers within.
                if (tax_number == "") {
                    dr["pdate"] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
                    dr["tax_number"] = Dbconn.Db_tax_serial(dateTimePicker1.Value.ToString("u").Substring(0, 8), serial);
                    // Any result that is not exactly 12 characters is replaced by the prefix plus
                    // "0001". For example, an 8-character "yyyy-MM-" plus 4 digits makes the
                    // required 12.
                    if (dr["tax_number"].ToString().Length != 12) {
                        dr["tax_number"] = dateTimePicker1.Value.ToString("u").Substring(0, 8) + "0001";
                    }
                    // Caching the number means later calls reuse it instead of drawing a new
                    // serial.
                    tax_number = dr["tax_number"].ToString();
                }
                else {
                    dr["tax_number"] = tax_number;
                }
                dr["write_type"] = 1;
                // Only the exact text "0" counts as fully paid, giving pay_type 1 and the receipt
                // label. Any other text, including an empty box, gives pay_type 2 and the claim
                // label.
                if (Textbox_bnright_price.Text == "0") {
                    dr["pay_type"] = 1;
                    dr["etc"] = "영수";
                }
                else {
                    dr["pay_type"] = 2;
                    dr["etc"] = "청구";
                }
                dr["search_date1"] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
                dr["search_date2"] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
                dr["search_option1"] = 1;
                dr["search_option2"] = 1;
                // detail_type records which item layout below is used: 0 for the single line plus
                // summary, 1 for up to four lines.
                if (tax_print) {
                    dr["detail_type"] = 0;
                }
                else {
                    dr["detail_type"] = 1;
                }
                dr["tax"] = Textbox_baamount.Text;
                // With no selection, SelectedIndex is -1, so tax_option becomes 0.
                dr["tax_option"] = Combobox_bamount.SelectedIndex + 1;
                dr["supply_price"] = decom(Textbox_bsupply_price.Text);
                dr["tax_price"] = decom(Textbox_amount.Text);
                // decom turns the box text into a form that ConvertInt64 can read before the two
                // amounts are added. Both branches below recompute the same three totals in the
                // same way.
                dr["total_price"] = Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString());
                //공생자정보 추가
                try {
                    // An office_num of "0" means no office, and only that number is stored.
                    // Otherwise the office fields come from fixed positions in the array returned
                    // by Db_office_load.
                    if (office_num != "0") {
                        string[] office_data = Dbconn.Db_office_load(Convert.ToInt32(office_num));
                        dr["o_num"] = office_num;
                        dr["onames"] = office_data[25];
                        dr["oname"] = office_data[4];
                        dr["oserial"] = office_data[6];
                        dr["oaddress1"] = office_data[11];
                        dr["oaddress2"] = office_data[12];
                        dr["ooption1"] = office_data[14];
                        dr["ooption2"] = office_data[15];
                    }
                    else {
                        dr["o_num"] = office_num;
                    }
                } catch (Exception ex) {
                    exception(ex.ToString());
                }
                long total_supply, total_tax;
                total_supply = 0;
                total_tax = 0;
                // In this layout only the first item gets its own line. All other items are folded
                // into slot 1, so the printed lines still add up to the slip totals.
                if (tax_print) { //출력용
                    if (Listview.Items.Count >= 1) {
                        dr["month_0"] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
                        dr["day_0"] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
                        dr["product_0"] = Listview.Items[0].SubItems[2].Text + " " + Listview.Items[0].SubItems[3].Text + " " + Listview.Items[0].SubItems[4].Text;
                        // Product text is the three columns joined with spaces and cut to at most
                        // 58 characters.
                        if (dr["product_0"].ToString().Length > 58) {
                            dr["product_0"] = dr["product_0"].ToString().Substring(0, 58);
                        }
                        dr["price_0"] = decom(Listview.Items[0].SubItems[7].Text);
                        if (Listview.Items[0].SubItems[1].Text == "반품입" || Listview.Items[0].SubItems[1].Text == "반품출") {
                            dr["unit_0"] = decom((Convert.ToDouble(Listview.Items[0].SubItems[6].Text) * -1).ToString());
                            dr["supply_0"] = decom((Convert.ToDouble(Listview.Items[0].SubItems[8].Text) * -1).ToString());
                            dr["tax_0"] = decom((Convert.ToDouble(Listview.Items[0].SubItems[9].Text) * -1).ToString());
                        }
                        else {
                            dr["unit_0"] = decom(Listview.Items[0].SubItems[6].Text);
                            dr["supply_0"] = decom(Listview.Items[0].SubItems[8].Text);
                            dr["tax_0"] = decom(Listview.Items[0].SubItems[9].Text);
                        }
                        // For example, with 5 items, a slip supply of 100000 and a first line of
                        // 20000, slot 1 reads "외 4 품목" with supply 80000. The tax line is derived
                        // the same way.
                        if (Listview.Items.Count > 1) {
                            dr["product_1"] = "외 " + (Listview.Items.Count - 1) + " 품목";
                            dr["supply_1"] = Dbconn.ConvertInt64(decom(Textbox_bsupply_price.Text)) - Dbconn.ConvertInt64(dr["supply_0"].ToString());
                            dr["tax_1"] = Dbconn.ConvertInt64(decom(Textbox_amount.Text)) - Dbconn.ConvertInt64(dr["tax_0"].ToString());
                        }
                    }
                    dr["supply_price"] = decom(Textbox_bsupply_price.Text);
                    dr["tax_price"] = decom(Textbox_amount.Text);
                    dr["total_price"] = Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString()); ;
                }
                else {
                    //품목추가 (프린트 밀림 방지)
                    if (Listview.Items.Count == 4) {
                        // Exactly four items fill slots 0 to 3 directly, with no summary line.
                        int cnt_1;
                        for (cnt_1 = 0; cnt_1 < Listview.Items.Count; cnt_1++) {
                            dr["month_" + cnt_1] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
                            dr["day_" + cnt_1] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
                            dr["product_" + cnt_1] = Listview.Items[cnt_1].SubItems[2].Text + " " + Listview.Items[cnt_1].SubItems[3].Text + " " + Listview.Items[cnt_1].SubItems[4].Text;
                            if (dr["product_" + cnt_1].ToString().Length > 58) {
                                dr["product_" + cnt_1] = dr["product_" + cnt_1].ToString().Substring(0, 58);
                            }
                            dr["price_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[7].Text);
                            if (Listview.Items[cnt_1].SubItems[1].Text == "반품입" || Listview.Items[cnt_1].SubItems[1].Text == "반품출") {
                                dr["unit_" + cnt_1] = decom((Convert.ToDouble(Listview.Items[cnt_1].SubItems[6].Text) * -1).ToString());
                                dr["supply_" + cnt_1] = decom((Convert.ToDouble(Listview.Items[cnt_1].SubItems[8].Text) * -1).ToString());
                                dr["tax_" + cnt_1] = decom((Convert.ToDouble(Listview.Items[cnt_1].SubItems[9].Text) * -1).ToString());
                            }
                            else {
                                dr["unit_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[6].Text);
                                dr["supply_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[8].Text);
                                dr["tax_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[9].Text);
                            }
                        }
                    }
                    else if (Listview.Items.Count != 0) {
                        // Any other non-zero count puts the first three items in slots 0 to 2. A
                        // count of 0 fills no item slots and leaves only the totals.
                        int cnt_1;
                        long t = 0;
                        for (cnt_1 = 0; cnt_1 < Listview.Items.Count; cnt_1++) {
                            t++;
                            if (cnt_1 < 3) {
                                dr["month_" + cnt_1] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
                                dr["day_" + cnt_1] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
                                dr["product_" + cnt_1] = Listview.Items[cnt_1].SubItems[2].Text + " " + Listview.Items[cnt_1].SubItems[3].Text + " " + Listview.Items[cnt_1].SubItems[4].Text;
                                if (dr["product_" + cnt_1].ToString().Length > 58) {
                                    dr["product_" + cnt_1] = dr["product_" + cnt_1].ToString().Substring(0, 58);
                                }
                                dr["price_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[7].Text);
                                if (Listview.Items[cnt_1].SubItems[1].Text == "반품입" || Listview.Items[cnt_1].SubItems[1].Text == "반품출") {
                                    dr["unit_" + cnt_1] = decom((Convert.ToDouble(Listview.Items[cnt_1].SubItems[6].Text) * -1).ToString());
                                    dr["supply_" + cnt_1] = decom((Convert.ToDouble(Listview.Items[cnt_1].SubItems[8].Text) * -1).ToString());
                                    dr["tax_" + cnt_1] = decom((Convert.ToDouble(Listview.Items[cnt_1].SubItems[9].Text) * -1).ToString());
                                }
                                else {
                                    dr["unit_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[6].Text);
                                    dr["supply_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[8].Text);
                                    dr["tax_" + cnt_1] = decom(Listview.Items[cnt_1].SubItems[9].Text);
                                }
                            }
                            else {
                                if (Listview.Items[cnt_1].SubItems[1].Text == "반품입" || Listview.Items[cnt_1].SubItems[1].Text == "반품출") {
                                    total_supply = total_supply - Dbconn.ConvertInt64(decom(Listview.Items[cnt_1].SubItems[8].Text));
                                    total_tax = total_tax - Dbconn.ConvertInt64(decom(Listview.Items[cnt_1].SubItems[9].Text));
                                }
                                else {
                                    total_supply = total_supply + Dbconn.ConvertInt64(decom(Listview.Items[cnt_1].SubItems[8].Text));
                                    total_tax = total_tax + Dbconn.ConvertInt64(decom(Listview.Items[cnt_1].SubItems[9].Text));
                                }
                            }
                        }
                        // t equals the item count, so the "others" label appears only when there
                        // are more than three items.
                        // Row 3 takes the slip totals minus rows 0 to 2, so the
                        // printed rows add up to the slip totals.
                        if (t > 3) {
                            dr["product_3"] = "외 " + (Listview.Items.Count - 3) + " 품목";
                            // For example, with 6 items, a slip supply of 90000 and slots 0 to 2
                            // at 10000 each, slot 3 reads "외 3 품목" with supply 60000. Slots 0 to 2
                            // are always filled when t > 3, so none of the subtracted values are
                            // empty.
                            dr["supply_3"] = Dbconn.ConvertInt64(decom(Textbox_bsupply_price.Text)) - Dbconn.ConvertInt64(dr["supply_0"].ToString()) - Dbconn.ConvertInt64(dr["supply_1"].ToString()) - Dbconn.ConvertInt64(dr["supply_2"].ToString());
                            dr["tax_3"] = Dbconn.ConvertInt64(decom(Textbox_amount.Text)) - Dbconn.ConvertInt64(dr["tax_0"].ToString()) - Dbconn.ConvertInt64(dr["tax_1"].ToString()) - Dbconn.ConvertInt64(dr["tax_2"].ToString());
                        }
                    }
                    dr["supply_price"] = decom(Textbox_bsupply_price.Text);
                    dr["tax_price"] = decom(Textbox_amount.Text);
                    dr["total_price"] = Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString()); ;
                }
                // Appends to whatever rows dt_tax already holds. Only setting_tax starts a fresh
                // table, and tax_save inserts every row present.
                dt_tax.Rows.Add(dr);
            }
            catch (Exception ex) {
                exception(ex.ToString());
            }
        }
        /// <summary>
        /// Prints the second transaction statement layout with tran_check set to true. It follows
        /// the same save-first rule as the tax invoice. Dbconn.tran_check(keyindex) and
        /// tran_list_add run before the layout takes Ds_data. Its cleanup does not force a garbage
        /// collection.
        /// </summary>
        private void Link_tran2_Click(object sender, EventArgs e) {
            if (!Main.running) {
                try {
                    if (form_exit == false || keyindex == -1) {
                        if (MessageBox.Show("거래명세표를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                            if (save_input()) {
                                show_wait();
                                using (Print_tran a = new Print_tran()) {
                                    // tran_check is set before DataSet_input, Dbconn.tran_check
                                    // and tran_list_add run, on both paths.
                                    tran_check = true;
                                    DataSet_input("거래");
                                    Dbconn.tran_check(keyindex.ToString());
                                    tran_list_add();
                                    a.setting_basic("거래명세표2", Ds_data);
                                    a.user = Textbox_user.Text;
                                    if (tranpreview) {
                                        a.ShowDialog();
                                    }
                                    else {
                                        a.Print_go();
                                    }
                                }
                                // As with the tax invoice, the account list is refreshed only
                                // after a save made here.
                                account_reflash();
                            }
                        }
                    }
                    else {
                        show_wait();
                        tran_check = true;
                        DataSet_input("거래");
                        Dbconn.tran_check(keyindex.ToString());
                        tran_list_add();
                        using (Print_tran a = new Print_tran()) {
                            a.setting_basic("거래명세표2", Ds_data);
                            a.user = Textbox_user.Text;
                            if (tranpreview) {
                                a.ShowDialog();
                            }
                            else {
                                a.Print_go();
                            }
                        }
                    }
                } catch (Exception ex) {
                    exception(ex.ToString());
                }
            }
            // Runs on every path, including when the Main.running guard skipped the body, and
            // leaves the running flag cleared.
            Panel_wait.Visible = false;
            Main.running = false;
            Ds_data = null;

        }
        /// <summary>
        /// Empties Listview_acount first, then calls decide_dataset_set and update_setting_call in
        /// that order.
        /// </summary>
        private void account_reflash() {
            Listview_acount.Items.Clear();
            decide_dataset_set();
            update_setting_call();
        }
        /// <summary>
        /// Same flow as Link_tran2_Click, except tran_check is false and the base transaction
        /// statement layout is used. Here the Print_tran instance is created after the data is
        /// loaded on both paths.
        /// </summary>
        private void Link_tran1_Click(object sender, EventArgs e) {
            if (!Main.running) {
                try {
                    if (form_exit == false || keyindex == -1) {
                        if (MessageBox.Show("거래명세표를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                            if (save_input()) {
                                show_wait();
                                tran_check = false;
                                DataSet_input("거래");
                                Dbconn.tran_check(keyindex.ToString());
                                tran_list_add();
                                using (Print_tran a = new Print_tran()) {
                                    a.setting_basic("거래명세표", Ds_data);
                                    a.user = Textbox_user.Text;
                                    if (tranpreview) {
                                        a.ShowDialog();
                                    }
                                    else {
                                        a.Print_go();
                                    }
                                }
                                account_reflash();
                            }
                        }
                    }
                    else {
                        show_wait();
                        tran_check = false;
                        DataSet_input("거래");
                        Dbconn.tran_check(keyindex.ToString());
                        tran_list_add();
                        using (Print_tran a = new Print_tran()) {
                            a.setting_basic("거래명세표", Ds_data);
                            a.user = Textbox_user.Text;
                            if (tranpreview) {
                                a.ShowDialog();
                            }
                            else {
                                a.Print_go();
                            }
                        }
                    }
                } catch (Exception ex) {
                    exception(ex.ToString());
                }
            }
            // Cleanup runs whether or not the body ran, and it does not force a garbage
            // collection.
            Panel_wait.Visible = false;
            Main.running = false;
            Ds_data = null;
        }
    }
}
