// Stands in for the mshtml COM interop assembly (Internet Explorer's HTML document object model):
// only the two interfaces and three members that Hashing.HtmlTextConverter names.
namespace mshtml
{
	public interface IHTMLDocument2
	{
		IHTMLElement body { get; }
	}

	public interface IHTMLElement
	{
		IHTMLElement parentElement { get; }
		string outerHTML { get; }
	}
}
