/*
 * Describes a period frequency built from a short code, giving its display name, the number of
 * months per period and which period number follows a given one. A static table maps each of the
 * four named sequences to its months, and any other sequence has no entry there. Display and
 * sorting both use the name.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities.Enums;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Entities
{
    internal class PeriodSequenceTypeEntity : IPeriodSequenceTypeEntity, IComparable
    {
        static PeriodSequenceTypeEntity()
        {
            _monthsInPeriod = new Dictionary<PeriodSequence, int>
            {
                {PeriodSequence.Annually, 12},
                {PeriodSequence.SemiAnnually, 6},
                {PeriodSequence.Quarterly, 3},
                {PeriodSequence.Monthly, 1}
            };
        }

        [Log]
        public PeriodSequenceTypeEntity(short sequence)
        {
            try
            {
                Sequence = (PeriodSequence)sequence;
            }
            catch
            {
                Sequence = PeriodSequence.Unknown;
            }
        }


        public PeriodSequence Sequence
        {
            [Log]
            get { return _sequence; }
            private set { _sequence = value; }
        }

        public string Name
        {
            [Log]
            get
            {
                switch (Sequence)
                {
                    case PeriodSequence.Annually     : return "Annually";
                    case PeriodSequence.SemiAnnually : return "Semi - annually";
                    case PeriodSequence.Quarterly    : return "Quarterly";
                    case PeriodSequence.Monthly      : return "Monthly";
                    // Any sequence outside the four named ones gets an empty name, so such
                    // entities sort ahead of all named ones in CompareTo.
                    default : return String.Empty;
                }
            }
        }

        public int MonthsInPeriod
        {
            // Only the four sequences in the table have a value; any other Sequence makes the
            // dictionary indexer throw KeyNotFoundException.
            [Log]
            get { return _monthsInPeriod[Sequence]; }
        }


        [Log]
        public override string ToString()
        {
            return Name;
        }

        [Log]
        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }

        [Log]
        public int GetNextPeriod(int currentPeriod)
        {
            // Periods are numbered from 1 and wrap around, so Quarterly after 2 gives 3 and after
            // 4 gives 4 % 4 + 1 = 1, while Monthly after 12 gives 1; Annually and unknown
            // sequences always give 1.
            switch (Sequence)
            {
                case PeriodSequence.Annually     : return 1;
                case PeriodSequence.SemiAnnually : return (currentPeriod % 2) + 1;
                case PeriodSequence.Quarterly    : return (currentPeriod % 4) + 1;
                case PeriodSequence.Monthly      : return (currentPeriod % 12) + 1;
                default : return 1;
            }
        }


        private PeriodSequence _sequence;

        private static readonly Dictionary<PeriodSequence, int> _monthsInPeriod;
    }
}
