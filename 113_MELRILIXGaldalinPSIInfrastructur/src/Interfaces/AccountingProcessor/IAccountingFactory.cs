using System;
using MELRILIX.Galdalin.ExceptionLog;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Defines the accounting factory for tax data quick link.
    /// </summary>
    public interface IAccountingFactory : IDisposable
    {
        /// <summary>
        /// returns the object of dynalink service.
        /// </summary>
        /// <param name="TargetSystemID">
        /// passes the productCode of the form.
        /// </param>
        /// <returns>
        /// returns the Dynalink service object to be used for tax fx process communication
        /// </returns>
        IDynalinkAdapter GetDynalinkService(int TargetSystemID);

        #region Quik Link Methods

        /// <summary>
        /// Here the QuikLinkAdapter is created and registered for receiving QuikLink messages.
        /// </summary>
        /// <param name="returnInfo">Arguments used by client to pass required information such as ProductCode, Context etc.</param>
        /// <returns>Returns True on Sucessfully Loading the QuickLink Adapter .. False On any Error Loading</returns>
        bool LoadQuiklinkService(IQuiklinkBaseEventArgs returnInfo);

        /// <summary>
        /// Here the QuikLinkAdapter is de registered and terminated to unload.
        /// </summary>
        /// <returns>Returns True on Sucessfully UnLoading the QuikLink Adapter .. False On any Error Loading</returns>
        bool UnLoadQuiklinkService(IQuiklinkBaseEventArgs returnInfo);

        #endregion
    }
}
