/*
 * A fund link of fixed kind with a settable target, which serializes itself to XML.
 */
using System.Xml;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface IFundLink
    {
        FundLinkType FundLinkType { get; }

        string Target { get; set; }

        XmlElement ToXml();
    }
}
