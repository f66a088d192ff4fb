namespace Melrilix.Galdalin.Portal.Services.PortalSearchService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Galdalin.Net/Portal/ISearchService", ConfigurationName="PortalSearchService.ISearchService")]
    public interface ISearchService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealth", ReplyAction="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealthResponse")]
        GetServiceHealthResponse GetServiceHealth(GetServiceHealthRequest request);

        /// <summary>
        ///    Get Specific firm's first page files
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFiles", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        SearchResultList GetFiles(long firmIntID, long portalIntID, long classIntID, long subClassIntID);

        /// <summary>
        ///    Get Firm's files matching the filename
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesIntegrated", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesIntegratedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesIntegratedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetFilesIntegratedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SearchResultList GetFilesIntegrated(long firmIntID, long portalIntID, string name, SearchType searchType);

        /// <summary>
        ///    Get Firm's recently checked in files
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetRecentDocuments", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetRecentDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetRecentDocumentsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetRecentDocumentsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        FileSearchResultList GetRecentDocuments(long firmIntID, long userIntID);

        /// <summary>
        ///    Get Expiry Soont Documents
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetExpirySoontDocuments", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetExpirySoontDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetExpirySoontDocumentsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetExpirySoontDocumentsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        FileSearchResultList GetExpirySoontDocuments(long firmIntID, long userIntID);

        /// <summary>
        ///    Get word search results
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/WordSearch", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/WordSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/WordSearchValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/WordSearchSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        FileSearchResultList WordSearch(FileSearch searchInput, string searchText, long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/ViewFiles", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/ViewFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/ViewFilesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/ViewFilesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FileSearchResultList ViewFiles(FileSearch searchInput);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SearchFiles", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/SearchFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SearchFilesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SearchFilesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        FileSearchResultList SearchFiles(FileSearch searchInput);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/QuickSearch", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/QuickSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/QuickSearchValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/QuickSearchSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        FileSearchResultList QuickSearch(long firmIntID, string searchText, long userIntID, string searchArea, string userID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetSavedSearchByFirmIntIDUserIntID", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetSavedSearchByFirmIntIDUserIntIDRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetSavedSearchByFirmIntIDUserIntIDSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/GetSavedSearchByFirmIntIDUserIntIDValid" +
            "ationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SavedSearchList GetSavedSearchByFirmIntIDUserIntID(long firmIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/AddSavedSearch", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/AddSavedSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/AddSavedSearchValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/AddSavedSearchSystemFaultContractFau" +
            "lt", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void AddSavedSearch(SavedSearch savedSearch);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/RemoveSavedSearch", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/RemoveSavedSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/RemoveSavedSearchValidationFaultFault" +
            "", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/RemoveSavedSearchSystemFaultContractFa" +
            "ult", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void RemoveSavedSearch(long savedSearchIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SaveSavedSearch", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/SaveSavedSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SaveSavedSearchValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SaveSavedSearchSystemFaultContractFau" +
            "lt", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void SaveSavedSearch(SavedSearch savedSearch);

        /// <summary>
        /// method to Synchronize collaboration Files
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SynchronizeCollaborationFiles", ReplyAction="http://Galdalin.Net/Portal/ISearchService/ISearchService/SynchronizeCollaborationFilesRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SynchronizeCollaborationFilesValidat" +
            "ionFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/ISearchService/ISearchService/SynchronizeCollaborationFilesSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        string SynchronizeCollaborationFiles(long firmIntID);
    }
}
