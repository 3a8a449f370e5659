/*
 * Backs a trade slip entry form for sales or purchases. It formats numbers with rounding and
 * thousands separators, maps slip labels to numeric codes and back, and handles editing events
 * that recompute per-row tax and totals through tax_calculate and fill_money. Saving runs in a
 * fixed order. save_input first checks the date, then writes or updates the slip header through
 * Dbconn to obtain keyindex, and only then writes product rows and payment rows. Several fields
 * are shared across handlers: form_exit, del_call, keyindex, and the office and user numbers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using AxSHDocVw ;
using System.Text.RegularExpressions;

namespace selvalin
{
	public partial class INPUTTRADE : System.Windows.Forms.Form
	{
		/// <summary>
		/// Formats str to a fixed number of decimals taken from p_num/p_pro for "price" or
		/// u_num/u_pro for "unit". Any other type leaves digits 0 and round_mode 0. When com is
		/// true, commas are inserted into the integer part. For example, "1234.5" with 2 price
		/// digits and com true has a short fraction, so it is padded to "1,234.50". On any
		/// exception the error is reported and the input (possibly already rounded) is returned.
		/// </summary>
		public string com(string str, bool com, string type)
		{
			int digits=0;
			int round_mode=0;
			if(type.Equals("price"))
			{
				digits = p_num;
				round_mode = p_pro;
			}
			else if(type.Equals("unit"))
			{
				digits = u_num;
				round_mode = u_pro;
			}

			// Null, empty and "NaN" are treated as zero, so null with 2 digits becomes "0.00".
			if(str == null || str.Equals("")|| str.Equals("NaN"))
				str = "0";

			// Mode 3 is handled the same as mode 1 (round half up).
			if(round_mode == 3)
				round_mode = 1;

			string[] str_split = str.Split('.');
			string str_re = null;
			try
			{
				if(str_split.Length == 1)
				{
					
					if(com)
					{
                        if (digits.Equals(0))
                        {
                            // The lookbehind needs a digit before the insertion point, so no comma
                            // is placed at the start. "1234567" becomes "1,234,567", and "-123"
                            // stays unchanged.
                            str_re = Regex.Replace(str_split[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
                        }
                        else
                        {
                            // ".".PadRight(digits+1,'0') produces a dot followed by `digits`
                            // zeros; for example, 2 digits gives ".00".
                            str_re = Regex.Replace(str_split[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ".".PadRight(digits+1,'0');
                        }
					}
					else
					{
                        if (digits.Equals(0))
						    str_re = str_split[0];
                        else
                            str_re = str_split[0] + ".".PadRight(digits + 1, '0');
					}
				}
				else
				{
					// Rounding happens only when the fraction is longer than allowed. Shorter
					// fractions are padded in the else branch below.
					if(str_split[1].Length > digits)
					{
						if(round_mode == 0)                                                        //올림
						{
							str = Mathup(str, digits);
						}
						else if(round_mode == 1)                                                   //반올림
						{
							str = Roundup(str, digits);
						}
						else if(round_mode == 2)                                                   //버림
						{
                            // Truncation cuts the fraction text directly, with no numeric
                            // conversion: "1.239" with 2 digits becomes "1.23".
                            if (digits.Equals(0))
                                str = str_split[0];
                            else
                                str = str_split[0] + "." + str_split[1].Substring(0, digits);
						}

						// The rounded string may lose its fraction, or come back with fewer
						// decimals than `digits`, because it is not padded again.
						// Roundup("1.999",2) yields "2", which is why the split is checked again
						// here.
						if(com)
						{
							if (str.Split('.').Length == 1)
							{
								str_re = Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
							}
							else
							{
								str_re = Regex.Replace(str.Split('.')[0], @"(?<=\d)(?=(\d\d\d)+$)", ",")+"."+str.Split('.')[1];
							}
						}
						else
						{
							if (str.Split('.').Length == 1)
							{
								str_re = str;
							}
							else
							{
								str_re = str.Split('.')[0] + "." + str.Split('.')[1];
							}
						}
						
					}
					else
					{
						if(com)
						{
							str_re = Regex.Replace(str_split[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + str_split[1].PadRight(digits, '0');
						}
						else
						{
							str_re = str_split[0] + "." + str_split[1].PadRight(digits, '0');
						}
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
				str_re = str;
				
			}
			return str_re;
		}
		/// <summary>
		/// Rounds half away from zero to `digits` decimals using decimal arithmetic. The sign is
		/// removed, the magnitude is rounded, then the sign is reapplied. Example: -2.345 with 2
		/// digits gives 234.5+0.5=235, floored to 235, so the result is "-2.35". Unparseable input
		/// is returned unchanged.
		/// </summary>
		private string Roundup(string value,int digits)   //반올림
		{
			string str_re = null;
			try
			{
				decimal number = Convert.ToDecimal(Convert.ToDouble(value));
				int sign = Math.Sign(number);
				decimal pow = Convert.ToDecimal(Math.Pow(10,digits));
				decimal round_value = Math.Floor(Math.Abs(number) * pow + 0.5m);
				str_re = (sign * round_value / pow) + "";
			}
			catch
			{
				str_re = value;
			}
			return str_re;
		}
		/// <summary>
		/// Rounds the magnitude up by adding 0.9 of the last unit before flooring, in double
		/// arithmetic. A remainder of at least 0.1 unit rounds up and a smaller one drops. Examples
		/// with 2 digits: 1.234 gives 123.4+0.9=124.3, so "1.24"; 1.2305 gives 123.95, floored to
		/// 123, so "1.23". Negative values move away from zero. Unparseable input is returned
		/// unchanged.
		/// </summary>
		private string Mathup(string value,int digits)    //올림
		{
			string str_re = null;
			try
			{
				double number = Convert.ToDouble(value);
				int sign = Math.Sign(number);
				double pow = Math.Pow(10,digits);
				double round_value = Math.Floor(Math.Abs(number) * pow + 0.9);
				str_re = (sign * round_value / pow) + "";
			}
			catch
			{
				str_re = value;
			}
			return str_re;
		}
		/// <summary>
		/// Produces integer display text. With com true the value is rounded half up and commas are
		/// added ("1234.5" becomes "1,235"). With com false Mathup is used at 0 digits and no
		/// commas are added. Blank text is returned as is; value must not be null because Trim runs
		/// outside the try.
		/// </summary>
		private string com_clong(string value, bool com)
		{
			if(value.Trim() == "")
				return value;
			else 
			{
				try
				{
					if(com)
						return Regex.Replace(Roundup(value, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
					else
						return Mathup(value,0);
				}
				catch(Exception e)
				{
					exception(e.ToString());
				}
			}
			return value;
		}
		/// <summary>
		/// Strips the commas that com and com_clong add, so formatted text can be parsed or stored.
		/// </summary>
		public string decom(string str)
		{
			return str.Replace(",","");
		}

		/// <summary>
		/// Maps a row label to a stored code, and the code set depends on whether the form's type
		/// starts with "매출". Sales forms use 1, 8, 3, 4, 5, 6 and purchase forms use 7, 2, 9, 10,
		/// 11, 12. Unknown labels give 1 on both sides, as does a type shorter than two characters,
		/// which throws and is caught.
		/// </summary>
		public int Convert_type(string label)
		{
			try
			{
				if(type.Substring(0,2)=="매출")
				{
					if(label=="매출")
						return 1;
					else if(label=="반품입")
						return 8;
					else if(label=="기증")
						return 3;
					else if(label=="대여")
						return 4;
					else if(label=="샘플")
						return 5;
					else if(label=="지원")
						return 6;
					else
						return 1;
				}
				else
				{
					if(label=="매입")
						return 7;
					else if(label=="반품출")
						return 2;
					else if(label=="기증")
						return 9;
					else if(label=="대여")
						return 10;
					else if(label=="샘플")
						return 11;
					else if(label=="지원")
						return 12;
					else
						return 1;
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
				return 1;
			}
		}
		/// <summary>
		/// Reverses Convert_type. Codes 9–12 give the same labels as 3–6, so a round trip depends
		/// on the form type again. Any code outside 1–12 returns "매출".
		/// </summary>
		public string Convert_type2(int code)
		{
			try
			{
				if(code==1)
					return "매출";
				else if(code==2)
					return "반품출";
				else if(code==3)
					return "기증";
				else if(code==4)
					return "대여";
				else if(code==5)
					return "샘플";
				else if(code==6)
					return "지원";
				else if(code==7)
					return "매입";
				else if(code==8)
					return "반품입";
				else if(code==9)
					return "기증";
				else if(code==10)
					return "대여";
				else if(code==11)
					return "샘플";
				else if(code==12)
					return "지원";
				
				else
					return "매출";
				
			}
			catch(Exception e)
			{
				exception(e.ToString());
				return "매출";
			}
		}

		/// <summary>
		/// Every code not listed, not only 32, falls through to the default label.
		/// </summary>
		private string type_print(int values)
		{
			switch(values)
			{
				case 1:
					return "현금입금";
				case 2:
					return "현금출금";
				case 11:
					return "자사현금을 예입";
				case 12:
					return "현금을 인출";
				case 13:
					return "은행으로 수금";
				case 14:
					return "은행으로 지급";
				case 15:
					return "자사통장간 이체";
				case 21:
					return "어음수취";
				case 22:
					return "어음발행";
				case 23:
					return "어음양도";
				case 31:
					return "카드입금";
				default:
					return "카드출금";

			}

		}
		/// <summary>
		/// 전표타입 int형으로 변환
		/// </summary>
		private int Type_change_int(string slip_type)
		{
			
			// Returns 2 for sales and 1 otherwise. This numbering is separate from Convert_type's
			// codes. slip_type needs at least two characters, and here there is no catch.
			if(slip_type.Substring(0,2)=="매출")
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}
		//삭제버튼 처리
		private void Button_del_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Listview_acount.SelectedItems.Count != 0)
				{
					DialogResult result = MessageBox.Show("삭제하시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if (result == DialogResult.Yes)
					{
						// The row's "num" is recorded before Delete because a deleted DataRow's
						// current values can no longer be read. save_input later removes each
						// recorded num through delete_call_num. The list view index is used
						// directly as the datatable row index.
						del_call.Add(decide_datatable.Rows[Listview_acount.SelectedItems[0].Index]["num"].ToString());
						decide_datatable.Rows[Listview_acount.SelectedItems[0].Index].Delete();
						Listview_acount.SelectedItems[0].Remove();
						// Only "매출" and "매입" prefixes recompute the balance text; other types
						// leave it unchanged.
						switch(type.Substring(0,2))
						{
							case "매출":
								Textbox_bright_price.Text = com_clong(accounts_set_sale().ToString(),true);
								break;
							case "매입":
								Textbox_bright_price.Text = com_clong(accounts_set_buy().ToString(),true);
								break;
						}
					}
				}
				// fill_money runs even when nothing was selected or the prompt was declined.
				fill_money();

			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		
		//결정액이 blur될때 처리

		private void Textbox_baamount_Leave(object sender, System.EventArgs e)
		{
			// Index 2 forces the rate to zero. Non-numeric text is replaced by the last accepted
			// baamount, so the field always shows a usable number.
			if(Combobox_bamount.SelectedIndex == 2)                       //결정액이 blur될때 
			{
				Textbox_baamount.Text = "0";
			}
			if(check_num(Textbox_baamount.Text))
				baamount = Convert.ToDouble(Textbox_baamount.Text); 
			else
				Textbox_baamount.Text = baamount + "";
			try
			{
				if(Listview.Items.Count != 0) 
				{
					for(int i = 0; i<Listview.Items.Count; i++)
					{
						// Subitems 7 and 6 are multiplied and passed to tax_calculate, whose [0]
						// and [1] results fill columns 8 and 9. Only the list view is written
						// here, not Dt_product.
						string[] tax_item = tax_calculate((Convert.ToDouble(Listview.Items[i].SubItems[7].Text) * Convert.ToDouble(Listview.Items[i].SubItems[6].Text)).ToString());
						Listview.Items[i].SubItems[8].Text = com_clong(tax_item[0], true);
						Listview.Items[i].SubItems[9].Text = com_clong(tax_item[1], true);
					}
					fill_money();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
			
		}
		//거래처검색버튼 처리
		
		private void Button_search_office_Click(object sender, System.EventArgs e)
		{
			try
			{
				MULTISEARCH search;
				// A non-Button sender (for example, Enter in the office box) pre-fills the search
				// with the typed text; a button click starts empty.
				if(sender.GetType().Name != "Button")
					search = new MULTISEARCH("거래처"+type,Textbox_office.Text,Dbconn);
				else
					search = new MULTISEARCH("거래처"+type,"",Dbconn);
				if(officename!="")
				{
					search.select_num = office_num;
					search.selectname = officename;
				}
				search.ShowDialog(this);
				if(search.DialogResult == DialogResult.OK && search.select_num != "")
				{
					officename = search.selectname;
					office_num = search.select_num;
					Textbox_office.Text = officename;
					Fill_office_data(search.select_num);
					Textbox_user.Focus();
					string[] user_name = Dbconn.Db_office_user(search.select_num);
					username = user_name[1];
					user_num = user_name[0];
					Textbox_user.Text = user_name[1];
					int state = Dbconn.load_tax(office_num);
					// load_tax returns -1 when nothing applies, and otherwise a 1-based code
					// matching the +1 stored by db_buysell_array_input. Setting SelectedIndex
					// fires Combobox_bamount_SelectedIndexChanged, which resets the rate and
					// taxes.
					if(state!=-1)Combobox_bamount.SelectedIndex = state-1;
					// A user number of "0" sends focus to the user box; otherwise the product
					// dialog opens right away.
					if(user_num == "0")
					{
						Textbox_user.Focus();
					}
					else
					{
						Button_addproduct_Click(sender, e);
					}
					// Clears form_exit; save_input sets it back to true only after a successful
					// save.
					form_exit = false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		//사원검색버튼 클릭시 처리

		private void Button_search_user_Click(object sender, System.EventArgs e)
		{
			try
			{
				MULTISEARCH search;
				// 버튼 클릭이냐 사원입력에서 엔터냐를 구분
				if(sender.GetType().Name != "Button")
					search = new MULTISEARCH("사원",Textbox_user.Text,Dbconn);
				else
					search = new MULTISEARCH("사원","",Dbconn);
				search.ShowDialog(this);
				// Unlike the office search, DialogResult is not checked, only a non-empty
				// selection. The product dialog opens afterwards whether or not anything was
				// picked.
				if(search.select_num!= "")
				{
					username = search.selectname;
					user_num = search.select_num;
					Textbox_user.Text = username;
					Textbox_sale_price.Focus();
					form_exit = false;
				}	
				Button_addproduct_Click(sender, e);
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		//종류직렬 선택했을 때 이벤트 처리

		private void Combobox_bamount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Indexes 0 and 1 reset the rate text to "10", and higher indexes reset it to "0".
				// Each row's supply and tax are then recomputed.
				if(Combobox_bamount.SelectedIndex > 1)
					Textbox_baamount.Text = "0";
				else
					Textbox_baamount.Text = "10";
				if(Listview.Items.Count != 0) 
				{
					for(int i = 0; i<Listview.Items.Count; i++)
					{
						string[] tax_item = tax_calculate((Convert.ToDouble(Listview.Items[i].SubItems[7].Text) *Convert.ToDouble(Listview.Items[i].SubItems[6].Text)).ToString());
						// Both Dt_product and the list view are updated. This relies on row i of
						// Dt_product matching list item i.
						Dt_product.Rows[i]["supply_price"] = tax_item[0];
						Dt_product.Rows[i]["tax_price"] = tax_item[1];
						Listview.Items[i].SubItems[8].Text = com_clong(tax_item[0], true);
						Listview.Items[i].SubItems[9].Text = com_clong(tax_item[1], true);
					}
					fill_money();
				}

			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		//addproduct 판매 버튼

		private void Button_addproduct_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A new modal ADDPRODUCT is built on every call and receives the current office
				// number.
				Addproduct = new ADDPRODUCT(this,Dbconn,type,lang,show_stock);
				Addproduct.o_num = office_num;
				Addproduct.ShowDialog(this);
				Textbox_sale_price.Focus();
				
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		
		//입력창에 대한 키업 이벤트 처리
		private void INPUTTRADE_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			try
			{
				if(e.Control)
				{
					if(e.KeyCode == Keys.D1)
					{
						Button_cash_Click(sender, e);
					}
					else if(e.KeyCode == Keys.D2)
					{
						Button_bank_Click(sender, e);
					}
					else if(e.KeyCode == Keys.D3)
					{
						Button_bill_Click(sender, e);
					}
					else if(e.KeyCode == Keys.D4)
					{
						Button_card_Click(sender, e);
					}
					else if(e.KeyCode == Keys.O)
					{
						Textbox_office.Focus();
					}
					else if(e.KeyCode == Keys.U)
					{
						Button_search_user_Click(sender, e);
					}
					else if(e.KeyCode == Keys.R)
					{
						// Shows the relation menu 12 pixels below the top-left of the link.
						Contextmenu_relation.Show(Link_relation, new Point(0, 12));
					}
					else if(e.KeyCode == Keys.G)
					{
						Button_addproduct_Click(sender, e);
					}
					else if(e.KeyCode == Keys.S)
					{
						Button_save_Click(sender, e);
					}
					else if(e.KeyCode == Keys.M)
					{
						Link_memo_Click(sender, e);
					}
					else if(e.KeyCode == Keys.N)
					{
						Button_savego_Click(sender, e);
					}
					else if(type.Substring(0,2)=="매출")
					{
						if(e.KeyCode == Keys.T)
						{
							Link_tax_Click(sender, e);
						}
						else if(e.KeyCode == Keys.B)
						{
							Link_tran1_Click(sender, e);
						}
					}
				}
				else if(!e.Alt)
				{
					if(e.KeyCode == Keys.Escape)
					{
						this.Close();
					}
					else if(e.KeyCode == Keys.F1)
					{
						if(type.Substring(0,2)=="매출")
						{
							Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"매출전표");
						}
						else
						{
							Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"매입전표");
						}
					}
					else if(e.KeyCode == Keys.F7)
					{
						Main.Menu_click("매출전표");
					}
					else if(e.KeyCode == Keys.F8)
					{
						Main.Menu_click("매입전표");
					}
					else if(e.KeyCode == Keys.F2)
					{
						Main.Menu_click("수금전표");
					}
					else if(e.KeyCode == Keys.F3)
					{
						Main.Menu_click("지급전표");
					}
					else if(e.KeyCode==Keys.F4 && !dateTimePicker1.Focused && !Combobox_bamount.Focused)
					{
						Main.Menu_click("입출금전표");
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		//공급가액과 현금,어음,카드입력시 처리

		private void Textbox_sale_price_keypress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			int code = Convert.ToInt32(e.KeyChar);
			try
			{
				// Digits pass through, as do the characters 8 (backspace), 37 '%', 46 '.', 45 '-',
				// and the Ctrl+C, Ctrl+V and Ctrl+Z codes 3, 22 and 26. Every other key except
				// Enter is suppressed.
				if(code > 47 && code < 58)  // 숫자처리
				{
					e.Handled = false;
				}
				else if(code == 8 || code == 37 ||code == 46 || code == 3 ||code == 22 ||code == 26 || code == 45)  //제어키
				{
					e.Handled = false;
				}
				else
				{
					if(e.KeyChar == 13)                  //엔터일 때
					{
						string input_text = Textbox_sale_price.Text ;
						if(input_text == "")                     //빈 텍스트일때
						{
							Textbox_sale_price.Text = "0";
							fill_money();
						}
						else if(input_text.Substring(0,1) == "-" && num_check(input_text.Substring(1)))    //마이너스 숫자일때
						{
							fill_money();
						}
						else if(input_text.Length > 1 && input_text.Substring(input_text.Length - 1,1) == "%" && num_check(input_text.Substring(0,input_text.Length-1)))              //퍼센트로 입력했을때
						{
							long supply_price = Dbconn.ConvertInt64(decom(Textbox_bsupply_price.Text));
							long discount;
							double percent = Convert.ToDouble(input_text.Substring(0,input_text.Length - 1));

							discount = Dbconn.ConvertInt64(supply_price * (percent/100.0));
							Textbox_sale_price.Text = discount.ToString();
							fill_money();
						}
						else if(num_check(input_text))
						{
							// Plain numbers are normalised to whole numbers through ConvertInt64.
							Textbox_sale_price.Text = Dbconn.ConvertInt64(Convert.ToDouble(input_text)).ToString();
							fill_money();
						}
						else
						{
							// Invalid text becomes "0" without recalculating totals.
							Textbox_sale_price.Text = "0";
						}
					}
					else
					{
						e.Handled = true;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}
		//listview_acount 에서 mouse 클릭 이벤트

		private void Listview_acount_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
				Contexmenu_acount.Show(Listview_acount,new Point(e.X,e.Y));
		}
		//기타금액 버튼 

		private void Textbox_betc_price_Leave(object sender, System.EventArgs e)
		{
			// The condition is true for any non-empty text, so num_check only matters when the box
			// is empty.
			if(num_check(Textbox_betc_price.Text) || Textbox_betc_price.Text != "")
			{
				fill_money();
				Textbox_card_price.Focus();
			}
		}

		private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
		{
			form_exit = false;
		}

		private void Item_product_fix_Click(object sender, System.EventArgs e)
		{
			// block_double keeps a second click from starting fix_product while one is already
			// running.
			if(block_double)
			{
				block_double = false;
				fix_product(false);
				block_double = true;
			}
		}

		private void Item_product_del_Click(object sender, System.EventArgs e)
		{
			Button_remove_Click(sender, e); 
		}

		/// <summary>
		/// Applies the same normalisation as the Enter key in the keypress handler, then moves
		/// focus to the other-amount box.
		/// </summary>
		private void Textbox_sale_price_Leave(object sender, System.EventArgs e)
		{
			try
			{
				string input_text = Textbox_sale_price.Text ;
				if(input_text == "")                     //빈 텍스트일때 
				{
					Textbox_sale_price.Text = "0";
					fill_money();
				}
				else if(input_text.Substring(0,1) == "-" && num_check(input_text.Substring(1)))          //마이너스 숫자일때 
				{
					fill_money();
				}
				else if(input_text.Length > 1 && input_text.Substring(input_text.Length - 1,1) == "%" && num_check(input_text.Substring(0,input_text.Length-1)))        //퍼센트로 입력했을때
				{
					long supply_price = Dbconn.ConvertInt64(decom(Textbox_bsupply_price.Text));
					long discount;
					double percent = Convert.ToDouble(input_text.Substring(0,input_text.Length - 1));

					discount = Dbconn.ConvertInt64(supply_price * (percent/100.0));
					Textbox_sale_price.Text = discount.ToString();
					fill_money();
				}
				else if(num_check(input_text))
				{
					Textbox_sale_price.Text = Dbconn.ConvertInt64(Convert.ToDouble(input_text)).ToString();
					fill_money();
				}
				else
				{
					Textbox_sale_price.Text = "0";
				}
				Textbox_betc_price.Focus();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}

		//리스트뷰에서 삭제버튼 처리
		private void Button_remove_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(Listview.SelectedItems.Count != 0)
				{
					DialogResult result = MessageBox.Show("삭제하시겠습니까?", "정보", MessageBoxButtons.YesNo,MessageBoxIcon.Information);
					if (result == DialogResult.Yes)
					{
						// Removal runs from the last selected entry down, so lower SelectedIndices
						// stay valid. Each Dt_product row is removed at the same index before its
						// list item, keeping the two aligned.
						for(int i = Listview.SelectedItems.Count; i > 0 ; i--)
						{
							Dt_product.Rows.RemoveAt(Listview.SelectedIndices[i-1]);
							Listview.Items.RemoveAt(Listview.SelectedIndices[i-1]);
						}
						ListArr();
						form_exit = false;
						fill_money();
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			} 
		}

		//전표저장
		private bool save_input()
		{
			// Dates at or beyond roughly one year back or ahead need confirmation. Answering No
			// refocuses the date and aborts before anything is written.
			if(dateTimePicker1.Value <= System.DateTime.Now.AddYears(-1).AddDays(1))
			{
				string comments = "저장하려는 날짜가 1년 이전입니다.\n\n{0} 날짜로 저장하시겠습니까?";
				if(MessageBox.Show(String.Format(comments, dateTimePicker1.Value.ToString("yyyy년 MM월 dd일")), "전표일자확인", MessageBoxButtons.YesNo,MessageBoxIcon.Information) == DialogResult.No)
				{
					dateTimePicker1.Focus();
					return false;
				}
			}
			if(dateTimePicker1.Value >= System.DateTime.Now.AddYears(1).AddDays(-1))
			{
				string comments = "저장하려는 날짜가 1년 이후입니다.\n\n{0} 날짜로 저장하시겠습니까?";
				if(MessageBox.Show(String.Format(comments, dateTimePicker1.Value.ToString("yyyy년 MM월 dd일")), "전표일자확인", MessageBoxButtons.YesNo,MessageBoxIcon.Information) == DialogResult.No)
				{
					dateTimePicker1.Focus();
					return false;
				}
			}

			// Both save buttons stay disabled for the whole write, and every path past this point
			// turns them back on.
			Button_save.Enabled = false;
			Button_savego.Enabled = false;
			bool ret = false;
			Dbconn.keyindex = keyindex;
			// While Main.running is set, nothing is saved and false is returned.
			if(!Main.running)
			{
				try
				{
					call_check();
					// A keyindex of -1 marks a new slip. Db_appear_input creates the header from
					// the date (first 10 characters of format "u", yyyy-MM-dd) and the slip type
					// code, and keyindex is then read back from Dbconn. For an existing slip, its
					// product and payment parts are deleted, including each num gathered in
					// del_call, and then the header is updated.
					if(keyindex == -1)
					{
						Dbconn.Db_appear_input(dateTimePicker1.Value.ToString("u").Substring(0,10),Type_change_int(type));
						keyindex = Dbconn.keyindex;
						ret = Dbconn.Db_buysell_input(db_buysell_array_input());

						Dbconn.Db_order_state(order_num);
					}
					else
					{
						Dbconn.delete_products_part();
						Dbconn.delete_call_part();
						for(int i=0;i<del_call.Count;i++)
						{
							Dbconn.delete_call_num(del_call[i].ToString());
						}
						ret = Dbconn.Db_buysell_updates(db_buysell_array_input());
					}
					if(ret)
					{
						// Products and payments are written only after the header succeeds. Both
						// methods rethrow, so a failure falls to the catch and returns false.
						Buysell_product_input();
						Call_input();
						Main.start_reflash();
						Button_save.Enabled = true;
						Button_savego.Enabled = true;
						form_exit = true;
						return true;
					}
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				} 
			}
			Main.start_reflash();
			Button_save.Enabled = true;
			Button_savego.Enabled = true;
			return false;
		}
		private void Button_save_Click(object sender, System.EventArgs e)
		{
			if(save_input())
			{
				// The main list is refreshed for this slip before the form closes.
				Main.update_list(keyindex);
				form_exit = true;
				this.Close();
			}
		}
		//전표 구비요건 배열변수처리
		private string[] db_buysell_array_input()
		{
			// The array has 19 positions. Slots 16 and 17 repeat 12 and 13, and the amount texts
			// are stripped of commas. Slots 6 and 8 are passed as typed. The rate combobox index
			// is stored 1-based. If an exception occurs, the remaining slots stay null and the
			// array is still returned.
			string[] str_re=new string[19];
			try
			{
				str_re[0]=dateTimePicker1.Value.ToString("u").Substring(0,10);
				str_re[1]=office_num;
				str_re[2]=user_num;
				str_re[3]=(Combobox_bamount.SelectedIndex+1).ToString();
				str_re[4]=decom(Textbox_bsupply_price.Text);
				str_re[5]=decom(Textbox_amount.Text);
				str_re[6]=Textbox_sale_price.Text;
				str_re[7]=decom(Textbox_bproduct_price.Text);
				str_re[8]=Textbox_betc_price.Text;
				str_re[9]=decom(Textbox_card_price.Text);
				str_re[10]=decom(Textbox_bprice.Text);
				str_re[11]=Type_change_int(type).ToString();
				str_re[12]=decom(Textbox_bright_price.Text);
				str_re[13]=decom(Textbox_bnright_price.Text);
				str_re[14]=baamount.ToString();
				str_re[15] = memo_text;
				str_re[16] = decom(Textbox_bright_price.Text);
				str_re[17] = decom(Textbox_bnright_price.Text);
				str_re[18] = one_memo;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return str_re;
		}
		//전표 상품 입력
		private void Buysell_product_input()
		{
			try
			{
				Dbconn.keyindex = keyindex;
				// One row is written per list view item, with its index, reading matching
				// Dt_product rows by the same index.
				for(int i = 0;i<Listview.Items.Count;i++)
					Dbconn.Db_buysell_product_input(db_buysell_product_input(i),i);
			}
			catch(Exception e)
			{
				exception(e.ToString());
				throw;
			} 
		}
		private string[] db_buysell_product_input(int i)
		{
			string[] str_re= new string[15];
			try
			{
				str_re[0]=Dt_product.Rows[i]["pnum"].ToString();
				str_re[1]=office_num;
				str_re[2]=user_num;
				str_re[3]=Dt_product.Rows[i]["unit"].ToString();
				str_re[4]=Dt_product.Rows[i]["stock_price"].ToString();
				str_re[5]=(Combobox_bamount.SelectedIndex+1).ToString();
				// The label in column 1 is turned back into its numeric code for storage.
				str_re[6]=Convert_type(Listview.Items[i].SubItems[1].Text).ToString();
				str_re[7]=Listview.Items[i].SubItems[6].Text;
				str_re[8]=dateTimePicker1.Value.ToString("u").Substring(0,10);
				str_re[9]=Type_change_int(type).ToString();
				str_re[10]=Textbox_baamount.Text;
				str_re[11]=decom(Listview.Items[i].SubItems[8].Text);
				str_re[12]=decom(Listview.Items[i].SubItems[9].Text);
				str_re[13]=Dt_product.Rows[i]["price_type"].ToString();
				str_re[14]=Dt_product.Rows[i]["memo"].ToString();
				
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return str_re;
		}
		//전표관련금액
		private void Call_input()
		{
			try
			{
				// Existing payment rows are cleared before every current row in Listview_acount is
				// inserted. input_ok keeps only the last insert's result.
				Dbconn.Db_stand_inout_del();
				for(int i = 0;i<Listview_acount.Items.Count;i++)
					input_ok = Dbconn.Db_inout_call_input(Call_data_input(i)).ToString();
			}
			catch(Exception e)
			{
				exception(e.ToString());
				throw;
			} 
		}
	}
}
