/*
 * Fills the settings form's controls from probe.xml in the program folder, then from the first row
 * of the admin table. Where both set the same textbox, the database value wins. xml_loading reads
 * the file node by node and sends each element name through one switch. It takes the text node
 * that follows as that setting's value. A failure on one element is reported through exception()
 * and reading goes on. Some values go into fields (num, search_*, office_num, office_num1) rather
 * than controls, and the office path depends on num having been read from an earlier select
 * element.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;

namespace selvalin
{
	public partial class INPUTCONFIG : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must run after the form's controls and list view items exist, because it indexes
		/// Listview_tran up to item 9 and Listview_tax up to item 4, and it sets combo indexes that
		/// must fall inside each combo's item list; an index outside the list throws and is caught
		/// per element.
		/// </summary>
		void xml_loading() {
			// xml 리더를 생성하여 생성된 object에 담음.

			this.Listview_tran.Items[9].Checked =true;
			this.Listview_tax.Items[4].Checked=true;
			
			// Holds the last multi-line text after its line breaks are swapped for spaces; each
			// case overwrites it before use.
			string dupli="";

			try {
				// tr is a class field, and probe.xml is looked for next to the executable, so a
				// missing file throws into the outer catch and nothing below runs, including the
				// database load.
				tr = new XmlTextReader(System.Windows.Forms.Application.StartupPath.ToString()+"\\probe.xml");
				// With no resolver, external DTDs and entities named in the file are not fetched.
				tr.XmlResolver = null;
				while (tr.Read()) {
					// Only start tags are dispatched; text, whitespace and end tags just pass
					// through the loop.
					if (tr.NodeType == XmlNodeType.Element) {
						// Each element has its own try, so one bad value (empty text, a
						// non-number, an index outside a combo's items) is reported and reading
						// continues with the next node.
						try{
							String nodeName = tr.Name;
							switch(nodeName)
							{
								case "backup":
									// Each case calls Read once to step from the start tag onto
									// its text node, whose Value is the setting; for an empty
									// element this lands on the next node instead, whose Value is
									// often empty, so the Convert calls fail into the inner catch.
									tr.Read();
									// Convert.ToBoolean accepts True or False in any case, with
									// surrounding whitespace; any other text throws into the inner
									// catch.
									this.Checkbox_basic_backup.Checked = Convert.ToBoolean(tr.Value);
									break;
								case "dot_unit":
									tr.Read();
									// A stored 3 shows as index 2, and 0, 1 and 2 map straight
									// across, e.g. "1" selects index 1 and "3" also selects index
									// 2.
									if(Convert.ToInt32(tr.Value.ToString())==3){
									this.Combobox_basic_num_unit.SelectedIndex =2;
									}else{
									this.Combobox_basic_num_unit.SelectedIndex = Convert.ToInt32(tr.Value.ToString());
									}
									break;
								case "dot_price":
									tr.Read();
									if(Convert.ToInt32(tr.Value.ToString())==3){
									this.Combobox_basic_num_price.SelectedIndex = 2;
									}else{
									this.Combobox_basic_num_price.SelectedIndex = Convert.ToInt32(tr.Value.ToString());
									}
									break;
								case "dot_process_unit":
									tr.Read();
									// The stored number is used as the index unchanged; a number
									// outside the combo's items throws and the combo keeps its
									// previous selection.
									this.Combobox_basic_process_unit.SelectedIndex = Convert.ToInt32(tr.Value.ToString());
									break;
								case "dot_process_price":
									tr.Read();
									this.Combobox_basic_process_price.SelectedIndex = Convert.ToInt32(tr.Value.ToString());
									break;
								case "stock":
									tr.Read();
									// The file stores this value one-based: "2" selects index 1,
									// and "0" gives -1, which clears the ComboBox selection.
									this.Combobox_basic_stock.SelectedIndex = Convert.ToInt32(tr.Value.ToString())-1;
									break;
								case "message":
									tr.Read();
									this.Combobox_masseage.SelectedIndex = Convert.ToInt32(tr.Value.ToString());
									break;
								case "exitcheck":
									tr.Read();
									this.Checkbox_exitcheck.Checked = Convert.ToBoolean(tr.Value);
									break;
								case "autocash":
									tr.Read();
									try{
										// Only the exact text "True" checks the box, and anything
										// else, "true" included, unchecks it, unlike the
										// Convert.ToBoolean cases.
										if(tr.Value == "True"){
											this.Checkbox_auto_cash.Checked = true;
										}else{
											this.Checkbox_auto_cash.Checked = false;
										}
									}catch(Exception gg){ exception(gg.ToString());}
									break;
								case "preview":
									tr.Read();
									if(tr.Value == "True"){
											this.Checkbox_print_preview.Checked =true;
									}else{
											this.Checkbox_print_preview.Checked =false;
									}
									break;
								case "billalert":
									tr.Read();
									this.Checkbox_billalert.Checked = Convert.ToBoolean(tr.Value);
									break;
								case "show_stock":
									tr.Read();
									this.Checkbox_show_stock.Checked = Convert.ToBoolean(tr.Value);
									break;
								case "search_lang":
									tr.Read();
									this.Combobox_etc_lang.SelectedIndex=Convert.ToInt32(tr.Value);
									break;
								case "search_pcode":
									tr.Read();
									// The search_* fields keep the raw text for use elsewhere; no
									// control is touched here.
									search_pcode = tr.Value;
									break;
								case "search_pname":
									tr.Read();
									search_pname = tr.Value;
									break;
								case "search_pbacode":
									tr.Read();
									search_pbacode = tr.Value;
									break;
								case "search_standard":
									tr.Read();
									search_standard = tr.Value;
									break;
								case "search_dstandard":
									tr.Read();
									search_dstandard = tr.Value;
									break;
								case "remainunit":
									tr.Read();
									this.Checkbox_remainunit.Checked = Convert.ToBoolean(tr.Value);
									break;
								case "limitprice":
									tr.Read();
									this.Checkbox_limitprice.Checked = Convert.ToBoolean(tr.Value);
									break;
								case "stamp": //도장파일
									tr.Read();
									if(tr.Value == null) break;
										// The trimmed path is both shown in Textbox_stamp and
										// passed to show_image.
										this.Textbox_stamp.Text = tr.Value.ToString().Trim();
										show_image(tr.Value.ToString().Trim());
									break;
								case "first":
									tr.Read();
									if(tr.Value!=""){
										// Each \r and \n becomes a space, so a "\r\n" pair turns
										// into two spaces; an empty value leaves the textbox's
										// current text.
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
                                        this.Textbox_print_1.Text = dupli;
									}
									break;
								case "second":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
                                        this.Textbox_print_2.Text = dupli;
									}
									break;
								case "third":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
										this.Textbox_print_3.Text = dupli;
									}
									break;
								case "force":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
										this.Textbox_print_4.Text = dupli;
									}
									break;
								case "fifth":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
										this.Textbox_print_5.Text = dupli;
									}
									break;
								case "colors":
									tr.Read();
									// This only ever checks the box; any other value leaves the
									// box as the designer set it.
									if(tr.Value=="True")
										this.Checkbox_print_color.Checked = true;
									break;
								case "vertical":
									tr.Read();
									if(tr.Value=="True")
										this.Checkbox_print_vertical.Checked = true;
									break;
								case "names":
									tr.Read();
									// These office textboxes are overwritten below when the admin
									// table returns a row, so XML values last only when that table
									// is empty.
									this.Textbox_office_names.Text = tr.Value;
									break;
								case "name":
									tr.Read();
									this.Textbox_office_name.Text= tr.Value;
									break;
								case "number":
									tr.Read();
									this.Textbox_office_number.Text = tr.Value;
									break;
								case "part":
									tr.Read();
									this.Textbox_office_part.Text = tr.Value;
									break;
								case "item":
									tr.Read();
									this.Textbox_office_item.Text = tr.Value;
									break;
								case "address1":
									tr.Read();
									this.Textbox_office_address1.Text = tr.Value;
									break;
								case "address2":
									tr.Read();
									this.Textbox_office_address2.Text = tr.Value;
									break;
								case "tel":
									tr.Read();
									this.Textbox_office_tel.Text = tr.Value;
									break;
								case "select":
									tr.Read();
									// num must be read before the office elements, because each
									// office element is compared against num when it is met; an
									// office listed before select is compared against num's
									// earlier value.
									num = tr.Value;
									break;
								case "taxdefault":
									tr.Read();
									if(tr.Value != ""){
										// When num_check returns false, the text becomes the combo
										// index; when it returns true, or the text is empty, index
										// 0 is chosen.
										if(num_check(tr.Value)== false){
											this.Combo_tax.SelectedIndex = Convert.ToInt32(tr.Value);
										}else{
											this.Combo_tax.SelectedIndex = 0;
										}
									}else{
										this.Combo_tax.SelectedIndex = 0;
									}
									break;
								case "office":
									// Only the office element whose num attribute equals num is
									// used; the others are skipped without reading their text.
									if(tr.GetAttribute("num")==num){
										tr.Read();
										// A relative path is found in the program folder, as DBCONN does.
										string office = System.IO.Path.IsPathRooted(tr.Value) ? tr.Value : Application.StartupPath + "\\" + tr.Value;
										// The last 11 characters are dropped when the path is
										// longer than 11, e.g. a 30-character path shows its first
										// 19; a path of 11 or fewer is shown whole.
										if(office.Length > 11){
											this.Textbox_basic_db.Text = office.Substring(0,office.Length-11);
										}else{
											this.Textbox_basic_db.Text = office;
										}
									}
									break;
								case "tranremain1":
									try{
										tr.Read();
										if(tr.Value == "True"){
											this.Listview_tran.Items[0].Checked=true;
									}
									}catch(Exception gg){ exception(gg.ToString());}
									break;
								case "tranremain2":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[1].Checked=true;
									break;
								case "tranremain3":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[2].Checked=true;
									break;
								case "tranuser":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[3].Checked=true;
									break;
								case "tranpage":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[4].Checked=true;
									break;
								case "trantax":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[5].Checked=true;
									break;
								case "tranpreview":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[6].Checked=true;
									break;
								case "trantool":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[7].Checked=true;
									break;
								case "trannumber":
									tr.Read();
									if(tr.Value == "True")
										this.Listview_tran.Items[8].Checked=true;
									break;
								case "tranaccepter":
									tr.Read();
									// Unlike the other tran flags, this one is set both ways, so a
									// value other than True clears the default check made at the
									// top.
									if(tr.Value == "True"){
										this.Listview_tran.Items[9].Checked=true;
									}else{
										this.Listview_tran.Items[9].Checked=false;
									}
									break;
								case "tranresult":
									tr.Read();
									this.Combo_tresult.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "tranmemocheck":
									tr.Read();
									if(tr.Value=="True")
										this.Check_tmemo.Checked = true;
									break;
								case "tranmemo":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
										this.Text_tmemo.Text = dupli;
									}
									break;
								case "taxpreview":
									tr.Read();
									if(tr.Value=="True")
										this.Listview_tax.Items[0].Checked = true;
									break;
								case "taxtool2":
									tr.Read();
									if(tr.Value=="True")
										this.Listview_tax.Items[1].Checked = true;
									break;
								case "taxtool":
									tr.Read();
									if(tr.Value=="True")
										this.Listview_tax.Items[2].Checked = true;
									break;
								case "taxnumber":
									tr.Read();
									if(tr.Value=="True")
										this.Listview_tax.Items[3].Checked = true;
									break;
								case "taxitem":
									tr.Read();
									this.Combo_taxitem.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "taxuser":
									tr.Read();
									// Only an exact False clears the item checked at the top; any
									// other value keeps it checked.
									if(tr.Value== "False")
										this.Listview_tax.Items[4].Checked=false;
									break;
								case "tform":
									tr.Read();
									if(tr.Value !=""){
										// Same choice as taxdefault: the text is the index when
										// num_check returns false, otherwise index 0.
										if(num_check(tr.Value)== false){
											this.Combo_tform.SelectedIndex = Convert.ToInt32(tr.Value);
								}else{
											this.Combo_tform.SelectedIndex = 0;
								}
									}else{
										this.Combo_tform.SelectedIndex = 0;
									}
									break;
								case "sunit1":
									tr.Read();
									this.Combo_sunit1.SelectedIndex= Convert.ToInt32(tr.Value);
									break;
								case "sunit2":
									tr.Read();
									this.Combo_sunit2.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "sofficenum":
									tr.Read();
									// office_num and office_num1 keep the raw text for other code;
									// no control is set from them here.
									office_num = tr.Value;
									break;
								case "soffice":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
										this.Text_soffice.Text = dupli;
									}
									break;
								case "sbarcode":
									tr.Read();
									this.Combo_sselect.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "sadd":
									tr.Read();
									// Accepts both the boolean and the numeric form: True or 2
									// selects index 2, 1 selects 1, and anything else, False or
									// empty included, selects 0.
									if(tr.Value == "True"||tr.Value == "2"){
										this.Combo_saddproduct.SelectedIndex = 2;
									}else if(tr.Value =="1"){
										this.Combo_saddproduct.SelectedIndex =1;
									}else {
										this.Combo_saddproduct.SelectedIndex =0;
									}
									break;
								case "bunit1":
									tr.Read();
									this.Combo_bunit1.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "bunit2":
									tr.Read();
									this.Combo_bunit2.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "bofficenum":
									tr.Read();
									office_num1 = tr.Value;
									break;
								case "boffice":
									tr.Read();
									if(tr.Value!=""){
										dupli =tr.Value.Replace('\n',' ').Replace('\r',' ');
										this.Text_boffice.Text = dupli;
									}
									break;
								case "bbarcode":
									tr.Read();
									this.Combo_bselect.SelectedIndex = Convert.ToInt32(tr.Value);
									break;
								case "badd":
									tr.Read();
									if(tr.Value == "True"||tr.Value == "2"){
										this.Combo_baddproduct.SelectedIndex = 2;
									}else if(tr.Value =="1"){
										this.Combo_baddproduct.SelectedIndex =1;
									}else {
										this.Combo_baddproduct.SelectedIndex =0;
									}
									break;
								case "tax_add":
									tr.Read();
									// Any value other than exactly False checks the box, so an
									// empty element still checks it.
									if(tr.Value=="False")
										Checkbox_basic_tax_add.Checked = false;
									else
										Checkbox_basic_tax_add.Checked = true;
									break;
								case "auto_card_amount":
									tr.Read();
									if(tr.Value=="False")
										Checkbox_auto_card_amount.Checked = false;
									else
										Checkbox_auto_card_amount.Checked = true;
									break;
								case "business_sum_visible":
									tr.Read();
									// This only clears the box; otherwise it keeps its designer
									// state.
									if(tr.Value=="False") Checkbox_business_sum_visible.Checked= false;
									break;
								// Unknown element names, wrapper elements included, are ignored.
								default:
									break;
							}
						}catch(Exception e)
						{
							// The full exception text goes to exception(), and the loop then moves
							// on to the next node.
							exception(e.ToString());
						}
					}
				}
				// 파일을 닫음.
				tr.Close();

				// Get Data..
				dt = Dbconn.Db_load_admin();
				// Only the first row of dt is read; an empty table leaves the XML values in place.
				if(dt.Rows.Count != 0)
				{
					// The office textboxes take the database values and replace what the XML set
					// above; fax, mail, zipcode, web id and the security id and pass come only
					// from here.
					Textbox_office_names.Text= dt.Rows[0]["company_name"].ToString();           
					Textbox_office_name.Text = dt.Rows[0]["president"].ToString();
					Textbox_office_number.Text= dt.Rows[0]["serial"].ToString();
					Textbox_office_part.Text= dt.Rows[0]["cate1"].ToString();
					Textbox_office_item.Text= dt.Rows[0]["cate2"].ToString();
					Textbox_office_tel.Text= dt.Rows[0]["phone"].ToString();
					Textbox_office_fax.Text= dt.Rows[0]["fax"].ToString();
					Textbox_office_mail.Text = dt.Rows[0]["email"].ToString(); 
					Textbox_office_zipcode.Text = dt.Rows[0]["zipcode"].ToString(); 			
					Textbox_office_address1.Text = dt.Rows[0]["address1"].ToString(); 
					Textbox_office_address2.Text = dt.Rows[0]["address2"].ToString(); 
					Textbox_office_web_id.Text = dt.Rows[0]["web_id"].ToString();
					Textbox_secu_id.Text = dt.Rows[0]["aid"].ToString();
					Textbox_secu_pass.Text = dt.Rows[0]["apass"].ToString();	
					// These checkboxes are only turned on; a value other than "1" leaves them as
					// they were.
					if(dt.Rows[0]["login"].ToString() =="1"){
						Checkbox_secu_on.Checked = true;
					}

                    if (dt.Rows[0]["sms_check_tax"].ToString() == "1")
                    {
                        chk_SMS_TAX.Checked = true;
                    }

                    // Each SMS button's Tag holds its message: the stored text when it is not
                    // blank after trimming, otherwise a default notice naming the company, which
                    // is why company_name is put into Textbox_office_names first.
                    btn_sms_Tax.Tag = dt.Rows[0]["sms_contents1"].ToString().Trim() == "" ? string.Format("{0}에서 세금계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text) : dt.Rows[0]["sms_contents1"].ToString().Trim();
                    btn_sms_TaxRe.Tag = dt.Rows[0]["sms_contents2"].ToString().Trim() == "" ? string.Format("{0}에서 수정세금계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text) : dt.Rows[0]["sms_contents2"].ToString().Trim();
                    btn_sms_NoTax.Tag = dt.Rows[0]["sms_contents3"].ToString().Trim() == "" ? string.Format("{0}에서 계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text) : dt.Rows[0]["sms_contents3"].ToString().Trim();
                    btn_sms_NoTaxRe.Tag = dt.Rows[0]["sms_contents4"].ToString().Trim() == "" ? string.Format("{0}에서 수정계산서가 발송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text) : dt.Rows[0]["sms_contents4"].ToString().Trim();
                    tb_sms_sender.Text = dt.Rows[0]["sms_send_tax"].ToString();

                    if (dt.Rows[0]["sms_check_fax"].ToString() == "1")
                    {
                        chk_SMS_FAX.Checked = true;
                    }
                    btn_sms_Fax.Tag =  dt.Rows[0]["sms_contents_fax"].ToString().Trim() == "" ? string.Format("{0}에서 팩스가 전송되었습니다.\r\n확인바랍니다.", this.Textbox_office_names.Text) : dt.Rows[0]["sms_contents_fax"].ToString().Trim();

                    // The fax SMS sender falls back in order: the stored value, then the office
                    // fax textbox, then a fixed number when both are blank.
                    if (dt.Rows[0]["sms_send_fax"].ToString().Trim() == "")
                    {
                        if (this.Textbox_office_fax.Text.Trim() =="") // 기본값
                        {
                            txt_SMS_FAX.Text = "1600-0000";
                        }
                        else
                        {
                            txt_SMS_FAX.Text = this.Textbox_office_fax.Text.Trim();
                        }
                    }else
                    {
                        txt_SMS_FAX.Text = dt.Rows[0]["sms_send_fax"].ToString();
                    }



			}

			} catch (Exception e) {
				// Reached when probe.xml cannot be opened, when malformed XML makes Read throw, or
				// when the database load fails; every step after the failure point is skipped.
				exception(e.ToString());
			}
		}
	}
}
