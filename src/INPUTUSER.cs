/*
 * Collects a user (employee) record across four tabs, checks that the code and name are filled in,
 * and saves every field through Dbconn.Db_user_input. With the saved fields goes a comma list of
 * the permission tree nodes left unchecked. One constructor starts a blank record with num -1 and
 * every permission checked; the other loads an existing record through update_fill and locks the
 * permission tree. While a code is typed, suggestions for the next free numbered code appear in a
 * list under the box. The form_exit flag tracks unsaved edits, and the Closing handler asks for
 * confirmation when it is false. A hidden embedded browser loads an address search page, and its
 * completion handler copies the zip code and address back into the form.
 */
namespace selvalin
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Data;

	public class INPUTUSER : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared database access object given by the caller; every load and save in this form goes
		/// through it.
		/// </summary>
		private DBCONN Dbconn;
		/// <summary>
		/// Department table from Db_load_upart, bound to the combo box; update_fill looks up its
		/// column 1 to select the stored department.
		/// </summary>
		private System.Data.DataTable dt;
		/// <summary>
		/// Record key passed to Db_user_input: -1 for a new record, otherwise the key given to the
		/// edit constructor or update_fill; clear() sets it back to -1.
		/// </summary>
		private int num;
		/// <summary>
		/// Comma-terminated list of unchecked permission node texts, built by search() just before
		/// saving.
		/// </summary>
		private String ulevel;
		/// <summary>
		/// Code of the record as loaded by update_fill, sent to Db_user_input beside the code
		/// currently in the text box.
		/// </summary>
		private String _num;
		private AxSHDocVw.AxWebBrowser Browser;//To display the document

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.Button Button_addpart;
		private System.Windows.Forms.Button Button_address_search;
		private System.Windows.Forms.TextBox Textbox_u_num;
		private System.Windows.Forms.TextBox Textbox_uname;
		private System.Windows.Forms.TextBox Textbox_uphone;
		private System.Windows.Forms.TextBox Textbox_uaddress1;
		private System.Windows.Forms.TextBox Textbox_uaddress2;
		private System.Windows.Forms.ListBox Listbox__num;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox Textbox_upass;
		private System.Windows.Forms.TextBox Textbox_ucellphone;
		private System.Windows.Forms.DateTimePicker DateTime_udate;
		private System.Windows.Forms.ComboBox Combobox_part_num;
		private System.Windows.Forms.TextBox Textbox_uresno;
		private System.Windows.Forms.TreeView Treeview_main;
		private System.Windows.Forms.Button Button_open;
		private System.Windows.Forms.Button Button_allcheck;
		private System.Windows.Forms.Button Button_nocheck;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox Group;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_clear;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button Button_addinput;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox Textbox_status;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox Textbox_memo;
		private System.Windows.Forms.TextBox Textbox_zipcode;

		/// <summary>
		/// True when nothing is unsaved; key presses and most button and tree actions set it false,
		/// a successful save or load sets it true, and INPUTUSER_Closing reads it.
		/// </summary>
		private bool form_exit = true;
		/// <summary>
		/// Win32 SendMessage, used only by DateTime_udate_KeyUp to send a message to the date
		/// picker's window.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// Holds the new checked state of the node being handled in Treeview_main_AfterCheck while
		/// it is copied to the children.
		/// </summary>
		private bool ckeck = false;

		/// <summary>
		/// New-record constructor: opens the connection when Oledb_run returns true, sets today as
		/// the date and num to -1, checks every permission node and loads the departments.
		/// </summary>
		public INPUTUSER(DBCONN Dbconn)
		{
			this.InitializeComponent();//Init the form
			try
			{
				style(this);
				//DB연결정보를 받는다.......
				this.Dbconn = Dbconn;
				if(Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}
				DateTime_udate.Value = DateTime.Now;//등록일자를 현재로...
				dt = new DataTable("users");
				num = -1;//수정을 하지 않는 상태....
				ulevel = "";
			
				// The browser is built in code, not by the designer; its zero size keeps it out of
				// sight, and only its NavigateComplete2 event is used.
				Browser = new AxSHDocVw.AxWebBrowser();
				this.Controls.Add(Browser);
				Browser.Location = new System.Drawing.Point(20, 80);
				Browser.Size = new System.Drawing.Size(0, 0);//사이즈를 0이 되도록...
				Browser.TabIndex = 0;
				Browser.NavigateComplete2 += new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(Browser_NavigateComplete);//To capture navigation events

				Listbox__num.Hide();//코드 콤보박스를 숨김

				// Because only unchecked nodes are saved, starting with all nodes checked means
				// ulevel starts empty.
				SearchNode(Treeview_main, true);//모든 권한을 준다....

				Load_partname();

				// SearchNode above fires AfterCheck with no selected node, which sets form_exit
				// false, so it is reset here to avoid a false unsaved-changes prompt.
				form_exit = true;
			
				Textbox_u_num.Focus();
			}//try
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		//수정을 할 경우 사용....
		public INPUTUSER(int num, DBCONN Dbconn)
		{
			// Edit constructor: unlike the new-record one it does not open the connection,
			// disables the permission tree and its two buttons, and fills every field from record
			// num.
			InitializeComponent();//Init the form
		
			try
			{
				//num - col_num(db)
				this.Dbconn = Dbconn;
				DateTime_udate.Value = DateTime.Now;//등록일자를 현재로...
				this.num = num;
				ulevel = "";

				style(this);

				Listbox__num.Hide();//코드 콤보박스를 숨김

				// Must run before update_fill, which selects the department by its row index in
				// dt.
				Load_partname();

				Treeview_main.Enabled = false;
				Button_allcheck.Enabled = false;
				Button_nocheck.Enabled = false;
			
				update_fill(num);
			}//try
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		//버튼 스타일을 System 으로 바꾸어준다...
		private void style(Control parent)
		{
			try
			{
				// Walks every child control at every depth: each button gets the system flat
				// style, and each control except a group box is painted black, so group box
				// captions keep their designer colour.
				foreach(Control control in parent.Controls)
				{
					Button button = control as Button;
					GroupBox group = control as GroupBox;
					if(button!=null)
					{
						button.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}
					if(group==null)
					{
						control.ForeColor = Color.Black;
					}
					style(control);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		//부서명을 DB에서 가져온다...
		private void Load_partname()
		{
		
			try
			{
				// Replaces dt, so the combo box and update_fill work on the same table; also
				// called again after the department dialog returns OK.
				dt = Dbconn.Db_load_upart();
			
				this.Combobox_part_num.DataSource = dt;
				this.Combobox_part_num.DisplayMember = dt.Columns[0].ToString();//화면에 보이는 부분을 바인딩
				this.Combobox_part_num.ValueMember = dt.Columns[1].ToString();//화면에 보이지 않는 값을 바인딩
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) //자동으로 생성된 코드
		{
			base.Dispose( disposing );
		}
	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() //자동으로 생성된 코드
		{
			this.label1 = new System.Windows.Forms.Label();
			this.Textbox_u_num = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.Textbox_uname = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Textbox_uphone = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.Textbox_uresno = new System.Windows.Forms.TextBox();
			this.Textbox_ucellphone = new System.Windows.Forms.TextBox();
			this.Textbox_uaddress1 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.Textbox_uaddress2 = new System.Windows.Forms.TextBox();
			this.Button_address_search = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.Button_input = new System.Windows.Forms.Button();
			this.Button_addpart = new System.Windows.Forms.Button();
			this.Combobox_part_num = new System.Windows.Forms.ComboBox();
			this.Listbox__num = new System.Windows.Forms.ListBox();
			this.DateTime_udate = new System.Windows.Forms.DateTimePicker();
			this.label9 = new System.Windows.Forms.Label();
			this.Textbox_upass = new System.Windows.Forms.TextBox();
			this.Treeview_main = new System.Windows.Forms.TreeView();
			this.Button_allcheck = new System.Windows.Forms.Button();
			this.Button_nocheck = new System.Windows.Forms.Button();
			this.Button_open = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.Textbox_status = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.Group = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Textbox_zipcode = new System.Windows.Forms.TextBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_clear = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.Textbox_memo = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.Button_addinput = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.Group.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(28, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "사원코드:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Textbox_u_num
			// 
			this.Textbox_u_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_u_num.Location = new System.Drawing.Point(90, 20);
			this.Textbox_u_num.MaxLength = 12;
			this.Textbox_u_num.Name = "Textbox_u_num";
			this.Textbox_u_num.Size = new System.Drawing.Size(120, 21);
			this.Textbox_u_num.TabIndex = 0;
			this.Textbox_u_num.Text = "";
			this.Textbox_u_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_u_num_KeyDown);
			this.Textbox_u_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_u_num_KeyPress);
			this.Textbox_u_num.TextChanged += new System.EventHandler(this.Textbox_u_num_TextChanged);
			this.Textbox_u_num.Leave += new System.EventHandler(this.Textbox_u_num_Leave);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 24);
			this.label2.TabIndex = 2;
			this.label2.Text = "부서명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(40, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "사원명:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Textbox_uname
			// 
			this.Textbox_uname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_uname.Location = new System.Drawing.Point(90, 48);
			this.Textbox_uname.MaxLength = 10;
			this.Textbox_uname.Name = "Textbox_uname";
			this.Textbox_uname.Size = new System.Drawing.Size(186, 21);
			this.Textbox_uname.TabIndex = 1;
			this.Textbox_uname.Text = "";
			this.Textbox_uname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_uname_KeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(28, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 23);
			this.label4.TabIndex = 6;
			this.label4.Text = "전화번호:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Textbox_uphone
			// 
			this.Textbox_uphone.Location = new System.Drawing.Point(90, 20);
			this.Textbox_uphone.MaxLength = 20;
			this.Textbox_uphone.Name = "Textbox_uphone";
			this.Textbox_uphone.Size = new System.Drawing.Size(150, 21);
			this.Textbox_uphone.TabIndex = 0;
			this.Textbox_uphone.Text = "";
			this.Textbox_uphone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_uphone_KeyPress);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(28, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 23);
			this.label5.TabIndex = 8;
			this.label5.Text = "휴대전화:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(2, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 23);
			this.label6.TabIndex = 9;
			this.label6.Text = "주민등록번호:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Textbox_uresno
			// 
			this.Textbox_uresno.Location = new System.Drawing.Point(90, 20);
			this.Textbox_uresno.MaxLength = 14;
			this.Textbox_uresno.Name = "Textbox_uresno";
			this.Textbox_uresno.Size = new System.Drawing.Size(120, 21);
			this.Textbox_uresno.TabIndex = 0;
			this.Textbox_uresno.Text = "";
			this.Textbox_uresno.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_uresno_KeyPress);
			// 
			// Textbox_ucellphone
			// 
			this.Textbox_ucellphone.Location = new System.Drawing.Point(90, 48);
			this.Textbox_ucellphone.MaxLength = 20;
			this.Textbox_ucellphone.Name = "Textbox_ucellphone";
			this.Textbox_ucellphone.Size = new System.Drawing.Size(150, 21);
			this.Textbox_ucellphone.TabIndex = 1;
			this.Textbox_ucellphone.Text = "";
			this.Textbox_ucellphone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_ucellphone_KeyPress);
			// 
			// Textbox_uaddress1
			// 
			this.Textbox_uaddress1.BackColor = System.Drawing.Color.White;
			this.Textbox_uaddress1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_uaddress1.Location = new System.Drawing.Point(144, 76);
			this.Textbox_uaddress1.MaxLength = 40;
			this.Textbox_uaddress1.Name = "Textbox_uaddress1";
			this.Textbox_uaddress1.Size = new System.Drawing.Size(192, 21);
			this.Textbox_uaddress1.TabIndex = 2;
			this.Textbox_uaddress1.Text = "";
			this.Textbox_uaddress1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_uaddress1_KeyPress);
			this.Textbox_uaddress1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_uaddress1_KeyUp);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(52, 76);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(36, 23);
			this.label7.TabIndex = 13;
			this.label7.Text = "주소:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Textbox_uaddress2
			// 
			this.Textbox_uaddress2.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_uaddress2.Location = new System.Drawing.Point(90, 104);
			this.Textbox_uaddress2.MaxLength = 40;
			this.Textbox_uaddress2.Name = "Textbox_uaddress2";
			this.Textbox_uaddress2.Size = new System.Drawing.Size(274, 21);
			this.Textbox_uaddress2.TabIndex = 4;
			this.Textbox_uaddress2.Text = "";
			this.Textbox_uaddress2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_uaddress2_KeyPress);
			// 
			// Button_address_search
			// 
			this.Button_address_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_address_search.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.Button_address_search.ImageIndex = 0;
			this.Button_address_search.Location = new System.Drawing.Point(340, 75);
			this.Button_address_search.Name = "Button_address_search";
			this.Button_address_search.Size = new System.Drawing.Size(24, 23);
			this.Button_address_search.TabIndex = 3;
			this.Button_address_search.Text = "...";
			this.Button_address_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_address_search_KeyPress);
			this.Button_address_search.Click += new System.EventHandler(this.Button_address_search_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(38, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 23);
			this.label8.TabIndex = 16;
			this.label8.Text = "입사일:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Button_input
			// 
			this.Button_input.Location = new System.Drawing.Point(268, 232);
			this.Button_input.Name = "Button_input";
			this.Button_input.TabIndex = 7;
			this.Button_input.Text = "저 장";
			this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
			// 
			// Button_addpart
			// 
			this.Button_addpart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addpart.ImageIndex = 0;
			this.Button_addpart.Location = new System.Drawing.Point(216, 103);
			this.Button_addpart.Name = "Button_addpart";
			this.Button_addpart.Size = new System.Drawing.Size(24, 22);
			this.Button_addpart.TabIndex = 4;
			this.Button_addpart.Text = "...";
			this.Button_addpart.Click += new System.EventHandler(this.Button_addpart_Click);
			// 
			// Combobox_part_num
			// 
			this.Combobox_part_num.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_part_num.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Combobox_part_num.Location = new System.Drawing.Point(90, 104);
			this.Combobox_part_num.Name = "Combobox_part_num";
			this.Combobox_part_num.Size = new System.Drawing.Size(122, 20);
			this.Combobox_part_num.TabIndex = 3;
			this.Combobox_part_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_part_num_KeyPress);
			this.Combobox_part_num.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Combobox_part_num_KeyUp);
			// 
			// Listbox__num
			// 
			this.Listbox__num.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox__num.Font = new System.Drawing.Font("굴림", 8F);
			this.Listbox__num.ItemHeight = 11;
			this.Listbox__num.Location = new System.Drawing.Point(92, 41);
			this.Listbox__num.Name = "Listbox__num";
			this.Listbox__num.Size = new System.Drawing.Size(156, 13);
			this.Listbox__num.TabIndex = 22;
			this.Listbox__num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LIstbox__num_KeyPress);
			this.Listbox__num.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox__num_MouseUp);
			// 
			// DateTime_udate
			// 
			this.DateTime_udate.Location = new System.Drawing.Point(90, 48);
			this.DateTime_udate.Name = "DateTime_udate";
			this.DateTime_udate.Size = new System.Drawing.Size(120, 21);
			this.DateTime_udate.TabIndex = 1;
			this.DateTime_udate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DateTime_udate_KeyPress);
			this.DateTime_udate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DateTime_udate_KeyUp);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(28, 76);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(60, 23);
			this.label9.TabIndex = 26;
			this.label9.Text = "비밀번호:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Textbox_upass
			// 
			this.Textbox_upass.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_upass.Location = new System.Drawing.Point(90, 76);
			this.Textbox_upass.MaxLength = 12;
			this.Textbox_upass.Name = "Textbox_upass";
			this.Textbox_upass.Size = new System.Drawing.Size(120, 21);
			this.Textbox_upass.TabIndex = 2;
			this.Textbox_upass.Text = "";
			this.Textbox_upass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_upass_KeyPress);
			// 
			// Treeview_main
			// 
			this.Treeview_main.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.Treeview_main.CheckBoxes = true;
			this.Treeview_main.ImageIndex = -1;
			this.Treeview_main.ItemHeight = 16;
			this.Treeview_main.Location = new System.Drawing.Point(6, 20);
			this.Treeview_main.Name = "Treeview_main";
			this.Treeview_main.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                                                                                       new System.Windows.Forms.TreeNode("종합현황", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                     new System.Windows.Forms.TreeNode("일계표"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("일계표_상세"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("종합전표현황"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("기간별통계분석"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("종합손익현황")}),
                                                                                       new System.Windows.Forms.TreeNode("초기이월정보", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                     new System.Windows.Forms.TreeNode("상품재고이월"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("미수미지급금이월"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("은행잔고이월"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("현금잔고이월"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("어음이월"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("채권채무이월")}),
                                                                                       new System.Windows.Forms.TreeNode("매입/매출", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매출전표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매입전표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매출명세서"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처별매출현황"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품별매출현황"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매출처원장_A"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매출처원장_B"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처원장"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처원장_상세"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품별매출집계표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품별매출집계표_상세"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("업체별매출집계표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("업체별매출집계표_상세"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매입명세서"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처별매입현황"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품별매입현황"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매입처원장"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매입매출장_일별"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매입매출장_거래처별"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품단가표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("업체별상품단가표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품별업체단가표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처별마진표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품원가재계산"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("마진율관리", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                                                                                  new System.Windows.Forms.TreeNode("마진율그룹정보"),
                                                                                                                                                                                                                                  new System.Windows.Forms.TreeNode("상품분류별마진정보"),
                                                                                                                                                                                                                                  new System.Windows.Forms.TreeNode("테마분류별마진정보")})}),
                                                                                       new System.Windows.Forms.TreeNode("수금/지급", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                     new System.Windows.Forms.TreeNode("수금전표"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("지급전표"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("수금명세서"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("수금현황"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("지급명세서"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("지급현황"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("거래처별미수미지급현황"),
                                                                                                                                                                     new System.Windows.Forms.TreeNode("미수미지급집계표")}),
                                                                                       new System.Windows.Forms.TreeNode("재고", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                               new System.Windows.Forms.TreeNode("입고명세서"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("입고현황"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("출고명세서"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("출고현황"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("입출고명세서"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("품목별입출고명세서"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("입출고현황"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("재고현황"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("재고조정")}),
                                                                                       new System.Windows.Forms.TreeNode("영업", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                               new System.Windows.Forms.TreeNode("사원별영업현황"),
                                                                                                                                                               new System.Windows.Forms.TreeNode("사원별거래처영업현황")}),
                                                                                       new System.Windows.Forms.TreeNode("현금", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                              new System.Windows.Forms.TreeNode("현금명세서")}),
                                                                                       new System.Windows.Forms.TreeNode("은행", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                              new System.Windows.Forms.TreeNode("은행계좌명세서"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("은행계좌잔고현황"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("은행수수료명세서")}),
                                                                                       new System.Windows.Forms.TreeNode("카드", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                              new System.Windows.Forms.TreeNode("매출카드명세서")}),
                                                                                       new System.Windows.Forms.TreeNode("어음", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                              new System.Windows.Forms.TreeNode("어음발생명세서"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("어음만기일명세서"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("받을어음명세서"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("지급어음명세서")}),
                                                                                       new System.Windows.Forms.TreeNode("입출금", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                new System.Windows.Forms.TreeNode("입출금전표"),
                                                                                                                                                                new System.Windows.Forms.TreeNode("채권채무명세서"),
                                                                                                                                                                new System.Windows.Forms.TreeNode("채권채무현황"),
                                                                                                                                                                new System.Windows.Forms.TreeNode("비용수익명세서"),
                                                                                                                                                                new System.Windows.Forms.TreeNode("비용수익현황"),
                                                                                                                                                                new System.Windows.Forms.TreeNode("운송비명세서")}),
                                                                                       new System.Windows.Forms.TreeNode("관리", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                              new System.Windows.Forms.TreeNode("견적서관리"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("발주서관리"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("거래명세표관리"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("매출세금계산서"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("매입세금계산서"),
                                                                                                                                                              new System.Windows.Forms.TreeNode("세금계산서합계표")}),
                                                                                       new System.Windows.Forms.TreeNode("단가관리", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품단가표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("업체별상품단가표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품별업체단가표"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처별마진표")}),
                                                                                       new System.Windows.Forms.TreeNode("발행관리", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                 new System.Windows.Forms.TreeNode("견적서관리"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("발주서관리"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래명세표관리"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매출세금계산서"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("매입세금계산서"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("세금계산서합계표")}),
                                                                                       new System.Windows.Forms.TreeNode("기초자료", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                 new System.Windows.Forms.TreeNode("상품등록"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("거래처등록"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("자사은행계좌등록"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("신용카드등록"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("부서등록"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("부서별사원등록"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("입출금항목등록")}),
                                                                                       new System.Windows.Forms.TreeNode("사업장관리", new System.Windows.Forms.TreeNode[] {
                                                                                                                                                                 new System.Windows.Forms.TreeNode("새사업장구성"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("사업장구성관리"),
                                                                                                                                                                 new System.Windows.Forms.TreeNode("사업장마감")})});
			this.Treeview_main.SelectedImageIndex = -1;
			this.Treeview_main.Size = new System.Drawing.Size(288, 132);
			this.Treeview_main.TabIndex = 0;
			this.Treeview_main.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.Treeview_main_AfterCheck);
			// 
			// Button_allcheck
			// 
			this.Button_allcheck.Location = new System.Drawing.Point(300, 20);
			this.Button_allcheck.Name = "Button_allcheck";
			this.Button_allcheck.Size = new System.Drawing.Size(88, 22);
			this.Button_allcheck.TabIndex = 1;
			this.Button_allcheck.Text = "전체선택(&W)";
			this.Button_allcheck.Click += new System.EventHandler(this.Button_allcheck_Click);
			// 
			// Button_nocheck
			// 
			this.Button_nocheck.Location = new System.Drawing.Point(300, 44);
			this.Button_nocheck.Name = "Button_nocheck";
			this.Button_nocheck.Size = new System.Drawing.Size(88, 22);
			this.Button_nocheck.TabIndex = 2;
			this.Button_nocheck.Text = "전부취소(&E)";
			this.Button_nocheck.Click += new System.EventHandler(this.Button_nocheck_Click);
			// 
			// Button_open
			// 
			this.Button_open.Location = new System.Drawing.Point(300, 68);
			this.Button_open.Name = "Button_open";
			this.Button_open.Size = new System.Drawing.Size(88, 22);
			this.Button_open.TabIndex = 3;
			this.Button_open.Text = "전체열기(&R)";
			this.Button_open.Click += new System.EventHandler(this.Button_open_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Textbox_status);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.Listbox__num);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.Textbox_u_num);
			this.groupBox2.Controls.Add(this.Button_addpart);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.Textbox_uname);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.Textbox_upass);
			this.groupBox2.Controls.Add(this.Combobox_part_num);
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(396, 164);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "기본정보";
			// 
			// Textbox_status
			// 
			this.Textbox_status.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_status.Location = new System.Drawing.Point(90, 128);
			this.Textbox_status.MaxLength = 12;
			this.Textbox_status.Name = "Textbox_status";
			this.Textbox_status.Size = new System.Drawing.Size(120, 21);
			this.Textbox_status.TabIndex = 5;
			this.Textbox_status.Text = "";
			this.Textbox_status.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_status_KeyPress);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(40, 128);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(48, 24);
			this.label10.TabIndex = 27;
			this.label10.Text = "직책:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Group
			// 
			this.Group.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.Group.Controls.Add(this.Treeview_main);
			this.Group.Controls.Add(this.Button_allcheck);
			this.Group.Controls.Add(this.Button_nocheck);
			this.Group.Controls.Add(this.Button_open);
			this.Group.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.Group.Location = new System.Drawing.Point(8, 8);
			this.Group.Name = "Group";
			this.Group.Size = new System.Drawing.Size(396, 164);
			this.Group.TabIndex = 2;
			this.Group.TabStop = false;
			this.Group.Text = "사용자 권한설정";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Textbox_zipcode);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.Textbox_uphone);
			this.groupBox1.Controls.Add(this.Textbox_uaddress2);
			this.groupBox1.Controls.Add(this.Button_address_search);
			this.groupBox1.Controls.Add(this.Textbox_ucellphone);
			this.groupBox1.Controls.Add(this.Textbox_uaddress1);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(396, 164);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "연락처";
			// 
			// Textbox_zipcode
			// 
			this.Textbox_zipcode.Location = new System.Drawing.Point(90, 76);
			this.Textbox_zipcode.MaxLength = 8;
			this.Textbox_zipcode.Name = "Textbox_zipcode";
			this.Textbox_zipcode.Size = new System.Drawing.Size(52, 21);
			this.Textbox_zipcode.TabIndex = 33;
			this.Textbox_zipcode.Text = "";
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(16, 208);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(260, 14);
			this.Label_option.TabIndex = 15;
			this.Label_option.Text = "새로운 사용자(사원)을 등록합니다.";
			// 
			// Button_clear
			// 
			this.Button_clear.Location = new System.Drawing.Point(348, 232);
			this.Button_clear.Name = "Button_clear";
			this.Button_clear.TabIndex = 8;
			this.Button_clear.Text = "취소";
			this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.tabControl1.Location = new System.Drawing.Point(5, 4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(420, 224);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.Enter += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(412, 199);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "기본정보";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.Group);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(412, 199);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "사용권한";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(412, 199);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "연락처";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.groupBox3);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(412, 199);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "기타";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.Textbox_memo);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.Textbox_uresno);
			this.groupBox3.Controls.Add(this.DateTime_udate);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(396, 164);
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "기타";
			// 
			// Textbox_memo
			// 
			this.Textbox_memo.Location = new System.Drawing.Point(90, 76);
			this.Textbox_memo.MaxLength = 0;
			this.Textbox_memo.Multiline = true;
			this.Textbox_memo.Name = "Textbox_memo";
			this.Textbox_memo.Size = new System.Drawing.Size(272, 72);
			this.Textbox_memo.TabIndex = 2;
			this.Textbox_memo.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(38, 76);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(48, 23);
			this.label11.TabIndex = 17;
			this.label11.Text = "메모:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Button_addinput
			// 
			this.Button_addinput.Location = new System.Drawing.Point(188, 232);
			this.Button_addinput.Name = "Button_addinput";
			this.Button_addinput.TabIndex = 6;
			this.Button_addinput.Text = "저장후추가";
			this.Button_addinput.Click += new System.EventHandler(this.Button_addinput_Click);
			// 
			// INPUTUSER
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(432, 264);
			this.Controls.Add(this.Label_option);
			this.Controls.Add(this.Button_addinput);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.Button_clear);
			this.Controls.Add(this.Button_input);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTUSER";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "사용자(사원) 정보입력";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTUSER_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTUSER_KeyUp);
			this.groupBox2.ResumeLayout(false);
			this.Group.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		//부서 추가버튼
		private void Button_addpart_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the department entry dialog modally; the department list is reloaded only
				// when it returns OK.
				INPUTUPART input = new INPUTUPART(Dbconn);
				if(input.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					Load_partname();
				}
				// Same connection step as the new-record constructor, run after the dialog has
				// used this Dbconn.
				if(Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
		}

		//유저 주소를 찾기위한 버튼
		private void Button_address_search_Click(object sender, System.EventArgs e)
		{
			// Only starts the navigation; the zip code and address are filled in later by
			// Browser_NavigateComplete.
			Browser.Navigate("http://www.zipsearch.example/zipcode.html");//This code will cause the document to load
			form_exit = false;
		}

		//유저코드를 입력할 때의 이벤트
		private void Textbox_u_num_TextChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the suggestion list on every edit. Row 0 is a status line, and it is
			// switched to the exists message when a returned code equals the typed text, compared
			// without case. The rest of the rows are next-code suggestions.
			int len = 0;
			int num = 0;
			//검색할 때마다 코드 Listbox Clear시킴
			Listbox__num.Items.Clear();
			Listbox__num.Hide();
			Listbox__num.Height = 20;
			if(this.Textbox_u_num.Text.Trim() != "")
			{
				try
				{
					Listbox__num.Items.Insert(0, "(입력가능한 코드입니다.)");
				
					string num_len;
					DataTable sdt = Dbconn.Db_load_num(this.Textbox_u_num.Text.Trim(),"Users","ucode");//num부터 value 열들을 탐색해서 데이터 테이블에 넣어줌
					if(sdt.Rows.Count != 0)
					{
						// The list is only made tall enough to show suggestions when the lookup
						// returned rows.
						Listbox__num.Height = 50;
						for(int i = 0; i < sdt.Rows.Count; i++)
						{
							if(this.Textbox_u_num.Text.ToLower() == sdt.Rows[i][0].ToString().ToLower())
							{
								Listbox__num.Items[0] = "(존재하는 코드입니다.)";
							}
							else if(Check_int(sdt.Rows[i][0].ToString().Substring(this.Textbox_u_num.TextLength)))
							{
								// Suggests the next code by adding 1 to the numeric tail and
								// padding it with zeros to the old width: typing "A" with stored
								// "A009" gives tail "009", len 3, 9+1=10, "10" padded to "010",
								// suggestion "A010"; a tail "99" gives "100" with no padding.
								len = sdt.Rows[i][0].ToString().Substring(this.Textbox_u_num.TextLength).Length;

								num = Convert.ToInt32(sdt.Rows[i][0].ToString().Substring(this.Textbox_u_num.TextLength)) + 1;
								num_len = num.ToString();
								num = num_len.Length;

								for(int v = 0; v < len - num; v++)
								{
									num_len = "0" + num_len;
								}
								Listbox__num.Items.Add(this.Textbox_u_num.Text + num_len);
							}
						}
					}
				}
				catch(Exception e1)
				{
					exception(e1.ToString());
				}
				// Shown even when the lookup threw, then holding only the status row.
				Listbox__num.Show();
			}
		}
	
		//문자열이 숫자로만 이루어졌는지 Check
		private bool Check_int(string str)
		{
			// True only if every character passes Char.IsNumber, which accepts any Unicode numeric
			// character; an empty string returns true.
			for(int i = 0; i < str.Length; i++)
			{
				if(!Char.IsNumber(str, i))
					return false;
			}
			return true;
		}

		private void Textbox_u_num_Leave(object sender, System.EventArgs e)
		{
			// Keeps the list open when focus went into it, for example through the Down key in
			// Textbox_u_num_KeyDown.
			if(!Listbox__num.Focused)
			{
				Listbox__num.Hide();
			} 
		}

		private void Textbox_u_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Puts the code box back into Alpha IME mode on every key down, even if the user
			// switched modes.
			if(((TextBox)sender).ImeMode != System.Windows.Forms.ImeMode.Alpha)
			{
				((TextBox)sender).ImeMode =  System.Windows.Forms.ImeMode.Alpha;
			}
			if(e.KeyCode == Keys.Down)
			{
				Listbox__num.Focus();
			}
		}

		private void LIstbox__num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Any key pressed in the list accepts the selected suggestion, except row 0, the
				// status line, which sends focus back to the code box.
				if(Listbox__num.SelectedIndex != 0)
				{
					this.Textbox_u_num.Text = Listbox__num.SelectedItem.ToString();
					this.Textbox_uname.Focus();
					Listbox__num.Hide();
				}
				else
				{
					this.Textbox_u_num.Focus();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Depth-first walk that appends each unchecked node's text and a comma to ulevel:
		/// unchecked "A" and "B" give "A,B,". The recursion only ever returns null, so every node
		/// is visited.
		/// </summary>
		public TreeNode search(TreeNodeCollection aNodes)
		{
			try
			{
				foreach(TreeNode aTreeNode in aNodes)
				{
					if(!aTreeNode.Checked)
					{
						ulevel = ulevel + aTreeNode.Text + ",";
					}
											
					TreeNode resultNode = search(aTreeNode.Nodes);
					if(resultNode != null)
					{
						return resultNode;
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}

			return null;
		}

		//저장버튼을 눌렀을 때 저장이 되도록 하는 이벤트
		private void Button_input_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Stays "0" when no department is selected, because SelectedValue.ToString() then
				// throws and the error is only logged.
				string partnum = "0";

				try
				{
					partnum = this.Combobox_part_num.SelectedValue.ToString();
				}
				catch(Exception ee)
				{
					this.exception(ee.ToString());
				}
				if(check_require() )
				{
					// The permission list is built only after the required fields pass.
					this.search(this.Treeview_main.Nodes);
					if(ulevel != null && ulevel.Length > 0)
					{
						ulevel.Substring(0, ulevel.Length - 1);
					}
				
					// The "u" date format begins with yyyy-MM-dd, so Substring(0, 10) keeps just
					// the date part.
					if(Dbconn.Db_user_input(Textbox_u_num.Text, Textbox_upass.Text, partnum, Textbox_uname.Text, Textbox_uphone.Text, Textbox_ucellphone.Text, Textbox_uaddress1.Text, Textbox_uaddress2.Text, Textbox_uresno.Text, DateTime_udate.Value.ToString("u").Substring(0, 10), 0, ulevel, this.num, _num, Textbox_status.Text, Textbox_memo.Text, Textbox_zipcode.Text))
					{
						// Set before Close so INPUTUSER_Closing does not ask about unsaved data.
						form_exit = true;
					
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
					else
					{
						MessageBox.Show("입력되지 않았습니다. 입력값을 다시 한번 확인해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		//저장하기전에 입력하여야할 값이 비었을 경우에는 false, 모두 입력했을 경우 true를 출력
		private bool check_require()
		{
			// Only the code and the name are required; text of spaces alone counts as empty.
			if(this.Textbox_u_num.Text.Trim() == "" || this.Textbox_uname.Text.Trim() == "")
			{
				MessageBox.Show("필요한 값이 전부 입력되지 않았습니다.");
				return false;
			}
			return true;
		}

		//유저코드를 눌렀을 때 상세하게 정보를 볼 수 있도록 하는 함수...
		public void update_fill(int number)
		{
			// Array layout from Db_user_load: 0 code, 1 password, 2 department value, 3 name, 4
			// phone, 5 cell phone, 6 and 7 address lines, 8 the 주민등록번호 field, 9 date, 11
			// permission list, 12 status, 13 memo, 14 zip code; 10 decides whether 11 is applied.
			string[] sarr = new String[15];
			int i;

			try
			{
				this.num = number;

				sarr = Dbconn.Db_user_load(number);
				Textbox_u_num.Text = sarr[0];
				_num = sarr[0];
				Textbox_upass.Text = sarr[1];

				// Matches dt column 1, the combo's value member, against sarr[2]; with no match
				// the combo keeps its current selection.
				for(i = 0; i < dt.Rows.Count; i++)
				{
					if(this.dt.Rows[i][1].ToString() == sarr[2])
					{
						Combobox_part_num.SelectedIndex = i;
						break;
					}
				}
				Textbox_uname.Text = sarr[3];
				Textbox_uphone.Text = sarr[4];
				Textbox_ucellphone.Text = sarr[5];
				Textbox_uaddress1.Text = sarr[6];
				Textbox_uaddress2.Text = sarr[7];
				Textbox_uresno.Text = sarr[8];
				DateTime_udate.Value = Convert.ToDateTime(sarr[9]);
				Textbox_status.Text = sarr[12];
				Textbox_memo.Text = sarr[13];
				Textbox_zipcode.Text = sarr[14];
			
				Listbox__num.Visible = false;

				// Every node is checked first and then each name in the stored list is unchecked,
				// the reverse of how search() builds ulevel; the empty entry after the trailing
				// comma matches no node.
				this.SearchNode(this.Treeview_main, true);
				if(sarr[10] != "")
				{
					string[] strlst = sarr[11].Split(',');
					for(i = 0; i < strlst.Length; i++)
					{
						checkNode(Treeview_main, strlst[i]);
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			this.Textbox_u_num.Focus();
			// Set after the tree calls above, whose AfterCheck events set form_exit false.
			this.form_exit = true;
		}

		public TreeNode checkNode(TreeView aTreeView, string name)
		{
			return check(aTreeView.Nodes, name);
		}
	
		/// <summary>
		/// Unchecks every node at any depth whose text equals name, so repeated texts under
		/// different parents are all unchecked; it only ever returns null.
		/// </summary>
		public TreeNode check(TreeNodeCollection aNodes, string name)
		{
			try
			{
				foreach(TreeNode aTreeNode in aNodes)
				{
					if(aTreeNode.Text == name)
					{
						aTreeNode.Checked = false;
					}

					TreeNode resultNode = check(aTreeNode.Nodes, name);
					if(resultNode != null)
					{
						return resultNode;
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}

			return null;
		}

		private void Button_open_Click(object sender, System.EventArgs e)
		{
			// The toggle is keyed on the button's own text, so this string must match the designer
			// text exactly.
			if(this.Button_open.Text == "전체열기(&R)")
			{
				Treeview_main.ExpandAll();
				this.Button_open.Text = "전체닫기(&R)";
			}	
			else
			{
				Treeview_main.CollapseAll();
				this.Button_open.Text = "전체열기(&R)";
			}

		}

		//모든 권한을 준다.
		private void Button_allcheck_Click(object sender, System.EventArgs e)
		{
			form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			SearchNode(this.Treeview_main, true);
		}

		//모든 권한을 없앤다...
		private void Button_nocheck_Click(object sender, System.EventArgs e)
		{
			form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			SearchNode(this.Treeview_main, false);
		}

		//Tree의 모든 노드를 check시키는 함수
		public TreeNode SearchNode(TreeView aTreeView, bool check)
		{
			return SearchNode(aTreeView.Nodes, check);
		}

		private void Button_addinput_Click(object sender, System.EventArgs e)
		{
			try
			{
				string partnum = "0";
				try
				{
					partnum = this.Combobox_part_num.SelectedValue.ToString();
				}
				catch(Exception ee)
				{
					this.exception(ee.ToString());
				}
				if(check_require() )
				{
					this.search(this.Treeview_main.Nodes);
					if(ulevel != null && ulevel.Length > 0)
					{
						ulevel.Substring(0, ulevel.Length - 1);
					}
				
					if(Dbconn.Db_user_input(Textbox_u_num.Text, Textbox_upass.Text, partnum, Textbox_uname.Text, Textbox_uphone.Text, Textbox_ucellphone.Text, Textbox_uaddress1.Text, Textbox_uaddress2.Text, Textbox_uresno.Text, DateTime_udate.Value.ToString("u").Substring(0, 10), 0, ulevel, this.num, _num, Textbox_status.Text, Textbox_memo.Text, Textbox_zipcode.Text))
					{
						// When the owner form is INPUTBASIC its search handler is run again to
						// refresh its list; either way the form is cleared for the next entry
						// instead of closing.
						if(this.Owner.Name == "INPUTBASIC")
						{
							((INPUTBASIC)Owner).Button_search_Click(sender, e);
							clear();//입력폼 클리어 시켜줌!!(추가및 수정을 동시에 하지 않는 이상 update()는 인식하지 않으므로...)

							form_exit = true;
						}
						else
						{
							form_exit = true;
							clear();
						}
					}
					else
					{
						MessageBox.Show("입력되지 않았습니다. 입력값을 다시 한번 확인해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		//Cancel
		private void Button_clear_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Enter moves focus to the next field; any other key marks the form unsaved, as in the
		/// other KeyPress handlers below.
		/// </summary>
		private void Textbox_uresno_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				DateTime_udate.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		/// <summary>
		/// Enter chain on the first tab: code, name, password, department, status, then the
		/// save-and-add button; the contact tab runs phone, cell phone, address, detail address,
		/// then save.
		/// </summary>
		private void Textbox_u_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				Textbox_uname.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		//종료 전에 저장되지 않았다고 MessageBox창을 띄워줌. Close할 때...
		private void INPUTUSER_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When Dbconn.message is true the prompt is skipped; otherwise any answer but Yes
			// cancels the close.
			if(Dbconn.message == false)
			{
				if(!this.form_exit)
				{
					if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					{
						e.Cancel = true;
					}
				}
			}
		}

		//Key Event
		private void INPUTUSER_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Works form-wide because KeyPreview is true: Escape closes, F1 opens the help file,
			// Ctrl+S, Ctrl+R and Ctrl+N act as the save, expand and save-and-add buttons, and
			// Ctrl+W and Ctrl+E work only while both permission buttons are enabled.
			try
			{
				//Escape Button
				if(e.KeyCode == Keys.Escape)
				{
					this.Close();
				}
				//F1 Button
				else if(e.KeyCode == Keys.F1)
				{
					System.Windows.Forms.Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, "사원등록");
				}
				if(e.Control)
				{
					if(e.KeyCode == Keys.S)
					{
						this.Button_input_Click(sender, e);
					}
					else if(e.KeyCode == Keys.R)
					{
						this.Button_open_Click(sender, e);
					}
					else if(e.KeyCode == Keys.N)
					{
						this.Button_addinput_Click(sender, e);
					}
					else if(this.Button_allcheck.Enabled && this.Button_nocheck.Enabled)
					{
						if(e.KeyCode == Keys.W)
						{
							this.Button_allcheck_Click(sender, e);
						}
						else if(e.KeyCode == Keys.E)
						{
							this.Button_nocheck_Click(sender, e);
						}
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void DateTime_udate_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_memo.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_uaddress2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Button_input.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Button_address_search_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_uaddress2.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_uaddress1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_uaddress2.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_ucellphone_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_uaddress1.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_uphone_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_ucellphone.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Combobox_part_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_status.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_status_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Button_addinput.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_upass_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Combobox_part_num.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		private void Textbox_uname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.Textbox_upass.Focus();
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		/// <summary>
		/// With a node selected, copies its new state to its direct children; each child's change
		/// raises AfterCheck again, so grandchildren follow. With no selected node, such as during
		/// SearchNode at startup, it only marks the form unsaved.
		/// </summary>
		private void Treeview_main_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(Treeview_main.SelectedNode != null)
			{
				ckeck = e.Node.Checked;

				if(e.Node.Nodes.Count > 0)
				{
					for(int i = 0; i < e.Node.Nodes.Count; i++)
					{
						e.Node.Nodes[i].Checked = ckeck;
					}
				}
			}
			else
			{
				this.form_exit = false;//프로그램 종료 이벤트가 일어내서 저장되지 않았다는 메세지를 보여주기 위해 설정
			}
		}

		/// <summary>
		/// Sets every node at every depth to check; the recursion only ever returns null, so the
		/// whole tree is visited.
		/// </summary>
		public TreeNode SearchNode(TreeNodeCollection aNodes, bool check)
		{
			try
			{
				foreach(TreeNode aTreeNode in aNodes)
				{
					aTreeNode.Checked = check;
					TreeNode resultNode = SearchNode(aTreeNode.Nodes, check);
					if(resultNode != null)
					{
						return resultNode;
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}

			return null;
		}

		private void clear()
		{
			// Returns to new-record state so the next save is a new record; the department, date
			// and _num are left as they are.
			num = -1;
			ulevel = "";
			Textbox_u_num.Text = "";
			Textbox_uaddress1.Text = "";
			Textbox_uaddress2.Text = "";
			Textbox_ucellphone.Text = "";
			Textbox_uname.Text = "";
			Textbox_upass.Text = "";
			Textbox_uphone.Text = "";
			Textbox_uresno.Text = "";
			Textbox_status.Text = "";
			Textbox_memo.Text = "";
			Textbox_zipcode.Text = "";
			SearchNode(this.Treeview_main, true);
			this.Textbox_u_num.Focus();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Indexes follow the order pages were added to tabControl1, not their names: 0 basic
			// info, 1 permissions, 2 contact, 3 other.
			if(tabControl1.SelectedIndex == 0)
			{
				this.Textbox_u_num.Focus();
			}
			else if(tabControl1.SelectedIndex == 1)
			{
				this.Treeview_main.Focus();
			}
			else if(tabControl1.SelectedIndex == 2)
			{
				this.Textbox_uphone.Focus();
			}
			else if(tabControl1.SelectedIndex == 3)
			{
				this.Textbox_uresno.Focus();
			}
		}

		private void DateTime_udate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.F12)
				{
					// F12 sends a fixed message with fixed arguments to the picker's window
					// handle.
					SendMessage(((DateTimePicker)sender).Handle, 0x100, 0x73, 0x3e0001);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Combobox_part_num_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F12)
			{
				// F12 on the department box opens the department dialog, the same as its "..."
				// button.
				Button_addpart_Click(sender, e);
			}
		}

		private void Textbox_uaddress1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F12)
			{
				// F12 in the address box starts the address lookup, the same as its "..." button.
				Button_address_search_Click(sender, e);
			}
		}

		private void exception(string ee)
		{
			try
			{
				// Appends a timestamped row to the "log" table, column "list", in err.log beside
				// the executable; the file is read first so earlier rows are kept, and any failure
				// is swallowed so logging never throws back to the caller.
				DataSet errds = new DataSet();
				if(new FileInfo(Application.StartupPath + "\\err.log").Exists)
				{
					errds.ReadXml(Application.StartupPath + "\\err.log");
				}
				if(!errds.Tables.Contains("log"))
				{
					errds.Tables.Add("log");
				}
				if(!errds.Tables["log"].Columns.Contains("list"))
				{
					errds.Tables["log"].Columns.Add("list");
				}
				DataRow dr = errds.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				errds.Tables["log"].Rows.Add(dr);
				errds.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch{}
		}

		private void Listbox__num_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Index 0 is the status row and -1 is no selection; in both cases the list just closes
			// and the code is left unchanged.
			if(Listbox__num.SelectedIndex > 0)
			{
				this.Textbox_u_num.Text = Listbox__num.SelectedItem.ToString();
				Listbox__num.Visible = false;
				this.Textbox_uname.Focus();
			}
			else
			{
				Listbox__num.Visible = false;
				this.Textbox_uname.Focus();
			}
		}

		private void Browser_NavigateComplete(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
		{
			try
			{

				string strzip = "";//우편번호
				string straddr1 = "";//주소
				string straddr2 = "";

				// Acts only when the last URL segment, slash included, is "/zipcode2.php"; other
				// pages loaded by the browser are ignored.
				if(Browser.LocationURL.Substring(Browser.LocationURL.LastIndexOf('/')) == "/zipcode2.php")//Is the address result page?
				{
					mshtml.IHTMLDocument2 myDoc = (mshtml.IHTMLDocument2)Browser.Document; //Cast to a "Document Object Model (DOM)"
				
					mshtml.IHTMLElementCollection collr = myDoc.all;
					foreach (mshtml.IHTMLElement tag in collr)
					{
						// Reads named INPUT elements: postcode1 and postcode2 are joined with "-"
						// and the address field becomes the first address line; the detail line is
						// cleared for the user to type.
						if(tag.tagName == "INPUT")
						{
							if(tag.getAttribute("name", 0).ToString().Trim() == "sample6_postcode1")
							{
								strzip = tag.getAttribute("value", 0).ToString();
							}
							else if(tag.getAttribute("name", 0).ToString().Trim() == "sample6_postcode2")
							{
								strzip = strzip + "-" + tag.getAttribute("value", 0).ToString();
							}
							else if(tag.getAttribute("name", 0).ToString().Trim() == "sample6_address")
							{
								straddr1 = tag.getAttribute("value", 0).ToString();
							}
						}
					}
					this.Textbox_zipcode.Text = strzip;
					this.Textbox_uaddress1.Text = straddr1;
					this.Textbox_uaddress2.Text = straddr2;

					this.Textbox_uaddress2.Focus();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
	}
}
