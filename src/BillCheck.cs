/*
 * Shows a topmost alert window with two lists: today's schedule entries and bills returned by a
 * due-date query. Both lists are filled from DBCONN5 while the form is being constructed. The
 * constructor styles the controls, builds the columns and then loads the data, in that order. Any
 * failure is appended to an XML error log beside the executable rather than shown to the user.
 * Double-clicking a bill row and pressing the bill button both hand navigation to the main form.
 * Collect_Log writes menu names to a MySQL table through one shared static connection and command.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace selvalin
{
	/// <summary>
	/// Summary description for BillAlert.
	/// </summary>
	public class BillAlert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView Listview_bill;
		private System.Windows.Forms.Button Button_billl;

		/// <summary>
		/// The main form positions this window, and every navigation action is delegated to it.
		/// </summary>
		private MAIN main;
		private DBCONN Dbconn;
		private DBCONN5 Dbconn5;
		private string id;
		private DataTable dt_bill;
		private DataTable dt_diary;

        /// <summary>
        /// After fill_data this holds the diary rows plus the bill rows. If get_diary_alert throws,
        /// the bill query is skipped and the count stays 0.
        /// </summary>
        public int count = 0;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
        private Label label2;
        private ListView Listview_daily;
        private Button button1;
		private System.ComponentModel.Container components = null;

		public BillAlert(MAIN mainform,string id,DBCONN Dbconn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			try
			{
				// DBCONN5 reuses the passed DBCONN's OleDb connection. A null Dbconn throws here,
				// which is only logged and leaves an empty form.
				Dbconn5 = new DBCONN5(Dbconn.Oledbconn);

				main = mainform;
				this.Dbconn = Dbconn;
				this.id = id;

				// first_set clears the lists and defines the columns before fill_data appends
				// rows, so the sub-item positions line up with the headers.
				style(this);
				first_set();
				fill_data();

                this.StartPosition = FormStartPosition.Manual;
                // The position uses the main form's size but not its location. For example, a
                // 1024x768 main form places this window at screen point (554, 308).
                this.Location = new System.Drawing.Point(main.Width - 470, main.Height - 460);

               
			}
			catch(Exception e)
			{
				// The error is logged only, so the constructor still finishes and the form may
				// appear partly filled.
				exception(e.ToString());
				return;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Listview_bill = new System.Windows.Forms.ListView();
            label1 = new System.Windows.Forms.Label();
            Button_billl = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            Listview_daily = new System.Windows.Forms.ListView();
            label2 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // Listview_bill
            // 
            Listview_bill.FullRowSelect = true;
            Listview_bill.GridLines = true;
            Listview_bill.Location = new System.Drawing.Point(8, 44);
            Listview_bill.MultiSelect = false;
            Listview_bill.Name = "Listview_bill";
            Listview_bill.Size = new System.Drawing.Size(400, 136);
            Listview_bill.TabIndex = 1;
            Listview_bill.View = System.Windows.Forms.View.SmallIcon;
            Listview_bill.DoubleClick += new System.EventHandler(Listview_bill_DoubleClick);
            // 
            // label1
            // 
            label1.ForeColor = System.Drawing.SystemColors.ControlText;
            label1.Location = new System.Drawing.Point(12, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(260, 16);
            label1.TabIndex = 0;
            label1.Text = "만기일이 지난 미결제 어음의 리스트 입니다.";
            // 
            // Button_billl
            // 
            Button_billl.ForeColor = System.Drawing.SystemColors.ControlText;
            Button_billl.Location = new System.Drawing.Point(324, 16);
            Button_billl.Name = "Button_billl";
            Button_billl.Size = new System.Drawing.Size(80, 24);
            Button_billl.TabIndex = 2;
            Button_billl.Text = "어음처리";
            Button_billl.Click += new System.EventHandler(Button_billl_Click);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(Listview_bill);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(Button_billl);
            groupBox1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            groupBox1.Location = new System.Drawing.Point(16, 200);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(420, 192);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "어음 만기일";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(button1);
            groupBox2.Controls.Add(Listview_daily);
            groupBox2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            groupBox2.Location = new System.Drawing.Point(16, 12);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(420, 172);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "오늘의 일정";
            // 
            // Listview_daily
            // 
            Listview_daily.FullRowSelect = true;
            Listview_daily.GridLines = true;
            Listview_daily.Location = new System.Drawing.Point(8, 44);
            Listview_daily.MultiSelect = false;
            Listview_daily.Name = "Listview_daily";
            Listview_daily.Size = new System.Drawing.Size(400, 116);
            Listview_daily.TabIndex = 1;
            Listview_daily.View = System.Windows.Forms.View.SmallIcon;
            // 
            // label2
            // 
            label2.ForeColor = System.Drawing.SystemColors.ControlText;
            label2.Location = new System.Drawing.Point(12, 20);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(260, 16);
            label2.TabIndex = 3;
            label2.Text = "오늘 예정된 일정 리스트 입니다.";
            // 
            // button1
            // 
            button1.ForeColor = System.Drawing.SystemColors.ControlText;
            button1.Location = new System.Drawing.Point(326, 16);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(80, 24);
            button1.TabIndex = 4;
            button1.Text = "일정확인";
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // BillAlert
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(450, 404);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BillAlert";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "알림";
            TopMost = true;
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }
		#endregion
		/// <summary>
		/// Walks the whole control tree recursively, giving buttons and labels the system flat
		/// style.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach (Control c in parent.Controls)
				{
					// 폼 스타일
					Button btn = c as Button;
					// 버튼 스타일
					GroupBox gb = c as GroupBox;
					// 그룹박스 스타일
					Label lbl = c as Label;
					// 라벨 스타일
					if(btn!=null)
					{
						btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}
					if(lbl!=null)
					{
						lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}
					// Group boxes keep the ActiveCaption title colour set in InitializeComponent,
					// while every other control gets black text.
					if(gb==null)
						c.ForeColor = Color.Black;

					style(c);
				}
			}
			catch(Exception e)
			{
				// An exception stops the remaining siblings at this level and is logged.
				exception(e.ToString());
				return;
			}
		}

		private void first_set()
		{
            Listview_daily.View = System.Windows.Forms.View.Details;
            Listview_daily.Columns.Clear();
            Listview_daily.Items.Clear();
            Listview_daily.Columns.Add("No", 40, HorizontalAlignment.Center);
            Listview_daily.Columns.Add("날짜", 100, HorizontalAlignment.Left);
            Listview_daily.Columns.Add("일정", 100, HorizontalAlignment.Left);
            Listview_daily.Columns.Add("중요", 60, HorizontalAlignment.Left);
            Listview_daily.Columns.Add("진행도", 70, HorizontalAlignment.Left);

			Listview_bill.View = System.Windows.Forms.View.Details;
			Listview_bill.Columns.Clear();
			Listview_bill.Items.Clear();
			Listview_bill.Columns.Add("구분",60,HorizontalAlignment.Center);
			Listview_bill.Columns.Add("만기일",80,HorizontalAlignment.Center);
			Listview_bill.Columns.Add("어음번호",80,HorizontalAlignment.Center);
			Listview_bill.Columns.Add("금액",70,HorizontalAlignment.Center);
			Listview_bill.Columns.Add("거래처",100,HorizontalAlignment.Center);
			// This zero-width column hides the linked record number that the double-click handler
			// reads as SubItems[5]. The bill query's sixth column must therefore hold that number.
			Listview_bill.Columns.Add("onum",0,HorizontalAlignment.Center);

			
		}
        private void fill_data()
        {
            try
            {
                dt_diary = new DataTable("diary");
                dt_diary = Dbconn5.get_diary_alert();
                count = dt_diary.Rows.Count;
                if (dt_diary.Rows.Count != 0)
                {
                    for (int i = 0; i < dt_diary.Rows.Count; i++)
                    {
                        // Column 0 of each row becomes the item text and the remaining columns
                        // become sub-items in result order. The query's column order must match
                        // the headers.
                        ListViewItem li = new ListViewItem(dt_diary.Rows[i][0].ToString());
                        for (int j = 1; j < dt_diary.Columns.Count; j++)
                        {
                            li.SubItems.Add(dt_diary.Rows[i][j].ToString());
                        }
                        Listview_daily.Items.Add(li);
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
                return;
            }


			try
			{
				dt_bill = new DataTable("bill");
                // Today's date is passed as a current-culture short-date string, so the query
                // receives whatever format that culture produces.
                dt_bill = Dbconn5.get_bill_alert(DateTime.Now.ToShortDateString());
                count = count + dt_bill.Rows.Count;
				if(dt_bill.Rows.Count != 0)
					for(int i=0;i<dt_bill.Rows.Count;i++)
					{
						ListViewItem li = new ListViewItem(dt_bill.Rows[i][0].ToString());
						for(int j=1;j<dt_bill.Columns.Count;j++)
						{
							li.SubItems.Add(dt_bill.Rows[i][j].ToString());
						}
						Listview_bill.Items.Add(li);
					}
				
			}
			catch(Exception e)
			{
				exception(e.ToString());
				return;
			}

		}
		
		// 어음처리 
		private void diagram_show(string name)
		{
			main.Menu_click(name);
		}

		private void Listview_bill_DoubleClick(object sender, System.EventArgs e)
		{
			// 해당 어음 수정
			try
			{
				if(Listview_bill.SelectedItems.Count != 0)
				{
					string js = "";
					string jtype = "";

					// An empty value or "0" means there is no linked record, so js and jtype stay
					// empty.
					if(Listview_bill.SelectedItems[0].SubItems[5].Text !="" && Listview_bill.SelectedItems[0].SubItems[5].Text != "0")
					{
						// Convert.ToInt32 throws on non-numeric text, and the catch below logs it.
						// For example, a result starting with "A" and "B" gives js "A,B" and jtype
						// "B".
						string [] str = Dbconn.Db_office_load(Convert.ToInt32(Listview_bill.SelectedItems[0].SubItems[5].Text));
						js = str[0]+","+str[1];
						jtype = str[1];
					}

					// The second argument is the column 1 text, then a comma, then the column 0
					// text.
					main.diagram_show_link("어음만기일명세서",Listview_bill.SelectedItems[0].SubItems[1].Text+","+Listview_bill.SelectedItems[0].SubItems[0].Text,jtype,js);
				}
			}
			catch(Exception exp)
			{
				exception(exp.ToString());
				return;
			}
		}

		private void Button_billl_Click(object sender, System.EventArgs e)
		{
			main.Menu_click("입출금전표");
		}
        /// <summary>
        /// Appends one entry to err.log in the startup folder. The whole file is read into a
        /// DataSet and rewritten each time, so cost grows with the log's size.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet Ds = new DataSet();

                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    Ds.ReadXml(Application.StartupPath + "\\err.log");
                }
                // The table and column are created when the file is missing or lacks them, so the
                // first entry still gets a place to go.
                if (!Ds.Tables.Contains("log"))
                {
                    Ds.Tables.Add("log");
                }
                if (!Ds.Tables["log"].Columns.Contains("list"))
                {
                    Ds.Tables["log"].Columns.Add("list");
                }

                DataRow Dr = Ds.Tables["log"].NewRow();
                // Each entry is the current time, a newline, then the error text.
                Dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                Ds.Tables["log"].Rows.Add(Dr);

                // Any failure while reading or writing the log is swallowed, so logging can never
                // raise a further error.
                Ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts a program from the application's startup folder. A missing file or start
                // failure is ignored.
                System.Diagnostics.Process.Start(Application.StartupPath.ToString() + "\\easy_dm.exe");
            }
            catch
            {
                
            }
        }

    }


    public class Collect_Log
    {
        public static string strVersion = "";
        public static string uuid = "";

        static MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection("SERVER=" + DBCONN.server + ";Database=easypanme_userdata;Uid=<DB_USER>;Pwd=<DB_PASSWORD>");
        static MySql.Data.MySqlClient.MySqlCommand comm = new MySql.Data.MySqlClient.MySqlCommand();

        /// <summary>
        /// The shared command gets its connection only here. An instance must be created before
        /// MenuClick can insert anything; otherwise the insert throws and is silently swallowed.
        /// </summary>
        public Collect_Log()
        {
            comm.Connection = conn;
        }

        public static void MenuClick(string strMenuName)
        {
            // An empty version turns logging off entirely.
            if (strVersion == "")
                return;

            try
            {
                conn.Open();

                comm.CommandText = "INSERT INTO log_menu (version, KEY_UUID, menu_name) VALUES(@version,@uuid,@menu_name);";
                // The command is shared across calls, so the parameters from the previous insert
                // must be cleared first.
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@version", strVersion);
                comm.Parameters.AddWithValue("@uuid", uuid);
                comm.Parameters.AddWithValue("@menu_name", strMenuName);
                comm.ExecuteNonQuery();
            }
            catch
            { }
            finally
            {
                // The connection is opened and closed on every call, even when the insert fails.
                if (conn.State != System.Data.ConnectionState.Closed)
                    conn.Close();
            }

        }


    }
}
