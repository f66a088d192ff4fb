/*
 * Defines staff drop-down command strings as constants. Most values equal their names, but a few
 * do not.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class OpenStaffDropDownCommands
    {
        public const string GENERAL = "GENERAL";
        public const string ADDRESSPHONE = "ADDRESSPHONE";
        public const string LICENSEACCESS = "LICENSEACCESS";
        public const string WORKPRODUCT = "WORKPRODUCT"; 
        /// <summary>
        /// SECURITYGROUP, CLIENTACCESSGROUP, CLIENTSECURITY, ORGANIZATIONALUNIT and STAFFACCESS
        /// have the same text as in StaffTreeViewItems.
        /// </summary>
        public const string SECURITYGROUP = "SECURITYGROUP";
        public const string CLIENTACCESSGROUP = "CLIENTACCESSGROUP"; 
        public const string PROJECTACCESSGROUP = "PROJECTACCESSGROUP"; 
        public const string ROLESSETUP = "ROLESSETUP";
        public const string CLIENTSECURITY = "CLIENTSECURITY";
        public const string ORGANIZATIONALUNIT = "ORGANIZATIONALUNIT";
        public const string TEMPLATEDETAILS = "TEMPLATEDETAILS";
        public const string OPENSTAFFENTITY = "OPENSTAFFENTITY"; 
        public const string NEWSTAFFENTITY = "NEWSTAFFENTITY";
        public const string SECUREDCLIENTS = "SECUREDCLIENTS";
        /// <summary>
        /// SECUREDORGUNITS carries the text SECUREDSTAFF, so it matches that literal rather than
        /// its own name.
        /// </summary>
        public const string SECUREDORGUNITS = "SECUREDSTAFF";
        public const string TAX = "TAX";
        public const string STAFFACCESS = "STAFFACCESS";
        public const string TEMPLATECLIENTACCESS = "TEMPLATECLIENTACCESS";
        public const string STAFFSECURITY = "STAFFSECURITY";
        public const string STAFFADMINISTRATIVE = "STAFFADMINISTRATIVE";
        public const string STAFFNOTES = "STAFFNOTES";
        /// <summary>
        /// The value is STAFFTEAMS, not the constant's name.
        /// </summary>
        public const string STAFFTEAMASSIGNMENT = "STAFFTEAMS";
        public const string TEMPLATEADMINISTRATIVE = "TEMPLATEADMINISTRATIVE";
        
        public const string STAFFUPDATEMULTIPLE = "STAFFUPDATEMULTIPLE";
        public const string STAFFUPDATEMULTIPLEINDIVIDUAL = "STAFFUPDATEMULTIPLEINDIVIDUAL";
        public const string STAFFUPDATEMULTIPLEALLSELECTED = "STAFFUPDATEMULTIPLEALLSELECTED";
        public const string CLEARALLITEMS = "CLEARALLITEMS";
        public const string STAFFCUSTOM = "STAFFCUSTOM";
        /// <summary>
        /// The value CLEARINPLACEFORCUSTOMTAB differs from the name and is distinct from both
        /// CLEARALLITEMS and STAFFCUSTOM.
        /// </summary>
        public const string CLEARSTAFFCUSTOM = "CLEARINPLACEFORCUSTOMTAB";
    }
}
