/*
 * Modal Windows Forms picker that searches one kind of record, chosen by the first two characters
 * of `cause`, and hands the picked row back to the caller through public fields and
 * `DialogResult.OK`. The constructor builds the list columns from config.xml, stores a numeric
 * mode in `setting` and runs the first search. After that, Enter, the search buttons and every
 * editor dialog re-run the query through a switch on `setting`. Each `fill_*` method asks `DBCONN`
 * for a `DataTable`, keeps it in `dts` and passes it to `fill_item`, which lays out rows by a
 * per-kind column mapping. Closing the form writes the current column widths back to config.xml,
 * and in product mode the search options to probe.xml; caught exceptions are appended to err.log
 * instead of being shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Xml;

namespace selvalin
{
    /// <summary>
    /// MULTISEARCH에 대한 요약 설명입니다.
    /// </summary>
    public class MULTISEARCH : System.Windows.Forms.Form
    {
        /// <summary>
        /// Mode code set by the constructor from the `cause` prefix (0 거래, 1 사원, 2 카드, 3 계좌, 4 입출,
        /// 5 상품, 6 어음, 7 그룹, 8 비용, 10 채권 group, 11 분류, 14 마진 group); the Enter handler switches on
        /// it to pick the matching fill method.
        /// </summary>
        private int setting;
        /// <summary>
        /// Language option read from probe.xml in product mode and passed to `INPUTPRODUCT`; it
        /// stays 0 when nothing is loaded.
        /// </summary>
        private int lang = 0;
        /// <summary>
        /// Mode string from the caller; its first two characters choose the record kind, and some
        /// modes read a subtype from fixed positions further in, so it must be long enough for the
        /// substrings its mode takes.
        /// </summary>
        string cause;
        /// <summary>
        /// Keyword used by the most recent Enter search: the textbox text, or empty when `where` is
        /// set.
        /// </summary>
        string strt;
        /// <summary>
        /// When true, the next Enter searches with an empty keyword; every key release in the
        /// textbox resets it to false.
        /// </summary>
        bool where;
        private int top;
        private int left;
        private int height;
        private int width;
        private Label label1;
        private TextBox Textbox_search;
        private ListView Listview_result;
        private Button Button_submit;
        private Label Label_state;
        private ImageList i2;
        private LinkLabel Link_relation;
        private ContextMenu Context_relation;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private CheckBox Checkbox_code;
        private CheckBox Checkbox_name;
        private CheckBox Checkbox_barcode;
        private DBCONN Dbconn;
        /// <summary>
        /// Output: the selected row's `Tag`, which holds column 0 of the query result.
        /// </summary>
        public string select_num;
        /// <summary>
        /// Output: display name of the selected row; `menuItem3_Click` and `menuItem4_Click` also
        /// test it together with `select_num`.
        /// </summary>
        public string selectname;
        /// <summary>
        /// Output: the remaining columns of the chosen row, joined with commas when there is more
        /// than one.
        /// </summary>
        public string selectinto;
        public string selectcode;
        /// <summary>
        /// Output: list index of the row the user picked.
        /// </summary>
        public long index_num;
        private string[] Columnname;
        /// <summary>
        /// Required by one `fill_item` branch: a three-column result is laid out as tag, text, one
        /// subitem only when this is true.
        /// </summary>
        bool use_num = false;
        /// <summary>
        /// Sort direction toggle shared by all columns; each header click flips it, whichever
        /// column is clicked.
        /// </summary>
        bool click = false;
        //xml built-in document
        DataSet ds;
        /// <summary>
        /// Result table of the latest search, replaced on every query.
        /// </summary>
        DataTable dts;
        private Label label2;
        private CheckBox Checkbox_standard;
        private CheckBox Checkbox_dstandard;
        private Button button1;
        private Button Button_submit_all;
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Starts with `DialogResult.Cancel` so that any close other than a confirmed pick reports
        /// a cancel to the caller.
        /// </summary>
        public MULTISEARCH(string cause, string keyword, DBCONN Dbconn)
        {
            InitializeComponent();
            try
            {
                this.Dbconn = Dbconn;
                // Recursively switches buttons, group boxes and labels to the system flat style
                // before the mode-specific setup changes anything.
                style(this);
                
                select_num = "";
                selectname = "";
                selectinto = "";
                where = false;
                strt = "";

                this.cause = cause;

                this.DialogResult = DialogResult.Cancel;

                // Only product mode searches by field, so the option checkboxes start hidden and
                // only the 상품 case shows them again.
                Checkbox_code.Visible = false;
                Checkbox_name.Visible = false;
                Checkbox_barcode.Visible = false;
                Checkbox_standard.Visible = false;
                Checkbox_dstandard.Visible = false;

                Checkbox_code.Checked = true;

                ds = new DataSet("config");

                try
                {
                    // Column layout for every mode comes from config.xml next to the executable;
                    // `Fill_listview` and `xml_save` depend on it.
                    ds.ReadXml(Application.StartupPath.ToString() + @"\config.xml");
                }
                catch
                {
                    MessageBox.Show("환경설정 파일을 읽을수 없습니다.");
                    this.Close();
                }
                //column xml loading
                Fill_listview(cause.Substring(0, 2));
                //data loading
                switch (cause.Substring(0, 2))
                {
                    // Office mode keeps the four designer menu items, including the two ledger
                    // entries handled by `menuItem3_Click` and `menuItem4_Click`.
                    case "거래":
                        setting = 0;
                        use_num = true;
                        this.Text = "거래처 선택";
                        Columnname = new string[4];
                        Textbox_search.Text = keyword;
                        // Subtype for office search is the two characters at positions 3 and 4 of
                        // `cause`.
                        fill_office(keyword, cause.Substring(3, 2));
                        break;
                    case "사원":
                        // Each mode replaces the designer menu with its own entries and wires them
                        // to the shared handlers, which switch on `cause` again to decide what to
                        // open.
                        this.Context_relation.MenuItems.Clear();
                        this.Context_relation.MenuItems.Add("사원등록");
                        this.Context_relation.MenuItems.Add("사원정보수정");

                        this.Context_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click);
                        this.Context_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click);
                        setting = 1;
                        use_num = true;
                        this.Text = "사원 선택";
                        Textbox_search.Text = keyword;
                        fill_user(keyword);
                        break;
                    case "카드":
                        this.Context_relation.MenuItems.Clear();
                        this.Context_relation.MenuItems.Add("신용카드 등록");
                        this.Context_relation.MenuItems.Add("선택된 신용카드 수정");

                        this.Context_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click);
                        this.Context_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click);
                        setting = 2;
                        use_num = true;
                        this.Text = "카드 선택";
                        Textbox_search.Text = keyword;
                        fill_card(keyword);
                        break;
                    case "계좌":
                        this.Context_relation.MenuItems.Clear();
                        this.Context_relation.MenuItems.Add("은행계좌 등록");
                        this.Context_relation.MenuItems.Add("선택된 은행계좌 수정");

                        this.Context_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click);
                        this.Context_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click);
                        setting = 3;
                        use_num = true;
                        this.Text = "계좌 선택";
                        Textbox_search.Text = keyword;
                        fill_bank(keyword);

                        break;
                    case "입출":
                        this.Context_relation.MenuItems.Clear();
                        this.Context_relation.MenuItems.Add("입출금항목 추가");
                        this.Context_relation.MenuItems.Add("입출금항목정보수정");
                        this.Context_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click);
                        this.Context_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click);
                        setting = 4;
                        use_num = true;
                        this.Text = "입출금항목";
                        Textbox_search.Text = keyword;
                        // A bare "입출" cause searches with an empty subtype; a longer one passes
                        // characters 2 and 3.
                        if (cause.Length == 2)
                        {
                            fill_inout(keyword, "");
                        }
                        else
                        {
                            fill_inout(keyword, cause.Substring(2, 2));
                        }
                        break;
                    case "상품":
                        Checkbox_code.Visible = true;
                        Checkbox_name.Visible = true;
                        Checkbox_barcode.Visible = true;
                        Checkbox_standard.Visible = true;
                        Checkbox_dstandard.Visible = true;

                        this.Context_relation.MenuItems.Clear();
                        this.Context_relation.MenuItems.Add("상품등록");
                        // Item 1 ("같은상품의 규격등록") goes to `menuItem2_Click`, which opens the product
                        // editor prefilled from the selected row.
                        this.Context_relation.MenuItems.Add("같은상품의 규격등록");
                        this.Context_relation.MenuItems.Add("상품정보수정");

                        this.Context_relation.MenuItems[0].Click += new System.EventHandler(this.menuItem1_Click);
                        this.Context_relation.MenuItems[1].Click += new System.EventHandler(this.menuItem2_Click);
                        this.Context_relation.MenuItems[2].Click += new System.EventHandler(this.menuItem3_Click);
                        // Loads saved checkbox states and `lang` before the first product search,
                        // so that search already uses the saved options.
                        xml_loading();
                        setting = 5;
                        use_num = true;
                        this.Text = "상품 선택";
                        Textbox_search.Text = keyword;
                        fill_product(keyword);

                        // The product list has more columns, so the form is widened and the
                        // confirm button and status label are moved to keep them at the right
                        // edge.
                        this.Width = 530;
                        button1.Left = this.Width - 100;
                        Label_state.Left = button1.Left - 140;
                        break;
                    case "어음":
                        // Modes that hide the link still respond to Ctrl+R, which shows the menu
                        // without checking whether the link is visible.
                        Link_relation.Visible = false;
                        setting = 6;
                        use_num = true;
                        this.Text = "어음 선택";
                        Textbox_search.Text = keyword;
                        fill_bill(keyword);
                        break;
                    case "마진":
                        Link_relation.Visible = false;
                        // Only a "그룹" subtype at positions 2 and 3 sets a mode; any other 마진 cause
                        // leaves `setting` at 0 and loads no rows.
                        if (cause.Substring(2, 2) == "그룹")
                        {
                            setting = 14;
                            use_num = true;
                            this.Text = "그룹항목";
                            Textbox_search.Text = keyword;
                            fill_m_group(keyword);
                        }
                        break;
                    case "그룹":
                        Link_relation.Visible = false;
                        setting = 7;
                        use_num = true;
                        this.Text = "그룹항목";
                        Textbox_search.Text = keyword;
                        fill_inout(keyword, cause.Substring(2, 2));
                        break;
                    case "비용":
                        Link_relation.Visible = false;
                        setting = 8;
                        use_num = false;
                        this.Text = "비용수익그룹";
                        Textbox_search.Text = keyword;
                        fill_expense(keyword, cause);
                        break;
                    case "채권":
                        Link_relation.Visible = false;
                        // Only "그룹" at positions 4 and 5 sets mode 10; otherwise the list stays
                        // empty.
                        if (cause.Substring(4, 2) == "그룹")
                        {
                            setting = 10;
                            use_num = false;
                            this.Text = "채권채무그룹";
                            Textbox_search.Text = keyword;
                            fill_debt(keyword);
                        }
                        break;
                    case "분류":
                        Link_relation.Visible = false;
                        Label_state.Visible = false;
                        setting = 11;
                        use_num = false;
                        this.Text = "마진항목";
                        // Margin mode loads once; the search box and button are disabled because
                        // the Enter switch has no case for mode 11.
                        fill_type(keyword);

                        Textbox_search.Enabled = false;
                        Button_submit.Enabled = false;
                        break;
                }

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Builds the list columns from the config table named `xml_type`: rows whose `visible` is
        /// "1" become columns in row order, using `item` as the header and `width` as the width,
        /// and `align` sets right or center alignment (left by default).
        /// </summary>
        private void Fill_listview(string xml_type)
        {
            // Index of the next column to add; it is kept apart from the loop index because hidden
            // rows add no column. With visibility 1,0,1, row 2 becomes column 1.
            int temp = 0;
            try
            {
                Listview_result.View = View.Details;
                Listview_result.Columns.Clear();
                Listview_result.Items.Clear();

                for (int i = 0; i < ds.Tables[xml_type].Rows.Count; i++)
                {
                    if (ds.Tables[xml_type].Rows[i]["visible"].ToString() == "1")
                    {
                        //폭과 이름은 필수 요소		
                        Listview_result.Columns.Add(ds.Tables[xml_type].Rows[i]["item"].ToString(), Convert.ToInt32(ds.Tables[xml_type].Rows[i]["width"].ToString()), HorizontalAlignment.Left);
                        if (ds.Tables[xml_type].Rows[i]["align"].ToString() == "right")
                        {
                            Listview_result.Columns[temp].TextAlign = HorizontalAlignment.Right;
                        }
                        else if (ds.Tables[xml_type].Rows[i]["align"].ToString() == "center")
                        {
                            Listview_result.Columns[temp].TextAlign = HorizontalAlignment.Center;
                        }
                        temp++;
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// Walks the whole control tree depth first, so controls inside containers get the system
        /// style too.
        /// </summary>
        private void style(Control parent)
        {
            try
            {
                foreach (Control kid in parent.Controls)
                {
                    Button aButton = kid as Button;
                    GroupBox aGroupBox = kid as GroupBox;
                    Label aLabel = kid as Label;

                    if (aButton != null)
                    {
                        aButton.FlatStyle = FlatStyle.System;
                    }
                    else if (aGroupBox != null)
                    {
                        aGroupBox.FlatStyle = FlatStyle.System;
                    }
                    else if (aLabel != null)
                    {
                        aLabel.FlatStyle = FlatStyle.System;
                    }

                    style(kid);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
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
        //xml_loading
        private void xml_loading()
        {
            try
            {
                XmlTextReader reader = new XmlTextReader(Application.StartupPath.ToString() + "\\probe.xml");
                // Setting the resolver to null stops the reader from resolving external DTDs or
                // entities while reading the file.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Each element has its own try block, so one unreadable value is logged
                        // and the rest of the file is still applied.
                        try
                        {
                            switch (reader.Name)
                            {
                                case "search_lang":
                                    // Moves from the start tag to its text node; `Value` is read
                                    // from that node.
                                    reader.Read();
                                    lang = Convert.ToInt32(reader.Value);
                                    if (reader.Value == "1")
                                    {
                                        Textbox_search.ImeMode = ImeMode.Alpha;
                                    }
                                    break;
                                case "search_pcode":
                                    reader.Read();
                                    Checkbox_code.Checked = Convert.ToBoolean(reader.Value);
                                    break;
                                case "search_pname":
                                    reader.Read();
                                    Checkbox_name.Checked = Convert.ToBoolean(reader.Value);
                                    break;
                                case "search_pbacode":
                                    reader.Read();
                                    Checkbox_barcode.Checked = Convert.ToBoolean(reader.Value);
                                    break;
                                case "search_standard":
                                    reader.Read();
                                    Checkbox_standard.Checked = Convert.ToBoolean(reader.Value);
                                    break;
                                case "search_dstandard":
                                    reader.Read();
                                    Checkbox_dstandard.Checked = Convert.ToBoolean(reader.Value);
                                    break;

                            }
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                }
                reader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //xml_save
        private void xml_save()
        {
            //**probe.xml파일
            try
            {
                // This local dataset hides the `ds` field inside this try block; the config.xml
                // block below uses the field again.
                DataSet ds = new DataSet("probe");
                ds.ReadXml(Application.StartupPath.ToString() + "\\probe.xml");

                // Missing option columns are added before being written, so older probe.xml files
                // gain the new settings the first time they are saved.
                if (!ds.Tables["basic"].Columns.Contains("search_pcode"))
                {
                    ds.Tables["basic"].Columns.Add("search_pcode");
                }
                ds.Tables["basic"].Rows[0]["search_pcode"] = Checkbox_code.Checked.ToString();

                if (!ds.Tables["basic"].Columns.Contains("search_pname"))
                {
                    ds.Tables["basic"].Columns.Add("search_pname");
                }
                ds.Tables["basic"].Rows[0]["search_pname"] = Checkbox_name.Checked.ToString();

                if (!ds.Tables["basic"].Columns.Contains("search_pbacode"))
                {
                    ds.Tables["basic"].Columns.Add("search_pbacode");
                }
                ds.Tables["basic"].Rows[0]["search_pbacode"] = Checkbox_barcode.Checked.ToString();

                if (!ds.Tables["basic"].Columns.Contains("search_standard"))
                {
                    ds.Tables["basic"].Columns.Add("search_standard");
                }
                ds.Tables["basic"].Rows[0]["search_standard"] = Checkbox_standard.Checked.ToString();

                if (!ds.Tables["basic"].Columns.Contains("search_dstandard"))
                {
                    ds.Tables["basic"].Columns.Add("search_dstandard");
                }
                ds.Tables["basic"].Rows[0]["search_dstandard"] = Checkbox_dstandard.Checked.ToString();

                // Rewrites probe.xml whole on close, only in 상품 mode, where the saved options were
                // loaded into the checkboxes.
                if (setting == 5)
                {
                    ds.WriteXml(Application.StartupPath.ToString() + "\\probe.xml");
                }

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            //**probe.xml파일
            //**config.xml파일
            try
            {
                // Clears the field's old contents and reads config.xml again, so that only widths
                // change and the rest of the file is written back as read.
                ds.Clear();
                ds.ReadXml(Application.StartupPath + "\\config.xml");
                string gg = cause.Substring(0, 2);

                // Matches each list column to a config row by header text, comparing against
                // `item`. Hidden rows have no matching column, so their stored widths stay as they
                // were.
                for (int i = 0; i < Listview_result.Columns.Count; i++)
                {
                    for (int a = 0; a < ds.Tables[gg].Rows.Count; a++)
                    {
                        if (Listview_result.Columns[i].Text == ds.Tables[gg].Rows[a]["item"].ToString())
                        {

                            ds.Tables[gg].Rows[a]["width"] = Listview_result.Columns[i].Width.ToString();
                            break;
                        }
                    }
                }
                ds.WriteXml(Application.StartupPath + "\\config.xml");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            //**config.xml파일 
        }
        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MULTISEARCH));
            this.label1 = new System.Windows.Forms.Label();
            this.Textbox_search = new System.Windows.Forms.TextBox();
            this.Listview_result = new System.Windows.Forms.ListView();
            this.i2 = new System.Windows.Forms.ImageList(this.components);
            this.Button_submit = new System.Windows.Forms.Button();
            this.Label_state = new System.Windows.Forms.Label();
            this.Link_relation = new System.Windows.Forms.LinkLabel();
            this.Context_relation = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.Checkbox_code = new System.Windows.Forms.CheckBox();
            this.Checkbox_name = new System.Windows.Forms.CheckBox();
            this.Checkbox_barcode = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Checkbox_standard = new System.Windows.Forms.CheckBox();
            this.Checkbox_dstandard = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.Button_submit_all = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "검색어";
            // 
            // Textbox_search
            // 
            this.Textbox_search.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Textbox_search.BackColor = System.Drawing.Color.White;
            this.Textbox_search.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.Textbox_search.Location = new System.Drawing.Point(56, 32);
            this.Textbox_search.MaxLength = 30;
            this.Textbox_search.Name = "Textbox_search";
            this.Textbox_search.Size = new System.Drawing.Size(196, 21);
            this.Textbox_search.TabIndex = 1;
            this.Textbox_search.Text = "";
            this.Textbox_search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Textbox_search_KeyUp);
            // 
            // Listview_result
            // 
            this.Listview_result.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Listview_result.FullRowSelect = true;
            this.Listview_result.GridLines = true;
            this.Listview_result.HideSelection = false;
            this.Listview_result.Location = new System.Drawing.Point(8, 60);
            this.Listview_result.MultiSelect = false;
            this.Listview_result.Name = "Listview_result";
            this.Listview_result.Size = new System.Drawing.Size(380, 212);
            this.Listview_result.SmallImageList = this.i2;
            this.Listview_result.TabIndex = 2;
            this.Listview_result.View = System.Windows.Forms.View.SmallIcon;
            this.Listview_result.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Listview_result_KeyDown);
            this.Listview_result.DoubleClick += new System.EventHandler(this.Listview_result_DoubleClick);
            this.Listview_result.Move += new System.EventHandler(this.Listview_result_Move);
            this.Listview_result.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.Listview_result_ColumnClick);
            // 
            // i2
            // 
            this.i2.ImageSize = new System.Drawing.Size(1, 16);
            this.i2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("i2.ImageStream")));
            this.i2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Button_submit
            // 
            this.Button_submit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_submit.Location = new System.Drawing.Point(256, 32);
            this.Button_submit.Name = "Button_submit";
            this.Button_submit.Size = new System.Drawing.Size(56, 23);
            this.Button_submit.TabIndex = 3;
            this.Button_submit.Text = "검 색";
            this.Button_submit.Click += new System.EventHandler(this.Button_submit_Click);
            // 
            // Label_state
            // 
            this.Label_state.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Label_state.Location = new System.Drawing.Point(160, 284);
            this.Label_state.Name = "Label_state";
            this.Label_state.Size = new System.Drawing.Size(124, 16);
            this.Label_state.TabIndex = 4;
            this.Label_state.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Link_relation
            // 
            this.Link_relation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Link_relation.Location = new System.Drawing.Point(12, 288);
            this.Link_relation.Name = "Link_relation";
            this.Link_relation.Size = new System.Drawing.Size(72, 12);
            this.Link_relation.TabIndex = 27;
            this.Link_relation.TabStop = true;
            this.Link_relation.Text = "관련항목>>";
            this.Link_relation.Click += new System.EventHandler(this.Link_relation_Click);
            // 
            // Context_relation
            // 
            this.Context_relation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "신규업체등록";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "선택업체정보수정";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "매출처원장_A";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 3;
            this.menuItem4.Text = "매입처원장";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // Checkbox_code
            // 
            this.Checkbox_code.Checked = true;
            this.Checkbox_code.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Checkbox_code.Location = new System.Drawing.Point(72, 8);
            this.Checkbox_code.Name = "Checkbox_code";
            this.Checkbox_code.Size = new System.Drawing.Size(52, 20);
            this.Checkbox_code.TabIndex = 28;
            this.Checkbox_code.Text = "코드";
            this.Checkbox_code.CheckedChanged += new System.EventHandler(this.Checkbox_name_CheckedChanged);
            // 
            // Checkbox_name
            // 
            this.Checkbox_name.Checked = true;
            this.Checkbox_name.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Checkbox_name.Location = new System.Drawing.Point(128, 8);
            this.Checkbox_name.Name = "Checkbox_name";
            this.Checkbox_name.Size = new System.Drawing.Size(64, 20);
            this.Checkbox_name.TabIndex = 29;
            this.Checkbox_name.Text = "상품명";
            this.Checkbox_name.CheckedChanged += new System.EventHandler(this.Checkbox_name_CheckedChanged);
            // 
            // Checkbox_barcode
            // 
            this.Checkbox_barcode.Checked = true;
            this.Checkbox_barcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Checkbox_barcode.Location = new System.Drawing.Point(196, 8);
            this.Checkbox_barcode.Name = "Checkbox_barcode";
            this.Checkbox_barcode.Size = new System.Drawing.Size(64, 20);
            this.Checkbox_barcode.TabIndex = 30;
            this.Checkbox_barcode.Text = "바코드";
            this.Checkbox_barcode.CheckedChanged += new System.EventHandler(this.Checkbox_name_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 31;
            this.label2.Text = "검색옵션";
            // 
            // Checkbox_standard
            // 
            this.Checkbox_standard.Checked = true;
            this.Checkbox_standard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Checkbox_standard.Location = new System.Drawing.Point(264, 8);
            this.Checkbox_standard.Name = "Checkbox_standard";
            this.Checkbox_standard.Size = new System.Drawing.Size(48, 20);
            this.Checkbox_standard.TabIndex = 32;
            this.Checkbox_standard.Text = "규격";
            this.Checkbox_standard.CheckedChanged += new System.EventHandler(this.Checkbox_name_CheckedChanged);
            // 
            // Checkbox_dstandard
            // 
            this.Checkbox_dstandard.Checked = true;
            this.Checkbox_dstandard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Checkbox_dstandard.Location = new System.Drawing.Point(320, 8);
            this.Checkbox_dstandard.Name = "Checkbox_dstandard";
            this.Checkbox_dstandard.Size = new System.Drawing.Size(76, 20);
            this.Checkbox_dstandard.TabIndex = 33;
            this.Checkbox_dstandard.Text = "상세규격";
            this.Checkbox_dstandard.CheckedChanged += new System.EventHandler(this.Checkbox_name_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(300, 276);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(84, 23);
            this.button1.TabIndex = 34;
            this.button1.Text = "확  인";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Button_submit_all
            // 
            this.Button_submit_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_submit_all.Location = new System.Drawing.Point(320, 32);
            this.Button_submit_all.Name = "Button_submit_all";
            this.Button_submit_all.Size = new System.Drawing.Size(68, 23);
            this.Button_submit_all.TabIndex = 4;
            this.Button_submit_all.Text = "전체검색";
            this.Button_submit_all.Click += new System.EventHandler(this.Button_submit_all_Click);
            // 
            // MULTISEARCH
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 308);
            this.Controls.Add(this.Button_submit_all);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Checkbox_dstandard);
            this.Controls.Add(this.Checkbox_standard);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Checkbox_barcode);
            this.Controls.Add(this.Checkbox_name);
            this.Controls.Add(this.Checkbox_code);
            this.Controls.Add(this.Link_relation);
            this.Controls.Add(this.Label_state);
            this.Controls.Add(this.Button_submit);
            this.Controls.Add(this.Listview_result);
            this.Controls.Add(this.Textbox_search);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MULTISEARCH";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MULTISEARCH_Closing);
            this.Move += new System.EventHandler(this.Listview_result_Move);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MULTISEARCH_KeyUp);
            this.ResumeLayout(false);

        }
        #endregion
        //검색
        //거래처 가져오기
        private void fill_office(string keyword, string type)
        {
            // Each fill method follows the same pattern: show the searching status, query `Dbconn`
            // into `dts`, then hand the table to `fill_item` with a kind string that picks the row
            // layout.
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_office(keyword, type);
                fill_item(dts, "office");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //전체 속성을 사원 컬럼에 넣음
        private void fill_user(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_user(keyword);
                fill_item(dts, "user");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //입출금항목 가져오기
        private void fill_inout(string keyword, string type)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_inout(keyword, type);
                fill_item(dts, "inout");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //전체 속성을 은행 컬럼에 넣음
        private void fill_bank(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_bank(keyword);
                fill_item(dts, "bank");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        // 전체 속성을 카드 컬럼에 넣음
        private void fill_card(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_card(keyword);
                fill_item(dts, "card");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        // 상품 가져오기
        private void fill_product(string keyword)
        {
            // Builds a five-character flag string for the product query, one position per checkbox
            // in the order code, name, barcode, standard, detailed standard.
            try
            {
                Label_state.Text = "검색중...";
                string options_checked = "00000";
                if (Checkbox_code.Checked == true)
                {
                    options_checked = "10000";
                }
                if (Checkbox_name.Checked == true)
                {
                    // Each step keeps the positions before its own, writes a 1 in its position and
                    // zeros after it, and later steps then fill in theirs. Name and barcode
                    // checked: "00000" becomes "01000", then "01100".
                    options_checked = options_checked.Substring(0, 1) + "1000";
                }
                if (Checkbox_barcode.Checked == true)
                {
                    options_checked = options_checked.Substring(0, 2) + "100";
                }
                if (Checkbox_standard.Checked == true)
                {
                    options_checked = options_checked.Substring(0, 3) + "10";
                }
                if (Checkbox_dstandard.Checked == true)
                {
                    options_checked = options_checked.Substring(0, 4) + "1";
                }
                // Only an exact "상품" cause uses the option flags; a longer cause that starts with
                // 상품 goes to the BOM search, which takes only the keyword.
                if (cause == "상품")
                {
                    dts = Dbconn.Db_search_product(keyword, options_checked);
                }
                else
                {
                    dts = Dbconn.Db_search_bom(keyword);
                }

                fill_item(dts, "product");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //전체 속성을 어음 컬럼에 넣음
        private void fill_bill(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                // The bill subtype comes from `cause` positions 2 and 3.
                dts = Dbconn.Db_search_bill(keyword, cause.Substring(2, 2), "");
                fill_item(dts, "bill");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //입출금항목그룹 가져오기
        private void fill_expens_item(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_expense_item(keyword);
                fill_item(dts, "expense_items");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //전체 그룹 가져오기
        private void fill_m_group(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_basic_group(keyword);
                fill_item(dts, "m_group");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //마진항목 가져오기
        private void fill_type(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_margin(keyword);
                fill_item(dts, "margin");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //비용수익그룹 가져오기
        private void fill_expense(string keyword, string str)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_expense(keyword, str);
                fill_item(dts, "expense");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //전체 속성 채권채무그룹 가져오기
        private void fill_debt(string keyword)
        {
            try
            {
                Label_state.Text = "검색중...";

                dts = Dbconn.Db_search_debt(keyword);
                fill_item(dts, "debt");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        //dataset자료를 실제 뿌려주기
        private void fill_item(DataTable dt, string str)
        {
            try
            {
                // With no rows, focus goes back to the search box; execution still reaches the
                // status line below, which then reports 0.
                if (dt.Rows.Count == 0)
                {
                    Textbox_search.Focus();
                }
                //거래처인 경우
                else if (str == "office")
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][2].ToString());
                        item1.SubItems.Add(dt.Rows[i][3].ToString());
                        item1.SubItems.Add(dt.Rows[i][4].ToString());
                        Listview_result.Items.Add(item1);
                    }
                    Listview_result.EndUpdate();
                }
                else if (str == "inout")
                {
                    // Group mode leaves out rows whose name is "어음" or "계좌", and puts column 3
                    // before column 2.
                    if (cause.Substring(0, 2) == "그룹")
                    {
                        Listview_result.BeginUpdate();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {

                            if (dt.Rows[i][1].ToString() != "어음" && dt.Rows[i][1].ToString() != "계좌")
                            {
                                ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                                item1.Tag = dt.Rows[i][0].ToString();
                                item1.SubItems.Add(dt.Rows[i][3].ToString());
                                item1.SubItems.Add(dt.Rows[i][2].ToString());
                                item1.SubItems.Add(dt.Rows[i][4].ToString());
                                Listview_result.Items.Add(item1);
                            }
                        }
                        Listview_result.EndUpdate();
                    }
                    else
                    {
                        Listview_result.BeginUpdate();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                            item1.Tag = dt.Rows[i][0].ToString();
                            // Plain 입출 rows show their columns in the order 2, 4, 5, 3.
                            item1.SubItems.Add(dt.Rows[i][2].ToString());
                            item1.SubItems.Add(dt.Rows[i][4].ToString());
                            item1.SubItems.Add(dt.Rows[i][5].ToString());
                            item1.SubItems.Add(dt.Rows[i][3].ToString());
                            Listview_result.Items.Add(item1);
                        }
                        Listview_result.EndUpdate();
                    }
                }

                else if (str == "bill")
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][2].ToString());
                        item1.SubItems.Add(dt.Rows[i][3].ToString());
                        Listview_result.Items.Add(item1);
                    }
                    Listview_result.EndUpdate();
                }
                else if (str == "margin")
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Margin rows have no separate key, so column 0 is both the text and the
                        // `Tag`.
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][0].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][1].ToString());
                        item1.SubItems.Add(dt.Rows[i][2].ToString());
                        Listview_result.Items.Add(item1);
                    }
                    Listview_result.EndUpdate();
                }
                else if (dt.Columns.Count == 3 && use_num == true)
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][2].ToString());

                        Listview_result.Items.Add(item1);

                    }
                    Listview_result.EndUpdate();
                }
                else if (str == "expense" || str == "debt")
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Single-column layout with `Tag` equal to the text, which fits the
                        // double-click path for one-column lists, where every output is taken from
                        // `Tag`.
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][0].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        Listview_result.Items.Add(item1);
                    }
                    Listview_result.EndUpdate();
                }

                else if (str == "expense_items" || str == "debt_item")
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][2].ToString());
                        Listview_result.Items.Add(item1);
                    }
                    Listview_result.EndUpdate();
                }
                else if (str == "product")
                {
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][2].ToString());
                        item1.SubItems.Add(dt.Rows[i][3].ToString());
                        item1.SubItems.Add(dt.Rows[i][4].ToString());
                        item1.SubItems.Add(dt.Rows[i][5].ToString());
                        Listview_result.Items.Add(item1);
                    }
                    Listview_result.EndUpdate();
                }
                else
                {
                    // Fallback layout for kinds not matched above: column 1 as text, then columns
                    // 2 and 3.
                    Listview_result.BeginUpdate();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListViewItem item1 = new ListViewItem(dt.Rows[i][1].ToString());
                        item1.Tag = dt.Rows[i][0].ToString();
                        item1.SubItems.Add(dt.Rows[i][2].ToString());
                        item1.SubItems.Add(dt.Rows[i][3].ToString());

                        Listview_result.Items.Add(item1);

                    }
                    Listview_result.EndUpdate();
                }
                // Counts items actually in the list, so rows left out by the group filter are not
                // included.
                Label_state.Text = "총 " + Listview_result.Items.Count + "개 검색됨";
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        /// <summary>
        /// `KeyPreview` is on, so the form sees these keys even while a child control has focus.
        /// Escape closes with whatever `DialogResult` is current, which is Cancel unless a pick
        /// already set OK.
        /// </summary>
        private void MULTISEARCH_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }
            if ((e.Control == true) && (e.KeyCode == Keys.R))
            {
                Context_relation.Show(Link_relation, new Point(0, 12));
            }
        }
        // 검색칸 엔터
        private void Textbox_search_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (where == true)
                    {
                        strt = "";
                    }
                    else
                    {
                        strt = Textbox_search.Text;
                    }
                    // Cleared here because `fill_item` only appends; without it, results would
                    // pile up across searches.
                    Listview_result.Items.Clear();
                    switch (setting)
                    {
                        case 0:
                            fill_office(strt, cause.Substring(3, 2));
                            break;
                        case 1:
                            fill_user(strt);
                            break;
                        case 2:
                            fill_card(strt);
                            break;
                        case 3:
                            fill_bank(strt);
                            break;
                        case 4:
                            fill_inout(strt, cause.Length == 2 ? "" : cause.Substring(2, 2));
                            break;
                        case 5:
                            fill_product(strt);
                            break;
                        case 6:
                            fill_bill(strt);
                            break;
                        case 7:
                            fill_inout(strt, cause.Substring(2, 2));
                            break;
                        case 8:
                            fill_expense(strt, cause.Substring(4, 2));
                            break;
                        case 9:
                            fill_expens_item(strt);
                            break;
                        case 10:
                            fill_debt(strt);
                            break;
                        case 14:
                            fill_m_group(strt);
                            break;
                    }
                    // Selects the first hit and focuses the list, so a second Enter (the list's
                    // KeyDown) picks it at once.
                    if (Listview_result.Items.Count != 0)
                    {
                        Listview_result.Items[0].Selected = true;
                    }
                    Listview_result.Focus();
                }
                else if (e.KeyCode == Keys.Down)
                {
                    Listview_result.Focus();
                }
                where = false;
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }
        }

        /// <summary>
        /// Copies the selected row into the public outputs, sets `DialogResult.OK` and closes; with
        /// nothing selected it closes and the result stays Cancel. Enter in the list and the
        /// confirm button both route here.
        /// </summary>
        private void Listview_result_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                if (Listview_result.SelectedItems.Count != 0)
                {
                    // A one-column list has no subitems to read, so every output takes the row's
                    // `Tag`.
                    if (Listview_result.Columns.Count == 1)
                    {
                        selectinto = Listview_result.SelectedItems[0].Tag.ToString();
                        select_num = Listview_result.SelectedItems[0].Tag.ToString();
                        selectname = Listview_result.SelectedItems[0].Tag.ToString();
                        selectcode = Listview_result.SelectedItems[0].Tag.ToString();
                    }
                    else if (cause.Substring(0, 2) == "상품")
                    {
                        select_num = Listview_result.SelectedItems[0].Tag.ToString();
                        selectcode = Listview_result.SelectedItems[0].SubItems[1].Text;
                        selectname = Listview_result.SelectedItems[0].SubItems[2].Text;
                        // For products, `selectinto` joins subitems 3 and 4 with a comma.
                        selectinto = Listview_result.SelectedItems[0].SubItems[3].Text + "," + Listview_result.SelectedItems[0].SubItems[4].Text;
                    }
                    else
                    {
                        select_num = Listview_result.SelectedItems[0].Tag.ToString();
                        selectcode = Listview_result.SelectedItems[0].SubItems[0].Text;
                        selectname = Listview_result.SelectedItems[0].SubItems[1].Text;
                        if (Listview_result.Columns.Count == 3)
                        {
                            selectinto = Listview_result.SelectedItems[0].SubItems[2].Text;
                        }
                        else if (Listview_result.Columns.Count > 3)
                        {
                            // Appends subitems 2 and up, each followed by a comma, then removes
                            // the trailing comma. Subitems "A","B","C","D" give code "A", name "B"
                            // and into "C,D".
                            for (int i = 2; i < Listview_result.Columns.Count; i++)
                            {
                                selectinto = selectinto + Listview_result.SelectedItems[0].SubItems[i].Text + ",";
                            }
                            selectinto = selectinto.Substring(0, selectinto.Length - 1);
                        }
                    }
                    this.DialogResult = DialogResult.OK;
                    index_num = Listview_result.SelectedItems[0].Index;
                    this.Close();
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }
        }

        /// <summary>
        /// Sends a synthetic Enter, so clicking the button and pressing Enter share one search
        /// path.
        /// </summary>
        private void Button_submit_Click(object sender, System.EventArgs e)
        {
            KeyEventArgs v = new KeyEventArgs(Keys.Return);
            Textbox_search_KeyUp(sender, v);
        }

        private void Listview_result_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Listview_result_DoubleClick(sender, e);
            }
        }
        //리스트뷰 칼럼헤드부분 클릭시 ( ascending, descending sort )
        private void Listview_result_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // The sorter object is replaced on every click and the list re-sorted, alternating
            // ascending and descending.
            if (click == false)
            {
                Listview_result.ListViewItemSorter = new ListViewItemComparerASC(e.Column);
                Listview_result.Sort();
                click = true;
            }
            else
            {
                Listview_result.ListViewItemSorter = new ListViewItemComparerDESC(e.Column);
                Listview_result.Sort();
                click = false;
            }
        }
        private void Link_relation_Click(object sender, System.EventArgs e)
        {
            Context_relation.Show(Link_relation, new Point(0, 12));
        }

        /// <summary>
        /// First menu entry in every mode opens the matching editor in create mode (empty id).
        /// Modes not listed here do nothing.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            switch (cause.Substring(0, 2))
            {
                case "거래":
                    Context_office("");
                    break;
                case "사원":
                    Context_user("");
                    break;
                case "카드":
                    Context_card("");
                    break;
                case "입출":
                    Context_item("");
                    break;
                case "상품":
                    Context_product("", false);
                    break;
                case "계좌":
                    Context_bank("");
                    break;
            }
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Edit entries pass the selected row's `Tag` as the record id. In product mode
                // this item instead opens a new product prefilled from the selection, through
                // `standard = true`.
                switch (cause.Substring(0, 2))
                {
                    case "거래":
                        if (Listview_result.SelectedItems.Count != 0)
                        {
                            Context_office(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        else
                        {
                            Context_office(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        break;
                    case "사원":
                        if (Listview_result.SelectedItems.Count != 0)
                        {
                            Context_user(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        else
                        {
                            Context_user(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        break;
                    case "카드":
                        if (Listview_result.SelectedItems.Count != 0)
                        {
                            Context_card(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        else
                        {
                            Context_card(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        break;
                    case "입출":
                        if (Listview_result.SelectedItems.Count != 0)
                        {
                            Context_item(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        else
                        {
                            Context_item(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        break;
                    case "상품":
                        if (Listview_result.SelectedItems.Count != 0)
                        {
                            Context_product("", true);
                        }
                        else
                        {
                            Context_product("", false);
                        }
                        break;
                    case "계좌":
                        if (Listview_result.SelectedItems.Count != 0)
                        {
                            Context_bank(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        else
                        {
                            Context_bank(Listview_result.SelectedItems[0].Tag.ToString());
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }
        }
        /// <summary>
        /// In product mode, edits the selected product or opens a blank one. In other modes it asks
        /// the owner form to show the 매출처원장_A ledger, passing subitem 1 as text and
        /// "subitem0,subitem1" as data. It uses the selected row, or when `selectname`/`select_num`
        /// mark no earlier pick it falls back to the first row, and sends empty values when the
        /// list is empty.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            if (cause.Substring(0, 2) == "상품")
            {
                if (Listview_result.SelectedItems.Count != 0)
                {
                    Context_product(Listview_result.SelectedItems[0].Tag.ToString(), false);
                }
                else
                {
                    Context_product("", false);
                }
            }
            else
            {
                if (selectname != ("") && (select_num != "0"))
                {
                    if (Listview_result.SelectedItems.Count == 0)
                    {
                        Context_show("매출처원장_A", "", "", "");
                    }
                    else
                    {
                        Context_show("매출처원장_A", "", Listview_result.SelectedItems[0].SubItems[1].Text, Listview_result.SelectedItems[0].SubItems[0].Text + ',' + Listview_result.SelectedItems[0].SubItems[1].Text);
                    }
                }
                else
                {
                    if (Listview_result.Items.Count == 0)
                    {
                        Context_show("매출처원장_A", "", "", "");
                    }
                    else if (Listview_result.SelectedItems.Count == 0)
                    {
                        Context_show("매출처원장_A", "", Listview_result.Items[0].SubItems[1].Text, Listview_result.Items[0].SubItems[0].Text + ',' + Listview_result.Items[0].SubItems[1].Text);
                    }
                    else
                    {
                        Context_show("매출처원장_A", "", Listview_result.SelectedItems[0].SubItems[1].Text, Listview_result.SelectedItems[0].SubItems[0].Text + ',' + Listview_result.SelectedItems[0].SubItems[1].Text);
                    }
                }
            }
        }
        /// <summary>
        /// Same row-choosing rules as the ledger branch of `menuItem3_Click`, for the 매입처원장 ledger.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            if (selectname != ("") && (select_num != "0"))
            {
                if (Listview_result.SelectedItems.Count == 0)
                {
                    Context_show("매입처원장", "", "", "");
                }
                else
                {
                    Context_show("매입처원장", "", Listview_result.SelectedItems[0].SubItems[1].Text, Listview_result.SelectedItems[0].SubItems[0].Text + ',' + Listview_result.SelectedItems[0].SubItems[1].Text);
                }
            }
            else
            {
                if (Listview_result.Items.Count == 0)
                {
                    Context_show("매입처원장", "", "", "");
                }
                else if (Listview_result.SelectedItems.Count == 0)
                {
                    Context_show("매입처원장", "", Listview_result.Items[0].SubItems[1].Text, Listview_result.Items[0].SubItems[0].Text + ',' + Listview_result.Items[0].SubItems[1].Text);
                }
                else
                {
                    Context_show("매입처원장", "", Listview_result.SelectedItems[0].SubItems[1].Text, Listview_result.SelectedItems[0].SubItems[0].Text + ',' + Listview_result.SelectedItems[0].SubItems[1].Text);
                }
            }
        }
        /// <summary>
        /// Sends a ledger request to the owning form by its `Name`; only the listed form types have
        /// `diagram_show`. The dialog must have been opened with an owner, because `Owner.Name` is
        /// read before any type check.
        /// </summary>
        private void Context_show(string names, string date, string text, string data1)
        {
            if (this.Owner.Name == "INPUTTRADE")
            {
                INPUTTRADE croot = this.Owner as INPUTTRADE;
                if (croot != null)
                {
                    croot.diagram_show(names, date, text, data1);
                }
            }

            else if (this.Owner.Name == "INPUTOTHER")
            {
                INPUTOTHER croot = this.Owner as INPUTOTHER;
                if (croot != null)
                {
                    croot.diagram_show(names, date, text, data1);
                }
            }
            else if (this.Owner.Name == "INPUTORDER")
            {
                INPUTORDER croot = this.Owner as INPUTORDER;
                if (croot != null)
                {
                    croot.diagram_show(names, date, text, data1);
                }
            }
            else if (this.Owner.Name == "FORMTAX")
            {
                FORMTAX croot = this.Owner as FORMTAX;
                if (croot != null)
                {
                    croot.diagram_show(names, date, text, data1);
                }
            }
            else if (this.Owner.Name == "INPUTTAX")
            {
                INPUTTAX croot = this.Owner as INPUTTAX;
                if (croot != null)
                {
                    croot.diagram_show(names, date, text, data1);
                }
            }
            else if (this.Owner.Name == "DIAGRAM")
            {
                DIAGRAM croot = this.Owner as DIAGRAM;
                if (croot != null)
                {
                    croot.diagram_show(names, date, text, data1);
                }
            }
            else if (this.Owner.Name == "INPUTCONFIG")
            {
                INPUTCONFIG croot = this.Owner as INPUTCONFIG;
                croot.diagram_show(names, date, text, data1);                
            }
        }
        //등록및 수정
        private void Context_office(string names)
        {
            try
            {
                if (Dbconn.can_open("", "", "거래처등록"))
                {
                    MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                INPUTOFFICE se = new INPUTOFFICE(Dbconn);
                if (names != "")
                {
                    // The id comes from a list item `Tag` and must be numeric; a failed conversion
                    // is caught and logged.
                    se.update_fill(Convert.ToInt32(names));
                    se.ShowDialog(this);
                }
                else
                {
                    se.ShowDialog(this);
                }
                Textbox_search_KeyUp(new Object(), new KeyEventArgs(Keys.Return));
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
        private void Context_user(string names)
        {
            try
            {
                if (Dbconn.can_open("", "", "부서별사원등록"))
                {
                    MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                INPUTUSER se = new INPUTUSER(Dbconn);
                if (names != "")
                {
                    se.update_fill(Convert.ToInt32(names));
                    se.ShowDialog(this);
                }
                else
                {
                    se.ShowDialog(this);
                }
                Textbox_search_KeyUp(new Object(), new KeyEventArgs(Keys.Return));
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        private void Context_product(string names, bool standard)
        {
            try
            {
                if (Dbconn.can_open("", "", "상품등록"))
                {
                    MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // `lang` from probe.xml is passed to the product editor.
                INPUTPRODUCT se = new INPUTPRODUCT(Dbconn, lang);
                if (names != "")
                {
                    se.update_fill(Convert.ToInt32(names));
                    se.ShowDialog(this);
                }
                else
                {
                    if (standard == true)
                    {
                        // Prefills the new product from the selected row's subitems 1 and 2. A
                        // selection has to exist; `menuItem2_Click` passes true only when one
                        // does.
                        se.same_item(Listview_result.SelectedItems[0].SubItems[1].Text, Listview_result.SelectedItems[0].SubItems[2].Text);
                    }
                    se.ShowDialog(this);
                }

                Textbox_search_KeyUp(new Object(), new KeyEventArgs(Keys.Return));
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        private void Context_card(string names)
        {
            try
            {
                if (Dbconn.can_open("", "", "신용카드등록"))
                {
                    MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                INPUTCARD se = new INPUTCARD(Dbconn);
                if (names != "")
                {
                    se.update_fill(Convert.ToInt32(names));
                    se.ShowDialog(this);

                }
                else
                {
                    se.ShowDialog(this);
                }
                Textbox_search_KeyUp(new Object(), new System.Windows.Forms.KeyEventArgs(Keys.Return));
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        private void Context_item(string names)
        {
            try
            {
                if (Dbconn.can_open("", "", "입출금항목등록"))
                {
                    MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                INPUTINOUT se = new INPUTINOUT(Dbconn);

                if (names != "")
                {
                    se.update_fill(Convert.ToInt32(names));
                    se.ShowDialog(this);
                }
                else
                {
                    se.ShowDialog(this);
                }
                Textbox_search_KeyUp(new Object(), new KeyEventArgs(Keys.Return));
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        private void Context_bank(string names)
        {
            try
            {
                if (Dbconn.can_open("", "", "자사은행계좌등록"))
                {
                    MessageBox.Show("사용 권한이 없습니다. \n관리자에게 문의해주십시요.", "사용권한 제한", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                INPUTBANK se = new INPUTBANK(Dbconn);

                if (names != "")
                {
                    se.update_fill(Convert.ToInt32(names));
                    se.ShowDialog(this);
                }
                else
                {
                    se.ShowDialog(this);
                }
                Textbox_search_KeyUp(new Object(), new KeyEventArgs(Keys.Return));
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Saving happens on every close, including Escape and a confirmed pick.
        /// </summary>
        private void MULTISEARCH_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Called on every close; xml_save writes probe.xml only in 상품 mode.
            xml_save();
        }

        /// <summary>
        /// All five option checkboxes share this handler; changing an option only returns focus to
        /// the search box, and the new options apply from the next search.
        /// </summary>
        private void Checkbox_name_CheckedChanged(object sender, System.EventArgs e)
        {
            Textbox_search.Focus();
        }

        /// <summary>
        /// The confirm button reuses the double-click path, so it also closes with Cancel when
        /// nothing is selected.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Listview_result_DoubleClick(sender, e);
        }

        /// <summary>
        /// Also wired to the form's own Move event; it records the form's bounds only while the
        /// window is in normal state.
        /// </summary>
        private void Listview_result_Move(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    width = this.Width;
                    height = this.Height;
                    top = this.Top;
                    left = this.Left;
                }
            }
            catch (Exception ee)
            {
                exception(ee.ToString());
            }
        }
        /// <summary>
        /// Appends a timestamped entry to err.log, stored as XML with one "log" table and a "list"
        /// column. It reads the file first when present and rewrites it whole, and swallows its own
        /// errors so logging cannot throw back into a caller's catch block.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet ds = new DataSet();
                FileInfo fi = new FileInfo(Application.StartupPath + "\\err.log");
                if (fi.Exists == true)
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

                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;

                ds.Tables["log"].Rows.Add(dr);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the keyword and then runs the normal search, so the query goes out with an empty
        /// search term.
        /// </summary>
        private void Button_submit_all_Click(object sender, EventArgs e)
        {
            Textbox_search.Text = "";
            Button_submit_Click(sender, e);
        }
    }
}
