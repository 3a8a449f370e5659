/*
 * Builds and edits a trade slip on a form that is split across partial-class files, and this part
 * holds the event handlers and helpers for the counterpart and product entry. Typing in the office
 * box runs a quick search that fills Listbox_office together with the parallel quick_num array of
 * office numbers. Choosing an office by click, Enter or the F12 search dialog loads its data, its
 * contact person and its tax setting. The form_exit flag is reset to false by most keystrokes and
 * is set to true by a successful save. INPUTTRADE_Closing reads form_exit to decide whether to
 * warn about unsaved input, then writes the window size and column widths back to config.xml.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
namespace selvalin
{
	public partial class INPUTTRADE : System.Windows.Forms.Form
	{
		/// <summary>
		/// Copies the stored tax record for tax_out into row 0 of Dt_datas1, formatting the amounts
		/// through com_clong and com. If pay_type is "1" the etc field gets "영수", and any other
		/// value gives "청구". If the record table has no rows, the Rows[0] access throws, and the
		/// catch passes the error to exception().
		/// </summary>
		private void fill_datas1()
		{
			System.Data.DataTable tax_datas;
			try
			{
				tax_datas = Dbconn.Db_tax_load(tax_out);
				tax_number = tax_datas.Rows[0]["tax_number"].ToString();
				Dt_datas1.Rows[0]["sum_supply"] = tax_datas.Rows[0]["supply_price"];
				Dt_datas1.Rows[0]["sum_tex"] = tax_datas.Rows[0]["tax_price"];
				Dt_datas1.Rows[0]["tex_total"] = com_clong(tax_datas.Rows[0]["total_price"].ToString(),true);
				
				if (tax_datas.Rows[0]["pay_type"].ToString() == "1")
					Dt_datas1.Rows[0]["etc"] = "영수";
				else
				{

					Dt_datas1.Rows[0]["etc"] = "청구";
				}

				Dt_datas1.Rows[0]["month_0"] = tax_datas.Rows[0]["month_0"];
				Dt_datas1.Rows[0]["day_0"] = tax_datas.Rows[0]["day_0"];
				Dt_datas1.Rows[0]["product_0"] = tax_datas.Rows[0]["product_0"];
				// Only four item slots (0 to 3) are copied. An empty unit or price is not written,
				// so the target keeps its previous value, while supply and tax are always written.
				if (tax_datas.Rows[0]["unit_0"].ToString() != "")
					Dt_datas1.Rows[0]["unit_0"] = com(tax_datas.Rows[0]["unit_0"].ToString(),true,"unit");
				if (tax_datas.Rows[0]["price_0"].ToString() != "")
					Dt_datas1.Rows[0]["price_0"] = com(tax_datas.Rows[0]["price_0"].ToString(),true,"price");
				Dt_datas1.Rows[0]["supply_0"] = com_clong(tax_datas.Rows[0]["supply_0"].ToString(),true);
				Dt_datas1.Rows[0]["tax_0"] = com_clong(tax_datas.Rows[0]["tax_0"].ToString(),true);

				Dt_datas1.Rows[0]["month_1"] = tax_datas.Rows[0]["month_1"];
				Dt_datas1.Rows[0]["day_1"] = tax_datas.Rows[0]["day_1"];
				Dt_datas1.Rows[0]["product_1"] = tax_datas.Rows[0]["product_1"];
				if (tax_datas.Rows[0]["unit_1"].ToString() != "")
					Dt_datas1.Rows[0]["unit_1"] = com(tax_datas.Rows[0]["unit_1"].ToString(),true,"unit");
				if (tax_datas.Rows[0]["price_1"].ToString() != "")
					Dt_datas1.Rows[0]["price_1"] = com(tax_datas.Rows[0]["price_1"].ToString(),true,"price");
				Dt_datas1.Rows[0]["supply_1"] = com_clong(tax_datas.Rows[0]["supply_1"].ToString(),true);
				Dt_datas1.Rows[0]["tax_1"] = com_clong(tax_datas.Rows[0]["tax_1"].ToString(),true);

				Dt_datas1.Rows[0]["month_2"] = tax_datas.Rows[0]["month_2"];
				Dt_datas1.Rows[0]["day_2"] = tax_datas.Rows[0]["day_2"];
				Dt_datas1.Rows[0]["product_2"] = tax_datas.Rows[0]["product_2"];
				if (tax_datas.Rows[0]["unit_2"].ToString() != "")
					Dt_datas1.Rows[0]["unit_2"] = com(tax_datas.Rows[0]["unit_2"].ToString(),true,"unit");
				if (tax_datas.Rows[0]["price_2"].ToString() != "")
					Dt_datas1.Rows[0]["price_2"] = com(tax_datas.Rows[0]["price_2"].ToString(),true,"price");
				Dt_datas1.Rows[0]["supply_2"] = com_clong(tax_datas.Rows[0]["supply_2"].ToString(),true);
				Dt_datas1.Rows[0]["tax_2"] = com_clong(tax_datas.Rows[0]["tax_2"].ToString(),true);

				Dt_datas1.Rows[0]["month_3"] = tax_datas.Rows[0]["month_3"];
				Dt_datas1.Rows[0]["day_3"] = tax_datas.Rows[0]["day_3"];
				Dt_datas1.Rows[0]["product_3"] = tax_datas.Rows[0]["product_3"];
				if (tax_datas.Rows[0]["unit_3"].ToString() != "")
					Dt_datas1.Rows[0]["unit_3"] = com(tax_datas.Rows[0]["unit_3"].ToString(),true,"unit");
				if (tax_datas.Rows[0]["price_3"].ToString() != "")
					Dt_datas1.Rows[0]["price_3"] = com(tax_datas.Rows[0]["price_3"].ToString(),true ,"price");
				Dt_datas1.Rows[0]["supply_3"] = com_clong(tax_datas.Rows[0]["supply_3"].ToString(),true);
				Dt_datas1.Rows[0]["tax_3"] = com_clong(tax_datas.Rows[0]["tax_3"].ToString(),true);

			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}
		
		#region 리스트뷰 선택
		private void Listview_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The selected list index is used as a row index into Dt_product, so list items
				// and table rows must stay in the same order. Selection changes are ignored while
				// updating is set.
				if(Listview.SelectedItems.Count!=0)
					if(!updating)
					{
						Fill_product_data(Dt_product.Rows[Listview.SelectedItems[0].Index]["pnum"].ToString(),
							Convert.ToDouble(decom(Listview.SelectedItems[0].SubItems[6].Text)));
					}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}
		#endregion

		private void tran_list_add()
		{
			string[] data_list;
			data_list = new string[8];
			data_list[0] = "";
			data_list[1] = "1";
			data_list[2] = keyindex.ToString();
			data_list[3] = office_num;
			data_list[4] =(Dbconn.ConvertInt64((decom(Textbox_bsupply_price.Text)))+ Dbconn.ConvertInt64((decom(Textbox_amount.Text)))).ToString();
			data_list[5] =Combobox_bamount.SelectedIndex.ToString();
			data_list[6] = Textbox_baamount.Text;
			data_list[7] = this.dateTimePicker1.Value.ToString("u").Substring(0,10);

			// The transaction number comes from the first ten characters of the date picker's
			// short date string.
			Ds_data.Tables["other"].Rows[0]["tran_number"] =  
				Dbconn.tran_list_add(keyindex, this.dateTimePicker1.Value.ToShortDateString().Substring(0,10));
		}
		private void tax_list_add()
		{
			try
			{
				string[] data_list;
				data_list = new string[8];
				data_list[0] = "";
				// The data_list code is "1" for a "매출" slip and "5" for any other type.
				if(type=="매출") 
					data_list[1] = "1";
				else
					data_list[1] = "5";
				data_list[2] = keyindex.ToString();
				data_list[3] = office_num;
				// The amount sent is the supply price plus the amount field, both parsed with
				// decom and ConvertInt64.
				data_list[4] =(Dbconn.ConvertInt64((decom(Textbox_bsupply_price.Text)))+ Dbconn.ConvertInt64((decom(Textbox_amount.Text)))).ToString();
				data_list[5] =Combobox_bamount.SelectedIndex.ToString();
				data_list[6] = Textbox_baamount.Text;
				// Format "u" begins with yyyy-MM-dd, so the first ten characters are the date
				// part.
				data_list[7] = this.dateTimePicker1.Value.ToString("u").Substring(0,10);
			
				Ds_data.Tables["other"].Rows[0]["tran_number"] = Dbconn.tax_list_add(data_list);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		/// <summary>
		/// Hides a label while the pointer is over it. Button_MouseLeave makes hidden labels
		/// visible again.
		/// </summary>
		private void label_MouseEnter(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Label)sender).Visible = false;
		}

		private void Button_MouseLeave(object sender, System.EventArgs e)
		{
			// Only controls placed directly on the form are checked; labels inside group boxes are
			// not reached by this loop.
			for(int i = 0 ; i<this.Controls.Count; i++)
			{
				System.Windows.Forms.Label Lb_txt =this.Controls[i] as System.Windows.Forms.Label;
				if(Lb_txt != null)
					if(!Lb_txt.Visible)
						Lb_txt.Visible = true;
			}			
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#region 관련보고서
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			try
			{
				string office_data = "";
				string office_text = "";
				// An office_num of "" or "0" means no office is chosen, and the report then opens
				// with empty office text and data.
				if(office_num != "" && office_num != "0")
				{
					string[] office_info = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					// The office data is passed as "number,name" built from the first two fields
					// returned by Db_office_load.
					office_data = office_info[0] + "," + office_info[1];
					office_text = office_info[1];
				}
				// A type shorter than two characters makes Substring throw, and the catch reports
				// it. A type starting with neither prefix leaves relation_name at its previous
				// field value.
				if(type.Substring(0,2) == "매출")
					relation_name = "매출명세서";
				else if(type.Substring(0,2) == "매입")
					relation_name = "매입명세서";
				diagram_show(relation_name,"",office_text,office_data);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			try
			{
				string office_data = "";
				string office_text = "";
				if(office_num != "" && office_num != "0")
				{
					string[] office_info = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					office_data = office_info[0] + "," + office_info[1];
					office_text = office_info[1];
				}
				if(type.Substring(0,2) == "매출")
					relation_name = "매출처원장_A";
				else if(type.Substring(0,2) == "매입")
					relation_name = "매입처원장";
				diagram_show(relation_name,"",office_text,office_data);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			try
			{
				string office_data = "";
				string office_text = "";
				if(office_num != "" && office_num != "0")
				{
					string[] office_info = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					office_data = office_info[0] + "," + office_info[1];
					office_text = office_info[1];
				}
				if(type.Substring(0,2) == "매출")
					relation_name = "수금명세서";
				else if(type.Substring(0,2) == "매입")
					relation_name = "지급명세서";
				diagram_show(relation_name,"",office_text,office_data);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			try
			{
				string report_name = "";
				string office_data = "";
				string office_text = "";
				if(office_num != "" && office_num != "0")
				{
					string[] office_info = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					office_data = office_info[0] + "," + office_info[1];
					office_text = office_info[1];
				}
				// report_name is a local here, so an unmatched type passes an empty name to
				// diagram_show.
				if(type.Substring(0,2) == "매출")
					report_name = "수금현황";
				else if(type.Substring(0,2) == "매입")
					report_name = "지급현황";
				diagram_show(report_name,"",office_text,office_data);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			string product_text = "";
			string product_data = "";
			if(Listview.SelectedItems.Count != 0)
			{
				// menuItem5 has no try block, so a failure here is not caught by this handler.
				// With no selection the price table opens with empty product text.
				System.Data.DataRow product_row = Dt_product.Rows[Listview.SelectedIndices[0]];
				// The data string is code,name,pstandard,pdstandard, and the displayed text is the
				// same without the code.
				product_data = product_row["pcode"] + "," + product_row["pname"] + "," 
					+ product_row["pstandard"] + "," + product_row["pdstandard"];
				product_text = product_row["pname"] + "," + product_row["pstandard"] + "," 
					+ product_row["pdstandard"];
			}
			diagram_show("상품단가표","",product_text,product_data);
		}

		public void diagram_show(string names, string date, string text, string data1)
		{
			Main.diagram_show_link(names,date,text,data1);
		}

		public void office_show(string name)
		{
			try
			{
				INPUTOFFICE inputoffice = new INPUTOFFICE(Dbconn);
				// An empty name opens a blank office form. Otherwise the name is parsed as an
				// office number, and the form is filled with that office before it is shown.
				if(name != "")
				{
					inputoffice.update_fill(System.Convert.ToInt32(name));
					inputoffice.ShowDialog(this);
				}
				else
					inputoffice.ShowDialog(this);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}
		#endregion
		
		#region 줄표시
		private void groupBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Each separator is a dark line with a light line one pixel below it, at fixed pixel
			// coordinates inside the group box.
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 330,72,640,72);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 330,72+1,640,72+1);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 6,72,316,72);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 6,72+1,316,72+1);
		}
		private void groupBox10_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 16,69,312,69);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 16,69+1,312,69+1);
		}
		#endregion
		
		#region 진행
		
		private void Button_memo_Click(object sender, System.EventArgs e)
		{
			try
			{
				form_exit = false;
				// The memo dialog is loaded with the current texts, and they are copied back only
				// when the dialog returns OK.
				inputmemo.Memo_Text = memo_text;
				inputmemo.One_Memo_Text = one_memo;
				if (inputmemo.ShowDialog(this) == DialogResult.OK)
				{
					memo_text = inputmemo.Memo_Text;
					one_memo = inputmemo.One_Memo_Text;
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		private void Button_savego_Click(object sender, System.EventArgs e)
		{
			if(save_input())
			{
				Main.update_list(keyindex);
				// When Main.asign_check() is false, form_exit is set to true first so that the
				// Closing handler closes without the unsaved-data prompt.
				if(!Main.asign_check())
				{

					form_exit = true;
					this.Close();
				}
				// keyup_block makes Textbox_office_KeyUp ignore the next key-up, so releasing the
				// save key does not start an office search.
				keyup_block = true;
				clean_up();				
				fill_money();
			}
			
		}
		private void clean_up()
		{
			try
			{
				form_exit = false;
				username = "";
				user_num = "0";		//선택된유저의번호
				officename = "";
				office_num = "0";	//사업장목록에서선택된의번호
				memo_text = "";
				one_memo = "";
				tranpreview = false;
				taxpreview = false;

				updating = false;
				// A keyindex of -1 means the slip is new and has not been loaded from storage.
				keyindex = -1;

				del_call = new ArrayList();
			
				// The memo dialog is rebuilt for each new slip, with mode 0 for "매입" types and
				// mode 1 for all others.
				if(type.Substring(0,2) == "매입")
					inputmemo = new INPUTMEMO(Main.close,0);
				else
					inputmemo = new INPUTMEMO(Main.close,1);
			
				user_num = "0";
				Textbox_office.Text = "";
				Textbox_user.Text = "";
				Textbox_bsupply_price.Text = "0";		//공급가액
				Textbox_betc_price.Text = "0";			//부대비용
				Textbox_amount.Text = "0";				//총금액
				Textbox_sale_price.Text = "0";			//할인금액
				Textbox_card_price.Text = "0";			//카드금액

				Textbox_bnright_price.Text = "0";		//부가세
				Textbox_bright_price.Text = "0";		//합계	

				Textbox_lastprice.Text = "";			//단가기준
				Textbox_lastsale.Text = "";				//할인기준
				Textbox_pright_unit.Text = "";			//정매입단가
				Textbox_pnow_unit.Text = "";			//현매입단가
				Textbox_adabt.Text = "";				//첨부파일

				Textbox_ofax.Text = "";					//팩스
				Textbox_ophone.Text = "";				//전화
				Textbox_ogive.Text = "";				//채권
				Textbox_olimit_price.Text = "";			//외상한도
				Textbox_ordate.Text = "";				//결제일

				Textbox_bproduct_price.Text = "0";
				Textbox_bprice.Text = "0";
				this.Text = type.Substring(0,2) + "전표작성";

				tax_out = 0;
				tax_number = "";

				default_setting();

				// The config flag decides where input starts: "0" puts focus on the office barcode
				// box, and any other value puts it on the product barcode box.
				if (type.Substring(0,2) == "매출")
				{
					if(dt_config.Rows[0]["sautobarcode"].ToString() == "0")
						Textbox_obacode.Focus();
					else
						Textbox_pbacode.Focus();
				}
				else
				{
					if(dt_config.Rows[0]["bautobarcode"].ToString() == "0")
						Textbox_obacode.Focus();
					else
						Textbox_pbacode.Focus();
				}
			}
			catch (Exception err)
			{
				exception(err.ToString());
			}
		}
		#endregion

		#region 사업장리스트박스
		private void Listbox_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{//사업장정 리스트에서 선택
			if(Listbox_office.SelectedItem!=null)
			{
				// quick_num is filled in the same order as the list items, so the selected index
				// gives the office number.
				office_num = quick_num[Listbox_office.SelectedIndex].ToString();//받아오는 숫자 스트링문
				if(Listbox_office.Visible)
					Listbox_office.Visible = false;
				Fill_office_data(office_num);

				string[] username_tmp;
				username_tmp=Dbconn.Db_office_user(office_num);
				username = username_tmp[1];
				user_num = username_tmp[0];
				Textbox_user.Text = username_tmp[1];
				
				// load_tax returns -1 when there is no setting, and the combobox then keeps its
				// current selection. Otherwise the value is one-based, so a return of 2 selects
				// index 1.
				int tax = Dbconn.load_tax(office_num);
				if(tax != -1)
					Combobox_bamount.SelectedIndex = tax-1;	
				Textbox_user.Focus();
				Textbox_user.Focus();
			}
		}

		private void Listbox_office_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(Listbox_office.SelectedItem != null)
			{
				Textbox_office.Text = Listbox_office.SelectedItem.ToString();
				Textbox_office.SelectAll();
			}
		}
		
		private void Listbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(Listbox_office.SelectedItem!=null)
			{
				if(e.KeyCode == Keys.Enter)
				{
					office_num = quick_num[Listbox_office.SelectedIndex].ToString();
					Textbox_office.Text = Listbox_office.SelectedItem.ToString();
					Listbox_office.Visible = false;
					Fill_office_data(office_num);

					string[] username_tmp;
					username_tmp = Dbconn.Db_office_user(office_num);
					username = username_tmp[1];
					user_num = username_tmp[0];
					Textbox_user.Text = username_tmp[1];

					// A user_num of "0" means the office has no contact person, so focus goes to
					// the user box. When there is a contact, the product dialog opens directly.
					if(user_num == "0")
					{
						Textbox_user.Focus();
						return;
					}

					Button_addproduct_Click(sender,e);
				}
				else if((e.KeyCode == Keys.Up)&&(Listbox_office.SelectedItem ==  Listbox_office.Items[0]))
				{
					Textbox_office.Focus();
					Textbox_office.SelectAll();
				}
			}
			else
			{
				Textbox_office.Focus();
			}
		}
		#endregion

		private void Listbox_office_Leave(object sender, System.EventArgs e)
		{
			// Each Leave handler hides the dropdown unless focus moved to its partner control, so
			// moving between the box and the list keeps it open.
			if(!Textbox_office.Focused)
				Listbox_office.Visible = false;
		}

		private void Textbox_office_Leave(object sender, System.EventArgs e)
		{
			if(!Listbox_office.Focused)
				if(Listbox_office.Visible)
					Listbox_office.Visible = false;
		}

		private void Textbox_betc_priceKeyUp(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 13 is Enter. It recalculates the totals and moves on to the cash step, and
			// any other key marks the slip as changed.
			if(e.KeyChar == 13)
			{
				if(num_check(Textbox_betc_price.Text) || Textbox_betc_price.Text != "")
				{
					fill_money();
					Button_cash_Click(sender,e);
				}
			}
			else
			{
				form_exit = false;
			}
		}

		private void Textbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == (System.Windows.Forms.Keys)229)
				return;
			// The flag is consumed by this one event only.
			if(keyup_block)
			{
				keyup_block = false;
				return;
			}
			if(e.KeyCode == Keys.Up)
			{
				if(Listbox_office.Visible)
				{
					Listbox_office.Focus();
					if(Listbox_office.Items.Count != 0)
						Listbox_office.SelectedItem = Listbox_office.Items[0];
				}
			}
			else if(e.KeyCode == Keys.Down)
			{
				// Down always moves into the list, whereas Up does so only while the list is
				// visible.
				Listbox_office.Focus();
				if(Listbox_office.Items.Count != 0)
					Listbox_office.SelectedItem = Listbox_office.Items[0];
			}
			else if(e.KeyCode == Keys.Enter)
			{
				if(Listbox_office.Visible)
					if(Listbox_office.SelectedItems.Count != 0)
						if(Listbox_office.SelectedIndices[0] ==0)//선택로우인덱스값이0일때만
						{
							Listbox_office_KeyUp(sender, e);
							return;
						}
				
				//사업장메인엔터
				Textbox_user.Focus();
			}
			else if(e.KeyCode == Keys.F12)
			{
				try
				{
					MULTISEARCH multi;
					// When the search is started from the button, the dialog opens with no search
					// text. From the text box, the typed text is passed as the initial query.
					if(sender.GetType().Name == "Button")
						multi = new MULTISEARCH("거래처"+type,"",Dbconn);
					else
						multi = new MULTISEARCH("거래처"+type,Textbox_office.Text,Dbconn);
					
					// While editing an existing choice, the dialog is preselected with the current
					// office.
					if(officename != "")
					{//사업장이름이있을때선택해주기 주 수정경우
						multi.select_num = office_num;
						multi.selectname = officename;
					}					
					if(Listbox_office.Visible)
						Listbox_office.Visible = false;

					#region 사업장가져오기
					multi.ShowDialog(this);
					if((multi.DialogResult == DialogResult.OK)&&(multi.select_num != ""))
					{//참일때
						officename = multi.selectname;
						office_num = multi.select_num;
						Textbox_office.Text=officename;
						Fill_office_data(multi.select_num);
						Textbox_user.Focus();
						//사업장코드에관한담당자정보가져오기
						string[] username_tmp;
						username_tmp=Dbconn.Db_office_user(multi.select_num);
						username = username_tmp[1];
						user_num = username_tmp[0];
						Textbox_user.Text = username_tmp[1];

						int tax = Dbconn.load_tax(office_num);
						if(tax != -1)
							Combobox_bamount.SelectedIndex = tax-1;	
							
						Textbox_user.Focus();
						form_exit = false;
					}
					#endregion
					if(Listbox_office.Visible)
						Listbox_office.Visible = false;
				}
				catch(Exception ex)
				{
					exception(ex.ToString());
				}
			}
			else
			{
				try
				{
					// Any other key reruns the quick search on the current text, filtered by the
					// two-character type prefix.
					Listbox_office.Items.Clear();
					
					if(Textbox_office.Text.Trim()!="")//공백이아닐때
					{
						System.Data.DataTable tmp;
						tmp = Dbconn.quick_search_office(Textbox_office.Text,type.Substring(0,2));
						if( tmp.Rows.Count!=0)
						{
							// quick_num is rebuilt only when rows are found. The list is cleared
							// first, so an old array is never paired with new items.
							quick_num = new int[tmp.Rows.Count];
							for(int i=0;i<tmp.Rows.Count;i++)
							{
								quick_num[i]=System.Convert.ToInt32(tmp.Rows[i][0].ToString());//퀵넘 숫자값찾아옴
								Listbox_office.Items.Add(tmp.Rows[i][1]);
							}
						}
						// The list is shown even when the search returns no rows.
						Listbox_office.Visible = true;
					}
					else
					{
						if(Listbox_office.Visible)
							Listbox_office.Visible = false;
					}
				}
				catch(Exception ex)
				{
					exception(ex.ToString());
				}
			}
		}

		private void Button_search_officeKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Button_search_office_Click(sender,e);
			}
			else
				form_exit = false;
		}
		private void Button_search_user_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Button_search_user_Click(sender,e);
			}
			else
				form_exit = false;
		}

		private void Textbox_baamount_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Button_addproduct_Click(new object(), new System.EventArgs());//엔터누르면 자동으로 행버튼
			}
			else
				form_exit = false;
		}

		private void Combobox_bamount_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Textbox_baamount.Focus();
			}
			else if(e.KeyCode == Keys.F12)
				SendMessage(dateTimePicker1.Handle, WM_KEYDOWN, 115, 0x3e0001);
			else
				form_exit = false;
		}

		private void dateTimePicker1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Textbox_office.Focus();
			}
			else if(e.KeyCode == Keys.F12)
				SendMessage(dateTimePicker1.Handle, WM_KEYDOWN, 115, 0x3e0001);
			else if(e.KeyCode == (System.Windows.Forms.Keys)229)
				return;
			else
				form_exit = false;
		}

		private void Textbox_card_price_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Button_save.Focus();
			}
			else
				form_exit = false;
		}

		private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar buttons are told apart by image index: 2 adds a product, 1 edits the
			// selected product and 3 deletes it.
			if (e.Button.ImageIndex == 2)
			{
				add_product();
			}
			else if(e.Button.ImageIndex == 1)
			{
				fix_product(false);
			}
			else if(e.Button.ImageIndex == 3)
			{
				delete_product();
			}
			
			form_exit = false;
		}

		private void add_product()
		{
			try
			{
				Addproduct = new ADDPRODUCT(this,Dbconn,type,this.lang,show_stock);
				Addproduct.o_num = office_num;//수정
				Addproduct.ShowDialog(this);
				// The product dialog is disposed as soon as it closes, and a new one is created
				// for each use.
				Addproduct.Dispose();
			
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
		}
		private void fix_product(bool focus_unit)
		{
			try
			{
				if(Listview.SelectedItems.Count != 0)
				{
					Addproduct = new ADDPRODUCT(this,Dbconn,type,this.lang,show_stock);
					//편집버튼을 누를경우
					Addproduct.check = true;
					Addproduct.o_num = office_num;
					Addproduct.focus_unit = focus_unit;

						// The edit dialog gets product fields in fixed positions 0 to 10. Position
						// 7 holds the list index, so the dialog can write back to the same row.
						Addproduct.data[0] = Dt_product.Rows[Listview.SelectedItems[0].Index]["pnum"].ToString();//해당제품번호
						
						Addproduct.data[1] = Dt_product.Rows[Listview.SelectedItems[0].Index]["pname"].ToString();

						Addproduct.data[2] = Dt_product.Rows[Listview.SelectedItems[0].Index]["pstandard"].ToString();
						Addproduct.data[3] = Dt_product.Rows[Listview.SelectedItems[0].Index]["pdstandard"].ToString();
						Addproduct.data[4] = Dt_product.Rows[Listview.SelectedItems[0].Index]["unit"].ToString();
						Addproduct.data[5] = Dt_product.Rows[Listview.SelectedItems[0].Index]["sub_type"].ToString();
						Addproduct.data[6] = Dt_product.Rows[Listview.SelectedItems[0].Index]["stock_price"].ToString();
						Addproduct.data[7] = Listview.SelectedItems[0].Index.ToString();

						Addproduct.data[8] = Dt_product.Rows[Listview.SelectedItems[0].Index]["pcode"].ToString();
						Addproduct.data[9] = Dt_product.Rows[Listview.SelectedItems[0].Index]["punit"].ToString();

						Addproduct.data[10] = Dt_product.Rows[Listview.SelectedItems[0].Index]["memo"].ToString();

						// A blank price_type is replaced with "최종단가" before the dialog opens.
						if(Dt_product.Rows[Listview.SelectedItems[0].Index]["price_type"].ToString() == "")
							Addproduct.price_type = "최종단가";
						else
							Addproduct.price_type = Dt_product.Rows[Listview.SelectedItems[0].Index]["price_type"].ToString();
						Addproduct.lang = this.lang;
						Addproduct.ShowDialog(this);
						Addproduct.check = false;
						fill_money();
					}
				else
				{
					// Without a selection, the edit command falls back to adding a new product.
					add_product();
				}

			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
		}
		private void delete_product()
		{
			try
			{
				if(Listview.SelectedItems.Count != 0)
				{
					// Items are removed from the highest selected index down, so earlier indices
					// are not shifted before they are removed. ListArr and fill_money then run on
					// the reduced list.
					for(int i = Listview.SelectedItems.Count; i>0 ; i--)
					{
						Listview.Items.RemoveAt(Listview.SelectedIndices[i-1]);
					}
					ListArr();
					fill_money();
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
		}

		private void INPUTTRADE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			// The save_form() and cleanup steps below are skipped when the user cancels closing.
			if(!Dbconn.message)
				if(!form_exit)
					if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", 
						MessageBoxButtons.YesNo , MessageBoxIcon.Warning) != DialogResult.Yes)
					{						
						e.Cancel = true;
						return;
					}
			// The layout is saved and Main is notified through this form's handle before the
			// helper objects are released.
			save_form();
			Main.form_close(this.Handle);
			Addproduct = null;
			Inputamount = null;
			inputmemo = null;
			decide_dataset = null;
			decide_datatable = null;
			dt = null;
		}
		/// <summary>
		/// 폼설정값 저장하기
		/// </summary>
		private void save_form()
		{
			string name = type.Substring(0,2) + "전표";

			// The config file is reread so that only this form's entries change. The form row is
			// matched on the type prefix plus "전표".
			ds.Clear();
			ds.ReadXml(Application.StartupPath + "\\config.xml");
			try
			{
				for(int i = 0 ; i < ds.Tables["form"].Rows.Count ; i ++)
				{
					
					if(ds.Tables["form"].Rows[i]["name"].ToString() == name)
					{
						ds.Tables["form"].Rows[i]["width"] = this.Width;
						ds.Tables["form"].Rows[i]["height"] = this.Height;
						ds.Tables["form"].Rows[i]["x"] = this.Left;
						ds.Tables["form"].Rows[i]["y"] = this.Top;
					}

				}
			}
			catch (Exception err)
			{
				exception(err.ToString());
			}
			// The column widths are saved in a separate try block, so a failure while updating the
			// form row does not stop them. A column is matched by its header text against the item
			// field of the table with the same name.
			try
			{
				for(int i = 0 ; i < Listview.Columns.Count ; i ++)
				{
					for(int j = 0 ; j < ds.Tables[name].Rows.Count ; j ++)
					{
						if(Listview.Columns[i].Text == ds.Tables[name].Rows[j]["item"].ToString())
						{
							ds.Tables[name].Rows[j]["width"] = Listview.Columns[i].Width.ToString();
							break;
						}

					}
				}
			
				// The file is written only when the column step succeeds. A missing table for this
				// name throws before the write.
				ds.WriteXml(Application.StartupPath + "\\config.xml");
			}
			catch (Exception err)
			{
				exception(err.ToString());
			}
		}
	}
}
