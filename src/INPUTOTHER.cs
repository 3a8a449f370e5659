/*
 * Builds one of three kinds of slip in a Windows Forms dialog: a cash in/out slip, a payment slip
 * or a collection slip, chosen by the first four characters of the title passed to the
 * constructor. Each payment line (cash, bank, bill or card) comes from a modal INPUTAMOUNT dialog
 * and is stored twice, as a display item in listView1 and as a row of the 14-column datatable, and
 * most methods pair item i with row i. After every add, edit or delete, one of three summing
 * methods recomputes the total, with signs that depend on the slip kind. Saving writes a header
 * through Dbconn and then one record per datatable row. When editing an existing slip (keyindex
 * not -1), the old lines and those queued in del_call are deleted first. form_exit records whether
 * there are unsaved changes, and the Closing handler reads it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace selvalin
{
	public class INPUTOTHER : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the latest INPUTAMOUNT dialog opened by the cash, bank and card add handlers and
		/// by the edit handler; the bill add handler uses its own local instead.
		/// </summary>
		private INPUTAMOUNT Inputamount;
		
		/// <summary>
		/// Created once in the constructor and reused by Link_memo_Click, so every memo edit goes
		/// through the same dialog object.
		/// </summary>
		private INPUTMEMO inputmemo;
		/// <summary>
		/// Rebuilt by dataset_set; the "decide" table holds one row per payment line, in the order
		/// the lines were added to listView1.
		/// </summary>
		private System.Data.DataSet dataset;
		private System.Data.DataTable datatable;
		public string serial;
		/// <summary>
		/// -1 means a new slip; any other value is the key of the slip loaded by update_setting. It
		/// selects insert or update in the save methods and decides whether fill_office_price
		/// subtracts the current total.
		/// </summary>
		private long keyindex;
		private MAIN Main;
		/// <summary>
		/// User id passed to Dbconn.can_open together with group and type for the permission check.
		/// </summary>
		private string id;
		/// <summary>
		/// Permission group set by the constructor: "입출금" for the cash slip, "수금/지급" for payment
		/// and collection slips.
		/// </summary>
		private string group;
		/// <summary>
		/// The form title; its first four characters ("입출금전", "지급전표" or "수금전표") select the slip
		/// kind in nearly every method, so the title must be at least four characters long.
		/// </summary>
		private string type;
		/// <summary>
		/// "num" values of lines deleted from the list. They are removed from the database only
		/// when an existing slip is saved.
		/// </summary>
		private System.Collections.ArrayList del_call;
		/// <summary>
		/// Name and id of the selected counterparty on payment and collection slips; office_num "0"
		/// means none is selected, and fill_office_price then blanks the balance.
		/// </summary>
		private string officename;
		private string office_num;
		/// <summary>
		/// Name and id of the in/out item on a cash slip; inout_num "0" makes both save buttons
		/// refuse and open the item picker.
		/// </summary>
		private string itemname;
		private string inout_num;
		/// <summary>
		/// Comma-separated descriptor of the chosen in/out item. Field 0 is the relation kind
		/// ("없음", "거래처", "사원", "신용카드" or "어음"), field 1 is the direction "입금" or "출금", and field 2,
		/// read for bills, is "받을어음" or "지급어음".
		/// </summary>
		private string into;
		/// <summary>
		/// Whether a related party is attached; input_inout writes _num into the header only when
		/// this is true, and writes "0" otherwise.
		/// </summary>
		private bool relative;
		private DBCONN Dbconn;
		private string relation_name;
		/// <summary>
		/// Memo text shown in and returned from inputmemo; it is saved as the last header field by
		/// all three save methods.
		/// </summary>
		public string memo_text;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Button Button_save;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.ContextMenu Contextmenu;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox Textbox_first;
		private System.Windows.Forms.TextBox Textbox_second;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label Label_total_price;
		private System.Windows.Forms.Label Label_fourth;
		private System.Windows.Forms.Label Label_first;
		private System.Windows.Forms.Label Label_second;
		private System.Windows.Forms.Label Label_third;
		private System.Windows.Forms.TextBox Textbox_discount;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu Contextmenu_relation;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.ContextMenu Menu_main;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.Button Button_savego;
		private System.Windows.Forms.ListBox Listbox_office;
		private System.Windows.Forms.ListBox Listbox_user;
		private System.Windows.Forms.LinkLabel Link_cash;
		private System.Windows.Forms.LinkLabel Link_bank;
		private System.Windows.Forms.LinkLabel Link_bill;
		private System.Windows.Forms.LinkLabel Link_card;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.LinkLabel Link_memo;
		private System.Windows.Forms.LinkLabel Link_relation;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label Label_charge;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label Label_card;
		private System.Windows.Forms.Label label9;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Ids that run parallel to the items of whichever list box was filled last. Both list
		/// boxes share this array and each fill replaces it, so it matches only the most recently
		/// filled list.
		/// </summary>
		private int[] quick_num;
		/// <summary>
		/// Extra data per quick-search row: for the item list it is an into-style descriptor, and
		/// for the bill search in the related-party list it is two fields joined by a comma.
		/// </summary>
		private string[] quick_num2;
		/// <summary>
		/// Counterparty balance as loaded from Dbconn; fill_office_price shows it, less the current
		/// total on new slips.
		/// </summary>
		private long office_price = 0;
		/// <summary>
		/// Bill reference for cash slips. input_inout saves the part after its first comma, or the
		/// whole string when there is no comma.
		/// </summary>
		private string bnum = "";
		/// <summary>
		/// Passed into every card INPUTAMOUNT dialog; no code in this class changes it.
		/// </summary>
		private bool auto_card_amount = true;
		/// <summary>
		/// Set by save-and-continue so that Textbox_first_KeyUp ignores exactly one key release:
		/// the one left over from the key that triggered the save.
		/// </summary>
		private bool keyup_block = false;
		/// <summary>
		/// Display name and id of the related party (staff member, counterparty, card or bill). For
		/// bills, _num takes the form "어음,&lt;id&gt;".
		/// </summary>
		private string name = "";
		private string _num = "";
		/// <summary>
		/// Text form of the result of the last Db_inout_call_input call; each line overwrites it,
		/// so the "not saved" warning reflects only the final line.
		/// </summary>
		private string input_ok = "";
		/// <summary>
		/// True while nothing is unsaved. Edits set it false, and the Closing handler asks for
		/// confirmation before discarding.
		/// </summary>
		public bool form_exit = true;
		/// <summary>
		/// Any prefix other than the three known ones leaves icon empty; if the icon resource
		/// lookup then throws, the catch logs it and the list columns and datatable are never set
		/// up.
		/// </summary>
		public INPUTOTHER(string formname, MAIN mainform, string id, DBCONN Dbconn)
		{
			InitializeComponent();
			// office_num, inout_num and _num start at "0", the value the save and balance code
			// treats as "nothing selected".
			office_num = "0";
			inout_num = "0";
			_num = "0";
			into = "";
			// Lets pending window messages run before the database-backed setup below.
			Application.DoEvents();
			try
			{
				style(this);
				this.Dbconn = Dbconn;
				this.id = id;
				this.Main = mainform;
				// The slip date starts at the date currently shown on the main form.
				this.dateTimePicker1.Value = Main.Datetimepicker.Value;
				this.type = formname;
				this.keyindex = - 1;
				this.dateTimePicker1.Focus();
				this.del_call = new ArrayList();
				// The memo dialog is built once here and its text is synced in and out on every
				// Link_memo_Click.
				this.inputmemo = new INPUTMEMO(Main.close, 0);
				this.memo_text = "";
				this.Text = type;
				this.Listbox_office.Visible = false;
				this.Listbox_user.Visible = false;
				string icon = "";
				// Cash slip: the discount box and panel5 (bank charge and discount) are hidden,
				// and Label_fourth shows the current cash figure from Dbconn.cash_now,
				// right-aligned and comma-formatted.
				if (type.Substring(0, 4) == "입출금전")
				{
					icon = "074";
					event_conect();
					group = "입출금";
					this.label2.Text = "입출금한일자:";
					this.label3.Text = "입출금항목(&O):";
					this.label4.Text = "입출금관련항목(&U):";
					this.label12.Text = "입출금관련항목";
					this.label6.Text = "최종발생일:";
					this.label7.Text = "이달의누계:";
					this.label8.Text = "올해의누계:";
					this.label9.Text = "현금시세:";
					this.label5.Visible = false;
					this.Textbox_discount.Visible = false;
					this.panel5.Visible = false;
					this.Label_first.Text = "(거래없음)";
					this.Label_fourth.Text = com(Dbconn.cash_now().ToString());
					this.Label_fourth.TextAlign = System.Drawing.ContentAlignment.TopRight;
					// The designer's relation menu is cleared and rebuilt with three entries;
					// handlers are attached by position, so the order of the Add calls must match
					// the handler order.
					this.Contextmenu_relation.MenuItems.Clear();
					this.Contextmenu_relation.MenuItems.Add("최근 기타입출금내역");
					this.Contextmenu_relation.MenuItems.Add("기타입출금집계표");
					this.Contextmenu_relation.MenuItems.Add("최근 현금 입출금내역");
					this.Contextmenu_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click_1);
					this.Contextmenu_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click_2);
					this.Contextmenu_relation.MenuItems[2].Click += new System.EventHandler(this.menuItem3_Click_2);
				}
				else if (type.Substring(0, 4) == "지급전표")
				{
					// Payment slip: the discount box is shown, and the relation menu is rebuilt
					// with four entries, including the ledger entry wired to menuItem8_Click.
					icon = "042";
					event_conect();
					group = "수금/지급";
					this.label2.Text = "지급한일자";
					this.label3.Text = "지급한거래처(&O)";
					this.label4.Text = "지급담당(&U)";
					this.label12.Text = "지급하는 업체는...";
					this.label6.Text = "최종거래:";
					this.label7.Text = "신용한도:";
					this.label8.Text = "미지급금액:";
					this.label9.Text = "전화번호:";
					this.Textbox_discount.Text = "0";
					this.label5.Visible = true;
					this.Textbox_discount.Visible = true;
					this.Label_fourth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
					this.Contextmenu_relation.MenuItems.Clear();
					this.Contextmenu_relation.MenuItems.Add("최근지급현황");
					this.Contextmenu_relation.MenuItems.Add("지급집계표");
					this.Contextmenu_relation.MenuItems.Add("최근매입현황");
					this.Contextmenu_relation.MenuItems.Add("매입처원장");
					this.Contextmenu_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click_1);
					this.Contextmenu_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click_2);
					this.Contextmenu_relation.MenuItems[2].Click += new System.EventHandler(this.menuItem3_Click_2);
					this.Contextmenu_relation.MenuItems[3].Click += new System.EventHandler(this.menuItem8_Click);
				}
				else if (type.Substring(0, 4) == "수금전표")
				{
					// Collection slip: the relation menu from InitializeComponent is kept as is
					// (its four items are already wired), and only the discount label text
					// changes.
					icon = "041";
					event_conect();
					group = "수금/지급";
					this.label2.Text = "수금한일자";
					this.label3.Text = "수금한거래처(&O)";
					this.label4.Text = "수금담당(&U)";
					this.label12.Text = "지급하는 업체는...";
					this.label6.Text = "최종거래:";
					this.label7.Text = "신용한도:";
					this.label8.Text = "미수금액:";
					this.label9.Text = "전화번호:";
					this.Textbox_discount.Text = "0";
					this.label5.Visible = true;
					this.Textbox_discount.Visible = true;
					this.label5.Text = "수금시에누리:";
					this.Label_fourth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				}
				// The icon is an embedded resource named by the code chosen above; an empty code
				// makes the name "icons..ico".
				this.Icon = new System.Drawing.Icon(this.GetType(), "icons." + icon + ".ico");
				this.listView1.View = System.Windows.Forms.View.Details;
				this.listView1.Columns.Clear();
				this.listView1.Items.Clear();
				// Column 0 holds the payment description and column 1 the comma-formatted amount;
				// the totals methods read SubItems[0] and SubItems[1] by these positions.
				this.listView1.Columns.Add("결제내용", 146, System.Windows.Forms.HorizontalAlignment.Left);
				this.listView1.Columns.Add("대금", 80, System.Windows.Forms.HorizontalAlignment.Right);
				// Must run before any acount_item call, since input_amount and the totals read
				// datatable.
				dataset_set();
				// Merges the four payment-method items (cash, bank, bill, card) under the list's
				// first context-menu entry.
				this.Menu_main.MenuItems[0].MergeMenu(this.Contextmenu);
				form_exit = true;
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Attaches the quick-search list box and text box handlers. Textbox_first.Leave is also
		/// wired in InitializeComponent, so Textbox_first_Leave runs twice per leave; it only hides
		/// the list, so running twice changes nothing.
		/// </summary>
		private void  event_conect()
		{
			Listbox_user.KeyUp += new KeyEventHandler(Listbox_user_KeyUp);
			Listbox_user.SelectedValueChanged += new EventHandler(Listbox_user_SelectedValueChanged);
			Listbox_user.MouseUp += new MouseEventHandler(Listbox_user_MouseUp);
			Listbox_user.Leave += new EventHandler(Listbox_user_Leave);
			Textbox_first.Leave += new EventHandler(Textbox_first_Leave);
			this.Listbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_office_KeyUp);
			this.Listbox_office.SelectedValueChanged += new System.EventHandler(this.Listbox_office_SelectedValueChanged);
			this.Listbox_office.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_office_MouseUp);
			this.Listbox_office.Leave += new System.EventHandler(this.Listbox_office_Leave);
			this.Textbox_second.Leave += new System.EventHandler(this.Textbox_second_Leave);
		}
		/// <summary>
		/// Loads an embedded icon by code as the constructor does, logging any failure instead of
		/// throwing.
		/// </summary>
		private void  icon_set(string icon)
		{
			try
			{
				this.Icon = new System.Drawing.Icon(this.GetType(), "icons." + icon + ".ico");
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Dbconn.can_open returns true when access is denied, hence the message and the false
		/// result. If the check throws, the form does not open either.
		/// </summary>
		public bool can_open()
		{
			try
			{
				if (Dbconn.can_open(id, group, type))
				{
					System.Windows.Forms.MessageBox.Show("사용 권한이 없습니다. " + "\n" + "관리자에게 문의해주십시요.", "사용권한 제한", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return false;
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Walks the control tree depth-first. Buttons except three named ones, and labels except
		/// label11 and label12, get the system flat style, and every control that is not a GroupBox
		/// gets black text.
		/// </summary>
		private void  style(System.Windows.Forms.Control parent)
		{
			try
			{
				foreach (System.Windows.Forms.Control child in parent.Controls)
				{
					System.Windows.Forms.Button button = child as System.Windows.Forms.Button;
					GroupBox group = child as GroupBox;
					Label lbl = child as Label;
					if (button != null)
					{
						if (button.Name != "Button_input" && button.Name != "Button_fix" && button.Name != "Button_del")
						{
							button.FlatStyle = System.Windows.Forms.FlatStyle.System;
						}
					}
					else if (lbl != null)
					{
						if (lbl.Name != "label11" && lbl.Name != "label12")
						{
							lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
						}
					}
					if (group == null)
					{
						child.ForeColor = System.Drawing.Color.Black;
					}
					// The recursion reaches controls nested inside panels, such as the text boxes
					// in panel15.
					style(child);
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		protected  override void  Dispose(bool disposing)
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
		/// Win32 SendMessage, used by dateTimePicker1_KeyUp to forward a key message to the date
		/// picker's window.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);
		/// <summary>
		/// Designer-built layout: creates and places every control and wires the designer event
		/// handlers. The constructor later overrides many label texts and the relation menu
		/// according to the slip kind.
		/// </summary>
		private void  InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(selvalin.INPUTOTHER));
			this.listView1 = new System.Windows.Forms.ListView();
			this.Menu_main = new System.Windows.Forms.ContextMenu();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.button2 = new System.Windows.Forms.Button();
			this.Textbox_second = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.Textbox_first = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.Textbox_discount = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.Label_total_price = new System.Windows.Forms.Label();
			this.Label_fourth = new System.Windows.Forms.Label();
			this.Label_third = new System.Windows.Forms.Label();
			this.Label_second = new System.Windows.Forms.Label();
			this.Label_first = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.Button_save = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.Contextmenu = new System.Windows.Forms.ContextMenu();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.Contextmenu_relation = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.Button_savego = new System.Windows.Forms.Button();
			this.Listbox_office = new System.Windows.Forms.ListBox();
			this.Listbox_user = new System.Windows.Forms.ListBox();
			this.Link_cash = new System.Windows.Forms.LinkLabel();
			this.Link_bank = new System.Windows.Forms.LinkLabel();
			this.Link_bill = new System.Windows.Forms.LinkLabel();
			this.Link_card = new System.Windows.Forms.LinkLabel();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.Link_memo = new System.Windows.Forms.LinkLabel();
			this.Link_relation = new System.Windows.Forms.LinkLabel();
			this.label43 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.panel14 = new System.Windows.Forms.Panel();
			this.panel15 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.Label_charge = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.Label_card = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.panel14.SuspendLayout();
			this.panel15.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel6.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listView1.ContextMenu = this.Menu_main;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Location = new System.Drawing.Point(8, 103);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "Listview";
			this.listView1.Size = new System.Drawing.Size(241, 63);
			this.listView1.SmallImageList = this.i2;
			this.listView1.TabIndex = 5;
			this.listView1.View = System.Windows.Forms.View.SmallIcon;
			this.listView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listview_KeyPress);
			this.listView1.DoubleClick += new System.EventHandler(this.menuItem2_Click_1);
			this.listView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listview_KeyUp);
			// 
			// Menu_main
			// 
			this.Menu_main.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem9,
																					  this.menuItem10,
																					  this.menuItem11});
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 0;
			this.menuItem9.Text = "결제 입력";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "결제 수정";
			this.menuItem10.Click += new System.EventHandler(this.menuItem2_Click_1);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 2;
			this.menuItem11.Text = "결제 삭제";
			this.menuItem11.Click += new System.EventHandler(this.menuItem3_Click_1);
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(368, 21);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(20, 22);
			this.button2.TabIndex = 6;
			this.button2.Text = "...";
			this.button2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button2_KeyPress);
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// Textbox_second
			// 
			this.Textbox_second.AutoSize = false;
			this.Textbox_second.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_second.Location = new System.Drawing.Point(272, 22);
			this.Textbox_second.MaxLength = 20;
			this.Textbox_second.Name = "Textbox_second";
			this.Textbox_second.Size = new System.Drawing.Size(92, 20);
			this.Textbox_second.TabIndex = 4;
			this.Textbox_second.Text = "";
			this.Textbox_second.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_second_KeyUp);
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(248, 21);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(20, 22);
			this.button1.TabIndex = 3;
			this.button1.Text = "...";
			this.button1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button1_KeyPress);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Textbox_first
			// 
			this.Textbox_first.AutoSize = false;
			this.Textbox_first.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_first.Location = new System.Drawing.Point(124, 22);
			this.Textbox_first.MaxLength = 30;
			this.Textbox_first.Name = "Textbox_first";
			this.Textbox_first.Size = new System.Drawing.Size(120, 20);
			this.Textbox_first.TabIndex = 1;
			this.Textbox_first.Text = "";
			this.Textbox_first.Leave += new System.EventHandler(this.Textbox_first_Leave);
			this.Textbox_first.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_first_KeyUp);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(272, 7);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 14);
			this.label4.TabIndex = 21;
			this.label4.Text = "입출금관련항목(&U)";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(128, 7);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 14);
			this.label3.TabIndex = 20;
			this.label3.Text = "입출금항목(&O)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 14);
			this.label2.TabIndex = 19;
			this.label2.Text = "입출금한일자";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(4, 22);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(116, 21);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyUp);
			// 
			// Textbox_discount
			// 
			this.Textbox_discount.AutoSize = false;
			this.Textbox_discount.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Textbox_discount.Location = new System.Drawing.Point(130, 20);
			this.Textbox_discount.MaxLength = 10;
			this.Textbox_discount.Name = "Textbox_discount";
			this.Textbox_discount.Size = new System.Drawing.Size(106, 16);
			this.Textbox_discount.TabIndex = 7;
			this.Textbox_discount.Text = "0";
			this.Textbox_discount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_discount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_discount_KeyUp);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(2, 22);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 14);
			this.label5.TabIndex = 23;
			this.label5.Text = "지급시에누리:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 12);
			this.label1.TabIndex = 21;
			this.label1.Text = "합계:";
			// 
			// Label_total_price
			// 
			this.Label_total_price.Location = new System.Drawing.Point(134, 2);
			this.Label_total_price.Name = "Label_total_price";
			this.Label_total_price.Size = new System.Drawing.Size(100, 12);
			this.Label_total_price.TabIndex = 27;
			this.Label_total_price.Text = "0";
			this.Label_total_price.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_fourth
			// 
			this.Label_fourth.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.Label_fourth.Location = new System.Drawing.Point(74, 68);
			this.Label_fourth.Name = "Label_fourth";
			this.Label_fourth.Size = new System.Drawing.Size(66, 16);
			this.Label_fourth.TabIndex = 7;
			this.Label_fourth.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_third
			// 
			this.Label_third.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.Label_third.Location = new System.Drawing.Point(74, 28);
			this.Label_third.Name = "Label_third";
			this.Label_third.Size = new System.Drawing.Size(66, 16);
			this.Label_third.TabIndex = 6;
			this.Label_third.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_second
			// 
			this.Label_second.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.Label_second.Location = new System.Drawing.Point(74, 8);
			this.Label_second.Name = "Label_second";
			this.Label_second.Size = new System.Drawing.Size(66, 16);
			this.Label_second.TabIndex = 5;
			this.Label_second.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_first
			// 
			this.Label_first.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.Label_first.Location = new System.Drawing.Point(74, 48);
			this.Label_first.Name = "Label_first";
			this.Label_first.Size = new System.Drawing.Size(66, 16);
			this.Label_first.TabIndex = 4;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(-6, 28);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 16);
			this.label8.TabIndex = 2;
			this.label8.Text = "올해의 누계:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(-6, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(76, 16);
			this.label7.TabIndex = 1;
			this.label7.Text = "이달의 누계:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(-2, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "최종발생일:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Button_save
			// 
			this.Button_save.Location = new System.Drawing.Point(251, 256);
			this.Button_save.Name = "Button_save";
			this.Button_save.TabIndex = 9;
			this.Button_save.Text = "저 장";
			this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.Location = new System.Drawing.Point(331, 256);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 10;
			this.Button_cancel.Text = "취 소";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// Contextmenu
			// 
			this.Contextmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItem4,
																						this.menuItem5,
																						this.menuItem6,
																						this.menuItem7});
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.Text = "현금결제";
			this.menuItem4.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "은행계좌결제";
			this.menuItem5.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "어음결제";
			this.menuItem6.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 3;
			this.menuItem7.Text = "카드결제";
			this.menuItem7.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// Contextmenu_relation
			// 
			this.Contextmenu_relation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.menuItem1,
																								 this.menuItem2,
																								 this.menuItem3,
																								 this.menuItem8});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "최근수금현황";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "수금집계표";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click_2);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "최근매출현황";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click_2);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 3;
			this.menuItem8.Text = "매출처원장_A";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// Button_savego
			// 
			this.Button_savego.Location = new System.Drawing.Point(171, 256);
			this.Button_savego.Name = "Button_savego";
			this.Button_savego.TabIndex = 8;
			this.Button_savego.Text = "저장후추가";
			this.Button_savego.Click += new System.EventHandler(this.Button_savego_Click);
			// 
			// Listbox_office
			// 
			this.Listbox_office.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_office.ItemHeight = 12;
			this.Listbox_office.Location = new System.Drawing.Point(132, 62);
			this.Listbox_office.Name = "Listbox_office";
			this.Listbox_office.Size = new System.Drawing.Size(144, 86);
			this.Listbox_office.TabIndex = 2;
			// 
			// Listbox_user
			// 
			this.Listbox_user.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_user.ItemHeight = 12;
			this.Listbox_user.Location = new System.Drawing.Point(280, 62);
			this.Listbox_user.Name = "Listbox_user";
			this.Listbox_user.Size = new System.Drawing.Size(116, 86);
			this.Listbox_user.TabIndex = 5;
			// 
			// Link_cash
			// 
			this.Link_cash.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_cash.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_cash.LinkColor = System.Drawing.Color.Black;
			this.Link_cash.Location = new System.Drawing.Point(114, 87);
			this.Link_cash.Name = "Link_cash";
			this.Link_cash.Size = new System.Drawing.Size(29, 12);
			this.Link_cash.TabIndex = 11;
			this.Link_cash.TabStop = true;
			this.Link_cash.Text = "현금";
			this.Link_cash.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_cash.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_cash.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// Link_bank
			// 
			this.Link_bank.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_bank.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_bank.LinkColor = System.Drawing.Color.Black;
			this.Link_bank.Location = new System.Drawing.Point(145, 87);
			this.Link_bank.Name = "Link_bank";
			this.Link_bank.Size = new System.Drawing.Size(29, 12);
			this.Link_bank.TabIndex = 12;
			this.Link_bank.TabStop = true;
			this.Link_bank.Text = "은행";
			this.Link_bank.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_bank.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_bank.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// Link_bill
			// 
			this.Link_bill.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_bill.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_bill.LinkColor = System.Drawing.Color.Black;
			this.Link_bill.Location = new System.Drawing.Point(176, 87);
			this.Link_bill.Name = "Link_bill";
			this.Link_bill.Size = new System.Drawing.Size(29, 12);
			this.Link_bill.TabIndex = 13;
			this.Link_bill.TabStop = true;
			this.Link_bill.Text = "어음";
			this.Link_bill.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_bill.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_bill.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// Link_card
			// 
			this.Link_card.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_card.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_card.LinkColor = System.Drawing.Color.Black;
			this.Link_card.Location = new System.Drawing.Point(207, 87);
			this.Link_card.Name = "Link_card";
			this.Link_card.Size = new System.Drawing.Size(29, 12);
			this.Link_card.TabIndex = 14;
			this.Link_card.TabStop = true;
			this.Link_card.Text = "카드";
			this.Link_card.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Link_card.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_card.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label10.Location = new System.Drawing.Point(20, 5);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 16);
			this.label10.TabIndex = 155;
			this.label10.Text = "기본정보";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(19, 87);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(85, 16);
			this.label11.TabIndex = 156;
			this.label11.Text = "대금결제방법";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(267, 87);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(108, 16);
			this.label12.TabIndex = 157;
			this.label12.Text = "입출금항목정보";
			// 
			// Link_memo
			// 
			this.Link_memo.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_memo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_memo.LinkColor = System.Drawing.Color.Black;
			this.Link_memo.Location = new System.Drawing.Point(347, 7);
			this.Link_memo.Name = "Link_memo";
			this.Link_memo.Size = new System.Drawing.Size(56, 12);
			this.Link_memo.TabIndex = 11;
			this.Link_memo.TabStop = true;
			this.Link_memo.Text = "메모사항";
			this.Link_memo.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_memo.Click += new System.EventHandler(this.Link_memo_Click);
			// 
			// Link_relation
			// 
			this.Link_relation.Location = new System.Drawing.Point(8, 264);
			this.Link_relation.Name = "Link_relation";
			this.Link_relation.Size = new System.Drawing.Size(76, 16);
			this.Link_relation.TabIndex = 12;
			this.Link_relation.TabStop = true;
			this.Link_relation.Text = "관련항목 >>";
			this.Link_relation.Click += new System.EventHandler(this.linkLabel1_Click);
			// 
			// label43
			// 
			this.label43.Font = new System.Drawing.Font("굴림", 5F);
			this.label43.Location = new System.Drawing.Point(8, 9);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(8, 6);
			this.label43.TabIndex = 161;
			this.label43.Text = "■";
			// 
			// label51
			// 
			this.label51.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label51.Location = new System.Drawing.Point(397, 7);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(10, 12);
			this.label51.TabIndex = 167;
			this.label51.Text = "ll";
			// 
			// label52
			// 
			this.label52.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label52.Location = new System.Drawing.Point(205, 87);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(2, 12);
			this.label52.TabIndex = 168;
			this.label52.Text = "|";
			this.label52.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel14
			// 
			this.panel14.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel14.Controls.Add(this.panel15);
			this.panel14.Location = new System.Drawing.Point(8, 21);
			this.panel14.Name = "panel14";
			this.panel14.Size = new System.Drawing.Size(397, 49);
			this.panel14.TabIndex = 0;
			// 
			// panel15
			// 
			this.panel15.BackColor = System.Drawing.SystemColors.Control;
			this.panel15.Controls.Add(this.button2);
			this.panel15.Controls.Add(this.Textbox_second);
			this.panel15.Controls.Add(this.button1);
			this.panel15.Controls.Add(this.Textbox_first);
			this.panel15.Controls.Add(this.label4);
			this.panel15.Controls.Add(this.label3);
			this.panel15.Controls.Add(this.label2);
			this.panel15.Controls.Add(this.dateTimePicker1);
			this.panel15.Location = new System.Drawing.Point(1, 1);
			this.panel15.Name = "panel15";
			this.panel15.Size = new System.Drawing.Size(395, 47);
			this.panel15.TabIndex = 175;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(257, 103);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(148, 141);
			this.panel1.TabIndex = 8;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.Label_fourth);
			this.panel2.Controls.Add(this.Label_third);
			this.panel2.Controls.Add(this.Label_second);
			this.panel2.Controls.Add(this.Label_first);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Location = new System.Drawing.Point(1, 1);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(146, 139);
			this.panel2.TabIndex = 175;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(6, 68);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 16);
			this.label9.TabIndex = 3;
			this.label9.Text = "현금시제:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label13
			// 
			this.label13.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label13.Location = new System.Drawing.Point(338, 7);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(10, 12);
			this.label13.TabIndex = 189;
			this.label13.Text = "ll";
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("굴림", 5F);
			this.label14.Location = new System.Drawing.Point(8, 89);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(8, 6);
			this.label14.TabIndex = 190;
			this.label14.Text = "■";
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("굴림", 5F);
			this.label15.Location = new System.Drawing.Point(256, 89);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(8, 6);
			this.label15.TabIndex = 191;
			this.label15.Text = "■";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Location = new System.Drawing.Point(8, 168);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(241, 17);
			this.panel3.TabIndex = 6;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.Control;
			this.panel4.Controls.Add(this.label1);
			this.panel4.Controls.Add(this.Label_total_price);
			this.panel4.Location = new System.Drawing.Point(1, 1);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(239, 15);
			this.panel4.TabIndex = 175;
			// 
			// label16
			// 
			this.label16.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label16.Location = new System.Drawing.Point(236, 87);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(10, 12);
			this.label16.TabIndex = 193;
			this.label16.Text = "ll";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label17
			// 
			this.label17.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label17.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label17.Location = new System.Drawing.Point(104, 87);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(10, 12);
			this.label17.TabIndex = 194;
			this.label17.Text = "ll";
			this.label17.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label18
			// 
			this.label18.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label18.Location = new System.Drawing.Point(143, 87);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(2, 12);
			this.label18.TabIndex = 195;
			this.label18.Text = "|";
			this.label18.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label19
			// 
			this.label19.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label19.Location = new System.Drawing.Point(174, 87);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(2, 12);
			this.label19.TabIndex = 196;
			this.label19.Text = "|";
			this.label19.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel5.Controls.Add(this.panel6);
			this.panel5.Location = new System.Drawing.Point(8, 187);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(241, 57);
			this.panel5.TabIndex = 7;
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.SystemColors.Control;
			this.panel6.Controls.Add(this.Label_charge);
			this.panel6.Controls.Add(this.label20);
			this.panel6.Controls.Add(this.label5);
			this.panel6.Controls.Add(this.Textbox_discount);
			this.panel6.Controls.Add(this.Label_card);
			this.panel6.Controls.Add(this.label21);
			this.panel6.Location = new System.Drawing.Point(1, 1);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(239, 55);
			this.panel6.TabIndex = 175;
			// 
			// Label_charge
			// 
			this.Label_charge.Location = new System.Drawing.Point(134, 4);
			this.Label_charge.Name = "Label_charge";
			this.Label_charge.Size = new System.Drawing.Size(100, 12);
			this.Label_charge.TabIndex = 28;
			this.Label_charge.Text = "0";
			this.Label_charge.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(2, 4);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(88, 14);
			this.label20.TabIndex = 24;
			this.label20.Text = "은행수수료:";
			this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_card
			// 
			this.Label_card.Location = new System.Drawing.Point(134, 40);
			this.Label_card.Name = "Label_card";
			this.Label_card.Size = new System.Drawing.Size(100, 12);
			this.Label_card.TabIndex = 30;
			this.Label_card.Text = "0";
			this.Label_card.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.Label_card.Visible = false;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(2, 40);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(88, 14);
			this.label21.TabIndex = 29;
			this.label21.Text = "카드수수료:";
			this.label21.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label21.Visible = false;
			// 
			// INPUTOTHER
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(412, 284);
			this.Controls.Add(this.Listbox_office);
			this.Controls.Add(this.Listbox_user);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.Link_cash);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel14);
			this.Controls.Add(this.label52);
			this.Controls.Add(this.label51);
			this.Controls.Add(this.label43);
			this.Controls.Add(this.Link_relation);
			this.Controls.Add(this.Link_memo);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.Link_card);
			this.Controls.Add(this.Link_bill);
			this.Controls.Add(this.Link_bank);
			this.Controls.Add(this.Button_savego);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_save);
			this.Controls.Add(this.listView1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTOTHER";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTOTHER_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTOTHER_KeyUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.INPUTOTHER_Paint);
			this.Enter += new System.EventHandler(this.INPUTOTHER_Enter);
			this.panel14.ResumeLayout(false);
			this.panel15.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Loads an existing slip for editing and replays its payment lines into the list. It is
		/// called after construction; the key is stored both here and in Dbconn.keyindex, and the
		/// loaders below take no key argument.
		/// </summary>
		public void  update_setting(long keyindex)
		{
			try
			{
				// The loaders replace this array; the code after them reads data[0] to data[6], so
				// they must return at least seven fields.
				System.String[] data = new String[6];
				this.keyindex = keyindex;
				Dbconn.keyindex = keyindex;
				
				switch (type.Substring(0, 4))
				{
					
					case "입출금전": 
						data = Dbconn.Db_other_inout_load();
						break;
					
					case "수금전표": 
						data = Dbconn.Db_other_supply_load();
						break;
					
					case "지급전표": 
						data = Dbconn.Db_other_supply_load();
						break;
					
					default: 
						break;
					
				}
				// Payment layout: data[0] date, [1] counterparty id, [2] counterparty name, [3]
				// staff id, [4] staff name, [5] discount, [6] memo. The office lookup supplies the
				// labels, with the payable balance in field 3.
				if (type.Substring(0, 4) == "지급전표")
				{
					this.dateTimePicker1.Value = System.Convert.ToDateTime(data[0]);
					this.office_num = data[1];
					this.officename = data[2];
					this._num = data[3];
					this.name = data[4];
					this.bnum = "";
					this.Textbox_discount.Text = data[5].ToString();
					System.String[] arr_str_data = Dbconn.Db_search_inputother_office(office_num);
					this.Label_first.Text = arr_str_data[1];
					this.Label_second.Text = arr_str_data[2];
					this.Label_third.Text = com(arr_str_data[3]);
					this.Label_fourth.Text = arr_str_data[0];
					try
					{
						// A balance that cannot be parsed is logged and office_price keeps its
						// previous value.
						this.office_price = Dbconn.ConvertInt64(decom(arr_str_data[3]));
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
					this.Textbox_first.Text = officename;
					this.Textbox_second.Text = name;
					this.memo_text = data[6];
				}
				else if (type.Substring(0, 4) == "수금전표")
				{
					// Collection slips share the payment layout, but the balance comes from field
					// 4 of the office lookup instead of field 3.
					this.dateTimePicker1.Value = System.Convert.ToDateTime(data[0]);
					this.office_num = data[1];
					this.officename = data[2];
					this._num = data[3];
					this.name = data[4];
					this.bnum = "";
					this.Textbox_discount.Text = data[5].ToString();
					System.String[] arr_str_data = Dbconn.Db_search_inputother_office(office_num);
					this.Label_first.Text = arr_str_data[1];
					this.Label_second.Text = arr_str_data[2];
					this.Label_third.Text = com(arr_str_data[4]);
					this.Label_fourth.Text = arr_str_data[0];
					try
					{
						this.office_price = Dbconn.ConvertInt64(decom(arr_str_data[4]));
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
					this.Textbox_first.Text = officename;
					this.Textbox_second.Text = name;
					this.memo_text = data[6];
				}
				else
				{
					this.dateTimePicker1.Value = System.Convert.ToDateTime(data[0]);
					// An empty item id marks the slip as having no related party; inout_num takes
					// the value either way.
					if (data[1] != "")
					{
						this.inout_num = data[1];
						this.relative = true;
					}
					else
					{
						this.inout_num = data[1];
						this.relative = false;
					}
					this.itemname = data[2];
					
					// Bill entries carry comma-packed fields. _num keeps the first two fields of
					// data[3] ("어음,<id>"), name is field 3 of data[4], and bnum joins the date
					// with field 2 of data[3]. If any field is missing, the catch falls back to
					// the raw values and an empty bnum.
					if (data[5].Split(',')[0] == "어음")
					{
						try
						{
							this._num = data[3].Split(',')[0] + "," + data[3].Split(',')[1];
							this.name = data[4].Split(',')[3];
							this.into = data[5];
							this.bnum = data[0] + "," + data[3].Split(',')[2];
						}
						catch
						{
							this._num = data[3];
							this.name = data[4];
							this.into = data[5];
							this.bnum = "";
						}
					}
					else
					{
						this._num = data[3];
						this.name = data[4];
						this.into = data[5];
						this.bnum = "";
					}
					// The "u" format is "yyyy-MM-dd HH:mm:ssZ", so its first ten characters are
					// the year-month-day part used as the lookup date.
					System.String[] arr_str_data = Dbconn.Db_search_call(inout_num, dateTimePicker1.Value.ToString("u").Substring(0, 10));
					Label_first.Text = arr_str_data[0];
					Label_second.Text = arr_str_data[1];
					Label_third.Text = arr_str_data[2];
					
					Textbox_first.Text = itemname;
					if (_num != "")
					{
						// A comma in _num marks the "어음,<id>" form, and the text box shows only
						// the id after the comma.
						if (_num.Split(',').Length > 1)
						{
							Textbox_second.Text = _num.Split(',')[1];
						}
						else
						{
							if (data[5].Split(',')[0] != "어음")
							{
								Textbox_second.Text = name;
							}
							else
							{
								Textbox_second.Text = "";
							}
						}
					}
					else
					{
						if (data[5].Split(',')[0] != "어음")
						{
							Textbox_second.Text = name;
						}
						else
						{
							Textbox_second.Text = "";
						}
					}
					memo_text = data[6];
				}
				// Each stored line is copied column by column into str_data and replayed through
				// acount_item, with column 2 as the kind label. The stored table may have at most
				// 14 columns in the same order as dataset_set, because input_amount copies by
				// position.
				System.String[] str_data = new String[14];
				System.Data.DataTable m_table_save_data = Dbconn.Db_trade_call();
				for (int i_count = 0; i_count < m_table_save_data.Rows.Count; i_count++)
				{
					for (int forin = 0; forin < m_table_save_data.Columns.Count; forin++)
					{
						str_data[forin] = m_table_save_data.Rows[i_count][forin].ToString();
					}
					acount_item(str_data, str_data[2]);
				}
				// acount_item never sets form_exit, so a freshly loaded slip counts as unchanged.
				form_exit = true;
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// Adds a cash line. The dialog receives "cash" and the first two characters of the title;
		/// when an item is chosen, its direction is passed on through acount_set.
		/// </summary>
		private void  menuItem1_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				Inputamount = new INPUTAMOUNT("cash", type.Substring(0, 2), "0", Dbconn, Main);
				
				// "입금" presets code 1 and "출금" presets code 2, the same codes type_print maps to
				// cash in and cash out. An into without a second field throws here, and the catch
				// logs it without showing the dialog.
				if (into != "")
				{
					if (into.Split(',').Length > 0)
					{
						if (into.Split(',')[1] == "입금")
						{
							Inputamount.acount_set(1);
						}
						else if (into.Split(',')[1] == "출금")
						{
							Inputamount.acount_set(2);
						}
					}
				}
				Inputamount.ShowDialog(this);
				// The dialog result is compared by its name; only OK adds the line.
				if (Inputamount.DialogResult.ToString() == "OK")
				{
					// load_data must return the 14 values in datatable column order, because
					// input_amount stores them by position.
					acount_item(Inputamount.load_data(), "현금");
					form_exit = false;
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Adds a bank line the same way as the cash handler, but with "bank" and the "계좌" label,
		/// which makes acount_item show account details.
		/// </summary>
		private void  menuItem2_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				Inputamount = new INPUTAMOUNT("bank", type.Substring(0, 2), "0", Dbconn, Main);
				
				if (into != "")
				{
					if (into.Split(',').Length > 0)
					{
						if (into.Split(',')[1] == "입금")
						{
							Inputamount.acount_set(1);
						}
						else if (into.Split(',')[1] == "출금")
						{
							Inputamount.acount_set(2);
						}
					}
				}
				Inputamount.ShowDialog(this);
				if (Inputamount.DialogResult.ToString() == "OK")
				{
					acount_item(Inputamount.load_data(), "계좌");
					form_exit = false;
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Adds a bill line using a local dialog; the selected counterparty's name and id are
		/// passed in before it opens.
		/// </summary>
		private void  menuItem3_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				INPUTAMOUNT inputamount = new INPUTAMOUNT("bill", type.Substring(0, 2), "0", Dbconn, Main);
				if (into != "")
				{
					if (into.Split(',').Length > 0)
					{
						if (into.Split(',')[1] == "입금")
						{
							inputamount.acount_set(1);
						}
						else if (into.Split(',')[1] == "출금")
						{
							inputamount.acount_set(2);
						}
					}
				}
				inputamount.office_name = officename;
				inputamount.office_num = office_num;
				inputamount.ShowDialog(this);
				if (inputamount.DialogResult.ToString() == "OK")
				{
					acount_item(inputamount.load_data(), "어음");
					form_exit = false;
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// Adds a card line; the card dialog also receives auto_card_amount.
		/// </summary>
		private void  menuItem4_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				Inputamount = new INPUTAMOUNT("card", type.Substring(0, 2), "0", Dbconn, Main);
				Inputamount.auto_card_amount = auto_card_amount;
				if (into != "")
				{
					if (into.Split(',').Length > 0)
					{
						if (into.Split(',')[1] == "입금")
						{
							Inputamount.acount_set(1);
						}
						else if (into.Split(',')[1] == "출금")
						{
							Inputamount.acount_set(2);
						}
					}
				}
				Inputamount.ShowDialog(this);
				if (Inputamount.DialogResult.ToString() == "OK")
				{
					acount_item(Inputamount.load_data(), "카드");
					form_exit = false;
				}
				
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// Appends one payment line: builds the display text, adds the list item, stores the row,
		/// recomputes the total for the slip kind and refreshes the balance. A call_type outside
		/// the four labels adds nothing but still refreshes the balance.
		/// </summary>
		private void  acount_item(System.String[] data, System.String call_type)
		{
			try
			{
				System.Windows.Forms.ListViewItem lvwitem;
				bool flag;
				if (call_type == "현금")
				{
					// Cash lines show only the kind name, such as "현금입금" for code 1; a non-numeric
					// code throws and is logged before anything is added.
					lvwitem = new System.Windows.Forms.ListViewItem(type_print(System.Convert.ToInt32(data[0])));
					lvwitem.SubItems.Add(com(data[1]));
					listView1.Items.Add(lvwitem);
					input_amount(data);
					switch (type.Substring(0, 4))
					{
						
						case "입출금전": 
							this.Label_total_price.Text = com(accounts_set().ToString());
							break;
						
						case "수금전표": 
							this.Label_total_price.Text = com(accounts_set_seconds().ToString());
							break;
						
						case "지급전표": 
							this.Label_total_price.Text = com(accounts_set_collect().ToString());
							break;
						
						default: 
							break;
						
					}
				}
				else if (call_type == "계좌")
				{
					// Codes 11 and 13 name the receiving account (columns 7 and 8, in_name and
					// in_number); 12, 14 and all other codes name the paying account (columns 4
					// and 5). For example, code "13" shows "은행으로 수금:<in_name>,<in_number>".
					flag = false;
					if (data[0] == "11")
					{
						flag = false;
					}
					else if (data[0] == "12")
					{
						flag = true;
					}
					else if (data[0] == "13")
					{
						flag = false;
					}
					else if (data[0] == "14")
					{
						flag = true;
					}
					else
					{
						flag = true;
					}
					if (flag)
					{
						lvwitem = new System.Windows.Forms.ListViewItem(type_print(System.Convert.ToInt32(data[0])) + ":" + data[4] + "," + data[5]);
					}
					else
					{
						lvwitem = new System.Windows.Forms.ListViewItem(type_print(System.Convert.ToInt32(data[0])) + ":" + data[7] + "," + data[8]);
					}
					lvwitem.SubItems.Add(com(data[1]));
					listView1.Items.Add(lvwitem);
					input_amount(data);
					switch (type.Substring(0, 4))
					{
						
						case "입출금전": 
							Label_total_price.Text = com(accounts_set().ToString());
							break;
						
						case "수금전표": 
							Label_total_price.Text = com(accounts_set_seconds().ToString());
							break;
						
						case "지급전표": 
							Label_total_price.Text = com(accounts_set_collect().ToString());
							break;
						
						default: 
							break;
						
					}
				}
				else if (call_type == "어음")
				{
					// Bill lines append column 3 (out_name) after the kind name.
					lvwitem = new System.Windows.Forms.ListViewItem(type_print(System.Convert.ToInt32(data[0])) + ":" + data[3]);
					lvwitem.SubItems.Add(com(data[1]));
					listView1.Items.Add(lvwitem);
					input_amount(data);
					switch (type.Substring(0, 4))
					{
						
						case "입출금전": 
							this.Label_total_price.Text = com(accounts_set().ToString());
							break;
						
						case "수금전표": 
							this.Label_total_price.Text = com(accounts_set_seconds().ToString());
							break;
						
						case "지급전표": 
							this.Label_total_price.Text = com(accounts_set_collect().ToString());
							break;
						
						default: 
							break;
						
					}
				}
				else if (call_type == "카드")
				{
					// Card lines append column 4 (out_name) after the kind name.
					lvwitem = new System.Windows.Forms.ListViewItem(type_print(System.Convert.ToInt32(data[0])) + ":" + data[4]);
					lvwitem.SubItems.Add(com(data[1]));
					listView1.Items.Add(lvwitem);
					input_amount(data);
					switch (type.Substring(0, 4))
					{
						
						case "입출금전": 
							this.Label_total_price.Text = com(accounts_set().ToString());
							break;
						
						case "수금전표": 
							this.Label_total_price.Text = com(accounts_set_seconds().ToString());
							break;
						
						case "지급전표": 
							this.Label_total_price.Text = com(accounts_set_collect().ToString());
							break;
						
						default: 
							break;
						
					}
				}
				// Runs after every branch so that the balance label always reflects the new total.
				fill_office_price();
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// Creates a fresh table with 14 string columns. Their order is the contract with
		/// INPUTAMOUNT.load_data and INPUTAMOUNT.data, with the stored lines replayed by
		/// update_setting, and with the positional reads [1] (price) and [10] (card rate).
		/// </summary>
		public void  dataset_set()
		{
			try
			{
				dataset = new System.Data.DataSet();
				datatable = new System.Data.DataTable("decide");
				System.Data.DataColumn column = new System.Data.DataColumn();
				datatable.Columns.Add("call_type");
				datatable.Columns.Add("call_price");
				datatable.Columns.Add("call_type2");
				datatable.Columns.Add("out_num");
				datatable.Columns.Add("out_name");
				datatable.Columns.Add("out_number");
				datatable.Columns.Add("in_num");
				datatable.Columns.Add("in_name");
				datatable.Columns.Add("in_number");
				datatable.Columns.Add("call_option");
				datatable.Columns.Add("card_per");
				datatable.Columns.Add("update");
				datatable.Columns.Add("num");
				datatable.Columns.Add("charge");
				dataset.Tables.Add(datatable);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Turns a payment code into its display text: 1 and 2 are cash, 11 to 15 bank, 21 to 23
		/// bill, 31 card in, and any other value falls through to card out. The totals methods
		/// compare these exact strings, so changing one changes how lines are summed.
		/// </summary>
		private System.String type_print(int values)
		{
			if (values == 1)
				return "현금입금";
			else if (values == 2)
				return "현금출금";
			
			else if (values == 11)
				return "자사현금을 예입";
			else if (values == 12)
				return "현금을 인출";
			else if (values == 13)
				return "은행으로 수금";
			else if (values == 14)
				return "은행으로 지급";
			else if (values == 15)
				return "자사통장간 이체";
			
			else if (values == 21)
				return "어음수취";
			else if (values == 22)
				return "어음발행";
			else if (values == 23)
				return "어음양도";
			
			else if (values == 31)
				return "카드입금";
			return "카드출금";
		}
		/// <summary>
		/// Copies str[0] to str[13] into a new row by position. If str has fewer entries than the
		/// table has columns, the exception is logged and no row is added.
		/// </summary>
		private void  input_amount(System.String[] str)
		{
			try
			{
				System.Data.DataRow newdata = datatable.NewRow();
				for (int i_count = 0; i_count < datatable.Columns.Count; i_count++)
				{
					newdata[i_count] = str[i_count];
				}
				datatable.Rows.Add(newdata);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Cash-slip total: adds every line's amount without regard to direction. It also sums bank
		/// charges into Label_charge and card fees (price × rate / 100) into Label_card. For
		/// example, a 10,000 card line at rate 2.5 adds 250 to the fee before com_clong formatting.
		/// </summary>
		public long accounts_set()
		{
			long sum = 0, sum_charge = 0, sum_card = 0;
			
			
			try
			{
				for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
				{
					// The amount is read back from the displayed, comma-formatted text, and decom
					// strips the commas before conversion.
					sum = sum + Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					if (datatable.Rows[i_count]["charge"].ToString() != "")
					{
						sum_charge = sum_charge + Dbconn.ConvertInt64(datatable.Rows[i_count]["charge"].ToString());
					}
					// This local shadows the type field; it is the description text before any ':'
					// suffix.
					System.String type = listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString();
					if (type == "카드입금" || type == "카드출금")
					{
						sum_card += Dbconn.ConvertInt64(Dbconn.com_clong(((Dbconn.ConvertInt64(datatable.Rows[i_count][1]) * (System.Convert.ToSingle(datatable.Rows[i_count][10]) / 100))).ToString(), false));
					}
				}
				Label_charge.Text = com(sum_charge.ToString());
				Label_card.Text = Dbconn.com_clong(sum_card.ToString(), true);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return sum;
		}
		/// <summary>
		/// Collection-slip total. Inflows add (현금입금, 은행으로 수금, 어음수취, 카드입금); outflows subtract (현금출금,
		/// 은행으로 지급, 어음발행, 어음양도, 카드출금). The three internal moves count zero, and any other text
		/// subtracts. Example: cash in 50,000 plus bill issued 20,000 gives 30,000.
		/// </summary>
		private long accounts_set_seconds()
		{
			long sum = 0, sum_charge = 0, sum_card = 0;
			try
			{
				for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
				{
					// Cash items have no ':' suffix, so they are compared by their full text.
					if (listView1.Items[i_count].SubItems[0].Text == "현금입금")
					{
						sum = sum + Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text == "현금출금")
					{
						sum = sum - Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "은행으로 수금")
					{
						sum = sum + Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "은행으로 지급")
					{
						sum = sum - Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "어음수취")
					{
						sum = sum + Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "어음발행")
					{
						sum = sum - Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "어음양도")
					{
						sum = sum - Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "카드입금")
					{
						sum = sum + Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
						sum_card += Dbconn.ConvertInt64(Dbconn.com_clong(((Dbconn.ConvertInt64(datatable.Rows[i_count][1]) * (System.Convert.ToSingle(datatable.Rows[i_count][10]) / 100))).ToString(), false));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "카드출금")
					{
						sum = sum - Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
						sum_card += Dbconn.ConvertInt64(Dbconn.com_clong(((Dbconn.ConvertInt64(datatable.Rows[i_count][1]) * (System.Convert.ToSingle(datatable.Rows[i_count][10]) / 100))).ToString(), false));
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "자사현금을 예입")
					{
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "현금을 인출")
					{
					}
					else if (listView1.Items[i_count].SubItems[0].Text.Split(':')[0].ToString() == "자사통장간 이체")
					{
					}
					else
					{
						sum = sum - Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					// Bank charges are summed separately from the total and appear only in
					// Label_charge.
					if (datatable.Rows[i_count]["charge"].ToString() != "")
					{
						sum_charge = sum_charge + Dbconn.ConvertInt64(datatable.Rows[i_count]["charge"].ToString());
					}
				}
				Label_charge.Text = com(sum_charge.ToString());
				Label_card.Text = Dbconn.com_clong(sum_card.ToString(), true);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return sum;
		}
		/// <summary>
		/// Payment-slip total, the mirror image of the collection rule: outflows add and inflows
		/// subtract. The three internal bank moves have no branch here, so they reach the final
		/// else and are added. Example: cash out 70,000 and bank collection 10,000 give 60,000.
		/// </summary>
		private long accounts_set_collect()
		{
			long sum = 0, _sum = 0, sum_charge = 0, sum_card = 0;
			System.String arr_type = "";
			try
			{
				for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
				{
					_sum = 0;
					// Every line's amount is parsed once per pass, before its kind is checked.
					_sum = Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					arr_type = "";
					arr_type = listView1.Items[i_count].SubItems[0].Text.Split(':')[0];
					if (arr_type == "현금입금")
					{
						sum = sum - _sum;
					}
					else if (arr_type == "현금출금")
					{
						sum = sum + _sum;
					}
					else if (arr_type == "은행으로 수금")
					{
						sum = sum - _sum;
					}
					else if (arr_type == "은행으로 지급")
					{
						sum = sum + _sum;
					}
					else if (arr_type == "어음수취")
					{
						sum = sum - _sum;
					}
					else if (arr_type == "어음발행")
					{
						sum = sum + _sum;
					}
					else if (arr_type == "어음양도")
					{
						sum = sum + _sum;
					}
					else if (arr_type == "카드입금")
					{
						sum_card += Dbconn.ConvertInt64(Dbconn.com_clong(((Dbconn.ConvertInt64(datatable.Rows[i_count][1]) * (System.Convert.ToSingle(datatable.Rows[i_count][10]) / 100))).ToString(), false));
						sum = sum - _sum;
					}
					else if (arr_type == "카드출금")
					{
						sum_card += Dbconn.ConvertInt64(Dbconn.com_clong(((Dbconn.ConvertInt64(datatable.Rows[i_count][1]) * (System.Convert.ToSingle(datatable.Rows[i_count][10]) / 100))).ToString(), false));
						sum = sum + _sum;
					}
					else
					{
						sum = sum + Dbconn.ConvertInt64(decom(listView1.Items[i_count].SubItems[1].Text));
					}
					if (datatable.Rows[i_count]["charge"].ToString() != "")
					{
						sum_charge = sum_charge + Dbconn.ConvertInt64(datatable.Rows[i_count]["charge"].ToString());
					}
				}
				Label_charge.Text = com(sum_charge.ToString());
				Label_card.Text = Dbconn.com_clong(sum_card.ToString(), true);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return sum;
		}
		/// <summary>
		/// Edits the selected line. Its kind comes from the stored code: below 10 is cash, 11 to 19
		/// bank, 21 to 29 bill, 31 to 39 card. Codes of exactly 10, 20 or 30, or 40 and above, open
		/// nothing. The row values are loaded into the dialog, and on OK the list text, stored row
		/// and total are rewritten.
		/// </summary>
		private void  menuItem2_Click_1(System.Object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count != 0)
			{
				try
				{
					System.String itemname = "";
					// The row is found by the selected item's index, which relies on the list and
					// table staying in the same order.
					int data = System.Convert.ToInt32(datatable.Rows[listView1.SelectedItems[0].Index][0].ToString());
					if (data < 10)
					{
						itemname = "현금";
					}
					else if (data > 10 && data < 20)
					{
						itemname = "은행";
					}
					else if (data > 20 && data < 30)
					{
						itemname = "어음";
					}
					else if (data > 30 && data < 40)
					{
						itemname = "카드";
					}
					    int forin_cont, forin2_cont;
					if (itemname == "현금")
					{
						Inputamount = new INPUTAMOUNT("cash", "", "0", Dbconn, Main);
						for (forin_cont = 0; forin_cont < datatable.Columns.Count; forin_cont++)
						{
							Inputamount.data[forin_cont] = datatable.Rows[listView1.SelectedItems[0].Index][forin_cont].ToString();
						}
						// Called after data is filled and before ShowDialog, so the dialog opens
						// on the stored values.
						Inputamount.inputtrade_acount_update();
						Inputamount.ShowDialog(this);
						if (Inputamount.DialogResult.ToString() == "OK")
						{
							listView1.SelectedItems[0].SubItems[0].Text = type_print(System.Convert.ToInt32(Inputamount.data[0]));
							listView1.SelectedItems[0].SubItems[1].Text = com(Inputamount.data[1]);
							update_amount(Inputamount.data);
							switch (type.Substring(0, 4))
							{
								
								case "입출금전": 
									this.Label_total_price.Text = com(accounts_set().ToString());
									break;
								
								case "수금전표": 
									this.Label_total_price.Text = com(accounts_set_seconds().ToString());
									break;
								
								case "지급전표": 
									this.Label_total_price.Text = com(accounts_set_collect().ToString());
									break;
								
								default: 
									break;
								
							}
							form_exit = false;
						}
					}
					if (itemname == "은행")
					{
						Inputamount = new INPUTAMOUNT("bank", "", "0", Dbconn, Main);
						for (forin2_cont = 0; forin2_cont < datatable.Columns.Count; forin2_cont++)
						{
							Inputamount.data[forin2_cont] = datatable.Rows[listView1.SelectedItems[0].Index][forin2_cont].ToString();
						}
						Inputamount.inputtrade_acount_update();
						Inputamount.ShowDialog(this);
						bool flag = false;
						if (Inputamount.DialogResult.ToString() == "OK")
						{
							// The same account-side rule as acount_item: codes 11 and 13 show the
							// receiving account, and all others show the paying account.
							if (Inputamount.data[0] == "11")
							{
								flag = false;
							}
							else if (Inputamount.data[0] == "12")
							{
								flag = true;
							}
							else if (Inputamount.data[0] == "13")
							{
								flag = false;
							}
							else if (Inputamount.data[0] == "14")
							{
								flag = true;
							}
							else
							{
								flag = true;
							}
							if (flag)
							{
								listView1.SelectedItems[0].SubItems[0].Text = type_print(System.Convert.ToInt32(Inputamount.data[0])) + ":" + Inputamount.data[4] + "," + Inputamount.data[5];
							}
							else
							{
								listView1.SelectedItems[0].SubItems[0].Text = type_print(System.Convert.ToInt32(Inputamount.data[0])) + ":" + Inputamount.data[7] + "," + Inputamount.data[8];
							}
							listView1.SelectedItems[0].SubItems[1].Text = com(Inputamount.data[1]);
							update_amount(Inputamount.data);
							switch (type.Substring(0, 4))
							{
								
								case "입출금전": 
									this.Label_total_price.Text = com(accounts_set().ToString());
									break;
								
								case "수금전표": 
									this.Label_total_price.Text = com(accounts_set_seconds().ToString());
									break;
								
								case "지급전표": 
									this.Label_total_price.Text = com(accounts_set_collect().ToString());
									break;
								
								default: 
									break;
								
							}
							form_exit = false;
						}
					}
					if (itemname == "어음")
					{
						Inputamount = new INPUTAMOUNT("bill", "", "0", Dbconn, Main);
						for (int i_count = 0; i_count < datatable.Columns.Count; i_count++)
						{
							Inputamount.data[i_count] = datatable.Rows[listView1.SelectedItems[0].Index][i_count].ToString();
						}
						Inputamount.inputtrade_acount_update();
						// Bill edits also receive the current counterparty, as in the bill add
						// handler.
						Inputamount.office_name = officename;
						Inputamount.office_num = office_num;
						Inputamount.ShowDialog(this);
						if (Inputamount.DialogResult.ToString() == "OK")
						{
							listView1.SelectedItems[0].SubItems[0].Text = type_print(System.Convert.ToInt32(Inputamount.data[0])) + ":" + Inputamount.data[3].ToString();
							listView1.SelectedItems[0].SubItems[1].Text = com(Inputamount.data[1]);
							update_amount(Inputamount.data);
							switch (type.Substring(0, 4))
							{
								
								case "입출금전": 
									this.Label_total_price.Text = com(accounts_set().ToString());
									break;
								
								case "수금전표": 
									this.Label_total_price.Text = com(accounts_set_seconds().ToString());
									break;
								
								case "지급전표": 
									this.Label_total_price.Text = com(accounts_set_collect().ToString());
									break;
								
								default: 
									break;
								
							}
							form_exit = false;
						}
					}
					if (itemname == "카드")
					{
						Inputamount = new INPUTAMOUNT("card", "", "0", Dbconn, Main);
						Inputamount.auto_card_amount = auto_card_amount;
						for (int i_count = 0; i_count < datatable.Columns.Count; i_count++)
						{
							Inputamount.data[i_count] = datatable.Rows[listView1.SelectedItems[0].Index][i_count].ToString();
						}
						Inputamount.inputtrade_acount_update();
						Inputamount.ShowDialog(this);
						if (Inputamount.DialogResult.ToString() == "OK")
						{
							listView1.SelectedItems[0].SubItems[0].Text = type_print(System.Convert.ToInt32(Inputamount.data[0])) + ":" + Inputamount.data[4];
							listView1.SelectedItems[0].SubItems[1].Text = com(Inputamount.data[1]);
							update_amount(Inputamount.data);
							switch (type.Substring(0, 4))
							{
								
								case "입출금전": 
									this.Label_total_price.Text = com(accounts_set().ToString());
									break;
								
								case "수금전표": 
									this.Label_total_price.Text = com(accounts_set_seconds().ToString());
									break;
								
								case "지급전표": 
									this.Label_total_price.Text = com(accounts_set_collect().ToString());
									break;
								
								default: 
									break;
								
							}
							form_exit = false;
						}
					}
					// Refreshes the balance even when the dialog was cancelled.
					fill_office_price();
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
				}
			}
		}
		/// <summary>
		/// Writes an edited value array back into the row at the selected item's index, by position
		/// across all 14 columns.
		/// </summary>
		private void  update_amount(System.String[] str)
		{
			try
			{
				for (int i_count = 0; i_count < datatable.Columns.Count; i_count++)
				{
					datatable.Rows[listView1.SelectedItems[0].Index][i_count] = str[i_count];
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Deletes the selected line after confirmation and queues its "num" in del_call, so the
		/// save methods delete the stored copy when an existing slip is saved.
		/// </summary>
		private void  menuItem3_Click_1(System.Object sender, System.EventArgs e)
		{
			try
			{
				if (listView1.SelectedItems.Count != 0)
				{
					if (System.Windows.Forms.MessageBox.Show("삭제하시겠습니까?", "정보", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
					{
						del_call.Add(datatable.Rows[listView1.SelectedItems[0].Index]["num"].ToString());
						// These rows were added with Rows.Add and never accepted, so Delete
						// removes them from Rows at once; the table indexes then match the list
						// again after the item is removed below.
						datatable.Rows[listView1.SelectedItems[0].Index].Delete();
						listView1.SelectedItems[0].Remove();
						switch (type.Substring(0, 4))
						{
							
							case "수금전표": 
								Label_total_price.Text = com(accounts_set_seconds().ToString());
								break;
							
							case "지급전표": 
								Label_total_price.Text = com(accounts_set_collect().ToString());
								break;
							
							// The default branch covers the cash slip and uses the unsigned sum.
							default: 
								Label_total_price.Text = com(accounts_set().ToString());
								break;
							
						}
						fill_office_price();
					}
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Opens the full search dialog for the slip's first field: an in/out item on cash slips, a
		/// purchase counterparty on payment slips, a sales counterparty on collection slips. A real
		/// Button sender starts the search empty; any other sender (the text box, or the plain
		/// object passed by Ctrl+O) prefills it with Textbox_first's text.
		/// </summary>
		private void  button1_Click(System.Object sender, System.EventArgs e)
		{
			MULTISEARCH multinsearch = null;
			System.String[] data;
			if (type.Substring(0, 4) == "입출금전")
			{
				if (sender.GetType().Name == "Button")
				{
					multinsearch = new MULTISEARCH("입출금전", "", Dbconn);
				}
				else
				{
					multinsearch = new MULTISEARCH("입출금전", Textbox_first.Text, Dbconn);
				}
				if (multinsearch.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					itemname = multinsearch.selectname;
					inout_num = multinsearch.select_num;
					into = multinsearch.selectinto;
					Textbox_first.Text = itemname;
					try
					{
						data = Dbconn.Db_search_call(inout_num, dateTimePicker1.Value.ToString("u").Substring(0, 10));
						// Empty counts become "0", and a zero in the third field becomes "(없음)",
						// before they are shown.
						if (data[0] == "")
						{
							data[0] = "0";
						}
						if (data[1] == "")
						{
							data[1] = "0";
						}
						if (data[2] == "0")
						{
							data[2] = "(없음)";
						}
						Label_first.Text = data[0];
						Label_second.Text = data[1];
						Label_third.Text = data[2];
						// Choosing a new item clears the related party, because the relation kind
						// may have changed with into.
						name = "";
						_num = "";
						Textbox_second.Text = "";
						form_exit = false;
						Textbox_second.Focus();
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
				multinsearch.Dispose();
			}
			else if (type.Substring(0, 4) == "지급전표")
			{
				if (sender.GetType().Name == "Button")
				{
					multinsearch = new MULTISEARCH("거래처매입", "", Dbconn);
				}
				else
				{
					multinsearch = new MULTISEARCH("거래처매입", Textbox_first.Text, Dbconn);
				}
				// An existing selection is passed into the dialog as its starting choice.
				if (officename != "" && office_num != "")
				{
					multinsearch.select_num = office_num;
					multinsearch.selectname = officename;
				}
				if (multinsearch.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					officename = multinsearch.selectname;
					office_num = multinsearch.select_num;
					Textbox_first.Text = officename;
					Textbox_second.Enabled = true;
					button2.Enabled = true;
					try
					{
						data = Dbconn.Db_search_inputother_office(office_num);
						Label_first.Text = data[1];
						Label_second.Text = data[2];
						// Label_third shows the raw payable balance only briefly;
						// fill_office_price overwrites it below with the balance less the current
						// total.
						Label_third.Text = data[3];
						Label_fourth.Text = data[0];
						try
						{
							office_price = Dbconn.ConvertInt64(decom(data[3]));
						}
						catch (System.Exception ex)
						{
							exception(ex.ToString());
						}
						fill_office_price();
						name = "";
						_num = "";
						Textbox_second.Text = "";
						// The counterparty's default staff member comes back as [id, name] and
						// becomes the related party.
						string[] str_data = Dbconn.Db_office_user(office_num);
						name = str_data[1];
						_num = str_data[0];
						Textbox_second.Text = str_data[1];
						relative = true;
						form_exit = false;
						Textbox_discount.Focus();
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
				multinsearch.Dispose();
			}
			else if (type.Substring(0, 4) == "수금전표")
			{
				if (sender.GetType().Name == "Button")
				{
					multinsearch = new MULTISEARCH("거래처매출", "", Dbconn);
				}
				else
				{
					multinsearch = new MULTISEARCH("거래처매출", Textbox_first.Text, Dbconn);
				}
				if (officename != "" && office_num != "")
				{
					multinsearch.select_num = office_num;
					multinsearch.selectname = officename;
				}
				// The collection branch ignores DialogResult and treats any non-empty select_num
				// as a selection.
				multinsearch.ShowDialog(this);
				if (multinsearch.select_num != "")
				{
					officename = multinsearch.selectname;
					office_num = multinsearch.select_num;
					Textbox_first.Text = officename;
					Textbox_second.Enabled = true;
					try
					{
						data = Dbconn.Db_search_inputother_office(office_num);
						Label_first.Text = data[1];
						Label_second.Text = data[2];
						Label_third.Text = data[4];
						Label_fourth.Text = data[0];
						try
						{
							office_price = Dbconn.ConvertInt64(decom(data[4]));
						}
						catch (System.Exception ex)
						{
							exception(ex.ToString());
						}
						fill_office_price();
						name = "";
						_num = "";
						Textbox_second.Text = "";
						string[] str_data = Dbconn.Db_office_user(office_num);
						name = str_data[1];
						_num = str_data[0];
						Textbox_second.Text = str_data[1];
						relative = true;
						form_exit = false;
						Textbox_discount.Focus();
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
					button2.Enabled = true;
				}
				multinsearch.Dispose();
			}
		}
		/// <summary>
		/// Picks the related party. On cash slips it needs a chosen item and follows the item's
		/// relation kind; payment and collection slips always search staff. The Button-versus-other
		/// sender rule decides whether the search is prefilled, as in button1_Click.
		/// </summary>
		private void  button2_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				MULTISEARCH multinsearch = null;
				if (type.Substring(0, 4) == "입출금전")
				{
					if (Textbox_first.Text != "")
					{
						switch (into.Split(',')[0])
						{
							
							// An item with relation "없음" has no party: name and _num are cleared
							// and relative is set false.
							case "없음": 
								name = "";
								_num = "";
								relative = false;
								break;
							
							case "거래처": 
								if (sender.GetType().Name == "Button")
								{
									multinsearch = new MULTISEARCH("거래처입출", "", Dbconn);
								}
								else
								{
									multinsearch = new MULTISEARCH("거래처입출", Textbox_second.Text, Dbconn);
								}
								multinsearch.ShowDialog(this);
								if (multinsearch.DialogResult != System.Windows.Forms.DialogResult.OK)
									break;
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
								relative = true;
								break;
							
							case "사원": 
								if (sender.GetType().Name == "Button")
								{
									multinsearch = new MULTISEARCH("사원", "", Dbconn);
								}
								else
								{
									multinsearch = new MULTISEARCH("사원", Textbox_second.Text, Dbconn);
								}
								multinsearch.ShowDialog(this);
								if (multinsearch.DialogResult != System.Windows.Forms.DialogResult.OK)
									break;
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
								relative = true;
								break;
							
							case "신용카드": 
								if (sender.GetType().Name == "Button")
								{
									multinsearch = new MULTISEARCH("카드", "", Dbconn);
								}
								else
								{
									multinsearch = new MULTISEARCH("카드", Textbox_second.Text, Dbconn);
								}
								multinsearch.ShowDialog(this);
								if (multinsearch.DialogResult != System.Windows.Forms.DialogResult.OK)
									break;
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
								relative = true;
								break;
							
							case "어음": 
								// For bills, field 2 of into picks the received-bill search or the
								// issued-bill search. The bill's code becomes the name, _num
								// becomes "어음,<id>", and selectinto becomes bnum.
								if (into.Split(',')[2] == "받을어음")
								{
									if (sender.GetType().Name == "Button")
									{
										multinsearch = new MULTISEARCH("어음수취", "", Dbconn);
									}
									else
									{
										multinsearch = new MULTISEARCH("어음수취", Textbox_second.Text, Dbconn);
									}
									multinsearch.ShowDialog(this);
									if (multinsearch.DialogResult == System.Windows.Forms.DialogResult.OK)
									{
										name = multinsearch.selectcode;
										_num = "어음," + multinsearch.select_num;
										bnum = multinsearch.selectinto;
										Textbox_second.Text = name;
										relative = true;
									}
								}
								else if (into.Split(',')[2] == "지급어음")
								{
									if (sender.GetType().Name == "Button")
									{
										multinsearch = new MULTISEARCH("어음발행", "", Dbconn);
									}
									else
									{
										multinsearch = new MULTISEARCH("어음발행", Textbox_second.Text, Dbconn);
									}
									multinsearch.ShowDialog(this);
									if (multinsearch.DialogResult == System.Windows.Forms.DialogResult.OK)
									{
										name = multinsearch.selectcode;
										_num = "어음," + multinsearch.select_num;
										bnum = multinsearch.selectinto;
										Textbox_second.Text = name;
										relative = true;
									}
								}
								break;
							
							default: 
								break;
							
						}
					}
				}
				else if (type.Substring(0, 4) == "지급전표" || type.Substring(0, 4) == "수금전표")
				{
					if (sender.GetType().Name == "Button")
					{
						multinsearch = new MULTISEARCH("사원", "", Dbconn);
					}
					else
					{
						multinsearch = new MULTISEARCH("사원", Textbox_second.Text, Dbconn);
					}
					multinsearch.ShowDialog(this);
					// Any non-empty select_num is taken as a choice, whatever the dialog result.
					if (multinsearch.select_num != "")
					{
						name = multinsearch.selectname;
						_num = multinsearch.select_num;
						Textbox_second.Text = name;
					}
					multinsearch.Dispose();
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Inserts a comma before each group of three digits that runs to the end of the string:
		/// "1234567" becomes "1,234,567" and "-1234" becomes "-1,234". On error, the input is
		/// returned unchanged.
		/// </summary>
		private System.String com(System.String str)
		{
			try
			{
				return System.Text.RegularExpressions.Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return str;
		}
		/// <summary>
		/// Keeps digits and '.', and keeps a '-' only in the first position, so "-1,234" becomes
		/// "-1234" and "12,500원" becomes "12500". The catch falls back to removing commas only.
		/// </summary>
		private System.String decom(System.String str)
		{
			System.String buf = "";
			try
			{
				for (int i_count = 0; i_count < str.Length; i_count++)
				{
					if (System.Char.IsNumber(str, i_count))
					{
						buf = buf + str.Substring(i_count, 1);
					}
					else if (str.Substring(i_count, 1) == ".")
					{
						buf = buf + str.Substring(i_count, 1);
					}
					if (i_count == 0)
					{
						if (str.Substring(0, 1) == "-")
						{
							buf = buf + str.Substring(i_count, 1);
						}
					}
				}
			}
			catch
			{
				buf = str.Replace(",", "");
			}
			return buf;
		}
		/// <summary>
		/// Saves the slip and closes the form. First it asks for confirmation when the date lies
		/// within a day of one year back or one year ahead, or beyond either: a date about 400 days
		/// back asks, a date 300 days back does not.
		/// </summary>
		private void  Button_save_Click(System.Object sender, System.EventArgs e)
		{
			
			DateTime dt = dateTimePicker1.Value;
			DateTime standardDt = DateTime.Now.AddYears(-1);
			
			if (dt <= standardDt.AddDays(1))
			{
				String message = "저장하려는 날짜가 1년 이전입니다.\n\n{0} 날짜로 저장하시겠습니까?";
				if (MessageBox.Show(String.Format(message, dateTimePicker1.Value.ToString("yyyy년 MM월 dd일")), "전표일자확인", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
				{
					dateTimePicker1.Focus();
					return;
				}
			}
			
			DateTime dt2 = dateTimePicker1.Value;
			DateTime standardDt2 = DateTime.Now.AddYears(1);
			
			if (dt2 >= standardDt2.AddDays(-1))
			{
				String message = "저장하려는 날짜가 1년 이후입니다.\n\n{0} 날짜로 저장하시겠습니까?";
				if (MessageBox.Show(String.Format(message, dateTimePicker1.Value.ToString("yyyy년 MM월 dd일")),
					"전표일자확인", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
				{
					dateTimePicker1.Focus();
					return;
				}
			}
			
			Dbconn.keyindex = keyindex;
			// While the main form reports it is running, the click does nothing.
			if (!Main.running)
			{
				try
				{
					if (type.Substring(0, 4) == "입출금전")
					{
						if (inout_num == "0")
						{
							System.Windows.Forms.MessageBox.Show("입출금항목을 선택해야 합니다.");
							// With no item chosen, the save stops and the item picker opens.
							button1_Click(sender, e);
							return;
						}
						else
						{
							input_inout();
						}
					}
					else if (type.Substring(0, 4) == "지급전표")
					{
						input_supply();
					}
					else if (type.Substring(0, 4) == "수금전표")
					{
						input_collect();
					}
					// The save methods log and rethrow any failure, so these lines run only after
					// a save without exceptions; form_exit is set true so the close does not
					// prompt.
					form_exit = true;
					Main.start_reflash();
					this.Close();
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
				}
			}
		}
		/// <summary>
		/// Deletes from the database the stored copy of every line queued by the delete handler; it
		/// is called only on the edit path of the save methods.
		/// </summary>
		private void  delete_call()
		{
			try
			{
				for (int forout = 0; forout < del_call.Count; forout++)
				{
					Dbconn.delete_call_num(del_call[forout].ToString());
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Saves a cash slip. The header str1 holds item id, date, direction code, related id,
		/// total, bill reference, memo and relation code; str2 holds into, _num, total and date,
		/// and its fifth slot stays null. New slips are inserted; existing slips have their lines
		/// deleted, the header updated and every line inserted again.
		/// </summary>
		private void  input_inout()
		{
			try
			{
				System.String[] str1 = new System.String[8];
				System.String[] str2;
				str1[0] = inout_num;
				str1[1] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				try
				{
					// The saved direction code is "1" for "출금" and "2" for "입금", the reverse of
					// the acount_set presets; a missing field gives "0".
					if (into.Split(',')[1].ToString() == "출금")
					{
						str1[2] = "1";
					}
					else if (into.Split(',')[1].ToString() == "입금")
					{
						str1[2] = "2";
					}
				}
				catch
				{
					str1[2] = "0";
				}
				if (relative)
					if (_num != "")
					{
						str1[3] = _num;
					}
					else
					{
						str1[3] = "0";
					}
				else
				{
					str1[3] = "0";
				}
				str1[4] = decom(Label_total_price.Text);
				// Bill reference: the part of bnum after its first comma; when editing without
				// one, the part of _num after its comma; otherwise bnum as it is.
				if (bnum.Split(',').Length > 1)
				{
					str1[5] = bnum.Split(',')[1];
				}
				else if (keyindex != - 1)
				{
					if (_num.Split(',').Length > 1)
						str1[5] = _num.Split(',')[1];
					else
						str1[5] = bnum;
				}
				else
				{
					str1[5] = bnum;
				}
				str1[6] = memo_text;
				str1[7] = type_relation(into.Split(',')[0]);
				str2 = new string[5];
				str2[0] = into;
				str2[1] = _num;
				str2[2] = decom(Label_total_price.Text);
				str2[3] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				if (keyindex == - 1)
				{
					// New slips are first registered by date and slip code (5 for cash slips)
					// before the header and the lines.
					Dbconn.Db_appear_input(dateTimePicker1.Value.ToString("u").Substring(0, 10), Type_change_int(type));
					Dbconn.Db_stand_call_input(str1);
					Dbconn.Db_inout_supply_input(str2);
					for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
					{
						input_ok = Dbconn.Db_inout_call_input(inout_call_input(i_count)).ToString();
					}
				}
				else
				{
					Dbconn.keyindex = keyindex;
					// Old lines are removed by key, the queued deletions run, and the line records
					// are cleared before the header update, so the loop below rewrites the
					// complete set of lines.
					Dbconn.delete_call_part();
					delete_call();
					Dbconn.Db_stand_inout_del();
					Dbconn.Db_stand_call_update(str1, str2);
					for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
					{
						input_ok = Dbconn.Db_inout_call_input(inout_call_input(i_count)).ToString();
					}
				}
				if (input_ok == "false")
				{
					System.Windows.Forms.MessageBox.Show("저장되지 않았습니다. 입력값을 다시한번 확인해 주십시요");
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
				// Rethrown so that the calling save handler skips the close or reset that follows
				// a successful save.
				throw;
			}
		}
		
		/// <summary>
		/// Saves a payment slip (slip code "4"). A blank or non-numeric discount is replaced with
		/// "0" first. str[5] is the total label converted to whole-number text, for example
		/// "1,250,000" becomes "1250000". Insert and update follow the same order as input_inout.
		/// </summary>
		private void  input_supply()
		{
			try
			{
				if (Textbox_discount.Text.Trim() == "" || !Int_checked())
				{
					Textbox_discount.Text = "0";
				}
				System.String[] str = new System.String[8];
				str[0] = "4";
				str[1] = "";
				str[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				str[3] = office_num;
				str[4] = _num;
				str[5] = Dbconn.ConvertInt64((double)Dbconn.ConvertInt64(decom(Label_total_price.Text))).ToString();
				str[6] = Textbox_discount.Text;
				str[7] = memo_text;
				if (keyindex == - 1)
				{
					Dbconn.Db_appear_input(dateTimePicker1.Value.ToString("u").Substring(0, 10), Type_change_int(type));
					Dbconn.Db_supply_collect_input(str);
					for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
					{
						input_ok = Dbconn.Db_inout_call_input(supply_collect_input(i_count, "지급")).ToString();
					}
				}
				else
				{
					Dbconn.keyindex = keyindex;
					Dbconn.delete_call_part();
					delete_call();
					Dbconn.Db_stand_inout_del();
					Dbconn.Db_supply_collect_update(str);
					for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
					{
						input_ok = Dbconn.Db_inout_call_input(supply_collect_input(i_count, "지급")).ToString();
					}
				}
				if (input_ok == "false")
				{
					System.Windows.Forms.MessageBox.Show("저장되지 않았습니다. 입력값을 다시한번 확인해 주십시요");
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
				throw;
			}
		}
		/// <summary>
		/// Checks the discount box after decom, so commas are allowed.
		/// </summary>
		private bool Int_checked()
		{
			if (Check_int(decom(Textbox_discount.Text)))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Accepts any string made only of digits and '-' characters in any position; an empty
		/// string passes, and an exception is logged and also returns true.
		/// </summary>
		private bool Check_int(System.String str)
		{
			try
			{
				for (int i_count = 0; i_count < str.Length; i_count++)
				{
					if (!(System.Char.IsNumber(str, i_count) || str[i_count] == '-'))
					{
						return false;
					}
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return true;
		}
		/// <summary>
		/// Saves a collection slip: identical to input_supply except that slip code "3" and section
		/// "수금" are used.
		/// </summary>
		private void  input_collect()
		{
			try
			{
				if (Textbox_discount.Text.Trim() == "" || !Int_checked())
				{
					Textbox_discount.Text = "0";
				}
				System.String[] str = new System.String[8];
				str[0] = "3";
				str[1] = "";
				str[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
				str[3] = office_num;
				str[4] = _num;
				str[5] = Dbconn.ConvertInt64((double)Dbconn.ConvertInt64(decom(Label_total_price.Text))).ToString();
				str[6] = Textbox_discount.Text;
				str[7] = memo_text;
				if (keyindex == - 1)
				{
					Dbconn.Db_appear_input(dateTimePicker1.Value.ToString("u").Substring(0, 10), Type_change_int(type));
					Dbconn.Db_supply_collect_input(str);
					for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
					{
						input_ok = Dbconn.Db_inout_call_input(supply_collect_input(i_count, "수금")).ToString();
					}
				}
				else
				{
					Dbconn.keyindex = keyindex;
					Dbconn.delete_call_part();
					delete_call();
					Dbconn.Db_stand_inout_del();
					Dbconn.Db_supply_collect_update(str);
					for (int i_count = 0; i_count < listView1.Items.Count; i_count++)
					{
						input_ok = Dbconn.Db_inout_call_input(supply_collect_input(i_count, "수금")).ToString();
					}
				}
				if (input_ok == "false")
				{
					System.Windows.Forms.MessageBox.Show("저장되지 않았습니다. 입력값을 다시한번 확인해 주십시요");
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
				throw;
			}
		}
		private bool num_check(System.String str)
		{
			int dot = 0;
			try
			{
				for (int i_count = 0; i_count < str.Length; i_count++)
				{
					if (!(System.Char.IsNumber(str, i_count) || (i_count == 0 && str.Substring(0, 1) == "-")))
					{
						if (str.Substring(i_count, 1) == ".")
						{
							if (dot > 1)
							{
								return false;
							}
							dot++;
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return true;
		}
		/// <summary>
		/// Builds the 18-slot record for line i of a cash slip; slots that are not set stay null.
		/// Slot 0 is the kind label, 1 the slip code "5", 2 the date, 3 or 4 the related id
		/// depending on relation, 16 the line's "num". Codes of exactly 10, 20 or 30, or zero and
		/// below, match no branch and leave the record empty.
		/// </summary>
		public System.String[] inout_call_input(int i)
		{
			System.String[] returnstr = new System.String[18];
			int type;
			try
			{
				type = System.Convert.ToInt32(datatable.Rows[i]["call_type"].ToString());
				if (0 < type && type < 10)
				{
					returnstr[0] = "현금";
					returnstr[1] = "5";
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					if (into != null && into != "")
					{
						switch (into.Split(',')[0])
						{
							
							case "거래처": 
								returnstr[3] = _num;
								break;
							
							case "사원": 
								returnstr[4] = _num;
								break;
							
							default: 
								break;
							
						}
					}
					returnstr[5] = "";
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					// Cash lines record the item's direction text, taken from field 1 of into.
					returnstr[8] = into.Split(',')[1];
					returnstr[9] = "1";
					returnstr[16] = datatable.Rows[i]["num"].ToString();
				}
				else if (10 < type && type < 20)
				{
					returnstr[0] = "은행";
					returnstr[1] = "5";
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					if (into != null && into != "")
					{
						switch (into.Split(',')[0])
						{
							
							case "거래처": 
								returnstr[3] = _num;
								break;
							
							case "사원": 
								returnstr[4] = _num;
								break;
							
							default: 
								break;
							
						}
					}
					returnstr[5] = "";
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					// Bank lines carry both account sides, the option and, in slot 17, the bank
					// charge.
					returnstr[8] = datatable.Rows[i]["out_num"].ToString();
					returnstr[9] = datatable.Rows[i]["out_number"].ToString();
					returnstr[10] = datatable.Rows[i]["in_num"].ToString();
					returnstr[11] = datatable.Rows[i]["in_number"].ToString();
					returnstr[12] = datatable.Rows[i]["call_option"].ToString();
					returnstr[13] = "";
					returnstr[14] = "1";
					returnstr[16] = datatable.Rows[i]["num"].ToString();
					returnstr[17] = datatable.Rows[i]["charge"].ToString();
				}
				else if (20 < type && type < 30)
				{
					returnstr[0] = "어음";
					returnstr[1] = "5";
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					if (into != null && into != "")
					{
						switch (into.Split(',')[0])
						{
							
							case "거래처": 
								returnstr[3] = _num;
								break;
							
							case "사원": 
								returnstr[4] = _num;
								break;
							
							default: 
								break;
							
						}
					}
					returnstr[5] = datatable.Rows[i]["out_num"].ToString();
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					returnstr[8] = datatable.Rows[i]["call_option"].ToString();
					returnstr[9] = "1";
					// Only bill code 23 stores card_per, in slot 10.
					if (datatable.Rows[i]["call_type"].ToString() == "23")
					{
						returnstr[10] = datatable.Rows[i]["card_per"].ToString();
					}
					returnstr[16] = datatable.Rows[i]["num"].ToString();
				}
				else if (30 < type)
				{
					returnstr[0] = "카드";
					returnstr[1] = "5";
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					if (into != null && into != "")
					{
						switch (into.Split(',')[0])
						{
							
							case "거래처": 
								returnstr[3] = _num;
								break;
							
							case "사원": 
								returnstr[4] = _num;
								break;
							
							default: 
								break;
							
						}
					}
					returnstr[5] = datatable.Rows[i]["out_num"].ToString();
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					returnstr[8] = datatable.Rows[i]["call_option"].ToString();
					// Card lines put the card rate in slot 9 and move the "1" flag to slot 10.
					returnstr[9] = datatable.Rows[i]["card_per"].ToString();
					returnstr[10] = "1";
					returnstr[16] = datatable.Rows[i]["num"].ToString();
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return returnstr;
		}
		/// <summary>
		/// Builds the same 18-slot record for payment and collection slips. Slot 1 is "4" for "지급"
		/// and "3" for "수금", and slots 3 and 4 always hold office_num and _num. Any code outside
		/// the cash, bank and bill ranges, including 10, 20 and 30, is recorded as a card line.
		/// </summary>
		public System.String[] supply_collect_input(int i, System.String section)
		{
			System.String[] returnstr = new System.String[18];
			// Parsed outside any try, so a non-numeric code throws to the save method, which logs
			// it and rethrows.
			int type = System.Convert.ToInt32(datatable.Rows[i]["call_type"].ToString());
			if (0 < type && type < 10)
			{
				try
				{
					returnstr[0] = "현금";
					if (section == "지급")
					{
						returnstr[1] = "4";
					}
					else if (section == "수금")
					{
						returnstr[1] = "3";
					}
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					returnstr[3] = office_num;
					returnstr[4] = _num;
					returnstr[5] = "";
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					returnstr[8] = datatable.Rows[i]["call_option"].ToString();
					returnstr[9] = "1";
					returnstr[16] = datatable.Rows[i]["num"].ToString();
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
				}
			}
			else if (10 < type && type < 20)
			{
				try
				{
					returnstr[0] = "은행";
					if (section == "지급")
					{
						returnstr[1] = "4";
					}
					else if (section == "수금")
					{
						returnstr[1] = "3";
					}
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					returnstr[3] = office_num;
					returnstr[4] = _num;
					returnstr[5] = "";
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					returnstr[8] = datatable.Rows[i]["out_num"].ToString();
					returnstr[9] = datatable.Rows[i]["out_number"].ToString();
					returnstr[10] = datatable.Rows[i]["in_num"].ToString();
					returnstr[11] = datatable.Rows[i]["in_number"].ToString();
					returnstr[12] = datatable.Rows[i]["call_option"].ToString();
					returnstr[13] = "";
					returnstr[14] = "1";
					returnstr[16] = datatable.Rows[i]["num"].ToString();
					returnstr[17] = datatable.Rows[i]["charge"].ToString();
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
				}
			}
			else if (20 < type && type < 30)
			{
				try
				{
					returnstr[0] = "어음";
					if (section == "지급")
					{
						returnstr[1] = "4";
					}
					else if (section == "수금")
					{
						returnstr[1] = "3";
					}
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					returnstr[3] = office_num;
					returnstr[4] = _num;
					returnstr[5] = datatable.Rows[i]["out_num"].ToString();
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					returnstr[8] = datatable.Rows[i]["call_option"].ToString();
					returnstr[9] = "1";
					if (datatable.Rows[i]["call_type"].ToString() == "23")
					{
						returnstr[10] = datatable.Rows[i]["card_per"].ToString();
					}
					returnstr[16] = datatable.Rows[i]["num"].ToString();
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
				}
			}
			else
			{
				try
				{
					returnstr[0] = "카드";
					if (section == "지급")
					{
						returnstr[1] = "4";
					}
					else if (section == "수금")
					{
						returnstr[1] = "3";
					}
					returnstr[2] = dateTimePicker1.Value.ToString("u").Substring(0, 10);
					returnstr[3] = office_num;
					returnstr[4] = _num;
					returnstr[5] = datatable.Rows[i]["out_num"].ToString();
					returnstr[6] = datatable.Rows[i]["call_type"].ToString();
					returnstr[7] = datatable.Rows[i]["call_price"].ToString();
					returnstr[8] = datatable.Rows[i]["call_option"].ToString();
					returnstr[9] = datatable.Rows[i]["card_per"].ToString();
					returnstr[10] = "1";
					returnstr[16] = datatable.Rows[i]["num"].ToString();
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
				}
			}
			return returnstr;
		}
		/// <summary>
		/// Shows the counterparty balance. With no counterparty ("0") the label is blanked; new
		/// slips show the loaded balance minus the current total, for example 500,000 − 120,000 =
		/// 380,000; edited slips show the loaded balance unchanged.
		/// </summary>
		private void  fill_office_price()
		{
			try
			{
				if (office_num == "0")
				{
					office_price = 0;
					Label_third.Text = "";
				}
				else
				{
					long realprice = office_price;
					if (keyindex == - 1)
					{
						realprice = office_price - Dbconn.ConvertInt64(decom(Label_total_price.Text));
					}
					Label_third.Text = com(realprice.ToString());
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		private void  Button_cancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Maps the slip kind to its numeric code (5 cash, 4 payment, 3 collection, 0 otherwise),
		/// reading the type field rather than its argument.
		/// </summary>
		private int Type_change_int(System.String str)
		{
			switch (type.Substring(0, 4))
			{
				
				case "입출금전": 
					return 5;
				
				case "지급전표": 
					return 4;
				
				case "수금전표": 
					return 3;
				
				default: 
					return 0;
				
			}
		}
		/// <summary>
		/// Returns price plus price × per / 100 as whole-number text, for example price 10000 at 3
		/// gives "10300". A conversion error is logged and the fee counts as zero.
		/// </summary>
		private System.String input_card_per(System.String price, System.String per)
		{
			float result_card = 0;
			try
			{
				result_card = (Dbconn.ConvertInt64(price)) * (System.Convert.ToSingle(per) / 100);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
			return Dbconn.ConvertInt64((double)(Dbconn.ConvertInt64(price) + result_card)).ToString();
		}
		
		
		
		/// <summary>
		/// Hides the label that raised the event; Button_MouseLeave shows it again.
		/// </summary>
		private void  label_Enter(System.Object sender, System.EventArgs e)
		{
			((Label) sender).Visible = false;
		}
		/// <summary>
		/// Makes every hidden label that is a direct child of the form visible again; labels inside
		/// panels are not visited.
		/// </summary>
		private void  Button_MouseLeave(System.Object sender, System.EventArgs e)
		{
			try
			{
				for (int i_count = 0; i_count < this.Controls.Count; i_count++)
				{
					System.Windows.Forms.Label label = this.Controls[i_count] as System.Windows.Forms.Label;
					if (label != null)
					{
						if (!label.Visible)
								label.Visible = true;
					}
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Opens a related report through the main form. When a counterparty is chosen, its loaded
		/// id and name are passed as "id,name". The report name depends on the slip kind.
		/// </summary>
		private void  menuItem1_Click_1(System.Object sender, System.EventArgs e)
		{
			try
			{
				System.String officedata = "";
				// This local shadows the officename field, so the field keeps its value.
				System.String officename = "";
				if (office_num != "" && office_num != "0")
				{
					System.String[] str_column = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					officedata = str_column[0] + "," + str_column[1];
					officename = str_column[1];
				}
				if (type.Substring(0, 4) == "입출금전")
				{
					relation_name = "비용수익명세서";
				}
				else if (type.Substring(0, 4) == "지급전표")
				{
					relation_name = "지급명세서";
				}
				else if (type.Substring(0, 4) == "수금전표")
				{
					relation_name = "수금명세서";
				}
				diagram_show(relation_name, "", officename, officedata);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		private void  menuItem2_Click_2(System.Object sender, System.EventArgs e)
		{
			try
			{
				System.String officedata = "";
				System.String officename = "";
				if (office_num != "" && office_num != "0")
				{
					System.String[] str_column = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					officedata = str_column[0] + "," + str_column[1];
					officename = str_column[1];
				}
				if (type.Substring(0, 4) == "입출금전")
				{
					relation_name = "비용수익현황";
				}
				else if (type.Substring(0, 4) == "지급전표")
				{
					relation_name = "지급현황";
				}
				else if (type.Substring(0, 4) == "수금전표")
				{
					relation_name = "수금현황";
				}
				diagram_show(relation_name, "", officename, officedata);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		private void  menuItem3_Click_2(System.Object sender, System.EventArgs e)
		{
			try
			{
				System.String officedata = "";
				System.String officename = "";
				if (office_num != "" && office_num != "0")
				{
					System.String[] str_column = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					officedata = str_column[0] + "," + str_column[1];
					officename = str_column[1];
				}
				if (type.Substring(0, 4) == "입출금전")
				{
					relation_name = "현금명세서";
				}
				else if (type.Substring(0, 4) == "지급전표")
				{
					relation_name = "매입명세서";
				}
				else if (type.Substring(0, 4) == "수금전표")
				{
					relation_name = "매출명세서";
				}
				diagram_show(relation_name, "", officename, officedata);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		private void  menuItem8_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				System.String officedata = "";
				System.String officename = "";
				if (office_num != "" && office_num != "0")
				{
					System.String[] str_column = Dbconn.Db_office_load(System.Convert.ToInt32(office_num));
					officedata = str_column[0] + "," + str_column[1];
					officename = str_column[1];
				}
				if (type.Substring(0, 4) == "입출금전")
				{
					// Cash slips have no ledger report, so this entry does nothing for them.
					return ;
				}
				else if (type.Substring(0, 4) == "지급전표")
				{
					relation_name = "매입처원장";
				}
				else if (type.Substring(0, 4) == "수금전표")
				{
					relation_name = "매출처원장_A";
				}
				diagram_show(relation_name, "", officename, officedata);
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// Forwards a report request to the main form, which shows it.
		/// </summary>
		public void  diagram_show(System.String names, System.String date, System.String text, System.String data1)
		{
			Main.diagram_show_link(names, date, text, data1);
		}
		/// <summary>
		/// Enter moves on to the item box, F12 sends a key message to the picker's window through
		/// SendMessage, key value 229 is ignored, and any other key marks the form dirty.
		/// </summary>
		private void  dateTimePicker1_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				Textbox_first.Focus();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F12)
			{
				SendMessage(dateTimePicker1.Handle, 0x100, 115, 0x3e0001);
			}
				
			else if (e.KeyValue == 229)
				return ;
			else
			{
				form_exit = false;
			}
		}
		/// <summary>
		/// Enter moves focus to the Save button; any other key marks the form dirty.
		/// </summary>
		private void  Textbox_discount_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				Button_save.Focus();
			}
			else
			{
				form_exit = false;
			}
		}
		/// <summary>
		/// Form-wide shortcuts; KeyPreview lets the form see keys from child controls. Ctrl+1 to 4
		/// add cash, bank, bill or card lines; Ctrl+Enter edits; Ctrl+Delete deletes; Ctrl+O and
		/// Ctrl+U open the pickers; Ctrl+R shows the relation menu; Ctrl+S saves; Ctrl+N saves and
		/// continues; Ctrl+M edits the memo; F1 opens help and Esc closes.
		/// </summary>
		private void  INPUTOTHER_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.Control)
				{
					if (e.KeyCode == System.Windows.Forms.Keys.D1)
					{
						menuItem1_Click(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.D2)
					{
						menuItem2_Click(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.D3)
					{
						menuItem3_Click(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.D4)
					{
						menuItem4_Click(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.Return)
					{
						menuItem2_Click_1(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
					{
						menuItem3_Click_1(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.Return)
					{
						menuItem2_Click_1(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.O)
					{
						// A plain object is passed as sender, so the picker is prefilled with the
						// typed text rather than starting empty.
						button1_Click(new System.Object(), new System.EventArgs());
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.U)
					{
						button2_Click(new System.Object(), new System.EventArgs());
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.R)
					{
						Contextmenu_relation.Show(Link_relation, new Point(0, 12));
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.S)
					{
						Button_save_Click(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.N)
					{
						Button_savego_Click(sender, e);
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.M)
					{
						Link_memo_Click(sender, e);
					}
				}
				else if (!e.Alt)
				{
					if (e.KeyCode == System.Windows.Forms.Keys.F1)
					{
						if (type.Substring(0, 4) == "수금전표")
						{
							// Opens the help file next to the executable at the keyword for the
							// current slip kind.
							System.Windows.Forms.Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath + "\\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "수금전표");
						}
						else if (type.Substring(0, 4) == "지급전표")
						{
							System.Windows.Forms.Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath + "\\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "지급전표");
						}
						else if (type.Substring(0, 4) == "입출금전")
						{
							System.Windows.Forms.Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath + "\\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "입출금경비");
						}
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
					{
						this.Close();
					}
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// When Dbconn.message is false and there are unsaved changes, asks before closing and
		/// cancels the close unless the user answers Yes. Otherwise the main form is told through
		/// form_close that this window is closing.
		/// </summary>
		private void  INPUTOTHER_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!Dbconn.message && !form_exit)
			{
				if (System.Windows.Forms.MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n " + "그래도 닫으시겠습니까?", "정보", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}
			Main.form_close(this.Handle);
		}
		/// <summary>
		/// Enter on the item picker button moves on to the related-party button.
		/// </summary>
		private void  button1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				button2.Focus();
			}
		}
		/// <summary>
		/// Enter on the related-party button moves on to the discount box.
		/// </summary>
		private void  button2_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				Textbox_discount.Focus();
			}
		}
		
		/// <summary>
		/// Draws a dark line with a light line one pixel below it, giving an etched separator.
		/// </summary>
		private void  groupBox4_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark), 13, 80, 250, 80);
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.SystemColors.ControlLightLight), 13, 81, 250, 81);
		}
		/// <summary>
		/// Enter in the item box opens the full search, prefilled with the box's text because the
		/// sender is not a Button.
		/// </summary>
		private void  Textbox_first_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				button1_Click(sender, e);
			}
		}
		/// <summary>
		/// Saves the slip and clears the form for the next one instead of closing it. The date
		/// checks and running check match Button_save_Click; a cash slip whose relation is not "없음"
		/// also needs a related party entered. If the save throws, the method returns and keeps
		/// everything that was entered.
		/// </summary>
		private void  Button_savego_Click(System.Object sender, System.EventArgs e)
		{
			
			DateTime dt = dateTimePicker1.Value;
			DateTime standardDt = DateTime.Now.AddYears(-1);
			
			if (dt <= standardDt.AddDays(1))
			{
				String message = "저장하려는 날짜가 1년 이전입니다.\n\n{0} 날짜로 저장하시겠습니까?";
				if (MessageBox.Show(String.Format(message, dateTimePicker1.Value.ToString("yyyy년 MM월 dd일")), "전표일자확인", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
				{
					dateTimePicker1.Focus();
					return ;
				}
			}
			
			DateTime dt2 = dateTimePicker1.Value;
			DateTime standardDt2 = DateTime.Now.AddYears(1);
			
			if (dt2 >= standardDt2.AddDays(-1))
			{
				String message = "저장하려는 날짜가 1년 이후입니다.\n\n{0} 날짜로 저장하시겠습니까?";
				if (MessageBox.Show(String.Format(message, dateTimePicker1.Value.ToString("yyyy년 MM월 dd일")), "전표일자확인", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
				{
					dateTimePicker1.Focus();
					return ;
				}
			}
			
			Dbconn.keyindex = keyindex;
			if (!Main.running)
			{
				try
				{
					if (type.Substring(0, 4) == "입출금전")
					{
						if (inout_num == "0")
						{
							System.Windows.Forms.MessageBox.Show("입출금항목을 선택해야 합니다.");
							button1_Click(sender, e);
							return ;
						}
						else
						{
							if (into.Split(',')[0] == "없음")
							{
								input_inout();
							}
							else
							{
								if (Textbox_second.Text == "")
								{
									System.Windows.Forms.MessageBox.Show("관련항목 입력값을 확인하세요");
									return ;
								}
								input_inout();
							}
						}
					}
					else if (type.Substring(0, 4) == "지급전표")
					{
						input_supply();
					}
					else if (type.Substring(0, 4) == "수금전표")
					{
						input_collect();
					}
				}
				catch (System.Exception ex)
				{
					exception(ex.ToString());
					return ;
				}
			}
			else
			{
				return ;
			}
			
			// Called before keyindex is reset, so the main list receives the saved slip's key (-1
			// for a new slip).
			Main.update_list(keyindex);
			bnum = "";
			// A new queue, so deletions are not replayed on the next slip.
			del_call = new System.Collections.ArrayList();
			officename = "";
			office_num = "0";
			itemname = "";
			inout_num = "0";
			into = "";
			name = "";
			_num = "0";
			input_ok = "";
			relation_name = "";
			keyindex = - 1;
			memo_text = "";
			Textbox_first.Text = "";
			Textbox_second.Text = "";
			listView1.Items.Clear();
			Textbox_discount.Text = "0";
			Label_total_price.Text = "0";
			Label_first.Text = "";
			Label_second.Text = "";
			Label_third.Text = "";
			Label_fourth.Text = "";
			if (type.Substring(0, 4) == "입출금전")
			{
				this.Text = "입출금전표작성";
			}
			else if (type.Substring(0, 4) == "지급전표")
			{
				this.Text = "지급전표작성";
			}
			else if (type.Substring(0, 4) == "수금전표")
			{
				this.Text = "수금전표작성";
			}
			// A fresh table replaces the old rows, matching the cleared list.
			dataset_set();
			form_exit = true;
			
			// When the main form's check fails, the form closes; form_exit is already true, so the
			// close does not prompt.
			if (!Main.asign_check())
			{
				this.Close();
				return ;
			}
			// The key that triggered save-and-continue is released after focus lands in
			// Textbox_first; this flag makes that single release get ignored.
			keyup_block = true;
			Textbox_first.Focus();
		}
		
		/// <summary>
		/// A mouse click on a list row commits it as if Enter had been pressed.
		/// </summary>
		private void  Listbox_office_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Listbox_office_KeyUp(sender, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return));
		}
		/// <summary>
		/// Copies the highlighted row into Textbox_first while the user moves through the list.
		/// </summary>
		private void  Listbox_office_SelectedValueChanged(System.Object sender, System.EventArgs e)
		{
			if (Listbox_office.SelectedIndex != - 1)
			{
				Textbox_first.Text = Listbox_office.SelectedItem.ToString();
				Textbox_first.SelectAll();
			}
		}
		/// <summary>
		/// Commits the highlighted quick-search row on Enter; Up on the first row returns to the
		/// text box, and a list with nothing selected is hidden. On payment and collection slips
		/// the row becomes the counterparty; on cash slips it becomes the in/out item, with its
		/// descriptor taken from quick_num2.
		/// </summary>
		private void  Listbox_office_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (Listbox_office.SelectedIndex != -1)
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					if (type.Substring(0, 4) == "수금전표" || type.Substring(0, 4) == "지급전표")
					{
						// quick_num is indexed by list position, so this relies on the office list
						// having been the last list filled.
						office_num = quick_num[Listbox_office.SelectedIndex].ToString();
						officename = Listbox_office.SelectedItem.ToString();
						Textbox_first.Text = Listbox_office.SelectedItem.ToString();
						Listbox_office.Visible = false;
						Textbox_second.Focus();
						try
						{
							System.String[] arr_str_data = Dbconn.Db_search_inputother_office(office_num);
							if (type.Substring(0, 4) == "지급전표")
							{
								Label_first.Text = arr_str_data[1];
								Label_second.Text = arr_str_data[2];
								Label_third.Text = arr_str_data[3];
								Label_fourth.Text = arr_str_data[0];
								// Here the balance is parsed directly, without decom, unlike the
								// other load paths.
								office_price = Dbconn.ConvertInt64(arr_str_data[3]);
							}
							else if (type.Substring(0, 4) == "수금전표")
							{
								Label_first.Text = arr_str_data[1];
								Label_second.Text = arr_str_data[2];
								Label_third.Text = arr_str_data[4];
								Label_fourth.Text = arr_str_data[0];
								office_price = Dbconn.ConvertInt64(arr_str_data[4]);
							}
							fill_office_price();
							name = "";
							_num = "";
							Textbox_second.Text = "";
							System.String[] str_data = Dbconn.Db_office_user(office_num);
							name = str_data[1];
							_num = str_data[0];
							Textbox_second.Text = str_data[1];
							relative = true;
							form_exit = false;
							Textbox_discount.Focus();
						}
						catch (System.Exception ex)
						{
							exception(ex.ToString());
						}
					}
					else
					{
						itemname = Listbox_office.SelectedItem.ToString();
						inout_num = quick_num[Listbox_office.SelectedIndex].ToString();
						// The row's descriptor sets into, which decides how the related party is
						// searched and how it is saved.
						into = quick_num2[Listbox_office.SelectedIndex].ToString();
						Listbox_office.Visible = false;
						Textbox_second.Text = "";
						Textbox_second.Focus();
						Textbox_first.Text = itemname;
						try
						{
							System.String[] str_data = Dbconn.Db_search_call(inout_num, dateTimePicker1.Value.ToString("u").Substring(0, 10));
							if (str_data[0] == "")
							{
								str_data[0] = "0";
							}
							if (str_data[1] == "")
							{
								str_data[1] = "0";
							}
							if (str_data[2] == "0")
							{
								str_data[2] = "(없음)";
							}
							Label_first.Text = str_data[0];
							Label_second.Text = str_data[1];
							Label_third.Text = str_data[2];
							name = "";
							_num = "";
							Textbox_second.Text = "";
							form_exit = false;
							Textbox_second.Focus();
						}
						catch (System.Exception ex)
						{
							exception(ex.ToString());
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Up && Listbox_office.SelectedItem == Listbox_office.Items[0])
				{
					Textbox_first.Focus();
					Textbox_first.SelectAll();
					return ;
				}
			}
			else
			{
				Textbox_first.Focus();
				Listbox_office.Visible = false;
			}
		}
		
		/// <summary>
		/// Hides the list unless focus went back to its text box.
		/// </summary>
		private void  Listbox_office_Leave(System.Object sender, System.EventArgs e)
		{
			if (!Textbox_first.Focused)
			{
				Listbox_office.Visible = false;
			}
		}
		/// <summary>
		/// Hides the list unless focus moved into it.
		/// </summary>
		private void  Textbox_first_Leave(System.Object sender, System.EventArgs e)
		{
			if (!Listbox_office.Focused)
			{
				if (Listbox_office.Visible)
				{
					Listbox_office.Visible = false;
				}
			}
		}
		/// <summary>
		/// Drives the item or counterparty quick search. Up and Down move into the list and select
		/// its first row, Enter commits the top row when it is selected, F12 opens the full search,
		/// and any other key runs the search again on the current text.
		/// </summary>
		private void  Textbox_first_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyValue == 229)
			{
				return ;
			}
			// Consumes the one leftover key release after save-and-continue.
			if (keyup_block)
			{
				keyup_block = false;
				return ;
			}
			if (type.Substring(0, 4) == "수금전표" || type.Substring(0, 4) == "지급전표")
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					if (Listbox_office.Visible)
					{
						Listbox_office.Focus();
						if (Listbox_office.Items.Count != 0)
						{
							Listbox_office.SelectedItem = Listbox_office.Items[0];
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Down)
				{
					Listbox_office.Focus();
					if (Listbox_office.Items.Count != 0)
					{
						Listbox_office.SelectedItem = Listbox_office.Items[0];
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					// Enter commits only when the first row is selected, the state that Up and
					// Down leave it in.
					if (Listbox_office.Visible && Listbox_office.SelectedItems.Count != 0 && Listbox_office.SelectedIndices[0] == 0)
					{
						Listbox_office_KeyUp(sender, e);
					}
					Textbox_second.Focus();
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.F12)
				{
					if (type.Substring(0, 4) == "지급전표")
					{
						MULTISEARCH multinsearch = null;
						if (sender.GetType().Name == "Button")
						{
							multinsearch = new MULTISEARCH("거래처매입", "", Dbconn);
						}
						else
						{
							multinsearch = new MULTISEARCH("거래처매입", Textbox_first.Text, Dbconn);
						}
						if (officename != "" && office_num != "")
						{
							multinsearch.select_num = office_num;
							multinsearch.selectname = officename;
						}
						if (Listbox_office.Visible)
						{
							Listbox_office.Visible = false;
						}
						if (multinsearch.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
						{
							officename = multinsearch.selectname;
							office_num = multinsearch.select_num;
							Textbox_first.Text = officename;
							Textbox_second.Enabled = true;
							button2.Enabled = true;
							try
							{
								System.String[] str_data = Dbconn.Db_search_inputother_office(office_num);
								Label_first.Text = str_data[1];
								Label_second.Text = str_data[2];
								Label_third.Text = str_data[3];
								Label_fourth.Text = str_data[0];
								name = "";
								_num = "";
								Textbox_second.Text = "";
								System.String[] officeuser = Dbconn.Db_office_user(office_num);
								name = officeuser[1];
								_num = officeuser[0];
								Textbox_second.Text = officeuser[1];
								relative = true;
								form_exit = false;
								Textbox_discount.Focus();
							}
							catch (System.Exception ex)
							{
								exception(ex.ToString());
							}
						}
						multinsearch.Dispose();
					}
					else if (type.Substring(0, 4) == "수금전표")
					{
						MULTISEARCH multinsearch = null;
						if (sender.GetType().Name == "Button")
						{
							multinsearch = new MULTISEARCH("거래처매출", "", Dbconn);
						}
						else
						{
							multinsearch = new MULTISEARCH("거래처매출", Textbox_first.Text, Dbconn);
						}
						if (officename != "" && office_num != "")
						{
							multinsearch.select_num = office_num;
							multinsearch.selectname = officename;
						}
						if (Listbox_office.Visible)
						{
							Listbox_office.Visible = false;
						}
						multinsearch.ShowDialog(this);
						if (multinsearch.select_num != "")
						{
							officename = multinsearch.selectname;
							office_num = multinsearch.select_num;
							Textbox_first.Text = officename;
							Textbox_second.Enabled = true;
							try
							{
								System.String[] str_data = Dbconn.Db_search_inputother_office(office_num);
								Label_first.Text = str_data[1];
								Label_second.Text = str_data[2];
								Label_third.Text = str_data[4];
								Label_fourth.Text = str_data[0];
								name = "";
								_num = "";
								Textbox_second.Text = "";
								System.String[] officeuser = Dbconn.Db_office_user(office_num);
								name = officeuser[1];
								_num = officeuser[0];
								Textbox_second.Text = officeuser[1];
								relative = true;
								form_exit = false;
								Textbox_discount.Focus();
							}
							catch (System.Exception ex)
							{
								exception(ex.ToString());
							}
							button2.Enabled = true;
						}
						multinsearch.Dispose();
					}
				}
				else
				{
					try
					{
						Listbox_office.Items.Clear();
						if (Textbox_first.Text.Trim() != "")
						{
							System.Data.DataTable office_name = new System.Data.DataTable("data");
							if (type.Substring(0, 4) == "지급전표")
							{
								// Payment slips search purchase counterparties ("매입") and
								// collection slips search sales counterparties ("매출"); column 0 is
								// the id and column 1 the name shown.
								office_name = Dbconn.quick_search_office(Textbox_first.Text, "매입");
							}
							else if (type.Substring(0, 4) == "수금전표")
							{
								office_name = Dbconn.quick_search_office(Textbox_first.Text, "매출");
							}
							if (office_name.Rows.Count != 0)
							{
								quick_num = new int[office_name.Rows.Count];
								for (int forin_cont = 0; forin_cont < office_name.Rows.Count; forin_cont++)
								{
									quick_num[forin_cont] = System.Convert.ToInt32(office_name.Rows[forin_cont][0].ToString());
									Listbox_office.Items.Add(office_name.Rows[forin_cont][1]);
								}
							}
							// The list is shown even when the search returns no rows.
							Listbox_office.Visible = true;
						}
						else if (Listbox_office.Visible)
						{
							Listbox_office.Visible = false;
						}
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
			}
			else
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					if (Listbox_office.Visible)
					{
						Listbox_office.Focus();
						if (Listbox_office.Items.Count != 0)
						{
							Listbox_office.SelectedItem = Listbox_office.Items[0];
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Down)
				{
					Listbox_office.Focus();
					if (Listbox_office.Items.Count != 0)
					{
						Listbox_office.SelectedItem = Listbox_office.Items[0];
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.F12)
				{
					if (type.Substring(0, 4) == "입출금전")
					{
						try
						{
							MULTISEARCH multinsearch = null;
							if (sender.GetType().Name == "Button")
							{
								multinsearch = new MULTISEARCH("입출금전", "", Dbconn);
							}
							else
							{
								multinsearch = new MULTISEARCH("입출금전", Textbox_first.Text, Dbconn);
							}
							if (Listbox_office.Visible)
							{
								Listbox_office.Visible = false;
							}
							if (multinsearch.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
							{
								itemname = multinsearch.selectname;
								inout_num = multinsearch.select_num;
								into = multinsearch.selectinto;
								Textbox_first.Text = itemname;
								try
								{
									System.String[] str_data = Dbconn.Db_search_call(inout_num, dateTimePicker1.Value.ToString("u").Substring(0, 10));
									if (str_data[0] == "")
									{
										str_data[0] = "0";
									}
									if (str_data[1] == "")
									{
										str_data[1] = "0";
									}
									if (str_data[2] == "0")
									{
										str_data[2] = "(없음)";
									}
									Label_first.Text = str_data[0];
									Label_second.Text = str_data[1];
									Label_third.Text = str_data[2];
									name = "";
									_num = "";
									Textbox_second.Text = "";
									form_exit = false;
									Textbox_second.Focus();
								}
								catch (System.Exception ex)
								{
									exception(ex.ToString());
								}
							}
							multinsearch.Dispose();
						}
						catch (System.Exception ex)
						{
							exception(ex.ToString());
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					if (Listbox_office.Visible && Listbox_office.SelectedItems.Count != 0 && Listbox_office.SelectedIndices[0] == 0)
					{
						Listbox_office_KeyUp(sender, e);
					}
					Textbox_second.Focus();
				}
				else
				{
					try
					{
						Listbox_office.Items.Clear();
						if (Textbox_first.Text.Trim() != "")
						{
							System.Data.DataTable alldata = Dbconn.quick_search_iuname(Textbox_first.Text);
							if (alldata.Rows.Count != 0)
							{
								quick_num = new int[alldata.Rows.Count];
								quick_num2 = new string[alldata.Rows.Count];
								for (int forin_cont = 0; forin_cont < alldata.Rows.Count; forin_cont++)
								{
									quick_num[forin_cont] = System.Convert.ToInt32(alldata.Rows[forin_cont][0].ToString());
									// Builds an into-style descriptor from columns 4, 5 and 3
									// (relation kind, direction, bill kind), so that choosing the
									// row can set into directly.
									quick_num2[forin_cont] = alldata.Rows[forin_cont][4].ToString() + "," + alldata.Rows[forin_cont][5].ToString() + "," + alldata.Rows[forin_cont][3].ToString();
									Listbox_office.Items.Add(alldata.Rows[forin_cont]["name"]);
								}
							}
							Listbox_office.Visible = true;
						}
						else if (Listbox_office.Visible)
						{
							Listbox_office.Visible = false;
						}
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
				// Enter also reaches this check, so focus moves to Textbox_second whether or not a
				// row was committed.
				if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					Textbox_second.Focus();
				}
			}
		}
		
		/// <summary>
		/// A mouse click on a related-party row commits it. On cash slips with a bill relation,
		/// _num becomes "어음,&lt;id&gt;" and bnum takes the second field of the row's quick_num2
		/// entry.
		/// </summary>
		private void  Listbox_user_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (Listbox_user.SelectedItem != null)
				{
					if (type.Substring(0, 4) == "수금전표" || type.Substring(0, 4) == "지급전표")
					{
						_num = quick_num[Listbox_user.SelectedIndex].ToString();
						name = Listbox_user.SelectedItem.ToString();
						if (Listbox_user.Visible)
						{
							Listbox_user.Visible = false;
						}
						Link_cash.Focus();
					}
					else
					{
						if (into.Split(',')[0] == "어음")
						{
							name = Listbox_user.SelectedItem.ToString();
							_num = "어음," + quick_num[Listbox_user.SelectedIndex].ToString();
							bnum = quick_num2[Listbox_user.SelectedIndex].ToString().Split(',')[1];
							Textbox_second.Text = name;
							relative = true;
							Link_cash.Focus();
						}
						else
						{
							_num = quick_num[Listbox_user.SelectedIndex].ToString();
							name = Listbox_user.SelectedItem.ToString();
							if (Listbox_user.Visible)
							{
								Listbox_user.Visible = false;
							}
							Link_cash.Focus();
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				exception(ex.ToString());
			}
		}
		
		/// <summary>
		/// Copies the highlighted row into Textbox_second while the user moves through the list.
		/// </summary>
		private void  Listbox_user_SelectedValueChanged(System.Object sender, System.EventArgs e)
		{
			if (Listbox_user.SelectedIndex != - 1)
			{
				Textbox_second.Text = Listbox_user.SelectedItem.ToString();
				Textbox_second.SelectAll();
			}
		}
		/// <summary>
		/// Hides the related-party list unless focus moved into it.
		/// </summary>
		private void  Textbox_second_Leave(System.Object sender, System.EventArgs e)
		{
			if (!Listbox_user.Focused)
			{
				if (Listbox_user.Visible)
				{
					Listbox_user.Visible = false;
				}
			}
		}
		/// <summary>
		/// Drives the related-party quick search. Enter immediately opens a cash line dialog and
		/// then moves to the discount box; F12 opens the full search by relation kind; any other
		/// key searches again on the current text.
		/// </summary>
		private void  Textbox_second_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyValue == 229)
			{
				return ;
			}
			if (type.Substring(0, 4) == "수금전표" || type.Substring(0, 4) == "지급전표")
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					if (Listbox_user.Visible)
					{
						Listbox_user.Focus();
						if (Listbox_user.Items.Count != 0)
						{
							Listbox_user.SelectedItem = Listbox_user.Items[0];
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Down)
				{
					Listbox_user.Focus();
					if (Listbox_user.Items.Count != 0)
					{
						Listbox_user.SelectedItem = Listbox_user.Items[0];
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					menuItem1_Click(new System.Object(), new System.EventArgs());
					Textbox_discount.Focus();
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.F12)
				{
					try
					{
						if (type.Substring(0, 4) == "지급전표" || type.Substring(0, 4) == "수금전표")
						{
							MULTISEARCH multinsearch = null;
							if (sender.GetType().Name == "Button")
							{
								multinsearch = new MULTISEARCH("사원", "", Dbconn);
							}
							else
							{
								multinsearch = new MULTISEARCH("사원", Textbox_second.Text, Dbconn);
							}
							if (Listbox_user.Visible)
							{
								Listbox_user.Visible = false;
							}
							multinsearch.ShowDialog(this);
							if (multinsearch.select_num != "")
							{
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
							}
							multinsearch.Dispose();
						}
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
				else
				{
					try
					{
						Listbox_user.Items.Clear();
						if (Textbox_second.Text.Trim() != "")
						{
							System.Data.DataTable username = Dbconn.quick_search_user(Textbox_second.Text);
							if (username.Rows.Count != 0)
							{
								quick_num = new int[username.Rows.Count];
								for (int forin_cont = 0; forin_cont < username.Rows.Count; forin_cont++)
								{
									quick_num[forin_cont] = System.Convert.ToInt32(username.Rows[forin_cont][0].ToString());
									Listbox_user.Items.Add(username.Rows[forin_cont][1]);
								}
							}
							Listbox_user.Visible = true;
						}
						else if (Listbox_user.Visible)
						{
							Listbox_user.Visible = false;
						}
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
			}
			else
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					if (Listbox_user.Visible)
					{
						Listbox_user.Focus();
						if (Listbox_user.Items.Count != 0)
						{
							Listbox_user.SelectedItem = Listbox_user.Items[0];
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Down)
				{
					Listbox_user.Focus();
					if (Listbox_user.Items.Count != 0)
					{
						Listbox_user.SelectedItem = Listbox_user.Items[0];
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.F12)
				{
					if (type.Substring(0, 4) == "입출금전")
					{
						if (Textbox_first.Text == "")
						{
							return ;
						}
						switch (into.Split(',')[0])
						{
							
							case "없음": 
								name = "";
								_num = "";
								relative = false;
								break;
							
							case "거래처": 
								MULTISEARCH multinsearch = null;
								if (sender.GetType().Name == "Button")
								{
									multinsearch = new MULTISEARCH("거래처입출", "", Dbconn);
								}
								else
								{
									multinsearch = new MULTISEARCH("거래처입출", Textbox_second.Text, Dbconn);
								}
								if (Listbox_user.Visible)
								{
									Listbox_user.Visible = false;
								}
								multinsearch.ShowDialog(this);
								if (multinsearch.DialogResult != System.Windows.Forms.DialogResult.OK)
									break;
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
								relative = true;
								break;
							
							case "사원": 
								multinsearch = null;
								if (sender.GetType().Name == "Button")
								{
									multinsearch = new MULTISEARCH("사원", "", Dbconn);
								}
								else
								{
									multinsearch = new MULTISEARCH("사원", Textbox_second.Text, Dbconn);
								}
								if (Listbox_user.Visible)
								{
									Listbox_user.Visible = false;
								}
								multinsearch.ShowDialog(this);
								if (multinsearch.DialogResult != System.Windows.Forms.DialogResult.OK)
									break;
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
								relative = true;
								break;
							
							case "신용카드": 
								multinsearch = null;
								if (sender.GetType().Name == "Button")
								{
									multinsearch = new MULTISEARCH("카드", "", Dbconn);
								}
								else
								{
									multinsearch = new MULTISEARCH("카드", Textbox_second.Text, Dbconn);
								}
								if (Listbox_user.Visible)
								{
									Listbox_user.Visible = false;
								}
								multinsearch.ShowDialog(this);
								if (multinsearch.DialogResult != System.Windows.Forms.DialogResult.OK)
									break;
								name = multinsearch.selectname;
								_num = multinsearch.select_num;
								Textbox_second.Text = name;
								relative = true;
								break;
							
							case "어음": 
								if (into.Split(',')[2] == "받을어음")
								{
									multinsearch = null;
									if (sender.GetType().Name == "Button")
									{
										multinsearch = new MULTISEARCH("어음수취", "", Dbconn);
									}
									else
									{
										multinsearch = new MULTISEARCH("어음수취", Textbox_second.Text, Dbconn);
									}
									if (Listbox_user.Visible)
									{
										Listbox_user.Visible = false;
									}
									multinsearch.ShowDialog(this);
									if (multinsearch.DialogResult == System.Windows.Forms.DialogResult.OK)
									{
										name = multinsearch.selectcode;
										_num = "어음," + multinsearch.select_num;
										bnum = multinsearch.selectinto;
										Textbox_second.Text = name;
										relative = true;
									}
								}
								else if (into.Split(',')[2] == "지급어음")
								{
									multinsearch = null;
									if (sender.GetType().Name == "Button")
									{
										multinsearch = new MULTISEARCH("어음발행", "", Dbconn);
									}
									else
									{
										multinsearch = new MULTISEARCH("어음발행", Textbox_second.Text, Dbconn);
									}
									if (Listbox_user.Visible)
									{
										Listbox_user.Visible = false;
									}
									multinsearch.ShowDialog(this);
									if (multinsearch.DialogResult == System.Windows.Forms.DialogResult.OK)
									{
										name = multinsearch.selectcode;
										_num = "어음," + multinsearch.select_num;
										bnum = multinsearch.selectinto;
										Textbox_second.Text = name;
										relative = true;
									}
								}
								break;
							
							default: 
								break;
							
						}
					}
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					menuItem1_Click(new System.Object(), new System.EventArgs());
					Textbox_discount.Focus();
				}
				else
				{
					try
					{
						Listbox_user.Items.Clear();
						System.Data.DataTable quickname = new System.Data.DataTable("datas");
						// The list is shown or hidden by the relation kind before the search, so
						// "없음" items never show it.
						if (into.Split(',')[0] == "없음")
						{
							Listbox_user.Visible = false;
						}
						else
						{
							Listbox_user.Visible = true;
						}
						if (Textbox_second.Text.Trim() != "")
						{
							if (into.Split(',')[0] == "없음")
							{
								relative = false;
							}
							else if (into.Split(',')[0] == "거래처")
							{
								quickname = Dbconn.quick_search_office(Textbox_second.Text, "");
								relative = true;
							}
							else if (into.Split(',')[0] == "사원")
							{
								quickname = Dbconn.quick_search_user(Textbox_second.Text);
								relative = true;
							}
							else if (into.Split(',')[0] == "신용카드")
							{
								quickname = Dbconn.quick_search_card(Textbox_second.Text);
								relative = true;
							}
							else if (into.Split(',')[2] == "받을어음")
							{
								quickname = Dbconn.quick_search_bill(Textbox_second.Text, "수취");
								relative = true;
							}
							else
							{
								quickname = Dbconn.quick_search_bill(Textbox_second.Text, "발행");
								relative = true;
							}
							if (quickname.Rows.Count != 0)
							{
								quick_num = new int[quickname.Rows.Count];
								// quick_num2 is rebuilt only for bills, so for other relations it
								// keeps the values from the last item search.
								if (into.Split(',')[0] == "어음")
								{
									quick_num2 = new string[quickname.Rows.Count];
								}
								for (int forin_cont = 0; forin_cont < quickname.Rows.Count; forin_cont++)
								{
									quick_num[forin_cont] = System.Convert.ToInt32(quickname.Rows[forin_cont][0].ToString());
									if (into.Split(',')[0] == "어음")
									{
										quick_num2[forin_cont] = quickname.Rows[forin_cont][2].ToString() + "," + quickname.Rows[forin_cont][3].ToString();
									}
									Listbox_user.Items.Add(quickname.Rows[forin_cont][1]);
								}
							}
							if (into.Split(',')[0] == "없음")
							{
								Listbox_user.Visible = false;
							}
							else
							{
								Listbox_user.Visible = true;
							}
						}
						else if (Listbox_user.Visible)
						{
							Listbox_user.Visible = false;
						}
					}
					catch (System.Exception ex)
					{
						exception(ex.ToString());
					}
				}
			}
		}
		/// <summary>
		/// Enter commits the highlighted row as the related party by id and name; Up on the first
		/// row returns to the text box. With nothing selected, focus goes back to Textbox_first.
		/// </summary>
		private void  Listbox_user_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (Listbox_user.SelectedIndex != - 1)
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					_num = quick_num[Listbox_user.SelectedIndex].ToString();
					name = Listbox_user.SelectedItem.ToString();
					Textbox_second.Text = Listbox_user.SelectedItem.ToString();
					Listbox_user.Visible = false;
					Link_cash.Focus();
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Up && Listbox_user.SelectedItem == Listbox_user.Items[0])
				{
					Textbox_second.Focus();
					Textbox_second.SelectAll();
					return ;
				}
			}
			else
			{
				Textbox_first.Focus();
				Listbox_user.Visible = false;
			}
		}
		/// <summary>
		/// Hides the list unless focus went back to Textbox_second.
		/// </summary>
		private void  Listbox_user_Leave(System.Object sender, System.EventArgs e)
		{
			if (!Textbox_second.Focused)
			{
				Listbox_user.Visible = false;
			}
		}
		private void  Listview_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}
		/// <summary>
		/// Draws a white line over a dark line across the form just above the buttons, as an etched
		/// divider.
		/// </summary>
		private void  INPUTOTHER_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.White), 0, 249, Size.Width, 249);
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark), 0, 250, Size.Width, 250);
		}
		/// <summary>
		/// On OK the memo is stored and the form marked dirty; cancelling leaves the memo as it
		/// was.
		/// </summary>
		private void  Link_memo_Click(System.Object sender, System.EventArgs e)
		{
			this.inputmemo.Memo_Text = this.memo_text;
			if (this.inputmemo.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				this.memo_text = inputmemo.Memo_Text;
				form_exit = false;
			}
		}
		/// <summary>
		/// Drops the relation menu just below the link.
		/// </summary>
		private void  linkLabel1_Click(System.Object sender, System.EventArgs e)
		{
			this.Contextmenu_relation.Show(this.Link_relation, new Point(0, 12));
		}
		/// <summary>
		/// Entering the form always puts focus on the date.
		/// </summary>
		private void  INPUTOTHER_Enter(System.Object sender, System.EventArgs e)
		{
			this.dateTimePicker1.Focus();
		}
		/// <summary>
		/// Enter edits the selected line and '.' deletes it, the same as Ctrl+Enter and
		/// Ctrl+Delete.
		/// </summary>
		private void  Listview_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				menuItem2_Click_1(sender, e);
			}
			else if (e.KeyChar == '.')
			{
				menuItem3_Click_1(sender, e);
			}
		}
		/// <summary>
		/// Appends a timestamped entry to err.log in the program folder. The whole log is read as a
		/// DataSet, the row added, and the file written back. Every failure is swallowed, so the
		/// catch blocks that call it never throw again.
		/// </summary>
		private void  exception(System.String ee)
		{
			try
			{
				System.Data.DataSet dataset = new System.Data.DataSet();
				if (new System.IO.FileInfo(Application.StartupPath + "\\err.log").Exists)
				{
					dataset.ReadXml(Application.StartupPath + "\\err.log");
				}
				if (!dataset.Tables.Contains("log"))
				{
					dataset.Tables.Add("log");
				}
				if (!dataset.Tables["log"].Columns.Contains("list"))
				{
					dataset.Tables["log"].Columns.Add("list");
				}
				System.Data.DataRow dr = dataset.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				dataset.Tables["log"].Rows.Add(dr);
				dataset.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch
			{
			}
		}
		/// <summary>
		/// Maps the relation kind in field 0 of into to its saved code: "거래처" 2, "사원" 3, "신용카드" 4,
		/// "어음" 5, and anything else, "없음" included, 1.
		/// </summary>
		private string type_relation(string text)
		{
			if (text == "거래처")
				return "2";
			else if (text == "사원")
				return "3";
			else if (text == "신용카드")
				return "4";
			else if (text == "어음")
				return "5";
			else
				return "1";
		}
	}
}
