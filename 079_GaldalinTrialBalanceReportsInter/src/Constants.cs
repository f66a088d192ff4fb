using System;

namespace Galdalin.TrialBalance.Reports.Interfaces
{
    /// <summary>
    /// Constant class
    /// </summary>
    public  class Constants
    {
        /// <summary>
        /// Tree node title of Net Income
        /// </summary>
        public const string TBNETINCOME = "NETINCOME";

        /// <summary>
        /// Tree node title of TB Account Group
        /// </summary>
        public const string TBSUMACCOUNTGROUPS = "TB.SUMACCOUNTGROUPS";

        /// <summary>
        /// Tree node title of Params Funds  :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string PARAMFUNDS = "PARAMS.FUNDS";

        /// <summary>
        /// Tree node title of TB Account Group  :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string PARAMGROUPS = "PARAMS.GROUPS";

        /// <summary>
        /// Tree node title of GROUP SubGroup
        /// </summary>
        public const string GROUPSUBGROUPS = "[GROUP].SUBGROUPS";

        /// <summary>
        /// Tree node title of Group subgroup none
        /// </summary>
        public const string GROUPSUBGROUPNONE = "[GROUP].SUBGROUPNONE";

        /// <summary>
        /// Tree node title of GROUP Accounts
        /// </summary>
        public const string GROUPACCOUNTS = "[GROUP].ACCOUNTS";

        /// <summary>
        /// Tree node title of SubGroup Accounts
        /// </summary>
        public const string SUBGROUPACCOUNTS = "[SUBGROUP].ACCOUNTS";

        /// <summary>
        /// Tree node title of Group Funds   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string GROUPFUNDS = "[GROUP].FUNDS";

        /// <summary>
        /// Tree node title of  SubGroup Funds   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string SUBGROUPFUNDS = "[SUBGROUP].FUNDS";

        /// <summary>
        /// Tree node title of Fund Accounts   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string FUNDACCOUNTS = "[FUND].ACCOUNTS";

        /// <summary>
        ///Tree node title of Params user columns   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string PARAMUSERCOLUMNS = "PARAMS.USERCOLUMNS";

        /// <summary>
        ///Tree node title of JE Types
        /// </summary>
        public const string PARAMJETYPES = "PARAMS.JETYPES";

        /// <summary>
        ///Tree node title of JE Type
        /// </summary>
        public const string JETYPEJE = "[JETYPE].JE";

        /// <summary>
        ///Tree node title of JE Detail
        /// </summary>
        public const string JETYPEJEDETAILS = "[JE].JEDETAILS";

        /// <summary>
        ///Tree node title of Types
        /// </summary>
        public const string TYPES = "TYPES";

        /// <summary>
        ///Tree node title of Type Classes
        /// </summary>
        public const string TYPECLASSES = "[TYPE].CLASSES";

        /// <summary>
        ///Tree node title of Class Groups
        /// </summary>
        public const string CLASSGROUPS = "[CLASS].GROUPS";

        /// <summary>
        ///Tree node title of Accounts
        /// </summary>
        public const string ACCOUNTS = "ACCOUNTS";

        /// <summary>
        ///Tree node title of Account JE
        /// </summary>
        public const string ACCOUNTJE = "[ACCOUNT].JE";

        /// <summary>
        ///Tree node title of Group
        /// </summary>
        public const string GROUPS = "GROUPS";

        /// <summary>
        ///Tree node title of JE JeFunds   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string JETYPEFUNDS = "[JETYPES].FUNDS";

        /// <summary>
        ///Tree node title of PARAMJETYPESBYJE
        /// </summary>
        public const string PARAMJETYPESBYJE = "PARAMS.JETYPESBYJE";

        /// <summary>
        ///Tree node title of JETypeJEonly
        /// </summary>
        public const string JETYPEJEONLY = "[JETYPE].JEONLY";

        /// <summary>
        ///Tree node title of JEDetailsonly
        /// </summary>
        public const string JETYPEDETAILSONLY = "[JE].JEDETAILSONLY";

        /// <summary>
        ///Tree node title of Funds JE. :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string FUNDSJE = "[FUND].JE";

        /// <summary>
        ///Tree node title of JE Details
        /// </summary>
        public const string JETYPEDETAILS = "[JE].JETYPEDETAILS";

        /// <summary>
        ///Tree node title of JE Funds   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string JEFUNDTYPES = "[JEFUND].TYPES";

        /// <summary>
        ///Tree node title of Params JE Funds   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string PARAMJEFUNDS = "PARAMS.JEFUNDS";

        /// <summary>
        ///Tree node title of Types JE   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string TYPESJE = "[TYPE].JE";

