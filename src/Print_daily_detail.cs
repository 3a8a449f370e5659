/*
 * Renders a multi-section daily report from a DataSet onto a PrintDocument that a full-window
 * print preview displays, and sends it to a printer on request. The printing framework calls
 * doc_PrintPage once per page, and each call resumes from shared fields: part_now (which section:
 * header, sale, right, buy, give, inout_in, inout_out, bank, memo), unit_now (next row in that
 * section's table) and now_height (vertical cursor in millimetres). When a row leaves too little
 * space, the handler sets HasMorePages and returns, and the next call continues from the same row.
 * doc_EndPrint resets the section and row counters so the next preview or print starts again at
 * the header. setting_basic must supply the data before rendering, and the remaining members
 * handle zoom, page navigation, number formatting and error logging to err.log.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

namespace selvalin
{
	/// <summary>
	/// Print_daily_detail에 대한 요약 설명입니다.
	/// </summary>
	public class Print_daily_detail : System.Windows.Forms.Form
	{
		/// <summary>
		/// Passed to the PRINTSETTING dialog when the page-setup button is clicked.
		/// </summary>
		private string type;
		private string name;
		public bool pre = false;
		/// <summary>
		/// Source of every table doc_PrintPage reads: dt_memo, property, business, sale, right,
		/// buy, give, inout_in, inout_out, bank and all_result. setting_basic replaces the empty
		/// set created in the constructor.
		/// </summary>
		DataSet printData;
		/// <summary>
		/// Scratch row, reassigned before each group of cells is drawn.
		/// </summary>
		DataRow dr;
		public string user;
		private System.Windows.Forms.PrintPreviewControl Viewer;
		private System.Windows.Forms.Button Button_setting;
		private System.Drawing.Printing.PrintDocument doc;

		/// <summary>
		/// Graphics of the page being drawn, held only for the duration of one doc_PrintPage call.
		/// </summary>
		private System.Drawing.Graphics g;
		private System.Drawing.Font ft_title_25;
		private System.Drawing.Font ft_9_n;
		private System.Drawing.Font ft_large_14;
		private System.Drawing.Pen pn;
		private System.Drawing.Pen pn2;
		private System.Drawing.Brush br;
		private System.Drawing.StringFormat sf;
		private System.Drawing.StringFormat sf2;
		private System.Drawing.StringFormat sf_right;
		private System.Drawing.StringFormat sf_left;

		/// <summary>
		/// page_total starts at 1 and grows by one at each page break in doc_PrintPage; the next
		/// and last buttons use it to bound navigation.
		/// </summary>
		private int vertical = 0;
		private int page_total = 1;
		/// <summary>
		/// Together with part_now being 0, this gates the one-time header block; doc_EndPrint sets
		/// it back to 1.
		/// </summary>
		private int page_counter = 1;
		private int page_unit = 16;
		/// <summary>
		/// unit_now is the index of the next row to draw in the current section's table, and
		/// part_now is the current section (0 header through 8 memo). now_height is the y position
		/// in millimetres where the next row goes.
		/// </summary>
		private int unit_now = 0;
		private int part_now = 0;
		private int now_height = 0;

		private int zoom = 100;
		private System.Windows.Forms.Button Button_print;
		/// <summary>
		/// Set when the print dialog is opened and cleared by doc_EndPrint.
		/// </summary>
		private bool is_printing = false;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button Button_end;
		private System.Windows.Forms.Button Button_pre;
		private System.Windows.Forms.Button Button_next;
		private System.Windows.Forms.Button Button_last;
		private System.Windows.Forms.Button Button_first;
		private System.Windows.Forms.Button Button_zoom;
		private System.Windows.Forms.Button Button_far;
		/// <summary>
		/// Millimetre offsets added to the fixed coordinates of the layout; mar_t also sets the top
		/// position of each continuation page (mar_t+10).
		/// </summary>
		private int mar_t = 4;
		private int mar_l = 1;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Wires the print handlers and creates pens, fonts and string formats. Any exception is
		/// written to err.log instead of being thrown, so a failure leaves the form open with
		/// whatever was set up before it.
		/// </summary>
		public Print_daily_detail()
		{
			try
			{
				//
				// Windows Form 디자이너 지원에 필요합니다.
				//
				InitializeComponent();

				style(this);

				doc = new PrintDocument();
				// PageSettings margins are in hundredths of an inch, so 100 is one inch on each
				// side.
				doc.DefaultPageSettings.Margins.Left = 100;
				doc.DefaultPageSettings.Margins.Right = 100;
				doc.DefaultPageSettings.Margins.Top = 100;
				doc.DefaultPageSettings.Margins.Bottom = 100;

				//가는선 지정
				pn = new Pen(Color.Black,0.2F);
				//굵은선 지정
				pn2 = new Pen(Color.Black,0.5F);

				//생성자 초기화 부분에 핸들러를 연결한다.
				doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);			//PrintPage 핸들러
				// The preview control and the printer each run the document from start to end, and
				// this handler resets the section state after each run.
				doc.EndPrint += new PrintEventHandler(doc_EndPrint);
				doc.DocumentName = "일계표(상세)";

				Viewer.UseAntiAlias = true;
				// Replaces the 0.3 zoom set in InitializeComponent.
				Viewer.Zoom = 1;
				// Attaching the document to the preview is what causes doc_PrintPage to run when
				// the preview renders.
				Viewer.Document = this.doc;

				//붓 생성
				br = Brushes.Black;

				//폰트 생성
				ft_title_25 = new Font("명조",25,FontStyle.Bold);
				ft_large_14 = new Font("명조",14);
				ft_9_n = new Font("명조",9);

				//스타일 생성
				sf = new StringFormat();
				// Centred and non-wrapping, used for labels and for names inside table cells.
				sf.Alignment = StringAlignment.Center;		//수평스타일
				sf.LineAlignment = StringAlignment.Center;	//수직스타임
				sf.FormatFlags = StringFormatFlags.NoWrap;

				// Same centring as sf but allowed to wrap, used for the multi-line memo boxes.
				sf2 = new StringFormat();
				sf2.Alignment = StringAlignment.Center;		//수평스타일
				sf2.LineAlignment = StringAlignment.Center;	//수직스타임

				// Far alignment: when text is drawn at a Point, that point becomes the right edge
				// of the text, so amounts line up against a cell divider.
				sf_right = new StringFormat();
				sf_right.Alignment = StringAlignment.Far;		//수평스타일
				sf_right.LineAlignment = StringAlignment.Center;	//수직스타임

				sf_left = new StringFormat();
				sf_left.LineAlignment = StringAlignment.Center;		//수직스타임
				sf_left.Alignment = StringAlignment.Near;	//수평스타일

				//printData DataSet 생성
				printData = new DataSet("a");
				vertical = 0;
			}
			catch(Exception e)
			{
				// Constructor errors are logged and swallowed.
				exception(e.ToString());
			}
		}

		
		// basic setting
		public void setting_basic(string type, DataSet printData)
		{
			try
			{
				this.printData = printData;
				Viewer.Document = this.doc;
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}

		}

		/// <summary>
		/// Runs once per page as a resumable state machine. Each section block runs when part_now
		/// matches. If a section finishes, part_now is advanced in the same call so the next block
		/// below continues on the same page. If a row breaks the page, the method returns with
		/// HasMorePages set and later resumes at the same section and row.
		/// </summary>
		private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			g = e.Graphics;
			// All coordinates and sizes below are millimetres, including pen widths.
			g.PageUnit = GraphicsUnit.Millimeter;
		
			// PageBounds is in hundredths of an inch, and dividing by 3.95 converts roughly to
			// millimetres before 10 mm is kept free at the bottom. For a page 1169 units tall:
			// 1169/3.95 ≈ 295.9, which rounds to 296, giving maxHeight 286.
			int maxHeight = System.Convert.ToInt32(e.PageBounds.Bottom/3.95)-10;
			// Height of one table row in millimetres, matching the 5 mm cell rectangles.
			int card_height = 5;
			// Any exception, such as an empty dt_memo table or a misspelt column, is swallowed.
			// Drawing stops where it failed and no further page is requested.
			try
			{
				//1.first
				if(page_counter==1&&part_now==0)
				{
					// A 72×20 box with a 7 mm top strip split into five cells (15, 14, 15, 14 and
					// 14 mm wide), which the checked1..checked5 values below fill.
					g.DrawRectangle(pn, mar_l+126, mar_t+4, 72, 20);
					// Summary grid 194 mm wide: a 5 mm heading strip over two 5 mm data rows
					// starting at mar_t+41 and mar_t+46.
					g.DrawRectangle(pn, mar_l+5, mar_t+36, 194, 15);

					g.DrawLine(pn, mar_l+126, mar_t+11, mar_l+126+72, mar_t+11);
					g.DrawLine(pn, mar_l+126+15, mar_t+4, mar_l+126+15, mar_t+4+20);
					g.DrawLine(pn, mar_l+126+15+14, mar_t+4, mar_l+126+15+14, mar_t+4+20);
					g.DrawLine(pn, mar_l+126+15+14+15, mar_t+4, mar_l+126+15+14+15, mar_t+4+20);
					g.DrawLine(pn, mar_l+126+15+14+15+14, mar_t+4, mar_l+126+15+14+15+14, mar_t+4+20);

					g.DrawLine(pn, mar_l+5, mar_t+41, mar_l+5+194, mar_t+41);
					g.DrawLine(pn, mar_l+5, mar_t+46, mar_l+5+194, mar_t+46);
					g.DrawLine(pn, mar_l+5+17, mar_t+41, mar_l+5+17, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+41, mar_t+41, mar_l+5+41, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+56, mar_t+41, mar_l+5+56, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+80, mar_t+41, mar_l+5+80, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+95, mar_t+41, mar_l+5+95, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+95+24, mar_t+36, mar_l+5+95+24, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+95+24+15, mar_t+41, mar_l+5+95+24+15, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+95+24+15+24, mar_t+41, mar_l+5+95+24+15+24, mar_t+41+10);
					g.DrawLine(pn, mar_l+5+95+24+15+24+15, mar_t+41, mar_l+5+95+24+15+24+15, mar_t+41+10);


					g.DrawString("일계표(상세)", ft_title_25, br, new Point(mar_l+75, mar_t+6),sf);

					// Reads only the first row, so dt_memo needs at least one row or the page ends
					// here.
					dr = printData.Tables["dt_memo"].Rows[0];
					g.DrawString(dr["date"].ToString(), ft_large_14, br, new Point(mar_l+52, mar_t+20),sf);

					g.DrawString("[누적영업현황]", ft_9_n, br, new Point(mar_l+20, mar_t+32),sf);
					g.DrawString("자산현황(누적)", ft_9_n, br, new Point(mar_l+66, mar_t+39),sf);
					g.DrawString("영업활동현황(누적)", ft_9_n, br, new Point(mar_l+166-2, mar_t+39),sf);

					g.DrawString("현금", ft_9_n, br, new Point(mar_l+14, mar_t+44),sf);
					g.DrawString("미수금", ft_9_n, br, new Point(mar_l+14+14+26, mar_t+44),sf);
					g.DrawString("기타채권", ft_9_n, br, new Point(mar_l+14+14+26+39, mar_t+44),sf);
					g.DrawString("총매출액", ft_9_n, br, new Point(mar_l+14+14+26+39+39, mar_t+44),sf);
					g.DrawString("수금액", ft_9_n, br, new Point(mar_l+14+14+26+39+39+39, mar_t+44),sf);


					g.DrawString("은행", ft_9_n, br, new Point(mar_l+14, mar_t+49),sf);
					g.DrawString("미지급금", ft_9_n, br, new Point(mar_l+14+12+28, mar_t+49),sf);
					g.DrawString("기타채무", ft_9_n, br, new Point(mar_l+14+12+28+39, mar_t+49),sf);
					g.DrawString("총매입액", ft_9_n, br, new Point(mar_l+14+12+28+39+39, mar_t+49),sf);
					g.DrawString("지급액", ft_9_n, br, new Point(mar_l+14+12+28+39+39+39, mar_t+49),sf);

					dr = null;

					dr = printData.Tables["dt_memo"].Rows[0];
					// Each value is centred in the matching 6 mm-high cell of the top strip of the
					// check box.
					g.DrawString(dr["checked1"].ToString(), ft_9_n, br, new Rectangle(mar_l+126,mar_t+5,15,6),sf);
					g.DrawString(dr["checked2"].ToString(), ft_9_n, br, new Rectangle(mar_l+126+15,mar_t+5,14,6),sf);
					g.DrawString(dr["checked3"].ToString(), ft_9_n, br, new Rectangle(mar_l+126+15+14,mar_t+5,15,6),sf);
					g.DrawString(dr["checked4"].ToString(), ft_9_n, br, new Rectangle(mar_l+126+15+14+15,mar_t+5,14,6),sf);
					g.DrawString(dr["checked5"].ToString(), ft_9_n, br, new Rectangle(mar_l+126+15+14+15+14,mar_t+5,15,6),sf);


					dr = null;
					
					// Each amount ends at a cell divider because of sf_right with a Point. For
					// example, td_cash ends at mar_l+46 = 47 mm, just left of the second column.
					dr = printData.Tables["property"].Rows[0];
					g.DrawString(dr["td_cash"].ToString(), ft_9_n, br, new Point(mar_l+5+41, mar_t+44),sf_right);
					g.DrawString(dr["td_nright"].ToString(), ft_9_n, br, new Point(mar_l+5+80, mar_t+44),sf_right);
					g.DrawString(dr["td_bond"].ToString(), ft_9_n, br, new Point(mar_l+5+95+24, mar_t+44),sf_right);

					g.DrawString(dr["td_bank"].ToString(), ft_9_n, br, new Point(mar_l+5+41, mar_t+49),sf_right);
					g.DrawString(dr["td_ngive"].ToString(), ft_9_n, br, new Point(mar_l+5+80, mar_t+49),sf_right);
					g.DrawString(dr["td_debt"].ToString(), ft_9_n, br, new Point(mar_l+5+95+24, mar_t+49),sf_right);

					dr = null;
					
					dr = printData.Tables["business"].Rows[0];
					// Sales and purchase totals end at mar_l+163, and the collected and paid
					// amounts end at the right border, mar_l+199.
					g.DrawString(dr["b_stotal"].ToString(), ft_9_n, br, new Point(mar_l+5+95+24+15+24, mar_t+44),sf_right);
					g.DrawString(dr["b_right"].ToString(), ft_9_n, br, new Point(mar_l+199, mar_t+44),sf_right);
					g.DrawString(dr["b_btotal"].ToString(), ft_9_n, br, new Point(mar_l+5+95+24+15+24, mar_t+49),sf_right);
					g.DrawString(dr["b_give"].ToString(), ft_9_n, br, new Point(mar_l+199, mar_t+49),sf_right);


					// Moves straight on to the sale section so that it starts on the same first
					// page.
					part_now++;
				}
				//2.sale
				if(part_now==1)
				{
					// unit_now is 0 only when a section starts fresh, so a section continued on a
					// later page gets no repeated heading or column header.
					if(unit_now == 0)
					{
						g.DrawRectangle(pn, mar_l+5, mar_t+62, 194, 5);
						g.DrawLine(pn, mar_l+5+39, mar_t+62, mar_l+5+39, mar_t+62+5);
						g.DrawLine(pn, mar_l+5+39+39, mar_t+62, mar_l+5+39+39, mar_t+62+5);
						g.DrawLine(pn, mar_l+5+39+39+39, mar_t+62, mar_l+5+39+39+39, mar_t+62+5);
						g.DrawLine(pn, mar_l+5+39+39+39+39, mar_t+62, mar_l+5+39+39+39+39, mar_t+62+5);
						
						g.DrawString("[매출현황]", ft_9_n, br, new Point(mar_l+14+2, mar_t+58),sf);
						g.DrawString("거래처명", ft_9_n, br, new Point(mar_l+14+10, mar_t+65),sf);
						g.DrawString("매출금액", ft_9_n, br, new Point(mar_l+5+39+20, mar_t+65),sf);
						g.DrawString("결제액", ft_9_n, br, new Point(mar_l+5+39+39+20, mar_t+65),sf);
						g.DrawString("미결제액", ft_9_n, br, new Point(mar_l+5+39+39+39+19, mar_t+65),sf);
						g.DrawString("비고", ft_9_n, br, new Point(mar_l+5+39+39+39+39+20, mar_t+65),sf);

						// Absolute start of the first data row, just below the column header:
						// mar_t+62+5 = 71 when mar_t is 4.
						now_height = 71;
					}

					//1.render
					//거래처 라인
					while(unit_now < printData.Tables["sale"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["sale"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+39+5, now_height, 39-1, 5);


						g.DrawString(dr["ds_onames"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ds_total_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["ds_right_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["ds_nright_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["ds_memo"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+39+5, now_height, 39-1, 5),sf);

						// The row is already drawn when this runs. If fewer than three rows of
						// space (15 mm) would remain, the page ends. With maxHeight 286, a row at
						// 271 triggers the break because 271+15 = 286. The next page starts at
						// mar_t+10 = 14 with the following row.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;

							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.거래처 합계
					if(unit_now>=printData.Tables["sale"].Rows.Count)
					{
						// This runs only after every row has been drawn. An empty section still
						// gets its total row, so part_now moves on to the next section.
						dr = null;
						// Section totals come from the single row of all_result. If the page broke
						// right after the last row, this total is the first thing drawn on the new
						// page.
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+39+5, now_height, 39-1, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ar_sprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["ar_srprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["ar_snrprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+5, now_height, 39, 5),sf_right);

						// Leaves one empty row height as a gap before the next section's heading.
						now_height += card_height * 2;

						// Resetting unit_now to 0 is what makes the next section draw its heading
						// and column header.
						unit_now = 0;
						part_now++;
					}

				}
				//3.right
				if(part_now==2)
				{
					// The heading sits at now_height, and the column header starts 4 mm below it.
					// Header labels are centred 3 mm into the 5 mm header row.
					if(unit_now == 0)
					{
						g.DrawString("[수금현황]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						// Width 189+5 = 194 mm, the same as the sale table, split into name,
						// amount and a wide remark column.
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 5);
						g.DrawLine(pn, mar_l+5+39, now_height, mar_l+5+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39, now_height, mar_l+5+39+39, now_height+5);

						g.DrawString("거래처명", ft_9_n, br, new Point(mar_l+14+10, now_height+3),sf);
						g.DrawString("결제액", ft_9_n, br, new Point(mar_l+5+39+20, now_height+3),sf);
						g.DrawString("비고", ft_9_n, br, new Point(mar_l+5+39+39+39+19, now_height+3),sf);

						now_height += card_height;
					}

					//1.render
					//거래처 라인
					while(unit_now < printData.Tables["right"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["right"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						// The remark column spans 194-39-39 = 116 mm and is left-aligned, so long
						// text starts at the cell edge.
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);


						g.DrawString(dr["onames"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["right_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["memo"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 194-39-39, 5),sf_left);
			
						// Uses the same three-row reserve as the other sections, which leaves room
						// for the total row on this page.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;
							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.거래처 합계
					if(unit_now>=printData.Tables["right"].Rows.Count)
					{
						dr = null;
						// Only the amount total is filled; the remark cell of the total row stays
						// empty.
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ar_rprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						now_height += card_height * 2;
						unit_now = 0;
						part_now++;
					}
				}
				//4.buy
				if(part_now==3)
				{
					// Purchase section, laid out in five 39 mm columns like the sale section.
					if(unit_now == 0)
					{
						g.DrawString("[매입현황]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 5);
						g.DrawLine(pn, mar_l+5+39, now_height, mar_l+5+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39, now_height, mar_l+5+39+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39+39, now_height, mar_l+5+39+39+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39+39+39, now_height, mar_l+5+39+39+39+39, now_height+5);

						g.DrawString("거래처명", ft_9_n, br, new Point(mar_l+14+10, now_height+3),sf);
						g.DrawString("매입금액", ft_9_n, br, new Point(mar_l+5+39+20, now_height+3),sf);
						g.DrawString("결제액", ft_9_n, br, new Point(mar_l+5+39+39+20, now_height+3),sf);
						g.DrawString("미결제액", ft_9_n, br, new Point(mar_l+5+39+39+39+19, now_height+3),sf);
						g.DrawString("비고", ft_9_n, br, new Point(mar_l+5+39+39+39+39+20, now_height+3),sf);

						now_height += card_height;
					}

					//1.render
					//거래처 라인
					while(unit_now < printData.Tables["buy"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["buy"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+39+5, now_height, 39-1, 5);


						g.DrawString(dr["db_onames"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["db_total_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["db_right_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["db_nright_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["db_memo"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+39+5, now_height, 39-1, 5),sf);

						// Same break rule: at least 15 mm must remain below the row just drawn, or
						// the page ends.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;

							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.거래처 합계
					if(unit_now>=printData.Tables["buy"].Rows.Count)
					{
						dr = null;
						// Three purchase totals from all_result fill the amount columns; the last
						// column stays blank.
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+39+5, now_height, 39-1, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ar_bprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["ar_brprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["ar_bnrprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+5, now_height, 39, 5),sf_right);
					
						now_height += card_height * 2;
						unit_now = 0;
						part_now++;
					}
				}
				//5.give
				if(part_now==4)
				{
					// Payment section, with the same three-column layout as the right section.
					if(unit_now == 0)
					{
						g.DrawString("[지급현황]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 5);
						g.DrawLine(pn, mar_l+5+39, now_height, mar_l+5+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39, now_height, mar_l+5+39+39, now_height+5);

						g.DrawString("거래처명", ft_9_n, br, new Point(mar_l+14+10, now_height+3),sf);
						g.DrawString("결제액", ft_9_n, br, new Point(mar_l+5+39+20, now_height+3),sf);
						g.DrawString("비고", ft_9_n, br, new Point(mar_l+5+39+39+39+19, now_height+3),sf);
						

						now_height += card_height;
					}

					//1.render
					//거래처 라인
					while(unit_now < printData.Tables["give"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["give"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);


						g.DrawString(dr["dg_onames"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["dg_right_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["dg_memo"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 194-39-39, 5),sf_left);
			
						// Same break rule as the other row loops.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;
							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.거래처 합계
					if(unit_now>=printData.Tables["give"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ar_gprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						now_height += card_height * 2;
						unit_now = 0;
						part_now++;
					}
				}
				//6.inout_in
				if(part_now==5)
				{
					// Other-income section, filled from inout_in with a name, total price and
					// remark per row.
					if(unit_now == 0)
					{
						g.DrawString("[기타입금현황]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 5);
						g.DrawLine(pn, mar_l+5+39, now_height, mar_l+5+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39, now_height, mar_l+5+39+39, now_height+5);

						g.DrawString("거래처명", ft_9_n, br, new Point(mar_l+14+10, now_height+3),sf);
						g.DrawString("결제액", ft_9_n, br, new Point(mar_l+5+39+20, now_height+3),sf);
						g.DrawString("비고", ft_9_n, br, new Point(mar_l+5+39+39+39+19, now_height+3),sf);

						now_height += card_height;
					}

					//1.render
					//거래처 라인
					while(unit_now < printData.Tables["inout_in"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["inout_in"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);


						g.DrawString(dr["di_iname"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["di_total_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["di_memo"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 194-39-39, 5),sf_left);
			
						// Same break rule as the other row loops.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;
							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.거래처 합계
					if(unit_now>=printData.Tables["inout_in"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ar_inprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						now_height += card_height * 2;
						unit_now = 0;
						part_now++;
					}
				}
				//7.inout_out
				if(part_now==6)
				{
					// Other-expense section, filled from inout_out and laid out like the
					// other-income section.
					if(unit_now == 0)
					{
						g.DrawString("[기타출금현황]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 5);
						g.DrawLine(pn, mar_l+5+39, now_height, mar_l+5+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39, now_height, mar_l+5+39+39, now_height+5);

						g.DrawString("거래처명", ft_9_n, br, new Point(mar_l+14+10, now_height+3),sf);
						g.DrawString("결제액", ft_9_n, br, new Point(mar_l+5+39+20, now_height+3),sf);
						g.DrawString("비고", ft_9_n, br, new Point(mar_l+5+39+39+39+19, now_height+3),sf);

						now_height += card_height;
					}

					//1.render
					//거래처 라인
					while(unit_now < printData.Tables["inout_out"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["inout_out"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);


						g.DrawString(dr["do_iname"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["do_total_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						g.DrawString(dr["do_memo"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 194-39-39, 5),sf_left);
			
						// Same break rule as the other row loops.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;
							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.거래처 합계
					if(unit_now>=printData.Tables["inout_out"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 194-39-39, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39, 5),sf);
						g.DrawString(dr["ar_outprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+39, now_height, 39, 5),sf_right);
						now_height += card_height * 2;
						unit_now = 0;
						part_now++;
					}
				}
				//8.bank
				if(part_now==7)
				{
					// Account-balance section. The first column merges two 39 mm columns (78 mm)
					// for the account name, followed by in, out and balance columns.
					if(unit_now == 0)
					{
						g.DrawString("[계좌별잔고]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 5);
						g.DrawLine(pn, mar_l+5+39+39, now_height, mar_l+5+39+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39+39, now_height, mar_l+5+39+39+39, now_height+5);
						g.DrawLine(pn, mar_l+5+39+39+39+39, now_height, mar_l+5+39+39+39+39, now_height+5);

						g.DrawString("계좌명", ft_9_n, br, new Point(mar_l+5+39, now_height+3),sf);
						g.DrawString("입금액", ft_9_n, br, new Point(mar_l+5+39+39+20, now_height+3),sf);
						g.DrawString("출금액", ft_9_n, br, new Point(mar_l+5+39+39+39+19, now_height+3),sf);
						g.DrawString("잔액", ft_9_n, br, new Point(mar_l+5+39+39+39+39+20, now_height+3),sf);

						now_height += card_height;
					}

					//1.render
					//계좌 라인
					while(unit_now < printData.Tables["bank"].Rows.Count)
					{
						dr = null;
						dr = printData.Tables["bank"].Rows[unit_now];
						g.DrawRectangle(pn, mar_l+5, now_height, 39+39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+39+5, now_height, 39-1, 5);


						g.DrawString(dr["bank_name"].ToString(), ft_9_n, br, new Rectangle(mar_l+5, now_height, 39+39, 5),sf);
						g.DrawString(dr["bank_in_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["bank_out_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+5, now_height, 39, 5),sf_right);
						// The balance is centred with sf, while the in and out amounts are
						// right-aligned.
						g.DrawString(dr["bank_remain_price"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+39+5, now_height, 39-1, 5),sf);
			
						// Same break rule as the other row loops.
						if ((now_height+card_height*3) >= maxHeight)
						{
							unit_now++;
							page_total++;
							now_height = mar_t+10;
							e.HasMorePages = true;
							return;
						}
						else
						{
							unit_now++;
							now_height += card_height;
						}
					}

					//2.계좌 합계
					if(unit_now>=printData.Tables["bank"].Rows.Count)
					{
						dr = null;
						// Bank totals are taken from the ar_bank columns of all_result.
						dr = printData.Tables["all_result"].Rows[0];
						g.DrawRectangle(pn, mar_l+5, now_height, 39+39, 5);
						g.DrawRectangle(pn, mar_l+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+5, now_height, 39, 5);
						g.DrawRectangle(pn, mar_l+39+39+39+39+5, now_height, 39-1, 5);

						g.DrawString("합계", ft_9_n, br, new Rectangle(mar_l+5, now_height, 39+39, 5),sf);
						g.DrawString(dr["ar_bankinprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["ar_bankoutprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+5, now_height, 39, 5),sf_right);
						g.DrawString(dr["ar_bankresultprice"].ToString(), ft_9_n, br, new Rectangle(mar_l+39+39+39+39+5, now_height, 39-1, 5),sf);
			
						now_height += card_height * 2;
						unit_now = 0;
						part_now++;
					}
				}
				//9.memo
				if(part_now==8)
				{
					// The memo block is 4 mm of heading plus a 30 mm box. Unless 8 rows (40 mm)
					// remain, the page ends empty of it, and the next call, with part_now still 8,
					// draws it at the top of the new page. Because part_now is not advanced after
					// drawing and HasMorePages stays false, this is the last page.
					if ((now_height+card_height*8) >= maxHeight)
					{
						page_total++;
						now_height = mar_t+10;
						e.HasMorePages = true;
						return;
					}
					else
					{
						g.DrawString("[메모]", ft_9_n, br, new Point(mar_l+14+2, now_height),sf);
						now_height += 4;
						// One 194×30 box split into three columns at 65 and 129 mm from its left
						// edge.
						g.DrawRectangle(pn, mar_l+5, now_height, 189+5, 15+15);
						g.DrawLine(pn, mar_l+5+65, now_height, mar_l+5+65, now_height+15+15);
						g.DrawLine(pn, mar_l+5+65+64, now_height, mar_l+5+65+64, now_height+15+15);

						dr = null;
						dr = printData.Tables["dt_memo"].Rows[0];
						// Each memo is wrapped by sf2 inside a 64×28 area inset 1 mm from its
						// cell.
						g.DrawString(dr["dd_memo1"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+1, now_height+1, 64, 28), sf2);
						g.DrawString(dr["dd_memo2"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+65+1, now_height+1, 64, 28), sf2);
						g.DrawString(dr["dd_memo3"].ToString(), ft_9_n, br, new Rectangle(mar_l+5+65+64+1, now_height+1, 64, 28), sf2);
					}
				}

			}
			catch
			{
			}

			// Drops the reference to the page's Graphics, which is only valid during this event.
			g = null;
		}
		
		/// <summary>
		/// Shows a print dialog bound to doc and prints on OK. Returns true only in that case and
		/// false when the dialog is cancelled.
		/// </summary>
		public bool Print_go()
		{	
			using(PrintDialog pd = new PrintDialog())
			{
				pd.Document = doc;
				if(pd.ShowDialog() == DialogResult.OK){
					doc.Print();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// KeyPreview is set on the form, so these keys reach this handler even when a child
		/// control has focus. Escape closes the form, and Ctrl+P acts like the print button.
		/// </summary>
		private void TRADEPRINT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
			{
				this.Close();
			}
			if(e.Control && e.KeyCode == Keys.P)
			{
				Button_print_Click(sender, e);
			}
		}

		/// <summary>
		/// After the settings dialog is confirmed, InvalidatePreview makes the preview run the
		/// document again, so the page layout is recomputed through doc_PrintPage.
		/// </summary>
		private void Button_setting_Click(object sender, System.EventArgs e)
		{
			PRINTSETTING rs = new PRINTSETTING(type);
			if(rs.ShowDialog()==DialogResult.OK)
			{
				this.Viewer.InvalidatePreview();
			}
		}

		private void Button_end_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Button_zoom_Click(object sender, System.EventArgs e)
		{
			// Each click adds 0.1 to the preview scale.
			this.Viewer.Zoom+=0.1;
		}

		private void Button_far_Click(object sender, System.EventArgs e)
		{
			// Only subtracts while the zoom exceeds 0.1, so the result stays above zero.
			if(this.Viewer.Zoom>0.1)
				this.Viewer.Zoom-=0.1;
		}

		private void Button_first_Click(object sender, System.EventArgs e)
		{
			this.Viewer.StartPage = 0;
		}

		private void Button_pre_Click(object sender, System.EventArgs e)
		{
			// StartPage is zero-based, so 0 is the first page.
			if(this.Viewer.StartPage==0)
			{
				MessageBox.Show("첫 페이지 입니다.");
			}
			else
				this.Viewer.StartPage = this.Viewer.StartPage-1;
		}

		private void Button_next_Click(object sender, System.EventArgs e)
		{
			// Stops at page_total-1, the last page index by the count doc_PrintPage built.
			if(this.Viewer.StartPage+1==page_total)
			{
				MessageBox.Show("마지막 페이지 입니다.");
			}
			else
				this.Viewer.StartPage = this.Viewer.StartPage+1;
		}

		private void Button_last_Click(object sender, System.EventArgs e)
		{
			// Jumps to the zero-based index of the last counted page.
			this.Viewer.StartPage = page_total-1;
		}

		/// <summary>
		/// Lets the user pick a page range and printer, copies those settings onto doc, then hands
		/// doc to Print_pages.print.
		/// </summary>
		private void Button_print_Click(object sender, System.EventArgs e)
		{
			using(PrintDialog pd = new PrintDialog())
			{
				pd.AllowSomePages = true;
				is_printing = true;

				pd.Document = doc;
				if(pd.ShowDialog() == DialogResult.OK){
					doc.PrinterSettings = pd.PrinterSettings;
					Print_pages.print(doc);
				}
			}
		}

		//스타일 변경
		private void style(Control parent)
		{
			try
			{
				foreach(Control control in parent.Controls)
				{
					Button obj_button = control as Button;
					GroupBox obj_group = control as GroupBox;
					Label obj_label = control as Label;

					if (obj_button != null)
					{
						obj_button.FlatStyle = FlatStyle.System;
					}
					else if (obj_group != null)
					{
						obj_group.FlatStyle = FlatStyle.System;
					}
					else if (obj_label != null)
					{
						obj_label.FlatStyle = FlatStyle.System;
					}
					style(control);
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}

		/// <summary>
		/// Resets the section and row cursors so the next preview or print starts again at the
		/// header. now_height needs no reset here because the sale section sets it when it starts.
		/// </summary>
		private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			is_printing = false;
			page_counter = 1;
			unit_now = 0;
			part_now = 0;
		}

		//str를 1000단위 구분으로 변환
		private string com(string str)
		{
			try
			{
				//1000단위로 구분 해 줌.
				return Regex.Replace(str,@"(?<=\d)(?=(\d\d\d)+$)",",");
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return str;
		}

		//str를 1000단위 구분 해제 시켜줌
		private string decom(string str)
		{
			string decom = "";
			try
			{
				for(int s = 0; s < str.Length; s++)
				{
					if(Char.IsNumber(str, s))
					{
						decom += str.Substring(s,1);
					}
					else if(str.Substring(s,1) == ".")
					{
						decom += str.Substring(s,1);
					}
					if(s == 0 && str.Substring(0,1) == "-")
					{
						decom += str.Substring(s,1);
					}
				}
			}
			catch
			{
				decom = str.Replace(",","");
			}
			return decom;
		}

		//num_check 숫자가 아니면 true.
		//숫자면 false를 반환함.
		private bool num_check(string str)
		{
			try
			{
				for(int s = 0; s < str.Length; s++)
				{
					if(! char.IsNumber(str, s))
					{
						return true;
					}
				}
				if(str == "")
				{
					return true;
				}
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
			return false;
		}

		//변수형 변환 함수
		public Int64 ConvertInt64(string aaa)
		{
			if(aaa == "")
				return 0;

			Int64 aab;
			try
			{
				aab = System.Convert.ToInt64(aaa);
			}
			catch
			{
				aab = System.Convert.ToInt64(System.Convert.ToDouble(aaa));
			}
			return aab;
		}
		public Int64 ConvertInt64(double aaa)
		{
			Int64 aab;
			try
			{
				// NaN or a value outside the Int64 range throws inside the conversion, and the
				// catch returns 0.
				aab = System.Convert.ToInt64(aaa);
			}
			catch
			{
				aab = 0;
			}
			return aab;
		}
		public Int64 ConvertInt64(object aaa)
		{
			Int64 aab;
			try
			{
				// Converts through ToString and accepts integer text only, so "12.5", a null
				// argument or an out-of-range value all give 0.
				aab = System.Convert.ToInt64(aaa.ToString());
			}
			catch
			{
				aab = 0;
			}
			return aab;
		}


		//예외처리 err.log생성
		private void exception(string ee)
		{
			try
			{
				DataSet ds = new DataSet();
				if(new FileInfo(Application.StartupPath + "\\err.log").Exists )
				{
					ds.ReadXml(Application.StartupPath+"\\err.log");
				}

				if(!ds.Tables.Contains("log"))
				{
					ds.Tables.Add("log");
				}

				if(!ds.Tables["log"].Columns.Contains("list"))
				{
					ds.Tables["log"].Columns.Add("list");
				}

				DataRow rele = ds.Tables["log"].NewRow();
				// The entry is the current time, a newline and the exception text.
				rele["list"] = DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(rele);
				ds.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch
			{

			}
		}


		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not during
			// finalisation.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너 생성 코드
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
			this.Button_far.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(129)));
			this.Button_far.Location = new System.Drawing.Point(344, 8);
			this.Button_far.Name = "Button_far";
			this.Button_far.Size = new System.Drawing.Size(40, 23);
			this.Button_far.TabIndex = 6;
			this.Button_far.Text = "축소";
			this.Button_far.Click += new System.EventHandler(this.Button_far_Click);
			// 
			// Button_zoom
			// 
			this.Button_zoom.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(129)));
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
			// Print_daily_detail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(738, 512);
			this.Controls.Add(this.Viewer);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Name = "Print_daily_detail";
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
