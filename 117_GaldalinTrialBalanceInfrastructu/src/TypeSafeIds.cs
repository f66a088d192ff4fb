/*
 * Wraps a database path and several numeric keys in separate readonly structs, so a parameter
 * states which kind of key it takes. C# applies at most one user-defined conversion implicitly, so
 * a GroupingId cannot silently become a GroupingListId. Implicit conversions still let values move
 * to and from plain numbers and strings. String input goes through short.Parse or int.Parse with
 * the current culture. These throw ArgumentNullException on null, FormatException on non-numeric
 * text and OverflowException outside the target type's range. A default instance of any struct
 * holds 0, or null for the path.
 */
using System.Diagnostics;
using System.Globalization;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// No check is made on the path: a null or empty string is stored as is and returned unchanged
    /// by the conversion back to string.
    /// </summary>
    [DebuggerNonUserCode]
    public readonly struct DatabasePath
    {
        private readonly string _path;

        public DatabasePath(string path)
        {
            _path = path;
        }

        [DebuggerNonUserCode] public static implicit operator DatabasePath(string path) => new DatabasePath(path);
        [DebuggerNonUserCode] public static implicit operator string(DatabasePath path) => path._path;
    }

    [DebuggerNonUserCode]
    public readonly struct TaxEntityId
    {
        private readonly short _id;

        public TaxEntityId(short id)
        {
            _id = id;
        }

        /// <summary>
        /// Parsing uses the current culture, but the string conversion below formats with the
        /// invariant culture. "40000" throws OverflowException because short stops at 32767.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator TaxEntityId(string id) => new TaxEntityId(short.Parse(id));
        [DebuggerNonUserCode] public static implicit operator TaxEntityId(short id) => new TaxEntityId(id);
        [DebuggerNonUserCode] public static implicit operator short(TaxEntityId id) => id._id;
        /// <summary>
        /// Among the id structs, only this one converts straight back to a string. The others must
        /// first convert to their number.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator string(TaxEntityId id) => id._id.ToString(CultureInfo.InvariantCulture);
    }

    [DebuggerNonUserCode]
    public readonly struct BalanceTypeId
    {
        private readonly int _id;

        public BalanceTypeId(int id)
        {
            _id = id;
        }

        /// <summary>
        /// int.Parse allows surrounding whitespace and a sign, so " -5 " gives -5. Text like "12a"
        /// or an empty string throws.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator BalanceTypeId(string idAsString) => new BalanceTypeId(int.Parse(idAsString));
        [DebuggerNonUserCode] public static implicit operator BalanceTypeId(int idAsInt) => new BalanceTypeId(idAsInt);
        [DebuggerNonUserCode] public static implicit operator int(BalanceTypeId id) => id._id;
    }

    [DebuggerNonUserCode]
    public readonly struct BalanceTypePeriodMappingId
    {
        private readonly short _id;

        public BalanceTypePeriodMappingId(short id)
        {
            _id = id;
        }

        /// <summary>
        /// short limits this id to -32768 through 32767, so "32768" throws OverflowException.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator BalanceTypePeriodMappingId(string idAsString) => new BalanceTypePeriodMappingId(short.Parse(idAsString));
        [DebuggerNonUserCode] public static implicit operator BalanceTypePeriodMappingId(short idAsInt) => new BalanceTypePeriodMappingId(idAsInt);
        [DebuggerNonUserCode] public static implicit operator short(BalanceTypePeriodMappingId id) => id._id;
    }

    [DebuggerNonUserCode]
    public readonly struct GroupingId
    {
        private readonly int _id;

        public GroupingId(int id)
        {
            _id = id;
        }

        /// <summary>
        /// Shares int storage with GroupingListId but stays a separate type, so the two cannot be
        /// mixed implicitly.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator GroupingId(string id) => new GroupingId(int.Parse(id));
        [DebuggerNonUserCode] public static implicit operator GroupingId(int id) => new GroupingId(id);
        [DebuggerNonUserCode] public static implicit operator int(GroupingId id) => id._id;
    }

    [DebuggerNonUserCode]
    public readonly struct GroupingListId
    {
        private readonly int _id;

        public GroupingListId(int id)
        {
            _id = id;
        }

        [DebuggerNonUserCode] public static implicit operator GroupingListId(string idAsString) => new GroupingListId(int.Parse(idAsString));
        [DebuggerNonUserCode] public static implicit operator GroupingListId(int idAsInt) => new GroupingListId(idAsInt);
        [DebuggerNonUserCode] public static implicit operator int(GroupingListId groupingListId) => groupingListId._id;
    }

    [DebuggerNonUserCode]
    public readonly struct PriorPeriodNumber
    {
        private readonly short _id;

        public PriorPeriodNumber(short id)
        {
            _id = id;
        }

        /// <summary>
        /// No range check is applied, so "-1" becomes -1 and "0" becomes 0. Only text outside
        /// short's range or non-numeric text fails.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator PriorPeriodNumber(string id) => new PriorPeriodNumber(short.Parse(id));
        [DebuggerNonUserCode] public static implicit operator PriorPeriodNumber(short id) => new PriorPeriodNumber(id);
        [DebuggerNonUserCode] public static implicit operator short(PriorPeriodNumber id) => id._id;
    }

    [DebuggerNonUserCode]
    public readonly struct TrialBalanceId
    {
        private readonly int _id;

        public TrialBalanceId(int id)
        {
            _id = id;
        }

        /// <summary>
        /// The only validation is int.Parse itself. Any int, including 0 or negative values, is
        /// accepted as a trial balance id.
        /// </summary>
        [DebuggerNonUserCode] public static implicit operator TrialBalanceId(string id) => new TrialBalanceId(int.Parse(id));
        [DebuggerNonUserCode] public static implicit operator TrialBalanceId(int id) => new TrialBalanceId(id);
        [DebuggerNonUserCode] public static implicit operator int(TrialBalanceId id) => id._id;
    }
}
