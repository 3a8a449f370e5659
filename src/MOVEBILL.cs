/*
 * Provides a dialog for entering or editing one carried-over bill: its kind, number, amount,
 * related business partner, due date and carry-over date. It keeps the record in the eight-slot
 * data array, filled from the caller in edit mode or with empty values in new mode, and on save
 * passes it to DBCONN.Db_move_bill_update. The partner can come from a live suggestion list under
 * Textbox_oname or from a MULTISEARCH dialog, and either one stores the partner id in data[7]. The
 * form_exit flag tracks unsaved input so that closing can ask for confirmation, and any caught
 * exception is appended to err.log.
 */
namespace selvalin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	public class MOVEBILL : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner form cast from the constructor argument; diagram_show hands report titles to it.
		/// </summary>
		private INPUTMOVE move;
		/// <summary>
		/// Record id passed to Db_move_bill_update; -1 in new-record mode, otherwise parsed from
		/// data[0].
		/// </summary>
		private long num;
		private DBCONN Dbconn;
		/// <summary>
		/// Slots as filled by the edit constructor: 0 id, 1 bill number, 2 kind text, 3 amount, 4
		/// due date, 5 partner name, 6 carry-over date, 7 partner id.
		/// </summary>
		private string[] data;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox Combobox_part;
		private System.Windows.Forms.TextBox Textbox_number;
		private System.Windows.Forms.TextBox Textbox_price;
		private System.Windows.Forms.DateTimePicker Date_picker_end;
		private System.Windows.Forms.Button Button_search;
		private System.Windows.Forms.DateTimePicker Date_picker;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.TextBox Textbox_oname;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.LinkLabel Link_relation;
		private System.Windows.Forms.ContextMenu Context_relation;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.ListBox List_office;
		/// <summary>
		/// True while nothing is left to save; keystrokes and opening the search set it false, and
		/// a successful save sets it true again.
		/// </summary>
		private bool form_exit=true;
		/// <summary>
		/// Partner ids, kept at the same indexes as the names in List_office.
		/// </summary>
		private int[] quick_num;
		private string title="";
		[DllImport("user32.dll")] 
		private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// New-record mode: every slot starts empty except data[7], which starts as "0", and num is
		/// -1.
		/// </summary>
		public MOVEBILL(DBCONN Dbconn,System.Windows.Forms.Form form)
		{
			this.data=new string[8];
			for(int i=0;i<this.data.Length;i++)
			{
				this.data[i]="";
			}			
			this.data[7]="0";
			InitializeComponent();
			try
			{
				this.move = (INPUTMOVE) form;
				this.Dbconn=Dbconn;
				this.style(this);
				this.List_office.Visible=false;
				this.Listbox_event();
				this.Combobox_part.Focus();
				this.num = -1;
				this.Combobox_part.SelectedIndex=0;
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}			
		}

		/// <summary>
		/// Edit mode: the caller's array is kept by reference. Any kind text other than the first
		/// combo item selects the second item. data[7] is then reloaded from the database for this
		/// id.
		/// </summary>
		public MOVEBILL(string[] data,DBCONN Dbconn,System.Windows.Forms.Form form)
		{
			InitializeComponent();
			try
			{
				this.move = (INPUTMOVE) form;
				this.Dbconn=Dbconn;
				this.data=data;
				this.style(this);
				this.num=Dbconn.ConvertInt64(data[0]);
				this.Textbox_number.Text=data[1];
				if(data[2]=="받을어음")
				{
					this.Combobox_part.SelectedIndex=0;
				}
				else
				{
					this.Combobox_part.SelectedIndex=1;
				}
				this.Textbox_price.Text=data[3];
				this.Textbox_oname.Text=data[5];
				this.Date_picker_end.Value=Convert.ToDateTime(data[4]);
				this.Date_picker.Value=Convert.ToDateTime(data[6]);
				this.Combobox_part.Focus();
				this.data[7]= this.Dbconn.Db_get_BILL_office(data[0]);
				this.List_office.Visible=false;
				this.Listbox_event();
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}
		}

		/// <summary>
		/// Walks the control tree recursively. Buttons and labels, including LinkLabel, which
		/// derives from Label, get the System flat style. Every control except group boxes is set
		/// to black text, so group boxes keep the blue set in InitializeComponent.
		/// </summary>
		private void style(System.Windows.Forms.Control parent)
		{
			try
			{
				foreach(System.Windows.Forms.Control ctl in parent.Controls)
				{
					System.Windows.Forms.Button bt=ctl as System.Windows.Forms.Button;
					System.Windows.Forms.GroupBox gb=ctl as System.Windows.Forms.GroupBox;
					System.Windows.Forms.Label lb=ctl as System.Windows.Forms.Label;
					if(bt!=null)
					{
						bt.FlatStyle=System.Windows.Forms.FlatStyle.System;
					}
					else if(lb!=null)
					{
						lb.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}
					if(gb==null)
					{
						ctl.ForeColor=System.Drawing.Color.Black;
					}
					this.style(ctl);
				}
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.List_office = new System.Windows.Forms.ListBox();
			this.Button_search = new System.Windows.Forms.Button();
			this.Textbox_oname = new System.Windows.Forms.TextBox();
			this.Date_picker_end = new System.Windows.Forms.DateTimePicker();
			this.Textbox_price = new System.Windows.Forms.TextBox();
			this.Textbox_number = new System.Windows.Forms.TextBox();
			this.Combobox_part = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_ok = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.Date_picker = new System.Windows.Forms.DateTimePicker();
			this.label6 = new System.Windows.Forms.Label();
			this.Link_relation = new System.Windows.Forms.LinkLabel();
			this.Context_relation = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.List_office);
			this.groupBox1.Controls.Add(this.Button_search);
			this.groupBox1.Controls.Add(this.Textbox_oname);
			this.groupBox1.Controls.Add(this.Date_picker_end);
			this.groupBox1.Controls.Add(this.Textbox_price);
			this.groupBox1.Controls.Add(this.Textbox_number);
			this.groupBox1.Controls.Add(this.Combobox_part);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Label_option);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 184);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "어음정보";
			// 
			// List_office
			// 
			this.List_office.ItemHeight = 12;
			this.List_office.Location = new System.Drawing.Point(88, 120);
			this.List_office.Name = "List_office";
			this.List_office.Size = new System.Drawing.Size(120, 52);
			this.List_office.TabIndex = 4;
			// 
			// Button_search
			// 
			this.Button_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_search.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.Button_search.ImageIndex = 0;
			this.Button_search.Location = new System.Drawing.Point(184, 100);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(24, 23);
			this.Button_search.TabIndex = 5;
			this.Button_search.Text = "...";
			this.Button_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_search_KeyPress);
			this.Button_search.Click += new EventHandler(this.button3_Click);
			// 
			// Textbox_oname
			// 
			this.Textbox_oname.Location = new System.Drawing.Point(88, 100);
			this.Textbox_oname.MaxLength = 40;
			this.Textbox_oname.Name = "Textbox_oname";
			this.Textbox_oname.Size = new System.Drawing.Size(88, 21);
			this.Textbox_oname.TabIndex = 3;
			this.Textbox_oname.Text = "";
			this.Textbox_oname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_oname_KeyPress);
			this.Textbox_oname.KeyUp += new KeyEventHandler(this.Textbox_oname_KeyUp);
			// 
			// Date_picker_end
			// 
			this.Date_picker_end.Location = new System.Drawing.Point(88, 128);
			this.Date_picker_end.Name = "Date_picker_end";
			this.Date_picker_end.Size = new System.Drawing.Size(120, 21);
			this.Date_picker_end.TabIndex = 6;
			this.Date_picker_end.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Date_picker_end_KeyPress);
			// 
			// Textbox_price
			// 
			this.Textbox_price.Location = new System.Drawing.Point(88, 72);
			this.Textbox_price.MaxLength = 10;
			this.Textbox_price.Name = "Textbox_price";
			this.Textbox_price.Size = new System.Drawing.Size(120, 21);
			this.Textbox_price.TabIndex = 2;
			this.Textbox_price.Text = "0";
			this.Textbox_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_price_KeyPress);
			// 
			// Textbox_number
			// 
			this.Textbox_number.Location = new System.Drawing.Point(88, 44);
			this.Textbox_number.MaxLength = 20;
			this.Textbox_number.Name = "Textbox_number";
			this.Textbox_number.Size = new System.Drawing.Size(120, 21);
			this.Textbox_number.TabIndex = 1;
			this.Textbox_number.Text = "";
			this.Textbox_number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_number_KeyPress);
			// 
			// Combobox_part
			// 
			this.Combobox_part.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_part.Items.AddRange(new object[] {
															   "받을어음",
															   "지급할어음"});
			this.Combobox_part.Location = new System.Drawing.Point(88, 20);
			this.Combobox_part.Name = "Combobox_part";
			this.Combobox_part.Size = new System.Drawing.Size(120, 20);
			this.Combobox_part.TabIndex = 0;
			this.Combobox_part.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combobox_part_KeyPress);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "관련거래처:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 132);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "만기일:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "금액:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "어음번호:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "어음구분:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(8, 164);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(240, 16);
			this.Label_option.TabIndex = 9;
			this.Label_option.Text = "이월할 어음의 정보를 등록합니다.";
			// 
			// Button_ok
			// 
			this.Button_ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_ok.Location = new System.Drawing.Point(104, 256);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.TabIndex = 8;
			this.Button_ok.Text = "저 장";
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button_cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_cancel.Location = new System.Drawing.Point(184, 256);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 9;
			this.Button_cancel.Text = "취 소";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Date_picker);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox2.Location = new System.Drawing.Point(8, 200);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(256, 52);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "이월정보";
			// 
			// Date_picker
			// 
			this.Date_picker.Location = new System.Drawing.Point(88, 20);
			this.Date_picker.Name = "Date_picker";
			this.Date_picker.Size = new System.Drawing.Size(120, 21);
			this.Date_picker.TabIndex = 7;
			this.Date_picker.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Date_picker_KeyPress);
			this.Date_picker.KeyUp += new KeyEventHandler(this.Date_picker_KeyUp);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "이월 일자:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Link_relation
			// 
			this.Link_relation.Location = new System.Drawing.Point(8, 260);
			this.Link_relation.Name = "Link_relation";
			this.Link_relation.Size = new System.Drawing.Size(72, 16);
			this.Link_relation.TabIndex = 10;
			this.Link_relation.TabStop = true;
			this.Link_relation.Text = "관련항목>>";
			this.Link_relation.Click += new EventHandler(this.Link_relation_Click);
			// 
			// Context_relation
			// 
			this.Context_relation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuItem1,
																							 this.menuItem2,
																							 this.menuItem3,
																							 this.menuItem4});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "최근 받을어음 발생현황";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "제어음기일도래장";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "업체별받을어음명세";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "업체별지급어음명세";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// MOVEBILL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(270, 284);
			this.Controls.Add(this.Link_relation);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MOVEBILL";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "어음 이월";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MOVEBILL_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MOVEBILL_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The Button_search click, also reached by Enter in Textbox_oname. When the sender is the
		/// button, the search opens with no filter; otherwise the current partner text is used as
		/// the filter. An empty select_num means nothing was picked, and the fields are left as
		/// they were.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			this.form_exit=false;
			try
			{
				MULTISEARCH search;
				if(sender.GetType().Name=="Button")
				{
					 search=new MULTISEARCH("거래처입출","",Dbconn);
				}
				else
				{
					search=new MULTISEARCH("거래처입출",this.Textbox_oname.Text,Dbconn);
				}
				search.ShowDialog(this);
				if(search.select_num!="")
				{
					this.Textbox_oname.Text=search.selectname;
					this.data[7]=search.select_num;
					this.Date_picker_end.Focus();
				}
				search.Dispose();
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}
		}

		/// <summary>
		/// An amount that fails num_check or is blank is replaced with data[3], the value loaded in
		/// edit mode. data[1] is overwritten with a kind code, 21 for the first combo item and 22
		/// otherwise. Both dates are sent as the first ten characters of the "u" pattern, which is
		/// year-month-day. form_exit is set true before Close so that the closing prompt is
		/// skipped.
		/// </summary>
		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.num_check(this.Textbox_price.Text)==false || this.Textbox_price.Text.Trim()=="")
				{
					this.Textbox_price.Text=this.data[3];
				}
				if(this.Combobox_part.SelectedIndex==0)
				{
					this.data[1]="21";
				}
				else
				{
					this.data[1]="22";
				}
				this.Dbconn.Db_move_bill_update(this.data[1],this.Textbox_number.Text,Dbconn.ConvertInt64(Convert.ToDouble(this.Textbox_price.Text)).ToString(),this.Textbox_oname.Text,this.Date_picker_end.Value.ToString("u").Substring(0,10),this.Date_picker.Value.ToString("u").Substring(0,10),this.data[7],num);
				this.form_exit=true;
				this.DialogResult=DialogResult.OK;
				this.Close();
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
				MessageBox.Show("저장하지 못했습니다.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private bool num_check(string str)
		{
			try
			{
				int count=0;
				for(int i=0;i<str.Length;i++)
				{
					if(Char.IsNumber(str,i)==false && !(i==0 && str.Substring(0,1)=="-"))
					{
						if(str.Substring(i,1)==".")
						{
							if(count>1)
							{
								return false;
							}
							else
							{
								count++;
							}
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}
			return true;
		}

		/// <summary>
		/// Enter moves focus along the entry order: kind, number, amount, search button, due date,
		/// carry-over date, save. Any other key marks the form as having unsaved input.
		/// </summary>
		private void Combobox_part_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Textbox_number.Focus();
			}
			else
			{
				this.form_exit=false;
			}
		}

		private void Textbox_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Button_search.Focus();
			}
			else
			{
				this.form_exit=false;
			}
		}

		private void Textbox_number_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Textbox_price.Focus();
			}
			else
			{
				this.form_exit=false;
			}
		}

		private void Date_picker_end_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Date_picker.Focus();
			}
			else
			{
				this.form_exit=false;
			}
		}

		private void Date_picker_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Button_ok.Focus();
			}
			else
			{
				this.form_exit=false;
			}
		}

		/// <summary>
		/// KeyPreview is on, so this runs for keys released in any child control. Escape closes
		/// through the Closing prompt, F1 opens the help file in the startup folder at a keyword,
		/// and Ctrl+S saves.
		/// </summary>
		private void MOVEBILL_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
			{
				this.Close();
			}
			else if(e.KeyCode == Keys.F1)
			{
				System.Windows.Forms.Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath+"\\probe.chm",System.Windows.Forms.HelpNavigator.KeywordIndex, "초기이월작업");
			}
			if(e.Control==true && e.KeyCode==Keys.S)
			{
				this.Button_ok_Click(sender, e);
			}
		}
	
		/// <summary>
		/// Asks for confirmation only when Dbconn.message is false and input is unsaved. Any answer
		/// other than Yes cancels the close.
		/// </summary>
		private void MOVEBILL_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.Dbconn.message==false && this.form_exit==false)
			{
				if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo, MessageBoxIcon.Warning)!=DialogResult.Yes)
				{
					e.Cancel=true;
				}
			}
		}

		private void Button_search_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.Date_picker_end.Focus();
			}
		}

		/// <summary>
		/// Enter runs the same search as the button, but because the sender is the text box, the
		/// typed text becomes the filter.
		/// </summary>
		private void Textbox_oname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				this.button3_Click(sender, e);
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			title="어음발생명세서";
			this.diagram_show(title);
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			title="어음만기일명세서";
			this.diagram_show(title);
		}

		/// <summary>
		/// When a partner id is known, the title carries ",relation," followed by the partner name
		/// and id. In new-record mode data[7] starts as "0", which is not empty, so this form is
		/// used there too.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if(this.data[7]!="")
			{
				this.title="받을어음명세서,relation,"+this.Textbox_oname.Text+","+this.data[7];
			}
			else
			{
					this.title="받을어음명세서";
			}
			this.diagram_show(title);
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if(this.data[7]!="")
			{
				this.title="지급어음명세서,relation,"+this.Textbox_oname.Text+","+this.data[7];
			}
			else
			{
				this.title="지급어음명세서";
			}
			this.diagram_show(title);
		}

		private void diagram_show(string name)
		{
			move.diagram_show(name);
		}

		/// <summary>
		/// Opens the report menu just below the link label.
		/// </summary>
		private void Link_relation_Click(object sender, System.EventArgs e)
		{
			Context_relation.Show(Link_relation,new System.Drawing.Point(0,12));
		}

		/// <summary>
		/// Attaches the suggestion-list and partner-box handlers at runtime. Both constructors call
		/// it exactly once, after InitializeComponent.
		/// </summary>
		private void Listbox_event()
		{
			try
			{
				this.List_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.List_office_KeyUp);
				this.List_office.SelectedValueChanged += new System.EventHandler(this.List_office_SelectedValueChanged);
				this.List_office.MouseUp += new System.Windows.Forms.MouseEventHandler(this.List_office_MouseUp);
				this.List_office.Leave += new System.EventHandler(this.List_office_Leave);
				this.Textbox_oname.Leave += new System.EventHandler(this.Textbox_oname_Leave);
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}
		}

		/// <summary>
		/// Enter commits the highlighted partner, taking its id from quick_num at the same index.
		/// Pressing Up while on the first item returns focus to the text box.
		/// </summary>
		private void List_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(this.List_office.SelectedIndex!=-1)
			{
				if(e.KeyCode==Keys.Enter)
				{
					this.data[7]=this.quick_num[this.List_office.SelectedIndex].ToString();
					this.Textbox_oname.Text=List_office.SelectedItem.ToString();
					this.List_office.Visible=false;
					this.Textbox_oname.Focus();
				}
				else if(e.KeyCode==Keys.Up && this.List_office.SelectedItem==this.List_office.Items[0])
				{
					this.Textbox_oname.Focus();
					this.Textbox_oname.SelectAll();
				}
			}
			else
			{
				this.Textbox_oname.Focus();
				this.List_office.Visible=false;
			}
		}

		/// <summary>
		/// Only copies the highlighted name into the text box; data[7] changes only on Enter or a
		/// mouse click.
		/// </summary>
		private void List_office_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(this.List_office.SelectedIndex!=-1)
			{
				this.Textbox_oname.Text=List_office.SelectedItem.ToString();
				this.Textbox_oname.SelectAll();
			}
		}

		/// <summary>
		/// A mouse click commits the clicked partner's id and name and hides the list.
		/// </summary>
		private void List_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.List_office.SelectedItem!=null)
			{
				this.data[7]=this.quick_num[this.List_office.SelectedIndex].ToString();
				this.Textbox_oname.Text=List_office.SelectedItem.ToString();
				if(this.List_office.Visible==true)
				{
					this.List_office.Visible=false;
				}
				this.Textbox_oname.Focus();
			}
		}

		/// <summary>
		/// The list stays visible when focus moves back to the partner text box, so the user can
		/// switch between the two.
		/// </summary>
		private void List_office_Leave(object sender, System.EventArgs e)
		{
			if(this.Textbox_oname.Focused==false)
			{
				this.List_office.Visible=false;
			}
		}

		private void Textbox_oname_Leave(object sender, System.EventArgs e)
		{
			if(this.List_office.Focused==false && this.List_office.Visible==true)
			{
				this.List_office.Visible=false;
			}
		}

		/// <summary>
		/// Key code 229 returns before the list is touched. Up or Down moves focus into the list
		/// and selects its first item. F12 hides the list and opens the filtered search. Any other
		/// key rebuilds the list from quick_search_office, using column 0 as the id and column 1 as
		/// the name. When no rows come back, the list is shown empty and quick_num keeps its
		/// previous contents. Blank text hides the list.
		/// </summary>
		private void Textbox_oname_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if((int)e.KeyCode==229)
			{
				return;
			}
			this.List_office.Visible=true;
			if(e.KeyCode==Keys.Up)
			{
				if(this.List_office.Visible==true)
				{
					this.List_office.Focus();
					if(List_office.Items.Count!=0)
					{
						this.List_office.SelectedItem = List_office.Items[0];
					}
				}
			}
			else if(e.KeyCode==Keys.Down)
			{
				this.List_office.Focus();
				if(List_office.Items.Count!=0)
				{
					this.List_office.SelectedItem = List_office.Items[0];
				}
			}
			else if(e.KeyCode==Keys.F12)
			{
				this.form_exit=false;
				try
				{
					MULTISEARCH search;
					if(sender.GetType().Name=="Button")
					{
						search=new MULTISEARCH("거래처입출","",Dbconn);
					}
					else
					{
						search=new MULTISEARCH("거래처입출",this.Textbox_oname.Text,Dbconn);
					}
					if(this.List_office.Visible==true)
					{
						this.List_office.Visible=false;
					}
					search.ShowDialog(this);
					if(search.select_num!="")
					{
						this.Textbox_oname.Text=search.selectname;
						this.data[7]=search.select_num;
						this.Date_picker_end.Focus();
					}
					search.Dispose();
				}
				catch(Exception err)
				{
					this.exception(err.ToString());
				}
			}
			else if(e.KeyCode==Keys.Enter)
			{
				this.Textbox_oname.Focus();
			}
			else
			{
				try
				{
					this.List_office.Items.Clear();
					if(this.Textbox_oname.Text.Trim()!="")
					{
						System.Data.DataTable dt=this.Dbconn.quick_search_office(this.Textbox_oname.Text,"");
						if(dt.Rows.Count!=0)
						{
							this.quick_num=new int[dt.Rows.Count];
							for(int i=0;i<dt.Rows.Count;i++)
							{
								this.quick_num[i]= Convert.ToInt32(dt.Rows[i][0].ToString());
								List_office.Items.Add(dt.Rows[i][1]);
							}
						}
						this.List_office.Visible=true;
					}
					else if(this.List_office.Visible==true)
					{
						this.List_office.Visible=false;
					}
				}
				catch(Exception err)
				{
					this.exception(err.ToString());
				}
			}
		}

		/// <summary>
		/// On F12, sends a message with fixed arguments to the date picker's own window handle
		/// through SendMessage.
		/// </summary>
		private void Date_picker_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode==Keys.F12)
				{
					DateTimePicker date=(DateTimePicker) sender;
					IntPtr hWnd=date.Handle;
					SendMessage(hWnd, 0x0100, 115, 0x3e0001);      
				}
			}
			catch(Exception err)
			{
				this.exception(err.ToString());
			}
		}

		/// <summary>
		/// Loads err.log as an XML DataSet if the file exists, creates the "log" table and its
		/// "list" column if missing, appends one row holding the current time, a newline and the
		/// text, then rewrites the whole file. The empty catch makes a logging failure end
		/// silently, so handlers that call this never rethrow.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet ds=new DataSet();
				if(File.Exists(System.Windows.Forms.Application.StartupPath+"\\err.log")==true)
				{
					ds.ReadXml(System.Windows.Forms.Application.StartupPath+"\\err.log");
				}
				if(ds.Tables.Contains("log")==false)
				{
					ds.Tables.Add("log");
				}
				if(ds.Tables["log"].Columns.Contains("list")==false)
				{
					ds.Tables["log"].Columns.Add("list");
				}
				System.Data.DataRow newRow= ds.Tables["log"].NewRow();
				newRow["list"]=System.DateTime.Now.ToString()+"\n"+ee;
				ds.Tables["log"].Rows.Add(newRow);
				ds.WriteXml(System.Windows.Forms.Application.StartupPath+"\\err.log");
			}
			catch
			{
			}
		}
	}
}
