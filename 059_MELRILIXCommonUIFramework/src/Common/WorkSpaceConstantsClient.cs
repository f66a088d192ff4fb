namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// Work Space Costants for Client App to be used for workspace names
    /// </summary>
    public class WorkSpaceConstantsClient
    {
        /// <summary>
        /// This is used to service the client profile details workspace for Client.
        /// </summary>
        public const string CLIENT_PROFILE_WORKSPACE = "ClientProfileWorkSpace";

        /// <summary>
        /// This is used to supply the client profile details workspace.
        /// </summary>
        public const string CLIENT_ASSOCIATE_PROFILE_WORKSPACE = "ContentAreaForContactProfile";

        /// <summary>
        /// This is used to read client profile tool bar workspace
        /// </summary>
        public const string CLIENT_PROFILE_TOOLBAR_WORKSPACE = "ClientProfileToolBarWorkSpace";


        /// <summary>
        /// This is used to supply the client return grp list.
        /// </summary>
        public const string CLIENT_RETURNGROUP_WORKSPACE = "ClientReturnGroupWorkSpace";


        /// <summary>
        /// This is used to supply the client main grid view.
        /// </summary>
        public const string CLIENT_MAIN_GRIDVIEW_WORKSPACE = "ClientMainGridViewWorkSpace";
    }

    /// <summary>
    /// Access group for counts constants
    /// </summary>
    public class StaffLeftNavConstants
    {
        /// <summary>
        /// Staff Shared View Permissions
        /// </summary>
        public const string SHAREDVIEWLIBRARYPERMISSIONS = "SHAREDVIEWLIBRARYPERMISSIONS";

        /// <summary>
        /// Staff templates Permissions
        /// </summary>
        public const string STAFFTEMPLATESPERMISSIONS = "STAFFTEMPLATESPERMISSIONS";

        /// <summary>
        /// Client Access Group
        /// </summary>
        public const string CLIENTACCESSGROUPS = "CLIENTACCESSGROUPS";

        /// <summary>
        /// Security Access Group
        /// </summary>
        public const string SECURITYACCESSGROUPS = "SECURITYACCESSGROUPS";

        /// <summary>
        /// Staff Access Group
        /// </summary>
        public const string STAFFACCESSGROUPS = "STAFFACCESSGROUPS";

        /// <summary>
        /// Project Access Group
        /// </summary>
        public const string PROJECTACCESSGROUPS = "PROJECTACCESSGROUPS";
    }
}
