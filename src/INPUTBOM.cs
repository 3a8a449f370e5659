/*
 * Two list-view comparers order rows by one column, one ascending and one descending. Both parse
 * the cell as an integer after removing commas, switch permanently to text comparison once a parse
 * fails, and keep rows with background (247,247,247) after all other rows. INPUTBOM is a dialog
 * for entering or editing an assembly slip made of a date, a memo and the product table dt. Rows
 * are added or edited in ADDPRODUCT_BOM, which shares Dbconn; fill_item then redraws the list from
 * dt. Saving writes the header and then the rows through Dbconn. form_exit tracks unsaved changes
 * for the close prompt.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using System.IO;      

namespace selvalin
{
	public class ListViewItemComparerASC : IComparer 
	{
		private int col;
		/// <summary>
		/// Sticky per instance: after one failed integer parse, every later comparison by this
		/// comparer uses text.
		/// </summary>
		private bool notint=false;
		public ListViewItemComparerASC() 
		{
			col=0;
		}
		public ListViewItemComparerASC(int column) 
		{
			col=column;
		}
		private string decom(string aa)
		{
			return aa.Replace(",","");
		}
		public int Compare(object x, object y) 
		{
			try
			{
				if(!notint)
				{
					// A gray x sorts after a non-gray y, and two gray rows compare equal, so gray
					// rows end up at the bottom.
					if(((ListViewItem)x).BackColor==Color.FromArgb(247,247,247)) return ((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)?0:1;
					if(((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)) return -1;

					// Commas are stripped first, so "1,200" compares as 1200; an empty or
					// non-numeric cell throws and falls through to the text path below.
					int xv=Convert.ToInt32(this.decom(((ListViewItem)x).SubItems[col].Text));
					int yv=Convert.ToInt32(this.decom(((ListViewItem)y).SubItems[col].Text));
					if(xv > yv) return 1;
					else if(xv < yv) return -1;
					else return 0;
				}
				else
				{
					if(((ListViewItem)x).BackColor==Color.FromArgb(247,247,247)) return ((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)?0:1;
					if(((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)) return -1;
					return String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);
				}
			}
			catch
			{}
			// Reached only after an exception, so the sort continues with culture-aware string
			// comparison.
			notint=true;
			if(((ListViewItem)x).BackColor==Color.FromArgb(247,247,247)) return ((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)?0:1;
			if(((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)) return -1;
			return  String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);

		}
	}
	public class ListViewItemComparerDESC : IComparer 
	{
		private int col;
		private bool notint=false;
		public ListViewItemComparerDESC() 
		{
			col=0;
		}
		public ListViewItemComparerDESC(int column) 
		{
			col=column;
		}
		private string decom(string aa)
		{
			return aa.Replace(",","");
		}
		public int Compare(object x, object y) 
		{
			try
			{
				if(!notint)
				{
					// Gray rows return 1 here just as in the ascending comparer, so they stay at
					// the bottom in both orders.
					if(((ListViewItem)x).BackColor==Color.FromArgb(247,247,247)) return ((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)?0:1;
					if(((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)) return -1;

					int xv=Convert.ToInt32(this.decom(((ListViewItem)x).SubItems[col].Text));
					int yv=Convert.ToInt32(this.decom(((ListViewItem)y).SubItems[col].Text));
					// Results are inverted relative to the ascending comparer, so larger numbers
					// come first.
					if(xv < yv) return 1;
					else if(xv > yv) return -1;
					else return 0;
				}
				else
				{
					if(((ListViewItem)x).BackColor==Color.FromArgb(247,247,247)) return ((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)?0:1;
					if(((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)) return -1;
					// Arguments are swapped so that text sorts in reverse order.
					return String.Compare(((ListViewItem)y).SubItems[col].Text,((ListViewItem)x).SubItems[col].Text);
				}
			}
			catch
			{
				notint=true;
				if(((ListViewItem)x).BackColor==Color.FromArgb(247,247,247)) return ((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)?0:1;
				if(((ListViewItem)y).BackColor==Color.FromArgb(247,247,247)) return -1;
				return String.Compare(((ListViewItem)y).SubItems[col].Text,((ListViewItem)x).SubItems[col].Text);
			}
		}
	}
	public class INPUTBOM : System.Windows.Forms.Form
	{
		DateTimePicker dateTimePicker1;
		Label label2;
		/// <summary>
		/// Created afresh for each add or edit and disposed after its dialog closes.
		/// </summary>
		ADDPRODUCT_BOM addproduct=null;
		DBCONN Dbconn;
		string id;
		string group="";
		LinkLabel Link_add;
		LinkLabel Link_fix;
		LinkLabel Link_del;
		GroupBox groupBox6;
		private MyListView Listview;
		MAIN Main;
		public string serial;
		/// <summary>
		/// True means nothing is pending: the date, memo, delete and double-click handlers clear
		/// it, and the close handler prompts while it is false.
		/// </summary>
		public bool form_exit=true;
		/// <summary>
		/// Cleared while an edit dialog is open, so a second trigger such as Enter plus
		/// double-click does not open another one.
		/// </summary>
		bool block_double=true;
		Button Button_cancel;
		Button Button_save;
		string memo="";
		/// <summary>
		/// -1 marks a new slip. Any other value is an existing key that Save updates.
		/// </summary>
		long keyindex=-1;
		public DataTable dt;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.Button Button_memo;
		private System.Windows.Forms.ContextMenu Menus;
		private System.Windows.Forms.MenuItem Menuitem_insert;
		private System.Windows.Forms.MenuItem Menuitem_fix;
		private System.Windows.Forms.MenuItem Menuitem_del;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public INPUTBOM(DBCONN Dbconn,MAIN mainform,string id)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent because it uses groupBox6, i2 and Menus created
			// there.
			this.Mylistview_setting();
			this.Dbconn=Dbconn;
			this.id=id;
			// Runs after the list is added, so the recursive styling also reaches it.
			style(this);
			this.Main=mainform;
			this.icon_set("088");
			// Starts as an empty five-column table for a new slip. Load_product_infomation
			// replaces it with the table loaded from the database.
			dt=new DataTable("product");
			dt.Columns.Add("pnum");
			dt.Columns.Add("pname");
			dt.Columns.Add("pstandard");
			dt.Columns.Add("punit");
			dt.Columns.Add("unit");
		}
		private void Mylistview_setting()
		{
			this.Listview=new MyListView();
			this.Listview.FullRowSelect = true;
			this.Listview.GridLines = true;
			this.Listview.Location = new System.Drawing.Point(8, 20);
			this.Listview.MultiSelect = false;
			this.Listview.Name = "Listview";
			this.Listview.Size = new System.Drawing.Size(544, 120);
			this.Listview.SmallImageList = this.i2;
			this.Listview.TabIndex = 5;
			this.Listview.View = System.Windows.Forms.View.Details;
			this.groupBox6.Controls.Add(this.Listview);
			this.Listview.ContextMenu=Menus;
			this.Listview.DoubleClick += new System.EventHandler(this.Listview_DoubleClick);
			this.Listview.KeyUp+=new KeyEventHandler(this.Listview_KeyUp);
			// The five columns follow dt's columns by position, but the first shows a 1-based row
			// number rather than pnum.
			this.Listview.Columns.Add("번호",50,HorizontalAlignment.Center);
			this.Listview.Columns.Add("상품명",250,HorizontalAlignment.Center);
			this.Listview.Columns.Add("규격",100,HorizontalAlignment.Left);
			this.Listview.Columns.Add("단위",50,HorizontalAlignment.Center);
			this.Listview.Columns.Add("수량",50,HorizontalAlignment.Center);
		}
		public bool can_open()
		{
			try
			{
				// A true result from Dbconn.can_open is treated as no permission.
				if(Dbconn.can_open(id,group,"조립전표"))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			catch(Exception e)
			{
				this.exception(e.ToString());
				return false;
			}
			return true;
		}
		private void icon_set(string icon)
		{
			try
			{
				((Form)this).Icon = new Icon(this.GetType(),"icons."+icon+".ico");
			}
			catch(Exception e)
			{
				this.exception(e.ToString());
			}
		}
		/// <summary>
		/// 버튼 스타일을 변경시켜준다.
		/// 버튼에 영향을 미치진 않는다.
		/// </summary>
		/// <param name="parent">부모 Control</param>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls) 
				{
					if (c is Button)
					{
						((Button)c).FlatStyle=FlatStyle.System;
					}
					else if (c is Label)
					{
						((Label)c).ForeColor = System.Drawing.Color.Black;
						// A label whose name is shorter than two characters makes Substring throw;
						// the catch logs it and stops the walk at that level.
						if(((Label)c).Name.Substring(0,2)!="el") ((Label)c).FlatStyle=FlatStyle.System;
					}
					style(c);
				}
			}
			catch(Exception e)
			{
				this.exception(e.ToString());
			}
		}
		/// <summary>
		/// DB에서 키에 해당하는 데이터를 불러온다.
		/// </summary>
		public void Load_base_infomation(long keyindex)
		{
			this.keyindex=keyindex;
			// The load calls take no key argument, so the key is copied into Dbconn before they
			// run.
			Dbconn.keyindex=keyindex;
			string[] item=Dbconn.Db_load_bomform();
			this.dateTimePicker1.Value = Convert.ToDateTime(item[0]);
			this.memo=item[1];
			
			Load_product_infomation();
		}
		private void Load_product_infomation()
		{
			// Replaces dt entirely. fill_item reads columns 1 to 4 by position, so the loaded
			// table must keep that order.
			dt = Dbconn.Db_load_buysell_products_bom();
			fill_item();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(INPUTBOM));
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.Link_del = new System.Windows.Forms.LinkLabel();
			this.Link_fix = new System.Windows.Forms.LinkLabel();
			this.Link_add = new System.Windows.Forms.LinkLabel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.Button_cancel = new System.Windows.Forms.Button();
			this.Button_save = new System.Windows.Forms.Button();
			this.Button_memo = new System.Windows.Forms.Button();
			this.Menus = new System.Windows.Forms.ContextMenu();
			this.Menuitem_insert = new System.Windows.Forms.MenuItem();
			this.Menuitem_fix = new System.Windows.Forms.MenuItem();
			this.Menuitem_del = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			this.dateTimePicker1.CalendarFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.dateTimePicker1.CustomFormat = "YYYY-MM-DD";
			this.dateTimePicker1.Location = new System.Drawing.Point(68, 8);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(120, 21);
			this.dateTimePicker1.TabIndex = 9;
			this.dateTimePicker1.KeyUp+=new KeyEventHandler(this.dateTimePicker1_KeyUp);
			this.dateTimePicker1.ValueChanged+=new EventHandler(this.dateTimePicker1_ValueChanged);
			this.label2.ForeColor = System.Drawing.Color.FromArgb(0,67,209);
			this.label2.Location = new System.Drawing.Point(12, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 15);
			this.label2.TabIndex = 8;
			this.label2.Text = "매출일자:";

			this.Link_del.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_del.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_del.LinkColor = System.Drawing.Color.Black;
			this.Link_del.Location = new System.Drawing.Point(524,40);
			this.Link_del.Name = "Link_del";
			this.Link_del.Size = new System.Drawing.Size(32, 12);
			this.Link_del.TabIndex = 146;
			this.Link_del.TabStop = true;
			this.Link_del.Text = "삭제";
			this.Link_del.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_del.Click+=new EventHandler(this.Link_del_Click);

			this.Link_fix.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_fix.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_fix.LinkColor = System.Drawing.Color.Black;
			this.Link_fix.Location = new System.Drawing.Point(492,40);
			this.Link_fix.Name = "Link_fix";
			this.Link_fix.Size = new System.Drawing.Size(32, 12);
			this.Link_fix.TabIndex = 145;
			this.Link_fix.TabStop = true;
			this.Link_fix.Text = "수정";
			this.Link_fix.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_fix.Click+=new EventHandler(this.Link_fix_Click);

			this.Link_add.ActiveLinkColor = System.Drawing.Color.Black;
			this.Link_add.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Link_add.LinkColor = System.Drawing.Color.Black;
			this.Link_add.Location = new System.Drawing.Point(460,40);
			this.Link_add.Name = "Link_add";
			this.Link_add.Size = new System.Drawing.Size(32, 12);
			this.Link_add.TabIndex = 144;
			this.Link_add.TabStop = true;
			this.Link_add.Text = "추가";
			this.Link_add.VisitedLinkColor = System.Drawing.Color.Black;
			this.Link_add.Click+=new EventHandler(this.Link_add_Click);

			this.groupBox6.ForeColor = System.Drawing.Color.FromArgb(0,67,209);
			this.groupBox6.Location = new System.Drawing.Point(4,40);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(560, 148);
			this.groupBox6.TabIndex = 143;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "상품추가(&G)";

			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;

			this.Button_cancel.Location = new System.Drawing.Point(452,192);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Size = new System.Drawing.Size(108, 23);
			this.Button_cancel.TabIndex = 148;
			this.Button_cancel.Text = "취 소";
			this.Button_cancel.Click+=new EventHandler(this.Button_cancel_Click);

			this.Button_save.Location = new System.Drawing.Point(336,192);
			this.Button_save.Name = "Button_save";
			this.Button_save.Size = new System.Drawing.Size(108, 23);
			this.Button_save.TabIndex = 147;
			this.Button_save.Text = "저 장";
			this.Button_save.Click+=new EventHandler(this.Button_save_Click);

			this.Button_memo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Button_memo.Location = new System.Drawing.Point(8,192);
			this.Button_memo.Name = "Button_memo";
			this.Button_memo.Size = new System.Drawing.Size(108, 23);
			this.Button_memo.TabIndex = 150;
			this.Button_memo.Text = "메모";
			this.Button_memo.Click += new System.EventHandler(this.Button_memo_Click);

			this.Menus.MenuItems.AddRange(new MenuItem[]{ this.Menuitem_insert, this.Menuitem_fix, this.Menuitem_del});
			this.Menuitem_insert.Index = 0;
			this.Menuitem_insert.Text="추가";
			this.Menuitem_insert.Click+=new EventHandler(this.Link_add_Click);
			this.Menuitem_fix.Index = 1;
			this.Menuitem_fix.Text="수정";
			this.Menuitem_fix.Click+=new EventHandler(this.Link_fix_Click);
			this.Menuitem_del.Index = 2;
			this.Menuitem_del.Text="삭제";
			this.Menuitem_del.Click+=new EventHandler(this.Link_del_Click);

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(568, 222);
			this.Controls.Add(this.Button_memo);
			this.Controls.Add(this.Link_add);
			this.Controls.Add(this.Link_fix);
			this.Controls.Add(this.Link_del);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_save);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTBOM";
			this.Text = "조립상품전표";
			this.Closing+=new System.ComponentModel.CancelEventHandler(this.INPUTBOM_Closing);
			this.KeyUp+=new System.Windows.Forms.KeyEventHandler(this.INPUTBOM_KeyUp);
			this.ResumeLayout(false);
		}
		#endregion

		private void Link_add_Click(object sender, System.EventArgs e)
		{
			try
			{
				// -1 asks for a new line. The list is redrawn from dt after the modal dialog
				// returns.
				addproduct=new ADDPRODUCT_BOM(this.Dbconn,-1,2,this.Dbconn.lang);
				addproduct.ShowDialog(this);
				this.fill_item();
				addproduct.Dispose();
			}
			catch(Exception ee)
			{
				this.exception(ee.ToString());
			}
		}

		private void Link_fix_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(block_double)
				{
					block_double=false;
					if(Listview.SelectedItems.Count==0)
					{
						// With no selection, editing falls back to adding a line.
						this.Link_add_Click(sender,e);
					}
					else
					{
						// The list index is used as the dt row index, which holds because
						// fill_item adds rows in dt order.
						addproduct=new ADDPRODUCT_BOM(this.Dbconn,Listview.SelectedItems[0].Index,2,this.Dbconn.lang);
						addproduct.ShowDialog(this);
						this.fill_item();
						addproduct.Dispose();
					}
					block_double=true;
				}
			}
			catch(Exception ee)
			{
				this.exception(ee.ToString());
			}
		}

		private void Link_del_Click(object sender, System.EventArgs e)
		{
			if(Listview.SelectedItems.Count!=0)
			{
				if (MessageBox.Show("삭제 하시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.Yes)
				{
					// Removes the dt row at the selected list position, then rebuilds the list so
					// the numbering closes the gap.
					dt.Rows.RemoveAt(Listview.SelectedItems[0].Index);
					this.fill_item();
					form_exit=false;
				}
			}
		}
		public void fill_item()
		{
			try
			{
				Listview.Items.Clear();
				int k=dt.Rows.Count;
				for(int i=0;i<k;i++)
				{
					// The first cell is the display position (1, 2, 3…), not a value stored in dt.
					ListViewItem lv=new ListViewItem((i+1).ToString());
					lv.SubItems.Add(dt.Rows[i][1].ToString());
					lv.SubItems.Add(dt.Rows[i][2].ToString());
					lv.SubItems.Add(dt.Rows[i][3].ToString());
					lv.SubItems.Add(dt.Rows[i][4].ToString());
					Listview.Items.Add(lv);
				}
			}
			catch(Exception e)
			{
				this.exception(e.ToString());
			}
		}

		private void Listview_DoubleClick(object sender, System.EventArgs e)
		{
			// Marks the slip as changed before the edit or add dialog opens, even if that dialog
			// is then cancelled.
			form_exit=false;
			if(Listview.SelectedItems.Count!=0)
			{
				Link_fix_Click(sender,e);
			}
			else
			{
				Link_add_Click(sender,e);
			}
		}
		private void Button_memo_Click(object sender, System.EventArgs e)
		{
			INPUTMEMO im=new INPUTMEMO(true,0);
			im.Memo_Text=this.memo;
			if(im.ShowDialog(this)==DialogResult.OK)
			{
				form_exit=false;
			}
			// The memo is copied back whatever the result, but only OK marks the form as changed.
			memo=im.Memo_Text;
		}

		private void Button_save_Click(object sender, System.EventArgs e)
		{
			// Set first so the Close at the end does not trigger the unsaved-changes prompt.
			form_exit=true;
			if(keyindex==-1)
			{
				// Format "u" gives "yyyy-MM-dd HH:mm:ssZ", so the first 10 characters are the date
				// part alone.
				Dbconn.Db_appear_input(this.dateTimePicker1.Value.ToString("u").Substring(0,10),7);
				Dbconn.Db_buysell_input_bom(this.dateTimePicker1.Value.ToString("u").Substring(0,10),this.memo,false);
			}
			else
			{
				Dbconn.keyindex=keyindex;
				// Existing part rows are deleted before the header is rewritten and the rows are
				// inserted again from dt.
				Dbconn.delete_products_part_bom();
				Dbconn.Db_buysell_input_bom(this.dateTimePicker1.Value.ToString("u").Substring(0,10),this.memo,true);
			}
			// Runs for both new and existing slips and writes every row currently in dt.
			Dbconn.Db_buysell_product_input_bom(this.dateTimePicker1.Value.ToString("u").Substring(0,10),dt);
			// Asks the main window to refresh before this dialog closes.
			Main.start_reflash();
			this.Close();
		}

		private void INPUTBOM_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt appears only when Dbconn.message is false and changes are pending;
			// answering No cancels the close.
			if(!Dbconn.message&&!form_exit)
			{
				if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)!=DialogResult.Yes)
				{
					e.Cancel=true;
					return;
				}
			}
			// Every close that is not cancelled unregisters this window's handle with the main
			// form.
			Main.form_close(this.Handle);
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void INPUTBOM_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so these shortcuts work whichever control has focus.
			if(e.KeyCode==Keys.Escape)
			{
				this.Close();
			}
			if(e.Control)
			{
				// Ctrl+M adds a line and Ctrl+S saves, using the same handlers as the links and
				// buttons.
				if(e.KeyCode==Keys.M)
				{
					Link_add_Click(sender,e);
				}
				if(e.KeyCode==Keys.S)
				{
					Button_save_Click(sender,e);
				}
			}
		}

		private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
		{
			form_exit=false;
		}
		private	void Listview_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete, Enter and Insert map to delete, edit and add for the selected row.
			if(e.KeyCode==Keys.Delete)
			{
				Link_del_Click(sender,e);
			}
			else if(e.KeyCode==Keys.Enter)
			{
				Link_fix_Click(sender,e);
			}
			else if(e.KeyCode==Keys.Insert)
			{
				Link_add_Click(sender,e);
			}
		}
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SendMessage", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		static extern int SendMessage(System.IntPtr handle, uint message, int wParam, int lParam);
		private void dateTimePicker1_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F12)
			{
				// Releasing F12 in the date picker sends it Windows message 0x0100 with fixed key
				// arguments.
				SendMessage(this.dateTimePicker1.Handle,0x0100,115,0x3DFE001);
			}
		}
		private void exception(string ee)
		{
			try
			{
				// Reads the whole log file, appends a timestamped entry to table "log", column
				// "list", and writes the file back. Any failure here is swallowed so that logging
				// never raises an error.
				DataSet ddt=new DataSet();
				if(new System.IO.FileInfo(Application.StartupPath+"\\err.log").Exists)
					ddt.ReadXml(Application.StartupPath+"\\err.log");
				if(!ddt.Tables.Contains("log"))
					ddt.Tables.Add("log");
				if(!ddt.Tables["log"].Columns.Contains("list"))
					ddt.Tables["log"].Columns.Add("list");
				DataRow dr=ddt.Tables["log"].NewRow();
				dr["list"]=System.DateTime.Now.ToString()+"\n"+ee;
				ddt.Tables["log"].Rows.Add(dr);
				ddt.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch
			{
			}
		}
	}
}