        /// <summary>
        ///Tree node title of JE Fund Details   :RST- W130007 : TB Workpapers by Fund Enhancements
        /// </summary>
        public const string JEFUNDDETAILS = "[JEFUND].JEFUNDDETAILS";

        /// <summary>
        ///Key for Account Balances
        /// </summary>
        public const string KEY_ACCOUNTBALANCES = "ACCOUNTBALANCES";

        /// <summary>
        ///Key for Group Balances
        /// </summary>
        public const string KEY_GROUPBALANCES = "GROUPBALANCES";

        /// <summary>
        ///Key for Subgroup balances
        /// </summary>
        public const string KEY_SUBGROUPBALANCES = "SUBGROUPBALANCES";
  
        /// <summary>
        ///Key for subgroup accounts
        /// </summary>
        public const string KEY_SUBGROUPACCOUNTS = "SUBGROUP.ACCOUNTS";

        /// <summary>
        ///Key for Group Accounts
        /// </summary>
        public const string KEY_GROUPACCOUNTS = "GROUP.ACCOUNTS";

        /// <summary>
        ///Key for Groups
        /// </summary>
        public const string KEY_GROUPS = "GROUPS";

        /// <summary>
        ///Key for Group Subgroup
        /// </summary>
        public const string KEY_GROUPSUBGROUPS = "GROUP.SUBGROUP";

        /// <summary>
        ///Key for JEType JE
        /// </summary>
        public const string KEY_JETYPEJE = "JETYPE.JE";

        /// <summary>
        ///Key for JEType Details
        /// </summary>
        public const string KEY_JETYPEJEDETAIL = "JETYPE.JEDETAIL";

        /// <summary>
        ///Key for JE Types
        /// </summary>
        public const string KEY_JETYPES = "JETYPES";

        /// <summary>
        ///Default Report name for JE Report
        /// </summary>
        public const string RPT_JE = "JOURNAL ENTRY REPORT";

 

        /// <summary>
        ///Default Report name for TB Classified By Group
        /// </summary>
        public const string RPT_C_G = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP";

        /// <summary>
        ///Default Report name for TB Classified By SubGroup
        /// </summary>
        public const string RPT_C_SG = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP";

        /// <summary>
        ///Default Report name for TB Classified Detail
        /// </summary>
        public const string RPT_C_D = "TRIAL BALANCE CLASSIFIED DETAIL";

        /// <summary>
        ///Default Report name for TB Unclassified By Group
        /// </summary>
        public const string RPT_U_G = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP";

        /// <summary>
        ///Default Report name for TB Unclassified By SubGroup
        /// </summary>
        public const string RPT_U_SG = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP";

        /// <summary>
        ///Default Report name for TB Unclassified Details
        /// </summary>
        public const string RPT_U_D = "TRIAL BALANCE UNCLASSIFIED DETAIL";

        /// <summary>
        ///Default Report name for TB Classified Details for Fund
        /// </summary>
        public const string RPT_C_D_F = "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND";

        /// <summary>
        ///Default Report name for TB Classified By Group By Fund
        /// </summary>
        public const string RPT_C_G_F = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND";

        /// <summary>
        ///Default Report name for TB Classified By SubGroup By Fund
        /// </summary>
        public const string RPT_C_SG_F = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND";

        /// <summary>
        ///Default Report name for Unclassified By Group By Fund
        /// </summary>
        public const string RPT_U_G_F = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND";

        /// <summary>
        ///Default Report name for TB Unclassified By SubGroup By Fund
        /// </summary>
        public const string RPT_U_SG_F = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND";

        /// <summary>
        ///Default Report name for TB Unclassified Details By Fund 
        /// </summary>
        public const string RPT_U_D_F = "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND";

        /// <summary>
        ///Default Report name for TB Unclassified Details By Fund In Column
        /// </summary>
        public const string RPT_U_D_F_C = "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN";

        /// <summary>
        ///Default Report name for TB Unclassified By Group By Fund In Column
        /// </summary>
        public const string RPT_U_G_F_C = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN";

        /// <summary>
        ///Default Report name for TB Unclassified By SubGroup By Fund In Column
        /// </summary>
        public const string RPT_U_SG_F_C = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN";

        /// <summary>
        ///Default Report name for TB Classified Details By Fund In Column
        /// </summary>
        public const string RPT_C_D_F_C = "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN";

        /// <summary>
        ///Default Report name for Classified By Group By Fund In Column
        /// </summary>
        public const string RPT_C_G_F_C = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN";

        /// <summary>
        ///Default Report name for Classified By SubGroup By Fund In Column
        /// </summary>
        public const string RPT_C_SG_F_C = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN";

        /// <summary>
        ///Default Report name for TB Account Detail View
        /// </summary>
        public const string TBACCOUNTVIEW = "TRIAL BALANCE ACCOUNT DETAIL VIEW";

