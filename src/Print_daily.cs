/*
 * Renders a landscape daily summary report (일계표) into a print preview window and prints it on
 * request. setting_basic supplies a DataSet, and doc_PrintPage draws one page per call. It reads a
 * single row from each of the sign, property, buisness, today and etc tables, and one row per
 * account from the bank table. The fields part_now, unit_now and now_height carry progress between
 * calls, so a long bank list continues onto further pages. doc_EndPrint resets that progress so
 * each preview or print starts from the header again. Toolbar buttons and keys drive zoom, page
 * navigation and printing, and helper methods format numbers and append errors to an XML log.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;

namespace selvalin
{
    /// <summary>
    /// 일계표.
    /// </summary>
    public class Print_daily : System.Windows.Forms.Form
    {

        /// <summary>
        /// Passed to the PRINTSETTING dialog when the page-setup button is clicked.
        /// </summary>
        private string type;
        private string name;
        public bool pre;
        /// <summary>
        /// Holds the tables that doc_PrintPage reads; it is replaced wholesale by setting_basic.
        /// </summary>
        private DataSet printData;
        /// <summary>
        /// Scratch row reused by doc_PrintPage for whichever table it is reading at the moment.
        /// </summary>
        private DataRow dr;
        public string user;


        /// <summary>
        /// Preview surface bound to doc; it calls doc_PrintPage itself whenever it needs to build
        /// the pages.
        /// </summary>
        private System.Windows.Forms.PrintPreviewControl Viewer;
        private System.Windows.Forms.Button Button_setting;

        private PrintDocument doc;
        /// <summary>
        /// Drawing surface of the page currently being printed; it is valid only inside
        /// doc_PrintPage, which clears it on exit.
        /// </summary>
        private Graphics g;
        //폰트

        private Font ft_title;

        /// <summary>
        /// Fonts are sized in points, so the millimetre page unit set in doc_PrintPage does not
        /// rescale them.
        /// </summary>
        private Font ft_9_n;        

        private Font ft_large_14;

        /// <summary>
        /// Pen widths are read in the current page unit, so during page drawing these are 0.2 mm
        /// and 0.5 mm lines.
        /// </summary>
        private Pen pn;
        private Pen pn2;
        private Brush br;

        //스트링 포멧
        private StringFormat sf;
        /// <summary>
        /// sf centres text horizontally on an anchor point, sf2 centres it both ways inside a
        /// rectangle, sf_right makes text end at its anchor x, sf_right2 right-aligns and
        /// vertically centres inside a rectangle, and sf_left starts text at its anchor.
        /// </summary>
        private StringFormat sf2;
        private StringFormat sf_right;
        private StringFormat sf_right2;
        private StringFormat sf_left;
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
        /// The counters below persist across doc_PrintPage calls: part_now selects the section (0
        /// header block, 1 bank rows, 2 memo), unit_now is the index of the next bank row, and
        /// now_height is the millimetre y position of the next item on the current page.
        /// </summary>
        int vertical = 0;
        /// <summary>
        /// Incremented at every page break, starting from 1; the next and last buttons use it to
        /// find the final preview page.
        /// </summary>
        int page_total = 1;
        /// <summary>
        /// Only ever set to 1 in the shown code, by its initialiser and by doc_EndPrint.
        /// </summary>
        int page_counter = 1;
        int page_unit = 16;
        //디테일 부분 개수 카운팅
        int unit_now = 0;

        //권수 별로 출력문, 구분이 필요해서 추가함.
        int part_now = 0;

        // 현재 출력 높이
        int now_height = 0;

        int zoom = 100;

        /// <summary>
        /// Set when the print button opens its dialog and cleared by doc_EndPrint.
        /// </summary>
        bool is_printing = false;



        //마진값
        int mar_t = 4;
        /// <summary>
        /// mar_t and mar_l are millimetre offsets added to the fixed header coordinates; the bank
        /// section's starting height of 124 does not add mar_t, but a continuation page starts at
        /// mar_t + 10.
        /// </summary>
        int mar_l = 3;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Builds the print document, drawing tools and an empty placeholder data set; any failure
        /// is written to the error log instead of escaping the constructor.
        /// </summary>
        public Print_daily()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // Walks the whole control tree, including the buttons nested inside panel1, and
                // applies the system flat style.
                style(this);




                doc = new System.Drawing.Printing.PrintDocument();

                //이쪽에서 마진



                doc.DefaultPageSettings.Margins.Left = 100;
                // Margins are in hundredths of an inch; doc_PrintPage never reads e.MarginBounds
                // and draws at fixed millimetre positions, so these values do not move the layout.
                doc.DefaultPageSettings.Margins.Right = 100;
                doc.DefaultPageSettings.Margins.Top = 100;
                doc.DefaultPageSettings.Margins.Bottom = 100;

                // Every page request from both the preview control and a real print goes through
                // doc_PrintPage.
                doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.doc_PrintPage);
                // Resets the paging counters once a run finishes, so the next run starts again
                // from the header block.
                doc.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.doc_EndPrint);

                // The layout reaches mar_l + 253.5 = 256.5 mm across, so the pages are set to
                // landscape.
                doc.DefaultPageSettings.Landscape = true;
                doc.DocumentName = "일계표";

                Viewer.UseAntiAlias = true;

                // Replaces the 0.3 zoom set in InitializeComponent, so the preview opens at full
                // size.
                Viewer.Zoom = 1;
                Viewer.Document = doc;


                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;

                sf2 = new StringFormat();
                sf2.Alignment = StringAlignment.Center;
                sf2.LineAlignment = StringAlignment.Center;

                sf_right = new StringFormat();
                sf_right.Alignment = StringAlignment.Far;

                sf_right2 = new StringFormat();
                sf_right2.Alignment = StringAlignment.Far;
                sf_right2.LineAlignment = StringAlignment.Center;

                sf_left = new StringFormat();
                sf_left.Alignment = StringAlignment.Near;


                // Only pn is used for the grid lines in doc_PrintPage.
                pn = new System.Drawing.Pen(System.Drawing.Color.Black, 0.2f);
                pn2 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
                br = System.Drawing.Brushes.Black;

                ft_title = new Font("명조", 25, System.Drawing.FontStyle.Bold);

                ft_large_14 = new Font("명조", 14);
                
                ft_9_n = new Font("명조", 9);
                
                // An empty placeholder; until setting_basic supplies real tables, every lookup in
                // doc_PrintPage fails and the silent catch leaves the page blank.
                printData = new System.Data.DataSet("a");


                vertical = 0;
            }
            catch (Exception e)
            {
                // Errors go to err.log through exception(), which itself swallows any failure.
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Must be called before the preview or a print produces anything useful; the data set is
        /// expected to contain the tables sign, property, buisness, today, etc and bank.
        /// </summary>
        public void setting_basic(string type, DataSet printData)
        {
            try
            {
                this.printData = printData;
                // Assigning the document again after replacing the data makes the preview control
                // rebuild its pages from the new tables.
                Viewer.Document = doc;
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }



        /// <summary>
        /// Draws one page per call and sets e.HasMorePages to ask for another. On the first call it
        /// draws the fixed header grid, then continues straight into the bank rows. When the page
        /// bottom comes near, it saves its position in unit_now and now_height and returns; the
        /// next call resumes with the same section. After the last bank row it adds the memo block,
        /// moving it to a fresh page if it would not fit. Any exception, such as a missing table or
        /// a table with no rows, is swallowed, and the page ends with whatever was already drawn.
        /// </summary>
        private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            g = e.Graphics;
            // From here on, every coordinate and pen width is in millimetres.
            g.PageUnit = System.Drawing.GraphicsUnit.Millimeter;

            // PageBounds is in hundredths of an inch, and dividing by 3.95 converts to roughly
            // millimetres; for example, a bottom of 827 gives 209.37, which rounds to 209, less 10
            // gives 199 mm as the usable limit.
            int end_height = Convert.ToInt32(e.PageBounds.Bottom / 3.95) - 10;
            // Each table row is 5 mm tall.
            int unit_height = 5;
            try
            {
                //여기에 들어가는 것이 part_now = 0
                if (page_counter == 1 && part_now == 0)
                {
                  

                    // The header page is entered only while part_now is 0. The four outer boxes
                    // are the approval box at the top right and the cumulative, today and
                    // miscellaneous sections, all 238 mm wide from x = 18.5.
                    g.DrawRectangle(pn, mar_l + 182, mar_t + 4.5f, 71.5f, 20f);//종결재
                    g.DrawRectangle(pn, mar_l + 15.5f, mar_t + 36.5f, 238, 15);//누적영업
                    g.DrawRectangle(pn, mar_l + 15.5f, mar_t + 63.5f, 238, 30);//금일영업
                    g.DrawRectangle(pn, mar_l + 15.5f, mar_t + 105.5f, 238, 10);//기타

                    g.DrawLine(pn, mar_l + 182, mar_t + 11.5f, mar_l + 253.5f, mar_t + 11.5f);//종결재
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 41.5f, mar_l + 253.5f, mar_t + 41.5f);//누적영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 46.5f, mar_l + 253.5f, mar_t + 46.5f);//누적영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 68.5f, mar_l + 253.5f, mar_t + 68.5f);//금일영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 73.5f, mar_l + 253.5f, mar_t + 73.5f);//금일영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 78.5f, mar_l + 253.5f, mar_t + 78.5f);//금일영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 83.5f, mar_l + 253.5f, mar_t + 83.5f);//금일영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 88.5f, mar_l + 253.5f, mar_t + 88.5f);//금일영업
                    g.DrawLine(pn, mar_l + 15.5f, mar_t + 110.5f, mar_l + 253.5f, mar_t + 110.5f);//기타

                    // Splits the 71.5 mm approval box into five columns; the first four are 14.25
                    // mm wide and the last is 14.5 mm (253.5 - 239).
                    g.DrawLine(pn, mar_l + 196.25f, mar_t + 4.5f, mar_l + 196.25f, mar_t + 24.5f);//종결재
                    g.DrawLine(pn, mar_l + 210.50f, mar_t + 4.5f, mar_l + 210.50f, mar_t + 24.5f);//종결재
                    g.DrawLine(pn, mar_l + 224.75f, mar_t + 4.5f, mar_l + 224.75f, mar_t + 24.5f);//종결재
                    g.DrawLine(pn, mar_l + 239f, mar_t + 4.5f, mar_l + 239f, mar_t + 24.5f);//종결재

                  
                    // Column dividers for the two cumulative rows; the divider at 159.5 starts at
                    // the top of the box because it also separates the two headings in the first
                    // row.
                    g.DrawLine(pn, mar_l + 31.5f, mar_t + 41.5f, mar_l + 31.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 63.5f, mar_t + 41.5f, mar_l + 63.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 79.5f, mar_t + 41.5f, mar_l + 79.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 111.5f, mar_t + 41.5f, mar_l + 111.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 127.5f, mar_t + 41.5f, mar_l + 127.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 159.5f, mar_t + 36.5f, mar_l + 159.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 175.5f, mar_t + 41.5f, mar_l + 175.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 207.5f, mar_t + 41.5f, mar_l + 207.5f, mar_t + 51.5f);//누적영업
                    g.DrawLine(pn, mar_l + 223.5f, mar_t + 41.5f, mar_l + 223.5f, mar_t + 51.5f);//누적영업

                    // The dividers at 63.5, 111.5, 159.5 and 207.5 start at the box top and split
                    // the five group headings; the others start at 68.5, below the heading row.
                    g.DrawLine(pn, mar_l + 31.5f, mar_t + 68.5f, mar_l + 31.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 63.5f, mar_t + 63.5f, mar_l + 63.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 79.5f, mar_t + 68.5f, mar_l + 79.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 111.5f, mar_t + 63.5f, mar_l + 111.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 127.5f, mar_t + 68.5f, mar_l + 127.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 159.5f, mar_t + 63.5f, mar_l + 159.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 175.5f, mar_t + 68.5f, mar_l + 175.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 207.5f, mar_t + 63.5f, mar_l + 207.5f, mar_t + 93.5f);//금일영업
                    g.DrawLine(pn, mar_l + 223.5f, mar_t + 68.5f, mar_l + 223.5f, mar_t + 93.5f);//금일영업

                    g.DrawLine(pn, mar_l + 54.5f, mar_t + 105.5f, mar_l + 54.5f, mar_t + 115.5f);//기타
                    g.DrawLine(pn, mar_l + 95f, mar_t + 105.5f, mar_l + 95f, mar_t + 115.5f);//기타
                    g.DrawLine(pn, mar_l + 134.5f, mar_t + 105.5f, mar_l + 134.5f, mar_t + 115.5f);//기타
                    g.DrawLine(pn, mar_l + 134.5f, mar_t + 105.5f, mar_l + 134.5f, mar_t + 115.5f);//기타
                    g.DrawLine(pn, mar_l + 175f, mar_t + 105.5f, mar_l + 175f, mar_t + 115.5f);//기타
                    g.DrawLine(pn, mar_l + 214.5f, mar_t + 105.5f, mar_l + 214.5f, mar_t + 115.5f);//기타

                    // Labels use sf, so each x value is the centre of its text; the title is
                    // centred at mar_l + 128.
                    g.DrawString("일       계       표", ft_title, br, new Point(mar_l + 128, mar_t + 5), sf);

                    g.DrawString("[누적영업현황]", ft_9_n, br, new Point(mar_l + 35, mar_t + 30), sf);
                    g.DrawString("[금일영업현황]", ft_9_n, br, new Point(mar_l + 35, mar_t + 57), sf);
                    g.DrawString("[기타]", ft_9_n, br, new Point(mar_l + 27, mar_t + 99), sf);


                    g.DrawString("자산현황(누적)", ft_9_n, br, new Point(mar_l + 88, mar_t + 37), sf);
 
                    g.DrawString("영업활동현황(누적)", ft_9_n, br, new Point(mar_l + 206, mar_t + 37), sf);



                    // Row labels sit 1 mm below each horizontal line, so they fall inside the 5 mm
                    // rows drawn above.
                    g.DrawString("현금", ft_9_n, br, new Point(mar_l + 24, mar_t + 42), sf);

                    g.DrawString("미수금", ft_9_n, br, new Point(mar_l + 72, mar_t + 42), sf);

                    g.DrawString("기타채권", ft_9_n, br, new Point(mar_l + 120, mar_t + 42), sf);
                    g.DrawString("총매출액", ft_9_n, br, new Point(mar_l + 168, mar_t + 42), sf);
                    g.DrawString("수금액", ft_9_n, br, new Point(mar_l + 216, mar_t + 42), sf);


                    g.DrawString("은행", ft_9_n, br, new Point(mar_l + 24, mar_t + 47), sf);

                    g.DrawString("미지급금", ft_9_n, br, new Point(mar_l + 72, mar_t + 47), sf);

                    g.DrawString("기타채무", ft_9_n, br, new Point(mar_l + 120, mar_t + 47), sf);
                    g.DrawString("총매입액", ft_9_n, br, new Point(mar_l + 168, mar_t + 47), sf);
                    g.DrawString("지급액", ft_9_n, br, new Point(mar_l + 216, mar_t + 47), sf);

                    g.DrawString("매출", ft_9_n, br, new Point(mar_l + 40, mar_t + 64), sf);



                    g.DrawString("수급", ft_9_n, br, new Point(mar_l + 88, mar_t + 64), sf);


                    g.DrawString("매입", ft_9_n, br, new Point(mar_l + 136, mar_t + 64), sf);


                    g.DrawString("지급", ft_9_n, br, new Point(mar_l + 184, mar_t + 64), sf);

                    g.DrawString("견적및발주", ft_9_n, br, new Point(mar_l + 231, mar_t + 64), sf);



                    g.DrawString("매출건수", ft_9_n, br, new Point(mar_l + 24, mar_t + 69), sf);
                    g.DrawString("현금", ft_9_n, br, new Point(mar_l + 72, mar_t + 69), sf);


                    g.DrawString("매입건수", ft_9_n, br, new Point(mar_l + 120, mar_t + 69), sf);
                    g.DrawString("현금", ft_9_n, br, new Point(mar_l + 168, mar_t + 69), sf);


                    g.DrawString("견적건수", ft_9_n, br, new Point(mar_l + 216, mar_t + 69), sf);


                    g.DrawString("매출액", ft_9_n, br, new Point(mar_l + 24, mar_t + 74), sf);
                    g.DrawString("은행", ft_9_n, br, new Point(mar_l + 72, mar_t + 74), sf);

                    g.DrawString("매입액", ft_9_n, br, new Point(mar_l + 120, mar_t + 74), sf);
                    g.DrawString("은행", ft_9_n, br, new Point(mar_l + 168, mar_t + 74), sf);

                    g.DrawString("견적금액", ft_9_n, br, new Point(mar_l + 216, mar_t + 74), sf);


                    g.DrawString("미수금", ft_9_n, br, new Point(mar_l + 24, mar_t + 79), sf);
                    g.DrawString("카드", ft_9_n, br, new Point(mar_l + 72, mar_t + 79), sf);

                    g.DrawString("미지급금", ft_9_n, br, new Point(mar_l + 120, mar_t + 79), sf);
                    g.DrawString("카드", ft_9_n, br, new Point(mar_l + 168, mar_t + 79), sf);

                    g.DrawString("발주건수", ft_9_n, br, new Point(mar_l + 216, mar_t + 79), sf);


                    g.DrawString("수금액", ft_9_n, br, new Point(mar_l + 24, mar_t + 84), sf);
                    g.DrawString("어음", ft_9_n, br, new Point(mar_l + 72, mar_t + 84), sf);

                    g.DrawString("지급액", ft_9_n, br, new Point(mar_l + 120, mar_t + 84), sf);
                    g.DrawString("어음", ft_9_n, br, new Point(mar_l + 168, mar_t + 84), sf);

                    g.DrawString("발주금액", ft_9_n, br, new Point(mar_l + 216, mar_t + 84), sf);


                    g.DrawString("매출이익", ft_9_n, br, new Point(mar_l + 24, mar_t + 89), sf);
                    g.DrawString("총수금액", ft_9_n, br, new Point(mar_l + 72, mar_t + 89), sf);
                    g.DrawString("총지급액", ft_9_n, br, new Point(mar_l + 168, mar_t + 89), sf);


                    g.DrawString("기타입금액", ft_9_n, br, new Point(mar_l + 35, mar_t + 106), sf);
                    g.DrawString("기타출금액", ft_9_n, br, new Point(mar_l + 115, mar_t + 106), sf);
                    g.DrawString("현재고금액", ft_9_n, br, new Point(mar_l + 195, mar_t + 106), sf);

                    g.DrawString("총입금액", ft_9_n, br, new Point(mar_l + 35, mar_t + 111), sf);
                    g.DrawString("총출금액", ft_9_n, br, new Point(mar_l + 115, mar_t + 111), sf);
                    g.DrawString("신규거래처", ft_9_n, br, new Point(mar_l + 195, mar_t + 111), sf);







                    // Only row 0 of each summary table is read; a missing table or an empty one
                    // throws here and ends the page through the silent catch.
                    dr = null;
                    dr = this.printData.Tables["sign"].Rows[0];
                    g.DrawString(dr["s_date"].ToString(), ft_large_14, br, new Point(mar_l + 127, mar_t + 19), sf);
                    // Each approver label is drawn into a rectangle matching its approval column,
                    // so long text is clipped to the cell.
                    g.DrawString(dr["s_position1"].ToString(), ft_9_n, br, new RectangleF(mar_l + 182, mar_t + 6, 14.25f, 6), sf);
                    g.DrawString(dr["s_position2"].ToString(), ft_9_n, br, new RectangleF(mar_l + 196.25f, mar_t + 6, 14.25f, 6), sf);
                    g.DrawString(dr["s_position3"].ToString(), ft_9_n, br, new RectangleF(mar_l + 210.50f, mar_t + 6, 14.25f, 6), sf);
                    g.DrawString(dr["s_position4"].ToString(), ft_9_n, br, new RectangleF(mar_l + 224.75f, mar_t + 6, 14.25f, 6), sf);
                    g.DrawString(dr["s_position5"].ToString(), ft_9_n, br, new RectangleF(mar_l + 239f, mar_t + 6, 14.5f, 6), sf);

                    dr = null;
                    dr = this.printData.Tables["property"].Rows[0];
                    // Values use sf_right anchored about 0.5 mm left of the next column line, so
                    // numbers end just inside their cell.
                    g.DrawString(dr["td_cash"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 42), sf_right);
                    g.DrawString(dr["td_nright"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 42), sf_right);
                    g.DrawString(dr["td_bond"].ToString(), ft_9_n, br, new Point(mar_l + 159, mar_t + 42), sf_right);
                    g.DrawString(dr["td_bank"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 47), sf_right);
                    g.DrawString(dr["td_ngive"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 47), sf_right);
                    g.DrawString(dr["td_debt"].ToString(), ft_9_n, br, new Point(mar_l + 159, mar_t + 47), sf_right);

                    dr = null;
                    // The table name is spelled buisness and must match the data set exactly.
                    dr = this.printData.Tables["buisness"].Rows[0];
                    g.DrawString(dr["b_stotal"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 42), sf_right);
                    g.DrawString(dr["b_right"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 42), sf_right);
                    g.DrawString(dr["b_btotal"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 47), sf_right);
                    g.DrawString(dr["b_give"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 47), sf_right);

                    dr = null;
                    
                    // The today row fills the 5 x 4 grid of the today section, except two empty
                    // cells in the bottom row.
                    dr = this.printData.Tables["today"].Rows[0];
                    g.DrawString(dr["t_salecount"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 69), sf_right);
                    g.DrawString(dr["t_righcash"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 69), sf_right);
                    g.DrawString(dr["t_buycount"].ToString(), ft_9_n, br, new Point(mar_l + 159, mar_t + 69), sf_right);
                    g.DrawString(dr["t_givecash"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 69), sf_right);
                    g.DrawString(dr["t_esticount"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 69), sf_right);

                    g.DrawString(dr["t_saleprice"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 74), sf_right);
                    g.DrawString(dr["t_righbank"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 74), sf_right);
                    g.DrawString(dr["t_buyprice"].ToString(), ft_9_n, br, new Point(mar_l + 159, mar_t + 74), sf_right);
                    g.DrawString(dr["t_givebank"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 74), sf_right);
                    g.DrawString(dr["t_estiprice"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 74), sf_right);

                    g.DrawString(dr["t_salenright"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 79), sf_right);
                    g.DrawString(dr["t_rigcard"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 79), sf_right);
                    g.DrawString(dr["t_buyngive"].ToString(), ft_9_n, br, new Point(mar_l + 159, mar_t + 79), sf_right);
                    g.DrawString(dr["t_givecard"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 79), sf_right);
                    g.DrawString(dr["t_ordercount"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 79), sf_right);

                    g.DrawString(dr["t_saleright"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 84), sf_right);
                    g.DrawString(dr["t_righbill"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 84), sf_right);
                    g.DrawString(dr["t_buygive"].ToString(), ft_9_n, br, new Point(mar_l + 159, mar_t + 84), sf_right);
                    g.DrawString(dr["t_givebill"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 84), sf_right);
                    g.DrawString(dr["t_orderprice"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 84), sf_right);

                    g.DrawString(dr["t_salemerit"].ToString(), ft_9_n, br, new Point(mar_l + 63, mar_t + 89), sf_right);
                    g.DrawString(dr["t_righresult"].ToString(), ft_9_n, br, new Point(mar_l + 111, mar_t + 89), sf_right);
                    g.DrawString(dr["t_giveresult"].ToString(), ft_9_n, br, new Point(mar_l + 207, mar_t + 89), sf_right);



                    dr = null;
                    // The etc row is read again later for the memo text, so it must stay present
                    // across every page.
                    dr = this.printData.Tables["etc"].Rows[0];
                    g.DrawString(dr["et_in"].ToString(), ft_9_n, br, new Point(mar_l + 95, mar_t + 106), sf_right);
                    g.DrawString(dr["et_out"].ToString(), ft_9_n, br, new Point(mar_l + 175, mar_t + 106), sf_right);
                    g.DrawString(dr["et_remain"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 106), sf_right);
                    g.DrawString(dr["et_intotal"].ToString(), ft_9_n, br, new Point(mar_l + 95, mar_t + 111), sf_right);
                    g.DrawString(dr["et_outtotal"].ToString(), ft_9_n, br, new Point(mar_l + 175, mar_t + 111), sf_right);
                    g.DrawString(dr["et_new"].ToString(), ft_9_n, br, new Point(mar_l + 253, mar_t + 111), sf_right);

                    // Because the next check runs in the same call, the bank section begins on the
                    // same page as the header.
                    part_now++;

                
                }

                if (part_now == 1)
                {
                    // The heading and column titles are drawn only when no bank row has been
                    // printed yet, so a continuation page starts directly with rows.
                    if (unit_now == 0)
                    {
                        // Starts the section at 124 mm, below the miscellaneous box, which ends at
                        // mar_t + 115.5 = 119.5 mm.
                        now_height = 124;
                        g.DrawString("[계좌별잔고]", ft_9_n, br, new Point(mar_l + 33, now_height), sf);
                        now_height += 7;
                        g.DrawRectangle(pn, mar_l + 15.5f, now_height, 238f, 5f);//계좌별잔고
                        g.DrawLine(pn, mar_l + 87.5f, now_height, mar_l + 87.5f, now_height + unit_height);//계좌별잔고
                        g.DrawLine(pn, mar_l + 140.5f, now_height, mar_l + 140.5f, now_height + unit_height);//계좌별잔고
                        g.DrawLine(pn, mar_l + 197.5f, now_height, mar_l + 197.5f, now_height + unit_height);//계좌별잔고

                        g.DrawString("계좌명", ft_9_n, br, new Point(mar_l + 52, now_height + 1), sf);
                        g.DrawString("입금액", ft_9_n, br, new Point(mar_l + 115, now_height + 1), sf);
                        g.DrawString("출금액", ft_9_n, br, new Point(mar_l + 170, now_height + 1), sf);
                        g.DrawString("잔고", ft_9_n, br, new Point(mar_l + 225, now_height + 1), sf);

                        now_height += unit_height;


                    }

                    // An empty bank table skips the loop, leaving just the heading row before the
                    // memo section.
                    while (unit_now < this.printData.Tables["bank"].Rows.Count)
                    {
                        dr = null;
                        dr = this.printData.Tables["bank"].Rows[unit_now];
                        // Four cells of 72, 53, 57 and 56 mm add up to the 238 mm width used by
                        // the header boxes.
                        g.DrawRectangle(pn, mar_l + 15.5f, now_height, 72f, 5f);//계좌별잔고
                        g.DrawRectangle(pn, mar_l + 87.5f, now_height, 53f, 5f);//계좌별잔고
                        g.DrawRectangle(pn, mar_l + 140.5f, now_height, 57f, 5f);//계좌별잔고
                        g.DrawRectangle(pn, mar_l + 197.5f, now_height, 56f, 5f);//계좌별잔고
                    
                        
                        // Rectangle takes integers, so the text boxes are offset by about half a
                        // millimetre from the float cell borders.
                        g.DrawString(dr["bank_name"].ToString(), ft_9_n, br, new Rectangle(mar_l + 16, now_height, 71, 5), sf2);
                        g.DrawString(dr["bank_in_price"].ToString(),   ft_9_n, br, new Rectangle(mar_l + 88, now_height, 53, 5), sf_right2);
                        g.DrawString(dr["bank_out_price"].ToString(),  ft_9_n, br, new Rectangle(mar_l + 141, now_height, 57, 5), sf_right2);
                        g.DrawString(dr["bank_remain_price"].ToString(), ft_9_n, br, new Rectangle(mar_l + 198, now_height, 56, 5), sf_right2);

                        // The check runs after the row is drawn. With end_height 199, the rows
                        // start at 136 and step by 5; the row at 186 gives 186 + 15 = 201 >= 199,
                        // so 11 rows fit on the first page.
                        if (now_height + unit_height * 3 >= end_height)
                        {
                            // The row just drawn is counted before returning, so the next page
                            // resumes with the following row.
                            unit_now++;
                            page_total++;
                            now_height = mar_t + 10;
                            // Makes PrintDocument call doc_PrintPage again with part_now still 1,
                            // so this loop picks up at unit_now.
                            e.HasMorePages = true;
                            return;
                        }
                        unit_now++;
                        now_height += unit_height;
                    }


                    // Reached only after every row is drawn. It leaves a 10 mm gap, resets
                    // unit_now for the next run and moves on to the memo section.
                    if (unit_now >= this.printData.Tables["bank"].Rows.Count)
                    {
                        now_height += unit_height * 2;
                        unit_now = 0;
                        part_now++;
                        
                    }
                }




                if (part_now == 2)
                {
                    // The memo needs a 7 mm label plus a 21 mm box, which fits within the 30 mm
                    // margin checked here. If it does not fit, it goes alone onto a new page; on
                    // that call parts 0 and 1 are skipped and drawing resumes here at 14 mm.
                    if (now_height + 30 >= end_height)
                    {
                        page_total++;
                        now_height = mar_t + 10;
                        e.HasMorePages = true;
                        return;
                    }
                    g.DrawString("[메모]", ft_9_n, br, new Point(mar_l + 27, now_height), sf);
                    now_height += 7;
                    g.DrawRectangle(pn, mar_l + 15.5f, now_height, 238, 21);

                    // Two dividers split the 238 mm box into three 79 mm cells, one for each memo
                    // field.
                    g.DrawLine(pn, mar_l + 94.5f, now_height, mar_l + 94.5f, now_height + 21);

                    g.DrawLine(pn, mar_l + 173.5f, now_height, mar_l + 173.5f, now_height + 21);

                    

                   

                    dr = null;
                    dr = this.printData.Tables["etc"].Rows[0];

                    // sf2 centres each memo both ways in its cell, and text longer than the cell
                    // is clipped.
                    g.DrawString(dr["et_memo1"].ToString(), ft_9_n, br, new Rectangle(mar_l + 16, now_height + 1, 79, 21), sf2);
                    g.DrawString(dr["et_memo2"].ToString(), ft_9_n, br, new Rectangle(mar_l + 95, now_height + 1, 79, 21), sf2);
                    g.DrawString(dr["et_memo3"].ToString(), ft_9_n, br, new Rectangle(mar_l + 174, now_height + 1, 79, 21), sf2);

                }

            }
            catch
            {
            }
            // No further pages are requested after the memo, so the run ends and doc_EndPrint
            // resets the counters.
            g = null;
         
           

            return;
        }


        /// <summary>
        /// Prints without the preview: it shows the printer dialog for doc and returns true only if
        /// the user confirmed and printing was started.
        /// </summary>
        public bool Print_go()
        {
            using (System.Windows.Forms.PrintDialog printdialog = new PrintDialog())
            {
                printdialog.Document = this.doc;
                if (printdialog.ShowDialog() == DialogResult.OK)
                {
                    doc.Print();
                    return true;
                }
                else
                    return false;

            }
        }


        /// <summary>
        /// KeyPreview is set on the form, so these keys work whichever child control has focus;
        /// Ctrl+P goes through the same path as the print button.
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

        /// <summary>
        /// The button is created hidden in InitializeComponent; when the dialog is confirmed, the
        /// preview is invalidated so its pages are drawn again.
        /// </summary>
        private void Button_setting_Click(object sender, System.EventArgs e)
        {
            PRINTSETTING prt;
            prt = new PRINTSETTING(this.type);


            if (prt.ShowDialog() == DialogResult.OK)
            {
                Viewer.InvalidatePreview();

            }
        }

        private void Button_end_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Button_zoom_Click(object sender, System.EventArgs e)
        {
            // Each click grows the zoom by 0.1, with no upper limit.
            Viewer.Zoom = Viewer.Zoom + 0.1;
        }

        private void Button_far_Click(object sender, System.EventArgs e)
        {
            // Subtracting 0.1 only from a zoom above 0.1 keeps the result above zero.
            if (Viewer.Zoom > 0.1)
            {
                Viewer.Zoom = Viewer.Zoom - 0.1;
            }
        }

        /// <summary>
        /// StartPage is zero-based, so 0 shows the first page.
        /// </summary>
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
            // With page_total pages, the last zero-based index is page_total - 1, so this check
            // stops navigation past it.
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

        /// <summary>
        /// Lets the user pick a page range, then copies the chosen printer settings onto doc and
        /// hands it to Print_pages.print.
        /// </summary>
        private void Button_print_Click(object sender, System.EventArgs e)
        {
            using (System.Windows.Forms.PrintDialog printdialog = new PrintDialog())
            {
                printdialog.AllowSomePages = true;

                is_printing = true;

                printdialog.Document = this.doc;

                if (printdialog.ShowDialog() == DialogResult.OK)
                {


                    doc.PrinterSettings = printdialog.PrinterSettings;
                    Print_pages.print(doc);
                }

            }
        }


        /// <summary>
        /// Recursive: every control is visited, and its children are styled too, whatever its type;
        /// only buttons, group boxes and labels get the system flat style.
        /// </summary>
        private void style(Control parent)
        {
            try
            {
                foreach (Control control in parent.Controls)
                {

                    Button cmdbutton = control as Button;
                    GroupBox gbbutton = control as GroupBox;
                    Label lblbutton = control as Label;

                    if (cmdbutton != null)
                    {
                        cmdbutton.FlatStyle = FlatStyle.System;
                    }
                    else if (gbbutton != null)
                    {
                        gbbutton.FlatStyle = FlatStyle.System;
                    }
                    else if (lblbutton != null)
                    {
                        lblbutton.FlatStyle = FlatStyle.System;
                    }

                    style(control);


                }
            }

            catch (Exception d) { exception(d.ToString()); }
        }

        /// <summary>
        /// Runs after both preview generation and real printing, so either run leaves the header
        /// ready to be drawn first next time.
        /// </summary>
        private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            is_printing = false;
            page_counter = 1;
            part_now = 0;
        }



        /// <summary>
        /// The regex puts a comma before every group of three digits that runs to the end of the
        /// string, for example 1234567 becomes 1,234,567 and -1234 becomes -1,234; text ending in a
        /// non-digit, such as 1234.5, gets no commas.
        /// </summary>
        private string com(string str)
        {
            try
            {
                return Regex.Replace(str, @"(?<=\d)(?=(\d\d\d)+$)", ",", RegexOptions.None);
            }
            catch (Exception d) { exception(d.ToString()); }
            return str;
        }

        /// <summary>
        /// Keeps only numeric characters and dots, plus a minus sign if it is the first character;
        /// for example -1,234.5 becomes -1234.5, while 1-2 becomes 12.
        /// </summary>
        private string decom(string str)
        {
            string stringtemp = "";
            try
            {
                for (int a = 0; a < str.Length; a++)
                {
                    if (Char.IsNumber(str, a))
                    {
                        stringtemp += str.Substring(a, 1);
                    }
                    else if (str.Substring(a, 1) == ".")
                    {
                        stringtemp += str.Substring(a, 1);
                    }


                    // The minus check follows the digit check, but at index 0 a minus is never a
                    // digit, so the sign still comes first in the result.
                    if (a == 0)
                    {
                        if (str.Substring(0, 1) == "-")
                        {
                            stringtemp += str.Substring(a, 1);
                        }
                    }



                }
            }

            catch {
                // If the loop fails, the fallback only strips commas from the input.
                stringtemp = str.Replace(",","");
            
            }
            return stringtemp;

        }

        /// <summary>
        /// Returns true when the text is not a plain digit string: any non-numeric character or an
        /// empty string gives true. For example, 12a gives true and 123 gives false; a minus sign
        /// or a dot also gives true.
        /// </summary>
        private bool num_check(string str)
        {
            try
            {
                for (int a = 0; a < str.Length; a++)
                {
                    if (!Char.IsNumber(str, a))
                    {
                        return true;
                    }
                }
                if (str == "")
                {
                    return true;
                }
            }

            catch (Exception d) { exception(d.ToString()); }
            // A null string throws inside the try, gets logged, and ends up here returning false.
            return false;
        }

        /// <summary>
        /// An empty string gives 0. Integer text converts directly, and decimal text falls back to
        /// a double that is rounded, so 12.7 gives 13. Text that is not a number at all throws from
        /// the fallback.
        /// </summary>
        public Int64 ConvertInt64(string aaa)
        {
            if (aaa == "")
                return 0;
            try
            {
                return Convert.ToInt64(aaa);
            }

            catch
            {
                return Convert.ToInt64(Convert.ToDouble(aaa));
            }
            
        }

        /// <summary>
        /// Rounds to the nearest integer with ties to even, so 2.5 gives 2 and 3.5 gives 4; a value
        /// out of range gives 0.
        /// </summary>
        public Int64 ConvertInt64(double aaa)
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
        /// Converts through the text form with no decimal fallback, so 1.5 gives 0, as do null and
        /// any other text that is not an integer.
        /// </summary>
        public Int64 ConvertInt64(object aaa)
        {
            try
            {
                return Convert.ToInt64(aaa.ToString());
            }
            catch{ }
            return 0;
        }

        /// <summary>
        /// Keeps the log as an XML DataSet: it reads the whole file, adds a row with a timestamp
        /// and the message, then rewrites the file. Any failure, including an unreadable existing
        /// file, is ignored so logging never throws.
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

                // The table and column are created when the file is new or lacks them, so the row
                // below can always be added.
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.Button_far.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Button_far.Location = new System.Drawing.Point(344, 8);
            this.Button_far.Name = "Button_far";
            this.Button_far.Size = new System.Drawing.Size(40, 23);
            this.Button_far.TabIndex = 6;
            this.Button_far.Text = "축소";
            this.Button_far.Click += new System.EventHandler(this.Button_far_Click);
            // 
            // Button_zoom
            // 
            this.Button_zoom.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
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
            // Print_daily
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(738, 512);
            this.Controls.Add(this.Viewer);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "Print_daily";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "인쇄 미리보기";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TRADEPRINT_KeyUp);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Has the NavigateEventHandler signature and does nothing when called.
        /// </summary>
        private void dg_Navigate(object sender, System.Windows.Forms.NavigateEventArgs ne)
        {

        }
    }
}
