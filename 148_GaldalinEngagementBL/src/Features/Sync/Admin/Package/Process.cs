/*
 * Runs an admin package sync between a local and a remote data layer. Execute connects both data
 * layers and both product sync processes, and then validates. When creating a package, validation
 * first writes a property table to the remote side. It then syncs firm tables and admin
 * information, and records history and a log. Failures are recorded and rethrown; the history and
 * log writers swallow their own errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;
using TrialBalanceSyncProcess = Galdalin.TrialBalance.Sync.SyncProcess;

namespace Galdalin.Engagement.BL.Features.Sync.Admin.Package
{
    public class Process : Sync.Admin.Process
    {
        private readonly Parameters _parameters;
        /// <summary>
        /// Written as PKG_TYPE into the property table unless a subclass overrides PackageType.
        /// </summary>
        private const int AdminPackageType = 10;
        /// <summary>
        /// Only these firm tables are copied by SyncFirmInformation, in this order.
        /// </summary>
        private readonly List<string> _firmTablesToSync = new List<string>() { "Firm", 
            "FirmAddress", "FirmPhone" };

        protected virtual int PackageType
        {
            get { return AdminPackageType; }
        }

        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
            IFileAccessLayer localFileAccessLayer, IFileAccessLayer remoteFileAccessLayer,
            SyncProcess kcSyncProcess, TrialBalanceSyncProcess tbSyncProcess,
            IEventWirer eventWirer, IStatusSink statusSink, Parameters parameters)
            : base(localDataAccessLayer, remoteDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer,
            kcSyncProcess, tbSyncProcess, eventWirer, statusSink, false)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Unlike the overload above, this one passes validation and pattern factory to the base
        /// explicitly; both pass false as the base's last argument.
        /// </summary>
        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
            IFileAccessLayer localFileAccessLayer, IFileAccessLayer remoteFileAccessLayer,
            SyncProcess kcSyncProcess, TrialBalanceSyncProcess tbSyncProcess, IValidation validation, 
            IPatternFactory patternFactory, IEventWirer eventWirer,
            IStatusSink statusSink, Parameters parameters)
            : base(localDataAccessLayer, remoteDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer,
            kcSyncProcess, tbSyncProcess, validation, patternFactory, eventWirer, statusSink, false)
        {
            _parameters = parameters;
        }

        public override void Execute()
        {
            UpdateStatus(0, "Running");
            // All four connections are opened before Validate, which reads versions, product and
            // firm from both data layers.
            _localDataAccessLayer.Connect();
            _remoteDataAccessLayer.Connect();
            _kcSyncProcess.Connect();
            _tbSyncProcess.Connect();
            // Validate runs outside the try, so a validation failure propagates without a history
            // row or log entry.
            Validate();

            try
            {
                _syncId = Guid.NewGuid();
                _localOfficeServerGuid = _localDataAccessLayer.GetLocalOfficeServerGuid();
                // The remote office server guid is left empty, and InsertSyncHist records it as
                // the peer.
                _remoteOfficeServerGuid = (OfficeServerGuid)Guid.Empty;

                SyncFirmInformation();
                SyncAdminInformation();

                // The bookkeeping runs only after both syncs finish; an exception in any step
                // jumps to the catch, so a partial sync is recorded as failed.
                InsertSyncHist();
                UpdateLastSyncDate();
                UpdateStatus(100, Resources.SyncComplete);
                WriteLog(true);
            }
            catch (Exception exception)
            {
                InsertSyncHist(false, exception);
                WriteLog(false, exception);
                UpdateStatus(100, "Failed");
                // Rethrows with the original stack once the failure is recorded.
                throw;
            }
        }

        /// <summary>
        /// Builds a one-row property table describing the local database and saves it to the remote
        /// layer under the name property; fileroomversion and SchemaVersion both get the same
        /// database version value.
        /// </summary>
        protected void CreatePropertySrs()
        {
            DataTable dataTable = new DataTable("property");
            dataTable.Columns.Add("PKG_TYPE", typeof(int));
            dataTable.Columns.Add("fileroomversion", typeof(string));
            dataTable.Columns.Add("productid", typeof(int));
            dataTable.Columns.Add("firmguid", typeof(Guid));
            dataTable.Columns.Add("SchemaVersion", typeof(string));
            dataTable.AcceptChanges();
            DataRow row = dataTable.NewRow();
            row["PKG_TYPE"] = PackageType;
            row["fileroomversion"] = _localDataAccessLayer.GetDatabaseVersion();
            row["productid"] = int.Parse(Localization.ProductId);
            row["firmguid"] = _localDataAccessLayer.GetFirmGuid();
            row["SchemaVersion"] = _localDataAccessLayer.GetDatabaseVersion();
            dataTable.Rows.Add(row);
            
            _remoteDataAccessLayer.SaveChanges(dataTable.TableName, dataTable);
        }

        protected override void Validate()
        {
            // The property table is written before any check, so it reaches the remote layer even
            // if validation then fails.
            if (_parameters.CreateOrReceive)
            {
                CreatePropertySrs();
            }

            _validation.ValidateDatabaseVersion(_localDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
            _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
            _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, true);
        }

        private void SyncFirmInformation()
        {
            // Runs when creating a package or when the local database has no firm yet; otherwise
            // firm data is left untouched.
            if (_parameters.CreateOrReceive || _localDataAccessLayer.GetFirmGuid() == Guid.Empty)
            {
                foreach (var firmTable in _firmTablesToSync)
                {
                    var comparisonPattern = _patternFactory.CreateComparisonPattern(firmTable);
                    var primaryCascadePattern = _patternFactory.CreatePreservePattern(firmTable);
                    // Each role gets its own factory call, for both cascade and subset patterns.
                    var secondaryCascadePattern = _patternFactory.CreatePreservePattern(firmTable);
                    var primarySubsetPattern = _patternFactory.CreateSubsetPattern(firmTable);
                    var secondarySubsetPattern = _patternFactory.CreateSubsetPattern(firmTable);
                    // Only the first non-empty segment before the sub-table delimiter is used as
                    // the table name; the secondary patterns and the remote layer are passed
                    // before their primary and local counterparts.
                    Table firmTableInstance =
                        new Table(
                            firmTable.Split(Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries)
                                .First(),
                            comparisonPattern, secondaryCascadePattern,
                            primaryCascadePattern, secondarySubsetPattern, primarySubsetPattern, _remoteDataAccessLayer, _localDataAccessLayer);
                    // Events are wired before Sync so that row-change handlers fire during it.
                    _eventWirer.WireEvents(firmTableInstance);
                    firmTableInstance.Sync(true, true, false, false);
                }
            }
        }

        protected override void InsertSyncHist(bool success = true, Exception e = null)
        {
            // Errors writing history are swallowed so they cannot replace the exception Execute
            // rethrows.
            try
            {
                // On failure, the exception message is appended after " - " when one is given.
                var notes = success
                    ? Resources.AdminPackageHistSuccess
                    : e == null
                        ? Resources.AdminPackageHistFailure
                        : Resources.AdminPackageHistFailure + " - " + e.Message;

                _localDataAccessLayer.InsertSyncHist(success, _syncId, _remoteOfficeServerGuid, false, notes);
            }
            catch
            {
            }
        }

        protected override void WriteLog(bool success, Exception e = null)
        {
            try
            {
                var sb = new StringBuilder();
                // The header holds the run id in braces format, the create or receive mode, the
                // UTC time, the running program's file version and the OS version.
                sb.AppendFormat(Resources.SyncLogAdminHeader, _syncId.ToString("B"),
                                _parameters.CreateOrReceive ? Resources.SyncLogCreateAdminPackage : Resources.SyncLogReceiveAdminPackage,
                                DateTime.UtcNow.ToString("G"), System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion,
                                Environment.OSVersion.VersionString);
                sb.AppendFormat(Resources.SyncLogAdminFromInfo, _localDataAccessLayer.ComputerName,
                                _localDataAccessLayer.GetServerVersion());
                sb.AppendFormat(Resources.SyncLogAdminToPackageInfo, _parameters.PackagePath);
                if (success)
                {
                    sb.AppendLine(Resources.SyncLogSuccess);
                }
                else
                {
                    sb.AppendLine(Resources.SyncLogFailed);
                    if (e != null)
                    {
                        // HResult is written in decimal and as eight hex digits, e.g. -2147024894
                        // becomes "-2147024894 0x80070002".
                        sb.AppendFormat(Resources.SyncLogFailedInfo, e.Source, string.Format("{0} 0x{1:x8}", e.HResult, e.HResult), e.Message);
                    }
                }

                // Appends to a fixed HTML file on the local computer's Admin Share; any write
                // error is swallowed.
                _localFileAccessLayer.FileAppend(@"\\" + _localDataAccessLayer.ComputerName + @"\Admin Share\AdminSyncDetail.html", sb.ToString());
            }
            catch
            {
            }
        }
    }
}
