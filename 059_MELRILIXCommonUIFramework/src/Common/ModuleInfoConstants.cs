/*
 * Names the modules as upper-case string constants, with SHELL held by the constant named as the
 * default.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class ModuleInfoConstants
    {
        public const string CONST_DEFAULT_MODULE = "SHELL";
        public const string CONST_STAFF_MODULE = "STAFF";
        public const string CONST_CLIENT_MODULE = "CLIENT";
        public const string CONST_TAXRETURN_MODULE = "TAXRETURN";
        public const string CONST_TAXRETURNTEMPLATE_MODULE = "TAXRETURNTEMPLATE";
    }
}
