/*
 * Declares turning an IRefreshRequest into an XML string.
 */
using Galdalin.CommonLibrary.Extensions;

namespace Galdalin.Engagement.BL.Features.Refresh
{
    public interface IRefreshXmlFactory
    {
        string CreateRefreshXml(IRefreshRequest request);
    }
}