        /// <summary>
        ///Default Report name for TB Group Detail View
        /// </summary>
        public const string TBGROUPVIEW = "TRIAL BALANCE GROUP DETAIL VIEW";

        /// <summary>
        ///Default Report name for TB Sub Group Detail View
        /// </summary>
        public const string TBSUBGROUPVIEW = "TRIAL BALANCE SUB GROUP DETAIL VIEW";

        /// <summary>
        ///Default Report name for  FUND SUB GROUP View
        /// </summary>
        public const string FUNDSUBGROUPSUMMARYVIEW = "FUND SUB GROUP SUMMARY VIEW";

        /// <summary>
        ///Default Report name for Fund Group View
        /// </summary>
        public const string FUNDGROUPSUMMARYVIEW = "FUND GROUP SUMMARY VIEW";
                      
        /// <summary>
        ///Export ProSystem fx Engagements
        /// </summary>
        public const string PROSYSTEM_FX_ENGAGEMENT = "MELRILIX ProSystem fx Engagement";

        /// <summary>
        ///Text to be displayed in Window title
        /// </summary>
        public const string REPORT_PROPERTIES_WINDOWTEXT = "Trial Balance Report Properties";

        /// <summary>
        ///Text to be displayed in Window title
        /// </summary>
        public const string REPORT_NEW_WINDOWTEXT = "Create Trial Balance Report";

        /// <summary>
        ///Text to be displayed in Window title
        /// </summary>
        public const string JOURNAL_ENTRY_REPORT_PROPERTIES_WINDOWTEXT = "Journal Entry Report Properties";

        /// <summary>
        ///Unfiled Workpapers text value
        /// </summary>
        public const string UNFILED_WORKPAPERS = "Unfiled Workpapers";

        /// <summary>
        ///Unfiled Workpapers Id
        /// </summary>
        public const string UNFILED_WORKPAPERS_ID = "D0AFCF60-7D0E-11D2-BAA8-0020AF740601";

        /// <summary>
        ///Keeping a default report name for each report.
        /// </summary>
        public const string DEFAULT_REPORT_NAME_SUMMARY = "Summary LS";

        /// <summary>
        ///Default report name for subgroup sheet
        /// </summary>
        public const string DEFAULT_REPORT_NAME_SUBGROUP = "Subgroup LS";

        /// <summary>
        ///Default report name for detail sheet
        /// </summary>
        public const string DEFAULT_REPORT_NAME_DETAIL = "Combined Detail LS";

        /// <summary>
        ///Default report name for summary classified sheet
        /// </summary>
        public const string DEFAULT_REPORT_NAME_CLASSIFIED_SUMMARY = "Summary Classified LS";

        /// <summary>
        ///Default report name for subgroup classified sheet
        /// </summary>
        public const string DEFAULT_REPORT_NAME_CLASSIFIED_SUBGROUP = "Subgroup Classified LS";
        
        /// <summary>
        ///Default report name for detail classified sheet
        /// </summary>
        public const string DEFAULT_REPORT_NAME_CLASSIFIED_DETAIL = "Combined Detail Classified LS";

        /// <summary>
        ///Default report name
        /// </summary>
        public const string DEFAULT_REPORT_NAME_VARIOUS = "<Various>";

        /// <summary>
        ///Default Trial Balance Report Name
        /// </summary>
        public const string DEFAULT_REPORT_NAME = "Trial Balance Report";

        /// <summary>
        ///Default Tb View Name
        /// </summary>
        public const string DEFAULT_TBVIEW_NAME = "Trial Balance View Workpaper";

        /// <summary>
        ///Default report name for JE
        /// </summary>    
        public const string DEFAULT_JEREPORT_NAME = "Journal Entry Report";

        /// <summary>
        ///Default report name for adjust JE
        /// </summary> 
        public const string ADJUST_JEREPORT_NAME = "Adjusting Journal Entries";

        /// <summary>
        ///Default report name for reclassify JE
        /// </summary> 
        public const string RECLASSIFY_JEREPORT_NAME = "Reclassifying Journal Entries";

        /// <summary>
        ///Default report name for federal JE
        /// </summary> 
        public const string FEDERAL_JEREPORT_NAME = "Federal Tax Journal Entries";

        /// <summary>
        ///Default report name for state JE
        /// </summary> 
        public const string STATE_JEREPORT_NAME = "State Tax Journal Entries";

        /// <summary>
        ///Default report name for other 1 JE
        /// </summary> 
        public const string OTHER1_JEREPORT_NAME = "Other Journal Entries1";

        /// <summary>
        ///Default report name for other 2 JE
        /// </summary> 
        public const string OTHER2_JEREPORT_NAME = "Other Journal Entries2";

