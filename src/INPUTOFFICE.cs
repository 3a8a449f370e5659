/*
 * Edits one trading-partner record through a DBCONN. The constructor fills the type, employee and
 * margin-group choices, update_fill loads an existing record by number, and save sends every field
 * to Db_office_input. The num and _num fields separate a new record from an edited one, and clear
 * resets them to -1 and empty so the next save starts a new record. Typing in the code box queries
 * existing codes and suggests the next numbered codes in a drop list. The form_exit flag tracks
 * unsaved typing, and the Closing handler asks before discarding it unless a save path has set the
 * flag back to true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;

namespace selvalin
{
	/// <summary>
	/// 거래처 등록·수정. INPUTBASIC(거래처등록), INPUTTRADE, MULTISEARCH가 new INPUTOFFICE(Dbconn)로 열고,
	/// 수정할 때는 update_fill(번호)로 불러온 뒤 ShowDialog한다. 저장하면 DialogResult가 OK다.
	/// </summary>
	public class INPUTOFFICE : System.Windows.Forms.Form
	{
		DBCONN Dbconn;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox Textbox_o_num;
		private System.Windows.Forms.ListBox Listbox__num;
		private System.Windows.Forms.ComboBox Combobox_otype;
		private System.Windows.Forms.TextBox Textbox_onames;
		private System.Windows.Forms.TextBox Textbox_onamed;
		private System.Windows.Forms.TextBox Textbox_oname;
		private System.Windows.Forms.TextBox Textbox_oserial;
		private System.Windows.Forms.TextBox Textbox_option1;
		private System.Windows.Forms.TextBox Textbox_option2;
		private System.Windows.Forms.ComboBox Combobox_user;
		private System.Windows.Forms.TextBox Textbox_olimit_price;
		private System.Windows.Forms.ComboBox Combobox_group;
		private System.Windows.Forms.CheckBox Checkbox_tema;
		private System.Windows.Forms.TextBox Textbox_ophone;
		private System.Windows.Forms.TextBox Textbox_ocellphone;
		private System.Windows.Forms.TextBox Textbox_ofax;
		private System.Windows.Forms.TextBox Textbox_oemail;
		private System.Windows.Forms.TextBox Textbox_ohomepage;
		private System.Windows.Forms.TextBox Textbox_zipcode;
		private System.Windows.Forms.TextBox Textbox_oaddress1;
		private System.Windows.Forms.TextBox Textbox_oaddress2;
		private System.Windows.Forms.TextBox Textbox_obank;
		private System.Windows.Forms.TextBox Textbox_obanknumber;
		private System.Windows.Forms.TextBox Textbox_obankowner;
		private System.Windows.Forms.TextBox Textbox_obacode;
		private System.Windows.Forms.TextBox Textbox_opass;
		private System.Windows.Forms.TextBox Textbox_memos;
		private System.Windows.Forms.Label Label_option;
		private System.Windows.Forms.Button Button_conadd;
		private System.Windows.Forms.Button Button_input;
		private System.Windows.Forms.Button Button_clear;
		private System.Windows.Forms.Button Button_zip;

		/// <summary>-1은 새 거래처, 그 밖에는 고치는 거래처의 번호</summary>
		int num;
		/// <summary>고치기 전의 거래처 코드</summary>
		string _num;
		/// <summary>
		/// Kept so update_fill can find the combo row index that matches a stored employee or group
		/// number.
		/// </summary>
		DataTable users;
		DataTable groups;
		/// <summary>
		/// true이면 저장하지 않은 입력이 없다. 입력칸에서 Enter가 아닌 키를 누르면 false가 되고, 그때 닫으면 묻는다.
		/// </summary>
		bool form_exit = true;
		private System.ComponentModel.Container components = null;

		public INPUTOFFICE(DBCONN Dbconn)
		{
			InitializeComponent();

			num = -1;
			_num = "";
			try
			{
				style(this);
				this.Dbconn = Dbconn;
				if (Dbconn.Oledb_run())
				{
					Dbconn.Oledb_Open();
				}

				Combobox_otype.Items.AddRange(DBCONN.office_types);
				// Index 1 is the default type; save stores SelectedIndex + 1, so this default is
				// saved as "2".
				Combobox_otype.SelectedIndex = 1;

				// 담당사원: 첫 줄은 빈 사원(번호 0)
				users = Dbconn.Db_load_user();
				Combobox_user.DataSource = users;
				Combobox_user.DisplayMember = "uname";
				Combobox_user.ValueMember = "num";

				// 마진율그룹: 첫 줄은 그룹 없음(번호 0)
				groups = Dbconn.Db_load_group();
				// A blank row with num 0 goes first so index 0 means no group; clear selects it,
				// and save sends its value "0".
				DataRow row = groups.NewRow();
				row["mg_name"] = "";
				row["num"] = 0;
				groups.Rows.InsertAt(row, 0);
				Combobox_group.DataSource = groups;
				Combobox_group.DisplayMember = "mg_name";
				Combobox_group.ValueMember = "num";

				Listbox__num.Hide();
				Textbox_o_num.Focus();
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		private void style(System.Windows.Forms.Control parent)
		{
			try
			{
				foreach (System.Windows.Forms.Control ctrl in parent.Controls)
				{
					System.Windows.Forms.Button bt = ctrl as System.Windows.Forms.Button;
					System.Windows.Forms.GroupBox gr = ctrl as System.Windows.Forms.GroupBox;
					System.Windows.Forms.Label lb = ctrl as System.Windows.Forms.Label;

					if (bt != null)
						bt.FlatStyle = FlatStyle.System;
					else if (lb != null)
						lb.FlatStyle = FlatStyle.System;

					if (gr == null)
						ctrl.ForeColor = System.Drawing.Color.Black;

					style(ctrl);
				}
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		bool Check_int(string str)
		{
			// An empty string returns true because the loop never runs, so callers handle empty
			// input before relying on this check.
			for (int i = 0; i < str.Length; i++)
			{
				if (!Char.IsNumber(str, i))
					return false;
			}
			return true;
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.Textbox_o_num = new System.Windows.Forms.TextBox();
			this.Listbox__num = new System.Windows.Forms.ListBox();
			this.Combobox_otype = new System.Windows.Forms.ComboBox();
			this.Textbox_onames = new System.Windows.Forms.TextBox();
			this.Textbox_onamed = new System.Windows.Forms.TextBox();
			this.Textbox_oname = new System.Windows.Forms.TextBox();
			this.Textbox_oserial = new System.Windows.Forms.TextBox();
			this.Textbox_option1 = new System.Windows.Forms.TextBox();
			this.Textbox_option2 = new System.Windows.Forms.TextBox();
			this.Combobox_user = new System.Windows.Forms.ComboBox();
			this.Textbox_olimit_price = new System.Windows.Forms.TextBox();
			this.Combobox_group = new System.Windows.Forms.ComboBox();
			this.Checkbox_tema = new System.Windows.Forms.CheckBox();
			this.Textbox_ophone = new System.Windows.Forms.TextBox();
			this.Textbox_ocellphone = new System.Windows.Forms.TextBox();
			this.Textbox_ofax = new System.Windows.Forms.TextBox();
			this.Textbox_oemail = new System.Windows.Forms.TextBox();
			this.Textbox_ohomepage = new System.Windows.Forms.TextBox();
			this.Textbox_zipcode = new System.Windows.Forms.TextBox();
			this.Textbox_oaddress1 = new System.Windows.Forms.TextBox();
			this.Textbox_oaddress2 = new System.Windows.Forms.TextBox();
			this.Textbox_obank = new System.Windows.Forms.TextBox();
			this.Textbox_obanknumber = new System.Windows.Forms.TextBox();
			this.Textbox_obankowner = new System.Windows.Forms.TextBox();
			this.Textbox_obacode = new System.Windows.Forms.TextBox();
			this.Textbox_opass = new System.Windows.Forms.TextBox();
			this.Textbox_memos = new System.Windows.Forms.TextBox();
			this.Label_option = new System.Windows.Forms.Label();
			this.Button_conadd = new System.Windows.Forms.Button();
			this.Button_input = new System.Windows.Forms.Button();
			this.Button_clear = new System.Windows.Forms.Button();
			this.Button_zip = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// labels (기본정보)
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.Text = "거래처코드:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.Text = "구분:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.Text = "상호:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.Text = "출력상호:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label5.Location = new System.Drawing.Point(8, 120);
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.Text = "대표자:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label6.Location = new System.Drawing.Point(8, 144);
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.Text = "사업자번호:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label7.Location = new System.Drawing.Point(8, 168);
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.Text = "업태:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label8.Location = new System.Drawing.Point(8, 192);
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.Text = "종목:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label9.Location = new System.Drawing.Point(8, 216);
			this.label9.Size = new System.Drawing.Size(80, 16);
			this.label9.Text = "담당사원:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label10.Location = new System.Drawing.Point(8, 240);
			this.label10.Size = new System.Drawing.Size(80, 16);
			this.label10.Text = "여신한도:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label11.Location = new System.Drawing.Point(8, 264);
			this.label11.Size = new System.Drawing.Size(80, 16);
			this.label11.Text = "마진율그룹:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labels (연락처)
			// 
			this.label12.Location = new System.Drawing.Point(8, 24);
			this.label12.Size = new System.Drawing.Size(80, 16);
			this.label12.Text = "전화번호:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Size = new System.Drawing.Size(80, 16);
			this.label13.Text = "휴대전화:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label14.Location = new System.Drawing.Point(8, 72);
			this.label14.Size = new System.Drawing.Size(80, 16);
			this.label14.Text = "팩스:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label15.Location = new System.Drawing.Point(8, 96);
			this.label15.Size = new System.Drawing.Size(80, 16);
			this.label15.Text = "이메일:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label16.Location = new System.Drawing.Point(8, 120);
			this.label16.Size = new System.Drawing.Size(80, 16);
			this.label16.Text = "홈페이지:";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label17.Location = new System.Drawing.Point(8, 144);
			this.label17.Size = new System.Drawing.Size(80, 16);
			this.label17.Text = "우편번호:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label18.Location = new System.Drawing.Point(8, 168);
			this.label18.Size = new System.Drawing.Size(80, 16);
			this.label18.Text = "주소:";
			this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labels (기타)
			// 
			this.label19.Location = new System.Drawing.Point(8, 24);
			this.label19.Size = new System.Drawing.Size(80, 16);
			this.label19.Text = "거래은행:";
			this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label20.Location = new System.Drawing.Point(8, 48);
			this.label20.Size = new System.Drawing.Size(80, 16);
			this.label20.Text = "계좌번호:";
			this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label21.Location = new System.Drawing.Point(8, 72);
			this.label21.Size = new System.Drawing.Size(80, 16);
			this.label21.Text = "예금주:";
			this.label21.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label22.Location = new System.Drawing.Point(8, 96);
			this.label22.Size = new System.Drawing.Size(80, 16);
			this.label22.Text = "바코드:";
			this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label23.Location = new System.Drawing.Point(8, 120);
			this.label23.Size = new System.Drawing.Size(80, 16);
			this.label23.Text = "비밀번호:";
			this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label24.Location = new System.Drawing.Point(8, 144);
			this.label24.Size = new System.Drawing.Size(80, 16);
			this.label24.Text = "메모:";
			this.label24.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_o_num
			// 
			this.Textbox_o_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_o_num.Location = new System.Drawing.Point(92, 20);
			this.Textbox_o_num.MaxLength = 20;
			this.Textbox_o_num.Name = "Textbox_o_num";
			this.Textbox_o_num.Size = new System.Drawing.Size(184, 21);
			this.Textbox_o_num.TabIndex = 0;
			this.Textbox_o_num.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Textbox_o_num_KeyDown);
			this.Textbox_o_num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			this.Textbox_o_num.TextChanged += new System.EventHandler(this.Textbox_o_num_TextChanged);
			this.Textbox_o_num.Leave += new System.EventHandler(this.Textbox_o_num_Leave);
			// 
			// Listbox__num
			// 
			this.Listbox__num.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox__num.Font = new System.Drawing.Font("굴림", 8.0F);
			this.Listbox__num.ItemHeight = 11;
			this.Listbox__num.Location = new System.Drawing.Point(92, 40);
			this.Listbox__num.Name = "Listbox__num";
			this.Listbox__num.Size = new System.Drawing.Size(184, 13);
			this.Listbox__num.TabIndex = 30;
			this.Listbox__num.Visible = false;
			this.Listbox__num.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Listbox__num_KeyPress);
			this.Listbox__num.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox__num_MouseUp);
			// 
			// Combobox_otype
			// 
			this.Combobox_otype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_otype.Location = new System.Drawing.Point(92, 44);
			this.Combobox_otype.Name = "Combobox_otype";
			this.Combobox_otype.Size = new System.Drawing.Size(120, 20);
			this.Combobox_otype.TabIndex = 1;
			this.Combobox_otype.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_onames
			// 
			this.Textbox_onames.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_onames.Location = new System.Drawing.Point(92, 68);
			this.Textbox_onames.MaxLength = 50;
			this.Textbox_onames.Name = "Textbox_onames";
			this.Textbox_onames.Size = new System.Drawing.Size(184, 21);
			this.Textbox_onames.TabIndex = 2;
			this.Textbox_onames.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_onamed
			// 
			this.Textbox_onamed.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_onamed.Location = new System.Drawing.Point(92, 92);
			this.Textbox_onamed.MaxLength = 50;
			this.Textbox_onamed.Name = "Textbox_onamed";
			this.Textbox_onamed.Size = new System.Drawing.Size(184, 21);
			this.Textbox_onamed.TabIndex = 3;
			this.Textbox_onamed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_oname
			// 
			this.Textbox_oname.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_oname.Location = new System.Drawing.Point(92, 116);
			this.Textbox_oname.MaxLength = 20;
			this.Textbox_oname.Name = "Textbox_oname";
			this.Textbox_oname.Size = new System.Drawing.Size(120, 21);
			this.Textbox_oname.TabIndex = 4;
			this.Textbox_oname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_oserial
			// 
			this.Textbox_oserial.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_oserial.Location = new System.Drawing.Point(92, 140);
			this.Textbox_oserial.MaxLength = 20;
			this.Textbox_oserial.Name = "Textbox_oserial";
			this.Textbox_oserial.Size = new System.Drawing.Size(120, 21);
			this.Textbox_oserial.TabIndex = 5;
			this.Textbox_oserial.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_option1
			// 
			this.Textbox_option1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_option1.Location = new System.Drawing.Point(92, 164);
			this.Textbox_option1.MaxLength = 30;
			this.Textbox_option1.Name = "Textbox_option1";
			this.Textbox_option1.Size = new System.Drawing.Size(184, 21);
			this.Textbox_option1.TabIndex = 6;
			this.Textbox_option1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_option2
			// 
			this.Textbox_option2.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_option2.Location = new System.Drawing.Point(92, 188);
			this.Textbox_option2.MaxLength = 30;
			this.Textbox_option2.Name = "Textbox_option2";
			this.Textbox_option2.Size = new System.Drawing.Size(184, 21);
			this.Textbox_option2.TabIndex = 7;
			this.Textbox_option2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Combobox_user
			// 
			this.Combobox_user.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_user.Location = new System.Drawing.Point(92, 212);
			this.Combobox_user.Name = "Combobox_user";
			this.Combobox_user.Size = new System.Drawing.Size(120, 20);
			this.Combobox_user.TabIndex = 8;
			this.Combobox_user.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_olimit_price
			// 
			this.Textbox_olimit_price.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_olimit_price.Location = new System.Drawing.Point(92, 236);
			this.Textbox_olimit_price.MaxLength = 15;
			this.Textbox_olimit_price.Name = "Textbox_olimit_price";
			this.Textbox_olimit_price.Size = new System.Drawing.Size(120, 21);
			this.Textbox_olimit_price.TabIndex = 9;
			this.Textbox_olimit_price.Text = "0";
			this.Textbox_olimit_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_olimit_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Combobox_group
			// 
			this.Combobox_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_group.Location = new System.Drawing.Point(92, 260);
			this.Combobox_group.Name = "Combobox_group";
			this.Combobox_group.Size = new System.Drawing.Size(120, 20);
			this.Combobox_group.TabIndex = 10;
			this.Combobox_group.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Checkbox_tema
			// 
			this.Checkbox_tema.Location = new System.Drawing.Point(92, 284);
			this.Checkbox_tema.Name = "Checkbox_tema";
			this.Checkbox_tema.Size = new System.Drawing.Size(184, 20);
			this.Checkbox_tema.TabIndex = 11;
			this.Checkbox_tema.Text = "테마분류 마진율 사용";
			this.Checkbox_tema.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_ophone
			// 
			this.Textbox_ophone.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_ophone.Location = new System.Drawing.Point(92, 20);
			this.Textbox_ophone.MaxLength = 20;
			this.Textbox_ophone.Name = "Textbox_ophone";
			this.Textbox_ophone.Size = new System.Drawing.Size(140, 21);
			this.Textbox_ophone.TabIndex = 0;
			this.Textbox_ophone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_ocellphone
			// 
			this.Textbox_ocellphone.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_ocellphone.Location = new System.Drawing.Point(92, 44);
			this.Textbox_ocellphone.MaxLength = 20;
			this.Textbox_ocellphone.Name = "Textbox_ocellphone";
			this.Textbox_ocellphone.Size = new System.Drawing.Size(140, 21);
			this.Textbox_ocellphone.TabIndex = 1;
			this.Textbox_ocellphone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_ofax
			// 
			this.Textbox_ofax.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_ofax.Location = new System.Drawing.Point(92, 68);
			this.Textbox_ofax.MaxLength = 20;
			this.Textbox_ofax.Name = "Textbox_ofax";
			this.Textbox_ofax.Size = new System.Drawing.Size(140, 21);
			this.Textbox_ofax.TabIndex = 2;
			this.Textbox_ofax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_oemail
			// 
			this.Textbox_oemail.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_oemail.Location = new System.Drawing.Point(92, 92);
			this.Textbox_oemail.MaxLength = 50;
			this.Textbox_oemail.Name = "Textbox_oemail";
			this.Textbox_oemail.Size = new System.Drawing.Size(220, 21);
			this.Textbox_oemail.TabIndex = 3;
			this.Textbox_oemail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_ohomepage
			// 
			this.Textbox_ohomepage.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_ohomepage.Location = new System.Drawing.Point(92, 116);
			this.Textbox_ohomepage.MaxLength = 50;
			this.Textbox_ohomepage.Name = "Textbox_ohomepage";
			this.Textbox_ohomepage.Size = new System.Drawing.Size(220, 21);
			this.Textbox_ohomepage.TabIndex = 4;
			this.Textbox_ohomepage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_zipcode
			// 
			this.Textbox_zipcode.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_zipcode.Location = new System.Drawing.Point(92, 140);
			this.Textbox_zipcode.MaxLength = 10;
			this.Textbox_zipcode.Name = "Textbox_zipcode";
			this.Textbox_zipcode.Size = new System.Drawing.Size(80, 21);
			this.Textbox_zipcode.TabIndex = 5;
			this.Textbox_zipcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Button_zip
			// 
			this.Button_zip.Location = new System.Drawing.Point(176, 139);
			this.Button_zip.Name = "Button_zip";
			this.Button_zip.Size = new System.Drawing.Size(70, 22);
			this.Button_zip.TabStop = false;
			this.Button_zip.Text = "우편번호";
			this.Button_zip.Click += new System.EventHandler(this.Button_zip_Click);
			// 
			// Textbox_oaddress1
			// 
			this.Textbox_oaddress1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_oaddress1.Location = new System.Drawing.Point(92, 164);
			this.Textbox_oaddress1.MaxLength = 100;
			this.Textbox_oaddress1.Name = "Textbox_oaddress1";
			this.Textbox_oaddress1.Size = new System.Drawing.Size(220, 21);
			this.Textbox_oaddress1.TabIndex = 6;
			this.Textbox_oaddress1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_oaddress2
			// 
			this.Textbox_oaddress2.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_oaddress2.Location = new System.Drawing.Point(92, 188);
			this.Textbox_oaddress2.MaxLength = 100;
			this.Textbox_oaddress2.Name = "Textbox_oaddress2";
			this.Textbox_oaddress2.Size = new System.Drawing.Size(220, 21);
			this.Textbox_oaddress2.TabIndex = 7;
			this.Textbox_oaddress2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_obank
			// 
			this.Textbox_obank.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_obank.Location = new System.Drawing.Point(92, 20);
			this.Textbox_obank.MaxLength = 20;
			this.Textbox_obank.Name = "Textbox_obank";
			this.Textbox_obank.Size = new System.Drawing.Size(140, 21);
			this.Textbox_obank.TabIndex = 0;
			this.Textbox_obank.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_obanknumber
			// 
			this.Textbox_obanknumber.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_obanknumber.Location = new System.Drawing.Point(92, 44);
			this.Textbox_obanknumber.MaxLength = 30;
			this.Textbox_obanknumber.Name = "Textbox_obanknumber";
			this.Textbox_obanknumber.Size = new System.Drawing.Size(140, 21);
			this.Textbox_obanknumber.TabIndex = 1;
			this.Textbox_obanknumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_obankowner
			// 
			this.Textbox_obankowner.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_obankowner.Location = new System.Drawing.Point(92, 68);
			this.Textbox_obankowner.MaxLength = 20;
			this.Textbox_obankowner.Name = "Textbox_obankowner";
			this.Textbox_obankowner.Size = new System.Drawing.Size(140, 21);
			this.Textbox_obankowner.TabIndex = 2;
			this.Textbox_obankowner.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_obacode
			// 
			this.Textbox_obacode.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_obacode.Location = new System.Drawing.Point(92, 92);
			this.Textbox_obacode.MaxLength = 30;
			this.Textbox_obacode.Name = "Textbox_obacode";
			this.Textbox_obacode.Size = new System.Drawing.Size(140, 21);
			this.Textbox_obacode.TabIndex = 3;
			this.Textbox_obacode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_opass
			// 
			this.Textbox_opass.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.Textbox_opass.Location = new System.Drawing.Point(92, 116);
			this.Textbox_opass.MaxLength = 20;
			this.Textbox_opass.Name = "Textbox_opass";
			this.Textbox_opass.PasswordChar = '*';
			this.Textbox_opass.Size = new System.Drawing.Size(140, 21);
			this.Textbox_opass.TabIndex = 4;
			this.Textbox_opass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
			// 
			// Textbox_memos
			// 
			this.Textbox_memos.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_memos.Location = new System.Drawing.Point(92, 140);
			this.Textbox_memos.MaxLength = 255;
			this.Textbox_memos.Multiline = true;
			this.Textbox_memos.Name = "Textbox_memos";
			this.Textbox_memos.Size = new System.Drawing.Size(220, 40);
			this.Textbox_memos.TabIndex = 5;
			this.Textbox_memos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_memos_KeyPress);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Listbox__num);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.Textbox_o_num);
			this.groupBox1.Controls.Add(this.Combobox_otype);
			this.groupBox1.Controls.Add(this.Textbox_onames);
			this.groupBox1.Controls.Add(this.Textbox_onamed);
			this.groupBox1.Controls.Add(this.Textbox_oname);
			this.groupBox1.Controls.Add(this.Textbox_oserial);
			this.groupBox1.Controls.Add(this.Textbox_option1);
			this.groupBox1.Controls.Add(this.Textbox_option2);
			this.groupBox1.Controls.Add(this.Combobox_user);
			this.groupBox1.Controls.Add(this.Textbox_olimit_price);
			this.groupBox1.Controls.Add(this.Combobox_group);
			this.groupBox1.Controls.Add(this.Checkbox_tema);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 312);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "기본정보";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.label18);
			this.groupBox2.Controls.Add(this.Textbox_ophone);
			this.groupBox2.Controls.Add(this.Textbox_ocellphone);
			this.groupBox2.Controls.Add(this.Textbox_ofax);
			this.groupBox2.Controls.Add(this.Textbox_oemail);
			this.groupBox2.Controls.Add(this.Textbox_ohomepage);
			this.groupBox2.Controls.Add(this.Textbox_zipcode);
			this.groupBox2.Controls.Add(this.Button_zip);
			this.groupBox2.Controls.Add(this.Textbox_oaddress1);
			this.groupBox2.Controls.Add(this.Textbox_oaddress2);
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox2.Location = new System.Drawing.Point(304, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(324, 216);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "연락처";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label19);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Controls.Add(this.label21);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.Textbox_obank);
			this.groupBox3.Controls.Add(this.Textbox_obanknumber);
			this.groupBox3.Controls.Add(this.Textbox_obankowner);
			this.groupBox3.Controls.Add(this.Textbox_obacode);
			this.groupBox3.Controls.Add(this.Textbox_opass);
			this.groupBox3.Controls.Add(this.Textbox_memos);
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox3.Location = new System.Drawing.Point(304, 228);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(324, 188);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "기타";
			// 
			// Label_option
			// 
			this.Label_option.Location = new System.Drawing.Point(8, 328);
			this.Label_option.Name = "Label_option";
			this.Label_option.Size = new System.Drawing.Size(288, 16);
			this.Label_option.Text = "매입·매출 거래처 정보를 등록합니다.";
			// 
			// Button_conadd
			// 
			this.Button_conadd.Location = new System.Drawing.Point(388, 424);
			this.Button_conadd.Name = "Button_conadd";
			this.Button_conadd.TabIndex = 3;
			this.Button_conadd.Text = "저장후추가";
			this.Button_conadd.Click += new System.EventHandler(this.Button_conadd_Click);
			// 
			// Button_input
			// 
			this.Button_input.Location = new System.Drawing.Point(468, 424);
			this.Button_input.Name = "Button_input";
			this.Button_input.TabIndex = 4;
			this.Button_input.Text = "저 장";
			this.Button_input.Click += new System.EventHandler(this.Button_input_Click);
			// 
			// Button_clear
			// 
			this.Button_clear.Location = new System.Drawing.Point(548, 424);
			this.Button_clear.Name = "Button_clear";
			this.Button_clear.TabIndex = 5;
			this.Button_clear.Text = "취 소";
			this.Button_clear.Click += new System.EventHandler(this.Button_clear_Click);
			// 
			// INPUTOFFICE
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(636, 456);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.Label_option);
			this.Controls.Add(this.Button_conadd);
			this.Controls.Add(this.Button_input);
			this.Controls.Add(this.Button_clear);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTOFFICE";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "거래처 등록";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.INPUTOFFICE_Closing);
			this.Load += new System.EventHandler(this.INPUTOFFICE_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.INPUTOFFICE_KeyUp);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region 저장
		/// <summary>
		/// 입력값을 거래처로 저장한다. 코드와 상호는 꼭 있어야 하고 여신한도는 숫자여야 한다.
		/// </summary>
		private bool save()
		{
			// Commas are stripped, so a formatted limit like "1,500,000" is checked and saved as
			// "1500000"; an empty limit becomes "0".
			string limit = Textbox_olimit_price.Text.Replace(",", "").Trim();
			if (limit == "") limit = "0";
			if (Textbox_o_num.Text.Trim() == "" || Textbox_onames.Text.Trim() == "" || !Check_int(limit))
			{
				MessageBox.Show("거래처가 입력되지 않았습니다. 거래처코드, 상호, 여신한도를 다시 한번 확인해 주십시요");
				return false;
			}
			// 출력상호가 비면 상호를 쓴다.
			if (Textbox_onamed.Text.Trim() == "")
			{
				Textbox_onamed.Text = Textbox_onames.Text;
			}
			// Besides the edited code, this passes num (-1 for a new record) and _num (the code as
			// loaded); a combo with no selected value sends "0".
			return Dbconn.Db_office_input(Textbox_o_num.Text,
				(Combobox_otype.SelectedIndex + 1).ToString(),
				Textbox_ophone.Text,
				Textbox_ocellphone.Text,
				Textbox_ofax.Text,
				Textbox_oemail.Text,
				Textbox_ohomepage.Text,
				Textbox_oaddress1.Text,
				Textbox_oaddress2.Text,
				Textbox_oname.Text,
				Textbox_onames.Text,
				Textbox_oserial.Text,
				Combobox_user.SelectedValue == null ? "0" : Combobox_user.SelectedValue.ToString(),
				limit,
				num,
				_num,
				Textbox_option1.Text,
				Textbox_option2.Text,
				Combobox_group.SelectedValue == null ? "0" : Combobox_group.SelectedValue.ToString(),
				Textbox_opass.Text,
				Checkbox_tema.Checked ? "1" : "0",
				Textbox_obank.Text,
				Textbox_obanknumber.Text,
				Textbox_obankowner.Text,
				Textbox_obacode.Text,
				Textbox_memos.Text,
				Textbox_zipcode.Text,
				Textbox_onamed.Text);
		}

		private void Button_input_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (save())
				{
					// form_exit is set before Close so the Closing handler does not ask about
					// unsaved input.
					form_exit = true;
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception exp)
			{
				exception(exp.ToString());
			}
		}

		private void Button_conadd_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (save())
				{
					// 거래처등록 창에서 열었으면 그 목록을 다시 읽고 다음 거래처를 받는다.
					if (this.Owner != null && this.Owner.Name == "INPUTBASIC")
					{
						((INPUTBASIC)this.Owner).Button_search_Click(sender, e);
						// clear resets num to -1, so the next save makes a new record instead of
						// touching the one just saved.
						clear();
						form_exit = true;
					}
					else
					{
						form_exit = true;
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
				}
			}
			catch (Exception exp)
			{
				exception(exp.ToString());
			}
		}

		private void Button_clear_Click(object sender, System.EventArgs e)
		{
			// Closes through the Closing handler, which asks first if there is unsaved typing.
			this.Close();
		}

		/// <summary>
		/// 번호 num1인 거래처를 불러와 고치게 한다.
		/// </summary>
		public void update_fill(int num1)
		{
			try
			{
				// Call this after construction. The fields below take load[0] to load[25] by
				// position, and the employee and group combos are matched against the users and
				// groups tables that the constructor fills.
				string[] load = Dbconn.Db_office_load(num1);
				num = num1;
				_num = load[0];
				Textbox_o_num.Text = load[0];
				Textbox_onames.Text = load[1];
				int otype;
				// Stored types run from 1 to the item count and map to index value - 1, so a
				// stored "3" selects index 2; any other value leaves the current type.
				if (int.TryParse(load[2], out otype) && otype >= 1 && otype <= Combobox_otype.Items.Count)
				{
					Combobox_otype.SelectedIndex = otype - 1;
				}
				select_value(Combobox_user, users, load[3]);
				Textbox_oname.Text = load[4];
				Textbox_ophone.Text = load[5];
				Textbox_oserial.Text = load[6];
				Textbox_ocellphone.Text = load[7];
				Textbox_ofax.Text = load[8];
				Textbox_oemail.Text = load[9];
				Textbox_ohomepage.Text = load[10];
				Textbox_oaddress1.Text = load[11];
				Textbox_oaddress2.Text = load[12];
				Textbox_olimit_price.Text = load[13] == "" ? "0" : load[13];
				Textbox_option1.Text = load[14];
				Textbox_option2.Text = load[15];
				select_value(Combobox_group, groups, load[16]);
				Checkbox_tema.Checked = load[17] == "1";
				Textbox_opass.Text = load[18];
				Textbox_obank.Text = load[19];
				Textbox_obanknumber.Text = load[20];
				Textbox_obankowner.Text = load[21];
				Textbox_obacode.Text = load[22];
				Textbox_memos.Text = load[23];
				Textbox_zipcode.Text = load[24];
				Textbox_onamed.Text = load[25];

				// 코드를 넣으면 TextChanged가 목록을 띄우므로 다시 숨긴다.
				Listbox__num.Visible = false;
				this.Text = "거래처 수정";
				// Text assignments in code raise no KeyPress, so the loaded record starts with
				// nothing unsaved.
				form_exit = true;
			}
			catch (Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>목록 table의 num이 value인 줄을 고른다.</summary>
		void select_value(ComboBox box, DataTable table, string value)
		{
			// Compares the values as strings; when no row matches, the combo keeps its current
			// selection.
			for (int i = 0; i < table.Rows.Count; i++)
			{
				if (table.Rows[i]["num"].ToString() == value)
				{
					box.SelectedIndex = i;
					return;
				}
			}
		}

		void clear()
		{
			num = -1;
			_num = "";
			foreach (Control box in new Control[] { Textbox_o_num, Textbox_onames, Textbox_onamed, Textbox_oname, Textbox_oserial, Textbox_option1, Textbox_option2, Textbox_ophone, Textbox_ocellphone, Textbox_ofax, Textbox_oemail, Textbox_ohomepage, Textbox_zipcode, Textbox_oaddress1, Textbox_oaddress2, Textbox_obank, Textbox_obanknumber, Textbox_obankowner, Textbox_obacode, Textbox_opass, Textbox_memos })
			{
				box.Text = "";
			}
			Textbox_olimit_price.Text = "0";
			// These are the same defaults the constructor sets; index 0 is the blank employee row
			// and the blank group row.
			Combobox_otype.SelectedIndex = 1;
			if (Combobox_user.Items.Count != 0) Combobox_user.SelectedIndex = 0;
			if (Combobox_group.Items.Count != 0) Combobox_group.SelectedIndex = 0;
			Checkbox_tema.Checked = false;
			Listbox__num.Visible = false;
			this.Text = "거래처 등록";
			Textbox_o_num.Focus();
		}
		#endregion

		#region 코드 목록
		/// <summary>
		/// 입력한 코드로 시작하는 코드들을 보고 다음에 쓸 수 있는 코드를 목록에 보인다. 첫 줄은 입력한 코드의 상태다.
		/// </summary>
		private void Textbox_o_num_TextChanged(object sender, System.EventArgs e)
		{
			// The list is rebuilt from scratch on every change and stays hidden while the box is
			// blank.
			Listbox__num.Items.Clear();
			Listbox__num.Hide();
			Listbox__num.Height = 20;
			if (Textbox_o_num.Text.Trim() == "") return;
			try
			{
				// Row 0 is the status line, which the list handlers never copy into the code box.
				Listbox__num.Items.Insert(0, "(입력가능한 코드입니다.)");
				DataTable NumberLoad = Dbconn.Db_load_num(Textbox_o_num.Text.Trim(), "Office", "ocode");
				if (NumberLoad.Rows.Count != 0)
				{
					Listbox__num.Height = 50;
					for (int i = 0; i < NumberLoad.Rows.Count; i++)
					{
						string code = NumberLoad.Rows[i][0].ToString();
						// The match ignores case, so typing "a01" marks an existing "A01" as
						// taken.
						if (Textbox_o_num.Text.ToLower() == code.ToLower())
						{
							Listbox__num.Items[0] = "(존재하는 코드입니다.)";
							continue;
						}
						// For every other code, the part after the typed text is taken, and if it
						// is all digits it is incremented and zero-padded to its old width. Typing
						// "A" with codes "A009" and "AB" lists "A010" and skips "AB"; a code "A9"
						// would give "A10", one digit longer.
						string tail = code.Substring(Textbox_o_num.TextLength);
						if (tail != "" && Check_int(tail))
						{
							string next = (Convert.ToInt64(tail) + 1).ToString();
							Listbox__num.Items.Add(Textbox_o_num.Text + next.PadLeft(tail.Length, '0'));
						}
					}
				}
			}
			catch (Exception exp)
			{
				exception(exp.ToString());
			}
			Listbox__num.Show();
			Listbox__num.BringToFront();
		}

		private void Textbox_o_num_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down)
			{
				// The down arrow moves into the suggestion list; Leave then keeps the list visible
				// because the list has focus.
				Listbox__num.Focus();
			}
		}

		private void Textbox_o_num_Leave(object sender, System.EventArgs e)
		{
			if (!Listbox__num.Focused)
				Listbox__num.Hide();
		}

		private void Listbox__num_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any key in the list takes the selected suggestion. Setting Text raises TextChanged,
			// which shows the list again, so it is hidden afterward.
			if (Listbox__num.SelectedIndex > 0)
			{
				Textbox_o_num.Text = Listbox__num.SelectedItem.ToString();
				Listbox__num.Hide();
				Combobox_otype.Focus();
			}
			else
			{
				Textbox_o_num.Focus();
			}
		}

		private void Listbox__num_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Index 0 is the status line, so clicking it only closes the list.
			if (Listbox__num.SelectedIndex > 0)
			{
				Textbox_o_num.Text = Listbox__num.SelectedItem.ToString();
			}
			Listbox__num.Visible = false;
			Combobox_otype.Focus();
		}
		#endregion

		#region 기타 이벤트
		/// <summary>Enter는 다음 칸으로, 다른 키는 저장하지 않은 입력으로 친다.</summary>
		private void Input_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Enter moves to the next tab stop, entering group boxes and wrapping at the end;
				// any other key marks the form as having unsaved input.
				this.SelectNextControl((Control)sender, true, true, true, true);
			}
			else
			{
				form_exit = false;
			}
		}

		private void Textbox_memos_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The memo box has its own handler so Enter stays inside it, but every key still
			// counts as unsaved input.
			form_exit = false;
		}

		private void INPUTOFFICE_Load(object sender, System.EventArgs e)
		{
			Textbox_o_num.Focus();
		}

		private void INPUTOFFICE_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets these shortcuts work from any control: F1 opens the help file's
			// keyword index, Escape closes, Ctrl+S saves and closes, and Ctrl+N saves and
			// continues.
			if (e.KeyCode == Keys.F1)
			{
				Help.ShowHelp(this, Application.StartupPath + "\\probe.chm", HelpNavigator.KeywordIndex, "거래처등록");
			}
			else if (e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
			if (e.Control)
			{
				if (e.KeyCode == Keys.S)
				{
					Button_input_Click(sender, e);
				}
				else if (e.KeyCode == Keys.N)
				{
					Button_conadd_Click(sender, e);
				}
			}
		}

		private void INPUTOFFICE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt is skipped whenever Dbconn.message is true; any answer other than Yes
			// cancels the close.
			if (!Dbconn.message)
			{
				if (!form_exit)
					if (MessageBox.Show("입력하신 정보는 저장되지 않습니다.\n\n 그래도 닫으시겠습니까?", "정보",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
						e.Cancel = true;
			}
		}

		void exception(string ee)
		{
			try
			{
				// Uses the same log scheme as the memo dialog: load err.log as XML, append a
				// timestamped row to log.list, write it all back, and swallow any failure.
				DataSet set = new DataSet();
				if ((new FileInfo(Application.StartupPath + "\\err.log")).Exists)
					set.ReadXml(Application.StartupPath + "\\err.log");
				if (!set.Tables.Contains("log"))
					set.Tables.Add("log");
				if (!set.Tables["log"].Columns.Contains("list"))
					set.Tables["log"].Columns.Add("list");
				DataRow dr = set.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				set.Tables["log"].Rows.Add(dr);
				set.WriteXml(Application.StartupPath + "\\err.log");
			}
			catch { }
		}
		#endregion

		/// <summary>
		/// 우편번호 찾기(ZIP). 고른 주소 "(우편번호)주소"를 우편번호와 주소 칸에 나누어 넣는다.
		/// </summary>
		private void Button_zip_Click(object sender, System.EventArgs e)
		{
			using (ZIP zip = new ZIP())
			{
				// Nothing changes unless OK was chosen and the address contains ')'.
				if (zip.ShowDialog(this) != DialogResult.OK || zip.strAddr == null || zip.strAddr.IndexOf(')') < 0) return;
				// Splits "(100)Main St" into the zip "100", taken from index 1 up to the ')', and
				// the address "Main St".
				Textbox_zipcode.Text = zip.strAddr.Substring(1, zip.strAddr.IndexOf(')') - 1);
				Textbox_oaddress1.Text = zip.strAddr.Substring(zip.strAddr.IndexOf(')') + 1).Trim();
				Textbox_oaddress2.Focus();
			}
		}
	}
}
