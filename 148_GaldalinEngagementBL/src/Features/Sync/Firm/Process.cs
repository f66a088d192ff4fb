/*
 * Downloads firm records between a local and a remote admin database for a pair of file rooms.
 * Execute connects both data access layers, runs the version, product and firm checks, syncs the
 * Firm, FirmAddress and FirmPhone tables in that order, and then writes a sync history entry. An
 * exception from an earlier step stops the later ones, so history is written only after every
 * table has synced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Firm.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.Sync.Events;

namespace Galdalin.Engagement.BL.Features.Sync.Firm
{
    public class Process
    {
        private readonly IPatternFactory _patternFactory;
        private readonly IWmAdminDataAccessLayer _localDataAccessLayer;
        private readonly IWmAdminDataAccessLayer _remoteDataAccessLayer;
        private readonly IEventWirer _eventWirer;
        private readonly IValidation _validation;
        private readonly FileRoomGuid _localFileRoomGuid;
        private readonly FileRoomGuid _remoteFileRoomGuid;

        /// <summary>
        /// Each entry becomes one Table sync, and the firm pattern factory scopes exactly these
        /// three names to a file room.
        /// </summary>
        private readonly List<string> _tablesToSync = new List<string>{ 
            "Firm", 
            "FirmAddress", 
            "FirmPhone"
        };
        

        /// <summary>
        /// This convenience constructor supplies the default validation and the firm pattern
        /// factory, which keys the preserve and subset patterns to the file room GUIDs.
        /// </summary>
        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer, IEventWirer eventWirer, FileRoomGuid localFileRoomGuid, FileRoomGuid remoteFileRoomGuid) 
            : this(localDataAccessLayer, remoteDataAccessLayer, new Validation.Validation(), new Firm.Patterns.PatternFactory(), eventWirer, localFileRoomGuid, remoteFileRoomGuid)
        {}

        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer, IValidation validation, IPatternFactory patternFactory, IEventWirer eventWirer, FileRoomGuid localFileRoomGuid, FileRoomGuid remoteFileRoomGuid)
        {
            _localDataAccessLayer = localDataAccessLayer;
            _remoteDataAccessLayer = remoteDataAccessLayer;
            _validation = validation;
            _patternFactory = patternFactory;
            _eventWirer = eventWirer;
            _localFileRoomGuid = localFileRoomGuid;
            _remoteFileRoomGuid = remoteFileRoomGuid;
        }

        public void Execute()
        {
            _localDataAccessLayer.Connect();
            _remoteDataAccessLayer.Connect();

            // Validation runs only after both connections are open, because it reads from each
            // data access layer.
            Validate();
            SyncFirmInformation();
            InsertSyncHist();
        }

        private void Validate()
        {
            _validation.ValidateApplicationVersion(_remoteDataAccessLayer.ComputerName);

            _validation.ValidateDatabaseVersion(_localDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
            _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
            // True is passed here, while the login sync passes false when a firm already exists.
            _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, true);
        }

        private void SyncFirmInformation()
        {
            foreach (var tableName in _tablesToSync)
            {
                var comparisonPattern = _patternFactory.CreateComparisonPattern(tableName);
                // Each side gets its own preserve and subset patterns, so its rows are scoped to
                // its own file room GUID.
                var localPreservePattern = _patternFactory.CreatePreservePattern(tableName, _localFileRoomGuid);
                var remotePreservePattern = _patternFactory.CreatePreservePattern(tableName, _remoteFileRoomGuid);
                var localSubsetPattern = _patternFactory.CreateSubsetPattern(tableName, _localFileRoomGuid);
                var remoteSubsetPattern = _patternFactory.CreateSubsetPattern(tableName, _remoteFileRoomGuid);

                // Takes the text before the first sub-table delimiter as the physical table name.
                // A name with no delimiter is used whole.
                var devTableName = tableName.Split(Galdalin.Engagement.BL.Features.Sync.Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First();
                // The remote patterns and data access layer are passed ahead of the local ones,
                // the reverse of the argument order the login sync uses.
                var table = new Table(devTableName, comparisonPattern, remotePreservePattern, localPreservePattern, remoteSubsetPattern, localSubsetPattern, _remoteDataAccessLayer, _localDataAccessLayer);
                _eventWirer.WireEvents(table);

                // Unlike the login sync, the fourth flag is true here.
                table.Sync(true, true, false, true);
            }
        }

        private void InsertSyncHist()
        {
            // Both history rows share one GUID so that the two entries can be matched.
            var syncHistGuid = Guid.NewGuid();

            // When the local side is not a local file room, both databases record the download,
            // and each names the other side's file room. Otherwise only the local database records
            // that a local file room profile was created.
            if (!_localDataAccessLayer.IsLocalFileRoom)
            {
                _localDataAccessLayer.InsertSyncHist(true, syncHistGuid, _remoteFileRoomGuid, false, "Success - Download firm information");
                _remoteDataAccessLayer.InsertSyncHist(true, syncHistGuid, _localFileRoomGuid, false, "Success - Download firm information");
            }
            else
            {
                _localDataAccessLayer.InsertSyncHist(true, syncHistGuid, _localFileRoomGuid, false, "Success - LFR profile created, download firm information");
            }
        }
    }
}
