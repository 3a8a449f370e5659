/*
 * A borderless modal picker for postal addresses with two tabs: one searches by neighborhood or
 * town name, the other by road name. Each tab's search trims the typed text and passes it to the
 * DBZIP lookup. It then fills that tab's drop-down with the zipcode column of the returned rows.
 * Changing the selection in either drop-down copies its text into strAddr, which callers read
 * after the dialog closes. The lookup object is created in the constructor and closed when the
 * form closes, and failures in styling and searching are appended to err.log instead of being
 * shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// Summary description for ZIP.
	/// </summary>
	public class ZIP : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Textbox_input;
		private System.Windows.Forms.Button Button_search;
		private System.Windows.Forms.Button button1;
		public System.Windows.Forms.ComboBox Combobox_result;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TabControl tabZip;
		private System.Windows.Forms.TabPage tabJIBUN;
		private System.Windows.Forms.TabPage tabDORO;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox Textbox_input_doro;
		private System.Windows.Forms.Button Button_search_doro;
		public System.Windows.Forms.ComboBox Combobox_result_doro;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Text of the most recently selected result from either tab; empty until a selection
		/// occurs, and whichever list changed last wins.
		/// </summary>
		public string strAddr;

		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Lookup object used by both searches; it stays open for the life of the form and is
		/// closed in ZIP_Closing.
		/// </summary>
		private DBZIP zip;


        public ZIP()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because it walks the controls that method creates.
			style(this);
			// ShowDialog resets DialogResult, so a plain close reports Cancel; Enter in the result
			// list and the OK buttons set OK themselves.
			this.DialogResult = DialogResult.OK;

			zip = new DBZIP();

			strAddr = "";

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            base.Dispose(disposing);
		}

		/// <summary>
		/// Walks the control tree depth-first, switching buttons, group boxes and labels to the
		/// system flat style; recursing into every control reaches the ones nested inside panels
		/// and tab pages.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach (Control ctrl in parent.Controls)
				{
					Button btn = ctrl as Button;
					GroupBox gbox = ctrl as GroupBox;
					Label lbl = ctrl as Label;

					if (btn != null)
						btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
					else if (gbox != null)
						gbox.FlatStyle = System.Windows.Forms.FlatStyle.System;
					else if (lbl != null)
						lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;

					style(ctrl);
				}
			}
			catch (Exception e)
			{
				// Each recursion level has its own catch, so a failure skips only the remaining
				// controls at that level and never reaches the constructor.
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
			label1 = new System.Windows.Forms.Label();
			Textbox_input = new System.Windows.Forms.TextBox();
			Button_search = new System.Windows.Forms.Button();
			label2 = new System.Windows.Forms.Label();
			button1 = new System.Windows.Forms.Button();
			Combobox_result = new System.Windows.Forms.ComboBox();
			panel1 = new System.Windows.Forms.Panel();
			button2 = new System.Windows.Forms.Button();
			tabZip = new System.Windows.Forms.TabControl();
			tabJIBUN = new System.Windows.Forms.TabPage();
			tabDORO = new System.Windows.Forms.TabPage();
			panel2 = new System.Windows.Forms.Panel();
			label3 = new System.Windows.Forms.Label();
			button3 = new System.Windows.Forms.Button();
			label4 = new System.Windows.Forms.Label();
			Button_search_doro = new System.Windows.Forms.Button();
			Textbox_input_doro = new System.Windows.Forms.TextBox();
			button4 = new System.Windows.Forms.Button();
			Combobox_result_doro = new System.Windows.Forms.ComboBox();
			panel3 = new System.Windows.Forms.Panel();
			panel1.SuspendLayout();
			tabZip.SuspendLayout();
			tabJIBUN.SuspendLayout();
			tabDORO.SuspendLayout();
			panel2.SuspendLayout();
			panel3.SuspendLayout();
			SuspendLayout();
			//
			// label1
			//
			label1.Location = new System.Drawing.Point(4, 16);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(88, 20);
			label1.TabIndex = 0;
			label1.Text = "검색(동/읍/면)";
			//
			// Textbox_input
			//
			Textbox_input.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			Textbox_input.Location = new System.Drawing.Point(96, 12);
			Textbox_input.MaxLength = 20;
			Textbox_input.Name = "Textbox_input";
			Textbox_input.Size = new System.Drawing.Size(212, 21);
			Textbox_input.TabIndex = 0;
			Textbox_input.Text = "";
			Textbox_input.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Textbox_input_KeyPress);
			//
			// Button_search
			//
			Button_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			Button_search.ImageIndex = 0;
			Button_search.Location = new System.Drawing.Point(312, 12);
			Button_search.Name = "Button_search";
			Button_search.Size = new System.Drawing.Size(24, 23);
			Button_search.TabIndex = 1;
			Button_search.Text = "...";
			Button_search.Click += new System.EventHandler(Button_search_Click);
			//
			// label2
			//
			label2.Location = new System.Drawing.Point(8, 40);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(224, 16);
			label2.TabIndex = 3;
			label2.Text = "동/읍/면을 입력하고 엔터를 누르세요.";
			//
			// button1
			//
            button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            button1.Location = new System.Drawing.Point(212, 84);
			button1.Name = "button1";
            button1.Size = new System.Drawing.Size(60, 24);
            button1.TabIndex = 3;
            button1.Text = "선택";
			button1.Click += new System.EventHandler(button1_Click);
			//
			// Combobox_result
			//
			Combobox_result.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			Combobox_result.Location = new System.Drawing.Point(8, 56);
			Combobox_result.Name = "Combobox_result";
			Combobox_result.Size = new System.Drawing.Size(528, 20);
			Combobox_result.TabIndex = 2;
			Combobox_result.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Combobox_result_KeyPress);
			Combobox_result.SelectedIndexChanged += new System.EventHandler(Combobox_result_SelectedIndexChanged);
			//
			// panel1
			//
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel1.Controls.Add(button2);
			panel1.Controls.Add(Textbox_input);
			panel1.Controls.Add(Combobox_result);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(Button_search);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(button1);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(542, 119);
			panel1.TabIndex = 7;
			//
			// button2
			//
			button2.Location = new System.Drawing.Point(292, 84);
			button2.Name = "button2";
			button2.Size = new System.Drawing.Size(60, 24);
			button2.TabIndex = 4;
			button2.Text = "취소";
			button2.Click += new System.EventHandler(button2_Click);
			//
			// tabZip
			//
			tabZip.Controls.Add(tabJIBUN);
			tabZip.Controls.Add(tabDORO);
			tabZip.Location = new System.Drawing.Point(0, 0);
			tabZip.Name = "tabZip";
			tabZip.SelectedIndex = 0;
			tabZip.Size = new System.Drawing.Size(550, 144);
			tabZip.TabIndex = 8;
			//
			// tabJIBUN
			//
			tabJIBUN.Controls.Add(panel1);
			tabJIBUN.Location = new System.Drawing.Point(4, 21);
			tabJIBUN.Name = "tabJIBUN";
			tabJIBUN.Size = new System.Drawing.Size(542, 119);
			tabJIBUN.TabIndex = 0;
			tabJIBUN.Text = "지번주소";
			//
			// tabDORO
			//
			tabDORO.Controls.Add(panel2);
			tabDORO.Location = new System.Drawing.Point(4, 21);
			tabDORO.Name = "tabDORO";
			tabDORO.Size = new System.Drawing.Size(542, 119);
			tabDORO.TabIndex = 1;
			tabDORO.Text = "도로명주소";
			//
			// panel2
			//
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel2.Controls.Add(label3);
			panel2.Controls.Add(button3);
			panel2.Controls.Add(label4);
			panel2.Controls.Add(Button_search_doro);
			panel2.Controls.Add(Textbox_input_doro);
			panel2.Controls.Add(button4);
			panel2.Controls.Add(Combobox_result_doro);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(0, 0);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(542, 119);
			panel2.TabIndex = 9;
			//
			// label3
			//
			label3.Location = new System.Drawing.Point(12, 16);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(76, 20);
			label3.TabIndex = 5;
			label3.Text = "검색(도로명)";
			label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// button3
			//
            button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            button3.Location = new System.Drawing.Point(212, 84);
			button3.Name = "button3";
            button3.Size = new System.Drawing.Size(60, 24);
            button3.TabIndex = 9;
            button3.Text = "선택";
			button3.Click += new System.EventHandler(button3_Click);
			//
			// label4
			//
			label4.Location = new System.Drawing.Point(8, 40);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(224, 16);
			label4.TabIndex = 10;
			label4.Text = "도로명을 입력하고 엔터를 누르세요.";
			//
			// Button_search_doro
			//
			Button_search_doro.FlatStyle = System.Windows.Forms.FlatStyle.System;
			Button_search_doro.ImageIndex = 0;
			Button_search_doro.Location = new System.Drawing.Point(312, 12);
			Button_search_doro.Name = "Button_search_doro";
			Button_search_doro.Size = new System.Drawing.Size(24, 23);
			Button_search_doro.TabIndex = 7;
			Button_search_doro.Text = "...";
			Button_search_doro.Click += new System.EventHandler(Button_search_doro_Click);
			//
			// Textbox_input_doro
			//
			Textbox_input_doro.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			Textbox_input_doro.Location = new System.Drawing.Point(96, 12);
			Textbox_input_doro.MaxLength = 20;
			Textbox_input_doro.Name = "Textbox_input_doro";
			Textbox_input_doro.Size = new System.Drawing.Size(212, 21);
			Textbox_input_doro.TabIndex = 6;
			Textbox_input_doro.Text = "";
			Textbox_input_doro.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Textbox_input_doro_KeyPress);
			//
			// button4
			//
			button4.Location = new System.Drawing.Point(292, 84);
			button4.Name = "button4";
			button4.Size = new System.Drawing.Size(60, 24);
			button4.TabIndex = 11;
			button4.Text = "취소";
			button4.Click += new System.EventHandler(button2_Click);
			//
			// Combobox_result_doro
			//
			Combobox_result_doro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			Combobox_result_doro.Location = new System.Drawing.Point(8, 56);
			Combobox_result_doro.Name = "Combobox_result_doro";
			Combobox_result_doro.Size = new System.Drawing.Size(528, 20);
			Combobox_result_doro.TabIndex = 8;
			Combobox_result_doro.SelectedIndexChanged += new System.EventHandler(Combobox_result_doro_SelectedIndexChanged);
			//
			// panel3
			//
			panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel3.Controls.Add(tabZip);
			panel3.Location = new System.Drawing.Point(0, 0);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(550, 144);
			panel3.TabIndex = 9;
			//
			// ZIP
			//
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			ClientSize = new System.Drawing.Size(550, 144);
			ControlBox = false;
			Controls.Add(panel3);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ZIP";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "ZIP";
			Closing += new System.ComponentModel.CancelEventHandler(ZIP_Closing);
			Load += new System.EventHandler(ZIP_Load);
			KeyUp += new System.Windows.Forms.KeyEventHandler(ZIP_KeyUp);
			panel1.ResumeLayout(false);
			tabZip.ResumeLayout(false);
			tabJIBUN.ResumeLayout(false);
			tabDORO.ResumeLayout(false);
			panel2.ResumeLayout(false);
			panel3.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only the first tab is reset on load; the road-name tab keeps whatever it held if the
		/// same instance is shown again.
		/// </summary>
		private void ZIP_Load(object sender, System.EventArgs e)
		{
			Textbox_input.Text = "";
			Combobox_result.Items.Clear();
		}

		//검색버튼
		private void Button_search_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Textbox_input.Text.Trim() != "")
				{
					this.Combobox_result.Items.Clear();

                    DataTable dt = new DataTable();

                    // The trim check above keeps empty input away from the lookup; each returned
                    // row must have a zipcode column, otherwise the indexer throws and the catch
                    // below logs it.
                    dt = zip.runs(Textbox_input.Text.Trim());
						
					if (dt.Rows.Count != 0)
					{
                        foreach (DataRow row in dt.Rows)
                        {
                            this.Combobox_result.Items.Add(row["zipcode"]);
                        }
					    Combobox_result.Focus();
					    // Focus moves to the list so Enter there confirms; setting index 0 fires
					    // SelectedIndexChanged, so strAddr already holds the first result even if
					    // the user picks nothing.
					    this.Combobox_result.SelectedIndex = 0;
					}
					else
					{
						MessageBox.Show("검색된 결과가 없습니다.", "검색 결과 없음", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        
						Textbox_input.Focus();
					}
				}
				else
				{
					MessageBox.Show("검색할 주소를 입력해 주십시요");
					Textbox_input.Focus();
				}
			}
			catch(Exception e1)
			{
                exception(e1.ToString());
			}
		}

		private void Combobox_result_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			strAddr = Combobox_result.Text;
		}

		private void Textbox_input_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter (carriage return) in the input runs the same search as the button.
			if (e.KeyChar == '\r')
				Button_search_Click(sender, e);
		}

		private void Combobox_result_DoubleClick(object sender, System.EventArgs e)
		{
			this.Close();			
		}

		private void Combobox_result_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter in the result list closes with an OK result.
			if (e.KeyChar == '\r')
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void ZIP_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so Escape is caught here whichever child control has focus.
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Also wired to button4 on the road-name tab, so both cancel buttons close with
			// Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		/// <summary>
		/// Keeps err.log beside the executable as a DataSet XML file: the existing file is loaded,
		/// and a log table with a list column is created if absent. One row is added and the whole
		/// set is written back. Any error while logging is swallowed, so reporting a failure cannot
		/// itself throw.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet ds = new DataSet();

				if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
				{
					ds.ReadXml(Application.StartupPath + "\\err.log");
				}

				if (!ds.Tables.Contains("log")) ds.Tables.Add("log");

				if (!ds.Tables["log"].Columns.Contains("list")) ds.Tables["log"].Columns.Add("list");

				DataRow row = ds.Tables["log"].NewRow();
				// Entry text is the current local time, a newline, then the exception text.
				row["list"] = System.DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(row);

				ds.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch
			{ }
		}
		private void Textbox_input_doro_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
				Button_search_doro_Click(sender, e);
		}

		private void Button_search_doro_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Textbox_input_doro.Text.Trim() != "")
				{
					this.Combobox_result_doro.Items.Clear();
                    DataTable dt = new DataTable();

                    // Same flow as Button_search_Click, but querying by road name and filling the
                    // second tab's list.
                    dt = zip.runs_doro(Textbox_input_doro.Text.Trim());

                    if (dt.Rows.Count != 0)
					{
                        foreach (DataRow row in dt.Rows)
                        {
                            this.Combobox_result_doro.Items.Add(row["zipcode"]);
                        }
						Combobox_result_doro.Focus();
						this.Combobox_result_doro.SelectedIndex = 0;
					}
					else
					{
						MessageBox.Show("검색된 결과가 없습니다.", "검색 결과 없음", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						Textbox_input_doro.Focus();
					}
				}
				else
				{
					MessageBox.Show("검색할 주소를 입력해 주십시요");
					Textbox_input_doro.Focus();
				}
			}
			catch(Exception e1)
			{
				exception(e1.ToString());
			}

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The designer gives this button a Cancel result; setting OK here means choosing it
			// reports OK.
			this.DialogResult = DialogResult.OK;
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void Combobox_result_doro_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			strAddr = Combobox_result_doro.Text;
		}

		private void ZIP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Releases the lookup whenever the form closes, whether by a button, Enter or Escape.
            zip.CloseDb();
		}
	}
}
