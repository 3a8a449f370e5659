/*
 * Provides a stock-adjustment form: for a chosen date it loads products with their current
 * quantities into a grid, lets the user enter adjustment quantities and unit prices, and saves
 * them with a memo through DBCONN. Each date change clears pc_num, asks Dbconn for an adjustment
 * number already stored on that date, loads its memo if there is one, and then refills the grid.
 * The first date comes from the constructor's string, applied in Load. Leaving a grid row checks
 * its entries and recomputes its after-adjustment quantity. The search box offers product-name
 * suggestions and selects the matching grid row, and saving passes the grid table with a one-row
 * summary table to Dbconn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using selvalin;
using System.IO;
namespace selvalin
{
	/// <summary>
	/// MOVECHANGE2에 대한 요약 설명입니다.
	/// </summary>
	public class MOVECHANGE2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main's running flag is raised while the grid loads; Dbconn supplies every query and the
		/// save.
		/// </summary>
		MAIN Main;
		DBCONN Dbconn;
		/// <summary>
		/// dt_product is the table bound to the grid; dt_data is rebuilt on each save as the
		/// one-row summary.
		/// </summary>
		DataTable dt_product, dt_data;

        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button Button_search;
        private System.Windows.Forms.Label Label_search;
        private System.Windows.Forms.ListBox Listbox_office;
        private System.Windows.Forms.TextBox Textbox_search;
        private System.Windows.Forms.Button Button_save;
        private System.Windows.Forms.Button Button_cancel;
        private System.Windows.Forms.TextBox Textbox_memo;
        private System.Windows.Forms.DateTimePicker Date_input;
        private System.Windows.Forms.DataGrid Datagrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn1;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn2;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn3;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn4;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn5;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn6;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn7;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn8;
        private DataGridColoredTextBoxColumn dataGridTextBoxColumn9;
        /// <summary>
        /// update_set sets update and pc_num when the chosen date already has an adjustment number,
        /// and both are passed to Move_update_product and Move_product_save; pc_num is cleared on
        /// every date change.
        /// </summary>
        private bool update=false;
        private long pc_num=0;
        private System.Windows.Forms.Panel Panel_wait;
        private System.Threading.Thread thread;
        /// <summary>
        /// first limits the Load work to the first Load event; datess holds the constructor's date
        /// text until then.
        /// </summary>
        private bool first=true;
        private System.Windows.Forms.Label label4;
        private string datess="";
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// number holds the id from column 0 of each quick-search row, at the same index as its
		/// listbox item, so SelectedIndex maps a suggestion to its id.
		/// </summary>
		private int[] number;
		/// <summary>
		/// selected is the grid row last highlighted by a search (-1 for none); point is the row
		/// that was current before the latest cell change (-1 before the first).
		/// </summary>
		private int selected=-1;
		private int point=-1;
		/// <summary>
		/// Dg_columns_set must create the column objects before setting_grid_product configures
		/// them; no data is loaded here, because loading waits for Load.
		/// </summary>
		public MOVECHANGE2(MAIN main, DBCONN Dbconn, string dates)
		{
			try{
			// Windows Form 디자이너 지원에 필요합니다.
			InitializeComponent();
			style(this);
            Main = main;
            this.Dbconn = Dbconn;

            this.Icon = new Icon(GetType(), "icons.055.ico");
            event_conect();
            Dg_columns_set();
            setting_grid_product();
            datess = dates;
			}catch(Exception ee){exception(ee.ToString());}
			
		}
		/// <summary>
		/// Walks the control tree recursively, setting FlatStyle.System on every Button and Label
		/// at any depth.
		/// </summary>
		private void style(Control parent)
		{
			try{
			foreach(Control contl in parent.Controls)
			{
				Button buttom = contl as Button;
				Label label = contl as Label;
				if(buttom != null) buttom.FlatStyle = System.Windows.Forms.FlatStyle.System;
				else if(label != null) label.FlatStyle = System.Windows.Forms.FlatStyle.System;
				style(contl);
			}
			}catch(Exception ee){exception(ee.ToString());}
		}
		
		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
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

		#region Windows Form 디자이너에서 생성한 코드 
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.label47 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.Textbox_memo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Date_input = new System.Windows.Forms.DateTimePicker();
            this.Button_search = new System.Windows.Forms.Button();
            this.Label_search = new System.Windows.Forms.Label();
            this.Listbox_office = new System.Windows.Forms.ListBox();
            this.Textbox_search = new System.Windows.Forms.TextBox();
            this.Button_save = new System.Windows.Forms.Button();
            this.Button_cancel = new System.Windows.Forms.Button();
            this.Datagrid = new System.Windows.Forms.DataGrid();
            this.Panel_wait = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Datagrid)).BeginInit();
            this.SuspendLayout();
            // 
            // label47
            // 
            this.label47.Font = new System.Drawing.Font("굴림", 5F);
            this.label47.Location = new System.Drawing.Point(9, 10);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(10, 10);
            this.label47.TabIndex = 161;
            this.label47.Text = "■";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(21, 8);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(44, 12);
            this.label21.TabIndex = 160;
            this.label21.Text = "일반";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("굴림", 5F);
            this.label1.Location = new System.Drawing.Point(9, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 10);
            this.label1.TabIndex = 163;
            this.label1.Text = "■";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(21, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 12);
            this.label2.TabIndex = 162;
            this.label2.Text = "조정품목";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Location = new System.Drawing.Point(8, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(679, 49);
            this.panel2.TabIndex = 164;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.Textbox_memo);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.Date_input);
            this.panel3.Location = new System.Drawing.Point(1, 1);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(677, 47);
            this.panel3.TabIndex = 170;
            // 
            // Textbox_memo
            // 
            this.Textbox_memo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Textbox_memo.AutoSize = false;
            this.Textbox_memo.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_memo.Location = new System.Drawing.Point(136, 23);
            this.Textbox_memo.MaxLength = 32145;
            this.Textbox_memo.Name = "Textbox_memo";
            this.Textbox_memo.Size = new System.Drawing.Size(532, 21);
            this.Textbox_memo.TabIndex = 1;
            this.Textbox_memo.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(136, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "적요(조정사유)";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "조정일자:";
            // 
            // Date_input
            // 
            this.Date_input.Location = new System.Drawing.Point(8, 23);
            this.Date_input.Name = "Date_input";
            this.Date_input.Size = new System.Drawing.Size(120, 21);
            this.Date_input.TabIndex = 0;
            this.Date_input.Value = new System.DateTime(1753, 1, 1, 19, 18, 0, 0);
            this.Date_input.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Date_input_KeyUp);
            this.Date_input.ValueChanged += new System.EventHandler(this.Date_input_ValueChanged_1);
            // 
            // Button_search
            // 
            this.Button_search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_search.Location = new System.Drawing.Point(580, 80);
            this.Button_search.Name = "Button_search";
            this.Button_search.Size = new System.Drawing.Size(75, 22);
            this.Button_search.TabIndex = 4;
            this.Button_search.Text = "검 색";
            this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
            // 
            // Label_search
            // 
            this.Label_search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Label_search.ForeColor = System.Drawing.Color.Black;
            this.Label_search.Location = new System.Drawing.Point(378, 85);
            this.Label_search.Name = "Label_search";
            this.Label_search.Size = new System.Drawing.Size(48, 12);
            this.Label_search.TabIndex = 167;
            this.Label_search.Text = "상품명: ";
            this.Label_search.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Listbox_office
            // 
            this.Listbox_office.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Listbox_office.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Listbox_office.ItemHeight = 12;
            this.Listbox_office.Location = new System.Drawing.Point(428, 100);
            this.Listbox_office.Name = "Listbox_office";
            this.Listbox_office.Size = new System.Drawing.Size(148, 74);
            this.Listbox_office.TabIndex = 3;
            this.Listbox_office.Visible = false;
            // 
            // Textbox_search
            // 
            this.Textbox_search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Textbox_search.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_search.Location = new System.Drawing.Point(428, 80);
            this.Textbox_search.MaxLength = 40;
            this.Textbox_search.Name = "Textbox_search";
            this.Textbox_search.Size = new System.Drawing.Size(146, 21);
            this.Textbox_search.TabIndex = 2;
            this.Textbox_search.Text = "";
            this.Textbox_search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_search_KeyUp);
            // 
            // Button_save
            // 
            this.Button_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_save.Location = new System.Drawing.Point(520, 376);
            this.Button_save.Name = "Button_save";
            this.Button_save.TabIndex = 6;
            this.Button_save.Text = "저 장";
            this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
            // 
            // Button_cancel
            // 
            this.Button_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_cancel.Location = new System.Drawing.Point(600, 376);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.TabIndex = 7;
            this.Button_cancel.Text = "취 소";
            this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
            // 
            // Datagrid
            // 
            this.Datagrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.Datagrid.CaptionVisible = false;
            this.Datagrid.CausesValidation = false;
            this.Datagrid.DataMember = "";
            this.Datagrid.GridLineColor = System.Drawing.Color.Gray;
            this.Datagrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Datagrid.Location = new System.Drawing.Point(8, 104);
            this.Datagrid.Name = "Datagrid";
            this.Datagrid.ParentRowsBackColor = System.Drawing.Color.White;
            this.Datagrid.Size = new System.Drawing.Size(680, 264);
            this.Datagrid.TabIndex = 5;
            this.Datagrid.CurrentCellChanged += new System.EventHandler(this.Datagrid_CurrentCellChanged);
            // 
            // Panel_wait
            // 
            this.Panel_wait.BackColor = System.Drawing.Color.White;
            this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_wait.Location = new System.Drawing.Point(220, 152);
            this.Panel_wait.Name = "Panel_wait";
            this.Panel_wait.Size = new System.Drawing.Size(256, 52);
            this.Panel_wait.TabIndex = 168;
            this.Panel_wait.Visible = false;
            this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_wait_Paint);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(72, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(292, 16);
            this.label4.TabIndex = 169;
            this.label4.Text = "(상품단가에는 상품별 평균매입금액이 표시됩니다.)";
            // 
            // MOVECHANGE2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(696, 406);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Panel_wait);
            this.Controls.Add(this.Listbox_office);
            this.Controls.Add(this.Datagrid);
            this.Controls.Add(this.Button_cancel);
            this.Controls.Add(this.Button_save);
            this.Controls.Add(this.Button_search);
            this.Controls.Add(this.Label_search);
            this.Controls.Add(this.Textbox_search);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label47);
            this.Controls.Add(this.label21);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(672, 250);
            this.Name = "MOVECHANGE2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MOVECHANGE2";
            this.Resize += new System.EventHandler(this.MOVECHANGE2_Resize);
            this.Load += new System.EventHandler(this.MOVECHANGE2_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MOVECHANGE2_KeyUp);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Datagrid)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// Only creates the table style and the nine column objects; setting_grid_product attaches
		/// and configures them, so it must run afterwards.
		/// </summary>
		private void Dg_columns_set()
		{
			dataGridTableStyle1 = new DataGridTableStyle();
			dataGridTextBoxColumn1 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn2 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn3 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn4 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn5 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn6 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn7 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn8 = new DataGridColoredTextBoxColumn();
			dataGridTextBoxColumn9 = new DataGridColoredTextBoxColumn();
		}
		private void setting_grid_product()
		{
		try{
			this.Datagrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[]
				{this.dataGridTableStyle1});
			dataGridTableStyle1.DataGrid = Datagrid;
			dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[]
				{this.dataGridTextBoxColumn1,
				this.dataGridTextBoxColumn2,
				this.dataGridTextBoxColumn3,
				this.dataGridTextBoxColumn4,
				this.dataGridTextBoxColumn5,
				this.dataGridTextBoxColumn6,
				this.dataGridTextBoxColumn7,
				this.dataGridTextBoxColumn8,this.dataGridTextBoxColumn9});
			// The style applies only to a bound table whose TableName is "product", so the table
			// returned by Move_update_product needs that name.
			dataGridTableStyle1.MappingName = "product";
			dataGridTableStyle1.RowHeadersVisible = true;            
			dataGridTableStyle1.GridLineColor = Color.Gray;

			this.dataGridTextBoxColumn1.HeaderText = "pnum";
			this.dataGridTextBoxColumn1.MappingName = "pnum";
			this.dataGridTextBoxColumn1.NullText = "";
			// Width 0 hides pnum while keeping it in each row, where save_product reads it.
			this.dataGridTextBoxColumn1.Width = 0;
			this.dataGridTextBoxColumn1.ReadOnly = true;

			this.dataGridTextBoxColumn2.HeaderText = "상품코드";
			this.dataGridTextBoxColumn2.MappingName = "상품코드";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.Width = 60;
			this.dataGridTextBoxColumn2.ReadOnly = true;

			this.dataGridTextBoxColumn3.HeaderText = "품목명";
			this.dataGridTextBoxColumn3.MappingName = "품목명";
			this.dataGridTextBoxColumn3.NullText = "";
			this.dataGridTextBoxColumn3.Width = 100;
			this.dataGridTextBoxColumn3.ReadOnly = true;

			this.dataGridTextBoxColumn4.HeaderText = "규격";
			this.dataGridTextBoxColumn4.MappingName = "규격";
			this.dataGridTextBoxColumn4.NullText = "";
			this.dataGridTextBoxColumn4.Width = 70;
			this.dataGridTextBoxColumn4.ReadOnly = true;

			this.dataGridTextBoxColumn5.HeaderText = "상세규격";
			this.dataGridTextBoxColumn5.MappingName = "상세규격";
			this.dataGridTextBoxColumn5.NullText = "";
			this.dataGridTextBoxColumn5.Width = 100;
			this.dataGridTextBoxColumn5.ReadOnly = true;

			this.dataGridTextBoxColumn6.HeaderText = "현재수량";
			this.dataGridTextBoxColumn6.MappingName = "현재수량";
			this.dataGridTextBoxColumn6.Width = 80;
			this.dataGridTextBoxColumn6.ReadOnly = true;

			// 조정수량 and 단가 are the only columns not marked ReadOnly, so they are where the user
			// types.
			this.dataGridTextBoxColumn7.HeaderText = "조정수량";
			this.dataGridTextBoxColumn7.MappingName = "조정수량";
			this.dataGridTextBoxColumn7.Width = 80;
			dataGridTextBoxColumn7.apply = true;

			this.dataGridTextBoxColumn8.HeaderText = "단가";
			this.dataGridTextBoxColumn8.MappingName = "단가";
			// Null 단가 cells display today's date as yyyy-MM-dd, taken from the first ten
			// characters of the "u" format.
			this.dataGridTextBoxColumn8.NullText = DateTime.Now.ToString("u").Substring(0,10);
			this.dataGridTextBoxColumn8.Width = 80;
			this.dataGridTextBoxColumn8.apply = true;

			this.dataGridTextBoxColumn9.HeaderText = "조정후수량";
			this.dataGridTextBoxColumn9.MappingName = "조정후수량";
			this.dataGridTextBoxColumn9.Width = 80;
			this.dataGridTextBoxColumn9.ReadOnly = true;
			}catch(Exception ee){exception(ee.ToString());}
		}
		/// <summary>
		/// Wires the suggestion-list and search-box handlers that InitializeComponent does not hook
		/// up.
		/// </summary>
		private void event_conect()
		{
			try
			{
			Listbox_office.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_office_KeyUp);
			Listbox_office.SelectedValueChanged += new System.EventHandler(this.Listbox_office_SelectedValueChanged);
			Listbox_office.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_office_MouseUp);
			Listbox_office.Leave += new System.EventHandler(this.Listbox_office_Leave);
			Textbox_search.Leave += new System.EventHandler(this.Textbox_search_Leave);
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// Clicking a suggestion hides the list and runs the grid search with the text that
		/// SelectedValueChanged already copied into the box.
		/// </summary>
		private void Listbox_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try{
			if(Listbox_office.SelectedItem!= null)
			{
				if(Listbox_office.Visible == true) Listbox_office.Visible = false;

				Button_search_Click(sender,e);
			}
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// Copies the highlighted suggestion into the search box as the selection moves, so
		/// keyboard navigation previews it; SelectAll lets the next keystroke replace it.
		/// </summary>
		private void Listbox_office_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try{
			if(Listbox_office.SelectedIndex !=-1)
			{
				this.Textbox_search.Text = this.Listbox_office.SelectedItem.ToString();
				Textbox_search.SelectAll();
			}
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// Enter commits the suggestion and searches; Up on the first item returns focus to the
		/// box; any key with nothing selected hides the list and returns to the box.
		/// </summary>
		private void Listbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try{
			if(Listbox_office.SelectedIndex != -1)
			{
				if(e.KeyCode == Keys.Enter)
				{
					this.Textbox_search.Text = this.Listbox_office.SelectedItem.ToString();
					Listbox_office.Visible = false;
					Button_search_Click(sender,e);
				}
				else if(e.KeyCode == Keys.Up && Listbox_office.SelectedItem == Listbox_office.Items[0])
				{
					Textbox_search.Focus();
					Textbox_search.SelectAll();
				}
			}
			else
			{
				Textbox_search.Focus();
				Listbox_office.Visible = false;
			}
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// Together with Textbox_search_Leave this hides the list once focus leaves both the box
		/// and the list, but not while focus moves between them.
		/// </summary>
		private void Listbox_office_Leave(object sender, System.EventArgs e)
		{
			try{
			if(Textbox_search.Focused == false) Listbox_office.Visible = false;
			}catch(Exception ee){exception(ee.ToString());}
		}

		private void Textbox_search_Leave(object sender, System.EventArgs e)
		{
			try{
			if(Listbox_office.Focused == false && Listbox_office.Visible == true) Listbox_office.Visible = false;
			}catch(Exception ee){exception(ee.ToString());}
		}

        /// <summary>
        /// Up enters the list only when it is visible, Down enters it even when hidden, and both
        /// select its first item; Enter hides the list and searches; any other key reruns the quick
        /// search.
        /// </summary>
        private void Textbox_search_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if ((int)e.KeyCode == 229) return;
			try{
				if((int)e.KeyCode == 229) return;
			if(e.KeyCode == Keys.Up)
			{
				if(Listbox_office.Visible == true)
				{
					Listbox_office.Focus();
					if(Listbox_office.Items.Count != 0) Listbox_office.SelectedItem = Listbox_office.Items[0];
				}
			}
			else if(e.KeyCode == Keys.Down)
			{
				Listbox_office.Focus();
				if(Listbox_office.Items.Count != 0) Listbox_office.SelectedItem = Listbox_office.Items[0];
			}
			else if(e.KeyCode == Keys.Enter)
			{
				Listbox_office.Visible = false;
				Button_search_Click(sender,e);
			}
			else
			{
				try{	
					
					// Clearing first means stale suggestions never remain after the text is
					// emptied or the query fails.
					Listbox_office.Items.Clear();
					if(Textbox_search.Text.Trim() != "")
					{
						// Each keystroke queries quick_search_product; number is resized to the
						// result so its indexes match the listbox items, and the list is shown
						// even when the result is empty.
						DataTable dt=new DataTable("aaa");
						dt = Dbconn.quick_search_product(Textbox_search.Text);
						number = new int[dt.Rows.Count];
						if(dt.Rows.Count!=0)
						{
							for(int i=0 ; i<dt.Rows.Count ; i++)
							{
								// Column 0 must parse as an int; a failing row throws, is logged,
								// and leaves the list holding only the rows before it.
								number[i] = Convert.ToInt32(dt.Rows[i][0].ToString());
								Listbox_office.Items.Add(dt.Rows[i]["name"]);
							}
						}
						Listbox_office.Visible = true;
					}
					else if(Listbox_office.Visible == true)
					{
						Listbox_office.Visible = false;
					}
				}catch(Exception ee){exception(ee.ToString());}
			}
			}catch(Exception ee){exception(ee.ToString());}
		}
		/// <summary>
		/// Disables the inputs and shows the wait panel; Refresh paints it at once because the load
		/// then runs on this same thread and blocks normal painting.
		/// </summary>
		private void thread_start()
		{
			Textbox_search.Enabled = false;
			Date_input.Enabled = false;
			Button_search.Enabled = false;
			Button_save.Enabled = false;
			Panel_wait.Show();
			Panel_wait.Refresh();
			Main.running = true;
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Datagrid.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}
		/// <summary>
		/// Reverses thread_start; fill_product calls it after its catch, so the controls are
		/// re-enabled even when loading failed.
		/// </summary>
		private void thread_end()
		{
			Datagrid.Refresh();
			Panel_wait.Hide();
            Datagrid.Cursor = System.Windows.Forms.Cursors.Arrow;
			Cursor = System.Windows.Forms.Cursors.Arrow;
			Main.running = false;
			Textbox_search.Enabled = true;
			Date_input.Enabled = true;
			Button_search.Enabled = true;
			Button_save.Enabled = true;
		}
		/// <summary>
		/// Loads the date's products using the selected suggestion's id (else 0), the first ten
		/// characters of the short date and pc_num; AllowNew and AllowDelete false keep the grid's
		/// rows fixed to the query result.
		/// </summary>
		private void fill_product()
		{
			try{	
			thread_start();
					
					// If the query call throws, dt_product stays this empty table and the grid
					// keeps its previous source.
					dt_product = new DataTable("product");
                    if (Listbox_office.SelectedItems.Count != 0)
                    {
                        dt_product = Dbconn.Move_update_product(number[Listbox_office.SelectedIndex], Date_input.Value.ToShortDateString().Substring(0, 10), pc_num);
                    }else
                        dt_product = Dbconn.Move_update_product(0, Date_input.Value.ToShortDateString().Substring(0, 10), pc_num);
					
				try
				{
					dt_product.DefaultView.AllowDelete = false;
					dt_product.DefaultView.AllowNew = false;
					Datagrid.DataSource = dt_product;
				}
				catch(Exception ee)
				{
					exception(ee.ToString());
				}
			}catch(Exception ee){exception(ee.ToString());}
		thread_end();
		}

		/// <summary>
		/// Exact, case-sensitive match of 품목명 against the box text; the first matching row becomes
		/// current and selected and the previous highlight is cleared, while no match leaves the
		/// grid unchanged.
		/// </summary>
		private void Button_search_Click(object sender, System.EventArgs e)
		{
			try{
			if(dt_product.Rows.Count!=0)
			{
				for(int i=0 ;i<dt_product.Rows.Count ; i++)
				{
					if(dt_product.Rows[i]["품목명"].ToString() == Textbox_search.Text)
					{
						if(selected!=-1)
						{
							Datagrid.UnSelect(selected);
						}
						Datagrid.CurrentRowIndex = i;
						Datagrid.Select(i);
						selected = i;
						break;
					}
				}
			}
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// Example: a form 712 wide and 450 high gives panel2 687, panel3 685 and a grid of 688 by
		/// 274.
		/// </summary>
		private void MOVECHANGE2_Resize(object sender, System.EventArgs e)
		{
			try{
			panel2.Width = this.Width-25;
			panel3.Width = panel2.Width-2;
   			Datagrid.Width = this.Width-24;
			Datagrid.Height = this.Height-160-16;
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// On each cell change, validates the row being left (point) and then records the new
		/// current row; positions 5 to 8 are the ones the grid style lists as 현재수량, 조정수량, 단가,
		/// 조정후수량.
		/// </summary>
		private void Datagrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try{
			if(point != -1)
			{
				// Trace: column 5 "10", column 6 "-3" gives column 8 = 7; column 6 "abc" is reset
				// to "0" and column 8 is left unchanged; an invalid column 7 becomes "0".
				if(num_check(dt_product.Rows[point][6].ToString()))
				{
					dt_product.Rows[point][8] = Dbconn.ConvertInt64(dt_product.Rows[point][5].ToString()) + Dbconn.ConvertInt64(dt_product.Rows[point][6].ToString());
				}
				else dt_product.Rows[point][6]="0";
				if(!num_check(dt_product.Rows[point][7].ToString())) dt_product.Rows[point][7] = "0";
			}
			point = Convert.ToInt32(Datagrid.CurrentCell.RowNumber.ToString());
			}catch(Exception ee){exception(ee.ToString());}
		}
		/// <summary>
		/// Builds the summary row and saves; example rows (단가 1000, 조정수량 2), (500, -1), (800, 0)
		/// give pc_count 2, total_price 1500 and p_num from the first row.
		/// </summary>
		private void save_product()
		{
			dt_data = new DataTable("data");
			dt_data.Columns.Add("pc_date");
			dt_data.Columns.Add("pc_memo");
			dt_data.Columns.Add("p_num");
			dt_data.Columns.Add("pc_count");
			dt_data.Columns.Add("total_price");
			DataRow dr;
			string p_num="";
			long count=0;
			double total_price=0;
			try
			{
				dr = dt_data.NewRow();
				
				dr["pc_date"] = Date_input.Value.ToShortDateString().Substring(0,10);
				dr["pc_memo"] = Textbox_memo.Text;
				
				for(int i=0 ; i<dt_product.Rows.Count ; i++)
				{
					if(p_num == "" && dt_product.Rows[i]["조정수량"].ToString() != "0")
						p_num = dt_product.Rows[i]["pnum"].ToString();
					if(dt_product.Rows[i]["조정수량"].ToString() != "0")
					{
						count ++;
						total_price += Convert.ToDouble(dt_product.Rows[i]["단가"].ToString())
							*Convert.ToDouble(dt_product.Rows[i]["조정수량"].ToString());
					}
					else total_price += 0;
				}
				if(p_num =="") p_num = "0";
				dr["p_num"] = p_num;
				dr["pc_count"] = count;
				dr["total_price"] = total_price;
				dt_data.Rows.Add(dr);

				// A false return becomes an exception, so both failure paths share the catch
				// below.
				if(Dbconn.Move_product_save(dt_product,dt_data,pc_num,update))
					MessageBox.Show(count + "개 상품 재고조정되었습니다.\n" +
						"정확한 원가산출을 위해, 조정이 된 상품은 상품원가재계산을 실행하기를 권장합니다.");
				else
					throw new Exception("재고조정 자료를 기록하지 못했습니다.");
			}
			catch(Exception e)
			{
				exception(e.ToString());
				MessageBox.Show("저장하지 못했습니다.\n" + e.Message);
				// The rethrow reaches Button_save_Click, whose own catch logs it a second time.
				throw;
			}
		}
		/// <summary>
		/// Accepts digits (char.IsNumber), a leading '-' and '.' characters; an empty string
		/// returns true, and a caught exception is logged and also returns true.
		/// </summary>
		private bool num_check(string str)
		{
			int num=0;
			try{
			for(int i=0 ; i<str.Length ; i++)
			{
				if(!char.IsNumber(str,i) && !(i == 0 && str.Substring(0,1) == "-"))
				{
					if(str.Substring(i,1) == ".")
					{
						// Trace: the first '.' raises num from 0 to 1, a second passes with num 1
						// and raises it to 2, and a third fails.
						if(num > 1) return false;
						num++;
					}
					else return false;
				}
			}
			}catch(Exception ee){exception(ee.ToString());}
			return true;
		}

		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			try{
			Close();
			}catch(Exception ee){exception(ee.ToString());}
		}

		private void Button_save_Click(object sender, System.EventArgs e)
		{
			try{
			save_product();
			// Close is skipped when save_product throws, so entered changes stay on the form.
			Close();
			}catch(Exception ee){exception(ee.ToString());}
		}
		/// <summary>
		/// A pc_num of 0 changes nothing; otherwise the form switches to update mode and element 1
		/// of Move_update_general's result fills the memo.
		/// </summary>
		public void update_set(long pc_num)
		{
			try{
			if(pc_num != 0)
			{
				this.pc_num = pc_num;
				update = true;

				string[] str = Dbconn.Move_update_general(pc_num);
				Textbox_memo.Text = str[1];
				Textbox_memo.Focus();
			}
			}catch(Exception ee){exception(ee.ToString());}
		}

        /// <summary>
        /// pc_num is cleared first, so when Move_get_num returns 0 and update_set does nothing, the
        /// grid loads with pc_num 0.
        /// </summary>
        private void Date_input_ValueChanged_1(object sender, System.EventArgs e)
		{
			try{
			pc_num = 0;
			update_set(Dbconn.Move_get_num(Date_input.Value));
			fill_product();
			}catch(Exception ee){exception(ee.ToString());}
		}

		/// <summary>
		/// With KeyPreview set, this sees keys from any child control: Ctrl+S saves and closes on
		/// success, and Escape without Alt closes.
		/// </summary>
		private void MOVECHANGE2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control)
			{
				if(e.KeyCode == Keys.S)
				{
					Button_save_Click(sender,e);
				}
			}
			else if(e.Alt == false && e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}
		// VIRTKEY And STOLEN from windows.h
		private const int VK_F4 = 115;

		// These are windows messages
		private const uint WM_POST = 0x100;
        
		[DllImport("user32.dll",SetLastError=true)]
		static extern int SendMessage(IntPtr hwnd,uint msg,int wParam,int lParam);
		private void Date_input_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try{
			if ( e.KeyCode == Keys.F12)
			{
                // Sends the picker a key-down message (0x100) for VK_F4, with repeat count 1 in
                // the low word and 62 in bits 16 to 23 of lParam, so F12 opens the drop-down
                // calendar as F4 would.
                SendMessage(((System.Windows.Forms.DateTimePicker)sender).Handle, WM_POST, VK_F4, (62 << 16) + 1);
			}
			}catch(Exception ee){exception(ee.ToString());}
		}

        /// <summary>
        /// Appends a timestamped entry to err.log in the startup folder by reading the XML into a
        /// DataSet, adding a row and rewriting the whole file; every failure is swallowed, so
        /// logging never throws back into the catch blocks that call it.
        /// </summary>
        private void exception(String ee)
        {
            try
            {
                DataSet ds = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
				{	ds.ReadXml(Application.StartupPath + "\\err.log");}
                if (!ds.Tables.Contains("log")) ds.Tables.Add("log");
                if (!ds.Tables["log"].Columns.Contains("list")) ds.Tables["log"].Columns.Add("list");
                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(dr);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }

		/// <summary>
		/// Draws the two wait-message lines on the panel that thread_start shows.
		/// </summary>
		private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Brush br = new SolidBrush(Color.Black);
			e.Graphics.DrawString("처리중입니다.", this.Font,br,80,10);
			e.Graphics.DrawString("잠시만 기다려 주십시요...", this.Font,br,50,28);
		}

		/// <summary>
		/// Runs only on the first Load, and only while Button_search is enabled, that is, while no
		/// load is in progress.
		/// </summary>
		private void MOVECHANGE2_Load(object sender, System.EventArgs e)
		{
			if(first)
			{
				first = false;
				if(Button_search.Enabled)
				{
					try{
						// Setting Value fires Date_input_ValueChanged_1, which is attached after
						// the designer's own Value assignment, and that handler loads the data;
						// unparseable datess falls back to the current time.
						Date_input.Value = Convert.ToDateTime(datess);
					}catch{
						Date_input.Value = DateTime.Now;
					}
					// Called while point is -1 only to record the current row, so the first row
					// left later gets validated.
					Datagrid_CurrentCellChanged(new object(), new System.EventArgs());
				}
			}
		}
    }
}
