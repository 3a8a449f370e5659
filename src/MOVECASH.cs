/*
 * A dialog for the cash balance carry-over: it loads an amount and a date through
 * Dbconn.Db_move_cash, lets the user edit them, and saves them with Db_move_cash_update. The
 * constructor keeps the loaded amount in data[0], and that value is both the fallback for bad
 * input and the old value passed on save. form_exit records whether keys have been typed since the
 * last save, and MOVECASH_Closing uses it to ask before discarding edits. Errors caught in the
 * handlers are appended to err.log by exception.
 */
namespace selvalin
{
	using System;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Management;

	public class MOVECASH : System.Windows.Forms.Form
	{
		private string[] data ;
		private DBCONN Dbconn ;
		public string serial ; 
		private string id ;
		private MAIN Main ;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.TextBox Textbox_price;
		private System.Windows.Forms.DateTimePicker Date_picker;
		private System.Windows.Forms.Label Label_option;

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// Starts true so closing without typing skips the discard prompt; any non-Enter key in the
		/// amount or date field clears it, and a save sets it again.
		/// </summary>
		private bool form_exit = true ;

		private System.ComponentModel.Container components = null;
		public MOVECASH( string name, MAIN mainform, String id , DBCONN Dbconn) 
		{
			this.id = id ;
			InitializeComponent();
			try	{
		
				style(this) ;
				this.Dbconn = Dbconn ;				
				// Seeded with empty strings so data[0] is still usable in Button_ok_Click if
				// Db_move_cash throws before replacing the array.
				data = new string[2] ;
				data[0] = "" ;
				data[1] = "" ;

				Textbox_price.Focus() ;	
				Main = mainform ;
  
				data = Dbconn.Db_move_cash();
				
				// An empty amount means nothing is stored, so the designer defaults stay: text "0"
				// and the picker's initial date.
				if (data[0] != "")
				{
					Textbox_price.Text = data[0] ;
					Date_picker.Value = Convert.ToDateTime(data[1]) ;
				}
				Textbox_price.Focus() ;
			}
			catch(Exception ee) { exception(ee.ToString()) ; }
		}
		
  public bool can_open()
		{
			try
			{
				// A true result from Dbconn.can_open means access is denied. If the check throws,
				// the error is logged and the dialog is refused too.
				if(Dbconn.can_open(id, "초기이월정보","현금잔고이월")==true)
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false ;
				}
 
			}
			catch(Exception ee) { exception(ee.ToString()) ; return false; }
			return true ;		
		}

