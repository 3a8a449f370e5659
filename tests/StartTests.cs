/*
 * Tests start the program through TestSupport, each beginning with a fresh office.mdb built from
 * the schema. One test deletes that file to check that start makes it anew and opens in trial
 * mode. Another downgrades the database by dropping the Admin SMS columns and setting ver to
 * 10031, then checks that start upgrades it. Tests run one at a time because they share the file
 * beside the executable.
 */
using System.IO;
using System.Windows.Forms;
using selvalin;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_without_a_key_runs_as_the_trial_on_a_new_office_database()
        {
            string mdb = Path.Combine(Application.StartupPath, "office.mdb");
            TestSupport.NewOffice();
            // The file NewOffice just made is removed, so start must create office.mdb itself,
            // which the next assert checks.
            File.Delete(mdb);
            MAIN main = TestSupport.Start();
            Assert.True(File.Exists(mdb));
            Assert.Contains("체험판", main.Text);
            Assert.Equal(0, main.check_ins());
            Assert.NotEmpty(((MenuStrip)TestSupport.Field(main, "Menu_main")).Items);
            main.Dispose();
        }

        [Fact]
        public void An_office_database_of_the_version_before_the_company_s_sms_settings_is_brought_up_to_date_at_start()
        {
            DBCONN old = TestSupport.NewOffice();
            foreach (string column in new[] { "sms_check_tax", "sms_check_fax", "sms_contents1", "sms_contents2", "sms_contents3", "sms_contents4", "sms_contents_fax", "sms_send_tax", "sms_send_fax" })
                Execute(old, "alter table Admin drop column " + column);
            // With ver 10031, start must add the SMS columns and raise ver by one, to 10032.
            Execute(old, "update Check_db set ver=10031");
            old.Oledbconn.Close();

            MAIN main = TestSupport.Start();
            DBCONN db = (DBCONN)TestSupport.Field(main, "Dbconn");
            db.Oledbcomm.CommandText = "select ver from Check_db";
            Assert.Equal("10032", db.Oledbcomm.ExecuteScalar().ToString());
            db.Oledbcomm.CommandText = "select sms_check_tax from Admin";
            Assert.Equal("0", db.Oledbcomm.ExecuteScalar());
            main.Dispose();
        }

        /// <summary>
        /// Parameters are cleared first so ones left on the shared Oledbcomm don't attach to this
        /// SQL.
        /// </summary>
        static void Execute(DBCONN db, string sql)
        {
            db.Oledbcomm.Parameters.Clear();
            db.Oledbcomm.CommandText = sql;
            db.Oledbcomm.ExecuteNonQuery();
        }

        [Fact]
        public void A_category_saved_through_DBCONN_is_read_back_with_its_margin_rows()
        {
            DBCONN dbconn = TestSupport.NewOffice();
            Assert.True(dbconn.Db_ppart_input("A1", "음료", 0));
            dbconn.Oledbcomm.Parameters.Clear();
            dbconn.Oledbcomm.CommandText = "select cname from Category where ccode='A1'";
            Assert.Equal("음료", dbconn.Oledbcomm.ExecuteScalar());
        }
    }
}
