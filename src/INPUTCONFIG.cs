/*
 * Handles the buttons of a settings dialog: it picks a backup folder and copies office.mdb there
 * under a timestamped name, picks the database folder and sets change_db, and confirms the dialog.
 * Confirming checks the database path. Unless types is 1, it also fills empty SMS message
 * templates (kept in button Tag properties) and an empty SMS fax number, then calls xml_write.
 * xml_write reads the current probe.xml into a DataSet before overwriting that same file, so
 * values this form does not edit are carried forward. These are the print positions, transaction
 * column widths and order position. After the file is closed, it sends the office and SMS fields
 * to Dbconn.Db_admin_input. xml_write catches its own errors, so Button_ok_Click goes on to close
 * the dialog with OK even when saving failed.
 */
namespace selvalin
{
    using AxSHDocVw;
    using MySql.Data.MySqlClient;
    using System;
    using System.Data;
    using System.IO;
    using System.IO.Ports;
    using System.Management;
    using System.Security.Principal;
    using System.Windows.Forms;
    using System.Xml;

    public partial class INPUTCONFIG : Form
    {
        /// <summary>
        /// Fills the backup-folder textbox from a folder picker. Cancelling leaves the textbox
        /// unchanged, and any exception is passed to this.exception rather than thrown.
        /// </summary>
        private void Button_file_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.Textbox_basic_backup.Text = dialog.SelectedPath.ToString();
                }
                dialog.Dispose();
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }

        /// <summary>
        /// Copies the database file into the backup folder under a name made from the current time
        /// to the minute. If base.bak already exists, the loop tries base_0.bak, then base_1.bak,
        /// and so on until a free name is found. For example, with base.bak and base_0.bak present,
        /// the first pass sets path to base_0 and num to 1, the second sets base_1, and base_1.bak
        /// is used.
        /// </summary>
        private void Button_backup_Click(object sender, EventArgs e)
        {
            int num = 0;
            string str = "";
            string path = "";
            try
            {
                // The chosen folder is also kept in the folder field, not only used locally.
                this.folder = this.Textbox_basic_backup.Text;
                str = this.folder + @"\" + DateTime.Now.ToString("yyyyMMddHHmm");
                path = str;
                while (File.Exists(path + ".bak"))
                {
                    path = str + "_" + num;
                    num++;
                }
                path = path + ".bak";
                // The source is the database folder from Textbox_basic_db plus office.mdb.
                // Overwrite is requested, but the loop above has already picked an unused name.
                // Any failure, such as a missing source or an invalid folder, lands in the catch
                // and shows the failure message instead.
                File.Copy(this.Textbox_basic_db.Text + @"\office.mdb", path, true);
                // The success message appears only if the copy is actually found at the target
                // path afterwards.
                if (File.Exists(path))
                {
                    MessageBox.Show("성공적으로 백업되었습니다.");
                }
            }
            catch
            {
                MessageBox.Show("백업에 실패하였습니다.");
            }
        }

        /// <summary>
        /// Lets the user pick a new database folder after confirming that open windows will be
        /// closed. When Dbconn.ins is above 1, m_ExtendedFolderBrowser is used; otherwise a
        /// standard folder dialog is used. In both cases change_db is set only when the user
        /// confirms and presses OK.
        /// </summary>
        private void Button_db_Click(object sender, EventArgs e)
        {
            if (this.Dbconn.ins > 1)
            {
                try
                {
                    // The && short-circuits, so the folder browser is shown only after the user
                    // answers Yes.
                    if (MessageBox.Show("사업장을 바꾸시면 기존에 열려있던 창들은 그대로 닫혀집니다.\n변경하시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes && this.m_ExtendedFolderBrowser.ShowDialog() == DialogResult.OK)
                    {
                        this.Textbox_basic_db.Text = this.m_ExtendedFolderBrowser.SelectedPath;
                        this.change_db = true;
                    }
                }
                catch (Exception exception2)
                {
                    this.exception(exception2.ToString());
                }
            }
            else if (MessageBox.Show("사업장을 바꾸시면 기존에 열려있던 창들은 그대로 닫혀집니다.\n변경하시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                try
                {
                    // Preselects the current database folder; if that fails, the error is reported
                    // but the dialog is still shown.
                    dialog.SelectedPath = this.Textbox_basic_db.Text;
                }
                catch (Exception exception)
                {
                    this.exception(exception.ToString());
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.Textbox_basic_db.Text = dialog.SelectedPath.ToString();
                    this.change_db = true;
                }
                dialog.Dispose();
            }
        }

        private void Button_office_search_Click(object sender, EventArgs e)
        {
            // Loads a fixed page into the embedded Browser control.
            this.Browser.Navigate("http://www.zipsearch.example/zipcode.html");
        }

        /// <summary>
        /// Validates the form and saves it; every path that returns early or shows a message leaves
        /// the dialog open.
        /// </summary>
        private void Button_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty database path blocks saving, switches to the first tab and focuses that
                // textbox.
                if (this.Textbox_basic_db.Text == "")
                {
                    MessageBox.Show("데이터베이스의 위치가 설정되지 않았습니다.");
                    this.Tabcontrol.SelectedIndex = 0;
                    this.Textbox_basic_db.Focus();
                }
                else
                {
                    // The SMS checks and defaults apply only when types is not 1; with types equal
                    // to 1, saving goes straight to xml_write.
                    if (types != 1)
                    {
                        if (chk_SMS_TAX.Checked)
                        {
                            // Automatic SMS needs a sender number. Without one, the SMS page is
                            // shown, the registration handler is run, and the method returns
                            // before anything is written.
                            if (tb_sms_sender.Text == "")
                            {
                                MessageBox.Show(string.Format("문자자동발신을 위한 발신번호가 등록되어 있지 않습니다.\r\n\r\n발신번호 등록후 사용이 가능합니다."), "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Tabcontrol.SelectedTab = Page_sms;
                                btn_sms_regi_Click(sender, e);
                                return;
                            }
                            // Each template is read through Tag.ToString(), so every Tag must be
                            // non-null; a null Tag throws and is reported by the catch. An empty
                            // template is replaced by a default message naming the office from
                            // Textbox_office_names, for the tax invoice, revised tax invoice,
                            // invoice and revised invoice cases.
                            if (this.btn_sms_Tax.Tag.ToString() == "")
                            {
                                this.btn_sms_Tax.Tag = string.Format("{0}에서 세금계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text);
                            }
                            if (this.btn_sms_TaxRe.Tag.ToString() == "")
                            {
                                this.btn_sms_TaxRe.Tag = string.Format("{0}에서 수정세금계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text);
                            }
                            if (this.btn_sms_NoTax.Tag.ToString() == "")
                            {
                                this.btn_sms_NoTax.Tag = string.Format("{0}에서 계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text);
                            }
                            if (this.btn_sms_NoTaxRe.Tag.ToString() == "")
                            {
                                this.btn_sms_NoTaxRe.Tag = string.Format("{0}에서 수정계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text);
                            }
                        }
                        if (chk_SMS_FAX.Checked)
                        {
                            // An empty fax SMS number falls back to the office fax number, or to a
                            // fixed number when that is empty too.
                            if (txt_SMS_FAX.Text == "")
                            {
                                if (Textbox_office_fax.Text == "")
                                    txt_SMS_FAX.Text = "1600-0000";
                                else
                                    txt_SMS_FAX.Text = Textbox_office_fax.Text;
                            }
                            if (this.btn_sms_Fax.Tag.ToString() == "")
                            {
                                this.btn_sms_Fax.Tag = string.Format("{0}에서 팩스가 전송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text);
                            }
                        }
                    }
                    // xml_write runs first and swallows its own exceptions, so the dialog is
                    // marked OK and closed afterwards whether or not the save succeeded.
                    this.xml_write();
                    base.DialogResult = DialogResult.OK;
                    base.Close();
                }
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
            }
        }

        /// <summary>
        /// Rebuilds probe.xml from the form, the Dbconn office lists and the previous file
        /// contents, then stores the office details in the database. The elements are written in
        /// the order basic, print, tran, barcode, order, all under a probe root element.
        /// </summary>
        private void xml_write()
        {
            int num = 0;
            try
            {
                DataSet set = new DataSet();
                // The old file must be read before the writer is created, because creating the
                // XmlTextWriter on the same path truncates it. If probe.xml is missing or
                // unreadable, ReadXml throws before the file is touched.
                set.ReadXml(Application.StartupPath.ToString() + @"\probe.xml");

                // With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding
                // attribute out of the declaration.
                this.tw = new XmlTextWriter(Application.StartupPath.ToString() + @"\probe.xml", null);
                this.tw.Formatting = Formatting.Indented;

                this.tw.WriteStartDocument();
                this.tw.WriteStartElement("probe");
                this.tw.WriteStartElement("basic");

                // Combo indexes are stored as they are, so a combo with nothing selected is saved
                // as -1.
                this.tw.WriteElementString("dot_unit", this.Combobox_basic_num_unit.SelectedIndex.ToString());
                this.tw.WriteElementString("dot_price", this.Combobox_basic_num_price.SelectedIndex.ToString());
                this.tw.WriteElementString("dot_process_unit", this.Combobox_basic_process_unit.SelectedIndex.ToString());
                this.tw.WriteElementString("dot_process_price", this.Combobox_basic_process_price.SelectedIndex.ToString());
                // Stock is the only combo stored one-based: index 0 is written as "1".
                this.tw.WriteElementString("stock", (this.Combobox_basic_stock.SelectedIndex + 1).ToString());
                this.tw.WriteElementString("message", this.Combobox_masseage.SelectedIndex.ToString());
                // Checkbox states are written through bool.ToString, giving "True" or "False".
                this.tw.WriteElementString("backup", this.Checkbox_basic_backup.Checked.ToString());
                this.tw.WriteElementString("stamp", this.Textbox_stamp.Text);
                this.tw.WriteElementString("taxdefault", this.Combo_tax.SelectedIndex.ToString());
                this.tw.WriteElementString("tax_add", this.Checkbox_basic_tax_add.Checked.ToString());
                this.tw.WriteElementString("auto_card_amount", this.Checkbox_auto_card_amount.Checked.ToString());
                this.tw.WriteElementString("show_stock", this.Checkbox_show_stock.Checked.ToString());
                this.tw.WriteElementString("search_lang", this.Combobox_etc_lang.SelectedIndex.ToString());
                this.tw.WriteElementString("search_pcode", this.search_pcode);
                this.tw.WriteElementString("search_pname", this.search_pname);
                this.tw.WriteElementString("search_pbacode", this.search_pbacode);
                this.tw.WriteElementString("search_standard", this.search_standard);
                this.tw.WriteElementString("search_dstandard", this.search_dstandard);
                // this.num is the number of the office being edited; it is compared with each
                // office number below.
                this.tw.WriteElementString("select", this.num);
                this.tw.WriteElementString("server", DBCONN.server);
                // Dbconn.nums, names and offices are read as parallel lists, so names[i] and
                // offices[i] must exist for every index of nums. The office elements are written
                // inside basic.
                for (int i = 0; i < this.Dbconn.nums.Count; i++)
                {
                    this.tw.WriteStartElement("office");
                    this.tw.WriteAttributeString("num", this.Dbconn.nums[i].ToString());
                    // For the currently selected office, when types is above 0, the edited name is
                    // written and also stored back into Dbconn.names, so the in-memory list
                    // matches the file. With nums 1 and 2 and num "2", only the second office
                    // takes the textbox name.
                    if ((this.types > 0) && (this.Dbconn.nums[i].ToString() == this.num))
                    {
                        this.Dbconn.names[i] = this.Textbox_office_names.Text;
                        this.tw.WriteAttributeString("name", this.Textbox_office_names.Text);
                    }
                    else
                    {
                        this.tw.WriteAttributeString("name", this.Dbconn.names[i].ToString());
                    }
                    // The element text is the office entry from Dbconn.offices; only the name
                    // attribute can change here.
                    this.tw.WriteString(this.Dbconn.offices[i].ToString());
                    this.tw.WriteEndElement();
                }
                // Closes basic, which contains the office elements written above.
                this.tw.WriteEndElement();
                this.tw.WriteStartElement("print");
                // The "print" table and these six columns must already exist in the old file. If
                // any is missing, an exception is thrown, and the catch below reports it and
                // closes the writer.
                this.tw.WriteElementString("top", set.Tables["print"].Rows[0]["top"].ToString());
                this.tw.WriteElementString("buttom", set.Tables["print"].Rows[0]["buttom"].ToString());
                this.tw.WriteElementString("left", set.Tables["print"].Rows[0]["left"].ToString());
                this.tw.WriteElementString("right", set.Tables["print"].Rows[0]["right"].ToString());
                this.tw.WriteElementString("margin_top", set.Tables["print"].Rows[0]["margin_top"].ToString());
                this.tw.WriteElementString("margin_left", set.Tables["print"].Rows[0]["margin_left"].ToString());
                // The tax margins are optional in the old file. When a column is absent, "0" is
                // written, so the new file always contains both.
                if (set.Tables["print"].Columns.Contains("tax_margin_top"))
                {
                    this.tw.WriteElementString("tax_margin_top", set.Tables["print"].Rows[0]["tax_margin_top"].ToString());
                }
                else
                {
                    this.tw.WriteElementString("tax_margin_top", "0");
                }
                if (set.Tables["print"].Columns.Contains("tax_margin_left"))
                {
                    this.tw.WriteElementString("tax_margin_left", set.Tables["print"].Rows[0]["tax_margin_left"].ToString());
                }
                else
                {
                    this.tw.WriteElementString("tax_margin_left", "0");
                }
                // Each empty print line is written as a single space, so the element always has
                // text content.
                if (this.Textbox_print_1.Text != "")
                {
                    this.tw.WriteElementString("first", this.Textbox_print_1.Text);
                }
                else
                {
                    this.tw.WriteElementString("first", " ");
                }
                if (this.Textbox_print_2.Text != "")
                {
                    this.tw.WriteElementString("second", this.Textbox_print_2.Text);
                }
                else
                {
                    this.tw.WriteElementString("second", " ");
                }
                if (this.Textbox_print_3.Text != "")
                {
                    this.tw.WriteElementString("third", this.Textbox_print_3.Text);
                }
                else
                {
                    this.tw.WriteElementString("third", " ");
                }
                if (this.Textbox_print_4.Text != "")
                {
                    // The fourth print line is stored under the element name force, and anything
                    // reading the file must use that name.
                    this.tw.WriteElementString("force", this.Textbox_print_4.Text);
                }
                else
                {
                    this.tw.WriteElementString("force", " ");
                }
                if (this.Textbox_print_5.Text != "")
                {
                    this.tw.WriteElementString("fifth", this.Textbox_print_5.Text);
                }
                else
                {
                    this.tw.WriteElementString("fifth", " ");
                }
                // These checkbox flags are read from the form on every save, unlike the print
                // positions above, which are copied from the old file.
                this.tw.WriteElementString("autocash", this.Checkbox_auto_cash.Checked.ToString());
                this.tw.WriteElementString("vertical", this.Checkbox_print_vertical.Checked.ToString());
                this.tw.WriteElementString("colors", this.Checkbox_print_color.Checked.ToString());
                this.tw.WriteElementString("preview", this.Checkbox_print_preview.Checked.ToString());
                this.tw.WriteElementString("billalert", this.Checkbox_billalert.Checked.ToString());
                this.tw.WriteElementString("remainunit", this.Checkbox_remainunit.Checked.ToString());
                this.tw.WriteElementString("limitprice", this.Checkbox_limitprice.Checked.ToString());
                this.tw.WriteElementString("exitcheck", this.Checkbox_exitcheck.Checked.ToString());
                this.tw.WriteElementString("business_sum_visible", this.Checkbox_business_sum_visible.Checked.ToString());
                this.tw.WriteEndElement();
                this.tw.WriteStartElement("tran");
                // Listview_tran must hold at least ten items. Its item order fixes which element
                // each checkbox fills, from index 0 (tranremain1) to index 9 (tranaccepter).
                this.tw.WriteElementString("tranremain1", this.Listview_tran.Items[0].Checked.ToString());
                this.tw.WriteElementString("tranremain2", this.Listview_tran.Items[1].Checked.ToString());
                this.tw.WriteElementString("tranremain3", this.Listview_tran.Items[2].Checked.ToString());
                this.tw.WriteElementString("tranuser", this.Listview_tran.Items[3].Checked.ToString());
                this.tw.WriteElementString("tranpage", this.Listview_tran.Items[4].Checked.ToString());
                this.tw.WriteElementString("trantax", this.Listview_tran.Items[5].Checked.ToString());
                this.tw.WriteElementString("tranpreview", this.Listview_tran.Items[6].Checked.ToString());
                this.tw.WriteElementString("trantool", this.Listview_tran.Items[7].Checked.ToString());
                this.tw.WriteElementString("trannumber", this.Listview_tran.Items[8].Checked.ToString());
                this.tw.WriteElementString("tranaccepter", this.Listview_tran.Items[9].Checked.ToString());
                this.tw.WriteElementString("tranresult", this.Combo_tresult.SelectedIndex.ToString());
                this.tw.WriteElementString("tranmemocheck", this.Check_tmemo.Checked.ToString());
                // If the old "tran" table or any of its width columns is missing, default column
                // widths are written instead. tranfont is written only when the old file has it.
                try
                {
                    this.tw.WriteElementString("p_code", set.Tables["tran"].Rows[0]["p_code"].ToString());
                    this.tw.WriteElementString("p_name", set.Tables["tran"].Rows[0]["p_name"].ToString());
                    this.tw.WriteElementString("p_stan", set.Tables["tran"].Rows[0]["p_stan"].ToString());
                    this.tw.WriteElementString("p_dstan", set.Tables["tran"].Rows[0]["p_dstan"].ToString());
                    this.tw.WriteElementString("p_unit", set.Tables["tran"].Rows[0]["p_unit"].ToString());
                    this.tw.WriteElementString("p_count", set.Tables["tran"].Rows[0]["p_count"].ToString());
                    this.tw.WriteElementString("p_price", set.Tables["tran"].Rows[0]["p_price"].ToString());
                    this.tw.WriteElementString("p_gong", set.Tables["tran"].Rows[0]["p_gong"].ToString());
                    this.tw.WriteElementString("p_tax", set.Tables["tran"].Rows[0]["p_tax"].ToString());
                    this.tw.WriteElementString("p_memo", set.Tables["tran"].Rows[0]["p_memo"].ToString());
                    if (set.Tables["tran"].Columns.Contains("tranfont")) this.tw.WriteElementString("tranfont", set.Tables["tran"].Rows[0]["tranfont"].ToString());
                }
                catch
                {
                    // Default column widths used when the old tran values cannot be read; tranfont
                    // is left out in this case.
                    this.tw.WriteElementString("p_code", "1.2");
                    this.tw.WriteElementString("p_name", "4.2");
                    this.tw.WriteElementString("p_stan", "9.0");
                    this.tw.WriteElementString("p_dstan", "50.0");
                    this.tw.WriteElementString("p_unit", "11.0");
                    this.tw.WriteElementString("p_count", "9.5");
                    this.tw.WriteElementString("p_price", "12.0");
                    this.tw.WriteElementString("p_gong", "15.5");
                    this.tw.WriteElementString("p_tax", "18.5");
                    this.tw.WriteElementString("p_memo", "20.0");
                }
                // A memo that is empty or only whitespace is saved as one space; any other memo is
                // saved untrimmed.
                if (this.Text_tmemo.Text.Trim() == "")
                {
                    this.tw.WriteElementString("tranmemo", " ");
                }
                else
                {
                    this.tw.WriteElementString("tranmemo", this.Text_tmemo.Text);
                }
                // Listview_tax must hold at least five items. The taxitem combo value is written
                // between items 3 and 4, so element order differs from item order.
                this.tw.WriteElementString("taxpreview", this.Listview_tax.Items[0].Checked.ToString());
                this.tw.WriteElementString("taxtool2", this.Listview_tax.Items[1].Checked.ToString());
                this.tw.WriteElementString("taxtool", this.Listview_tax.Items[2].Checked.ToString());
                this.tw.WriteElementString("taxnumber", this.Listview_tax.Items[3].Checked.ToString());
                this.tw.WriteElementString("taxitem", this.Combo_taxitem.SelectedIndex.ToString());
                this.tw.WriteElementString("taxuser", this.Listview_tax.Items[4].Checked.ToString());
                this.tw.WriteElementString("tform", Combo_tform.SelectedIndex.ToString());
                this.tw.WriteEndElement();
                this.tw.WriteStartElement("barcode");
                this.tw.WriteElementString("sunit1", this.Combo_sunit1.SelectedIndex.ToString());
                this.tw.WriteElementString("sunit2", this.Combo_sunit2.SelectedIndex.ToString());
                // An empty sale office name writes a space with office number "0". Otherwise
                // office_num is written, and it must already hold the number for the office shown
                // in Text_soffice.
                if (this.Text_soffice.Text.Trim() == "")
                {
                    this.tw.WriteElementString("soffice", " ");
                    this.tw.WriteElementString("sofficenum", "0");
                }
                else
                {
                    this.tw.WriteElementString("soffice", this.Text_soffice.Text);
                    this.tw.WriteElementString("sofficenum", this.office_num);
                }
                this.tw.WriteElementString("sbarcode", this.Combo_sselect.SelectedIndex.ToString());
                this.tw.WriteElementString("sadd", Combo_saddproduct.SelectedIndex.ToString());
                this.tw.WriteElementString("bunit1", this.Combo_bunit1.SelectedIndex.ToString());
                this.tw.WriteElementString("bunit2", this.Combo_bunit2.SelectedIndex.ToString());
                // Same rule for the second office field, which uses office_num1 as its number.
                if (this.Text_boffice.Text.Trim() == "")
                {
                    this.tw.WriteElementString("boffice", " ");
                    this.tw.WriteElementString("bofficenum", "0");
                }
                else
                {
                    this.tw.WriteElementString("boffice", this.Text_boffice.Text);
                    this.tw.WriteElementString("bofficenum", this.office_num1);
                }
                this.tw.WriteElementString("bbarcode", this.Combo_bselect.SelectedIndex.ToString());
                tw.WriteElementString("badd", Combo_baddproduct.SelectedIndex.ToString());
                this.tw.WriteEndElement();
                this.tw.WriteStartElement("order");
                // The order position is copied from the old file when possible. It falls back to
                // 10 and 10 both when the table is absent and when the table exists but lacks a
                // row or column.
                try
                {
                    if (set.Tables.Contains("order"))
                    {
                        this.tw.WriteElementString("order_left", set.Tables["order"].Rows[0]["order_left"].ToString());
                        this.tw.WriteElementString("order_top", set.Tables["order"].Rows[0]["order_top"].ToString());
                    }
                    else
                    {
                        this.tw.WriteElementString("order_left", "10");
                        this.tw.WriteElementString("order_top", "10");
                    }
                }
                catch
                {
                    this.tw.WriteElementString("order_left", "10");
                    this.tw.WriteElementString("order_top", "10");
                }
                this.tw.WriteEndElement();
                this.tw.WriteEndElement();
                // Closing the writer flushes the XML and releases probe.xml before the database
                // call, so the file is complete even if Db_admin_input fails.
                this.tw.Close();
                // The security checkbox is passed to the database as 1 or 0.
                if (this.Checkbox_secu_on.Checked)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }
                // The arguments are positional, so their order must match Db_admin_input's
                // parameters. The SMS templates come from the button Tags, possibly filled with
                // defaults by Button_ok_Click, and both SMS flags are passed as "1" or "0".
                this.Dbconn.Db_admin_input(this.Textbox_office_names.Text, this.Textbox_office_name.Text, this.Textbox_office_number.Text, this.Textbox_office_part.Text, this.Textbox_office_item.Text, this.Textbox_office_tel.Text, this.Textbox_office_fax.Text, this.Textbox_office_address1.Text, this.Textbox_office_address2.Text, this.Textbox_office_mail.Text, num, this.Textbox_secu_id.Text, this.Textbox_secu_pass.Text, this.Textbox_office_zipcode.Text, this.Textbox_office_web_id.Text,
btn_sms_Tax.Tag.ToString(), btn_sms_TaxRe.Tag.ToString(), btn_sms_NoTax.Tag.ToString(), btn_sms_NoTaxRe.Tag.ToString(), btn_sms_Fax.Tag.ToString(),
chk_SMS_TAX.Checked ? "1" : "0", chk_SMS_FAX.Checked ? "1" : "0", tb_sms_sender.Text, txt_SMS_FAX.Text);
            }
            catch (Exception exception)
            {
                this.exception(exception.ToString());
                // Releases the file handle when the failure happened partway through writing;
                // probe.xml keeps whatever was written before the error.
                if (this.tw != null) this.tw.Close();
            }
        }
    }
}
