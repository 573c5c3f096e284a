/*
 * Stand-in for the Windows COM interop assembly Microsoft.mshtml, holding only the two interfaces
 * the program casts to. Under Mono the WebBrowser has no engine, so nothing implements them here.
 */
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
    }

    public interface IHTMLElement
    {
        string innerHTML { get; set; }
    }
}
