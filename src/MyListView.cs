/*
 * A ListView that also raises DoubleClick after each left-button double-click message it
 * processes, and swallows any exception thrown while handling a message.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    public class MyListView : ListView
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
                if (m.Msg == WM_LBUTTONDBLCLK)
                {
                    OnDoubleClick(new EventArgs());
                }
            }
            catch
            {
            }
        }
    }
}
