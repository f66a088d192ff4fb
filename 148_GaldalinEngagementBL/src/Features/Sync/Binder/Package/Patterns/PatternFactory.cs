/*
 * Supplies the preserve and subset patterns used when a binder syncs with a package. Preserve
 * patterns come from the base factory. When the package is for a different firm, rows of the
 * binder and document tables also get patterns for status, checkout and assignment columns. Subset
 * patterns for any file room other than the local one restrict rows to this binder's Guid. When
 * only some workpapers are selected, or when there are conflict results, they also narrow document
 * rows to the selected workpapers and NoteTo rows to those workpapers' notes. Requests for the
 * local file room go to the base factory.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Patterns
{
    public class PatternFactory : Binder.Patterns.PatternFactory, IPatternFactory
    {
        #region Private fields
        /// <summary>
        /// Kept with the package Parameters type so that DifferentFirm and the workpaper selection
        /// can be read; the base class receives the same instance.
        /// </summary>
        private readonly Parameters _parameters;
        #endregion

        #region Constructor
        public PatternFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Parameters parameters) : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Same as the first constructor, but also hands the client pattern factory to the base.
        /// </summary>
        public PatternFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Parameters parameters, Client.Patterns.IPatternFactory clientPatternFactory) : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters, clientPatternFactory)
        {
            _parameters = parameters;
        }
        #endregion

        #region Preserve patterns
        /// <summary>
        /// Always starts from the base pattern, so any extra column patterns are added alongside it
        /// and never replace it.
        /// </summary>
        public override IPreservePattern CreatePreservePattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            IPreservePattern preservePattern = base.CreatePreservePattern(tableName, fileRoomGuid);

            //Check if the preserve pattern is valid for the desired fileroom            
            if (!_parameters.DifferentFirm)
            {
                return preservePattern;
            }

            //Create special PartialPattern preserve pattern for different Firm
            switch (tableName)
            {
                case "Binder":
                case "Binder:DCDR":
                case "Binder:DestCfr":
                    {
                        // Combines the base pattern with a pattern for CustomStatus with value 0.
                        return new PreservePatternMultipleColumn(new List<IPreservePattern>
                        {
                        preservePattern,
                        new PreservePatternLong("CustomStatus", 0)
                    });
                    }
                case "Doc":
                case "DocConflict":
                    {
                        // Combines the base pattern with Guid.Empty patterns for the checkout and
                        // assignment columns, whose values refer to the other firm.
                        return new PreservePatternMultipleColumn(new List<IPreservePattern>
                       {
                        preservePattern,
                        new PreservePatternGuid("checkoutby", System.Guid.Empty),
                        new PreservePatternGuid("checkoutlocation", System.Guid.Empty),
                        new PreservePatternGuid("assignto", System.Guid.Empty),
                        new PreservePatternGuid("assigntolocation", System.Guid.Empty)
                    });
                    }
                default:
                    {
                        return preservePattern;
                    }
            }
        }
        #endregion Preserve patterns

        #region Subset patterns
        /// <summary>
        /// The file room decides the branch: any Guid other than LocalFileRoomGuid is treated as
        /// the package side and gets a fresh pattern built here.
        /// </summary>
        public override ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            ISubsetPattern subsetPattern;
            //Valid for aggregations of remote fileroom 
            if (fileRoomGuid != _parameters.LocalFileRoomGuid)
            {
                subsetPattern = new SubsetPattern();

                //Filter
                switch (tableName)
                {
                    case "Binder":
                    case "NoteTo":
                    case "Binder:DCDR":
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
                            // Every listed table is limited to rows whose bid equals the binder
                            // being synced.
                            subsetPattern.AddColumnValue("bid", (System.Guid)_parameters.BinderGuid);
                            break;
                        }
                    default:
                        {
                            //Return pattern of local version
                            return CreateSubsetPattern(tableName);
                        }
                }

                // Workpaper filtering only applies when the selection is partial or there are
                // conflict results; when everything is selected with no conflicts, the bid filter
                // is all that applies.
                if (!_parameters.IsAllWorkpapersSelected || _parameters.ConflictDocResults.Any())
                {
                    switch (tableName)
                    {
                        case "Doc":
                        case "DocConflict":
                        case "DocHist":
                        case "DocNote":
                        case "DocSignOff":
                            {
                                // Here RemoteBinDataAccessLayer must be a
                                // PackageWmBinDataAccessLayer, or the cast throws
                                // InvalidCastException.
                                var packageBinDataAccessLayer = (PackageWmBinDataAccessLayer)RemoteBinDataAccessLayer;
                                subsetPattern.PostExpression =
                                    r => packageBinDataAccessLayer.SelectedWorkpapers.Contains((WorkpaperGuid)((System.Guid)r["did"]));
                                break;
                            }
                        case "NoteTo":
                            {
                                // Calls this method again for DocNote with the same file room, so
                                // the notes it loads already have the bid and selected-workpaper
                                // filters.
                                var docNoteSubsetPattern = CreateSubsetPattern("DocNote", fileRoomGuid);
                                var docNoteTable = RemoteBinDataAccessLayer.GetData("DocNote", docNoteSubsetPattern);
                                // A null or empty DocNote result gives an empty list, which means
                                // no NoteTo row passes.
                                var workpaperNoteGuids = docNoteTable?.Rows.Count > 0 ? 
                                    docNoteTable.Rows.OfType<System.Data.DataRow>()
                                        .Select(dr => (System.Guid)dr["docnoteguid"]).ToList() 
                                    : new System.Collections.Generic.List<System.Guid>();

                                // Example: if the selected workpapers' notes are n1 and n2, only
                                // NoteTo rows whose docnoteguid is n1 or n2 are kept.
                                subsetPattern.PostExpression = r => workpaperNoteGuids.Contains((System.Guid)r["docnoteguid"]);
                                break;
                            }
                    }
                }
                return subsetPattern;
            }

            return base.CreateSubsetPattern(tableName, fileRoomGuid);
        }

        /// <summary>
        /// Same split as the overload without a workpaper, but for one workpaper, so rows are
        /// matched on did directly instead of through the selection list.
        /// </summary>
        public override ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid, WorkpaperGuid workpaperGuid)
        {
            ISubsetPattern subsetPattern;
            //Valid for aggregations of remote fileroom 
            if (fileRoomGuid != _parameters.LocalFileRoomGuid)
            {
                subsetPattern = new SubsetPattern();

                //Filter
                switch (tableName)
                {
                    case "Doc":
                    case "DocConflict":
                    case "DocHist":
                    case "DocNote":
                    case "NoteTo":
                    case "DocSignOff":
                        {
                            subsetPattern.AddColumnValue("bid", (System.Guid)_parameters.BinderGuid);
                            break;
                        }
                    default:
                        {
                            // Unlisted tables, Tab and Binder among them, fall back to the
                            // overload without a file room.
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
                            // Both bid and did must match, limiting rows to this workpaper within
                            // this binder.
                            subsetPattern.AddColumnValue("did", (System.Guid)workpaperGuid);
                            break;
                        }
                    case "NoteTo":
                        {
                            // Loads only this workpaper's notes from the package, because the
                            // recursive call adds the did filter.
                            var docNoteSubsetPattern = CreateSubsetPattern("DocNote", fileRoomGuid, workpaperGuid);
                            var docNoteTable = RemoteBinDataAccessLayer.GetData("DocNote", docNoteSubsetPattern);
                            var workpaperNoteGuids = docNoteTable?.Rows.Count > 0 ?
                                docNoteTable.Rows.OfType<System.Data.DataRow>()
                                    .Select(dr => (System.Guid)dr["docnoteguid"]).ToList()
                                : new System.Collections.Generic.List<System.Guid>();

                            // NoteTo rows are matched on bid and also filtered after loading,
                            // keeping only those linked to a note of this workpaper.
                            subsetPattern.PostExpression = r => workpaperNoteGuids.Contains((System.Guid)r["docnoteguid"]);

                            break;
                        }
                }

                return subsetPattern;
            }

            return base.CreateSubsetPattern(tableName, fileRoomGuid, workpaperGuid);
        }
        #endregion Subset patterns
    }
}
