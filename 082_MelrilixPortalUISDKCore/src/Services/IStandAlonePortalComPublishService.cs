namespace Melrilix.Portal.UI.SDKCore.Services
{
   // DIASABLE CS3021 Using 'ComVisibleAttribute' requires the type to be declared 'public'.
   // Not applicable for interfaces!!!
   #pragma warning disable 3021

   using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This GUID differs from IPortalBatchPublishComService only in the last digit. COM clients
    /// bind to it, so it must stay fixed once registered.
    /// </summary>
    [ComVisible(true)]
    [Guid("0CFAF89B-AC06-4fde-A1F4-13684E42F967")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStandAlonePortalComPublishService
    {
        /// <summary>
        /// Publish files to Portal
        /// </summary>
        /// <returns>Result</returns>
        string PublishFiles(string portalInPublishDCXml);
    }
   #pragma warning restore 3021

}
