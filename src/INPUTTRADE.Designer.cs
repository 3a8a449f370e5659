using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace selvalin
{
	/// <summary>
	/// 매출·매입 전표 입력 창. type은 "매출전표" 또는 "매입전표"이고, 앞 두 글자로 매출과 매입을 가른다.
	/// 새 전표는 생성자 뒤 그대로, 저장된 전표는 update_setting(keyindex)로 불러 고친다.
	/// 품목은 Listview와 Dt_product에, 결제는 Listview_acount와 decide_datatable에 같은 순서로 둔다.
	/// </summary>
	public partial class INPUTTRADE : System.Windows.Forms.Form
	{
		#region 상태 ------------------------------------------------------------------------------
		private DBCONN Dbconn;
		private MAIN Main;
		private string id;
		private string group = "매입/매출";
		/// <summary>"매출전표" 또는 "매입전표"</summary>
		private string type;
		/// <summary>-1은 아직 저장하지 않은 새 전표, 그 밖에는 고치는 전표의 키</summary>
		private long keyindex = -1;
		/// <summary>견적·발주에서 옮겨 온 전표의 원 문서 키. 새 전표를 저장할 때 그 문서를 처리됨으로 적는다.</summary>
		public long order_num = 0;

		/// <summary>config.xml(창 위치·크기, 품목 열 너비)</summary>
		private DataSet ds;
		private DataTable dt;
		/// <summary>probe.xml 읽기(xml_loading)</summary>
		private XmlTextReader tr;
		/// <summary>probe.xml의 전표 설정 한 줄</summary>
		private DataTable dt_config;
		/// <summary>명세표 인쇄 선택 다섯 칸(first, second, third, force, fifth)</summary>
		private string[] check = new string[] { "", "", "", "", "" };
		private int u_num = 0;
		private int u_pro = 0;
		private int p_num = 0;
		private int p_pro = 0;
		private int lang = 0;
		private int show_stock = 0;
		private bool auto_card_amount = true;
		private bool tranpreview = false;
		private bool taxpreview = false;
		private bool tax_print = false;
		/// <summary>인쇄 한 쪽의 줄 수. 설정 tform이 "0"이 아니면 12.</summary>
		private int tax_count = 13;

		/// <summary>선택된 거래처·사원. "0"은 고르지 않음.</summary>
		private string office_num = "0";
		private string officename = "";
		private string user_num = "0";
		private string username = "";
		/// <summary>빠른 검색 목록(Listbox_office, Listbox_user)의 항목 번호</summary>
		private int[] quick_num;
		private long office_price_in = 0;
		private long office_price_out = 0;
		private long olimit_price = 0;

		/// <summary>품목 줄: Listview와 같은 순서</summary>
		private DataTable Dt_product;
		/// <summary>결제 줄: Listview_acount와 같은 순서</summary>
		private DataSet decide_dataset;
		private DataTable decide_datatable;
		/// <summary>목록에서 지운 결제의 num. 저장할 때 DB에서 지운다.</summary>
		private ArrayList del_call;
		private double baamount = 10;
		private string price = "0";
		public string memo_text = "";
		private string one_memo = "";
		private string relation_name = "";
		private string input_ok = "";

		/// <summary>세금계산서: tax_out은 New_tax 번호(0은 없음), tax_number는 일련번호</summary>
		private DataTable dt_tax;
		private int tax_out = 0;
		private string tax_number = "";
		private bool load_office = true;
		/// <summary>true이면 거래명세표2(48줄) 인쇄</summary>
		private bool tran_check = false;

		/// <summary>인쇄 자료</summary>
		private DataSet Ds_data;
		private DataTable Dt_users;
		private DataTable Dt_datas;
		private DataTable Dt_datas1;
		private DataTable Dt_other;
		private DataTable Dt_transub;

		private INPUTAMOUNT Inputamount;
		private ADDPRODUCT Addproduct;
		private INPUTMEMO inputmemo;

		/// <summary>true이면 저장할 것이 없다(닫을 때 묻지 않는다)</summary>
		public bool form_exit = true;
		/// <summary>저장된 전표를 불러오는 동안 true: 줄마다 합계를 다시 내지 않는다.</summary>
		public bool updating = false;
		/// <summary>true이면 줄을 더할 때마다 재고·신용한도 경고를 다시 띄운다.</summary>
		public bool add_data = false;
		private bool message_price = true;
		private bool message_unit = true;
		private bool keyup_block = false;
		private bool block_double = true;
		private bool first = true;
		private bool firsts = true;

		/// <summary>probe.xml 항목 이름 → xml_loading의 case 번호. 한 번 만들어 모든 창이 같이 쓴다.</summary>
		private class Variance
		{
			public static Hashtable v = null;
		}

		private const uint WM_KEYDOWN = 0x0100;
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage_user32(IntPtr handle, uint message, int wParam, int lParam);
		/// <summary>F12로 날짜 선택기의 달력을 연다(F4 누름을 보낸다). user32가 없는 곳(Mono/Linux)에서는 아무 일도 하지 않는다.</summary>
		private static int SendMessage(IntPtr handle, uint message, int wParam, int lParam)
		{
			try
			{
				return SendMessage_user32(handle, message, wParam, lParam);
			}
			catch (DllNotFoundException)
			{
				return 0;
			}
			catch (EntryPointNotFoundException)
			{
				return 0;
			}
		}
		#endregion

		/// <summary>
		/// type: "매출전표" 또는 "매입전표". 새 전표로 연다. 저장된 전표는 이어서 update_setting을 부른다.
		/// </summary>
		public INPUTTRADE(string type, MAIN mainform, string id, DBCONN Dbconn)
		{
			InitializeComponent();
			try
			{
				this.type = type;
				this.Main = mainform;
				this.id = id;
				this.Dbconn = Dbconn;

				// 창 위치·크기(form 표)와 품목 열 너비(매출전표/매입전표 표). save_form이 같은 곳에 다시 쓴다.
				ds = new DataSet("config");
				try
				{
					ds.ReadXml(Application.StartupPath.ToString() + "\\config.xml");
				}
				catch
				{
					MessageBox.Show("환경설정 파일을 읽을수 없습니다.");
				}
				string name = type.Substring(0, 2) + "전표";
				if (ds.Tables.Contains(name))
				{
					for (int i = 0; i < Listview.Columns.Count; i++)
					{
						for (int j = 0; j < ds.Tables[name].Rows.Count; j++)
						{
							if (Listview.Columns[i].Text == ds.Tables[name].Rows[j]["item"].ToString())
							{
								Listview.Columns[i].Width = Convert.ToInt32(ds.Tables[name].Rows[j]["width"].ToString());
								break;
							}
						}
					}
				}

				// 관련보고서 메뉴: menuItem1~5_Click이 여는 보고서 이름
				if (type.Substring(0, 2) == "매출")
				{
					menuItem1.Text = "매출명세서";
					menuItem2.Text = "매출처원장";
					menuItem3.Text = "수금명세서";
					menuItem4.Text = "수금현황";
				}
				else
				{
					menuItem1.Text = "매입명세서";
					menuItem2.Text = "매입처원장";
					menuItem3.Text = "지급명세서";
					menuItem4.Text = "지급현황";
					// 단가할인(INPUTTRADE_SALE)은 매출상품의 단가를 조정한다.
					Link_discount.Visible = false;
				}
				menuItem5.Text = "상품단가표";

				clean_up();
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// 사용 권한이 없으면 알리고 false.
		/// </summary>
		public bool can_open()
		{
			try
			{
				if (Dbconn.can_open(id, group, type))
				{
					MessageBox.Show("사용 권한이 없습니다. " + "\n" + "관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
				return false;
			}
			return true;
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

		/// <summary>
		/// 새 전표의 기본값. clean_up이 부른다: probe.xml 설정을 다시 읽고, 품목·결제 목록을 비우고,
		/// 일자는 주 창의 작업일자, 부가세 구분은 설정(taxdefault)으로 둔다.
		/// </summary>
		private void default_setting()
		{
			try
			{
				xml_loading();

				Listview.Items.Clear();
				Listview_acount.Items.Clear();
				Dt_product = new DataTable("product");
				Dt_product.Columns.Add("pnum");
				Dt_product.Columns.Add("pname");
				Dt_product.Columns.Add("pstandard");
				Dt_product.Columns.Add("pdstandard");
				Dt_product.Columns.Add("sub_type");
				Dt_product.Columns.Add("unit");
				Dt_product.Columns.Add("punit");
				Dt_product.Columns.Add("stock_price");
				Dt_product.Columns.Add("pcode");
				Dt_product.Columns.Add("supply_price");
				Dt_product.Columns.Add("tax_price");
				Dt_product.Columns.Add("price_type");
				Dt_product.Columns.Add("memo");
				decide_dataset_set();

				Textbox_stock_price.Text = "";
				Textbox_charge_price.Text = "0";
				order_num = 0;
				load_office = true;
				message_price = true;
				message_unit = true;

				dateTimePicker1.Value = Main.Datetimepicker.Value;

				// taxdefault는 부가세 구분의 순번(0 별도, 1 포함, 2 면세). 같은 순번이어도 세율이 다시 잡히게 먼저 비운다.
				int tax = 0;
				if (check_num(dt_config.Rows[0]["taxdefault"].ToString()))
					tax = Convert.ToInt32(dt_config.Rows[0]["taxdefault"].ToString());
				if (tax < 0 || tax > 2)
					tax = 0;
				Combobox_bamount.SelectedIndex = -1;
				Combobox_bamount.SelectedIndex = tax;
				baamount = Convert.ToDouble(Textbox_baamount.Text);

				form_exit = true;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// 저장된 전표(keyindex)를 불러 고치게 한다: 머리(Db_trade_first), 품목(Db_trade_products), 결제(Db_trade_call).
		/// </summary>
		public void update_setting(long keyindex)
		{
			try
			{
				this.keyindex = keyindex;
				Dbconn.keyindex = keyindex;
				// [0]일자 [1]거래처 [2]사원 [3]거래처명 [4]사원명 [5]부가세구분(1~3) [6]할인액 [7]제비용 [8]세율 [13]메모 [14]한줄메모
				string[] data = Dbconn.Db_trade_first();

				updating = true;
				message_price = false;
				message_unit = false;
				dateTimePicker1.Value = Convert.ToDateTime(data[0]);
				office_num = data[1] == "" ? "0" : data[1];
				user_num = data[2] == "" ? "0" : data[2];
				officename = data[3];
				username = data[4];
				Textbox_office.Text = officename;
				Textbox_user.Text = username;
				if (check_num(data[5]) && Convert.ToInt32(data[5]) >= 1 && Convert.ToInt32(data[5]) <= 3)
					Combobox_bamount.SelectedIndex = Convert.ToInt32(data[5]) - 1;
				if (num_check(data[8]) && data[8] != "")
				{
					Textbox_baamount.Text = data[8];
					baamount = Convert.ToDouble(data[8]);
				}
				Textbox_sale_price.Text = Dbconn.ConvertInt64(data[6]).ToString();
				Textbox_betc_price.Text = Dbconn.ConvertInt64(data[7]).ToString();
				memo_text = data[13];
				one_memo = data[14];

				DataTable products = Dbconn.Db_trade_products();
				for (int i = 0; i < products.Rows.Count; i++)
				{
					DataRow row = products.Rows[i];
					List_add(row["p_num"].ToString(), row["pname"].ToString(), row["pstandard"].ToString(), row["pdstandard"].ToString(),
						Convert_type2(Convert.ToInt32(row["sub_type"].ToString())), row["unit"].ToString(), row["unit_price"].ToString(),
						row["punit"].ToString(), row["pcode"].ToString(), row["price_type"].ToString(), row["memo"].ToString());
				}
				updating = false;

				Fill_office_data(office_num);
				update_setting_call();
				fill_money();

				this.Text = type.Substring(0, 2) + "전표수정";
				form_exit = true;
			}
			catch (Exception e)
			{
				updating = false;
				exception(e.ToString());
			}
		}

		/// <summary>
		/// 전표(keyindex)의 결제를 다시 읽어 결제 목록과 decide_datatable에 넣는다. 결제 표(Db_trade_call)의 열 순서는
		/// decide_datatable과 같고, 셋째 열이 결제 수단(현금, 계좌, 어음, 카드)이다.
		/// </summary>
		private void update_setting_call()
		{
			try
			{
				Dbconn.keyindex = keyindex;
				DataTable calls = Dbconn.Db_trade_call();
				for (int i = 0; i < calls.Rows.Count; i++)
				{
					string[] data = new string[calls.Columns.Count];
					for (int j = 0; j < calls.Columns.Count; j++)
					{
						data[j] = calls.Rows[i][j].ToString();
					}
					acount_add(data, data[2]);
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// 견적서·발주서(Appear_ord.num)를 새 전표로 옮겨 온다: 거래처, 사원, 부가세 구분·세율, 할인액, 제비용, 품목.
		/// 일자는 새 전표의 기본값(작업일자) 그대로다. 이 전표를 저장하면 그 문서가 처리됨(Orders.state 1)으로 적힌다.
		/// </summary>
		public void order_setting(long num)
		{
			try
			{
				Dbconn.keyindex = num;
				// [1]거래처 [2]사원 [3]거래처명 [4]사원명 [5]부가세구분(1~3) [6]할인액 [7]제비용 [12]세율
				string[] data = Dbconn.Db_order_first();
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i] == null) data[i] = "";
				}
				DataTable products = Dbconn.Db_order_products();

				updating = true;
				office_num = data[1] == "" ? "0" : data[1];
				user_num = data[2] == "" ? "0" : data[2];
				officename = data[3];
				username = data[4];
				Textbox_office.Text = officename;
				Textbox_user.Text = username;
				if (num_check(data[12]) && data[12] != "")
				{
					Textbox_baamount.Text = data[12];
					baamount = Convert.ToDouble(data[12]);
				}
				if (check_num(data[5]) && data[5] != "" && Convert.ToInt32(data[5]) >= 1 && Convert.ToInt32(data[5]) <= 3)
					Combobox_bamount.SelectedIndex = Convert.ToInt32(data[5]) - 1;
				Textbox_sale_price.Text = Dbconn.ConvertInt64(data[6]).ToString();
				Textbox_betc_price.Text = Dbconn.ConvertInt64(data[7]).ToString();
				for (int i = 0; i < products.Rows.Count; i++)
				{
					DataRow row = products.Rows[i];
					List_add(row["p_num"].ToString(), row["pname"].ToString(), row["pstandard"].ToString(), row["pdstandard"].ToString(),
						Convert_type2(Convert.ToInt32(row["sub_type"].ToString())), row["unit"].ToString(), row["unit_price"].ToString(),
						row["punit"].ToString(), row["pcode"].ToString(), "", row["memo"].ToString());
				}
				updating = false;

				Fill_office_data(office_num);
				fill_money();
				order_num = num;
				form_exit = false;
			}
			catch (Exception e)
			{
				updating = false;
				exception(e.ToString());
			}
		}

		#region Windows Form 디자이너에서 생성한 코드
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox Listbox_office;
		private System.Windows.Forms.ListBox Listbox_user;
		private System.Windows.Forms.Panel Panel_wait;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox Textbox_obacode;
		private System.Windows.Forms.Label Label_pbarcode;
		private System.Windows.Forms.TextBox Textbox_pbacode;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox Textbox_office;
		private System.Windows.Forms.Button Button_search_office;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox Textbox_user;
		private System.Windows.Forms.Button Button_search_user;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox Combobox_bamount;
		private System.Windows.Forms.TextBox Textbox_baamount;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ListView Listview;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Panel Panel21;
		private System.Windows.Forms.Panel Panel22;
		private System.Windows.Forms.ListView Listview_acount;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.Label label61;
		private System.Windows.Forms.TextBox Textbox_olimit_price;
		private System.Windows.Forms.Label label62;
		private System.Windows.Forms.TextBox Textbox_ophone;
		private System.Windows.Forms.Label label63;
		private System.Windows.Forms.TextBox Textbox_ofax;
		private System.Windows.Forms.Label label64;
		private System.Windows.Forms.TextBox Textbox_ordate;
		private System.Windows.Forms.Label label65;
		private System.Windows.Forms.TextBox Textbox_adabt;
		private System.Windows.Forms.Label label66;
		private System.Windows.Forms.TextBox Textbox_ogive;
		private System.Windows.Forms.Label label67;
		private System.Windows.Forms.TextBox Textbox_pnow_unit;
		private System.Windows.Forms.Label label68;
		private System.Windows.Forms.TextBox Textbox_pright_unit;
		private System.Windows.Forms.Label label69;
		private System.Windows.Forms.TextBox Textbox_lastsale;
		private System.Windows.Forms.Label label70;
		private System.Windows.Forms.TextBox Textbox_lastprice;
		private System.Windows.Forms.Label label71;
		private System.Windows.Forms.TextBox Textbox_stock_price;
		private System.Windows.Forms.Panel Panel31;
		private System.Windows.Forms.Panel Panel32;
		private System.Windows.Forms.Panel Panel33;
		private System.Windows.Forms.Label label72;
		private System.Windows.Forms.TextBox Textbox_bsupply_price;
		private System.Windows.Forms.Label label73;
		private System.Windows.Forms.TextBox Textbox_amount;
		private System.Windows.Forms.Label label74;
		private System.Windows.Forms.TextBox Textbox_sale_price;
		private System.Windows.Forms.Label label75;
		private System.Windows.Forms.TextBox Textbox_bproduct_price;
		private System.Windows.Forms.Label label76;
		private System.Windows.Forms.TextBox Textbox_betc_price;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.TextBox Textbox_card_price;
		private System.Windows.Forms.Label label78;
		private System.Windows.Forms.TextBox Textbox_charge_price;
		private System.Windows.Forms.Label label79;
		private System.Windows.Forms.TextBox Textbox_bprice;
		private System.Windows.Forms.Button Button_cash;
		private System.Windows.Forms.Button Button_bank;
		private System.Windows.Forms.Button Button_bill;
		private System.Windows.Forms.Button Button_card;
		private System.Windows.Forms.Label label80;
		private System.Windows.Forms.TextBox Textbox_bright_price;
		private System.Windows.Forms.Label label81;
		private System.Windows.Forms.TextBox Textbox_bnright_price;
		private System.Windows.Forms.Panel Panel41;
		private System.Windows.Forms.Panel Panel42;
		private System.Windows.Forms.LinkLabel Link_relation;
		private System.Windows.Forms.LinkLabel Link_memo;
		private System.Windows.Forms.LinkLabel Link_discount;
		private System.Windows.Forms.LinkLabel Link_tran1;
		private System.Windows.Forms.LinkLabel Link_tran2;
		private System.Windows.Forms.LinkLabel Link_tax;
		private System.Windows.Forms.Label Label_product;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.Button Button_savego;
		private System.Windows.Forms.Button Button_save;
		private System.Windows.Forms.ContextMenu Contextmenu_relation;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.ContextMenu Contexmenu_acount;
		private System.Windows.Forms.MenuItem Item_acount_fix;
		private System.Windows.Forms.MenuItem Item_acount_del;
		private System.Windows.Forms.ContextMenu Contexmenu_product;
		private System.Windows.Forms.MenuItem Item_product_add;
		private System.Windows.Forms.MenuItem Item_product_fix;
		private System.Windows.Forms.MenuItem Item_product_del;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Listbox_office = new System.Windows.Forms.ListBox();
			this.Listbox_user = new System.Windows.Forms.ListBox();
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.Textbox_obacode = new System.Windows.Forms.TextBox();
			this.Label_pbarcode = new System.Windows.Forms.Label();
			this.Textbox_pbacode = new System.Windows.Forms.TextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.Textbox_office = new System.Windows.Forms.TextBox();
			this.Button_search_office = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.Textbox_user = new System.Windows.Forms.TextBox();
			this.Button_search_user = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.Combobox_bamount = new System.Windows.Forms.ComboBox();
			this.Textbox_baamount = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.Listview = new System.Windows.Forms.ListView();
			this.label45 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.Panel21 = new System.Windows.Forms.Panel();
			this.Panel22 = new System.Windows.Forms.Panel();
			this.Listview_acount = new System.Windows.Forms.ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.label61 = new System.Windows.Forms.Label();
			this.Textbox_olimit_price = new System.Windows.Forms.TextBox();
			this.label62 = new System.Windows.Forms.Label();
			this.Textbox_ophone = new System.Windows.Forms.TextBox();
			this.label63 = new System.Windows.Forms.Label();
			this.Textbox_ofax = new System.Windows.Forms.TextBox();
			this.label64 = new System.Windows.Forms.Label();
			this.Textbox_ordate = new System.Windows.Forms.TextBox();
			this.label65 = new System.Windows.Forms.Label();
			this.Textbox_adabt = new System.Windows.Forms.TextBox();
			this.label66 = new System.Windows.Forms.Label();
			this.Textbox_ogive = new System.Windows.Forms.TextBox();
			this.label67 = new System.Windows.Forms.Label();
			this.Textbox_pnow_unit = new System.Windows.Forms.TextBox();
			this.label68 = new System.Windows.Forms.Label();
			this.Textbox_pright_unit = new System.Windows.Forms.TextBox();
			this.label69 = new System.Windows.Forms.Label();
			this.Textbox_lastsale = new System.Windows.Forms.TextBox();
			this.label70 = new System.Windows.Forms.Label();
			this.Textbox_lastprice = new System.Windows.Forms.TextBox();
			this.label71 = new System.Windows.Forms.Label();
			this.Textbox_stock_price = new System.Windows.Forms.TextBox();
			this.Panel31 = new System.Windows.Forms.Panel();
			this.Panel32 = new System.Windows.Forms.Panel();
			this.Panel33 = new System.Windows.Forms.Panel();
			this.label72 = new System.Windows.Forms.Label();
			this.Textbox_bsupply_price = new System.Windows.Forms.TextBox();
			this.label73 = new System.Windows.Forms.Label();
			this.Textbox_amount = new System.Windows.Forms.TextBox();
			this.label74 = new System.Windows.Forms.Label();
			this.Textbox_sale_price = new System.Windows.Forms.TextBox();
			this.label75 = new System.Windows.Forms.Label();
			this.Textbox_bproduct_price = new System.Windows.Forms.TextBox();
			this.label76 = new System.Windows.Forms.Label();
			this.Textbox_betc_price = new System.Windows.Forms.TextBox();
			this.label77 = new System.Windows.Forms.Label();
			this.Textbox_card_price = new System.Windows.Forms.TextBox();
			this.label78 = new System.Windows.Forms.Label();
			this.Textbox_charge_price = new System.Windows.Forms.TextBox();
			this.label79 = new System.Windows.Forms.Label();
			this.Textbox_bprice = new System.Windows.Forms.TextBox();
			this.Button_cash = new System.Windows.Forms.Button();
			this.Button_bank = new System.Windows.Forms.Button();
			this.Button_bill = new System.Windows.Forms.Button();
			this.Button_card = new System.Windows.Forms.Button();
			this.label80 = new System.Windows.Forms.Label();
			this.Textbox_bright_price = new System.Windows.Forms.TextBox();
			this.label81 = new System.Windows.Forms.Label();
			this.Textbox_bnright_price = new System.Windows.Forms.TextBox();
			this.Panel41 = new System.Windows.Forms.Panel();
			this.Panel42 = new System.Windows.Forms.Panel();
			this.Link_relation = new System.Windows.Forms.LinkLabel();
			this.Link_memo = new System.Windows.Forms.LinkLabel();
			this.Link_discount = new System.Windows.Forms.LinkLabel();
			this.Link_tran1 = new System.Windows.Forms.LinkLabel();
			this.Link_tran2 = new System.Windows.Forms.LinkLabel();
			this.Link_tax = new System.Windows.Forms.LinkLabel();
			this.Label_product = new System.Windows.Forms.Label();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.Button_savego = new System.Windows.Forms.Button();
			this.Button_save = new System.Windows.Forms.Button();
			this.Contextmenu_relation = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.Contexmenu_acount = new System.Windows.Forms.ContextMenu();
			this.Item_acount_fix = new System.Windows.Forms.MenuItem();
			this.Item_acount_del = new System.Windows.Forms.MenuItem();
			this.Contexmenu_product = new System.Windows.Forms.ContextMenu();
			this.Item_product_add = new System.Windows.Forms.MenuItem();
			this.Item_product_fix = new System.Windows.Forms.MenuItem();
			this.Item_product_del = new System.Windows.Forms.MenuItem();
			this.Panel_wait.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.Panel21.SuspendLayout();
			this.Panel22.SuspendLayout();
			this.Panel31.SuspendLayout();
			this.Panel32.SuspendLayout();
			this.Panel33.SuspendLayout();
			this.Panel41.SuspendLayout();
			this.Panel42.SuspendLayout();
			this.SuspendLayout();
			// 
			// Listbox_office
			// 
			this.Listbox_office.Location = new System.Drawing.Point(133, 85);
			this.Listbox_office.Size = new System.Drawing.Size(235, 148);
			this.Listbox_office.ItemHeight = 12;
			this.Listbox_office.TabIndex = 20;
			this.Listbox_office.Visible = false;
			this.Listbox_office.Name = "Listbox_office";
			this.Listbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_office_KeyUp);
			this.Listbox_office.SelectedValueChanged += new System.EventHandler(this.Listbox_office_SelectedValueChanged);
			this.Listbox_office.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_office_MouseUp);
			this.Listbox_office.Leave += new System.EventHandler(this.Listbox_office_Leave);
			// 
			// Listbox_user
			// 
			this.Listbox_user.Location = new System.Drawing.Point(405, 85);
			this.Listbox_user.Size = new System.Drawing.Size(187, 148);
			this.Listbox_user.ItemHeight = 12;
			this.Listbox_user.TabIndex = 21;
			this.Listbox_user.Visible = false;
			this.Listbox_user.Name = "Listbox_user";
			this.Listbox_user.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_user_KeyUp);
			this.Listbox_user.SelectedValueChanged += new System.EventHandler(this.Listbox_user_SelectedValueChanged);
			this.Listbox_user.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_user_MouseUp);
			this.Listbox_user.Leave += new System.EventHandler(this.Listbox_user_Leave);
			// 
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.SystemColors.Info;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point(256, 240);
			this.Panel_wait.Size = new System.Drawing.Size(280, 50);
			this.Panel_wait.TabIndex = 22;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.Textbox_obacode);
			this.panel1.Controls.Add(this.Label_pbarcode);
			this.panel1.Controls.Add(this.Textbox_pbacode);
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Size = new System.Drawing.Size(776, 30);
			this.panel1.TabIndex = 0;
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(78, 16);
			this.label1.Text = "거래처바코드";
			this.label1.Name = "label1";
			// 
			// Textbox_obacode
			// 
			this.Textbox_obacode.Location = new System.Drawing.Point(88, 4);
			this.Textbox_obacode.Size = new System.Drawing.Size(288, 21);
			this.Textbox_obacode.TabIndex = 0;
			this.Textbox_obacode.Name = "Textbox_obacode";
			this.Textbox_obacode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_obacode_KeyUp);
			this.Textbox_obacode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_obacode_KeyDown);
			// 
			// Label_pbarcode
			// 
			this.Label_pbarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.Label_pbarcode.Location = new System.Drawing.Point(400, 8);
			this.Label_pbarcode.Size = new System.Drawing.Size(72, 16);
			this.Label_pbarcode.Text = "상품바코드";
			this.Label_pbarcode.Name = "Label_pbarcode";
			// 
			// Textbox_pbacode
			// 
			this.Textbox_pbacode.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Textbox_pbacode.Location = new System.Drawing.Point(476, 4);
			this.Textbox_pbacode.Size = new System.Drawing.Size(279, 21);
			this.Textbox_pbacode.TabIndex = 1;
			this.Textbox_pbacode.Name = "Textbox_pbacode";
			this.Textbox_pbacode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_pbacode_KeyUp);
			this.Textbox_pbacode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_pbacode_KeyDown);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.dateTimePicker1);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.Textbox_office);
			this.panel3.Controls.Add(this.Button_search_office);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.Textbox_user);
			this.panel3.Controls.Add(this.Button_search_user);
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.Combobox_bamount);
			this.panel3.Controls.Add(this.Textbox_baamount);
			this.panel3.Controls.Add(this.label6);
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.panel3.Location = new System.Drawing.Point(8, 42);
			this.panel3.Size = new System.Drawing.Size(776, 48);
			this.panel3.TabIndex = 1;
			this.panel3.Name = "panel3";
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 6);
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.Text = "일자(&D)";
			this.label2.Name = "label2";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(8, 22);
			this.dateTimePicker1.Size = new System.Drawing.Size(110, 21);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyUp);
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(124, 6);
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.Text = "거래처(&O)";
			this.label3.Name = "label3";
			// 
			// Textbox_office
			// 
			this.Textbox_office.Location = new System.Drawing.Point(124, 22);
			this.Textbox_office.Size = new System.Drawing.Size(236, 21);
			this.Textbox_office.TabIndex = 1;
			this.Textbox_office.Name = "Textbox_office";
			this.Textbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_office_KeyUp);
			this.Textbox_office.Leave += new System.EventHandler(this.Textbox_office_Leave);
			// 
			// Button_search_office
			// 
			this.Button_search_office.Location = new System.Drawing.Point(364, 21);
			this.Button_search_office.Size = new System.Drawing.Size(28, 23);
			this.Button_search_office.TabIndex = 2;
			this.Button_search_office.Text = "...";
			this.Button_search_office.Name = "Button_search_office";
			this.Button_search_office.Click += new System.EventHandler(this.Button_search_office_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(396, 6);
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.Text = "사원(&U)";
			this.label4.Name = "label4";
			// 
			// Textbox_user
			// 
			this.Textbox_user.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Textbox_user.Location = new System.Drawing.Point(396, 22);
			this.Textbox_user.Size = new System.Drawing.Size(187, 21);
			this.Textbox_user.TabIndex = 3;
			this.Textbox_user.Name = "Textbox_user";
			this.Textbox_user.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_user_KeyUp);
			this.Textbox_user.Leave += new System.EventHandler(this.Textbox_user_Leave);
			// 
			// Button_search_user
			// 
			this.Button_search_user.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Button_search_user.Location = new System.Drawing.Point(587, 21);
			this.Button_search_user.Size = new System.Drawing.Size(28, 23);
			this.Button_search_user.TabIndex = 4;
			this.Button_search_user.Text = "...";
			this.Button_search_user.Name = "Button_search_user";
			this.Button_search_user.Click += new System.EventHandler(this.Button_search_user_Click);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.label5.Location = new System.Drawing.Point(620, 6);
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.Text = "부가세";
			this.label5.Name = "label5";
			// 
			// Combobox_bamount
			// 
			this.Combobox_bamount.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Combobox_bamount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_bamount.Items.AddRange(new object[] {
				"부가세별도",
				"부가세포함",
				"면세율적용"});
			this.Combobox_bamount.Location = new System.Drawing.Point(620, 22);
			this.Combobox_bamount.Size = new System.Drawing.Size(100, 20);
			this.Combobox_bamount.TabIndex = 5;
			this.Combobox_bamount.Name = "Combobox_bamount";
			this.Combobox_bamount.SelectedIndexChanged += new System.EventHandler(this.Combobox_bamount_SelectedIndexChanged);
			this.Combobox_bamount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Combobox_bamount_KeyUp);
			// 
			// Textbox_baamount
			// 
			this.Textbox_baamount.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Textbox_baamount.Location = new System.Drawing.Point(724, 22);
			this.Textbox_baamount.Size = new System.Drawing.Size(32, 21);
			this.Textbox_baamount.TabIndex = 6;
			this.Textbox_baamount.Text = "10";
			this.Textbox_baamount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_baamount.Name = "Textbox_baamount";
			this.Textbox_baamount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_baamount_KeyUp);
			this.Textbox_baamount.Leave += new System.EventHandler(this.Textbox_baamount_Leave);
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.label6.Location = new System.Drawing.Point(758, 26);
			this.label6.Size = new System.Drawing.Size(14, 16);
			this.label6.Text = "%";
			this.label6.Name = "label6";
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "번호";
			this.columnHeader1.Width = 40;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "구분";
			this.columnHeader2.Width = 50;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "상품명";
			this.columnHeader3.Width = 140;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "규격";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "상세규격";
			this.columnHeader5.Width = 80;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "단위";
			this.columnHeader6.Width = 40;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "수량";
			this.columnHeader7.Width = 60;
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "단가";
			this.columnHeader8.Width = 70;
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "공급가액";
			this.columnHeader9.Width = 80;
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "부가세";
			this.columnHeader10.Width = 70;
			this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "메모";
			this.columnHeader11.Width = 100;
			// 
			// Listview
			// 
			this.Listview.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5,
				this.columnHeader6,
				this.columnHeader7,
				this.columnHeader8,
				this.columnHeader9,
				this.columnHeader10,
				this.columnHeader11});
			this.Listview.ContextMenu = this.Contexmenu_product;
			this.Listview.FullRowSelect = true;
			this.Listview.GridLines = true;
			this.Listview.HideSelection = false;
			this.Listview.Location = new System.Drawing.Point(8, 94);
			this.Listview.Size = new System.Drawing.Size(776, 236);
			this.Listview.TabIndex = 2;
			this.Listview.View = System.Windows.Forms.View.Details;
			this.Listview.Name = "Listview";
			this.Listview.SelectedIndexChanged += new System.EventHandler(this.Listview_SelectedIndexChanged);
			this.Listview.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listview_KeyUp);
			this.Listview.DoubleClick += new System.EventHandler(this.Item_product_fix_Click);
			// 
			// label45
			// 
			this.label45.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label45.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label45.Location = new System.Drawing.Point(8, 336);
			this.label45.Size = new System.Drawing.Size(4, 14);
			this.label45.Name = "label45";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label7.Location = new System.Drawing.Point(16, 335);
			this.label7.Size = new System.Drawing.Size(120, 16);
			this.label7.Text = "거래처 정보";
			this.label7.Name = "label7";
			// 
			// label44
			// 
			this.label44.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label44.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label44.Location = new System.Drawing.Point(224, 336);
			this.label44.Size = new System.Drawing.Size(4, 14);
			this.label44.Name = "label44";
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label8.Location = new System.Drawing.Point(232, 335);
			this.label8.Size = new System.Drawing.Size(120, 16);
			this.label8.Text = "상품 정보";
			this.label8.Name = "label8";
			// 
			// label43
			// 
			this.label43.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label43.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label43.Location = new System.Drawing.Point(440, 336);
			this.label43.Size = new System.Drawing.Size(4, 14);
			this.label43.Name = "label43";
			// 
			// label41
			// 
			this.label41.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label41.Location = new System.Drawing.Point(448, 335);
			this.label41.Size = new System.Drawing.Size(120, 16);
			this.label41.Text = "결제 내역";
			this.label41.Name = "label41";
			// 
			// Panel21
			// 
			this.Panel21.Controls.Add(this.label61);
			this.Panel21.Controls.Add(this.Textbox_olimit_price);
			this.Panel21.Controls.Add(this.label62);
			this.Panel21.Controls.Add(this.Textbox_ophone);
			this.Panel21.Controls.Add(this.label63);
			this.Panel21.Controls.Add(this.Textbox_ofax);
			this.Panel21.Controls.Add(this.label64);
			this.Panel21.Controls.Add(this.Textbox_ordate);
			this.Panel21.Controls.Add(this.label65);
			this.Panel21.Controls.Add(this.Textbox_adabt);
			this.Panel21.Controls.Add(this.label66);
			this.Panel21.Controls.Add(this.Textbox_ogive);
			this.Panel21.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.Panel21.Location = new System.Drawing.Point(8, 352);
			this.Panel21.Size = new System.Drawing.Size(208, 124);
			this.Panel21.TabIndex = 10;
			this.Panel21.Name = "Panel21";
			this.Panel21.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// Panel22
			// 
			this.Panel22.Controls.Add(this.label67);
			this.Panel22.Controls.Add(this.Textbox_pnow_unit);
			this.Panel22.Controls.Add(this.label68);
			this.Panel22.Controls.Add(this.Textbox_pright_unit);
			this.Panel22.Controls.Add(this.label69);
			this.Panel22.Controls.Add(this.Textbox_lastsale);
			this.Panel22.Controls.Add(this.label70);
			this.Panel22.Controls.Add(this.Textbox_lastprice);
			this.Panel22.Controls.Add(this.label71);
			this.Panel22.Controls.Add(this.Textbox_stock_price);
			this.Panel22.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.Panel22.Location = new System.Drawing.Point(224, 352);
			this.Panel22.Size = new System.Drawing.Size(208, 124);
			this.Panel22.TabIndex = 11;
			this.Panel22.Name = "Panel22";
			this.Panel22.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// Listview_acount
			// 
			this.Listview_acount.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Listview_acount.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader12,
				this.columnHeader13});
			this.Listview_acount.FullRowSelect = true;
			this.Listview_acount.GridLines = true;
			this.Listview_acount.HideSelection = false;
			this.Listview_acount.MultiSelect = false;
			this.Listview_acount.Location = new System.Drawing.Point(440, 352);
			this.Listview_acount.Size = new System.Drawing.Size(344, 124);
			this.Listview_acount.TabIndex = 3;
			this.Listview_acount.View = System.Windows.Forms.View.Details;
			this.Listview_acount.Name = "Listview_acount";
			this.Listview_acount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Listview_acount_MouseDown);
			this.Listview_acount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listview_acount_KeyPress);
			this.Listview_acount.DoubleClick += new System.EventHandler(this.Button_fix_Click);
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "결제내용";
			this.columnHeader12.Width = 220;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "대금";
			this.columnHeader13.Width = 100;
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label61
			// 
			this.label61.Location = new System.Drawing.Point(6, 6);
			this.label61.Size = new System.Drawing.Size(64, 16);
			this.label61.Text = "신용한도";
			this.label61.Name = "label61";
			// 
			// Textbox_olimit_price
			// 
			this.Textbox_olimit_price.Location = new System.Drawing.Point(72, 4);
			this.Textbox_olimit_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_olimit_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_olimit_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_olimit_price.ReadOnly = true;
			this.Textbox_olimit_price.TabStop = false;
			this.Textbox_olimit_price.Name = "Textbox_olimit_price";
			// 
			// label62
			// 
			this.label62.Location = new System.Drawing.Point(6, 26);
			this.label62.Size = new System.Drawing.Size(64, 16);
			this.label62.Text = "전화";
			this.label62.Name = "label62";
			// 
			// Textbox_ophone
			// 
			this.Textbox_ophone.Location = new System.Drawing.Point(72, 24);
			this.Textbox_ophone.Size = new System.Drawing.Size(128, 16);
			this.Textbox_ophone.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_ophone.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_ophone.ReadOnly = true;
			this.Textbox_ophone.TabStop = false;
			this.Textbox_ophone.Name = "Textbox_ophone";
			// 
			// label63
			// 
			this.label63.Location = new System.Drawing.Point(6, 46);
			this.label63.Size = new System.Drawing.Size(64, 16);
			this.label63.Text = "팩스";
			this.label63.Name = "label63";
			// 
			// Textbox_ofax
			// 
			this.Textbox_ofax.Location = new System.Drawing.Point(72, 44);
			this.Textbox_ofax.Size = new System.Drawing.Size(128, 16);
			this.Textbox_ofax.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_ofax.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_ofax.ReadOnly = true;
			this.Textbox_ofax.TabStop = false;
			this.Textbox_ofax.Name = "Textbox_ofax";
			// 
			// label64
			// 
			this.label64.Location = new System.Drawing.Point(6, 66);
			this.label64.Size = new System.Drawing.Size(64, 16);
			this.label64.Text = "최종거래일";
			this.label64.Name = "label64";
			// 
			// Textbox_ordate
			// 
			this.Textbox_ordate.Location = new System.Drawing.Point(72, 64);
			this.Textbox_ordate.Size = new System.Drawing.Size(128, 16);
			this.Textbox_ordate.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_ordate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_ordate.ReadOnly = true;
			this.Textbox_ordate.TabStop = false;
			this.Textbox_ordate.Name = "Textbox_ordate";
			// 
			// label65
			// 
			this.label65.Location = new System.Drawing.Point(6, 86);
			this.label65.Size = new System.Drawing.Size(64, 16);
			this.label65.Text = "미수금";
			this.label65.Name = "label65";
			// 
			// Textbox_adabt
			// 
			this.Textbox_adabt.Location = new System.Drawing.Point(72, 84);
			this.Textbox_adabt.Size = new System.Drawing.Size(128, 16);
			this.Textbox_adabt.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_adabt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_adabt.ReadOnly = true;
			this.Textbox_adabt.TabStop = false;
			this.Textbox_adabt.Name = "Textbox_adabt";
			// 
			// label66
			// 
			this.label66.Location = new System.Drawing.Point(6, 106);
			this.label66.Size = new System.Drawing.Size(64, 16);
			this.label66.Text = "미지급금";
			this.label66.Name = "label66";
			// 
			// Textbox_ogive
			// 
			this.Textbox_ogive.Location = new System.Drawing.Point(72, 104);
			this.Textbox_ogive.Size = new System.Drawing.Size(128, 16);
			this.Textbox_ogive.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_ogive.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_ogive.ReadOnly = true;
			this.Textbox_ogive.TabStop = false;
			this.Textbox_ogive.Name = "Textbox_ogive";
			// 
			// label67
			// 
			this.label67.Location = new System.Drawing.Point(6, 6);
			this.label67.Size = new System.Drawing.Size(64, 16);
			this.label67.Text = "현재고";
			this.label67.Name = "label67";
			// 
			// Textbox_pnow_unit
			// 
			this.Textbox_pnow_unit.Location = new System.Drawing.Point(72, 4);
			this.Textbox_pnow_unit.Size = new System.Drawing.Size(128, 16);
			this.Textbox_pnow_unit.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_pnow_unit.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_pnow_unit.ReadOnly = true;
			this.Textbox_pnow_unit.TabStop = false;
			this.Textbox_pnow_unit.Name = "Textbox_pnow_unit";
			// 
			// label68
			// 
			this.label68.Location = new System.Drawing.Point(6, 26);
			this.label68.Size = new System.Drawing.Size(64, 16);
			this.label68.Text = "적정재고";
			this.label68.Name = "label68";
			// 
			// Textbox_pright_unit
			// 
			this.Textbox_pright_unit.Location = new System.Drawing.Point(72, 24);
			this.Textbox_pright_unit.Size = new System.Drawing.Size(128, 16);
			this.Textbox_pright_unit.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_pright_unit.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_pright_unit.ReadOnly = true;
			this.Textbox_pright_unit.TabStop = false;
			this.Textbox_pright_unit.Name = "Textbox_pright_unit";
			// 
			// label69
			// 
			this.label69.Location = new System.Drawing.Point(6, 46);
			this.label69.Size = new System.Drawing.Size(64, 16);
			this.label69.Text = "최종거래일";
			this.label69.Name = "label69";
			// 
			// Textbox_lastsale
			// 
			this.Textbox_lastsale.Location = new System.Drawing.Point(72, 44);
			this.Textbox_lastsale.Size = new System.Drawing.Size(128, 16);
			this.Textbox_lastsale.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_lastsale.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_lastsale.ReadOnly = true;
			this.Textbox_lastsale.TabStop = false;
			this.Textbox_lastsale.Name = "Textbox_lastsale";
			// 
			// label70
			// 
			this.label70.Location = new System.Drawing.Point(6, 66);
			this.label70.Size = new System.Drawing.Size(64, 16);
			this.label70.Text = "최종단가";
			this.label70.Name = "label70";
			// 
			// Textbox_lastprice
			// 
			this.Textbox_lastprice.Location = new System.Drawing.Point(72, 64);
			this.Textbox_lastprice.Size = new System.Drawing.Size(128, 16);
			this.Textbox_lastprice.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_lastprice.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_lastprice.ReadOnly = true;
			this.Textbox_lastprice.TabStop = false;
			this.Textbox_lastprice.Name = "Textbox_lastprice";
			// 
			// label71
			// 
			this.label71.Location = new System.Drawing.Point(6, 86);
			this.label71.Size = new System.Drawing.Size(64, 16);
			this.label71.Text = "재고단가";
			this.label71.Name = "label71";
			// 
			// Textbox_stock_price
			// 
			this.Textbox_stock_price.Location = new System.Drawing.Point(72, 84);
			this.Textbox_stock_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_stock_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_stock_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_stock_price.ReadOnly = true;
			this.Textbox_stock_price.TabStop = false;
			this.Textbox_stock_price.Name = "Textbox_stock_price";
			// 
			// Panel31
			// 
			this.Panel31.Controls.Add(this.label72);
			this.Panel31.Controls.Add(this.Textbox_bsupply_price);
			this.Panel31.Controls.Add(this.label73);
			this.Panel31.Controls.Add(this.Textbox_amount);
			this.Panel31.Controls.Add(this.label74);
			this.Panel31.Controls.Add(this.Textbox_sale_price);
			this.Panel31.Controls.Add(this.label75);
			this.Panel31.Controls.Add(this.Textbox_bproduct_price);
			this.Panel31.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.Panel31.Location = new System.Drawing.Point(8, 480);
			this.Panel31.Size = new System.Drawing.Size(208, 80);
			this.Panel31.TabIndex = 4;
			this.Panel31.Name = "Panel31";
			this.Panel31.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// Panel32
			// 
			this.Panel32.Controls.Add(this.label76);
			this.Panel32.Controls.Add(this.Textbox_betc_price);
			this.Panel32.Controls.Add(this.label77);
			this.Panel32.Controls.Add(this.Textbox_card_price);
			this.Panel32.Controls.Add(this.label78);
			this.Panel32.Controls.Add(this.Textbox_charge_price);
			this.Panel32.Controls.Add(this.label79);
			this.Panel32.Controls.Add(this.Textbox_bprice);
			this.Panel32.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.Panel32.Location = new System.Drawing.Point(224, 480);
			this.Panel32.Size = new System.Drawing.Size(208, 80);
			this.Panel32.TabIndex = 5;
			this.Panel32.Name = "Panel32";
			this.Panel32.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// Panel33
			// 
			this.Panel33.Controls.Add(this.Button_cash);
			this.Panel33.Controls.Add(this.Button_bank);
			this.Panel33.Controls.Add(this.Button_bill);
			this.Panel33.Controls.Add(this.Button_card);
			this.Panel33.Controls.Add(this.label80);
			this.Panel33.Controls.Add(this.Textbox_bright_price);
			this.Panel33.Controls.Add(this.label81);
			this.Panel33.Controls.Add(this.Textbox_bnright_price);
			this.Panel33.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Panel33.Location = new System.Drawing.Point(440, 480);
			this.Panel33.Size = new System.Drawing.Size(344, 80);
			this.Panel33.TabIndex = 6;
			this.Panel33.Name = "Panel33";
			this.Panel33.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// label72
			// 
			this.label72.Location = new System.Drawing.Point(6, 4);
			this.label72.Size = new System.Drawing.Size(64, 16);
			this.label72.Text = "공급가액";
			this.label72.Name = "label72";
			// 
			// Textbox_bsupply_price
			// 
			this.Textbox_bsupply_price.Location = new System.Drawing.Point(72, 2);
			this.Textbox_bsupply_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_bsupply_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bsupply_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_bsupply_price.ReadOnly = true;
			this.Textbox_bsupply_price.TabStop = false;
			this.Textbox_bsupply_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_bsupply_price.Name = "Textbox_bsupply_price";
			// 
			// label73
			// 
			this.label73.Location = new System.Drawing.Point(6, 23);
			this.label73.Size = new System.Drawing.Size(64, 16);
			this.label73.Text = "부가세";
			this.label73.Name = "label73";
			// 
			// Textbox_amount
			// 
			this.Textbox_amount.Location = new System.Drawing.Point(72, 21);
			this.Textbox_amount.Size = new System.Drawing.Size(128, 16);
			this.Textbox_amount.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_amount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_amount.ReadOnly = true;
			this.Textbox_amount.TabStop = false;
			this.Textbox_amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_amount.Name = "Textbox_amount";
			// 
			// label74
			// 
			this.label74.Location = new System.Drawing.Point(6, 40);
			this.label74.Size = new System.Drawing.Size(64, 16);
			this.label74.Text = "할인액(&L)";
			this.label74.Name = "label74";
			// 
			// Textbox_sale_price
			// 
			this.Textbox_sale_price.Location = new System.Drawing.Point(72, 38);
			this.Textbox_sale_price.Size = new System.Drawing.Size(128, 21);
			this.Textbox_sale_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_sale_price.TabIndex = 0;
			this.Textbox_sale_price.Name = "Textbox_sale_price";
			this.Textbox_sale_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_sale_price_keypress);
			this.Textbox_sale_price.Leave += new System.EventHandler(this.Textbox_sale_price_Leave);
			// 
			// label75
			// 
			this.label75.Location = new System.Drawing.Point(6, 63);
			this.label75.Size = new System.Drawing.Size(64, 16);
			this.label75.Text = "상품합계";
			this.label75.Name = "label75";
			// 
			// Textbox_bproduct_price
			// 
			this.Textbox_bproduct_price.Location = new System.Drawing.Point(72, 61);
			this.Textbox_bproduct_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_bproduct_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bproduct_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_bproduct_price.ReadOnly = true;
			this.Textbox_bproduct_price.TabStop = false;
			this.Textbox_bproduct_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_bproduct_price.Name = "Textbox_bproduct_price";
			// 
			// label76
			// 
			this.label76.Location = new System.Drawing.Point(6, 4);
			this.label76.Size = new System.Drawing.Size(64, 16);
			this.label76.Text = "제비용(&E)";
			this.label76.Name = "label76";
			// 
			// Textbox_betc_price
			// 
			this.Textbox_betc_price.Location = new System.Drawing.Point(72, 2);
			this.Textbox_betc_price.Size = new System.Drawing.Size(128, 21);
			this.Textbox_betc_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_betc_price.TabIndex = 0;
			this.Textbox_betc_price.Name = "Textbox_betc_price";
			this.Textbox_betc_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_betc_priceKeyUp);
			this.Textbox_betc_price.Leave += new System.EventHandler(this.Textbox_betc_price_Leave);
			// 
			// label77
			// 
			this.label77.Location = new System.Drawing.Point(6, 27);
			this.label77.Size = new System.Drawing.Size(64, 16);
			this.label77.Text = "카드수수료";
			this.label77.Name = "label77";
			// 
			// Textbox_card_price
			// 
			this.Textbox_card_price.Location = new System.Drawing.Point(72, 25);
			this.Textbox_card_price.Size = new System.Drawing.Size(128, 21);
			this.Textbox_card_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_card_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_card_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_card_price.ReadOnly = true;
			this.Textbox_card_price.TabIndex = 1;
			this.Textbox_card_price.Name = "Textbox_card_price";
			this.Textbox_card_price.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_card_price_KeyUp);
			// 
			// label78
			// 
			this.label78.Location = new System.Drawing.Point(6, 45);
			this.label78.Size = new System.Drawing.Size(64, 16);
			this.label78.Text = "운임";
			this.label78.Name = "label78";
			// 
			// Textbox_charge_price
			// 
			this.Textbox_charge_price.Location = new System.Drawing.Point(72, 43);
			this.Textbox_charge_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_charge_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_charge_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_charge_price.ReadOnly = true;
			this.Textbox_charge_price.TabStop = false;
			this.Textbox_charge_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_charge_price.Name = "Textbox_charge_price";
			// 
			// label79
			// 
			this.label79.Location = new System.Drawing.Point(6, 63);
			this.label79.Size = new System.Drawing.Size(64, 16);
			this.label79.Text = "총금액";
			this.label79.Name = "label79";
			// 
			// Textbox_bprice
			// 
			this.Textbox_bprice.Location = new System.Drawing.Point(72, 61);
			this.Textbox_bprice.Size = new System.Drawing.Size(128, 16);
			this.Textbox_bprice.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bprice.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_bprice.ReadOnly = true;
			this.Textbox_bprice.TabStop = false;
			this.Textbox_bprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_bprice.Name = "Textbox_bprice";
			// 
			// Button_cash
			// 
			this.Button_cash.Location = new System.Drawing.Point(6, 6);
			this.Button_cash.Size = new System.Drawing.Size(62, 24);
			this.Button_cash.TabIndex = 0;
			this.Button_cash.Text = "현금(&1)";
			this.Button_cash.Name = "Button_cash";
			this.Button_cash.Click += new System.EventHandler(this.Button_cash_Click);
			// 
			// Button_bank
			// 
			this.Button_bank.Location = new System.Drawing.Point(72, 6);
			this.Button_bank.Size = new System.Drawing.Size(62, 24);
			this.Button_bank.TabIndex = 1;
			this.Button_bank.Text = "계좌(&2)";
			this.Button_bank.Name = "Button_bank";
			this.Button_bank.Click += new System.EventHandler(this.Button_bank_Click);
			// 
			// Button_bill
			// 
			this.Button_bill.Location = new System.Drawing.Point(138, 6);
			this.Button_bill.Size = new System.Drawing.Size(62, 24);
			this.Button_bill.TabIndex = 2;
			this.Button_bill.Text = "어음(&3)";
			this.Button_bill.Name = "Button_bill";
			this.Button_bill.Click += new System.EventHandler(this.Button_bill_Click);
			// 
			// Button_card
			// 
			this.Button_card.Location = new System.Drawing.Point(204, 6);
			this.Button_card.Size = new System.Drawing.Size(62, 24);
			this.Button_card.TabIndex = 3;
			this.Button_card.Text = "카드(&4)";
			this.Button_card.Name = "Button_card";
			this.Button_card.Click += new System.EventHandler(this.Button_card_Click);
			// 
			// label80
			// 
			this.label80.Location = new System.Drawing.Point(6, 42);
			this.label80.Size = new System.Drawing.Size(64, 16);
			this.label80.Text = "결제액";
			this.label80.Name = "label80";
			// 
			// Textbox_bright_price
			// 
			this.Textbox_bright_price.Location = new System.Drawing.Point(72, 40);
			this.Textbox_bright_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_bright_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bright_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_bright_price.ReadOnly = true;
			this.Textbox_bright_price.TabStop = false;
			this.Textbox_bright_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_bright_price.Name = "Textbox_bright_price";
			// 
			// label81
			// 
			this.label81.Location = new System.Drawing.Point(6, 62);
			this.label81.Size = new System.Drawing.Size(64, 16);
			this.label81.Text = "잔액";
			this.label81.Name = "label81";
			// 
			// Textbox_bnright_price
			// 
			this.Textbox_bnright_price.Location = new System.Drawing.Point(72, 60);
			this.Textbox_bnright_price.Size = new System.Drawing.Size(128, 16);
			this.Textbox_bnright_price.BackColor = System.Drawing.SystemColors.Control;
			this.Textbox_bnright_price.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Textbox_bnright_price.ReadOnly = true;
			this.Textbox_bnright_price.TabStop = false;
			this.Textbox_bnright_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_bnright_price.Name = "Textbox_bnright_price";
			// 
			// Panel41
			// 
			this.Panel41.Controls.Add(this.Link_relation);
			this.Panel41.Controls.Add(this.Link_memo);
			this.Panel41.Controls.Add(this.Link_discount);
			this.Panel41.Controls.Add(this.Link_tran1);
			this.Panel41.Controls.Add(this.Link_tran2);
			this.Panel41.Controls.Add(this.Link_tax);
			this.Panel41.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.Panel41.Location = new System.Drawing.Point(8, 564);
			this.Panel41.Size = new System.Drawing.Size(384, 30);
			this.Panel41.TabIndex = 8;
			this.Panel41.Name = "Panel41";
			this.Panel41.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// Panel42
			// 
			this.Panel42.Controls.Add(this.Label_product);
			this.Panel42.Controls.Add(this.Button_cancel);
			this.Panel42.Controls.Add(this.Button_savego);
			this.Panel42.Controls.Add(this.Button_save);
			this.Panel42.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Panel42.Location = new System.Drawing.Point(400, 564);
			this.Panel42.Size = new System.Drawing.Size(384, 30);
			this.Panel42.TabIndex = 7;
			this.Panel42.Name = "Panel42";
			this.Panel42.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// Link_relation
			// 
			this.Link_relation.Location = new System.Drawing.Point(6, 8);
			this.Link_relation.Size = new System.Drawing.Size(82, 16);
			this.Link_relation.TabStop = true;
			this.Link_relation.Text = "관련보고서(&R)";
			this.Link_relation.Name = "Link_relation";
			this.Link_relation.Click += new System.EventHandler(this.Link_relation_Click);
			// 
			// Link_memo
			// 
			this.Link_memo.Location = new System.Drawing.Point(90, 8);
			this.Link_memo.Size = new System.Drawing.Size(48, 16);
			this.Link_memo.TabStop = true;
			this.Link_memo.Text = "메모(&M)";
			this.Link_memo.Name = "Link_memo";
			this.Link_memo.Click += new System.EventHandler(this.Link_memo_Click);
			// 
			// Link_discount
			// 
			this.Link_discount.Location = new System.Drawing.Point(140, 8);
			this.Link_discount.Size = new System.Drawing.Size(52, 16);
			this.Link_discount.TabStop = true;
			this.Link_discount.Text = "단가할인";
			this.Link_discount.Name = "Link_discount";
			this.Link_discount.Click += new System.EventHandler(this.Link_discount_Click);
			// 
			// Link_tran1
			// 
			this.Link_tran1.Location = new System.Drawing.Point(194, 8);
			this.Link_tran1.Size = new System.Drawing.Size(60, 16);
			this.Link_tran1.TabStop = true;
			this.Link_tran1.Text = "명세표(&B)";
			this.Link_tran1.Name = "Link_tran1";
			this.Link_tran1.Click += new System.EventHandler(this.Link_tran1_Click);
			// 
			// Link_tran2
			// 
			this.Link_tran2.Location = new System.Drawing.Point(256, 8);
			this.Link_tran2.Size = new System.Drawing.Size(48, 16);
			this.Link_tran2.TabStop = true;
			this.Link_tran2.Text = "명세표2";
			this.Link_tran2.Name = "Link_tran2";
			this.Link_tran2.Click += new System.EventHandler(this.Link_tran2_Click);
			// 
			// Link_tax
			// 
			this.Link_tax.Location = new System.Drawing.Point(306, 8);
			this.Link_tax.Size = new System.Drawing.Size(60, 16);
			this.Link_tax.TabStop = true;
			this.Link_tax.Text = "계산서(&T)";
			this.Link_tax.Name = "Link_tax";
			this.Link_tax.Click += new System.EventHandler(this.Link_tax_Click);
			// 
			// Label_product
			// 
			this.Label_product.Location = new System.Drawing.Point(6, 8);
			this.Label_product.Size = new System.Drawing.Size(80, 16);
			this.Label_product.Text = "( 0 품목)";
			this.Label_product.Name = "Label_product";
			// 
			// Button_cancel
			// 
			this.Button_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Button_cancel.Location = new System.Drawing.Point(320, 3);
			this.Button_cancel.Size = new System.Drawing.Size(60, 24);
			this.Button_cancel.TabIndex = 2;
			this.Button_cancel.Text = "닫기";
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// Button_savego
			// 
			this.Button_savego.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Button_savego.Location = new System.Drawing.Point(204, 3);
			this.Button_savego.Size = new System.Drawing.Size(112, 24);
			this.Button_savego.TabIndex = 1;
			this.Button_savego.Text = "저장후 새전표(&N)";
			this.Button_savego.Name = "Button_savego";
			this.Button_savego.Click += new System.EventHandler(this.Button_savego_Click);
			// 
			// Button_save
			// 
			this.Button_save.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.Button_save.Location = new System.Drawing.Point(128, 3);
			this.Button_save.Size = new System.Drawing.Size(72, 24);
			this.Button_save.TabIndex = 0;
			this.Button_save.Text = "저장(&S)";
			this.Button_save.Name = "Button_save";
			this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
			// 
			// Contextmenu_relation
			// 
			this.Contextmenu_relation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem1,
				this.menuItem2,
				this.menuItem3,
				this.menuItem4,
				this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// Contexmenu_acount
			// 
			this.Contexmenu_acount.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.Item_acount_fix,
				this.Item_acount_del});
			// 
			// Item_acount_fix
			// 
			this.Item_acount_fix.Index = 0;
			this.Item_acount_fix.Text = "결제 수정";
			this.Item_acount_fix.Click += new System.EventHandler(this.Button_fix_Click);
			// 
			// Item_acount_del
			// 
			this.Item_acount_del.Index = 1;
			this.Item_acount_del.Text = "결제 삭제";
			this.Item_acount_del.Click += new System.EventHandler(this.Button_del_Click);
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
			this.Item_product_add.Text = "상품 추가";
			this.Item_product_add.Click += new System.EventHandler(this.Button_addproduct_Click);
			// 
			// Item_product_fix
			// 
			this.Item_product_fix.Index = 1;
			this.Item_product_fix.Text = "상품 수정";
			this.Item_product_fix.Click += new System.EventHandler(this.Item_product_fix_Click);
			// 
			// Item_product_del
			// 
			this.Item_product_del.Index = 2;
			this.Item_product_del.Text = "상품 삭제";
			this.Item_product_del.Click += new System.EventHandler(this.Item_product_del_Click);
			// 
			// INPUTTRADE
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 600);
			this.Controls.Add(this.Listbox_office);
			this.Controls.Add(this.Listbox_user);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.Listview);
			this.Controls.Add(this.label45);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label44);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label43);
			this.Controls.Add(this.label41);
			this.Controls.Add(this.Panel21);
			this.Controls.Add(this.Panel22);
			this.Controls.Add(this.Listview_acount);
			this.Controls.Add(this.Panel31);
			this.Controls.Add(this.Panel32);
			this.Controls.Add(this.Panel33);
			this.Controls.Add(this.Panel41);
			this.Controls.Add(this.Panel42);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "INPUTTRADE";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "전표작성";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTTRADE_KeyUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.INPUTTRADE_Paint);
			this.SizeChanged += new System.EventHandler(this.INPUTTRADE_SizeChanged);
			this.Load += new System.EventHandler(this.INPUTTRADE_Load);
			this.Activated += new System.EventHandler(this.INPUTTRADE_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTTRADE_Closing);
			this.Panel_wait.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.Panel21.ResumeLayout(false);
			this.Panel22.ResumeLayout(false);
			this.Panel31.ResumeLayout(false);
			this.Panel32.ResumeLayout(false);
			this.Panel33.ResumeLayout(false);
			this.Panel41.ResumeLayout(false);
			this.Panel42.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
