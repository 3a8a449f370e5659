using System.Drawing.Printing;

namespace selvalin
{
	/// <summary>
	/// 인쇄 미리보기 창의 인쇄 단추가 쓰는 인쇄. 이 호스트(Mono)의 프린터 그래픽은 틀 안의 글자를 그리지 않고
	/// 글자 자리도 어긋나므로, 문서의 쪽들을 미리보기와 같이 쪽 그림으로 그린 뒤 그 그림을 프린터로 보낸다.
	/// </summary>
	public static class Print_pages
	{
		public static void print(PrintDocument doc)
		{
			PreviewPrintController pages = new PreviewPrintController();
			doc.PrintController = pages;
			// 미리보기 컨트롤러는 쪽마다 만든 그래픽을 닫지 않는다: 문서가 그 쪽을 다 그린 뒤 닫는다.
			PrintPageEventHandler drawn = delegate(object sender, PrintPageEventArgs e) { e.Graphics.Dispose(); };
			doc.PrintPage += drawn;
			try
			{
				doc.Print();
			}
			finally
			{
				doc.PrintPage -= drawn;
			}
			PreviewPageInfo[] images = pages.GetPreviewPageInfo();
			int page = 0;
			using (PrintDocument printer = new PrintDocument())
			{
				printer.DocumentName = doc.DocumentName;
				printer.PrinterSettings = doc.PrinterSettings;
				printer.DefaultPageSettings = doc.DefaultPageSettings;
				printer.PrintController = new StandardPrintController();
				printer.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					e.Graphics.DrawImage(images[page].Image, e.PageBounds);
					page++;
					e.HasMorePages = page < images.Length;
				};
				printer.Print();
			}
			foreach (PreviewPageInfo image in images) image.Image.Dispose();
		}
	}
}
