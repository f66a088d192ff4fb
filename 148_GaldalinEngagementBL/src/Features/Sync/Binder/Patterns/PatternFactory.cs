/*
 * Builds the per-table comparison, preserve and subset patterns used to synchronise a binder
 * between a local and a remote file room, choosing each pattern by a table-name string and passing
 * unhandled names on to the base factory. The constructors store two admin data access layers, the
 * shared Parameters and a client pattern factory. The two bin data access layers are settable
 * properties. They must be assigned before a "Doc" comparison pattern is requested, because that
 * case reads DocHist rows through them without a null check. Subset patterns narrow rows by binder
 * guid, by file room guid and, for document tables, by the selected workpapers or by one
 * workpaper. The file-room and workpaper overloads fall back to the single-argument overload for
 * names they do not list, and that overload falls back to the base.
 */
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Client.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.Infrastructure.Guids;
using static Galdalin.CommonLibrary.ExceptionManagement.ExceptionManagement;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Patterns
{
    /// <summary>
    /// Extends the shared sync pattern factory with binder-specific tables and adds overloads that
    /// take a file room guid and a workpaper guid.
    /// </summary>
    public class PatternFactory : Sync.Patterns.PatternFactory, IPatternFactory
    {
        /// <summary>
        /// Admin data access layers for the two sides, passed unchanged into the Binder comparison
        /// patterns.
        /// </summary>
        private readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
        private readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;
        /// <summary>
        /// Supplies the binder, client and file room guids and the flags that say which side is a
        /// local file room.
        /// </summary>
        private readonly Parameters _parameters;
        private readonly Client.Patterns.IPatternFactory _clientPatternFactory;

        /// <summary>
        /// Bin data layer for the local side, read only by the "Doc" comparison case; it is set by
        /// property rather than through the constructor.
        /// </summary>
        private IWmBinDataAccessLayer _localBinDataAccessLayer;
        public IWmBinDataAccessLayer LocalBinDataAccessLayer { get => _localBinDataAccessLayer; set => _localBinDataAccessLayer = value; }

        private IWmBinDataAccessLayer _remoteBinDataAccessLayer;
        public IWmBinDataAccessLayer RemoteBinDataAccessLayer { get => _remoteBinDataAccessLayer; set => _remoteBinDataAccessLayer = value; }

        /// <summary>
        /// Convenience constructor that supplies a new client pattern factory; the other
        /// constructor lets callers pass in a different one.
        /// </summary>
        public PatternFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Parameters parameters) : this(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters, new Client.Patterns.PatternFactory())
        { }

        public PatternFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Parameters parameters, Client.Patterns.IPatternFactory clientPatternFactory)
        {
            _localAdminDataAccessLayer = localAdminDataAccessLayer;
            _remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
            _parameters = parameters;
            _clientPatternFactory = clientPatternFactory;
        }

        /// <summary>
        /// Picks a comparison pattern by table name; names other than the four handled here use the
        /// base factory's choice.
        /// </summary>
        public override IComparisonPattern CreateComparisonPattern(string tableName)
        {
            switch (tableName)
            {
                case "Binder":
                    {
                        return new ComparisonPatternBinder(_localAdminDataAccessLayer,
                                                            _remoteAdminDataAccessLayer,
                                                            _parameters);
                    }
                // The ":DCDR" suffix is part of the key, so "Binder" and "Binder:DCDR" get
                // different comparison classes over the same admin layers.
                case "Binder:DCDR":
                    {
                        return new ComparisonPatternBinderDCDR(_localAdminDataAccessLayer,
                                                               _remoteAdminDataAccessLayer,
                                                               _parameters);
                    }
                case "Doc":
                    {
                        // Builds a DocHist subset for each side, filtered by that side's file room
                        // guid and the binder, through the two-argument overload.
                        ISubsetPattern localSubsetPattern = CreateSubsetPattern("DocHist", _parameters.LocalFileRoomGuid);
                        ISubsetPattern remoteSubsetPattern = CreateSubsetPattern("DocHist", _parameters.RemoteFileRoomGuid);
                        // Both sides are further limited to DocHist rows whose trantype equals 24,
                        // so the two data sets cover the same kind of history row.
                        localSubsetPattern.AddColumnValue("trantype", 24);
                        remoteSubsetPattern.AddColumnValue("trantype", 24);
                        // Both reads order by DocHistGuid, so the comparison pattern receives the
                        // two row sets in the same key order.
                        var localDocHist = LocalBinDataAccessLayer.GetData("DocHist", localSubsetPattern, orderByColumns: new List<string>() { "DocHistGuid" });
                        if (localDocHist == null)
                        {
                            // If the local read returns null, the schema is read from the remote
                            // layer instead, so ComparisonPatternDoc still gets a table shape
                            // rather than null.
                            localDocHist = RemoteBinDataAccessLayer.GetSchema("DocHist");
                        }
                        // Same fallback in the other direction: a null remote result is replaced
                        // by the schema from the local layer.
                        var remoteDocHist = RemoteBinDataAccessLayer.GetData("DocHist", remoteSubsetPattern, orderByColumns: new List<string>() { "DocHistGuid" })
                            ?? LocalBinDataAccessLayer.GetSchema("DocHist");
                        // The factory passes itself in, so the Doc pattern can request further
                        // patterns from the same configuration.
                        return new ComparisonPatternDoc(localDocHist, remoteDocHist, this, _parameters);
                    }
                case "DocHist":
                    {
                        return new ComparisonPatternDocHist();
                    }
                default:
                    return base.CreateComparisonPattern(tableName);

            }
        }

        /// <summary>
        /// Chooses which columns keep the target side's values during sync. The given file room
        /// guid is what gets written to lfrGuid.
        /// </summary>
        public virtual IPreservePattern CreatePreservePattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            switch (tableName)
            {
                case "Binder":
                    {
                        // For the full Binder row, lfrGuid is set to the given file room. The
                        // retention, DCD, report-date and CFR columns are preserved only when an
                        // existing row is updated.
                        return new PreservePatternMultipleColumn(new System.Collections.Generic.List<IPreservePattern>() {
                                                                                                new PreservePatternGuid("lfrGuid", fileRoomGuid),

                                                                                                new PreservePatternGeneralOnUpdateOnly("DCDPeriodStartDateTypeID"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("DCDPeriodDays"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("RetentionPeriodStartDateTypeID"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("RetentionPeriodYears"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("DateOfReport"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("ReportReleaseDate"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("DCD"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("DCDOverridden"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("RetentionPeriodEndDate"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("RetentionOverridden"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("DCDRLastchangeddate"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("lastchangeddateNewCFR"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("cfrid"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("lastchangeddateDestCFR"),
                                                                                            });
                    }
                case "Binder:DCDR":
                    {
                        // The DCDR variant preserves just lfrGuid and the three CFR-related
                        // columns, leaving the retention and DCD columns free to sync.
                        return new PreservePatternMultipleColumn(new System.Collections.Generic.List<IPreservePattern>(){
                                                                                                new PreservePatternGuid("lfrGuid", fileRoomGuid),
                                                                                                new PreservePatternGeneralOnUpdateOnly("lastchangeddateNewCFR"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("cfrid"),
                                                                                                new PreservePatternGeneralOnUpdateOnly("lastchangeddateDestCFR")
                                                                                               });
                    }
                case "NoteTo":
                case "DocConflict":
                case "Binder:DestCfr":
                case "BinderHist":
                case "DocSignOff":
                case "Doc":
                case "Tab":
                case "DocHist":
                case "DocNote":
                case "TabNote":
                case "Prior":
                case "SyncHist":
                case "TabNoteTo":
                    {
                        // These child tables only need their file room guid kept; no other column
                        // is preserved.
                        return new PreservePatternGuid("lfrGuid", fileRoomGuid);
                    }
                default:
                    {
                        // For unlisted tables the file room guid is dropped and the
                        // single-argument overload decides.
                        return CreatePreservePattern(tableName);
                    }

            }
        }

        /// <summary>
        /// Subset for tables that need no file room, keyed only by the binder or client from
        /// Parameters.
        /// </summary>
        public override ISubsetPattern CreateSubsetPattern(string tableName)
        {
            ISubsetPattern subsetPattern;
            switch (tableName)
            {
                case "Binder_Staff_AltRightsGroup":
                case "Binder_Staff_Assigned":
                case "Binder_Staff_SignOff":
                case "Binder_Team":
                    {
                        // Staff and team link tables are limited to the current binder through the
                        // bid column.
                        subsetPattern = new SubsetPattern();
                        subsetPattern.AddColumnValue("bid", (System.Guid)_parameters.BinderGuid);
                        break;
                    }

                case "ClientPhone":
                case "Client":
                case "ClientAddress":
                case "ClientContact":
                case "Client_ClientGroup":
                case "ClientContactPhone":
                    {
                        // Client tables are filtered by the client guid, using whatever subset the
                        // injected client factory builds for that table.
                        subsetPattern = _clientPatternFactory
                                        .CreateSubsetPattern(tableName, _parameters.ClientGuid);
                        break;
                    }
                default:
                    {
                        subsetPattern = base.CreateSubsetPattern(tableName);
                        break;
                    }
            }

            return subsetPattern;
        }

        /// <summary>
        /// Subset for tables stored per file room: binder rows, plus document and tab rows limited
        /// to the selected workpapers.
        /// </summary>
        public virtual ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            var subsetPattern = new SubsetPattern();
            switch (tableName)
            {
                case "Binder":
                case "Binder:DCDR":
                case "Binder:DestCfr":
                    {
                        // DestCfr cannot retreived its lfrGuid. Use source or destination to by pass
                        if ((fileRoomGuid == _parameters.LocalFileRoomGuid
                                && _parameters.LocalIsLocalFileRoom)
                         || (fileRoomGuid == _parameters.RemoteFileRoomGuid
                                && _parameters.RemoteIsLocalFileRoom))
                        {
                            // The lfrguid filter is added only when the guid matches a side
                            // flagged as a local file room. For example, with the remote guid and
                            // RemoteIsLocalFileRoom false, only bid filters the rows.
                            subsetPattern.AddColumnValue("lfrguid", (System.Guid)fileRoomGuid);
                        }
                        subsetPattern.AddColumnValue("bid", (System.Guid)_parameters.BinderGuid);
                        break;
                    }
                case "NoteTo":
                case "DocConflict":
                case "BinderHist":
                case "DocSignOff":
                case "Doc":
                case "Tab":
                case "DocHist":
                case "DocNote":
                case "TabNote":
                case "Prior":
                case "SyncHist":
                case "TabNoteTo":
                    {
                        // Child tables always filter by both file room and binder, with no
                        // local-file-room check.
                        subsetPattern.AddColumnValue("lfrguid", (System.Guid)fileRoomGuid);
                        subsetPattern.AddColumnValue("bid", (System.Guid)_parameters.BinderGuid);
                        break;
                    }
                default:
                    {
                        // Unlisted names drop the file room guid and get the single-argument
                        // subset, which may be the base factory's.
                        return CreateSubsetPattern(tableName);
                    }
            }
            // Second pass adds workpaper limits to the subset already built. Tab, TabNote,
            // TabNoteTo, BinderHist, Prior, SyncHist and the Binder variants keep only the
            // first-pass filters.
            switch (tableName)
            {
                case "Doc":
                case "DocConflict":
                case "DocHist":
                case "DocNote":
                case "DocSignOff":
                    {
                        // The expression names a #selectedWorkpapers temporary table, which must
                        // exist in the SQL session where the query runs.
                        subsetPattern.AddExpression($@"{tableName}.did in (SELECT workpaperGuid FROM #selectedWorkpapers)");
                        break;
                    }
                case "NoteTo":
                    {
                        // NoteTo rows are reached through DocNote: a note is kept when its
                        // docnoteguid belongs to a DocNote whose did is in the selected set.
                        subsetPattern.AddExpression($@"
                        {tableName}.docnoteguid in (
                            SELECT docnoteguid 
                            FROM DocNote (NOLOCK)
                            INNER JOIN #selectedWorkpapers
                            ON DocNote.did = [#selectedWorkpapers].WorkpaperGuid)");
                        break;
                    }
            }
            return subsetPattern;
        }

        /// <summary>
        /// Subset limited to one workpaper instead of the selected set. It only handles
        /// document-level tables; others fall back to the single-argument overload without file
        /// room or workpaper filtering.
        /// </summary>
        public virtual ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid, WorkpaperGuid workpaperGuid)
        {
            ISubsetPattern subsetPattern = new SubsetPattern();
            switch (tableName)
            {
                case "Doc":
                case "DocConflict":
                case "DocHist":
                case "DocNote":
                case "NoteTo":
                case "DocSignOff":
                    {
                        // Same local-file-room test as the Binder case: lfrguid is filtered only
                        // for a side that is a local file room.
                        if ((fileRoomGuid == _parameters.LocalFileRoomGuid
                                && _parameters.LocalIsLocalFileRoom)
                         || (fileRoomGuid == _parameters.RemoteFileRoomGuid
                                && _parameters.RemoteIsLocalFileRoom))
                        {
                            subsetPattern.AddColumnValue("lfrguid", (System.Guid)fileRoomGuid);
                        }
                        subsetPattern.AddColumnValue("bid", (System.Guid)_parameters.BinderGuid);
                        break;
                    }
                default:
                    {
                        return CreateSubsetPattern(tableName);
                    }
            }
            switch (tableName)
            {
                case "Doc":
                case "DocConflict":
                case "DocHist":
                case "DocNote":
                case "DocSignOff":
                    {
                        // Tables that carry did directly are matched to the given workpaper by
                        // column value.
                        subsetPattern.AddColumnValue("did", (System.Guid)workpaperGuid);
                        break;
                    }
                case "NoteTo":
                    {
                        // NoteTo is matched through DocNote rows of the given workpaper, with the
                        // guid's text placed directly inside the SQL expression.
                        subsetPattern.AddExpression($@"
                        {tableName}.docnoteguid in (
                            SELECT docnoteguid 
                            FROM DocNote (NOLOCK)
                            WHERE did = '{workpaperGuid}')");
                        break;
                    }

            }

            return subsetPattern;
        }
    }
}
