/*
 * Lists help subsystem identifiers as string constants, each value equal to its own name.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class ProductHelpSubSystems
    {
        public const string FAM = "FAM";
        public const string SSO = "SSO";
        /// <summary>
        /// TAX holds the same text as OpenStaffDropDownCommands.TAX, so a string comparison can't
        /// tell them apart.
        /// </summary>
        public const string TAX = "TAX";
        public const string WFM = "WFM";
        /// <summary>
        /// TAXPLUGINTOFAM and PRACTICEPLUGINTOFAM are whole values of their own, not built from
        /// TAX, PRACTICE and FAM at run time.
        /// </summary>
        public const string TAXPLUGINTOFAM = "TAXPLUGINTOFAM";
        public const string PRACTICEPLUGINTOFAM = "PRACTICEPLUGINTOFAM";
        public const string DATAANALYSIS = "DATAANALYSIS";
        public const string DASHBOARD = "DASHBOARD";
        public const string CORRESPONDANCEMANAGER = "CORRESPONDANCEMANAGER";
        public const string INSTALL = "INSTALL";
        public const string UPDATEPUBLISHING = "UPDATEPUBLISHING";
        public const string UPDATEMANAGER = "UPDATEMANAGER";
        public const string PRACTICE = "PRACTICE";
        public const string BATCHMANAGER = "BATCHMANAGER";
        public const string REPORTMANAGER = "REPORTMANAGER";
        public const string PORTALSTANDALONE = "PORTALSTANDALONE";
        public const string PORTALINTEGRATED = "PORTALINTEGRATED";
        public const string DOCUMENT = "DOCUMENT";
        /// <summary>
        /// The INPUTCHANGES entries differ only in their two-digit suffix, and each is a separate
        /// value.
        /// </summary>
        public const string INPUTCHANGES09 = "INPUTCHANGES09";
        public const string INSTALLUPDATEMANAGER = "INSTALLUPDATEMANAGER";
        public const string INPUTCHANGES10 = "INPUTCHANGES10";
        public const string KNOWLEDGECONNECT = "KNOWLEDGECONNECT";
        public const string INPUTCHANGES11 = "INPUTCHANGES11";
        public const string DATASCAN = "DATASCAN";
        public const string INPUTCHANGES12 = "INPUTCHANGES12";
    }
}
