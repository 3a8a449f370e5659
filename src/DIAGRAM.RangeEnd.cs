/*
 * Runs the type-ahead lookups for the second box of four condition rows on the DIAGRAM form, plus
 * the first row's Textbox_02. Each box's KeyUp handler picks a Dbconn quick-search from that row's
 * where_name entry, fills the row's list box and fills the quick_num, quick_code and quick_name
 * arrays in the same order as the list items. The list handlers then map SelectedIndex back into
 * those arrays and store the pick in the row's data1 slot (3, 5, 7 or 9). When the row's paired
 * slot (2, 4, 6 or 8) is still blank, they fill it and the row's first box too. Every row shares
 * the quick arrays, so a list index only matches the query that last refilled them. The Leave
 * handlers hide a list when focus leaves its box, unless focus is in the box's own list, and hide
 * a list on leaving it unless focus is back in its own box.
 */
using System;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;

namespace selvalin
{
    public partial class DIAGRAM : System.Windows.Forms.Form
    {

        /// <summary>
        /// Hides Listbox_02 when focus leaves the text box, except when focus has gone into that
        /// list, so moving from the box into the list with the arrow keys does not close it.
        /// </summary>
        private void Textbox_02_Leave(object sender, System.EventArgs e)
        {
            if (!Listbox_02.Focused && Listbox_02.Visible)
            {
                Listbox_02.Visible = false;
            }
        }

