/*
 * Renders a transaction statement onto A4 pages, both in an on-screen preview and on a printer,
 * from a DataSet passed in by the caller. setting_basic must run first. It stores the DataSet,
 * reads margins, options and the font from probe.xml, groups the datas rows into pages by their 번호
 * value, and only then attaches the shared PrintDocument to the preview control. Each PrintPage
 * event draws page page_now through draw_copy, once or twice per sheet depending on type, and then
 * advances the counter; EndPrint sets it back to zero. The helpers col and first_row turn missing
 * tables, missing columns and DBNull into empty strings or null, so absent data draws as blank
 * cells. Exceptions are appended to err.log by exception instead of being rethrown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.IO;

namespace selvalin
{
	/// <summary>
	/// 거래명세표 인쇄. setting_basic으로 받은 DataSet(users, other, datas, datas1, tran_sub, checklist)을
	/// 그린다. ShowDialog는 미리보기, Print_go는 바로 인쇄.
	/// "거래명세표"는 A4 한 장에 공급받는자·공급자 보관용 두 부를, "거래명세표2"는 한 장에 한 부를 그린다.
	/// datas의 번호 열은 쪽 번호(0부터)이고, tran_sub의 sub_num은 그 쪽의 소계이다.
	/// </summary>
	public class Print_tran : System.Windows.Forms.Form
	{
		public Print_tran()
		{
			try
			{
				// Fonts are not created here but in print_setting, so drawing needs setting_basic
				// to have run first.
				InitializeComponent();
				style(this);

				doc = new PrintDocument();
				doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.doc_PrintPage);
				doc.EndPrint += new PrintEventHandler(doc_EndPrint);
				doc.DocumentName = "거래명세표";
				doc.DefaultPageSettings.Margins = new Margins(100,100,100,100);
				Viewer.UseAntiAlias = true;
				Viewer.Zoom = 1.0d;
				// All three formats use NoWrap, so text wider than its cell stays on one line.
				// Only the left format trims with an ellipsis.
				sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf_left = new StringFormat();
				sf_left.Alignment = StringAlignment.Near;
				sf_left.LineAlignment = StringAlignment.Center;
				sf_left.Trimming = StringTrimming.EllipsisCharacter;
				sf_left.FormatFlags = StringFormatFlags.NoWrap;
				sf_right = new StringFormat();
				sf_right.Alignment = StringAlignment.Far;
				sf_right.LineAlignment = StringAlignment.Center;
				sf_right.FormatFlags = StringFormatFlags.NoWrap;
				pn = new Pen(Color.Black,0.2f);
				pn2 = new Pen(Color.Black,0.5f);
				pn_cut = new Pen(Color.Gray,0.2f);
				pn_cut.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				br = Brushes.Black;
				// An empty placeholder lets first_row and col return null or "" before
				// setting_basic supplies the real data.
				printData = new DataSet("a");
			}
			catch(Exception r_e)
			{
				exception(r_e.ToString());
			}
		}

		/// <summary>
		/// type은 "거래명세표" 또는 "거래명세표2". probe.xml의 인쇄 설정을 읽고 datas를 쪽별로 나눈다.
		/// </summary>
		public void setting_basic(string type,DataSet printData)
		{
			try
			{
				this.type = type;
				this.printData = printData;
				print_setting();

				// Pages are rebuilt on every call. rows_per_page ends as the largest page's row
				// count, never below 1, so every page draws a table of the same height.
				pages = new ArrayList();
				rows_per_page = 1;
				if(printData.Tables.Contains("datas"))
				{
					foreach(DataRow row in printData.Tables["datas"].Rows)
					{
						int p;
						try
						{
							// For example, 번호 values 0, 0, 1 give pages [[r0, r1], [r2]] and
							// rows_per_page 2. A non-numeric value puts the row on the last page
							// that exists, or on page 0 if none does. A jump from 0 to 2 leaves an
							// empty page 1.
							p = Convert.ToInt32(row["번호"].ToString());
						}
						catch
						{
							p = Math.Max(pages.Count - 1, 0);
						}
						while(pages.Count <= p)
						{
							pages.Add(new ArrayList());
						}
						((ArrayList)pages[p]).Add(row);
						rows_per_page = Math.Max(rows_per_page, ((ArrayList)pages[p]).Count);
					}
				}
				// At least one page always exists, so an empty statement still prints one blank
				// form and page_total is at least 1.
				if(pages.Count == 0)
				{
					pages.Add(new ArrayList());
				}
				page_total = pages.Count;
				page_now = 0;
				// The document is assigned last, so the preview renders only after the pages and
				// counters are ready.
				Viewer.Document = doc;
			}
			catch(Exception e)
			{ exception(e.ToString()); }
		}

		private void print_setting()
		{
			try
			{
				DataSet ds = new DataSet("probe");
				ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");
				// Missing keys come back as "" and convert to 0. Only positive values replace the
				// defaults of 8 mm and 10 mm.
				int t = ConvertInt32(setting(ds, "print", "margin_top"));
				int l = ConvertInt32(setting(ds, "print", "margin_left"));
				if(t > 0) mar_t = t;
				if(l > 0) mar_l = l;
				// Each option stays on unless its stored text is exactly "False". This includes a
				// missing key.
				tranuser = setting(ds, "tran", "tranuser") != "False";
				tranpage = setting(ds, "tran", "tranpage") != "False";
				trannumber = setting(ds, "tran", "trannumber") != "False";
				tranaccepter = setting(ds, "tran", "tranaccepter") != "False";
				if(setting(ds, "tran", "tranfont").Trim() != "")
				{
					font = setting(ds, "tran", "tranfont").Trim();
				}
			}
			catch(Exception f)
			{
				exception(f.ToString());
			}
			// These lines sit outside the try, so the fonts exist even when probe.xml is missing
			// or unreadable.
			ft_title = font_mm(20.0f, FontStyle.Bold);
			ft_big = font_mm(12.0f, FontStyle.Bold);
			ft = font_mm(9.0f, FontStyle.Regular);
			ftb = font_mm(9.0f, FontStyle.Bold);
			ft_s = font_mm(8.0f, FontStyle.Regular);
		}

		private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			g = e.Graphics;
			// All coordinates are millimetres from the paper's top-left corner. They are set by a world
			// transform over device pixels with fonts sized in world units, because Mono's libgdiplus
			// misplaces text drawn under PageUnit Millimeter.
			g.PageUnit = GraphicsUnit.Pixel;
			// Each unit becomes one millimetre. For example, at 600 dpi one unit is 600 / 25.4 ≈
			// 23.6 pixels.
			g.ScaleTransform(g.DpiX / 25.4f, g.DpiY / 25.4f);
			try
			{
				// "거래명세표2" draws one 280 mm copy. Any other type draws two 138 mm copies of the
				// same page, separated by a dashed cut line across the full 210 mm width, with the
				// second copy starting 148 mm lower.
				if(type == "거래명세표2")
				{
					draw_copy(mar_t, 280f, "", page_now);
				}
				else
				{
					draw_copy(mar_t, 138f, "(공급받는자 보관용)", page_now);
					g.DrawLine(pn_cut, 0, mar_t+143, 210, mar_t+143);
					draw_copy(mar_t+148, 138f, "(공급자 보관용)", page_now);
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			// The counter advances even after a drawing exception, so a page that fails is not
			// requested again indefinitely.
			page_now++;
			e.HasMorePages = page_now < page_total;
			g = null;
		}

		/// <summary>
		/// 명세표 한 부를 top부터 height(mm) 안에 그린다.
		/// </summary>
		private void draw_copy(float top, float height, string copy_name, int page)
		{
			// Sections stack downward within a 190 mm width: title (15 mm), party box (32 mm),
			// total line (7 mm), item table, subtotal row and footer.
			float x = mar_l;
			DataRow us = first_row("users");
			DataRow ot = first_row("other");
			DataRow d1 = first_row("datas1");

			g.DrawString("거 래 명 세 표", ft_title, br, new RectangleF(x, top, 190, 10), sf);
			if(copy_name != "")
			{
				g.DrawString(copy_name, ft_s, br, new RectangleF(x, top+9, 190, 5), sf);
			}
			if(trannumber && col(ot, "tran_number") != "")
			{
				g.DrawString("No. " + col(ot, "tran_number"), ft, br, new RectangleF(x, top+3, 70, 5), sf_left);
			}

			// 공급받는자(왼쪽)와 공급자(오른쪽)
			float y = top + 15;
			// The left 88 mm holds the receiving party. On the right sit a 7 mm vertical label, a
			// 16 mm label column, and five rows of 6.4 mm, which totals 32 mm.
			g.DrawRectangle(pn2, x, y, 190, 32);
			g.DrawLine(pn, x+88, y, x+88, y+32);
			g.DrawString(col(ot, "year") + "년 " + col(ot, "month") + "월 " + col(ot, "day") + "일", ft, br, new RectangleF(x+3, y+1, 82, 6), sf_left);
			g.DrawString(col(us, "cnames") + "  귀하", ft_big, br, new RectangleF(x+3, y+8, 82, 8), sf_left);
			g.DrawLine(pn, x+3, y+16, x+84, y+16);
			g.DrawString("등록번호: " + col(us, "cnumber"), ft_s, br, new RectangleF(x+3, y+17, 82, 5), sf_left);
			g.DrawString("전화: " + col(us, "cphone"), ft_s, br, new RectangleF(x+3, y+21.5f, 82, 5), sf_left);
			g.DrawString("아래와 같이 계산합니다.", ft, br, new RectangleF(x+3, y+26, 82, 5), sf_left);

			g.DrawLine(pn, x+95, y, x+95, y+32);
			g.DrawString("공\n급\n자", ft, br, new RectangleF(x+88, y, 7, 32), sf);
			float rh = 6.4f;
			for(int i = 1; i < 5; i++)
			{
				g.DrawLine(pn, x+95, y+rh*i, x+190, y+rh*i);
			}
			g.DrawLine(pn, x+111, y, x+111, y+32);
			// The lines at 150 and 160 split rows 1, 3 and 4 into value, small label and value
			// (성명, 종목, 팩스).
			g.DrawLine(pn, x+150, y+rh, x+150, y+rh*2);
			g.DrawLine(pn, x+160, y+rh, x+160, y+rh*2);
			g.DrawLine(pn, x+150, y+rh*3, x+150, y+rh*5);
			g.DrawLine(pn, x+160, y+rh*3, x+160, y+rh*5);
			string[] labels = {"등록번호","상    호","주    소","업    태","전    화"};
			for(int i = 0; i < 5; i++)
			{
				g.DrawString(labels[i], ft_s, br, new RectangleF(x+95, y+rh*i, 16, rh), sf);
			}
			g.DrawString(col(us, "snumber"), ftb, br, new RectangleF(x+112, y, 78, rh), sf_left);
			g.DrawString(col(us, "snames"), ft, br, new RectangleF(x+112, y+rh, 38, rh), sf_left);
			g.DrawString("성명", ft_s, br, new RectangleF(x+150, y+rh, 10, rh), sf);
			g.DrawString(col(us, "sname"), ft, br, new RectangleF(x+161, y+rh, 29, rh), sf_left);
			Image stamp = load_stamp(us);
			if(stamp != null)
			{
				// The stamp is a 9 mm square overlapping the right end of the name row.
				g.DrawImage(stamp, x+180, y+rh-1, 9, 9);
			}
			g.DrawString(col(us, "saddress"), ft_s, br, new RectangleF(x+112, y+rh*2, 78, rh), sf_left);
			g.DrawString(col(us, "soption1"), ft_s, br, new RectangleF(x+112, y+rh*3, 38, rh), sf_left);
			g.DrawString("종목", ft_s, br, new RectangleF(x+150, y+rh*3, 10, rh), sf);
			g.DrawString(col(us, "soption2"), ft_s, br, new RectangleF(x+161, y+rh*3, 29, rh), sf_left);
			g.DrawString(col(us, "sphone"), ft_s, br, new RectangleF(x+112, y+rh*4, 38, rh), sf_left);
			g.DrawString("팩스", ft_s, br, new RectangleF(x+150, y+rh*4, 10, rh), sf);
			g.DrawString(col(us, "sfax"), ft_s, br, new RectangleF(x+161, y+rh*4, 29, rh), sf_left);

			// 합계금액
			y += 34;
			g.DrawRectangle(pn2, x, y, 190, 7);
			g.DrawLine(pn, x+30, y, x+30, y+7);
			g.DrawString("합계금액", ftb, br, new RectangleF(x, y, 30, 7), sf);
			g.DrawString("₩ " + money(col(d1, "tex_total")) + " 원정", ft_big, br, new RectangleF(x+32, y, 100, 7), sf_left);
			// tax_check is compared as text. Only "true" adds the VAT note, and only "false" hides
			// the tax column; any other value shows the column without the note.
			if(col(ot, "tax_check") == "true")
			{
				g.DrawString("(부가세포함)", ft_s, br, new RectangleF(x+130, y, 58, 7), sf_right);
			}

			// 품목 표
			y += 8;
			// These are column boundaries in mm from x. Column i spans cx[i] to cx[i+1], so 9
			// boundaries give 8 columns ending at 190.
			float[] cx = {0,50,78,88,104,124,148,168,190};
			string[] heads = {"품    목","규    격","단위","수  량","단    가","공급가액","세    액","비    고"};
			if(col(ot, "tax_check") == "false")
			{
				heads[6] = "";
			}
			float footer = 10f;
			float sub_h = 6f;
			// The row height is the space left after the header, subtotal and footer, divided by
			// rows_per_page and capped at 5.5 mm. For two copies: (138 − 57 − 6 − 6 − 10) / rows =
			// 59 / rows. Ten rows give the cap, and twenty rows give 2.95 mm.
			float row_h = Math.Min(5.5f, (height - (y - top) - 6 - sub_h - footer) / rows_per_page);
			float body = row_h * rows_per_page;
			g.DrawRectangle(pn2, x, y, 190, 6 + body + sub_h);
			g.DrawLine(pn2, x, y+6, x+190, y+6);
			for(int i = 0; i < heads.Length; i++)
			{
				g.DrawString(heads[i], ftb, br, new RectangleF(x+cx[i], y, cx[i+1]-cx[i], 6), sf);
				if(i > 0)
				{
					// Column lines run down through the subtotal row as well. Some are later
					// covered by white fills.
					g.DrawLine(pn, x+cx[i], y, x+cx[i], y+6+body+sub_h);
				}
			}
			y += 6;
			// Horizontal lines are drawn for every slot of rows_per_page, so a short page still
			// shows empty rows.
			for(int i = 1; i < rows_per_page; i++)
			{
				g.DrawLine(pn, x, y+row_h*i, x+190, y+row_h*i);
			}
			ArrayList rows = (ArrayList)pages[page];
			for(int i = 0; i < rows.Count; i++)
			{
				DataRow r = (DataRow)rows[i];
				RectangleF line = new RectangleF(x, y+row_h*i, 190, row_h);
				// The white fill hides the column lines inside this row so the memo text reads as
				// one line.
				if(col(r, "상품명") == "" && col(r, "제품코드") != "")
				{
					// A memo row carries its text in 제품코드 and spans the whole line.
					g.FillRectangle(Brushes.White, x+0.3f, line.Y+0.2f, 189.4f, row_h-0.4f);
					g.DrawString(col(r, "제품코드"), ft, br, new RectangleF(x+1, line.Y, 188, row_h), sf_left);
					continue;
				}
				string stan = col(r, "규격");
				if(col(r, "상세규격") != "")
				{
					// Trim removes the leading space when 규격 is empty.
					stan = (stan + " " + col(r, "상세규격")).Trim();
				}
				cell(col(r, "상품명"), cx, 0, line, sf_left);
				cell(stan, cx, 1, line, sf_left);
				cell(col(r, "단위"), cx, 2, line, sf);
				cell(col(r, "수량"), cx, 3, line, sf_right);
				cell(col(r, "단가"), cx, 4, line, sf_right);
				cell(col(r, "공급가액"), cx, 5, line, sf_right);
				if(col(ot, "tax_check") != "false")
				{
					cell(col(r, "세액"), cx, 6, line, sf_right);
				}
				cell(col(r, "메모"), cx, 7, line, sf_left);
			}

			// 소계: 두 부짜리는 그 쪽의 tran_sub, 한 부짜리는 마지막 쪽에만 전표 합계.
			y += body;
			g.DrawLine(pn2, x, y, x+190, y);
			string sum_supply = "", sum_tax = "", sum_total = "";
			// With one copy per sheet, only the last page shows totals, taken from datas1 and
			// formatted with money. With two copies, the page shows the tran_sub row whose sub_num
			// text equals the zero-based page index; if several rows match, the last one wins.
			// Those values are drawn as stored.
			if(type == "거래명세표2")
			{
				if(page == page_total - 1)
				{
					sum_supply = money(col(d1, "sum_supply"));
					sum_tax = money(col(d1, "sum_tex"));
					sum_total = money(col(d1, "tex_total"));
				}
			}
			else if(printData.Tables.Contains("tran_sub"))
			{
				foreach(DataRow s in printData.Tables["tran_sub"].Rows)
				{
					if(col(s, "sub_num") == page.ToString())
					{
						sum_supply = col(s, "all_supply");
						sum_tax = col(s, "all_tax");
						sum_total = col(s, "all_total");
					}
				}
			}
			RectangleF sub = new RectangleF(x, y, 190, sub_h);
			// The fill erases the column lines over columns 1 to 4, so "합계" and the total can sit
			// right-aligned across them, ending 1 mm before cx[5].
			g.FillRectangle(Brushes.White, x+cx[1]+0.2f, y+0.3f, cx[5]-cx[1]-0.4f, sub_h-0.6f);
			cell("소    계", cx, 0, sub, sf);
			g.DrawString("합계  " + sum_total, ftb, br, new RectangleF(x+cx[1], y, cx[5]-cx[1]-1, sub_h), sf_right);
			cell(sum_supply, cx, 5, sub, sf_right);
			if(col(ot, "tax_check") != "false")
			{
				cell(sum_tax, cx, 6, sub, sf_right);
			}

			// 아래줄: 전잔액, 잔액, 인수자, 담당, 쪽
			y += sub_h + 1;
			string left = "";
			if(col(ot, "tran_bremain") != "")
			{
				left += "전잔액: " + col(ot, "tran_bremain") + "    ";
			}
			if(col(ot, "tran_remain") != "")
			{
				left += "잔액: " + col(ot, "tran_remain");
			}
			g.DrawString(left, ft, br, new RectangleF(x, y, 100, 4.5f), sf_left);
			string right = "";
			if(tranaccepter)
			{
				right += "인수자              (인)    ";
			}
			// user is set by the caller and is shown only when it is non-empty.
			if(tranuser && user != null && user != "")
			{
				right += "담당: " + user + "    ";
			}
			if(tranpage)
			{
				// Page numbers are shown one-based, for example "1 / 3".
				right += (page+1) + " / " + page_total;
			}
			g.DrawString(right, ft, br, new RectangleF(x+90, y, 100, 4.5f), sf_right);
			g.DrawString(check_text(), ft_s, br, new RectangleF(x, y+4.5f, 190, 4.5f), sf_left);
		}

		private void cell(string text, float[] cx, int i, RectangleF line, StringFormat format)
		{
			// Text is inset 0.8 mm from each side of the column.
			g.DrawString(text, ft, br, new RectangleF(line.X+cx[i]+0.8f, line.Y, cx[i+1]-cx[i]-1.6f, line.Height), format);
		}

		/// <summary>
		/// checklist의 check1~check5(환경설정의 인쇄 문구) 중 비어 있지 않은 것을 한 줄로 잇는다.
		/// </summary>
		private string check_text()
		{
			// Each non-empty phrase is followed by three spaces, so the line ends with trailing
			// spaces.
			string text = "";
			DataRow c = first_row("checklist");
			for(int i = 1; i <= 5; i++)
			{
				if(col(c, "check" + i).Trim() != "")
				{
					text += col(c, "check" + i).Trim() + "   ";
				}
			}
			return text;
		}

		/// <summary>
		/// A font of pt points, sized in millimetres of the world transform.
		/// </summary>
		private Font font_mm(float pt, FontStyle style)
		{
			// Points are converted to millimetres at 25.4 / 72 per point. For example, 9 pt
			// becomes 3.175 mm in world units.
			return new Font(font, pt * 25.4f / 72f, style, GraphicsUnit.World);
		}

		private DataRow first_row(string table)
		{
			if(printData.Tables.Contains(table) && printData.Tables[table].Rows.Count != 0)
			{
				return printData.Tables[table].Rows[0];
			}
			return null;
		}

		private string col(DataRow row, string name)
		{
			// Null rows, missing columns and DBNull all read as "", so callers test for absence by
			// comparing with "".
			if(row == null || !row.Table.Columns.Contains(name) || row[name] == DBNull.Value)
			{
				return "";
			}
			return row[name].ToString();
		}

		/// <summary>
		/// 도장은 그림 바이트(byte[]) 또는 그림 파일 경로로 온다. 없거나 읽을 수 없으면 null.
		/// </summary>
		private Image load_stamp(DataRow us)
		{
			try
			{
				if(us != null && us.Table.Columns.Contains("stamp"))
				{
					// A byte array in the column is decoded as an image. Any other value is read
					// as a file path. An empty byte array yields null, because the path branch
					// needs bytes to be null.
					byte[] bytes = us["stamp"] as byte[];
					if(bytes != null && bytes.Length != 0)
					{
						// The MemoryStream is left open because GDI+ reads from it for the
						// lifetime of the image.
						return Image.FromStream(new MemoryStream(bytes));
					}
					string path = col(us, "stamp").Trim();
					if(bytes == null && path != "" && File.Exists(path))
					{
						return new Bitmap(path);
					}
				}
			}
			catch{}
			return null;
		}

		private string setting(DataSet ds, string table, string column)
		{
			try
			{
				// A missing table, row or column throws, and that becomes "".
				return ds.Tables[table].Rows[0][column].ToString();
			}
			catch
			{
				return "";
			}
		}

		private int ConvertInt32(string str)
		{
			try
			{
				// Returns 0 for text that cannot be parsed. print_setting treats 0 as "keep the
				// default".
				return Convert.ToInt32(str);
			}
			catch
			{
				return 0;
			}
		}

		private string money(string str)
		{
			// For example, "₩1,234,567원" strips to "1234567" and regroups to "1,234,567". "-1234"
			// becomes "-1,234".
			return com(decom(str));
		}

		public bool Print_go()
		{
			using(PrintDialog pmdlg = new PrintDialog())
			{
				pmdlg.Document = doc;
				// Returns true only when the user confirms the dialog. The document is then handed
				// to Print_pages.print.
				if(pmdlg.ShowDialog() == DialogResult.OK)
				{
					Print_pages.print(doc);
					return true;
				}
			}
			return false;
		}

		private void TRADEPRINT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set, so the form sees these keys before any control does. Esc closes
			// the form, and Ctrl+P prints.
			if(e.KeyCode == Keys.Escape)
				this.Close();
			if(e.Control == true && e.KeyCode == Keys.P)
				Button_print_Click(sender,e);
		}

		private void Button_end_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Button_zoom_Click(object sender, System.EventArgs e)
		{
			Viewer.Zoom = Viewer.Zoom + 0.1;
		}

		private void Button_far_Click(object sender, System.EventArgs e)
		{
			// Zoom is reduced only while it is above 0.1, which keeps it positive.
			if(Viewer.Zoom > 0.1)
				Viewer.Zoom = Viewer.Zoom - 0.1;
		}

		private void Button_first_Click(object sender, System.EventArgs e)
		{
			Viewer.StartPage = 0;
		}

		private void Button_pre_Click(object sender, System.EventArgs e)
		{
			if(Viewer.StartPage == 0)
			{
				MessageBox.Show("첫 페이지 입니다.");
				return;
			}
			else
				Viewer.StartPage--;
		}

		private void Button_next_Click(object sender, System.EventArgs e)
		{
			// StartPage is bounded by page_total, which is the number of grouped pages.
			if(Viewer.StartPage + 1 >= page_total)
			{
				MessageBox.Show("마지막 페이지 입니다.");
				return;
			}
			else
				Viewer.StartPage++;
		}

		private void Button_last_Click(object sender, System.EventArgs e)
		{
			Viewer.StartPage = page_total-1;
		}

		private void Button_print_Click(object sender, System.EventArgs e)
		{
			Print_go();
		}

		private void style(Control parent)
		{
			try
			{
				// Recurses into every child, so buttons, group boxes and labels at any depth use
				// the system style.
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

		/// <summary>
		/// Preview and print share one PrintDocument, so the page counter is reset after every
		/// run.
		/// </summary>
		private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			page_now = 0;
		}

		//금액표시 위한 함수
		private string com(string str)
		{
			try
			{
				// Inserts a comma before each run of three digits that reaches the end of the
				// string, for example "1234567" becomes "1,234,567".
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
				for(int i =0; i < str.Length; i++)
				{
					if(Char.IsNumber(str,i))
					{
						st+=str.Substring(i,1);
					}
					else if(str.Substring(i,1) == ".")
					{
						st+=str.Substring(i,1);
					}
					// A minus sign is kept only when it is the first character.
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

		//예외 처리 함수
		private void exception(string ee)
		{
			try
			{
				DataSet ds = new DataSet();
				// err.log is an XML DataSet. The whole file is read, one timestamped row is added,
				// and the file is rewritten. Any failure is ignored, so logging never throws.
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
			// Button_far
			// 
			this.Button_far.Location = new System.Drawing.Point(344, 8);
			this.Button_far.Name = "Button_far";
			this.Button_far.Size = new System.Drawing.Size(40, 23);
			this.Button_far.TabIndex = 6;
			this.Button_far.Text = "축소";
			this.Button_far.Click += new System.EventHandler(this.Button_far_Click);
			// 
			// Button_zoom
			// 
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
			// Print_tran
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(738, 512);
			this.Controls.Add(this.Viewer);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Name = "Print_tran";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "거래명세표 미리보기";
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

		private string type = "거래명세표";
		private string font = "굴림";

		private System.Windows.Forms.PrintPreviewControl Viewer;
		private PrintDocument doc;

		/// <summary>
		/// Valid only during doc_PrintPage. It is set to null afterward.
		/// </summary>
		Graphics g;
		Font ft_title;
		Font ft_big;
		Font ft;
		Font ftb;
		Font ft_s;

		Pen pn;
		Pen pn2;
		Pen pn_cut;
		Brush br;
		StringFormat sf;
		StringFormat sf_left;
		StringFormat sf_right;

		/// <summary>
		/// probe.xml의 tran 설정: 담당자 표시, 쪽 번호 표시, 일련번호 표시, 인수자란 표시.
		/// </summary>
		bool tranuser = true;
		bool tranpage = true;
		bool trannumber = true;
		bool tranaccepter = true;

		/// <summary>
		/// datas의 줄을 쪽별로 모은 목록. 쪽 번호는 datas의 번호 열이다.
		/// </summary>
		ArrayList pages = new ArrayList();
		/// <summary>
		/// The table height is sized to this value for every page.
		/// </summary>
		int rows_per_page = 1;
		int page_total = 1;
		/// <summary>
		/// The zero-based page that the next PrintPage event draws.
		/// </summary>
		int page_now = 0;

		/// <summary>
		/// Top and left offsets in millimetres. Both can be overridden from probe.xml.
		/// </summary>
		int mar_t = 8;
		int mar_l = 10;

		DataSet printData;

		public string user;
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
