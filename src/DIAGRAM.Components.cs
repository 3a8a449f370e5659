/*
 * Builds the search form's controls, menus and toolbars, and wires their events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace selvalin
{
	public partial class DIAGRAM : System.Windows.Forms.Form
	{
		/// <summary>
		/// Paired criterion panels share one location and start hidden, so toggling visibility
		/// picks which one shows.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DIAGRAM));
			this.Button_1_search = new System.Windows.Forms.Button();
			this.Panel_21 = new System.Windows.Forms.Panel();
			this.Button_22 = new System.Windows.Forms.Button();
			this.Textbox_22 = new System.Windows.Forms.TextBox();
			this.Button_21 = new System.Windows.Forms.Button();
			this.Textbox_21 = new System.Windows.Forms.TextBox();
			this.Label_21 = new System.Windows.Forms.Label();
			this.Label_2 = new System.Windows.Forms.Label();
			this.Panel_22 = new System.Windows.Forms.Panel();
			this.Label_22 = new System.Windows.Forms.Label();
			this.Combobox_2 = new System.Windows.Forms.ComboBox();
			this.Panel_41 = new System.Windows.Forms.Panel();
			this.Button_42 = new System.Windows.Forms.Button();
			this.Textbox_42 = new System.Windows.Forms.TextBox();
			this.Button_41 = new System.Windows.Forms.Button();
			this.Textbox_41 = new System.Windows.Forms.TextBox();
			this.Label_41 = new System.Windows.Forms.Label();
			this.Label_4 = new System.Windows.Forms.Label();
			this.Panel_31 = new System.Windows.Forms.Panel();
			this.Button_32 = new System.Windows.Forms.Button();
			this.Textbox_32 = new System.Windows.Forms.TextBox();
			this.Button_31 = new System.Windows.Forms.Button();
			this.Textbox_31 = new System.Windows.Forms.TextBox();
			this.Label_31 = new System.Windows.Forms.Label();
			this.Label_3 = new System.Windows.Forms.Label();
			this.Panel_42 = new System.Windows.Forms.Panel();
			this.Label_42 = new System.Windows.Forms.Label();
			this.Combobox_4 = new System.Windows.Forms.ComboBox();
			this.Panel_32 = new System.Windows.Forms.Panel();
			this.Combobox_3 = new System.Windows.Forms.ComboBox();
			this.Label_32 = new System.Windows.Forms.Label();
			this.Panel_11 = new System.Windows.Forms.Panel();
			this.Button_12 = new System.Windows.Forms.Button();
			this.Textbox_12 = new System.Windows.Forms.TextBox();
			this.Button_11 = new System.Windows.Forms.Button();
			this.Textbox_11 = new System.Windows.Forms.TextBox();
			this.Label_11 = new System.Windows.Forms.Label();
			this.Label_1 = new System.Windows.Forms.Label();
			this.Panel_12 = new System.Windows.Forms.Panel();
			this.Combobox_1 = new System.Windows.Forms.ComboBox();
			this.Label_12 = new System.Windows.Forms.Label();
			this.Panel_01 = new System.Windows.Forms.Panel();
			this.Label_0 = new System.Windows.Forms.Label();
			this.Button_02 = new System.Windows.Forms.Button();
			this.Textbox_02 = new System.Windows.Forms.TextBox();
			this.Button_01 = new System.Windows.Forms.Button();
			this.Textbox_01 = new System.Windows.Forms.TextBox();
			this.Label_01 = new System.Windows.Forms.Label();
			this.Panel_02 = new System.Windows.Forms.Panel();
			this.Combobox_0 = new System.Windows.Forms.ComboBox();
			this.Label_02 = new System.Windows.Forms.Label();
			this.Panel_03 = new System.Windows.Forms.Panel();
			this.Label_03 = new System.Windows.Forms.Label();
			this.Datetime_start = new System.Windows.Forms.DateTimePicker();
			this.Datetime_end = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.Listview = new System.Windows.Forms.ListView();
			this.i2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.Panel_wait = new System.Windows.Forms.Panel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.item_file = new System.Windows.Forms.MenuItem();
			this.item_excel = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.item_preview = new System.Windows.Forms.MenuItem();
			this.item_print = new System.Windows.Forms.MenuItem();
			this.item_setup = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.item_close = new System.Windows.Forms.MenuItem();
			this.item_view = new System.Windows.Forms.MenuItem();
			this.Context_view = new System.Windows.Forms.MenuItem();
			this.Context_sum = new System.Windows.Forms.MenuItem();
			this.item_help = new System.Windows.Forms.MenuItem();
			this.Listbox_01 = new System.Windows.Forms.ListBox();
			this.Listbox_11 = new System.Windows.Forms.ListBox();
			this.Listbox_21 = new System.Windows.Forms.ListBox();
			this.Listbox_31 = new System.Windows.Forms.ListBox();
			this.Listbox_41 = new System.Windows.Forms.ListBox();
			this.Toolbar = new System.Windows.Forms.ToolBar();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Button_quick = new System.Windows.Forms.Button();
			this.Panel_atype = new System.Windows.Forms.Panel();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.Toolbar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Listbox_42 = new System.Windows.Forms.ListBox();
			this.Listbox_32 = new System.Windows.Forms.ListBox();
			this.Listbox_22 = new System.Windows.Forms.ListBox();
			this.Listbox_12 = new System.Windows.Forms.ListBox();
			this.Listbox_02 = new System.Windows.Forms.ListBox();
			this.Panel_21.SuspendLayout();
			this.Panel_22.SuspendLayout();
			this.Panel_41.SuspendLayout();
			this.Panel_31.SuspendLayout();
			this.Panel_42.SuspendLayout();
			this.Panel_32.SuspendLayout();
			this.Panel_11.SuspendLayout();
			this.Panel_12.SuspendLayout();
			this.Panel_01.SuspendLayout();
			this.Panel_02.SuspendLayout();
			this.Panel_03.SuspendLayout();
			this.panel1.SuspendLayout();
			this.Panel_atype.SuspendLayout();
			this.SuspendLayout();
			// 
			// Button_1_search
			// 
			this.Button_1_search.Location = new System.Drawing.Point( 504, 108);
			this.Button_1_search.Name = "Button_1_search";
			this.Button_1_search.Size = new System.Drawing.Size(96, 23);
			this.Button_1_search.TabIndex = 29;
			this.Button_1_search.Text = "검 색(&F)";
			this.Button_1_search.Click += new System.EventHandler(this.Button_1_search_Click);
			// 
			// Panel_21
			// 
			this.Panel_21.Controls.Add(this.Button_22);
			this.Panel_21.Controls.Add(this.Textbox_22);
			this.Panel_21.Controls.Add(this.Button_21);
			this.Panel_21.Controls.Add(this.Textbox_21);
			this.Panel_21.Controls.Add(this.Label_21);
			this.Panel_21.Controls.Add(this.Label_2);
			this.Panel_21.Location = new System.Drawing.Point(8, 60);
			this.Panel_21.Name = "Panel_21";
			this.Panel_21.Size = new System.Drawing.Size(472, 24);
			this.Panel_21.TabIndex = 34;
			this.Panel_21.Visible = false;
			// 
			// Button_22
			// 
			this.Button_22.FlatStyle = FlatStyle.System;
			this.Button_22.Location = new System.Drawing.Point(432, 0);
			this.Button_22.Name = "Button_22";
			this.Button_22.Size = new System.Drawing.Size(24, 22);
			this.Button_22.TabIndex = 47;
			this.Button_22.Text = "...";
			this.Button_22.Click += new System.EventHandler(this.Button_22_Click);
			// 
			// Textbox_22
			// 
			this.Textbox_22.BackColor = System.Drawing.Color.White;
			this.Textbox_22.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_22.Location = new System.Drawing.Point( 296, 0);
			this.Textbox_22.Name = "Textbox_22";
			this.Textbox_22.Size = new System.Drawing.Size(132, 21);
			this.Textbox_22.TabIndex = 46;
			this.Textbox_22.Text = "";
			this.Textbox_22.TextChanged += new System.EventHandler(this.Textbox_22_TextChanged);
			this.Textbox_22.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_22_KeyUp);
			// 
			// Button_21
			// 
			this.Button_21.FlatStyle = FlatStyle.System;
			this.Button_21.Location = new System.Drawing.Point( 244, 0);
			this.Button_21.Name = "Button_21";
			this.Button_21.Size = new System.Drawing.Size(24, 22);
			this.Button_21.TabIndex = 7;
			this.Button_21.Text = "...";
			this.Button_21.Click += new System.EventHandler(this.Button_21_Click);
			// 
			// Textbox_21
			// 
			this.Textbox_21.BackColor = System.Drawing.Color.White;
			this.Textbox_21.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_21.Location = new System.Drawing.Point( 108, 0);
			this.Textbox_21.Name = "Textbox_21";
			this.Textbox_21.Size = new System.Drawing.Size(132, 21);
			this.Textbox_21.TabIndex = 6;
			this.Textbox_21.Text = "";
			this.Textbox_21.TextChanged += new System.EventHandler(this.Textbox_2_TextChanged);
			this.Textbox_21.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_21_KeyUp);
			// 
			// Label_21
			// 
			this.Label_21.ForeColor = System.Drawing.Color.Black;
			this.Label_21.Location = new System.Drawing.Point( 4, 4);
			this.Label_21.Name = "Label_21";
			this.Label_21.Size = new System.Drawing.Size(100, 16);
			this.Label_21.TabIndex = 25;
			this.Label_21.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_2
			// 
			this.Label_2.Location = new System.Drawing.Point(276, 5);
			this.Label_2.Name = "Label_2";
			this.Label_2.Size = new System.Drawing.Size(16, 15);
			this.Label_2.TabIndex = 45;
			this.Label_2.Text = "~";
			this.Label_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Panel_22
			// 
			this.Panel_22.Controls.Add(this.Label_22);
			this.Panel_22.Controls.Add(this.Combobox_2);
			this.Panel_22.Location = new System.Drawing.Point(8, 60);
			this.Panel_22.Name = "Panel_22";
			this.Panel_22.Size = new System.Drawing.Size(472, 24);
			this.Panel_22.TabIndex = 39;
			this.Panel_22.Visible = false;
			// 
			// Label_22
			// 
			this.Label_22.ForeColor = System.Drawing.Color.Black;
			this.Label_22.Location = new System.Drawing.Point( 4, 4);
			this.Label_22.Name = "Label_22";
			this.Label_22.Size = new System.Drawing.Size(100, 16);
			this.Label_22.TabIndex = 25;
			this.Label_22.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_2
			// 
			this.Combobox_2.BackColor = System.Drawing.Color.White;
			this.Combobox_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_2.Location = new System.Drawing.Point( 108, 0);
			this.Combobox_2.Name = "Combobox_2";
			this.Combobox_2.Size = new System.Drawing.Size(320, 20);
			this.Combobox_2.TabIndex = 28;
			// 
			// Panel_41
			// 
			this.Panel_41.Controls.Add(this.Button_42);
			this.Panel_41.Controls.Add(this.Textbox_42);
			this.Panel_41.Controls.Add(this.Button_41);
			this.Panel_41.Controls.Add(this.Textbox_41);
			this.Panel_41.Controls.Add(this.Label_41);
			this.Panel_41.Controls.Add(this.Label_4);
			this.Panel_41.Location = new System.Drawing.Point(8, 108);
			this.Panel_41.Name = "Panel_41";
			this.Panel_41.Size = new System.Drawing.Size(472, 24);
			this.Panel_41.TabIndex = 35;
			this.Panel_41.Visible = false;
			// 
			// Button_42
			// 
			this.Button_42.FlatStyle = FlatStyle.System;
			this.Button_42.Location = new System.Drawing.Point(432, 0);
			this.Button_42.Name = "Button_42";
			this.Button_42.Size = new System.Drawing.Size(24, 22);
			this.Button_42.TabIndex = 48;
			this.Button_42.Text = "...";
			this.Button_42.Click += new System.EventHandler(this.Button_42_Click);
			// 
			// Textbox_42
			// 
			this.Textbox_42.BackColor = System.Drawing.Color.White;
			this.Textbox_42.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Textbox_42.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_42.Location = new System.Drawing.Point( 296, 0);
			this.Textbox_42.Name = "Textbox_42";
			this.Textbox_42.Size = new System.Drawing.Size(132, 21);
			this.Textbox_42.TabIndex = 47;
			this.Textbox_42.Text = "";
			this.Textbox_42.TextChanged += new System.EventHandler(this.Textbox_42_TextChanged);
			this.Textbox_42.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_42_KeyUp);
			// 
			// Button_41
			// 
			this.Button_41.FlatStyle = FlatStyle.System;
			this.Button_41.Location = new System.Drawing.Point( 244, 0);
			this.Button_41.Name = "Button_41";
			this.Button_41.Size = new System.Drawing.Size(24, 22);
			this.Button_41.TabIndex = 28;
			this.Button_41.Text = "...";
			this.Button_41.Click += new System.EventHandler(this.Button_41_Click);
			// 
			// Textbox_41
			// 
			this.Textbox_41.BackColor = System.Drawing.Color.White;
			this.Textbox_41.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Textbox_41.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_41.Location = new System.Drawing.Point( 108, 0);
			this.Textbox_41.Name = "Textbox_41";
			this.Textbox_41.Size = new System.Drawing.Size(132, 21);
			this.Textbox_41.TabIndex = 26;
			this.Textbox_41.Text = "";
			this.Textbox_41.TextChanged += new System.EventHandler(this.Textbox_4_TextChanged);
			this.Textbox_41.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_41_KeyUp);
			// 
			// Label_41
			// 
			this.Label_41.BackColor = System.Drawing.SystemColors.Control;
			this.Label_41.ForeColor = System.Drawing.Color.Black;
			this.Label_41.Location = new System.Drawing.Point( 4, 4);
			this.Label_41.Name = "Label_41";
			this.Label_41.Size = new System.Drawing.Size(100, 16);
			this.Label_41.TabIndex = 25;
			this.Label_41.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_4
			// 
			this.Label_4.Location = new System.Drawing.Point(276, 5);
			this.Label_4.Name = "Label_4";
			this.Label_4.Size = new System.Drawing.Size(16, 15);
			this.Label_4.TabIndex = 46;
			this.Label_4.Text = "~";
			this.Label_4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Panel_31
			// 
			this.Panel_31.Controls.Add(this.Button_32);
			this.Panel_31.Controls.Add(this.Textbox_32);
			this.Panel_31.Controls.Add(this.Button_31);
			this.Panel_31.Controls.Add(this.Textbox_31);
			this.Panel_31.Controls.Add(this.Label_31);
			this.Panel_31.Controls.Add(this.Label_3);
			this.Panel_31.Location = new System.Drawing.Point( 8, 84);
			this.Panel_31.Name = "Panel_31";
			this.Panel_31.Size = new System.Drawing.Size(472, 24);
			this.Panel_31.TabIndex = 33;
			this.Panel_31.Visible = false;
			// 
			// Button_32
			// 
			this.Button_32.FlatStyle = FlatStyle.System;
			this.Button_32.Location = new System.Drawing.Point(432, 0);
			this.Button_32.Name = "Button_32";
			this.Button_32.Size = new System.Drawing.Size(24, 22);
			this.Button_32.TabIndex = 48;
			this.Button_32.Text = "...";
			this.Button_32.Click += new System.EventHandler(this.Button_32_Click);
			// 
			// Textbox_32
			// 
			this.Textbox_32.BackColor = System.Drawing.Color.White;
			this.Textbox_32.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_32.Location = new System.Drawing.Point( 296, 0);
			this.Textbox_32.Name = "Textbox_32";
			this.Textbox_32.Size = new System.Drawing.Size(132, 21);
			this.Textbox_32.TabIndex = 47;
			this.Textbox_32.Text = "";
			this.Textbox_32.TextChanged += new System.EventHandler(this.Textbox_32_TextChanged);
			this.Textbox_32.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_32_KeyUp);
			// 
			// Button_31
			// 
			this.Button_31.FlatStyle = FlatStyle.System;
			this.Button_31.Location = new System.Drawing.Point( 244, 0);
			this.Button_31.Name = "Button_31";
			this.Button_31.Size = new System.Drawing.Size(24, 22);
			this.Button_31.TabIndex = 11;
			this.Button_31.Text = "...";
			this.Button_31.Click += new System.EventHandler(this.Button_31_Click);
			// 
			// Textbox_31
			// 
			this.Textbox_31.BackColor = System.Drawing.Color.White;
			this.Textbox_31.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_31.Location = new System.Drawing.Point( 108, 0);
			this.Textbox_31.Name = "Textbox_31";
			this.Textbox_31.Size = new System.Drawing.Size(132, 21);
			this.Textbox_31.TabIndex = 10;
			this.Textbox_31.Text = "";
			this.Textbox_31.TextChanged += new System.EventHandler(this.Textbox_3_TextChanged);
			this.Textbox_31.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_31_KeyUp);
			// 
			// Label_31
			// 
			this.Label_31.ForeColor = System.Drawing.Color.Black;
			this.Label_31.Location = new System.Drawing.Point( 4, 4);
			this.Label_31.Name = "Label_31";
			this.Label_31.Size = new System.Drawing.Size(100, 16);
			this.Label_31.TabIndex = 25;
			this.Label_31.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_3
			// 
			this.Label_3.Location = new System.Drawing.Point(276, 5);
			this.Label_3.Name = "Label_3";
			this.Label_3.Size = new System.Drawing.Size(16, 15);
			this.Label_3.TabIndex = 46;
			this.Label_3.Text = "~";
			this.Label_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Panel_42
			// 
			this.Panel_42.Controls.Add(this.Label_42);
			this.Panel_42.Controls.Add(this.Combobox_4);
			this.Panel_42.Location = new System.Drawing.Point(8, 108);
			this.Panel_42.Name = "Panel_42";
			this.Panel_42.Size = new System.Drawing.Size(472, 24);
			this.Panel_42.TabIndex = 40;
			this.Panel_42.Visible = false;
			// 
			// Label_42
			// 
			this.Label_42.ForeColor = System.Drawing.Color.Black;
			this.Label_42.Location = new System.Drawing.Point( 4, 4);
			this.Label_42.Name = "Label_42";
			this.Label_42.Size = new System.Drawing.Size(100, 16);
			this.Label_42.TabIndex = 25;
			this.Label_42.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_4
			// 
			this.Combobox_4.BackColor = System.Drawing.Color.White;
			this.Combobox_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_4.Location = new System.Drawing.Point( 108, 0);
			this.Combobox_4.Name = "Combobox_4";
			this.Combobox_4.Size = new System.Drawing.Size(320, 20);
			this.Combobox_4.TabIndex = 30;
			// 
			// Panel_32
			// 
			this.Panel_32.Controls.Add(this.Combobox_3);
			this.Panel_32.Controls.Add(this.Label_32);
			this.Panel_32.Location = new System.Drawing.Point( 8, 84);
			this.Panel_32.Name = "Panel_32";
			this.Panel_32.Size = new System.Drawing.Size(472, 24);
			this.Panel_32.TabIndex = 38;
			this.Panel_32.Visible = false;
			// 
			// Combobox_3
			// 
			this.Combobox_3.BackColor = System.Drawing.Color.White;
			this.Combobox_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_3.Location = new System.Drawing.Point( 108, 0);
			this.Combobox_3.Name = "Combobox_3";
			this.Combobox_3.Size = new System.Drawing.Size(320, 20);
			this.Combobox_3.TabIndex = 29;
			// 
			// Label_32
			// 
			this.Label_32.ForeColor = System.Drawing.Color.Black;
			this.Label_32.Location = new System.Drawing.Point( 4, 4);
			this.Label_32.Name = "Label_32";
			this.Label_32.Size = new System.Drawing.Size(100, 16);
			this.Label_32.TabIndex = 25;
			this.Label_32.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Panel_11
			// 
			this.Panel_11.Controls.Add(this.Button_12);
			this.Panel_11.Controls.Add(this.Textbox_12);
			this.Panel_11.Controls.Add(this.Button_11);
			this.Panel_11.Controls.Add(this.Textbox_11);
			this.Panel_11.Controls.Add(this.Label_11);
			this.Panel_11.Controls.Add(this.Label_1);
			this.Panel_11.Location = new System.Drawing.Point(8, 36);
			this.Panel_11.Name = "Panel_11";
			this.Panel_11.Size = new System.Drawing.Size(472, 24);
			this.Panel_11.TabIndex = 33;
			this.Panel_11.Visible = false;
			// 
			// Button_12
			// 
			this.Button_12.FlatStyle = FlatStyle.System;
			this.Button_12.Location = new System.Drawing.Point(432, 0);
			this.Button_12.Name = "Button_12";
			this.Button_12.Size = new System.Drawing.Size(24, 22);
			this.Button_12.TabIndex = 27;
			this.Button_12.Text = "...";
			this.Button_12.Click += new System.EventHandler(this.Button_12_Click);
			// 
			// Textbox_12
			// 
			this.Textbox_12.BackColor = System.Drawing.Color.White;
			this.Textbox_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Textbox_12.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_12.Location = new System.Drawing.Point( 296, 0);
			this.Textbox_12.Name = "Textbox_12";
			this.Textbox_12.Size = new System.Drawing.Size(132, 21);
			this.Textbox_12.TabIndex = 26;
			this.Textbox_12.Text = "";
			this.Textbox_12.TextChanged += new System.EventHandler(this.Textbox_12_TextChanged);
			this.Textbox_12.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_12_KeyUp);
			// 
			// Button_11
			// 
			this.Button_11.FlatStyle = FlatStyle.System;
			this.Button_11.Location = new System.Drawing.Point( 244, 0);
			this.Button_11.Name = "Button_11";
			this.Button_11.Size = new System.Drawing.Size(24, 22);
			this.Button_11.TabIndex = 3;
			this.Button_11.Text = "...";
			this.Button_11.Click += new System.EventHandler(this.Button_11_Click);
			// 
			// Textbox_11
			// 
			this.Textbox_11.BackColor = System.Drawing.Color.White;
			this.Textbox_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Textbox_11.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_11.Location = new System.Drawing.Point( 108, 0);
			this.Textbox_11.Name = "Textbox_11";
			this.Textbox_11.Size = new System.Drawing.Size(132, 21);
			this.Textbox_11.TabIndex = 2;
			this.Textbox_11.Text = "";
			this.Textbox_11.TextChanged += new System.EventHandler(this.Textbox_1_TextChanged);
			this.Textbox_11.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_11_KeyUp);
			// 
			// Label_11
			// 
			this.Label_11.ForeColor = System.Drawing.Color.Black;
			this.Label_11.Location = new System.Drawing.Point( 4, 4);
			this.Label_11.Name = "Label_11";
			this.Label_11.Size = new System.Drawing.Size(100, 16);
			this.Label_11.TabIndex = 25;
			this.Label_11.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_1
			// 
			this.Label_1.Location = new System.Drawing.Point(276, 5);
			this.Label_1.Name = "Label_1";
			this.Label_1.Size = new System.Drawing.Size(16, 15);
			this.Label_1.TabIndex = 44;
			this.Label_1.Text = "~";
			this.Label_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Panel_12
			// 
			this.Panel_12.Controls.Add(this.Combobox_1);
			this.Panel_12.Controls.Add(this.Label_12);
			this.Panel_12.Location = new System.Drawing.Point(8, 36);
			this.Panel_12.Name = "Panel_12";
			this.Panel_12.Size = new System.Drawing.Size(472, 24);
			this.Panel_12.TabIndex = 37;
			this.Panel_12.Visible = false;
			// 
			// Combobox_1
			// 
			this.Combobox_1.BackColor = System.Drawing.Color.White;
			this.Combobox_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_1.Location = new System.Drawing.Point( 108, 0);
			this.Combobox_1.Name = "Combobox_1";
			this.Combobox_1.Size = new System.Drawing.Size(320, 20);
			this.Combobox_1.TabIndex = 27;
			// 
			// Label_12
			// 
			this.Label_12.ForeColor = System.Drawing.Color.Black;
			this.Label_12.Location = new System.Drawing.Point( 4, 4);
			this.Label_12.Name = "Label_12";
			this.Label_12.Size = new System.Drawing.Size(100, 16);
			this.Label_12.TabIndex = 25;
			this.Label_12.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Panel_01
			// 
			this.Panel_01.Controls.Add(this.Label_0);
			this.Panel_01.Controls.Add(this.Button_02);
			this.Panel_01.Controls.Add(this.Textbox_02);
			this.Panel_01.Controls.Add(this.Button_01);
			this.Panel_01.Controls.Add(this.Textbox_01);
			this.Panel_01.Controls.Add(this.Label_01);
			this.Panel_01.Location = new System.Drawing.Point(8, 12);
			this.Panel_01.Name = "Panel_01";
			this.Panel_01.Size = new System.Drawing.Size(472, 24);
			this.Panel_01.TabIndex = 32;
			this.Panel_01.Visible = false;
			// 
			// Label_0
			// 
			this.Label_0.Location = new System.Drawing.Point(276, 4);
			this.Label_0.Name = "Label_0";
			this.Label_0.Size = new System.Drawing.Size(16, 15);
			this.Label_0.TabIndex = 45;
			this.Label_0.Text = "~";
			this.Label_0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Button_02
			// 
			this.Button_02.FlatStyle = FlatStyle.System;
			this.Button_02.Location = new System.Drawing.Point(432, 0);
			this.Button_02.Name = "Button_02";
			this.Button_02.Size = new System.Drawing.Size(24, 22);
			this.Button_02.TabIndex = 30;
			this.Button_02.Text = "...";
			this.Button_02.Click += new System.EventHandler(this.Button_02_Click);
			// 
			// Textbox_02
			// 
			this.Textbox_02.BackColor = System.Drawing.Color.White;
			this.Textbox_02.Enabled = false;
			this.Textbox_02.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_02.Location = new System.Drawing.Point( 296, 0);
			this.Textbox_02.Name = "Textbox_02";
			this.Textbox_02.Size = new System.Drawing.Size(132, 21);
			this.Textbox_02.TabIndex = 29;
			this.Textbox_02.Text = "";
			this.Textbox_02.TextChanged += new System.EventHandler(this.Textbox_02_TextChanged);
			this.Textbox_02.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_02_KeyUp);
			// 
			// Button_01
			// 
			this.Button_01.FlatStyle = FlatStyle.System;
			this.Button_01.Location = new System.Drawing.Point( 244, 0);
			this.Button_01.Name = "Button_01";
			this.Button_01.Size = new System.Drawing.Size(24, 22);
			this.Button_01.TabIndex = 28;
			this.Button_01.Text = "...";
			this.Button_01.Click += new System.EventHandler(this.Button_01_Click);
			// 
			// Textbox_01
			// 
			this.Textbox_01.BackColor = System.Drawing.Color.White;
			this.Textbox_01.Enabled = false;
			this.Textbox_01.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_01.Location = new System.Drawing.Point( 108, 0);
			this.Textbox_01.Name = "Textbox_01";
			this.Textbox_01.Size = new System.Drawing.Size(132, 21);
			this.Textbox_01.TabIndex = 26;
			this.Textbox_01.Text = "";
			this.Textbox_01.TextChanged += new System.EventHandler(this.Textbox_0_TextChanged);
			this.Textbox_01.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_01_KeyUp);
			// 
			// Label_01
			// 
			this.Label_01.ForeColor = System.Drawing.Color.Black;
			this.Label_01.Location = new System.Drawing.Point( 6, 4);
			this.Label_01.Name = "Label_01";
			this.Label_01.Size = new System.Drawing.Size(100, 16);
			this.Label_01.TabIndex = 25;
			this.Label_01.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Panel_02
			// 
			this.Panel_02.Controls.Add(this.Combobox_0);
			this.Panel_02.Controls.Add(this.Label_02);
			this.Panel_02.Location = new System.Drawing.Point(8, 12);
			this.Panel_02.Name = "Panel_02";
			this.Panel_02.Size = new System.Drawing.Size(472, 24);
			this.Panel_02.TabIndex = 41;
			this.Panel_02.Visible = false;
			// 
			// Combobox_0
			// 
			this.Combobox_0.BackColor = System.Drawing.Color.White;
			this.Combobox_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_0.Location = new System.Drawing.Point( 108, 0);
			this.Combobox_0.Name = "Combobox_0";
			this.Combobox_0.Size = new System.Drawing.Size(320, 20);
			this.Combobox_0.TabIndex = 26;
			// 
			// Label_02
			// 
			this.Label_02.ForeColor = System.Drawing.Color.Black;
			this.Label_02.Location = new System.Drawing.Point( 4, 4);
			this.Label_02.Name = "Label_02";
			this.Label_02.Size = new System.Drawing.Size(100, 16);
			this.Label_02.TabIndex = 25;
			this.Label_02.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Panel_03
			// 
			this.Panel_03.Controls.Add(this.Label_03);
			this.Panel_03.Controls.Add(this.Datetime_start);
			this.Panel_03.Controls.Add(this.Datetime_end);
			this.Panel_03.Controls.Add(this.label2);
			this.Panel_03.Location = new System.Drawing.Point( 8, 12);
			this.Panel_03.Name = "Panel_03";
			this.Panel_03.Size = new System.Drawing.Size(472, 24);
			this.Panel_03.TabIndex = 36;
			this.Panel_03.Visible = false;
			// 
			// Label_03
			// 
			this.Label_03.ForeColor = System.Drawing.Color.Black;
			this.Label_03.Location = new System.Drawing.Point( 4, 4);
			this.Label_03.Name = "Label_03";
			this.Label_03.Size = new System.Drawing.Size(100, 16);
			this.Label_03.TabIndex = 25;
			this.Label_03.Text = "검색기간:";
			this.Label_03.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Datetime_start
			// 
			this.Datetime_start.CalendarMonthBackground = System.Drawing.Color.White;
			this.Datetime_start.Location = new System.Drawing.Point( 108, 0);
			this.Datetime_start.Name = "Datetime_start";
			this.Datetime_start.Size = new System.Drawing.Size(160, 21);
			this.Datetime_start.TabIndex = 0;
			this.Datetime_start.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Datetime_start_KeyUp);
			// 
			// Datetime_end
			// 
			this.Datetime_end.CalendarMonthBackground = System.Drawing.Color.White;
			this.Datetime_end.Location = new System.Drawing.Point( 296, 0);
			this.Datetime_end.Name = "Datetime_end";
			this.Datetime_end.Size = new System.Drawing.Size(160, 21);
			this.Datetime_end.TabIndex = 1;
			this.Datetime_end.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Datetime_end_KeyUp);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(276, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 15);
			this.label2.TabIndex = 45;
			this.label2.Text = "~";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Listview
			// 
			this.Listview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Listview.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.Listview.FullRowSelect = true;
			this.Listview.GridLines = true;
			this.Listview.Location = new System.Drawing.Point(0, 174);
			this.Listview.Name = "Listview";
			this.Listview.Size = new System.Drawing.Size(868, 496);
			this.Listview.SmallImageList = this.i2;
			this.Listview.TabIndex = 3;
			this.Listview.View = System.Windows.Forms.View.Details;
			// 
			// i2
			// 
			this.i2.ImageSize = new System.Drawing.Size(1, 16);
			this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
			this.i2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(78, 24);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// Panel_wait
			// 
			this.Panel_wait.BackColor = System.Drawing.Color.White;
			this.Panel_wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel_wait.Location = new System.Drawing.Point( 316, 208);
			this.Panel_wait.Name = "Panel_wait";
			this.Panel_wait.Size = new System.Drawing.Size(256, 52);
			this.Panel_wait.TabIndex = 50;
			this.Panel_wait.Visible = false;
			this.Panel_wait.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_file,
																					  this.item_view,
																					  this.item_help});
			// 
			// item_file
			// 
			this.item_file.Index = 0;
			this.item_file.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.item_excel,
																					  this.menuItem10,
																					  this.item_preview,
																					  this.item_print,
																					  this.item_setup,
																					  this.menuItem9,
																					  this.item_close});
			this.item_file.Text = "파일";
			// 
			// item_excel
			// 
			this.item_excel.Index = 0;
			this.item_excel.Text = "엑셀로 저장(*.xls)";
			this.item_excel.Click += new System.EventHandler(this.item_excel_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "-";
			// 
			// item_preview
			// 
			this.item_preview.Index = 2;
			this.item_preview.Text = "미리보기";
			this.item_preview.Click += new System.EventHandler(this.item_preview_Click);
			// 
			// item_print
			// 
			this.item_print.Index = 3;
			this.item_print.Text = "인쇄";
			this.item_print.Click += new System.EventHandler(this.item_print_Click);
			// 
			// item_setup
			// 
			this.item_setup.Index = 4;
			this.item_setup.Text = "인쇄설정";
			this.item_setup.Click += new System.EventHandler(this.item_setup_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 5;
			this.menuItem9.Text = "-";
			// 
			// item_close
			// 
			this.item_close.Index = 6;
			this.item_close.Text = "닫기";
			this.item_close.Click += new System.EventHandler(this.item_close_Click);
			// 
			// item_view
			// 
			this.item_view.Index = 1;
			this.item_view.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.Context_view,
																					  this.Context_sum});
			this.item_view.Text = "보기";
			// 
			// Context_view
			// 
			this.Context_view.Index = 0;
			this.Context_view.Text = "표시할내용";
			// 
			// Context_sum
			// 
			this.Context_sum.Index = 1;
			this.Context_sum.Text = "집계표시";
			// 
			// item_help
			// 
			this.item_help.Index = 2;
			this.item_help.Text = "도움말";
			this.item_help.Click += new System.EventHandler(this.item_help_Click);
			// 
			// Listbox_01
			// 
			this.Listbox_01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_01.ItemHeight = 12;
			this.Listbox_01.Location = new System.Drawing.Point( 116, 64);
			this.Listbox_01.Name = "Listbox_01";
			this.Listbox_01.Size = new System.Drawing.Size(184, 74);
			this.Listbox_01.TabIndex = 135;
			// 
			// Listbox_11
			// 
			this.Listbox_11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_11.ItemHeight = 12;
			this.Listbox_11.Location = new System.Drawing.Point( 116, 88);
			this.Listbox_11.Name = "Listbox_11";
			this.Listbox_11.Size = new System.Drawing.Size(184, 74);
			this.Listbox_11.TabIndex = 136;
			// 
			// Listbox_21
			// 
			this.Listbox_21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_21.ItemHeight = 12;
			this.Listbox_21.Location = new System.Drawing.Point( 116, 112);
			this.Listbox_21.Name = "Listbox_21";
			this.Listbox_21.Size = new System.Drawing.Size(184, 74);
			this.Listbox_21.TabIndex = 137;
			// 
			// Listbox_31
			// 
			this.Listbox_31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_31.ItemHeight = 12;
			this.Listbox_31.Location = new System.Drawing.Point( 116, 136);
			this.Listbox_31.Name = "Listbox_31";
			this.Listbox_31.Size = new System.Drawing.Size(184, 74);
			this.Listbox_31.TabIndex = 138;
			// 
			// Listbox_41
			// 
			this.Listbox_41.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_41.ItemHeight = 12;
			this.Listbox_41.Location = new System.Drawing.Point( 116, 160);
			this.Listbox_41.Name = "Listbox_41";
			this.Listbox_41.Size = new System.Drawing.Size(184, 74);
			this.Listbox_41.TabIndex = 139;
			// 
			// Toolbar
			// 
			this.Toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Toolbar.AutoSize = false;
			this.Toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.toolBarButton3,
																					   this.toolBarButton1,
																					   this.toolBarButton2,
																					   this.toolBarButton4});
			this.Toolbar.ButtonSize = new System.Drawing.Size(78, 24);
			this.Toolbar.DropDownArrows = true;
			this.Toolbar.ImageList = this.imageList2;
			this.Toolbar.Location = new System.Drawing.Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.ShowToolTips = true;
			this.Toolbar.Size = new System.Drawing.Size(868, 32);
			this.Toolbar.TabIndex = 140;
			this.Toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "인쇄";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.ToolTipText = "검색";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Button_quick);
			this.panel1.Controls.Add(this.Panel_atype);
			this.panel1.Controls.Add(this.Button_1_search);
			this.panel1.Controls.Add(this.Panel_21);
			this.panel1.Controls.Add(this.Panel_41);
			this.panel1.Controls.Add(this.Panel_31);
			this.panel1.Controls.Add(this.Panel_42);
			this.panel1.Controls.Add(this.Panel_22);
			this.panel1.Controls.Add(this.Panel_32);
			this.panel1.Controls.Add(this.Panel_11);
			this.panel1.Controls.Add(this.Panel_12);
			this.panel1.Controls.Add(this.Panel_01);
			this.panel1.Controls.Add(this.Panel_03);
			this.panel1.Controls.Add(this.Panel_02);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(868, 142);
			this.panel1.TabIndex = 141;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.Gbox2_Paint);
			// 
			// Button_quick
			// 
			this.Button_quick.Location = new System.Drawing.Point(504, 12);
			this.Button_quick.Name = "Button_quick";
			this.Button_quick.Size = new System.Drawing.Size(124, 23);
			this.Button_quick.TabIndex = 43;
			this.Button_quick.Text = "최근한달검색(F2)";
			this.Button_quick.Click += new System.EventHandler(this.Button_quick_Click);
			// 
			// Panel_atype
			// 
			this.Panel_atype.Controls.Add(this.checkBox4);
			this.Panel_atype.Controls.Add(this.checkBox8);
			this.Panel_atype.Controls.Add(this.checkBox7);
			this.Panel_atype.Controls.Add(this.checkBox6);
			this.Panel_atype.Controls.Add(this.checkBox5);
			this.Panel_atype.Controls.Add(this.checkBox3);
			this.Panel_atype.Controls.Add(this.checkBox2);
			this.Panel_atype.Controls.Add(this.checkBox1);
			this.Panel_atype.Location = new System.Drawing.Point(640, 40);
			this.Panel_atype.Name = "Panel_atype";
			this.Panel_atype.Size = new System.Drawing.Size(220, 60);
			this.Panel_atype.TabIndex = 42;
			this.Panel_atype.Visible = false;
			// 
			// checkBox4
			// 
			this.checkBox4.Location = new System.Drawing.Point( 172, 4);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(76, 24);
			this.checkBox4.TabIndex = 3;
			this.checkBox4.Text = "기증";
			this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox8
			// 
			this.checkBox8.Location = new System.Drawing.Point( 172, 32);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(76, 24);
			this.checkBox8.TabIndex = 7;
			this.checkBox8.Text = "조립";
			this.checkBox8.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox7
			// 
			this.checkBox7.Location = new System.Drawing.Point( 124, 32);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(76, 24);
			this.checkBox7.TabIndex = 6;
			this.checkBox7.Text = "지원";
			this.checkBox7.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox6
			// 
			this.checkBox6.Location = new System.Drawing.Point( 76, 32);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(76, 24);
			this.checkBox6.TabIndex = 5;
			this.checkBox6.Text = "샘플";
			this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox5
			// 
			this.checkBox5.Location = new System.Drawing.Point( 124, 4);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(76, 24);
			this.checkBox5.TabIndex = 4;
			this.checkBox5.Text = "대여";
			this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point( 8, 32);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(76, 24);
			this.checkBox3.TabIndex = 2;
			this.checkBox3.Text = "반품입";
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point( 76, 4);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(76, 24);
			this.checkBox2.TabIndex = 1;
			this.checkBox2.Text = "매출";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point( 8, 4);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(76, 24);
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "모든출고";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// Toolbar1
			// 
			this.Toolbar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Toolbar1.AutoSize = false;
			this.Toolbar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton6});
			this.Toolbar1.ButtonSize = new System.Drawing.Size(86, 24);
			this.Toolbar1.Dock = System.Windows.Forms.DockStyle.None;
			this.Toolbar1.DropDownArrows = true;
			this.Toolbar1.ImageList = this.imageList1;
			this.Toolbar1.Location = new System.Drawing.Point(184, 0);
			this.Toolbar1.Name = "Toolbar1";
			this.Toolbar1.ShowToolTips = true;
			this.Toolbar1.Size = new System.Drawing.Size(108, 32);
			this.Toolbar1.TabIndex = 142;
			this.Toolbar1.Visible = false;
			this.Toolbar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.Toolbar1_ButtonClick);
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 0;
			this.toolBarButton6.ToolTipText = "상세보기";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(86, 24);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// Listbox_42
			// 
			this.Listbox_42.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_42.ItemHeight = 12;
			this.Listbox_42.Location = new System.Drawing.Point( 304, 160);
			this.Listbox_42.Name = "Listbox_42";
			this.Listbox_42.Size = new System.Drawing.Size(196, 74);
			this.Listbox_42.TabIndex = 147;
			// 
			// Listbox_32
			// 
			this.Listbox_32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_32.ItemHeight = 12;
			this.Listbox_32.Location = new System.Drawing.Point( 304, 136);
			this.Listbox_32.Name = "Listbox_32";
			this.Listbox_32.Size = new System.Drawing.Size(196, 74);
			this.Listbox_32.TabIndex = 146;
			// 
			// Listbox_22
			// 
			this.Listbox_22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_22.ItemHeight = 12;
			this.Listbox_22.Location = new System.Drawing.Point( 304, 112);
			this.Listbox_22.Name = "Listbox_22";
			this.Listbox_22.Size = new System.Drawing.Size(196, 74);
			this.Listbox_22.TabIndex = 145;
			// 
			// Listbox_12
			// 
			this.Listbox_12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_12.ItemHeight = 12;
			this.Listbox_12.Location = new System.Drawing.Point( 304, 88);
			this.Listbox_12.Name = "Listbox_12";
			this.Listbox_12.Size = new System.Drawing.Size(196, 74);
			this.Listbox_12.TabIndex = 144;
			// 
			// Listbox_02
			// 
			this.Listbox_02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_02.ItemHeight = 12;
			this.Listbox_02.Location = new System.Drawing.Point( 304, 64);
			this.Listbox_02.Name = "Listbox_02";
			this.Listbox_02.Size = new System.Drawing.Size(196, 74);
			this.Listbox_02.TabIndex = 143;
			// 
			// DIAGRAM
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(868, 670);
			this.Controls.Add(this.Panel_wait);
			this.Controls.Add(this.Listbox_42);
			this.Controls.Add(this.Listbox_41);
			this.Controls.Add(this.Listbox_32);
			this.Controls.Add(this.Listbox_31);
			this.Controls.Add(this.Listbox_22);
			this.Controls.Add(this.Listbox_21);
			this.Controls.Add(this.Listbox_12);
			this.Controls.Add(this.Listbox_11);
			this.Controls.Add(this.Listbox_02);
			this.Controls.Add(this.Listbox_01);
			this.Controls.Add(this.Listview);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Toolbar1);
			this.Controls.Add(this.Toolbar);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "DIAGRAM";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Resize += new System.EventHandler(this.DIAGRAM_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DIAGRAM_Closing);
			this.Load += new System.EventHandler(this.DIAGRAM_Load);
			this.Move += new System.EventHandler(this.DIAGRAM_Move);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DIAGRAM_KeyUp);
			this.Panel_21.ResumeLayout(false);
			this.Panel_22.ResumeLayout(false);
			this.Panel_41.ResumeLayout(false);
			this.Panel_31.ResumeLayout(false);
			this.Panel_42.ResumeLayout(false);
			this.Panel_32.ResumeLayout(false);
			this.Panel_11.ResumeLayout(false);
			this.Panel_12.ResumeLayout(false);
			this.Panel_01.ResumeLayout(false);
			this.Panel_02.ResumeLayout(false);
			this.Panel_03.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.Panel_atype.ResumeLayout(false);
			this.ResumeLayout(false);

		}

	}
}
