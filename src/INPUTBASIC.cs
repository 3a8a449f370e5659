/*
 * Lists one kind of master record, such as products, departments, staff, clients, bank accounts,
 * cards, cash items, quotes, purchase orders, categories, themes or margin data, chosen by the
 * type string given to the constructor, and nearly every handler branches on that exact string.
 * The column layout comes from the config.xml table named by the text before the first comma of
 * type, with item, visible, width, align and viewer columns, and save_form writes it back.
 * probe.xml supplies print check values, preview mode and decimal rules. Button_search_Click asks
 * DBCONN for a DataTable kept in dt, and fill_data turns it into list rows whose Tag holds column
 * 0, the record key. Insert, edit and delete open per-type dialogs or call DBCONN, then refresh
 * through the same search path, while printing and Excel export reuse dt or the list contents.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using System.Drawing.Printing;

namespace selvalin
{
	public class INPUTBASIC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem item_file;
		private System.Windows.Forms.MenuItem item_excel;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem item_preview;
		private System.Windows.Forms.MenuItem item_print;
		private System.Windows.Forms.MenuItem item_setup;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem item_close;
		/// <summary>
		/// Set to false on the first Activated event, which runs the initial search, so later
		/// activations only repaint.
		/// </summary>
		private bool first = true;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem item_insert;
		private System.Windows.Forms.MenuItem item_fix;
		private System.Windows.Forms.MenuItem item_del;
		private System.Windows.Forms.MenuItem item_reflash;
		private System.Windows.Forms.MenuItem item_edit;
		
		/// <summary>
		/// Shared database helper that every query, quick search, delete and edit dialog on this
		/// form goes through.
		/// </summary>
		private DBCONN Dbconn;
		/// <summary>
		/// Owning main form, used to flag a running load, to open other slips by name and to be
		/// told when this form closes.
		/// </summary>
		private MAIN Main;
		/// <summary>
		/// Autocomplete drop-down under the search box, filled from the quick_search_* calls and
		/// hidden until the user types.
		/// </summary>
		private System.Windows.Forms.ListBox Listbox_office;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		/// <summary>
		/// config.xml loaded as a DataSet; its table for this type drives the columns, the View
		/// menu and the value formatting.
		/// </summary>
		DataSet ds;
		/// <summary>
		/// Rebuilt by print_dataset on each print, with the tables final, final2 and users handed
		/// to Print_allist.
		/// </summary>
		DataSet ds_print;
		/// <summary>
		/// Holds the viewer value of each config row in row order, so index j-1 matches data column
		/// j in fill_data.
		/// </summary>
		ArrayList com_list;
		/// <summary>
		/// Register name that selects queries, dialogs, labels and help topics; comparisons are
		/// exact string matches.
		/// </summary>
		private string type;
		private string id;
		private System.Windows.Forms.Panel Panel_wait;
		/// <summary>
		/// Last search result; column 0 is the record key and columns 1..n line up with the config
		/// rows and View menu items.
		/// </summary>
		private System.Data.DataTable dt;
		/// <summary>
		/// Main grid; each item's Tag holds the key from dt column 0, which the edit, delete and
		/// BOM actions read back.
		/// </summary>
		private System.Windows.Forms.ListView Listview_main;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel status;
		/// <summary>
		/// Shows the total record count of the table, not just the rows matched by the current
		/// search.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel Bar_all;
		/// <summary>
		/// Shows how many rows the current search returned.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel Bar_now;
		/// <summary>
		/// Resource name part of the window icon, set per type by fill() and used by set_icon.
		/// </summary>
		private string icon;
		public string serial;
		/// <summary>
		/// Menu group name passed with id and type to the permission check in can_open.
		/// </summary>
		private string group;
		/// <summary>
		/// Five values read from probe.xml elements first, second, third, force and fifth, copied
		/// into the users print table.
		/// </summary>
		private string[] check;
		/// <summary>
		/// When true, printing opens the Print_allist preview window; when false it prints
		/// directly.
		/// </summary>
		private bool preview;
		private System.Windows.Forms.ContextMenu Menus;
		private System.Windows.Forms.MenuItem Menuitem_insert;
		private System.Windows.Forms.MenuItem Menuitem_fix;
		private System.Windows.Forms.MenuItem Menuitem_del;
		private System.Windows.Forms.MenuItem menuItem1;
		/// <summary>
		/// Flip-flop for header clicks: false means the next click sorts ascending, true means
		/// descending.
		/// </summary>
		private bool click = false;
		
		private System.Windows.Forms.Button Button_search;
		private System.Windows.Forms.TextBox Textbox_search;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.Label Label_search;
		private System.Windows.Forms.ToolBarButton show_list;
		private System.Windows.Forms.Button Button_search_all;
		#region			-- 소수점 관련 변수 (환경설정)

		/// <summary>
		/// 수량에 대한 소수점 n째자리
		/// </summary>
		public int u_num = 0;
		/// <summary>
		/// 수량에 대한 소수점 처리법 : 올림, 반올림, 버림
		/// </summary>
		public int u_pro = 0;
		/// <summary>
		///  금액에 대한 소수점 n째자리
		/// </summary>
		public int p_num = 0;
		/// <summary>
		/// 금액에 대한 소수점 처리법 : 올림, 반올림, 버림
		/// </summary>
		public int p_pro = 0;
		/// <summary>
		/// Read from search_lang in probe.xml and passed to every INPUTPRODUCT dialog.
		/// </summary>
		private int lang = 0;
		#endregion
		/// <summary>
		/// Drop-down shown under the insert button for products, offering a new item or a new size
		/// of the selected item.
		/// </summary>
		private System.Windows.Forms.ContextMenu Menu_product;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		/// <summary>
		/// View menu whose child items mirror the config rows in order; their Checked state decides
		/// which data columns are shown.
		/// </summary>
		private System.Windows.Forms.MenuItem Context_view;
		/// <summary>
		/// 필수적인 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The order matters: fill() must set icon before set_icon runs, and ds and com_list must
		/// exist before Fill_listview reads them. The data itself is not loaded here but on the
		/// first Activated event.
		/// </summary>
		public INPUTBASIC(string type, MAIN mainform, string id, DBCONN Dbconn)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			try
			{
				// 컨트롤 스타일 적용
				style(this);
				Main = mainform;
				group = "기초자료";
				this.type = type;
				this.id		= id;
				this.Dbconn = Dbconn;
				// The connection is opened only when Oledb_run reports true; each search branch
				// repeats this check before querying.
				if(Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}

				// 환경설정 읽기
				ds = new DataSet("config");
				com_list = new ArrayList();
				try
				{
					// If the file cannot be read, a message is shown and Close is requested, but
					// the lines after it still run.
					ds.ReadXml(Application.StartupPath.ToString() + @"\config.xml");

				}
				catch
				{
					MessageBox.Show("환경설정 파일을 읽을수 없습니다.");
					this.Close();
				}
				// Collects each row's viewer value so fill_data can decide per column whether to
				// format it as an amount or a quantity.
				for(int b = 0; b < ds.Tables[type.Split(',')[0]].Rows.Count; b++)
				{
					com_list.Add(ds.Tables[type.Split(',')[0]].Rows[b]["viewer"]);
				}

				// 처음에는 리스트 숨기기
				Listbox_office.Visible = false;

				// 상품 및 사원등록시 검색 리스트 이벤트 연결
				fill();
				// 환경설정 읽기
				xml_load();

				// Builds the columns and View menu from the config before any data arrives.
				Fill_listview();
				set_icon();
				this.WindowState = FormWindowState.Maximized;
				Textbox_search.Focus();
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		#region 명령어

		// 명령어 이벤트 연결
		private void event_conect()
		{
			// Wires the autocomplete list; only the registers handled first in fill() get these
			// handlers.
			Listbox_office.KeyUp += new KeyEventHandler(Listbox_office_KeyUp);
			Listbox_office.SelectedValueChanged += new EventHandler(Listbox_office_SelectedValueChanged);
			Listbox_office.MouseUp += new MouseEventHandler(Listbox_office_MouseUp);
			Listbox_office.Leave += new EventHandler(Listbox_office_Leave);
			Textbox_search.Leave += new EventHandler(Textbox_search_Leave);
		}

		// 아이콘 설정
		private void set_icon()
		{
			try
			{
				// Loads an embedded icon named icons.<icon>.ico from this assembly; a missing name
				// only logs an error and keeps the designer icon.
				this.Icon = new Icon(this.GetType(), "icons." + icon + ".ico");				
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		
		// 리스트뷰 칼럼 설정
		private void Fill_listview()
		{
			
			// b counts the list columns added so far, while i walks every config row, because
			// hidden rows add no column.
			int b = 0;
			try
			{
				Listview_main.Columns.Clear();
				Listview_main.Items.Clear();
				for(int i = 0; i < ds.Tables[type.Split(',')[0]].Rows.Count; i++)
				{
					// The View menu is filled only while its item count differs from the row
					// count, so rebuilding after a toggle does not add duplicate entries.
					if(ds.Tables[type.Split(',')[0]].Rows.Count != Context_view.MenuItems.Count)
					{
						Context_view.MenuItems.Add(ds.Tables[type.Split(',')[0]].Rows[i]["item"].ToString());
						Context_view.MenuItems[i].Click += new EventHandler(showitem_Click);
					}
					if(ds.Tables[type.Split(',')[0]].Rows[i]["visible"].ToString() == "1")
					{
						// Example: config rows with visible 1, 0, 1 give two list columns, and
						// config row 2 becomes list column b = 1, which is why alignment uses b
						// and not i.
						Listview_main.Columns.Add(ds.Tables[type.Split(',')[0]].Rows[i]["item"].ToString(), Convert.ToInt32(ds.Tables[type.Split(',')[0]].Rows[i]["width"].ToString()), HorizontalAlignment.Left);
						Context_view.MenuItems[i].Checked = true;
						if(ds.Tables[type.Split(',')[0]].Rows[i]["align"].ToString() == "right")
						{
							Listview_main.Columns[b].TextAlign = HorizontalAlignment.Right;
						}
						else if(ds.Tables[type.Split(',')[0]].Rows[i]["align"].ToString() == "center")
						{
							Listview_main.Columns[b].TextAlign = HorizontalAlignment.Center;
						}
						b++;

					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		
		// 보이기 초기설정 처럼
		private void fill()
		{
			try
			{
				// Only the first seven registers call event_conect and get the autocomplete list;
				// the order, category, theme and margin registers search on Enter only.
				if(type == "상품등록") //상품등록
				{
					event_conect();
					// Index 4 is the hidden BOM button (toolBarButton8), made visible only for
					// products.
					Toolbar.Buttons[4].Visible = true;
					Label_search.Text = "상품명:";
					icon = "014";
				}
				else if(type == "부서등록") //부서등록
				{
					event_conect();
					Label_search.Text = "부서명:";
					icon = "155";
				}
				else if(type == "부서별사원등록") //부서별사원등록
				{
					event_conect();
					Label_search.Text = "사원명:";
					icon = "018";
				}
				else if(type == "거래처등록") //거래처등록
				{
					event_conect();
					Label_search.Text = "거래처명:";
					icon = "015";
				}
				else if(type == "자사은행계좌등록") //자사은행계좌등록
				{
					event_conect();
					Label_search.Text = "은행명:";
					icon = "017";
				}
				else if(type == "신용카드등록") //신용카드등록
				{
					event_conect();
					Label_search.Text = "카드명:";
					icon = "020";
				}
				else if(type == "입출금항목등록") //입출금항목등록
				{
					event_conect();
					Label_search.Text = "항목명:";
					icon = "019";
				}
				else if(type == "견적서관리") //견적서관리
				{
					Label_search.Text = "거래처:";
					icon = "036";
				}
				else if(type == "발주서관리") //발주서관리
				{
					Label_search.Text = "거래처:";
					icon = "037";
				}
				else if(type == "분류등록") //분류등록
				{
					Label_search.Text = "분류명:";
					icon = "106";
				}
				else if(type == "테마등록") //테마등록
				{
					Label_search.Text = "분류명:";
					icon = "107";
				}
				else if(type == "마진율그룹정보") //마진율그룹정보
				{
					Label_search.Text = "그룹명:";
					icon = "207";
				}
				else if(type == "상품분류별마진정보") //상품분류별등록
				{
					Label_search.Text = "분류명:";
					// Removes delete (index 2) before insert (index 0) so the first removal does
					// not shift the second index; the toolbar loses delete (3) and then insert (1)
					// the same way, leaving edit only.
					item_edit.MenuItems.RemoveAt(2);
					item_edit.MenuItems.RemoveAt(0);
					Toolbar.Buttons.RemoveAt(3);
					Toolbar.Buttons.RemoveAt(1);
					icon = "208";
				}
				else if(type == "테마분류별마진정보") //테마분류별등록
				{
					item_edit.MenuItems.RemoveAt(2);
					item_edit.MenuItems.RemoveAt(0);
					Toolbar.Buttons.RemoveAt(3);
					Toolbar.Buttons.RemoveAt(1);
					icon = "209";
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 표시항목 클릭시
		private void showitem_Click(object sender, EventArgs e)
		{
			// Toggles the clicked column's visible flag in the in-memory config, then rebuilds the
			// columns and refills them from the cached dt without a new query.
			try
			{
				MenuItem a = (MenuItem)sender;
				if(a.Checked)
				{
					// Finds the config row by comparing its item text with the menu caption, so
					// duplicate captions would always match the first row.
					for(int i = 0; i < ds.Tables[type].Rows.Count; i++)
					{
						if(ds.Tables[type].Rows[i]["item"].ToString() == a.Text)
						{
							a.Checked = false;
							ds.Tables[type].Rows[i]["visible"] = "0";
							break;
						}
					}
				}
				else
				{
					for(int i = 0; i < ds.Tables[type].Rows.Count; i++)
					{
						if(ds.Tables[type].Rows[i]["item"].ToString() == a.Text)
						{
							a.Checked = true;
							ds.Tables[type].Rows[i]["visible"] = "1";
							break;
						}
					}
				}
				Fill_listview();
				just_fill();
			}
			catch(Exception aa)
			{
				exception(aa.ToString());
			}
		}

		// 사용권한이 있는지 조사
		public bool can_open()
		{
			// A true result from Dbconn.can_open is treated as a denial: the message is shown and
			// false is returned. Exceptions also yield false.
			try
			{
				if(Dbconn.can_open(id, group, type))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
				return false;
			}
			return true;
		}
		#endregion

		#region background 칠하기

		// 버튼, 라벨 스타일 적용시키기

		private void style(Control parent)
		{
			try
			{
				// Walks the whole control tree recursively and switches every Button and Label to
				// the system flat style.
				foreach(Control x in parent.Controls)
				{
                    Button xx = x as Button;
					Label y = x as Label;
					if(xx != null)
					{
						xx.FlatStyle = FlatStyle.System;
					}
					else if(y != null)
					{
						y.FlatStyle = FlatStyle.System;
					}
					style(x);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		#endregion

		#region	      -- 공통 dispose 함수

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container's components only on an explicit dispose, not on
			// finalization.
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

		#region Windows Form 디자이너에서 생성한 코드

		// Windows Form 디자이너 지원에 필요한 메서드입니다.
		// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(INPUTBASIC));
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.Menus = new System.Windows.Forms.ContextMenu();
			this.Menuitem_insert = new System.Windows.Forms.MenuItem();
			this.Menuitem_fix = new System.Windows.Forms.MenuItem();
			this.Menuitem_del = new System.Windows.Forms.MenuItem();
			this.Button_search = new System.Windows.Forms.Button();
			this.Textbox_search = new System.Windows.Forms.TextBox();
			this.Label_search = new System.Windows.Forms.Label();
			this.show_list = new System.Windows.Forms.ToolBarButton();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.item_file = new System.Windows.Forms.MenuItem();
			this.item_excel = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.item_preview = new System.Windows.Forms.MenuItem();
			this.item_print = new System.Windows.Forms.MenuItem();
			this.item_setup = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.item_close = new System.Windows.Forms.MenuItem();
			this.item_edit = new System.Windows.Forms.MenuItem();
			this.item_insert = new System.Windows.Forms.MenuItem();
			this.item_fix = new System.Windows.Forms.MenuItem();
			this.item_del = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.item_reflash = new System.Windows.Forms.MenuItem();
			this.Context_view = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.Listbox_office = new System.Windows.Forms.ListBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Button_search_all = new System.Windows.Forms.Button();
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.Listview_main = new System.Windows.Forms.ListView();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.status = new System.Windows.Forms.StatusBarPanel();
			this.Bar_all = new System.Windows.Forms.StatusBarPanel();
			this.Bar_now = new System.Windows.Forms.StatusBarPanel();
			this.Menu_product = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.status)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Bar_all)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Bar_now)).BeginInit();
			this.SuspendLayout();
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
			this.Menuitem_insert.Text = "등록(&I)";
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
			// Button_search
			// 
			this.Button_search.Location = new System.Drawing.Point(244, 8);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(96, 22);
			this.Button_search.TabIndex = 2;
			this.Button_search.Text = "검 색(&F)";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Textbox_search
			// 
			this.Textbox_search.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_search.Location = new System.Drawing.Point(88, 8);
			this.Textbox_search.MaxLength = 40;
			this.Textbox_search.Name = "Textbox_search";
			this.Textbox_search.Size = new System.Drawing.Size(146, 21);
			this.Textbox_search.TabIndex = 1;
			this.Textbox_search.Text = "";
			this.Textbox_search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_search_KeyUp);
			// 
			// Label_search
			// 
			this.Label_search.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.Label_search.Location = new System.Drawing.Point(12, 12);
			this.Label_search.Name = "Label_search";
			this.Label_search.Size = new System.Drawing.Size(70, 16);
			this.Label_search.TabIndex = 3;
			this.Label_search.Text = "그룹명: ";
			this.Label_search.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// show_list
			// 
			this.show_list.ImageIndex = 4;
			this.show_list.Text = "표시할 항목";
			this.show_list.ToolTipText = "표시할 항목";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_file,
																					  this.item_edit,
																					  this.Context_view,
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
			this.item_file.Text = "파일(&F)";
			this.item_file.Click += new System.EventHandler(this.item_file_Click);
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
			// item_edit
			// 
			this.item_edit.Index = 1;
			this.item_edit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_insert,
																					  this.item_fix,
																					  this.item_del,
																					  this.menuItem5,
																					  this.item_reflash});
			this.item_edit.Text = "편집(&E)";
			// 
			// item_insert
			// 
			this.item_insert.Index = 0;
			this.item_insert.Text = "등록(&I)";
			this.item_insert.Click += new System.EventHandler(this.Menuitem_insert_Click);
			// 
			// item_fix
			// 
			this.item_fix.Index = 1;
			this.item_fix.Text = "수정(&R)";
			this.item_fix.Click += new System.EventHandler(this.Menuitem_fix_Click);
			// 
			// item_del
			// 
			this.item_del.Index = 2;
			this.item_del.Text = "삭제(&D)";
			this.item_del.Click += new System.EventHandler(this.Menuitem_del_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "-";
			// 
			// item_reflash
			// 
			this.item_reflash.Index = 4;
			this.item_reflash.Text = "새로고침(F5)";
			// 
			// Context_view
			// 
			this.Context_view.Index = 2;
			this.Context_view.Text = "보기(&W)";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "도움말(F1)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// Listbox_office
			// 
			this.Listbox_office.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_office.ItemHeight = 12;
			this.Listbox_office.Location = new System.Drawing.Point(88, 60);
			this.Listbox_office.Name = "Listbox_office";
			this.Listbox_office.Size = new System.Drawing.Size(160, 74);
			this.Listbox_office.TabIndex = 134;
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
																					   this.toolBarButton8,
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
			this.Toolbar.TabIndex = 135;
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
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 5;
			this.toolBarButton8.ToolTipText = "구성상품";
			this.toolBarButton8.Visible = false;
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
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.Textbox_search,
																				 this.Label_search,
																				 this.Button_search,
																				 this.Button_search_all});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(696, 34);
			this.panel1.TabIndex = 136;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// Button_search_all
			// 
			this.Button_search_all.Location = new System.Drawing.Point(348, 8);
			this.Button_search_all.Name = "Button_search_all";
			this.Button_search_all.Size = new System.Drawing.Size(88, 23);
			this.Button_search_all.TabIndex = 4;
			this.Button_search_all.Text = "전체보기";
			this.Button_search_all.Click += new System.EventHandler(this.Button_search_all_Click);
			// 
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.Color.White;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point(216, 96);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new System.Drawing.Size(256, 52);
			this.Panel_wait.TabIndex = 137;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
			// 
			// Listview_main
			// 
			this.Listview_main.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.Listview_main.FullRowSelect = true;
			this.Listview_main.GridLines = true;
			this.Listview_main.HideSelection = false;
			this.Listview_main.Location = new System.Drawing.Point(0, 72);
			this.Listview_main.MultiSelect = false;
			this.Listview_main.Name = "Listview_main";
			this.Listview_main.Size = new System.Drawing.Size(696, 428);
			this.Listview_main.SmallImageList = this.i2;
			this.Listview_main.TabIndex = 1;
			this.Listview_main.View = System.Windows.Forms.View.Details;
			this.Listview_main.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Listview_main_KeyUp);
			this.Listview_main.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Listview_MouseDown);
			this.Listview_main.DoubleClick += new System.EventHandler(this.Menuitem_fix_Click);
			this.Listview_main.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listvHeader_ColumnClick);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 497);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.status,
																						  this.Bar_all,
																						  this.Bar_now});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(696, 16);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 138;
			this.statusBar1.Text = "statusBar1";
			// 
			// status
			// 
			this.status.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.status.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.status.MinWidth = 100;
			this.status.Width = 436;
			// 
			// Bar_all
			// 
			this.Bar_all.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.Bar_all.MinWidth = 130;
			this.Bar_all.Width = 130;
			// 
			// Bar_now
			// 
			this.Bar_now.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.Bar_now.MinWidth = 130;
			this.Bar_now.Width = 130;
			// 
			// Menu_product
			// 
			this.Menu_product.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem2,
																						 this.menuItem3});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "신규 품목 추가";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "같은 품목의 규격 추가";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// INPUTBASIC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(696, 513);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.Listbox_office);
			this.Controls.Add(this.Listview_main);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Toolbar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "INPUTBASIC";
			this.Text = "INPUTBASIC";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTBASIC_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTBASIC_KeyUp);
			this.Activated += new System.EventHandler(this.INPUTBASIC_Activated);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.status)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Bar_all)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Bar_now)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region 리스트뷰에 결과내용 채우기 & 각각 입력폼 & 각종 데이터출력

		// 
		// 표 채우기
		//
		private void fill_data()
		{
			// Turns dt into list rows. Row cell 0 goes to Tag and is never shown; cell j is shown
			// only when View item j-1 is checked. k counts visible cells, so the first visible one
			// becomes the item text and the rest become subitems.
			try
			{
				Button_search.Enabled = false;
				int k = 0;
				Listview_main.Items.Clear();
				// Removing the sorter stops the list from re-sorting on every Add, so rows keep
				// the order in which dt returned them.
				Listview_main.ListViewItemSorter = null;
				Listview_main.BeginUpdate();
				// The count is a plain integer, so com_clong only adds thousands separators, for
				// example 12345 shown as 12,345.
				Bar_now.Text = com_clong(dt.Rows.Count.ToString(), true) + " 항목표시";
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					// A failing row is logged and skipped, while the rows around it are still
					// added.
					try
					{
						ListViewItem lvi = new ListViewItem();
						lvi.Tag = dt.Rows[i][0];
						for(int j = 1; j < dt.Columns.Count; j++)
						{
							// Assumes dt has one column more than the View menu has items; a
							// mismatch raises an index error that the outer catch logs.
							if(Context_view.MenuItems[j-1].Checked)
							{
								if(k == 0)
								{
									lvi.Text = dt.Rows[i][j].ToString();
								}
								else if(Listview_main.Columns[k].TextAlign == HorizontalAlignment.Right)
									{
										if(com_list[j-1].ToString() == "priceb")
										{
											lvi.SubItems.Add(com_clong(dt.Rows[i][j].ToString(), true));
										}
										else if(com_list[j-1].ToString() == "unit")
										{
											lvi.SubItems.Add(com(dt.Rows[i][j].ToString(), true, "unit"));
										}
										else
										{
											lvi.SubItems.Add(dt.Rows[i][j].ToString());
										}
									}
									else
									{
										lvi.SubItems.Add(dt.Rows[i][j].ToString());
									}
								k++;
							}
							
						}
						Listview_main.Items.Add(lvi);
						// Resets the visible-column counter so the next row starts again with its
						// item text.
						k = 0;
					}
					catch(Exception e)
					{
						exception(e.ToString());
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			// EndUpdate and re-enabling the search button sit outside both try blocks, so they run
			// even when the loop fails.
			Listview_main.EndUpdate();
			Button_search.Enabled = true;
		}

		// 
		// 상품 입력폼
		//
		private void product_fix()
		{
			// Needs a selected item; Menuitem_fix_Click checks that before calling. The Tag key is
			// parsed as Int32 and the list is re-queried only when the dialog returns OK.
			try
			{
				INPUTPRODUCT s = new INPUTPRODUCT(Dbconn, lang);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 거래처 입력폼
		//
		private void office_fix()
		{
			// Same edit flow as product_fix, for a client record.
			try
			{
				INPUTOFFICE s = new INPUTOFFICE(Dbconn);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}

			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 사원 입력폼
		//
		private void user_fix()
		{
			// Same edit flow, for a staff record.
			try
			{
				INPUTUSER s = new INPUTUSER(Dbconn);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 소속 입력폼
		//
		private void upart_fix()
		{
			// Same edit flow, for a department record.
			try
			{
				INPUTUPART s = new INPUTUPART(Dbconn);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 은행 입력폼
		//
		private void bank_fix()
		{
			// Same edit flow, for a company bank account.
			try
			{
				INPUTBANK s = new INPUTBANK(Dbconn);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 카드 입력폼
		//
		private void card_fix()
		{
			// Same edit flow, for a credit card.
			try
			{
				INPUTCARD s = new INPUTCARD(Dbconn);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 입출금항목 입력폼
		//
		private void inout_fix()
		{
			// Same edit flow, for a cash in/out item.
			try
			{
				INPUTINOUT s = new INPUTINOUT(Dbconn);
				s.update_fill(Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 견적서관리 입력폼
		//
		private void order_fix()
		{
			// Orders use update_setting with a 64-bit key from Dbconn.ConvertInt64, and the dialog
			// receives type so one form class handles both quotes and purchase orders.
			try
			{
				INPUTORDER s = new INPUTORDER(type, Dbconn, Main);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 발주서관리 입력폼
		//
		private void order1_fix()
		{
			// Same as order_fix; the type string passed in tells INPUTORDER which kind of document
			// it is.
			try
			{
				INPUTORDER s = new INPUTORDER(type, Dbconn, Main);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());

				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 분류 입력폼
		//
		private void cate_fix()
		{
			// Category edit, loaded by a 64-bit key through update_setting.
			try
			{
				INPUTPPART s = new INPUTPPART(Dbconn);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 테마 입력폼
		//
		private void tema_fix()
		{
			// Theme edit, loaded by a 64-bit key through update_setting.
			try
			{
				INPUTTEMA s = new INPUTTEMA(Dbconn);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 마진율그룹정보 입력폼
		//
		private void m_group_fix()
		{
			// Margin group edit, loaded by a 64-bit key.
			try
			{
				INPUT_M_GROUP s = new INPUT_M_GROUP(Dbconn);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 상품분류별마진정보 입력폼
		//
		private void m_cate_fix()
		{
			// INPUT_M_CATE receives type, so the same dialog serves both the product and the theme
			// margin registers.
			try
			{
				INPUT_M_CATE s = new INPUT_M_CATE(Dbconn, type);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 테마분류별마진정보 입력폼
		//
		private void m_tcate_fix()
		{
			// Same as m_cate_fix; only the type string passed to INPUT_M_CATE differs.
			try
			{
				INPUT_M_CATE s = new INPUT_M_CATE(Dbconn, type);
				s.update_setting(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].Tag.ToString()));
				s.ShowDialog(this);
				if(s.DialogResult == DialogResult.OK)
				{
					Button_search_Click(new object(), new EventArgs());
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 데이터삭제
		//
		private void del_data(string name, int number)
		{
			try
			{
				// -1 marks no selection; any other key is deleted from the table given in name,
				// with type passed along.
				if(number != -1)
				{
					Dbconn.Db_basic_delete(name, number, type);
				}
				else
				{
					MessageBox.Show("대상을 선택해 주세요.");
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			
		}

		// 
		// 천단위 , 찍기 (수량, 단가)
		//
		public string com(string str, bool com, string type)
		{
			// dot is the number of decimals and compt the rounding mode: 0 rounds up, 1 rounds
			// half away from zero, 2 truncates. A type other than price or unit leaves both at 0,
			// giving whole numbers rounded up.
			int dot	= 0;
			int compt = 0;
			if(type == "price")
			{
				dot = p_num;
				compt = p_pro;
			}
			else if(type == "unit")
			{
				dot = u_num;
				compt = u_pro;
			}
			// Mode 3 is handled as mode 1, ordinary rounding.
			if(compt == 3)
				compt = 1;
			// Null, empty and NaN are formatted as zero, for example 0.00 when dot is 2.
			if(str == null || str == "" || str == "NaN")
				str = "0";
			try{
				string[] get_com = str.Split('.');
				if(get_com.Length == 1)
				{
					if(com)
					{
						if(dot == 0)
						{
							// The regex puts a comma before every group of three digits that ends
							// the string, so 1234567 becomes 1,234,567; the lookbehind keeps a
							// leading minus sign free of a comma.
							return System.Text.RegularExpressions.Regex.Replace(get_com[0], @"(?<=\d)(?=(\d\d\d)+$)",",");
						}
						else
						{
							// An integer with decimals set gets zero padding: 1234 with dot 2
							// gives 1,234.00.
							return System.Text.RegularExpressions.Regex.Replace(get_com[0], @"(?<=\d)(?=(\d\d\d)+$)",",") + ".".PadRight(dot + 1, '0') ;
						}
					}
					else
					{
						if(dot == 0)
						{
							return get_com[0];
						}
						else
						{
							return get_com[0] + ".".PadRight(dot + 1, '0') ;
						}
					}
				}
				else if(get_com[1].Length <= dot)
				{
					// The fraction fits, so it is only padded: 1234.5 with dot 2 gives 1,234.50.
					if(com)
					{
						return System.Text.RegularExpressions.Regex.Replace(get_com[0], @"(?<=\d)(?=(\d\d\d)+$)",",") + "." + get_com[1].PadRight(dot, '0');
					}
					else
					{
						return  get_com[0] + "." + get_com[1].PadRight(dot, '0');
					}
				}
				else
				{
					// The fraction is too long, so it is cut to dot digits by the chosen mode.
					// Example: 3.14159 with dot 2 gives 3.15 when rounding up, 3.14 when rounding
					// and 3.14 when truncating.
					if(compt == 0)	// 올림
					{
						str = Mathup(str, dot);
					}
					else if(compt == 1)	// 반올림
					{
						str = Roundup(str, dot);
					}
					else if(compt == 2)	// 버림
					{
						if(dot == 0)
						{
							str = get_com[0];
						}
						else
						{
							str = get_com[0] + "." + get_com[1].Substring(0, dot);
						}
					}
					if(com)
					{
						if((str.Split('.')).Length == 1)
						{
							return System.Text.RegularExpressions.Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)",",");
						}
						else
						{
							return System.Text.RegularExpressions.Regex.Replace((str.Split('.'))[0], @"(?<=\d)(?=(\d\d\d)+$)",",") + "." + (str.Split('.'))[1];
						}
					}
					else
					{
						if((str.Split('.')).Length == 1)
						{
							return str;
						}
						else
						{
							return (str.Split('.'))[0] + "." + (str.Split('.'))[1];
						}
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
				// On failure the input comes back unformatted, or as 0 if it was blank.
				return str;
			}
		}

		// round 메서드 7 (숫자, 소수점)
		private string Roundup(string value, int digits)
		{
			try
			{
				// Works in decimal after parsing through double: value times 10^digits, plus 0.5,
				// floored, and the sign put back. Example: 2.345 with 2 digits gives 234.5 + 0.5 =
				// 235, so 2.35; -2.345 gives -2.35. An unparsable value comes back unchanged.
				decimal deci = Convert.ToDecimal(Convert.ToDouble(value));
				int deci_sign;
				decimal deci_mul;
				decimal deci_abs;
				deci_sign = Math.Sign(deci);
				deci_mul = Convert.ToDecimal(Math.Pow(10, digits));
				deci_abs = Math.Floor(Math.Abs(deci)*deci_mul + 0.5m);
				deci = (deci_sign * deci_abs) / deci_mul;
				return deci.ToString();
			}
			catch
			{
				return value;
			}
		}

		// math.call,floor 메서드 (숫자, 소수점)
		private string Mathup(string value, int digits)
		{
			try
			{
				// Floors |value| times 10^digits plus 0.9 and then restores the sign. Example:
				// 1.23 with 1 digit gives 12.3 + 0.9 = 13.2, floored to 13, so 1.3.
				double deci = Convert.ToDouble(value);
				int deci_sign;
				double deci_mul;
				double deci_abs;
				deci_sign = Math.Sign(deci);
				deci_mul = Math.Pow(10, digits);
				deci_abs = Math.Floor(Math.Abs(deci)*deci_mul + 0.9);
				deci = (deci_sign * deci_abs) / deci_mul;
				return deci.ToString();
			}
			catch
			{
				return value;
			}
		}

		// 
		// 천단위 , 찍기 (금액)
		//
		private string com_clong(string aa, bool com)
		{
			// Blank input comes back as given. With com true it rounds to a whole number and adds
			// commas (1234.6 becomes 1,235); with com false it goes through Mathup with zero
			// digits and no commas.
			if(aa.Trim() == "")
				return aa;
			try
			{
				if(com)
				{
					return System.Text.RegularExpressions.Regex.Replace(Roundup(aa, 0), @"(?<=\d)(?=(\d\d\d)+$)",",");
				}
				else
				{
					return Mathup(aa, 0);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return aa;
		}

		// 
		// 찍힌 , 없애기
		//
		public string decom(string str)
		{
			// Removes the thousands separators that com and com_clong insert, so the text can be
			// parsed as a number again.
			return str.Replace(",", "");
		}
		
		// 
		// 인쇄를 위해 데이터셋 만들기
		//
		private void print_dataset()
		{
			try
			{
				// Saves the layout first so config.xml matches the columns being printed.
				save_form();
				ds_print = new DataSet();
				DataTable dt_print = new DataTable("final2");
				dt_print.Columns.Add("first");
				dt_print.Columns.Add("second");
				dt_print.Columns.Add("third");
				dt_print.Columns.Add("fourth");
				dt_print.Columns.Add("fiveth");
				dt_print.Columns.Add("sixth");
				dt_print.Columns.Add("seven");
				dt_print.Columns.Add("eight");
				dt_print.Columns.Add("nine");
				DataRow dr_print = dt_print.NewRow();
				dr_print["first"] = type;
				// The u format starts with yyyy-MM-dd, so the first 10 characters are the date
				// without the time.
				dr_print["seven"] = DateTime.Now.ToString("u").Substring(0, 10);
				dt_print.Rows.Add(dr_print);
				for(int j = 0; j < ds_print.Tables.Count; j++)
				{
					if(ds_print.Tables[j].TableName == "final")
					{
						ds_print.Tables.RemoveAt(j);
					}
				}
				// Works on a copy so dt, which still feeds the list, keeps its key column and
				// hidden columns.
				DataTable table1 = dt.Copy();
				table1.TableName = "final";
				table1.Columns.RemoveAt(0);
				try
				{
					// Hidden columns are dropped from the last to the first so earlier indexes
					// stay valid; after the key column is removed, View item j matches column j.
					for(int j = Context_view.MenuItems.Count - 1; j >= 0; j--)
					{
						if(Context_view.MenuItems[j].Checked == false)
						{
							table1.Columns.RemoveAt(j);
						}
					}
				}
				catch(Exception aa)
				{
					exception(aa.ToString());
				}
				// The report expects columns named header1 to header19: existing columns are
				// renamed in order and missing ones added empty. Example: 4 visible columns become
				// header1 to header4, and header5 to header19 are added. Columns past 19 keep
				// their names.
				for(int b = 0; b < 19; b++)
				{
					if(table1.Columns.Count - 1 < b)
					{
						table1.Columns.Add("header" + (b + 1));
					}
					else
					{
						table1.Columns[b].ColumnName = "header" + (b + 1);
					}
				}
				ds_print.Tables.Add(table1);
				DataTable table2 =  new DataTable("users");
				// One row carrying the five check values from probe.xml for the report.
				table2.Columns.Add("check1", System.Type.GetType("System.String"));
				table2.Columns.Add("check2", System.Type.GetType("System.String"));
				table2.Columns.Add("check3", System.Type.GetType("System.String"));
				table2.Columns.Add("check4", System.Type.GetType("System.String"));
				table2.Columns.Add("check5", System.Type.GetType("System.String"));
				DataRow dr2 =  table2.NewRow();
				dr2["check1"] = check[0];
				dr2["check2"] = check[1];
				dr2["check3"] = check[2];
				dr2["check4"] = check[3];
				dr2["check5"] = check[4];
				table2.Rows.Add(dr2); 
				ds_print.Tables.Add(dt_print);
				ds_print.Tables.Add(table2);
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		// 
		// 환경설정 불러들이기
		//
		private void xml_load()
		{
			try
			{
				// 체크부분 읽기
				check = new string[5];
				// XmlResolver is cleared so the reader does not fetch external resources named in
				// the file.
				XmlTextReader xmlReader;
				xmlReader = new XmlTextReader(Application.StartupPath.ToString() + "\\probe.xml");
				xmlReader.XmlResolver = null;
				while (xmlReader.Read())
				{
					if (xmlReader.NodeType == XmlNodeType.Element)
					{
						if (xmlReader.Name == "first")
						{
							// After an element start, one Read moves to its text node, whose Value
							// is the setting; an empty element yields another node's value.
							xmlReader.Read();
							check[0] = xmlReader.Value;						
						}
						else if(xmlReader.Name == "second")
						{
							xmlReader.Read();						
							check[1] = xmlReader.Value;
						}
						else if(xmlReader.Name == "third")
						{
							xmlReader.Read();						
							check[2] = xmlReader.Value;	
						}	
						else if(xmlReader.Name == "force")
						{
							xmlReader.Read();						
							check[3] = xmlReader.Value;
						}
						else if(xmlReader.Name == "fifth")
						{
							xmlReader.Read();						
							check[4] = xmlReader.Value;
						}
						else if(xmlReader.Name == "preview")
						{
							xmlReader.Read();						
							preview = Convert.ToBoolean(xmlReader.Value);
						}
						else if(xmlReader.Name == "dot_unit")
						{
							xmlReader.Read();						
							// Blank values keep the defaults, 0 decimals and mode 0; a non-numeric
							// value throws and stops reading the rest of the file.
							if(xmlReader.Value.ToString().Trim() != "")
							{
								u_num = Convert.ToInt32(xmlReader.Value.ToString());
							}
						}
						else if(xmlReader.Name == "dot_price")
						{
							xmlReader.Read();						
							if(xmlReader.Value.ToString().Trim() != "")
							{
								p_num = Convert.ToInt32(xmlReader.Value.ToString());
							}
						}
						else if(xmlReader.Name == "dot_process_unit")
						{
							xmlReader.Read();						
							if(xmlReader.Value.ToString().Trim() != "")
							{
								u_pro = Convert.ToInt32(xmlReader.Value.ToString());
							}
						}
						else if(xmlReader.Name == "dot_process_price")
						{
							xmlReader.Read();						
							if(xmlReader.Value.Trim() != "")
							{
								p_pro = Convert.ToInt32(xmlReader.Value.ToString());
							}
						}
						else if(xmlReader.Name == "search_lang")
						{
							xmlReader.Read();						
							if(xmlReader.Value.Trim() != "")
							{
								lang = Convert.ToInt32(xmlReader.Value.ToString());
							}
						}
					}
				}
				xmlReader.Close();

				
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 출력관련 공통 폼
		//
		private void print_fill()
		{
			try
			{
				// Prints only when the list has rows, and builds a fresh print DataSet on every
				// call.
				if(Listview_main.Items.Count != 0)
				{
					save_form();
					print_dataset();
					using(Print_allist pa = new Print_allist())
					{
						pa.setting_basic(type, ds_print);
						if(preview)
						{
							pa.ShowDialog();
						}
						else
						{
							pa.print(false);
						}
					}
				}
				
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		
		// 
		// 마법 그룹정보 채우기
		//
		private void fill_m_group2()
		{
			try
			{
				// Fills every column of dt, with the first cell as the item text and no Tag;
				// unlike fill_data it ignores the View menu and does no number formatting.
				Listview_main.Items.Clear();
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					ListViewItem lvi = new ListViewItem(dt.Rows[i][0].ToString());
					for(int j = 1; j < dt.Columns.Count; j++)
					{
						lvi.SubItems.Add(dt.Rows[i][j].ToString());
					}
					Listview_main.Items.Add(lvi);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 
		// 마법 분류별 채우기
		//
		private void fill_m_cate2()
		{
			try
			{
				// Same full copy as fill_m_group2, except that column 3 gets a percent sign, so
				// 12.5 is shown as 12.5%.
				Listview_main.Items.Clear();
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					ListViewItem lvi = new ListViewItem(dt.Rows[i][0].ToString());
					for(int j = 1; j < dt.Columns.Count; j++)
					{
						if(j == 3)
						{
							lvi.SubItems.Add(dt.Rows[i][j].ToString() + "%");
						}
						else
						{
							lvi.SubItems.Add(dt.Rows[i][j].ToString());
						}
					}
					Listview_main.Items.Add(lvi);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		
		// 
		// 마법 테마분류별 채우기
		//
		private void fill_m_tcate2()
		{
			try
			{
				// Same layout as fill_m_cate2: all columns, with column 3 followed by a percent
				// sign.
				Listview_main.Items.Clear();
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					ListViewItem lvi = new ListViewItem(dt.Rows[i][0].ToString());
					for(int j = 1; j < dt.Columns.Count; j++)
					{
						if(j == 3)
						{
							lvi.SubItems.Add(dt.Rows[i][j].ToString() + "%");
						}
						else
						{
							lvi.SubItems.Add(dt.Rows[i][j].ToString());
						}
					}
					Listview_main.Items.Add(lvi);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		// 데이터 결과 뿌리기
		private void just_fill()
		{
			try
			{
				// Centres the wait panel on a 280-pixel basis: a 1000-pixel form puts it at x =
				// 360, and forms under 280 pixels wide pin it at x = 10.
				if(this.Size.Width < 280) // 사이즈가 작을때
				{
					Panel_wait.Location = new Point(10, Panel_wait.Location.Y);
				}
				else
				{
					Panel_wait.Location = new Point((this.Size.Width - 280)/2, Panel_wait.Location.Y);
				}
				Panel_wait.Show();
				// Main.running stays true while the list is rebuilt and is cleared after the
				// catch, so it is reset even when filling fails.
				Main.running = true;
				this.Cursor = Cursors.WaitCursor;
				Listview_main.Cursor = Cursors.WaitCursor;
				// Refills from the cached dt without querying the database again.
				fill_data();
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			Panel_wait.Hide();
			Listview_main.Cursor = Cursors.Arrow;
			this.Cursor = Cursors.Arrow;
			Main.running = false;
		}

		// 
		// 엑셀파일 확장자로 저장시키기
		//
		private void excel_out()
		{
			try
			{
				string excel_file_name = "";
				SaveFileDialog savedlg = new SaveFileDialog();
				savedlg.OverwritePrompt = true;
				savedlg.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
				// OverwritePrompt has already asked the user, so an existing file is deleted; if
				// the delete fails, the file is assumed to be in use and the export stops.
				if (savedlg.ShowDialog(this) == DialogResult.OK)
				{ 
					excel_file_name = savedlg.FileName;
					try
					{
						if(System.IO.File.Exists(excel_file_name))
						{
							System.IO.File.Delete(excel_file_name);
						}
					}
					catch
					{
						MessageBox.Show("현재 저장할 엑셀파일이 사용중입니다.");
						return;
					}
			
					
					DBCONN_EXCEL Dbexcel = new DBCONN_EXCEL();
					string strbool = "";
					try
					{
						if(Dbexcel.Connect(excel_file_name))
						{
							

							// Headers come from the visible list columns, and right-aligned ones
							// are flagged with "1".
							for(int i = 0; i < Listview_main.Columns.Count; i++)
							{
								strbool = "";
								if(Listview_main.Columns[i].TextAlign == HorizontalAlignment.Right)
								{
									strbool = "1";
								}
								Dbexcel.Add_column1(Listview_main.Columns[i].Text, strbool);
							}
							Dbexcel.Make_column();
							for(int i = 0; i < Listview_main.Items.Count; i++)
							{
								// Rows are taken from the list as displayed, one ListViewItem
								// each, not from dt.
								Dbexcel.Add_data(Listview_main.Items[i]);
							}
							Dbexcel.Close();
							MessageBox.Show("저장되었습니다.\n위치:" + excel_file_name);
						}
						else return;
					}
					catch(Exception e)
					{
						exception(e.ToString());
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		
		// 
		// 폼 닫을때 환경설정 저장시키기
		//
		private void save_form()
		{
			try
			{
				// Reloads config.xml so all other tables in the file are written back as they are
				// now on disk, with only this type's rows changed.
				ds.Clear();
				ds.ReadXml(Application.StartupPath + "\\config.xml");
				for(int i = 0; i < Context_view.MenuItems.Count; i++)
				{
					for(int j = 0; j < ds.Tables[type.Split(',')[0]].Rows.Count; j++)
					{
						// Menu items are matched to config rows by their caption text. For checked
						// items, the width of the list column with the same header text is copied
						// into the matched row; the visible flag is set to 1 or 0.
						if(Context_view.MenuItems[i].Text == ds.Tables[type.Split(',')[0]].Rows[j]["item"].ToString())
						{
							if(Context_view.MenuItems[i].Checked == true)
							{
								ds.Tables[type.Split(',')[0]].Rows[i]["visible"] = "1";
								for(int b = 0; b < Listview_main.Columns.Count; b++)
								{
									if(Context_view.MenuItems[i].Text == Listview_main.Columns[b].Text)
									{
										ds.Tables[type.Split(',')[0]].Rows[j]["width"] = Listview_main.Columns[b].Width.ToString();
										break;
									}
								}
							}
							else
							{
								ds.Tables[type.Split(',')[0]].Rows[i]["visible"] = "0";
							}
							break;
						}
					}
				}
				// Overwrites the whole config file with every table in the DataSet.
				ds.WriteXml(Application.StartupPath + "\\config.xml");
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			
		}
		#endregion

		#region 각 각 입력
		//
		// 마우스 업 인덱스 즉 반응
		//
		private void Listbox_office_MouseUp(object sender, MouseEventArgs e)
		{
			// Clicking an item hides the list and runs the search; SelectedValueChanged has
			// already copied the item into the search box.
			try
			{
				if(Listbox_office.SelectedItem != null)
				{
					if(Listbox_office.Visible)
					{
						Listbox_office.Visible = false;
					}
					Button_search_Click(sender, e);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		
		// 
		// 오피스 인덱스 바뀌원을때 텍스트에 뿌려줌
		//
		private void Listbox_office_SelectedValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Copies the highlighted name into the search box and selects it, so typing a new
				// character replaces it.
				if(Listbox_office.SelectedIndex != -1)
				{
					Textbox_search.Text = Listbox_office.SelectedItem.ToString();
					Textbox_search.SelectAll();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		
		// 
		// 오피스 리스트에서 엔터키 칠때
		//
		private void Listbox_office_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Enter takes the item and searches; Up on the first item hands focus back to the
				// search box; any key with nothing selected returns focus and hides the list.
				if(Listbox_office.SelectedIndex != -1)
				{
					if(e.KeyCode == Keys.Enter)
					{
						Textbox_search.Text = Listbox_office.SelectedItem.ToString();
						Listbox_office.Visible = false;
						Button_search_Click(sender, e);
					}
					else if(e.KeyCode == Keys.Up)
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
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		// 오피스 리스트에서 잃은 경우
		private void Listbox_office_Leave(object sender, EventArgs e)
		{
			try
			{
				// Hides the list unless focus went back to the search box.
				if(Textbox_search.Focused != true)
				{
					Listbox_office.Visible = false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		// 텍스트박스 잃은 경우
		private void Textbox_search_Leave(object sender, EventArgs e)
		{
			try
			{
				// Hides the list unless focus moved into it, so arrowing from the box to the list
				// keeps it open.
				if(Listbox_office.Focused != true && Listbox_office.Visible)
				{
					Listbox_office.Visible = false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		#endregion

		#region  각종 이벤트 처리
		
		// 
		// 텍스트 박스에서 텍스트 치기
		//
		private void Textbox_search_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Key code 229 returns at once, so neither a lookup nor a search runs for it.
				if((int)e.KeyCode == 229)
				{
					return;
				}
				// Only these six registers use the autocomplete list; the department register,
				// although wired by event_conect, falls to the Enter-only branch.
				if(type == "상품등록" || type == "부서별사원등록" || type == "거래처등록" || type == "자사은행계좌등록" || type == "신용카드등록" || type == "입출금항목등록")
				{
					if(e.KeyCode == Keys.Up)
					{
						if(Listbox_office.Visible)
						{
							Listbox_office.Focus();
							if(Listbox_office.Items.Count != 0)
							{
								Listbox_office.SelectedItem = Listbox_office.Items[0];
							}
						}
					}
					else if(e.KeyCode == Keys.Down)
					{
						// Down moves into the list and highlights its first item even while it is
						// hidden; Up does so only when it is visible.
						Listbox_office.Focus();
						if(Listbox_office.Items.Count != 0)
						{
							Listbox_office.SelectedItem = Listbox_office.Items[0];
						}
					}
					else if(e.KeyCode == Keys.Enter)
					{
						Listbox_office.Visible = false;
						Button_search_Click(sender, e);
					}
					else
					{
						try
						{
							// Any other key rebuilds the suggestions from the current text. The
							// list is shown even when the query returns no rows, and hidden when
							// the text is blank.
							Listbox_office.Items.Clear();
							if(Textbox_search.Text.Trim() != "")
							{
								// This local dt hides the field of the same name, so a suggestion
								// lookup never replaces the search result the grid shows.
								DataTable dt = new DataTable("aaa");
								if(type == "상품등록")
								{
									dt = Dbconn.quick_search_product(Textbox_search.Text);
								}
								else if(type == "부서별사원등록")
								{
									dt = Dbconn.quick_search_user(Textbox_search.Text);
								}
								else if(type == "거래처등록")
								{
									dt = Dbconn.quick_search_office(Textbox_search.Text, "");
								}
								else if(type == "자사은행계좌등록")
								{
									dt = Dbconn.quick_search_bank(Textbox_search.Text);
								}
								else if(type == "신용카드등록")
								{
									dt = Dbconn.quick_search_card(Textbox_search.Text);
								}
								else if(type == "입출금항목등록")
								{
									dt = Dbconn.quick_search_iuname(Textbox_search.Text);

								}
								if(dt.Rows.Count != 0)
								{
									for(int i = 0; i < dt.Rows.Count; i++)
									{
										// Each quick-search result is expected to have a name
										// column, which is the only text offered.
										Listbox_office.Items.Add(dt.Rows[i]["name"]);
									}
								}
								Listbox_office.Visible = true;
							}
							else
							{
								if(Listbox_office.Visible)
								{
									Listbox_office.Visible = false;
								}
							}
							
						}
						catch(Exception ee)
						{
							exception(ee.ToString());
						}
					}
				}
				else // 그 외에는 엔터치면 검색
				{
					if(e.KeyCode == Keys.Enter)
					{
						Button_search_Click(sender, e);
					}
				}
			}
			catch(Exception e2)
			{
				exception(e2.ToString());
			}
		}

		// listview 헤더 클릭시 정렬	
		private void listvHeader_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The direction alternates on every header click, whatever the column: clicking column
			// 2 sorts it ascending, then clicking column 4 sorts that one descending.
			if(click == false)
			{
				Listview_main.ListViewItemSorter = new ListViewItemComparerASC(e.Column);
				Listview_main.Sort();
				click = true;
			}
			else
			{
				Listview_main.ListViewItemSorter = new ListViewItemComparerDESC(e.Column);
				Listview_main.Sort();
				click = false;
			}
		}

		// 
		// 리스트 뷰에서 키보드 입력
		//
		private void Listview_main_KeyUp(object sender, KeyEventArgs e)
		{
			// Wired to KeyDown in the designer. Delete, Enter and Insert map to delete, edit and
			// insert.
			if(e.KeyCode == Keys.Delete)
			{
				Menuitem_del_Click(sender, e);
			}
			else if(e.KeyCode == Keys.Enter)
			{
				Menuitem_fix_Click(sender, e);
			}
			else if(e.KeyCode == Keys.Insert)
			{
				Menuitem_insert_Click(sender, e);
			}
			
		}

		//
		// 폼 액티베이트 됐을때
		//
		private void INPUTBASIC_Activated(object sender, EventArgs e)
		{
			// The first activation runs the initial full search, which is where the list is first
			// filled.
			this.Refresh();
			if(first)
			{
				first = false;
				Button_search_Click(sender, e);
			}
		}
		
		// 
		// 대기팬넬 그리기
		//
		private void Panel_wait_Paint(object sender, PaintEventArgs e)
		{
			// Draws the two lines of the wait message at fixed offsets inside the panel.
			Brush ss = new SolidBrush(Color.Black);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.DrawString("자료를 불러오는 중입니다.", this.Font, ss, 50, 10);
			e.Graphics.DrawString("잠시만 기다려 주십시요...", this.Font, ss, 50, 28);
		}
		#endregion
		
		#region 처리
	
		// 
		// 검색 버튼 클릭
		//
		public void Button_search_Click(object sender, EventArgs e)
		{
			// Shared refresh used after every dialog and shortcut. It shows the wait panel and
			// lets it paint, runs the query for the current type, then rebuilds the grid.
			try
			{
				if(this.Size.Width < 280) // 사이즈가 작을때
				{
					Panel_wait.Location = new Point(10, Panel_wait.Location.Y);
				}
				else
				{
					Panel_wait.Location = new Point((this.Size.Width - 280)/2, Panel_wait.Location.Y);
				}
				Panel_wait.Show();
				this.Cursor = Cursors.WaitCursor;
				Listview_main.Cursor = Cursors.WaitCursor;
				// Pumps pending messages so the wait panel and cursor are painted before the
				// blocking query starts.
				Application.DoEvents();
				if(type == "상품등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					// Blank text sends an empty filter, which loads the whole table; otherwise the
					// trimmed text is the filter.
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_product("");
					}
					else
					{
						dt = Dbconn.Db_basic_product(Textbox_search.Text.Trim());
					}
					// The total comes from a separate count of the whole named table, so it stays
					// the same however narrow the search is.
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Products"), true) + " 항목";
				}
				else if(type == "부서등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_upart("");
					}
					else
					{
						dt = Dbconn.Db_basic_upart(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Part"), true) + " 항목";
				}
				else if(type == "부서별사원등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_user("");
					}
					else
					{
						dt = Dbconn.Db_basic_user(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Users"), true) + " 항목";
				}
				else if(type == "거래처등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_office("");

					}
					else
					{
						dt = Dbconn.Db_basic_office(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Office"), true) + " 항목";
				}
				else if(type == "자사은행계좌등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_bank("");
					}
					else
					{
						dt = Dbconn.Db_basic_bank(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Bank"), true) + " 항목";
				}
				else if(type == "신용카드등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_card("");
					}
					else
					{
						dt = Dbconn.Db_basic_card(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Card"), true) + " 항목";
				}
				else if(type == "입출금항목등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_inout("");
					}
					else
					{
						dt = Dbconn.Db_basic_inout(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Item"), true) + " 항목";
				}
				else if(type == "분류등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_cate2("");
					}
					else
					{
						dt = Dbconn.Db_basic_cate2(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Category"), true) + " 항목";
				}
				else if(type == "테마등록")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_tema2("");
					}
					else
					{
						dt = Dbconn.Db_basic_tema2(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Tcategory"), true) + " 항목";
				}
				else if(type == "마진율그룹정보")
				{
					if(Dbconn.Oledb_run())
					{ 
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_m_group2("");
					}
					else
					{
						dt = Dbconn.Db_basic_m_group2(Textbox_search.Text.Trim());
					}
					Bar_all.Text = "전체 " + com_clong(Dbconn.Db_basic_allcount("Margin_group"), true) + " 항목";
				}
				else if(type == "상품분류별마진정보")
				{
					// The two margin-by-category registers do not update the total-count panel.
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_m_cate2("");
					}
					else
					{
						dt = Dbconn.Db_basic_m_cate2(Textbox_search.Text.Trim());
					}
				}
				else if(type == "테마분류별마진정보")
				{
					if(Dbconn.Oledb_run())
					{
						Dbconn.Oledb_Open();
					}
					if(Textbox_search.Text.Trim() == "")
					{
						dt = Dbconn.Db_basic_m_tcate2("");
					}
					else
					{
						dt = Dbconn.Db_basic_m_tcate2(Textbox_search.Text.Trim());
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			// Runs even if the query failed, so the grid is rebuilt from whatever dt held before.
			try
			{
				fill_data();
				Panel_wait.Hide();
				Listview_main.Cursor = Cursors.Arrow;
				this.Cursor = Cursors.Arrow;
			}
			catch(Exception eee)
			{
				exception(eee.ToString());
			}
		}

		// 
		// 파일 클릭
		//
		private void item_file_Click(object sender, EventArgs e)
		{
			
		}

		//
		// 도움말 클릭
		//
		private void menuItem1_Click(object sender, EventArgs e)
		{
			// Opens probe.chm at a keyword chosen by type; the category, theme and margin
			// registers share one keyword, and registers not listed open nothing.
			if(type == "상품등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "상품등록");
			}
			else if(type == "부서별사원등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "사원등록");
			}
			else if(type == "거래처등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "거래처등록");
			}
			else if(type == "자사은행계좌등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "은행계좌등록");
			}
			else if(type == "신용카드등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "신용카드등록");
			}
			else if(type == "입출금항목등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "입출금항목등록");
			}
			else if(type == "분류등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "이지판매란");
			}
			else if(type == "테마등록")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "이지판매란");
			}
			else if(type == "마진율그룹정보")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "이지판매란");
			}
			else if(type == "상품분류별마진정보")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "이지판매란");
			}
			else if(type == "테마분류별마진정보")
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "이지판매란");
			}
		}
		
		// 칼럼 구분선 그리기
		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			// Draws a white, grey and white line at the top of the search panel and a two-pixel
			// vertical groove at its left edge.
			e.Graphics.DrawLine(new Pen(Color.White), 0, 1, panel1.Width, 1);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, 2, panel1.Width, 2);
			e.Graphics.DrawLine(new Pen(Color.White), 0, 3, panel1.Width, 3);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 3, 6, 3, 30);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 4, 6, 4, 30);
		}

		// 
		//재검색
		private void Button_search_Click_1(object sender, EventArgs e)
		{
			try
			{
				// Selects and focuses the first row whose third column (subitem 2) equals the
				// search text exactly; a row with fewer columns throws, and the error is logged.
				for(int i = 0; i < Listview_main.Items.Count; i++)
				{
					if(Listview_main.Items[i].SubItems[2].Text == Textbox_search.Text)
					{
						Listview_main.Items[i].Selected = true;
						Listview_main.Items[i].Focused = true;
						Listview_main.Focus();
						break;
					}
				}
				
			}
			catch(Exception aa)
			{
				exception(aa.ToString());
			}
		}

		// 
		// 닫기 클릭
		//
		private void item_close_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		// 
		// 엑셀
		//
		private void item_excel_Click(object sender, EventArgs e)
		{
			// Exports only when the list has rows.
			if(Listview_main.Items.Count != 0)
			{
				excel_out();
			}
		}

		// 
		// 인쇄 미리보기
		//
		private void item_preview_Click(object sender, EventArgs e)
		{
			print_fill();
		}

		// 
		// 인쇄
		//
		private void item_print_Click(object sender, EventArgs e)
		{
			print_fill();
		}

		// 
		// 인쇄 설정
		//
		private void item_setup_Click(object sender, EventArgs e)
		{
			// Shows the standard print dialog for a new PrintDocument, then disposes the dialog.
			PrintDocument pd = new PrintDocument();
			PrintDialog ppp = new PrintDialog();
			ppp.Document = pd;
			ppp.ShowDialog(this);
			ppp.Dispose();
		}

		// 
		// 추가 수정 삭제 이벤트
		//
		private void Toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			try
			{
				// Buttons are told apart by their image index, not their position, so removing
				// toolbar buttons in fill() does not change which action each one runs.
				if(e.Button.ImageIndex == 0)
				{
					if(type == "상품등록")
					{
						// For products, the insert button opens the product drop-down under the
						// toolbar instead of the insert dialog.
						Menu_product.Show(Toolbar, new Point(8, 25));
					}
					else
					{
						Menuitem_insert_Click(sender, e);
					}
				}
				else if(e.Button.ImageIndex == 1)
				{
					Menuitem_fix_Click(sender, e);
				}
				else if(e.Button.ImageIndex == 2)
				{
					Menuitem_del_Click(sender, e);
				}
				else if(e.Button.ImageIndex == 3)
				{
					print_fill();
				}
				else if(e.Button.ImageIndex == 4)
				{
					Button_search_Click(sender, new EventArgs());
				}
				else if(e.Button.ImageIndex == 5 && Listview_main.SelectedItems.Count != 0)
				{
					try
					{
						INPUTPRODUCT_BOM s = new INPUTPRODUCT_BOM(Dbconn, Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString()));
						s.ShowDialog(this);
						s.Dispose();
					}
					catch(Exception ee)
					{
						exception(ee.ToString());
					}
				}

			}	
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		// 
		// 단축키
		//
		private void INPUTBASIC_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so these shortcuts also fire while a child control has focus.
			// Ctrl+E exports only when the list has rows.
			if(e.Control)
			{
				if(e.KeyCode == Keys.P)
				{
					print_fill();
				}
				else if(e.KeyCode == Keys.I)
				{
					Menuitem_insert_Click(sender, e);
				}
				else if(e.KeyCode == Keys.R)
				{
					Menuitem_fix_Click(sender, e);
				}
				else if(e.KeyCode == Keys.D)
				{
					Menuitem_del_Click(sender, e);
				}
				else if(e.KeyCode == Keys.F)
				{
					Button_search_Click(sender, e);
				}
				else if(e.KeyCode == Keys.E)
				{
					if(Listview_main.Items.Count != 0)
					{
						excel_out();
					}
				}
			}
			else if(e.Alt)
			{

			}
			else
			{
				// F5 to F9 do not act on this form; they ask the main form to open other slips by
				// menu name.
				if(e.KeyCode == Keys.Escape)
				{
					this.Close();
				}
				else if(e.KeyCode == Keys.F1)
				{
					menuItem1_Click(sender, new EventArgs());
				}
				else if(e.KeyCode == Keys.F5)
				{
					Main.Menu_click("매출전표");
				}
				else if(e.KeyCode == Keys.F6)
				{
					Main.Menu_click("매입전표");
				}
				else if(e.KeyCode == Keys.F7)
				{
					Main.Menu_click("지급전표");
				}
				else if(e.KeyCode == Keys.F8)
				{
					Main.Menu_click("수금전표");
				}
				else if(e.KeyCode == Keys.F9)
				{
					Main.Menu_click("입출금전표");
				}
			}
		}

		// 
		// 에러스 메뉴 띄우기
		//
		private void Listview_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// Right-click shows the insert, edit and delete menu for every register listed; a
				// type not listed gets no menu.
				if(e.Button == MouseButtons.Right)
				{
					
					if(type == "상품등록")	//상품등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "부서등록")			//부서등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "부서별사원등록")	//부서별사원등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "거래처등록")		//거래처등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "자사은행계좌등록")	//자사은행계좌등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "신용카드등록")		//신용카드등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "입출금항목등록")	//입출금항목등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "견적서관리")	//견적서관리
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "발주서관리") 	//발주서관리
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "분류등록")		//분류등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "테마등록")		//테마등록
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "마진율그룹정보")	//마진율그룹정보
					{
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "상품분류별마진정보")	//상품분류별마진정보
					{
						// For the margin registers, delete (2) and then insert (0) are removed the
						// first time, and the count check stops the removal from repeating on
						// later clicks.
						if(Menus.MenuItems.Count == 3)
						{
							Menus.MenuItems.RemoveAt(2);
							Menus.MenuItems.RemoveAt(0);
						}
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
					else if(type == "테마분류별마진정보")	//테마분류별마진정보
					{
						if(Menus.MenuItems.Count == 3)
						{
							Menus.MenuItems.RemoveAt(2);
							Menus.MenuItems.RemoveAt(0);
						}
						Menus.Show(Listview_main, new Point(e.X, e.Y));
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		//
		//에러스 추가 클릭
		//
		private void Menuitem_insert_Click(object sender, EventArgs e)
		{
			try
			{
				// Each register opens its blank entry dialog, re-queries only when the dialog
				// returns OK and disposes the dialog afterwards. The two margin-by-category
				// registers have no branch here, so insert does nothing for them.
				if(type == "상품등록") // 상품등록
				{
					INPUTPRODUCT s = new INPUTPRODUCT(Dbconn, lang);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "부서등록") //부서등록
				{
					INPUTUPART s = new INPUTUPART(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "부서별사원등록")	//부서별사원등록
				{
					INPUTUSER s = new INPUTUSER(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "거래처등록") //거래처등록
				{
					INPUTOFFICE s = new INPUTOFFICE(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "자사은행계좌등록")		//자사은행계좌등록
				{
					INPUTBANK s = new INPUTBANK(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "신용카드등록") //신용카드등록
				{
					INPUTCARD s = new INPUTCARD(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "입출금항목등록")	//입출금항목등록
				{
					INPUTINOUT s = new INPUTINOUT(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "견적서관리")	//견적서관리
				{
					INPUTORDER s = new INPUTORDER(type, Dbconn, Main);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "발주서관리") //발주서관리
				{
					INPUTORDER s = new INPUTORDER(type, Dbconn, Main);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "분류등록") //분류등록
				{
					INPUTPPART s = new INPUTPPART(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "테마등록")	//테마등록
				{
					INPUTTEMA s = new INPUTTEMA(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
				else if(type == "마진율그룹정보")	//마진율그룹정보
				{
					INPUT_M_GROUP s = new INPUT_M_GROUP(Dbconn);
					s.ShowDialog(this);
					if(s.DialogResult == DialogResult.OK)
					{
						Button_search_Click(sender, e);
					}
					s.Dispose();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		//
		//에러스 수정 클릭
		//
		private void Menuitem_fix_Click(object sender, EventArgs e)
		{
			try
			{
				// Each branch needs a selected row before opening its edit dialog; registers not
				// listed do nothing.
				if(type == "상품등록") // 상품등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						product_fix();
					}
				}
				else if(type == "부서등록") //부서등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						upart_fix();
					}
				}
				else if(type == "부서별사원등록")	//부서별사원등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						user_fix();
					}
				}
				else if(type == "거래처등록") //거래처등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						office_fix();
					}
				}
				else if(type == "자사은행계좌등록")		//자사은행계좌등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						bank_fix();
					}
				}
				else if(type == "신용카드등록") //신용카드등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						card_fix();
					}
				}
				else if(type == "입출금항목등록")	//입출금항목등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						inout_fix();
					}
				}
				else if(type == "분류등록") //분류등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						cate_fix();
					}
				}
				else if(type == "테마등록")	//테마등록
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						tema_fix();
					}
				}
				else if(type == "마진율그룹정보")	//마진율그룹정보
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						m_group_fix();
					}
				}
				else if(type == "상품분류별마진정보") //상품분류별마진정보
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						m_cate_fix();
					}
				}
				else if(type == "테마분류별마진정보") //테마분류별마진정보
				{
					if(Listview_main.SelectedItems.Count != 0)
					{
						m_tcate_fix();
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		//
		// 에러스 삭제 클릭
		//
		private void Menuitem_del_Click(object sender, EventArgs e)
		{
			int no = -1;
			string name = "";
			try
			{
				// Maps the register to the table name passed to Db_basic_delete. The two
				// margin-by-category registers match no branch and keep an empty name.
				if(type == "상품등록") // 상품등록
				{
					name = "Products";
				}
				else if(type == "부서등록") //부서등록
				{
					name = "Part";
				}
				else if(type == "부서별사원등록")	//부서별사원등록
				{
					name = "Users";
				}
				else if(type == "거래처등록") //거래처등록
				{
					name = "Office";
				}
				else if(type == "자사은행계좌등록")		//자사은행계좌등록
				{
					name = "Bank";
				}
				else if(type == "신용카드등록") //신용카드등록
				{
					name = "Card";
				}
				else if(type == "입출금항목등록")	//입출금항목등록
				{
					name = "Item";
				}
				else if(type == "견적서관리")	//견적서관리
				{
					name = "orders";
				}
				else if(type == "발주서관리") //발주서관리
				{
					name = "orders";
				}
				else if(type == "분류등록") //분류등록
				{
					name = "Category";
				}
				else if(type == "테마등록")	//테마등록
				{
					name = "Tcategory";
				}
				else if(type == "마진율그룹정보")	//마진율그룹정보
				{
					name = "Margin_group";
				}
				if(Listview_main.SelectedItems.Count != 0)
				{
					if(MessageBox.Show("삭제 하시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						no = Convert.ToInt32(Listview_main.SelectedItems[0].Tag.ToString());
						del_data(name, no);
						// After deleting in the database, the same row is removed from the cached
						// dt and from the grid, so the list updates without a new query and keeps
						// its order.
						for (int i = 0; i < dt.Rows.Count; i++)
						{
							// Rows are matched by comparing the text of column 0 with the selected
							// item's Tag.
							if (dt.Rows[i][0].ToString() == Listview_main.SelectedItems[0].Tag.ToString())
							{
								dt.Rows.RemoveAt(i);
								break;
							}
						}
						Listview_main.Items.Remove(Listview_main.SelectedItems[0]);
					}
				}
				else
				{
					MessageBox.Show("대상을 선택해 주세요.");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		// 
		// 폼을 닫을때 부모폼에 고함 &  OLEDB의 연결을 종료
		//
		private void INPUTBASIC_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Writes the column layout back to config.xml before the main form is told, by window
			// handle, that this form is closing.
			save_form();
			Main.form_close(this.Handle);
		}
		
		// 
		// 에러로그 기록 함수
		//
		private void exception(string ee)
		{
			// Appends one row, the current time, a newline and the message, to the log table in
			// err.log. The whole file is read and rewritten on each call, and any failure here is
			// swallowed, so logging never throws into the caller.
			try
			{
				DataSet ds = new DataSet();
				if((new System.IO.FileInfo(Application.StartupPath + @"\err.log")).Exists)
				{
					ds.ReadXml(Application.StartupPath + @"\err.log");
				}
				if(ds.Tables.Contains("log") == false)
				{
					ds.Tables.Add("log");
				}
				if(ds.Tables["log"].Columns.Contains("list") == false)
				{
					ds.Tables["log"].Columns.Add("list");
				}
				
				DataRow dr = ds.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(dr);
				ds.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch
			{
			}
		}

		// 
		// 전체 검색
		//
		private void Button_search_all_Click(object sender, EventArgs e)
		{
			// Clears the filter so the search loads every record.
			Textbox_search.Text = "";
			Button_search_Click(sender, e);
		}

		
		// 
		// 상품 하나만 추가
		//
		private void menuItem2_Click(object sender, EventArgs e)
		{
			// Opens an empty product dialog and re-queries on OK.
			INPUTPRODUCT s = new INPUTPRODUCT(Dbconn, lang);
			s.ShowDialog(this);
			if(s.DialogResult == DialogResult.OK)
			{
				Button_search_Click(sender, e);
			}
			s.Dispose();
		}

		//
		//같은 상품 코드로 추가
		//
		private void menuItem3_Click(object sender, EventArgs e)
		{
			// With a row selected, its pcode and pname from the cached dt are passed to same_item
			// before the dialog opens; with no selection the dialog opens empty.
			INPUTPRODUCT s = new INPUTPRODUCT(Dbconn, lang);
			if(Listview_main.SelectedItems.Count != 0)
			{
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					if(dt.Rows[i][0].ToString() == Listview_main.SelectedItems[0].Tag.ToString())
					{
						s.same_item(dt.Rows[i]["pcode"].ToString(),
							dt.Rows[i]["pname"].ToString());
						break;
					}
				}
			}
			s.ShowDialog(this);
			if(s.DialogResult == DialogResult.OK)
			{
				Button_search_Click(sender, e);
			}
			s.Dispose();
		}
		#endregion
	}
}
