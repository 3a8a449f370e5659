/*
 * A dialog for entering or editing a product category code and name, saved through the shared
 * DBCONN. As the user types a code, existing codes starting with that text are looked up and a
 * hidden list box shows a status line plus suggested next codes. Saving passes code, name and
 * `number` to Db_ppart_input; `number` is 0 for a new entry or the key loaded by update_setting.
 * `form_exit` tracks unsaved typing so closing can ask for confirmation, and caught exceptions are
 * appended to err.log.
 */
namespace selvalin
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.IO;
	


	public class INPUTPPART : System.Windows.Forms.Form
	{
		private DBCONN Dbconn;
		public string _num,name;
		private System.Windows.Forms.Label label1; 
		private System.Windows.Forms.Label label2; 
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.TextBox Textbox_c_num; 
		private System.Windows.Forms.TextBox Textbox_cname;
		private System.Windows.Forms.ListBox listb;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_addinput;
		private System.Windows.Forms.Button Button_clear;
		/// <summary>
		/// Zero for a new category; update_setting stores an existing key here and clear resets it
		/// to zero.
		/// </summary>
		private long number;
		public bool result;
		/// <summary>
		/// Any key press in either text box sets this false; the Closing handler prompts only while
		/// it is false.
		/// </summary>
		private bool form_exit=true;
        private System.ComponentModel.Container components = null;
		

		public INPUTPPART(DBCONN Dbconn)
		{
			InitializeComponent();
			this.result = false;
			try
			{
				this.Dbconn = Dbconn;
			}	
			catch
			{
				MessageBox.Show("데이터베이스와 연결하지 못하였습니다.");
			}
			
			try
			{
				this.style(this);
				this.listb.Hide();
				this.Textbox_c_num.Focus();
				this.number = 0;
				this._num="";
				this.name = "";
				this.Textbox_c_num.Focus();
			
				// The connection is opened only when Oledb_run reports true.
				if(this.Dbconn.Oledb_run())
				{
					this.Dbconn.Oledb_Open();
				}
			}	
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		/// <summary>
		/// Walks the whole control tree recursively, flattening buttons and labels and blackening
		/// text; group boxes keep the colour set in InitializeComponent.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
			
				foreach(Control ctrl in parent.Controls) 
				{
					Button ctrl_button = ctrl as Button;
					GroupBox ctrl_gp = ctrl as GroupBox;
					Label ctrl_label = ctrl as Label;
					if(ctrl_button != null)
						ctrl_button.FlatStyle = FlatStyle.Flat;
					else if(ctrl_label != null)
						ctrl_label.FlatStyle = FlatStyle.Flat;
					if(ctrl_gp == null)
						ctrl.ForeColor = Color.Black;
					style(ctrl);
				}
			}		
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Textbox_c_num = new System.Windows.Forms.TextBox();
			this.Textbox_cname = new System.Windows.Forms.TextBox();
			this.Button_input = new System.Windows.Forms.Button();
			this.listb = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_addinput = new System.Windows.Forms.Button();
			this.Button_clear = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "상품분류코드:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "상품분류명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_c_num
			// 
			this.Textbox_c_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_c_num.Location = new System.Drawing.Point(100, 20);
			this.Textbox_c_num.MaxLength = 12;
			this.Textbox_c_num.Name = "Textbox_c_num";
			this.Textbox_c_num.Size = new System.Drawing.Size(152, 21);
			this.Textbox_c_num.TabIndex = 0;
			this.Textbox_c_num.Text = "";
			this.Textbox_c_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_c_num_KeyDown);
			this.Textbox_c_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_c_num_KeyPress);
			this.Textbox_c_num.TextChanged += new System.EventHandler(this.Textbox_c_num_TextChanged);
			this.Textbox_c_num.Leave += new System.EventHandler(this.Textbox_c_num_Leave);
			// 
			// Textbox_cname
			// 
			this.Textbox_cname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_cname.Location = new System.Drawing.Point(100, 48);
			this.Textbox_cname.MaxLength = 30;
			this.Textbox_cname.Name = "Textbox_cname";
			this.Textbox_cname.TabIndex = 1;
			this.Textbox_cname.Text = "";
			this.Textbox_cname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_cname_KeyPress);
			// 
			// Button_input
			// 
			this.Button_input.Location = new System.Drawing.Point(152, 120);
			this.Button_input.Name = "Button_input";
			this.Button_input.TabIndex = 3;
			this.Button_input.Text = "저장";
			this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
			// 
			// listb
			// 
			this.listb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listb.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.listb.ItemHeight = 12;
			this.listb.Location = new System.Drawing.Point(100, 40);
			this.listb.Name = "listb";
			this.listb.Size = new System.Drawing.Size(152, 38);
			this.listb.TabIndex = 7;
			this.listb.Visible = false;
			this.listb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listb_KeyPress);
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
			this.groupBox1.Size = new System.Drawing.Size(304, 108);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "상품분류입력";
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(4, 88);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(270, 16);
			this.Label_option.TabIndex = 4;
			this.Label_option.Text = "상품정보에 들어갈 상품분류정보를 등록합니다.";
			// 
			// Button_addinput
			// 
			this.Button_addinput.Location = new System.Drawing.Point(72, 120);
			this.Button_addinput.Name = "Button_addinput";
			this.Button_addinput.TabIndex = 2;
			this.Button_addinput.Text = "저장후추가";
			this.Button_addinput.Click += new System.EventHandler(this.Button_addinput_Click);
			// 
			// Button_clear
			// 
			this.Button_clear.Location = new System.Drawing.Point(232, 120);
			this.Button_clear.Name = "Button_clear";
			this.Button_clear.TabIndex = 4;
			this.Button_clear.Text = "취소";
			this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
			// 
			// INPUTPPART
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(318, 148);
			this.Controls.Add(this.Button_clear);
			this.Controls.Add(this.Button_addinput);
			this.Controls.Add(this.Button_input);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTPPART";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "상품분류정보입력";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTPPART_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTPPART_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private void Button_input_Click(object sender, System.EventArgs e)
		{
			try
			{
				// TextChanged inserts the status line before querying, so the list is non-empty
				// whenever the code text is nonblank.
				if(Textbox_c_num.Text.Trim()!="" && Textbox_cname.Text.Trim()!="" && listb.Items.Count!=0)
				{
					if(Dbconn.Db_ppart_input(Textbox_c_num.Text,Textbox_cname.Text,number))
					{
						// Set before Close so the Closing handler does not ask about unsaved
						// input.
						this.form_exit =true;
						this.DialogResult = DialogResult.OK;
						this._num=Textbox_c_num.Text;
						this.name=Textbox_cname.Text;
						this.Close();
					}
					else
					{
						this.result=false;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Example: typed "A" with stored codes "A", "A009", "AB". "A" matches case-insensitively
		/// and changes the status line. "A009" has numeric suffix "009", giving 9+1=10, padded back
		/// to three digits as "A010". "AB" is skipped because "B" is not numeric. A suffix too
		/// large for Int32 throws; the exception is logged and the list is still shown.
		/// </summary>
		private void Textbox_c_num_TextChanged(object sender, System.EventArgs e)
		{
			int len,val;
			string num;
			listb.Items.Clear();
			listb.Hide();
			listb.Height=20;
				
			if(Textbox_c_num.Text.Trim()!="")
			{
				try
				{
				
					listb.Items.Insert(0,"(입력할 수 있는 코드입니다.)");
					DataTable dt = Dbconn.Db_load_num(Textbox_c_num.Text.Trim(),
						"Category","ccode");
					if(dt.Rows.Count!=0)
					{
						// The list is enlarged only when matching rows exist, leaving room for
						// suggestions.
						listb.Height=50;
						for(int i=0;i<dt.Rows.Count;i++)
						{
							if(Textbox_c_num.Text.ToLower() == dt.Rows[i][0].ToString().ToLower())
							{
								listb.Items[0]="(존재하는 코드입니다.)";
							}
															
							else if(Check_int(dt.Rows[i][0].ToString().
								Substring(Textbox_c_num.TextLength)))
							{
								len = dt.Rows[i][0].ToString().
									Substring(Textbox_c_num.TextLength).Length;
								val=Convert.ToInt32(dt.Rows[i][0].ToString().
									Substring(Textbox_c_num.TextLength))+1;
								num=val.ToString();
								val=num.Length;
								for(int j=0;j<len-val;j++)
								{
									num="0"+num;
								}
								listb.Items.Add(Textbox_c_num.Text+num);
							}
						}
					}
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
				listb.Show();
			}	
		}
		/// <summary>
		/// Returns true for an empty string. char.IsNumber also accepts non-ASCII numeric
		/// characters that Convert.ToInt32 may reject.
		/// </summary>
		private bool Check_int(string str)
		{
			for(int i=0;i<str.Length;i++)
			{
				char c=Convert.ToChar(str.Substring(i,1));
				if(!char.IsNumber(c))
				{
					return false;
				}
			}
			return true;
		}

		private void Textbox_c_num_Leave(object sender, System.EventArgs e)
		{
			if(!this.listb.Focused)
			{
				this.listb.Hide();
			}
		
		}

		/// <summary>
		/// The Alpha IME mode is re-forced on every key, and the Down key moves focus into the
		/// suggestion list.
		/// </summary>
		private void Textbox_c_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(((TextBox)(sender)).ImeMode != System.Windows.Forms.ImeMode.Alpha)
				((TextBox)(sender)).ImeMode = System.Windows.Forms.ImeMode.Alpha;
			if(e.KeyCode == Keys.Down)
			{
				listb.Focus();
			}
		}

		/// <summary>
		/// Setting the code text fires TextChanged, which re-shows the list; the list is hidden
		/// again afterwards. `number` is kept so a later save passes this key.
		/// </summary>
		public void update_setting(long keyindex)
		{
			try
			{
				this.number = keyindex;
				DataTable dt;
				dt = Dbconn.Db_basic_cate(keyindex);
				if(dt.Rows.Count!=0)
				{
					Textbox_cname.Text = dt.Rows[0]["cname"].ToString();
					Textbox_c_num.Text = dt.Rows[0]["ccode"].ToString();
				}
				listb.Visible = false;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void listb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Index 0 is the status line, so only real suggestions are copied into the code box.
			if(listb.SelectedIndex>0)
			{
				Textbox_c_num.Text = listb.SelectedItem.ToString();	
				this.Textbox_cname.Focus();
				listb.Hide();
			}
			else
			{
				this.Textbox_c_num.Focus();
			}
		}

		private void Textbox_cname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			form_exit = false;
			if(e.KeyChar == 13)
			{this.Button_addinput.Focus();
			}
		}

		/// <summary>
		/// KeyPreview is on, so these shortcuts work from any child control: F1 opens help, Escape
		/// closes, Ctrl+S saves, and Ctrl+N saves and adds another.
		/// </summary>
		private void INPUTPPART_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				Help.ShowHelp(this,Application.StartupPath + "\\probe.chm",HelpNavigator.KeywordIndex,"이지판매란");
			}
			else if(e.KeyCode == Keys.Escape)
			{
				this.Button_clear_Click(sender,e);
			}
			if(e.Control)
			{
				if(e.KeyCode == Keys.S)
				{	this.Button_input_Click(sender,e);
				}
				else if(e.KeyCode == Keys.N)
				{
					this.Button_addinput_Click(sender,e);
				}
			}

		}

		private void INPUTPPART_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt is skipped when Dbconn.message is set or nothing was typed; answering
			// anything but Yes cancels the close.
			if(!(this.Dbconn.message) && !(form_exit))
			{
				if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n"+
					" 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning)!=DialogResult.Yes)
					
				{e.Cancel=true;}
			}
		
		}

		private void Textbox_c_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			form_exit = false;
			if(e.KeyChar == 13)
			{
				Textbox_cname.Focus();
			}
		}

		private void Button_clear_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// With an INPUTBASIC owner, its search is rerun and the dialog stays open for another
		/// entry; otherwise it closes. clear() runs in both cases.
		/// </summary>
		private void Button_addinput_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(Textbox_c_num.Text.Trim()!="" && Textbox_cname.Text.Trim()!="" && listb.Items.Count!=0)
				{
					if(Dbconn.Db_ppart_input(Textbox_c_num.Text,Textbox_cname.Text,number))
					{
						if(this.Owner.Name=="INPUTBASIC")
						{
							((INPUTBASIC)(this.Owner)).Button_search_Click(sender,e);
						}
						else
						{
							this.form_exit =true;
							this.Close();
						}
						clear();
					}
					else
					{
						this.result=false;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		private void clear()
		{
			try
			{
				this.number = 0;
				Textbox_cname.Text = "";
				Textbox_c_num.Text = "";
				listb.Visible = false;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Loads err.log as an XML DataSet if it exists, creates the "log" table and "list" column
		/// when absent, then appends a timestamped row and rewrites the file. Any failure here is
		/// silently ignored.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
			
				DataSet ds = new DataSet();
				FileInfo fi = new FileInfo(Application.StartupPath + "\\err.log");

				if(fi.Exists)
				{
					
					ds.ReadXml(Application.StartupPath + "\\err.log");
				}

				if(!ds.Tables.Contains("log"))
				{
					ds.Tables.Add("log");
				}
				if(!ds.Tables["log"].Columns.Contains("list"))
				{
					ds.Tables["log"].Columns.Add("list");
				}
				DataRow dr = ds.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(dr);
				ds.WriteXml(Application.StartupPath + "\\err.log");
			
			}		
			catch
			{
			}
		}
	}
}
