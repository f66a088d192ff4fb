/*
 * Gathers staff-area string constants: upper-case field captions, the General and Administrative
 * page names, a column name with an order text, and key-like names. Several values differ from
 * their constant names.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class StaffItemConstants
    {
        /// <summary>
        /// Captions keep spaces and upper case, so a case-sensitive comparison with mixed-case text
        /// won't match.
        /// </summary>
        public const string HOME_OFFICE_GENERAL = "HOME OFFICE";
        public const string BUSINESS_UNIT_GENERAL = "BUSINESS UNIT";
        public const string DEPARTMENT_GENERAL = "DEPARTMENT";
        public const string POSITION_GENERAL = "POSITION";
        public const string ORGANIZATIONAL_TEAM_GENERAL = "ORGANIZATIONAL TEAM";
        public const string REPORTMANAGER_GENERAL = "REPORTING MANAGER";
        public const string HIRED_AS_ADMIN = "HIRED AS";
        public const string PAY_TYPE_ADMIN = "PAY TYPE";
        public const string HIRE_DATE_ADMIN = "HIRE DATE";
        public const string REVIEW_DATE_ADMIN = "REVIEW DATE";
        public const string HIRE_SALARY_ADMIN = "HIRE SALARY";
        public const string CURRENT_SALARY_ADMIN = "CURRENT SALARY";
        public const string PAGE_NAME_GENERAL = "General";
        public const string PAGE_NAME_ADMIN = "Administrative";
        public const string STAFF_COLUMN_NAME = "Staff ID";
        public const string STAFF_COLUMN_ORDER = "ASC";

        public const string STAFF_UPDATE_MULTIPLE_FIELD_LIST = "STAFFUPDATEMULTIPLEFIELDLIST";
        public const string STAFFPROFILEHELPID = "STAFFPROFILEHELPID";

        /// <summary>
        /// The value STAFFOFFICEUNITGUID differs from ItemConstants.HOMEOFFICEGUID's text, so use
        /// the class whose text the key's reader expects.
        /// </summary>
        public const string HOMEOFFICEGUID = "STAFFOFFICEUNITGUID";
        /// <summary>
        /// BUSINESSUNIGUID holds STAFFBUSINESSUNITGUID, again not its own name.
        /// </summary>
        public const string BUSINESSUNIGUID = "STAFFBUSINESSUNITGUID";
        public const string STAFFGUID = "STAFFGUID";
        /// <summary>
        /// PFXRIBBON holds STAFFMAINRIBBON.
        /// </summary>
        public const string PFXRIBBON = "STAFFMAINRIBBON";
        public const string STAFFOBJECT = "STAFFOBJECT";
        public const string REPORTNAME = "REPORTNAME";
        public const string HASUSERWORKPRODUCTLICENSE = "HasUserWorkproductLicense";
        /// <summary>
        /// Both view texts contain spaces, unlike the key-like values around them.
        /// </summary>
        public const string STAFF_VIEW = "My Staff";
        public const string STAFF_VIEW_ALL = "All Staff";
        /// <summary>
        /// STAFFISDEFAULTADMIN holds ISDEFAULTADMIN, without the STAFF prefix.
        /// </summary>
        public const string STAFFISDEFAULTADMIN = "ISDEFAULTADMIN";
        public const string STAFFRESETPROFILEOBJECT = "STAFFRESETPROFILEOBJECT";
        public const string STAFF_ISINCLUDED_FIELD="IsIncluded";
        public const string STAFFHISTORICALVIEW = "STAFFHISTORICALVIEW";
        public const string HISTORICALVIEWMODE = "HistoricalViewMode";
        public const string WORKITEMVALUE_ASSIGNMENTMODE = "AssignmentMode";
        public const string STAFFDIALOGOWNER = "STAFFDIALOGOWNER";
    }
}
