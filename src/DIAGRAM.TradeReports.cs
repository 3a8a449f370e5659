/*
 * Saves the report window's layout when it closes and fills the window with report data. On
 * closing, save_form rereads config.xml and config_sum.xml from the startup folder, writes this
 * window's size, position, window state and column choices into them, and writes them back; only
 * then is the handle passed to Main.form_close. Each fill_ method picks a date range, from the two
 * date pickers or today's date, and passes it with entries of data1 to a Dbconn2 or Dbconn5 query.
 * It stores the returned table in dt, then calls Fill_data and All_statement_dataset with a report
 * title and text box values. The inventory reports first turn eight check boxes into a filter
 * clause for the query.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using AxSHDocVw;

namespace selvalin
{
    public partial class DIAGRAM : Form
    {

        /// <summary>
        /// The layout is saved before the window handle goes to Main.form_close. save_form catches
        /// its own exceptions, so a failed save never stops that call. e.Cancel is never set here,
        /// so saving never cancels the close.
        /// </summary>
        private void DIAGRAM_Closing(object sender, CancelEventArgs e)
        {
            save_form();
            Main.form_close(this.Handle);
        }
        /// <summary>
        /// Runs three separate try blocks, so a failure in one step does not skip the later ones,
        /// and every error goes to exception. The two flags record whether each XML file was reread
        /// in full. The later blocks check them so that a data set whose reload failed is not
        /// written back over its file.
        /// </summary>
        private void save_form()
        {
            int a;
            String text = "";
            bool ds_read = false;
            bool dsss_read = false;
            try
            {

                // The rows are cleared before ReadXml, the same as for dsss below. That way the
                // reread file replaces what ds already held instead of adding its rows next to the
                // old ones.
                ds.Clear();

                // 메인폼, 컬럼폼, 합계컬럼폼 읽은후 초기화 .... 이것을 새로 저장 시키기 위해 xml 다불러 오도록 .....
                dsss.Clear();

                ds.ReadXml(Application.StartupPath + "\\config.xml");
                // This is set only after a full read. If config.xml fails to load, the exception
                // jumps past this line and past the read of config_sum.xml, so both flags stay
                // false and neither file is written back.
                ds_read = true;

                dsss.ReadXml(Application.StartupPath + "\\config_sum.xml");
                dsss_read = true;



                // Looks for the row of the form table whose name equals type_sub and stops at the
                // first match. If no row matches, no geometry is stored and the loop ends quietly.
                for (a = 0; a < ds.Tables["form"].Rows.Count; a++)
                {
                    if (ds.Tables["form"].Rows[a]["name"].ToString() == type_sub)
                    {
                        // The width, height, left and top fields are stored as they stand. The row
                        // keeps them as the window's last size and position.
                        ds.Tables["form"].Rows[a]["width"] = width;
                        ds.Tables["form"].Rows[a]["height"] = height;
                        ds.Tables["form"].Rows[a]["x"] = left;
                        ds.Tables["form"].Rows[a]["y"] = top;

                        // Any state other than Normal or Maximized is written as Mini.
                        // FormWindowState has only one other value, Minimized.
                        if (WindowState == FormWindowState.Normal)
                        {
                            ds.Tables["form"].Rows[a]["state"] = "Normal";
                        }
                        else if (WindowState == FormWindowState.Maximized)
                        {
                            ds.Tables["form"].Rows[a]["state"] = "Max";
                        }
                        else
                        {
                            ds.Tables["form"].Rows[a]["state"] = "Mini";
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.exception(ex.ToString());
            }
            try
            {
                // Column Information
                text = "";
                // The column table is named by the part of type before its first comma; a type
                // with no comma is used whole. If ds has no table of that name, the indexer
                // returns null. Then the loop throws as soon as Context_view has an item, and the
                // WriteXml below is skipped.
                String table_name = this.type.Split(',')[0];
                int i, j;
                // k indexes the list view's columns and advances only for checked menu items. So
                // the Nth checked menu item takes its width from the Nth column. This holds only
                // while the columns appear in the same order as the checked menu items.
                int k = 0;

                // Walks the menu items in order and, for each one, scans the rows for one whose
                // item text equals the menu text. Rows that match no menu item keep their stored
                // values.
                for (i = 0; i < this.Context_view.MenuItems.Count; i++)
                {
                    for (j = 0; j < ds.Tables[table_name].Rows.Count; j++)
                    {
                        if (this.Context_view.MenuItems[i].Text == ds.Tables[table_name].Rows[j]["item"].ToString())
                        {
                            if (this.Context_view.MenuItems[i].Checked == true)
                            {
                                // For example, with menu items A, B and C where only A and C are
                                // checked, A takes column 0's width and C takes column 1's, while
                                // B is marked hidden. If there are more checked items than
                                // columns, the column index throws and config.xml is not written.
                                ds.Tables[table_name].Rows[j]["visible"] = "1";
                                ds.Tables[table_name].Rows[j]["width"] = this.Listview.Columns[k].Width.ToString();
                                k++;
                            }
                            else
                            {
                                // An unchecked column keeps the width it had before; only its
                                // visible flag is cleared.
                                ds.Tables[table_name].Rows[j]["visible"] = "0";
                            }
                            text = text + "\n" + ds.Tables[table_name].Rows[j]["item"].ToString() + "=" + ds.Tables[table_name].Rows[j]["visible"].ToString();
                            // Stops at the first matching row, so a later row with the same item
                            // text is left unchanged.
                            break;
                        }
                    }
                }
                // config.xml is written here even if the geometry step above failed, as long as
                // config.xml was read back into ds.
                if (ds_read)
                {
                    ds.WriteXml(Application.StartupPath + "\\config.xml");
                }
            }
            catch (Exception ex)
            {
                this.exception(ex.ToString());
            }
            try
            {
                // config_sum.xml is rewritten only when it was read back and has a table for this
                // window. Otherwise the summary options are not saved.
                if (dsss_read && this.dsss.Tables.Contains(this.type_sub))
                {
                    // Column Information
                    for (int i = 0; i < this.dsss.Tables[this.type_sub].Rows.Count; i++)
                    {
                        // The outer loop runs over the rows and the inner one over the menu items,
                        // the reverse of the column step above. Each row takes the checked state
                        // of the first menu item with the same text. A row with no matching item
                        // is left as it was.
                        for (int j = 0; j < this.Context_sum.MenuItems.Count; j++)
                        {
                            if (this.Context_sum.MenuItems[j].Text == this.dsss.Tables[this.type_sub].Rows[i]["item"].ToString())
                            {
                                if (Context_sum.MenuItems[j].Checked == true)
                                {
                                    this.dsss.Tables[this.type_sub].Rows[i]["visible"] = "1";
                                }
                                else
                                {
                                    this.dsss.Tables[this.type_sub].Rows[i]["visible"] = "0";
                                }

                                try
                                {
                                    // Each matched row copies the checked state of item_view's
                                    // third menu item, so every matched row ends up with the same
                                    // check value. If item_view has fewer than three items, the
                                    // indexer throws. The empty catch then leaves check unchanged
                                    // and lets the loop go on.
                                    if (this.item_view.MenuItems[2].Checked == true)
                                    {
                                        this.dsss.Tables[this.type_sub].Rows[i]["check"] = "1";
                                    }
                                    else
                                    {
                                        this.dsss.Tables[this.type_sub].Rows[i]["check"] = "0";
                                    }
                                }
                                catch
                                {

                                }
                                break;
                            }
                        }
                    }
                    // Written once, after every row has been updated. This happens only on the
                    // path where the file was reread and the type_sub table exists.
                    this.dsss.WriteXml(Application.StartupPath + "\\config_sum.xml");
                }
            }
            catch (Exception ex)
            {
                this.exception(ex.ToString());
            }


        }

        /// <summary>
        /// 매출명세서
        /// </summary>
        private void fill_sale_detail()
        {
            try
            {
                // A type with no comma takes both ends of the range from the pickers. A type
                // containing a comma queries today's date for both ends. Dates are sent as the
                // first ten characters of the "u" format, which is the year-month-day part.
                if (this.type.Split(',').Length == 1)
                {
                    // data1 entries 2 to 7 pass through unchanged. The final argument is the
                    // checked state of item_view's last menu item, whatever that item is.
                    this.dt = this.Dbconn2.Db_sale_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3], data1[4], data1[5], data1[6], data1[7], this.item_view.MenuItems[this.item_view.MenuItems.Count - 1].Checked);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_sale_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], data1[3], data1[4], data1[5], data1[6], data1[7], this.item_view.MenuItems[this.item_view.MenuItems.Count - 1].Checked);
                }
                // If the query throws, dt is not assigned. Fill_data and All_statement_dataset are
                // skipped, and the catch reports the error.
                this.Fill_data();
                // The first argument is the report title. The twelve after it take text box values
                // in positions that differ from report to report, and every unused position gets
                // an empty string.
                this.All_statement_dataset("매출명세서", this.Textbox_11.Text, this.Textbox_12.Text, this.Textbox_21.Text, this.Textbox_22.Text, this.Textbox_31.Text, this.Textbox_32.Text, "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            

        }
        /// <summary>
        /// 거래처별매출현황
        /// </summary>
        private void fill_office_sale_sum()
        {
            // This method has no try block, unlike the statement methods. An exception from the
            // query, Fill_data or All_statement_dataset goes on to the caller. The pickers are
            // always used here, whatever type holds.
            this.dt = this.Dbconn5.db_office_sale_sum(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
            this.Fill_data();
            // Textbox_11 and Textbox_12 fill the first two positions after the title.
            this.All_statement_dataset("거래처별매출현황", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
        }
        /// <summary>
        /// 상품별매출현황
        /// </summary>
        private void fill_products_sale_sum()
        {
            // Same flow as the office sum above, but through db_product_sale_sum. It also has no
            // try block.
            this.dt = this.Dbconn5.db_product_sale_sum(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                       this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
            this.Fill_data();
            // Here the two text box values go into the third and fourth positions, and the first
            // pair is empty.
            this.All_statement_dataset("상품별매출현황", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "");
        }
        /// <summary>
        /// 매출처원장
        /// </summary>
        private void fill_sale_office_detail()
        {
            try
            {
                if (this.type.Split(',').Length == 1)
                {
                    // Passes 2 as the last argument. fill_buy_office_detail passes 1 to the same
                    // Db_buy_office_statement query, and only that number differs between the two
                    // calls.
                    this.dt = this.Dbconn2.Db_buy_office_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], 2);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_buy_office_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], 2);
                }
                this.Fill_data();
                // Textbox_11's text fills both of the first two positions.
                this.All_statement_dataset("매출처원장_A", this.Textbox_11.Text, this.Textbox_11.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 매출처원장_B
        /// </summary>
        private void fill_sale_office_detail_B()
        {
            try
            {
                if (this.type.Split(',').Length == 1)
                {
                    // Same as fill_sale_office_detail, including the trailing 2 and the comma rule
                    // on type, but through the _B query.
                    this.dt = this.Dbconn2.Db_buy_office_statement_B(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], 2);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_buy_office_statement_B(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], 2);
                }
                this.Fill_data();
                // The title differs from fill_sale_office_detail's only by the _B suffix. The text
                // box positions are the same.
                this.All_statement_dataset("매출처원장_B", this.Textbox_11.Text, this.Textbox_11.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// Mirrors fill_sale_detail but calls Db_buy_statement. The dates follow the same comma
        /// rule on type, and the last argument is again the checked state of item_view's last menu
        /// item.
        /// </summary>
        private void fill_buy_detail()
        {

            try
            {
                // 모든타입이 아니면..
                if (this.type.Split(',').Length == 1)
                {
                    this.dt = this.Dbconn2.Db_buy_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3], data1[4], data1[5], data1[6], data1[7], this.item_view.MenuItems[this.item_view.MenuItems.Count - 1].Checked);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_buy_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], this.data1[3], this.data1[4], this.data1[5], this.data1[6], this.data1[7], this.item_view.MenuItems[this.item_view.MenuItems.Count - 1].Checked);
                }
                this.Fill_data();
                // Textbox_11, Textbox_21 and Textbox_31 are each passed twice, filling both
                // positions of their pairs.
                this.All_statement_dataset("매입명세서", this.Textbox_11.Text, this.Textbox_11.Text, this.Textbox_21.Text, this.Textbox_21.Text, this.Textbox_31.Text, this.Textbox_31.Text, "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
            
        }
        /// <summary>
        /// 거래처별매입현황
        /// </summary>
        private void fill_office_buy_sum()
        {
            // Same shape as fill_office_sale_sum, through db_office_buy_sum. There is no try
            // block, so errors go to the caller.
            this.dt = this.Dbconn5.db_office_buy_sum(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
            this.Fill_data();
            this.All_statement_dataset("거래처별매입현황", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
        }
        /// <summary>
        /// 상품별매입현황
        /// </summary>
        private void fill_products_buy_sum()
        {
            // Same shape as fill_products_sale_sum, through db_product_buy_sum. The text boxes
            // again go into the third and fourth positions.
            this.dt = this.Dbconn5.db_product_buy_sum(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                       this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
            this.Fill_data();
            this.All_statement_dataset("상품별매입현황", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "");
        }
        /// <summary>
        /// Same query as fill_sale_office_detail, with 1 as the last argument instead of 2.
        /// </summary>
        private void fill_buy_office_detail()
        {

            try
            {
                // 모든타입이 아니면..
                if (this.type.Split(',').Length == 1)
                {
                    this.dt = this.Dbconn2.Db_buy_office_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2],1);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_buy_office_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], 1);
                }
                this.Fill_data();
                this.All_statement_dataset("매입처원장", this.Textbox_11.Text, this.Textbox_11.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 매입매출명세서
        /// </summary>
        private void fill_buysale_detail()
        {
            try
            {
                
                    // There is no comma check here: both dates always come from the pickers,
                    // whatever type holds.
                    this.dt = this.Dbconn2.Db_buysale_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                
                this.Fill_data();
                this.All_statement_dataset("매입매출명세서", this.Textbox_11.Text, this.Textbox_11.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 매입매출원장
        /// </summary>
        private void fill_buusale_total_detail()
        {
            try
            {

                // Like the other methods without a comma check, this one always takes both dates
                // from the pickers. It passes only data1 entries 2 and 3.
                this.dt = this.Dbconn5.Db_buysale_total_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                    this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);

                this.Fill_data();
                this.All_statement_dataset("매입매출원장", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 매입매출장_일별
        /// </summary>
        private void fill_buusale_date_detail()
        {
            try
            {

                // Same inputs as the total statement above, through the date query.
                this.dt = this.Dbconn5.Db_buysale_date_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                    this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);

                this.Fill_data();
                this.All_statement_dataset("매입매출장_일별", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 매입매출장_거래처별
        /// </summary>
        private void fill_buusale_office_detail()
        {
            try
            {

                // Same inputs again, through the office query. Only the query and the title differ
                // from the two methods above.
                this.dt = this.Dbconn5.Db_buysale_office_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                    this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);

                this.Fill_data();
                this.All_statement_dataset("매입매출장_거래처별", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 상품단가표
        /// </summary>
        private void fill_product_unit_price()
        {
            try
            {
                // No dates are sent. Only data1 entries 0 and 1 are passed, while every other
                // report here starts from entry 2.
                this.dt = this.Dbconn2.Db_product_unit_price(this.data1[0], data1[1]);
                this.Fill_data();
                this.All_statement_dataset("상품단가표", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 입고명세서
        /// </summary>
        private void fill_product_in_price()
        {
            try
            {
                // If no box is checked, checkBox1 is checked so that the clause built below is
                // never left with no choice. This also changes the check box on screen.
                if (this.checkBox1.Checked == false &&
                    this.checkBox2.Checked == false &&
                    this.checkBox3.Checked == false &&
                    this.checkBox4.Checked == false &&
                    this.checkBox5.Checked == false &&
                    this.checkBox6.Checked == false &&
                    this.checkBox7.Checked == false &&
                    this.checkBox8.Checked == false)
                {
                    this.checkBox1.Checked = true;
                }

                String str = "";
                // checkBox1 takes priority. When it is checked, the fixed atype clause is used and
                // checkBox2 to checkBox8 are ignored.
                if (this.checkBox1.Checked == true)
                {
                    str = "(atype in (1,7,93,99)) ";
                }
                else
                {
                    // Each checked box appends its code and a comma after the 13-character prefix,
                    // in box order.
                    str = "sub_type in (";
                    if (this.checkBox2.Checked == true)
                    {
                        str = str + "7,";
                    }
                    if (this.checkBox3.Checked == true)
                    {
                        str = str + "2,";
                    }
                    if (this.checkBox4.Checked == true)
                    {
                        str = str + "9,";
                    }
                    if (this.checkBox5.Checked == true)
                    {
                        str = str + "10,";
                    }
                    if (this.checkBox6.Checked == true)
                    {
                        str = str + "11,";
                    }
                    if (this.checkBox7.Checked == true)
                    {
                        str = str + "12,";
                    }
                    if (this.checkBox8.Checked == true)
                    {
                        str = str + "21,";
                    }
                    // A length of 13 means only the prefix is there and no code was added, so the
                    // filter becomes an empty string. Otherwise the trailing comma becomes a
                    // closing bracket. For example, checkBox2 and checkBox4 give "sub_type in
                    // (7,9," and then "sub_type in (7,9)".
                    if (str.Length == 13)
                    {
                        str = "";
                    }
                    else
                    {
                        str = str.Substring(0, str.Length - 1) + ")";
                    }
                }
                // The clause is passed as the last argument, exactly as built here, after data1
                // entries 2 to 7.
                this.dt = this.Dbconn5.Db_inout_detail(this.Datetime_start.Value.ToString("u").Substring(0, 10), this.Datetime_end.Value.ToString("u").Substring(0, 10),
                    this.data1[2], this.data1[3], this.data1[4], this.data1[5], this.data1[6], this.data1[7], str);
                this.Fill_data();
                // "옵션" is followed by Combobox_4's selected index as text. SelectedIndex is -1
                // when nothing is selected, so "-1" is sent in that case.
                this.All_statement_dataset("입고명세서", this.Textbox_11.Text, this.Textbox_12.Text, this.Textbox_21.Text, this.Textbox_22.Text, this.Textbox_31.Text, this.Textbox_32.Text, "", "", "옵션", this.Combobox_4.SelectedIndex.ToString(), "", "");
            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 입고현황
        /// </summary>
        private void fill_in_product_sum()
        {
            try
            {
                // Same check box handling as fill_product_in_price, with the same fixed clause and
                // the same code for each box.
                if (this.checkBox1.Checked == false &&
                    this.checkBox2.Checked == false &&
                    this.checkBox3.Checked == false &&
                    this.checkBox4.Checked == false &&
                    this.checkBox5.Checked == false &&
                    this.checkBox6.Checked == false &&
                    this.checkBox7.Checked == false &&
                    this.checkBox8.Checked == false)
                {
                    this.checkBox1.Checked = true;
                }

                String str = "";
                if (this.checkBox1.Checked == true)
                {
                    str = "(atype in (1,7,93,99)) ";
                }
                else
                {
                    str = "sub_type in (";
                    if (this.checkBox2.Checked == true)
                    {
                        str = str + "7,";
                    }
                    if (this.checkBox3.Checked == true)
                    {
                        str = str + "2,";
                    }
                    if (this.checkBox4.Checked == true)
                    {
                        str = str + "9,";
                    }
                    if (this.checkBox5.Checked == true)
                    {
                        str = str + "10,";
                    }
                    if (this.checkBox6.Checked == true)
                    {
                        str = str + "11,";
                    }
                    if (this.checkBox7.Checked == true)
                    {
                        str = str + "12,";
                    }
                    if (this.checkBox8.Checked == true)
                    {
                        str = str + "21,";
                    }
                    if (str.Length == 13)
                    {
                        str = "";
                    }
                    else
                    {
                        str = str.Substring(0, str.Length - 1) + ")";
                    }
                }
                // This query takes only data1 entries 2 and 3, plus the clause.
                this.dt = this.Dbconn5.Db_sum_inproduct(this.Datetime_start.Value.ToString("u").Substring(0, 10), this.Datetime_end.Value.ToString("u").Substring(0, 10),
                    this.data1[2], this.data1[3], str);
                this.Fill_data();
                // This report uses Combobox_2's index, not Combobox_4's.
                this.All_statement_dataset("입고현황", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "옵션", this.Combobox_2.SelectedIndex.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 출고명세서
        /// </summary>
        private void fill_product_output_price()
        {
            try
            {
                if (this.checkBox1.Checked == false &&
                    this.checkBox2.Checked == false &&
                    this.checkBox3.Checked == false &&
                    this.checkBox4.Checked == false &&
                    this.checkBox5.Checked == false &&
                    this.checkBox6.Checked == false &&
                    this.checkBox7.Checked == false &&
                    this.checkBox8.Checked == false)
                {
                    this.checkBox1.Checked = true;
                }

                String str = "";
                if (this.checkBox1.Checked == true)
                {
                    // The outgoing reports use a different fixed clause and a different code for
                    // each box than the incoming ones. The prefix and the length check are the
                    // same.
                    str = " atype in (2,6) ";
                }
                else
                {
                    str = "sub_type in (";
                    if (this.checkBox2.Checked == true)
                    {
                        str = str + "1,";
                    }
                    if (this.checkBox3.Checked == true)
                    {
                        str = str + "8,";
                    }
                    if (this.checkBox4.Checked == true)
                    {
                        str = str + "3,";
                    }
                    if (this.checkBox5.Checked == true)
                    {
                        str = str + "4,";
                    }
                    if (this.checkBox6.Checked == true)
                    {
                        str = str + "5,";
                    }
                    if (this.checkBox7.Checked == true)
                    {
                        str = str + "6,";
                    }
                    if (this.checkBox8.Checked == true)
                    {
                        str = str + "20,";
                    }
                    // For example, checkBox3 alone gives "sub_type in (8," and then "sub_type in
                    // (8)".
                    if (str.Length == 13)
                    {
                        str = "";
                    }
                    else
                    {
                        str = str.Substring(0, str.Length - 1) + ")";                        
                    }
                }
                this.dt = this.Dbconn5.Db_product_output_price(this.Datetime_start.Value.ToString("u").Substring(0, 10), this.Datetime_end.Value.ToString("u").Substring(0, 10),
                    this.data1[2], this.data1[3], this.data1[4], this.data1[5], this.data1[6], this.data1[7], str);
                this.Fill_data();
                // As in the buy statement, each of Textbox_11, Textbox_21 and Textbox_31 fills
                // both positions of its pair.
                this.All_statement_dataset("출고명세서", this.Textbox_11.Text, this.Textbox_11.Text, this.Textbox_21.Text, this.Textbox_21.Text, this.Textbox_31.Text, this.Textbox_31.Text, "", "", "옵션", this.Combobox_4.SelectedIndex.ToString(), "", "");               

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 출고현황
        /// </summary>
        private void fill_out_product_sum()
        {
            try
            {
                // Same filter building as fill_product_output_price, with the same codes.
                if (this.checkBox1.Checked == false &&
                    this.checkBox2.Checked == false &&
                    this.checkBox3.Checked == false &&
                    this.checkBox4.Checked == false &&
                    this.checkBox5.Checked == false &&
                    this.checkBox6.Checked == false &&
                    this.checkBox7.Checked == false &&
                    this.checkBox8.Checked == false)
                {
                    this.checkBox1.Checked = true;
                }

                String str = "";
                if (this.checkBox1.Checked == true)
                {
                    str = " atype in (2,6) ";
                }
                else
                {
                    str = "sub_type in (";
                    if (this.checkBox2.Checked == true)
                    {
                        str = str + "1,";
                    }
                    if (this.checkBox3.Checked == true)
                    {
                        str = str + "8,";
                    }
                    if (this.checkBox4.Checked == true)
                    {
                        str = str + "3,";
                    }
                    if (this.checkBox5.Checked == true)
                    {
                        str = str + "4,";
                    }
                    if (this.checkBox6.Checked == true)
                    {
                        str = str + "5,";
                    }
                    if (this.checkBox7.Checked == true)
                    {
                        str = str + "6,";
                    }
                    if (this.checkBox8.Checked == true)
                    {
                        str = str + "20,";
                    }
                    if (str.Length == 13)
                    {
                        str = "";
                    }
                    else
                    {
                        str = str.Substring(0, str.Length - 1) + ")";                        
                    }
                }
                 // Like fill_in_product_sum, this query takes only data1 entries 2 and 3 with the
                 // clause.
                 this.dt = this.Dbconn5.Db_sum_outproruct(this.Datetime_start.Value.ToString("u").Substring(0, 10), this.Datetime_end.Value.ToString("u").Substring(0, 10),
                     this.data1[2], this.data1[3], str);
                 this.Fill_data();
                 this.All_statement_dataset("출고현황", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "옵션", this.Combobox_2.SelectedIndex.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 입출고명세서
        /// </summary>
        private void fill_product_inout_price()
        {
            try
            {
                // There is no check box filter here. Combobox_4's selected index goes to the query
                // as a string, and the same text goes to All_statement_dataset.
                this.dt = this.Dbconn5.Db_product_inout_price(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                    this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3], data1[4], data1[5], data1[6], data1[7], this.Combobox_4.SelectedIndex.ToString());
                this.Fill_data();
                this.All_statement_dataset("입출고명세서", this.Textbox_11.Text, this.Textbox_12.Text, this.Textbox_21.Text, this.Textbox_22.Text, this.Textbox_31.Text, this.Textbox_32.Text, "", "", "옵션", this.Combobox_4.SelectedIndex.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 품목별입출고명세서
        /// </summary>
        private void fill_product_inout_price_dt()
        {
            try
            {
                // Passes data1 entries 2 and 3 and Combobox_4's index, with no comma rule on type.
                this.dt = this.Dbconn5.Db_product_inout_price_dt(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                    this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3], this.Combobox_4.SelectedIndex.ToString());
                this.Fill_data();
                this.All_statement_dataset("품목별입출고명세서", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "옵션", this.Combobox_4.SelectedIndex.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 입출고현황
        /// </summary>
        private void fill_prosuct_inout_sum()
        {
            try
            {
                // Uses Combobox_2's index, both for the query and for the report.
                this.dt = this.Dbconn5.Db_sum_inoutproduct(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                    this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3], this.Combobox_2.SelectedIndex.ToString());
                this.Fill_data();
                this.All_statement_dataset("입출고현황", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "옵션", this.Combobox_2.SelectedIndex.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 수금명세서
        /// </summary>
        private void fill_collect_price()
        {
            try
            {
                // Only data1 entries 2 to 5 are passed. The dates follow the comma rule on type.
                if (this.type.Split(',').Length == 1)
                {
                    this.dt = this.Dbconn2.Db_collect_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3], data1[4], data1[5]);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_collect_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], data1[3], data1[4], data1[5]);
                }
                this.Fill_data();
                // The second text box pair goes into the fifth and sixth positions, and the third
                // and fourth stay empty.
                this.All_statement_dataset("수금명세서", this.Textbox_11.Text, this.Textbox_12.Text, "", "", this.Textbox_21.Text, this.Textbox_22.Text, "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 수금현황
        /// </summary>
        private void fill_collector_price()
        {

            try
            {
                if (this.type.Split(',').Length == 1)
                {
                    // Dbconn5 query with the same comma rule on type. It passes data1 entries 2
                    // and 3.
                    this.dt = this.Dbconn5.Db_collector_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                else
                {
                    this.dt = this.Dbconn5.Db_collector_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                this.Fill_data();
                this.All_statement_dataset("수금현황", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 지급명세서
        /// </summary>
        private void fill_payment_price()
        {

            try
            {
                if (this.type.Split(',').Length == 1)
                {
                    // Same comma rule, through Dbconn2, with data1 entries 2 and 3.
                    this.dt = this.Dbconn2.Db_payment_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_payment_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                this.Fill_data();
                this.All_statement_dataset("지급명세서", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 지급현황
        /// </summary>
        private void fill_paymentor_price()
        {
            try
            {
                if (this.type.Split(',').Length == 1)
                {
                    // Dbconn5 counterpart of fill_payment_price, with the same arguments.
                    this.dt = this.Dbconn5.Db_paymentor_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                else
                {
                    this.dt = this.Dbconn5.Db_paymentor_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                this.Fill_data();
                this.All_statement_dataset("지급현황", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 거래처별미수미지급현황
        /// </summary>
        private void fill_collect_payment_present()
        {
            try
            {
                
                // Combobox_2's SelectedIndex goes to the query as an int, and its SelectedItem
                // text goes to the report. With no selection, SelectedItem is null and ToString
                // throws. The catch then reports it after the query and Fill_data have already
                // run.
                this.dt = this.Dbconn2.Db_collect_payment_present(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                   this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3],this.Combobox_2.SelectedIndex);
                this.Fill_data();
                this.All_statement_dataset("거래처별미수미지급현황", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "업체표시", this.Combobox_2.SelectedItem.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 미수미지급집계표
        /// </summary>
        private void fill_nright_ngive_sum()
        {
            try
            {
                
                // Only the start picker's date is sent, and the end picker is not used by this
                // query. The same null SelectedItem case applies as in the method above.
                this.dt = this.Dbconn5.Db_nright_ngive_sum(this.Datetime_start.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3],this.Combobox_2.SelectedIndex);
                this.Fill_data();
                this.All_statement_dataset("미수미지급집계표", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "", "업체표시", this.Combobox_2.SelectedItem.ToString(), "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 현금명세서
        /// </summary>
        private void fill_cash_price()
        {

            try
            {
                if (this.type.Split(',').Length == 1)
                {
                    this.dt = this.Dbconn2.Db_cash_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_cash_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2], data1[3]);
                }
                this.Fill_data();
                // Textbox_11 and Textbox_12 go into the fifth and sixth positions.
                this.All_statement_dataset("현금명세서", "", "", "", "", this.Textbox_11.Text, this.Textbox_12.Text, "", "", "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
        }
        /// <summary>
        /// 은행계좌명세서
        /// </summary>
        private void fill_bank_price()
        {

            try
            {
                // The choice here depends on data1[2], not on type. When data1[2] is empty,
                // today's date is used for both ends, and the empty value is still passed to the
                // query.
                if (this.data1[2] != "")
                {
                    this.dt = this.Dbconn2.Db_bank_statement(this.Datetime_start.Value.ToString("u").Substring(0, 10),
                        this.Datetime_end.Value.ToString("u").Substring(0, 10), this.data1[2]);
                }
                else
                {
                    this.dt = this.Dbconn2.Db_bank_statement(DateTime.Now.ToString("u").Substring(0, 10),
                        DateTime.Now.ToString("u").Substring(0, 10), this.data1[2]);
                }
                this.Fill_data();
                // Textbox_11's text fills both the seventh and eighth positions.
                this.All_statement_dataset("은행계좌명세서", "", "", "", "", "", "", this.Textbox_11.Text, this.Textbox_11.Text, "", "", "", "");

            }
            catch (Exception e1)
            {
                exception(e1.ToString());
            }
             }
    }
}
