/*
 * Shows one of two kinds of carry-over records in a list window, picked by the type string given
 * to the constructor: "어음이월" rows come from Dbconn.Db_move_bill and "채권채무이월" rows come from
 * Dbconn.Db_move_inout. The constructor builds the matching columns and loads the rows. Each fill
 * replaces the shared dt table and stores every row in its list item's Tag. Edit and delete read
 * that row back from Tag, printing reads dt, and Excel export reads the visible list. Insert and
 * edit open the MOVEBILL or MOVEINOUT dialog and refill only when it returns OK; menus, toolbar,
 * context menu and keys all route to the same handlers.
 */
namespace selvalin
{
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Data;

	public class INPUTMOVE : System.Windows.Forms.Form
	{
		#region 선언부
		/// <summary>
		/// Sort direction for the next column click: false means the next click sorts ascending,
		/// true means descending. It is shared by all columns.
		/// </summary>
		bool click = false;
		private DBCONN Dbconn;
		private MAIN Main;
		private System.Windows.Forms.ListView listview;
		
		/// <summary>
		/// Result of the latest fill_bill or fill_inout query. bill_fix, inout_fix and
		/// print_dataset read it, so it must match what the list shows.
		/// </summary>
		private System.Data.DataTable dt;
		private System.Data.DataSet ds_print;
		public string serial;
		/// <summary>
		/// type chooses every branch in this form and is compared against literal strings. icon
		/// holds the resource code picked in the constructor. id and group are passed to
		/// Dbconn.can_open.
		/// </summary>
		private string   type ,icon, id ,group;
		
		private System.Windows.Forms.ListView Listview_main;
		private System.Windows.Forms.ContextMenu Menus;
		private System.Windows.Forms.MenuItem Menuitem_insert;
		private System.Windows.Forms.MenuItem Menuitem_fix;
		private System.Windows.Forms.MenuItem Menuitem_del;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.Button Button_search;
		private System.Windows.Forms.TextBox Textbox_search;
		private System.Windows.Forms.Label Label_search;
		/// <summary>
		/// Digit counts and rounding modes read from probe.xml. com() uses the *_num values as
		/// decimal places and the *_pro values as the rounding mode for the "unit" and "price"
		/// formats.
		/// </summary>
		int u_num = 0,u_pro = 0,p_num = 0,p_pro=0;
		/// <summary>
		/// Print options. xml_load replaces this array and fills it from the first, second, third,
		/// force and fifth elements, and print_dataset copies it into the "users" table.
		/// </summary>
		string[] check = {"","","","",""};
		/// <summary>
		/// Chooses whether print_fill opens the report window (true) or prints directly (false).
		/// Set from the preview element of probe.xml.
		/// </summary>
		bool preview = false;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem item_file;
		private System.Windows.Forms.MenuItem item_excel;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem item_preview;
		private System.Windows.Forms.MenuItem item_print;
		private System.Windows.Forms.MenuItem item_setup;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem item_close;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem item_insert;
		private System.Windows.Forms.MenuItem item_fix;
		private System.Windows.Forms.MenuItem item_del;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem item_reflash;
		private System.Windows.Forms.ListBox Listbox_office;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		


		#endregion
		
