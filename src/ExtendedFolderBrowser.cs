using System;
using System.Windows.Forms;

namespace selvalin
{
	/// <summary>
	/// 프로그램의 폴더 선택 창. 사업장(office.mdb가 있는 폴더)을 고를 때 OFFICE, MOVEOFFICE, INPUTCONFIG가 쓴다.
	/// Description은 창의 안내 문구, SelectedPath는 처음 보일 폴더이자 고른 폴더다.
	/// ShowNewButton이 있으면 그 결과로 새 폴더 단추를 보일지 정한다(zip_DLL.cs의 ShowNewButtonHandler).
	/// </summary>
	public class ExtendedFolderBrowser
	{
		public string Description = "";
		public string SelectedPath = "";
		public ShowNewButtonHandler ShowNewButton = null;

		/// <summary>폴더를 고르면 OK, 그 폴더가 SelectedPath에 남는다.</summary>
		public DialogResult ShowDialog()
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = Description;
			dialog.SelectedPath = SelectedPath;
			dialog.ShowNewFolderButton = ShowNewButton == null || ShowNewButton(SelectedPath);
			DialogResult result = dialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				SelectedPath = dialog.SelectedPath;
			}
			dialog.Dispose();
			return result;
		}
	}
}
