/*
 * Two fund-link kinds that each hold a target and turn it into a detached FundLink XML element
 * carrying the link type name and the target. FundSubTypeLink packs two indexes into one
 * pipe-separated target, while FundTypeLink keeps the target string as given.
 */
using System;
using System.Xml;
using Autofac;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Interfaces;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class FundSubTypeLink : IFundLink
    {
        public string FundTypeIndex;

        public string FundSubTypeIndex;

        public FundLinkType FundLinkType
        {
            get { return FundLinkType.FS; }
        }

        public string Target
        {
            // Example: FundTypeIndex "A" and FundSubTypeIndex "B" give "A|B"; null fields format
            // as empty text, giving "|".
            get { return String.Format("{0}|{1}", FundTypeIndex, FundSubTypeIndex); }
            set
            {
                // Only exactly two parts are taken: " A | B " sets "A" and "B" after trimming,
                // while "A" or "A|B|C" leaves both fields unchanged; a null value throws.
                var targets = value.Split('|');
                if (targets.Length == 2)
                {
                    FundTypeIndex = targets[0].Trim();
                    FundSubTypeIndex = targets[1].Trim();
                }
            }
        }

        public FundSubTypeLink(string target)
        {
            Target = target;
        }

        public FundSubTypeLink(string fundTypeIndex, string fundSubTypeIndex)
        {
            FundTypeIndex = fundTypeIndex;
            FundSubTypeIndex = fundSubTypeIndex;
        }

        public XmlElement ToXml()
        {
            // Each call builds a new XmlDocument, and the returned element belongs to it, so a
            // caller must import the element before adding it to another document.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<FundLink/>");
            doc.DocumentElement.SetAttribute("FundLinkType", FundLinkType.ToString("F"));
            doc.DocumentElement.SetAttribute("Target", Target);
            return doc.DocumentElement;
        }
    }

    public class FundTypeLink : IFundLink
    {
        private string _fundTypeIndex;

        public FundLinkType FundLinkType
        {
            get { return FundLinkType.FT; }
        }

        public string Target
        {
            get { return _fundTypeIndex; }
            set { _fundTypeIndex = value; }
        }

        public FundTypeLink(string target)
        {
            Target = target;
        }

        public XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<FundLink/>");
            doc.DocumentElement.SetAttribute("FundLinkType", FundLinkType.ToString("F"));
            doc.DocumentElement.SetAttribute("Target", Target);
            return doc.DocumentElement;
        }
    }
}
