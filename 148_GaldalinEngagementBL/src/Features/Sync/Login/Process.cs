/*
 * Runs the admin sync performed at login. It connects to the local and remote admin databases and
 * to the content library sync, validates versions and product, makes sure a firm exists locally,
 * copies a fixed set of admin tables, and finally offers a content library sync. The admin tables
 * are synced inside a retry loop that restarts the whole table list after certain SQL constraint
 * errors. Any failure that is not already a DisplayableException is rewrapped into one carrying
 * the login failure message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;

namespace Galdalin.Engagement.BL.Features.Sync.Login
{
    public class Process
    {
        private readonly IPatternFactory _patternFactory;
        private readonly IEventWirer _eventWirer;

        private readonly IWmAdminDataAccessLayer _localDataAccessLayer;
        private readonly IWmAdminDataAccessLayer _remoteDataAccessLayer;
        private readonly SyncProcess _kcSyncProcess;
        private readonly IValidation _validation;
        private readonly bool _skipKcContentLibrary;

        /// <summary>
        /// Tables sync in list order, and a retry restarts from the first entry. A name with a
        /// suffix after the sub-table delimiter gets patterns looked up by its full name, while the
        /// sync runs against the table named before the delimiter.
        /// </summary>
        private readonly List<string> _tablesToSync = new List<string>{ 
                "CFR", 
                "CFRServer",
                "CFRServer:MainFlag",
                "ClientGroup",
                "GlobalOption",
                "LU_BinderType", 
                "LU_CustomBinderStatus",
                "LU_LicenseType", 
                "LU_RightsGroup", 
                "Staff",
                "Staff_RightsGroup",
                "Team",
                "TipOfTheDay",
                "License",
                "LFR",
                "StaffPhone",
                "StaffInfoHistory",
                "Staff_Team"
        };

        /// <summary>
        /// This convenience constructor supplies the default validation and the general pattern
        /// factory, whose patterns take only a table name.
        /// </summary>
        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer, SyncProcess kcSyncProcess, IEventWirer eventWirer, bool skipKcContentLibrary)
            : this(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, new Validation.Validation(), new PatternFactory(), eventWirer, skipKcContentLibrary) 
        {
        }

        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer, SyncProcess kcSyncProcess, IValidation validation, IPatternFactory patternFactory, IEventWirer eventWirer, bool skipKcContentLibrary)
        {
            _localDataAccessLayer = localDataAccessLayer;
            _remoteDataAccessLayer = remoteDataAccessLayer;
            _kcSyncProcess = kcSyncProcess;
            _validation = validation;
            _patternFactory = patternFactory;
            _skipKcContentLibrary = skipKcContentLibrary;
            _eventWirer = eventWirer;
        }

        public void Execute()
        {
            try
            {
                _localDataAccessLayer.Connect();
                _remoteDataAccessLayer.Connect();
                _kcSyncProcess.Connect();

                Validate();
                SyncAdminInformation();
                SyncKnowledgeCoachContentLibrary();
            }
            catch (DisplayableException)
            {
                // The exception is rethrown unchanged so that its message is not wrapped a second
                // time.
                throw;
            }
            catch (Exception exception)
            {
                // Any other exception, including a SqlException that has used up its retries,
                // becomes a DisplayableException carrying the original message.
                throw new DisplayableException(string.Format(Resources.LoginSyncFailed, exception.Message));
            }
        }

        private void Validate()
        {
            _validation.ValidateApplicationVersion(_remoteDataAccessLayer.ComputerName);

            _validation.ValidateDatabaseVersion(_localDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
            _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);

            // An empty firm GUID means the local database has no firm yet. The firm download then
            // runs with empty file room GUIDs, so its firm subset patterns match rows whose
            // lfrguid is empty.
            if (_localDataAccessLayer.GetFirmGuid() == Guid.Empty)
                new Galdalin.Engagement.BL.Features.Sync.Firm.Process(_localDataAccessLayer, _remoteDataAccessLayer, _eventWirer, (FileRoomGuid)Guid.Empty, (FileRoomGuid)Guid.Empty).Execute(); // No firm exists; download just the firm information to populate the firm GUID.
            else
                _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false); // Firm exists; validate firms.
        }

        private void SyncAdminInformation()
        {
            var syncRetryCount = 0;
            // syncRetryCount goes from 0 to 3, so the table list is attempted at most four times
            // before the exception propagates.
            while (true) // retries up to 3 times
            {
                try
                {
                    foreach (var tableName in _tablesToSync)
                    {
                        var comparisonPattern = _patternFactory.CreateComparisonPattern(tableName);
                        var preservePattern = _patternFactory.CreatePreservePattern(tableName);
                        var subsetPattern = _patternFactory.CreateSubsetPattern(tableName);

                        var devTableName = tableName.Split(Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First();

                        // Both sides are prepared before the Table is built, and null is passed as
                        // the second argument for every admin table.
                        _localDataAccessLayer.PrepareAdminTableForSync(devTableName, null);
                        _remoteDataAccessLayer.PrepareAdminTableForSync(devTableName, null);

                        // The local layer goes first here. One pattern of each kind serves both
                        // sides, since these patterns take no file room.
                        var table = new Table(devTableName, comparisonPattern, preservePattern, preservePattern, subsetPattern, subsetPattern, _localDataAccessLayer, _remoteDataAccessLayer);
                        _eventWirer.WireEvents(table);

                        table.Sync(true, true, false, false);
                    }
                    break;
                }
                catch (SqlException e)
                {
                    // SQL Server errors 547 (constraint conflict), 2601 (duplicate key in a unique
                    // index) and 2627 (unique or primary key constraint violation) are retried.
                    // Any other SQL error, or a fourth failure, is rethrown.
                    if (e.Errors.Cast<SqlError>().Any(e_ => e_.Number == 547 || e_.Number == 2601 || e_.Number == 2627) && syncRetryCount < 3)
                    {
                        syncRetryCount++;
                        int sleepMultiple = 100;
                        DateTime seedTime = DateTime.Now;
                        // Next(50) returns 0 to 49, so the pause is 0 to 4,900 milliseconds, with
                        // the generator seeded from the current clock ticks.
                        Thread.Sleep(sleepMultiple * new Random((int) seedTime.Ticks).Next(50));
                        GaldalinTrace.WriteLine("*****Retrying Admin Sync*****");
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

       

        private void SyncKnowledgeCoachContentLibrary()
        {
            if (_skipKcContentLibrary)
                return;

            // The user is asked only when new content exists, and any answer but Yes skips the
            // library sync. When there is no new content, the sync goes ahead without asking.
            if (_kcSyncProcess.DoesNewContentExist())
            {
                if (DialogResult.Yes != AppMessageBox.ShowYesNo(Resources.LoginNewKnowledgeCoachContentExists,
                    MessageBoxIcon.Exclamation))
                    return;
            }

            _kcSyncProcess.SyncContentLibrary();
        }
    }
}
