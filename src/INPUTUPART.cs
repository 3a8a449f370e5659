/*
 * A dialog for entering or editing one record of a code, a name and a free-text description, which
 * it saves through the DBCONN passed to the constructor. Typing in the code box queries existing
 * codes and shows a drop-down list with a status line plus suggested next codes. update_fill
 * switches the form from insert mode (num is -1) to edit mode by loading a record and remembering
 * its original code in _num. The form_exit flag follows unsaved typing, and the Closing handler
 * uses it to ask before discarding input. Every handler's exception goes to exception, which
 * appends it to err.log.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlTypes;



namespace selvalin
{
    /// <summary>
    /// INPURTUPART에 대한 요약 설명입니다.
    /// </summary>
    public class INPUTUPART : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared data access object supplied by the caller; every load and save in this form goes
        /// through it.
        /// </summary>
        private DBCONN Dbconn;
        /// <summary>
        /// Record number passed to Db_upart_input: -1 means a new entry, and update_fill sets it to
        /// the record being edited.
        /// </summary>
        private int num;
        /// <summary>
        /// Code loaded by update_fill, passed along with the new values on save; clear does not
        /// reset it.
        /// </summary>
        private string _num;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Button_input;
        private System.Windows.Forms.TextBox Textbox_part_num;
        private System.Windows.Forms.TextBox Textbox_partname;
        private System.Windows.Forms.TextBox Textbox_content;
        private System.Windows.Forms.ListBox listb;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label Label_option;
        private System.Windows.Forms.Button Button_conadd;
        private System.Windows.Forms.Button Button_clear;

        /// <summary>
        /// True when there is nothing unsaved; set false by any non-Enter keypress in the text
        /// boxes and read by INPUTUPART_Closing.
        /// </summary>
        private bool form_exit = true;
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public INPUTUPART(DBCONN Dbconn)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            try
            {

                style(this);

                num = -1;
                this.Dbconn = Dbconn;
                // The connection is opened only when Oledb_run returns true.
                if (Dbconn.Oledb_run()) { Dbconn.Oledb_Open(); }
                this.Textbox_part_num.Focus();
            }
            catch (Exception ee) { exception(ee.ToString()); }
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, and only on an explicit dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void style(Control parent)
        {
            try
            {
                // Recurses through every nested control, so the text boxes and labels inside
                // groupBox1 are styled as well.
                foreach (Control ctrl in parent.Controls)
                {
                    Button target_button = ctrl as Button;
                    GroupBox target_gb = ctrl as GroupBox;
                    Label target_label = ctrl as Label;
                    if (target_button != null)
                    {
                        target_button.FlatStyle = FlatStyle.System;
                    }
                    else if (target_label != null)
                    {

                        target_label.FlatStyle = FlatStyle.System;
                    }

                    // Group boxes keep their designer color, which is why groupBox1's caption
                    // stays colored while all other controls turn black.
                    if (target_gb == null) { ctrl.ForeColor = Color.Black; }
                    style(ctrl);
                }
            }
            catch (Exception ee7) { exception(ee7.ToString()); }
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
            this.Textbox_part_num = new System.Windows.Forms.TextBox();
            this.Textbox_partname = new System.Windows.Forms.TextBox();
            this.Textbox_content = new System.Windows.Forms.TextBox();
            this.Button_input = new System.Windows.Forms.Button();
            this.listb = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Label_option = new System.Windows.Forms.Label();
            this.Button_conadd = new System.Windows.Forms.Button();
            this.Button_clear = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "부서코드:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "부서명:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "담당업무:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Textbox_part_num
            // 
            this.Textbox_part_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.Textbox_part_num.Location = new System.Drawing.Point(88, 20);
            this.Textbox_part_num.MaxLength = 12;
            this.Textbox_part_num.Name = "Textbox_part_num";
            this.Textbox_part_num.Size = new System.Drawing.Size(140, 21);
            this.Textbox_part_num.TabIndex = 0;
            this.Textbox_part_num.Text = "";
            this.Textbox_part_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_part_num_KeyDown);
            this.Textbox_part_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_part_num_KeyPress);
            this.Textbox_part_num.TextChanged += new System.EventHandler(this.Textbox_part_num_TextChanged);
            this.Textbox_part_num.Leave += new System.EventHandler(this.Textbox_part_num_Leave);
            // 
            // Textbox_partname
            // 
            this.Textbox_partname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_partname.Location = new System.Drawing.Point(88, 48);
            this.Textbox_partname.MaxLength = 20;
            this.Textbox_partname.Name = "Textbox_partname";
            this.Textbox_partname.Size = new System.Drawing.Size(140, 21);
            this.Textbox_partname.TabIndex = 1;
            this.Textbox_partname.Text = "";
            this.Textbox_partname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_partname_KeyPress);
            // 
            // Textbox_content
            // 
            this.Textbox_content.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_content.Location = new System.Drawing.Point(88, 76);
            this.Textbox_content.MaxLength = 50;
            this.Textbox_content.Multiline = true;
            this.Textbox_content.Name = "Textbox_content";
            this.Textbox_content.Size = new System.Drawing.Size(208, 56);
            this.Textbox_content.TabIndex = 2;
            this.Textbox_content.Text = "";
            this.Textbox_content.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_content_KeyPress);
            // 
            // Button_input
            // 
            this.Button_input.Location = new System.Drawing.Point(156, 180);
            this.Button_input.Name = "Button_input";
            this.Button_input.TabIndex = 3;
            this.Button_input.Text = "저 장";
            this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
            // 
            // listb
            // 
            this.listb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listb.ItemHeight = 12;
            this.listb.Location = new System.Drawing.Point(88, 40);
            this.listb.Name = "listb";
            this.listb.Size = new System.Drawing.Size(140, 38);
            this.listb.TabIndex = 7;
            this.listb.Visible = false;
            this.listb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listb_KeyPress);
            this.listb.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listb_MouseUp);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listb);
            this.groupBox1.Controls.Add(this.Textbox_part_num);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.Textbox_partname);
            this.groupBox1.Controls.Add(this.Textbox_content);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.Label_option);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 168);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "부서정보등록";
            // 
            // Label_option
            // 
            this.Label_option.Location = new System.Drawing.Point(4, 148);
            this.Label_option.Name = "Label_option";
            this.Label_option.Size = new System.Drawing.Size(260, 16);
            this.Label_option.TabIndex = 5;
            this.Label_option.Text = "새로운 부서정보를 등록합니다.";
            // 
            // Button_conadd
            // 
            this.Button_conadd.Location = new System.Drawing.Point(76, 180);
            this.Button_conadd.Name = "Button_conadd";
            this.Button_conadd.TabIndex = 3;
            this.Button_conadd.Text = "저장후추가";
            this.Button_conadd.Click += new System.EventHandler(this.Button_conadd_Click);
            // 
            // Button_clear
            // 
            this.Button_clear.Location = new System.Drawing.Point(236, 180);
            this.Button_clear.Name = "Button_clear";
            this.Button_clear.TabIndex = 4;
            this.Button_clear.Text = "취 소";
            this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
            // 
            // INPUTUPART
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(322, 208);
            this.Controls.Add(this.Button_conadd);
            this.Controls.Add(this.Button_clear);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Button_input);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTUPART";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "부서정보 등록";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTUPART_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTUPART_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private bool Check_int(string str)
        {
            try
            {
                // An empty string never enters the loop, so it counts as numeric and the method
                // returns true.
                for (int i = 0; i < str.Length; i++) { if (!Char.IsNumber(str, i)) { return false; } }
            }
            catch (Exception ee) { exception(ee.ToString()); }
            return true;
        }
        private void Button_input_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both code and name must be non-blank after trimming; the description may be
                // empty.
                if (Textbox_part_num.Text.Trim() != "" && Textbox_partname.Text.Trim() != "")
                {
                    if (Dbconn.Db_upart_input(Textbox_part_num.Text, Textbox_partname.Text, Textbox_content.Text, num, _num))
                    {
                        // Marks the form as saved so the Closing prompt is skipped when Close
                        // runs.
                        form_exit = true;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                else { MessageBox.Show("입력값을 다시 한번 확인해주십시요."); }
            }
            catch (Exception ee) { exception(ee.ToString()); }
        }


        private void Textbox_part_num_Leave(object sender, System.EventArgs e)
        {
            // Hides the suggestion list unless focus moved into the list itself, so Down-arrow
            // navigation keeps it open.
            if (!listb.Focused) { listb.Hide(); }
        }

        private void listb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Index 0 holds the status message rather than a code, so choosing it just moves
                // on to the name box.
                if (listb.SelectedIndex != 0)
                {
                    Textbox_part_num.Text = listb.SelectedItem.ToString();
                    Textbox_partname.Focus();
                    // Focus goes back to the list after the name box, which lets the user keep
                    // moving through suggestions with the keyboard.
                    listb.Focus();
                }
                else { Textbox_partname.Focus(); }
            }
            catch (Exception ee) { exception(ee.ToString()); }
        }
        private void Textbox_part_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keeps the code box in Alpha IME mode in case the user switched input mode while
            // typing.
            if (((TextBox)sender).ImeMode != ImeMode.Alpha) { ((TextBox)sender).ImeMode = ImeMode.Alpha; }
            if (e.KeyCode == Keys.Down) { listb.Focus(); }
        }
        private void Textbox_part_num_TextChanged(object sender, System.EventArgs e)
        {

            // This local num hides the field of the same name, so the record number is not touched
            // here.
            int k = 0, num = 0;
            listb.Items.Clear();
            listb.Hide(); listb.Height = 20;
            if (Textbox_part_num.Text.Trim() != "")
            {
                try
                {
                    // Item 0 starts as the "code is available" message and is replaced with the
                    // "code exists" message if an exact match turns up.
                    listb.Items.Insert(0, "(입력가능한 코드입니다.)");
                    string str;
                    DataTable adoxtable = Dbconn.Db_load_num(Textbox_part_num.Text.Trim(), "Part", "part_code");
                    if (adoxtable.Rows.Count != 0)
                    {
                        listb.Height = 50;
                        for (int j = 0; j < adoxtable.Rows.Count; j++)
                        {
                            // The comparison ignores case, so "a01" typed against a stored "A01"
                            // counts as existing.
                            if (Textbox_part_num.Text.ToLower() == adoxtable.Rows[j][0].ToString().ToLower())
                            { listb.Items[0] = "(존재하는 코드입니다.)"; }
                            else if (Check_int(adoxtable.Rows[j][0].ToString().Substring(Textbox_part_num.TextLength)))
                            {
                                // For typed "A" and stored "A007": the suffix "007" gives k = 3,
                                // num becomes 8, str "8" is padded to "008", and "A008" is
                                // suggested.
                                k = adoxtable.Rows[j][0].ToString().Substring(Textbox_part_num.TextLength).Length;
                                num = Convert.ToInt32(adoxtable.Rows[j][0].ToString().Substring(Textbox_part_num.TextLength)) + 1;
                                str = num.ToString();
                                num = str.Length;
                                for (int i = 0; i < k - num; i++) { str = "0" + str; }
                                listb.Items.Add(Textbox_part_num.Text + str);
                            }
                        }
                    }
                }
                catch (Exception e5) { exception(e5.ToString()); }
                // The list is shown whenever the code box is non-blank, even when only the status
                // line is in it.
                listb.Show();
            }
        }
        /// <summary>
        /// Loads record number into the form for editing; the returned array holds code, name and
        /// description in that order.
        /// </summary>
        public void update_fill(int number)
        {
            try
            {
                string[] data = new string[3];
                this.num = number;
                data = Dbconn.Db_upart_load(number);
                Textbox_part_num.Text = data[0];
                this._num = data[0];
                Textbox_partname.Text = data[1];
                Textbox_content.Text = data[2];
                listb.Visible = false;
                // Freshly loaded data counts as unchanged, so closing right away does not prompt.
                form_exit = true;
            }
            catch (Exception ee) { exception(ee.ToString()); }
        }
        private void INPUTUPART_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When the connection's message flag is set, the form closes without asking.
            if (!Dbconn.message)
            {
                if (!form_exit)
                {
                    if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        // Cancelling the close keeps the dialog open with its input intact.
                        e.Cancel = true;
                    }
                }
            }
        }
        private void Textbox_partname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter (character 13) moves focus onward; any other key marks the form as having
            // unsaved changes.
            if (e.KeyChar == 13) { Textbox_content.Focus(); }
            else { form_exit = false; }
        }

        private void Textbox_content_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) { Button_conadd.Focus(); }
            else { form_exit = false; }
        }

        /// <summary>
        /// KeyPreview is enabled, so these shortcuts work whichever control has focus.
        /// </summary>
        private void INPUTUPART_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { Close(); }
            else if (e.KeyCode == Keys.F1)
            {
                // Opens the help file from the application folder at the keyword-index entry given
                // here.
                Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "이지판매란");
            }
            if (e.Control == true)
            {
                // Ctrl+S saves and closes, and Ctrl+N saves and clears the form for another entry,
                // matching the two buttons.
                if (e.KeyCode == Keys.S) { Button_input_Click(sender, e); }
                else if (e.KeyCode == Keys.N) { Button_conadd_Click(sender, e); }
            }
        }

        private void Textbox_part_num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) { Textbox_partname.Focus(); }
            else { form_exit = false; }
        }

        /// <summary>
        /// Saves the same way as Button_input_Click but keeps the dialog open for the next entry.
        /// </summary>
        private void Button_conadd_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (Textbox_part_num.Text.Trim() != "" && Textbox_partname.Text.Trim() != "")
                {
                    if (Dbconn.Db_upart_input(Textbox_part_num.Text, Textbox_partname.Text, Textbox_content.Text, num, _num))
                    {
                        // clear puts the form back into insert mode; form_exit is set afterwards
                        // because clearing the text boxes does not raise KeyPress.
                        clear();
                        form_exit = true;
                    }
                }
                else { MessageBox.Show("입력값을 다시 한번 확인해주십시요."); }
            }
            catch (Exception ee) { exception(ee.ToString()); }
        }
        private void clear()
        {
            // Resetting num to -1 makes the next save a new entry even after an edit.
            num = -1;
            Textbox_part_num.Text = "";
            Textbox_partname.Text = "";
            Textbox_content.Text = "";
            Textbox_part_num.Focus();
        }
        private void Button_clear_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads err.log as an XML DataSet if it exists, adds a row holding the time and the
        /// message to table "log", column "list", and writes the whole file back.
        /// </summary>
        private void exception(String ee)
        {
            try
            {
                DataSet ds = new DataSet();
                if (new System.IO.FileInfo(Application.StartupPath + "\\err.log").Exists) { ds.ReadXml(Application.StartupPath + "\\err.log"); }
                if (!ds.Tables.Contains("log")) { ds.Tables.Add("log"); }
                if (!ds.Tables["log"].Columns.Contains("list")) { ds.Tables["log"].Columns.Add("list"); }
                DataRow row = ds.Tables["log"].NewRow();
                row["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(row);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }

        private void listb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only rows after index 0 are suggested codes; any other click closes the list without
            // changing the code.
            if (listb.SelectedIndex > 0)
            {
                Textbox_part_num.Text = listb.SelectedItem.ToString();
                listb.Visible = false;
                Textbox_partname.Focus();
            }
            else
            {
                listb.Visible = false;
                Textbox_partname.Focus();
            }
        }
    }
}
