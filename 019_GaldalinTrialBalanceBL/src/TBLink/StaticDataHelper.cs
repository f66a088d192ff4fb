/*
 * Supplies four fixed lookup tables as DataSets, each built by its property on first read and then
 * cached in a static field. Each DataSet holds one table: prior-period labels, type IDs with
 * names, fund levels, or truncation scales. Later reads return the same cached instance, so a
 * change one caller makes to a table is seen by every later caller.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Data;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public static class StaticDataHelper
    {
        public const int TbTypeWriteUp = 2;
        public const int TbTypeConsolidated = 1;
        private static DataSet _priorPeriodData;
        private static DataSet _typeData;
        private static DataSet _fundLevelData;
        private static DataSet _truncateData;

        public static DataSet PriorPeriodData
        {
            get
            {
                if (_priorPeriodData == null) LoadPriorPeriodDataset();
                return _priorPeriodData;
            }
        }

        public static DataSet TypeData
        {
            get
            {
                if (_typeData == null) LoadTypeDataset();
                return _typeData;
            }
        }

        public static DataSet FundLevelData
        {
            get
            {
                if (_fundLevelData == null) LoadFundLevelDataset();
                return _fundLevelData;
            }
        }

        public static DataSet TruncateData
        {
            get
            {
                if (_truncateData == null) LoadTruncateData();
                return _truncateData;
            }
        }

        private static void LoadPriorPeriodDataset()
        {
            // Rows run from Current through the 36th prior period, 37 rows in order, so a row's
            // index equals how many periods back it is.
            _priorPeriodData = new DataSet("Prior Period Combo");
            _priorPeriodData.Tables.Add("Prior Period Combo Only Table");
            _priorPeriodData.Tables[0].Columns.Add("PeriodColumn");

            // Ordinals ending in 1, 2 or 3 need st, nd or rd, except 11 to 13, which the 4 to 20
            // run covers with th; these rows are added by hand between the generated runs.
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "Current" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "1st Prior period" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "2nd Prior period" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "3rd Prior period" });
            PopulateNthPriorPeriod(ref _priorPeriodData, 4, 20);
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "21st Prior period" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "22nd Prior period" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "23rd Prior period" });
            PopulateNthPriorPeriod(ref _priorPeriodData, 24, 30);
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "31st Prior period" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "32nd Prior period" });
            _priorPeriodData.Tables[0].Rows.Add(new object[] { "33rd Prior period" });
            PopulateNthPriorPeriod(ref _priorPeriodData, 34, 36);
        }

        /// <summary>
        /// Appends "{i}th Prior period" for each i from start to end inclusive, e.g. 34 to 36 adds
        /// the 34th, 35th and 36th rows; a start above end adds none.
        /// </summary>
        private static void PopulateNthPriorPeriod(ref DataSet ds, int start, int end)
        {
            for (int i = start; i <= end; i++)
                ds.Tables[0].Rows.Add(new object[] { i + "th Prior period" });
        }
        private static void LoadTypeDataset()
        {
            const int tbTypeAccTypeGrouping = -8;
            const int tbTypeAccClass = -10;
            const int tbTypeAccType = -7;
            const int tbTypeAccDetail = -12;
            const int tbTypeRatioClass = -11;

            _typeData = new DataSet("Type Combo");
            _typeData.Tables.Add("Type Combo Only Table");
            // Columns added without a type default to string, so the int IDs below are stored as
            // text such as "-8".
            _typeData.Tables[0].Columns.Add("ID");
            _typeData.Tables[0].Columns.Add("Name");
            // The primary key on ID lets Rows.Find locate a row, and adding a second row with the
            // same ID throws.
            _typeData.Tables[0].PrimaryKey = new[] { _typeData.Tables[0].Columns["ID"] };
            _typeData.Tables[0].Rows.Add(new object[] { tbTypeAccTypeGrouping, "Account Grouping" });
            _typeData.Tables[0].Rows.Add(new object[] { tbTypeAccType, "Account Type" });
            _typeData.Tables[0].Rows.Add(new object[] { tbTypeAccClass, "Account Class" });
            _typeData.Tables[0].Rows.Add(new object[] { tbTypeRatioClass, "Ratio Class" });
            _typeData.Tables[0].Rows.Add(new object[] { tbTypeAccDetail, "Account Detail" });
        }

        private static void LoadFundLevelDataset()
        {
            _fundLevelData = new DataSet("Fund Level Combo");
            _fundLevelData.Tables.Add("Fund Level Only Table");
            // These untyped columns also hold their IDs, 0 to 3, as strings, but this table has no
            // primary key.
            _fundLevelData.Tables[0].Columns.Add("ID");
            _fundLevelData.Tables[0].Columns.Add("Name");
            _fundLevelData.Tables[0].Rows.Add(new object[] { 0, "None" });
            _fundLevelData.Tables[0].Rows.Add(new object[] { 1, "Fund Type" });
            _fundLevelData.Tables[0].Rows.Add(new object[] { 2, "Fund SubType" });
            _fundLevelData.Tables[0].Rows.Add(new object[] { 3, "Fund" });
        }

        private static void LoadTruncateData()
        {
            _truncateData = new DataSet("Truncate Combo");
            _truncateData.Tables.Add("Truncate Only Table");
            // Unlike the other sets, these columns are typed, so IDs stay integers; each ID equals
            // the count of zeros in its label, e.g. 6 for 1,000,000.
            _truncateData.Tables[0].Columns.Add("ID", typeof(int));
            _truncateData.Tables[0].Columns.Add("Description", typeof(string));
            _truncateData.Tables[0].Rows.Add(new object[] { 0, "[None]" });
            _truncateData.Tables[0].Rows.Add(new object[] { 1, "10" });
            // Only the digit-group separator changes with locale, spaces for French Canada and
            // commas otherwise, with the same IDs; the choice is made once, when the cached set is
            // first built.
            if (Localizer.IsFrenchCanada)
            {
                _truncateData.Tables[0].Rows.Add(new object[] { 3, "1 000" });
                _truncateData.Tables[0].Rows.Add(new object[] { 6, "1 000 000" });
                _truncateData.Tables[0].Rows.Add(new object[] { 9, "1 000 000 000" });
            }
            else
            {
                _truncateData.Tables[0].Rows.Add(new object[] { 3, "1,000" });
                _truncateData.Tables[0].Rows.Add(new object[] { 6, "1,000,000" });
                _truncateData.Tables[0].Rows.Add(new object[] { 9, "1,000,000,000" });
            }
        }
    }
}
