/*
 * Sets up the DIAGRAM report form's filter area and form state for each report kind. Each
 * *_diagram method sets the report group, fills the list view, names up to five filter rows in
 * where_name and passes a five-character flag string to Setting_where. It then sets the icon code
 * and the tab order. When the form is opened with link set, the method copies the linked text and
 * data into both ends of a filter range and runs the matching fill_* query at once. Helpers check
 * permission, load probe.xml settings, restore the saved window size and export the list view to
 * an Excel file.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace selvalin
{
	public partial class DIAGRAM : Form
	{
		/// <summary>
		/// Flag string "31200" shows the period row, a "검색:" row for 거래처입출 and a ":" row for 어음종류,
		/// whose combo box gets two fixed entries. When linked, date holds a date in part 0 and a
		/// bill kind in part 1. If the linked date is after the current end date, the end date
		/// moves forward to it. Otherwise it becomes the start date. Any kind other than "받을어음"
		/// selects index 1.
		/// </summary>
		private void bill_period(string type)
		{
			try
			{
				group = "어음";
				Fill_listview();
				where_name = new string[] { "일자", "거래처입출", "어음종류", "", "" };
				event_11();
				Setting_where("31200");
				Combobox_2.Items.Add("받을어음");
				Combobox_2.Items.Add("지급어음");
				Combobox_2.SelectedIndex = 0;
				icon = "070";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Combobox_2.TabIndex = 6;
				Button_1_search.TabIndex = 7;
				if (link)
				{
					if (Datetime_end.Value < Convert.ToDateTime(date.Split(',')[0]))
					{
						Datetime_end.Value = Convert.ToDateTime(date.Split(',')[0]);
					}
					else
					{
						Datetime_start.Value = Convert.ToDateTime(date.Split(',')[0]);
					}
					if (date.Split(',')[1] == "받을어음")
					{
						Combobox_2.SelectedIndex = 0;
					}
					else
					{
						Combobox_2.SelectedIndex = 1;
					}
					// The same linked value goes to both range slots and both range text boxes, so
					// the 거래처 range begins and ends on it.
					data1[2] = data;
					data1[3] = data;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					this.type = type.Split(',')[0];
					fill_bill_expire_price();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// where_name must be set before Setting_where, which reads it to build the row labels.
		/// With "31110", rows 0, 1, 2 and 3 are shown: period, 거래처, 상품 and 사원.
		/// </summary>
		private void sell_diagram(string type)
		{
			try
			{
				group = "매입/매출";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매출", "상품", "사원", "" };
				event_11();
				event_21();
				event_31();
				Setting_where("31110");
				icon = "032";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Button_11.TabIndex = 3;
				Textbox_21.TabIndex = 6;
				Button_21.TabIndex = 7;
				Textbox_31.TabIndex = 10;
				Button_31.TabIndex = 11;
				Button_1_search.TabIndex = 14;
				if (link)
				{
					// A linked open widens the period by moving the start date back one month from
					// its current value.
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_sale_detail();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Office variants hide the second box of the 거래처 row (Label_1, Textbox_12, Button_12) and
		/// widen the first box to fill the space. Searching is disabled unless the form was opened
		/// with link set.
		/// </summary>
		private void sell_office_diagram(string type)
		{
			try
			{
				group = "매입/매출";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매출", "", "", "" };
				event_11();
				Setting_where("31000");
				Label_1.Visible = false;
				Textbox_12.Visible = false;
				Button_12.Visible = false;
				Textbox_11.Width = Textbox_11.Width + 190;
				Button_11.Left = Button_11.Left + 190;
				Listbox_11.Width = Listbox_11.Width + 140;
				Button_1_search.Enabled = false;
				Button_quick.Enabled = false;
				icon = "091";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Button_1_search.TabIndex = 4;
				if (link)
				{
					Button_1_search.Enabled = true;
					Button_quick.Enabled = true;
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					// Textbox_12 is hidden here but still receives the linked text, as in the
					// other linked setups.
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					// Chooses the fill method from the form's type field, not from the type
					// parameter. "매출처원장_A" runs the A query and any other value runs the B query.
					if (this.type == "매출처원장_A")
					{
						fill_sale_office_detail();
					}
					else
					{
						fill_sale_office_detail_B();
					}
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// With "31100", row 0 is the period, row 1 the 거래처 row and row 2 the 사원 row. Each row adds
		/// 24 pixels to the filter panel.
		/// </summary>
		private void right_diagram(string type)
		{
			try
			{
				group = "수금/지급";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매출", "사원", "", "" };
				event_11();
				event_21();
				Setting_where("31100");
				icon = "043";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Textbox_21.TabIndex = 4;
				Textbox_22.TabIndex = 5;
				Button_1_search.TabIndex = 10;
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_collect_price();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// With "31000", only the period row and the 거래처 row are shown. For this where_name,
		/// Setting_where trims "거래처매출" to its first three characters for the label.
		/// </summary>
		private void right_result_diagram(string type)
		{
			try
			{
				group = "수금/지급";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매출", "", "", "" };
				event_11();
				Setting_where("31000");
				icon = "044";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Button_1_search.TabIndex = 6;
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_collector_price();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Same layout as sell_diagram, but row 1 filters on 거래처매입 and the linked fill is
		/// fill_buy_detail.
		/// </summary>
		private void buy_diagram(string type)
		{
			try
			{
				group = "매입/매출";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매입", "상품", "사원", "" };
				event_11();
				event_21();
				event_31();
				Setting_where("31110");
				icon = "033";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Button_11.TabIndex = 3;
				Textbox_21.TabIndex = 6;
				Button_21.TabIndex = 7;
				Textbox_31.TabIndex = 10;
				Button_31.TabIndex = 11;
				Button_1_search.TabIndex = 14;
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_buy_detail();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Here the search button's tab index follows Textbox_12 even though that box is hidden.
		/// </summary>
		private void buy_office_diagram(string type)
		{
			try
			{
				group = "매입/매출";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매입", "", "", "" };
				event_11();
				Setting_where("31000");
				Label_1.Visible = false;
				Textbox_12.Visible = false;
				Button_12.Visible = false;
				Textbox_11.Width = Textbox_11.Width + 190;
				Button_11.Left = Button_11.Left + 190;
				Listbox_11.Width = Listbox_11.Width + 140;
				Button_1_search.Enabled = false;
				Button_quick.Enabled = false;
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Button_1_search.TabIndex = 4;
				icon = "090";
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_buy_office_detail();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Same filter layout as the collection result setup, but on the 거래처매입 side.
		/// </summary>
		private void give_price_diagram(string type)
		{
			try
			{
				group = "수금/지급";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매입", "", "", "" };
				event_11();
				Setting_where("31000");
				icon = "045";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Button_1_search.TabIndex = 6;
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_payment_price();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Payment summary setup with the same two rows. A linked open runs fill_paymentor_price.
		/// </summary>
		private void give_result_diagram(string type)
		{
			try
			{
				group = "수금/지급";
				Fill_listview();
				where_name = new string[] { "일자", "거래처매입", "", "", "" };
				event_11();
				Setting_where("31000");
				icon = "046";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Button_1_search.TabIndex = 6;
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_11.Text = text;
					Textbox_12.Text = text;
					data1[2] = data;
					data1[3] = data;
					fill_paymentor_price();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Uses only row 0 with flag '1', giving a "상품검색:" row. num = 6 + 24 = 30, so the search
		/// button sits at 12 and panel1 is 40 high. The linked value fills data1[0] and data1[1]
		/// instead of slots 2 and 3.
		/// </summary>
		private void products_price_diagram(string type)
		{
			try
			{
				group = "매입/매출";
				Fill_listview();
				where_name = new string[] { "상품", "", "", "", "" };
				event_01();
				Setting_where("10000");
				icon = "038";
				Textbox_01.Enabled = true;
				Textbox_02.Enabled = true;
				Textbox_01.TabIndex = 0;
				Textbox_02.TabIndex = 1;
				Button_1_search.TabIndex = 4;
				if (link)
				{
					Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
					Button_1_search.Enabled = true;
					Textbox_01.Text = text;
					Textbox_02.Text = text;
					data1[0] = data;
					data1[1] = data;
					fill_product_unit_price();
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// event_21 runs before where_name is assigned. This only matters if event_21 reads
		/// where_name. Combobox_1 gets two fixed entries with index 0 selected.
		/// </summary>
		private void earning_diagram(string type)
		{
			try
			{
				group = "입출금";
				Fill_listview();
				event_21();
				where_name = new string[] { "일자", "항목구분", "비용수익그룹", "", "" };
				Setting_where("32100");
				Combobox_1.Items.Add("비용");
				Combobox_1.Items.Add("수익");
				Combobox_1.SelectedIndex = 0;
				icon = "077";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_21.TabIndex = 2;
				Textbox_22.TabIndex = 3;
				Button_1_search.TabIndex = 5;
				if (link)
				{
					// In the linked case the fill runs before this.type is replaced by the first
					// comma part of the parameter.
					fill_expense_earning();
					this.type = type.Split(',')[0];
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Same filters as earning_diagram, with the totals fill and Combobox_1 placed in the tab
		/// order.
		/// </summary>
		private void earning_result_diagram(string type)
		{
			try
			{
				group = "입출금";
				Fill_listview();
				event_21();
				where_name = new string[] { "일자", "항목구분", "비용수익그룹", "", "" };
				Setting_where("32100");
				Combobox_1.Items.Add("비용");
				Combobox_1.Items.Add("수익");
				Combobox_1.SelectedIndex = 0;
				icon = "078";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Combobox_1.TabIndex = 2;
				Textbox_21.TabIndex = 3;
				Textbox_22.TabIndex = 4;
				Button_1_search.TabIndex = 11;
				if (link)
				{
					fill_expense_earning_total();
					this.type = type.Split(',')[0];
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Row 1 is labelled 사원 because where_name[1] does not start with "거래" and is used
		/// unchanged.
		/// </summary>
		private void cash_diagram(string type)
		{
			try
			{
				group = "현금";
				Fill_listview();
				where_name = new string[] { "일자", "사원", "", "", "" };
				event_11();
				Setting_where("31000");
				icon = "061";
				Datetime_start.TabIndex = 0;
				Datetime_end.TabIndex = 1;
				Textbox_11.TabIndex = 2;
				Textbox_12.TabIndex = 3;
				Button_1_search.TabIndex = 4;
				if (link)
				{
					fill_cash_price();
					this.type = type.Split(',')[0];
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Walks the whole control tree depth-first. It recurses into every child, including
		/// buttons and labels themselves. Buttons get the system flat style, and so does every
		/// label except the four named ones, which keep their style.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach (Control control in parent.Controls)
				{
				    if (control is Button)
					{
                        ((Button)control).FlatStyle = FlatStyle.System;
				    }
				    else if (control is Label)
					{
					    if (control.Name != "Label_menu")
					    {
					        if (control.Name != "Label_view")
					        {
					            if (control.Name != "Label_help")
					            {
					                if (control.Name != "label1")
					                {
					                    ((Label) control).FlatStyle = FlatStyle.System;
					                }
					            }
					        }
					    }
					}
					style(control);
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Returns false when Dbconn.can_open returns true for this user, group and report
		/// name. In that case the no-permission message has already been shown. If the check
		/// throws, the error is reported and the method returns false.
		/// </summary>
		public bool can_open()
		{
			// A type without a comma is used whole. Otherwise only its first comma part is
			// checked.
			string text = "";
			bool result;
			try
			{
				if (type.Split(',').Length == 1)
				{
					text = type;
				}
				else
				{
					text = type.Split(',')[0];
				}
				if (Dbconn.can_open(id, group, text))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
					result = false;
					return result;
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads an embedded resource named "icons.&lt;icon&gt;.ico", scoped to the form's type, so
		/// icon must already be set by a setup method. Code "070" loads "icons.070.ico". A missing
		/// resource is reported through exception.
		/// </summary>
		private void set_icon()
		{
			try
			{
				base.Icon = new Icon(base.GetType(), "icons." + icon + ".ico");
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// An existing file at the chosen path is deleted first. If it cannot be deleted, for
		/// example because it is open elsewhere, a message is shown and the export stops. If
		/// Connect returns false, nothing is written and no message is shown.
		/// </summary>
		private void excel_out()
		{
			try
			{
				string path = "";
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.OverwritePrompt = true;
				saveFileDialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					path = saveFileDialog.FileName;
					try
					{
						if (File.Exists(path))
						{
							File.Delete(path);
						}
					}
					catch
					{
						MessageBox.Show("현재 저장할 엑셀파일이 사용중입니다.");
						return;
					}
					DBCONN_EXCEL dBCONN_EXCEL = new DBCONN_EXCEL();
					string format = "";
					try
					{
						if (dBCONN_EXCEL.Connect(path))
						{
							// Columns are declared one by one with format "1" for numeric columns.
							// Make_column runs once after all are added, and only then are rows
							// written in list order.
							for (int i = 0; i < Listview.Columns.Count; i++)
							{
								format = "";
								if (is_float(Listview.Columns[i].Text))
								{
									format = "1";
								}
								dBCONN_EXCEL.Add_column1(Listview.Columns[i].Text, format);
							}
							dBCONN_EXCEL.Make_column();
							for (int i = 0; i < Listview.Items.Count; i++)
							{
								dBCONN_EXCEL.Add_data(Listview.Items[i]);
							}
							dBCONN_EXCEL.Close();
							MessageBox.Show("저장되었습니다.\n위치:" + path);
						}
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Finds the first row of the settings table named by type_sub whose item equals the column
		/// header. A viewer of "data" or empty means not numeric. Any other viewer value means
		/// numeric. A missing match, or an error reading viewer, gives false.
		/// </summary>
		private bool is_float(string column_name)
		{
			for (int i = 0; i < ds.Tables[this.type_sub].Rows.Count; i++)
			{
				if (this.ds.Tables[this.type_sub].Rows[i]["item"].ToString() == column_name)
				{
					try
					{
						if (this.ds.Tables[this.type_sub].Rows[i]["viewer"].ToString() == "data" || this.ds.Tables[this.type_sub].Rows[i]["viewer"].ToString() == "")
						{
							return false;
						}
						return true;
					}
					catch
					{
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// check is reallocated on each call, so elements missing from probe.xml leave their slot
		/// null. For each known element the reader advances one node and stores that node's value,
		/// which is the element's text when present.
		/// </summary>
		private void xml_load()
		{
			try
			{
				check = new string[5];
				XmlTextReader xmlTextReader = new XmlTextReader(Application.StartupPath.ToString() + "\\probe.xml");
				// A null resolver keeps the reader from loading external resources referenced by
				// the file.
				xmlTextReader.XmlResolver = null;
				while (xmlTextReader.Read())
				{
					if (xmlTextReader.NodeType == XmlNodeType.Element)
					{
						if (xmlTextReader.Name == "first")
						{
							xmlTextReader.Read();
							check[0] = xmlTextReader.Value;
						}
						if (xmlTextReader.Name == "second")
						{
							xmlTextReader.Read();
							check[1] = xmlTextReader.Value;
						}
						if (xmlTextReader.Name == "third")
						{
							xmlTextReader.Read();
							check[2] = xmlTextReader.Value;
						}
						if (xmlTextReader.Name == "force")
						{
							xmlTextReader.Read();
							check[3] = xmlTextReader.Value;
						}
						if (xmlTextReader.Name == "fifth")
						{
							xmlTextReader.Read();
							check[4] = xmlTextReader.Value;
						}
						if (xmlTextReader.Name == "preview")
						{
							xmlTextReader.Read();
							// preview must be "true" or "false" (any case). Other text makes
							// Convert.ToBoolean throw, which is caught below, and reading stops.
							preview = Convert.ToBoolean(xmlTextReader.Value);
						}
					}
				}
				xmlTextReader.Close();
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// str needs at least five characters, one flag per filter row. '1' shows the row's "검색:"
		/// panel and '2' shows its ":" panel. For row 0, '3' also shows the period panel. Example
		/// "31200": panels 03, 11 and 22 show, num = 6 + 3 × 24 = 78 and where_count = 3. The
		/// search button goes to 60, Panel_atype to 29 and panel1 to 88 high.
		/// </summary>
		public void Setting_where(string str)
		{
			where_count = 0;
			int num = 6;
			type.Substring(0, 2);
			Button_1_search.Top = num;
			string[] names = new string[5];
			char[] flags = str.ToCharArray();
			try
			{
				// Names beginning with "거래" are cut to three characters, so "거래처매출" becomes "거래처".
				// Under the two special type_sub values only the listed names are cut to four
				// characters. Other "거래" names there stay null and label as "검색:" alone.
				for (int i = 0; i < where_name.Length; i++)
				{
					if (where_name[i] != "" && where_name[i].Substring(0, 2) == "거래")
					{
						if (type_sub == "종합전표현황")
						{
							if (where_name[i] == "거래구분")
							{
								names[i] = where_name[i].Substring(0, 4);
							}
							else if (where_name[i] == "거래처입출")
							{
								names[i] = where_name[i].Substring(0, 4);
							}
						}
						else if (type_sub == "세금계산서합계표")
						{
							if (where_name[i] == "거래구분")
							{
								names[i] = where_name[i].Substring(0, 4);
							}
						}
						else
						{
							names[i] = where_name[i].Substring(0, 3);
						}
					}
					else
					{
						names[i] = where_name[i];
					}
				}
				// Each shown row adds 24 pixels and one to where_count. A short flag string or
				// where_name throws here, is reported, and leaves the layout part-set.
				if (flags[0] == '1')
				{
					Label_01.Text = names[0] + "검색:";
					Panel_01.Show();
					num += 24;
					where_count++;
				}
				else if (flags[0] == '2')
				{
					Label_02.Text = names[0] + ":";
					Panel_02.Show();
					num += 24;
					where_count++;
				}
				else if (flags[0] == '3')
				{
					Label_03.Text = "기간검색:";
					Panel_03.Show();
					num += 24;
					where_count++;
				}
				if (flags[1] == '1')
				{
					Label_11.Text = names[1] + "검색:";
					Panel_11.Show();
					num += 24;
					where_count++;
				}
				else if (flags[1] == '2')
				{
					Label_12.Text = names[1] + ":";
					Panel_12.Show();
					num += 24;
					where_count++;
				}
				if (flags[2] == '1')
				{
					Label_21.Text = names[2] + "검색:";
					Panel_21.Show();
					num += 24;
					where_count++;
				}
				else if (flags[2] == '2')
				{
					Label_22.Text = names[2] + ":";
					Panel_22.Show();
					num += 24;
					where_count++;
				}
				if (flags[3] == '1')
				{
					Label_31.Text = names[3] + "검색:";
					Panel_31.Show();
					num += 24;
					where_count++;
				}
				else if (flags[3] == '2')
				{
					Label_32.Text = names[3] + ":";
					Panel_32.Show();
					num += 24;
					where_count++;
				}
				if (flags[4] == '1')
				{
					Label_41.Text = names[4] + "검색:";
					Panel_41.Show();
					num += 24;
					where_count++;
				}
				else if (flags[4] == '2')
				{
					Label_42.Text = names[4] + ":";
					Panel_42.Show();
					num += 24;
					where_count++;
				}
				// Button and panel positions come from the final num, so they must be set after
				// every row has been counted.
				Button_1_search.Top = num - 18;
				Panel_atype.Top = Button_1_search.Top - 31;
				panel1.Height = num + 10;
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Matches the first comma part of type against the name column of the form table. Size and
		/// position are applied from the matching row, and every matching row is applied in turn,
		/// so the last one wins. A state of "MAX" or "MIN" sets the window state. Any other value
		/// leaves it unchanged. A non-numeric size or position throws and is reported through
		/// exception.
		/// </summary>
		private void Setting_form()
		{
			try
			{
				string text = type.Split(',')[0];
				for (int i = 0; i < ds.Tables["form"].Rows.Count; i++)
				{
					if (ds.Tables["form"].Rows[i]["name"].ToString() == text)
					{
						width = Convert.ToInt32(ds.Tables["form"].Rows[i]["width"].ToString());
						height = Convert.ToInt32(ds.Tables["form"].Rows[i]["height"].ToString());
						left = Convert.ToInt32(ds.Tables["form"].Rows[i]["x"].ToString());
						top = Convert.ToInt32(ds.Tables["form"].Rows[i]["y"].ToString());
						base.Width = width;
						base.Height = height;
						base.Left = left;
						base.Top = top;
						if (ds.Tables["form"].Rows[i]["state"].ToString().Trim() == "MAX")
						{
							base.WindowState = FormWindowState.Maximized;
						}
						else if (ds.Tables["form"].Rows[i]["state"].ToString().Trim() == "MIN")
						{
							base.WindowState = FormWindowState.Minimized;
						}
					}
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}
	}
}
