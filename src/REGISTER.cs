/*
 * Shows one kind of business document in a list window, chosen by the type string given to the
 * constructor: sales or purchase tax invoices, quotes, purchase orders, transaction statements, or
 * a summary of sales with no invoice yet. fill_data drives every search: xml_load pulls rows for
 * the date range and chosen partner into dt_data through DBCONN, and a fill method for that type
 * turns them into ListView rows. The visible columns come from the config.xml table named by
 * xml_type. Insert, edit, delete and print actions open other forms and then reload through
 * fill_data. For the two tax-invoice types it also tracks a web ID and point balance through
 * DBBILL_mysql, validates checked invoices and sends them electronically. Window bounds and column
 * widths and visibility are read from config.xml at construction and written back when the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace selvalin
{
	/// <summary>
	/// One form class serves every document type, and most handlers branch on type compared against
	/// fixed literals, so supporting another type means adding a branch to each of those chains:
	/// constructor, xml_load, fill_data, the insert/edit/delete handlers and help.
	/// </summary>
	public class REGISTER : System.Windows.Forms.Form
	{
		[DllImport("User32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);
		/// <summary>
		/// Used by Datetime_start_KeyUp to send a message straight to a date picker's window
		/// handle.
		/// </summary>
		[DllImport("user32.dll")]
		static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);
		/// <summary>
		/// Used by btn_Manual_Click to open the manual document with the program associated with
		/// its file type.
		/// </summary>
		[DllImport("shell32.dll")]
		public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowcmd);

		// DB 처리
		DBCONN Dbconn; // DB
		/// <summary>
		/// Owner window cast from the constructor's mainform; used for Menu_click navigation, the
		/// running busy flag, form_close and the certificate check after a failed CheckSign.
		/// </summary>
		MAIN Main;

		/// <summary>
		/// Created only in the constructor's tax-invoice branch, so every path that calls into it
		/// (check_tax_state, point_reflash, check_tax_valid, sending) must run only for the two
		/// tax-invoice types.
		/// </summary>
		DBBILL_mysql Dbbill;

		// 자료 변수
		public string serial;
		/// <summary>
		/// Document type literal from the constructor; it selects the data query, the fill method,
		/// the toolbars, the menus and the help topic.
		/// </summary>
		string type;
		/// <summary>
		/// Name of the config.xml table holding column settings and of the 'form' row holding
		/// window bounds; equals type except that the unpublished-sales type uses an underscore in
		/// place of the space.
		/// </summary>
		string xml_type;
		/// <summary>
		/// id and the fixed group '발행관리' are passed together with type to Dbconn.can_open.
		/// </summary>
		string id;
		string group;

		// 데이타셋
		DataSet ds;
		DataSet final_ds;
		/// <summary>
		/// Rows of the latest search; the fill methods, the filter counts, tax validation and the
		/// edit, delete and check lookups all read it, and it stays null until xml_load first
		/// succeeds.
		/// </summary>
		DataTable dt_data;

		// 환경변수
		bool preview=false;
		/// <summary>
		/// Partner keys parallel to Listbox_01 items: entry i is the key of the i-th suggestion,
		/// filled by Textbox_01_KeyUp from the first column of the quick search result.
		/// </summary>
		int [] quick_num;
		/// <summary>
		/// These four values are loaded from probe.xml by read_xml, reloaded by print_fill, and
		/// drive the rounding in com: the unit pair for quantities and the price pair for unit
		/// prices.
		/// </summary>
		int u_num=0; // 단품단위 소숫점자리수
		int u_pro=0; // 단품단위처리방식
		int p_num=0; // 단가 소숫점자리수
		int p_pro=0; // 단가처리방식
		/// <summary>
		/// Key of the chosen partner, passed to the tax, quote, order and unpublished-sales
		/// queries; Textbox_onum_TextChanged clears it on every text change.
		/// </summary>
		string o_num="";
		/// <summary>
		/// '매출' or '매입', set in the constructor from type; it decides which partners the quick
		/// search and the F12 search look up.
		/// </summary>
		string o_type="";

		// 창크기
		int width=0;
		/// <summary>
		/// These four hold the last bounds seen while the window was in Normal state; save_form
		/// writes them instead of the live bounds, so a maximized window still saves its restore
		/// size and position.
		/// </summary>
		int height=0;
		int top=0;
		int left=0;

		private System.Windows.Forms.DateTimePicker Datetime_end;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.DateTimePicker Datetime_start;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu Menus;
		private System.Windows.Forms.MenuItem Menuitem_insert;
		private System.Windows.Forms.MenuItem Menuitem_fix;
		private System.Windows.Forms.MenuItem Menuitem_del;
		private System.Windows.Forms.ListView Listview;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem item_file;
		private System.Windows.Forms.MenuItem item_excel;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem item_preview;
		private System.Windows.Forms.MenuItem item_print;
		private System.Windows.Forms.MenuItem item_setup;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem item_close;
		private System.Windows.Forms.MenuItem item_edit;
		private System.Windows.Forms.MenuItem item_insert;
		private System.Windows.Forms.MenuItem item_fix;
		private System.Windows.Forms.MenuItem item_del;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem item_reflash;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ToolBar Toolbar2;
		private System.Windows.Forms.ToolBarButton toolBarButton8;

		// 리스트뷰 정렬
		bool click=false;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Button_31;
		private System.Windows.Forms.ListBox Listbox_01;
		private System.Windows.Forms.TextBox Textbox_01;
		private System.Windows.Forms.MenuItem Context_view;

		// 세금계산서 변수
		bool tax_form=true;
		private System.Windows.Forms.Button Button_quick;
		private System.Windows.Forms.Panel Panel_wait;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.ImageList imageList3;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.Windows.Forms.ToolBar Toolbar3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkTypeNor;
		private System.Windows.Forms.CheckBox chkTypeNorRe;
		private System.Windows.Forms.CheckBox chkTypeZero;
		private System.Windows.Forms.CheckBox chkTypeZeroRe;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chkTaxSmall;
		private System.Windows.Forms.CheckBox chkTaxNormal;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblEtaxCount;
		private System.Windows.Forms.Label lblEtaxId;
		private System.Windows.Forms.GroupBox groupEtax;
		private Button btnCharger;
		private Button btn_reflash;
		private CheckBox chkStateNo;
		private Panel panelSearch;
		private CheckBox chkStateError;
		private CheckBox chkStateSend;
		private CheckBox chkStateProcess;
		private CheckBox chkOfficeOpen;
		private CheckBox chkOfficeNo;
		private MenuItem menuItem2;
		private MenuItem Menuitem_CheckAll;
		/// <summary>
		/// Set by SendSetting and consumed once by REGISTER_Load, which then checks one invoice and
		/// sends it.
		/// </summary>
		bool IsSend = false;
		private MenuItem Menuitem_insertRe;

		private int intLeftCount = 0;
		private Button btn_Manual;
		/// <summary>
		/// Web ID from the second element of Db_load_admin_serial; an empty value means none is
		/// registered, which shows btnRegisterWebid.
		/// </summary>
		private string strWebId = "";
		private Button btn_error_manual;
		private Button btnRegisterWebid;
		/// <summary>
		/// Column of dt_data that REGISTER_Load compares with regno; set by SendSetting.
		/// </summary>
		private string strColumnName = "";
		/// <summary>
		/// Document number given to SendSetting; matched against strColumnName in REGISTER_Load.
		/// </summary>
		private string regno = "";

		/// <summary>
		/// The order of steps matters: InitializeComponent creates every control used later,
		/// read_xml loads probe.xml settings, the type-specific menu and toolbar changes are made,
		/// config.xml is read, and fill_data runs last, once columns, partner type and the tax
		/// connection exist. Errors inside the main try are logged by exception instead of being
		/// thrown.
		/// </summary>
		public REGISTER(string type,  Form mainform, string id, DBCONN Dbconn)
		{
			InitializeComponent();
			this.type=type;
			
			Main=(MAIN)mainform;
			this.Dbconn=Dbconn;
			read_xml();
			if (type == "매출세금계산서" || type == "매입세금계산서")
			{
                if (type == "매출세금계산서")
                {
                    Menuitem_insertRe.Visible = true;
                }
				// Buttons[5] is toolBarButton4, the preview/print button (ImageIndex 3); tax
				// invoices print through Toolbar2 instead.
				this.Toolbar.Buttons[5].Visible=false;
				this.Toolbar2.Visible=true;
				// Each assignment yields true, so this one chain shows the charge, balance-check,
				// error-help and manual buttons, the e-tax group box and the 'check all unsent'
				// menu item, and turns on list checkboxes.
				Listview.CheckBoxes=((this.Menuitem_CheckAll.Visible=((this.groupEtax.Visible=((this.btn_Manual.Visible=((this.btn_error_manual.Visible=((this.btn_reflash.Visible=(this.btnCharger.Visible = true)))))))))));
				// Removing index 0 six times drops export, separator, preview, print, print setup
				// and the second separator, leaving only Close in the File menu; printing stays
				// reachable from Toolbar2 and Ctrl+P.
				for (int i=0; i<6; i++) this.item_file.MenuItems.RemoveAt(0);
			}
			if (type == "미발행 매출리스트")
			{
				// Buttons 2, 3 and 5 are edit, delete and print; with them and the File and edit
				// menu items switched off, this list is only opened further by double-click or
				// Enter, which start an invoice prefilled for the selected partner.
				this.Toolbar.Buttons[2].Enabled=false;
				this.Toolbar.Buttons[3].Enabled=false;
				this.Toolbar.Buttons[5].Enabled=false;
				this.item_file.MenuItems[0].Visible=false;
				this.item_file.MenuItems[1].Visible=false;
				this.item_file.MenuItems[2].Visible=false;
				this.item_file.MenuItems[3].Visible=false;
				this.item_file.MenuItems[4].Visible=false;
				this.item_file.MenuItems[5].Visible=false;
				this.item_edit.MenuItems[1].Enabled=false;
				this.item_edit.MenuItems[2].Enabled=false;
				this.Toolbar2.Visible=false;
			}
			
			// 현재 날짜부터 검색
			
			Datetime_start.Value=Convert.ToDateTime(System.DateTime.Now.ToString("u").Substring(0,10));
			Datetime_end.Value=Datetime_start.Value;
			
			// xml 파일 입력
			ds=new DataSet("config");
			try{
				// Later code reads the 'form' table and the table named by xml_type from this
				// DataSet; if the file cannot be read the user is told and Close is called.
				ds.ReadXml(Application.StartupPath.ToString()+"\\config.xml");
			}catch{MessageBox.Show("환경설정 파일을 읽을수 없습니다.");this.Close();}
			
			// 초기화
			try
			{
				this.Datetime_start.Focus();
				this.xml_type=type;
				if (type == "미발행 매출리스트") xml_type="미발행_매출리스트";
				this.id = id;
				this.group="발행관리";
				this.Dbconn=Dbconn;
				// style walks every child control recursively and also sets each checkbox to
				// checked, so all tax filter options start enabled.
				style(this);

				if(Dbconn.Oledb_run()) Dbconn.Oledb_Open();
				
				final_ds=new DataSet();
			
				// Columns and View menu entries are built before any data is loaded, because the
				// fill methods index Context_view.MenuItems by data column.
				Fill_listview();
				if (type == "매출세금계산서" || type == "매입세금계산서")
				{
					// The taller search panel reveals the four filter rows and the e-tax group
					// box; the list is moved down and shortened to make room.
					this.panelSearch.Height = 168;
					this.Listview.Top = 200;
					this.Listview.Height = 311;

					// Index 1 of the admin record is the web ID; index 0, the business
					// registration number, is checked in toolBar3_ButtonClick.
					strWebId = Dbconn.Db_load_admin_serial()[1];
					Dbbill = new DBBILL_mysql(Dbconn);
					Dbbill.connect();
					Dbbill.strWebId = strWebId;
					if (strWebId == "") btnRegisterWebid.Visible = true;

					// -1 only refreshes the ID and balance labels without requiring a minimum
					// balance.
					point_reflash(-1);
				}
				
				if(type=="매출세금계산서")
				{	
					this.o_type="매출";
					this.Toolbar3.Visible=true;
					// icon_set loads an embedded icon per type; the tax and unpublished lists
					// share one icon code.
					icon_set("080");
				}else if(type=="매입세금계산서"){	
					this.o_type="매입";
					icon_set("080");
				}else if(type=="견적서관리"){
					this.o_type="매출";
					icon_set("081");
				}else if(type=="발주서관리"){
					this.o_type="매입";
					icon_set("082");
				}else if(type=="거래명세표관리"){
					this.o_type="매출";
					icon_set("083");
				}else if(type == "미발행 매출리스트"){
					this.o_type="매출";
					icon_set("080");
				}
			
				// 폼활성화
				
				for(int i=0; i<ds.Tables["form"].Rows.Count;i++)
				{
					if(ds.Tables["form"].Rows[i]["name"].ToString()==this.xml_type)
					{
						
						try{
							this.Left=Convert.ToInt32(ds.Tables["form"].Rows[i]["x"].ToString());
						}catch(Exception ex){exception(ex.ToString());}
						
						try{
							this.Top=Convert.ToInt32(ds.Tables["form"].Rows[i]["y"].ToString());}catch(Exception ex){exception(ex.ToString());}
						
						try{
							this.Width=Convert.ToInt32(ds.Tables["form"].Rows[i]["width"].ToString());
						}catch(Exception ex){exception(ex.ToString());}
					
						try{
							this.Height=Convert.ToInt32(ds.Tables["form"].Rows[i]["height"].ToString());
						}catch(Exception ex){exception(ex.ToString());}
						
						try{
							// 'Max' and 'Mini' are the same strings save_form writes; any other
							// value leaves the window Normal, and the loop stops at the first
							// matching row.
							if(ds.Tables["form"].Rows[i]["state"].ToString()=="Max")
							{ 
								this.WindowState=FormWindowState.Maximized;
							}else if(ds.Tables["form"].Rows[i]["state"].ToString()=="Mini"){
								this.WindowState=FormWindowState.Minimized;
							}
							break;
						}catch(Exception ex){ exception(ex.ToString()); break;}
					}
				}
				
				
				if (type == "매출세금계산서")
				{
					Listview.CheckBoxes=true;
				}
				

				// 자료로드
				fill_data();
				
			}catch(Exception E){ exception(E.ToString());}

			event_01();
		}

		private void event_01()
		{
			this.Listbox_01.KeyUp+=new KeyEventHandler(Listbox_01_KeyUp);
			this.Listbox_01.SelectedValueChanged+=new EventHandler(Listbox_01_SelectedValueChanged);
			this.Listbox_01.MouseUp+=new MouseEventHandler(Listbox_01_MouseUp);
			this.Listbox_01.Leave+=new EventHandler(Listbox_01_Leave);
			this.Textbox_01.Leave+=new EventHandler(Textbox_01_Leave);
		}


		// 폼 아이콘 변경
		private void icon_set(string icon)
		{
			// The Icon(Type, string) constructor looks the resource up in the assembly of
			// REGISTER, scoped to its namespace, so the file must be embedded as icons.<code>.ico;
			// if it cannot be loaded the error is logged and the default icon remains.
			try{
				// 아이콘 화일 설정
				this.Icon=new Icon(this.GetType(),"icons."+icon+".ico");
			}catch(Exception ex){exception(ex.ToString());}
		}

		// xml 파일 읽기
		private void read_xml()
		{
			// Scans probe.xml element by element; for each known element it reads once more to
			// reach the text node and takes its value. Blank numeric values keep the current
			// defaults of 0. Outside taxtool2 no conversion is caught here, so a value that fails
			// to convert throws out of the constructor.
			XmlTextReader reader = new XmlTextReader(Application.StartupPath.ToString()+"\\probe.xml");
			reader.XmlResolver = null;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)   
				{      
					if(reader.Name=="preview")
					{
						reader.Read();
						preview=Convert.ToBoolean(reader.Value);
					}else if(reader.Name=="dot_unit")
					{
						reader.Read();
						if(reader.Value.ToString().Trim()!="")
						{
							u_num=Convert.ToInt32(reader.Value.ToString());
						}
					}else if(reader.Name=="dot_price")
					{
						reader.Read();
						if(reader.Value.ToString().Trim()!="")
						{
							p_num=Convert.ToInt32(reader.Value.ToString());
						}
					}else if(reader.Name=="dot_process_unit")
					{
						reader.Read();
						if(reader.Value.ToString().Trim()!="")
						{
							u_pro=Convert.ToInt32(reader.Value.ToString());
						}
					}else if(reader.Name=="dot_process_price")
					{
						reader.Read();
						if(reader.Value.ToString().Trim()!="")
						{
							p_pro=Convert.ToInt32(reader.Value.ToString());
						}
					}else if (reader.Name == "taxtool2")
					{
						reader.Read();
						// taxtool2 sets tax_form, which chooses between two print layouts for
						// tax_option 3 in new_print_fill; an unparsable value is ignored and
						// tax_form keeps true.
						if (reader.Value.Trim() != "")
						{
							try
							{
								tax_form = Convert.ToBoolean(reader.Value);
							}
							catch { }
						}
					}
				}
			}
		}

		/// <summary>
		/// 사용된 모든 리소스를 정리합니다.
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(REGISTER));
			this.Datetime_start = new System.Windows.Forms.DateTimePicker();
			this.Datetime_end = new System.Windows.Forms.DateTimePicker();
			this.Listview = new System.Windows.Forms.ListView();
			this.Menus = new System.Windows.Forms.ContextMenu();
			this.Menuitem_insert = new System.Windows.Forms.MenuItem();
			this.Menuitem_fix = new System.Windows.Forms.MenuItem();
			this.Menuitem_del = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.Menuitem_CheckAll = new System.Windows.Forms.MenuItem();
			this.Menuitem_insertRe = new System.Windows.Forms.MenuItem();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.Button_ok = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.item_file = new System.Windows.Forms.MenuItem();
			this.item_excel = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.item_preview = new System.Windows.Forms.MenuItem();
			this.item_print = new System.Windows.Forms.MenuItem();
			this.item_setup = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.item_close = new System.Windows.Forms.MenuItem();
			this.Context_view = new System.Windows.Forms.MenuItem();
			this.item_edit = new System.Windows.Forms.MenuItem();
			this.item_insert = new System.Windows.Forms.MenuItem();
			this.item_fix = new System.Windows.Forms.MenuItem();
			this.item_del = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.item_reflash = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.panelSearch = new System.Windows.Forms.Panel();
			this.btn_error_manual = new System.Windows.Forms.Button();
			this.btn_Manual = new System.Windows.Forms.Button();
			this.btnCharger = new System.Windows.Forms.Button();
			this.groupEtax = new System.Windows.Forms.GroupBox();
			this.btnRegisterWebid = new System.Windows.Forms.Button();
			this.btn_reflash = new System.Windows.Forms.Button();
			this.lblEtaxCount = new System.Windows.Forms.Label();
			this.lblEtaxId = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.chkOfficeOpen = new System.Windows.Forms.CheckBox();
			this.chkOfficeNo = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.chkStateError = new System.Windows.Forms.CheckBox();
			this.chkStateSend = new System.Windows.Forms.CheckBox();
			this.chkStateProcess = new System.Windows.Forms.CheckBox();
			this.chkStateNo = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.chkTaxSmall = new System.Windows.Forms.CheckBox();
			this.chkTaxNormal = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.chkTypeZeroRe = new System.Windows.Forms.CheckBox();
			this.chkTypeZero = new System.Windows.Forms.CheckBox();
			this.chkTypeNorRe = new System.Windows.Forms.CheckBox();
			this.chkTypeNor = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.Button_quick = new System.Windows.Forms.Button();
			this.Button_31 = new System.Windows.Forms.Button();
			this.Textbox_01 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Listbox_01 = new System.Windows.Forms.ListBox();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.Toolbar2 = new System.Windows.Forms.ToolBar();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.Toolbar3 = new System.Windows.Forms.ToolBar();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.panelSearch.SuspendLayout();
			this.groupEtax.SuspendLayout();
			this.SuspendLayout();
			// 
			// Datetime_start
			// 
			this.Datetime_start.Location = new System.Drawing.Point(88, 8);
			this.Datetime_start.Name = "Datetime_start";
			this.Datetime_start.Size = new System.Drawing.Size(120, 21);
			this.Datetime_start.TabIndex = 0;
			this.Datetime_start.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Datetime_start_KeyPress);
			this.Datetime_start.KeyUp += new System.Windows.Forms.KeyEventHandler(Datetime_start_KeyUp);
			// 
			// Datetime_end
			// 
			this.Datetime_end.Location = new System.Drawing.Point(216, 8);
			this.Datetime_end.Name = "Datetime_end";
			this.Datetime_end.Size = new System.Drawing.Size(120, 21);
			this.Datetime_end.TabIndex = 1;
			this.Datetime_end.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Datetime_end_KeyPress);
			this.Datetime_end.KeyUp += new System.Windows.Forms.KeyEventHandler(Datetime_start_KeyUp);
			// 
			// Listview
			// 
			this.Listview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Listview.ContextMenu = this.Menus;
			this.Listview.FullRowSelect = true;
			this.Listview.GridLines = true;
			this.Listview.Location = new System.Drawing.Point(0, 96);
			this.Listview.MultiSelect = false;
			this.Listview.Name = "Listview";
			this.Listview.Size = new System.Drawing.Size(956, 412);
			this.Listview.SmallImageList = this.i2;
			this.Listview.TabIndex = 0;
			this.Listview.View = System.Windows.Forms.View.SmallIcon;
			this.Listview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Listview_KeyUp);
			this.Listview.DoubleClick += new System.EventHandler(this.Menuitem_fix_Click);
			this.Listview.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.Listview_ColumnClick);
			this.Listview.ItemCheck += new ItemCheckEventHandler(Listview_ItemCheck);
			// 
			// Menus
			// 
			this.Menus.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.Menuitem_insert,
																				  this.Menuitem_fix,
																				  this.Menuitem_del,
																				  this.menuItem2,
																				  this.Menuitem_CheckAll,
																				  this.Menuitem_insertRe});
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
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// Menuitem_CheckAll
			// 
			this.Menuitem_CheckAll.Index = 4;
			this.Menuitem_CheckAll.Text = "미전송 모두 체크";
			this.Menuitem_CheckAll.Visible = false;
			this.Menuitem_CheckAll.Click += new System.EventHandler(this.Menuitem_CheckAll_Click);
			// 
			// Menuitem_insertRe
			// 
			this.Menuitem_insertRe.Index = 5;
			this.Menuitem_insertRe.Text = "수정세금계산서등록(&T)";
			this.Menuitem_insertRe.Visible = false;
			this.Menuitem_insertRe.Click += new System.EventHandler(this.Menuitem_insertRe_click);
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Button_ok
			// 
			this.Button_ok.Location = new System.Drawing.Point(344, 32);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.Size = new System.Drawing.Size(96, 22);
			this.Button_ok.TabIndex = 3;
			this.Button_ok.Text = "검 색(&F)";
			this.Button_ok.Click += new System.EventHandler(Button_ok_Click);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label1.Location = new System.Drawing.Point(16, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(62, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "검색기간:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(78, 24);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_file,
																					  this.Context_view,
																					  this.item_edit,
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
			// Context_view
			// 
			this.Context_view.Index = 1;
			this.Context_view.Text = "보기";
			// 
			// item_edit
			// 
			this.item_edit.Index = 2;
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
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "도움말(F1)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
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
			this.Toolbar.Size = new System.Drawing.Size(956, 32);
			this.Toolbar.TabIndex = 56;
			this.Toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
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
			// panelSearch
			// 
			this.panelSearch.Controls.Add(this.btn_reflash);
			this.panelSearch.Controls.Add(this.btn_error_manual);
			this.panelSearch.Controls.Add(this.btn_Manual);
			this.panelSearch.Controls.Add(this.btnCharger);
			this.panelSearch.Controls.Add(this.groupEtax);
			this.panelSearch.Controls.Add(this.chkOfficeOpen);
			this.panelSearch.Controls.Add(this.chkOfficeNo);
			this.panelSearch.Controls.Add(this.label6);
			this.panelSearch.Controls.Add(this.chkStateError);
			this.panelSearch.Controls.Add(this.chkStateSend);
			this.panelSearch.Controls.Add(this.chkStateProcess);
			this.panelSearch.Controls.Add(this.chkStateNo);
			this.panelSearch.Controls.Add(this.label5);
			this.panelSearch.Controls.Add(this.chkTaxSmall);
			this.panelSearch.Controls.Add(this.chkTaxNormal);
			this.panelSearch.Controls.Add(this.label4);
			this.panelSearch.Controls.Add(this.chkTypeZeroRe);
			this.panelSearch.Controls.Add(this.chkTypeZero);
			this.panelSearch.Controls.Add(this.chkTypeNorRe);
			this.panelSearch.Controls.Add(this.chkTypeNor);
			this.panelSearch.Controls.Add(this.label3);
			this.panelSearch.Controls.Add(this.Button_quick);
			this.panelSearch.Controls.Add(this.Button_31);
			this.panelSearch.Controls.Add(this.Textbox_01);
			this.panelSearch.Controls.Add(this.label2);
			this.panelSearch.Controls.Add(this.Button_ok);
			this.panelSearch.Controls.Add(this.Datetime_start);
			this.panelSearch.Controls.Add(this.label1);
			this.panelSearch.Controls.Add(this.Datetime_end);
			this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSearch.Location = new System.Drawing.Point(0, 32);
			this.panelSearch.Name = "panelSearch";
			this.panelSearch.Size = new System.Drawing.Size(956, 60);
			this.panelSearch.TabIndex = 57;
			this.panelSearch.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// btn_error_manual
			// 
			this.btn_error_manual.ForeColor = System.Drawing.Color.Blue;
			this.btn_error_manual.Location = new System.Drawing.Point(620, 108);
			this.btn_error_manual.Name = "btn_error_manual";
			this.btn_error_manual.Size = new System.Drawing.Size(240, 28);
			this.btn_error_manual.TabIndex = 157;
			this.btn_error_manual.Text = "전송 오류메세지별 처리방법";
			this.btn_error_manual.Visible = false;
			this.btn_error_manual.Click += new System.EventHandler(this.btn_error_manual_Click);
			// 
			// btn_Manual
			// 
			this.btn_Manual.ForeColor = System.Drawing.Color.Blue;
			this.btn_Manual.Location = new System.Drawing.Point(620, 76);
			this.btn_Manual.Name = "btn_Manual";
			this.btn_Manual.Size = new System.Drawing.Size(240, 28);
			this.btn_Manual.TabIndex = 156;
			this.btn_Manual.Text = "전자세금계산서메뉴얼(MS워드)";
			this.btn_Manual.Visible = false;
			this.btn_Manual.Click += new System.EventHandler(this.btn_Manual_Click);
			// 
			// btnCharger
			// 
			this.btnCharger.Location = new System.Drawing.Point(724, 4);
			this.btnCharger.Name = "btnCharger";
			this.btnCharger.Size = new System.Drawing.Size(65, 22);
			this.btnCharger.TabIndex = 154;
			this.btnCharger.Text = "요금충전";
			this.btnCharger.Visible = false;
			this.btnCharger.Click += new System.EventHandler(this.btnCharger_Click);
			// 
			// groupEtax
			// 
			this.groupEtax.Controls.Add(this.btnRegisterWebid);
			this.groupEtax.Controls.Add(this.lblEtaxCount);
			this.groupEtax.Controls.Add(this.lblEtaxId);
			this.groupEtax.Controls.Add(this.label9);
			this.groupEtax.Controls.Add(this.label7);
			this.groupEtax.Location = new System.Drawing.Point(617, 8);
			this.groupEtax.Name = "groupEtax";
			this.groupEtax.Size = new System.Drawing.Size(244, 64);
			this.groupEtax.TabIndex = 153;
			this.groupEtax.TabStop = false;
			this.groupEtax.Text = "전자세금계산서";
			this.groupEtax.Visible = false;
			// 
			// btnRegisterWebid
			// 
			this.btnRegisterWebid.Location = new System.Drawing.Point(72, 20);
			this.btnRegisterWebid.Name = "btnRegisterWebid";
			this.btnRegisterWebid.Size = new System.Drawing.Size(136, 22);
			this.btnRegisterWebid.TabIndex = 158;
			this.btnRegisterWebid.Text = "웹아이디 등록하기";
			this.btnRegisterWebid.Visible = false;
			this.btnRegisterWebid.Click += new System.EventHandler(this.btnRegisterWebid_Click);
			// 
			// btn_reflash
			// 
			this.btn_reflash.Location = new System.Drawing.Point(792, 4);
			this.btn_reflash.Name = "btn_reflash";
			this.btn_reflash.Size = new System.Drawing.Size(65, 22);
			this.btn_reflash.TabIndex = 155;
			this.btn_reflash.Text = "충전확인";
			this.btn_reflash.Visible = false;
			this.btn_reflash.Click += new System.EventHandler(this.btn_reflash_Click);
			// 
			// lblEtaxCount
			// 
			this.lblEtaxCount.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lblEtaxCount.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.lblEtaxCount.Location = new System.Drawing.Point(100, 44);
			this.lblEtaxCount.Name = "lblEtaxCount";
			this.lblEtaxCount.Size = new System.Drawing.Size(110, 16);
			this.lblEtaxCount.TabIndex = 143;
			this.lblEtaxCount.Text = "0건";
			this.lblEtaxCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEtaxId
			// 
			this.lblEtaxId.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lblEtaxId.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.lblEtaxId.Location = new System.Drawing.Point(72, 24);
			this.lblEtaxId.Name = "lblEtaxId";
			this.lblEtaxId.Size = new System.Drawing.Size(138, 16);
			this.lblEtaxId.TabIndex = 141;
			this.lblEtaxId.Text = "sample_id";
			this.lblEtaxId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label9.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label9.Location = new System.Drawing.Point(8, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 16);
			this.label9.TabIndex = 140;
			this.label9.Text = "충전된 포인트:";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label7.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 16);
			this.label7.TabIndex = 138;
			this.label7.Text = "웹아이디:";
			// 
			// chkOfficeOpen
			// 
			this.chkOfficeOpen.AccessibleDescription = "";
			this.chkOfficeOpen.Checked = true;
			this.chkOfficeOpen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOfficeOpen.Location = new System.Drawing.Point(212, 129);
			this.chkOfficeOpen.Name = "chkOfficeOpen";
			this.chkOfficeOpen.Size = new System.Drawing.Size(116, 24);
			this.chkOfficeOpen.TabIndex = 152;
			this.chkOfficeOpen.Tag = "개봉";
			this.chkOfficeOpen.Text = "개봉(999)";
			this.chkOfficeOpen.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkOfficeNo
			// 
			this.chkOfficeNo.AccessibleDescription = "";
			this.chkOfficeNo.Checked = true;
			this.chkOfficeNo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOfficeNo.Location = new System.Drawing.Point(84, 129);
			this.chkOfficeNo.Name = "chkOfficeNo";
			this.chkOfficeNo.Size = new System.Drawing.Size(116, 24);
			this.chkOfficeNo.TabIndex = 151;
			this.chkOfficeNo.Tag = "미개봉";
			this.chkOfficeNo.Text = "미개봉(999)";
			this.chkOfficeNo.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label6.Location = new System.Drawing.Point(8, 134);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 150;
			this.label6.Text = "거래처상태:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkStateError
			// 
			this.chkStateError.AccessibleDescription = "";
			this.chkStateError.Checked = true;
			this.chkStateError.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkStateError.ForeColor = System.Drawing.Color.Red;
			this.chkStateError.Location = new System.Drawing.Point(440, 105);
			this.chkStateError.Name = "chkStateError";
			this.chkStateError.Size = new System.Drawing.Size(124, 24);
			this.chkStateError.TabIndex = 149;
			this.chkStateError.Tag = "신고오류";
			this.chkStateError.Text = "신고오류(999)";
			this.chkStateError.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkStateSend
			// 
			this.chkStateSend.AccessibleDescription = "";
			this.chkStateSend.Checked = true;
			this.chkStateSend.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkStateSend.Location = new System.Drawing.Point(332, 105);
			this.chkStateSend.Name = "chkStateSend";
			this.chkStateSend.TabIndex = 148;
			this.chkStateSend.Tag = "신고완료";
			this.chkStateSend.Text = "신고완료(999)";
			this.chkStateSend.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkStateProcess
			// 
			this.chkStateProcess.AccessibleDescription = "";
			this.chkStateProcess.Checked = true;
			this.chkStateProcess.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkStateProcess.Location = new System.Drawing.Point(212, 105);
			this.chkStateProcess.Name = "chkStateProcess";
			this.chkStateProcess.Size = new System.Drawing.Size(116, 24);
			this.chkStateProcess.TabIndex = 147;
			this.chkStateProcess.Tag = "신고처리중";
			this.chkStateProcess.Text = "신고처리중(999)";
			this.chkStateProcess.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkStateNo
			// 
			this.chkStateNo.AccessibleDescription = "";
			this.chkStateNo.Checked = true;
			this.chkStateNo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkStateNo.Location = new System.Drawing.Point(84, 105);
			this.chkStateNo.Name = "chkStateNo";
			this.chkStateNo.Size = new System.Drawing.Size(116, 24);
			this.chkStateNo.TabIndex = 146;
			this.chkStateNo.Tag = "미전송";
			this.chkStateNo.Text = "미전송(999)";
			this.chkStateNo.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label5.Location = new System.Drawing.Point(8, 110);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 145;
			this.label5.Text = "전송상태:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkTaxSmall
			// 
			this.chkTaxSmall.AccessibleDescription = "";
			this.chkTaxSmall.Checked = true;
			this.chkTaxSmall.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTaxSmall.Location = new System.Drawing.Point(212, 82);
			this.chkTaxSmall.Name = "chkTaxSmall";
			this.chkTaxSmall.Size = new System.Drawing.Size(116, 24);
			this.chkTaxSmall.TabIndex = 144;
			this.chkTaxSmall.Tag = "영세율";
			this.chkTaxSmall.Text = "영세율(999)";
			this.chkTaxSmall.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkTaxNormal
			// 
			this.chkTaxNormal.AccessibleDescription = "";
			this.chkTaxNormal.Checked = true;
			this.chkTaxNormal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTaxNormal.Location = new System.Drawing.Point(84, 82);
			this.chkTaxNormal.Name = "chkTaxNormal";
			this.chkTaxNormal.Size = new System.Drawing.Size(116, 24);
			this.chkTaxNormal.TabIndex = 143;
			this.chkTaxNormal.Tag = "일반과세";
			this.chkTaxNormal.Text = "일반과세(999)";
			this.chkTaxNormal.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label4.Location = new System.Drawing.Point(8, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 142;
			this.label4.Text = "과세형태:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkTypeZeroRe
			// 
			this.chkTypeZeroRe.AccessibleDescription = "";
			this.chkTypeZeroRe.Checked = true;
			this.chkTypeZeroRe.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTypeZeroRe.Location = new System.Drawing.Point(468, 60);
			this.chkTypeZeroRe.Name = "chkTypeZeroRe";
			this.chkTypeZeroRe.Size = new System.Drawing.Size(124, 24);
			this.chkTypeZeroRe.TabIndex = 141;
			this.chkTypeZeroRe.Tag = "수정계산서";
			this.chkTypeZeroRe.Text = "수정계산서(9999)";
			this.chkTypeZeroRe.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkTypeZero
			// 
			this.chkTypeZero.AccessibleDescription = "";
			this.chkTypeZero.Checked = true;
			this.chkTypeZero.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTypeZero.Location = new System.Drawing.Point(364, 60);
			this.chkTypeZero.Name = "chkTypeZero";
			this.chkTypeZero.Size = new System.Drawing.Size(100, 24);
			this.chkTypeZero.TabIndex = 140;
			this.chkTypeZero.Tag = "계산서";
			this.chkTypeZero.Text = "계산서(9999)";
			this.chkTypeZero.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkTypeNorRe
			// 
			this.chkTypeNorRe.AccessibleDescription = "";
			this.chkTypeNorRe.Checked = true;
			this.chkTypeNorRe.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTypeNorRe.Location = new System.Drawing.Point(212, 60);
			this.chkTypeNorRe.Name = "chkTypeNorRe";
			this.chkTypeNorRe.Size = new System.Drawing.Size(148, 24);
			this.chkTypeNorRe.TabIndex = 139;
			this.chkTypeNorRe.Tag = "수정세금계산서";
			this.chkTypeNorRe.Text = "수정세금계산서(9999)";
			this.chkTypeNorRe.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// chkTypeNor
			// 
			this.chkTypeNor.AccessibleDescription = "";
			this.chkTypeNor.Checked = true;
			this.chkTypeNor.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTypeNor.Location = new System.Drawing.Point(84, 60);
			this.chkTypeNor.Name = "chkTypeNor";
			this.chkTypeNor.Size = new System.Drawing.Size(124, 24);
			this.chkTypeNor.TabIndex = 138;
			this.chkTypeNor.Tag = "세금계산서";
			this.chkTypeNor.Text = "세금계산서(9999)";
			this.chkTypeNor.CheckedChanged += new System.EventHandler(this.chkState_CheckedChanged);
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 137;
			this.label3.Text = "계산서종류:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Button_quick
			// 
			this.Button_quick.Location = new System.Drawing.Point(344, 8);
			this.Button_quick.Name = "Button_quick";
			this.Button_quick.Size = new System.Drawing.Size(124, 23);
			this.Button_quick.TabIndex = 45;
			this.Button_quick.Text = "최근한달검색(F2)";
			this.Button_quick.Click += new System.EventHandler(this.Button_quick_Click);
			// 
			// Button_31
			// 
			this.Button_31.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_31.Location = new System.Drawing.Point(312, 32);
			this.Button_31.Name = "Button_31";
			this.Button_31.Size = new System.Drawing.Size(24, 22);
			this.Button_31.TabIndex = 12;
			this.Button_31.Text = "...";
			this.Button_31.Click += new System.EventHandler(this.Button_31_Click);
			// 
			// Textbox_01
			// 
			this.Textbox_01.Location = new System.Drawing.Point(88, 32);
			this.Textbox_01.Name = "Textbox_01";
			this.Textbox_01.Size = new System.Drawing.Size(220, 21);
			this.Textbox_01.TabIndex = 6;
			this.Textbox_01.Text = "";
			this.Textbox_01.TextChanged += new System.EventHandler(this.Textbox_onum_TextChanged);
			this.Textbox_01.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_01_KeyUp);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.label2.Location = new System.Drawing.Point(16, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "거래처:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Listbox_01
			// 
			this.Listbox_01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_01.ItemHeight = 12;
			this.Listbox_01.Location = new System.Drawing.Point(88, 84);
			this.Listbox_01.Name = "Listbox_01";
			this.Listbox_01.Size = new System.Drawing.Size(218, 74);
			this.Listbox_01.TabIndex = 136;
			this.Listbox_01.Visible = false;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(118, 24);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// Toolbar2
			// 
			this.Toolbar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Toolbar2.AutoSize = false;
			this.Toolbar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton8});
			this.Toolbar2.ButtonSize = new System.Drawing.Size(118, 24);
			this.Toolbar2.Dock = System.Windows.Forms.DockStyle.None;
			this.Toolbar2.DropDownArrows = true;
			this.Toolbar2.ImageList = this.imageList2;
			this.Toolbar2.Location = new System.Drawing.Point(358, 0);
			this.Toolbar2.Name = "Toolbar2";
			this.Toolbar2.ShowToolTips = true;
			this.Toolbar2.Size = new System.Drawing.Size(126, 32);
			this.Toolbar2.TabIndex = 58;
			this.Toolbar2.Visible = false;
			this.Toolbar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar2_ButtonClick);
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 0;
			this.toolBarButton8.ToolTipText = "세금계산서 인쇄";
			// 
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.Color.White;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point(456, 248);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new System.Drawing.Size(256, 52);
			this.Panel_wait.TabIndex = 194;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
			// 
			// Toolbar3
			// 
			this.Toolbar3.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Toolbar3.AutoSize = false;
			this.Toolbar3.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton11,
																						this.toolBarButton9,
																						this.toolBarButton10});
			this.Toolbar3.ButtonSize = new System.Drawing.Size(142, 22);
			this.Toolbar3.Dock = System.Windows.Forms.DockStyle.None;
			this.Toolbar3.DropDownArrows = true;
			this.Toolbar3.ImageList = this.imageList3;
			this.Toolbar3.Location = new System.Drawing.Point(484, 0);
			this.Toolbar3.Name = "Toolbar3";
			this.Toolbar3.ShowToolTips = true;
			this.Toolbar3.Size = new System.Drawing.Size(308, 32);
			this.Toolbar3.TabIndex = 195;
			this.Toolbar3.Visible = false;
			this.Toolbar3.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar3_ButtonClick);
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.ImageIndex = 0;
			this.toolBarButton9.ToolTipText = "국세청전송(전자발행)";
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.ImageIndex = 1;
			this.toolBarButton10.ToolTipText = "전자세금계산서 홈";
			// 
			// imageList3
			// 
			this.imageList3.ImageSize = new System.Drawing.Size(142, 24);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// REGISTER
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(956, 509);
			this.Controls.Add(this.Listbox_01);
			this.Controls.Add(this.Toolbar3);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.Toolbar2);
			this.Controls.Add(this.panelSearch);
			this.Controls.Add(this.Toolbar);
			this.Controls.Add(this.Listview);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "REGISTER";
			this.Text = "REGISTER";
			this.Resize += new System.EventHandler(this.REGISTER_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.REGISTER_Closing);
			this.Load += new System.EventHandler(this.REGISTER_Load);
			this.Move += new System.EventHandler(this.REGISTER_Resize);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.REGISTER_KeyUp);
			this.panelSearch.ResumeLayout(false);
			this.groupEtax.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Recursively gives buttons and labels the system flat style and checks every checkbox.
		/// Buttons with the five listed names and labels whose name starts with 'el' keep their
		/// designer style. An exception, such as one from a label name shorter than two characters,
		/// is logged and ends the walk.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach ( Control child in parent.Controls ) 
				{
					Button button_=child as Button;
					Label label_=child as Label;
					CheckBox checkbox_=child as CheckBox;
					if(button_!=null)
					{
						if(button_.Name!="Button_search_office"&&
							button_.Name!="Button_search_user"&&
							button_.Name!="button2"&&
							button_.Name!="button3"&&
							button_.Name!="button1")
						{
							button_.FlatStyle=FlatStyle.System;
						}
					}else if(label_!=null){
						if(label_.Name.Substring(0,2)!="el")
						{
							label_.FlatStyle=FlatStyle.System;
						}
					}else if(checkbox_!=null){
						checkbox_.Checked=true;
					}
					style(child);
				}
			}catch(Exception e){ exception(e.ToString());}
		}
	
		/// <summary>
		/// Returns the inverse of Dbconn.can_open: a true result there means the user lacks
		/// permission, so a message is shown and false is returned. Any exception also returns
		/// false.
		/// </summary>
		public bool can_open()
		{
			try
			{
				if(Dbconn.can_open(id,group,type))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}catch(Exception E){ exception(E.ToString()); return false;}
			return true;
		}
		/// <summary>
		/// Rebuilds the list columns from the config table for xml_type, which has one row per
		/// possible column with item, width, align and visible. Entry 0 of the View menu is checked
		/// and disabled so the first column cannot be hidden. ni counts only the columns actually
		/// added, so alignment is applied to the column just created and not to the config row
		/// index. Items are cleared too, so the list stays empty until the next fill.
		/// </summary>
		private void Fill_listview()
		{
			int ni=0;
			try
			{
				this.Listview.View=View.Details;
				this.Listview.Columns.Clear(); // 컬럼 초기화
				this.Listview.Items.Clear();
				for(int a=0; a<ds.Tables[xml_type].Rows.Count; a++)
				{
					// True only while the View menu is being built on the first call: at iteration
					// a the menu has a entries, so each config row adds exactly one entry; later
					// calls find equal counts and reuse the entries.
					if (ds.Tables[xml_type].Rows.Count != this.Context_view.MenuItems.Count)
					{
						this.Context_view.MenuItems.Add(ds.Tables[xml_type].Rows[a]["item"].ToString());
						this.Context_view.MenuItems[a].Click+=new EventHandler(showitem_Click);
						if(a==0)
						{
							this.Context_view.MenuItems[0].Checked=true;
							this.Context_view.MenuItems[0].Enabled=false;
						}
					}
					if(ds.Tables[xml_type].Rows[a]["visible"].ToString()=="1")
					{
						Listview.Columns.Add(ds.Tables[xml_type].Rows[a]["item"].ToString(),
							Convert.ToInt32(ds.Tables[xml_type].Rows[a]["width"].ToString()),HorizontalAlignment.Left);
						this.Context_view.MenuItems[a].Checked=true;
						if(ds.Tables[xml_type].Rows[a]["align"].ToString()=="right")
						{
							Listview.Columns[ni].TextAlign=HorizontalAlignment.Right;
						}else if(ds.Tables[xml_type].Rows[a]["align"].ToString()=="center")
						{
							Listview.Columns[ni].TextAlign=HorizontalAlignment.Center;
						}
						ni++;
					}
				}
			}catch(Exception E){ exception(E.ToString());}
		}

		private void set_listview_tax() // 세금계산서 배열
		{
			try
			{
				this.Listview.View=View.Details;
				this.Listview.Clear(); // 컬럼 초기화
				this.Listview.Columns.Add("일련번호",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("발행일",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("공급받는자",150,HorizontalAlignment.Left);
				this.Listview.Columns.Add("공급가액",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("세액",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("합계금액",70,HorizontalAlignment.Right);
			}catch(Exception E){ exception(E.ToString());}
		}
		
		private void set_listview_tax2() // 세금계산서 배열
		{
			try
			{
				this.Listview.View=View.Details;
				this.Listview.Clear(); // 컬럼 초기화
				this.Listview.Columns.Add("일련번호",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("발행일",150,HorizontalAlignment.Left);
				this.Listview.Columns.Add("공급자",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("공급가액",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("세액",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("합계금액",70,HorizontalAlignment.Right);
			}catch(Exception E){ exception(E.ToString());}
		}

		private void set_listview_estimate()
		{
			try
			{
				this.Listview.View=View.Details;
				this.Listview.Clear(); // 컬럼 초기화
				this.Listview.Columns.Add("발행번호",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("발행일",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("거래처명",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("건명",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("합계",100,HorizontalAlignment.Right);
			}catch(Exception E){ exception(E.ToString());}
		}

		private void set_listview_order()
		{
			try
			{
				this.Listview.View=View.Details;
				this.Listview.Clear(); // 컬럼 초기화
				this.Listview.Columns.Add("발행번호",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("발행일",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("거래처명",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("건명",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("합계",100,HorizontalAlignment.Right);
			}catch(Exception E){ exception(E.ToString());}
		}

		private void set_listview_tran()
		{
			try
			{
				this.Listview.View=View.Details;
				this.Listview.Clear(); // 컬럼 초기화
				this.Listview.Columns.Add("발행번호",70,HorizontalAlignment.Right);
				this.Listview.Columns.Add("발행일",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("거래처명",100,HorizontalAlignment.Left);
				this.Listview.Columns.Add("합계",100,HorizontalAlignment.Right);
				this.Listview.Columns.Add("메모",200,HorizontalAlignment.Left);
			}catch(Exception E){ exception(E.ToString());}
		}

		/// <summary>
		/// Every filter checkbox change reapplies all four filter groups to the already loaded
		/// dt_data without querying the database again.
		/// </summary>
		private void chkState_CheckedChanged(object sender, EventArgs e)
		{
			fill_tax(true);
		}

		/// <summary>
		/// Copies the selected rows into a new table with the same schema, so fill_tax can index
		/// rows by their position in the filtered set. An empty selection returns null, which
		/// fill_tax treats as an empty list.
		/// </summary>
		private DataTable ConvertToDataTable(DataRow[] dRows)
		{
			DataTable dt;
			if (dRows.Length > 0)
				dt = dRows[0].Table.Clone();
			else
				return null;

			foreach (DataRow row in dRows)
			{
				DataRow dr = dt.NewRow();
				dr.ItemArray = (object[])row.ItemArray.Clone();
				dt.Rows.Add(dr);
			}

			return dt;
		}

		/// <summary>
		/// Builds a DataTable.Select expression from four checkbox groups (invoice kind, taxation,
		/// send state, recipient state) and renders the matching rows. Checked options within a
		/// group are OR-ed inside one parenthesis and the groups are AND-ed after '1=1'; a group
		/// with nothing checked adds no condition and so filters nothing. Example: only chkTypeNor
		/// and chkTypeZero checked gives '1=1 AND ( tax_option&lt;&gt;3 AND tax_option_sub=0 OR
		/// (tax_option=3 AND tax_option_sub=0) )'.
		/// </summary>
		private void fill_tax(bool IsFillter)
		{
			try
			{
				DataTable dt;
				string filter = "1=1 ";
				string chkTypeFilter = "";
				string chkTaxFilter = "";
				string chkStateFilter = "";
				string chkOfficeFilter = "";

				if (IsFillter)
				{
					// The first option of each group opens the parenthesis itself; each later
					// option opens it with ' AND (' only when no earlier option did, and otherwise
					// adds ' OR '.
					if (chkTypeNor.Checked)
						chkTypeFilter += @" AND ( tax_option<>3 AND tax_option_sub=0 ";
					if (chkTypeNorRe.Checked)
					{
						chkTypeFilter += chkTypeFilter == "" ? " AND (" : " OR ";
						chkTypeFilter += @" (tax_option<>3 AND tax_option_sub=1) ";
					}
					if (chkTypeZero.Checked)
					{
						chkTypeFilter += chkTypeFilter == "" ? " AND (" : " OR ";
						chkTypeFilter += @" (tax_option=3 AND tax_option_sub=0) ";
					}
					if (chkTypeZeroRe.Checked)
					{
						chkTypeFilter += chkTypeFilter == "" ? " AND (" : " OR ";
						chkTypeFilter += @" (tax_option=3 AND tax_option_sub=1) ";
					}
					filter += chkTypeFilter == "" ? "" : chkTypeFilter + ") ";

					if (chkTaxNormal.Checked)
						chkTaxFilter += " AND ( tax_option<>4 ";
					if (chkTaxSmall.Checked)
					{
						chkTaxFilter += chkTaxFilter == "" ? " AND (" : " OR ";
						chkTaxFilter += " tax_option=4 ";
					}
					filter += chkTaxFilter == "" ? "" : chkTaxFilter + ") ";

					if (chkStateNo.Checked)
						chkStateFilter += @" AND ( (issu_seqno is null OR issu_seqno = '') ";
					if (chkStateProcess.Checked)
					{
						chkStateFilter += chkStateFilter == "" ? " AND (" : " OR ";
						chkStateFilter += " stat_code in ('01','02', 06, '07') ";
					}
					if (chkStateSend.Checked)
					{
						chkStateFilter += chkStateFilter == "" ? " AND (" : " OR ";
						chkStateFilter += " stat_code = '00' ";
					}
					if (chkStateError.Checked)
					{
						chkStateFilter += chkStateFilter == "" ? " AND (" : " OR ";
						chkStateFilter += " stat_code in ('03', '04', '05', '88', '99') ";
					}
					filter += chkStateFilter == "" ? "" : chkStateFilter + ") ";

					if (chkOfficeNo.Checked)
						chkOfficeFilter += " AND ( company_state=0 ";
					if (chkOfficeOpen.Checked)
					{
						chkOfficeFilter += chkOfficeFilter == "" ? " AND (" : " OR ";
						chkOfficeFilter += " company_state=1 ";
					}
                    filter += chkOfficeFilter == "" ? "" : chkOfficeFilter + ") ";

					if (filter != "")
						dt = ConvertToDataTable(dt_data.Select(filter));
					else
						dt = dt_data.Copy();
				}else
					dt = dt_data;

				
				Listview.Items.Clear();
				if (null != dt)
				{
					foreach (DataRow dr in dt.Rows) // 세금계산서
					{
						// Column 1 becomes the first cell and column 0, num, goes into Tag;
						// check_tax_valid, sending, deleting, editing, the item-check prompt and
						// REGISTER_Load all find the dt_data row through this Tag.
						MyListViewItem mv = new MyListViewItem(dr[1].ToString());
						mv.Tag = dt.Rows[dt.Rows.IndexOf(dr)][0].ToString();
						// With filtering on, IntDtIndex is the row's position in the filtered
						// copy, not in dt_data.
						mv.IntDtIndex = dt.Rows.IndexOf(dr);
						// Data columns 2 to 11 map to View menu entries 1 to 10, entry 0 being
						// column 1; a column is rendered only when its entry is checked, so the
						// column order of new_tax_load_list must match the config rows.
						for (int b = 2; b < 12; b++)
						{
							if (this.Context_view.MenuItems[b - 1].Checked)
							{
								switch (dt.Columns[b].ColumnName)
								{
									case "stat_code":
										// Turns the service status code into a label; code 02
										// reads as finished for tax_option 3 and as waiting for
										// the tax office otherwise, and an empty or unknown code
										// reads as not yet sent.
										switch (dr["stat_code"].ToString())
										{
											case "01":
												mv.SubItems.Add("접수대기");
												break;
											case "02":
												if (dr["tax_option"].ToString() == "3")	//에스티
													mv.SubItems.Add("발행완료");
												else
													mv.SubItems.Add("국세청전송대기(접수확인)");
												break;
											case "03":
												mv.SubItems.Add("접수거절");
												break;
											case "04":
												mv.SubItems.Add("삭제");
												break;
											case "05":
												mv.SubItems.Add("발행취소(예약발행취소)");
												break;
											case "06":
												mv.SubItems.Add("결재대기");
												break;
											case "07":
												mv.SubItems.Add("국세청처리중");
												break;
											case "08":
												mv.SubItems.Add("역발행등록");
												break;
											case "09":
												mv.SubItems.Add("임시저장");
												break;
											case "99":
												mv.SubItems.Add("국세청오류");
												break;
											case "00":
												mv.SubItems.Add("발행완료");
												break;
											case "66":
												mv.SubItems.Add("예약발행");
												break;
											case "88":
												mv.SubItems.Add("삭제");
												break;
											default:
												mv.SubItems.Add("전송전");
												break;
										}
										break;
									// tax_option 3 selects the 계산서 labels and any other option the
									// 세금계산서 labels; tax_option_sub 1 picks the amended (수정) form
									// of either.
									case "tax_option":
										if (dr["tax_option"].ToString() == "3")//에스티
										{
											if (dr["tax_option_sub"].ToString() == "1")
												mv.SubItems.Add("수정계산서");
											else
												mv.SubItems.Add("계산서");
										}
										else
										{
											if (dr["tax_option_sub"].ToString() == "1")
												mv.SubItems.Add("수정세금계산서");
											else
												mv.SubItems.Add("세금계산서");
										}
										break;
									case "sbill":
										if (dr[b].ToString() == "0")
											mv.SubItems.Add("전송전");
										else
											mv.SubItems.Add("전송완료");
										break;
									case "company_state":
										if (dr[b].ToString() == "0")
											mv.SubItems.Add("미개봉");
										else
											mv.SubItems.Add("개봉완료");
										break;
									// Only the first 10 characters of pdate's text are shown.
									case "pdate":
										mv.SubItems.Add(dr[b].ToString().Substring(0, 10));
										break;
									default:
										// Columns 5 to 9 are amounts, shown rounded with thousands
										// separators by com_clong, so 1234567.5 becomes 1,234,568.
										if (b > 4 && b < 10)
											mv.SubItems.Add(com_clong(dr[b].ToString(), true));
										else
											mv.SubItems.Add(dr[b].ToString());
										break;
								}
							}
						}
						Listview.Items.Add(mv);
					}
				}
			}catch(Exception E){ exception(E.ToString());}
		}
		
		#region :: 견적서
		/// <summary>
		/// Renders quotes: column 0 is the first cell, each later column is shown when the View
		/// entry with the same index is checked, and column 4, the total, is formatted by
		/// com_clong. Tag holds the row index as text, while delete and edit read the first cell,
		/// the document number, instead.
		/// </summary>
		private void fill_estimate()
		{
			try
			{
				if(dt_data!=null) // 자료 검색 및 입력
				{
					Listview.Items.Clear();
					for(int a=0; a<dt_data.Rows.Count;a++)
					{
						MyListViewItem mylist=new MyListViewItem(dt_data.Rows[a][0].ToString());
						mylist.Tag=a.ToString();
						for(int b=1; b<dt_data.Columns.Count;b++)
						{
							if(this.Context_view.MenuItems[b].Checked)
							{
								if(b==4)
								{
									mylist.SubItems.Add(com_clong(dt_data.Rows[a][b].ToString(),true));
								}else{
									mylist.SubItems.Add(dt_data.Rows[a][b].ToString());
								}
							}
						}
						Listview.Items.Add(mylist);
					}
				}
			}catch(Exception E){ exception(E.ToString());}
		}
		#endregion

		#region :: 발주서
		/// <summary>
		/// Renders purchase orders with the same column mapping and total formatting as
		/// fill_estimate.
		/// </summary>
		private void fill_order()
		{
			try
			{
				if(dt_data!=null) // 자료 검색 및 입력
				{
					Listview.Items.Clear();
					for(int a=0; a<dt_data.Rows.Count;a++)
					{
						MyListViewItem mylist=new MyListViewItem(dt_data.Rows[a][0].ToString());
						mylist.Tag=a.ToString();
						for(int b=1; b<dt_data.Columns.Count;b++)
						{
							if(this.Context_view.MenuItems[b].Checked)
							{
								if(b==4)
								{
									mylist.SubItems.Add(com_clong(dt_data.Rows[a][b].ToString(),true));
								}else{
									mylist.SubItems.Add(dt_data.Rows[a][b].ToString());
								}
							}
						}
						Listview.Items.Add(mylist);
					}
				}
			}catch(Exception E){ exception(E.ToString());}
		}
		#endregion

		#region :: 거래명세서 발행
		/// <summary>
		/// Renders transaction statements: after column 0 only columns 1 to 3 are considered. Tag
		/// is first the row index and is then replaced with 'column6,column7'; delete and edit
		/// split it on the comma and pass the second part to tran_del and to INPUTTAX.
		/// </summary>
		private void fill_tran()
		{
			try
			{
				if(dt_data!=null) // 자료 검색 및 입력
				{
					Listview.Items.Clear();
					for(int a=0; a<dt_data.Rows.Count;a++)
					{
						MyListViewItem mylist=new MyListViewItem(dt_data.Rows[a][0].ToString());
						mylist.Tag=a.ToString();
						for(int b=1; b<4;b++)
						{
							if(this.Context_view.MenuItems[b].Checked)
							{
								if(b==4)
								{
									mylist.SubItems.Add(com_clong(dt_data.Rows[a][b].ToString(),true));
								}else{
									mylist.SubItems.Add(dt_data.Rows[a][b].ToString());
								}
							}
						}
						mylist.Tag=dt_data.Rows[a][6].ToString()+","+dt_data.Rows[a][7].ToString();
						Listview.Items.Add(mylist);
					}
				}
			}catch(Exception E){ exception(E.ToString());}
		}
		#endregion


		#region :: 미발행 매출리스트
		/// <summary>
		/// Renders the unpublished-sales summary: column 1 is the first cell, column 0 goes into
		/// Tag and is later passed to FORMTAX.setting_notpublish, and columns from 2 map to View
		/// entries b-1.
		/// </summary>
		private void fill_notpublish()
		{
			try
			{
				if(dt_data!=null) // 자료 검색 및 입력
				{
					Listview.Items.Clear();
					for(int a=0; a<dt_data.Rows.Count;a++)
					{
						MyListViewItem mylist=new MyListViewItem(dt_data.Rows[a][1].ToString());
						mylist.Tag=dt_data.Rows[a][0].ToString();
						mylist.IntDtIndex=a;
						for(int b=2; b<dt_data.Columns.Count;b++)
						{
							if(this.Context_view.MenuItems[b-1].Checked)
							{
								// 상호, 대표자, 사업자번호 뒤의 열(건수, 공급가액, 세액, 합계)만 금액으로 쓴다.
								if(b>4){
									mylist.SubItems.Add(com_clong(dt_data.Rows[a][b].ToString(),true));
								}else{
									mylist.SubItems.Add(dt_data.Rows[a][b].ToString());
								}
							}
						}
						Listview.Items.Add(mylist);
					}
				}
			}catch(Exception E){ exception(E.ToString());}
		}
		#endregion

		/// <summary>
		/// Fetches service-side status for the date range (yyyyMMdd) and direction ('1' when type
		/// starts with 매출, else '2') and merges it into dt_data by matching non-empty ISSU_ID.
		/// Error text 'message(code)' goes into err_msg when the code is neither empty nor
		/// '000000', and that change stays in dt_data only. When the status differs, or the
		/// recipient has viewed an invoice still marked unopened, the row is updated and written
		/// through new_tax_state_update, and the scan for that service row stops.
		/// </summary>
		private void check_tax_state()
		{
			System.Data.DataTable dtTax=Dbbill.FillTaxState(Datetime_start.Value.ToString("yyyyMMdd"),Datetime_end.Value.ToString("yyyyMMdd"),type.Substring(0,2)=="매출"?"1":"2");
			foreach (DataRow tempRow in dtTax.Rows) 
			{
				foreach (DataRow dr in dt_data.Rows ) 
				{
					if(dr["ISSU_ID"].ToString()!="" && dr["ISSU_ID"].ToString()==tempRow["ISSU_ID"].ToString())
					{
						if(tempRow["ERR_CD"].ToString()!="" && tempRow["ERR_CD"].ToString()!="000000")	//오류메세지 존재
						{
							dr["err_msg"]=tempRow["ERR_MSG"]+"("+tempRow["ERR_CD"]+")";
						}
						if(dr["stat_code"].ToString()!=tempRow["STAT_CODE"].ToString() || (tempRow["RCV_VIEW_YN"].ToString()=="Y" &&  dr["company_state"].ToString()=="0" )) 
						{
							// An empty service status keeps the local code, but the update call
							// still runs so the viewed flag is stored.
							if(tempRow["STAT_CODE"].ToString()!="")
								dr["stat_code"]=tempRow["STAT_CODE"];
							Dbconn.new_tax_state_update(dr["issu_seqno"].ToString(),dr["stat_code"].ToString(),tempRow["RCV_VIEW_YN"].ToString());
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads dt_data for the current type from the picker dates as yyyy-MM-dd and the chosen
		/// partner; transaction statements filter by the typed partner text instead of o_num. For
		/// tax types it then merges service status and rewrites each filter checkbox as its Tag
		/// plus a count over the whole loaded set, such as '미전송(12)', so the counts do not change
		/// when filters are toggled.
		/// </summary>
		private void xml_load()
		{
			try
			{
				if (type == "매출세금계산서")
				{
					this.dt_data=Dbconn.new_tax_load_list(Datetime_start.Value.ToString("u").Substring(0,10),Datetime_end.Value.ToString("u").Substring(0,10),"매출",o_num);
				}
				else if (type == "매입세금계산서")
				{
					this.dt_data=Dbconn.new_tax_load_list(Datetime_start.Value.ToString("u").Substring(0,10),Datetime_end.Value.ToString("u").Substring(0,10),"매입",o_num);
				}

				if (type == "매출세금계산서" || type == "매입세금계산서")
				{
					this.check_tax_state();
					chkTypeNor.Text=chkTypeNor.Tag+"("+Dbconn.com_clong(dt_data.Select("tax_option<>3 AND tax_option_sub=0").Length.ToString(),true)+")";
					chkTypeNorRe.Text=chkTypeNorRe.Tag+"("+Dbconn.com_clong(dt_data.Select("tax_option<>3 AND tax_option_sub=1").Length.ToString(),true)+")";
					chkTypeZero.Text=chkTypeZero.Tag+"("+Dbconn.com_clong(dt_data.Select("tax_option=3 AND tax_option_sub=0").Length.ToString(),true)+")";
					chkTypeZeroRe.Text=chkTypeZeroRe.Tag+"("+Dbconn.com_clong(dt_data.Select("tax_option=3 AND tax_option_sub=1").Length.ToString(),true)+")";
					chkTaxNormal.Text=chkTaxNormal.Tag+"("+Dbconn.com_clong(dt_data.Select("tax_option<>4").Length.ToString(),true)+")";
					chkTaxSmall.Text=chkTaxSmall.Tag+"("+Dbconn.com_clong(dt_data.Select("tax_option=4").Length.ToString(),true)+")";
					chkStateNo.Text=chkStateNo.Tag+"("+Dbconn.com_clong(dt_data.Select("issu_seqno is null").Length.ToString(),true)+")";
					chkStateProcess.Text=chkStateProcess.Tag+"("+Dbconn.com_clong(dt_data.Select("stat_code in ('01','02', 06, '07')").Length.ToString(),true)+")";
					chkStateSend.Text=chkStateSend.Tag+"("+Dbconn.com_clong(dt_data.Select("stat_code='00'").Length.ToString(),true)+")";
					chkStateError.Text=chkStateError.Tag+"("+Dbconn.com_clong(dt_data.Select("stat_code in ('03', '04', '05', '88', '99')").Length.ToString(),true)+")";
					chkOfficeNo.Text=chkOfficeNo.Tag+"("+Dbconn.com_clong(dt_data.Select("company_state=0").Length.ToString(),true)+")";
					chkOfficeOpen.Text=chkOfficeOpen.Tag+"("+Dbconn.com_clong(dt_data.Select("company_state=1").Length.ToString(),true)+")";
				}else if(type=="거래명세표관리")  // 거래명세표관리
				{
					
					this.dt_data=Dbconn.tran_load_list(Datetime_start.Value.ToString("u").Substring(0,10),
						Datetime_end.Value.ToString("u").Substring(0,10),this.Textbox_01.Text);

				}else if(type=="견적서관리") // 견적서관리
				{
					
					// Quotes and orders share ord_load_list; the third argument, 1 or 2, selects
					// which.
					this.dt_data=Dbconn.ord_load_list(Datetime_start.Value.ToString("u").Substring(0,10),
						Datetime_end.Value.ToString("u").Substring(0,10),1,o_num);

				}else if(type=="발주서관리") // 발주서관리
				{
					
					this.dt_data=Dbconn.ord_load_list(Datetime_start.Value.ToString("u").Substring(0,10),
					    Datetime_end.Value.ToString("u").Substring(0,10),2,o_num);

				}else if(type=="미발행 매출리스트")
				{
					this.dt_data=Dbconn.new_tax_notpublish_list(Datetime_start.Value.ToString("u").Substring(0,10),
						Datetime_end.Value.ToString("u").Substring(0,10),o_num);
				}
			}catch(Exception E){ exception(E.ToString());}
		}

		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			fill_data();
		}

		/// <summary>
		/// Single entry point for searching: show_wait shows the panel and sets Main.running, the
		/// data is loaded and rendered for the type, then the panel is hidden and Main.running
		/// cleared even when loading failed, because errors are caught and logged inside.
		/// </summary>
		public void fill_data()
		{
			try
			{
				show_wait();
				xml_load();
				if (type == "매출세금계산서")
				{
					this.fill_tax(true);
				}

				if (type == "매입세금계산서") 
				{
					this.fill_tax(true);
				}else if(type=="견적서관리"){
					this.fill_estimate();
				}else if(type=="발주서관리"){
					this.fill_order();
				}else if(type=="거래명세표관리"){
					this.fill_tran();
				}else if(type == "미발행 매출리스트"){
					this.fill_notpublish();
				}
			}catch(Exception E){ exception(E.ToString());}


			Panel_wait.Visible=false;
			Main.running=false;
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Prints or previews the selected tax invoice and does nothing without a selection. The
		/// item's Tag is the invoice number used to load the record and the member data. It fills
		/// 'other' with year, month and day cut from pdate, and the one-row table from Make_datas
		/// with totals and four detail lines. The layout is '세금계산서', except for tax_option 3, which
		/// uses layout 3 or 2 according to tax_form.
		/// </summary>
		private void new_print_fill()
		{

			if(Listview.SelectedIndices.Count==0) return ;
			try
			{
				using(Print_tax print_tax=new Print_tax(Main))
				{
					show_wait();
					DataSet printds=new DataSet("print");
					
					// 필드설정
					DataTable table1=new DataTable("other");
					DataTable table2=new DataTable("datas");
					DataTable table3=new DataTable("checklist");
					DataTable table_u=new DataTable("users");
					DataTable table_u2=new DataTable("users2");
					DataTable table_d=new DataTable("datas1");
		
					//자료검색
					DataTable df=Dbconn.Db_tax_load(System.Convert.ToInt32(Listview.Items[Listview.SelectedIndices[0]].Tag.ToString()));
					DataRow row=df.Rows[0];

					//로그인자료
					table_u=Dbconn.Crystal_member_new(System.Convert.ToInt32(Listview.Items[Listview.SelectedIndices[0]].Tag.ToString()));
				
					//등록일
					table1.Columns.Add("year");
					table1.Columns.Add("month");
					table1.Columns.Add("day");
					table1.Columns.Add("tran_number");
					DataRow first_row=table1.NewRow();
					
					//날자자료
					row["pdate"]=Convert.ToDateTime(row["pdate"].ToString()).ToString("u").Substring(0,10);

					first_row["year"]=row["pdate"].ToString().Substring(0,4);
					first_row["month"]=row["pdate"].ToString().Substring(5,2);
					first_row["day"]=row["pdate"].ToString().Substring(8,2);
					first_row["tran_number"]=row["tax_number"].ToString();
					table1.Rows.Add(first_row);
					
					//거래명세표 전공급가 등	
					table_d=Dbconn.Make_datas();
					table_d.Rows[0]["sum_supply"]=row["supply_price"];
					// Supply total is copied unformatted, tax is rounded up without separators by
					// Mathup, and the grand total is rounded with separators.
					table_d.Rows[0]["sum_tex"]=com_clong(row["tax_price"].ToString(),false);
					table_d.Rows[0]["tex_total"]=com_clong(row["total_price"].ToString(),true);
					
					// pay_type '1' prints as 영수, any other value as 청구.
					if(row["pay_type"].ToString()=="1") 
					{
						table_d.Rows[0]["etc"]="영수";
					}else{
						table_d.Rows[0]["etc"]="청구";
					}
					
					//세금계산서 상세 내역 
					table_d.Rows[0]["memos"]=row["memos"];
					
					table_d.Rows[0]["month_0"]=row["month_0"];
					table_d.Rows[0]["day_0"]=row["day_0"];
					table_d.Rows[0]["product_0"]=row["product_0"];
					table_d.Rows[0]["unit_0"]=com(row["unit_0"].ToString(),true,"unit");
					table_d.Rows[0]["price_0"]=com(row["price_0"].ToString(),true,"price");
					table_d.Rows[0]["supply_0"]=com_clong(row["supply_0"].ToString(),true);
					table_d.Rows[0]["tax_0"]=com_clong(row["tax_0"].ToString(),true);
					
					table_d.Rows[0]["month_1"]=row["month_1"];
					table_d.Rows[0]["day_1"]=row["day_1"];
					table_d.Rows[0]["product_1"]=row["product_1"];
					table_d.Rows[0]["unit_1"]=com(row["unit_1"].ToString(),true,"unit");
					table_d.Rows[0]["price_1"]=com(row["price_1"].ToString(),true,"price");	
					table_d.Rows[0]["supply_1"]=com_clong(row["supply_1"].ToString(),true);
					table_d.Rows[0]["tax_1"]=com_clong(row["tax_1"].ToString(),true);
					
					table_d.Rows[0]["month_2"]=row["month_2"];
					table_d.Rows[0]["day_2"]=row["day_2"];
					table_d.Rows[0]["product_2"]=row["product_2"];
					table_d.Rows[0]["unit_2"]=com(row["unit_2"].ToString(),true,"unit");
					table_d.Rows[0]["price_2"]=com(row["price_2"].ToString(),true,"price");	
					table_d.Rows[0]["supply_2"]=com_clong(row["supply_2"].ToString(),true);
					table_d.Rows[0]["tax_2"]=com_clong(row["tax_2"].ToString(),true);

					table_d.Rows[0]["month_3"]=row["month_3"];
					table_d.Rows[0]["day_3"]=row["day_3"];
					table_d.Rows[0]["product_3"]=row["product_3"];
					table_d.Rows[0]["unit_3"]=com(row["unit_3"].ToString(),true,"unit");
					table_d.Rows[0]["price_3"]=com(row["price_3"].ToString(),true,"price");	
					table_d.Rows[0]["supply_3"]=com_clong(row["supply_3"].ToString(),true);
					table_d.Rows[0]["tax_3"]=com_clong(row["tax_3"].ToString(),true);
	
					// Four tables go into the print DataSet, with 'checklist' added empty.
					printds.Tables.Add(table1);
					printds.Tables.Add(table3);
					printds.Tables.Add(table_u);
					printds.Tables.Add(table_d);
					
					if (row["tax_option"].ToString() == "3")	//에스티
					{
						if(tax_form)
							print_tax.setting_basic("세금계산서3",printds);
						else
							print_tax.setting_basic("세금계산서2",printds);
					}
					else
						print_tax.setting_basic("세금계산서",printds);

					print_tax.ShowDialog();
					printds=null;
				}
			}catch(Exception E){ exception(E.ToString());}
			Main.running=false;
			Panel_wait.Visible=false;
		}

		/// <summary>
		/// Prints the current list for the non-tax types through Print_allist. It builds 'header'
		/// (captions h1 to h19, first seven filled), 'final' (each dt_data row copied as text into
		/// header1 to header19), 'final2' (type in the first field, today's date in the seventh)
		/// and 'users' (check1 to check5 from probe.xml). dt_data may have at most 19 columns; a
		/// wider table throws and the print is abandoned with a logged error. probe.xml is read
		/// again here, so changed preview and decimal settings apply without reopening the form.
		/// </summary>
		private void print_fill()
		{
			show_wait();
			try
			{
				//임시변수
				DataSet datas;

				// 필드설정
				DataTable table_d1=new DataTable("datas2");
				table_d1=dt_data;
				DataSet dss=new DataSet();
				datas=new DataSet();
				DataTable table1=new DataTable("header");
				for(int a=1;a<20;a++)
					table1.Columns.Add("h"+a);

				DataRow firstrow=table1.NewRow();
				firstrow[0]="발행일";
				firstrow[1]="전표번호";
				firstrow[2]="거래처명";
				firstrow[3]="담당사원";
				firstrow[4]="공급가액";
				firstrow[5]="세액";
				firstrow[6]="합계";

				table1.Rows.Add(firstrow);

				DataTable table3=new DataTable("final2");
				table3.Columns.Add("first");
				table3.Columns.Add("second");
				table3.Columns.Add("third");
				table3.Columns.Add("fourth");
				table3.Columns.Add("fiveth");
				table3.Columns.Add("sixth");
				table3.Columns.Add("seven");
				table3.Columns.Add("eight");
				table3.Columns.Add("nine");
				firstrow=table3.NewRow();
				firstrow[0]=type;
				firstrow[6]=System.DateTime.Now.ToString("u").Substring(0,10);
				table3.Rows.Add(firstrow);

				DataTable table_u=new DataTable("users");
				table_u.Columns.Add("check1");
				table_u.Columns.Add("check2");
				table_u.Columns.Add("check3");
				table_u.Columns.Add("check4");
				table_u.Columns.Add("check5");
				firstrow=table_u.NewRow();

				XmlTextReader reader = new XmlTextReader(Application.StartupPath.ToString()+"\\probe.xml");
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)   
					{      
						if(reader.Name=="first")
						{
							reader.Read();
							firstrow["check1"]=reader.Value;
						}else if(reader.Name=="second"){
							reader.Read();
							firstrow["check2"]=reader.Value;
						}else if(reader.Name=="third"){
							reader.Read();
							firstrow["check3"]=reader.Value;
						}else if(reader.Name=="force"){
							reader.Read();
							firstrow["check4"]=reader.Value;
						}else if(reader.Name=="fifth"){
							reader.Read();
							firstrow["check5"]=reader.Value;
						}else if(reader.Name=="preview")
						{
							reader.Read();
							preview=Convert.ToBoolean(reader.Value);
						}else if(reader.Name=="dot_unit")
						{
							reader.Read();
							if(reader.Value.ToString().Trim()!="")
							{
								u_num=Convert.ToInt32(reader.Value.ToString());
							}
						}else if(reader.Name=="dot_price")
						{
							reader.Read();
							if(reader.Value.ToString().Trim()!="")
							{
								p_num=Convert.ToInt32(reader.Value.ToString());
							}
						}else if(reader.Name=="dot_process_unit")
						{
							reader.Read();
							if(reader.Value.ToString().Trim()!="")
							{
								u_pro=Convert.ToInt32(reader.Value.ToString());
							}
						}else if(reader.Name=="dot_process_price")
						{
							reader.Read();
							if(reader.Value.ToString().Trim()!="")
							{
								p_pro=Convert.ToInt32(reader.Value.ToString());
							}
						}
					}
				}
				table_u.Rows.Add(firstrow);
				reader.Close();

				// 첫번째 테이블 설정 및 row 설정
				DataTable table2=new DataTable("final");
				for(int a=1;a<20;a++)
					table2.Columns.Add("header"+a);

				//최종
				dss.Tables.Add(table1);
				dss.Tables.Add(table2);
				dss.Tables.Add(table3);
				dss.Tables.Add(table_u);

	
				for(int a=0; a<table_d1.Rows.Count; a++)
				{
					DataRow af=table2.NewRow();
					for(int b=0; b<table_d1.Columns.Count; b++)
					{
						af[b]=table_d1.Rows[a][b].ToString();
					}
					table2.Rows.Add(af);
				}

				Print_allist print_all=new Print_allist();
				try{
					print_all.setting_basic(type,dss);
					// The preview flag from probe.xml chooses between showing the dialog and
					// printing directly; print_all is disposed in both cases.
					if(preview)
						print_all.ShowDialog();
					else
						print_all.print(false);
				}
				finally{if(print_all!=null) print_all.Dispose();}
				
			}catch(Exception ex){exception(ex.ToString());}
			Main.running=false;
			Panel_wait.Visible=false;
		}

		/// <summary>
		/// Form-level shortcuts; KeyPreview is on, so they fire whichever control has focus. With
		/// Ctrl: P prints (the selected invoice for tax types), F searches, E exports, and P and E
		/// do nothing on the unpublished-sales list. Without Ctrl or Alt: Esc closes, F1 opens
		/// help, F2 searches the last month, and F5 to F9 ask Main to open other entry forms.
		/// </summary>
		private void REGISTER_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control)
			{
				if(e.KeyCode==Keys.P && type!="미발행 매출리스트")
				{
					if(type=="매출세금계산서"||type=="매입세금계산서")
                    {
						new_print_fill();
					}else{
						print_fill(); // 인쇄하기
					}
				}
				if(e.KeyCode==Keys.F)
				{
					Button_ok_Click(sender,e);
				}
				if(e.KeyCode==Keys.E && type!="미발행 매출리스트")
				{
					excel_out();
				}
			}else if (!e.Alt)
			{
				if (e.KeyCode == Keys.Escape)
				{
					this.Close();
				}
				if (e.KeyCode == Keys.F1)
				{
					menuItem1_Click(sender, new EventArgs());
				}
				if(e.KeyCode==Keys.F5)
				{
					Main.Menu_click("매출전표");
				}
				if(e.KeyCode==Keys.F6)
				{
					Main.Menu_click("매입전표");
				}
				if(e.KeyCode==Keys.F7)
				{
					Main.Menu_click("지급전표");
				}
				if(e.KeyCode==Keys.F8)
				{
					Main.Menu_click("수금전표");
				}
				if(e.KeyCode==Keys.F9)
				{
					Main.Menu_click("입출금전표");
				}
				if (e.KeyCode == Keys.F2)
				{
					Button_quick_Click(sender, new EventArgs());
				}
			}
		}

		// 엔터 키로 검색
		private void Datetime_start_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter moves focus from the start picker to the end picker, and Datetime_end_KeyPress
			// moves it on to the search button, so repeated Enter presses end in a search.
			if(e.KeyChar=='\r')
			{
				this.Datetime_end.Focus();
				return;
			}
		}
		private void Datetime_end_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Button_ok.Focus();
				return;
			}
		}

		// 폼의 크기 저장
		private void REGISTER_Resize(object sender, System.EventArgs e)
		{
			// Wired to both Resize and Move. Bounds are recorded only in Normal state, so
			// maximizing or minimizing does not overwrite the values save_form stores.
			try
			{
				if(this.WindowState==FormWindowState.Normal)
				{
					this.width=this.Width;
					this.height=this.Height;
					this.top=this.Top;
					this.left=this.Left;
					return;
				}
			}catch(Exception ex){exception(ex.ToString());}
		}

		// 엑셀로 저장
		private void excel_out()
		{
			// Exports what the ListView shows (visible columns and current filtered items), not
			// dt_data. An existing file is deleted first; if that fails it is reported as in use
			// and the export stops. Right-aligned columns are passed to Add_column1 with '1',
			// other columns with an empty flag, then Make_column runs before any Add_data call.
			try{
				string filename="";
				SaveFileDialog dlg=new SaveFileDialog();
				dlg.OverwritePrompt=true;
				dlg.Filter="Excel files (*.xls)|*.xls|All files (*.*)|*.*";

				if(dlg.ShowDialog(this)==DialogResult.OK)
				{

					filename=dlg.FileName;
					try{
						if(File.Exists(filename))
						{
							File.Delete(filename);
						}
					}catch{MessageBox.Show("현재 저장할 엑셀파일이 사용중입니다."); return;}
					
					DBCONN_EXCEL excel=new DBCONN_EXCEL();
					string tt="";
					try
					{
						// 엑셀 오픈
						if(excel.Connect(filename))
						{
							// 1) 필드명 입력준비
							for(int a=0; a<Listview.Columns.Count; a++)
							{
								tt="";
								if(Listview.Columns[a].TextAlign==HorizontalAlignment.Right)
								{
									tt="1";
								}
								excel.Add_column1(Listview.Columns[a].Text,tt);
							}

							// 2) 필드생성
							excel.Make_column();

							// 3) 필드명이 입력되면 이것을 기준으로 rows 생성
							for(int a=0; a<Listview.Items.Count; a++)
							{
								excel.Add_data(Listview.Items[a]);
							}

							// 4) 엑셀 닫기
							excel.Close();
						
						}else{
							return;
						}

						MessageBox.Show("저장되었습니다."+"\n"+"위치:"+filename);
					 }catch(Exception ex){exception(ex.ToString());}
				}
			}catch(Exception ex){exception(ex.ToString());}
		}

		// 엑셀 출력
		private void button1_Click(object sender, System.EventArgs e)
		{
			excel_out();
		}

		private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar2 has a single button, ImageIndex 0, which prints the selected tax invoice.
			if(e.Button.ImageIndex==0)
			{
				new_print_fill();
			}
		}
        
		/// <summary>
		/// Validates every checked invoice before sending; for the first check that fails it lists
		/// all offending invoices in one message and returns false. Order: PC date equals server
		/// date, issue month is this or last month (last month needs confirmation), tax presence
		/// matches the kind, supply and tax signs agree, total equals supply plus tax, then
		/// per-invoice data from getRegisterValidList: names and representatives filled, supplier
		/// and recipient differ, a valid business or resident number, and detail lines summing to
		/// the totals.
		/// </summary>
		private bool check_tax_valid()	//전송시 유효성 검증
		{
			string strMsg = "";
			#region :: 체크항목 조회
			string filter = "";
			// Tags hold num values, joined into 'num in (a,b,c)'; the only caller requires at
			// least one checked item, since an empty list would make Select throw and return
			// false.
			foreach (MyListViewItem mItem in this.Listview.CheckedItems)
			{
				if (filter == "")
					filter += mItem.Tag.ToString();
				else
					filter += "," + mItem.Tag.ToString();
			}
			DataRow[] drTax;
			DataTable dtTax1;
			try
			{
				drTax = dt_data.Select(string.Format("num in ({0})", filter));
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
				return false;
			}
			if (null == drTax) return false;
			#endregion

			#region :: 발행일자 예약일자등록 금지
			// The PC date is compared with the date Dbbill reports in the same yyyy-MM-dd form;
			// any mismatch blocks sending.
			if(DateTime.Now.ToString("yyyy-MM-dd") != Dbbill.getNowDate())
			{
				MessageBox.Show(string.Format("PC의 날짜가 잘못 설정되어 있습니다. \nPC의 날짜를 정확히 설정하신뒤 다시 시도해주십시요.\n현재 PC설정일자 : {0}", DateTime.Now.ToString("yyyy-MM-dd")), "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}			
			#endregion

			#region :: 발행일자 직전월 전에 것 발행할수 없음 + 전월에 발행일자는 익월 10일까지만 가능
			strMsg = "";
			foreach (DataRow dr in drTax)	
			{
				// Issue months are compared as yyyy-MM text against this month and last month; any
				// other month is rejected outright.
				if (Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM") != DateTime.Now.ToString("yyyy-MM") 
					&& Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM") != DateTime.Now.AddMonths(-1).ToString("yyyy-MM"))//직전월 이전
				{
					strMsg += string.Format("발행번호 : {0}, 발행일자 : {1}, 거래처명 : {2}\n", dr["tax_number"].ToString(), Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM-dd"), dr["onames"].ToString());
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("직전월 이전 세금계산서는 전송할수 없습니다. 전자세금계산서는 해당월 또는 전월데이터(해당월 10일 이전 전송시)만 전송 가능합니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			strMsg = "";
			foreach (DataRow dr in drTax)	
			{
				if (Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM") != DateTime.Now.ToString("yyyy-MM") 
					&& Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM") == DateTime.Now.AddMonths(-1).ToString("yyyy-MM")) //전월
				{
					strMsg += string.Format("발행번호 : {0}, 발행일자 : {1}, 거래처명 : {2}\n", dr["tax_number"].ToString(), Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM-dd"), dr["onames"].ToString());
				}
			}
			// Last-month invoices only produce a warning; answering No cancels the whole send.
			if (strMsg != "")
			if (System.Windows.Forms.MessageBox.Show("전월 세금계산서는 익월 10일 이전 전송시(10일이 휴일인경우 휴일이 아닌 익일까지)만 전송 가능합니다. 전송하시겠습니까?\n" + strMsg, "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
			{ 
				return false; 
			}
			#endregion

			#region :: 세액유무 검증
			strMsg = "";
			foreach (DataRow dr in drTax)	//영세율
			{
				// tax_option '1' with zero tax is rejected here, and below tax_option '3' with any
				// non-zero tax; ConvertInt64 parses the text amounts.
				if (dr["tax_option"].ToString() == "1" && Dbconn.ConvertInt64(dr["tax_price"].ToString()) == 0)	//에스티
				{
					strMsg += string.Format("발행번호 : {0}, 발행일자 : {1}, 거래처명 : {2}\n", dr["tax_number"].ToString(), Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM-dd"), dr["onames"].ToString());
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("세금계산서이면서 세액이 0 인경우 에는 발송할 수 없습니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			strMsg = "";
			foreach (DataRow dr in drTax)	//계산서
			{
				if (dr["tax_option"].ToString() == "3" && Dbconn.ConvertInt64(dr["tax_price"].ToString()) != 0)	//에스티
				{
					strMsg += string.Format("발행번호 : {0}, 발행일자 : {1}, 거래처명 : {2}\n", dr["tax_number"].ToString(), Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM-dd"), dr["onames"].ToString());
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("계산서이면서 세액이 0 이 아닌경우 에는 발송할 수 없습니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			#endregion
			#region :: 부호검증
			strMsg = "";
			foreach (DataRow dr in drTax)	//부호검증(지부체크)
			{
				// Options 3 and 4 skip the sign check. Otherwise, when either amount starts with
				// '-', both must start with the same character: supply -1000 with tax -100 passes,
				// while supply -1000 with tax 100 or 0 is listed.
				if (dr["tax_option"].ToString() != "3" && dr["tax_option"].ToString() != "4")	//에스티 영세율만 제외
				{
					if (dr["supply_price"].ToString().Substring(0, 1) == "-"
						|| dr["tax_price"].ToString().Substring(0, 1) == "-")	//세금계산서인 경우에만 부호확인 필요
					{
						if (dr["supply_price"].ToString().Substring(0, 1) != dr["tax_price"].ToString().Substring(0, 1))
						{
							strMsg += string.Format("발행번호 : {0}, 발행일자 : {1}, 거래처명 : {2}, 공급가액 : {3}, 세액 : {4}\n", 
											dr["tax_number"].ToString(), Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM-dd"),
											dr["onames"].ToString(), Dbconn.com_clong(dr["supply_price"].ToString(), true), Dbconn.com_clong(dr["tax_price"].ToString(), true));
						}
					}
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("공급액과 세액의 부호가 다를수 없습니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			#endregion
			#region :: 합계금액 검증
			strMsg = "";
			foreach (DataRow dr in drTax)	//합계묶음 잘못된 금액
			{
				// Example: supply 10000, tax 1000 and total 11000 pass; a total of 11001 is
				// listed.
				if (Dbconn.ConvertInt64(dr["total_price"].ToString()) != 
					Dbconn.ConvertInt64(dr["supply_price"].ToString()) + Dbconn.ConvertInt64(dr["tax_price"].ToString()))
				{
					strMsg += string.Format("발행번호 : {0}, 발행일자 : {1}, 거래처명 : {2}\n",
							dr["tax_number"].ToString(), Convert.ToDateTime(dr["pdate"]).ToString("yyyy-MM-dd"), dr["onames"].ToString());
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("공급가액과 세액의 합이 총금액과 다릅니다.\n"+ strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// A second query returns party names, registration numbers and detail lines for the
			// same num list.
			dtTax1 = Dbconn.getRegisterValidList(filter);
			#endregion
			
			#region :: 공급자 공급받는자 거래처명 대표자명 공란 체크
			strMsg = "";
			foreach (DataRow dr in dtTax1.Select("onames = '' OR oname = '' OR monames = '' OR moname = '' OR onames is null OR oname is null OR monames is null OR moname is null"))
			{
				strMsg += string.Format("발행번호 : {0}, 공급자 거래처명 : {1}, 대표자명 : {2}, 공급받는자 거래처명 : {3}, 대표자명 : {4} \n",
						dr["tax_number"].ToString(), dr["monames"].ToString(), dr["moname"].ToString(), dr["onames"].ToString(), dr["oname"].ToString());
			}
			if (strMsg != "")
			{
				MessageBox.Show("공급자와 공급받는자의 거래처명 이나 대표자명이 입력되어 있지 않습니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			#endregion
			#region :: 공급자, 공급받는자 중복체크
			strMsg = "";
			foreach (DataRow dr in dtTax1.Rows)
			{
				// Dashes are removed before comparing, so '12-34' and '1234' count as the same
				// party.
				if (dr["oserial"].ToString().Replace("-", "") == dr["moserial"].ToString().Replace("-", ""))
					strMsg += string.Format("발행번호 : {0}, 거래처명 : {1}, 사업자등록번호 : {2}\n", dr["tax_number"].ToString(), dr["onames"].ToString(), dr["oserial"].ToString());
			}
			if (strMsg != "")
			{
				MessageBox.Show("공급자와 공급받는자가 같을 수 없습니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			#endregion
			#region :: 사업자등록번호 주민등록번호 체크
			strMsg = "";
			foreach (DataRow dr in dtTax1.Rows)	
			{
				// The recipient number passes when either the business-number or the
				// resident-number check accepts it.
				if (!Dbbill.IsValidBizNo(dr["oserial"].ToString()) && !Dbbill.IsAvailableRRN(dr["oserial"].ToString()))
				{
					strMsg += string.Format("발행번호 : {0}, 거래처명 : {1}, 사업자등록번호 : {2}\n", 
						dr["tax_number"].ToString(), dr["onames"].ToString(), dr["oserial"].ToString());
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("잘못된 사업자등록번호(주민등록번호) 입니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			#endregion
			#region :: 공급가 세액 합계금액 체크
			strMsg = "";
			System.Int64 Sum1 = 0, Sum2 = 0;
			foreach (DataRow dr in dtTax1.Rows)
			{
				Sum1 = Dbconn.ConvertInt64(dr["supply_0"]) + Dbconn.ConvertInt64(dr["supply_1"]) + Dbconn.ConvertInt64(dr["supply_2"]) + Dbconn.ConvertInt64(dr["supply_3"]);
				Sum2 = Dbconn.ConvertInt64(dr["tax_0"]) + Dbconn.ConvertInt64(dr["tax_1"]) + Dbconn.ConvertInt64(dr["tax_2"]) + Dbconn.ConvertInt64(dr["tax_3"]);
				if (Dbconn.ConvertInt64(dr["supply_price"]) != Sum1
					|| Dbconn.ConvertInt64(dr["tax_price"]) != Sum2)
				{
					strMsg += string.Format("발행번호 : {0}, 거래처명 : {1}, 공급가액 : {4}->{2}, 세액 : {5}->{3}\n",
							dr["tax_number"].ToString(), dr["onames"].ToString(), dr["supply_price"].ToString(), 
							dr["tax_price"].ToString(), Sum1, Sum2);
				}
			}
			if (strMsg != "")
			{
				MessageBox.Show("세금계산서의 세부내용의 금액과 총합이 맞지 않습니다.\n" + strMsg, "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			#endregion

			return true;
		}

		/// <summary>
		/// ImageIndex 0 sends the checked invoices; any other button opens the e-tax home page in a
		/// maximized browser. Both require the business number (admin index 0) and the web ID
		/// (index 1). Sending runs: registration check, balance label not '0', check_tax_valid,
		/// certificate check through CheckSign, then one send_data per checked item with a balance
		/// check before each. send_data results are concatenated; an empty result means success,
		/// which refreshes the balance and reloads.
		/// </summary>
		private void toolBar3_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.ImageIndex==0)
			{
				#region :: 전자세금계산서 인증서 체크 및 자사정보 사업자번호 웹아이디 체크 및 전송
				if(this.Listview.CheckedItems.Count!=0)
				{
					string[] admin_data=Dbconn.Db_load_admin_serial();
					if(admin_data[0]=="" || admin_data[1]=="")
					{
						System.Windows.Forms.MessageBox.Show("사업장 설정에서 사업자등록번호 또는 웹아이디가 입력되어 있지 않습니다. \n\n'자사정보등록'창에서 사업자등록번호와 웹아이디를 입력하여야 전자세금계산서 전송이 가능합니다.");
						btnRegisterWebid_Click(sender,e);
						return ;
					}
					#region :: 전송할 세금계산서가 몇묶음인지 체크
					int counts=this.Listview.CheckedItems.Count;
					if(counts==0)
					{
						System.Windows.Forms.MessageBox.Show("전송하고자 하는 세금계산서를 체크해 주십시요.");
							return ;
					}
					#endregion
					
					#region :: 전송가능한 건수 체크
					// The label text is compared, so it reflects the balance from the most recent
					// point_reflash call.
					if(this.lblEtaxCount.Text=="0")
					{
						System.Windows.Forms.MessageBox.Show("전자세금계산서 전송은 포인트 충전후 사용이 가능합니다. \n\n이지판매재고관리 홈페이지에서 포인트를 충전후 사용해주십시요.");
						return ;
					}
					#endregion

					#region :: 인증서 체크
					string strMsg="";

					if(!check_tax_valid())
						return ;

					// CheckSign returns empty on success or 'flag|message'; flag '0' also asks
					// Main to run CrossCertDllCheck(1).
					strMsg = Dbbill.CheckSign();
					if(strMsg != "")
					{
						if(strMsg.Split('|')[0] == "0")
						{
							System.Windows.Forms.MessageBox.Show(strMsg.Split('|')[1] + "\n\n문제가 계속 되는 경우 고객센터로 문의 바랍니다.");
							Main.CrossCertDllCheck(1);
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(strMsg.Split('|')[1]+ "\n\n문제가 계속 되는 경우 고객센터로 문의 바랍니다." );
						}
						return ;
					}
					#endregion
					foreach (MyListViewItem mItem in this.Listview.CheckedItems)
					{
						// point_reflash(200) rereads the balance before every item; if it fails
						// partway through, the list is reloaded and invoices sent before that
						// point stay sent.
						if(point_reflash(200))
						{
							strMsg+=Dbbill.send_data(mItem.Tag.ToString());
						}else{
							fill_data();
							return ;
						}
					}
					if(strMsg=="") 
					{
						point_reflash(-1);
						System.Windows.Forms.MessageBox.Show("전송이 완료되었습니다.\n더 정확한 전송 기록은 국세청 e세로 사이트에서 확인 하실 수 있습니다.");
						fill_data();
					}else{
						System.Windows.Forms.MessageBox.Show(strMsg,"전송중 에러",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
				}
				#endregion
			}
			else
			{
				#region :: 전자세금계산서 홈 바로가기
				string[] admin_data=Dbconn.Db_load_admin_serial();
				if(admin_data[0]=="" || admin_data[1]=="")
				{
					System.Windows.Forms.MessageBox.Show("사업장 설정에서 사업자등록번호 또는 웹아이디가 입력되어 있지 않습니다.");
					return ;
				}

				try
				{
					string strUrl="https://etax.vendor.example";
					ProcessStartInfo Info=new ProcessStartInfo("IExplore.exe");
					Info.WindowStyle=ProcessWindowStyle.Maximized;
					Info.Arguments=strUrl;
					Process.Start(Info);
				}
				catch(Exception ex)
				{
					exception(ex.ToString());
				}
				#endregion
			}
		}
		
		/// <summary>
		/// Dispatches on the button's ImageIndex, not its position, so separators, which have no
		/// image, do nothing: 0 insert, 1 edit, 2 delete, 3 print, 4 refresh.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try{
				switch (e.Button.ImageIndex)
				{
					case 0:		//등록
						if (type == "매출세금계산서" || type == "매입세금계산서")
						{
							// Substring(0,2) passes '매출' or '매입' to FORMTAX.
							FORMTAX tf=new FORMTAX(Dbconn,this.type.Substring(0,2),false);
							tf.ShowDialog(this);
							tf.Dispose();
							this.Button_ok_Click(new object(),new EventArgs());
						}
						else if(type=="거래명세표관리") // 거래명세표관리
						{
							Menuitem_insert_Click(sender,e);
							this.Button_ok_Click(new object(),new EventArgs());
						}
						else if(type=="견적서관리" || type=="발주서관리")
						{
							menuItem4_Click(sender,e);
						}
						break;
					case 1:		//수정
						Menuitem_fix_Click(sender,e);
						break;
					case 2:		//삭제
						Menuitem_del_Click(sender,e);
						break;
					case 3:		//인쇄
						if(type=="매출세금계산서"||type=="매입세금계산서")
						{
							new_print_fill();
						}else
						{
							// print_fill is skipped when nothing was loaded, since it copies
							// dt_data into the report.
							if(dt_data!=null)
							{
								if(dt_data.Rows.Count!=0)
								{
									print_fill(); // 인쇄하기
								}
							}
						}
						break;
					case 4:		//새로고침
						Button_ok_Click(sender,new EventArgs());
						break;
				}
			}catch(Exception ex){ exception(ex.ToString());}
		}

		#region :: 세금계산서 발행 등 삭제
		/// <summary>
		/// Deletes the selected document after confirmation and reloads. The key depends on type:
		/// Tag (num) for tax invoices, the second part of the 'a,b' Tag for transaction statements,
		/// and the first cell text, the document number, for quotes and orders. The
		/// unpublished-sales list has no branch, so Delete does nothing there.
		/// </summary>
		private void Menuitem_del_Click(object sender, System.EventArgs e)
		{
			if(type=="매출세금계산서"||type=="매입세금계산서")
			{
				if(this.Listview.SelectedItems.Count!=0)
				{
					if(MessageBox.Show("삭제 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						Dbconn.tax_del_new(Listview.SelectedItems[0].Tag.ToString());
						fill_data();
						MessageBox.Show("삭제되었습니다.","정보",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
			}else if(type=="거래명세표관리")  // 거래명세표관리
			{
				if(this.Listview.SelectedItems.Count!=0)
				{
					if(MessageBox.Show("삭제 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						Dbconn.tran_del(Dbconn.ConvertInt64(Listview.SelectedItems[0].Tag.ToString().Split(',')[1]));
						fill_data();
						MessageBox.Show("삭제되었습니다.","정보",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
			}else if(type=="견적서관리") // 견적서관리
			{
				if(this.Listview.SelectedItems.Count!=0)
				{
					if(MessageBox.Show("삭제 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						Dbconn.ord_del(Dbconn.ConvertInt64(Listview.SelectedItems[0].SubItems[0].Text));
						fill_data();
						MessageBox.Show("삭제되었습니다.","정보",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}

			}else if(type=="발주서관리") // 발주서관리
			{
				if(this.Listview.SelectedItems.Count!=0)	
				{
					if(MessageBox.Show("삭제 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						Dbconn.ord_del(Dbconn.ConvertInt64(Listview.SelectedItems[0].SubItems[0].Text));
						fill_data();
						MessageBox.Show("삭제되었습니다.","정보",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
			}
		}
		#endregion

		#region :: 수정세금계산서 등록
		/// <summary>
		/// Starts an amended invoice from the selected one. The selected Tag is matched to num in
		/// dt_data; that invoice must have been issued (issu_seqno set) and must not itself be
		/// amended (tax_option_sub '1'). FORMTAX opens in amended mode, third argument true,
		/// prefilled by update_fill_data(tag, false).
		/// </summary>
		private void Menuitem_insertRe_click(object sender, System.EventArgs e)
		{
			if (type == "매출세금계산서" || type == "매입세금계산서")
			{
				if (this.Listview.SelectedItems.Count != 0)
				{
					foreach (DataRow dr in dt_data.Rows)
					{
						if (dr["num"].ToString() == this.Listview.SelectedItems[0].Tag.ToString())
						{
							if (dr["issu_seqno"].ToString() == "")
							{
								System.Windows.Forms.MessageBox.Show("아직 발행되지 않은 세금계산서 입니다.", "정보", MessageBoxButtons.OK,MessageBoxIcon.Information);
								return;
							}
							if(dr["tax_option_sub"].ToString() == "1")
							{
								System.Windows.Forms.MessageBox.Show("이미 발행된 수정세금계산서 입니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}

							FORMTAX tf = new FORMTAX(Dbconn, type.Substring(0, 2), true);
							tf.update_fill_data(this.Listview.SelectedItems[0].Tag.ToString(), false);
							tf.ShowDialog();
							tf.Dispose();
							fill_data();
							return ;
						}
					}
				}
			}
		}
		#endregion

		#region :: 세금계산서 입력
		/// <summary>
		/// Opens the entry form for the current type. For quotes and orders a Yes result from
		/// INPUTORDER closes this list, otherwise the list is refreshed. A final refresh runs in
		/// every case, even after Close was called.
		/// </summary>
		private void Menuitem_insert_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(type=="매출세금계산서")
				{
					FORMTAX tf=new FORMTAX(Dbconn,type.Substring(0,2),false);
					tf.ShowDialog();
					tf.Dispose();
				}else if(type=="매입세금계산서"){						
					FORMTAX tf=new FORMTAX(Dbconn,type.Substring(0,2),false);
					tf.ShowDialog();
					tf.Dispose();
				}else if(type=="거래명세표관리") // 거래명세표관리
				{
					INPUTTAX it=new INPUTTAX(Dbconn,4);
					it.ShowDialog(this);
					it.Dispose();
				}else if(type=="견적서관리") // 견적서발행
				{
					INPUTORDER io=new INPUTORDER("견적",Dbconn,Main);
					if(io.ShowDialog(this)==DialogResult.Yes)
					{
						io.Dispose();
						this.Close();
					}else{
						this.Button_ok_Click(sender,e);
					}

				}else if(type=="발주서관리") // 발주서발행
				{
					INPUTORDER io=new INPUTORDER("발주",Dbconn,Main);
					if(io.ShowDialog(this)==DialogResult.Yes)
					{
						io.Dispose();
						this.Close();
					}else{
						this.Button_ok_Click(sender,e);
					}

				}
			}catch(Exception ex){exception(ex.ToString());}
			this.Button_ok_Click(new object(),new EventArgs());
		}
		#endregion

		#region :: 세금계산서 수정
		/// <summary>
		/// Opens the selected document for editing; also wired to ListView double-click and to
		/// Enter. Tax invoices reopen in amended or normal mode by tax_option_sub of the matching
		/// dt_data row, and with no selection a blank invoice opens. The unpublished-sales list
		/// opens a new sales invoice prefilled for the selected partner key over the current date
		/// range. Quotes and orders set updating around update_setting, and a Yes result closes
		/// this list. A refresh runs at the end regardless.
		/// </summary>
		private void Menuitem_fix_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(type=="매출세금계산서"||type=="매입세금계산서")
				{
					if(this.Listview.SelectedItems.Count!=0)
					{
                        foreach (DataRow dr in dt_data.Rows)
                        {
                            if (dr["num"].ToString() == this.Listview.SelectedItems[0].Tag.ToString())
                            {
								if (dr["tax_option_sub"].ToString() == "1")
								{
									FORMTAX ft = new FORMTAX(Dbconn, this.type.Substring(0, 2), true);
									ft.update_fill_data(this.Listview.SelectedItems[0].Tag.ToString(), true);
									ft.ShowDialog(this);
									ft.Dispose();
								}
								else
								{
									FORMTAX tf = new FORMTAX(Dbconn, this.type.Substring(0, 2), false);
									tf.update_fill_data(this.Listview.SelectedItems[0].Tag.ToString(), false);
									tf.ShowDialog(this);
									tf.Dispose();
								}
                                break;
                            }
                        }
					}else{
						FORMTAX tf=new FORMTAX(Dbconn,type.Substring(0,2),false);
						tf.ShowDialog(this);
						tf.Dispose();
					}
				}else if(type=="미발행 매출리스트"){
					if(Listview.SelectedItems.Count!=0)
					{
						using(FORMTAX frmTax=new FORMTAX(Dbconn,"매출",false))
						{
							frmTax.setting_notpublish(Listview.SelectedItems[0].Tag.ToString(),Datetime_start.Value,Datetime_end.Value);
							frmTax.ShowDialog(this);
						}
					}
				}else if(type=="거래명세표관리") // 거래명세표관리
				{
					if(this.Listview.SelectedItems.Count!=0)
					{
						using(INPUTTAX it=new INPUTTAX(Dbconn,4))
						{
							it.update_office_setting(Dbconn.ConvertInt64(this.Listview.SelectedItems[0].Tag.ToString().Split(',')[1]));
							it.update_product_setting(Dbconn.ConvertInt64(this.Listview.SelectedItems[0].Tag.ToString().Split(',')[1]));
							it.ShowDialog(this);
						}
					}
				}else if(type=="견적서관리") // 견적서발행
				{
					if(this.Listview.SelectedItems.Count!=0)
					{
						using(INPUTORDER io=new INPUTORDER("견적",Dbconn,Main))
						{
							io.updating=true;
							io.update_setting(Dbconn.ConvertInt64(this.Listview.SelectedItems[0].SubItems[0].Text));
							io.updating=false;
							if(io.ShowDialog(this)==DialogResult.Yes)
							{
								this.Close();
							}else{
								this.Button_ok_Click(sender,e);
							}
						}
					}

				}else if(type=="발주서관리") // 발주서발행
				{
					if(this.Listview.SelectedItems.Count!=0)	
					{
						using(INPUTORDER io=new INPUTORDER("발주",Dbconn,Main))
						{
							io.updating=true;
							io.update_setting(Dbconn.ConvertInt64(this.Listview.SelectedItems[0].SubItems[0].Text));
							io.updating=false;
							if(io.ShowDialog(this)==DialogResult.Yes)
							{
								this.Close();
							}else{
								this.Button_ok_Click(sender,e);
							}
						}
					}
				} 
			}catch(Exception ex){exception(ex.ToString());}
			this.Button_ok_Click(sender,e);
		}
		#endregion

		#region :: 전표 입력(신형)
		/// <summary>
		/// Opens a new quote, or a purchase order for any other type. Yes closes this list;
		/// otherwise the list is refreshed before the dialog is disposed.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			INPUTORDER io;
			if(type=="견적서관리")
			{
				io=new INPUTORDER("견적",Dbconn,Main);
			}else{
				io=new INPUTORDER("발주",Dbconn,Main);
			}
			if(io.ShowDialog(this)==DialogResult.Yes)
			{
				io.Dispose();
				this.Close();
				return ;
			}
			this.Button_ok_Click(new object(),new EventArgs());
			io.Dispose();
		}
		#endregion
		
		#region :: 엑셀파일로 저장
		/// <summary>
		/// Export runs only for non-tax types with loaded rows; Ctrl+E calls excel_out directly
		/// without these checks.
		/// </summary>
		private void item_excel_Click(object sender, System.EventArgs e)
		{
			if (this.dt_data != null)
			{
				if (this.dt_data.Rows.Count != 0)
				{
					if(type!="매출세금계산서" && type!="매입세금계산서")
						excel_out();
				}
			}
		}
		#endregion

		#region :: 미리보기
		/// <summary>
		/// Preview and print share one path; whether print_fill previews is decided by the
		/// probe.xml preview flag, not by the menu used.
		/// </summary>
		private void item_preview_Click(object sender, System.EventArgs e)
		{
			if (type == "매출세금계산서" || type == "매입세금계산서")
			{
				new_print_fill();
				return;
			}
			if (this.dt_data != null)
			{
				if (this.dt_data.Rows.Count != 0)
				{
					print_fill(); // 인쇄하기
				}
			}
		}
		#endregion

		#region :: 인쇄
		/// <summary>
		/// Same behaviour as item_preview_Click.
		/// </summary>
		private void item_print_Click(object sender, System.EventArgs e)
		{
			if (type == "매출세금계산서" || type == "매입세금계산서")
			{
				new_print_fill();
				return;
			}
			if (this.dt_data != null)
			{
				if (this.dt_data.Rows.Count != 0)
				{
					print_fill(); // 인쇄하기
				}
			}
		}
		#endregion

		#region :: 인쇄설정
		private void item_setup_Click(object sender, System.EventArgs e)
		{
			PrintDocument pd=new PrintDocument();
			
			PrintDialog dlg=new PrintDialog();
			
			dlg.Document=pd;
			dlg.ShowDialog();
			dlg.Dispose();
		}
		#endregion

		#region :: 닫기
		private void item_close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		
		#region :: 수정
		private void item_fix_Click(object sender, System.EventArgs e)
		{
			Menuitem_fix_Click(sender,e);
		}
		#endregion

		#region :: 삭제
		private void item_del_Click(object sender, System.EventArgs e)
		{
			Menuitem_del_Click(sender,e);
		}
		#endregion

		#region :: 새로고침
		private void item_reflash_Click(object sender, System.EventArgs e)
		{
			Button_ok_Click(sender,new EventArgs());
		}
		#endregion

		#region :: 추가
		private void item_insert_Click(object sender, System.EventArgs e)
		{
			if (type == "매출세금계산서" || type == "매입세금계산서")
			{
				if(this.Listview.SelectedItems.Count!=0)
				{
						FORMTAX tf=new FORMTAX(Dbconn,type.Substring(0,2),false);
						tf.update_fill_data(this.Listview.SelectedItems[0].Tag.ToString(),false);
						tf.ShowDialog(this);
						tf.Dispose();
					}else{
					FORMTAX tf=new FORMTAX(Dbconn,type.Substring(0,2),false);
					tf.ShowDialog(this);
					tf.Dispose();
				}
			}
			if (type == "견적서관리" || type == "발주서관리")
			{
				menuItem4_Click(sender,e);
				
			}
			if (type == "거래명세표관리")
			{
				Menuitem_insert_Click(sender, e);
			}

			this.Button_ok_Click(new object(),new EventArgs());
		}
		#endregion

		/// <summary>
		/// Saves layout to config.xml, then tells Main that the window with this handle is closing.
		/// </summary>
		private void REGISTER_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			save_form(); // 폼의 크기 저장
			Main.form_close(this.Handle);
		}

		// 폼크기 저장
		private void save_form()
		{
			// config.xml is read again before writing, so settings saved by other forms since this
			// one opened are not lost. It is written back only when it was read.
			bool ds_read=false;
			try
			{
				ds.Clear();
				ds.ReadXml(Application.StartupPath+"\\config.xml");
				ds_read=true;
				// Bounds come from the fields captured in Normal state, and the state strings
				// match the ones the constructor reads back.
				for(int a=0; a<ds.Tables["form"].Rows.Count;a++)
				{
					if(ds.Tables["form"].Rows[a]["name"].ToString()==this.xml_type)
					{
						ds.Tables["form"].Rows[a]["width"]=this.width;
						ds.Tables["form"].Rows[a]["height"]=this.height;
						ds.Tables["form"].Rows[a]["x"]=this.left;
						ds.Tables["form"].Rows[a]["y"]=this.top;
						if(this.WindowState==FormWindowState.Normal)
                        {
							ds.Tables["form"].Rows[a]["state"]="Normal";
                        }else if(this.WindowState==FormWindowState.Maximized){
							ds.Tables["form"].Rows[a]["state"]="Max";
                        }else if(this.WindowState==FormWindowState.Minimized){
							ds.Tables["form"].Rows[a]["state"]="Mini";
                        }
						break;
					}
				}
			}catch(Exception ex){ exception(ex.ToString());}
			
			
			try
			{
				// 보기저장
				string chk=this.xml_type;
				// For each list column, the width is matched to a config row by header text;
				// visibility is copied from the View menu entry at the same index into the config
				// row at the same index.
				for(int a=0; a<this.Listview.Columns.Count;a++)
				{
					for(int b=0; b<ds.Tables[chk].Rows.Count; b++)
					{
						if(this.Listview.Columns[a].Text==ds.Tables[chk].Rows[b]["item"].ToString())
						{
							ds.Tables[chk].Rows[b]["width"]=this.Listview.Columns[a].Width.ToString();
							break;
						}
					}
					if(this.Context_view.MenuItems[a].Checked)
					{
						ds.Tables[chk].Rows[a]["visible"]="1";
					}else{
						ds.Tables[chk].Rows[a]["visible"]="0";
					}

				}
				if(ds_read)ds.WriteXml(Application.StartupPath+"\\config.xml");
			}catch(Exception ex){exception(ex.ToString());}
		}
		
		/// <summary>
		/// Draws a light, dark, light rule along the top of the search panel and two short etched
		/// vertical marks beside the date and partner rows.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.FromArgb(255,255,255)),0,1,this.panelSearch.Width,1);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark),0,2,this.panelSearch.Width,2);
			e.Graphics.DrawLine(new Pen(Color.FromArgb(255,255,255)),0,3,this.panelSearch.Width,3);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark),3,10,3,25);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight),4,10,4,25);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark),3,34,3,49);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight),4,34,4,49);
		}

		/// <summary>
		/// click alternates ascending and descending on every header click, whatever column is
		/// clicked; after an ascending sort, clicking another column sorts that column descending.
		/// </summary>
		private void Listview_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if(!click)
			{
				this.Listview.ListViewItemSorter = new ListViewItemComparerASC(e.Column);
				this.Listview.Sort();	
				click=true;
				return;
			}
			this.Listview.ListViewItemSorter = new ListViewItemComparerDESC(e.Column);
			this.Listview.Sort();
			click=false;
		}
		

		/// <summary>
		/// Wired to KeyDown despite the name: Enter edits, Delete deletes and Insert adds, matching
		/// the context menu.
		/// </summary>
		private void Listview_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter) // 글로벌 단축키 설정
			{
				Menuitem_fix_Click(sender,e);
				return ;
			}
			if(e.KeyCode==Keys.Delete) // 글로벌 단축키 설정
			{
				Menuitem_del_Click(sender,e);
				return ;
			}
			if(e.KeyCode==Keys.Insert) // 글로벌 단축키 설정
			{
				Menuitem_insert_Click(sender,e);
				return ;
			}
		}
		
		// 폼 종료
		public void owner_close()
		{
			this.Close();
		}

		// 원장으로 이동
		public void diagram_show(string names, string date, string text, string data1)
		{
			// Forwards to Main, which opens the linked view.
			Main.diagram_show_link(names,date,text,data1);
		}
		
		// str : 입력한 단가 pro : 처리방법 com : 콤마표시할인지
		public string com(string str, bool com, string type)
		{
			// 자릿수 및 처리방법 지정
			int num=0, pro=0;
			// Formats a quantity ('unit') or price ('price') string with a decimal count num and
			// rounding mode pro from probe.xml; any other type uses 0 for both. Zero or unparsable
			// input is returned unchanged, and mode 3 is handled as mode 1. With no fractional
			// part the integer gets separators plus num zeros: '1234567' with num 2 becomes
			// '1,234,567.00'. With more decimals than num, mode 0 uses Mathup, mode 1 Roundup and
			// mode 2 truncation before separators are added.
			if (type == "price")
			{
				num = this.p_num;
				pro = this.p_pro;
			}
			else if (type == "unit")
			{
				num = this.u_num;
				pro = this.u_pro;
			}

			try{
				if(Convert.ToInt64(Convert.ToDouble(str))==0)
				{
					return str;
				}
			}catch{
				return str;
			}

			if(pro==3){pro=1;}
			
			// 배열로 받기
			string [] data=str.Split('.');
			try
			{

				// 소숫점이 없을때
				if(data.Length==1)
				{
					if(com)
					{
						if(num==0)
						{ 
							return System.Text.RegularExpressions.Regex.Replace(data[0],@"(?<=\d)(?=(\d\d\d)+$)",",");
						}else{
							return System.Text.RegularExpressions.Regex.Replace(data[0],@"(?<=\d)(?=(\d\d\d)+$)",",")+".".PadRight(num + 1,'0');
						}
					}else{
						if(num==0)
						{ 
							return data[0];
						}else{
							return data[0]+".".PadRight(num + 1,'0');
						}
					}
				}



				// 자리수가 있을때
				if(data[1].Length<=num)
				{
					if(com)
					{
						return System.Text.RegularExpressions.Regex.Replace(data[0],@"(?<=\d)(?=(\d\d\d)+$)",",")+"."+data[1].PadRight(num-data[1].Length,'0');
					}else{
						return data[0]+"."+data[1].PadRight(num-data[1].Length,'0');
					}
				}


				// 자리수가 적을때
				if(pro==0)
				{
					str=Mathup(str,num);
				}else if(pro==1){
					str=Roundup(str,num);
				}else if(pro==2)
				{
					if(num==0)
					{
						str=data[0];
					}else{
						str=data[0]+"."+data[1].Substring(0,num);
					}
				}

				if(com)
				{
					if(str.Split('.').Length==1)
					{
						return System.Text.RegularExpressions.Regex.Replace(str,@"(?<=\d)(?=(\d\d\d)+$)",",");
					}else{
						return System.Text.RegularExpressions.Regex.Replace(str.Split('.')[0],@"(?<=\d)(?=(\d\d\d)+$)",",")+"."+str.Split('.')[1];
					}
				}else{
					if(str.Split('.').Length==1)
					{
						return str;
					}else{
						return str.Split('.')[0]+"."+str.Split('.')[1];
					}
				}
			}catch(Exception ex){ exception(ex.ToString());}
			return str;
		}
		/// <summary>
		/// Rounds half away from zero to digits places in decimal: 2.345 with 2 digits gives
		/// floor(234.5 + 0.5) = 235, so 2.35, and -2.345 gives -2.35. Unparsable input is returned
		/// as is.
		/// </summary>
		private string Roundup(string  value, int digits) 
		{
			try{
				decimal dvalue=System.Convert.ToDecimal(System.Convert.ToDouble(value));
				int t = System.Math.Sign(dvalue);
				decimal p = System.Convert.ToDecimal(System.Math.Pow(10.0, digits));
				decimal s = System.Math.Floor(System.Math.Abs(dvalue) * p + 0.5m);
				return ((t * s) / p).ToString();
			}catch{
				return value;
			}
		}
		/// <summary>
		/// Rounds away from zero unless the part beyond digits is under a tenth of the last place,
		/// by adding 0.9 before flooring: 12.3 with 0 digits gives floor(13.2) = 13, while 12.05
		/// gives floor(12.95) = 12. Unparsable input is returned as is.
		/// </summary>
		private string Mathup(string  value, int digits) 
		{
			try{
				double dvalue=System.Convert.ToDouble(value);
				int t = System.Math.Sign(dvalue);
				double p = System.Math.Pow(10.0, digits);
				double s = System.Math.Floor(System.Math.Abs(dvalue) * p + 0.9);
				return ((t * s) / p).ToString();
			}catch{
				return value;
			}
		}
		/// <summary>
		/// Whole-number formatter for amounts; blank input is returned as is. With com true it
		/// rounds half away from zero and adds separators ('1234567.5' becomes '1,234,568'); with
		/// com false it rounds through Mathup without separators ('1234.3' becomes '1235').
		/// </summary>
		private string com_clong(string  aa,bool com)//000,000,000처리 콤마할지말지
		{
			if(aa.Trim()=="") return aa;
			try{
				if(com)
				{
					// The pattern inserts a comma wherever a digit precedes and a multiple of
					// three digits follows up to the end, so it only suits a string without a
					// fractional part.
					return System.Text.RegularExpressions.Regex.Replace(Roundup(aa,0),@"(?<=\d)(?=(\d\d\d)+$)",",");
				}else{
					return Mathup(aa,0);
				}

			}catch(Exception ex){exception(ex.ToString());}
			return aa;
		}

		//1차중 콤마만 제거
		public string decom(string str)
		{
			return str.Replace(",","");
		}

		/// <summary>
		/// Shared by both pickers: on F12 it sends a message built from fixed values directly to
		/// the sending picker's handle.
		/// </summary>
		private void Datetime_start_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode==Keys.F12)
				{
					SendMessage((((DateTimePicker)sender).Handle),
						0x100,
						((int)115),
						((int)((62)<<16))+((int)1));
				}
			}catch(Exception ex){ exception(ex.ToString());}
		}

		/// <summary>
		/// Opens probe.chm at a keyword for the type; the unpublished-sales list has no topic, so
		/// F1 does nothing there.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			if(type=="매출세금계산서")
			{
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "세금계산서관리");
				return ;
			}else if(type=="매입세금계산서"){							
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "세금계산서관리");
				return ;
			}else if(type=="견적서관리") /// 견적서관리
			{
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "견적서발행");
				return ;
			}else if(type=="발주서관리") // 발주서발행
			{
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "발주서발행");
				return ;
			}else if(type=="거래명세표관리") // 거래명세표관리
			{
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "거래명세서관리");
				return ;
			}
		}

		/// <summary>
		/// Opens the partner picker with the kind '거래처' plus type (the F12 path uses o_type
		/// instead); the search text is empty when a Button raised the event.
		/// </summary>
		private void Button_31_Click(object sender, System.EventArgs e)
		{
			try
			{
				MULTISEARCH ms;
				if(sender.GetType().Name=="Button")
				{
					ms=new MULTISEARCH("거래처"+type,"",this.Dbconn);
				}else{
					ms=new MULTISEARCH("거래처"+type,this.Textbox_01.Text,this.Dbconn);
				}
				ms.ShowDialog(this);
				if(ms.DialogResult==DialogResult.OK)
				{
					if(ms.select_num!="")
					{
						// Text is set before o_num because setting Text raises TextChanged, whose
						// handler clears o_num.
						this.Textbox_01.Text=ms.selectname;
						o_num=ms.select_num;
					}
				}
				ms=null;
			}catch(Exception ex){exception(ex.ToString());}
		}

		/// <summary>
		/// Any edit drops the chosen partner key, so a search on typed text never reuses a previous
		/// selection's key.
		/// </summary>
		private void Textbox_onum_TextChanged(object sender, System.EventArgs e)
		{
			o_num = "";
		}
		
		// 거래처 리스트 선택후
		private void Listbox_01_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// quick_num shares positions with the list items, so the selected index maps straight
			// to the partner key.
			if(this.Listbox_01.Items.Count!=0)
			{
				if(this.Listbox_01.SelectedItems.Count!=0)
				{
					o_num=quick_num[this.Listbox_01.SelectedIndex].ToString();
					this.Textbox_01.Text=this.Listbox_01.SelectedItem.ToString();
					if(this.Listbox_01.Visible)
					{
						this.Listbox_01.Visible=false;
					}
					this.Button_ok.Focus();
				}
			}
		}
		
		// 거래처 리스트 선택시
		private void Listbox_01_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Mirrors the highlighted suggestion into the text box while browsing with the arrow
			// keys.
			if(this.Listbox_01.SelectedIndex!=-1)
			{
				this.Textbox_01.Text=this.Listbox_01.SelectedItem.ToString();
				this.Textbox_01.SelectAll();
			}
		}

		// 거래처 리스트에서 엔터키, 올리 내리기
		private void Listbox_01_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter accepts the highlighted suggestion, Up on the first entry returns focus to the
			// text box, and with nothing selected the list is hidden.
			if(this.Listbox_01.SelectedIndex!=-1)
			{
				if(e.KeyCode==Keys.Enter) // 리스트 선택
				{
					if(this.Listbox_01.SelectedItems.Count!=0)
					{
						o_num=quick_num[this.Listbox_01.SelectedIndex].ToString();
						this.Textbox_01.Text=this.Listbox_01.SelectedItem.ToString();
						this.Listbox_01.Visible=false;
						this.Button_ok.Focus();
					}
					return ;
				}else if(e.KeyCode==Keys.Up)
				{
					if(this.Listbox_01.SelectedItem==this.Listbox_01.Items[0])
					{
						this.Textbox_01.Focus();
						this.Textbox_01.SelectAll();
						return ;
					}
				}
			}else{
				this.Textbox_01.Focus();
				this.Listbox_01.Visible=false;
			}
		}

		private void Listbox_01_Leave(object sender, System.EventArgs e)
		{
			// The suggestion list stays open while focus moves between it and the text box, and is
			// hidden otherwise; Textbox_01_Leave does the same from the text box side.
			if(!this.Textbox_01.Focused)
			{
				this.Listbox_01.Visible=false;
			}
		}

		// 텍스트 박스에서 포커스가 없어질때 리스트 숨기기
		private void Textbox_01_Leave(object sender, System.EventArgs e)
		{
			if(!this.Listbox_01.Focused && this.Listbox_01.Visible)
			{
				this.Listbox_01.Visible=false;
			}
		}

		// 텍스트 박스에서 버튼들 적용
		private void Textbox_01_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Drives quick search: Up and Down move into the suggestion list, F12 opens the full
			// partner search, Enter closes the list and focuses search, and any other key
			// requeries partners matching the text for o_type. quick_num is replaced only when
			// rows come back, the list is shown even with no matches, and blank text hides it.
			try
			{
				if(e.KeyValue==229) return ; // 입력모드 전환체크
				if(e.KeyCode==Keys.Up)
				{
					if(this.Listbox_01.Visible)
					{
						this.Listbox_01.Focus();
						if(this.Listbox_01.Items.Count!=0)
						{
							this.Listbox_01.SelectedItem=this.Listbox_01.Items[0];
						}
					}
					return ;
				}else if(e.KeyCode==Keys.Down){
						this.Listbox_01.Focus();
						if(this.Listbox_01.Items.Count!=0)
						{
							this.Listbox_01.SelectedItem=this.Listbox_01.Items[0];
						}
					return ;
				}else if(e.KeyCode==Keys.F12) // 단축키
				{
					try
					{
						MULTISEARCH ms;
						if(sender.GetType().Name=="Button")
						{
							ms=new MULTISEARCH("거래처"+o_type,"",this.Dbconn);
						}else{
							ms=new MULTISEARCH("거래처"+o_type,this.Textbox_01.Text,this.Dbconn);
						}
						ms.ShowDialog(this);
						if(ms.DialogResult==DialogResult.OK)
						{
							if(ms.select_num!="")
							{
								this.Textbox_01.Text=ms.selectname;
								o_num=ms.select_num;
							}
						}
						ms=null;
					}catch(Exception ex){exception(ex.ToString());}
					return ;
				}else if(e.KeyCode==Keys.Enter) // 리스트 관련
				{
					this.Listbox_01.Visible=false;
					this.Button_ok.Focus();
				}else{ // 자료 검색 및 리스트 정보 입력

					try
					{
						this.Listbox_01.Items.Clear();
						if(this.Textbox_01.Text.Trim()!="")
						{
							System.Data.DataTable dt=new DataTable ("aaa");
							dt=Dbconn.quick_search_office(this.Textbox_01.Text,this.o_type);
							if(dt.Rows.Count!=0)
							{
								this.quick_num=new int [dt.Rows.Count];
								for(int a=0; a<dt.Rows.Count; a++)
								{
									// Column 0 of each result is the partner key, kept in step
									// with the list items.
									quick_num[a]=Convert.ToInt32(dt.Rows[a][0].ToString());
									this.Listbox_01.Items.Add(dt.Rows[a]["name"]);
								}
							}
							this.Listbox_01.Visible=true;
						}else{
							if(this.Listbox_01.Visible)
							{
								this.Listbox_01.Visible=false;
							}
						}
					}catch(Exception ex){exception(ex.ToString());}
				}
			}catch(Exception ex){exception(ex.ToString());}
		}

		// 보기
		private void showitem_Click(object sender, System.EventArgs e)
		{
			// Toggles a column in the in-memory config, which save_form writes on close, and
			// rebuilds the columns; Fill_listview clears the items, so rows return with the next
			// search.
			try
			{
				MenuItem aa=(MenuItem)sender;
				if(aa.Checked)
				{
					for(int a=0; a<this.ds.Tables[xml_type].Rows.Count; a++)
					{
						if(ds.Tables[xml_type].Rows[a]["item"].ToString()==aa.Text)
						{
							aa.Checked=false;
							this.ds.Tables[xml_type].Rows[a]["visible"]="0";
							break;
						}
					}
				}else{
					for(int a=0; a<this.ds.Tables[xml_type].Rows.Count; a++)
					{
						if(ds.Tables[xml_type].Rows[a]["item"].ToString()==aa.Text)
						{
							aa.Checked=true;
							this.ds.Tables[xml_type].Rows[a]["visible"]="1";
							break;
						}
					}
				}
				this.Fill_listview();
			}catch(Exception E){exception(E.ToString());}
		}

		// 예외처리
		private void exception(string ee)
		{
			// Appends the text with a timestamp as a new 'list' row to err.log in the startup
			// folder, creating the table and column when absent; any failure while logging is
			// swallowed, so this method does not throw.
			try
			{
				DataSet ds1=new DataSet();
				if(new System.IO.FileInfo(Application.StartupPath+"\\err.log").Exists)
				{
					ds1.ReadXml(Application.StartupPath+"\\err.log");
				}
				if(!ds1.Tables.Contains("log"))
				{
					ds1.Tables.Add("log");
				}
				if(!ds1.Tables["log"].Columns.Contains("list"))
				{
					ds1.Tables["log"].Columns.Add("list");
				}
				DataRow newx=ds1.Tables["log"].NewRow();
				newx["list"]=DateTime.Now.ToString()+"\n"+ee;
					
				ds1.Tables["log"].Rows.Add(newx);
					
				ds1.WriteXml(Application.StartupPath+"\\err.log");

			}catch{}
		}

		private void Button_quick_Click(object sender, System.EventArgs e) // 최근 빠른검색
		{
			// End is set to now, including time of day, and start to one calendar month earlier,
			// then the list reloads.
			Datetime_end.Value=System.DateTime.Now;
			Datetime_start.Value=Datetime_end.Value.AddMonths(-1);
			this.fill_data();
		}

		// 자료대기문
		private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush drawBrush = new SolidBrush(Color.Black);
			e.Graphics.DrawString("처리중입니다.",this.Font,drawBrush,80,10);
			e.Graphics.DrawString("잠시만 기다려 주십시요...",this.Font,drawBrush,50,28);
		}
		private void show_wait()
		{	
			// Centres the panel horizontally using 280 as its width allowance, or 10 pixels from
			// the left on narrow windows, and calls Refresh so it paints before the blocking load
			// runs on the UI thread; Main.running stays set until the caller clears it.
			if(this.Size.Width<280)
			{
				this.Panel_wait.Location=new Point(10,this.Panel_wait.Location.Y);

			}else{
				this.Panel_wait.Location=new Point((this.Size.Width-280)/2,this.Panel_wait.Location.Y);
			}
			this.Panel_wait.Show();
			this.Panel_wait.Refresh();
			Main.running=true;
		}

		private void Listview_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Asks before checking an invoice whose dt_data row already has a status code;
			// answering No cancels the check. It also runs for checks set in code, so
			// REGISTER_Load can prompt, while Menuitem_CheckAll checks only rows without a status
			// and so never prompts.
			try
			{
				if (e.NewValue == CheckState.Checked)
				{
					foreach (DataRow dr in dt_data.Rows)
					{
						if(dr["num"].ToString() == this.Listview.Items[e.Index].Tag.ToString())
						{
							if( dr["stat_code"].ToString()!="")
							{
								if (System.Windows.Forms.MessageBox.Show("이미 전송한 계산서 입니다. 재전송하시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
								{
									e.NewValue = CheckState.Unchecked;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
		}

		/// <summary>
		/// Refreshes the ID and balance labels and, unless intCheckPoint is -1, tests the balance.
		/// A count of -1 means the login failed, which opens web ID registration. With 350 points
		/// and intCheckPoint 200 it returns true; with 150 the first test fails and the charging
		/// page opens. Exceptions are logged and return false.
		/// </summary>
		private bool point_reflash(int intCheckPoint)
		{
			#region :: 포인트체크
			try
			{
				this.lblEtaxId.Text=strWebId;

				int checkCounts=Dbbill.SMScheckCount(strWebId);
				if(checkCounts==-1)
				{
					System.Windows.Forms.MessageBox.Show("아이디나 비밀번호가 맞지 않습니다.\n기초자료등록 - '자사정보등록'창에서 웹아이디를 확인해 주십시요.");
					btnRegisterWebid_Click(new object(),new EventArgs());
					return false;
				} 
				this.lblEtaxCount.Text=checkCounts.ToString();

				if(intCheckPoint==-1) return true;

				if(checkCounts<200)
				{
					System.Windows.Forms.MessageBox.Show("충전된 포인트를 모두 사용하셨습니다(건당 200포인트). 이지판매재고관리 홈페이지에서 포인트를 충전후 사용해주십시요.");
					btnCharger_Click(new object(),new EventArgs());
					return false;
				}
				if(checkCounts< intCheckPoint)
				{
					System.Windows.Forms.MessageBox.Show("전송하고자 하는 수보다 남아있는 포인트가 작습니다. 이지판매재고관리 홈페이지에서 포인트를 충전후 사용해주십시요.");
					btnCharger_Click(new object(),new EventArgs());
					return false;
				}
				return true;
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return false;
			#endregion
		}

		private void Menuitem_CheckAll_Click(object sender, System.EventArgs e)
		{
			// Checks each listed invoice with no status code and unchecks the rest, matching items
			// to dt_data through the num in Tag.
			foreach (MyListViewItem mItem in this.Listview.Items)
			{
				foreach (DataRow dr in dt_data.Rows)
				{
					if (dr["num"].ToString() == mItem.Tag.ToString())
					{
						if (dr["stat_code"].ToString() == "")
						{
							mItem.Checked = true;
							break;
						}
						else
						{
							mItem.Checked = false;
							break;
						}
					}
				}
			}
		}

		private void btnCharger_Click(object sender, EventArgs e)
		{
			// Opens the point charging web page through explorer.exe.
			System.Diagnostics.Process.Start("explorer.exe","http://www.vendor.example/board/bbs/program_point_link.php");
		}

		private void btn_error_manual_Click(object sender, EventArgs e)
		{
			// Opens the web page listing send error messages through explorer.exe.
			System.Diagnostics.Process.Start("explorer.exe","http://www.vendor.example/share/php/etax_err_link.php");
		}

		private void btn_reflash_Click(object sender, EventArgs e)
		{
			point_reflash(-1);
		}

		private void btn_Manual_Click(object sender, EventArgs e)
		{
			// Opens etax_manual.doc from the startup folder with the program associated with it.
			ShellExecute(0, string.Empty, Application.StartupPath + "\\etax_manual.doc", string.Empty, string.Empty, 1);
		}

		private void btnRegisterWebid_Click(object sender, EventArgs e)
		{
			// Opens the company information form through Main, then rereads the web ID; once it is
			// set, Dbbill gets the new ID and the balance is refreshed.
			Main.Menu_click("자사정보등록");
			strWebId = Dbconn.Db_load_admin_serial()[1];
			if (strWebId == "") btnRegisterWebid.Visible = true;
			else
			{
				btnRegisterWebid.Visible = false;
				Dbbill.strWebId = strWebId;
				point_reflash(-1);
			}
		}

		public void SendSetting(string date, string regNo)
		{
			// Prepares an automatic send of one document: both pickers are set to its date, data
			// is loaded, and the key column is chosen (tax_number, or num for transaction
			// statements). It must be called before the form is first shown, because
			// REGISTER_Load, which acts on IsSend, runs on first show.
			Datetime_start.Value = Datetime_end.Value = Convert.ToDateTime(date);
			this.regno = regNo;
			this.fill_data();
			strColumnName = "tax_number";
            switch(type)
            {
				case "매출세금계산서":
                    strColumnName = "tax_number";
                    break;
				case "거래명세표관리":
					strColumnName = "num";
					break;
            }
			IsSend = true;
		}

		private void REGISTER_Load(object sender, EventArgs e)
		{
			// Consumes IsSend once: finds the first row whose key column equals regno and whose
			// status is not '00', checks the list item whose Tag equals its num, and runs the send
			// path as if toolBarButton9 had been clicked. DoEvents lets the window repaint after
			// sending.
			if(IsSend)
			{
				#region :: 세금계산서 체크
				IsSend = false;
				string strNum = "";
				foreach (System.Data.DataRow dr in dt_data.Rows)
				{
					if (dr[strColumnName].ToString() == this.regno && dr["stat_code"].ToString()!="00")
					{
						strNum = dr["num"].ToString();
						break;
					}
				}
				if (strNum != "")
				{
					foreach (System.Windows.Forms.ListViewItem mItem in this.Listview.Items)
					{
						if (mItem.Tag.ToString() == strNum)
						{
							mItem.Checked = true;
							toolBar3_ButtonClick(sender, new ToolBarButtonClickEventArgs(this.toolBarButton9));
							Application.DoEvents();
							break;
						}
					}
				}
				#endregion
			}
		}
	}
}
