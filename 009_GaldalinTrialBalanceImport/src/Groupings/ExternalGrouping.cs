/*
 * Holds one external grouping as four plain strings (a tag, a group index, a subgroup index and a
 * description), exposed through read-write properties that do no checking.
 */
using System.Diagnostics;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class ExternalGrouping
    {
        /// <summary>
        /// The backing fields are hidden from the debugger's variable window, so only the
        /// properties appear when an instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _tag;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _groupIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _subgroupIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _description;
        internal string Tag { get { return _tag; } set { _tag = value; } }
        internal string GroupIndex { get { return _groupIndex; } set { _groupIndex = value; } }
        internal string SubgroupIndex { get { return _subgroupIndex; } set { _subgroupIndex = value; } }
        internal string Description { get { return _description; } set { _description = value; } }
    }
}
