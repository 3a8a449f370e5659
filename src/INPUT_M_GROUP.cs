/*
 * Handles a dialog that enters a group code and name and saves them through
 * Dbconn.Db_m_group_input, where number is 0 for a new record or the key loaded by update_setting.
 * While a code is typed, existing codes that start with it are fetched with Db_load_num and shown
 * in listb: item 0 reports whether the code is free or taken, and the items after it suggest the
 * next numbered code. The form_exit flag decides whether closing asks for confirmation. Save
 * clears it, and typing in the name box sets it. Exceptions are appended to err.log beside the
 * program.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace selvalin
{
	/// <summary>
	/// INPUT_M_GROUP에 대한 요약 설명입니다.
	/// </summary>
	public class INPUT_M_GROUP : System.Windows.Forms.Form
	{
		/// <summary>
		/// True means the form may close without the unsaved-data prompt. Name-box key presses set
		/// it false, and code-box keys other than Down and Enter set it true again.
		/// </summary>
		private bool form_exit = true;
		private DBCONN Dbconn;
		/// <summary>
		/// Record key passed to Db_m_group_input. It is 0 for a new entry, set by update_setting
		/// and reset by clear.
		/// </summary>
		private long number;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Textbox_c_num;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox listb;
		private System.Windows.Forms.TextBox Textbox_cname;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_clear;
		private System.Windows.Forms.Button Button_addinput;
		

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public INPUT_M_GROUP(DBCONN Dbconn)
		{
			try	{this.Dbconn=Dbconn;}
			catch	{MessageBox.Show("데이터베이스와 연결하지 못하였습니다.");}
			InitializeComponent();
			try	
			{
				style(this);
				listb.Hide();
				number=0;
				// The connection is opened only when Oledb_run reports true.
				if(Dbconn.Oledb_run())	{Dbconn.Oledb_Open();}
			}
			catch(Exception e)	{exception(e.ToString());}
		}

		/// <summary>
		/// Walks every descendant recursively. Buttons and labels get the system flat style, and
		/// all controls except group boxes are made black, so group box captions keep their
		/// designer colour.
		/// </summary>
		private void style(Control parent)
		{
			try	
			{
				foreach(Control ch in parent.Controls)
				{
					Button cb=ch as Button;
					GroupBox gb=ch as GroupBox;
					Label l=ch as Label;
					if(cb!=null)
					{
						cb.FlatStyle=FlatStyle.System;
					}
					else if(l!=null)
					{
						l.FlatStyle=FlatStyle.System;
					}
					if(gb==null)	{ch.ForeColor=Color.Black;}
					style(ch);
				}
			}
			catch (Exception e) {exception(e.ToString());}
		}
		


		/// <summary>
		/// 정수인지 확인
		/// </summary>
		private bool Check_int(string str)
		{
			try	
			{
				// An empty string passes because the loop never runs. char.IsNumber also accepts
				// Unicode digits outside 0-9.
				for (int i=0;i<str.Length;i++)	
				{
					if (!char.IsNumber(str,i))	{return false;}
				}
			}
		
			catch(Exception e)	{exception(e.ToString());}
			return true;
		}
		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listb = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Textbox_c_num = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Textbox_cname = new System.Windows.Forms.TextBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_input = new System.Windows.Forms.Button();
			this.Button_clear = new System.Windows.Forms.Button();
			this.Button_addinput = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listb);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.Textbox_c_num);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Textbox_cname);
			this.groupBox1.Controls.Add(this.Label_option);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 112);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "마진율그룹입력";
			// 
			// listb
			// 
			this.listb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listb.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.listb.ItemHeight = 12;
			this.listb.Location = new System.Drawing.Point(84, 40);
			this.listb.Name = "listb";
			this.listb.Size = new System.Drawing.Size(152, 50);
			this.listb.TabIndex = 7;
			this.listb.Visible = false;
			this.listb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listb_KeyPress);
			this.listb.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listb_MouseUp);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "그룹명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_c_num
			// 
			this.Textbox_c_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_c_num.Location = new System.Drawing.Point(84, 20);
			this.Textbox_c_num.MaxLength = 12;
			this.Textbox_c_num.Name = "Textbox_c_num";
			this.Textbox_c_num.Size = new System.Drawing.Size(152, 21);
			this.Textbox_c_num.TabIndex = 0;
			this.Textbox_c_num.Text = "";
			this.Textbox_c_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_c_num_KeyDown);
			this.Textbox_c_num.TextChanged += new System.EventHandler(this.Textbox_c_num_TextChanged);
			this.Textbox_c_num.Leave += new System.EventHandler(this.Textbox_c_num_Leave);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "코드:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_cname
			// 
			this.Textbox_cname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_cname.Location = new System.Drawing.Point(84, 48);
			this.Textbox_cname.MaxLength = 30;
			this.Textbox_cname.Name = "Textbox_cname";
			this.Textbox_cname.TabIndex = 1;
			this.Textbox_cname.Text = "";
			this.Textbox_cname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_cname_KeyPress);
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(8, 92);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(260, 16);
			this.Label_option.TabIndex = 5;
			this.Label_option.Text = "마진율 그룹을 등록합니다.";
			// 
			// Button_input
			// 
			this.Button_input.Location = new System.Drawing.Point(8, 124);
			this.Button_input.Name = "Button_input";
			this.Button_input.Size = new System.Drawing.Size(96, 23);
			this.Button_input.TabIndex = 3;
			this.Button_input.Text = "저 장(&S)";
			this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
			// 
			// Button_clear
			// 
			this.Button_clear.Location = new System.Drawing.Point(208, 124);
			this.Button_clear.Name = "Button_clear";
			this.Button_clear.Size = new System.Drawing.Size(96, 23);
			this.Button_clear.TabIndex = 5;
			this.Button_clear.Text = "취 소(&Esc)";
			this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
			// 
			// Button_addinput
			// 
			this.Button_addinput.Location = new System.Drawing.Point(108, 124);
			this.Button_addinput.Name = "Button_addinput";
			this.Button_addinput.Size = new System.Drawing.Size(96, 23);
			this.Button_addinput.TabIndex = 4;
			this.Button_addinput.Text = "저장후추가(&N)";
			this.Button_addinput.Click += new System.EventHandler(this.Button_addinput_Click);
			// 
			// INPUT_M_GROUP
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(314, 152);
			this.Controls.Add(this.Button_clear);
			this.Controls.Add(this.Button_addinput);
			this.Controls.Add(this.Button_input);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUT_M_GROUP";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "마진율그룹 등록";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUT_M_GROUP_Closing);
			this.Load += new System.EventHandler(this.INPUT_M_GROUP_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUT_M_GROUP_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		

		private void Textbox_c_num_TextChanged(object sender, System.EventArgs e)
		{
			int len=0;
			int num=0;
			listb.Items.Clear();
			listb.Hide();
			listb.Height=20;
			if(Textbox_c_num.Text.Trim()!="")
			{
				try
				{
					// Index 0 is a status line, not a code; the list handlers never copy it into
					// the code box.
					listb.Items.Insert(0,"(입력할 수 있는 코드입니다.)");
					string str;
					DataTable dt=Dbconn.Db_load_num(Textbox_c_num.Text.Trim(),"Margin_group","mg_code");
					if(dt.Rows.Count!=0)
					{
						listb.Height=50;
						for(int i=0;i<dt.Rows.Count;i++)
						{
							// Case-insensitive exact match changes the status line to say the code
							// already exists.
							if(Textbox_c_num.Text.ToLower()==dt.Rows[i][0].ToString().ToLower())
							{
								listb.Items[0]="(존재하는 코드입니다.)";
							}
							else
							{
								// For typed "A" and stored "A007", the suffix "007" gives len 3
								// and num 8, which is padded back to "A008". For "A99" the result
								// "100" is longer than len, so no padding is added and "A100" is
								// suggested. Any exception, such as a suffix too long for Int32,
								// ends the loop and leaves the items built so far.
								if(Check_int(dt.Rows[i][0].ToString().Substring(Textbox_c_num.TextLength)))
								{
									len=dt.Rows[i][0].ToString().Substring(Textbox_c_num.TextLength).Length;
									num=Convert.ToInt32(dt.Rows[i][0].ToString().Substring(Textbox_c_num.TextLength))+1;
									str=num.ToString();
									num=str.Length;
									for(int j=0;j<len-num;j++)	{str="0"+str;}
									listb.Items.Add(Textbox_c_num.Text+str);
								}
							}
						}
					}
				}
				catch{}
				// Shown even if the lookup failed, so at least the status line appears.
				listb.Show();
			}
		}

		private void Textbox_c_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Down)
			{
				listb.Focus();
			}
			else if(e.KeyCode==Keys.Enter)
			{
				Textbox_cname.Focus();
			}
			else	{form_exit=true;}
		}

		private void Textbox_c_num_Leave(object sender, System.EventArgs e)
		{
			// Keeps the list open when focus has moved into it by the Down key.
			if(!listb.Focused)	{listb.Hide();}
		}

		private void listb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Reacts to any key, not only Enter. Choosing index 0 returns focus to the code
				// box without changing it.
				if(listb.SelectedIndex!=0)
				{
					Textbox_c_num.Text=listb.SelectedItem.ToString();
					Textbox_cname.Focus();
					listb.Hide();
				}
				else	{Textbox_c_num.Focus();}
			}
			catch(Exception er)	{exception(er.ToString());}
		}

		private void Button_input_Click(object sender, System.EventArgs e)
		{
			try	
			{
				// The checks short-circuit, so the database call runs only with both fields filled
				// and a populated list. An empty code clears the list through TextChanged.
				if(Textbox_c_num.Text.Trim()!=""&&Textbox_cname.Text.Trim()!=""&&listb.Items.Count!=0&&Dbconn.Db_m_group_input(Textbox_c_num.Text,Textbox_cname.Text,number))	
				{ 
					form_exit=true;
					this.DialogResult=DialogResult.OK;
					this.Close();
				}
			}
			catch(Exception er)	{exception(er.ToString());}
		}

		private void Textbox_cname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter moves focus to the save button. Any other key marks the entry as unsaved.
			if(e.KeyChar=='\r')		{Button_input.Focus();}
			else					{form_exit=false;}
		}

		private void INPUT_M_GROUP_Load(object sender, System.EventArgs e)
		{
			Textbox_c_num.Focus();
		}

		private void INPUT_M_GROUP_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)		{Button_clear_Click(sender,e);}
			else if(e.KeyCode==Keys.F1)		{Help.ShowHelp(this,Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"이지판매란");  }
			// Ctrl+S and Ctrl+N reuse the button handlers.
			if(e.Control)
			{
				if(e.KeyCode==Keys.S)		{Button_input_Click(sender,e);}
				else if(e.KeyCode==Keys.N)	{Button_addinput_Click(sender,e);}
			}
		}

		private void INPUT_M_GROUP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Asks only when Dbconn.message is false and unsaved typing is flagged. Any answer
			// other than Yes cancels the close.
			if(!Dbconn.message && !form_exit)	
			{
				DialogResult dr;
				dr=MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?" ,"정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if(dr!=DialogResult.Yes)	{e.Cancel =true ;}
			}
		}

		private void Button_addinput_Click(object sender, System.EventArgs e)
		{
			save_data();
		}

		private void Button_clear_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 수정
		/// </summary>
		/// <param name="keyindex">수정시 자료번호</param>
		public void update_setting(long keyindex)
		{
			try
			{
				number=keyindex;
				// Setting the code text below fires TextChanged, which rebuilds listb, so it is
				// hidden again afterwards.
				DataTable dt=Dbconn.Db_basic_m_group(keyindex);
				if(dt.Rows.Count!=0)
				{
					Textbox_cname.Text=dt.Rows[0]["mg_name"].ToString();
					Textbox_c_num.Text=dt.Rows[0]["mg_code"].ToString();
				}
				listb.Visible=false;
			}
			catch(Exception e)	{exception(e.ToString());}
		}
		/// <summary>
		/// 데이터 저장
		/// </summary>
		private void save_data()
		{
			try
			{
				if(Textbox_c_num.Text.Trim()!=""&&Textbox_cname.Text.Trim()!=""&&listb.Items.Count!=0&&Dbconn.Db_m_group_input(Textbox_c_num.Text,Textbox_cname.Text,number))
				{
					// Under an INPUTBASIC owner, the owner's search is rerun and the form is
					// cleared for another entry. Any other owner closes the form.
					if(this.Owner.Name=="INPUTBASIC")
					{
						((INPUTBASIC)this.Owner).Button_search_Click(new Object(),new EventArgs());
						form_exit=true;
						clear();
					}
					else
					{
						form_exit=true;
						this.Close();
					}
				}
			}
			catch(Exception er)	{exception(er.ToString());}
		}
		/// <summary>
		/// 자료 초기화
		/// </summary>
		private void clear()
		{
			try
			{
				number=0;
				Textbox_cname.Text="";
				// Emptying the code fires TextChanged, which clears listb, so saving is blocked
				// until a new code is typed.
				Textbox_c_num.Text="";
				listb.Visible=false;
			}
			catch(Exception er)	{exception(er.ToString());}
		}
		/// <summary>
		/// 오류기록 프로그램 폴더에 err.log파일에 계속 추가해서 기록
		/// </summary>
		/// <param name="ee">오류 발생시 Exception</param>
		private void exception(string ee)
		{
			try
			{
				// The whole log is read as DataSet XML, one row is added, and the file is
				// rewritten. Failures here are swallowed.
				DataSet ds=new DataSet(); 
				if(new FileInfo(Application.StartupPath+"\\err.log").Exists)	{ds.ReadXml(Application.StartupPath+"\\err.log");}
				
				if(!ds.Tables.Contains("log"))	{ds.Tables.Add("log");}
				if(!ds.Tables["log"].Columns.Contains("list"))	{ds.Tables["log"].Columns.Add("list");}
				DataRow dr=ds.Tables["log"].NewRow();
				dr["list"] = System.DateTime.Now + "\n" + ee;
				ds.Tables["log"].Rows.Add(dr) ;
				ds.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch{}
		}

		private void listb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A SelectedIndex of 0 or -1 only hides the list and moves on to the name box.
			if(listb.SelectedIndex>0)
			{
				Textbox_c_num.Text=listb.SelectedItem.ToString();
				listb.Visible=false;
				Textbox_cname.Focus();
			}
			else
			{
				listb.Visible=false;
				Textbox_cname.Focus();
			}
		}




	}
}
