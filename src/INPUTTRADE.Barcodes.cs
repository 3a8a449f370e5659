/*
 * Handles the keyboard and mouse input of a trade-entry form and saves a tax document for the
 * current entry. An employee is picked in one of three ways: from an incremental search list under
 * Textbox_user, from a MULTISEARCH dialog opened with F12, or from a partner's default user.
 * Partner and product barcodes fill the partner fields and then add or merge product lines.
 * new_tax_list_add resolves tax_out and tax_number before it calls save_tax, which copies the
 * dates, totals, partner, admin and line data into one dt_tax row. The handlers share several
 * fields: username and user_num as the committed employee pair, quick_num kept parallel to
 * Listbox_user.Items, office_num where "0" means no partner, and the form_exit flag.
 */
namespace selvalin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class INPUTTRADE : Form
	{
		/// <summary>
		/// Commits the clicked entry. The employee number comes from quick_num at the same index,
		/// because Textbox_user_KeyUp fills quick_num and the list items in one loop and in the
		/// same order.
		/// </summary>
		private void Listbox_user_MouseUp(object sender, MouseEventArgs e)
		{
			if (Listbox_user.SelectedItem != null)
			{
				user_num = quick_num[Listbox_user.SelectedIndex].ToString();
				// Setting username together with the text box is what later lets
				// Textbox_user_Leave tell a committed name from a half-typed one.
				Textbox_user.Text = (username = Listbox_user.SelectedItem.ToString());
				if (Listbox_user.Visible)
				{
					Listbox_user.Visible = false;
				}
				// After the choice is committed, the flow moves straight on to adding a product.
				Button_addproduct_Click(sender, e);
			}
		}

		/// <summary>
		/// Only previews the highlighted name in the text box while the user moves through the
		/// list. username and user_num are left unchanged, so the choice is not committed until
		/// Return or a click.
		/// </summary>
		private void Listbox_user_SelectedValueChanged(object sender, EventArgs e)
		{
			if (Listbox_user.SelectedItem != null)
			{
				Textbox_user.Text = Listbox_user.SelectedItem.ToString();
				Textbox_user.SelectAll();
			}
		}

		/// <summary>
		/// Leaving the box for anything other than the suggestion list drops uncommitted text. If
		/// the text no longer equals username, both the name and the number are reset, and user_num
		/// "0" stands for no employee.
		/// </summary>
		private void Textbox_user_Leave(object sender, EventArgs e)
		{
			if (!Listbox_user.Focused)
			{
				if (Textbox_user.Text != username)
				{
					Textbox_user.Text = (username = "");
					user_num = "0";
				}
				if (Listbox_user.Visible)
				{
					Listbox_user.Visible = false;
				}
			}
		}

		/// <summary>
		/// Key code 229 is Keys.ProcessKey in WinForms, sent while an input method is composing. It
		/// returns early so that partial composition starts no search.
		/// </summary>
		private void Textbox_user_KeyUp(object sender, KeyEventArgs e)
		{
			if ((int)e.KeyCode == 229)
			{
				return;
			}
			if (e.KeyCode == Keys.Up)
			{
				// Up only moves into the list when the list is visible. Down below moves into it
				// even when it is hidden.
				if (Listbox_user.Visible)
				{
					Listbox_user.Focus();
					if (Listbox_user.Items.Count != 0)
					{
						Listbox_user.SelectedItem = Listbox_user.Items[0];
						return;
					}
				}
			}
			else if (e.KeyCode == Keys.Down)
			{
				Listbox_user.Focus();
				if (Listbox_user.Items.Count != 0)
				{
					Listbox_user.SelectedItem = Listbox_user.Items[0];
					return;
				}
			}
			else
			{
				// On Return the highlighted first entry is committed through Listbox_user_KeyUp,
				// which runs its Return branch with the same key arguments. The add-product step
				// then runs whether or not anything was committed.
				if (e.KeyCode == Keys.Return)
				{
					if (Listbox_user.Visible && Listbox_user.SelectedItems.Count != 0 && Listbox_user.SelectedIndices[0] == 0)
					{
						Listbox_user_KeyUp(sender, e);
					}
					Button_addproduct_Click(sender, e);
					return;
				}
				if (e.KeyCode != Keys.F12)
				{
					try
					{
						// Every other key except F12 reruns the search on the current text. The
						// list is cleared first, so each keystroke starts over instead of adding
						// to the old results.
						Listbox_user.Items.Clear();
						if (Textbox_user.Text.Trim() != "")
						{
							// Column 0 of each result row is read as the employee number and
							// column 1 as the displayed name. quick_num is rebuilt at the matching
							// length so that index i in both collections is the same employee.
							DataTable userTable = Dbconn.quick_search_user(Textbox_user.Text);
							if (userTable.Rows.Count != 0)
							{
								quick_num = new int[userTable.Rows.Count];
								for (int i = 0; i < userTable.Rows.Count; i++)
								{
									quick_num[i] = Convert.ToInt32(userTable.Rows[i][0].ToString());
									Listbox_user.Items.Add(userTable.Rows[i][1]);
								}
							}
							// The list is shown even when the query returns no rows, as long as
							// the typed text is not blank.
							Listbox_user.Visible = true;
						}
						else if (Listbox_user.Visible)
						{
							Listbox_user.Visible = false;
						}
					}
					catch (Exception ex)
					{
						exception(ex.ToString());
					}
					return;
				}
				// F12 opens the MULTISEARCH dialog for "사원".
				try
				{
					MULTISEARCH multiSearch;
					// When the sender is a button, the dialog opens with an empty search.
					// Otherwise it starts from the typed text.
					if (sender.GetType().Name == "Button")
					{
						multiSearch = new MULTISEARCH("사원", "", Dbconn);
					}
					else
					{
						multiSearch = new MULTISEARCH("사원", Textbox_user.Text, Dbconn);
					}
					if (Listbox_user.Visible)
					{
						Listbox_user.Visible = false;
					}
					multiSearch.ShowDialog(this);
					// An empty select_num means the dialog was closed without a choice, and then
					// the current employee is kept.
					if (multiSearch.select_num != "")
					{
						username = multiSearch.selectname;
						user_num = multiSearch.select_num;
						Textbox_user.Text = username;
						Textbox_sale_price.Focus();
						form_exit = false;
					}
					Button_addproduct_Click(sender, e);
					return;
				}
				catch (Exception ex2)
				{
					exception(ex2.ToString());
					return;
				}
			}
		}

		/// <summary>
		/// Handles keys inside the suggestion list. Return commits the selected entry using the
		/// same index pairing with quick_num as the mouse handler.
		/// </summary>
		private void Listbox_user_KeyUp(object sender, KeyEventArgs e)
		{
			if (Listbox_user.SelectedItem != null)
			{
				if (e.KeyCode == Keys.Return)
				{
					user_num = quick_num[Listbox_user.SelectedIndex].ToString();
					Textbox_user.Text = (username = Listbox_user.SelectedItem.ToString());
					Listbox_user.Visible = false;
					Textbox_user.Focus();
				}
				else if (e.KeyCode == Keys.Up && Listbox_user.SelectedItem == Listbox_user.Items[0])
				{
					Textbox_user.Focus();
					Textbox_user.SelectAll();
				}
			}
			else
			{
				// With nothing selected, focus moves on to Textbox_office.
				Textbox_office.Focus();
			}
		}

		/// <summary>
		/// Hides the list unless focus went back to Textbox_user, so moving between the two
		/// controls keeps the suggestions open.
		/// </summary>
		private void Listbox_user_Leave(object sender, EventArgs e)
		{
			if (!Textbox_user.Focused)
			{
				Listbox_user.Visible = false;
			}
		}

		/// <summary>
		/// Finds or creates the tax document number for the current entry (keyindex). A result of 0
		/// means none exists yet. A new number is then requested with 1 when type starts with "매입"
		/// and 2 otherwise.
		/// </summary>
		private void new_tax_list_add()
		{
			tax_out = Dbconn.Db_get_tax_num(keyindex);
			if (tax_out == 0)
			{
				if (type.Substring(0, 2) == "매입")
				{
					tax_out = Dbconn.Db_tax_num_input(1);
				}
				else
				{
					tax_out = Dbconn.Db_tax_num_input(2);
				}
			}
			else
			{
				// For an existing document its stored tax_number is loaded. save_tax then reuses
				// it instead of generating a new serial.
				load_office = false;
				tax_number = Dbconn.Db_load_tax_number(tax_out);
			}
			// setting_tax runs before the print check. The row is written only when
			// Db_tax_sum_print_check returns false for tax_out.
			setting_tax();
			if (!Dbconn.Db_tax_sum_print_check(tax_out))
			{
				save_tax();
			}
		}

		/// <summary>
		/// Builds a single dt_tax row and sends it to the database under tax_out. The serial class
		/// is "1" for "매입" types and "2" for all others, matching the codes used in
		/// new_tax_list_add.
		/// </summary>
		private void save_tax()
		{
			try
			{
				string serial = "2";
				if (type.Substring(0, 2) == "매입")
				{
					serial = "1";
				}
				DataRow dr = dt_tax.NewRow();
				int cnt;
				// Every column starts as an empty string, so any field not set below is stored
				// empty rather than null.
				for (cnt = 0; cnt < dt_tax.Columns.Count; cnt++)
				{
					dr[cnt] = "";
				}
				// The "u" format starts with yyyy-MM-dd, so the first 10 characters give the date
				// alone.
				dr["pdate"] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				if (tax_number == "")
				{
					// The first 8 characters are "yyyy-MM-". If the generated serial is not 12
					// characters long, the fallback adds "0001" to that prefix, giving 8 + 4 = 12
					// characters.
					dr["tax_number"] = Dbconn.Db_tax_serial(dateTimePicker1.Value.ToString("u").Substring(0, 8), serial);
					if (dr["tax_number"].ToString().Length != 12)
					{
						dr["tax_number"] = dateTimePicker1.Value.ToString("u").Substring(0, 8) + "0001";
					}
					tax_number = dr["tax_number"].ToString();
				}
				else
				{
					dr["tax_number"] = tax_number;
				}
				dr["write_type"] = 1;
				// pay_type is 1 when Textbox_bnright_price shows exactly "0", and 2 for any other
				// text, including "0.0" or an empty box.
				if (Textbox_bnright_price.Text == "0")
				{
					dr["pay_type"] = 1;
				}
				else
				{
					dr["pay_type"] = 2;
				}
				dr["search_date1"] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				dr["search_date2"] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				dr["search_option1"] = 1;
				dr["search_option2"] = 1;
				// detail_type records the layout chosen below: 0 for the two-line summary used
				// when tax_print is true, and 1 for the four-line layout.
				if (tax_print)
				{
					dr["detail_type"] = 0;
				}
				else
				{
					dr["detail_type"] = 1;
				}
				dr["tax"] = Textbox_baamount.Text;
				dr["tax_option"] = Combobox_bamount.SelectedIndex + 1;
				dr["supply_price"] = decom(Textbox_bsupply_price.Text);
				dr["tax_price"] = decom(Textbox_amount.Text);
				// The total is the supply price plus the tax amount. For example, 10000 supply and
				// 1000 tax give 11000.
				dr["total_price"] = Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString());
				// Errors in this partner and admin block are reported but do not stop the save.
				// The row is still written with whatever fields were filled before the error.
				try
				{
					// Partner fields are copied from fixed positions in the array returned by
					// Db_office_load. With office_num "0" only o_num is stored.
					if (office_num != "0")
					{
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
					else
					{
						dr["o_num"] = office_num;
					}
					DataTable admin_table = Dbconn.Db_load_admin();
					try
					{
						// The issuer fields all come from the first admin row, so an empty admin
						// table raises an error here, which the enclosing catch reports.
						dr["monames"] = admin_table.Rows[0][0];
						dr["moname"] = admin_table.Rows[0][1];
						dr["moserial"] = admin_table.Rows[0][2];
						dr["mooption1"] = admin_table.Rows[0][3];
						dr["mooption2"] = admin_table.Rows[0][4];
						dr["mzipcode"] = admin_table.Rows[0][14];
						dr["moaddress1"] = admin_table.Rows[0][8];
						dr["moaddress2"] = admin_table.Rows[0][9];
					}
					finally
					{
						if (admin_table != null)
						{
							((IDisposable)admin_table).Dispose();
						}
					}
				}
				catch (Exception ex)
				{
					exception(ex.ToString());
				}
				long total_supply = 0L;
				long total_tax = 0L;
				long item_count = 0L;
				if (tax_print)
				{
					if (Listview.Items.Count >= 1)
					{
						dr["month_0"] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
						dr["day_0"] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
						// The description joins sub-items 2, 3 and 4 with spaces and is cut to 58
						// characters.
						dr["product_0"] = Listview.Items[0].SubItems[2].Text + " " + Listview.Items[0].SubItems[3].Text + " " + Listview.Items[0].SubItems[4].Text;
						if (dr["product_0"].ToString().Length > 58)
						{
							dr["product_0"] = dr["product_0"].ToString().Substring(0, 58);
						}
						dr["price_0"] = decom(Listview.Items[0].SubItems[7].Text);
						// Items marked "반품입" or "반품출" have their quantity, supply and tax negated
						// before storage. For example, supply 5000 is stored as -5000.
						if (Listview.Items[0].SubItems[1].Text == "반품입" || Listview.Items[0].SubItems[1].Text == "반품출")
						{
							dr["unit_0"] = decom((Convert.ToDouble(Listview.Items[0].SubItems[6].Text) * -1.0).ToString());
							dr["supply_0"] = decom((Convert.ToDouble(Listview.Items[0].SubItems[8].Text) * -1.0).ToString());
							dr["tax_0"] = decom((Convert.ToDouble(Listview.Items[0].SubItems[9].Text) * -1.0).ToString());
						}
						else
						{
							dr["unit_0"] = decom(Listview.Items[0].SubItems[6].Text);
							dr["supply_0"] = decom(Listview.Items[0].SubItems[8].Text);
							dr["tax_0"] = decom(Listview.Items[0].SubItems[9].Text);
						}
						if (Listview.Items.Count > 1)
						{
							dr["month_1"] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
							dr["day_1"] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
							dr["product_1"] = "외 " + (Listview.Items.Count - 1) + " 품목";
							dr["supply_1"] = Dbconn.ConvertInt64(decom(Textbox_bsupply_price.Text)) - Dbconn.ConvertInt64(dr["supply_0"].ToString());
							dr["tax_1"] = Dbconn.ConvertInt64(decom(Textbox_amount.Text)) - Dbconn.ConvertInt64(dr["tax_0"].ToString());
						}
					}
					// The totals are written again here with the same values as above, so both
					// layout branches end with the same three total fields.
					dr["supply_price"] = decom(Textbox_bsupply_price.Text);
					dr["tax_price"] = decom(Textbox_amount.Text);
					dr["total_price"] = Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString());
				}
				else
				{
					// Exactly four items fit the four lines, so each gets its own line and no
					// summary line is needed.
					if (Listview.Items.Count == 4)
					{
						for (int i = 0; i < Listview.Items.Count; i++)
						{
							dr["month_" + i] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
							dr["day_" + i] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
							dr["product_" + i] = Listview.Items[i].SubItems[2].Text + " " + Listview.Items[i].SubItems[3].Text + " " + Listview.Items[i].SubItems[4].Text;
							if (dr["product_" + i].ToString().Length > 58)
							{
								dr["product_" + i] = dr["product_" + i].ToString().Substring(0, 58);
							}
							dr["price_" + i] = decom(Listview.Items[i].SubItems[7].Text);
							if (Listview.Items[i].SubItems[1].Text == "반품입" || Listview.Items[i].SubItems[1].Text == "반품출")
							{
								dr["unit_" + i] = decom((Convert.ToDouble(Listview.Items[i].SubItems[6].Text) * -1.0).ToString());
								dr["supply_" + i] = decom((Convert.ToDouble(Listview.Items[i].SubItems[8].Text) * -1.0).ToString());
								dr["tax_" + i] = decom((Convert.ToDouble(Listview.Items[i].SubItems[9].Text) * -1.0).ToString());
							}
							else
							{
								dr["unit_" + i] = decom(Listview.Items[i].SubItems[6].Text);
								dr["supply_" + i] = decom(Listview.Items[i].SubItems[8].Text);
								dr["tax_" + i] = decom(Listview.Items[i].SubItems[9].Text);
							}
						}
					}
					else if (Listview.Items.Count != 0)
					{
						// For any other non-zero count, items 0 to 2 get their own lines. Items
						// from index 3 on are only added into running totals, with returned items
						// subtracted.
						for (int j = 0; j < Listview.Items.Count; j++)
						{
							// item_count counts every item so the summary line is written only when more
							// than three exist.
							item_count += 1L;
							if (j < 3)
							{
								dr["month_" + j] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
								dr["day_" + j] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
								dr["product_" + j] = Listview.Items[j].SubItems[2].Text + " " + Listview.Items[j].SubItems[3].Text + " " + Listview.Items[j].SubItems[4].Text;
								if (dr["product_" + j].ToString().Length > 58)
								{
									dr["product_" + j] = dr["product_" + j].ToString().Substring(0, 58);
								}
								dr["price_" + j] = decom(Listview.Items[j].SubItems[7].Text);
								if (Listview.Items[j].SubItems[1].Text == "반품입" || Listview.Items[j].SubItems[1].Text == "반품출")
								{
									dr["unit_" + j] = decom((Convert.ToDouble(Listview.Items[j].SubItems[6].Text) * -1.0).ToString());
									dr["supply_" + j] = decom((Convert.ToDouble(Listview.Items[j].SubItems[8].Text) * -1.0).ToString());
									dr["tax_" + j] = decom((Convert.ToDouble(Listview.Items[j].SubItems[9].Text) * -1.0).ToString());
								}
								else
								{
									dr["unit_" + j] = decom(Listview.Items[j].SubItems[6].Text);
									dr["supply_" + j] = decom(Listview.Items[j].SubItems[8].Text);
									dr["tax_" + j] = decom(Listview.Items[j].SubItems[9].Text);
								}
							}
							else if (Listview.Items[j].SubItems[1].Text == "반품입" || Listview.Items[j].SubItems[1].Text == "반품출")
							{
								total_supply -= Dbconn.ConvertInt64(decom(Listview.Items[j].SubItems[8].Text));
								total_tax -= Dbconn.ConvertInt64(decom(Listview.Items[j].SubItems[9].Text));
							}
							else
							{
								total_supply += Dbconn.ConvertInt64(decom(Listview.Items[j].SubItems[8].Text));
								total_tax += Dbconn.ConvertInt64(decom(Listview.Items[j].SubItems[9].Text));
							}
						}
						if (item_count > 3L)
						{
							dr["month_3"] = dateTimePicker1.Value.ToString("u").Substring(5, 2);
							dr["day_3"] = dateTimePicker1.Value.ToString("u").Substring(8, 2);
							dr["product_3"] = "외 " + (Listview.Items.Count - 3) + " 품목";
							dr["supply_3"] = total_supply;
							dr["tax_3"] = total_tax;
						}
					}
					dr["supply_price"] = decom(Textbox_bsupply_price.Text);
					dr["tax_price"] = decom(Textbox_amount.Text);
					dr["total_price"] = Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString());
				}
				// The row is added to dt_tax before the insert call, and then Db_tax_buysell links
				// keyindex to tax_out.
				dt_tax.Rows.Add(dr);
				Dbconn.Db_tax_insert_new(dt_tax, tax_out);
				Dbconn.Db_tax_buysell(keyindex.ToString(), Convert.ToInt32(tax_out));
			}
			catch (Exception ex2)
			{
				exception(ex2.ToString());
			}
		}

		/// <summary>
		/// keyup_block swallows exactly one key-up event and clears itself. This keeps a key
		/// already handled elsewhere from running the lookup here as well.
		/// </summary>
		private void Textbox_obacode_KeyUp(object sender, KeyEventArgs e)
		{
			if (keyup_block)
			{
				keyup_block = false;
				return;
			}
			try
			{
				string[] officeInfo;
				// The partner user starts as {"0", ""}, so the employee is only replaced when the
				// partner lookup returns a number other than "0".
				string[] officeUser = officeInfo = new string[2] { "0", "" };
				if (e.KeyCode == Keys.Return)
				{
					if (Textbox_obacode.Text.Trim() != "")
					{
						// The lookup is limited by the first two characters of type. The returned
						// array is read as [0] partner number and [1] partner name.
						officeInfo = Dbconn.Db_search_obacode(Textbox_obacode.Text, type.Substring(0, 2));
						officename = officeInfo[1];
						office_num = officeInfo[0];
						Textbox_office.Text = officename;
						Fill_office_data(office_num);
						officeUser = Dbconn.Db_office_user(officeInfo[0]);
						if (officeUser[0] != "0")
						{
							username = officeUser[1];
							user_num = officeUser[0];
							Textbox_user.Text = officeUser[1];
						}
					}
					// The code box is cleared and focus moves on to the product barcode on every
					// Return, even when the code was blank.
					Textbox_obacode.Text = "";
					Textbox_pbacode.Focus();
					form_exit = true;
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Product barcode entry. On Return with a code, a default partner may be applied first.
		/// The product is then looked up, and depending on configuration it opens an ADDPRODUCT
		/// dialog, merges into an existing line, or adds a new line.
		/// </summary>
		private void Textbox_pbacode_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				string priceSetting = "";
				form_exit = true;
				string[] productInfo = new string[10] { "0", "", "", "", "", "", "0", "0", "0", "0" };
				if (e.KeyCode == Keys.Return)
				{
					if (Textbox_pbacode.Text.Trim() != "")
					{
						if (type.Substring(0, 2) == "매출")
						{
							// With no partner chosen yet, the configured default sales partner and
							// its user are applied. Because this happens before the price setting
							// is read, sunit2 is then used rather than sunit1.
							if (office_num == "0" && dt_config.Rows[0]["sofficenum"].ToString() != "0")
							{
								officename = dt_config.Rows[0]["soffice"].ToString();
								office_num = dt_config.Rows[0]["sofficenum"].ToString();
								Textbox_office.Text = officename;
								Fill_office_data(office_num);
								string[] saleOfficeUser = Dbconn.Db_office_user(office_num);
								username = saleOfficeUser[1];
								user_num = saleOfficeUser[0];
								Textbox_user.Text = saleOfficeUser[1];
								form_exit = false;
							}
							// The price column used depends on the configured unit setting for
							// entries with and without a partner. "0", "1" and "2" pick productInfo
							// positions 6, 7 and 8, and anything else picks 9. The price type
							// passed is "1" to "4" accordingly.
							if (office_num == "0")
							{
								priceSetting = dt_config.Rows[0]["sunit1"].ToString();
							}
							else
							{
								priceSetting = dt_config.Rows[0]["sunit2"].ToString();
							}
						}
						else
						{
							if (office_num == "0" && dt_config.Rows[0]["bofficenum"].ToString() != "0")
							{
								officename = dt_config.Rows[0]["boffice"].ToString();
								office_num = dt_config.Rows[0]["bofficenum"].ToString();
								Textbox_office.Text = officename;
								Fill_office_data(office_num);
								string[] buyOfficeUser = Dbconn.Db_office_user(office_num);
								username = buyOfficeUser[1];
								user_num = buyOfficeUser[0];
								Textbox_user.Text = buyOfficeUser[1];
								form_exit = false;
							}
							if (office_num == "0")
							{
								priceSetting = dt_config.Rows[0]["bunit1"].ToString();
							}
							else
							{
								priceSetting = dt_config.Rows[0]["bunit2"].ToString();
							}
						}
						// productInfo[0] of "0" means the barcode did not match, and then no line
						// is added.
						productInfo = Dbconn.Db_search_pbacode(Textbox_pbacode.Text, type.Substring(0, 2), office_num);
						if (productInfo[0] != "0")
						{
							if (type.Substring(0, 2) == "매출")
							{
								// saddproduct "2" opens the ADDPRODUCT dialog, prefilled with the
								// chosen price and price type, so the quantity and details can be
								// edited before adding.
								if (dt_config.Rows[0]["saddproduct"].ToString() == "2")
								{
									Addproduct = new ADDPRODUCT(this, Dbconn, type, lang, show_stock);
									Addproduct.o_num = office_num;
									if (priceSetting == "0")
									{
										Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[6], "1");
									}
									else if (priceSetting == "1")
									{
										Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[7], "2");
									}
									else if (priceSetting == "2")
									{
										Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[8], "3");
									}
									else
									{
										Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[9], "4");
									}
									Addproduct.ShowDialog(this);
								}
								else if (dt_config.Rows[0]["saddproduct"].ToString() == "0")
								{
									int saleMatchIndex = -1;
									for (int i = 0; i < Dt_product.Rows.Count; i++)
									{
										if (Dt_product.Rows[i]["pnum"].ToString() == productInfo[0])
										{
											saleMatchIndex = i;
										}
									}
									if (saleMatchIndex == -1)
									{
										if (priceSetting == "0")
										{
											List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[6], productInfo[5], productInfo[1], "1", "");
										}
										else if (priceSetting == "1")
										{
											List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[7], productInfo[5], productInfo[1], "2", "");
										}
										else if (priceSetting == "2")
										{
											List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[8], productInfo[5], productInfo[1], "3", "");
										}
										else
										{
											List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[9], productInfo[5], productInfo[1], "4", "");
										}
									}
									else
									{
										DataRow saleProductRow = Dt_product.Rows[saleMatchIndex];
										// The existing row's other values, including its stored
										// price and price_type, are passed back unchanged. Only
										// the quantity changes, for example from 2 to 3.
										double saleNewUnit = Convert.ToDouble(saleProductRow["unit"].ToString()) + 1.0;
										List_update(saleProductRow["pnum"].ToString(), saleProductRow["pname"].ToString(), saleProductRow["pstandard"].ToString(), saleProductRow["pdstandard"].ToString(), saleProductRow["sub_type"].ToString(), saleNewUnit.ToString(), saleProductRow["stock_price"].ToString(), saleProductRow["punit"].ToString(), saleMatchIndex, saleProductRow["pcode"].ToString(), saleProductRow["price_type"].ToString(), saleProductRow["memo"].ToString());
									}
								}
								else if (priceSetting == "0")
								{
									List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[6], productInfo[5], productInfo[1], "1", "");
								}
								else if (priceSetting == "1")
								{
									List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[7], productInfo[5], productInfo[1], "2", "");
								}
								else if (priceSetting == "2")
								{
									List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[8], productInfo[5], productInfo[1], "3", "");
								}
								else
								{
									List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[9], productInfo[5], productInfo[1], "4", "");
								}
								form_exit = false;
							}
							else if (dt_config.Rows[0]["baddproduct"].ToString() == "2")
							{
								Addproduct = new ADDPRODUCT(this, Dbconn, type, lang, show_stock);
								Addproduct.o_num = office_num;
								if (priceSetting == "0")
								{
									Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[6], "1");
								}
								else if (priceSetting == "1")
								{
									Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[7], "2");
								}
								else if (priceSetting == "2")
								{
									Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[8], "3");
								}
								else
								{
									Addproduct.Bacode_input(productInfo[2], productInfo[0], productInfo[1], productInfo[9], "4");
								}
								Addproduct.ShowDialog(this);
							}
							else if (dt_config.Rows[0]["baddproduct"].ToString() == "0")
							{
								int buyMatchIndex = -1;
								for (int j = 0; j < Dt_product.Rows.Count; j++)
								{
									if (Dt_product.Rows[j]["pnum"].ToString() == productInfo[0])
									{
										buyMatchIndex = j;
									}
								}
								if (buyMatchIndex == -1)
								{
									if (priceSetting == "0")
									{
										List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[6], productInfo[5], productInfo[1], "1", "");
									}
									else if (priceSetting == "1")
									{
										List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[7], productInfo[5], productInfo[1], "2", "");
									}
									else if (priceSetting == "2")
									{
										List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[8], productInfo[5], productInfo[1], "3", "");
									}
									else
									{
										List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[9], productInfo[5], productInfo[1], "4", "");
									}
								}
								else
								{
									DataRow buyProductRow = Dt_product.Rows[buyMatchIndex];
									double buyNewUnit = Convert.ToDouble(buyProductRow["unit"].ToString()) + 1.0;
									List_update(buyProductRow["pnum"].ToString(), buyProductRow["pname"].ToString(), buyProductRow["pstandard"].ToString(), buyProductRow["pdstandard"].ToString(), buyProductRow["sub_type"].ToString(), buyNewUnit.ToString(), buyProductRow["stock_price"].ToString(), buyProductRow["punit"].ToString(), buyMatchIndex, buyProductRow["pcode"].ToString(), buyProductRow["price_type"].ToString(), buyProductRow["memo"].ToString());
								}
							}
							else if (priceSetting == "0")
							{
								List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[6], productInfo[5], productInfo[1], "1", "");
							}
							else if (priceSetting == "1")
							{
								List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[7], productInfo[5], productInfo[1], "2", "");
							}
							else if (priceSetting == "2")
							{
								List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[8], productInfo[5], productInfo[1], "3", "");
							}
							else
							{
								List_add(productInfo[0], productInfo[2], productInfo[3], productInfo[4], type.Substring(0, 2), "1", productInfo[9], productInfo[5], productInfo[1], "4", "");
							}
						}
						// An empty office_num is normalised to "0" so that later checks for no
						// partner still work.
						if (office_num == "")
						{
							office_num = "0";
						}
						Textbox_pbacode.Text = "";
						Textbox_pbacode.Focus();
						form_exit = true;
					}
					else
					{
						// Return on an empty code moves focus to the date picker.
						dateTimePicker1.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Keyboard shortcuts for the product list: Delete removes lines, Return edits the selected
		/// line and Insert adds a product.
		/// </summary>
		private void Listview_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				Button_remove_Click(sender, e);
			}
			else if (e.KeyCode == Keys.Return)
			{
				Item_product_fix_Click(sender, e);
			}
			else if (e.KeyCode == Keys.Insert)
			{
				Button_addproduct_Click(sender, e);
			}
		}

		/// <summary>
		/// In the account list, typing '.' deletes and Enter ('\r') edits, through the same
		/// handlers as the buttons.
		/// </summary>
		private void Listview_acount_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '.')
			{
				Button_del_Click(sender, e);
			}
			else if (e.KeyChar == '\r')
			{
				Button_fix_Click(sender, e);
			}
		}

		private void Link_relation_Click(object sender, EventArgs e)
		{
			// The menu opens at 12 pixels down from the link's top-left corner, so it appears just
			// under the link.
			Contextmenu_relation.Show(Link_relation, new Point(0, 12));
		}
	}
}
