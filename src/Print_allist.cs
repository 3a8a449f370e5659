/*
 * Shows a print preview of a list held in a caller's DataSet and prints it. A caller hands over
 * the list type and the data through setting_basic. That call runs print_set, which reads the font
 * and margins from probe.xml and the page direction and column layout from config.xml, then
 * attaches the PrintDocument to the preview. doc_PrintPage draws one page per call: the approval
 * box, title and search conditions on page one, a short title on later pages, then as many rows as
 * fit. The fields row_now, page_counter and page_total carry state from page to page, and the page
 * buttons read page_total.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;
using System.IO;

namespace selvalin
{
    /// <summary>
    /// 목록 인쇄. The general list printer used by the reports and lists (DIAGRAM, INPUTBASIC,
    /// INPUTMOVE, MOVECHANGELIST, REGISTER). It takes a DataSet of:
    /// "final2" one row, first = title (the type), second..sixth = search conditions, seven..nine =
    /// administrator/date/phone as the caller fills them; "final" the rows, columns header1..;
    /// "users" check1..check5 = the approval box titles; optionally "header" h1.. = column titles.
    /// Without "header", the titles, widths and alignment are the visible rows of the type's
    /// table in config.xml. The font, margins (mm) and direction are the ones PRINTSETTING keeps
    /// for the general list: probe.xml tran/alllistfont, alllistfontsize, print/top, left, right,
    /// buttom, and config.xml form/vertical (1 = landscape).
    /// </summary>
    public class Print_allist : System.Windows.Forms.Form
    {
        /// <summary>
        /// Names the config.xml table that gives the column layout and the form row that gives the
        /// direction. It is also the document name and the key PRINTSETTING edits.
        /// </summary>
        private string type = "";
        /// <summary>
        /// Replaced by setting_basic. The empty DataSet from the constructor makes cell return ""
        /// until data arrives.
        /// </summary>
        private DataSet printData;

        private System.Windows.Forms.PrintPreviewControl Viewer;
        private System.Windows.Forms.Button Button_setting;
        private System.Windows.Forms.Button Button_print;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button Button_end;
        private System.Windows.Forms.Button Button_pre;
        private System.Windows.Forms.Button Button_next;
        private System.Windows.Forms.Button Button_last;
        private System.Windows.Forms.Button Button_first;
        private System.Windows.Forms.Button Button_zoom;
        private System.Windows.Forms.Button Button_far;

        /// <summary>
        /// Raises PrintPage once per page for as long as the handler sets HasMorePages. This
        /// happens both for the preview and for real printing.
        /// </summary>
        private PrintDocument doc;
        /// <summary>
        /// Valid only while doc_PrintPage runs; it is cleared at the end of each page.
        /// </summary>
        private Graphics g;
        private Font ft_title;
        private Font ft_9_n;
        private Pen pn;
        private Pen pn2;
        private Brush br;
        private StringFormat sf;
        private StringFormat sf_right;
        private StringFormat sf_left;

        // 열 제목, 폭, 정렬
        private string[] titles = new string[0];
        /// <summary>
        /// Relative widths, not page units. doc_PrintPage scales them so their sum fills the
        /// printable width.
        /// </summary>
        private float[] widths = new float[0];
        /// <summary>
        /// Parallel to titles: aligns[i] formats column i of the "final" rows.
        /// </summary>
        private StringFormat[] aligns = new StringFormat[0];

        // 여백(mm): the stored margins are added to a fixed 10 mm edge.
        private const float edge = 10;
        /// <summary>
        /// Millimetres read from probe.xml. If reading fails on a later call, the values from the
        /// previous call stay.
        /// </summary>
        private float mar_t = 0;
        private float mar_l = 0;
        private float mar_r = 0;
        private float mar_b = 0;

        /// <summary>
        /// Largest page number reached in a print pass. The next and last buttons rely on it, so it
        /// is only right after the preview has drawn every page.
        /// </summary>
        int page_total = 1;
        /// <summary>
        /// One-based number of the page being drawn. It is reset to 1 once the last page is drawn.
        /// </summary>
        int page_counter = 1;
        // 다음 페이지에 찍을 행
        int row_now = 0;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Print_allist()
        {
            try
            {
                InitializeComponent();
                style(this);

                // EndPrint is hooked so the page state resets even when a pass stops early.
                doc = new System.Drawing.Printing.PrintDocument();
                doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.doc_PrintPage);
                doc.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.doc_EndPrint);
                doc.DocumentName = "목록";

                Viewer.UseAntiAlias = true;
                Viewer.Zoom = 1;

                // All three formats disable wrapping and trim by character. Long text is therefore
                // cut at the cell edge instead of spilling into the next row.
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.Character;

                sf_right = new StringFormat();
                sf_right.Alignment = StringAlignment.Far;
                sf_right.LineAlignment = StringAlignment.Center;
                sf_right.FormatFlags = StringFormatFlags.NoWrap;
                sf_right.Trimming = StringTrimming.Character;

                sf_left = new StringFormat();
                sf_left.Alignment = StringAlignment.Near;
                sf_left.LineAlignment = StringAlignment.Center;
                sf_left.FormatFlags = StringFormatFlags.NoWrap;
                sf_left.Trimming = StringTrimming.Character;

                // Widths in hundredths of an inch: about 0.25 mm and 0.5 mm.
                pn = new System.Drawing.Pen(System.Drawing.Color.Black, 1f);
                pn2 = new System.Drawing.Pen(System.Drawing.Color.Black, 2f);
                br = System.Drawing.Brushes.Black;

                // ft_title stays fixed, but ft_9_n is replaced in print_set by the configured list
                // font.
                ft_title = new Font("바탕", 18, System.Drawing.FontStyle.Bold);
                ft_9_n = new Font("바탕", 9);

                printData = new System.Data.DataSet("a");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Must be called before the form is shown. print_set builds the layout before the document
        /// is attached, because the preview draws from doc.
        /// </summary>
        public void setting_basic(string type, DataSet printData)
        {
            try
            {
                this.type = type;
                this.printData = printData;
                doc.DocumentName = type;
                print_set();
                Viewer.Document = doc;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Reads the general list settings and the column titles for this type.
        /// </summary>
        private void print_set()
        {
            // Defaults for when probe.xml lacks the entries. If a read fails partway, values read
            // before the failure are kept.
            string font = "바탕";
            float fontsize = 9;
            bool landscape = false;
            DataSet ds_probe = new DataSet("printsetting");
            DataSet ds_config = new DataSet("config");
            try
            {
                ds_probe.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");
                DataRow tran = ds_probe.Tables["tran"].Rows[0];
                if (tran.Table.Columns.Contains("alllistfont") && tran["alllistfont"].ToString() != "")
                {
                    font = tran["alllistfont"].ToString();
                }
                if (tran.Table.Columns.Contains("alllistfontsize") && tran["alllistfontsize"].ToString() != "")
                {
                    // Convert.ToSingle parses with the current culture.
                    fontsize = Convert.ToSingle(tran["alllistfontsize"].ToString());
                }
                DataRow print = ds_probe.Tables["print"].Rows[0];
                mar_t = Convert.ToSingle(print["top"].ToString());
                mar_l = Convert.ToSingle(print["left"].ToString());
                mar_r = Convert.ToSingle(print["right"].ToString());
                mar_b = Convert.ToSingle(print["buttom"].ToString());
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            ft_9_n = new Font(font, fontsize);

            DataTable columns = null;
            try
            {
                ds_config.ReadXml(Application.StartupPath.ToString() + "\\config.xml");
                // Every matching form row is checked, so the last one wins. A missing "vertical"
                // column leaves the page in portrait.
                for (int a = 0; ds_config.Tables["form"] != null && a < ds_config.Tables["form"].Rows.Count; a++)
                {
                    if (ds_config.Tables["form"].Rows[a]["name"].ToString() == type && ds_config.Tables["form"].Columns.Contains("vertical"))
                    {
                        landscape = ds_config.Tables["form"].Rows[a]["vertical"].ToString().Trim() == "1";
                    }
                }
                // The DataSet indexer gives null when config.xml has no table named after the
                // type.
                columns = ds_config.Tables[type];
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            doc.DefaultPageSettings.Landscape = landscape;

            System.Collections.ArrayList title = new System.Collections.ArrayList();
            System.Collections.ArrayList width = new System.Collections.ArrayList();
            System.Collections.ArrayList align = new System.Collections.ArrayList();
            // Column layout is chosen in this order: the caller's "header" table, then the type's
            // config.xml table, then a guess from the "final" rows.
            if (printData.Tables.Contains("header") && printData.Tables["header"].Rows.Count != 0)
            {
                // The caller names the columns itself.
                DataRow row = printData.Tables["header"].Rows[0];
                // Stops at the first empty title. For example, h1 "품명", h2 "수량", h3 "" gives two
                // columns of equal width.
                for (int i = 0; i < row.Table.Columns.Count && row[i].ToString() != ""; i++)
                {
                    title.Add(row[i].ToString());
                    width.Add(1f);
                    align.Add(sf_left);
                }
            }
            else if (columns != null)
            {
                // The printed columns are the visible ones, in the order of the table's rows.
                for (int i = 0; i < columns.Rows.Count; i++)
                {
                    if (columns.Rows[i]["visible"].ToString() != "1") continue;
                    title.Add(columns.Rows[i]["item"].ToString());
                    // Missing or non-numeric widths count as 100. For example, widths 200, 100 and
                    // 100 give the columns half, a quarter and a quarter of the line.
                    float w = 100;
                    try { w = Convert.ToSingle(columns.Rows[i]["width"].ToString()); } catch { }
                    width.Add(w);
                    // A missing or unknown align value falls back to left alignment.
                    string a = columns.Columns.Contains("align") ? columns.Rows[i]["align"].ToString() : "";
                    align.Add(a == "right" ? sf_right : a == "center" ? sf : sf_left);
                }
            }
            else if (printData.Tables.Contains("final"))
            {
                // No titles known: every column that holds a value is printed, untitled.
                int count = 0;
                foreach (DataRow row in printData.Tables["final"].Rows)
                {
                    // Scans each row from the right but stops at the current count, so a row can
                    // only raise it. Last values in columns 2, 4 and 1 give count 3, then 5, then
                    // stay 5.
                    for (int i = row.Table.Columns.Count - 1; i >= count; i--)
                    {
                        if (row[i].ToString() != "")
                        {
                            count = i + 1;
                            break;
                        }
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    title.Add("");
                    width.Add(1f);
                    align.Add(sf_left);
                }
            }
            titles = (string[])title.ToArray(typeof(string));
            widths = (float[])width.ToArray(typeof(float));
            aligns = (StringFormat[])align.ToArray(typeof(StringFormat));
        }

        /// <summary>
        /// Gives "" for a missing table, row or column, so callers may leave out any optional part
        /// of the DataSet.
        /// </summary>
        private string cell(string table, int row, string column)
        {
            if (!printData.Tables.Contains(table) || printData.Tables[table].Rows.Count <= row || !printData.Tables[table].Columns.Contains(column))
            {
                return "";
            }
            return printData.Tables[table].Rows[row][column].ToString();
        }

        private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            g = e.Graphics;
            // Coordinates stay in the page's own unit, hundredths of an inch like PageBounds
            // (text is misplaced under a millimetre PageUnit on Mono); mm converts millimetres.
            float mm = 100f / 25.4f;
            float left = (edge + mar_l) * mm;
            float right = e.PageBounds.Width - (edge + mar_r) * mm;
            float bottom = e.PageBounds.Height - (edge + mar_b) * mm;
            // Row height is the font height plus 1.5 mm of padding.
            float line = ft_9_n.GetHeight(g) + 1.5f * mm;
            float y = (edge + mar_t) * mm;
            try
            {
                if (page_counter == 1)
                {
                    // Starting page one from row 0 lets each new pass, preview or print, begin at
                    // the first row.
                    row_now = 0;
                    // 결재란: one cell per title given, at the top right.
                    int signs = 0;
                    // Empty approval titles are skipped, so the cells that remain sit side by
                    // side. With only check1 and check3 set, two 15 mm cells form a 30 mm box that
                    // ends at the right margin.
                    for (int i = 1; i <= 5; i++)
                    {
                        if (cell("users", 0, "check" + i).Trim() != "") signs++;
                    }
                    float sign_h = 0;
                    if (signs != 0)
                    {
                        float sign_w = 15 * mm;
                        sign_h = 20 * mm;
                        float x = right - sign_w * signs;
                        g.DrawRectangle(pn, x, y, sign_w * signs, sign_h);
                        g.DrawLine(pn, x, y + 6 * mm, right, y + 6 * mm);
                        for (int i = 1; i <= 5; i++)
                        {
                            string check = cell("users", 0, "check" + i).Trim();
                            if (check == "") continue;
                            g.DrawString(check, ft_9_n, br, new RectangleF(x, y, sign_w, 6 * mm), sf);
                            x += sign_w;
                            // No divider is drawn after the last cell, because the rectangle's
                            // right side already closes it.
                            if (x < right) g.DrawLine(pn, x, y, x, y + sign_h);
                        }
                    }
                    // A PointF with centred format centres the title on that point, midway between
                    // the margins and 8 mm down.
                    g.DrawString(cell("final2", 0, "first"), ft_title, br, new PointF((left + right) / 2, y + 8 * mm), sf);
                    // The header block is at least 16 mm tall, or 20 mm when the approval box is
                    // drawn, plus a 2 mm gap.
                    y += Math.Max(sign_h, 16 * mm) + 2 * mm;
                    // 검색조건, then the administrator, date and phone at the right of the last line.
                    string[] names = new string[] { "second", "third", "fourth", "fiveth", "sixth" };
                    for (int i = 0; i < names.Length; i++)
                    {
                        string text = cell("final2", 0, names[i]);
                        // An empty condition takes no line.
                        if (text == "") continue;
                        g.DrawString(text, ft_9_n, br, new RectangleF(left, y, right - left, line), sf_left);
                        y += line;
                    }
                    string tail = (cell("final2", 0, "seven") + "  " + cell("final2", 0, "eight") + "  " + cell("final2", 0, "nine")).Trim();
                    g.DrawString(tail, ft_9_n, br, new RectangleF(left, y, right - left, line), sf_right);
                    y += line + mm;
                }
                else
                {
                    // Later pages repeat only the title, small and at the left.
                    g.DrawString(cell("final2", 0, "first"), ft_9_n, br, new RectangleF(left, y, right - left, line), sf_left);
                    y += line + mm;
                }

                // Column edges, scaled to the printable width.
                float total = 0;
                for (int i = 0; i < widths.Length; i++) total += widths[i];
                // Holds one more edge than there are columns. With widths 200, 100 and 100 on a
                // 700-unit line, the edges are left, +350, +525 and +700.
                float[] xs = new float[widths.Length + 1];
                xs[0] = left;
                for (int i = 0; i < widths.Length; i++)
                {
                    // If every width is 0, the total becomes 1 to avoid dividing by zero, and
                    // every column then gets zero width.
                    xs[i + 1] = xs[i] + (right - left) * widths[i] / (total == 0 ? 1 : total);
                }

                // Title row
                g.DrawLine(pn2, left, y, right, y);
                for (int i = 0; i < titles.Length; i++)
                {
                    g.DrawString(titles[i], ft_9_n, br, new RectangleF(xs[i], y, xs[i + 1] - xs[i], line), sf);
                }
                y += line;
                g.DrawLine(pn, left, y, right, y);

                DataTable rows = printData.Tables["final"];
                // A missing "final" table gives 0 rows, so only the title row is drawn.
                int count = rows == null ? 0 : rows.Rows.Count;
                int first_row = row_now;
                // A row is drawn only if a further line still fits above the bottom. That last
                // line is kept for the page number.
                while (row_now < count && y + line <= bottom - line)
                {
                    DataRow row = rows.Rows[row_now];
                    // Data columns are matched to titles by position, not by name. Extra columns
                    // on either side are left out.
                    for (int i = 0; i < titles.Length && i < rows.Columns.Count; i++)
                    {
                        // Each cell is inset by 0.5 mm on both sides so the text clears the cell
                        // edges.
                        g.DrawString(row[i].ToString(), ft_9_n, br, new RectangleF(xs[i] + 0.5f * mm, y, xs[i + 1] - xs[i] - mm, line), aligns[i]);
                    }
                    y += line;
                    row_now++;
                }
                g.DrawLine(pn2, left, y, right, y);
                g.DrawString("- " + page_counter + " -", ft_9_n, br, new RectangleF(left, bottom - line, right - left, line), sf);

                // A page with no room for a single row ends the printout rather than repeating.
                if (row_now < count && row_now > first_row)
                {
                    // page_total follows the highest page reached, so a shorter re-render does not
                    // lower it until its last page.
                    page_counter++;
                    if (page_counter > page_total) page_total = page_counter;
                    e.HasMorePages = true;
                }
                else
                {
                    // On the last page the total is set exactly, and the counter resets so the
                    // next pass starts at page one.
                    page_total = page_counter;
                    page_counter = 1;
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                // HasMorePages is still false here, so an error ends the printout after this page.
                page_counter = 1;
            }
            g = null;
        }

        private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Also resets state when a pass ends before its last page, so the next pass starts
            // from row 0.
            page_counter = 1;
            row_now = 0;
        }

        /// <summary>
        /// Prints through the print dialog. close: close this form afterwards.
        /// </summary>
        public void print(bool close)
        {
            try
            {
                using (System.Windows.Forms.PrintDialog printdialog = new PrintDialog())
                {
                    // Lets the user enter a page range in the dialog.
                    printdialog.AllowSomePages = true;
                    printdialog.Document = this.doc;
                    if (printdialog.ShowDialog() == DialogResult.OK)
                    {
                        // The printer and options chosen in the dialog go to the document before
                        // printing.
                        doc.PrinterSettings = printdialog.PrinterSettings;
                        Print_pages.print(doc);
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            // Closing happens even when the dialog was cancelled or printing failed.
            if (close)
            {
                this.Close();
            }
        }

        /// <summary>
        /// The form has KeyPreview on, so these keys work even when the preview has focus. Ctrl+P
        /// prints without closing the form.
        /// </summary>
        private void TRADEPRINT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            if (e.Control && e.KeyCode == Keys.P)
            {
                Button_print_Click(sender, e);
            }
        }

        private void Button_setting_Click(object sender, System.EventArgs e)
        {
            try
            {
                // On OK the layout is read again, and InvalidatePreview redraws every page, which
                // also updates page_total.
                PRINTSETTING prt = new PRINTSETTING(this.type);
                if (prt.ShowDialog() == DialogResult.OK)
                {
                    print_set();
                    Viewer.InvalidatePreview();
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        private void Button_end_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Button_zoom_Click(object sender, System.EventArgs e)
        {
            // Each click changes the zoom by 0.1. The zoom goes down only while it is above 0.1.
            Viewer.Zoom = Viewer.Zoom + 0.1;
        }

        private void Button_far_Click(object sender, System.EventArgs e)
        {
            if (Viewer.Zoom > 0.1)
            {
                Viewer.Zoom = Viewer.Zoom - 0.1;
            }
        }

        private void Button_first_Click(object sender, System.EventArgs e)
        {
            Viewer.StartPage = 0;
        }

        private void Button_pre_Click(object sender, System.EventArgs e)
        {
            if (Viewer.StartPage == 0)
            {
                MessageBox.Show("첫 페이지 입니다.");
                return;
            }
            Viewer.StartPage = Viewer.StartPage - 1;
        }

        private void Button_next_Click(object sender, System.EventArgs e)
        {
            // StartPage counts from zero, so with 3 pages the last page is StartPage 2.
            if (Viewer.StartPage + 1 == page_total)
            {
                MessageBox.Show("마지막 페이지 입니다.");
                return;
            }
            Viewer.StartPage = Viewer.StartPage + 1;
        }

        private void Button_last_Click(object sender, System.EventArgs e)
        {
            Viewer.StartPage = page_total - 1;
        }

        private void Button_print_Click(object sender, System.EventArgs e)
        {
            print(false);
        }

        /// <summary>
        /// Walks nested containers recursively, so buttons inside panels get the system style too.
        /// </summary>
        private void style(Control parent)
        {
            try
            {
                foreach (Control control in parent.Controls)
                {
                    Button cmdbutton = control as Button;
                    if (cmdbutton != null)
                    {
                        cmdbutton.FlatStyle = FlatStyle.System;
                    }
                    style(control);
                }
            }
            catch (Exception d) { exception(d.ToString()); }
        }

        /// <summary>
        /// err.log is a DataSet written as XML. Each call reads the whole file, adds one row with
        /// the time and text, and writes it back. Any failure is ignored, so logging never throws
        /// to the caller.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet errorlog = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    errorlog.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!errorlog.Tables.Contains("log"))
                {
                    errorlog.Tables.Add("log");
                }
                if (!errorlog.Tables["log"].Columns.Contains("list"))
                {
                    errorlog.Tables["log"].Columns.Add("list");
                }
                DataRow dr = errorlog.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                errorlog.Tables["log"].Rows.Add(dr);
                errorlog.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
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
            // Print_allist
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(738, 512);
            this.Controls.Add(this.Viewer);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "Print_allist";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "인쇄 미리보기";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TRADEPRINT_KeyUp);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
