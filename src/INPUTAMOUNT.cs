/*
 * Collects one payment of a single kind (cash, bank account, bill or card) into the 14-slot string
 * array data. The constructor fixes the kind and loads that kind's account, bill or card rows from
 * DBCONN into a DataTable. Each row is added to a combo box in table order, so SelectedIndex
 * doubles as the row index. It then shows only that kind's group box and preselects the incoming
 * or outgoing code. To edit a stored payment, the caller fills data and then calls
 * inputtrade_acount_update. Button_ok_Click validates the fields, builds the result in a copy and
 * writes it back, and handled errors are appended to err.log by exception.
 */
namespace selvalin
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;

	/// <summary>
	/// 결제 한 건(현금, 계좌, 어음, 카드)을 입력받는 창. 결과는 data의 14칸에 전표의 결제표와 같은 순서로 담긴다:
	/// call_type, call_price, call_type2, out_num, out_name, out_number, in_num, in_name, in_number,
	/// call_option(어음 만기일), card_per(카드 수수료율, 어음양도는 넘기는 받을어음의 번호), update, num, charge.
	/// data는 확인을 눌렀을 때만 바뀐다. update와 num 칸은 부른 쪽이 넣은 그대로 돌려준다.
	/// </summary>
	public class INPUTAMOUNT : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created in the constructor as 14 empty strings. Button_ok_Click writes its result back
		/// slot by slot, so a caller that kept a reference to this array sees the new values.
		/// </summary>
		public string[] data;
		/// <summary>true이면 카드를 고를 때 금액을 수수료를 더한 금액으로 채운다.</summary>
		public bool auto_card_amount = false;
		/// <summary>
		/// Read only by INPUTAMOUNT_Load, so it must be set before the dialog is shown.
		/// </summary>
		public string office_name = "";
		public string office_num = "";

		private string kind;
		private string type;
		private string price;
		private DBCONN Dbconn;
		private MAIN Main;
		/// <summary>결제 코드의 십의 자리: 현금 0, 계좌 10, 어음 20, 카드 30. 구분 목록의 n번째가 code_base+n+1이다.</summary>
		private int code_base = 0;
		/// <summary>이미 입력된 결제를 고치는 중(inputtrade_acount_update 뒤)</summary>
		private bool update = false;
		/// <summary>
		/// True while inputtrade_acount_update fills controls, so the bill and card selection
		/// handlers return early instead of overwriting the loaded amount, bill number and rate
		/// with table values.
		/// </summary>
		private bool loading = false;
		/// <summary>
		/// Only the table for the current kind is loaded; the other two stay null. Row i always
		/// corresponds to item i of its combo box.
		/// </summary>
		private DataTable dt_bank;
		private DataTable dt_bill;
		private DataTable dt_card;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox Combobox_type;
		private System.Windows.Forms.TextBox Textbox_price;
		private System.Windows.Forms.GroupBox groupBox_bank;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox Combobox_out;
		private System.Windows.Forms.ComboBox Combobox_in;
		private System.Windows.Forms.TextBox Textbox_charge;
		private System.Windows.Forms.GroupBox groupBox_bill;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox Textbox_bnumber;
		private System.Windows.Forms.DateTimePicker Date_end;
		private System.Windows.Forms.ComboBox Combobox_bill;
		private System.Windows.Forms.Label Label_office;
		private System.Windows.Forms.GroupBox groupBox_card;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox Combobox_card;
		private System.Windows.Forms.TextBox Textbox_card_per;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.Button Button_cancel;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// kind는 "cash", "bank", "bill", "card". type은 부른 전표의 종류("매출", "매입", "수금", "지급", "입출" …)로,
		/// 매입·지급이면 출금 쪽이, 그 밖이면 입금 쪽이 먼저 골라진다. price는 처음 보일 금액이다.
		/// </summary>
		public INPUTAMOUNT(string kind, string type, string price, DBCONN Dbconn, MAIN Main)
		{
			// Must run first: every control used below is created here.
			InitializeComponent();
			try
			{
				style(this);
				this.kind = kind;
				this.type = type;
				this.price = price;
				this.Dbconn = Dbconn;
				this.Main = Main;
				data = new string[14];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = "";
				}

				GroupBox group = null;
				Combobox_type.Items.Clear();
				switch (kind)
				{
					case "cash":
						code_base = 0;
						Combobox_type.Items.AddRange(new object[] {"현금입금", "현금출금"});
						this.Text = "현금 결제";
						break;
					case "bank":
						code_base = 10;
						Combobox_type.Items.AddRange(new object[] {"자사현금을 예입", "현금을 인출", "은행으로 수금", "은행으로 지급", "자사통장간 이체"});
						this.Text = "계좌 결제";
						group = groupBox_bank;
						dt_bank = Dbconn.quick_search_bank("");
						foreach (DataRow row in dt_bank.Rows)
						{
							Combobox_out.Items.Add(row["name"].ToString() + " : " + row["banumber"].ToString());
							Combobox_in.Items.Add(row["name"].ToString() + " : " + row["banumber"].ToString());
						}
						break;
					case "bill":
						code_base = 20;
						Combobox_type.Items.AddRange(new object[] {"어음수취", "어음발행", "어음양도"});
						this.Text = "어음 결제";
						group = groupBox_bill;
						// 양도할 수 있는 받을어음: 아직 양도·결제되지 않은 것
						dt_bill = Dbconn.Db_search_bill("", "양도", "");
						foreach (DataRow row in dt_bill.Rows)
						{
							Combobox_bill.Items.Add(bill_text(row));
						}
						break;
					case "card":
						code_base = 30;
						Combobox_type.Items.AddRange(new object[] {"카드입금", "카드출금"});
						this.Text = "카드 결제";
						group = groupBox_card;
						dt_card = Dbconn.quick_search_card("");
						foreach (DataRow row in dt_card.Rows)
						{
							Combobox_card.Items.Add(row["name"].ToString());
						}
						break;
				}
				// 결제 종류의 칸만 보이고, 단추는 그 아래로 온다.
				int top = 72;
				if (group != null)
				{
					group.Visible = true;
					top = group.Bottom + 8;
				}
				Button_ok.Top = top;
				Button_cancel.Top = top;
				this.ClientSize = new Size(this.ClientSize.Width, top + 32);

				// Runs after Combobox_type is filled, so set_code can find the index for the
				// chosen code.
				if (type.StartsWith("매입") || type.StartsWith("지급"))
				{
					acount_set(2);
				}
				else
				{
					acount_set(1);
				}
				// Commas are stripped and then re-inserted, so "10000" and "10,000" both show as
				// "10,000".
				Textbox_price.Text = com(decom(price));
			}
			catch(Exception ee) { exception(ee.ToString()); }
		}

		/// <summary>1이면 입금 쪽(현금입금, 은행으로 수금, 어음수취, 카드입금), 2이면 출금 쪽을 고른다.</summary>
		public void acount_set(int i)
		{
			try
			{
				// An unknown kind leaves code at 0, which set_code turns into index -1, so nothing
				// is selected.
				int code = 0;
				switch (kind)
				{
					case "cash":
						code = (i == 1) ? 1 : 2;
						break;
					case "bank":
						code = (i == 1) ? 13 : 14;
						break;
					case "bill":
						code = (i == 1) ? 21 : 22;
						break;
					case "card":
						code = (i == 1) ? 31 : 32;
						break;
				}
				set_code(code);
			}
			catch(Exception ee) { exception(ee.ToString()); }
		}

		/// <summary>부른 쪽이 data에 넣어 둔 결제 한 건을 창에 올린다(결제 수정).</summary>
		public void inputtrade_acount_update()
		{
			try
			{
				update = true;
				loading = true;
				// A code outside this kind's range leaves the type selection as the constructor
				// set it.
				set_code((int)Dbconn.ConvertInt64(data[0]));
				Textbox_price.Text = com(decom(data[1]));
				switch (kind)
				{
					case "bank":
						select_row(Combobox_out, dt_bank, data[3]);
						select_row(Combobox_in, dt_bank, data[6]);
						// An empty charge slot is shown as "0".
						Textbox_charge.Text = (data[13] == "") ? "0" : com(decom(data[13]));
						break;
					case "bill":
						Textbox_bnumber.Text = data[3];
						// If the stored due date cannot be parsed, the picker keeps its current
						// value.
						try
						{
							Date_end.Value = Convert.ToDateTime(data[9]);
						}
						catch {}
						// 이 전표가 양도한 어음은 양도할 수 있는 목록에 없으므로 맨 앞에 넣는다.
						if (data[0] == "23" && data[10] != "")
						{
							DataRow row = dt_bill.NewRow();
							row["num"] = data[10];
							row["bnumber"] = data[3];
							row["bprice"] = data[1];
							row["bedate"] = data[9];
							dt_bill.Rows.InsertAt(row, 0);
							Combobox_bill.Items.Insert(0, bill_text(row));
							Combobox_bill.SelectedIndex = 0;
						}
						break;
					case "card":
						select_row(Combobox_card, dt_card, data[3]);
						Textbox_card_per.Text = (data[10] == "") ? "0" : data[10];
						break;
				}
				loading = false;
			}
			catch(Exception ee)
			{
				// Reset here too, or the bill and card handlers would ignore every later
				// selection.
				loading = false;
				exception(ee.ToString());
			}
		}

		public string[] load_data()
		{
			return data;
		}

		private void set_code(int code)
		{
			// Example: bill code 22 gives 22 - 20 - 1 = 1, the second entry "어음발행". An
			// out-of-range result leaves the previous selection.
			int index = code - code_base - 1;
			if (index >= 0 && index < Combobox_type.Items.Count)
			{
				Combobox_type.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Selects the first row whose num matches. If no row matches, the combo box is left
		/// unchanged.
		/// </summary>
		private void select_row(ComboBox combo, DataTable table, string num)
		{
			for (int i = 0; i < table.Rows.Count; i++)
			{
				if (table.Rows[i]["num"].ToString() == num)
				{
					combo.SelectedIndex = i;
					return;
				}
			}
		}

		private string bill_text(DataRow row)
		{
			// Example: bnumber "A1" and bprice "1500000" give "A1 : 1,500,000 (" followed by the
			// bedate text and ")".
			return row["bnumber"].ToString() + " : " + com(decom(row["bprice"].ToString())) + " (" + row["bedate"].ToString() + ")";
		}

		/// <summary>
		/// Recurses into every child, including controls inside the group boxes. Buttons and labels
		/// get the system flat style. Every control except a GroupBox gets black text, so the group
		/// boxes keep their designer caption colour.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control con in parent.Controls)
				{
					Button button = con as Button;
					GroupBox group = con as GroupBox;
					Label label = con as Label;

					if(button != null)
					{
						button.FlatStyle = FlatStyle.System;
					}
					else if(label != null)
					{
						label.FlatStyle = FlatStyle.System;
					}
					if(group == null)
					{
						con.ForeColor = Color.Black;
					}
					style(con);
				}
			}
			catch(Exception ee) { exception(ee.ToString()); }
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

		/// <summary>
		/// All three group boxes share location (8,68) and start hidden; the constructor makes one
		/// visible. It also overrides the button tops and the client height set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Combobox_type = new System.Windows.Forms.ComboBox();
			this.Textbox_price = new System.Windows.Forms.TextBox();
			this.groupBox_bank = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Combobox_out = new System.Windows.Forms.ComboBox();
			this.Combobox_in = new System.Windows.Forms.ComboBox();
			this.Textbox_charge = new System.Windows.Forms.TextBox();
			this.groupBox_bill = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.Textbox_bnumber = new System.Windows.Forms.TextBox();
			this.Date_end = new System.Windows.Forms.DateTimePicker();
			this.Combobox_bill = new System.Windows.Forms.ComboBox();
			this.Label_office = new System.Windows.Forms.Label();
			this.groupBox_card = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.Combobox_card = new System.Windows.Forms.ComboBox();
			this.Textbox_card_per = new System.Windows.Forms.TextBox();
			this.Button_ok = new System.Windows.Forms.Button();
			this.Button_cancel = new System.Windows.Forms.Button();
			this.groupBox_bank.SuspendLayout();
			this.groupBox_bill.SuspendLayout();
			this.groupBox_card.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "결제구분:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_type
			// 
			this.Combobox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_type.Location = new System.Drawing.Point(92, 10);
			this.Combobox_type.Name = "Combobox_type";
			this.Combobox_type.Size = new System.Drawing.Size(160, 20);
			this.Combobox_type.TabIndex = 1;
			this.Combobox_type.SelectedIndexChanged += new System.EventHandler(this.Combobox_type_SelectedIndexChanged);
			this.Combobox_type.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "금액:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_price
			// 
			this.Textbox_price.Location = new System.Drawing.Point(92, 38);
			this.Textbox_price.MaxLength = 15;
			this.Textbox_price.Name = "Textbox_price";
			this.Textbox_price.Size = new System.Drawing.Size(160, 21);
			this.Textbox_price.TabIndex = 3;
			this.Textbox_price.Text = "0";
			this.Textbox_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// groupBox_bank
			// 
			this.groupBox_bank.Controls.Add(this.Textbox_charge);
			this.groupBox_bank.Controls.Add(this.Combobox_in);
			this.groupBox_bank.Controls.Add(this.Combobox_out);
			this.groupBox_bank.Controls.Add(this.label5);
			this.groupBox_bank.Controls.Add(this.label4);
			this.groupBox_bank.Controls.Add(this.label3);
			this.groupBox_bank.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox_bank.Location = new System.Drawing.Point(8, 68);
			this.groupBox_bank.Name = "groupBox_bank";
			this.groupBox_bank.Size = new System.Drawing.Size(256, 100);
			this.groupBox_bank.TabIndex = 4;
			this.groupBox_bank.TabStop = false;
			this.groupBox_bank.Text = "계좌";
			this.groupBox_bank.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "출금계좌:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_out
			// 
			this.Combobox_out.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_out.Location = new System.Drawing.Point(84, 16);
			this.Combobox_out.Name = "Combobox_out";
			this.Combobox_out.Size = new System.Drawing.Size(160, 20);
			this.Combobox_out.TabIndex = 1;
			this.Combobox_out.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(4, 46);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "입금계좌:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_in
			// 
			this.Combobox_in.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_in.Location = new System.Drawing.Point(84, 42);
			this.Combobox_in.Name = "Combobox_in";
			this.Combobox_in.Size = new System.Drawing.Size(160, 20);
			this.Combobox_in.TabIndex = 3;
			this.Combobox_in.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(4, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "수수료:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_charge
			// 
			this.Textbox_charge.Location = new System.Drawing.Point(84, 68);
			this.Textbox_charge.MaxLength = 10;
			this.Textbox_charge.Name = "Textbox_charge";
			this.Textbox_charge.Size = new System.Drawing.Size(160, 21);
			this.Textbox_charge.TabIndex = 5;
			this.Textbox_charge.Text = "0";
			this.Textbox_charge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_charge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// groupBox_bill
			// 
			this.groupBox_bill.Controls.Add(this.Label_office);
			this.groupBox_bill.Controls.Add(this.Combobox_bill);
			this.groupBox_bill.Controls.Add(this.Date_end);
			this.groupBox_bill.Controls.Add(this.Textbox_bnumber);
			this.groupBox_bill.Controls.Add(this.label8);
			this.groupBox_bill.Controls.Add(this.label7);
			this.groupBox_bill.Controls.Add(this.label6);
			this.groupBox_bill.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox_bill.Location = new System.Drawing.Point(8, 68);
			this.groupBox_bill.Name = "groupBox_bill";
			this.groupBox_bill.Size = new System.Drawing.Size(256, 120);
			this.groupBox_bill.TabIndex = 5;
			this.groupBox_bill.TabStop = false;
			this.groupBox_bill.Text = "어음";
			this.groupBox_bill.Visible = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(4, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "어음번호:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_bnumber
			// 
			this.Textbox_bnumber.Location = new System.Drawing.Point(84, 16);
			this.Textbox_bnumber.MaxLength = 50;
			this.Textbox_bnumber.Name = "Textbox_bnumber";
			this.Textbox_bnumber.Size = new System.Drawing.Size(160, 21);
			this.Textbox_bnumber.TabIndex = 1;
			this.Textbox_bnumber.Text = "";
			this.Textbox_bnumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(4, 46);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "만기일:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Date_end
			// 
			this.Date_end.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.Date_end.Location = new System.Drawing.Point(84, 42);
			this.Date_end.Name = "Date_end";
			this.Date_end.Size = new System.Drawing.Size(160, 21);
			this.Date_end.TabIndex = 3;
			this.Date_end.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(4, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 16);
			this.label8.TabIndex = 4;
			this.label8.Text = "양도어음:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_bill
			// 
			this.Combobox_bill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_bill.Location = new System.Drawing.Point(84, 68);
			this.Combobox_bill.Name = "Combobox_bill";
			this.Combobox_bill.Size = new System.Drawing.Size(160, 20);
			this.Combobox_bill.TabIndex = 5;
			this.Combobox_bill.SelectedIndexChanged += new System.EventHandler(this.Combobox_bill_SelectedIndexChanged);
			this.Combobox_bill.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// Label_office
			// 
			this.Label_office.Location = new System.Drawing.Point(8, 98);
			this.Label_office.Name = "Label_office";
			this.Label_office.Size = new System.Drawing.Size(236, 16);
			this.Label_office.TabIndex = 6;
			this.Label_office.Text = "";
			// 
			// groupBox_card
			// 
			this.groupBox_card.Controls.Add(this.Textbox_card_per);
			this.groupBox_card.Controls.Add(this.Combobox_card);
			this.groupBox_card.Controls.Add(this.label10);
			this.groupBox_card.Controls.Add(this.label9);
			this.groupBox_card.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox_card.Location = new System.Drawing.Point(8, 68);
			this.groupBox_card.Name = "groupBox_card";
			this.groupBox_card.Size = new System.Drawing.Size(256, 74);
			this.groupBox_card.TabIndex = 6;
			this.groupBox_card.TabStop = false;
			this.groupBox_card.Text = "카드";
			this.groupBox_card.Visible = false;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(4, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 16);
			this.label9.TabIndex = 0;
			this.label9.Text = "카드:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Combobox_card
			// 
			this.Combobox_card.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combobox_card.Location = new System.Drawing.Point(84, 16);
			this.Combobox_card.Name = "Combobox_card";
			this.Combobox_card.Size = new System.Drawing.Size(160, 20);
			this.Combobox_card.TabIndex = 1;
			this.Combobox_card.SelectedIndexChanged += new System.EventHandler(this.Combobox_card_SelectedIndexChanged);
			this.Combobox_card.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(4, 46);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 16);
			this.label10.TabIndex = 2;
			this.label10.Text = "수수료율(%):";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Textbox_card_per
			// 
			this.Textbox_card_per.Location = new System.Drawing.Point(84, 42);
			this.Textbox_card_per.MaxLength = 6;
			this.Textbox_card_per.Name = "Textbox_card_per";
			this.Textbox_card_per.Size = new System.Drawing.Size(60, 21);
			this.Textbox_card_per.TabIndex = 3;
			this.Textbox_card_per.Text = "0";
			this.Textbox_card_per.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Textbox_card_per.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
			// 
			// Button_ok
			// 
			this.Button_ok.Location = new System.Drawing.Point(108, 196);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.TabIndex = 7;
			this.Button_ok.Text = "확 인";
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			// 
			// Button_cancel
			// 
			this.Button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button_cancel.Location = new System.Drawing.Point(188, 196);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.TabIndex = 8;
			this.Button_cancel.Text = "취 소";
			// 
			// INPUTAMOUNT
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.Button_cancel;
			this.ClientSize = new System.Drawing.Size(272, 228);
			this.Controls.Add(this.Button_cancel);
			this.Controls.Add(this.Button_ok);
			this.Controls.Add(this.groupBox_card);
			this.Controls.Add(this.groupBox_bill);
			this.Controls.Add(this.groupBox_bank);
			this.Controls.Add(this.Textbox_price);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Combobox_type);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTAMOUNT";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "결제";
			this.Load += new System.EventHandler(this.INPUTAMOUNT_Load);
			this.groupBox_bank.ResumeLayout(false);
			this.groupBox_bill.ResumeLayout(false);
			this.groupBox_card.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Focusing the price box with its text selected lets typing replace the shown amount.
		/// </summary>
		private void INPUTAMOUNT_Load(object sender, System.EventArgs e)
		{
			if (office_name != null && office_name != "")
			{
				Label_office.Text = "거래처: " + office_name;
			}
			this.ActiveControl = Textbox_price;
			Textbox_price.SelectAll();
		}

		/// <summary>고른 결제구분에 필요한 칸만 쓸 수 있게 한다.</summary>
		private void Combobox_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Example: bank index 4 gives 10 + 4 + 1 = 15, a transfer between own accounts, so
			// both account boxes are enabled.
			int code = code_base + Combobox_type.SelectedIndex + 1;
			if (kind == "bank")
			{
				// 예입·수금은 입금계좌, 인출·지급은 출금계좌, 이체는 둘 다
				Combobox_out.Enabled = (code == 12 || code == 14 || code == 15);
				Combobox_in.Enabled = (code == 11 || code == 13 || code == 15);
			}
			else if (kind == "bill")
			{
				// 양도는 받아 둔 어음을 고르고, 수취·발행은 어음번호와 만기일을 적는다.
				Combobox_bill.Enabled = (code == 23);
				// Button_ok_Click uses this Enabled state to decide which fields it requires.
				Textbox_bnumber.Enabled = (code != 23);
				Date_end.Enabled = (code != 23);
			}
		}

		private void Combobox_bill_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedIndex is -1 when the selection is cleared.
				if (loading || Combobox_bill.SelectedIndex < 0) return;
				DataRow row = dt_bill.Rows[Combobox_bill.SelectedIndex];
				Textbox_bnumber.Text = row["bnumber"].ToString();
				Textbox_price.Text = com(decom(row["bprice"].ToString()));
				try
				{
					Date_end.Value = Convert.ToDateTime(row["bedate"].ToString());
				}
				catch {}
			}
			catch(Exception ee) { exception(ee.ToString()); }
		}

		private void Combobox_card_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (loading || Combobox_card.SelectedIndex < 0) return;
				// The card's rate is read from the baamount column. An empty value becomes "0".
				string per = dt_card.Rows[Combobox_card.SelectedIndex]["baamount"].ToString();
				Textbox_card_per.Text = (per == "") ? "0" : per;
				if (auto_card_amount && !update)
				{
					// The fee is added to the price passed to the constructor, not to the text
					// box. Switching from one card to another therefore recomputes from the same
					// base instead of stacking fees. The amount is left alone while editing.
					Textbox_price.Text = com(input_card_per(decom(price), Textbox_card_per.Text));
				}
			}
			catch(Exception ee) { exception(ee.ToString()); }
		}

		/// <summary>금액에 수수료를 더한다: 10,000에 2이면 10,200.</summary>
		private string input_card_per(string price, string per)
		{
			float str = 0;
			try
			{
				// If the rate cannot be parsed, the error is logged and str stays 0, so the price
				// comes back unchanged.
				str = Dbconn.ConvertInt64(price) * (Convert.ToSingle(per) / (100f));
			}
			catch(Exception ee) { exception(ee.ToString()); }
			return Dbconn.ConvertInt64(Dbconn.ConvertInt64(price) + str).ToString();
		}

		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Commas are removed before checking. An empty amount or one that fails num_check
				// keeps the dialog open and leaves data untouched.
				string amount = decom(Textbox_price.Text);
				if (amount == "" || !num_check(amount))
				{
					MessageBox.Show("금액을 정확히 입력해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
					Textbox_price.Focus();
					return;
				}
				int code = code_base + Combobox_type.SelectedIndex + 1;
				// Built in a clone so an early return leaves data as it was. Slots 11 and 12 keep
				// the caller's values. Slots 3 to 10 and 13 are cleared so stale fields from an
				// earlier entry do not survive.
				string[] str = (string[])data.Clone();
				str[0] = code.ToString();
				str[1] = Dbconn.ConvertInt64(amount).ToString();
				for (int i = 3; i <= 10; i++)
				{
					str[i] = "";
				}
				str[13] = "";
				switch (kind)
				{
					case "cash":
						str[2] = "현금";
						break;
					case "bank":
						str[2] = "계좌";
						// An account is required only when the type handler enabled its box.
						if (Combobox_out.Enabled)
						{
							if (Combobox_out.SelectedIndex < 0)
							{
								MessageBox.Show("출금계좌를 선택해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
								Combobox_out.Focus();
								return;
							}
							DataRow row = dt_bank.Rows[Combobox_out.SelectedIndex];
							str[3] = row["num"].ToString();
							str[4] = row["name"].ToString();
							str[5] = row["banumber"].ToString();
						}
						if (Combobox_in.Enabled)
						{
							if (Combobox_in.SelectedIndex < 0)
							{
								MessageBox.Show("입금계좌를 선택해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
								Combobox_in.Focus();
								return;
							}
							DataRow row = dt_bank.Rows[Combobox_in.SelectedIndex];
							str[6] = row["num"].ToString();
							str[7] = row["name"].ToString();
							str[8] = row["banumber"].ToString();
						}
						str[13] = Dbconn.ConvertInt64(decom(Textbox_charge.Text)).ToString();
						break;
					case "bill":
						str[2] = "어음";
						// A transfer takes the bill number and due date from the chosen bill and
						// stores that bill's num in slot 10.
						if (code == 23)
						{
							if (Combobox_bill.SelectedIndex < 0)
							{
								MessageBox.Show("양도할 어음을 선택해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
								Combobox_bill.Focus();
								return;
							}
							DataRow row = dt_bill.Rows[Combobox_bill.SelectedIndex];
							str[3] = row["bnumber"].ToString();
							str[9] = row["bedate"].ToString();
							str[10] = row["num"].ToString();
						}
						else
						{
							if (Textbox_bnumber.Text.Trim() == "")
							{
								MessageBox.Show("어음번호를 입력해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
								Textbox_bnumber.Focus();
								return;
							}
							str[3] = Textbox_bnumber.Text.Trim();
							// The "u" format begins with yyyy-MM-dd, so the first ten characters
							// are the date alone.
							str[9] = Date_end.Value.ToString("u").Substring(0, 10);
						}
						break;
					case "card":
						str[2] = "카드";
						if (Combobox_card.SelectedIndex < 0)
						{
							MessageBox.Show("카드를 선택해 주십시요.", "정보", MessageBoxButtons.OK, MessageBoxIcon.Information);
							Combobox_card.Focus();
							return;
						}
						str[3] = dt_card.Rows[Combobox_card.SelectedIndex]["num"].ToString();
						str[4] = dt_card.Rows[Combobox_card.SelectedIndex]["name"].ToString();
						// An empty or non-numeric rate is stored as "0".
						str[10] = (decom(Textbox_card_per.Text) == "" || !num_check(decom(Textbox_card_per.Text))) ? "0" : decom(Textbox_card_per.Text);
						break;
				}
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = str[i];
				}
				// Setting DialogResult closes the modal dialog and reports OK.
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ee) { exception(ee.ToString()); }
		}

		/// <summary>Enter는 다음 칸으로 간다.</summary>
		private void Control_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 13 is Enter. Focus moves forward among tab-stop controls, including nested
			// ones, and wraps around. Marking the key handled stops the box from processing it
			// further.
			if(e.KeyChar == (char)13)
			{
				this.SelectNextControl((Control)sender, true, true, true, true);
				e.Handled = true;
			}
		}

		/// <summary>숫자, 소수점 하나, 맨 앞의 '-'만 허락한다.</summary>
		private bool num_check(string str)
		{
			// An empty string passes this check, so callers test for "" first. Example: "-12.5"
			// passes, while "1.2.3" fails at the second dot.
			int check_point = 0;
			for(int i = 0; i < str.Length; i++)
			{
				if(char.IsNumber(str, i)) continue;
				if(i == 0 && str[i] == '-') continue;
				if(str[i] == '.' && check_point == 0)
				{
					check_point++;
					continue;
				}
				return false;
			}
			return true;
		}

		private string com(string str)
		{
			try
			{
				// Inserts a comma after each digit that is followed by a multiple of three digits
				// up to the end. Example: "1234567" becomes "1,234,567" and "-1234" becomes
				// "-1,234".
				return System.Text.RegularExpressions.Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
			}
			catch(Exception ee) { exception(ee.ToString()); }
			return str;
		}

		private string decom(string str)
		{
			if (str == null) return "";
			return str.Replace(",", "").Trim();
		}

		/// <summary>
		/// The log is kept as an XML DataSet. The whole file is read, a row with the time and
		/// message is added to table log, and the file is rewritten. Failures while logging are
		/// swallowed so this method never throws back into its caller.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet ds = new DataSet();

				if(new System.IO.FileInfo(Application.StartupPath + @"\err.log").Exists)
				{
					ds.ReadXml(Application.StartupPath + @"\err.log");
				}
				if(!ds.Tables.Contains("log"))
				{
					ds.Tables.Add("log");
				}
				if(!ds.Tables["log"].Columns.Contains("list"))
				{
					ds.Tables["log"].Columns.Add("list");
				}
				DataRow dr = ds.Tables["log"].NewRow();
				dr["list"] = DateTime.Now.ToString() +"\n" + ee;
				ds.Tables["log"].Rows.Add(dr);
				ds.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch{}
		}
	}
}
