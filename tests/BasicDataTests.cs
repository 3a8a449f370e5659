/*
 * Drives the basic-data registers through the forms of a started program. Each test gets a fresh
 * office and its own MAIN, opens registers by menu name, fills input forms by setting control text
 * found through TestSupport.Field, and runs click and key handlers by reflection. Results are read
 * back from the register's list after its search, from a MULTISEARCH result list, or by SQL run on
 * the office's DBCONN command. Message boxes and dialogs are handled inside TestSupport.Answering
 * and TestSupport.Dialog, and the shown texts are compared through TestSupport.Messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The registers of 기초정보, opened from the started program's menu: each entry is made in the
    /// register's own input form (as the register's 추가 opens it), saved with its save button, and
    /// read back in the register's list.
    /// </summary>
    public class BasicDataTests : IDisposable
    {
        /// <summary>
        /// The started program; its "forms" Hashtable, keyed by menu name, is where Open and the
        /// slip tests find the windows that Menu_click opened.
        /// </summary>
        readonly MAIN main;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs once per test: config, then a
        /// new office, then a new start, and no test sees another's rows.
        /// </summary>
        public BasicDataTests()
        {
            // Overwrite is on, so a config left in the startup folder by an earlier run is
            // replaced rather than making File.Copy throw.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"), Path.Combine(Application.StartupPath, "config.xml"), true);
            TestSupport.NewOffice();
            main = TestSupport.Start();
        }

        public void Dispose()
        {
            // Disposing the main window after each test keeps one test's open forms from outliving
            // it into the next.
            main.Dispose();
        }

        [Fact]
        public void Two_partners_are_registered_found_edited_and_deleted()
        {
            // The second partner is saved with save-and-add from a form owned by the register, the
            // first with the plain save button, so both save paths are covered.
            INPUTBASIC partners = Open("거래처등록");
            INPUTOFFICE office = new INPUTOFFICE(Db(partners));
            Type(office, "Textbox_o_num", "A001");
            Type(office, "Textbox_onames", "가나상사");
            Type(office, "Textbox_oname", "홍길동");
            Type(office, "Textbox_olimit_price", "1,000,000");
            Press(office, "Button_input_Click");
            office = new INPUTOFFICE(Db(partners));
            office.Owner = partners;
            Type(office, "Textbox_o_num", "A002");
            Type(office, "Textbox_onames", "다라상회");
            ((ComboBox)TestSupport.Field(office, "Combobox_otype")).SelectedIndex = 0;
            Press(office, "Button_conadd_Click");

            // Four columns are code, name, type and representative; the second entry ends in an
            // empty field because no representative was typed.
            Assert.Equal(new[] { "A001|가나상사|매출처|홍길동", "A002|다라상회|매입처|" }, Rows(partners, 4));
            // Column 15 of the list holds the credit limit, expected exactly as typed, grouping
            // commas included.
            Assert.Equal("1,000,000", Row(partners, "A001")[15]);
            Assert.Equal(new[] { "A002|다라상회|매입처" }, Search(partners, "다라", 3));
            // The sales and purchase searches each find only the partner of their own type, so the
            // type chosen above decides which search lists a partner.
            Assert.Equal(new[] { "A001|가나상사" }, Found(new MULTISEARCH("거래처매출", "", Db(partners)), 2));
            Assert.Equal(new[] { "A002|다라상회" }, Found(new MULTISEARCH("거래처매입", "", Db(partners)), 2));

            office = new INPUTOFFICE(Db(partners));
            // update_fill with the Tag of the selected row loads that partner, so the save below
            // changes A001 instead of adding a third row.
            office.update_fill(Select(partners, "A001"));
            Type(office, "Textbox_ophone", "031-999-0000");
            Press(office, "Button_input_Click");
            Assert.Equal("031-999-0000", Row(partners, "A001")[5]);

            Delete(partners, "A002");
            Assert.Equal(new[] { "A001" }, Rows(partners, 1));
            // Db_basic_allcount hands the count back as text, so one partner left after the delete
            // is "1".
            Assert.Equal("1", Db(partners).Db_basic_allcount("Office"));
        }

        [Fact]
        public void Two_products_in_a_category_are_registered_found_edited_and_deleted()
        {
            INPUTBASIC categories = Open("분류등록");
            INPUTPPART category = new INPUTPPART(Db(categories));
            Type(category, "Textbox_c_num", "K01");
            Type(category, "Textbox_cname", "식품");
            Press(category, "Button_input_Click");
            // A category is registered first so the products below have one to belong to.
            Assert.Equal(new[] { "K01|식품" }, Rows(categories, 2));

            INPUTBASIC products = Open("상품등록");
            SaveProduct(products, "S001", "라면", "봉", "1,000");
            SaveProduct(products, "S002", "우동", "개", "1500");
            // The second price, typed as 1500, is expected as 1,500: the list shows sale prices
            // with grouping whatever the typing. Columns run code, name, standard, blank, unit,
            // category, blank, stock price, sale price.
            Assert.Equal(new[] { "S001|라면|120g||봉|식품||700|1,000", "S002|우동|120g||개|식품||700|1,500" }, Rows(products, 9));
            Assert.Equal(new[] { "S002|우동" }, Search(products, "우동", 2));
            // The product search puts the category first, then code and name.
            Assert.Equal(new[] { "식품|S001|라면" }, Found(new MULTISEARCH("상품", "라면", Db(products)), 3));

            // Argument 0 matches what SaveProduct uses for a new product; update_fill then
            // switches the form to editing S001.
            INPUTPRODUCT product = new INPUTPRODUCT(Db(products), 0);
            product.update_fill(Select(products, "S001"));
            Type(product, "Textbox_psale_price", "1200");
            Press(product, "Button_input_Click");
            // The edited price 1200 comes back as 1,200 in column 8.
            Assert.Equal("1,200", Row(products, "S001")[8]);

            Delete(products, "S002");
            Assert.Equal(new[] { "S001|라면" }, Rows(products, 2));
        }

        [Fact]
        public void A_product_without_a_name_is_refused_and_not_saved()
        {
            INPUTBASIC products = Open("상품등록");
            INPUTPRODUCT product = new INPUTPRODUCT(Db(products), 0);
            Type(product, "Textbox_p_num", "S001");
            // The save runs inside Answering so the refusal message is taken and recorded rather
            // than blocking the test.
            TestSupport.Answering(delegate { Press(product, "Button_input_Click"); });
            Assert.Equal(new[] { "제품이 입력되지 않았습니다. 다시 한번 입력값을 확인해 주십시요" }, TestSupport.Messages);
            // A refused form must not report OK, or its caller would treat the entry as saved.
            Assert.NotEqual(DialogResult.OK, product.DialogResult);
            // Empty list after search: the refused product left no row.
            Assert.Empty(Rows(products, 2));
        }

        [Fact]
        public void A_BOM_built_for_a_product_is_saved_and_the_product_is_found_as_assembled()
        {
            INPUTBASIC products = Open("상품등록");
            SaveProduct(products, "S001", "라면", "봉", "1000");
            SaveProduct(products, "S002", "라면세트", "세트", "5000");
            // set is the Tag of the S002 row, the key the BOM form and Db_load_source_product
            // take.
            int set = Select(products, "S002");

            INPUTPRODUCT_BOM bom = new INPUTPRODUCT_BOM(Db(products), set);
            // One BOM line: four of 라면 per set.
            AddBomLine(bom, "라면", "4");
            Press(bom, "Button_save_Click");

            DataTable parts = Db(products).Db_load_source_product(set);
            Assert.Equal(1, parts.Rows.Count);
            // The part's unit column carries the quantity, 4, not a unit name.
            Assert.Equal("라면|4", parts.Rows[0]["pname"] + "|" + parts.Rows[0]["unit"]);
            // The assembled-product search is read from its second column on (skip 1), giving code
            // and name.
            Assert.Equal(new[] { "S002|라면세트" }, Found(new MULTISEARCH("상품조립", "", Db(products)), 2, 1));

            Delete(products, "S002");
            // Deleting the set also removes its BOM lines, so none are left under its key.
            Assert.Equal(0, Db(products).Db_load_source_product(set).Rows.Count);
        }

        [Fact]
        public void An_assembly_slip_takes_the_BOM_parts_out_for_the_assembled_product_and_closes_without_a_discard_warning()
        {
            DBCONN db = SaveAssemblyOfThreeSets();

            // Two rows are expected: one for the parts, 12 of product 1 (3 sets × 4 per set), and
            // one for the sets, 3 of product 2.
            Assert.Equal(new[] { "6|20|1|12", "7|21|2|3" }, Table(db, "select atype,sub_type,p_num,unit from BuySell_products order by atype"));
            // No message at all: closing after the save must not ask about discarding.
            Assert.Empty(TestSupport.Messages);
            // The day's list in the main window shows the saved slip, read from its third column
            // on.
            Assert.Equal(new[] { "조립(생산)|(없음)" }, Lines((ListView)TestSupport.Field(main, "Listview_main"), 2, 0));
        }

        [Fact]
        public void An_assembly_slip_deleted_from_the_day_s_list_gives_its_parts_back_to_their_purchase_lot()
        {
            // The inserted row is a lot of 20 of product 1 with 20 remaining, keyed 99 so it can
            // be read back by itself.
            DBCONN db = SaveAssemblyOfThreeSets("insert into BuySell_products(keyindex,atype,sub_type,list_num,p_num,unit_price,stock_price,unit,remain_unit,bsdate) values(99,1,7,1,1,700,700,20,20,'2020-01-01')");
            // 20 − 12 = 8: the assembly took its 12 parts from this lot.
            Assert.Equal(new[] { "8" }, Table(db, "select remain_unit from BuySell_products where keyindex=99"));

            ListView list = (ListView)TestSupport.Field(main, "Listview_main");
            list.Items[0].Selected = true;
            // The Delete key on the selected slip asks first; Yes confirms.
            TestSupport.Answering(delegate { Key(main, "Listview_main_KeyUp", Keys.Delete); }, DialogResult.Yes);
            Assert.Empty(list.Items);
            // With no where clause, only one row must be left: the slip's own rows are gone and
            // the lot is back to its full 20.
            Assert.Equal(new[] { "20" }, Table(db, "select remain_unit from BuySell_products"));
        }

        /// <summary>
        /// Registers 라면 and 라면세트 (a set of 4 라면), runs sql (a purchase lot) if given, then saves an assembly slip of 3
        /// sets from the 조립전표 menu with its own buttons. Returns the office's connection.
        /// </summary>
        DBCONN SaveAssemblyOfThreeSets(string sql = null)
        {
            INPUTBASIC products = Open("상품등록");
            SaveProduct(products, "S001", "라면", "봉", "1000");
            SaveProduct(products, "S002", "라면세트", "세트", "5000");
            INPUTPRODUCT_BOM bom = new INPUTPRODUCT_BOM(Db(products), Select(products, "S002"));
            AddBomLine(bom, "라면", "4");
            Press(bom, "Button_save_Click");
            // Table is used here only for its side effect; an insert yields an empty result.
            if (sql != null) Table(Db(products), sql);

            main.Menu_click("조립전표");
            // Menu_click opens the slip window and leaves it in the "forms" table under its menu
            // name.
            INPUTBOM slip = (INPUTBOM)((Hashtable)TestSupport.Field(main, "forms"))["조립전표"];
            AddBomLine(slip, "라면세트", "3");
            // The save asks a question; answering Yes lets it go through.
            TestSupport.Answering(delegate { Press(slip, "Button_save_Click"); }, DialogResult.Yes);
            // The register's connection is the office's, so the caller can check the slip rows
            // with SQL on it.
            return Db(products);
        }

        [Theory]
        [InlineData("거래처등록", "Textbox_o_num", "Textbox_onames", "Button_conadd")]
        [InlineData("분류등록", "Textbox_c_num", "Textbox_cname", "Button_addinput")]
        public void Save_and_add_in_the_register_s_entry_dialog_keeps_it_open_and_empty_and_lists_the_entry_at_once(string menu, string code, string name, string button)
        {
            // Both registers have a save-and-add button in the entry dialog their insert item
            // opens; the test runs once for each.
            INPUTBASIC register = Open(menu);
            string after = null;
            // Answering with Yes wraps the whole exchange, so any question asked on the way is
            // answered Yes and recorded.
            TestSupport.Answering(delegate
            {
                // Dialog runs the callback on the dialog that the insert item opens, then the
                // insert handler given second.
                TestSupport.Dialog<Form>(dialog =>
                {
                    Type(dialog, code, "K01");
                    Type(dialog, name, "가나");
                    TestSupport.Click(dialog, button);
                    // Recorded before the close: whether the dialog is still shown, what the code
                    // box holds, and what the register's list shows by now.
                    after = dialog.Visible + "|" + ((Control)TestSupport.Field(dialog, code)).Text + "|"
                        + string.Join(",", Lines((ListView)TestSupport.Field(register, "Listview_main"), 2, 0));
                    dialog.Close();
                }, () => Press(register, "Menuitem_insert_Click"));
            }, DialogResult.Yes);

            // Still visible, code box emptied, and the entry already listed while the dialog is
            // open.
            Assert.Equal("True||K01|가나", after);
        }

        [Fact]
        public void Saving_in_the_register_s_entry_dialog_closes_it_without_a_question_and_lists_the_entry()
        {
            INPUTBASIC departments = Open("부서등록");
            DialogResult result = DialogResult.None;
            // No is given as the answer so that a question, had one been asked, would not confirm
            // anything; the empty Messages check shows none was asked.
            TestSupport.Answering(delegate
            {
                TestSupport.Dialog<INPUTUPART>(part =>
                {
                    TestSupport.Type(part, "Textbox_part_num", "P01");
                    TestSupport.Type(part, "Textbox_partname", "영업부");
                    TestSupport.Click(part, "Button_input");
                    // Read inside the callback, right after the save button, before anything else
                    // can change it.
                    result = part.DialogResult;
                }, () => Press(departments, "Menuitem_insert_Click"));
            }, DialogResult.No);

            Assert.Empty(TestSupport.Messages);
            Assert.Equal(DialogResult.OK, result);
            // The new department is in the list as soon as the dialog returns.
            Assert.Equal(new[] { "P01|영업부" }, Lines((ListView)TestSupport.Field(departments, "Listview_main"), 2, 0));
        }

        [Fact]
        public void A_register_s_toolbar_without_its_pictures_shows_each_button_s_words()
        {
            INPUTBASIC partners = Open("거래처등록");
            ToolBar toolbar = (ToolBar)TestSupport.Field(partners, "Toolbar");
            // Without its images each toolbar button shows text; the first and sixth entries are
            // expected to have none.
            Assert.Equal(new[] { "", "등록하기", "수정하기", "삭제하기", "구성상품", "", "미리보기", "새로고침" },
                toolbar.Buttons.Cast<ToolBarButton>().Select(button => button.Text));
        }

        [Fact]
        public void Registers_and_reports_open_as_windows_of_their_own_with_their_own_menus()
        {
            foreach (string menu in new[] { "거래처등록", "매출세금계산서", "매출명세서" })
            {
                main.Menu_click(menu);
                Form form = (Form)((Hashtable)TestSupport.Field(main, "forms"))[menu];
                // Each window, a register and two reports, must be top-level, not an MDI child,
                // owned by main, and carry a menu of its own.
                Assert.True(form.TopLevel && form.MdiParent == null && form.Owner == main && form.Menu != null, menu);
            }
        }

        [Fact]
        public void A_department_and_its_staff_member_are_registered_found_edited_and_deleted()
        {
            INPUTBASIC departments = Open("부서등록");
            INPUTUPART part = new INPUTUPART(Db(departments));
            Type(part, "Textbox_part_num", "P01");
            Type(part, "Textbox_partname", "영업부");
            Press(part, "Button_input_Click");
            Assert.Equal(new[] { "P01|영업부" }, Rows(departments, 2));

            INPUTBASIC staff = Open("부서별사원등록");
            INPUTUSER user = new INPUTUSER(Db(staff));
            Type(user, "Textbox_u_num", "U01");
            Type(user, "Textbox_uname", "김철수");
            Type(user, "Textbox_status", "과장");
            Press(user, "Button_input_Click");
            // The staff list shows the department's name, though only the staff form's own fields
            // were typed.
            Assert.Equal(new[] { "U01|김철수|영업부|과장" }, Rows(staff, 4));
            Assert.Equal(new[] { "U01|김철수|영업부" }, Found(new MULTISEARCH("사원", "철", Db(staff)), 3));

            user = new INPUTUSER(Db(staff));
            user.update_fill(Select(staff, "U01"));
            Type(user, "Textbox_status", "부장");
            Press(user, "Button_input_Click");
            // Search on 김 finds the staff member with the edited title.
            Assert.Equal(new[] { "U01|김철수|영업부|부장" }, Search(staff, "김", 4));

            part = new INPUTUPART(Db(departments));
            part.update_fill(Select(departments, "P01"));
            Type(part, "Textbox_partname", "영업1부");
            Press(part, "Button_input_Click");
            // The staff row entered before the rename shows the new department name.
            Assert.Equal(new[] { "U01|김철수|영업1부" }, Rows(staff, 3));

            // The staff member goes before the department, then both lists are expected empty.
            Delete(staff, "U01");
            Delete(departments, "P01");
            Assert.Empty(Rows(staff, 1));
            Assert.Empty(Rows(departments, 1));
        }

        [Fact]
        public void A_bank_account_and_a_card_are_registered_found_edited_and_deleted()
        {
            INPUTBASIC banks = Open("자사은행계좌등록");
            INPUTBANK bank = new INPUTBANK(Db(banks));
            Type(bank, "Textbox_ba_num", "B01");
            Type(bank, "Textbox_baname", "국민은행");
            Type(bank, "Textbox_banumber", "123-456-789");
            Type(bank, "Textbox_person", "회사");
            Press(bank, "Button_input_Click");
            // The fifth column stays empty until the edit below fills Textbox_baurl.
            Assert.Equal(new[] { "B01|국민은행|123-456-789|회사|" }, Rows(banks, 5));
            Assert.Equal(new[] { "B01|국민은행|123-456-789" }, Found(new MULTISEARCH("계좌", "456", Db(banks)), 3));

            bank = new INPUTBANK(Db(banks));
            bank.update_fill(Select(banks, "B01"));
            Type(bank, "Textbox_baurl", "주거래");
            Press(bank, "Button_input_Click");
            Assert.Equal(new[] { "B01|국민은행|123-456-789|회사|주거래" }, Search(banks, "국민", 5));

            INPUTBASIC cards = Open("신용카드등록");
            INPUTCARD card = new INPUTCARD(Db(cards));
            Type(card, "Textbox_ba_num", "C01");
            Type(card, "Textbox_baname", "비씨카드");
            // A fraction typed as 2.5 is listed back as 2.5; the edit below changes it to 3.
            Type(card, "Textbox_baamount", "2.5");
            Press(card, "Button_input_Click");
            Assert.Equal(new[] { "C01|비씨카드|2.5" }, Rows(cards, 3));
            Assert.Equal(new[] { "C01|비씨카드" }, Found(new MULTISEARCH("카드", "비씨", Db(cards)), 2));

            card = new INPUTCARD(Db(cards));
            card.update_fill(Select(cards, "C01"));
            Type(card, "Textbox_baamount", "3");
            Press(card, "Button_input_Click");
            Assert.Equal(new[] { "C01|비씨카드|3" }, Search(cards, "비씨", 3));

            Delete(banks, "B01");
            Delete(cards, "C01");
            Assert.Empty(Rows(banks, 1));
            Assert.Empty(Rows(cards, 1));
        }

        [Fact]
        public void An_in_out_item_is_registered_found_edited_and_deleted()
        {
            INPUTBASIC items = Open("입출금항목등록");
            INPUTINOUT item = new INPUTINOUT(Db(items));
            Type(item, "Textbox__num", "I01");
            // The group is typed into the combo's text rather than chosen by index.
            Type(item, "Combobox_igname1", "관리비");
            Type(item, "Textbox_iuname", "전기료");
            ((ComboBox)TestSupport.Field(item, "Combobox_irelative")).SelectedIndex = 1;
            Press(item, "button1_Click");
            Assert.Equal(new[] { "I01|관리비|전기료|출금|비용발생|거래처" }, Rows(items, 6));
            // The item search orders its columns differently from the register list: code, name,
            // relation, direction, group.
            Assert.Equal(new[] { "I01|전기료|거래처|출금|관리비" }, Found(new MULTISEARCH("입출", "전기", Db(items)), 5));

            item = new INPUTINOUT(Db(items));
            item.update_fill(Select(items, "I01"));
            Type(item, "Textbox_iuname", "전기요금");
            Press(item, "button1_Click");
            Assert.Equal(new[] { "I01|관리비|전기요금" }, Search(items, "전기", 3));

            Delete(items, "I01");
            Assert.Empty(Rows(items, 1));
        }

        [Fact]
        public void An_in_out_item_code_already_in_use_is_not_saved_again()
        {
            INPUTBASIC items = Open("입출금항목등록");
            foreach (string name in new[] { "전기료", "수도료" })
            {
                INPUTINOUT item = new INPUTINOUT(Db(items));
                Type(item, "Textbox__num", "I01");
                Type(item, "Textbox_iuname", name);
                // The same code is saved twice with different names.
                Press(item, "button1_Click");
            }
            // Only the first save is kept. Its group shows 받을어음 because Combobox_igname1 was not
            // typed here.
            Assert.Equal(new[] { "I01|받을어음|전기료" }, Rows(items, 3));
        }

        [Fact]
        public void A_margin_group_has_an_editable_margin_for_every_category_and_theme()
        {
            INPUTBASIC groups = Open("마진율그룹정보");
            INPUT_M_GROUP group = new INPUT_M_GROUP(Db(groups));
            Type(group, "Textbox_c_num", "G01");
            Type(group, "Textbox_cname", "도매");
            Press(group, "Button_input_Click");
            Assert.Equal(new[] { "G01|도매" }, Rows(groups, 2));

            INPUTBASIC categories = Open("분류등록");
            INPUTPPART category = new INPUTPPART(Db(categories));
            Type(category, "Textbox_c_num", "K01");
            Type(category, "Textbox_cname", "식품");
            Press(category, "Button_input_Click");
            INPUTBASIC themes = Open("테마등록");
            INPUTTEMA theme = new INPUTTEMA(Db(themes));
            Type(theme, "Textbox_t_num", "T01");
            Type(theme, "Textbox_cname", "여름");
            Press(theme, "Button_input_Click");
            Assert.Equal(new[] { "T01|여름" }, Rows(themes, 2));

            INPUTBASIC categoryMargins = Open("상품분류별마진정보");
            INPUTBASIC themeMargins = Open("테마분류별마진정보");
            // A margin row exists for each group and category pair and each group and theme pair,
            // starting at 0, without being entered.
            Assert.Equal(new[] { "도매|식품|0" }, Rows(categoryMargins, 3));
            Assert.Equal(new[] { "도매|여름|0" }, Rows(themeMargins, 3));
            foreach (INPUTBASIC margins in new[] { categoryMargins, themeMargins })
                Assert.Equal(new[] { "수정(&R)", "-", "새로고침(F5)" }, ((MenuItem)TestSupport.Field(margins, "item_edit")).MenuItems.Cast<MenuItem>().Select(item => item.Text));

            INPUT_M_CATE margin = new INPUT_M_CATE(Db(categoryMargins), "상품분류별마진정보");
            // update_setting takes the row's Tag; the margin registers' forms are set up with it
            // rather than with update_fill.
            margin.update_setting(Select(categoryMargins, "도매"));
            Type(margin, "Textbox_margin", "15");
            Press(margin, "Button_input_Click");
            margin = new INPUT_M_CATE(Db(themeMargins), "테마분류별마진정보");
            margin.update_setting(Select(themeMargins, "도매"));
            Type(margin, "Textbox_margin", "7");
            Press(margin, "Button_input_Click");
            Assert.Equal(new[] { "도매|식품|15" }, Rows(categoryMargins, 3));
            Assert.Equal(new[] { "도매|여름|7" }, Rows(themeMargins, 3));

            Delete(categories, "K01");
            // Deleting the category removes its margin rows as well.
            Assert.Empty(Rows(categoryMargins, 3));
        }

        [Fact]
        public void A_category_whose_code_begins_an_existing_code_gets_its_margin_row()
        {
            INPUTBASIC groups = Open("마진율그룹정보");
            INPUT_M_GROUP group = new INPUT_M_GROUP(Db(groups));
            Type(group, "Textbox_c_num", "G01");
            Type(group, "Textbox_cname", "도매");
            Press(group, "Button_input_Click");
            INPUTBASIC categories = Open("분류등록");
            // K010 is saved first so that K01 is a prefix of a code already present; both must
            // still get a margin row.
            foreach (string code in new[] { "K010", "K01" })
            {
                INPUTPPART category = new INPUTPPART(Db(categories));
                Type(category, "Textbox_c_num", code);
                Type(category, "Textbox_cname", "분류" + code);
                Press(category, "Button_input_Click");
            }
            Assert.Equal(new[] { "K010|분류K010", "K01|분류K01" }, Rows(categories, 2));
            // Two margin rows, one per category, under the one group.
            Assert.Equal(new[] { "도매|분류K010|0", "도매|분류K01|0" }, Rows(Open("상품분류별마진정보"), 3));
        }

        [Fact]
        public void Categories_themes_and_margin_groups_entered_with_save_and_add_are_all_saved()
        {
            INPUTBASIC categories = Open("분류등록");
            INPUTBASIC themes = Open("테마등록");
            INPUTBASIC groups = Open("마진율그룹정보");
            Form category = new INPUTPPART(Db(categories));
            Form theme = new INPUTTEMA(Db(themes));
            Form group = new INPUT_M_GROUP(Db(groups));
            category.Owner = categories;
            theme.Owner = themes;
            group.Owner = groups;
            // Each form is used for both codes, so save-and-add must leave it ready to take a
            // second entry.
            foreach (string code in new[] { "1", "2" })
            {
                Type(category, "Textbox_c_num", "K0" + code);
                Type(category, "Textbox_cname", "분류" + code);
                Press(category, "Button_addinput_Click");
                Type(theme, "Textbox_t_num", "T0" + code);
                Type(theme, "Textbox_cname", "테마" + code);
                Press(theme, "Button_addinput_Click");
                Type(group, "Textbox_c_num", "G0" + code);
                Type(group, "Textbox_cname", "그룹" + code);
                Press(group, "Button_addinput_Click");
            }
            // Both codes of each kind must be listed.
            Assert.Equal("K01,K02 / T01,T02 / G01,G02",
                string.Join(",", Rows(categories, 1)) + " / " + string.Join(",", Rows(themes, 1)) + " / " + string.Join(",", Rows(groups, 1)));
        }

        [Fact]
        public void Registers_refuse_an_entry_without_its_required_fields()
        {
            INPUTBASIC partners = Open("거래처등록");
            // One connection for all six forms, so the counts below are all read from it.
            DBCONN db = Db(partners);
            INPUTOFFICE office = new INPUTOFFICE(db);
            Type(office, "Textbox_o_num", "A001");
            INPUTUPART part = new INPUTUPART(db);
            Type(part, "Textbox_part_num", "P01");
            INPUTUSER user = new INPUTUSER(db);
            Type(user, "Textbox_u_num", "U01");
            INPUTBANK bank = new INPUTBANK(db);
            Type(bank, "Textbox_ba_num", "B01");
            Type(bank, "Textbox_baname", "국민은행");
            INPUTCARD card = new INPUTCARD(db);
            Type(card, "Textbox_ba_num", "C01");
            INPUTINOUT item = new INPUTINOUT(db);
            Type(item, "Textbox_iuname", "전기료");
            // The saves run in order inside one Answering, so Messages holds each refusal in that
            // same order.
            TestSupport.Answering(delegate
            {
                Press(office, "Button_input_Click");
                Press(part, "Button_input_Click");
                Press(user, "Button_input_Click");
                Press(bank, "Button_input_Click");
                Press(card, "Button_input_Click");
                Press(item, "button1_Click");
            });
            Assert.Equal(new[]
            {
                "거래처가 입력되지 않았습니다. 거래처코드, 상호, 여신한도를 다시 한번 확인해 주십시요",
                "입력값을 다시 한번 확인해주십시요.",
                "필요한 값이 전부 입력되지 않았습니다.",
                "은행계좌가 입력되지 않았습니다. 다시 한번 입력값을 확인해 주십시요",
                "입력값이 잘못되었습니다. 입력값을 확인해주십시요",
                "코드값이 입력되지 않았습니다.",
            }, TestSupport.Messages);
            // No row added anywhere; the Item table is expected to hold 5 rows already, and the
            // refused item adds none.
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "5" }, Array.ConvertAll(new[] { "Office", "Part", "Users", "Bank", "Card", "Item" }, db.Db_basic_allcount));
        }

        // ---- helpers

        /// <summary>Opens a register from the program's menu, as the user does.</summary>
        INPUTBASIC Open(string menu)
        {
            // Opening by menu, as the user does, so the register is made by the program itself.
            main.Menu_click(menu);
            return (INPUTBASIC)((Hashtable)TestSupport.Field(main, "forms"))[menu];
        }

        /// <summary>The connection a register hands to the input forms it opens.</summary>
        static DBCONN Db(INPUTBASIC register)
        {
            // Read from the register's field, so tests use the very connection its forms share.
            return (DBCONN)TestSupport.Field(register, "Dbconn");
        }

        /// <summary>
        /// Setting Text covers text boxes and combo boxes alike.
        /// </summary>
        static void Type(object form, string control, string text)
        {
            ((Control)TestSupport.Field(form, control)).Text = text;
        }

        /// <summary>Runs a button's click handler, as a click on it does.</summary>
        static void Press(object form, string handler)
        {
            // The handler may be public or not; it gets the form as sender. A wrong name leaves
            // GetMethod returning null, and the Invoke then throws.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>Saves a product as the product register's 추가 form does, in the first category.</summary>
        static void SaveProduct(INPUTBASIC products, string code, string name, string unit, string price)
        {
            // 0 is what a new product's form is made with here; per the summary, it puts the
            // product in the first category.
            INPUTPRODUCT product = new INPUTPRODUCT(Db(products), 0);
            Type(product, "Textbox_p_num", code);
            Type(product, "Textbox_pname", name);
            Type(product, "Textbox_pstandard", "120g");
            Type(product, "Textbox_punit", unit);
            // Every product gets stock price 700 and standard 120g, which the list checks above
            // expect.
            Type(product, "Textbox_pstock_price", "700");
            Type(product, "Textbox_psale_price", price);
            Press(product, "Button_input_Click");
        }

        /// <summary>
        /// Adds a line in the BOM line form that owner's 추가 opens (owner: a product's BOM or an assembly
        /// slip): the name typed picks the first product of the quick list, then the quantity is saved.
        /// </summary>
        static void AddBomLine(Form owner, string name, string quantity)
        {
            // Link_add_Click opens the line dialog; Dialog hands that dialog to the callback
            // before the click returns.
            TestSupport.Dialog<ADDPRODUCT_BOM>(line =>
            {
                Type(line, "Textbox_p_num", name);
                // A key-up in the code box fills the quick list from the typed name; the key
                // itself only has to be a plain letter.
                Key(line, "Textbox_p_num_KeyUp", Keys.A);
                ((ListBox)TestSupport.Field(line, "Listbox_product")).SelectedIndex = 0;
                // Enter on the list takes the selected product into the line form.
                Key(line, "Listbox_product_KeyUp", Keys.Enter);
                Type(line, "Textbox_unit", quantity);
                Press(line, "Button_addproduct_Click");
            }, () => Press(owner, "Link_add_Click"));
        }

        static void Key(object form, string handler, Keys key)
        {
            // Only non-public handlers are searched, unlike Press.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, new KeyEventArgs(key) });
        }

        /// <summary>The register's list after its search, each row its first columns joined by |.</summary>
        static string[] Rows(INPUTBASIC register, int columns)
        {
            // Searching first makes the list reflect the database rather than whatever it last
            // showed.
            register.Button_search_Click(register, EventArgs.Empty);
            return Lines((ListView)TestSupport.Field(register, "Listview_main"), columns, 0);
        }

        static string[] Search(INPUTBASIC register, string text, int columns)
        {
            Type(register, "Textbox_search", text);
            string[] rows = Rows(register, columns);
            // The search box is cleared afterwards so a later Rows call lists everything again.
            Type(register, "Textbox_search", "");
            return rows;
        }

        /// <summary>A row of the register's list, found by its first column, as its columns.</summary>
        static string[] Row(INPUTBASIC register, string first)
        {
            // The whole list is refreshed first; a missing code gives null rather than an error.
            register.Button_search_Click(register, EventArgs.Empty);
            foreach (ListViewItem item in ((ListView)TestSupport.Field(register, "Listview_main")).Items)
            {
                if (item.Text != first) continue;
                List<string> texts = new List<string>();
                foreach (ListViewItem.ListViewSubItem sub in item.SubItems) texts.Add(sub.Text);
                return texts.ToArray();
            }
            return null;
        }

        /// <summary>Selects the row whose first column is first; returns its number (the Tag).</summary>
        static int Select(INPUTBASIC register, string first)
        {
            register.Button_search_Click(register, EventArgs.Empty);
            foreach (ListViewItem item in ((ListView)TestSupport.Field(register, "Listview_main")).Items)
            {
                // Every other row is deselected, so exactly the matching row ends up selected.
                item.Selected = item.Text == first;
            }
            // When no row matches, SelectedItems is empty and indexing it throws.
            return Convert.ToInt32(((ListView)TestSupport.Field(register, "Listview_main")).SelectedItems[0].Tag);
        }

        /// <summary>Deletes the row whose first column is first with the register's 삭제, answering Yes.</summary>
        static void Delete(INPUTBASIC register, string first)
        {
            Select(register, first);
            // Deletion asks to confirm; Yes lets it go through.
            TestSupport.Answering(delegate { Press(register, "Menuitem_del_Click"); }, DialogResult.Yes);
        }

        /// <summary>The rows a MULTISEARCH found, columns from skip on.</summary>
        static string[] Found(MULTISEARCH search, int columns, int skip = 0)
        {
            // Only the result list is read; the search already ran when the MULTISEARCH was built.
            return Lines((ListView)TestSupport.Field(search, "Listview_result"), columns, skip);
        }

        static string[] Lines(ListView list, int columns, int skip)
        {
            List<string> rows = new List<string>();
            foreach (ListViewItem item in list.Items)
            {
                List<string> texts = new List<string>();
                // A row with fewer sub-items than skip + columns gives fewer parts: asked for 4
                // columns, a row of 3 sub-items joins 3.
                for (int i = skip; i < skip + columns && i < item.SubItems.Count; i++) texts.Add(item.SubItems[i].Text);
                rows.Add(string.Join("|", texts));
            }
            return rows.ToArray();
        }

        static string[] Table(DBCONN db, string sql)
        {
            // The command is the one the program's forms use, so parameters left on it by an
            // earlier call are cleared first.
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            DataTable table = new DataTable();
            // A statement that returns no rows, such as an insert, still runs here and leaves the
            // table empty.
            table.Load(db.Oledbcomm.ExecuteReader());
            // Each row becomes its values as text joined by |, e.g. 6, 20, 1, 12 gives
            // "6|20|1|12"; a null gives an empty field.
            return Array.ConvertAll(table.Select(), row => string.Join("|", Array.ConvertAll(row.ItemArray, Convert.ToString)));
        }
    }
}
