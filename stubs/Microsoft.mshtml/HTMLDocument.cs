// Stand-in for Microsoft.mshtml.dll (namespace mshtml): the document and body interfaces the product writes
// HTML through. Only the members it calls; the real objects come from the browser engine, which is not here.
namespace mshtml
{
    public interface IHTMLElement
    {
        string innerHTML { get; set; }
    }

    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        void clear();
        void writeln(params object[] psarray);
        void close();
    }

    public interface HTMLDocument : IHTMLDocument2 { }

    public interface HTMLBody : IHTMLElement { }
}
