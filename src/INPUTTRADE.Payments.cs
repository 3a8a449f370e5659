/*
 * Handles the payment and item-line side of a trade entry form. Each of four payment buttons opens
 * an INPUTAMOUNT dialog, seeded with the remaining balance. An accepted dialog's data array goes
 * through acount_add, which shows a row in Listview_acount and appends the same array to
 * decide_datatable, so list index i and table row i are expected to match. List_add and
 * List_update keep Dt_product and Listview in step and split each line amount with tax_calculate.
 * fill_money recomputes card fees, freight, supply and tax totals, the grand total and the
 * balance, while accounts_set_sale and accounts_set_buy give each payment row a sign from its
 * label to get the amount received or paid.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
	/// <summary>
	/// Inputtrade에 대한 요약 설명입니다.
	/// </summary>
	public partial class INPUTTRADE : System.Windows.Forms.Form
	{
		#region 결제수단 버튼 클릭 부분 ------------------------------------------------------------------------------


		//현금 버튼을 클릭했을 때
		private void Button_cash_Click(object sender, System.EventArgs e)
		{
			// The remaining balance in Textbox_bnright_price becomes the dialog's default amount,
			// and only the first two characters of type (the sale/purchase prefix) are passed; a
			// type shorter than two characters throws and goes to the exception handler.
			try
			{
				//현금버튼을 클릭하면 Amount form이 나타난다.
				price = decom(Textbox_bnright_price.Text);
				Inputamount = new INPUTAMOUNT("cash",type.Substring(0,2), price,Dbconn,Main);
				Inputamount.ShowDialog(this);
				// Only an OK result adds a payment; cancelling leaves the list, the table and the
				// totals untouched. After a payment is added, form_exit is cleared so the form
				// counts as changed.
				if(Inputamount.DialogResult.ToString() =="OK")
				{
					acount_add(Inputamount.load_data(),"현금");
					form_exit = false;
				}
				// Only the cash path moves focus to the save button, and it does so whether or not
				// the dialog was accepted.
				Button_save.Focus();
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		
		//계좌 버튼을 클릭했을 때
		private void Button_bank_Click(object sender, System.EventArgs e)
		{
			try
			{
				price = decom(Textbox_bnright_price.Text);
				// Same flow as cash, with the bank dialog kind; focus is not moved afterwards.
				Inputamount = new INPUTAMOUNT("bank",type.Substring(0,2), price,Dbconn,Main);
				Inputamount.ShowDialog(this);
			
				if(Inputamount.DialogResult.ToString() =="OK")
				{
					acount_add(Inputamount.load_data(),"계좌");//계좌
					form_exit = false;
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		
		//어음이라는 것을 클릭했을때
		private void Button_bill_Click(object sender, System.EventArgs e)
		{
			try
			{
				price = decom(Textbox_bnright_price.Text);
				Inputamount = new INPUTAMOUNT("bill",type.Substring(0,2), price,Dbconn,Main);

                // The current office name and number are handed to the bill dialog only when
                // office_num is non-empty.
                if (office_num != "")
                {
                    Inputamount.office_name = officename;
                    Inputamount.office_num = office_num;
                }

				Inputamount.ShowDialog(this);
			
				if(Inputamount.DialogResult.ToString() =="OK")
				{
					acount_add(Inputamount.load_data(),"어음");
					
					form_exit = false;
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		
		//카드라는 것을 클릭했을때
		private void Button_card_Click(object sender, System.EventArgs e)
		{
            try
			{
				price = decom(Textbox_bnright_price.Text);
				Inputamount = new INPUTAMOUNT("card",type.Substring(0,2), price,Dbconn,Main);
                // The card dialog also receives the form's auto_card_amount setting before it is
                // shown.
                Inputamount.auto_card_amount = auto_card_amount;
				Inputamount.ShowDialog(this);
			
				if(Inputamount.DialogResult.ToString() =="OK")
				{
					acount_add(Inputamount.load_data(),"카드");
					form_exit = false;
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}
		#endregion
		
		
		//결제 내역을 결제 리스트에 추가하는 함수
		private void acount_add(string [] data, string call_type)
		{
            // data is the array from INPUTAMOUNT.load_data: data[0] is the numeric payment code
            // that type_print turns into the label, and data[1] is the amount. The label text
            // matters later, because accounts_set_sale, accounts_set_buy and fill_money split it
            // at ':' to pick the sign and find card rows.
            try
            {
                bool card = false;
                if (call_type == "현금")
                {
                    ListViewItem item = new ListViewItem(type_print(Convert.ToInt32(data[0])));

                    item.SubItems.Add(com_clong(data[1], true));//금액

                    Listview_acount.Items.Add(item);
                }
                else if (call_type == "계좌")
                {
                    card = false;

                    // Codes 11 and 13 show data[7] and data[8] after the label; 12, 14 and every
                    // other code show data[4] and data[5]. Because input_amount copies data[i]
                    // into column i, these are the in_name/in_number and out_name/out_number
                    // columns. Example: code 14 gives "label:data4,data5".
                    if (data[0] == "11")
                    {
                        //자사통장간 이체
                        card = false;
                    }
                    else if (data[0] == "12")
                    {
                        //자사현금을 예입
                        card = true;
                    }

                    else if (data[0] == "13")
                    {
                        //현금을 인출
                        card = false;
                    }
                    else if (data[0] == "14")
                    {
                        //은행으로 지급
                        card = true;
                    }
                    else
                    {
                        card = true;
                    }

                    if (card)
                    {
                        //은행  + 계좌
                        ListViewItem item = new ListViewItem(type_print(Convert.ToInt32(data[0])) + ":" + data[4] + "," + data[5]);
                        item.SubItems.Add(com_clong(data[1], true));
                        Listview_acount.Items.Add(item);
                    }
                    else
                    {
                        //은행 + 계좌
                        ListViewItem item = new ListViewItem(type_print(Convert.ToInt32(data[0])) + ":" + data[7] + "," + data[8]);
                        item.SubItems.Add(com_clong(data[1], true));
                        Listview_acount.Items.Add(item);
					}
                    
                }
                else if (call_type == "어음")
                {
                    // Bill rows show data[3], which lands in the out__num column.
                    ListViewItem item = new ListViewItem(type_print(Convert.ToInt32(data[0])) + ":" + data[3].ToString());
                    item.SubItems.Add(com_clong(data[1], true));
                    Listview_acount.Items.Add(item);
                }

                else if (call_type == "카드")
                {
                    // Card rows show data[4] after the label.
                    ListViewItem item = new ListViewItem(type_print(Convert.ToInt32(data[0])) + ":" + data[4]);
                    item.SubItems.Add(com_clong(data[1], true));
                    Listview_acount.Items.Add(item);
                }

                // 결제 내역을 데이터테이블에 저장
                input_amount(data);

                // The table row is appended right after the list item, so both keep the same
                // index. The received or paid total is then rebuilt from the whole list by the
                // form's type prefix; any other prefix leaves Textbox_bright_price unchanged
                // before the balance is recomputed.
                switch (type.Substring(0, 2))
                {
                    //매출이면?	          
                    case "매출":
                        Textbox_bright_price.Text = com_clong(accounts_set_sale().ToString(), true);
                        break;
                    //매입이면
                    case "매입":
                        Textbox_bright_price.Text = com_clong(accounts_set_buy().ToString(), true);
                        break;
                }

                // 잔액 = 총금액 - 결제금액
                Textbox_bnright_price.Text = com_clong((Dbconn.ConvertInt64(decom(Textbox_bprice.Text)) - Dbconn.ConvertInt64(decom(Textbox_bright_price.Text))).ToString(), true);

                // 하단 합계 표시
                fill_money();
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }
		}

		
		
		/// <summary>
		/// 품목 리스트에 추가하는 함수
		/// </summary>
		public void List_add(string p_num, string pname, string pstandard,string pdstandard, string type,string unit, string price,string punit, string pcode,string price_type,string memo)
		{
			// The line amount is price × unit as doubles. Example: price 1500 and unit 3 give
			// "4500", which tax_calculate splits into supply and tax. If price or unit is not
			// numeric, this throws and the outer catch exits before anything is added.
			try
			{
				string [] str = tax_calculate(((Convert.ToDouble(price))*(Convert.ToDouble(unit))).ToString());

				// When add_data is set, both warning flags are re-armed so the stock and
				// credit-limit messages can appear again.
				if(add_data)
				{
					message_price = true;
					message_unit = true;
				}

				// 품목 데이터테이블에 행 추가
				try
				{
					// Values are stored as the given strings. A failure while filling the row is
					// reported by the inner catch, and execution goes on to build the list item.
					DataRow row = Dt_product.NewRow();

					row["pnum"] = p_num;
					row["pname"] = pname; //이름
					row["pstandard"] = pstandard;//규격
					row["pdstandard"] = pdstandard; //비고
					row["sub_type"] = type; //유형 매출 또는 매입
					row["unit"] = unit; //수량
					row["punit"] = punit; // 단위 

					row["stock_price"] = price;  //단가

					row["pcode"] = pcode;//품목코드

					row["supply_price"] = str[0];//공급가
					row["tax_price"] = str[1];//세액

					row["price_type"] = price_type; //결재 유형
					row["memo"] = memo; //메모

					Dt_product.Rows.Add(row);
				}
				catch(Exception err)
				{
					exception(err.ToString());
				}

				// 하단에 들어가는 사항들 ( listview ) 사용
				ListViewItem item = new ListViewItem(Convert.ToString(Listview.Items.Count+1));//1.


				// Subitem order must match the indexes used elsewhere: fill_money reads subitem 1
				// (type), 8 (supply) and 9 (tax), and List_update writes subitems 1 through 10 by
				// position.
				item.SubItems.Add(type);//2
				item.SubItems.Add(pname);//3
				item.SubItems.Add(pstandard);//4
				item.SubItems.Add(pdstandard);//5
				item.SubItems.Add(punit);//6
				item.SubItems.Add(com(unit,true,"unit"));//7
				item.SubItems.Add(com(price,true,"price"));//8
				item.SubItems.Add(com_clong(str[0],true));//9
				item.SubItems.Add(com_clong(str[1],true));//10
				item.SubItems.Add(memo);//11
	
				Listview.Items.Add(item);
			
				// The new last row is focused, selected and scrolled into view.
				if(Listview.Items.Count != 0)
				{
					Listview.Items[Listview.Items.Count-1].Focused = true;
					Listview.Items[Listview.Items.Count-1].Selected = true;
					Listview.EnsureVisible(Listview.Items.Count - 1);
				}

				//재고경고창
				if(this.type.Substring(0,2) == "매출" && message_unit && dt_config.Rows[0]["remainunit"].ToString() == "True")
				{
					// The stock warning applies only on sale forms with the remainunit setting on.
					// When remaining stock for p_num is below 1, the message shows and
					// message_unit is cleared, so later lines stay silent until add_data re-arms
					// it.
					if(Dbconn.product_remain_unit(p_num)<1)
					{
						MessageBox.Show("재고가 부족합니다.");
						message_unit = false;
					}
				}

				// While updating, totals are not recomputed here and the form is only marked as
				// changed.
				if(!updating)
					fill_money();
				else
					form_exit = false;

			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}
		/// <summary>
		/// Rewrites row number of Dt_product and the same index in Listview, so number must be
		/// valid in both. The sequence number in subitem 0 is left as it is. Unlike List_add, the
		/// stock warning here does not clear message_unit, and totals are always recomputed.
		/// </summary>
		public void List_update(string p_num, string pname, string pstandard, string pdstandard , string type, string unit,string price,string punit, int number, string pcode, string price_type,string memo)
		{
			try
			{
		
				string [] str = tax_calculate(((Convert.ToDouble(price))*(Convert.ToDouble(unit))).ToString());
				
				if(add_data)
				{
					message_price = true;
					message_unit = true;
				}


				//DataTable에 내용 입력
				try
				{
					// The existing row is changed in place. An out-of-range number is caught by
					// the inner catch, and the Listview access that follows then throws into the
					// outer catch.
					DataRow row = Dt_product.Rows[number];
					
					row["pnum"] = p_num;
					row["pname"] = pname;
					row["pstandard"] = pstandard;
					row["pdstandard"] = pdstandard;
					row["sub_type"] = type;
					row["unit"] = unit;
					row["punit"] = punit;

					row["stock_price"] = price;

					row["pcode"] = pcode;

					row["supply_price"] = str[0];
					row["tax_price"] = str[1];

					row["price_type"] = price_type;
					row["memo"] = memo;
				}
				catch(Exception err)
				{
					exception(err.ToString());
				}
			
				//ListViewItem창에 내용 입력
				Listview.Items[number].SubItems[1].Text = type;
				Listview.Items[number].SubItems[2].Text = pname;
				Listview.Items[number].SubItems[3].Text = pstandard;
				Listview.Items[number].SubItems[4].Text = pdstandard;
				Listview.Items[number].SubItems[5].Text = punit;
				Listview.Items[number].SubItems[6].Text = com(unit,true,"unit");
				Listview.Items[number].SubItems[7].Text = com(price,true,"price");
				Listview.Items[number].SubItems[8].Text = com_clong(str[0],true);
				Listview.Items[number].SubItems[9].Text = com_clong(str[1],true);
				Listview.Items[number].SubItems[10].Text = memo;

				if(this.type.Substring(0,2) == "매출" && message_unit && dt_config.Rows[0]["remainunit"].ToString() == "True")
				{
					if(Dbconn.product_remain_unit(p_num)<1)
					{
						MessageBox.Show("재고가 부족합니다.");
					}
				}

				form_exit = false;
				fill_money();
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		//ListViewItem창의 순번을 다시 매기는 함수
		private void ListArr()
		{
			try
			{
				// Renumbers from 1 so the first column stays sequential after rows are removed or
				// reordered.
				for(int i = 0;i<Listview.Items.Count;i++)
				{
					Listview.Items[i].Text = (i+1).ToString();
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		//자금 결재 데이터테이블을 생성하는 함수
		public void decide_dataset_set()
		{
			try
			{
				decide_dataset = new DataSet();
				decide_datatable = new DataTable("decide");
				
				DataColumn colToAdd = new DataColumn();

				// Column order matters: input_amount, update_amount and Button_fix_Click copy
				// arrays by position, so data[i] lands in column i. Index 1 holds the amount, 9
				// call_option, 10 the card percentage and 13 the charge, and fill_money and
				// accounts_set_sale read these by index or by name.
				decide_datatable.Columns.Add("call_type");
				decide_datatable.Columns.Add("call_price");
				decide_datatable.Columns.Add("call_type2");
				decide_datatable.Columns.Add("out__num");
				decide_datatable.Columns.Add("out_name");
				decide_datatable.Columns.Add("out_number");
				decide_datatable.Columns.Add("in__num");
				decide_datatable.Columns.Add("in_name");
				decide_datatable.Columns.Add("in_number");
				decide_datatable.Columns.Add("call_option");
				decide_datatable.Columns.Add("card_per");
				decide_datatable.Columns.Add("update");
				decide_datatable.Columns.Add("num");
				decide_datatable.Columns.Add("charge");


				// Calling this again replaces both objects, which drops every payment recorded so
				// far; it must run before input_amount writes into decide_datatable.
				decide_dataset.Tables.Add(decide_datatable);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		//자금 결재에 값을 집어넣는 함수
		private void input_amount(string [] str)
		{
			try
			{
				DataRow row = decide_datatable.NewRow();

				// One element is copied per column, so str needs at least as many elements as
				// there are columns (14). A shorter array throws, and no row is added.
				for(int i = 0;i<decide_datatable.Columns.Count;i++)
				{
					row[i] = str[i];

				}

				decide_datatable.Rows.Add(row);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		//수정할 때 입력된 금액 값을 데이터테이블에 반영하는 함수
		private void update_amount(string [] str)
		{
			try
			{
				// Overwrites the decide_datatable row at the selected payment's index, so a
				// payment must be selected and list and table indexes must match.
				for(int i = 0;i<decide_datatable.Columns.Count;i++)
				{
					decide_datatable.Rows[Listview_acount.SelectedItems[0].Index][i] = str[i];
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		//입력창에 미리 입력된 상태에서 수정할 때 결재 뜸
		private void Button_fix_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Unlike the add buttons, the edit dialog gets the full total and the full type
				// string instead of the remaining balance and the two-character prefix.
				price = Textbox_bprice.Text;
						
			

				if(Listview_acount.SelectedItems.Count !=0)
				{
					string str = "";
					// The range of the stored code picks the dialog kind: below 10 is cash, 11–19
					// bank, 21–29 bill and 31–39 card. Example: 14 opens the bank dialog. Codes
					// 10, 20, 30 and 40 or above match no range, so str stays empty and no dialog
					// opens.
					int str_num = Convert.ToInt32(decide_datatable.Rows[Listview_acount.SelectedItems[0].Index][0].ToString());
					
					if(str_num<10)//현금
					{
						str = "현금";
					}
					else if(str_num>10 && str_num<20)//은행
					{
						str="은행";
					}
					else if(str_num>20 && str_num<30)//어음
					{
						str="어음";
					}
					else if(str_num>30 && str_num<40)//카드
					{
						str="카드";
					}

				
					if(str =="현금")
					{
						Inputamount = new INPUTAMOUNT("cash",type, price,Dbconn,Main);
						
						// The stored row is copied into the dialog's data array, index 11 (the
						// update column) is set to the kind name, and inputtrade_acount_update is
						// called before the dialog is shown.
						for(int i = 0;i<decide_datatable.Columns.Count;i++)
						{
							Inputamount.data[i] = decide_datatable.Rows[Listview_acount.SelectedItems[0].Index][i].ToString();
						}
			
						Inputamount.data[11] = str;
						Inputamount.inputtrade_acount_update();
						Inputamount.ShowDialog(this);
						// On OK, only the label is refreshed here; the amount and the table row
						// are handled after all the branches.
						if(Inputamount.DialogResult.ToString() =="OK")
						{
							Listview_acount.SelectedItems[0].SubItems[0].Text =  type_print(Convert.ToInt32(Inputamount.data[0]));
						}
					}
					
					if(str == "은행")
					{
						Inputamount = new INPUTAMOUNT("bank",type,price,Dbconn,Main);
						
						for(int i = 0;i<decide_datatable.Columns.Count;i++)
						{
							Inputamount.data[i] = decide_datatable.Rows[Listview_acount.SelectedItems[0].Index][i].ToString();
						}

						Inputamount.data[11] = str;
						Inputamount.inputtrade_acount_update();
						Inputamount.ShowDialog(this);
						// Uses the same code-to-column rule as acount_add to choose which account
						// fields follow the label.
						bool card = false;

						if(Inputamount.DialogResult.ToString() =="OK")
						{
							card = false;

							if(Inputamount.data[0] == "11")
							{
								//자사통장간 이체
								card = false;
							}
							else if(Inputamount.data[0] == "12")
							{
								//자사현금을 예입
								card = true;
							}
							
							else if(Inputamount.data[0] == "13")
							{
								//현금을 인출
								card = false;
							}
							else if(Inputamount.data[0] == "14")
							{
								//은행으로 지급
								card = true;
							}
							else
							{
								card = true;
							}

							if(card)
								Listview_acount.SelectedItems[0].SubItems[0].Text = type_print(Convert.ToInt32(Inputamount.data[0]))+":"+Inputamount.data[4]+","+Inputamount.data[5];
							else
								Listview_acount.SelectedItems[0].SubItems[0].Text = type_print(Convert.ToInt32(Inputamount.data[0]))+":"+Inputamount.data[7]+","+Inputamount.data[8];
						}
					}

					if(str =="어음")
					{
						Inputamount = new INPUTAMOUNT("bill",type, price,Dbconn,Main);
						

						for(int i = 0;i<decide_datatable.Columns.Count;i++)
						{
							Inputamount.data[i] = decide_datatable.Rows[Listview_acount.SelectedItems[0].Index][i].ToString();

						}
			
						Inputamount.data[11] = str;

						Inputamount.inputtrade_acount_update();
						// When editing a bill, the office details are always passed, even if
						// office_num is empty.
						Inputamount.office_name = officename;
                        Inputamount.office_num = office_num;
						Inputamount.ShowDialog(this);
			
						if(Inputamount.DialogResult.ToString() =="OK")
						{
							Listview_acount.SelectedItems[0].SubItems[0].Text =  type_print(Convert.ToInt32(Inputamount.data[0]))+":"+Inputamount.data[3].ToString();
						}
					}

					if(str == "카드")
					{
						Inputamount = new INPUTAMOUNT("card",type,price,Dbconn,Main);
                        Inputamount.auto_card_amount = auto_card_amount;
						for(int i = 0;i<decide_datatable.Columns.Count;i++)
						{
							Inputamount.data[i] = decide_datatable.Rows[Listview_acount.SelectedItems[0].Index][i].ToString();

						}

						Inputamount.data[11] = str;

						Inputamount.inputtrade_acount_update();
						Inputamount.ShowDialog(this);
			
						if(Inputamount.DialogResult.ToString() =="OK")
						{
							Listview_acount.SelectedItems[0].SubItems[0].Text =  type_print(Convert.ToInt32(Inputamount.data[0]))+":"+Inputamount.data[4];
						}
					}

					// After whichever branch ran, the amount subitem and the table row are
					// rewritten from Inputamount.data, whatever the dialog result. The received or
					// paid total is then rebuilt from the list, as in acount_add.
					Listview_acount.SelectedItems[0].SubItems[1].Text = com_clong(Inputamount.data[1],true);

					update_amount(Inputamount.data);

					#region 수금증은 매출 . 지급증은 매입임. *****************
					switch(type.Substring(0,2))
					{
						case "매출":
							Textbox_bright_price.Text = com_clong(accounts_set_sale().ToString(),true);
							break;
						case "매입":
							Textbox_bright_price.Text = com_clong(accounts_set_buy().ToString(),true);
							break;
					}
					#endregion
				}

				// Balance = total − received/paid, recomputed even when nothing is selected.
				// Example: total 100,000 and received 30,000 give 70,000.
				Textbox_bnright_price.Text = com_clong((Dbconn.ConvertInt64(decom(Textbox_bprice.Text)) - Dbconn.ConvertInt64(decom(Textbox_bright_price.Text))).ToString(),true);
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		#region PO적용 화면에서 수금증의 경우 수금액에 대입될 금액
		// 매출 시 결제 내역의 수금액 합계를 계산하는 함수
		private long accounts_set_sale()
		{
			// ac is the net amount received, and card_price accumulates the card fees shown in
			// Textbox_card_price.
			long ac = 0, acount =0, card_price = 0;
			
			try
			{
				for(int i = 0; i<Listview_acount.Items.Count; i++)// 들어오거나 나가는 돈들의 합계
				{
					acount =Dbconn.ConvertInt64(decom(Listview_acount.Items[i].SubItems[1].Text));
					// The label is split at ':' so account or bill details after it are ignored,
					// while the cash labels are matched on the full text. Incoming kinds add,
					// outgoing kinds subtract, own-account transfers and cash deposit or
					// withdrawal change nothing, and any unlisted label subtracts. Example: a cash
					// receipt of 50,000 and an issued bill of 20,000 give 30,000.
					string str = Listview_acount.Items[i].SubItems[0].Text.Split(':')[0].ToString();// ex) 어음수취

					if(Listview_acount.Items[i].SubItems[0].Text == "현금입금")
					{
						ac += acount;//돈이 들어오면 + 값
					}
					else if(Listview_acount.Items[i].SubItems[0].Text == "현금출금")
					{
						ac -= acount;//돈이 나가면 - 값
					}
					else if(str == "은행으로 수금")
					{
						ac += acount;
					}
					else if(str == "은행으로 지급")
					{
						ac -= acount;
					}
					else if(str == "자사통장간 이체")
					{
					}
					else if(str =="자사현금을 예입")
					{
					}
					else if(str == "자사통장간 이체")
					{
					}
					else if(str == "현금을 인출")
					{
					}
					else if(str == "어음수취")
					{
						ac += acount;
					}
					else if(str == "어음발행")
					{
						ac -= acount;
					}
					else if(str == "어음양도")
					{
						ac -= acount;
					}
					else if(str == "카드입금")
					{
						ac += acount;
					}
					else
					{
						ac -= acount;
					}

					// 카드 수수료 계산
					if(str == "카드입금" || str == "카드출금")
					{
						//수수료의 금액
						card_price += Dbconn.ConvertInt64(decide_datatable.Rows[i][1])- Dbconn.ConvertInt64((Dbconn.ConvertInt64(decide_datatable.Rows[i][1])/(1+(Convert.ToSingle(decide_datatable.Rows[i][10])/(100f)))));
						// The fee is amount − amount/(1 + rate/100), using the row's card_per
						// column, which takes the fee out of an amount that already includes it.
						// Example: 10,300 at 3 gives about 10,300 − 10,000 = 300. The running
						// total is displayed after each card row.
						Textbox_card_price.Text  = com_clong(card_price.ToString(),true);
					}
				}

				// fill_money then runs and rewrites the fee box with its own formula. Next the
				// balance is set from total − ac, and the caller writes the returned ac into
				// Textbox_bright_price.
				fill_money();

				Textbox_bnright_price.Text = com_clong((Dbconn.ConvertInt64(decom(Textbox_bprice.Text)) -ac).ToString(),true);

			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
			// If an exception is caught, the partial sum reached so far is returned.
			return ac;
		}

		#endregion


		#region PO적용 화면에서 지급증의 경우 지급액에 대입될 금액

		private long accounts_set_buy()
		{
			// The signs are the reverse of accounts_set_sale, giving the net amount paid. It
			// computes no card fees, does not call fill_money and does not set the balance.
			// Example: a cash payment of 40,000 and a bank receipt of 10,000 give 30,000.
			long ac = 0;
			long acount =0;

			try
			{
				for(int i = 0; i<Listview_acount.Items.Count; i++)
				{
					acount =Dbconn.ConvertInt64(decom(Listview_acount.Items[i].SubItems[1].Text));
					string str = Listview_acount.Items[i].SubItems[0].Text.Split(':')[0].ToString();
					
					if(Listview_acount.Items[i].SubItems[0].Text == "현금입금")
					{
						ac -= acount;
					}
					else if(Listview_acount.Items[i].SubItems[0].Text == "현금출금")
					{
						ac += acount;
					}
					else if(str =="은행으로 수금")
					{
						ac -= acount;
					}
					else if(str == "은행으로 지급")
					{
						ac += acount;
					}
					else if(str == "자사통장간 이체")
					{
					}
					else if(str =="자사현금을 예입")
					{
					}
					else if(str == "현금을 인출")
					{
					}
					else if(str == "어음수취")
					{
						ac -= acount;
					}
					else if(str == "어음발행")
					{
						ac += acount;
					}
					else if(str == "어음양도")
					{
						ac += acount;
					}
					else if(str == "카드입금")
					{
						ac -= acount;
					}
					else
					{
						ac += acount;
					}
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
			return ac;
		}

		
		#endregion

		// 금액을 공급가와 세액으로 나누는 함수
		private string [] tax_calculate(string str)
		{
			// Returns [supply, tax] as strings. If an exception is caught, or no branch matches,
			// the elements stay null.
			string [] value = new string[2];
			try
			{
				// Combobox index 2 forces the rate box to 0. The rate is parsed only when
				// check_num accepts the text; otherwise the last good baamount is written back
				// into the box.
				if(Combobox_bamount.SelectedIndex == 2)
					Textbox_baamount.Text = "0";

				if(check_num(Textbox_baamount.Text))
					baamount = Convert.ToDouble(Textbox_baamount.Text);
				else
					Textbox_baamount.Text = baamount.ToString();

				// Index 0 means the amount excludes tax, so tax = amount × rate/100. Example:
				// 10,000 at 10 gives supply 10000 and tax 1000.
				if(Combobox_bamount.SelectedIndex == 0)//미포함
				{
					value[0] = str;
					value[1] = (Convert.ToDouble(str) * baamount/100).ToString();
				}
				
				else if(Combobox_bamount.SelectedIndex == 1)//포함
				{
					// Index 1 means the amount includes tax, so supply = amount/(1 + rate/100) and
					// tax is the remainder. Example: 11,000 at 10 gives 10000 and 1000. Results
					// can carry fractions, which stay in the strings.
					value[0] = (Convert.ToDouble(str) / ((baamount/100)+1)).ToString();
					value[1] = (Convert.ToDouble(str) - Convert.ToDouble(value[0])).ToString();
				}
					
				else if(Textbox_baamount.Text == "0" || Combobox_bamount.SelectedIndex == 2)//별도
				{
					// Otherwise the whole amount is supply and the tax is "0".
					value[0] = Convert.ToDouble(str).ToString();//원금
					value[1] = "0";//세금
				}
					
					
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
			return value;
		}

		//합계 금액들을 계산하여 표시하는 함수
		public void fill_money()
		{
			long total_price = 0;//세액 합계
			long supply_total_price = 0;//공급가
			long card_price = 0;// 카드 수수료
			long charge_price = 0;// 운임비
			
			try
			{

				// While updating, only Fill_office_price runs, and all totals and boxes keep their
				// current values.
				if(!updating)
				{
					//수금증 및 지급증의 수금 및 지급액에 관한 함수
					try
					{
						long acount =0;
						
						// 하단에 품목 수 표시
						Label_product.Text = "( "+Listview.Items.Count+" 품목)";
					
						#region 클라이언트의 수금액 및 지급액에 대한 함수

						#region 카드수수료가 나타나는 함수
						if(Listview_acount.Items.Count==0)// 결제 내역이 없을 때
						{
							Textbox_card_price.Text  = "0";
						}
						else
						{
							for(int i = 0;i<Listview_acount.Items.Count;i++)
							{
								acount = 0;

								// 카드 수수료 계산
								string str = Listview_acount.Items[i].SubItems[0].Text.Split(':')[0].ToString();

								if(str == "카드입금" || str == "카드출금")
								{
									// call_option is a comma-separated list. When it has more than
									// five parts, part 4 is taken as the net card amount. If that
									// is not an integer, or there are five parts or fewer, net =
									// amount − amount × rate/100 passed through com_clong, and the
									// fee is amount − net. Example: 10,000 at 3 gives net 9,700
									// and a fee of 300.
									if(decide_datatable.Rows[i]["call_option"].ToString().Split(',').Length > 5)
									{
										try
										{
											acount = Convert.ToInt64(decide_datatable.Rows[i]["call_option"].ToString().Split(',')[4]);
										}
										catch
										{
											acount = Dbconn.ConvertInt64(decide_datatable.Rows[i][1])- Dbconn.ConvertInt64(com_clong((Dbconn.ConvertInt64(decide_datatable.Rows[i][1])*(Convert.ToSingle(decide_datatable.Rows[i][10])/(100f))).ToString(),false));
										}
									}
									else
									{
										acount = Dbconn.ConvertInt64(decide_datatable.Rows[i][1])- Dbconn.ConvertInt64(com_clong((Dbconn.ConvertInt64(decide_datatable.Rows[i][1])*(Convert.ToSingle(decide_datatable.Rows[i][10])/(100f))).ToString(),false));
									}

									card_price += Dbconn.ConvertInt64(decide_datatable.Rows[i][1])- acount;
									
								}

								// 운임비 계산
								if(decide_datatable.Rows[i]["charge"].ToString() !=null || decide_datatable.Rows[i]["charge"].ToString() != "")
								{
									try
									{
										// Non-empty charge values are added to the freight total;
										// a value that fails conversion is reported and skipped.
										if(decide_datatable.Rows[i]["charge"].ToString() != "")
											charge_price += Dbconn.ConvertInt64(decide_datatable.Rows[i]["charge"].ToString());
									}
									catch(Exception err)
									{
										exception(err.ToString());
									}
								}
							}
							
						}

						#endregion
					}
					catch(Exception err)
					{
						exception(err.ToString());
					}

					// Both boxes are written from the loop totals even if the loop stopped early;
					// card_price also feeds the grand total below.
					Textbox_card_price.Text  = com_clong(card_price.ToString(),true);
					Textbox_charge_price.Text = com_clong(charge_price.ToString(),true);	
					#endregion

					#region 하단의 계좌편의 돈의 액수 연계되는 함수
					//리스트에 들어간 값으로 총액 계산
					for(int i = 0;i<Listview.Items.Count;i++)
					{
						// Lines whose type converts to 3, 5, 6, 9, 11 or 12 are left out of the
						// supply and tax totals.
						switch(Convert_type(Listview.Items[i].SubItems[1].Text))
						{
							case 3://외부입고
								continue;
							case 5://반품
								continue;

						}

						switch(Convert_type(Listview.Items[i].SubItems[1].Text))
						{
							case 6:
								continue;
							case 9://지정가입고
								continue;
							case 11://외부입고(지정가)
								continue;
						}
						if(Convert_type(Listview.Items[i].SubItems[1].Text)==12)//판매가변경
						{
							continue;
						}
						else
						{
							// On sale forms, lines of type code 8 subtract, and on purchase forms,
							// code 2 subtracts; every other counted line adds. Subitems 8 and 9
							// hold supply and tax.
							if(type.Substring(0,2) == "매출" && Convert_type(Listview.Items[i].SubItems[1].Text)==8)
							{
								supply_total_price -= Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[8].Text));
								total_price -= Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[9].Text));
							}
							else if(type.Substring(0,2) == "매입" && Convert_type(Listview.Items[i].SubItems[1].Text)== 2)
							{
								supply_total_price -= Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[8].Text));
								total_price -= Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[9].Text));

							}
							else
							{
								supply_total_price += Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[8].Text));
								total_price += Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[9].Text));
							}
						}
					}

					Textbox_bsupply_price.Text = com_clong(supply_total_price.ToString(),true);
					Textbox_amount.Text = com_clong(total_price.ToString(),true);
					
				

					// Goods total = supply + tax, minus Textbox_sale_price when it is filled.
					// Example: 100,000 + 10,000 − 5,000 = 105,000.
					if(Textbox_sale_price.Text == "")
					{
						 Textbox_bproduct_price.Text = com_clong((supply_total_price+total_price).ToString(),true); 
					}
					else
					{
						Textbox_bproduct_price.Text = com_clong((supply_total_price+total_price-Dbconn.ConvertInt64(Textbox_sale_price.Text)).ToString(),true); 
					}



					if(Textbox_betc_price.Text != "" && num_check(Textbox_betc_price.Text))
					{
						// Total = goods total + card fees + other charges. Other charges with a
						// decimal part are rounded, and freight is not added here.
						Textbox_bprice.Text = com_clong(((Convert.ToInt64(decom(Textbox_bproduct_price.Text)) + card_price+ Convert.ToInt64(Convert.ToDouble(Textbox_betc_price.Text))).ToString()),true); 
					}
					else
					{
						// An empty or rejected other-charges value is reset to "0", and the total
						// becomes goods plus card fees.
						Textbox_betc_price.Text = "0";
						Textbox_bprice.Text = com_clong(((Convert.ToInt64(decom(Textbox_bproduct_price.Text)) + card_price).ToString()),true); //총금액
					}
					
					// The balance uses whatever received or paid amount is already in
					// Textbox_bright_price; this method does not recompute it.
					Textbox_bnright_price.Text = com_clong((Dbconn.ConvertInt64(decom(Textbox_bprice.Text)) - Dbconn.ConvertInt64(decom(Textbox_bright_price.Text))).ToString(),true);

					// The credit-limit check runs only while message_price is set, the limitprice
					// setting is on and office_num is not "0". Going over the office limit shows
					// the message and clears message_price until add_data re-arms it.
					if(message_price && dt_config.Rows[0]["limitprice"].ToString() == "True" && office_num != "0")
					{
						if(Dbconn.office_limitprice(office_num) <Convert.ToDouble(decom(Textbox_bprice.Text)))
						{
						
							MessageBox.Show("신용한도액을 초과하였습니다.");	
							message_price = false;
						}
					}
					#endregion
				}

				// Fill_office_price runs on both paths, including while updating.
				Fill_office_price();
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
		}

		// 직접입력시 수수료 관련 함수
		private string input_card_per(string price, string per)//카드 수수료 계산
		{
			// Returns price plus price × per/100 as an integer string. Example: 10,000 at 3 gives
			// 10300. The fee itself is computed in float.
			float str = 0;

			str = Dbconn.ConvertInt64(price) * (Convert.ToSingle(per)/(100f));			
		
			return Dbconn.ConvertInt64(Dbconn.ConvertInt64(price) + str).ToString();
		}

		// 수를 체크함 함수 ( 소수 허용 )
		private bool num_check(string str)
		{
			// A leading "-" passes the character check, and an empty string returns true.
			int num = 0;

			try
			{

				// Any character that is not a digit, other than a leading minus, must be '.', or
				// the method returns false. Example: "-12.5" passes and "12a" fails.
				for(int i = 0; i<str.Length ;i++)
				{
					if(!Char.IsNumber(str,i))
					{
						if(!(i==0 && str.Substring(0,1)=="-"))
						{
							if(str.Substring(i,1) == ".")
							{

								if(num>1)
								{
									return false;
								}
								num =num+1;
							}
							else
							{
								return false;
							}
						}
					}
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}

			return true;
		}

		// 수를 체크함 함수 ( 정수 )
		private bool check_num(string str)
		{
			try
			{

				// Unlike num_check, blank text is rejected and no '.' is allowed, while a leading
				// minus is still accepted. Example: "10" passes and "10.5" fails, so tax_calculate
				// keeps the old rate for a decimal entry.
				if(str.Trim() == "")
				{
					return false;
				}
				for(int i = 0;i<str.Length;i++)
				{
					if(!Char.IsNumber(str,i))
					{
						if(!(i==0 && str.Substring(0,1) == "-"))
						{
							return false;
						}
					}
				}
			}
			catch(Exception err)
			{
				exception(err.ToString());
			}
			return true;

		}
	}
}
