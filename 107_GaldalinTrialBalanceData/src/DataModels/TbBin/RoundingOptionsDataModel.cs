/*
 * Carries one rounding option row: an identifier, a digit count and a timestamp, each a plain
 * property over a private field.
 */
using Galdalin.Common.Classes;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class RoundingOptionsDataModel
    {
        private int _roundingOptionsIntId;
        /// <summary>
        /// Stored unvalidated, so negative or zero counts are kept as given.
        /// </summary>
        private int _roundingToIntDigits;
        private DateTime _lastUpdatedDtTm;

        public int RoundingOptionsIntId { get => _roundingOptionsIntId; set => _roundingOptionsIntId = value; }
        public int RoundingToIntDigits { get => _roundingToIntDigits; set => _roundingToIntDigits = value; }
        public DateTime LastUpdatedDtTm { get => _lastUpdatedDtTm; set => _lastUpdatedDtTm = value; }
    }
}
