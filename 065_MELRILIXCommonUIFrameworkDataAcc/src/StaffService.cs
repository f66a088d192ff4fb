namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class StaffServiceClient : System.ServiceModel.ClientBase<StaffService>, StaffService
    {
        public StaffServiceClient()
        {
        }

        public StaffServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public StaffServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public StaffServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public StaffServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public Staff CreateStaff(Staff request)
        {
            return base.Channel.CreateStaff(request);
        }

        public System.IAsyncResult BeginCreateStaff(Staff request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateStaff(request, callback, asyncState);
        }

        public Staff EndCreateStaff(System.IAsyncResult result)
        {
            return base.Channel.EndCreateStaff(result);
        }

        public StaffList UpdateStaff(StaffList staffList)
        {
            return base.Channel.UpdateStaff(staffList);
        }

        public System.IAsyncResult BeginUpdateStaff(StaffList staffList, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateStaff(staffList, callback, asyncState);
        }

        public StaffList EndUpdateStaff(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateStaff(result);
        }

        public MultipleStaffBase EditMultipleStaffSimultaneously(MultipleStaffBase multipleStaffRequest)
        {
            return base.Channel.EditMultipleStaffSimultaneously(multipleStaffRequest);
        }

        public System.IAsyncResult BeginEditMultipleStaffSimultaneously(MultipleStaffBase multipleStaffRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditMultipleStaffSimultaneously(multipleStaffRequest, callback, asyncState);
        }

        public MultipleStaffBase EndEditMultipleStaffSimultaneously(System.IAsyncResult result)
        {
            return base.Channel.EndEditMultipleStaffSimultaneously(result);
        }

        public void DeleteStaff(Staff staffRequest)
        {
            base.Channel.DeleteStaff(staffRequest);
        }

        public System.IAsyncResult BeginDeleteStaff(Staff staffRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteStaff(staffRequest, callback, asyncState);
        }

        public void EndDeleteStaff(System.IAsyncResult result)
        {
            base.Channel.EndDeleteStaff(result);
        }

        public Staff GetStaff(EntityObject staffRequest)
        {
            return base.Channel.GetStaff(staffRequest);
        }

        public System.IAsyncResult BeginGetStaff(EntityObject staffRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetStaff(staffRequest, callback, asyncState);
        }

        public Staff EndGetStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetStaff(result);
        }

        public SimpleStaffBaseList GetMinimumStaffDetails()
        {
            return base.Channel.GetMinimumStaffDetails();
        }

        public System.IAsyncResult BeginGetMinimumStaffDetails(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetMinimumStaffDetails(callback, asyncState);
        }

        public SimpleStaffBaseList EndGetMinimumStaffDetails(System.IAsyncResult result)
        {
            return base.Channel.EndGetMinimumStaffDetails(result);
        }

        public SimpleStaffBaseList GetMinimumStaffDetailsForClient()
        {
            return base.Channel.GetMinimumStaffDetailsForClient();
        }

        public System.IAsyncResult BeginGetMinimumStaffDetailsForClient(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetMinimumStaffDetailsForClient(callback, asyncState);
        }

        public SimpleStaffBaseList EndGetMinimumStaffDetailsForClient(System.IAsyncResult result)
        {
            return base.Channel.EndGetMinimumStaffDetailsForClient(result);
        }

        public StaffList GetAllStaff(QueryCriteria criteria)
        {
            return base.Channel.GetAllStaff(criteria);
        }

        public System.IAsyncResult BeginGetAllStaff(QueryCriteria criteria, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllStaff(criteria, callback, asyncState);
        }

        public StaffList EndGetAllStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllStaff(result);
        }

        public StaffList GetAllActiveStaff()
        {
            return base.Channel.GetAllActiveStaff();
        }

        public System.IAsyncResult BeginGetAllActiveStaff(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllActiveStaff(callback, asyncState);
        }

        public StaffList EndGetAllActiveStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllActiveStaff(result);
        }

        public bool IsStaffDuplicate(string staffID)
        {
            return base.Channel.IsStaffDuplicate(staffID);
        }

        public System.IAsyncResult BeginIsStaffDuplicate(string staffID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginIsStaffDuplicate(staffID, callback, asyncState);
        }

        public bool EndIsStaffDuplicate(System.IAsyncResult result)
        {
            return base.Channel.EndIsStaffDuplicate(result);
        }

        public SimpleStaffBaseList GetAllReportingManagers(FirmEntityObject firmEntityObject, System.Guid homeOfficeGuid)
        {
            return base.Channel.GetAllReportingManagers(firmEntityObject, homeOfficeGuid);
        }

        public System.IAsyncResult BeginGetAllReportingManagers(FirmEntityObject firmEntityObject, System.Guid homeOfficeGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllReportingManagers(firmEntityObject, homeOfficeGuid, callback, asyncState);
        }

        public SimpleStaffBaseList EndGetAllReportingManagers(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllReportingManagers(result);
        }

        public TeamStaff ManageTeamStaff(TeamStaff teamStaffRequest)
        {
            return base.Channel.ManageTeamStaff(teamStaffRequest);
        }

        public System.IAsyncResult BeginManageTeamStaff(TeamStaff teamStaffRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginManageTeamStaff(teamStaffRequest, callback, asyncState);
        }

        public TeamStaff EndManageTeamStaff(System.IAsyncResult result)
        {
            return base.Channel.EndManageTeamStaff(result);
        }

        public StaffTeamAssignmentCriteriaDetailList GetStaffTeamAssignmentCriteriaDetails(System.Guid staffGuid)
        {
            return base.Channel.GetStaffTeamAssignmentCriteriaDetails(staffGuid);
        }

        public System.IAsyncResult BeginGetStaffTeamAssignmentCriteriaDetails(System.Guid staffGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetStaffTeamAssignmentCriteriaDetails(staffGuid, callback, asyncState);
        }

        public StaffTeamAssignmentCriteriaDetailList EndGetStaffTeamAssignmentCriteriaDetails(System.IAsyncResult result)
        {
            return base.Channel.EndGetStaffTeamAssignmentCriteriaDetails(result);
        }

        public StaffAssignedTeamList GetStaffAssignedTeams(System.Guid staffGuid)
        {
            return base.Channel.GetStaffAssignedTeams(staffGuid);
        }

        public System.IAsyncResult BeginGetStaffAssignedTeams(System.Guid staffGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetStaffAssignedTeams(staffGuid, callback, asyncState);
        }

        public StaffAssignedTeamList EndGetStaffAssignedTeams(System.IAsyncResult result)
        {
            return base.Channel.EndGetStaffAssignedTeams(result);
        }

        public StaffTeamRoles ManageStaffTeamRoles(StaffTeamRoles staffTeamRolesRequest)
        {
            return base.Channel.ManageStaffTeamRoles(staffTeamRolesRequest);
        }

        public System.IAsyncResult BeginManageStaffTeamRoles(StaffTeamRoles staffTeamRolesRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginManageStaffTeamRoles(staffTeamRolesRequest, callback, asyncState);
        }

        public StaffTeamRoles EndManageStaffTeamRoles(System.IAsyncResult result)
        {
            return base.Channel.EndManageStaffTeamRoles(result);
        }

        public TeamList GetOrganizationalTeamsForStaff(System.Guid staffGuid)
        {
            return base.Channel.GetOrganizationalTeamsForStaff(staffGuid);
        }

        public System.IAsyncResult BeginGetOrganizationalTeamsForStaff(System.Guid staffGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetOrganizationalTeamsForStaff(staffGuid, callback, asyncState);
        }

        public TeamList EndGetOrganizationalTeamsForStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetOrganizationalTeamsForStaff(result);
        }

        public StaffNoteList CreateStaffNotes(StaffNoteList staffNotesRequest)
        {
            return base.Channel.CreateStaffNotes(staffNotesRequest);
        }

        public System.IAsyncResult BeginCreateStaffNotes(StaffNoteList staffNotesRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateStaffNotes(staffNotesRequest, callback, asyncState);
        }

        public StaffNoteList EndCreateStaffNotes(System.IAsyncResult result)
        {
            return base.Channel.EndCreateStaffNotes(result);
        }

        public StaffNoteList UpdateStaffNotes(StaffNoteList staffNotesRequest)
        {
            return base.Channel.UpdateStaffNotes(staffNotesRequest);
        }

        public System.IAsyncResult BeginUpdateStaffNotes(StaffNoteList staffNotesRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateStaffNotes(staffNotesRequest, callback, asyncState);
        }

        public StaffNoteList EndUpdateStaffNotes(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateStaffNotes(result);
        }

        public void DeleteStaffNotes(StaffNoteList staffNotesRequest)
        {
            base.Channel.DeleteStaffNotes(staffNotesRequest);
        }

        public System.IAsyncResult BeginDeleteStaffNotes(StaffNoteList staffNotesRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteStaffNotes(staffNotesRequest, callback, asyncState);
        }

        public void EndDeleteStaffNotes(System.IAsyncResult result)
        {
            base.Channel.EndDeleteStaffNotes(result);
        }

        public StaffNoteList GetAllStaffNotes(System.Guid staffGuid)
        {
            return base.Channel.GetAllStaffNotes(staffGuid);
        }

        public System.IAsyncResult BeginGetAllStaffNotes(System.Guid staffGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllStaffNotes(staffGuid, callback, asyncState);
        }

        public StaffNoteList EndGetAllStaffNotes(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllStaffNotes(result);
        }

        public ResetStaffPassword ResetLoginPassword(System.Guid InitiatingUserGuid, System.Guid CaseStaffGuid)
        {
            return base.Channel.ResetLoginPassword(InitiatingUserGuid, CaseStaffGuid);
        }

        public System.IAsyncResult BeginResetLoginPassword(System.Guid InitiatingUserGuid, System.Guid CaseStaffGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginResetLoginPassword(InitiatingUserGuid, CaseStaffGuid, callback, asyncState);
        }

        public ResetStaffPassword EndResetLoginPassword(System.IAsyncResult result)
        {
            return base.Channel.EndResetLoginPassword(result);
        }

        public Staff GetCurrentUserStaffDetails()
        {
            return base.Channel.GetCurrentUserStaffDetails();
        }

        public System.IAsyncResult BeginGetCurrentUserStaffDetails(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCurrentUserStaffDetails(callback, asyncState);
        }

        public Staff EndGetCurrentUserStaffDetails(System.IAsyncResult result)
        {
            return base.Channel.EndGetCurrentUserStaffDetails(result);
        }

        public UserBasicDetails GetUserDetailsForAccountNumber(string accountNumber, string userId)
        {
            return base.Channel.GetUserDetailsForAccountNumber(accountNumber, userId);
        }

        public System.IAsyncResult BeginGetUserDetailsForAccountNumber(string accountNumber, string userId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUserDetailsForAccountNumber(accountNumber, userId, callback, asyncState);
        }

        public UserBasicDetails EndGetUserDetailsForAccountNumber(System.IAsyncResult result)
        {
            return base.Channel.EndGetUserDetailsForAccountNumber(result);
        }

        public FirmConfiguration SetStaffConfiguredFlag(System.Guid userGuid)
        {
            return base.Channel.SetStaffConfiguredFlag(userGuid);
        }

        public System.IAsyncResult BeginSetStaffConfiguredFlag(System.Guid userGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetStaffConfiguredFlag(userGuid, callback, asyncState);
        }

        public FirmConfiguration EndSetStaffConfiguredFlag(System.IAsyncResult result)
        {
            return base.Channel.EndSetStaffConfiguredFlag(result);
        }

        public DefaultAdmin CreateAspDefaultAdmin(DefaultAdmin defaultAdmin)
        {
            return base.Channel.CreateAspDefaultAdmin(defaultAdmin);
        }

        public System.IAsyncResult BeginCreateAspDefaultAdmin(DefaultAdmin defaultAdmin, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateAspDefaultAdmin(defaultAdmin, callback, asyncState);
        }

        public DefaultAdmin EndCreateAspDefaultAdmin(System.IAsyncResult result)
        {
            return base.Channel.EndCreateAspDefaultAdmin(result);
        }

        public User CreateDefaultAdmin(string userId, string systemEmail)
        {
            return base.Channel.CreateDefaultAdmin(userId, systemEmail);
        }

        public System.IAsyncResult BeginCreateDefaultAdmin(string userId, string systemEmail, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateDefaultAdmin(userId, systemEmail, callback, asyncState);
        }

        public User EndCreateDefaultAdmin(System.IAsyncResult result)
        {
            return base.Channel.EndCreateDefaultAdmin(result);
        }

        public FirmOfficeList GetOfficeListForStaff(object permissionState)
        {
            return base.Channel.GetOfficeListForStaff(permissionState);
        }

        public System.IAsyncResult BeginGetOfficeListForStaff(object permissionState, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetOfficeListForStaff(permissionState, callback, asyncState);
        }

        public FirmOfficeList EndGetOfficeListForStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetOfficeListForStaff(result);
        }

        public BasicBusinessUnitList GetBusinessUnitForStaff(System.Guid officeGuid, object permissionState)
        {
            return base.Channel.GetBusinessUnitForStaff(officeGuid, permissionState);
        }

        public System.IAsyncResult BeginGetBusinessUnitForStaff(System.Guid officeGuid, object permissionState, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBusinessUnitForStaff(officeGuid, permissionState, callback, asyncState);
        }

        public BasicBusinessUnitList EndGetBusinessUnitForStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetBusinessUnitForStaff(result);
        }

        public LookUpEntityList GetAllStaffForLookUp()
        {
            return base.Channel.GetAllStaffForLookUp();
        }

        public System.IAsyncResult BeginGetAllStaffForLookUp(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllStaffForLookUp(callback, asyncState);
        }

        public LookUpEntityList EndGetAllStaffForLookUp(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllStaffForLookUp(result);
        }

        public StaffList CreateMulitpleStaff(StaffList staffListRequest)
        {
            return base.Channel.CreateMulitpleStaff(staffListRequest);
        }

        public System.IAsyncResult BeginCreateMulitpleStaff(StaffList staffListRequest, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateMulitpleStaff(staffListRequest, callback, asyncState);
        }

        public StaffList EndCreateMulitpleStaff(System.IAsyncResult result)
        {
            return base.Channel.EndCreateMulitpleStaff(result);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoadStrategies", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/LoadStrategies")]
	public enum LoadStrategies
	{
        [System.Runtime.Serialization.EnumMemberAttribute()]
		Lazy,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
		Eager,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PermissionState", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2008/10/28/PermissionState")]
	public enum PermissionState : int
	{
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Add = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Edit = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        View = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddOnTheFly = 4,
    }
}
