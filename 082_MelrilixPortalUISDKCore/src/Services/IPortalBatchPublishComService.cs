namespace Melrilix.Portal.UI.SDKCore.Services
{
   // DIASABLE CS3021 Using 'ComVisibleAttribute' requires the type to be declared 'public'.
   // Not applicable for interfaces!!!
   #pragma warning disable 3021
   #region using Directives...
   using System;
    using System.Runtime.InteropServices;

    #endregion using Directives...

    #region Interface IPortalPublishComService

    /// <summary>
    /// Portal Publish interface
    /// </summary>
    [ComVisible(true)]
   [Guid("0CFAF89B-AC06-4fde-A1F4-13684E42F969")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPortalBatchPublishComService
    {
        /// <summary>
        /// Publish files to Portal
        /// </summary>
        /// <returns>Result</returns>
        string PublishFiles(string portalInBatchPublishDCXml);

        /// <summary>
        /// Both methods exchange plain strings so COM callers need no shared types. PublishFiles
        /// takes XML and returns its result as a string.
        /// </summary>
        string AuthenticateUser(string userId, string password);
        #endregion
   }
   #pragma warning restore 3021

}
