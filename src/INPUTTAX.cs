/*
 * Edits one trade document, a tax invoice or a transaction statement chosen by the type code given
 * to the constructor: a partner header, a list of product lines and their totals. Product lines
 * are kept twice and in step, as ListView items for display and as rows of Dt_product for saving
 * and printing, so every add, update and delete touches both at the same index. An existing record
 * is loaded through update_office_setting and update_product_setting, and a partner is filled in
 * through the search list, the lookup dialog or insert_office_setting. db_save writes the header
 * first, then the partner and the product rows; keyindex is -1 for a new record and holds the
 * database key afterwards. print_go reads print options from probe.xml, builds a DataSet of
 * partner, item, page-subtotal and config tables padded to whole pages, and hands it to
 * Print_tran. Most handlers catch exceptions and pass the text to exception(), which appends it to
 * err.log beside the executable instead of showing it.
 */
using System;
using System.IO;
using System.Collections;

using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;

namespace selvalin
{
	/// <summary>
	/// Summary description for INPUTTAX.
	/// </summary>
	public class INPUTTAX : Form{		
		//--------------------------선언-------
		DBCONN Dbconn;
		/// <summary>
		/// o_num is the partner's database number as text; it stays empty while the partner fields
		/// are only typed in, and print_go then takes the partner data from the text boxes instead
		/// of the database.
		/// </summary>
		public string o_num, o_name;

		/// <summary>
		/// Set from the preview element in probe.xml by xml_load; true shows the print form as a
		/// dialog, false sends it straight to Print_go.
		/// </summary>
		bool preview;

		/// <summary>
		/// One memo dialog is reused for the life of the form; Link_memo_Click copies one_memo and
		/// memo into it and back out on OK.
		/// </summary>
		INPUTMEMO memos;

		//출력시 데이터 테이블
		private DataSet Ds_data;
		/// <summary>
		/// Row i of Dt_product always describes ListView item i; List_add, List_update and
		/// delete_product keep that pairing, and db_save_tran_product, fix_product and make_datas
		/// rely on it.
		/// </summary>
		private DataTable Dt_product;
		
		/// <summary>
		/// These tables are recreated on each print_go call and added to Ds_data, so a second print
		/// starts from empty tables.
		/// </summary>
		private DataTable dt_datas, dt_checklist, dt_datas1;
		private DataTable dt_users, dt_users1;
		private DataTable dt_other;
		/// <summary>
		/// Holds one row of print options from probe.xml; it is created only inside xml_load, so
		/// print_go and make_datas must run after xml_load.
		/// </summary>
		private DataTable dt_config;
		/// <summary>
		/// One row of totals per printed page, created in print_go and filled by make_datas.
		/// </summary>
		private DataTable Dt_transub;
		//장부 리스트뷰 번호
		public ArrayList numbers;
		//불러온 데이터-상대 사무실
		string[] load_data;
		bool all_check;		//전장출력을 하기 위한 변수

		//상대방의 조회
		int[] o_numbers;
		/// <summary>
		/// A browser control kept out of view; Button_zipsearch_Click navigates it and
		/// Browser_NavigateComplete reads the address fields from the result page.
		/// </summary>
		private AxSHDocVw.AxWebBrowser Browser;

		/// <summary>
		/// Last accepted VAT rate in percent; when the rate text box holds anything other than
		/// plain digits, this value is written back into it.
		/// </summary>
		double baamount =10;
		/// <summary>
		/// -1 means the document has not been stored yet; db_save_tran adds on -1 and updates
		/// otherwise, and print_go passes it to tran_check2.
		/// </summary>
		long keyindex =-1;				//유일키
		/// <summary>
		/// Rows per printed page; xml_load lowers it to 12 when the tform element is not "0", and
		/// make_datas pads and numbers rows with it.
		/// </summary>
		int tax_count =13;

		//상품 리스트뷰 전역변수
		int p_num = 0;
		/// <summary>
		/// p_num and u_num above and below are the decimal places for prices and quantities, p_pro
		/// and u_pro the rounding modes used by com (0 Mathup, 1 Roundup, 2 cut off, 3 treated as
		/// 1); they stay 0 until xml_load reads the dot_ elements during a print.
		/// </summary>
		int p_pro = 0;
		int u_num = 0;
		int u_pro = 0;

		/// <summary>
		/// Read from search_lang in probe.xml and passed to every ADDPRODUCT2 dialog.
		/// </summary>
		int lang = 0;
		/// <summary>
		/// The constructor treats values below 4, exactly 4 and above 4 as three groups; 2, 3, 6
		/// and 7 also change the title, and 3 and 7 disable label3.
		/// </summary>
		int d_type = 0;		//거래명세서 타입 0:매출 1:매입
		/// <summary>
		/// one_memo is printed as an extra row in make_datas; both are saved with the header and
		/// edited through the memo dialog.
		/// </summary>
		string one_memo="", memo="";
		/// <summary>
		/// True while nothing has been changed since the last save; key presses and list edits set
		/// it false, and INPUTTAX_Closing asks before discarding when it is false.
		/// </summary>
		public bool form_exit = true;

		//디비 저장용 블록
		private bool block_double = true;

		private System.Windows.Forms.ComboBox Combobox_bamount;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.TextBox Textbox_baamount;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.Button Button_save;
		/// <summary>
		/// Created in Mylistview_setting rather than in InitializeComponent, so every use of it
		/// depends on that call in the constructor.
		/// </summary>
		private MyListView Listview;

		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button Button_1_search;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button Button_zipsearch;
		private System.Windows.Forms.TextBox Textbox_add2;
		private System.Windows.Forms.TextBox Textbox_add1;
		/// <summary>
		/// Although named as text boxes these are labels: fill_money writes comma-formatted totals
		/// into them and db_save_tran reads the total back with decom.
		/// </summary>
		private System.Windows.Forms.Label Textbox_bproduct_price;
		private System.Windows.Forms.Label Textbox_bsupply_price;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.TextBox Textbox_office;
		private System.Windows.Forms.TextBox Textbox_number;
		private System.Windows.Forms.TextBox Textbox_option2;
		private System.Windows.Forms.TextBox Textbox_option1;
		private System.Windows.Forms.TextBox Textbox_name;
		
		/// <summary>
		/// Zero width, so the seventh column is hidden from view.
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ContextMenu Contexmenu_product;
		private System.Windows.Forms.MenuItem Item_product_add;
		private System.Windows.Forms.MenuItem Item_product_fix;
		private System.Windows.Forms.MenuItem Item_product_del;
		private System.Windows.Forms.Label Label_tel;
		private System.Windows.Forms.TextBox Textbox_tel;
		private System.Windows.Forms.Button Button_savego;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.LinkLabel Link_del;
		private System.Windows.Forms.LinkLabel Link_fix;
		private System.Windows.Forms.LinkLabel Link_add;
		private System.Windows.Forms.ListBox Listbox_office;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.LinkLabel Link_print2;
		private System.Windows.Forms.LinkLabel Link_print;
		private System.Windows.Forms.LinkLabel Link_memo;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label Label_product;
		/// <summary>
		/// A one-pixel-wide, 16-pixel-high image list assigned as SmallImageList, which sets the
		/// height of the ListView rows.
		/// </summary>
		private System.Windows.Forms.ImageList i2;
		/// <summary>
		/// Shown by show_wait during printing and hidden at the end of print_go; its text is drawn
		/// in Panel_wait_Paint.
		/// </summary>
		private System.Windows.Forms.Panel Panel_wait;

		/// <summary>
		/// type becomes d_type and decides labels, window title, which fields are visible and
		/// whether the partner search list is wired.
		/// </summary>
		public INPUTTAX(DBCONN Dbconn, int type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Created once here and reused by Link_memo_Click.
			memos = new INPUTMEMO(false, 1);
			
			// Must run before anything touches Listview or Dt_product, including the SelectedIndex
			// assignment at the end of the constructor.
			Mylistview_setting();
			all_check = false;

			o_num = o_name = "";
			// The shared connection supplies every load, save and lookup in this form and its
			// dialogs.
			this.Dbconn = Dbconn;	
			d_type = type;
			numbers = new ArrayList();
			
			// The search list stays hidden until Textbox_office_KeyUp fills and shows it.
			Listbox_office.Visible = false;

			// Types below 4 show the recipient heading and hide the phone field and the full-page
			// print link.
			if(d_type<4)
			{
				label3.Text = "공급받는자";
				Link_print2.Visible = false;
				this.Text = "세금계산서 작성";
				
				// Types 2 and 3 get the sales-invoice title; 0 and 1 keep the general one.
				if(d_type==2 || d_type==3) this.Text = "매출세금계산서 작성";
				Label_tel.Visible = false;
				Textbox_tel.Visible = false;
			}
			else if(d_type==4)
			{
				// Only type 4 wires the search-list events, and Textbox_office_KeyUp only searches
				// for this type.
				Link_print2.Visible = true;
				this.Text = "거래명세서 작성";
				
				listbox_event_run();
			}
			else
			{
				// Types above 4 show the supplier heading and hide the phone field; 6 and 7 get
				// the purchase-invoice title.
				label3.Text = "공급자";
				Link_print2.Visible = false;
				this.Text = "세금계산서 작성";
				if(d_type==6 || d_type==7) this.Text = "매입세금계산서 작성";

				Label_tel.Visible = false;
				Textbox_tel.Visible = false;
			}
			
			//Text 보내기.
			Browser = new AxSHDocVw.AxWebBrowser();
			// Position 2000,2000 and size 0,0 keep the browser out of view while it still loads
			// pages.
			this.Controls.Add(Browser);
			Browser.Location = new Point(2000, 2000);
			Browser.Size = new Size(0, 0);
			Browser.TabIndex = 0;
			Browser.NavigateComplete2 +=

			new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(
			this.Browser_NavigateComplete);

			// With label3 disabled, Enter in the rate box saves the form instead of moving to the
			// partner field.
			if(type==3 || type==7)
			{
				label3.Enabled = false; 
			}

			//-------------------------------------------------------
			//-----------------색 변경 및 리스트뷰 변경---------------
			//-------------------------------------------------------
			style(this);
			
			// Setting the index raises SelectedIndexChanged; with an empty list that handler only
			// returns.
			Combobox_bamount.SelectedIndex = 0;
		}
		//폼 초기 생성자
		private void Mylistview_setting()
		{
			// Column order is number, name, standard, quantity, price, supply amount, hidden; code
			// elsewhere uses SubItems[1] to SubItems[5] by this order.
			Listview = new MyListView();
			((ListView.ColumnHeaderCollection)Listview.Columns).AddRange(new ColumnHeader[] {
																		   this.columnHeader7,
																		   this.columnHeader1,
																		   this.columnHeader2,
																		   this.columnHeader3,
																		   this.columnHeader4,
																		   this.columnHeader5,
																		   this.columnHeader8});

			// Eight columns; List_add and List_update set every column by name, and tax_price is
			// always "0" from those methods.
			Dt_product = new DataTable("product");

			Dt_product.Columns.Add("pname");
			Dt_product.Columns.Add("pstandard");
			Dt_product.Columns.Add("unit");
			Dt_product.Columns.Add("stock_price");
			Dt_product.Columns.Add("supply_price");
			Dt_product.Columns.Add("tax_price");
			Dt_product.Columns.Add("punit");
			Dt_product.Columns.Add("pcode");
			

			// The context menu's three items all go to Item_product_add_Click, which dispatches on
			// the menu index.
			Listview.ContextMenu = Contexmenu_product;

			Listview.FullRowSelect = true;
			Listview.GridLines = true;
			Listview.HideSelection = false;
			Listview.LabelWrap = false;
			Listview.Location = new System.Drawing.Point(4, 220);
			Listview.MultiSelect = false;
			Listview.Name = "Listview";
			Listview.Size = new System.Drawing.Size(544, 92);
			Listview.SmallImageList = this.i2;
			Listview.TabIndex = 17;
			Listview.View = System.Windows.Forms.View.Details;
			this.Controls.Add(this.Listview);

			// Double-click edits the selected line; Delete, Enter and Insert are mapped in
			// Listview_KeyDown.
			Listview.DoubleClick += new System.EventHandler(this.Link_fix_Click);
			Listview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Listview_KeyDown);
		}
		//리스트뷰 형식 셋팅 및 textbox이벤트 형성
		private void listbox_event_run()
		{
			// Wired only for type 4; they let the list be driven by keyboard and mouse and hide it
			// when focus leaves both the list and the text box.
			Listbox_office.KeyUp += new KeyEventHandler(Listbox_office_KeyUp);
			Listbox_office.SelectedValueChanged += new EventHandler(Listbox_office_SelectedValueChanged);
			Listbox_office.MouseUp += new MouseEventHandler(Listbox_office_MouseUp);
			Listbox_office.Leave +=new EventHandler(Listbox_office_Leave);
			Textbox_office.Leave +=new EventHandler(Textbox_search_Leave);
		}

