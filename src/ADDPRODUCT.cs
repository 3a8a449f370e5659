/*
 * A modal dialog that builds one product line for a trade slip and hands it to the owning
 * INPUTORDER or INPUTTRADE through List_add or List_update. The caller constructs it, may set
 * check, data, price_type, o_num and focus_unit or call Bacode_input, and then shows it. The Shown
 * handler reads those fields, so they must be set before ShowDialog. A product is picked from the
 * quick list under the name box or from the MULTISEARCH dialog, and product_select then loads its
 * details, stock and a Db_margin price. Saving checks quantity and price, sends the line, and then
 * either closes with OK or clears the fields for the next line.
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
/// 전표(INPUTTRADE)의 상품 한 줄을 입력하거나 수정하는 창. 저장하면 INPUTTRADE.List_add 또는
/// List_update로 줄을 넘긴다.
/// </summary>
public class ADDPRODUCT : System.Windows.Forms.Form
{
private DBCONN Dbconn;
/// <summary>
/// Owner that receives the saved line; save_product casts it to INPUTORDER when it is one and to
/// INPUTTRADE otherwise.
/// </summary>
private System.Windows.Forms.Form Inputtrade;
/// <summary>
/// Result of the last quick search. Row i backs list item i, so replacing it without refilling
/// Listbox_product breaks the index lookup in the list handlers.
/// </summary>
private System.Data.DataTable dtss;
private System.Windows.Forms.GroupBox groupBox1;
private System.Windows.Forms.ListBox Listbox_product;
private System.Windows.Forms.Label label1;
private System.Windows.Forms.ComboBox Combobox_type;
private System.Windows.Forms.Label label2;
private System.Windows.Forms.Button Button_search;
private System.Windows.Forms.TextBox Textbox_p_num;
private System.Windows.Forms.Label label3;
private System.Windows.Forms.TextBox Textbox_pstandard;
private System.Windows.Forms.Label label4;
private System.Windows.Forms.TextBox Textbox_pdstandard;
private System.Windows.Forms.Label label5;
private System.Windows.Forms.TextBox Textbox_unit;
private System.Windows.Forms.Label Label_punit;
private System.Windows.Forms.Label label6;
private System.Windows.Forms.TextBox Textbox_price;
private System.Windows.Forms.Label Label_price_type;
private System.Windows.Forms.Button Button_price;
private System.Windows.Forms.Label label7;
private System.Windows.Forms.TextBox Textbox_memo;
private System.Windows.Forms.Label Label_stock;
private System.Windows.Forms.Button Button_addproduct;
private System.Windows.Forms.Button Button_exit;
private System.Windows.Forms.Button Button_addgo;
private System.ComponentModel.Container components = null;
/// <summary>
/// pnum stays empty until a product is picked, and save_product refuses to save while it is empty.
/// pname and pcode come from the product record or from the caller.
/// </summary>
string pnum="", pname="", pcode="";
/// <summary>
/// 전표 종류(매출전표, 매입전표). 앞 두 글자로 구분 목록과 기본 단가가 정해진다.
/// </summary>
string type = "";
/// <summary>
/// 1 shows the stock label and lets show_remain query stock; any other value hides the label.
/// </summary>
int show_stock = 0;
/// <summary>
/// Set by all_clear. The Enter key-up that follows a save-and-add reaches the now focused name box
/// and only clears this flag instead of jumping to quantity. The next Enter works normally.
/// </summary>
bool block_up = false;
/// <summary>
/// Set by Bacode_input so that the Shown handler starts the cursor in the quantity box.
/// </summary>
bool bacode = false;
/// <summary>
/// 거래처 번호. 최종단가와 마진율 단가를 찾는 데 쓰인다. "0"은 거래처 없음.
/// </summary>
public string o_num = "0";
/// <summary>
/// true이면 수정: data[7]번 줄을 List_update로 고친다.
/// </summary>
public bool check = false;
/// <summary>
/// true이면 창이 열릴 때 수량 칸에 커서를 둔다.
/// </summary>
public bool focus_unit = false;
/// <summary>
/// 수정할 줄: 0 pnum, 1 pname, 2 pstandard, 3 pdstandard, 4 unit, 5 sub_type, 6 stock_price,
/// 7 목록 번호, 8 pcode, 9 punit, 10 memo.
/// </summary>
public string[] data = new string[11];
/// <summary>
/// 단가 유형. Db_margin의 type 이름(입고가, 도매가, …)이거나 바코드 입력의 "1"~"4"(입고가, 도매가,
/// 소매가, 최종단가)이다.
/// </summary>
public string price_type = "";
/// <summary>
/// 1 switches the name box to alphabetic IME input; other values keep Hangul.
/// </summary>
public int lang = 0;
public ADDPRODUCT(System.Windows.Forms.Form Inputtrade, DBCONN Dbconn, string type, int lang, int show_stock)
{
   // Cancel is the default result and only Button_addproduct_Click sets OK. Closing by Escape, by
   // the cancel button or after save-and-add therefore reports Cancel.
   this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   InitializeComponent();
	this.Inputtrade = Inputtrade;
	this.Dbconn = Dbconn;
	this.type = type;
	this.lang = lang;
	this.show_stock = show_stock;
		if(lang == 1)
		{
		Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
		}
		Label_stock.Visible = (show_stock == 1);
		// Only the first two characters are compared: "매출전표" gets the sales list and any other
		// prefix gets the purchase list. A type shorter than two characters throws here.
		if(type.Substring(0,2) == "매출")
		{
		Combobox_type.Items.AddRange(new object[] {"매출","반품입","기증","대여","샘플","지원"});
		}
		else
		{
		Combobox_type.Items.AddRange(new object[] {"매입","반품출","기증","대여","샘플","지원"});
		}
		// The first entry is the default category; update_fill may change it when editing.
		Combobox_type.SelectedIndex = 0;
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
			this.label1 = new System.Windows.Forms.Label();
			this.Combobox_type = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Button_search = new System.Windows.Forms.Button();
			this.Textbox_p_num = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.Textbox_pstandard = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Textbox_pdstandard = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.Textbox_unit = new System.Windows.Forms.TextBox();
			this.Label_punit = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.Textbox_price = new System.Windows.Forms.TextBox();
			this.Label_price_type = new System.Windows.Forms.Label();
			this.Button_price = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.Textbox_memo = new System.Windows.Forms.TextBox();
			this.Label_stock = new System.Windows.Forms.Label();
			this.Button_addproduct = new System.Windows.Forms.Button();
			this.Button_exit = new System.Windows.Forms.Button();
			this.Button_addgo = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Listbox_product);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Combobox_type);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.Button_search);
			this.groupBox1.Controls.Add(this.Textbox_p_num);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.Textbox_pstandard);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.Textbox_pdstandard);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.Textbox_unit);
			this.groupBox1.Controls.Add(this.Label_punit);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.Textbox_price);
			this.groupBox1.Controls.Add(this.Label_price_type);
			this.groupBox1.Controls.Add(this.Button_price);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.Textbox_memo);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 196);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "상품입력";
			// 
			// Listbox_product
			// 
			this.Listbox_product.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_product.ItemHeight = 12;
			this.Listbox_product.Location = new System.Drawing.Point(70, 64);
			this.Listbox_product.Name = "Listbox_product";
			this.Listbox_product.Size = new System.Drawing.Size(244, 76);
			this.Listbox_product.TabIndex = 134;
			this.Listbox_product.Visible = false;
			this.Listbox_product.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_product_KeyUp);
			this.Listbox_product.SelectedValueChanged += new System.EventHandler(this.Listbox_product_SelectedValueChanged);
			this.Listbox_product.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_product_MouseUp);
			this.Listbox_product.Leave += new System.EventHandler(this.Listbox_product_Leave);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 20;
			this.label1.Text = "구분:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_type
			// 
			this.Combobox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_type.Location = new System.Drawing.Point(70, 20);
			this.Combobox_type.Name = "Combobox_type";
			this.Combobox_type.Size = new System.Drawing.Size(100, 20);
			this.Combobox_type.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 21;
			this.label2.Text = "상품명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Button_search
			// 
			this.Button_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_search.Location = new System.Drawing.Point(238, 43);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(76, 23);
			this.Button_search.TabIndex = 1;
			this.Button_search.Text = "상품선택(&F)";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Textbox_p_num
			// 
			this.Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_p_num.Location = new System.Drawing.Point(70, 44);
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
			this.label3.Location = new System.Drawing.Point(6, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 22;
			this.label3.Text = "규격:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_pstandard
			// 
			this.Textbox_pstandard.BackColor = System.Drawing.SystemColors.Menu;
			this.Textbox_pstandard.Location = new System.Drawing.Point(70, 68);
			this.Textbox_pstandard.Name = "Textbox_pstandard";
			this.Textbox_pstandard.ReadOnly = true;
			this.Textbox_pstandard.Size = new System.Drawing.Size(160, 21);
			this.Textbox_pstandard.TabIndex = 8;
			this.Textbox_pstandard.TabStop = false;
			this.Textbox_pstandard.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.TabIndex = 23;
			this.label4.Text = "상세규격:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_pdstandard
			// 
			this.Textbox_pdstandard.BackColor = System.Drawing.SystemColors.Menu;
			this.Textbox_pdstandard.Location = new System.Drawing.Point(70, 92);
			this.Textbox_pdstandard.Name = "Textbox_pdstandard";
			this.Textbox_pdstandard.ReadOnly = true;
			this.Textbox_pdstandard.Size = new System.Drawing.Size(160, 21);
			this.Textbox_pdstandard.TabIndex = 9;
			this.Textbox_pdstandard.TabStop = false;
			this.Textbox_pdstandard.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 16);
			this.label5.TabIndex = 24;
			this.label5.Text = "수량:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_unit
			// 
			this.Textbox_unit.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Textbox_unit.Location = new System.Drawing.Point(70, 116);
			this.Textbox_unit.MaxLength = 15;
			this.Textbox_unit.Name = "Textbox_unit";
			this.Textbox_unit.Size = new System.Drawing.Size(100, 21);
			this.Textbox_unit.TabIndex = 2;
			this.Textbox_unit.Text = "1";
			this.Textbox_unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_unit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_unit_KeyUp);
			this.Textbox_unit.Enter += new System.EventHandler(this.Textbox_unit_Enter);
			// 
			// Label_punit
			// 
			this.Label_punit.Location = new System.Drawing.Point(174, 120);
			this.Label_punit.Name = "Label_punit";
			this.Label_punit.Size = new System.Drawing.Size(56, 16);
			this.Label_punit.TabIndex = 25;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(6, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.TabIndex = 26;
			this.label6.Text = "단가:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_price
			// 
			this.Textbox_price.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Textbox_price.Location = new System.Drawing.Point(70, 140);
			this.Textbox_price.MaxLength = 20;
			this.Textbox_price.Name = "Textbox_price";
			this.Textbox_price.Size = new System.Drawing.Size(100, 21);
			this.Textbox_price.TabIndex = 3;
			this.Textbox_price.Text = "0";
			this.Textbox_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_price.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_price_KeyUp);
			this.Textbox_price.Enter += new System.EventHandler(this.Textbox_price_Enter);
			// 
			// Label_price_type
			// 
			this.Label_price_type.Location = new System.Drawing.Point(174, 144);
			this.Label_price_type.Name = "Label_price_type";
			this.Label_price_type.Size = new System.Drawing.Size(62, 16);
			this.Label_price_type.TabIndex = 27;
			// 
			// Button_price
			// 
			this.Button_price.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_price.Location = new System.Drawing.Point(238, 139);
			this.Button_price.Name = "Button_price";
			this.Button_price.Size = new System.Drawing.Size(76, 23);
			this.Button_price.TabIndex = 4;
			this.Button_price.Text = "단가선택(&D)";
			this.Button_price.Click += new System.EventHandler(this.Button_price_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(6, 168);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 16);
			this.label7.TabIndex = 28;
			this.label7.Text = "메모:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_memo
			// 
			this.Textbox_memo.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_memo.Location = new System.Drawing.Point(70, 164);
			this.Textbox_memo.MaxLength = 100;
			this.Textbox_memo.Name = "Textbox_memo";
			this.Textbox_memo.Size = new System.Drawing.Size(244, 21);
			this.Textbox_memo.TabIndex = 5;
			this.Textbox_memo.Text = "";
			this.Textbox_memo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_memo_KeyUp);
			// 
			// Label_stock
			// 
			this.Label_stock.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.Label_stock.Location = new System.Drawing.Point(14, 210);
			this.Label_stock.Name = "Label_stock";
			this.Label_stock.Size = new System.Drawing.Size(200, 16);
			this.Label_stock.TabIndex = 29;
			this.Label_stock.Text = "현재고:";
			// 
			// Button_addproduct
			// 
			this.Button_addproduct.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addproduct.Location = new System.Drawing.Point(128, 232);
			this.Button_addproduct.Name = "Button_addproduct";
			this.Button_addproduct.Size = new System.Drawing.Size(96, 23);
			this.Button_addproduct.TabIndex = 2;
			this.Button_addproduct.Text = "저 장";
			this.Button_addproduct.Click += new System.EventHandler(this.Button_addproduct_Click);
			// 
			// Button_exit
			// 
			this.Button_exit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_exit.Location = new System.Drawing.Point(228, 232);
			this.Button_exit.Name = "Button_exit";
			this.Button_exit.Size = new System.Drawing.Size(96, 23);
			this.Button_exit.TabIndex = 3;
			this.Button_exit.Text = "취 소";
			this.Button_exit.Click += new System.EventHandler(this.Button_exit_Click);
			// 
			// Button_addgo
			// 
			this.Button_addgo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addgo.Location = new System.Drawing.Point(28, 232);
			this.Button_addgo.Name = "Button_addgo";
			this.Button_addgo.Size = new System.Drawing.Size(96, 23);
			this.Button_addgo.TabIndex = 1;
			this.Button_addgo.Text = "저장후추가";
			this.Button_addgo.Click += new System.EventHandler(this.Button_addgo_Click);
			this.Button_addgo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Button_addgo_KeyUp);
			// 
			// ADDPRODUCT
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(334, 264);
			this.Controls.Add(this.Label_stock);
			this.Controls.Add(this.Button_addgo);
			this.Controls.Add(this.Button_addproduct);
			this.Controls.Add(this.Button_exit);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ADDPRODUCT";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "상품 추가";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ADDPRODUCT_KeyUp);
			this.Shown += new System.EventHandler(this.ADDPRODUCT_Shown);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// 바코드로 찾은 상품을 미리 채운다. ShowDialog 전에 부르며, 창이 열리면 수량 칸에 커서가 간다.
		/// price와 price_type은 호출한 쪽이 정한 단가를 그대로 쓴다.
		/// </summary>
		public void Bacode_input(string pname, string pnum, string pcode, string price, string price_type)
		{
			try
			{
				// pnum and price_type are set first because fill_product reads pnum. fill_product
				// then overwrites pname, pcode and the name box from the database. The caller's
				// pname and pcode are written back afterwards, so they win. fill_price is not
				// called, so the caller's price stays.
				this.pnum = pnum;
				this.price_type = price_type;
				fill_product();
				this.pname = pname;
				this.pcode = pcode;
				Textbox_p_num.Text = pname;
				Textbox_price.Text = Dbconn.decom(price);
				Label_price_type.Text = price_type_name(price_type);
				bacode = true;
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		private void update_fill()
		{
			try
			{
			   // data[7] is not read here; save_product converts it to the list position for
			   // List_update.
			   pnum = data[0];
			   pname = data[1];
			   Textbox_p_num.Text = pname;
			   Textbox_pstandard.Text = data[2];
			   Textbox_pdstandard.Text = data[3];
			   Textbox_unit.Text = data[4];
			   // A category not in the list leaves the first one selected.
			   if(Combobox_type.Items.Contains(data[5]))
			   {
			   Combobox_type.SelectedItem = data[5];
			   }
			   Textbox_price.Text = data[6];
			   pcode = data[8];
			   Label_punit.Text = data[9];
			   Textbox_memo.Text = data[10];
			   // The label uses price_type as it stands, so the caller sets it before showing the
			   // form.
			   Label_price_type.Text = price_type_name(price_type);
			   show_remain();
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		/// <summary>
		/// pnum의 상품 정보(코드, 이름, 규격, 상세규격, 단위)와 현재고를 채운다.
		/// </summary>
		private void fill_product()
		{
			System.Data.DataTable search = Dbconn.Db_load_productinfo(pnum);
			// When no record is found, the fields keep their previous values, but the stock is
			// still refreshed.
			if(search.Rows.Count != 0)
			{
				pcode = search.Rows[0]["제품코드"].ToString();
				pname = search.Rows[0]["제품명"].ToString();
				Textbox_p_num.Text = pname;
				Textbox_pstandard.Text = search.Rows[0]["규격"].ToString();
				Textbox_pdstandard.Text = search.Rows[0]["상세규격"].ToString();
				Label_punit.Text = search.Rows[0]["단위"].ToString();
			}
			show_remain();
		}
		private void show_remain()
		{
			// Skipped while no product is picked, so the label keeps its bare "현재고:" text.
			if(show_stock == 1 && pnum != "")
			{
				Label_stock.Text = "현재고: " + Dbconn.com(Dbconn.Db_product_now_unit(pnum), true, "unit");
			}
		}
		/// <summary>
		/// price_type에 맞는 단가를 Db_margin(상품,거래처)에서 골라 단가 칸에 넣는다. 맞는 유형이 없으면
		/// 매출전표는 도매가, 매입전표는 입고가를 쓴다. Db_margin의 줄 1~4는 바코드 유형 "1"~"4"와 같다.
		/// </summary>
		private void fill_price()
		{
			try
			{
				// Db_margin takes the product and customer numbers joined by a comma.
				System.Data.DataTable dtp = Dbconn.Db_margin(pnum + "," + o_num);
				int row = -1;
				// There is no break, so if several rows share the type, the last one wins.
				for(int i = 0; i < dtp.Rows.Count; i++)
				{
					if(dtp.Rows[i]["type"].ToString() == price_type)
					{
						row = i;
					}
				}
				// A barcode code is used directly as a row index: price_type "3" with no row typed
				// "3" selects row 3.
				if(row == -1 && (price_type == "1" || price_type == "2" || price_type == "3" || price_type == "4"))
				{
					row = Convert.ToInt32(price_type);
				}
				// Fallback example: on a 매출전표 with an unknown type, row 2 is used, and price_type
				// is renamed to that row's type so that the label and the saved line agree.
				if(row == -1)
				{
					if(type.Substring(0,2) == "매출")
					{
						row = 2;
					}
					else
					{
						row = 1;
					}
					if(row < dtp.Rows.Count)
					{
						price_type = dtp.Rows[row]["type"].ToString();
					}
				}
				// If the row does not exist, the price box keeps its current value, but the label
				// is still updated.
				if(row < dtp.Rows.Count)
				{
					Textbox_price.Text = Dbconn.decom(dtp.Rows[row]["price"].ToString());
				}
				Label_price_type.Text = price_type_name(price_type);
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		/// <summary>
		/// Turns a barcode code into its display name; a Db_margin type name passes through
		/// unchanged.
		/// </summary>
		private string price_type_name(string str)
		{
			if(str == "1") return "입고가";
			else if(str == "2") return "도매가";
			else if(str == "3") return "소매가";
			else if(str == "4") return "최종단가";
			return str;
		}
		/// <summary>
		/// Shared end point of every product pick. It loads details before the price because
		/// fill_price reads the pnum set here; it then hides the quick list and moves to quantity.
		/// </summary>
		private void product_select(string num)
		{
			pnum = num;
			fill_product();
			fill_price();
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
                // Only "button" opens the search empty. Any other value, such as the "buttons"
                // sent by F12, seeds the search with the typed name.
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
				// An empty select_num means nothing was picked, so the cursor returns to the name
				// box.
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
		/// 수량과 단가를 확인하고 줄을 INPUTTRADE에 넘긴다. 실패하면 해당 칸에 커서를 두고 false.
		/// </summary>
		private bool save_product()
		{
			// These checks only parse; the text is sent through Dbconn.decom below. Quantity is
			// checked before price, so if both are wrong, only the quantity message shows.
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
			if(pnum == "")
			{
				MessageBox.Show("상품을 선택해 주십시요");
				Textbox_p_num.Focus();
				return false;
			}
			try
			{
				string unit = Dbconn.decom(Textbox_unit.Text);
				string price = Dbconn.decom(Textbox_price.Text);
				// check chooses between replacing the line at position data[7] and appending a new
				// one. The owner's runtime type decides which class's method is called.
				if(check)
				{
					if (Inputtrade is INPUTORDER) ((INPUTORDER)Inputtrade).List_update(pnum, pname, Textbox_pstandard.Text, Textbox_pdstandard.Text, Combobox_type.Text, unit, price, Label_punit.Text, Convert.ToInt32(data[7]), pcode, price_type, Textbox_memo.Text); else ((INPUTTRADE)Inputtrade).List_update(pnum, pname, Textbox_pstandard.Text, Textbox_pdstandard.Text, Combobox_type.Text, unit, price, Label_punit.Text, Convert.ToInt32(data[7]), pcode, price_type, Textbox_memo.Text);
				}
				else
				{
					if (Inputtrade is INPUTORDER) ((INPUTORDER)Inputtrade).List_add(pnum, pname, Textbox_pstandard.Text, Textbox_pdstandard.Text, Combobox_type.Text, unit, price, Label_punit.Text, pcode, price_type, Textbox_memo.Text); else ((INPUTTRADE)Inputtrade).List_add(pnum, pname, Textbox_pstandard.Text, Textbox_pdstandard.Text, Combobox_type.Text, unit, price, Label_punit.Text, pcode, price_type, Textbox_memo.Text);
				}
			}
   catch(System.Exception ee)
			{
			exception(ee.ToString());
			}
			// Returns true once the three checks pass, even if sending the line threw and was
			// logged.
			return true;
		}
		/// <summary>
		/// 다음 줄을 받을 수 있게 비운다. 수정으로 열렸어도 이후는 추가가 된다. 구분과 단가 유형은 남긴다.
		/// </summary>
		private void all_clear()
		{
			pnum = "";
			pname = "";
			pcode = "";
			Textbox_unit.Text = "1";
			Textbox_price.Text = "0";
			Textbox_pstandard.Text = "";
			Textbox_pdstandard.Text = "";
			Textbox_memo.Text = "";
			Label_punit.Text = "";
			Label_stock.Text = "현재고:";
		Textbox_p_num.Text = "";
         this.Text = "상품 추가";
			// Raised here because the Enter that triggered the save may still deliver its key-up
			// to the name box focused below.
			block_up = true;
			check = false;
			Textbox_p_num.Focus();
		}
		private void Textbox_p_num_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		// 229 is the code Windows reports while the IME is composing, so partial Hangul input does
		// not start a search.
		if((int)e.KeyCode == 229)
		{
			return;
		}
		else if(e.KeyCode == Keys.Up)
		{
        // Up enters the list only when it is showing; Down always moves focus to it.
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
				Textbox_unit.Focus();
			}
			else
			{
		 block_up = false;
			}
		}
		else
		{
			// Any other key reruns the quick search on the current text and rebuilds the list;
			// blank text hides it.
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
							// The list position must equal the dtss row index: column 0 is pnum
							// and 2 the shown name.
							Listbox_product.Items.Add(dtss.Rows[i][2]);
						}
					}
				Listbox_product.Visible = true;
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
			// Focus moving into the list keeps it open. Listbox_product_Leave makes the mirror
			// check, so the list stays visible while focus moves between the two.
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
			// SelectedIndex is used as the dtss row, whose column 0 is the product number.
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
			// Arrowing through the list only previews the name in the box; pnum changes only on
			// Enter or a click.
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
				// Up on the first item goes back to the name box.
				if(Listbox_product.SelectedItem == Listbox_product.Items[0])
				{
				 Textbox_p_num.Focus();
					Textbox_p_num.SelectAll();
				}
			}
			}
			else
			{
			   // With nothing selected, any key sends focus back to the name box.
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

		private void ADDPRODUCT_Shown(object sender, System.EventArgs e)
		{
			// Shown fires once, after the caller has set check, data and the other fields.
			if(check)
			{
				this.Text = "상품 수정";
				update_fill();
			}
			Listbox_product.Visible = false;
			// Editing with focus_unit, or a barcode fill, skips the name and starts at quantity.
			if(focus_unit || bacode)
			{
				Textbox_unit.Focus();
			}
			else
			{
				Textbox_p_num.Focus();
			}
		}

		private void Textbox_unit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter walks from quantity to price to memo to the save-and-add button, and
			// Button_addgo_KeyUp then returns to the name box.
			if(e.KeyCode == Keys.Enter)
			{
		  Textbox_price.Focus();
			}
		}

		private void Textbox_price_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Textbox_memo.Focus();
			}
		}

		private void Textbox_memo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Button_addgo.Focus();
			}
		}

		private void ADDPRODUCT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		try
		{
			// KeyPreview is on, so these shortcuts work from any control. Escape closes and leaves
			// the Cancel result.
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
		else if(e.KeyCode == Keys.D)
		  {
		   Button_price_Click(sender, e);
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

		/// <summary>
		/// 선택한 상품과 거래처의 단가 목록(마진율적용단가, 입고가, 도매가, 소매가, 최종단가)에서 고른다.
		/// </summary>
		private void Button_price_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Prices depend on the product, so none are offered before one is picked.
				if(pnum == "")
				{
					MessageBox.Show("상품을 선택해 주십시요");
					Textbox_p_num.Focus();
					return;
				}
				using(MULTISEARCH dd = new MULTISEARCH("분류", pnum + "," + o_num, Dbconn))
				{
					dd.ShowDialog(this);
					// In this mode the Tag of each row, returned as select_num, is the price type.
					if(dd.select_num != "")
					{
						// fill_price resolves the chosen type to a Db_margin row and its price.
						price_type = dd.select_num;
						fill_price();
					}
				}
				Textbox_price.Focus();
			}
			catch(System.Exception ee)
			{
			exception(ee.ToString());
			}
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
				// Errors are appended as rows of a "log" table in err.log next to the executable.
				// The whole file is read and rewritten each time, and any failure while logging is
				// ignored.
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
		   // Selecting everything lets a typed value replace the default 1 or 0 at once.
		   Textbox_unit.SelectAll();
		}

		private void Textbox_price_Enter(object sender, System.EventArgs e)
		{
		   Textbox_price.SelectAll();
		}
		}
}
