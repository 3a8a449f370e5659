using System;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DIAGRAM : Form
    {
        public void setting_document()
        {
            try
            {
                switch (this.type_sub)
                {
                    case "매출명세서":
                        this.linker = 1;
                        this.sell_diagram(this.type);
                        break;
                    case "거래처별매출현황":
                        this.linker = 1;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "202";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_11.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "상품별매출현황":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "203";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "매출처원장_A":
                        this.linker = 1;
                        this.sell_office_diagram(this.type);
                        break;
                    case "매출처원장_B":
                        this.linker = 1;
                        this.sell_office_diagram(this.type);
                        break;
                    case "매입명세서":
                        this.linker = 1;
                        this.buy_diagram(this.type);
                        break;
                    case "거래처별매입현황":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매입",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "204";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_11.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "상품별매입현황":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "205";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_11.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "매입처원장":
                        this.linker = 1;
                        this.buy_office_diagram(this.type);
                        break;
                    case "매입매출명세서":
                        this.linker = 1;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "034";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "매입매출원장":
                        this.linker = 1;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "035";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "매입매출장_일별":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "035";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "매입매출장_거래처별":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "035";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "상품단가표":
                        this.linker = 0;
                        Button_quick.Visible = false;
                        this.products_price_diagram(this.type);
                        break;
                    case "입고명세서":
                        this.linker = 1;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매입",
                            "상품",
                            "사원",
                            "옵션"
                        };
                        this.event_11();
                        this.event_21();
                        this.event_31();
                        this.Setting_where("31110");
                        this.icon = "050";
                        this.checkBox1.Text = "모든입고";
                        this.checkBox2.Text = "매입";
                        this.checkBox3.Text = "반품출";
                        this.checkBox4.Text = "기증";
                        this.checkBox5.Text = "대여";
                        this.checkBox6.Text = "샘플";
                        this.checkBox7.Text = "지원";
                        this.checkBox8.Text = "조립";
                        this.checkBox1.Checked = true;
                        this.Panel_atype.Visible = true;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Textbox_31.TabIndex = 6;
                        this.Textbox_32.TabIndex = 7;
                        this.Button_1_search.TabIndex = 14;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_21.Text = this.text;
                            this.Textbox_22.Text = this.text;
                            this.data1[4] = this.data;
                            this.data1[5] = this.data;
                            this.fill_product_in_price();
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "입고현황":
                        this.linker = 0;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "옵션",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "210";
                        this.checkBox1.Text = "모든입고";
                        this.checkBox2.Text = "매입";
                        this.checkBox3.Text = "반품출";
                        this.checkBox4.Text = "기증";
                        this.checkBox5.Text = "대여";
                        this.checkBox6.Text = "샘플";
                        this.checkBox7.Text = "지원";
                        this.checkBox8.Text = "조립";
                        this.checkBox1.Checked = true;
                        this.Panel_atype.Visible = true;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Combobox_2.TabIndex = 6;
                        this.Button_1_search.TabIndex = 7;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "출고명세서":
                        this.linker = 1;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "상품",
                            "사원",
                            "옵션"
                        };
                        this.event_11();
                        this.event_21();
                        this.event_31();
                        this.Setting_where("31110");
                        this.icon = "051";
                        this.checkBox1.Text = "모든출고";
                        this.checkBox2.Text = "매출";
                        this.checkBox3.Text = "반품입";
                        this.checkBox4.Text = "기증";
                        this.checkBox5.Text = "대여";
                        this.checkBox6.Text = "샘플";
                        this.checkBox7.Text = "지원";
                        this.checkBox8.Text = "조립";
                        this.checkBox1.Checked = true;
                        this.Panel_atype.Visible = true;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Textbox_31.TabIndex = 6;
                        this.Textbox_32.TabIndex = 7;
                        this.Button_1_search.TabIndex = 10;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_21.Text = this.text;
                            this.Textbox_22.Text = this.text;
                            this.data1[4] = this.data;
                            this.data1[5] = this.data;
                            this.fill_product_output_price();
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "출고현황":
                        this.linker = 0;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "옵션",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "211";
                        this.checkBox1.Text = "모든출고";
                        this.checkBox2.Text = "매출";
                        this.checkBox3.Text = "반품입";
                        this.checkBox4.Text = "기증";
                        this.checkBox5.Text = "대여";
                        this.checkBox6.Text = "샘플";
                        this.checkBox7.Text = "지원";
                        this.checkBox8.Text = "조립";
                        this.checkBox1.Checked = true;
                        this.Panel_atype.Visible = true;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Combobox_2.TabIndex = 6;
                        this.Button_1_search.TabIndex = 7;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "입출고명세서":
                        this.linker = 1;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "상품",
                            "사원",
                            "옵션"
                        };
                        this.event_11();
                        this.event_21();
                        this.event_31();
                        this.Setting_where("31112");
                        this.icon = "052";
                        this.Combobox_4.Items.Add("모든입출고");
                        this.Combobox_4.Items.Add("매출시");
                        this.Combobox_4.Items.Add("반품출시");
                        this.Combobox_4.Items.Add("출고시기증");
                        this.Combobox_4.Items.Add("출고시대여"); ;
                        this.Combobox_4.Items.Add("출고시샘플");
                        this.Combobox_4.Items.Add("출고시지원");
                        this.Combobox_4.Items.Add("출고시조립");
                        this.Combobox_4.Items.Add("매입시");
                        this.Combobox_4.Items.Add("반품입시");
                        this.Combobox_4.Items.Add("입고시기증");
                        this.Combobox_4.Items.Add("입고시대여");
                        this.Combobox_4.Items.Add("입고시샘플");
                        this.Combobox_4.Items.Add("입고시지원");
                        this.Combobox_4.Items.Add("입고시조립");
                        this.Combobox_4.SelectedIndex = 0;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Textbox_31.TabIndex = 6;
                        this.Textbox_32.TabIndex = 7;
                        this.Button_1_search.TabIndex = 14;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_21.Text = this.text;
                            this.Textbox_22.Text = this.text;
                            this.data1[4] = this.data;
                            this.data1[5] = this.data;
                            this.fill_prosuct_inout_sum();
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "품목별입출고명세서":
                        this.linker = 1;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "옵션",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.event_31();
                        this.Setting_where("31200");
                        this.icon = "052";
                        this.Combobox_2.Items.Add("모든입출고");
                        this.Combobox_2.Items.Add("매출시");
                        this.Combobox_2.Items.Add("반품출시");
                        this.Combobox_2.Items.Add("출고시기증");
                        this.Combobox_2.Items.Add("출고시대여"); ;
                        this.Combobox_2.Items.Add("출고시지원");
                        this.Combobox_2.Items.Add("출고시샘플");
                        this.Combobox_2.Items.Add("출고시조립");
                        this.Combobox_2.Items.Add("매입시");
                        this.Combobox_2.Items.Add("반품입시");
                        this.Combobox_2.Items.Add("입고시기증");
                        this.Combobox_2.Items.Add("입고시대여");
                        this.Combobox_2.Items.Add("입고시지원");
                        this.Combobox_2.Items.Add("입고시샘플");
                        this.Combobox_2.Items.Add("입고시조립");
                        this.Combobox_2.SelectedIndex = 0;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Combobox_2.TabIndex = 4;
                        this.Button_1_search.TabIndex = 5;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.Textbox_12.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.fill_prosuct_inout_sum();
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "입출고현황":
                        this.linker = 0;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "옵션",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31200");
                        this.icon = "212";
                        this.Combobox_2.Items.Add("모든입출고");
                        this.Combobox_2.Items.Add("매출시");
                        this.Combobox_2.Items.Add("매출시반품입");
                        this.Combobox_2.Items.Add("출고시기증");
                        this.Combobox_2.Items.Add("출고시대여"); ;
                        this.Combobox_2.Items.Add("출고시샘플");
                        this.Combobox_2.Items.Add("출고시지원");
                        this.Combobox_2.Items.Add("출고시조립");
                        this.Combobox_2.Items.Add("매입시");
                        this.Combobox_2.Items.Add("매입시반품출");
                        this.Combobox_2.Items.Add("입고시기증");
                        this.Combobox_2.Items.Add("입고시대여");
                        this.Combobox_2.Items.Add("입고시샘플");
                        this.Combobox_2.Items.Add("입고시지원");
                        this.Combobox_2.Items.Add("입고시조립");
                        this.Combobox_2.SelectedIndex = 0;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Combobox_2.TabIndex = 4;
                        this.Button_1_search.TabIndex = 7;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "수금명세서":
                        this.linker = 1;
                        this.right_diagram(this.type);
                        break;
                    case "수금현황":
                        this.linker = 0;
                        this.right_result_diagram(this.type);
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "지급명세서":
                        this.linker = 1;
                        this.give_price_diagram(this.type);
                        break;
                    case "지급현황":
                        this.linker = 0;
                        this.give_result_diagram(this.type);
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "거래처별미수미지급현황":
                        this.linker = 0;
                        this.group = "수금/지급";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31200");
                        this.icon = "047";
                        this.Combobox_2.Items.Clear();
                        this.Combobox_2.Items.Add("모든거래처를표시");
                        this.Combobox_2.Items.Add("상계액이 0인 거래처만 표시");
                        this.Combobox_2.Items.Add("상계액이 0이 아닌 거래처만 표시");
                        this.Combobox_2.Items.Add("미수액이 있는 거래처만 표시");
                        this.Combobox_2.Items.Add("미지급액이 있는 거래처만 표시");
                        this.Combobox_2.SelectedIndex = 0;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 2;
                        this.Combobox_2.TabIndex = 4;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "현금명세서":
                        this.linker = 1;
                        this.cash_diagram(this.type);
                        break;
                    case "은행계좌명세서":
                        this.linker = 1;
                        this.group = "은행";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "계좌",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.Button_1_search.Enabled = false;
                        this.Button_quick.Enabled = false;
                        this.icon = "064";
                        this.Label_1.Visible = false;
                        this.Textbox_12.Visible = false;
                        this.Button_12.Visible = false;
                        this.Textbox_11.Width += 190;
                        this.Button_11.Left += 190;
                        this.Listbox_11.Width += 140;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.Button_1_search.Enabled = true;
                            this.Button_quick.Enabled = true;
                            this.fill_bank_price();
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "은행계좌잔고현황":
                        this.linker = 5;
                        this.group = "은행";
                        this.Fill_listview();
                        this.event_11();
                        this.where_name = new string[]
                        {
                            "일자",
                            "계좌",
                            "",
                            "",
                            ""
                        };
                        this.Setting_where("31000");
                        this.icon = "065";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.Textbox_12.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "어음발생명세서":
                        this.linker = 1;
                        this.group = "어음";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "어음종류",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31200");
                        this.Combobox_2.Items.Add("받을어음");
                        this.Combobox_2.Items.Add("지급어음");
                        this.Combobox_2.SelectedIndex = 0;
                        this.icon = "069";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Combobox_2.TabIndex = 4;
                        this.Button_1_search.TabIndex = 7;
                        break;
                    case "어음만기일명세서":
                        this.linker = 1;
                        this.bill_period(this.type);
                        break;
                    case "받을어음명세서":
                        this.linker = 1;
                        this.group = "어음";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "071";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_11.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.Textbox_12.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                            this.fill_billcollect_office_price();
                        }
                        break;
                    case "지급어음명세서":
                        this.linker = 1;
                        this.group = "어음";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "072";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 5;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.Textbox_12.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                            this.fill_billpayment_office_price();
                        }
                        break;
                    case "사원별영업현황":
                        this.linker = 0;
                        this.group = "영업";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "사원",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "057";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "사원별거래처영업현황":
                        this.linker = 0;
                        this.group = "영업";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "사원",
                            "거래처매출",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.icon = "058";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 6;
                        this.Textbox_22.TabIndex = 7;
                        this.Button_1_search.TabIndex = 10;
                        break;
                    case "재고현황":
                        this.linker = 5;
                        this.group = "재고";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "재고상태별",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31200");
                        this.Label_22.Text = "재고상태별:";
                        this.Combobox_2.Width = 248;
                        this.Combobox_2.Items.Add("모든상품을표시");
                        this.Combobox_2.Items.Add("재고가없는 상품만 표시");
                        this.Combobox_2.Items.Add("재고가 있는 상품만 표시");
                        this.Combobox_2.Items.Add("재고에 변동이 있는 상품만 표시");
                        this.Combobox_2.Items.Add("적정재고 미만의 상품만 표시");
                        this.Combobox_2.SelectedIndex = 0;
                        this.icon = "054";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Combobox_2.TabIndex = 6;
                        this.Button_1_search.TabIndex = 7;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.Textbox_12.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                            this.fill_product_status();
                        }
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "거래처별마진표":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "039";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "매출카드명세서":
                        this.linker = 1;
                        this.group = "카드";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "카드",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31000");
                        this.icon = "067";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.Textbox_12.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "비용수익명세서":
                        this.linker = 1;
                        this.earning_diagram(this.type);
                        break;
                    case "비용수익현황":
                        this.linker = 0;
                        this.earning_result_diagram(this.type);
                        break;
                    case "채권채무명세서":
                        this.linker = 1;
                        this.group = "입출금";
                        this.Fill_listview();
                        this.event_11();
                        this.where_name = new string[]
                        {
                            "일자",
                            "채권채무그룹",
                            "",
                            "",
                            ""
                        };
                        this.Setting_where("31000");
                        this.icon = "075";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 6;
                        this.Textbox_22.TabIndex = 7;
                        this.Button_1_search.TabIndex = 10;
                        break;
                    case "채권채무현황":
                        this.linker = 0;
                        this.group = "입출금";
                        this.Fill_listview();
                        this.event_11();
                        this.where_name = new string[]
                        {
                            "일자",
                            "채권채무그룹",
                            "",
                            "",
                            ""
                        };
                        this.Setting_where("31000");
                        this.icon = "076";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Button_1_search.TabIndex = 10;
                        break;
                    case "종합전표현황":
                        this.linker = 1;
                        this.group = "종합현황";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "거래구분",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31200");
                        this.Combobox_2.Items.Add("모든거래");
                        this.Combobox_2.Items.Add("상품구매(매입)");
                        this.Combobox_2.Items.Add("상품판매(매출)");
                        this.Combobox_2.Items.Add("수금");
                        this.Combobox_2.Items.Add("지급");
                        this.Combobox_2.Items.Add("기타입출금");
                        this.Combobox_2.Items.Add("조립(생산)");
                        this.Combobox_2.SelectedIndex = 0;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 10;
                        this.icon = "010";
                        break;
                    case "운송비명세서":
                        this.linker = 1;
                        this.group = "입출금";
                        this.Fill_listview();
                        this.event_11();
                        this.event_21();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "사원",
                            "",
                            ""
                        };
                        this.Setting_where("31100");
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Button_1_search.TabIndex = 10;
                        this.icon = "085";
                        break;
                    case "세금계산서합계표":
                        this.linker = 0;
                        this.group = "";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래구분",
                            "세액처리",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("32200");
                        this.Combobox_1.Items.Add("매입분");
                        this.Combobox_1.Items.Add("매출(거래기준)");
                        this.Combobox_1.Items.Add("매출(세금계산서발행기준)");
                        this.Combobox_1.SelectedIndex = 0;
                        this.Combobox_2.Items.Add("과세");
                        this.Combobox_2.Items.Add("비과세");
                        this.Combobox_2.SelectedIndex = 0;
                        break;
                    case "세금계산서발행대장":
                        this.linker = 0;
                        this.group = "";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "079";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "매입매출명세서_상세":
                        this.linker = 1;
                        this.group = "";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "상품",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 6;
                        this.Textbox_12.TabIndex = 7;
                        this.Button_1_search.TabIndex = 10;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "은행수수료명세서":
                        this.linker = 1;
                        this.group = "은행";
                        this.Fill_listview();
                        this.event_11();
                        this.where_name = new string[]
                        {
                            "일자",
                            "계좌",
                            "",
                            "",
                            ""
                        };
                        this.Setting_where("31000");
                        this.icon = "065";
                        this.Label_1.Visible = false;
                        this.Textbox_12.Visible = false;
                        this.Button_12.Visible = false;
                        this.Textbox_11.Width += 190;
                        this.Button_11.Left += 190;
                        this.Listbox_11.Width += 140;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_11.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "미수미지급집계표":
                        this.linker = 5;
                        this.group = "수금/지급";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처입출",
                            "업체표시",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31200");
                        this.icon = "047";
                        this.Combobox_2.Items.Clear();
                        this.Combobox_2.Items.Add("모든거래처를표시");
                        this.Combobox_2.Items.Add("상계액이 0인 거래처만 표시");
                        this.Combobox_2.Items.Add("상계액이 0이 아닌 거래처만 표시");
                        this.Combobox_2.Items.Add("미수액이 있는 거래처만 표시");
                        this.Combobox_2.Items.Add("미지급액이 있는 거래처만 표시");
                        this.Combobox_2.SelectedIndex = 0;
                        this.label2.Visible = false;
                        this.Datetime_end.Visible = false;
                        this.Button_quick.Visible = false;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 2;
                        this.Combobox_2.TabIndex = 4;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "상품별매출집계표":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "203";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "업체별매출집계표":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "202";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "담당별업체매출수금현황":
                        this.linker = 0;
                        this.group = "영업";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "사원",
                            "거래처매출",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.icon = "058";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 5;
                        this.Textbox_22.TabIndex = 6;
                        this.Button_1_search.TabIndex = 10;
                        break;
                    case "상품별매출집계표_상세":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "거래처매출",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.icon = "203";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "업체별매출집계표_상세":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "상품",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.icon = "202";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "업체별상품단가표":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Button_quick.Visible = false;
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "거래처입출",
                            "상품",
                            "",
                            "",
                            ""
                        };
                        this.event_01();
                        this.event_11();
                        this.Setting_where("11000");
                        this.icon = "205";
                        this.Textbox_01.Enabled = true;
                        this.Label_0.Visible = false;
                        this.Textbox_02.Visible = false;
                        this.Button_02.Visible = false;
                        this.Textbox_01.Width = this.Textbox_11.Width + 190;
                        this.Button_01.Left = this.Button_11.Left + 190;
                        this.Listbox_01.Width += 140;
                        this.Textbox_01.TabIndex = 0;
                        this.Textbox_02.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_01.Text = this.text;
                            this.data1[0] = this.data;
                            this.data1[1] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                        }
                        break;
                    case "상품별업체단가표":
                        this.Datetime_start.Visible = false;
                        this.Datetime_end.Visible = false;
                        this.Label_03.Visible = false;
                        this.Button_quick.Visible = false;
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "상품",
                            "거래처입출",
                            "",
                            "",
                            ""
                        };
                        this.event_01();
                        this.event_11();
                        this.Setting_where("11000");
                        this.icon = "205";
                        this.Textbox_01.Enabled = true;
                        this.Label_0.Visible = false;
                        this.Textbox_02.Visible = false;
                        this.Button_02.Visible = false;
                        this.Textbox_01.Width += 190;
                        this.Button_01.Left = this.Button_11.Left + 190;
                        this.Listbox_01.Width += 140;
                        this.Textbox_01.TabIndex = 0;
                        this.Textbox_02.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_1_search.TabIndex = 6;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Textbox_01.Text = this.text;
                            this.data1[0] = this.data;
                            this.data1[1] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                            this.fill_product_office_price();
                        }
                        break;
                    case "거래처원장":
                        this.linker = 1;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.Button_1_search.Enabled = false;
                        this.Button_quick.Enabled = false;
                        this.icon = "091";
                        this.Label_1.Visible = false;
                        this.Textbox_12.Visible = false;
                        this.Button_12.Visible = false;
                        this.Textbox_11.Width += 190;
                        this.Button_11.Left += 190;
                        this.Listbox_11.Width += 140;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_1_search.TabIndex = 4;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Button_1_search.Enabled = true;
                            this.Button_quick.Enabled = true;
                            this.Textbox_11.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                            this.type = this.type.Split(new char[]
                            {
                                ','
                            })[0];
                            this.fil_office_ledger();
                        }
                        break;
                    case "거래처원장_상세":
                        this.linker = 1;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매출",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        this.Setting_where("31000");
                        this.Button_1_search.Enabled = false;
                        this.Button_quick.Enabled = false;
                        this.icon = "091";
                        this.Label_1.Visible = false;
                        this.Textbox_12.Visible = false;
                        this.Button_12.Visible = false;
                        this.Textbox_11.Width += 190;
                        this.Button_11.Left += 190;
                        this.Listbox_11.Width += 140;
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Button_1_search.TabIndex = 4;
                        if (this.link)
                        {
                            Datetime_start.Value = Datetime_start.Value.AddMonths(-1);
                            this.Button_1_search.Enabled = true;
                            this.Textbox_11.Text = this.text;
                            this.data1[2] = this.data;
                            this.data1[3] = this.data;
                        }
                        this.fil_office_ledger_detail();
                        break;
                    case "상품별매입집계표_상세":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "거래처매입",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.icon = "205";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "상품별매입집계표":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "상품",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31000");
                        this.icon = "205";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    case "업체별매입집계표":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매입",
                            "",
                            "",
                            ""
                        };
                        this.event_11();
                        this.Setting_where("31000");
                        this.icon = "202";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 4;
                        this.Button_1_search.TabIndex = 6;
                        this.Listview.ColumnClick += new ColumnClickEventHandler(this.listvHeader_ColumnClick);
                        break;
                    case "업체별매입집계표_상세":
                        this.linker = 0;
                        this.group = "매입/매출";
                        this.Fill_listview();
                        this.where_name = new string[]
                        {
                            "일자",
                            "거래처매입",
                            "상품",
                            "",
                            ""
                        };
                        this.event_11();
                        this.event_21();
                        this.Setting_where("31100");
                        this.icon = "202";
                        this.Datetime_start.TabIndex = 0;
                        this.Datetime_end.TabIndex = 1;
                        this.Textbox_11.TabIndex = 2;
                        this.Textbox_12.TabIndex = 3;
                        this.Textbox_21.TabIndex = 4;
                        this.Textbox_22.TabIndex = 5;
                        this.Button_1_search.TabIndex = 6;
                        break;
                    default:
                        break;
                }
                if (this.linker == 1 || this.linker == 5)
                {
                    this.Toolbar1.Visible = true;
                    this.Listview.DoubleClick += new EventHandler(this.Listview_DoubleClick);
                }
                this.set_icon();
            }
            catch (Exception obj)
            {
                this.exception(obj.ToString());
            }
        }
    }
}
