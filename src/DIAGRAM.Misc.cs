/*
 * Drives the fourth range row's end box as a typeahead. Each key in Textbox_42 queries Dbconn
 * according to the kind in where_name[4], then fills Listbox_42 and the parallel quick_num and
 * quick_code arrays. Enter in the list writes "code,item" into data1[9], and into data1[8] as well
 * when the start is empty. Focus moves between the box and the list with the arrow keys, and the
 * two Leave handlers hide the list only when focus goes to neither. The other handlers are a
 * one-month quick search, a column sort flipped by the shared click flag, a forward to Main and
 * the error-log hook.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace selvalin
{
    /// <summary>
    /// The DIAGRAM members that its other files call but none of them holds: the fourth range
    /// row's end (Textbox_42/Listbox_42, data1[8] and data1[9]), the quick search, the start
    /// picker's key, the column sort, the ledger link and the error log.
    /// </summary>
    public partial class DIAGRAM : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens a linked report through the main window (MULTISEARCH calls this on its owner).
        /// </summary>
        public void diagram_show(string names, string date, string text, string data1)
        {
            Main.diagram_show_link(names, date, text, data1);
        }

        /// <summary>
        /// Searches the last month up to now (F2).
        /// </summary>
        private void Button_quick_Click(object sender, System.EventArgs e)
        {
            // The end is set first so that the start is derived from it. AddMonths clamps the day,
            // so an end on the 31st gives a start on the last day of a shorter previous month.
            Datetime_end.Value = System.DateTime.Now;
            Datetime_start.Value = Datetime_end.Value.AddMonths(-1);
            Button_1_search_Click(sender, e);
        }

        /// <summary>
        /// F12 drops the calendar open, as on the end picker.
        /// </summary>
        private void Datetime_start_KeyUp(object sender, KeyEventArgs e)
        {
            Datetime_end_KeyUp(sender, e);
        }

        /// <summary>
        /// A header click sorts by that column, ascending and descending in turn.
        /// </summary>
        private void listvHeader_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // click is one flag shared by all columns, not kept per column. Sorting column A
            // ascending and then clicking column B sorts B descending.
            if (click == false)
            {
                Listview.ListViewItemSorter = new ListViewItemComparerASC(e.Column);
                Listview.Sort();
                click = true;
            }
            else
            {
                Listview.ListViewItemSorter = new ListViewItemComparerDESC(e.Column);
                Listview.Sort();
                click = false;
            }
        }

        private void Listbox_42_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 after the list is cleared or when nothing is picked, so no text
            // is copied then.
            if (Listbox_42.SelectedIndex != -1)
            {
                Textbox_42.Text = Listbox_42.SelectedItem.ToString();
                // Selecting all lets the next keystroke replace the text and trigger a new lookup.
                Textbox_42.SelectAll();
            }
        }

        /// <summary>
        /// Enter commits the selection and moves on to the search button. Up on the first item
        /// returns to typing.
        /// </summary>
        private void Listbox_42_KeyUp(object sender, KeyEventArgs e)
        {
            if (Listbox_42.SelectedIndex != -1)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    if (Listbox_42.SelectedItems.Count != 0)
                    {
                        // This is captured before data1[8] may be filled below. Picking one item
                        // with no start set puts the same code in both ends and in Textbox_41,
                        // which searches that single entry.
                        bool start_empty = data1[8] == "";
                        // quick_code is indexed by the list position, so it relies on the arrays
                        // having been built in the same order as the items. A product with code
                        // "A1" and item "Bolt,M6,10" gives "A1,Bolt,M6,10".
                        data1[9] = quick_code[Listbox_42.SelectedIndex] + "," + Listbox_42.SelectedItem;
                        if (data1[8] == "")
                        {
                            data1[8] = quick_code[Listbox_42.SelectedIndex] + "," + Listbox_42.SelectedItem;
                        }
                        Textbox_42.Text = Listbox_42.SelectedItem.ToString();
                        if (start_empty)
                        {
                            Textbox_41.Text = Listbox_42.SelectedItem.ToString();
                        }
                        Listbox_42.Visible = false;
                        Button_1_search.Focus();
                    }
                    // Enter always stops here, even with no selection, so it never falls through
                    // to the Up check.
                    return;
                }
                if (e.KeyCode == Keys.Up && Listbox_42.SelectedItem == Listbox_42.Items[0])
                {
                    Textbox_42.Focus();
                    Textbox_42.SelectAll();
                    return;
                }
            }
            else
            {
                // With nothing selected, any key returns to the box and hides the list.
                Textbox_42.Focus();
                Listbox_42.Visible = false;
            }
        }

        private void Listbox_42_Leave(object sender, System.EventArgs e)
        {
            // Hiding is skipped while focus moves to the text box, so the list survives the
            // hand-off between the two controls.
            if (!Textbox_42.Focused)
            {
                Listbox_42.Visible = false;
            }
        }

        private void Textbox_42_Leave(object sender, System.EventArgs e)
        {
            if (!Listbox_42.Focused && Listbox_42.Visible)
            {
                Listbox_42.Visible = false;
            }
        }

        /// <summary>
        /// Fourth-row end. Products, staff and partners get a lookup list, as on the row's start.
        /// </summary>
        private void Textbox_42_KeyUp(object sender, KeyEventArgs e)
        {
            // IME process key: no query while a Korean syllable is being composed.
            if ((int)e.KeyCode == 229) return;
            try
            {
                // The || stops after a match, so Substring only runs for kinds other than 상품 and
                // 사원. Any 거래처 kind passes its two following characters on to the office search.
                if (where_name[4] == "상품" || where_name[4] == "사원" || where_name[4].Substring(0, 3) == "거래처")
                {
                    // Up enters the list only when it is already shown, but Down enters it even
                    // when it is hidden. Both select the first item.
                    if (e.KeyCode == Keys.Up)
                    {
                        if (Listbox_42.Visible)
                        {
                            Listbox_42.Focus();
                            if (Listbox_42.Items.Count != 0)
                            {
                                Listbox_42.SelectedItem = Listbox_42.Items[0];
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        Listbox_42.Focus();
                        if (Listbox_42.Items.Count != 0)
                        {
                            Listbox_42.SelectedItem = Listbox_42.Items[0];
                        }
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        Button_42_Click(new object(), new EventArgs());
                    }
                    else if (e.KeyCode == Keys.Enter)
                    {
                        // Enter here only hides the list. Only the list's own Enter writes data1,
                        // so typed text alone does not set the range.
                        Listbox_42.Visible = false;
                        Button_1_search.Focus();
                    }
                    else
                    {
                        try
                        {
                            // Every other key clears the list and re-queries from the full current
                            // text. Blank text hides the list instead.
                            Listbox_42.Items.Clear();
                            if (Textbox_42.Text.Trim() != "")
                            {
                                DataTable dt1 = new DataTable("aaa");
                                if (where_name[4] == "상품")
                                {
                                    dt1 = this.Dbconn.quick_search_product_1(Textbox_42.Text);
                                }
                                else if (where_name[4] == "사원")
                                {
                                    dt1 = this.Dbconn.quick_search_user(Textbox_42.Text);
                                }
                                else if (where_name[4].Substring(0, 3) == "거래처")
                                {
                                    dt1 = this.Dbconn.quick_search_office(Textbox_42.Text, where_name[4].Substring(3, 2));
                                }
                                if (dt1.Rows.Count != 0)
                                {
                                    // The arrays are rebuilt only when rows come back. With no
                                    // rows the old arrays remain, but the list is empty, so no
                                    // index can reach them.
                                    quick_num = new int[dt1.Rows.Count];
                                    quick_code = new string[dt1.Rows.Count];
                                    for (int i = 0; i < dt1.Rows.Count; i++)
                                    {
                                        // Column 0 must parse as an integer; a failure lands in
                                        // the catch below and leaves the list partly filled.
                                        quick_num[i] = Convert.ToInt32(dt1.Rows[i][0].ToString());
                                        quick_code[i] = dt1.Rows[i]["code"].ToString();
                                        if (where_name[4] == "상품")
                                        {
                                            Listbox_42.Items.Add(dt1.Rows[i]["name"] + "," + dt1.Rows[i]["pstandard"] + "," + dt1.Rows[i]["pdstandard"]);
                                        }
                                        else
                                        {
                                            Listbox_42.Items.Add(dt1.Rows[i]["name"]);
                                        }
                                    }
                                }
                                // The list is shown even when the search found nothing.
                                Listbox_42.Visible = true;
                            }
                            else if (Listbox_42.Visible)
                            {
                                Listbox_42.Visible = false;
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
                    // Kinds without a lookup list open Button_42_Click on Enter, with the real
                    // sender passed through.
                    if (e.KeyCode == Keys.Enter)
                    {
                        Button_42_Click(sender, e);
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        /// <summary>
        /// Appends the error to err.log through Dbconn. Before Dbconn is set it is dropped.
        /// </summary>
        private void exception(string ee)
        {
            // Errors raised before Dbconn is assigned are not logged.
            if (Dbconn != null) Dbconn.exception(ee);
        }
    }
}