        /// <summary>
        /// Runs the type-ahead for the first row's Textbox_02: every ordinary key release queries
        /// the database again with the whole box text and refills Listbox_02. Up and Down move into
        /// the list, F12 opens the row's button dialog and Enter moves on to Textbox_11.
        /// </summary>
        private void Textbox_02_KeyUp(object sender, KeyEventArgs e)
        {
            // 229 is the value of Keys.ProcessKey, which Windows reports while an input method is
            // still composing a character. Returning early keeps half-composed text out of the
            // query.
            if ((int)e.KeyCode == 229) return;
            try
            {
                // This row only offers a lookup list when its condition is a product, staff member
                // or business partner. For any other condition, Enter opens the button dialog
                // instead. A condition shorter than three characters counts as any other
                // condition.
                if (where_name[0] == "상품" || where_name[0] == "사원" || where_name[0].StartsWith("거래처", StringComparison.Ordinal))
                {
                    // Up only enters the list when it is already showing. With the list hidden the
                    // key is ignored, and no new query runs.
                    if (e.KeyCode == System.Windows.Forms.Keys.Up)
                    {
                        if (Listbox_02.Visible)
                        {
                            Listbox_02.Focus();
                            if (Listbox_02.Items.Count != 0)
                            {
                                Listbox_02.SelectedItem = Listbox_02.Items[0];
                            }
                        }
                        return;
                    }
                    else if (e.KeyCode == System.Windows.Forms.Keys.Down)
                    {
                        // Down, unlike Up, focuses the list whether or not it is visible. It also
                        // selects the first entry, so the list has something to accept if Enter is
                        // pressed next.
                        Listbox_02.Focus();
                        if (Listbox_02.Items.Count != 0)
                        {
                            Listbox_02.SelectedItem = Listbox_02.Items[0];
                        }
                        return;
                    }
                    else
                    {
                        // F12 hides the list before it opens the dialog. Any exception from the
                        // dialog is reported here, and the method returns without querying.
                        if (e.KeyCode == System.Windows.Forms.Keys.F12)
                        {
                            try
                            {
                                if (Listbox_02.Visible)
                                {
                                    Listbox_02.Visible = false;
                                }
                                Button_02_Click(new object(), new EventArgs());
                            }
                            catch (Exception dteErr)
                            {
                                this.exception(dteErr.ToString());
                            }
                            return;
                        }
                    }
                    // Enter keeps the typed text as it stands: the list is hidden and focus moves
                    // to Textbox_11, but no list entry is accepted.
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        Listbox_02.Visible = false;
                        Textbox_11.Focus();
                        return;
                    }
                    else
                    {
                        try
                        {
                            // The list is cleared before the query, so a blank box or a failed
                            // query never leaves the previous results on show.
                            Listbox_02.Items.Clear();
                            // An all-blank box hides the list and skips the query. When the box is
                            // not blank, the untrimmed text is what gets passed to the search.
                            if (Textbox_02.Text.Trim() != "")
                            {
                                // This placeholder table has no rows. If none of the branches
                                // below replaces it, the row-count check fails and an empty list
                                // is shown.
                                DataTable dt1 = new DataTable("aaa");
                                if (where_name[0] == "상품")
                                {
                                    dt1 = this.Dbconn.quick_search_product_1(Textbox_02.Text);
                                }
                                else if (where_name[0] == "사원")
                                {
                                    dt1 = this.Dbconn.quick_search_user(Textbox_02.Text);
                                }
                                else if (where_name[0].Substring(0, 3) == "거래처")
                                {
                                    // The two characters after the first three are passed as the
                                    // partner kind. For example, "거래처" followed by two more
                                    // characters passes just those two. A condition only three or
                                    // four characters long makes Substring throw, and the catch
                                    // below reports it.
                                    dt1 = this.Dbconn.quick_search_office(Textbox_02.Text, where_name[0].Substring(3, 2));
                                }
                                // With zero rows the quick arrays keep their old contents, but the
                                // list is empty then, so no index into them can be chosen.
                                if (dt1.Rows.Count != 0)
                                {
                                    // Entry i of quick_num and quick_code belongs to the row shown
                                    // at list index i. This is how the list handlers turn a
                                    // SelectedIndex back into a record.
                                    quick_num = new int[dt1.Rows.Count];
                                    quick_code = new string[dt1.Rows.Count];
                                    for (int i = 0; i < dt1.Rows.Count; i++)
                                    {
                                        // Column 0 must parse as an integer. If it does not,
                                        // Convert.ToInt32 throws, the loop stops with only the
                                        // earlier rows added, and the catch runs before the list
                                        // is made visible.
                                        quick_num[i] = Convert.ToInt32(dt1.Rows[i][0].ToString());
                                        quick_code[i] = dt1.Rows[i]["code"].ToString();
                                        if (where_name[0] == "상품")
                                        {
                                            // A product entry shows the name followed by the
                                            // pstandard and pdstandard columns, joined by commas.
                                            // Values "A", 10 and 2 would show as "A,10,2", which
                                            // tells apart products that share a name.
                                            Listbox_02.Items.Add(dt1.Rows[i]["name"] + "," + dt1.Rows[i]["pstandard"] + "," + dt1.Rows[i]["pdstandard"]);
                                        }
                                        else
                                        {
                                            Listbox_02.Items.Add(dt1.Rows[i]["name"]);
                                        }
                                    }
                                }
                                // The list is shown even when the query found nothing, so an empty
                                // dropdown shows that there was no match.
                                Listbox_02.Visible = true;
                            }
                            else
                            {
                                if (Listbox_02.Visible)
                                {
                                    Listbox_02.Visible = false;
                                }
                            }
                        }
                        catch (Exception dtErr)
                        {
                            this.exception(dtErr.ToString());
                        }
                    }
                }
                else
                {
                    // For conditions without a lookup list, Enter opens the row's button dialog,
                    // passing on the original sender and key arguments.
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        Button_02_Click(sender, e);
                    }
                }
            }
            catch (Exception kErr)
            {
                // The outer catch also receives any exception that the inner catches do not
                // handle, such as one thrown while testing the condition.
                this.exception(kErr.ToString());
            }
        }


        //채권채무 start
        private void Listbox_12_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // A mouse pick on the receivables/payables row's list. The click must land on a
                // selected entry of a non-empty list before anything is stored.
                if (Listbox_12.Items.Count != 0 && Listbox_12.SelectedItems.Count != 0)
                {
                    // start_empty is read before data1[2] may be filled below. It therefore still
                    // tells whether the first value was blank, and so whether Textbox_11 should
                    // show the pick as well.
                    bool start_empty = data1[2] == "";
                    // For a group condition the stored value is the group name from quick_name.
                    // Otherwise it is the code and the shown text joined by a comma: code "A01"
                    // and item "Foo" give "A01,Foo".
                    if (where_name[1] == "채권채무그룹")
                    {
                        data1[3] = quick_name[Listbox_12.SelectedIndex].ToString();
                        // When the first value is blank it receives the same value, so picking
                        // only this second value gives a range of one value.
                        if (data1[2] == "")
                        {
                            data1[2] = quick_name[Listbox_12.SelectedIndex].ToString();
                        }
                    }
                    else
                    {
                        data1[3] = quick_code[Listbox_12.SelectedIndex] + "," + Listbox_12.SelectedItem;
                        if (data1[2] == "")
                        {
                            data1[2] = quick_code[Listbox_12.SelectedIndex] + "," + Listbox_12.SelectedItem;
                        }
                    }
                    // Setting Text from code raises no KeyUp, so the box shows the pick without
                    // starting another query.
                    Textbox_12.Text = Listbox_12.SelectedItem.ToString();
                    if (start_empty)
                    {
                        Textbox_11.Text = Listbox_12.SelectedItem.ToString();
                    }
                    if (Listbox_12.Visible)
                    {
                        Listbox_12.Visible = false;
                    }
                    // Focus moves on to Textbox_21, the first box of the next row.
                    Textbox_21.Focus();
                    // A pick here turns on the search and quick buttons together. This handler
                    // only ever enables them.
                    if (!Button_1_search.Enabled)
                    {
                        Button_1_search.Enabled = true;
                        Button_quick.Enabled = true;
                    }
                }
            }
            catch (Exception dtrErr)
            {
                this.exception(dtrErr.ToString());
            }
        }

        /// <summary>
        /// Copies the highlighted entry into Textbox_12 as the user moves through the list.
        /// SelectAll lets the next typed character replace it. SelectedIndex is -1 after
        /// Items.Clear or when nothing is chosen, and then nothing is copied.
        /// </summary>
        private void Listbox_12_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (Listbox_12.SelectedIndex != -1)
                {
                    Textbox_12.Text = Listbox_12.SelectedItem.ToString();
                    Textbox_12.SelectAll();
                }
            }
            catch (Exception dspErr)
            {
                this.exception(dspErr.ToString());
            }
        }

        private void Listbox_12_KeyUp(object sender, KeyEventArgs e)
        {
            // The keyboard counterpart of the mouse pick. KeyUp arrives after the list has already
            // moved its selection, so the index tested here is the one the key produced.
            try
            {
                if (Listbox_12.SelectedIndex != -1)
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        if (Listbox_12.SelectedItems.Count != 0)
                        {
                            // Stores the pick the same way as the mouse handler: data1[3] is
                            // always set, data1[2] only if it was blank, and in that case
                            // Textbox_11 shows the pick as well.
                            bool start_empty = data1[2] == "";
                            if (where_name[1] == "채권채무그룹")
                            {
                                data1[3] = quick_name[Listbox_12.SelectedIndex].ToString();
                                if (data1[2] == "")
                                {
                                    data1[2] = quick_name[Listbox_12.SelectedIndex].ToString();
                                }
                            }
                            else
                            {
                                data1[3] = quick_code[Listbox_12.SelectedIndex] + "," + Listbox_12.SelectedItem;
                                if (data1[2] == "")
                                {
                                    data1[2] = quick_code[Listbox_12.SelectedIndex] + "," + Listbox_12.SelectedItem;
                                }
                            }
                            Textbox_12.Text = Listbox_12.SelectedItem.ToString();
                            if (start_empty)
                            {
                                Textbox_11.Text = Listbox_12.SelectedItem.ToString();
                            }
                            Listbox_12.Visible = false;
                            Textbox_21.Focus();
                            if (!Button_1_search.Enabled)
                            {
                                Button_1_search.Enabled = true;
                                Button_quick.Enabled = true;
                            }
                        }
                        // Enter returns here even when nothing is selected, so it never falls
                        // through to the Up test.
                        return;
                    }
                    // Up on the first entry sends focus back to the box with its text selected.
                    // Because KeyUp comes after the move, pressing Up on the second entry lands on
                    // the first and returns at once. Items[0] exists because a selected index
                    // implies a non-empty list.
                    if (e.KeyCode == System.Windows.Forms.Keys.Up && Listbox_12.SelectedItem == Listbox_12.Items[0])
                    {
                        Textbox_12.Focus();
                        Textbox_12.SelectAll();
                        return;
                    }
                }
                else
                {
                    // With no selection, any key returns focus to the box and hides the list.
                    Textbox_12.Focus();
                    Listbox_12.Visible = false;
                    return;
                }
            }
            catch (Exception dpaErr)
            {
                this.exception(dpaErr.ToString());
            }
        }

        private void Listbox_12_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // The list stays open only while focus is back in Textbox_12. This is what Up on
                // the first entry relies on.
                if (!Textbox_12.Focused)
                {
                    Listbox_12.Visible = false;
                }
            }
            catch (Exception dpeErr)
            {
                this.exception(dpeErr.ToString());
            }
        }

        private void Textbox_12_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Keeps Listbox_12 open when focus moves from the box into it, and hides it when
                // focus goes anywhere else.
                if (!Listbox_12.Focused && Listbox_12.Visible)
                {
                    Listbox_12.Visible = false;
                }
            }
            catch (Exception dpLErr)
            {
                this.exception(dpLErr.ToString());
            }
        }
        //채권채무 end


        private void Textbox_12_KeyUp(object sender, KeyEventArgs e)
        {
            // Same input-method guard as in Textbox_02_KeyUp.
            if ((int)e.KeyCode == 229) return;
            try
            {
                // The lookup conditions for this row are product, staff member, partner (tested by
                // the first two characters only), card, account and the receivables/payables
                // group. An empty or one-character condition makes Substring(0, 2) throw, and the
                // outer catch takes it.
                if (where_name[1] == "상품" || where_name[1] == "사원" ||
                    where_name[1].Substring(0, 2) == "거래" ||
                    where_name[1] == "카드" || where_name[1] == "계좌" ||
                    where_name[1] == "채권채무그룹")
                {
                    // Up and Down behave as in Textbox_02_KeyUp, using Listbox_12.
                    if (e.KeyCode == System.Windows.Forms.Keys.Up)
                    {
                        if (Listbox_12.Visible)
                        {
                            Listbox_12.Focus();
                            if (Listbox_12.Items.Count != 0)
                            {
                                Listbox_12.SelectedItem = Listbox_12.Items[0];
                            }
                        }
                        return;
                    }
                    else
                    {
                        if (e.KeyCode == System.Windows.Forms.Keys.Down)
                        {
                            Listbox_12.Focus();
                            if (Listbox_12.Items.Count != 0)
                            {
                                Listbox_12.SelectedItem = Listbox_12.Items[0];
                            }
                            return;
                        }
                        else
                        {
                            if (e.KeyCode == System.Windows.Forms.Keys.F12)
                            {
                                try
                                {
                                    if (Listbox_12.Visible)
                                    {
                                        Listbox_12.Visible = false;
                                    }
                                    // After the dialog closes, a non-empty box for one of the four
                                    // listed report types enables the search and quick buttons,
                                    // the same as a list pick does.
                                    Button_12_Click(new object(), new EventArgs());
                                    if (type == "매출처원장_A" || type == "매출처원장_B" || type == "매입처원장" || type == "은행계좌명세서")
                                    {
                                        if (Textbox_12.Text != "")
                                        {
                                            Button_1_search.Enabled = true;
                                            Button_quick.Enabled = true;
                                        }
                                    }
                                }
                                catch (Exception deeErr)
                                {
                                    this.exception(deeErr.ToString());
                                }
                                return;
                            }
                        }
                    }
                    // Enter hides the list and moves to Textbox_21 without accepting an entry, so
                    // data1 is not changed.
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        Listbox_12.Visible = false;
                        Textbox_21.Focus();
                        return;
                    }
                    else
                    {
                        try
                        {
                            // Clearing first means a blank box or a failed query never shows old
                            // results.
                            Listbox_12.Items.Clear();
                            if (Textbox_12.Text.Trim() != "")
                            {
                                // This placeholder has no rows. It stays in place only if no
                                // branch matches, and then the dropdown is shown empty.
                                DataTable dDta = new DataTable("aaa");
                                if (where_name[1] == "상품")
                                {
                                    dDta = this.Dbconn.quick_search_product_1(Textbox_12.Text);
                                }
                                else
                                {
                                    if (where_name[1] == "사원")
                                    {
                                        dDta = this.Dbconn.quick_search_user(Textbox_12.Text);
                                    }
                                    else
                                    {
                                        if (where_name[1].Substring(0, 2) == "거래")
                                        {
                                            // Only the first two characters are tested, but the
                                            // characters at positions 3 and 4 are passed. The
                                            // condition therefore needs at least five characters;
                                            // shorter ones throw and are reported.
                                            dDta = this.Dbconn.quick_search_office(Textbox_12.Text, where_name[1].Substring(3, 2));
                                        }
                                        else
                                        {
                                            if (where_name[1] == "카드")
                                            {
                                                dDta = this.Dbconn.quick_search_card(Textbox_12.Text);
                                            }
                                            else
                                            {
                                                if (where_name[1] == "계좌")
                                                {
                                                    dDta = this.Dbconn.quick_search_bank(Textbox_12.Text);
                                                }
                                                else
                                                {
                                                    if (where_name[1] == "채권채무그룹")
                                                    {
                                                        // The group search is read differently below: its
                                                        // column 0 is kept as text instead of being parsed
                                                        // as an integer.
                                                        dDta = this.Dbconn.quick_search_igname(Textbox_12.Text);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (dDta.Rows.Count != 0)
                                {
                                    quick_num = new int[dDta.Rows.Count];
                                    quick_code = new string[dDta.Rows.Count];
                                    // Unlike the first row, quick_name is also reallocated here,
                                    // because Listbox_12 reads it for group conditions.
                                    quick_name = new string[dDta.Rows.Count];
                                    for (int i = 0; i < dDta.Rows.Count; i++)
                                    {
                                        // For a group, column 0 goes into quick_name and quick_num
                                        // stays all zeros. For any other condition column 0 is
                                        // parsed into quick_num and quick_name stays null. A
                                        // non-integer column 0 throws and stops the loop.
                                        if (where_name[1] == "채권채무그룹")
                                        {
                                            quick_name[i] = (dDta.Rows[i][0].ToString());
                                        }
                                        else
                                        {
                                            quick_num[i] = Convert.ToInt32(dDta.Rows[i][0].ToString());
                                        }
                                        // Every search used on this row is read for a "code"
                                        // column and a "name" column, whichever query produced the
                                        // table.
                                        quick_code[i] = dDta.Rows[i]["code"].ToString();
                                        if (where_name[1] == "상품")
                                        {
                                            Listbox_12.Items.Add(dDta.Rows[i]["name"] + "," + dDta.Rows[i]["pstandard"] + "," + dDta.Rows[i]["pdstandard"]);
                                        }
                                        else
                                        {
                                            Listbox_12.Items.Add(dDta.Rows[i]["name"]);
                                        }
                                    }
                                }

                                // Shown even with no rows, so an empty dropdown means nothing
                                // matched.
                                Listbox_12.Visible = true;
                            }
                            else
                            {
                                if (Listbox_12.Visible)
                                {
                                    Listbox_12.Visible = false;
                                }
                            }
                        }
                        catch (Exception dskErr2)
                        {
                            this.exception(dskErr2.ToString());
                        }
                    }
                }
                else
                {
                    // For other conditions, Enter opens the row's button dialog through
                    // Button_12_Click.
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        Button_12_Click(sender, e);
                    }
                }
            }
            catch (Exception dskErr)
            {
                // Reports exceptions from the condition tests and the key handling above that the
                // inner catches do not handle.
                this.exception(dskErr.ToString());
            }
        }

        //비용수익 start
        private void Listbox_22_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse pick for the expense/revenue row, which uses slots data1[4] and data1[5] and
            // the boxes Textbox_21 and Textbox_22. Unlike Listbox_12, focus stays on Textbox_22,
            // the buttons are not touched, and there is no try/catch.
            if (Listbox_22.Items.Count != 0 && Listbox_22.SelectedItems.Count != 0)
            {
                // Read before data1[4] may be filled, so it still tells whether Textbox_21 should
                // show the pick as well.
                bool start_empty = data1[4] == "";
                // An expense/revenue group pick stores the group name from quick_name. Any other
                // pick stores the code and the shown text joined by a comma.
                if (where_name[2] == "비용수익그룹")
                {
                    data1[5] = quick_name[Listbox_22.SelectedIndex].ToString();
                    // Filling a blank first value with the same pick turns a one-sided choice into
                    // a range of one value.
                    if (data1[4] == "")
                    {
                        data1[4] = quick_name[Listbox_22.SelectedIndex].ToString();
                    }
                }
                else
                {
                    data1[5] = quick_code[Listbox_22.SelectedIndex] + "," + Listbox_22.SelectedItem;
                    if (data1[4] == "")
                    {
                        data1[4] = quick_code[Listbox_22.SelectedIndex] + "," + Listbox_22.SelectedItem;
                    }
                }
                // Setting Text from code does not raise KeyUp, so no new query is started.
                Textbox_22.Text = Listbox_22.SelectedItem.ToString();
                if (start_empty)
                {
                    Textbox_21.Text = Listbox_22.SelectedItem.ToString();
                }
                if (Listbox_22.Visible)
                {
                    Listbox_22.Visible = false;
                }
                Textbox_22.Focus();
            }
        }

        private void Listbox_22_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Copies each highlighted entry into Textbox_22 and selects it, so typing replaces it.
            // A SelectedIndex of -1 leaves the box unchanged.
            if (Listbox_22.SelectedIndex != -1)
            {
                Textbox_22.Text = Listbox_22.SelectedItem.ToString();
                Textbox_22.SelectAll();
            }
        }

        private void Listbox_22_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp sees the selection after the key has moved it. With nothing selected, any key
            // returns focus to Textbox_22 and hides the list.
            if (Listbox_22.SelectedIndex != -1)
            {
                // The key is compared with Keys.Enter, as in the other handlers.
                if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                {
                    if (Listbox_22.SelectedItems.Count != 0)
                    {
                        // Same storage as the mouse pick, except that the list is always hidden
                        // and focus moves on to Textbox_31, the next row's first box.
                        bool start_empty = data1[4] == "";
                        if (where_name[2] == "비용수익그룹")
                        {
                            data1[5] = quick_name[Listbox_22.SelectedIndex].ToString();
                            if (data1[4] == "")
                            {
                                data1[4] = quick_name[Listbox_22.SelectedIndex].ToString();
                            }
                        }
                        else
                        {
                            data1[5] = quick_code[Listbox_22.SelectedIndex] + "," + Listbox_22.SelectedItem;
                            if (data1[4] == "")
                            {
                                data1[4] = quick_code[Listbox_22.SelectedIndex] + "," + Listbox_22.SelectedItem;
                            }
                        }
                        Textbox_22.Text = Listbox_22.SelectedItem.ToString();
                        if (start_empty)
                        {
                            Textbox_21.Text = Listbox_22.SelectedItem.ToString();
                        }
                        Listbox_22.Visible = false;
                        Textbox_31.Focus();
                    }
                    return;
                }
                // The key is compared by its enum name here. Up on the first entry, including
                // arriving there from the second, returns focus to the box.
                if (e.KeyCode.ToString() == "Up" && Listbox_22.SelectedItem == Listbox_22.Items[0])
                {
                    Textbox_22.Focus();
                    Textbox_22.SelectAll();
                    return;
                }
            }
            else
            {
                Textbox_22.Focus();
                Listbox_22.Visible = false;
            }
        }

        private void Listbox_22_Leave(object sender, System.EventArgs e)
        {
            // Hides the list unless focus is back in Textbox_22, which is where Up on the first
            // entry sends it.
            if (!Textbox_22.Focused)
            {
                Listbox_22.Visible = false;
            }
        }

        private void Textbox_22_Leave(object sender, System.EventArgs e)
        {
            // Keeps Listbox_22 open when focus moves into it from the box.
            if (!Listbox_22.Focused && Listbox_22.Visible)
            {
                Listbox_22.Visible = false;
            }
        }

        private void Textbox_22_KeyUp(object sender, KeyEventArgs e)
        {
            // Same input-method guard as the other boxes.
            if ((int)e.KeyCode == 229) return;
            try
            {
                // "상품" and "사원" are tested first, so those two-character values never reach
                // Substring(0, 3). Any other condition shorter than three characters throws there,
                // and the outer catch takes it.
                if (where_name[2] == "상품" || where_name[2] == "사원" || where_name[2].Substring(0, 3) == "거래처" || where_name[2] == "비용수익그룹")
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Up)
                    {
                        if (Listbox_22.Visible)
                        {
                            Listbox_22.Focus();
                            if (Listbox_22.Items.Count != 0)
                            {
                                Listbox_22.SelectedItem = Listbox_22.Items[0];
                            }
                        }
                        return;
                    }
                    else
                    {
                        if (e.KeyCode == System.Windows.Forms.Keys.Down)
                        {
                            Listbox_22.Focus();
                            if (Listbox_22.Items.Count != 0)
                            {
                                Listbox_22.SelectedItem = Listbox_22.Items[0];
                            }
                            return;
                        }
                        else
                        {
                            // F12 hides the list before opening the row's dialog, and the inner
                            // catch reports any failure in that dialog.
                            if (e.KeyCode == System.Windows.Forms.Keys.F12)
                            {
                                try
                                {
                                    if (Listbox_22.Visible)
                                    {
                                        Listbox_22.Visible = false;
                                    }
                                    Button_22_Click(new object(), new EventArgs());
                                }
                                catch (Exception e1k)
                                {
                                    this.exception(e1k.ToString());
                                }
                                return;
                            }
                            // Enter moves to Textbox_31 without accepting a list entry, so
                            // data1[4] and data1[5] are left as they were.
                            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                            {
                                Listbox_22.Visible = false;
                                Textbox_31.Focus();
                                return;
                            }
                            else
                            {
                                try
                                {
                                    Listbox_22.Items.Clear();
                                    // An all-blank box hides the list instead of querying.
                                    if (Textbox_22.Text.Trim() != "")
                                    {
                                        DataTable dt1 = new DataTable("aaa");
                                        if (where_name[2] == "상품")
                                        {
                                            dt1 = this.Dbconn.quick_search_product_1(Textbox_22.Text);
                                        }
                                        else if (where_name[2] == "사원")
                                        {
                                            dt1 = this.Dbconn.quick_search_user(Textbox_22.Text);
                                        }
                                        else if (where_name[2].Substring(0, 3) == "거래처")
                                        {
                                            // Passes the characters at positions 3 and 4, so a
                                            // partner condition needs at least five characters.
                                            dt1 = this.Dbconn.quick_search_office(Textbox_22.Text, where_name[2].Substring(3, 2));
                                        }
                                        else if (where_name[2] == "비용수익그룹")
                                        {
                                            // The expense/revenue search also receives
                                            // Combobox_2.SelectedIndex, so the same text can give
                                            // different lists depending on that combo box. The
                                            // index is -1 when nothing is selected.
                                            dt1 = this.Dbconn.quick_search_expense(Textbox_22.Text, Combobox_2.SelectedIndex);
                                        }
                                        if (dt1.Rows.Count != 0)
                                        {
                                            quick_num = new int[dt1.Rows.Count];
                                            quick_code = new string[dt1.Rows.Count];
                                            // quick_name is reallocated because Listbox_22 reads
                                            // it for group picks. For groups quick_num stays all
                                            // zeros; for other conditions quick_name stays null.
                                            quick_name = new string[dt1.Rows.Count];
                                            for (int i = 0; i < dt1.Rows.Count; i++)
                                            {
                                                if (where_name[2] == "비용수익그룹")
                                                {
                                                    quick_name[i] = dt1.Rows[i][0].ToString();
                                                }
                                                else
                                                {
                                                    quick_num[i] = Convert.ToInt32(dt1.Rows[i][0].ToString());
                                                }
                                                quick_code[i] = dt1.Rows[i]["code"].ToString();
                                                if (where_name[2] == "상품")
                                                {
                                                    Listbox_22.Items.Add(dt1.Rows[i]["name"] + "," + dt1.Rows[i]["pstandard"] + "," + dt1.Rows[i]["pdstandard"]);
                                                }
                                                else
                                                {
                                                    Listbox_22.Items.Add(dt1.Rows[i]["name"]);
                                                }
                                            }
                                        }
                                        // Shown even when empty, so an empty dropdown shows there
                                        // was no match.
                                        Listbox_22.Visible = true;
                                    }
                                    else
                                    {
                                        if (Listbox_22.Visible)
                                        {
                                            Listbox_22.Visible = false;
                                        }
                                    }
                                }
                                catch (Exception ek1kErr)
                                {
                                    this.exception(ek1kErr.ToString());
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For a condition with no lookup list, Enter opens the row's dialog through
                    // Button_22_Click.
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        Button_22_Click(sender, e);
                    }
                }
            }
            catch (Exception er1kz)
            {
                this.exception(er1kz.ToString());
            }
        }
        //비용수익 end

        private void Listbox_32_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse pick for the third row, using slots data1[6] and data1[7] and the boxes
            // Textbox_31 and Textbox_32. This row has no group condition, so the stored value is
            // always the code and the shown text joined by a comma.
            if (Listbox_32.Items.Count != 0 && Listbox_32.SelectedItems.Count != 0)
            {
                // Read before data1[6] may be filled, so it still tells whether Textbox_31 should
                // show the pick as well.
                bool start_empty = data1[6] == "";
                data1[7] = quick_code[Listbox_32.SelectedIndex] + "," + Listbox_32.SelectedItem;
                if (data1[6] == "")
                {
                    data1[6] = quick_code[Listbox_32.SelectedIndex] + "," + Listbox_32.SelectedItem;
                }
                // Setting Text from code does not raise KeyUp, so the list is not queried again.
                Textbox_32.Text = Listbox_32.SelectedItem.ToString();
                if (start_empty)
                {
                    Textbox_31.Text = Listbox_32.SelectedItem.ToString();
                }
                if (Listbox_32.Visible)
                {
                    Listbox_32.Visible = false;
                }
                Textbox_32.Focus();
            }
        }

        private void Listbox_32_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Copies the highlighted entry into Textbox_32 and selects it for replacement. A
            // SelectedIndex of -1 means there is nothing to copy.
            if (Listbox_32.SelectedIndex != -1)
            {
                Textbox_32.Text = Listbox_32.SelectedItem.ToString();
                Textbox_32.SelectAll();
            }
        }

        private void Listbox_32_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp sees the selection the key produced. With nothing selected, focus returns to
            // the box and the list hides.
            if (Listbox_32.SelectedIndex != -1)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                {
                    if (Listbox_32.SelectedItems.Count != 0)
                    {
                        // Stores the pick the same way as the mouse handler, then hides the list
                        // and moves focus to Textbox_41, the first box of the fourth row.
                        bool start_empty = data1[6] == "";
                        data1[7] = quick_code[Listbox_32.SelectedIndex] + "," + Listbox_32.SelectedItem;
                        if (data1[6] == "")
                        {
                            data1[6] = quick_code[Listbox_32.SelectedIndex] + "," + Listbox_32.SelectedItem;
                        }
                        Textbox_32.Text = Listbox_32.SelectedItem.ToString();
                        if (start_empty)
                        {
                            Textbox_31.Text = Listbox_32.SelectedItem.ToString();
                        }
                        Listbox_32.Visible = false;
                        Textbox_41.Focus();
                    }
                    return;
                }
                // Up on the first entry, including arriving there from the second, returns focus
                // to Textbox_32 with its text selected.
                if (e.KeyCode.ToString() == "Up" && Listbox_32.SelectedItem == Listbox_32.Items[0])
                {
                    Textbox_32.Focus();
                    Textbox_32.SelectAll();
                    return;
                }
            }
            else
            {
                Textbox_32.Focus();
                Listbox_32.Visible = false;
            }
        }

        private void Listbox_32_Leave(object sender, System.EventArgs e)
        {
            // The list stays open only when focus went back to Textbox_32.
            if (!Textbox_32.Focused)
            {
                Listbox_32.Visible = false;
            }
        }

        private void Textbox_32_Leave(object sender, System.EventArgs e)
        {
            // Keeps Listbox_32 open when focus moves from the box into it.
            if (!Listbox_32.Focused && Listbox_32.Visible)
            {
                Listbox_32.Visible = false;
            }
        }

        private void Textbox_32_KeyUp(object sender, KeyEventArgs e)
        {
            // Same input-method guard as the other boxes.
            if ((int)e.KeyCode == 229) return;
            try
            {
                // StartsWith avoids a Substring throw on short conditions in this test. The later
                // Substring(0, 3) runs only after StartsWith has passed, so it always has three
                // characters.
                if (where_name[3] == "상품" || where_name[3] == "사원" || where_name[3].StartsWith("거래처", StringComparison.Ordinal))
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Up)
                    {
                        if (Listbox_32.Visible)
                        {
                            Listbox_32.Focus();
                            if (Listbox_32.Items.Count != 0)
                            {
                                Listbox_32.SelectedItem = Listbox_32.Items[0];
                            }
                        }
                        return;
                    }
                    else
                    {
                        if (e.KeyCode == System.Windows.Forms.Keys.Down)
                        {
                            Listbox_32.Focus();
                            if (Listbox_32.Items.Count != 0)
                            {
                                Listbox_32.SelectedItem = Listbox_32.Items[0];
                            }
                            return;
                        }
                        else
                        {
                            if (e.KeyCode == System.Windows.Forms.Keys.F12)
                            {
                                // Here F12 opens the row's dialog without hiding the list first,
                                // and any exception goes to the outer catch.
                                Button_32_Click(new object(), new EventArgs());
                                return;
                            }
                            // Enter moves to Textbox_41 without accepting a list entry, leaving
                            // data1[6] and data1[7] unchanged.
                            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                            {
                                Listbox_32.Visible = false;
                                Textbox_41.Focus();
                                return;
                            }
                            else
                            {
                                try
                                {
                                    Listbox_32.Items.Clear();
                                    // A blank box hides the list and skips the query.
                                    if (Textbox_32.Text.Trim() != "")
                                    {
                                        DataTable dt1 = new DataTable("aaa");
                                        if (where_name[3] == "상품")
                                        {
                                            dt1 = this.Dbconn.quick_search_product_1(Textbox_32.Text);
                                        }
                                        else
                                        {
                                            if (where_name[3] == "사원")
                                            {
                                                dt1 = this.Dbconn.quick_search_user(Textbox_32.Text);
                                            }
                                            else
                                            {
                                                if (where_name[3].Substring(0, 3) == "거래처")
                                                {
                                                    // Passes the characters at positions 3 and 4, so the
                                                    // condition needs at least five characters; four
                                                    // exactly makes Substring throw.
                                                    dt1 = this.Dbconn.quick_search_office(Textbox_32.Text, where_name[3].Substring(3, 2));
                                                }
                                            }
                                        }
                                        if (dt1.Rows.Count != 0)
                                        {
                                            // Only quick_num and quick_code are refilled here.
                                            // This row's list handlers read only quick_code, so
                                            // quick_name can keep another row's values.
                                            quick_num = new int[dt1.Rows.Count];
                                            quick_code = new string[dt1.Rows.Count];
                                            for (int i = 0; i < dt1.Rows.Count; i++)
                                            {
                                                // Column 0 must parse as an integer. Otherwise the
                                                // loop stops early and the catch runs before the
                                                // list is shown.
                                                quick_num[i] = Convert.ToInt32(dt1.Rows[i][0].ToString());
                                                quick_code[i] = dt1.Rows[i]["code"].ToString();
                                                if (where_name[3] == "상품")
                                                {
                                                    Listbox_32.Items.Add(dt1.Rows[i]["name"] + "," + dt1.Rows[i]["pstandard"] + "," + dt1.Rows[i]["pdstandard"]);
                                                }
                                                else
                                                {
                                                    Listbox_32.Items.Add(dt1.Rows[i]["name"]);
                                                }
                                            }
                                        }
                                        // Shown even with no rows, which signals that nothing
                                        // matched.
                                        Listbox_32.Visible = true;
                                    }
                                    else
                                    {
                                        if (Listbox_32.Visible)
                                        {
                                            Listbox_32.Visible = false;
                                        }
                                    }
                                }
                                catch (Exception eok3kErr)
                                {
                                    this.exception(eok3kErr.ToString());
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For conditions without a lookup list, Enter opens the row's dialog through
                    // Button_32_Click.
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        Button_32_Click(sender, e);
                    }
                }
            }
            catch (Exception ek3kErr)
            {
                this.exception(ek3kErr.ToString());
            }
        }

        private void Listbox_42_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse pick for the fourth row, using slots data1[8] and data1[9] and the boxes
            // Textbox_41 and Textbox_42. The stored value is the code and the shown text joined by
            // a comma, e.g. "A01,Foo".
            if (Listbox_42.Items.Count != 0 && Listbox_42.SelectedItems.Count != 0)
            {
                // Read before data1[8] may be filled, so it still tells whether Textbox_41 should
                // show the pick as well.
                bool start_empty = data1[8] == "";
                data1[9] = quick_code[Listbox_42.SelectedIndex] + "," + Listbox_42.SelectedItem;
                // A blank first value takes the same pick, giving a range of one value.
                if (data1[8] == "")
                {
                    data1[8] = quick_code[Listbox_42.SelectedIndex] + "," + Listbox_42.SelectedItem;
                }
                // Setting Text from code raises no KeyUp, so no new query starts.
                Textbox_42.Text = Listbox_42.SelectedItem.ToString();
                if (start_empty)
                {
                    Textbox_41.Text = Listbox_42.SelectedItem.ToString();
                }
                if (Listbox_42.Visible)
                {
                    Listbox_42.Visible = false;
                }
                // Focus stays on Textbox_42 after a mouse pick, and the list is hidden.
                Textbox_42.Focus();
            }
        }
    }
}
