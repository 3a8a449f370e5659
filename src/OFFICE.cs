/*
 * A dialog that manages the office list stored in probe.xml next to the executable. Each row of
 * the office table has num, name and office_Text, which is the path to an office.mdb. The
 * constructor loads the DataSet and fills the ListView in row order, and every handler then finds
 * rows by list index, so item i must stay row i. Confirming a selection writes that row's num into
 * the select value of basic row 0, sets change_db and closes. Delete, add and rename set
 * change_list, and closing copies item texts back into the name column and saves. Errors are
 * appended to err.log through exception.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb ;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;




namespace selvalin
{
    public class OFFICE : System.Windows.Forms.Form
    {

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Holds every table read from probe.xml. The office rows stay in the same order as the
        /// ListView items because fill_list builds the list from them and deletions remove both at
        /// the same index.
        /// </summary>
        private System.Data.DataSet ds;
        [DllImport("kernel32.dll")]
        public static extern long GetDriveType(string driveLetter);
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label Label_point;
        private System.Windows.Forms.ListView Listview_list;
        private System.Windows.Forms.ImageList i2;
        private System.Windows.Forms.Label Label_option;
        private System.ComponentModel.IContainer components;
        private MAIN main;
        /// <summary>
        /// Set only by button1_Click, after the select value of basic row 0 has been replaced.
        /// </summary>
        public bool change_db = false;
        /// <summary>
        /// Set by delete, add, in-place rename and label edits.
        /// </summary>
        public bool change_list = false;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox Label_name;
        private string m_CdromChildPath = null;
        private ExtendedFolderBrowser m_ExtendedFolderBrowser = null;

        public OFFICE(MAIN mainform)
        {
            InitializeComponent();

            try
            {
                this.main = mainform;

                m_CdromChildPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                    @"\Microsoft\CD Burning\";

                m_ExtendedFolderBrowser = new ExtendedFolderBrowser();
                m_ExtendedFolderBrowser.Description = "데이터원본의 위치를 지정하세요.";

                style(this);

                button1.Focus();
                ds = new DataSet("probe");
                // If probe.xml is missing or unreadable this throws, the catch logs it, and
                // fill_list is skipped, so the list stays empty.
                ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");

                // A single column, 5 pixels narrower than the list, holds the office names.
                Listview_list.Columns.Add("name", Listview_list.Width - 5, HorizontalAlignment.Left);

                fill_list();
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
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
        /// <summary>
        /// Walks the control tree depth first. Every button gets the system flat style, every
        /// control except a group box gets black text, and then the method recurses into that
        /// control's children.
        /// </summary>
        private void style(Control parent)
        {
            try
            {

                foreach (Control c in parent.Controls)
                {
                    System.Windows.Forms.Button b = c as System.Windows.Forms.Button;
                    System.Windows.Forms.GroupBox g = c as System.Windows.Forms.GroupBox;
                    if (b != null)
                    {
                        b.FlatStyle = FlatStyle.System;
                    }

                    // Group boxes keep their own text colour, but the recursive call still
                    // recolours their children.
                    if (g == null)
                    {
                        c.ForeColor = Color.Black;
                    }
                    //재귀 호출
                    style(c);
                }
            }
            catch (Exception eee)
            {

                exception(eee.ToString());

            }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OFFICE));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Label_point = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.Listview_list = new System.Windows.Forms.ListView();
            this.i2 = new System.Windows.Forms.ImageList(this.components);
            this.Label_option = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.Label_name = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(172, 252);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "사업장변경";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(272, 252);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "삭제";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label_name);
            this.groupBox1.Controls.Add(this.button5);
            this.groupBox1.Controls.Add(this.Label_point);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(222, 204);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "선택된 사업장 정보";
            // 
            // Label_point
            // 
            this.Label_point.Location = new System.Drawing.Point(16, 112);
            this.Label_point.Name = "Label_point";
            this.Label_point.Size = new System.Drawing.Size(200, 80);
            this.Label_point.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label4.Location = new System.Drawing.Point(16, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "데이터 위치";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "사업장 명";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(340, 252);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(96, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "닫기";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // Listview_list
            // 
            this.Listview_list.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Listview_list.FullRowSelect = true;
            this.Listview_list.GridLines = true;
            this.Listview_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Listview_list.HideSelection = false;
            this.Listview_list.LabelEdit = true;
            this.Listview_list.LabelWrap = false;
            this.Listview_list.Location = new System.Drawing.Point(236, 42);
            this.Listview_list.MultiSelect = false;
            this.Listview_list.Name = "Listview_list";
            this.Listview_list.Size = new System.Drawing.Size(200, 198);
            this.Listview_list.SmallImageList = this.i2;
            this.Listview_list.TabIndex = 8;
            this.Listview_list.View = System.Windows.Forms.View.SmallIcon;
            this.Listview_list.DoubleClick += new System.EventHandler(this.Listview_list_DoubleClick);
            this.Listview_list.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.Listview_list_AfterLabelEdit);
            this.Listview_list.SelectedIndexChanged += new System.EventHandler(this.Combobox_list_SelectedIndexChanged);
            // 
            // i2
            // 
            this.i2.ImageSize = new System.Drawing.Size(1, 16);
            this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
            this.i2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Label_option
            // 
            this.Label_option.Location = new System.Drawing.Point(12, 8);
            this.Label_option.Name = "Label_option";
            this.Label_option.Size = new System.Drawing.Size(260, 16);
            this.Label_option.TabIndex = 10;
            this.Label_option.Text = "사업장의 변경 또는 삭제합니다.";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(8, 252);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(116, 23);
            this.button4.TabIndex = 11;
            this.button4.Text = "사업장추가";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(160, 42);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(56, 23);
            this.button5.TabIndex = 4;
            this.button5.Text = "변경";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // Label_name
            // 
            this.Label_name.Location = new System.Drawing.Point(24, 43);
            this.Label_name.Name = "Label_name";
            this.Label_name.Size = new System.Drawing.Size(128, 21);
            this.Label_name.TabIndex = 5;
            this.Label_name.Text = "";
            // 
            // OFFICE
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(446, 284);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.Label_option);
            this.Controls.Add(this.Listview_list);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OFFICE";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "사업장구성관리";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OFFICE_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OFFICE_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Rebuilds the list from scratch with one item per office row, in row order, so item index
        /// i always refers to row i.
        /// </summary>
        private void fill_list()
        {
            Listview_list.Items.Clear();
            for (int aa = 0; aa < ds.Tables["office"].Rows.Count; aa++)
            {
                Listview_list.Items.Add(ds.Tables["office"].Rows[aa]["name"].ToString());
            }
        }

        /// <summary>
        /// Despite its name, this handles the ListView's selection change. MultiSelect is off, so
        /// only index 0 matters. Deselection leaves the index list empty, so the guard keeps the
        /// last selection's details on screen.
        /// </summary>
        private void Combobox_list_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (Listview_list.SelectedIndices.Count != 0)
                {
                    // office_Text holds the database path that is shown under the data location
                    // label.
                    Label_point.Text = ds.Tables["office"].Rows[Listview_list.SelectedIndices[0]]["office_Text"].ToString();
                    Label_name.Text = ds.Tables["office"].Rows[Listview_list.SelectedIndices[0]]["name"].ToString();
                }

            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        /// <summary>
        /// Copies each item's text back into its row by index, so renames made with button5 reach
        /// the name column before the save. This relies on the list and the rows having the same
        /// length and order.
        /// </summary>
        private void OFFICE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                for (int ii = 0; ii < Listview_list.Items.Count; ii++)
                {
                    ds.Tables["office"].Rows[ii]["name"] = Listview_list.Items[ii].Text;
                }

                // The file is written on every close, whether or not anything changed.
                ds.WriteXml(Application.StartupPath.ToString() + "\\probe.xml");
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        /// <summary>
        /// Deletes the selected office after confirmation, but refuses when that office is the one
        /// in use.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (Listview_list.SelectedItems.Count != 0)
                {
                    // The office in use is the one whose num equals the select value of basic row
                    // 0. Both sides are compared as strings, so "3" matches "3".
                    if (ds.Tables["office"].Rows[Listview_list.SelectedIndices[0]]["num"].ToString() == ds.Tables["basic"].Rows[0]["select"].ToString())
                    {
                        MessageBox.Show("현재 사용중인 사업장은 삭제하실수 없습니다.\n다른 사업장으로 변경하신뒤 삭제해주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (MessageBox.Show("'" + Listview_list.SelectedItems[0].Text + "'사업장을 삭제합니다\n정말 삭제하시겠습니까?", "사업장 삭제", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {                        
                        // The row is removed first. The next line still sees the same selected
                        // index because only the table has changed so far, which keeps rows and
                        // items aligned.
                        ds.Tables["office"].Rows.RemoveAt(Listview_list.SelectedIndices[0]);
                        Listview_list.Items.RemoveAt(Listview_list.SelectedIndices[0]);
                        change_list = true;

                        // A deletion is saved at once, while renames wait for the dialog to close.
                        ds.WriteXml(Application.StartupPath.ToString() + "\\probe.xml");
                    }


                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With nothing selected, SelectedIndices[0] throws and the catch logs it, so the dialog
        /// stays open. The same happens through Ctrl+R.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                ds.Tables["basic"].Rows[0]["select"] = ds.Tables["office"].Rows[Listview_list.SelectedIndices[0]]["num"];
                change_db = true;
                this.Close();
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }

        /// <summary>
        /// Runs the same action as the change button, but only when an item is selected.
        /// </summary>
        private void Listview_list_DoubleClick(object sender, System.EventArgs e)
        {
            if (Listview_list.SelectedItems.Count != 0)
            {
                button1_Click(sender, e);
            }
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            string s1 = "";
            string s2 = "";

                       
            // The result of check_ins on the main form picks the dialog. A value above 1 uses the
            // extended folder browser; otherwise a standard FolderBrowserDialog is created and
            // disposed after use.
            if (main.check_ins() > 1)
            {
                try
                {
                    if (m_ExtendedFolderBrowser.ShowDialog() == DialogResult.OK)
                    {
                        s1 = m_ExtendedFolderBrowser.SelectedPath;
                    }
                }
                catch (Exception eee)
                {
                    exception(eee.ToString());
                }                
            }
            else
            {
                System.Windows.Forms.FolderBrowserDialog fd1 = new System.Windows.Forms.FolderBrowserDialog();

                if (fd1.ShowDialog() == DialogResult.OK)
                    s1 = fd1.SelectedPath.ToString();

                fd1.Dispose();
            }

            // Opens office.mdb in the chosen folder through Jet OLE DB and reads company_name from
            // Admin to use as the new entry's name. If the dialog was cancelled, s1 stays empty
            // and the data source becomes "\office.mdb". Any failure shows the invalid-DB message
            // and adds nothing.
            try
            {
                SYSCHECK sc1 = new SYSCHECK();
                // This string is passed through zion_runner, and the result is used as the Jet
                // database password.
                string dataconn = "195 160 195 135 195 189 41 195 187 195 138 195 140 80 80 195 150 194 172 194 159 127 9 1 194 150 126 27";
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=" + sc1.zion_runner(dataconn) + ";Data Source=" + s1 + "\\office.mdb";
                using (System.Data.OleDb.OleDbConnection DBconn1 = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd1 = new OleDbCommand();

                    cmd1.Connection = DBconn1;

                    DBconn1.Open();
                    cmd1.CommandText = "select company_name from Admin";
                    // ExecuteScalar returns the first column of the first row. A null result makes
                    // ToString throw, which lands in the same catch.
                    s2 = cmd1.ExecuteScalar().ToString();
                }
            }
            catch
            {
                MessageBox.Show("선택된 DB가 올바르지 않습니다");
                return;
            }

            try
            {
                // Reloads probe.xml, so any name edits not yet written to the file are dropped
                // here. fill_list later replaces the list text as well.
                ds = new DataSet("probe");
                ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");

                string num = "-1";
                for (int ii = 0; ii < ds.Tables["office"].Rows.Count; ii++)
                {
                    if (Convert.ToInt32(ds.Tables["office"].Rows[ii]["num"].ToString()) > Convert.ToInt32(num))
                    {
                        num = ds.Tables["office"].Rows[ii]["num"].ToString();
                    }
                    num = (Convert.ToInt32(num) + 1).ToString();
                }

                DataRow dr;
                dr = ds.Tables["office"].NewRow();
                dr["num"] = num;
                dr["name"] = s2;
                // Stores the full database path, which the selection handler later shows for this
                // office.
                dr["office_Text"] = s1 + "\\office.mdb";

                ds.Tables["office"].Rows.Add(dr);

                // The file is saved and then read back, so ds matches the file exactly before the
                // list is rebuilt from it.
                ds.WriteXml(Application.StartupPath.ToString() + "\\probe.xml");

                ds = new DataSet("probe");
                ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");

                fill_list();

                change_list = true;

            }
            catch(Exception ee)
            {
                exception(ee.ToString());
            }
        }



        /// <summary>
        /// KeyPreview is on, so these keys reach the form from any child control. F1 opens
        /// probe.chm at a keyword, Ctrl+R acts as the change button and Ctrl+D as the delete
        /// button.
        /// </summary>
        private void OFFICE_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "이지판매란");
            }
            if (e.Control)
            {
                if (e.KeyCode == Keys.R)
                {
                    button1_Click(sender, e);
                }
                else if (e.KeyCode == Keys.D)
                {
                    button2_Click(sender, e);
                }

            }

        }

        private void Listview_list_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
        {
            // Label is null when the edit is cancelled or unchanged, and in that case nothing is
            // touched.
            if (e.Label == null)
                return;

            // The name box and the row take the new text at once. The ListView then applies it to
            // the item after this handler returns.
            Label_name.Text = e.Label;
            ds.Tables["office"].Rows[Listview_list.SelectedIndices[0]]["name"] = e.Label;

            change_list = true;
        }

        /// <summary>
        /// Renames only the list item. The name column follows when OFFICE_Closing copies item
        /// texts back.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            if (Listview_list.SelectedItems.Count != 0)
            {
                // SubItems[0] is the item's own text, which is what fill_list and OFFICE_Closing
                // read and write.
                Listview_list.SelectedItems[0].SubItems[0].Text = Label_name.Text;
                change_list = true;
            }
            else
            {
                MessageBox.Show("변경하고자 하는 사업장명을 선택해 주십시요.");
            }
        }
        /// <summary>
        /// Appends a timestamped entry to err.log next to the executable, creating the log table
        /// and its list column on first use. The whole file is read and rewritten on each call. Any
        /// failure while logging is ignored, so it cannot escape to the caller.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet dsx = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    dsx.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!dsx.Tables.Contains("log"))
                {
                    dsx.Tables.Add("log");
                }
                if (!dsx.Tables["log"].Columns.Contains("list"))
                {
                    dsx.Tables["log"].Columns.Add("list");
                }
                DataRow drx;
                drx = dsx.Tables["log"].NewRow();
                drx["list"] = DateTime.Now.ToString() + "\n" + ee;
                dsx.Tables["log"].Rows.Add(drx);

                dsx.WriteXml(Application.StartupPath + "\\err.log");

            }
            catch
            {

            }
        }
        


    }
}
