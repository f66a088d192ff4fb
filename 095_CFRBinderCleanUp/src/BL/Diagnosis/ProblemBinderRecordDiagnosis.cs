/*
 * Compares one binder record with another record of the same binder on a different CFR and adds a
 * BinderRecordProblem to the local record for each issue found. Nothing is checked when no such
 * other record exists. A local record with a bin record gets directory, workpaper, doc and trial
 * balance checks against the remote; otherwise it is only checked for archiving. Sync and
 * in-transit checks then run, and a redundant copy check follows when the local side has a bin
 * record or is archived. Missing doc records and missing trial balances are added with false as
 * the second argument, and the others with true.
 */
using System.Linq;
using CFRBinderCleanUp.BL.Entity;

namespace CFRBinderCleanUp.BL.Diagnosis
{
	public static class ProblemBinderRecordDiagnosis
	{
		public static void DetectProblems(ProblemBinderRecord localRecord, ProblemBinder problemBinder)
		{
			// This returns early when every record's CFR matches the local one, including when the
			// list holds only the local record.
			if (!problemBinder.ProblemBinderRecords.Exists(r => !r.CfrMatches(localRecord)))
			{
				return;
			}

			// Find takes the first record with a different CFR, and any further ones are ignored.
			ProblemBinderRecord remoteRecord = problemBinder.ProblemBinderRecords.Find(r => !r.CfrMatches(localRecord));

			if (localRecord.HasBinBinderRecord)
			{
				DetectIfBinderDirectoryIsMissing(localRecord, remoteRecord);
				DetectIfWorkpapersAreMissing(localRecord, remoteRecord);
				DetectIfDocRecordsAreMissing(localRecord, remoteRecord);
				DetectIfTrialBalanceIsMissing(localRecord, remoteRecord);
			}
			else
			{
				DetectIfArchived(localRecord);
			}

			DetectIfCfrLfrOutOfSync(localRecord);
			DetectIfInInTransitState(localRecord);

			if (localRecord.HasBinBinderRecordOrIsArchived)
				DetectIfRemoteCopyExists(localRecord, remoteRecord);
		}

		private static void DetectIfRemoteCopyExists(ProblemBinderRecord localRecord, ProblemBinderRecord remoteRecord)
		{
			// When both copies are still live, two problems are recorded: integrity unknown and
			// the redundant copy.
			if (remoteRecord.HasBinBinderRecordOrIsArchived)
			{
				localRecord.Problems.Add(new BinderRecordProblem(Problem.BinderRecordIntegrityUnknown, true));
				localRecord.Problems.Add(new BinderRecordProblem(Problem.RedundantCopyExists, true));
			}
		}

		private static void DetectIfArchived(ProblemBinderRecord localRecord)
		{
			if (localRecord.IsArchived)
			{
				Problem searchProblemType = Problem.BinderIsArchived;
				localRecord.Problems.Add(new BinderRecordProblem(searchProblemType, true));
			}
		}

		private static void DetectIfBinderDirectoryIsMissing(
			ProblemBinderRecord localRecord,
			ProblemBinderRecord remoteRecord
		)
		{
			if (!localRecord.BinderDirectoryExists)
			{
				// Whether the remote directory exists decides which of the two problems is
				// recorded.
				Problem searchProblemType = remoteRecord.BinderDirectoryExists
					? Problem.BinderDirectoryMissingFromThisServer
					: Problem.BinderDirectoryMissingFromBothServers;

				localRecord.Problems.Add(new BinderRecordProblem(searchProblemType, true));
			}
		}

		private static void DetectIfWorkpapersAreMissing(
			ProblemBinderRecord localRecord,
			ProblemBinderRecord remoteRecord
		)
		{
			// This is the set of docs with files present remotely minus those present locally;
			// Except and the later Contains rely on Doc equality to match docs across the two
			// records. Example: remote files {a,b,c} and local {a} give {b,c}.
			var missingDocsFoundRemotely =
				remoteRecord.Docs
					.FindAll(d => d.PhysicalFileExists)
					.Except(localRecord.Docs.FindAll(d => d.PhysicalFileExists))
					.ToList();

			if (missingDocsFoundRemotely.Any())
			{
				// Flags local docs that are missing and appear in that set;
				// CopyWorkpapersFromRemoteServer later reads this flag.
				localRecord.Docs.FindAll(
						d => d.PhysicalFileIsMissing() && missingDocsFoundRemotely.Contains(d)
					)
					.ForEach(d => d.PhysicalFileFoundOnRemoteServer = true);
			}


			// This problem is recorded only when the local binder directory exists.
			if (localRecord.BinderDirectoryExists && missingDocsFoundRemotely.Any())
			{
				localRecord.Problems.Add(new BinderRecordProblem(Problem.WorkpaperFilesMissingFromThisServer, true));
			}

			// A missing doc that was not flagged above counts as missing on both servers, which
			// adds both the backup problem and the dummy workpaper problem.
			if (localRecord.Docs.Exists(d => d.PhysicalFileIsMissing() && !d.PhysicalFileFoundOnRemoteServer))
			{
				localRecord.Problems.Add(new BinderRecordProblem(Problem.WorkpaperFilesMissingFromBothServers, true));
				localRecord.Problems.Add(new BinderRecordProblem(Problem.BackupOfMissingWorkpapersMightNotExist, true));
			}
		}

		private static void DetectIfDocRecordsAreMissing(
			ProblemBinderRecord localRecord,
			ProblemBinderRecord remoteRecord)
		{
			// An empty local doc list always counts as missing records; otherwise the problem is
			// added when any non-deleted remote doc has no matching non-deleted local doc.
			if (localRecord.Docs.Count == 0 ||
			    remoteRecord.Docs.FindAll(d => !d.Deleted).Except(localRecord.Docs.FindAll(d => !d.Deleted)).Any())
			{
				localRecord.Problems.Add(new BinderRecordProblem(Problem.MissingDocRecords, false));
			}
		}

		private static void DetectIfInInTransitState(ProblemBinderRecord record)
		{
			// A null destination, or one equal to the empty Guid string, means the record is not
			// in transit.
			if (record?.DestCfrGuid != null && record.DestCfrGuid != System.Guid.Empty.ToString())
			{
				record.Problems.Add(new BinderRecordProblem(Problem.InTransitLocally, true));
			}
		}

		private static void DetectIfCfrLfrOutOfSync(ProblemBinderRecord record)
		{
			// Any inequality between LfrGuid and CfrId counts as out of sync.
			if (record.LfrGuid != record.CfrId)
			{
				record.Problems.Add(new BinderRecordProblem(Problem.CfrLfrOutOfSyncLocally, true));
			}
		}

		private static void DetectIfTrialBalanceIsMissing(ProblemBinderRecord localRecord, ProblemBinderRecord remoteRecord)
		{
			// Deleted docs are excluded on the remote side but not on the local side, so a deleted
			// local trial balance still counts as present.
			if (remoteRecord.Docs.FindAll(d => !d.Deleted).FindAll(d => d.IsTrialBalance && d.TrialBalanceRecordExists)
				.Except(localRecord.Docs.FindAll(d => d.IsTrialBalance && d.TrialBalanceRecordExists)).Any())
			{
				localRecord.Problems.Add(new BinderRecordProblem(Problem.MissingTrialBalance, false));
			}
		}

		private static void DetectIfBinIsMissing(ProblemBinderRecord record)
		{
			if (!record.HasBinBinderRecord)
			{
				record.Problems.Add(new BinderRecordProblem(Problem.MissingBin, true));
			}
		}
	}
}
