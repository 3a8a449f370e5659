/*
 * Shows a small modal dialog that reads a discount percentage and hands it back through the public
 * sales field. It also sets all when the apply-to-all button is used, and sets DialogResult to OK
 * only after the text parses as a number. Enter in the text box takes the same path as the apply
 * button. The class also carries number-formatting helpers and an exception routine that appends
 * errors to err.log beside the executable. The constructor runs style once to restyle nested
 * buttons and labels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace selvalin
{
	public class INPUTTRADE_SALE : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox Textbox_sales;
		private System.Windows.Forms.Button Button_ok;
		private System.Windows.Forms.Button Button_cancel;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Parsed discount rate for the caller to read after an OK result; a failed parse leaves
		/// its previous value.
		/// </summary>
		public double sales = 0;
		/// <summary>
		/// com starts from u_num as its digit count and u_pro as its rounding mode.
		/// </summary>
		int u_num = 0;
		int u_pro = 0;
		/// <summary>
		/// Only the apply-to-all handler sets this, and only after a successful parse, so the
		/// caller can tell the two apply buttons apart.
		/// </summary>
		public bool all = false;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
        public INPUTTRADE_SALE()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
            style(this);
		}
        /// <summary>
        /// Recurses depth-first into every child, so controls inside containers are restyled too;
        /// an exception is logged and ends the rest of the walk.
        /// </summary>
        private void style(System.Windows.Forms.Control parent)
        {
            try
            {
                // 버튼에 대한 처리

                foreach (System.Windows.Forms.Control con in parent.Controls)
                {
                    Button button = con as Button;
                    Label label = con as Label;

                    if (button != null)
                    {
                        button.FlatStyle = System.Windows.Forms.FlatStyle.System;
                    }
                    else if (label != null)
                    {
                        label.ForeColor = Color.Black;
                        label.FlatStyle = System.Windows.Forms.FlatStyle.System;
                    }
                    style(con);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Textbox_sales = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Button_ok = new System.Windows.Forms.Button();
            this.Button_cancel = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(244, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "선택된 매출상품의 단가를 할인조정합니다.";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "할인율을 입력하세요.";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(36, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 20);
            this.label3.TabIndex = 2;
            this.label3.Text = "할인율:";
            // 
            // Textbox_sales
            // 
            this.Textbox_sales.Location = new System.Drawing.Point(80, 60);
            this.Textbox_sales.Name = "Textbox_sales";
            this.Textbox_sales.Size = new System.Drawing.Size(84, 21);
            this.Textbox_sales.TabIndex = 3;
            this.Textbox_sales.Text = "0";
            this.Textbox_sales.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Textbox_sales.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_sales_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(168, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 20);
            this.label4.TabIndex = 4;
            this.label4.Text = " % 할인";
            // 
            // Button_ok
            // 
            this.Button_ok.Location = new System.Drawing.Point(108, 104);
            this.Button_ok.Name = "Button_ok";
            this.Button_ok.Size = new System.Drawing.Size(72, 23);
            this.Button_ok.TabIndex = 5;
            this.Button_ok.Text = "적용";
            this.Button_ok.Click += new System.EventHandler(this.button1_Click);
            // 
            // Button_cancel
            // 
            this.Button_cancel.Location = new System.Drawing.Point(184, 104);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new System.Drawing.Size(72, 23);
            this.Button_cancel.TabIndex = 6;
            this.Button_cancel.Text = "취소";
            this.Button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(4, 104);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "전체적용";
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // INPUTTRADE_SALE
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(264, 132);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Button_cancel);
            this.Controls.Add(this.Button_ok);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Textbox_sales);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTTRADE_SALE";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "매출단가조정";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.INPUTTRADE_SALE_Paint);
            this.ResumeLayout(false);

		}
		#endregion

		private void INPUTTRADE_SALE_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws an etched separator, a dark line at y=94 over a white one at y=95, above the
			// button row at y=104.
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark),0,94,this.Size.Width,94);
			e.Graphics.DrawLine(new Pen(Color.White),0,95,this.Size.Width,95);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			try{
				// On a parse failure the form closes without setting OK, so the caller should
				// ignore sales.
				sales = Convert.ToDouble(Textbox_sales.Text);
			}catch{Close();return;}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void button1_Click_1(object sender, System.EventArgs e)
		{
			try{
				sales = Convert.ToDouble(Textbox_sales.Text);
			}catch{Close();return;}
            all = true;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Splits at the decimal point, rounds extra decimals by mode (0 up via Mathup, 1 half away
		/// from zero via Roundup, 2 truncate) and adds commas when com is true; with digits 2 and
		/// mode 1, "1234.567" becomes "1,234.57".
		/// </summary>
		public string com(string str,bool com , string type)
		{
			int digits = u_num;
			int turn = u_pro;
            try
            {
                if (str == null || str == "" || str == "NaN")
                {
                    str = "0";
                }

                // Mode 3 is rewritten as mode 1 with four decimals.
                if (turn == 3)
                {
                    turn = 1;
                    digits = 4;
                }
                string[] mod = str.Split('.');
                if (mod.Length == 1)
                {
                    if (com)
                    {
                        // The lookbehind needs a digit before and the lookahead needs whole groups
                        // of three digits to the end, so "1234567" becomes "1,234,567" and a
                        // leading minus is left alone.
                        return Regex.Replace(mod[0], @"(?<=\d)(?=(\d\d\d)+$)", ",");
                    }
                    else
                    {
                        return mod[0];
                    }
                }
                else if (mod[1].Length <= digits)
                {
                    if (com)
                    {
                        return Regex.Replace(mod[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + mod[1].PadRight(digits - mod[1].Length, '0');
                    }
                    else
                    {
                        return mod[0];
                    }
                }

                if (turn == 0)
                {
                    str = Mathup(str, digits);
                }
                else if (turn == 1)
                {
                    str = Roundup(str, digits);
                }
                else if (turn == 2)
                {
                    if (digits == 0)
                    {
                        str = mod[0];

                    }
                    else
                    {
                        // Cuts extra decimals without rounding: "3.14159" with 2 digits gives
                        // "3.14".
                        str = mod[0] + "." + mod[1].Substring(0, digits);
                    }
                }
                if (com)
                {
                    if (str.Split('.').Length == 1)
                    {
                        return Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
                    }
                    else
                    {
                        return Regex.Replace(str.Split('.')[0], @"(?<=\d)(?=(\d\d\d)+$)", ",") + "." + str.Split('.')[1];
                    }
                }
                else
                {
                    if (str.Split('.').Length == 1)
                    {
                        return str;
                    }
                    else
                    {
                        return str.Split('.')[0] + "." + str.Split('.')[1];
                    }

                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            // Reached only after an exception, returning str as it stood, possibly already
            // replaced by "0" or rounded.
            return str;
		}

		private string Roundup(string value, int digits)
		{
			string re;
            try
            {
                // Scales by 10^digits, adds 0.5 to the absolute value, floors, then restores the
                // sign: 2.345 at 2 digits gives 235/100 = 2.35, and -2.345 gives -2.35; a value
                // that fails to parse comes back unchanged.
                decimal number = Convert.ToDecimal(Convert.ToDouble(value));
                int cists = System.Math.Sign(number);
                decimal calc = Convert.ToDecimal(System.Math.Pow((double)10, digits));
                decimal calcvalue = System.Math.Floor((System.Math.Abs(number) * calc) + 0.5m);
                re = (cists * calcvalue / calc).ToString();
            }
            catch
            {
                re = value;
            }
            return re;
		}
		private string Mathup(string value, int digits)
		{
			string re;
            try
            {
                double number = Convert.ToDouble(value);
                int cists = System.Math.Sign(number);
                double calc = System.Math.Pow((double)10, digits);
                // Adding 0.9 before the floor rounds up once the dropped part is at least a tenth
                // of the last kept unit: at 0 digits 2.1 gives 3 but 2.05 gives 2.
                double calcvalue = System.Math.Floor((System.Math.Abs(number) * calc) + 0.9);
                re = (cists * calcvalue / calc).ToString();
            }
            catch
            {
                re = value;
            }
            return re; 
		}

		/// <summary>
		/// Produces a whole number, rounding up via Mathup without commas or half away from zero
		/// via Roundup with commas; a blank string comes back as is.
		/// </summary>
		private string com_clong(string aa,bool com)
		{
			if(aa.Trim()=="") return aa;

			try{
				if(!com)
				{
					return Mathup(aa,0);
				}
				else
				{
					return Regex.Replace(Roundup(aa,0),@"(?<=\d)(?=(\d\d\d)+$)",",");
				}
			}catch(Exception ex){exception(ex.ToString());}
			return aa;
		}
		

		public string decom(string str)
		{
			// Strips grouping commas so a formatted value can be parsed again.
			return str.Replace(",","");
		}

		private void Textbox_sales_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 13 is Enter.
			if(e.KeyChar == (char)13)
				button1_Click(sender,e);
		}
		private void Button_cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

        /// <summary>
        /// Reads any existing err.log first so earlier entries survive, adds a timestamped row to
        /// the log table and rewrites the whole file as XML; failures are swallowed so logging
        /// cannot raise another error.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet ds = new DataSet();
                if (new System.IO.FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!ds.Tables.Contains("log")) ds.Tables.Add("log");
                if (!ds.Tables["log"].Columns.Contains("list")) ds.Tables["log"].Columns.Add("list");
                DataRow newrow = ds.Tables["log"].NewRow();
                newrow["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds.Tables["log"].Rows.Add(newrow);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }
	}
}
