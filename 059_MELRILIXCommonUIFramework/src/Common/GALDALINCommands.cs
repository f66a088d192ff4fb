/*
 * Declares the application's shared WPF routed commands as public static fields, grouped into
 * regions for view, module, staff, team, client, security and work desk actions. Each field holds
 * its own RoutedCommand built with the parameterless constructor, so it has an empty name, no
 * owner type and no input gestures, and only the object reference identifies it. UI elements point
 * at a field, while CommandBindings set up elsewhere supply the Executed and CanExecute handlers.
 * Invoking a command raises routed events from the target up the element tree until a binding
 * handles them. The class keeps no instance state.
 */
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// The field initializers run once per application domain, in declaration order, before any
    /// field is first read; with no static constructor, nothing else runs.
    /// </summary>
    public class GALDALINCommands
    {
        /// <summary>
        /// An instance holds nothing; every command belongs to the type, so callers reach them
        /// through the static fields.
        /// </summary>
        public GALDALINCommands()
        {

        }

        #region View Commands
        /// <summary>
        /// When no binding on the route or class binding handles CanExecute, a RoutedCommand
        /// reports false, so a button wired to one of these stays disabled until a handler is
        /// registered.
        /// </summary>
        public static RoutedCommand HideRibbonBarCommand = new RoutedCommand();
        public static RoutedCommand ShowTextBlockCommand = new RoutedCommand();
        public static RoutedCommand HideTextBlockCommand = new RoutedCommand();
        public static RoutedCommand MinimizeRibbonBarCommand = new RoutedCommand();
        #endregion
        #region Client Module commands
        /// <summary>
        /// These fields are public and not readonly; bindings and x:Static references capture the
        /// object present when they are created, so assigning a new RoutedCommand to a field later
        /// leaves them tied to the old one and they stop matching.
        /// </summary>
        public static RoutedCommand NewStaffEntityCommand = new RoutedCommand();
        public static RoutedCommand CopyEntityCommand = new RoutedCommand();
        public static RoutedCommand DeleteEntityCommand = new RoutedCommand();
        public static RoutedCommand OpenEntityCommand = new RoutedCommand();
        public static RoutedCommand UpdateMultipleEntityCommand = new RoutedCommand();
        public static RoutedCommand DeleteLinkCommand = new RoutedCommand();
        public static RoutedCommand AboutViewCommand = new RoutedCommand();
        public static RoutedCommand HelpToipicsCommand = new RoutedCommand();
        public static RoutedCommand UpdateIndividuallyCommand = new RoutedCommand();
        public static RoutedCommand UpdateAllSelectedCommand = new RoutedCommand();
        public static RoutedCommand UpdateClientTypeOnlyCommand = new RoutedCommand();
        /// <summary>
        /// QuickPrintCommand and StaffQuickPrint below are separate objects, so a binding for one
        /// never handles the other.
        /// </summary>
        public static RoutedCommand QuickPrintCommand = new RoutedCommand();
        public static RoutedCommand StickyNotesCommand = new RoutedCommand();
        public static RoutedCommand PrintPreviewCommand = new RoutedCommand();
        #endregion

        #region Productivity Module Commands
        /// <summary>
        /// Because no command here carries gestures, any keyboard shortcut has to be added through
        /// InputGestures or an InputBinding.
        /// </summary>
        public static RoutedCommand DashboardCommand = new RoutedCommand();
        public static RoutedCommand NotesCommand = new RoutedCommand();
        public static RoutedCommand ProductivityGoalsCommand = new RoutedCommand();
        #endregion

        #region Security Module Commands
        public static RoutedCommand ProjectAccessGroupAssignmentCommand = new RoutedCommand();
        public static RoutedCommand ProjectSecurityCommand = new RoutedCommand();
        /// <summary>
        /// SetupGoalsCommand and SetUpGoalsCommand in the goals region differ only by letter case
        /// yet are different objects; matching is by reference, so each needs its own binding.
        /// </summary>
        public static RoutedCommand SetupGoalsCommand = new RoutedCommand();
        public static RoutedCommand StafffromADCommand = new RoutedCommand();
        /// <summary>
        /// StaffwithAccessCommand and OpenStaffWithAccessCommand, and likewise
        /// SAGStaffWithAccessCommand and OpenSAGStaffWithAccessCommand, are four distinct commands.
        /// </summary>
        public static RoutedCommand StaffwithAccessCommand = new RoutedCommand();
        public static RoutedCommand TeamAssignmentCommand = new RoutedCommand();
        public static RoutedCommand SAGStaffWithAccessCommand = new RoutedCommand();
        #endregion
        
        #region SearchView Commands
        /// <summary>
        /// Executing this with no Executed handler on the route does nothing and raises no error.
        /// </summary>
        public static RoutedCommand ClientInquiryCommand = new RoutedCommand();
        #endregion

        #region VisualExpress/Lacerte Commands
        public static RoutedCommand PrintMenuCommand = new RoutedCommand();
        public static RoutedCommand NewAppMenuCommand = new RoutedCommand();
        /// <summary>
        /// PrintCommand is not the built-in ApplicationCommands.Print, so a binding for the
        /// built-in command does not catch it.
        /// </summary>
        public static RoutedCommand PrintCommand = new RoutedCommand();
        public static RoutedCommand EmailCommand = new RoutedCommand();
        public static RoutedCommand OpenMenuCommand = new RoutedCommand();
        public static RoutedCommand NewMenuCommand = new RoutedCommand();
        #endregion

        #region Staff Commands
        /// <summary>
        /// One CommandBinding serves a single command, so staff commands that share a handler still
        /// need one binding each.
        /// </summary>
        public static RoutedCommand StaffCloseCommand = new RoutedCommand();
        public static RoutedCommand CreateStaffCommand = new RoutedCommand();
        public static RoutedCommand CreateStaffTemplateCommand = new RoutedCommand();
        public static RoutedCommand CreateRoleCommand = new RoutedCommand();
        public static RoutedCommand CreateSecurityGroupCommand = new RoutedCommand();
        public static RoutedCommand CreateClientAccessGroupCommand = new RoutedCommand();
        public static RoutedCommand CreateStaffAccessGroupCommand = new RoutedCommand();
        public static RoutedCommand CreateStaffTeamCommoand = new RoutedCommand();
        public static RoutedCommand CreateBusinessHourCommand = new RoutedCommand();
        //Tabs Open
        public static RoutedCommand OpenStaffGeneralCommand = new RoutedCommand();
        public static RoutedCommand EditStaffTemplateCommand = new RoutedCommand();
        public static RoutedCommand AddresPhoneCommand = new RoutedCommand();
        public static RoutedCommand WorkProductPluginCommand = new RoutedCommand();
        public static RoutedCommand SecurityGroupAssignmentCommand = new RoutedCommand();
        public static RoutedCommand ClientAccessAssignmentCommand = new RoutedCommand();
        public static RoutedCommand ClientAccessAssignmentTemplatesCommand = new RoutedCommand();
        public static RoutedCommand StaffAccessAssignmentCommand = new RoutedCommand();
        public static RoutedCommand LicenseProductAssignmentCommand = new RoutedCommand();
        public static RoutedCommand OrganizationalAssignmentCommand = new RoutedCommand();
        public static RoutedCommand ClientSecurityCommand = new RoutedCommand();
        public static RoutedCommand StaffSecurityCommand = new RoutedCommand();
        public static RoutedCommand AdministrativeCommand = new RoutedCommand();
        public static RoutedCommand EditStaffBusinessHourCommand = new RoutedCommand();
       //Refresh Datagrid
        public static RoutedCommand StaffUpdateMultipleIndividual = new RoutedCommand();
        /// <summary>
        /// The fields in this block lack the Command suffix but are RoutedCommand objects like the
        /// rest; StaffUpdateMultipleAllSelected is separate from UpdateAllSelectedCommand, and
        /// StaffUpdateMultipleIndividual is separate from UpdateIndividuallyCommand.
        /// </summary>
        public static RoutedCommand StaffUpdateMultipleAllSelected = new RoutedCommand();
        public static RoutedCommand ClearAllSelectedItems = new RoutedCommand();
        public static RoutedCommand StaffSelectColumns = new RoutedCommand();
        public static RoutedCommand StaffExportGrid = new RoutedCommand();
        public static RoutedCommand StaffFind = new RoutedCommand();
        /// <summary>
        /// StaffSelectAll, ClientSelectAll and the built-in ApplicationCommands.SelectAll are three
        /// separate commands.
        /// </summary>
        public static RoutedCommand StaffSelectAll = new RoutedCommand();
        public static RoutedCommand StaffQuickPrint = new RoutedCommand();
        #endregion Staff Commands

        #region Team Commands

        public static RoutedCommand NewTeamCommand = new RoutedCommand();
        public static RoutedCommand EditTeamCommand = new RoutedCommand();
        public static RoutedCommand OpenTeamGeneral = new RoutedCommand();
        public static RoutedCommand OpenTeamAssignment = new RoutedCommand();
        #endregion

        #region Client Commands
        //Create client tab commands
        public static RoutedCommand NewClientEntityCommand = new RoutedCommand();
        /// <summary>
        /// CreateClientCommand and NewClientEntityCommand just above are separate; binding one
        /// leaves the other unhandled.
        /// </summary>
        public static RoutedCommand CreateClientCommand = new RoutedCommand();
        public static RoutedCommand OpenClientAddressPhoneCommand = new RoutedCommand();
        public static RoutedCommand OpenClientGeneralCommand = new RoutedCommand();
        public static RoutedCommand OpenAdminstrativeCommand = new RoutedCommand();
        public static RoutedCommand OpenClientNotesCommand = new RoutedCommand();
        public static RoutedCommand OpenClientGroupAssignmtCommand = new RoutedCommand();
        public static RoutedCommand OpenClientAccessGroupAssignmtCommand = new RoutedCommand();

        /// <summary>
        /// ClientRefreshCommand and StaffRefershCommand in the security region are separate
        /// commands.
        /// </summary>
        public static RoutedCommand ClientRefreshCommand = new RoutedCommand();

        public static RoutedCommand CreateClientGroupCommand = new RoutedCommand();
        public static RoutedCommand OpenClientGrpGeneralCommand = new RoutedCommand();
        public static RoutedCommand OpenClientGrpAssginedClientsCommand = new RoutedCommand();


        public static RoutedCommand ClientSelectColumns = new RoutedCommand();
        public static RoutedCommand ClientExportGrid = new RoutedCommand();
        public static RoutedCommand ClientFind = new RoutedCommand();
        public static RoutedCommand ClientSelectAll = new RoutedCommand();
        #endregion Client Commands

        #region Security Commands
        /// <summary>
        /// OpenFunnctionalRightsCommand and OpenRolesFunctionalRightsCommand are distinct objects
        /// and need separate bindings.
        /// </summary>
        public static RoutedCommand OpenFunnctionalRightsCommand = new RoutedCommand();
        public static RoutedCommand OpenAssignedStaffCommand = new RoutedCommand();
        public static RoutedCommand OpenSecuredClientsCommand = new RoutedCommand();

        public static RoutedCommand OpenStaffWithAccessCommand = new RoutedCommand();
        public static RoutedCommand OpenSecuredStaffCommand = new RoutedCommand();
        public static RoutedCommand OpenSAGStaffWithAccessCommand = new RoutedCommand();
        public static RoutedCommand OpenRolesFunctionalRightsCommand = new RoutedCommand();


        public static RoutedCommand StaffRefershCommand = new RoutedCommand();
        public static RoutedCommand ResetPasswordCommand = new RoutedCommand();
        public static RoutedCommand AssignProductAccessCommand = new RoutedCommand();
        #endregion Security Commands

        #region Work Desk Commands
        /// <summary>
        /// The client template, project access group, goals and user profile regions sit inside
        /// this work desk region; regions only fold source text and group nothing at run time.
        /// </summary>
        public static RoutedCommand AddSharedViewCommand = new RoutedCommand();
        public static RoutedCommand CopyViewCommand = new RoutedCommand();
        public static RoutedCommand ChangeOwnerCommand = new RoutedCommand();
        public static RoutedCommand DefineViewCommand = new RoutedCommand();
        public static RoutedCommand ExportViewCommand = new RoutedCommand();
        public static RoutedCommand ImportViewCommand = new RoutedCommand();
        public static RoutedCommand RenameViewCommand = new RoutedCommand();
        /// <summary>
        /// DeleteCommand is distinct from DeleteEntityCommand, DeleteLinkCommand and
        /// ApplicationCommands.Delete; likewise, CutViewCommand and PasteViewCommand are not the
        /// built-in Cut and Paste.
        /// </summary>
        public static RoutedCommand DeleteCommand = new RoutedCommand();
        public static RoutedCommand NewFolderCommand = new RoutedCommand();
        public static RoutedCommand PasteViewCommand = new RoutedCommand();
        public static RoutedCommand SaveViewAsCommand = new RoutedCommand();
        public static RoutedCommand NewViewCommand = new RoutedCommand();
        public static RoutedCommand CutViewCommand = new RoutedCommand();
        public static RoutedCommand NewViewEntityCommand = new RoutedCommand();

        #region Client Template Commands
        public static RoutedCommand CreateClientTemplateCommand = new RoutedCommand();
        public static RoutedCommand OpenClientTemplateCommand = new RoutedCommand();
        public static RoutedCommand OpenClientContactCommand = new RoutedCommand();
        public static RoutedCommand OpenClientAssociateCommand = new RoutedCommand();
        #endregion

        #region ProjectAccessGroup Commands
        /// <summary>
        /// These are separate from ProjectAccessGroupAssignmentCommand in the security module
        /// region.
        /// </summary>
        public static RoutedCommand CreateProjectAccessGroupCommand = new RoutedCommand();
        public static RoutedCommand OpenPAGSecuredProjectsCommand = new RoutedCommand();
        public static RoutedCommand OpenPAGStaffWithAccessCommand = new RoutedCommand();
        #endregion

        #region Goals Commands
        public static RoutedCommand SetUpGoalsCommand = new RoutedCommand();
        public static RoutedCommand CopyGoalsCommand = new RoutedCommand();
        public static RoutedCommand RollGoalsCommand = new RoutedCommand();
        #endregion

        #region User Profile
        public static RoutedCommand UserOptionsCommand = new RoutedCommand();
        public static RoutedCommand ExitProSystemCommand = new RoutedCommand();
        /// <summary>
        /// Executing either exit command closes nothing by itself; any exit comes from the handler
        /// bound to it.
        /// </summary>
        public static RoutedCommand ExitShellCommand = new RoutedCommand();
        #endregion
        #endregion Work Desk Commands
    }
}
