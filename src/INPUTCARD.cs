/*
 * Shows a dialog for registering or editing a credit card record (code, name and fee rate) and
 * saves it through the DBCONN object passed to the constructor. As a code is typed, existing codes
 * are looked up and listed in a drop-down. The list's first row says whether the typed code
 * already exists, and the rows below suggest next codes. update_fill puts the form into edit mode
 * by setting num and _num, which both save handlers pass to Db_card_input. The form_exit flag
 * tracks unsaved typing for the close prompt, and errors are appended to an XML log file.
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
	/// Summary description for INPUTCARD.
	/// </summary>
	public class INPUTCARD : System.Windows.Forms.Form
	{
		/// <summary>
		/// Database helper shared with the caller, used for opening the connection, code lookup,
		/// record loading and saving.
		/// </summary>
		private DBCONN Dbconn;
		/// <summary>
		/// Record number being edited, or -1 for a new card; set by update_fill and reset by clear.
		/// </summary>
		private int num;
		/// <summary>
		/// Code the record had when it was loaded for editing, passed to the save alongside the
		/// possibly changed code.
		/// </summary>
		private string _num;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox Textbox_ba_num;
		private System.Windows.Forms.TextBox Textbox_baname;
		private System.Windows.Forms.TextBox Textbox_baamount;
		private System.Windows.Forms.ListBox Listbox__num;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label Label_option;
		/// <summary>
		/// Lets the Activated handler set the initial focus only once.
		/// </summary>
		private bool first = true;
		/// <summary>
		/// Cleared by any non-Enter keypress in the text boxes and set after a successful save;
		/// INPUTCARD_Closing asks for confirmation only while it is false.
		/// </summary>
		private bool form_exit = true;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public INPUTCARD(DBCONN Dbconn)
		{
			InitializeComponent();

			try
			{
				// The connection is opened only when Oledb_run returns true.
				this.Dbconn = Dbconn;
				//디비에 연결한다
				if(Dbconn.Oledb_run())
					Dbconn.Oledb_Open();

				Textbox_baamount.Focus();
				Listbox__num.Hide();
				// -1 marks new-record mode until update_fill is called.
				num = -1;
				style(this);
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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
		/// <summary>
		/// Walks the control tree recursively, so buttons and labels nested inside the group box
		/// also get the system flat style.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls)
				{
					System.Windows.Forms.Button b = c as System.Windows.Forms.Button;
					System.Windows.Forms.Label l= c as System.Windows.Forms.Label;

					if(b!=null)
						b.FlatStyle = FlatStyle.System;
					else if(l!=null)
					{
						l.FlatStyle = FlatStyle.System;
					}

					style(c);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.Textbox_ba_num = new System.Windows.Forms.TextBox();
			this.Textbox_baname = new System.Windows.Forms.TextBox();
			this.Button_input = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.Textbox_baamount = new System.Windows.Forms.TextBox();
			this.Listbox__num = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "카드명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 20);
			this.label3.TabIndex = 2;
			this.label3.Text = "수수료율:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_ba_num
			// 
			this.Textbox_ba_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_ba_num.Location = new System.Drawing.Point(84, 20);
			this.Textbox_ba_num.MaxLength = 12;
			this.Textbox_ba_num.Name = "Textbox_ba_num";
			this.Textbox_ba_num.Size = new System.Drawing.Size(180, 21);
			this.Textbox_ba_num.TabIndex = 0;
			this.Textbox_ba_num.Text = "";
			this.Textbox_ba_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_ba_num_KeyDown);
			this.Textbox_ba_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_ba_num_KeyPress);
			this.Textbox_ba_num.TextChanged += new System.EventHandler(this.Textbox_ba_num_TextChanged);
			this.Textbox_ba_num.Leave += new System.EventHandler(this.Textbox_ba_num_Leave);
			// 
			// Textbox_baname
			// 
			this.Textbox_baname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_baname.Location = new System.Drawing.Point(84, 44);
			this.Textbox_baname.MaxLength = 20;
			this.Textbox_baname.Name = "Textbox_baname";
			this.Textbox_baname.Size = new System.Drawing.Size(180, 21);
			this.Textbox_baname.TabIndex = 1;
			this.Textbox_baname.Text = "";
			this.Textbox_baname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_baname_KeyPress);
			// 
			// Button_input
			// 
			this.Button_input.BackColor = System.Drawing.SystemColors.Control;
			this.Button_input.Location = new System.Drawing.Point(152, 136);
			this.Button_input.Name = "Button_input";
			this.Button_input.TabIndex = 4;
			this.Button_input.Text = "저 장";
			this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.Location = new System.Drawing.Point(232, 136);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 5;
			this.Button_cancel.Text = "취소";
			this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
			// 
			// Textbox_baamount
			// 
			this.Textbox_baamount.Location = new System.Drawing.Point(84, 68);
			this.Textbox_baamount.MaxLength = 7;
			this.Textbox_baamount.Name = "Textbox_baamount";
			this.Textbox_baamount.Size = new System.Drawing.Size(60, 21);
			this.Textbox_baamount.TabIndex = 2;
			this.Textbox_baamount.Text = "0";
			this.Textbox_baamount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_baamount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_baamount_KeyPress);
			// 
			// Listbox__num
			// 
			this.Listbox__num.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox__num.Font = new System.Drawing.Font("굴림", 8F);
			this.Listbox__num.ItemHeight = 11;
			this.Listbox__num.Location = new System.Drawing.Point(84, 40);
			this.Listbox__num.Name = "Listbox__num";
			this.Listbox__num.Size = new System.Drawing.Size(180, 13);
			this.Listbox__num.TabIndex = 14;
			this.Listbox__num.Visible = false;
			this.Listbox__num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listbox__num_KeyPress);
			this.Listbox__num.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox__num_MouseUp);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Listbox__num);
			this.groupBox1.Controls.Add(this.Textbox_ba_num);
			this.groupBox1.Controls.Add(this.Textbox_baname);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.Textbox_baamount);
			this.groupBox1.Controls.Add(this.Label_option);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 124);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "신용카드등록";
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(4, 104);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(260, 16);
			this.Label_option.TabIndex = 5;
			this.Label_option.Text = "사용할 신용카드 정보를 등록합니다.";
			// 
			// INPUTCARD
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(322, 168);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_input);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTCARD";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "신용카드 등록";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTCARD_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTCARD_KeyUp);
			this.Activated += new System.EventHandler(this.INPUTCARD_Activated);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Normalises the fee rate, requires both code and name, and saves; only a successful save
		/// closes the dialog with OK, otherwise it stays open.
		/// </summary>
		private void Button_input_Click(object sender, System.EventArgs e)
		{
			//입력버튼을 처리하는 루틴
			try
			{
				// Empty or non-numeric rate text is replaced by "0" so the conversion below
				// normally succeeds.
				if (Textbox_baamount.Text.Trim() == "" || !num_check(Textbox_baamount.Text))
					Textbox_baamount.Text = "0";

				double value = 0;
				try
				{
					// Rounds the rate to two decimals, for example 2.345 becomes 2.35.
					value = MyRound(Convert.ToDouble(Textbox_baamount.Text), 2);
				}
				catch
				{
				}

				//입력값이 잘 입력되었는지를 검사한다
				if (Textbox_ba_num.Text != "" && Textbox_baname.Text != "")
				{
					// num -1 saves a new record; otherwise num and the loaded code _num identify
					// the record being updated.
					if (Dbconn.Db_card_input(Textbox_ba_num.Text, Textbox_baname.Text, value, num, _num))
					{
						form_exit = true;
						DialogResult = DialogResult.OK;
						Close();
					}
				}
				else
					MessageBox.Show("입력값이 잘못되었습니다. 입력값을 확인해주십시요");
			}
			catch(Exception er)
			{
				exception(er.ToString());
			}
		}

		/// <summary>
		/// Row 0 holds the status message, not a code, so only a later row is copied into the code
		/// box; otherwise focus returns to the code box.
		/// </summary>
		private void Listbox__num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//리스트 박스객체에서 엔터키가 입력되었을 경우 문자열을 입력박스 객체의 텍스트에 입력시켜준다
			try
			{
				if (Listbox__num.SelectedIndex != 0 && Listbox__num.SelectedIndex != -1)
				{
					Textbox_ba_num.Text = Listbox__num.SelectedItem.ToString();
					Textbox_baname.Focus();
					Listbox__num.Hide();
				}
				else 
					Textbox_ba_num.Focus();
			}
			catch(Exception er)
			{
				exception(er.ToString());
			}
		}

		/// <summary>
		/// Rebuilds the suggestion list on every change to the code text.
		/// </summary>
		private void Textbox_ba_num_TextChanged(object sender, System.EventArgs e)
		{
			//입력박스 에디트의 텍스트가 변경되면 항상 호출이 되는 메소드
			//입력박스 에디트의 텍스트에 입력된 값을 검색하여 리스트박스에 숫자가 비슷한 값을 출력시켜준다
			int length=0;
			int i=0;
			int j=0;
			string tempnum;
			System.Data.DataTable table;

			Listbox__num.Items.Clear();
			Listbox__num.Hide();

			// This height shows only the status row; it is raised to 50 when matches exist.
			Listbox__num.Height=20;
			//입력박스 객체의 텍스트값의 유무를 판단한다
			if(Textbox_ba_num.Text.Trim() != "")
			{
				try
				{
					//리스트박스의 첫번째줄에 중복되었는지와 같은지를 판단하여 알려준다
					Listbox__num.Items.Insert(0,"(입력가능한 코드입니다.)");//중복됨 확인
					//디비에서 비슷한 코드를 검색하여 리스트박스에 넣어준다
					table = Dbconn.Db_load_num(Textbox_ba_num.Text.Trim(), "Card", "bacode");

					if (table.Rows.Count != 0)
					{
						Listbox__num.Height=50;
						// A row equal to the typed text, ignoring case, turns the status row into
						// the exists message; a row that extends the typed text with a digit-only
						// suffix adds a suggestion.
						for (i = 0; i < table.Rows.Count; i++)
						{
							//입력값과 같은 코드가 있는지를 판단하여 같은 코드가 있다면 입력박스에 메세지를 설정해주고 없다면 넘어간다
							if(Textbox_ba_num.Text.ToLower() == table.Rows[i][0].ToString().ToLower())
								Listbox__num.Items[0] = "(존재하는 코드입니다.)";
							else if(Check_int(table.Rows[i][0].ToString().Substring(Textbox_ba_num.TextLength)))
							{
								//입력값 뒤의 숫자에 1을 더하고 원래 자리수만큼 앞에 0을 채워준다
								length = table.Rows[i][0].ToString().Substring(Textbox_ba_num.TextLength).Length;
								// Suffix incremented with its width kept: typed "AB", stored
								// "AB009" gives suffix "009", length 3, 9+1=10, "10" padded to
								// "010", suggestion "AB010".
								j = Convert.ToInt32(table.Rows[i][0].ToString().Substring(Textbox_ba_num.TextLength)) + 1;
								tempnum = j.ToString();
								j = tempnum.Length;
								for (int k = 0; k < length - j; k++)
									tempnum = "0" + tempnum;
								Listbox__num.Items.Add(Textbox_ba_num.Text + tempnum);
							}
						}
					}
				}
				catch(Exception er)
				{
					exception(er.ToString());
				}
				// Shown even when the lookup failed, in which case only the status row is listed.
				Listbox__num.Show();
			}
		}

		/// <summary>
		/// True when every character is a Unicode number; an empty string also returns true.
		/// </summary>
		private bool Check_int(string str)
		{
			try
			{
				for(int i=0;i<str.Length;i++)
				{
					if(char.IsNumber(str, i) == false)
						return false;
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return true;
		}

		private bool num_check(string str)
		{
			try
			{
				try
				{
					double asdf = Convert.ToDouble(str);
					return true;
				}
				catch(Exception er)
				{
					exception(er.ToString());
				}

				for(int i=0, dotnum=0;i<str.Length;i++)
				{
					if(char.IsNumber(str, i) == false)
					{
						if(str.Substring(i,1) == ".")
						{
							if(dotnum>1)
								return false;
							dotnum++;
						}
						else
							return false;
					}
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return true;
		}
		
		/// <summary>
		/// Forces alphabet IME on the code box; Down arrow moves focus into the visible suggestion
		/// list and selects its first row.
		/// </summary>
		private void Textbox_ba_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(((TextBox)sender).ImeMode != ImeMode.Alpha)
				((TextBox)sender).ImeMode = ImeMode.Alpha;

			if (e.KeyCode == Keys.Down && Listbox__num.Visible == true)
			{
				Listbox__num.Focus();
				if (Listbox__num.Items.Count != 0)
					Listbox__num.SelectedItem = Listbox__num.Items[0];
			}
		}

		/// <summary>
		/// The list stays visible when focus moved into it, so a selection made after Down arrow is
		/// not lost.
		/// </summary>
		private void Textbox_ba_num_Leave(object sender, System.EventArgs e)
		{
			if(Listbox__num.Focused == false)
				Listbox__num.Hide();
		}

		/// <summary>
		/// Loads the stored code, name and rate for the given record number and switches the form
		/// to edit mode.
		/// </summary>
		public void update_fill(int number)//셀에 있는 값을 editbox에 뿌릴 때 사용되는 값
		{
			try
			{
				string[] temp = new string[3];

				num =number;
				temp = Dbconn.Db_card_load(number);
				Textbox_ba_num.Text = temp[0];
				// Keeps the loaded code so the save can locate the original record even if the
				// code is changed.
				_num = temp[0];
				Textbox_baname.Text = temp[1];
				Textbox_baamount.Text = temp[2];
				// Setting the code text above fires TextChanged, which shows the list, so it is
				// hidden again here.
				Listbox__num.Visible = false;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			Close();		
		}

		/// <summary>
		/// Enter moves focus to the next field; any other key marks the input as unsaved.
		/// </summary>
		private void Textbox_baname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
				Textbox_baamount.Focus();
			else
				form_exit = false;
		}

		private void Textbox_baamount_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				Button_input.Focus();
			}
			else
				form_exit = false;
		}

		/// <summary>
		/// F1 opens the help file at this dialog's keyword, and Escape closes (subject to the
		/// closing prompt). Ctrl+S saves like the save button, and Ctrl+N runs the
		/// save-and-continue handler.
		/// </summary>
		private void INPUTCARD_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
				Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "신용카드등록");
			else if(e.KeyCode == Keys.Escape)
				Close();

			//컨트롤키가 눌렸을 때 저장또는 거래계속버튼 클릭과 같다
			if (e.Control)
			{
				if (e.KeyCode == Keys.S)
					Button_input_Click(sender, e);
				else if (e.KeyCode == Keys.N)
					Button_conadd_Click(sender, e);
			}
		}

		/// <summary>
		/// Prompts only when Dbconn.message and form_exit are both false; any answer but Yes
		/// cancels the close.
		/// </summary>
		private void INPUTCARD_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//컨트롤 박스를 눌러 닫을 때에 디비에 값을 입력하지 않으면 알려준다
			if (Dbconn.message == false && form_exit == false)
				if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					e.Cancel = true;
		}

		private void Textbox_ba_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
				Textbox_baname.Focus();
			else
				form_exit = false;
		}

		/// <summary>
		/// Returns the form to new-record mode with empty fields and focus on the code box, ready
		/// for the next entry.
		/// </summary>
		private void clear()
		{			
			try
			{
				num = -1;
				Textbox_ba_num.Text="";
				_num="";
				Textbox_baname.Text="";
				Textbox_baamount.Text="";
				Listbox__num.Visible=false;
				Textbox_ba_num.Focus();
				return;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}		
			return;
		}

		/// <summary>
		/// Rounds half away from zero in decimal arithmetic: -3010.555 with 2 digits gives
		/// 301055.5+0.5=301056 after floor, /100=3010.56, then the sign makes it -3010.56.
		/// </summary>
		public double MyRound(double value, int digits)
		{
			int sign = Math.Sign(value);
			decimal factor = Convert.ToDecimal(Math.Pow(10, digits));
			decimal valueAbs = Math.Floor(Convert.ToDecimal(Math.Abs(value)) * factor + 0.5m);  //여기서 0.5를 더하여 3010.6으로 나오는 것을 3011로 출력되도록 한다
			double newValue = (double)(sign * valueAbs / factor);
			return newValue;                                                    
		}
			
		/// <summary>
		/// Saves like Button_input_Click. When the owner is named INPUTBASIC, it refreshes the
		/// owner's search and clears this form for another entry instead of closing. Exceptions
		/// here are discarded without logging.
		/// </summary>
		private void Button_conadd_Click(object sender, System.EventArgs e)
		{
			//입력버튼을 처리하는 루틴
			try
			{
				if (Textbox_baamount.Text.Trim() == "" || !num_check(Textbox_baamount.Text))
					Textbox_baamount.Text = "0";

				double value = 0;
				try
				{
					value = MyRound(Convert.ToDouble(Textbox_baamount.Text), 2);
				}
				catch(Exception er)
				{
					exception(er.ToString());
				}

				//입력값이 잘 입력되었는지를 검사한다
				if (Textbox_ba_num.Text != "" && Textbox_baname.Text != "")
				{
					if (Dbconn.Db_card_input(Textbox_ba_num.Text, Textbox_baname.Text, value, num, _num))
					{
						if (this.Owner.Name == "INPUTBASIC")
						{
							((INPUTBASIC)this.Owner).Button_search_Click(sender, e);
							clear();
							form_exit = true;
						}
						else
						{
							form_exit = true;
							this.Close();
						}
					}
				}
				else
					MessageBox.Show("입력값이 잘못되었습니다. 입력값을 확인해주십시요");
			}
			catch
			{
			}		
		}

		/// <summary>
		/// On the first activation, focuses the code box for a new card or the rate box when
		/// editing.
		/// </summary>
		private void INPUTCARD_Activated(object sender, System.EventArgs e)
		{
			if (first)
            {
				first = false;
				if (num == -1)
					Textbox_ba_num.Focus();
				else
					Textbox_baamount.Focus();
			}
		}

		/// <summary>
		/// Reads the existing err.log XML first so that earlier entries are kept, then appends a
		/// timestamped row to table "log", column "list", and writes the file back. Errors while
		/// logging are ignored.
		/// </summary>
		private void exception(string ee)
        {
			try
			{
				DataSet ds = new DataSet();
				if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
					ds.ReadXml(Application.StartupPath + "\\err.log");

				if (!ds.Tables.Contains("log"))
                {
					ds.Tables.Add("log");
                }

				if (!ds.Tables["log"].Columns.Contains("list"))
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

		/// <summary>
		/// Copies a clicked suggestion, never the status row, into the code box; in both cases it
		/// hides the list and moves focus to the name box.
		/// </summary>
		private void Listbox__num_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//리스트 박스객체에서 마우스가 떼어졌을때 
			if (Listbox__num.SelectedIndex != 0 && Listbox__num.SelectedIndex != -1)
			{
				Textbox_ba_num.Text = Listbox__num.SelectedItem.ToString();
				Listbox__num.Visible = false;
				Textbox_baname.Focus();
			}
			else 
			{
				Listbox__num.Visible = false;
				Textbox_baname.Focus();
			}
		}
	}
}
