/*
 * Hands out an ITBQuickLinkUpdate, so callers need not construct one.
 */
using Galdalin.TrialBalance.BL.TBTaxLink;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
    public interface ITbQuickLinkUpdateFactory
    {
        ITBQuickLinkUpdate Get();
    }
}
