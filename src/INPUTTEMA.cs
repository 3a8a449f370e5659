/*
 * A dialog for entering a theme category code and name and saving them through the DBCONN passed
 * in. As the code is typed, the TextChanged handler loads matching codes from the Tcategory table
 * and fills a hidden list with a status line and suggested next codes; picking a suggestion copies
 * it into the code box. Saving calls Db_tema_input with the code, the name and the `number` key.
 * After that it either closes with OK or clears the form for another entry. The form_exit flag
 * tracks whether the user has typed anything, so that Closing can warn about unsaved input, and
 * every caught exception is appended to err.log.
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
	/// INPUTBASETEMA에 대한 요약 설명입니다.
	/// </summary>
	public class INPUTTEMA : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listb;
        private System.Windows.Forms.TextBox Textbox_cname;
        private System.Windows.Forms.Button Button_input;
        private System.Windows.Forms.TextBox Textbox_t_num;
        private DBCONN Dbconn;
        /// <summary>
        /// Key passed to Db_tema_input on every save; it stays 0 unless update_setting sets it, and
        /// clear resets it. TextChanged declares a local of the same name that shadows it.
        /// </summary>
        private long number; 
        public string _num;     //적용후 가라고할 세팅
        public string name;     //적용후 가라고할 세팅
        public bool result;     //결과가 정상적으로 나왔는가.

        private System.Windows.Forms.Label Label_option;
        private System.Windows.Forms.Button Button_addinput;
        private System.Windows.Forms.Button Button_clear;

        /// <summary>
        /// Starts true, becomes false on any key press in either text box, and is set back to true
        /// only by a successful single save; Closing asks for confirmation only while it is false.
        /// </summary>
        private bool form_exit = true;

		// 필수적인 디자이너 변수입니다.
		private System.ComponentModel.Container components = null;

        public INPUTTEMA(DBCONN Dbconn)
		{
            result = false;
            try
            {
                this.Dbconn = Dbconn;
            }
            catch
            {
                MessageBox.Show("데이터베이스와 연결하지 못하였습니다.");
            }
            InitializeComponent();
            try
            {
                this.Textbox_t_num.Focus();
                style(this);

                // The suggestion list stays hidden until TextChanged has something to show.
                listb.Hide();

                number = 0;
                _num = "";
                name = "";

                this.Textbox_t_num.Focus();

                // The connection is opened only when Oledb_run returns true.
                if (Dbconn.Oledb_run())
                {
                    Dbconn.Oledb_Open();
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
		}
        //폼을 꾸민다.
        #region 폼을 꾸민다.
        private void style(Control parent)
        {
            try
            {
                // Recursion reaches nested controls, so the boxes and labels inside groupBox1 are
                // styled too.
                foreach (Control childControl in parent.Controls)
                {
                    Button bt = childControl as Button;
                    GroupBox gb = childControl as GroupBox;
                    Label lb = childControl as Label;

                    if (bt != null)
                    {
                        bt.FlatStyle = FlatStyle.System;
                    }
                    else if (lb != null)
                    {
                        lb.FlatStyle = FlatStyle.System;
                    }
                    // Group boxes keep the blue caption colour set in InitializeComponent; every
                    // other control is turned black, but a group box's children are still visited.
                    if (gb == null)
                    {
                        childControl.ForeColor = Color.Black;
                    }
                    style(childControl);
                }
            }
            catch (Exception Z)
            {
                exception(Z.ToString());
            }
        }
        #endregion
        /// <summary>
        /// 사용되고있는 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listb = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Textbox_t_num = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Textbox_cname = new System.Windows.Forms.TextBox();
            this.Label_option = new System.Windows.Forms.Label();
            this.Button_input = new System.Windows.Forms.Button();
            this.Button_addinput = new System.Windows.Forms.Button();
            this.Button_clear = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listb);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.Textbox_t_num);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Textbox_cname);
            this.groupBox1.Controls.Add(this.Label_option);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 116);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "테마분류입력";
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
            this.listb.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listb_MouseUp);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "테마분류명:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Textbox_t_num
            // 
            this.Textbox_t_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.Textbox_t_num.Location = new System.Drawing.Point(100, 20);
            this.Textbox_t_num.MaxLength = 12;
            this.Textbox_t_num.Name = "Textbox_t_num";
            this.Textbox_t_num.Size = new System.Drawing.Size(152, 21);
            this.Textbox_t_num.TabIndex = 0;
            this.Textbox_t_num.Text = "";
            this.Textbox_t_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_t_num_KeyDown);
            this.Textbox_t_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_t_num_KeyPress);
            this.Textbox_t_num.TextChanged += new System.EventHandler(this.Textbox_t_num_TextChanged);
            this.Textbox_t_num.Leave += new System.EventHandler(this.Textbox_t_num_Leave);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "테마분류코드:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Textbox_cname
            // 
            this.Textbox_cname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_cname.Location = new System.Drawing.Point(100, 48);
            this.Textbox_cname.MaxLength = 30;
            this.Textbox_cname.Name = "Textbox_cname";
            this.Textbox_cname.Size = new System.Drawing.Size(152, 21);
            this.Textbox_cname.TabIndex = 1;
            this.Textbox_cname.Text = "";
            this.Textbox_cname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_cname_KeyPress);
            // 
            // Label_option
            // 
            this.Label_option.Location = new System.Drawing.Point(8, 96);
            this.Label_option.Name = "Label_option";
            this.Label_option.Size = new System.Drawing.Size(268, 16);
            this.Label_option.TabIndex = 3;
            this.Label_option.Text = "상품정보에 들어갈 테바분류정보를 등록합니다.";
            // 
            // Button_input
            // 
            this.Button_input.Location = new System.Drawing.Point(12, 128);
            this.Button_input.Name = "Button_input";
            this.Button_input.Size = new System.Drawing.Size(96, 23);
            this.Button_input.TabIndex = 2;
            this.Button_input.Text = "저 장";
            this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
            // 
            // Button_addinput
            // 
            this.Button_addinput.Location = new System.Drawing.Point(112, 128);
            this.Button_addinput.Name = "Button_addinput";
            this.Button_addinput.Size = new System.Drawing.Size(96, 23);
            this.Button_addinput.TabIndex = 3;
            this.Button_addinput.Text = "저장후추가";
            this.Button_addinput.Click += new System.EventHandler(this.Button_addinput_Click);
            // 
            // Button_clear
            // 
            this.Button_clear.Location = new System.Drawing.Point(212, 128);
            this.Button_clear.Name = "Button_clear";
            this.Button_clear.Size = new System.Drawing.Size(96, 23);
            this.Button_clear.TabIndex = 4;
            this.Button_clear.Text = "취 소";
            this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
            // 
            // INPUTTEMA
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(318, 156);
            this.Controls.Add(this.Button_clear);
            this.Controls.Add(this.Button_addinput);
            this.Controls.Add(this.Button_input);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTTEMA";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "테마분류입력";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTTEMA_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTTEMA_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        #region 테마분류 번호입력했을때 이벤트 처리
        private void Textbox_t_num_TextChanged(object sender, System.EventArgs e)
        {
            int len = 0; int number = 0;
            string c = "";

            // The list is rebuilt from scratch on every edit, and 20 px is its collapsed height.
            listb.Items.Clear();
            listb.Hide();
            listb.Height = 20;

            if (Textbox_t_num.Text.Trim() != "")
            {
                try
                {
                    // Item 0 is always a status line rather than a code, which is why the list
                    // handlers treat index 0 as "no code chosen".
                    listb.Items.Insert(0, "(입력할 수 있는 코드입니다.)");
                    // The Substring calls below need each returned code to be at least as long as
                    // the typed text; otherwise the catch logs the exception and the list keeps
                    // only what was added before it.
                    DataTable dt = Dbconn.Db_load_num(Textbox_t_num.Text.Trim(), "Tcategory", "tcode");

                    if (dt.Rows.Count != 0)
                    {
                        // Gives 50 px, room for about four rows at ItemHeight 12.
                        listb.Height = (11 * 4) + 6;

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // A case-insensitive exact match only changes the status line to
                            // "exists" and adds no suggestion for that row.
                            if (Textbox_t_num.Text.ToLower() == dt.Rows[i][0].ToString().ToLower())
                            {
                                listb.Items[0] = "(존재하는 코드입니다.)";
                                continue;
                            }
                            // Only rows whose remaining suffix is all digits yield a suggestion.
                            if (Check_int(dt.Rows[i][0].ToString().Substring(Textbox_t_num.TextLength)))
                            {
                                len = dt.Rows[i][0].ToString().Substring(Textbox_t_num.TextLength).Length;   //입력한 분류코드에 숫자를 제외한 문자열의 길이를 담는다.
                                // Example: typed "TM" and stored "TM009" give suffix "009", len 3
                                // and number 10; padding gives "010", so the list shows "TM010".
                                // Stored "TM999" gives "1000", and the loop adds no padding. A
                                // suffix beyond Int32 range throws OverflowException, which the
                                // catch logs.
                                number = Convert.ToInt32(dt.Rows[i][0].ToString().Substring(Textbox_t_num.TextLength)) + 1;
                                c = number.ToString();

                                // Here `number` is reused to hold the digit count of c, which
                                // decides how many zeros the loop prepends.
                                number = c.Length;
                                for (int k = 0; k < ((len) - (number)); k++)
                                {
                                    c = "0" + c;    //입력한 분류코드의 뒷숫자를 길이에 맞게 추
                                }
                                listb.Items.Add(Textbox_t_num.Text + c);

                            }
                        }
                    }
                }
                catch (Exception es)
                {
                    exception(es.ToString());
                }
                // The list is shown even after an exception, so at least the status line appears.
                listb.Show();
            }
        }
        #endregion
        #region 테마분류코드 등록이벤트
        private void Button_input_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The list always holds the status item once the code box has non-blank text, so
                // the "exists" status does not block saving here.
                if (Textbox_t_num.Text.Trim() != "" && Textbox_cname.Text.Trim() != "" && listb.Items.Count != 0)
                {
                    // The untrimmed text of both boxes is sent to the database.
                    if (Dbconn.Db_tema_input(Textbox_t_num.Text, Textbox_cname.Text, number))
                    {
                        // Marking the form as done lets the Close below skip the unsaved-data
                        // prompt.
                        form_exit = true;
                        this.DialogResult = DialogResult.OK;

                        // Set before Close so the caller can read the saved code and name once
                        // ShowDialog returns.
                        _num = Textbox_t_num.Text;
                        name = Textbox_cname.Text;
                        this.Close();
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        #endregion
        #region 숫자만 들어가있는지를 확인하는 함수
        /// <summary>
        /// Returns true for an empty string. Char.IsNumber accepts more than ASCII 0-9, so a true
        /// result does not guarantee that Convert.ToInt32 will parse the text.
        /// </summary>
        private bool Check_int(string str)
        {
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (!Char.IsNumber(str, i))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
            return true;

        }
        #endregion
        #region 단축지정시 기능을 수행한다.
        private void Textbox_t_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Forces Latin input on every key down, in contrast to the Hangul mode of the name
            // box.
            if (((TextBox)sender).ImeMode != ImeMode.Alpha)
            {
                ((TextBox)sender).ImeMode = ImeMode.Alpha;
            }
            // The Down arrow moves focus into the suggestion list, and Textbox_t_num_Leave keeps
            // the list visible when that happens.
            if (e.KeyCode == Keys.Down)
            {
                listb.Focus();
            }
        }
        #endregion
        #region textbox벗어났을때 목록을 숨긴다.
        private void Textbox_t_num_Leave(object sender, System.EventArgs e)
        {
            if (!listb.Focused)
            {
                listb.Hide();
            }
        }
        #endregion
        #region 폼이 오픈될때 환경설정 값
        /// <summary>
        /// Called by the owner before showing the form in order to edit an existing theme; keyindex
        /// is stored so that later saves pass it to Db_tema_input.
        /// </summary>
        public void update_setting(long keyindex)
        {
            try
            {
                number = keyindex;
                DataTable dt = Dbconn.Db_basic_tema(keyindex);
                if (dt.Rows.Count != 0)
                {
                    Textbox_cname.Text = dt.Rows[0]["tname"].ToString();
                    Textbox_t_num.Text = dt.Rows[0]["tcode"].ToString();
                }
                // Assigning Textbox_t_num.Text above fires TextChanged, which shows the list, so
                // it is hidden again here.
                listb.Visible = false;
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        #endregion
        #region 제안된 문자열 엔터키
        private void listb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Any character key, not only Enter, triggers this; a selected suggestion is
                // copied and focus moves on, while the status row just sends focus back to the
                // code box.
                if (listb.SelectedIndex != 0)
                {
                    Textbox_t_num.Text = listb.SelectedItem.ToString();
                    Textbox_cname.Focus();
                }
                else
                {
                    Textbox_t_num.Focus();
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        #endregion
        #region 키입력
        private void Textbox_cname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Typing in the name box marks the form as having unsaved input.
            form_exit = false;
            if (e.KeyChar == '\r')
            {
                Button_input.Focus();
            }
        }
        private void INPUTTEMA_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // F1 opens the help file in the application folder at its keyword index.
                Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "이지판매란");
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            // KeyPreview is on, so Ctrl+S and Ctrl+N work from any control and call the same
            // handlers as the two save buttons.
            if (e.Control)
            {
                if (e.KeyCode == Keys.S)
                {
                    this.Button_input_Click(sender, e);
                    return;
                }
                if (e.KeyCode == Keys.N)
                {
                    this.Button_addinput_Click(sender, e);
                }
            }
        }
        #endregion
        //창이 닫힐때 저장되지않는다.
        private void INPUTTEMA_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Escape, the cancel button and the window close box all come through here; answering
            // anything but Yes cancels the close.
            DialogResult dr;
            //종료시 테마코드의 중복이 나타나서 오류가 발생한다. 그 오류를 수정함.

            if (!Dbconn.message && !form_exit)
            {

                dr = MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (dr != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Textbox_t_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            form_exit = false;
            if (e.KeyChar == '\r')
            {
                Textbox_cname.Focus();
            }
        }

        private void Button_addinput_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (Textbox_t_num.Text.Trim() != "" && Textbox_cname.Text.Trim() != "" && listb.Items.Count != 0)
                {
                    // On success the form stays open and is cleared for the next entry. form_exit
                    // is not reset here, so closing afterwards still brings up the prompt.
                    if (Dbconn.Db_tema_input(Textbox_t_num.Text, Textbox_cname.Text, number))
                    {
                        clear();
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        private void Button_clear_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void clear()
        {
            try
            {
                // 0 replaces any key loaded by update_setting, so the next save is a new theme.
                number = 0;
                // Emptying the code box fires TextChanged, which clears and hides the list.
                Textbox_cname.Text = "";
                Textbox_t_num.Text = "";
                listb.Visible = false;
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        /// <summary>
        /// Loads err.log as an XML DataSet when it exists, creates the "log" table and "list"
        /// column if missing, adds a row holding the current time and the text, and rewrites the
        /// whole file. Every failure is swallowed so that logging never throws back to its caller.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet ds = new DataSet();

                FileInfo fi = new FileInfo(Application.StartupPath + "\\err.log");
                if (fi.Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }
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

        private void listb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Clicking the status row or empty space only hides the list and moves focus to the
            // name box.
            if (listb.SelectedIndex > 0)
            {
                Textbox_t_num.Text = listb.SelectedItem.ToString();
                listb.Visible = false;
                Textbox_cname.Focus();
            }
            else
            {
                listb.Visible = false;
                Textbox_cname.Focus();
            }
        }

    }
}
