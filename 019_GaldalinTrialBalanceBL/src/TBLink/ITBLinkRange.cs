/*
 * A range of links starting at a row and column, holding its list of links and their sum and
 * round-tripping through XML.
 */
using Galdalin.TrialBalance.BL.Entities;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface ITBLinkRange
    {
        int RowStart { get; set; }

        int Column { get; set; }

        string NumberFormat { get; set; }

        bool Contiguous { get; set; }

        /// <summary>
        /// Write-only, like Binder below: callers can set it but cannot read it back through this
        /// interface.
        /// </summary>
        bool UseRange { set; }

        bool FormatableColumn { get; }

        bool NonWpRefLinkExists { get; }

        bool WpRefLinkExists { get; }

        List<ITBLink> TBLinkList { get; set; }

        IBinderEntity Binder { set; }

        ITBLinksSum TbLinksSum { get; }

        void ReadXml(XmlElement element);

        XmlElement ToXml();
    }
}
