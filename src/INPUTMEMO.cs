/*
 * A modal memo dialog: the caller builds it with a close flag and a mode, may preset Memo_Text and
 * One_Memo_Text, calls ShowDialog, then reads the two properties back. The constructor styles the
 * controls. When close is set, it makes Enter click OK, and for mode 0 it hides the one-line row
 * and enlarges the memo box. Activated focuses the first visible box, and Button_ok_Click copies
 * both boxes into the backing fields before ending the dialog with OK.
 */
namespace selvalin
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;

	/// <summary>
	/// 전표 메모 입력창. mode 0은 메모만, mode 1은 명세서에 찍히는 한줄메모도 받는다.
	/// close가 true이면 메모칸에서 Enter로 바로 저장하고 닫는다(줄바꿈은 Ctrl+Enter).
	/// Memo_Text와 One_Memo_Text는 확인을 눌렀을 때만 바뀐다.
	/// </summary>
	public class INPUTMEMO : System.Windows.Forms.Form
	{
		private string memo_text = "";
		private string one_memo_text = "";
		private bool close;
		private int mode;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Textbox_one_memo;
		private System.Windows.Forms.TextBox Textbox_memo;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.Button Button_cancel;

		private System.ComponentModel.Container components = null;

		public INPUTMEMO(bool close, int mode)
		{
			InitializeComponent();
			try
			{
				style(this);
				this.close = close;
				this.mode = mode;
				if (close)
				{
					// With AcceptButton set and AcceptsReturn off, Enter in either box clicks OK
					// instead of starting a new line.
					this.AcceptButton = this.Button_ok;
					this.Textbox_memo.AcceptsReturn = false;
				}
				// mode 0에는 한줄메모가 없다.
				if (mode == 0)
				{
					this.label1.Visible = false;
					this.Textbox_one_memo.Visible = false;
					// The memo row moves up by the hidden row's 28 pixels and grows by the same
					// amount, so its bottom edge stays put: Top 36 becomes 8, Height 96 becomes
					// 124, and 8+124 equals the old 36+96=132.
					this.label2.Top -= 28;
					this.Textbox_memo.Top -= 28;
					this.Textbox_memo.Height += 28;
				}
			}
			catch(Exception ee) { exception(ee.ToString()); }
		}

		public string Memo_Text
		{
			get { return memo_text; }
			set
			{
				// Null is stored as empty so the getter never returns null; the box is filled as
				// well, so set this after construction and before showing.
				memo_text = (value == null) ? "" : value;
				Textbox_memo.Text = memo_text;
			}
		}

		public string One_Memo_Text
		{
			get { return one_memo_text; }
			set
			{
				one_memo_text = (value == null) ? "" : value;
				Textbox_one_memo.Text = one_memo_text;
			}
		}

		private void style(Control parent)
		{
			try
			{
				// Recurses into every child, giving buttons and labels the system flat style and
				// black text.
				foreach(Control con in parent.Controls)
				{
					Button button = con as Button;
					Label label = con as Label;

					if(button != null)
					{
						button.FlatStyle = FlatStyle.System;
					}
					else if(label != null)
					{
						label.FlatStyle = FlatStyle.System;
					}
					con.ForeColor = Color.Black;
					style(con);
				}
			}
			catch(Exception ee) { exception(ee.ToString()); }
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
			this.Textbox_one_memo = new System.Windows.Forms.TextBox();
			this.Textbox_memo = new System.Windows.Forms.TextBox();
			this.Button_ok = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "한줄메모:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_one_memo
			// 
			this.Textbox_one_memo.Location = new System.Drawing.Point(84, 8);
			this.Textbox_one_memo.MaxLength = 100;
			this.Textbox_one_memo.Name = "Textbox_one_memo";
			this.Textbox_one_memo.Size = new System.Drawing.Size(260, 21);
			this.Textbox_one_memo.TabIndex = 1;
			this.Textbox_one_memo.Text = "";
			this.Textbox_one_memo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_one_memo_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "메모:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_memo
			// 
			this.Textbox_memo.AcceptsReturn = true;
			this.Textbox_memo.Location = new System.Drawing.Point(84, 36);
			this.Textbox_memo.Multiline = true;
			this.Textbox_memo.Name = "Textbox_memo";
			this.Textbox_memo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.Textbox_memo.Size = new System.Drawing.Size(260, 96);
			this.Textbox_memo.TabIndex = 3;
			this.Textbox_memo.Text = "";
			// 
			// Button_ok
			// 
			this.Button_ok.Location = new System.Drawing.Point(188, 140);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.TabIndex = 4;
			this.Button_ok.Text = "확 인";
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button_cancel.Location = new System.Drawing.Point(268, 140);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 5;
			this.Button_cancel.Text = "취 소";
			// 
			// INPUTMEMO
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.Button_cancel;
			this.ClientSize = new System.Drawing.Size(352, 170);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_ok);
			this.Controls.Add(this.Textbox_memo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Textbox_one_memo);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTMEMO";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "메모";
			this.Activated += new System.EventHandler(this.INPUTMEMO_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			memo_text = Textbox_memo.Text;
			one_memo_text = Textbox_one_memo.Text;
			this.DialogResult = DialogResult.OK;
		}

		private void Textbox_one_memo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// When close is set, Enter is left to the AcceptButton, so only the non-closing dialog
			// uses it to jump to the memo box.
			if(e.KeyChar == (char)13 && !close)
			{
				Textbox_memo.Focus();
			}
		}

		private void INPUTMEMO_Activated(object sender, System.EventArgs e)
		{
			if (mode == 0)
				Textbox_memo.Focus();
			else
				Textbox_one_memo.Focus();
		}

		private void exception(string ee)
		{
			try
			{
				DataSet ds = new DataSet();

				// Loads the whole err.log from the startup folder as XML, appends a timestamped
				// row to log.list and writes everything back; any failure is swallowed so logging
				// cannot throw.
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
				dr["list"] = DateTime.Now.ToString() +"\n" + ee;
				ds.Tables["log"].Rows.Add(dr);
				ds.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch{}
		}
	}
}
