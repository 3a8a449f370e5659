using System;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// Grid text column whose cells are painted on a coloured background when apply is set (unless
	/// the row is selected), so the columns the user types into (이월수량, 미수금, 조정수량 …) stand
	/// out from the read-only ones.
	/// </summary>
	public class DataGridColoredTextBoxColumn : DataGridTextBoxColumn
	{
		public bool apply = false;
		static readonly Brush apply_brush = new SolidBrush(Color.FromArgb(255, 255, 220));

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			if(apply && !DataGridTableStyle.DataGrid.IsSelected(rowNum))
			{
				backBrush = apply_brush;
			}
			base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
		}
	}
}
