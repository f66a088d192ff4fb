namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService", ConfigurationName="MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffService")]
    public interface StaffService {

        [System.ServiceModel.OperationContractAttribute(Action="CreateStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateStaffRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateStaffSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateStaffValidatio" +
            "nFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Staff CreateStaff(Staff request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="CreateStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateStaffRes" +
            "ponse")]
        System.IAsyncResult BeginCreateStaff(Staff request, System.AsyncCallback callback, object asyncState);
        
        Staff EndCreateStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="UpdateStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/UpdateStaffResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/UpdateStaffSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/UpdateStaffValidation" +
            "FaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StaffList UpdateStaff(StaffList staffList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="UpdateStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/UpdateStaffResp" +
            "onse")]
        System.IAsyncResult BeginUpdateStaff(StaffList staffList, System.AsyncCallback callback, object asyncState);
        
        StaffList EndUpdateStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="EditMultipleStaffSimultaneously", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/EditMult" +
            "ipleStaffSimultaneouslyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/EditMultipleStaffSi" +
            "multaneouslySystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/EditMultipleStaffSim" +
            "ultaneouslyValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        MultipleStaffBase EditMultipleStaffSimultaneously(MultipleStaffBase multipleStaffRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="EditMultipleStaffSimultaneously", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/EditMult" +
            "ipleStaffSimultaneouslyResponse")]
        System.IAsyncResult BeginEditMultipleStaffSimultaneously(MultipleStaffBase multipleStaffRequest, System.AsyncCallback callback, object asyncState);
        
        MultipleStaffBase EndEditMultipleStaffSimultaneously(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="DeleteStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/DeleteStaffRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/DeleteStaffSystemFaul" +
            "tContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/DeleteStaffValidationF" +
            "aultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteStaff(Staff staffRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="DeleteStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/DeleteStaffRespo" +
            "nse")]
        System.IAsyncResult BeginDeleteStaff(Staff staffRequest, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteStaff(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="GetStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetStaffResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetStaffSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        Staff GetStaff(EntityObject staffRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetStaffResp" +
            "onse")]
        System.IAsyncResult BeginGetStaff(EntityObject staffRequest, System.AsyncCallback callback, object asyncState);
        
        Staff EndGetStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetMinimumStaffDetails", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumSt" +
            "affDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumStaffDetail" +
            "sValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumStaffDetails" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        SimpleStaffBaseList GetMinimumStaffDetails();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetMinimumStaffDetails", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumSt" +
            "affDetailsResponse")]
        System.IAsyncResult BeginGetMinimumStaffDetails(System.AsyncCallback callback, object asyncState);
        
        SimpleStaffBaseList EndGetMinimumStaffDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetMinimumStaffDetailsForClient", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumSt" +
            "affDetailsForClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumStaffDetail" +
            "sForClientValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumStaffDetails" +
            "ForClientSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        SimpleStaffBaseList GetMinimumStaffDetailsForClient();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetMinimumStaffDetailsForClient", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetMinimumSt" +
            "affDetailsForClientResponse")]
        System.IAsyncResult BeginGetMinimumStaffDetailsForClient(System.AsyncCallback callback, object asyncState);
        
        SimpleStaffBaseList EndGetMinimumStaffDetailsForClient(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetAllStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllStaffRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllStaffSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        StaffList GetAllStaff(QueryCriteria criteria);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetAllStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllStaffRe" +
            "sponse")]
        System.IAsyncResult BeginGetAllStaff(QueryCriteria criteria, System.AsyncCallback callback, object asyncState);
        
        StaffList EndGetAllStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetAllActiveStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllActiveSt" +
            "affResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllActiveStaff" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllActiveStaff" +
            "ValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StaffList GetAllActiveStaff();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetAllActiveStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllActiveSt" +
            "affResponse")]
        System.IAsyncResult BeginGetAllActiveStaff(System.AsyncCallback callback, object asyncState);
        
        StaffList EndGetAllActiveStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="IsStaffDuplicate", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/IsStaffDuplicateR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/IsStaffDuplicateSyst" +
            "emFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        bool IsStaffDuplicate(string staffID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="IsStaffDuplicate", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/IsStaffDuplicateR" +
            "esponse")]
        System.IAsyncResult BeginIsStaffDuplicate(string staffID, System.AsyncCallback callback, object asyncState);
        
        bool EndIsStaffDuplicate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetAllReportingManagers", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllReportin" +
            "gManagersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllReportingMana" +
            "gersSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllReportingMana" +
            "gersValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SimpleStaffBaseList GetAllReportingManagers(FirmEntityObject firmEntityObject, System.Guid homeOfficeGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetAllReportingManagers", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllReportin" +
            "gManagersResponse")]
        System.IAsyncResult BeginGetAllReportingManagers(FirmEntityObject firmEntityObject, System.Guid homeOfficeGuid, System.AsyncCallback callback, object asyncState);
        
        SimpleStaffBaseList EndGetAllReportingManagers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="ManageTeamStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageTeamStaffResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageTeamStaffSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageTeamStaffValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        TeamStaff ManageTeamStaff(TeamStaff teamStaffRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ManageTeamStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageTeamStaffResponse")]
        System.IAsyncResult BeginManageTeamStaff(TeamStaff teamStaffRequest, System.AsyncCallback callback, object asyncState);
        
        TeamStaff EndManageTeamStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetStaffTeamAssignmentCriteriaDetails", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffTeamAssignmentCriteriaDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffTeamAssignmentCriteriaDetailsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffTeamAssignmentCriteriaDetailsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StaffTeamAssignmentCriteriaDetailList GetStaffTeamAssignmentCriteriaDetails(System.Guid staffGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetStaffTeamAssignmentCriteriaDetails", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffTeamAssignmentCriteriaDetailsResponse")]
        System.IAsyncResult BeginGetStaffTeamAssignmentCriteriaDetails(System.Guid staffGuid, System.AsyncCallback callback, object asyncState);
        
        StaffTeamAssignmentCriteriaDetailList EndGetStaffTeamAssignmentCriteriaDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetStaffAssignedTeams", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffAssignedTeamsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffAssignedTeamsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffAssignedTeamsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StaffAssignedTeamList GetStaffAssignedTeams(System.Guid staffGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetStaffAssignedTeams", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetStaffAssignedTeamsResponse")]
        System.IAsyncResult BeginGetStaffAssignedTeams(System.Guid staffGuid, System.AsyncCallback callback, object asyncState);
        
        StaffAssignedTeamList EndGetStaffAssignedTeams(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="ManageStaffTeamRoles", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageStaffTeamRolesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageStaffTeamRolesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageStaffTeamRolesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StaffTeamRoles ManageStaffTeamRoles(StaffTeamRoles staffTeamRolesRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ManageStaffTeamRoles", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ManageStaffTeamRolesResponse")]
        System.IAsyncResult BeginManageStaffTeamRoles(StaffTeamRoles staffTeamRolesRequest, System.AsyncCallback callback, object asyncState);
        
        StaffTeamRoles EndManageStaffTeamRoles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetOrganizationalTeamsForStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetOrganizationalTeamsForStaffResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetOrganizationalTeamsForStaffSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetOrganizationalTeamsForStaffValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        TeamList GetOrganizationalTeamsForStaff(System.Guid staffGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetOrganizationalTeamsForStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetOrganizationalTeamsForStaffResponse")]
        System.IAsyncResult BeginGetOrganizationalTeamsForStaff(System.Guid staffGuid, System.AsyncCallback callback, object asyncState);
        
        TeamList EndGetOrganizationalTeamsForStaff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="CreateStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateStaffNotesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateStaffNotesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateStaffNotesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        StaffNoteList CreateStaffNotes(StaffNoteList staffNotesRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="CreateStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateStaffNotesResponse")]
        System.IAsyncResult BeginCreateStaffNotes(StaffNoteList staffNotesRequest, System.AsyncCallback callback, object asyncState);
        
        StaffNoteList EndCreateStaffNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="UpdateStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "UpdateStaffNotesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "UpdateStaffNotesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "UpdateStaffNotesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        StaffNoteList UpdateStaffNotes(StaffNoteList staffNotesRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="UpdateStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "UpdateStaffNotesResponse")]
        System.IAsyncResult BeginUpdateStaffNotes(StaffNoteList staffNotesRequest, System.AsyncCallback callback, object asyncState);
        
        StaffNoteList EndUpdateStaffNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="DeleteStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "DeleteStaffNotesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "DeleteStaffNotesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "DeleteStaffNotesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        void DeleteStaffNotes(StaffNoteList staffNotesRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="DeleteStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "DeleteStaffNotesResponse")]
        System.IAsyncResult BeginDeleteStaffNotes(StaffNoteList staffNotesRequest, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteStaffNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetAllStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetAllStaffNotesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetAllStaffNotesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        StaffNoteList GetAllStaffNotes(System.Guid staffGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetAllStaffNotes", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetAllStaffNotesResponse")]
        System.IAsyncResult BeginGetAllStaffNotes(System.Guid staffGuid, System.AsyncCallback callback, object asyncState);
        
        StaffNoteList EndGetAllStaffNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="ResetLoginPassword", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ResetLoginPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ResetLoginPasswordSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        ResetStaffPassword ResetLoginPassword(System.Guid InitiatingUserGuid, System.Guid CaseStaffGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ResetLoginPassword", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "ResetLoginPasswordResponse")]
        System.IAsyncResult BeginResetLoginPassword(System.Guid InitiatingUserGuid, System.Guid CaseStaffGuid, System.AsyncCallback callback, object asyncState);
        
        ResetStaffPassword EndResetLoginPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetCurrentUserStaffDetails", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetCurrentUserStaffDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetCurrentUserStaffDetailsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetCurrentUserStaffDetailsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Staff GetCurrentUserStaffDetails();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetCurrentUserStaffDetails", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetCurrentUserStaffDetailsResponse")]
        System.IAsyncResult BeginGetCurrentUserStaffDetails(System.AsyncCallback callback, object asyncState);
        
        Staff EndGetCurrentUserStaffDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetUserDetailsForAccountNumber", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetUserDetailsForAccountNumberResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetUserDetailsForAccountNumberValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetUserDetailsForAccountNumberSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        UserBasicDetails GetUserDetailsForAccountNumber(string accountNumber, string userId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetUserDetailsForAccountNumber", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "GetUserDetailsForAccountNumberResponse")]
        System.IAsyncResult BeginGetUserDetailsForAccountNumber(string accountNumber, string userId, System.AsyncCallback callback, object asyncState);
        
        UserBasicDetails EndGetUserDetailsForAccountNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="SetStaffConfiguredFlag", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "SetStaffConfiguredFlagResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "SetStaffConfiguredFlagSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        FirmConfiguration SetStaffConfiguredFlag(System.Guid userGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="SetStaffConfiguredFlag", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "SetStaffConfiguredFlagResponse")]
        System.IAsyncResult BeginSetStaffConfiguredFlag(System.Guid userGuid, System.AsyncCallback callback, object asyncState);
        
        FirmConfiguration EndSetStaffConfiguredFlag(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="CreateAspDefaultAdmin", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateAspDefaultAdminResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateAspDefaultAdminSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        DefaultAdmin CreateAspDefaultAdmin(DefaultAdmin defaultAdmin);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="CreateAspDefaultAdmin", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateAspDefaultAdminResponse")]
        System.IAsyncResult BeginCreateAspDefaultAdmin(DefaultAdmin defaultAdmin, System.AsyncCallback callback, object asyncState);
        
        DefaultAdmin EndCreateAspDefaultAdmin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="CreateDefaultAdmin", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateDefaultAdminResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateDefaultAdminSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        User CreateDefaultAdmin(string userId, string systemEmail);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="CreateDefaultAdmin", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/" +
            "CreateDefaultAdminResponse")]
        System.IAsyncResult BeginCreateDefaultAdmin(string userId, string systemEmail, System.AsyncCallback callback, object asyncState);
        
        User EndCreateDefaultAdmin(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="GetOfficeListForStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetOfficeLi" +
            "stForStaffResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetOfficeListForSt" +
            "affSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SimpleStaffBaseList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base64BinaryList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasicBusinessUnitList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessUnitList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EmailList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstantMessengerList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LookUpEntityList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OfficeBusinessUnitList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PhoneList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamAssignmentCriteriaDetailList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffAssignedTeamList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamRoleList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffNoteList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmOfficeList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Address))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmAddressType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasePhone))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Phone))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmPhoneType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstantMessenger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmInstantMessengerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmInstantMessengerProvider))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Email))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmEmailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffSkill))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MultipleStaffBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffSkillList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Criteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LoadStrategies))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmEntityObject))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamStaff))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamAssignmentCriteriaDetail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffAssignedTeam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamRoles))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamRole))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffNote))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResetStaffPassword))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UserBasicDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DefaultAdmin))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasicBusinessUnit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OfficeBusinessUnit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QueryCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Staff))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SimpleStaffBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntityObject))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseAddress))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessUnit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmOffice))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Team))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LookUpEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(guidList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PermissionState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationDetail[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationDetail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SystemFaultContract))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationFaultContract))]
        FirmOfficeList GetOfficeListForStaff(object permissionState);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetOfficeListForStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetOfficeLi" +
            "stForStaffResponse")]
        System.IAsyncResult BeginGetOfficeListForStaff(object permissionState, System.AsyncCallback callback, object asyncState);
        
        FirmOfficeList EndGetOfficeListForStaff(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="GetBusinessUnitForStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetBusiness" +
            "UnitForStaffResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base64BinaryList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(guidList))]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetBusinessUnitFor" +
            "StaffValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetBusinessUnitFor" +
            "StaffSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SimpleStaffBaseList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamAssignmentCriteriaDetailList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffAssignedTeamList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamRoleList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffNoteList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmOfficeList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Address))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmAddressType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasePhone))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Phone))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmPhoneType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstantMessenger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmInstantMessengerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmInstantMessengerProvider))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Email))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmEmailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffSkill))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MultipleStaffBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffSkillList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Criteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LoadStrategies))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmEntityObject))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamStaff))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamAssignmentCriteriaDetail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffAssignedTeam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffTeamRoles))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TeamRole))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StaffNote))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResetStaffPassword))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UserBasicDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DefaultAdmin))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasicBusinessUnit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OfficeBusinessUnit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QueryCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Staff))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SimpleStaffBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntityObject))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseAddress))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessUnit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FirmOffice))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasicBusinessUnitList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessUnitList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EmailList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstantMessengerList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LookUpEntityList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OfficeBusinessUnitList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PhoneList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Team))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LookUpEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PermissionState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationDetail[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationDetail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SystemFaultContract))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ValidationFaultContract))]
        BasicBusinessUnitList GetBusinessUnitForStaff(System.Guid officeGuid, object permissionState);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetBusinessUnitForStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetBusiness" +
            "UnitForStaffResponse")]
        System.IAsyncResult BeginGetBusinessUnitForStaff(System.Guid officeGuid, object permissionState, System.AsyncCallback callback, object asyncState);
        
        BasicBusinessUnitList EndGetBusinessUnitForStaff(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="GetAllStaffForLookUp", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllStaffF" +
            "orLookUpResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllStaffForLook" +
            "UpSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        LookUpEntityList GetAllStaffForLookUp();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetAllStaffForLookUp", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/GetAllStaffF" +
            "orLookUpResponse")]
        System.IAsyncResult BeginGetAllStaffForLookUp(System.AsyncCallback callback, object asyncState);
        
        LookUpEntityList EndGetAllStaffForLookUp(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="CreateMulitpleStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateMulitpleSta" +
            "ffResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateMulitpleStaf" +
            "fSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
        StaffList CreateMulitpleStaff(StaffList staffListRequest);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="CreateMulitpleStaff", ReplyAction="http://services.melrilix.com/ProSystemfx/MDS/2007/03/06/StaffService/StaffService/CreateMulitpleSta" +
            "ffResponse")]
        System.IAsyncResult BeginCreateMulitpleStaff(StaffList staffListRequest, System.AsyncCallback callback, object asyncState);
        
        StaffList EndCreateMulitpleStaff(System.IAsyncResult result);
    }
}
