/*
 * One-method contract that receives the smart chart data contract for its URL. It returns void, so
 * callers get no result back from it.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.IntelliconnectSmartChart
{
    public interface IIntelliconnectSmartChartServiceContract
    {
        #region Methods

        void AuthenticateAndBrowseTheURL(IIntelliconnectSmartChartDataContract intelliconnectSmartChartDataContract);
        #endregion
    }
}
