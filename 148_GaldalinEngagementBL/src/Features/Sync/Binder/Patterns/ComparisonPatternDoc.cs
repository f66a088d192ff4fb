/*
 * Compares source and destination document-history tables to decide, per workpaper, which side's
 * document row wins during sync. The constructor runs an Algorithm over both history views, and
 * its add and update callbacks build up per-workpaper change counts and transfer flags in Results.
 * DetermineWinner later reads those tallies, so it relies on the constructor having finished the
 * history pass first. When UpdateParametersWithResults is set, decisions and pending conflicts are
 * also recorded in the shared Parameters lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Patterns
{
    class ComparisonPatternDoc : IComparisonPattern
    {
        /// <summary>
        /// Document columns exposed through Columns for the comparison.
        /// </summary>
        private readonly List<string> _columns = new List<string>()
        {
            "indx",
            "name",
            "docType",
            "ee_fileext",
            "dbflag",
            "checkoutby",
            "checkoutlocation",
            "assignto",
            "assigntolocation",
            "modifiedby",
            "dtmodified",
            "locked",
            "freeze"
        };

        public List<string> Columns
        {
            get
            {
                return _columns;
            }
        }

        /// <summary>
        /// When false, DetermineWinner adds nothing to DocResults and a two-sided conflict returns
        /// 0 instead of creating a conflict entry.
        /// </summary>
        public bool UpdateParametersWithResults = true;
        private readonly Parameters _parameters;

        /// <summary>
        /// Keyed by the workpaper guid read from the "did" column, and filled lazily through
        /// GetResult.
        /// </summary>
        private readonly Dictionary<Guid, ComparisonPatternDocResult> Results;

        public ComparisonPatternDoc(DataTable sourceDocHistoryTable, DataTable destinationDocHistoryTable, IPatternFactory patternFactory, Parameters parameters)
        {
            Results = new Dictionary<Guid, ComparisonPatternDocResult>();

            _parameters = parameters;
            // The views are disposed once the pass ends, but the tallies stay in Results.
            using (var sourceView = new DataView(sourceDocHistoryTable))
            using (var destinationView = new DataView(destinationDocHistoryTable))
            {
                GenerateResults(sourceView, destinationView, patternFactory);
            }

            // Tracing runs once, after every history row has been tallied.
            OutputResults();
        }

        private void GenerateResults(DataView sourceView, DataView destinationView, IPatternFactory patternFactory)
        {
            IIdentifierPattern identifierPattern = patternFactory.CreateIdentifierPattern("DocHist");
            IComparisonPattern comparisonPattern = patternFactory.CreateComparisonPattern("DocHist");

            // Both views get the same dochistguid sort before the algorithm walks them.
            sourceView.Sort = "dochistguid";
            destinationView.Sort = "dochistguid";

            var algorithm = new Algorithm(identifierPattern, comparisonPattern, true, true, false, false);

            algorithm.OnAddRow += (sender, args) =>
            {
                var workpaperGuid = (WorkpaperGuid)(Guid)args.RowView.Row["did"];
                var result = GetResult(workpaperGuid);
                var dbflag = (int)args.RowView.Row["dbflag"];
                // Bit 2 of dbflag marks a file transfer and bit 4 other data, so dbflag 6 sets
                // both; because of the OR, a flag once set is never cleared.
                result.FileTransferNeeded |= (((dbflag & 2) == 2));
                result.OtherTransferNeeded |= (((dbflag & 4) == 4));
                // A row added to the source view came from the destination, so it counts as a
                // destination change that the source lacks, and the reverse for the destination
                // view.
                if (args.View == sourceView)
                    result.DestinationChangeCountNotInSource++;
                else
                    result.SourceChangeCountNotInDestination++;
            };

            algorithm.OnUpdateRow += (sender, args) =>
            {
                var workpaperGuid = (WorkpaperGuid)(Guid)args.NewRowView.Row["did"];
                var result = GetResult(workpaperGuid);
                var newVersion = (double)args.NewRowView.Row["version"];
                var oldVersion = (double)args.OldRowView.Row["version"];
                // Only a change in the whole-number part of the version needs a file transfer: 3.2
                // to 3.7 does not, 3.9 to 4.0 does. Any update always marks other data for
                // transfer.
                result.FileTransferNeeded |= ((int)Math.Floor(newVersion) != (int)Math.Floor(oldVersion));
                result.OtherTransferNeeded = true;
                if (args.View == sourceView)
                    result.DestinationChangeCountNotInSource++;
                else
                    result.SourceChangeCountNotInDestination++;
            };

            algorithm.Execute(sourceView, destinationView);
        }

        private void OutputResults()
        {
            // A workpaper is reported as a conflict when both sides have changes the other lacks.
            if (GaldalinTrace.IsActive(3))
            {
                foreach (var data in Results)
                {
                    var result = data.Value;
                    var workpaperGuid = (WorkpaperGuid) data.Key;
                    GaldalinTrace.WriteLine(
                        $"{workpaperGuid} - Local Changes: {result.SourceChangeCountNotInDestination} Remote Changes: {result.DestinationChangeCountNotInSource} File Transfer Needed: {result.FileTransferNeeded} Other Transfer Needed: {result.OtherTransferNeeded} Conflict: {result.SourceChangeCountNotInDestination > 0 && result.DestinationChangeCountNotInSource > 0}");
                }
            }
        }

        /// <summary>
        /// Never returns null; a workpaper with no history changes gets zero counts and false
        /// flags.
        /// </summary>
        public ComparisonPatternDocResult GetResult(WorkpaperGuid workpaperGuid)
        {
            if (!Results.ContainsKey(workpaperGuid))
            {
                Results.Add(workpaperGuid, new ComparisonPatternDocResult());
            }
            return Results[workpaperGuid];
        }

        public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
        {
            var workpaperGuid = (WorkpaperGuid)(Guid)rowSource["did"];
            var result = GetResult(workpaperGuid);

            // this will set flags if either the file needs to be updated
            // or if other changes need to be updated (not file)
            var syncCheckedOut = ((int)rowSource["dbflag"] & 0x1) != ((int)rowDestination["dbflag"] & 0x1);
            // For example, source dbflag 1 against destination dbflag 0 differ in bit 0, which
            // forces both transfers.
            result.FileTransferNeeded |= syncCheckedOut;
            result.OtherTransferNeeded |= syncCheckedOut;
            var ret = DetermineWinner(rowSource, rowDestination, result, workpaperGuid);

            // Records a result only if this workpaper has no entry yet, or if all of its entries
            // are conflicts. The destination row is stored when it wins (-1); otherwise the source
            // row is stored, ties included.
            if (UpdateParametersWithResults && _parameters.DocResults.All(r => r.WorkpaperGuid != workpaperGuid || r.IsConflict))
            {
                var resultInfo = new DocResultInfo(
                    ret == -1
                        ? rowDestination
                        : rowSource,
                    null, ret, result.FileTransferNeeded, result.OtherTransferNeeded);

                _parameters.DocResults.Add(resultInfo);
            }

            return ret;
        }
        /// <summary>
        /// Returns 1 when the source wins, -1 when the destination wins and 0 for no change, based
        /// on the change counts gathered by the constructor.
        /// </summary>
        private int DetermineWinner(DataRow rowSource, DataRow rowDestination, ComparisonPatternDocResult result, WorkpaperGuid workpaperGuid)
        {
            if (result.DestinationChangeCountNotInSource > 0 &&
                result.SourceChangeCountNotInDestination > 0)
            {
                // When both sides changed, doctype 999 is not treated as a conflict and resolves
                // to 0.
                if ((short) rowSource["doctype"] == 999)
                {
                    return 0;
                }
                // If both sides have bit 0 of dbflag set, the result is also 0.
                if (((int) rowSource["dbflag"] & 0x1) == 0x1 &&
                    ((int) rowDestination["dbflag"] & 0x1) == 0x1)
                {
                    return 0;
                }
                if (!UpdateParametersWithResults)
                {
                    return 0;
                }
                // Reuses any existing conflict entry for the workpaper so that repeated calls do
                // not add duplicates.
                var conflict = _parameters.ConflictDocResults.FirstOrDefault(c => c.WorkpaperGuid == workpaperGuid);
                if (conflict == null)
                {
                    conflict = new ConflictDocResultInfo(rowSource, rowDestination, _parameters);
                    _parameters.ConflictDocResults.Add(conflict);
                }
                // A resolved conflict maps a Result of 1 to a source win and any other resolved
                // value to 0; an unresolved one (-1) returns -1.
                if (conflict.Result != -1)
                {
                    return conflict.Result == 1 
                        ? 1 
                        : 0;
                }
                return -1;
            }
            if (result.DestinationChangeCountNotInSource > 0 &&
                result.SourceChangeCountNotInDestination == 0)
            {
                return -1;
            }
            if (result.DestinationChangeCountNotInSource == 0 &&
                result.SourceChangeCountNotInDestination > 0)
            {
                return 1;
            }
            return 0;
        }
    }
}
