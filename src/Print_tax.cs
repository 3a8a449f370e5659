/*
 * Shows and prints a two-copy tax invoice on one A4 sheet. The caller builds the form, then calls
 * setting_basic, which stores the form type and data, reads probe.xml and builds the fonts before
 * attaching the document to the preview. The fonts exist only after that call. For each page,
 * doc_PrintPage stores the page Graphics in g and sets a millimetre world transform. draw_copy
 * then runs twice and, through party and table, reads the users, other and datas1 rows with col,
 * so missing data prints blank. Print_go sends the same document to the printer through
 * Print_pages, and caught exceptions are appended to err.log.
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
	/// 세금계산서 인쇄. setting_basic으로 받은 DataSet(users, other, datas1)을 A4 한 장에 공급자 보관용과
	/// 공급받는자 보관용 두 부로 그린다. ShowDialog는 미리보기, Print_go는 바로 인쇄.
	/// "세금계산서", "세금계산서2"는 세금계산서 양식, "세금계산서3"은 세액 칸이 없는 계산서 양식이다.
	/// datas1에는 합계(sum_supply, sum_tex, tex_total), 영수/청구(etc), 비고(memos)와 품목 네 줄
	/// (month_0~3, day_, product_, unit_, price_, supply_, tax_)이 들어 있다.
	/// </summary>
	public class Print_tax : System.Windows.Forms.Form
	{
		public Print_tax(MAIN Main)
		{
			try
			{
				InitializeComponent();
				style(this);
				this.Main = Main;

				// The drawing code never reads these margins; each copy is placed by mar_t and
				// mar_l in millimetres from the paper corner.
				doc = new PrintDocument();
				doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.doc_PrintPage);
				doc.DocumentName = "세금계산서";
				doc.DefaultPageSettings.Margins = new Margins(100,100,100,100);
				Viewer.UseAntiAlias = true;
				// Set after InitializeComponent, so it overrides the designer's 0.3 zoom.
				Viewer.Zoom = 1.0d;
				// Three formats (centred, left with ellipsis, right) are shared by every cell; all
				// of them disable wrapping.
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
				// The width is in world units, so under the page transform this is a 0.2 mm dashed
				// line.
				pn_cut = new Pen(Color.Gray,0.2f);
				pn_cut.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				// An empty placeholder set makes first_row return null, and every field blank, if
				// the form is drawn before setting_basic supplies data.
				printData = new DataSet("a");
			}
			catch(Exception r_e)
			{
				// Errors are logged, not rethrown, so the form can open partly initialised.
				exception(r_e.ToString());
			}
		}

		/// <summary>
		/// type은 "세금계산서", "세금계산서2", "세금계산서3". probe.xml의 세금계산서 인쇄 설정을 읽는다.
		/// </summary>
		public void setting_basic(string type,DataSet printData)
		{
			try
			{
				this.type = type;
				this.printData = printData;
				print_setting();
				// Attached last, so the preview renders with the type, data and fonts just set.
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
				// If the file is missing or unreadable, the exception skips every assignment below
				// and the defaults stay.
				ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");
				int t = ConvertInt32(setting(ds, "print", "tax_margin_top"));
				int l = ConvertInt32(setting(ds, "print", "tax_margin_left"));
				// A zero, negative or unparsable value keeps the default: "12" gives a 12 mm top
				// margin, "" gives 0 and the top margin stays 8.
				if(t > 0) mar_t = t;
				if(l > 0) mar_l = l;
				// Colour is on only for the exact text "True", while the user and number options
				// stay on unless the text is exactly "False", so a missing value keeps them on.
				colors = setting(ds, "print", "colors") == "True";
				taxuser = setting(ds, "tran", "taxuser") != "False";
				taxnumber = setting(ds, "tran", "taxnumber") != "False";
				if(setting(ds, "tran", "taxfont").Trim() != "")
				{
					font = setting(ds, "tran", "taxfont").Trim();
				}
			}
			catch(Exception f)
			{
				exception(f.ToString());
			}
			// Built outside the try, so the fonts exist even when probe.xml fails; their sizes are
			// in millimetres via font_mm.
			ft_title = font_mm(18.0f, FontStyle.Bold);
			ft = font_mm(9.0f, FontStyle.Regular);
			ftb = font_mm(9.0f, FontStyle.Bold);
			ft_s = font_mm(7.5f, FontStyle.Regular);
		}

		private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Helpers draw through this field, which is valid only while this handler runs.
			g = e.Graphics;
			// All coordinates are millimetres from the paper's top-left corner. They are set by a world
			// transform over device pixels with fonts sized in world units, because Mono's libgdiplus
			// misplaces text drawn under PageUnit Millimeter.
			g.PageUnit = GraphicsUnit.Pixel;
			// At 600 dpi, for example, one world unit is 600 / 25.4 ≈ 23.6 device pixels, which is
			// one millimetre.
			g.ScaleTransform(g.DpiX / 25.4f, g.DpiY / 25.4f);
			try
			{
				// With the default mar_t of 8, the first copy spans 8 to 112 mm, the cut line is
				// at 151 and the second copy spans 156 to 260, within A4's 297 mm.
				draw_copy(mar_t, "(공급자 보관용)", Color.Red);
				g.DrawLine(pn_cut, 0, mar_t+143, 210, mar_t+143);
				draw_copy(mar_t+148, "(공급받는자 보관용)", Color.Blue);
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			// The form always fits on one page, which matches page_total of 1.
			e.HasMorePages = false;
			g = null;
		}

		/// <summary>
		/// 계산서 한 부를 top부터 그린다. 칸과 제목은 colors 설정이면 copy_color, 아니면 검정.
		/// </summary>
		private void draw_copy(float top, string copy_name, Color copy_color)
		{
			float x = mar_l;
			// Only "세금계산서3" drops the tax columns; any other type string, including an unknown
			// one, gets the tax layout.
			bool tax = type != "세금계산서3";
			DataRow us = first_row("users");
			DataRow ot = first_row("other");
			DataRow d1 = first_row("datas1");
			Color c = colors ? copy_color : Color.Black;
			// The pens and the label brush are rebuilt for each copy so each copy can take its own
			// colour; the data text always uses the black br.
			pn = new Pen(c, 0.2f);
			pn2 = new Pen(c, 0.5f);
			lb = new SolidBrush(c);
			br = Brushes.Black;

			// 제목과 일련번호
			g.DrawRectangle(pn2, x, top, 190, 104);
			g.DrawString(tax ? "세 금 계 산 서" : "계   산   서", ft_title, lb, new RectangleF(x, top+1, 130, 9), sf);
			g.DrawString(copy_name, ft_s, lb, new RectangleF(x, top+9, 130, 4), sf);
			g.DrawRectangle(pn, x+130, top+3, 56, 8);
			g.DrawLine(pn, x+148, top+3, x+148, top+11);
			g.DrawString("일련번호", ft_s, lb, new RectangleF(x+130, top+3, 18, 8), sf);
			// When the option is off, the serial box is still drawn with its label but left empty.
			if(taxnumber)
			{
				g.DrawString(col(ot, "tran_number"), ft, br, new RectangleF(x+149, top+3, 37, 8), sf);
			}

			// 공급자(왼쪽)와 공급받는자(오른쪽)
			float y = top + 14;
			g.DrawLine(pn2, x, y, x+190, y);
			// Both parties read the same users row; the prefix picks the columns, for example
			// "snumber" versus "cnumber". Only the supplier gets the stamp.
			party(x, y, "공\n급\n자", "s", us, true);
			party(x+95, y, "공\n급\n받\n는\n자", "c", us, false);
			g.DrawLine(pn2, x+95, y, x+95, y+32);

			// 작성일, 공급가액, 세액, 비고
			y += 32;
			// These are column edges in millimetres from x; each header sits between two adjacent
			// edges, so there is one more edge than there are headers, ending at the 190 mm frame
			// width.
			float[] ax = tax ? new float[] {0,40,90,135,190} : new float[] {0,40,110,190};
			string[] ah = tax ? new string[] {"작        성","공 급 가 액","세        액","비        고"} : new string[] {"작        성","공 급 가 액","비        고"};
			string[] av = tax ? new string[] {date(ot), money(col(d1, "sum_supply")), money(col(d1, "sum_tex")), col(d1, "memos")} : new string[] {date(ot), money(col(d1, "sum_supply")), col(d1, "memos")};
			table(x, y, ax, ah, 6, new string[][] {av}, 6);

			// 품목 네 줄
			y += 12;
			float[] ix = tax ? new float[] {0,8,16,90,106,128,154,178,190} : new float[] {0,8,16,100,118,144,178,190};
			string[] ih = tax ? new string[] {"월","일","품        목","수량","단  가","공급가액","세  액","비고"} : new string[] {"월","일","품        목","수량","단  가","공급가액","비고"};
			string[][] iv = new string[4][];
			for(int i = 0; i < 4; i++)
			{
				if(tax)
				{
					// Item i reads columns suffixed 0 to 3, for example "supply_2"; the last cell,
					// the note column, is always blank.
					iv[i] = new string[] {col(d1, "month_"+i), col(d1, "day_"+i), col(d1, "product_"+i), col(d1, "unit_"+i), col(d1, "price_"+i), blank_zero(col(d1, "supply_"+i)), blank_zero(col(d1, "tax_"+i)), ""};
				}
				else
				{
					iv[i] = new string[] {col(d1, "month_"+i), col(d1, "day_"+i), col(d1, "product_"+i), col(d1, "unit_"+i), col(d1, "price_"+i), blank_zero(col(d1, "supply_"+i)), ""};
				}
			}
			table(x, y, ix, ih, 6, iv, 6.5f);

			// 합계금액과 영수/청구
			y += 32;
			float[] bx = {0,38,66,94,122,150,190};
			string etc = col(d1, "etc");
			if(etc == "")
			{
				// An empty receipt/claim value prints as "청구".
				etc = "청구";
			}
			string[] bh = {"합 계 금 액","현    금","수    표","어    음","외상미수금",""};
			string[] bv = {money(col(d1, "tex_total")),"","","","",""};
			// The table is 6 + 8 = 14 mm, so 14 + 32 + 12 + 32 + 14 = 104 mm, exactly filling the
			// frame drawn at top.
			table(x, y, bx, bh, 6, new string[][] {bv}, 8);
			// Whitening the last cell's interior, inset 0.3 mm, erases its header/value separator
			// while the frame lines stay, so one sentence can span the full 14 mm height.
			g.FillRectangle(Brushes.White, x+bx[5]+0.3f, y+0.3f, bx[6]-bx[5]-0.8f, 13.4f);
			g.DrawString("이 금액을  " + etc + "  함", ftb, lb, new RectangleF(x+bx[5], y, bx[6]-bx[5], 14), sf);

			if(taxuser && user != null && user != "")
			{
				// The user field, set by the caller, is printed right-aligned just below the
				// frame.
				g.DrawString("담당: " + user, ft_s, br, new RectangleF(x+100, top+104.5f, 90, 4.5f), sf_right);
			}
		}

		/// <summary>
		/// 공급자(p "s") 또는 공급받는자(p "c") 칸: 등록번호, 상호·성명, 주소, 업태·종목 네 줄.
		/// </summary>
		private void party(float x, float y, string title, string p, DataRow us, bool stamp)
		{
			// There are four 8 mm rows giving a 32 mm block. The columns run from 0 to 7 for the
			// vertical title, 7 to 22 for the labels and 22 to 95 for the values, with the name
			// and item rows split again at 56 and 66.
			float rh = 8f;
			g.DrawLine(pn, x+7, y, x+7, y+32);
			g.DrawLine(pn, x+22, y, x+22, y+32);
			g.DrawString(title, ft_s, lb, new RectangleF(x, y, 7, 32), sf);
			for(int i = 1; i < 4; i++)
			{
				g.DrawLine(pn, x+7, y+rh*i, x+95, y+rh*i);
			}
			g.DrawLine(pn, x+56, y+rh, x+56, y+rh*2);
			g.DrawLine(pn, x+66, y+rh, x+66, y+rh*2);
			g.DrawLine(pn, x+56, y+rh*3, x+56, y+rh*4);
			g.DrawLine(pn, x+66, y+rh*3, x+66, y+rh*4);
			g.DrawString("등록번호", ft_s, lb, new RectangleF(x+7, y, 15, rh), sf);
			g.DrawString("상    호\n(법인명)", ft_s, lb, new RectangleF(x+7, y+rh, 15, rh), sf);
			g.DrawString("사 업 장\n주    소", ft_s, lb, new RectangleF(x+7, y+rh*2, 15, rh), sf);
			g.DrawString("업    태", ft_s, lb, new RectangleF(x+7, y+rh*3, 15, rh), sf);
			g.DrawString("성 명", ft_s, lb, new RectangleF(x+56, y+rh, 10, rh), sf);
			g.DrawString("종 목", ft_s, lb, new RectangleF(x+56, y+rh*3, 10, rh), sf);
			g.DrawString(col(us, p+"number"), ftb, br, new RectangleF(x+23, y, 71, rh), sf);
			g.DrawString(col(us, p+"names"), ft, br, new RectangleF(x+23, y+rh, 33, rh), sf_left);
			g.DrawString(col(us, p+"name"), ft, br, new RectangleF(x+67, y+rh, 27, rh), sf_left);
			g.DrawString(col(us, p+"address"), ft_s, br, new RectangleF(x+23, y+rh*2, 71, rh), sf_left);
			g.DrawString(col(us, p+"option1"), ft_s, br, new RectangleF(x+23, y+rh*3, 33, rh), sf_left);
			g.DrawString(col(us, p+"option2"), ft_s, br, new RectangleF(x+67, y+rh*3, 27, rh), sf_left);
			if(stamp)
			{
				Image img = load_stamp(us);
				if(img != null)
				{
					// A 9 mm stamp overlaps the right end of the name cell in the second row.
					g.DrawImage(img, x+85, y+rh-0.5f, 9, 9);
				}
			}
		}

		/// <summary>
		/// 머리줄(head_h)과 값 줄(row_h)로 된 표. cx는 왼쪽부터의 열 경계. 숫자 열(품목·비고·날짜 밖)은
		/// 오른쪽 맞춤.
		/// </summary>
		private void table(float x, float y, float[] cx, string[] heads, float head_h, string[][] values, float row_h)
		{
			// values must hold rows at least as long as heads, and cx needs one more entry than
			// heads.
			float h = head_h + row_h * values.Length;
			g.DrawLine(pn2, x, y, x+190, y);
			g.DrawLine(pn, x, y+head_h, x+190, y+head_h);
			for(int r = 1; r <= values.Length; r++)
			{
				// The last row's bottom edge uses the thick pen to close the table.
				g.DrawLine(r == values.Length ? pn2 : pn, x, y+head_h+row_h*r, x+190, y+head_h+row_h*r);
			}
			for(int i = 0; i < heads.Length; i++)
			{
				if(i > 0)
				{
					g.DrawLine(pn, x+cx[i], y, x+cx[i], y+h);
				}
				g.DrawString(heads[i], ft_s, lb, new RectangleF(x+cx[i], y, cx[i+1]-cx[i], head_h), sf);
				for(int r = 0; r < values.Length; r++)
				{
					StringFormat f = sf_right;
					// The alignment comes from the header text with spaces removed: item and note
					// columns are left-aligned, and date, month and day are centred. Everything
					// else, including the empty last header, is right-aligned as money.
					if(heads[i].Replace(" ", "") == "품목" || heads[i].Replace(" ", "") == "비고")
					{
						f = sf_left;
					}
					else if(heads[i].Replace(" ", "") == "작성" || heads[i] == "월" || heads[i] == "일")
					{
						f = sf;
					}
					// Values are inset 0.8 mm from each side of the cell.
					g.DrawString(values[r][i], ft, br, new RectangleF(x+cx[i]+0.8f, y+head_h+row_h*r, cx[i+1]-cx[i]-1.6f, row_h), f);
				}
			}
		}

		private string date(DataRow ot)
		{
			// With an empty year the whole date is blank, even when the month and day are set.
			if(col(ot, "year") == "")
			{
				return "";
			}
			// The month and day are zero-padded, so a month of "3" becomes "03".
			return col(ot, "year") + ". " + col(ot, "month").PadLeft(2, '0') + ". " + col(ot, "day").PadLeft(2, '0');
		}

		/// <summary>
		/// An unused item line comes with its amounts formatted as "0"; it is printed blank.
		/// </summary>
		private string blank_zero(string str)
		{
			// decom strips commas first, so "0" and "0,0" both blank, while "" stays "".
			if(decom(str) == "0")
			{
				return "";
			}
			return str;
		}

		/// <summary>
		/// A font of pt points, sized in millimetres of the world transform.
		/// </summary>
		private Font font_mm(float pt, FontStyle style)
		{
			// For example, 9 pt gives 9 × 25.4 / 72 ≈ 3.18 mm.
			return new Font(font, pt * 25.4f / 72f, style, GraphicsUnit.World);
		}

		private DataRow first_row(string table)
		{
			// Returns null for a missing or empty table; col then turns every field of that row
			// into "".
			if(printData.Tables.Contains(table) && printData.Tables[table].Rows.Count != 0)
			{
				return printData.Tables[table].Rows[0];
			}
			return null;
		}

		private string col(DataRow row, string name)
		{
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
					byte[] bytes = us["stamp"] as byte[];
					if(bytes != null && bytes.Length != 0)
					{
						// A byte array is tried first. An empty array is neither decoded nor
						// treated as a path, so it gives null.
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
				// A missing table, row or column throws and becomes "".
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
				return Convert.ToInt32(str);
			}
			catch
			{
				return 0;
			}
		}

		private string money(string str)
		{
			// "1234567" is stripped to digits and then grouped, giving "1,234,567".
			return com(decom(str));
		}

		public bool Print_go()
		{
			using(PrintDialog pmdlg = new PrintDialog())
			{
				pmdlg.Document = doc;
				// The dialog stores the chosen printer in doc.PrinterSettings, which Print_pages
				// copies onto its own printer document.
				if(pmdlg.ShowDialog() == DialogResult.OK)
				{
					// Printing goes through preview images rather than drawing straight to the
					// printer.
					Print_pages.print(doc);
					return true;
				}
			}
			return false;
		}

		private void TRADEPRINT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets the form see keys before its controls do.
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
			// Zoom shrinks only while it is above 0.1.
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
			// page_total stays 1, so the next and last buttons leave the preview on page 0.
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
				foreach(Control c in parent.Controls)
				{
					Button button = c as Button;
					GroupBox group = c as GroupBox;
					Label label = c as Label;

					if(button != null) button.FlatStyle = FlatStyle.System;
					else if(group != null) group.FlatStyle = FlatStyle.System;
					else if(label != null) label.FlatStyle = FlatStyle.System;

					// Recursion applies the style to controls at every depth, such as the buttons
					// inside panel1.
					style(c);
				}
			}
			catch(Exception e)
			{ exception(e.ToString()); }
		}

		//금액표시 위한 함수
		private string com(string str)
		{
			try
			{
				// The comma goes before each run of three digits that reaches the end of the text,
				// so any text not ending in digits, such as "1234.5", gets no commas.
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
					// A leading minus is kept, so "-1,000" becomes "-1000".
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
				// Each entry is appended to err.log in the startup folder, a DataSet XML file with
				// one timestamped row per error. Any failure while logging is ignored.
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
			// Print_tax
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(738, 512);
			this.Controls.Add(this.Viewer);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Name = "Print_tax";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "세금계산서 미리보기";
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

		private MAIN Main;
		private string type = "세금계산서";
		private string font = "굴림";

		private System.Windows.Forms.PrintPreviewControl Viewer;
		private PrintDocument doc;

		/// <summary>
		/// This is the page Graphics, set only inside doc_PrintPage and cleared after it.
		/// </summary>
		Graphics g;
		Font ft_title;
		Font ft;
		Font ftb;
		Font ft_s;

		/// <summary>
		/// The pens are 0.2 mm thin and 0.5 mm thick, recreated by draw_copy in the copy's colour.
		/// </summary>
		Pen pn;
		Pen pn2;
		Pen pn_cut;
		Brush br;
		/// <summary>
		/// 양식의 칸 이름과 제목을 그리는 붓. colors 설정이면 보관용마다 빨강·파랑.
		/// </summary>
		Brush lb;
		StringFormat sf;
		StringFormat sf_left;
		StringFormat sf_right;

		/// <summary>
		/// probe.xml 설정: 컬러 인쇄, 담당자 표시, 일련번호 표시.
		/// </summary>
		bool colors = false;
		bool taxuser = true;
		bool taxnumber = true;

		int page_total = 1;

		/// <summary>
		/// These offsets are in millimetres from the top-left corner of the paper.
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
