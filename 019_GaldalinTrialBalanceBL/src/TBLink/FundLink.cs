/*
 * A fund link of kind FD that holds a target string and writes itself as a FundLink XML element
 * with FundLinkType and Target attributes, the shape FundLinkFactory reads back.
 */
using System.Xml;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.TBLink
{
    [Log(AttributeExclude = true)]
    public class FundLink : IFundLink
    {
        public FundLinkType FundLinkType => FundLinkType.FD;

        private string _target;
        public string Target
        {
            get { return _target; }
            set { _target = value; }
        }

        public FundLink(string target)
        {
            Target = target;
        }

        public XmlElement ToXml()
        {
            var element = new XmlDocument();
            element.LoadXml("<FundLink/>");
            // The "F" format writes the enum member name, which is what Enum.Parse in the factory
            // expects.
            element.DocumentElement.SetAttribute("FundLinkType", FundLinkType.ToString("F"));
            element.DocumentElement.SetAttribute("Target", Target);
            // The element belongs to its own new XmlDocument, so a caller must import it before
            // appending it elsewhere, as TBLink.ToXml does.
            return element.DocumentElement;
        }
    }
}