		/// <summary>
		/// Raw Win32 SendMessage, used only by Date_picker_KeyUp to send a key message to a date
		/// picker.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		#region 기본정의
		/// <summary>
		/// InitializeComponent must run first because every later step touches controls it creates.
		/// Exceptions in setup are logged rather than thrown, so the form can still open with an
		/// empty list.
		/// </summary>
		public INPUTMOVE(string type,MAIN mainform,string id, DBCONN Dbconn)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			try
			{
				// Walks all nested controls once, after the designer has added them.
				style(this);
				this.Main = mainform;
                this.group = "초기이월정보";
				this.id  = id;
				this.type  = type;
				this.Dbconn = Dbconn;
				// Opens the connection only when Oledb_run reports true.
				if(Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}
				// Columns and rows are set up here, before set_icon, because each branch picks the
				// icon code that set_icon builds the resource name from. For a type matching
				// neither string, icon stays null and the icon load fails and is logged.
				if(type == "어음이월")
				{
					setting_bill();
                    this.icon = "027";
				}
				else if(type == "채권채무이월")
				{
					setting_inout();
                    this.icon = "028";
				}
                set_icon();
				// Settings are loaded after the first fill. That fill formats amounts with
				// com_clong, which does not use the digit settings.
				xml_load();
				Listbox_office.Visible = false;
                
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Hooks the suggestion-list and search-box handlers below. The designer code does not wire
		/// these events, so they fire only after this method runs.
		/// </summary>
		private void event_conect()
		{// 이벤트를 연결
			Listbox_office.KeyUp  += new System.Windows.Forms.KeyEventHandler(Listbox_office_KeyUp);
			Listbox_office.SelectedValueChanged  += new System.EventHandler(Listbox_office_SelectedValueChanged);
			Listbox_office.MouseUp  += new System.Windows.Forms.MouseEventHandler(Listbox_office_MouseUp);
			Listbox_office.Leave  +=new EventHandler(Listbox_office_Leave);
			Textbox_search.Leave +=new EventHandler(Textbox_search_Leave);
		}
        private void set_icon()
        {//icon설정
            try
            {
                // Loads an embedded icon named "icons.<code>.ico", resolved against this type's
                // namespace. A missing resource throws and is logged, and the form keeps its
                // default icon.
                this.Icon = new Icon(this.GetType(), "icons." + icon + ".ico");
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
		/// <summary>
		/// Returns false and shows a notice when Dbconn.can_open reports true for this id, group
		/// and type. It also returns false when the check throws, and returns true otherwise.
		/// Callers are expected to check it before showing the form.
		/// </summary>
		public bool can_open()
		{//창열기
			try
			{
				if(Dbconn.can_open(id,group,type))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Recursive: sets FlatStyle.System on each Button and Label at any depth. It also descends
		/// into every control, including ones that matched, so panel contents are reached.
		/// </summary>
		private void style(System.Windows.Forms.Control parent)
		{
			try
			{
				foreach(System.Windows.Forms.Control c in parent.Controls)
				{
					Button button1 = c as Button;

					Label label1 = c as Label;
					if (button1 != null)
					{

						button1.FlatStyle  = FlatStyle.System;
					}
					else if (label1 != null) 
					{
						label1.FlatStyle  = FlatStyle.System;
					}
					style(c);
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

		#region 이월항목_별설정
		/// <summary>
		/// Column order here must match the order fill_bill reads from dt: dt column 1 goes in the
		/// first column and dt columns 2 through 6 follow. Column 3 is right-aligned, which also
		/// marks it as numeric for the Excel export.
		/// </summary>
		private void setting_bill()
		{//어음이월설정
			try
			{
				Label_search.Text = "어음번호:";
				Listview_main.Columns.Add("어음번호",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("어음구분",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("액면가",100,HorizontalAlignment.Right);
				Listview_main.Columns.Add("어음만기일",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("수취/지급처",200,HorizontalAlignment.Left);
				Listview_main.Columns.Add("수취일",100,HorizontalAlignment.Left);
				Listview_main.View = System.Windows.Forms.View.Details;
				Listview_main.Items.Clear();
				// listview aliases Listview_main and stays null until one of the setting methods
				// runs. The menu and Ctrl+E handlers read it.
				listview = Listview_main;
				fill_bill();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Sets up the second layout: six columns fed from dt columns 0 through 5 by fill_inout,
		/// with column 4 right-aligned as the amount.
		/// </summary>
		private void setting_inout()
		{
			try
			{//채권채무설정
				Label_search.Text = "구분명:";
				Listview_main.Columns.Add("채권/채무",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("구분",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("관련항목코드",200,HorizontalAlignment.Left);
				Listview_main.Columns.Add("관련항목명",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("이월금액",100,HorizontalAlignment.Right);
				Listview_main.Columns.Add("이월일자",100,HorizontalAlignment.Left);
				Listview_main.View = System.Windows.Forms.View.Details;
				Listview_main.Items.Clear();
				listview = Listview_main;
				fill_inout();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
		#endregion

		#region Windows 폼 디자이너에서 생성한 코드 
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(selvalin.INPUTMOVE));
			this.Listview_main = new System.Windows.Forms.ListView();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.Menus = new System.Windows.Forms.ContextMenu();
			this.Menuitem_insert = new System.Windows.Forms.MenuItem();
			this.Menuitem_fix = new System.Windows.Forms.MenuItem();
			this.Menuitem_del = new System.Windows.Forms.MenuItem();
			this.Textbox_search = new System.Windows.Forms.TextBox();
			this.Button_search = new System.Windows.Forms.Button();
			this.Label_search = new System.Windows.Forms.Label();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.item_file = new System.Windows.Forms.MenuItem();
			this.item_excel = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.item_preview = new System.Windows.Forms.MenuItem();
			this.item_print = new System.Windows.Forms.MenuItem();
			this.item_setup = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.item_close = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.item_insert = new System.Windows.Forms.MenuItem();
			this.item_fix = new System.Windows.Forms.MenuItem();
			this.item_del = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.item_reflash = new System.Windows.Forms.MenuItem();
			this.Listbox_office = new System.Windows.Forms.ListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Listview_main
			// 
			this.Listview_main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_main.FullRowSelect = true;
			this.Listview_main.GridLines = true;
			this.Listview_main.HideSelection = false;
			this.Listview_main.Location = new System.Drawing.Point(0, 64);
			this.Listview_main.MultiSelect = false;
			this.Listview_main.Name = "Listview_main";
			this.Listview_main.Size = new System.Drawing.Size(696, 529);
			this.Listview_main.SmallImageList = this.i2;
			this.Listview_main.TabIndex = 1;
			this.Listview_main.View = System.Windows.Forms.View.SmallIcon;
			this.Listview_main.KeyDown += new System.Windows.Forms.KeyEventHandler(Listview_main_KeyDown);
			this.Listview_main.DoubleClick += new System.EventHandler(this.Menuitem_fix_Click);
			this.Listview_main.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(Listview_ColumnClick);
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Menus
			// 
			this.Menus.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.Menuitem_insert,
																				  this.Menuitem_fix,
																				  this.Menuitem_del});
			// 
			// Menuitem_insert
			// 
			this.Menuitem_insert.Index = 0;
			this.Menuitem_insert.Text = "추가(&I)";
			this.Menuitem_insert.Click += new System.EventHandler(this.Menuitem_insert_Click);
			// 
			// Menuitem_fix
			// 
			this.Menuitem_fix.Index = 1;
			this.Menuitem_fix.Text = "수정(&R)";
			this.Menuitem_fix.Click += new System.EventHandler(this.Menuitem_fix_Click);
			// 
			// Menuitem_del
			// 
			this.Menuitem_del.Index = 2;
			this.Menuitem_del.Text = "삭제(&D)";
			this.Menuitem_del.Click += new System.EventHandler(this.Menuitem_del_Click);
			// 
			// Textbox_search
			// 
			this.Textbox_search.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_search.Location = new System.Drawing.Point(92, 8);
			this.Textbox_search.MaxLength = 40;
			this.Textbox_search.Name = "Textbox_search";
			this.Textbox_search.Size = new System.Drawing.Size(146, 21);
			this.Textbox_search.TabIndex = 0;
			this.Textbox_search.Text = "";
			this.Textbox_search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_search_KeyUp);
			// 
			// Button_search
			// 
			this.Button_search.Location = new System.Drawing.Point(248, 8);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(96, 22);
			this.Button_search.TabIndex = 1;
			this.Button_search.Text = "검 색(&F)";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Label_search
			// 
			this.Label_search.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.Label_search.Location = new System.Drawing.Point(16, 12);
			this.Label_search.Name = "Label_search";
			this.Label_search.Size = new System.Drawing.Size(70, 16);
			this.Label_search.TabIndex = 11;
			this.Label_search.Text = "그룹명: ";
			this.Label_search.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_file,
																					  this.menuItem1});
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
			this.item_file.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.item_file.Text = "파일(&F)";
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
			this.item_print.Text = "인쇄(&P)";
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
			this.item_close.Text = "닫기(ESC)";
			this.item_close.Click += new System.EventHandler(this.item_close_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_insert,
																					  this.item_fix,
																					  this.item_del,
																					  this.menuItem5,
																					  this.item_reflash});
			this.menuItem1.Text = "편집(&E)";
			// 
			// item_insert
			// 
			this.item_insert.Index = 0;
			this.item_insert.Text = "등록(&I)";
			this.item_insert.Click += new System.EventHandler(this.item_insert_Click);
			// 
			// item_fix
			// 
			this.item_fix.Index = 1;
			this.item_fix.Text = "수정(&R)";
			this.item_fix.Click += new System.EventHandler(this.item_fix_Click);
			// 
			// item_del
			// 
			this.item_del.Index = 2;
			this.item_del.Text = "삭제(&D)";
			this.item_del.Click += new System.EventHandler(this.item_del_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "-";
			// 
			// item_reflash
			// 
			this.item_reflash.Index = 4;
			this.item_reflash.Text = "새로고침";
			this.item_reflash.Click += new System.EventHandler(this.item_reflash_Click);
			// 
			// Listbox_office
			// 
			this.Listbox_office.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_office.ItemHeight = 12;
			this.Listbox_office.Location = new System.Drawing.Point(92, 60);
			this.Listbox_office.Name = "Listbox_office";
			this.Listbox_office.Size = new System.Drawing.Size(146, 74);
			this.Listbox_office.TabIndex = 135;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.Button_search,
																				 this.Label_search,
																				 this.Textbox_search});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(696, 32);
			this.panel1.TabIndex = 0;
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
																					   this.toolBarButton7,
																					   this.toolBarButton1,
																					   this.toolBarButton2,
																					   this.toolBarButton3,
																					   this.toolBarButton6,
																					   this.toolBarButton4,
																					   this.toolBarButton5});
			this.Toolbar.ButtonSize = new System.Drawing.Size(78, 24);
			this.Toolbar.DropDownArrows = true;
			this.Toolbar.ImageList = this.imageList1;
			this.Toolbar.Location = new System.Drawing.Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.ShowToolTips = true;
			this.Toolbar.Size = new System.Drawing.Size(696, 32);
			this.Toolbar.TabIndex = 137;
			this.Toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.Toolbar_ButtonClick);
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "등록하기";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.ToolTipText = "수정하기";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.ToolTipText = "삭제하기";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			this.toolBarButton4.ToolTipText = "미리보기";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 4;
			this.toolBarButton5.ToolTipText = "새로고침";
			// 
			// INPUTMOVE
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(696, 593);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.Listbox_office,
																		  this.Listview_main,
																		  this.panel1,
																		  this.Toolbar});
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "INPUTMOVE";
			this.Text = "INPUTMOVE";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTMOVE_Closing);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listview_main_MouseUp);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTMOVE_KeyUp);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 창속성

        #region 수정_Click
		/// <summary>
		/// Also wired to the list's double-click, Enter key, toolbar and menus. With no selected
		/// row it does nothing, with no message.
		/// </summary>
		private void Menuitem_fix_Click(object sender, System.EventArgs e)
		{//행 수정
            try
            {
                if (type == "어음이월")
                {
                    if (Listview_main.SelectedItems.Count != 0)
                    {
                        bill_fix();
                    }
                }
                else if (type == "채권채무이월")
                {
                    if (Listview_main.SelectedItems.Count != 0)
                    {
                        inout_fix();
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
		}
		#endregion

		#region 추가_Click
		/// <summary>
		/// Only MOVEBILL receives this form as an argument. Both dialogs are modal and disposed
		/// here, and the list is refilled only when the dialog returns OK.
		/// </summary>
		private void Menuitem_insert_Click(object sender, System.EventArgs e)
		{//행 추가
			try
			{
				if(type == "어음이월")
				{
					MOVEBILL MOVEBILL = new MOVEBILL(Dbconn,this);
					MOVEBILL.ShowDialog(this);
					if(MOVEBILL.DialogResult == DialogResult.OK)
					{
						fill_bill();
					}
					MOVEBILL.Dispose();
				}
				else if(type == "채권채무이월")
				{
					MOVEINOUT MOVEINOUT = new MOVEINOUT(Dbconn);
					MOVEINOUT.ShowDialog(this);
					if(MOVEINOUT.DialogResult == DialogResult.OK)
					{
						fill_inout();
					}
					MOVEINOUT.Dispose();
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}		
		}
		#endregion

		#region 삭제_Click
		/// <summary>
		/// Asks for confirmation before deleting. A row is deleted only when one is selected and
		/// the answer is Yes, and the list is then refilled from the database.
		/// </summary>
		private void Menuitem_del_Click(object sender, System.EventArgs e)
		{//행 삭제
			try
			{
				if(Listview_main.SelectedItems.Count!=0)
				{
					if(MessageBox.Show("삭제 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						if(type == "어음이월")
						{
							// The selected item's Tag holds its dt row, so the list order does
							// not matter. Bill rows are deleted by the value in column 0.
							Dbconn.Db_move_bill_delete( Dbconn.ConvertInt64(((DataRow)Listview_main.SelectedItems[0].Tag)[0].ToString()));
							fill_bill();
						}
						if(type == "채권채무이월")
						{
							// Credit/debt rows are deleted by the value in column 6 of the tagged
							// row. The list never shows this column.
							Dbconn.Db_move_inout_delete( Dbconn.ConvertInt64(((DataRow)Listview_main.SelectedItems[0].Tag)[6].ToString()));
							fill_inout();
						}
					}
				}
				else
				{
					MessageBox.Show("대상을 선택해 주세요.");
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

        #region 어음이월
		/// <summary>
		/// Passes the trimmed search text as the filter, or "" when the box is blank. The result
		/// replaces dt, and then the list is rebuilt from it.
		/// </summary>
		private void fill_bill()
		{//어음정보 리스트출력
			try
			{
				if(Textbox_search.Text.Trim() =="")
				{
					dt = Dbconn.Db_move_bill("");
				}
				else
				{
					dt = Dbconn.Db_move_bill(Textbox_search.Text.Trim());
				}
				Listview_main.Items.Clear();
				// BeginUpdate and EndUpdate hold repainting while many items are added. An
				// exception between them skips EndUpdate and goes to the log.
				Listview_main.BeginUpdate();
				for(int i=0;i<dt.Rows.Count ; i++)
				{
					System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(dt.Rows[i][1].ToString());
					// The dt row goes into Tag, and column 0 is not shown. Column 1 becomes the
					// first visible column.
					item.Tag = dt.Rows[i];
					
					// Adds dt columns 2 through 6 as sub-items. Column 3 goes through com_clong:
					// "1234567.6" is rounded to "1234568" and shown as "1,234,568".
					for(int j=2; j<7; j++)
					{
						if(j == 3)
						{
							item.SubItems.Add(com_clong( dt.Rows[i][j].ToString(),true));
						}
						else
						{
							item.SubItems.Add(dt.Rows[i][j].ToString());
						}
					}
							
					Listview_main.Items.Add(item);
				}
				Listview_main.EndUpdate();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Copies the selected row's columns 0 through 6 into a string array for MOVEBILL. dt needs
		/// at least 7 columns or the copy throws and is logged.
		/// </summary>
		private void bill_fix()
		{//어음정보 수정창 작동
			try
			{
				string[] input = new string[dt.Columns.Count+1];
				for(int i = 0 ; i<7 ; i++)
				{
					if(i == 3)
					{
						// The amount column is stripped of commas before the dialog gets it, for
						// example "1,234,568" becomes "1234568".
						input[i] = decom((((DataRow)Listview_main.SelectedItems[0].Tag)[i].ToString()));
					}
					else
					{
						input[i] = ((DataRow)Listview_main.SelectedItems[0].Tag)[i].ToString();
					}
				}
				MOVEBILL MOVEBILL = new MOVEBILL(input,Dbconn,this);
				MOVEBILL.ShowDialog(this);
				if(MOVEBILL.DialogResult == DialogResult.OK)
				{
					fill_bill();
				}
				MOVEBILL.Dispose();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion
		
        #region 채권채무이월
		/// <summary>
		/// Same flow as fill_bill, but the text comes from dt column 0, sub-items come from columns
		/// 1 through 5, and the amount is in column 4.
		/// </summary>
		private void fill_inout()
		{
			//채권채무정보 리스트 출력
			try
			{
				if(Textbox_search.Text.Trim() =="")
				{
					dt = Dbconn.Db_move_inout("");
				}
				else
				{
					dt = Dbconn.Db_move_inout(Textbox_search.Text.Trim());
				}
				Listview_main.Items.Clear();
				Listview_main.BeginUpdate();
				for(int i=0;i<dt.Rows.Count ; i++)
				{
					System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(dt.Rows[i][0].ToString());
					item.Tag = dt.Rows[i];

					for(int j=1; j<6; j++)
					{
						if(j == 4)
						{
							item.SubItems.Add(com_clong( dt.Rows[i][j].ToString(),true));
						}
						else
						{
							item.SubItems.Add(dt.Rows[i][j].ToString());
						}

					}
						
					Listview_main.Items.Add(item);
				}
				Listview_main.EndUpdate();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
			
		}
		/// <summary>
		/// Copies the first 9 columns of the selected row. The array is sized to dt.Columns.Count,
		/// so fewer than 9 columns throws and is logged. Unlike bill_fix, no column has its commas
		/// removed.
		/// </summary>
		private void inout_fix()
		{//채권채무정보 수정창 작동
			try
			{
				string[] input = new string[dt.Columns.Count];
				for(int i = 0 ; i<9 ; i++)
				{
					input[i] = ((DataRow)Listview_main.SelectedItems[0].Tag)[i].ToString();
				}
				MOVEINOUT MOVEINOUT = new MOVEINOUT(input,Dbconn);
				MOVEINOUT.ShowDialog(this);
				if(MOVEINOUT.DialogResult == DialogResult.OK)
				{
					fill_inout();
				}
				MOVEINOUT.Dispose();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

		#region 오른쪽버튼클릭
		/// <summary>
		/// Attached to the form's MouseUp, so a right-click on the form itself shows the context
		/// menu. The click point is used in Listview_main coordinates.
		/// </summary>
		private void Listview_main_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{//오른쪽버튼 클릭시처리
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Menus.Show(this.Listview_main, new System.Drawing.Point(e.X, e.Y));
            }
		}
		#endregion

		#region Listview_ColumnClick
		/// <summary>
		/// The direction flips on every header click, whatever the column. Clicking column 2 sorts
		/// it ascending; clicking column 4 next sorts that one descending.
		/// </summary>
		private void Listview_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{//행클릭
			if(!click)
			{
				this.Listview_main.ListViewItemSorter = new ListViewItemComparerASC(e.Column);
				Listview_main.Sort();
				click = true;
			}
			else
			{
				this.Listview_main.ListViewItemSorter = new ListViewItemComparerDESC(e.Column);
				Listview_main.Sort();
				click = false;
			}
		}
		#endregion

		#region function
		/// <summary>
		/// An empty string returns true because the loop never runs. Exceptions are logged, and the
		/// method then also returns true.
		/// </summary>
		private bool num_check(string str)
		{//숫자체크
			try
			{
				int cnt =0;
				for(int i = 0 ; i<str.Length; i++)
				{
					// char.IsNumber accepts any Unicode numeric character, not only ASCII 0-9.
					if( ! char.IsNumber(str,i) )
					{
						if(!(str.Substring(0,1) == "-"))
						{
							if(str.Substring(i,1) == ".")
							{
								if(cnt > 1)
								{
									return false;
								}
								cnt++;
							}
							else
							{
								return false;
							}
						}
					}
				}		
					
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}		
			return true;
		}
		#endregion
		
		#region 키이벤트처리
		/// <summary>
		/// KeyPreview is set on the form, so these shortcuts work while a child control has focus.
		/// Ctrl+F reruns the search, and Ctrl+P prints or previews depending on the preview
		/// setting.
		/// </summary>
		private void INPUTMOVE_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{//키이벤트
			if(e.Control)
			{//컨트롤키
				if(e.KeyCode ==  System.Windows.Forms.Keys.I) 
				{
					// Menus always holds three items in the designer code, so this check passes
					// whenever it runs.
					if(Menus.MenuItems.Count >1)Menuitem_insert_Click(sender,e);
				}
				else if(e.KeyCode ==  System.Windows.Forms.Keys.R)
				{
					Menuitem_fix_Click(sender,e);
				}
				else if(e.KeyCode ==  System.Windows.Forms.Keys.D) //del
				{
					if(Menus.MenuItems.Count >1)Menuitem_del_Click(sender,e);
				}
				else if(e.KeyCode ==  System.Windows.Forms.Keys.F)
				{
					Button_search_Click(sender,e);
				}
				else if( e.KeyCode == System.Windows.Forms.Keys.P)
				{
					print_fill();
				}
				else if( e.KeyCode == System.Windows.Forms.Keys.E)
				{
					// listview is null when the type matched neither setup branch.
					if(listview.Items.Count!=0)excel_out();
				}
			}
			else if(e.Alt)
			{//Alt키

			}
			else
			{
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    this.Close();
                }
                if (e.KeyCode == Keys.F1)
                {
                    // Opens probe.chm from the program folder at the keyword index entry "초기이월작업".
                    Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "초기이월작업");
                }
            }
		}
		#endregion

		#region 검색버튼클릭
		/// <summary>
		/// Refreshes the list for the current type using the text now in the search box. Both
		/// refresh buttons and Enter in the box land here.
		/// </summary>
		private void Button_search_Click(object sender, System.EventArgs e)
		{
			if(type =="어음이월")fill_bill();
			if(type =="채권채무이월")fill_inout();			
		}
		#endregion
		
		#region 인쇄
		/// <summary>
		/// Runs only when the list has rows. It first builds ds_print, then hands it to
		/// Print_allist, which the using block disposes in both preview and direct-print modes.
		/// </summary>
		private void print_fill()
		{//인쇄or미리보기
            try
            {
                if (type == "어음이월")
                {
                    if (Listview_main.Items.Count != 0)
                    {
                        print_dataset();
                        using (Print_allist f = new Print_allist())
                        {
                            f.setting_basic(type, ds_print);
                            if (preview)
                            {
                                f.ShowDialog();
                            }
                            else
                            {
                                f.print(false);
                            }
                        }
                    }
                }
                else if (type == "채권채무이월")
                {
                    if (Listview_main.Items.Count != 0)
                    {
                        print_dataset();
                        using (Print_allist f = new Print_allist())
                        {
                            f.setting_basic(type, ds_print);
                            if (preview)
                            {
                                f.ShowDialog();
                            }
                            else
                            {
                                f.print(false);
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
		}
		#endregion

		#region 인쇄용 dataset
        /// <summary>
        /// Builds a three-table DataSet for Print_allist. "final2" holds one header row, "final"
        /// holds the dt rows, and "users" holds the check settings.
        /// </summary>
        private void print_dataset()
		{
            try
            {
                ds_print = new DataSet();
                DataTable temp = new DataTable("final2");
                #region
                temp.Columns.Add("first");
                temp.Columns.Add("second");
                temp.Columns.Add("third");
                temp.Columns.Add("fourth");
                temp.Columns.Add("fiveth");
                temp.Columns.Add("sixth");
                temp.Columns.Add("seven");
                temp.Columns.Add("eight");
                #endregion
                #region
                DataTable final = new DataTable("final");
                final.Columns.Add("num");
                final.Columns.Add("header1");
                final.Columns.Add("header2");
                final.Columns.Add("header3");
                final.Columns.Add("header4");
                final.Columns.Add("header5");
                final.Columns.Add("header6");
                final.Columns.Add("header7");
                final.Columns.Add("header8");
                final.Columns.Add("header9");
                final.Columns.Add("header10");
                final.Columns.Add("header11");
                final.Columns.Add("header12");
                final.Columns.Add("header13");
                final.Columns.Add("header14");
                final.Columns.Add("header15");
                final.Columns.Add("header16");
                final.Columns.Add("header17");
                final.Columns.Add("header18");
                #endregion
                #region
                DataRow row_temp2 = temp.NewRow();
                row_temp2["first"] = type;
                // The "u" format begins with yyyy-MM-dd, so the first 10 characters give today's
                // date alone.
                row_temp2["seven"] = System.DateTime.Now.ToString("u").Substring(0, 10);
                temp.Rows.Add(row_temp2);
                #endregion
                // Copies dt by column position starting at "num". dt can have at most 19 columns,
                // or the copy throws and is logged before any table joins ds_print. The values are
                // the raw dt values, not the comma-formatted list text.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    #region
                    DataRow row_final = final.NewRow();
                    for (int s = 0; s < dt.Columns.Count; s++)
                    {
                        row_final[s] = dt.Rows[i][s]; 
                    }
                    final.Rows.Add(row_final);
                    #endregion
                }
                // Removing "num" drops dt column 0, so dt column 1 ends up under header1.
                final.Columns.Remove("num");
                #region 사용자 체크항목 dataset
                DataTable user_set = new DataTable("users");
                user_set.Columns.Add("check1", System.Type.GetType("System.String"));
                user_set.Columns.Add("check2", System.Type.GetType("System.String"));
                user_set.Columns.Add("check3", System.Type.GetType("System.String"));
                user_set.Columns.Add("check4", System.Type.GetType("System.String"));
                user_set.Columns.Add("check5", System.Type.GetType("System.String"));
                DataRow row_check = user_set.NewRow();
                row_check["check1"] = check[0];
                row_check["check2"] = check[1];
                row_check["check3"] = check[2];
                row_check["check4"] = check[3];
                row_check["check5"] = check[4];
                user_set.Rows.Add(row_check);
                #endregion
                ds_print.Tables.Add(temp);
                ds_print.Tables.Add(final);
                ds_print.Tables.Add(user_set);
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }

		}

		#endregion

		#region 설정
		/// <summary>
		/// Streams probe.xml and, for each known element name, reads one step further to take the
		/// text node's value. An exception, such as a missing file or an unparsable number or
		/// boolean, stops loading there and keeps what was read so far.
		/// </summary>
		private void xml_load()
		{//설정값
			try
			{
				// Replacing the array means any element missing from the file leaves its slot null
				// instead of "".
				check = new string[5];
				System.Xml.XmlTextReader xml = new System.Xml.XmlTextReader(Application.StartupPath.ToString() + @"\probe.xml");
				xml.XmlResolver = null;
				while(xml.Read())
				{
					if(xml.NodeType == System.Xml.XmlNodeType.Element)
					{// elements시작
						if(xml.Name ==  "first")
						{
							xml.Read();
							check[0]=xml.Value;
						}
						else if(xml.Name ==  "second")
						{
							xml.Read();
							check[1]=xml.Value;
						}
						else if(xml.Name ==  "third")
						{
							xml.Read();
							check[2]=xml.Value;
						}
						else if(xml.Name ==  "force")
						{
							xml.Read();
							check[3]=xml.Value;
						}
						else if(xml.Name ==  "fifth")
						{
							xml.Read();
							check[4]=xml.Value;
						}
						else if(xml.Name ==  "preview")
						{
							xml.Read();
							preview=Convert.ToBoolean(xml.Value);
						}
						else if(xml.Name ==  "dot_unit")
						{
							xml.Read();
							// A blank value leaves the previous digit count in place instead of
							// failing the conversion.
							if(xml.Value.ToString().Trim()!="")u_num=Convert.ToInt32(xml.Value.ToString());
						}
						else if(xml.Name ==  "dot_price")
						{
							xml.Read();
							if(xml.Value.ToString().Trim()!="")p_num=Convert.ToInt32(xml.Value.ToString());
						}
						else if(xml.Name ==  "dot_process_unit")
						{
							xml.Read();
							if(xml.Value.ToString().Trim()!="")u_pro=Convert.ToInt32(xml.Value.ToString());
						}
						else if(xml.Name ==  "dot_process_price")
						{
							xml.Read();
							if(xml.Value.ToString().Trim()!="")p_pro=Convert.ToInt32(xml.Value.ToString());
						}
					}
				}
				xml.Close();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

		#region 엑셀전환기능
		/// <summary>
		/// Saves the visible list, in its current sort order, as an Excel file through
		/// DBCONN_EXCEL.
		/// </summary>
		private void excel_out()
		{
            try
            {
                string file = "";
                SaveFileDialog save = new SaveFileDialog();
                save.OverwritePrompt = true;
                save.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
                if (save.ShowDialog(this) == DialogResult.OK)
                {
                    file = save.FileName.ToString();
                    try
                    {
                        // Deletes an existing file up front so Connect starts a new workbook. If
                        // the delete fails, the file is taken to be open elsewhere and the export
                        // stops.
                        if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
                    }
                    catch
                    {
                        MessageBox.Show("현재 저장할 엑셀파일이 사용중입니다.");
                        return;
                    }
                    DBCONN_EXCEL excel = new DBCONN_EXCEL();
                    string a = "";
                    try
                    {
                        if (excel.Connect(file))
                        {
                            // All columns are added before Make_column, and only then are rows
                            // added. A column is flagged "1" when it is right-aligned, which is
                            // the amount column in both layouts.
                            for (int i = 0; i < Listview_main.Columns.Count; i++)
                            {
                                a = "";
                                if (Listview_main.Columns[i].TextAlign == System.Windows.Forms.HorizontalAlignment.Right) a = "1";
                                excel.Add_column1(Listview_main.Columns[i].Text, a);
                            }
                            excel.Make_column();
                            for (int i = 0; i < Listview_main.Items.Count; i++)
                            {
                                excel.Add_data(Listview_main.Items[i]);
                            }
                            excel.Close();
                            MessageBox.Show("저장되었습니다.\n위치:" + file);
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch (Exception ee)
                    {
                        exception(ee.ToString());
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
		}
		#endregion

		#region 버튼이벤트이동
		/// <summary>
		/// Toolbar buttons are told apart by ImageIndex 0 through 4. Separator buttons keep the
		/// default of -1 and match nothing, so reordering images in imageList1 changes which action
		/// each button runs.
		/// </summary>
		private void Toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{//TOOLBAR
			if(e.Button.ImageIndex == 0)
			{
				Menuitem_insert_Click( sender, e);
			}
			if(e.Button.ImageIndex == 1)
			{
				Menuitem_fix_Click( sender, e);
			}
			if(e.Button.ImageIndex == 2)
			{
				Menuitem_del_Click( sender, e);
			}
			if(e.Button.ImageIndex == 3)
			{
				print_fill();
			}
			if(e.Button.ImageIndex == 4)
			{
				Button_search_Click( sender, new System.EventArgs());
			}


		}
		#endregion
		#region MENUITEM_click
		
		private void item_excel_Click(object sender, System.EventArgs e)
		{//엑셀전환기능
			// Checks for at least one row before exporting. Export, preview and print all share
			// this check on listview.
			if(listview.Items.Count!=0)excel_out();
		}

		private void item_preview_Click(object sender, System.EventArgs e)
		{//미리보기
			if(listview.Items.Count!=0)print_fill();
		}

		/// <summary>
		/// Runs the same path as preview. print_fill chooses dialog or direct printing from the
		/// preview setting, not from which menu item was used.
		/// </summary>
		private void item_print_Click(object sender, System.EventArgs e)
		{//인쇄
			if(listview.Items.Count!=0)print_fill();
		}

		/// <summary>
		/// Shows a print setup dialog for a new PrintDocument that nothing else keeps, so the
		/// chosen settings are not kept by this form.
		/// </summary>
		private void item_setup_Click(object sender, System.EventArgs e)
		{//인쇄설정
			PrintDocument pd = new PrintDocument();
			PrintDialog Printdlg = new PrintDialog();
			Printdlg.Document = pd;
			Printdlg.ShowDialog();
			Printdlg.Dispose();
		}

		private void item_close_Click(object sender, System.EventArgs e)
		{//문서닫기
			this.Close();
		}

		private void item_insert_Click(object sender, System.EventArgs e)
		{//행추가
			Menuitem_insert_Click(sender,e);
		}

		private void item_fix_Click(object sender, System.EventArgs e)
		{//행수정
			Menuitem_fix_Click(sender,e);
		}

		private void item_del_Click(object sender, System.EventArgs e)
		{//행삭제
			Menuitem_del_Click(sender,e);
		}

		private void item_reflash_Click(object sender, System.EventArgs e)
		{//새로고침
			Button_search_Click(sender,new System.EventArgs());	
		}
		#endregion
		#region Listbox_office
		/// <summary>
		/// A click on a suggestion hides the list and runs the search. The search text was already
		/// filled in by SelectedValueChanged.
		/// </summary>
		private void Listbox_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{//리스트박스 클릭시
			if(Listbox_office.SelectedItem != null)
			{
				if(Listbox_office.Visible == true )
				{
					Listbox_office.Visible = false;
				}
				Button_search_Click( sender, e);
			}
		}

		private void Listbox_office_SelectedValueChanged(object sender, System.EventArgs e)
		{//리스트박스 변경후
			if(Listbox_office.SelectedIndex != -1 )
			{
				Textbox_search.Text = Listbox_office.SelectedItem.ToString();
				Textbox_search.SelectAll();
			}
		}

		/// <summary>
		/// Enter takes the selected suggestion and searches. Up on the first item hands focus back
		/// to the text box. With nothing selected, any key returns focus to the box and hides the
		/// list.
		/// </summary>
		private void Listbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{//리스트박스에서 키이벤트
			if(Listbox_office.SelectedIndex != -1 )
			{
				if(e.KeyCode ==  System.Windows.Forms.Keys.Enter)
				{
					Textbox_search.Text = Listbox_office.SelectedItem.ToString();
					Listbox_office.Visible = false;
					Button_search_Click( sender, e);
				}
				else if(e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					if(Listbox_office.SelectedItem == Listbox_office.Items[0])
					{
						Textbox_search.Focus();
						Textbox_search.SelectAll();
					}
				}
			}
			else
			{
				Textbox_search.Focus();
				Listbox_office.Visible = false;
			}			
		}
		/// <summary>
		/// Together with Textbox_search_Leave, hides the suggestions only when focus goes somewhere
		/// other than the text box or list pair.
		/// </summary>
		private void Listbox_office_Leave(object sender, EventArgs e)
		{//리스트박스 포커스 나갔을때
			if(!Textbox_search.Focused)
			{
				Listbox_office.Visible = false;
			}
		}
		private void Textbox_search_Leave(object sender, EventArgs e)
		{//textbox포커스 나갔을 때
			if(!Listbox_office.Focused && Listbox_office.Visible)
			{
				Listbox_office.Visible = false;
			}
		}
		#endregion

		#region Textbox_search
		private void Textbox_search_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{//엔터키처리
			// Key code 229 is ignored before any other handling.
			if((int)e.KeyCode == 229)return;
			// The suggestion behavior runs only for these two type strings. For any other type,
			// including the two this form sets up, only Enter is handled, and it reruns the
			// search.
			if(type == "미수금이월" || type == "미지급금이월")
			{
				if(e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					if(Listbox_office.Visible)
					{
						Listbox_office.Focus();
						if(Listbox_office.Items.Count!=0)Listbox_office.SelectedItem = Listbox_office.Items[0];
					}
				}
				else if(e.KeyCode == System.Windows.Forms.Keys.Down)
				{					
					Listbox_office.Focus();
					if(Listbox_office.Items.Count!=0)Listbox_office.SelectedItem = Listbox_office.Items[0];
				}
				else if(e.KeyCode == System.Windows.Forms.Keys.Enter)
				{
					Listbox_office.Visible = false;
					Button_search_Click(sender,e);
				}
				else
				{
					try
					{
						// Any other key rebuilds the suggestions from Dbconn.quick_search_office,
						// using the untrimmed text and the "name" column. Clearing the box hides
						// the list.
						Listbox_office.Items.Clear();
						if(Textbox_search.Text.Trim() !="")
						{
							System.Data.DataTable temp = new DataTable("aaa");
							temp = Dbconn.quick_search_office(Textbox_search.Text,"");
							if(temp.Rows.Count != 0)
							{
								for(int i = 0 ; i<temp.Rows.Count ; i++)
								{
									Listbox_office.Items.Add(temp.Rows[i]["name"]);
								}
							}
							Listbox_office.Visible = true;
						}
						else
						{
							if(Listbox_office.Visible == true)
							{
								Listbox_office.Visible = false;
							}
						}
					}
					catch (Exception ee)
					{
						exception(ee.ToString());
					}
				}
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				Button_search_Click(sender, e);
			}

		}
		#endregion
		#region INPUTMOVE_Closing

		/// <summary>
		/// Passes this window's handle to the main form as it closes. The close is never cancelled
		/// here.
		/// </summary>
		private void INPUTMOVE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{//창닫을때
			Main.form_close(Handle);
		}

		#endregion

		#region panel1_Paint

		/// <summary>
		/// Draws a light/dark/light line along the top of the panel at y 1 to 3, and a short
		/// vertical groove at x 3 and 4 from y 6 to 30.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.White) , 0, 1, panel1.Width , 1) ;//1px
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark) , 0, 2, panel1.Width , 2) ;//1px어두운선
			e.Graphics.DrawLine(new Pen(Color.White) , 0, 3, panel1.Width , 3) ;//1px밝은선
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark) , 3, 6, 3 , 30) ;
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight) , 4, 6, 4 , 30) ;
		}

		#endregion

		#region Listview_main_KeyDown

		/// <summary>
		/// Enter edits, Delete removes and Insert adds the selected row. Delete and Insert act only
		/// for the two known types, while Enter defers to Menuitem_fix_Click, which makes the same
		/// check itself.
		/// </summary>
		private void Listview_main_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{//리스트뷰에서 엔터 눌렀을때
			if(e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				Menuitem_fix_Click(sender,e);
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				if(type =="어음이월" || type =="채권채무이월")
				{
					Menuitem_del_Click(sender,e);
				}
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Insert)
			{
				if(type =="어음이월" || type =="채권채무이월")
				{
					Menuitem_insert_Click(sender,e);
				}
			}
		}

		#endregion




		#endregion


		#region 메인으로

		/// <summary>
		/// Forwards a menu name to the main form's Menu_click and logs any failure.
		/// </summary>
		public void diagram_show(string name)
		{
			try
			{
				Main.Menu_click(name);
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Formats a number string with com controlling commas. With type "price" it uses p_num
		/// digits and p_pro mode; with "unit" it uses u_num and u_pro; any other type gives 0
		/// digits and mode 0. Null, "" and "NaN" become "0".
		/// </summary>
		public string com(string str, bool com , string type)
		{
			int int_num = 0, deci_num = 0;
			if(type=="price")
			{
				int_num = p_num;
				deci_num = p_pro;
			}
			else if(type=="unit")
			{
				int_num = u_num;
				deci_num = u_pro;
			}
			// Mode 3 is handled like mode 1, rounding half up.
			if(deci_num==3)deci_num=1;
			string result = "";
			if(str==null || str=="" || str=="NaN")str="0";
			string[] temp = str.Split(new char[] {'.'});
			try
			{
				// With no decimal point, the value is padded to int_num zeros. For example, "1234"
				// with 2 digits and commas gives "1,234.00".
				if(temp.Length==1)//소숫점없으면
				{
					if(com == true)// 콤마
					{
						if(int_num == 0)
						{
							result = System.Text.RegularExpressions.Regex.Replace(temp[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
							return result;
						}
						else
						{
							result = System.Text.RegularExpressions.Regex.Replace(temp[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ".".PadRight( int_num + 1,'0');
							return result;
						}
					}
					else//콤마 x
					{
						if(int_num == 0)
						{
							result = temp[0] ;
							return result;
						}
						else
						{
							result = temp[0] + ".".PadRight( int_num + 1,'0');
							return result;
						}
					}
				}
				else
				{
					// With decimals that fit, the fraction is padded. For example, "1234.5" with 2
					// digits gives "1,234.50".
					if(temp[1].Length <= int_num)
					{
						if(com == true)// 콤마
						{
							result = System.Text.RegularExpressions.Regex.Replace(temp[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + temp[1].PadRight( int_num,'0');
							return result;
						}
						else//콤마 x
						{
							result = temp[0] + "." + temp[1].PadRight( int_num,'0');
							return result;
						}
					}
					else
					{
						// With too many decimals, mode 0 rounds up (Mathup), mode 1 rounds half up
						// (Roundup) and mode 2 truncates. For example, "1234.56" with 0 digits and
						// mode 2 gives "1234". The result is not padded again afterwards.
						if(deci_num == 0) // 0시 올림
						{
							str = Mathup(str,int_num);
						}
						else if(deci_num == 1) // 1시 반올림
						{
							str = Roundup(str,int_num);
						}
						else if(deci_num == 2) // 2시 버림
						{
                            if (int_num == 0)
                            {
                                str = temp[0];
                            }
                            else
                            {
                                str = temp[0] + "." + temp[1].Substring(0, int_num);
                            }
						}
						if(com == true)// 콤마
						{
							if(str.Split(new char[] {'.'}).Length==1)
							{
								result = System.Text.RegularExpressions.Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
								return result;
							}
							else
							{
								// The regex groups only the integer part into threes, so the
								// fraction gets no commas.
								result = System.Text.RegularExpressions.Regex.Replace(str.Split(new char[] {'.'})[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + str.Split(new char[] {'.'})[1];
								return result;
							}
						}
						else//콤마 x
						{
							if(str.Split(new char[] {'.'}).Length==1)
							{
								result = str;
								return result;
							}
							else
							{
								result = str.Split(new char[] {'.'})[0] + "." + str.Split(new char[] {'.'})[1];
								return result;
							}
						}
					}
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
			return str;
		}
		/// <summary>
		/// Rounds half away from zero in decimal. For example, "2.345" with 2 digits gives
		/// floor(234.5 + 0.5) = 235, then 235 / 100 = "2.35". Text that does not parse is returned
		/// unchanged.
		/// </summary>
		private string Roundup(string value, int digits)
		{
			string returnvalue = ""; 
			try
			{
				decimal dblvalue = Convert.ToDecimal(Convert.ToDouble(value));
				int signforvalue = Math.Sign(dblvalue);
				decimal powforvalue = Convert.ToDecimal(Math.Pow(10.0, (double)digits));
				decimal movpointvalue = Math.Floor(Math.Abs(dblvalue) * powforvalue + 0.5m);
				returnvalue = (signforvalue * movpointvalue / powforvalue).ToString();
			}
			catch
			{
				returnvalue = value;
			}
			return returnvalue;
		}
		
		/// <summary>
		/// Rounds up in double arithmetic by adding 0.9 before flooring, so a scaled remainder of
		/// 0.1 or less is dropped. For example, "2.34" with 1 digit gives floor(23.4 + 0.9) = 24,
		/// which is "2.4", while "2.305" gives floor(23.95) = 23, which is "2.3".
		/// </summary>
		private string Mathup(string value, int digits)
		{
			string returnvalue = ""; 
			try
			{
				double dblvalue = Convert.ToDouble(value);
				int signforvalue = Math.Sign(dblvalue);
				double powforvalue = Math.Pow(10.0, (double)digits);
				double movpointvalue = Math.Floor(Math.Abs(dblvalue) * powforvalue + 0.9);
				returnvalue = (signforvalue * movpointvalue / powforvalue).ToString();
			}
			catch
			{
				returnvalue = value;
			}
			return returnvalue;
		}
		/// <summary>
		/// Whole-number display for list amounts. Blank text is returned as is; with com set, the
		/// value is rounded half up and given commas, for example "-1234.4" becomes "-1,234".
		/// Otherwise it is rounded up with no commas.
		/// </summary>
		private string com_clong( string aa, bool com)
		{
			if(aa.Trim()=="")return aa;
			try
			{
				if(com)return System.Text.RegularExpressions.Regex.Replace(Roundup(aa,0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
				else return Mathup(aa,0);
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
			return aa;
		}
		/// <summary>
		/// Undoes the comma grouping so edit dialogs get plain digits. It throws on null.
		/// </summary>
		public string decom(string str)
		{
			return str.Replace(",","");
		}

		#endregion

		#region DateTime컨트롤
		/// <summary>
		/// On F12, sends a raw window message to the DateTimePicker that raised the event. A sender
		/// of any other type makes the cast throw, and the exception is logged.
		/// </summary>
		private void Date_picker_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{//Datetimepicker 달력 단축키 생성
			try
			{
				if(e.KeyCode == System.Windows.Forms.Keys.F12)
				{
					SendMessage(((System.Windows.Forms.DateTimePicker)sender).Handle,0x0100,0x73, 0x3E0001);
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion
        /// <summary>
        /// Appends a timestamped entry to err.log, an XML DataSet in the program folder. It reads
        /// the whole file, makes sure the "log" table and "list" column exist, adds a row and
        /// rewrites the file. Any failure here is swallowed so that logging never throws back into
        /// the caller.
        /// </summary>
        private void exception(string ee)
        {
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
                DataRow new_row = ds.Tables["log"].NewRow();
                new_row["list"] = System.DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(new_row);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            { }
        }


    }
}