		//상대방 조회 리스트
		private void Listbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter picks the selected partner, Up on the first item returns focus to the text
			// box, and any key with nothing selected hides the list.
			try
			{
                if (Listbox_office.SelectedIndex != -1)
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        Textbox_office.Text = Listbox_office.SelectedItem.ToString();
                        // o_numbers holds the keys in the same order as the list items, so the
                        // selected index gives the partner key.
                        load_office_data(Convert.ToInt32(o_numbers[Listbox_office.SelectedIndex]));
                        o_num = o_numbers[Listbox_office.SelectedIndex].ToString();
                        Listbox_office.Visible = false;
                    }
                    else if (e.KeyCode == Keys.Up && Listbox_office.SelectedItem == Listbox_office.Items[0])
                    {
                        // SelectAll lets the next typed character replace the search text.
                        Textbox_office.Focus();
                        Textbox_office.SelectAll();
                    }
                }
                else
                {
                    Textbox_office.Focus();
                    Listbox_office.Visible = false;
                }
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		/// <summary>
		/// Only mirrors the highlighted name into the text box; the partner is loaded on Enter or
		/// mouse up, not here.
		/// </summary>
		private void Listbox_office_SelectedValueChanged(object sender, System.EventArgs e)
		{//리스트박스에서 리스트변환시 텍스트 박스에 이벤트 전달
			try
			{
				if(Listbox_office.SelectedIndex!= -1)
				{
					Textbox_office.Text = Listbox_office.SelectedItem.ToString();
					Textbox_office.SelectAll(); 
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		/// <summary>
		/// A mouse click loads the partner at once, the same as Enter in the key handler.
		/// </summary>
		private void Listbox_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{//리스트박스가 마우스에 의해 업되면
			try
			{
				if(Listbox_office.SelectedItem!=null)
				{
					if(Listbox_office.Visible)		Listbox_office.Visible = false;
					Textbox_office.Text = Listbox_office.SelectedItem.ToString();
					load_office_data(Convert.ToInt32(o_numbers[Listbox_office.SelectedIndex]));
					o_num = o_numbers[Listbox_office.SelectedIndex].ToString();
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}		
		}
		/// <summary>
		/// Hides the list unless focus went back to the text box, so Up from the first item keeps
		/// it open.
		/// </summary>
		private void Listbox_office_Leave(object sender, System.EventArgs e)
		{//리스트가 리브 될때
			try 
			{
				if(!Textbox_office.Focused) Listbox_office.Visible =false;
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}		
		}
		/// <summary>
		/// The mirror of Listbox_office_Leave: the list stays open only while focus moves into it.
		/// </summary>
		private void Textbox_search_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if(!Listbox_office.Focused && Listbox_office.Visible)
					Listbox_office.Visible =false;
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		//상대방 조회 텍스트박스
		private void Textbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key code 229 returns at once, before the list is shown or searched.
			if((int)e.KeyCode==229){return;}
			
			Listbox_office.Visible = true;
			// The search, arrow and F12 handling below run only for type 4.
			if(d_type==4)
			{
				// Up and Down both move focus into the list and select its first item when it has
				// any.
				if(e.KeyCode==Keys.Up)
				{
					if(Listbox_office.Visible)
					{
						Listbox_office.Focus();

						if(Listbox_office.Items.Count!=0)
						{
							Listbox_office.SelectedItem = Listbox_office.Items[0];
						}
					}
				}
				else if(e.KeyCode==Keys.Down)
				{
					Listbox_office.Focus();
					//데이터 업무의 1행으로 데이터 테이블의 행이 이동
					if(Listbox_office.Items.Count!=0)
					{
						Listbox_office.SelectedItem = Listbox_office.Items[0];
					}
				}
				else if(e.KeyCode==Keys.F12)
				{
					// F12 opens the lookup dialog seeded with the typed text; a type below 5 opens
					// the sales lookup, the rest the purchase lookup.
					try
					{
						MULTISEARCH multi;
						if(d_type< 5)
						{
							multi = new MULTISEARCH("거래처매출",Textbox_office.Text, Dbconn);
						}
						else//6↑
						{
							multi = new MULTISEARCH("거래처매입",Textbox_office.Text, Dbconn);
						}
					
						if(Listbox_office.Visible)		Listbox_office.Visible = false;
					
						multi.ShowDialog(this);
						// The dialog result is used only when it is OK and a number was chosen;
						// the selected name replaces the typed text.
						if(multi.DialogResult==DialogResult.OK && multi.select_num!="")
						{
							Textbox_office.Text = multi.selectname;
							load_office_data(Convert.ToInt32(multi.select_num));
							o_num = multi.select_num;
						}
						multi.Dispose();
					}
					catch(Exception ea)
					{
						exception(ea.ToString());
					}				
				}
				else
				{
					// Enter closes the list and moves on to the phone field without searching.
					if(e.KeyCode==Keys.Enter)
					{
						Listbox_office.Visible = false;
						Textbox_tel.Focus();
						return;
					}
					try
					{
						// Every other key reruns the search on the current text, so the list
						// always reflects the latest characters.
						Listbox_office.Items.Clear();

						if(Textbox_office.Text.Trim()!="")
						{
							DataTable dt_search = new DataTable("aaa");
							// quick_search_office is given an empty second argument; the result's
							// first column is the key and its name column is displayed.
							dt_search = Dbconn.quick_search_office(Textbox_office.Text, ""); //조회숫자 무조건 전체

							// o_numbers is rebuilt on each search with the same length as the
							// result; for three matches it gets indexes 0 to 2 beside three list
							// items.
							o_numbers = new int[dt_search.Rows.Count];

							if(dt_search.Rows.Count != 0)
							{
								for(int i=0; i<dt_search.Rows.Count; i++)
								{
									o_numbers[i] = Convert.ToInt32(dt_search.Rows[i][0].ToString());
									Listbox_office.Items.Add(dt_search.Rows[i]["name"]);
								}
							}
							Listbox_office.Visible = true;
						}
						else
						{
							// Clearing the text hides the list instead of listing everything.
							if(Listbox_office.Visible)		Listbox_office.Visible = false;
						}
					}
					catch(Exception ea)
					{
						exception(ea.ToString());
					}
				}
			}
		}
		/// <summary>
		/// Walks the control tree recursively: buttons and labels get the system flat style, and
		/// every control except group boxes gets black text; children of panels are reached by the
		/// recursive call.
		/// </summary>
		private void style(System.Windows.Forms.Control parent)
		{
			try
			{
				foreach(Control ctrl in parent.Controls)
				{
					Button btn = ctrl as Button;
					GroupBox group = ctrl as GroupBox;
					Label label = ctrl as Label;

					if(btn!=null)
					{
						btn.FlatStyle = FlatStyle.System;
					}
					else if(label !=null)
					{
						label.FlatStyle = FlatStyle.System;
					}
	
					if(group==null)
					{
						ctrl.ForeColor= Color.Black;
					}
					style(ctrl);
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		/// <summary>
		/// Number of product lines currently in the list.
		/// </summary>
		public int list_count
		{
			get{return Listview.Items.Count;}
		}
		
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
		//원번으로 불러와서 셋팅
		public void update_office_setting(long num)
		{
			// Type 4 reads the header and both memos from the transaction tables; other types read
			// the header from the tax tables.
			try
			{
				if(d_type<4)
					load_data = Dbconn.tax_load_office(num);
				else if(d_type==4)
				{
					one_memo = Dbconn.tran_load_memo(num);
					memo = Dbconn.tran_load_addinfo(num);

					load_data = Dbconn.tran_load_office(num);
				}
				else
					load_data = Dbconn.tax_load_office(num);

				//각 컴포넌트별 업데이트
				dateTimePicker1.Value = Convert.ToDateTime(load_data[0]);

				// Index 0 of load_data is the date, 2 the VAT mode index and 3 to 10 the partner
				// fields; setting the mode reruns Combobox_bamount_SelectedIndexChanged.
				Combobox_bamount.SelectedIndex = Convert.ToInt32(load_data[2]);

				Textbox_office.Text = load_data[3];
				Textbox_name.Text = load_data[4];
				Textbox_number.Text = load_data[5];
				Textbox_add1.Text = load_data[6];
				Textbox_add2.Text = load_data[7];
				Textbox_option1.Text = load_data[8];
				Textbox_option2.Text = load_data[9];
				Textbox_tel.Text = load_data[10];
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}	
			// The print links are enabled even when loading failed, since these lines sit after
			// the catch.
			Link_print.Enabled = true;
			Link_print2.Enabled = true;
		}
		//원번으로 불러와서 셋팅
		public void update_product_setting(long num)
		{
			// Meant to follow update_office_setting for the same key.
			try
			{
				DataTable dt_product = new DataTable("product");
				dt_product = Dbconn.tran_load_product(num);
				// keyindex takes the loaded key so later saves update this record and print_go
				// numbers it.
				keyindex = num;
				//각 컴포넌트별 업데이트
				if(dt_product.Columns.Count != 0)
				{
					// Each loaded row is displayed through List_add, which also appends the
					// matching Dt_product row and recomputes totals.
					for(int i=0; i<dt_product.Rows.Count; i++)
					{
						DataRow dt =  dt_product.Rows[i];
						DataRow dr = Dt_product.NewRow();
						for(int j=0; j<dt_product.Columns.Count; j++)
						{
							dr[j] = dt[j];
						}
						// The database columns carry a p_ prefix; p_stock is passed as the unit
						// price.
						List_add(dt["p_name"].ToString(), dt["p_standard"].ToString(), 
							dt["p_unit"].ToString(), dt["p_stock"].ToString(), dt["p_punit"].ToString(), 
							dt["p_code"].ToString());
					}
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}	
		}
		//거래처 추가
		public void insert_office_setting(long num)
		{
			// Fills the partner fields for a new document from a chosen partner; tax_all_office
			// returns them at indexes 0 to 6, a different order from load_office_data.
			try
			{
				// This local array hides the load_data field for the rest of the method.
				string[] load_data = Dbconn.tax_all_office(num);
				o_num = num.ToString();
				o_name = load_data[0];
				//각 컴포넌트별 업데이트
				Textbox_office.Text         = load_data[0];
				Textbox_name.Text          = load_data[1];
				Textbox_number.Text         = load_data[2];
				Textbox_add1.Text           = load_data[3];
				Textbox_add2.Text           = load_data[4];
				Textbox_option1.Text        = load_data[5];
				Textbox_option2.Text        = load_data[6];
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}		
		}


		/// <summary>
		/// Designer layout; KeyPreview is set so INPUTTAX_KeyDown sees shortcut keys before the
		/// focused control.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(INPUTTAX));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Combobox_bamount = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.Textbox_baamount = new System.Windows.Forms.TextBox();
			this.Textbox_number = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.Button_save = new System.Windows.Forms.Button();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.Contexmenu_product = new System.Windows.Forms.ContextMenu();
			this.Item_product_add = new System.Windows.Forms.MenuItem();
			this.Item_product_fix = new System.Windows.Forms.MenuItem();
			this.Item_product_del = new System.Windows.Forms.MenuItem();
			this.Listbox_office = new System.Windows.Forms.ListBox();
			this.Textbox_add1 = new System.Windows.Forms.TextBox();
			this.Textbox_tel = new System.Windows.Forms.TextBox();
			this.Label_tel = new System.Windows.Forms.Label();
			this.Textbox_option2 = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.Textbox_option1 = new System.Windows.Forms.TextBox();
			this.Button_1_search = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.Textbox_name = new System.Windows.Forms.TextBox();
			this.Textbox_add2 = new System.Windows.Forms.TextBox();
			this.Button_zipsearch = new System.Windows.Forms.Button();
			this.Textbox_office = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.Textbox_bproduct_price = new System.Windows.Forms.Label();
			this.Textbox_bsupply_price = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.Button_savego = new System.Windows.Forms.Button();
			this.Link_del = new System.Windows.Forms.LinkLabel();
			this.Link_fix = new System.Windows.Forms.LinkLabel();
			this.Link_add = new System.Windows.Forms.LinkLabel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel15 = new System.Windows.Forms.Panel();
			this.label47 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.Link_print2 = new System.Windows.Forms.LinkLabel();
			this.Link_print = new System.Windows.Forms.LinkLabel();
			this.Link_memo = new System.Windows.Forms.LinkLabel();
			this.label24 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label54 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label56 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.Label_product = new System.Windows.Forms.Label();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.panel4.SuspendLayout();
			this.panel15.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// Combobox_bamount
			// 
			this.Combobox_bamount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_bamount.Items.AddRange(new object[] {
																  "부가세별도",
																  "부가세포함",
																  "면세율적용"});
			this.Combobox_bamount.Location = new System.Drawing.Point(368, 8);
			this.Combobox_bamount.Name = "Combobox_bamount";
			this.Combobox_bamount.Size = new System.Drawing.Size(108, 20);
			this.Combobox_bamount.TabIndex = 1;
			this.Combobox_bamount.Visible = false;
			this.Combobox_bamount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_bamount_KeyPress);
			this.Combobox_bamount.SelectedIndexChanged += new System.EventHandler(this.Combobox_bamount_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(304, 12);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 15);
			this.label5.TabIndex = 7;
			this.label5.Text = "부가세율:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label5.Visible = false;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CalendarFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.dateTimePicker1.CustomFormat = "YYYY-MM-DD";
			this.dateTimePicker1.Location = new System.Drawing.Point(88, 8);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(116, 21);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dateTimePicker1_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "작성일자:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(512, 12);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(12, 16);
			this.label40.TabIndex = 11;
			this.label40.Text = "%";
			this.label40.Visible = false;
			// 
			// Textbox_baamount
			// 
			this.Textbox_baamount.Location = new System.Drawing.Point(484, 8);
			this.Textbox_baamount.MaxLength = 4;
			this.Textbox_baamount.Name = "Textbox_baamount";
			this.Textbox_baamount.Size = new System.Drawing.Size(24, 21);
			this.Textbox_baamount.TabIndex = 2;
			this.Textbox_baamount.Text = "0";
			this.Textbox_baamount.Visible = false;
			this.Textbox_baamount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_baamount_KeyPress);
			this.Textbox_baamount.Leave += new System.EventHandler(this.Textbox_baamount_Leave);
			// 
			// Textbox_number
			// 
			this.Textbox_number.BackColor = System.Drawing.Color.White;
			this.Textbox_number.Location = new System.Drawing.Point(372, 32);
			this.Textbox_number.MaxLength = 10;
			this.Textbox_number.Name = "Textbox_number";
			this.Textbox_number.Size = new System.Drawing.Size(152, 21);
			this.Textbox_number.TabIndex = 8;
			this.Textbox_number.Text = "";
			this.Textbox_number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_number_KeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(284, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 15);
			this.label4.TabIndex = 4;
			this.label4.Text = "등록번호:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Button_cancel
			// 
			this.Button_cancel.Location = new System.Drawing.Point(472, 396);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 20;
			this.Button_cancel.Text = "취 소";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// Button_save
			// 
			this.Button_save.Location = new System.Drawing.Point(392, 396);
			this.Button_save.Name = "Button_save";
			this.Button_save.TabIndex = 19;
			this.Button_save.Text = "저 장";
			this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "번호";
			this.columnHeader7.Width = 40;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "품목명";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "규격";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "수량";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "단가";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 75;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "공급가액";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 90;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Width = 0;
			// 
			// Contexmenu_product
			// 
			this.Contexmenu_product.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.Item_product_add,
																								this.Item_product_fix,
																								this.Item_product_del});
			// 
			// Item_product_add
			// 
			this.Item_product_add.Index = 0;
			this.Item_product_add.Text = "새로운 상품 추가";
			this.Item_product_add.Click += new System.EventHandler(this.Item_product_add_Click);
			// 
			// Item_product_fix
			// 
			this.Item_product_fix.Index = 1;
			this.Item_product_fix.Text = "선택된 상품 변경";
			this.Item_product_fix.Click += new System.EventHandler(this.Item_product_add_Click);
			// 
			// Item_product_del
			// 
			this.Item_product_del.Index = 2;
			this.Item_product_del.Text = "선택된 상품 삭제";
			this.Item_product_del.Click += new System.EventHandler(this.Item_product_add_Click);
			// 
			// Listbox_office
			// 
			this.Listbox_office.ItemHeight = 12;
			this.Listbox_office.Location = new System.Drawing.Point(92, 28);
			this.Listbox_office.Name = "Listbox_office";
			this.Listbox_office.Size = new System.Drawing.Size(150, 52);
			this.Listbox_office.TabIndex = 4;
			// 
			// Textbox_add1
			// 
			this.Textbox_add1.BackColor = System.Drawing.Color.White;
			this.Textbox_add1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_add1.Location = new System.Drawing.Point(92, 56);
			this.Textbox_add1.MaxLength = 30;
			this.Textbox_add1.Name = "Textbox_add1";
			this.Textbox_add1.Size = new System.Drawing.Size(150, 21);
			this.Textbox_add1.TabIndex = 9;
			this.Textbox_add1.Text = "";
			this.Textbox_add1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_add1_KeyPress);
			// 
			// Textbox_tel
			// 
			this.Textbox_tel.BackColor = System.Drawing.Color.White;
			this.Textbox_tel.Location = new System.Drawing.Point(372, 8);
			this.Textbox_tel.MaxLength = 10;
			this.Textbox_tel.Name = "Textbox_tel";
			this.Textbox_tel.Size = new System.Drawing.Size(152, 21);
			this.Textbox_tel.TabIndex = 6;
			this.Textbox_tel.Text = "";
			this.Textbox_tel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_tel_KeyPress);
			// 
			// Label_tel
			// 
			this.Label_tel.Location = new System.Drawing.Point(284, 12);
			this.Label_tel.Name = "Label_tel";
			this.Label_tel.Size = new System.Drawing.Size(84, 15);
			this.Label_tel.TabIndex = 34;
			this.Label_tel.Text = "전화번호:";
			this.Label_tel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_option2
			// 
			this.Textbox_option2.BackColor = System.Drawing.Color.White;
			this.Textbox_option2.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_option2.Location = new System.Drawing.Point(372, 80);
			this.Textbox_option2.MaxLength = 30;
			this.Textbox_option2.Name = "Textbox_option2";
			this.Textbox_option2.Size = new System.Drawing.Size(152, 21);
			this.Textbox_option2.TabIndex = 13;
			this.Textbox_option2.Text = "";
			this.Textbox_option2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_option2_KeyPress);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(276, 84);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(92, 15);
			this.label18.TabIndex = 32;
			this.label18.Text = "종목:";
			this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_option1
			// 
			this.Textbox_option1.BackColor = System.Drawing.Color.White;
			this.Textbox_option1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_option1.Location = new System.Drawing.Point(92, 80);
			this.Textbox_option1.MaxLength = 30;
			this.Textbox_option1.Name = "Textbox_option1";
			this.Textbox_option1.Size = new System.Drawing.Size(150, 21);
			this.Textbox_option1.TabIndex = 12;
			this.Textbox_option1.Text = "";
			this.Textbox_option1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_option1_KeyPress);
			// 
			// Button_1_search
			// 
			this.Button_1_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_1_search.Location = new System.Drawing.Point(244, 8);
			this.Button_1_search.Name = "Button_1_search";
			this.Button_1_search.Size = new System.Drawing.Size(24, 22);
			this.Button_1_search.TabIndex = 5;
			this.Button_1_search.Text = "...";
			this.Button_1_search.Click += new System.EventHandler(this.Button_1_search_Click);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 84);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(80, 15);
			this.label17.TabIndex = 16;
			this.label17.Text = "업태:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_name
			// 
			this.Textbox_name.BackColor = System.Drawing.Color.White;
			this.Textbox_name.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_name.Location = new System.Drawing.Point(92, 32);
			this.Textbox_name.MaxLength = 30;
			this.Textbox_name.Name = "Textbox_name";
			this.Textbox_name.Size = new System.Drawing.Size(150, 21);
			this.Textbox_name.TabIndex = 7;
			this.Textbox_name.Text = "";
			this.Textbox_name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_name_KeyPress);
			// 
			// Textbox_add2
			// 
			this.Textbox_add2.BackColor = System.Drawing.Color.White;
			this.Textbox_add2.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_add2.Location = new System.Drawing.Point(282, 56);
			this.Textbox_add2.MaxLength = 30;
			this.Textbox_add2.Name = "Textbox_add2";
			this.Textbox_add2.Size = new System.Drawing.Size(242, 21);
			this.Textbox_add2.TabIndex = 11;
			this.Textbox_add2.Text = "";
			this.Textbox_add2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_add2_KeyPress);
			// 
			// Button_zipsearch
			// 
			this.Button_zipsearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_zipsearch.Location = new System.Drawing.Point(244, 56);
			this.Button_zipsearch.Name = "Button_zipsearch";
			this.Button_zipsearch.Size = new System.Drawing.Size(24, 22);
			this.Button_zipsearch.TabIndex = 10;
			this.Button_zipsearch.Text = "...";
			this.Button_zipsearch.Click += new System.EventHandler(this.Button_zipsearch_Click);
			// 
			// Textbox_office
			// 
			this.Textbox_office.BackColor = System.Drawing.Color.White;
			this.Textbox_office.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_office.Location = new System.Drawing.Point(92, 8);
			this.Textbox_office.MaxLength = 30;
			this.Textbox_office.Name = "Textbox_office";
			this.Textbox_office.Size = new System.Drawing.Size(150, 21);
			this.Textbox_office.TabIndex = 3;
			this.Textbox_office.Text = "";
			this.Textbox_office.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_office_KeyPress);
			this.Textbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_office_KeyUp);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 60);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(80, 15);
			this.label15.TabIndex = 4;
			this.label15.Text = "주소:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(4, 36);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 15);
			this.label9.TabIndex = 3;
			this.label9.Text = "성명(대표자):";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label14
			// 
			this.label14.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.label14.Location = new System.Drawing.Point(8, 12);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(80, 15);
			this.label14.TabIndex = 2;
			this.label14.Text = "상호(법인명):";
			this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_bproduct_price
			// 
			this.Textbox_bproduct_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bproduct_price.ForeColor = System.Drawing.Color.Black;
			this.Textbox_bproduct_price.Location = new System.Drawing.Point(404, 12);
			this.Textbox_bproduct_price.Name = "Textbox_bproduct_price";
			this.Textbox_bproduct_price.Size = new System.Drawing.Size(92, 16);
			this.Textbox_bproduct_price.TabIndex = 105;
			this.Textbox_bproduct_price.Text = "0";
			this.Textbox_bproduct_price.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_bsupply_price
			// 
			this.Textbox_bsupply_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bsupply_price.ForeColor = System.Drawing.Color.Black;
			this.Textbox_bsupply_price.Location = new System.Drawing.Point(76, 12);
			this.Textbox_bsupply_price.Name = "Textbox_bsupply_price";
			this.Textbox_bsupply_price.Size = new System.Drawing.Size(116, 16);
			this.Textbox_bsupply_price.TabIndex = 2;
			this.Textbox_bsupply_price.Text = "0";
			this.Textbox_bsupply_price.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Location = new System.Drawing.Point(12, 12);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 15);
			this.label6.TabIndex = 0;
			this.label6.Text = "공급가액 :";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label13
			// 
			this.label13.ForeColor = System.Drawing.Color.Black;
			this.label13.Location = new System.Drawing.Point(340, 12);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(62, 15);
			this.label13.TabIndex = 10;
			this.label13.Text = "합계금액 :";
			this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Button_savego
			// 
			this.Button_savego.Location = new System.Drawing.Point(312, 396);
			this.Button_savego.Name = "Button_savego";
			this.Button_savego.TabIndex = 18;
			this.Button_savego.Text = "저장후추가";
			this.Button_savego.Click += new System.EventHandler(this.Button_savego_Click);
			// 
			// Link_del
			// 
			this.Link_del.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_del.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_del.LinkColor = System.Drawing.Color.Black;
			this.Link_del.Location = new System.Drawing.Point(507, 204);
			this.Link_del.Name = "Link_del";
			this.Link_del.Size = new System.Drawing.Size(29, 12);
			this.Link_del.TabIndex = 16;
			this.Link_del.TabStop = true;
			this.Link_del.Text = "삭제";
			this.Link_del.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_del.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_del.Click += new System.EventHandler(this.Link_del_Click);
			// 
			// Link_fix
			// 
			this.Link_fix.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_fix.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_fix.LinkColor = System.Drawing.Color.Black;
			this.Link_fix.Location = new System.Drawing.Point(476, 204);
			this.Link_fix.Name = "Link_fix";
			this.Link_fix.Size = new System.Drawing.Size(29, 12);
			this.Link_fix.TabIndex = 15;
			this.Link_fix.TabStop = true;
			this.Link_fix.Text = "수정";
			this.Link_fix.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_fix.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_fix.Click += new System.EventHandler(this.Link_fix_Click);
			// 
			// Link_add
			// 
			this.Link_add.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_add.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_add.LinkColor = System.Drawing.Color.Black;
			this.Link_add.Location = new System.Drawing.Point(445, 204);
			this.Link_add.Name = "Link_add";
			this.Link_add.Size = new System.Drawing.Size(29, 12);
			this.Link_add.TabIndex = 14;
			this.Link_add.TabStop = true;
			this.Link_add.Text = "추가";
			this.Link_add.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_add.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_add.Click += new System.EventHandler(this.Link_add_Click);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel4.Controls.Add(this.panel15);
			this.panel4.Location = new System.Drawing.Point(4, 23);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(544, 39);
			this.panel4.TabIndex = 189;
			// 
			// panel15
			// 
			this.panel15.BackColor = System.Drawing.SystemColors.Control;
			this.panel15.Controls.Add(this.dateTimePicker1);
			this.panel15.Controls.Add(this.label2);
			this.panel15.Controls.Add(this.label5);
			this.panel15.Controls.Add(this.Combobox_bamount);
			this.panel15.Controls.Add(this.label40);
			this.panel15.Controls.Add(this.Textbox_baamount);
			this.panel15.Location = new System.Drawing.Point(1, 1);
			this.panel15.Name = "panel15";
			this.panel15.Size = new System.Drawing.Size(542, 37);
			this.panel15.TabIndex = 170;
			// 
			// label47
			// 
			this.label47.Font = new System.Drawing.Font("굴림", 5F);
			this.label47.Location = new System.Drawing.Point(8, 9);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(10, 10);
			this.label47.TabIndex = 191;
			this.label47.Text = "■";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(24, 7);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(64, 12);
			this.label21.TabIndex = 190;
			this.label21.Text = "기본정보";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(4, 85);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(544, 112);
			this.panel1.TabIndex = 192;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.Button_zipsearch);
			this.panel2.Controls.Add(this.Textbox_office);
			this.panel2.Controls.Add(this.label15);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.label14);
			this.panel2.Controls.Add(this.Listbox_office);
			this.panel2.Controls.Add(this.Textbox_add1);
			this.panel2.Controls.Add(this.Textbox_tel);
			this.panel2.Controls.Add(this.Label_tel);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.Textbox_option2);
			this.panel2.Controls.Add(this.label18);
			this.panel2.Controls.Add(this.Textbox_option1);
			this.panel2.Controls.Add(this.Button_1_search);
			this.panel2.Controls.Add(this.label17);
			this.panel2.Controls.Add(this.Textbox_name);
			this.panel2.Controls.Add(this.Textbox_number);
			this.panel2.Controls.Add(this.Textbox_add2);
			this.panel2.Location = new System.Drawing.Point(1, 1);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(542, 110);
			this.panel2.TabIndex = 170;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("굴림", 5F);
			this.label1.Location = new System.Drawing.Point(8, 71);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 10);
			this.label1.TabIndex = 194;
			this.label1.Text = "■";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 69);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 12);
			this.label3.TabIndex = 193;
			this.label3.Text = "공급받는자";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("굴림", 5F);
			this.label8.Location = new System.Drawing.Point(8, 206);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(10, 10);
			this.label8.TabIndex = 196;
			this.label8.Text = "■";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(24, 204);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 12);
			this.label10.TabIndex = 195;
			this.label10.Text = "상품추가";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Location = new System.Drawing.Point(4, 335);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(544, 41);
			this.panel3.TabIndex = 197;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.Control;
			this.panel5.Controls.Add(this.label6);
			this.panel5.Controls.Add(this.Textbox_bsupply_price);
			this.panel5.Controls.Add(this.label13);
			this.panel5.Controls.Add(this.Textbox_bproduct_price);
			this.panel5.Location = new System.Drawing.Point(1, 1);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(542, 39);
			this.panel5.TabIndex = 170;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("굴림", 5F);
			this.label11.Location = new System.Drawing.Point(8, 321);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(10, 10);
			this.label11.TabIndex = 199;
			this.label11.Text = "■";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(24, 319);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 12);
			this.label12.TabIndex = 198;
			this.label12.Text = "금액정보";
			// 
			// Link_print2
			// 
			this.Link_print2.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_print2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_print2.LinkColor = System.Drawing.Color.Black;
			this.Link_print2.Location = new System.Drawing.Point(427, 7);
			this.Link_print2.Name = "Link_print2";
			this.Link_print2.Size = new System.Drawing.Size(56, 12);
			this.Link_print2.TabIndex = 21;
			this.Link_print2.TabStop = true;
			this.Link_print2.Text = "전장출력";
			this.Link_print2.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_print2.Click += new System.EventHandler(this.Link_print2_Click);
			// 
			// Link_print
			// 
			this.Link_print.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_print.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_print.LinkColor = System.Drawing.Color.Black;
			this.Link_print.Location = new System.Drawing.Point(368, 7);
			this.Link_print.Name = "Link_print";
			this.Link_print.Size = new System.Drawing.Size(56, 12);
			this.Link_print.TabIndex = 22;
			this.Link_print.TabStop = true;
			this.Link_print.Text = "출력하기";
			this.Link_print.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_print.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_print.Click += new System.EventHandler(this.Link_print_Click);
			// 
			// Link_memo
			// 
			this.Link_memo.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_memo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_memo.LinkColor = System.Drawing.Color.Black;
			this.Link_memo.Location = new System.Drawing.Point(484, 7);
			this.Link_memo.Name = "Link_memo";
			this.Link_memo.Size = new System.Drawing.Size(56, 12);
			this.Link_memo.TabIndex = 23;
			this.Link_memo.TabStop = true;
			this.Link_memo.Text = "메모하기";
			this.Link_memo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_memo.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_memo.Click += new System.EventHandler(this.Link_memo_Click);
			// 
			// label24
			// 
			this.label24.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label24.Location = new System.Drawing.Point(540, 7);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(10, 12);
			this.label24.TabIndex = 203;
			this.label24.Text = "ll";
			this.label24.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label26
			// 
			this.label26.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label26.Location = new System.Drawing.Point(482, 7);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(2, 12);
			this.label26.TabIndex = 204;
			this.label26.Text = "|";
			this.label26.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label49
			// 
			this.label49.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label49.Location = new System.Drawing.Point(424, 7);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(2, 12);
			this.label49.TabIndex = 205;
			this.label49.Text = "|";
			this.label49.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label16
			// 
			this.label16.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label16.Location = new System.Drawing.Point(358, 7);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(10, 12);
			this.label16.TabIndex = 206;
			this.label16.Text = "ll";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label54
			// 
			this.label54.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label54.Location = new System.Drawing.Point(435, 204);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(10, 12);
			this.label54.TabIndex = 207;
			this.label54.Text = "ll";
			this.label54.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label19
			// 
			this.label19.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label19.Location = new System.Drawing.Point(536, 204);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(10, 12);
			this.label19.TabIndex = 208;
			this.label19.Text = "ll";
			this.label19.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label56
			// 
			this.label56.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label56.Location = new System.Drawing.Point(507, 204);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(2, 12);
			this.label56.TabIndex = 209;
			this.label56.Text = "|";
			this.label56.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label20
			// 
			this.label20.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label20.Location = new System.Drawing.Point(474, 204);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(2, 12);
			this.label20.TabIndex = 210;
			this.label20.Text = "|";
			this.label20.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Label_product
			// 
			this.Label_product.Location = new System.Drawing.Point(84, 204);
			this.Label_product.Name = "Label_product";
			this.Label_product.Size = new System.Drawing.Size(72, 12);
			this.Label_product.TabIndex = 211;
			this.Label_product.Text = "( 0 품목)";
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.Color.White;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point(144, 100);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new System.Drawing.Size(256, 52);
			this.Panel_wait.TabIndex = 212;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
			// 
			// INPUTTAX
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(554, 428);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.Label_product);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.label56);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label54);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.label49);
			this.Controls.Add(this.label26);
			this.Controls.Add(this.label24);
			this.Controls.Add(this.Link_memo);
			this.Controls.Add(this.Link_print);
			this.Controls.Add(this.Link_print2);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label47);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.Link_del);
			this.Controls.Add(this.Link_fix);
			this.Controls.Add(this.Link_add);
			this.Controls.Add(this.Button_savego);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_save);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTTAX";
			this.ShowInTaskbar = false;
			this.Text = "세금계산서 작성";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.INPUTTAX_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTTAX_Closing);
			this.panel4.ResumeLayout(false);
			this.panel15.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		//-------------------------------------------------------
		//------------------------이벤트-------------------------

		
		//우편번호 찾기
		private void Button_zipsearch_Click(object sender, System.EventArgs e)
		{
			// The address fields are filled later, in Browser_NavigateComplete, once the lookup
			// page reaches its result page.
			Browser.Navigate("http://www.zipcode-lookup.example/zipcode.html");
		}
		//다중검색
		private void Button_1_search_Click(object sender, System.EventArgs e)
		{
			// Same lookup as F12 in the search box but opened with empty search text; also
			// reachable with Ctrl+O.
			try
			{
				MULTISEARCH multi;
				// Types below 5 look up sales partners, the rest purchase partners.
				if(d_type< 5)
				{
					multi = new MULTISEARCH("거래처매출","", Dbconn);
				}
				else//6↑
				{
					multi = new MULTISEARCH("거래처매입","", Dbconn);
				}

				multi.ShowDialog(this);
				if(multi.DialogResult==DialogResult.OK && multi.select_num!="")
				{
					Textbox_office.Text = multi.selectname;
					load_office_data(Convert.ToInt32(multi.select_num));
					o_num = multi.select_num;
				}
				multi.Dispose();
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		
		//리스트뷰 추가
		public void List_add(string pname, string pstandard, string unit, string price, string punit, string pcode)
		{
			// Adds one product line to both the ListView and Dt_product and refreshes the totals;
			// quantity and price arrive as strings and must parse as numbers.
			try
			{
				// Line number is the count before adding, so the new item is numbered one higher
				// than the last.
				ListViewItem lvi = new ListViewItem(Convert.ToString(Listview.Items.Count+1));
				DataRow dr = Dt_product.NewRow();
				dr["pname"]           = pname;
				dr["pstandard"]       = pstandard;
				dr["unit"]            = unit;
				dr["punit"]           = punit;
				dr["stock_price"]     = price;
				dr["pcode"]           = pcode;
				lvi.SubItems.Add(pname);
				lvi.SubItems.Add(pstandard);
				// Quantity and price are shown with the digit and rounding settings of com, using
				// the unit and price settings respectively.
				lvi.SubItems.Add( com(unit, true, "unit") );
				lvi.SubItems.Add( com(price ,true, "price"));
						
				// The list shows the supply amount through com_clong with commas, which rounds
				// half away from zero; for quantity 3 and price 1500.4 the product 4501.2 is shown
				// as "4,501".
				lvi.SubItems.Add( com_clong( ( Convert.ToDouble( unit ) * Convert.ToDouble( price )).ToString(), true));

				// The stored amount uses com_clong without commas, which goes through Mathup; the
				// same 4501.2 is stored as "4502", so the list and Dt_product can differ by one.
				dr["supply_price"] = com_clong((Convert.ToDouble( unit ) * Convert.ToDouble(price)).ToString(), false);
				// Tax per line is fixed at zero here; only the rate handlers write a tax column in
				// the list.
				dr["tax_price"]    = "0";

				// Item and row are appended together, keeping index i the same in both.
				Listview.Items.Add(lvi);
				Dt_product.Rows.Add(dr);
				form_exit = false;
			
				// Totals are recomputed from the list's supply column after every change.
				fill_money();

				// Selecting and scrolling to the new last item keeps it visible for the next edit.
				Listview.Items[Listview.Items.Count-1].Selected = true;
				Listview.Items[Listview.Items.Count-1].Focused = true;
				Listview.EnsureVisible(Listview.Items.Count-1);
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}

		}
		/// <summary>
		/// number indexes both the ListView and Dt_product; the supply amount is recomputed from
		/// the new quantity and price.
		/// </summary>
		public void List_update(int number, string pname, string pstandard, string unit, string price, string punit, string pcode)
		{
			try
			{
				// Rows[number] throws for an index outside the list; the catch logs it.
				DataRow dr=Dt_product.Rows[number];
				
				dr["pname"]           = pname;
				dr["pstandard"]       = pstandard;
				dr["unit"]            = unit;
				dr["punit"]           = punit;
				dr["stock_price"]     = price;
				dr["pcode"]           = pcode;
						
				Listview.Items[number].SubItems[1].Text = pname;
				Listview.Items[number].SubItems[2].Text = pstandard;
				Listview.Items[number].SubItems[3].Text = com(unit, true, "unit");
				Listview.Items[number].SubItems[4].Text = com(price, true, "price");
						
				Listview.Items[number].SubItems[5].Text  = com_clong(( Convert.ToDouble( unit ) * Convert.ToDouble( price )).ToString(),true);

				dr["supply_price"] = com_clong((Convert.ToDouble( unit ) * Convert.ToDouble(price)).ToString(),false);
				dr["tax_price"]    = "0";
				
				fill_money();
				form_exit = false;

				Listview.Items[Listview.Items.Count-1].Selected = true;
				Listview.Items[Listview.Items.Count-1].Focused = true;
				Listview.EnsureVisible(Listview.Items.Count-1);
		
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		/// <summary>
		/// num is not used; the call only disables label3, giving the same Enter behaviour as types
		/// 3 and 7.
		/// </summary>
		public void setting(string num)
		{
			label3.Enabled =false;
		}
		/// <summary>
		/// Renumbers the first column after a deletion; deleting item 2 of four leaves 1, 3, 4,
		/// which become 1, 2, 3.
		/// </summary>
		private void ListArr()
		{
			try 
			{
				for(int x = 0; x< Listview.Items.Count;x++)
				{
					Listview.Items[x].Text = (x+1).ToString();
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		//상대 사무실 불러오기
		public void load_office_data(int number)
		{
			// Db_office_load returns the name at 1, representative at 4, phone at 5, registration
			// number at 6, addresses at 11 and 12 and business fields at 14 and 15.
			o_num = number.ToString();
			// There is no try block here; exceptions go to the calling handler's catch.
			string[] data= Dbconn.Db_office_load(number);

			Textbox_number.Text        = data[6];
			Textbox_office.Text         = data[1];
			o_name = data[1];
			Textbox_name.Text          = data[4];
			Textbox_add1.Text           = data[11];
			Textbox_add2.Text           = data[12];
			Textbox_option1.Text        = data[14];
			Textbox_option2.Text        = data[15];
			Textbox_tel.Text            = data[5];
		}
		//상대 사무실 불러오기
		private void Fill_office_data()
		{
			//데이터 호출
			dt_users1 = Dbconn.Crystal_member(o_num, 0, true);  
		}
		//저장하기
		private void Button_save_Click(object sender, System.EventArgs e)
		{
			// Closing only follows a successful save; keyindex and form_exit are set first so
			// INPUTTAX_Closing does not ask.
			if(!db_save()) return;
			keyindex = Dbconn.keyindex;
			form_exit = true;
			Close();
		}
		/// <summary>
		/// Returns false only when the header step reports failure; exceptions from the later steps
		/// are caught and logged, and true is still returned.
		/// </summary>
		private bool db_save()
		{
			try
			{
				// The partner and product steps run only once the header is stored, since they
				// attach to its keyindex; each catches its own errors. keyindex is read back after.
				if(!db_save_tran())
				{
					MessageBox.Show("저장하지 못했습니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				db_save_tran_office();
				db_save_tran_product();
				// Dbconn.keyindex is read after all steps, so callers see the key of the stored
				// header.
				keyindex = Dbconn.keyindex;
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			return true;
		}
		//tran_
		private bool db_save_tran()
		{
			// Chooses add or update by keyindex and returns the connection's result; an exception
			// is logged and gives false.
			try
			{
				if(keyindex == -1)
				{//추가
					// The total is taken from the label with commas removed; the date is formatted
					// with "u", whose first ten characters are the year, month and day.
					return Dbconn.tran_add(keyindex, d_type, o_num, decom(Textbox_bproduct_price.Text) ,
						Combobox_bamount.SelectedIndex, Textbox_baamount.Text, dateTimePicker1.Value.ToString("u").Substring(0,10), one_memo, memo);
				}
				else
				{//업데이트 
					return Dbconn.tran_update(keyindex, d_type, o_num, decom(Textbox_bproduct_price.Text) ,
						Combobox_bamount.SelectedIndex, Textbox_baamount.Text, dateTimePicker1.Value.ToString("u").Substring(0,10), one_memo, memo);
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			return false;
		}
		//tran_
		private void db_save_tran_office()
		{
			// keyindex still holds its value from before the header was saved, so a new document
			// takes the add path here too.
			try
			{
				if(keyindex == -1)
				{//추가
					Dbconn.tran_office_add(Textbox_number.Text, Textbox_office.Text, 
						Textbox_name.Text, Textbox_add1.Text, Textbox_add2.Text, 
						Textbox_option1.Text, Textbox_option2.Text,Textbox_tel.Text);
				}
				else
				{//업데이트 
					Dbconn.tran_office_update(Textbox_number.Text, Textbox_office.Text, 
						Textbox_name.Text, Textbox_add1.Text, Textbox_add2.Text, 
						Textbox_option1.Text, Textbox_option2.Text,Textbox_tel.Text);
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		//tran_product_
		private void db_save_tran_product()
		{
			// On an update all stored lines for the key are deleted first, then every current line
			// is inserted again.
			try
			{
				if(keyindex != -1)
				{//업데이트 
					Dbconn.tran_product_del(keyindex);
				}

				// Iterates by ListView count but reads Dt_product rows, relying on the two having
				// the same length and order.
				for(int i=0; i<Listview.Items.Count;i++)
				{
					DataRow dr=Dt_product.Rows[i];
					//추가
					Dbconn.tran_product_add(dr["pname"].ToString(), dr["pstandard"].ToString(), 
					dr["unit"].ToString(), dr["stock_price"].ToString(), dr["supply_price"].ToString(), 
						dr["tax_price"].ToString(), dr["punit"].ToString(), dr["pcode"].ToString());
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		//-----------------------------------------------
		//----------------인쇄 처리-----------------------
		//-----------------------------------------------
		private void print_go()
		{
			// Order matters: xml_load fills dt_config, preview and tax_count before the user,
			// other and item tables are built from them.
			try
			{
				// The wait panel is painted immediately because the rest of the work runs on the
				// UI thread.
				show_wait();
				Ds_data       = new DataSet();
				dt_datas      = new DataTable("datas"); 
				dt_checklist  = new DataTable("checklist");
				dt_datas1     = new DataTable("datas1");
				dt_users1     = new DataTable("users1");
				dt_users      = new DataTable("users");
				dt_other      = new DataTable("other");
				
				xml_load();//폼 정보호출
				// Fill_office_data loads dt_users1 from Crystal_member for o_num; its row 0
				// supplies both the supplier and the stored partner columns.
				Fill_office_data();
			
				//------사용자 정보-------------
				DataRow dr;
				// Types below 4 print Crystal_member's table as is, overwriting its partner
				// columns with the typed fields when no partner number is set.
				if(d_type<4)
				{
					dt_users = dt_users1;
					if(o_num == "")
					{
						dt_users.Rows[0]["cnumber"]  = Textbox_number.Text;
						dt_users.Rows[0]["cnames"]   = Textbox_office.Text;
						dt_users.Rows[0]["cname"]    = Textbox_name.Text;
						dt_users.Rows[0]["caddress"] = Textbox_add1.Text +" "+Textbox_add2.Text;
						dt_users.Rows[0]["coption1"] = Textbox_option1.Text;
						dt_users.Rows[0]["coption2"] = Textbox_option2.Text;
						dt_users.Rows[0]["cphone"] = Textbox_tel.Text;
					}
				}
				else
				{
					//-------------------틀 만들기
					dt_users.Columns.Add("snumber");
					// The other types build their own table: s columns for the supplier, c columns
					// for the partner, plus fax, office and a byte-array stamp.
					dt_users.Columns.Add("snames");
					dt_users.Columns.Add("sname");
					dt_users.Columns.Add("sphone");
					dt_users.Columns.Add("saddress");
					dt_users.Columns.Add("soption1");
					dt_users.Columns.Add("soption2");
					
					dt_users.Columns.Add("cnumber");
					dt_users.Columns.Add("cnames");
					dt_users.Columns.Add("cname");
					dt_users.Columns.Add("cphone");
					dt_users.Columns.Add("caddress");
					dt_users.Columns.Add("coption1");
					dt_users.Columns.Add("coption2");
					
					dt_users.Columns.Add("sfax");
					dt_users.Columns.Add("office");

					dt_users.Columns.Add("stamp", Type.GetType("System.Byte[]"));
			
					dr = dt_users.NewRow(); 
			
					// Without a partner number the partner columns come from the text boxes,
					// otherwise from the loaded row.
					if(o_num == "")
					{
						dr["cnumber"]  = Textbox_number.Text;
						dr["cnames"]   = Textbox_office.Text;
						dr["cname"]    = Textbox_name.Text;
						dr["cphone"]   = Textbox_tel.Text;
						dr["caddress"] = Textbox_add1.Text +" "+Textbox_add2.Text;
						dr["coption1"] = Textbox_option1.Text;
						dr["coption2"] = Textbox_option2.Text;
					}
					else
					{
						dr["cnumber"]  = dt_users1.Rows[0]["cnumber"];
						dr["cnames"]   = dt_users1.Rows[0]["cnames"];
						dr["cname"]    = dt_users1.Rows[0]["cname"];
						dr["cphone"]   = dt_users1.Rows[0]["cphone"];
						dr["caddress"] = dt_users1.Rows[0]["caddress"];
						dr["coption1"] = dt_users1.Rows[0]["coption1"];
						dr["coption2"] = dt_users1.Rows[0]["coption2"];
					}
					
					dr["snumber"]  = dt_users1.Rows[0]["snumber"];
					dr["snames"]   = dt_users1.Rows[0]["snames"];
					dr["sname"]    = dt_users1.Rows[0]["sname"];
					dr["sphone"]   = dt_users1.Rows[0]["sphone"];
					dr["saddress"] = dt_users1.Rows[0]["saddress"];
					dr["soption1"] = dt_users1.Rows[0]["soption1"];
					dr["soption2"] = dt_users1.Rows[0]["soption2"];
					
					dr["sfax"]     = "";
					dr["office"]   = "";
					// Types 6 and 7 leave the stamp column unset.
					if(d_type != 7 && d_type != 6)
						dr["stamp"] = dt_users1.Rows[0]["stamp"];
					dt_users.Rows.Add(dr);
				}
			
				//-------기타 저장용-------
				dt_other.Columns.Add("year");
				dt_other.Columns.Add("month");
				dt_other.Columns.Add("day");
				dt_other.Columns.Add("tran_number");
				dt_other.Columns.Add("tran_bremain");
				dt_other.Columns.Add("tran_remain");
				dt_other.Columns.Add("tax_check");

				dr = dt_other.NewRow();
				dr["year"] = dateTimePicker1.Value.Year;
				dr["month"]= dateTimePicker1.Value.Month;
				dr["day"]  = dateTimePicker1.Value.Day;
				// tran_check2 returns the number printed for this document, looked up by keyindex.
				dr["tran_number"] = Dbconn.tran_check2(keyindex.ToString());
				double remain = 0;
				// A balance is computed only for a stored partner, and printed only when
				// tranremain1 in probe.xml is "True"; otherwise the column is blank.
				if(o_num != "")
				{
					
					remain = Dbconn.tran_office_nright(o_num, 
						dateTimePicker1.Value.ToString("u").Substring(0,10), -1, 
						dt_config.Rows[0]["tranremain3"].ToString());
					if(dt_config.Rows[0]["tranremain1"].ToString()=="True")
					{
						dr["tran_bremain"] = com_clong(remain.ToString(), true);
					}
					else
					{
						dr["tran_bremain"] = "";
					}
				}
				else
				{
					dr["tran_bremain"] = "";
				}
				dr["tran_remain"] = "";
				dr["tax_check"]   = "false";

				dt_other.Rows.Add(dr);
				// Created before make_datas, which adds the page subtotal rows to it.
				Dt_transub = new DataTable("tran_sub");
				Dt_transub.Columns.Add("all_supply");
				Dt_transub.Columns.Add("all_tax");
				Dt_transub.Columns.Add("all_total");
				Dt_transub.Columns.Add("sub_num");

				make_datas();
				data1_fill();
			
				//------------테이블 추가
				Ds_data.Tables.Add (dt_users);
				Ds_data.Tables.Add (dt_datas);
				Ds_data.Tables.Add (dt_datas1);
				Ds_data.Tables.Add (dt_other);
				Ds_data.Tables.Add (dt_checklist);
				Ds_data.Tables.Add (Dt_transub);

				string form_name="";

				// The full-page link selects the second form layout; all_check also changes page
				// numbering in make_datas.
				if(all_check)
				{
					form_name = "거래명세표2";
				}
				else
				{
					form_name = "거래명세표";
				}
				
				///계산서 출력
				Print_tran uu = new Print_tran();
				// The print form is disposed whether it was shown or printed directly.
				try
				{
					uu.setting_basic(form_name, Ds_data);
					uu.user = "관리자";
					if(preview) uu.ShowDialog();
					else        uu.Print_go();
				}
				finally
				{
					if( uu != null )
						uu.Dispose();
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}		
			// Reached after the catch, so the wait panel is hidden even when printing failed.
			Panel_wait.Visible = false;
		}
		//계산서 출력을 위한 공급가액을 입력
		private void data1_fill()
		{
			// Builds a single row with totals and four empty item slots; the tax total is fixed at
			// "0" and the supply and grand totals are copied from the labels.
			try
			{
				dt_datas1.Columns.Add("sum_supply");
				dt_datas1.Columns.Add("sum_tex");
				dt_datas1.Columns.Add("tex_total");
			
				dt_datas1.Columns.Add("etc");
			
				dt_datas1.Columns.Add("month_0");
				dt_datas1.Columns.Add("day_0");
				dt_datas1.Columns.Add("product_0");
				dt_datas1.Columns.Add("unit_0");
				dt_datas1.Columns.Add("price_0");
				dt_datas1.Columns.Add("supply_0");
				dt_datas1.Columns.Add("tax_0");
				dt_datas1.Columns.Add("month_1");
				dt_datas1.Columns.Add("day_1");
				dt_datas1.Columns.Add("product_1");
				dt_datas1.Columns.Add("unit_1");
				dt_datas1.Columns.Add("price_1");
				dt_datas1.Columns.Add("supply_1");
				dt_datas1.Columns.Add("tax_1");
				dt_datas1.Columns.Add("month_2");
				dt_datas1.Columns.Add("day_2");
				dt_datas1.Columns.Add("product_2");
				dt_datas1.Columns.Add("unit_2");
				dt_datas1.Columns.Add("price_2");
				dt_datas1.Columns.Add("supply_2");
				dt_datas1.Columns.Add("tax_2");
				dt_datas1.Columns.Add("month_3");
				dt_datas1.Columns.Add("day_3");
				dt_datas1.Columns.Add("product_3");
				dt_datas1.Columns.Add("unit_3");
				dt_datas1.Columns.Add("price_3");
				dt_datas1.Columns.Add("supply_3");
				dt_datas1.Columns.Add("tax_3");
			
				// Every column starts as an empty string so unused slots print blank.
				DataRow dr = dt_datas1.NewRow();
				for(int i=0; i<dt_datas1.Columns.Count; i++)
				{
					dr[i] = "";
				}

				dt_datas1.Rows.Add(dr);
				dt_datas1.Rows[0]["sum_supply"] = Textbox_bsupply_price.Text;
				dt_datas1.Rows[0]["sum_tex"] = "0";
				dt_datas1.Rows[0]["tex_total"] = Textbox_bproduct_price.Text;
				dt_datas1.Rows[0]["etc"] = "영수";
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		private void make_datas()
		{
			// Builds the item rows, one subtotal row per page in Dt_transub, blank padding to a
			// whole page, and page indexes in the number column.
			dt_datas = new DataTable("datas");
			dt_datas.Columns.Add("번호");
			dt_datas.Columns.Add("구분");
			dt_datas.Columns.Add("상품명");
			dt_datas.Columns.Add("규격");
			dt_datas.Columns.Add("상세규격");
			dt_datas.Columns.Add("단위");
			dt_datas.Columns.Add("수량");
			dt_datas.Columns.Add("단가");
			dt_datas.Columns.Add("공급가액");
			dt_datas.Columns.Add("세액");
			dt_datas.Columns.Add("메모");
			dt_datas.Columns.Add("제품코드");
			try
			{
				DataRow dr;
				// Types below 4 and an empty list get one blank placeholder row numbered 0 instead
				// of item rows.
				if(d_type<4 || Listview.Items.Count==0 )
				{
					dr = dt_datas.NewRow();
					for(int i=0; i<dt_datas.Columns.Count; i++)
					{
						dr[i] = "";
					}
					dr[0] = 0;
					dt_datas.Rows.Add(dr);

				}
				else
				{
					// The extra numbers column holds the one-based line number.
					dt_datas.Columns.Add("numbers"); // <--거래원장에서 테이블 추가
					for(int i=0; i<Listview.Items.Count; i++)
					{
						dr = dt_datas.NewRow();
						ListViewItem lvi = Listview.Items[i];
						dr["번호"]    = lvi.SubItems[0].Text;
						dr["구분"]    = "매출";
				
						dr["상품명"]  = lvi.SubItems[1].Text;
						dr["규격"]    = lvi.SubItems[2].Text;
						dr["상세규격"] = "";
						// Unit and product code are not shown in the list, so they are read from
						// the Dt_product row at the same index.
						dr["단위"]    = Dt_product.Rows[i]["punit"];
						dr["수량"]    = lvi.SubItems[3].Text;
						dr["단가"]    = lvi.SubItems[4].Text;
						dr["공급가액"] = lvi.SubItems[5].Text;
						dr["세액"]    = "0";
					
						dr["제품코드"] = Dt_product.Rows[i]["pcode"];
						dr["numbers"]  = i+1;
						dt_datas.Rows.Add(dr);
					}
					//----메모표시부
					if(one_memo != "" || dt_datas.Rows.Count == 0)
					{
						// A non-empty memo becomes an extra row with number 0 and the memo text in
						// the product code column.
						dr = dt_datas.NewRow();
						for(int i=0; i<dt_datas.Columns.Count; i++)
						{
							dr[i] = "";
						}
						dr["번호"] = 0;
						dr["제품코드"] = one_memo;
						dt_datas.Rows.Add(dr);
					}
					else if(dt_config.Rows[0]["tranmemocheck"].ToString()=="True")
					{
						// Without a memo, the configured memo text is added instead when
						// tranmemocheck is "True".
						dr = dt_datas.NewRow();
						dr["번호"] = 0;
						dr["제품코드"] = dt_config.Rows[0]["tranmemo"];
						dt_datas.Rows.Add(dr);
					}
				}

				//계산
				if(dt_datas.Rows.Count != 0)
				{
					double all_supply = 0;
					double all_tax = 0;

					int num = 0;
					// Totals accumulate over all rows; at every page start after the first a
					// subtotal row is written for the rows before it.
					for(int i=0; i<dt_datas.Rows.Count; i++)
					{
						// With tax_count 13 and 20 rows, a subtotal with sub_num 0 is written at
						// row 13 and the final row after the loop gets sub_num 1.
						if(i != 0 && i%tax_count==0)
						{
							//공급금액, 세율, 합계
							if(dt_config.Rows[0]["tranresult"].ToString()=="2")
							{
								// tranresult "2" writes blank subtotals; other values write the
								// running sums.
								dr = Dt_transub.NewRow();
								dr["all_supply"] = " ";
								dr["all_tax"]    = " ";
								dr["all_total"]  = " ";
								dr["sub_num"]    = num;
								Dt_transub.Rows.Add(dr);
							}
							else
							{
								dr = Dt_transub.NewRow();
								dr["all_supply"] = com_clong(all_supply.ToString(),true);
								// trantax decides whether page subtotals show the tax; the final
								// row after the loop shows it in every case.
								if(dt_config.Rows[0]["trantax"].ToString()=="True")
								{
									dr["all_tax"]    = com_clong(all_tax.ToString() ,true);
								}
								else
								{
									dr["all_tax"]    = "";
								}
								dr["all_total"]  = com_clong( (all_supply + all_tax).ToString() ,true);
								dr["sub_num"]    = num;
								Dt_transub.Rows.Add(dr);
								//초기화
								if(dt_config.Rows[0]["tranresult"].ToString()=="0")
								{
									// tranresult "0" resets the sums per page; any other value
									// keeps them running, so later pages show cumulative totals.
									all_supply = 0;
									all_tax = 0;
								}
							}
							num++;
							// A row named as a discount subtracts its amount, a row named as a
							// card fee adds nothing, and blank amounts are skipped.
							if((dt_datas.Rows[i]["공급가액"].ToString() != ""))
							{
								if(dt_datas.Rows[i]["상품명"].ToString() == "할인액")
								{
									all_supply -= Convert.ToDouble(dt_datas.Rows[i]["공급가액"].ToString());
								}
								else if(dt_datas.Rows[i]["상품명"].ToString() == "카드수수료")
								{
								}
								else
								{
									all_supply += Convert.ToDouble(dt_datas.Rows[i]["공급가액"].ToString());
								}
							}
							if((dt_datas.Rows[i]["세액"].ToString() != ""))
							{
								all_tax += Convert.ToDouble(dt_datas.Rows[i]["세액"].ToString());
							}
						}
						else
						{
							if((dt_datas.Rows[i]["공급가액"].ToString() != ""))
							{
								if(dt_datas.Rows[i]["상품명"].ToString() == "할인액")
								{
									all_supply -= Convert.ToDouble(dt_datas.Rows[i]["공급가액"].ToString());
								}
								else if(dt_datas.Rows[i]["상품명"].ToString() == "카드수수료")
								{

								}
								else
								{
									all_supply += Convert.ToDouble(dt_datas.Rows[i]["공급가액"].ToString());
								}
							}
							if((dt_datas.Rows[i]["세액"].ToString() != ""))
							{
								all_tax += Convert.ToDouble(dt_datas.Rows[i]["세액"].ToString());
							}
						}
					}

					// The last page's subtotal row is always added once there is at least one row.
					dr = Dt_transub.NewRow();
					dr["all_supply"] = com_clong(all_supply.ToString(),true);
					dr["all_tax"]    = com_clong(all_tax.ToString(),true);
					dr["all_total"]  = com_clong((all_supply + all_tax).ToString(), true);
					dr["sub_num"]    = num;
					Dt_transub.Rows.Add(dr);
				
					// Pads with blank rows to a multiple of tax_count; 20 rows with tax_count 13
					// leave a remainder of 7, so 6 rows are added for 26 in total.
					if(dt_datas.Rows.Count % tax_count != 0 )
					{
						int all_remain = 0;
						int all_plus = 0;
						all_remain = (dt_datas.Rows.Count % tax_count);
						all_plus = (tax_count - all_remain);
						if(all_plus != 0)
						{
							for (int i=0; i<all_plus; i++)
							{
								dr = dt_datas.NewRow();
								for(int j=0; j<dt_datas.Columns.Count; j++)
								{
									dr[j] = "";
								}
								dt_datas.Rows.Add(dr);
							}
						}
					}
				}

				// The number column is overwritten with the page index, row / 48 for the full-page
				// layout and row / tax_count otherwise; with 13 per page, rows 0 to 12 get 0 and
				// rows 13 to 25 get 1.
				for(int i=0; i<dt_datas.Rows.Count; i++)
				{
					//////******출력시 표현
					if(all_check)
						dt_datas.Rows[i]["번호"] = Dbconn.ConvertInt64(i / 48);
					else
						dt_datas.Rows[i]["번호"] = Dbconn.ConvertInt64(i / tax_count);
				}
			
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
		private void xml_load()
		{
			// The checklist row is created before its columns are added and is added to the table
			// at the end of the method.
			DataRow dr = dt_checklist.NewRow();

			dt_checklist.Columns.Add("check1");
			dt_checklist.Columns.Add("check2");
			dt_checklist.Columns.Add("check3");
			dt_checklist.Columns.Add("check4");
			dt_checklist.Columns.Add("check5");
		
			// dt_config gets one row of empty strings first, so elements missing from the file
			// leave "" rather than null.
			dt_config = new DataTable("config");
			dt_config.Columns.Add("tranmemocheck");
			dt_config.Columns.Add("tranmemo");

			dt_config.Columns.Add("tranremain1");
			dt_config.Columns.Add("tranremain2");
			dt_config.Columns.Add("tranremain3");

			dt_config.Columns.Add("trantax");

			dt_config.Columns.Add("tranresult");
			try
			{
				
				DataRow dre = dt_config.NewRow();
				for(int i=0; i<dt_config.Columns.Count;i++)
				{
					dre[i] = "";
				}
				dt_config.Rows.Add(dre);
			
				// Reads probe.xml from the executable's folder; a missing or unreadable file is
				// logged and the defaults stay.
				XmlTextReader tr = new XmlTextReader(Application.StartupPath.ToString() +"\\"+"probe.xml");
				tr.XmlResolver = null;
				
				// Each matched element is followed by one Read to reach its text node, whose Value
				// is stored.
				while ( tr.Read() )
				{
					if ( tr.NodeType == XmlNodeType.Element )
					{

						if(tr.Name == "first")
						{
							tr.Read();
							dr["check1"] = tr.Value;
						}
						else if(tr.Name == "second")
						{
							tr.Read();
							dr["check2"] = tr.Value;
						}
						else if(tr.Name == "third")
						{
							tr.Read();
							dr["check3"] = tr.Value;
						}
						else if(tr.Name == "force")
						{
							tr.Read();
							dr["check4"] = tr.Value;
						}
						else if(tr.Name == "fifth")
						{
							tr.Read();
							dr["check5"] = tr.Value;
						}
						else if(tr.Name == "preview")
						{
							tr.Read();
							preview = Convert.ToBoolean(tr.Value);
						}
						else if(tr.Name == "search_lang")
						{
							tr.Read();
							lang = Convert.ToInt32(tr.Value);
						}
						else if(tr.Name == "tranmemocheck")
						{
							tr.Read();
							dt_config.Rows[0]["tranmemocheck"] = tr.Value;
						}
						else if(tr.Name == "tranmemo")
						{
							tr.Read();
							dt_config.Rows[0]["tranmemo"] = tr.Value;
							// Reading stops at tranmemo, so elements after it in the file are not
							// read.
							break;
						}
						else if(tr.Name == "tranremain1")
						{
							tr.Read();
							dt_config.Rows[0]["tranremain1"] = tr.Value;
						}
						else if(tr.Name == "tranremain2")
						{
							tr.Read();
							dt_config.Rows[0]["tranremain2"] = tr.Value;
						}
						else if(tr.Name == "tranremain3")
						{
							tr.Read();
							dt_config.Rows[0]["tranremain3"] = tr.Value;
						}
						else if(tr.Name == "trantax")
						{
							tr.Read();
							dt_config.Rows[0]["trantax"] = tr.Value;
						}
						else if(tr.Name == "tranresult")
						{
							tr.Read();
							// tranresult must pass num_check; an empty or non-numeric value
							// becomes "0".
							if(tr.Value != "")
							{
								if(num_check(tr.Value))
								{
									dt_config.Rows[0]["tranresult"] = tr.Value;
								}
								else
								{
									dt_config.Rows[0]["tranresult"] = "0";
								}
							}
							else
							{
								dt_config.Rows[0]["tranresult"] = "0";
							}
						}
						else if(tr.Name == "dot_unit")
						{

							tr.Read();
							if(tr.Value.ToString().Trim()!="")
							{
								// The digit and rounding settings change only when the element
								// text is not blank.
								u_num = Convert.ToInt32(tr.Value.ToString());
							}
						}
						else if(tr.Name == "dot_price")
						{

							tr.Read();
							if(tr.Value.ToString().Trim()!="")
							{
								p_num = Convert.ToInt32(tr.Value.ToString());
							}
						}
						else if(tr.Name == "dot_process_unit")
						{

							tr.Read();
							if(tr.Value.ToString().Trim()!="")
							{
								u_pro = Convert.ToInt32(tr.Value.ToString());
							}
						}
						else if(tr.Name == "dot_process_price")
						{
							tr.Read();
							if(tr.Value.ToString().Trim()!="")
							{
								p_pro = Convert.ToInt32(tr.Value.ToString());
							}
						}
						else if(tr.Name == "tform")
						{
							// Any tform value other than "0" sets 12 rows per page, and reading
							// stops here as well.
							tr.Read();
							if(tr.Value!="0")
							{
								tax_count = 12;
							}
							break;
						}
					}
				}
				tr.Close();
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			dt_checklist.Rows.Add(dr);
		}
		//체크
		private string[] tax_calculate(string str)
		{
			// Splits an amount into supply and tax by the VAT mode; index 0 is the supply, index 1
			// the tax.
			string[] str2 = new string[2];
			try 
			{
				// Mode 2 forces a zero rate into the text box before the rate is read.
				if(Combobox_bamount.SelectedIndex == 2) 
				{
					Textbox_baamount.Text = "0";
				}
			
				// Only plain digits are accepted as a rate; anything else is replaced with the
				// last accepted rate.
				if(check_num(Textbox_baamount.Text))
				{
					baamount = Convert.ToDouble(Textbox_baamount.Text);
				}
				else
				{
					Textbox_baamount.Text = baamount.ToString();
				}

				// Mode 0 adds tax on top: 10000 at 10 percent gives 10000 and 1000.
				if(Combobox_bamount.SelectedIndex == 0)
				{
					str2[0] = str;
					str2[1] = (( Convert.ToDouble(str) *baamount) / 100).ToString();
				}
				else if(Combobox_bamount.SelectedIndex == 1)
				{
					// Mode 1 treats the amount as including tax: 11000 at 10 percent gives a
					// supply near 10000 and tax near 1000, left unrounded for the caller.
					str2[0] = (Convert.ToDouble(str) / (baamount / 100 +1 )).ToString();
					str2[1] = (Convert.ToDouble(str) - Convert.ToDouble(str2[0])).ToString();
				}
				else if((Textbox_baamount.Text== "0") || Combobox_bamount.SelectedIndex == 2) 
				{
					// Mode 2, or a zero rate in a mode not handled above, gives the full amount as
					// supply and "0" tax.
					str2[0] = Convert.ToDouble(str).ToString();
					str2[1] = "0";
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			return str2;
		}
		//합계금액
		private void fill_money()
		{
			// Sums the supply column as whole numbers and writes the same value to both total
			// labels, since tax is not added here.
			long supply = 0;

			try
			{
				Label_product.Text ="( " + Listview.Items.Count +" 품목)" ;
				// The comma-formatted supply text is stripped with decom before ConvertInt64.
				for(int i=0; i<Listview.Items.Count; i++)
				{
					supply +=   Dbconn.ConvertInt64(decom(Listview.Items[i].SubItems[5].Text));
				}
				Textbox_bsupply_price.Text =com_clong( supply.ToString(),true );//공급가액 구할 때
				Textbox_bproduct_price.Text = com_clong(supply.ToString(),true);//합계금액 구할 때
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}


		//숫자체크
		private bool check_num(string str)
		{//이곳에서는 콤마가 있으면 false
			// True only when every character is a digit, so "1.5", "-3" and "1,000" are rejected
			// and blank text gives false.
			try
			{
				if(str.Trim()=="")
				{
					return false;
				}
				else
				{
					for(int i=0; i<str.Length; i++)
					{
						if(!Char.IsNumber(str, i))
						{
							return false;
						}
					}
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			return true;
		}
		//콤마뛰기
		public string com(string str, bool com, string type)
		{//true 콤마 False 
			//0: 반올림  1: 내림  2: 올림 3: 무시
			int num= 0;
			// Formats a number string: type "price" or "unit" selects the decimal places and
			// rounding mode, com adds thousands commas.
			int pro = 0;
			if(type == "price")
			{
				num = p_num;
				pro = p_pro;
			}
			else if(type == "unit")
			{
				num = u_num;
				pro = u_pro;
			}
		
			// Mode 3 is handled the same as mode 1, Roundup.
			if(pro == 3) pro = 1;
			string[] dot = str.Split(new char[]{'.'});

			string end="";
					
			try
			{
				//.으로만 분리
				if(dot.Length == 1)
				{
					// With no decimal point, zeros are appended when decimals are set: "1234567"
					// with 2 places becomes "1,234,567.00".
					if(com) // , 유무
					{
						if(num ==0)
						{
							// The pattern inserts a comma after any digit followed by whole groups
							// of three digits up to the end; "-1234" becomes "-1,234".
							end = Regex.Replace(dot[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
						}
						else
						{
							end = Regex.Replace(dot[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ".".PadRight(num+1, '0');
						}
					}
					else
					{
						if(num ==0)
						{
							end = dot[0];
						}
						else
						{
							end = dot[0] + ".".PadRight(num+1, '0');
						}
					}
				}
				else
				{
					// A fraction no longer than the set places is padded: "12.5" with 2 places
					// becomes "12.50".
					if(dot[1].Length <= num)
					{
						//.부족시
						if(com) // , 유무
						{
							end = Regex.Replace(dot[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") +"."+ dot[1].PadRight(num, '0');
						}
						else
						{
							end = dot[0] +"."+ dot[1].PadRight(num, '0');
						}
					}
					else
					{
						//.일치 or 초과시
						if(pro==0)
						{//반올림
							// A longer fraction is shortened by mode; "1.2345" with 2 places gives
							// "1.24" in mode 0 and "1.23" in modes 1 and 2.
							str=Mathup(str, num);
						}
						else if(pro == 1)
						{//내림
							str=Roundup(str, num);
						}
						else if(pro == 2)
						{//무시 .
							// Mode 2 cuts the fraction off without rounding, keeping the first num
							// digits.
							if(num == 0)
							{
								str = dot[0];
							}
							else
							{
								str =dot[0] +"."+ dot[1].Substring(0, num);
							}
						}	

						// Rounding can drop the decimal point, for example with 0 places, so the
						// result is split again before commas are added.
						if(com)
						{
							string[] dot2 = str.Split(new char[]{'.'});
							if(dot2.Length == 1)
							{
								//소숫점이 없을때-일반금액
								end = Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
							}
							else
							{
								//소숫점이 있을때-단가,수량
								end = Regex.Replace(str.Split(new char[]{'.'})[0], @"(?<=\d)(?=(\d\d\d)+$)", ",")+"."+str.Split(new char[]{'.'})[1];
							}
						}
						else
						{
							string[] dot2 = str.Split(new char[]{'.'});
							if(dot2.Length == 1)
							{//소숫점이 없을때-일반금액
								end = str;
							}
							else
							{//소숫점이 있을때-단가,수량
								end = str.Split(new char[]{'.'})[0] + "." + str.Split(new char[]{'.'})[1];
							}
						}
					 }
				}
			}
			catch(Exception ea)
			{
				// On any error the input is returned after rounding, without commas.
				exception(ea.ToString());
				return str;
			}

			return end;		
		}
		//소숫점 반올림
		private string Roundup(string value, int digits)
		{
			// Rounds half away from zero at the given places in decimal arithmetic: 2.5 gives 3
			// and -2.5 gives -3 at 0 places; unparseable input is returned unchanged.
			decimal dblVal, dblRound, dblInt;
			int intSgn;
			string result;
			try
			{
				dblVal = Convert.ToDecimal(Convert.ToDouble(value));
				intSgn = Math.Sign(dblVal);
				dblRound = Convert.ToDecimal(Math.Pow(10,digits));
				// The sign is removed before flooring and applied afterwards, so negatives round
				// symmetrically.
				dblInt = Math.Floor(Math.Abs(dblVal) * dblRound + 0.5m);
				result = ((intSgn * dblInt) / dblRound).ToString();
			}
			catch
			{
				result = value;
			}
			return result;
		}
        //소숫점 올림
        private string Mathup(string value, int digits)
        {
            // Rounds up any remainder of at least 0.1 of the last kept place: at 0 places 2.15
            // gives 3 and 2.05 gives 2; unparseable input is returned unchanged.
            double dblVal, dblRound, dblInt;
            int intSgn;
            string result;
            try
            {
                dblVal = Convert.ToDouble(value);
                intSgn = Math.Sign(dblVal);
                dblRound = Math.Pow(10,digits);
                // Adding 0.9 before Floor is what moves remainders of 0.1 or more up to the next
                // unit.
                dblInt = Math.Floor(Math.Abs(dblVal) * dblRound + 0.9);
                result = ((intSgn * dblInt) / dblRound).ToString();
            }
            catch
            {
                result = value;
            }
            return result;
        }
		//금액형식-전체금액
		private string com_clong(string aa, bool com)
		{
			// Formats a whole amount: with commas it goes through Roundup at 0 places, without
			// commas through Mathup; blank text comes back unchanged.
			if(aa.Trim() =="")return aa;

			try 
			{
				if(com)
				{
					//소숫점있을시 빼버림
					return Regex.Replace(this.Roundup(aa, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",");
				}
				else
				{
					//소숫점있을시 빼버림
					return this.Mathup(aa,0);
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			return aa;
		}
		//,를 지워준다.
		public string decom(string str)
		{
			// Removes thousands commas so formatted amounts can be parsed or saved.
			return str.Replace(",","");
		}
		//-------------------------------------------------------
		//--------------리스트뷰 처리----------------------------
		//-------------------------------------------------------
		private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar image indexes choose the action: 2 adds, 1 edits, 3 deletes.
			if(e.Button.ImageIndex==2)
			{//추가
				// When the title begins with the first two characters of the invoice titles and
				// more than four lines exist, adding is refused with a message.
				if(this.Text.Substring(0, 2) == "세금" && Listview.Items.Count >4)
				{
					MessageBox.Show("세금계산서는 5개 항목까지만 작성이 가능합니다.", "정보",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					add_product();
				}
			}
			else if(e.Button.ImageIndex==1)
			{
				fix_product();
			}
			else if(e.Button.ImageIndex==3)
			{
				delete_product();
			}

		}

		//add
		private void add_product()
		{
			// Opens the product dialog modally; it receives this form, the connection and the
			// partner number.
			try
			{
				// The "tax" mode string and lang go to the dialog unchanged.
				ADDPRODUCT2 addpro = new ADDPRODUCT2(this, Dbconn, "tax", lang);
				addpro.o_num =o_num;
				addpro.ShowDialog(this);
				addpro.Dispose();
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			
		}
		private void fix_product()
		{
			try
			{
				// block_double stops a second edit from starting while one is in progress; it is
				// set back to true after the dialog closes.
				if(block_double)
				{
					block_double = false;
					if(Listview.SelectedItems.Count != 0)
					{
						// The Dt_product row at the selected index supplies the current values;
						// data[0] carries the index so the dialog can address the same line.
						DataRow dr = Dt_product.Rows[Listview.SelectedItems[0].Index];
						ADDPRODUCT2 addpro = new ADDPRODUCT2(this, Dbconn, "tax", lang);
						addpro.check = true;
						addpro.data[0] = Listview.SelectedIndices[0].ToString();
						addpro.data[1] = dr["pname"].ToString();
						addpro.data[2] = dr["pstandard"].ToString();
						addpro.data[3] = dr["unit"].ToString();
						addpro.data[4] = dr["stock_price"].ToString();
						addpro.data[5] = dr["supply_price"].ToString();
						addpro.data[6] = dr["tax_price"].ToString();
						addpro.data[7] = dr["punit"].ToString();
						addpro.data[8] = dr["pcode"].ToString();
						addpro.ShowDialog(this);
						addpro.check = false;
						addpro.Dispose();
						
						form_exit = false;
						fill_money();
						block_double = true;
					}
					else
					{
						// With nothing selected, editing falls back to adding a new line.
						this.add_product();
						//디비 저장 잠시 방해
						block_double = true;
					}
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			
		}
		private void delete_product()
		{
			try
			{
				if(Listview.SelectedItems.Count!=0)
				{
					// The same index is removed from the list and the table, then lines are
					// renumbered and totals recomputed.
					int index = Listview.SelectedItems[0].Index;
					Listview.Items.RemoveAt(index);
					Dt_product.Rows.RemoveAt(index);
					ListArr();
					fill_money();
					form_exit = false;
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}

		//-------------------------------------------------------
		//--------------부가세,공급가액 텍스트 처리---------------
		//-------------------------------------------------------
		private void Textbox_baamount_Leave(object sender, System.EventArgs e)
		{
			// Accepts the new rate or restores the previous one, then recalculates supply and tax
			// for each line.
			if(check_num(Textbox_baamount.Text))
			{
				baamount = Convert.ToDouble(Textbox_baamount.Text);
			}
			else
			{
				Textbox_baamount.Text = baamount.ToString();
			}
			try
			{
				if(Listview.Items.Count != 0)
				{
					for(int i=0; i<Listview.Items.Count; i++)
					{
						// Only lines whose quantity and price are non-zero plain digits are
						// recalculated; decimal or negative values are left as they are.
						if(
							check_num(decom(Listview.Items[i].SubItems[3].Text)) && 
							check_num(decom(Listview.Items[i].SubItems[4].Text)) && 
							Listview.Items[i].SubItems[3].Text != "0" && 
							Listview.Items[i].SubItems[4].Text != "0" )
						{
							// Quantity times price goes through tax_calculate; supply goes to
							// column 5 and tax to column 6, both rounded with com_clong.
							string[] str = tax_calculate(
								(Convert.ToDouble(Listview.Items[i].SubItems[3].Text) * 
								Convert.ToDouble(Listview.Items[i].SubItems[4].Text)).ToString());
							Listview.Items[i].SubItems[5].Text = com_clong(str[0],true);
							Listview.Items[i].SubItems[6].Text = com_clong(str[1],true);
						}
					}
					fill_money();
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}

		//-------------------------------------------------------
		//------------------계산서리스트뷰 처리-------------------
		//-------------------------------------------------------
		private void Combobox_bamount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the VAT mode recalculates lines with the same rules as leaving the rate
			// box.
			try
			{
				if(Listview.Items.Count != 0)
				{
					for(int i=0; i<Listview.Items.Count; i++)
					{
						if(
							check_num(decom(Listview.Items[i].SubItems[3].Text)) && 
							check_num(decom(Listview.Items[i].SubItems[4].Text)) && 
							Listview.Items[i].SubItems[3].Text != "0" && 
							Listview.Items[i].SubItems[4].Text != "0" )
						{
							string[] str = tax_calculate(
								(Convert.ToDouble(Listview.Items[i].SubItems[3].Text) * 
								Convert.ToDouble(Listview.Items[i].SubItems[4].Text)).ToString());
							
							Listview.Items[i].SubItems[5].Text = com_clong(str[0],true);
							Listview.Items[i].SubItems[6].Text = com_clong(str[1],true);
						}
					}
					fill_money();
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}

		//폼 이벤트
		private void Item_product_add_Click(object sender, System.EventArgs e)
		{

			// Add, edit and delete menu items all arrive here; the item's menu index picks the
			// action.
			switch(((MenuItem)sender).Index)
			{
				case 0:
					add_product();
					break;
				case 1:
					fix_product();
					break;
				case 2:
					delete_product();
					break;
			}
		}
		/// <summary>
		/// Closing goes through INPUTTAX_Closing, which may cancel it.
		/// </summary>
		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			Close();		
		}
		//폼 변경유무
		private void INPUTTAX_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When Dbconn.message is true the form closes without asking.
			if(!Dbconn.message)
			{
				// Unsaved changes ask for confirmation; any answer other than Yes cancels the
				// close.
				if(!form_exit)
				{
					if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
						!=DialogResult.Yes)
						e.Cancel = true;
				}
			}
		}
		/// <summary>
		/// Escape closes and F1 opens the help file beside the executable; with Ctrl, O searches, M
		/// adds, S saves, N saves and starts a new document, P prints.
		/// </summary>
		private void INPUTTAX_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
			{
				Close();
			}
			else if(e.KeyCode==(Keys.F1))
			{
				Help.ShowHelp(this, Application.StartupPath+"\\"+"probe.chm", HelpNavigator.KeywordIndex, "세금계산서관리");
			}
			// The Ctrl checks are separate ifs, so each combination is tested independently of the
			// Escape and F1 branch.
			if(e.Control)
			{
				if(e.KeyCode==Keys.O)
				{
					if(Button_1_search.Enabled) Button_1_search_Click(sender, e);
				}
				if(e.KeyCode==Keys.M)
				{
					// Ctrl+M refuses to add only when exactly five lines exist.
					if(Listview.Items.Count != 5)
						add_product();
					else
						MessageBox.Show("세금계산서는 5개 항목까지만 작성이 가능합니다.", "정보",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
				
				}
				if(e.KeyCode==Keys.S)
				{
					Button_save_Click(sender, e);
				}
				if(e.KeyCode==Keys.N)
				{//저장후 입력창 추가
					Button_savego_Click(sender, e);
				}

				if(e.KeyCode==Keys.P)
				{
					// Ctrl+P prints only when the print link is enabled and without the save
					// prompt of Link_print_Click, using whatever all_check was last set to.
					if(Link_print.Enabled)
						this.print_go();
				}
			}
		}
		/// <summary>
		/// The KeyPress handlers below move focus to the next field on Enter and mark the form
		/// changed on any other key.
		/// </summary>
		private void dateTimePicker1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Combobox_bamount.Focus();
			}
			else
			{
				form_exit = false;
			}
		}
		/// <summary>
		/// Enter in the VAT mode box moves to the rate box.
		/// </summary>
		private void Combobox_bamount_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_baamount.Focus();
			}
			else
			{
				form_exit = false;
			}
		}

		private void Textbox_baamount_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				// If label3 is disabled, Enter in the rate box saves the document instead of
				// moving to the partner field.
				if(label3.Enabled)
					Textbox_office.Focus();
				else
					Button_save_Click(sender, e);
			}
			else
			{
				form_exit = false;
			}
		}
		/// <summary>
		/// The phone field is visible only for type 4, so other types skip from the partner name to
		/// the representative.
		/// </summary>
		private void Textbox_office_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				// Visible here reflects the constructor's choice by d_type.
				if(Textbox_tel.Visible)
				{
					Textbox_tel.Focus();
				}
				else
				{
					Textbox_name.Focus();
				}
			}
			else
			{
				form_exit = false;
			}
		}
		private void Textbox_tel_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_name.Focus();
			}
			else
			{
				form_exit = false;
			}
		}
		private void Textbox_name_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_number.Focus();
			}
			else
			{
				form_exit = false;
			}
		}
		private void Textbox_number_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_add1.Focus();
			}
			else
			{
				form_exit = false;
			}
		}
		private void Textbox_add2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_option1.Focus();
			}
			else
			{
				form_exit = false;
			}

		}
		/// <summary>
		/// Enter on the last partner field opens the product dialog.
		/// </summary>
		private void Textbox_option2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.add_product();
			}
			else
			{
				form_exit = false;
			}
		}
		private void Textbox_option1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_option2.Focus();
			}
			else
			{
				form_exit = false;
			}
		}
		private void Button_savego_Click(object sender, System.EventArgs e)
		{
			// Saves, then clears the form for a new document of the same type.
			if(!db_save()) return;
			keyindex = Dbconn.keyindex;
			
			//-----리셋부
			Textbox_office.Text      ="";
			Textbox_tel.Text         = "";
			Textbox_name.Text        = "";
			Textbox_number.Text      = "";
			Textbox_add1.Text        = "";
			Textbox_add2.Text        = "";
			Textbox_option1.Text     = "";
			Textbox_option2.Text     = "";
			
			// Both the list and its row table are cleared together to keep their indexes paired.
			Listview.Items.Clear();
			Dt_product.Rows.Clear();

			Textbox_bsupply_price.Text = "0";
			Textbox_bproduct_price.Text = "0";
			Link_print.Enabled =false;
			Link_print2.Enabled =false;
			Combobox_bamount.SelectedIndex = 0;
			// keyindex -1 makes the next save an add.
			keyindex = -1;
			// The cleared form counts as changed, so closing it asks before discarding.
			form_exit =false;
			// Refreshes the owner's list; an owner that is not a REGISTER throws, and the
			// exception is logged.
			try //리스트 변경점 찾기
			{
				((REGISTER)base.Owner).fill_data();
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}

		private void Link_add_Click(object sender, System.EventArgs e)
		{
			add_product();
		}

		private void Link_fix_Click(object sender, System.EventArgs e)
		{
			fix_product();
		}

		private void Link_del_Click(object sender, System.EventArgs e)
		{
			delete_product();
		}

		/// <summary>
		/// Delete, Enter and Insert in the list map to delete, edit and add.
		/// </summary>
		private void Listview_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Delete)
			{
				Link_del_Click(sender, e);
			}
			if(e.KeyCode==Keys.Enter)
			{
				Link_fix_Click(sender, e);
			}
			if(e.KeyCode==Keys.Insert)
			{
				Link_add_Click(sender, e);
			}
		}

		//위치행 탐색
		public void diagram_show(string names, string date, string text, string data1)
		{
			// Forwards to the owner only when its Name is "REGISTER".
			if(base.Owner.Name == "REGISTER")
			{
				REGISTER reg = base.Owner as REGISTER;
				reg.diagram_show(names, date, text, data1);
			}
		}

		/// <summary>
		/// The memo texts are copied in before showing and back out only on OK; they are stored
		/// with the next save.
		/// </summary>
		private void Link_memo_Click(object sender, System.EventArgs e)
		{
			memos.One_Memo_Text = one_memo;
			memos.Memo_Text = memo;

			// Any result other than OK leaves both memos unchanged.
			if( memos.ShowDialog(this) == DialogResult.OK)
			{
				one_memo = memos.One_Memo_Text;
				memo = memos.Memo_Text;
			}
		}

		/// <summary>
		/// Prints the standard layout; an unsaved or never-saved document must be saved first.
		/// </summary>
		private void Link_print_Click(object sender, System.EventArgs e)
		{
			// Answering No cancels the print; a failed save also stops it.
			if(!form_exit || keyindex == -1)
			{
				if(MessageBox.Show("거래명세표를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보",
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// After saving, the owner's list is refreshed, which needs the owner to be a
					// REGISTER.
					if(!db_save()) return;
					((REGISTER)base.Owner).fill_data();
				}
				else
				{
					return;
				}
			}
			// all_check false selects the standard layout and tax_count rows per page.
			all_check = false;
			print_go();
			form_exit = true;
		}

		/// <summary>
		/// Same as Link_print_Click but for the full-page layout.
		/// </summary>
		private void Link_print2_Click(object sender, System.EventArgs e)
		{
			if(!form_exit || keyindex == -1)
			{
				if(MessageBox.Show("거래명세표를 인쇄하기 전에 변경된 내용을 저장해야 합니다. 지금 저장하시겠습니까?", "정보",
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					if(!db_save()) return;
					((REGISTER)base.Owner).fill_data();
				}
				else
				{
					return;
				}
			}
			// all_check true selects the second layout and 48 rows per page index.
			all_check = true;
			print_go();
			form_exit = true;
		}

		//숫자체크
		private bool num_check(string str)
		{//이곳에서는 콤마가 있으면 false
			// Used only for tranresult: digits are accepted, '.' is counted, other characters make
			// it false.
			int dot_num  =0;
			try
			{
				for(int i=0; i<str.Length; i++)
				{
					if(!Char.IsNumber(str, i))
					{
						// When the first character is '-', every non-digit character is passed
						// over.
						if(str.Substring(0,1) == "-")
						{
						}
						else if(str.Substring(i, 1) == ".")
						{
							// dot_num is checked before it is incremented, so a third '.' is the
							// first to return false.
							if(dot_num > 1)
							{
								return false;
							}
							else
							{
								dot_num ++;
							}
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
			return true;
		}

		/// <summary>
		/// Unlike the other KeyPress handlers, this one marks the form changed on Enter as well.
		/// </summary>
		private void Textbox_add1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			form_exit = false;
			if(e.KeyChar=='\r')
			{
				Textbox_add2.Focus();
			}
		}

		//예외처리
		private void exception(string ee)
		{
			// Appends a timestamped entry to err.log, an XML DataSet file in the executable's
			// folder, creating the log table and list column when missing; any failure here is
			// ignored.
			try
			{
				DataSet exception = new DataSet();
				// An existing log is read back first, so each call rewrites the whole file with
				// one more row.
				if(new FileInfo(Application.StartupPath+"\\"+"err.log").Exists)
				{
					exception.ReadXml(Application.StartupPath+"\\"+"err.log");
				}

				if(!exception.Tables.Contains("log"))
				{
					exception.Tables.Add("log");
				}
				if(!exception.Tables["log"].Columns.Contains("list"))
				{
					exception.Tables["log"].Columns.Add("list");
				}

				DataRow dr = exception.Tables["log"].NewRow();
				dr["list"]= DateTime.Now.ToString()+"\n"+ee;
				exception.Tables["log"].Rows.Add(dr);
				exception.WriteXml(Application.StartupPath+"\\"+"err.log");
			}
			catch{}
		}
		private void show_wait()
		{
			// Centres the panel on a 280-pixel width and clamps to x 10 on narrow windows; the
			// vertical position is kept.
			if(this.Size.Width < 280)
			{
				Panel_wait.Location = new Point(10, Panel_wait.Location.Y);
			}
			else
			{
				Panel_wait.Location = new Point((this.Size.Width - 280) / 2, Panel_wait.Location.Y);
			}
			// Refresh forces the panel to paint before print_go blocks the UI thread.
			Panel_wait.Show();
			Panel_wait.Refresh();
		}

		/// <summary>
		/// Draws the two waiting messages at fixed positions each time the panel paints.
		/// </summary>
		private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Brush p_b = new SolidBrush(Color.Black);
			e.Graphics.DrawString("처리중입니다.", this.Font, p_b, 80, 10);
			e.Graphics.DrawString("잠시만 기다려 주십시요...", this.Font, p_b, 50, 28);
		}
		//------------------우편번호-----------------
		private void Browser_NavigateComplete(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
		{
			// Acts only when the browser's address ends in the result page name; other pages are
			// ignored.
			try 
			{
				string tel_1 = "";
				string tel_2 = "";
				string address= "";
				// Taking from the last '/' includes the slash, which is why the comparison starts
				// with one.
				if(Browser.LocationURL.Substring(Browser.LocationURL.LastIndexOf('/'))=="/zipcode2.php")
				{
					mshtml.IHTMLDocument2 doc = (mshtml.IHTMLDocument2)Browser.Document;
					mshtml.IHTMLElementCollection collection = doc.all; 

					// Scans every INPUT element by name; tel_1 collects the two code parts joined
					// by "-" and tel_2 the address.
					foreach(mshtml.IHTMLElement el in collection)
					{ 
						if(el.tagName == "INPUT")
						{
							if(el.getAttribute("name",0).ToString().Trim() == "sample6_postcode1") 
							{
								tel_1 = el.getAttribute("value", 0).ToString();
							}
							else if(el.getAttribute("name",0).ToString().Trim()=="sample6_postcode2")
							{
								tel_1 = tel_1+"-"+el.getAttribute("value", 0).ToString();
							}
							else if(el.getAttribute("name",0).ToString().Trim()=="sample6_address")
							{
								tel_2 = el.getAttribute("value", 0).ToString();
							}
						}
					}

					// The first address line becomes the code in parentheses followed by the
					// address.
					Textbox_add1.Text = "("+tel_1+")"+tel_2;
					// address is never assigned after its empty start, so the second line is
					// cleared and focused for the rest of the address to be typed.
					Textbox_add2.Text = address;
					Textbox_add2.Focus();
				}
			}
			catch(Exception ea)
			{
				exception(ea.ToString());
			}
		}
	}
}
