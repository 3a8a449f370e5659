/*
 * Recomputes product costs for a range of products the user picks on this form. The start and end
 * products come either from a MULTISEARCH dialog (the "..." buttons or F12) or from a drop-down
 * list that quick_search_product refills as the user types. The chosen product keys are held in
 * start__num and end__num. Button_go_Click passes those keys to Dbconn.recalcu_list and runs the
 * per-product recalculation calls for each returned row, logging progress to the ListView. Every
 * handler routes exceptions to exception, which appends them to an XML log file in the startup
 * folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.Management; 

//원가재계산
namespace selvalin
{
	public class RECALCU : System.Windows.Forms.Form
	{
		public string serial;
		/// <summary>
		/// type, id and group are the arguments for Dbconn.can_open; group is fixed in the
		/// constructor and the other two come from the caller.
		/// </summary>
		private string type; 
		private string id; 
		private string group;  
		MAIN Main; 
		DBCONN Dbconn; 
	
		/// <summary>
		/// Product keys for the range bounds, passed unchanged to Dbconn.recalcu_list; an empty
		/// string means that bound has not been chosen yet.
		/// </summary>
		private string start__num;
		private string end__num;
		
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox Textbox_start;
		private System.Windows.Forms.TextBox Textbox_end;
		private System.Windows.Forms.Button Button_search1;
		private System.Windows.Forms.Button Button_search2;
		private System.Windows.Forms.Button Button_go;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ListView Listbox;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ListBox Listbox_product1;
		/// <summary>
		/// Keys that line up by index with the items of whichever drop-down list was filled last:
		/// p_numbers[i] is the first column of the row shown as item i. Both lists read and rebuild
		/// this one array.
		/// </summary>
		private string[] p_numbers;
		private System.Windows.Forms.ListBox Listbox_product2;
		private System.Windows.Forms.Label Label_ing;
		//생성자
		public RECALCU(string type, MAIN mainform, string id, DBCONN Dbconn)
		{
			// Must run before the rest of the body, which touches the controls it creates.
			InitializeComponent();
			try
			{
				this.Dbconn=Dbconn;
				// Runs once over the whole control tree built by InitializeComponent.
				style(this);
				Main=mainform;
				group="매입/매출";
				this.type=type;
				this.id=id;
				// Loads the icon from a resource embedded in the assembly, named relative to this
				// type's namespace.
				this.Icon=new Icon(this.GetType(), "icons.003.ico");
				start__num="";
				end__num="";
				Listbox_product1.Visible=false;
				Listbox_product2.Visible=false;
				// The drop-down list handlers are attached here in code, not in
				// InitializeComponent.
				listbox_event_run();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}		
		}
	
		/**검색권한
		권한이 없으면 사용하지 못함
		**/
		public bool can_open()
		{
			try
			{
				// A true result from Dbconn.can_open is treated as a denial: the message is shown
				// and the form should not be opened.
				if(Dbconn.can_open(id, group, type))
				{
					MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			catch(Exception ee)
			{
				// Any exception during the check also denies access.
				exception(ee.ToString());
				return false;
			}	
			return true;
		}
		
		//스타일 적용
		private void style(Control parent)
		{
			try
			{
				// Recurses through every child, group boxes included, so labels inside group boxes
				// get the system flat style and black text too; only GroupBox controls keep the
				// blue caption colour set in InitializeComponent.
				foreach(Control tt in parent.Controls){
					Button tt_but;
					tt_but=tt as Button;
					
					GroupBox tt_group;
					tt_group=tt as GroupBox;
					
					
					Label tt_label;
					tt_label=tt as Label;

					if(tt_but!=null){
						tt_but.FlatStyle=FlatStyle.System;
					}
					else if(tt_label!=null){
						tt_label.FlatStyle=FlatStyle.System;
					}
					if(tt_group==null){
						tt.ForeColor=Color.Black;
					}
					style(tt);	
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Textbox_start = new System.Windows.Forms.TextBox();
			this.Textbox_end = new System.Windows.Forms.TextBox();
			this.Button_search1 = new System.Windows.Forms.Button();
			this.Button_search2 = new System.Windows.Forms.Button();
			this.Button_go = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.Listbox = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.Listbox_product1 = new System.Windows.Forms.ListBox();
			this.Listbox_product2 = new System.Windows.Forms.ListBox();
			this.Label_ing = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.Textbox_start);
			this.groupBox1.Controls.Add(this.Textbox_end);
			this.groupBox1.Controls.Add(this.Button_search1);
			this.groupBox1.Controls.Add(this.Button_search2);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 204);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(524, 48);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "상품 선택";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(258, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(14, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "~";
			// 
			// Textbox_start
			// 
			this.Textbox_start.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_start.Location = new System.Drawing.Point(36, 18);
			this.Textbox_start.MaxLength = 30;
			this.Textbox_start.Name = "Textbox_start";
			this.Textbox_start.Size = new System.Drawing.Size(180, 21);
			this.Textbox_start.TabIndex = 0;
			this.Textbox_start.Text = "";
			this.Textbox_start.Leave += new System.EventHandler(this.Textbox_start_Leave_1);
			this.Textbox_start.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_start_KeyUp);
			// 
			// Textbox_end
			// 
			this.Textbox_end.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_end.Location = new System.Drawing.Point(280, 18);
			this.Textbox_end.MaxLength = 30;
			this.Textbox_end.Name = "Textbox_end";
			this.Textbox_end.Size = new System.Drawing.Size(180, 21);
			this.Textbox_end.TabIndex = 2;
			this.Textbox_end.Text = "";
			this.Textbox_end.Leave += new System.EventHandler(this.Textbox_end_Leave_1);
			this.Textbox_end.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_end_KeyUp);
			// 
			// Button_search1
			// 
			this.Button_search1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_search1.ImageIndex = 0;
			this.Button_search1.Location = new System.Drawing.Point(222, 18);
			this.Button_search1.Name = "Button_search1";
			this.Button_search1.Size = new System.Drawing.Size(24, 23);
			this.Button_search1.TabIndex = 1;
			this.Button_search1.Text = "...";
			this.Button_search1.Click += new System.EventHandler(this.Button_search1_Click);
			// 
			// Button_search2
			// 
			this.Button_search2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_search2.ImageIndex = 0;
			this.Button_search2.Location = new System.Drawing.Point(464, 18);
			this.Button_search2.Name = "Button_search2";
			this.Button_search2.Size = new System.Drawing.Size(24, 23);
			this.Button_search2.TabIndex = 3;
			this.Button_search2.Text = "...";
			this.Button_search2.Click += new System.EventHandler(this.Button_search2_Click);
			// 
			// Button_go
			// 
			this.Button_go.Location = new System.Drawing.Point(392, 420);
			this.Button_go.Name = "Button_go";
			this.Button_go.Size = new System.Drawing.Size(140, 23);
			this.Button_go.TabIndex = 4;
			this.Button_go.Text = "원가 재계산 시작(&S)";
			this.Button_go.Click += new System.EventHandler(this.Button_go_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(400, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "상품입출고의 잦은 변경은 부정확한 원가산정의 원인이 될 수 있습니다. ";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(512, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "원가재계산을 통해 매출이나 반품 등 입출고된 상품에 대한 정확한 원가를 다시 산출합니다.";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 60);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(192, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "원가를 계산할 상품을 선택하세요.";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 76);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(336, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "상품을 선택하지 않으면 모든 상품의 원가를 재계산합니다.";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox2.Location = new System.Drawing.Point(8, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(524, 184);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "원가 재계산시 주의사항";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 136);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(472, 16);
			this.label7.TabIndex = 10;
			this.label7.Text = "만약, 재계산 도중에 중지해야할 경우 차후에 다시한번 재계산을 실행하시면 됩니다.";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(472, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "선택한 상품이 많거나 상품에 대한 거래량이 많을경우 다소 시간이 걸릴수 있습니다.";
			// 
			// Listbox
			// 
			this.Listbox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader1});
			this.Listbox.FullRowSelect = true;
			this.Listbox.GridLines = true;
			this.Listbox.Location = new System.Drawing.Point(8, 264);
			this.Listbox.MultiSelect = false;
			this.Listbox.Name = "Listbox";
			this.Listbox.Size = new System.Drawing.Size(524, 148);
			this.Listbox.TabIndex = 10;
			this.Listbox.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "재계산 항목";
			this.columnHeader1.Width = 520;
			// 
			// timer1
			// 
			this.timer1.Interval = 3000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Listbox_product1
			// 
			this.Listbox_product1.ItemHeight = 12;
			this.Listbox_product1.Location = new System.Drawing.Point(44, 242);
			this.Listbox_product1.Name = "Listbox_product1";
			this.Listbox_product1.Size = new System.Drawing.Size(180, 88);
			this.Listbox_product1.TabIndex = 11;
			this.Listbox_product2.ItemHeight = 12;
			this.Listbox_product2.Location = new System.Drawing.Point(288, 242);
			this.Listbox_product2.Name = "Listbox_product2";
			this.Listbox_product2.Size = new System.Drawing.Size(180, 88);
			this.Listbox_product2.TabIndex = 12;
			// 
			// Label_ing
			// 
			this.Label_ing.Location = new System.Drawing.Point(12, 416);
			this.Label_ing.Name = "Label_ing";
			this.Label_ing.Size = new System.Drawing.Size(268, 16);
			this.Label_ing.TabIndex = 14;
			// 
			// RECALCU
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(542, 448);
			this.Controls.Add(this.Label_ing);
			this.Controls.Add(this.Listbox_product2);
			this.Controls.Add(this.Listbox_product1);
			this.Controls.Add(this.Listbox);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Button_go);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RECALCU";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RECALCU";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RECALCU_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	
		//시작화면 상품 검색
		private void Button_search1_Click(object sender, System.EventArgs e)
		{
			try{
				// Opened with an empty filter; on OK, selectname is the displayed name and
				// select_num is the key kept for the range.
				MULTISEARCH dig=new MULTISEARCH("상품","",Dbconn);
				if(dig.ShowDialog(this)==DialogResult.OK)
				{
					Textbox_start.Text=dig.selectname;
					start__num=dig.select_num;
					// If no end has been chosen, the end mirrors the start, so picking only a
					// start product gives a one-product range (start and end both set to the same
					// key).
					if(end__num=="")
					{
						Textbox_end.Text=dig.selectname;             
						end__num=dig.select_num;
					}
				}
				dig.Dispose();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}				
		}
	
		//종료화면 상품 검색
		private void Button_search2_Click(object sender, System.EventArgs e)
		{
			try{
				// Choosing the end never changes the start.
				MULTISEARCH dig=new MULTISEARCH("상품","",Dbconn);
				if(dig.ShowDialog(this)==DialogResult.OK)
				{
					Textbox_end.Text=dig.selectname;
					end__num=dig.select_num;
				}
				dig.Dispose();
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}				
		}
	
		//원가 재계산 시작
		private void Button_go_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Once a run finishes, the same button closes the form.
				if(Button_go.Text=="재계산완료")
				{
					Close();
				}
				else
				{
					// The timer calls DoEvents every 3000 ms while the loop runs.
					timer1.Start();
					Button_go.Text="재계산중...";
					Button_go.Enabled=false;
					Button_search1.Enabled=false;
					Button_search2.Enabled=false;
					Textbox_start.Enabled=false;
					// Range inputs stay disabled during the run, so start__num and end__num cannot
					// change mid-loop.
					Textbox_end.Enabled=false;
				
					Listbox.Items.Add("상품 원가 재계산을 시작합니다.....");
					Label_ing.Text="원가재계산 준비중";
					// Each returned row must have num, box, pstock_price and pname columns.
					DataTable temp=Dbconn.recalcu_list(start__num, end__num);
					for(int i=0; i<temp.Rows.Count; i++ ){
						// For each product the order is: db_clean_93, then Db_recalcu_bom only
						// when box is "1", then Db_recalcu with the row's pstock_price.
						Dbconn.db_clean_93(temp.Rows[i]["num"].ToString());
						if(temp.Rows[i]["box"].ToString()=="1")
							Dbconn.Db_recalcu_bom(temp.Rows[i]["num"].ToString());
						Dbconn.Db_recalcu(temp.Rows[i]["num"].ToString(), temp.Rows[i]["pstock_price"].ToString());
		
						Listbox.Items.Add("'" + temp.Rows[i]["pname"].ToString() + "' 제품 계산이 완료되었습니다."); 
						Listbox.Items[Listbox.Items.Count-1].Focused=true;
						// Keeps the newest line scrolled into view.
						Listbox.EnsureVisible(Listbox.Items.Count-1);

						// For example, after the third of 10 rows the label reads "진행중 : 3 / 10".
						Label_ing.Text="진행중 : " + (i+1) + " / " + temp.Rows.Count;

						// Lets the window repaint and show the new list line and label between
						// products.
						Application.DoEvents();
					}	
		
					Listbox.Items.Add("원가 재계산이 완료 되었습니다.");  
					Button_go.Enabled=true;
					Button_search1.Enabled=true;
					Button_search2.Enabled=true;
					Textbox_start.Enabled=true;
					Textbox_end.Enabled=true;
                    		
					// The controls are re-enabled and the button caption now marks the finished
					// state checked at the top.
					Button_go.Text="재계산완료";
					timer1.Stop();
				}
			}

			catch(Exception ee)
			{
				// Products already handled before the exception keep whatever the database calls
				// did; this block only restores the UI so the run can be started again.
				timer1.Stop();
				exception(ee.ToString());
				Listbox.Items.Add("원가 재계산 중 오류가 발생했습니다.");
				Button_go.Text="원가 재계산 시작(&S)";
				Button_go.Enabled=true;
				Button_search1.Enabled=true;
				Button_search2.Enabled=true;
				Textbox_start.Enabled=true;
				Textbox_end.Enabled=true;
			}
		}

		private void RECALCU_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			// KeyPreview is on, so these keys reach the form even while a child control has focus.
			if(e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				Help.ShowHelp(this, Application.StartupPath+"\\probe.chm", HelpNavigator.KeywordIndex, "원가재계산");   
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.Close();
			}
			// Ctrl+S runs only while Button_go is enabled, which excludes the time a run is in
			// progress.
			if(e.Control==true && e.KeyCode == System.Windows.Forms.Keys.S && Button_go.Enabled)
			{
				Button_go_Click(sender, e);
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Pumps pending window messages during a long run.
			Application.DoEvents();
		}

		/// <summary>
		/// Each list's Leave event gets two handlers. Because the list is no longer focused when it
		/// leaves, the second handler always hides it.
		/// </summary>
		private void listbox_event_run()
		{
			Listbox_product1.KeyUp += new KeyEventHandler(this.Listbox_product1_KeyUp);
			Listbox_product1.SelectedValueChanged += new System.EventHandler(this.Listbox_product1_SelectedValueChanged);
			Listbox_product1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_product1_MouseUp);
			Listbox_product1.Leave += new EventHandler(Listbox_product1_Leave);
			Listbox_product1.Leave += new EventHandler(Textbox_start_Leave);

			Listbox_product2.KeyUp += new KeyEventHandler(this.Listbox_product2_KeyUp);
			Listbox_product2.SelectedValueChanged += new System.EventHandler(this.Listbox_product2_SelectedValueChanged);
			Listbox_product2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_product2_MouseUp);
			Listbox_product2.Leave += new EventHandler(Listbox_product2_Leave);
			Listbox_product2.Leave += new EventHandler(Textbox_end_Leave);
		}
		//리스트박스 엔터키
		private void Listbox_product1_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// With nothing selected, any key returns focus to the text box and hides the list.
				if(Listbox_product1.SelectedIndex!=-1)
				{
					if(e.KeyCode == System.Windows.Forms.Keys.Enter)
					{
						Textbox_start.Text=Listbox_product1.SelectedItem.ToString();
						// Commits the key of the highlighted item, using the same index into
						// p_numbers.
						start__num=p_numbers[Listbox_product1.SelectedIndex];
						if(end__num=="")
						{
							Textbox_end.Text=Listbox_product1.SelectedItem.ToString();
							end__num=p_numbers[Listbox_product1.SelectedIndex];
						}
						Listbox_product1.Visible=false;
						Textbox_end.Focus();
					}
					else if(e.KeyCode == System.Windows.Forms.Keys.Up)
					{
						// Up on the first item moves focus back to the text box.
						if(Listbox_product1.SelectedItem==Listbox_product1.Items[0])
						{
							Textbox_start.Focus();
							Textbox_start.SelectAll();
						}
					}
				}
				else
				{
					Textbox_start.Focus();
					Listbox_product1.Visible=false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		//리스트박스 선택
		private void Listbox_product1_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only copies the highlighted name into the text box while browsing; start__num
				// changes only on Enter or a mouse click.
				if(Listbox_product1.SelectedIndex!=-1)
				{
					Textbox_start.Text=Listbox_product1.SelectedItem.ToString();

					Textbox_start.SelectAll();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		//리스트박스 마우스 업...
		private void Listbox_product1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// A click commits the item just as Enter does, including the end-mirrors-start
				// rule.
				if(Listbox_product1.SelectedItem != null)
				{
					if(Listbox_product1.Visible==true)
					{
						Listbox_product1.Visible=false;
					}
					Textbox_start.Text=Listbox_product1.SelectedItem.ToString();
					start__num=p_numbers[Listbox_product1.SelectedIndex];
					if(end__num=="")
					{
						Textbox_end.Text=Listbox_product1.SelectedItem.ToString();
						end__num=p_numbers[Listbox_product1.SelectedIndex];
					}
					Listbox_product1.Visible=false;
					Textbox_end.Focus();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		//리스트박스 이벤트
		private void Listbox_product1_Leave(object sender, EventArgs e)
		{
			try
			{
				// The list stays visible when focus goes back to its own text box.
				if(!(Textbox_start.Focused))
				{
					Listbox_product1.Visible=false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		//텍스트박스 떠남
		private void Textbox_start_Leave(object sender, EventArgs e)
		{
			try
			{
				if(!(Listbox_product1.Focused))
				{
					if(Listbox_product1.Visible==true)
					{
						Listbox_product1.Visible=false;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		//텍스트박스 키 이벤트
		private void Textbox_start_KeyUp(object sender, KeyEventArgs e)
		{
			if((int)e.KeyCode==229)
			{
				return; //입력 한글자키 같은 조합키이면 넘기고...
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				// Up enters the list only if it is visible, but Down moves focus into it either
				// way.
				if(Listbox_product1.Visible==true)
				{
					Listbox_product1.Focus();
					if(Listbox_product1.Items.Count!=0)
					{
						// Selecting the first item fires SelectedValueChanged, which copies its
						// name into the text box.
						Listbox_product1.SelectedItem=Listbox_product1.Items[0];
						return;
					}
				}
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				Listbox_product1.Focus();
				if(Listbox_product1.Items.Count!=0)
				{
					Listbox_product1.SelectedItem=Listbox_product1.Items[0];
					return;
				}
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.F12)
			{
				try
				{
					// F12 opens the search dialog with the typed text as its filter.
					MULTISEARCH dig=new MULTISEARCH("상품",Textbox_start.Text,Dbconn);
                    
					if(Listbox_product1.Visible==true)
					{
						Listbox_product1.Visible=false;
					}
					if(dig.ShowDialog(this)==DialogResult.OK)
					{
						Textbox_start.Text=dig.selectname;
						start__num=dig.select_num;
						if(end__num=="")
						{
							Textbox_end.Text=dig.selectname;
							end__num=dig.select_num;
						}
					}
					dig.Dispose();
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}
			else
			{
				// Enter only hides the list and moves on; it does not set start__num, which keeps
				// its previous value.
				if(e.KeyCode == System.Windows.Forms.Keys.Enter)
				{
					Listbox_product1.Visible=false;
					Textbox_end.Focus();
					return;
				}
				try
				{
					// Any other key rebuilds the list from the current text. For example, a search
					// that returns 3 rows gives p_numbers a length of 3 and the list 3 names.
					Listbox_product1.Items.Clear();
                				
					if(Textbox_start.Text.Trim()!="")
					{
						DataTable dt = new DataTable("aaa");
						dt = Dbconn.quick_search_product(Textbox_start.Text);
					
						p_numbers=new string[dt.Rows.Count];
						if(dt.Rows.Count!=0)
						{
							for(int i=0; i<dt.Rows.Count; i++ ) {
								p_numbers[i]=dt.Rows[i][0].ToString();
								Listbox_product1.Items.Add(dt.Rows[i]["name"]);
							}
						}
						// The list is shown even when the search returned no rows.
						Listbox_product1.Visible=true;
					}
					else
					{
						if(Listbox_product1.Visible==true){
							Listbox_product1.Visible=false;
						}
					}
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}
		}

		//리스트박스 
		private void Listbox_product2_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if(Listbox_product2.SelectedIndex!=-1)
				{
					if(e.KeyCode == System.Windows.Forms.Keys.Enter)
					{
						Textbox_end.Text=Listbox_product2.SelectedItem.ToString();
						// Committing an end product moves focus to the start button.
						end__num=p_numbers[Listbox_product2.SelectedIndex];
						Listbox_product2.Visible=false;
						Button_go.Focus();
					}
					else if(e.KeyCode == System.Windows.Forms.Keys.Up)
					{
						if(Listbox_product2.SelectedItem==Listbox_product2.Items[0])
						{
							Textbox_end.Focus();
							Textbox_end.SelectAll();
						}
					}
				}
				else
				{
					Textbox_end.Focus();
					Listbox_product2.Visible=false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Listbox_product2_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(Listbox_product2.SelectedIndex!=-1)
				{
					// Mirrors the start side: shows the name without committing end__num.
					Textbox_end.Text=Listbox_product2.SelectedItem.ToString();
					Textbox_end.SelectAll();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		private void Listbox_product2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if(Listbox_product2.SelectedItem != null)
				{
					if(Listbox_product2.Visible==true)
					{
						Listbox_product2.Visible=false;
					}
					Textbox_end.Text=Listbox_product2.SelectedItem.ToString();
					// Indexes the shared p_numbers array, which the end box's own search last
					// rebuilt.
					end__num=p_numbers[Listbox_product2.SelectedIndex];
					Listbox_product2.Visible=false;
					Button_go.Focus();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		private void Listbox_product2_Leave(object sender, EventArgs e)
		{
			try
			{
				if(!(Textbox_end.Focused))
				{
					Listbox_product2.Visible=false;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}


		private void Textbox_end_Leave(object sender, EventArgs e)
		{
			try
			{
				if(!(Listbox_product2.Focused))
				{
					if(Listbox_product2.Visible==true)
					{
						Listbox_product2.Visible=false;
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void Textbox_end_KeyUp(object sender, KeyEventArgs e)
		{
			if((int)e.KeyCode==229)
			{
				// The end box follows the same key rules as the start box, except that a selection
				// never changes the start.
				return; //입력 한글자키 같은 조합키이면 넘기고...
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				if(Listbox_product2.Visible==true)
				{
					Listbox_product2.Focus();
					if(Listbox_product2.Items.Count!=0)
					{
						Listbox_product2.SelectedItem=Listbox_product2.Items[0];
						return;
					}
				}
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				Listbox_product2.Focus();
				if(Listbox_product2.Items.Count!=0)
				{
					Listbox_product2.SelectedItem=Listbox_product2.Items[0];
					return;
				}
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.F12)
			{
				try
				{
					MULTISEARCH dig=new MULTISEARCH("상품",Textbox_end.Text,Dbconn);
					
					if(Listbox_product2.Visible==true)
					{
						Listbox_product2.Visible=false;
					}
					if(dig.ShowDialog(this)==DialogResult.OK)
					{
						Textbox_end.Text=dig.selectname;
						end__num=dig.select_num;
					}
					dig.Dispose();
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}
			else
			{
				if(e.KeyCode == System.Windows.Forms.Keys.Enter)
				{
					// As on the start side, Enter does not set end__num.
					Listbox_product2.Visible=false;
					Textbox_end.Focus();
					return;
				}
				try
				{
					Listbox_product2.Items.Clear();
				
					if(Textbox_end.Text.Trim()!="")
					{
						DataTable dt = new DataTable("aaa");
						dt = Dbconn.quick_search_product(Textbox_end.Text);
						// Overwrites the keys built by the start box's search, if any.
						p_numbers=new string[dt.Rows.Count];
						if(dt.Rows.Count!=0)
						{
							for(int i=0; i<dt.Rows.Count; i++ ) {
								p_numbers[i]=dt.Rows[i][0].ToString();
								Listbox_product2.Items.Add(dt.Rows[i]["name"]);
							}
						}
						Listbox_product2.Visible=true;
					}
					else
					{
						if(Listbox_product2.Visible==true){
							Listbox_product2.Visible=false;
						}
					}
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}
		}

		/// <summary>
		/// Wired in InitializeComponent; hides the start list whenever the start box loses focus,
		/// whatever control receives it.
		/// </summary>
		private void Textbox_start_Leave_1(object sender, System.EventArgs e)
		{
			if(Listbox_product1.Visible==true)
			{
				Listbox_product1.Visible=false;
			}
		}

		private void Textbox_end_Leave_1(object sender, System.EventArgs e)
		{
			// Same rule for the end list.
			if(Listbox_product2.Visible==true)
			{
				Listbox_product2.Visible=false;
			}
		}
		//예외
		private void exception(string ee)
		{
			// Loads the whole existing log, adds a row and rewrites the file, so the cost of each
			// call grows with the size of the log.
			try
			{
				DataSet error=new DataSet();
				FileInfo file=new FileInfo(Application.StartupPath+"\\err.log");
				if(file.Exists)
				{
					error.ReadXml(Application.StartupPath+"\\err.log");
				}
				// Makes sure the log table and its list column exist when the file is missing or
				// has a different shape.
				if(!error.Tables.Contains("log"))
				{
					error.Tables.Add("log");
				}
				if(!error.Tables["log"].Columns.Contains("list"))
				{
					error.Tables["log"].Columns.Add("list");
				}
				DataRow row;
				row=error.Tables["log"].NewRow();

				// Each entry is the current time in local culture format, a newline, then the
				// exception text.
				row["list"]=System.DateTime.Now.ToString()+"\n"+ee;
				error.Tables["log"].Rows.Add(row);
				// Any failure here is swallowed, so logging never throws back into the calling
				// handler.
				error.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch
			{
			}
		}
	}
}
