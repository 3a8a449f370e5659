/*
 * Edits the component list of one assembled product, identified by p_num, in a modal WinForms
 * dialog. The constructor builds the list view and the in-memory table dt and shows the product's
 * name and standard. The first Activated event copies the stored components into dt, and fill_item
 * redraws the list from dt after every change. Add, edit and delete work only on dt; nothing
 * reaches the database until save rewrites the whole component set. form_exit records whether the
 * closing prompt about unsaved input should appear.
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
	///  해상품관리
	/// </summary>
	public class INPUTPRODUCT_BOM : System.Windows.Forms.Form
	{
		#region ======================변수==========================
		DBCONN Dbconn;
		/// <summary>
		/// Holds the components being edited, in the column order pnum, pname, pstandard, punit,
		/// unit; fill_item reads columns 1 to 4 by position, so this order must not change.
		/// </summary>
		public DataTable dt;
		private int	p_num;
		private ADDPRODUCT_BOM addproduct;
		private System.Windows.Forms.LinkLabel Link_add;
		private System.Windows.Forms.LinkLabel Link_fix;
		private System.Windows.Forms.LinkLabel Link_del;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.Button Button_save;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label Label_pstandard;
		private System.Windows.Forms.Label Label_pname;
		private MyListView Listview;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.ContextMenu Menus;
		private System.Windows.Forms.MenuItem Menuitem_insert;
		private System.Windows.Forms.MenuItem Menuitem_fix;
		private System.Windows.Forms.MenuItem Menuitem_del;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Makes the Activated handler load rows from the database only once, since Activated fires
		/// each time the form regains focus.
		/// </summary>
		bool first=true;
		/// <summary>
		/// Set to false after a delete or double-click and to true just before saving; the Closing
		/// handler asks for confirmation only while it is false.
		/// </summary>
		public bool form_exit=true;
		/// <summary>
		/// Cleared while the edit dialog is open, so that a second edit request arriving meanwhile
		/// is ignored.
		/// </summary>
		bool block_double=true;

		#endregion
		#region ======================폼로딩==========================
		public INPUTPRODUCT_BOM(DBCONN Dbconn,int p_num)
		{
			this.Dbconn=Dbconn;
			this.p_num=p_num;

			InitializeComponent();
			style(this);

			
			
			// The list view is created here rather than in InitializeComponent and shares the
			// context menu, so right-click items reach the same add, edit and delete handlers.
			Listview=new MyListView();
			Listview.FullRowSelect=true;
            Listview.GridLines=true;
			Listview.Location=new System.Drawing.Point(8, 20);
            Listview.MultiSelect=false;
			Listview.Name="Listview";
			Listview.Size=new System.Drawing.Size(544, 120);
            Listview.SmallImageList=this.i2;
			Listview.TabIndex=5;
			Listview.View=System.Windows.Forms.View.Details;
			Listview.ContextMenu=Menus;
			this.groupBox6.Controls.Add(this.Listview);

			Listview.DoubleClick+=new EventHandler(Listview_DoubleClick);
			// The handler named Listview_KeyUp is attached to KeyDown, so Delete, Enter and Insert
			// act when the key is pressed.
			Listview.KeyDown +=new KeyEventHandler(Listview_KeyUp);
			Listview.Columns.Add("번호",50,HorizontalAlignment.Center);
			Listview.Columns.Add("상품명",250,HorizontalAlignment.Center);
			Listview.Columns.Add("규격",100,HorizontalAlignment.Left);
			Listview.Columns.Add("단위",50,HorizontalAlignment.Center);
			Listview.Columns.Add("수량",50,HorizontalAlignment.Center);
		
			dt=new DataTable("product");
			dt.Columns.Add("pnum");
			dt.Columns.Add("pname");
			dt.Columns.Add("pstandard");
			dt.Columns.Add("punit");
			dt.Columns.Add("unit");

			// Fills only the header labels; component rows are loaded later, on first activation.
			Load_product();
		}
		/// <summary>
		///  프로덕트 로딩
		/// </summary>
		void Load_product()
		{
			try
			{
				// The returned array holds the product name at index 0 and the standard at index
				// 1; any failure is written to the error log instead of being shown.
				string [] result=Dbconn.Db_load_bom(p_num.ToString());
				Label_pname.Text=result[0];
				Label_pstandard.Text=result[1];
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		/// <summary>
		///  버튼 시스템 스타일 처리
		/// </summary>
		/// <param name="parent"></param>
		void style(Control parent)
		{
			try
			{
				// Recurses into every nested control; LinkLabel derives from Label, so the link
				// labels also get the system flat style.
				foreach (Control c in parent.Controls)
				{
					Button tmpButton = c as Button;
					System.Windows.Forms.Label tmpLabel=c as System.Windows.Forms.Label;
					if (tmpButton!=null)
					{
						tmpButton.FlatStyle=FlatStyle.System;
					}

					else if(tmpLabel!=null)
					{
						tmpLabel.FlatStyle=FlatStyle.System;
					}

					style(c);
				}   
			}
			catch(Exception ee)
			{this.exception(ee.ToString());}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(INPUTPRODUCT_BOM));
            this.Link_add = new System.Windows.Forms.LinkLabel();
            this.Link_fix = new System.Windows.Forms.LinkLabel();
            this.Link_del = new System.Windows.Forms.LinkLabel();
            this.Button_cancel = new System.Windows.Forms.Button();
            this.Button_save = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Label_pstandard = new System.Windows.Forms.Label();
            this.Label_pname = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.i2 = new System.Windows.Forms.ImageList(this.components);
            this.Menus = new System.Windows.Forms.ContextMenu();
            this.Menuitem_insert = new System.Windows.Forms.MenuItem();
            this.Menuitem_fix = new System.Windows.Forms.MenuItem();
            this.Menuitem_del = new System.Windows.Forms.MenuItem();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Link_add
            // 
            this.Link_add.ActiveLinkColor = System.Drawing.Color.Black;
            this.Link_add.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.Link_add.LinkColor = System.Drawing.Color.Black;
            this.Link_add.Location = new System.Drawing.Point(464, 72);
            this.Link_add.Name = "Link_add";
            this.Link_add.Size = new System.Drawing.Size(32, 12);
            this.Link_add.TabIndex = 150;
            this.Link_add.TabStop = true;
            this.Link_add.Text = "추가";
            this.Link_add.VisitedLinkColor = System.Drawing.Color.Black;
            this.Link_add.Click += new System.EventHandler(this.Link_add_Click);
            // 
            // Link_fix
            // 
            this.Link_fix.ActiveLinkColor = System.Drawing.Color.Black;
            this.Link_fix.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.Link_fix.LinkColor = System.Drawing.Color.Black;
            this.Link_fix.Location = new System.Drawing.Point(496, 72);
            this.Link_fix.Name = "Link_fix";
            this.Link_fix.Size = new System.Drawing.Size(32, 12);
            this.Link_fix.TabIndex = 151;
            this.Link_fix.TabStop = true;
            this.Link_fix.Text = "수정";
            this.Link_fix.VisitedLinkColor = System.Drawing.Color.Black;
            this.Link_fix.Click += new System.EventHandler(this.Link_fix_Click);
            // 
            // Link_del
            // 
            this.Link_del.ActiveLinkColor = System.Drawing.Color.Black;
            this.Link_del.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.Link_del.LinkColor = System.Drawing.Color.Black;
            this.Link_del.Location = new System.Drawing.Point(528, 72);
            this.Link_del.Name = "Link_del";
            this.Link_del.Size = new System.Drawing.Size(32, 12);
            this.Link_del.TabIndex = 152;
            this.Link_del.TabStop = true;
            this.Link_del.Text = "삭제";
            this.Link_del.VisitedLinkColor = System.Drawing.Color.Black;
            this.Link_del.Click += new System.EventHandler(this.Link_del_Click);
            // 
            // Button_cancel
            // 
            this.Button_cancel.Location = new System.Drawing.Point(456, 224);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new System.Drawing.Size(108, 23);
            this.Button_cancel.TabIndex = 154;
            this.Button_cancel.Text = "취 소";
            this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
            // 
            // Button_save
            // 
            this.Button_save.Location = new System.Drawing.Point(336, 224);
            this.Button_save.Name = "Button_save";
            this.Button_save.Size = new System.Drawing.Size(108, 23);
            this.Button_save.TabIndex = 153;
            this.Button_save.Text = "저 장";
            this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.groupBox6.Location = new System.Drawing.Point(8, 72);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(560, 148);
            this.groupBox6.TabIndex = 149;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "구성품목정보(&G)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label_pstandard);
            this.groupBox1.Controls.Add(this.Label_pname);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(560, 56);
            this.groupBox1.TabIndex = 155;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "조립상품정보";
            // 
            // Label_pstandard
            // 
            this.Label_pstandard.ForeColor = System.Drawing.Color.Black;
            this.Label_pstandard.Location = new System.Drawing.Point(384, 28);
            this.Label_pstandard.Name = "Label_pstandard";
            this.Label_pstandard.Size = new System.Drawing.Size(164, 16);
            this.Label_pstandard.TabIndex = 4;
            // 
            // Label_pname
            // 
            this.Label_pname.ForeColor = System.Drawing.Color.Black;
            this.Label_pname.Location = new System.Drawing.Point(60, 28);
            this.Label_pname.Name = "Label_pname";
            this.Label_pname.Size = new System.Drawing.Size(272, 16);
            this.Label_pname.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(348, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "규격:";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "제품명:";
            // 
            // i2
            // 
            this.i2.ImageSize = new System.Drawing.Size(1, 16);
            this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
            this.i2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Menus
            // 
            this.Menus.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                  this.Menuitem_insert,
                                                                                  this.Menuitem_fix,
                                                                                  this.Menuitem_del});
            // 
            // Menuitem_insert
            // 
            this.Menuitem_insert.Index = 0;
            this.Menuitem_insert.Text = "추가";
            this.Menuitem_insert.Click += new System.EventHandler(this.Link_add_Click);
            // 
            // Menuitem_fix
            // 
            this.Menuitem_fix.Index = 1;
            this.Menuitem_fix.Text = "수정";
            this.Menuitem_fix.Click += new System.EventHandler(this.Link_fix_Click);
            // 
            // Menuitem_del
            // 
            this.Menuitem_del.Index = 2;
            this.Menuitem_del.Text = "삭제";
            this.Menuitem_del.Click += new System.EventHandler(this.Link_del_Click);
            // 
            // INPUTPRODUCT_BOM
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(576, 256);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Link_add);
            this.Controls.Add(this.Link_fix);
            this.Controls.Add(this.Link_del);
            this.Controls.Add(this.Button_cancel);
            this.Controls.Add(this.Button_save);
            this.Controls.Add(this.groupBox6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTPRODUCT_BOM";
            this.ShowInTaskbar = false;
            this.Text = "조립상품 정보";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTPRODUCT_BOM_Closing);
            this.KeyPreview = true;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTPRODUCT_BOM_KeyUp);
            this.Activated += new System.EventHandler(this.INPUTPRODUCT_BOM_Activated);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region ======================버튼 및 폼 이벤트======================
		/// <summary>
		///  조립 상품정보 입력
		/// </summary>
		private void Link_add_Click(object sender, System.EventArgs e)
		{
			// Passes -1 where an edit passes the selected row index, which marks a new entry; the
			// list is redrawn after the modal dialog closes.
			addproduct=new ADDPRODUCT_BOM(Dbconn,-1,1,Dbconn.lang);
			
			addproduct.ShowDialog(this);
			this.fill_item();
			addproduct.Dispose();
		}
		/// <summary>
		///  조립 상품정보 수정
		/// </summary>
		private void Link_fix_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(block_double)
				{
					block_double=false;

					if(Listview.SelectedItems.Count!=0)
					{
						addproduct=new ADDPRODUCT_BOM(Dbconn,Listview.SelectedItems[0].Index,1,Dbconn.lang);
						
						addproduct.ShowDialog(this);
						this.fill_item();
						addproduct.Dispose();
					}
					else
					{
						// With no row selected, editing falls back to adding a new entry.
						this.Link_add_Click(sender,e);
					}
					block_double=true;
				}
			}
			catch(Exception ee)
			{this.exception(ee.ToString());}
		}
		/// <summary>
		///  조립 상품정보 삭게
		/// </summary>
		private void Link_del_Click(object sender, System.EventArgs e)
		{
			if(Listview.SelectedItems.Count!=0 &&
				MessageBox.Show("삭제 하시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes )
			{
				// The selected list index equals the dt row index because fill_item adds rows in
				// table order.
				dt.Rows.RemoveAt(Listview.SelectedItems[0].Index);
				this.fill_item();
				form_exit=false;
			}
		}
		/// <summary>
		///  아이템 뿌려주기
		/// </summary>
		public void fill_item()
		{
			Listview.Items.Clear();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// The number column shows the 1-based position, so the third row shows "3"
				// regardless of its pnum.
				ListViewItem item=new ListViewItem((i+1).ToString());
				item.SubItems.Add(dt.Rows[i][1].ToString());
				item.SubItems.Add(dt.Rows[i][2].ToString());
				item.SubItems.Add(dt.Rows[i][3].ToString());
				item.SubItems.Add(dt.Rows[i][4].ToString());
				Listview.Items.Add(item);
			}
		}
		/// <summary>
		///  리스트뷰 더블 클릭시
		/// </summary>
		private void Listview_DoubleClick(object sender, System.EventArgs e)
		{
			// Marks the form as changed even if the opened dialog is cancelled.
			form_exit=false;
			if(Listview.SelectedItems.Count!=0)
				this.Link_fix_Click(sender,e);
			else
				this.Link_add_Click(sender,e);
		}
		/// <summary>
		///  목록화면 항목입력 버튼 클리
		/// </summary>
		private void Button_save_Click(object sender, System.EventArgs e)
		{
			// Set before Close so the Closing handler does not ask about unsaved input.
			this.form_exit=true;
			// Saving replaces the stored set: delete everything for p_num, record 1 if any rows
			// remain or 0 if none, then insert pnum and unit for each row. With two rows this
			// means one delete, Db_bom_products(p_num,1) and two inserts.
			Dbconn.Db_bom_delete(p_num);
			if(dt.Rows.Count!=0)
			{
				Dbconn.Db_bom_products(p_num,1);
			}
			else
			{
				Dbconn.Db_bom_products(p_num,0);
			}

			foreach(DataRow dr in dt.Rows)
			{
				Dbconn.Db_bom_input(p_num,dr["pnum"].ToString(),dr["unit"].ToString());
			}
			this.Close();
		}
		/// <summary>
		///  취소버튼 클릭
		/// </summary>
		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		///  form Activated
		/// </summary>
		private void INPUTPRODUCT_BOM_Activated(object sender, System.EventArgs e)
		{
			if(first)
			{
				first=false;
				DataTable dtt=new DataTable("Bom");
				// The new table is replaced by the returned one; fields are copied by name into dt
				// so later edits leave the loaded table untouched.
				dtt=Dbconn.Db_load_source_product(p_num);

				foreach(DataRow dr in dtt.Rows)
				{
					DataRow row=dt.NewRow();
					row["pnum"]=dr["pnum"];
					row["pname"]=dr["pname"];
					row["pstandard"]=dr["pstandard"];
					row["punit"]=dr["punit"];
					row["unit"]=dr["unit"];
					dt.Rows.Add(row);
				}
				
				this.fill_item();
			}
		}
		/// <summary>
		///  form key event
		/// </summary>
		private void INPUTPRODUCT_BOM_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
				this.Close();

			// KeyPreview is on, so Ctrl+M (add) and Ctrl+S (save) work from any focused control.
			if(e.Control==true)
			{
				if(e.KeyCode==Keys.M)
				{
					this.Link_add_Click(sender,e);
				}
				if(e.KeyCode==Keys.S)
				{
					this.Button_save_Click(sender,e);
				}
			}
		}
		/// <summary>
		///  form closeling
		/// </summary>
		private void INPUTPRODUCT_BOM_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt appears only when Dbconn.message is false and there are unsaved changes;
			// answering anything but Yes cancels the close.
			if(Dbconn.message==false && form_exit==false)
			{
				if(MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?","정보",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)!=DialogResult.Yes)
				{
					e.Cancel=true;
				}
			}
		}
		/// <summary>
		///  리스트뷰 키업
		/// </summary>
		private void Listview_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Delete)
				this.Link_del_Click(sender,e);
			else if(e.KeyCode ==Keys.Enter)
				this.Link_fix_Click(sender,e);
			else if(e.KeyCode ==Keys.Insert)
				this.Link_add_Click(sender,e);
		}
		#endregion
		/// <summary>
		///  오류 로그 파일 생성
		/// </summary>
		/// <param name="ee">오류 내용</param>
		private void exception(string ee)
		{
			try
			{
				// Keeps err.log as an XML DataSet: it reads the existing file, adds the "log"
				// table and "list" column if absent, appends a time-stamped entry and rewrites the
				// whole file. Any error here is swallowed.
				DataSet log=new DataSet();
				if(new FileInfo(Application.StartupPath+"\\err.log").Exists)
				{
					log.ReadXml(Application.StartupPath+"\\err.log");
				}
				if(!log.Tables.Contains("log"))
				{
					log.Tables.Add("log");
				}

				if(!log.Tables["log"].Columns.Contains("list"))
				{
					log.Tables["log"].Columns.Add("list");
				}
				DataRow row=log.Tables["log"].NewRow();
				row["list"]=DateTime.Now.ToString() + "\n" + ee;
				log.Tables["log"].Rows.Add(row);
							
				log.WriteXml(Application.StartupPath+"\\err.log");
			}catch{}
		}
	}
}
