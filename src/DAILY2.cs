/*
 * Builds the daily summary report screen for the date chosen in dateTimePicker1. Each run queries
 * Dbconn3 for cumulative assets, the day's sales, collections, purchases and payments, other
 * income and spending, and account balances. It writes them as HTML into daily1.htm through the
 * shared writer sw, in the order header, property, business, etc, bank, and the bank step closes
 * the file and loads it into the embedded browser. The same figures go into six DataTables that
 * dataset_fill gathers in ds_daily for Print_daily. Settings come from probe.xml, and every caught
 * error is appended to err.log.
 */
namespace selvalin
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Resources;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using System.Xml;
	using AxSHDocVw;

	/// <summary>
	/// Every search rebuilds ds_daily and all six tables from scratch. The three memo text boxes
	/// keep their contents across searches, and each run and each print copies them into the etc
	/// table.
	/// </summary>
	public class DAILY2 : Form
	{
		private string type;
		private string id;
		private string group;
		/// <summary>
		/// Five sign-off names read from the probe.xml elements first, second, third, force and
		/// fifth, copied into s_position1 to s_position5 of the sign table. An element that is
		/// absent leaves its entry null.
		/// </summary>
		private string[] check;
		public string serial;
		/// <summary>
		/// Today's total collections and payments. business_suats1 sets them and etc_data adds
		/// other income and spending to them, so business_suats1 must run first. daily_run resets
		/// both to zero at the start.
		/// </summary>
		private long total_right = 0L;
		private long total_give = 0L;
		/// <summary>
		/// Decimal digits (u_num, p_num) and rounding modes (u_pro, p_pro) for unit and price
		/// values. They are read from probe.xml and used only by com, and stay 0 when their
		/// elements are missing or blank.
		/// </summary>
		private int u_num = 0;
		private int u_pro = 0;
		private int p_num = 0;
		private int p_pro = 0;
		/// <summary>
		/// When false, the cumulative sales and purchase cells are blank in the HTML and the
		/// business table gets "H" in every column.
		/// </summary>
		private bool business_sum_visible = true;
		/// <summary>
		/// Read from probe.xml. print_out shows a preview dialog when true and prints directly when
		/// false.
		/// </summary>
		private bool preview;
		/// <summary>
		/// Writer for daily1.htm. html_header opens it, each section method writes through it in
		/// turn, and bank_fill_run or an error path closes it.
		/// </summary>
		private Stream stream = null;
		private StreamWriter sw = null;
		private DataSet ds_daily;
		private DataTable dt_property;
		private DataTable dt_buisness;
		private DataTable dt_today;
		private DataTable dt_etc;
		private DataTable dt_sign;
		private DataTable dt_bank;
		/// <summary>
		/// Scratch row shared by every table-building method, so it only ever holds the row most
		/// recently created.
		/// </summary>
		private DataRow dr;
		private DBCONN Dbconn;
		/// <summary>
		/// Built over Dbconn's OleDb connection, and supplies every figure in the report.
		/// </summary>
		private DBCONN3 Dbconn3;
		private MAIN Main;
		private IContainer components;
		private Panel panel1;
		private AxWebBrowser Browser;
		private Label label49;
		private DateTimePicker dateTimePicker1;
		private Button Bottun_ok;
		private ImageList imageList2;
		private ImageList imageList1;
		private ToolBar Toolbar;
		private ToolBarButton toolBarButton10;
		private ToolBarButton toolBarButton11;
		private ToolBarButton toolBarButton12;
		private Panel panel3;
		private Panel panel4;
		private Label label43;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TextBox Text_memo1;
		private TabPage tabPage2;
		private TextBox Text_memo2;
		private TabPage tabPage3;
		private TextBox Text_memo3;
		private Label label12;
		private Panel Panel_wait;
		/// <summary>
		/// Win32 SendMessage, used only by dateTimePicker1_KeyUp to send a message to the date
		/// picker's window.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// id and type are passed with group to Dbconn.can_open for the permission check. mainform
		/// receives navigation requests and the running flag.
		/// </summary>
		public DAILY2(string type, MAIN mainform, string id, DBCONN Dbconn)
		{
			this.InitializeComponent();
			this.style(this);
			this.Dbconn = Dbconn;
			this.Dbconn3 = new DBCONN3(this.Dbconn.Oledbconn);
			this.type = type;
			this.id = id;
			this.Main = mainform;
			this.group = "종합현황";
			this.icon_set("009");
			this.ds_daily = new DataSet();
			this.ds_daily.Clear();
			this.dateTimePicker1.Focus();
			// dataset_run must come first. It reads probe.xml (business_sum_visible, preview, the
			// five sign names) and creates the tables, including the single dt_today row that
			// daily_run fills at index 0. dataset_fill must come last because dt_bank is filled
			// with the query result inside bank_fill_run.
			this.dataset_run();
			this.daily_run();
			this.dataset_fill();
		}

		/// <summary>
		/// Recurses through the whole control tree and gives every Button FlatStyle.System, except
		/// the ones with the listed names. It runs after InitializeComponent so all controls
		/// already exist.
		/// </summary>
		private void style(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button && ((Button)control).Name != "Button_search_office" && ((Button)control).Name != "Button_search_user" && ((Button)control).Name != "Button_fix" && ((Button)control).Name != "Button_del" && ((Button)control).Name != "Button_Input" && ((Button)control).Name != "button2" && ((Button)control).Name != "button3" && ((Button)control).Name != "button1")
				{
					((Button)control).FlatStyle = FlatStyle.System;
				}
				this.style(control);
			}
		}

		public bool can_open()
		{
			try
			{
				// A true result from Dbconn.can_open means access is refused. If the check throws,
				// the error is logged and the method returns false.
				if (this.Dbconn.can_open(this.id, this.group, this.type))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
				return false;
			}
			// Reached only when the permission check returned false without throwing.
			return true;
		}

		/// <summary>
		/// Loads the embedded resource "icons.&lt;icon&gt;.ico" relative to the form type's
		/// namespace. If loading fails, the error is logged and the form keeps its default icon.
		/// </summary>
		private void icon_set(string icon)
		{
			try
			{
				base.Icon = new Icon(base.GetType(), "icons." + icon + ".ico");
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns the two image lists, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the toolbar, the date search strip (panel3), the browser filling panel1, the
		/// memo tabs in panel4 at the bottom, and the hidden Panel_wait overlay. Controls docked
		/// later in Controls.Add order are placed first, so the toolbar ends up topmost.
		/// Panel_wait, added first, sits in front of the others. KeyPreview lets DAILY2_KeyUp see
		/// keys typed into child controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(DAILY2));
			this.panel1 = new Panel();
			this.Browser = new AxWebBrowser();
			this.label49 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.Bottun_ok = new System.Windows.Forms.Button();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.panel3 = new Panel();
			this.panel4 = new Panel();
			this.label43 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.Text_memo1 = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.Text_memo2 = new System.Windows.Forms.TextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.Text_memo3 = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Browser)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			base.SuspendLayout();
			this.panel1.BackColor = SystemColors.Window;
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.Browser);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(962, 578);
			this.panel1.TabIndex = 0;

			// Browser
			this.Browser.ContainingControl = this;
			this.Browser.Dock = DockStyle.Fill;
			this.Browser.Enabled = true;
			this.Browser.Location = new Point(0, 0);
			this.Browser.OcxState = ((AxHost.State)(resources.GetObject("Browser.OcxState")));
			this.Browser.Size = new Size(958, 574);
			this.Browser.TabIndex = 147;
			this.label49.Location = new Point(16, 12);
			this.label49.Name = "label49";
			this.label49.Size = new Size(100, 16);
			this.label49.TabIndex = 0;
			this.label49.Text = "검색기간:";
			this.label49.TextAlign = ContentAlignment.MiddleRight;
			this.dateTimePicker1.Location = new Point(120, 8);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new Size(120, 21);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.KeyUp += new KeyEventHandler(this.dateTimePicker1_KeyUp);
			this.Bottun_ok.BackColor = SystemColors.Control;
			this.Bottun_ok.Location = new Point(252, 8);
			this.Bottun_ok.Name = "Bottun_ok";
			this.Bottun_ok.TabIndex = 1;
			this.Bottun_ok.Text = "검 색(&F)";
			this.Bottun_ok.Click += new EventHandler(this.Bottun_ok_Click);
			this.imageList2.ImageSize = new Size(16, 16);
			this.imageList2.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = Color.Magenta;
			this.imageList1.ImageSize = new Size(78, 24);
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Magenta;
			this.Toolbar.Appearance = ToolBarAppearance.Flat;
			this.Toolbar.AutoSize = false;
			this.Toolbar.Buttons.AddRange(new ToolBarButton[]
			{
				this.toolBarButton10,
				this.toolBarButton11,
				this.toolBarButton12
			});
			this.Toolbar.ButtonSize = new Size(78, 24);
			this.Toolbar.DropDownArrows = true;
			this.Toolbar.ImageList = this.imageList1;
			this.Toolbar.Location = new Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.ShowToolTips = true;
			this.Toolbar.Size = new Size(962, 32);
			this.Toolbar.TabIndex = 139;
			this.Toolbar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			this.toolBarButton10.Style = ToolBarButtonStyle.Separator;
			this.toolBarButton11.ImageIndex = 3;
			this.toolBarButton11.ToolTipText = "인쇄";
			this.toolBarButton12.ImageIndex = 4;
			this.toolBarButton12.ToolTipText = "검색";
			this.panel3.Controls.Add(this.label49);
			this.panel3.Controls.Add(this.dateTimePicker1);
			this.panel3.Controls.Add(this.Bottun_ok);
			this.panel3.Dock = DockStyle.Top;
			this.panel3.Location = new Point(0, 32);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(962, 32);
			this.panel3.TabIndex = 140;
			this.panel3.Paint += new PaintEventHandler(this.panel3_Paint);
			this.panel4.BackColor = SystemColors.Control;
			this.panel4.Controls.Add(this.label43);
			this.panel4.Controls.Add(this.tabControl1);
			this.panel4.Controls.Add(this.label12);
			this.panel4.Dock = DockStyle.Bottom;
			this.panel4.Location = new Point(0, 642);
			this.panel4.Name = "panel4";
			this.panel4.Size = new Size(962, 136);
			this.panel4.TabIndex = 146;
			this.label43.Font = new Font("굴림", 5f);
			this.label43.Location = new Point(24, 10);
			this.label43.Name = "label43";
			this.label43.Size = new Size(8, 6);
			this.label43.TabIndex = 156;
			this.label43.Text = "■";
			this.tabControl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new Point(12, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(944, 104);
			this.tabControl1.TabIndex = 144;
			this.tabPage1.Controls.Add(this.Text_memo1);
			this.tabPage1.Location = new Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new Size(936, 79);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "메모1";
			this.Text_memo1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.Text_memo1.Location = new Point(8, 8);
			this.Text_memo1.Multiline = true;
			this.Text_memo1.Name = "Text_memo1";
			this.Text_memo1.Size = new Size(920, 64);
			this.Text_memo1.TabIndex = 0;
			this.Text_memo1.Text = "";
			this.tabPage2.Controls.Add(this.Text_memo2);
			this.tabPage2.Location = new Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new Size(936, 79);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "메모2";
			this.tabPage2.Visible = false;
			this.Text_memo2.Location = new Point(8, 7);
			this.Text_memo2.Multiline = true;
			this.Text_memo2.Name = "Text_memo2";
			this.Text_memo2.Size = new Size(920, 64);
			this.Text_memo2.TabIndex = 1;
			this.Text_memo2.Text = "";
			this.tabPage3.Controls.Add(this.Text_memo3);
			this.tabPage3.Location = new Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new Size(936, 79);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "메모3";
			this.tabPage3.Visible = false;
			this.Text_memo3.Location = new Point(8, 8);
			this.Text_memo3.Multiline = true;
			this.Text_memo3.Name = "Text_memo3";
			this.Text_memo3.Size = new Size(920, 64);
			this.Text_memo3.TabIndex = 0;
			this.Text_memo3.Text = "";
			this.label12.Location = new Point(36, 8);
			this.label12.Name = "label12";
			this.label12.Size = new Size(264, 24);
			this.label12.TabIndex = 145;
			this.label12.Text = "일계표에 함께출력할 메모사항을 입력하세요.";
			this.Panel_wait.BackColor = Color.White;
			this.Panel_wait.BorderStyle = BorderStyle.FixedSingle;
			this.Panel_wait.Location = new Point(424, 104);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new Size(256, 52);
			this.Panel_wait.TabIndex = 194;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new PaintEventHandler(this.Panel_wait_Paint);
			this.AutoScaleBaseSize = new Size(6, 14);
			this.AutoScroll = true;
			this.BackColor = SystemColors.Control;
			base.ClientSize = new Size(962, 778);
			base.Controls.Add(this.Panel_wait);
			base.Controls.Add(this.panel1);
			base.Controls.Add(this.panel4);
			base.Controls.Add(this.panel3);
			base.Controls.Add(this.Toolbar);
			base.KeyPreview = true;
			base.Name = "DAILY2";
			this.Text = "DAILY2";
			base.Closing += new CancelEventHandler(this.DAILY2_Closing);
			base.KeyUp += new KeyEventHandler(this.DAILY2_KeyUp);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Browser)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Creates or overwrites daily1.htm in the startup folder and writes the page head. Text is
		/// encoded with the system's ANSI code page while the meta tag declares euc-kr. The body
		/// handlers block the context menu, text selection, dragging and key input in the browser.
		/// </summary>
		private void html_header()
		{
			this.stream = File.Create(Application.StartupPath + "\\daily1.htm");
			this.sw = new StreamWriter(this.stream, Encoding.Default);
			this.sw.WriteLine("<html>");
			this.sw.WriteLine("<head>");
			this.sw.WriteLine("<title>Untitled Document</title>");
			this.sw.WriteLine("<meta http-equiv='Content-Type' content='text/html; charset=euc-kr'>");
			this.sw.WriteLine("<style>");
			this.sw.WriteLine("<!--");
			this.sw.WriteLine("body,td { font-size: 9pt; font-family: 굴림;border-width:0.8pt;border-style:solid; }");
			this.sw.WriteLine("table,tr  { font-size: 9pt; font-family: 굴림;border-collapse:collapse }");
			this.sw.WriteLine("-->");
			this.sw.WriteLine("</style>");
			this.sw.WriteLine("</head>");
			this.sw.WriteLine("<body oncontextmenu='return false' onselectstart='return false' ondragstart='return false' onkeydown='return false'>");
		}

		/// <summary>
		/// Runs the report sections in the order the HTML needs. property_status and
		/// business_suats1 have no catch of their own, so a database error there lands here: the
		/// writer is closed, later sections are skipped, and the browser is not navigated again, so
		/// it keeps its previous page.
		/// </summary>
		private void daily_run()
		{
			try
			{
				this.total_right = 0L;
				this.total_give = 0L;
				this.html_header();
				this.property_status();
				this.business_suats1();
				this.etc_data();
				this.bank_fill_run();
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
				if (this.sw != null) this.sw.Close();
			}
		}

		/// <summary>
		/// Writes the account balance table, closes the HTML document and shows it in the browser.
		/// Cell values are written as the query returns them, and only the totals row is formatted.
		/// </summary>
		private void bank_fill_run()
		{
			double depositTotal = 0.0;
			double withdrawalTotal = 0.0;
			double balanceTotal = 0.0;
			try
			{
				this.dt_bank = new DataTable("bank");
				try
				{
					// Only the first ten characters of the short date are passed. If the substring
					// or the query throws, the error is logged and dt_bank stays the empty "bank"
					// table, so the loop is skipped and all three totals print as 0.
					this.dt_bank = this.Dbconn3.Db_dailydetail_bank(this.dateTimePicker1.Value.ToShortDateString().Substring(0, 10));
				}
				catch (Exception ex)
				{
					this.exception(ex.ToString());
				}
				double zero = 0.0;
				balanceTotal = zero;
				withdrawalTotal = zero;
				depositTotal = zero;
				this.sw.WriteLine("<br><br><hr>[계좌별잔고현황]</hr>");
				this.sw.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
				this.sw.WriteLine("<tr bgcolor='#F5F5F5'>");
				this.sw.WriteLine("<td width=40% align='center'>계좌명</td>");
				this.sw.WriteLine("<td width=20% align='center'>입금액</td>");
				this.sw.WriteLine("<td width=20% align='center'>출금액</td>");
				this.sw.WriteLine("<td width=20% align='center'>잔액</td>");
				this.sw.WriteLine("</tr>");
				// Columns are read by position: 0 is the account name, 1 deposits, 2 withdrawals,
				// 3 balance.
				if (this.dt_bank.Rows.Count != 0)
				{
					for (int i = 0; i < this.dt_bank.Rows.Count; i++)
					{
						this.sw.WriteLine("<tr>");
						this.sw.WriteLine("<td width=40% align='left'>" + this.dt_bank.Rows[i][0].ToString() + "</td>");
						this.sw.WriteLine("<td width=20% align='right'>" + this.dt_bank.Rows[i][1].ToString() + "</td>");
						this.sw.WriteLine("<td width=20% align='right'>" + this.dt_bank.Rows[i][2].ToString() + "</td>");
						this.sw.WriteLine("<td width=20% align='right'>" + this.dt_bank.Rows[i][3].ToString() + "</td>");
						if (this.dt_bank.Rows[i][1].ToString() != "")
						{
							depositTotal += Convert.ToDouble(this.dt_bank.Rows[i][1].ToString());
						}
						if (this.dt_bank.Rows[i][2].ToString() != "")
						{
							withdrawalTotal += Convert.ToDouble(this.dt_bank.Rows[i][2].ToString());
						}
						if (this.dt_bank.Rows[i][3].ToString() != "")
						{
							balanceTotal += Convert.ToDouble(this.dt_bank.Rows[i][3].ToString());
						}
					}
				}
				this.sw.WriteLine("<tr bgcolor='#F5F5F5'>");
				this.sw.WriteLine("<td width=40% align='center'>합계</td>");
				// com_clong rounds each total to a whole number and groups the digits, so
				// 1234567.6 prints as 1,234,568.
				this.sw.WriteLine("<td width=20% align='right'>" + this.com_clong(depositTotal.ToString(), true) + "</td>");
				this.sw.WriteLine("<td width=20% align='right'>" + this.com_clong(withdrawalTotal.ToString(), true) + "</td>");
				this.sw.WriteLine("<td width=20% align='right'>" + this.com_clong(balanceTotal.ToString(), true) + "</td>");
				this.sw.WriteLine("</tr>");
				this.sw.WriteLine("</table>");
				this.sw.WriteLine("</body>");
				this.sw.WriteLine("</html>");
				// The file is closed before Navigate so the browser reads a complete document.
				this.sw.Close();
				object flags = 0;
				object empty = "";
				// Flags 0 and empty target frame, post data and headers load the file as a plain
				// local navigation.
				this.Browser.Navigate(Application.StartupPath + "\\daily1.htm", ref flags, ref empty, ref empty, ref empty);
			}
			catch (Exception ex2)
			{
				this.exception(ex2.ToString());
				if (this.sw != null) this.sw.Close();
			}
		}

		/// <summary>
		/// Fetches today's sales, collections, purchases, payments and estimate/order figures,
		/// stores them formatted in the single dt_today row, and writes the five-column "today"
		/// HTML table.
		/// </summary>
		private void business_suats1()
		{
			string[] sellStatus = new string[]
			{
				"0",
				"0",
				"0",
				"0",
				"0"
			};
			// Each placeholder array is replaced by the query's result. The indexing below needs
			// at least five entries for sales and four for the others.
			sellStatus = this.Dbconn3.Db_sell_status(this.dateTimePicker1.Value.ToShortDateString());
			string[] rightStatus = new string[]
			{
				"0",
				"0",
				"0",
				"0"
			};
			rightStatus = this.Dbconn3.Db_right_status(this.dateTimePicker1.Value.ToShortDateString());
			string[] buyStatus = new string[]
			{
				"0",
				"0",
				"0",
				"0"
			};
			buyStatus = this.Dbconn3.Db_buy_status(this.dateTimePicker1.Value.ToShortDateString());
			string[] giveStatus = new string[]
			{
				"0",
				"0",
				"0",
				"0"
			};
			giveStatus = this.Dbconn3.Db_give_status(this.dateTimePicker1.Value.ToShortDateString());
			string[] estimateOrders = new string[]
			{
				"0",
				"0",
				"0",
				"0"
			};
			estimateOrders = this.Dbconn3.db_estimate_orders_data(this.dateTimePicker1.Value.ToShortDateString());
			// Writes into row 0 that dataset_run created, so dataset_run must have run since the
			// last reset of dt_today.
			this.dt_today.Rows[0]["t_salecount"] = this.com_clong(sellStatus[0], true);
			this.dt_today.Rows[0]["t_saleprice"] = this.com_clong(sellStatus[1], true);
			// sellStatus[3] is the unpaid balance and sellStatus[2] the collected amount. The column names
			// follow that mapping, not the array order.
			this.dt_today.Rows[0]["t_salenright"] = this.com_clong(sellStatus[3], true);
			this.dt_today.Rows[0]["t_saleright"] = this.com_clong(sellStatus[2], true);
			this.dt_today.Rows[0]["t_salemerit"] = this.com_clong(sellStatus[4], true);
			// Total collections are the four payment methods plus the amount collected on the
			// sales themselves (sellStatus[2]). Example: cash 100, bank 200, card 0, bill 50 and 30
			// collected at sale give 380. etc_data reuses this value.
			this.total_right = Dbconn.ConvertInt64(rightStatus[0]) + Dbconn.ConvertInt64(rightStatus[1]) + Dbconn.ConvertInt64(rightStatus[2]) + Dbconn.ConvertInt64(rightStatus[3]) + Dbconn.ConvertInt64(sellStatus[2]);
			this.dt_today.Rows[0]["t_righcash"] = this.com_clong(rightStatus[0], true);
			this.dt_today.Rows[0]["t_righbank"] = this.com_clong(rightStatus[1], true);
			this.dt_today.Rows[0]["t_rigcard"] = this.com_clong(rightStatus[2], true);
			this.dt_today.Rows[0]["t_righbill"] = this.com_clong(rightStatus[3], true);
			this.dt_today.Rows[0]["t_righresult"] = this.com_clong(this.total_right.ToString(), true);
			this.dt_today.Rows[0]["t_buycount"] = this.com_clong(buyStatus[0], true);
			this.dt_today.Rows[0]["t_buyprice"] = this.com_clong(buyStatus[1], true);
			this.dt_today.Rows[0]["t_buyngive"] = this.com_clong(buyStatus[2], true);
			this.dt_today.Rows[0]["t_buygive"] = this.com_clong(buyStatus[3], true);
			// Same pattern as total_right: the four payment methods plus the amount paid on
			// purchases (buyStatus[3]).
			this.total_give = Dbconn.ConvertInt64(giveStatus[0]) + Dbconn.ConvertInt64(giveStatus[1]) + Dbconn.ConvertInt64(giveStatus[2]) + Dbconn.ConvertInt64(giveStatus[3]) + Dbconn.ConvertInt64(buyStatus[3]);
			this.dt_today.Rows[0]["t_givecash"] = this.com_clong(giveStatus[0], true);
			this.dt_today.Rows[0]["t_givebank"] = this.com_clong(giveStatus[1], true);
			this.dt_today.Rows[0]["t_givecard"] = this.com_clong(giveStatus[2], true);
			this.dt_today.Rows[0]["t_givebill"] = this.com_clong(giveStatus[3], true);
			this.dt_today.Rows[0]["t_giveresult"] = this.com_clong(this.total_give.ToString(), true);
			this.dt_today.Rows[0]["t_esticount"] = this.com_clong(estimateOrders[0], true);
			this.dt_today.Rows[0]["t_estiprice"] = this.com_clong(estimateOrders[1], true);
			this.dt_today.Rows[0]["t_ordercount"] = this.com_clong(estimateOrders[2], true);
			this.dt_today.Rows[0]["t_orderprice"] = this.com_clong(estimateOrders[3], true);
			// The table is laid out column by column: each pair of cells is a label and its value,
			// and each row takes one figure from each of the five groups.
			this.sw.WriteLine("<br><br><hr>[금일영업현황]</hr>");
			this.sw.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
			this.sw.WriteLine("<tr align=center valign=middle bgcolor='#EFEBDE'>");
			this.sw.WriteLine("<td height=22 colspan=2 width=20%>매출</th>");
			this.sw.WriteLine("<td height=22 colspan=2 width=20%>수금</th>");
			this.sw.WriteLine("<td height=22 colspan=2 width=20%>매입</th>");
			this.sw.WriteLine("<td height=22 colspan=2 width=20%>지급</th>");
			this.sw.WriteLine("<td height=22 colspan=2 width=20%>견적및발주</th>");
			this.sw.WriteLine("<tr align=center valign=middle height=22>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>매출업체수</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(sellStatus[0], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>현금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(rightStatus[0], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>매입업체수</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(buyStatus[0], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>현금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(giveStatus[0], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>견적건수</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(estimateOrders[0], true) + "</td>");
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("<tr align=center valign=middle height=22>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>매출액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(sellStatus[1], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>은행</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(rightStatus[1], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>매입액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(buyStatus[1], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>은행</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(giveStatus[1], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>견적금액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(estimateOrders[1], true) + "</td>");
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("<tr align=center valign=middle height=22>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>미수금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(sellStatus[3], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>카드</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(rightStatus[2], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>미지급금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(buyStatus[2], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>카드</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(giveStatus[2], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>발주건수</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(estimateOrders[2], true) + "</td>");
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("<tr align=center valign=middle height=22>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>수금액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(sellStatus[2], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>어음</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(rightStatus[3], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>지급액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(buyStatus[3], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>어음</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(giveStatus[3], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>발주금액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(estimateOrders[3], true) + "</td>");
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("<tr align=center valign=middle height=22>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>매출이익</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(sellStatus[4], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>총수금액</td>");
			// Recomputes the same sum as total_right, and the total-payments cell below recomputes
			// total_give.
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong((Dbconn.ConvertInt64(rightStatus[0]) + Dbconn.ConvertInt64(rightStatus[1]) + Dbconn.ConvertInt64(rightStatus[2]) + Dbconn.ConvertInt64(rightStatus[3]) + Dbconn.ConvertInt64(sellStatus[2])).ToString(), true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'> </td>");
			this.sw.WriteLine("<td width=10% align='right'></td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>총지급액</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong((Dbconn.ConvertInt64(giveStatus[0]) + Dbconn.ConvertInt64(giveStatus[1]) + Dbconn.ConvertInt64(giveStatus[2]) + Dbconn.ConvertInt64(giveStatus[3]) + Dbconn.ConvertInt64(buyStatus[3])).ToString(), true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'> </td>");
			this.sw.WriteLine("<td width=10% align='right'></td>");
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("</table>");
		}

		/// <summary>
		/// Writes the cumulative assets and business activity table, then adds one row each to
		/// dt_property and dt_buisness. It has no catch of its own, so errors go to daily_run.
		/// </summary>
		private void property_status()
		{
			string[] propertyStatus = new string[]
			{
				"0",
				"0",
				"0",
				"0",
				"0",
				"0"
			};
			// Positions used below: 0 cash, 1 bank, 2 payables, 3 receivables, 4 other bonds, 5
			// other debts. For saleAction: 0 total sales, 1 total purchases, 2 collected, 3 paid.
			propertyStatus = this.Dbconn3.Db_property_status(this.dateTimePicker1.Value.ToShortDateString());
			string[] saleAction = new string[]
			{
				"0",
				"0",
				"0",
				"0"
			};
			saleAction = this.Dbconn3.Db_sale_action(this.dateTimePicker1.Value.ToShortDateString());
			this.sw.WriteLine("<hr>[누적영업현황]</hr>");
			this.sw.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
			this.sw.WriteLine("<tr align=center valign=middle bgcolor='#EFEBDE'>");
			this.sw.WriteLine("<td height=22 colspan=6 width=60%>자산현황(누적)</th>");
			this.sw.WriteLine("<td colspan=4 width=40%>영업활동현황(누적)</th>");
			this.sw.WriteLine("<tr align=center valign=middle>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>현금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(propertyStatus[0], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>미수금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(propertyStatus[3], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>기타채권</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(propertyStatus[4], true) + "</td>");
			// Both rows keep ten cells whatever this flag is, so the table columns stay aligned
			// when the figures are hidden.
			if (this.business_sum_visible)
			{
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>총매출액</td>");
				this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(saleAction[0], true) + "</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>수금액</td>");
				this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(saleAction[2], true) + "</td>");
			}
			else
			{
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
				this.sw.WriteLine("<td width=10% align='right'>&nbsp;</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
				this.sw.WriteLine("<td width=10% align='right'>&nbsp;</td>");
			}
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("<tr align=center valign=middle>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>은행</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(propertyStatus[1], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>미지급금</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(propertyStatus[2], true) + "</td>");
			this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>기타채무</td>");
			this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(propertyStatus[5], true) + "</td>");
			if (this.business_sum_visible)
			{
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>총매입액</td>");
				this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(saleAction[1], true) + "</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>지급액</td>");
				this.sw.WriteLine("<td width=10% align='right'>" + this.com_clong(saleAction[3], true) + "</td>");
			}
			else
			{
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
				this.sw.WriteLine("<td width=10% align='right'>&nbsp;</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=10% align='center'>&nbsp;</td>");
				this.sw.WriteLine("<td width=10% align='right'>&nbsp;</td>");
			}
			this.sw.WriteLine("</tr>");
			this.sw.WriteLine("</table>");
			this.dr = this.dt_property.NewRow();
			this.dr["td_cash"] = this.com_clong(propertyStatus[0], true);
			this.dr["td_bank"] = this.com_clong(propertyStatus[1], true);
			// Cash plus bank: cash 100 and bank 200 give 300.
			this.dr["td_cbresult"] = this.com_clong((Dbconn.ConvertInt64(propertyStatus[0]) + Dbconn.ConvertInt64(propertyStatus[1])).ToString(), true);
			this.dr["td_nright"] = this.com_clong(propertyStatus[3], true);
			this.dr["td_ngive"] = this.com_clong(propertyStatus[2], true);
			// Receivables minus payables, so receivable 500 and payable 300 give 200, as td_bdresult
			// below gives bond minus debt.
			this.dr["td_nresult"] = this.com_clong((Dbconn.ConvertInt64(propertyStatus[3]) - Dbconn.ConvertInt64(propertyStatus[2])).ToString(), true);
			this.dr["td_bond"] = this.com_clong(propertyStatus[4], true);
			this.dr["td_debt"] = this.com_clong(propertyStatus[5], true);
			this.dr["td_bdresult"] = this.com_clong((Dbconn.ConvertInt64(propertyStatus[4]) - Dbconn.ConvertInt64(propertyStatus[5])).ToString(), true);
			this.dt_property.Rows.Add(this.dr);
			// dt_buisness gets a row in both branches, so later code can rely on exactly one row
			// per run.
			this.dr = this.dt_buisness.NewRow();
			if (this.business_sum_visible)
			{
				this.dr["b_stotal"] = this.com_clong(saleAction[0], true);
				this.dr["b_btotal"] = this.com_clong(saleAction[1], true);
				this.dr["b_sbresult"] = this.com_clong((Dbconn.ConvertInt64(saleAction[0]) - Dbconn.ConvertInt64(saleAction[1])).ToString(), true);
				this.dr["b_right"] = this.com_clong(saleAction[2], true);
				this.dr["b_give"] = this.com_clong(saleAction[3], true);
				this.dr["b_rgresult"] = this.com_clong((Dbconn.ConvertInt64(saleAction[2]) - Dbconn.ConvertInt64(saleAction[3])).ToString(), true);
			}
			else
			{
				// "H" is stored in place of every figure. The HTML shows the same case as blank
				// cells.
				this.dr["b_stotal"] = "H";
				this.dr["b_btotal"] = "H";
				this.dr["b_sbresult"] = "H";
				this.dr["b_right"] = "H";
				this.dr["b_give"] = "H";
				this.dr["b_rgresult"] = "H";
			}
			this.dt_buisness.Rows.Add(this.dr);
		}

		/// <summary>
		/// Fetches other income, other spending, stock value and the count of new accounts, builds
		/// the etc row and writes the "other" HTML table. Its own catch logs a failure and skips
		/// only this section, so the bank section still runs.
		/// </summary>
		private void etc_data()
		{
			try
			{
				string[] inoutStatus = new string[]
				{
					"0",
					"0"
				};
				string[] etcData = new string[]
				{
					"0",
					"0"
				};
				inoutStatus = this.Dbconn3.Db_etc_inout_status(this.dateTimePicker1.Value.ToShortDateString());
				etcData = this.Dbconn3.Db_etc_data(this.dateTimePicker1.Value.ToShortDateString());
				this.dr = this.dt_etc.NewRow();
				this.dr["et_in"] = this.com_clong(inoutStatus[0], true);
				// Total income is today's collections plus other income: total_right 380 and other
				// income 20 give 400. Total spending is built the same way from total_give.
				this.dr["et_intotal"] = this.com_clong((this.total_right + Dbconn.ConvertInt64(inoutStatus[0])).ToString(), true);
				this.dr["et_out"] = this.com_clong(inoutStatus[1], true);
				this.dr["et_outtotal"] = this.com_clong((this.total_give + Dbconn.ConvertInt64(inoutStatus[1])).ToString(), true);
				this.dr["et_remain"] = this.com_clong(etcData[0], true);
				this.dr["et_new"] = this.com_clong(etcData[1], true);
				// Memo text is captured as it is at search time. print_out overwrites these three
				// columns again just before printing.
				this.dr["et_memo1"] = this.Text_memo1.Text.Trim();
				this.dr["et_memo2"] = this.Text_memo2.Text.Trim();
				this.dr["et_memo3"] = this.Text_memo3.Text.Trim();
				this.dt_etc.Rows.Add(this.dr);
				this.sw.WriteLine("<br><br><hr>[기타]</hr>");
				this.sw.WriteLine("<table width='100%' bordercolor='black' cellspacing='0' cellpadding='2'>");
				this.sw.WriteLine("<tr align=center valign=middle height=22>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=20% align='center'>기타입금액</td>");
				this.sw.WriteLine("<td width=13% align='right'>" + this.com_clong(inoutStatus[0], true) + "</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=20% align='center'>기타출금액</td>");
				this.sw.WriteLine("<td width=13% align='right'>" + this.com_clong(inoutStatus[1], true) + "</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=20% align='center'>현재고금액</td>");
				this.sw.WriteLine("<td width=13% align='right'>" + this.com_clong(etcData[0], true) + "</td>");
				this.sw.WriteLine("</tr>");
				this.sw.WriteLine("<tr align=center valign=middle height=22>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=20% align='center'>총입금액</td>");
				this.sw.WriteLine("<td width=13% align='right'>" + this.com_clong((this.total_right + Dbconn.ConvertInt64(inoutStatus[0])).ToString(), true) + "</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=20% align='center'>총출금액</td>");
				this.sw.WriteLine("<td width=13% align='right'>" + this.com_clong((this.total_give + Dbconn.ConvertInt64(inoutStatus[1])).ToString(), true) + "</td>");
				this.sw.WriteLine("<td bgcolor='#F7F7F7' width=20% align='center'>신규거래처수</td>");
				this.sw.WriteLine("<td width=13% align='right'>" + this.com_clong(etcData[1], true) + "</td>");
				this.sw.WriteLine("</tr>");
				this.sw.WriteLine("</table>");
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
			}
		}

		/// <summary>
		/// Creates a fresh DataSet and all six tables with their columns, reads probe.xml, and adds
		/// the date and sign-off row. If probe.xml cannot be read, the exception is logged here and
		/// the sign row is not added, while the other tables already exist.
		/// </summary>
		private void dataset_run()
		{
			try
			{
				this.ds_daily = new DataSet();
				this.ds_daily.Clear();
				this.dt_bank = new DataTable("bank");
				this.dt_property = new DataTable("property");
				this.dt_property.Clear();
				this.dt_property.Columns.Add("td_cash");
				this.dt_property.Columns.Add("td_bank");
				this.dt_property.Columns.Add("td_cbresult");
				this.dt_property.Columns.Add("td_nright");
				this.dt_property.Columns.Add("td_ngive");
				this.dt_property.Columns.Add("td_nresult");
				this.dt_property.Columns.Add("td_bond");
				this.dt_property.Columns.Add("td_debt");
				this.dt_property.Columns.Add("td_bdresult");
				this.dt_buisness = new DataTable("buisness");
				this.dt_buisness.Clear();
				this.dt_buisness.Columns.Add("b_stotal");
				this.dt_buisness.Columns.Add("b_btotal");
				this.dt_buisness.Columns.Add("b_sbresult");
				this.dt_buisness.Columns.Add("b_right");
				this.dt_buisness.Columns.Add("b_give");
				this.dt_buisness.Columns.Add("b_rgresult");
				this.dt_today = new DataTable("today");
				this.dt_today.Clear();
				this.dt_today.Columns.Add("t_salecount");
				this.dt_today.Columns.Add("t_saleprice");
				this.dt_today.Columns.Add("t_salenright");
				this.dt_today.Columns.Add("t_saleright");
				this.dt_today.Columns.Add("t_salemerit");
				this.dt_today.Columns.Add("t_righcash");
				this.dt_today.Columns.Add("t_righbank");
				this.dt_today.Columns.Add("t_rigcard");
				this.dt_today.Columns.Add("t_righbill");
				this.dt_today.Columns.Add("t_righresult");
				this.dt_today.Columns.Add("t_buycount");
				this.dt_today.Columns.Add("t_buyprice");
				this.dt_today.Columns.Add("t_buyngive");
				this.dt_today.Columns.Add("t_buygive");
				this.dt_today.Columns.Add("t_givecash");
				this.dt_today.Columns.Add("t_givebank");
				this.dt_today.Columns.Add("t_givecard");
				this.dt_today.Columns.Add("t_givebill");
				this.dt_today.Columns.Add("t_giveresult");
				this.dt_today.Columns.Add("t_esticount");
				this.dt_today.Columns.Add("t_estiprice");
				this.dt_today.Columns.Add("t_ordercount");
				this.dt_today.Columns.Add("t_orderprice");
				// dt_today gets its only row here, with blanks, because business_suats1 fills it
				// by index rather than adding a row.
				this.dr = this.dt_today.NewRow();
				this.dr["t_salecount"] = "";
				this.dr["t_saleprice"] = "";
				this.dr["t_salenright"] = "";
				this.dr["t_saleright"] = "";
				this.dr["t_salemerit"] = "";
				this.dr["t_righcash"] = "";
				this.dr["t_righbank"] = "";
				this.dr["t_rigcard"] = "";
				this.dr["t_righbill"] = "";
				this.dr["t_righresult"] = "";
				this.dr["t_buycount"] = "";
				this.dr["t_buyprice"] = "";
				this.dr["t_buyngive"] = "";
				this.dr["t_buygive"] = "";
				this.dr["t_givecash"] = "";
				this.dr["t_givebank"] = "";
				this.dr["t_givecard"] = "";
				this.dr["t_givebill"] = "";
				this.dr["t_giveresult"] = "";
				this.dr["t_esticount"] = "";
				this.dr["t_estiprice"] = "";
				this.dr["t_ordercount"] = "";
				this.dr["t_orderprice"] = "";
				this.dt_today.Rows.Add(this.dr);
				this.dt_etc = new DataTable("etc");
				this.dt_etc.Clear();
				this.dt_etc.Columns.Add("et_in");
				this.dt_etc.Columns.Add("et_intotal");
				this.dt_etc.Columns.Add("et_out");
				this.dt_etc.Columns.Add("et_outtotal");
				this.dt_etc.Columns.Add("et_remain");
				this.dt_etc.Columns.Add("et_new");
				this.dt_etc.Columns.Add("et_memo1");
				this.dt_etc.Columns.Add("et_memo2");
				this.dt_etc.Columns.Add("et_memo3");
				this.dt_sign = new DataTable("sign");
				this.dt_sign.Clear();
				this.dt_sign.Columns.Add("s_date");
				this.dt_sign.Columns.Add("s_position1");
				this.dt_sign.Columns.Add("s_position2");
				this.dt_sign.Columns.Add("s_position3");
				this.dt_sign.Columns.Add("s_position4");
				this.dt_sign.Columns.Add("s_position5");
				// Must run before the sign row is built, because it fills check. It also sets the
				// flags that daily_run reads next.
				this.xml_load();
				string weekday = "";
				// DayOfWeek.ToString returns the enum member name whatever the culture, so the
				// English names always match one case.
				switch (this.dateTimePicker1.Value.DayOfWeek.ToString())
				{
					case "Monday":
						weekday = "월요일";
						break;
					case "Tuesday":
						weekday = "화요일";
						break;
					case "Wednesday":
						weekday = "수요일";
						break;
					case "Thursday":
						weekday = "목요일";
						break;
					case "Friday":
						weekday = "금요일";
						break;
					case "Saturday":
						weekday = "토요일";
						break;
					case "Sunday":
						weekday = "일요일";
						break;
				}
				this.dr = this.dt_sign.NewRow();
				// Builds the Korean heading from year, month and day, with two spaces before the
				// weekday name.
				this.dr["s_date"] = this.dateTimePicker1.Value.Year + "년 " + this.dateTimePicker1.Value.Month + "월 " + this.dateTimePicker1.Value.Day + "일  " + weekday;
				this.dr["s_position1"] = this.check[0];
				this.dr["s_position2"] = this.check[1];
				this.dr["s_position3"] = this.check[2];
				this.dr["s_position4"] = this.check[3];
				this.dr["s_position5"] = this.check[4];
				this.dt_sign.Rows.Add(this.dr);
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
			}
		}

		/// <summary>
		/// Scans probe.xml for known element names and stores the text node that follows each one.
		/// Unknown elements are ignored. A later duplicate element overwrites an earlier value.
		/// </summary>
		private void xml_load()
		{
			this.check = new string[5];
			XmlTextReader xmlTextReader = new XmlTextReader(Application.StartupPath.ToString() + "\\probe.xml");
			// With no resolver, the reader fetches no external DTD or entity while parsing.
			xmlTextReader.XmlResolver = null;
			while (xmlTextReader.Read())
			{
				if (xmlTextReader.NodeType == XmlNodeType.Element)
				{
					if (xmlTextReader.Name == "first")
					{
						// Read moves from the start tag to its content. For an empty element such
						// as <first></first> that is the end tag, whose value is the empty string.
						xmlTextReader.Read();
						this.check[0] = xmlTextReader.Value;
					}
					else if (xmlTextReader.Name == "second")
					{
						xmlTextReader.Read();
						this.check[1] = xmlTextReader.Value;
					}
					else if (xmlTextReader.Name == "third")
					{
						xmlTextReader.Read();
						this.check[2] = xmlTextReader.Value;
					}
					else if (xmlTextReader.Name == "force")
					{
						xmlTextReader.Read();
						this.check[3] = xmlTextReader.Value;
					}
					else if (xmlTextReader.Name == "fifth")
					{
						xmlTextReader.Read();
						this.check[4] = xmlTextReader.Value;
					}
					else if (xmlTextReader.Name == "preview")
					{
						xmlTextReader.Read();
						// Unlike the numeric settings, preview has no blank check, so blank or
						// non-boolean text throws a FormatException that dataset_run catches.
						this.preview = Convert.ToBoolean(xmlTextReader.Value);
					}
					else if (xmlTextReader.Name == "dot_unit")
					{
						xmlTextReader.Read();
						// Blank text keeps the current digit setting instead of failing in
						// Convert.ToInt32.
						if (xmlTextReader.Value.ToString().Trim() != "")
						{
							this.u_num = Convert.ToInt32(xmlTextReader.Value.ToString());
						}
					}
					else if (xmlTextReader.Name == "dot_price")
					{
						xmlTextReader.Read();
						if (xmlTextReader.Value.ToString().Trim() != "")
						{
							this.p_num = Convert.ToInt32(xmlTextReader.Value.ToString());
						}
					}
					else if (xmlTextReader.Name == "dot_process_unit")
					{
						xmlTextReader.Read();
						if (xmlTextReader.Value.ToString().Trim() != "")
						{
							this.u_pro = Convert.ToInt32(xmlTextReader.Value.ToString());
						}
					}
					else if (xmlTextReader.Name == "dot_process_price")
					{
						xmlTextReader.Read();
						if (xmlTextReader.Value.ToString().Trim() != "")
						{
							this.p_pro = Convert.ToInt32(xmlTextReader.Value.ToString());
						}
					}
					else if (xmlTextReader.Name == "business_sum_visible")
					{
						xmlTextReader.Read();
						if (xmlTextReader.Value.ToString().Trim() != "")
						{
							this.business_sum_visible = Convert.ToBoolean(xmlTextReader.Value);
						}
					}
				}
			}
			xmlTextReader.Close();
		}

		/// <summary>
		/// Adds the six tables under the names print_out and Print_daily use ("etc" and the
		/// others). dataset_run creates new tables and a new DataSet on each run, so a table never
		/// gets added to a second DataSet.
		/// </summary>
		private void dataset_fill()
		{
			this.ds_daily.Tables.Add(this.dt_property);
			this.ds_daily.Tables.Add(this.dt_buisness);
			this.ds_daily.Tables.Add(this.dt_today);
			this.ds_daily.Tables.Add(this.dt_etc);
			this.ds_daily.Tables.Add(this.dt_sign);
			this.ds_daily.Tables.Add(this.dt_bank);
		}

		/// <summary>
		/// Passes the menu name straight to the main form's menu handler.
		/// </summary>
		private void diagram_show(string name)
		{
			this.Main.Menu_click(name);
		}

		/// <summary>
		/// Prints the current ds_daily through Print_daily, either as a preview or directly, while
		/// the wait panel is shown.
		/// </summary>
		private void print_out()
		{
			// Relies on etc_data having added the etc row, and copies in memo edits made after the
			// last search.
			this.ds_daily.Tables["etc"].Rows[0]["et_memo1"] = this.Text_memo1.Text.Trim();
			this.ds_daily.Tables["etc"].Rows[0]["et_memo2"] = this.Text_memo2.Text.Trim();
			this.ds_daily.Tables["etc"].Rows[0]["et_memo3"] = this.Text_memo3.Text.Trim();
			if (this.ds_daily.Tables.Count != 0)
			{
				this.show_wait();
				using (Print_daily print_daily = new Print_daily())
				{
					print_daily.setting_basic("일계표", this.ds_daily);
					if (this.preview)
					{
						print_daily.ShowDialog();
					}
					else
					{
						print_daily.Print_go();
					}
				}
				// Hidden and reset only after Print_daily is disposed. show_wait set running to
				// true.
				this.Panel_wait.Visible = false;
				this.Main.running = false;
			}
		}

		private bool num_check(string value)
		{
			int number = 0;
			try
			{
				for (int i = 0; i < value.Length; i++)
				{
					if (!char.IsNumber(value, i) && !(value.Substring(0, 1) == "-"))
					{
						if (!(value.Substring(i, 1) == "."))
						{
							return false;
						}
						if (number > 1)
						{
							return false;
						}
						number++;
					}
				}
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
			}
			return true;
		}

		/// <summary>
		/// Formats value with the digit count and rounding mode chosen by type ("price" or "unit";
		/// any other type means 0 digits and mode 0). Example: price with 2 digits and mode 1 turns
		/// "1234.567" into "1,234.57", and "1234" into "1,234.00".
		/// </summary>
		public string com(string value, bool com, string type)
		{
			int decimals = 0;
			int pro = 0;
			if (type == "price")
			{
				decimals = this.p_num;
				pro = this.p_pro;
			}
			else if (type == "unit")
			{
				decimals = this.u_num;
				pro = this.u_pro;
			}
			// Mode 3 is handled as mode 1. Modes: 0 is Mathup, 1 is Roundup, 2 truncates to decimals
			// digits. Any other pro value leaves value unrounded.
			if (pro == 3)
			{
				pro = 1;
			}
			// Null, empty and "NaN" are all formatted as zero.
			if (value == null || value == "" || value == "NaN")
			{
				value = "0";
			}
			string[] parts = value.Split(new char[]
			{
				'.'
			});
			string result;
			try
			{
				if (parts.Length == 1)
				{
					if (com)
					{
						if (decimals == 0)
						{
							// The regex puts a comma before every run of three digits that reaches
							// the end, and only after a digit, so "1234567" becomes "1,234,567"
							// and "-123" gets no leading comma.
							result = Regex.Replace(parts[0], "(?<=\\d)(?=(\\d\\d\\d)+$)", ",", RegexOptions.None);
						}
						else
						{
							// An input without a fraction is padded with zeros: with decimals 2, "1234"
							// becomes "1,234.00".
							result = Regex.Replace(parts[0], "(?<=\\d)(?=(\\d\\d\\d)+$)", ",", RegexOptions.None) + ".".PadRight(decimals + 1, '0');
						}
					}
					else if (decimals == 0)
					{
						result = parts[0];
					}
					else
					{
						result = parts[0] + ".".PadRight(decimals + 1, '0');
					}
				}
				else if (parts[1].Length <= decimals)
				{
					// A fraction no longer than decimals is zero-padded without rounding: with decimals 2,
					// "12.5" becomes "12.50".
					if (com)
					{
						result = Regex.Replace(parts[0], "(?<=\\d)(?=(\\d\\d\\d)+$)", ",", RegexOptions.None) + "." + parts[1].PadRight(decimals, '0');
					}
					else
					{
						result = parts[0] + "." + parts[1].PadRight(decimals, '0');
					}
				}
				else
				{
					// Only a fraction longer than the digit count is rounded here. Shorter
					// fractions were padded in the branch above.
					if (pro == 0)
					{
						value = this.Mathup(value, decimals);
					}
					else if (pro == 1)
					{
						value = this.Roundup(value, decimals);
					}
					else if (pro == 2)
					{
						if (decimals == 0)
						{
							value = parts[0];
						}
						else
						{
							// Mode 2 truncates: with 2 digits, "1234.567" becomes "1234.56", and
							// with 0 digits it becomes "1234".
							value = parts[0] + "." + parts[1].Substring(0, decimals);
						}
					}
					// value may now come from Mathup or Roundup. Their output can lose the
					// fraction, so the split decides whether there is a decimal part to keep.
					if (com)
					{
						if (value.Split(new char[]
						{
							'.'
						}).Length == 1)
						{
							result = Regex.Replace(value, "(?<=\\d)(?=(\\d\\d\\d)+$)", ",", RegexOptions.None);
						}
						else
						{
							string intPart = Regex.Replace(value.Split(new char[]
							{
								'.'
							})[0], "(?<=\\d)(?=(\\d\\d\\d)+$)", ",", RegexOptions.None);
							string point = ".";
							string[] roundedParts = value.Split(new char[]
							{
								'.'
							});
							result = intPart + point + roundedParts[1];
						}
					}
					else if (value.Split(new char[]
					{
						'.'
					}).Length == 1)
					{
						result = value;
					}
					else
					{
						result = value.Split(new char[]
						{
							'.'
						})[0] + "." + value.Split(new char[]
						{
							'.'
						})[1];
					}
				}
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
				// On an error, the partly processed value is returned. It may already be rounded but
				// has no commas.
				return value;
			}
			return result;
		}

		/// <summary>
		/// Rounds half away from zero at digits decimal places using decimal arithmetic. Text that
		/// cannot be converted is returned unchanged.
		/// </summary>
		private string Roundup(string value, int digits)
		{
			string result;
			try
			{
				decimal number = Convert.ToDecimal(Convert.ToDouble(value));
				int sign = Math.Sign(number);
				decimal pow = Convert.ToDecimal(Math.Pow(10.0, (double)digits));
				// Scales the absolute value, adds 0.5 and floors, then restores the sign: -2.5
				// with 0 digits gives 2.5+0.5=3, which becomes -3. 1234.567 with 2 digits gives
				// 123457/100 = 1234.57.
				decimal roundValue = Math.Floor(Math.Abs(number) * pow + 0.5m);
				result = (sign * roundValue / pow).ToString();
			}
			catch
			{
				result = value;
			}
			return result;
		}

		/// <summary>
		/// Rounds the absolute value up once its dropped fraction reaches 0.1 of a unit, using
		/// double arithmetic. Text that cannot be converted is returned unchanged.
		/// </summary>
		private string Mathup(string value, int digits)
		{
			string result;
			try
			{
				double number = Convert.ToDouble(value);
				int sign = Math.Sign(number);
				double pow = Math.Pow(10.0, (double)digits);
				// Adds 0.9 before the floor: 1.25 with 1 digit gives 12.5+0.9=13.4, so 13, so 1.3.
				// 2.05 with 0 digits gives 2.95, so 2.
				double roundValue = Math.Floor(Math.Abs(number) * pow + 0.9);
				result = ((double)sign * roundValue / pow).ToString();
			}
			catch
			{
				result = value;
			}
			return result;
		}

		/// <summary>
		/// Formats report figures as whole numbers. With com true, it rounds half away from zero
		/// and adds commas, so "1234567.5" becomes "1,234,568". With com false, it uses Mathup
		/// without commas, so 2.5 becomes 3. Blank text comes back unchanged.
		/// </summary>
		private string com_clong(string value, bool com)
		{
			if (value.Trim() == "")
			{
				return value;
			}
			try
			{
				if (com)
				{
					return Regex.Replace(this.Roundup(value, 0), "(?<=\\d)(?=(\\d\\d\\d)+$)", ",", RegexOptions.None);
				}
				return this.Mathup(value, 0);
			}
			catch (Exception ex)
			{
				this.exception(ex.ToString());
			}
			return value;
		}

		/// <summary>
		/// Removes every comma, undoing the grouping done by com and com_clong.
		/// </summary>
		public string decom(string value)
		{
			return value.Replace(",", "");
		}

		/// <summary>
		/// Keyboard shortcuts: Ctrl+P prints and Ctrl+F searches. Without Ctrl or Alt, F1 opens the
		/// help file at the report keyword, F5 to F9 open other screens through the main form, and
		/// Escape closes the form.
		/// </summary>
		private void DAILY2_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Control)
			{
				if (e.KeyCode == Keys.P)
				{
					this.print_out();
					return;
				}
				if (e.KeyCode == Keys.F)
				{
					this.Bottun_ok_Click(sender, e);
					return;
				}
			}
			else if (!e.Alt)
			{
				if (e.KeyCode == Keys.F1)
				{
					Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "보고서");
					return;
				}
				if (e.KeyCode == Keys.F5)
				{
					this.Main.Menu_click("매출전표");
					return;
				}
				if (e.KeyCode == Keys.F6)
				{
					this.Main.Menu_click("매입전표");
					return;
				}
				if (e.KeyCode == Keys.F7)
				{
					this.Main.Menu_click("지급전표");
					return;
				}
				if (e.KeyCode == Keys.F8)
				{
					this.Main.Menu_click("수금전표");
					return;
				}
				if (e.KeyCode == Keys.F9)
				{
					this.Main.Menu_click("입출금전표");
					return;
				}
				if (e.KeyCode == Keys.Escape)
				{
					base.Close();
					return;
				}
			}
		}

		/// <summary>
		/// Chooses the action by image index: 3 prints and 4 searches, matching the two image
		/// buttons in InitializeComponent. The separator's index matches neither, so it is ignored.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			int imageIndex = e.Button.ImageIndex;
			if (imageIndex == 3)
			{
				this.print_out();
				return;
			}
			if (imageIndex != 4)
			{
				return;
			}
			this.Bottun_ok_Click(sender, e);
		}

		/// <summary>
		/// Same dispatch by image index: 0 searches and 5 opens the help file.
		/// </summary>
		private void toolBar3_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			int imageIndex = e.Button.ImageIndex;
			if (imageIndex == 0)
			{
				this.Bottun_ok_Click(sender, e);
				return;
			}
			if (imageIndex != 5)
			{
				return;
			}
			Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "보고서");
		}

		/// <summary>
		/// Lets the main form drop this window from its bookkeeping, identified by its handle.
		/// </summary>
		private void DAILY2_Closing(object sender, CancelEventArgs e)
		{
			this.Main.form_close(base.Handle);
		}

		/// <summary>
		/// Draws etched lines: white, dark, white rows along the top across panel1's width, and a
		/// dark and light pair of vertical lines at the left edge.
		/// </summary>
		private void panel3_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.White), 0, 1, this.panel1.Width, 1);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, 2, this.panel1.Width, 2);
			e.Graphics.DrawLine(new Pen(Color.White), 0, 3, this.panel1.Width, 3);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 3, 6, 3, 28);
			e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 4, 6, 4, 28);
		}

		/// <summary>
		/// This and the handlers below open related statements or management screens through the
		/// main form, passing empty filter arguments.
		/// </summary>
		private void Button_sale_Click(object sender, EventArgs e)
		{
			this.Main.diagram_show_link("매출명세서", "", "", "");
		}

		private void Button_right_Click(object sender, EventArgs e)
		{
			this.Main.diagram_show_link("수금명세서", "", "", "");
		}

		private void Button_buy_Click(object sender, EventArgs e)
		{
			this.Main.diagram_show_link("매입명세서", "", "", "");
		}

		private void Button_give_Click(object sender, EventArgs e)
		{
			this.Main.diagram_show_link("지급명세서", "", "", "");
		}

		private void Button_esti_Click(object sender, EventArgs e)
		{
			this.Main.Menu_click("견적서관리");
		}

		private void Button_order_Click(object sender, EventArgs e)
		{
			this.Main.Menu_click("발주서관리");
		}

		/// <summary>
		/// Repeats the constructor's rebuild sequence in the same order, with the wait panel shown
		/// and Main.running set while it runs.
		/// </summary>
		private void Bottun_ok_Click(object sender, EventArgs e)
		{
			this.show_wait();
			this.dataset_run();
			this.daily_run();
			this.dataset_fill();
			this.Panel_wait.Visible = false;
			this.Main.running = false;
		}

		/// <summary>
		/// On F12, sends a fixed message built from the three constants to the picker's window
		/// handle, using the SendMessage import. The call returns after the picker handles it, and
		/// its result is ignored.
		/// </summary>
		private void dateTimePicker1_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F12)
			{
				DAILY2.SendMessage(this.dateTimePicker1.Handle, 256u, 115, 4063233);
			}
		}

		/// <summary>
		/// Appends one entry to err.log, which is stored as DataSet XML. It loads any existing
		/// file, makes sure the "log" table and "list" column exist, adds the time and message, and
		/// rewrites the whole file. Any failure while logging is swallowed, so callers never get an
		/// exception from here.
		/// </summary>
		private void exception(string message)
		{
			try
			{
				DataSet dataSet = new DataSet();
				if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
				{
					dataSet.ReadXml(Application.StartupPath + "\\err.log");
				}
				if (!dataSet.Tables.Contains("log"))
				{
					dataSet.Tables.Add("log");
				}
				if (!dataSet.Tables["log"].Columns.Contains("list"))
				{
					dataSet.Tables["log"].Columns.Add("list");
				}
				DataRow dataRow = dataSet.Tables["log"].NewRow();
				dataRow["list"] = DateTime.Now.ToString() + "\n" + message;
				dataSet.Tables["log"].Rows.Add(dataRow);
				dataSet.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Centres the wait panel horizontally over a 280-pixel band: a 960-wide form puts it at x
		/// = (960-280)/2 = 340, and forms narrower than 280 put it at x = 10. Refresh paints it at
		/// once because the work that follows runs on the UI thread. Callers must set Main.running
		/// back to false.
		/// </summary>
		private void show_wait()
		{
			if (base.Size.Width < 280)
			{
				this.Panel_wait.Location = new Point(10, this.Panel_wait.Location.Y);
			}
			else
			{
				this.Panel_wait.Location = new Point((base.Size.Width - 280) / 2, this.Panel_wait.Location.Y);
			}
			this.Panel_wait.Show();
			this.Panel_wait.Refresh();
			this.Main.running = true;
		}

		/// <summary>
		/// Draws the two wait messages at fixed offsets inside the 256 by 52 panel.
		/// </summary>
		private void Panel_wait_Paint(object sender, PaintEventArgs e)
		{
			Brush brush = new SolidBrush(Color.Black);
			e.Graphics.DrawString("처리중입니다.", this.Font, brush, 80f, 10f);
			e.Graphics.DrawString("잠시만 기다려 주십시요...", this.Font, brush, 50f, 28f);
		}
	}
}
