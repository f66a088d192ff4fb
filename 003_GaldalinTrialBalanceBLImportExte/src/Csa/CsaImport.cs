/*
 * Exposes CSA import operations through ICsaImport and IExternalImport by forwarding most
 * properties and methods to a single CsaImportInner object that the constructor creates. Import
 * settings, grouping lists, account mappings and the engagement and CSA databases all live in that
 * inner object, so this class holds no import state of its own. Password checks and XML export use
 * the inner object's CsaData.DataSource with the static CsaPassword and CsaXmlExporter helpers.
 * Close and Dispose release the inner object and set the field to null, after which any member
 * that reaches _inner throws.
 */
using System;
using System.Windows.Forms;
using Galdalin.Diagnostics.Logging;
using Galdalin.Diagnostics.Logging.PostSharp;
using Galdalin.TrialBalance.Infrastructure.Utilitys;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Forms;
using Galdalin.TrialBalance.TrialBalanceStructure;
using Galdalin.TrialBalanceStructure.Infrastructure.TbStructureHelper;
using Galdalin.TrialBalance.Infrastructure.SMARTEngagementHeaderHelpers;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data;
using Galdalin.TrialBalance.BL.ImportExternal.Csa;
using Galdalin.TrialBalance.BL.TbCommon;
using Galdalin.TrialBalance.BL.ImportExternal.Csa.ClientVersionMapping;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.BL.ImportExternal.CSA_XSD;
using System.Xml.Serialization;
using Galdalin.TrialBalanceStructure.Bl.TbSructureCfgHelper;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa
{
    /// <summary>
    /// Thin wrapper around CsaImportInner. Each catch block rethrows with a bare throw, so callers
    /// get the original exception and stack trace unchanged.
    /// </summary>
    public class CsaImport : ICsaImport, IExternalImport, IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool) so that a second Dispose call skips cleanup.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The only link to the import state. It is created in the constructor and becomes null
        /// after Close, which every forwarding member depends on.
        /// </summary>
        private CsaImportInner _inner;
        /// <summary>
        /// Creates the inner object eagerly, so any failure in CsaImportInner's constructor comes
        /// out of this constructor.
        /// </summary>
        public CsaImport()
        {
            try
            {
                this._inner = new CsaImportInner();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// The value is stored in the inner object, not here, so it lasts until Close.
        /// SetImportOption writes through this same setter.
        /// </summary>
        public int ImportOption
        {
            get
            {
                try
                {
                    return this._inner.ImportOption;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.ImportOption = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public int NumPeriodsPerYear
        {
            get
            {
                try
                {
                    return this._inner.NumPeriodsPerYear;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.NumPeriodsPerYear = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Settable as well as readable. The count lives in the inner object, so a value assigned
        /// here replaces whatever the inner object holds.
        /// </summary>
        public int NumberOfAccountsImported
        {
            get
            {
                try
                {
                    return this._inner.NumberOfAccountsImported;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.NumberOfAccountsImported = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public string BalanceType
        {
            get
            {
                try
                {
                    return this._inner.BalanceType;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.BalanceType = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public int PriorPeriods
        {
            get
            {
                try
                {
                    return this._inner.PriorPeriods;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.PriorPeriods = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public bool IsNewRounding
        {
            get
            {
                try
                {
                    return this._inner.IsNewRounding;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.IsNewRounding = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public bool IsRounding
        {
            get
            {
                try
                {
                    return this._inner.IsRounding;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.IsRounding = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Like the other rounding properties below, this passes straight through to the inner
        /// object with no range check at this level.
        /// </summary>
        public int RoundDegree
        {
            get
            {
                try
                {
                    return this._inner.RoundDegree;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.RoundDegree = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public string RoundingAccID
        {
            get
            {
                try
                {
                    return this._inner.RoundingAccID;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.RoundingAccID = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public string RoundingAccDesc
        {
            get
            {
                try
                {
                    return this._inner.RoundingAccDesc;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.RoundingAccDesc = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Kept as a string in the inner object. No parsing or formatting happens in this wrapper.
        /// </summary>
        public string RoundingAmountAsString
        {
            get
            {
                try
                {
                    return this._inner.RoundingAmountAsString;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._inner.RoundingAmountAsString = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Tests whether another process holds the file by trying to open it for read and write
        /// with FileShare.None. It does not touch _inner, so it still works after Close.
        /// </summary>
        public bool IsLocked(string filename)
        {
            try
            {
                // The stream is only opened and disposed at once, so a successful test releases
                // the file straight away and writes nothing.
                using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                {
                    return false;
                }
            }
            catch
            {
                // Every exception maps to true, so a missing file, a bad path or an access-denied
                // error is also reported as locked.
                return true;
            }
        }

        /// <summary>
        /// Calls GetGroupingLists on each read, so each read returns whatever the inner object
        /// produces at that moment rather than a cached array.
        /// </summary>
        public string[] GroupingLists
        {
            get
            {
                try
                {
                    return _inner.GetGroupingLists();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Both indexes go to the inner object unchecked. Any range check on them happens in
        /// CsaImportInner.
        /// </summary>
        public void BuildMappingForGroupingList(int engSelIndex, int casSelIndex)
        {
            try
            {
                _inner.BuildMappingForGroupingList(engSelIndex, casSelIndex);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The result depends on mapping state in the inner object, such as that built by
        /// BuildMappingForGroupingList.
        /// </summary>
        public string[,] GroupingsForActiveGroupingLists
        {
            get
            {
                try
                {
                    return _inner.GroupingsForActiveGroupingLists;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner object's string result unchanged.
        /// </summary>
        public string RenameDuplicateGroupingLists()
        {
            try
            {
                return _inner.RenameDuplicateGroupingLists();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public string[,] ChartAccount()
        {
            try
            {
                return _inner.ChartAccount();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public string[,] AcctLinks
        {
            get
            {
                try
                {
                    return _inner.AcctLinks;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public string[,] GetTaxGroupings(string strFieldNames)
        {
            try
            {
                return _inner.GetTaxGroupings(strFieldNames);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public string[,] GetMappedAccounts(int groupingListIndex)
        {
            try
            {
                return _inner.GetMappedAccounts(groupingListIndex);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The public name differs from the inner method it calls, InsertCsaAccountGroups.
        /// </summary>
        public void InsertCsaAccountGroupingList()
        {
            try
            {
                _inner.InsertCsaAccountGroups();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public string[,] GroupingListNamePairs
        {
            get
            {
                try
                {
                    return _inner.GroupingListNamePairs;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-only. It reads the inner object's m_strAccGrpName field directly instead of going
        /// through a property.
        /// </summary>
        public string CsaAccountGroupingListName
        {
            get
            {
                try
                {
                    return _inner.m_strAccGrpName;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the other members, this catch does not bind the exception, but it also rethrows
        /// unchanged.
        /// </summary>
        public bool ImportAccountsAndGroupings()
        {
            try
            {
                return _inner.ImportAccountsAndGroupings();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the server name, database name and trial balance id straight through and returns
        /// the inner object's success flag.
        /// </summary>
        public bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, int trialBalanceIntId)
        {
            try
            {
                return _inner.OpenEngagementDatabases(sqlComputerName, binDatabaseName, trialBalanceIntId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Goes through the ImportOption property rather than _inner, so both routes store the
        /// value in the same place.
        /// </summary>
        public void SetImportOption(int nImportOption)
        {
            try
            {
                this.ImportOption = nImportOption;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the inner object's result for the given file path.
        /// </summary>
        public bool OpenCsaDatabase(string sFile)
        {
            try
            {
                return _inner.OpenCsaDatabase(sFile);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false without calling the exporter when the inner object has no CsaData.
        /// Otherwise the result comes from CsaXmlExporter.ExportToXml.
        /// </summary>
        public bool ExportToXML(string sFilepath)
        {
            try
            {
                if (_inner.CsaData != null)
                {
                    return CsaXmlExporter.ExportToXml(sFilepath, _inner.CsaData.DataSource);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// A missing CsaData is treated as not protected and returns false.
        /// </summary>
        public bool IsPasswordProtected()
        {
            try
            {
                if (_inner.CsaData != null)
                {
                    return CsaPassword.IsPasswordProtected(_inner.CsaData.DataSource);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike IsPasswordProtected and DoesPasswordMatch, this method does not check CsaData for
        /// null, so a CSA data source must be loaded before it is called.
        /// </summary>
        public int PromptForPassword()
        {
            try
            {
                CsaDataAccess csaData = _inner.CsaData;
                // The CsaData property is read a second time here instead of using the local
                // csaData. Both reads refer to the same inner object.
                if (!CsaPassword.IsPasswordProtected(_inner.CsaData.DataSource))
                {
                    // An unprotected source returns 1 without showing any prompt.
                    return 1;
                }

                // The helper's result is cast to int, so callers get its numeric value.
                return (int)CsaPassword.PromptForPassword(csaData.DataSource);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Idempotent. Once _inner is null, later Close calls do nothing.
        /// </summary>
        public void Close()
        {
            try
            {
                if (_inner != null)
                {
                    _inner.Dispose();
                    // Clearing the field is what makes a repeated Close safe. It also means any
                    // later forwarding call fails on the null reference.
                    _inner = null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs cleanup through the protected overload and then tells the garbage collector to skip
        /// finalization for this object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Subclasses can override this to add cleanup, and should call the base method.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            try
            {
                if (!_disposed)
                {
                    // Close runs only on the managed path. When the flag is false, only _disposed
                    // is set.
                    if (disposeManagedResources)
                    {
                        this.Close();
                    }

                    // This is set even if disposeManagedResources was false, so a later
                    // Dispose(true) will not call Close.
                    _disposed = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false when no CsaData is loaded, without calling CsaPassword. Otherwise the
        /// comparison is done by CsaPassword.DoesPasswordMatch on the data source.
        /// </summary>
        public bool DoesPasswordMatch(string password)
        {
            try
            {
                if (_inner.CsaData != null)
                {
                    return CsaPassword.DoesPasswordMatch(password, _inner.CsaData.DataSource);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
