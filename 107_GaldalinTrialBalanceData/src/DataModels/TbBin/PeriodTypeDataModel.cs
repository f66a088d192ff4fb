/*
 * Carries one period type row as plain settable properties backed by private fields, with no
 * validation.
 */
using Galdalin.Common.Classes;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class PeriodTypeDataModel
    {
        /// <summary>
        /// A short, so values range from -32768 to 32767.
        /// </summary>
        private short _periodTypeIntId;
        private string _name;
        private DateTime _lastUpdatedDtTm;

        public short PeriodTypeIntId { get => _periodTypeIntId; set => _periodTypeIntId = value; }
        public string Name { get => _name; set => _name = value; }
        public DateTime LastUpdatedDtTm { get => _lastUpdatedDtTm; set => _lastUpdatedDtTm = value; }
    }
}
