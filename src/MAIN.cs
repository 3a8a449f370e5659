using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// 주 창. 시작할 때 라이선스(체험판)를 확인하고 config.xml을 올리며 사업장의 office.mdb를 연다.
	/// 메뉴는 각 창을 Menu_click의 이름으로 (주 창이 가진 따로 된 창으로) 열고, 아래 목록은 작업일자의 전표를 보여준다.
	/// </summary>
	public class MAIN : System.Windows.Forms.Form
	{
		private DBCONN Dbconn;
		private SYSCHECK Syscheck;
		private int ins;
		/// <summary>사용자 아이디. 로그인이 없으므로 비어 있고, 권한 확인(DBCONN.can_open)에 넘어간다.</summary>
		private string id = "";
		/// <summary>열려 있는 자식 창: 메뉴 이름 → 창. 같은 메뉴는 창을 하나만 연다.</summary>
		private Hashtable forms = new Hashtable();

		/// <summary>인쇄·조회 같은 긴 작업이 도는 동안 true. 자식 창들이 다시 들어오지 않게 막는다.</summary>
		public bool running = false;
		/// <summary>메모 창(INPUTMEMO)을 입력 뒤 바로 닫을지</summary>
		public bool close = false;
		/// <summary>작업일자. 새 전표의 날짜가 되고 아래 목록의 날짜가 된다.</summary>
		public System.Windows.Forms.DateTimePicker Datetimepicker;

		private System.Windows.Forms.MenuStrip Menu_main;
		private System.Windows.Forms.Panel Panel_list;
		private System.Windows.Forms.ListView Listview_main;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.StatusBar Statusbar_main;

		/// <summary>
		/// 메뉴: 묶음 이름 뒤에 그 묶음의 항목들. "-"는 구분선이다.
		/// </summary>
		private static readonly string[][] menus = new string[][]
		{
			new string[] { "파일", "자사정보등록", "환경설정", "-", "새사업장구성", "사업장구성관리", "-", "종료" },
			new string[] { "기초정보", "거래처등록", "상품등록", "분류등록", "테마등록", "-", "마진율그룹정보", "상품분류별마진정보", "테마분류별마진정보", "-", "부서등록", "부서별사원등록", "자사은행계좌등록", "신용카드등록", "입출금항목등록" },
			new string[] { "전표", "매출전표", "매입전표", "수금전표", "지급전표", "입출금전표", "-", "조립전표" },
			new string[] { "발행관리", "견적서관리", "발주서관리", "거래명세표관리", "-", "매출세금계산서", "매입세금계산서", "미발행 매출리스트" },
			new string[] { "매출보고서", "매출명세서", "거래처별매출현황", "상품별매출현황", "매출처원장_A", "매출처원장_B", "상품별매출집계표", "상품별매출집계표_상세", "업체별매출집계표", "업체별매출집계표_상세" },
			new string[] { "매입보고서", "매입명세서", "거래처별매입현황", "상품별매입현황", "매입처원장", "상품별매입집계표", "상품별매입집계표_상세", "업체별매입집계표", "업체별매입집계표_상세" },
			new string[] { "거래처보고서", "매입매출명세서", "매입매출명세서_상세", "매입매출원장", "매입매출장_일별", "매입매출장_거래처별", "거래처원장", "거래처원장_상세", "거래처별마진표", "-", "상품단가표", "업체별상품단가표", "상품별업체단가표" },
			new string[] { "재고보고서", "입고명세서", "입고현황", "출고명세서", "출고현황", "입출고명세서", "품목별입출고명세서", "입출고현황", "재고현황" },
			new string[] { "자금보고서", "수금명세서", "수금현황", "지급명세서", "지급현황", "거래처별미수미지급현황", "미수미지급집계표", "-", "현금명세서", "은행계좌명세서", "은행계좌잔고현황", "은행수수료명세서", "매출카드명세서", "-", "어음발생명세서", "어음만기일명세서", "받을어음명세서", "지급어음명세서", "-", "비용수익명세서", "비용수익현황", "채권채무명세서", "채권채무현황", "운송비명세서" },
			new string[] { "종합보고서", "사원별영업현황", "사원별거래처영업현황", "담당별업체매출수금현황", "-", "종합전표현황", "세금계산서합계표", "세금계산서발행대장", "-", "기간별통계분석", "일계표", "일계표_상세" },
			new string[] { "이월·재고", "상품재고이월", "미수미지급금이월", "은행잔고이월", "현금잔고이월", "어음이월", "채권채무이월", "-", "재고조정", "상품원가재계산" },
			new string[] { "부가서비스", "문자발송" },
		};

		/// <summary>DIAGRAM이 보여주는 보고서들: 메뉴 묶음 가운데 이름이 "보고서"로 끝나는 것</summary>
		private static bool is_report(string name)
		{
			foreach (string[] group in menus)
			{
				if (group[0].EndsWith("보고서") && Array.IndexOf(group, name, 1) > 0) return name != "기간별통계분석" && name != "일계표" && name != "일계표_상세";
			}
			return false;
		}

		/// <summary>INPUTBASIC이 여는 등록 목록들</summary>
		private static readonly string[] basics = { "거래처등록", "상품등록", "분류등록", "테마등록", "마진율그룹정보", "상품분류별마진정보", "테마분류별마진정보", "부서등록", "부서별사원등록", "자사은행계좌등록", "신용카드등록", "입출금항목등록" };

		/// <summary>REGISTER가 여는 발행관리 목록들</summary>
		private static readonly string[] registers = { "견적서관리", "발주서관리", "거래명세표관리", "매출세금계산서", "매입세금계산서", "미발행 매출리스트" };

		public MAIN()
		{
			InitializeComponent();
			make_menu();
		}

		/// <summary>
		/// 체험판 확인, config.xml 판 올리기, 사업장 연결, 작업일자 목록 순으로 시작한다.
		/// </summary>
		private void MAIN_Load(object sender, System.EventArgs e)
		{
			try
			{
				Syscheck = new SYSCHECK();
				// 0 체험판, 1 사이트, 2 개인, -1 라이선스 불량, -2 잘못된 라이선스
				ins = Syscheck.check_version();
				if (ins <= 0)
				{
					trial_message("");
				}
				office_open();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>probe.xml에서 선택된 사업장(basic/select)의 office.mdb를 연다.</summary>
		private void office_open()
		{
			Dbconn = new DBCONN(true);
			Dbconn.ins = ins;
			Dbconn.Check_config_version();
			Dbconn.ChecK_db_version();
			show_title();
			start_reflash();
			bill_alert();
		}

		/// <summary>주 창의 제목: 선택된 사업장의 이름, 체험판이면 그 표시</summary>
		private void show_title()
		{
			this.Text = "판매재고관리 - " + Dbconn.office_title + (ins <= 0 ? " (체험판)" : "");
		}

		/// <summary>probe.xml의 print 설정 하나(billalert, exitcheck …)</summary>
		private static string print_setting(string name)
		{
			DataSet probe = new DataSet("probe");
			probe.ReadXml(Application.StartupPath + "\\probe.xml");
			return probe.Tables["print"].Rows[0][name].ToString();
		}

		/// <summary>
		/// 설정(probe.xml의 print/billalert)이 켜져 있으면 오늘 만기인 어음과 일정을 알린다.
		/// </summary>
		private void bill_alert()
		{
			if (print_setting("billalert") != "True") return;
			BillAlert alert = new BillAlert(this, id, Dbconn);
			if (alert.count > 0) alert.Show(this);
			else alert.Dispose();
		}

		/// <summary>
		/// 전자서명 프로그램을 쓸 수 있는지 확인한다. type 1은 서명하려다 실패한 경우로, 설치 안내를 보인다.
		/// </summary>
		public void CrossCertDllCheck(int type)
		{
			try
			{
				new AXCROSSCERTLib.AxCrossCertClass();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
				if (type == 1) MessageBox.Show("전자서명 프로그램이 설치되지 않았습니다. 설치한 뒤 다시 시도해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>사업장을 바꾼 뒤: 열린 창을 모두 닫고 새로 선택된 사업장으로 다시 연결한다.</summary>
		private void office_reopen()
		{
			foreach (Form child in this.OwnedForms) child.Close();
			forms.Clear();
			Dbconn.Oledbconn.Close();
			office_open();
		}

		/// <summary>체험판 안내. text가 "limit"이면 전표 입력이 더 이상 안 된다는 줄을 보인다.</summary>
		private void trial_message(string text)
		{
			SAIMESSAGE message = new SAIMESSAGE();
			message.Msg_text = text;
			message.ShowDialog(this);
		}

		public int check_ins()
		{
			return ins;
		}

		/// <summary>
		/// 전표를 더 입력할 수 있으면 true. 체험판은 전표(매출, 매입, 수금, 지급, 입출금)를 100건까지만 받는다.
		/// </summary>
		public bool asign_check()
		{
			if (ins > 0) return true;
			if (Dbconn.Db_slip_count() < 100) return true;
			trial_message("limit");
			return false;
		}

		private void make_menu()
		{
			foreach (string[] group in menus)
			{
				ToolStripMenuItem top = new ToolStripMenuItem(group[0]);
				for (int i = 1; i < group.Length; i++)
				{
					if (group[i] == "-")
					{
						top.DropDownItems.Add(new ToolStripSeparator());
						continue;
					}
					ToolStripMenuItem item = new ToolStripMenuItem(group[i]);
					item.Click += new EventHandler(Menu_item_Click);
					top.DropDownItems.Add(item);
				}
				Menu_main.Items.Add(top);
			}
		}

		private void Menu_item_Click(object sender, EventArgs e)
		{
			Menu_click(((ToolStripItem)sender).Text);
		}

		/// <summary>
		/// 이름으로 창을 연다. 이미 열려 있으면 앞으로 가져온다.
		/// </summary>
		public void Menu_click(string name)
		{
			try
			{
				if (forms.ContainsKey(name))
				{
					((Form)forms[name]).Activate();
					return;
				}
				Form form = null;
				if (Array.IndexOf(basics, name) >= 0)
				{
					INPUTBASIC basic = new INPUTBASIC(name, this, id, Dbconn);
					if (basic.can_open()) form = basic;
				}
				if (Array.IndexOf(registers, name) >= 0)
				{
					REGISTER register = new REGISTER(name, this, id, Dbconn);
					if (register.can_open()) form = register;
				}
				string[] parts = name.Split(',');
				if (is_report(parts[0]))
				{
					// "이름,relation,text,data"는 다른 창에서 거래처 등으로 걸러 여는 보고서다.
					bool link = parts.Length > 2 && parts[1] == "relation";
					DIAGRAM diagram = new DIAGRAM(name, this, id, Dbconn, link);
					if (link)
					{
						diagram.text = parts[2];
						diagram.data = string.Join(",", parts, 3, parts.Length - 3);
					}
					if (diagram.can_open())
					{
						diagram.Text = parts[0];
						diagram.setting_document();
						form = diagram;
					}
				}
				switch (name)
				{
					case "기간별통계분석":
						ALLSTATUS allstatus = new ALLSTATUS(name, this, id, Dbconn);
						if (allstatus.can_open()) form = allstatus;
						break;
					case "일계표":
						DAILY2 daily = new DAILY2(name, this, id, Dbconn);
						if (daily.can_open()) form = daily;
						break;
					case "일계표_상세":
						form = new DAILYDETAIL(name, this, id, Dbconn);
						break;
					case "상품재고이월":
					case "미수미지급금이월":
					case "은행잔고이월":
						INPUTMOVEGRID grid = new INPUTMOVEGRID(name, this, id, Dbconn);
						if (grid.can_open()) form = grid;
						break;
					case "현금잔고이월":
						MOVECASH cash = new MOVECASH(name, this, id, Dbconn);
						if (cash.can_open()) form = cash;
						break;
					case "어음이월":
					case "채권채무이월":
						INPUTMOVE move = new INPUTMOVE(name, this, id, Dbconn);
						if (move.can_open()) form = move;
						break;
					case "재고조정":
						MOVECHANGELIST changes = new MOVECHANGELIST(this, id, Dbconn);
						if (changes.can_open()) form = changes;
						break;
					case "상품원가재계산":
						using (RECALCU recalcu = new RECALCU(name, this, id, Dbconn))
						{
							if (recalcu.can_open())
							{
								recalcu.Text = name;
								recalcu.ShowDialog(this);
							}
						}
						return;
					case "문자발송":
						form = new Form_sms(this, Dbconn);
						break;
					case "자사정보등록":
					case "환경설정":
						using (INPUTCONFIG config = new INPUTCONFIG(name == "자사정보등록" ? 1 : 0, this, Dbconn))
						{
							if (config.ShowDialog(this) == DialogResult.OK)
							{
								if (config.change_db) office_reopen();
								else
								{
									Dbconn.xml_load();
									show_title();
								}
							}
						}
						return;
					case "새사업장구성":
						using (MOVEOFFICE moveoffice = new MOVEOFFICE(name, this, id, Dbconn))
						{
							if (moveoffice.ShowDialog(this) == DialogResult.Yes) office_reopen();
							else Dbconn.xml_load();
						}
						return;
					case "사업장구성관리":
						using (OFFICE office = new OFFICE(this))
						{
							office.ShowDialog(this);
							if (office.change_db) office_reopen();
							else if (office.change_list)
							{
								Dbconn.xml_load();
								show_title();
							}
						}
						return;
					case "종료":
						this.Close();
						return;
					case "매출전표":
					case "매입전표":
						if (!asign_check()) return;
						INPUTTRADE trade = new INPUTTRADE(name, this, id, Dbconn);
						if (trade.can_open()) form = trade;
						break;
					case "수금전표":
					case "지급전표":
					case "입출금전표":
						if (!asign_check()) return;
						INPUTOTHER other = new INPUTOTHER(name, this, id, Dbconn);
						if (other.can_open()) form = other;
						break;
					case "조립전표":
						INPUTBOM bom = new INPUTBOM(Dbconn, this, id);
						if (bom.can_open()) form = bom;
						break;
				}
				show_child(name, form);
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void show_child(string name, Form form)
		{
			if (form == null || form.IsDisposed) return;
			if (form.Text == form.GetType().Name) form.Text = name;
			forms[name] = form;
			// 닫힐 때 form_close를 부르지 않는 창도 있으므로 목록에서 여기서도 뺀다.
			form.FormClosed += delegate { forms.Remove(name); };
			toolbar_words(form);
			form.Show(this);
		}

		/// <summary>
		/// 그림이 없는 도구 모음(.resx에 이미지 목록이 없다)의 단추는 그림 자리 대신 그 ToolTipText의 글로 보인다.
		/// </summary>
		private static void toolbar_words(Control control)
		{
			ToolBar toolbar = control as ToolBar;
			if (toolbar != null && (toolbar.ImageList == null || toolbar.ImageList.Images.Count == 0))
			{
				toolbar.ImageList = null;
				foreach (ToolBarButton button in toolbar.Buttons) button.Text = button.ToolTipText;
			}
			foreach (Control child in control.Controls) toolbar_words(child);
		}

		/// <summary>자식 창이 닫힐 때 부른다. 그 창을 열린 창 목록에서 뺀다.</summary>
		public void form_close(IntPtr handle)
		{
			foreach (DictionaryEntry entry in new Hashtable(forms))
			{
				if (((Form)entry.Value).Handle == handle)
				{
					forms.Remove(entry.Key);
				}
			}
		}

		/// <summary>
		/// 저장된 매출·매입 전표(type "매출"/"매입")를 고치도록 연다. 메뉴의 새 전표 창과는 따로 연다.
		/// </summary>
		public void update_trade(long keyindex, string type, bool link)
		{
			INPUTTRADE trade = new INPUTTRADE(type + "전표", this, id, Dbconn);
			if (!trade.can_open()) return;
			trade.update_setting(keyindex);
			trade.Show(this);
		}

		/// <summary>저장된 수금·지급·입출금(type "수금"/"지급"/"기타입") 전표를 고치도록 연다.</summary>
		public void update_other(long keyindex, string type)
		{
			string name = type == "수금" ? "수금전표" : type == "지급" ? "지급전표" : "입출금전표";
			INPUTOTHER other = new INPUTOTHER(name, this, id, Dbconn);
			if (!other.can_open()) return;
			other.update_setting(keyindex);
			other.Show(this);
		}

		/// <summary>
		/// 다른 창에서 이어 보는 보고서(names)를 연다. text와 data는 거래처(코드,이름) 또는 상품 조건이고,
		/// 비어 있으면 조건 없이 최근 한 달을 보인다. 같은 보고서를 여러 개 열 수 있다.
		/// </summary>
		public void diagram_show_link(string names, string date, string text, string data)
		{
			try
			{
				DIAGRAM diagram = new DIAGRAM(names, this, id, Dbconn, true);
				diagram.date = date;
				diagram.text = text;
				diagram.data = data;
				if (!diagram.can_open()) return;
				diagram.Text = names.Split(',')[0];
				diagram.setting_document();
				toolbar_words(diagram);
				diagram.Show(this);
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// 목록에서 고른 전표를 지운다(Delete 키). 매출·매입·조립은 재고를 되돌린 뒤 품목과 전표를 지우고,
		/// 모든 전표는 수금·지급·입출금 내역과 결제 내역, 목록 줄을 지운다.
		/// </summary>
		private void Listview_main_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Delete || Listview_main.SelectedItems.Count == 0) return;
			ListViewItem item = Listview_main.SelectedItems[0];
			if (MessageBox.Show(item.Text + " 전표를 삭제하시겠습니까?", "삭제", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			try
			{
				Dbconn.keyindex = Dbconn.ConvertInt64(item.Tag.ToString());
				if (item.Text == "매출" || item.Text == "매입" || item.Text == "조립(생산)")
				{
					if (item.Text == "조립(생산)") Dbconn.delete_products_part_bom();
					else Dbconn.delete_products_part();
					Dbconn.delete_buysell();
				}
				Dbconn.delete_call_key();
				Dbconn.delete_call_sub();
				Dbconn.delete_appear();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
			start_reflash();
		}

		/// <summary>목록의 전표를 두 번 누르면 그 전표를 연다.</summary>
		private void Listview_main_DoubleClick(object sender, System.EventArgs e)
		{
			if (Listview_main.SelectedItems.Count == 0) return;
			ListViewItem item = Listview_main.SelectedItems[0];
			long keyindex = Dbconn.ConvertInt64(item.Tag.ToString());
			string type = item.Text;
			if (type == "매출" || type == "매입") update_trade(keyindex, type, false);
			else if (type == "수금" || type == "지급") update_other(keyindex, type);
			else if (type != "조립(생산)") update_other(keyindex, "기타입");
			else
			{
				INPUTBOM bom = new INPUTBOM(Dbconn, this, id);
				if (!bom.can_open()) return;
				bom.Load_base_infomation(keyindex);
				bom.Show(this);
			}
		}

		/// <summary>작업일자의 전표 목록을 다시 읽는다.</summary>
		public void start_reflash()
		{
			try
			{
				Listview_main.Items.Clear();
				DataTable list = Dbconn.Db_list_main(Datetimepicker.Value.ToString("yyyy-MM-dd"), 0);
				foreach (DataRow row in list.Rows)
				{
					ListViewItem item = new ListViewItem(new string[] { row["type"].ToString(), row["oname"].ToString(), row["uname"].ToString(), row["price"].ToString(), row["memo"].ToString() });
					item.Tag = row["keyindex"].ToString();
					Listview_main.Items.Add(item);
				}
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>전표 하나가 저장되거나 바뀐 뒤 목록을 고친다.</summary>
		public void update_list(long keyindex)
		{
			start_reflash();
		}

		private void Datetimepicker_ValueChanged(object sender, System.EventArgs e)
		{
			start_reflash();
		}

		/// <summary>설정(probe.xml의 print/exitcheck)이 켜져 있으면 끝내기 전에 묻는다.</summary>
		private void MAIN_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (print_setting("exitcheck") == "True" && MessageBox.Show("프로그램을 종료하시겠습니까?", "종료", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				e.Cancel = true;
			}
		}

		private void exception(string ee)
		{
			if (Dbconn != null) Dbconn.exception(ee);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.Menu_main = new System.Windows.Forms.MenuStrip();
			this.Panel_list = new System.Windows.Forms.Panel();
			this.Datetimepicker = new System.Windows.Forms.DateTimePicker();
			this.Listview_main = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.Statusbar_main = new System.Windows.Forms.StatusBar();
			this.Panel_list.SuspendLayout();
			this.SuspendLayout();
			// 
			// Menu_main
			// 
			this.Menu_main.Location = new System.Drawing.Point(0, 0);
			this.Menu_main.Name = "Menu_main";
			this.Menu_main.Size = new System.Drawing.Size(1000, 24);
			// 
			// Panel_list
			// 
			this.Panel_list.Controls.Add(this.Listview_main);
			this.Panel_list.Controls.Add(this.Datetimepicker);
			this.Panel_list.Dock = System.Windows.Forms.DockStyle.Left;
			this.Panel_list.Name = "Panel_list";
			this.Panel_list.Size = new System.Drawing.Size(330, 600);
			// 
			// Datetimepicker
			// 
			this.Datetimepicker.Dock = System.Windows.Forms.DockStyle.Top;
			this.Datetimepicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.Datetimepicker.Name = "Datetimepicker";
			this.Datetimepicker.ValueChanged += new System.EventHandler(this.Datetimepicker_ValueChanged);
			// 
			// Listview_main
			// 
			this.Listview_main.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5 });
			this.Listview_main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_main.FullRowSelect = true;
			this.Listview_main.Name = "Listview_main";
			this.Listview_main.View = System.Windows.Forms.View.Details;
			this.Listview_main.DoubleClick += new System.EventHandler(this.Listview_main_DoubleClick);
			this.Listview_main.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listview_main_KeyUp);
			this.columnHeader1.Text = "구분";
			this.columnHeader2.Text = "거래처";
			this.columnHeader3.Text = "사원";
			this.columnHeader4.Text = "금액";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Text = "메모";
			// 
			// Statusbar_main
			// 
			this.Statusbar_main.Name = "Statusbar_main";
			// 
			// MAIN
			// 
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.Panel_list);
			this.Controls.Add(this.Statusbar_main);
			this.Controls.Add(this.Menu_main);
			this.MainMenuStrip = this.Menu_main;
			this.Name = "MAIN";
			this.Text = "판매재고관리";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.MAIN_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MAIN_Closing);
			this.Panel_list.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