		/// <summary>
		/// Walks nested controls recursively; every control except a group box gets black text, so
		/// groupBox1 keeps its designer caption color.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control con in parent.Controls)
				{
					Button button = con as Button ;
					GroupBox group = con as GroupBox ;
					Label label = con as Label ;

					if(button != null)
					{
						button.FlatStyle = FlatStyle.System ;
					}
					else if(label != null)
					{
						label.FlatStyle = FlatStyle.System ;
					}
					if(group == null)
					{
						con.ForeColor = Color.Black ;
					}
					style(con) ;
				}
			}
			catch(Exception ee) { exception(ee.ToString()) ; }
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Date_picker = new System.Windows.Forms.DateTimePicker();
			this.Textbox_price = new System.Windows.Forms.TextBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_ok = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "이월금액:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "이월일자:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Date_picker);
			this.groupBox1.Controls.Add(this.Textbox_price);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Label_option);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "이월정보";
			// 
			// Date_picker
			// 
			this.Date_picker.Location = new System.Drawing.Point(88, 48);
			this.Date_picker.Name = "Date_picker";
			this.Date_picker.Size = new System.Drawing.Size(120, 21);
			this.Date_picker.TabIndex = 1;
			this.Date_picker.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Date_picker_KeyPress);
			this.Date_picker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Date_picker_KeyUp);
			// 
			// Textbox_price
			// 
			this.Textbox_price.Location = new System.Drawing.Point(88, 20);
			this.Textbox_price.MaxLength = 10;
			this.Textbox_price.Name = "Textbox_price";
			this.Textbox_price.Size = new System.Drawing.Size(120, 21);
			this.Textbox_price.TabIndex = 0;
			this.Textbox_price.Text = "0";
			this.Textbox_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_price_KeyPress);
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(8, 84);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(208, 16);
			this.Label_option.TabIndex = 5;
			this.Label_option.Text = "현금 잔고의 이월정보를 등록합니다.";
			// 
			// Button_ok
			// 
			this.Button_ok.Location = new System.Drawing.Point(108, 116);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.TabIndex = 2;
			this.Button_ok.Text = "저 장";
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.Location = new System.Drawing.Point(188, 116);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 3;
			this.Button_cancel.Text = "취 소";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// MOVECASH
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(270, 144);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MOVECASH";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "현금 이월";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MOVECASH_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MOVECASH_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Textbox_price.Text.Trim()=="")
				{
					Textbox_price.Text  = data[0] ; 
				}

				if(num_check(Textbox_price.Text) != true)
				{
					Textbox_price.Text  = data[0] ; 
				}
				
				// The date is sent as the first 10 characters of the "u" format, i.e. yyyy-MM-dd,
				// and the previously loaded amount goes as the third argument.
				Dbconn.Db_move_cash_update(Dbconn.ConvertInt64(Convert.ToDouble(Textbox_price.Text)).ToString(),
					Date_picker.Value.ToString("u").Substring(0,10),data[0]);
				form_exit = true ;
				this.Close();
			}
			catch(Exception ee) { exception(ee.ToString()) ; }
		}

		/// <summary>
		/// Accepts digits, a leading minus and at most one decimal point: "-12.5" passes, "1.2.3"
		/// fails at the second point, "12a" fails. An empty string passes because the loop never
		/// runs.
		/// </summary>
		private bool num_check(string str) 
		{
			try
			{
				int check_point = 0 ;
			
				for(int i = 0 ; i < str.Length ; i++)
				{
					if(char.IsNumber(str,i) != true && !(i == 0 && str.Substring(0,1) == "-") )
					{
						if(str.Substring(i,1) == ".")
						{
							if(check_point > 0)
							{
								return false ;
							}
							else
							{
								check_point++ ;
							}
						}
						else
						{
							return false ;
						}
					}
				}
			}
			catch(Exception ee) { exception(ee.ToString()) ; }
			return true ;
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		private void Textbox_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter moves focus from amount to date to OK; any other key marks the form as edited.
			if(e.KeyChar == (char)13)
			{
				Date_picker.Focus();
			}
			else
			{
				form_exit = false ;
			}
		}

		private void Date_picker_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)13)
			{
				Button_ok.Focus();
			}
			else
			{
				form_exit = false ;
			}
		}

		private void MOVECASH_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// 단축키 처리
			if(e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
			else if(e.KeyCode == Keys.F1)
			{
				Help.ShowHelp(this,Application.StartupPath +@"\probe.chm",HelpNavigator.KeywordIndex,"초기이월작업");
			}

			// Checked apart from the Escape/F1 chain; Ctrl+S saves through the same path as the OK
			// button.
			if(e.Control && e.KeyCode == Keys.S) 
			{
				Button_ok_Click(sender,e);
			}
		}

		private void MOVECASH_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			// Prompts only when Dbconn.message is false and there are unsaved edits. Any answer
			// but Yes cancels the close, and MAIN is told about the form only when the close goes
			// ahead.
			if(Dbconn.message != true && form_exit != true)
			{
				if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					e.Cancel = true ;
					return ;
				}
			}
			Main.form_close(this.Handle) ;
		}

		private void Date_picker_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F12 처리
			try
			{
				if(e.KeyCode == Keys.F12)
				{
					// Posts a WM_KEYDOWN (0x0100) for F4 (0x73) to the picker, so F12 opens its
					// drop-down calendar as F4 does.
					SendMessage((((DateTimePicker)sender).Handle) ,0x0100, 0x73,(int)(0x3e0001));
				}
			}
			catch(Exception ee) { this.exception(ee.ToString()) ;}
		}

		/// <summary>
		/// Reloads err.log as DataSet XML if it exists, makes sure table "log" has a "list" column,
		/// adds a row with the time and message, and rewrites the whole file. Failures here are
		/// swallowed.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet ds = new DataSet();

				if(new System.IO.FileInfo(Application.StartupPath + @"\err.log").Exists)
				{
					ds.ReadXml(Application.StartupPath + @"\err.log");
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
			
				dr["list"] = DateTime.Now.ToString() +"\n" + ee ;
			
				ds.Tables["log"].Rows.Add(dr) ;
				ds.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch{}
		}
	}
}
