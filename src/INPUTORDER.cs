/*
 * Edits one quote (견적) or purchase order (발주): a header, a list of product lines and the totals.
 * It saves the document through DBCONN, prints it through Print_order, or passes it to an
 * INPUTTRADE slip window. Each product line is kept twice at the same index: raw values in
 * Dt_product and formatted text in Listview. List_add, List_update and Link_del_Click always
 * change both together, while fill_money sums only the Listview text. The updating flag turns off
 * totals and change tracking while update_setting loads a saved document. form_exit records
 * whether there are unsaved edits, and closing, printing and slip conversion all check it before
 * they go on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// 견적서·발주서 작성 창. type은 "견적"/"발주"(또는 "견적서관리"/"발주서관리")이고 앞 두 글자로 가른다.
	/// 견적은 매출 쪽(Orders.atype 2), 발주는 매입 쪽(atype 1)이다. 새 문서는 생성자 뒤 그대로, 저장된 문서는
	/// update_setting(num)으로 불러 고친다. 저장하면 DialogResult.OK, 전표로 옮기면 DialogResult.Yes로 닫힌다.
	/// 품목은 Listview와 Dt_product에 같은 순서로 둔다.
	/// </summary>
	public class INPUTORDER : System.Windows.Forms.Form
	{
		/// <summary>
		/// Database gateway for every load, save, lookup and number format. Its keyindex is set
		/// before Db_order_first and again before each save.
		/// </summary>
		private DBCONN Dbconn;
		/// <summary>
		/// Owning main window. It may be null in the constructor and in save_order, but
		/// diagram_show and Button_slip_Click need it to be set.
		/// </summary>
		private MAIN Main;
		/// <summary>"견적" 또는 "발주"</summary>
		private string type;
		/// <summary>-1은 아직 저장하지 않은 새 문서, 그 밖에는 Appear_ord.num(= Orders.keyindex)</summary>
		private long keyindex = -1;
		/// <summary>true인 동안은 불러오기 중이라 합계 계산과 변경 표시를 하지 않는다.</summary>
		public bool updating = false;
		/// <summary>false면 저장하지 않은 변경이 있다.</summary>
		private bool form_exit = true;
		/// <summary>
		/// Selected customer key as text. "0" or "" means none, and save_order refuses to save in
		/// either case.
		/// </summary>
		private string office_num = "0";
		/// <summary>
		/// Selected employee key. It stays "0" when none is chosen and is saved that way.
		/// </summary>
		private string user_num = "0";
		/// <summary>
		/// VAT rate in percent, kept in step with Textbox_baamount and forced to 0 under 면세.
		/// Example: at 10, a 10000 line under 별도 gets 1000 tax.
		/// </summary>
		private double baamount = 10;
		/// <summary>
		/// Raw line values. Row i always describes Listview.Items[i], so every insert or delete
		/// must touch both stores at the same index.
		/// </summary>
		private DataTable Dt_product;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Textbox_office;
		private System.Windows.Forms.Button Button_search_office;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox Textbox_user;
		private System.Windows.Forms.Button Button_search_user;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox Textbox_title;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox Textbox_manager;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.DateTimePicker dateTimePicker_enddate;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.DateTimePicker dateTimePicker_validate;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox Combobox_bamount;
		private System.Windows.Forms.TextBox Textbox_baamount;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ListView Listview;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ContextMenu Contextmenu_product;
		private System.Windows.Forms.MenuItem Item_product_add;
		private System.Windows.Forms.MenuItem Item_product_fix;
		private System.Windows.Forms.MenuItem Item_product_del;
		private System.Windows.Forms.LinkLabel Link_add;
		private System.Windows.Forms.LinkLabel Link_fix;
		private System.Windows.Forms.LinkLabel Link_del;
		private System.Windows.Forms.Label Label_product;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox Textbox_etcorder;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox Textbox_memo;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox Textbox_bsupply_price;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox Textbox_amount;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox Textbox_sale_price;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox Textbox_betc_price;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox Textbox_bprice;
		private System.Windows.Forms.Button Button_print;
		private System.Windows.Forms.Button Button_slip;
		private System.Windows.Forms.Button Button_save;
		private System.Windows.Forms.Button Button_cancel;

		public INPUTORDER(string type, DBCONN Dbconn, MAIN Main)
		{
			InitializeComponent();
			try
			{
				// "견적서관리" becomes "견적". Every later check compares against exactly "견적", so any
				// other two-letter prefix behaves as 발주. A type shorter than two characters throws
				// here and is only logged.
				this.type = type.Substring(0, 2);
				this.Dbconn = Dbconn;
				this.Main = Main;

				Dt_product = new DataTable("product");
				Dt_product.Columns.Add("pnum");
				Dt_product.Columns.Add("pname");
				Dt_product.Columns.Add("pstandard");
				Dt_product.Columns.Add("pdstandard");
				Dt_product.Columns.Add("sub_type");
				Dt_product.Columns.Add("unit");
				Dt_product.Columns.Add("punit");
				Dt_product.Columns.Add("stock_price");
				Dt_product.Columns.Add("pcode");
				Dt_product.Columns.Add("supply_price");
				Dt_product.Columns.Add("tax_price");
				Dt_product.Columns.Add("price_type");
				Dt_product.Columns.Add("memo");

				this.Text = this.type + "서 작성";
				// 견적은 매출처에, 발주는 매입처에 낸다.
				Button_slip.Text = slip_type() + " 전환";
				label2.Text = this.type == "견적" ? "매출처" : "매입처";

				// The document date follows the main window's picker when there is one. The
				// delivery date starts on the same day and the validity date 30 days later.
				if (Main != null)
					dateTimePicker1.Value = Main.Datetimepicker.Value;
				dateTimePicker_enddate.Value = dateTimePicker1.Value;
				dateTimePicker_validate.Value = dateTimePicker1.Value.AddDays(30);
				// Selecting 별도 fires Combobox_bamount_SelectedIndexChanged, which runs
				// recalc_lines on the empty table and clears form_exit because updating is false.
				// The date assignments above also clear it through changed.
				Combobox_bamount.SelectedIndex = 0;
				// Reset last, so a fresh form that nobody has touched closes without the
				// unsaved-changes prompt.
				form_exit = true;
			}
			catch (Exception e)
			{
				// Errors are only written to err.log, and the form still opens, possibly only
				// partly set up.
				exception(e.ToString());
			}
		}

		/// <summary>견적은 매출전표, 발주는 매입전표. 품목 구분과 전표 전환이 이것을 따른다.</summary>
		private string slip_type()
		{
			return type == "견적" ? "매출전표" : "매입전표";
		}

		/// <summary>Orders.atype: 견적 2(매출), 발주 1(매입)</summary>
		private int atype()
		{
			return type == "견적" ? 2 : 1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// Designer layout. The header boxes and date pickers share the changed handler, a Listview
		/// double-click reaches Link_fix_Click, and the 할인액 and 제비용 boxes share
		/// Textbox_price_Leave.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.Textbox_office = new System.Windows.Forms.TextBox();
			this.Button_search_office = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.Textbox_user = new System.Windows.Forms.TextBox();
			this.Button_search_user = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.Textbox_title = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.Textbox_manager = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.dateTimePicker_enddate = new System.Windows.Forms.DateTimePicker();
			this.label7 = new System.Windows.Forms.Label();
			this.dateTimePicker_validate = new System.Windows.Forms.DateTimePicker();
			this.label8 = new System.Windows.Forms.Label();
			this.Combobox_bamount = new System.Windows.Forms.ComboBox();
			this.Textbox_baamount = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.Listview = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.Contextmenu_product = new System.Windows.Forms.ContextMenu();
			this.Item_product_add = new System.Windows.Forms.MenuItem();
			this.Item_product_fix = new System.Windows.Forms.MenuItem();
			this.Item_product_del = new System.Windows.Forms.MenuItem();
			this.Link_add = new System.Windows.Forms.LinkLabel();
			this.Link_fix = new System.Windows.Forms.LinkLabel();
			this.Link_del = new System.Windows.Forms.LinkLabel();
			this.Label_product = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.Textbox_etcorder = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.Textbox_memo = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.Textbox_bsupply_price = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.Textbox_amount = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.Textbox_sale_price = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.Textbox_betc_price = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.Textbox_bprice = new System.Windows.Forms.TextBox();
			this.Button_print = new System.Windows.Forms.Button();
			this.Button_slip = new System.Windows.Forms.Button();
			this.Button_save = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.dateTimePicker1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.Textbox_office);
			this.panel1.Controls.Add(this.Button_search_office);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.Textbox_user);
			this.panel1.Controls.Add(this.Button_search_user);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.Textbox_title);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.Textbox_manager);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.dateTimePicker_enddate);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.dateTimePicker_validate);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.Combobox_bamount);
			this.panel1.Controls.Add(this.Textbox_baamount);
			this.panel1.Controls.Add(this.label9);
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(664, 112);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.Text = "일자";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(72, 6);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(110, 21);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.changed);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.Text = "거래처";
			// 
			// Textbox_office
			// 
			this.Textbox_office.Location = new System.Drawing.Point(264, 6);
			this.Textbox_office.Name = "Textbox_office";
			this.Textbox_office.Size = new System.Drawing.Size(150, 21);
			this.Textbox_office.TabIndex = 2;
			this.Textbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_office_KeyUp);
			// 
			// Button_search_office
			// 
			this.Button_search_office.Location = new System.Drawing.Point(416, 5);
			this.Button_search_office.Name = "Button_search_office";
			this.Button_search_office.Size = new System.Drawing.Size(24, 23);
			this.Button_search_office.TabIndex = 3;
			this.Button_search_office.Text = "…";
			this.Button_search_office.Click += new System.EventHandler(this.Button_search_office_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(456, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.Text = "담당사원";
			// 
			// Textbox_user
			// 
			this.Textbox_user.Location = new System.Drawing.Point(516, 6);
			this.Textbox_user.Name = "Textbox_user";
			this.Textbox_user.Size = new System.Drawing.Size(110, 21);
			this.Textbox_user.TabIndex = 4;
			this.Textbox_user.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_user_KeyUp);
			// 
			// Button_search_user
			// 
			this.Button_search_user.Location = new System.Drawing.Point(628, 5);
			this.Button_search_user.Name = "Button_search_user";
			this.Button_search_user.Size = new System.Drawing.Size(24, 23);
			this.Button_search_user.TabIndex = 5;
			this.Button_search_user.Text = "…";
			this.Button_search_user.Click += new System.EventHandler(this.Button_search_user_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 38);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.Text = "건명";
			// 
			// Textbox_title
			// 
			this.Textbox_title.Location = new System.Drawing.Point(72, 34);
			this.Textbox_title.MaxLength = 50;
			this.Textbox_title.Name = "Textbox_title";
			this.Textbox_title.Size = new System.Drawing.Size(368, 21);
			this.Textbox_title.TabIndex = 6;
			this.Textbox_title.TextChanged += new System.EventHandler(this.changed);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(456, 38);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.Text = "받는분";
			// 
			// Textbox_manager
			// 
			this.Textbox_manager.Location = new System.Drawing.Point(516, 34);
			this.Textbox_manager.MaxLength = 10;
			this.Textbox_manager.Name = "Textbox_manager";
			this.Textbox_manager.Size = new System.Drawing.Size(136, 21);
			this.Textbox_manager.TabIndex = 7;
			this.Textbox_manager.TextChanged += new System.EventHandler(this.changed);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 66);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.Text = "납기일자";
			// 
			// dateTimePicker_enddate
			// 
			this.dateTimePicker_enddate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker_enddate.Location = new System.Drawing.Point(72, 62);
			this.dateTimePicker_enddate.Name = "dateTimePicker_enddate";
			this.dateTimePicker_enddate.Size = new System.Drawing.Size(110, 21);
			this.dateTimePicker_enddate.TabIndex = 8;
			this.dateTimePicker_enddate.ValueChanged += new System.EventHandler(this.changed);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(200, 66);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 16);
			this.label7.Text = "유효일자";
			// 
			// dateTimePicker_validate
			// 
			this.dateTimePicker_validate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker_validate.Location = new System.Drawing.Point(264, 62);
			this.dateTimePicker_validate.Name = "dateTimePicker_validate";
			this.dateTimePicker_validate.Size = new System.Drawing.Size(110, 21);
			this.dateTimePicker_validate.TabIndex = 9;
			this.dateTimePicker_validate.ValueChanged += new System.EventHandler(this.changed);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(456, 66);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.Text = "부가세";
			// 
			// Combobox_bamount
			// 
			this.Combobox_bamount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_bamount.Items.AddRange(new object[] {
																  "별도",
																  "포함",
																  "면세"});
			this.Combobox_bamount.Location = new System.Drawing.Point(516, 62);
			this.Combobox_bamount.Name = "Combobox_bamount";
			this.Combobox_bamount.Size = new System.Drawing.Size(64, 20);
			this.Combobox_bamount.TabIndex = 10;
			this.Combobox_bamount.SelectedIndexChanged += new System.EventHandler(this.Combobox_bamount_SelectedIndexChanged);
			// 
			// Textbox_baamount
			// 
			this.Textbox_baamount.Location = new System.Drawing.Point(584, 62);
			this.Textbox_baamount.Name = "Textbox_baamount";
			this.Textbox_baamount.Size = new System.Drawing.Size(44, 21);
			this.Textbox_baamount.TabIndex = 11;
			this.Textbox_baamount.Text = "10";
			this.Textbox_baamount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_baamount.Leave += new System.EventHandler(this.Textbox_baamount_Leave);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(632, 66);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(20, 16);
			this.label9.Text = "%";
			// 
			// Listview
			// 
			this.Listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader1,
																					   this.columnHeader2,
																					   this.columnHeader3,
																					   this.columnHeader4,
																					   this.columnHeader5,
																					   this.columnHeader6,
																					   this.columnHeader7,
																					   this.columnHeader8,
																					   this.columnHeader9,
																					   this.columnHeader10,
																					   this.columnHeader11});
			this.Listview.ContextMenu = this.Contextmenu_product;
			this.Listview.FullRowSelect = true;
			this.Listview.GridLines = true;
			this.Listview.HideSelection = false;
			this.Listview.Location = new System.Drawing.Point(8, 148);
			this.Listview.MultiSelect = false;
			this.Listview.Name = "Listview";
			this.Listview.Size = new System.Drawing.Size(664, 200);
			this.Listview.TabIndex = 12;
			this.Listview.View = System.Windows.Forms.View.Details;
			this.Listview.DoubleClick += new System.EventHandler(this.Link_fix_Click);
			this.Listview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Listview_KeyDown);
			// 
			// columnHeader1 ~ columnHeader11
			// 
			this.columnHeader1.Text = "번호";
			this.columnHeader1.Width = 36;
			this.columnHeader2.Text = "구분";
			this.columnHeader2.Width = 44;
			this.columnHeader3.Text = "상품명";
			this.columnHeader3.Width = 130;
			this.columnHeader4.Text = "규격";
			this.columnHeader4.Width = 70;
			this.columnHeader5.Text = "상세규격";
			this.columnHeader5.Width = 60;
			this.columnHeader6.Text = "단위";
			this.columnHeader6.Width = 40;
			this.columnHeader7.Text = "수량";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader7.Width = 50;
			this.columnHeader8.Text = "단가";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Width = 70;
			this.columnHeader9.Text = "공급가액";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader9.Width = 80;
			this.columnHeader10.Text = "세액";
			this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader10.Width = 60;
			this.columnHeader11.Text = "메모";
			this.columnHeader11.Width = 60;
			// 
			// Contextmenu_product
			// 
			this.Contextmenu_product.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.Item_product_add,
																							   this.Item_product_fix,
																							   this.Item_product_del});
			this.Item_product_add.Index = 0;
			this.Item_product_add.Text = "상품 추가(&A)";
			this.Item_product_add.Click += new System.EventHandler(this.Link_add_Click);
			this.Item_product_fix.Index = 1;
			this.Item_product_fix.Text = "상품 수정(&E)";
			this.Item_product_fix.Click += new System.EventHandler(this.Link_fix_Click);
			this.Item_product_del.Index = 2;
			this.Item_product_del.Text = "상품 삭제(&D)";
			this.Item_product_del.Click += new System.EventHandler(this.Link_del_Click);
			// 
			// Link_add
			// 
			this.Link_add.Location = new System.Drawing.Point(8, 128);
			this.Link_add.Name = "Link_add";
			this.Link_add.Size = new System.Drawing.Size(60, 16);
			this.Link_add.TabIndex = 13;
			this.Link_add.TabStop = true;
			this.Link_add.Text = "상품추가";
			this.Link_add.Click += new System.EventHandler(this.Link_add_Click);
			// 
			// Link_fix
			// 
			this.Link_fix.Location = new System.Drawing.Point(72, 128);
			this.Link_fix.Name = "Link_fix";
			this.Link_fix.Size = new System.Drawing.Size(60, 16);
			this.Link_fix.TabIndex = 14;
			this.Link_fix.TabStop = true;
			this.Link_fix.Text = "상품수정";
			this.Link_fix.Click += new System.EventHandler(this.Link_fix_Click);
			// 
			// Link_del
			// 
			this.Link_del.Location = new System.Drawing.Point(136, 128);
			this.Link_del.Name = "Link_del";
			this.Link_del.Size = new System.Drawing.Size(60, 16);
			this.Link_del.TabIndex = 15;
			this.Link_del.TabStop = true;
			this.Link_del.Text = "상품삭제";
			this.Link_del.Click += new System.EventHandler(this.Link_del_Click);
			// 
			// Label_product
			// 
			this.Label_product.Location = new System.Drawing.Point(560, 128);
			this.Label_product.Name = "Label_product";
			this.Label_product.Size = new System.Drawing.Size(112, 16);
			this.Label_product.Text = "( 0 품목)";
			this.Label_product.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 360);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 16);
			this.label10.Text = "기타조건";
			// 
			// Textbox_etcorder
			// 
			this.Textbox_etcorder.Location = new System.Drawing.Point(72, 356);
			this.Textbox_etcorder.Name = "Textbox_etcorder";
			this.Textbox_etcorder.Size = new System.Drawing.Size(368, 21);
			this.Textbox_etcorder.TabIndex = 16;
			this.Textbox_etcorder.TextChanged += new System.EventHandler(this.changed);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 388);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(60, 16);
			this.label11.Text = "비고";
			// 
			// Textbox_memo
			// 
			this.Textbox_memo.Location = new System.Drawing.Point(72, 384);
			this.Textbox_memo.Multiline = true;
			this.Textbox_memo.Name = "Textbox_memo";
			this.Textbox_memo.Size = new System.Drawing.Size(368, 72);
			this.Textbox_memo.TabIndex = 17;
			this.Textbox_memo.TextChanged += new System.EventHandler(this.changed);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(456, 360);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 16);
			this.label12.Text = "공급가액";
			// 
			// Textbox_bsupply_price
			// 
			this.Textbox_bsupply_price.Location = new System.Drawing.Point(532, 356);
			this.Textbox_bsupply_price.Name = "Textbox_bsupply_price";
			this.Textbox_bsupply_price.ReadOnly = true;
			this.Textbox_bsupply_price.Size = new System.Drawing.Size(140, 21);
			this.Textbox_bsupply_price.TabStop = false;
			this.Textbox_bsupply_price.Text = "0";
			this.Textbox_bsupply_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(456, 384);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(60, 16);
			this.label13.Text = "세액";
			// 
			// Textbox_amount
			// 
			this.Textbox_amount.Location = new System.Drawing.Point(532, 380);
			this.Textbox_amount.Name = "Textbox_amount";
			this.Textbox_amount.ReadOnly = true;
			this.Textbox_amount.Size = new System.Drawing.Size(140, 21);
			this.Textbox_amount.TabStop = false;
			this.Textbox_amount.Text = "0";
			this.Textbox_amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(456, 408);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(60, 16);
			this.label14.Text = "할인액";
			// 
			// Textbox_sale_price
			// 
			this.Textbox_sale_price.Location = new System.Drawing.Point(532, 404);
			this.Textbox_sale_price.Name = "Textbox_sale_price";
			this.Textbox_sale_price.Size = new System.Drawing.Size(140, 21);
			this.Textbox_sale_price.TabIndex = 18;
			this.Textbox_sale_price.Text = "0";
			this.Textbox_sale_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_sale_price.Leave += new System.EventHandler(this.Textbox_price_Leave);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(456, 432);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(60, 16);
			this.label15.Text = "제비용";
			// 
			// Textbox_betc_price
			// 
			this.Textbox_betc_price.Location = new System.Drawing.Point(532, 428);
			this.Textbox_betc_price.Name = "Textbox_betc_price";
			this.Textbox_betc_price.Size = new System.Drawing.Size(140, 21);
			this.Textbox_betc_price.TabIndex = 19;
			this.Textbox_betc_price.Text = "0";
			this.Textbox_betc_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_betc_price.Leave += new System.EventHandler(this.Textbox_price_Leave);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(456, 456);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(60, 16);
			this.label16.Text = "합계금액";
			// 
			// Textbox_bprice
			// 
			this.Textbox_bprice.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold);
			this.Textbox_bprice.Location = new System.Drawing.Point(532, 452);
			this.Textbox_bprice.Name = "Textbox_bprice";
			this.Textbox_bprice.ReadOnly = true;
			this.Textbox_bprice.Size = new System.Drawing.Size(140, 21);
			this.Textbox_bprice.TabStop = false;
			this.Textbox_bprice.Text = "0";
			this.Textbox_bprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Button_print
			// 
			this.Button_print.Location = new System.Drawing.Point(8, 488);
			this.Button_print.Name = "Button_print";
			this.Button_print.Size = new System.Drawing.Size(88, 24);
			this.Button_print.TabIndex = 20;
			this.Button_print.Text = "인쇄(&P)";
			this.Button_print.Click += new System.EventHandler(this.Button_print_Click);
			// 
			// Button_slip
			// 
			this.Button_slip.Location = new System.Drawing.Point(104, 488);
			this.Button_slip.Name = "Button_slip";
			this.Button_slip.Size = new System.Drawing.Size(120, 24);
			this.Button_slip.TabIndex = 21;
			this.Button_slip.Text = "전표 전환";
			this.Button_slip.Click += new System.EventHandler(this.Button_slip_Click);
			// 
			// Button_save
			// 
			this.Button_save.Location = new System.Drawing.Point(496, 488);
			this.Button_save.Name = "Button_save";
			this.Button_save.Size = new System.Drawing.Size(84, 24);
			this.Button_save.TabIndex = 22;
			this.Button_save.Text = "저장(&S)";
			this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.Location = new System.Drawing.Point(588, 488);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Size = new System.Drawing.Size(84, 24);
			this.Button_cancel.TabIndex = 23;
			this.Button_cancel.Text = "닫기";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// INPUTORDER
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 520);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Link_add);
			this.Controls.Add(this.Link_fix);
			this.Controls.Add(this.Link_del);
			this.Controls.Add(this.Label_product);
			this.Controls.Add(this.Listview);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.Textbox_etcorder);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.Textbox_memo);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.Textbox_bsupply_price);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.Textbox_amount);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.Textbox_sale_price);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.Textbox_betc_price);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.Textbox_bprice);
			this.Controls.Add(this.Button_print);
			this.Controls.Add(this.Button_slip);
			this.Controls.Add(this.Button_save);
			this.Controls.Add(this.Button_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTORDER";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "견적서 작성";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTORDER_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.INPUTORDER_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region 불러오기
		/// <summary>
		/// 저장된 견적서·발주서(Appear_ord.num)를 불러 고치게 한다: 머리(Db_order_first), 품목(Db_order_products).
		/// </summary>
		public void update_setting(long num)
		{
			// The caller's updating state is restored at the end, so a call made while already
			// updating leaves the flag as it was.
			bool was_updating = updating;
			try
			{
				keyindex = num;
				// Db_order_first and Db_order_products choose the document from Dbconn.keyindex,
				// not from a parameter, so it must be set first.
				Dbconn.keyindex = num;
				// [0]일자 [1]거래처 [2]사원 [3]거래처명 [4]사원명 [5]부가세구분(1~3) [6]할인액 [7]제비용 [8]기타조건
				// [9]유효일자 [10]납기일자 [11]건명 [12]세율 [13]비고 [14]받는분
				string[] data = Dbconn.Db_order_first();
				// Nulls become "", so the tests below can compare strings directly.
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i] == null) data[i] = "";
				}
				DataTable products = Dbconn.Db_order_products();

				// Set only after both reads succeed. From here on, List_add skips fill_money and
				// changed ignores control events.
				updating = true;
				if (data[0] != "") dateTimePicker1.Value = Convert.ToDateTime(data[0]);
				// Missing keys fall back to "0", the same "none" value that save_order rejects for
				// the customer.
				office_num = data[1] == "" ? "0" : data[1];
				user_num = data[2] == "" ? "0" : data[2];
				Textbox_office.Text = data[3];
				Textbox_user.Text = data[4];
				// The rate is applied before any line is added, because List_add splits each line
				// with tax_calculate using baamount and the combo index. check_num accepts "", so
				// the empty case is tested separately.
				if (check_num(data[12]) && data[12] != "")
				{
					Textbox_baamount.Text = data[12];
					baamount = Convert.ToDouble(data[12]);
				}
				// The stored mode 1..3 maps to combo index 0..2, and other values leave 별도.
				// Choosing 면세 here still forces baamount to 0 through the handler, but with
				// updating true nothing is recalculated.
				if (check_num(data[5]) && data[5] != "" && Convert.ToInt32(data[5]) >= 1 && Convert.ToInt32(data[5]) <= 3)
					Combobox_bamount.SelectedIndex = Convert.ToInt32(data[5]) - 1;
				Textbox_sale_price.Text = Dbconn.ConvertInt64(data[6]).ToString();
				Textbox_betc_price.Text = Dbconn.ConvertInt64(data[7]).ToString();
				Textbox_etcorder.Text = data[8];
				if (data[9] != "") dateTimePicker_validate.Value = Convert.ToDateTime(data[9]);
				if (data[10] != "") dateTimePicker_enddate.Value = Convert.ToDateTime(data[10]);
				Textbox_title.Text = data[11];
				Textbox_memo.Text = data[13];
				Textbox_manager.Text = data[14];

				// Each stored row goes through List_add, which rebuilds Dt_product and Listview
				// together. Codes are turned back into names by Convert_type2, and price_type is
				// passed as "", which Link_fix_Click later shows as 최종단가.
				for (int i = 0; i < products.Rows.Count; i++)
				{
					DataRow row = products.Rows[i];
					List_add(row["p_num"].ToString(), row["pname"].ToString(), row["pstandard"].ToString(), row["pdstandard"].ToString(),
						Convert_type2(Convert.ToInt32(row["sub_type"].ToString())), row["unit"].ToString(), row["unit_price"].ToString(),
						row["punit"].ToString(), row["pcode"].ToString(), "", row["memo"].ToString());
				}
				// Cleared before fill_money, which returns at once while updating is true, so
				// totals are computed once over all loaded lines.
				updating = false;
				fill_money();

				this.Text = type + "서 수정";
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			updating = was_updating;
			// A freshly loaded document counts as unchanged, so closing it at once does not
			// prompt.
			form_exit = true;
		}
		#endregion

		#region 품목
		/// <summary>
		/// ADDPRODUCT가 새 줄을 넘긴다. type은 구분 이름(매출, 반품입, … / 매입, 반품출, …).
		/// </summary>
		public void List_add(string p_num, string pname, string pstandard, string pdstandard, string type, string unit, string price, string punit, string pcode, string price_type, string memo)
		{
			try
			{
				// The line amount is unit price times quantity, then split by the current tax
				// mode. Example: price 5000 and quantity 2 give 10000, which under 별도 10% becomes
				// supply 10000 and tax 1000. A non-numeric price or quantity throws before
				// anything is added and is only logged.
				string[] str = tax_calculate((Convert.ToDouble(price) * Convert.ToDouble(unit)).ToString());

				DataRow row = Dt_product.NewRow();
				row["pnum"] = p_num;
				row["pname"] = pname;
				row["pstandard"] = pstandard;
				row["pdstandard"] = pdstandard;
				row["sub_type"] = type;
				row["unit"] = unit;
				row["punit"] = punit;
				row["stock_price"] = price;
				row["pcode"] = pcode;
				row["supply_price"] = str[0];
				row["tax_price"] = str[1];
				row["price_type"] = price_type;
				row["memo"] = memo;
				Dt_product.Rows.Add(row);

				// The first column is the 1-based row number, and Link_del_Click rewrites these
				// numbers after a removal.
				ListViewItem item = new ListViewItem(Convert.ToString(Listview.Items.Count + 1));
				item.SubItems.Add(type);
				item.SubItems.Add(pname);
				item.SubItems.Add(pstandard);
				item.SubItems.Add(pdstandard);
				item.SubItems.Add(punit);
				// SubItem positions match the column headers. fill_money reads supply at 8 and tax
				// at 9, and printing reads positions 2, 3, 5, 6, 7 and 8.
				item.SubItems.Add(Dbconn.com(unit, true, "unit"));
				item.SubItems.Add(Dbconn.com(price, true, "price"));
				item.SubItems.Add(Dbconn.com_clong(str[0], true));
				item.SubItems.Add(Dbconn.com_clong(str[1], true));
				item.SubItems.Add(memo);
				Listview.Items.Add(item);

				// The newest row is focused, selected and scrolled into view, so Enter or Delete
				// acts on it next.
				Listview.Items[Listview.Items.Count - 1].Focused = true;
				Listview.Items[Listview.Items.Count - 1].Selected = true;
				Listview.EnsureVisible(Listview.Items.Count - 1);

				// While loading, totals and the dirty flag are left to update_setting.
				if (!updating)
				{
					fill_money();
					form_exit = false;
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// ADDPRODUCT가 고친 줄을 넘긴다. number는 목록의 순번(0부터).
		/// </summary>
		public void List_update(string p_num, string pname, string pstandard, string pdstandard, string type, string unit, string price, string punit, int number, string pcode, string price_type, string memo)
		{
			try
			{
				// Recomputed from price and quantity in the same way as List_add.
				string[] str = tax_calculate((Convert.ToDouble(price) * Convert.ToDouble(unit)).ToString());

				// number must be a valid index in both stores. Otherwise the indexer throws and
				// the edit is only logged.
				DataRow row = Dt_product.Rows[number];
				row["pnum"] = p_num;
				row["pname"] = pname;
				row["pstandard"] = pstandard;
				row["pdstandard"] = pdstandard;
				row["sub_type"] = type;
				row["unit"] = unit;
				row["punit"] = punit;
				row["stock_price"] = price;
				row["pcode"] = pcode;
				row["supply_price"] = str[0];
				row["tax_price"] = str[1];
				row["price_type"] = price_type;
				row["memo"] = memo;

				ListViewItem item = Listview.Items[number];
				item.SubItems[1].Text = type;
				item.SubItems[2].Text = pname;
				item.SubItems[3].Text = pstandard;
				item.SubItems[4].Text = pdstandard;
				item.SubItems[5].Text = punit;
				item.SubItems[6].Text = Dbconn.com(unit, true, "unit");
				item.SubItems[7].Text = Dbconn.com(price, true, "price");
				item.SubItems[8].Text = Dbconn.com_clong(str[0], true);
				item.SubItems[9].Text = Dbconn.com_clong(str[1], true);
				item.SubItems[10].Text = memo;

				// Unlike List_add, this does not check updating.
				fill_money();
				form_exit = false;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		private void Link_add_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (ADDPRODUCT addproduct = new ADDPRODUCT(this, Dbconn, slip_type(), Dbconn.lang, 0))
				{
					// Passes the current customer key, which is "0" while no customer is chosen.
					addproduct.o_num = office_num;
					addproduct.ShowDialog(this);
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Link_fix_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With nothing selected, edit falls back to add, so Enter or a double-click on an
				// empty list opens the add dialog.
				if (Listview.SelectedItems.Count == 0)
				{
					Link_add_Click(sender, e);
					return;
				}
				// MultiSelect is false, so at most one item is selected, and its index also
				// addresses the matching Dt_product row.
				int index = Listview.SelectedItems[0].Index;
				DataRow row = Dt_product.Rows[index];
				using (ADDPRODUCT addproduct = new ADDPRODUCT(this, Dbconn, slip_type(), Dbconn.lang, 0))
				{
					addproduct.check = true;
					addproduct.o_num = office_num;
					addproduct.data[0] = row["pnum"].ToString();
					addproduct.data[1] = row["pname"].ToString();
					addproduct.data[2] = row["pstandard"].ToString();
					addproduct.data[3] = row["pdstandard"].ToString();
					addproduct.data[4] = row["unit"].ToString();
					addproduct.data[5] = row["sub_type"].ToString();
					addproduct.data[6] = row["stock_price"].ToString();
					// The row position travels in data[7] so the edited line can be written back
					// at the same index.
					addproduct.data[7] = index.ToString();
					addproduct.data[8] = row["pcode"].ToString();
					addproduct.data[9] = row["punit"].ToString();
					addproduct.data[10] = row["memo"].ToString();
					// Lines loaded from the database carry "" here, which is shown as 최종단가.
					addproduct.price_type = row["price_type"].ToString() == "" ? "최종단가" : row["price_type"].ToString();
					addproduct.ShowDialog(this);
					addproduct.check = false;
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Link_del_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Listview.SelectedItems.Count != 0)
				{
					int index = Listview.SelectedItems[0].Index;
					// The same index is removed from both stores, which keeps them aligned.
					Listview.Items.RemoveAt(index);
					Dt_product.Rows.RemoveAt(index);
					// Renumbers the rows so they stay 1..n. Example: deleting row 2 of 3 makes the
					// old row 3 become row 2.
					for (int i = 0; i < Listview.Items.Count; i++)
					{
						Listview.Items[i].Text = (i + 1).ToString();
					}
					fill_money();
					form_exit = false;
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Listview_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete, Enter and Insert map to delete, edit and add. The form has KeyPreview on, so
			// its own KeyDown sees Escape and the Ctrl shortcuts first.
			if (e.KeyCode == Keys.Delete)
				Link_del_Click(sender, e);
			else if (e.KeyCode == Keys.Enter)
				Link_fix_Click(sender, e);
			else if (e.KeyCode == Keys.Insert)
				Link_add_Click(sender, e);
		}

		/// <summary>구분 이름을 저장 부호로: 견적(매출) 매출 1, 반품입 8, 기증 3, 대여 4, 샘플 5, 지원 6 / 발주(매입) 매입 7, 반품출 2, 기증 9, 대여 10, 샘플 11, 지원 12.</summary>
		private int Convert_type(string str)
		{
			// The same name maps differently by document kind, for example 기증 is 3 for 견적 and 9
			// for 발주. Unknown names fall to the base code, 1 (매출) or 7 (매입).
			if (type == "견적")
			{
				switch (str)
				{
					case "반품입": return 8;
					case "기증": return 3;
					case "대여": return 4;
					case "샘플": return 5;
					case "지원": return 6;
					default: return 1;
				}
			}
			switch (str)
			{
				case "반품출": return 2;
				case "기증": return 9;
				case "대여": return 10;
				case "샘플": return 11;
				case "지원": return 12;
				default: return 7;
			}
		}

		private string Convert_type2(int str)
		{
			// Reverses Convert_type for both kinds at once. Code 1 and any unknown code become 매출,
			// so under 발주 that name would convert forward to 7.
			switch (str)
			{
				case 2: return "반품출";
				case 3: case 9: return "기증";
				case 4: case 10: return "대여";
				case 5: case 11: return "샘플";
				case 6: case 12: return "지원";
				case 7: return "매입";
				case 8: return "반품입";
				default: return "매출";
			}
		}
		#endregion

		#region 금액
		/// <summary>금액을 [0]공급가와 [1]세액으로: 별도는 세율만큼 더하고, 포함은 나누고, 면세는 세액 0.</summary>
		private string[] tax_calculate(string str)
		{
			// Starts as [amount, "0"], which is already the result for 면세 (index 2) and for any
			// parse failure.
			string[] value = new string[] { str, "0" };
			try
			{
				if (Combobox_bamount.SelectedIndex == 0)
				{
					// 별도: tax is added on top. Example: 10000 at 10% gives tax 1000, and supply
					// stays 10000.
					value[1] = (Convert.ToDouble(str) * baamount / 100).ToString();
				}
				else if (Combobox_bamount.SelectedIndex == 1)
				{
					// 포함: the amount already contains tax. Example: 11000 at 10% gives supply of
					// about 10000 (11000 / 1.1) and tax of about 1000 as the remainder. Both stay
					// double text, possibly with decimals, until com_clong formats them.
					value[0] = (Convert.ToDouble(str) / ((baamount / 100) + 1)).ToString();
					value[1] = (Convert.ToDouble(str) - Convert.ToDouble(value[0])).ToString();
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			return value;
		}

		/// <summary>
		/// 합계: 기증·샘플·지원 줄은 빼고, 반품(견적의 반품입, 발주의 반품출)은 덜고, 나머지는 더한다.
		/// 합계금액 = 공급가액 + 세액 - 할인액 + 제비용.
		/// </summary>
		private void fill_money()
		{
			// Skipped while loading, since update_setting calls it once after all lines are in.
			if (updating) return;
			long supply = 0, tax = 0;
			try
			{
				// The item count includes excluded lines such as 샘플.
				Label_product.Text = "( " + Listview.Items.Count + " 품목)";
				for (int i = 0; i < Listview.Items.Count; i++)
				{
					int sub_type = Convert_type(Listview.Items[i].SubItems[1].Text);
					// Codes 3/9, 5/11 and 6/12 add nothing. 대여 (4/10) is not in the list, so it is
					// summed like a normal line.
					if (sub_type == 3 || sub_type == 5 || sub_type == 6 || sub_type == 9 || sub_type == 11 || sub_type == 12)
						continue;
					// Totals come from the formatted Listview text, not from Dt_product, and are
					// turned back into whole numbers.
					long s = Dbconn.ConvertInt64(Dbconn.decom(Listview.Items[i].SubItems[8].Text));
					long t = Dbconn.ConvertInt64(Dbconn.decom(Listview.Items[i].SubItems[9].Text));
					// Example: a 매출 line of 10000/1000, a 반품입 line of 2000/200 and a 샘플 line give
					// supply 8000 and tax 800. With 할인액 500 and 제비용 300, the total is
					// 8000+800-500+300 = 8600.
					if (sub_type == 8 || sub_type == 2)
					{
						supply -= s;
						tax -= t;
					}
					else
					{
						supply += s;
						tax += t;
					}
				}
				Textbox_bsupply_price.Text = Dbconn.com_clong(supply.ToString(), true);
				Textbox_amount.Text = Dbconn.com_clong(tax.ToString(), true);
				Textbox_bprice.Text = Dbconn.com_clong((supply + tax - Dbconn.ConvertInt64(Dbconn.decom(Textbox_sale_price.Text))
					+ Dbconn.ConvertInt64(Dbconn.decom(Textbox_betc_price.Text))).ToString(), true);
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>부가세 구분이나 세율이 바뀌면 모든 줄의 공급가와 세액을 다시 나눈다.</summary>
		private void recalc_lines()
		{
			try
			{
				// Every line is re-split from stock_price times unit, and both stores are updated
				// at the same index before totals are computed once.
				for (int i = 0; i < Dt_product.Rows.Count; i++)
				{
					DataRow row = Dt_product.Rows[i];
					string[] str = tax_calculate((Convert.ToDouble(row["stock_price"].ToString()) * Convert.ToDouble(row["unit"].ToString())).ToString());
					row["supply_price"] = str[0];
					row["tax_price"] = str[1];
					Listview.Items[i].SubItems[8].Text = Dbconn.com_clong(str[0], true);
					Listview.Items[i].SubItems[9].Text = Dbconn.com_clong(str[1], true);
				}
				fill_money();
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		private void Combobox_bamount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// 면세 forces the rate to 0 and disables the box. Leaving 면세 restores 10 only when the
			// rate was 0, so a rate such as 5 survives a switch between 별도 and 포함.
			if (Combobox_bamount.SelectedIndex == 2)
			{
				Textbox_baamount.Text = "0";
				baamount = 0;
			}
			else if (baamount == 0)
			{
				Textbox_baamount.Text = "10";
				baamount = 10;
			}
			Textbox_baamount.Enabled = Combobox_bamount.SelectedIndex != 2;
			// While loading, no lines exist yet, so nothing is recalculated.
			if (!updating)
			{
				recalc_lines();
				form_exit = false;
			}
		}

		private void Textbox_baamount_Leave(object sender, System.EventArgs e)
		{
			// check_num accepts "", so emptiness is tested separately. Negative or non-numeric
			// input is rejected and the box shows the current rate again.
			if (check_num(Textbox_baamount.Text) && Textbox_baamount.Text != "")
			{
				// Only a real change recalculates, so tabbing through the box leaves form_exit
				// alone.
				if (baamount != Convert.ToDouble(Textbox_baamount.Text))
				{
					baamount = Convert.ToDouble(Textbox_baamount.Text);
					recalc_lines();
					form_exit = false;
				}
			}
			else
			{
				Textbox_baamount.Text = baamount.ToString();
			}
		}

		private void Textbox_price_Leave(object sender, System.EventArgs e)
		{
			// Shared by the 할인액 and 제비용 boxes.
			TextBox box = (TextBox)sender;
			// Input that fails the check, or an empty box, becomes "0", so fill_money always has a
			// number to parse.
			if (!check_num(Dbconn.decom(box.Text)) || box.Text == "")
				box.Text = "0";
			if (!updating)
			{
				fill_money();
				form_exit = false;
			}
		}

		/// <summary>숫자(소수점 하나까지)만이면 true.</summary>
		private bool check_num(string str)
		{
			// Accepts digits with at most one dot: "12.5" passes, while "1.2.3", "-3" and "1,000"
			// fail. "" passes because the loop never runs.
			int dot = 0;
			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == '.')
				{
					if (++dot > 1) return false;
				}
				else if (!Char.IsDigit(str[i]))
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region 거래처·사원
		private void Button_search_office_Click(object sender, System.EventArgs e)
		{
			search_office("");
		}

		private void Textbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F12)
				search_office(Textbox_office.Text);
		}

		/// <summary>견적은 매출처, 발주는 매입처 가운데서 고른다. 고르지 않으면 거래처는 그대로다.</summary>
		private void search_office(string keyword)
		{
			try
			{
				// The customer list category follows the document kind.
				using (MULTISEARCH multi = new MULTISEARCH(type == "견적" ? "거래처매출" : "거래처매입", keyword, Dbconn))
				{
					multi.ShowDialog(this);
					// Cancel or an empty selection leaves office_num and the box unchanged, so
					// typed search text can stay in the box without matching office_num.
					if (multi.DialogResult == DialogResult.OK && multi.select_num != "")
					{
						office_num = multi.select_num;
						Textbox_office.Text = multi.selectname;
						form_exit = false;
					}
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		private void Button_search_user_Click(object sender, System.EventArgs e)
		{
			search_user("");
		}

		private void Textbox_user_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F12)
				search_user(Textbox_user.Text);
		}

		private void search_user(string keyword)
		{
			try
			{
				// The same lookup, over employees.
				using (MULTISEARCH multi = new MULTISEARCH("사원", keyword, Dbconn))
				{
					multi.ShowDialog(this);
					if (multi.DialogResult == DialogResult.OK && multi.select_num != "")
					{
						user_num = multi.select_num;
						Textbox_user.Text = multi.selectname;
						form_exit = false;
					}
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>거래처 선택 창(MULTISEARCH)의 원장·현황 요청을 주 창으로 넘긴다.</summary>
		public void diagram_show(string names, string date, string text, string data1)
		{
			// Needs Main to be non-null.
			Main.diagram_show_link(names, date, text, data1);
		}
		#endregion

		#region 저장
		/// <summary>
		/// 저장 규칙: 다른 긴 작업이 도는 중(Main.running)이면 하지 않는다. 거래처가 없거나 품목이 없으면
		/// 알리고 저장하지 않는다. 새 문서는 Db_orders_input(Appear_ord와 Orders), 고치는 문서는 품목을 지우고
		/// Db_orders_updates로 머리를 고친 뒤, 머리가 저장되었을 때만 품목을 다시 넣는다.
		/// </summary>
		private bool save_order()
		{
			// Returns false with no message while the main window reports a long job running.
			if (Main != null && Main.running)
				return false;
			// Both the key and the visible name are required, so clearing the text box blocks
			// saving even while a key is still set.
			if (office_num == "0" || office_num == "" || Textbox_office.Text.Trim() == "")
			{
				MessageBox.Show("거래처를 선택해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Textbox_office.Focus();
				return false;
			}
			if (Listview.Items.Count == 0)
			{
				MessageBox.Show("상품을 입력해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// Disabled during the save so a second click cannot start another. It is enabled again
			// on every path below, including exceptions.
			Button_save.Enabled = false;
			bool ret = false;
			try
			{
				// The header array reads totals from the text boxes, so they are refreshed first.
				fill_money();
				// Tells the database calls which document to write, with -1 meaning a new one.
				Dbconn.keyindex = keyindex;
				if (keyindex == -1)
				{
					ret = Dbconn.Db_orders_input(db_order_array_input());
				}
				else
				{
					// For an existing document, the old lines are deleted first, then the header
					// is rewritten using the same array layout as an insert.
					Dbconn.delete_order_products_part();
					ret = Dbconn.Db_orders_updates(db_order_array_input());
				}
				if (ret)
				{
					// keyindex takes back whatever Dbconn.keyindex now holds. Once it is no longer
					// -1, later saves take the update path.
					keyindex = Dbconn.keyindex;
					for (int i = 0; i < Dt_product.Rows.Count; i++)
					{
						// The return value of each line insert is not checked, so ret reports the
						// header alone.
						Dbconn.Db_orders_product_input(db_order_product_input(i));
					}
					form_exit = true;
					// After the first save the window title switches to edit mode.
					this.Text = type + "서 수정";
				}
				else
				{
					MessageBox.Show("저장하지 못했습니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
				ret = false;
			}
			Button_save.Enabled = true;
			return ret;
		}

		/// <summary>Db_orders_input/Db_orders_updates의 머리 배열(순서는 그 메서드의 매개변수 순서).</summary>
		private string[] db_order_array_input()
		{
			long supply = Dbconn.ConvertInt64(Dbconn.decom(Textbox_bsupply_price.Text));
			long tax = Dbconn.ConvertInt64(Dbconn.decom(Textbox_amount.Text));
			long sale = Dbconn.ConvertInt64(Dbconn.decom(Textbox_sale_price.Text));
			string[] str = new string[18];
			// The "u" format starts with yyyy-MM-dd, so the first ten characters are the date
			// alone. The same cut is used for the validity and delivery dates.
			str[0] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
			str[1] = office_num;
			str[2] = user_num;
			// The tax mode is saved as 1..3, which update_setting reads back from data[5].
			str[3] = (Combobox_bamount.SelectedIndex + 1).ToString();
			str[4] = supply.ToString();
			str[5] = tax.ToString();
			str[6] = sale.ToString();
			// str[7] leaves out 제비용, while str[10] is the displayed total that includes it.
			// Example: supply 8000, tax 800, sale 500 and costs 300 give 8300 and 8600.
			str[7] = (supply + tax - sale).ToString();
			str[8] = Dbconn.ConvertInt64(Dbconn.decom(Textbox_betc_price.Text)).ToString();
			str[9] = Textbox_etcorder.Text;
			str[10] = Dbconn.decom(Textbox_bprice.Text);
			str[11] = atype().ToString();
			str[12] = dateTimePicker_validate.Value.ToString("u").Substring(0, 10);
			str[13] = dateTimePicker_enddate.Value.ToString("u").Substring(0, 10);
			str[14] = Textbox_title.Text;
			str[15] = baamount.ToString();
			str[16] = Textbox_memo.Text;
			str[17] = Textbox_manager.Text;
			return str;
		}

		/// <summary>Db_orders_product_input의 줄 배열: [0]상품 [1]거래처 [2]사원 [3]수량 [4]단가 [5]부가세구분 [6]구분 [7]수량 [8]일자 [9]atype.</summary>
		private string[] db_order_product_input(int i)
		{
			DataRow row = Dt_product.Rows[i];
			string[] str = new string[10];
			str[0] = row["pnum"].ToString();
			str[1] = office_num;
			str[2] = user_num;
			str[3] = row["unit"].ToString();
			str[4] = row["stock_price"].ToString();
			str[5] = (Combobox_bamount.SelectedIndex + 1).ToString();
			// Turns the line's sub-type name back into its stored code for this document kind, and
			// quantity fills both [3] and [7].
			str[6] = Convert_type(row["sub_type"].ToString()).ToString();
			str[7] = row["unit"].ToString();
			str[8] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
			str[9] = atype().ToString();
			return str;
		}

		private void Button_save_Click(object sender, System.EventArgs e)
		{
			// Only a successful save closes the form with OK.
			if (save_order())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// 저장된 문서를 매출전표(견적)·매입전표(발주)로 옮긴다. 새 전표 창(INPUTTRADE)이 문서를 불러 열리고,
		/// 그 전표가 저장될 때 문서가 처리됨(Orders.state 1)으로 적힌다. 이 창은 DialogResult.Yes로 닫힌다.
		/// </summary>
		private void Button_slip_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Conversion needs a saved and unchanged document, so the slip loads exactly what
				// is in the database.
				if (!form_exit || keyindex == -1)
				{
					if (MessageBox.Show("전표로 옮기기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보", MessageBoxButtons.YesNo) != DialogResult.Yes)
						return;
					if (!save_order())
						return;
				}
				// 전표를 여는 것이므로 체험판의 전표 한도를 주 창의 전표 메뉴처럼 확인한다.
				if (!Main.asign_check())
					return;
				INPUTTRADE trade = new INPUTTRADE(slip_type(), Main, "", Dbconn);
				// When can_open returns false, the slip window is disposed and this form stays
				// open.
				if (!trade.can_open())
				{
					trade.Dispose();
					return;
				}
				trade.order_setting(keyindex);
				// The slip is shown modeless and owned by Main, so it stays open after this form
				// closes. form_exit is true at this point, so Closing does not prompt.
				trade.Show(Main);
				this.DialogResult = DialogResult.Yes;
				this.Close();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void INPUTORDER_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any answer but Yes cancels the close, and this covers Escape, the 닫기 button and
			// closing after a DialogResult is set.
			if (!form_exit)
			{
				if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					e.Cancel = true;
			}
		}

		private void changed(object sender, System.EventArgs e)
		{
			// Shared by the header text boxes and date pickers, and ignored while loading.
			if (!updating)
				form_exit = false;
		}

		private void INPUTORDER_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Goes through INPUTORDER_Closing, so unsaved changes still prompt.
				this.Close();
			}
			else if (e.Control && e.KeyCode == Keys.S)
			{
				Button_save_Click(sender, e);
			}
			else if (e.Control && e.KeyCode == Keys.P)
			{
				Button_print_Click(sender, e);
			}
			else if (e.Control && e.KeyCode == Keys.M)
			{
				Link_add_Click(sender, e);
			}
		}
		#endregion

		#region 인쇄
		/// <summary>
		/// 저장된 내용으로만 인쇄한다(바뀐 것이 있으면 먼저 저장을 묻는다). Print_order에 others(문서 머리),
		/// users(자사=공급자·도장, 거래처), products(줄) 표를 넘기고, probe.xml의 preview에 따라 미리보기나 바로 인쇄한다.
		/// </summary>
		private void Button_print_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The printout uses keyindex as the document number and reads totals from the
				// form, so an unsaved document is saved first.
				if (!form_exit || keyindex == -1)
				{
					if (MessageBox.Show(type + "서를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보", MessageBoxButtons.YesNo) != DialogResult.Yes)
						return;
					if (!save_order())
						return;
				}

				DataSet printData = new DataSet("a");

				DataTable others = new DataTable("others");
				string[] columns = { "type", "tran_number", "title", "adate", "total_price", "product_price", "tax_price", "enddate", "validate", "etcorder", "order_memo", "manager" };
				foreach (string column in columns) others.Columns.Add(column);
				DataRow dr = others.NewRow();
				dr["type"] = type;
				dr["tran_number"] = keyindex.ToString();
				dr["title"] = Textbox_title.Text;
				dr["adate"] = dateTimePicker1.Value.ToString("yyyy년 MM월 dd일");
				dr["total_price"] = Textbox_bprice.Text;
				dr["product_price"] = Textbox_bsupply_price.Text;
				dr["tax_price"] = Textbox_amount.Text;
				dr["enddate"] = dateTimePicker_enddate.Value.ToString("yyyy-MM-dd");
				dr["validate"] = dateTimePicker_validate.Value.ToString("yyyy-MM-dd");
				dr["etcorder"] = Textbox_etcorder.Text;
				dr["order_memo"] = Textbox_memo.Text;
				dr["manager"] = Textbox_manager.Text;
				others.Rows.Add(dr);

				DataTable users = new DataTable("users");
				columns = new string[] { "stamp", "cnames", "snumber", "snames", "sname", "saddress", "sphone", "sfax", "soption1", "soption2" };
				foreach (string column in columns) users.Columns.Add(column);
				dr = users.NewRow();
				dr["stamp"] = "";
				// The stamp path is passed only when the file exists, otherwise an empty string.
				if (Dbconn.stamp.Trim() != "" && new System.IO.FileInfo(Dbconn.stamp.Trim()).Exists)
					dr["stamp"] = Dbconn.stamp.Trim();
				dr["cnames"] = Textbox_office.Text;
				// The first admin row supplies the company's own details, and with no rows those
				// columns stay empty.
				DataTable admin = Dbconn.GetAdminData();
				if (admin.Rows.Count != 0)
				{
					DataRow ad = admin.Rows[0];
					dr["snumber"] = ad["serial"].ToString();
					dr["snames"] = ad["company_name"].ToString();
					dr["sname"] = ad["president"].ToString();
					// The two address parts are joined by a space and trimmed, so a missing part
					// leaves no stray space.
					dr["saddress"] = (ad["address1"].ToString().Trim() + " " + ad["address2"].ToString().Trim()).Trim();
					dr["sphone"] = ad["phone"].ToString();
					dr["sfax"] = ad["fax"].ToString();
					dr["soption1"] = ad["cate1"].ToString();
					dr["soption2"] = ad["cate2"].ToString();
				}
				users.Rows.Add(dr);

				DataTable products = new DataTable("products");
				columns = new string[] { "number", "상품명", "규격", "단위", "수량", "단가", "공급가액" };
				foreach (string column in columns) products.Columns.Add(column);
				// Rows are copied from the Listview display text, so numbers are already
				// formatted, and lines left out of totals, such as 샘플, are still printed.
				for (int i = 0; i < Listview.Items.Count; i++)
				{
					ListViewItem item = Listview.Items[i];
					dr = products.NewRow();
					dr["number"] = item.Text;
					dr["상품명"] = item.SubItems[2].Text;
					dr["규격"] = item.SubItems[3].Text;
					dr["단위"] = item.SubItems[5].Text;
					dr["수량"] = item.SubItems[6].Text;
					dr["단가"] = item.SubItems[7].Text;
					dr["공급가액"] = item.SubItems[8].Text;
					products.Rows.Add(dr);
				}

				printData.Tables.Add(others);
				printData.Tables.Add(users);
				printData.Tables.Add(products);

				using (Print_order print = new Print_order())
				{
					print.setting_basic(type + "서", printData);
					print.user = Textbox_user.Text;
					if (print.pre)
						print.ShowDialog(this);
					else
						print.print(true);
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

		private void exception(string ee)
		{
			try
			{
				// The log is an XML DataSet: the whole file is read, one row with the current time
				// and the message is appended, and the file is written back.
				DataSet ds = new DataSet();
				if (new System.IO.FileInfo(Application.StartupPath + "\\err.log").Exists)
				{
					ds.ReadXml(Application.StartupPath + "\\err.log");
				}
				if (!ds.Tables.Contains("log"))
				{
					ds.Tables.Add("log");
				}
				if (!ds.Tables["log"].Columns.Contains("list"))
				{
					ds.Tables["log"].Columns.Add("list");
				}
				DataRow newrow = ds.Tables["log"].NewRow();
				newrow["list"] = DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(newrow);
				// Any failure here, including an unreadable existing log, is swallowed so logging
				// never throws, and that message is lost.
				ds.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch { }
		}
	}
}
