using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace selvalin
{
	/// <summary>
	/// 환경설정과 자사정보등록. 설정은 probe.xml에, 자사 정보와 문자 설정은 office.mdb의 Admin에 저장한다.
	/// types 0은 환경설정(자사정보 쪽 없음), 1은 자사정보등록(자사정보 쪽만), 그 밖의 값은 모든 쪽을 보인다.
	/// 저장하면 DialogResult가 OK이고, 데이터 위치를 바꾸었으면 change_db가 true다.
	/// </summary>
	public partial class INPUTCONFIG : System.Windows.Forms.Form
	{
		private DBCONN Dbconn;
		private MAIN Main;
		private int types;
		/// <summary>Activated에서 처음 한 번만 입력칸을 고른다.</summary>
		private bool first = true;
		/// <summary>probe.xml의 basic/select: 사용 중인 사업장 번호</summary>
		private string num = "";
		private string folder = "";
		/// <summary>선택된 사업장의 데이터 위치(폴더)를 바꾸었으면 true. 부른 쪽이 새 위치로 다시 연결한다.</summary>
		public bool change_db = false;
		/// <summary>상품 검색 항목(probe.xml basic). 이 창은 읽은 값을 그대로 다시 쓴다.</summary>
		private string search_pcode = "True";
		private string search_pname = "True";
		private string search_pbacode = "False";
		private string search_standard = "False";
		private string search_dstandard = "False";
		/// <summary>바코드 매출(office_num)·매입(office_num1)의 기본 거래처 번호와 이름</summary>
		private string office_num = "";
		private string officename = "";
		private string office_num1 = "";
		private string officename1 = "";
		/// <summary>문자 문구를 고치고 있는 서류 종류(세금계산서, 수정세금계산서, 계산서, 수정계산서, 팩스)</summary>
		private string strTaxType = "";
		private DataTable dt;
		private XmlTextReader tr;
		private XmlTextWriter tw;
		private ExtendedFolderBrowser m_ExtendedFolderBrowser = null;

		private System.ComponentModel.Container components = null;
		private AxSHDocVw.AxWebBrowser Browser;
		private System.Windows.Forms.TabPage Page_basic;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox Textbox_basic_db;
		private System.Windows.Forms.Button Button_db;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Textbox_basic_backup;
		private System.Windows.Forms.Button Button_file;
		private System.Windows.Forms.Button Button_backup;
		private System.Windows.Forms.CheckBox Checkbox_basic_backup;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox Combobox_basic_num_unit;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox Combobox_basic_process_unit;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox Combobox_basic_num_price;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox Combobox_basic_process_price;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox Combobox_basic_stock;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox Combobox_masseage;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox Combo_tax;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox Combobox_etc_lang;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox Checkbox_remainunit;
		private System.Windows.Forms.CheckBox Checkbox_limitprice;
		private System.Windows.Forms.CheckBox Checkbox_exitcheck;
		private System.Windows.Forms.CheckBox Checkbox_billalert;
		private System.Windows.Forms.CheckBox Checkbox_basic_tax_add;
		private System.Windows.Forms.CheckBox Checkbox_auto_card_amount;
		private System.Windows.Forms.CheckBox Checkbox_show_stock;
		private System.Windows.Forms.TabPage Page_office;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox Textbox_office_names;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox Textbox_office_number;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox Textbox_office_name;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox Textbox_office_part;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox Textbox_office_item;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox Textbox_office_tel;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox Textbox_office_fax;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox Textbox_office_mail;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox Textbox_office_zipcode;
		private System.Windows.Forms.Button Button_office_search;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox Textbox_office_address1;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox Textbox_office_address2;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox Textbox_office_web_id;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox Checkbox_secu_on;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox Textbox_secu_id;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox Textbox_secu_pass;
		private System.Windows.Forms.TabPage Page_print;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox Textbox_print_1;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.TextBox Textbox_print_2;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox Textbox_print_3;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.TextBox Textbox_print_4;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.TextBox Textbox_print_5;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.CheckBox Checkbox_print_preview;
		private System.Windows.Forms.CheckBox Checkbox_auto_cash;
		private System.Windows.Forms.CheckBox Checkbox_print_color;
		private System.Windows.Forms.CheckBox Checkbox_print_vertical;
		private System.Windows.Forms.CheckBox Checkbox_business_sum_visible;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.TextBox Textbox_stamp;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.PictureBox Picture_stamp;
		private System.Windows.Forms.TabPage Page_tran;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.ListView Listview_tran;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.ComboBox Combo_tresult;
		private System.Windows.Forms.CheckBox Check_tmemo;
		private System.Windows.Forms.TextBox Text_tmemo;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.ListView Listview_tax;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.ComboBox Combo_taxitem;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.ComboBox Combo_tform;
		private System.Windows.Forms.TabPage Page_barcode;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.ComboBox Combo_sunit1;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.ComboBox Combo_sunit2;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox Text_soffice;
		private System.Windows.Forms.Button Btn_soffice;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.ComboBox Combo_sselect;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.ComboBox Combo_saddproduct;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.ComboBox Combo_bunit1;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.ComboBox Combo_bunit2;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.TextBox Text_boffice;
		private System.Windows.Forms.Button Btn_boffice;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.ComboBox Combo_bselect;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.ComboBox Combo_baddproduct;
		private System.Windows.Forms.TabPage Page_sms;
		private System.Windows.Forms.Panel panel_SMS;
		private System.Windows.Forms.Label lbl_sms_contents;
		private System.Windows.Forms.TextBox tb_sms_content;
		private System.Windows.Forms.Label Label_byte;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Button btnClear4;
		private System.Windows.Forms.Button btn_sms_close;
		private System.Windows.Forms.GroupBox groupBox14;
		private System.Windows.Forms.CheckBox chk_SMS_TAX;
		private System.Windows.Forms.Button btn_sms_Tax;
		private System.Windows.Forms.Button btn_sms_TaxRe;
		private System.Windows.Forms.Button btn_sms_NoTax;
		private System.Windows.Forms.Button btn_sms_NoTaxRe;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.TextBox tb_sms_sender;
		private System.Windows.Forms.Button btn_sms_regi;
		private System.Windows.Forms.GroupBox groupBox15;
		private System.Windows.Forms.CheckBox chk_SMS_FAX;
		private System.Windows.Forms.Button btn_sms_Fax;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.TextBox txt_SMS_FAX;
		private System.Windows.Forms.TabControl Tabcontrol;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.Button Button_cancel;

		public INPUTCONFIG(int types, MAIN mainform, DBCONN Dbconn)
		{
			InitializeComponent();
			try
			{
				this.types = types;
				this.Main = mainform;
				this.Dbconn = Dbconn;
				m_ExtendedFolderBrowser = new ExtendedFolderBrowser();
				m_ExtendedFolderBrowser.Description = "데이터원본의 위치를 지정하세요.";
				if (types == 1)
				{
					Tabcontrol.TabPages.Clear();
					Tabcontrol.TabPages.Add(Page_office);
					this.Text = "자사정보등록";
				}
				else if (types == 0)
				{
					Tabcontrol.TabPages.Remove(Page_office);
				}
				// 목록과 콤보의 항목을 만든 뒤에 probe.xml과 Admin의 값을 올린다.
				tran_tax_set();
				barcode_set_basic();
				xml_loading();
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.Page_basic = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Textbox_basic_db = new System.Windows.Forms.TextBox();
			this.Button_db = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.Textbox_basic_backup = new System.Windows.Forms.TextBox();
			this.Button_file = new System.Windows.Forms.Button();
			this.Button_backup = new System.Windows.Forms.Button();
			this.Checkbox_basic_backup = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.Combobox_basic_num_unit = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Combobox_basic_process_unit = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.Combobox_basic_num_price = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.Combobox_basic_process_price = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.Combobox_basic_stock = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.Combobox_masseage = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.Combo_tax = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.Combobox_etc_lang = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.Checkbox_remainunit = new System.Windows.Forms.CheckBox();
			this.Checkbox_limitprice = new System.Windows.Forms.CheckBox();
			this.Checkbox_exitcheck = new System.Windows.Forms.CheckBox();
			this.Checkbox_billalert = new System.Windows.Forms.CheckBox();
			this.Checkbox_basic_tax_add = new System.Windows.Forms.CheckBox();
			this.Checkbox_auto_card_amount = new System.Windows.Forms.CheckBox();
			this.Checkbox_show_stock = new System.Windows.Forms.CheckBox();
			this.Page_office = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.Textbox_office_names = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.Textbox_office_number = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.Textbox_office_name = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.Textbox_office_part = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.Textbox_office_item = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.Textbox_office_tel = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.Textbox_office_fax = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.Textbox_office_mail = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.Textbox_office_zipcode = new System.Windows.Forms.TextBox();
			this.Button_office_search = new System.Windows.Forms.Button();
			this.label20 = new System.Windows.Forms.Label();
			this.Textbox_office_address1 = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.Textbox_office_address2 = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.Textbox_office_web_id = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.Checkbox_secu_on = new System.Windows.Forms.CheckBox();
			this.label23 = new System.Windows.Forms.Label();
			this.Textbox_secu_id = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.Textbox_secu_pass = new System.Windows.Forms.TextBox();
			this.Page_print = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label25 = new System.Windows.Forms.Label();
			this.Textbox_print_1 = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.Textbox_print_2 = new System.Windows.Forms.TextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.Textbox_print_3 = new System.Windows.Forms.TextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.Textbox_print_4 = new System.Windows.Forms.TextBox();
			this.label29 = new System.Windows.Forms.Label();
			this.Textbox_print_5 = new System.Windows.Forms.TextBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.Checkbox_print_preview = new System.Windows.Forms.CheckBox();
			this.Checkbox_auto_cash = new System.Windows.Forms.CheckBox();
			this.Checkbox_print_color = new System.Windows.Forms.CheckBox();
			this.Checkbox_print_vertical = new System.Windows.Forms.CheckBox();
			this.Checkbox_business_sum_visible = new System.Windows.Forms.CheckBox();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.Textbox_stamp = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.Picture_stamp = new System.Windows.Forms.PictureBox();
			this.Page_tran = new System.Windows.Forms.TabPage();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.Listview_tran = new System.Windows.Forms.ListView();
			this.label30 = new System.Windows.Forms.Label();
			this.Combo_tresult = new System.Windows.Forms.ComboBox();
			this.Check_tmemo = new System.Windows.Forms.CheckBox();
			this.Text_tmemo = new System.Windows.Forms.TextBox();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.Listview_tax = new System.Windows.Forms.ListView();
			this.label31 = new System.Windows.Forms.Label();
			this.Combo_taxitem = new System.Windows.Forms.ComboBox();
			this.label32 = new System.Windows.Forms.Label();
			this.Combo_tform = new System.Windows.Forms.ComboBox();
			this.Page_barcode = new System.Windows.Forms.TabPage();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.label33 = new System.Windows.Forms.Label();
			this.Combo_sunit1 = new System.Windows.Forms.ComboBox();
			this.label34 = new System.Windows.Forms.Label();
			this.Combo_sunit2 = new System.Windows.Forms.ComboBox();
			this.label35 = new System.Windows.Forms.Label();
			this.Text_soffice = new System.Windows.Forms.TextBox();
			this.Btn_soffice = new System.Windows.Forms.Button();
			this.label36 = new System.Windows.Forms.Label();
			this.Combo_sselect = new System.Windows.Forms.ComboBox();
			this.label37 = new System.Windows.Forms.Label();
			this.Combo_saddproduct = new System.Windows.Forms.ComboBox();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.label38 = new System.Windows.Forms.Label();
			this.Combo_bunit1 = new System.Windows.Forms.ComboBox();
			this.label39 = new System.Windows.Forms.Label();
			this.Combo_bunit2 = new System.Windows.Forms.ComboBox();
			this.label40 = new System.Windows.Forms.Label();
			this.Text_boffice = new System.Windows.Forms.TextBox();
			this.Btn_boffice = new System.Windows.Forms.Button();
			this.label41 = new System.Windows.Forms.Label();
			this.Combo_bselect = new System.Windows.Forms.ComboBox();
			this.label42 = new System.Windows.Forms.Label();
			this.Combo_baddproduct = new System.Windows.Forms.ComboBox();
			this.Page_sms = new System.Windows.Forms.TabPage();
			this.panel_SMS = new System.Windows.Forms.Panel();
			this.lbl_sms_contents = new System.Windows.Forms.Label();
			this.tb_sms_content = new System.Windows.Forms.TextBox();
			this.Label_byte = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.btnClear4 = new System.Windows.Forms.Button();
			this.btn_sms_close = new System.Windows.Forms.Button();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.chk_SMS_TAX = new System.Windows.Forms.CheckBox();
			this.btn_sms_Tax = new System.Windows.Forms.Button();
			this.btn_sms_TaxRe = new System.Windows.Forms.Button();
			this.btn_sms_NoTax = new System.Windows.Forms.Button();
			this.btn_sms_NoTaxRe = new System.Windows.Forms.Button();
			this.label44 = new System.Windows.Forms.Label();
			this.tb_sms_sender = new System.Windows.Forms.TextBox();
			this.btn_sms_regi = new System.Windows.Forms.Button();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.chk_SMS_FAX = new System.Windows.Forms.CheckBox();
			this.btn_sms_Fax = new System.Windows.Forms.Button();
			this.label45 = new System.Windows.Forms.Label();
			this.txt_SMS_FAX = new System.Windows.Forms.TextBox();
			this.Tabcontrol = new System.Windows.Forms.TabControl();
			this.Button_ok = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.Browser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.Browser)).BeginInit();
			this.Tabcontrol.SuspendLayout();
			this.Page_basic.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.Page_office.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.Page_print.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.Page_tran.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.Page_barcode.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.Page_sms.SuspendLayout();
			this.panel_SMS.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.SuspendLayout();
			// 
			// Page_basic
			// 
			this.Page_basic.Controls.Add(this.groupBox1);
			this.Page_basic.Controls.Add(this.groupBox2);
			this.Page_basic.Controls.Add(this.groupBox3);
			this.Page_basic.Controls.Add(this.groupBox4);
			this.Page_basic.Location = new System.Drawing.Point(4, 21);
			this.Page_basic.Name = "Page_basic";
			this.Page_basic.Size = new System.Drawing.Size(576, 375);
			this.Page_basic.TabIndex = 0;
			this.Page_basic.Text = "기본설정";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Textbox_basic_db);
			this.groupBox1.Controls.Add(this.Button_db);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.Textbox_basic_backup);
			this.groupBox1.Controls.Add(this.Button_file);
			this.groupBox1.Controls.Add(this.Button_backup);
			this.groupBox1.Controls.Add(this.Checkbox_basic_backup);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(560, 100);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "데이터";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "데이터 위치";
			// 
			// Textbox_basic_db
			// 
			this.Textbox_basic_db.Location = new System.Drawing.Point(96, 20);
			this.Textbox_basic_db.Name = "Textbox_basic_db";
			this.Textbox_basic_db.Size = new System.Drawing.Size(380, 21);
			this.Textbox_basic_db.TabIndex = 1;
			this.Textbox_basic_db.Text = "";
			this.Textbox_basic_db.TextChanged += new System.EventHandler(this.Textbox_basic_db_TextChanged);
			this.Textbox_basic_db.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_basic_db_KeyPress);
			// 
			// Button_db
			// 
			this.Button_db.Location = new System.Drawing.Point(480, 19);
			this.Button_db.Name = "Button_db";
			this.Button_db.Size = new System.Drawing.Size(70, 23);
			this.Button_db.TabIndex = 2;
			this.Button_db.Text = "변경";
			this.Button_db.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_db_KeyPress);
			this.Button_db.Click += new System.EventHandler(this.Button_db_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "백업 위치";
			// 
			// Textbox_basic_backup
			// 
			this.Textbox_basic_backup.Location = new System.Drawing.Point(96, 46);
			this.Textbox_basic_backup.Name = "Textbox_basic_backup";
			this.Textbox_basic_backup.Size = new System.Drawing.Size(304, 21);
			this.Textbox_basic_backup.TabIndex = 4;
			this.Textbox_basic_backup.Text = "";
			// 
			// Button_file
			// 
			this.Button_file.Location = new System.Drawing.Point(404, 45);
			this.Button_file.Name = "Button_file";
			this.Button_file.Size = new System.Drawing.Size(72, 23);
			this.Button_file.TabIndex = 5;
			this.Button_file.Text = "찾기";
			this.Button_file.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_file_KeyPress);
			this.Button_file.Click += new System.EventHandler(this.Button_file_Click);
			// 
			// Button_backup
			// 
			this.Button_backup.Location = new System.Drawing.Point(480, 45);
			this.Button_backup.Name = "Button_backup";
			this.Button_backup.Size = new System.Drawing.Size(70, 23);
			this.Button_backup.TabIndex = 6;
			this.Button_backup.Text = "백업";
			this.Button_backup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_backup_KeyPress);
			this.Button_backup.Click += new System.EventHandler(this.Button_backup_Click);
			// 
			// Checkbox_basic_backup
			// 
			this.Checkbox_basic_backup.Location = new System.Drawing.Point(96, 72);
			this.Checkbox_basic_backup.Name = "Checkbox_basic_backup";
			this.Checkbox_basic_backup.Size = new System.Drawing.Size(300, 20);
			this.Checkbox_basic_backup.TabIndex = 7;
			this.Checkbox_basic_backup.Text = "프로그램 종료시 자동 백업";
			this.Checkbox_basic_backup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_basic_backup_KeyPress);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.Combobox_basic_num_unit);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.Combobox_basic_process_unit);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.Combobox_basic_num_price);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.Combobox_basic_process_price);
			this.groupBox2.Location = new System.Drawing.Point(8, 114);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(276, 124);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "소수점";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "수량 소수점";
			// 
			// Combobox_basic_num_unit
			// 
			this.Combobox_basic_num_unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_basic_num_unit.Items.AddRange(new object[] {"소수점 없음", "소수점 1자리", "소수점 2자리"});
			this.Combobox_basic_num_unit.Location = new System.Drawing.Point(116, 20);
			this.Combobox_basic_num_unit.Name = "Combobox_basic_num_unit";
			this.Combobox_basic_num_unit.Size = new System.Drawing.Size(150, 20);
			this.Combobox_basic_num_unit.TabIndex = 1;
			this.Combobox_basic_num_unit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_basic_num_unit_KeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "수량 끝수 처리";
			// 
			// Combobox_basic_process_unit
			// 
			this.Combobox_basic_process_unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_basic_process_unit.Items.AddRange(new object[] {"올림", "반올림", "버림"});
			this.Combobox_basic_process_unit.Location = new System.Drawing.Point(116, 44);
			this.Combobox_basic_process_unit.Name = "Combobox_basic_process_unit";
			this.Combobox_basic_process_unit.Size = new System.Drawing.Size(150, 20);
			this.Combobox_basic_process_unit.TabIndex = 3;
			this.Combobox_basic_process_unit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_basic_process_unit_KeyPress);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "단가 소수점";
			// 
			// Combobox_basic_num_price
			// 
			this.Combobox_basic_num_price.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_basic_num_price.Items.AddRange(new object[] {"소수점 없음", "소수점 1자리", "소수점 2자리"});
			this.Combobox_basic_num_price.Location = new System.Drawing.Point(116, 68);
			this.Combobox_basic_num_price.Name = "Combobox_basic_num_price";
			this.Combobox_basic_num_price.Size = new System.Drawing.Size(150, 20);
			this.Combobox_basic_num_price.TabIndex = 5;
			this.Combobox_basic_num_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_basic_num_price_KeyPress);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 96);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 16);
			this.label6.TabIndex = 6;
			this.label6.Text = "단가 끝수 처리";
			// 
			// Combobox_basic_process_price
			// 
			this.Combobox_basic_process_price.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_basic_process_price.Items.AddRange(new object[] {"올림", "반올림", "버림"});
			this.Combobox_basic_process_price.Location = new System.Drawing.Point(116, 92);
			this.Combobox_basic_process_price.Name = "Combobox_basic_process_price";
			this.Combobox_basic_process_price.Size = new System.Drawing.Size(150, 20);
			this.Combobox_basic_process_price.TabIndex = 7;
			this.Combobox_basic_process_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_basic_process_price_KeyPress);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.Combobox_basic_stock);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.Combobox_masseage);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.Combo_tax);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.Combobox_etc_lang);
			this.groupBox3.Location = new System.Drawing.Point(292, 114);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(276, 124);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "기본값";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(12, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 16);
			this.label7.TabIndex = 0;
			this.label7.Text = "재고 평가";
			// 
			// Combobox_basic_stock
			// 
			this.Combobox_basic_stock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_basic_stock.Items.AddRange(new object[] {"평균 매입단가", "최종 매입단가"});
			this.Combobox_basic_stock.Location = new System.Drawing.Point(116, 20);
			this.Combobox_basic_stock.Name = "Combobox_basic_stock";
			this.Combobox_basic_stock.Size = new System.Drawing.Size(150, 20);
			this.Combobox_basic_stock.TabIndex = 1;
			this.Combobox_basic_stock.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_basic_stock_KeyPress);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(12, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 2;
			this.label8.Text = "확인 메시지";
			// 
			// Combobox_masseage
			// 
			this.Combobox_masseage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_masseage.Items.AddRange(new object[] {"보이기", "보이지 않기"});
			this.Combobox_masseage.Location = new System.Drawing.Point(116, 44);
			this.Combobox_masseage.Name = "Combobox_masseage";
			this.Combobox_masseage.Size = new System.Drawing.Size(150, 20);
			this.Combobox_masseage.TabIndex = 3;
			this.Combobox_masseage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_masseage_KeyPress);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(12, 72);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 16);
			this.label9.TabIndex = 4;
			this.label9.Text = "부가세 구분";
			// 
			// Combo_tax
			// 
			this.Combo_tax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_tax.Items.AddRange(new object[] {"부가세 별도", "부가세 포함", "면세"});
			this.Combo_tax.Location = new System.Drawing.Point(116, 68);
			this.Combo_tax.Name = "Combo_tax";
			this.Combo_tax.Size = new System.Drawing.Size(150, 20);
			this.Combo_tax.TabIndex = 5;
			this.Combo_tax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_tax_KeyPress);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(12, 96);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 16);
			this.label10.TabIndex = 6;
			this.label10.Text = "검색 입력";
			// 
			// Combobox_etc_lang
			// 
			this.Combobox_etc_lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_etc_lang.Items.AddRange(new object[] {"한글", "영문"});
			this.Combobox_etc_lang.Location = new System.Drawing.Point(116, 92);
			this.Combobox_etc_lang.Name = "Combobox_etc_lang";
			this.Combobox_etc_lang.Size = new System.Drawing.Size(150, 20);
			this.Combobox_etc_lang.TabIndex = 7;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.Checkbox_remainunit);
			this.groupBox4.Controls.Add(this.Checkbox_limitprice);
			this.groupBox4.Controls.Add(this.Checkbox_exitcheck);
			this.groupBox4.Controls.Add(this.Checkbox_billalert);
			this.groupBox4.Controls.Add(this.Checkbox_basic_tax_add);
			this.groupBox4.Controls.Add(this.Checkbox_auto_card_amount);
			this.groupBox4.Controls.Add(this.Checkbox_show_stock);
			this.groupBox4.Location = new System.Drawing.Point(8, 244);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(560, 124);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "전표 입력";
			// 
			// Checkbox_remainunit
			// 
			this.Checkbox_remainunit.Location = new System.Drawing.Point(12, 20);
			this.Checkbox_remainunit.Name = "Checkbox_remainunit";
			this.Checkbox_remainunit.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_remainunit.TabIndex = 0;
			this.Checkbox_remainunit.Text = "매출시 재고 부족 경고";
			this.Checkbox_remainunit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_remainunit_KeyPress);
			// 
			// Checkbox_limitprice
			// 
			this.Checkbox_limitprice.Location = new System.Drawing.Point(12, 44);
			this.Checkbox_limitprice.Name = "Checkbox_limitprice";
			this.Checkbox_limitprice.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_limitprice.TabIndex = 1;
			this.Checkbox_limitprice.Text = "거래처 여신한도 초과 경고";
			this.Checkbox_limitprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_limitprice_KeyPress);
			// 
			// Checkbox_exitcheck
			// 
			this.Checkbox_exitcheck.Location = new System.Drawing.Point(12, 68);
			this.Checkbox_exitcheck.Name = "Checkbox_exitcheck";
			this.Checkbox_exitcheck.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_exitcheck.TabIndex = 2;
			this.Checkbox_exitcheck.Text = "프로그램 종료시 확인";
			this.Checkbox_exitcheck.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_exitcheck_KeyPress);
			// 
			// Checkbox_billalert
			// 
			this.Checkbox_billalert.Location = new System.Drawing.Point(12, 92);
			this.Checkbox_billalert.Name = "Checkbox_billalert";
			this.Checkbox_billalert.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_billalert.TabIndex = 3;
			this.Checkbox_billalert.Text = "어음 만기일 알림";
			this.Checkbox_billalert.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_billalert_KeyPress);
			// 
			// Checkbox_basic_tax_add
			// 
			this.Checkbox_basic_tax_add.Checked = true;
			this.Checkbox_basic_tax_add.Location = new System.Drawing.Point(284, 20);
			this.Checkbox_basic_tax_add.Name = "Checkbox_basic_tax_add";
			this.Checkbox_basic_tax_add.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_basic_tax_add.TabIndex = 4;
			this.Checkbox_basic_tax_add.Text = "단가별 부가세 열 따로 보이기";
			// 
			// Checkbox_auto_card_amount
			// 
			this.Checkbox_auto_card_amount.Location = new System.Drawing.Point(284, 44);
			this.Checkbox_auto_card_amount.Name = "Checkbox_auto_card_amount";
			this.Checkbox_auto_card_amount.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_auto_card_amount.TabIndex = 5;
			this.Checkbox_auto_card_amount.Text = "카드 결제시 수수료 자동 계산";
			// 
			// Checkbox_show_stock
			// 
			this.Checkbox_show_stock.Location = new System.Drawing.Point(284, 68);
			this.Checkbox_show_stock.Name = "Checkbox_show_stock";
			this.Checkbox_show_stock.Size = new System.Drawing.Size(260, 20);
			this.Checkbox_show_stock.TabIndex = 6;
			this.Checkbox_show_stock.Text = "상품 선택시 재고 보이기";
			// 
			// Page_office
			// 
			this.Page_office.Controls.Add(this.groupBox5);
			this.Page_office.Controls.Add(this.groupBox6);
			this.Page_office.Location = new System.Drawing.Point(4, 21);
			this.Page_office.Name = "Page_office";
			this.Page_office.Size = new System.Drawing.Size(576, 375);
			this.Page_office.TabIndex = 1;
			this.Page_office.Text = "자사정보";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.Textbox_office_names);
			this.groupBox5.Controls.Add(this.label12);
			this.groupBox5.Controls.Add(this.Textbox_office_number);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.Textbox_office_name);
			this.groupBox5.Controls.Add(this.label14);
			this.groupBox5.Controls.Add(this.Textbox_office_part);
			this.groupBox5.Controls.Add(this.label15);
			this.groupBox5.Controls.Add(this.Textbox_office_item);
			this.groupBox5.Controls.Add(this.label16);
			this.groupBox5.Controls.Add(this.Textbox_office_tel);
			this.groupBox5.Controls.Add(this.label17);
			this.groupBox5.Controls.Add(this.Textbox_office_fax);
			this.groupBox5.Controls.Add(this.label18);
			this.groupBox5.Controls.Add(this.Textbox_office_mail);
			this.groupBox5.Controls.Add(this.label19);
			this.groupBox5.Controls.Add(this.Textbox_office_zipcode);
			this.groupBox5.Controls.Add(this.Button_office_search);
			this.groupBox5.Controls.Add(this.label20);
			this.groupBox5.Controls.Add(this.Textbox_office_address1);
			this.groupBox5.Controls.Add(this.label21);
			this.groupBox5.Controls.Add(this.Textbox_office_address2);
			this.groupBox5.Controls.Add(this.label22);
			this.groupBox5.Controls.Add(this.Textbox_office_web_id);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(560, 300);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "자사정보";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(12, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 16);
			this.label11.TabIndex = 0;
			this.label11.Text = "상호";
			// 
			// Textbox_office_names
			// 
			this.Textbox_office_names.Location = new System.Drawing.Point(96, 20);
			this.Textbox_office_names.Name = "Textbox_office_names";
			this.Textbox_office_names.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_names.TabIndex = 1;
			this.Textbox_office_names.Text = "";
			this.Textbox_office_names.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_names_KeyPress);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(12, 47);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(80, 16);
			this.label12.TabIndex = 2;
			this.label12.Text = "사업자번호";
			// 
			// Textbox_office_number
			// 
			this.Textbox_office_number.Location = new System.Drawing.Point(96, 43);
			this.Textbox_office_number.Name = "Textbox_office_number";
			this.Textbox_office_number.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_number.TabIndex = 3;
			this.Textbox_office_number.Text = "";
			this.Textbox_office_number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_number_KeyPress);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(12, 70);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 16);
			this.label13.TabIndex = 4;
			this.label13.Text = "대표자";
			// 
			// Textbox_office_name
			// 
			this.Textbox_office_name.Location = new System.Drawing.Point(96, 66);
			this.Textbox_office_name.Name = "Textbox_office_name";
			this.Textbox_office_name.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_name.TabIndex = 5;
			this.Textbox_office_name.Text = "";
			this.Textbox_office_name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_name_KeyPress);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(12, 93);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(80, 16);
			this.label14.TabIndex = 6;
			this.label14.Text = "업태";
			// 
			// Textbox_office_part
			// 
			this.Textbox_office_part.Location = new System.Drawing.Point(96, 89);
			this.Textbox_office_part.Name = "Textbox_office_part";
			this.Textbox_office_part.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_part.TabIndex = 7;
			this.Textbox_office_part.Text = "";
			this.Textbox_office_part.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_part_KeyPress);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(12, 116);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(80, 16);
			this.label15.TabIndex = 8;
			this.label15.Text = "종목";
			// 
			// Textbox_office_item
			// 
			this.Textbox_office_item.Location = new System.Drawing.Point(96, 112);
			this.Textbox_office_item.Name = "Textbox_office_item";
			this.Textbox_office_item.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_item.TabIndex = 9;
			this.Textbox_office_item.Text = "";
			this.Textbox_office_item.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_item_KeyPress);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(12, 139);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(80, 16);
			this.label16.TabIndex = 10;
			this.label16.Text = "전화";
			// 
			// Textbox_office_tel
			// 
			this.Textbox_office_tel.Location = new System.Drawing.Point(96, 135);
			this.Textbox_office_tel.Name = "Textbox_office_tel";
			this.Textbox_office_tel.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_tel.TabIndex = 11;
			this.Textbox_office_tel.Text = "";
			this.Textbox_office_tel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_tel_KeyPress_1);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(12, 162);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(80, 16);
			this.label17.TabIndex = 12;
			this.label17.Text = "팩스";
			// 
			// Textbox_office_fax
			// 
			this.Textbox_office_fax.Location = new System.Drawing.Point(96, 158);
			this.Textbox_office_fax.Name = "Textbox_office_fax";
			this.Textbox_office_fax.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_fax.TabIndex = 13;
			this.Textbox_office_fax.Text = "";
			this.Textbox_office_fax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_fax_KeyPress_1);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(12, 185);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(80, 16);
			this.label18.TabIndex = 14;
			this.label18.Text = "이메일";
			// 
			// Textbox_office_mail
			// 
			this.Textbox_office_mail.Location = new System.Drawing.Point(96, 181);
			this.Textbox_office_mail.Name = "Textbox_office_mail";
			this.Textbox_office_mail.Size = new System.Drawing.Size(300, 21);
			this.Textbox_office_mail.TabIndex = 15;
			this.Textbox_office_mail.Text = "";
			this.Textbox_office_mail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_mail_KeyPress);
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(12, 208);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(80, 16);
			this.label19.TabIndex = 16;
			this.label19.Text = "우편번호";
			// 
			// Textbox_office_zipcode
			// 
			this.Textbox_office_zipcode.Location = new System.Drawing.Point(96, 204);
			this.Textbox_office_zipcode.Name = "Textbox_office_zipcode";
			this.Textbox_office_zipcode.Size = new System.Drawing.Size(100, 21);
			this.Textbox_office_zipcode.TabIndex = 17;
			this.Textbox_office_zipcode.Text = "";
			// 
			// Button_office_search
			// 
			this.Button_office_search.Location = new System.Drawing.Point(200, 203);
			this.Button_office_search.Name = "Button_office_search";
			this.Button_office_search.Size = new System.Drawing.Size(100, 23);
			this.Button_office_search.TabIndex = 18;
			this.Button_office_search.Text = "우편번호 찾기";
			this.Button_office_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_office_search_KeyPress);
			this.Button_office_search.Click += new System.EventHandler(this.Button_office_search_Click);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(12, 231);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(80, 16);
			this.label20.TabIndex = 19;
			this.label20.Text = "주소";
			// 
			// Textbox_office_address1
			// 
			this.Textbox_office_address1.Location = new System.Drawing.Point(96, 227);
			this.Textbox_office_address1.Name = "Textbox_office_address1";
			this.Textbox_office_address1.Size = new System.Drawing.Size(440, 21);
			this.Textbox_office_address1.TabIndex = 20;
			this.Textbox_office_address1.Text = "";
			this.Textbox_office_address1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_office_address1_KeyUp);
			this.Textbox_office_address1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_address1_KeyPress);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(12, 254);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(80, 16);
			this.label21.TabIndex = 21;
			this.label21.Text = "상세주소";
			// 
			// Textbox_office_address2
			// 
			this.Textbox_office_address2.Location = new System.Drawing.Point(96, 250);
			this.Textbox_office_address2.Name = "Textbox_office_address2";
			this.Textbox_office_address2.Size = new System.Drawing.Size(440, 21);
			this.Textbox_office_address2.TabIndex = 22;
			this.Textbox_office_address2.Text = "";
			this.Textbox_office_address2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_address2_KeyPress);
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(12, 277);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(80, 16);
			this.label22.TabIndex = 23;
			this.label22.Text = "웹 아이디";
			// 
			// Textbox_office_web_id
			// 
			this.Textbox_office_web_id.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_office_web_id.Location = new System.Drawing.Point(96, 273);
			this.Textbox_office_web_id.Name = "Textbox_office_web_id";
			this.Textbox_office_web_id.Size = new System.Drawing.Size(200, 21);
			this.Textbox_office_web_id.TabIndex = 24;
			this.Textbox_office_web_id.Text = "";
			this.Textbox_office_web_id.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_web_id_KeyPress);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.Checkbox_secu_on);
			this.groupBox6.Controls.Add(this.label23);
			this.groupBox6.Controls.Add(this.Textbox_secu_id);
			this.groupBox6.Controls.Add(this.label24);
			this.groupBox6.Controls.Add(this.Textbox_secu_pass);
			this.groupBox6.Location = new System.Drawing.Point(8, 314);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(560, 54);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "보안";
			// 
			// Checkbox_secu_on
			// 
			this.Checkbox_secu_on.Location = new System.Drawing.Point(12, 20);
			this.Checkbox_secu_on.Name = "Checkbox_secu_on";
			this.Checkbox_secu_on.Size = new System.Drawing.Size(190, 20);
			this.Checkbox_secu_on.TabIndex = 0;
			this.Checkbox_secu_on.Text = "시작시 로그인 사용";
			this.Checkbox_secu_on.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_secu_on_KeyPress);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(210, 24);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(50, 16);
			this.label23.TabIndex = 1;
			this.label23.Text = "아이디";
			// 
			// Textbox_secu_id
			// 
			this.Textbox_secu_id.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_secu_id.Location = new System.Drawing.Point(262, 20);
			this.Textbox_secu_id.Name = "Textbox_secu_id";
			this.Textbox_secu_id.Size = new System.Drawing.Size(110, 21);
			this.Textbox_secu_id.TabIndex = 2;
			this.Textbox_secu_id.Text = "";
			this.Textbox_secu_id.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_secu_id_KeyPress);
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(382, 24);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(56, 16);
			this.label24.TabIndex = 3;
			this.label24.Text = "비밀번호";
			// 
			// Textbox_secu_pass
			// 
			this.Textbox_secu_pass.Location = new System.Drawing.Point(440, 20);
			this.Textbox_secu_pass.Name = "Textbox_secu_pass";
			this.Textbox_secu_pass.PasswordChar = '*';
			this.Textbox_secu_pass.Size = new System.Drawing.Size(110, 21);
			this.Textbox_secu_pass.TabIndex = 4;
			this.Textbox_secu_pass.Text = "";
			this.Textbox_secu_pass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_secu_pass_KeyPress);
			// 
			// Page_print
			// 
			this.Page_print.Controls.Add(this.groupBox7);
			this.Page_print.Controls.Add(this.groupBox8);
			this.Page_print.Controls.Add(this.groupBox9);
			this.Page_print.Location = new System.Drawing.Point(4, 21);
			this.Page_print.Name = "Page_print";
			this.Page_print.Size = new System.Drawing.Size(576, 375);
			this.Page_print.TabIndex = 2;
			this.Page_print.Text = "인쇄";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.label25);
			this.groupBox7.Controls.Add(this.Textbox_print_1);
			this.groupBox7.Controls.Add(this.label26);
			this.groupBox7.Controls.Add(this.Textbox_print_2);
			this.groupBox7.Controls.Add(this.label27);
			this.groupBox7.Controls.Add(this.Textbox_print_3);
			this.groupBox7.Controls.Add(this.label28);
			this.groupBox7.Controls.Add(this.Textbox_print_4);
			this.groupBox7.Controls.Add(this.label29);
			this.groupBox7.Controls.Add(this.Textbox_print_5);
			this.groupBox7.Location = new System.Drawing.Point(8, 8);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(560, 152);
			this.groupBox7.TabIndex = 0;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "인쇄 문구";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(12, 24);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(80, 16);
			this.label25.TabIndex = 0;
			this.label25.Text = "문구 1";
			// 
			// Textbox_print_1
			// 
			this.Textbox_print_1.Location = new System.Drawing.Point(96, 20);
			this.Textbox_print_1.Name = "Textbox_print_1";
			this.Textbox_print_1.Size = new System.Drawing.Size(450, 21);
			this.Textbox_print_1.TabIndex = 1;
			this.Textbox_print_1.Text = "";
			this.Textbox_print_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_print_1_KeyPress);
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(12, 48);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(80, 16);
			this.label26.TabIndex = 2;
			this.label26.Text = "문구 2";
			// 
			// Textbox_print_2
			// 
			this.Textbox_print_2.Location = new System.Drawing.Point(96, 44);
			this.Textbox_print_2.Name = "Textbox_print_2";
			this.Textbox_print_2.Size = new System.Drawing.Size(450, 21);
			this.Textbox_print_2.TabIndex = 3;
			this.Textbox_print_2.Text = "";
			this.Textbox_print_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_print_2_KeyPress);
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(12, 72);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(80, 16);
			this.label27.TabIndex = 4;
			this.label27.Text = "문구 3";
			// 
			// Textbox_print_3
			// 
			this.Textbox_print_3.Location = new System.Drawing.Point(96, 68);
			this.Textbox_print_3.Name = "Textbox_print_3";
			this.Textbox_print_3.Size = new System.Drawing.Size(450, 21);
			this.Textbox_print_3.TabIndex = 5;
			this.Textbox_print_3.Text = "";
			this.Textbox_print_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_print_3_KeyPress);
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(12, 96);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(80, 16);
			this.label28.TabIndex = 6;
			this.label28.Text = "문구 4";
			// 
			// Textbox_print_4
			// 
			this.Textbox_print_4.Location = new System.Drawing.Point(96, 92);
			this.Textbox_print_4.Name = "Textbox_print_4";
			this.Textbox_print_4.Size = new System.Drawing.Size(450, 21);
			this.Textbox_print_4.TabIndex = 7;
			this.Textbox_print_4.Text = "";
			this.Textbox_print_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_print_4_KeyPress);
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(12, 120);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(80, 16);
			this.label29.TabIndex = 8;
			this.label29.Text = "문구 5";
			// 
			// Textbox_print_5
			// 
			this.Textbox_print_5.Location = new System.Drawing.Point(96, 116);
			this.Textbox_print_5.Name = "Textbox_print_5";
			this.Textbox_print_5.Size = new System.Drawing.Size(450, 21);
			this.Textbox_print_5.TabIndex = 9;
			this.Textbox_print_5.Text = "";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.Checkbox_print_preview);
			this.groupBox8.Controls.Add(this.Checkbox_auto_cash);
			this.groupBox8.Controls.Add(this.Checkbox_print_color);
			this.groupBox8.Controls.Add(this.Checkbox_print_vertical);
			this.groupBox8.Controls.Add(this.Checkbox_business_sum_visible);
			this.groupBox8.Location = new System.Drawing.Point(8, 166);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(276, 150);
			this.groupBox8.TabIndex = 1;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "인쇄 방식";
			// 
			// Checkbox_print_preview
			// 
			this.Checkbox_print_preview.Checked = true;
			this.Checkbox_print_preview.Location = new System.Drawing.Point(12, 20);
			this.Checkbox_print_preview.Name = "Checkbox_print_preview";
			this.Checkbox_print_preview.Size = new System.Drawing.Size(256, 20);
			this.Checkbox_print_preview.TabIndex = 0;
			this.Checkbox_print_preview.Text = "인쇄시 미리보기";
			this.Checkbox_print_preview.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_print_preview_KeyPress_1);
			// 
			// Checkbox_auto_cash
			// 
			this.Checkbox_auto_cash.Location = new System.Drawing.Point(12, 44);
			this.Checkbox_auto_cash.Name = "Checkbox_auto_cash";
			this.Checkbox_auto_cash.Size = new System.Drawing.Size(256, 20);
			this.Checkbox_auto_cash.TabIndex = 1;
			this.Checkbox_auto_cash.Text = "전표 저장시 현금결제 묻기";
			this.Checkbox_auto_cash.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_auto_cash_KeyPress);
			// 
			// Checkbox_print_color
			// 
			this.Checkbox_print_color.Location = new System.Drawing.Point(12, 68);
			this.Checkbox_print_color.Name = "Checkbox_print_color";
			this.Checkbox_print_color.Size = new System.Drawing.Size(256, 20);
			this.Checkbox_print_color.TabIndex = 2;
			this.Checkbox_print_color.Text = "컬러 인쇄";
			this.Checkbox_print_color.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_print_color_KeyPress);
			// 
			// Checkbox_print_vertical
			// 
			this.Checkbox_print_vertical.Location = new System.Drawing.Point(12, 92);
			this.Checkbox_print_vertical.Name = "Checkbox_print_vertical";
			this.Checkbox_print_vertical.Size = new System.Drawing.Size(256, 20);
			this.Checkbox_print_vertical.TabIndex = 3;
			this.Checkbox_print_vertical.Text = "세로 방향 인쇄";
			this.Checkbox_print_vertical.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_print_vertical_KeyPress);
			// 
			// Checkbox_business_sum_visible
			// 
			this.Checkbox_business_sum_visible.Checked = true;
			this.Checkbox_business_sum_visible.Location = new System.Drawing.Point(12, 116);
			this.Checkbox_business_sum_visible.Name = "Checkbox_business_sum_visible";
			this.Checkbox_business_sum_visible.Size = new System.Drawing.Size(256, 20);
			this.Checkbox_business_sum_visible.TabIndex = 4;
			this.Checkbox_business_sum_visible.Text = "일일현황에 매출·수금 합계 보이기";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.Textbox_stamp);
			this.groupBox9.Controls.Add(this.button1);
			this.groupBox9.Controls.Add(this.Picture_stamp);
			this.groupBox9.Location = new System.Drawing.Point(292, 166);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(276, 200);
			this.groupBox9.TabIndex = 2;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "도장";
			// 
			// Textbox_stamp
			// 
			this.Textbox_stamp.Location = new System.Drawing.Point(12, 20);
			this.Textbox_stamp.Name = "Textbox_stamp";
			this.Textbox_stamp.Size = new System.Drawing.Size(180, 21);
			this.Textbox_stamp.TabIndex = 0;
			this.Textbox_stamp.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(196, 19);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(70, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "찾기";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Picture_stamp
			// 
			this.Picture_stamp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Picture_stamp.Location = new System.Drawing.Point(12, 48);
			this.Picture_stamp.Name = "Picture_stamp";
			this.Picture_stamp.Size = new System.Drawing.Size(120, 120);
			this.Picture_stamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.Picture_stamp.TabIndex = 2;
			this.Picture_stamp.TabStop = false;
			// 
			// Page_tran
			// 
			this.Page_tran.Controls.Add(this.groupBox10);
			this.Page_tran.Controls.Add(this.groupBox11);
			this.Page_tran.Location = new System.Drawing.Point(4, 21);
			this.Page_tran.Name = "Page_tran";
			this.Page_tran.Size = new System.Drawing.Size(576, 375);
			this.Page_tran.TabIndex = 3;
			this.Page_tran.Text = "거래명세표/세금계산서";
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.Listview_tran);
			this.groupBox10.Controls.Add(this.label30);
			this.groupBox10.Controls.Add(this.Combo_tresult);
			this.groupBox10.Controls.Add(this.Check_tmemo);
			this.groupBox10.Controls.Add(this.Text_tmemo);
			this.groupBox10.Location = new System.Drawing.Point(8, 8);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(276, 360);
			this.groupBox10.TabIndex = 0;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "거래명세표";
			// 
			// Listview_tran
			// 
			this.Listview_tran.CheckBoxes = true;
			this.Listview_tran.FullRowSelect = true;
			this.Listview_tran.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.Listview_tran.Location = new System.Drawing.Point(12, 20);
			this.Listview_tran.Name = "Listview_tran";
			this.Listview_tran.Size = new System.Drawing.Size(254, 220);
			this.Listview_tran.TabIndex = 0;
			this.Listview_tran.View = System.Windows.Forms.View.Details;
			this.Listview_tran.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listview_tran_KeyPress);
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(12, 250);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(60, 16);
			this.label30.TabIndex = 1;
			this.label30.Text = "합계";
			// 
			// Combo_tresult
			// 
			this.Combo_tresult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_tresult.Location = new System.Drawing.Point(76, 246);
			this.Combo_tresult.Name = "Combo_tresult";
			this.Combo_tresult.Size = new System.Drawing.Size(190, 20);
			this.Combo_tresult.TabIndex = 2;
			this.Combo_tresult.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_tresult_KeyPress);
			// 
			// Check_tmemo
			// 
			this.Check_tmemo.Location = new System.Drawing.Point(12, 274);
			this.Check_tmemo.Name = "Check_tmemo";
			this.Check_tmemo.Size = new System.Drawing.Size(254, 20);
			this.Check_tmemo.TabIndex = 3;
			this.Check_tmemo.Text = "메모 인쇄";
			this.Check_tmemo.CheckedChanged += new System.EventHandler(this.Check_tmemo_CheckedChanged);
			this.Check_tmemo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_tmemo_KeyPress);
			// 
			// Text_tmemo
			// 
			this.Text_tmemo.Location = new System.Drawing.Point(12, 298);
			this.Text_tmemo.Name = "Text_tmemo";
			this.Text_tmemo.Size = new System.Drawing.Size(254, 21);
			this.Text_tmemo.TabIndex = 4;
			this.Text_tmemo.Text = "";
			this.Text_tmemo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text_tmemo_KeyPress);
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.Listview_tax);
			this.groupBox11.Controls.Add(this.label31);
			this.groupBox11.Controls.Add(this.Combo_taxitem);
			this.groupBox11.Controls.Add(this.label32);
			this.groupBox11.Controls.Add(this.Combo_tform);
			this.groupBox11.Location = new System.Drawing.Point(292, 8);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(276, 360);
			this.groupBox11.TabIndex = 1;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "세금계산서";
			// 
			// Listview_tax
			// 
			this.Listview_tax.CheckBoxes = true;
			this.Listview_tax.FullRowSelect = true;
			this.Listview_tax.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.Listview_tax.Location = new System.Drawing.Point(12, 20);
			this.Listview_tax.Name = "Listview_tax";
			this.Listview_tax.Size = new System.Drawing.Size(254, 220);
			this.Listview_tax.TabIndex = 0;
			this.Listview_tax.View = System.Windows.Forms.View.Details;
			this.Listview_tax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listview_tax_KeyPress);
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(12, 250);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(60, 16);
			this.label31.TabIndex = 1;
			this.label31.Text = "품목";
			// 
			// Combo_taxitem
			// 
			this.Combo_taxitem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_taxitem.Location = new System.Drawing.Point(76, 246);
			this.Combo_taxitem.Name = "Combo_taxitem";
			this.Combo_taxitem.Size = new System.Drawing.Size(190, 20);
			this.Combo_taxitem.TabIndex = 2;
			this.Combo_taxitem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_taxitem_KeyPress);
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(12, 278);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(60, 16);
			this.label32.TabIndex = 3;
			this.label32.Text = "양식";
			// 
			// Combo_tform
			// 
			this.Combo_tform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_tform.Items.AddRange(new object[] {"한 장에 13줄", "한 장에 12줄"});
			this.Combo_tform.Location = new System.Drawing.Point(76, 274);
			this.Combo_tform.Name = "Combo_tform";
			this.Combo_tform.Size = new System.Drawing.Size(190, 20);
			this.Combo_tform.TabIndex = 4;
			// 
			// Page_barcode
			// 
			this.Page_barcode.Controls.Add(this.groupBox12);
			this.Page_barcode.Controls.Add(this.groupBox13);
			this.Page_barcode.Location = new System.Drawing.Point(4, 21);
			this.Page_barcode.Name = "Page_barcode";
			this.Page_barcode.Size = new System.Drawing.Size(576, 375);
			this.Page_barcode.TabIndex = 4;
			this.Page_barcode.Text = "바코드";
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.label33);
			this.groupBox12.Controls.Add(this.Combo_sunit1);
			this.groupBox12.Controls.Add(this.label34);
			this.groupBox12.Controls.Add(this.Combo_sunit2);
			this.groupBox12.Controls.Add(this.label35);
			this.groupBox12.Controls.Add(this.Text_soffice);
			this.groupBox12.Controls.Add(this.Btn_soffice);
			this.groupBox12.Controls.Add(this.label36);
			this.groupBox12.Controls.Add(this.Combo_sselect);
			this.groupBox12.Controls.Add(this.label37);
			this.groupBox12.Controls.Add(this.Combo_saddproduct);
			this.groupBox12.Location = new System.Drawing.Point(8, 8);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(560, 172);
			this.groupBox12.TabIndex = 0;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "매출";
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(12, 24);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(150, 16);
			this.label33.TabIndex = 0;
			this.label33.Text = "단가(거래처 없음)";
			// 
			// Combo_sunit1
			// 
			this.Combo_sunit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_sunit1.Location = new System.Drawing.Point(166, 20);
			this.Combo_sunit1.Name = "Combo_sunit1";
			this.Combo_sunit1.Size = new System.Drawing.Size(150, 20);
			this.Combo_sunit1.TabIndex = 1;
			this.Combo_sunit1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_sunit1_KeyPress);
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(12, 48);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(150, 16);
			this.label34.TabIndex = 2;
			this.label34.Text = "단가(거래처 있음)";
			// 
			// Combo_sunit2
			// 
			this.Combo_sunit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_sunit2.Location = new System.Drawing.Point(166, 44);
			this.Combo_sunit2.Name = "Combo_sunit2";
			this.Combo_sunit2.Size = new System.Drawing.Size(150, 20);
			this.Combo_sunit2.TabIndex = 3;
			this.Combo_sunit2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_sunit2_KeyPress);
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(12, 72);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(150, 16);
			this.label35.TabIndex = 4;
			this.label35.Text = "기본 거래처";
			// 
			// Text_soffice
			// 
			this.Text_soffice.Location = new System.Drawing.Point(166, 68);
			this.Text_soffice.Name = "Text_soffice";
			this.Text_soffice.Size = new System.Drawing.Size(200, 21);
			this.Text_soffice.TabIndex = 5;
			this.Text_soffice.Text = "";
			this.Text_soffice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text_soffice_KeyPress);
			// 
			// Btn_soffice
			// 
			this.Btn_soffice.Location = new System.Drawing.Point(370, 67);
			this.Btn_soffice.Name = "Btn_soffice";
			this.Btn_soffice.Size = new System.Drawing.Size(60, 23);
			this.Btn_soffice.TabIndex = 6;
			this.Btn_soffice.Text = "찾기";
			this.Btn_soffice.Click += new System.EventHandler(this.Btn_soffice_Click);
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(12, 96);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(150, 16);
			this.label36.TabIndex = 7;
			this.label36.Text = "바코드 대상";
			// 
			// Combo_sselect
			// 
			this.Combo_sselect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_sselect.Location = new System.Drawing.Point(166, 92);
			this.Combo_sselect.Name = "Combo_sselect";
			this.Combo_sselect.Size = new System.Drawing.Size(150, 20);
			this.Combo_sselect.TabIndex = 8;
			this.Combo_sselect.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_sselect_KeyPress);
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(12, 120);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(150, 16);
			this.label37.TabIndex = 9;
			this.label37.Text = "같은 상품";
			// 
			// Combo_saddproduct
			// 
			this.Combo_saddproduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_saddproduct.Items.AddRange(new object[] {"수량 더하기", "새 줄로 넣기", "상품추가 창 열기"});
			this.Combo_saddproduct.Location = new System.Drawing.Point(166, 116);
			this.Combo_saddproduct.Name = "Combo_saddproduct";
			this.Combo_saddproduct.Size = new System.Drawing.Size(200, 20);
			this.Combo_saddproduct.TabIndex = 10;
			this.Combo_saddproduct.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_saddproduct_KeyPress);
			// 
			// groupBox13
			// 
			this.groupBox13.Controls.Add(this.label38);
			this.groupBox13.Controls.Add(this.Combo_bunit1);
			this.groupBox13.Controls.Add(this.label39);
			this.groupBox13.Controls.Add(this.Combo_bunit2);
			this.groupBox13.Controls.Add(this.label40);
			this.groupBox13.Controls.Add(this.Text_boffice);
			this.groupBox13.Controls.Add(this.Btn_boffice);
			this.groupBox13.Controls.Add(this.label41);
			this.groupBox13.Controls.Add(this.Combo_bselect);
			this.groupBox13.Controls.Add(this.label42);
			this.groupBox13.Controls.Add(this.Combo_baddproduct);
			this.groupBox13.Location = new System.Drawing.Point(8, 186);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(560, 172);
			this.groupBox13.TabIndex = 1;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "매입";
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(12, 24);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(150, 16);
			this.label38.TabIndex = 0;
			this.label38.Text = "단가(거래처 없음)";
			// 
			// Combo_bunit1
			// 
			this.Combo_bunit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_bunit1.Location = new System.Drawing.Point(166, 20);
			this.Combo_bunit1.Name = "Combo_bunit1";
			this.Combo_bunit1.Size = new System.Drawing.Size(150, 20);
			this.Combo_bunit1.TabIndex = 1;
			this.Combo_bunit1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_bunit1_KeyPress);
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(12, 48);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(150, 16);
			this.label39.TabIndex = 2;
			this.label39.Text = "단가(거래처 있음)";
			// 
			// Combo_bunit2
			// 
			this.Combo_bunit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_bunit2.Location = new System.Drawing.Point(166, 44);
			this.Combo_bunit2.Name = "Combo_bunit2";
			this.Combo_bunit2.Size = new System.Drawing.Size(150, 20);
			this.Combo_bunit2.TabIndex = 3;
			this.Combo_bunit2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_bunit2_KeyPress);
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(12, 72);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(150, 16);
			this.label40.TabIndex = 4;
			this.label40.Text = "기본 거래처";
			// 
			// Text_boffice
			// 
			this.Text_boffice.Location = new System.Drawing.Point(166, 68);
			this.Text_boffice.Name = "Text_boffice";
			this.Text_boffice.Size = new System.Drawing.Size(200, 21);
			this.Text_boffice.TabIndex = 5;
			this.Text_boffice.Text = "";
			this.Text_boffice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text_boffice_KeyPress);
			// 
			// Btn_boffice
			// 
			this.Btn_boffice.Location = new System.Drawing.Point(370, 67);
			this.Btn_boffice.Name = "Btn_boffice";
			this.Btn_boffice.Size = new System.Drawing.Size(60, 23);
			this.Btn_boffice.TabIndex = 6;
			this.Btn_boffice.Text = "찾기";
			this.Btn_boffice.Click += new System.EventHandler(this.Btn_boffice_Click);
			// 
			// label41
			// 
			this.label41.Location = new System.Drawing.Point(12, 96);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(150, 16);
			this.label41.TabIndex = 7;
			this.label41.Text = "바코드 대상";
			// 
			// Combo_bselect
			// 
			this.Combo_bselect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_bselect.Location = new System.Drawing.Point(166, 92);
			this.Combo_bselect.Name = "Combo_bselect";
			this.Combo_bselect.Size = new System.Drawing.Size(150, 20);
			this.Combo_bselect.TabIndex = 8;
			this.Combo_bselect.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo_bselect_KeyPress);
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(12, 120);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(150, 16);
			this.label42.TabIndex = 9;
			this.label42.Text = "같은 상품";
			// 
			// Combo_baddproduct
			// 
			this.Combo_baddproduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_baddproduct.Items.AddRange(new object[] {"수량 더하기", "새 줄로 넣기", "상품추가 창 열기"});
			this.Combo_baddproduct.Location = new System.Drawing.Point(166, 116);
			this.Combo_baddproduct.Name = "Combo_baddproduct";
			this.Combo_baddproduct.Size = new System.Drawing.Size(200, 20);
			this.Combo_baddproduct.TabIndex = 10;
			this.Combo_baddproduct.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_baddproduct_KeyPress);
			// 
			// Page_sms
			// 
			this.Page_sms.Controls.Add(this.panel_SMS);
			this.Page_sms.Controls.Add(this.groupBox14);
			this.Page_sms.Controls.Add(this.groupBox15);
			this.Page_sms.Location = new System.Drawing.Point(4, 21);
			this.Page_sms.Name = "Page_sms";
			this.Page_sms.Size = new System.Drawing.Size(576, 375);
			this.Page_sms.TabIndex = 5;
			this.Page_sms.Text = "문자";
			// 
			// panel_SMS
			// 
			this.panel_SMS.Controls.Add(this.lbl_sms_contents);
			this.panel_SMS.Controls.Add(this.tb_sms_content);
			this.panel_SMS.Controls.Add(this.Label_byte);
			this.panel_SMS.Controls.Add(this.label43);
			this.panel_SMS.Controls.Add(this.btnClear4);
			this.panel_SMS.Controls.Add(this.btn_sms_close);
			this.panel_SMS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_SMS.Location = new System.Drawing.Point(144, 40);
			this.panel_SMS.Name = "panel_SMS";
			this.panel_SMS.Size = new System.Drawing.Size(300, 220);
			this.panel_SMS.TabIndex = 0;
			this.panel_SMS.Visible = false;
			// 
			// lbl_sms_contents
			// 
			this.lbl_sms_contents.Location = new System.Drawing.Point(8, 8);
			this.lbl_sms_contents.Name = "lbl_sms_contents";
			this.lbl_sms_contents.Size = new System.Drawing.Size(200, 16);
			this.lbl_sms_contents.TabIndex = 0;
			this.lbl_sms_contents.Text = "";
			// 
			// tb_sms_content
			// 
			this.tb_sms_content.Location = new System.Drawing.Point(8, 28);
			this.tb_sms_content.Multiline = true;
			this.tb_sms_content.Name = "tb_sms_content";
			this.tb_sms_content.Size = new System.Drawing.Size(282, 140);
			this.tb_sms_content.TabIndex = 1;
			this.tb_sms_content.Text = "";
			this.tb_sms_content.TextChanged += new System.EventHandler(this.tb_sms_content_TextChanged);
			// 
			// Label_byte
			// 
			this.Label_byte.Location = new System.Drawing.Point(8, 176);
			this.Label_byte.Name = "Label_byte";
			this.Label_byte.Size = new System.Drawing.Size(40, 16);
			this.Label_byte.TabIndex = 2;
			this.Label_byte.Text = "0";
			this.Label_byte.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(48, 176);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(60, 16);
			this.label43.TabIndex = 3;
			this.label43.Text = "/ 90 byte";
			// 
			// btnClear4
			// 
			this.btnClear4.Location = new System.Drawing.Point(140, 188);
			this.btnClear4.Name = "btnClear4";
			this.btnClear4.Size = new System.Drawing.Size(72, 23);
			this.btnClear4.TabIndex = 4;
			this.btnClear4.Text = "기본문구";
			this.btnClear4.Click += new System.EventHandler(this.btnClear4_Click);
			// 
			// btn_sms_close
			// 
			this.btn_sms_close.Location = new System.Drawing.Point(218, 188);
			this.btn_sms_close.Name = "btn_sms_close";
			this.btn_sms_close.Size = new System.Drawing.Size(72, 23);
			this.btn_sms_close.TabIndex = 5;
			this.btn_sms_close.Text = "확인";
			this.btn_sms_close.Click += new System.EventHandler(this.btn_sms_close_Click);
			// 
			// groupBox14
			// 
			this.groupBox14.Controls.Add(this.chk_SMS_TAX);
			this.groupBox14.Controls.Add(this.btn_sms_Tax);
			this.groupBox14.Controls.Add(this.btn_sms_TaxRe);
			this.groupBox14.Controls.Add(this.btn_sms_NoTax);
			this.groupBox14.Controls.Add(this.btn_sms_NoTaxRe);
			this.groupBox14.Controls.Add(this.label44);
			this.groupBox14.Controls.Add(this.tb_sms_sender);
			this.groupBox14.Controls.Add(this.btn_sms_regi);
			this.groupBox14.Location = new System.Drawing.Point(8, 8);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(560, 150);
			this.groupBox14.TabIndex = 1;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "세금계산서 문자";
			// 
			// chk_SMS_TAX
			// 
			this.chk_SMS_TAX.Location = new System.Drawing.Point(12, 20);
			this.chk_SMS_TAX.Name = "chk_SMS_TAX";
			this.chk_SMS_TAX.Size = new System.Drawing.Size(400, 20);
			this.chk_SMS_TAX.TabIndex = 0;
			this.chk_SMS_TAX.Text = "세금계산서를 보낼 때 받는 쪽에 문자 자동 발신";
			this.chk_SMS_TAX.CheckedChanged += new System.EventHandler(this.chk_SMS_TAX_CheckedChanged);
			// 
			// btn_sms_Tax
			// 
			this.btn_sms_Tax.Enabled = false;
			this.btn_sms_Tax.Location = new System.Drawing.Point(12, 48);
			this.btn_sms_Tax.Name = "btn_sms_Tax";
			this.btn_sms_Tax.Size = new System.Drawing.Size(120, 23);
			this.btn_sms_Tax.TabIndex = 1;
			this.btn_sms_Tax.Tag = "";
			this.btn_sms_Tax.Text = "세금계산서";
			this.btn_sms_Tax.Click += new System.EventHandler(this.btn_sms_tax_Click);
			// 
			// btn_sms_TaxRe
			// 
			this.btn_sms_TaxRe.Enabled = false;
			this.btn_sms_TaxRe.Location = new System.Drawing.Point(138, 48);
			this.btn_sms_TaxRe.Name = "btn_sms_TaxRe";
			this.btn_sms_TaxRe.Size = new System.Drawing.Size(120, 23);
			this.btn_sms_TaxRe.TabIndex = 2;
			this.btn_sms_TaxRe.Tag = "";
			this.btn_sms_TaxRe.Text = "수정세금계산서";
			this.btn_sms_TaxRe.Click += new System.EventHandler(this.btn_sms_taxRe_Click);
			// 
			// btn_sms_NoTax
			// 
			this.btn_sms_NoTax.Enabled = false;
			this.btn_sms_NoTax.Location = new System.Drawing.Point(264, 48);
			this.btn_sms_NoTax.Name = "btn_sms_NoTax";
			this.btn_sms_NoTax.Size = new System.Drawing.Size(120, 23);
			this.btn_sms_NoTax.TabIndex = 3;
			this.btn_sms_NoTax.Tag = "";
			this.btn_sms_NoTax.Text = "계산서";
			this.btn_sms_NoTax.Click += new System.EventHandler(this.btn_sms_NoTax_Click);
			// 
			// btn_sms_NoTaxRe
			// 
			this.btn_sms_NoTaxRe.Enabled = false;
			this.btn_sms_NoTaxRe.Location = new System.Drawing.Point(390, 48);
			this.btn_sms_NoTaxRe.Name = "btn_sms_NoTaxRe";
			this.btn_sms_NoTaxRe.Size = new System.Drawing.Size(120, 23);
			this.btn_sms_NoTaxRe.TabIndex = 4;
			this.btn_sms_NoTaxRe.Tag = "";
			this.btn_sms_NoTaxRe.Text = "수정계산서";
			this.btn_sms_NoTaxRe.Click += new System.EventHandler(this.btn_sms_NoTaxRe_Click);
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(12, 88);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(80, 16);
			this.label44.TabIndex = 5;
			this.label44.Text = "발신번호";
			// 
			// tb_sms_sender
			// 
			this.tb_sms_sender.Location = new System.Drawing.Point(96, 84);
			this.tb_sms_sender.Name = "tb_sms_sender";
			this.tb_sms_sender.Size = new System.Drawing.Size(160, 21);
			this.tb_sms_sender.TabIndex = 6;
			this.tb_sms_sender.Text = "";
			// 
			// btn_sms_regi
			// 
			this.btn_sms_regi.Location = new System.Drawing.Point(264, 83);
			this.btn_sms_regi.Name = "btn_sms_regi";
			this.btn_sms_regi.Size = new System.Drawing.Size(120, 23);
			this.btn_sms_regi.TabIndex = 7;
			this.btn_sms_regi.Text = "발신번호 등록";
			this.btn_sms_regi.Click += new System.EventHandler(this.btn_sms_regi_Click);
			// 
			// groupBox15
			// 
			this.groupBox15.Controls.Add(this.chk_SMS_FAX);
			this.groupBox15.Controls.Add(this.btn_sms_Fax);
			this.groupBox15.Controls.Add(this.label45);
			this.groupBox15.Controls.Add(this.txt_SMS_FAX);
			this.groupBox15.Location = new System.Drawing.Point(8, 164);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(560, 100);
			this.groupBox15.TabIndex = 2;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "팩스 문자";
			// 
			// chk_SMS_FAX
			// 
			this.chk_SMS_FAX.Location = new System.Drawing.Point(12, 20);
			this.chk_SMS_FAX.Name = "chk_SMS_FAX";
			this.chk_SMS_FAX.Size = new System.Drawing.Size(400, 20);
			this.chk_SMS_FAX.TabIndex = 0;
			this.chk_SMS_FAX.Text = "팩스를 보낼 때 받는 쪽에 문자 자동 발신";
			this.chk_SMS_FAX.CheckedChanged += new System.EventHandler(this.chk_SMS_FAX_CheckedChanged);
			// 
			// btn_sms_Fax
			// 
			this.btn_sms_Fax.Enabled = false;
			this.btn_sms_Fax.Location = new System.Drawing.Point(12, 48);
			this.btn_sms_Fax.Name = "btn_sms_Fax";
			this.btn_sms_Fax.Size = new System.Drawing.Size(120, 23);
			this.btn_sms_Fax.TabIndex = 1;
			this.btn_sms_Fax.Tag = "";
			this.btn_sms_Fax.Text = "팩스";
			this.btn_sms_Fax.Click += new System.EventHandler(this.btn_sms_Fax_Click);
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(140, 52);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(70, 16);
			this.label45.TabIndex = 2;
			this.label45.Text = "회신번호";
			// 
			// txt_SMS_FAX
			// 
			this.txt_SMS_FAX.Enabled = false;
			this.txt_SMS_FAX.Location = new System.Drawing.Point(214, 48);
			this.txt_SMS_FAX.Name = "txt_SMS_FAX";
			this.txt_SMS_FAX.Size = new System.Drawing.Size(160, 21);
			this.txt_SMS_FAX.TabIndex = 3;
			this.txt_SMS_FAX.Text = "";
			// 
			// Tabcontrol
			// 
			this.Tabcontrol.Controls.Add(this.Page_basic);
			this.Tabcontrol.Controls.Add(this.Page_office);
			this.Tabcontrol.Controls.Add(this.Page_print);
			this.Tabcontrol.Controls.Add(this.Page_tran);
			this.Tabcontrol.Controls.Add(this.Page_barcode);
			this.Tabcontrol.Controls.Add(this.Page_sms);
			this.Tabcontrol.Location = new System.Drawing.Point(8, 8);
			this.Tabcontrol.Name = "Tabcontrol";
			this.Tabcontrol.SelectedIndex = 0;
			this.Tabcontrol.Size = new System.Drawing.Size(584, 400);
			this.Tabcontrol.TabIndex = 0;
			// 
			// Button_ok
			// 
			this.Button_ok.Location = new System.Drawing.Point(432, 416);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.Size = new System.Drawing.Size(76, 23);
			this.Button_ok.TabIndex = 1;
			this.Button_ok.Text = "확인(&S)";
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button_cancel.Location = new System.Drawing.Point(516, 416);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Size = new System.Drawing.Size(76, 23);
			this.Button_cancel.TabIndex = 2;
			this.Button_cancel.Text = "취소";
			// 
			// Browser
			// 
			this.Browser.Location = new System.Drawing.Point(8, 448);
			this.Browser.Name = "Browser";
			this.Browser.Size = new System.Drawing.Size(584, 160);
			this.Browser.TabIndex = 3;
			this.Browser.NavigateComplete2 += new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(this.Browser_NavigateComplete);
			// 
			// INPUTCONFIG
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.Button_cancel;
			this.ClientSize = new System.Drawing.Size(600, 616);
			this.Controls.Add(this.Browser);
			this.Controls.Add(this.Tabcontrol);
			this.Controls.Add(this.Button_ok);
			this.Controls.Add(this.Button_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTCONFIG";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "환경설정";
			this.Activated += new System.EventHandler(this.INPUTCONFIG_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.INPUTCONFIG_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.Browser)).EndInit();
			this.Tabcontrol.ResumeLayout(false);
			this.Page_basic.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.Page_office.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.Page_print.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.Page_tran.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.Page_barcode.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			this.Page_sms.ResumeLayout(false);
			this.panel_SMS.ResumeLayout(false);
			this.groupBox14.ResumeLayout(false);
			this.groupBox15.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
