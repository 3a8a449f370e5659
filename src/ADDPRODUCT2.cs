/*
 * A modal dialog that builds one item line for a tax invoice and passes it to INPUTTAX.List_add or
 * List_update. The item name may be typed freely or picked from the quick list or the MULTISEARCH
 * dialog. A pick fills standard, unit and a Db_margin price. Changing quantity or price recomputes
 * the supply amount shown below them. The caller sets check, data and o_num before showing the
 * form because the Shown handler reads them; saving then closes with OK or clears the fields for
 * the next item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
namespace selvalin
{
/// <summary>
/// 세금계산서·거래명세서(INPUTTAX)의 품목 한 줄을 입력하거나 수정하는 창. 품목명은 상품에서 고르거나
/// 직접 적을 수 있다. 저장하면 INPUTTAX.List_add 또는 List_update로 줄을 넘긴다.
/// </summary>
public class ADDPRODUCT2 : System.Windows.Forms.Form
{
private DBCONN Dbconn;
/// <summary>
/// Receives the saved item, cast to INPUTTAX only when type is "tax". Its title also decides which
/// price row a pick uses.
/// </summary>
private System.Windows.Forms.Form Owner_form;
/// <summary>
/// Last quick search result; list position i maps to row i, whose column 0 is the product number.
/// </summary>
private System.Data.DataTable dtss;
private System.Windows.Forms.GroupBox groupBox1;
private System.Windows.Forms.ListBox Listbox_product;
private System.Windows.Forms.Label label2;
private System.Windows.Forms.Button Button_search;
private System.Windows.Forms.TextBox Textbox_p_num;
private System.Windows.Forms.Label label3;
private System.Windows.Forms.TextBox Textbox_pstandard;
private System.Windows.Forms.Label label4;
private System.Windows.Forms.TextBox Textbox_punit;
private System.Windows.Forms.Label label5;
private System.Windows.Forms.TextBox Textbox_unit;
private System.Windows.Forms.Label label6;
private System.Windows.Forms.TextBox Textbox_price;
private System.Windows.Forms.Label label7;
private System.Windows.Forms.Label Label_supply;
private System.Windows.Forms.Button Button_addproduct;
private System.Windows.Forms.Button Button_exit;
private System.Windows.Forms.Button Button_addgo;
private System.ComponentModel.Container components = null;
/// <summary>
/// pnum is set only by a pick and is not needed to save. pname and pcode are kept so that
/// save_product can tell whether the typed name still matches the pick.
/// </summary>
string pnum="", pname="", pcode="";
/// <summary>
/// 줄을 받을 창의 종류. "tax"는 INPUTTAX.
/// </summary>
string type = "";
/// <summary>
/// Swallows the Enter key-up that reaches the name box right after save-and-add clears the form.
/// </summary>
bool block_up = false;
/// <summary>
/// 거래처 번호. 상품을 고를 때 단가를 찾는 데 쓰인다. ""는 거래처 없음.
/// </summary>
public string o_num = "";
/// <summary>
/// true이면 수정: data[0]번 줄을 List_update로 고친다.
/// </summary>
public bool check = false;
/// <summary>
/// 수정할 줄: 0 목록 번호, 1 pname, 2 pstandard, 3 unit, 4 stock_price, 5 supply_price, 6 tax_price,
/// 7 punit, 8 pcode.
/// </summary>
public string[] data = new string[9];
public ADDPRODUCT2(System.Windows.Forms.Form Owner_form, DBCONN Dbconn, string type, int lang)
{
   // Only Button_addproduct_Click sets OK; every other close reports Cancel.
   this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   InitializeComponent();
	this.Owner_form = Owner_form;
	this.Dbconn = Dbconn;
	this.type = type;
		// 1 switches the name box to alphabetic IME input.
		if(lang == 1)
		{
		Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
		}
	}
	/// <summary>
	/// 사용되는 모든 리소스를 정리합니다.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#region Windows Form Designer generated code
	/// <summary>
	/// 디자이너 지원에 필요한 메소드입니다.
	/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
	/// </summary>
	private void InitializeComponent()
{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Listbox_product = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Button_search = new System.Windows.Forms.Button();
			this.Textbox_p_num = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.Textbox_pstandard = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Textbox_punit = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.Textbox_unit = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.Textbox_price = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.Label_supply = new System.Windows.Forms.Label();
			this.Button_addproduct = new System.Windows.Forms.Button();
			this.Button_exit = new System.Windows.Forms.Button();
			this.Button_addgo = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Listbox_product);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.Button_search);
			this.groupBox1.Controls.Add(this.Textbox_p_num);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.Textbox_pstandard);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.Textbox_punit);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.Textbox_unit);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.Textbox_price);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.Label_supply);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 172);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "품목입력";
			// 
			// Listbox_product
			// 
			this.Listbox_product.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_product.ItemHeight = 12;
			this.Listbox_product.Location = new System.Drawing.Point(70, 40);
			this.Listbox_product.Name = "Listbox_product";
			this.Listbox_product.Size = new System.Drawing.Size(244, 76);
			this.Listbox_product.TabIndex = 134;
			this.Listbox_product.Visible = false;
			this.Listbox_product.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_product_KeyUp);
			this.Listbox_product.SelectedValueChanged += new System.EventHandler(this.Listbox_product_SelectedValueChanged);
			this.Listbox_product.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_product_MouseUp);
			this.Listbox_product.Leave += new System.EventHandler(this.Listbox_product_Leave);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 21;
			this.label2.Text = "품목명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Button_search
			// 
			this.Button_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_search.Location = new System.Drawing.Point(238, 19);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(76, 23);
			this.Button_search.TabIndex = 1;
			this.Button_search.Text = "상품선택(&F)";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Textbox_p_num
			// 
			this.Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_p_num.Location = new System.Drawing.Point(70, 20);
			this.Textbox_p_num.MaxLength = 50;
			this.Textbox_p_num.Name = "Textbox_p_num";
			this.Textbox_p_num.Size = new System.Drawing.Size(160, 21);
			this.Textbox_p_num.TabIndex = 0;
			this.Textbox_p_num.Text = "";
			this.Textbox_p_num.Leave += new System.EventHandler(this.Textbox_p_num_Leave);
			this.Textbox_p_num.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_p_num_KeyUp);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 22;
			this.label3.Text = "규격:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_pstandard
			// 
			this.Textbox_pstandard.Location = new System.Drawing.Point(70, 44);
			this.Textbox_pstandard.MaxLength = 50;
			this.Textbox_pstandard.Name = "Textbox_pstandard";
			this.Textbox_pstandard.Size = new System.Drawing.Size(160, 21);
			this.Textbox_pstandard.TabIndex = 2;
			this.Textbox_pstandard.Text = "";
			this.Textbox_pstandard.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_pstandard_KeyUp);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.TabIndex = 23;
			this.label4.Text = "단위:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_punit
			// 
			this.Textbox_punit.Location = new System.Drawing.Point(70, 68);
			this.Textbox_punit.MaxLength = 10;
			this.Textbox_punit.Name = "Textbox_punit";
			this.Textbox_punit.Size = new System.Drawing.Size(100, 21);
			this.Textbox_punit.TabIndex = 3;
			this.Textbox_punit.Text = "";
			this.Textbox_punit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_punit_KeyUp);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 16);
			this.label5.TabIndex = 24;
			this.label5.Text = "수량:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_unit
			// 
			this.Textbox_unit.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Textbox_unit.Location = new System.Drawing.Point(70, 92);
			this.Textbox_unit.MaxLength = 15;
			this.Textbox_unit.Name = "Textbox_unit";
			this.Textbox_unit.Size = new System.Drawing.Size(100, 21);
			this.Textbox_unit.TabIndex = 4;
			this.Textbox_unit.Text = "1";
			this.Textbox_unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_unit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_unit_KeyUp);
			this.Textbox_unit.Enter += new System.EventHandler(this.Textbox_unit_Enter);
			this.Textbox_unit.TextChanged += new System.EventHandler(this.Textbox_price_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(6, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.TabIndex = 25;
			this.label6.Text = "단가:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_price
			// 
			this.Textbox_price.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Textbox_price.Location = new System.Drawing.Point(70, 116);
			this.Textbox_price.MaxLength = 20;
			this.Textbox_price.Name = "Textbox_price";
			this.Textbox_price.Size = new System.Drawing.Size(100, 21);
			this.Textbox_price.TabIndex = 5;
			this.Textbox_price.Text = "0";
			this.Textbox_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_price.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_price_KeyUp);
			this.Textbox_price.Enter += new System.EventHandler(this.Textbox_price_Enter);
			this.Textbox_price.TextChanged += new System.EventHandler(this.Textbox_price_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(6, 144);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 16);
			this.label7.TabIndex = 26;
			this.label7.Text = "공급가액:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_supply
			// 
			this.Label_supply.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label_supply.Location = new System.Drawing.Point(70, 140);
			this.Label_supply.Name = "Label_supply";
			this.Label_supply.Size = new System.Drawing.Size(100, 20);
			this.Label_supply.TabIndex = 27;
			this.Label_supply.Text = "0";
			this.Label_supply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Button_addproduct
			// 
			this.Button_addproduct.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addproduct.Location = new System.Drawing.Point(128, 188);
			this.Button_addproduct.Name = "Button_addproduct";
			this.Button_addproduct.Size = new System.Drawing.Size(96, 23);
			this.Button_addproduct.TabIndex = 2;
			this.Button_addproduct.Text = "저 장";
			this.Button_addproduct.Click += new System.EventHandler(this.Button_addproduct_Click);
			// 
			// Button_exit
			// 
			this.Button_exit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_exit.Location = new System.Drawing.Point(228, 188);
			this.Button_exit.Name = "Button_exit";
			this.Button_exit.Size = new System.Drawing.Size(96, 23);
			this.Button_exit.TabIndex = 3;
			this.Button_exit.Text = "취 소";
			this.Button_exit.Click += new System.EventHandler(this.Button_exit_Click);
			// 
			// Button_addgo
			// 
			this.Button_addgo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addgo.Location = new System.Drawing.Point(28, 188);
			this.Button_addgo.Name = "Button_addgo";
			this.Button_addgo.Size = new System.Drawing.Size(96, 23);
			this.Button_addgo.TabIndex = 1;
			this.Button_addgo.Text = "저장후추가";
			this.Button_addgo.Click += new System.EventHandler(this.Button_addgo_Click);
			this.Button_addgo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Button_addgo_KeyUp);
			// 
			// ADDPRODUCT2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(334, 220);
			this.Controls.Add(this.Button_addgo);
			this.Controls.Add(this.Button_addproduct);
			this.Controls.Add(this.Button_exit);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ADDPRODUCT2";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "품목 추가";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ADDPRODUCT2_KeyUp);
			this.Shown += new System.EventHandler(this.ADDPRODUCT2_Shown);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void update_fill()
		{
			try
			{
			   // data[0] is read later as the list position, and data[5] and data[6] are not used.
			   // pname is set to the saved name, so an unchanged name keeps the pcode from data[8]
			   // on save. Setting quantity and price also refreshes the supply label through
			   // TextChanged.
			   pname = data[1];
			   Textbox_p_num.Text = data[1];
			   Textbox_pstandard.Text = data[2];
			   Textbox_unit.Text = data[3];
			   Textbox_price.Text = data[4];
			   Textbox_punit.Text = data[7];
			   pcode = data[8];
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		/// <summary>
		/// pnum의 상품으로 칸을 채운다. 단가는 매입 창이면 입고가, 그 밖에는 도매가(Db_margin 줄 1, 2).
		/// </summary>
		private void product_select(string num)
		{
			try
			{
				pnum = num;
				System.Data.DataTable search = Dbconn.Db_load_productinfo(pnum);
				// When no record is found, the previous fields are kept.
				if(search.Rows.Count != 0)
				{
					pcode = search.Rows[0]["제품코드"].ToString();
					pname = search.Rows[0]["제품명"].ToString();
					Textbox_p_num.Text = pname;
					Textbox_pstandard.Text = search.Rows[0]["규격"].ToString();
					Textbox_punit.Text = search.Rows[0]["단위"].ToString();
				}
				// Example: an owner titled "매입…" uses row 1; any other title, or no owner, uses
				// row 2.
				int row = 2;
				if(Owner_form != null && Owner_form.Text.StartsWith("매입"))
				{
					row = 1;
				}
				System.Data.DataTable dtp = Dbconn.Db_margin(pnum + "," + o_num);
				// With fewer rows, the price box is left unchanged.
				if(row < dtp.Rows.Count)
				{
					Textbox_price.Text = Dbconn.decom(dtp.Rows[row]["price"].ToString());
				}
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
			// Runs even after a logged error, so the list still closes and focus moves on.
			if(Listbox_product.Visible)
			{
			Listbox_product.Visible = false;
			}
			Textbox_unit.Focus();
		}
		private void Show_result(string choice)
		{
			try
			{
				string cc;
                // Only "button" opens the search empty; F12's "buttons" seeds it with the typed
                // text.
                if(choice == "button")
				{
				cc = "";
				}
				else
				{
				cc = Textbox_p_num.Text;
				}
				string select = "";
				using(MULTISEARCH dd = new MULTISEARCH("상품", cc, Dbconn))
				{
                 if(Listbox_product.Visible)
				  {
				  Listbox_product.Visible = false;
				  }
				dd.ShowDialog(this);
					select = dd.select_num;
				}
     // Lets pending messages from the closed dialog be handled before focus moves.
     Application.DoEvents();
				if(select != "")
				{
					product_select(select);
				}
				else
				{
					Textbox_p_num.Focus();
				}
			}
        catch(System.Exception ee)
		{
		exception(ee.ToString());
		}
		}
		/// <summary>
		/// 품목명, 수량, 단가를 확인하고 줄을 INPUTTAX에 넘긴다. 실패하면 해당 칸에 커서를 두고 false.
		/// </summary>
		private bool save_product()
		{
			// Only a non-blank name is required; a picked product is not.
			if(Textbox_p_num.Text.Trim() == "")
			{
				MessageBox.Show("품목명을 입력해 주십시요");
				Textbox_p_num.Focus();
				return false;
			}
			try
			{
			   System.Convert.ToDouble(Textbox_unit.Text);
			}
			catch
			{
			  MessageBox.Show("수량이 잘못 입력되었습니다.");
				Textbox_unit.Focus();
				return false;
			}
			try
			{
			   System.Convert.ToDouble(Textbox_price.Text);
			}
			catch
			{
			  MessageBox.Show("단가가 잘못 입력되었습니다.");
				Textbox_price.Focus();
				return false;
			}
			try
			{
				string unit = Dbconn.decom(Textbox_unit.Text);
				string price = Dbconn.decom(Textbox_price.Text);
				// A name typed over the picked product makes a free item, which keeps no code.
				string code = "";
				if(Textbox_p_num.Text == pname)
				{
					code = pcode;
				}
				// Only a "tax" owner receives the line. With any other type, nothing is sent, but
				// the method still returns true.
				if(type == "tax")
				{
					INPUTTAX pp = Owner_form as INPUTTAX;
					if(check)
					{
						pp.List_update(Convert.ToInt32(data[0]), Textbox_p_num.Text, Textbox_pstandard.Text, unit, price, Textbox_punit.Text, code);
					}
					else
					{
						pp.List_add(Textbox_p_num.Text, Textbox_pstandard.Text, unit, price, Textbox_punit.Text, code);
					}
				}
			}
   catch(System.Exception ee)
			{
			exception(ee.ToString());
			}
			return true;
		}
		/// <summary>
		/// 다음 줄을 받을 수 있게 비운다. 수정으로 열렸어도 이후는 추가가 된다.
		/// </summary>
		private void all_clear()
		{
			pnum = "";
			pname = "";
			pcode = "";
			Textbox_unit.Text = "1";
			Textbox_price.Text = "0";
			Textbox_pstandard.Text = "";
			Textbox_punit.Text = "";
		Textbox_p_num.Text = "";
         this.Text = "품목 추가";
			block_up = true;
			check = false;
			Textbox_p_num.Focus();
		}
		private void Textbox_p_num_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		// 229 is the key code Windows reports during IME composition, so unfinished Hangul does
		// not start a search.
		if((int)e.KeyCode == 229)
		{
			return;
		}
		else if(e.KeyCode == Keys.Up)
		{
        if(Listbox_product.Visible)
		{
		Listbox_product.Focus();
					if(Listbox_product.Items.Count != 0)
					{
						Listbox_product.SelectedItem = Listbox_product.Items[0];
					}
		}
		}
		else if(e.KeyCode == Keys.Down)
		{
        Listbox_product.Focus();
					if(Listbox_product.Items.Count != 0)
					{
                     Listbox_product.SelectedItem =						Listbox_product.Items[0];
					}
		}
        else if(e.KeyCode == Keys.F12)
		{
		Show_result("buttons");
		}
		else if(e.KeyCode == Keys.Enter)
		{
			if(!block_up)
			{
				// Enter walks from name to standard, unit, quantity and price, then to the
				// save-and-add button; Button_addgo_KeyUp returns to the name box.
				Textbox_pstandard.Focus();
			}
			else
			{
		 block_up = false;
			}
		}
		else
		{
			try
			{
				Listbox_product.Items.Clear();
				if(Textbox_p_num.Text.Trim() != "")
				{
                  dtss = Dbconn.quick_search_product(Textbox_p_num.Text);
					if(dtss.Rows.Count != 0)
					{
						for(int i = 0; i < dtss.Rows.Count; i++)
						{
							// The list position must stay equal to the dtss row index; column 2 is
							// the shown name.
							Listbox_product.Items.Add(dtss.Rows[i][2]);
						}
					// The list opens only when the search finds rows.
					Listbox_product.Visible = true;
					}
					else if(Listbox_product.Visible)
					{
						Listbox_product.Visible = false;
					}
				}
				else
				{
					if(Listbox_product.Visible)
					{
						Listbox_product.Visible = false;
					}
				}
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		}

		private void Textbox_p_num_Leave(object sender, System.EventArgs e)
		{
			// Focus moving into the list keeps it open; Listbox_product_Leave makes the mirror
			// check.
			if(!Listbox_product.Focused)
			{
		  if(Listbox_product.Visible)
				{
					Listbox_product.Visible = false;
				}
			}
		}

		private void Listbox_product_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		try
		{
			if(Listbox_product.SelectedIndex != -1)
			{
			product_select(dtss.Rows[Listbox_product.SelectedIndex][0].ToString());
			}
			else
			{
			Listbox_product.Visible = false;
			}
		}
		catch(System.Exception ee)
		{
			exception(ee.ToString());
		}
		}

		private void Listbox_product_SelectedValueChanged(object sender, System.EventArgs e)
		{
		try
		{
			if(Listbox_product.SelectedIndex != -1)
			{
			// Arrowing only previews the name; pnum changes only on Enter or a click.
			Textbox_p_num.Text = Listbox_product.SelectedItem.ToString();
				Textbox_p_num.SelectAll();
			}
		}
		catch(System.Exception ee)
		{
			exception(ee.ToString());
		}
		}

		private void Listbox_product_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		try
		{
			if(Listbox_product.SelectedIndex != -1)
			{
			if(e.KeyCode == Keys.Enter)
			{
				product_select(dtss.Rows[Listbox_product.SelectedIndex][0].ToString());
			}
			else if(e.KeyCode == Keys.Up)
			{
				// Up on the first item returns to the name box.
				if(Listbox_product.SelectedItem == Listbox_product.Items[0])
				{
				 Textbox_p_num.Focus();
					Textbox_p_num.SelectAll();
				}
			}
			}
			else
			{
			   Textbox_p_num.Focus();
			}
		}
		catch(System.Exception ee)
		{
			exception(ee.ToString());
		}
		}

		private void Listbox_product_Leave(object sender, System.EventArgs e)
		{
			if(!Textbox_p_num.Focused)
			{
		 Listbox_product.Visible = false;
			}
		}

		private void ADDPRODUCT2_Shown(object sender, System.EventArgs e)
		{
			// Shown fires once, after the caller has set check, data and the other fields.
			if(check)
			{
				this.Text = "품목 수정";
				update_fill();
			}
			// Both adding and editing start at the name box.
			Listbox_product.Visible = false;
			Textbox_p_num.Focus();
		}

		private void Textbox_price_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Wired to both quantity and price. For example, 3 × 1500 gives 4500, formatted
				// through Dbconn.com_clong. Text that does not parse shows 0.
				Label_supply.Text = Dbconn.com_clong((Convert.ToDouble(Textbox_unit.Text) * Convert.ToDouble(Textbox_price.Text)).ToString(), true);
			}
			catch
			{
				Label_supply.Text = "0";
			}
		}

		private void Textbox_pstandard_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Textbox_punit.Focus();
			}
		}

		private void Textbox_punit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Textbox_unit.Focus();
			}
		}

		private void Textbox_unit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Textbox_price.Focus();
			}
		}

		private void Textbox_price_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Button_addgo.Focus();
			}
		}

		private void ADDPRODUCT2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		try
		{
			// KeyPreview is on, so the shortcuts work from any control; Escape closes with the
			// Cancel result. No price shortcut exists here.
			if(e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		 if(e.Control)
		 {
 if(e.KeyCode == Keys.S)
		 {
		Button_addproduct_Click(sender, e);
		 }
		else if(e.KeyCode == Keys.F)
		  {
		   Button_search_Click(sender, e);
		  }
		else if(e.KeyCode == Keys.N)
		  {
		   Button_addgo_Click(sender, e);
		  }
		 }
		}
		catch(System.Exception ee)
		{
		exception(ee.ToString());
		}
		}

		private void Button_addgo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
			Textbox_p_num.Focus();
			}
		}

		private void Button_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Button_search_Click(object sender, System.EventArgs e)
		{
		Show_result("button");
		}

		private void Button_addproduct_Click(object sender, System.EventArgs e)
		{
		   if(save_product())
		   {
		   this.DialogResult = DialogResult.OK;
			this.Close();
		   }
		}

		private void Button_addgo_Click(object sender, System.EventArgs e)
		{
		   if(save_product())
		   {
		    all_clear();
		   }
		}
		private void exception(string ee)
		{
		try
		{
		System.Data.DataSet ds = new System.Data.DataSet();
				// Appends the error as a row of a "log" table in err.log next to the executable,
				// rewriting the file each time; any failure while logging is ignored.
				FileInfo fs = new FileInfo(Application.StartupPath + "\\err.log");
			if(fs.Exists)
			{
			ds.ReadXml(Application.StartupPath + "\\err.log");
			}
	 		if(!ds.Tables.Contains("log"))
				{
					ds.Tables.Add("log");
				}
				if(!ds.Tables["log"].Columns.Contains("list"))
				{
					ds.Tables["log"].Columns.Add("list");
				}
			  System.Data.DataRow row = ds.Tables["log"].NewRow();
			row["list"] = System.DateTime.Now.ToString() + "\n" + ee;
			ds.Tables["log"].Rows.Add(row);
			ds.WriteXml(Application.StartupPath + "\\err.log");
		}
		catch
		{
		}
		}

		private void Textbox_unit_Enter(object sender, System.EventArgs e)
		{
		   // Selecting everything lets a typed value replace the default at once.
		   Textbox_unit.SelectAll();
		}

		private void Textbox_price_Enter(object sender, System.EventArgs e)
		{
		   Textbox_price.SelectAll();
		}
		}
}
