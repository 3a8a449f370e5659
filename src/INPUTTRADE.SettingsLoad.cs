/*
 * Loads the form's settings from probe.xml in the application folder into fields and a one-row
 * config table, and the form's event handlers then act on those settings. xml_loading must have
 * run before call_check and INPUTTRADE_Activated, because both read dt_config.Rows[0] to decide on
 * the cash prompt and on which barcode box gets focus first. Element names are turned into switch
 * cases through the shared Variance.v table, which is built once and reused. The rest of the file
 * restores and lays out the window, applies percentage discounts to product rows, shows help and a
 * wait panel, and logs the exceptions caught here to err.log through exception.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using SHDocVw;
using mshtml;

using System.Linq;


namespace selvalin
{
	public partial class INPUTTRADE : System.Windows.Forms.Form
    {
        // 불러오기
        void xml_loading()
        {
            // 초기화
            if (Variance.v == null)
            {
                // Maps each XML element name to its case number in the switch below, so the
                // numbers here must match the case labels. Adding a setting needs both an entry
                // here and a case. The table is built only while Variance.v is null, so later
                // calls reuse it. Keys are compared exactly and case-sensitively against
                // XmlTextReader.Name. Adding a duplicate key would throw ArgumentException.
                Hashtable tb = new Hashtable(80, (float)0.5);
                // Entries 0 to 3 feed the integer fields u_num, p_num, u_pro and p_pro. Entries 4
                // to 8 fill check[0] to check[4], in that order.
                tb.Add("dot_unit", 0);
                tb.Add("dot_price", 1);
                tb.Add("dot_process_unit", 2);
                tb.Add("dot_process_price", 3);
                tb.Add("first", 4);
                tb.Add("second", 5);
                tb.Add("third", 6);
                tb.Add("force", 7);
                tb.Add("fifth", 8);
                tb.Add("tranremain1", 9);
                tb.Add("tranremain2", 10);
                tb.Add("tranremain3", 11);
                tb.Add("trantax", 12);
                tb.Add("tranpreview", 13);
                tb.Add("tranresult", 14);
                tb.Add("taxpreview", 15);
                tb.Add("remainunit", 16);
                tb.Add("limitprice", 17);
                tb.Add("taxitem", 18);
                tb.Add("autocash", 19);
                tb.Add("sunit1", 20);
                tb.Add("sunit2", 21);
                tb.Add("sofficenum", 22);
                tb.Add("soffice", 23);
                tb.Add("sbarcode", 24);
                tb.Add("sadd", 25);
                tb.Add("bunit1", 26);
                tb.Add("bunit2", 27);
                tb.Add("bofficenum", 28);
                tb.Add("boffice", 29);
                tb.Add("bbarcode", 30);
                tb.Add("badd", 31);
                tb.Add("tranmemocheck", 32);
                tb.Add("tranmemo", 33);
                tb.Add("taxdefault", 34);
                tb.Add("search_lang", 35);
                tb.Add("show_stock", 36);
                tb.Add("taxtool2", 37);
                tb.Add("auto_card_amount", 38);
                tb.Add("tform", 39);
                Variance.v = tb;
            }
            
            // The table is recreated on every call, so values from an earlier load are dropped.
            // Columns added by name hold strings. Four columns are named differently from their
            // elements: sbarcode goes to sautobarcode, sadd to saddproduct, bbarcode to
            // bautobarcode and badd to baddproduct. Settings without a column are kept in fields
            // instead.
            dt_config = new DataTable("config");
            dt_config.Columns.Add("autocash");
            dt_config.Columns.Add("sunit1");
            dt_config.Columns.Add("sunit2");
            dt_config.Columns.Add("sofficenum");
            dt_config.Columns.Add("soffice");
            dt_config.Columns.Add("sautobarcode");
            dt_config.Columns.Add("saddproduct");
            dt_config.Columns.Add("bunit1");
            dt_config.Columns.Add("bunit2");
            dt_config.Columns.Add("bofficenum");
            dt_config.Columns.Add("boffice");
            dt_config.Columns.Add("bautobarcode");
            dt_config.Columns.Add("baddproduct");
            dt_config.Columns.Add("tranmemocheck");
            dt_config.Columns.Add("tranmemo");
            dt_config.Columns.Add("tranremain1");
            dt_config.Columns.Add("tranremain2");
            dt_config.Columns.Add("tranremain3");
            dt_config.Columns.Add("trantax");
            dt_config.Columns.Add("taxdefault");
            dt_config.Columns.Add("tranresult");
            dt_config.Columns.Add("remainunit");
            dt_config.Columns.Add("limitprice");
            dt_config.Columns.Add("taxtool2");

            // Reset so that any of first to fifth missing from the file stays "".
            this.check = new string[] {"", "", "", "", ""};

            try
            {
                // One row with every column set to "" is added before the file is opened, so
                // Rows[0] exists even when the read fails. In that case later checks see "". For
                // example, an empty sautobarcode is not "0", so INPUTTRADE_Activated focuses
                // Textbox_pbacode.
                DataRow tmpRow = this.dt_config.NewRow();   //config에서 행 받아온다

                for(int a=0; a<this.dt_config.Columns.Count; a++)
                {
                    tmpRow[a] = "";
                }
                this.dt_config.Rows.Add(tmpRow);   //config에 행 삽입

                // A missing or malformed file throws from Open or Read. The throw happens outside
                // the inner try, so the outer catch logs it and ends the loop. Settings read up to
                // that point are kept.
                this.tr = new XmlTextReader(System.Windows.Forms.Application.StartupPath.ToString()+"\\probe.xml");  //probe.xml 읽어오기
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                this.tr.XmlResolver = null;

                while (tr.Read())
                {
                    try
                    {
                        // Only start tags are looked up. Text, end tags and whitespace nodes pass
                        // through.
                        if (tr.NodeType == XmlNodeType.Element)
                        {
                            // The Hashtable indexer returns null for an unknown name, so
                            // unrecognised elements are skipped. The continue moves straight to
                            // the next Read.
                            object key = Variance.v[tr.Name];
                            if (key == null) continue;

                            // Each case first calls tr.Read() to step to the node after the start
                            // tag and then uses its Value. That value is the setting only when the
                            // element's first child is a text node.
                            switch ((int)key) {
                                case 0:
                                    tr.Read();
                                    // A blank value leaves u_num unchanged. Convert.ToInt32
                                    // accepts surrounding spaces, so " 2 " gives 2. Non-numeric
                                    // text throws FormatException, which the inner catch logs
                                    // before moving on to the next element.
                                    if (tr.Value.ToString().Trim() != "") u_num = Convert.ToInt32(tr.Value.ToString());
                                    break; //첫번째 배열 Hashtable tb
                                case 1:
                                    tr.Read();
                                    if (tr.Value.ToString().Trim() != "") p_num = Convert.ToInt32(tr.Value.ToString());
                                    break;
                                case 2:
                                    tr.Read();
                                    if (tr.Value.ToString().Trim() != "") u_pro = Convert.ToInt32(tr.Value.ToString());
                                    break;
                                case 3:
                                    tr.Read();
                                    if (tr.Value.ToString().Trim() != "") p_pro = Convert.ToInt32(tr.Value.ToString());
                                    break;
                                case 4:
                                    tr.Read();
                                    // Stored exactly as read, with no check; an empty value is
                                    // stored as "".
                                    this.check[0] = tr.Value;
                                    break;
                                case 5:
                                    tr.Read();
                                    this.check[1] = tr.Value;
                                    break;
                                case 6:
                                    tr.Read();
                                    this.check[2] = tr.Value;
                                    break;
                                case 7:
                                    tr.Read();
                                    this.check[3] = tr.Value;
                                    break;
                                case 8:
                                    tr.Read();
                                    this.check[4] = tr.Value;
                                    break;
                                case 9:
                                    tr.Read();
                                    // Config text values are copied into row 0 without conversion
                                    // or checking.
                                    this.dt_config.Rows[0]["tranremain1"] = tr.Value;
                                    break;
                                case 10:
                                    tr.Read();
                                    this.dt_config.Rows[0]["tranremain2"] = tr.Value;
                                    break;
                                case 11:
                                    tr.Read();
                                    this.dt_config.Rows[0]["tranremain3"] = tr.Value;
                                    break;
                                case 12:
                                    tr.Read();
                                    this.dt_config.Rows[0]["trantax"] = tr.Value;
                                    break;
                                case 13:
                                    tr.Read();
                                    // Only the exact text "True" gives true, and an empty value
                                    // also gives true. "true" or "False" gives false, because the
                                    // comparison is case-sensitive.
                                    if(tr.Value!="")
                                    {
                                        if(tr.Value =="True")
                                        {
                                            this.tranpreview = true;
                                        }
                                        else
                                        {
                                            this.tranpreview = false;
                                        }

                                    }
                                    else this.tranpreview = true;
                                    break;
                                case 14:
                                    tr.Read();
                                    if(tr.Value!="")
                                    {
                                        // When num_check rejects the value, or the value is empty,
                                        // "0" is stored instead.
                                        if(num_check(tr.Value))
                                        {
                                            this.dt_config.Rows[0]["tranresult"] = tr.Value;
                                        }
                                        else
                                        {
                                            this.dt_config.Rows[0]["tranresult"] = "0";
                                        }
                                    }
                                    else this.dt_config.Rows[0]["tranresult"] = "0";
                                    break;
                                case 15:
                                    tr.Read();
                                    // Same rule as tranpreview: "True" or empty gives true,
                                    // anything else gives false.
                                    if(tr.Value!="")
                                    {
                                        if(tr.Value =="True")
                                        {
                                            this.taxpreview = true;
                                        }
                                        else
                                        {
                                            this.taxpreview = false;
                                        }

                                    }
                                    else this.taxpreview = true;
                                    break;
                                case 16:
                                    tr.Read();
                                    this.dt_config.Rows[0]["remainunit"] = tr.Value;
                                    break;
                                case 17:
                                    tr.Read();
                                    this.dt_config.Rows[0]["limitprice"] = tr.Value;
                                    break;
                                case 18:
                                    tr.Read();
                                    // tax_print ends up true for "0", for an empty value, or for
                                    // text rejected by num_check. Any other value that num_check
                                    // accepts, such as "1", gives false.
                                    if(tr.Value!="")
                                    {
                                        if(num_check(tr.Value))
                                        {
                                            if(tr.Value == "0")
                                            {
                                                this.tax_print = true;
                                            }
                                            else
                                            {
                                                this.tax_print = false;
                                            }
                                        }
                                        else
                                        {
                                            this.tax_print = true;
                                        }
                                    }
                                    else this.tax_print = true;
                                    break;
                                case 19:
                                    tr.Read();
                                    this.dt_config.Rows[0]["autocash"] = tr.Value;
                                    break;
                                case 20:
                                    tr.Read();
                                    this.dt_config.Rows[0]["sunit1"] = tr.Value;
                                    break;
                                case 21:
                                    tr.Read();
                                    this.dt_config.Rows[0]["sunit2"] = tr.Value;
                                    break;
                                case 22:
                                    tr.Read();
                                    this.dt_config.Rows[0]["sofficenum"] = tr.Value;
                                    break;
                                case 23:
                                    tr.Read();
                                    this.dt_config.Rows[0]["soffice"] = tr.Value;
                                    break;
                                case 24:
                                    tr.Read();
                                    this.dt_config.Rows[0]["sautobarcode"] = tr.Value;
                                    break;
                                case 25:
                                    tr.Read();
                                    this.dt_config.Rows[0]["saddproduct"] = tr.Value;
                                    break;
                                case 26:
                                    tr.Read();
                                    this.dt_config.Rows[0]["bunit1"] = tr.Value;
                                    break;
                                case 27:
                                    tr.Read();
                                    this.dt_config.Rows[0]["bunit2"] = tr.Value;
                                    break;
                                case 28:
                                    tr.Read();
                                    this.dt_config.Rows[0]["bofficenum"] = tr.Value;
                                    break;
                                case 29:
                                    tr.Read();
                                    this.dt_config.Rows[0]["boffice"] = tr.Value;
                                    break;
                                case 30:
                                    tr.Read();
                                    this.dt_config.Rows[0]["bautobarcode"] = tr.Value;
                                    break;
                                case 31:
                                    tr.Read();
                                    this.dt_config.Rows[0]["baddproduct"] = tr.Value;
                                    break;
                                case 32:
                                    tr.Read();
                                    this.dt_config.Rows[0]["tranmemocheck"] = tr.Value;
                                    break;
                                case 33:
                                    tr.Read();
                                    this.dt_config.Rows[0]["tranmemo"] = tr.Value;
                                    break;
                                case 34:
                                    tr.Read();
                                    this.dt_config.Rows[0]["taxdefault"] = tr.Value;
                                    break;
                                case 35:
                                    tr.Read();
                                    // No blank check here, so an empty value throws
                                    // FormatException. The exception is logged and lang keeps its
                                    // previous value.
                                    this.lang = Convert.ToInt32(tr.Value);
                                    break;
                                case 36:
                                    tr.Read();
                                    // Convert.ToBoolean accepts "True" or "true" and trims spaces.
                                    // A false value leaves show_stock unchanged, because this code
                                    // only ever sets it to 1. Text such as "1" throws and is
                                    // logged.
                                    if(Convert.ToBoolean(tr.Value)) this.show_stock = 1;
                                    break;
                                case 37:
                                    tr.Read();
                                    this.dt_config.Rows[0]["taxtool2"] = tr.Value;
                                    break;
                                case 38:
                                    tr.Read();
                                    // Both outcomes are assigned. Unparsable text throws and
                                    // leaves auto_card_amount as it was.
                                    if(Convert.ToBoolean(tr.Value)) this.auto_card_amount = true; else this.auto_card_amount = false;
                                    break;
                                case 39:
                                    tr.Read();
                                    // Any value other than "0", including "", sets tax_count to
                                    // 12. "0" leaves it unchanged.
                                    if(tr.Value != "0") this.tax_count = 12;
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one element is logged and reading resumes at the next node,
                        // so one bad setting does not stop the rest from loading.
                        this.exception(ex.ToString());
                        continue;
                    }
                }
                this.tr.Close();

            }
            catch (Exception w)
            {
                // Failures outside the per-element try end up here; the one empty config row added
                // earlier remains.
                this.exception(w.ToString());
            }
        }

        /// <summary>
        /// Offers to settle the slip in cash. It only does so when the account list is empty and
        /// autocash is exactly "True", which also stops a second prompt once a payment exists. On
        /// Yes, it builds a 14-slot array for acount_add and then calls fill_money to recompute
        /// totals. If dt_config has not been loaded, the failed lookup is caught and logged.
        /// </summary>
        void call_check()
        {
            // Slot 0 is overwritten in both branches below. Slots 3 to 13 are passed on as "".
            string[] data = {"0", "", "", "", "", "","", "", "", "", "", "","", ""};

            try
            {
                if(Listview_acount.Items.Count == 0 && this.dt_config.Rows[0]["autocash"].ToString() == "True")
                {
                    if(MessageBox.Show("대금을 현금결제 처리하겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.Yes)
                    {
                        // "2" is used for the type "매입전표" and "1" for every other type.
                        if(type == "매입전표")
                        {
                            data[0] = "2";
                        }
                        else
                        {
                            data[0] = "1";
                        }

                        // The amount is whatever decom returns for the text shown in
                        // Textbox_bnright_price.
                        data[1] = decom(this.Textbox_bnright_price.Text);  // 정상 금액
                        data[2] = "현금";

                        this.acount_add(data, "현금");
                        this.fill_money();
                    }
                }
            }
            catch (Exception w)
            {
                this.exception(w.ToString());
            }
        }

        /// <summary>
        /// Activated fires every time the form regains focus, so the first flag limits this to one
        /// run. The first two characters of type pick sautobarcode for "매출" and bautobarcode
        /// otherwise, which means type needs at least two characters. A value of "0" focuses
        /// Textbox_obacode; anything else, including "", focuses Textbox_pbacode.
        /// </summary>
        void INPUTTRADE_Activated(object sender, System.EventArgs e)
        {
            if(this.first)
            {
                this.first = false;
                if(type.Substring(0, 2) == "매출")
                {
                    if(this.dt_config.Rows[0]["sautobarcode"].ToString() == "0")
                    {
                        Textbox_obacode.Focus();
                    }
                    else
                    {
                        Textbox_pbacode.Focus();
                    }
                }
                else
                {
                    if(this.dt_config.Rows[0]["bautobarcode"].ToString() == "0")
                    {
                        Textbox_obacode.Focus();
                    }
                    else
                    {
                        Textbox_pbacode.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// On every key press the input mode is forced back to Alpha, so text typed into the
        /// barcode box goes in as direct alphanumeric input. The check skips the assignment when
        /// the mode is already Alpha.
        /// </summary>
        void Textbox_obacode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(Textbox_obacode.ImeMode != ImeMode.Alpha)
            {
                Textbox_obacode.ImeMode = ImeMode.Alpha;
            }
        }

        /// <summary>
        /// Same rule as Textbox_obacode, applied to the other barcode box.
        /// </summary>
        void Textbox_pbacode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(Textbox_pbacode.ImeMode != ImeMode.Alpha)
            {
                Textbox_pbacode.ImeMode = ImeMode.Alpha;
            }
        }

        /// <summary>
        /// Opens the discount dialog modally and acts only on OK with a nonzero sales value. With
        /// all set, every row is discounted. Otherwise only the first selected row is discounted,
        /// and nothing happens if no row is selected. fill_money then recomputes totals, and focus
        /// returns to the list.
        /// </summary>
        void Link_discount_Click(object sender, System.EventArgs e)
        {
            try
            {
                INPUTTRADE_SALE frm = new INPUTTRADE_SALE();
                if(frm.ShowDialog() == DialogResult.OK)
                {
                    if(frm.sales == 0) return;

                    if(frm.all)
                    {
                        // The same index is used for the Listview item and the Dt_product row, so
                        // both must hold the same rows in the same order.
                        for(int a=0; a< this.Listview.Items.Count; a++)
                        {
                            apply_discount(a, frm.sales);
                        }

                        fill_money();

                        this.Listview.Focus();
                    }
                    else
                    {
                        if(this.Listview.SelectedItems.Count != 0)
                        {
                            apply_discount(this.Listview.SelectedItems[0].Index, frm.sales);

                            fill_money();
                            
                            this.Listview.Focus();
                        }
                    }
                }
            }
            catch (Exception w)
            {
                this.exception(w.ToString());
            }
        }
        
        /// <summary>
        /// sales is a percentage taken off the row's current stock_price, and the result is
        /// formatted through com. Supply and tax then come from tax_calculate on price times unit,
        /// as elements 0 and 1. Because stock_price is overwritten, repeated discounts compound.
        /// For example, 10000 at 15% becomes 10000 × 0.85 = 8500, and a second 15% gives 7225. At
        /// 100% the price becomes 0.
        /// </summary>
        private void apply_discount(int select_num, double sales)
        {
            //단가 구하기
            string temp_price = "0";
            temp_price = com((Convert.ToDouble(this.Dt_product.Rows[select_num]["stock_price"].ToString())*((100-sales)/100)).ToString(),false,this.price);

            //공급가, 세액 구하기
            string[] temp_price2 = tax_calculate((Convert.ToDouble(temp_price) * Convert.ToDouble(this.Dt_product.Rows[select_num]["unit"].ToString())).ToString());

                // 값 보내기
                this.Dt_product.Rows[select_num]["supply_price"] = temp_price2[0];
                // The Dt_product row and the Listview subitems 7, 8 and 9 are updated together so
                // the grid shows the stored values.
                this.Dt_product.Rows[select_num]["tax_price"] = temp_price2[1];
                this.Dt_product.Rows[select_num]["stock_price"] = temp_price;
                this.Listview.Items[select_num].SubItems[7].Text = com(temp_price,true,"price");
                this.Listview.Items[select_num].SubItems[8].Text = com_clong(temp_price2[0],true);
                this.Listview.Items[select_num].SubItems[9].Text = com_clong(temp_price2[1],true);
        }
        
        /// <summary>
        /// Opens probe.chm from the application folder at the keyword index "매출전표" when type starts
        /// with "매출", and at "매입전표" otherwise.
        /// </summary>
        private void INPUTTRADE_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            if(this.type.Substring(0, 2) == "매출")
            {
                Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "매출전표");  
            }
            else
            {
                Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "매입전표");  
            }         
        }

        /// <summary>
        /// A shared paint handler that draws a one-pixel ControlDark border around the panel that
        /// raised it. DrawRectangle covers width plus one pixel, so subtracting 1 keeps the right
        /// and bottom edges inside the panel.
        /// </summary>
        private void panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Panel div = sender as Panel;
            e.Graphics.DrawRectangle(new Pen(System.Drawing.SystemColors.ControlDark),0 ,0, div.Width -1, div.Height-1 );

        }
        
        /// <summary>
        /// Layout is recomputed only in the Normal window state. The order matters, because later
        /// controls are placed from positions set just before them. For example, with a form width
        /// of 1000, Panel21 and Panel22 are 260 wide, Panel22.Left is 276, and Listview_acount.Left
        /// is 276 + 260 + 8 = 544. Panel41 is 500 - 16 = 484 wide, and Panel42 starts at 500.
        /// </summary>
        private void INPUTTRADE_SizeChanged(object sender, System.EventArgs e)
        {
            if(WindowState == FormWindowState.Normal)
            {
                // Half of panel1 minus 100, so a panel1 width of 800 gives 300.
                Textbox_obacode.Width = panel1.Width / 2 - 100;
                Textbox_pbacode.Left = Label_pbarcode.Left + 76;
                Textbox_pbacode.Width = panel1.Width - Textbox_pbacode.Left - 21;

                // Textbox_office, Listbox_office, Textbox_user and label4 are positioned from this
                // button, so it has to be placed first.
                Button_search_office.Left = panel3.Width / 2 - 24;
                Textbox_office.Width = Button_search_office.Left - Textbox_office.Left - 4;
                Listbox_office.Width = Textbox_office.Width - 1;
                Textbox_user.Left = Button_search_office.Left + 32;
                Listbox_user.Left = Textbox_user.Left + 9;
                label4.Left = Textbox_user.Left;

                Button_search_user.Left = Combobox_bamount.Left - 33;
                Textbox_user.Width = Button_search_user.Left - 4 - Textbox_user.Left;
                Listbox_user.Width = Textbox_user.Width;
                Panel21.Width = Convert.ToInt32(this.Width*0.26);
                Panel22.Left = 16+Panel21.Width;
                Panel22.Width = Panel21.Width;
                Panel31.Width = Panel22.Width;
                Panel32.Left = Panel22.Left;
                Panel32.Width = Panel22.Width;
                label44.Left = Panel22.Left;
                label8.Left = label44.Left + 8;
                Listview_acount.Left = Panel22.Left + Panel22.Width + 8;
                Listview_acount.Width = Listview.Width - Listview_acount.Left + 8;
                Panel33.Left =Listview_acount.Left; 
                Panel33.Width = Listview_acount.Width;
                label43.Left = Listview_acount.Left;
                label41.Left = label43.Left + 8;
                Panel41.Width =  Convert.ToInt32(this.Width*0.5) -16;
                Panel42.Left = Panel41.Width+16;
                Panel42.Width = Listview.Width - Panel42.Left + 8;

            }
        }

        /// <summary>
        /// Runs once, guarded by firsts. It looks in ds.Tables["form"] for the row whose name is
        /// the first two characters of type plus "전표", restores x, y, width and height from it, and
        /// stops at the first match. If no row matches, the designer's bounds stay.
        /// </summary>
        private void INPUTTRADE_Load(object sender, System.EventArgs e)
        {
            if(this.firsts)
            {
                this.firsts = false;
                for(int a=0; a< this.ds.Tables["form"].Rows.Count; a++)
                {
                    if(ds.Tables["form"].Rows[a]["name"].ToString() == this.type.Substring(0, 2)+"전표")
                    {
                        // Each value is parsed in its own try, so one bad or missing number is
                        // logged without blocking the other three.
                        try
                        {
                            this.Left = Convert.ToInt32(ds.Tables["form"].Rows[a]["x"].ToString());
                        }
                        catch (Exception w)
                        {
                            this.exception(w.ToString());
                        }

                        try
                        {
                            this.Top = Convert.ToInt32(ds.Tables["form"].Rows[a]["y"].ToString());
                        }
                        catch (Exception w)
                        {
                            this.exception(w.ToString());
                        }

                        try
                        {
                            this.Width = Convert.ToInt32(ds.Tables["form"].Rows[a]["width"].ToString());
                        }
                        catch (Exception w)
                        {
                            this.exception(w.ToString());
                        }

                        try
                        {
                            this.Height = Convert.ToInt32(ds.Tables["form"].Rows[a]["height"].ToString());
                        }
                        catch (Exception w)
                        {
                            this.exception(w.ToString());
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends an entry to err.log, which is kept as DataSet XML in the application folder. It
        /// reads the existing file, makes sure the table log and its column list exist, and adds a
        /// row with the current time, a newline and the message. It then rewrites the whole file,
        /// so every call reads and writes the full log. Any failure is swallowed, so callers that
        /// use this inside their catch blocks never get a second exception.
        /// </summary>
        void exception(string ee)
        {
            try
            {
                DataSet dss = new DataSet();
                if(new System.IO.FileInfo(System.Windows.Forms.Application.StartupPath+"\\err.log").Exists)
                {
                    dss.ReadXml(System.Windows.Forms.Application.StartupPath+"\\err.log");
                }

                if(!dss.Tables.Contains("log")) dss.Tables.Add("log");
                if(!dss.Tables["log"].Columns.Contains("list")) dss.Tables["log"].Columns.Add("list");
                
                DataRow newRow = dss.Tables["log"].NewRow();
                newRow["list"] = System.DateTime.Now.ToString()+"\n"+ee;

                dss.Tables["log"].Rows.Add(newRow);
                dss.WriteXml(System.Windows.Forms.Application.StartupPath+"\\err.log");
            }
            catch
            {
            }
        }


        void show_wait()
        {
            // Centres Panel_wait horizontally on a 280 offset. A form width of 600 puts it at X =
            // (600 - 280) / 2 = 160, and a form narrower than 280 puts it at X = 10. Y is not
            // changed.
            if(Size.Width < 280)
            {
                this.Panel_wait.Location = new Point(10, this.Panel_wait.Location.Y);
            }
            else
            {
                this.Panel_wait.Location = new Point((Size.Width-280)/2, this.Panel_wait.Location.Y);
            }
            
            this.Panel_wait.Show();
            // Refresh repaints immediately, so the panel is drawn before the calling code goes on
            // with its work.
            this.Refresh();
            this.Main.running = true;
        }

        /// <summary>
        /// Draws the two fixed message lines at fixed offsets within the panel, using the form's
        /// font.
        /// </summary>
        void Panel_wait_Paint(object sender, PaintEventArgs e)
        {
            Brush blackBrush = new SolidBrush(Color.Black);
            e.Graphics.DrawString("처리중입니다.", this.Font, blackBrush, 80, 10);
            e.Graphics.DrawString("잠시만 기다려 주십시요...", this.Font, blackBrush, 50, 28);
        }
	}
}
