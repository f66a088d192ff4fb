/*
 * Gathers string constants: several upper-case key-like names, resource assembly and file names,
 * and two display or link strings.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class ItemConstants
    {
        public const string STAFFGUIDS_MASSEDIT = "STAFFGUIDSSELECTEDFORMASSEDIT";
        public const string STAFFOBJECTFORSAVEANDNEW = "STAFFOBJECTFORSAVEANDNEW";
        /// <summary>
        /// Same text as EventTopicNameContantsStaff.DIRTYFLAGFORSTAFFCHANGE, so a string comparison
        /// cannot tell the two apart.
        /// </summary>
        public const string DIRTYFLAGFORSTAFFCHANGE = "DIRTYFLAGFORSTAFFCHANGE";
        public const string RESOURCEFILEPATH = "MELRILIX.CommonUI.Staff.Resources.StaffResources";
        /// <summary>
        /// StaffItemConstants.HOMEOFFICEGUID holds different text, STAFFOFFICEUNITGUID, so these
        /// two same-named constants are not interchangeable.
        /// </summary>
        public const string HOMEOFFICEGUID = "HOMEOFFICEGUID";
        public const string BUSINESSUINTGUID = "BUSINESSUINTGUID";
        public const string STAFFRESOURCEASSEMBLYNAME = "MELRILIX.CommonUI.Staff.Layout";
        public const string STAFFRESROUCEFILENAME = "MELRILIX.CommonUI.Staff.Layout.Resources.StaffMainResources";
        public const string STAFFVIEWPERMISSIONS = "STAFFVIEWPERMISSIONS";
        public const string INITIAL_SETUP_WIZARD_SHOWN = "InitialSetupWizardShown";
        public const string UPDATE_STAFFINVIDUALLY_CONTROLLER ="UpdateStaffIndividuallyController";
        public const string UPDATE_STAFFINVIDUALLY_PROFILEDIALOG = "UpdateStaffIndividuallyProfileDialog";
        public const string FAMRESOURCEASSEMBLYNAME = "Melrilix.Galdalin.FAMCommonResources";
        public const string FAMRESROUCEFILENAME = "Melrilix.Galdalin.FAMCommonResources.FAMCommonResources";
        public const string COLUMNSELECTIONHEADER = "Column S_election";
        public const string CONTEXTSENSITIVECOMMONDATALINK = "CT_Client_Common_Data";
    }
}
