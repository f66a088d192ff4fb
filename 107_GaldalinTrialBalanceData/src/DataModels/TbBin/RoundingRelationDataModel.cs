/*
 * Carries one rounding relation row keyed to a rounding option identifier, pairing a float
 * difference with an apply string; properties pass values through to private fields unchanged.
 */
using Galdalin.Common.Classes;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class RoundingRelationDataModel
    {
        private int _roundingOptionIntId;
        private int _roudningRelationIntId;
        /// <summary>
        /// A float keeps about seven significant digits, so finer differences are stored
        /// approximately.
        /// </summary>
        private float _floatDifference;
        private string _apply;
        private DateTime _lastUpdatedDtTm;

        public int RoundingOptionIntId { get => _roundingOptionIntId; set => _roundingOptionIntId = value; }
        public int RoudningRelationIntId { get => _roudningRelationIntId; set => _roudningRelationIntId = value; }
        public float FloatDifference { get => _floatDifference; set => _floatDifference = value; }
        public string Apply { get => _apply; set => _apply = value; }
        public DateTime LastUpdatedDtTm { get => _lastUpdatedDtTm; set => _lastUpdatedDtTm = value; }
    }
}
