/*
 * Handles events on a settings form: Enter-key focus moves through the fields, digit-only input
 * checks, a stamp image preview, fixed option lists, trading-partner selection through a search
 * dialog, and SMS message text with a byte limit. A postal address is read from the result page of
 * the embedded browser and copied into the address boxes. Several handlers share form state. The
 * SMS buttons set strTaxType, and SetDefaultContents reads it later. The partner name and number
 * pairs keep the last pick so the search dialog can preselect it. Every caught exception is passed
 * to exception, which appends it to an XML err.log beside the executable instead of showing it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Data.Common;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace selvalin
{
    public partial class INPUTCONFIG : Form
    {

        /// <summary>
        /// Returns true when the string fails the digit test, meaning it holds any non-digit
        /// character or is empty. Returns false only for a non-empty all-digit string. For example
        /// "123" gives false, while "12a" and "" give true. Callers must read true as "invalid".
        /// </summary>
        private bool num_check(string str)
        {
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    // char.IsNumber accepts any Unicode number character, not just ASCII 0-9. Some
                    // such characters may not parse as an integer afterwards.
                    if (!char.IsNumber(str, i))
                    {
                        return true;
                    }
                }
                // The loop never runs for an empty string, so without this check "" would fall
                // through and count as valid.
                if (str == "")
                {
                    return true;
                }
            }
            catch (Exception e1)
            {
                // A null string throws on str.Length. The exception is logged here and the method
                // returns false, the same result as a valid number.
                exception(e1.ToString());
            }
            return false;
        }

        /// <summary>
        /// Dbconn.nums and Dbconn.offices are parallel lists that share an index. The entry whose
        /// number matches this form's num gets its database path rebuilt from the folder typed into
        /// the box.
        /// </summary>
        private void Textbox_basic_db_TextChanged(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < Dbconn.nums.Count; i++)
                {
                    if (Dbconn.nums[i].ToString() == num)
                    {
                        // Typing C:\data yields C:\data\office.mdb. This runs on every keystroke,
                        // and every index with a matching number is updated, not just the first.
                        Dbconn.offices[i] = Textbox_basic_db.Text + "\\office.mdb";
                    }
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only one .jpg or .bmp file can be picked. The dialog is disposed after use
                // whether or not a file was chosen.
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = "JPEG Files (*.jpg)|*.jpg|BITMAP Files (*.bmp)|*.bmp";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is stored before the preview is loaded. The text box therefore
                    // keeps the chosen path even when show_image falls back to the placeholder.
                    Textbox_stamp.Text = openFileDialog.FileName;
                    show_image(openFileDialog.FileName);
                }
                openFileDialog.Dispose();
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }

        /// <summary>
        /// Loads the file into the stamp preview. If the file can't be read as an image (missing,
        /// locked or not a bitmap), it shows an embedded placeholder instead. GDI+ keeps a
        /// file-based Bitmap's file open while the image is alive.
        /// </summary>
        private void show_image(string path)
        {
            try
            {
                Picture_stamp.Image = new System.Drawing.Bitmap(path, false);
            }
            catch
            {
                try
                {
                    // The Bitmap(Type, string) constructor looks up a manifest resource named
                    // after the type's namespace plus this name. Only if that lookup also fails is
                    // the error logged.
                    Picture_stamp.Image = new System.Drawing.Bitmap(base.GetType(), "icons.no.jpg");
                }
                catch (Exception e1)
                {
                    exception(e1.ToString());
                }
            }
        }

        /// <summary>
        /// F1 opens a topic in probe.chm from the startup folder. A form with a single tab gets one
        /// topic, and any other tab count gets the other. Ctrl+S runs the same code as the OK
        /// button, passing the key event args through as EventArgs.
        /// </summary>
        private void INPUTCONFIG_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                if (Tabcontrol.TabCount == 1)
                {
                    Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.Topic, "자사정보등록");
                }
                else
                {
                    Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.Topic, "환경설정");
                }
            }
            if (e.Control && e.KeyCode == Keys.S)
            {
                Button_ok_Click(sender, e);
            }
        }

        /// <summary>
        /// Each Enter-key handler below moves focus to the next field in a fixed order and ignores
        /// every other key. Changing the field order means editing the target in the handler of the
        /// field before it.
        /// </summary>
        private void Textbox_office_names_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_number.Focus();
            }
        }

        private void Textbox_office_number_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_name.Focus();
            }
        }

        private void Textbox_office_part_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_item.Focus();
            }
        }

        private void Textbox_office_item_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_tel.Focus();
            }
        }

        private void Textbox_office_tel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_fax.Focus();
            }
        }

        private void Textbox_office_fax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // After fax, Enter lands on the address search button, whose own handler then
                // sends any key on to the mail box.
                Button_office_search.Focus();
            }
        }

        private void Textbox_office_address1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_address2.Focus();
            }
        }

        private void Textbox_office_address2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_web_id.Focus();
            }
        }

        private void Textbox_office_web_id_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Button_ok.Focus();
            }
        }

        private void Textbox_office_mail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_address1.Focus();
            }
        }

        private void Combobox_basic_dot_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_basic_stock.Focus();
            }
        }

        private void Combobox_basic_tax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_masseage.Focus();
            }
        }

        private void Combobox_masseage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_basic_num_unit.Focus();
            }
        }

        /// <summary>
        /// Unlike the Enter handlers, these three button handlers move focus on any key press. The
        /// chain is file, backup, database, remaining-unit checkbox.
        /// </summary>
        private void Button_file_KeyPress(object sender, KeyPressEventArgs e)
        {
            Button_backup.Focus();
        }

        private void Button_backup_KeyPress(object sender, KeyPressEventArgs e)
        {
            Button_db.Focus();
        }

        private void Button_db_KeyPress(object sender, KeyPressEventArgs e)
        {
            Checkbox_remainunit.Focus();
        }

        private void Textbox_office_name_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_part.Focus();
            }
        }

        private void Button_office_search_KeyPress(object sender, KeyPressEventArgs e)
        {
            Textbox_office_mail.Focus();
        }

        /// <summary>
        /// This _1 variant and the fax _1 variant below follow the same Enter pattern. The fax _1
        /// variant sends focus to the mail box rather than the search button.
        /// </summary>
        private void Textbox_office_tel_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_fax.Focus();
            }
        }

        private void Textbox_office_fax_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_office_mail.Focus();
            }
        }

        private void Textbox_print_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_print_2.Focus();
            }
        }

        private void Textbox_print_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_print_3.Focus();
            }
        }

        private void Textbox_print_3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_print_4.Focus();
            }
        }

        private void Textbox_print_4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_print_5.Focus();
            }
        }

        private void Textbox_print_right_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_print_vertical.Focus();
            }
        }

        private void Checkbox_print_tool_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar.ToString();
        }

        private void Checkbox_print_preview_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_print_vertical.Focus();
            }
        }

        private void Checkbox_print_vertical_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_print_preview.Focus();
            }
        }

        private void Checkbox_print_tax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                button1.Focus();
            }
        }

        /// <summary>
        /// Refills the sales (s) and purchase (b) combo sets with identical fixed lists and selects
        /// the first entry of each. Clearing first makes repeated calls safe from duplicate items.
        /// </summary>
        private void barcode_set_basic()
        {
            Combo_sunit1.Items.Clear();
            Combo_sunit1.Items.Add("입고가");
            Combo_sunit1.Items.Add("도매가");
            Combo_sunit1.Items.Add("소매가");
            Combo_sunit1.SelectedIndex = 0;
            Combo_sunit2.Items.Clear();
            Combo_sunit2.Items.Add("입고가");
            Combo_sunit2.Items.Add("도매가");
            Combo_sunit2.Items.Add("소매가");
            // Only the second unit combo of each set carries this fourth option. Its item count is
            // 4 while unit1 has 3.
            Combo_sunit2.Items.Add("최종단가");
            Combo_sunit2.SelectedIndex = 0;
            Combo_sselect.Items.Clear();
            Combo_sselect.Items.Add("거래처(바코드)");
            Combo_sselect.Items.Add("상품(바코드)");
            Combo_sselect.SelectedIndex = 0;
            Combo_bunit1.Items.Clear();
            Combo_bunit1.Items.Add("입고가");
            Combo_bunit1.Items.Add("도매가");
            Combo_bunit1.Items.Add("소매가");
            Combo_bunit1.SelectedIndex = 0;
            Combo_bunit2.Items.Clear();
            Combo_bunit2.Items.Add("입고가");
            Combo_bunit2.Items.Add("도매가");
            Combo_bunit2.Items.Add("소매가");
            Combo_bunit2.Items.Add("최종단가");
            Combo_bunit2.SelectedIndex = 0;
            Combo_bselect.Items.Clear();
            Combo_bselect.Items.Add("거래처(바코드)");
            Combo_bselect.Items.Add("상품(바코드)");
            Combo_bselect.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the partner search for the sales side, seeded with the trimmed text as the search
        /// term. The previous pick is preselected only when both its name and number are non-empty.
        /// </summary>
        private void Btn_soffice_Click(object sender, EventArgs e)
        {
            MULTISEARCH mULTISEARCH = new MULTISEARCH("거래처매출", Text_soffice.Text.Trim(), Dbconn);
            if (officename != "" && office_num != "")
            {
                mULTISEARCH.select_num = office_num;
                mULTISEARCH.selectname = officename;
            }
            // On OK the name and number are stored together, so the next search can preselect
            // them. The text box shows only the name. On cancel all three are left unchanged.
            if (mULTISEARCH.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                officename = mULTISEARCH.selectname;
                office_num = mULTISEARCH.select_num;
                Text_soffice.Text = officename;
            }
        }

        /// <summary>
        /// Mirrors Btn_soffice_Click for the purchase side, using its own officename1 and
        /// office_num1 pair so the two selections stay independent.
        /// </summary>
        private void Btn_boffice_Click(object sender, EventArgs e)
        {
            MULTISEARCH mULTISEARCH = new MULTISEARCH("거래처매입", Text_boffice.Text.Trim(), Dbconn);
            if (officename1 != "" && office_num1 != "")
            {
                mULTISEARCH.select_num = office_num1;
                mULTISEARCH.selectname = officename1;
            }
            if (mULTISEARCH.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                officename1 = mULTISEARCH.selectname;
                office_num1 = mULTISEARCH.select_num;
                Text_boffice.Text = officename1;
            }
        }

        /// <summary>
        /// Rebuilds the two option lists and two summary combos from scratch. Columns are cleared
        /// as well as items, so calling it again does not add extra columns.
        /// </summary>
        private void tran_tax_set()
        {
            try
            {
                Listview_tran.Items.Clear();
                Listview_tran.Columns.Clear();
                Listview_tran.Columns.Add("", 25, HorizontalAlignment.Right);
                Listview_tran.Columns.Add("항목", 320, HorizontalAlignment.Left);
                // Row order is fixed by i: ten rows here and five in the second list. Inserting a
                // new option in the middle shifts the index of every later row.
                for (int i = 0; i < 10; i++)
                {
                    ListViewItem listViewItem = new ListViewItem("");
                    if (i == 0)
                    {
                        listViewItem.SubItems.Add("전잔금 표시");
                    }
                    else if (i == 1)
                    {
                        listViewItem.SubItems.Add("미수총계 표시");
                    }
                    else if (i == 2)
                    {
                        listViewItem.SubItems.Add("전잔금 및 미수총계에 상계금액 표시");
                    }
                    else if (i == 3)
                    {
                        listViewItem.SubItems.Add("사용자 정보 표시");
                    }
                    else if (i == 4)
                    {
                        listViewItem.SubItems.Add("페이지 번호 표시");
                    }
                    else if (i == 5)
                    {
                        listViewItem.SubItems.Add("품목별 세액 표시");
                    }
                    else if (i == 6)
                    {
                        listViewItem.SubItems.Add("인쇄시 미리보기 사용");
                    }
                    else if (i == 7)
                    {
                        listViewItem.SubItems.Add("정해진 양식지를 사용하여 인쇄");
                    }
                    else if (i == 8)
                    {
                        listViewItem.SubItems.Add("인쇄시 일련번호 표시");
                    }
                    else if (i == 9)
                    {
                        listViewItem.SubItems.Add("결제/인수자란 표시");
                    }
                    Listview_tran.Items.Add(listViewItem);
                }
                // The first column of this list is 25 pixels wide and empty, like the list above.
                Listview_tax.Items.Clear();
                Listview_tax.Columns.Clear();
                Listview_tax.Columns.Add("", 25, HorizontalAlignment.Left);
                Listview_tax.Columns.Add("항목", 330, HorizontalAlignment.Left);
                for (int i = 0; i < 5; i++)
                {
                    ListViewItem listViewItem = new ListViewItem();
                    if (i == 0)
                    {
                        listViewItem.SubItems.Add("인쇄시 미리보기 사용");
                    }
                    else if (i == 1)
                    {
                        listViewItem.SubItems.Add("면세 거래시 계산서 양식사용");
                    }
                    else if (i == 2)
                    {
                        listViewItem.SubItems.Add("정해진 양식지를 사용하여 인쇄");
                    }
                    else if (i == 3)
                    {
                        listViewItem.SubItems.Add("인쇄시 일련번호 표시");
                    }
                    else if (i == 4)
                    {
                        listViewItem.SubItems.Add("사용자 정보 표시");
                    }
                    Listview_tax.Items.Add(listViewItem);
                }
                Combo_tresult.Items.Clear();
                Combo_tresult.Items.Add("각장의 합계금액 표시");
                Combo_tresult.Items.Add("각장부터의 누계 표시");
                Combo_tresult.Items.Add("마지막 장에만 전체 합계 표시");
                Combo_tresult.SelectedIndex = 0;
                Combo_taxitem.Items.Clear();
                Combo_taxitem.Items.Add("모든 품목을 종합하여 한 항목으로 표시");
                Combo_taxitem.Items.Add("각 품목을 별도의 항목으로 표시");
                Combo_taxitem.SelectedIndex = 0;
                // Syncs the memo box with the checkbox's current state, matching what
                // Check_tmemo_CheckedChanged does when the box is toggled later.
                if (Check_tmemo.Checked)
                {
                    Text_tmemo.Enabled = true;
                }
                else
                {
                    Text_tmemo.Enabled = false;
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }

        private void Check_tmemo_CheckedChanged(object sender, EventArgs e)
        {
            if (Check_tmemo.Checked)
            {
                Text_tmemo.Enabled = true;
            }
            else
            {
                Text_tmemo.Enabled = false;
            }
        }

        /// <summary>
        /// Forwards its four arguments unchanged to Main.diagram_show_link.
        /// </summary>
        public void diagram_show(string names, string date, string text, string data1)
        {
            Main.diagram_show_link(names, date, text, data1);
        }

        private void Checkbox_remainunit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_limitprice.Focus();
            }
        }

        private void Checkbox_limitprice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_tax.Focus();
            }
        }

        private void Combo_tax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_basic_backup.Focus();
            }
        }

        private void Checkbox_basic_backup_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_exitcheck.Focus();
            }
        }

        private void Checkbox_exitcheck_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_billalert.Focus();
            }
        }

        private void Checkbox_billalert_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Button_ok.Focus();
            }
        }

        private void Combobox_basic_stock_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_masseage.Focus();
            }
        }

        private void Combobox_basic_num_unit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_basic_process_unit.Focus();
            }
        }

        private void Combobox_basic_process_unit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_basic_num_price.Focus();
            }
        }

        private void Combobox_basic_num_price_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combobox_basic_process_price.Focus();
            }
        }

        private void Combobox_basic_process_price_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_basic_db.Focus();
            }
        }

        private void Textbox_basic_db_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_remainunit.Focus();
            }
        }

        private void Listview_tran_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_tresult.Focus();
            }
        }

        private void Combo_tresult_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Check_tmemo.Focus();
            }
        }

        /// <summary>
        /// Reacts to any key, not only Enter. A checked memo box sends focus into the memo text;
        /// otherwise focus skips it, since that text box is disabled while unchecked.
        /// </summary>
        private void Check_tmemo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Check_tmemo.Checked)
            {
                Text_tmemo.Focus();
            }
            else
            {
                Listview_tax.Focus();
            }
        }

        private void Text_tmemo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Listview_tax.Focus();
            }
        }

        private void Listview_tax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_taxitem.Focus();
            }
        }

        private void Combo_taxitem_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Button_ok.Focus();
            }
        }

        private void Checkbox_print_preview_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_auto_cash.Focus();
            }
        }

        private void Checkbox_auto_cash_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Checkbox_print_color.Focus();
            }
        }

        private void Checkbox_print_color_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_stamp.Focus();
            }
        }

        private void Combo_sunit1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_sunit2.Focus();
            }
        }

        private void Combo_sunit2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Text_soffice.Focus();
            }
        }

        private void Text_soffice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_sselect.Focus();
            }
        }

        private void Combo_sselect_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_saddproduct.Focus();
            }
        }

        private void Check_saddproduct_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_bunit1.Focus();
            }
        }

        private void Combo_bunit1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_bunit2.Focus();
            }
        }

        private void Combo_bunit2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Text_boffice.Focus();
            }
        }

        private void Text_boffice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_bselect.Focus();
            }
        }

        private void Combo_bselect_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Combo_baddproduct.Focus();
            }
        }

        private void Check_baddproduct_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Button_ok.Focus();
            }
        }

        private void Checkbox_secu_on_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.Textbox_secu_id.Focus();
            }
        }

        private void Textbox_secu_id_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.Textbox_secu_pass.Focus();
            }
        }

        private void Textbox_secu_pass_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.Button_ok.Focus();
            }
        }

        /// <summary>
        /// F12 in the first address box starts the address search, passing the key args on as the
        /// click's EventArgs.
        /// </summary>
        private void Textbox_office_address1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                Button_office_search_Click(sender, e);
            }
        }

        /// <summary>
        /// Focus is placed only on the first activation; the flag is cleared so later
        /// re-activations leave focus alone. Nothing happens when types is 0 or less. A filled
        /// company name sends focus to the web id box, and an empty one to the name box.
        /// </summary>
        private void INPUTCONFIG_Activated(object sender, EventArgs e)
        {
            if (first)
            {
                first = false;
                if (types > 0)
                {
                    if (Textbox_office_names.Text != "")
                    {
                        Textbox_office_web_id.Focus();
                    }
                    else
                    {
                        Textbox_office_names.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// After each navigation in the embedded browser, reads the postcode and address inputs
        /// from the page if its URL ends in /zipcode2.php. They are copied into the address boxes.
        /// Any other page is ignored.
        /// </summary>
        private void Browser_NavigateComplete(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
        {
            try
            {
                string strPost = "";
                string strAddr1 = "";
                string strAddr2 = "";
                // Substring from the last slash keeps the slash, so the comparison includes it. A
                // URL with no slash makes LastIndexOf return -1, and Substring then throws into
                // the catch below.
                if (Browser.LocationURL.Substring(Browser.LocationURL.LastIndexOf('/')) == "/zipcode2.php")
                {
                    mshtml.IHTMLDocument2 oHTML = (mshtml.IHTMLDocument2)Browser.Document;
                    mshtml.IHTMLElementCollection oElmts = oHTML.all;
                    foreach (mshtml.IHTMLElement oHtmlElement in oElmts)
                    {
                        if (oHtmlElement.tagName == "INPUT")
                        {
                            // The two postcode parts are joined as part1-part2, for example 123
                            // and 456 give 123-456. This relies on postcode1 appearing before
                            // postcode2 in the page, because postcode1 overwrites strPost.
                            if (oHtmlElement.getAttribute("name", 0).ToString().Trim() == "sample6_postcode1")
                            {
                                strPost = oHtmlElement.getAttribute("value", 0).ToString();
                            }
                            else if (oHtmlElement.getAttribute("name", 0).ToString().Trim() == "sample6_postcode2")
                            {
                                strPost = strPost + "-" + oHtmlElement.getAttribute("value", 0).ToString();
                            }
                            else if (oHtmlElement.getAttribute("name", 0).ToString().Trim() == "sample6_address")
                            {
                                strAddr1 = oHtmlElement.getAttribute("value", 0).ToString();
                            }
                        }
                    }
                    Textbox_office_zipcode.Text = strPost;
                    Textbox_office_address1.Text = strAddr1;
                    // strAddr2 is never filled, so the detail address box is cleared. Focus goes
                    // there so the remaining address can be typed.
                    Textbox_office_address2.Text = strAddr2;
                    Textbox_office_address2.Focus();
                }
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }

        /// <summary>
        /// Appends one row holding a timestamp, a newline and the message to the "log" table. Then
        /// it rewrites the whole err.log file as XML. The table and column are created on first
        /// use. Any failure in reading, parsing or writing is swallowed so logging can't throw back
        /// into a handler.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet dataSet = new DataSet();
                if (new System.IO.FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    // The existing log is loaded first so earlier entries survive the rewrite. The
                    // file grows by one row per call.
                    dataSet.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!dataSet.Tables.Contains("log"))
                {
                    dataSet.Tables.Add("log");
                }
                if (!dataSet.Tables["log"].Columns.Contains("list"))
                {
                    dataSet.Tables["log"].Columns.Add("list");
                }
                DataRow dataRow = dataSet.Tables["log"].NewRow();
                dataRow["list"] = DateTime.Now.ToString() + "\n" + ee;
                dataSet.Tables["log"].Rows.Add(dataRow);
                dataSet.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the SMS text within 90 bytes under Encoding.Default and shows the current byte
        /// count in the label.
        /// </summary>
        private void Max_Length_check(Label label, TextBox text)
        {
            string str = text.Text;
            int len = 0;
            int max = 90;
            // The count is in bytes, not characters. Under a code page that stores each Hangul
            // syllable in two bytes, 46 syllables count as 92 bytes and go over the limit.
            len = System.Text.Encoding.Default.GetByteCount(str);
            if (len > max)
            {
                // Only the last character is removed per call. Setting Text raises TextChanged
                // again, which calls this method again, so a long paste is trimmed one character
                // at a time until it fits.
                str = str.Substring(0, str.Length - 1);
                text.Text = str;
                text.SelectionStart = str.Length;
                label.Text = max.ToString();
            }
            else
            {
                label.Text = len.ToString();
            }
        }

        /// <summary>
        /// Builds a default message from the company name and the current strTaxType. The fax type
        /// gets a different verb from every other type. A type button must have set strTaxType
        /// first.
        /// </summary>
        private void SetDefaultContents(TextBox text)
        {
            if (strTaxType == "팩스")
            {
                text.Text = Textbox_office_names.Text + "에서 " + strTaxType + "가 전송되었습니다. 확인 바랍니다.";
            }
            else
            {
                text.Text = Textbox_office_names.Text + "에서 " + strTaxType + "가 발송되었습니다. 확인 바랍니다.";
            }
            text.Focus();
        }

        /// <summary>
        /// Opens the registration page of the configured homepage in the embedded browser, with the
        /// web id box's text appended as the id query value.
        /// </summary>
        private void btn_sms_regi_Click(object sender, EventArgs e)
        {
            Browser.Navigate(Dbconn.strHomepage + "/board/adm/caller_index.php?id=" + Textbox_office_web_id.Text);
        }

        private void tb_sms_content_TextChanged(object sender, EventArgs e)
        {
            Max_Length_check(Label_byte, tb_sms_content);
        }

        private void btnClear4_Click(object sender, EventArgs e)
        {
            SetDefaultContents(tb_sms_content);
        }

        private void chk_SMS_TAX_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment enables or disables all four tax SMS buttons together,
            // following the checkbox.
            btn_sms_Tax.Enabled = btn_sms_TaxRe.Enabled = btn_sms_NoTax.Enabled = btn_sms_NoTaxRe.Enabled = chk_SMS_TAX.Checked;
        }

        /// <summary>
        /// Sets both the panel label and strTaxType in one chained assignment, which
        /// SetDefaultContents later reads. The text loaded comes from the button's Tag, and a null
        /// Tag yields empty text. Loading the text fires TextChanged, which updates the byte count.
        /// </summary>
        private void btn_sms_tax_Click(object sender, EventArgs e)
        {
            this.lbl_sms_contents.Text = strTaxType = "세금계산서";
            this.tb_sms_content.Text = btn_sms_Tax.Tag == null ? "" : btn_sms_Tax.Tag.ToString();
            this.panel_SMS.Visible = true;
            this.tb_sms_content.Focus();
        }

        /// <summary>
        /// Same as btn_sms_tax_Click, but for the second invoice type and its own button Tag.
        /// </summary>
        private void btn_sms_taxRe_Click(object sender, EventArgs e)
        {
            this.lbl_sms_contents.Text = strTaxType = "수정세금계산서";
            this.tb_sms_content.Text = btn_sms_TaxRe.Tag == null ? "" : btn_sms_TaxRe.Tag.ToString();
            this.panel_SMS.Visible = true;
            this.tb_sms_content.Focus();
        }
    }
}
