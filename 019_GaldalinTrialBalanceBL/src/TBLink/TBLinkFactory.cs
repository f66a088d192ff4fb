/*
 * Builds trial-balance link objects (ITBLink) whose concrete class matches a TBLinkType. A link
 * can be copied, created empty for a binder, filled from explicit arguments, parsed from
 * TBLINK("...") calls in a formula, or read from an XML element. Every path goes through the
 * type-and-binder overload, then sets the fund link, trial balance name, column id, target and
 * grouping list id. GetBalanceTypePeriodMappingIntID turns a column parameter into an id, with
 * negative codes for special columns. Formula parsing failures are traced and yield InvalidTBLink
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
	public static class TBLinkFactory
	{
		/// <summary>
		/// Dispatches on the LinkType property, not the runtime class, so each case expects the
		/// instance to be the class that matches its LinkType; unlisted types go to InvalidTBLink.
		/// </summary>
		public static ITBLink CopyTBLink(ITBLink link)
		{
			switch(link.LinkType)
			{
				case TBLinkType.AccountType:
					return new AccountTypeTBLink(link as AccountTypeTBLink);

				case TBLinkType.AccountClass:
					return new AccountClassTBLink(link as AccountClassTBLink);

				case TBLinkType.RatioClass:
					return new RatioClassTBLink(link as RatioClassTBLink);

				case TBLinkType.Group:
					return new GroupTBLink(link as GroupTBLink);

				case TBLinkType.Subgroup:
					return new SubgroupTBLink(link as SubgroupTBLink);

				case TBLinkType.Account:
					return new AccountTBLink(link as AccountTBLink);

				case TBLinkType.JournalEntryDetail:
					return new JournalEntryDetailTBLink(link as JournalEntryDetailTBLink);

				case TBLinkType.GroupSubgroupNone:
					return new GroupSubgroupNoneTBLink(link as GroupSubgroupNoneTBLink);
				default:
					return new InvalidTBLink(link as InvalidTBLink);
			}
		}
		/// <summary>
		/// Gives an unfilled link of the matching class bound to the binder; any enum value without
		/// a case yields InvalidTBLink.
		/// </summary>
		public static ITBLink CreateTBLink(TBLinkType linkType, IBinderEntity binder)
		{
			switch(linkType)
			{
				case TBLinkType.AccountType:
					return new AccountTypeTBLink(binder);

				case TBLinkType.AccountClass:
					return new AccountClassTBLink(binder);

				case TBLinkType.RatioClass:
					return new RatioClassTBLink(binder);

				case TBLinkType.Group:
					return new GroupTBLink(binder);

				case TBLinkType.Subgroup:
					return new SubgroupTBLink(binder);

				case TBLinkType.Account:
					return new AccountTBLink(binder);

				case TBLinkType.JournalEntryDetail:
					return new JournalEntryDetailTBLink(binder);

				case TBLinkType.GroupSubgroupNone:
					return new GroupSubgroupNoneTBLink(binder);

				default:
					return new InvalidTBLink(binder);
			}
		}
		public static ITBLink CreateTBLink(TBLinkType linkType, IBinderEntity binder, string trialBalanceNameAndFundLink, string column, int groupingListIntId,
			string target)
		{
			var link = CreateTBLink(linkType, binder);
			string trialBalanceName;
			link.FundLink = FundLinkFactory.CreateFundLink(trialBalanceNameAndFundLink, out trialBalanceName); //This MUST be set before the GetBalanceTypePeriodMappingIntID call
			link.TrialBalanceName = trialBalanceName;
			link.GroupingListIntID = groupingListIntId;
			// The trial balance is only consulted when the column has the C-n|U-m form; other
			// column forms resolve without it.
			link.BalanceTypePeriodMappingIntID = GetBalanceTypePeriodMappingIntID(column, link.TrialBalance);
			link.Target = target;

			return link;
		}

		public static ITBLink CreateTBLink(string tbLinkCall, IBinderEntity binder)
		{
			try
			{
				// Upper-casing lets the searches and separators match in any case, but the fund,
				// target and other arguments are then upper-case too.
				tbLinkCall = tbLinkCall.ToUpper();
				var index = tbLinkCall.IndexOf("TBLINK(\"");
				// If no TBLINK(" is present, index is -1 and Substring throws, which the catch
				// turns into an InvalidTBLink.
				tbLinkCall = tbLinkCall.Substring(index);
				var parsers = new[]
				                     	{
				                     		"TBLINK(\"",          // Start of every call.
																"TBLINK( \"",        // May contain a space following the left parentheses.
															 	"\",\"", 
				                     		  "\" ,\"", 
				                     		  "\", \"", 
				                     			"\" , \"", 
				                     		  "\")",             // to end call.
				                     		  "\" )"
				                     	};
				// Empty entries are dropped, so the leading TBLINK(" leaves nothing, and
				// TBLINK("F","[5]","T","3","5") gives F, [5], T, 3, 5; with a limit of 6, any
				// trailing text such as later calls stays in the sixth entry and is ignored.
				var parameters = tbLinkCall.Split(parsers, 6, StringSplitOptions.RemoveEmptyEntries);

				// The fifth argument holds the link type as an integer, cast directly to the enum.
				var link = CreateTBLink((TBLinkType)int.Parse(parameters[4].Trim()), binder);	// Found at the end of the call.
				string trialBalanceName;
				link.FundLink = FundLinkFactory.CreateFundLink(parameters[0].Trim(), out trialBalanceName);	// Fund and trial balance name.
				link.TrialBalanceName = trialBalanceName;
				link.BalanceTypePeriodMappingIntID = GetBalanceTypePeriodMappingIntID(parameters[1].Trim(), link.TrialBalance);
				link.Target = parameters[2].Trim();
				link.GroupingListIntID = int.Parse(parameters[3].Trim());		// Found in the middle of the call.
				return link;
			}
			catch(Exception ex)
			{
				// Any bad argument count, number or column is logged, and the caller gets an
				// invalid link rather than an exception.
				GaldalinTrace.WriteException(ex);
				return new InvalidTBLink(binder);
			}
		}
		public static ITBLink CreateTBLink(XmlElement tblink, IBinderEntity binder)
		{
			// The LinkType attribute is parsed as an enum name or number; an unknown value throws
			// here because this overload has no catch.
			var link = CreateTBLink((TBLinkType)Enum.Parse(typeof(TBLinkType), tblink.GetAttribute("LinkType")), binder);
			link.ReadXml(tblink);
			return link;
		}
		/// <summary>
		/// Gives an empty list when the formula has no call, and a single InvalidTBLink if any step
		/// throws.
		/// </summary>
		public static List<ITBLink> CreateTBLinks(string formula, IBinderEntity binder)
		{
			var list = new List<ITBLink>();
			try
			{
				formula = formula.ToUpper();
				//Assume the account is already selected, grab anything else
				var i = formula.IndexOf("TBLINK(\"");
				while(i != -1)
				{
					formula = formula.Substring(i);
					// Searching from index 1 skips the call the text now starts with; CreateTBLink
					// parses only the first call in the text it receives.
					i = formula.IndexOf("TBLINK(\"", 1);
					list.Add(CreateTBLink(formula, binder));
				}
				return list;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				list.Clear();
				list.Add(new InvalidTBLink(binder));
				return list;
			}
		}
		public static List<ITBLink> CreateTBLinks(string formula, IBinderEntity binder, out IList<string> formulaBetweenLinks)
		{
			var list = new List<ITBLink>();
			formulaBetweenLinks = new List<string>();
			try
			{
				//Assume the account is already selected, grab anything else
				var i = formula.IndexOf("TBLINK(\"", StringComparison.InvariantCultureIgnoreCase);
				var last = 0;
				while(i != -1)
				{
					// For =TBLINK("F","[5]","T","1","5")+10, the first pass adds "=", and the
					// final Add after the loop adds "+10".
					formulaBetweenLinks.Add(formula.Substring(last, i - last));
					formula = formula.Substring(i);
					list.Add(CreateTBLink(formula, binder));
					i = formula.IndexOf("TBLINK(\"", 1, StringComparison.InvariantCultureIgnoreCase);
					// The first ')' in the remaining text is taken as the end of the current call,
					// and last is relative to the shortened formula, just like i.
					last = formula.IndexOf(')') + 1;
				}

				formulaBetweenLinks.Add(formula.Substring(last));

				return list;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				list.Clear();
				list.Add(new InvalidTBLink(binder));
				return list;
			}
		}

		/// <summary>
		/// Intended to use with the contents of the <paramref name="parameter"/> attribute of the TBLink formula.
		/// </summary>
		public static int GetBalanceTypePeriodMappingIntID(string parameter, ITrialBalanceEntity trialBalance = null)
		{
			// Codes for special columns: -1 for account/name, -2 for description, -3 for UQ,
			// matched as a bare word or bracketed anywhere in the parameter.
			if(string.Equals(parameter, "ACCOUNT", StringComparison.OrdinalIgnoreCase) ||
			   parameter.IndexOf("[ACCOUNT]", StringComparison.OrdinalIgnoreCase) != -1 ||
			   string.Equals(parameter, "NAMECOL", StringComparison.OrdinalIgnoreCase) ||
			   parameter.IndexOf("[NAMECOL]", StringComparison.OrdinalIgnoreCase) != -1)
			{
				return -1;
			}
			if(string.Equals(parameter, "DESCRIPTION", StringComparison.OrdinalIgnoreCase) ||
				parameter.IndexOf("[DESCRIPTION]", StringComparison.OrdinalIgnoreCase) != -1 ||
				string.Equals(parameter, "DESCCOL", StringComparison.OrdinalIgnoreCase) ||
				parameter.IndexOf("[DESCCOL]", StringComparison.OrdinalIgnoreCase) != -1)
			{
				return -2;
			}
			if(string.Equals(parameter, "UQ", StringComparison.OrdinalIgnoreCase) ||
			   parameter.IndexOf("[UQ]", StringComparison.OrdinalIgnoreCase) != -1)
				return -3;

			// Bracket content is read in three forms: "[12]" gives 12; "[U-7]" gives 9;
			// "[C-1|U-3]" looks up the column with prior period 1 and balance type 5 and returns
			// its Id.
			var i = parameter.IndexOf('[');
			var j = parameter.IndexOf(']');
			if(i != -1 && j != -1)
			{ // looks for the [] to indicate the column index is there.
				i++;
				var column = parameter.Substring(i, j - i);

				// Check to see if we the parameter is a normal tblink paramter
				int intId;
				if(int.TryParse(column, out intId))
					return intId;

				// Check to see if we've got a BalTypePlrdMap Entity or a PriorPeriodNo|BalanceType combination
				var uMatch = new Regex(@"^U-(?<BalanceTypePeriodMappingIntId>[0-9]+)$").Match(column);
				if(uMatch.Success)
				{
					intId = int.Parse(uMatch.Groups["BalanceTypePeriodMappingIntId"].Value);
					return intId + 2; // Ensure positivity
				}

				var cuMatch = new Regex(@"^C-(?<PriorPeriodNo>[0-9]+)\|U-(?<BalanceTypeIntId>[0-9]+)$").Match(column);
				if(cuMatch.Success)
				{
					if(trialBalance == null)
						throw new ArgumentNullException("trialBalance");

					var priorPeriodNo = int.Parse(cuMatch.Groups["PriorPeriodNo"].Value);
					// The same offset of 2 as the U- form is applied before comparing with the
					// columns' BalanceTypeIntId.
					var balanceTypeIntId = int.Parse(cuMatch.Groups["BalanceTypeIntId"].Value) + 2; // Ensure positivity
					var column_entity = trialBalance.Columns
														.FirstOrDefault(c => c.PriorPeriodNumber == priorPeriodNo && c.BalanceType.BalanceTypeIntId == balanceTypeIntId);
					if(column_entity == null)
						throw new ArgumentOutOfRangeException("parameter", "Prior period no and balance type combination do not exist in the trial balance.");

					return column_entity.Id;
				}
			}
			// Without a recognised bracket form, the whole parameter must be an integer, e.g. "7"
			// gives 7; otherwise int.Parse throws.
			return int.Parse(parameter);
		}

		public static ITBLinkRange CreateTBLinkRange()
		{
			return new TBLinkRange();
		}
		/// <summary>
		/// The range reads its own contents from the element, using the binder.
		/// </summary>
		public static ITBLinkRange CreateTBLinkRange(XmlElement element, IBinderEntity binder)
		{
			return new TBLinkRange(element, binder);
		}
	}
}
