/*
 * A dialog that creates a new business site by copying the current Access database into a chosen
 * folder, registering it in probe.xml and then emptying the tables the user did not choose to
 * carry over. The constructor fills list with every table name, and each checked item removes its
 * tables from that list through check_move. data_move then asks Dbconn_new to clear all tables
 * still listed. The form_exit flag links the key handlers, data_move and the Closing handler, so
 * the unsaved-input prompt appears only after the user has typed something.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
namespace selvalin
{
	public class MOVEOFFICE : Form
	{
		private Label label1;
		private Label label3;		
		private GroupBox groupBox1;
		/// <summary>
		/// Starts true and is set false by key presses and the folder search; while false and
		/// Dbconn.message is false, closing asks for confirmation, and data_move sets it back to
		/// true just before closing itself.
		/// </summary>
		private bool form_exit=true;
		private Button Button_clear;
		private Button Button_insert;
		private Button Button_search;
		private TextBox Textbox_mdbpoint;
		private TextBox Textbox_onames;		
		public string serial;
		private string type;
		private string id;
		/// <summary>
		/// Names of tables that will be cleared in the new database; check_move takes names out of
		/// it, and those removals last for the life of the form.
		/// </summary>
		private ArrayList list = new ArrayList();
		private string group;
		/// <summary>
		/// Full path of the new database file, set by data_move as folder, site name and
		/// office.mdb; check_file reads it, so data_move must set it first.
		/// </summary>
		private string mdbpoint;
		private MAIN Main;
		private DBCONN Dbconn;
		private DBCONN Dbconn_new;
		private ListBox Listbox_result;
		private CheckedListBox Checklist_move;
		private Label Label_option;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private Button button1;
		private System.ComponentModel.Container components = null;
		DataSet ds;
		#region DriveInfo(CD추출시 선택한 경로반환)
    [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
    public static extern long GetDriveType(string driveLetter);


    /// <summary>
    /// Local application data folder plus the CD Burning subfolder, built in the constructor;
    /// IsCDDrive treats paths under it as CD paths.
    /// </summary>
    string m_CdromChildPath = null;
    private enum VolumeTypes
    {
        Unknown = 0,
        Invalid = 1,
        Removable = 2,
        Fixed = 3,
        Remote = 4,
        CDROM = 5,
        RAMDisk = 6,
    }

    /// <summary>
    /// Reports a CD drive when the drive type of the first two characters, such as "c:", is CDROM,
    /// or when the path lies under m_CdromChildPath; null or blank paths give false.
    /// </summary>
    private bool IsCDDrive(string selectedPath)
    {
        if (selectedPath != null && selectedPath.Trim().Length > 0)
        {
            VolumeTypes VolumeType = (VolumeTypes)GetDriveType(
                 selectedPath.ToLower().Substring(0, 2));

            return
                 VolumeType == VolumeTypes.CDROM || selectedPath.StartsWith(this.m_CdromChildPath)
           ;
        }
        return false;
    }
        #endregion

		public MOVEOFFICE(string type, MAIN mainform, string id, DBCONN Dbconn)
		{			
			
			InitializeComponent();
			try
			{
				this.Textbox_onames.Focus();				
				style(this);		
				Main=mainform;				
				group="사업장관리";
				this.type=type;
				this.id=id;						
				this.Dbconn=Dbconn;
				
				list.Add("Appear");
				list.Add("Bank");
				list.Add("BuySell");
				list.Add("BuySell_products");
				list.Add("Last_price");
				list.Add("Call");
				list.Add("Card");
				list.Add("Cart");
				list.Add("Cash");
				list.Add("Item");
				list.Add("Margin");
				list.Add("Office");
				list.Add("Office_deliver");
				list.Add("Orders");
				list.Add("Orders_products");
				list.Add("Part");
				list.Add("Products");
				list.Add("Category");
				list.Add("Supply");
				list.Add("Tcategory");
				list.Add("Users");
				list.Add("inout");
				list.Add("BuySell_tran");
				list.Add("New_tax");
				list.Add("Appear_ord");
				list.Add("Tran");
				list.Add("Tran_office");
				list.Add("Tran_products");

				Textbox_onames.Focus();

				// Built before the folder browser is created; IsCDDrive relies on this value being
				// set.
				m_CdromChildPath =
                  Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                          + @"\Microsoft\CD Burning\";
            m_ExtendedFolderBrowser = new ExtendedFolderBrowser();
            m_ExtendedFolderBrowser.Description = "자료가 있는 컴퓨터의 위치를 선택해 주십시요.";
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Dbconn.can_open returning true means access is denied here, so true from it produces the
		/// message and a false result; an exception also gives false.
		/// </summary>
		public bool can_open()
		{
			try
			{
				if(Dbconn.can_open(id,group,type))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
				return false;
			}
			return true;
		}
	

		/// <summary>
		/// Walks the control tree recursively: buttons and labels get the system flat style, and
		/// every control except group boxes is set to black text, so group boxes keep the blue
		/// captions set in InitializeComponent.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control control_instance in parent.Controls)
				{
					Button btn = control_instance as Button;
					GroupBox gbx = control_instance as GroupBox;
					Label lab = control_instance as Label;

					if(btn!=null)
					{	btn.FlatStyle = FlatStyle.System;	}
					else if(lab!=null)
					{	lab.FlatStyle = FlatStyle.System;	}

					if(gbx==null)
						control_instance.ForeColor=Color.Black;

					style(control_instance);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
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
		private void InitializeComponent()
		{
			this.Listbox_result = new System.Windows.Forms.ListBox();
			this.Button_clear = new System.Windows.Forms.Button();
			this.Button_insert = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Button_search = new System.Windows.Forms.Button();
			this.Textbox_mdbpoint = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.Textbox_onames = new System.Windows.Forms.TextBox();
			this.Checklist_move = new System.Windows.Forms.CheckedListBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// Listbox_result
			// 
			this.Listbox_result.ItemHeight = 12;
			this.Listbox_result.Location = new System.Drawing.Point(16, 20);
			this.Listbox_result.Name = "Listbox_result";
			this.Listbox_result.Size = new System.Drawing.Size(380, 100);
			this.Listbox_result.TabIndex = 4;
			this.Listbox_result.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listbox_result_KeyPress);
			// 
			// Button_clear
			// 
			this.Button_clear.Location = new System.Drawing.Point(344, 376);
			this.Button_clear.Name = "Button_clear";
			this.Button_clear.TabIndex = 7;
			this.Button_clear.Text = "초기화";
			this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
			// 
			// Button_insert
			// 
			this.Button_insert.Location = new System.Drawing.Point(184, 376);
			this.Button_insert.Name = "Button_insert";
			this.Button_insert.TabIndex = 5;
			this.Button_insert.Text = "생성";
			this.Button_insert.Click += new System.EventHandler(this.Button_insert_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Button_search);
			this.groupBox1.Controls.Add(this.Textbox_mdbpoint);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Textbox_onames);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 80);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "사업장정보";
			// 
			// Button_search
			// 
			this.Button_search.Location = new System.Drawing.Point(340, 48);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(60, 23);
			this.Button_search.TabIndex = 2;
			this.Button_search.Text = "검색(&F)";
			this.Button_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Button_search_KeyPress);
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Textbox_mdbpoint
			// 
			this.Textbox_mdbpoint.BackColor = System.Drawing.Color.White;
			this.Textbox_mdbpoint.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_mdbpoint.Location = new System.Drawing.Point(84, 48);
			this.Textbox_mdbpoint.MaxLength = 80;
			this.Textbox_mdbpoint.Name = "Textbox_mdbpoint";
			this.Textbox_mdbpoint.ReadOnly = true;
			this.Textbox_mdbpoint.Size = new System.Drawing.Size(252, 21);
			this.Textbox_mdbpoint.TabIndex = 1;
			this.Textbox_mdbpoint.Text = "";
			this.Textbox_mdbpoint.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_mdbpoint_KeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(76, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "데이터 경로:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "사업장명:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_onames
			// 
			this.Textbox_onames.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_onames.Location = new System.Drawing.Point(84, 20);
			this.Textbox_onames.MaxLength = 30;
			this.Textbox_onames.Name = "Textbox_onames";
			this.Textbox_onames.Size = new System.Drawing.Size(316, 21);
			this.Textbox_onames.TabIndex = 0;
			this.Textbox_onames.Text = "";
			this.Textbox_onames.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_onames_KeyPress);
			// 
			// Checklist_move
			// 
			this.Checklist_move.Items.AddRange(new object[] {
																"거래처",
																"상품정보",
																"사원정보",
																"계좌정보",
																"신용카드정보"
															});
			this.Checklist_move.Location = new System.Drawing.Point(16, 20);
			this.Checklist_move.Name = "Checklist_move";
			this.Checklist_move.Size = new System.Drawing.Size(384, 84);
			this.Checklist_move.TabIndex = 3;
			this.Checklist_move.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Checklist_move_KeyPress);
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(8, 136);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(260, 16);
			this.Label_option.TabIndex = 6;
			this.Label_option.Text = "새로운 사업장을 등록합니다.";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Checklist_move);
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox2.Location = new System.Drawing.Point(8, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(416, 116);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "기초자료 이동";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.Listbox_result);
			this.groupBox3.Controls.Add(this.Label_option);
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox3.Location = new System.Drawing.Point(8, 216);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(416, 156);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "진행상황";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(264, 376);
			this.button1.Name = "button1";
			this.button1.TabIndex = 6;
			this.button1.Text = "취소";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// MOVEOFFICE
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(430, 404);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.Button_clear);
			this.Controls.Add(this.Button_insert);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MOVEOFFICE";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "사업장관리";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MOVEOFFICE_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MOVEOFFICE_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}		
		
    ExtendedFolderBrowser m_ExtendedFolderBrowser = null;
		private void Button_search_Click(object sender, EventArgs e)
		{
			// When Dbconn.ins is above 1 the extended folder browser is used and form_exit is left
			// unchanged; otherwise a standard folder dialog is shown.
			if(Dbconn.ins>1)
			{
				 try
                {
                    if (m_ExtendedFolderBrowser.ShowDialog() ==
                         DialogResult.OK)
                    {
                       this.Textbox_mdbpoint.Text
                            = m_ExtendedFolderBrowser.SelectedPath;
                    }
					Checklist_move.Focus();
                }
                catch (Exception ee)
                {
				       exception(ee.ToString());
                }
			}
			else
			{			
				form_exit=false;
				FolderBrowserDialog fol = new FolderBrowserDialog();
				// Cuts the last ten characters from the current database path; for a path ending
				// in office.mdb, which has ten characters, this leaves its folder with the
				// trailing separator as the starting folder.
				if(Dbconn.mdbpoint.Length>10)
					fol.SelectedPath=Dbconn.mdbpoint.Substring(0,Dbconn.mdbpoint.Length-10);
				if(fol.ShowDialog()==DialogResult.OK)
				{
					Textbox_mdbpoint.Text=fol.SelectedPath.ToString();
					Checklist_move.Focus();
				}
				fol.Dispose();
			}
		}
		/// <summary>
		/// Compares the entered name exactly, case and spaces included, against each entry of
		/// Dbconn.names; a match shows a message and gives false, and an exception is logged but
		/// still gives true.
		/// </summary>
		private bool check_oname()
		{
			try
			{		
				for(int i=0;i<Dbconn.names.Count;i++)
				{
					if(Textbox_onames.Text==Dbconn.names[i].ToString())
					{
						MessageBox.Show("이미 존재하는 사업장 명 입니다.");
						return false;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			return true;
		}
		/// <summary>
		/// Creates the site folder if it does not exist, then copies the current database to
		/// mdbpoint; an existing file is overwritten only after the user answers Yes, and No or any
		/// exception gives false.
		/// </summary>
		private bool check_file()
		{
			try
			{	
				Listbox_result.Items.Add("폴더를 생성합니다..");
				this.Listbox_result.Refresh();
				DirectoryInfo dir = new DirectoryInfo(Textbox_mdbpoint.Text+"\\"+Textbox_onames.Text);
				if(!dir.Exists)			
					dir.Create();
				
				Listbox_result.Items.Add("데이터베이스를 생성합니다..");
				this.Listbox_result.Refresh();
				FileInfo finfo = new FileInfo(mdbpoint);
				if(!finfo.Exists)
				{					
					File.Copy(Dbconn.mdbpoint,mdbpoint,true);				
				}
				else
				{
					if(MessageBox.Show("이미 같은 이름의 파일이 존재 합니다. \n기존 파일을 바꾸시겠습니까?","경고",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						File.Copy(Dbconn.mdbpoint,mdbpoint,true);		
					}
					else
					{
						return false;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
				return false;
			}
			return true;		
		}
		private void Button_clear_Click(object sender, EventArgs e)
		{
			try
			{
				Textbox_mdbpoint.Text="";
				Textbox_onames.Text="";
				this.Listbox_result.Items.Clear();
				for(int i=0;i<Checklist_move.Items.Count;i++)
				{
					Checklist_move.SetItemChecked(i,false);
				}
				Listbox_result.Items.Clear();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}

		}
		private void Button_insert_Click(object sender, EventArgs e)
		{	
			try
			{
				// Both the folder and the name must be non-blank after trimming before data_move
				// runs.
				if(Textbox_mdbpoint.Text.Trim()!="" && Textbox_onames.Text.Trim()!="")
				{
					data_move();
				}
				else
				{
					MessageBox.Show("값이 다 입력되지 않았습니다.");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		private void data_move()
		{			
			try
			{
				mdbpoint=Textbox_mdbpoint.Text+"\\"+Textbox_onames.Text+"\\office.mdb";
			
				// The && order means check_file, and so folder creation and the database copy,
				// runs only when the name is not already taken.
				if(check_oname() && check_file())
				{
					Listbox_result.Items.Add("새로운 사업장을 생성합니다.");
					this.Listbox_result.Refresh();

					string num="-1";
					for(int i=0;i<Dbconn.nums.Count;i++)
					{							
						if(Convert.ToInt32(Dbconn.nums[i].ToString())>Convert.ToInt32(num))
						{				
							num=Dbconn.nums[i].ToString();
						}
						num=(Convert.ToInt32(num)+1).ToString();
					}
					// probe.xml is rewritten so that basic.select points to the new number and a
					// new office row is added, and only after this is Dbconn_new constructed.
					ds=new DataSet("probe");
					ds.ReadXml(Application.StartupPath.ToString()+"\\probe.xml");
					ds.Tables["basic"].Rows[0]["select"]=num;
					DataRow dr=ds.Tables["office"].NewRow();
					dr["num"]=num;
					dr["name"]=Textbox_onames.Text;
					dr["office_Text"]=mdbpoint;
					ds.Tables["office"].Rows.Add(dr);
					ds.WriteXml(Application.StartupPath.ToString()+"\\probe.xml");		
					Dbconn_new=new DBCONN(false);
					//데이터를 이동한다.
					for(int i=0;i<Checklist_move.CheckedItems.Count;i++)
					{
						Listbox_result.Items.Add("데이터 이동중...("+Checklist_move.CheckedItems[i].ToString()+")");
						this.Listbox_result.Refresh();
						check_move(Checklist_move.CheckedItems[i].ToString());
					}
					//입출금항목을 제외시키고 다른 자료를 필수적으로 두고 간다.
					check_move("입출금항목정보");
					Application.DoEvents();
				
					// Each table still in list is passed to remove_table in turn, then the three
					// list-based clearing calls run, and the new site's name is recorded last.
					for(int i=0;i<list.Count;i++)
					{
						Dbconn_new.remove_table(list[i].ToString(),id);
					}
				
					Dbconn_new.AI_clear(list);
					Dbconn_new.Al_clear2(list);
					Dbconn_new.remake_cash();
				
					Dbconn_new.input_offices(Textbox_onames.Text);
					form_exit=true;
					// Answering No restores basic.select to the current Dbconn.num so the program
					// stays on the present site; Yes returns DialogResult.Yes to the caller
					// instead.
					if(DialogResult.Yes!=MessageBox.Show("새로운 사업장이 생성되었습니다.\n새로운 사업장으로 바로 연결 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Information))
					{	//아니오
						ds.Clear();
						ds.ReadXml(Application.StartupPath.ToString()+"\\probe.xml");
						ds.Tables["basic"].Rows[0]["select"]=Dbconn.num;
						ds.WriteXml(Application.StartupPath.ToString()+"\\probe.xml");
					}
					else
					{	//예
						this.DialogResult=DialogResult.Yes;
					}	
					this.Close();
				}
				else
				{
					MessageBox.Show("새로운 사업장을 구성하지 못했습니다");
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
				// After a failure the selection in probe.xml is reset to the current site, but the
				// office row and any copied files are left in place.
				try
				{
					DataSet probe=new DataSet("probe");
					probe.ReadXml(Application.StartupPath.ToString()+"\\probe.xml");
					probe.Tables["basic"].Rows[0]["select"]=Dbconn.num;
					probe.WriteXml(Application.StartupPath.ToString()+"\\probe.xml");
				}
				catch(Exception ex)
				{
					exception(ex.ToString());
				}
				MessageBox.Show("새로운 사업장을 구성하지 못했습니다");
			}
		}
		/// <summary>
		/// Maps each checklist label, plus the one fixed item name, to the tables it keeps,
		/// removing them from list; any other text changes nothing.
		/// </summary>
		private void check_move(string table)
		{
			try
			{

				switch(table)
				{
					case "거래처":
						list.Remove("Office");
						break;
					case "상품정보":
						list.Remove("Products");
						list.Remove("Category");
						break;
					case "사원정보":
						list.Remove("Users");
						list.Remove("Part");
						break;
					case "계좌정보":
						list.Remove("Bank");
						break;
					case "신용카드정보":
						list.Remove("Card");
						break;
					case "입출금항목정보":						
						list.Remove("Item");
						break;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		private void Textbox_onames_KeyPress(object sender, KeyPressEventArgs e)
		{
			form_exit=false;
			if(e.KeyChar=='\r')
			{
				Textbox_mdbpoint.Focus();
			}
		}

		private void Checklist_move_KeyPress(object sender, KeyPressEventArgs e)
		{
			form_exit=false;
			if(e.KeyChar=='\r')
			{
				Listbox_result.Focus();				
			}
		}

		/// <summary>
		/// Escape closes and F1 opens the help file at a keyword; with Ctrl held, F, N and E run
		/// search, create and clear as if their buttons were clicked.
		/// </summary>
		private void MOVEOFFICE_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
			{
				this.Close();			
			}
			else if(e.KeyCode==Keys.F1)
			{			
				Help.ShowHelp(this,Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"이지판매란");
			}
			if(e.Control)
			{
				if(e.KeyCode==Keys.F)
				{
					Button_search_Click(sender, e);
					return;
				}
				else if(e.KeyCode==Keys.N)
				{
					Button_insert_Click(sender, e);
					return;
				}
				else if(e.KeyCode==Keys.E)
				{
					Button_clear_Click(sender, e);
					return;
				}
				else if(e.KeyCode==Keys.Escape)
				{

					this.Close();			
				}
			}
		}

		/// <summary>
		/// Cancels the close when the user does not answer Yes to the unsaved-input warning.
		/// </summary>
		private void MOVEOFFICE_Closing(object sender, CancelEventArgs e)
		{
			if(!Dbconn.message && !form_exit)
			{
				if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)!=DialogResult.Yes)
					e.Cancel=true;
			}
		}
		private void Button_search_KeyPress(object sender, KeyPressEventArgs e)
		{
			form_exit=false;
			Checklist_move.Focus();
		}
		private void button1_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		private void Textbox_mdbpoint_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Checklist_move.Focus();				
			}
		}
		
		private void Listbox_result_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{
				Button_insert.Focus();				
			}
		}		
		/// <summary>
		/// Appends a timestamped entry to err.log, kept as a DataSet XML file with a log table and
		/// a list column, adding the table or column when missing; every error inside is swallowed,
		/// so logging never throws back to the caller.
		/// </summary>
		private void exception(string ee)
		{
			try
			{		
				DataSet ds=new DataSet();
				FileInfo finfo=new FileInfo(Application.StartupPath+"\\err.log");
				if(finfo.Exists) ds.ReadXml(Application.StartupPath+"\\err.log");
				if(!ds.Tables.Contains("log"))
					ds.Tables.Add("log");
				if(ds.Tables["log"].Columns.Contains("list")==false)//컬럼이 없으면
				{
					ds.Tables["log"].Columns.Add("list");              //데이터 퀄럼을 추가
				}
				DataRow dr=ds.Tables["log"].NewRow();
				dr["list"]=DateTime.Now.ToString()+"\n"+ee;
				ds.Tables["log"].Rows.Add(dr);
				ds.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch{}
		}		
	}
}
