/*
 * Shows a print preview of a quotation or order sheet and prints it from a caller-supplied DataSet
 * with the tables "others", "users" and "products". The caller passes the sheet type and data to
 * setting_basic. That method calls setting_basic22, which reads probe.xml through print_setting to
 * get the drawing origin and then works out page_total. During both preview and printing,
 * doc_PrintPage draws one page per call: a fixed millimetre grid, the header values and up to
 * page_unit product rows. The paging fields unit_now, page_counter and page_now carry state from
 * one call to the next, and doc_EndPrint resets them so every pass starts again at row 0. print
 * sets a page range in a PrintDialog and hands the document on; caught errors are appended to
 * err.log through exception.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.IO;

namespace selvalin
{
	/// <summary>
	/// Print_order에 대한 요약 설명입니다.
	/// </summary>
	public class Print_order : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets up the print objects, pens, string formats and fonts once; the sheet's data and
		/// layout settings arrive later through setting_basic.
		/// </summary>
		public Print_order()
		{
			try
			{
				//
				// Windows Form 디자이너 지원을 위해 필요합니다.
				//
				InitializeComponent();
				// Walks the whole control tree recursively so that every nested button, group box
				// and label gets the system flat style.
				style(this);

				//프린트 다큐먼트 초기화 및 만들기 시작
				doc = new PrintDocument();
				ps = new PrintDialog();
				ps.Document = doc;
				// PrintPage draws each page; EndPrint clears the shared paging counters, so the
				// next preview or print pass begins again at the first product row.
				this.doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.doc_PrintPage);
				this.doc.EndPrint +=new PrintEventHandler(doc_EndPrint);
				doc.DocumentName="견적서";
				// Margins are in hundredths of an inch, so 100 is one inch per side; doc_PrintPage
				// places everything from mar_l/mar_t and does not read MarginBounds.
				margins = new Margins(100,100,100,100);
				doc.DefaultPageSettings.Margins = margins;
				Viewer.UseAntiAlias = true;
				Viewer.Zoom = 1.0d;
				Viewer.Document = doc;
				sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf_2 = new StringFormat();
				sf_2.Trimming = StringTrimming.EllipsisCharacter;
				sf_2.FormatFlags = StringFormatFlags.NoWrap;
				sf_2.LineAlignment = StringAlignment.Center;
				sf_right = new StringFormat();
				sf_right.Alignment = StringAlignment.Far;
				sf_2right = new StringFormat();
				sf_2right.Alignment = StringAlignment.Far;
				sf_2right.FormatFlags = StringFormatFlags.NoWrap;
				sf_2right.LineAlignment = StringAlignment.Center;
				sf_left = new StringFormat();
				sf_left.Alignment = StringAlignment.Near;
				pn = new Pen(Color.Black,0.2f);
				pn2 = new Pen(Color.Black,0.5f);
				br = Brushes.Black;
				// Converts points to millimetres (pt × 25.4 / 72) because world units are
				// millimetres under the transform in doc_PrintPage; for example 12 pt becomes
				// about 4.23 mm.
				ft_title = new Font("바탕",24.0f*25.4f/72f,GraphicsUnit.World);
				ft_large = new Font("바탕",18.0f*25.4f/72f,FontStyle.Bold,GraphicsUnit.World);
				ft = new Font("바탕",12.0f*25.4f/72f,GraphicsUnit.World);
				ftb = new Font("바탕",12.0f*25.4f/72f,FontStyle.Bold,GraphicsUnit.World);
				fta = new Font("바탕",11.0f*25.4f/72f,FontStyle.Bold,GraphicsUnit.World);
				ftc = new Font("바탕",10.0f*25.4f/72f,GraphicsUnit.World);
				ftd = new Font("바탕",11.0f*25.4f/72f,GraphicsUnit.World);
				// Empty placeholder; setting_basic replaces it with the caller's DataSet.
				printData = new DataSet("a");
				vertical = 0;
			}
			catch(Exception r_e)
			{
				exception(r_e.ToString());
			}
			//프린트 다큐먼트 초기화 및 만들기 완료
		}
		// 파일 읽고 출력하기 위한 함수.
		public void setting_basic(string type,DataSet printData)
		{
			// Builds the empty config and printsetting tables, attaches printsetting to the
			// caller's DataSet (which changes that DataSet), stores the type and data, then loads
			// settings and the page count through setting_basic22.
			try
			{
				//DataSet에서 세금계산서 출력 관련 정보를 불러오고 옵션에 맞게 출력함
				ds_statement = new DataSet();
				dt_config = new DataTable("config");
				dt_config.Columns.Add("colors");
				dt_config.Columns.Add("tranuser");
				dt_config.Columns.Add("taxuser");
				dt_config.Columns.Add("tranpage");
				dt_config.Columns.Add("tranpreview");
				dt_config.Columns.Add("trantool");
				dt_config.Columns.Add("trannumber");
				dt_config.Columns.Add("taxpreview");
				dt_config.Columns.Add("taxtool2");
				dt_config.Columns.Add("taxtool");
				dt_config.Columns.Add("taxnumber");
				dt_config.Columns.Add("tranaccepter");
				dt_print = new DataTable("printsetting");
				dt_print.Columns.Add("font");
				dt_print.Columns.Add("fontsize");
				dt_print.Columns.Add("p_code");
				dt_print.Columns.Add("p_name");
				dt_print.Columns.Add("p_stan");
				dt_print.Columns.Add("p_dstan");
				dt_print.Columns.Add("p_unit");
				dt_print.Columns.Add("p_count");
				dt_print.Columns.Add("p_price");
				dt_print.Columns.Add("p_gong");
				dt_print.Columns.Add("p_tax");
				dt_print.Columns.Add("p_memo");

				// A DataSet cannot hold two tables with the same name, so a printsetting table
				// left by an earlier call is removed before the new one is added.
				if(printData.Tables.Contains("printsetting"))
				{
					printData.Tables.Remove("printsetting");
				}
				
				printData.Tables.Add(dt_print);
				this.type = type;
				this.printData = printData;
				setting_basic22();
			}
			catch(Exception e)
			{ exception(e.ToString()); }
		}

		private void print_setting()
		{
			// Makes sure each settings table has exactly one row of blank strings, so the Rows[0]
			// assignments below always have a row to write to.
			if(dt_config.Rows.Count == 0)
			{
				DataRow dr = dt_config.NewRow();
				
				for(int i = 0; i < dt_config.Columns.Count; i++)
				{
					dr[i] = "";
				}

				dt_config.Rows.Add(dr);
			}
			
			if(dt_print.Rows.Count == 0)
			{
				DataRow dr = dt_print.NewRow();
				
				for(int i = 0; i < dt_print.Columns.Count; i++)
				{
					dr[i] = "";
				}

				dt_print.Rows.Add(dr);
			}
			//설정 정보가 있나 확인
			
			try
			{
				DataSet ds = new DataSet("aaa");
				// probe.xml must provide the tables print, office, basic and tran. If any required
				// value is missing, the catch below logs it and skips the remaining reads, so
				// those fields keep their earlier values.
				ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");
				this.top = Convert.ToInt32(ds.Tables["print"].Rows[0]["top"].ToString());
				this.buttom = Convert.ToInt32(ds.Tables["print"].Rows[0]["buttom"].ToString());
				this.left = Convert.ToInt32(ds.Tables["print"].Rows[0]["left"].ToString());
				this.right = Convert.ToInt32(ds.Tables["print"].Rows[0]["right"].ToString());
				this.margin_top = Convert.ToInt32(ds.Tables["print"].Rows[0]["margin_top"].ToString());
				this.margin_left = Convert.ToInt32(ds.Tables["print"].Rows[0]["margin_left"].ToString());
				
				// tax_margin_top is optional; when it is missing, the previous value (0 at first)
				// stays.
				try{ this.tax_margin_top = Convert.ToInt32(ds.Tables["print"].Rows[0]["tax_margin_top"].ToString()); }
				catch{};
				
				// When the value is missing, tax_margin_left keeps its initial 25.
				try{ this.tax_margin_left = Convert.ToInt32(ds.Tables["print"].Rows[0]["tax_margin_left"].ToString()); }
				catch{ tax_margin_left = tax_margin_left;};
				//세금계산서 좀 조정해시라고 해서 옵션에 추가-2009.01.08

				this.pre = Convert.ToBoolean(ds.Tables["print"].Rows[0]["preview"].ToString());
				// Finds the office whose num equals basic.select; if several match, the last one
				// wins, and if none match, name is left unchanged. name later becomes part of the
				// register file name.
				for(int i = 0; i < ds.Tables["office"].Rows.Count; i++)
				{
					if(ds.Tables["basic"].Rows[0]["select"].ToString() == ds.Tables["office"].Rows[i]["num"].ToString())
					{
						//지정된 사업장을 찾아 사업자의 정보를 name에 저장
						name = ds.Tables["office"].Rows[i]["name"].ToString();
					}
				}
				
				dt_config.Rows[0]["colors"] = ds.Tables["print"].Rows[0]["colors"].ToString();
				dt_config.Rows[0]["tranuser"] = ds.Tables["tran"].Rows[0]["tranuser"].ToString();
				dt_config.Rows[0]["tranpage"] = ds.Tables["tran"].Rows[0]["tranpage"].ToString();
				dt_config.Rows[0]["tranpreview"] = ds.Tables["tran"].Rows[0]["tranpreview"].ToString();
				dt_config.Rows[0]["trantool"] = ds.Tables["tran"].Rows[0]["trantool"].ToString();
				dt_config.Rows[0]["trannumber"] = ds.Tables["tran"].Rows[0]["trannumber"].ToString();
				dt_config.Rows[0]["taxpreview"] = ds.Tables["tran"].Rows[0]["taxpreview"].ToString();
				dt_config.Rows[0]["taxtool2"] = ds.Tables["tran"].Rows[0]["taxtool2"].ToString();
				dt_config.Rows[0]["taxtool"] = ds.Tables["tran"].Rows[0]["taxtool"].ToString();
				dt_config.Rows[0]["taxnumber"] = ds.Tables["tran"].Rows[0]["taxnumber"].ToString();
				
				// The column is added only to this in-memory copy; the method does not write ds
				// back to disk.
				if(!ds.Tables["tran"].Columns.Contains("tform"))
				{
					ds.Tables["tran"].Columns.Add("tform");
					ds.Tables["tran"].Rows[0]["tform"] = "0";
				}
				//tform에 대한 DB가 없으면 새로 만들어 준다 - 2007.06.21(목)

				if(!ds.Tables.Contains("order"))
				{
					// When no order table exists, both order margins default to 10 mm in memory
					// only.
					ds.Tables.Add("order");
					ds.Tables["order"].Columns.Add("order_left");
					ds.Tables["order"].Columns.Add("order_top");
					DataRow row_order = ds.Tables["order"].NewRow();

					row_order["order_left"] = 10;
					row_order["order_top"] = 10;

					ds.Tables["order"].Rows.Add(row_order);
				}
				
				// These two values become mar_l and mar_t, the origin of every coordinate in
				// doc_PrintPage.
				order_margin_left = Convert.ToInt32(ds.Tables["order"].Rows[0]["order_left"].ToString());
				order_margin_top = Convert.ToInt32(ds.Tables["order"].Rows[0]["order_top"].ToString());

				try
				{
					// If tranaccepter is missing, the problem is logged and loading carries on.
					dt_config.Rows[0]["tranaccepter"] = ds.Tables["tran"].Rows[0]["tranaccepter"].ToString();
				}
				catch(Exception na1)
				{
					exception(na1.ToString());
				}//세금계산서나 견적서의 기본 수신자, 수신자는 블랭크탭에서 처리해준다. 2004.12.08
				// Without a taxuser value, the option defaults to "True".
				try{dt_config.Rows[0]["taxuser"] = ds.Tables["tran"].Rows[0]["taxuser"].ToString();}
				catch{dt_config.Rows[0]["taxuser"] = "True";}
				//세금계산서 받는자 옵션 지원

				
			}
			catch(Exception f)
			{
				exception(f.ToString());
			}
		}

		/// <summary>
		/// Also called after the page setup dialog closes with OK, so margin and page-count changes
		/// take effect on the next redraw.
		/// </summary>
		public void setting_basic22()
		{
			//XML을 불러들여 환경 설정에 의거한 각종 값을 대입
			try
			{
				print_setting();
				mar_t = this.order_margin_top;
				mar_l = this.order_margin_left;
				// Rounds rows/page_unit up to whole pages in two Mathup steps. With 17 rows: 17/16
				// = 1.0625, then floor(10.625+0.9)/10 = 1.1, then floor(1.1+0.9) = 2 pages. With
				// 16 rows, the result is 1.
				page_total = Convert.ToInt32(Mathup(Mathup((printData.Tables["products"].Rows.Count/Convert.ToDouble(page_unit)).ToString(),1),0));

				// With no product rows, the division gives 0, but one page still shows the header.
				if(page_total ==0)
				{
					page_total = 1;
				}
			}
			catch{}
			// Viewer is bound to doc again once the settings and page count have been recomputed.
			Viewer.Document = doc;
		}
		
		private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Each call draws one page, continuing from unit_now (the next product row) and
			// page_counter (the row slot on the current page). Both are fields because PrintPage
			// is called once per page.
			g = e.Graphics;
			// All coordinates below are millimetres offset from mar_l and mar_t, which come from
			// the order table in probe.xml. They are set by a world transform over device pixels
			// with fonts sized in world units, because Mono's libgdiplus misplaces text drawn under
			// PageUnit Millimeter.
			g.PageUnit = GraphicsUnit.Pixel;
			// One world unit is one millimetre; at 600 dpi, for example, that is 600/25.4 ≈ 23.6
			// device pixels.
			g.ScaleTransform(g.DpiX / 25.4f, g.DpiY / 25.4f);
			
			// Only for real printing: jumps to the dialog's FromPage and skips the rows of earlier
			// pages. With FromPage 3 and page_now 1, page_now becomes 3 and unit_now advances by 2
			// × 16 = 32 rows.
			if(is_printing && doc.PrinterSettings.FromPage > page_now)
			{
				page_now += doc.PrinterSettings.FromPage - page_now;
				unit_now += (page_now-1)*page_unit;
			}

			//도장 날리기.
			try
			{
				// The stamp value is an image file path, drawn as a 16 × 16 mm square near the
				// supplier block; any failure (empty table, unreadable file) just leaves the stamp
				// off.
				if(printData.Tables["users"].Rows[0]["stamp"].ToString() != "")
				{
					g.DrawImage(new Bitmap(printData.Tables["users"].Rows[0]["stamp"].ToString()),mar_l+177,mar_t+24,16,16);
				}
			}
			catch{};
			
			// Outer frame of 184 × 258 mm, starting 2 mm right of the origin; the thicker pn2
			// marks the main section borders.
			g.DrawRectangle(pn2,mar_l+2,mar_t,184,258);
			g.DrawLine(pn,mar_l+6,mar_t+31,mar_l+88,mar_t+31);
			g.DrawLine(pn,mar_l+6,mar_t+39,mar_l+65,mar_t+39);
			g.DrawLine(pn,mar_l+29,mar_t+50,mar_l+87,mar_t+50);
			g.DrawLine(pn,mar_l+92,mar_t+20,mar_l+186,mar_t+20);
			g.DrawLine(pn,mar_l+99,mar_t+28,mar_l+186,mar_t+28);
			g.DrawLine(pn,mar_l+99,mar_t+36,mar_l+186,mar_t+36);
			g.DrawLine(pn,mar_l+99,mar_t+56,mar_l+186,mar_t+56);
			g.DrawLine(pn2,mar_l+2,mar_t+64,mar_l+186,mar_t+64);
			g.DrawLine(pn2,mar_l+2,mar_t+71,mar_l+186,mar_t+71);
			// Horizontal rules 8 mm apart from 79 to 207 mm form 16 item bands, matching page_unit
			// and height_unit.
			g.DrawLine(pn,mar_l+2,mar_t+79,mar_l+186,mar_t+79);
			g.DrawLine(pn,mar_l+2,mar_t+87,mar_l+186,mar_t+87);
			g.DrawLine(pn,mar_l+2,mar_t+95,mar_l+186,mar_t+95);
			g.DrawLine(pn,mar_l+2,mar_t+103,mar_l+186,mar_t+103);
			g.DrawLine(pn,mar_l+2,mar_t+111,mar_l+186,mar_t+111);
			g.DrawLine(pn,mar_l+2,mar_t+119,mar_l+186,mar_t+119);
			g.DrawLine(pn,mar_l+2,mar_t+127,mar_l+186,mar_t+127);
			g.DrawLine(pn,mar_l+2,mar_t+135,mar_l+186,mar_t+135);
			g.DrawLine(pn,mar_l+2,mar_t+143,mar_l+186,mar_t+143);
			g.DrawLine(pn,mar_l+2,mar_t+151,mar_l+186,mar_t+151);
			g.DrawLine(pn,mar_l+2,mar_t+159,mar_l+186,mar_t+159);
			g.DrawLine(pn,mar_l+2,mar_t+167,mar_l+186,mar_t+167);
			g.DrawLine(pn,mar_l+2,mar_t+175,mar_l+186,mar_t+175);
			g.DrawLine(pn,mar_l+2,mar_t+183,mar_l+186,mar_t+183);
			g.DrawLine(pn,mar_l+2,mar_t+191,mar_l+186,mar_t+191);
			g.DrawLine(pn,mar_l+2,mar_t+199,mar_l+186,mar_t+199);
			g.DrawLine(pn,mar_l+2,mar_t+207,mar_l+186,mar_t+207);
			g.DrawLine(pn,mar_l+2,mar_t+214,mar_l+186,mar_t+214);
			g.DrawLine(pn2,mar_l+2,mar_t+237,mar_l+186,mar_t+237);
			// Vertical dividers of the supplier block, which spans 20 to 64 mm.
			g.DrawLine(pn,mar_l+92,mar_t+20,mar_l+92,mar_t+64);
			g.DrawLine(pn,mar_l+99,mar_t+20,mar_l+99,mar_t+64);
			g.DrawLine(pn,mar_l+116,mar_t+20,mar_l+116,mar_t+64);
			g.DrawLine(pn,mar_l+156,mar_t+28,mar_l+156,mar_t+36);
			g.DrawLine(pn,mar_l+166,mar_t+28,mar_l+166,mar_t+36);
			g.DrawLine(pn,mar_l+149,mar_t+56,mar_l+149,mar_t+64);
			g.DrawLine(pn,mar_l+160,mar_t+56,mar_l+160,mar_t+64);
			// Item column dividers; their x positions line up with the cell rectangles used for
			// each product row further down.
			g.DrawLine(pn,mar_l+12,mar_t+71,mar_l+12,mar_t+207);
			g.DrawLine(pn,mar_l+71,mar_t+71,mar_l+71,mar_t+207);
			g.DrawLine(pn,mar_l+93,mar_t+71,mar_l+93,mar_t+207);
			g.DrawLine(pn,mar_l+103,mar_t+71,mar_l+103,mar_t+207);
			g.DrawLine(pn,mar_l+123,mar_t+71,mar_l+123,mar_t+207);
			g.DrawLine(pn,mar_l+151,mar_t+71,mar_l+151,mar_t+207);
			// Divides the subtotal / VAT / total strip between 207 and 214 mm.
			g.DrawLine(pn,mar_l+17,mar_t+207,mar_l+17,mar_t+214);
			g.DrawLine(pn,mar_l+67,mar_t+207,mar_l+67,mar_t+214);
			g.DrawLine(pn,mar_l+81,mar_t+207,mar_l+81,mar_t+214);
			g.DrawLine(pn,mar_l+129,mar_t+207,mar_l+129,mar_t+214);
			g.DrawLine(pn,mar_l+139,mar_t+207,mar_l+139,mar_t+214);
			
			//각종 텍스트 표 1
			g.DrawString(printData.Tables["others"].Rows[0]["type"].ToString()+"서",ft_large,br,new Point(mar_l+95,mar_t+9),sf);
			g.DrawString("NO. ",ftb,br,new Point(mar_l+10,mar_t+2),sf);
			g.DrawString("건  명 : ",ftd,br,new Point(mar_l+12,mar_t+26),sf);
			g.DrawString(printData.Tables["others"].Rows[0]["type"].ToString()+"일자 : ",ftd,br,new Point(mar_l+15,mar_t+34),sf);
			g.DrawString("귀하",ftb,br,new Point(mar_l+78,mar_t+45),sf);
			g.DrawString("아래와 같이 "+printData.Tables["others"].Rows[0]["type"].ToString()+"합니다",ftd,br,new Point(mar_l+47,mar_t+54),sf);
			// For the type "발주", the vertical side label has five characters 5 mm apart; otherwise
			// it has three characters 7 mm apart, which fills the same 20–64 mm band.
			if(printData.Tables["others"].Rows[0]["type"].ToString() == "발주")
			{
				g.DrawString("공",ftd,br,new Point(mar_l+96,mar_t+30),sf);
				g.DrawString("급",ftd,br,new Point(mar_l+96,mar_t+35),sf);
				g.DrawString("받",ftd,br,new Point(mar_l+96,mar_t+40),sf);
				g.DrawString("는",ftd,br,new Point(mar_l+96,mar_t+45),sf);
				g.DrawString("자",ftd,br,new Point(mar_l+96,mar_t+50),sf);
			}
			else
			{
				g.DrawString("공",ftd,br,new Point(mar_l+96,mar_t+33),sf);
				g.DrawString("급",ftd,br,new Point(mar_l+96,mar_t+40),sf);
				g.DrawString("자",ftd,br,new Point(mar_l+96,mar_t+47),sf);
			}

			g.DrawString("등록번호",ftd,br,new Point(mar_l+108,mar_t+22),sf);
			g.DrawString("상    호",ftd,br,new Point(mar_l+108,mar_t+30),sf);
			g.DrawString("성 명",ftd,br,new Point(mar_l+161,mar_t+30),sf);
			g.DrawString("주    소",ftd,br,new Point(mar_l+108,mar_t+40),sf);
			g.DrawString("업    태",ftd,br,new Point(mar_l+108,mar_t+58),sf);
			g.DrawString("품 목",ftd,br,new Point(mar_l+155,mar_t+58),sf);
			
			g.DrawString("합계금액:",ftb,br,new Point(mar_l+22,mar_t+66),sf);
			g.DrawString("원정",ftb,br,new Point(mar_l+80,mar_t+66),sf);
			g.DrawString("번호",ftd,br,new Point(mar_l+7,mar_t+73),sf);
			g.DrawString("품   목   명",ftd,br,new Point(mar_l+42,mar_t+73),sf);
			g.DrawString("규     격",ftd,br,new Point(mar_l+82,mar_t+73),sf);
			g.DrawString("단위",ftd,br,new Point(mar_l+98,mar_t+73),sf);
			g.DrawString("수   량",ftd,br,new Point(mar_l+113,mar_t+73),sf);
			g.DrawString("단    가",ftd,br,new Point(mar_l+137,mar_t+73),sf);
			g.DrawString("금       액",ftd,br,new Point(mar_l+169,mar_t+73),sf);
			g.DrawString("소   계",ftd,br,new Point(mar_l+9,mar_t+208),sf);
			g.DrawString("부가세",ftd,br,new Point(mar_l+74,mar_t+208),sf);
			g.DrawString("합계",ftd,br,new Point(mar_l+134,mar_t+208),sf);
			// The due-date and validity captions are left out when the type is "납품"; the same test
			// guards their values below.
			if(printData.Tables["others"].Rows[0]["type"].ToString() != "납품")
			{
				g.DrawString("납기일자 :",ftd,br,new Point(mar_l+17,mar_t+218),sf);
				g.DrawString("유효 일자 :",ftd,br,new Point(mar_l+96,mar_t+218),sf);
			}
			g.DrawString("기타조건 :",ftd,br,new Point(mar_l+17,mar_t+223),sf);
			g.DrawString("비고 :",ftd,br,new Point(mar_l+10,mar_t+239),sf);

			try
			{
				// If a column is missing here, the exception jumps to the empty catch at the end.
				// The rest of the page, including product rows, is then skipped and HasMorePages
				// stays false, so the job ends.
				dr = printData.Tables["others"].Rows[0];
				g.DrawString(dr["tran_number"].ToString(),ftb,br,new Point(mar_l+24,mar_t+2),sf_right);
				g.DrawString(dr["title"].ToString(),ftd,br,new Point(mar_l+20,mar_t+26),sf_left);
				g.DrawString(dr["adate"].ToString(),ftd,br,new Point(mar_l+27,mar_t+34),sf_left);
				g.DrawString(dr["total_price"].ToString(),ftb,br,new Point(mar_l+75,mar_t+66),sf_right);
				g.DrawString(dr["product_price"].ToString(),ftd,br,new Point(mar_l+66,mar_t+208),sf_right);
				g.DrawString(dr["tax_price"].ToString(),ftd,br,new Point(mar_l+128,mar_t+208),sf_right);
				g.DrawString(dr["total_price"].ToString(),ftd,br,new Point(mar_l+185,mar_t+208),sf_right);
				if(printData.Tables["others"].Rows[0]["type"].ToString() != "납품")
				{
					g.DrawString(dr["enddate"].ToString(),ftd,br,new Point(mar_l+42,mar_t+218),sf);
					g.DrawString(dr["validate"].ToString(),ftd,br,new Point(mar_l+121,mar_t+218),sf);
				}
				// sf_2 keeps these to one line and trims with an ellipsis inside fixed boxes, so
				// long text cannot spill over the grid.
				g.DrawString(dr["etcorder"].ToString(),ftd,br,new Rectangle(mar_l+10,mar_t+222,175,17),sf_2);
				g.DrawString(dr["order_memo"].ToString(),ftd,br,new Rectangle(mar_l+10,mar_t+243,175,15),sf_2);

				dr = null;
				dr = printData.Tables["users"].Rows[0];
				
				// Recipient line: the users table's cnames value followed by the manager from
				// others, right-aligned to finish before the caption at 78 mm.
				g.DrawString(dr["cnames"].ToString()+"  "+printData.Tables["others"].Rows[0]["manager"].ToString(),ftb,br,new Point(mar_l+72,mar_t+45),sf_right);
				g.DrawString(dr["snumber"].ToString(),ftb,br,new Point(mar_l+152,mar_t+22),sf);
				g.DrawString(dr["snames"].ToString(),ftd,br,new Point(mar_l+117,mar_t+30),sf_left);
				g.DrawString(dr["sname"].ToString(),ftd,br,new Point(mar_l+167,mar_t+30),sf_left);
				g.DrawString(dr["saddress"].ToString(),ftd, br, new Rectangle(mar_l+116, mar_t+37, 70, 10), sf_2);
				g.DrawString("Tel : "+dr["sphone"].ToString(),ftd,br,new Point(mar_l+118,mar_t+47),sf_left);
				g.DrawString("Fax : "+dr["sfax"].ToString(),ftd,br,new Point(mar_l+118,mar_t+51),sf_left);
				g.DrawString(dr["soption1"].ToString(),ftd,br,new Point(mar_l+117,mar_t+58),sf_left);
				g.DrawString(dr["soption2"].ToString(),ftd,br,new Point(mar_l+161,mar_t+58),sf_left);
			
				// With no products, the page ends after the header; HasMorePages is still false,
				// so only one page is produced.
				if(printData.Tables["products"].Rows.Count == 0)
				{//상품정보가 없으면 여기서 끝
					return;
				}

				//상품의 목표 행 출력 시작
				now_height = mar_t+81;
				// Matches the 8 mm spacing of the grid rules; rows start at 81 mm, just inside the
				// first band (79–87 mm).
				int height_unit = 8;
				while(unit_now < printData.Tables["products"].Rows.Count)
				{
					dr = null;
					dr = printData.Tables["products"].Rows[unit_now];
					g.DrawString(dr["number"].ToString(),ftd,br,new Rectangle(mar_l+2,now_height,10,7),sf_2right);
					g.DrawString(dr["상품명"].ToString(),ftd,br,new Rectangle(mar_l+13,now_height,59,7),sf_2);
					g.DrawString(dr["규격"].ToString(),ftd,br,new Rectangle(mar_l+72,now_height,21,7),sf_2);
					g.DrawString(dr["단위"].ToString(),ftd,br,new Rectangle(mar_l+93,now_height,10,7),sf_2);
					g.DrawString(dr["수량"].ToString(),ftd,br,new Rectangle(mar_l+104,now_height,19,7),sf_2right);
					g.DrawString(dr["단가"].ToString(),ftd,br,new Rectangle(mar_l+124,now_height,27,7),sf_2right);
					g.DrawString(dr["공급가액"].ToString(),ftd,br,new Rectangle(mar_l+152,now_height,34,7),sf_2right);
					// When the slot just drawn is the page_unit-th (16th), the row is counted, the
					// slot counter goes back to 1 and HasMorePages asks for another PrintPage
					// call, which starts again at unit_now.
					if(page_counter == page_unit && unit_now != printData.Tables["products"].Rows.Count)
					{
						unit_now++;
						now_height = mar_t+81;

						page_counter = 1;
						e.HasMorePages = true;
						break;
					}
					now_height += height_unit;
					page_counter++;
					unit_now++;
				}
				//목표 행 출력 완료

				if(is_printing && doc.PrinterSettings.ToPage <= page_now)
				{
					e.HasMorePages = false;
					return;
				}

				// Counts the finished page so the range checks above see the right number on the
				// next call.
				page_now++;
			
			}   
			catch{}
			// The Graphics belongs to the print controller for this page only, so the reference is
			// dropped.
			g = null;
		} 

		// XML파일에 자료를 추가
		private void list_add1(string[] data)
		{

			// Appends one register row for the given document to register/<office
			// name>_<year>-<month>.xml under the startup folder (the month has no leading zero, so
			// March is "-3"). The sheet type decides which table inside the file receives the row.
			string tag = "";

			if(type == "세금계산서")
				tag = "tax";
			else if(type == "거래명세표")
				tag = "tran";
			else if(type == "견적서")
				tag = "estimate";
			else if(type == "발주서")
				tag = "order";

			// * _년-월.xml 파일에 입력한다.
			
			try
			{
				// Creates the register folder the first time a row is written.
				DirectoryInfo di = new DirectoryInfo(Application.StartupPath.ToString()+"\\register");
				// 디렉토리 검사 만약에 없으면는 만들기
				if (!di.Exists)	di.Create();
				
				// 파일대한 정보 추출
				string refile = name+"_"+DateTime.Today.Year+"-"+DateTime.Today.Month+".xml";
				FileInfo fi = new FileInfo(Application.StartupPath.ToString()+"\\register\\"+refile);
				DataSet dt = new DataSet("register");

				if (fi.Exists)
					dt.ReadXml(Application.StartupPath.ToString()+"\\register\\"+refile);
				// A new monthly file, or one without this type's table, gets the table with its
				// seven columns.
				if(!dt.Tables.Contains(tag))
				{
					DataTable dt_1 = new DataTable(tag);
					dt_1.Columns.Add("r_date");
					dt_1.Columns.Add("r_number");
					dt_1.Columns.Add("r_oname");
					dt_1.Columns.Add("r_user");
					dt_1.Columns.Add("r_supply");
					dt_1.Columns.Add("r_tax");
					dt_1.Columns.Add("r_total");
					dt.Tables.Add(dt_1);
				}
				// 자료 입력
				DataRow row_1 = dt.Tables[tag].NewRow();
				// The "u" format starts with yyyy-MM-dd, so the first 10 characters are the date
				// alone.
				row_1["r_date"] = (DateTime.Now).ToString("u").Substring(0,10);
				// data must have at least six items: number, name, user, supply amount, tax and
				// total.
				row_1["r_number"] = data[0];
				row_1["r_oname"] = data[1];
				row_1["r_user"] = data[2];
				// Amounts are stripped and then regrouped, so for example "1,234,500원" is stored
				// as "1,234,500".
				row_1["r_supply"] = com(decom(data[3]));
				row_1["r_tax"] = com(decom(data[4]));
				row_1["r_total"] = com(decom(data[5]));
				dt.Tables[tag].Rows.Add(row_1);					
				dt.WriteXml(Application.StartupPath.ToString()+"\\register\\"+refile);
			}
			catch(Exception e)
			{
				exception(e.ToString());
			}
		}
		

		// 키 눌렀을때 반응
		private void TRADEPRINT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees these keys before the focused control: Esc closes
			// the form and Ctrl+P prints.
			if(e.KeyCode == Keys.Escape)
				this.Close();
			if(e.Control == true && e.KeyCode == Keys.P)
				Button_print_Click(sender,e);
		}
		


		// 프린터 변경 코드
		private void Button_setting_Click(object sender, System.EventArgs e)
		{
			// PRINTSETTING is opened with the sheet type; on OK, settings and page count are
			// reloaded and the preview is redrawn.
			PRINTSETTING page = new PRINTSETTING(type);

			if(page.ShowDialog() == DialogResult.OK)
			{
				setting_basic22();
				Viewer.InvalidatePreview();
			}
		}

		// 종료 버튼
		private void Button_end_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// 확대 버튼
		private void Button_zoom_Click(object sender, System.EventArgs e)
		{
			// Zooms in by 0.1 per click, with no upper limit.
			Viewer.Zoom = Viewer.Zoom + 0.1;
		}

		// 축소 버튼
		private void Button_far_Click(object sender, System.EventArgs e)
		{
			// Zooms out by 0.1 only while the zoom is above 0.1.
			if(Viewer.Zoom > 0.1)
				Viewer.Zoom = Viewer.Zoom - 0.1;
		}

		// << 버튼
		private void Button_first_Click(object sender, System.EventArgs e)
		{
			Viewer.StartPage = 0;
		}

		// < 버튼
		private void Button_pre_Click(object sender, System.EventArgs e)
		{	
			// StartPage counts from 0, so 0 is the first page.
			if(Viewer.StartPage == 0)
			{
				MessageBox.Show("첫 페이지 입니다.");
				return;
			}
			else
				Viewer.StartPage--;
		}

		// > 버튼
		private void Button_next_Click(object sender, System.EventArgs e)
		{
			// The last page index is page_total − 1; for example, with 3 pages "next" stops at
			// StartPage 2.
			if(Viewer.StartPage + 1 == page_total)
			{
				MessageBox.Show("마지막 페이지 입니다.");
				return;
			}
			else
				Viewer.StartPage++;
		}

		// >> 버튼
		private void Button_last_Click(object sender, System.EventArgs e)
		{
			Viewer.StartPage = page_total-1;
		}

		// 인쇄 버튼
		private void Button_print_Click(object sender, System.EventArgs e)
		{
			// Ctrl+P from TRADEPRINT_KeyUp also comes here.
			print(false);
		}

		/// <summary>
		/// Recurses depth-first through the control tree; only the first matching type (button,
		/// group box or label) is restyled on each control.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls)
				{
					Button button = c as Button;
					GroupBox group = c as GroupBox;    
					Label label = c as Label;            

					if(button != null) button.FlatStyle = FlatStyle.System;
					else if(group != null) group.FlatStyle = FlatStyle.System;
					else if(label != null) label.FlatStyle = FlatStyle.System;
			
					style(c);
				}
			}
			catch(Exception e)
			{ exception(e.ToString()); }
		}

		private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Runs after every preview render and every print job, so the next pass starts at page
			// 1, row 0, slot 1.
			page_now = 1;
			unit_now = 0;
			page_counter = 1;

			is_printing = false;
		}

		/// <summary>
		/// Fills the dialog's page range with 1..page_total and turns on is_printing, so
		/// doc_PrintPage honours FromPage/ToPage. If the user confirms, doc goes to
		/// Print_pages.print; the flag is turned off afterwards whatever the outcome.
		/// </summary>
		public void print(bool close)
		{
			//프린트 셋팅 
			try
			{
				ps.AllowSomePages = true;
				doc.PrinterSettings.MinimumPage = 1;
				doc.PrinterSettings.MaximumPage = page_total;
				doc.PrinterSettings.FromPage = 1;
				doc.PrinterSettings.ToPage = page_total;


				is_printing = true;

				if(ps.ShowDialog() == DialogResult.OK)
				{
					Print_pages.print(doc);
				}
			}
			catch{}
			is_printing = false;
			//프린트 셋팅 완료,대화 상자를 확인
		}

		//금액표시 위한 함수
		private string com(string str)
		{
			try
			{
				// Inserts a comma before every group of three digits that runs to the end of the
				// string: "1234567" → "1,234,567". A value with a fractional part, such as
				// "1234.5", gets no commas because the lookahead needs digits all the way to the
				// end.
				return Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",");
	
			}
			catch(Exception e)
			{ exception(e.ToString()); }
			return str;
		}

		private string decom(string str)
		{
			string st = "";
			try
			{
				// Keeps digits, dots and a leading minus, dropping everything else: "-1,200.5원" →
				// "-1200.5".
				for(int i =0; i < str.Length; i++)
				{
					if(Char.IsNumber(str,i))
					{
						st+=str.Substring(i,1);
					}
						// 실수 표시의 경우는 1.23 .1 0.1 1. 9.1이런 상황을 처리 결국 숫자만 있으면 된다.
					else if(str.Substring(i,1) == ".")
					{
						st+=str.Substring(i,1);
					}

					// 음수에 대한 처리 
					if(i ==0 && str.Substring(0,1) == "-")
					{
						st+=str.Substring(i,1);
					}
				}
			}
			catch
			{
				st = str.Replace(",","");
			}


			return st;
		}

		//숫자 검증을 위한 함수
		private bool num_check(string str)
		{
			// Returns true when the string is empty or contains any character that is not numeric,
			// and false when every character is numeric.
			try
			{
				for(int i =0; i < str.Length; i++)
				{
					if(!Char.IsNumber(str,i))
					{
						return true;
					}
				}
				if(str == "") return true;
			}
			catch(Exception e)
			{ exception(e.ToString()); }
			return false;
		}

		//any type to int64 컨버팅
		public Int64 ConvertInt64(string aaa)
		{
			// An empty string gives 0. A decimal string goes through double and is rounded to the
			// nearest integer, with halves going to the even value: "12.7" → 13, "2.5" → 2.
			if(aaa == "")
			{
				return 0;
			}

			try
			{
				return Convert.ToInt64(aaa);
			}
			catch
			{
				return Convert.ToInt64(Convert.ToDouble(aaa));
			}
		}

		public Int64 ConvertInt64(double aaa)
		{
			// NaN or values outside the Int64 range give 0 instead of throwing.
			try
			{
				return Convert.ToInt64(aaa);
			}
			catch{}
			return 0;
		}

		public Int64 ConvertInt64(object aaa)
		{
			// Only whole-number text converts; null or a string such as "3.5" gives 0.
			try
			{
				return Convert.ToInt64(aaa.ToString());
			}
			catch{}
			return 0;
		}

		//문자열 숫자형 변환
		private string Mathup(string value,int digits) 
		{  

			// Rounds to the given number of decimal places, away from zero, whenever the dropped
			// part is at least 0.1 of the last kept unit: Mathup("2.1",0) = 3, Mathup("2.05",0) =
			// 2, Mathup("-1.5",0) = -2. Non-numeric input is returned as it is.
			try
			{
				double valueAsDouble = Convert.ToDouble(value);   
				int sign = Math.Sign(valueAsDouble); 
			  
				double dblScale = Math.Pow(10, digits);  
				double scaledValue = Math.Floor(Math.Abs(valueAsDouble) * dblScale + 0.9);  
			   
				return ((sign*scaledValue)/dblScale).ToString();
			}
			catch
			{
				return value;
			}
		} 
		
		//예외 처리 함수
		private void exception(string ee)
		{
			// Reads the whole err.log DataSet, adds a timestamped row and rewrites the file; every
			// failure is swallowed so that logging itself never throws.
			try
			{
				DataSet ds = new DataSet();
				if(new FileInfo(Application.StartupPath+"\\err.log").Exists)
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
				DataRow newrow = ds.Tables["log"].NewRow();
				newrow["list"] = DateTime.Now.ToString()+"\n"+ee;
				ds.Tables["log"].Rows.Add(newrow);
				ds.WriteXml(Application.StartupPath+"\\err.log");
			}
			catch{}
		}
		
		/// <summary>
		/// 사용되는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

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
			this.Viewer.Zoom = 0.3D;
			// 
			// Print_order
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(738, 512);
			this.Controls.Add(this.Viewer);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Name = "Print_order";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "인쇄 미리보기";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TRADEPRINT_KeyUp);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// 필요한 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region VAR

		/// <summary>
		/// The sheet type from setting_basic; it selects the register table in list_add1 and is
		/// passed to PRINTSETTING.
		/// </summary>
		private string type;
		/// <summary>
		/// The selected office's name from probe.xml, used as the register file name prefix.
		/// </summary>
		private string name;

		

		private System.Windows.Forms.PrintPreviewControl Viewer;
		private System.Windows.Forms.Button Button_setting;
		private System.Windows.Forms.PrintDialog ps;
		private PrintDocument doc;
		Margins margins;

		private int vertical = 0; //1 세로, 0 가로
		private int top;
		private int left;
		private int buttom;
		private int right;
		private int margin_top;
		private int margin_left;
		private int tax_margin_top;
		/// <summary>
		/// Default kept when probe.xml has no tax_margin_left.
		/// </summary>
		private int tax_margin_left = 25;


		private int order_margin_top;
		private int order_margin_left;

		/// <summary>
		/// The print.preview flag read from probe.xml.
		/// </summary>
		public bool pre;

		Graphics g;
		Font ft_title;
		Font ft_large;
		Font ft;
		Font ftb;
		Font fta;
		Font ftc;
		Font ftd;

		Pen pn;
		Pen pn2;
		Brush br;
		StringFormat sf;
		StringFormat sf_2;
		StringFormat sf_right;
		StringFormat sf_left;
		StringFormat sf_2right;
		
		/// <summary>
		/// Paging state shared across PrintPage calls: page_counter is the 1-based row slot on the
		/// current page, page_unit is the number of rows per page (it must match the 16 grid
		/// bands), page_now is the current page number, unit_now is the next product row index and
		/// now_height is the y position in mm.
		/// </summary>
		int page_total = 1;
		int page_counter = 1;
		int page_unit = 16;
		int page_now = 1;
		int unit_now = 0;
		int now_height = 0;

		/// <summary>
		/// Drawing origin in millimetres; setting_basic22 overwrites it with the order margins.
		/// </summary>
		int mar_t = 10;

		int mar_l = 10;

		DataSet printData;
		DataSet ds_statement;
		DataSet ds;
		DataTable dt;
		DataTable dt_config;
		DataTable dt_print;
		DataRow dr;

		public string user;
		
		private int zoom = 100;
		/// <summary>
		/// True only while print is running, so that preview passes ignore the dialog's page range.
		/// </summary>
		private bool is_printing = false;
		#endregion

		
		private System.Windows.Forms.Button Button_print;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button Button_end;
		private System.Windows.Forms.Button Button_pre;
		private System.Windows.Forms.Button Button_next;
		private System.Windows.Forms.Button Button_last;
		private System.Windows.Forms.Button Button_first;
		private System.Windows.Forms.Button Button_zoom;
		private System.Windows.Forms.Button Button_far;
	}
}
