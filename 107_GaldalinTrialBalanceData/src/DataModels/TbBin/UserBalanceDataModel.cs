/*
 * Holds one record pairing trial balance, period type, period number and account identifiers with
 * ten decimal balance values and a last-updated timestamp. Each public property reads and writes
 * its private backing field directly, with no validation, conversion or change tracking, so
 * callers may set fields in any order. Unassigned decimals and identifiers read as 0, and
 * LastUpdatedDtTm reads as DateTime.MinValue.
 */
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Backends.NLog;
using System;
using System.Data.Linq.Mapping;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	/// <summary>
	/// Excluding the class from PostSharp's Log aspect keeps any multicast logging from being woven
	/// into these accessors.
	/// </summary>
	[Log(AttributeExclude = true)]
	public class UserBalanceDataModel
	{
		/// <summary>
		/// The identifier widths differ: this one is a 64-bit long, AccountIntId a 32-bit int, and
		/// both period fields 16-bit shorts that top out at 32767.
		/// </summary>
		private long _TrialBalanceIntId;
		private short _PeriodTypeIntId;
		private short _PeriodIntNo;
		private int _AccountIntId;
		private decimal _UserFloatBalanceOne;
		private decimal _UserFloatBalanceTwo;
		private decimal _UserFloatBalanceThree;
		private decimal _UserFloatBalanceFour;
		private decimal _UserFloatBalanceFive;
		private decimal _UserFloatBalanceSix;
		private decimal _UserFloatBalanceSeven;
		private decimal _UserFloatBalanceEight;
		private decimal _UserFloatBalanceNine;
		private decimal _UserFloatBalanceTen;
		private DateTime _LastUpdatedDtTm;

		public long TrialBalanceIntId { get => _TrialBalanceIntId; set => _TrialBalanceIntId = value; }
		public short PeriodTypeIntId { get => _PeriodTypeIntId; set => _PeriodTypeIntId = value; }
		public short PeriodIntNo { get => _PeriodIntNo; set => _PeriodIntNo = value; }
		public int AccountIntId { get => _AccountIntId; set => _AccountIntId = value; }
		/// <summary>
		/// The ten balance slots are independent; nothing here sums, rounds or relates them.
		/// </summary>
		public decimal UserFloatBalanceOne { get => _UserFloatBalanceOne; set => _UserFloatBalanceOne = value; }
		public decimal UserFloatBalanceTwo { get => _UserFloatBalanceTwo; set => _UserFloatBalanceTwo = value; }
		public decimal UserFloatBalanceThree { get => _UserFloatBalanceThree; set => _UserFloatBalanceThree = value; }
		public decimal UserFloatBalanceFour { get => _UserFloatBalanceFour; set => _UserFloatBalanceFour = value; }
		public decimal UserFloatBalanceFive { get => _UserFloatBalanceFive; set => _UserFloatBalanceFive = value; }
		public decimal UserFloatBalanceSix { get => _UserFloatBalanceSix; set => _UserFloatBalanceSix = value; }
		public decimal UserFloatBalanceSeven { get => _UserFloatBalanceSeven; set => _UserFloatBalanceSeven = value; }
		public decimal UserFloatBalanceEight { get => _UserFloatBalanceEight; set => _UserFloatBalanceEight = value; }
		public decimal UserFloatBalanceNine { get => _UserFloatBalanceNine; set => _UserFloatBalanceNine = value; }
		public decimal UserFloatBalanceTen { get => _UserFloatBalanceTen; set => _UserFloatBalanceTen = value; }
		public DateTime LastUpdatedDtTm { get => _LastUpdatedDtTm; set => _LastUpdatedDtTm = value; }
	}
}
