using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// 주 창(MDI). 시작할 때 라이선스(체험판)를 확인하고 config.xml을 올리며 사업장의 office.mdb를 연다.
	/// 메뉴는 각 창을 Menu_click의 이름으로 열고, 아래 목록은 작업일자의 전표를 보여준다.
	/// </summary>
	public class MAIN : System.Windows.Forms.Form
	{
		private DBCONN Dbconn;
		private SYSCHECK Syscheck;
		private int ins;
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
			new string[] { "파일", "종료" },
		};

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
				Dbconn = new DBCONN(true);
				Dbconn.ins = ins;
				Dbconn.Check_config_version();
				this.Text = "판매재고관리 - " + Dbconn.office_title + (ins <= 0 ? " (체험판)" : "");
				start_reflash();
			}
			catch (Exception ee)
			{
				exception(ee.ToString());
			}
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
				switch (name)
				{
					case "종료":
						this.Close();
						return;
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
			if (form == null) return;
			forms[name] = form;
			form.MdiParent = this;
			form.Show();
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

		private void MAIN_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (MessageBox.Show("프로그램을 종료하시겠습니까?", "종료", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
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
			this.IsMdiContainer = true;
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
