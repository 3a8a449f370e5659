/*
 * Dialog for registering or editing one bank account record through DBCONN. The code box suggests
 * follow-on codes by asking Db_load_num for stored codes, showing them in a small drop-down list.
 * Both save buttons pass the typed fields, plus the num, _num and number values loaded by
 * update_fill, to Db_bank_input. The form_exit flag is set false by keystrokes in the entry fields
 * and set true after a save, a load or a clear, and the Closing handler uses it to decide whether
 * to ask before discarding input. Any exception is appended to err.log in the startup folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;

namespace selvalin
{
	public class INPUTBANK : System.Windows.Forms.Form
	{
        DBCONN Dbconn;
    
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox Checkbox_baact;
		private System.Windows.Forms.TextBox Textbox_ba_num;
		private System.Windows.Forms.TextBox Textbox_banumber;
		private System.Windows.Forms.TextBox Textbox_baurl;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.Button Button_clear;
		private System.Windows.Forms.ListBox Listbox__num;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox Textbox_baname;
		private System.Windows.Forms.Label Label_option;

        /// <summary>
        /// -1 means no stored record was loaded. update_fill replaces it with the value passed by
        /// the caller, and it goes to Db_bank_input unchanged.
        /// </summary>
        int num;
        /// <summary>
        /// Code as loaded by update_fill, kept apart from the editable text box so Db_bank_input
        /// receives both the old and the current value.
        /// </summary>
        string _num;
        /// <summary>
        /// Bank name as loaded by update_fill, passed beside the edited name for the same reason as
        /// _num.
        /// </summary>
        string number;
        /// <summary>
        /// True means closing needs no confirmation. Any non-Enter key in an entry field sets it
        /// false.
        /// </summary>
        bool form_exit = true;
		private System.Windows.Forms.Button Button_conadd;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox Textbox_person;
		private System.ComponentModel.Container components = null;

		public INPUTBANK(DBCONN Dbconn)
		{
			InitializeComponent();

            num = -1;  // listbox값 초기화

            try
            {
                // 컨트롤 스타일 적용
                style(this);

                this.Dbconn = Dbconn;    // Dbconn 복사

                // The connection is opened only when Oledb_run reports true.
                if (Dbconn.Oledb_run())
                {
                    Dbconn.Oledb_Open();   // DB에 연결된다.
                }

                // The form is not visible yet at this point, so INPUTBANK_Load sets this focus
                // again once it is shown.
                Textbox_ba_num.Focus();    // 포커스 주기

                Listbox__num.Hide();       // 숨김
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
		}

        /// <summary>
        /// Walks the whole control tree recursively, so the controls inside groupBox1 are styled as
        /// well. Buttons and labels get the system flat style, and every control except a GroupBox
        /// is turned black, which leaves the group box's designer-set blue title intact.
        /// </summary>
        private void style(System.Windows.Forms.Control parent)
        {
            try
            {
                foreach (System.Windows.Forms.Control ctrl in parent.Controls)
                {
                    System.Windows.Forms.Button bt = ctrl as System.Windows.Forms.Button;
                    System.Windows.Forms.GroupBox gr = ctrl as System.Windows.Forms.GroupBox;
                    System.Windows.Forms.Label lb = ctrl as System.Windows.Forms.Label;

                    if (bt != null)
                        bt.FlatStyle = FlatStyle.System;
                    else if (lb != null)
                        lb.FlatStyle = FlatStyle.System;

                    if (gr == null)
                        ctrl.ForeColor = System.Drawing.Color.Black;

                    style(ctrl);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Returns true only if every character counts as numeric to Char.IsNumber. An empty string
        /// passes because the loop never runs.
        /// </summary>
        bool Check_int(string str)
        {
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (!Char.IsNumber(str, i))
                        return false;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }

            return true;
        }





		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
			
		#region Windows Form Designer generated code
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
            this.Checkbox_baact = new System.Windows.Forms.CheckBox();
            this.Textbox_ba_num = new System.Windows.Forms.TextBox();
            this.Textbox_banumber = new System.Windows.Forms.TextBox();
            this.Textbox_baurl = new System.Windows.Forms.TextBox();
            this.Button_input = new System.Windows.Forms.Button();
            this.Button_clear = new System.Windows.Forms.Button();
            this.Listbox__num = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Textbox_person = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Textbox_baname = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Label_option = new System.Windows.Forms.Label();
            this.Button_conadd = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(-8, -16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "계좌코드";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "은행코드:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "계좌번호:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.TabIndex = 3;
            this.label4.Text = "간단메모:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Checkbox_baact
            // 
            this.Checkbox_baact.Location = new System.Drawing.Point(92, 140);
            this.Checkbox_baact.Name = "Checkbox_baact";
            this.Checkbox_baact.Size = new System.Drawing.Size(76, 24);
            this.Checkbox_baact.TabIndex = 5;
            this.Checkbox_baact.Text = "휴면계좌";
            this.Checkbox_baact.Visible = false;
            this.Checkbox_baact.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checkbox_baact_KeyPress);
            // 
            // Textbox_ba_num
            // 
            this.Textbox_ba_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.Textbox_ba_num.Location = new System.Drawing.Point(92, 20);
            this.Textbox_ba_num.MaxLength = 12;
            this.Textbox_ba_num.Name = "Textbox_ba_num";
            this.Textbox_ba_num.Size = new System.Drawing.Size(184, 21);
            this.Textbox_ba_num.TabIndex = 0;
            this.Textbox_ba_num.Text = "";
            this.Textbox_ba_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_ba_num_KeyDown);
            this.Textbox_ba_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_ba_num_KeyPress);
            this.Textbox_ba_num.TextChanged += new System.EventHandler(this.Textbox_ba_num_TextChanged);
            this.Textbox_ba_num.Leave += new System.EventHandler(this.Textbox_ba_num_Leave);
            // 
            // Textbox_banumber
            // 
            this.Textbox_banumber.Location = new System.Drawing.Point(92, 68);
            this.Textbox_banumber.MaxLength = 20;
            this.Textbox_banumber.Name = "Textbox_banumber";
            this.Textbox_banumber.Size = new System.Drawing.Size(184, 21);
            this.Textbox_banumber.TabIndex = 2;
            this.Textbox_banumber.Text = "";
            this.Textbox_banumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_banumber_KeyPress_1);
            // 
            // Textbox_baurl
            // 
            this.Textbox_baurl.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_baurl.Location = new System.Drawing.Point(92, 116);
            this.Textbox_baurl.MaxLength = 40;
            this.Textbox_baurl.Name = "Textbox_baurl";
            this.Textbox_baurl.Size = new System.Drawing.Size(184, 21);
            this.Textbox_baurl.TabIndex = 4;
            this.Textbox_baurl.Text = "";
            this.Textbox_baurl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_baurl_KeyPress_1);
            // 
            // Button_input
            // 
            this.Button_input.Location = new System.Drawing.Point(152, 208);
            this.Button_input.Name = "Button_input";
            this.Button_input.TabIndex = 7;
            this.Button_input.Text = "저 장";
            this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
            // 
            // Button_clear
            // 
            this.Button_clear.Location = new System.Drawing.Point(232, 208);
            this.Button_clear.Name = "Button_clear";
            this.Button_clear.TabIndex = 8;
            this.Button_clear.Text = "취 소";
            this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
            // 
            // Listbox__num
            // 
            this.Listbox__num.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Listbox__num.Font = new System.Drawing.Font("굴림", 8.0F);
            this.Listbox__num.ItemHeight = 11;
            this.Listbox__num.Location = new System.Drawing.Point(92, 40);
            this.Listbox__num.Name = "Listbox__num";
            this.Listbox__num.Size = new System.Drawing.Size(184, 13);
            this.Listbox__num.TabIndex = 13;
            this.Listbox__num.Visible = false;
            this.Listbox__num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listbox__num_KeyPress);
            this.Listbox__num.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listb_MouseUp);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Textbox_person);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.Listbox__num);
            this.groupBox1.Controls.Add(this.Textbox_baname);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.Checkbox_baact);
            this.groupBox1.Controls.Add(this.Textbox_banumber);
            this.groupBox1.Controls.Add(this.Textbox_baurl);
            this.groupBox1.Controls.Add(this.Textbox_ba_num);
            this.groupBox1.Controls.Add(this.Label_option);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 196);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "은행계좌등록";
            // 
            // Textbox_person
            // 
            this.Textbox_person.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_person.Location = new System.Drawing.Point(92, 92);
            this.Textbox_person.MaxLength = 20;
            this.Textbox_person.Name = "Textbox_person";
            this.Textbox_person.Size = new System.Drawing.Size(108, 21);
            this.Textbox_person.TabIndex = 3;
            this.Textbox_person.Text = "";
            this.Textbox_person.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_person_KeyPress);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.TabIndex = 15;
            this.label5.Text = "예금주:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Textbox_baname
            // 
            this.Textbox_baname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_baname.Location = new System.Drawing.Point(92, 44);
            this.Textbox_baname.MaxLength = 20;
            this.Textbox_baname.Name = "Textbox_baname";
            this.Textbox_baname.Size = new System.Drawing.Size(184, 21);
            this.Textbox_baname.TabIndex = 1;
            this.Textbox_baname.Text = "";
            this.Textbox_baname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_baname_KeyPress_1);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 16);
            this.label7.TabIndex = 14;
            this.label7.Text = "은행명:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label_option
            // 
            this.Label_option.Location = new System.Drawing.Point(8, 176);
            this.Label_option.Name = "Label_option";
            this.Label_option.Size = new System.Drawing.Size(260, 16);
            this.Label_option.TabIndex = 7;
            this.Label_option.Text = "사용할 계좌정보를 등록합니다.";
            // 
            // Button_conadd
            // 
            this.Button_conadd.Location = new System.Drawing.Point(72, 208);
            this.Button_conadd.Name = "Button_conadd";
            this.Button_conadd.TabIndex = 6;
            this.Button_conadd.Text = "저장후추가";
            this.Button_conadd.Click += new System.EventHandler(this.Button_conadd_Click);
            // 
            // INPUTBANK
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(318, 236);
            this.Controls.Add(this.Button_conadd);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Button_clear);
            this.Controls.Add(this.Button_input);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTBANK";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "은행계좌 등록";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTBANK_Closing);
            this.Load += new System.EventHandler(this.INPUTBANK_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTBANK_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region 입력 시 발생하는 이벤트들의 모음
        /// <summary>
        /// Saves and closes. The code, bank name and account number must be non-empty, but they are
        /// not trimmed, so a field holding only spaces is accepted.
        /// </summary>
        private void Button_input_Click(object sender, System.EventArgs e)
        {
            // 확인버튼
            try
            {
                if (Textbox_ba_num.Text != ""
                    && Textbox_baname.Text != ""
                    && Textbox_banumber.Text != "")
                {

                    if (Dbconn.Db_bank_input(Textbox_ba_num.Text,
                        Textbox_baname.Text,
                        Textbox_banumber.Text,
                        Textbox_baurl.Text,
                        Checkbox_baact.Checked,
                        num,
                        _num,
                        number,
                        Textbox_person.Text))
                    {
                        // Set before Close so the Closing handler does not ask about unsaved input
                        // that was just saved. If Db_bank_input returns false, the form stays
                        // open.
                        form_exit = true;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
                else
                {
                    MessageBox.Show("은행계좌가 입력되지 않았습니다. 다시 한번 입력값을 확인해 주십시요");
                }
            }
            catch (Exception exp)
            {
                exception(exp.ToString());
            }
        }

        /// <summary>
        /// Item 0 is always the status line, so any key on it sends focus back to the code box. Any
        /// other selection is copied into the code box before moving on to the bank name.
        /// </summary>
        private void Listbox__num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                if (Listbox__num.SelectedIndex != 0)
                {
                    Textbox_ba_num.Text = Listbox__num.SelectedItem.ToString();
                    Textbox_baname.Focus();
                    Listbox__num.Hide();
                }
                else
                {
                    Textbox_ba_num.Focus();
                }
            }
            catch (Exception exp)
            {
                exception(exp.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the suggestion list on every edit. Item 0 reports whether the typed code is
        /// free or already stored. Each other returned code whose remaining part is all digits gets
        /// a next-number suggestion.
        /// </summary>
        private void Textbox_ba_num_TextChanged(object sender, System.EventArgs e)
        {
            int vals = 0;
            int vals1 = 0;
            string str1;

            Listbox__num.Items.Clear();
            Listbox__num.Hide();
            // Reset to a one-line height, and grown to 50 only when the query returns rows.
            Listbox__num.Height = 20;

            if (Textbox_ba_num.Text.Trim() != "")
            {
                try
                {
                    Listbox__num.Items.Insert(0, "(입력가능한 코드입니다.)");

                    DataTable NumberLoad = Dbconn.Db_load_num(Textbox_ba_num.Text.Trim(), "Bank", "bacode");

                    if (NumberLoad.Rows.Count != 0)
                    {
                        Listbox__num.Height = 50;

                        for (int i = 0; i < NumberLoad.Rows.Count; i++)
                        {
                            // The comparison ignores case. An exact match only changes the status
                            // line and is not offered as a suggestion.
                            if (Textbox_ba_num.Text.ToLower() == NumberLoad.Rows[i][0].ToString().ToLower())
                            {
                                Listbox__num.Items[0] = "(존재하는 코드입니다.)";
                                continue;
                            }

                            // The suffix is the part of the stored code beyond the typed length.
                            // For example, typed "KB" with stored "KB007" gives the suffix "007".
                            if (Check_int(NumberLoad.Rows[i][0].ToString().Substring(Textbox_ba_num.TextLength)))
                            {
                                vals = NumberLoad.Rows[i][0].ToString().Substring(Textbox_ba_num.TextLength).Length;
                                // Continuing the example, "007" has length 3 and converts to 7,
                                // plus 1 gives 8, so str1 is "8" with length 1.
                                vals1 = System.Convert.ToInt32(NumberLoad.Rows[i][0].ToString().Substring(Textbox_ba_num.TextLength)) + 1;

                                str1 = vals1.ToString();
                                vals1 = str1.Length;

                                // Left-pads with zeros back to the suffix's width: two zeros turn
                                // "8" into "008", and the suggestion becomes "KB008". A suffix
                                // like "99" gives 100, which is longer than the width, so no
                                // padding is added.
                                for (int j = 0; j < (vals - vals1); j++)
                                {
                                    str1 = "0" + str1;
                                }

                                Listbox__num.Items.Add(Textbox_ba_num.Text + str1);
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    exception(exp.ToString());
                }

                // Runs even after a caught exception, so the status line is still shown.
                Listbox__num.Show();
            }
        }

        private void Textbox_ba_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Forces alphanumeric input mode on the code box before every key.
            if (((System.Windows.Forms.TextBox)sender).ImeMode != ImeMode.Alpha)
            {
                ((System.Windows.Forms.TextBox)sender).ImeMode = ImeMode.Alpha;
            }

            // Down arrow moves into the suggestion list so it can be browsed with the keyboard.
            if (e.KeyCode == Keys.Down)
            {
                Listbox__num.Focus();
            }
        }

        private void Textbox_ba_num_Leave(object sender, System.EventArgs e)
        {
            // Moving focus into the list must keep it open. Leaving to any other control hides it.
            if (!Listbox__num.Focused)
                Listbox__num.Hide();
        }

        /// <summary>
        /// Goes through the Closing handler, so edited input still triggers the confirmation.
        /// </summary>
        private void Button_clear_Click(object sender, System.EventArgs e)
        {
            // 취소버튼
            this.Close();
        }

        private void Textbox_baname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_banumber.Focus();
            }
            else
            {
                form_exit = false;
            }
        }

        private void Textbox_banumber_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_baurl.Focus();
			}
            else
            {
                form_exit = false;
            }
        }

        private void Textbox_baurl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
			    Checkbox_baact.Focus();		
            }
            else
            {
                form_exit = false;
            }
        }

        /// <summary>
        /// The checkbox is created hidden, so this Enter step is reached only if it is made
        /// visible.
        /// </summary>
        private void Checkbox_baact_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
				Button_conadd.Focus();
			}
			else
			{
                form_exit = false;
			}
        }

        private void INPUTBANK_Load(object sender, System.EventArgs e)
        {
            Textbox_ba_num.Focus();
        }
        #endregion

        #region 기타 이벤트 모음
        /// <summary>
        /// KeyPreview is on, so these shortcuts work whichever control has focus.
        /// </summary>
        private void INPUTBANK_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // F1 opens probe.chm from the startup folder at the keyword index entry for this
                // screen.
                Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "은행계좌등록");
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }

            // Ctrl+S and Ctrl+N reuse the button handlers, passing the key event as their
            // arguments.
            if (e.Control)
            {
                if (e.KeyCode == Keys.S)
                {
                    Button_input_Click(sender, e);
                }
                else if (e.KeyCode == Keys.N)
                {
                    Button_conadd_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// When Dbconn.message is true, the form closes without asking. Otherwise, unsaved input
        /// (form_exit false) needs a Yes answer, and any other answer cancels the close.
        /// </summary>
        private void INPUTBANK_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!Dbconn.message)
            {
                if (!form_exit)
                    if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        e.Cancel = true;
            }
        }

        private void Textbox_ba_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_baname.Focus();
			}
			else
			{
                form_exit = false;
			}
		}

        /// <summary>
        /// Saves and stays ready for another entry when opened from INPUTBASIC. With any other
        /// owner it closes instead.
        /// </summary>
        private void Button_conadd_Click(object sender, System.EventArgs e)
        {
            // 확인버튼
            try
            {
                if (Textbox_ba_num.Text != ""
                    && Textbox_baname.Text != ""
                    && Textbox_banumber.Text != "")
                {
                    if (Dbconn.Db_bank_input(Textbox_ba_num.Text,
                        Textbox_baname.Text,
                        Textbox_banumber.Text,
                        Textbox_baurl.Text,
                        Checkbox_baact.Checked,
                        num,
                        _num,
                        number,
                        Textbox_person.Text))
                    {
                        // Tells the owning INPUTBASIC form to refresh its search, so the new
                        // account appears there, then empties the fields.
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
                {
                    MessageBox.Show("은행계좌가 입력되지 않았습니다. 다시 한번 입력값을 확인해 주십시요");
                }
            }
            catch (Exception exp)
            {
                exception(exp.ToString());
            }
        }

        /// <summary>
        /// Enter in each field moves to the next one in this order: code, bank name, account
        /// number, account holder, memo, then the save button.
        /// </summary>
        private void Textbox_person_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_baurl.Focus();
            }
            else
            {
                form_exit = false;
            }
        }

        private void Textbox_banumber_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_person.Focus();
            }
            else
            {
                form_exit = false;
            }
        }

        private void Textbox_baname_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Textbox_banumber.Focus();
            }
            else
            {
                form_exit = false;
            }
        }

        private void Textbox_baurl_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Button_input.Focus();
            }
            else
            {
                form_exit = false;
            }
        }
        #endregion

        /// <summary>
        /// Returns the form to the new-entry state: num goes back to -1 and the loaded _num and
        /// number values are emptied, so the next save is not tied to a previously loaded record.
        /// </summary>
        void clear()
        {
            try
            {
                num = -1;
                Textbox_ba_num.Text = "";
                _num = "";
                Textbox_baname.Text = "";
                number = "";
                Textbox_banumber.Text = "";
                Textbox_baurl.Text = "";
                Textbox_person.Text = "";
                Checkbox_baact.Checked = false;
                Listbox__num.Visible = false;

                Textbox_ba_num.Focus();

                form_exit = true;
            } 
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Loads one stored record for editing. It expects Db_bank_load to return at least six
        /// strings in the order code, bank name, account number, memo, flag and account holder.
        /// </summary>
        public void update_fill(int num1)
        {
            try
            {
                string[] array = new string[6];

                // Stored before the load so that later saves pass this value to Db_bank_input.
                num = num1;

                array = Dbconn.Db_bank_load(num);

                Textbox_ba_num.Text = array[0];
                // The loaded code and bank name are also kept in _num and number, so that later
                // edits in the text boxes leave these copies unchanged.
                _num = array[0];

                Textbox_baname.Text = array[1];
                number = array[1];

                Textbox_banumber.Text = array[2];
                Textbox_baurl.Text = array[3];

                // Only the exact text "1" sets the checkbox. Any other value leaves its current
                // state as it is.
                if (array[4] == "1")
                    Checkbox_baact.Checked = true;

                Textbox_person.Text = array[5];

                // Assigning the code text fires TextChanged, which may show the suggestion list,
                // so it is hidden again here.
                Listbox__num.Visible = false;

                // Filling the boxes through code raises no KeyPress events, so the form stays
                // clean until the user types.
                form_exit = true;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Appends a time-stamped entry to err.log, stored as XML through a DataSet. The existing
        /// file is read back, a "log" table with a "list" column is created if absent, one row is
        /// added, and the whole file is rewritten. Any failure here is swallowed, so logging never
        /// throws into the calling handler.
        /// </summary>
        void exception(string ee)
        {
            try
            {
                DataSet set = new DataSet();

                if ((new FileInfo(Application.StartupPath + "\\err.log")).Exists)   //있다면
                    set.ReadXml(Application.StartupPath + "\\err.log");              //읽어온다.

                if (!set.Tables.Contains("log"))
                    set.Tables.Add("log");      //테이블 추가

                if (!set.Tables["log"].Columns.Contains("list"))
                    set.Tables["log"].Columns.Add("list");           // 컬럼 추가

                DataRow dr = set.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                set.Tables["log"].Rows.Add(dr);

                set.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }

        /// <summary>
        /// A click on the status line at index 0, or a release with nothing selected, just closes
        /// the list. A real suggestion is copied into the code box first.
        /// </summary>
        private void listb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Listbox__num.SelectedIndex > 0)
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
