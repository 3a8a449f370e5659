/*
 * Builds or edits one sales (매출) or purchase (매입) tax invoice record and ties the chosen slips to
 * it. After construction a caller may load data with update_fill_data (a stored invoice) or
 * setting_notpublish (a counterparty and period); otherwise the user picks a counterparty through
 * search_office. fill_chit loads candidate slips into dt_chit and Listview_chit in the same row
 * order, checking slips rebuilds the four item lines through chit_to_lines, and line_calc and
 * fill_total derive the amounts. save_tax validates the form, obtains a record number and serial
 * when needed, writes by positional OleDb parameters, then rebinds the slips. The updating flag
 * stops change handlers from firing during programmatic fills, form_exit tracks unsaved edits, and
 * keys of 0 means the record is not stored yet.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// 세금계산서 작성 창(New_tax). type은 "매출" 또는 "매입", amend가 true면 수정세금계산서다.
	/// 거래처를 고르고, 기간 안의 아직 발행하지 않은 전표를 골라 품목 네 줄을 채우거나 직접 적어 저장한다.
	/// 매출은 받는자를 o…에, 매입은 공급자를 mo…에 적는다(자사 쪽은 저장 때 Admin에서 채운다).
	/// 고른 전표는 BuySell.tax_out에 이 계산서 번호가 적힌다. 인쇄는 Print_tax.
	/// </summary>
	public class FORMTAX : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used for every load and save; its open connection also backs the command that save_tax
		/// builds.
		/// </summary>
		private DBCONN Dbconn;
		/// <summary>"매출" 또는 "매입"</summary>
		private string type;
		/// <summary>수정세금계산서로 쓰는지</summary>
		private bool amend;
		/// <summary>New_tax.num. 0은 아직 저장하지 않은 새 계산서.</summary>
		private long keys = 0;
		/// <summary>
		/// Counterparty Office number as text. "0" means none has been chosen, so
		/// Button_search_Click refuses to list slips. search_office compares against it to decide
		/// whether the slip list must be cleared.
		/// </summary>
		private string o_num = "0";
		/// <summary>
		/// Stays empty until save_tax obtains a serial. Once set it is kept on later saves, and
		/// save_tax compares it with the stored value to confirm that the write happened.
		/// </summary>
		private string tax_number = "";
		/// <summary>
		/// write_type and detail_type are not shown in any control. They come from a loaded record
		/// (defaulting to "1") and are written back unchanged.
		/// </summary>
		private string write_type = "1";
		private string detail_type = "1";
		/// <summary>수정세금계산서의 당초 계산서 승인번호와 관리번호</summary>
		private string bfo_issu_seqno = "";
		private string bfo_issu_id = "";
		/// <summary>
		/// Percent rate mirrored by Textbox_tax. Only Textbox_tax_Leave and update_fill_data change
		/// it, and line_calc reads it for every computed tax.
		/// </summary>
		private double tax_rate = 10;
		/// <summary>
		/// Set while code fills controls, so that changed() does not mark the form dirty and
		/// Listview_chit_ItemChecked does not rebuild the lines for each checked item.
		/// </summary>
		private bool updating = false;
		/// <summary>false면 저장하지 않은 변경이 있다.</summary>
		private bool form_exit = true;
		/// <summary>select_tax_infomation의 전표 목록. Listview_chit과 같은 순서다.</summary>
		private DataTable dt_chit;
		/// <summary>품목 네 줄 × [0]월 [1]일 [2]품목 [3]수량 [4]단가 [5]공급가액 [6]세액</summary>
		private TextBox[,] lines = new TextBox[4, 7];
		/// <summary>
		/// Used only to build the generated box names, for example "Textbox_supply_2" for row 2,
		/// column 5.
		/// </summary>
		private static readonly string[] line_names = { "month", "day", "product", "unit", "price", "supply", "tax" };

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Textbox_tax_number;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox Combobox_tax_option;
		private System.Windows.Forms.TextBox Textbox_tax;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox Combobox_pay_type;
		private System.Windows.Forms.GroupBox groupBox_office;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox Textbox_oserial;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox Textbox_onames;
		private System.Windows.Forms.Button Button_office;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox Textbox_oname;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox Textbox_oaddress1;
		private System.Windows.Forms.TextBox Textbox_oaddress2;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox Textbox_ooption1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox Textbox_ooption2;
		private System.Windows.Forms.GroupBox groupBox_chit;
		private System.Windows.Forms.DateTimePicker dateTimePicker_s1;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.DateTimePicker dateTimePicker_s2;
		private System.Windows.Forms.ComboBox Combobox_opt1;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox Combobox_opt2;
		private System.Windows.Forms.Button Button_search;
		private System.Windows.Forms.ListView Listview_chit;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.GroupBox groupBox_lines;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox Textbox_supply_price;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox Textbox_tax_price;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox Textbox_total_price;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox Textbox_memos;
		private System.Windows.Forms.Label Label_mody;
		private System.Windows.Forms.ComboBox Combobox_mody;
		private System.Windows.Forms.Label Label_bfo;
		private System.Windows.Forms.Button Button_print;
		private System.Windows.Forms.Button Button_save;
		private System.Windows.Forms.Button Button_cancel;

		public FORMTAX(DBCONN Dbconn, string type, bool amend)
		{
			// make_lines must follow InitializeComponent because it adds to groupBox_lines. It
			// must also run before any default below raises a handler that reads the lines array.
			InitializeComponent();
			make_lines();
			try
			{
				this.Dbconn = Dbconn;
				this.type = type;
				this.amend = amend;

				// For example, type "매출" without amend gives the title "매출세금계산서 작성".
				this.Text = type + (amend ? "수정세금계산서 작성" : "세금계산서 작성");
				groupBox_office.Text = type == "매출" ? "공급받는자" : "공급자";
				Label_mody.Visible = amend;
				Combobox_mody.Visible = amend;
				Label_bfo.Visible = amend;

				// Setting these defaults raises ValueChanged and SelectedIndexChanged. With
				// updating set, those handlers neither recalculate nor mark the form dirty,
				// although the tax-option handler still enables Textbox_tax for index 0.
				updating = true;
				dateTimePicker1.Value = DateTime.Today;
				dateTimePicker_s1.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
				dateTimePicker_s2.Value = DateTime.Today;
				Combobox_tax_option.SelectedIndex = 0;
				// Pay type index 1 is "청구". The option range from 0 to 2 spans 별도 through 면세, so
				// slips of every VAT kind are listed by default.
				Combobox_pay_type.SelectedIndex = 1;
				Combobox_opt1.SelectedIndex = 0;
				Combobox_opt2.SelectedIndex = 2;
				updating = false;
				// A form that has only received its defaults closes without the unsaved-changes
				// prompt.
				form_exit = true;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.Textbox_tax_number = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.Combobox_tax_option = new System.Windows.Forms.ComboBox();
			this.Textbox_tax = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Combobox_pay_type = new System.Windows.Forms.ComboBox();
			this.groupBox_office = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.Textbox_oserial = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.Textbox_onames = new System.Windows.Forms.TextBox();
			this.Button_office = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.Textbox_oname = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.Textbox_oaddress1 = new System.Windows.Forms.TextBox();
			this.Textbox_oaddress2 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.Textbox_ooption1 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.Textbox_ooption2 = new System.Windows.Forms.TextBox();
			this.groupBox_chit = new System.Windows.Forms.GroupBox();
			this.dateTimePicker_s1 = new System.Windows.Forms.DateTimePicker();
			this.label11 = new System.Windows.Forms.Label();
			this.dateTimePicker_s2 = new System.Windows.Forms.DateTimePicker();
			this.Combobox_opt1 = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.Combobox_opt2 = new System.Windows.Forms.ComboBox();
			this.Button_search = new System.Windows.Forms.Button();
			this.Listview_chit = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.groupBox_lines = new System.Windows.Forms.GroupBox();
			this.label13 = new System.Windows.Forms.Label();
			this.Textbox_supply_price = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.Textbox_tax_price = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.Textbox_total_price = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.Textbox_memos = new System.Windows.Forms.TextBox();
			this.Label_mody = new System.Windows.Forms.Label();
			this.Combobox_mody = new System.Windows.Forms.ComboBox();
			this.Label_bfo = new System.Windows.Forms.Label();
			this.Button_print = new System.Windows.Forms.Button();
			this.Button_save = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.groupBox_office.SuspendLayout();
			this.groupBox_chit.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.Text = "작성일자";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(68, 8);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(104, 21);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.changed);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(184, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.Text = "일련번호";
			// 
			// Textbox_tax_number
			// 
			this.Textbox_tax_number.Location = new System.Drawing.Point(244, 8);
			this.Textbox_tax_number.Name = "Textbox_tax_number";
			this.Textbox_tax_number.ReadOnly = true;
			this.Textbox_tax_number.Size = new System.Drawing.Size(100, 21);
			this.Textbox_tax_number.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(356, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(36, 16);
			this.label3.Text = "구분";
			// 
			// Combobox_tax_option
			// 
			this.Combobox_tax_option.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_tax_option.Items.AddRange(new object[] {
																	 "과세(별도)",
																	 "과세(포함)",
																	 "면세(계산서)",
																	 "영세율"});
			this.Combobox_tax_option.Location = new System.Drawing.Point(396, 8);
			this.Combobox_tax_option.Name = "Combobox_tax_option";
			this.Combobox_tax_option.Size = new System.Drawing.Size(100, 20);
			this.Combobox_tax_option.TabIndex = 1;
			this.Combobox_tax_option.SelectedIndexChanged += new System.EventHandler(this.Combobox_tax_option_SelectedIndexChanged);
			// 
			// Textbox_tax
			// 
			this.Textbox_tax.Location = new System.Drawing.Point(500, 8);
			this.Textbox_tax.Name = "Textbox_tax";
			this.Textbox_tax.Size = new System.Drawing.Size(36, 21);
			this.Textbox_tax.TabIndex = 2;
			this.Textbox_tax.Text = "10";
			this.Textbox_tax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_tax.Leave += new System.EventHandler(this.Textbox_tax_Leave);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(540, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(20, 16);
			this.label4.Text = "%";
			// 
			// Combobox_pay_type
			// 
			this.Combobox_pay_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_pay_type.Items.AddRange(new object[] {
																   "영수",
																   "청구"});
			this.Combobox_pay_type.Location = new System.Drawing.Point(568, 8);
			this.Combobox_pay_type.Name = "Combobox_pay_type";
			this.Combobox_pay_type.Size = new System.Drawing.Size(64, 20);
			this.Combobox_pay_type.TabIndex = 3;
			this.Combobox_pay_type.SelectedIndexChanged += new System.EventHandler(this.changed);
			// 
			// groupBox_office
			// 
			this.groupBox_office.Controls.Add(this.label5);
			this.groupBox_office.Controls.Add(this.Textbox_oserial);
			this.groupBox_office.Controls.Add(this.label6);
			this.groupBox_office.Controls.Add(this.Textbox_onames);
			this.groupBox_office.Controls.Add(this.Button_office);
			this.groupBox_office.Controls.Add(this.label7);
			this.groupBox_office.Controls.Add(this.Textbox_oname);
			this.groupBox_office.Controls.Add(this.label8);
			this.groupBox_office.Controls.Add(this.Textbox_oaddress1);
			this.groupBox_office.Controls.Add(this.Textbox_oaddress2);
			this.groupBox_office.Controls.Add(this.label9);
			this.groupBox_office.Controls.Add(this.Textbox_ooption1);
			this.groupBox_office.Controls.Add(this.label10);
			this.groupBox_office.Controls.Add(this.Textbox_ooption2);
			this.groupBox_office.Location = new System.Drawing.Point(8, 36);
			this.groupBox_office.Name = "groupBox_office";
			this.groupBox_office.Size = new System.Drawing.Size(624, 100);
			this.groupBox_office.TabIndex = 4;
			this.groupBox_office.TabStop = false;
			this.groupBox_office.Text = "공급받는자";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 22);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.Text = "등록번호";
			// 
			// Textbox_oserial
			// 
			this.Textbox_oserial.Location = new System.Drawing.Point(68, 18);
			this.Textbox_oserial.Name = "Textbox_oserial";
			this.Textbox_oserial.Size = new System.Drawing.Size(120, 21);
			this.Textbox_oserial.TabIndex = 0;
			this.Textbox_oserial.TextChanged += new System.EventHandler(this.changed);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(200, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(36, 16);
			this.label6.Text = "상호";
			// 
			// Textbox_onames
			// 
			this.Textbox_onames.Location = new System.Drawing.Point(240, 18);
			this.Textbox_onames.Name = "Textbox_onames";
			this.Textbox_onames.Size = new System.Drawing.Size(176, 21);
			this.Textbox_onames.TabIndex = 1;
			this.Textbox_onames.TextChanged += new System.EventHandler(this.changed);
			this.Textbox_onames.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_onames_KeyUp);
			// 
			// Button_office
			// 
			this.Button_office.Location = new System.Drawing.Point(418, 17);
			this.Button_office.Name = "Button_office";
			this.Button_office.Size = new System.Drawing.Size(24, 23);
			this.Button_office.TabIndex = 2;
			this.Button_office.Text = "…";
			this.Button_office.Click += new System.EventHandler(this.Button_office_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(452, 22);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(36, 16);
			this.label7.Text = "성명";
			// 
			// Textbox_oname
			// 
			this.Textbox_oname.Location = new System.Drawing.Point(492, 18);
			this.Textbox_oname.Name = "Textbox_oname";
			this.Textbox_oname.Size = new System.Drawing.Size(120, 21);
			this.Textbox_oname.TabIndex = 3;
			this.Textbox_oname.TextChanged += new System.EventHandler(this.changed);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.Text = "주소";
			// 
			// Textbox_oaddress1
			// 
			this.Textbox_oaddress1.Location = new System.Drawing.Point(68, 44);
			this.Textbox_oaddress1.Name = "Textbox_oaddress1";
			this.Textbox_oaddress1.Size = new System.Drawing.Size(272, 21);
			this.Textbox_oaddress1.TabIndex = 4;
			this.Textbox_oaddress1.TextChanged += new System.EventHandler(this.changed);
			// 
			// Textbox_oaddress2
			// 
			this.Textbox_oaddress2.Location = new System.Drawing.Point(344, 44);
			this.Textbox_oaddress2.Name = "Textbox_oaddress2";
			this.Textbox_oaddress2.Size = new System.Drawing.Size(268, 21);
			this.Textbox_oaddress2.TabIndex = 5;
			this.Textbox_oaddress2.TextChanged += new System.EventHandler(this.changed);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 74);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 16);
			this.label9.Text = "업태";
			// 
			// Textbox_ooption1
			// 
			this.Textbox_ooption1.Location = new System.Drawing.Point(68, 70);
			this.Textbox_ooption1.Name = "Textbox_ooption1";
			this.Textbox_ooption1.Size = new System.Drawing.Size(200, 21);
			this.Textbox_ooption1.TabIndex = 6;
			this.Textbox_ooption1.TextChanged += new System.EventHandler(this.changed);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(280, 74);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 16);
			this.label10.Text = "종목";
			// 
			// Textbox_ooption2
			// 
			this.Textbox_ooption2.Location = new System.Drawing.Point(344, 70);
			this.Textbox_ooption2.Name = "Textbox_ooption2";
			this.Textbox_ooption2.Size = new System.Drawing.Size(268, 21);
			this.Textbox_ooption2.TabIndex = 7;
			this.Textbox_ooption2.TextChanged += new System.EventHandler(this.changed);
			// 
			// groupBox_chit
			// 
			this.groupBox_chit.Controls.Add(this.dateTimePicker_s1);
			this.groupBox_chit.Controls.Add(this.label11);
			this.groupBox_chit.Controls.Add(this.dateTimePicker_s2);
			this.groupBox_chit.Controls.Add(this.Combobox_opt1);
			this.groupBox_chit.Controls.Add(this.label12);
			this.groupBox_chit.Controls.Add(this.Combobox_opt2);
			this.groupBox_chit.Controls.Add(this.Button_search);
			this.groupBox_chit.Controls.Add(this.Listview_chit);
			this.groupBox_chit.Location = new System.Drawing.Point(8, 140);
			this.groupBox_chit.Name = "groupBox_chit";
			this.groupBox_chit.Size = new System.Drawing.Size(624, 150);
			this.groupBox_chit.TabIndex = 5;
			this.groupBox_chit.TabStop = false;
			this.groupBox_chit.Text = "미발행 전표";
			// 
			// dateTimePicker_s1
			// 
			this.dateTimePicker_s1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker_s1.Location = new System.Drawing.Point(8, 18);
			this.dateTimePicker_s1.Name = "dateTimePicker_s1";
			this.dateTimePicker_s1.Size = new System.Drawing.Size(100, 21);
			this.dateTimePicker_s1.TabIndex = 0;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(110, 22);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(14, 16);
			this.label11.Text = "~";
			// 
			// dateTimePicker_s2
			// 
			this.dateTimePicker_s2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker_s2.Location = new System.Drawing.Point(126, 18);
			this.dateTimePicker_s2.Name = "dateTimePicker_s2";
			this.dateTimePicker_s2.Size = new System.Drawing.Size(100, 21);
			this.dateTimePicker_s2.TabIndex = 1;
			// 
			// Combobox_opt1
			// 
			this.Combobox_opt1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_opt1.Items.AddRange(new object[] {
															   "별도",
															   "포함",
															   "면세"});
			this.Combobox_opt1.Location = new System.Drawing.Point(240, 18);
			this.Combobox_opt1.Name = "Combobox_opt1";
			this.Combobox_opt1.Size = new System.Drawing.Size(60, 20);
			this.Combobox_opt1.TabIndex = 2;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(302, 22);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(14, 16);
			this.label12.Text = "~";
			// 
			// Combobox_opt2
			// 
			this.Combobox_opt2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_opt2.Items.AddRange(new object[] {
															   "별도",
															   "포함",
															   "면세"});
			this.Combobox_opt2.Location = new System.Drawing.Point(318, 18);
			this.Combobox_opt2.Name = "Combobox_opt2";
			this.Combobox_opt2.Size = new System.Drawing.Size(60, 20);
			this.Combobox_opt2.TabIndex = 3;
			// 
			// Button_search
			// 
			this.Button_search.Location = new System.Drawing.Point(388, 17);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(72, 23);
			this.Button_search.TabIndex = 4;
			this.Button_search.Text = "전표조회";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Listview_chit
			// 
			this.Listview_chit.CheckBoxes = true;
			this.Listview_chit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.columnHeader2,
																							this.columnHeader3,
																							this.columnHeader4,
																							this.columnHeader5,
																							this.columnHeader6});
			this.Listview_chit.FullRowSelect = true;
			this.Listview_chit.GridLines = true;
			this.Listview_chit.Location = new System.Drawing.Point(8, 44);
			this.Listview_chit.Name = "Listview_chit";
			this.Listview_chit.Size = new System.Drawing.Size(608, 98);
			this.Listview_chit.TabIndex = 5;
			this.Listview_chit.View = System.Windows.Forms.View.Details;
			this.Listview_chit.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Listview_chit_ItemChecked);
			this.columnHeader1.Text = "일자";
			this.columnHeader1.Width = 90;
			this.columnHeader2.Text = "품목";
			this.columnHeader2.Width = 190;
			this.columnHeader3.Text = "품목수";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader3.Width = 50;
			this.columnHeader4.Text = "공급가액";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 90;
			this.columnHeader5.Text = "세액";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 80;
			this.columnHeader6.Text = "합계";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader6.Width = 90;
			// 
			// groupBox_lines
			// 
			this.groupBox_lines.Location = new System.Drawing.Point(8, 294);
			this.groupBox_lines.Name = "groupBox_lines";
			this.groupBox_lines.Size = new System.Drawing.Size(624, 140);
			this.groupBox_lines.TabIndex = 6;
			this.groupBox_lines.TabStop = false;
			this.groupBox_lines.Text = "품목";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 446);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(56, 16);
			this.label13.Text = "공급가액";
			// 
			// Textbox_supply_price
			// 
			this.Textbox_supply_price.Location = new System.Drawing.Point(68, 442);
			this.Textbox_supply_price.Name = "Textbox_supply_price";
			this.Textbox_supply_price.ReadOnly = true;
			this.Textbox_supply_price.Size = new System.Drawing.Size(120, 21);
			this.Textbox_supply_price.TabStop = false;
			this.Textbox_supply_price.Text = "0";
			this.Textbox_supply_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(200, 446);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(36, 16);
			this.label14.Text = "세액";
			// 
			// Textbox_tax_price
			// 
			this.Textbox_tax_price.Location = new System.Drawing.Point(240, 442);
			this.Textbox_tax_price.Name = "Textbox_tax_price";
			this.Textbox_tax_price.ReadOnly = true;
			this.Textbox_tax_price.Size = new System.Drawing.Size(120, 21);
			this.Textbox_tax_price.TabStop = false;
			this.Textbox_tax_price.Text = "0";
			this.Textbox_tax_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(376, 446);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(56, 16);
			this.label15.Text = "합계금액";
			// 
			// Textbox_total_price
			// 
			this.Textbox_total_price.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold);
			this.Textbox_total_price.Location = new System.Drawing.Point(436, 442);
			this.Textbox_total_price.Name = "Textbox_total_price";
			this.Textbox_total_price.ReadOnly = true;
			this.Textbox_total_price.Size = new System.Drawing.Size(140, 21);
			this.Textbox_total_price.TabStop = false;
			this.Textbox_total_price.Text = "0";
			this.Textbox_total_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 474);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 16);
			this.label16.Text = "비고";
			// 
			// Textbox_memos
			// 
			this.Textbox_memos.Location = new System.Drawing.Point(68, 470);
			this.Textbox_memos.MaxLength = 150;
			this.Textbox_memos.Name = "Textbox_memos";
			this.Textbox_memos.Size = new System.Drawing.Size(564, 21);
			this.Textbox_memos.TabIndex = 7;
			this.Textbox_memos.TextChanged += new System.EventHandler(this.changed);
			// 
			// Label_mody
			// 
			this.Label_mody.Location = new System.Drawing.Point(8, 502);
			this.Label_mody.Name = "Label_mody";
			this.Label_mody.Size = new System.Drawing.Size(56, 16);
			this.Label_mody.Text = "수정사유";
			// 
			// Combobox_mody
			// 
			this.Combobox_mody.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_mody.Items.AddRange(new object[] {
															   "01 기재사항 착오·정정",
															   "02 공급가액 변동",
															   "03 환입",
															   "04 계약의 해제",
															   "05 내국신용장 사후개설",
															   "06 착오에 의한 이중발급"});
			this.Combobox_mody.Location = new System.Drawing.Point(68, 498);
			this.Combobox_mody.Name = "Combobox_mody";
			this.Combobox_mody.Size = new System.Drawing.Size(176, 20);
			this.Combobox_mody.TabIndex = 8;
			this.Combobox_mody.SelectedIndexChanged += new System.EventHandler(this.changed);
			// 
			// Label_bfo
			// 
			this.Label_bfo.Location = new System.Drawing.Point(256, 502);
			this.Label_bfo.Name = "Label_bfo";
			this.Label_bfo.Size = new System.Drawing.Size(376, 16);
			this.Label_bfo.Text = "당초 승인번호 :";
			// 
			// Button_print
			// 
			this.Button_print.Location = new System.Drawing.Point(8, 530);
			this.Button_print.Name = "Button_print";
			this.Button_print.Size = new System.Drawing.Size(84, 24);
			this.Button_print.TabIndex = 9;
			this.Button_print.Text = "인쇄(&P)";
			this.Button_print.Click += new System.EventHandler(this.Button_print_Click);
			// 
			// Button_save
			// 
			this.Button_save.Location = new System.Drawing.Point(456, 530);
			this.Button_save.Name = "Button_save";
			this.Button_save.Size = new System.Drawing.Size(84, 24);
			this.Button_save.TabIndex = 10;
			this.Button_save.Text = "저장(&S)";
			this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.Location = new System.Drawing.Point(548, 530);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Size = new System.Drawing.Size(84, 24);
			this.Button_cancel.TabIndex = 11;
			this.Button_cancel.Text = "닫기";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// FORMTAX
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(640, 562);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Textbox_tax_number);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.Combobox_tax_option);
			this.Controls.Add(this.Textbox_tax);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.Combobox_pay_type);
			this.Controls.Add(this.groupBox_office);
			this.Controls.Add(this.groupBox_chit);
			this.Controls.Add(this.groupBox_lines);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.Textbox_supply_price);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.Textbox_tax_price);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.Textbox_total_price);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.Textbox_memos);
			this.Controls.Add(this.Label_mody);
			this.Controls.Add(this.Combobox_mody);
			this.Controls.Add(this.Label_bfo);
			this.Controls.Add(this.Button_print);
			this.Controls.Add(this.Button_save);
			this.Controls.Add(this.Button_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FORMTAX";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "세금계산서 작성";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FORMTAX_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FORMTAX_KeyDown);
			this.groupBox_office.ResumeLayout(false);
			this.groupBox_chit.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>품목 네 줄의 머리글과 칸(월, 일, 품목, 수량, 단가, 공급가액, 세액)을 groupBox_lines에 놓는다.</summary>
		private void make_lines()
		{
			string[] heads = { "월", "일", "품목", "수량", "단가", "공급가액", "세액" };
			// lefts and widths are per column. Every box in column c shares that column's x
			// position and width with the header label above it.
			int[] lefts = { 8, 44, 80, 300, 364, 444, 534 };
			int[] widths = { 34, 34, 218, 62, 78, 88, 82 };
			for (int c = 0; c < 7; c++)
			{
				Label head = new Label();
				head.Location = new Point(lefts[c], 18);
				head.Size = new Size(widths[c], 16);
				head.Text = heads[c];
				head.TextAlign = ContentAlignment.MiddleCenter;
				groupBox_lines.Controls.Add(head);
				for (int r = 0; r < 4; r++)
				{
					TextBox box = new TextBox();
					box.Name = "Textbox_" + line_names[c] + "_" + r;
					// Rows sit 25 pixels apart below the header, so row 3 lands at y = 36 + 75 =
					// 111.
					box.Location = new Point(lefts[c], 36 + r * 25);
					box.Size = new Size(widths[c], 21);
					// Tab order runs across a row before moving down. Row 1, column 0 gets 1·7 + 0
					// = 7.
					box.TabIndex = r * 7 + c;
					// The row index stored in Tag lets line_Leave recalculate only that row.
					box.Tag = r;
					if (c != 2) box.TextAlign = HorizontalAlignment.Right;
					if (c == 0 || c == 1) box.MaxLength = 2;
					box.TextChanged += new EventHandler(this.changed);
					// Only the quantity, price, supply and tax columns (c ≥ 3) trigger a
					// recalculation when focus leaves them.
					if (c >= 3) box.Leave += new EventHandler(this.line_Leave);
					groupBox_lines.Controls.Add(box);
					lines[r, c] = box;
				}
			}
		}

		#region 불러오기
		/// <summary>
		/// 저장된 계산서(New_tax.num)를 불러온다. 수정세금계산서 창(amend)에서 amended가 false면 num은 당초 계산서이고,
		/// 그 내용으로 새 수정세금계산서를 쓴다(승인번호·관리번호를 당초 것으로 적고, 번호는 새로 받는다).
		/// 그 밖에는 num 계산서 자체를 고친다.
		/// </summary>
		public void update_fill_data(string num, bool amended)
		{
			try
			{
				// When no record matches, the method returns before updating or form_exit is
				// touched, so the form is left as it was.
				DataTable dt = Dbconn.Db_tax_load(Convert.ToInt32(num));
				if (dt.Rows.Count == 0)
					return;
				DataRow r = dt.Rows[0];
				updating = true;

				// col returns "" for absent or null columns, so a missing date keeps the picker's
				// current value.
				if (col(r, "pdate") != "") dateTimePicker1.Value = Convert.ToDateTime(col(r, "pdate"));
				o_num = col(r, "o_num") == "" ? "0" : col(r, "o_num");
				// The prefix picks which side's columns fill the counterparty boxes, for example
				// "oserial" for 매출 and "moserial" for 매입.
				string p = type == "매출" ? "o" : "mo";
				Textbox_oserial.Text = col(r, p + "serial");
				Textbox_onames.Text = col(r, p + "names");
				Textbox_oname.Text = col(r, p + "name");
				Textbox_oaddress1.Text = col(r, p + "address1");
				Textbox_oaddress2.Text = col(r, p + "address2");
				Textbox_ooption1.Text = col(r, p + "option1");
				Textbox_ooption2.Text = col(r, p + "option2");

				// Stored pay_type "1" selects 영수. Any other value, including empty, selects 청구.
				Combobox_pay_type.SelectedIndex = col(r, "pay_type") == "1" ? 0 : 1;
				// Stored options are 1-based. "2" selects index 1 (과세(포함)), and an empty or
				// out-of-range value falls back to index 0.
				Combobox_tax_option.SelectedIndex = index(col(r, "tax_option"), 4);
				if (check_num(col(r, "tax")) && col(r, "tax") != "")
				{
					tax_rate = Convert.ToDouble(col(r, "tax"));
					Textbox_tax.Text = col(r, "tax");
				}
				if (col(r, "search_date1") != "") dateTimePicker_s1.Value = Convert.ToDateTime(col(r, "search_date1"));
				if (col(r, "search_date2") != "") dateTimePicker_s2.Value = Convert.ToDateTime(col(r, "search_date2"));
				Combobox_opt1.SelectedIndex = index(col(r, "search_option1"), 3);
				Combobox_opt2.SelectedIndex = index(col(r, "search_option2"), 3);
				if (col(r, "write_type") != "") write_type = col(r, "write_type");
				if (col(r, "detail_type") != "") detail_type = col(r, "detail_type");
				Textbox_memos.Text = col(r, "memos");

				for (int i = 0; i < 4; i++)
				{
					lines[i, 0].Text = col(r, "month_" + i);
					lines[i, 1].Text = col(r, "day_" + i);
					lines[i, 2].Text = col(r, "product_" + i);
					// Blank quantity or price stays blank instead of being formatted.
					lines[i, 3].Text = col(r, "unit_" + i) == "" ? "" : Dbconn.com(col(r, "unit_" + i), true, "unit");
					lines[i, 4].Text = col(r, "price_" + i) == "" ? "" : Dbconn.com(col(r, "price_" + i), true, "price");
					lines[i, 5].Text = Dbconn.com_clong(col(r, "supply_" + i), true);
					lines[i, 6].Text = Dbconn.com_clong(col(r, "tax_" + i), true);
				}

				// Opening an original invoice in amend mode: keys 0 makes save_tax insert a new
				// record with a fresh serial, and the original's issu_seqno and issu_id become
				// this invoice's bfo_ values.
				if (amend && !amended)
				{
					keys = 0;
					tax_number = "";
					bfo_issu_seqno = col(r, "issu_seqno");
					bfo_issu_id = col(r, "issu_id");
				}
				else
				{
					keys = Convert.ToInt64(num);
					tax_number = col(r, "tax_number");
					bfo_issu_seqno = col(r, "bfo_issu_seqno");
					bfo_issu_id = col(r, "bfo_issu_id");
					// Selects the reason whose text starts with the stored code, so "03" selects
					// "03 환입". An empty code leaves no reason selected.
					for (int i = 0; i < Combobox_mody.Items.Count; i++)
					{
						if (col(r, "MODY_CODE") != "" && Combobox_mody.Items[i].ToString().StartsWith(col(r, "MODY_CODE")))
							Combobox_mody.SelectedIndex = i;
					}
				}
				Textbox_tax_number.Text = tax_number;
				Label_bfo.Text = "당초 승인번호 : " + bfo_issu_seqno;

				// 이 계산서에 묶인 전표를 체크된 채로 보인다.
				if (keys != 0 && o_num != "0")
					fill_chit();
				// Totals are recomputed from the four lines rather than read from the stored
				// totals.
				fill_total();
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			// Reached after an exception as well, so the form never stays in the suppressed state.
			updating = false;
			form_exit = true;
		}

		/// <summary>
		/// 미발행 매출리스트에서: 거래처 o_num의 start~end 사이 아직 발행하지 않은 전표를 모두 골라 품목 줄을 채운다.
		/// 작성일자는 기간의 끝날이다.
		/// </summary>
		public void setting_notpublish(string o_num, DateTime start, DateTime end)
		{
			try
			{
				updating = true;
				// load_office sets o_num, which the following fill_chit call queries.
				load_office(o_num);
				dateTimePicker1.Value = end;
				dateTimePicker_s1.Value = start;
				dateTimePicker_s2.Value = end;
				Combobox_opt1.SelectedIndex = 0;
				// The range 별도 to 면세 includes slips of every VAT kind.
				Combobox_opt2.SelectedIndex = 2;
				fill_chit();
				foreach (ListViewItem item in Listview_chit.Items)
				{
					// Items are checked while updating is still true, so ItemChecked does not
					// rebuild the lines once per item. A single chit_to_lines call follows.
					item.Checked = true;
				}
				updating = false;
				chit_to_lines();
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			updating = false;
		}

		/// <summary>저장된 1부터의 번호를 콤보 순번으로. 틀리면 0.</summary>
		private int index(string value, int count)
		{
			if (value != "" && check_num(value))
			{
				int i = Convert.ToInt32(Convert.ToDouble(value)) - 1;
				if (i >= 0 && i < count) return i;
			}
			return 0;
		}

		/// <summary>열이 없거나 비었으면 "".</summary>
		private string col(DataRow r, string name)
		{
			if (!r.Table.Columns.Contains(name) || r[name] == DBNull.Value)
				return "";
			return r[name].ToString();
		}
		#endregion

		#region 거래처·전표
		private void Button_office_Click(object sender, System.EventArgs e)
		{
			search_office(Textbox_onames.Text);
		}

		private void Textbox_onames_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Enter)
				search_office(Textbox_onames.Text);
		}

		/// <summary>매출은 매출처, 매입은 매입처에서 고른다. 거래처가 바뀌면 전표 목록을 비운다.</summary>
		private void search_office(string keyword)
		{
			try
			{
				// The search kind is "거래처" followed by type, so sales and purchase invoices search
				// different counterparty lists.
				using (MULTISEARCH multi = new MULTISEARCH("거래처" + type, keyword, Dbconn))
				{
					multi.ShowDialog(this);
					if (multi.DialogResult == DialogResult.OK && multi.select_num != "")
					{
						// The slip list is cleared only when the counterparty actually changes.
						// The item lines are not cleared here.
						if (multi.select_num != o_num)
						{
							updating = true;
							Listview_chit.Items.Clear();
							dt_chit = null;
							updating = false;
						}
						load_office(multi.select_num);
						form_exit = false;
					}
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>거래처(Office)의 등록번호, 상호(법인명이 있으면 그것), 대표자, 주소, 업태, 종목을 칸에 넣는다.</summary>
		private void load_office(string num)
		{
			string[] data = Dbconn.Db_office_load(Convert.ToInt32(num));
			// o_num is assigned before the boxes are filled, so a later fill_chit queries the
			// newly chosen counterparty.
			o_num = num;
			Textbox_oserial.Text = data[6];
			// The name box takes data[25] when it holds non-blank text, and data[1] otherwise.
			Textbox_onames.Text = data[25] != null && data[25].Trim() != "" ? data[25] : data[1];
			Textbox_oname.Text = data[4];
			Textbox_oaddress1.Text = data[11];
			Textbox_oaddress2.Text = data[12];
			Textbox_ooption1.Text = data[14];
			Textbox_ooption2.Text = data[15];
		}

		private void Button_search_Click(object sender, System.EventArgs e)
		{
			if (o_num == "0")
			{
				MessageBox.Show("거래처를 먼저 선택해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			fill_chit();
		}

		/// <summary>
		/// 거래처의 기간·부가세구분 안 전표 가운데 아직 발행하지 않은 것과 이 계산서에 묶인 것을 보인다.
		/// 이 계산서에 묶인 전표는 체크된다.
		/// </summary>
		private void fill_chit()
		{
			// The caller's updating value is restored afterwards. When update_fill_data calls
			// this, updating stays true until that method ends.
			bool was = updating;
			try
			{
				updating = true;
				// keys is passed along so that slips already bound to this invoice are listed
				// together with unissued ones.
				dt_chit = Dbconn.select_tax_infomation(o_num, dateTimePicker_s1.Value, dateTimePicker_s2.Value,
					Combobox_opt1.SelectedIndex, Combobox_opt2.SelectedIndex, keys, type);
				Listview_chit.Items.Clear();
				for (int i = 0; i < dt_chit.Rows.Count; i++)
				{
					DataRow row = dt_chit.Rows[i];
					ListViewItem item = new ListViewItem(row["date"].ToString());
					item.SubItems.Add((row["pname"].ToString() + " " + row["pstandard"].ToString()).Trim());
					item.SubItems.Add(row["count"].ToString());
					item.SubItems.Add(Dbconn.com_clong(row["s_price"].ToString(), true));
					item.SubItems.Add(Dbconn.com_clong(row["a_price"].ToString(), true));
					item.SubItems.Add(Dbconn.com_clong(row["t_price"].ToString(), true));
					// Tag holds the slip number that save_tax later passes to update_tax_out.
					item.Tag = row["num"].ToString();
					// For a new invoice (keys 0) no item starts checked.
					item.Checked = keys != 0 && row["check"].ToString() == keys.ToString();
					Listview_chit.Items.Add(item);
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			updating = was;
		}

		private void Listview_chit_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			// Only a check made by the user rebuilds the lines. Programmatic checks happen under
			// updating.
			if (!updating)
				chit_to_lines();
		}

		/// <summary>
		/// 체크한 전표로 품목 네 줄을 다시 채운다. 네 장까지는 한 줄에 한 장, 그보다 많으면 셋째 줄까지 한 장씩,
		/// 넷째 줄에 나머지를 "외 N건"으로 합친다. 줄의 월·일은 전표 일자, 품목은 전표의 첫 상품(품목이 더 있으면 "외 N").
		/// </summary>
		private void chit_to_lines()
		{
			try
			{
				ArrayList rows = new ArrayList();
				// The list index is used as the dt_chit row index. This relies on fill_chit adding
				// one item per row in order.
				for (int i = 0; i < Listview_chit.Items.Count; i++)
				{
					if (Listview_chit.Items[i].Checked)
						rows.Add(dt_chit.Rows[i]);
				}
				// All 28 boxes are cleared first, so quantities and prices typed earlier are lost
				// whenever the checks change.
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 7; c++)
						lines[r, c].Text = "";
				}
				long rest_supply = 0, rest_tax = 0;
				for (int i = 0; i < rows.Count; i++)
				{
					DataRow row = (DataRow)rows[i];
					string date = row["date"].ToString();
					if (i < 3 || rows.Count == 4)
					{
						// Month and day are read from character positions 5–6 and 8–9 of the
						// slip's date text.
						lines[i, 0].Text = date.Substring(5, 2);
						lines[i, 1].Text = date.Substring(8, 2);
						string product = row["pname"].ToString();
						// A slip with count 3 shows as "pname 외 2".
						if (Dbconn.ConvertInt64(row["count"].ToString()) > 1)
							product += " 외 " + (Dbconn.ConvertInt64(row["count"].ToString()) - 1);
						lines[i, 2].Text = product;
						// Supply comes from s_price and tax from a_price. Quantity and price stay
						// blank for slip-built lines.
						lines[i, 5].Text = Dbconn.com_clong(row["s_price"].ToString(), true);
						lines[i, 6].Text = Dbconn.com_clong(row["a_price"].ToString(), true);
					}
					else
					{
						rest_supply += Dbconn.ConvertInt64(row["s_price"].ToString());
						rest_tax += Dbconn.ConvertInt64(row["a_price"].ToString());
						lines[3, 0].Text = date.Substring(5, 2);
						lines[3, 1].Text = date.Substring(8, 2);
						lines[3, 2].Text = "외 " + (rows.Count - 3) + "건";
						lines[3, 5].Text = Dbconn.com_clong(rest_supply.ToString(), true);
						lines[3, 6].Text = Dbconn.com_clong(rest_tax.ToString(), true);
					}
				}
				fill_total();
				form_exit = false;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}
		#endregion

		#region 금액
		/// <summary>수량과 단가가 있는 줄은 공급가액과 세액을 다시 셈하고, 금액 칸은 다시 쉼표를 찍는다.</summary>
		private void line_Leave(object sender, System.EventArgs e)
		{
			int r = (int)((TextBox)sender).Tag;
			line_calc(r);
			fill_total();
		}

		/// <summary>
		/// 한 줄: 수량×단가가 있으면 그 금액을 과세(별도)는 세율만큼 더하고, 과세(포함)는 나누고, 면세·영세율은 세액 0으로.
		/// 수량·단가가 없으면 적힌 공급가액은 두고, 세액이 비었거나 구분·세율을 바꿀 때만 세액을 셈한다(면세·영세율은 0).
		/// </summary>
		private void line_calc(int r)
		{
			try
			{
				// Values pass through Dbconn.decom before check_num, which accepts only digits and
				// one dot.
				string unit = Dbconn.decom(lines[r, 3].Text.Trim());
				string price = Dbconn.decom(lines[r, 4].Text.Trim());
				string supply = Dbconn.decom(lines[r, 5].Text.Trim());
				int option = Combobox_tax_option.SelectedIndex;
				double s, t;
				// check_num rejects a minus sign, so a negative quantity or price falls through to
				// the typed-supply branch.
				if (unit != "" && price != "" && check_num(unit) && check_num(price))
				{
					double amount = Convert.ToDouble(unit) * Convert.ToDouble(price);
					s = amount;
					t = 0;
					// For 과세(별도) at 10%, amount 10000 gives tax 1000 and supply 10000. For 과세(포함),
					// amount 11000 gives supply 11000 / 1.1 (about 10000) and tax equal to the
					// remainder. 면세 and 영세율 keep tax 0.
					if (option == 0)
						t = amount * tax_rate / 100;
					else if (option == 1)
					{
						s = amount / ((tax_rate / 100) + 1);
						t = amount - s;
					}
					lines[r, 3].Text = Dbconn.com(unit, true, "unit");
					lines[r, 4].Text = Dbconn.com(price, true, "price");
				}
				else if (supply != "" && check_num(supply.TrimStart('-')))
				{
					s = Convert.ToDouble(supply);
					string tax = Dbconn.decom(lines[r, 6].Text.Trim());
					// Options 2 and 3 (면세, 영세율) always force tax to 0.
					if (option >= 2)
						t = 0;
					else if (recalculating || tax == "" || !check_num(tax.TrimStart('-')))
						t = s * tax_rate / 100;
					else
						t = Convert.ToDouble(tax);
				}
				else
				{
					// A row with neither quantity×price nor a supply figure is left exactly as
					// typed.
					return;
				}
				// The results are doubles, so any fraction from 과세(포함) is handed to com_clong for
				// display.
				lines[r, 5].Text = Dbconn.com_clong(s.ToString(), true);
				lines[r, 6].Text = Dbconn.com_clong(t.ToString(), true);
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>구분·세율을 바꿀 때만 true: 직접 적은 줄의 세액도 공급가액에서 다시 셈한다.</summary>
		private bool recalculating = false;

		private void recalc_lines()
		{
			// The flag makes line_calc overwrite typed tax values as well, so a rate or option
			// change applies to every row. It is cleared before the totals are refreshed.
			recalculating = true;
			for (int r = 0; r < 4; r++)
				line_calc(r);
			recalculating = false;
			fill_total();
		}

		/// <summary>네 줄의 공급가액·세액을 더해 합계 칸에 넣는다.</summary>
		private void fill_total()
		{
			long supply = 0, tax = 0;
			for (int r = 0; r < 4; r++)
			{
				supply += Dbconn.ConvertInt64(Dbconn.decom(lines[r, 5].Text.Trim()));
				tax += Dbconn.ConvertInt64(Dbconn.decom(lines[r, 6].Text.Trim()));
			}
			Textbox_supply_price.Text = Dbconn.com_clong(supply.ToString(), true);
			Textbox_tax_price.Text = Dbconn.com_clong(tax.ToString(), true);
			Textbox_total_price.Text = Dbconn.com_clong((supply + tax).ToString(), true);
		}

		private void Combobox_tax_option_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The rate box is enabled only for the two 과세 options (indexes 0 and 1).
			Textbox_tax.Enabled = Combobox_tax_option.SelectedIndex <= 1;
			// While loading, only the enabled state changes. Lines and the dirty flag are left
			// alone.
			if (!updating)
			{
				recalc_lines();
				form_exit = false;
			}
		}

		private void Textbox_tax_Leave(object sender, System.EventArgs e)
		{
			// A blank or invalid entry restores the previous rate. Leaving the box with the same
			// rate changes nothing and does not mark the form dirty.
			if (Textbox_tax.Text != "" && check_num(Textbox_tax.Text))
			{
				if (tax_rate != Convert.ToDouble(Textbox_tax.Text))
				{
					tax_rate = Convert.ToDouble(Textbox_tax.Text);
					recalc_lines();
					form_exit = false;
				}
			}
			else
			{
				Textbox_tax.Text = tax_rate.ToString();
			}
		}

		/// <summary>숫자(소수점 하나까지)만이면 true.</summary>
		private bool check_num(string str)
		{
			// "" gives true, "1.5" gives true, "1.2.3" gives false and "-5" gives false. This is
			// why callers strip a leading '-' first.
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

		#region 저장
		/// <summary>
		/// 저장 규칙(어기면 알리고 저장하지 않는다): 이미 전송한 계산서는 고칠 수 없다(tax_send_check). 상대의 상호와
		/// 등록번호가 있어야 한다. 품목이 적힌 줄이 하나는 있어야 하고, 금액 칸은 숫자여야 한다. 면세·영세율은 세액이 0이어야
		/// 한다. 수정세금계산서는 수정사유를 골라야 한다.
		/// 새 계산서는 Db_tax_num_input으로 번호(New_tax.num)를, Db_tax_serial로 일련번호를 받고, 매출은 Db_tax_save,
		/// 매입은 Db_tax_buy_save로 적는다. 체크한 전표는 이 번호로, 체크를 푼 전표는 0(미발행)으로 돌린다.
		/// </summary>
		private bool save_tax()
		{
			string who = type == "매출" ? "공급받는자" : "공급자";
			// Only a stored invoice can have been sent, so new invoices skip this check.
			if (keys != 0 && Dbconn.tax_send_check(keys.ToString()))
			{
				MessageBox.Show("이미 전송된 세금계산서는 고칠 수 없습니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (Textbox_onames.Text.Trim() == "")
			{
				MessageBox.Show(who + "의 상호를 입력해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Textbox_onames.Focus();
				return false;
			}
			if (Textbox_oserial.Text.Trim() == "")
			{
				MessageBox.Show(who + "의 등록번호를 입력해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Textbox_oserial.Focus();
				return false;
			}
			bool any = false;
			for (int r = 0; r < 4; r++)
			{
				if (lines[r, 2].Text.Trim() != "")
					any = true;
				for (int c = 3; c < 7; c++)
				{
					// Empty cells pass because check_num accepts "". A leading minus is removed,
					// so negative amounts are allowed.
					string v = Dbconn.decom(lines[r, c].Text.Trim()).TrimStart('-');
					if (!check_num(v))
					{
						MessageBox.Show("금액과 수량은 숫자로 입력해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
						lines[r, c].Focus();
						return false;
					}
				}
			}
			if (!any)
			{
				MessageBox.Show("품목을 입력해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				lines[0, 2].Focus();
				return false;
			}
			// Totals are refreshed first so that typed tax values are included in the zero-tax
			// check.
			fill_total();
			if (Combobox_tax_option.SelectedIndex >= 2 && Dbconn.ConvertInt64(Dbconn.decom(Textbox_tax_price.Text)) != 0)
			{
				MessageBox.Show("면세·영세율 세금계산서는 세액이 0이어야 합니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (amend && Combobox_mody.SelectedIndex == -1)
			{
				MessageBox.Show("수정사유를 선택해 주세요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Combobox_mody.Focus();
				return false;
			}

			try
			{
				// atype is 1 for 매입 and 2 for 매출. It is passed to both the number and the serial
				// requests.
				int atype = type == "매입" ? 1 : 2;
				// The "u" format starts with "yyyy-MM-dd", so the first ten characters are the
				// issue date. Its first eight characters (year and month with their dashes) prefix
				// the serial.
				string pdate = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				if (keys == 0)
				{
					// A returned 0 is treated as failure, and nothing is written.
					keys = Dbconn.Db_tax_num_input(atype);
					if (keys == 0)
					{
						MessageBox.Show("저장하지 못했습니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
				if (tax_number == "")
				{
					tax_number = Dbconn.Db_tax_serial(pdate.Substring(0, 8), atype.ToString());
					// When the returned serial is not 12 characters long, the eight-character
					// prefix plus "0001" is used, which is 12 characters.
					if (tax_number.Length != 12)
						tax_number = pdate.Substring(0, 8) + "0001";
				}

				// Db_tax_save/Db_tax_buy_save의 자리표 순서대로 넣는다(이름이 아니라 순서로 묶인다).
				string p = type == "매출" ? "@o" : "@mo";
				// Only the "@o"/"@mo" prefix differs between sales and purchase. Adding, removing
				// or reordering a parameter requires the same change to the placeholder order in
				// the save methods.
				OleDbCommand comm2 = new OleDbCommand("", Dbconn.Oledbconn);
				comm2.Parameters.Add("@pdate", pdate);
				comm2.Parameters.Add("@tax_number", tax_number);
				comm2.Parameters.Add("@write_type", write_type);
				// Combo indexes are stored 1-based, matching how index() maps them back on load.
				comm2.Parameters.Add("@pay_type", (Combobox_pay_type.SelectedIndex + 1).ToString());
				comm2.Parameters.Add("@search_date1", dateTimePicker_s1.Value.ToString("u").Substring(0, 10));
				comm2.Parameters.Add("@search_date2", dateTimePicker_s2.Value.ToString("u").Substring(0, 10));
				comm2.Parameters.Add("@search_option1", (Combobox_opt1.SelectedIndex + 1).ToString());
				comm2.Parameters.Add("@search_option2", (Combobox_opt2.SelectedIndex + 1).ToString());
				comm2.Parameters.Add("@o_num", o_num);
				comm2.Parameters.Add(p + "serial", Textbox_oserial.Text.Trim());
				comm2.Parameters.Add(p + "names", Textbox_onames.Text.Trim());
				comm2.Parameters.Add(p + "name", Textbox_oname.Text.Trim());
				comm2.Parameters.Add(p + "address1", Textbox_oaddress1.Text.Trim());
				comm2.Parameters.Add(p + "address2", Textbox_oaddress2.Text.Trim());
				comm2.Parameters.Add(p + "option1", Textbox_ooption1.Text.Trim());
				comm2.Parameters.Add(p + "option2", Textbox_ooption2.Text.Trim());
				comm2.Parameters.Add("@detail_type", detail_type);
				comm2.Parameters.Add("@memos", Textbox_memos.Text);
				comm2.Parameters.Add("@tax_option", (Combobox_tax_option.SelectedIndex + 1).ToString());
				comm2.Parameters.Add("@tax", tax_rate.ToString());
				comm2.Parameters.Add("@supply_price", Dbconn.decom(Textbox_supply_price.Text));
				comm2.Parameters.Add("@tax_price", Dbconn.decom(Textbox_tax_price.Text));
				comm2.Parameters.Add("@total_price", Dbconn.decom(Textbox_total_price.Text));
				// Seven values per row in the fixed order month, day, product, quantity, price,
				// supply, tax, for rows 0 to 3.
				for (int r = 0; r < 4; r++)
				{
					comm2.Parameters.Add("@month_" + r, lines[r, 0].Text.Trim());
					comm2.Parameters.Add("@day_" + r, lines[r, 1].Text.Trim());
					comm2.Parameters.Add("@product_" + r, lines[r, 2].Text.Trim());
					comm2.Parameters.Add("@unit_" + r, Dbconn.decom(lines[r, 3].Text.Trim()));
					comm2.Parameters.Add("@price_" + r, Dbconn.decom(lines[r, 4].Text.Trim()));
					comm2.Parameters.Add("@supply_" + r, Dbconn.decom(lines[r, 5].Text.Trim()));
					comm2.Parameters.Add("@tax_" + r, Dbconn.decom(lines[r, 6].Text.Trim()));
				}
				comm2.Parameters.Add("@bfo_issu_seqno", bfo_issu_seqno);
				comm2.Parameters.Add("@bfo_issu_id", bfo_issu_id);
				// The code is the first two characters of the chosen reason, for example "03".
				comm2.Parameters.Add("@MODY_CODE", amend ? Combobox_mody.Text.Substring(0, 2) : "");
				comm2.Parameters.Add("@tax_option_sub", amend ? "1" : "0");
				if (type == "매출")
					Dbconn.Db_tax_save(comm2, keys);
				else
					Dbconn.Db_tax_buy_save(comm2, keys);
				// 두 메서드는 실패를 기록만 하므로, 일련번호가 적혔는지로 저장을 확인한다.
				if (Dbconn.Db_load_tax_number(keys) != tax_number)
				{
					MessageBox.Show("저장하지 못했습니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// on collects every checked slip. off collects unchecked slips that were bound to
				// this invoice (check == keys), so unchecking a slip returns it to unissued.
				ArrayList on = new ArrayList();
				ArrayList off = new ArrayList();
				for (int i = 0; i < Listview_chit.Items.Count; i++)
				{
					if (Listview_chit.Items[i].Checked)
						on.Add(Listview_chit.Items[i].Tag.ToString());
					else if (dt_chit.Rows[i]["check"].ToString() == keys.ToString())
						off.Add(Listview_chit.Items[i].Tag.ToString());
				}
				// Unbinding runs before binding, so a slip ends up bound only if it is still
				// checked.
				Dbconn.update_tax_out(off, 0);
				Dbconn.update_tax_out(on, keys);

				Textbox_tax_number.Text = tax_number;
				// With form_exit true, the Close in Button_save_Click does not prompt.
				form_exit = true;
				return true;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
			return false;
		}

		private void Button_save_Click(object sender, System.EventArgs e)
		{
			if (save_tax())
			{
				// DialogResult OK tells the opener that a save happened.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FORMTAX_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only unsaved changes prompt, and answering anything but Yes cancels the close.
			if (!form_exit)
			{
				if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					e.Cancel = true;
			}
		}

		private void changed(object sender, System.EventArgs e)
		{
			// Shared by most input controls. Edits made by code under updating are ignored.
			if (!updating)
				form_exit = false;
		}

		private void FORMTAX_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set, so these shortcuts work whichever control has focus.
			if (e.KeyCode == Keys.Escape)
				this.Close();
			else if (e.Control && e.KeyCode == Keys.S)
				Button_save_Click(sender, e);
			else if (e.Control && e.KeyCode == Keys.P)
				Button_print_Click(sender, e);
		}

		/// <summary>거래처 선택 창(MULTISEARCH)의 원장·현황 요청을 이 창을 띄운 발행관리(REGISTER)로 넘긴다.</summary>
		public void diagram_show(string names, string date, string text, string data1)
		{
			// When the owner is not a REGISTER, the request is dropped.
			REGISTER reg = this.Owner as REGISTER;
			if (reg != null)
				reg.diagram_show(names, date, text, data1);
		}
		#endregion

		#region 인쇄
		/// <summary>
		/// 저장된 계산서를 Print_tax로 인쇄한다(바뀐 것이 있으면 먼저 저장을 묻는다). 표는 발행관리의 인쇄와 같다:
		/// other(연월일, 일련번호), checklist, users(Crystal_member_new), datas1(Make_datas에 합계·네 줄).
		/// 면세(계산서)는 probe.xml의 taxtool2에 따라 세금계산서3 또는 세금계산서2 양식, 나머지는 세금계산서.
		/// taxpreview가 True면 미리보기, 아니면 바로 인쇄.
		/// </summary>
		private void Button_print_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Printing needs a stored, unchanged record. Declining the prompt or a failed save
				// stops here.
				if (!form_exit || keys == 0)
				{
					if (MessageBox.Show("세금계산서를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보", MessageBoxButtons.YesNo) != DialogResult.Yes)
						return;
					if (!save_tax())
						return;
				}

				// The record is reloaded so the printout reflects the stored values rather than
				// the on-screen text.
				DataTable df = Dbconn.Db_tax_load(Convert.ToInt32(keys));
				DataRow row = df.Rows[0];

				DataSet printds = new DataSet("print");
				DataTable table1 = new DataTable("other");
				table1.Columns.Add("year");
				table1.Columns.Add("month");
				table1.Columns.Add("day");
				table1.Columns.Add("tran_number");
				string pdate = Convert.ToDateTime(row["pdate"].ToString()).ToString("u").Substring(0, 10);
				DataRow first_row = table1.NewRow();
				first_row["year"] = pdate.Substring(0, 4);
				first_row["month"] = pdate.Substring(5, 2);
				first_row["day"] = pdate.Substring(8, 2);
				first_row["tran_number"] = row["tax_number"].ToString();
				table1.Rows.Add(first_row);

				// The checklist table is added with no columns or rows.
				DataTable table3 = new DataTable("checklist");
				DataTable table_u = Dbconn.Crystal_member_new(Convert.ToInt32(keys));

				DataTable table_d = Dbconn.Make_datas();
				table_d.Rows[0]["sum_supply"] = row["supply_price"];
				table_d.Rows[0]["sum_tex"] = Dbconn.com_clong(row["tax_price"].ToString(), false);
				table_d.Rows[0]["tex_total"] = Dbconn.com_clong(row["total_price"].ToString(), true);
				// Stored pay_type "1" prints 영수, and anything else prints 청구.
				table_d.Rows[0]["etc"] = row["pay_type"].ToString() == "1" ? "영수" : "청구";
				table_d.Rows[0]["memos"] = row["memos"];
				for (int i = 0; i < 4; i++)
				{
					table_d.Rows[0]["month_" + i] = row["month_" + i];
					table_d.Rows[0]["day_" + i] = row["day_" + i];
					table_d.Rows[0]["product_" + i] = row["product_" + i];
					if (row["unit_" + i].ToString() != "")
						table_d.Rows[0]["unit_" + i] = Dbconn.com(row["unit_" + i].ToString(), true, "unit");
					if (row["price_" + i].ToString() != "")
						table_d.Rows[0]["price_" + i] = Dbconn.com(row["price_" + i].ToString(), true, "price");
					table_d.Rows[0]["supply_" + i] = Dbconn.com_clong(row["supply_" + i].ToString(), true);
					table_d.Rows[0]["tax_" + i] = Dbconn.com_clong(row["tax_" + i].ToString(), true);
				}

				printds.Tables.Add(table1);
				printds.Tables.Add(table3);
				printds.Tables.Add(table_u);
				printds.Tables.Add(table_d);

				// Both options default to true and stay true when probe.xml is missing, has no
				// tran table or lacks the column. Read errors are logged and the defaults are
				// kept.
				bool preview = true, tax_form = true;
				try
				{
					DataSet probe = new DataSet();
					probe.ReadXml(Application.StartupPath + "\\probe.xml");
					if (probe.Tables.Contains("tran") && probe.Tables["tran"].Columns.Contains("taxpreview"))
						preview = probe.Tables["tran"].Rows[0]["taxpreview"].ToString() != "False";
					if (probe.Tables.Contains("tran") && probe.Tables["tran"].Columns.Contains("taxtool2"))
						tax_form = probe.Tables["tran"].Rows[0]["taxtool2"].ToString() != "False";
				}
				catch (Exception ex)
				{
					exception(ex.ToString());
				}

				MAIN main = null;
				// Keeps the last open MAIN form, or null if there is none.
				foreach (Form form in Application.OpenForms)
				{
					if (form is MAIN) main = (MAIN)form;
				}
				using (Print_tax print_tax = new Print_tax(main))
				{
					// Stored option "3" is the third combo item, 면세(계산서).
					if (row["tax_option"].ToString() == "3")
						print_tax.setting_basic(tax_form ? "세금계산서3" : "세금계산서2", printds);
					else
						print_tax.setting_basic("세금계산서", printds);
					if (preview)
						print_tax.ShowDialog(this);
					else
						print_tax.Print_go();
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
			// Appends to err.log as an XML DataSet with a "log" table of "list" entries, creating
			// the table and column when absent. Any failure while logging is swallowed.
			try
			{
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
				// Each entry is the current time, a newline, then the exception text.
				newrow["list"] = DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(newrow);
				ds.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch { }
		}
	}
}
