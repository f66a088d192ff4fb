/*
 * Builds fixed-width text records for a tax-link comp file from trial balance groups and
 * subgroups, one CRLF-terminated line per entity. The public Create methods take sign-adjusted
 * current and prior balances and pick a record layout from the tax line's RecordFormat in
 * CreateCompFileLine. They then pass that line to FormatM3Group or FormatM3Subgroup, which may
 * replace everything after column 78 with M3 temporary, permanent and book balance columns.
 * Balances are zeroed when an entity is not sent to tax. No state is shared between calls, and
 * every catch rethrows the exception unchanged.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Galdalin.CommonLibrary.Collections;
using Galdalin.CommonLibrary.ExceptionHandling;
using static Galdalin.CommonLibrary.ExtensionMethods;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL.DomainServices;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ExtensionMethods;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.BL.Planning.DataApplying;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Services;
using Galdalin.TrialBalance.Data.BO;
using Galdalin.TrialBalance.Data.DO;
using Galdalin.TrialBalance.Data.DO.OLTP;
using Galdalin.TrialBalance.Data.Enumerations;
using Galdalin.TrialBalance.Data.Enumerations.MapProfile;
using Galdalin.TrialBalance.Data.Enumerations.Planning;
using Galdalin.TrialBalance.BL.Tax;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
	public static class TBCompFile
	{
		#region Private Member Variables

		/// <summary>
		/// Every non-empty record ends with a carriage return and line feed, so the column counts
		/// in the comments below exclude these two characters.
		/// </summary>
		private const string EndLine = "\r\n";

		#endregion

		#region Enums

		/// <summary>
		/// Member values equal the integers stored in the tax line's RecordFormat, so
		/// CreateCompFileLine casts that integer directly to this enum.
		/// </summary>
		public enum RecordFormat
		{
			RecordFormat5 = 5,
			RecordFormat6 = 6,
			RecordFormat12 = 12,
			RecordFormat13 = 13
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Formats a 'Z' record, with the specified code passed from a web service.
		/// </summary>
		/// <param name="sLinkCode">A Quicklink code to be stuffed into the 'Z' record.</param>
		public static string GetZCodeFileLine(string sLinkCode)
		{
			try
			{
				// "Z" plus 71 blanks fills the first 72 columns, so the link code starts in column
				// 73.
				var sLineToWrite = "Z" + new string(' ', 71);
				// PadRight widens a shorter code to 6 characters but leaves a longer one uncut; a
				// null code throws.
				var sQuickLink = sLinkCode.PadRight(6);
				sLineToWrite = sLineToWrite + sQuickLink + EndLine;
				return sLineToWrite;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		/// <summary>
		/// Creates a Group proforma string.
		/// </summary>
		/// <param name="group">The group to format.</param>
		public static string CreateGroupCompFileLine(IGroupEntity group)
		{
			try
			{
				// A group not sent to tax still produces a line, with both amounts zero. The prior
				// balance is nonzero only for format 6 tax lines.
				var currentYearBalance = IsSendToTax(group) ? GetCurrentBalance(group) : (decimal)0;
				var priorYearBalance = IsSendToTax(group) ? GetPriorBalance(group) : (decimal)0;

				// The group's own tax line supplies the description and code; a null TaxLine
				// throws here even though IsSendToTax tolerates it.
				var groupCompFileLine = FormatM3Group(CreateCompFileLine(
					group.TaxLine,
					group.TaxLine.Description,
					group.TaxLine.QuikLinkCode,
					currentYearBalance,
					priorYearBalance), group);

				GaldalinTrace.WriteLine(groupCompFileLine);

				return groupCompFileLine;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		/// <summary>
		/// Creates a Subgroup proforma string.
		/// </summary>
		/// <param name="subgroup">The subgroup to format.</param>
		public static string CreateSubgroupCompFileLine(ISubgroupEntity subgroup)
		{
			try
			{
				var bIsPropertyLine = false;
				// When oq43PropertyCodeOverlap comes back true, an empty string is returned, so no
				// record is written for this subgroup.
				var propertyTaxCode = Galdalin.TrialBalance.BL.Tax.AOPTX.GetPropertyQuikLinkCode(subgroup.ParentGroup.TaxLine, subgroup.LineNumInTaxReturn, out bIsPropertyLine, out var oq43PropertyCodeOverlap);
				if (oq43PropertyCodeOverlap)
				{
					return string.Empty;
				}
				// Property lines use the code from the lookup; other lines derive a detail code
				// from the parent's code and the subgroup's line number.
				var quikLinkCode = bIsPropertyLine ? propertyTaxCode
					: GetDetailQuikLinkCode(subgroup.ParentGroup.TaxLine.QuikLinkCode, subgroup.LineNumInTaxReturn);
				// Subgroup balances use the parent group's tax line for the sign factor and the
				// record layout.
				var currentYearBalance = IsSendToTax(subgroup) ? GetCurrentBalance(subgroup) : (decimal)0;
				var priorYearBalance = IsSendToTax(subgroup) ? GetPriorBalance(subgroup) : (decimal)0;

				var subgroupCompFileLine = FormatM3Subgroup(CreateCompFileLine(
					subgroup.ParentGroup.TaxLine,
					subgroup.Name,
					quikLinkCode,
					currentYearBalance,
					priorYearBalance), subgroup);
				GaldalinTrace.WriteLine(subgroupCompFileLine);
				return subgroupCompFileLine;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		public static bool IsSendToTax(IGroupEntity group)
		{
			try
			{
				// A group counts as sent to tax only when it has a tax line with a non-empty tax
				// code; only then is its SendToTax flag consulted.
				if (group != null && group.TaxLine != null && !string.IsNullOrEmpty(group.TaxLine.TaxCode))
				{
					return group.SendToTax;
				}
				return false;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		public static bool IsSendToTax(ISubgroupEntity subgroup)
		{
			try
			{
				// Unlike the group overload, no tax line or tax code is checked here.
				if (subgroup == null)
				{
					return false;
				}
				return subgroup.SendToTax;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		#endregion

		#region Private Methods

		private static string GetDetailQuikLinkCode(string quikLinkCode, int lineNumInTaxReturn)
		{
			try
			{
				// Line number 0 means the parent code is used unchanged.
				if (lineNumInTaxReturn == 0)
				{
					return quikLinkCode;
				}
				var prefix = quikLinkCode.Substring(0, 3);
				return string.Format("{0}.{1:00}", prefix, lineNumInTaxReturn);
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string CreateCompFileLine(ITaxLineEntity taxLine, string description, string quikLinkCode, decimal currentYearBalance, decimal priorYearBalance)
		{
			try
			{
				// Unknown format numbers fall to default and give an empty string, which
				// suppresses the record exactly as format 13 does.
				switch ((RecordFormat) taxLine.RecordFormat)
				{
					case RecordFormat.RecordFormat5:
						return Format05(taxLine, description, currentYearBalance, quikLinkCode);
					case RecordFormat.RecordFormat6:
						return Format06(taxLine, description, priorYearBalance, currentYearBalance, quikLinkCode);
					case RecordFormat.RecordFormat12:
						// Format 12 splits into a property-number layout (12B) and a plain layout
						// (12A).
						if (IsFormat12B(taxLine))
						{
							return Format12B(taxLine, description, currentYearBalance, quikLinkCode);
						}
						return Format12A(taxLine, description, currentYearBalance, quikLinkCode);
					case RecordFormat.RecordFormat13:
						// Format 13 yields no line; FormatM3 passes an empty line through unchanged.
						return string.Empty;
					default:
						return string.Empty;
				}
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string Format05(ITaxLineEntity taxLine, string description, decimal currentBalance, string quiklinkCode)
		{
			try
			{
				// Layout: "5", the tax code, 35 description columns, 15 balance columns, 16
				// blanks, then the link code. With a four-character tax code, the link code starts
				// at column 72.
				return "5" + taxLine.TaxCode + FormatDescription(description) + FormatBalance(currentBalance) +
				       new string(' ', 16) +
				       quiklinkCode + EndLine;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string Format06(ITaxLineEntity taxLine, string description, decimal priorYearBalance, decimal currentBalance, string quiklinkCode)
		{
			try
			{
				// The prior-year balance comes before the current-year one, followed by a single
				// blank and the link code. FormatM3 leaves these lines untouched.
				return "6" + taxLine.TaxCode + FormatDescription(description) +
				       FormatBalance(priorYearBalance) +
				       FormatBalance(currentBalance) + " " + quiklinkCode + EndLine;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static bool IsFormat12B(ITaxLineEntity taxLine)
		{
			try
			{
				// An empty tax code is never 12B, even with a property number; a null tax code
				// throws.
				if (taxLine.TaxCode.Length == 0)
				{
					return false;
				}

				int taxLineNum;
				// A non-numeric tax code leaves taxLineNum at 0, so none of the ranges match and
				// only PropertyNumber decides.
				int.TryParse(taxLine.TaxCode, out taxLineNum);

				// Bounds are exclusive: R codes 9001 to 9499, F codes 10000 to 10399 and B codes
				// 11000 to 11405 select 12B.
				if (taxLine.AccountType == "R" && taxLineNum > 9000 && taxLineNum < 9500)
				{
					return true;
				}

				if (taxLine.AccountType == "F" && taxLineNum > 9999 && taxLineNum < 10400)
				{
					return true;
				}

				if (taxLine.AccountType == "B" && taxLineNum > 10999 && taxLineNum < 11406)
				{
					return true;
				}

				return taxLine.PropertyNumber > 0;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string Format12A(ITaxLineEntity taxLine, string description, decimal currentBalance, string quiklinkCode)
		{
			try
			{
				// 12A puts the balance before the description, the reverse of format 5.
				return "C" + taxLine.TaxCode + FormatBalance(currentBalance) + FormatDescription(description) +
				       new string(' ', 16) + quiklinkCode + EndLine;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string Format12B(ITaxLineEntity taxLine, string description, decimal currentBalance, string quiklinkCode)
		{
			try
			{
				// The property number is zero-padded to three digits (7 becomes "007"; 1234 stays
				// four wide). The description shrinks to 32 columns, so with a number up to 999
				// the field widths match 12A.
				return "C" + taxLine.TaxCode + FormatBalance(currentBalance) + taxLine.PropertyNumber.ToString().PadLeft(3, '0') +
				       Format12B_Desc(description) + new string(' ', 16) + quiklinkCode + EndLine;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string FormatBalance(decimal balance)
		{
			try
			{
				// The amount is written in hundredths without a decimal point or sign, so -12.34
				// becomes "1234"; F0 rounds away any fraction of a hundredth. The trim then keeps
				// at most the 15 leading digits.
				var sBalance = Math.Abs(balance * 100).ToString("F0");
				sBalance = FormatTrimFieldLength(sBalance, 15);

				// A negative amount is padded to 14 and prefixed with "-", so -12.34 gives "-",
				// ten blanks, then "1234", 15 wide. A non-negative amount is right-aligned in 15
				// columns.
				if (balance < 0)
				{
					sBalance = sBalance.PadLeft(14);
					sBalance = "-" + sBalance;
				}
				else
				{
					sBalance = sBalance.PadLeft(15);
				}
				return sBalance;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string FormatDescription(string description)
		{
			try
			{
				// Descriptions are cut or blank-padded to exactly 35 columns; a null description
				// throws.
				return FormatTrimFieldLength(description, 35).PadRight(35);
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string Format12B_Desc(string description)
		{
			try
			{
				return FormatTrimFieldLength(description, 32).PadRight(32);
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		private static string FormatTrimFieldLength(string field, int length)
		{
			try
			{
				// Keeps the leftmost characters; a field no longer than length is returned whole.
				return field.Substring(0, Math.Min(field.Length, length));
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private bool IsM3Applicable(IGroupEntity group)
		{
			try
			{
				// The option code must be empty or an integer string, otherwise int.Parse throws;
				// "000" counts as 0.
				int iOptionCode = string.IsNullOrEmpty(group.TaxLine.OptionCode) ? 0 : int.Parse(group.TaxLine.OptionCode);

				// M3 columns apply only when the grouping list's M3Status is 1 and the tax line
				// has either a nonzero DefaultM3Type or a nonzero option code.
				if (group.GroupingList.M3Status != 1
					|| (  group.TaxLine.DefaultM3Type == 0 && iOptionCode == 0 ))
				{
					return false;
				}
				return true;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private string FormatM3Group(string compFile, IGroupEntity group)
		{
			try
			{
				if (!IsM3Applicable(group))
				{
					return compFile;
				}

				bool expFlag = false, tempLinesExist = false, permLinesExist = false;

				decimal tempBalance = 0,
					permBalance = 0,
					bookBalance = 0;

				// For groups not sent to tax, balances stay zero and expFlag stays false, so
				// FormatM3_ExpFlag writes "2".
				if (group.SendToTax)
				{
					// Detail tax lines read detail balances, and each balance is multiplied by
					// SignFactor like the current balance.
					tempBalance = (group.TaxLine.Detail
						? group.GetDetailTempBalance(out tempLinesExist)
						: group.GetTempBalance(out tempLinesExist))
						* group.TaxLine.SignFactor;

					permBalance = (group.TaxLine.Detail
						? group.GetDetailPermBalance(out permLinesExist)
						: group.GetPermBalance(out permLinesExist))
						* group.TaxLine.SignFactor;
					
					bookBalance = ( group.TaxLine.Detail
						? group.GetDetailBookBalance()
						: group.GetBookBalance() )
						* group.TaxLine.SignFactor;
					expFlag = group.TaxLine.DefaultM3Type != 0;
				}
				
				return FormatM3(compFile, group, group.OptionCode, group.SendToTax,
					expFlag, tempLinesExist, permLinesExist, tempBalance, permBalance, bookBalance);
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private string FormatM3Subgroup(string compFile, ISubgroupEntity subgroup)
		{
			try
			{
				if (!IsM3Applicable(subgroup.ParentGroup))
				{
					return compFile;
				}

				bool expFlag = false, tempLinesExist = false, permLinesExist = false;

				decimal tempBalance = 0,
					permBalance = 0,
					bookBalance = 0;

				if ( subgroup.SendToTax )
				{
					// Subgroups always read their own balances with the parent's sign factor, but
					// pass their own option code.
					tempBalance = subgroup.GetTempBalance(out tempLinesExist) * subgroup.ParentGroup.TaxLine.SignFactor;

					permBalance = subgroup.GetPermBalance(out permLinesExist) * subgroup.ParentGroup.TaxLine.SignFactor;

					bookBalance = subgroup.GetBookBalance() * subgroup.ParentGroup.TaxLine.SignFactor;

					expFlag = subgroup.ParentGroup.TaxLine.DefaultM3Type != 0;
				}

				return FormatM3(compFile, subgroup.ParentGroup, subgroup.OptionCode, subgroup.SendToTax,
					expFlag, tempLinesExist, permLinesExist, tempBalance, permBalance, bookBalance);
			}
			catch (Exception exp)
			{
				throw;
			}
		}
		
		static private string FormatM3(string compFile, IGroupEntity group, string optionCode, bool sendToTax,
			bool expFlag, bool tempLinesExist, bool permLinesExist, decimal dTempBal, decimal dPermBal, decimal dBookBal)
		{
			try
			{
				// Format 6 lines carry prior and current balances in the same columns, so no M3
				// columns are appended to them; an empty line (format 13 or an unknown format)
				// stays empty.
				if (group.TaxLine.RecordFormat == 6 || compFile.Length == 0)
				{
					return compFile;
				}

				decimal dBookBalance = dBookBal;

				// The first 78 characters are kept as the base record; the M3 columns are written
				// after them. Lines shorter than 78 make Substring throw.
				string newCompFile = compFile.Substring(0, 78);

				// The appended columns are: exp flag at 79, blank flags at 80, 81, 97 and 113,
				// temp balance at 82–96, perm balance at 98–112 and book balance at 114–128. This
				// gives 128 columns when each balance is 15 wide.
				newCompFile += FormatM3_ExpFlag(expFlag, tempLinesExist, permLinesExist, sendToTax);

				newCompFile += FormatM3_TaxFlag();

				newCompFile += FormatM3_TempFlag();

				newCompFile += FormatBalance(dTempBal);
				
				newCompFile += FormatM3_PermFlag();

				newCompFile += FormatBalance(dPermBal);

				newCompFile += FormatM3_BookFlag();

				// The book balance is written only when expFlag is set and temp or perm lines
				// exist; otherwise it is zero.
				if ( ! expFlag || ! ( tempLinesExist || permLinesExist ) )
				{
					dBookBalance = 0;
				}

				newCompFile += FormatBalance(dBookBalance);

				newCompFile += EndLine;

				// Tax vendor years up to 2005, or a tax line without an option code, keep the
				// 128-column line.
				if ( group.GroupingList.TaxVendorYear.Year <= 2005
					|| string.IsNullOrEmpty(group.TaxLine.OptionCode))
				{
					return newCompFile;
				}

				// Otherwise the CRLF is cut at column 128. A blank, the option code right-aligned
				// in 3 columns (blank when not sent to tax) and a disposition character are
				// appended: "D" for account type X, "I" for R, and a blank otherwise. This gives
				// 133 columns.
				optionCode = sendToTax ? optionCode : string.Empty;

				var dispcode = (group.TaxLine.AccountType == "X") ? "D"
					: (group.TaxLine.AccountType == "R") ? "I"
					: string.Empty;

				newCompFile = string.Format("{0} {1}{2}{3}", newCompFile.Substring(0, 128),
					optionCode.PadLeft(3),
					string.IsNullOrEmpty(dispcode) ? " " : dispcode,
					EndLine);
				
				return newCompFile;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private string FormatM3_ExpFlag(bool bExpFlag, bool bTempBal, bool bPermBal, bool bSendToTax)
		{
			try
			{
				// Returns "1" when flagged with temp or perm lines, and "2" when flagged without
				// them. Because callers set expFlag only for entities sent to tax, an entity not
				// sent always gets "2". An entity sent to tax with DefaultM3Type 0 gets a blank.
				if (bExpFlag)
				{
					if (bTempBal || bPermBal)
					{
						return "1";
					}
					else
					{
						return "2";
					}
				}
				else if (!bSendToTax)
				{
					return "2";
				}
				else
				{
					return " ";
				}
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		/// <summary>
		/// Always a single blank, as are the temp, perm and book flags below, so the balance
		/// columns keep fixed positions.
		/// </summary>
		static private string FormatM3_TaxFlag()
		{
			try
			{
				return " ";
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private string FormatM3_TempFlag()
		{
			try
			{
				return " ";
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private string FormatM3_PermFlag()
		{
			try
			{
				return " ";
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		static private string FormatM3_BookFlag()
		{
			try
			{
				return " ";
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		internal static decimal GetCurrentBalance(IGroupEntity group)
		{
			try
			{
				// Detail tax lines use the detail tax balance; either way the result is multiplied
				// by the tax line's SignFactor.
				return group.TaxLine.SignFactor * (group.TaxLine.Detail
					? group.GetDetailTaxBalance()
					: group.GetTaxBalance());
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		internal static decimal GetCurrentBalance(ISubgroupEntity subgroup)
		{
			try
			{
				// Subgroups use the parent tax line's sign factor and have no detail variant.
				return subgroup.ParentGroup.TaxLine.SignFactor * subgroup.GetTaxBalance();
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		internal static decimal GetPriorBalance(IGroupEntity group)
		{
			try
			{
				// The prior-year balance feeds only format 6 records; every other format gets 0
				// without reading prior-year balances.
				if (group.TaxLine.RecordFormat == (int)RecordFormat.RecordFormat6)
				{
					return
						group.TaxLine.SignFactor * (group.TaxLine.Detail
							? group.GetDetailPriorYearTaxBalance()
							: group.GetPriorYearTaxBalance());
				}
				return 0;
			}
			catch (Exception exp)
			{
				throw;
			}
		}

		internal static decimal GetPriorBalance(ISubgroupEntity subgroup)
		{
			try
			{
				// Same rule as the group overload, decided by the parent group's tax line.
				if (subgroup.ParentGroup.TaxLine.RecordFormat == (int)RecordFormat.RecordFormat6)
				{
					return
						subgroup.ParentGroup.TaxLine.SignFactor * subgroup.GetPriorYearTaxBalance();
				}
				return 0;
			}
			catch (Exception exp)
			{
				throw;
			}
		}
		#endregion

	}
}
