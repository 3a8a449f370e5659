/*
 * Provides a Windows Forms dialog in which the user picks a counterparty and dates, with a
 * typed-ahead suggestion list and a search dialog as the two ways to choose it. Typing in
 * Textbox_office queries Dbconn and fills Listbox_office, while the parallel quick_num array keeps
 * each row's numeric key. Choosing an entry from the list or from MULTISEARCH stores its key in
 * o_num. The list and text box share focus-driven visibility rules. Errors from the lookups are
 * appended to an XML log beside the executable.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;

namespace selvalin
{
    public class INPUTBOUND : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared database helper passed in by the caller; the office lookup and the MULTISEARCH
        /// dialog both go through it.
        /// </summary>
        private DBCONN Dbconn;
        private TextBox Textbox_office;
        private Button Button_search;
        private Button Button_office;
        private Label Label_11;
        private Label label1;
        private DateTimePicker DateTime1;
        private DateTimePicker DateTime2;
        private ListBox Listbox_office;
        private ListView listView1;
        private GroupBox groupBox1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private GroupBox groupBox2;
        private Label label2;
        private Label label3;
        private TextBox textBox2;
        private DateTimePicker dateTimePicker1;
        private Button Button_cancel;
        private Button Button_save;
        /// <summary>
        /// Keys parallel to Listbox_office items: quick_num[i] belongs to Items[i], so the two must
        /// be rebuilt together.
        /// </summary>
        private int[] quick_num;
        /// <summary>
        /// Key of the chosen counterparty, "-1" until the list or the dialog sets it.
        /// </summary>
        private string o_num = "-1";
        /// <summary>
        /// Set only by the MULTISEARCH path; list selection updates o_num and the text but not
        /// this.
        /// </summary>
        private string o_name = "";
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);
        private ImageList i2;
        private System.ComponentModel.IContainer components;

        public INPUTBOUND(DBCONN Dbconn)
        {
            // Stored before InitializeComponent so the database helper is in place before any
            // event handler can run.
            this.Dbconn = Dbconn;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(INPUTBOUND));
            this.Textbox_office = new System.Windows.Forms.TextBox();
            this.Button_search = new System.Windows.Forms.Button();
            this.Button_office = new System.Windows.Forms.Button();
            this.Label_11 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.DateTime1 = new System.Windows.Forms.DateTimePicker();
            this.DateTime2 = new System.Windows.Forms.DateTimePicker();
            this.Listbox_office = new System.Windows.Forms.ListBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.i2 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Button_cancel = new System.Windows.Forms.Button();
            this.Button_save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Textbox_office
            // 
            this.Textbox_office.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Textbox_office.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_office.Location = new System.Drawing.Point(100, 20);
            this.Textbox_office.Name = "Textbox_office";
            this.Textbox_office.Size = new System.Drawing.Size(214, 21);
            this.Textbox_office.TabIndex = 135;
            this.Textbox_office.Text = "";
            this.Textbox_office.Leave += new System.EventHandler(this.Textbox_office_Leave);
            this.Textbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_office_KeyUp);
            // 
            // Button_search
            // 
            this.Button_search.ForeColor = System.Drawing.Color.Black;
            this.Button_search.Location = new System.Drawing.Point(352, 44);
            this.Button_search.Name = "Button_search";
            this.Button_search.Size = new System.Drawing.Size(96, 23);
            this.Button_search.TabIndex = 139;
            this.Button_search.Text = "검 색(&F)";
            // 
            // Button_office
            // 
            this.Button_office.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Button_office.Location = new System.Drawing.Point(316, 20);
            this.Button_office.Name = "Button_office";
            this.Button_office.Size = new System.Drawing.Size(24, 22);
            this.Button_office.TabIndex = 136;
            this.Button_office.Text = "...";
            this.Button_office.Click += new System.EventHandler(this.Button_office_Click);
            // 
            // Label_11
            // 
            this.Label_11.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.Label_11.Location = new System.Drawing.Point(12, 24);
            this.Label_11.Name = "Label_11";
            this.Label_11.Size = new System.Drawing.Size(82, 16);
            this.Label_11.TabIndex = 140;
            this.Label_11.Text = "거래처검색:";
            this.Label_11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.label1.Location = new System.Drawing.Point(12, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 16);
            this.label1.TabIndex = 141;
            this.label1.Text = "기간검색:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DateTime1
            // 
            this.DateTime1.Location = new System.Drawing.Point(100, 44);
            this.DateTime1.Name = "DateTime1";
            this.DateTime1.Size = new System.Drawing.Size(120, 21);
            this.DateTime1.TabIndex = 137;
            // 
            // DateTime2
            // 
            this.DateTime2.Location = new System.Drawing.Point(220, 44);
            this.DateTime2.Name = "DateTime2";
            this.DateTime2.Size = new System.Drawing.Size(120, 21);
            this.DateTime2.TabIndex = 138;
            // 
            // Listbox_office
            // 
            this.Listbox_office.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Listbox_office.ItemHeight = 12;
            this.Listbox_office.Location = new System.Drawing.Point(100, 40);
            this.Listbox_office.Name = "Listbox_office";
            this.Listbox_office.Size = new System.Drawing.Size(216, 74);
            this.Listbox_office.TabIndex = 142;
            this.Listbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_office_KeyUp);
            this.Listbox_office.SelectedValueChanged += new System.EventHandler(this.Listbox_office_SelectedValueChanged);
            this.Listbox_office.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_office_MouseUp);
            this.Listbox_office.Leave += new System.EventHandler(this.Listbox_office_Leave);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.columnHeader1,
                                                                                        this.columnHeader2,
                                                                                        this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 72);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(440, 124);
            this.listView1.SmallImageList = this.i2;
            this.listView1.TabIndex = 143;
            this.listView1.View = System.Windows.Forms.View.SmallIcon;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "날짜";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "채권";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "채무";
            // 
            // i2
            // 
            this.i2.ImageSize = new System.Drawing.Size(1, 16);
            this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
            this.i2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Listbox_office);
            this.groupBox1.Controls.Add(this.listView1);
            this.groupBox1.Controls.Add(this.DateTime2);
            this.groupBox1.Controls.Add(this.DateTime1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Label_11);
            this.groupBox1.Controls.Add(this.Button_office);
            this.groupBox1.Controls.Add(this.Button_search);
            this.groupBox1.Controls.Add(this.Textbox_office);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(456, 208);
            this.groupBox1.TabIndex = 144;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "채권/채무정보";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dateTimePicker1);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(8, 224);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(456, 52);
            this.groupBox2.TabIndex = 145;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "상계처리정보";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(96, 20);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(120, 21);
            this.dateTimePicker1.TabIndex = 146;
            this.dateTimePicker1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyUp);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(312, 20);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(136, 21);
            this.textBox2.TabIndex = 145;
            this.textBox2.Text = "textBox2";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.label3.Location = new System.Drawing.Point(224, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 16);
            this.label3.TabIndex = 143;
            this.label3.Text = "상계처리금액:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 16);
            this.label2.TabIndex = 142;
            this.label2.Text = "상계처리일자:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Button_cancel
            // 
            this.Button_cancel.Location = new System.Drawing.Point(356, 280);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new System.Drawing.Size(108, 23);
            this.Button_cancel.TabIndex = 150;
            this.Button_cancel.Text = "취 소";
            // 
            // Button_save
            // 
            this.Button_save.Location = new System.Drawing.Point(240, 280);
            this.Button_save.Name = "Button_save";
            this.Button_save.Size = new System.Drawing.Size(108, 23);
            this.Button_save.TabIndex = 149;
            this.Button_save.Text = "저 장";
            // 
            // INPUTBOUND
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(472, 310);
            this.Controls.Add(this.Button_cancel);
            this.Controls.Add(this.Button_save);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "INPUTBOUND";
            this.Text = "상계처리전표";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Arrow keys move into the suggestion list and Return moves on to the first date; any
        /// other key re-runs the lookup on the current text.
        /// </summary>
        private void Textbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == 229)
                return;
            // Up enters the list only when it is already showing, while Down below opens it
            // unconditionally.
            if (e.KeyCode == Keys.Up)
            {
                if (Listbox_office.Visible)
                {
                    Listbox_office.Focus();
                    if (Listbox_office.Items.Count > 0)
                    {
                        Listbox_office.SelectedItem = Listbox_office.Items[0];
                    }
                }

            }
            else if (e.KeyCode == Keys.Down)
            {
                Listbox_office.Focus();
                if (Listbox_office.Items.Count > 0)
                {
                    Listbox_office.SelectedItem = Listbox_office.Items[0];
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                DateTime1.Focus();
            }
            else
            {
                try
                {
                    Listbox_office.Items.Clear();
                    if (Textbox_office.Text.Trim() != "")
                    {
                        // Column 0 of each row is parsed as the integer key and column 1 is shown
                        // as the list text, e.g. row (12, "ABC") gives quick_num[0]=12,
                        // Items[0]="ABC".
                        DataTable dt = Dbconn.quick_search_office(Textbox_office.Text, "");
                        if (dt.Rows.Count > 0)
                        {
                            quick_num = new int[dt.Rows.Count];
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                quick_num[i] = Convert.ToInt32(dt.Rows[i][0].ToString());
                                Listbox_office.Items.Add(dt.Rows[i][1]);
                            }
                        }
                        // The list is shown even when the query returns no rows; in that case
                        // quick_num keeps its previous contents while the list is empty.
                        Listbox_office.Visible = true;
                    }
                    else
                    {
                        // Blank or whitespace-only text hides the list instead of querying.
                        if (Listbox_office.Visible)
                            Listbox_office.Visible = false;
                    }
                }
                catch (System.Exception err)
                {
                    exception(err.ToString());
                }

            }

        }

        /// <summary>
        /// Hides the list when focus goes anywhere other than the list itself; Listbox_office_Leave
        /// mirrors this, so moving between the two controls keeps the list open.
        /// </summary>
        private void Textbox_office_Leave(object sender, System.EventArgs e)
        {
            if (Listbox_office.Focused == false && Listbox_office.Visible == true)
            {
                Listbox_office.Visible = false;
            }

        }

        /// <summary>
        /// Item text has already been copied by SelectedValueChanged, so a click only needs to
        /// record the key and close the list.
        /// </summary>
        private void Listbox_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Listbox_office.SelectedItem != null)
            {
                o_num = quick_num[Listbox_office.SelectedIndex].ToString();

                if (Listbox_office.Visible)
                    Listbox_office.Visible = false;
                DateTime1.Focus();
            }

        }

        /// <summary>
        /// Fires as arrow keys move the selection too, so the text box previews each highlighted
        /// name; SelectAll makes new typing replace it.
        /// </summary>
        private void Listbox_office_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (Listbox_office.SelectedIndex != -1)
            {
                Textbox_office.Text = Listbox_office.SelectedItem.ToString();
                Textbox_office.SelectAll();
            }

        }

        /// <summary>
        /// Return commits the highlighted entry; Up on the first entry hands focus back to the text
        /// box.
        /// </summary>
        private void Listbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_office.SelectedIndex != -1)
            {
                if (e.KeyCode == Keys.Return)
                {
                    o_num = quick_num[Listbox_office.SelectedIndex].ToString();
                    Textbox_office.Text = Listbox_office.SelectedItem.ToString();
                    Listbox_office.Visible = false;
                    DateTime1.Focus();

                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (Listbox_office.SelectedItem == Listbox_office.Items[0])
                    {
                        Textbox_office.Focus();
                        Textbox_office.SelectAll();
                    }
                }
            }
            else
            {
                // With nothing selected, any key returns focus to the text box and hides the list.
                Textbox_office.Focus();
                Listbox_office.Visible = false;
            }

        }

        private void Listbox_office_Leave(object sender, System.EventArgs e)
        {
            if (Textbox_office.Focused == false)
            {
                Listbox_office.Visible = false;
            }

        }

        /// <summary>
        /// Opens MULTISEARCH with an empty filter when the sender's runtime type is named "Button",
        /// otherwise prefilled with the typed text.
        /// </summary>
        private void Button_office_Click(object sender, System.EventArgs e)
        {
            try
            {
                MULTISEARCH ss;
                if (sender.GetType().Name == "Button")
                {
                    ss = new MULTISEARCH("거래처", "", Dbconn);
                }
                else
                {
                    ss = new MULTISEARCH("거래처", Textbox_office.Text, Dbconn);
                }

                ss.ShowDialog(this);
                // Only an OK result with a non-empty key changes the selection; cancelling leaves
                // o_num, o_name and the text untouched.
                if (ss.DialogResult == DialogResult.OK && ss.select_num != "")
                {
                    o_name = ss.selectname;
                    o_num = ss.select_num;

                    Textbox_office.Text = o_name;
                }
                ss.Dispose();
            }
            catch (System.Exception err)
            {
                exception(err.ToString());
            }
        }

        private void dateTimePicker1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                // Sends a key message to the date picker's window when F12 is released.
                SendMessage(dateTimePicker1.Handle, 0x100, 115, 0x3E0001);
            }
        }

        /// <summary>
        /// Loads err.log as a DataSet if present, ensures a "log" table with a "list" column,
        /// appends one timestamped row and rewrites the whole file. Any failure while logging is
        /// swallowed so reporting an error cannot raise another.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet dit = new DataSet();
                FileInfo fi = new FileInfo(Application.StartupPath + "\\" + "err.log");
                if (fi.Exists)
                {
                    dit.ReadXml(Application.StartupPath + "\\" + "err.log");
                }
                if (!dit.Tables.Contains("log"))
                {
                    dit.Tables.Add("log");
                }
                if (!dit.Tables["log"].Columns.Contains("list"))
                {
                    dit.Tables["log"].Columns.Add("list");
                }
                DataRow dr = dit.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                dit.Tables["log"].Rows.Add(dr);
                dit.WriteXml(Application.StartupPath + "\\" + "err.log");
            }
            catch
            {
            }
        }

    }
}
