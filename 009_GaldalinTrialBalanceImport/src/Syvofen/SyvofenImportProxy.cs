/*
 * Wraps a Syvofen import object behind the shared third-party proxy base. It turns the object's
 * array results into lists, forwards settings to it and passes period and rounding choices through
 * `Configure`. `Create` builds the underlying object through the base factory and sets its
 * database paths. Callers then open the client and engagement databases, read entities, groupings
 * and periods, and configure the import. `Close` or `Dispose` releases the object and clears the
 * reference, so members that forward to it can't be used afterwards.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataSource;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.ThirdParty;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static Galdalin.TrialBalance.Import.ThirdParty.ThirdPartyImportProxy;
using System.Runtime.CompilerServices;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    public class SyvofenImportProxy : ThirdPartyImportProxy, ISyvofenImportProxy
    {
        /// <summary>
        /// Makes `Dispose(bool)` act only once, so `Close` runs at most once through disposal.
        /// </summary>
        private bool _disposed = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ISyvofenImport _syvofenImport;
        public ISyvofenImport SyvofenImport
        {
            get
            {
                return _syvofenImport;
            }
            private set
            {
                _syvofenImport = value;
            }
        }

        /// <summary>
        /// The base keeps its own reference to the same object, and this typed copy reaches the
        /// Syvofen-specific members.
        /// </summary>
        public SyvofenImportProxy(ISyvofenImport thirdPartyImport) : base(thirdPartyImport)
        {
            SyvofenImport = thirdPartyImport;
        }

        /// <summary>
        /// Write-only setters forward straight to the wrapped object, with nothing stored here.
        /// </summary>
        public string AoConvertMdbPath
        {
            set
            {
                SyvofenImport.AoConvertMdbPath = value;
            }
        }

        public string AoptxMdbPath
        {
            set
            {
                SyvofenImport.AoptxMdbPath = value;
            }
        }

        public string EntityName
        {
            set
            {
                SyvofenImport.EntityName = value;
            }
        }

        public string ImportTypeOption
        {
            get
            {
                return SyvofenImport.ImportTypeOption;
            }
            set
            {
                SyvofenImport.ImportTypeOption = value;
            }
        }

        /// <summary>
        /// Each row of the two-column array becomes one pair, with column 0 as the external name
        /// and column 1 as the engagement name. A 3x2 array has upper bound 2, so rows 0 to 2 give
        /// three pairs. A null or empty array gives an empty list, and each get builds a new list.
        /// </summary>
        public List<GroupingListNamePair> GroupingListNamePairs
        {
            get
            {
                var list = new List<GroupingListNamePair>();
                var arrayStringPairs = SyvofenImport.GroupingListNamePairs;
                if (arrayStringPairs != null && arrayStringPairs.Length > 0)
                {
                    for(var i = 0; i <= arrayStringPairs.GetUpperBound(0); i++)
                    {
                        list.Add(new GroupingListNamePair()
                        {
                            ExternalGroupingListName = arrayStringPairs[i, 0],
                            EngagementGroupingListName = arrayStringPairs[i, 1],
                        });
                    }
                }
                return list;
            }
        }

        public List<string> AvailablePeriodSequences()
        {
            string[] availablePeriods = SyvofenImport.AvailablePSeq();
            // A null array becomes an empty list, so callers need no null check.
            return (availablePeriods == null) ? new List<string>() : availablePeriods.ToList<string>();
        }

        public List<string> CurrentPeriodSequence(int lIndex)
        {
            string[] availablePeriods = SyvofenImport.CurrentPSeq(lIndex);
            return (availablePeriods == null) ? new List<string>() : availablePeriods.ToList<string>();
        }

        public List<string> Entities()
        {
            List<string> list = new List<string>();
            string[,] entityArray = SyvofenImport.EntityArray();

            if (entityArray != null && entityArray.Length > 0)
            {
                // Only column 1 of each row is kept, trimmed, so an array with N rows gives N
                // names.
                for (int i = 0; i <= entityArray.GetUpperBound(0); i++)
                {
                    list.Add(entityArray[i, 1].Trim());
                }
            }

            return list;
        }

        public bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, long trialBalanceIntId)
        {
            // The id is narrowed with an int cast, and the call goes through the `IExternalImport`
            // interface.
            return ((IExternalImport)SyvofenImport).OpenEngagementDatabases(sqlComputerName, binDatabaseName, (int)trialBalanceIntId);
        }

        public List<string> GetGroupingLists()
        {
            string[] groupings = SyvofenImport.GetGroupingLists();
            return (groupings == null) ? new List<string>() : groupings.ToList<string>();
        }

        public int GetGroupingTaxYear() 
        {
            try
            {
                string taxYear = SyvofenImport.GroupingTaxYear;
                int lYear = 0;
                // Any text that doesn't parse, and any exception from the getter, yields 0. For
                // example, "12" gives 12 and "abc" gives 0.
                return (int.TryParse(taxYear, out int res)) ? res : lYear;
            }
            catch { return 0; }
        }

        public string GetTaxCodeDescription(string sTaxCode, int lEntity)
        {
            string[,] codeDescriptions = SyvofenImport.GetTaxCodeDescript(sTaxCode, lEntity);
            // Only the first cell is returned, and a null or empty result gives an empty string.
            return (codeDescriptions != null && codeDescriptions.Length > 0) ? codeDescriptions[0, 0] : string.Empty;
        }

        public bool OpenSyvofenDatabase(string clientFilePath)
        {
            // The file name has to be set first, because the open call takes no arguments and
            // reads it from the object.
            SyvofenImport.FileName = clientFilePath;
            return SyvofenImport.OpenSyvofenDatabases();
        }

        public void SetParentWindow(int hwndParent)
        {
            SyvofenImport.SetParentWindow(hwndParent);
        }

        public void SetSequence(int pSeq, int fSeq)
        {
            SyvofenImport.SetSequence(pSeq, fSeq);
        }

        public List<string> TaxYears(int vendorId)
        {
            List<string> list = new List<string>();
            string[,] taxYearArray = SyvofenImport.TaxYear(vendorId);

            if (taxYearArray != null && taxYearArray.Length > 0)
            {
                // Unlike `Entities`, this keeps column 0 of each row, trimmed.
                for (int i = 0; i <= taxYearArray.GetUpperBound(0); i++)
                {
                    list.Add(taxYearArray[i, 0].Trim());
                }
            }

            return list;
        }

        public void Configure(ISyvofenImportRequest request)
        {
            // Append maps to option 0, and replace maps to option 1.
            ImportOption = (request.Append) ? (ushort)0 : (ushort)1;
            // Rounding is on only for a positive degree: 2 turns it on, while 0 or a negative
            // value turns it off. The degree is copied either way.
            IsRounding = request.RoundingDegree > 0;
            RoundingDegree = request.RoundingDegree;
            RoundingAccountId = request.RoundingAccountId;
            RoundingAccountDescription = request.RoundingAccountDescription;
            // Start and final periods go to the wrapped object as the period and final sequence.
            SetSequence(request.StartPeriod, request.FinalPeriod);
        }

        public static SyvofenImportProxy Create(ProxyType proxyType)
        {
            // The cast yields null when the created object does not implement ISyvofenImport, and
            // the setters in the initializer would then fail on first use.
            var proxy = CreateRealExternalImportObject(proxyType, "Galdalin.TrialBalance.ComServer32.CWImport", "Galdalin.TrialBalance.BL.ImportExternal.Syvofen.SyvofenImport") as ISyvofenImport;
            // The object gets its two database paths from `GlobalPaths`, and the import type and
            // entity name start empty.
            return new SyvofenImportProxy(proxy)
            {
                AoptxMdbPath = GlobalPaths.AoptxMdbPath,
                AoConvertMdbPath = GlobalPaths.AoConvertMdbPath,
                ImportTypeOption = string.Empty,
                EntityName = string.Empty
            };
        }

        public void Close()
        {
            // The null check and the reset below make a second `Close` a no-op.
            if (SyvofenImport != null)
            {
                ((IExternalImport)SyvofenImport).Close();
                SyvofenImport = null;
            }
        }

        // IDisposable
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that finalization isn't needed, since cleanup has already run.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (!_disposed)
            {
                // `Close` runs only on the call from `Dispose()`. With false, the object is just
                // marked disposed.
                if (disposeManagedResources)
                {
                    //Managed resources to be disposed
                    Close();
                }

                _disposed = true;
            }
        }
    }
}
