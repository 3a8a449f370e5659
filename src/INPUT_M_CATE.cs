/*
 * Shows a small dialog for editing one margin rate on one category record, in one of two modes
 * picked by the type string given to the constructor: product category or theme category. The
 * caller builds the form, then calls update_setting with a record key to load its group, name and
 * margin. The loaded margin becomes the baseline for the unsaved-change prompt on close. Saving
 * checks that the margin is a non-empty digit string and writes it through Db_m_cate_update to a
 * table chosen by the mode. Exceptions are appended to an XML log beside the executable rather
 * than shown.
 */
using System;
using System.IO;
using System.Data;
using System.Net.Mail;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace selvalin
{
	public class INPUT_M_CATE : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.TextBox Textbox_margin;
		private System.Windows.Forms.Label Label_code;
		private System.Windows.Forms.Label Label_name;
		private System.Windows.Forms.Label Label_2;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_clear;
		private System.Windows.Forms.Button Button_addinput;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DBCONN Dbconn;
		/// <summary>
		/// Key of the record being edited, set by update_setting and reset to -1 by clear.
		/// </summary>
		private long number;
        private String type;
		/// <summary>
		/// Baseline margin text compared with the textbox on closing; starts as "0" to match the
		/// designer's initial textbox text, then takes the loaded margin.
		/// </summary>
		private String defalut = "0";
        /// <summary>
        /// Set true just before a save-driven close or reset so the Closing handler skips the
        /// unsaved-change prompt; nothing sets it back to false.
        /// </summary>
        private bool form_exit = false;
        /// <summary>
        /// type1 is both the window title and the mode; only the two exact strings tested here set
        /// the option text and later select a table, so with any other value save_data writes
        /// nothing.
        /// </summary>
        public INPUT_M_CATE(DBCONN Dbconn,String type1)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			try
			{
                this.Text = type1;
                this.type = type1;
                style(this);
				this.Dbconn = Dbconn;
                if (type == "상품분류별마진정보")
                {
                    Label_option.Text = "상품분류별 마진정보를 등록합니다.";
                }
                else if (type == "테마분류별마진정보")
                {
                    Label_option.Text = "테마분류별 마진정보를 등록합니다.";
                }
                
				// The connection is opened only when Oledb_run reports true.
				if (Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Walks every descendant recursively; group boxes are skipped for the black text colour so
		/// their captions keep the designer's blue while their children turn black.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach (Control ctrl in parent.Controls)
				{
					Button b = ctrl as Button;
					GroupBox gb = ctrl as GroupBox;
					Label fd = ctrl as Label;

					if (b != null)
						b.FlatStyle = FlatStyle.Standard;
					else if (fd != null)
						fd.FlatStyle = FlatStyle.Standard;

					if (gb == null)
						ctrl.ForeColor = Color.Black;


					style(ctrl);
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}


        /// <summary>
        /// Returns true only when every character passes Char.IsNumber, so "12.5" and "-3" fail. An
        /// empty string returns true, which is why callers test for empty text first.
        /// </summary>
        private bool Check_int(String str)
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
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return true;
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Label_name = new System.Windows.Forms.Label();
            this.Label_2 = new System.Windows.Forms.Label();
            this.Label_code = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Textbox_margin = new System.Windows.Forms.TextBox();
            this.Label_option = new System.Windows.Forms.Label();
            this.Button_input = new System.Windows.Forms.Button();
            this.Button_clear = new System.Windows.Forms.Button();
            this.Button_addinput = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label_name);
            this.groupBox1.Controls.Add(this.Label_2);
            this.groupBox1.Controls.Add(this.Label_code);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Textbox_margin);
            this.groupBox1.Controls.Add(this.Label_option);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(67)))), ((int)(((byte)(209)))));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 128);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "기본정보";
            // 
            // Label_name
            // 
            this.Label_name.Location = new System.Drawing.Point(84, 44);
            this.Label_name.Name = "Label_name";
            this.Label_name.Size = new System.Drawing.Size(148, 16);
            this.Label_name.TabIndex = 4;
            this.Label_name.Text = "label5";
            // 
            // Label_2
            // 
            this.Label_2.Location = new System.Drawing.Point(8, 44);
            this.Label_2.Name = "Label_2";
            this.Label_2.Size = new System.Drawing.Size(72, 16);
            this.Label_2.TabIndex = 3;
            this.Label_2.Text = "테마분류명";
            this.Label_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_code
            // 
            this.Label_code.Location = new System.Drawing.Point(84, 20);
            this.Label_code.Name = "Label_code";
            this.Label_code.Size = new System.Drawing.Size(148, 16);
            this.Label_code.TabIndex = 2;
            this.Label_code.Text = "label3";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "마진율:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "그룹명:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Textbox_margin
            // 
            this.Textbox_margin.Location = new System.Drawing.Point(84, 64);
            this.Textbox_margin.MaxLength = 4;
            this.Textbox_margin.Name = "Textbox_margin";
            this.Textbox_margin.Size = new System.Drawing.Size(52, 21);
            this.Textbox_margin.TabIndex = 1;
            this.Textbox_margin.Text = "0";
            this.Textbox_margin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Textbox_margin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_margin_KeyPress);
            // 
            // Label_option
            // 
            this.Label_option.Location = new System.Drawing.Point(4, 108);
            this.Label_option.Name = "Label_option";
            this.Label_option.Size = new System.Drawing.Size(260, 16);
            this.Label_option.TabIndex = 5;
            // 
            // Button_input
            // 
            this.Button_input.Location = new System.Drawing.Point(8, 140);
            this.Button_input.Name = "Button_input";
            this.Button_input.Size = new System.Drawing.Size(96, 23);
            this.Button_input.TabIndex = 4;
            this.Button_input.Text = "저 장(&S)";
            this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
            // 
            // Button_clear
            // 
            this.Button_clear.Location = new System.Drawing.Point(208, 140);
            this.Button_clear.Name = "Button_clear";
            this.Button_clear.Size = new System.Drawing.Size(96, 23);
            this.Button_clear.TabIndex = 7;
            this.Button_clear.Text = "취 소(&Esc)";
            this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
            // 
            // Button_addinput
            // 
            this.Button_addinput.Location = new System.Drawing.Point(108, 140);
            this.Button_addinput.Name = "Button_addinput";
            this.Button_addinput.Size = new System.Drawing.Size(96, 23);
            this.Button_addinput.TabIndex = 6;
            this.Button_addinput.Text = "저장후추가(&N)";
            this.Button_addinput.Click += new System.EventHandler(this.Button_addinput_Click);
            // 
            // INPUT_M_CATE
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(314, 168);
            this.Controls.Add(this.Button_clear);
            this.Controls.Add(this.Button_addinput);
            this.Controls.Add(this.Button_input);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUT_M_CATE";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "INPUT_M_CATE";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUT_M_CATE_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUT_M_CATE_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Prepares the form for the next entry after Save-and-add; -1 marks that no record is
        /// loaded.
        /// </summary>
        private void clear()
		{
			try
			{
				number = -1;
				Label_code.Text = "";
				Label_name.Text = "";
				Textbox_margin.Text = "";
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

        /// <summary>
        /// Also sets the label and chooses the lookup by mode. If no row comes back, the labels,
        /// textbox and baseline keep their previous values.
        /// </summary>
        public void update_setting(long keyindex)
        {
            try
            {
                DataTable dt = new DataTable("cate");
                number = keyindex;
                if (type == "상품분류별마진정보")
                {
                    Label_2.Text = "상품분류명:";
                    dt = Dbconn.Db_basic_m_cate(keyindex, "num");
                }
                else if (type == "테마분류별마진정보")
                {
                    Label_2.Text = "테마분류명:";
                    dt = Dbconn.Db_basic_m_tcate(keyindex, "num");
                }
                if (dt.Rows.Count != 0)
                {
                    Label_code.Text = dt.Rows[0]["mg"].ToString();
                    Label_name.Text = dt.Rows[0]["cate"].ToString();
                    Textbox_margin.Text = dt.Rows[0]["margin"].ToString();
                    // Record the loaded value as the baseline, so closing without edits raises no
                    // prompt.
                    defalut = Textbox_margin.Text;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        private void Button_input_Click(object sender, System.EventArgs e)
        {
            save_data();
        }

        /// <summary>
        /// Validation trims the text, but the untrimmed text is written. When validation fails or
        /// the update returns false, the form silently stays open with no DialogResult set.
        /// </summary>
        private void save_data()
        {
            try
            {
                if (Textbox_margin.Text.Trim() != "" && Check_int(Textbox_margin.Text.Trim()))
                {
                    if (type == "상품분류별마진정보")
                    {
                        if (!Dbconn.Db_m_cate_update(number, Textbox_margin.Text, "Margin_cate")) return;
                        form_exit = true;
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                    else if (type == "테마분류별마진정보")
                    {
                        if (!Dbconn.Db_m_cate_update(number, Textbox_margin.Text, "Margin_tcate")) return;
                        form_exit = true;
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }

                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

		private void Textbox_margin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter only moves focus to the Save button, so a second Enter activates that button.
			if(e.KeyChar =='\r')
			{
				Button_input.Focus();
			}
		}

        /// <summary>
        /// KeyPreview is on, so these keys reach the form even while the textbox has focus; Escape
        /// closes through the Closing prompt below.
        /// </summary>
        private void INPUT_M_CATE_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.Close();
				
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				// 도움말
				Help.ShowHelp(this,Application.StartupPath + "\\probe.chm",HelpNavigator.Topic,"이지판매란");
			}

            // Ctrl+S and Ctrl+N run the same handlers as the Save and Save-and-add buttons.
            if (e.Control)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.S)
                {
                    Button_input_Click(sender, e);
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.N)
                {
                    Button_addinput_Click(sender, e);
                }
            }

		}

        private void INPUT_M_CATE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The whole check is skipped while Dbconn.message is true.
            if (!Dbconn.message)
            {
                // Example: margin loaded as "15", user types "20", then presses Esc, so the prompt
                // appears; any answer other than Yes cancels the close.
                if (defalut != Textbox_margin.Text && !form_exit)
                {

                    DialogResult result = MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result != System.Windows.Forms.DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// After a successful write, an owner named INPUTBASIC has its search rerun and this form
        /// is cleared for another entry. Any other owner just closes this form, without setting
        /// DialogResult. With no Owner set, the exception raised at that point is logged after the
        /// write has already happened.
        /// </summary>
        private void Button_addinput_Click(object sender, System.EventArgs e)
        {
			try
			{
                if (Textbox_margin.Text.Trim() != "" && Check_int(Textbox_margin.Text.Trim()))
                {
                    if (type == "상품분류별마진정보")
                    {
                        if (!Dbconn.Db_m_cate_update(number, Textbox_margin.Text, "Margin_cate")) return;
                    }
                    else if (type == "테마분류별마진정보")
                    {
                        if (!Dbconn.Db_m_cate_update(number, Textbox_margin.Text, "Margin_tcate")) return;
                    }
                    if (this.Owner.Name == "INPUTBASIC")
                    {
                        ((INPUTBASIC)this.Owner).Button_search_Click(sender, e);
                        form_exit = true;
                        this.clear();
                    }
                    else
                    {
                        form_exit = true;
                        this.Close();
                    }
                }
			}
			catch(Exception e1)
			{
				exception(e1.ToString());
			}
		}

        private void Button_clear_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// Rereads the whole err.log as DataSet XML, adds the log table and list column if absent,
		/// appends a row of timestamp, newline and message, then rewrites the file; any failure
		/// while logging is swallowed.
		/// </summary>
		private void exception(String ee)
		{
			try
			{
				FileInfo fn = new FileInfo(Application.StartupPath + "\\err.log");
				DataSet nds = new DataSet();
				if(fn.Exists)
				{
					nds.ReadXml(Application.StartupPath + "\\err.log");
				}
				
				if(nds.Tables.Contains("log")==false)		
				{ 	
					nds.Tables.Add("log");	
				}

				if(nds.Tables["log"].Columns.Contains("list")== false) 		
				{ 	
					nds.Tables["log"].Columns.Add("list");	
				}

				DataRow ins = nds.Tables["log"].NewRow();

				ins["list"] = DateTime.Now.ToString()+"\n"+ee;

				nds.Tables["log"].Rows.Add(ins);
				nds.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch
			{

			}
		}
    }
}
