// Stand-in for the Internet Explorer ActiveX control (AxSHDocVw, SHDocVw) and its HTML document
// interfaces (mshtml), which cannot run on Mono. It renders nothing; it keeps what it is given.
// Navigate keeps the address in LocationURL; a local file is read, and Document hands back the
// elements found in its text. Nothing is fetched from the network. NavigateComplete2 is raised
// once the address is kept, as the control does after a navigation.
namespace AxSHDocVw
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Windows.Forms;

	public class DWebBrowserEvents2_NavigateComplete2Event
	{
		public object pDisp;
		public object uRL;

		public DWebBrowserEvents2_NavigateComplete2Event(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}

	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);

	/// <summary>
	/// A plain control in place of the browser. It can be added to a form like any control.
	/// </summary>
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private string url = "";
		private mshtml.HTMLDocument document = new mshtml.HTMLDocument("");

		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

		/// <summary>Kept only; the control has no state to restore.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxHost.State OcxState { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContainerControl ContainingControl { get; set; }

		[Browsable(false)]
		public string LocationURL
		{
			get { return url; }
		}

		/// <summary>An mshtml.IHTMLDocument2 of the last page read (empty for a network address).</summary>
		[Browsable(false)]
		public object Document
		{
			get { return document; }
		}

		public void BeginInit() { }

		public void EndInit() { }

		public void Navigate(string URL)
		{
			object empty = null;
			Navigate(URL, ref empty, ref empty, ref empty, ref empty);
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			url = URL;
			string text = "";
			try
			{
				if (!URL.StartsWith("http:", StringComparison.OrdinalIgnoreCase) && !URL.StartsWith("https:", StringComparison.OrdinalIgnoreCase) && File.Exists(URL))
				{
					// The pages are written with Encoding.Default, so they are read the same way.
					text = File.ReadAllText(URL, System.Text.Encoding.Default);
				}
			}
			catch (IOException)
			{
			}
			document = new mshtml.HTMLDocument(text);
			if (NavigateComplete2 != null)
			{
				NavigateComplete2(this, new DWebBrowserEvents2_NavigateComplete2Event(this, URL));
			}
		}
	}
}

namespace SHDocVw { }

namespace mshtml
{
	using System.Collections;
	using System.Text.RegularExpressions;

	public interface IHTMLElement
	{
		string tagName { get; }
		object getAttribute(string strAttributeName, int lFlags);
	}

	public interface IHTMLElementCollection : IEnumerable
	{
	}

	public interface IHTMLDocument2
	{
		IHTMLElementCollection all { get; }
	}

	/// <summary>One start tag of the page: its name in capitals and its attributes.</summary>
	public class HTMLElement : IHTMLElement
	{
		private string name;
		private Hashtable attributes = new Hashtable();

		public HTMLElement(string name, string attributeText)
		{
			this.name = name.ToUpperInvariant();
			foreach (Match m in Regex.Matches(attributeText, "([\\w-]+)\\s*=\\s*(\"[^\"]*\"|'[^']*'|[^\\s>]+)"))
			{
				string value = m.Groups[2].Value;
				if (value.StartsWith("\"") || value.StartsWith("'"))
				{
					value = value.Substring(1, value.Length - 2);
				}
				string key = m.Groups[1].Value.ToLowerInvariant();
				if (!attributes.ContainsKey(key))
				{
					attributes[key] = System.Net.WebUtility.HtmlDecode(value);
				}
			}
		}

		public string tagName
		{
			get { return name; }
		}

		/// <summary>The attribute's text, or null when the element has none by that name.</summary>
		public object getAttribute(string strAttributeName, int lFlags)
		{
			return attributes[strAttributeName.ToLowerInvariant()];
		}
	}

	public class HTMLElementCollection : IHTMLElementCollection
	{
		private ArrayList items = new ArrayList();

		public void Add(IHTMLElement element)
		{
			items.Add(element);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>The elements of a page, in document order, read from its text.</summary>
	public class HTMLDocument : IHTMLDocument2
	{
		private HTMLElementCollection elements = new HTMLElementCollection();

		public HTMLDocument(string html)
		{
			foreach (Match m in Regex.Matches(html, "<([A-Za-z][\\w]*)([^>]*)>"))
			{
				elements.Add(new HTMLElement(m.Groups[1].Value, m.Groups[2].Value));
			}
		}

		public IHTMLElementCollection all
		{
			get { return elements; }
		}
	}
}
