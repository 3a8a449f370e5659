/*
 * A dialog that adds a component line to the DataTable dt held by its owner form, or edits one
 * line of it. The owner is an INPUTBOM when type is 2 and an INPUTPRODUCT_BOM otherwise. The user
 * picks a product from a drop-down list, which quick searches fill on key-up in the name box, or
 * from a MULTISEARCH dialog; both paths set pnum and pname and fill the standard and unit fields.
 * save_product then writes these and the quantity text into a new row or into row dt_index and
 * calls the owner's fill_item, so Owner must be set before the form is activated or saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
namespace selvalin
{
public class ADDPRODUCT_BOM : System.Windows.Forms.Form
{
private DBCONN Dbconn;	
/// <summary>
/// Result of the last quick search; list box item i was added from row i, so SelectedIndex indexes
/// straight into this table.
/// </summary>
private System.Data.DataTable dtss;
private System.Windows.Forms.GroupBox groupBox1;
private System.Windows.Forms.ListBox Listbox_product;
private System.Windows.Forms.Label label2;
private System.Windows.Forms.Button Button_search;
private System.Windows.Forms.TextBox Textbox_p_num;
private System.Windows.Forms.TextBox Textbox_pstandard;
private System.Windows.Forms.TextBox Textbox_unit;
private System.Windows.Forms.Label label5;
private System.Windows.Forms.Label label3;
private System.Windows.Forms.Label Label_punit;
/// <summary>
/// The chosen product's number and name; these change only when a list entry or a MULTISEARCH
/// result is picked, not when the name box text is typed.
/// </summary>
string pnum="", pname="";
	/// <summary>
	/// -1 means add mode; any other value is the row of the owner's dt being edited.
	/// </summary>
	int dt_index = -1;
	int type=1;
	/// <summary>
	/// Set by all_clear so that the next Enter key-up in the name box only resets this flag instead
	/// of moving focus to the quantity box.
	/// </summary>
	bool block_up = false;
	/// <summary>
	/// Keeps update_fill to the first activation in edit mode.
	/// </summary>
	bool first = true;
private System.Windows.Forms.Button Button_addproduct;
private System.Windows.Forms.Button Button_exit;
private System.Windows.Forms.Button Button_addgo;
private System.ComponentModel.Container components = null;
public ADDPRODUCT_BOM(DBCONN Dbconn, int dt_index, int type, int lang)
{
   this.type = type;
   // Closing without a successful save returns Cancel; only Button_addproduct_Click sets OK.
   this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   InitializeComponent();
	this.Dbconn = Dbconn;
		this.dt_index = dt_index;
		if(lang == 1)
		{
		// Overrides the Hangul input mode that InitializeComponent gives the name box.
		Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Alpha;
		}
		// Picks one of two window titles depending on whether an existing row index was passed.
		if(dt_index != -1)
		{
           this.Text = "조립상품 수정";
		}
		else
		{
       this.Text = "조립상품 추가";
		}
	}
	/// <summary>
	/// 사용되는 모든 리소스를 정리합니다.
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
	/// 디자이너 지원에 필요한 메소드입니다.
	/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
	/// </summary>
	private void InitializeComponent()
{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Button_search = new System.Windows.Forms.Button();
			this.Textbox_p_num = new System.Windows.Forms.TextBox();
			this.Textbox_pstandard = new System.Windows.Forms.TextBox();
			this.Textbox_unit = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.Label_punit = new System.Windows.Forms.Label();
			this.Listbox_product = new System.Windows.Forms.ListBox();
			this.Button_addproduct = new System.Windows.Forms.Button();
			this.Button_exit = new System.Windows.Forms.Button();
			this.Button_addgo = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Listbox_product);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.Button_search);
			this.groupBox1.Controls.Add(this.Textbox_p_num);
			this.groupBox1.Controls.Add(this.Textbox_pstandard);
			this.groupBox1.Controls.Add(this.Textbox_unit);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.Label_punit);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(67)), ((System.Byte)(209)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 100);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "상품입력";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "상품명:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Button_search
			// 
			this.Button_search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_search.ImageIndex = 0;
			this.Button_search.Location = new System.Drawing.Point(238, 19);
			this.Button_search.Name = "Button_search";
			this.Button_search.Size = new System.Drawing.Size(76, 23);
			this.Button_search.TabIndex = 1;
			this.Button_search.Text = "상품선택(&F)";
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			// 
			// Textbox_p_num
			// 
			this.Textbox_p_num.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.Textbox_p_num.Location = new System.Drawing.Point(70, 20);
			this.Textbox_p_num.MaxLength = 50;
			this.Textbox_p_num.Name = "Textbox_p_num";
			this.Textbox_p_num.Size = new System.Drawing.Size(160, 21);
			this.Textbox_p_num.TabIndex = 0;
			this.Textbox_p_num.Text = "";
			this.Textbox_p_num.Leave += new System.EventHandler(this.Textbox_p_num_Leave);
			this.Textbox_p_num.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_p_num_KeyUp);
			// 
			// Textbox_pstandard
			// 
			this.Textbox_pstandard.BackColor = System.Drawing.SystemColors.Menu;
			this.Textbox_pstandard.Location = new System.Drawing.Point(70, 44);
			this.Textbox_pstandard.Name = "Textbox_pstandard";
			this.Textbox_pstandard.ReadOnly = true;
			this.Textbox_pstandard.Size = new System.Drawing.Size(160, 21);
			this.Textbox_pstandard.TabIndex = 2;
			this.Textbox_pstandard.Text = "";
			// 
			// Textbox_unit
			// 
			this.Textbox_unit.Location = new System.Drawing.Point(70, 68);
			this.Textbox_unit.MaxLength = 10;
			this.Textbox_unit.Name = "Textbox_unit";
			this.Textbox_unit.Size = new System.Drawing.Size(160, 21);
			this.Textbox_unit.TabIndex = 3;
			this.Textbox_unit.Text = "1";
			this.Textbox_unit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_unit_KeyUp);
			this.Textbox_unit.Enter += new System.EventHandler(this.Textbox_unit_Enter);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "수량:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "규격:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label_punit
			// 
			this.Label_punit.Location = new System.Drawing.Point(234, 70);
			this.Label_punit.Name = "Label_punit";
			this.Label_punit.Size = new System.Drawing.Size(42, 20);
			this.Label_punit.TabIndex = 15;
			// 
			// Listbox_product
			// 
			this.Listbox_product.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Listbox_product.ItemHeight = 12;
			this.Listbox_product.Location = new System.Drawing.Point(70, 40);
			this.Listbox_product.Name = "Listbox_product";
			this.Listbox_product.Size = new System.Drawing.Size(244, 50);
			this.Listbox_product.TabIndex = 134;
			this.Listbox_product.Visible = false;
			this.Listbox_product.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Listbox_product_KeyUp);
			this.Listbox_product.SelectedValueChanged += new System.EventHandler(this.Listbox_product_SelectedValueChanged);
			this.Listbox_product.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Listbox_product_MouseUp);
			this.Listbox_product.Leave += new System.EventHandler(this.Listbox_product_Leave);
			// 
			// Button_addproduct
			// 
			this.Button_addproduct.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addproduct.Location = new System.Drawing.Point(128, 112);
			this.Button_addproduct.Name = "Button_addproduct";
			this.Button_addproduct.Size = new System.Drawing.Size(96, 23);
			this.Button_addproduct.TabIndex = 2;
			this.Button_addproduct.Text = "저 장";
			this.Button_addproduct.Click += new System.EventHandler(this.Button_addproduct_Click);
			// 
			// Button_exit
			// 
			this.Button_exit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_exit.Location = new System.Drawing.Point(228, 112);
			this.Button_exit.Name = "Button_exit";
			this.Button_exit.Size = new System.Drawing.Size(96, 23);
			this.Button_exit.TabIndex = 3;
			this.Button_exit.Text = "취 소";
			this.Button_exit.Click += new System.EventHandler(this.Button_exit_Click);
			// 
			// Button_addgo
			// 
			this.Button_addgo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button_addgo.Location = new System.Drawing.Point(28, 112);
			this.Button_addgo.Name = "Button_addgo";
			this.Button_addgo.Size = new System.Drawing.Size(96, 23);
			this.Button_addgo.TabIndex = 1;
			this.Button_addgo.Text = "저장후추가";
			this.Button_addgo.Click += new System.EventHandler(this.Button_addgo_Click);
			this.Button_addgo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Button_addgo_KeyUp);
			// 
			// ADDPRODUCT_BOM
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(334, 144);
			this.Controls.Add(this.Button_addgo);
			this.Controls.Add(this.Button_addproduct);
			this.Controls.Add(this.Button_exit);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ADDPRODUCT_BOM";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "조립상품";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ADDPRODUCT_BOM_KeyUp);
			this.Activated += new System.EventHandler(this.ADDPRODUCT_BOM_Activated);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Loads row dt_index of the owner's dt into the fields; the owner cast follows type, so it
		/// depends on the dialog having been shown with the matching owner.
		/// </summary>
		public void update_fill()
		{
			try
			{
				System.Data.DataRow row;
if(type == 2)
{
	INPUTBOM BB = this.Owner as INPUTBOM;
		   row = BB.dt.Rows[dt_index];
}
else
{
 INPUTPRODUCT_BOM BB = this.Owner as INPUTPRODUCT_BOM;
   row = BB.dt.Rows[dt_index];
}
			   pname = row["pname"].ToString();
			   pnum = row["pnum"].ToString();
			   Textbox_pstandard.Text = row["pstandard"].ToString();
			   Label_punit.Text = row["punit"].ToString();
			   Textbox_unit.Text = row["unit"].ToString();
			   Textbox_p_num.Text = pname;
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		private void Show_result(string choice)
		{
			try
			{
				string cc;
                // The search button passes "button" and opens the dialog with an empty filter; any
                // other value, such as the "buttons" sent by F12, prefills it with the name box
                // text.
                if(choice == "button")
				{
				cc = "";
				}
				else
				{
				cc = Textbox_p_num.Text;
				}
				string temp_t = "상품";
				// Type 2 passes a different search kind to MULTISEARCH.
				if(type == 2)
				{
				  temp_t = "상품조립";
				}
				using(MULTISEARCH dd = new MULTISEARCH(temp_t, cc, Dbconn))
				{
                 if(Listbox_product.Visible)
				  {
				  Listbox_product.Visible = false;
				  }
				dd.ShowDialog(this);
					// An empty select_num leaves pnum and pname as they were.
					if(dd.select_num != "")
					{
						pname = dd.selectname;
						pnum = dd.select_num;
					}
				}
     Application.DoEvents();
				try
				{
					// Runs even when the dialog was cancelled, as long as an earlier product was
					// chosen, and so refreshes the fields for that product; the name box gets the
					// database name while pname keeps the dialog's selectname.
					if(pnum != "")
					{
					   System.Data.DataTable search = Dbconn.Db_load_productinfo(pnum);
						if(search.Rows.Count != 0)
						{
							Textbox_p_num.Text = search.Rows[0]["제품명"].ToString();
							Textbox_pstandard.Text = search.Rows[0]["규격"].ToString();
							Label_punit.Text = search.Rows[0]["단위"].ToString();
                Application.DoEvents();
						}
					}
				Textbox_unit.Focus();
				}
				catch(System.Exception ee)
				{
				  exception(ee.ToString());
				}
			}
        catch(System.Exception ee)
		{
		exception(ee.ToString());
		}
		}
		private bool save_product()
		{
			
			try
			{
			   // Only checks that the quantity parses as a number under the current culture; the
			   // row later stores the text as typed. For example, "" or "abc" fails here and
			   // nothing is saved.
			   System.Convert.ToDouble(Textbox_unit.Text);
			}
			catch
			{
			  MessageBox.Show("수량이 잘못 입력되었습니다.");
				Textbox_unit.Focus();
				return false;
			}
			try
			{
				if(pnum == "")
				{
					MessageBox.Show("상품을 선택해 주십시요");
					return false;
				}
				// Add mode appends a new row; edit mode overwrites row dt_index in place. In both
				// cases the owner's form_exit is cleared and its fill_item is called.
				if(dt_index == -1)
				{
					if(type == 2)
					{
					try
					{
						INPUTBOM pp = this.Owner as INPUTBOM;
						System.Data.DataRow di = pp.dt.NewRow();
								di["pnum"] = pnum;
								di["pname"] = pname;
								di["pstandard"] = Textbox_pstandard.Text;
								di["punit"] = Label_punit.Text;
								di["unit"] = Textbox_unit.Text;
								pp.dt.Rows.Add(di);
								pp.form_exit = false;
						pp.fill_item();
					}
					catch(System.Exception ee)
					{
					 exception(ee.ToString());
					}
					}
					else
					{
								try
					{
						INPUTPRODUCT_BOM pp = this.Owner as INPUTPRODUCT_BOM;
						System.Data.DataRow di = pp.dt.NewRow();
								di["pnum"] = pnum;
								di["pname"] = pname;
								di["pstandard"] = Textbox_pstandard.Text;
								di["punit"] = Label_punit.Text;
								di["unit"] = Textbox_unit.Text;
								pp.dt.Rows.Add(di);
								pp.form_exit = false;
						pp.fill_item();
					}
					catch(System.Exception ee)
					{
					 exception(ee.ToString());
					}
					}
				}
				else
				{
			   if(type == 2)
				{
				 try
					{
						INPUTBOM pp = this.Owner as INPUTBOM;
						System.Data.DataRow di = pp.dt.Rows[dt_index];
								di["pnum"] = pnum;
								di["pname"] = pname;
								di["pstandard"] = Textbox_pstandard.Text;
								di["punit"] = Label_punit.Text;
								di["unit"] = Textbox_unit.Text;
							pp.form_exit = false;
						pp.fill_item();
					 }
					 catch(System.Exception ee)
					 {
					   exception(ee.ToString());
					 }
				}
				else
				{
                 try
					{
						INPUTPRODUCT_BOM pp = this.Owner as INPUTPRODUCT_BOM;
						System.Data.DataRow di = pp.dt.Rows[dt_index];
								di["pnum"] = pnum;
								di["pname"] = pname;
								di["pstandard"] = Textbox_pstandard.Text;
								di["punit"] = Label_punit.Text;
								di["unit"] = Textbox_unit.Text;
							pp.form_exit = false;
						pp.fill_item();
					 }
					 catch(System.Exception ee)
					 {
					   exception(ee.ToString());
					 }
				}
				}
			}
   catch(System.Exception ee)
			{
			exception(ee.ToString());
			}
			return true;
		}
		/// <summary>
		/// Readies the dialog for another line after Button_addgo_Click. Setting dt_index to -1
		/// makes the next save append a row even if the form was opened to edit one.
		/// </summary>
		private void all_clear()
		{
			pnum = "";
			pname = "";
			Textbox_unit.Text = "1";
			Textbox_pstandard.Text = "";
		Textbox_p_num.Text = "";
         this.Text = "조립상품 추가";
			block_up = true;
			dt_index = -1;
			Textbox_p_num.Focus();
		}
		private void Textbox_p_num_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		// Key code 229 is ignored, so it neither moves focus nor triggers a search.
		if((int)e.KeyCode == 229)
		{
			return;
		}
		else if(e.KeyCode == Keys.Up)
		{
        // Up enters the list only when it is shown; Down below focuses it either way.
        if(Listbox_product.Visible)
		{
		Listbox_product.Focus();
					if(Listbox_product.Items.Count != 0)
					{
						Listbox_product.SelectedItem = Listbox_product.Items[0];
					}
		}
		}
		else if(e.KeyCode == Keys.Down)
		{
        Listbox_product.Focus();
					if(Listbox_product.Items.Count != 0)
					{
                     Listbox_product.SelectedItem =						Listbox_product.Items[0];
					}
		}
        else if(e.KeyCode == Keys.F12)
		{
		Show_result("buttons");
		}
		else if(e.KeyCode == Keys.Enter)
		{
			if(!block_up)
			{
				Textbox_unit.Focus();
			}
			else
			{
		 block_up = false;
			}
		}
		else
		{
			// Any other key reruns the quick search on the current text, using the BOM search for
			// type 2, and shows the list even when no row matches; blank text hides it.
			try
			{
				Listbox_product.Items.Clear();
				if(Textbox_p_num.Text.Trim() != "")
				{
				 if(type == 2)
				 {
                  dtss = Dbconn.quick_search_bom(Textbox_p_num.Text);
				 }
				 else
				 {
                  dtss = Dbconn.quick_search_product(Textbox_p_num.Text);
				 }
					if(dtss.Rows.Count != 0)
					{
						for(int i = 0; i < dtss.Rows.Count; i++)
						{
							// Column 2 is the display name; columns 0, 3 and 5 are read as number,
							// standard and unit when an entry is picked.
							Listbox_product.Items.Add(dtss.Rows[i][2]);
						}
					}
				Listbox_product.Visible = true;
				}
				else
				{
					if(Listbox_product.Visible)
					{
						Listbox_product.Visible = false;
					}
				}
			}
			catch(System.Exception ee)
			{
			  exception(ee.ToString());
			}
		}
		}

		private void Textbox_p_num_Leave(object sender, System.EventArgs e)
		{
			// Leaves the list visible when focus is moving into it, so arrow-key navigation from
			// the name box keeps working.
			if(!Listbox_product.Focused)
			{
		  if(Listbox_product.Visible)
				{
					Listbox_product.Visible = false;
				}
			}
		}


		/// <summary>
		/// A mouse click commits the entry under SelectedIndex; a click with nothing selected just
		/// hides the list.
		/// </summary>
		private void Listbox_product_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		try
		{
			if(Listbox_product.SelectedIndex != -1)
			{
			pnum = dtss.Rows[Listbox_product.SelectedIndex][0].ToString();
				pname = dtss.Rows[Listbox_product.SelectedIndex][2].ToString();
				
				Textbox_pstandard.Text = dtss.Rows[Listbox_product.SelectedIndex][3].ToString();
				Label_punit.Text = dtss.Rows[Listbox_product.SelectedIndex][5].ToString();
				if(Listbox_product.Visible)
                {
                Listbox_product.Visible = false;
			    }
			 Textbox_unit.Focus();
			}
			else
			{
			Listbox_product.Visible = false;
			}
		}
		catch(System.Exception ee)
		{
			exception(ee.ToString());
		}
		}

		/// <summary>
		/// Copies the highlighted name into the name box while the user moves through the list,
		/// without changing pnum.
		/// </summary>
		private void Listbox_product_SelectedValueChanged(object sender, System.EventArgs e)
		{
		try
		{
			if(Listbox_product.SelectedIndex != -1)
			{
			Textbox_p_num.Text = Listbox_product.SelectedItem.ToString();
				Textbox_p_num.SelectAll();
			}
		}
		catch(System.Exception ee)
		{
			exception(ee.ToString());
		}
		}

		private void Listbox_product_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		try
		{
			if(Listbox_product.SelectedIndex != -1)
			{
			// Enter commits the entry like a mouse click, and Up on the first item hands focus
			// back to the name box.
			if(e.KeyCode == Keys.Enter)
			{
				pnum = dtss.Rows[Listbox_product.SelectedIndex][0].ToString();
				pname = dtss.Rows[Listbox_product.SelectedIndex][2].ToString();
				
				Textbox_pstandard.Text = dtss.Rows[Listbox_product.SelectedIndex][3].ToString();
				Label_punit.Text = dtss.Rows[Listbox_product.SelectedIndex][5].ToString();
				Textbox_p_num.Text = Listbox_product.SelectedItem.ToString();
				Listbox_product.Visible = false;
				Textbox_unit.Focus();
			}
			else if(e.KeyCode == Keys.Up)
			{
				if(Listbox_product.SelectedItem == Listbox_product.Items[0])
				{
				 Textbox_p_num.Focus();
					Textbox_p_num.SelectAll();
				}
			}
			}
			else
			{
			   Textbox_p_num.Focus();
			}
		}
		catch(System.Exception ee)
		{
			exception(ee.ToString());
		}
		}

		private void Listbox_product_Leave(object sender, System.EventArgs e)
		{
			// Mirrors Textbox_p_num_Leave, so moving between the two controls does not hide the
			// list.
			if(!Textbox_p_num.Focused)
			{
		 Listbox_product.Visible = false;
			}
		}

		private void ADDPRODUCT_BOM_Activated(object sender, System.EventArgs e)
		{
			// In add mode first stays true, but this handler then does nothing.
			if(first)
			{
				if(dt_index != -1)
				{
					first = false;
					this.Refresh();
					update_fill();
					Listbox_product.Visible = false;
				}
			}
		}

		private void Textbox_unit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
		  Button_addgo.Focus();
			}
		}

		/// <summary>
		/// KeyPreview is on, so these shortcuts reach the form from any control: Escape closes,
		/// Ctrl+S saves and closes, Ctrl+F searches, and Ctrl+N saves and clears for the next line.
		/// </summary>
		private void ADDPRODUCT_BOM_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		try
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		 if(e.Control)
		 {
 if(e.KeyCode == Keys.S)
		 {
		Button_addproduct_Click(sender, e);
		 }
		else if(e.KeyCode == Keys.F)
		  {
		   Button_search_Click(sender, e);
		  }
		else if(e.KeyCode == Keys.N)
		  {
		   Button_addgo_Click(sender, e);
		  }
		 }
		}
		catch(System.Exception ee)
		{
		exception(ee.ToString());
		}
		}

		private void Button_addgo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
			Textbox_p_num.Focus();
			}
		}

		private void Button_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Button_search_Click(object sender, System.EventArgs e)
		{
		Show_result("button");
		}

		private void Button_addproduct_Click(object sender, System.EventArgs e)
		{
		   if(save_product())
		   {
		   this.DialogResult = DialogResult.OK;
			this.Close();
		   }
		}

		private void Button_addgo_Click(object sender, System.EventArgs e)
		{
		   if(save_product())
		   {
		    all_clear();
		   }
		}
		/// <summary>
		/// Appends an entry to err.log in the startup folder, stored as a DataSet XML with table
		/// "log" and column "list". The whole file is read and rewritten on each call, each entry
		/// is the current time, a newline and the text, and any failure while logging is ignored.
		/// </summary>
		private void exception(string ee)
		{
		try
		{
		System.Data.DataSet ds = new System.Data.DataSet();
				FileInfo fs = new FileInfo(Application.StartupPath + "\\err.log");
			if(fs.Exists)
			{
			ds.ReadXml(Application.StartupPath + "\\err.log");
			}
	 		if(!ds.Tables.Contains("log"))
				{
					ds.Tables.Add("log");
				}
				if(!ds.Tables["log"].Columns.Contains("list"))
				{
					ds.Tables["log"].Columns.Add("list");
				}
			  System.Data.DataRow row = ds.Tables["log"].NewRow();
			row["list"] = System.DateTime.Now.ToString() + "\n" + ee;
			ds.Tables["log"].Rows.Add(row);
			ds.WriteXml(Application.StartupPath + "\\err.log");
		}
		catch
		{
		}
		}

		private void Textbox_unit_Enter(object sender, System.EventArgs e)
		{
		   // Selecting the whole quantity means typing replaces the default "1" instead of
		   // appending to it.
		   Textbox_unit.SelectAll();
		}
		}
}
