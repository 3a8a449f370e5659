using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using selvalin;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the tests share: a new office.mdb made from the schema, and answers to the program's modal
    /// dialogs, given the way a user would give them.
    /// </summary>
    static class TestSupport
    {
        /// <summary>
        /// The program reads probe.xml and office.sql beside its executable (Application.StartupPath),
        /// which under the test runner is the test host's folder: they are copied there once.
        /// </summary>
        static TestSupport()
        {
            foreach (string file in new string[] { "probe.xml", "office.sql" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            }
        }

        /// <summary>Removes the site's office.mdb, so the next DBCONN(true) makes it anew from office.sql.</summary>
        public static DBCONN NewOffice()
        {
            string mdb = Path.Combine(Application.StartupPath, "office.mdb");
            if (File.Exists(mdb)) File.Delete(mdb);
            return new DBCONN(true);
        }

        /// <summary>Starts the program as a user does: the main window, past the trial notice.</summary>
        public static MAIN Start()
        {
            MAIN main = new MAIN();
            Answering(delegate
            {
                main.Show();
                Application.DoEvents();
            });
            return main;
        }

        /// <summary>
        /// Runs action while a timer answers the trial notice SAIMESSAGE with "continue with the trial"
        /// and every message box with answer (what the user clicks: Yes, No, OK …). The texts of the
        /// message boxes shown are collected in Messages.
        /// </summary>
        public static void Answering(Action action)
        {
            Answering(action, DialogResult.OK);
        }

        public static System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

        public static void Answering(Action action, DialogResult answer)
        {
            Messages.Clear();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is SAIMESSAGE && form.Visible)
                    {
                        Click(form, "Btn_left");
                        return;
                    }
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                    {
                        Messages.Add((string)Field(form, "msgbox_text"));
                        form.DialogResult = answer;
                        return;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
        }

        /// <summary>
        /// Runs open, which shows a modal dialog of type T (and of the type name name, if given), and hands
        /// the dialog to user once it is on screen: what the user does in it.
        /// </summary>
        public static void Dialog<T>(Action<T> user, Action open, string name = null) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible && form.Modal && form.GetType().Name != "MessageBoxForm" && (name == null || form.GetType().Name == name))
                    {
                        timer.Stop();
                        user((T)form);
                        return;
                    }
                }
            };
            timer.Start();
            try { open(); }
            finally { timer.Stop(); }
        }

        /// <summary>Types text into a form's text box as a user does: the box's KeyPress handlers see the last key.</summary>
        public static void Type(Control form, string box, string text)
        {
            Control control = (Control)Field(form, box);
            control.Text = text;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new KeyPressEventArgs(text[text.Length - 1]) });
        }

        /// <summary>Clicks a form's button as a user would.</summary>
        public static void Click(Control form, string button)
        {
            ((Button)Field(form, button)).PerformClick();
        }

        /// <summary>A control or field of a form, by its name in the code.</summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
