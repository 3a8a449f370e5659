/*
 * Edits opening values in one of three modes, chosen by the type string passed to the constructor:
 * "상품재고이월" (quantity and unit price per product), "미수미지급금이월" (two amounts per company) or "은행잔고이월"
 * (one balance per bank account). The constructor sets up the grid columns for the mode and loads
 * a table through Dbconn. A search box with a suggestion list reloads that table filtered by the
 * typed name. Edits are saved one row at a time: Datagrid_CurrentCellChanged checks the row that
 * was current before, writes it through Dbconn if it differs from the values captured when it
 * became current, then captures the new row. The save_ fields hold those captured values and are
 * shared by the save, check and key handlers. Errors are caught where they occur and appended to
 * an XML err.log beside the executable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

namespace selvalin
{
	/// <summary>
	/// The type string is fixed for the life of the form, so every handler branches on the same
	/// value and the grid layout is set up only once.
	/// </summary>
	public class INPUTMOVEGRID : Form
	{

		/// <summary>
		/// Used only by Date_picker_KeyUp, to send a key message to the date picker's own window
		/// handle.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		//Declaration
    
		private System.Windows.Forms.ImageList i2;
		private ContextMenu Menus;
		private MenuItem Menuitem_insert;
		private MenuItem Menuitem_fix;
		private MenuItem Menuitem_del;
		private MainMenu mainMenu1;
		private MenuItem item_file;
		private MenuItem item_close;
		private MenuItem item_help;
		private ImageList imageList2;
		private ImageList imageList1;
		private ListBox Listbox_office;
		/// <summary>
		/// Set to true once a validation message has been shown, so later checks of the same row do
		/// not open another box; Datagrid_CurrentCellChanged resets it when it captures a new row.
		/// </summary>
		private bool block_double_massage = false;
		private Panel panel1;
		private Button Button_search;
		private Button Button_date_search;
		private Label Label_search;
		private TextBox Textbox_search;
		private DateTimePicker Date_picker;
		private DataGrid Datagrid;
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// type selects the mode for every branch below; icon is the resource suffix used by
		/// set_icon; id and group are passed to the permission check in can_open.
		/// </summary>
		private string type,icon,id,group;
		private DBCONN Dbconn;
		private MAIN Main;
		/// <summary>
		/// Table bound to the grid, replaced on every fill; save_num indexes into its Rows.
		/// </summary>
		private System.Data.DataTable dt;
		private System.Data.DataRow drs;
		/// <summary>
		/// Index in dt of the row whose values are being tracked; -1 means no row is tracked, and
		/// Datagrid_CurrentCellChanged then captures without saving.
		/// </summary>
		private int save_num = -1;
		private string save_count = "";
		/// <summary>
		/// Holds the unit price, the first amount or the balance captured for the tracked row,
		/// depending on the mode.
		/// </summary>
		private string save_price = "";
		/// <summary>
		/// Used only in the "미수미지급금이월" mode, for the value captured from the "미지급금" column.
		/// </summary>
		private string save_price2 = "";
		private string save_date = "";
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		/// <summary>
		/// Seven column objects shared by all modes; the product layout attaches all seven, the
		/// other two layouts attach only the first five.
		/// </summary>
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn1;
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn2;
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn3;
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn4;
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn5;
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn6;
		private DataGridColoredTextBoxColumn dataGridTextBoxColumn7;
		/// <summary>
		/// Cell the grid is sent back to when the tracked row fails validation.
		/// </summary>
		private DataGridCell save_cell;

		public string serial;

		public INPUTMOVEGRID(string type,MAIN mainform,string id,DBCONN Dbconn)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			// The table style and columns are created here, after InitializeComponent, and filled
			// in later by the setting_grid_ method for the mode, because their headers and mapping
			// names depend on type.
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new DataGridColoredTextBoxColumn();
			this.dataGridTextBoxColumn2 = new DataGridColoredTextBoxColumn();
			this.dataGridTextBoxColumn3 = new DataGridColoredTextBoxColumn();
			this.dataGridTextBoxColumn4 = new DataGridColoredTextBoxColumn();
			this.dataGridTextBoxColumn5 = new DataGridColoredTextBoxColumn();
			this.dataGridTextBoxColumn6 = new DataGridColoredTextBoxColumn();
			this.dataGridTextBoxColumn7 = new DataGridColoredTextBoxColumn();

			try
			{
				style(this);
				Main = mainform;
				group = "초기이월정보";
				this.id = id;
				this.type = type;
				this.Dbconn = Dbconn;

				// The connection is opened only when Dbconn.Oledb_run() returns true.
				if(Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}    

				// Each branch sets the label, hooks the search-list events, builds the column
				// layout, loads the data and sets the icon, in that order. A type matching no
				// branch gets none of these, and dt stays null.
				if(type == "상품재고이월")
				{
					Label_search.Text = "상품명:";
					event_conect();
					// The layout must be in place before fill_product binds the table.
					// fill_product also captures the first row's values through
					// Datagrid_CurrentCellChanged.
					setting_grid_product();
					fill_product();
					// Used by set_icon to build the resource name "icons.022.ico".
					icon = "022";
					set_icon();
				}
				else if(type == "미수미지급금이월")
				{
					Label_search.Text = "업체명:";
					event_conect();
					setting_grid_nright();
					fill_nright();
					icon = "023";
					set_icon();
				}
				else if(type == "은행잔고이월")
				{
					Label_search.Text = "은행명:";
					event_conect();
					setting_grid_bank();
					fill_bank();
					icon = "025";
					set_icon();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void set_icon()
		{	
			try
			{
				// Icon(Type, string) looks the resource up relative to this type's namespace, so
				// "022" resolves to the embedded resource "selvalin.icons.022.ico". If the lookup
				// fails, the exception is logged and the form keeps its default icon.
				this.Icon = new Icon(GetType(), "icons." + icon + ".ico");
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void event_conect()
		{
			// Runs once, from the constructor. A second call would subscribe every handler again
			// and make each one run twice per event.
			Listbox_office.KeyUp += new KeyEventHandler(Listbox_office_KeyUp);
			Listbox_office.SelectedValueChanged += new EventHandler(Listbox_office_SelectedValueChanged);
			Listbox_office.MouseUp += new MouseEventHandler(Listbox_office_MouseUp);
			Listbox_office.Leave += new EventHandler(Listbox_office_Leave);
			Textbox_search.Leave += new EventHandler(Textbox_search_Leave);
		}

		public bool can_open()
		{	
			try
			{
				// A true result from Dbconn.can_open means access is refused: a message box is
				// shown and false is returned. Any exception also yields false.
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

		private void style(Control parent)   // 부모 control을 설정해서 그 안의 폼을 모두 flat style로 바꾼다.
		{
			try
			{
				foreach(Control ctr in parent.Controls)
				{ 
					Button bt = ctr as Button;
					Label lb = ctr as Label;

					if(bt!=null) 
					{ 				
						bt.FlatStyle = FlatStyle.Flat;
					} 

					else  if(lb!=null) 
					{
						lb.FlatStyle = FlatStyle.Flat;
					}
					// Recursing into each control also reaches nested children, such as the
					// buttons and label inside panel1.
					style(ctr);
				} 
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
        
		private void setting_grid_nright()
		{
			// Both date controls are hidden in the designer and shown by every layout method, so
			// that "날짜전체입력" can set one date on all rows.
			Button_date_search.Visible = true;
			Date_picker.Visible = true;

			// A DataGrid applies a table style only when the bound table's TableName equals its
			// MappingName. The table returned by Dbconn.Db_move_nright_new must therefore be named
			// "buysell" for these columns to show.
			this.Datagrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								  this.dataGridTableStyle1});
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.DataGrid = this.Datagrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn2,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5});
			this.dataGridTableStyle1.MappingName = "buysell";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.Gray;
			// 
			// dataGridTextBoxColumn1
			// 

			this.dataGridTextBoxColumn1.HeaderText = "업체코드";
			// Each MappingName must equal a column name in dt exactly. The save, check and fix
			// methods read the same names by string.
			this.dataGridTextBoxColumn1.MappingName = "업체코드";
			this.dataGridTextBoxColumn1.NullText = "";
			this.dataGridTextBoxColumn1.Width = 60;
			this.dataGridTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.HeaderText = "업체명";
			this.dataGridTextBoxColumn2.MappingName = "업체명";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.Width = 200;
			this.dataGridTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.HeaderText = "이월일자";
			this.dataGridTextBoxColumn3.MappingName = "이월일자";
			// NullText only changes what is displayed: a null date shows as today's date. Format
			// "u" begins with yyyy-MM-dd, so Substring(0,10) keeps just the date. The stored value
			// stays null until the check method writes the same string.
			this.dataGridTextBoxColumn3.NullText = DateTime.Now.ToString("u").Substring(0,10);
			this.dataGridTextBoxColumn3.Width = 120;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.HeaderText = "미수금";
			this.dataGridTextBoxColumn4.MappingName = "미수금";
			// Null amounts display as "0". The check method later stores a real 0 when it finds
			// the cell empty.
			this.dataGridTextBoxColumn4.NullText = "0";
			this.dataGridTextBoxColumn4.Width = 100;
			this.dataGridTextBoxColumn4.apply = true;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.HeaderText = "미지급금";
			this.dataGridTextBoxColumn5.MappingName = "미지급금";
			this.dataGridTextBoxColumn5.NullText = "0";
			this.dataGridTextBoxColumn5.Width = 100;
			 this.dataGridTextBoxColumn5.apply = true;
		}

		/// <summary>
		/// In product mode, only the date, quantity and unit-price columns can be edited. The code,
		/// name and two spec columns are read-only.
		/// </summary>
		private void setting_grid_product()
		{		
			Button_date_search.Visible = true;
			Date_picker.Visible = true;

			this.Datagrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								  this.dataGridTableStyle1});
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.DataGrid = this.Datagrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn2,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5,
																												  this.dataGridTextBoxColumn6,
																												  this.dataGridTextBoxColumn7});
			// The table returned by Dbconn.Db_move_product_new must be named "product" for this
			// style to apply.
			this.dataGridTableStyle1.MappingName = "product";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.Gray;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.HeaderText = "상품코드";
			this.dataGridTextBoxColumn1.MappingName = "상품코드";
			this.dataGridTextBoxColumn1.NullText = "";
			this.dataGridTextBoxColumn1.Width = 60;
			this.dataGridTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.HeaderText = "상품명";
			this.dataGridTextBoxColumn2.MappingName = "상품명";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.Width = 200;
			this.dataGridTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.HeaderText = "규격";
			this.dataGridTextBoxColumn3.MappingName = "규격";
			this.dataGridTextBoxColumn3.NullText = "";
			this.dataGridTextBoxColumn3.Width = 150;
			this.dataGridTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.HeaderText = "상세규격";
			this.dataGridTextBoxColumn4.MappingName = "상세규격";
			this.dataGridTextBoxColumn4.NullText = "";
			this.dataGridTextBoxColumn4.Width = 130;
			this.dataGridTextBoxColumn4.ReadOnly = true;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.HeaderText = "이월일자";
			this.dataGridTextBoxColumn5.MappingName = "이월일자";
			this.dataGridTextBoxColumn5.NullText = DateTime.Now.ToString("u").Substring(0,10);
			this.dataGridTextBoxColumn5.Width = 120;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.HeaderText = "이월수량";
			this.dataGridTextBoxColumn6.MappingName = "이월수량";
			this.dataGridTextBoxColumn6.NullText = "0";
			this.dataGridTextBoxColumn6.Width = 80;
			this.dataGridTextBoxColumn6.apply = true;
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.HeaderText = "이월단가";
			this.dataGridTextBoxColumn7.MappingName = "이월단가";
			this.dataGridTextBoxColumn7.NullText = "0";
			this.dataGridTextBoxColumn7.Width = 100;
			this.dataGridTextBoxColumn7.apply = true;
			this.Datagrid.Refresh();
		}

		/// <summary>
		/// In bank mode, only "이월일자" and "이월계좌잔고" can be edited. This style applies to a table
		/// named "bank".
		/// </summary>
		private void setting_grid_bank()
		{
			Button_date_search.Visible = true;
			Date_picker.Visible = true;

			this.Datagrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								  this.dataGridTableStyle1});
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.DataGrid = this.Datagrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn2,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5});
			this.dataGridTableStyle1.MappingName = "bank";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.Gray;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.HeaderText = "계좌코드";
			this.dataGridTextBoxColumn1.MappingName = "계좌코드";
			this.dataGridTextBoxColumn1.NullText = "";
			this.dataGridTextBoxColumn1.Width = 60;
			this.dataGridTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.HeaderText = "은행명";
			this.dataGridTextBoxColumn2.MappingName = "은행명";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.Width = 250;
			this.dataGridTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.HeaderText = "계좌번호";
			this.dataGridTextBoxColumn3.MappingName = "계좌번호";
			this.dataGridTextBoxColumn3.NullText = "";
			this.dataGridTextBoxColumn3.Width = 300;
			this.dataGridTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.HeaderText = "이월일자";
			this.dataGridTextBoxColumn4.MappingName = "이월일자";
			this.dataGridTextBoxColumn4.NullText = DateTime.Now.ToString("u").Substring(0,10);
			this.dataGridTextBoxColumn4.Width = 120;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.HeaderText = "이월계좌잔고";
			this.dataGridTextBoxColumn5.MappingName = "이월계좌잔고";
			this.dataGridTextBoxColumn5.NullText = "0";
			this.dataGridTextBoxColumn5.Width = 100;
			 this.dataGridTextBoxColumn5.apply = true;
		}


		/// <summary>
		/// Clears the tracked row before rebinding. Setting save_num to -1 means the next
		/// Datagrid_CurrentCellChanged captures without saving, so the row tracked before a reload
		/// is not written here.
		/// </summary>
		private void fill_product()
		{
			try
			{
				Datagrid.Refresh();
				save_num = -1;
				save_count = "0";
				save_date = "";
				save_price = "0";

				dt = new System.Data.DataTable("product");
				// An empty or blank search box passes "" to Dbconn. Any filtering on the text is
				// done inside Db_move_product_new.
				if(Textbox_search.Text.Trim() == "")
				{ 
					dt = Dbconn.Db_move_product_new("");
				}
				else
				{		
					dt = Dbconn.Db_move_product_new(Textbox_search.Text.Trim());
				}
				// Blocking new and deleted rows, together with AllowSorting = false on the style,
				// keeps the grid's row index equal to the dt.Rows index, as long as the view is
				// not sorted. save_num relies on this.
				dt.DefaultView.AllowDelete = false;
				dt.DefaultView.AllowNew = false;
				DateTime.Now.ToString("u").ToString().Substring(0,10);
				Datagrid.DataSource = dt;
				// Calls the handler directly to capture the current row's values. Because save_num
				// is -1 at this point, nothing is saved. An empty table is skipped, which leaves
				// save_num at -1.
				if(dt.Rows.Count != 0)
				{
					Datagrid_CurrentCellChanged(new object(),new System.EventArgs());
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Same sequence as fill_product, over the two-amount table from Db_move_nright_new.
		/// </summary>
		private void fill_nright()
		{
			try
			{
				Datagrid.Refresh();
				save_num = -1;
				save_count = "0";
				save_date = "";
				save_price = "0";

				dt = new System.Data.DataTable("nright");
				if(Textbox_search.Text.Trim() == "")
				{ 
					dt = Dbconn.Db_move_nright_new("");
				}
				else
				{		
					dt = Dbconn.Db_move_nright_new(Textbox_search.Text.Trim());
				}
				dt.DefaultView.AllowDelete = false;
				dt.DefaultView.AllowNew = false;
				DateTime.Now.ToString("u").ToString().Substring(0,10);
				Datagrid.DataSource = dt;
				if(dt.Rows.Count != 0)
				{
					Datagrid_CurrentCellChanged(new object(),new System.EventArgs());
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Same sequence as fill_product, over the account table from Db_move_bank_new.
		/// </summary>
		private void fill_bank()
		{
			try
			{
				Datagrid.Refresh();
				save_num = -1;
				save_count = "0";
				save_date = "";
				save_price = "0";
                
				dt = new System.Data.DataTable("bank");
				if(Textbox_search.Text.Trim() == "")
				{ 
					dt = Dbconn.Db_move_bank_new("");
				}
				else
				{		
					dt = Dbconn.Db_move_bank_new(Textbox_search.Text.Trim());
				}
				dt.DefaultView.AllowDelete = false;
				dt.DefaultView.AllowNew = false;
				DateTime.Now.ToString("u").ToString().Substring(0,10);
				Datagrid.DataSource = dt;
				if(dt.Rows.Count != 0)
				{
					Datagrid_CurrentCellChanged(new object(),new System.EventArgs());
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
        
		/// <summary>
		/// Saves the tracked product row if it passes validation and any of its three editable
		/// values changed. Otherwise the cursor returns to the cell captured with the row.
		/// </summary>
		private void save_product()
		{
			try
			{
				if(save_num != -1 && check_value_product())
				{
					// Compares strings against the captured values. For example, a quantity
					// captured as "10" and still "10" causes no write, while an edit to "12"
					// triggers normalisation and product_fix.
					if(save_count != dt.Rows[save_num]["이월수량"].ToString() || save_price != dt.Rows[save_num]["이월단가"].ToString() || save_date != dt.Rows[save_num]["이월일자"].ToString())
					{
						// com with false adds no thousands separators. It only adjusts decimals to
						// the places and rounding mode that Dbconn gives for "unit" and "price".
						dt.Rows[save_num]["이월수량"] = com(dt.Rows[save_num]["이월수량"].ToString(),false,"unit");
						dt.Rows[save_num]["이월단가"] = com(dt.Rows[save_num]["이월단가"].ToString(),false,"price");
						product_fix(save_num);
					}
				}
				else
				{
					try
					{
						// Setting CurrentCell raises CurrentCellChanged again. By then the check
						// has restored the bad value to its captured one, and block_double_massage
						// keeps a second message from appearing.
						Datagrid.CurrentCell = save_cell;
					}
					catch(Exception ee)
					{
						exception(ee.ToString());
					}
				}
			}
			catch(Exception eee)
			{
				exception(eee.ToString());
			}
		}

		/// <summary>
		/// Unlike save_product, this runs check_value_nright without testing save_num. Callers in
		/// this form test it first, except the Closing handler.
		/// </summary>
		private void save_nright()
		{
			try
			{
				if(check_value_nright())
				{
					if(save_price != dt.Rows[save_num]["미수금"].ToString() || save_price2 != dt.Rows[save_num]["미지급금"].ToString() || save_date != dt.Rows[save_num]["이월일자"].ToString())
					{
						// Both amounts are replaced with the result of Dbconn.ConvertInt64 before
						// the write, so the grid shows the stored form.
						dt.Rows[save_num]["미수금"] = Dbconn.ConvertInt64(dt.Rows[save_num]["미수금"].ToString());
						dt.Rows[save_num]["미지급금"] = Dbconn.ConvertInt64(dt.Rows[save_num]["미지급금"].ToString());
						nright_fix(save_num);
					}
				}
				else
				{
					try
					{
						Datagrid.CurrentCell = save_cell;
					}
					catch(Exception ee)
					{	
						exception(ee.ToString());
					}
				}
			}
			catch(Exception eee)
			{
				exception(eee.ToString());
			}	
		}


		private void save_bank()
		{
			try
			{
				// A balance that is exactly the string "0" skips check_value_bank completely. Any
				// other value must pass it before the comparison below.
				if(dt.Rows[save_num]["이월계좌잔고"].ToString() == "0" || check_value_bank())
				{
					if(save_price != dt.Rows[save_num]["이월계좌잔고"].ToString() || save_date != dt.Rows[save_num]["이월일자"].ToString())
					{
						// com_clong with false goes through Mathup with 0 digits. For example,
						// "12.25" becomes "13" and "12.05" becomes "12".
						dt.Rows[save_num]["이월계좌잔고"] = com_clong(dt.Rows[save_num]["이월계좌잔고"].ToString(),false);
						bank_fix(save_num);
					}
				}
				else
				{
					try
					{
						Datagrid.CurrentCell = save_cell;
					}
					catch(Exception ee)
					{	
						exception(ee.ToString());
					}
				}
			}
			catch(Exception eee)
			{
				exception(eee.ToString());
			}
		}

		private void product_fix(int select_num)
		{
			try
			{
				// Passes the row's RowError text as both the first and the last argument, then the
				// edited quantity, price and date, and save_count, the quantity captured before
				// the edit.
				Dbconn.Db_move_product_update(dt.Rows[select_num].RowError,dt.Rows[select_num]["이월수량"].ToString(),dt.Rows[select_num]["이월단가"].ToString(),dt.Rows[select_num]["이월일자"].ToString(),save_count,dt.Rows[select_num].RowError);
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		private void nright_fix(int select_num)
		{
			try
			{			
				// Two writes for one row, "미수금" first, each with its own fixed trailing code. If
				// the first call throws, the catch below skips the second.
				Dbconn.Db_move_nright_update(dt.Rows[select_num].RowError,dt.Rows[select_num]["업체명"].ToString(),dt.Rows[select_num]["미수금"].ToString(),dt.Rows[select_num]["이월일자"].ToString(),92);
				Dbconn.Db_move_nright_update(dt.Rows[select_num].RowError,dt.Rows[select_num]["업체명"].ToString(),dt.Rows[select_num]["미지급금"].ToString(),dt.Rows[select_num]["이월일자"].ToString(),91);
			}
			catch(Exception ee)
			{	
				exception(ee.ToString());
			}
		}

		private void bank_fix(int select_num)
		{
			try
			{
				// Passes the bank name, account number, new balance and date, with save_price, the
				// balance captured before the edit, last.
				Dbconn.Db_move_bank_update(dt.Rows[select_num].RowError,dt.Rows[select_num]["은행명"].ToString(),dt.Rows[select_num]["계좌번호"].ToString(),dt.Rows[select_num]["이월계좌잔고"].ToString(),dt.Rows[select_num]["이월일자"].ToString(),save_price);
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		
		private void INPUTMOVEGRID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+F runs the same search as the button. The other keys act only when Alt is not
			// held.
			if(e.Control)
			{				
				if(e.KeyCode == Keys.F)
				{
					Button_search_Click(new object(),new System.EventArgs());
				}
			}
			else if(!e.Alt)
			{
				if(e.KeyCode == Keys.Escape)
				{
					this.Close();
				}	
				else if(e.KeyCode == Keys.F5)
				{
					// Control.Refresh only repaints the form. Reloading data happens through the
					// search button or run().
					this.Refresh();
				}	
				else if(e.KeyCode == Keys.F1)
				{
					// Opens probe.chm from the executable's folder at the keyword "초기이월작업".
					Help.ShowHelp(this,Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex,"초기이월작업");
				}
			}
		}		

		/// <summary>
		/// Checks quantity, then price, then date, in that order. At the first failure it shows one
		/// message (unless one was already shown), restores that column to its captured value, sets
		/// block_double_massage and returns false.
		/// </summary>
		private bool check_value_product()
		{			
			// DBNull.ToString() returns "", so null cells are set to 0 as well as blank ones.
			if(dt.Rows[save_num]["이월수량"].ToString().Trim() == "")
			{
				dt.Rows[save_num]["이월수량"] = 0;
			}
			if(dt.Rows[save_num]["이월단가"].ToString().Trim() == "")
			{
				dt.Rows[save_num]["이월단가"] = 0;
			}   

			// num_check rejects thousands separators. For example, "1,000" fails here and the
			// captured quantity is put back.
			if(num_check(dt.Rows[save_num]["이월수량"].ToString()))
			{
				try
				{
					// Reached only after num_check passes. A parse failure here is reported with
					// the "too large" message.
					Convert.ToDouble(dt.Rows[save_num]["이월수량"].ToString());
				}
				catch
				{
					if(block_double_massage == false)
					{
						MessageBox.Show("'" + dt.Rows[save_num]["이월수량"].ToString() + "' 값이 너무 큽니다");
						dt.Rows[save_num]["이월수량"] = save_count;					
					}
					block_double_massage = true;
					return false;
				}
				if(num_check(dt.Rows[save_num]["이월단가"].ToString()))
				{
					try
					{
						Convert.ToDouble(dt.Rows[save_num]["이월단가"].ToString());
					}
					catch
					{
						if(block_double_massage == false)
						{
							MessageBox.Show("'" + dt.Rows[save_num]["이월단가"].ToString() + "' 값이 너무 큽니다");
							dt.Rows[save_num]["이월단가"] = save_price;					
						}
						block_double_massage = true;
						return false;
					}
					try
					{
						// An empty date is filled with today's yyyy-MM-dd string. Any other text
						// must parse with Convert.ToDateTime, so "2024-13-40" fails.
						if(dt.Rows[save_num]["이월일자"].ToString() == "")
						{
							dt.Rows[save_num]["이월일자"] = DateTime.Now.ToString("u").Substring(0,10);
						}
						else
						{
							Convert.ToDateTime(dt.Rows[save_num]["이월일자"].ToString());
						}
						return true;
					}
					catch
					{
						if(block_double_massage == false)
						{
							MessageBox.Show("'" + dt.Rows[save_num]["이월일자"].ToString() + "' 값이 잘못 입력되었습니다");
							dt.Rows[save_num]["이월일자"] = save_date;					
						}
						block_double_massage = true;
						return false;
					}
				}
				else
				{
					if(block_double_massage == false)
					{
						MessageBox.Show("'" + dt.Rows[save_num]["이월단가"].ToString() + "' 값이 잘못 입력되었습니다");
						dt.Rows[save_num]["이월단가"] = save_price;					
					}
					block_double_massage = true;
					return false;
				}
			}
			else
			{
				if(block_double_massage == false)
				{
					MessageBox.Show("'" + dt.Rows[save_num]["이월수량"].ToString() + "' 값이 잘못 입력되었습니다");
					dt.Rows[save_num]["이월수량"] = save_count;					
				}
				block_double_massage = true;
				return false;
			}

		}

		/// <summary>
		/// Blank amounts become 0 first. Each amount is then checked on its own, and a bad value is
		/// put back to save_price or save_price2.
		/// </summary>
		private bool check_value_nright()
		{
			bool end = true;

			if(dt.Rows[save_num]["미수금"].ToString().Trim() == "")
			{
				dt.Rows[save_num]["미수금"] = 0;
			}
			if(dt.Rows[save_num]["미지급금"].ToString().Trim() == "")
			{
				dt.Rows[save_num]["미지급금"] = 0;
			}   

			if(num_check(dt.Rows[save_num]["미수금"].ToString()))
			{
				try
				{
					// Dbconn.ConvertInt64 serves only as a test here. If it throws, the value is
					// reported with the "too large" message.
					Dbconn.ConvertInt64(dt.Rows[save_num]["미수금"].ToString()); 
				}
				catch
				{
					if(block_double_massage == false)
					{
						MessageBox.Show("'" + dt.Rows[save_num]["미수금"].ToString() + "' 값이 너무 큽니다");
						dt.Rows[save_num]["미수금"] = save_price;		
						end = false;
					}
				}
			}
			else
			{
				if(block_double_massage == false)
				{
					MessageBox.Show("'" + dt.Rows[save_num]["미수금"].ToString() + "' 값이 잘못 입력되었습니다");
					dt.Rows[save_num]["미수금"] = save_price;					
				}
			}

			if(num_check(dt.Rows[save_num]["미지급금"].ToString()))
			{
				try
				{
					Dbconn.ConvertInt64(dt.Rows[save_num]["미지급금"].ToString()); 
				}
				catch
				{
					if(block_double_massage == false)
					{
						MessageBox.Show("'" + dt.Rows[save_num]["미지급금"].ToString() + "' 값이 너무 큽니다");
						dt.Rows[save_num]["미지급금"] = save_price2;		
						end = false;
					}
				}
			}
			else
			{
				if(block_double_massage == false)
				{
					MessageBox.Show("'" + dt.Rows[save_num]["미지급금"].ToString() + "' 값이 잘못 입력되었습니다");
					dt.Rows[save_num]["미지급금"] = save_price2;	
					end = false;
				}
			}

			try
			{
				// The date rule is the same as in check_value_product: empty becomes today's date,
				// anything else must parse.
				if(dt.Rows[save_num]["이월일자"].ToString() == "")
				{
					dt.Rows[save_num]["이월일자"] = DateTime.Now.ToString("u").Substring(0,10);
				}
				else
				{
					Convert.ToDateTime(dt.Rows[save_num]["이월일자"].ToString());
				}	
				return true;
			}
			catch
			{
				if(block_double_massage == false)
				{
					MessageBox.Show("'" + dt.Rows[save_num]["이월일자"].ToString() + "' 값이 잘못 입력되었습니다");
					dt.Rows[save_num]["이월일자"] = save_date;		
					end = false;
				}
				return end;
			}
		}

		/// <summary>
		/// Same sequence as check_value_product, for the single balance column and the date.
		/// </summary>
		private bool check_value_bank()
		{			
			if(dt.Rows[save_num]["이월계좌잔고"].ToString().Trim() == "")
			{
				dt.Rows[save_num]["이월계좌잔고"] = 0;
			}   

			if(num_check(dt.Rows[save_num]["이월계좌잔고"].ToString()))
			{
				try
				{
					Dbconn.ConvertInt64(dt.Rows[save_num]["이월계좌잔고"].ToString()); 
				}
				catch
				{
					if(block_double_massage == false)
					{
						MessageBox.Show("'" + dt.Rows[save_num]["이월계좌잔고"].ToString() + "' 값이 너무 큽니다");
						dt.Rows[save_num]["이월계좌잔고"] = save_price;					
					}
					block_double_massage = true;
					return false;
				}
				try
				{
					if(dt.Rows[save_num]["이월일자"].ToString() == "")
					{
						dt.Rows[save_num]["이월일자"] = DateTime.Now.ToString("u").Substring(0,10);
					}
					else
					{
						Convert.ToDateTime(dt.Rows[save_num]["이월일자"].ToString());
					}	
					return true;
				}
				catch
				{
					if(block_double_massage == false)
					{
						MessageBox.Show("'" + dt.Rows[save_num]["이월일자"].ToString() + "' 값이 잘못 입력되었습니다");
						dt.Rows[save_num]["이월일자"] = save_date;							
					}
					block_double_massage = true;
					return false;
				}
			}
			else
			{
				// A balance rejected by num_check is put back to its captured value without
				// showing a message.
				if(block_double_massage == false)
				{
					dt.Rows[save_num]["이월계좌잔고"] = save_price;					
				}
				block_double_massage = true;
				return false;
			}

		}


		#region Windows Form 디자이너에서 생성한 코드 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(INPUTMOVEGRID));
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.Menus = new System.Windows.Forms.ContextMenu();
			this.Menuitem_insert = new System.Windows.Forms.MenuItem();
			this.Menuitem_fix = new System.Windows.Forms.MenuItem();
			this.Menuitem_del = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.item_file = new System.Windows.Forms.MenuItem();
			this.item_close = new System.Windows.Forms.MenuItem();
			this.item_help = new System.Windows.Forms.MenuItem();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Listbox_office = new System.Windows.Forms.ListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Button_search = new System.Windows.Forms.Button();
			this.Button_date_search = new System.Windows.Forms.Button();
			this.Label_search = new System.Windows.Forms.Label();
			this.Textbox_search = new System.Windows.Forms.TextBox();
			this.Date_picker = new System.Windows.Forms.DateTimePicker();
			this.Datagrid = new System.Windows.Forms.DataGrid();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Datagrid)).BeginInit();
			this.SuspendLayout();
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
			this.Menuitem_insert.Text = "추가(&I)";
			// 
			// Menuitem_fix
			// 
			this.Menuitem_fix.Index = 1;
			this.Menuitem_fix.Text = "수정(&R)";
			// 
			// Menuitem_del
			// 
			this.Menuitem_del.Index = 2;
			this.Menuitem_del.Text = "삭제(&D)";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_file,
																					  this.item_help});
			// 
			// item_file
			// 
			this.item_file.Index = 0;
			this.item_file.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_close});
			this.item_file.Text = "파일(&F)";
			// 
			// item_close
			// 
			this.item_close.Index = 0;
			this.item_close.Text = "닫기(ESC)";
			// 
			// item_help
			// 
			this.item_help.Index = 1;
			this.item_help.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.item_help.Text = "도움말(F1)";
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(78, 24);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// Listbox_office
			// 
			this.Listbox_office.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_office.ItemHeight = 12;
			this.Listbox_office.Location = new System.Drawing.Point(84, 24);
			this.Listbox_office.Name = "Listbox_office";
			this.Listbox_office.Size = new System.Drawing.Size(148, 74);
			this.Listbox_office.TabIndex = 139;
			this.Listbox_office.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Button_search);
			this.panel1.Controls.Add(this.Button_date_search);
			this.panel1.Controls.Add(this.Label_search);
			this.panel1.Controls.Add(this.Textbox_search);
			this.panel1.Controls.Add(this.Date_picker);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(844, 32);
			this.panel1.TabIndex = 140;
			// 
			// Button_search
			// 
			this.Button_search.Location = new System.Drawing.Point(234, 4);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(96, 22);
			this.Button_search.TabIndex = 1;
			this.Button_search.Text = "검 색(&F)";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Button_date_search
			// 
			this.Button_date_search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Button_date_search.Location = new System.Drawing.Point(752, 4);
			this.Button_date_search.Name = "Button_date_search";
			this.Button_date_search.Size = new System.Drawing.Size(88, 22);
			this.Button_date_search.TabIndex = 3;
			this.Button_date_search.Text = "날짜전체입력";
			this.Button_date_search.Visible = false;
			this.Button_date_search.Click += new System.EventHandler(this.Button_date_search_Click);
			// 
			// Label_search
			// 
			this.Label_search.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.Label_search.Location = new System.Drawing.Point(14, 8);
			this.Label_search.Name = "Label_search";
			this.Label_search.Size = new System.Drawing.Size(70, 16);
			this.Label_search.TabIndex = 11;
			this.Label_search.Text = "상품명: ";
			this.Label_search.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Textbox_search
			// 
			this.Textbox_search.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
			this.Textbox_search.Location = new System.Drawing.Point(84, 4);
			this.Textbox_search.MaxLength = 40;
			this.Textbox_search.Name = "Textbox_search";
			this.Textbox_search.Size = new System.Drawing.Size(146, 21);
			this.Textbox_search.TabIndex = 0;
			this.Textbox_search.Text = "";
			this.Textbox_search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_search_KeyUp);
			// 
			// Date_picker
			// 
			this.Date_picker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Date_picker.Location = new System.Drawing.Point(628, 4);
			this.Date_picker.Name = "Date_picker";
			this.Date_picker.Size = new System.Drawing.Size(120, 21);
			this.Date_picker.TabIndex = 2;
			this.Date_picker.Visible = false;
			this.Date_picker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Date_picker_KeyUp);
			// 
			// Datagrid
			// 
			this.Datagrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.Datagrid.CaptionVisible = false;
			this.Datagrid.CausesValidation = false;
			this.Datagrid.DataMember = "";
			this.Datagrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Datagrid.GridLineColor = System.Drawing.Color.Gray;
			this.Datagrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Datagrid.Location = new System.Drawing.Point(0, 32);
			this.Datagrid.Name = "Datagrid";
			this.Datagrid.ParentRowsBackColor = System.Drawing.Color.White;
			this.Datagrid.Size = new System.Drawing.Size(844, 614);
			this.Datagrid.TabIndex = 141;
			this.Datagrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Datagrid_KeyUp);
			this.Datagrid.CurrentCellChanged += new System.EventHandler(this.Datagrid_CurrentCellChanged);
			this.Datagrid.Leave += new System.EventHandler(this.Datagrid_CurrentCellChanged);
			this.Datagrid.Enter += new System.EventHandler(this.Datagrid_CurrentCellChanged);
			// 
			// INPUTMOVEGRID
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(844, 646);
			this.Controls.Add(this.Listbox_office);
			this.Controls.Add(this.Datagrid);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(600, 200);
			this.Name = "INPUTMOVEGRID";
			this.Text = "INPUTMOVEGRID";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTMOVEGRID_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTMOVEGRID_KeyUp);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Datagrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Button_search_Click(object sender, EventArgs e)
		{
			run();
		}
		
		/// <summary>
		/// Reloads the table for the current mode. Any other type does nothing.
		/// </summary>
		private void run()
		{        
			if(type == "상품재고이월")
			{
				fill_product();
			}
			else if(type == "미수미지급금이월")
			{
				fill_nright();
			}
			else if(type == "은행잔고이월")
			{
				fill_bank();
			}
		}

		/// <summary>
		/// Writes the picker's date, as yyyy-MM-dd, into every row of dt. It then sends the same
		/// string to Dbconn's all-date update for the mode and rebinds the grid so the change is
		/// redrawn.
		/// </summary>
		private void Button_date_search_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(type == "상품재고이월")
				{
					for(int i =0;i < dt.Rows.Count;i++)
					{
						dt.Rows[i]["이월일자"] = Date_picker.Value.ToString("u").Substring(0,10);
					}
					Dbconn.Db_move_product_update_all_date(Date_picker.Value.ToString("u").Substring(0,10));
					Datagrid.DataSource = dt;
				}
				else if(type == "미수미지급금이월")
				{
					for(int i =0;i < dt.Rows.Count;i++)
					{
						dt.Rows[i]["이월일자"] = Date_picker.Value.ToString("u").Substring(0,10);
					}
					Dbconn.Db_move_nright_update_all_date(Date_picker.Value.ToString("u").Substring(0,10));		
					Datagrid.DataSource = dt;
				}
				else if(type == "은행잔고이월")
				{
					for(int i =0;i < dt.Rows.Count;i++)
					{
						dt.Rows[i]["이월일자"] = Date_picker.Value.ToString("u").Substring(0,10);
					}
					Dbconn.Db_move_bank_update_all_date(Date_picker.Value.ToString("u").Substring(0,10));
					Datagrid.DataSource = dt;
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
		
		/// <summary>
		/// Also runs when the grid gains or loses focus (see InitializeComponent), and is called
		/// directly by the fill methods. So leaving the grid saves the tracked row just as moving
		/// to another cell does.
		/// </summary>
		private void Datagrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(dt.Rows.Count == 0)
				{
					return;
				}
				if(type == "상품재고이월")
				{					
					// The previous row is saved before save_num and the captured values are
					// overwritten. Reversing these steps would compare the new row against its own
					// values and never write anything.
					if(save_num != -1)
					{
						save_product();
					}
					block_double_massage = false;
					// drs and save_num take the current row index. In "미수미지급금이월" mode the index
					// comes from CurrentCell.RowNumber instead, which gives the same row.
					drs = dt.Rows[Datagrid.CurrentRowIndex]; 		
					save_num = Datagrid.CurrentRowIndex;
					save_cell = Datagrid.CurrentCell;
					save_count = dt.Rows[save_num]["이월수량"].ToString();
					save_price = dt.Rows[save_num]["이월단가"].ToString();
					save_date = dt.Rows[save_num]["이월일자"].ToString();
				}
				else if(type == "미수미지급금이월")
				{
					if(save_num != -1)
					{
						save_nright();
					}
					block_double_massage = false;
					save_num = Datagrid.CurrentCell.RowNumber;
					save_cell = Datagrid.CurrentCell;
					save_price = dt.Rows[save_num]["미수금"].ToString();
					save_price2 = dt.Rows[save_num]["미지급금"].ToString();
					save_date = dt.Rows[save_num]["이월일자"].ToString();
				}
				else if(type == "은행잔고이월")
				{
					if(save_num != -1)
					{
						save_bank();
					}
					block_double_massage = false;
					drs = dt.Rows[Datagrid.CurrentRowIndex]; 		
					save_num = Datagrid.CurrentRowIndex;
					save_cell = Datagrid.CurrentCell;
					save_price = dt.Rows[save_num]["이월계좌잔고"].ToString();
					save_date = dt.Rows[save_num]["이월일자"].ToString();
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}
	
		/// <summary>
		/// Returns false for blank text and true for "0". Otherwise every character must be a digit
		/// (Char.IsNumber, which also accepts other Unicode numerals), a '-' at index 0, or a '.'.
		/// For example, "-12.5" passes, while "12a" and "1,000" fail.
		/// </summary>
		private bool num_check(string str)
		{
			int pointnum = 0;	

			if(str.Trim() == "")
			{
				return false;
			}
			else if(str.Trim() == "0")
			{
				return true;
			}
			try
			{
				for(int i = 0 ; i < str.Length;i++)
				{
					if(!Char.IsNumber(str,i) && !(i == 0 && str.Substring(0,1) == "-"))
					{
						if(str.Substring(i,1) == ".")
						{
							if(pointnum > 1)
							{
								return false;
							}
							else
							{
								pointnum++;
							}
						}
						else
						{
							return false;
						}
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
		/// pp is the number of decimal places and pn picks how surplus digits are cut, both taken
		/// from Dbconn for "price" or "unit". Any other type leaves both at 0, and a pn of 3 is
		/// treated as 1.
		/// </summary>
		public string com(string str,bool com,string type)
		{
			//com == true 쉼표 붙임, com == false 쉼표 제거
			int pp = 0;
			int pn = 0;

			if(type == "price")
			{
				pp = Dbconn.p_num;
				pn = Dbconn.p_pro;
			}
			else if(type == "unit")
			{
				pp = Dbconn.u_num;
				pn = Dbconn.u_pro;
			}

			if(pn == 3)
			{
				pn = 1;
			}

			// Null, empty and "NaN" are all formatted as "0". For example, com("", true, "price")
			// with p_num 2 gives "0.00".
			if(str == null || str == "" || str == "NaN")
			{
				str = "0";
			}

			string end = "";
			string[] strn = str.Split('.');

			try
			{
				if(strn.Length == 1)//소숫점 없음
				{
					if(com == true)
					{
						if(pp == 0)
						{
							// The regex puts a comma before each group of three digits that runs
							// to the end of the string. For example, "1234567" becomes "1,234,567"
							// and "-1234" becomes "-1,234".
							end = Regex.Replace(strn[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
						}
						else
						{
							// With no decimal point in the input, ".".PadRight(pp+1,'0') adds a
							// point and pp zeros. For example, pp = 2 turns "1234567" into
							// "1,234,567.00".
							end = Regex.Replace(strn[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + ".".PadRight(pp+1,'0');
						}
					}
					else
					{
						if(pp == 0)
						{
							end = strn[0];
						}
						else
						{
							end = strn[0] + ".".PadRight(pp+1,'0');
						}
					}
				}
				else//소숫점 있음
				{
					if(strn[1].Length <= pp)// 소숫점아래 수가 주어진 소숫점 아래 수만큼 있음
					{
						if(com == true)
						{
							end = Regex.Replace(strn[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + strn[1].PadRight(pp-strn[1].Length,'0');
						}
						else
						{
							end = strn[0] + "." + strn[1].PadRight(pp-strn[1].Length,'0');
						}
					}
					else// 소숫점아래 수가 주어진 소숫점 아래 수보다 큼
					{ 
						// Too many decimal digits are cut in one of three ways. pn 0 uses Mathup,
						// pn 1 uses Roundup, and pn 2 truncates, so "12.345" with pp = 2 becomes
						// "12.34".
						if(pn == 0)
						{
							str = Mathup(str,pp);
						}
						else if(pn == 1)
						{
							str = Roundup(str,pp);
						}
						else if(pn == 2)
						{
							if(pp == 0)
							{
								str = strn[0];
							}
							else
							{
								str = strn[0] + "." + strn[1].Substring(0,pp);
							}
						}

						if(com == true)
						{
							if(str.Split('.').Length == 1)
							{
								end = Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
							}
							else
							{
								end = Regex.Replace(str.Split('.')[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + str.Split('.')[1];
							}
						}
						else
						{		
							if(str.Split('.').Length == 1)
							{
								end = str;
							}
							else
							{
								end = str.Split('.')[0] + "." + str.Split('.')[1];
							}
						}
					}
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
				// On an exception, str is returned, which may already hold the rounded text but
				// has no commas.
				return str;
			}
			return end;
		}

		/// <summary>
		/// Rounds half away from zero to the given number of digits. It works on the absolute value
		/// and puts the sign back after. For example, "-2.345" with 2 digits becomes 234.5 + 0.5 =
		/// 235, then 235 / 100, giving "-2.35". Text that cannot be parsed is returned unchanged.
		/// </summary>
		private string Roundup(string value,int digits)
		{
			string nok = "";
			try
			{
				decimal d = Convert.ToDecimal(Convert.ToDouble(value));
				int sign = Math.Sign(d);
				decimal factor = Convert.ToDecimal(Math.Pow(10, digits));         
				decimal nrow1 = Math.Floor(Math.Abs(d) * factor + 0.5m);  
				nok = ((sign * nrow1) / factor).ToString();  
			}
			catch
			{
				nok = value;
			}
			return nok;
		}

		/// <summary>
		/// Scales the value, adds 0.9, floors it and scales back, using doubles. With 0 digits,
		/// "12.25" becomes 13.15 and then "13", while "12.05" becomes 12.95 and then "12". The sign
		/// is put back after, so "-12.25" gives "-13". Text that cannot be parsed is returned
		/// unchanged.
		/// </summary>
		private string Mathup(string value,int digits)
		{      
			string nok = ""; 
			try
			{
				double d = Convert.ToDouble(value);  
				int sign = Math.Sign(d);
				double factor = Math.Pow(10, digits); 
				double nrow1 = Math.Floor(Math.Abs(d) * factor + 0.9);
				nok = ((sign * nrow1) / factor).ToString(); 
			}
			catch
			{
				nok = value;
			}
			return nok;
		}


		private string com_clong(string aa,bool com)
		{ //금액이나 수량단가는 소숫점을 제외한다
			if(aa.Trim() == "")
			{
				return aa;
			}
			try
			{
				if(com == true)
				{
					// With com true, the value is rounded half away from zero to a whole number
					// and then given commas. For example, "1234.5" becomes "1,235".
					return Regex.Replace(Roundup(aa,0), @"(?<=\d)(?=(\d\d\d)+$)",",");
				}  
				else if(com == false)
				{ 
					return Mathup(aa,0);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
			return aa;
		}    

 

		public string decom(string str)
		{
			// Strips every comma, so "1,234,567" becomes "1234567".
			return str.Replace(",","");
		}

		private void INPUTMOVEGRID_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Moving focus to the search box first raises the grid's Leave event if the grid had
			// focus, which runs Datagrid_CurrentCellChanged before the mode's save method below.
			Textbox_search.Focus();
			if(type == "상품재고이월")
			{
				save_product();
			}
			else if(type == "미수미지급금이월")
			{
				save_nright();
			}
			else if(type == "은행잔고이월")
			{
				save_bank();
			}
		}

		private void Listbox_office_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{		 
			// A click on an item hides the list and reloads the grid. The item's text was already
			// copied into the search box by SelectedValueChanged.
			if(Listbox_office.SelectedItem != null)
			{
				if(Listbox_office.Visible == true)
				{		
					Listbox_office.Visible = false;
				}
				Button_search_Click(sender,e);
			}
		}

		private void Listbox_office_SelectedValueChanged(object sender, System.EventArgs e)
		{			
			if(Listbox_office.SelectedIndex != -1)
			{
				// Copying the selection into the box and selecting all of it means the next
				// keystroke replaces the whole suggestion.
				Textbox_search.Text = Listbox_office.SelectedItem.ToString();
				Textbox_search.SelectAll();
			}
		}

		private void Listbox_office_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(Listbox_office.SelectedIndex != -1)
			{
				if(e.KeyCode == Keys.Enter)
				{
					Textbox_search.Text = Listbox_office.SelectedItem.ToString();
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
		}

		private void Listbox_office_Leave(object sender, System.EventArgs e)
		{		
			// Focus moving between the list and the search box keeps the list open. Moving
			// anywhere else closes it.
			if(!Textbox_search.Focused)
			{
				Listbox_office.Visible = false;
			}
		}

		private void Textbox_search_Leave(object sender, System.EventArgs e)
		{
			if(!Listbox_office.Focused)
			{
				if(Listbox_office.Visible)
				{
					Listbox_office.Visible = false;
				}
			}
		}

		private void Textbox_search_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// A key value of 229 returns at once without searching or changing the list.
			if(e.KeyValue == 229)
			{
				return;
			}
			else if(type == "상품재고이월" || type == "미수미지급금이월" || type == "은행잔고이월")
			{
				if(e.KeyCode == Keys.Up)
				{
					if(Listbox_office.Visible == true)
					{	
						Listbox_office.Focus();
						if(Listbox_office.Items.Count != 0)
						{
							Listbox_office.SelectedItem = Listbox_office.Items[0];
						}
					}
				}
				else if(e.KeyCode == Keys.Down)
				{
					// Down moves focus into the list and selects its first item, even if the list
					// is hidden.
					Listbox_office.Focus();
					if(Listbox_office.Items.Count != 0)
					{
						Listbox_office.SelectedItem = Listbox_office.Items[0];
					}
				}
				else if(e.KeyCode == Keys.Return)
				{
					Listbox_office.Visible = false;
					Button_search_Click(sender,e);
				}				
				else
				{			
					try
					{					
						// Every other key rebuilds the suggestions from scratch for the current
						// text. If the box is empty, the list is simply hidden.
						Listbox_office.Items.Clear();
						if(Textbox_search.Text.Trim() != "")
						{
							// This local dt hides the form's dt field, so the quick search never
							// replaces the table bound to the grid.
							System.Data.DataTable dt = new System.Data.DataTable("aaa");
							if(type == "상품재고이월")
							{
								dt = Dbconn.quick_search_product(Textbox_search.Text);
							}
							else if(type == "미수미지급금이월")
							{
								dt = Dbconn.quick_search_office(Textbox_search.Text,"");
							}
							else if(type == "은행잔고이월")
							{
								dt = Dbconn.quick_search_bank(Textbox_search.Text);
							}
							if(dt.Rows.Count != 0)
							{
								for(int i = 0 ; i < dt.Rows.Count;i++)
								{
									// Each suggestion is the "name" column of a row returned by
									// Dbconn's quick search for the mode.
									Listbox_office.Items.Add(dt.Rows[i]["name"]);
								}
							}
							Listbox_office.Visible = true;
						}
						else if(Listbox_office.Visible == true)
						{
							Listbox_office.Visible = false;
						}
					}
					catch(Exception ee)
					{
						exception(ee.ToString());
					}
				}
			}
			else
			{
				// Only reached for a type matching none of the three modes; Return still triggers
				// a search.
				if(e.KeyCode == Keys.Return)
				{
					Button_search_Click(sender,e);
				}
			}
		}

		private void Datagrid_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{		
			if(e.KeyCode == Keys.Escape)
			{				
				if(save_num != -1)
				{				
					if(dt.Rows.Count != 0)
					{
						// Escape takes the tracked row's current values as the new baseline, so
						// they are not saved unless edited again. The columns read depend on the
						// mode.
						if(type == "상품재고이월")
						{
							save_count = dt.Rows[save_num]["이월수량"].ToString();
							save_price = dt.Rows[save_num]["이월단가"].ToString();
						}
						else if(type == "미수미지급금이월")
						{
							save_price = dt.Rows[save_num]["미수금"].ToString();
							save_price2 = dt.Rows[save_num]["미지급금"].ToString();
						}
						else if(type == "은행잔고이월")
						{
							save_price = dt.Rows[save_num]["이월계좌잔고"].ToString();
						}
						save_date = dt.Rows[save_num]["이월일자"].ToString();
					}
				}
			}
		}

		private void Date_picker_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{			
				if(e.KeyCode == Keys.F12)
				{
					// Releasing F12 in the picker sends one fixed key message to the picker's own
					// handle through SendMessage.
					SendMessage(((DateTimePicker)sender).Handle,0x100,115,(62<<16) | 1);
				}
			}
			catch(Exception ee)
			{
				exception(ee.ToString());
			}
		}

		/// <summary>
		/// Each call reads the whole err.log into a DataSet and adds a "log" table with a "list"
		/// column if it is missing. It then appends the current time, a newline and the message as
		/// one row and writes the whole file back. Any failure while logging is swallowed, so this
		/// method never throws to its callers.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet loglist = new DataSet();
				FileInfo fi = new FileInfo(Application.StartupPath + @"\err.log");
				if(fi.Exists)
				{
					loglist.ReadXml(Application.StartupPath + @"\err.log");
				}
				if(!loglist.Tables.Contains("log"))
				{
					loglist.Tables.Add("log");
				}
				if(!loglist.Tables["log"].Columns.Contains("list"))
				{
					loglist.Tables["log"].Columns.Add("list");
				}
				DataRow tables = loglist.Tables["log"].NewRow();
				tables["list"] = DateTime.Now.ToString() + "\n" + ee;
				loglist.Tables["log"].Rows.Add(tables);
				loglist.WriteXml(Application.StartupPath + @"\err.log");
			} 
			catch
			{
			}
		}

	}

}
