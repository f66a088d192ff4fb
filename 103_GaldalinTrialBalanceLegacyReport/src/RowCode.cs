/*
 * Holds the string codes used to tag report rows: RowCode gives prefixes and fixed codes, and
 * RowType gives G-numbered type codes.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
class RowCode
{
	internal const string Encode = "C";
	internal const string AccClass = "AC_";
	internal const string AccType = "AT_";
	internal const string Group = "G_";
	internal const string NetIncome1 = "NI1";
	internal const string NetIncome2 = "NI2";
	internal const string NetIncome2_UB = "NI2_UB";
	internal const string NetIncome2_UUB = "NI2_UUB";
	internal const string TotalAllGroups_U = "TAG_U";
	internal const string TotalAllGroups = "TAG";
	internal const string TotalLiabAndEquity = "LANDE";
	internal const string Eof = "-4";
}
class RowType
{
	/// <summary>
	/// GroupStart, GroupTotal and GroupStartOrGroupTotal all share G1, so comparing against these
	/// constants cannot tell a group start from a group total; the G2 names work the same way.
	/// </summary>
	internal const string GroupStartOrGroupTotal = "G1";
	internal const string GroupStart = "G1";
	internal const string GroupTotal = "G1";
	internal const string SubgroupStartOrSubgroupSubtotal = "G2";
	internal const string SubgroupStart = "G2";
	internal const string SubgroupSubtotal = "G2";
	/// <summary>
	/// Each remaining type name has its own code, from G3 to G12.
	/// </summary>
	internal const string Account = "G3";
	internal const string JournalEntry = "G4";
	internal const string SubgroupNoneSubtotal = "G5";
	internal const string BlankAsG6 = "G6";
	internal const string AccClass = "G7";
	internal const string AccType = "G8";
	internal const string NetIncome1 = "G9";
	internal const string NetIncome2 = "G10";
	internal const string TotalOfGroups = "G11";
	internal const string TotalLiabAndEquity = "G12";
	internal const string Spacer = "";
}
}
