/*
 * Translates a grouping list name into the source field that carries account group codes and into
 * an engagement grouping list full name. The constructor stores the name, creates an empty
 * case-insensitive grouping dictionary and then calls Initialize, which switches on that name.
 * Single-character names map to a numeric id that is resolved through the injected lookup. "GIFI"
 * is assigned directly, and any other name leaves both values null and writes a trace line.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.ImportExternal.Common;

namespace Galdalin.TrialBalance.BL.ImportExternal.Syvofen
{
    public class SyvofenGroupingListInfo : GroupingListInfoModel, IGroupingListInfo
    {
        public SyvofenGroupingListInfo(string groupingListName, IGetEngagementGroupingListFullName nameLookup)
        {
            GroupingListName = groupingListName;
            // Keys are compared ignoring case under the current culture, so "ab" and "AB" address
            // the same entry.
            GroupingDictionary = new Dictionary<string, GroupingInfo>(StringComparer.CurrentCultureIgnoreCase);
            // Must run after GroupingListName is assigned, because Initialize switches on it.
            Initialize(nameLookup);
        }

        public string AccountGroupMapField { get; private set; }

        /// <summary>
        /// This model never uses a subgroup field, so the value is always empty.
        /// </summary>
        public string AccountSubgroupMapField { get { return string.Empty; } }

        public string GroupingListName { get; private set; }

        /// <summary>
        /// Returns the instance itself rather than a separate copy of the model.
        /// </summary>
        public GroupingListInfoModel Model { get { return this; } }

        public void Initialize(IGetEngagementGroupingListFullName nameLookup)
        {
            // Zero marks the cases that need no lookup: "GIFI" and the default branch.
            int accountingGroupingListId = 0;

            // A string switch compares ordinally, so "gifi" or "m" fall to the default branch. A
            // null name also lands there.
            switch (GroupingListName)
            {
                case "M":
                    accountingGroupingListId = 115;
                    AccountGroupMapField = "AC_NO2";
                    break;

                case "1":
                    accountingGroupingListId = 116;
                    AccountGroupMapField = "SCHEDULE";
                    break;

                case "2":
                    accountingGroupingListId = 117;
                    AccountGroupMapField = "GROUP2";
                    break;

                case "3":
                    accountingGroupingListId = 118;
                    AccountGroupMapField = "GROUP3";
                    break;

                case "4":
                    accountingGroupingListId = 119;
                    AccountGroupMapField = "GROUP4";
                    break;

                case "5":
                    accountingGroupingListId = 238;
                    AccountGroupMapField = "GROUP5";
                    break;

                case "6":
                    accountingGroupingListId = 239;
                    AccountGroupMapField = "GROUP6";
                    break;

                case "7":
                    accountingGroupingListId = 240;
                    AccountGroupMapField = "GROUP7";
                    break;

                case "8":
                    accountingGroupingListId = 241;
                    AccountGroupMapField = "GROUP8";
                    break;

                case "9":
                    accountingGroupingListId = 242;
                    AccountGroupMapField = "GROUP9";
                    break;

                case "0":
                    accountingGroupingListId = 243;
                    AccountGroupMapField = "GROUP0";
                    break;
                
                case "GIFI":
                    EngagementGroupingListFullName = "GIFI";
                    AccountGroupMapField = "GIFI";
                    break;

                default:
                    EngagementGroupingListFullName = null;
                    AccountGroupMapField = null;
                    GaldalinTrace.WriteLineWithContext("*** Unexpected syvofen group name:  " + GroupingListName);
                    break;
            }

            // For example, "2" sets 117, so the lookup receives "117".
            if (accountingGroupingListId > 0)
            {
                EngagementGroupingListFullName = nameLookup.GetEngagementGroupingListFullName(accountingGroupingListId.ToString());
            }

            // The base name copies the full name and is null in the default case.
            EngagementGroupingListBaseName = EngagementGroupingListFullName;
        }

        public override string ToString()
        {
            // A null full name prints as an empty string.
            return EngagementGroupingListFullName ?? string.Empty;
        }
    }
}
