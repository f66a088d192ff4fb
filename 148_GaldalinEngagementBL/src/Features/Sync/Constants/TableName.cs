/*
 * Holds the table names used by sync as string constants, so switch cases, comparisons and table
 * lookups elsewhere share one spelling.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Constants
{
  public class TableName
  {
    /// <summary>
    /// Separates a table name from a suffix after ':'. Process splits on it and keeps only the
    /// first piece, so suffixed names such as "Binder:DCDR" resolve to the plain table.
    /// </summary>
    public static readonly char[] SubTableNameDelimiter = new char[] {':'};

    public const string AdConfiguration = "AD_Configuration";
    public const string AdFieldMap = "AD_FieldMap";
    public const string AdStaff = "AD_Staff";
    public const string BinBinder = "Bin_Binder";
    public const string Binder = "Binder";
    /// <summary>
    /// Binder:DCDR and Binder:DestCfr name the same Binder table but stay distinct keys because of
    /// their suffixes.
    /// </summary>
    public const string BinderDcdr = "Binder:DCDR";
    public const string BinderDestCfr = "Binder:DestCfr";
    public const string BinderDeleted = "BinderDeleted";
    public const string BinderHist = "BinderHist";
    public const string BinderStaffAltRightsGroup = "Binder_Staff_AltRightsGroup";
    public const string BinderStaffAssigned = "Binder_Staff_Assigned";
    public const string BinderStaffSignOff = "Binder_Staff_SignOff";
    public const string BinderTeam = "Binder_Team";
    public const string Cfr = "CFR";
    public const string CfrClient = "CFR_Client";
    public const string CfrServer = "CFRServer";
    /// <summary>
    /// CFRServer:MainFlag likewise resolves to the CFRServer table after splitting on the
    /// delimiter.
    /// </summary>
    public const string CfrServerMainFlag = "CFRServer:MainFlag";
    public const string Client = "Client";
    public const string ClientAddress = "ClientAddress";
    public const string ClientContact = "ClientContact";
    public const string ClientContactPhone = "ClientContactPhone";
    public const string ClientGroup = "ClientGroup";
    public const string ClientPhone = "ClientPhone";
    /// <summary>
    /// This member keeps the underscore in its C# name as well as its value, while members such as
    /// StaffTeam drop it from the name and keep it only in the value.
    /// </summary>
    public const string Client_ClientGroup = "Client_ClientGroup";
    public const string Firm = "Firm";
    public const string FirmAddress = "FirmAddress";
    public const string FirmPhone = "FirmPhone";
    public const string GlobalOption = "GlobalOption";
    public const string Lfr = "LFR";
    public const string License = "License";
    public const string LuBinderType = "LU_BinderType";
    public const string LuCustomBinderStatus = "LU_CustomBinderStatus";
    public const string LuLicenseType = "LU_LicenseType";
    public const string LuRightsGroup = "LU_RightsGroup";
    public const string Prior = "Prior";
    public const string Staff = "Staff";
    public const string StaffInfoHistory = "StaffInfoHistory";
    public const string StaffPhone = "StaffPhone";
    public const string StaffRightsGroup = "Staff_RightsGroup";
    public const string StaffTeam = "Staff_Team";
    public const string Team = "Team";
    public const string TipOfTheDay = "TipOfTheDay";

    public const string Doc = "Doc";
    public const string DocConflict = "DocConflict";
    public const string DocHist = "DocHist";
    public const string DocNote = "DocNote";
    /// <summary>
    /// The value here is "NoteTo", without the Doc prefix, while TabNoteTo's value matches its
    /// member name.
    /// </summary>
    public const string DocNoteTo = "NoteTo";
    public const string DocSignOff = "DocSignOff";

    public const string KnowledgeCoach = "KnowledgeCoach";

    public const string SyncHist = "SyncHist";

    public const string Tab = "Tab";
    public const string TabNote = "TabNote";
    public const string TabNoteTo = "TabNoteTo";
    public const string TrialBalance = "TrialBalance";
  }
}
