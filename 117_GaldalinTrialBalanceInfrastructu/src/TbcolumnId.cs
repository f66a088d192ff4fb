/*
 * Wraps an integer trial balance column id with implicit conversions from int and string and to
 * int, plus equality that also matches plain ints. GetColumnId maps a period and balance type to a
 * column id: period 0 uses the balance type's own enum value, and higher periods fall into a range
 * starting at the RangeStart constant for that type.
 */
using System;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class TbcolumnId : IEquatable<TbcolumnId>
    {
        private readonly int _id;

        public TbcolumnId(int value)
        {
            _id = value;
        }

        public static implicit operator int(TbcolumnId tbcolumnId)
        {
            // A null id converts to 0 instead of throwing.
            return (null == tbcolumnId) ? 0 : tbcolumnId._id;
        }

        public bool Equals(TbcolumnId other)
        {
            return other != null && _id == other._id;
        }

        /// <summary>
        /// Starts are spaced 40 apart, so period indexes 1 to 40 stay inside one balance type's
        /// range.
        /// </summary>
        public class RangeStart
        {
            public const int  Current = 0;
            public const int Beginning = 80;
            public const int Unadjusted = 120;
            public const int Adjusted = 160;
            public const int Final = 200;
            public const int FederalTax = 240;
            public const int StateTax = 280;
        }
        
        public static int GetStartColumnIdForPriorPeriods(BalanceTypeIndex balanceType)
        {
            switch (balanceType)
            {
                case BalanceTypeIndex.Beginning: return RangeStart.Beginning;
                case BalanceTypeIndex.Unadjusted: return RangeStart.Unadjusted;
                case BalanceTypeIndex.Adjusted: return RangeStart.Adjusted;
                case BalanceTypeIndex.Final: return RangeStart.Final;
                case BalanceTypeIndex.FederalTax: return RangeStart.FederalTax;
                case BalanceTypeIndex.StateTax: return RangeStart.StateTax;
                default: return 0;
            }
        }
        
        public static int GetColumnId(int periodIndex, BalanceTypeIndex balanceType)
        {
            // Example: periodIndex 3 with Adjusted gives 160 + 3 - 1 = 162; periodIndex 0 returns
            // (int)balanceType unchanged.
            return (int) ((periodIndex > 0)
                    ? (BalanceTypeIndex) (GetStartColumnIdForPriorPeriods(balanceType) + periodIndex - 1)
                    : balanceType);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TbcolumnId(string idAsString)
        {
            int id;
            // Null or unparsable strings become id 0.
            return new TbcolumnId(int.TryParse(idAsString, out id) ? id : 0);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TbcolumnId(int id)
        {
            return new TbcolumnId(id);
        }

        public override bool Equals(object obj)
        {
            // A boxed int is compared directly with _id; anything else goes to the typed Equals,
            // which is true only for a TbcolumnId with the same id.
            return obj is int ? _id == (int) obj : Equals(obj as TbcolumnId);
        }
        
        public override int GetHashCode()
        {
            return _id;
        }

        public static bool operator ==(TbcolumnId left, TbcolumnId right)
        {
            // Static object.Equals is true for two nulls or the same reference and false when just
            // one side is null, so these operators never dereference null.
            return Equals(left, right);
        }

        public static bool operator !=(TbcolumnId left, TbcolumnId right)
        {
            return !Equals(left, right);
        }

        public static bool operator ==(TbcolumnId left, int right)
        {
            return Equals(left, new TbcolumnId(right));
        }

        public static bool operator !=(TbcolumnId left, int right)
        {
            return !Equals(left, new TbcolumnId(right));
        }

        public static bool operator ==(int left, TbcolumnId right)
        {
            return Equals(new TbcolumnId(left), right);
        }

        public static bool operator !=(int left, TbcolumnId right)
        {
            return !Equals(new TbcolumnId(left), right);
        }
    }
}
