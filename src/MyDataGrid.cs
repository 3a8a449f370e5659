/*
 * Hides the grid's scroll bars by moving, shrinking and hiding them at construction, and again
 * whenever the vertical bar becomes visible. It also turns Enter into Tab so that Enter moves to
 * the next cell.
 */
using System; 
using System.Drawing;
using System.Windows.Forms; //datagrid사용을 위한 using문 

namespace selvalin
{
	public class MyDataGrid : System.Windows.Forms.DataGrid
	{
		public MyDataGrid()
		{
			this.VertScrollBar.Location = new System.Drawing.Point(0,0);
			this.HorizScrollBar.Location = new System.Drawing.Point(0,0);
			this.VertScrollBar.Size = new System.Drawing.Size(0,0);
			this.HorizScrollBar.Size = new System.Drawing.Size(0,0);
			this.VertScrollBar.Visible = false;
			this.HorizScrollBar.Visible = false;
			VertScrollBar.Hide();
			HorizScrollBar.Hide();
			// Only the vertical bar is watched, but the handler hides both bars together.
			this.VertScrollBar.VisibleChanged += new System.EventHandler(ShowScrollBars);
		}
		void ShowScrollBars(object sender, System.EventArgs e)
		{
			if(this.VertScrollBar.Visible == true)
			{
				this.VertScrollBar.Location = new System.Drawing.Point(0,0);
				this.VertScrollBar.Size = new System.Drawing.Size(0,0);
				this.VertScrollBar.Hide();
				this.HorizScrollBar.Hide();
  
			}
		}
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// WParam holds the bare virtual key code, so Enter with modifier keys also matches.
			if(msg.WParam.ToInt32()==(int)Keys.Enter)
			{
				System.Windows.Forms.SendKeys.Send("{Tab}");
				// Returning true keeps the base grid from also handling Enter.
				return true;
			}
			else
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
		} 

	}
}
