// Stands in for Galdalin.TrialBalance.BL.ImportExternal.Csa.CsaImportInner, the CSA client-file importer that 003's
// CsaImport forwards every member to (and 002's ComCsaImport, ProgID ...ComServer32.CSImport, wraps). It is declared
// nowhere in the tree. What its neighbours describe is real here: its base ExternalImport (options, rounding, the
// engagement tables on SQL Server, grouping mapping and renaming); the client file read through 003's CsaDataAccess (a
// .WSZ unpacked by CsaWszUncompressor, then the Jet database read by the scripts of the embedded CSAScripts.xml, which
// is not in the tree, so no script runs, and the grouping schedules; Mono has no OleDb, so the read stops there); the
// chart of accounts, tax codes and grouping schedules of what was read. How CSA's accounts, balances, account groups and
// grouping codes become the engagement's is described nowhere, so those members say that it is not in this build.
using System;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.BL.ImportExternal.Common;
using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa
{
    internal class CsaImportInner : ExternalImport, IDisposable
    {
        /// <summary>The name of the grouping list made from CSA's account groups (InsertCsaAccountGroups).</summary>
        internal string m_strAccGrpName = string.Empty;

        public CsaImportInner()
        {
            _groupingLists = new System.Collections.Generic.List<IGroupingListInfo>();
        }

        /// <summary>The open client file's data; null until OpenCsaDatabase has read one.</summary>
        public CsaDataAccess CsaData { get; private set; }

        public string BalanceType { get; set; }

        public int NumPeriodsPerYear { get; set; }

        public int PriorPeriods { get; set; }

        public bool OpenCsaDatabase(string fileName)
        {
            var csaData = new CsaDataAccess();
            var file = CsaWszUncompressor.UnCompressFile(fileName);
            csaData.LoadCsaInfoDataSet(file);
            csaData.LoadCsaGroupingsDataSet(file);
            CsaData = csaData;
            if (csaData.DataSource.ClientGL.Rows.Count > 0)
                NumPeriodsPerYear = (int)csaData.DataSource.ClientGL.Rows[0]["Number_of_Periods_in_Year"];
            return true;
        }

        /// <summary>The client's grouping schedules (Grouping_schedules descriptions), in the order read.</summary>
        public string[] GetGroupingLists()
        {
            var groupings = CsaData?.CsaInfoGroupingsDs.Tables["Groupings"];
            return groupings == null
                ? new string[0]
                : groupings.Rows.Cast<DataRow>().Select(r => r["GroupListDescription"].ToString()).Distinct().ToArray();
        }

        /// <summary>Account number and description of each client account.</summary>
        public string[,] ChartAccount()
        {
            return TwoDimensionalArrayConverter.ConvertTo2DArray(
                OpenAccounts().Select(r => new[] { r["AccountNumber"].ToString(), r["AccountDescription"].ToString() }).ToList(), 2);
        }

        /// <summary>Account number and CSA tax code of each account that has one.</summary>
        public string[,] AcctLinks =>
            TwoDimensionalArrayConverter.ConvertTo2DArray(OpenAccounts().Where(r => r["CSATaxCode"].ToString().Trim().Length > 0)
                .Select(r => new[] { r["AccountNumber"].ToString(), r["CSATaxCode"].ToString() }).ToList(), 2);

        /// <summary>The distinct values the accounts hold in the given field (e.g. CSATaxCode).</summary>
        public string[,] GetTaxGroupings(string strFieldNames)
        {
            return TwoDimensionalArrayConverter.ConvertTo2DArray(OpenAccounts().Select(r => r[strFieldNames].ToString().Trim())
                .Where(v => v.Length > 0).Distinct().Select(v => new[] { v }).ToList(), 1);
        }

        public string[,] GetMappedAccounts(int groupingListIndex) => throw NotInThisBuild();

        public void InsertCsaAccountGroups() => throw NotInThisBuild();

        public bool ImportAccountsAndGroupings() => throw NotInThisBuild();

        public void Dispose()
        {
            DisposeEngagementDatabaseResources();
            CsaData = null;
        }

        private System.Collections.Generic.IEnumerable<DataRow> OpenAccounts()
        {
            if (CsaData == null)
                throw new InvalidOperationException("No CSA client file is open.");
            return CsaData.DataSource.Accounts.Rows.Cast<DataRow>();
        }

        private static Exception NotInThisBuild() =>
            new NotSupportedException("Turning CSA accounts, balances and groupings into the engagement's is not in this build.");
    }
}
