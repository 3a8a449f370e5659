/*
 * Event handlers for the DIAGRAM report form: they keep the data1 filter slots in step with the
 * condition text boxes and quick-search list boxes, run search, print, Excel export and help from
 * menus, toolbar and keys, and paint the form's decorations and wait panel. Quick search fills
 * quick_code (or quick_name) and a list box in parallel by index, and picking an item writes
 * "code,text" into data1, with even slots for a condition row's first box and odd slots for its
 * second. print_go sets Main.running while it works, and toolBar1_ButtonClick returns early while
 * that flag is set. Most handlers pass caught exceptions as text to this.exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace selvalin
{
  /// <summary>
  /// DIAGRAM에 대한 요약 설명입니다.
  /// </summary>
  public partial class DIAGRAM : System.Windows.Forms.Form
  {
    #region 폼이벤트

    /// <summary>
    /// Clears data1[6] when Textbox_31 becomes blank, so an emptied box leaves no stale code
    /// behind; data1[6] is the first slot of the fourth condition row.
    /// </summary>
    private void Textbox_3_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_31.Text.Trim() == "")
        data1[6] = "";
    }

    /// <summary>
    /// Clears data1[8], the first slot of the fifth condition row, when Textbox_41 is blank.
    /// </summary>
    private void Textbox_4_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_41.Text.Trim() == "")
        data1[8] = "";
    }

    /// <summary>
    /// The remaining TextChanged handlers clear the odd slot (1, 3, 5, 7, 9) that belongs to the
    /// second box of each condition row whenever that box is emptied or holds only spaces.
    /// </summary>
    private void Textbox_02_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_02.Text.Trim() == "")
        data1[1] = "";
    }

    private void Textbox_12_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_12.Text.Trim() == "")
        data1[3] = "";
    }

    private void Textbox_22_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_22.Text.Trim() == "")
        data1[5] = "";
    }

    private void Textbox_32_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_32.Text.Trim() == "")
        data1[7] = "";
    }

    private void Textbox_42_TextChanged(object sender, EventArgs e)
    {
      if (Textbox_42.Text.Trim() == "")
        data1[9] = "";
    }

    /// <summary>
    /// Draws one two-tone vertical mark per condition row, then an etched line across the top.
    /// </summary>
    private void Gbox2_Paint(object sender, PaintEventArgs e)
    {
      Pen myPen = new Pen(SystemColors.ControlDark);
      Pen myPen1 = new Pen(SystemColors.ControlLightLight);
      int y = 12;
      int length2 = 29;
      Graphics g = e.Graphics;
      // Each mark is 17 px tall and marks step down by 24 px, so the first covers y 12 to 29 and
      // the second y 36 to 53; a where_count of 0 draws none.
      for (int i = 0; i < where_count; i++)
      {
        // A dark line at x 3 beside a light line at x 4 gives a sunken look.
        g.DrawLine(myPen, 3, y, 3, length2);
        g.DrawLine(myPen1, 4, y, 4, length2);
        y += 24;
        length2 += 24;
      }

      // White, dark, white lines at y 1 to 3 span panel1's width, not the group box's own width.
      e.Graphics.DrawLine(new Pen(Color.White), 0, 1, panel1.Width, 1);
      e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, 2, panel1.Width, 2);
      e.Graphics.DrawLine(new Pen(Color.White), 0, 3, panel1.Width, 3);
    }

    
    /// <summary>
    /// Paints the fixed wait message at set offsets inside the wait panel.
    /// </summary>
    private void panel1_Paint(object sender, PaintEventArgs e)
    {
      Brush myBrush = new SolidBrush(Color.Black);
      e.Graphics.DrawString("처리중입니다.", Font, myBrush, 80, 10);
      e.Graphics.DrawString("잠시만 기다려 주십시요...", Font, myBrush, 50, 28);
    }

    private void item_help_Click(object sender, EventArgs e)
    {
      // Opens probe.chm from the application's start folder at its keyword index with a fixed
      // keyword; F1 in DIAGRAM_KeyUp does the same.
      Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", HelpNavigator.KeywordIndex, "보고서");
    }

    private void item_excel_Click(object sender, EventArgs e)
    {
      // Export runs only when the list view has rows.
      if (this.Listview.Items.Count != 0)
        this.excel_out();
    }

    /// <summary>
    /// Both print and preview menu items call print_go; whether it previews or prints directly is
    /// decided by the preview field, not by which item was clicked.
    /// </summary>
    private void item_print_Click(object sender, EventArgs e)
    {
      this.print_go();
    }

    

    private void item_preview_Click(object sender, EventArgs e)
    {
      this.print_go();
    }

    

    private void item_setup_Click(object sender, EventArgs e)
    {
      // Shows the printer dialog bound to a new PrintDocument created here, then disposes the
      // dialog.
      PrintDocument pd = new PrintDocument();
      PrintDialog printDialog1 = new PrintDialog();
      printDialog1.Document = pd;
      printDialog1.ShowDialog();

      ((IDisposable)printDialog1).Dispose();
    }


    private void item_close_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void DIAGRAM_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        // With Ctrl held: Ctrl+F always runs the search, while Ctrl+P and Ctrl+E print or export
        // only when the list view has rows.
        if (e.Control)
        {
          if (e.KeyCode == Keys.F)
            this.Button_1_search_Click(sender, e);
          if (this.Listview.Items.Count != 0 && e.Control)
          {
            if (e.KeyCode == Keys.P)
              this.print_go();
            else if (e.KeyCode == Keys.E && this.Listview.Items.Count != 0)
              this.excel_out();
          }
        }
        else if (!e.Alt)
        {
          if (e.KeyCode == Keys.F1)
            Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", HelpNavigator.KeywordIndex, "보고서");
          else if (e.KeyCode == Keys.Escape)
            this.Close();
          else if (e.KeyCode == Keys.F5)
            this.Main.Menu_click("매출전표");
          else if (e.KeyCode == Keys.F6)
            this.Main.Menu_click("매입전표");
          else if (e.KeyCode == Keys.F7)
            this.Main.Menu_click("지급전표");
          else if (e.KeyCode == Keys.F8)
            this.Main.Menu_click("수금전표");
          else if (e.KeyCode == Keys.F9)
            this.Main.Menu_click("입출금전표");
          else if (e.KeyCode == Keys.F2 && this.Button_quick.Visible)
            this.Button_quick_Click(sender, e);
        }
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

    private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
      // While print_go is running the toolbar is ignored, so a second print or search cannot start
      // on top of it.
      if (this.Main.running == true)
        return;
      try
      {
        // Buttons are told apart by image index: 0 prints, 1 searches; any other index does
        // nothing.
        switch (e.Button.ImageIndex)
        {
          case 0:
            this.print_go();
            break;
          case 1:
            this.Button_1_search_Click(sender, new EventArgs());
            break;
        }
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }



    private void DIAGRAM_Load(object sender, EventArgs e)
    {
      // The first flag makes the automatic search run only on the first load, and only if the
      // search button is enabled at that moment.
      if (!this.first)
        return;
      this.first = false;
      if (!this.Button_1_search.Enabled)
        return;
      this.Button_1_search_Click(sender, e);
    }


    private void Datetime_end_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        // Only F12 is handled; any other key returns at once.
        if (e.KeyCode != Keys.F12)
          return;
        // F12 sends a fixed window message through SendMessage to the picker's own handle, so the
        // key is translated into that message for the control.
        DIAGRAM.SendMessage(((DateTimePicker)sender).Handle, 256U, 115, 4063233);
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

  
    /// <summary>
    /// Any button on this toolbar opens the selected row's link, exactly as a double click on the
    /// list would.
    /// </summary>
    private void Toolbar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
      this.Listview_DoubleClick(new object(), new EventArgs());
    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
      // checkBox1 acts as an exclusive choice: checking it clears boxes 2 to 8, and unchecking it
      // does nothing here.
      if (!this.checkBox1.Checked)
        return;
      this.checkBox2.Checked = false;
      this.checkBox3.Checked = false;
      this.checkBox4.Checked = false;
      this.checkBox5.Checked = false;
      this.checkBox6.Checked = false;
      this.checkBox7.Checked = false;
      this.checkBox8.Checked = false;
      // If boxes 2 to 8 are wired to checkBox4_CheckedChanged, clearing them one by one can
      // uncheck checkBox1 while some are still checked; setting it again afterwards restores it.
      this.checkBox1.Checked = true;
    }

    private void checkBox4_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecks checkBox1 as soon as any of boxes 2 to 8 is checked; when all of them are clear,
      // checkBox1 is left as it is.
      if (!this.checkBox2.Checked && !this.checkBox3.Checked && (!this.checkBox4.Checked && !this.checkBox5.Checked) && (!this.checkBox6.Checked && !this.checkBox7.Checked && !this.checkBox8.Checked))
        return;
      this.checkBox1.Checked = false;
    }

    private void DIAGRAM_Resize(object sender, EventArgs e)
    {
      try
      {
        // Bounds are saved only in the Normal state, so minimizing or maximizing never overwrites
        // the stored normal size and position.
        if (this.WindowState != FormWindowState.Normal)
          return;
        this.width = this.Width;
        this.height = this.Height;
        this.top = this.Top;
        this.left = this.Left;
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

    private void DIAGRAM_Move(object sender, EventArgs e)
    {
      try
      {
        // Same rule as DIAGRAM_Resize, so a move while minimized or maximized keeps the saved
        // normal bounds.
        if (this.WindowState != FormWindowState.Normal)
          return;
        this.width = this.Width;
        this.height = this.Height;
        this.top = this.Top;
        this.left = this.Left;
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

  
    private void Listview_DoubleClick(object sender, EventArgs e)
    {
      try
      {
        // The linker value decides the action: 1 opens the voucher behind the row, 5 opens a
        // related detail report, and any other value does nothing.
        if (this.linker == 1)
        {
          if (this.dt.Rows.Count != 0 && this.Listview.SelectedItems.Count != 0 && this.Listview.SelectedItems[0].Tag.ToString() != "")
          {
            // Each list item's Tag holds the index of its source row in dt.
            DataRow dataRow = this.dt.Rows[Convert.ToInt32(this.Listview.SelectedItems[0].Tag)];
            // An empty keyindex or -1 marks a row with no linked voucher.
            if (dataRow["keyindex"].ToString() != "" && dataRow["keyindex"].ToString() != "-1")
            {
              // chase_link returns a kind code: 1 and 2 open a trade editor, 3 to 5 open another
              // editor, each with the type string shown; any other code opens nothing.
              int num2 = this.Dbconn.chase_link(this.Dbconn.ConvertInt64(dataRow["keyindex"].ToString()));
              if (num2 == 1)
                this.Main.update_trade(this.Dbconn.ConvertInt64(dataRow["keyindex"].ToString()), "매입", true);
              else if (num2 == 2)
                this.Main.update_trade(this.Dbconn.ConvertInt64(dataRow["keyindex"].ToString()), "매출", true);
              else if (num2 == 3)
                this.Main.update_other(this.Dbconn.ConvertInt64(dataRow["keyindex"].ToString()), "수금");
              else if (num2 == 4)
                this.Main.update_other(this.Dbconn.ConvertInt64(dataRow["keyindex"].ToString()), "지급");
              else if (num2 == 5)
                this.Main.update_other(this.Dbconn.ConvertInt64(dataRow["keyindex"].ToString()), "기타입");
            }
          }
        }
        else
        {
          if (this.linker != 5)
            return;
          DataRow dataRow = this.dt.Rows[Convert.ToInt32(this.Listview.SelectedItems[0].Tag)];
          // A hidden value that is empty, "0" or "-1" marks a row with no link target.
          if (this.dt.Rows.Count == 0 || this.Listview.SelectedItems.Count == 0 || (dataRow["hidden"].ToString() == "" || dataRow["hidden"].ToString() == "0") || dataRow["hidden"].ToString() == "-1")
            return;
          // type_sub picks the target report; the last two arguments are comma-joined row fields,
          // for example "P01,Bolt,M6,10mm" for a stock row.
          if (this.type_sub == "미수미지급집계표")
            this.Main.diagram_show_link("거래처원장", "", dataRow["o_name"].ToString(), dataRow["o_code"].ToString() + "," + dataRow["o_name"].ToString());
          if (this.type_sub == "은행계좌잔고현황")
            this.Main.diagram_show_link("은행계좌명세서", "", dataRow["bname"].ToString(), dataRow["b_num"].ToString() + "," + dataRow["bname"].ToString());
          if (!(this.type_sub == "재고현황"))
            return;
          this.Main.diagram_show_link("입출고명세서", "", dataRow["pname"].ToString() + "," + dataRow["pstandard"].ToString() + "," + dataRow["pdstandard"].ToString(), dataRow["p_num"].ToString() + "," + dataRow["pname"].ToString() + "," + dataRow["pstandard"].ToString() + "," + dataRow["pdstandard"].ToString());
        }
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

      /// <summary>
      /// Builds a printable copy of the list data and shows it in Print_allist as a preview or
      /// sends it to the printer, with the wait panel up and Main.running set meanwhile.
      /// </summary>
      private void print_go()
      {
          // Centers the 280 px wait panel horizontally: a form 800 px wide gives x = 260, while a
          // form narrower than 280 px puts it at x = 10.
          if (base.Size.Width < 280)
          {
              this.Panel_wait.Location = new Point(10, this.Panel_wait.Location.Y);
          }
          else
          {
              this.Panel_wait.Location = new Point((base.Size.Width - 280) / 2, this.Panel_wait.Location.Y);
          }
          this.Panel_wait.Show();
          // Refresh paints the panel at once, before the long work below holds the UI thread.
          this.Panel_wait.Refresh();
          this.Main.running = true;
          this.Cursor = Cursors.WaitCursor;
          this.Listview.Cursor = Cursors.WaitCursor;
          if (this.Listview.Items.Count != 0)
          {
              this.save_form();
              // Any previous final table is removed so the new one can be added under the same
              // name.
              if (this.Ds_print.Tables.Contains("final"))
              {
                this.Ds_print.Tables.Remove("final");
              }
              DataTable table = this.dt.Copy();
              table.TableName = "final";
              // Walks backwards so RemoveAt(i) never shifts rows not yet visited; index i in the
              // copy still matches row i in dt.
              for (int i = table.Rows.Count - 1; i > -1; i--)
              {
                  // A RowError starting with "1" marks a row that may be hidden; it is dropped
                  // when the type_sub table in dsss has a row whose nums equals that RowError and
                  // whose visible is "0".
                  if ((this.dt.Rows[i].RowError.Length > 0) && (this.dt.Rows[i].RowError.Substring(0, 1) == "1"))
                  {
                      for (int k = 0; k < this.dsss.Tables[this.type_sub].Rows.Count; k++)
                      {
                          if ((this.dsss.Tables[this.type_sub].Rows[k]["nums"].ToString() == this.dt.Rows[i].RowError) && (this.dsss.Tables[this.type_sub].Rows[k]["visible"].ToString() == "0"))
                          {
                              table.Rows.RemoveAt(i);
                          }
                      }
                  }
              }
              try
              {
                  // Each menu item of Context_view stands for the column at the same index;
                  // unchecked ones are removed, starting from the end so earlier indices stay
                  // valid.
                  for (int m = this.Context_view.MenuItems.Count - 1; m >= 0; m--)
                  {
                      if (!this.Context_view.MenuItems[m].Checked)
                      {
                          table.Columns.RemoveAt(m);
                      }
                  }
              }
              catch (Exception exception)
              {
                  this.exception(exception.ToString());
              }
              // Forces exactly 19 columns named header1 to header19 for the print layout: with 5
              // columns left, they are renamed header1 to header5 and header6 to header19 are
              // added empty.
              for (int j = 0; j < 0x13; j++)
              {
                  if ((table.Columns.Count - 1) < j)
                  {
                      table.Columns.Add("header" + (j + 1));
                      continue;
                  }
                  table.Columns[j].ColumnName = "header" + (j + 1);
              }
              this.Ds_print.Tables.Add(table);
              
              selvalin.Print_allist print = new Print_allist();
              
              try
              {
                // setting_basic receives the report type and the data set holding the final table.
                print.setting_basic(this.type, this.Ds_print);
                if (this.preview)
                {
                    print.ShowDialog();
                } 
                else
                {
                    print.print(false); 
                }
            }
            finally
            {
                // The print form is disposed whether previewing or printing throws or not.
                if (print != null)
                {
                    print.Dispose();
                }
            }
        }
        // The wait panel, cursors and running flag are reset even when the list was empty and
        // nothing was printed.
        this.Panel_wait.Hide();
        this.Listview.Cursor = Cursors.Arrow;
        this.Cursor = Cursors.Arrow;
        this.Main.running = false;
    }

    /// <summary>
    /// Taking an item stores "code,text" in data1[0] (for example "A01,Kim") and, only when the
    /// second box is still empty, copies the same value into data1[1] and Textbox_02.
    /// </summary>
    private void Listbox_01_MouseUp(object sender, MouseEventArgs e)
    {
      if (this.Listbox_01.Items.Count == 0 || this.Listbox_01.SelectedItems.Count == 0)
        return;
      // quick_code is filled in the same order as Listbox_01's items, so SelectedIndex picks the
      // matching code.
      data1[0] = quick_code[Listbox_01.SelectedIndex] + "," + Listbox_01.SelectedItem.ToString();
      this.Textbox_01.Text = this.Listbox_01.SelectedItem.ToString();
      if (data1[1] == "")
      {
        data1[1] = quick_code[Listbox_01.SelectedIndex] + "," + Listbox_01.SelectedItem.ToString();
        this.Textbox_02.Text = this.Listbox_01.SelectedItem.ToString();
      }
      if (Listbox_01.Visible)
        Listbox_01.Visible = false;
      this.Textbox_02.Focus();
    }

    private void Listbox_01_SelectedValueChanged(object sender, EventArgs e)
    {
      // Moving through the list previews the item in Textbox_01 without storing anything in data1.
      if (this.Listbox_01.SelectedIndex == -1)
        return;
      this.Textbox_01.Text = this.Listbox_01.SelectedItem.ToString();
      this.Textbox_01.SelectAll();
    }
    
    private void Listbox_01_KeyUp(object sender, KeyEventArgs e)
    {
      if (this.Listbox_01.SelectedIndex != -1)
      {
        // Enter takes the item the same way as a mouse click; Up on the first item hands focus
        // back to the text box.
        if (e.KeyCode == Keys.Return)
        {
          if (this.Listbox_01.SelectedItems.Count == 0)
            return;
          data1[0] = quick_code[Listbox_01.SelectedIndex] + "," + Listbox_01.SelectedItem.ToString();
          Textbox_01.Text = Listbox_01.SelectedItem.ToString();
          if (data1[1] == "")
          {
            data1[1] = quick_code[Listbox_01.SelectedIndex] + "," + Listbox_01.SelectedItem.ToString();
            this.Textbox_02.Text = this.Listbox_01.SelectedItem.ToString();
          }
          if (Listbox_01.Visible)
            Listbox_01.Visible = false;
          this.Textbox_02.Focus();
        }
        else
        {
          if (e.KeyCode != Keys.Up || this.Listbox_01.SelectedItem != this.Listbox_01.Items[0])
            return;
          this.Textbox_01.Focus();
          this.Textbox_01.SelectAll();
        }
      }
      else
      {
        this.Textbox_01.Focus();
        Listbox_01.Visible = false;
      }
    }

    private void Listbox_01_Leave(object sender, EventArgs e)
    {
      // The list stays open while focus is in its text box, so moving between the two does not
      // close it.
      if (this.Textbox_01.Focused)
        return;
      this.Listbox_01.Visible = false;
    }

  
    private void Textbox_01_Leave(object sender, EventArgs e)
    {
      // Hides the list only when it is visible and focus has not moved into it.
      if (this.Listbox_01.Focused || !this.Listbox_01.Visible)
        return;
      this.Listbox_01.Visible = false;
    }

   
    private void Textbox_01_KeyUp(object sender, KeyEventArgs e)
    {
      
      // Key value 229 is ignored, both here and as a KeyCode below.
      if (e.KeyValue == 229)
        return;

      try
      {
        if ((int)e.KeyCode == 229)
          return;
        // Live lookup runs only when the first condition is 상품, 사원 or starts with 거래처; for any
        // other condition Enter just runs Button_01_Click.
        if (this.where_name[0] == "상품" || this.where_name[0] == "사원" || this.where_name[0].Substring(0, 3) == "거래처")
        {
          // Up enters the list only when it is already visible, while Down enters it at once; both
          // select the first item when there is one.
          if (e.KeyCode == Keys.Up)
          {
            if (!this.Listbox_01.Visible)
              return;
            this.Listbox_01.Focus();
            if (this.Listbox_01.Items.Count == 0)
              return;
            this.Listbox_01.SelectedItem = this.Listbox_01.Items[0];
          }
          else if (e.KeyCode == Keys.Down)
          {
            this.Listbox_01.Focus();
            if (this.Listbox_01.Items.Count == 0)
              return;
            this.Listbox_01.SelectedItem = this.Listbox_01.Items[0];
          }
          else if (e.KeyCode == Keys.F12)
          {
            try
            {
              if (this.Listbox_01.Visible)
                this.Listbox_01.Visible = false;
              this.Button_01_Click(new object(), new EventArgs());
            }
            catch (Exception ex)
            {
              this.exception(ex.ToString());
            }
          }
          else if (e.KeyCode == Keys.Return)
          {
            this.Listbox_01.Visible = false;
            this.Textbox_02.Focus();
          }
          else
          {
            try
            {
              // Any other key reruns the lookup on the current text; blank text hides the list
              // instead.
              this.Listbox_01.Items.Clear();
              if (this.Textbox_01.Text.Trim() != "")
              {
                DataTable dataTable = new DataTable("aaa");
                if (this.where_name[0] == "상품")
                {
                  dataTable = this.Dbconn.quick_search_product_1(this.Textbox_01.Text);
                }
                else if (this.where_name[0] == "사원")
                {
                  dataTable = this.Dbconn.quick_search_user(this.Textbox_01.Text);
                }
                else if (this.where_name[0].Substring(0, 3) == "거래처")
                {
                  // For 거래처 conditions the two characters after the three-character prefix are
                  // passed to the office search.
                  dataTable = this.Dbconn.quick_search_office(this.Textbox_01.Text, this.where_name[0].Substring(3, 2));
                }
                if (dataTable.Rows.Count != 0)
                {
                  // quick_num and quick_code are rebuilt to match the new result rows by index,
                  // keeping them parallel with the list items.
                  this.quick_num = new int[dataTable.Rows.Count];
                  this.quick_code = new string[dataTable.Rows.Count];
                  for (int index = 0; index < dataTable.Rows.Count; ++index)
                  {
                    this.quick_num[index] = Convert.ToInt32(dataTable.Rows[index][0].ToString());
                    this.quick_code[index] = dataTable.Rows[index]["code"].ToString();
                    if (this.where_name[0] == "상품")
                    {
                      DataRow dataRow = dataTable.Rows[index];
                      // Product items show name, pstandard and pdstandard joined by commas so
                      // products that share a name can be told apart.
                      this.Listbox_01.Items.Add(dataRow["name"].ToString() + "," + dataRow["pstandard"].ToString() + "," + dataRow["pdstandard"].ToString());
                    }
                    else
                      this.Listbox_01.Items.Add(dataTable.Rows[index]["name"]);
                  }
                }
                // The list is shown even when the search returned no rows, leaving it visible but
                // empty.
                this.Listbox_01.Visible = true;
              }
              else if (this.Listbox_01.Visible)
              {
                this.Listbox_01.Visible = false;
              }
            }
            catch (Exception ex)
            {
              this.exception(ex.ToString());
            }
          }
        }
        else if (e.KeyCode == Keys.Return)
        {
          this.Button_01_Click(sender, e);
        }
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

    private void Listbox_11_MouseUp(object sender, MouseEventArgs e)
    {
      try
      {
        if (this.Listbox_11.Items.Count == 0 || this.Listbox_11.SelectedItems.Count == 0)
          return;
        // Read before data1[3] changes, so Textbox_12 is filled only when the second slot was
        // empty at the start.
        bool fill_to = this.data1[3] == "";
        // For 채권채무그룹 the stored value is the quick_name entry alone, with no code prefix; other
        // conditions store "code,text".
        if (this.where_name[1] == "채권채무그룹")
        {
          data1[2] = quick_name[Listbox_11.SelectedIndex].ToString();
          if (data1[3] == "")
          {
            data1[3] = quick_name[Listbox_11.SelectedIndex].ToString();
          }
        }
        else
        {
          data1[2] = quick_code[Listbox_11.SelectedIndex] + "," + Listbox_11.SelectedItem.ToString();
          if (this.data1[3] == "")
            this.data1[3] = quick_code[Listbox_11.SelectedIndex] + "," + Listbox_11.SelectedItem.ToString();
        }
        this.Textbox_11.Text = this.Listbox_11.SelectedItem.ToString();
        if (fill_to)
          this.Textbox_12.Text = this.Listbox_11.SelectedItem.ToString();
        if (this.Listbox_11.Visible)
          this.Listbox_11.Visible = false;
        this.Textbox_11.Focus();
        // Selecting an item enables the search and quick-search buttons if they were disabled.
        if (this.Button_1_search.Enabled)
          return;
        this.Button_1_search.Enabled = true;
        this.Button_quick.Enabled = true;
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

    private void Listbox_11_SelectedValueChanged(object sender, EventArgs e)
    {
      try
      {
        // Previews the highlighted item in Textbox_11 without storing it.
        if (this.Listbox_11.SelectedIndex == -1)
          return;
        this.Textbox_11.Text = this.Listbox_11.SelectedItem.ToString();
        this.Textbox_11.SelectAll();
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

    private void Listbox_11_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        if (this.Listbox_11.SelectedIndex != -1)
        {
          // Enter takes the item like a mouse click but moves focus to Textbox_12; Up on the first
          // item returns to Textbox_11.
          if (e.KeyCode == Keys.Return)
          {
            if (this.Listbox_11.SelectedItems.Count == 0)
              return;
            bool fill_to = this.data1[3] == "";
            if (this.where_name[1] == "채권채무그룹")
            {
              data1[2] = quick_name[Listbox_11.SelectedIndex].ToString();
              if (data1[3] == "")
                data1[3] = quick_name[Listbox_11.SelectedIndex].ToString();
            }
            else
            {
              data1[2] = quick_code[Listbox_11.SelectedIndex] + "," + Listbox_11.SelectedItem.ToString();
              if (this.data1[3] == "")
                this.data1[3] = quick_code[Listbox_11.SelectedIndex] + "," + Listbox_11.SelectedItem.ToString();
            }
            this.Textbox_11.Text = this.Listbox_11.SelectedItem.ToString();
            if (fill_to)
              this.Textbox_12.Text = this.Listbox_11.SelectedItem.ToString();
            this.Listbox_11.Visible = false;
            this.Textbox_12.Focus();
            if (this.Button_1_search.Enabled)
              return;
            this.Button_1_search.Enabled = true;
            this.Button_quick.Enabled = true;
          }
          else
          {
            if (e.KeyCode != Keys.Up || this.Listbox_11.SelectedItem != this.Listbox_11.Items[0])
              return;
            this.Textbox_11.Focus();
            this.Textbox_11.SelectAll();
          }
        }
        else
        {
          this.Textbox_11.Focus();
          this.Listbox_11.Visible = false;
        }
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }

    private void Listbox_11_Leave(object sender, EventArgs e)
    {
      try
      {
        // Keeps the list open while focus is in Textbox_11.
        if (this.Textbox_11.Focused)
          return;
        this.Listbox_11.Visible = false;
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }
    

    
    private void Textbox_11_Leave(object sender, EventArgs e)
    {
      try
      {
        // Hides the list only when it is visible and focus did not move into it.
        if (this.Listbox_11.Focused || !this.Listbox_11.Visible)
          return;
        this.Listbox_11.Visible = false;
      }
      catch (Exception ex)
      {
        this.exception(ex.ToString());
      }
    }
    #endregion
  }
}
