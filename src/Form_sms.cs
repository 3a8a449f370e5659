/*
 * Lets the user compose short (SMS) or long (LMS) text messages, build a list of recipient mobile
 * numbers and send them through DB_SMS_DAOU, with the point balance and the registered sender
 * numbers read through DBBILL_mysql. The constructor loads the web id, restores the last sender
 * number from the registry and refreshes balance and senders. Recipients come from typed numbers,
 * the customer search list or add_user_list, and each must pass mobile_check. List_sms and
 * List_sms_name are parallel lists, one name per number at the same index, and every add and
 * remove path touches both. Sending checks balance, content and recipients, saves the sender
 * number, sends, records the count and refreshes the balance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Net.Sockets;
using MySql.Data.MySqlClient;
namespace selvalin
{
	/// <summary>
	/// Form_sms에 대한 요약 설명입니다.
	/// </summary>
	public class Form_sms : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created in the constructor at size 0x0, so it is never visible; it loads the
		/// sender-number registration page, and its NavigateComplete2 event is handled by
		/// Browser_NavigateComplete.
		/// </summary>
		private AxSHDocVw.AxWebBrowser webBrowser;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.Windows.Forms.TabPage page_SMS;
		private System.Windows.Forms.TabPage page_LMS;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// Hidden list holding the customer name for the List_sms entry at the same index; numbers
		/// typed by hand get an empty string here.
		/// </summary>
		private System.Windows.Forms.ListBox List_sms_name;
		private System.Windows.Forms.TabControl tabSms;
		private System.Windows.Forms.TabControl Tab_main;
		private System.Windows.Forms.TabPage Tab_customer;
		private MAIN Main;
		private System.Windows.Forms.ListView Listview_customer;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button btn_sms_send;
		private System.Windows.Forms.Button btn_sms_cancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Txt_search;
		/// <summary>
		/// Recipient numbers with hyphens removed; its item count is what update_count shows and
		/// what the send checks charge against.
		/// </summary>
		private System.Windows.Forms.ListBox List_sms;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tb_sms_sender_count;
		private System.Windows.Forms.Button btn_sms_all_del;
		private System.Windows.Forms.CheckBox check_Schedule;
		private System.Windows.Forms.Button Btn_save;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btn_select;
		private System.Windows.Forms.TextBox Txt_c_name;
		private System.Windows.Forms.TextBox tb_sms;
		private string web_pass;
		/// <summary>
		/// Web id from the admin serial data; it is passed to every balance, sender and send call
		/// and put into the registration page URL.
		/// </summary>
		private string web_id;
		/// <summary>
		/// Fallback text for the sender combo when Registry_savephone finds it empty.
		/// </summary>
		private string send_number;
		private System.Windows.Forms.Button btn_sms_recharge;
		/// <summary>
		/// Connected in the constructor and used for the point balance, the sender list and
		/// recording send counts.
		/// </summary>
		private DBBILL_mysql db_ms;
		private System.Windows.Forms.Button btn_sms_info;
		private System.Windows.Forms.Button btn_sms_reflash;
		private System.Windows.Forms.TextBox tb_sms_reciver;
		private System.Windows.Forms.Button Btn_search;
		private System.Windows.Forms.Button btn_sms_add_reciver;
		private System.Windows.Forms.Button btn_sms_del;
		private System.Windows.Forms.Button Btn_search_all;
		/// <summary>
		/// Lets Form_sms_Load run its refresh only on the first Load of this instance.
		/// </summary>
		private bool first = true;
		private System.Windows.Forms.Button Btn_select_all;
		private System.Windows.Forms.TextBox tb_sms_contents;
		private System.Windows.Forms.TextBox tb_sms_contents2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btn_sms_regi;
		private System.Windows.Forms.ComboBox tb_sms_sender;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox tb_lms_contents;
		private System.Windows.Forms.TextBox tb_lms_subject;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private DBCONN Dbconn;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label Label_byte;
		private System.Windows.Forms.Label Label_byte2;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.CheckBox check_LMS;
		private System.Windows.Forms.Label Label_byte_lms;
		private System.Windows.Forms.DateTimePicker date_Schedule;

		private System.ComponentModel.Container components = null;
		public Form_sms(MAIN mainform,DBCONN dbconn)
		{
			// Windows Form 디자이너 지원에 필요합니다.
			InitializeComponent();
			// db_ms must be built and connected here, before sms_reflash below uses it.
			this.Dbconn = dbconn;
			db_ms = new DBBILL_mysql(Dbconn);
			db_ms.connect();
			Main = mainform;
			// Index 1 of the admin serial array is taken as the web id.
			string[] admin_Serial = Dbconn.Db_load_admin_serial();
			// An empty id only shows a warning; construction goes on with the empty value.
			if (admin_Serial[1].Equals(""))
			{
				System.Windows.Forms.MessageBox.Show("사업장 설정에서 웹아이디가 입력되어 있지 않습니다.");
			}
			
			this.web_id = admin_Serial[1];
			Txt_c_name.Text = web_id;
			// Load mode (0) reads the saved sender number into the combo and does not overwrite
			// the stored value.
			Registry_savephone(0);
			sms_reflash();
			// Adding the browser at zero size lets it navigate and raise events without appearing
			// on the form.
			webBrowser = new AxSHDocVw.AxWebBrowser();
			this.Controls.Add(webBrowser);
			this.webBrowser.Location = new System.Drawing.Point(20, 80);
			this.webBrowser.Size = new System.Drawing.Size(0, 0);
			this.webBrowser.TabIndex = 0;
			webBrowser.NavigateComplete2 += new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(Browser_NavigateComplete);
			
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_sms));
            this.tabSms = new System.Windows.Forms.TabControl();
            this.page_SMS = new System.Windows.Forms.TabPage();
            this.Label_byte = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.Label_byte2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.check_LMS = new System.Windows.Forms.CheckBox();
            this.tb_sms_contents2 = new System.Windows.Forms.TextBox();
            this.tb_sms_contents = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.page_LMS = new System.Windows.Forms.TabPage();
            this.Label_byte_lms = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_lms_subject = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tb_lms_contents = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tb_sms_sender = new System.Windows.Forms.ComboBox();
            this.btn_sms_regi = new System.Windows.Forms.Button();
            this.btn_sms_del = new System.Windows.Forms.Button();
            this.btn_sms_add_reciver = new System.Windows.Forms.Button();
            this.btn_sms_cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.date_Schedule = new System.Windows.Forms.DateTimePicker();
            this.check_Schedule = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btn_sms_all_del = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_sms_sender_count = new System.Windows.Forms.TextBox();
            this.List_sms = new System.Windows.Forms.ListBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.tb_sms_reciver = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Txt_search = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Btn_search_all = new System.Windows.Forms.Button();
            this.Btn_search = new System.Windows.Forms.Button();
            this.btn_select = new System.Windows.Forms.Button();
            this.Btn_select_all = new System.Windows.Forms.Button();
            this.Tab_main = new System.Windows.Forms.TabControl();
            this.Tab_customer = new System.Windows.Forms.TabPage();
            this.Listview_customer = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_sms_reflash = new System.Windows.Forms.Button();
            this.btn_sms_info = new System.Windows.Forms.Button();
            this.btn_sms_recharge = new System.Windows.Forms.Button();
            this.tb_sms = new System.Windows.Forms.TextBox();
            this.Txt_c_name = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_sms_send = new System.Windows.Forms.Button();
            this.List_sms_name = new System.Windows.Forms.ListBox();
            this.Btn_save = new System.Windows.Forms.Button();
            this.tabSms.SuspendLayout();
            this.page_SMS.SuspendLayout();
            this.page_LMS.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.Tab_main.SuspendLayout();
            this.Tab_customer.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSms
            // 
            this.tabSms.Controls.Add(this.page_SMS);
            this.tabSms.Controls.Add(this.page_LMS);
            this.tabSms.Location = new System.Drawing.Point(10, 19);
            this.tabSms.Name = "tabSms";
            this.tabSms.SelectedIndex = 0;
            this.tabSms.Size = new System.Drawing.Size(280, 563);
            this.tabSms.TabIndex = 0;
            // 
            // page_SMS
            // 
            this.page_SMS.BackColor = System.Drawing.Color.White;
            this.page_SMS.Controls.Add(this.Label_byte);
            this.page_SMS.Controls.Add(this.label13);
            this.page_SMS.Controls.Add(this.label14);
            this.page_SMS.Controls.Add(this.Label_byte2);
            this.page_SMS.Controls.Add(this.label10);
            this.page_SMS.Controls.Add(this.label9);
            this.page_SMS.Controls.Add(this.label6);
            this.page_SMS.Controls.Add(this.check_LMS);
            this.page_SMS.Controls.Add(this.tb_sms_contents2);
            this.page_SMS.Controls.Add(this.tb_sms_contents);
            this.page_SMS.Controls.Add(this.pictureBox1);
            this.page_SMS.Location = new System.Drawing.Point(4, 21);
            this.page_SMS.Name = "page_SMS";
            this.page_SMS.Size = new System.Drawing.Size(272, 538);
            this.page_SMS.TabIndex = 0;
            this.page_SMS.Text = "SMS";
            // 
            // Label_byte
            // 
            this.Label_byte.Location = new System.Drawing.Point(120, 232);
            this.Label_byte.Name = "Label_byte";
            this.Label_byte.Size = new System.Drawing.Size(46, 18);
            this.Label_byte.TabIndex = 10;
            this.Label_byte.Text = "0";
            this.Label_byte.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(144, 232);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 18);
            this.label13.TabIndex = 9;
            this.label13.Text = "/ 90";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(184, 232);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 18);
            this.label14.TabIndex = 8;
            this.label14.Text = "바이트";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label_byte2
            // 
            this.Label_byte2.Location = new System.Drawing.Point(120, 408);
            this.Label_byte2.Name = "Label_byte2";
            this.Label_byte2.Size = new System.Drawing.Size(46, 18);
            this.Label_byte2.TabIndex = 7;
            this.Label_byte2.Text = "0";
            this.Label_byte2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(144, 408);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 18);
            this.label10.TabIndex = 6;
            this.label10.Text = "/ 90";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(184, 408);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 18);
            this.label9.TabIndex = 5;
            this.label9.Text = "바이트";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(40, 464);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 4;
            this.label6.Text = "발신번호 :";
            // 
            // check_LMS
            // 
            this.check_LMS.Checked = true;
            this.check_LMS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.check_LMS.Location = new System.Drawing.Point(36, 432);
            this.check_LMS.Name = "check_LMS";
            this.check_LMS.Size = new System.Drawing.Size(200, 24);
            this.check_LMS.TabIndex = 3;
            this.check_LMS.Text = "90바이트 초과시 자동 LMS전환";
            // 
            // tb_sms_contents2
            // 
            this.tb_sms_contents2.Location = new System.Drawing.Point(36, 264);
            this.tb_sms_contents2.MaxLength = 90;
            this.tb_sms_contents2.Multiline = true;
            this.tb_sms_contents2.Name = "tb_sms_contents2";
            this.tb_sms_contents2.Size = new System.Drawing.Size(200, 136);
            this.tb_sms_contents2.TabIndex = 2;
            this.tb_sms_contents2.Text = "";
            this.tb_sms_contents2.TextChanged += new System.EventHandler(this.tb_sms_contents2_TextChanged);
            // 
            // tb_sms_contents
            // 
            this.tb_sms_contents.Location = new System.Drawing.Point(36, 88);
            this.tb_sms_contents.MaxLength = 90;
            this.tb_sms_contents.Multiline = true;
            this.tb_sms_contents.Name = "tb_sms_contents";
            this.tb_sms_contents.Size = new System.Drawing.Size(200, 136);
            this.tb_sms_contents.TabIndex = 1;
            this.tb_sms_contents.Text = "";
            this.tb_sms_contents.TextChanged += new System.EventHandler(this.tb_sms_contents_TextChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(256, 516);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // page_LMS
            // 
            this.page_LMS.BackColor = System.Drawing.Color.White;
            this.page_LMS.Controls.Add(this.Label_byte_lms);
            this.page_LMS.Controls.Add(this.label12);
            this.page_LMS.Controls.Add(this.label15);
            this.page_LMS.Controls.Add(this.tb_lms_subject);
            this.page_LMS.Controls.Add(this.label8);
            this.page_LMS.Controls.Add(this.label7);
            this.page_LMS.Controls.Add(this.tb_lms_contents);
            this.page_LMS.Controls.Add(this.pictureBox2);
            this.page_LMS.Location = new System.Drawing.Point(4, 21);
            this.page_LMS.Name = "page_LMS";
            this.page_LMS.Size = new System.Drawing.Size(272, 538);
            this.page_LMS.TabIndex = 1;
            this.page_LMS.Text = "LMS";
            // 
            // Label_byte_lms
            // 
            this.Label_byte_lms.Location = new System.Drawing.Point(104, 394);
            this.Label_byte_lms.Name = "Label_byte_lms";
            this.Label_byte_lms.Size = new System.Drawing.Size(46, 14);
            this.Label_byte_lms.TabIndex = 13;
            this.Label_byte_lms.Text = "0";
            this.Label_byte_lms.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(144, 394);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 14);
            this.label12.TabIndex = 12;
            this.label12.Text = "/ 2000";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(184, 394);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 14);
            this.label15.TabIndex = 11;
            this.label15.Text = "바이트";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_lms_subject
            // 
            this.tb_lms_subject.Location = new System.Drawing.Point(102, 436);
            this.tb_lms_subject.MaxLength = 30;
            this.tb_lms_subject.Name = "tb_lms_subject";
            this.tb_lms_subject.Size = new System.Drawing.Size(128, 21);
            this.tb_lms_subject.TabIndex = 7;
            this.tb_lms_subject.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(36, 440);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "제  목 :";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(40, 464);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 16);
            this.label7.TabIndex = 5;
            this.label7.Text = "발신번호 :";
            // 
            // tb_lms_contents
            // 
            this.tb_lms_contents.Location = new System.Drawing.Point(36, 88);
            this.tb_lms_contents.MaxLength = 2000;
            this.tb_lms_contents.Multiline = true;
            this.tb_lms_contents.Name = "tb_lms_contents";
            this.tb_lms_contents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_lms_contents.Size = new System.Drawing.Size(200, 300);
            this.tb_lms_contents.TabIndex = 1;
            this.tb_lms_contents.Text = "";
            this.tb_lms_contents.TextChanged += new System.EventHandler(this.tb_lms_contents_TextChanged);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(256, 516);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tb_sms_sender);
            this.groupBox1.Controls.Add(this.btn_sms_regi);
            this.groupBox1.Controls.Add(this.btn_sms_del);
            this.groupBox1.Controls.Add(this.btn_sms_add_reciver);
            this.groupBox1.Controls.Add(this.btn_sms_cancel);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox10);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.tabSms);
            this.groupBox1.Controls.Add(this.btn_sms_send);
            this.groupBox1.Location = new System.Drawing.Point(12, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(844, 630);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "문자 발송";
            // 
            // tb_sms_sender
            // 
            this.tb_sms_sender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tb_sms_sender.Location = new System.Drawing.Point(116, 500);
            this.tb_sms_sender.Name = "tb_sms_sender";
            this.tb_sms_sender.Size = new System.Drawing.Size(128, 20);
            this.tb_sms_sender.TabIndex = 5;
            // 
            // btn_sms_regi
            // 
            this.btn_sms_regi.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_regi.Location = new System.Drawing.Point(116, 522);
            this.btn_sms_regi.Name = "btn_sms_regi";
            this.btn_sms_regi.Size = new System.Drawing.Size(128, 24);
            this.btn_sms_regi.TabIndex = 8;
            this.btn_sms_regi.Text = "발신번호 등록";
            this.btn_sms_regi.Click += new System.EventHandler(this.btn_sms_regi_Click);
            // 
            // btn_sms_del
            // 
            this.btn_sms_del.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_del.Location = new System.Drawing.Point(456, 460);
            this.btn_sms_del.Name = "btn_sms_del";
            this.btn_sms_del.Size = new System.Drawing.Size(48, 23);
            this.btn_sms_del.TabIndex = 11;
            this.btn_sms_del.Text = "<<";
            this.btn_sms_del.Click += new System.EventHandler(this.btn_sms_del_Click);
            // 
            // btn_sms_add_reciver
            // 
            this.btn_sms_add_reciver.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_add_reciver.Location = new System.Drawing.Point(456, 432);
            this.btn_sms_add_reciver.Name = "btn_sms_add_reciver";
            this.btn_sms_add_reciver.Size = new System.Drawing.Size(48, 23);
            this.btn_sms_add_reciver.TabIndex = 10;
            this.btn_sms_add_reciver.Text = ">>";
            this.btn_sms_add_reciver.Click += new System.EventHandler(this.btn_sms_add_reciver_Click);
            // 
            // btn_sms_cancel
            // 
            this.btn_sms_cancel.Location = new System.Drawing.Point(152, 592);
            this.btn_sms_cancel.Name = "btn_sms_cancel";
            this.btn_sms_cancel.Size = new System.Drawing.Size(96, 29);
            this.btn_sms_cancel.TabIndex = 8;
            this.btn_sms_cancel.Text = "취소";
            this.btn_sms_cancel.Click += new System.EventHandler(this.btn_sms_cancel_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(296, 568);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(448, 23);
            this.label1.TabIndex = 6;
            this.label1.Text = "* 문자작성시 #을 넣으시면 해당위치에 거래처명이 입력되어 전송됩니다.";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.date_Schedule);
            this.groupBox4.Controls.Add(this.check_Schedule);
            this.groupBox4.Location = new System.Drawing.Point(296, 500);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(536, 61);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "예약전송";
            // 
            // date_Schedule
            // 
            this.date_Schedule.CustomFormat = "yyyy년 MM월 dd일 dddd tt hh시 mm분";
            this.date_Schedule.Enabled = false;
            this.date_Schedule.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.date_Schedule.Location = new System.Drawing.Point(128, 24);
            this.date_Schedule.Name = "date_Schedule";
            this.date_Schedule.Size = new System.Drawing.Size(272, 21);
            this.date_Schedule.TabIndex = 1;
            // 
            // check_Schedule
            // 
            this.check_Schedule.Location = new System.Drawing.Point(40, 24);
            this.check_Schedule.Name = "check_Schedule";
            this.check_Schedule.Size = new System.Drawing.Size(88, 24);
            this.check_Schedule.TabIndex = 0;
            this.check_Schedule.Text = "예약전송";
            this.check_Schedule.CheckedChanged += new System.EventHandler(this.check_Schedule_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btn_sms_all_del);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.tb_sms_sender_count);
            this.groupBox5.Controls.Add(this.List_sms);
            this.groupBox5.Location = new System.Drawing.Point(512, 422);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(320, 64);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "수신번호 리스트";
            // 
            // btn_sms_all_del
            // 
            this.btn_sms_all_del.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_all_del.Location = new System.Drawing.Point(224, 24);
            this.btn_sms_all_del.Name = "btn_sms_all_del";
            this.btn_sms_all_del.Size = new System.Drawing.Size(72, 23);
            this.btn_sms_all_del.TabIndex = 12;
            this.btn_sms_all_del.Text = "모두삭제";
            this.btn_sms_all_del.Click += new System.EventHandler(this.btn_sms_all_del_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(200, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "명";
            // 
            // tb_sms_sender_count
            // 
            this.tb_sms_sender_count.Location = new System.Drawing.Point(144, 24);
            this.tb_sms_sender_count.Name = "tb_sms_sender_count";
            this.tb_sms_sender_count.ReadOnly = true;
            this.tb_sms_sender_count.Size = new System.Drawing.Size(51, 21);
            this.tb_sms_sender_count.TabIndex = 4;
            this.tb_sms_sender_count.Text = "";
            // 
            // List_sms
            // 
            this.List_sms.ItemHeight = 12;
            this.List_sms.Location = new System.Drawing.Point(16, 16);
            this.List_sms.Name = "List_sms";
            this.List_sms.Size = new System.Drawing.Size(120, 40);
            this.List_sms.TabIndex = 3;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.tb_sms_reciver);
            this.groupBox10.Location = new System.Drawing.Point(296, 425);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(151, 61);
            this.groupBox10.TabIndex = 3;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "수신번호 추가";
            // 
            // tb_sms_reciver
            // 
            this.tb_sms_reciver.Location = new System.Drawing.Point(8, 24);
            this.tb_sms_reciver.Name = "tb_sms_reciver";
            this.tb_sms_reciver.Size = new System.Drawing.Size(136, 21);
            this.tb_sms_reciver.TabIndex = 1;
            this.tb_sms_reciver.Text = "";
            this.tb_sms_reciver.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_sms_reciver_KeyPress);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Txt_search);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.Btn_search_all);
            this.groupBox3.Controls.Add(this.Btn_search);
            this.groupBox3.Controls.Add(this.btn_select);
            this.groupBox3.Controls.Add(this.Btn_select_all);
            this.groupBox3.Controls.Add(this.Tab_main);
            this.groupBox3.Location = new System.Drawing.Point(296, 124);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(536, 284);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "수신번호 추가";
            // 
            // Txt_search
            // 
            this.Txt_search.Location = new System.Drawing.Point(240, 17);
            this.Txt_search.Name = "Txt_search";
            this.Txt_search.Size = new System.Drawing.Size(109, 21);
            this.Txt_search.TabIndex = 0;
            this.Txt_search.Text = "";
            this.Txt_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_search_KeyPress);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(200, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "성명 :";
            // 
            // Btn_search_all
            // 
            this.Btn_search_all.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_search_all.Location = new System.Drawing.Point(440, 16);
            this.Btn_search_all.Name = "Btn_search_all";
            this.Btn_search_all.Size = new System.Drawing.Size(80, 23);
            this.Btn_search_all.TabIndex = 12;
            this.Btn_search_all.Text = "전체보기";
            this.Btn_search_all.Click += new System.EventHandler(this.Btn_search_all_Click);
            // 
            // Btn_search
            // 
            this.Btn_search.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_search.Location = new System.Drawing.Point(352, 16);
            this.Btn_search.Name = "Btn_search";
            this.Btn_search.Size = new System.Drawing.Size(80, 23);
            this.Btn_search.TabIndex = 11;
            this.Btn_search.Text = "검 색(&F)";
            this.Btn_search.Click += new System.EventHandler(this.Btn_search_Click);
            // 
            // btn_select
            // 
            this.btn_select.BackColor = System.Drawing.SystemColors.Control;
            this.btn_select.Location = new System.Drawing.Point(112, 256);
            this.btn_select.Name = "btn_select";
            this.btn_select.Size = new System.Drawing.Size(96, 23);
            this.btn_select.TabIndex = 10;
            this.btn_select.Text = "선택추가";
            this.btn_select.Click += new System.EventHandler(this.Btn_select_Click);
            // 
            // Btn_select_all
            // 
            this.Btn_select_all.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_select_all.Location = new System.Drawing.Point(8, 256);
            this.Btn_select_all.Name = "Btn_select_all";
            this.Btn_select_all.Size = new System.Drawing.Size(96, 23);
            this.Btn_select_all.TabIndex = 9;
            this.Btn_select_all.Text = "전체추가";
            this.Btn_select_all.Click += new System.EventHandler(this.Btn_select_all_Click);
            // 
            // Tab_main
            // 
            this.Tab_main.Controls.Add(this.Tab_customer);
            this.Tab_main.Location = new System.Drawing.Point(9, 24);
            this.Tab_main.Name = "Tab_main";
            this.Tab_main.SelectedIndex = 0;
            this.Tab_main.Size = new System.Drawing.Size(517, 229);
            this.Tab_main.TabIndex = 0;
            // 
            // Tab_customer
            // 
            this.Tab_customer.Controls.Add(this.Listview_customer);
            this.Tab_customer.Location = new System.Drawing.Point(4, 21);
            this.Tab_customer.Name = "Tab_customer";
            this.Tab_customer.Size = new System.Drawing.Size(509, 204);
            this.Tab_customer.TabIndex = 0;
            this.Tab_customer.Text = "거래처 검색";
            // 
            // Listview_customer
            // 
            this.Listview_customer.CheckBoxes = true;
            this.Listview_customer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader2,
                        this.columnHeader3,
                        this.columnHeader4});
            this.Listview_customer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Listview_customer.FullRowSelect = true;
            this.Listview_customer.GridLines = true;
            this.Listview_customer.Location = new System.Drawing.Point(0, 0);
            this.Listview_customer.Name = "Listview_customer";
            this.Listview_customer.Size = new System.Drawing.Size(509, 204);
            this.Listview_customer.TabIndex = 0;
            this.Listview_customer.View = System.Windows.Forms.View.Details;
            this.Listview_customer.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.Listview_customer_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 30;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "거래처코드";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "거래처명";
            this.columnHeader3.Width = 250;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "핸드폰";
            this.columnHeader4.Width = 120;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_sms_reflash);
            this.groupBox2.Controls.Add(this.btn_sms_info);
            this.groupBox2.Controls.Add(this.btn_sms_recharge);
            this.groupBox2.Controls.Add(this.tb_sms);
            this.groupBox2.Controls.Add(this.Txt_c_name);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(296, 23);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(536, 88);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "문자 결제정보";
            // 
            // btn_sms_reflash
            // 
            this.btn_sms_reflash.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_reflash.Location = new System.Drawing.Point(240, 52);
            this.btn_sms_reflash.Name = "btn_sms_reflash";
            this.btn_sms_reflash.Size = new System.Drawing.Size(120, 23);
            this.btn_sms_reflash.TabIndex = 14;
            this.btn_sms_reflash.Text = "새로고침";
            this.btn_sms_reflash.Click += new System.EventHandler(this.btn_sms_reflash_Click);
            // 
            // btn_sms_info
            // 
            this.btn_sms_info.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_info.Location = new System.Drawing.Point(368, 24);
            this.btn_sms_info.Name = "btn_sms_info";
            this.btn_sms_info.Size = new System.Drawing.Size(128, 23);
            this.btn_sms_info.TabIndex = 13;
            this.btn_sms_info.Text = "문자 사용내역 조회";
            this.btn_sms_info.Click += new System.EventHandler(this.btn_sms_info_Click);
            // 
            // btn_sms_recharge
            // 
            this.btn_sms_recharge.BackColor = System.Drawing.SystemColors.Control;
            this.btn_sms_recharge.Location = new System.Drawing.Point(240, 24);
            this.btn_sms_recharge.Name = "btn_sms_recharge";
            this.btn_sms_recharge.Size = new System.Drawing.Size(120, 23);
            this.btn_sms_recharge.TabIndex = 12;
            this.btn_sms_recharge.Text = "문자 충전하기";
            this.btn_sms_recharge.Click += new System.EventHandler(this.btn_sms_rechange_Click);
            // 
            // tb_sms
            // 
            this.tb_sms.Location = new System.Drawing.Point(112, 52);
            this.tb_sms.Name = "tb_sms";
            this.tb_sms.ReadOnly = true;
            this.tb_sms.Size = new System.Drawing.Size(109, 21);
            this.tb_sms.TabIndex = 4;
            this.tb_sms.Text = "";
            // 
            // Txt_c_name
            // 
            this.Txt_c_name.Location = new System.Drawing.Point(112, 24);
            this.Txt_c_name.Name = "Txt_c_name";
            this.Txt_c_name.ReadOnly = true;
            this.Txt_c_name.Size = new System.Drawing.Size(109, 21);
            this.Txt_c_name.TabIndex = 3;
            this.Txt_c_name.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "충전된 포인트:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "사용자 아이디:";
            // 
            // btn_sms_send
            // 
            this.btn_sms_send.Location = new System.Drawing.Point(48, 592);
            this.btn_sms_send.Name = "btn_sms_send";
            this.btn_sms_send.Size = new System.Drawing.Size(96, 29);
            this.btn_sms_send.TabIndex = 7;
            this.btn_sms_send.Text = "전송";
            this.btn_sms_send.Click += new System.EventHandler(this.btn_sms_send_Click);
            // 
            // List_sms_name
            // 
            this.List_sms_name.ItemHeight = 12;
            this.List_sms_name.Location = new System.Drawing.Point(144, 8);
            this.List_sms_name.Name = "List_sms_name";
            this.List_sms_name.Size = new System.Drawing.Size(144, 40);
            this.List_sms_name.TabIndex = 2;
            this.List_sms_name.Visible = false;
            // 
            // Btn_save
            // 
            this.Btn_save.Location = new System.Drawing.Point(752, 648);
            this.Btn_save.Name = "Btn_save";
            this.Btn_save.Size = new System.Drawing.Size(96, 29);
            this.Btn_save.TabIndex = 9;
            this.Btn_save.Text = "닫기";
            this.Btn_save.Click += new System.EventHandler(this.Btn_save_Click);
            // 
            // Form_sms
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(861, 693);
            this.Controls.Add(this.Btn_save);
            this.Controls.Add(this.List_sms_name);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_sms";
            this.Text = "문자 발송";
            this.tabSms.ResumeLayout(false);
            this.page_SMS.ResumeLayout(false);
            this.page_LMS.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.Tab_main.ResumeLayout(false);
            this.Tab_customer.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// Builds a customer row from named DataRow columns and keeps c_num in Tag;
		/// fill_customer_list fills the same list by column index instead.
		/// </summary>
		public void add_list(DataRow dr)
		{
			System.Windows.Forms.ListViewItem i1;//고객명
			i1 = new System.Windows.Forms.ListViewItem();
			i1.Tag = dr["c_num"];
			i1.SubItems.Add(dr["cnum"].ToString());
			i1.SubItems.Add(dr["c_name"].ToString());
			i1.SubItems.Add(dr["c_phone"].ToString());
			i1.SubItems.Add(dr["c_point"].ToString());
			i1.SubItems.Add(dr["c_etc"].ToString());
			this.Listview_customer.Items.Add(i1);
		}

		/// <summary>
		/// Call after every change to List_sms so the read-only count box matches it.
		/// </summary>
		public void update_count()
		{
			tb_sms_sender_count.Text = List_sms.Items.Count.ToString();
		}

		/// <summary>
		/// Reloads the sender combo and the point balance. A balance of -1 from SMScheckCount is
		/// treated as a failed login and closes the form. A balance below 20 only warns, and 20 is
		/// the per-SMS price given in that warning.
		/// </summary>
		private void sms_reflash()
		{
			try
			{
				db_ms.SMScheckCaller(web_id, ref tb_sms_sender);
				int point = db_ms.SMScheckCount(web_id);
				if(point==-1)
				{
					MessageBox.Show("아이디나 비밀번호가 맞지 않습니다.\n기초자료등록 - 자사정보등록 에서 입력내용을 확인해주십시요.");
					// Close does not end this method, so the sender-list check below still runs
					// before the form goes away.
					this.Close();
				}
				else
				{
					if(point<20)
					{
						MessageBox.Show("충전된 문자를 모두 사용하셨습니다(건당 SMS : 20포인트, LMS : 50포인트). '문자 충전하기'버튼을 눌러 충전후 사용해주십시요.");
					}
					tb_sms.Text = point.ToString();
				}
				// An empty sender combo only warns here; sending is stopped later by the
				// empty-text check in btn_sms_send_Click.
				if(tb_sms_sender.Items.Count==0)
				{
					MessageBox.Show("발신자 번호가 등록되어 있지 않습니다. \n'발신번호 등록'버튼을 눌러 발신번호를 인증후 사용해 주십시요.\n\n2015년 10월 16일부터 문자발신번호 사전등록제가 시행되었습니다.\n발신하고자 하는 전화번호/휴대폰 번호를 인증을 받으셔야 문자발송을\n사용하실수 있습니다.");
					return;
				}
			}
			catch(Exception err)
			{
				// Any exception is handed to Dbconn.exception instead of propagating, so a failed
				// refresh leaves tb_sms as it was.
				Dbconn.exception(err.ToString());
			}

		}
		/// <summary>
		/// type 1 stores the current sender text under the current-user key, and any other value
		/// loads the stored text into the combo. In both cases an empty combo text then falls back
		/// to send_number.
		/// </summary>
		private void Registry_savephone(int type)//번호관리
		{
			Microsoft.Win32.RegistryKey regkey;
			regkey = Microsoft.Win32.Registry.CurrentUser;  
			// CreateSubKey opens the key or creates it if absent, so the reads and writes below
			// always have a key.
			regkey =  regkey.CreateSubKey("SOFTWARE\\EasyPanme2015"); 
			string reg_phonenum = "";
			try
			{
				// GetValue returns null for a missing value, and ToString on null throws; the
				// catch then writes an empty value so that later reads succeed.
				reg_phonenum = regkey.GetValue("sms_sendphone").ToString();
			}
			catch
			{
				regkey.SetValue("sms_sendphone","");
			}
			if(type==1)//저장
			{
		
				regkey.SetValue("sms_sendphone",tb_sms_sender.Text);
			}
			else
			{
				// A blank stored value leaves the combo text unchanged.
				if(reg_phonenum!=null&&reg_phonenum.Trim()!="")
				{
					tb_sms_sender.Text = reg_phonenum;
				}
			}
			if(tb_sms_sender.Text.Trim()=="")
			{
				tb_sms_sender.Text = send_number;
				
			}
		}

		/// <summary>
		/// Counts bytes with Encoding.Default, the system ANSI code page. On a double-byte code
		/// page a Hangul character counts 2 and an ASCII character 1, so 40 Hangul characters plus
		/// 10 digits give 90 and take the equal branch.
		/// </summary>
		private void tb_sms_contents_TextChanged(object sender, System.EventArgs e)
		{
			string bytevalue = tb_sms_contents.Text;
			int max_Byte = 90;
			int data_lenth = System.Text.Encoding.Default.GetByteCount(bytevalue);
			if(data_lenth>max_Byte)
			{
				// Assigning the shortened Text raises TextChanged again, so the handler repeats on
				// the shorter text until it is at or below 90 bytes. For example, 89 bytes plus
				// one 2-byte character gives 91, and dropping that character returns to 89.
				bytevalue = bytevalue.Substring(0,bytevalue.Length-1);
				tb_sms_contents.Text = bytevalue;
				tb_sms_contents.SelectionStart = bytevalue.Length;
				// With auto-switch checked, the text is copied to the LMS tab and the cursor is
				// put at its end so typing continues there; otherwise focus moves to the second
				// SMS box.
				if(check_LMS.Checked)
				{
					tabSms.SelectedTab = page_LMS;
					tb_lms_contents.Text = tb_sms_contents.Text;
					tb_lms_contents.Focus();
					tb_lms_contents.SelectionStart = tb_lms_contents.Text.Length;
				}
				else
				{
					tb_sms_contents2.Focus();
				}
				Label_byte.Text = "90";
				return;
			}
			else if(data_lenth==max_Byte)
			{
				// Reaching exactly 90 bytes switches in the same way, but without trimming.
				if(check_LMS.Checked)
				{
					tabSms.SelectedTab = page_LMS;
					tb_lms_contents.Text = tb_sms_contents.Text;
					tb_lms_contents.Focus();
					tb_lms_contents.SelectionStart = tb_lms_contents.Text.Length;
				}
				else
				{
					tb_sms_contents2.Focus();
				}
				Label_byte.Text = "90";
				return;
			}
			Label_byte.Text = data_lenth.ToString();
		}

		/// <summary>
		/// Uses the same byte counting as the first box but never switches tabs. Reaching or
		/// passing 90 bytes shows a warning, and passing it also drops the last character.
		/// </summary>
		private void tb_sms_contents2_TextChanged(object sender, System.EventArgs e)
		{
			string bytevalue = tb_sms_contents2.Text;
			int max_Byte = 90;
			int data_lenth = System.Text.Encoding.Default.GetByteCount(bytevalue);
			if(data_lenth>max_Byte)
			{
				bytevalue = bytevalue.Substring(0,bytevalue.Length-1);
				tb_sms_contents2.Text = bytevalue;
				tb_sms_contents2.SelectionStart = bytevalue.Length;
				System.Windows.Forms.MessageBox.Show("90 bytes 까지만 전송 가능합니다.");
				Label_byte2.Text = "90";
				return;
			}
			else if(data_lenth==max_Byte)
			{
				System.Windows.Forms.MessageBox.Show("90 bytes 까지만 전송 가능합니다.");
				Label_byte2.Text = "90";
				return;
			}
			Label_byte2.Text = data_lenth.ToString();
		}

		/// <summary>
		/// Applies the same rule with a 2000-byte limit; the trimming assignment re-enters this
		/// handler on the shorter text.
		/// </summary>
		private void tb_lms_contents_TextChanged(object sender, System.EventArgs e)
		{
			string bytevalue = tb_lms_contents.Text;
			int max_Byte = 2000;
			int data_lenth = System.Text.Encoding.Default.GetByteCount(bytevalue);
			if(data_lenth>max_Byte)
			{
				bytevalue = bytevalue.Substring(0,bytevalue.Length-1);
				tb_lms_contents.Text = bytevalue;
				tb_lms_contents.SelectionStart = bytevalue.Length;
				System.Windows.Forms.MessageBox.Show("2000 bytes 까지만 전송 가능합니다.");
				Label_byte_lms.Text = "2000";
				return;
			}
			else if(data_lenth==max_Byte)
			{
				System.Windows.Forms.MessageBox.Show("2000 bytes 까지만 전송 가능합니다.");
				Label_byte_lms.Text = "2000";
				return;
			}
			Label_byte_lms.Text = data_lenth.ToString();
		}


		private void List_sms_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Opens the page on the configured homepage through explorer.exe in a separate process;
		/// the recharge button below does the same with another path.
		/// </summary>
		private void btn_sms_info_Click(object sender, System.EventArgs e) //문자사용내역보기
		{
			System.Diagnostics.Process.Start("explorer.exe",Dbconn.strHomepage+"/html/07/05.php");
		}

		private void btn_sms_rechange_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("explorer.exe",Dbconn.strHomepage+"/board/bbs/program_point_link.php");
		}

		private void btn_sms_reflash_Click(object sender, System.EventArgs e)
		{
			sms_reflash();
		}

		/// <summary>
		/// Chooses points per message from the tab and the content: 50 on the LMS tab, 40 when the
		/// second SMS box has text, and 20 otherwise.
		/// </summary>
		private void btn_sms_send_Click(object sender, System.EventArgs e)
		{
			int per_count = 20;
			if(tabSms.SelectedTab==page_LMS)
			{
				per_count = 50;
			}
			else
			{
				if(tb_sms_contents2.Text.Trim()!="")
				{
					per_count = 40;
				}
			}
			// tb_sms holds the balance text written by sms_reflash, where -1 means the login check
			// failed.
			if(Convert.ToInt32(tb_sms.Text)==-1)
			{//아이디가 잘못되어 포인트가 잘못 읽힘
				System.Windows.Forms.MessageBox.Show("자사정보입력에 입력하신 웹 아이디와 비밀번호를 다시한번 확인해 주십시요.");
				return;
			}
			if(tb_sms_sender.Text=="")
			{
				System.Windows.Forms.MessageBox.Show("발신자 번호가 등록되어 있지 않습니다. \n등록후 사용해 주십시요.");
				return;
			}
			if(Convert.ToInt32(tb_sms.Text)<=0)
			{
				System.Windows.Forms.MessageBox.Show("충전된 포인트를 모두 사용하셨습니다. '문자 충전하기'버튼을 눌러 충전후 사용해주십시요.");
				return;
			}
			if(tabSms.SelectedTab==page_SMS)
			{
				if(tb_sms_contents.Text=="")
				{
					System.Windows.Forms.MessageBox.Show("전송할 내용을 입력해 주십시요.", "정보", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					tb_sms_contents.Focus();
					return;
				}
			}
			else
			{
				if(tb_lms_contents.Text=="")
				{
					System.Windows.Forms.MessageBox.Show("전송할 내용을 입력해 주십시요.", "정보", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					tb_lms_contents.Focus();
					return;
				}
			}
			if(List_sms.Items.Count<1)
			{
				System.Windows.Forms.MessageBox.Show("전송할 핸드폰 번호를 추가해주십시요.", "정보", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return;
			}
			// Stops when balance times per_count minus the recipient count is zero or less. For
			// example, balance 3 on the SMS tab with one box and 60 recipients gives 3*20-60 = 0,
			// so sending stops.
			if((Convert.ToInt32(tb_sms.Text)*per_count)-List_sms.Items.Count<=0)
			{
				System.Windows.Forms.MessageBox.Show("전송하고자 하는 수보다 남아있는 포인트가 작습니다.  '문자 충전하기'버튼을 눌러 충전후 사용해주십시요.");
				return;
			}
			// The prompt counts two messages per recipient when the second SMS box has text.
			// Substring(5) on the tab name gives the type, so "page_SMS" becomes "SMS".
			if(System.Windows.Forms.MessageBox.Show("총 "+( (tb_sms_contents2.Text.Trim()!="")?List_sms.Items.Count*2:List_sms.Items.Count)+"건("+tabSms.SelectedTab.Name.Substring(5)+")을 전송하시겠습니까?", "정보", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)==DialogResult.Yes)
			{
				// The sender number is stored only after the user confirms.
				Registry_savephone(1);//문자 번호 저장
				DB_SMS_DAOU db = new DB_SMS_DAOU();
				string[] dbresult;
				if( tabSms.SelectedTab==page_LMS)
				{
					// Both send calls get the List_sms and List_sms_name items as parallel
					// collections, plus the schedule flag as "1" or "0" and the picker value.
					dbresult = db.send_lms(web_id,tb_sms_sender.Text,tb_lms_subject.Text,tb_lms_contents.Text,List_sms.Items,List_sms_name.Items,(check_Schedule.Checked)?"1":"0",date_Schedule.Value);
					db_ms.sms_send_count(dbresult[1],"lms");
				}
				else
				{
					dbresult = db.send_sms(web_id,tb_sms_sender.Text,tb_sms_contents.Text,tb_sms_contents2.Text,List_sms.Items,List_sms_name.Items,(check_Schedule.Checked)?"1":"0",date_Schedule.Value);
					db_ms.sms_send_count(dbresult[1],"sms");
				}
				// An empty element 4 of the result counts as success and shows element 2 as the
				// number sent; the balance is refreshed either way.
				if(dbresult[4]=="")
				{
					System.Windows.Forms.MessageBox.Show("전송하였습니다.\n\n전송성공: "+dbresult[2]+" 건.", "정보", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
				sms_reflash();
			}

		}

		/// <summary>
		/// Clears the first message box and both recipient lists and resets the count to 0.
		/// </summary>
		private void btn_sms_cancel_Click(object sender, System.EventArgs e)
		{
			tb_sms_contents.Text = "";
			List_sms.Items.Clear();
			List_sms_name.Items.Clear();
			tb_sms_sender_count.Text = "0";
		}

		private void btn_sms_del_Click(object sender, System.EventArgs e)
		{
			if(List_sms.SelectedIndex>-1)
			{ 
				// The name is removed by index before the number, because removing the number
				// changes SelectedIndex; the Count check keeps a shorter name list from throwing.
				if(List_sms_name.Items.Count>List_sms.SelectedIndex)
				{
					List_sms_name.Items.RemoveAt(List_sms.SelectedIndex);
				}
				List_sms.Items.Remove(List_sms.SelectedItem);
				update_count();
			}

		}

		private void btn_sms_all_del_Click(object sender, System.EventArgs e)
		{
			if(System.Windows.Forms.MessageBox.Show("모두 삭제 하시겠습니까?", "정보", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning)==DialogResult.Yes)
			{ 
				List_sms.Items.Clear();
				List_sms_name.Items.Clear();
				update_count();
			}
		}

		private void Form_sms_Load(object sender, System.EventArgs e)
		{
			if(first)
			{
				first = false;
				sms_reflash();//SMS
			}
		}
		private void Btn_search_Click(object sender, System.EventArgs e)
		{
			fill_customer_list(this.Txt_search.Text);
		}
		
		/// <summary>
		/// Puts columns 0, 1, 2 and 5 of the search result into Tag, code, name and phone. An empty
		/// result keeps the current rows and only focuses the search box. Btn_search_all_Click
		/// passes an empty keyword.
		/// </summary>
		private void fill_customer_list(string keyword)
		{
			DataTable SearchDT = this.Dbconn.Db_search_office(keyword,"");
			if(SearchDT.Rows.Count==0)
			{
				this.Txt_search.Focus();
			}
			else
			{
				this.Listview_customer.Items.Clear();
				// BeginUpdate holds repainting until EndUpdate, so the rows appear at once.
				this.Listview_customer.BeginUpdate();
				int tsize = SearchDT.Rows.Count;
				for(int i=0;i<tsize ;i++)
				{
					System.Windows.Forms.ListViewItem item1 = new System.Windows.Forms.ListViewItem();
					item1.Tag = SearchDT.Rows[i][0].ToString();
					item1.SubItems.Add(SearchDT.Rows[i][1].ToString());
					item1.SubItems.Add(SearchDT.Rows[i][2].ToString());
					item1.SubItems.Add(SearchDT.Rows[i][5].ToString());
					Listview_customer.Items.Add(item1);
				}
				Listview_customer.EndUpdate();

			}	
		}

		private void Listview_customer_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// A click on the checkbox column checks every row if none is checked, and otherwise
			// unchecks every row.
			if(e.Column==0)
			{
					
				if(Listview_customer.CheckedItems.Count==0)
				{
					for(int i=0;i<Listview_customer.Items.Count;i++)
					{
						Listview_customer.Items[i].Checked = true;
					}
				}
				else
				{
					for(int i=0;i<Listview_customer.Items.Count;i++)
					{
						Listview_customer.Items[i].Checked = false;
					}			
				}
			}
		}

		private void Btn_select_Click(object sender, System.EventArgs e)
		{
			add_cell_user(false);
		}
		
		private void Btn_select_all_Click(object sender, System.EventArgs e)
		{
			add_cell_user(true);
		}

		/// <summary>
		/// With addall, every row is checked first, so both buttons then walk CheckedItems.
		/// SubItems[3] is the phone and SubItems[2] the name, because index 0 is the empty item
		/// text.
		/// </summary>
		private void add_cell_user(bool addall)
		{
			
			if(addall)
			{
				for(int i=0;i<this.Listview_customer.Items.Count;i++)
				{
					this.Listview_customer.Items[i].Checked = true;
				}
			}
			string add_cell = "";
			string add_name = "";
			int add_count = 0;
			int noadd_count = 0;
			bool Is_same = false;
			foreach(System.Windows.Forms.ListViewItem item1 in this.Listview_customer.CheckedItems)
			{
				try
				{
					Is_same = false;
					// Hyphens are stripped so the duplicate check compares against List_sms
					// entries, which are stored without them.
					add_cell = item1.SubItems[3].Text.Replace("-","").Trim();
					add_name = item1.SubItems[2].Text.Trim();
					// An empty phone, a failed mobile_check and a number already listed each count
					// as not added.
					if(item1.SubItems[3].Text!="")
					{
						if(mobile_check(add_cell, false))
						{
							foreach(string aa in this.List_sms.Items)
							{
								if(aa==add_cell)
								{
									Is_same = true;
									break;
								}
							}
							if(Is_same==false)
							{
								this.List_sms.Items.Add(add_cell);
								List_sms_name.Items.Add(add_name);
								add_count += 1;
							}
							else
							{
								noadd_count += 1;
							}
						}
						else
						{
							noadd_count += 1;
						}
					}
					else
					{
						noadd_count += 1;
					}
				}
				catch(Exception err)
				{
					// An exception on one row is logged, and the loop goes on with the next row.
					Dbconn.exception(err.ToString());
				}
			}
				
			this.update_count();
			
			System.Windows.Forms.MessageBox.Show("휴대폰 번호 추가 : "+add_count+" 건\n추가되지 않는 번호(없는번호,잘못된번호,이미추가된번호) : "+noadd_count+" 건");
		}

		/// <summary>
		/// Each entry must have the form "number|name"; an entry without '|' makes splitphone[1]
		/// throw. Valid numbers are added without comparing them to numbers already listed.
		/// </summary>
		public void add_user_list(string[] number)
		{
			int add_count = 0;
			int noadd_count = 0;
			string[] splitphone;
			for(int i=0;i<number.Length;i++)
			{
				splitphone = number[i].Split('|');
				if(mobile_check(splitphone[0], false))
				{

					this.List_sms.Items.Add(splitphone[0]);
					List_sms_name.Items.Add(splitphone[1]);
					add_count += 1;
				}
				else
				{
					noadd_count += 1;
				}
			}
			System.Windows.Forms.MessageBox.Show("휴대폰 번호 추가 : "+add_count+"\n잘못된 번호(없는번호) : "+noadd_count+"건");
		}


		/// <summary>
		/// Accepts only strings of 10 or 11 characters whose first three characters are one of the
		/// six listed prefixes. For example, "01012345678" passes and "0212345678" fails on its
		/// prefix. Callers strip hyphens first; message_show decides whether a failure is reported
		/// to the user.
		/// </summary>
		public bool mobile_check(string add_cell,bool message_show)
		{
			if(add_cell.Length==10 || add_cell.Length==11)
			{
				add_cell = add_cell.Substring(0,3);
				if(add_cell=="010" || add_cell=="011" || add_cell=="016" || add_cell=="018" || add_cell=="019"|| add_cell=="017")
				{
					return true;
				}
			}
			if(message_show)
			{
				System.Windows.Forms.MessageBox.Show("잘못된 휴대폰 번호입니다.", "정보", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
			return false;
		}

		private void btn_sms_add_reciver_Click(object sender, System.EventArgs e)
		{
			if(this.tb_sms_reciver.Text!="")
			{
				string add_cell = "";
				// The input box is cleared before the duplicate check, so a repeated number is
				// dropped silently, while an invalid one shows mobile_check's message.
				add_cell = this.tb_sms_reciver.Text.Replace("-","").Trim();
				this.tb_sms_reciver.Text = "";
				for(int i=0;i<this.List_sms.Items.Count;i++)
				{
					if(this.List_sms.Items[i].ToString()==add_cell)
					{
						
						return;
					}
				}
				if(mobile_check(add_cell, true))
				{
					this.List_sms.Items.Add(add_cell);
					List_sms_name.Items.Add("");
					this.update_count();
				}
			}
		}

		private void Btn_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void tb_sms_reciver_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter in the box does the same as btn_sms_add_reciver_Click.
			if(e.KeyChar=='\r' && this.tb_sms_reciver.Text!="")
			{
				string add_cell = "";
				add_cell = this.tb_sms_reciver.Text.Replace("-","").Trim();
				this.tb_sms_reciver.Text = "";
				for(int i=0;i<this.List_sms.Items.Count;i++)
				{
					if(this.List_sms.Items[i].ToString()==add_cell)
					{
						return;
					}
				}
				if(mobile_check(add_cell, true))
				{
					this.List_sms.Items.Add(add_cell);
					List_sms_name.Items.Add("");
					this.update_count();
				}
			}
		}

		private void Btn_save_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Btn_search_all_Click(object sender, System.EventArgs e)
		{
			fill_customer_list("");
		}

		private void Txt_search_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter in the search box runs the same search as the button.
			if(e.KeyChar=='\r')
			{
				this.Btn_search_Click(sender, e);
			}
		}

		private void btn_sms_regi_Click(object sender, System.EventArgs e)
		{
			// Loads the registration page into the hidden browser with the web id in the query
			// string; the outcome is read in Browser_NavigateComplete.
			webBrowser.Navigate(Dbconn.strHomepage+"/board/adm/caller_index.php?id="+web_id);
		}
		private void Browser_NavigateComplete(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
		{
			try
			{
				// Only a page whose URL ends in "/caller_result.php" is inspected.
				if(webBrowser.LocationURL.Substring(webBrowser.LocationURL.LastIndexOf('/'))=="/caller_result.php")
				{
					mshtml.IHTMLDocument2 AA=(mshtml.IHTMLDocument2)webBrowser.Document; 
					mshtml.IHTMLElementCollection ATags = AA.all;
					foreach(mshtml.IHTMLElement tag in ATags) 
					{ 
						// An INPUT named call_ck with value "1" triggers a reload of the sender
						// combo from the server, and a warning if it is still empty.
						if(tag.tagName=="INPUT" && tag.getAttribute("name",0).ToString().Trim()=="call_ck" && tag.getAttribute("value",0).ToString()=="1")
						{
							db_ms.SMScheckCaller(web_id, ref tb_sms_sender);
							if(tb_sms_sender.Items.Count==0)
							{
								System.Windows.Forms.MessageBox.Show("발신자 번호가 등록되어 있지 않습니다. \n등록후 사용해 주십시요.");
								return;
							}
						}
					} 
				}
			}
			catch(Exception err)
			{
				Dbconn.exception(err.ToString());
			
			}
		}

		private void check_Schedule_CheckedChanged(object sender, System.EventArgs e)
		{
			// The date picker can be edited only while scheduled sending is checked.
			date_Schedule.Enabled = check_Schedule.Checked;
		}
	}
}
