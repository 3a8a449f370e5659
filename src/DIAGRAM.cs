/*
 * Sets up a Windows Forms search window whose constructor runs in a fixed order. It keeps the
 * caller's connection and builds three more connection helpers from its Oledbconn, and sets both
 * date pickers to the current time. It then reads config.xml from the startup folder and applies
 * the saved position, size and window state of the "form" row matching the first comma-separated
 * part of the type argument. Last, it hides all ten list boxes, calls xml_load, stores the full
 * type string, runs style and Setting_form, and fills two ten-slot string arrays with empty
 * strings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using System.Runtime.InteropServices;
using MySql.Data.MySqlClient;
namespace selvalin
{
	/// <summary>
	/// Summary description for DIAGRAM.
	/// </summary>
	public partial class DIAGRAM : Form
	{
		private System.Windows.Forms.ListView Listview;
		private System.Windows.Forms.DateTimePicker Datetime_start;
		private System.Windows.Forms.DateTimePicker Datetime_end;
		private System.Windows.Forms.Button Button_1_search;
		private System.Windows.Forms.Panel Panel_02;
		private System.Windows.Forms.Panel Panel_42;
		private System.Windows.Forms.Panel Panel_22;
		private System.Windows.Forms.Panel Panel_03;
		private System.Windows.Forms.Panel Panel_12;
		private System.Windows.Forms.Panel Panel_32;
		private System.Windows.Forms.Panel Panel_41;
		private System.Windows.Forms.Panel Panel_21;
		private System.Windows.Forms.Panel Panel_01;
		private System.Windows.Forms.Panel Panel_11;
		private System.Windows.Forms.Panel Panel_31;
		private System.Windows.Forms.TextBox Textbox_41;
		private System.Windows.Forms.TextBox Textbox_21;
		private System.Windows.Forms.TextBox Textbox_01;
		private System.Windows.Forms.TextBox Textbox_11;
		private System.Windows.Forms.TextBox Textbox_31;
		private System.Windows.Forms.Button Button_41;
		private System.Windows.Forms.Button Button_21;
		private System.Windows.Forms.Button Button_01;
		private System.Windows.Forms.Button Button_11;
		private System.Windows.Forms.Button Button_31;
		private System.Windows.Forms.ComboBox Combobox_0;
		private System.Windows.Forms.ComboBox Combobox_1;
		private System.Windows.Forms.ComboBox Combobox_2;
		private System.Windows.Forms.ComboBox Combobox_3;
		private System.Windows.Forms.ComboBox Combobox_4;
		private System.Windows.Forms.Label Label_02;
		private System.Windows.Forms.Label Label_42;
		private System.Windows.Forms.Label Label_22;
		private System.Windows.Forms.Label Label_03;
		private System.Windows.Forms.Label Label_12;
		private System.Windows.Forms.Label Label_32;
		private System.Windows.Forms.Label Label_41;
		private System.Windows.Forms.Label Label_21;
		private System.Windows.Forms.Label Label_01;
		private System.Windows.Forms.Label Label_11;
		private System.Windows.Forms.ImageList i2;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.Panel Panel_wait;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem item_help;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem item_file;
		private System.Windows.Forms.MenuItem item_excel;
		private System.Windows.Forms.MenuItem item_preview;
		private System.Windows.Forms.MenuItem item_print;
		private System.Windows.Forms.MenuItem item_setup;
		private System.Windows.Forms.MenuItem item_close;
		private System.Windows.Forms.ListBox Listbox_01;
		private System.Windows.Forms.ListBox Listbox_11;
		private System.Windows.Forms.ListBox Listbox_21;
		private System.Windows.Forms.ListBox Listbox_31;
		private System.Windows.Forms.ListBox Listbox_41;
		
		DBCONN Dbconn;
		DBCONN3 Dbconn3;
        DBCONN2 Dbconn2;
		DBCONN5 Dbconn5;

		MAIN Main;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary>
		/// Starts as the string "030"; nothing in the constructor changes it.
		/// </summary>
		private string icon ="030";
		private System.Windows.Forms.ToolBar Toolbar;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		System.Data.DataSet ds;
		System.Data.DataSet dsss;
		System.Data.DataSet Ds_print;
		System.Data.DataTable dt;
		System.Data.DataTable Dt_print;
		System.Data.DataTable final_con ;
        System.Data.DataTable dt_users;

		string type;
		string type_sub;
		string[] where_name;
		string[] data1;
		string[] data2;
		/// <summary>
		/// These three public strings start empty, so callers reading them before any assignment
		/// get "" rather than null.
		/// </summary>
		public string text="";
		public string date="";
		public string data="";
        /// <summary>
        /// Takes the constructor's show argument.
        /// </summary>
        bool link=false;
		int linker=0;
		string group;
		string id;
		string [] check;
		bool first=true;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ImageList imageList1;
        public string serial;
		int left;
		int top;
		int width;
		int height;
		int where_count;
		bool preview;
		bool click=false;
		private System.Windows.Forms.ToolBar Toolbar1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.Panel Panel_atype;
        private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.Button Button_quick;
		private System.Windows.Forms.TextBox Textbox_12;
		private System.Windows.Forms.Button Button_12;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Button_22;
		private System.Windows.Forms.TextBox Textbox_22;
		private System.Windows.Forms.Label Label_2;
		private System.Windows.Forms.Label Label_1;
		private System.Windows.Forms.Label Label_3;
		private System.Windows.Forms.Label Label_4;
		private System.Windows.Forms.ListBox Listbox_42;
		private System.Windows.Forms.ListBox Listbox_32;
		private System.Windows.Forms.ListBox Listbox_22;
		private System.Windows.Forms.ListBox Listbox_12;
		private System.Windows.Forms.ListBox Listbox_02;
		private System.Windows.Forms.TextBox Textbox_42;
		private System.Windows.Forms.TextBox Textbox_32;
		private System.Windows.Forms.TextBox Textbox_02;
		private System.Windows.Forms.Button Button_42;
		private System.Windows.Forms.Button Button_32;
		private System.Windows.Forms.Button Button_02;
		private System.Windows.Forms.Label Label_0;
		private System.Windows.Forms.MenuItem item_view;
		private System.Windows.Forms.MenuItem Context_view;
		private System.Windows.Forms.MenuItem Context_sum;
		private System.Windows.Forms.Label Label_31;
		private int[] quick_num;
		private string[] quick_name;
		private string[] quick_code;
		/// <summary>
		/// Win32 SendMessage imported through P/Invoke: window handle, message id and two integer
		/// parameters in, the message result back as an int.
		/// </summary>
		[DllImport("user32.dll")]private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The type argument is a comma-separated string whose first part is the key used to find
		/// this window's saved layout, and the full string is kept in the type field. The show
		/// argument goes into link.
		/// </summary>
		public DIAGRAM(string type, MAIN mainform, string id, DBCONN Dbconn, bool show)
		{
			InitializeComponent();
			group="";
			where_count=0;
			this.id=id;
			this.Dbconn = Dbconn;
            this.link = show;
           
			// Each helper is built from Dbconn.Oledbconn, so all four connection fields depend on
			// the object passed in as Dbconn.
			Dbconn3 = new DBCONN3(Dbconn.Oledbconn);
			Dbconn2 = new DBCONN2(Dbconn.Oledbconn);
			Dbconn5 = new DBCONN5(Dbconn.Oledbconn);

			// Both pickers start at the moment the window is built, so the initial range has the
			// same start and end.
			Datetime_start.Value = DateTime.Now;
			Datetime_end.Value = DateTime.Now;
			Main=mainform;
			preview=false;
			//환경설정 파일 읽기
			ds=new DataSet("config");
			try 
			{
				// The path is the application's startup folder with "\config.xml" appended.
				ds.ReadXml(Application.StartupPath.ToString()+"\\config.xml");
			}
			catch
			{
				// On a failed read the user sees a message saying the config file cannot be read
				// and Close is called. The constructor still runs every following line, and the
				// loop below finds no "form" table and applies nothing.
				MessageBox.Show("환경설정 파일을 읽을수 없습니다.");
				this.Close();
			}
			// Only the text before the first comma is kept. For example, "sales,2" gives "sales",
			// and a type with no comma is used whole.
			type_sub=type.Split(',')[0];
			// The null check lets a config without form elements skip the loop. The break below
			// stops at the first row whose name matches, so later duplicate rows are ignored.
			for(int i=0; ds.Tables["form"]!=null && i<ds.Tables["form"].Rows.Count;i++)
			{

				if(ds.Tables["form"].Rows[i]["name"].ToString()==type_sub)
				{
					try
					{
						// Each setting has its own try block. A bad value in one column, such as
						// an empty or non-numeric x (FormatException) or a missing column
						// (ArgumentException from the row indexer), is passed to exception while
						// the other settings are still applied.
						this.Left=Convert.ToInt32(ds.Tables["form"].Rows[i]["x"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
					try
					{
						this.Top=Convert.ToInt32(ds.Tables["form"].Rows[i]["y"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
					try
					{
						this.Width=Convert.ToInt32(ds.Tables["form"].Rows[i]["width"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
					try
					{
						this.Height=Convert.ToInt32(ds.Tables["form"].Rows[i]["height"].ToString());
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
					try
					{
						// Only the exact strings "Max" and "Mini" change the window state; any
						// other value leaves the designer's state.
						if(ds.Tables["form"].Rows[i]["state"].ToString()=="Max")
						{
							this.WindowState=FormWindowState.Maximized;
						}
						else if(ds.Tables["form"].Rows[i]["state"].ToString()=="Mini")
						{
							this.WindowState=FormWindowState.Minimized;
						}
					}
					catch(Exception ex)
					{
						exception(ex.ToString());
					}
					break;
				}
			}
			// All ten list boxes start hidden whatever the config says.
			Listbox_01.Visible=false;
			Listbox_11.Visible=false;
			Listbox_21.Visible=false;
			Listbox_31.Visible=false;
			Listbox_41.Visible=false;

			Listbox_02.Visible=false;
			Listbox_12.Visible=false;
			Listbox_22.Visible=false;
			Listbox_32.Visible=false;
			Listbox_42.Visible=false;
			//xml읽기 xml파일을 읽어서 툴바랑, input을 set해준다.
			xml_load();
			
			// The type field is only assigned here, so it is still unset while xml_load runs.
			this.type=type;

			// Runs on the finished form after the config layout and xml_load have been applied.
			style(this);

			Setting_form();
			// Both arrays get ten empty strings, indices 0 to 9. They are created last, so they
			// are still null while xml_load, style and Setting_form run.
			data1= new string[]{"","","","","","","","","",""};
			data2= new string[]{"","","","","","","","","",""};
		}
	}
}
