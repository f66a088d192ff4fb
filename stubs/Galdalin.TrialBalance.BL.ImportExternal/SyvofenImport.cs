// Stands in for Galdalin.TrialBalance.BL.ImportExternal.Syvofen.SyvofenImport, the Syvofen client-file importer that
// 002's ComSyvofenImport (ProgID ...ComServer32.CWImport) wraps and 009's SyvofenImportProxy creates in process by this
// type name. It is declared nowhere in the tree: 003 holds only its helpers (SyvofenGroupingListInfo, BalanceAdjustment)
// and its base, ExternalImport, which gives the options, rounding, engagement tables, grouping mapping and renaming.
// Nothing in the tree describes the Syvofen client files, and no served package reads them, so opening one reports that
// the reader is not in this build (ComSyvofenImport shows that and answers false), and the members that read the opened
// file say that no file is open. The engagement side (SQL Server) and the AOPTX tax years are the real ones.
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.ImportExternal.Common;
using Galdalin.TrialBalance.BL.Interfaces;

namespace Galdalin.TrialBalance.BL.ImportExternal.Syvofen
{
    public class SyvofenImport : ExternalImport, ISyvofenImport, IDisposable
    {
        // The first and last period to import (SetSequence); the import that reads them is not in this build.
        private int _startPeriod;
        private int _finalPeriod;

        public SyvofenImport()
        {
            _groupingLists = new System.Collections.Generic.List<IGroupingListInfo>();
        }

        public string ImportTypeOption { get; set; }
        public string FileName { get; set; }
        public string AoConvertMdbPath { get; set; }
        public string EntityName { get; set; }
        public string AoptxMdbPath { get; set; }
        public string GroupingTaxYear => throw NoFileOpen();
        public string[,] M3AcctLinks => throw NoFileOpen();
        public string[,] AcctLinks => throw NoFileOpen();

        public void SetSequence(int pSeq, int fSeq)
        {
            _startPeriod = pSeq;
            _finalPeriod = fSeq;
        }

        public bool OpenSyvofenDatabases()
        {
            GaldalinTrace.WriteLine("Syvofen client file " + FileName + ": no reader for it in this build");
            throw new NotSupportedException("The Syvofen client file '" + FileName + "' cannot be read: the Syvofen file reader is not in this build.");
        }

        public string[] GetGroupingLists() => _groupingLists.Select(l => l.ToString()).ToArray();

        public string[] AvailablePSeq() => throw NoFileOpen();

        public string[] CurrentPSeq(int lIndex) => throw NoFileOpen();

        /// <summary>The tax years the AOPTX data has for the vendor, one a row.</summary>
        public string[,] TaxYear(int lVendorID)
        {
            using (var context = Context.Instance)
            {
                var years = context.GetTaxVendor((short)lVendorID).Years.Select(y => y.Year.ToString()).ToArray();
                var result = new string[years.Length, 1];
                for (var i = 0; i < years.Length; i++)
                    result[i, 0] = years[i];
                return result;
            }
        }

        public string[,] ChartAccount() => throw NoFileOpen();

        public string[,] GetTaxGroupings(string fieldName) => throw NoFileOpen();

        public string[,] GetTaxCodeDescript(string sTaxCode, int lEntity) => throw NoFileOpen();

        public string[,] GetMappedAccounts(int groupingListIndex) => throw NoFileOpen();

        public string[,] EntityArray() => throw NoFileOpen();

        public bool ImportAccountsAndGroupings() => throw NoFileOpen();

        public void Close() => DisposeEngagementDatabaseResources();

        public void Dispose() => Close();

        private Exception NoFileOpen() => new InvalidOperationException("No Syvofen client file is open: the Syvofen file reader is not in this build.");
    }
}
