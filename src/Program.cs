using System;
using System.Windows.Forms;

namespace selvalin
{
	static class Program
	{
		/// <summary>
		/// 프로그램의 시작점: 주 창을 띄운다.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MAIN());
		}
	}
}
