/*
 * Builds a summary window of fourteen money figures (cash, bank, receivables, payables, claims,
 * debts, sales, purchases, collections, payments, deposits and withdrawals) for the date in a date
 * picker, laid out in five tabs by day, week, month, quarter and year. Each fill method works out
 * its period dates from the picker, makes one DBCONN4 query per cell, and stores the results in a
 * DataTable whose first row holds header text, then copies the other rows into its tab's ListView.
 * A search fills only the selected tab; the other tabs are filled when first shown empty. For
 * printing, the same tables plus a small table of dates go into one DataSet for Print_allstatus,
 * and the visible list can be saved as an HTML table. Errors are appended to err.log beside the
 * executable rather than shown, and the main form's running flag is raised while work runs.
 */
namespace selvalin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.IO;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ALLSTATUS에 대한 요약 설명입니다.
	/// </summary>
	/// 
    public class ALLSTATUS : System.Windows.Forms.Form
    {
		/// <summary>
		/// Connection handed in by the caller. It is used for the permission check in can_open, and
		/// its Oledbconn is shared with Dbconn4, so both query objects work over the same OLE DB
		/// connection.
		/// </summary>
		private DBCONN				 Dbconn;
		/// <summary>
		/// Created in the constructor over Dbconn's connection. Every data cell in the five tables
		/// comes from one of its final_* methods, one call per cell, so a full fill of one tab
		/// makes between 56 and 98 calls.
		/// </summary>
		private DBCONN4				 Dbconn4;
        
		/// <summary>
		/// type, id and group are passed as they are to Dbconn.can_open; group is set to a fixed
		/// screen name in the constructor, not taken from the caller.
		/// </summary>
		private string               type;
        private string               id;
        private string               group;
        /// <summary>
        /// Stays false until print_set reads a preview element from probe.xml. print_run reads it
        /// after print_set, so the value from the current print's read is the one used.
        /// </summary>
        private bool                 preview;
        public string                serial;
		//-------- DataSet 변수 ---------------
		private System.Data.DataSet FinalDataset;
		/// <summary>
		/// Each of the five period tables backs one tab. Row 0 holds header text and rows 1 to 14
		/// hold the figures. Column order matches the tab's ListView column order, because the copy
		/// loops work by position.
		/// </summary>
		private System.Data.DataTable dt_day;
		private System.Data.DataTable dt_week;
		private System.Data.DataTable dt_month;
		private System.Data.DataTable dt_quater;
		private System.Data.DataTable dt_years;
		/// <summary>
		/// Created only in print_set, with one row holding the search date and today's date for the
		/// printed report.
		/// </summary>
		private System.Data.DataTable dt_etc;
		/// <summary>
		/// Scratch row reused by every fill method and by print_set; each use takes a fresh NewRow,
		/// so no value carries over between calls.
		/// </summary>
		private System.Data.DataRow dr;
		//-------------------------------------
		private ListViewItem item;
		/// <summary>
		/// Owning main form. Its running flag is raised by show_wait and cleared after each search,
		/// tab fill or print; it is also told when this form closes and is asked to open other
		/// screens for F5 to F9.
		/// </summary>
		private MAIN					Main;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage Tabcontrol;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.ListView Listview_week;
		private System.Windows.Forms.ListView Listview_month;
		private System.Windows.Forms.ListView Listview_quater;
		private System.Windows.Forms.ListView Listview_years;
		private System.Windows.Forms.ListView Listview_day;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton print;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton exel;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton refresh;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton help;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem item_file;
		private System.Windows.Forms.MenuItem item_excel;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem item_preview;
		private System.Windows.Forms.MenuItem item_print;
		private System.Windows.Forms.MenuItem item_setup;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem item_close;
		private System.Windows.Forms.MenuItem item_help;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.Windows.Forms.ToolBarButton toolBarButton12;
		/// <summary>
		/// Hidden "please wait" box. show_wait centres and paints it before long synchronous work,
		/// because the UI thread is busy until the work ends.
		/// </summary>
		private System.Windows.Forms.Panel Panel_wait;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Win32 SendMessage, used only by dateTimePicker1_KeyUp. It runs synchronously, so the
		/// picker handles the message before the call returns.
		/// </summary>
		[DllImport("user32.dll",EntryPoint="SendMessage")]
		static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// The order matters: InitializeComponent must create the controls before style, icon_set
		/// and set_listview touch them, and Dbconn4 must exist before allstatus_run queries. The
		/// data loads whether or not can_open would allow access; can_open is a separate public
		/// check.
		/// </summary>
		public ALLSTATUS(string type,MAIN mainform,string id,DBCONN Dbconn)
		{
			try
			{
				group="종합현황";
				this.type=type;
				this.id=id;
				InitializeComponent();
				Main=mainform;
				this.Dbconn=Dbconn;
     			// Goes through the whole control tree once, after the designer has built it.
     			style(this);
				icon_set("011");
				set_listview();
				set_table();
				FinalDataset=new System.Data.DataSet();
				// Focus is asked for before the first fill, so the picker is the active control
				// when the form opens.
				dateTimePicker1.Focus();
				// Wraps the same OLE DB connection object that Dbconn holds; no new connection is
				// opened here.
				Dbconn4=new DBCONN4(Dbconn.Oledbconn);
				allstatus_run();
              
			}
			catch(Exception ee)
			{
				// Any exception in the steps above is only logged, so the caller still gets a form
				// object that may be half set up, for example with no data loaded.
				exception(ee.ToString());
			}
          
        
		}
		/// <summary>
		/// Loads an embedded .ico resource whose name is looked up relative to this type's
		/// namespace, e.g. "011" becomes icons.011.ico. If it is not found, the form keeps its
		/// designer icon and the error goes to err.log.
		/// </summary>
		private void icon_set(string icon)
		{
			try
			{
				// The Icon(Type, string) constructor qualifies the name with the type's namespace,
				// so the resource must be embedded under selvalin.icons.
				this.Icon = new System.Drawing.Icon(this.GetType(), "icons."+icon+".ico");
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Recursively sets FlatStyle.System on buttons and labels so they draw with the system
		/// theme. Buttons named in the list and labels whose Name begins with "el" keep their
		/// designer style.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls)
				{
					Button btn=c as Button;
					Label label=c as Label;
              
					if(btn!=null)
					{
						// Buttons with these names are left as the designer set them; every other
						// button gets FlatStyle.System.
						if(c.Name =="Button_search_office" || c.Name=="Button_search_user" || c.Name =="Button_fix" || c.Name=="Button_del"
							|| c.Name=="Button_Input" || c.Name=="button2" || c.Name=="button3" || c.Name=="button1")
						{
						}
						else
						{
							btn.FlatStyle = FlatStyle.System;
						}
					}
					else if(label!=null)
					{
						// Substring(0,2) throws on a label Name shorter than two characters. The
						// catch below logs it and ends the loop for that parent only, so that
						// parent's later controls stay unstyled while the outer levels go on.
						if(c.Name.Substring(0,2)!="el")
						{
							label.FlatStyle = FlatStyle.System;
						}
					}
					// Recurses into every control, not only containers, so nested panels and tab
					// pages are styled too.
					style(c);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Returns true only when the lookup succeeds and reports no restriction. Both a
		/// restriction and a thrown error give false, but only a restriction shows a message box.
		/// </summary>
		public bool can_open()
		{
			try
			{
				// A true result from Dbconn.can_open means the user lacks permission: the message is
				// shown and false returned. A failed lookup also returns false.
				if(Dbconn.can_open(id,group,type))
				{
					System.Windows.Forms.MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer's component container (image lists) only on explicit disposal,
			// then lets the base Form release its window.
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
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ALLSTATUS));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.Tabcontrol = new System.Windows.Forms.TabPage();
			this.Listview_day = new System.Windows.Forms.ListView();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.Listview_week = new System.Windows.Forms.ListView();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.Listview_month = new System.Windows.Forms.ListView();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.Listview_quater = new System.Windows.Forms.ListView();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.Listview_years = new System.Windows.Forms.ListView();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.Button_ok = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.print = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.exel = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.refresh = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.help = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.item_file = new System.Windows.Forms.MenuItem();
			this.item_excel = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.item_preview = new System.Windows.Forms.MenuItem();
			this.item_print = new System.Windows.Forms.MenuItem();
			this.item_setup = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.item_close = new System.Windows.Forms.MenuItem();
			this.item_help = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.tabControl1.SuspendLayout();
			this.Tabcontrol.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.Tabcontrol);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 64);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(600, 474);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// Tabcontrol
			// 
			this.Tabcontrol.Controls.Add(this.Listview_day);
			this.Tabcontrol.Location = new System.Drawing.Point(4, 21);
			this.Tabcontrol.Name = "Tabcontrol";
			this.Tabcontrol.Size = new System.Drawing.Size(592, 449);
			this.Tabcontrol.TabIndex = 0;
			this.Tabcontrol.Text = "일별종합현황";
			// 
			// Listview_day
			// 
			this.Listview_day.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_day.FullRowSelect = true;
			this.Listview_day.GridLines = true;
			this.Listview_day.Location = new System.Drawing.Point(0, 0);
			this.Listview_day.Name = "Listview_day";
			this.Listview_day.Size = new System.Drawing.Size(592, 449);
			this.Listview_day.SmallImageList = this.i2;
			this.Listview_day.TabIndex = 0;
			this.Listview_day.View = System.Windows.Forms.View.SmallIcon;
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.Listview_week);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(592, 449);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "주간 종합현황";
			// 
			// Listview_week
			// 
			this.Listview_week.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_week.FullRowSelect = true;
			this.Listview_week.GridLines = true;
			this.Listview_week.Location = new System.Drawing.Point(0, 0);
			this.Listview_week.Name = "Listview_week";
			this.Listview_week.Size = new System.Drawing.Size(592, 449);
			this.Listview_week.SmallImageList = this.i2;
			this.Listview_week.TabIndex = 0;
			this.Listview_week.View = System.Windows.Forms.View.SmallIcon;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.Listview_month);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(592, 449);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "월별 종합현황";
			// 
			// Listview_month
			// 
			this.Listview_month.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_month.FullRowSelect = true;
			this.Listview_month.GridLines = true;
			this.Listview_month.Location = new System.Drawing.Point(0, 0);
			this.Listview_month.Name = "Listview_month";
			this.Listview_month.Size = new System.Drawing.Size(592, 449);
			this.Listview_month.SmallImageList = this.i2;
			this.Listview_month.TabIndex = 0;
			this.Listview_month.View = System.Windows.Forms.View.SmallIcon;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.Listview_quater);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(592, 449);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "분기별 종합현황";
			// 
			// Listview_quater
			// 
			this.Listview_quater.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_quater.FullRowSelect = true;
			this.Listview_quater.GridLines = true;
			this.Listview_quater.Location = new System.Drawing.Point(0, 0);
			this.Listview_quater.Name = "Listview_quater";
			this.Listview_quater.Size = new System.Drawing.Size(592, 449);
			this.Listview_quater.SmallImageList = this.i2;
			this.Listview_quater.TabIndex = 0;
			this.Listview_quater.View = System.Windows.Forms.View.SmallIcon;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.Listview_years);
			this.tabPage5.Location = new System.Drawing.Point(4, 21);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(592, 449);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "년별 종합현황";
			// 
			// Listview_years
			// 
			this.Listview_years.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_years.FullRowSelect = true;
			this.Listview_years.GridLines = true;
			this.Listview_years.Location = new System.Drawing.Point(0, 0);
			this.Listview_years.Name = "Listview_years";
			this.Listview_years.Size = new System.Drawing.Size(592, 449);
			this.Listview_years.SmallImageList = this.i2;
			this.Listview_years.TabIndex = 0;
			this.Listview_years.View = System.Windows.Forms.View.SmallIcon;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(80, 8);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(120, 21);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyUp);
			// 
			// Button_ok
			// 
			this.Button_ok.Location = new System.Drawing.Point(208, 8);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.Size = new System.Drawing.Size(96, 22);
			this.Button_ok.TabIndex = 2;
			this.Button_ok.Text = "검 색(&F)";
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label1.Location = new System.Drawing.Point(18, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "검색일자:";
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// print
			// 
			this.print.ImageIndex = 2;
			this.print.Text = "인쇄미리보기";
			this.print.ToolTipText = "인쇄미리보기";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// exel
			// 
			this.exel.ImageIndex = 1;
			this.exel.Text = "엑셀로 저장";
			this.exel.ToolTipText = "엑셀로 저장";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// refresh
			// 
			this.refresh.ImageIndex = 0;
			this.refresh.Text = "새로고침";
			this.refresh.ToolTipText = "새로고침";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// help
			// 
			this.help.ImageIndex = 5;
			this.help.Text = "도움말";
			this.help.ToolTipText = "도움말";
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_file,
																					  this.item_help});
			// 
			// item_file
			// 
			this.item_file.Index = 0;
			this.item_file.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_excel,
																					  this.menuItem10,
																					  this.item_preview,
																					  this.item_print,
																					  this.item_setup,
																					  this.menuItem9,
																					  this.item_close});
			this.item_file.Text = "파일";
			// 
			// item_excel
			// 
			this.item_excel.Index = 0;
			this.item_excel.Text = "엑셀로 저장(*.xls)";
			this.item_excel.Click += new System.EventHandler(this.item_excel_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "-";
			// 
			// item_preview
			// 
			this.item_preview.Index = 2;
			this.item_preview.Text = "미리보기";
			this.item_preview.Click += new System.EventHandler(this.item_preview_Click);
			// 
			// item_print
			// 
			this.item_print.Index = 3;
			this.item_print.Text = "인쇄";
			this.item_print.Click += new System.EventHandler(this.item_print_Click);
			// 
			// item_setup
			// 
			this.item_setup.Index = 4;
			this.item_setup.Text = "인쇄설정";
			this.item_setup.Click += new System.EventHandler(this.item_setup_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 5;
			this.menuItem9.Text = "-";
			// 
			// item_close
			// 
			this.item_close.Index = 6;
			this.item_close.Text = "닫기";
			this.item_close.Click += new System.EventHandler(this.item_close_Click);
			// 
			// item_help
			// 
			this.item_help.Index = 1;
			this.item_help.Text = "도움말";
			this.item_help.Click += new System.EventHandler(this.item_help_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Button_ok);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.dateTimePicker1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 32);
			this.panel1.TabIndex = 8;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(78, 24);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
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
			this.Toolbar.Size = new System.Drawing.Size(600, 32);
			this.Toolbar.TabIndex = 138;
			this.Toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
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
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.Color.White;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point(302, 114);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new System.Drawing.Size(256, 52);
			this.Panel_wait.TabIndex = 194;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
			// 
			// ALLSTATUS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(600, 538);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Toolbar);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "ALLSTATUS";
			this.Text = "ALLSTATUS";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ALLSTATUS_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ALLSTATUS_KeyUp);
			this.tabControl1.ResumeLayout(false);
			this.Tabcontrol.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Rebuilds the column headers of all five list views from the picker's current value, so
		/// the headers match the date the next fill will read.
		/// </summary>
		private void set_listview()
		{
			#region set_listview
			try
			{
				// The designer leaves the lists in SmallIcon view, where columns are not shown;
				// Details is needed for the header and sub-item columns to appear.
				Listview_day.View=View.Details;
				Listview_day.Columns.Clear();
				Listview_day.Columns.Add("자산현황", 100, HorizontalAlignment.Left);
				Listview_day.Columns.Add("전주", 100, HorizontalAlignment.Right);
				Listview_day.Columns.Add("전일", 100, HorizontalAlignment.Right);
				Listview_day.Columns.Add("금일", 100, HorizontalAlignment.Right);
				
				

				// Seven columns for the six days before the picked date and the date itself,
				// labelled by day of month. If the picked day is the 3rd of a 31-day-month
				// successor, AddDays(-6) crosses back a month and the headers read 28, 29, 30, 31,
				// 1, 2, 3.
				Listview_week.View=View.Details;
				Listview_week.Columns.Clear();
				Listview_week.Columns.Add("자산현황",100 , HorizontalAlignment.Left);
				Listview_week.Columns.Add(dateTimePicker1.Value.AddDays(-6).Day+"일",100 , HorizontalAlignment.Right);
				Listview_week.Columns.Add(dateTimePicker1.Value.AddDays(-5).Day+"일",100 , HorizontalAlignment.Right);
				Listview_week.Columns.Add(dateTimePicker1.Value.AddDays(-4).Day+"일",100 , HorizontalAlignment.Right);
				Listview_week.Columns.Add(dateTimePicker1.Value.AddDays(-3).Day+"일",100 , HorizontalAlignment.Right);
				Listview_week.Columns.Add(dateTimePicker1.Value.AddDays(-2).Day+"일",100 , HorizontalAlignment.Right);
				Listview_week.Columns.Add(dateTimePicker1.Value.AddDays(-1).Day+"일",100 , HorizontalAlignment.Right);
				Listview_week.Columns.Add(dateTimePicker1.Value.Day.ToString()+"일",100 , HorizontalAlignment.Right);


				// Five month columns ending at the picked month. AddMonths wraps the year, so a
				// picked month of 2 gives 10, 11, 12, 1, 2.
				Listview_month.View=View.Details;
				Listview_month.Columns.Clear();
				Listview_month.Columns.Add("자산현황",100 , HorizontalAlignment.Left);
				Listview_month.Columns.Add(dateTimePicker1.Value.AddMonths(-4).Month+"월",100 , HorizontalAlignment.Right);
				Listview_month.Columns.Add(dateTimePicker1.Value.AddMonths(-3).Month+"월",100 , HorizontalAlignment.Right);
				Listview_month.Columns.Add(dateTimePicker1.Value.AddMonths(-2).Month+"월",100 , HorizontalAlignment.Right);
				Listview_month.Columns.Add(dateTimePicker1.Value.AddMonths(-1).Month+"월",100 , HorizontalAlignment.Right);
				Listview_month.Columns.Add(dateTimePicker1.Value.Month+"월",100 , HorizontalAlignment.Right);

				// Quarter headers are fixed labels; fill_quater always covers the four quarters of
				// the picked date's year.
				Listview_quater.View=View.Details;
				Listview_quater.Columns.Clear();
				Listview_quater.Columns.Add("자산현황",100 , HorizontalAlignment.Left);
				Listview_quater.Columns.Add("1분기",100 , HorizontalAlignment.Right);
				Listview_quater.Columns.Add("2분기",100 , HorizontalAlignment.Right);
				Listview_quater.Columns.Add("3분기",100 , HorizontalAlignment.Right);
				Listview_quater.Columns.Add("4분기",100 , HorizontalAlignment.Right);

				// Six year columns ending at the picked year: for a picked year Y the headers are
				// Y-5 up to Y, each followed by 년.
				Listview_years.View=View.Details;
				Listview_years.Columns.Clear();
				Listview_years.Columns.Add("자산현황",100 , HorizontalAlignment.Left);
				Listview_years.Columns.Add(dateTimePicker1.Value.AddYears(-5).Year+"년",100 , HorizontalAlignment.Right);
				Listview_years.Columns.Add(dateTimePicker1.Value.AddYears(-4).Year+"년",100 , HorizontalAlignment.Right);
				Listview_years.Columns.Add(dateTimePicker1.Value.AddYears(-3).Year+"년",100 , HorizontalAlignment.Right);
				Listview_years.Columns.Add(dateTimePicker1.Value.AddYears(-2).Year+"년",100 , HorizontalAlignment.Right);
				Listview_years.Columns.Add(dateTimePicker1.Value.AddYears(-1).Year+"년",100 , HorizontalAlignment.Right);
				Listview_years.Columns.Add(dateTimePicker1.Value.Year+"년",100 , HorizontalAlignment.Right);
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Creates fresh tables with untyped (string) columns. Each table has one title column plus
		/// one column per period, the same count as its ListView has columns, which the copy loops
		/// in the fill methods depend on.
		/// </summary>
		private void set_table()
		{
			#region set_table
			try
			{
				// New table instances are created on every run; print_run clears FinalDataset and
				// adds the current ones before each print.
				dt_day=new DataTable("day");
				// Four columns: title, one week ago, the day before, and the picked day, in the
				// same order as Listview_day's headers.
				dt_day.Columns.Add("day_title");
				dt_day.Columns.Add("last_week");
				dt_day.Columns.Add("last_day");
				dt_day.Columns.Add("today");
				
				// Title plus seven day columns, first being six days back and seventh the picked
				// day.
				dt_week=new DataTable("week");
				dt_week.Columns.Add("week_title");
				dt_week.Columns.Add("week_first");
				dt_week.Columns.Add("week_second");
				dt_week.Columns.Add("week_third");
				dt_week.Columns.Add("week_fourth");
				dt_week.Columns.Add("week_fiveth");
				dt_week.Columns.Add("week_sixth");
				dt_week.Columns.Add("week_seventh");

				// Title plus five month columns, oldest first.
				dt_month=new DataTable("month");
				dt_month.Columns.Add("month_title");
				dt_month.Columns.Add("month_first");
				dt_month.Columns.Add("month_second");
				dt_month.Columns.Add("month_third");
				dt_month.Columns.Add("month_fourth");
				dt_month.Columns.Add("month_fiveth");
			
				// Title plus four quarter columns.
				dt_quater=new DataTable("quater");
				dt_quater.Columns.Add("quater_title");
				dt_quater.Columns.Add("quater_first");
				dt_quater.Columns.Add("quater_second");
				dt_quater.Columns.Add("quater_third");
				dt_quater.Columns.Add("quater_fourth");

				// Title plus six year columns, oldest first.
				dt_years=new DataTable("years");
				dt_years.Columns.Add("years_title");
				dt_years.Columns.Add("years_first");
				dt_years.Columns.Add("years_second");
				dt_years.Columns.Add("years_third");
				dt_years.Columns.Add("years_fourth");
				dt_years.Columns.Add("years_fiveth");
				dt_years.Columns.Add("years_sixth");
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Refreshes the headers and replaces all five tables, then fills only the selected tab.
		/// Other tabs keep whatever items they had; Button_ok_Click clears them first, so after a
		/// search they fill on demand in tabControl1_SelectedIndexChanged.
		/// </summary>
		private void allstatus_run()
		{
			#region allstatus_run
			set_listview();
			set_table();
			// SelectedIndex is -1 when no tab is selected, which falls to default and loads
			// nothing.
			switch(tabControl1.SelectedIndex)
			{
				case 0: fill_day();  break;
				case 1: fill_week(); break;
				case 2: fill_month();break;
				case 3: fill_quater();break;
				case 4: fill_years();break;
				default:break;
			}
			#endregion
		}
		/// <summary>
		/// Fills the day tab with each figure for the picked day, the day before and the same
		/// weekday a week earlier. Row 0 holds header labels for the printout; rows 1 to 14 hold
		/// the figures.
		/// </summary>
		private void fill_day()
		{
			#region fill_day
			try
			{
				Listview_day.View=View.Details;
				// Both the list and the table are emptied, so a repeat call does not append
				// duplicate rows.
				Listview_day.Items.Clear();
				dt_day.Rows.Clear();
				//---------------------------------------------------
				string today=dateTimePicker1.Value.ToString("u").Substring(0,10);
				// The "u" pattern gives "yyyy-MM-dd HH:mm:ssZ"; the first ten characters keep only
				// yyyy-MM-dd. The pattern does not shift the DateTime to UTC, so the date part is
				// the picker's local date.
				string last_day=dateTimePicker1.Value.AddDays(-1).ToString("u").Substring(0,10);
				string last_week=dateTimePicker1.Value.AddDays(-7).ToString("u").Substring(0,10);
				//---------------------------------------------------
				
				//---------------------------------------------------
				dr=dt_day.NewRow();
				// Header row: it stays in the table for printing but is skipped by the copy loop
				// below, which starts at row 1.
				dr["day_title"]		="자산현황";
				dr["last_week"]		="전주";
				dr["last_day"]		="전일";
				dr["today"]			="금일";
				dt_day.Rows.Add(dr);
				//---------------------------------------------------

				//--------------------------------------------------- final_cash
				dr=dt_day.NewRow();
				dr["day_title"]		="현금";
				// In the day view the first and last arguments are empty strings and only the date
				// varies. The four-argument queries (bank, receivables, payables, sales,
				// purchases) take an extra empty third argument here.
				dr["last_week"]		=Dbconn4.final_cash("",last_week,"");
				dr["last_day"]		=Dbconn4.final_cash("",last_day,"");
				dr["today"]			=Dbconn4.final_cash("",today,"");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_bank
				dr=dt_day.NewRow();
			    dr["day_title"]		="은행계좌";
                dr["last_week"]		=Dbconn4.final_bank("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_bank("",last_day,"","");
				dr["today"]			=Dbconn4.final_bank("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_nright
				dr=dt_day.NewRow();
				dr["day_title"]		="미수금";
				dr["last_week"]		=Dbconn4.final_nright("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_nright("",last_day,"","");
				dr["today"]			=Dbconn4.final_nright("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_ngive
				dr=dt_day.NewRow();
				dr["day_title"]		="미지급금";
				dr["last_week"]		=Dbconn4.final_ngive("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_ngive("",last_day,"","");
				dr["today"]			=Dbconn4.final_ngive("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_bond
				dr=dt_day.NewRow();
				dr["day_title"]		="채권";
				dr["last_week"]		=Dbconn4.final_bond("",last_week,"");
				dr["last_day"]		=Dbconn4.final_bond("",last_day,"");
				dr["today"]			=Dbconn4.final_bond("",today,"");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_debt
				dr=dt_day.NewRow();
				dr["day_title"]		="채무";
				dr["last_week"]		=Dbconn4.final_debt("",last_week,"");
				dr["last_day"]		=Dbconn4.final_debt("",last_day,"");
				dr["today"]			=Dbconn4.final_debt("",today,"");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_sell
				dr=dt_day.NewRow();
				dr["day_title"]		="매출액";
				dr["last_week"]		=Dbconn4.final_sell("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_sell("",last_day,"","");
				dr["today"]			=Dbconn4.final_sell("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_sell_call
				dr=dt_day.NewRow();
				dr["day_title"]		="매출시 수금액";
				dr["last_week"]		=Dbconn4.final_sell_call("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_sell_call("",last_day,"","");
				dr["today"]			=Dbconn4.final_sell_call("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_right
				dr=dt_day.NewRow();
				dr["day_title"]		="수금액";
				dr["last_week"]		=Dbconn4.final_right("",last_week,"");
				dr["last_day"]		=Dbconn4.final_right("",last_day,"");
				dr["today"]			=Dbconn4.final_right("",today,"");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_buy
				dr=dt_day.NewRow();
				dr["day_title"]		="매입액";
				dr["last_week"]		=Dbconn4.final_buy("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_buy("",last_day,"","");
				dr["today"]			=Dbconn4.final_buy("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_buy_call
				dr=dt_day.NewRow();
				dr["day_title"]		="매입시 지급액";
				dr["last_week"]		=Dbconn4.final_buy_call("",last_week,"","");
				dr["last_day"]		=Dbconn4.final_buy_call("",last_day,"","");
				dr["today"]			=Dbconn4.final_buy_call("",today,"","");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_give
				dr=dt_day.NewRow();
				dr["day_title"]		="지급액";
				dr["last_week"]		=Dbconn4.final_give("",last_week,"");
				dr["last_day"]		=Dbconn4.final_give("",last_day,"");
				dr["today"]			=Dbconn4.final_give("",today,"");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_inout_in
				dr=dt_day.NewRow();
				dr["day_title"]		="입출금 입금";
				dr["last_week"]		=Dbconn4.final_inout_in("",last_week,"");
				dr["last_day"]		=Dbconn4.final_inout_in("",last_day,"");
				dr["today"]			=Dbconn4.final_inout_in("",today,"");
				dt_day.Rows.Add(dr);
				//--------------------------------------------------- final_inout_out
				dr=dt_day.NewRow();
				dr["day_title"]		="입출금 출금";
				dr["last_week"]		=Dbconn4.final_inout_out("",last_week,"");
				dr["last_day"]		=Dbconn4.final_inout_out("",last_day,"");
				dr["today"]			=Dbconn4.final_inout_out("",today,"");
				dt_day.Rows.Add(dr);
				//---------------------------------------------------
				for(int i=1;i<dt_day.Rows.Count;i++)
				{
					// Copies rows 1 onward: column 0 becomes the item text and each later column a
					// sub-item, so every item gets exactly as many cells as the table has columns.
					// If any query above throws, this loop is skipped and the list stays empty, so
					// the next visit to the tab tries again.
					item=new ListViewItem(dt_day.Rows[i][0].ToString());
					for(int no=1; no<dt_day.Columns.Count;no++)
					{
						item.SubItems.Add(dt_day.Rows[i][no].ToString());
					}
					Listview_day.Items.Add(item);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Fills the week tab: each figure for each of the seven days ending at the picked date,
		/// one query per day and figure (98 calls).
		/// </summary>
		private void fill_week()
		{
			#region fill_week
			try
			{
				Listview_week.View=View.Details;
				Listview_week.Items.Clear();
				dt_week.Rows.Clear();
				//---------------------------------------------------
				string first_week=dateTimePicker1.Value.AddDays(-6).ToString("u").Substring(0,10);
				// All seven dates share the "u" slice, so each is a yyyy-MM-dd string.
				string second_week=dateTimePicker1.Value.AddDays(-5).ToString("u").Substring(0,10);
				string third_week=dateTimePicker1.Value.AddDays(-4).ToString("u").Substring(0,10);
				string fourth_week=dateTimePicker1.Value.AddDays(-3).ToString("u").Substring(0,10);
				string fiveth_week=dateTimePicker1.Value.AddDays(-2).ToString("u").Substring(0,10);
				string sixth_week=dateTimePicker1.Value.AddDays(-1).ToString("u").Substring(0,10);
				string seventh_week=dateTimePicker1.Value.ToString("u").Substring(0,10);
				//---------------------------------------------------
				dr=dt_week.NewRow();
				dr["week_title"]		="자산현황";
				// Substring(5,5) keeps the MM-dd part of yyyy-MM-dd, so a string whose month is 03
				// and day 15 yields "03-15". These short labels are only for the printed header
				// row.
				dr["week_first"]		=first_week.Substring(5,5);
				dr["week_second"]		=second_week.Substring(5,5);
				dr["week_third"]		=third_week.Substring(5,5);
				dr["week_fourth"]		=fourth_week.Substring(5,5);
				dr["week_fiveth"]		=fiveth_week.Substring(5,5);
				dr["week_sixth"]		=sixth_week.Substring(5,5);
				dr["week_seventh"]		=seventh_week.Substring(5,5);
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_cash
				dr=dt_week.NewRow();
				dr["week_title"]		="현금";
				// Week queries use the same argument shape as the day view: empty first and last
				// arguments, with the day's date between.
				dr["week_first"]		=Dbconn4.final_cash("",first_week,"");
				dr["week_second"]		=Dbconn4.final_cash("",second_week,"");
				dr["week_third"]		=Dbconn4.final_cash("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_cash("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_cash("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_cash("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_cash("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_bank
				dr=dt_week.NewRow();
				dr["week_title"]		="은행계좌";
				dr["week_first"]		=Dbconn4.final_bank("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_bank("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_bank("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_bank("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_bank("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_bank("",sixth_week,"","");
				dr["week_seventh"]		=Dbconn4.final_bank("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_nright
				dr=dt_week.NewRow();
				dr["week_title"]		="미수금";
				dr["week_first"]		=Dbconn4.final_nright("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_nright("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_nright("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_nright("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_nright("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_nright("",sixth_week,"","");
				dr["week_seventh"]		=Dbconn4.final_nright("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_ngive
				dr=dt_week.NewRow();
				dr["week_title"]		="미지급금";
				dr["week_first"]		=Dbconn4.final_ngive("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_ngive("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_ngive("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_ngive("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_ngive("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_ngive("",sixth_week,"","");
                dr["week_seventh"]		=Dbconn4.final_ngive("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_bond
				dr=dt_week.NewRow();
				dr["week_title"]		="채권";
				dr["week_first"]		=Dbconn4.final_bond("",first_week,"");
				dr["week_second"]		=Dbconn4.final_bond("",second_week,"");
				dr["week_third"]		=Dbconn4.final_bond("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_bond("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_bond("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_bond("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_bond("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_debt
				dr=dt_week.NewRow();
				dr["week_title"]		="채무";
				dr["week_first"]		=Dbconn4.final_debt("",first_week,"");
				dr["week_second"]		=Dbconn4.final_debt("",second_week,"");
				dr["week_third"]		=Dbconn4.final_debt("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_debt("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_debt("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_debt("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_debt("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_sell
				dr=dt_week.NewRow();
				dr["week_title"]		="매출액";
				dr["week_first"]		=Dbconn4.final_sell("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_sell("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_sell("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_sell("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_sell("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_sell("",sixth_week,"","");
				dr["week_seventh"]		=Dbconn4.final_sell("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_sell_call
				dr=dt_week.NewRow();
				dr["week_title"]		="매출시 결제액";
				dr["week_first"]		=Dbconn4.final_sell_call("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_sell_call("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_sell_call("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_sell_call("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_sell_call("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_sell_call("",sixth_week,"","");
				dr["week_seventh"]		=Dbconn4.final_sell_call("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_right
				dr=dt_week.NewRow();
				dr["week_title"]		="수금액";
				dr["week_first"]		=Dbconn4.final_right("",first_week,"");
				dr["week_second"]		=Dbconn4.final_right("",second_week,"");
				dr["week_third"]		=Dbconn4.final_right("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_right("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_right("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_right("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_right("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_buy
				dr=dt_week.NewRow();
				dr["week_title"]		="매입액";
				dr["week_first"]		=Dbconn4.final_buy("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_buy("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_buy("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_buy("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_buy("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_buy("",sixth_week,"","");
				dr["week_seventh"]		=Dbconn4.final_buy("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_buy_call
				dr=dt_week.NewRow();
				dr["week_title"]		="매입시 결제액";
				dr["week_first"]		=Dbconn4.final_buy_call("",first_week,"","");
				dr["week_second"]		=Dbconn4.final_buy_call("",second_week,"","");
				dr["week_third"]		=Dbconn4.final_buy_call("",third_week,"","");
				dr["week_fourth"]		=Dbconn4.final_buy_call("",fourth_week,"","");
				dr["week_fiveth"]		=Dbconn4.final_buy_call("",fiveth_week,"","");
				dr["week_sixth"]		=Dbconn4.final_buy_call("",sixth_week,"","");
				dr["week_seventh"]		=Dbconn4.final_buy_call("",seventh_week,"","");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_give
				dr=dt_week.NewRow();
				dr["week_title"]		="지급액";
				dr["week_first"]		=Dbconn4.final_give("",first_week,"");
				dr["week_second"]		=Dbconn4.final_give("",second_week,"");
				dr["week_third"]		=Dbconn4.final_give("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_give("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_give("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_give("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_give("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_inout_in
				dr=dt_week.NewRow();
				dr["week_title"]		="입출금 입금";
				dr["week_first"]		=Dbconn4.final_inout_in("",first_week,"");
				dr["week_second"]		=Dbconn4.final_inout_in("",second_week,"");
				dr["week_third"]		=Dbconn4.final_inout_in("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_inout_in("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_inout_in("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_inout_in("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_inout_in("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//--------------------------------------------------- final_inout_out
				dr=dt_week.NewRow();
				dr["week_title"]		="입출금 출금";
				dr["week_first"]		=Dbconn4.final_inout_out("",first_week,"");
				dr["week_second"]		=Dbconn4.final_inout_out("",second_week,"");
				dr["week_third"]		=Dbconn4.final_inout_out("",third_week,"");
				dr["week_fourth"]		=Dbconn4.final_inout_out("",fourth_week,"");
				dr["week_fiveth"]		=Dbconn4.final_inout_out("",fiveth_week,"");
				dr["week_sixth"]		=Dbconn4.final_inout_out("",sixth_week,"");
				dr["week_seventh"]		=Dbconn4.final_inout_out("",seventh_week,"");
				dt_week.Rows.Add(dr);
				//---------------------------------------------------
				for(int i=1;i<dt_week.Rows.Count;i++)
				{
					// Same copy as in fill_day: row 0 is skipped and each item gets one sub-item
					// per remaining column, seven in this case.
					item=new ListViewItem(dt_week.Rows[i][0].ToString());
					for(int no=1; no<dt_week.Columns.Count;no++)
					{
						item.SubItems.Add(dt_week.Rows[i][no].ToString());
					}
					Listview_week.Items.Add(item);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		#endregion
		}
		/// <summary>
		/// Fills the month tab: each figure for the picked date and the same day in each of the
		/// four months before it, with "month" passed as the last argument.
		/// </summary>
		private void fill_month()
		{
			#region fill_month
			try
			{
				Listview_month.View=View.Details;
				Listview_month.Items.Clear();
				dt_month.Rows.Clear();
				//---------------------------------------------------
				string first_month=dateTimePicker1.Value.AddMonths(-4).ToString("u").Substring(0,10);
				// AddMonths keeps the day of the month but clamps it to the target month's length,
				// so from the 31st, a 30-day month gives the 30th and February gives its last day.
				string second_month=dateTimePicker1.Value.AddMonths(-3).ToString("u").Substring(0,10);
				string third_month=dateTimePicker1.Value.AddMonths(-2).ToString("u").Substring(0,10);
				string fourth_month=dateTimePicker1.Value.AddMonths(-1).ToString("u").Substring(0,10);
				string fivth_month=dateTimePicker1.Value.ToString("u").Substring(0,10);
				//---------------------------------------------------
				dr=dt_month.NewRow();
				dr["month_title"]		="자산현황";
				// Unlike the week view, the month header row stores the full yyyy-MM-dd strings.
				dr["month_first"]		=first_month;
				dr["month_second"]		=second_month;
				dr["month_third"]		=third_month;
				dr["month_fourth"]		=fourth_month;
				dr["month_fiveth"]		=fivth_month;
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_cash
				dr=dt_month.NewRow();
				dr["month_title"]		="현금";
				// Here the last argument is "month" rather than empty, and the first stays empty;
				// the date passed is the same day-of-month within each month.
				dr["month_first"]		=Dbconn4.final_cash("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_cash("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_cash("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_cash("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_cash("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_bank
				dr=dt_month.NewRow();
				dr["month_title"]		="은행";
				dr["month_first"]		=Dbconn4.final_bank("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_bank("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_bank("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_bank("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_bank("",fivth_month,"","month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_nright
				dr=dt_month.NewRow();
				dr["month_title"]		="미수금";
				dr["month_first"]		=Dbconn4.final_nright("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_nright("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_nright("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_nright("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_nright("",fivth_month,"","month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_ngive
				dr=dt_month.NewRow();
				dr["month_title"]		="미지급금";
				dr["month_first"]		=Dbconn4.final_ngive("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_ngive("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_ngive("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_ngive("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_ngive("",fivth_month,"","month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_bond
				dr=dt_month.NewRow();
				dr["month_title"]		="채권";
				dr["month_first"]		=Dbconn4.final_bond("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_bond("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_bond("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_bond("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_bond("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_debt
				dr=dt_month.NewRow();
				dr["month_title"]		="채무";
				dr["month_first"]		=Dbconn4.final_debt("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_debt("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_debt("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_debt("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_debt("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_sell
				dr=dt_month.NewRow();
				dr["month_title"]		="매출액";
				dr["month_first"]		=Dbconn4.final_sell("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_sell("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_sell("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_sell("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_sell("",fivth_month,"","month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_sell_call
				dr=dt_month.NewRow();
				dr["month_title"]		="매출시 결제액";
				dr["month_first"]		=Dbconn4.final_sell_call("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_sell_call("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_sell_call("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_sell_call("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_sell_call("",fivth_month,"","month");
			    dt_month.Rows.Add(dr);
				//---------------------------------------------------final_right
				dr=dt_month.NewRow();
				dr["month_title"]		="수금액";
				dr["month_first"]		=Dbconn4.final_right("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_right("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_right("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_right("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_right("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//---------------------------------------------------final_buy
				dr=dt_month.NewRow();
				dr["month_title"]		="매입액";
				dr["month_first"]		=Dbconn4.final_buy("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_buy("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_buy("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_buy("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_buy("",fivth_month,"","month");
				dt_month.Rows.Add(dr);
				//---------------------------------------------------final_buy_call
				dr=dt_month.NewRow();
				dr["month_title"]		="매입시 결제액";
				dr["month_first"]		=Dbconn4.final_buy_call("",first_month,"","month");
				dr["month_second"]		=Dbconn4.final_buy_call("",second_month,"","month");
				dr["month_third"]		=Dbconn4.final_buy_call("",third_month,"","month");
				dr["month_fourth"]		=Dbconn4.final_buy_call("",fourth_month,"","month");
				dr["month_fiveth"]		=Dbconn4.final_buy_call("",fivth_month,"","month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_give
				dr=dt_month.NewRow();
				dr["month_title"]		="지급액";
				dr["month_first"]		=Dbconn4.final_give("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_give("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_give("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_give("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_give("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_inout_in
				dr=dt_month.NewRow();
				dr["month_title"]		="입출금 입금";
				dr["month_first"]		=Dbconn4.final_inout_in("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_inout_in("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_inout_in("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_inout_in("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_inout_in("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//--------------------------------------------------- final_inout_out
				dr=dt_month.NewRow();
				dr["month_title"]		="입출금 출금";
				dr["month_first"]		=Dbconn4.final_inout_out("",first_month,"month");
				dr["month_second"]		=Dbconn4.final_inout_out("",second_month,"month");
				dr["month_third"]		=Dbconn4.final_inout_out("",third_month,"month");
				dr["month_fourth"]		=Dbconn4.final_inout_out("",fourth_month,"month");
				dr["month_fiveth"]		=Dbconn4.final_inout_out("",fivth_month,"month");
				dt_month.Rows.Add(dr);
				//---------------------------------------------------
				for(int i=1;i<dt_month.Rows.Count;i++)
				{
					// Row 0 is skipped; each item gets the five month figures as sub-items.
					item=new ListViewItem(dt_month.Rows[i][0].ToString());
					for(int no=1; no<dt_month.Columns.Count;no++)
					{
						item.SubItems.Add(dt_month.Rows[i][no].ToString());
					}
					Listview_month.Items.Add(item);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Fills the quarter tab for the picked date's year, passing each quarter's start and end
		/// strings as the first two arguments and "quater" as the last.
		/// </summary>
		private void fill_quater()
		{
			#region fill_quater
			try
			{
				Listview_quater.View=View.Details;
				Listview_quater.Items.Clear();
				dt_quater.Rows.Clear();
				//---------------------------------------------------
				DateTime quater_date=new DateTime(dateTimePicker1.Value.Year,1,1);
				// quater_date is the 1st of January of the picked year, so every start and end
				// below is the 1st of some month in that year, whatever day was picked.
				string first_quater_start=quater_date.ToString("u").Substring(0,10);
				// Ends are two months after each start: starts fall on the 1st of months 1, 4, 7
				// and 10 and ends on the 1st of months 3, 6, 9 and 12.
				string first_quater_end=quater_date.AddMonths(2).ToString("u").Substring(0,10);
				string second_quater_start=quater_date.AddMonths(3).ToString("u").Substring(0,10);
				string second_quater_end=quater_date.AddMonths(5).ToString("u").Substring(0,10);
				string third_quater_start=quater_date.AddMonths(6).ToString("u").Substring(0,10);
				string third_quater_end=quater_date.AddMonths(8).ToString("u").Substring(0,10);
				string fourth_quater_start=quater_date.AddMonths(9).ToString("u").Substring(0,10);
				string fourth_quater_end=quater_date.AddMonths(11).ToString("u").Substring(0,10);
				
				//---------------------------------------------------
				dr=dt_quater.NewRow();
				// Header row repeats the fixed quarter labels used by set_listview.
				dr["quater_title"]		="자산현황";
				dr["quater_first"]		="1분기";
				dr["quater_second"]		="2분기";
				dr["quater_third"]		="3분기";
				dr["quater_fourth"]		="4분기";
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_cash
				dr=dt_quater.NewRow();
				dr["quater_title"]		="현금";
				// Only this view fills the first argument; all other views pass an empty string
				// there.
				dr["quater_first"]		=Dbconn4.final_cash(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_cash(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_cash(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_cash(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_bank
				dr=dt_quater.NewRow();
				dr["quater_title"]		="은행";
				dr["quater_first"]		=Dbconn4.final_bank(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_bank(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_bank(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_bank(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_nright
				dr=dt_quater.NewRow();
				dr["quater_title"]		="미수금";
				dr["quater_first"]		=Dbconn4.final_nright(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_nright(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_nright(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_nright(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_ngive
				dr=dt_quater.NewRow();
				dr["quater_title"]		="미지급금";
				dr["quater_first"]		=Dbconn4.final_ngive(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_ngive(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_ngive(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_ngive(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_bond
				dr=dt_quater.NewRow();
				dr["quater_title"]		="채권";
				dr["quater_first"]		=Dbconn4.final_bond(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_bond(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_bond(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_bond(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_debt
				dr=dt_quater.NewRow();
				dr["quater_title"]		="채무";
				dr["quater_first"]		=Dbconn4.final_debt(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_debt(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_debt(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_debt(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_sell
				dr=dt_quater.NewRow();
				dr["quater_title"]		="매출액";
				dr["quater_first"]		=Dbconn4.final_sell(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_sell(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_sell(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_sell(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_sell_call
				dr=dt_quater.NewRow();
				dr["quater_title"]		="매출시 결제액";
				dr["quater_first"]		=Dbconn4.final_sell_call(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_sell_call(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_sell_call(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_sell_call(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_right
				dr=dt_quater.NewRow();
				dr["quater_title"]		="수금액";
				dr["quater_first"]		=Dbconn4.final_right(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_right(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_right(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_right(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_buy
				dr=dt_quater.NewRow();
				dr["quater_title"]		="매입액";
				dr["quater_first"]		=Dbconn4.final_buy(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_buy(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_buy(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_buy(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_buy_call
				dr=dt_quater.NewRow();
				dr["quater_title"]		="매입시 결제액";
				dr["quater_first"]		=Dbconn4.final_buy_call(first_quater_start,first_quater_end,"","quater");
				dr["quater_second"]		=Dbconn4.final_buy_call(second_quater_start,second_quater_end,"","quater");
				dr["quater_third"]		=Dbconn4.final_buy_call(third_quater_start,third_quater_end,"","quater");
				dr["quater_fourth"]		=Dbconn4.final_buy_call(fourth_quater_start,fourth_quater_end,"","quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_give
				dr=dt_quater.NewRow();
				dr["quater_title"]		="지급액";
				dr["quater_first"]		=Dbconn4.final_give(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_give(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_give(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_give(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_inout_in
				dr=dt_quater.NewRow();
				dr["quater_title"]		="입출금 입금";
				dr["quater_first"]		=Dbconn4.final_inout_in(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_inout_in(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_inout_in(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_inout_in(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//--------------------------------------------------- final_inout_out
				dr=dt_quater.NewRow();
				dr["quater_title"]		="입출금 출금";
				dr["quater_first"]		=Dbconn4.final_inout_out(first_quater_start,first_quater_end,"quater");
				dr["quater_second"]		=Dbconn4.final_inout_out(second_quater_start,second_quater_end,"quater");
				dr["quater_third"]		=Dbconn4.final_inout_out(third_quater_start,third_quater_end,"quater");
				dr["quater_fourth"]		=Dbconn4.final_inout_out(fourth_quater_start,fourth_quater_end,"quater");
				dt_quater.Rows.Add(dr);
				//---------------------------------------------------
				for(int i=1;i<dt_quater.Rows.Count;i++)
				{
					// Same positional copy, giving four quarter sub-items per figure.
					item=new ListViewItem(dt_quater.Rows[i][0].ToString());
					for(int no=1; no<dt_quater.Columns.Count;no++)
					{
						item.SubItems.Add(dt_quater.Rows[i][no].ToString());
					}
					Listview_quater.Items.Add(item);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Fills the year tab: each figure for the picked date and the same date one to five years
		/// earlier, with "year" as the last argument.
		/// </summary>
		private void fill_years()
		{
			#region fill_years
			try
			{
				Listview_years.View=View.Details;
				Listview_years.Items.Clear();
				dt_years.Rows.Clear();
				//---------------------------------------------------
				string first_year=dateTimePicker1.Value.AddYears(-5).ToString("u").Substring(0,10);
				// AddYears keeps month and day except 29 February, which becomes 28 February in a
				// non-leap year.
				string second_year=dateTimePicker1.Value.AddYears(-4).ToString("u").Substring(0,10);
				string third_year=dateTimePicker1.Value.AddYears(-3).ToString("u").Substring(0,10);
				string fourth_year=dateTimePicker1.Value.AddYears(-2).ToString("u").Substring(0,10);
				string fiveth_year=dateTimePicker1.Value.AddYears(-1).ToString("u").Substring(0,10);
				string sixth_year=dateTimePicker1.Value.ToString("u").Substring(0,10);
				//---------------------------------------------------
				dr=dt_years.NewRow();
				dr["years_title"]		="자산현황";
				// The header cells hold the full yyyy-MM-dd string with 년 appended, while the list
				// view headers from set_listview show only the year.
				dr["years_first"]		=first_year+"년";
				dr["years_second"]		=second_year+"년";
				dr["years_third"]		=third_year+"년";
				dr["years_fourth"]		=fourth_year+"년";
				dr["years_fiveth"]		=fiveth_year+"년";
				dr["years_sixth"]		=sixth_year+"년";
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_cash
				dr=dt_years.NewRow();
				dr["years_title"]		="현금";
				// Same shape as the day view but with "year" as the last argument.
				dr["years_first"]		=Dbconn4.final_cash("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_cash("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_cash("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_cash("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_cash("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_cash("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_bank
				dr=dt_years.NewRow();
				dr["years_title"]		="은행현황";
				dr["years_first"]		=Dbconn4.final_bank("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_bank("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_bank("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_bank("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_bank("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_bank("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_nright
				dr=dt_years.NewRow();
				dr["years_title"]		="미수금";
				dr["years_first"]		=Dbconn4.final_nright("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_nright("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_nright("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_nright("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_nright("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_nright("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_ngive
				dr=dt_years.NewRow();
				dr["years_title"]		="미지급금";
				dr["years_first"]		=Dbconn4.final_ngive("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_ngive("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_ngive("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_ngive("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_ngive("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_ngive("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_bond
				dr=dt_years.NewRow();
				dr["years_title"]		="채권";
				dr["years_first"]		=Dbconn4.final_bond("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_bond("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_bond("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_bond("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_bond("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_bond("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_debt
				dr=dt_years.NewRow();
				dr["years_title"]		="채무";
				dr["years_first"]		=Dbconn4.final_debt("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_debt("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_debt("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_debt("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_debt("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_debt("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_sell
				dr=dt_years.NewRow();
				dr["years_title"]		="매출액";
				dr["years_first"]		=Dbconn4.final_sell("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_sell("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_sell("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_sell("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_sell("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_sell("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_sell_call
				dr=dt_years.NewRow();
				dr["years_title"]		="매출시 결제액";
				dr["years_first"]		=Dbconn4.final_sell_call("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_sell_call("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_sell_call("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_sell_call("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_sell_call("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_sell_call("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_right
				dr=dt_years.NewRow();
				dr["years_title"]		="수금액";
				dr["years_first"]		=Dbconn4.final_right("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_right("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_right("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_right("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_right("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_right("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_buy
				dr=dt_years.NewRow();
				dr["years_title"]		="매입액";
				dr["years_first"]		=Dbconn4.final_buy("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_buy("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_buy("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_buy("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_buy("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_buy("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_buy_call
				dr=dt_years.NewRow();
				dr["years_title"]		="매입시 결제액";
				dr["years_first"]		=Dbconn4.final_buy_call("",first_year,"","year");
				dr["years_second"]		=Dbconn4.final_buy_call("",second_year,"","year");
				dr["years_third"]		=Dbconn4.final_buy_call("",third_year,"","year");
				dr["years_fourth"]		=Dbconn4.final_buy_call("",fourth_year,"","year");
				dr["years_fiveth"]		=Dbconn4.final_buy_call("",fiveth_year,"","year");
				dr["years_sixth"]		=Dbconn4.final_buy_call("",sixth_year,"","year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_give
				dr=dt_years.NewRow();
				dr["years_title"]		="지급액";
				dr["years_first"]		=Dbconn4.final_give("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_give("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_give("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_give("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_give("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_give("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_inout_in
				dr=dt_years.NewRow();
				dr["years_title"]		="입출금 입금";
				dr["years_first"]		=Dbconn4.final_inout_in("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_inout_in("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_inout_in("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_inout_in("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_inout_in("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_inout_in("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//--------------------------------------------------- final_inout_out
				dr=dt_years.NewRow();
				dr["years_title"]		="입출금 출금";
				dr["years_first"]		=Dbconn4.final_inout_out("",first_year,"year");
				dr["years_second"]		=Dbconn4.final_inout_out("",second_year,"year");
				dr["years_third"]		=Dbconn4.final_inout_out("",third_year,"year");
				dr["years_fourth"]		=Dbconn4.final_inout_out("",fourth_year,"year");
				dr["years_fiveth"]		=Dbconn4.final_inout_out("",fiveth_year,"year");
				dr["years_sixth"]		=Dbconn4.final_inout_out("",sixth_year,"year");
				dt_years.Rows.Add(dr);
				//---------------------------------------------------
				for(int i=1;i<dt_years.Rows.Count;i++)
				{
					// Same positional copy, giving six year sub-items per figure.
					item=new ListViewItem(dt_years.Rows[i][0].ToString());
					for(int no=1; no<dt_years.Columns.Count;no++)
					{
						item.SubItems.Add(dt_years.Rows[i][no].ToString());
					}
					Listview_years.Items.Add(item);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Prints all five period tables, not only the visible tab, through Print_allstatus. Tabs
		/// never filled since the last search have header-less empty tables, so their sections
		/// print with no rows.
		/// </summary>
		private void print_run()
		{
			#region print_run
			try
			{
				// Raises Main.running and shows the wait box; both are reset at the end of this
				// method even when an error is caught.
				show_wait();
				// The using block disposes the print form after either the dialog closes or
				// printing returns.
				using(Print_allstatus ps=new Print_allstatus())
				{
					// The dataset is rebuilt on every print from the current tables. Clearing it
					// first releases the tables so they can be added again, and print_set adds
					// each *_num column only once. The preview flag is read again each time.
					FinalDataset.Tables.Clear();
					print_set();
					// The title string and the assembled dataset are handed over before either the
					// preview or the print call.
					ps.setting_basic("기간별통계분석",FinalDataset);
					// Both the Preview and Print menu items call print_run, so which path runs is
					// set only by probe.xml, not by the menu item chosen.
					if(preview)ps.ShowDialog();
					else ps.Print_go();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			// Reached after both success and a caught exception, since the catch above does not
			// rethrow.
			Panel_wait.Visible=false;
			Main.running=false;
			#endregion
		}
		/// <summary>
		/// Assembles FinalDataset for the report: a fresh etc table with the dates, a number column
		/// tagging every row of each period table, then all six tables; finally reads the preview
		/// switch from probe.xml.
		/// </summary>
		private void print_set()
		{
			#region print_set
			try
			{
				// A new etc table is built each call, so it never belongs to an earlier dataset.
				dt_etc=new DataTable("etc");
				dt_etc.Columns.Add("search_date");
				dt_etc.Columns.Add("search_today");
				dr=dt_etc.NewRow();
				// search_date is the picker's date and search_today the machine's current date,
				// both cut to yyyy-MM-dd.
				dr["search_date"]=dateTimePicker1.Value.ToString("u").Substring(0,10);
				dr["search_today"]=(DateTime.Now).ToString("u").Substring(0,10);
				dt_etc.Rows.Add(dr);
				
				// The period tables outlive a print when no search runs in between, so the column
				// is added only when missing; a second print would otherwise throw a
				// duplicate-column error.
				if(!dt_day.Columns.Contains("day_num"))dt_day.Columns.Add("day_num");
				if(!dt_week.Columns.Contains("week_num"))dt_week.Columns.Add("week_num");
				if(!dt_month.Columns.Contains("month_num"))dt_month.Columns.Add("month_num");
				if(!dt_quater.Columns.Contains("quater_num"))dt_quater.Columns.Add("quater_num");
				if(!dt_years.Columns.Contains("years_num"))dt_years.Columns.Add("years_num");
				//---------------------------------------------------
				for(int i=0;i<dt_day.Rows.Count;i++)
				{
					// Every row of the day table, header row included, is tagged "1"; week, month,
					// quarter and years rows get "2" to "5" below.
					dt_day.Rows[i]["day_num"]="1";
				}
				for(int i=0;i<dt_week.Rows.Count;i++)
				{
					dt_week.Rows[i]["week_num"]="2";
				}
				for(int i=0;i<dt_month.Rows.Count;i++)
				{
					dt_month.Rows[i]["month_num"]="3";
				}
				for(int i=0;i<dt_quater.Rows.Count;i++)
				{
					dt_quater.Rows[i]["quater_num"]="4";
				}
				for(int i=0;i<dt_years.Rows.Count;i++)
				{
					dt_years.Rows[i]["years_num"]="5";
				}
				//---------------------------------------------------
				FinalDataset.Tables.Add(dt_day);
				// The tables go in this order, dt_etc last. Adding a table that still belongs to
				// another DataSet throws, which is why print_run clears FinalDataset first.
				FinalDataset.Tables.Add(dt_week);
				FinalDataset.Tables.Add(dt_month);
				FinalDataset.Tables.Add(dt_quater);
				FinalDataset.Tables.Add(dt_years);
				FinalDataset.Tables.Add(dt_etc);
				//---------------------------------------------------

				System.Xml.XmlTextReader xtr=new System.Xml.XmlTextReader(System.Windows.Forms.Application.StartupPath.ToString()+"\\probe.xml");
				// With no resolver, the reader resolves no external DTDs or entities while reading
				// probe.xml.
				xtr.XmlResolver=null;
				// The XML is read after the tables are added, so a missing or broken probe.xml is
				// logged but the print still goes ahead with the previous preview value.
				while(xtr.Read())
				{
					if(xtr.NodeType==System.Xml.XmlNodeType.Element)
					{
						switch(xtr.Name)
						{
							// After an element named preview, the next Read moves to its text
							// node; Convert.ToBoolean accepts "True" or "False" in any case. An
							// empty element leaves no text and the conversion throws into the
							// catch.
							case "preview":		xtr.Read(); preview=	  	System.Convert.ToBoolean(xtr.Value);  break;
						}
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Saves the selected tab's list as an HTML table in a user-chosen file, defaulting to an
		/// .xls filter, header row first and then one row per list item.
		/// </summary>
		private void excel_out()
		{
			#region excel_out
			try
			{
				int column=0;
				int row=0;
				
				// The size comes from the selected list view; with no tab selected both stay 0 and
				// the file gets an empty table.
				if(tabControl1.SelectedIndex==0)
				{
					column=Listview_day.Columns.Count;
					row=Listview_day.Items.Count;
				}
				
				if(tabControl1.SelectedIndex==1)
				{
					column=Listview_week.Columns.Count;
					row=Listview_week.Items.Count;
				}
				
				if(tabControl1.SelectedIndex==2)
				{
					column=Listview_month.Columns.Count;
					row=Listview_month.Items.Count;
				}
				
				if(tabControl1.SelectedIndex==3)
				{
					column=Listview_quater.Columns.Count;
					row=Listview_quater.Items.Count;
				}
				
				if(tabControl1.SelectedIndex==4)
				{
					column=Listview_years.Columns.Count;
					row=Listview_years.Items.Count;
				}

				string  save_path="";
				SaveFileDialog printsave = new SaveFileDialog();
				printsave.OverwritePrompt=true;
				printsave.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*" ;
				// Cancelling the dialog writes nothing and shows no message.
				if(printsave.ShowDialog(this)==DialogResult.OK)
				{
					string buffer="";
					save_path=printsave.FileName;
					Stream myStream=null;
					StreamWriter sw=null;
					try 
					{
						// File.Create replaces an existing file; the dialog's OverwritePrompt asks
						// the user first.
						myStream = File.Create(save_path);
						// Encoding.UTF8 makes StreamWriter write a byte-order mark before the
						// text, so programs that open the file can tell it is UTF-8.
						sw =new StreamWriter(myStream, System.Text.Encoding.UTF8); // 한글 데이터를 이쁘게 저장할려면 UTF8로 !!!!
						sw.WriteLine("<html><body>");
						sw.WriteLine("<table border=1>");
						// 제목 변경
						sw.WriteLine("<tr>");
						// Header cells take their width attribute from the list view column
						// widths, 100 for every column set in set_listview.
						for(int j=0; j<column;j++)
						{
							
							if(tabControl1.SelectedIndex==0)
								buffer = buffer + "<td width=" + Listview_day.Columns[j].Width + ">" + Listview_day.Columns[j].Text + "</td>";
							else if(tabControl1.SelectedIndex==1)
								buffer = buffer + "<td width=" + Listview_week.Columns[j].Width + ">" + Listview_week.Columns[j].Text + "</td>";
							else if(tabControl1.SelectedIndex==2)
								buffer = buffer + "<td width=" + Listview_month.Columns[j].Width + ">" + Listview_month.Columns[j].Text + "</td>";
							else if(tabControl1.SelectedIndex==3)
								buffer = buffer + "<td width=" + Listview_quater.Columns[j].Width + ">" + Listview_quater.Columns[j].Text + "</td>";
							else if(tabControl1.SelectedIndex==4)
								buffer = buffer + "<td width=" + Listview_years.Columns[j].Width + ">" + Listview_years.Columns[j].Text + "</td>";
						}
						sw.WriteLine(buffer);
						sw.WriteLine("</tr>");
						//------------------
						for(int i=0; i<row;i++)
						{
							sw.WriteLine("<tr>");
							buffer="";
							// SubItems[j] exists for every j below the column count because the
							// fill methods give each item one sub-item per table column and
							// set_listview gives the same count of headers.
							for(int j=0; j<column;j++)
							{
								if(tabControl1.SelectedIndex==0)
									buffer = buffer + "<td>" + Listview_day.Items[i].SubItems[j].Text + "</td>";
								else if(tabControl1.SelectedIndex==1)
									buffer = buffer + "<td>" + Listview_week.Items[i].SubItems[j].Text + "</td>";
								else if(tabControl1.SelectedIndex==2)
									buffer = buffer + "<td>" + Listview_month.Items[i].SubItems[j].Text + "</td>";
								else if(tabControl1.SelectedIndex==3)
									buffer = buffer + "<td>" + Listview_quater.Items[i].SubItems[j].Text + "</td>";
								else if(tabControl1.SelectedIndex==4)
									buffer = buffer + "<td>" + Listview_years.Items[i].SubItems[j].Text + "</td>";
							}
							sw.WriteLine(buffer);
							sw.WriteLine("</tr>");
						}
						sw.WriteLine("</table></body></html>");
						sw.Close();
						// The message shows the full path chosen in the dialog.
						System.Windows.Forms.MessageBox.Show("저장되었습니다.\n위치:"+save_path);
					}
					catch(Exception ee)
					{
						exception(ee.ToString());
					}
					finally
					{
						if (sw != null) 
						{
							// 스트림라이터를 닫아줍니다
							sw.Close();
						}
						if (myStream != null) 
						{
							// 파일을 닫아줍니다
							myStream.Close();
						}
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Runs a new search: clears all five lists, then allstatus_run rebuilds headers and tables
		/// for the current picker date and fills only the selected tab.
		/// </summary>
		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			#region Button_ok_Click
			try
			{
				show_wait();
				// ListView.Clear removes the columns as well as the items; allstatus_run's
				// set_listview puts the columns back on all five lists.
				Listview_day.Clear();
				Listview_week.Clear();
				Listview_month.Clear();
				Listview_quater.Clear();
				Listview_years.Clear();
				allstatus_run();
				// Reached only when nothing above throws; the fill methods catch their own errors,
				// so this normally runs.
				Panel_wait.Visible=false;
				Main.running=false;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			#endregion
		}
		/// <summary>
		/// With KeyPreview on, the form receives key releases from any focused control. Ctrl+P
		/// prints, Ctrl+F searches, Ctrl+E exports; without Ctrl or Alt, Esc closes, F1 opens help
		/// and F5 to F9 ask the main form to open other slip screens.
		/// </summary>
		private void ALLSTATUS_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			#region ALLSTATUS_KeyUp
			// Ctrl combinations are checked first; a Ctrl+other key falls through and does
			// nothing, and the else branch below is skipped.
			if(e.Control==true)
			{
				if(e.KeyCode==Keys.P)
				{
					print_run();
					return;
				}
				if(e.KeyCode==Keys.F)
				{
					Button_ok_Click(sender,e);
					return;
				}
				if(e.KeyCode==Keys.E)
				{
					this.excel_out();
					return;
				}
 
			}
			//----------------------------------------
			else if(e.Alt==false)
			{
				// Reached only when neither Ctrl nor Alt is held.
				if(e.KeyCode==Keys.Escape)
				{
					Close();
					return;
				}
				//----------------------------------------
				if(e.KeyCode==Keys.F1)
				{
					// Opens probe.chm from the program folder at the keyword index entry 보고서, the
					// same call as the Help menu item.
					System.Windows.Forms.Help.ShowHelp(this,System.Windows.Forms.Application.StartupPath+"\\probe.chm",System.Windows.Forms.HelpNavigator.KeywordIndex,"보고서");
					return;
				}
				//----------------------------------------
				if(e.KeyCode==Keys.F5)
				{
					// Each F key hands a menu name to Main.Menu_click, which opens that screen;
					// this form stays open.
					Main.Menu_click("매출전표");
					return;
				}
				if(e.KeyCode==Keys.F6)
				{
					Main.Menu_click("매입전표");
					return;
				}
				if(e.KeyCode==Keys.F7)
				{
					Main.Menu_click("지급전표");
					return;
				}
				if(e.KeyCode==Keys.F8)
				{
					Main.Menu_click("수금전표");
					return;
				}
				if(e.KeyCode==Keys.F9)
				{
					Main.Menu_click("입출금전표");
					return;
				}

			}
			#endregion
		}
		/// <summary>
		/// Centres the wait box across the form width, keeps its designer Y position, and forces it
		/// to paint at once. Callers must clear Panel_wait and Main.running when their work ends.
		/// </summary>
		private void show_wait()
		{
			#region show_wait
			// 280 is the width used for centring: a 600 pixel form puts the box at x = (600 - 280)
			// / 2 = 160; forms narrower than 280 pin it at x = 10.
			if(Size.Width<280)Panel_wait.Location=new Point(10,Panel_wait.Location.Y);
			else Panel_wait.Location=new Point((Size.Width-280)/2,Panel_wait.Location.Y);
			Panel_wait.Show();
			// Refresh paints immediately, since the synchronous work that follows keeps the
			// message loop from painting it.
			Panel_wait.Refresh();
			Main.running=true;
			#endregion
		}

		/// <summary>
		/// Dispatches by the clicked button's ImageIndex rather than by which button it is: index 3
		/// prints and index 4 searches, so changing a button's image index changes its action.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			#region 툴바클릭
			switch(e.Button.ImageIndex)
			{
				case  3:	print_run();		break;
				// A new EventArgs stands in for the toolbar's event arguments, which
				// Button_ok_Click does not read.
				case  4:	Button_ok_Click(sender,new System.EventArgs());break;
			}
			#endregion
		}
		/// <summary>
		/// Fills a tab when it is first shown with an empty list, using the picker's date at that
		/// moment; a tab that already has items is left as it is.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				show_wait();
				switch(tabControl1.SelectedIndex)
				{
					// Items.Count of 0 covers both a tab never filled since the last search and
					// one whose fill failed before the copy loop.
					case 0:  if(Listview_day.Items.Count==0)fill_day();	      break;
					case 1:  if(Listview_week.Items.Count==0)fill_week();     break;
					case 2:  if(Listview_month.Items.Count==0)fill_month();	  break;
					case 3:  if(Listview_quater.Items.Count==0)fill_quater(); break;
					case 4:  if(Listview_years.Items.Count==0)fill_years();   break;
					default:break;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			// The wait box and running flag are reset even when the tab needed no fill.
			Panel_wait.Visible=false;
			Main.running=false;
		}
		//----------------------------------------------------------
		private void item_excel_Click(object sender, System.EventArgs e)
		{
			// Same export as Ctrl+E.
			this.excel_out();
		}

		private void item_preview_Click(object sender, System.EventArgs e)
		{
			// Same call as the Print item; preview or direct print is chosen from probe.xml inside
			// print_run.
			print_run();
		}

		private void item_print_Click(object sender, System.EventArgs e)
		{
			print_run();
		}

		private void item_setup_Click(object sender, System.EventArgs e)
		{
			// Shows the standard print dialog over a fresh PrintDocument; the dialog is disposed
			// afterwards and the document is not stored on the form.
			System.Drawing.Printing.PrintDocument pd=new System.Drawing.Printing.PrintDocument();
			PrintDialog pdlg=new PrintDialog();
			pdlg.Document =pd;
			pdlg.ShowDialog();
			pdlg.Dispose();
		}

		private void item_close_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, which reports this form's handle to the main form.
			Close();
		}

		private void item_help_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Help.ShowHelp(this,System.Windows.Forms.Application.StartupPath+"\\probe.chm",System.Windows.Forms.HelpNavigator.KeywordIndex,"보고서");
		}
		private void ALLSTATUS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Tells the main form which window is closing, by handle, before this form is
			// destroyed.
			Main.form_close(this.Handle);
		}
		/// <summary>
		/// Draws etched lines on the search bar: white, dark, white bands at y 1 to 3 and y 30 to
		/// 32 across its width, and a short dark and light vertical pair at x 3 and 4.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.White),0,1,panel1.Width,1);
			e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),0,2,panel1.Width,2);
			e.Graphics.DrawLine(new Pen(Color.White),0,3,panel1.Width,3);
			//-------
			e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),3,6,3,28);
			e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlLightLight),4,6,4,28);
			//----
			e.Graphics.DrawLine(new Pen(Color.White),0,30,panel1.Width,30);
			e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),0,31,panel1.Width,31);
			e.Graphics.DrawLine(new Pen(Color.White),0,32,panel1.Width,32);
			//---------------------------------------
		}

		/// <summary>
		/// Releasing F12 in the picker sends a fixed Win32 message with fixed arguments straight to
		/// the picker's own handle.
		/// </summary>
		private void dateTimePicker1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F12)
			{
				// SendMessage waits until the picker has handled the message before returning.
				SendMessage(dateTimePicker1.Handle,256,115,0x3E0001);
			}
		}
		/// <summary>
		/// Appends one timestamped entry to err.log in the program folder. The file is an XML
		/// DataSet: it is read in whole, a row is added to table log, column list, and the whole
		/// file is written back.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				System.Data.DataSet ds=new DataSet();
				// When there is no file yet, the DataSet starts empty and the table and column are
				// created below.
				if((new FileInfo(Application.StartupPath+"\\err.log")).Exists)
				{
					ds.ReadXml(Application.StartupPath+"\\err.log");
				}
				// Both checks allow an existing file that lacks the table or column; ReadXml
				// infers them from the file when present.
				if(!ds.Tables.Contains("log"))ds.Tables.Add("log");
				if(!ds.Tables["log"].Columns.Contains("list"))ds.Tables["log"].Columns.Add("list");
				System.Data.DataRow temp_dr=ds.Tables["log"].NewRow();
				// Each entry is the local time, a newline, then the full exception text given by
				// the caller.
				temp_dr["list"]=DateTime.Now.ToString()+"\n"+ee;
				ds.Tables["log"].Rows.Add(temp_dr);
				// Every call rewrites the whole log, so the write time grows with the number of
				// entries kept.
				ds.WriteXml(Application.StartupPath+"\\err.log");

			}
			catch{}
		}

		/// <summary>
		/// Paints the two wait-box lines in black with the form's font at fixed offsets inside the
		/// 256 by 52 panel.
		/// </summary>
		private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Brush aBrush;
			aBrush = new SolidBrush(Color.Black);
			e.Graphics.DrawString("처리중입니다.",this.Font,aBrush,80,10);
			e.Graphics.DrawString("잠시만 기다려 주십시요...",this.Font,aBrush,50,28);
		}
	}
}
