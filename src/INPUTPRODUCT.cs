/*
 * Windows Forms dialog for entering a new product, or editing one loaded by update_fill, and
 * saving it through the shared DBCONN object. Db_input gathers the fields into a 21-slot string
 * array, and update_fill reads the same slot layout back when it fills the form. The field num is
 * passed to the save call, with -1 marking a new product. Price and stock fields are checked with
 * Check_int and formatted with com, which takes its precision and rounding mode from DBCONN. The
 * form_exit flag tracks unsaved edits: key handlers clear it, successful saves and update_fill set
 * it, and the Closing handler asks before discarding.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace selvalin
{
	public class INPUTPRODUCT : System.Windows.Forms.Form
	{
		private selvalin.DBCONN Dbconn;
		/// <summary>
		/// Holds the 21 field values in the slot order that Db_input writes and update_fill reads.
		/// </summary>
		private string[] product_list;
		/// <summary>
		/// Product code as loaded by update_fill; it goes into slot 13 only while editing.
		/// </summary>
		private string product__num;
		/// <summary>
		/// Category and theme category tables bound to the two combo boxes; update_fill searches
		/// their "num" column to pick the matching row.
		/// </summary>
		private DataTable dt;
		private DataTable dts;
		/// <summary>
		/// -1 while entering a new product, otherwise the record number given to update_fill; also
		/// passed to Db_product_input.
		/// </summary>
		private int num;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.Button Button_clear;
		private System.Windows.Forms.TextBox Textbox_pname;
		private System.Windows.Forms.TextBox Textbox_p_num;
		private System.Windows.Forms.TextBox Textbox_pstandard;
		private System.Windows.Forms.TextBox Textbox_pnstandard;
		private System.Windows.Forms.TextBox Textbox_pstock_price;
		private System.Windows.Forms.TextBox Textbox_psale_price;
		private System.Windows.Forms.TextBox Textbox_pretail_price;
		private System.Windows.Forms.TextBox Textbox_pright_unit;
		private System.Windows.Forms.Button Button_add_num;
		private System.Windows.Forms.ListBox listb;
		private System.Windows.Forms.ComboBox comboBox_category;
		private System.Windows.Forms.ComboBox comboBox_status;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox Textbox_margin;
		private System.Windows.Forms.TextBox Textbox_visual;
		private System.Windows.Forms.CheckBox Checkbox_nshow;
		private System.Windows.Forms.CheckBox Checkbox_new;
		private System.Windows.Forms.ComboBox Combobox_prate_option;
		private System.Windows.Forms.ComboBox comboBox_tcategory;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox Textbox_bacode;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_addinput;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox Textbox_info;
		private System.Windows.Forms.ComboBox Textbox_punit;
		private System.Windows.Forms.Button Button_baddinput;
		/// <summary>
		/// Set by clear() so the next Enter key-up in the barcode box is swallowed once.
		/// </summary>
		private bool block_up = false;
		/// <summary>
		/// Set by same_item so the first activation hides the suggestion list and focuses the
		/// barcode box.
		/// </summary>
		private bool focus_move = false;
		private bool first = false;
		/// <summary>
		/// True when nothing is left unsaved; INPUTPRODUCT_Closing asks for confirmation only when
		/// it is false.
		/// </summary>
		private bool form_exit = true;
		/// <summary>
		/// Set when the spec-add button saved; clear() then keeps code, name and prices, and
		/// tabControl1_Enter resets it.
		/// </summary>
		private bool koo=false;

		public INPUTPRODUCT(DBCONN Dbconn,int lang)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			try
			{
				style(this);
				this.Dbconn=Dbconn;

				// The connection is opened only when Oledb_run returns true; Button_add_num_Click
				// repeats the same check after its child dialog.
				if(Dbconn.Oledb_run())
					Dbconn.Oledb_Open();
				
				num=-1;
				// Items are added in this order because Db_input stores the selected index plus
				// one in slot 16, and update_fill subtracts one again.
				Combobox_prate_option.Items.Add("분류별비율");
				Combobox_prate_option.Items.Add("테마비율");
				Combobox_prate_option.Items.Add("상품단가");
				// Must run before update_fill, which searches the tables this call binds.
				Combobox_input();
				comboBox_status.SelectedIndex=0;
				Combobox_prate_option.SelectedIndex=0;
				Textbox_p_num.Focus();
				form_exit=true;

				if(lang==1)
				{
					Textbox_pname.ImeMode=ImeMode.Alpha;
				}
				// Lets pending UI messages run before the unit query.
				Application.DoEvents();
				DataTable punit=Dbconn.quick_search_punit();
				
				for(int i=0; i < punit.Rows.Count; i++)
				{
					Textbox_punit.Items.Add(punit.Rows[i]["punit_name"]);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		
		void style(Control parent)
		{
			try
			{
				// Recurses through every nested control: buttons and labels get the system flat
				// style, and every control except a GroupBox gets black text.
				foreach(Control ctrl in parent.Controls)
				{
                    Button control = ctrl as Button;
                    GroupBox group = ctrl as GroupBox;
                    Label label = ctrl as Label;
                    if (control != null)
                    {
                        control.FlatStyle = FlatStyle.System;
                    }
                    else if (label != null)
                    {
                        label.FlatStyle = FlatStyle.System;
                    }

					if(group==null) ctrl.ForeColor=Color.Black;
				
					style(ctrl);
                }
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.Textbox_pname = new System.Windows.Forms.TextBox();
			this.Textbox_p_num = new System.Windows.Forms.TextBox();
			this.Textbox_pstandard = new System.Windows.Forms.TextBox();
			this.Textbox_pnstandard = new System.Windows.Forms.TextBox();
			this.Textbox_pstock_price = new System.Windows.Forms.TextBox();
			this.Textbox_psale_price = new System.Windows.Forms.TextBox();
			this.Textbox_pretail_price = new System.Windows.Forms.TextBox();
			this.Textbox_pright_unit = new System.Windows.Forms.TextBox();
			this.Button_input = new System.Windows.Forms.Button();
			this.Button_clear = new System.Windows.Forms.Button();
			this.Button_add_num = new System.Windows.Forms.Button();
			this.comboBox_category = new System.Windows.Forms.ComboBox();
			this.listb = new System.Windows.Forms.ListBox();
			this.comboBox_status = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.Textbox_punit = new System.Windows.Forms.ComboBox();
			this.Textbox_bacode = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label17 = new System.Windows.Forms.Label();
			this.comboBox_tcategory = new System.Windows.Forms.ComboBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.Textbox_margin = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.Combobox_prate_option = new System.Windows.Forms.ComboBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.Checkbox_new = new System.Windows.Forms.CheckBox();
			this.Textbox_visual = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.Checkbox_nshow = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_addinput = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.Textbox_info = new System.Windows.Forms.TextBox();
			this.Button_baddinput = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(16, 76);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "상품명:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			this.label2.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "상품코드:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Location = new System.Drawing.Point(16, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "상품분류:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label4
			// 
			this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Location = new System.Drawing.Point(16, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "규격:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label5
			// 
			this.label5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.Location = new System.Drawing.Point(16, 132);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "상세규격:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label6
			// 
			this.label6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label6.Location = new System.Drawing.Point(16, 160);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "재고단위:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label7
			// 
			this.label7.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label7.Location = new System.Drawing.Point(4, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 6;
			this.label7.Text = "입고가:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label8
			// 
			this.label8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label8.Location = new System.Drawing.Point(4, 50);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 16);
			this.label8.TabIndex = 7;
			this.label8.Text = "도매가:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label9
			// 
			this.label9.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label9.Location = new System.Drawing.Point(4, 76);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 16);
			this.label9.TabIndex = 8;
			this.label9.Text = "소매가:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label12
			// 
			this.label12.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label12.Location = new System.Drawing.Point(16, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 16);
			this.label12.TabIndex = 11;
			this.label12.Text = "적정재고:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label14
			// 
			this.label14.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label14.Location = new System.Drawing.Point(16, 52);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(60, 16);
			this.label14.TabIndex = 13;
			this.label14.Text = "현재상태:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_pname
			// 
			this.Textbox_pname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_pname.Location = new System.Drawing.Point(80, 72);
			this.Textbox_pname.MaxLength = 30;
			this.Textbox_pname.Name = "Textbox_pname";
			this.Textbox_pname.Size = new System.Drawing.Size(228, 21);
			this.Textbox_pname.TabIndex = 2;
			this.Textbox_pname.Text = "";
			this.Textbox_pname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_pname_KeyUp);
			// 
			// Textbox_p_num
			// 
			this.Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_p_num.Location = new System.Drawing.Point(80, 44);
			this.Textbox_p_num.MaxLength = 20;
			this.Textbox_p_num.Name = "Textbox_p_num";
			this.Textbox_p_num.Size = new System.Drawing.Size(160, 21);
			this.Textbox_p_num.TabIndex = 1;
			this.Textbox_p_num.Text = "";
			this.Textbox_p_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_p_num_KeyDown_1);
			this.Textbox_p_num.TextChanged += new System.EventHandler(this.Textbox_p_num_TextChanged);
			this.Textbox_p_num.Leave += new System.EventHandler(this.Textbox_p_num_Leave);
			this.Textbox_p_num.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_p_num_KeyDown);
			// 
			// Textbox_pstandard
			// 
			this.Textbox_pstandard.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_pstandard.Location = new System.Drawing.Point(80, 100);
			this.Textbox_pstandard.MaxLength = 30;
			this.Textbox_pstandard.Name = "Textbox_pstandard";
			this.Textbox_pstandard.Size = new System.Drawing.Size(228, 21);
			this.Textbox_pstandard.TabIndex = 3;
			this.Textbox_pstandard.Text = "";
			this.Textbox_pstandard.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_pstandard_KeyUp);
			// 
			// Textbox_pnstandard
			// 
			this.Textbox_pnstandard.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_pnstandard.Location = new System.Drawing.Point(80, 128);
			this.Textbox_pnstandard.MaxLength = 30;
			this.Textbox_pnstandard.Name = "Textbox_pnstandard";
			this.Textbox_pnstandard.Size = new System.Drawing.Size(228, 21);
			this.Textbox_pnstandard.TabIndex = 4;
			this.Textbox_pnstandard.Text = "";
			this.Textbox_pnstandard.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_pnstandard_KeyUp);
			// 
			// Textbox_pstock_price
			// 
			this.Textbox_pstock_price.Location = new System.Drawing.Point(80, 20);
			this.Textbox_pstock_price.MaxLength = 10;
			this.Textbox_pstock_price.Name = "Textbox_pstock_price";
			this.Textbox_pstock_price.Size = new System.Drawing.Size(152, 21);
			this.Textbox_pstock_price.TabIndex = 0;
			this.Textbox_pstock_price.Text = "0";
			this.Textbox_pstock_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_pstock_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_pstock_price_KeyPress);
			// 
			// Textbox_psale_price
			// 
			this.Textbox_psale_price.Location = new System.Drawing.Point(80, 46);
			this.Textbox_psale_price.MaxLength = 10;
			this.Textbox_psale_price.Name = "Textbox_psale_price";
			this.Textbox_psale_price.Size = new System.Drawing.Size(152, 21);
			this.Textbox_psale_price.TabIndex = 1;
			this.Textbox_psale_price.Text = "0";
			this.Textbox_psale_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_psale_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_psale_price_KeyPress);
			// 
			// Textbox_pretail_price
			// 
			this.Textbox_pretail_price.Location = new System.Drawing.Point(80, 72);
			this.Textbox_pretail_price.MaxLength = 10;
			this.Textbox_pretail_price.Name = "Textbox_pretail_price";
			this.Textbox_pretail_price.Size = new System.Drawing.Size(152, 21);
			this.Textbox_pretail_price.TabIndex = 2;
			this.Textbox_pretail_price.Text = "0";
			this.Textbox_pretail_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_pretail_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_pretail_price_KeyPress);
			// 
			// Textbox_pright_unit
			// 
			this.Textbox_pright_unit.Location = new System.Drawing.Point(80, 20);
			this.Textbox_pright_unit.MaxLength = 10;
			this.Textbox_pright_unit.Name = "Textbox_pright_unit";
			this.Textbox_pright_unit.Size = new System.Drawing.Size(152, 21);
			this.Textbox_pright_unit.TabIndex = 5;
			this.Textbox_pright_unit.Text = "0";
			this.Textbox_pright_unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_pright_unit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_pright_unit_KeyPress);
			// 
			// Button_input
			// 
			this.Button_input.Location = new System.Drawing.Point(192, 344);
			this.Button_input.Name = "Button_input";
			this.Button_input.TabIndex = 12;
			this.Button_input.Text = "저장";
			this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
			// 
			// Button_clear
			// 
			this.Button_clear.Location = new System.Drawing.Point(272, 344);
			this.Button_clear.Name = "Button_clear";
			this.Button_clear.TabIndex = 13;
			this.Button_clear.Text = "취소";
			this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
			// 
			// Button_add_num
			// 
			this.Button_add_num.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_add_num.ImageIndex = 0;
			this.Button_add_num.Location = new System.Drawing.Point(244, 15);
			this.Button_add_num.Name = "Button_add_num";
			this.Button_add_num.Size = new System.Drawing.Size(24, 23);
			this.Button_add_num.TabIndex = 7;
			this.Button_add_num.Text = "...";
			this.Button_add_num.Click += new System.EventHandler(this.Button_add_num_Click);
			// 
			// comboBox_category
			// 
			this.comboBox_category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_category.Location = new System.Drawing.Point(80, 16);
			this.comboBox_category.Name = "comboBox_category";
			this.comboBox_category.Size = new System.Drawing.Size(160, 20);
			this.comboBox_category.TabIndex = 6;
			this.comboBox_category.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_category_KeyPress);
			// 
			// listb
			// 
			this.listb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listb.Font = new System.Drawing.Font("굴림", 9F);
			this.listb.ItemHeight = 12;
			this.listb.Location = new System.Drawing.Point(80, 64);
			this.listb.Name = "listb";
			this.listb.Size = new System.Drawing.Size(240, 86);
			this.listb.TabIndex = 34;
			this.listb.Visible = false;
			this.listb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listb_KeyPress);
			this.listb.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listb_MouseUp);
			// 
			// comboBox_status
			// 
			this.comboBox_status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_status.Items.AddRange(new object[] {
																 "일반상품",
																 "거래처배송",
																 "품절상품",
																 "단종상품",
																 "입고예정"});
			this.comboBox_status.Location = new System.Drawing.Point(80, 48);
			this.comboBox_status.Name = "comboBox_status";
			this.comboBox_status.Size = new System.Drawing.Size(152, 20);
			this.comboBox_status.TabIndex = 7;
			this.comboBox_status.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_status_KeyPress);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.listb);
			this.groupBox2.Controls.Add(this.Textbox_punit);
			this.groupBox2.Controls.Add(this.Textbox_p_num);
			this.groupBox2.Controls.Add(this.Textbox_bacode);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.Textbox_pstandard);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.Textbox_pnstandard);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.Textbox_pname);
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(320, 188);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "기본정보";
			// 
			// Textbox_punit
			// 
			this.Textbox_punit.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_punit.Location = new System.Drawing.Point(80, 156);
			this.Textbox_punit.MaxLength = 10;
			this.Textbox_punit.Name = "Textbox_punit";
			this.Textbox_punit.Size = new System.Drawing.Size(140, 20);
			this.Textbox_punit.TabIndex = 5;
			this.Textbox_punit.Text = "EA";
			this.Textbox_punit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_punit_KeyUp);
			// 
			// Textbox_bacode
			// 
			this.Textbox_bacode.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.Textbox_bacode.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_bacode.Location = new System.Drawing.Point(80, 16);
			this.Textbox_bacode.MaxLength = 30;
			this.Textbox_bacode.Name = "Textbox_bacode";
			this.Textbox_bacode.Size = new System.Drawing.Size(228, 21);
			this.Textbox_bacode.TabIndex = 0;
			this.Textbox_bacode.Text = "";
			this.Textbox_bacode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_bacode_KeyDown);
			this.Textbox_bacode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_bacode_KeyUp);
			// 
			// label19
			// 
			this.label19.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label19.Location = new System.Drawing.Point(16, 20);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(60, 16);
			this.label19.TabIndex = 35;
			this.label19.Text = "바코드:";
			this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label17);
			this.groupBox3.Controls.Add(this.comboBox_tcategory);
			this.groupBox3.Controls.Add(this.Button_add_num);
			this.groupBox3.Controls.Add(this.comboBox_category);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox3.Location = new System.Drawing.Point(8, 204);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(320, 72);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "분류정보";
			// 
			// label17
			// 
			this.label17.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label17.Location = new System.Drawing.Point(16, 48);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(60, 16);
			this.label17.TabIndex = 36;
			this.label17.Text = "테마분류:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBox_tcategory
			// 
			this.comboBox_tcategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_tcategory.Location = new System.Drawing.Point(80, 44);
			this.comboBox_tcategory.Name = "comboBox_tcategory";
			this.comboBox_tcategory.Size = new System.Drawing.Size(160, 20);
			this.comboBox_tcategory.TabIndex = 8;
			this.comboBox_tcategory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_tcategory_KeyPress);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.Textbox_margin);
			this.groupBox5.Controls.Add(this.label15);
			this.groupBox5.Controls.Add(this.label16);
			this.groupBox5.Controls.Add(this.Combobox_prate_option);
			this.groupBox5.Controls.Add(this.Textbox_pstock_price);
			this.groupBox5.Controls.Add(this.label7);
			this.groupBox5.Controls.Add(this.Textbox_psale_price);
			this.groupBox5.Controls.Add(this.label8);
			this.groupBox5.Controls.Add(this.Textbox_pretail_price);
			this.groupBox5.Controls.Add(this.label9);
			this.groupBox5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(320, 160);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "판매단가정보";
			// 
			// Textbox_margin
			// 
			this.Textbox_margin.Location = new System.Drawing.Point(80, 122);
			this.Textbox_margin.MaxLength = 9;
			this.Textbox_margin.Name = "Textbox_margin";
			this.Textbox_margin.Size = new System.Drawing.Size(152, 21);
			this.Textbox_margin.TabIndex = 4;
			this.Textbox_margin.Text = "0";
			this.Textbox_margin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_margin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_margin_KeyPress);
			// 
			// label15
			// 
			this.label15.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label15.Location = new System.Drawing.Point(4, 126);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 16);
			this.label15.TabIndex = 10;
			this.label15.Text = "상품마진율:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label16
			// 
			this.label16.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label16.Location = new System.Drawing.Point(4, 102);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(72, 16);
			this.label16.TabIndex = 3;
			this.label16.Text = "적용비율:";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_prate_option
			// 
			this.Combobox_prate_option.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_prate_option.Location = new System.Drawing.Point(80, 98);
			this.Combobox_prate_option.Name = "Combobox_prate_option";
			this.Combobox_prate_option.Size = new System.Drawing.Size(152, 20);
			this.Combobox_prate_option.TabIndex = 3;
			this.Combobox_prate_option.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_prate_option_KeyPress);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label18);
			this.groupBox6.Controls.Add(this.Checkbox_new);
			this.groupBox6.Controls.Add(this.Textbox_visual);
			this.groupBox6.Controls.Add(this.label11);
			this.groupBox6.Controls.Add(this.Checkbox_nshow);
			this.groupBox6.Controls.Add(this.label10);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Controls.Add(this.comboBox_status);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Controls.Add(this.Textbox_pright_unit);
			this.groupBox6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox6.Location = new System.Drawing.Point(8, 176);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(320, 80);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "기타정보";
			// 
			// label18
			// 
			this.label18.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label18.Location = new System.Drawing.Point(232, 28);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(72, 16);
			this.label18.TabIndex = 19;
			this.label18.Text = "신상품여부:";
			this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label18.Visible = false;
			// 
			// Checkbox_new
			// 
			this.Checkbox_new.Location = new System.Drawing.Point(308, 24);
			this.Checkbox_new.Name = "Checkbox_new";
			this.Checkbox_new.Size = new System.Drawing.Size(92, 20);
			this.Checkbox_new.TabIndex = 8;
			this.Checkbox_new.Text = "체크시 적용";
			this.Checkbox_new.Visible = false;
			this.Checkbox_new.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_new_KeyPress);
			// 
			// Textbox_visual
			// 
			this.Textbox_visual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Textbox_visual.Location = new System.Drawing.Point(300, 44);
			this.Textbox_visual.MaxLength = 10;
			this.Textbox_visual.Name = "Textbox_visual";
			this.Textbox_visual.Size = new System.Drawing.Size(152, 21);
			this.Textbox_visual.TabIndex = 9;
			this.Textbox_visual.Text = "0";
			this.Textbox_visual.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_visual.Visible = false;
			this.Textbox_visual.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_visual_KeyPress);
			// 
			// label11
			// 
			this.label11.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label11.Location = new System.Drawing.Point(232, 12);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(72, 16);
			this.label11.TabIndex = 16;
			this.label11.Text = "미표시상품:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label11.Visible = false;
			// 
			// Checkbox_nshow
			// 
			this.Checkbox_nshow.Location = new System.Drawing.Point(308, 8);
			this.Checkbox_nshow.Name = "Checkbox_nshow";
			this.Checkbox_nshow.Size = new System.Drawing.Size(92, 20);
			this.Checkbox_nshow.TabIndex = 6;
			this.Checkbox_nshow.Text = "체크시 적용";
			this.Checkbox_nshow.Visible = false;
			this.Checkbox_nshow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_nshow_KeyPress);
			// 
			// label10
			// 
			this.label10.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label10.Location = new System.Drawing.Point(236, 48);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 16);
			this.label10.TabIndex = 14;
			this.label10.Text = "가상재고:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label10.Visible = false;
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(20, 316);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(196, 12);
			this.Label_option.TabIndex = 21;
			this.Label_option.Text = "새로운 상품의 정보를 등록합니다.";
			// 
			// Button_addinput
			// 
			this.Button_addinput.Location = new System.Drawing.Point(112, 344);
			this.Button_addinput.Name = "Button_addinput";
			this.Button_addinput.TabIndex = 11;
			this.Button_addinput.Text = "저장후추가";
			this.Button_addinput.Click += new System.EventHandler(this.Button_addinput_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(8, 4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(344, 332);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.Enter += new System.EventHandler(this.tabControl1_Enter);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_Enter);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(336, 307);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "기본정보입력";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox6);
			this.tabPage2.Controls.Add(this.groupBox5);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(336, 307);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "상세정보입력";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.groupBox4);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(336, 307);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "메모";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.Textbox_info);
			this.groupBox4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(320, 208);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "메모";
			// 
			// Textbox_info
			// 
			this.Textbox_info.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_info.Location = new System.Drawing.Point(8, 16);
			this.Textbox_info.MaxLength = 200;
			this.Textbox_info.Multiline = true;
			this.Textbox_info.Name = "Textbox_info";
			this.Textbox_info.Size = new System.Drawing.Size(304, 180);
			this.Textbox_info.TabIndex = 0;
			this.Textbox_info.Text = "";
			// 
			// Button_baddinput
			// 
			this.Button_baddinput.Location = new System.Drawing.Point(32, 344);
			this.Button_baddinput.Name = "Button_baddinput";
			this.Button_baddinput.TabIndex = 10;
			this.Button_baddinput.Text = "규격추가";
			this.Button_baddinput.Click += new System.EventHandler(this.Button_addinput_Click);
			// 
			// INPUTPRODUCT
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 372);
			this.Controls.Add(this.Button_baddinput);
			this.Controls.Add(this.Label_option);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.Button_addinput);
			this.Controls.Add(this.Button_clear);
			this.Controls.Add(this.Button_input);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTPRODUCT";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "상품정보등록";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTPRODUCT_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTPRODUCT_KeyUp);
			this.Activated += new System.EventHandler(this.INPUTPRODUCT_Activated);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//모든 키입력에 대한 처리를 합니다.
		private void INPUTPRODUCT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so these keys reach the form even when a child control has focus.
			// Escape and F1 are checked independently of the Ctrl shortcuts below.
			try
			{			
				if(e.KeyCode==Keys.Escape)
				{
					// Goes through INPUTPRODUCT_Closing, so unsaved edits still raise the
					// confirmation prompt.
					Close();
				}				
				else if(e.KeyCode==Keys.F1)
				{
					Help.ShowHelp(this,Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"상품등록");
				}
				if(e.Control)
				{
					// Ctrl+S saves and closes. Ctrl+N saves and clears, but with the form as
					// sender, so the spec-keeping mode is never switched on this way.
					if(e.KeyCode==Keys.S)
						Button_input_Click(sender,e);
					else if(e.KeyCode==Keys.N)
						Button_addinput_Click(sender,e);			
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		// 저장 버튼을 클릭하였을경우
		private void Button_input_Click(object sender, System.EventArgs e)
		{
			try
			{			
				// A blank or non-numeric field is reset to "0" rather than rejected. Price fields
				// have their commas stripped first, so "1,200" passes.
				if(Textbox_pstock_price.Text.Trim()=="" || Check_int(decom(Textbox_pstock_price.Text))==false)
				{
					Textbox_pstock_price.Text="0";
				}
				if(Textbox_psale_price.Text.Trim()=="" || Check_int(decom(Textbox_psale_price.Text))==false)
				{
					Textbox_psale_price.Text="0";
				}
				if(Textbox_pretail_price.Text.Trim()=="" || Check_int(decom(Textbox_pretail_price.Text))==false)
				{
					Textbox_pretail_price.Text="0";
				}
				if(Textbox_pright_unit.Text.Trim()=="" || Check_int(Textbox_pright_unit.Text)==false)
				{
					Textbox_pright_unit.Text="0";
				}
				if(Textbox_margin.Text.Trim()=="" ||  Check_int(Textbox_margin.Text)==false)
				{
					Textbox_margin.Text="0";
				}
				if(Textbox_visual.Text.Trim()=="" || Check_int(Textbox_visual.Text)==false)
				{
					Textbox_visual.Text="0";
				}

				// Code and name are the only required fields.
				if(Textbox_p_num.Text.Trim()!="" && Textbox_pname.Text.Trim()!="")
				{
					if(Db_input())
					{			
						try
						{
							// Marks the edit as saved so Close() does not trigger the discard
							// prompt.
							form_exit=true;
							DialogResult=DialogResult.OK;
							Close();
						}
						catch(Exception ee)
						{
							exception(ee.ToString());
						}
					}
				}
				else
				{
					MessageBox.Show("제품이 입력되지 않았습니다. 다시 한번 입력값을 확인해 주십시요");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// True only when all four fields pass Check_int; commas are not stripped, so a formatted
		/// price such as "1,200" fails.
		/// </summary>
		private bool Int_checked()
		{
			if(Check_int(Textbox_pstock_price.Text) && Check_int(Textbox_psale_price.Text) && Check_int(Textbox_pretail_price.Text) && Check_int(Textbox_pright_unit.Text))
				return true;
			return false;
		}
		// 상품정보 데이타를 DB에 저장합니다.
		private bool Db_input()
		{
			// Slot order must match what update_fill reads: 0 code, 1 name, 2 category, 3-4 specs,
			// 5 unit, 6-8 prices, 9 right stock, 10 memo, 11 status, 12 date, 13 original code, 14
			// theme, 15 margin, 16 rate option, 17 visual stock, 18-19 flags, 20 barcode.
			product_list=new string[21];
			try
			{
				product_list[0]=Textbox_p_num.Text;
				product_list[1]=Textbox_pname.Text;
				try
				{
					// SelectedValue is null when the category list is empty; the resulting
					// exception is caught and "0" is stored.
					product_list[2]=comboBox_category.SelectedValue.ToString();
				}
				catch
				{
					product_list[2]="0";
				}
				product_list[3]=Textbox_pstandard.Text;
				product_list[4]=Textbox_pnstandard.Text;
				product_list[5]=Textbox_punit.Text; //기본 재고 단위 삽입
				// Commas are removed and the value is re-formatted with com at the price
				// precision, without thousands separators.
				product_list[6]=com(decom(Textbox_pstock_price.Text),false,"price");
				product_list[7]=com(decom(Textbox_psale_price.Text),false,"price");
				product_list[8]=com(decom(Textbox_pretail_price.Text),false,"price");				
				product_list[9]=com(Textbox_pright_unit.Text,false,"unit");
				product_list[10]=Textbox_info.Text;
				// Status is stored 1-based, so the first entry becomes "1".
				product_list[11]=(comboBox_status.SelectedIndex+1).ToString();
				// The "u" format begins with yyyy-MM-dd, so the first ten characters are the date
				// alone.
				product_list[12]=DateTime.Now.ToString("u").Substring(0,10);
				//insert 인지 update인지 구분하기 위하여 product번호가 있는지 여부를 확인
				if(num!=-1)
				{
					// Left null for a new product.
					product_list[13]=product__num;
				}
				try
				{
					product_list[14]=comboBox_tcategory.SelectedValue.ToString();
				}
				catch
				{
					product_list[14]="0";
				}
				product_list[15]=Textbox_margin.Text;
				product_list[16]=(Combobox_prate_option.SelectedIndex+1).ToString();
				product_list[17]=Textbox_visual.Text;
				// The hidden flag is stored as "2" when checked and "1" otherwise, while the new
				// flag uses "1" and "0".
				if(Checkbox_nshow.Checked)product_list[18]="2";
				else product_list[18]="1";

				if(Checkbox_new.Checked)product_list[19]="1";
				else product_list[19]="0";
				
				product_list[20]=Textbox_bacode.Text;
				
				if(Dbconn.Db_product_input(product_list,num))
				{
					return true;
				}
				else
				{
					MessageBox.Show("제품이 입력되지 않았습니다. 입력값을 다시 한번 확인해 주십시요.");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			// Reached after a rejected save or a logged exception.
			return false;
		}

		private void Textbox_p_num_Leave(object sender, System.EventArgs e)
		{
			// Keeps the list open when focus has just moved into it, for example by the Down key.
			if(listb.Focused==false)
			{
				listb.Hide();
			}
		}

		private void Textbox_p_num_TextChanged(object sender, System.EventArgs e)
		{
			// Any change to the code counts as an unsaved edit.
			form_exit=false;
			int endpoint=0,val;
			string txt;
			listb.Items.Clear();
			listb.Hide();
			// Height is 15 for the status line alone, and grows to 50 when the query returns rows.
			listb.Height=15;
			if(Textbox_p_num.Text.Trim()!="")
			{
				try
				{
					// Item 0 is always a status line and never a selectable code; both pick
					// handlers ignore index 0.
					listb.Items.Insert(0,"(입력할 수 있는 코드입니다.)");
					DataTable dt=Dbconn.Db_load_num(Textbox_p_num.Text.Trim(),"Products","pcode");
					
					if(dt.Rows.Count!=0)
					{
						listb.Height=50;
						for(int i=0;i<dt.Rows.Count;i++)
						{
						
							// An exact match, ignoring case, turns the status line into the
							// existing-code message instead of adding a suggestion.
							if(Textbox_p_num.Text.ToLower()==dt.Rows[i][0].ToString().ToLower())
							{
								listb.Items[0]="(존재하는 코드입니다.)";
							}
							else if(Check_int(dt.Rows[i][0].ToString().Substring(Textbox_p_num.TextLength)))
							{
								// Suggests the next number after the typed prefix, keeping its
								// zero padding. With "AB" typed and a row "AB007", the rest is
								// "007" (endpoint 3), 7+1 gives "8", and padding gives "AB008".
								endpoint=dt.Rows[i][0].ToString().Substring(Textbox_p_num.TextLength).Length;
								val=Convert.ToInt32(dt.Rows[i][0].ToString().Substring(Textbox_p_num.TextLength))+1;
								txt=val.ToString();
								val=txt.Length;
								for(int j=0;j<endpoint-val;j++)
								{
									txt="0"+txt;
								}
								listb.Items.Add(Textbox_p_num.Text+txt);
							}
						}
					}
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
				// The list is shown even when the lookup failed, so at least the status line
				// appears.
				listb.Show();
			}
				
		}

		/// <summary>
		/// Accepts digits with at most a couple of dots and a leading "-". An empty string also
		/// returns true.
		/// </summary>
		private bool Check_int(string str)
		{
			int check=0;

			try
			{
				// A "-" is accepted only at position 0. Each "." increments check, and the third
				// dot makes it return false. Any other non-digit character returns false.
				for(int i=0;i<str.Length;i++)
				{
					if(Char.IsNumber(str,i)==false && !(i==0 && str.Substring(0,1)=="-"))
					{
						if(str.Substring(i,1)==".")
						{
							if(check>1) return false;
							check++;
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch(Exception ee)
			{
				// An exception is logged and the string is still reported as valid.
				exception(ee.ToString());
			}
			return true;
		}

		private void listb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Index 0 is the status line, so only real suggestions are copied into the code box.
			if(listb.SelectedIndex>0)
			{
				Textbox_p_num.Text=listb.SelectedItem.ToString();
				Textbox_p_num.Focus();
				return;
			}
			Textbox_p_num.Focus();
		}

		private void Button_clear_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		//상품 분류 리스트를 콤보박스에 적용해줍니다.
		private void Combobox_input()
		{
			try
			{
				dt=Dbconn.Db_select_category();
				
				// The rows are bound with cname or tname shown and num as the value, which
				// Db_input reads through SelectedValue.
				comboBox_category.DataSource=dt;
				comboBox_category.DisplayMember=dt.Columns["cname"].ToString();
				comboBox_category.ValueMember=dt.Columns["num"].ToString();
				

				if(comboBox_category.Items.Count!=0)
					comboBox_category.SelectedIndex=0;

				dts=Dbconn.Db_select_tcategory();
				comboBox_tcategory.DataSource=dts;
				comboBox_tcategory.DisplayMember=dts.Columns["tname"].ToString();
				comboBox_tcategory.ValueMember=dts.Columns["num"].ToString();

				if(comboBox_tcategory.Items.Count!=0)
					comboBox_tcategory.SelectedIndex=0;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			
		}

		private void Button_add_num_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When the child dialog returns OK, both category lists are reloaded so new
				// categories appear; the current selection then falls back to the first row.
				INPUTPPART frm=new INPUTPPART(Dbconn);
				if(frm.ShowDialog(this)==DialogResult.OK)
				{
					Combobox_input();
				}
				frm.Dispose();
				if(Dbconn.Oledb_run())
					Dbconn.Oledb_Open();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Switches the form to edit mode for record number; must be called after construction,
		/// since it relies on the bound tables.
		/// </summary>
		public void update_fill(int number)
		{
			try
			{
				num=number;
				product_list=Dbconn.Db_product_load(number);
				product__num=product_list[0];
				
				// Setting the code text fires Textbox_p_num_TextChanged, which shows the
				// suggestion list and clears form_exit; both are undone at the end of this method.
				Textbox_p_num.Text=product_list[0];
				Textbox_pname.Text=product_list[1];
				// When no row matches, the selection made by Combobox_input stays.
				for(int i=0;i < dt.Rows.Count;i++)
				{
					if(dt.Rows[i]["num"].ToString()==product_list[2])
						comboBox_category.SelectedIndex=i;
				}
			
				Textbox_pstandard.Text=product_list[3];
				Textbox_pnstandard.Text=product_list[4];
				Textbox_punit.Text=product_list[5];
				Textbox_pstock_price.Text=com(product_list[6],true,"price");
				Textbox_psale_price.Text=com(product_list[7],true,"price");
				Textbox_pretail_price.Text=com(product_list[8],true,"price");
				Textbox_pright_unit.Text=product_list[9];
				
				Textbox_info.Text=product_list[10];
				// Status and rate option are stored 1-based, so one is subtracted to get the combo
				// index.
				comboBox_status.SelectedIndex=Convert.ToInt32(product_list[11])-1;
				for(int i=0;i < dts.Rows.Count;i++)
				{
					if(dts.Rows[i]["num"].ToString()==product_list[14])
						comboBox_tcategory.SelectedIndex=i;
				}				
				Textbox_margin.Text=product_list[15];

				Combobox_prate_option.SelectedIndex=Convert.ToInt32(product_list[16])-1;
				Textbox_visual.Text=product_list[17];
				// The flags are only ever set here, never cleared, so they rely on the fresh form
				// starting unchecked.
				if(product_list[18]=="2")
				Checkbox_nshow.Checked=true;
				if(product_list[19]=="1")
					Checkbox_new.Checked=true;
					
				Textbox_bacode.Text=product_list[20];
				
				listb.Visible=false;
				// An untouched loaded record can be closed without the discard prompt.
				form_exit=true;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Enter steps focus along a fixed field chain; any other key marks the form as edited. The
		/// KeyPress handlers below follow the same pattern.
		/// </summary>
		private void comboBox_category_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				comboBox_tcategory.Focus();
			else form_exit=false;
		}
		private void comboBox_tcategory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Button_baddinput.Focus();
			else form_exit=false;
		}

		private void Textbox_info_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				tabControl1.SelectedIndex=1;
				Combobox_prate_option.Focus();
			}
			else form_exit=false;
		}

		private void Combobox_prate_option_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Textbox_margin.Focus();
			else form_exit=false;
		}

		private void Textbox_margin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Textbox_pright_unit.Focus();
			else form_exit=false;
		}

		private void Textbox_pstock_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Textbox_psale_price.Focus();
			else form_exit=false;
		}

		private void Textbox_psale_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Textbox_pretail_price.Focus();
			else form_exit=false;
		}

		private void Textbox_pretail_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Combobox_prate_option.Focus();
			else form_exit=false;
		}

		private void comboBox_status_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Button_input.Focus();
			else form_exit=false;
		}

		private void Textbox_pright_unit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				comboBox_status.Focus();
			else form_exit=false;
		}

		private void Textbox_visual_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Button_clear.Focus();
			else form_exit=false;
		}

		private void Checkbox_nshow_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Checkbox_new.Focus();
			else form_exit=false;
		}

		private void Checkbox_new_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				Button_input.Focus();
			else form_exit=false;
		}

		/// <summary>
		/// After clear() the barcode box has focus, and the first Enter key-up is swallowed so
		/// focus does not jump straight to the code box. Key code 229 returns without marking an
		/// edit.
		/// </summary>
		private void Textbox_bacode_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(block_up)
				{
					block_up=false;
					return;
				}
				if((int)e.KeyCode==229)
					return;
				Textbox_p_num.Focus();
			}
			else if((int)e.KeyCode==229)
				return;
			else
				form_exit=false;
		}

		private void Textbox_bacode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Each key down forces alphabetic input mode for the barcode.
			if(Textbox_bacode.ImeMode!=ImeMode.Alpha)
				Textbox_bacode.ImeMode=ImeMode.Alpha;
		}

		private void Textbox_pname_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
				Textbox_pstandard.Focus();
			else if((int)e.KeyCode==229)
				return;
			else
			form_exit=false;
		}

		private void Textbox_pstandard_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
				Textbox_pnstandard.Focus();
			else if((int)e.KeyCode==229)
				return;
			else
			form_exit=false;
		}

		private void Textbox_pnstandard_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
				Textbox_punit.Focus();
			else if((int)e.KeyCode==229)
				return;
			else
				form_exit=false;
		}

		/// <summary>
		/// Wired to KeyUp. Down moves focus into the suggestion list so it can be browsed with the
		/// arrow keys.
		/// </summary>
		private void Textbox_p_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
				Textbox_pname.Focus();
			else if(e.KeyCode==Keys.Down)
				listb.Focus();
			else if((int)e.KeyCode==229)
				return;
			else
				form_exit=false;
		}

		private void INPUTPRODUCT_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When Dbconn.message is true the form closes without asking.
			if(!Dbconn.message)
			{
				if(!form_exit)
				{
					if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)!=DialogResult.Yes)
					{
						// Answering anything but Yes keeps the form open.
						e.Cancel=true;
					}
				}
			}
		}
		private void clear()
		{
			try
			{
				// Returns the form to new-product mode, so the next save passes -1 again.
				num=-1;
				product__num="";
				// In spec-add mode code, name, prices and right stock are kept, so the next entry
				// differs only in specs and the fields below.
				if(!koo)
				{
					Textbox_p_num.Text="";
					Textbox_pname.Text="";
					Textbox_pstock_price.Text="0";
					Textbox_psale_price.Text="0";
					Textbox_pretail_price.Text="0";
					Textbox_pright_unit.Text="0";
				}

				Textbox_pstandard.Text="";
				Textbox_pnstandard.Text="";
				Textbox_info.Text="";
				Textbox_margin.Text="0";
				Textbox_visual.Text="";
				Checkbox_nshow.Checked=false;
				Checkbox_new.Checked=false;
				Textbox_bacode.Text="";
				listb.Visible=false;

				if(Combobox_prate_option.Items.Count!=0)
					Combobox_prate_option.SelectedIndex=0;

				if(comboBox_status.Items.Count!=0)
					comboBox_status.SelectedIndex=0;

				if(comboBox_category.Items.Count!=0)
					comboBox_category.SelectedIndex=0;

				if(comboBox_tcategory.Items.Count!=0)
					comboBox_tcategory.SelectedIndex=0;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			block_up=true;
			if(!koo)
				Textbox_bacode.Focus();
			else
				Textbox_pstandard.Focus();
		}

		/// <summary>
		/// Shared by the save-and-add button, the spec-add button and Ctrl+N. Fields are checked as
		/// in Button_input_Click, but the form stays open and is cleared after a save.
		/// </summary>
		private void Button_addinput_Click(object sender, System.EventArgs e)
		{
			try
			{			
				if(Textbox_pstock_price.Text.Trim()=="" || Check_int(decom(Textbox_pstock_price.Text))==false)
				{
					Textbox_pstock_price.Text="0";
				}
				if(Textbox_psale_price.Text.Trim()==""  || Check_int(decom(Textbox_psale_price.Text))==false)
				{
					Textbox_psale_price.Text="0";
				}
				if(Textbox_pretail_price.Text.Trim()=="" || Check_int(decom(Textbox_pretail_price.Text))==false)
				{
					Textbox_pretail_price.Text="0";
				}
				if(Textbox_pright_unit.Text.Trim()=="" || Check_int(Textbox_pright_unit.Text)==false)
				{
					Textbox_pright_unit.Text="0";
				}
				if(Textbox_margin.Text.Trim()=="" ||  Check_int(Textbox_margin.Text)==false)
				{
					Textbox_margin.Text="0";
				}
				if(Textbox_visual.Text.Trim()=="" || Check_int(Textbox_visual.Text)==false)
				{
					Textbox_visual.Text="0";
				}

				if(Textbox_p_num.Text.Trim()!="" && Textbox_pname.Text.Trim()!="")
				{
					if(Db_input())
					{			
						// When the owner is named INPUTBASIC, its search is re-run so the new
						// product shows there. Spec-keeping mode is set only for the spec-add
						// button in this branch. Any other owner just clears; a null Owner throws,
						// and the exception is logged.
						if(((Control)Owner).Name=="INPUTBASIC")
						{
							form_exit=true;
							((INPUTBASIC)this.Owner).Button_search_Click(sender,e);
							if(sender is Button && ((Button)sender).Name=="Button_baddinput")
								koo=true;
							this.clear();
						}
						else
						{
							form_exit=true;
							this.clear();
						}
					}
				}
				else
				{
					MessageBox.Show("제품이 입력되지 않았습니다. 다시 한번 입력값을 확인해 주십시요");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Also handles SelectedIndexChanged, so switching tabs moves focus to each tab's first
		/// field. The first tab goes to the specs instead of the barcode once after a spec-add
		/// save.
		/// </summary>
		private void tabControl1_Enter(object sender, System.EventArgs e)
		{
			if(tabControl1.SelectedIndex==0)
			{
				if(koo)
				{
					koo=false;
					Textbox_pstandard.Focus();
				}
				else
					Textbox_bacode.Focus();
			}
			else if(tabControl1.SelectedIndex==1)
				Textbox_pstock_price.Focus();
			else if(tabControl1.SelectedIndex==2)
				Textbox_info.Focus();
		}
		/// <summary>
		/// Formats a number string using DBCONN's decimal count (numm) and rounding mode (pro):
		/// price settings for "price", unit settings for "unit", and 0/0 otherwise. With com true,
		/// thousands separators are added. For example, "1234567" with numm 2 gives "1,234,567.00",
		/// and "1234.5" gives "1,234.50".
		/// </summary>
		public string com(string str,bool com,string type)
		{
			int numm=0;
			int pro=0;

			if(type=="price")
			{
				numm=Dbconn.p_num;
				pro=Dbconn.p_pro;
			}
			else if(type=="unit")
			{
				numm=Dbconn.u_num;
				pro=Dbconn.u_pro;
			}
			// Null, empty and "NaN" are treated as "0".
			if(str==null || str=="" || str=="NaN")
				str="0";
			// Mode 3 is handled as half-up rounding to four decimals.
			if(pro==3)
			{
				pro=1;
				numm=4;
			}

			string strs=str;
			string[]	arrStr=strs.Split('.');
			string stt;

			try
			{
				if(arrStr.Length==1)
				{
					if(com)
					{
						if(numm==0)
							stt=Regex.Replace(arrStr[0],  @"(?<=\d)(?=(\d\d\d)+$)", "," ); 
						else
							stt=Regex.Replace(arrStr[0],  @"(?<=\d)(?=(\d\d\d)+$)", "," ) + ".".PadRight(numm+1,'0');
					}
					else
					{
						if(numm==0)
							stt=arrStr[0];
						else
							stt=arrStr[0]+".".PadRight(numm+1,'0');
					}
				}
				else
				{
					if(arrStr[1].Length<=numm)
					{
						if(com)
							stt=Regex.Replace(arrStr[0],  @"(?<=\d)(?=(\d\d\d)+$)", "," )+"."+arrStr[1].PadRight(numm,'0');
						else
							stt=arrStr[0]+"."+arrStr[1].PadRight(numm,'0');
					}
					else
					{
						// Too many decimals: mode 0 uses Mathup, mode 1 Roundup, mode 2 truncates.
						// With pro 1 and numm 2, "2.345" becomes "2.35".
						if(pro==0)
						{
							str=Mathup(str,numm);
						}
						else if(pro==1)
						{
							str=Roundup(str,numm);
						}
						else if(pro==2)
						{
							if(numm==0)
							{
								str=arrStr[0];
							}
							else
							{
								str=arrStr[0]+"."+arrStr[1].Substring(0,numm);
							}
						}
						
						if(com)
						{
							if(str.Split('.').Length==1)
								stt=Regex.Replace(str,  @"(?<=\d)(?=(\d\d\d)+$)", "," );
							else
								stt=Regex.Replace(str.Split('.')[0],  @"(?<=\d)(?=(\d\d\d)+$)", "," ) + "."+str.Split('.')[1];
						}
						else
						{
							if(str.Split('.').Length==1)
								stt=str;
							else
								stt=str.Split('.')[0]+"."+str.Split('.')[1];
						}
						
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
				
				// Returns the possibly already rounded string without separators.
				return str;
			}
			return stt;
		}
		private string Roundup(string value, int digits)
		{
			decimal result,Value;
			int sign;
			decimal Multiplier;
			decimal Temp;
			string resu;
			try
			{
				// On an unparsable value the input is returned unchanged.
				Value = Convert.ToDecimal(Convert.ToDouble(value));
				sign = Math.Sign(Value);
				Multiplier = Convert.ToDecimal(Math.Pow(10,digits));
				// Half-up rounding on the absolute value, with the sign put back afterwards, so
				// negatives round away from zero. With digits=2, 2.345 gives floor(234.5+0.5)/100
				// = 2.35.
				Temp = Math.Floor(Math.Abs(Value) * Multiplier + 0.5m);
				result=Temp / Multiplier ;
				resu=(sign * result).ToString();
			}
			catch
			{
				resu=value;
			}
			return resu;
		}
		private string Mathup(string value, int digits)
		{
			double result,Value;
			int sign;
			double Multiplier;
			double Temp;
			string resu;
			try
			{
				Value = Convert.ToDouble(value);
				sign = Math.Sign(Value);
				Multiplier = Math.Pow(10,digits);
				// Adds 0.9 before flooring, so a remainder beyond the kept digits rounds up only
				// from 0.1 of a unit. With digits 1, 12.35 gives floor(124.4)=124, so 12.4, while
				// 12.305 gives floor(123.95)=123, so 12.3.
				Temp = Math.Floor(Math.Abs(Value) * Multiplier + 0.9);
				result=Temp / Multiplier ;
				resu=(sign * result).ToString();
			}
			catch
			{
				resu=value;
			}
			return resu;
		}
		private string com_clong(string aa,bool com)
		{
			// Blank input is returned as is. Otherwise the value becomes a whole number: rounded
			// and comma-separated when com is true, or passed through Mathup when com is false.
			if(aa.Trim()=="")
				return aa;
			try
			{
				if(com)
					return Regex.Replace(Roundup(aa,0),  @"(?<=\d)(?=(\d\d\d)+$)", "," );    //반올림
				return Mathup(aa,0);													 //올림
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			return aa;
		}
		public string decom(string str)
		{
			// Strips thousands separators so Check_int and com see plain digits.
			return str.Replace(",","");	
		}

		private void Textbox_punit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter here does not change form_exit.
			if(e.KeyCode==Keys.Enter)
				comboBox_category.Focus();
		}

		private void Textbox_p_num_KeyDown_1(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(((TextBox)sender).ImeMode!=ImeMode.Alpha)
				((TextBox)sender).ImeMode=ImeMode.Alpha;
		}
		private void exception(string ee)
		{
			try
			{
				// Appends a timestamped entry to err.log next to the executable. The whole file is
				// read as an XML DataSet and rewritten, with the "log" table and "list" column
				// created on first use; any failure while logging is ignored.
				DataSet log2=new DataSet();
				if(new FileInfo(Application.StartupPath+"\\err.log").Exists)
					log2.ReadXml(Application.StartupPath+"\\err.log");
				if(!log2.Tables.Contains("log"))
				{
					log2.Tables.Add("log");
				}
				if(!log2.Tables["log"].Columns.Contains("list"))
				{
					log2.Tables["log"].Columns.Add("list");
				}
				DataRow rows=log2.Tables["log"].NewRow();
				rows["list"]=DateTime.Now.ToString()+"\n"+ee;
				log2.Tables["log"].Rows.Add(rows);
				log2.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch
			{
			}
		}
		/// <summary>
		/// Pre-fills code and name. The code change fills the suggestion list, which the first
		/// activation then hides.
		/// </summary>
		public void same_item(string code,string name)
		{
			Textbox_p_num.Text=code;
			Textbox_pname.Text=name;
			focus_move=true;
		}

		private void INPUTPRODUCT_Activated(object sender, System.EventArgs e)
		{
			// first makes this run only on the first activation.
			if(!first)
			{
				first=true;
				if(focus_move)
				{
					listb.Visible=false;
					Textbox_bacode.Focus();
				}
			}
		}

		private void listb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Both branches hide the list and move on to the name box; only a real suggestion, at
			// an index above 0, is copied into the code.
			if(listb.SelectedIndex>0)
			{
				Textbox_p_num.Text=listb.SelectedItem.ToString();
				listb.Visible=false;
				Textbox_pname.Focus();
				return;
			}
			listb.Visible=false;
			Textbox_pname.Focus();
		}
	}
}
