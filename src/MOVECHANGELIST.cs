/*
 * Lists stock adjustment records from Dbconn.Move_product_list in a details ListView and lets the
 * user add, edit or delete them through MOVECHANGE2 dialogs, save them to an Excel file, and
 * preview or print them. The constructor builds the columns first, then applies the saved size,
 * position and column widths from config.xml, then loads the rows and the print settings from
 * probe.xml. Each add, edit and delete reloads the list through fill_data, and the table it keeps
 * in dt is also the source for printing. Closing the form writes the size, position and widths
 * back to config.xml. Errors are appended to err.log by exception instead of being shown.
 */
namespace selvalin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Xml;


	/// <summary>
	/// MOVECHANGELIST에 대한 요약 설명입니다.
	/// </summary>
	public class MOVECHANGELIST : System.Windows.Forms.Form
	{
		private DBCONN Dbconn;
		private MAIN Main;
		private string id;
		private MOVECHANGE2 change2;
		/// <summary>
		/// Holds config.xml. The constructor reads it, and save_form clears and rereads it before
		/// writing it back.
		/// </summary>
		private DataSet ds;
		private DataSet ds_print;
		/// <summary>
		/// Five strings read from probe.xml by xml_load, copied into the "users" table of the print
		/// data set.
		/// </summary>
		private string[] check;
		/// <summary>
		/// The last table loaded by fill_data. print_dataset copies it, so a printout shows the
		/// rows of the last refresh in their loaded order, not the on-screen sort order.
		/// </summary>
		private DataTable dt;
		/// <summary>
		/// Read from probe.xml. When true, print_go shows the Print_allist dialog; when false, it
		/// prints directly.
		/// </summary>
		private bool preview;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ListView Listview_main;
		private System.Windows.Forms.MenuItem menuItem8;
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr handle,uint message,int wParam,int lParam);

		
		private System.Windows.Forms.ContextMenu Context_data;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList i2;
		/// <summary>
		/// Sort direction toggle shared by all columns: one click sorts ascending, the next click
		/// sorts descending, even if it is on a different column.
		/// </summary>
		private bool click=false;

		public MOVECHANGELIST(MAIN main,string id,DBCONN Dbconn)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			Main=main;
			this.Dbconn=Dbconn;
			this.id=id;
			// Listview_setting must run before the width loop below, because saved widths are
			// matched to columns by their header text.
			style(this);
			Listview_setting();
			ds=new DataSet("config");
			try{
				ds.ReadXml(Application.StartupPath.ToString()+"\\config.xml");
				// Only the first row whose name matches this form's key sets the size and
				// position.
				for(int i=0;i<ds.Tables["form"].Rows.Count;i++){
					if(ds.Tables["form"].Rows[i]["name"].ToString()=="재고조정"){
						this.Width=Convert.ToInt32(ds.Tables["form"].Rows[i]["width"].ToString());
						this.Height=Convert.ToInt32(ds.Tables["form"].Rows[i]["height"].ToString());
						this.Left=Convert.ToInt32(ds.Tables["form"].Rows[i]["x"].ToString());
						this.Top=Convert.ToInt32(ds.Tables["form"].Rows[i]["y"].ToString());
						break;
					}
				}
				string name="재고조정";
				// Row 0 is skipped. Each other row's item text is compared with the column
				// headers, and rows with no matching header are ignored.
				for(int i=0;i<ds.Tables[name].Rows.Count;i++){
					if(i!=0){
						for(int j=0;j<Listview_main.Columns.Count;j++){
							if(Listview_main.Columns[j].Text==ds.Tables[name].Rows[i]["item"].ToString()){
								Listview_main.Columns[j].Width=Convert.ToInt32(ds.Tables[name].Rows[i]["width"].ToString());
								break;
							}
						}
					}
				}
			}catch{
				MessageBox.Show("환경설정 파일을 읽을수 없습니다.");
				this.Close();
			}
			// These calls sit outside the try, so the rows and print settings are loaded whether
			// or not config.xml was read.
			fill_data();
			xml_load();
			this.Icon=new Icon(this.GetType(),"icons.055.ico");
		}
		/// <summary>
		/// Recurses into every child container, so buttons and labels at any depth get the system
		/// flat style. A failure is logged and stops the walk at that level.
		/// </summary>
		private void style(Control parent){
			try{
				foreach(Control con in parent.Controls){
					Button button=con as Button;
					Label label=con as Label;
					if(button!=null){
						button.FlatStyle=FlatStyle.System;
					}else if(label!=null){
						label.FlatStyle=FlatStyle.System;
					}
					style(con);
				}
			}catch(Exception e1){
				exception(e1.ToString());
			}
		}
		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다. 
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MOVECHANGELIST));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Listview_main = new System.Windows.Forms.ListView();
			this.Context_data = new System.Windows.Forms.ContextMenu();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem3,
																					  this.menuItem4});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem12,
																					  this.menuItem8});
			this.menuItem1.Text = "파일";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "엑셀로 저장";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 1;
			this.menuItem12.Text = "미리보기";
			this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "닫기";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem6,
																					  this.menuItem7});
			this.menuItem3.Text = "편집";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "등록하기";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "수정하기";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "삭제하기";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "도움말";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// Toolbar
			// 
			this.Toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Toolbar.AutoSize = false;
			this.Toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.toolBarButton7,
																					   this.toolBarButton1,
																					   this.toolBarButton2,
																					   this.toolBarButton3,
																					   this.toolBarButton6,
																					   this.toolBarButton4,
																					   this.toolBarButton5});
			this.Toolbar.ButtonSize = new System.Drawing.Size(78, 24);
			this.Toolbar.DropDownArrows = true;
			this.Toolbar.ImageList = this.imageList1;
			this.Toolbar.Location = new System.Drawing.Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.ShowToolTips = true;
			this.Toolbar.Size = new System.Drawing.Size(688, 32);
			this.Toolbar.TabIndex = 138;
			this.Toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.Toolbar_ButtonClick);
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "등록하기";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.ToolTipText = "수정하기";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.ToolTipText = "삭제하기";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			this.toolBarButton4.ToolTipText = "미리보기";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 4;
			this.toolBarButton5.ToolTipText = "새로고침";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(78, 24);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// Listview_main
			// 
			this.Listview_main.ContextMenu = this.Context_data;
			this.Listview_main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview_main.FullRowSelect = true;
			this.Listview_main.GridLines = true;
			this.Listview_main.HideSelection = false;
			this.Listview_main.Location = new System.Drawing.Point(0, 32);
			this.Listview_main.MultiSelect = false;
			this.Listview_main.Name = "Listview_main";
			this.Listview_main.Size = new System.Drawing.Size(688, 534);
			this.Listview_main.SmallImageList = this.i2;
			this.Listview_main.TabIndex = 5;
			this.Listview_main.View = System.Windows.Forms.View.SmallIcon;
			this.Listview_main.DoubleClick += new System.EventHandler(this.Listview_main_DoubleClick);
			this.Listview_main.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.Listview_main_ColumnClick);
			// 
			// Context_data
			// 
			this.Context_data.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem9,
																						 this.menuItem10,
																						 this.menuItem11});
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 0;
			this.menuItem9.Text = "추가";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "수정";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 2;
			this.menuItem11.Text = "삭제";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MOVECHANGELIST
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(688, 566);
			this.Controls.Add(this.Listview_main);
			this.Controls.Add(this.Toolbar);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(500, 400);
			this.Name = "MOVECHANGELIST";
			this.Text = "MOVECHANGELIST";
			this.Resize += new System.EventHandler(this.MOVECHANGELIST_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MOVECHANGELIST_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MOVECHANGELIST_KeyUp);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns true only when the permission query returns false and does not throw.
		/// </summary>
		public bool can_open()
		{
			try{
				// A true result from Dbconn.can_open means access is refused. Any exception also
				// refuses access.
				if(Dbconn.can_open(this.id,"초기이월정보","재고조정"))
				{
					System.Windows.Forms.MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.","사용권한 제한",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
			}catch(Exception e){
				exception(e.ToString());
				return false;
			}
			return true;
		}
		private void Listview_setting()
		{
			try{
				Listview_main.Items.Clear();
				Listview_main.Columns.Clear();
				Listview_main.View=View.Details;
				// The zero-width "num" column hides the record key that Move_delete sends. Column
				// 1 holds the date passed to MOVECHANGE2. The header texts must match the item
				// names in config.xml for widths to be restored and saved.
				Listview_main.Columns.Add("num",0,HorizontalAlignment.Left);
				Listview_main.Columns.Add("날짜",100,HorizontalAlignment.Left);
				Listview_main.Columns.Add("적요(조정사유)",200,HorizontalAlignment.Left);
				Listview_main.Columns.Add("요약",200,HorizontalAlignment.Left);
				Listview_main.Columns.Add("금액",100,HorizontalAlignment.Right);
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			excel_out();
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
			print_go();
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			Move_add();
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			Move_change();
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			Move_delete();
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this,Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"재고조정");
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Opens the dialog with the current time as its date argument, while Move_change passes
		/// the selected row's date text. The list is reloaded after the dialog closes, whatever the
		/// user did in it.
		/// </summary>
		private void Move_add(){
			try{
				change2=new MOVECHANGE2(Main,Dbconn,DateTime.Now.ToString());
				change2.Text="재고조정-"+Dbconn.office_title;
				change2.ShowDialog(this);
				fill_data();
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		private void Move_change(){
			try{
				// With no selection nothing happens. MultiSelect is off, so SelectedItems[0] is
				// the only selected row.
				if(Listview_main.SelectedItems.Count!=0){
					change2=new MOVECHANGE2(Main,Dbconn,Listview_main.SelectedItems[0].SubItems[1].Text);
					change2.Text="재고조정-"+Dbconn.office_title;
					change2.ShowDialog(this);
					fill_data();
				}
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		private void Move_delete(){
			try{
				// The && short-circuits, so the database is not called without a selection. The
				// record is identified by num converted with ConvertInt64 together with its date.
				// The list is reloaded even when the delete returns false, and no message is shown
				// in that case.
				if(Listview_main.SelectedItems.Count!=0 && Dbconn.Move_product_delete(Dbconn.ConvertInt64(Listview_main.SelectedItems[0].SubItems[0].Text), Listview_main.SelectedItems[0].SubItems[1].Text)){
					MessageBox.Show("삭제되었습니다.");
				}
				fill_data();
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		//리스트뷰 선택시 편집화면으로 감
		private void Listview_main_DoubleClick(object sender, System.EventArgs e)
		{
			Move_change();
		}
		/// <summary>
		/// Clears the list, then adds one item per row in the order num, pc_date, pc_memo,
		/// pc_count, total_price, matching the five headers. If the query throws, the list stays
		/// empty and dt keeps its previous table.
		/// </summary>
		private void fill_data(){
			try{
				if(Listview_main.Items.Count!=0){
					Listview_main.Items.Clear();
				}
				dt=Dbconn.Move_product_list();
				if(dt.Rows.Count!=0){
					for(int i=0;i<dt.Rows.Count;i++){
						ListViewItem item1=new ListViewItem(dt.Rows[i]["num"].ToString());
						item1.SubItems.Add(dt.Rows[i]["pc_date"].ToString());
						item1.SubItems.Add(dt.Rows[i]["pc_memo"].ToString());
						item1.SubItems.Add(dt.Rows[i]["pc_count"].ToString());
						item1.SubItems.Add(dt.Rows[i]["total_price"].ToString());
						Listview_main.Items.Add(item1);
					}
				}
			}catch(Exception e1){
				exception(e1.ToString());
			}
		}

		/// <summary>
		/// Buttons are told apart by ImageIndex, not by identity. The separators keep their default
		/// index and match no branch, and reordering imageList1 changes which action each button
		/// runs.
		/// </summary>
		private void Toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.ImageIndex==0){
				Move_add();
			}else if(e.Button.ImageIndex==1){
				Move_change();
			}else if(e.Button.ImageIndex==2){
				Move_delete();
			}else if(e.Button.ImageIndex==3){
				print_go();
			}else if(e.Button.ImageIndex==4){
				fill_data();
			}
		}

		private void Button_search_Click(object sender, System.EventArgs e)
		{
			fill_data();
		}

		/// <summary>
		/// Sizes the list from the outer form size. For example, a form 700 pixels tall gives a
		/// list 615 pixels tall.
		/// </summary>
		private void MOVECHANGELIST_Resize(object sender, System.EventArgs e)
		{
			Listview_main.Width=this.Width;
			Listview_main.Height=this.Height-85;
		}
		//엑셀파일로 저장
		private void excel_out(){
			// Any existing file at the chosen path is deleted first; if the delete fails, a
			// message is shown and nothing is written. Every column is written, including the
			// hidden num column. Right-aligned columns, here only the amount, get the flag "1".
			// Rows follow the current on-screen order. If Connect returns false, the method
			// returns without a message.
			try{
				string path="";
				SaveFileDialog save1=new SaveFileDialog();
				save1.OverwritePrompt=true;
				save1.Filter="Excel files (*.xls)|*.xls|All files (*.*)|*.*";
				if(save1.ShowDialog(this)==DialogResult.OK){
                    path = save1.FileName;
					try{
						if(File.Exists(path)){
							File.Delete(path);
						}
					}catch{
						MessageBox.Show("현재 저장할 엑셀파일이 사용중입니다.");
						return;
					}
					//EXCEL 관련 컨넥션 
					DBCONN_EXCEL excel=new DBCONN_EXCEL();
					string num="";
					try{
						if(excel.Connect(path)){
							for(int i=0;i<Listview_main.Columns.Count;i++){
								num="";
								if(Listview_main.Columns[i].TextAlign==HorizontalAlignment.Right){
									num="1";
								}
								excel.Add_column1(Listview_main.Columns[i].Text,num);
							}
							excel.Make_column();
							for(int i=0;i<Listview_main.Items.Count;i++){
								excel.Add_data(Listview_main.Items[i]);
							}
							excel.Close();
							MessageBox.Show("저장되었습니다.\n위치:"+path);
						}else{
							return;
						}
					}catch(Exception e1){
						exception(e1.ToString());
					}
				}
			}catch(Exception e){
				exception(e.ToString());
			}
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			Move_add();
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			Move_change();
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			Move_delete();
		}

		private void MOVECHANGELIST_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control && e.KeyCode==Keys.F){
				this.Button_search_Click(sender,e);
			}else if(e.KeyCode==Keys.Escape){
				this.Close();
			}else if(e.KeyCode==Keys.F1){
				Help.ShowHelp(this,Application.StartupPath+"\\probe.chm",HelpNavigator.KeywordIndex,"재고조정");
			}
		}
		/// <summary>
		/// Does nothing while the list is empty. ds_print is rebuilt on every call, so each
		/// printout reflects dt as it is at that moment.
		/// </summary>
		private void print_go(){
			if(Listview_main.Items.Count!=0){
				print_dataset();
				using(Print_allist al=new Print_allist()){
					al.setting_basic("재고조정",ds_print);
					if(preview){
						al.ShowDialog();
					}else{
						al.print(false);
					}
				}
			}
		}
		/// <summary>
		/// Builds three tables for Print_allist. "final" is a copy of dt without its first column,
		/// with columns renamed header1 and onward and padded to twenty. "final2" holds the title
		/// and today's date. "users" holds the five check strings.
		/// </summary>
		private void print_dataset(){
			try{
				System.Data.DataTable pt;
				ds_print=new DataSet();
				//Data_final
				DataTable final2=new DataTable("final2");
				final2.Columns.Add("first");
				final2.Columns.Add("second");
				final2.Columns.Add("third");
				final2.Columns.Add("fourth");
				final2.Columns.Add("fiveth");
				final2.Columns.Add("sixth");
				final2.Columns.Add("seven");
				final2.Columns.Add("eight");
				DataRow row_final=final2.NewRow();
				row_final["first"]="재고조정";
				// The "u" format gives "yyyy-MM-dd HH:mm:ssZ", and its first ten characters are
				// the date part.
				row_final["seven"]=DateTime.Now.ToString("u").Substring(0,10);
				final2.Rows.Add(row_final);
				for(int i=0;i<ds_print.Tables.Count;i++){
					if(ds_print.Tables[i].TableName=="final"){
						ds_print.Tables.RemoveAt(i);
					}
				}
				// Example: if dt has five columns, removing num leaves four, which become header1
				// to header4, and header5 to header20 are added empty. Any columns beyond twenty
				// keep their original names.
				pt=dt.Copy();
				pt.TableName="final";
				pt.Columns.RemoveAt(0);
				for(int i=0;i<20;i++){
					if(pt.Columns.Count-1<i){
						pt.Columns.Add("header"+(i+1));
					}else{
						pt.Columns[i].ColumnName="header"+(i+1);
					}
				}
				ds_print.Tables.Add(pt);
				//data_user
				System.Data.DataTable user2=new DataTable("users");
				user2.Columns.Add("check1",System.Type.GetType("System.String"));
				user2.Columns.Add("check2",System.Type.GetType("System.String"));
				user2.Columns.Add("check3",System.Type.GetType("System.String"));
				user2.Columns.Add("check4",System.Type.GetType("System.String"));
				user2.Columns.Add("check5",System.Type.GetType("System.String"));
				DataRow urow=user2.NewRow();
				urow["check1"]=check[0];
				urow["check2"]=check[1];
				urow["check3"]=check[2];
				urow["check4"]=check[3];
				urow["check5"]=check[4];
				user2.Rows.Add(urow);
				ds_print.Tables.Add(final2);
				ds_print.Tables.Add(user2);
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		/// <summary>
		/// For each element named first, second, third, force or fifth, the following Read moves
		/// onto the element's content, and its Value goes into check[0] to check[4] in that order.
		/// A "preview" element sets preview through Convert.ToBoolean. If the file is missing or a
		/// value fails to parse, the error is logged, and any entries not yet read stay null.
		/// </summary>
		private void xml_load(){
			try{
				check=new string[5];
				//구분열 출력
				XmlTextReader xml=new XmlTextReader(Application.StartupPath.ToString()+"\\probe.xml");
				// With a null resolver, external resources referenced by the document are not
				// fetched.
				xml.XmlResolver=null;
				while(xml.Read()){
					if(xml.NodeType==XmlNodeType.Element){
						if(xml.Name=="first"){
							xml.Read();
							check[0]=xml.Value;
						}else if(xml.Name=="second"){
							xml.Read();
							check[1]=xml.Value;
						}else if(xml.Name=="third"){
							xml.Read();
							check[2]=xml.Value;
						}else if(xml.Name=="force"){
							xml.Read();
							check[3]=xml.Value;
						}else if(xml.Name=="fifth"){
							xml.Read();
							check[4]=xml.Value;
						}else if(xml.Name=="preview"){
							xml.Read();
							preview=Convert.ToBoolean(xml.Value);
						}
					}
				}
				xml.Close();
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		//폼상태값 저장하기
		private void save_form(){
			//pos 저장
			bool ds_read=false;
			try{
				// config.xml is read again before writing, so the written file is its current
				// content with only this form's position row and matching width rows changed.
				ds.Clear();
				ds.ReadXml(Application.StartupPath+"\\config.xml");
				ds_read=true;
				for(int i=0;i<ds.Tables["form"].Rows.Count;i++){
					if(ds.Tables["form"].Rows[i]["name"].ToString()=="재고조정"){
						ds.Tables["form"].Rows[i]["width"]=this.Width.ToString();
						ds.Tables["form"].Rows[i]["height"]=this.Height.ToString();
						ds.Tables["form"].Rows[i]["x"]=this.Left.ToString();
						ds.Tables["form"].Rows[i]["y"]=this.Top.ToString();
						break;
					}
				}
			}catch(Exception e1){
				exception(e1.ToString());
			}
			// This runs even if the position step failed, so column widths can still be written;
			// config.xml is written only when it was read back.
			try{
				string name="재고조정";
				// Column 0, the hidden num column, is skipped, so its width is never saved.
				for(int i=0;i<Listview_main.Columns.Count;i++){
					if(i!=0){
						for(int j=0;j<ds.Tables[name].Rows.Count;j++){
							if(Listview_main.Columns[i].Text==ds.Tables[name].Rows[j]["item"].ToString()){
								ds.Tables[name].Rows[j]["width"]=Listview_main.Columns[i].Width.ToString();
								break;
							}
						}
					}
				}
				if(ds_read)ds.WriteXml(Application.StartupPath+"\\config.xml");
			}catch(Exception e){
				exception(e.ToString());
			}
		}
		/// <summary>
		/// Runs on every close, whether from the menu, Escape or the window frame.
		/// </summary>
		private void MOVECHANGELIST_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			save_form();
		}

		private void Listview_main_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if(!click){
				Listview_main.ListViewItemSorter=new ListViewItemComparerASC(e.Column);
				Listview_main.Sort();
				click=true;
			}else{
				Listview_main.ListViewItemSorter=new ListViewItemComparerDESC(e.Column);
				Listview_main.Sort();
				click=false;
			}
		}

		private void Date_start_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try{
				if(e.KeyCode==Keys.F12){
					SendMessage(((DateTimePicker)sender).Handle,0x0100,115,0x3E0001);
				}
			}catch(Exception e1){
				exception(e1.ToString());
			}
		}

		private void Date_end_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try{
				if(e.KeyCode==Keys.F12){
					SendMessage(((DateTimePicker)sender).Handle,0x0100,115,0x3E0001);
				}
			}catch(Exception e1){
				exception(e1.ToString());
			}
		}
		/// <summary>
		/// Loads err.log as XML if it exists, adds the "log" table and its "list" column if either
		/// is missing, appends a row with the current time and the message, and writes the whole
		/// file back. Any failure while logging is swallowed, so this method never throws to its
		/// callers.
		/// </summary>
		private void exception(string ee){
			try{
				DataSet dsset=new DataSet();
				if(new System.IO.FileInfo(Application.StartupPath+"\\err.log").Exists){
					dsset.ReadXml(Application.StartupPath+"\\err.log");
				}
				if(!dsset.Tables.Contains("log")){
					dsset.Tables.Add("log");
				}
				if(!dsset.Tables["log"].Columns.Contains("list")){
					dsset.Tables["log"].Columns.Add("list");
				}
				DataRow row=dsset.Tables["log"].NewRow();
				row["list"]=DateTime.Now.ToString()+"\n"+ee;
				dsset.Tables["log"].Rows.Add(row);
				dsset.WriteXml(Application.StartupPath+"\\err.log");
			}catch{
			}
		}
	}
}
