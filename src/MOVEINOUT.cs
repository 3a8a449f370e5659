/*
 * Lets the user enter or edit one carry-over record: a kind chosen in the combo box, a group
 * picked through a search dialog, an optional related item whose search depends on the group's
 * kind, an amount and a date. It collects all of these into a nine-slot string array that is
 * passed to Dbconn.Db_move_inout_update on save. Choosing a group resets the item slots, and
 * changing the kind resets both group and item. The form_exit flag decides whether closing should
 * warn about unsaved input: edits and searches clear it, and a successful save sets it before
 * closing.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace selvalin
{
	public class MOVEINOUT : System.Windows.Forms.Form
	{
		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Button button3;
		private Button button4;
		private DateTimePicker Date_picker;
		private TextBox Textbox_price;
		private TextBox Textbox_iname;
		private TextBox Textbox_gname;
		private ComboBox Combobox_part;
		private Button Button_ok;
		private Button Button_cancel;
		private Label Label_option;
		/// <summary>
		/// Record id; -1 marks a new record, and it is copied into slot 6 of data as text.
		/// </summary>
		private long num;
		private DBCONN Dbconn;
		/// <summary>
		/// Slots as this class uses them: 0 kind text, 1 group code, 2 related item number ("0"
		/// when none), 3 related item name, 4 amount, 5 date as yyyy-MM-dd, 6 record id, 7 group
		/// number ("0" when no group is chosen), 8 group's kind name, which selects the item
		/// search.
		/// </summary>
		private string[] data;
        /// <summary>
        /// Used only by Date_picker_KeyUp to post a keystroke to the picker.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// When true, MOVEINOUT_Closing closes without asking; it is set false whenever the user
		/// starts changing input.
		/// </summary>
		bool form_exit = true;
		
		public MOVEINOUT(DBCONN Dbconn)
		{
			data = new string[9];
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			try
			{
				Combobox_part.Focus();
				this.Dbconn = Dbconn;
				style(this);
				num = -1;
				// Slots 2 and 7 start as "0", so Button_ok_Click refuses to save until a group is
				// chosen.
				data[2] = "0";
				data[6] = num.ToString();
				data[7] = "0";
				data[8] = "";
				
				Combobox_part.Items.Add("채권이월");
				Combobox_part.Items.Add("채무이월");
				// The index is set before SelectedIndexChanged is hooked up, so the reset handler
				// does not fire during construction.
				Combobox_part.SelectedIndex = 0;
				button4.Enabled = false;

				Combobox_part.SelectedIndexChanged += new EventHandler(Combobox_part_SelectedIndexChanged);

				Combobox_part.Focus();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Opens an existing record. The parameter data shadows the field: the field is reloaded
		/// from Dbconn.Db_fix_inout using the id in slot 6 and is what gets saved, while the
		/// controls are filled from the caller's array.
		/// </summary>
		public MOVEINOUT(string[] data, DBCONN Dbconn)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			try
			{
				this.Dbconn = Dbconn;
				style(this);
				this.data = Dbconn.Db_fix_inout(data[6]);
				num = Dbconn.ConvertInt64(data[6]);
				
				Combobox_part.Items.Add("채권이월");
				Combobox_part.Items.Add("채무이월");
				// Any first slot other than exactly "채권" selects the second kind.
				if(data[0] == "채권")
				{
					Combobox_part.SelectedIndex = 0;
				}
				else
				{
					Combobox_part.SelectedIndex = 1;
				}
				// A non-empty item slot enables the item search button.
				if(data[2] != "")
				{
					button4.Enabled = true;
				}
				Textbox_gname.Text = data[1];
				Textbox_iname.Text = data[3];
				// The stored amount goes through Dbconn.decom before it is shown.
				Textbox_price.Text = Dbconn.decom(data[4]);
                Date_picker.Value = System.Convert.ToDateTime(data[5]);
				
				// Hooked up last so that setting SelectedIndex above does not wipe the loaded
				// values.
				Combobox_part.SelectedIndexChanged += new EventHandler(Combobox_part_SelectedIndexChanged);

				form_exit = true;
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Walks the control tree recursively: buttons and labels get system flat style, and every
		/// control except a group box gets black text, so groupBox1 keeps the blue set in
		/// InitializeComponent while its children turn black.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control child in parent.Controls)
				{
					Button btn = child as Button;
					GroupBox gp = child as GroupBox;
					Label lab = child as Label;
					if(btn != null)
					{
						btn.FlatStyle = FlatStyle.System;
					}
					else if(lab != null)
					{
						lab.FlatStyle = FlatStyle.System;
					}
					if(gp == null)
						child.ForeColor = Color.Black;
					style(child);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.Combobox_part = new System.Windows.Forms.ComboBox();
         this.button4 = new System.Windows.Forms.Button();
         this.button3 = new System.Windows.Forms.Button();
         this.Date_picker = new System.Windows.Forms.DateTimePicker();
         this.Textbox_price = new System.Windows.Forms.TextBox();
         this.Textbox_iname = new System.Windows.Forms.TextBox();
         this.Textbox_gname = new System.Windows.Forms.TextBox();
         this.label5 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.Label_option = new System.Windows.Forms.Label();
         this.Button_ok = new System.Windows.Forms.Button();
         this.Button_cancel = new System.Windows.Forms.Button();
         this.groupBox1.SuspendLayout();
         this.SuspendLayout();
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.Combobox_part);
         this.groupBox1.Controls.Add(this.button4);
         this.groupBox1.Controls.Add(this.button3);
         this.groupBox1.Controls.Add(this.Date_picker);
         this.groupBox1.Controls.Add(this.Textbox_price);
         this.groupBox1.Controls.Add(this.Textbox_iname);
         this.groupBox1.Controls.Add(this.Textbox_gname);
         this.groupBox1.Controls.Add(this.label5);
         this.groupBox1.Controls.Add(this.label4);
         this.groupBox1.Controls.Add(this.label3);
         this.groupBox1.Controls.Add(this.label2);
         this.groupBox1.Controls.Add(this.label1);
         this.groupBox1.Controls.Add(this.Label_option);
         this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(67)))), ((int)(((byte)(209)))));
         this.groupBox1.Location = new System.Drawing.Point(8, 8);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(256, 188);
         this.groupBox1.TabIndex = 0;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "이월정보";
         // 
         // Combobox_part
         // 
         this.Combobox_part.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.Combobox_part.Location = new System.Drawing.Point(92, 20);
         this.Combobox_part.Name = "Combobox_part";
         this.Combobox_part.Size = new System.Drawing.Size(120, 20);
         this.Combobox_part.TabIndex = 0;
         this.Combobox_part.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_part_KeyPress);
         // 
         // button4
         // 
         this.button4.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.button4.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
         this.button4.ImageIndex = 0;
         this.button4.Location = new System.Drawing.Point(188, 72);
         this.button4.Name = "button4";
         this.button4.Size = new System.Drawing.Size(24, 23);
         this.button4.TabIndex = 4;
         this.button4.Text = "...";
         this.button4.Click += new System.EventHandler(this.button4_Click);
         // 
         // button3
         // 
         this.button3.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.button3.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
         this.button3.ImageIndex = 0;
         this.button3.Location = new System.Drawing.Point(188, 44);
         this.button3.Name = "button3";
         this.button3.Size = new System.Drawing.Size(24, 23);
         this.button3.TabIndex = 2;
         this.button3.Text = "...";
         this.button3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.button3_KeyPress);
         this.button3.Click += new System.EventHandler(this.button3_Click);
         // 
         // Date_picker
         // 
         this.Date_picker.Location = new System.Drawing.Point(92, 128);
         this.Date_picker.Name = "Date_picker";
         this.Date_picker.Size = new System.Drawing.Size(120, 21);
         this.Date_picker.TabIndex = 6;
         this.Date_picker.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Date_picker_KeyPress);
         this.Date_picker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Date_picker_KeyUp);
         // 
         // Textbox_price
         // 
         this.Textbox_price.Location = new System.Drawing.Point(92, 100);
         this.Textbox_price.MaxLength = 10;
         this.Textbox_price.Name = "Textbox_price";
         this.Textbox_price.Size = new System.Drawing.Size(120, 21);
         this.Textbox_price.TabIndex = 5;
         this.Textbox_price.Text = "0";
         this.Textbox_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.Textbox_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_price_KeyPress);
         // 
         // Textbox_iname
         // 
         this.Textbox_iname.BackColor = System.Drawing.Color.White;
         this.Textbox_iname.Location = new System.Drawing.Point(92, 72);
         this.Textbox_iname.Name = "Textbox_iname";
         this.Textbox_iname.ReadOnly = true;
         this.Textbox_iname.Size = new System.Drawing.Size(92, 21);
         this.Textbox_iname.TabIndex = 3;
         this.Textbox_iname.Text = "";
         this.Textbox_iname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_iname_KeyUp);
         // 
         // Textbox_gname
         // 
         this.Textbox_gname.BackColor = System.Drawing.Color.White;
         this.Textbox_gname.Location = new System.Drawing.Point(92, 44);
         this.Textbox_gname.Name = "Textbox_gname";
         this.Textbox_gname.ReadOnly = true;
         this.Textbox_gname.Size = new System.Drawing.Size(92, 21);
         this.Textbox_gname.TabIndex = 1;
         this.Textbox_gname.Text = "";
         this.Textbox_gname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_gname_KeyUp);
         // 
         // label5
         // 
         this.label5.Location = new System.Drawing.Point(14, 132);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(72, 16);
         this.label5.TabIndex = 4;
         this.label5.Text = "이월일자:";
         this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // label4
         // 
         this.label4.Location = new System.Drawing.Point(14, 104);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(72, 16);
         this.label4.TabIndex = 3;
         this.label4.Text = "이월금액:";
         this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // label3
         // 
         this.label3.Location = new System.Drawing.Point(14, 76);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(72, 16);
         this.label3.TabIndex = 2;
         this.label3.Text = "관련항목:";
         this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(14, 48);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(72, 16);
         this.label2.TabIndex = 1;
         this.label2.Text = "그룹명:";
         this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(14, 24);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(72, 16);
         this.label1.TabIndex = 0;
         this.label1.Text = "구분:";
         this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // Label_option
         // 
         this.Label_option.Location = new System.Drawing.Point(8, 168);
         this.Label_option.Name = "Label_option";
         this.Label_option.Size = new System.Drawing.Size(200, 16);
         this.Label_option.TabIndex = 7;
         this.Label_option.Text = "채권/채무 이월 정보를 등록합니다.";
         // 
         // Button_ok
         // 
         this.Button_ok.Location = new System.Drawing.Point(108, 200);
         this.Button_ok.Name = "Button_ok";
         this.Button_ok.TabIndex = 5;
         this.Button_ok.Text = "저 장";
         this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
         // 
         // Button_cancel
         // 
         this.Button_cancel.Location = new System.Drawing.Point(188, 200);
         this.Button_cancel.Name = "Button_cancel";
         this.Button_cancel.TabIndex = 6;
         this.Button_cancel.Text = "취 소";
         this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
         // 
         // MOVEINOUT
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
         this.ClientSize = new System.Drawing.Size(270, 228);
         this.Controls.Add(this.Button_cancel);
         this.Controls.Add(this.Button_ok);
         this.Controls.Add(this.groupBox1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.Name = "MOVEINOUT";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "채권/채무이월";
         this.Closing += new System.ComponentModel.CancelEventHandler(this.MOVEINOUT_Closing);
         this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MOVEINOUT_KeyUp);
         this.groupBox1.ResumeLayout(false);
         this.ResumeLayout(false);

		}

		/// <summary>
		/// Opens the group search for the current kind. The sender here is button3, a Button, so
		/// the search starts with empty text; Textbox_gname_KeyUp repeats this logic but starts
		/// from the box text.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			form_exit = false;
			
            try
            {
				string part = "";
				if(Combobox_part.SelectedItem.ToString() == "채권이월")
				{
					part = "그룹채권";
				}
				else
				{
					part = "그룹채무";
				}
				MULTISEARCH m;
				if(sender.GetType().Name == "Button")
				{
					m = new MULTISEARCH(part,"",Dbconn);
				}
				else
				{
					m = new MULTISEARCH(part,Textbox_gname.Text,Dbconn);
				}
				m.ShowDialog(this);
				
				// An empty select_num means the search was closed without a choice.
				if(m.select_num != "")
				{
					// Any item chosen for an earlier group is dropped, since it belonged to that
					// group's kind.
					data[1] = "";
					data[2] = "0";
					data[3] = "";
					Textbox_iname.Text = "";

					data[1] = m.selectcode;
					Textbox_gname.Text = data[1];
					data[8] = m.selectname;
					data[7] = m.select_num;
					// For the kind "없음" the item box shows a marker; button4 keeps whatever
					// enabled state it had, and its search switch has no case for that kind.
					if(data[8] == "없음")
					{
						Textbox_iname.Text = "(없음)";
					}
					else
					{
						button4.Enabled = true;
					}
				}
				button4.Focus();
				m.Dispose();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		
		/// <summary>
		/// Opens the item search that matches the group's kind in slot 8 and stores the chosen
		/// number and name in slots 2 and 3; for any other kind nothing opens and only the focus
		/// moves.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			form_exit = false;
			
			try
			{
				{
					MULTISEARCH m;
					switch(data[8])
					{
						case "거래처":
						if(sender.GetType().Name == "Button")
						{
							m = new MULTISEARCH("거래처입출","",Dbconn);
						}
						else
						{
							m = new MULTISEARCH("거래처입출",Textbox_iname.Text,Dbconn);
						}
						m.ShowDialog(this);
						if(m.select_num != "")
						{
							data[2] = m.select_num;
							data[3] = m.selectname;
							
							Textbox_iname.Text = data[3];
						}
					break;
					case "사원":
						if(sender.GetType().Name == "Button")
						{
							m = new MULTISEARCH("사원","",Dbconn);
						}
						else
						{
							m = new MULTISEARCH("사원",Textbox_iname.Text,Dbconn);
						}
						m.ShowDialog(this);
						if(m.select_num != "")
						{
							data[2] = m.select_num;
							data[3] = m.selectname;
							
							Textbox_iname.Text = data[3];
						}
					break;
					case "신용카드":
						if(sender.GetType().Name == "Button")
						{
							m = new MULTISEARCH("카드","",Dbconn);
						}
						else
						{
							m = new MULTISEARCH("카드",Textbox_iname.Text,Dbconn);
						}
						m.ShowDialog(this);
						if(m.select_num != "")
						{
							data[2] = m.select_num;
							data[3] = m.selectname;
							
							Textbox_iname.Text = data[3];
						}
					break;
				}
				}
				Textbox_price.Focus();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Group and item belong to one kind, so switching the kind clears slots 1, 2, 3, 7 and 8
		/// and both boxes.
		/// </summary>
		private void Combobox_part_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			data[1] = "";
			data[2] = "0";
			data[3] = "";
			data[7] = "0";
			data[8] = "";
			Textbox_gname.Text = "";
			Textbox_iname.Text = "";
			button4.Enabled = false;
		}
		/// <summary>
		/// Collects the form into data and saves only if a group is chosen and the amount passes
		/// num_check and is not blank.
		/// </summary>
		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				data[0] = Combobox_part.SelectedItem.ToString();
				data[4] = Textbox_price.Text;
				// Format "u" yields "yyyy-MM-dd HH:mm:ssZ", so the first 10 characters are the
				// date part alone.
				data[5] = Date_picker.Value.ToString("u").Substring(0,10);
				// The Trim check is needed because num_check returns true for an empty string.
				if((data[7] != "") && (data[7] != "0") && num_check(Textbox_price.Text) && (Textbox_price.Text.Trim() != ""))
				{
					data[1] = Textbox_gname.Text;
					// The amount is parsed as a double first, so input like "1500.5" is accepted,
					// and is then passed through Dbconn.ConvertInt64 to give the stored integer
					// text.
					data[4] = Dbconn.ConvertInt64(System.Convert.ToDouble(data[4])).ToString();
					insert_db();
				}
				else
				{
					MessageBox.Show("값이 올바르게 입력되지 않았습니다.");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		/// Setting form_exit before Close stops the closing warning from showing after a save; if
		/// the update throws, the error is logged and the dialog stays open.
		/// </summary>
		private void insert_db()
		{
			try
			{
				Dbconn.Db_move_inout_update(data);
				form_exit = true;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Accepts digits and at most one '.'. A second '.' returns false. A leading '-' is let
		/// through.
		/// </summary>
		private bool num_check(string str)
		{
			try
			{
				int cnt = 0;
				for(int i = 0;i<str.Length;i++)
				{
					if(!(Char.IsNumber(str,i)))
					{
						// Only the first position may hold '-', so "-12" passes and "1-2" fails.
						if(i == 0 && str.Substring(0,1) == "-")
						{
							continue;
						}
						if(str.Substring(i,1) == ".")
						{
							if(cnt > 0)
							{
								return false;
							}
							cnt++;
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			return true;
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Enter moves focus along the chain of combo, group button, item button, amount, date and
		/// save; any other key counts as an edit.
		/// </summary>
		private void Combobox_part_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == 13)
			{
				button3.Focus();
			}
			else
			{
				form_exit = false;
			}
		}

		private void Textbox_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == 13)
			{
				Date_picker.Focus();
			}
			else
			{
				form_exit = false;
			}
		}

		private void Date_picker_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == 13)
			{
				Button_ok.Focus();
			}
			else
			{
				form_exit = false;
			}
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form from any control. Escape goes through
		/// Close and therefore through the unsaved-input prompt.
		/// </summary>
		private void MOVEINOUT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
			else if(e.KeyCode == Keys.F1)
			{
				Help.ShowHelp(this, Application.StartupPath + @"\probe.chm", HelpNavigator.KeywordIndex, "초기이월작업");
			}
			// Ctrl+S runs the same validation and save as the save button.
			if(e.Control == true && e.KeyCode == Keys.S)
			{
				Button_ok_Click(sender, e);
			}
		}

		/// <summary>
		/// Asks before closing only when Dbconn.message is false and form_exit is false; any answer
		/// other than Yes cancels the close.
		/// </summary>
		private void MOVEINOUT_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!Dbconn.message)
			{
				if(!form_exit)
				{
					if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes)
					{
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Any key pressed on the group button, Enter included, moves focus to the item button
		/// without opening the search.
		/// </summary>
		private void button3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			button4.Focus();
		}

		/// <summary>
		/// F12 on the read-only group box runs the same search as button3_Click, but because the
		/// sender is a TextBox the search starts from the box's current text.
		/// </summary>
		private void Textbox_gname_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F12)
			{
				form_exit = false;
				
				try
				{
					string part = "";
					if(Combobox_part.SelectedItem.ToString() == "채권이월")
					{
						part = "그룹채권";
					}
					else
					{
						part = "그룹채무";
					}
					MULTISEARCH m;
					if(sender.GetType().Name == "Button")
					{
						m = new MULTISEARCH(part,"",Dbconn);
					}
					else
					{
						m = new MULTISEARCH(part,Textbox_gname.Text,Dbconn);
					}
					m.ShowDialog(this);
				
					if(m.select_num != "")
					{
						data[1] = "";
						data[2] = "0";
						data[3] = "";
						Textbox_iname.Text = "";

						data[1] = m.selectcode;
						Textbox_gname.Text = data[1];
						data[8] = m.selectname;
						data[7] = m.select_num;
						if(data[8] == "없음")
						{
							Textbox_iname.Text = "(없음)";
						}
						else
						{
							button4.Enabled = true;
						}
					}
					button4.Focus();
					m.Dispose();
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}
		}

		/// <summary>
		/// F12 on the item box runs the button4_Click search, starting from the current item text.
		/// </summary>
		private void Textbox_iname_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F12)
			{
				form_exit = false;
				
				try
				{
					{
						MULTISEARCH m;
						switch(data[8])
						{
							case "거래처":
								if(sender.GetType().Name == "Button")
								{
									m = new MULTISEARCH("거래처입출","",Dbconn);
								}
								else
								{
									m = new MULTISEARCH("거래처입출",Textbox_iname.Text,Dbconn);
								}
								m.ShowDialog(this);
								if(m.select_num != "")
								{
									data[2] = m.select_num;
									data[3] = m.selectname;
							
									Textbox_iname.Text = data[3];
								}
								break;
							case "사원":
								if(sender.GetType().Name == "Button")
								{
									m = new MULTISEARCH("사원","",Dbconn);
								}
								else
								{
									m = new MULTISEARCH("사원",Textbox_iname.Text,Dbconn);
								}
								m.ShowDialog(this);
								if(m.select_num != "")
								{
									data[2] = m.select_num;
									data[3] = m.selectname;
							
									Textbox_iname.Text = data[3];
								}
								break;
							case "신용카드":
								if(sender.GetType().Name == "Button")
								{
									m = new MULTISEARCH("카드","",Dbconn);
								}
								else
								{
									m = new MULTISEARCH("카드",Textbox_iname.Text,Dbconn);
								}
								m.ShowDialog(this);
								if(m.select_num != "")
								{
									data[2] = m.select_num;
									data[3] = m.selectname;
							
									Textbox_iname.Text = data[3];
								}
								break;
						}
					}
					Textbox_price.Focus();
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}
		}

		private void Date_picker_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            try
            {
                if (e.KeyCode == Keys.F12)
                {
                    // Posts the Win32 WM_KEYDOWN message with virtual key 115 (VK_F4), repeat
                    // count 1 in the low word and 62 in the scan-code bits, so F12 acts like F4,
                    // which opens the picker's calendar drop-down.
                    SendMessage(((DateTimePicker)sender).Handle, 0x0100, 115, (int)(62 << 16) + 1);
                }
            }
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		
		/// <summary>
		/// Appends a timestamped entry to err.log beside the executable: the existing XML is read
		/// into a DataSet, the log table and list column are added if absent, and the whole file is
		/// rewritten. Any failure here is swallowed.
		/// </summary>
		void exception(string ee)
		{
			try
			{
				DataSet log_ds = new DataSet();
				if(new System.IO.FileInfo(Application.StartupPath + @"\err.log").Exists)
				{
					log_ds.ReadXml(Application.StartupPath + @"\err.log");
				}
				if(!log_ds.Tables.Contains("log"))
				{
					log_ds.Tables.Add("log");
				}
				if(!log_ds.Tables["log"].Columns.Contains("list"))
				{
					log_ds.Tables["log"].Columns.Add("list");
				}
				DataRow log_row = log_ds.Tables["log"].NewRow();
				log_row["list"] = DateTime.Now.ToString()+"\n"+ee;
				log_ds.Tables["log"].Rows.Add(log_row);
				log_ds.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch {}
		}
	}
}
