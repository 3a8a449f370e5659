/*
 * Runs keyboard and mouse type-ahead pickers on the DIAGRAM form, one per condition row. Each row
 * has a typing textbox (x1), a suggestion listbox and a partner textbox (x2). Typing in an x1
 * textbox runs a Dbconn quick search chosen by that row's where_name entry. The search fills the
 * listbox and the form-wide quick_num, quick_code and quick_name arrays, whose indexes line up
 * with the list items, and then shows the list. Picking an item with Enter or the mouse writes
 * "code,text" (or the bare name for the group kinds) into the row's first data1 slot, and into the
 * second slot and the partner textbox too while that slot is still empty. The Leave handlers hide
 * a list once focus is on neither it nor its textbox, and the #define makes the TRACE symbol
 * defined for this file.
 */
#define TRACE

using System;
using System.Windows.Forms;
using System.Data;
using System.Management;
using AxSHDocVw;

using mshtml;
using MySql.Data.MySqlClient;

namespace selvalin
{
	public partial class DIAGRAM : System.Windows.Forms.Form
	{
        /// <summary>
        /// Key handler for the row-1 typing box, keyed on where_name[1]. Up and Down move into the
        /// suggestion list, F12 hides it and runs Button_11_Click, and Enter closes it and moves to
        /// Textbox_12. Any other key reruns the search with the current text. For a where_name[1]
        /// outside the listed kinds, only Enter does anything, and it is forwarded to
        /// Button_11_Click.
        /// </summary>
        private void Textbox_11_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // WinForms reports keystrokes taken by an input method editor as ProcessKey, so
            // returning here keeps a character that is still being composed from starting a
            // search.
            if (e.KeyCode == Keys.ProcessKey) { return; }
            try
            {
                // The "거래" test looks only at the first two characters, so any where_name[1] with
                // that prefix qualifies. The equality tests before it short-circuit, but a null or
                // one-character value that matches neither makes Substring throw, and the outer
                // catch passes that to exception.
                if (where_name[1] == "상품" || where_name[1] == "사원" || where_name[1].Substring(0, 2) == "거래" || where_name[1] == "카드" || where_name[1] == "계좌" || where_name[1] == "채권채무그룹")
                {
                    // Up enters the list only when it is already showing, while Down below focuses
                    // it even when hidden. Both preselect the first item, and only if the list has
                    // items, so an empty list gets focus with no selection.
                    if (e.KeyCode == Keys.Up)
                    {
                        if (this.Listbox_11.Visible == true)
                        {
                            this.Listbox_11.Focus();
                            if (this.Listbox_11.Items.Count != 0)
                            {
                                this.Listbox_11.SelectedItem = this.Listbox_11.Items[0];
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        this.Listbox_11.Focus();
                        if (this.Listbox_11.Items.Count != 0)
                        {
                            this.Listbox_11.SelectedItem = this.Listbox_11.Items[0];
                        }
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        try
                        {
                            if (this.Listbox_11.Visible == true)
                            {
                                this.Listbox_11.Visible = false;
                            }
                            // Button_11_Click is called directly with a throwaway sender and empty
                            // EventArgs, so nothing it could read from either argument carries
                            // information on this path.
                            this.Button_11_Click(new object(), new System.EventArgs());
                            // Only for the listed type values, and only when Textbox_11 is
                            // non-empty after the button handler has run, are Button_1_search and
                            // Button_quick switched on. In every other case their Enabled state is
                            // left as it was.
                            if (type == "매출처원장_A" || type == "매출처원장_B"||type=="매입처원장"||type=="은행계좌명세서")
                            {
                                if (this.Textbox_11.Text != "")
                                {
                                    this.Button_1_search.Enabled = true;
                                    this.Button_quick.Enabled = true;
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            exception(ee.ToString());
                        }
                    }
                    else if (e.KeyCode == Keys.Enter)
                    {
                        // Enter here accepts the typed text without picking from the list. data1
                        // is not touched; the list is hidden and focus moves on to Textbox_12.
                        this.Listbox_11.Visible = false;
                        this.Textbox_12.Focus();
                    }
                    else
                    {
                        try
                        {
                            // Clearing first drops suggestions from an earlier query. A blank or
                            // whitespace-only entry then takes the else branch and just hides the
                            // list.
                            this.Listbox_11.Items.Clear();
                            if (this.Textbox_11.Text.Trim() != "")
                            {
                                // This placeholder table is always replaced, because each kind
                                // accepted by the outer test has its own branch below.
                                DataTable dt = new DataTable("aaa");

                                if (where_name[1] == "상품")
                                {
                                    dt = Dbconn.quick_search_product_1(Textbox_11.Text);
                                }
                                else if (where_name[1] == "사원")
                                {
                                    dt = Dbconn.quick_search_user(Textbox_11.Text);
                                }
                                else if (where_name[1].Substring(0, 2) == "거래")
                                {
                                    // For the "거래" kinds, the two characters at index 3 of
                                    // where_name[1] become quick_search_office's second argument.
                                    // The prefix test checked only indexes 0 and 1, so index 2 is
                                    // never examined, and a value shorter than five characters
                                    // makes this Substring throw.
                                    dt = Dbconn.quick_search_office(Textbox_11.Text, where_name[1].Substring(3, 2));
                                }
                                else if (where_name[1] == "카드")
                                {
                                    dt = Dbconn.quick_search_card(Textbox_11.Text);
                                }
                                else if (where_name[1] == "계좌")
                                {
                                    dt = Dbconn.quick_search_bank(Textbox_11.Text);
                                }
                                else if (where_name[1] == "채권채무그룹")
                                {
                                    dt = Dbconn.quick_search_igname(Textbox_11.Text);
                                }

                                // With zero rows the arrays keep their old contents. Nothing
                                // indexes them, though, because the cleared list has no items.
                                if (dt.Rows.Count != 0)
                                {
                                    // The arrays are sized to the row count so that list item i
                                    // and quick_code[i] (plus quick_num[i] or quick_name[i])
                                    // describe the same row. The pick handlers rely on this by
                                    // indexing with SelectedIndex. These are form fields shared by
                                    // every row, so they hold whichever row searched last.
                                    this.quick_num = new int[dt.Rows.Count];
                                    this.quick_code = new string[dt.Rows.Count];
                                    this.quick_name = new string[dt.Rows.Count];
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // For "채권채무그룹", column 0 is kept as text in quick_name.
                                        // For every other kind it must parse as Int32; a value
                                        // that doesn't makes Convert.ToInt32 throw, which leaves
                                        // the list partly filled and skips the Visible line.
                                        if (where_name[1] == "채권채무그룹")
                                        {
                                            this.quick_name[i] = dt.Rows[i][0].ToString();
                                        }
                                        else
                                        {
                                            this.quick_num[i] = Convert.ToInt32(dt.Rows[i][0].ToString());
                                        }
                                        // Every kind's result must carry a "code" column. That
                                        // code is what the pick handlers in this file place before
                                        // the chosen text.
                                        this.quick_code[i] = dt.Rows[i]["code"].ToString();
                                        if (where_name[1] == "상품")
                                        {
                                            // A product row with name A, pstandard B and
                                            // pdstandard C is listed as "A,B,C". Because a pick
                                            // stores the code before this text, the value becomes
                                            // "code,A,B,C".
                                            this.Listbox_11.Items.Add(dt.Rows[i]["name"] + "," + dt.Rows[i]["pstandard"] + "," + dt.Rows[i]["pdstandard"]);
                                        }
                                        else
                                        {
                                            this.Listbox_11.Items.Add(dt.Rows[i]["name"]);
                                        }
                                    }
                                }
                                    // The list is shown after any non-blank search, even one that
                                    // returned no rows, so an empty dropdown appears when nothing
                                    // matches.
                                    this.Listbox_11.Visible = true;
                            }
                            else
                            {
                                if (this.Listbox_11.Visible == true)
                                {
                                    this.Listbox_11.Visible = false;
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            exception(ee.ToString());
                        }
                    }
                }
                else
                {
                    // Kinds without a quick search skip the list entirely. Enter forwards the
                    // original sender and key arguments to Button_11_Click.
                    if (e.KeyCode == Keys.Enter)
                    {
                        this.Button_11_Click(sender, e);
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        /// <summary>
        /// Mouse pick in the row-2 list. It needs both items and a selection because quick_code or
        /// quick_name is indexed by SelectedIndex. The entry goes into data1[4], and also into
        /// data1[5] and Textbox_22 when data1[5] was still empty, so a single pick fills both
        /// slots. Focus then returns to Textbox_21.
        /// </summary>
        private void Listbox_21_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Listbox_21.Items.Count != 0 && Listbox_21.SelectedItems.Count != 0)
            {
                // end_empty is read before data1[5] may be filled below. Testing data1[5] after
                // that point would always find it filled, so the Textbox_22 copy would never run.
                bool end_empty = data1[5] == "";
                // For "비용수익그룹", the stored value is the column-0 text kept in quick_name, with no
                // code in front. Other kinds store code, comma, display text: code 1001 with item
                // "Pen" gives "1001,Pen".
                if (where_name[2] == "비용수익그룹")
                {
                    data1[4] = quick_name[Listbox_21.SelectedIndex].ToString();
                    if (data1[5] == "")
                    {
                        data1[5] = quick_name[Listbox_21.SelectedIndex].ToString();
                    }
                }
                else
                {
                    data1[4] = quick_code[Listbox_21.SelectedIndex] + "," + Listbox_21.SelectedItem.ToString();
                    if (data1[5] == "")
                    {
                        data1[5] = quick_code[Listbox_21.SelectedIndex] + "," + Listbox_21.SelectedItem.ToString();
                    }
                }
                // The textbox shows only the display text; the code is held only in data1.
                Textbox_21.Text = Listbox_21.SelectedItem.ToString();
                if (end_empty)
                {
                    Textbox_22.Text = Listbox_21.SelectedItem.ToString();
                    
                }
                if (Listbox_21.Visible == true)
                {
                    Listbox_21.Visible = false;
                }
                // Focus goes back to Textbox_21, whereas the Enter path in Listbox_21_KeyUp moves
                // on to Textbox_22.
                Textbox_21.Focus();
            }
        }

        /// <summary>
        /// Fires whenever the selection moves, including when the textbox handler preselects the
        /// first item, so Textbox_21 previews the highlighted entry. data1 is not changed until
        /// Enter or a mouse pick. Setting Text raises no KeyUp on the textbox, so no new search
        /// starts.
        /// </summary>
        private void Listbox_21_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.Listbox_21.SelectedIndex != -1)
            {
                Textbox_21.Text = Listbox_21.SelectedItem.ToString();
                this.Textbox_21.SelectAll();
            }
        }
        /// <summary>
        /// Keyboard handling inside the row-2 list. Enter commits the same way as the mouse pick
        /// but moves focus to Textbox_22. Up on the first item returns to Textbox_21 with its text
        /// selected. With no selection, any key sends focus back and hides the list.
        /// </summary>
        private void Listbox_21_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_21.SelectedIndex != -1)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    if (this.Listbox_21.SelectedItems.Count != 0)
                    {
                        // Snapshot taken before data1[5] is written, for the same reason as in
                        // Listbox_21_MouseUp.
                        bool end_empty = data1[5] == "";
                        if (where_name[2] == "비용수익그룹")
                        {
                            data1[4] = quick_name[Listbox_21.SelectedIndex].ToString();
                            if (data1[5] == "")
                            {
                                data1[5] = quick_name[Listbox_21.SelectedIndex].ToString();
                            }
                        }
                        else
                        {
                            data1[4] = quick_code[Listbox_21.SelectedIndex] + "," + Listbox_21.SelectedItem.ToString();
                            if (data1[5] == "")
                            {
                                data1[5] = quick_code[Listbox_21.SelectedIndex] + "," + Listbox_21.SelectedItem.ToString();
                            }
                        }
                        Textbox_21.Text = Listbox_21.SelectedItem.ToString();
                        if (end_empty)
                        {
                            Textbox_22.Text = Listbox_21.SelectedItem.ToString();
                        }
                        this.Listbox_21.Visible = false;
                        Textbox_22.Focus();
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // KeyUp arrives after the list has already moved its selection, so pressing Up
                    // on the second item lands on the first and also returns to the textbox.
                    if (Listbox_21.SelectedItem == Listbox_21.Items[0])
                    {
                        this.Textbox_21.Focus();
                        this.Textbox_21.SelectAll();
                    }
                }
            }
            else
            {
                this.Textbox_21.Focus();
                this.Listbox_21.Visible = false;
            }
        }
        /// <summary>
        /// Hides the list when it loses focus and Textbox_21 is not the focused control.
        /// </summary>
        private void Listbox_21_Leave(object sender, System.EventArgs e)
        {
            if (this.Textbox_21.Focused == false)
            {
                this.Listbox_21.Visible = false;
            }
        }
        /// <summary>
        /// Leaving Textbox_21 hides the list unless the list itself reports focus.
        /// </summary>
        private void Textbox_21_Leave(object sender, System.EventArgs e)
        {
            if (this.Listbox_21.Focused == false)
            {
                if (Listbox_21.Visible == true)
                {
                    Listbox_21.Visible = false;
                }
            }
        }
        /// <summary>
        /// Row-2 counterpart of Textbox_11_KeyUp, driven by where_name[2] and feeding Listbox_21
        /// and Textbox_22. It differs in three ways: the "거래처" test checks three characters,
        /// "비용수익그룹" searches through quick_search_expense, and F12 only hides the list and calls
        /// Button_21_Click.
        /// </summary>
        private void Textbox_21_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ProcessKey) { return; }
            try
            {
                // As in row 1, a null where_name[2], or one under three characters that is not
                // "상품" or "사원", makes Substring throw into the outer catch.
                if (where_name[2] == "상품" || where_name[2] == "사원" || where_name[2].Substring(0, 3) == "거래처" || where_name[2] == "비용수익그룹")
                {
                    if (e.KeyCode == Keys.Up)
                    {
                        if (this.Listbox_21.Visible == true)
                        {
                            this.Listbox_21.Focus();
                            if (this.Listbox_21.Items.Count != 0)
                            {
                                this.Listbox_21.SelectedItem = this.Listbox_21.Items[0];
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        this.Listbox_21.Focus();
                        if (this.Listbox_21.Items.Count != 0)
                        {
                            this.Listbox_21.SelectedItem = this.Listbox_21.Items[0];
                        }
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        try
                        {
                            if (this.Listbox_21.Visible == true)
                            {
                                this.Listbox_21.Visible = false;
                            }
                            this.Button_21_Click(new object(), new System.EventArgs());
                        }
                        catch (Exception ee)
                        {
                            exception(ee.ToString());
                        }
                    }
                    else if (e.KeyCode == Keys.Enter)
                    {
                        this.Listbox_21.Visible = false;
                        this.Textbox_22.Focus();
                    }
                    else
                    {
                        try
                        {
                            this.Listbox_21.Items.Clear();
                            if (this.Textbox_21.Text.Trim() != "")
                            {
                                DataTable dt = new DataTable("aaa");

                                if (where_name[2] == "상품")
                                {
                                    dt = Dbconn.quick_search_product_1(Textbox_21.Text);
                                }
                                else if (where_name[2] == "사원")
                                {
                                    dt = Dbconn.quick_search_user(Textbox_21.Text);
                                }
                                else if (where_name[2].Substring(0, 3) == "거래처")
                                {
                                    // where_name[2] needs at least five characters on this branch:
                                    // three for the prefix and two taken from index 3 for the
                                    // office search.
                                    dt = Dbconn.quick_search_office(Textbox_21.Text, where_name[2].Substring(3, 2));
                                }
                                else if (where_name[2] == "비용수익그룹")
                                {
                                    // Combobox_2's selected index is passed as the second search
                                    // argument; it is -1 when nothing is selected.
                                    dt = Dbconn.quick_search_expense(Textbox_21.Text, Combobox_2.SelectedIndex);
                                }
                                if (dt.Rows.Count != 0)
                                {
                                    this.quick_num = new int[dt.Rows.Count];
                                    this.quick_code = new string[dt.Rows.Count];
                                    this.quick_name = new string[dt.Rows.Count];
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // Expense groups keep column 0 as text in quick_name,
                                        // which is the array the row-2 pick handlers read for this
                                        // kind.
                                        if (where_name[2] == "비용수익그룹")
                                        {
                                            this.quick_name[i] = dt.Rows[i][0].ToString();
                                        }
                                        else
                                        {
                                            this.quick_num[i] = Convert.ToInt32(dt.Rows[i][0].ToString());
                                        }
                                        this.quick_code[i] = dt.Rows[i]["code"].ToString();
                                        if (where_name[2] == "상품")
                                        {
                                            this.Listbox_21.Items.Add(dt.Rows[i]["name"] + "," + dt.Rows[i]["pstandard"] + "," + dt.Rows[i]["pdstandard"]);
                                        }
                                        else
                                        {
                                            this.Listbox_21.Items.Add(dt.Rows[i]["name"]);
                                        }
                                    }
                                }
                                    // As in row 1, the list is shown even when the search returned
                                    // no rows.
                                    this.Listbox_21.Visible = true;
                            }
                            else
                            {
                                if (this.Listbox_21.Visible == true)
                                {
                                    this.Listbox_21.Visible = false;
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            exception(ee.ToString());
                        }
                    }
                }
                else
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        this.Button_21_Click(sender, e);
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        /// <summary>
        /// Mouse pick in the row-3 list. It always stores code, comma, display text into data1[6],
        /// and into data1[7] plus Textbox_32 when data1[7] was empty. This row has no name-only
        /// kind.
        /// </summary>
        private void Listbox_31_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Listbox_31.Items.Count != 0 && Listbox_31.SelectedItems.Count != 0)
            {
                // Captured before data1[7] is filled, so the Textbox_32 copy still sees the
                // original state.
                bool end_empty = data1[7] == "";
                data1[6] = quick_code[Listbox_31.SelectedIndex] + "," + Listbox_31.SelectedItem.ToString();
                if (data1[7] == "")
                {
                    data1[7] = quick_code[Listbox_31.SelectedIndex] + "," + Listbox_31.SelectedItem.ToString();
                }
                Textbox_31.Text = Listbox_31.SelectedItem.ToString();
                if (end_empty)
                {
                    Textbox_32.Text = Listbox_31.SelectedItem.ToString();

                }
                if (Listbox_31.Visible == true)
                {
                    Listbox_31.Visible = false;
                }
                Textbox_31.Focus();
            }
        }

        /// <summary>
        /// Previews the highlighted entry in Textbox_31 without touching data1.
        /// </summary>
        private void Listbox_31_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.Listbox_31.SelectedIndex != -1)
            {
                Textbox_31.Text = Listbox_31.SelectedItem.ToString();
                this.Textbox_31.SelectAll();
            }
        }
        /// <summary>
        /// Row-3 list keys work as in row 2, using data1[6] and data1[7]. Enter moves focus to
        /// Textbox_32, and Up on the first item returns to Textbox_31.
        /// </summary>
        private void Listbox_31_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_31.SelectedIndex != -1)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    if (this.Listbox_31.SelectedItems.Count != 0)
                    {
                        bool end_empty = data1[7] == "";
                        data1[6] = quick_code[Listbox_31.SelectedIndex] + "," + Listbox_31.SelectedItem.ToString();
                        if (data1[7] == "")
                        {
                            data1[7] = quick_code[Listbox_31.SelectedIndex] + "," + Listbox_31.SelectedItem.ToString();
                        }
                        Textbox_31.Text = Listbox_31.SelectedItem.ToString();
                        if (end_empty)
                        {
                            Textbox_32.Text = Listbox_31.SelectedItem.ToString();
                        }
                        this.Listbox_31.Visible = false;
                        // Focus moves on to Textbox_32 after a keyboard pick, while a mouse pick
                        // leaves it on Textbox_31.
                        Textbox_32.Focus();
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (Listbox_31.SelectedItem == Listbox_31.Items[0])
                    {
                        this.Textbox_31.Focus();
                        this.Textbox_31.SelectAll();
                    }
                }
            }
            else
            {
                // With no selection, any key returns to the typing box and closes the list.
                this.Textbox_31.Focus();
                this.Listbox_31.Visible = false;
            }
        }
        private void Listbox_31_Leave(object sender, System.EventArgs e)
        {
            if (this.Textbox_31.Focused == false)
            {
                this.Listbox_31.Visible = false;
            }
        }
        private void Textbox_31_Leave(object sender, System.EventArgs e)
        {
            if (this.Listbox_31.Focused == false)
            {
                if (Listbox_31.Visible == true)
                {
                    Listbox_31.Visible = false;
                }
            }
        }
        /// <summary>
        /// Row-3 key handler, driven by where_name[3]. It follows the same flow as rows 1 and 2 but
        /// is written as nested if/else and covers only the "상품", "사원" and "거래처" kinds.
        /// </summary>
        private void Textbox_31_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ProcessKey) { return; }
            try
            {
                if (where_name[3] == "상품" || where_name[3] == "사원" || where_name[3].Substring(0, 3) == "거래처")
                {
					if (e.KeyCode == Keys.Up)
					{
						if (this.Listbox_31.Visible == true)
						{
							this.Listbox_31.Focus();
							if (this.Listbox_31.Items.Count != 0)
							{
								this.Listbox_31.SelectedItem = this.Listbox_31.Items[0];
							}
						}
					}
					else
					{
						if (e.KeyCode == Keys.Down)
						{
							this.Listbox_31.Focus();
							if (this.Listbox_31.Items.Count != 0)
							{
								this.Listbox_31.SelectedItem = this.Listbox_31.Items[0];
							}
						}
						else if (e.KeyCode == Keys.F12)
						{
							// Unlike rows 1 and 2, F12 here neither hides the list nor has its own
							// try, so an error from Button_31_Click reaches the outer catch.
							this.Button_31_Click(new object(), new System.EventArgs());
						}
						else
						{
							if (e.KeyCode == Keys.Enter)
							{
								this.Listbox_31.Visible = false;
								// Enter accepts the typed text as is, leaving data1 untouched.
								Textbox_32.Focus();
							}
							else
							{
								try
								{
									// The list is cleared before each search, as in the other
									// rows.
									this.Listbox_31.Items.Clear();
									if (this.Textbox_31.Text.Trim() != "")
									{
										DataTable dt = new DataTable("aaa");

										if (where_name[3] == "상품")
										{
											dt = Dbconn.quick_search_product_1(Textbox_31.Text);
										}
										else if (where_name[3] == "사원")
										{
											dt = Dbconn.quick_search_user(Textbox_31.Text);
										}
										else if (where_name[3].Substring(0, 3) == "거래처")
										{
											dt = Dbconn.quick_search_office(Textbox_31.Text, where_name[3].Substring(3, 2));
										}

										if (dt.Rows.Count != 0)
										{
											// Only quick_num and quick_code are reallocated here.
											// quick_name keeps whatever an earlier row-1 or row-2
											// search left, and the row-3 pick handlers never read
											// it.
											this.quick_num = new int[dt.Rows.Count];
											this.quick_code = new string[dt.Rows.Count];
											for (int i = 0; i < dt.Rows.Count; i++)
											{
												// Every kind allowed for this row must return an
												// integer-parsable column 0, or Convert.ToInt32
												// throws and the list stays hidden.
												this.quick_num[i] = Convert.ToInt32(dt.Rows[i][0].ToString());
												this.quick_code[i] = dt.Rows[i]["code"].ToString();
												if (where_name[3] == "상품")
												{
													this.Listbox_31.Items.Add(dt.Rows[i]["name"] + "," + dt.Rows[i]["pstandard"] + "," + dt.Rows[i]["pdstandard"]);
												}
												else
												{
													this.Listbox_31.Items.Add(dt.Rows[i]["name"]);
												}
											}
										}
										// Shown even for zero rows, matching the other rows.
										this.Listbox_31.Visible = true;
									}
									else
									{
										if (this.Listbox_31.Visible == true)
										{
											this.Listbox_31.Visible = false;
										}
									}
								}
								catch (Exception ee)
								{
									exception(ee.ToString());
								}
							}
						}
					}
				}
				else
				{
					// Kinds outside the three searchable ones send Enter straight to
					// Button_31_Click.
					if (e.KeyCode == Keys.Enter)
					{
						this.Button_31_Click(sender, e);
					}
				}
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        /// <summary>
        /// Mouse pick in the row-4 list, the same as row 3 but with data1[8] and data1[9],
        /// Textbox_41 and Textbox_42.
        /// </summary>
        private void Listbox_41_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Listbox_41.Items.Count != 0 && Listbox_41.SelectedItems.Count != 0)
            {
                // Read before data1[9] is filled, so the Textbox_42 copy happens only when the
                // slot started empty.
                bool end_empty = data1[9] == "";
                data1[8] = quick_code[Listbox_41.SelectedIndex] + "," + Listbox_41.SelectedItem.ToString();
                if (data1[9] == "")
                {
                    data1[9] = quick_code[Listbox_41.SelectedIndex] + "," + Listbox_41.SelectedItem.ToString();
                }
                Textbox_41.Text = Listbox_41.SelectedItem.ToString();
                if (end_empty)
                {
                    Textbox_42.Text = Listbox_41.SelectedItem.ToString();

                }
                if (Listbox_41.Visible == true)
                {
                    Listbox_41.Visible = false;
                }
                Textbox_41.Focus();
            }
        }

        /// <summary>
        /// Previews the highlighted entry in Textbox_41 without touching data1.
        /// </summary>
        private void Listbox_41_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.Listbox_41.SelectedIndex != -1)
            {
                Textbox_41.Text = Listbox_41.SelectedItem.ToString();
                this.Textbox_41.SelectAll();
            }
        }
        /// <summary>
        /// Row-4 list keys: Enter commits to data1[8] and data1[9] and moves to Textbox_42. Up on
        /// the first item returns to Textbox_41, and a key with no selection closes the list.
        /// </summary>
        private void Listbox_41_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_41.SelectedIndex != -1)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    if (this.Listbox_41.SelectedItems.Count != 0)
                    {
                        bool end_empty = data1[9] == "";
                        data1[8] = quick_code[Listbox_41.SelectedIndex] + "," + Listbox_41.SelectedItem.ToString();
                        if (data1[9] == "")
                        {
                            data1[9] = quick_code[Listbox_41.SelectedIndex] + "," + Listbox_41.SelectedItem.ToString();
                        }
                        Textbox_41.Text = Listbox_41.SelectedItem.ToString();
                        if (end_empty)
                        {
                            Textbox_42.Text = Listbox_41.SelectedItem.ToString();
                        }
                        this.Listbox_41.Visible = false;
                        Textbox_42.Focus();
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (Listbox_41.SelectedItem == Listbox_41.Items[0])
                    {
                        this.Textbox_41.Focus();
                        this.Textbox_41.SelectAll();
                    }
                }
            }
            else
            {
                this.Textbox_41.Focus();
                this.Listbox_41.Visible = false;
            }
        }
        /// <summary>
        /// Hides the list when focus leaves it and Textbox_41 is not focused.
        /// </summary>
        private void Listbox_41_Leave(object sender, System.EventArgs e)
        {
            if (this.Textbox_41.Focused == false)
            {
                this.Listbox_41.Visible = false;
            }
        }
        /// <summary>
        /// Leaving Textbox_41 hides the list unless the list reports focus.
        /// </summary>
        private void Textbox_41_Leave(object sender, System.EventArgs e)
        {
            if (this.Listbox_41.Focused == false)
            {
                if (Listbox_41.Visible == true)
                {
                    Listbox_41.Visible = false;
                }
            }
        }
        /// <summary>
        /// Row-4 key handler, the same as row 3 in flat form. where_name[4] chooses among the "상품",
        /// "사원" and "거래처" searches, and the two characters at index 3 are passed to the office
        /// search.
        /// </summary>
        private void Textbox_41_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ProcessKey) { return; }
            try
            {
                if (where_name[4] == "상품" || where_name[4] == "사원" || where_name[4].Substring(0, 3) == "거래처")
                {
                    if (e.KeyCode == Keys.Up)
                    {
                        if (this.Listbox_41.Visible == true)
                        {
                            this.Listbox_41.Focus();
                            if (this.Listbox_41.Items.Count != 0)
                            {
                                this.Listbox_41.SelectedItem = this.Listbox_41.Items[0];
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        this.Listbox_41.Focus();
                        if (this.Listbox_41.Items.Count != 0)
                        {
                            this.Listbox_41.SelectedItem = this.Listbox_41.Items[0];
                        }
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        // F12 calls Button_41_Click directly without hiding the list first.
                        this.Button_41_Click(new object(), new System.EventArgs());
                    }
                    else if (e.KeyCode == Keys.Enter)
                    {
                        this.Listbox_41.Visible = false;
                        Textbox_42.Focus();
                    }
                    else
                    {
                        try
                        {
                            this.Listbox_41.Items.Clear();
                            if (this.Textbox_41.Text.Trim() != "")
                            {
                                DataTable dt = new DataTable("aaa");

                                if (where_name[4] == "상품")
                                {
                                    dt = Dbconn.quick_search_product_1(Textbox_41.Text);
                                }
                                else if (where_name[4] == "사원")
                                {
                                    dt = Dbconn.quick_search_user(Textbox_41.Text);
                                }
                                else if (where_name[4].Substring(0, 3) == "거래처")
                                {
                                    dt = Dbconn.quick_search_office(Textbox_41.Text, where_name[4].Substring(3, 2));
                                }

                                if (dt.Rows.Count != 0)
                                {
                                    // As in row 3, only quick_num and quick_code are replaced;
                                    // quick_name is left as it was.
                                    this.quick_num = new int[dt.Rows.Count];
                                    this.quick_code = new string[dt.Rows.Count];
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        this.quick_num[i] = Convert.ToInt32(dt.Rows[i][0].ToString());
                                        this.quick_code[i] = dt.Rows[i]["code"].ToString();
                                        if (where_name[4] == "상품")
                                        {
                                            this.Listbox_41.Items.Add(dt.Rows[i]["name"] + "," + dt.Rows[i]["pstandard"] + "," + dt.Rows[i]["pdstandard"]);
                                        }
                                        else
                                        {
                                            this.Listbox_41.Items.Add(dt.Rows[i]["name"]);
                                        }
                                    }
                                }
                                    // Shown even with no matches.
                                    this.Listbox_41.Visible = true;
                            }
                            else
                            {
                                if (this.Listbox_41.Visible == true)
                                {
                                    this.Listbox_41.Visible = false;
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            exception(ee.ToString());
                        }
                    }
                }
                else
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        // Enter on a non-searchable kind is forwarded to Button_41_Click with the
                        // key event's own arguments.
                        this.Button_41_Click(sender, e);
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        /// <summary>
        /// Mouse pick in Listbox_02, the reverse of the other rows. The pick always sets data1[1]
        /// and Textbox_02, and fills data1[0] and Textbox_01 only while data1[0] is still empty.
        /// Focus then moves to Textbox_11.
        /// </summary>
        private void Listbox_02_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Listbox_02.Items.Count != 0 && Listbox_02.SelectedItems.Count != 0)
            {
                data1[1] = quick_code[Listbox_02.SelectedIndex] + "," + Listbox_02.SelectedItem.ToString();
                Textbox_02.Text = Listbox_02.SelectedItem.ToString();
                // No snapshot is needed here, because data1[0] is tested before anything writes to
                // it and Textbox_01 is set inside the same branch.
                if (data1[0] == "")
                {
                    data1[0] = quick_code[Listbox_02.SelectedIndex] + "," + Listbox_02.SelectedItem.ToString();
                    Textbox_01.Text = Listbox_02.SelectedItem.ToString();
                }
                if (Listbox_02.Visible == true)
                {
                    Listbox_02.Visible = false;
                }
                this.Textbox_11.Focus();
            }
        }

        /// <summary>
        /// Previews the highlighted entry in Textbox_02 while data1 stays unchanged.
        /// </summary>
        private void Listbox_02_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.Listbox_02.SelectedIndex != -1)
            {
                Textbox_02.Text = Listbox_02.SelectedItem.ToString();
                this.Textbox_02.SelectAll();
            }
        }
        /// <summary>
        /// Keyboard handling in Listbox_02. Enter commits the same way as the mouse pick and jumps
        /// to Textbox_11. Up on the first item returns to Textbox_02, and a key with no selection
        /// closes the list.
        /// </summary>
        private void Listbox_02_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_02.SelectedIndex != -1)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    if (this.Listbox_02.SelectedItems.Count != 0)
                    {
                        data1[1] = quick_code[Listbox_02.SelectedIndex] + "," + Listbox_02.SelectedItem.ToString();
                        Textbox_02.Text = Listbox_02.SelectedItem.ToString();
                        if (data1[0] == "")
                        {
                            data1[0] = quick_code[Listbox_02.SelectedIndex] + "," + Listbox_02.SelectedItem.ToString();
                            Textbox_01.Text = Listbox_02.SelectedItem.ToString();
                        }
                        this.Listbox_02.Visible = false;
                        this.Textbox_11.Focus();
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // The comparison happens after the list has moved its selection, so Up from
                    // the second item also returns to Textbox_02.
                    if (Listbox_02.SelectedItem == Listbox_02.Items[0])
                    {
                        this.Textbox_02.Focus();
                        this.Textbox_02.SelectAll();
                    }
                }
            }
            else
            {
                this.Textbox_02.Focus();
                this.Listbox_02.Visible = false;
            }
        }
        /// <summary>
        /// Hides Listbox_02 when it loses focus and Textbox_02 is not the focused control.
        /// </summary>
        private void Listbox_02_Leave(object sender, System.EventArgs e)
        {
            if (this.Textbox_02.Focused == false)
            {
                this.Listbox_02.Visible = false;
            }
        }
    }
}
