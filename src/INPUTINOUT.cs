/*
 * Shows a dialog for entering or editing an in/out item: a code, a group name, an item name and
 * three category choices, saved through Dbconn.Db_item_input. As the code is typed, a suggestion
 * list is filled from Db_load_num. It says whether the code already exists and proposes the next
 * numeric suffix. The fields num and _num hold edit state, and form_exit tracks unsaved keystrokes
 * so that closing can ask for confirmation. Exceptions are appended to err.log in the startup
 * folder.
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
	/// INPUTINOUT에 대한 요약 설명입니다.
	/// </summary>
	public class INPUTINOUT : System.Windows.Forms.Form
	{
		private DBCONN Dbconn;
		private DataTable dt;
		/// <summary>
		/// Original code loaded by update_fill; on save it is compared with the text box so that an
		/// edited record may keep its own existing code.
		/// </summary>
		private string _num;
		/// <summary>
		/// Record number being edited, or -1 for a new entry; passed to Db_item_input together with
		/// _num.
		/// </summary>
		private int num;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox Textbox__num;
		private System.Windows.Forms.TextBox Textbox_iuname;
		private System.Windows.Forms.ComboBox Combobox_itype;
		private System.Windows.Forms.ComboBox Combobox_iuact;
		private System.Windows.Forms.ComboBox Combobox_irelative;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ListBox Listbox__num;
		private System.Windows.Forms.ComboBox Combobox_igname1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_conadd;
		/// <summary>
		/// Cleared by keystrokes in the input fields and set again by update_fill or a successful
		/// save; when false, closing asks for confirmation.
		/// </summary>
		private bool form_exit=true;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public INPUTINOUT(DBCONN Dbconn)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			try
			{
				style(this);
				this.Dbconn=Dbconn;//연결통로 연결
				if(Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}
				// Item order matters: saves store SelectedIndex+1 and update_fill subtracts 1 from
				// stored values, so reordering these lists would change the meaning of saved
				// records.
				Combobox_itype.Items.Insert(0,"출금");
				Combobox_itype.Items.Insert(1,"입금");

				Combobox_iuact.Items.Insert(0,"비용발생");
				Combobox_iuact.Items.Insert(1,"채권증가");
				Combobox_iuact.Items.Insert(2,"채권감소");
				Combobox_iuact.Items.Insert(3,"채무증가");
				Combobox_iuact.Items.Insert(4,"채무감소");
				Combobox_iuact.Items.Insert(5,"처리안함");
				Combobox_iuact.Items.Insert(6,"수익발생");
				Combobox_irelative.Items.Insert(0,"없음");
				Combobox_irelative.Items.Insert(1,"거래처");
				Combobox_irelative.Items.Insert(2,"사원");
				Combobox_irelative.Items.Insert(3,"신용카드");
				Combobox_irelative.Items.Insert(4,"어음");

				Load_gname();

				// Starts in new-entry mode; calling update_fill afterwards switches the dialog to
				// editing.
				num=-1;
				Combobox_itype.SelectedIndex=0;
				Combobox_iuact.SelectedIndex=0;
				Combobox_irelative.SelectedIndex=0;
				Textbox__num.Focus();
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		private void Load_gname()
		{
			try
			{
				dt=Dbconn.Db_load_gname();
				if(dt!=null)
				{
					Combobox_igname1.DataSource=dt;
				}
				// Uses the first column's name as the display member; if dt is null this line
				// throws and the exception is logged.
				Combobox_igname1.DisplayMember=dt.Columns[0].ToString();
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		/// <summary>
		/// Recursively walks all child controls, giving buttons and labels system flat style and
		/// black text on every control except group boxes, which keep their designer colour.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls)
				{
					Button b=c as Button;
					GroupBox g=c as GroupBox;
					Label l=c as Label;
					if(b!=null)
						b.FlatStyle=FlatStyle.System;
					else if(l!=null)
						l.FlatStyle=FlatStyle.System;
					if(g==null)
						c.ForeColor=Color.Black;
					style(c);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.Textbox__num = new System.Windows.Forms.TextBox();
			this.Textbox_iuname = new System.Windows.Forms.TextBox();
			this.Combobox_itype = new System.Windows.Forms.ComboBox();
			this.Combobox_iuact = new System.Windows.Forms.ComboBox();
			this.Combobox_irelative = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.Listbox__num = new System.Windows.Forms.ListBox();
			this.Combobox_igname1 = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_conadd = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "항목코드:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "그룹명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "항목명:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 92);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "구분:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 114);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "처리분류:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 136);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "관련항목:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Textbox__num
			// 
			this.Textbox__num.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Textbox__num.Location = new System.Drawing.Point(76, 20);
			this.Textbox__num.MaxLength = 12;
			this.Textbox__num.Name = "Textbox__num";
			this.Textbox__num.Size = new System.Drawing.Size(156, 21);
			this.Textbox__num.TabIndex = 0;
			this.Textbox__num.Text = "";
			this.Textbox__num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox__num_KeyDown);
			this.Textbox__num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox__num_KeyPress);
			this.Textbox__num.TextChanged += new System.EventHandler(this.Textbox__num_TextChanged);
			this.Textbox__num.Leave += new System.EventHandler(this.Textbox__num_Leave);
			// 
			// Textbox_iuname
			// 
			this.Textbox_iuname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_iuname.Location = new System.Drawing.Point(76, 65);
			this.Textbox_iuname.MaxLength = 20;
			this.Textbox_iuname.Name = "Textbox_iuname";
			this.Textbox_iuname.Size = new System.Drawing.Size(156, 21);
			this.Textbox_iuname.TabIndex = 2;
			this.Textbox_iuname.Text = "";
			this.Textbox_iuname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_iuname_KeyPress);
			// 
			// Combobox_itype
			// 
			this.Combobox_itype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_itype.Location = new System.Drawing.Point(76, 88);
			this.Combobox_itype.Name = "Combobox_itype";
			this.Combobox_itype.Size = new System.Drawing.Size(121, 20);
			this.Combobox_itype.TabIndex = 3;
			this.Combobox_itype.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_itype_KeyPress);
			// 
			// Combobox_iuact
			// 
			this.Combobox_iuact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_iuact.Location = new System.Drawing.Point(76, 110);
			this.Combobox_iuact.Name = "Combobox_iuact";
			this.Combobox_iuact.Size = new System.Drawing.Size(121, 20);
			this.Combobox_iuact.TabIndex = 4;
			this.Combobox_iuact.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_iuact_KeyPress);
			// 
			// Combobox_irelative
			// 
			this.Combobox_irelative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_irelative.Location = new System.Drawing.Point(76, 132);
			this.Combobox_irelative.Name = "Combobox_irelative";
			this.Combobox_irelative.Size = new System.Drawing.Size(121, 20);
			this.Combobox_irelative.TabIndex = 5;
			this.Combobox_irelative.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_irelative_KeyPress);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(156, 200);
			this.button1.Name = "button1";
			this.button1.TabIndex = 7;
			this.button1.Text = "저 장";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(236, 200);
			this.button2.Name = "button2";
			this.button2.TabIndex = 8;
			this.button2.Text = "취 소";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// Listbox__num
			// 
			this.Listbox__num.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox__num.Font = new System.Drawing.Font("굴림", 8F);
			this.Listbox__num.ItemHeight = 11;
			this.Listbox__num.Location = new System.Drawing.Point(76, 40);
			this.Listbox__num.Name = "Listbox__num";
			this.Listbox__num.Size = new System.Drawing.Size(156, 35);
			this.Listbox__num.TabIndex = 14;
			this.Listbox__num.Visible = false;
			this.Listbox__num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listbox__num_KeyPress);
			this.Listbox__num.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox__num_MouseUp);
			// 
			// Combobox_igname1
			// 
			this.Combobox_igname1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Combobox_igname1.Location = new System.Drawing.Point(76, 43);
			this.Combobox_igname1.MaxLength = 20;
			this.Combobox_igname1.Name = "Combobox_igname1";
			this.Combobox_igname1.Size = new System.Drawing.Size(121, 20);
			this.Combobox_igname1.TabIndex = 1;
			this.Combobox_igname1.Text = "comboBox1";
			this.Combobox_igname1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_igname1_KeyPress);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Listbox__num);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.Textbox_iuname);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Combobox_iuact);
			this.groupBox1.Controls.Add(this.Combobox_irelative);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.Combobox_igname1);
			this.groupBox1.Controls.Add(this.Combobox_itype);
			this.groupBox1.Controls.Add(this.Textbox__num);
			this.groupBox1.Controls.Add(this.Label_option);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 188);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "입출금항목등록";
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(4, 168);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(260, 16);
			this.Label_option.TabIndex = 8;
			this.Label_option.Text = "입출금 항목 정보를 등록합니다.";
			// 
			// Button_conadd
			// 
			this.Button_conadd.Location = new System.Drawing.Point(76, 200);
			this.Button_conadd.Name = "Button_conadd";
			this.Button_conadd.TabIndex = 6;
			this.Button_conadd.Text = "저장후추가";
			this.Button_conadd.Click += new System.EventHandler(this.Button_conadd_Click);
			// 
			// INPUTINOUT
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(318, 228);
			this.Controls.Add(this.Button_conadd);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTINOUT";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "입출금항목 등록";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTINOUT_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTINOUT_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the suggestion list on each edit. For each returned code, an exact
		/// case-insensitive match turns item 0 into the "exists" status. Otherwise an all-digit
		/// remainder after the typed prefix is incremented and zero-padded to its old width: typed
		/// "A" with stored "A009" gives remainder "009", 9+1=10, padded to "010", suggestion
		/// "A010".
		/// </summary>
		private void Textbox__num_TextChanged(object sender, System.EventArgs e)
		{
			int length=0;
			int i=0;
			Listbox__num.Items.Clear();
			Listbox__num.Hide();
			Listbox__num.Height=20;
			if(Textbox__num.Text.Trim()!="")
			{
				try
				{
					// Item 0 is always a status line; both save handlers read its first three
					// characters to decide whether the code is new.
					Listbox__num.Items.Insert(0, "(입력가능한 코드입니다.)");
                    DataTable dt2 = Dbconn.Db_load_num(Textbox__num.Text.Trim(), "Item", "icode");
					if(dt2.Rows.Count!=0)
					{
						Listbox__num.Height=50;
						for(int i1=0;i1<dt2.Rows.Count;i1++)
						{	
							if(Textbox__num.Text.ToLower()==dt2.Rows[i1][0].ToString().ToLower())
							{
								Listbox__num.Items[0]="(존재하는 코드입니다.)";
							}
							else if(Check_int(dt2.Rows[i1][0].ToString().Substring(Textbox__num.TextLength)))
							{
								length=dt2.Rows[i1][0].ToString().Substring(Textbox__num.TextLength).Length;
								i=Convert.ToInt32(dt2.Rows[i1][0].ToString().Substring(Textbox__num.TextLength))+1;
								string num=i.ToString();
								i=num.Length;
								for(int j=0;j<length-i;j++)
								{
									num="0"+num;
								}
								Listbox__num.Items.Add(Textbox__num.Text+num);
							}
						}
					}
				}
				catch(Exception e1)
				{
					exception(e1.ToString());
				}
				Listbox__num.Show();
			}
		}
		/// <summary>
		/// Returns true when every character is numeric, including for an empty string.
		/// </summary>
		private bool Check_int(string str)
		{
			try
			{
				for(int i=0;i<str.Length;i++)
				{
					if(!Char.IsNumber(str, i))
					{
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

		private void Textbox__num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Down moves focus into the suggestion list; neither Down nor Enter marks the form as
			// changed.
			if(e.KeyCode==Keys.Down)
			{
				Listbox__num.Focus();
				return;
			}
			else if(e.KeyCode==Keys.Enter)
			{
				return;
			}
			form_exit=false;
		}

		/// <summary>
		/// Leaves the list visible when focus moved into it, so arrow-key selection keeps working.
		/// </summary>
		private void Textbox__num_Leave(object sender, System.EventArgs e)
		{
			if(!Listbox__num.Focused)
				Listbox__num.Hide();
		}

		/// <summary>
		/// Saves and closes with DialogResult.OK. If the status line reports an existing code,
		/// nothing is saved unless this is an edit (num not -1) still using the original _num;
		/// Check_require then rejects an empty code.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				bool check_insert=true;
				// "(입력" is the prefix of the available-code status; any other status line means
				// the code is already taken.
				if(Listbox__num.Items.Count!=0&&Listbox__num.Items[0].ToString().Substring(0, 3)!="(입력")
				{
					if(num!=-1)
					{
						if(_num!=Textbox__num.Text)
						{
							check_insert=false;
						}
					}
					else
						check_insert=false;
				}
				if(Check_require())
				{
					if(check_insert)
					{
						try
						{
							// Combo choices are sent as 1-based strings; num and _num are passed
							// so the insert call can handle new and edited records.
							if(Dbconn.Db_item_input(Textbox__num.Text, Combobox_igname1.Text
								, Textbox_iuname.Text, (Combobox_itype.SelectedIndex+1).ToString()
								, (Combobox_iuact.SelectedIndex+1).ToString()
								, (Combobox_irelative.SelectedIndex+1).ToString(), num, _num))
							{
								// Reloads group names, then sets form_exit so the Closing handler
								// does not prompt.
								Load_gname();
								form_exit=true;
								this.DialogResult=DialogResult.OK;
								this.Close();
							}
							else
							{
								MessageBox.Show("입력되지 않았습니다.");
							}
						}
						catch(Exception ex)
						{
							exception(ex.ToString());
						}
					}
				}
			}
			catch(Exception e1)
			{
				exception(e1.ToString());
			}
		}

		/// <summary>
		/// Any key on a selected suggestion copies it into the code box and moves on; on the status
		/// line (index 0) focus returns to the code box.
		/// </summary>
		private void Listbox__num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if(Listbox__num.SelectedIndex!=0)
				{
					Textbox__num.Text=Listbox__num.SelectedItem.ToString();
					Combobox_igname1.Focus();
					Listbox__num.Hide();
				}
				else
				{
					Textbox__num.Focus();
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
		}
		/// <summary>
		/// Only the code is required; all other fields may be left empty.
		/// </summary>
		private bool Check_require()
		{
			if(Textbox__num.Text.Trim()=="")
			{
				MessageBox.Show("코드값이 입력되지 않았습니다.");
				Textbox__num.Focus();
				return false;
			}
			return true;
		}
		/// <summary>
		/// Switches to edit mode. Db_inout_load's entries 0 to 5 are code, group, name and three
		/// 1-based category values mapped back to combo indexes. Setting the code text raises
		/// TextChanged and shows the list, so the list is hidden again. form_exit ends true even
		/// when loading fails.
		/// </summary>
		public void update_fill(int number)
		{
			try
			{
				string[] iteminfo=new string[11];
				num=number;
				iteminfo=Dbconn.Db_inout_load(number);
				Textbox__num.Text=iteminfo[0];
				_num=iteminfo[0];
				Combobox_igname1.Text=iteminfo[1];
				Textbox_iuname.Text=iteminfo[2];
				Combobox_itype.SelectedIndex=Convert.ToInt32(iteminfo[3])-1;
				Combobox_iuact.SelectedIndex=Convert.ToInt32(iteminfo[4])-1;
				Combobox_irelative.SelectedIndex=Convert.ToInt32(iteminfo[5])-1;
				Listbox__num.Visible=false;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			form_exit=true;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Enter moves focus to the next field; any other key marks the form as changed. The
		/// following KeyPress handlers follow the same pattern.
		/// </summary>
		private void Combobox_igname1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Textbox_iuname.Focus();
				return;
			}
			form_exit=false;
		}

		private void Textbox_iuname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Combobox_itype.Focus();
				return;
			}
			form_exit=false;
		}

		private void Combobox_itype_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Combobox_iuact.Focus();
				return;
			}
			form_exit=false;
		}

		private void Combobox_iuact_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Combobox_irelative.Focus();
				return;
			}
			form_exit=false;
		}

		private void Combobox_irelative_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				// From the last combo, Enter moves to the cancel button.
				button2.Focus();
				return;
			}
			form_exit=false;
		}

		/// <summary>
		/// KeyPreview lets the form see these keys from any control: F1 opens probe.chm in the
		/// startup folder, Escape closes, Ctrl+S saves, and Ctrl+N saves and adds.
		/// </summary>
		private void INPUTINOUT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F1)
			{
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "입출금항목등록");
			}
			else if(e.KeyCode==Keys.Escape)
			{
				this.Close();
			}
			if(e.Control==true)
			{
				if(e.KeyCode==Keys.S)
				{
					button1_Click(sender, e);
				}
				if(e.KeyCode==Keys.N)
				{
					Button_conadd_Click(sender, e);
				}
			}
		}

		private void INPUTINOUT_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Prompts only when Dbconn.message is false and there is unsaved input; any answer but
			// Yes cancels the close.
			if(!Dbconn.message)
			{
				if(form_exit==false)
				{
					if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)!=DialogResult.Yes)
					{
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Enter moves to the group name; this handler never changes form_exit, since KeyDown
		/// handles that for the code box.
		/// </summary>
		private void Textbox__num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Combobox_igname1.Focus();
			}
		}
        
		/// <summary>
		/// Uses the same checks and insert as button1_Click. If the owner form is named INPUTBASIC,
		/// its search is rerun and the fields are cleared for another entry; otherwise the dialog
		/// closes without setting DialogResult.
		/// </summary>
		private void Button_conadd_Click(object sender, System.EventArgs e)
		{
			try
			{
				bool check_insert=true;
				if(Listbox__num.Items.Count!=0&&Listbox__num.Items[0].ToString().Substring(0, 3)!="(입력")
				{
					if(num!=-1)
					{
						if(_num!=Textbox__num.Text)
						{
							check_insert=false;
						}
					}
					else
						check_insert=false;
				}
				if(Check_require())
				{
					if(check_insert)
					{
						try
						{
							if(Dbconn.Db_item_input(Textbox__num.Text, Combobox_igname1.Text
								, Textbox_iuname.Text, (Combobox_itype.SelectedIndex+1).ToString()
								, (Combobox_iuact.SelectedIndex+1).ToString()
								, (Combobox_irelative.SelectedIndex+1).ToString(), num, _num))
							{
								if(Owner.Name=="INPUTBASIC")
								{
									((INPUTBASIC)Owner).Button_search_Click(sender, e);
									this.clear();
								}
								else
								{
									form_exit=true;
									this.Close();
								}
							}
							else
							{
								MessageBox.Show("입력되지 않았습니다.");
							}
						}
						catch(Exception ex)
						{
							exception(ex.ToString());
						}
					}
				}
			}
			catch(Exception e1)
			{
				exception(e1.ToString());
			}
		}
		/// <summary>
		/// Returns to new-entry mode; the group name combo and _num keep their current values.
		/// </summary>
		private void clear()
		{
			num=-1;
			Combobox_itype.SelectedIndex=0;
			Combobox_iuact.SelectedIndex=0;
			Combobox_irelative.SelectedIndex=0;
			Textbox__num.Text="";
			Textbox_iuname.Text="";
			Textbox__num.Focus();
		}
		/// <summary>
		/// Reads any existing err.log XML first so earlier rows are kept, then appends a row with
		/// the current time and message to the "log" table; any failure while logging is swallowed.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet error=new DataSet();
				if(new FileInfo(Application.StartupPath+"\\err.log").Exists)
				{
					error.ReadXml(Application.StartupPath+"\\err.log");
				}
				if(!error.Tables.Contains("log"))
				{
					error.Tables.Add("log");
				}
				if(!error.Tables["log"].Columns.Contains("list"))
				{
					error.Tables["log"].Columns.Add("list");
				}
				DataRow dr=error.Tables["log"].NewRow();
				dr["list"]=DateTime.Now.ToString()+"\n"+ee;
				error.Tables["log"].Rows.Add(dr);
				error.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch
			{
			}
		}

		private void Listbox__num_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicking a suggestion copies it into the code box; clicking the status line or empty
			// space only hides the list. Both move focus to the group name.
			if(Listbox__num.SelectedIndex>0)
			{
				Textbox__num.Text=Listbox__num.SelectedItem.ToString();
				Listbox__num.Visible=false;
				Combobox_igname1.Focus();
			}
			else
			{
				Listbox__num.Visible=false;
				Combobox_igname1.Focus();
			}
		}
	}
}
