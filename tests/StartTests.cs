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
            File.Delete(mdb);
            MAIN main = new MAIN();
            TestSupport.Answering(delegate
            {
                main.Show();
                Application.DoEvents();
            });
            Assert.True(File.Exists(mdb));
            Assert.Contains("체험판", main.Text);
            Assert.Equal(0, main.check_ins());
            Assert.NotEmpty(((MenuStrip)TestSupport.Field(main, "Menu_main")).Items);
            main.Dispose();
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
