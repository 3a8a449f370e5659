/*
 * Shows a modal print-settings dialog whose layout and stored fields depend on a form-type string
 * passed to the constructor. The constructor loads probe.xml and config.xml from the application
 * folder into two DataSets and adds any missing columns or default values for that type. It then
 * fills the font and size lists and calls basic_set, which picks the saved selections and hides or
 * moves the group boxes that do not apply. Nothing is written to disk until the confirm button:
 * btn_save_Click copies the control values back into the same DataSets and rewrites probe.xml,
 * plus config.xml for the list types. Errors caught along the way are appended to err.log by
 * exception.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Drawing.Text;


namespace selvalin
{
	public class PRINTSETTING : System.Windows.Forms.Form
	{
		/// <summary>
		/// Settings read from probe.xml. The code uses its "tran" table (fonts and transaction
		/// column widths), its "print" table (margins) and an "order" table that the constructor
		/// creates when absent. Only row 0 of each table is read or written.
		/// </summary>
		private System.Data.DataSet ds_probe;
		/// <summary>
		/// Contents of config.xml. Only the "form" table is used: its rows are matched by their
		/// "name" column against type to read and write the "vertical" orientation index.
		/// </summary>
		private System.Data.DataSet ds_config;

		/// <summary>
		/// num_1 through num_10 edit the ten transaction column widths, mapped in order to p_code,
		/// p_name, p_stan, p_dstan, p_unit, p_count, p_price, p_gong, p_tax and p_memo. Each allows
		/// one decimal place in steps of 0.1.
		/// </summary>
		private System.Windows.Forms.NumericUpDown num_1;


		private System.Windows.Forms.ComboBox Combo_font;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox Combo_fontsize;

		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;

        /// <summary>
        /// Saved font name and size, picked up by the constructor and consumed by basic_set. An
        /// empty string means no saved value, and basic_set then falls back to its default
        /// selection. fontsize is only read for the list types, so it stays empty for the others.
        /// </summary>
        private string font = "";
        private string fontsize = "";
        /// <summary>
        /// The form-type string. The constructor, basic_set and btn_save_Click each compare it
        /// against the same literal sets, so a new type must be added to all three or it falls into
        /// the final list-printing branch of each.
        /// </summary>
        private string type;

		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button btn_save;
		private System.Windows.Forms.Button btn_cancel;


		private System.Windows.Forms.NumericUpDown num_5;

		private System.Windows.Forms.NumericUpDown num_9;
		private System.Windows.Forms.NumericUpDown num_4;
		private System.Windows.Forms.NumericUpDown num_8;
		private System.Windows.Forms.NumericUpDown num_3;
		private System.Windows.Forms.NumericUpDown num_7;
		private System.Windows.Forms.NumericUpDown num_2;
		private System.Windows.Forms.NumericUpDown num_6;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown num_10;
		private System.Windows.Forms.Label label13;
		/// <summary>
		/// Orientation picker. Its two designer items give indices 0 and 1, and that index is what
		/// config.xml stores under "vertical".
		/// </summary>
		private System.Windows.Forms.ComboBox Combo_vertical;


		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.GroupBox GB_alllist;

		/// <summary>
		/// GB_stick holds the top and left margin editors shared by the tax, transaction and
		/// 견적서/발주서 types, each of which stores them under its own column names.
		/// </summary>
		private System.Windows.Forms.GroupBox GB_stick;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.NumericUpDown Textbox_margin_top;
		private System.Windows.Forms.NumericUpDown Textbox_margin_left;
		/// <summary>
		/// Four-sided margins used only by the list types, stored in the "print" columns top, left,
		/// right and buttom.
		/// </summary>
		private System.Windows.Forms.NumericUpDown Textbox_print_top;
		private System.Windows.Forms.NumericUpDown Textbox_print_buttom;
		private System.Windows.Forms.NumericUpDown Textbox_print_left;
		private System.Windows.Forms.NumericUpDown Textbox_print_right;

		/// <summary>
		/// Help lines under the margin editors. basic_set fills them only for certain form types
		/// and leaves them blank otherwise.
		/// </summary>
		private System.Windows.Forms.Label Label_help1;
		private System.Windows.Forms.Label Label_help2;


		/// <summary>
		/// 필요한 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the dialog for one form type. The order matters: the data sets must be loaded
		/// before the type branches read them, and both combo boxes must be filled before basic_set
		/// selects saved values from them.
		/// </summary>
		public PRINTSETTING(string type)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
            this.type = type;
            // style runs after InitializeComponent so the controls it walks already exist.
            style(this);
            ds_probe = new DataSet("printsetting");
            // These reads sit outside the try below, so an exception from either file propagates
            // to whoever creates the dialog.
            ds_probe.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");

            ds_config = new DataSet("config");
            ds_config.ReadXml(Application.StartupPath.ToString() + "\\config.xml");

			try
			{
                // The five 세금계산서 type strings share one branch. The margin maxima replace the
                // designer's limit of 50 for this layout.
                if (type == "세금계산서" || type == "세금계산서2" || type == "세금계산서3" || type == "세금계산서_spd" || type == "세금계산서_money")
                {
                    Textbox_margin_top.Maximum = 20;
                    Textbox_margin_left.Maximum = 45;

                    try
                    {
                        this.Text = "세금계산서 인쇄설정";
                        // If the "taxfont" column is absent the lookup throws, and the catch adds
                        // the column so btn_save_Click can store into it. font then stays empty
                        // and basic_set uses its default.
                        font = ds_probe.Tables["tran"].Rows[0]["taxfont"].ToString();
                    }
                    catch
                    {
                        if (!ds_probe.Tables["tran"].Columns.Contains("taxfont"))
                        {
                            ds_probe.Tables["tran"].Columns.Add("taxfont");
                        }
                    }

                    // Missing margin columns are created with defaults of 10 (top) and 25 (left)
                    // in row 0, so the two reads below find a value on a first run.
                    if (!ds_probe.Tables["print"].Columns.Contains("tax_margin_top"))
                    {
                        ds_probe.Tables["print"].Columns.Add("tax_margin_top");
                        ds_probe.Tables["print"].Rows[0]["tax_margin_top"] = "10";

                    }
                    if (!ds_probe.Tables["print"].Columns.Contains("tax_margin_left"))
                    {
                        ds_probe.Tables["print"].Columns.Add("tax_margin_left");
                        ds_probe.Tables["print"].Rows[0]["tax_margin_left"] = "25";


                    }

                    Textbox_margin_left.Text = ds_probe.Tables["print"].Rows[0]["tax_margin_left"].ToString();
                    Textbox_margin_top.Text = ds_probe.Tables["print"].Rows[0]["tax_margin_top"].ToString();

                }
                else if (type == "거래명세표" || type == "거래명세표2" || type == "거래명세표_spd" || type == "거래명세표_money")
				{
                    // Transaction types: every column this dialog reads or saves is created up
                    // front if absent, because btn_save_Click and basic_set index them directly.
                    Textbox_margin_top.Maximum = 18;
                    Textbox_margin_left.Maximum = 20;
					if(!ds_probe.Tables["tran"].Columns.Contains("tranfont"))
					{
						ds_probe.Tables["tran"].Columns.Add("tranfont");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_code"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_code");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_name"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_name");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_stan"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_stan");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_dstan"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_dstan");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_unit"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_unit");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_unit"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_unit");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_count"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_count");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_price"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_price");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_gong"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_gong");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_tax"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_tax");
					}

					if(!ds_probe.Tables["tran"].Columns.Contains("p_memo"))
					{
						ds_probe.Tables["tran"].Columns.Add("p_memo");
					}

					// margin_top and margin_left are added without a value, so on a first run the
					// margin editors receive an empty string.
					if(!ds_probe.Tables["print"].Columns.Contains("margin_top"))
					{
						ds_probe.Tables["print"].Columns.Add("margin_top");
					}

					if(!ds_probe.Tables["print"].Columns.Contains("margin_left"))
					{
						ds_probe.Tables["print"].Columns.Add("margin_left");
					}


					// Any failure while reading the font or margins is ignored, leaving the
					// designer defaults in the controls.
					try
					{
                        this.Text = "페이지 설정";
						font = ds_probe.Tables["tran"].Rows[0]["tranfont"].ToString();

						Textbox_margin_left.Text = ds_probe.Tables["print"].Rows[0]["margin_left"].ToString();
						Textbox_margin_top.Text = ds_probe.Tables["print"].Rows[0]["margin_top"].ToString();
					}
					catch
					{
					}

				}
				else if(type == "견적서" || type == "발주서")
				{
                    // 견적서 and 발주서 keep their margins in a separate "order" table. When probe.xml
                    // has none, a table with one row defaulting both margins to 10 is created in
                    // memory, and it is saved only if the user confirms.
                    Textbox_margin_top.Maximum = 30;
                    Textbox_margin_left.Maximum = 20;

                    this.Text = type + " 인쇄설정";
					if(!ds_probe.Tables.Contains("order"))
					{
                        ds_probe.Tables.Add("order");
                        ds_probe.Tables["order"].Columns.Add("order_left");
                        ds_probe.Tables["order"].Columns.Add("order_top");

						DataRow row;
                        row = ds_probe.Tables["order"].NewRow();
						row["order_left"] = 10;
						row["order_top"] = 10;

                        ds_probe.Tables["order"].Rows.Add(row);

					}


                    Textbox_margin_left.Text = ds_probe.Tables["order"].Rows[0]["order_left"].ToString();
                    Textbox_margin_top.Text = ds_probe.Tables["order"].Rows[0]["order_top"].ToString();

				}
				else
				{
					// Remaining types are treated as list printouts. A missing alllistfont or
					// alllistfontsize column makes the first reads throw. That skips the margin
					// and orientation loading and sends control to the catch that adds both
					// columns.
					try
					{
                        this.Text = type + " 인쇄설정";
                        font = ds_probe.Tables["tran"].Rows[0]["alllistfont"].ToString();
                        fontsize = ds_probe.Tables["tran"].Rows[0]["alllistfontsize"].ToString();

						Textbox_print_top.Text = ds_probe.Tables["print"].Rows[0]["top"].ToString();
						Textbox_print_left.Text = ds_probe.Tables["print"].Rows[0]["left"].ToString();
						Textbox_print_right.Text = ds_probe.Tables["print"].Rows[0]["right"].ToString();
						Textbox_print_buttom.Text = ds_probe.Tables["print"].Rows[0]["buttom"].ToString();

						// Orientation defaults to index 0 and is overridden by the last config row
						// whose name equals type.
						Combo_vertical.SelectedIndex = 0;

						try
						{
							for(int a=0;a<ds_config.Tables["form"].Rows.Count;a++)
							{
								if(ds_config.Tables["form"].Rows[a]["name"].ToString() == this.type)
								{
									// The stored value is parsed as a double first, so both "1"
									// and "1.0" become index 1. An index beyond the two items
									// makes the setter throw, which the inner catch ignores,
									// keeping index 0.
									Combo_vertical.SelectedIndex = Convert.ToInt32(Convert.ToDouble(ds_config.Tables["form"].Rows[a]["vertical"].ToString()));
								}
							}
						}
						catch
						{
						}
					}
					catch
					{
                        if (!ds_probe.Tables["tran"].Columns.Contains("alllistfont"))
                        {
                            ds_probe.Tables["tran"].Columns.Add("alllistfont");
                        }
                        if (!ds_probe.Tables["tran"].Columns.Contains("alllistfontsize"))
                        {
                            ds_probe.Tables["tran"].Columns.Add("alllistfontsize");
                        }
					}
				}
			}
			catch
			{
                // Reached when any step of the type branch throws outside its own inner handlers.
                // For transaction types it writes default widths into row 0, which basic_set then
                // loads into num_1 to num_10 because they are no longer empty; for example, num_6
                // becomes 9.5 from p_count.
                if (type == "거래명세표" || type == "거래명세표2" || type == "거래명세표_spd" || type == "거래명세표_money")
                {
                    ds_probe.Tables["tran"].Rows[0]["p_code"] = "1.2";
                    ds_probe.Tables["tran"].Rows[0]["p_name"] = "4.2";
                    ds_probe.Tables["tran"].Rows[0]["p_stan"] = "9.0";
                    ds_probe.Tables["tran"].Rows[0]["p_dstan"] = "50.0";
                    ds_probe.Tables["tran"].Rows[0]["p_unit"] = "11.0";
                    ds_probe.Tables["tran"].Rows[0]["p_count"] = "9.5";
                    ds_probe.Tables["tran"].Rows[0]["p_price"] = "12.0";
                    ds_probe.Tables["tran"].Rows[0]["p_gong"] = "15.5";
                    ds_probe.Tables["tran"].Rows[0]["p_tax"] = "18.5";
                    ds_probe.Tables["tran"].Rows[0]["p_memo"] = "50.0";
                }
			}

			// Lists every installed font family by name; basic_set matches the saved font against
			// these exact strings.
			InstalledFontCollection installedFontCollection = new InstalledFontCollection();
			FontFamily[] fontFamily = installedFontCollection.Families;
			for (int j = 0; j < fontFamily.Length; j++)
			{
				Combo_font.Items.Add(fontFamily[j].Name);
			}

			// Fixed size list. Sizes are stored and matched as these strings, so a saved size not
			// in this list leaves no size selected.
			Combo_fontsize.Items.Add("6");
			Combo_fontsize.Items.Add("7");
			Combo_fontsize.Items.Add("8");
			Combo_fontsize.Items.Add("9");
			Combo_fontsize.Items.Add("10");
			Combo_fontsize.Items.Add("11");
			Combo_fontsize.Items.Add("12");
			Combo_fontsize.Items.Add("14");
			Combo_fontsize.Items.Add("16");
			Combo_fontsize.Items.Add("18");
			Combo_fontsize.Items.Add("20");
			Combo_fontsize.Items.Add("22");
			Combo_fontsize.Items.Add("24");
			Combo_fontsize.Items.Add("26");
			Combo_fontsize.Items.Add("28");
			Combo_fontsize.Items.Add("36");
			Combo_fontsize.Items.Add("48");
			Combo_fontsize.Items.Add("72");

			// Must run last, after both lists are filled and the data sets are patched.
			basic_set();

		}



		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer-tracked components only on explicit disposal, then lets the base
			// form dispose its controls.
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
			this.Combo_font = new System.Windows.Forms.ComboBox();
			this.num_1 = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Combo_vertical = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.Combo_fontsize = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.num_10 = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.num_5 = new System.Windows.Forms.NumericUpDown();
			this.num_9 = new System.Windows.Forms.NumericUpDown();
			this.num_4 = new System.Windows.Forms.NumericUpDown();
			this.num_8 = new System.Windows.Forms.NumericUpDown();
			this.num_3 = new System.Windows.Forms.NumericUpDown();
			this.num_7 = new System.Windows.Forms.NumericUpDown();
			this.num_2 = new System.Windows.Forms.NumericUpDown();
			this.num_6 = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btn_save = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.GB_alllist = new System.Windows.Forms.GroupBox();
			this.Textbox_print_right = new System.Windows.Forms.NumericUpDown();
			this.Textbox_print_left = new System.Windows.Forms.NumericUpDown();
			this.Textbox_print_buttom = new System.Windows.Forms.NumericUpDown();
			this.Textbox_print_top = new System.Windows.Forms.NumericUpDown();
			this.label21 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.GB_stick = new System.Windows.Forms.GroupBox();
			this.Label_help2 = new System.Windows.Forms.Label();
			this.Label_help1 = new System.Windows.Forms.Label();
			this.Textbox_margin_left = new System.Windows.Forms.NumericUpDown();
			this.Textbox_margin_top = new System.Windows.Forms.NumericUpDown();
			this.label43 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.num_1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.num_10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_6)).BeginInit();
			this.GB_alllist.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_right)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_left)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_buttom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_top)).BeginInit();
			this.GB_stick.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_margin_left)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_margin_top)).BeginInit();
			this.SuspendLayout();
			// 
			// Combo_font
			// 
			this.Combo_font.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_font.Location = new System.Drawing.Point(72, 20);
			this.Combo_font.Name = "Combo_font";
			this.Combo_font.Size = new System.Drawing.Size(124, 20);
			this.Combo_font.TabIndex = 1;
			// 
			// num_1
			// 
			this.num_1.DecimalPlaces = 1;
			this.num_1.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_1.Location = new System.Drawing.Point(96, 24);
			this.num_1.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_1.Name = "num_1";
			this.num_1.Size = new System.Drawing.Size(80, 21);
			this.num_1.TabIndex = 11;
			this.num_1.Value = new decimal(new int[] {
														 12,
														 0,
														 0,
														 65536});
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Combo_vertical);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.Combo_fontsize);
			this.groupBox1.Controls.Add(this.Combo_font);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 56);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "사용할 글꼴";
			// 
			// Combo_vertical
			// 
			this.Combo_vertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_vertical.Items.AddRange(new object[] {
																"세로방향",
																"가로방향"});
			this.Combo_vertical.Location = new System.Drawing.Point(72, 48);
			this.Combo_vertical.Name = "Combo_vertical";
			this.Combo_vertical.Size = new System.Drawing.Size(80, 20);
			this.Combo_vertical.TabIndex = 17;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 52);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(60, 16);
			this.label13.TabIndex = 16;
			this.label13.Text = "출력방향:";
			// 
			// Combo_fontsize
			// 
			this.Combo_fontsize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_fontsize.Location = new System.Drawing.Point(260, 20);
			this.Combo_fontsize.Name = "Combo_fontsize";
			this.Combo_fontsize.Size = new System.Drawing.Size(80, 20);
			this.Combo_fontsize.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 16);
			this.label1.TabIndex = 13;
			this.label1.Text = "글꼴:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 14;
			this.label2.Text = "크기:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.num_10);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.num_5);
			this.groupBox2.Controls.Add(this.num_9);
			this.groupBox2.Controls.Add(this.num_4);
			this.groupBox2.Controls.Add(this.num_8);
			this.groupBox2.Controls.Add(this.num_3);
			this.groupBox2.Controls.Add(this.num_7);
			this.groupBox2.Controls.Add(this.num_2);
			this.groupBox2.Controls.Add(this.num_6);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.num_1);
			this.groupBox2.Location = new System.Drawing.Point(8, 184);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(368, 152);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "거래명세표 모양";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(204, 124);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 16);
			this.label12.TabIndex = 32;
			this.label12.Text = "메모(cm):";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// num_10
			// 
			this.num_10.DecimalPlaces = 1;
			this.num_10.Increment = new decimal(new int[] {
															  1,
															  0,
															  0,
															  65536});
			this.num_10.Location = new System.Drawing.Point(272, 120);
			this.num_10.Maximum = new decimal(new int[] {
															21400000,
															0,
															0,
															0});
			this.num_10.Name = "num_10";
			this.num_10.Size = new System.Drawing.Size(80, 21);
			this.num_10.TabIndex = 31;
			this.num_10.Value = new decimal(new int[] {
														  110,
														  0,
														  0,
														  65536});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(204, 100);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 16);
			this.label11.TabIndex = 30;
			this.label11.Text = "세액(cm):";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(180, 76);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(88, 16);
			this.label10.TabIndex = 29;
			this.label10.Text = "공급가액(cm):";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(28, 124);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 16);
			this.label9.TabIndex = 28;
			this.label9.Text = "단위(cm):";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(4, 100);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 16);
			this.label8.TabIndex = 27;
			this.label8.Text = "상세규격(cm):";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(28, 76);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 16);
			this.label7.TabIndex = 26;
			this.label7.Text = "규격(cm):";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// num_5
			// 
			this.num_5.DecimalPlaces = 1;
			this.num_5.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_5.Location = new System.Drawing.Point(96, 120);
			this.num_5.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_5.Name = "num_5";
			this.num_5.Size = new System.Drawing.Size(80, 21);
			this.num_5.TabIndex = 15;
			this.num_5.Value = new decimal(new int[] {
														 110,
														 0,
														 0,
														 65536});
			// 
			// num_9
			// 
			this.num_9.DecimalPlaces = 1;
			this.num_9.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_9.Location = new System.Drawing.Point(272, 96);
			this.num_9.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_9.Name = "num_9";
			this.num_9.Size = new System.Drawing.Size(80, 21);
			this.num_9.TabIndex = 19;
			this.num_9.Value = new decimal(new int[] {
														 185,
														 0,
														 0,
														 65536});
			// 
			// num_4
			// 
			this.num_4.DecimalPlaces = 1;
			this.num_4.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_4.Location = new System.Drawing.Point(96, 96);
			this.num_4.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_4.Name = "num_4";
			this.num_4.Size = new System.Drawing.Size(80, 21);
			this.num_4.TabIndex = 14;
			this.num_4.Value = new decimal(new int[] {
														 500,
														 0,
														 0,
														 65536});
			// 
			// num_8
			// 
			this.num_8.DecimalPlaces = 1;
			this.num_8.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_8.Location = new System.Drawing.Point(272, 72);
			this.num_8.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_8.Name = "num_8";
			this.num_8.Size = new System.Drawing.Size(80, 21);
			this.num_8.TabIndex = 18;
			this.num_8.Value = new decimal(new int[] {
														 155,
														 0,
														 0,
														 65536});
			// 
			// num_3
			// 
			this.num_3.DecimalPlaces = 1;
			this.num_3.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_3.Location = new System.Drawing.Point(96, 72);
			this.num_3.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_3.Name = "num_3";
			this.num_3.Size = new System.Drawing.Size(80, 21);
			this.num_3.TabIndex = 13;
			this.num_3.Value = new decimal(new int[] {
														 90,
														 0,
														 0,
														 65536});
			// 
			// num_7
			// 
			this.num_7.DecimalPlaces = 1;
			this.num_7.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_7.Location = new System.Drawing.Point(272, 48);
			this.num_7.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_7.Name = "num_7";
			this.num_7.Size = new System.Drawing.Size(80, 21);
			this.num_7.TabIndex = 17;
			this.num_7.Value = new decimal(new int[] {
														 120,
														 0,
														 0,
														 65536});
			// 
			// num_2
			// 
			this.num_2.DecimalPlaces = 1;
			this.num_2.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_2.Location = new System.Drawing.Point(96, 48);
			this.num_2.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_2.Name = "num_2";
			this.num_2.Size = new System.Drawing.Size(80, 21);
			this.num_2.TabIndex = 12;
			this.num_2.Value = new decimal(new int[] {
														 42,
														 0,
														 0,
														 65536});
			// 
			// num_6
			// 
			this.num_6.DecimalPlaces = 1;
			this.num_6.Increment = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.num_6.Location = new System.Drawing.Point(272, 24);
			this.num_6.Maximum = new decimal(new int[] {
														   21400000,
														   0,
														   0,
														   0});
			this.num_6.Name = "num_6";
			this.num_6.Size = new System.Drawing.Size(80, 21);
			this.num_6.TabIndex = 16;
			this.num_6.Value = new decimal(new int[] {
														 95,
														 0,
														 0,
														 65536});
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(204, 52);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 16);
			this.label6.TabIndex = 17;
			this.label6.Text = "단가(cm):";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 52);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 16;
			this.label5.Text = "상품명(cm):";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(204, 28);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 16);
			this.label4.TabIndex = 15;
			this.label4.Text = "수량(cm):";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(28, 28);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 14;
			this.label3.Text = "코드(cm):";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btn_save
			// 
			this.btn_save.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btn_save.Location = new System.Drawing.Point(200, 346);
			this.btn_save.Name = "btn_save";
			this.btn_save.TabIndex = 14;
			this.btn_save.Text = "확인";
			this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btn_cancel.Location = new System.Drawing.Point(280, 346);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.TabIndex = 15;
			this.btn_cancel.Text = "취소";
			this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
			// 
			// GB_alllist
			// 
			this.GB_alllist.Controls.Add(this.Textbox_print_right);
			this.GB_alllist.Controls.Add(this.Textbox_print_left);
			this.GB_alllist.Controls.Add(this.Textbox_print_buttom);
			this.GB_alllist.Controls.Add(this.Textbox_print_top);
			this.GB_alllist.Controls.Add(this.label21);
			this.GB_alllist.Controls.Add(this.label20);
			this.GB_alllist.Controls.Add(this.label19);
			this.GB_alllist.Controls.Add(this.label18);
			this.GB_alllist.Controls.Add(this.label14);
			this.GB_alllist.Controls.Add(this.label15);
			this.GB_alllist.Controls.Add(this.label16);
			this.GB_alllist.Controls.Add(this.label17);
			this.GB_alllist.Location = new System.Drawing.Point(8, 96);
			this.GB_alllist.Name = "GB_alllist";
			this.GB_alllist.Size = new System.Drawing.Size(368, 88);
			this.GB_alllist.TabIndex = 16;
			this.GB_alllist.TabStop = false;
			this.GB_alllist.Text = "여백설정";
			// 
			// Textbox_print_right
			// 
			this.Textbox_print_right.Location = new System.Drawing.Point(272, 52);
			this.Textbox_print_right.Maximum = new decimal(new int[] {
																		 50,
																		 0,
																		 0,
																		 0});
			this.Textbox_print_right.Name = "Textbox_print_right";
			this.Textbox_print_right.Size = new System.Drawing.Size(60, 21);
			this.Textbox_print_right.TabIndex = 32;
			this.Textbox_print_right.Value = new decimal(new int[] {
																	   12,
																	   0,
																	   0,
																	   65536});
			// 
			// Textbox_print_left
			// 
			this.Textbox_print_left.Location = new System.Drawing.Point(272, 28);
			this.Textbox_print_left.Maximum = new decimal(new int[] {
																		50,
																		0,
																		0,
																		0});
			this.Textbox_print_left.Name = "Textbox_print_left";
			this.Textbox_print_left.Size = new System.Drawing.Size(60, 21);
			this.Textbox_print_left.TabIndex = 31;
			this.Textbox_print_left.Value = new decimal(new int[] {
																	  12,
																	  0,
																	  0,
																	  65536});
			// 
			// Textbox_print_buttom
			// 
			this.Textbox_print_buttom.Location = new System.Drawing.Point(72, 52);
			this.Textbox_print_buttom.Maximum = new decimal(new int[] {
																		  50,
																		  0,
																		  0,
																		  0});
			this.Textbox_print_buttom.Name = "Textbox_print_buttom";
			this.Textbox_print_buttom.Size = new System.Drawing.Size(60, 21);
			this.Textbox_print_buttom.TabIndex = 30;
			this.Textbox_print_buttom.Value = new decimal(new int[] {
																		12,
																		0,
																		0,
																		65536});
			// 
			// Textbox_print_top
			// 
			this.Textbox_print_top.Location = new System.Drawing.Point(72, 28);
			this.Textbox_print_top.Maximum = new decimal(new int[] {
																	   50,
																	   0,
																	   0,
																	   0});
			this.Textbox_print_top.Name = "Textbox_print_top";
			this.Textbox_print_top.Size = new System.Drawing.Size(60, 21);
			this.Textbox_print_top.TabIndex = 29;
			this.Textbox_print_top.Value = new decimal(new int[] {
																	 12,
																	 0,
																	 0,
																	 65536});
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(332, 56);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(28, 16);
			this.label21.TabIndex = 28;
			this.label21.Text = "mm";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(332, 32);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(28, 16);
			this.label20.TabIndex = 27;
			this.label20.Text = "mm";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(132, 56);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(32, 16);
			this.label19.TabIndex = 26;
			this.label19.Text = "mm";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(132, 32);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(32, 16);
			this.label18.TabIndex = 25;
			this.label18.Text = "mm";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(12, 56);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 16);
			this.label14.TabIndex = 21;
			this.label14.Text = "아래쪽:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(216, 32);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(40, 16);
			this.label15.TabIndex = 23;
			this.label15.Text = "왼쪽:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(208, 56);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(48, 16);
			this.label16.TabIndex = 24;
			this.label16.Text = "오른쪽:";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(20, 32);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(40, 16);
			this.label17.TabIndex = 19;
			this.label17.Text = "위쪽:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GB_stick
			// 
			this.GB_stick.Controls.Add(this.Label_help2);
			this.GB_stick.Controls.Add(this.Label_help1);
			this.GB_stick.Controls.Add(this.Textbox_margin_left);
			this.GB_stick.Controls.Add(this.Textbox_margin_top);
			this.GB_stick.Controls.Add(this.label43);
			this.GB_stick.Controls.Add(this.label45);
			this.GB_stick.Controls.Add(this.label47);
			this.GB_stick.Controls.Add(this.label49);
			this.GB_stick.Location = new System.Drawing.Point(8, 72);
			this.GB_stick.Name = "GB_stick";
			this.GB_stick.Size = new System.Drawing.Size(368, 96);
			this.GB_stick.TabIndex = 17;
			this.GB_stick.TabStop = false;
			this.GB_stick.Text = "여백설정";
			// 
			// Label_help2
			// 
			this.Label_help2.ForeColor = System.Drawing.Color.Blue;
			this.Label_help2.Location = new System.Drawing.Point(56, 72);
			this.Label_help2.Name = "Label_help2";
			this.Label_help2.Size = new System.Drawing.Size(296, 16);
			this.Label_help2.TabIndex = 25;
			// 
			// Label_help1
			// 
			this.Label_help1.ForeColor = System.Drawing.Color.Blue;
			this.Label_help1.Location = new System.Drawing.Point(56, 56);
			this.Label_help1.Name = "Label_help1";
			this.Label_help1.Size = new System.Drawing.Size(296, 16);
			this.Label_help1.TabIndex = 24;
			// 
			// Textbox_margin_left
			// 
			this.Textbox_margin_left.Location = new System.Drawing.Point(260, 28);
			this.Textbox_margin_left.Maximum = new decimal(new int[] {
																		 50,
																		 0,
																		 0,
																		 0});
			this.Textbox_margin_left.Name = "Textbox_margin_left";
			this.Textbox_margin_left.Size = new System.Drawing.Size(64, 21);
			this.Textbox_margin_left.TabIndex = 23;
			this.Textbox_margin_left.Value = new decimal(new int[] {
																	   12,
																	   0,
																	   0,
																	   65536});
			// 
			// Textbox_margin_top
			// 
			this.Textbox_margin_top.Location = new System.Drawing.Point(72, 28);
			this.Textbox_margin_top.Maximum = new decimal(new int[] {
																		50,
																		0,
																		0,
																		0});
			this.Textbox_margin_top.Name = "Textbox_margin_top";
			this.Textbox_margin_top.Size = new System.Drawing.Size(64, 21);
			this.Textbox_margin_top.TabIndex = 22;
			this.Textbox_margin_top.Value = new decimal(new int[] {
																	  12,
																	  0,
																	  0,
																	  65536});
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(328, 36);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(28, 16);
			this.label43.TabIndex = 21;
			this.label43.Text = "mm";
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(136, 36);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(32, 16);
			this.label45.TabIndex = 20;
			this.label45.Text = "mm";
			// 
			// label47
			// 
			this.label47.Location = new System.Drawing.Point(208, 32);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(40, 16);
			this.label47.TabIndex = 19;
			this.label47.Text = "왼쪽:";
			this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(24, 32);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(40, 16);
			this.label49.TabIndex = 18;
			this.label49.Text = "위쪽:";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRINTSETTING
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(384, 376);
			this.Controls.Add(this.GB_alllist);
			this.Controls.Add(this.GB_stick);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_save);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PRINTSETTING";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "PRINTSETTING";
			((System.ComponentModel.ISupportInitialize)(this.num_1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.num_10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_6)).EndInit();
			this.GB_alllist.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_right)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_left)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_buttom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_print_top)).EndInit();
			this.GB_stick.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Textbox_margin_left)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Textbox_margin_top)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Walks the control tree depth-first and gives every button, group box and label the Popup
		/// flat style. It recurses into each control whether or not it matched, so labels nested
		/// inside the group boxes are reached too. Any exception is logged and ends the walk.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach (Control control in parent.Controls)
				{
					Button button = control as Button;
					GroupBox groupbox = control as GroupBox;
					Label label = control as Label;

					if (button != null)
					{
						button.FlatStyle = FlatStyle.Popup;
					}
					else if (groupbox != null)
					{
						groupbox.FlatStyle = FlatStyle.Popup;
					}
					else if (label != null)
					{
						label.FlatStyle = FlatStyle.Popup;
					}
					style(control);
				}
			}
			catch(Exception ex)
			{
                exception(ex.ToString());
			}
		}

		/// <summary>
		/// Turns the values gathered by the constructor into selections and shapes the dialog for
		/// the type. It hides the group boxes that do not apply, shrinks the form and moves the
		/// buttons up to close the gap. Any exception is logged and stops the remaining steps.
		/// </summary>
		private void basic_set()
		{
            try
            {
                if (font == "")
                {
                    // With no saved font, "바탕" is requested. If no installed family has exactly
                    // that name, the selection stays empty, which btn_save_Click tolerates by
                    // keeping the stored font.
                    Combo_font.SelectedItem = "바탕";
                }
                else
                {
                    // Exact string comparison. The loop continues after a match, so the last equal
                    // item would win.
                    for (int i = 0; i < Combo_font.Items.Count; ++i)
                    {
                        if (Combo_font.Items[i].ToString() == font)
                        {
                            Combo_font.SelectedIndex = i;
                        }
                    }
                }

                if (fontsize == "")
                {
                    // Default size 9, which is in the fixed list.
                    Combo_fontsize.SelectedItem = "9";
                }
                else
                {
                    for (int i = 0; i < Combo_fontsize.Items.Count; ++i)
                    {
                        if (Combo_fontsize.Items[i].ToString() == fontsize)
                        {
                            Combo_fontsize.SelectedIndex = i;
                        }
                    }
                }

                if (type == "거래명세표" || type == "거래명세표2" || type == "거래명세표_spd" || type == "거래명세표_money")
                {
                    label2.Visible = false;
                    Combo_fontsize.Visible = false;


                    label13.Visible = false;
                    Combo_vertical.Visible = false;

                    GB_alllist.Visible = false;
                    // Each width is loaded only when its stored text is non-empty; otherwise the
                    // designer value remains (for example 1.2 for num_1). A parse failure or a
                    // value outside the control's 0 to 21400000 range throws, skipping the rest of
                    // this method.
                    if (ds_probe.Tables["tran"].Rows[0]["p_code"].ToString() != "")
                    {
                        num_1.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_code"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_name"].ToString() != "")
                    {
                        num_2.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_name"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_stan"].ToString() != "")
                    {
                        num_3.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_stan"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_dstan"].ToString() != "")
                    {
                        num_4.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_dstan"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_unit"].ToString() != "")
                    {
                        num_5.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_unit"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_count"].ToString() != "")
                    {
                        num_6.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_count"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_price"].ToString() != "")
                    {
                        num_7.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_price"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_gong"].ToString() != "")
                    {
                        num_8.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_gong"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_tax"].ToString() != "")
                    {
                        num_9.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_tax"].ToString());
                    }
                    if (ds_probe.Tables["tran"].Rows[0]["p_memo"].ToString() != "")
                    {
                        num_10.Value = Convert.ToDecimal(ds_probe.Tables["tran"].Rows[0]["p_memo"].ToString());
                    }

                    // The _spd and _money variants hide the width editors, shrink the form to 250
                    // pixels and move the buttons to 190. Plain 거래명세표 only gets help text, and
                    // 거래명세표2 keeps the full layout with no help text.
                    if (type == "거래명세표_spd")
                    {
                        Label_help1.Text = "* '스피드경영'거래명세표 양식지의 경우,";
                        Label_help2.Text = "   여백설정을 위쪽: 10, 왼쪽: 3 으로 설정하십시요.";

                        groupBox2.Visible = false;
                        Height = 250;
                        groupBox1.Height = 48;
                        btn_save.Top = 190;
                        btn_cancel.Top = 190;

                    }
                    else if (type == "거래명세표_money")
                    {
                        Label_help1.Text = "* '얼마에요'거래명세표 양식지의 경우,";
                        Label_help2.Text = "   여백설정을 위쪽: 8, 왼쪽: 5 으로 설정하십시요.";

                        groupBox2.Visible = false;
                        Height = 250;
                        groupBox1.Height = 48;
                        btn_save.Top = 190;
                        btn_cancel.Top = 190;

                    }
                    else if (type == "거래명세표")
                    {
                        Label_help1.Text = "*  거래명세표 양식지의 경우,";
                        Label_help2.Text = "   여백설정을 위쪽: 5, 왼쪽: 5 으로 설정하십시요.";
                    }

                }
                else if (type == "세금계산서" || type == "세금계산서2" || type == "세금계산서3" || type == "세금계산서_spd" || type == "세금계산서_money")
                {
                    label2.Visible = false;
                    Combo_fontsize.Visible = false;

                    groupBox2.Visible = false;
                    GB_alllist.Visible = false;

                    // Tax types always use the compact layout; only three of them get help text.
                    Height = 250;
                    groupBox1.Height = 48;
                    btn_save.Top = 190;
                    btn_cancel.Top = 190;

                    if (type == "세금계산서_spd")
                    {
                        Label_help1.Text = "* '스피드경영'세금계산서 양식지의 경우,";
                        Label_help2.Text = "   여백설정을 위쪽: 9, 왼쪽: 5 으로 설정하십시요.";

                    }
                    else if (type == "세금계산서_money")
                    {
                        Label_help1.Text = "* '얼마에요'세금계산서 양식지의 경우,";
                        Label_help2.Text = "   여백설정을 위쪽: 7, 왼쪽: 15 으로 설정하십시요.";
                    }
                    else if (type == "세금계산서")
                    {
                        Label_help1.Text = "*  세금계산서 양식지의 경우,";
                        Label_help2.Text = "   여백설정을 위쪽: 6, 왼쪽: 5 으로 설정하십시요.";
                    }

                }
                else if (type == "견적서" || type == "발주서")
                {
                    // In this layout the margin box moves to the top in place of the hidden font
                    // box, leaving a 170-pixel form with buttons at 110.
                    GB_stick.Top = 8;
                    label2.Visible = false;
                    Combo_fontsize.Visible = false;
                    groupBox1.Visible = false;
                    groupBox2.Visible = false;
                    GB_alllist.Visible = false;
                    Height = 170;
                    btn_save.Top = 110;
                    btn_cancel.Top = 110;
                }
                else
                {
                    // List types keep the font box, enlarged to 78 so the orientation row at y 48
                    // shows, plus the four-margin box; the form grows to 290.
                    groupBox2.Visible = false;
                    GB_stick.Visible = false;
                    Height = 290;
                    groupBox1.Height = 78;
                    btn_save.Top = 230;
                    btn_cancel.Top = 230;
                }
            }
            catch(Exception e)
            {
                exception(e.ToString());
            }
		}

		/// <summary>
		/// Closes without writing anything, so columns and defaults the constructor added exist
		/// only in memory and are discarded. DialogResult is not set to OK on this path.
		/// </summary>
		private void btn_cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Copies the controls back into the branch's columns, then rewrites probe.xml and closes
		/// with OK. Each branch catches and logs its own exceptions, so a failed assignment still
		/// leads to the write and the OK result. Only the file writes themselves are unguarded.
		/// </summary>
		private void btn_save_Click(object sender, System.EventArgs e)
		{
            if (type == "세금계산서" || type == "세금계산서2" || type == "세금계산서3" || type == "세금계산서_spd" || type == "세금계산서_money")
            {
                try
                {
                    // When no font is selected, SelectedItem is null. The stored font is then kept
                    // and the margins below are still stored.
                    if (Combo_font.SelectedItem != null) ds_probe.Tables["tran"].Rows[0]["taxfont"] = Combo_font.SelectedItem.ToString();
                    // Margins are stored as the editors' display text, the same form in which the
                    // constructor loads them.
                    ds_probe.Tables["print"].Rows[0]["tax_margin_left"] = Textbox_margin_left.Text;
                    ds_probe.Tables["print"].Rows[0]["tax_margin_top"] = Textbox_margin_top.Text;
                }
                catch(Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            else if (type == "거래명세표" || type == "거래명세표2" || type == "거래명세표_spd" || type == "거래명세표_money")
            {
                try
                {
                    if (Combo_font.SelectedItem != null) ds_probe.Tables["tran"].Rows[0]["tranfont"] = Combo_font.SelectedItem.ToString();
                    // Widths are stored as decimals from the editors; basic_set reads them back
                    // with Convert.ToDecimal on their text.
                    ds_probe.Tables["tran"].Rows[0]["p_code"] = num_1.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_name"] = num_2.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_stan"] = num_3.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_dstan"] = num_4.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_unit"] = num_5.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_count"] = num_6.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_price"] = num_7.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_gong"] = num_8.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_tax"] = num_9.Value;
                    ds_probe.Tables["tran"].Rows[0]["p_memo"] = num_10.Value;
                    ds_probe.Tables["print"].Rows[0]["margin_left"] = Textbox_margin_left.Text;
                    ds_probe.Tables["print"].Rows[0]["margin_top"] = Textbox_margin_top.Text;
                }
                catch(Exception ex)
                {
                    exception(ex.ToString());

                }
            }
            else if (type == "견적서" || type == "발주서")
            {
                try
                {
                    // 견적서 and 발주서 save no font, only the two margins in the "order" table.
                    ds_probe.Tables["order"].Rows[0]["order_left"] = Textbox_margin_left.Text;
                    ds_probe.Tables["order"].Rows[0]["order_top"] = Textbox_margin_top.Text;
                }
                catch(Exception ex)
                {
                    exception(ex.ToString());
                }
            }
            else
            {
                try
                {
                    if (Combo_font.SelectedItem != null) ds_probe.Tables["tran"].Rows[0]["alllistfont"] = Combo_font.SelectedItem.ToString();
                    ds_probe.Tables["tran"].Rows[0]["alllistfontsize"] = Combo_fontsize.SelectedItem.ToString();
                    // The four list margins go to the shared "print" table under top, left, right
                    // and buttom.
                    ds_probe.Tables["print"].Rows[0]["top"] = Textbox_print_top.Text;
                    ds_probe.Tables["print"].Rows[0]["left"] = Textbox_print_left.Text;
                    ds_probe.Tables["print"].Rows[0]["right"] = Textbox_print_right.Text;
                    ds_probe.Tables["print"].Rows[0]["buttom"] = Textbox_print_buttom.Text;
                }
                catch(Exception ex)
                {
                    exception(ex.ToString());
                }

                try
                {
                    // Every config row whose name equals type gets the orientation index. If no
                    // row matches nothing is stored, and the next load falls back to index 0.
                    for(int a=0;a<ds_config.Tables["form"].Rows.Count;a++)
                    {
                        if(ds_config.Tables["form"].Rows[a]["name"].ToString() == this.type)
                        {
                            ds_config.Tables["form"].Rows[a]["vertical"] = Combo_vertical.SelectedIndex;
                        }
                    }
                }
                catch(Exception ex)
                {
                    exception(ex.ToString());
                }

                // config.xml is rewritten only for list types, the one branch that changes it.
                ds_config.WriteXml(Application.StartupPath.ToString() + "\\config.xml");
            }

            // probe.xml is written for every type, including any columns or the "order" table that
            // the constructor created.
            ds_probe.WriteXml(Application.StartupPath.ToString() + "\\probe.xml");

            DialogResult = DialogResult.OK;
            Close();
		}

        /// <summary>
        /// Appends one entry to err.log in the application folder, kept as a DataSet XML file with
        /// a "log" table and a single "list" column. The existing file is read, the table and
        /// column are created if absent, and a row holding the current time, a newline and the
        /// message is added. The whole set is then written back, and any failure in logging is
        /// swallowed so it cannot raise a second error.
        /// </summary>
        private void exception(string ee)
        {
            try
            {

                DataSet ds = new DataSet();

                // On the first error no file exists yet, so the empty DataSet gets the table and
                // column below.
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }
                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }

                DataRow row = ds.Tables["log"].NewRow();
                row["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(row);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {
            }
        }
		
	}
}
