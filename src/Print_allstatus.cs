/*
 * A print-preview form that draws a fixed two-page report of period statistics from a
 * caller-supplied DataSet, which must hold the tables "etc", "day", "week", "month", "quater" and
 * "years". A caller passes the data through setting_basic. The PrintPreviewControl then renders
 * the document by raising doc_PrintPage once per page, and the page_counter field decides which
 * page is drawn. The toolbar buttons zoom, page through the preview and print. Print_go and
 * Button_print_Click both print from the same PrintDocument. Errors are appended to an XML log by
 * exception.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;

namespace selvalin
{
	/// <summary>
	/// Print_allstatus에 대한 요약 설명입니다.
	/// </summary>
	public class Print_allstatus : System.Windows.Forms.Form
	{
		private string type,name;
		public bool pre;
		/// <summary>
		/// Source of every value drawn on the pages; replaced wholesale by setting_basic, so the
		/// empty DataSet created in the constructor only serves until then.
		/// </summary>
		private DataSet printData;
		private DataRow dr;
		public string user;
		private System.Windows.Forms.PrintPreviewControl Viewer;
		private System.Windows.Forms.Button Button_setting;
		/// <summary>
		/// One PrintDocument shared by the preview, Print_go and Button_print_Click, so its page
		/// state carries between previews and print jobs.
		/// </summary>
		private PrintDocument doc;
		private Graphics g;
		private Font ft_title_25,ft_9_n,ft_large_14;
		private Pen pn,pn2;
		private Brush br;
		/// <summary>
		/// sf centres text on the given point, sf_right right-aligns text so it ends at the point's
		/// x, and sf_left starts text at x; the numeric columns use sf_right so their digits line
		/// up on fixed x positions.
		/// </summary>
		private StringFormat sf,sf2,sf_right,sf_left;
		// 출력및 미리보기용
		int vertical=0,page_total=1,page_counter=1,page_unit=16,unit_now=0,part_now=0,now_height=0;
		int zoom=100;
		/// <summary>
		/// Set when the print dialog opens; doc_EndPrint clears it.
		/// </summary>
		bool is_printing=false;
		private Button Button_print;
		private Panel panel1;
		private Button Button_end;
		private Button Button_pre;
		private Button Button_next;
		private Button Button_last;
		private Button Button_first;
		private Button Button_zoom;
		private Button Button_far;
		/// <summary>
		/// Top and left offsets in millimetres, because doc_PrintPage switches the page unit to
		/// millimetres before drawing.
		/// </summary>
		int mar_t=4,mar_l=3;
		private System.ComponentModel.Container components = null;
		// 생성자
		public Print_allstatus()
		{
			try
			{
				InitializeComponent();
				// Runs after InitializeComponent because it walks the controls that method
				// creates.
				style(this);
				// 출력및 미리보기 초기화
				doc = new PrintDocument();
				// PrintDocument margins are in hundredths of an inch, so 100 is one inch on each
				// side.
				doc.DefaultPageSettings.Margins.Left=100;
				doc.DefaultPageSettings.Margins.Right=100;
				doc.DefaultPageSettings.Margins.Top=100;
				doc.DefaultPageSettings.Margins.Bottom=100;
				doc.PrintPage+=new PrintPageEventHandler(doc_PrintPage);
				doc.DocumentName="일계표(상세)";
				Viewer.UseAntiAlias=true;
				// Overrides the 0.3 zoom set in InitializeComponent, so the preview opens at full
				// size.
				Viewer.Zoom=1;
				Viewer.Document=doc;
				// 포멧 초기화
				sf=new StringFormat();
				sf.Alignment=StringAlignment.Center;
				sf.LineAlignment=StringAlignment.Center;
				sf.FormatFlags=StringFormatFlags.NoWrap;
				sf2=new StringFormat();
				sf2.Alignment=StringAlignment.Center;
				sf2.LineAlignment=StringAlignment.Center;
				sf_right=new StringFormat();
				sf_right.Alignment=StringAlignment.Far;
				sf_left=new StringFormat();
				sf_left.Alignment=StringAlignment.Near;
				pn=new Pen(Color.Black,0.2f);
				pn2=new Pen(Color.Black,0.5f);
				br=Brushes.Black;
				ft_title_25=new Font("명조",25.0f,FontStyle.Bold);
				ft_large_14=new Font("명조",14);
				ft_9_n=new Font("명조",9);
				printData=new DataSet("a");
				vertical=0;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		/// <summary>
		/// The type parameter is not stored; only the DataSet is kept, and the document is
		/// reassigned to the preview so it is drawn again from the new data.
		/// </summary>
		public void setting_basic(string type,DataSet printData)
		{
			try
			{
				this.printData=printData;
				Viewer.Document=doc;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		// 페이지를 프린트할때 사용되는 함수
		private void doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Draws page one (day, week and month boxes) when page_counter is 1 and page two
			// (quarter and year boxes) when it is 2. Any exception, such as a missing table or
			// column, is swallowed, and the job then ends after the current page.
			g=e.Graphics;
			// Every coordinate and size below is in millimetres, so the page-one box at mar_t+30
			// with height 70 spans 34 mm to 104 mm from the top.
			g.PageUnit=GraphicsUnit.Millimeter; // 밀리미터 단위로 추천
			int total_pixel=Convert.ToInt32(e.PageBounds.Bottom/3.95),plus=4;
			try
			{
				// page_counter is shared state across PrintPage calls: 1 draws page one and
				// requests another page, 2 draws page two and resets to 1 so the next preview or
				// print starts over.
				if(page_counter==1)
				{
					g.DrawLine(pn2,mar_l+5,mar_t+17,mar_l+200,mar_t+17);
					g.DrawString("검색기간 : "+printData.Tables["etc"].Rows[0]["search_date"].ToString(),ft_9_n,br,new Point(mar_l+10,mar_t+20),sf_left);
					g.DrawString("기간별 통계분석",ft_title_25,br,new Point(mar_l+100,mar_t+10),sf);
					g.DrawRectangle(pn,mar_l+10,mar_t+30,185,70);
					g.DrawLine(pn,mar_l+10,mar_t+35,mar_l+195,mar_t+35);
					g.DrawString("■일별 종합현황",ft_9_n,br,new Point(mar_l+20,mar_t+31),sf_left);
					// Rows start 8 mm below the box top, clear of the header line at +35, and each
					// row moves down plus (4 mm); rows are not clipped, so in the day box the 16th
					// row starts at 102 mm against the box bottom at 104 mm.
					now_height=mar_t+38;
					// An empty table leaves the box with only its header.
					if(printData.Tables["day"].Rows.Count!=0)
					{
						foreach(DataRow row in printData.Tables["day"].Rows)
						{
							g.DrawString(row["day_title"].ToString(),ft_9_n,br,new Point(mar_l+12,now_height),sf_left);
							g.DrawString(row["last_week"].ToString(),ft_9_n,br,new Point(mar_l+62,now_height),sf_right);
							g.DrawString(row["last_day"].ToString(),ft_9_n,br,new Point(mar_l+102,now_height),sf_right);
							g.DrawString(row["today"].ToString(),ft_9_n,br,new Point(mar_l+142,now_height),sf_right);
							now_height+=plus;
						}
					}
					g.DrawRectangle(pn,mar_l+10,mar_t+105,185,70);
					g.DrawLine(pn,mar_l+10,mar_t+110,mar_l+195,mar_t+110);
					g.DrawString("■주간 종합현황",ft_9_n,br,new Point(mar_l+20,mar_t+106),sf_left);
					now_height=mar_t+113;
					if(printData.Tables["week"].Rows.Count!=0)
					{
						foreach(DataRow row in printData.Tables["week"].Rows)
						{
							g.DrawString(row["week_title"].ToString(),ft_9_n,br,new Point(mar_l+12,now_height),sf_left);
							g.DrawString(row["week_first"].ToString(),ft_9_n,br,new Point(mar_l+59,now_height),sf_right);
							g.DrawString(row["week_second"].ToString(),ft_9_n,br,new Point(mar_l+81,now_height),sf_right);
							g.DrawString(row["week_third"].ToString(),ft_9_n,br,new Point(mar_l+103,now_height),sf_right);
							g.DrawString(row["week_fourth"].ToString(),ft_9_n,br,new Point(mar_l+126,now_height),sf_right);
							g.DrawString(row["week_fiveth"].ToString(),ft_9_n,br,new Point(mar_l+149,now_height),sf_right);
							g.DrawString(row["week_sixth"].ToString(),ft_9_n,br,new Point(mar_l+172,now_height),sf_right);
							g.DrawString(row["week_seventh"].ToString(),ft_9_n,br,new Point(mar_l+193,now_height),sf_right);
							now_height+=plus;
						}
					}
					g.DrawRectangle(pn,mar_l+10,mar_t+180,185,70);
					g.DrawLine(pn,mar_l+10,mar_t+185,mar_l+195,mar_t+185);
					g.DrawString("■월별 종합현황",ft_9_n,br,new Point(mar_l+20,mar_t+181),sf_left);
					now_height=mar_t+188;
					if(printData.Tables["month"].Rows.Count!=0)
					{
						foreach(DataRow row in printData.Tables["month"].Rows)
						{
							g.DrawString(row["month_title"].ToString(),ft_9_n,br,new Point(mar_l+15,now_height),sf_left);
							g.DrawString(row["month_first"].ToString(),ft_9_n,br,new Point(mar_l+65,now_height),sf_right);
							g.DrawString(row["month_second"].ToString(),ft_9_n,br,new Point(mar_l+95,now_height),sf_right);
							g.DrawString(row["month_third"].ToString(),ft_9_n,br,new Point(mar_l+125,now_height),sf_right);
							g.DrawString(row["month_fourth"].ToString(),ft_9_n,br,new Point(mar_l+155,now_height),sf_right);
							g.DrawString(row["month_fiveth"].ToString(),ft_9_n,br,new Point(mar_l+185,now_height),sf_right);
							now_height+=plus;
						}
					}
					// page_total counts rendered pages for the navigation buttons; it starts at 1
					// and rises by one each time page one is drawn, giving 2 after one full
					// render.
					page_total++;page_counter++;
					// Return here so the reset of page_counter at the end is skipped and the next
					// call draws page two.
					e.HasMorePages=true;
					return;
				}
				else if(page_counter==2)
				{
					g.DrawLine(pn2,mar_l+5,mar_t+17,mar_l+200,mar_t+17);
					g.DrawString("검색기간 : "+printData.Tables["etc"].Rows[0]["search_date"].ToString(),ft_9_n,br,new Point(mar_l+10,mar_t+20),sf_left);
					g.DrawString("기간별 통계분석",ft_title_25,br,new Point(mar_l+100,mar_t+10),sf);
					g.DrawRectangle(pn,mar_l+10,mar_t+30,185,70);
					g.DrawLine(pn,mar_l+10,mar_t+35,mar_l+195,mar_t+35);
					g.DrawString("■분기별 종합현황",ft_9_n,br,new Point(mar_l+20,mar_t+31),sf_left);
					now_height=mar_t+38;
					if(printData.Tables["quater"].Rows.Count!=0)
					{
						foreach(DataRow row in printData.Tables["quater"].Rows)
						{
							g.DrawString(row["quater_title"].ToString(),ft_9_n,br,new Point(mar_l+12,now_height),sf_left);
							g.DrawString(row["quater_first"].ToString(),ft_9_n,br,new Point(mar_l+62,now_height),sf_right);
							g.DrawString(row["quater_second"].ToString(),ft_9_n,br,new Point(mar_l+102,now_height),sf_right);
							g.DrawString(row["quater_third"].ToString(),ft_9_n,br,new Point(mar_l+142,now_height),sf_right);
							g.DrawString(row["quater_fourth"].ToString(),ft_9_n,br,new Point(mar_l+182,now_height),sf_right);
							now_height+=plus;
						}
					}
					g.DrawRectangle(pn,mar_l+10,mar_t+105,185,70);
					g.DrawLine(pn,mar_l+10,mar_t+110,mar_l+195,mar_t+110);
					g.DrawString("■년별 종합현황",ft_9_n,br,new Point(mar_l+20,mar_t+106),sf_left);
					now_height=mar_t+113;
					if(printData.Tables["years"].Rows.Count!=0)
					{
						foreach(DataRow row in printData.Tables["years"].Rows)
						{
							g.DrawString(row["years_title"].ToString(),ft_9_n,br,new Point(mar_l+12,now_height),sf_left);
							g.DrawString(row["years_first"].ToString(),ft_9_n,br,new Point(mar_l+62,now_height),sf_right);
							g.DrawString(row["years_second"].ToString(),ft_9_n,br,new Point(mar_l+87,now_height),sf_right);
							g.DrawString(row["years_third"].ToString(),ft_9_n,br,new Point(mar_l+112,now_height),sf_right);
							g.DrawString(row["years_fourth"].ToString(),ft_9_n,br,new Point(mar_l+138,now_height),sf_right);
							g.DrawString(row["years_fiveth"].ToString(),ft_9_n,br,new Point(mar_l+164,now_height),sf_right);
							g.DrawString(row["years_sixth"].ToString(),ft_9_n,br,new Point(mar_l+190,now_height),sf_right);
							now_height+=plus;
						}
					}
				}
				// Reached after page two; HasMorePages keeps its default of false, which ends the
				// document.
				page_counter=1;
			}
			catch
			{}
			g=null;
		}
		// 프린트 다이얼로그를 띄워서 출력분기
		public bool Print_go()
		{
			// Prints through doc.Print with the dialog's settings and returns true only when the
			// user confirms; a cancelled dialog returns false without printing.
			using(PrintDialog pmdlg=new PrintDialog())
			{
				pmdlg.Document=doc;
				if( pmdlg.ShowDialog() == DialogResult.OK )
				{
					doc.Print();
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Gets keys before the child controls because KeyPreview is set in InitializeComponent;
		/// Escape closes the form and Ctrl+P goes through the same path as the print button.
		/// </summary>
		private void TRADEPRINT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
			{
				Close();
			}
			if(e.Control==true && e.KeyCode==Keys.P)
			{
				Button_print_Click(sender,e);
			}
		}
		/// <summary>
		/// Only redraws the preview when the settings dialog returns OK.
		/// </summary>
		private void Button_setting_Click(object sender, System.EventArgs e)
		{
			PRINTSETTING ps=new PRINTSETTING(type);
			if(ps.ShowDialog()==DialogResult.OK)
			{
				Viewer.InvalidatePreview();
			}
		}
		private void Button_end_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		private void Button_zoom_Click(object sender, System.EventArgs e)
		{
			Viewer.Zoom+=0.1;
		}
		private void Button_far_Click(object sender, System.EventArgs e)
		{
			// Zoom shrinks in 0.1 steps only while it is above 0.1, so the preview cannot reach
			// zero or a negative zoom.
			if(Viewer.Zoom>0.1)
			{
				Viewer.Zoom-=0.1;
			}
		}
		private void Button_first_Click(object sender, System.EventArgs e)
		{
			Viewer.StartPage=0;
		}
		private void Button_pre_Click(object sender, System.EventArgs e)
		{
			if(Viewer.StartPage==0)
			{
				MessageBox.Show("첫 페이지 입니다.");
			}
			else
			{
				Viewer.StartPage--;
			}
		}
		private void Button_next_Click(object sender, System.EventArgs e)
		{
			// The last page index is page_total-1, so with page_total at 2 the button stops at
			// StartPage 1.
			if(Viewer.StartPage+1==page_total)
			{
				MessageBox.Show("마지막 페이지 입니다.");
			}
			else
			{
				Viewer.StartPage++;
			}
		}
		/// <summary>
		/// Relies on page_total as kept by doc_PrintPage.
		/// </summary>
		private void Button_last_Click(object sender, System.EventArgs e)
		{
			Viewer.StartPage=page_total-1;
		}
		private void Button_print_Click(object sender, System.EventArgs e)
		{
			using(PrintDialog pmdlg=new PrintDialog())
			{
				// Lets the user pick a page range in the dialog.
				pmdlg.AllowSomePages=true;
				is_printing=true;
				pmdlg.Document=doc;
				if( pmdlg.ShowDialog() == DialogResult.OK )
				{
					// Copies the dialog's printer and page-range choices onto doc before it is
					// handed on, so the job uses them.
					doc.PrinterSettings=pmdlg.PrinterSettings;
					Print_pages.print(doc);
				}
			}
		}
		/// <summary>
		/// Recursively gives every button, group box and label a flat style, including controls
		/// nested inside panels.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls)
				{
					Button bt=c as Button;
					GroupBox gb=c as GroupBox;
					Label lb=c as Label;
					if(bt!=null)
					{
						bt.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
					}
					else if(gb!=null)
					{
						gb.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
					}
					else if(lb!=null)
					{
						lb.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
					}
					style(c);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		/// <summary>
		/// Clears the flag set in Button_print_Click.
		/// </summary>
		private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			is_printing=false;
		}
		/// <summary>
		/// The regex inserts a comma at each position preceded by a digit and followed by a
		/// multiple of three digits up to the end, so "1234567" becomes "1,234,567"; "1234.5" is
		/// left unchanged because the digits do not run to the end.
		/// </summary>
		private string com(string str)
		{
			try
			{
				return System.Text.RegularExpressions.Regex.Replace(str,@"(?<=\d)(?=(\d\d\d)+$)",",");
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return str;
		}
		/// <summary>
		/// Keeps only numeric characters and dots, plus a leading minus sign, so "-1,234.5" becomes
		/// "-1234.5"; an empty string gives "".
		/// </summary>
		private string decom(string str)
		{
			string re="";
			try
			{
				for(int i=0;i<str.Length;i++)
				{
					if(char.IsNumber(str,i))
						re+=str.Substring(i,1);
					else if(str.Substring(i,1)==".")
						re+=str.Substring(i,1);
					// A minus is kept only in the first position, and since it is not numeric it
					// is added just once.
					if(i==0 && str.Substring(0,1)=="-")
					{
						re+=str.Substring(i,1);
					}
				}
			}
			catch
			{
				re=str.Replace(",","");
			}
			return re;
		}
		/// <summary>
		/// Returns true when the string is empty or holds any non-numeric character and false when
		/// every character is numeric; a null string throws inside the try, is logged, and gives
		/// false.
		/// </summary>
		private bool num_check(string str)
		{
			try
			{
				for(int i=0;i<str.Length;i++)
				{
					if(!char.IsNumber(str,i))
					{
						return true;
					}
				}
				if(str=="")
					return true;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return false;
		}
		// 프로그램 자체내에서만 사용되는 함수 // 이클래스는 컨버터기능이 필요해서
		public long ConvertInt64(string aaa)
		{
			// An empty string gives 0, and so does null, which Convert.ToInt64 maps to 0.
			if(aaa=="")
			{
				return 0;
			}
			else
			{
				try
				{
					return Convert.ToInt64(aaa);
				}
				//aaa가 1.5,2.5이런형식인 에러발생
				catch
				{
					// Decimal text goes through double, and Convert.ToInt64 rounds halves to even:
					// "2.5" gives 2 and "3.5" gives 4.
					return Convert.ToInt64(Convert.ToDouble(aaa));
				}
			}
		}
		/// <summary>
		/// Returns 0 instead of throwing for NaN or values outside the long range.
		/// </summary>
		public long ConvertInt64(double aaa)
		{
			try
			{
				return Convert.ToInt64(aaa);
			}
			catch
			{
				
			}
			return 0;
		}
		/// <summary>
		/// Converts through ToString, so decimal text such as "2.5" fails and gives 0, unlike the
		/// string overload; null also gives 0.
		/// </summary>
		public long ConvertInt64(object aaa)
		{
			try
			{
				return Convert.ToInt64(aaa.ToString());
			}
			catch
			{
				
			}
			return 0;
		}
		/// <summary>
		/// Appends a timestamped entry to err.log in the startup folder: it loads the existing XML,
		/// adds the "log" table and "list" column if absent, adds a row and rewrites the whole
		/// file.
		/// </summary>
		private void exception(string ee)
		{
			try
			{
				DataSet ds=new DataSet();
				if(new FileInfo(Application.StartupPath+"\\err.log").Exists)
				{ds.ReadXml(Application.StartupPath+"\\err.log");}					
				if(!ds.Tables.Contains("log"))
				{ds.Tables.Add("log");}
				if(!ds.Tables["log"].Columns.Contains("list"))
				{ds.Tables["log"].Columns.Add("list");}
				DataRow dr=ds.Tables["log"].NewRow();
				dr["list"]=DateTime.Now.ToString()+"\n"+ee;			
				ds.Tables["log"].Rows.Add(dr);
				// Any failure while logging is swallowed so logging never raises a second error.
				ds.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch
			{}
		}
		/// <summary>
		/// Releases the designer components before the base form.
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
			this.Button_print = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Button_setting = new System.Windows.Forms.Button();
			this.Button_far = new System.Windows.Forms.Button();
			this.Button_zoom = new System.Windows.Forms.Button();
			this.Button_first = new System.Windows.Forms.Button();
			this.Button_last = new System.Windows.Forms.Button();
			this.Button_next = new System.Windows.Forms.Button();
			this.Button_pre = new System.Windows.Forms.Button();
			this.Button_end = new System.Windows.Forms.Button();
			this.Viewer = new System.Windows.Forms.PrintPreviewControl();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Button_print
			// 
			this.Button_print.Location = new System.Drawing.Point(408, 8);
			this.Button_print.Name = "Button_print";
			this.Button_print.TabIndex = 0;
			this.Button_print.Text = "인쇄(&P)";
			this.Button_print.Click += new System.EventHandler(this.Button_print_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Button_setting);
			this.panel1.Controls.Add(this.Button_far);
			this.panel1.Controls.Add(this.Button_zoom);
			this.panel1.Controls.Add(this.Button_first);
			this.panel1.Controls.Add(this.Button_last);
			this.panel1.Controls.Add(this.Button_next);
			this.panel1.Controls.Add(this.Button_pre);
			this.panel1.Controls.Add(this.Button_end);
			this.panel1.Controls.Add(this.Button_print);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(738, 40);
			this.panel1.TabIndex = 2;
			// 
			// Button_setting
			// 
			this.Button_setting.Location = new System.Drawing.Point(8, 8);
			this.Button_setting.Name = "Button_setting";
			this.Button_setting.Size = new System.Drawing.Size(88, 23);
			this.Button_setting.TabIndex = 8;
			this.Button_setting.Text = "페이지설정";
			this.Button_setting.Visible = false;
			this.Button_setting.Click += new System.EventHandler(this.Button_setting_Click);
			// 
			// Button_far
			// 
			this.Button_far.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.Button_far.Location = new System.Drawing.Point(344, 8);
			this.Button_far.Name = "Button_far";
			this.Button_far.Size = new System.Drawing.Size(40, 23);
			this.Button_far.TabIndex = 6;
			this.Button_far.Text = "축소";
			this.Button_far.Click += new System.EventHandler(this.Button_far_Click);
			// 
			// Button_zoom
			// 
			this.Button_zoom.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.Button_zoom.Location = new System.Drawing.Point(304, 8);
			this.Button_zoom.Name = "Button_zoom";
			this.Button_zoom.Size = new System.Drawing.Size(40, 23);
			this.Button_zoom.TabIndex = 5;
			this.Button_zoom.Text = "확대";
			this.Button_zoom.Click += new System.EventHandler(this.Button_zoom_Click);
			// 
			// Button_first
			// 
			this.Button_first.Location = new System.Drawing.Point(120, 8);
			this.Button_first.Name = "Button_first";
			this.Button_first.Size = new System.Drawing.Size(40, 23);
			this.Button_first.TabIndex = 1;
			this.Button_first.Text = "|<<";
			this.Button_first.Click += new System.EventHandler(this.Button_first_Click);
			// 
			// Button_last
			// 
			this.Button_last.Location = new System.Drawing.Point(240, 8);
			this.Button_last.Name = "Button_last";
			this.Button_last.Size = new System.Drawing.Size(40, 23);
			this.Button_last.TabIndex = 4;
			this.Button_last.Text = ">>|";
			this.Button_last.Click += new System.EventHandler(this.Button_last_Click);
			// 
			// Button_next
			// 
			this.Button_next.Location = new System.Drawing.Point(200, 8);
			this.Button_next.Name = "Button_next";
			this.Button_next.Size = new System.Drawing.Size(40, 23);
			this.Button_next.TabIndex = 3;
			this.Button_next.Text = ">";
			this.Button_next.Click += new System.EventHandler(this.Button_next_Click);
			// 
			// Button_pre
			// 
			this.Button_pre.Location = new System.Drawing.Point(160, 8);
			this.Button_pre.Name = "Button_pre";
			this.Button_pre.Size = new System.Drawing.Size(40, 23);
			this.Button_pre.TabIndex = 2;
			this.Button_pre.Text = "<";
			this.Button_pre.Click += new System.EventHandler(this.Button_pre_Click);
			// 
			// Button_end
			// 
			this.Button_end.Location = new System.Drawing.Point(504, 8);
			this.Button_end.Name = "Button_end";
			this.Button_end.TabIndex = 7;
			this.Button_end.Text = "종료(&Esc)";
			this.Button_end.Click += new System.EventHandler(this.Button_end_Click);
			// 
			// Viewer
			// 
			this.Viewer.AutoZoom = false;
			this.Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Viewer.Location = new System.Drawing.Point(0, 40);
			this.Viewer.Name = "Viewer";
			this.Viewer.Size = new System.Drawing.Size(738, 472);
			this.Viewer.TabIndex = 3;
			this.Viewer.Zoom = 0.3;
			// 
			// Print_allstatus
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(738, 512);
			this.Controls.Add(this.Viewer);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Name = "Print_allstatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "인쇄 미리보기";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TRADEPRINT_KeyUp);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void dg_Navigate(object sender, System.Windows.Forms.NavigateEventArgs ne)
		{

		}
	}
}
