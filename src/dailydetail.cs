/*
 * Builds a daily detail report for the date in dateTimePicker1 and shows it in an embedded web
 * browser. data_fill_run gets cumulative asset and sales figures and seven per-day tables through
 * DBCONN3, writes them to daily.htm in the startup folder, and has the browser open that file. It
 * keeps the same tables, a memo row and a one-row totals table in ds_print for the
 * Print_daily_detail form. The constructor runs data_fill_run first, and it runs again on the
 * search button, the toolbar and Ctrl+F. print_out rebuilds only the memo table of ds_print, so
 * the printout uses the data from the last search. Settings come from probe.xml through xml_load.
 * Errors are appended to err.log. show_wait and the end of each long operation set and clear
 * Main.running.
 */
namespace selvalin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using System.Xml;

	/// <summary>
	/// Report form. The dt_* fields are filled by data_fill_run and its helpers, collected into
	/// ds_print by dataset_fill, and read again by print_out, so they hold the results of the most
	/// recent search.
	/// </summary>
	public class DAILYDETAIL : System.Windows.Forms.Form {
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.Windows.Forms.ToolBarButton toolBarButton12;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Button Bottun_ok;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components;

		private DBCONN Dbconn;
		private DBCONN3 Dbconn3;
		private MAIN Main;

		public string memo1 = "";
		public string memo2 = "";
		public string memo3 = "";
		public string serial;

		/// <summary>
		/// type, id and group are passed unchanged to Dbconn.can_open to check whether this user
		/// may open the screen.
		/// </summary>
		private string type;
		private string id; //user id
		private string group;

		/// <summary>
		/// Five flag values read from the first, second, third, force and fifth elements of
		/// probe.xml. They are copied into the checked1 to checked5 columns of the memo table that
		/// goes to the print form.
		/// </summary>
		private string[] check;

		/// <summary>
		/// Set from probe.xml. When true, print_out shows the print form as a dialog; when false,
		/// it prints directly.
		/// </summary>
		private bool preview;

		/// <summary>
		/// Stays true unless probe.xml gives a non-blank business_sum_visible value. When false,
		/// the business totals are hidden in the HTML and written as "H" in dt_business.
		/// </summary>
		private bool business_sum_visible = true;

		/// <summary>
		/// Built by dataset_fill only after every HTML section succeeds. print_out reads it, so a
		/// failed search leaves the previous search's data set in place.
		/// </summary>
		private DataSet ds_print;

		private DataTable dt_property;
		private DataTable dt_business;
		private DataTable dt_sale;
		private DataTable dt_buy;
		private DataTable dt_right;
		private DataTable dt_give;
		private DataTable dt_in;
		private DataTable dt_out;
		private DataTable dt_bank;
		/// <summary>
		/// Holds one row of formatted section totals. The row starts as "0" in every column and is
		/// filled in section by section.
		/// </summary>
		private DataTable dt_result;
		private AxSHDocVw.AxWebBrowser Browser;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Text_memo1;
		private System.Windows.Forms.TextBox Text_memo2;
		private System.Windows.Forms.TextBox Text_memo3;
		private System.Windows.Forms.Panel Panel_wait;
		private System.Windows.Forms.Label label43;

		/// <summary>
		/// The order matters. Dbconn3 must exist before data_fill_run queries through it, and
		/// xml_load must run first so business_sum_visible is known when the report is built. The
		/// picker starts on its default value, so the first report uses the picker's initial date.
		/// </summary>
		public DAILYDETAIL(string type, MAIN mainform, string id, DBCONN Dbconn) {
			InitializeComponent();

			Main = mainform;
			this.Dbconn = Dbconn;
			Dbconn3 = new DBCONN3(this.Dbconn.Oledbconn);
			this.type = type;
			this.id = id;
			// Fixed permission group name that can_open sends with the user id and type.
			group = "종합현황";
			//버튼 모양정리 (3D -> plat)
			style(this);
			// Loads preview, business_sum_visible and the check flags before the first report is
			// built.
			xml_load();
			data_fill_run();
		}

		/// <summary>
		/// Disposes the designer container, which owns the image lists, then lets the base form
		/// dispose its child controls.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DAILYDETAIL));
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.panel3 = new System.Windows.Forms.Panel();
			this.label49 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.Bottun_ok = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Browser = new AxSHDocVw.AxWebBrowser();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.Text_memo1 = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.Text_memo2 = new System.Windows.Forms.TextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.Text_memo3 = new System.Windows.Forms.TextBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label43 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Browser)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// Toolbar
			// 
			this.Toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Toolbar.AutoSize = false;
			this.Toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton10,
            this.toolBarButton11,
            this.toolBarButton12});
			this.Toolbar.ButtonSize = new System.Drawing.Size(78, 24);
			this.Toolbar.DropDownArrows = true;
			this.Toolbar.ImageList = this.imageList1;
			this.Toolbar.Location = new System.Drawing.Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.ShowToolTips = true;
			this.Toolbar.Size = new System.Drawing.Size(966, 32);
			this.Toolbar.TabIndex = 140;
			this.Toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.Toolbar_ButtonClick);
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.ImageIndex = 3;
			this.toolBarButton11.ToolTipText = "인쇄";
			// 
			// toolBarButton12
			// 
			this.toolBarButton12.ImageIndex = 4;
			this.toolBarButton12.ToolTipText = "검색";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(78, 24);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label49);
			this.panel3.Controls.Add(this.dateTimePicker1);
			this.panel3.Controls.Add(this.Bottun_ok);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 32);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(966, 32);
			this.panel3.TabIndex = 141;
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(16, 8);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(100, 16);
			this.label49.TabIndex = 0;
			this.label49.Text = "검색기간:";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(120, 4);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(120, 21);
			this.dateTimePicker1.TabIndex = 0;
			// 
			// Bottun_ok
			// 
			this.Bottun_ok.BackColor = System.Drawing.SystemColors.Control;
			this.Bottun_ok.Location = new System.Drawing.Point(252, 4);
			this.Bottun_ok.Name = "Bottun_ok";
			this.Bottun_ok.TabIndex = 1;
			this.Bottun_ok.Text = "검 색";
			this.Bottun_ok.Click += new System.EventHandler(this.Bottun_ok_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.Browser);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(966, 648);
			this.panel1.TabIndex = 142;
			// 
			// Browser
			// 
			this.Browser.ContainingControl = this;
			this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Browser.Enabled = true;
			this.Browser.Location = new System.Drawing.Point(0, 0);
			this.Browser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Browser.OcxState")));
			this.Browser.Size = new System.Drawing.Size(962, 644);
			this.Browser.TabIndex = 1;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(12, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(944, 104);
			this.tabControl1.TabIndex = 144;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.Text_memo1);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(936, 79);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "메모1";
			// 
			// Text_memo1
			// 
			this.Text_memo1.Location = new System.Drawing.Point(8, 8);
			this.Text_memo1.Multiline = true;
			this.Text_memo1.Name = "Text_memo1";
			this.Text_memo1.Size = new System.Drawing.Size(920, 64);
			this.Text_memo1.TabIndex = 0;
			this.Text_memo1.Text = "";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.Text_memo2);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(936, 79);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "메모2";
			// 
			// Text_memo2
			// 
			this.Text_memo2.Location = new System.Drawing.Point(8, 7);
			this.Text_memo2.Multiline = true;
			this.Text_memo2.Name = "Text_memo2";
			this.Text_memo2.Size = new System.Drawing.Size(920, 64);
			this.Text_memo2.TabIndex = 1;
			this.Text_memo2.Text = "";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.Text_memo3);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(936, 79);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "메모3";
			// 
			// Text_memo3
			// 
			this.Text_memo3.Location = new System.Drawing.Point(8, 8);
			this.Text_memo3.Multiline = true;
			this.Text_memo3.Name = "Text_memo3";
			this.Text_memo3.Size = new System.Drawing.Size(920, 64);
			this.Text_memo3.TabIndex = 0;
			this.Text_memo3.Text = "";
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.Control;
			this.panel4.Controls.Add(this.label43);
			this.panel4.Controls.Add(this.tabControl1);
			this.panel4.Controls.Add(this.label2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 712);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(966, 136);
			this.panel4.TabIndex = 145;
			// 
			// label43
			// 
			this.label43.Font = new System.Drawing.Font("굴림", 5F);
			this.label43.Location = new System.Drawing.Point(24, 10);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(8, 6);
			this.label43.TabIndex = 156;
			this.label43.Text = "■";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(36, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(264, 24);
			this.label2.TabIndex = 145;
			this.label2.Text = "일계표에 함께출력할 메모사항을 입력하세요.";
			// 
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.Color.White;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point(464, 120);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new System.Drawing.Size(256, 52);
			this.Panel_wait.TabIndex = 194;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
			// 
			// DAILYDETAIL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(966, 848);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.Toolbar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "DAILYDETAIL";
			this.Text = "DAILYDETAIL";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DAILYDETAIL_KeyUp);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Browser)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets every Button in the control tree to flat style, except those whose Name is on the
		/// list. It recurses into each child, so buttons at any depth are handled.
		/// </summary>
		private void style(System.Windows.Forms.Control parent) {
			System.Windows.Forms.Button b;
			foreach (System.Windows.Forms.Control c in parent.Controls) {
				b = c as System.Windows.Forms.Button;
				if (b != null) {
					if (
					  b.Name != "Button_search_office" &&
					  b.Name != "Button_search_user" &&
					  b.Name != "Button_fix" &&
					  b.Name != "Button_del" &&
					  b.Name != "Button_Input" &&
					  b.Name != "button2" &&
					  b.Name != "button3" &&
					  b.Name != "button1") {
						b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					}
				}
				// Recurses into every child control, whether or not it is a button, because panels
				// and tab pages hold further controls.
				if (c != null) {
					this.style(c);
				}
			}
		}

		/// <summary>
		/// A true result from Dbconn.can_open is treated here as "no permission": the user sees a
		/// message box and gets false. If the check throws, the error is logged and false is
		/// returned as well.
		/// </summary>
		public bool can_open() {
			try {
				if (Dbconn.can_open(id, group, type)) {
					System.Windows.Forms.MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			} catch(Exception e) {
				exception(e.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the whole report in a fixed order. For each section it first calls the
		/// data_fill_* helper, then writes the HTML table and adds up the amounts. bb, bc and bd
		/// are running totals for the current section and are reset to zero after each helper call.
		/// If any step inside the inner try throws, the rest of the HTML is skipped and
		/// dataset_fill is not run. The browser still navigates to whatever was written.
		/// </summary>
		private void data_fill_run() {
			double bb, bc, bd;
			bb = bc = bd = 0;

			try {
				show_wait();

				//html파일 생성
				dt_result = new DataTable("all_result");
				// All dt_result columns are untyped, so they hold the comma-formatted strings made
				// by com_clong.
				dt_result.Columns.Add("ar_sprice");
				dt_result.Columns.Add("ar_srprice");
				dt_result.Columns.Add("ar_snrprice");
				dt_result.Columns.Add("ar_rprice");
				dt_result.Columns.Add("ar_bprice");
				dt_result.Columns.Add("ar_brprice");
				dt_result.Columns.Add("ar_bnrprice");
				dt_result.Columns.Add("ar_gprice");
				dt_result.Columns.Add("ar_inprice");
				dt_result.Columns.Add("ar_outprice");
				dt_result.Columns.Add("ar_bankinprice");
				dt_result.Columns.Add("ar_bankoutprice");
				dt_result.Columns.Add("ar_bankresultprice");

				StreamWriter swHTM = null;
				try {
					// The single totals row is filled with "0" first, so any total that is never
					// reached because of an exception still reads "0".
					DataRow dr = dt_result.NewRow();
					for (int a = 0; a < dt_result.Columns.Count; a ++) {
						dr[a] = "0";
					}
					dt_result.Rows.Add(dr);
					// File.Create overwrites the daily.htm from the previous run.
					Stream strmHTM = File.Create(System.Windows.Forms.Application.StartupPath + "\\daily.htm");
					// Written in the system default code page; the meta tag below declares euc-kr
					// to the browser.
					swHTM = new StreamWriter(strmHTM, System.Text.Encoding.Default);

					swHTM.WriteLine("<html>");
					swHTM.WriteLine("<head>");
					swHTM.WriteLine("<title>Untitled Document</title>");
					swHTM.WriteLine("<meta http-equiv='Content-Type' content='text/html; charset=euc-kr'>");
					swHTM.WriteLine("<style>");
					swHTM.WriteLine("<!--");
					swHTM.WriteLine("body,td { font-size: 9pt; font-family: 굴림;border-width:0.8pt;border-style:solid; }");
					swHTM.WriteLine("table,tr  { font-size: 9pt; font-family: 굴림;border-collapse:collapse }");
					swHTM.WriteLine("-->");
					swHTM.WriteLine("</style>");
					swHTM.WriteLine("</head>");
					// These handlers block the context menu, text selection, dragging and key
					// presses inside the browser view.
					swHTM.WriteLine("<body oncontextmenu='return false' onselectstart='return false' ondragstart='return false' onkeydown='return false'>");

					//1. 누적영업 현황
					string[] property_status = new string[6] { "0", "0", "0", "0", "0", "0" };
					// The array is replaced by the query result, and indices 0 to 5 are read
					// below, so the result must have at least six entries.
					property_status = this.Dbconn3.Db_property_status(this.dateTimePicker1.Value.ToShortDateString());

					string[] sale_action = new string[4] { "0", "0", "0", "0" };
					// The result must have at least four entries, because indices 0 to 3 are read.
					sale_action = this.Dbconn3.Db_sale_action(this.dateTimePicker1.Value.ToShortDateString());

					//*누적영업현황
					dt_property = new DataTable("property");
					dt_property.Columns.Add("td_cash");
					dt_property.Columns.Add("td_bank");
					dt_property.Columns.Add("td_cbresult");
					dt_property.Columns.Add("td_nright");
					dt_property.Columns.Add("td_ngive");
					dt_property.Columns.Add("td_nresult");
					dt_property.Columns.Add("td_bond");
					dt_property.Columns.Add("td_debt");
					dt_property.Columns.Add("td_bdresult");

					DataRow dr4 = dt_property.NewRow();
					// com_clong with true rounds the value to a whole number and adds thousands
					// separators, so "1234567.4" becomes "1,234,567".
					dr4["td_cash"] = this.com_clong(property_status[0], true);
					dr4["td_bank"] = this.com_clong(property_status[1], true);
					// cbresult is index 0 plus index 1: 1000 and 2500 give "3,500". The other two
					// results are differences: nresult is index 3 minus index 2, and bdresult is
					// index 4 minus index 5.
					dr4["td_cbresult"] = this.com_clong((Dbconn.ConvertInt64(property_status[0]) + Dbconn.ConvertInt64(property_status[1])).ToString(), true);
					dr4["td_nright"] = this.com_clong(property_status[3], true);
					dr4["td_ngive"] = this.com_clong(property_status[2], true);
					dr4["td_nresult"] = this.com_clong((Dbconn.ConvertInt64(property_status[3]) - Dbconn.ConvertInt64(property_status[2])).ToString(), true);
					dr4["td_bond"] = this.com_clong(property_status[4], true);
					dr4["td_debt"] = this.com_clong(property_status[5], true);
					dr4["td_bdresult"] = this.com_clong((Dbconn.ConvertInt64(property_status[4]) - Dbconn.ConvertInt64(property_status[5])).ToString(), true);
					dt_property.Rows.Add(dr4);
					//*영업활동현황
					dt_business = new DataTable("business");
					dt_business.Columns.Add("b_stotal");
					dt_business.Columns.Add("b_btotal");
					dt_business.Columns.Add("b_sbresult");
					dt_business.Columns.Add("b_right");
					dt_business.Columns.Add("b_give");
					dt_business.Columns.Add("b_rgresult");

					DataRow dr5 = dt_business.NewRow();
					// When hidden, all six cells get the marker "H" in place of amounts.
					if (this.business_sum_visible) {
						dr5["b_stotal"] = this.com_clong(sale_action[0], true);
						dr5["b_btotal"] = this.com_clong(sale_action[1], true);
						dr5["b_sbresult"] = this.com_clong((Dbconn.ConvertInt64(sale_action[0]) - Dbconn.ConvertInt64(sale_action[1])).ToString(), true);
						dr5["b_right"] = this.com_clong(sale_action[2], true);
						dr5["b_give"] = this.com_clong(sale_action[3], true);
						dr5["b_rgresult"] = this.com_clong((Dbconn.ConvertInt64(sale_action[2]) - Dbconn.ConvertInt64(sale_action[3])).ToString(), true);
					} else {
						dr5["b_stotal"] = "H";
						dr5["b_btotal"] = "H";
						dr5["b_sbresult"] = "H";
						dr5["b_right"] = "H";
						dr5["b_give"] = "H";
						dr5["b_rgresult"] = "H";
					}
					dt_business.Rows.Add(dr5);
					// Each row of this table has ten cells: three label/value pairs for assets and
					// two pairs for business figures. The hidden branch writes blank pairs so the
					// column count stays the same.
					swHTM.WriteLine("<hr>[누적영업현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr align=center valign=middle bgcolor='#EFEBDE'>");
					swHTM.WriteLine("<td height=22 colspan=6 width=60%>자산현황(누적)</th>");
					swHTM.WriteLine("<td colspan=4 width=40%>영업활동현황(누적)</th>");
					swHTM.WriteLine("<tr align=center valign=middle>");
					swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>현금</td>");
					swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(property_status[0], true) + "</td>");
					swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>미수금</td>");
					swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(property_status[3], true) + "</td>");
					swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>기타채권</td>");
					swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(property_status[4], true) + "</td>");

					if (this.business_sum_visible) {
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>총매출액</td>");
						swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(sale_action[0], true) + "</td>");
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>수금액</td>");
						swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(sale_action[2], true) + "</td>");
					} else {
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
						swHTM.WriteLine("<td width=10% align='right'>&nbsp;</td>");
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
						swHTM.WriteLine("<td width=10% align='right'>&nbsp;</td>");
					}

					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("<tr align=center valign=middle>");
					swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>은행</td>");
					swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(property_status[1], true) + "</td>");
					swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>미지급금</td>");
					swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(property_status[2], true) + "</td>");
					swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>기타채무</td>");
					swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(property_status[5], true) + "</td>");

					if (this.business_sum_visible) {
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>총매입액</td>");
						swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(sale_action[1], true) + "</td>");
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>지급액</td>");
						swHTM.WriteLine("<td width=10% align='right'>" + this.com_clong(sale_action[3], true) + "</td>");
					} else {
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
						swHTM.WriteLine("<td width=10% align='right'>&nbsp;</td>");
						swHTM.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
						swHTM.WriteLine("<td width=10% align='right'>&nbsp;</td>");
					}
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					//2. 매출현황
					swHTM.WriteLine("<hr>[매출현황]</hr>");
					// Must run before the loop, because it replaces dt_sale with the table for the
					// selected date.
					this.data_fill_sale();
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>거래처명</td>");
					swHTM.WriteLine("<td width=20% align='center'>매출금액</td>");
					swHTM.WriteLine("<td width=20% align='center'>결제액</td>");
					swHTM.WriteLine("<td width=20% align='center'>미결제액</td>");
					swHTM.WriteLine("<td width=20% align='center'>비고</td>");
					swHTM.WriteLine("</tr>");
					// Each value is HTML-encoded before it is written. Columns 1 to 3 are the sale
					// amount, the settled amount and the unsettled amount that feed bb, bc and bd.
					if (this.dt_sale.Rows.Count != 0) {
						for (int a = 0; a < this.dt_sale.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_sale.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_sale.Rows[a][1].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_sale.Rows[a][2].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_sale.Rows[a][3].ToString()) + "</td>");

							// An empty remark is written as &nbsp; so the cell is never empty.
							if (this.dt_sale.Rows[a][4].ToString() != "") {
								swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_sale.Rows[a][4].ToString()) + "</td>");
							} else {
								swHTM.WriteLine("<td width=20% align='left'>&nbsp;</td>");
							}

							swHTM.WriteLine("</tr>");

							if (this.dt_sale.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_sale.Rows[a][1].ToString());
							}
							if (this.dt_sale.Rows[a][2].ToString() != "") {
								bc = bc + Convert.ToDouble(this.dt_sale.Rows[a][2].ToString());
							}
							if (this.dt_sale.Rows[a][3].ToString() != "") {
								bd = bd + Convert.ToDouble(this.dt_sale.Rows[a][3].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>합계</td>");
					// The totals are doubles, so they are passed as text to com_clong. For
					// example, 1500000 is written as "1,500,000".
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bc.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bd.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='left'>&nbsp;</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					// The same formatted totals are stored in the totals row for the print form.
					dt_result.Rows[0]["ar_sprice"] = this.com_clong(bb.ToString(), true);
					dt_result.Rows[0]["ar_srprice"] = this.com_clong(bc.ToString(), true);
					dt_result.Rows[0]["ar_snrprice"] = this.com_clong(bd.ToString(), true);

					//3. 수금현황
					this.data_fill_right();
					// The later sections add up only column 1 into bb; bc and bd are reset only so
					// they are not carried over.
					bd = bc = bb = 0;
					swHTM.WriteLine("<hr>[수금현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>거래처명</td>");
					swHTM.WriteLine("<td width=20% align='center'>수금액</td>");
					swHTM.WriteLine("<td width=60% align='center'>비고</td>");
					swHTM.WriteLine("</tr>");
					if (this.dt_right.Rows.Count != 0) {
						for (int a = 0; a < this.dt_right.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_right.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_right.Rows[a][1].ToString()) + "</td>");

							if (this.dt_right.Rows[a][2].ToString() != "") {
								swHTM.WriteLine("<td width=60% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_right.Rows[a][2].ToString()) + "</td>");
							} else {
								swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
							}

							if (this.dt_right.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_right.Rows[a][1].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>합계</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					dt_result.Rows[0]["ar_rprice"] = this.com_clong(bb.ToString(), true);

					//4. 매입현황
					this.data_fill_buy();
					// The buy section has the same five-column layout and three running totals as
					// the sale section.
					bd = bc = bb = 0;
					swHTM.WriteLine("<hr>[매입현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>거래처명</td>");
					swHTM.WriteLine("<td width=20% align='center'>매입금액</td>");
					swHTM.WriteLine("<td width=20% align='center'>결제액</td>");
					swHTM.WriteLine("<td width=20% align='center'>미결제액</td>");
					swHTM.WriteLine("<td width=20% align='center'>비고</td>");
					swHTM.WriteLine("</tr>");
					if (this.dt_buy.Rows.Count != 0) {
						for (int a = 0; a < this.dt_buy.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_buy.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_buy.Rows[a][1].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_buy.Rows[a][2].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_buy.Rows[a][3].ToString()) + "</td>");

							if (this.dt_buy.Rows[a][4].ToString() != "") {
								swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_buy.Rows[a][4].ToString()) + "</td>");
							} else {
								swHTM.WriteLine("<td width=20% align='left'>&nbsp;</td>");
							}

							swHTM.WriteLine("</tr>");

							if (this.dt_buy.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_buy.Rows[a][1].ToString());
							}
							if (this.dt_buy.Rows[a][2].ToString() != "") {
								bc = bc + Convert.ToDouble(this.dt_buy.Rows[a][2].ToString());
							}
							if (this.dt_buy.Rows[a][3].ToString() != "") {
								bd = bd + Convert.ToDouble(this.dt_buy.Rows[a][3].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>합계</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bc.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bd.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='left'>&nbsp;</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					dt_result.Rows[0]["ar_bprice"] = this.com_clong(bb.ToString(), true);
					dt_result.Rows[0]["ar_brprice"] = this.com_clong(bc.ToString(), true);
					dt_result.Rows[0]["ar_bnrprice"] = this.com_clong(bd.ToString(), true);

					//5. 지급현황
					this.data_fill_give();
					bd = bc = bb = 0;
					swHTM.WriteLine("<hr>[지급현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>거래처명</td>");
					swHTM.WriteLine("<td width=20% align='center'>수금액</td>");
					swHTM.WriteLine("<td width=60% align='center'>비고</td>");
					swHTM.WriteLine("</tr>");
					if (this.dt_give.Rows.Count != 0) {
						for (int a = 0; a < this.dt_give.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_give.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_give.Rows[a][1].ToString()) + "</td>");

							if (this.dt_give.Rows[a][2].ToString() != "") {
								swHTM.WriteLine("<td width=60% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_give.Rows[a][2].ToString()) + "</td>");
							} else {
								swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
							}

							if (this.dt_give.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_give.Rows[a][1].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>합계</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					dt_result.Rows[0]["ar_gprice"] = this.com_clong(bb.ToString(), true);

					//6. 기타입금현황
					this.data_fill_in();
					// Other income: the item name, the amount summed into bb, and a remark that is
					// written as &nbsp; when empty.
					bd = bc = bb = 0;
					swHTM.WriteLine("<hr>[기타입금현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>항목명</td>");
					swHTM.WriteLine("<td width=20% align='center'>금액</td>");
					swHTM.WriteLine("<td width=60% align='center'>비고</td>");
					swHTM.WriteLine("</tr>");
					if (this.dt_in.Rows.Count != 0) {
						for (int a = 0; a < this.dt_in.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_in.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_in.Rows[a][1].ToString()) + "</td>");

							if (this.dt_in.Rows[a][2].ToString() != "") {
								swHTM.WriteLine("<td width=60% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_in.Rows[a][2].ToString()) + "</td>");
							} else {
								swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
							}

							if (this.dt_in.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_in.Rows[a][1].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>합계</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					dt_result.Rows[0]["ar_inprice"] = this.com_clong(bb.ToString(), true);

					//7. 기타출금현황
					this.data_fill_out();
					// Other payments use the same three-column layout and single total as the
					// other-income section.
					bd = bc = bb = 0;
					swHTM.WriteLine("<hr>[기타출금현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>항목명</td>");
					swHTM.WriteLine("<td width=20% align='center'>금액</td>");
					swHTM.WriteLine("<td width=60% align='center'>비고</td>");
					swHTM.WriteLine("</tr>");
					if (this.dt_out.Rows.Count != 0) {
						for (int a = 0; a < this.dt_out.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=20% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_out.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_out.Rows[a][1].ToString()) + "</td>");

							if (this.dt_out.Rows[a][2].ToString() != "") {
								swHTM.WriteLine("<td width=60% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_out.Rows[a][2].ToString()) + "</td>");
							} else {
								swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
							}

							if (this.dt_out.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_out.Rows[a][1].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=20% align='center'>합계</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=60% align='left'>&nbsp;</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					dt_result.Rows[0]["ar_outprice"] = this.com_clong(bb.ToString(), true);

					//8. 계좌별잔고현황
					this.data_fill_bank();
					// Per-account balances: deposits, withdrawals and balance are summed into bb,
					// bc and bd. This table has no remark column.
					bd = bc = bb = 0;
					swHTM.WriteLine("<hr>[계좌별잔고현황]</hr>");
					swHTM.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=40% align='center'>계좌명</td>");
					swHTM.WriteLine("<td width=20% align='center'>입금액</td>");
					swHTM.WriteLine("<td width=20% align='center'>출금액</td>");
					swHTM.WriteLine("<td width=20% align='center'>잔액</td>");
					swHTM.WriteLine("</tr>");
					if (this.dt_bank.Rows.Count != 0) {
						for (int a = 0; a < this.dt_bank.Rows.Count; a ++) {
							swHTM.WriteLine("<tr>");
							swHTM.WriteLine("<td width=40% align='left'>" + System.Net.WebUtility.HtmlEncode(this.dt_bank.Rows[a][0].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_bank.Rows[a][1].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_bank.Rows[a][2].ToString()) + "</td>");
							swHTM.WriteLine("<td width=20% align='right'>" + System.Net.WebUtility.HtmlEncode(this.dt_bank.Rows[a][3].ToString()) + "</td>");

							if (this.dt_bank.Rows[a][1].ToString() != "") {
								bb = bb + Convert.ToDouble(this.dt_bank.Rows[a][1].ToString());
							}
							if (this.dt_bank.Rows[a][2].ToString() != "") {
								bc = bc + Convert.ToDouble(this.dt_bank.Rows[a][2].ToString());
							}
							if (this.dt_bank.Rows[a][3].ToString() != "") {
								bd = bd + Convert.ToDouble(this.dt_bank.Rows[a][3].ToString());
							}
						}
					}
					swHTM.WriteLine("<tr bgcolor='#F5F5F5'>");
					swHTM.WriteLine("<td width=40% align='center'>합계</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bb.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bc.ToString(), true) + "</td>");
					swHTM.WriteLine("<td width=20% align='right'>" + this.com_clong(bd.ToString(), true) + "</td>");
					swHTM.WriteLine("</tr>");
					swHTM.WriteLine("</table>");

					swHTM.WriteLine("</body>");
					swHTM.WriteLine("</html>");
					// Closing the writer flushes the file to disk before the browser navigates to
					// it.
					swHTM.Close();

					// The bank totals are stored after the file is closed and before dataset_fill
					// copies the tables into ds_print.
					dt_result.Rows[0]["ar_bankinprice"] = this.com_clong(bb.ToString(), true);
					dt_result.Rows[0]["ar_bankoutprice"] = this.com_clong(bc.ToString(), true);
					dt_result.Rows[0]["ar_bankresultprice"] = this.com_clong(bd.ToString(), true);

					// Reached only when every section succeeded, because any exception above jumps
					// to the catch and skips it.
					this.dataset_fill();
				} catch (Exception ee) {
					exception(ee.ToString());
					// Closes the file on failure so it is not left open. The partial HTML written
					// so far is still shown by the navigation below.
					if (swHTM != null) {
						swHTM.Close();
					}
				}

				// The interop Navigate method takes every optional argument by ref as an object.
				// Here that is flag 0 and an empty target, post data and headers.
				object flag = 0;
				object postData = "";
				object headers = "";
				object target = "";
				Browser.Navigate(System.Windows.Forms.Application.StartupPath + "\\daily.htm", ref flag, ref target, ref postData, ref headers);

				// These tables are the same objects that dataset_fill put into ds_print. An empty
				// table therefore reaches the print form as one row of empty strings instead of no
				// rows. The checks run even when the HTML step failed.
				if (this.dt_sale.Rows.Count == 0) {
					DataRow dr = dt_sale.NewRow();
					for (int a = 0; a < this.dt_sale.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_sale.Rows.Add(dr);
				}
				if (this.dt_right.Rows.Count == 0) {
					DataRow dr = dt_right.NewRow();
					for (int a = 0; a < this.dt_right.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_right.Rows.Add(dr);
				}
				if (this.dt_buy.Rows.Count == 0) {
					DataRow dr = dt_buy.NewRow();
					for (int a = 0; a < this.dt_buy.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_buy.Rows.Add(dr);
				}
				if (this.dt_give.Rows.Count == 0) {
					DataRow dr = dt_give.NewRow();
					for (int a = 0; a < this.dt_give.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_give.Rows.Add(dr);
				}
				if (this.dt_in.Rows.Count == 0) {
					DataRow dr = dt_in.NewRow();
					for (int a = 0; a < this.dt_in.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_in.Rows.Add(dr);
				}
				if (this.dt_out.Rows.Count == 0) {
					DataRow dr = dt_out.NewRow();
					for (int a = 0; a < this.dt_out.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_out.Rows.Add(dr);
				}
				if (this.dt_bank.Rows.Count == 0) {
					DataRow dr = dt_bank.NewRow();
					for (int a = 0; a < this.dt_bank.Columns.Count; a ++) {
						dr[a] = "";
					}
					dt_bank.Rows.Add(dr);
				}
			} catch (Exception e) {
				exception(e.ToString());
			}
			// Always reached, because both catches swallow errors. This undoes show_wait's wait
			// panel and Main.running flag.
			Panel_wait.Visible = false;
			Main.running = false;
		}

		/// <summary>
		/// Each data_fill_* helper first assigns an empty named table. If the query throws, the
		/// field is still a non-null table with no rows, and the Rows.Count checks in data_fill_run
		/// still work.
		/// </summary>
		private void data_fill_sale() {
			dt_sale = new DataTable("sale");

			try {
				// The query date is the first ten characters of the culture's short date text, for
				// example the whole of a yyyy-MM-dd string.
				dt_sale = this.Dbconn3.Db_dailydetail_sale(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
			} catch (Exception e) {
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Has no try, so a query error propagates to data_fill_run's inner catch.
		/// </summary>
		private void data_fill_right() {
			dt_right = new DataTable("right");

			dt_right = this.Dbconn3.Db_dailydetail_right(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
		}

		private void data_fill_buy() {
			dt_buy = new DataTable("buy");

			try {
				dt_buy = this.Dbconn3.Db_daildetail_buy(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
			} catch (Exception e) {
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Has no try, so a query error propagates to data_fill_run's inner catch.
		/// </summary>
		private void data_fill_give() {
			dt_give = new DataTable("give");

			dt_give = this.Dbconn3.Db_dailydetail_give(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
		}
		private void data_fill_in() {
			dt_in = new DataTable("inout_in");

			try {
				dt_in = this.Dbconn3.Db_dailydetail_in(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
			} catch (Exception e) {
				exception(e.ToString());
			}
		}

		private void data_fill_out() {
			dt_out = new DataTable("inout_out");

			try {
				dt_out = this.Dbconn3.Db_daildetail_out(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
			} catch (Exception e) {
				exception(e.ToString());
			}
		}

		private void data_fill_bank() {
			dt_bank = new DataTable("bank");

			try {
				dt_bank = this.Dbconn3.Db_dailydetail_bank(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
			} catch (Exception e) {
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Rounds half away from zero using decimal arithmetic. With digits 0, 2.5 gives floor(2.5
		/// + 0.5) = 3, and -2.5 gives -3 because the sign is applied after rounding the absolute
		/// value. Text that can't be parsed is returned unchanged.
		/// </summary>
		private string Roundup(string value, int digits) {
			decimal result;
			int sign;
			decimal coeff, nArg;
			string ret;
			try {
				result = System.Convert.ToDecimal(System.Convert.ToDouble(value));
				sign = Math.Sign(result);
				// coeff is 10 to the power of digits, so digits 0 gives 1, and digits 2 gives 100,
				// which rounds to hundredths.
				coeff = System.Convert.ToDecimal(Math.Pow(10, digits));

				nArg = Math.Floor(Math.Abs(result) * coeff + 0.5m);
				ret = (sign * nArg / coeff).ToString();
			} catch {
				ret = value;
			}
			return ret;
		}

		/// <summary>
		/// Adds 0.9 before flooring, so any fractional part of at least about 0.1 rounds up. With
		/// digits 0, 2.5 gives floor(3.4) = 3, while 2.05 gives floor(2.95) = 2. Unparseable text
		/// is returned unchanged.
		/// </summary>
		private string Mathup(string value, int digits) {
			double result;
			int sign;
			double coeff, nArg;
			string ret;
			try {
				result = System.Convert.ToDouble(value);
				sign = Math.Sign(result);
				coeff = Math.Pow(10, digits);

				nArg = Math.Floor(Math.Abs(result) * coeff + 0.9);
				ret = (sign * nArg / coeff).ToString();
			} catch {
				ret = value;
			}
			return ret;
		}

		/// <summary>
		/// Formats an amount string. Blank or whitespace-only text is returned as given. With com
		/// true, the value is rounded by Roundup and commas are added; with com false, it only goes
		/// through Mathup.
		/// </summary>
		private string com_clong(string aa, bool com) {
			if (aa.Trim() == "") {
				return aa;
			}

			try {
				if (com) {
					// The regex inserts a comma at each position that has a digit before it and a
					// multiple of three digits up to the end. "1234567" becomes "1,234,567", and
					// "-123" stays as it is because the lookbehind needs a digit. The pattern
					// needs text that ends in digits.
					return System.Text.RegularExpressions.Regex.Replace(this.Roundup(aa, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
				} else {
					return this.Mathup(aa, 0);
				}
			} catch (Exception e) {
				exception(e.ToString());
			}
			return aa;
		}

		private void Bottun_ok_Click(object sender, System.EventArgs e) {
			data_fill_run();
		}

		/// <summary>
		/// Buttons are told apart by ImageIndex, not by reference, so changing the toolbar images
		/// changes what the buttons do. The separator matches neither case.
		/// </summary>
		private void Toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			switch (e.Button.ImageIndex) {
				case 3: //인쇄
					print_out();
					break;
				case 4: //조회
					Bottun_ok_Click(sender, e);
					break;
			}
		}

		/// <summary>
		/// KeyPreview is on, so these keys work whichever child control has focus.
		/// </summary>
		private void DAILYDETAIL_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			try {
				// Ctrl+P prints and Ctrl+F searches again.
				if (e.Control) {
					if (e.KeyCode == Keys.P) {
						print_out();
					} else if (e.KeyCode == Keys.F) {
						this.Bottun_ok_Click(sender, e);
					}
				} else if (!e.Alt) {
					if (e.KeyCode == Keys.F1) {
						Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "보고서");
					}
					if (e.KeyCode == Keys.F5) {
						Main.Menu_click("매출전표");
					}
					if (e.KeyCode == Keys.F6) {
						Main.Menu_click("매입전표");
					}
					if (e.KeyCode == Keys.F7) {
						Main.Menu_click("지급전표");
					}
					if (e.KeyCode == Keys.F8) {
						Main.Menu_click("수금전표");
					}
					if (e.KeyCode == Keys.F9) {
						Main.Menu_click("입출금전표");
					}
					if (e.KeyCode == Keys.Escape) {
						this.Close();
					}
				}
			} catch (Exception er) {
				exception(er.ToString());
			}
		}
		/// <summary>
		/// Draws an etched separator across the top of the search bar (white, dark, white at y 1 to
		/// 3) and a short vertical groove at x 3 to 4. It uses panel1's width.
		/// </summary>
		private void panel3_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			e.Graphics.DrawLine(new Pen(Color.White), 0, 1, this.panel1.Width, 1);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, 2, this.panel1.Width, 2);
			e.Graphics.DrawLine(new Pen(Color.White), 0, 3, this.panel1.Width, 3);

			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 3, 6, 3, 28);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 4, 6, 4, 28);
		}
		/// <summary>
		/// Prints the data from the last search, taken from ds_print. Only the memo table is
		/// rebuilt, so memo text typed after the search and any changed probe.xml flags are
		/// included.
		/// </summary>
		private void print_out() {
			try {
				show_wait();

				for (int a = 0; a < ds_print.Tables.Count; a ++) {
					if (ds_print.Tables[a].TableName == "dt_memo") {
						// The old memo table is removed and a new one with the same columns is
						// added, so the print form finds a table named dt_memo with current
						// values.
						ds_print.Tables.Remove("dt_memo");

						DataTable dt_memo = new DataTable("dt_memo");
						dt_memo.Columns.Add("dd_memo1");
						dt_memo.Columns.Add("dd_memo2");
						dt_memo.Columns.Add("dd_memo3");
						dt_memo.Columns.Add("checked1");
						dt_memo.Columns.Add("checked2");
						dt_memo.Columns.Add("checked3");
						dt_memo.Columns.Add("checked4");
						dt_memo.Columns.Add("checked5");
						dt_memo.Columns.Add("date");
						// Reloads probe.xml so check and preview reflect the file at print time.
						xml_load();

						string strHour = "";
						// DayOfWeek enum names are English whatever the culture, so the cases
						// match. Each one maps to the Korean weekday name.
						switch(this.dateTimePicker1.Value.DayOfWeek.ToString()) {
							case "Sunday":
								strHour = "일요일";
								break;
							case "Monday":
								strHour = "월요일";
								break;
							case "Tuesday":
								strHour = "화요일";
								break;
							case "Wednesday":
								strHour = "수요일";
								break;
							case "Thursday":
								strHour = "목요일";
								break;
							case "Friday":
								strHour = "금요일";
								break;
							case "Saturday":
								strHour = "토요일";
								break;
						}

						DataRow dr = dt_memo.NewRow();
						dr["dd_memo1"] = this.Text_memo1.Text.Trim();
						dr["dd_memo2"] = this.Text_memo2.Text.Trim();
						dr["dd_memo3"] = this.Text_memo3.Text.Trim();
						dr["checked1"] = check[0];
						dr["checked2"] = check[1];
						dr["checked3"] = check[2];
						dr["checked4"] = check[3];
						dr["checked5"] = check[4];
						// Unlike dataset_fill's short date, the printed date is year, month and
						// day with Korean unit suffixes, followed by the weekday name.
						dr["date"] = this.dateTimePicker1.Value.Year + "년 " + this.dateTimePicker1.Value.Month + "월 " + this.dateTimePicker1.Value.Day + "일  " + strHour;
						dt_memo.Rows.Add(dr);

						ds_print.Tables.Add(dt_memo);
					}
				}

				// The using block disposes the print form after the dialog closes or direct
				// printing returns.
				using (Print_daily_detail broffice = new Print_daily_detail()) {
					broffice.setting_basic("일계표_상세", ds_print);
					if (this.preview) {
						broffice.ShowDialog();
					} else {
						broffice.Print_go();
					}
				}
			} catch (Exception e) {
				exception(e.ToString());
			}
			// Runs even after an error, because the catch logs and continues.
			this.Panel_wait.Visible = false;
			this.Main.running = false;
		}

		/// <summary>
		/// Builds ds_print from the tables just filled by data_fill_run. A DataTable can belong to
		/// only one DataSet, so this must only run after the data_fill_* helpers have created fresh
		/// tables.
		/// </summary>
		private void dataset_fill() {
			ds_print = new DataSet();
			ds_print.Clear();

			DataTable dt_memo = new DataTable("dt_memo");
			dt_memo.Columns.Add("dd_memo1");
			dt_memo.Columns.Add("dd_memo2");
			dt_memo.Columns.Add("dd_memo3");
			dt_memo.Columns.Add("checked1");
			dt_memo.Columns.Add("checked2");
			dt_memo.Columns.Add("checked3");
			dt_memo.Columns.Add("checked4");
			dt_memo.Columns.Add("checked5");
			dt_memo.Columns.Add("date");

			try {
				// Refreshes check so the memo row carries the current probe.xml flags.
				xml_load();
				DataRow dr = dt_memo.NewRow();
				dr["dd_memo1"] = this.Text_memo1.Text.Trim();
				dr["dd_memo2"] = this.Text_memo2.Text.Trim();
				dr["dd_memo3"] = this.Text_memo3.Text.Trim();
				dr["checked1"] = check[0];
				dr["checked2"] = check[1];
				dr["checked3"] = check[2];
				dr["checked4"] = check[3];
				dr["checked5"] = check[4];
				// Short date only; print_out replaces this row with the weekday form before
				// printing.
				dr["date"] = this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10);
				dt_memo.Rows.Add(dr);

				// The detail tables are added by reference, so rows that data_fill_run adds to
				// them later are also seen by the print form.
				ds_print.Tables.Add(this.dt_sale);
				ds_print.Tables.Add(this.dt_right);
				ds_print.Tables.Add(this.dt_buy);
				ds_print.Tables.Add(this.dt_give);
				ds_print.Tables.Add(this.dt_in);
				ds_print.Tables.Add(this.dt_out);
				ds_print.Tables.Add(this.dt_bank);
				ds_print.Tables.Add(dt_memo);
				ds_print.Tables.Add(dt_property);
				ds_print.Tables.Add(dt_business);
				ds_print.Tables.Add(dt_result);
			} catch (Exception ex) {
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Reads probe.xml from the startup folder. For each element it recognises, it moves one
		/// node forward and takes that node's value, which is the element's text. check is a new
		/// array on each call, so any element that is missing leaves a null entry. A missing file
		/// or a preview value that is not True or False throws to the caller.
		/// </summary>
		private void xml_load() {
			check = new string[5];
			XmlTextReader rd = new XmlTextReader(System.Windows.Forms.Application.StartupPath.ToString() + "\\probe.xml");
			// Setting XmlResolver to null stops the reader from resolving external DTDs or
			// entities.
			rd.XmlResolver = null;
			while (rd.Read()) {
				if (rd.NodeType == XmlNodeType.Element) {
					if (rd.Name == "first") {
						rd.Read();
						check[0] = rd.Value;
					} else if (rd.Name == "second") {
						rd.Read();
						check[1] = rd.Value;
					} else if (rd.Name == "third") {
						rd.Read();
						check[2] = rd.Value;
					} else if (rd.Name == "force") {
						rd.Read();
						check[3] = rd.Value;
					} else if (rd.Name == "fifth") {
						rd.Read();
						check[4] = rd.Value;
					} else if (rd.Name == "preview") {
						rd.Read();
						preview = Convert.ToBoolean(rd.Value);
					} else if (rd.Name == "business_sum_visible") {
						rd.Read();
						// A blank value keeps the current setting instead of making
						// Convert.ToBoolean throw.
						if (rd.Value.ToString().Trim() != "") {
							business_sum_visible = Convert.ToBoolean(rd.Value);
						}
					}
				}
			}
			rd.Close();
		}

		/// <summary>
		/// Appends a timestamped entry to err.log, which is stored as DataSet XML with table log
		/// and column list. The existing file is read first so earlier entries are kept, and then
		/// the whole file is rewritten. Any failure while logging is ignored, so this method never
		/// throws.
		/// </summary>
		private void exception(string ee) {
			try {
				DataSet ds = new DataSet();
				if (new FileInfo(System.Windows.Forms.Application.StartupPath + "\\err.log").Exists) {
					ds.ReadXml(System.Windows.Forms.Application.StartupPath + "\\err.log");
				}
				if (!ds.Tables.Contains("log")) {
					ds.Tables.Add("log");
				}
				if (!ds.Tables["log"].Columns.Contains("list")) {
					ds.Tables["log"].Columns.Add("list");
				}

				DataRow dr = ds.Tables["log"].NewRow();
				dr["list"] = System.DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(dr);

				ds.WriteXml(System.Windows.Forms.Application.StartupPath + "\\err.log");
			} catch {
			}
		}

		/// <summary>
		/// Centres the wait panel horizontally, using 280 for its width. A 966-wide form gives x =
		/// (966 - 280) / 2 = 343, and a form narrower than 280 gets x = 10. Refresh paints the
		/// panel at once, because the work that follows runs on the UI thread. It also sets
		/// Main.running, which data_fill_run and print_out clear when they finish.
		/// </summary>
		private void show_wait() {
			if (base.Size.Width < 280) {
				this.Panel_wait.Location = new Point(10, this.Panel_wait.Location.Y);
			} else {
				this.Panel_wait.Location = new Point((base.Size.Width - 280) / 2, this.Panel_wait.Location.Y);
			}

			this.Panel_wait.Show();
			this.Panel_wait.Refresh();
			Main.running = true;
		}

		/// <summary>
		/// Draws the two waiting messages at fixed offsets inside the 256 by 52 panel.
		/// </summary>
		private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			e.Graphics.DrawString("처리중입니다.", this.Font, b, 80.0F, 10.0F);
			e.Graphics.DrawString("잠시만 기다려 주십시요...", this.Font, b, 50.0F, 28.0F);
		}
	}
}
