/*
 * Builds fund links from a type and target, from a FundLink XML element, or from a text parameter
 * of the form name.TYPE[target]. The text path tries each FundLinkType in enum order and also
 * splits off the trial balance name.
 */
using System;
using System.Xml;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public static class FundLinkFactory
    {
        public static IFundLink CreateFundLink(FundLinkType fundLinkType, string target)
        {
            switch (fundLinkType)
            {
                case FundLinkType.FT:
                    return new FundTypeLink(target);
                case FundLinkType.FS:
                    return new FundSubTypeLink(target);
                case FundLinkType.FD:
                    return new FundLink(target);
                default:
                    // An enum value outside FT, FS and FD yields null rather than throwing.
                    return null;
            }
        }

        public static IFundLink CreateFundLink(string tblinkParameter, out string trialBalanceName)
        {
            // The first type whose marker occurs in the text wins.
            foreach (FundLinkType fundLinkType in Enum.GetValues(typeof(FundLinkType)))
            {
                if (TryParse(tblinkParameter, fundLinkType, out var fundLink, out trialBalanceName))
                    return fundLink;
            }

            // With no marker found, the whole parameter is taken as the trial balance name and no
            // fund link is returned.
            trialBalanceName = tblinkParameter;

            return null;
        }

        public static IFundLink CreateFundLink(XmlElement fundLink)
        {
            // Enum.Parse throws if the attribute is empty or not a member name.
            var fundLinkType = (FundLinkType)Enum.Parse(typeof(FundLinkType), fundLink.GetAttribute("FundLinkType"));
            var target = fundLink.GetAttribute("Target");
            return CreateFundLink(fundLinkType, target);
        }

        public static bool TryParse(string tblinkParameter, FundLinkType fundLinkType, out IFundLink fundLink, out string trialBalanceName)
        {
            var indexOf = tblinkParameter.IndexOf("." + fundLinkType.ToString("F") + "[", StringComparison.Ordinal);
            if (indexOf != -1)
            {
                trialBalanceName = tblinkParameter.Substring(0, indexOf);
                // The offsets assume a two-letter type name and a closing bracket as the last
                // character: for "Q1.FD[X1]" (length 9) indexOf is 2, the start is 6 and the
                // length is 9-7=2, giving "X1" and name "Q1".
                var target = tblinkParameter.Substring(indexOf + 3 + 1, tblinkParameter.Length - (indexOf + 5)).Trim();
                fundLink = CreateFundLink(fundLinkType, target);
                return true;
            }

            trialBalanceName = string.Empty;
            fundLink = null;
            return false;
        }
    }
}
