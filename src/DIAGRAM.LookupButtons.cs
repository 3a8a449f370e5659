/*
 * Fills the report list view from the DataTable dt and handles the lookup buttons that set the
 * filter ranges. Each filter row N has a from box Textbox_N1 and a to box Textbox_N2, stored in
 * data1 slots 2N and 2N+1. Every lookup button opens a MULTISEARCH dialog through Search_button,
 * shows the chosen name in its box and writes a comma-joined code and name string to data1. Menu
 * handlers flip the "visible" or "check" flags in the ds or dsss tables and then refill the list
 * or rerun the search, so Fill_data reads the new flags on its next pass. The event_ methods
 * attach the list box and text box handlers for each pair.
 */
namespace selvalin
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
    public partial class DIAGRAM : Form
    {
        /// <summary>
        /// Works in two passes. The first pass drops rows of dt whose RowError names a summary
        /// entry in dsss that is switched off. The second pass turns each remaining row into a
        /// ListViewItem, keeping only the columns whose Context_view menu item is checked.
        /// BeginUpdate and EndUpdate stop the list from repainting item by item; EndUpdate sits
        /// after the catch, so it also runs when a row throws.
        /// </summary>
        private void Fill_data()
        {
        	// Rows that carry a RowError are drawn with these two colours: grey text (color1) on a
        	// near-white background (color2).
        	Color color1 = Color.FromArgb(132, 130, 132);
        	Color color2 = Color.FromArgb(247, 247, 247);
        	// Counts the columns already written for the current row; the first shown column
        	// becomes the item's Text and later ones become subitems.
        	int nn_2 = 0;
        	Listview.BeginUpdate();
        	try
        	{
        		if (dt!=null)
        		{
        			ListViewItem listViewItem;
        			// Walks backwards so that RemoveAt only shifts rows that have already been
        			// visited; a forward loop would skip the row after each removal.
        			for (int nn = dt.Rows.Count - 1;nn > -1;nn = nn + -1)
        			{
        				// RowError is used here as a key, matched against the "nums" column of the
        				// dsss table for type_sub. Rows with an empty RowError are never removed.
        				if (dt.Rows[nn].RowError.Length > 0 && dsss!=null && dsss.Tables.Contains(this.type_sub))
        				{
        					for (int i = 0;i < dsss.Tables[this.type_sub].Rows.Count;i = i + 1)
        					{
        						// A row is dropped only when the matching dsss entry has visible
        						// "0". The break stops the scan, so each row is removed at most
        						// once.
        						if (dsss.Tables[this.type_sub].Rows[i]["visible"].ToString() == "0" && (string)dsss.Tables[this.type_sub].Rows[i]["nums"] == dt.Rows[nn].RowError)
        						{
        							dt.Rows.RemoveAt(nn);
        							break;
        						}
        					}
        				}
        			}
        			for (int i = 0;i < dt.Rows.Count;i = i + 1)
        			{
        				listViewItem = new ListViewItem();
        				// The Tag holds the row's index in dt after the removals above, not its
        				// original position.
        				listViewItem.Tag = i;
        				// Because of De Morgan, a row is skipped only when type_sub is "매출명세서" or
        				// "매입명세서", its RowError is exactly "5", and item_view.MenuItems[2] is
        				// checked. Every other row is added.
        				if (!(this.type_sub == "매출명세서") && !(this.type_sub == "매입명세서") || !(dt.Rows[i].RowError == "5") || !this.item_view.MenuItems[2].Checked)
        				{
        					for (int j = 0;j < dt.Columns.Count;j = j + 1)
        					{
        						// Column j is matched to Context_view.MenuItems[j] and, further
        						// down, to row j of ds.Tables[type_sub]. The menu and that table
        						// must therefore list the columns in dt's order. A column named
        						// "hidden" is never shown.
        						if (!(dt.Columns[j].ColumnName == "hidden") && this.Context_view.MenuItems[j].Checked)
        						{
        							if (nn_2 == 0)
        							{
        								listViewItem.Text = dt.Rows[i][j].ToString();
        								// For the first column, only the RowError styling applies.
        								// The red checks for negative or low values below run on
        								// subitems only. UseItemStyleForSubItems must be false for
        								// the per-subitem colours to show.
        								if (dt.Rows[i].RowError.Length != 0)
        								{
        									listViewItem.UseItemStyleForSubItems = false;
        									listViewItem.ForeColor = color1;
        									listViewItem.BackColor = color2;
        								}
        							}
        							else if (dt.Rows[i].RowError.Length != 0)
        							{
        								listViewItem.SubItems.Add(dt.Rows[i][j].ToString(), color1, color2, this.Font);
        							}
        							else if (ds.Tables[this.type_sub].Rows[j]["viewer"].ToString() == "unit" && dt.Rows[i][j].ToString().Length > 0 && dt.Rows[i][j].ToString().Substring(0, 1) == "-")
        							{
        								listViewItem.UseItemStyleForSubItems = false;
        								listViewItem.SubItems.Add(dt.Rows[i][j].ToString(), Color.Red, Color.White, this.Font);
        							}
        							else if (!(this.type_sub == "재고현황" && ds.Tables[this.type_sub].Rows[j]["viewer"].ToString() == "units"))
        							{
        								listViewItem.SubItems.Add(dt.Rows[i][j].ToString());
        							}
        							else
        							{
        								try
        								{
        									if (Convert.ToDouble(Dbconn.decom(dt.Rows[i]["remain"].ToString())) < Convert.ToDouble(Dbconn.decom(dt.Rows[i]["pright_unit"].ToString())))
        									{
        										listViewItem.UseItemStyleForSubItems = false;
        										listViewItem.SubItems.Add(dt.Rows[i][j].ToString(), Color.Red, Color.White, this.Font);
        									}
        									else
        									{
        										listViewItem.SubItems.Add(dt.Rows[i][j].ToString());
        									}
        								}
        								catch
        								{
        									// If either value is missing or cannot be converted,
        									// the cell is shown plain instead of stopping the
        									// whole fill.
        									listViewItem.SubItems.Add(dt.Rows[i][j].ToString());
        								}
        							}
        							nn_2 = nn_2 + 1;
        						}
        					}
        					this.Listview.Items.Add(listViewItem);
        					// Resetting the counter makes the next row start again with its first
        					// shown column as Text.
        					nn_2 = 0;
        					listViewItem = null;
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        	this.Listview.EndUpdate();
        }
        /// <summary>
        /// Returns four strings: select_num, selectcode, selectname and selectinto from the dialog.
        /// All four stay "" when the dialog is cancelled, when it throws, or when Main.running is
        /// set (the dialog is then not shown). Callers test array[0] != "" to tell whether a choice
        /// was made.
        /// </summary>
        private string[] Search_button(string type, string text1)
        {
            string[] array;
        	MULTISEARCH multisearch;
        	string[] array2 = new string[4];
        	array2[0] = "";
        	array2[1] = "";
        	array2[2] = "";
        	array2[3] = "";
        	array = array2;
        	if (!Main.running)
        	{
        		try
        		{
        			// type picks what MULTISEARCH looks up, and text1 is passed through as given;
        			// every caller in this class passes "".
        			multisearch = new MULTISEARCH(type, text1, this.Dbconn);
        			multisearch.ShowDialog(this);
        			if (multisearch.DialogResult == DialogResult.OK)
        			{
        				array[0] = multisearch.select_num;
        				array[1] = multisearch.selectcode;
        				array[2] = multisearch.selectname;
        				array[3] = multisearch.selectinto;
        			}
        			// A form shown with ShowDialog is not disposed when it closes, so it is
        			// released here once its selection has been copied out.
        			multisearch.Dispose();
        		}
        		catch (Exception ex)
        		{
        			this.exception(ex.ToString());
        		}
        	}
        	return array;
        }
        /// <summary>
        /// Sets the from value of row 0. If the to value data1[1] is still empty it is filled with
        /// the same choice, so a single pick gives a one-item range. Button_02 mirrors this for the
        /// to side.
        /// </summary>
        private void Button_01_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[0], "");
        		if (array[0] != "")
        		{
        			// For "상품" the box shows name and selectinto, and data1 stores code, name and
        			// selectinto. For example, code "A01", name "Pen" and into "Blue" give the
        			// text "Pen,Blue" and data1[0] "A01,Pen,Blue".
        			if (this.where_name[0] == "상품")
        			{
        				this.Textbox_01.Text = array[2] + "," + array[3];
        				this.data1[0] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[1] == "")
        				{
        					this.Textbox_02.Text = array[2] + "," + array[3];
        					this.data1[1] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_01.Text = array[2];
        				this.data1[0] = array[1] + "," + array[2];
        				if (this.data1[1] == "")
        				{
        					this.Textbox_02.Text = array[2];
        					this.data1[1] = array[1] + "," + array[2];
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the from value of row 1. How it is stored depends on the report type first and on
        /// where_name[1] only after that.
        /// </summary>
        private void Button_11_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[1], "");
        		if (array[0] != "")
        		{
        			// For the "채권채무" report types, only the selected name is shown and stored,
        			// without a code.
        			if (this.type == "채권채무명세서" || this.type == "채권채무현황")
        			{
        				if (array[0] != "" || array[2] != "")
        				{
        					this.Textbox_11.Text = array[2];
        					this.data1[2] = array[2];
        					if (this.data1[3] == "")
        					{
        						this.Textbox_12.Text = array[2];
        						this.data1[3] = array[2];
        					}
        				}
        			}
        			else if (this.type == "은행계좌명세서" || this.type == "은행계좌잔고현황")
        			{
        				// For the bank account types, the box shows name and selectinto, but data1
        				// keeps code and name only.
        				this.Textbox_11.Text = array[2] + "," + array[3];
        				this.data1[2] = array[1] + "," + array[2];
        				if (this.data1[3] == "")
        				{
        					this.Textbox_12.Text = array[2] + "," + array[3];
        					this.data1[3] = array[1] + "," + array[2];
        				}
        			}
        			else if (this.where_name[1] == "상품")
        			{
        				this.Textbox_11.Text = array[2] + "," + array[3];
        				this.data1[2] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[3] == "")
        				{
        					this.Textbox_12.Text = array[2] + "," + array[3];
        					this.data1[3] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_11.Text = array[2];
        				this.data1[2] = array[1] + "," + array[2];
        				if (this.data1[3] == "")
        				{
        					this.Textbox_12.Text = array[2];
        					this.data1[3] = array[1] + "," + array[2];
        				}
        			}
        		}
        		// This check runs even when the dialog was cancelled. For the listed ledger types,
        		// any text already in Textbox_11 enables the search and quick buttons. Nothing
        		// here disables them.
        		if (this.type == "매출처원장_A" || this.type == "매출처원장_B" || this.type == "매입처원장" || this.type == "은행계좌명세서" || this.type == "거래처원장" || this.type == "거래처원장_상세")
        		{
        			if (this.Textbox_11.Text != "")
        			{
        				this.Button_1_search.Enabled = true;
        				this.Button_quick.Enabled = true;
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the from value of row 2. For the "비용수익" types the lookup type carries the combo box
        /// index: where_name[2] "X" with SelectedIndex 2 becomes "X,2".
        /// </summary>
        private void Button_21_Click(object sender, EventArgs e)
        {
        	try
        	{
        		if (this.type == "비용수익명세서" || this.type == "비용수익현황")
        		{
        			string[] array = this.Search_button(this.where_name[2] + "," + this.Combobox_1.SelectedIndex, "");
        			// In that case a choice is accepted when either the number or the name is
        			// non-empty, and only the name is stored in data1[4] and data1[5].
        			if (array[0] != "" || array[2] != "")
        			{
        				this.Textbox_21.Text = array[2];
        				this.data1[4] = array[2];
        				if (this.data1[5] == "")
        				{
        					this.Textbox_22.Text = array[2];
        					this.data1[5] = array[2];
        				}
        			}
        		}
        		else
        		{
        			string[] array = this.Search_button(this.where_name[2], "");
        			if (array[0] != "")
        			{
        				if (this.where_name[2] == "상품")
        				{
        					this.Textbox_21.Text = array[2] + "," + array[3];
        					this.data1[4] = array[1] + "," + array[2] + "," + array[3];
        					if (this.data1[5] == "")
        					{
        						this.Textbox_22.Text = array[2] + "," + array[3];
        						this.data1[5] = array[1] + "," + array[2] + "," + array[3];
        					}
        				}
        				else
        				{
        					this.Textbox_21.Text = array[2];
        					this.data1[4] = array[1] + "," + array[2];
        					if (this.data1[5] == "")
        					{
        						this.Textbox_22.Text = array[2];
        						this.data1[5] = array[1] + "," + array[2];
        					}
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the from value of row 3. For "상품" the box shows only the name, while data1[6] still
        /// stores code, name and selectinto.
        /// </summary>
        private void Button_31_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[3], "");
        		if (array[0] != "")
        		{
        			if (this.where_name[3] == "상품")
        			{
        				this.Textbox_31.Text = array[2];
        				this.data1[6] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[7] == "")
        				{
        					this.Textbox_32.Text = array[2];
        					this.data1[7] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_31.Text = array[2];
        				this.data1[6] = array[1] + "," + array[2];
        				if (this.data1[7] == "")
        				{
        					this.Textbox_32.Text = array[2];
        					this.data1[7] = array[1] + "," + array[2];
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Same as Button_31_Click, for row 4: data1[8] is the from value and data1[9] the to
        /// value.
        /// </summary>
        private void Button_41_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[4], "");
        		if (array[0] != "")
        		{
        			if (this.where_name[4] == "상품")
        			{
        				this.Textbox_41.Text = array[2];
        				this.data1[8] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[9] == "")
        				{
        					this.Textbox_42.Text = array[2];
        					this.data1[9] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_41.Text = array[2];
        				this.data1[8] = array[1] + "," + array[2];
        				if (this.data1[9] == "")
        				{
        					this.Textbox_42.Text = array[2];
        					this.data1[9] = array[1] + "," + array[2];
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the to value of row 0 and copies the choice into the from side when data1[0] is
        /// empty.
        /// </summary>
        private void Button_02_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[0], "");
        		if (array[0] != "")
        		{
        			if (this.where_name[0] == "상품")
        			{
        				this.Textbox_02.Text = array[2] + "," + array[3];
        				this.data1[1] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[0] == "")
        				{
        					this.Textbox_01.Text = array[2] + "," + array[3];
        					this.data1[0] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_02.Text = array[2];
        				this.data1[1] = array[1] + "," + array[2];
        				if (this.data1[0] == "")
        				{
        					this.Textbox_01.Text = array[2];
        					this.data1[0] = array[1] + "," + array[2];
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the to value of row 1 with the same per-type storage as Button_11_Click, filling
        /// the from side when data1[2] is empty.
        /// </summary>
        private void Button_12_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[1], "");
        		if (array[0] != "")
        		{
        			if (this.type == "채권채무명세서" || this.type == "채권채무현황")
        			{
        				if (array[0] != "" || array[2] != "")
        				{
        					this.Textbox_12.Text = array[2];
        					this.data1[3] = array[2];
        					if (this.data1[2] == "")
        					{
        						this.Textbox_11.Text = array[2];
        						this.data1[2] = array[2];
        					}
        				}
        			}
        			else if (this.type == "은행계좌명세서" || this.type == "은행계좌잔고현황")
        			{
        				this.Textbox_12.Text = array[2] + "," + array[3];
        				this.data1[3] = array[1] + "," + array[2];
        				if (this.data1[2] == "")
        				{
        					this.Textbox_11.Text = array[2] + "," + array[3];
        					this.data1[2] = array[1] + "," + array[2];
        				}
        			}
        			else if (this.where_name[1] == "상품")
        			{
        				this.Textbox_12.Text = array[2] + "," + array[3];
        				this.data1[3] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[2] == "")
        				{
        					this.Textbox_11.Text = array[2] + "," + array[3];
        					this.data1[2] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_12.Text = array[2];
        				this.data1[3] = array[1] + "," + array[2];
        				if (this.data1[2] == "")
        				{
        					this.Textbox_11.Text = array[2];
        					this.data1[2] = array[1] + "," + array[2];
        				}
        			}
        		}
        		// For the listed ledger types, text in Textbox_12 enables the search buttons here,
        		// checked the same way as Textbox_11 in Button_11_Click.
        		if (this.type == "매출처원장_A" || this.type == "매출처원장_B" || this.type == "매입처원장" || this.type == "은행계좌명세서" || this.type == "거래처원장" || this.type == "거래처원장_상세")
        		{
        			if (this.Textbox_12.Text != "")
        			{
        				this.Button_1_search.Enabled = true;
        				this.Button_quick.Enabled = true;
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the to value of row 2. Both the "채권채무" and the "비용수익" branches store code and name
        /// in data1[5] and accept a choice with either a number or a name.
        /// </summary>
        private void Button_22_Click(object sender, EventArgs e)
        {
        	try
        	{
        		if (this.type == "채권채무명세서" || this.type == "채권채무현황")
        		{
        			string[] array = this.Search_button(this.where_name[2], "");
        			if (array[0] != "" || array[2] != "")
        			{
        				this.Textbox_22.Text = array[2];
        				this.data1[5] = array[1] + "," + array[2];
        				if (this.data1[4] == "")
        				{
        					this.Textbox_21.Text = array[2];
        					this.data1[4] = array[1] + "," + array[2];
        				}
        			}
        		}
        		else if (this.type == "비용수익명세서" || this.type == "비용수익현황")
        		{
        			// The combo box index is appended to the lookup type, as in Button_21_Click.
        			string[] array = this.Search_button(this.where_name[2] + "," + this.Combobox_1.SelectedIndex, "");
        			if (array[0] != "" || array[2] != "")
        			{
        				this.Textbox_22.Text = array[2];
        				this.data1[5] = array[1] + "," + array[2];
        				if (this.data1[4] == "")
        				{
        					this.Textbox_21.Text = array[2];
        					this.data1[4] = array[1] + "," + array[2];
        				}
        			}
        		}
        		else
        		{
        			string[] array = this.Search_button(this.where_name[2], "");
        			if (array[0] != "")
        			{
        				if (this.where_name[2] == "상품")
        				{
        					this.Textbox_22.Text = array[2];
        					this.data1[5] = array[1] + "," + array[2] + "," + array[3];
        					if (this.data1[4] == "")
        					{
        						this.Textbox_21.Text = array[2];
        						this.data1[4] = array[1] + "," + array[2] + "," + array[3];
        					}
        				}
        				else
        				{
        					this.Textbox_22.Text = array[2];
        					this.data1[5] = array[1] + "," + array[2];
        					if (this.data1[4] == "")
        					{
        						this.Textbox_21.Text = array[2];
        						this.data1[4] = array[1] + "," + array[2];
        					}
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the to value of row 3. In the "상품" case only the name is shown, but three parts are
        /// stored.
        /// </summary>
        private void Button_32_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[3], "");
        		if (array[0] != "")
        		{
        			if (this.where_name[3] == "상품")
        			{
        				this.Textbox_32.Text = array[2];
        				this.data1[7] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[6] == "")
        				{
        					this.Textbox_31.Text = array[2];
        					this.data1[6] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_32.Text = array[2];
        				this.data1[7] = array[1] + "," + array[2];
        				if (this.data1[6] == "")
        				{
        					this.Textbox_31.Text = array[2];
        					this.data1[6] = array[1] + "," + array[2];
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Sets the to value of row 4 and fills data1[8] and Textbox_41 when the from side is
        /// empty.
        /// </summary>
        private void Button_42_Click(object sender, EventArgs e)
        {
        	try
        	{
        		string[] array = this.Search_button(this.where_name[4], "");
        		if (array[0] != "")
        		{
        			if (this.where_name[4] == "상품")
        			{
        				this.Textbox_42.Text = array[2];
        				this.data1[9] = array[1] + "," + array[2] + "," + array[3];
        				if (this.data1[8] == "")
        				{
        					this.Textbox_41.Text = array[2];
        					this.data1[8] = array[1] + "," + array[2] + "," + array[3];
        				}
        			}
        			else
        			{
        				this.Textbox_42.Text = array[2];
        				this.data1[9] = array[1] + "," + array[2];
        				if (this.data1[8] == "")
        				{
        					this.Textbox_41.Text = array[2];
        					this.data1[8] = array[1] + "," + array[2];
        				}
        			}
        		}
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Toggles one column of the list view. The clicked menu item's Text is matched to the
        /// "item" column of ds.Tables[type_sub]; the first match has its Checked flag and "visible"
        /// value ("1" or "0") flipped together. The list is refilled even when no row matches.
        /// </summary>
        private void showitem_Click(object sender, EventArgs e)
        {
        	try
        	{
        		MenuItem menuItem = (MenuItem)sender;
        		for (int i = 0; i < ds.Tables[this.type_sub].Rows.Count; i = i + 1)
        		{
        			if (ds.Tables[this.type_sub].Rows[i]["item"].ToString() == menuItem.Text)
        			{
        				if (menuItem.Checked)
        				{
        					menuItem.Checked = false;
        					ds.Tables[this.type_sub].Rows[i]["visible"] = "0";
        					break;
        				}
        				menuItem.Checked = true;
        				ds.Tables[this.type_sub].Rows[i]["visible"] = "1";
        				break;
        			}
        		}
        		this.Fill_listview();
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Same toggle, but on the dsss summary table. It then reruns the search, so Fill_data
        /// removes or keeps the rows whose RowError matches that entry's "nums".
        /// </summary>
        private void showitem_sum_Click(object sender, EventArgs e)
        {
        	try
        	{
        		MenuItem menuItem = (MenuItem)sender;
        		for (int i = 0; i < dsss.Tables[this.type_sub].Rows.Count; i = i + 1)
        		{
        			if (dsss.Tables[this.type_sub].Rows[i]["item"].ToString() == menuItem.Text)
        			{
        				if (menuItem.Checked)
        				{
        					menuItem.Checked = false;
        					dsss.Tables[this.type_sub].Rows[i]["visible"] = "0";
        					break;
        				}
        				menuItem.Checked = true;
        				dsss.Tables[this.type_sub].Rows[i]["visible"] = "1";
        				break;
        			}
        		}
        		this.Button_1_search_Click(new object(), new EventArgs());
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// The loop body always breaks on its first pass, so only row 0 of dsss.Tables[type_sub]
        /// has its "check" flipped. When that table has no rows, the menu item is not toggled, but
        /// the search still reruns.
        /// </summary>
        private void showitem_check_Click(object sender, EventArgs e)
        {
        	try
        	{
        		MenuItem menuItem = (MenuItem)sender;
        		for (int i = 0; i < dsss.Tables[this.type_sub].Rows.Count; i = i + 1)
        		{
        			if (menuItem.Checked)
        			{
        				menuItem.Checked = false;
        				dsss.Tables[this.type_sub].Rows[i]["check"] = "0";
        				break;
        			}
        			menuItem.Checked = true;
        			dsss.Tables[this.type_sub].Rows[i]["check"] = "1";
        			break;
        		}
        		this.Button_1_search_Click(new object(), new EventArgs());
        	}
        	catch (Exception ex)
        	{
        		this.exception(ex.ToString());
        	}
        }
        /// <summary>
        /// Attaches the key, selection, mouse and leave handlers for the row 0 list boxes and text
        /// boxes. Calling it twice would subscribe every handler a second time, so each event would
        /// run twice.
        /// </summary>
        private void event_01()
        {
        	this.Listbox_01.KeyUp += new KeyEventHandler(this.Listbox_01_KeyUp);
        	this.Listbox_01.SelectedValueChanged += new EventHandler(this.Listbox_01_SelectedValueChanged);
        	this.Listbox_01.MouseUp += new MouseEventHandler(this.Listbox_01_MouseUp);
        	this.Listbox_01.Leave += new EventHandler(this.Listbox_01_Leave);
        	this.Textbox_01.Leave += new EventHandler(this.Textbox_01_Leave);
        	this.Listbox_02.KeyUp += new KeyEventHandler(this.Listbox_02_KeyUp);
        	this.Listbox_02.SelectedValueChanged += new EventHandler(this.Listbox_02_SelectedValueChanged);
        	this.Listbox_02.MouseUp += new MouseEventHandler(this.Listbox_02_MouseUp);
        	this.Listbox_02.Leave += new EventHandler(this.Listbox_02_Leave);
        	this.Textbox_02.Leave += new EventHandler(this.Textbox_02_Leave);
        }
        /// <summary>
        /// Same wiring for the row 1 pair (Listbox_11/12 and Textbox_11/12).
        /// </summary>
        private void event_11()
        {
        	this.Listbox_11.KeyUp += new KeyEventHandler(this.Listbox_11_KeyUp);
        	this.Listbox_11.SelectedValueChanged += new EventHandler(this.Listbox_11_SelectedValueChanged);
        	this.Listbox_11.MouseUp += new MouseEventHandler(this.Listbox_11_MouseUp);
        	this.Listbox_11.Leave += new EventHandler(this.Listbox_11_Leave);
        	this.Textbox_11.Leave += new EventHandler(this.Textbox_11_Leave);
        	this.Listbox_12.KeyUp += new KeyEventHandler(this.Listbox_12_KeyUp);
        	this.Listbox_12.SelectedValueChanged += new EventHandler(this.Listbox_12_SelectedValueChanged);
        	this.Listbox_12.MouseUp += new MouseEventHandler(this.Listbox_12_MouseUp);
        	this.Listbox_12.Leave += new EventHandler(this.Listbox_12_Leave);
        	this.Textbox_12.Leave += new EventHandler(this.Textbox_12_Leave);
        }
        /// <summary>
        /// Same wiring for the row 2 pair.
        /// </summary>
        private void event_21()
        {
        	this.Listbox_21.KeyUp += new KeyEventHandler(this.Listbox_21_KeyUp);
        	this.Listbox_21.SelectedValueChanged += new EventHandler(this.Listbox_21_SelectedValueChanged);
        	this.Listbox_21.MouseUp += new MouseEventHandler(this.Listbox_21_MouseUp);
        	this.Listbox_21.Leave += new EventHandler(this.Listbox_21_Leave);
        	this.Textbox_21.Leave += new EventHandler(this.Textbox_21_Leave);
        	this.Listbox_22.KeyUp += new KeyEventHandler(this.Listbox_22_KeyUp);
        	this.Listbox_22.SelectedValueChanged += new EventHandler(this.Listbox_22_SelectedValueChanged);
        	this.Listbox_22.MouseUp += new MouseEventHandler(this.Listbox_22_MouseUp);
        	this.Listbox_22.Leave += new EventHandler(this.Listbox_22_Leave);
        	this.Textbox_22.Leave += new EventHandler(this.Textbox_22_Leave);
        }
        /// <summary>
        /// Same wiring for the row 3 pair.
        /// </summary>
        private void event_31()
        {
        	this.Listbox_31.KeyUp += new KeyEventHandler(this.Listbox_31_KeyUp);
        	this.Listbox_31.SelectedValueChanged += new EventHandler(this.Listbox_31_SelectedValueChanged);
        	this.Listbox_31.MouseUp += new MouseEventHandler(this.Listbox_31_MouseUp);
        	this.Listbox_31.Leave += new EventHandler(this.Listbox_31_Leave);
        	this.Textbox_31.Leave += new EventHandler(this.Textbox_31_Leave);
        	this.Listbox_32.KeyUp += new KeyEventHandler(this.Listbox_32_KeyUp);
        	this.Listbox_32.SelectedValueChanged += new EventHandler(this.Listbox_32_SelectedValueChanged);
        	this.Listbox_32.MouseUp += new MouseEventHandler(this.Listbox_32_MouseUp);
        	this.Listbox_32.Leave += new EventHandler(this.Listbox_32_Leave);
        	this.Textbox_32.Leave += new EventHandler(this.Textbox_32_Leave);
        }
        /// <summary>
        /// Same wiring for the row 4 pair.
        /// </summary>
        private void event_41()
        {
        	this.Listbox_41.KeyUp += new KeyEventHandler(this.Listbox_41_KeyUp);
        	this.Listbox_41.SelectedValueChanged += new EventHandler(this.Listbox_41_SelectedValueChanged);
        	this.Listbox_41.MouseUp += new MouseEventHandler(this.Listbox_41_MouseUp);
        	this.Listbox_41.Leave += new EventHandler(this.Listbox_41_Leave);
        	this.Textbox_41.Leave += new EventHandler(this.Textbox_41_Leave);
        	this.Listbox_42.KeyUp += new KeyEventHandler(this.Listbox_42_KeyUp);
        	this.Listbox_42.SelectedValueChanged += new EventHandler(this.Listbox_42_SelectedValueChanged);
        	this.Listbox_42.MouseUp += new MouseEventHandler(this.Listbox_42_MouseUp);
        	this.Listbox_42.Leave += new EventHandler(this.Listbox_42_Leave);
        	this.Textbox_42.Leave += new EventHandler(this.Textbox_42_Leave);
        }		
        /// <summary>
        /// Clearing the from box of row 0, including leaving only spaces, also clears its stored
        /// value data1[0]. Any other edit leaves data1 unchanged, so typed text alone does not
        /// replace a looked-up value.
        /// </summary>
        private void Textbox_0_TextChanged(object sender, EventArgs e)
        {
        	if (this.Textbox_01.Text.Trim() == "")
        	{
        		this.data1[0] = "";
        	}
        }
        /// <summary>
        /// Same rule for row 1: an empty Textbox_11 clears data1[2].
        /// </summary>
        private void Textbox_1_TextChanged(object sender, EventArgs e)
        {
        	if (this.Textbox_11.Text.Trim() == "")
        	{
        		this.data1[2] = "";
        	}
        }
        /// <summary>
        /// Same rule for row 2: an empty Textbox_21 clears data1[4].
        /// </summary>
        private void Textbox_2_TextChanged(object sender, EventArgs e)
        {
        	if (this.Textbox_21.Text.Trim() == "")
        	{
        		this.data1[4] = "";
        	}
        }
    }
}
