/*
 * Turns a refresh request into an XML string with a REFRESH root. The root holds a FUNCTION
 * element with the operation number and one PARAMETER element, with NAME and VALUE children, for
 * each dictionary entry. For example, operation 5 yields <FUNCTION>5</FUNCTION>.
 */
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.Engagement.BL.Features.Refresh
{
    public class RefreshXmlFactory : IRefreshXmlFactory
    {

        public string CreateRefreshXml(IRefreshRequest request)
        {
            return (new XDocument(new XElement("REFRESH",
                new XElement("FUNCTION", request.Operation.ToString()),
                request.GetRefreshParameters().Select(kvp =>
                    new XElement("PARAMETER",
                        new XElement("NAME", kvp.Key),
                        new XElement("VALUE", kvp.Value))
                )
            ))).ToString();
        }

    }
}