        /// <summary>
        ///Default report name for other 3 JE
        /// </summary> 
        public const string OTHER3_JEREPORT_NAME = "Other Journal Entries3";

        /// <summary>
        ///Default report name for Proposed JE
        /// </summary> 
        public const string PROPOSED_JEREPORT_NAME = "Proposed JE";

        /// <summary>
        ///Default report name for Combined JE
        /// </summary> 
        public const string COMBINED_JEREPORT_NAME = "Combined Journal Entries";

        /// <summary>
        ///Default report name for JE By Type
        /// </summary> 
        public const string JEREPORT_BYTYPE = "JOURNAL ENTRY REPORT BY TYPE";

        /// <summary>
        ///Default report name for JE By Fund
        /// </summary> 
        public const string JEREPORT_BYFUND = "JOURNAL ENTRY REPORT BY FUND";

        /// <summary>
        ///Default report name for  JE By Type
        /// </summary> 
        public const string JEREPORT_BYTYPE_ONLY = "JOURNAL ENTRY REPORT BY TYPE ONLY";

        /// <summary>
        ///Default report name for JE By Type for non fund tb
        /// </summary> 
        public const string NONFUND_JEREPORT_BYTYPE_ONLY = "NON FUND JOURNAL ENTRY REPORT BY TYPE ONLY";

        /// <summary>
        ///Default Fund Tree root node text
        /// </summary>
        public const string DEFAULT_FUND_TREE_ROOTTEXT = "All fund types, fund subtypes and funds";

        /// <summary>
        /// Account Detail
        /// </summary>
        public const string ACCOUNT_DETAIL = "Account Detail";

        /// <summary>
        /// Account Group Summary
        /// </summary>
        public const string GROUP_DETAIL = "Account Group Summary";

        /// <summary>
        /// Account SubGroup Summary
        /// </summary>
        public const string SUBGROUP_DETAIL = "Account Sub-Group Summary";

        /// <summary>
        /// Fund SubGroup Summary
        /// </summary>
        public const string FUNDSUBGROUP_SUMMARY = "Fund Sub-Group Summary";

        /// <summary>
        /// Fund Group Summary
        /// </summary>
        public const string FUNDGROUP_SUMMARY = "Fund Group Summary";

        /// <summary>
        /// Classified Detail
        /// </summary>
        public const string Classified_Detail = "Classified Detail Summary";

        /// <summary>
        /// Classified Group
        /// </summary>
        public const string Classified_Group = "Classified Group Summary";

        /// <summary>
        /// Classified SubGroup
        /// </summary>
        public const string Classified_SubGroup = "Classified Sub-Group Summary";

        /// <summary>
        /// Unclassified Detail
        /// </summary>
        public const string Unclassified_Detail = "Account Group Details";

        /// <summary>
        /// Unclassified Group
        /// </summary>
        public const string Unclassified_Group = "Account Group Summary";

        /// <summary>
        /// Unclassified SubGroup
        /// </summary>
        public const string Unclassified_SubGroup = "Account Sub-Group Summary";

        /// <summary>
        /// RightWPRef
        /// </summary>
        public const string RightWPRef = "< ";

        /// <summary>
        /// LeftWPRef
        /// </summary>
        public const string LeftWPRef = " >";

        /// <summary>
        /// SqlQuote 
        /// </summary>
        public const char SqlQuote = '\'';

        /// <summary>
        /// Variance balance type
        /// </summary>
        public const string VARIANCEBALANCETYPE = "101";

        /// <summary>
        /// Reference Balance type
        /// </summary>
        public const string WPREFBALANCETYPE = "102";

        /// <summary>
        /// Reference Balance type
        /// </summary>
        public const int WPREFBALANCETYPEINT = 102;

        /// <summary>
        /// Begin Balance type
        /// </summary>
        public const int BEGINBALANCETYPE = 1;

          /// <summary>
        /// Client journal entries balance type
        /// </summary>
        public const int ClientJournalEntries = 2;

           /// <summary>
       /// PropoedBalanceType 
       /// </summary>
        public const int ProposedJournalEntries = 9998;

        /// <summary>
        /// PerdiodMinLimit
        /// </summary>
        public const int PerdiodMinLimit = 10000;

        /// <summary>
        ///ZEROVALUE = "0.00"
        /// </summary>
        public  const string ZEROVALUE = "0.00";
    }

    /// <summary>
    ///RST- W130007 : TB Workpapers by Fund Enhancements
    ///Defines the TB fund version.
    /// </summary>
    public class FundTBVersion
    {
        /// <summary>
        ///TB version number 6.0
        /// </summary>
        public const string VERSION6 = "6.0";

        /// <summary>
        ///TB version number 7.0
        /// </summary>
        public const string VERSION7 = "7.0";
    }
}
