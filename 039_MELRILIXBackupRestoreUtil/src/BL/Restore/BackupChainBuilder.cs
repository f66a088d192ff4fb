/*
 * Builds restore chains for every database in a selected transaction-log backup file by walking
 * each backup set back to a full backup, then merges them into one ordered list of backup files
 * for the wizard's report. The UI thread calls TryToBuildLogBackupChainsForAllDatabases, which
 * runs TryToBuildLogBackupChains on a worker thread while pumping messages, so progress updates
 * are marshalled back to the progress bar. Predecessors come from FilesInSelectedFolder, the
 * server's backup history, or placeholder sets when nothing is found. The CENTRALADMIN chain seeds
 * BackupFileChain and the other chains are merged into it. CheckMissingBins and
 * MarkSelectedBackupsForRestore later read the DatabaseBackupChains and BackupFileChain left by
 * the last build.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELRILIX.BackupRestoreUtil.FileAccess;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Galdalin.Engagement.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace MELRILIX.BackupRestoreUtil.BL.Restore {
	public class BackupChainBuilder {
		private bool ProgressBarAccessible;
		/// <summary>
		/// Counter for the cycling display in UpdateProgressbar; TryToBuildLogBackupChains resets
		/// it to 1 before each build.
		/// </summary>
		private int CurrentProgressPercentage;
		internal BackupRestoreWizard Wizard { get; set; }
		internal FilesInFolder FilesInSelectedFolder { get; set; }
		/// <summary>
		/// Registry of every BackupFile object met during a build, placeholders included;
		/// FindPreviousBackupSetInDatabase looks files up here by FullPath so databases in one
		/// physical file share one object.
		/// </summary>
		internal List<BackupFile> BackupFiles { get; set; } = new List<BackupFile>();
		/// <summary>
		/// One chain per database, each queue ordered oldest set first; cleared by
		/// InitializeDatabaseChainBuild and read later by the selection and missing-database
		/// checks.
		/// </summary>
		internal List<DatabaseBackupChain> DatabaseBackupChains { get; set; } = new List<DatabaseBackupChain>();
		/// <summary>
		/// Merged list of backup files, newest first; MarkRestorableFilesInBackupFileChain walks it
		/// in reverse to number files from the oldest.
		/// </summary>
		internal Queue<BackupFile> BackupFileChain { get; set; } = new Queue<BackupFile>();
		/// <summary>
		/// Upper-cased names recorded by HandleMissingBins when a missing-database warning is
		/// raised.
		/// </summary>
		internal List<string> MissingBinsFromLastLogBackup { get; set; } = new List<string>();
		/// <summary>
		/// Path used by the most recent rebuild; NeedRebuild compares against it to decide whether
		/// the cached ChainBuildStatus can be returned.
		/// </summary>
		internal string LastTransactionLogbackup { get; set; } = string.Empty;
		internal LogBackupChainsBuildStatus ChainBuildStatus { get; set; }
		private ProgressBar PbStatus { get; set; }
		internal bool ChainsHaveBeenRebuilt { get; set; }
		/// <summary>
		/// Matches the signature of TryToBuildLogBackupChains so that method can be started on a
		/// worker thread with BeginInvoke.
		/// </summary>
		private delegate LogBackupChainsBuildStatus ChainBuildingDelegate(Server smosvr, string lastLogBackupFullPath);
		public BackupChainBuilder(BackupRestoreWizard wizard) {
			this.Wizard = wizard;
			ChainBuildStatus = LogBackupChainsBuildStatus.None;
			// The progress bar is taken from the wizard's second page at construction, so that
			// page must already exist.
			PbStatus = wizard.GetSecondPage().pbBackupRestore;
			ChainsHaveBeenRebuilt = false;
			ProgressBarAccessible = true;
			CurrentProgressPercentage = 1;
		}

		/// <summary>
		/// Handler for events that carry PercentCompleteEventArgs; it forwards the percentage
		/// through the thread-marshalling setter.
		/// </summary>
		public void chainBuild_PercentComplete(object sender, PercentCompleteEventArgs e) {
			SetProgressBarValue(e.Percent);
		}

		private void SetProgressBarValue(int percent) {
			// The chain build runs on a worker thread, so off the UI thread this method re-enters
			// itself through Invoke and the value is written on the UI thread.
			if (PbStatus.InvokeRequired) {
				ProgressBarDelegate progressBarDelegate = this.SetProgressBarValue;
				PbStatus.Invoke(progressBarDelegate, new object[]{percent});
			} else {
				PbStatus.Value = percent;
			}
		}

		internal void UpdateProgressbar() {
			// Steps by 4 and wraps: from 97 the next value is 101, which exceeds 100 and becomes
			// 1, so the bar keeps cycling when no total is known.
			CurrentProgressPercentage += 4;
			if (CurrentProgressPercentage > 100) {
				CurrentProgressPercentage = 1;
			}
			SetProgressBarValue(CurrentProgressPercentage);
		}

		private void InitProgressBar(int iMax, int iMin, int iStep) {
			// Same marshalling as SetProgressBarValue; the worker thread calls this before the
			// per-database loop.
			if (PbStatus.InvokeRequired) {
				InitProgressBarDelegate initProgressBarDelegate = this.InitProgressBar;
				PbStatus.Invoke(initProgressBarDelegate, new object[] {iMax, iMin, iStep});
			} else {
				PbStatus.Maximum = iMax;
				PbStatus.Minimum = iMin;
				PbStatus.Step = iStep;
			}
		}

		private void ResetProgressBar() {
			// Writes directly without Invoke; its only caller runs it in the finally block of
			// TryToBuildLogBackupChainsForAllDatabases on the calling thread.
			PbStatus.Maximum = 100;
			PbStatus.Minimum = 0;
			PbStatus.Step = 10;
		}

		internal LogBackupChainsBuildStatus TryToBuildLogBackupChainsForAllDatabases(Server smosvr, string lastLogBackupFullPath) {
			try {
				// The same path with unchanged folder content means the chains, status and report
				// from the previous build still apply.
				if (!NeedRebuild(lastLogBackupFullPath)) {
					// There is no need to rebuild, we just use the backup chain from the last build
					return ChainBuildStatus;
				}
				ChainsHaveBeenRebuilt = true;
				LastTransactionLogbackup = lastLogBackupFullPath;
				PbStatus.Visible = true;
				// The build runs on a thread-pool thread while this thread spins on DoEvents;
				// pumping messages is what lets the worker's Invoke calls to the progress bar
				// complete instead of waiting on a blocked UI thread. The server handed over is
				// the one on the wizard's second page.
				ChainBuildingDelegate chainBuildingDelegate = TryToBuildLogBackupChains;
				IAsyncResult asyncResult = chainBuildingDelegate.BeginInvoke(Wizard.GetSecondPage().smosvr, lastLogBackupFullPath, null, null);
				while (!asyncResult.IsCompleted) {
					Application.DoEvents();
				}
				// EndInvoke returns the worker's status or rethrows its exception, which the catch
				// below records as UnknownErrors before propagating.
				ChainBuildStatus = chainBuildingDelegate.EndInvoke(asyncResult);
			} catch (Exception) {
				ChainBuildStatus = LogBackupChainsBuildStatus.UnknownErrors;
				throw;
			} finally {
				// Runs on success and failure alike, so the bar is hidden and its range restored
				// even when the build throws.
				PbStatus.Visible = false;
				ResetProgressBar();
			}
			return ChainBuildStatus;
		}

		[Timing]
		internal LogBackupChainsBuildStatus TryToBuildLogBackupChains(Server smosvr, string selectedBackupFullPath) {
			// countChainsBuilt counts databases whose chain reached a full backup without being
			// flagged as missing files; totalDatabasesToRestore counts every database examined.
			// Equality of the two decides Succeeded versus ChainsAreIncompleted.
			var countChainsBuilt = 0;
			var totalDatabasesToRestore = 0;
			try {
				var smosvr1 = smosvr;
				// Clears the chains of any previous build and points FilesInSelectedFolder at the
				// folder of the selected file.
				InitializeDatabaseChainBuild(selectedBackupFullPath);
				BackupFile backupFile = null;
				// Throws a DisplayableException when the file cannot be read as a backup or has no
				// transaction mark name; backupFile is set once it returns.
				ValidateSelectedBackupFile(ref backupFile);
				var transactionLogBackupSets = backupFile.TransactionLogBackupSets();
				const int iMax = 100;
				InitProgressBar(iMax, 1, 1);
				DatabaseBackupChain databaseBackupChain;
				CurrentProgressPercentage = 1;
				transactionLogBackupSets.ForEach(a => {
					totalDatabasesToRestore++;
					if (BuildSingleDatabaseChain(smosvr1, a, out databaseBackupChain)) {
						if (!databaseBackupChain.MissingBackupFiles) {
							countChainsBuilt++;
						}
					}
					// Integer percentage of sets processed, e.g. the 3rd of 8 sets gives 3*100/8 =
					// 37; Count is non-zero whenever this lambda runs.
					int percentDone = totalDatabasesToRestore * 100 / transactionLogBackupSets.Count;
					SetProgressBarValue(percentDone);
				});

				// Checks the required database names against chains from the selected file only,
				// before databases found elsewhere are added; a user refusal returns
				// ProcessAbortedByUser without merging or building the report.
				var validationStatus = ValidatebackupChains();
				if (validationStatus != LogBackupChainsBuildStatus.Succeeded) {
					return validationStatus;
				}

				// Adds databases that appear in earlier files of the CENTRALADMIN chain but not in
				// the selected file, raising both counters.
				AddMIssingDatabases(smosvr1, ref totalDatabasesToRestore, ref countChainsBuilt);

				LogBackupChainsBuildStatus chainsBuildStatus;
				if (countChainsBuilt == totalDatabasesToRestore) {
					chainsBuildStatus = LogBackupChainsBuildStatus.Succeeded;
				} else {
					chainsBuildStatus = LogBackupChainsBuildStatus.ChainsAreIncompleted;
				}

				// Merging must come before the report because the report steps number and mark the
				// merged BackupFileChain.
				MergeBackupFileChains();
				PrepareBackupChainReport(chainsBuildStatus);
				// Forces the bar to 100, since databases added after the loop do not update the
				// per-set percentages.
				SetProgressBarValue(iMax);
				return chainsBuildStatus;
			} catch (DisplayableException dex) {
				// HandleMissingBins reports the user's No by throwing with this exact resource
				// text, so matching the message tells a deliberate cancellation apart from other
				// displayable errors, which are rethrown unchanged.
				if (dex.Message == BackupRestoreWizard.resMgr.GetString("DATA_MAY_LOOSE_CONSISTENCY_AFTER_RESTORE")) {
					return LogBackupChainsBuildStatus.ProcessAbortedByUser;
				}
				throw;
			} catch (Exception e) {
				Wizard.LogApp.WriteException("TryToBuildLogBackupChainsForAllDatabases()", e);
				Wizard.LogApp.SaveLogFile();
				String msg = BackupRestoreWizard.resMgr.GetString("FAILED_TO_BUILD_BACKUP_CHAIN_FOR_ALL_DATABASES");
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.WriteToLogFile(msg);
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.SaveLogFile();
				throw new DisplayableException(msg);
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		private void PrepareBackupChainReport(LogBackupChainsBuildStatus chainsBuildStatus) {
			// Numbering and restorability come first because the visibility step reads CanRestore.
			MarkRestorableFilesInBackupFileChain();
			MarkAllBackupSetsAsSelected();
			if (chainsBuildStatus == LogBackupChainsBuildStatus.ChainsAreIncompleted) {
				// Visibility and tooltips are adjusted only for incomplete chains; a fully built
				// chain keeps the visibility its files already had.
				MarkVisibleFilesInBackupFileChain();
				UpdateBackupFileToolTips();
			}
		}

		private bool BuildSingleDatabaseChain(Server smosvr, BackupSet selectedBackupSet, out DatabaseBackupChain databaseBackupChain) {
			FilesInSelectedFolder.ResetQueue();
			databaseBackupChain = new DatabaseBackupChain(selectedBackupSet.DatabaseName);
			// The chain is stored even when it did not reach a full backup, so incomplete chains
			// still appear in the report and count towards the total.
			var atLeastMinimumsuccess = TryToBuildSingleDatabaseBackupChainRecursively(smosvr, selectedBackupSet, ref databaseBackupChain);
			DatabaseBackupChains.Add(databaseBackupChain);
			// Only the CENTRALADMIN chain seeds BackupFileChain, reversed so its newest file comes
			// first. If the selected file has no such set, BackupFileChain stays empty and
			// MergeBackupFileChains starts from the first other chain.
			if (selectedBackupSet.DatabaseName.ToUpper() == "CENTRALADMIN") {
				BackupFileChain = BackupFileChainFromBackupSetChain(new Queue<BackupSet>(databaseBackupChain.BackupChain.Reverse()));
			}
			return atLeastMinimumsuccess;
		}

		private void AddMIssingDatabases(Server smosvr, ref int totalDatabasesToRestore, ref int countChainsBuilt) {
			// Precondition: at least one database from the selected file was processed.
			if (totalDatabasesToRestore <= 0) {
				throw new ArgumentOutOfRangeException("totalDatabasesToRestore");
			}

			// May show a warning and throw the cancellation DisplayableException when a missing
			// name is a bin database and the user answers No.
			var missingDatabases = MissingDatabases();
			foreach (var bs in missingDatabases) {
				// The total grows even when the chain fails, and a failed chain is not stored, so
				// such a database makes the build ChainsAreIncompleted.
				totalDatabasesToRestore++;
				var databaseBackupChain = new DatabaseBackupChain(bs.DatabaseName);
				if (TryToBuildSingleDatabaseBackupChainRecursively(smosvr, bs, ref databaseBackupChain)) {
					DatabaseBackupChains.Add(databaseBackupChain);
					if (!databaseBackupChain.MissingBackupFiles) {
						countChainsBuilt++;
					}
				}
			}
		}

		internal bool NeedRebuild(string lastLogBackupFullPath) {
			// A different path always forces a rebuild; otherwise the folder listing is asked
			// whether its content changed.
			if (lastLogBackupFullPath != LastTransactionLogbackup) {
				return true;
			}
			return FilesInSelectedFolder.ContentHasChangedInFolder(lastLogBackupFullPath);
		}

		private void InitializeDatabaseChainBuild(string lastLogBackupFullPath) {
			BackupFileChain = new Queue<BackupFile>();
			DatabaseBackupChains = new List<DatabaseBackupChain>();
			// The folder listing is created on the first build and reused with the new folder on
			// later builds.
			if (FilesInSelectedFolder == null) {
				FilesInSelectedFolder = new FilesInFolder(Wizard, lastLogBackupFullPath, this);
			} else {
				FilesInSelectedFolder.Changefolder(lastLogBackupFullPath);
			}
		}

		private void ValidateSelectedBackupFile(ref BackupFile backupFile) {
			if (!FilesInSelectedFolder.SelectedFile.BackupFileFromFile(Wizard, ref backupFile)) {
				throw new DisplayableException(BackupRestoreWizard.resMgr.GetString("FORMAT_FOR_THE_SELECTED_LOG_BACKUP_FILE_IS_NOT_VALID"));
			}
			// A log backup without a transaction mark name is treated as an invalid selection and
			// gets the same message as an unreadable file.
			if (backupFile.TransactionMarkName.Length == 0) {
				throw new DisplayableException(BackupRestoreWizard.resMgr.GetString("FORMAT_FOR_THE_SELECTED_LOG_BACKUP_FILE_IS_NOT_VALID"));
			}
		}

		private LogBackupChainsBuildStatus ValidatebackupChains() {
			// These three name groups are mandatory; if any is missing the build aborts with a
			// DisplayableException that reaches the caller as an error.
			if (!DatabaseBackupChains.Exists(a => a.DatabaseName.ToUpper().StartsWith("CENTRALBIN_")) ||
				!DatabaseBackupChains.Exists(a => a.DatabaseName.ToUpper() == "TB_CENTRALADMIN") ||
				!DatabaseBackupChains.Exists(a => a.DatabaseName.ToUpper().StartsWith("TB_CENTRALBIN_"))) {
				throw new DisplayableException(BackupRestoreWizard.resMgr.GetString("DATABASES_WITH_MINIMUM_REQUIREMENT_ARE_MISSING"));
			}
			// The KC group is optional: if any of its three names is missing the user is asked,
			// and No returns ProcessAbortedByUser instead of throwing.
			if (!DatabaseBackupChains.Exists(a => a.DatabaseName.ToUpper() == "KC") ||
				!DatabaseBackupChains.Exists(a => a.DatabaseName.ToUpper() == "KC_CENTRALADMIN") ||
				!DatabaseBackupChains.Exists(a => a.DatabaseName.ToUpper().StartsWith("KC_CENTRALBIN_"))) {
				var confirmation = MessageBox.Show(BackupRestoreWizard.resMgr.GetString("KNOWLEDGE_COACH_DATABASES_ARE_MISSING"), BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (confirmation == DialogResult.No) {
					return LogBackupChainsBuildStatus.ProcessAbortedByUser;
				}
			}
			return LogBackupChainsBuildStatus.Succeeded;
		}

		private List<BackupSet> MissingDatabases() {
			var missingBackupSets = MissingDatabasesFromBackupChains(DatabaseBackupChains);
			// Warns about missing bin databases before their chains are built; a No from the user
			// throws out of this method.
			HandleMissingBins(missingBackupSets.Select(a => a.DatabaseName).ToList(), true);
			return missingBackupSets;
		}

		internal void CheckMissingBins(BackupFile selectedBackupFile) {
			// A database counts as missing when the selected file has no set for it and none of
			// its chain's files has a higher Sequence than the selected file; Sequence counts up
			// from the oldest file in MarkRestorableFilesInBackupFileChain.
			var missingDatabases = DatabaseBackupChains
				.Where(p1 => !selectedBackupFile.BackupSets.Any(p2 => p2.DatabaseName == p1.DatabaseName) && 
							!p1.BackupChain.Any(a => a.BackupFile.Sequence > selectedBackupFile.Sequence))
				.Select(a => a.DatabaseName).ToList();
			if (!missingDatabases.Any()) {
				return;
			}
			HandleMissingBins(missingDatabases, true);
		}

		private void HandleMissingBins(List<String> missingDatabases, bool displayWarning) {
			// Nothing happens unless at least one name has one of the three bin prefixes; when one
			// does, all missing names, bin or not, are recorded and listed.
			if (missingDatabases.Exists(a => a.ToUpper().StartsWith("CENTRALBIN_") || a.ToUpper().StartsWith("TB_CENTRALBIN_") || a.ToUpper().StartsWith("KC_CENTRALBIN_"))) {
				var msg = BackupRestoreWizard.resMgr.GetString("DATABASES_ARE_MISSING_FROM_THE_SELECTED_BACKUP_FILE") + "\r\n\r\n";
				// Replaced rather than appended, so it holds only the names from the latest
				// warning.
				MissingBinsFromLastLogBackup = new List<String>();
				foreach (var s in missingDatabases) {
					MissingBinsFromLastLogBackup.Add(s.ToUpper());
					msg = msg + "[" + s + "]" + "\r\n";
				}
				msg = msg + "\r\n\r\n" + BackupRestoreWizard.resMgr.GetString("DATA_MAY_LOOSE_CONSISTENCY_AFTER_RESTORE");
				// With displayWarning false the names are recorded silently; both callers in this
				// class pass true.
				if (!displayWarning) {
					return;
				}
				var confirmation = MessageBox.Show(msg, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (confirmation == DialogResult.No) {
					// Throwing with this resource text is how a No is reported;
					// TryToBuildLogBackupChains matches the message and returns
					// ProcessAbortedByUser.
					throw new DisplayableException(BackupRestoreWizard.resMgr.GetString("DATA_MAY_LOOSE_CONSISTENCY_AFTER_RESTORE"));
				}
			}
		}

		private void MarkVisibleFilesInBackupFileChain() {
			// Every file starts visible; a restorable file stays visible only if it holds more
			// than one backup set, its mark name starts with "MarkedTran_", and
			// HasMinimumRequiredDatabases holds. Files that cannot be restored stay visible.
			foreach (var bf in BackupFileChain) {
				bf.Visible = true;
				if (bf.CanRestore) {
					if (bf.BackupSets.Count <= 1 || !bf.TransactionMarkName.StartsWith("MarkedTran_") || !bf.HasMinimumRequiredDatabases()) {
						bf.Visible = false;
					}
				}
			}
		}

		private void MarkRestorableFilesInBackupFileChain() {
            var canRestore = true;
			var sequence = 0;
            // Walks from the oldest file, since BackupFileChain is newest first, and numbers files
            // from 1. The first placeholder or file absent from the folder turns canRestore off
            // for it and every newer file, e.g. [Full, Log1, missing, Log3] gives true, true,
            // false, false.
            foreach (BackupFile bf in BackupFileChain.Reverse()) {
				bf.Sequence = ++sequence;
                if (bf.IsDummy || !bf.FoundInSelectedFolder) {
                    canRestore = false;
                }
                bf.CanRestore = canRestore;
                if (bf.CanRestore) {
                    bf.Status = BackupFileStatus.CanBeRestored;
                } else {
                    // Only CanBeRestored is downgraded; other statuses, such as placeholder
                    // statuses, are kept.
                    if(bf.Status == BackupFileStatus.CanBeRestored) {
                        bf.Status = BackupFileStatus.LocatedButCanNotBeRestored;
                    }
                }
            }
		}

		[Timing]
		private void MergeBackupFileChains() {
			try {
				// CENTRALADMIN is skipped because its chain already forms BackupFileChain; each
				// other chain is reversed to newest first to match the main chain before merging.
				foreach (var databaseBackupChain in DatabaseBackupChains.FindAll(a => a.DatabaseName.ToUpper() != "CENTRALADMIN")) {
					var incomingChain = BackupFileChainFromBackupSetChain(new Queue<BackupSet>(databaseBackupChain.BackupChain.Reverse()));
					BackupFileChain = MergeSingleBackupChainIntoMainBackupFileChain(BackupFileChain, incomingChain, databaseBackupChain.BackupChain.ToList());
				}
			} catch (Exception e) {
				Wizard.LogApp.WriteException("MergeBackupFileChains()", e);
				Wizard.LogApp.SaveLogFile();
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.WriteToLogFile(BackupRestoreWizard.resMgr.GetString("FAILED_TO_MERGE_BACKUP_FILE_CHAINS_FOR_REPORT"));
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.SaveLogFile();
				throw;
			}
		}

		private Queue<BackupFile> BackupFileChainFromBackupSetChain(Queue<BackupSet> backupSetChain) {
			// A file holding sets from several steps appears once, and placeholders marked
			// DummyPossibleTransactionLog are left out of file chains.
			return new Queue<BackupFile>((backupSetChain.Select(a => a.BackupFile)).Distinct().Where(b => b.Status != BackupFileStatus.DummyPossibleTransactionLog));
		}

		/// <summary>
		/// Walks both newest-first queues head to head and appends leftovers at the end; every
		/// branch dequeues from at least one queue, so the loop ends.
		/// </summary>
		private Queue<BackupFile> MergeSingleBackupChainIntoMainBackupFileChain(Queue<BackupFile> mainChain, Queue<BackupFile> incomingChain, List<BackupSet> incomingdatabaseBackupChain) {
			var mainChainSucceded = true;
			// The main chain counts as succeeded only when every file in it is CanBeRestored; this
			// decides below whether an incoming single-database full placeholder is kept or
			// dropped.
			if (mainChain.Any(a => a.Status != BackupFileStatus.CanBeRestored)) {
				mainChainSucceded = false;
			}
			var combinedBackupSetChainQueue = new Queue<BackupFile>();

			while (mainChain.Any() && incomingChain.Any()) {
				var backupFile = mainChain.First();
				var incomingFile = incomingChain.First();
				// Sets of the incoming database stored in the incoming head file, copied into the
				// shared file when both chains hold it.
				var missingForcedBs = incomingdatabaseBackupChain.FindAll(a => a.BackupFile.Equals(incomingFile));
				// Same file in both chains: keep one copy, add the incoming database's sets to it,
				// and advance both queues.
				if (backupFile.Equals(incomingFile)) {
					AddMissingBackupSetToBackupFile(mainChain.First(), missingForcedBs);
					combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
					incomingChain.Dequeue();
				} else if (backupFile.Status == incomingFile.Status && backupFile.Status == BackupFileStatus.DummySingleDatabaseTransactionLog) {
					combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
					incomingChain.Dequeue();
					combinedBackupSetChainQueue.Last().Status = BackupFileStatus.DummyTransactionLog;
				} else if (backupFile.DisplayName == incomingFile.DisplayName) {
					combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
					incomingChain.Dequeue();
				} else if (backupFile.FoundInSelectedFolder == incomingFile.FoundInSelectedFolder && backupFile.ExternalBackupType == ExternalBackupType.Full && incomingFile.ExternalBackupType == ExternalBackupType.Full) {
					combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
					incomingChain.Dequeue();
				} else if (!mainChainSucceded && incomingFile.Status == BackupFileStatus.DummySingleDatabaseFull) {
					incomingChain.Dequeue();
				} else if (mainChainSucceded && incomingFile.Status == BackupFileStatus.DummySingleDatabaseFull) {
					combinedBackupSetChainQueue.Enqueue(incomingChain.Dequeue());
				} else if (mainChain.Contains(incomingFile) || mainChain.Where(a => a.DisplayName == incomingFile.DisplayName).Any()) {
					combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
				} else if (incomingChain.Contains(backupFile) || incomingChain.Where(a => a.DisplayName == backupFile.DisplayName).Any()) {
					combinedBackupSetChainQueue.Enqueue(incomingChain.Dequeue());
				} else if (mainChain.Where(a => a.ExternalBackupType == incomingFile.ExternalBackupType && a.FoundInSelectedFolder == incomingFile.FoundInSelectedFolder && !a.FoundInSelectedFolder).Any()) {
					combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
				} else if (combinedBackupSetChainQueue.Any() && !combinedBackupSetChainQueue.Last().FoundInSelectedFolder && !incomingFile.FoundInSelectedFolder && combinedBackupSetChainQueue.Last().ExternalBackupType == ExternalBackupType.TransactionLog && incomingFile.ExternalBackupType == ExternalBackupType.Full) {
					incomingChain.Dequeue();
				} else {
					combinedBackupSetChainQueue.Enqueue(incomingChain.Dequeue());
				}
			}

			// Possibly missing some files from backup folder
			while (incomingChain.Any()) {
				combinedBackupSetChainQueue.Enqueue(incomingChain.Dequeue());
			}
			while (mainChain.Any()) {
				combinedBackupSetChainQueue.Enqueue(mainChain.Dequeue());
			}
			return combinedBackupSetChainQueue;
		}

		private void AddMissingBackupSetToBackupFile(BackupFile backupFile, List<BackupSet> backupSets) {
			// Adds only sets the file does not already hold, so repeated merges do not duplicate
			// sets.
			backupFile.BackupSets.AddRange(backupSets.FindAll(a => !backupFile.BackupSets.Contains(a)));
		}

		[Timing]
		private List<BackupSet> MissingDatabasesFromBackupChains(List<DatabaseBackupChain> databaseBackupChains) {
			var missingBackupSets = new List<BackupSet>();
			// Upper-cased names that already have chains; names found below are appended before
			// the next file is checked.
			var databases = databaseBackupChains.Select(a => a.DatabaseName.ToUpper()).ToList();
			var databaseBackupChainCentralAdmin = databaseBackupChains.Find(a => a.DatabaseName.ToUpper() == "CENTRALADMIN");
			// Without a CENTRALADMIN chain there is no reference file chain, so nothing is
			// reported missing.
			if (null == databaseBackupChainCentralAdmin) {
				return missingBackupSets;
			}
			// Here BackupFileChain is still the CENTRALADMIN chain, newest first, so every file
			// except its oldest (the last) is scanned for sets of databases that have no chain
			// yet.
			BackupFileChain.Where(a => !a.Equals(BackupFileChain.Last())).ToList().ForEach(a => {
								missingBackupSets.AddRange(a.BackupSetsNotIn(databases));
								databases.AddRange(missingBackupSets.Where(b=>!databases.Contains(b.DatabaseName)).Select(c => c.DatabaseName));
							});
			return missingBackupSets;
		}

		[Timing]
		private bool FindPreviousBackupSet(Server smosvr, BackupSet backupSet, ref BackupSet previousBackupSet) {
			if (FindPreviousBackupSetInPhysicalFile(backupSet, ref previousBackupSet)) {
				return true;
			}
			if (FindPreviousBackupSetInDatabase(smosvr, backupSet, ref previousBackupSet)) {
				return true;
			}
			// Sets read from the server's history are created with IsDummy true, so once a chain
			// passes through the history it continues on this branch.
			if (backupSet.IsDummy) {
				if (FindDisconnectedPreviousdBackupSetInBackupFile(backupSet, ref previousBackupSet)) {
					return true;
				}
				if (FindFullbackupSetForTransactionLogBackup(backupSet, out previousBackupSet)) {
					return true;
				}
				// Before the candidate search, the set's file is renamed with the
				// possibly-missing-logs message and marked DummyPossibleTransactionLog, which
				// keeps it out of file chains built by BackupFileChainFromBackupSetChain.
				backupSet.BackupFileName = BackupRestoreWizard.resMgr.GetString("ONE_OR_MORE_TRANSACTION_LOG_BACKUP_FILES_MIGHT_BE_MISSING");
				backupSet.BackupFile.Name = backupSet.BackupFileName;
				backupSet.BackupFile.Status = BackupFileStatus.DummyPossibleTransactionLog;
				if (FindCandidateFullBackupFile(backupSet, ref previousBackupSet)) {
					return true;
				}
				if (CreateDummyPreviousBackupSet(backupSet, InternalBackupType.Full, ref previousBackupSet)) {
					return true;
				}
			} else {
				if (CreateDummyPreviousBackupSet(backupSet, InternalBackupType.TransactionLog, ref previousBackupSet)) {
					return true;
				}
			}
			return false;
		}

		[Timing]
		private bool FindDisconnectedPreviousdBackupSetInBackupFile(BackupSet backupSet, ref BackupSet previousBackupSet) {
			// Filter for an earlier set of the same database, family and base full backup whose
			// LastLSN does not pass this set's FirstLSN, on either of its recovery forks; it is
			// handed to FindBackupSetWithMaxLSN.
			var searclString = "     DatabaseName = '" + backupSet.DatabaseName + "' AND FamilyGUID = '" + backupSet.FamilyGuid + "' AND DatabaseBackupLSN = " + backupSet.DatabaseBackupLSN + " AND LastLSN <= " + backupSet.FirstLSN + " AND (   RecoveryForkID = '" + backupSet.RecoveryForkID + "'      OR  RecoveryForkID =  '" + backupSet.FirstRecoveryForkID + "'     )";
			return FilesInSelectedFolder.FindBackupSetWithMaxLSN(searclString, ref previousBackupSet);
		}

		[Timing]
		private bool FindCandidateFullBackupFile(BackupSet backupSet, ref BackupSet previousBackupSet) {
			// Filter for a full backup (BackupType = 1) of the same database and family whose
			// FirstLSN equals this set's DatabaseBackupLSN.
			string searclString = "     DatabaseName = '" + backupSet.DatabaseName + "' AND FamilyGUID = '" + backupSet.FamilyGuid + "' AND BackupType = 1  AND FirstLSN = " + backupSet.DatabaseBackupLSN;
			return FilesInSelectedFolder.FindFullBackupSetWithMatchedFileName(searclString, ref previousBackupSet);
		}

		private bool CreateDummyPreviousBackupSet(BackupSet backupSet, InternalBackupType internalBackupType, ref BackupSet dummyPreviousBackupSet) {
			return CreateDummyPreviousBackupSet(backupSet, internalBackupType, ref dummyPreviousBackupSet, false);
		}

		private bool CreateDummyPreviousBackupSet(BackupSet backupSet, InternalBackupType internalBackupType, ref BackupSet dummyPreviousBackupSet, bool createAsForkPointIndicator) {
			// Placeholders are made only in front of a log backup set; null or other types return
			// false.
			if (null == backupSet) {
				return false;
			}
			if (backupSet.InternalBackupType != InternalBackupType.TransactionLog) {
				return false;
			}

			var backupFileName = String.Empty;
			var backupFileDisplayName = String.Empty;
			var backupFileFullPath = String.Empty;
			BackupFileStatus status = BackupFileStatus.Unknown;

			// Full placeholder: names containing "CENTRALBIN_" get a per-database message and
			// DummySingleDatabaseFull, other databases get the folder's expected full backup file
			// name and DummyFull.
			if (internalBackupType == InternalBackupType.Full) {
				if (backupSet.DatabaseName.ToUpper().Contains("CENTRALBIN_")) {
					var msg = String.Format(BackupRestoreWizard.resMgr.GetString("MISSING_FULL_BACKUP_FOR_DATABASE_TAKEN_OUTSIDE_THE_UTILITY_X"), backupSet.DatabaseName);
					backupFileName = msg;
					backupFileDisplayName = backupFileName;
					backupFileFullPath = backupSet.BackupFile.Directory + "\\" + String.Format(BackupRestoreWizard.resMgr.GetString("MISSING_FULL_BACKUP_FOR_DATABASE_TAKEN_OUTSIDE_THE_UTILITY_X"), string.Empty);
					status = BackupFileStatus.DummySingleDatabaseFull;
				} else {
					var msg = String.Format(BackupRestoreWizard.resMgr.GetString("NO_BASE_FULL_BACKUP_DETECTED"));
					backupFileName = FilesInSelectedFolder.ExpectedFullBackupFileName;
					backupFileDisplayName = msg;
					backupFileFullPath = backupSet.BackupFile.Directory + "\\" + String.Format(BackupRestoreWizard.resMgr.GetString("NO_BASE_FULL_BACKUP_DETECTED"));
					status = BackupFileStatus.DummyFull;
				}

			} else if (internalBackupType == InternalBackupType.TransactionLog) {
				// Log placeholder: named after the database with
				// DummySingleDatabaseTransactionLog, which the merge uses to collapse matching
				// gaps of several databases; the fork-point form reuses the successor file's name.
				if (createAsForkPointIndicator) {
					var msg = BackupRestoreWizard.resMgr.GetString("DATABASE_RESTORE_DETECTED");
					backupFileName = backupSet.BackupFile.Name;
					backupFileDisplayName = msg;
					backupFileFullPath = backupSet.BackupFile.Directory + "\\" + msg;
					status = BackupFileStatus.DummyForkPointIndicator;
				} else {
					var msg = BackupRestoreWizard.resMgr.GetString("ONE_OR_MORE_TRANSACTION_LOG_BACKUPS_MISSING");
					backupFileName = backupSet.DatabaseName;
					backupFileDisplayName = msg;
					backupFileFullPath = backupSet.BackupFile.Directory + "\\" + msg + ".";
					status = BackupFileStatus.DummySingleDatabaseTransactionLog;
				}

			}

			var backupFile = new BackupFile {
				Name = backupFileName,
				DisplayName = backupFileDisplayName,
				Directory = backupSet.BackupFile.Directory,
				FullPath = backupFileFullPath,
				IncludedInBackupChains = false,
				FoundInSelectedFolder = false,
				IsForkPointIndicator = createAsForkPointIndicator,
				IsDummy = true,
				Status = status
			};

			if (createAsForkPointIndicator) {
				backupFile.Status = BackupFileStatus.DummyForkPointIndicator;
			}

			// Registered like a real file so later lookups and selection resets include it.
			BackupFiles.Add(backupFile);

			dummyPreviousBackupSet = new BackupSet();
			dummyPreviousBackupSet.InternalBackupType = internalBackupType;
			dummyPreviousBackupSet.BackupFile = backupFile;
			dummyPreviousBackupSet.BackupFileName = backupFile.Name;
			// The new set is the only set in its new file.
			dummyPreviousBackupSet.BackupFile.BackupSets.Add(dummyPreviousBackupSet);

			switch (internalBackupType) {
				case InternalBackupType.Full:
					dummyPreviousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.Full;
					break;
				case InternalBackupType.TransactionLog:
					dummyPreviousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.TransactionLog;
					break;
				case InternalBackupType.Differencial:
					dummyPreviousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.Differencial;
					break;
				default:
					dummyPreviousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.None;
					break;
			}

			// LSNs, fork IDs and GUIDs are copied from the successor, so the next search started
			// from this placeholder uses the same values.
			dummyPreviousBackupSet.FamilyGuid = backupSet.FamilyGuid;
			dummyPreviousBackupSet.DatabaseName = backupSet.DatabaseName;
			dummyPreviousBackupSet.BackupSetGuid = backupSet.BackupSetGuid;
			dummyPreviousBackupSet.FirstLSN = backupSet.FirstLSN;
			dummyPreviousBackupSet.LastLSN = backupSet.LastLSN;
			dummyPreviousBackupSet.DatabaseBackupLSN = backupSet.DatabaseBackupLSN;
			dummyPreviousBackupSet.FirstRecoveryForkID = backupSet.FirstRecoveryForkID;
			dummyPreviousBackupSet.RecoveryForkID = backupSet.RecoveryForkID;
			dummyPreviousBackupSet.ForkPointLSN = backupSet.ForkPointLSN;
			dummyPreviousBackupSet.IsDummy = true;
			dummyPreviousBackupSet.FoundInPhysicaFile = false;
			dummyPreviousBackupSet.IsForkPointIndicator = createAsForkPointIndicator;
			return true;
		}

		[Timing]
		private bool FindPreviousBackupSetInPhysicalFile(BackupSet backupSet, ref BackupSet previousBackupSet) {
			// ImmediatePrevious search in the folder; false here lets FindPreviousBackupSet try
			// the server next.
			if (!FilesInSelectedFolder.FindBackupSet(backupSet, BackupSetSearchType.ImmediatePrevious, ref previousBackupSet)) {
				return false;
			}
			// Two log sets with the same FirstLSN: the earlier one is flagged to stop at the
			// transaction mark when restored.
			if (previousBackupSet.InternalBackupType == InternalBackupType.TransactionLog
				&& backupSet.InternalBackupType == InternalBackupType.TransactionLog
				&& previousBackupSet.FirstLSN == backupSet.FirstLSN) {
				previousBackupSet.StopAtTransactionMarkWhenRestore = true;
			}
			return true;
		}

		[Timing]
		private bool FindPreviousBackupSetInDatabase(Server smoServer, BackupSet backupSet, ref BackupSet previousBackupSet) {
			// A null server throws, whereas a null backup set just returns false.
			if (null == smoServer) {
				throw new ArgumentNullException("smoServer");
			}
			var found = false;
			try {
				if (null == backupSet) {
					return false;
				}
				ServerConnection sqlConnection = null;
				// On connection failure the user is told and the search reports not found, so
				// FindPreviousBackupSet continues with its fallbacks.
				if (!Wizard.ConnectToDB(ref smoServer, ref sqlConnection, false)) {
					MessageBox.Show(BackupRestoreWizard.resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"), BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return false;
				}
				var queryString = "EXEC CentralAdmin..USPU_BR_GetPreviousBackupSetAndFile @i_BackupSetGuid = '" + backupSet.BackupSetGuid + "'";

				// Only the first row returned by the procedure is used.
				using (var reader = sqlConnection.ExecuteReader(queryString)) {
					if (reader.Read()) {
						// Built as a placeholder that is not in a physical file, so the chain that
						// receives it is flagged as missing files.
						previousBackupSet = new BackupSet {
															  DatabaseName = reader["database_name"].ToString(),
															  BackupSetGuid = Guid.Parse(reader["backup_set_uuid"].ToString()),
															  DatabaseBackupLSN = Convert.ToDecimal(reader["database_backup_lsn"]),
															  FirstLSN = Convert.ToDecimal(reader["first_lsn"]),
															  LastLSN = Convert.ToDecimal(reader["last_lsn"]),
															  IsValid = true,
															  Position = Convert.ToInt32(reader["position"]),
															  FamilyGuid = Guid.Parse(reader["family_guid"].ToString()),
															  BackupFinishTime = (DateTime)reader["backup_finish_date"],
															  RecoveryForkID = Guid.Parse(reader["last_recovery_fork_guid"].ToString()),
															  IsDummy = true
		                                                  };

						// An unparsable first fork GUID leaves Guid.Empty.
						Guid.TryParse(reader["first_recovery_fork_guid"].ToString(), out var forkGuid);
						previousBackupSet.FirstRecoveryForkID = forkGuid;
						var path = reader["physical_device_name"].ToString();
						// Reuses an existing BackupFile with the same path so databases in one
						// physical file share one object; otherwise a not-located file is created
						// and registered.
						if (BackupFiles.Exists(a => a.FullPath == path)) {
							previousBackupSet.BackupFile = BackupFiles.Find(a => a.FullPath == path);
						} else {
							previousBackupSet.BackupFile = new BackupFile(path, false) {
								Status = BackupFileStatus.NotLocatedButFoundInDatabase,
								IsDummy = true
							};
							BackupFiles.Add(previousBackupSet.BackupFile);
						}
						previousBackupSet.BackupFile.BackupSets.Add(previousBackupSet);

						previousBackupSet.FoundInPhysicaFile = false;
						previousBackupSet.StopAtTransactionMarkWhenRestore = false;

						switch (reader["Type"].ToString()) {
							case "D":
								previousBackupSet.InternalBackupType = InternalBackupType.Full;
								previousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.Full;
								break;
							case "L":
								previousBackupSet.InternalBackupType = InternalBackupType.TransactionLog;
								previousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.TransactionLog;
								break;
							case "I":
								previousBackupSet.InternalBackupType = InternalBackupType.Differencial;
								previousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.Differencial;
								break;
							default:
								previousBackupSet.InternalBackupType = InternalBackupType.None;
								previousBackupSet.BackupFile.ExternalBackupType = ExternalBackupType.None;
								break;
						}
						// A missing or non-numeric fork point LSN ends up as 0.
						var success = decimal.TryParse(reader["fork_point_lsn"].ToString(), out var forkPointLsn);
						previousBackupSet.ForkPointLSN = forkPointLsn;
						if (!success) {
							previousBackupSet.ForkPointLSN = 0;
						}
						found = true;
					}
				}
			} catch (Exception e) {
				Wizard.LogApp.WriteException("FindPreviousBackupSetInDatabase()", e);
				Wizard.LogApp.SaveLogFile();
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				if (null != backupSet) {
					Wizard.LogApp.WriteToLogFile(String.Format(BackupRestoreWizard.resMgr.GetString("FAILED_TO_FIND_PREVIOUS_BACKUP_SET_FOR_DATABASE_X"), backupSet.DatabaseName));
				}
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.SaveLogFile();
				return false;
			}
			return found;
		}

		[Timing]
		private bool TryToBuildSingleDatabaseBackupChainRecursively(Server smoServer, BackupSet backupSet, ref DatabaseBackupChain databaseBackupChain) {
			try {
				BackupSet previousBackupSet = null;
				if (FindPreviousBackupSet(smoServer, backupSet, ref previousBackupSet)) {
					// A predecessor not read from a physical file (history entry or placeholder)
					// flags the chain as missing files, except for fork-point indicators.
					if (!previousBackupSet.FoundInPhysicaFile && !previousBackupSet.IsForkPointIndicator) {
						databaseBackupChain.MissingBackupFiles = true;
					}
					// A full predecessor ends the recursion: it and the current set are enqueued
					// in that order.
					if (previousBackupSet.InternalBackupType == InternalBackupType.Full) {
						databaseBackupChain.BackupChain.Enqueue(previousBackupSet);
						previousBackupSet.BackupFile.IncludedInBackupChains = true;
						databaseBackupChain.BackupChain.Enqueue(backupSet);
						backupSet.BackupFile.IncludedInBackupChains = true;
						// A real CENTRALADMIN set directly after its full backup gets its file
						// marked restorable here.
						if (!backupSet.IsDummy && backupSet.DatabaseName.ToUpper() == "CENTRALADMIN") {
                            backupSet.BackupFile.CanRestore = true;
                            backupSet.BackupFile.Status = BackupFileStatus.CanBeRestored;
						}
						return true;
					} else {
						var wasOk = TryToBuildSingleDatabaseBackupChainRecursively(smoServer, previousBackupSet, ref databaseBackupChain);
						backupSet.BackupFile.IncludedInBackupChains = true;
						databaseBackupChain.BackupChain.Enqueue(backupSet);
						return wasOk;
					}
				}
				else if (backupSet.InternalBackupType == InternalBackupType.Full) {
					// No predecessor but the set itself is full: it is the chain's base, and the
					// missing-files flag is cleared.
					databaseBackupChain.MissingBackupFiles = false;
					backupSet.BackupFile.IncludedInBackupChains = true;
					databaseBackupChain.BackupChain.Enqueue(backupSet);
					return true;
				}
				// No predecessor and not full: the set is still stored so the report shows it, but
				// false marks the chain incomplete.
				backupSet.BackupFile.IncludedInBackupChains = true;
				databaseBackupChain.BackupChain.Enqueue(backupSet);
				return false;
			} catch (Exception e) {
				// Failures are logged and rethrown as a DisplayableException naming the database.
				Wizard.LogApp.WriteException("TryToBuildSingleDatabaseBackupChainRecursively()", e);
				Wizard.LogApp.SaveLogFile();
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.WriteToLogFile(string.Format(BackupRestoreWizard.resMgr.GetString("FAILED_TO_BUILD_DATABASE_BACKUP_CHAIN_FOR_X"), backupSet.DatabaseName));
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.SaveLogFile();
				throw new DisplayableException( string.Format(BackupRestoreWizard.resMgr.GetString("FAILED_TO_BUILD_DATABASE_BACKUP_CHAIN_FOR_X"), backupSet.DatabaseName) );
			}
		}

		[Timing]
		private bool FindFullbackupSetForTransactionLogBackup(BackupSet logBackupSet, out BackupSet fullBackupSet) {
			// fullBackupSet is null on failure; exceptions from the folder search are logged and
			// reported as not found.
			fullBackupSet = null;
			try {
				return FilesInSelectedFolder.FindFullBackupSet(logBackupSet, out fullBackupSet);
            }	catch (Exception e) {
				Wizard.LogApp.WriteException("FindFullbackupSetForTransactionLogBackup()", e);
				Wizard.LogApp.SaveLogFile();
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.WriteToLogFile(BackupRestoreWizard.resMgr.GetString("FAILED_TO_FIND_THE_FULL_BACKUP_SET_FOR_THE_TRANSACTION_LOG_BACKUP"));
				Wizard.LogApp.WriteToLogFile("========================================================================================");
				Wizard.LogApp.SaveLogFile();
				return false;
			}
		}

		/// <summary>
		/// In each database chain, oldest first, marks the sets up to and including the selected
		/// file. Example: [Full, Log1, Log2, Log3] with Log2 selected gives true, true, true,
		/// false; a chain without the selected file gets none. Placeholders and sets not read from
		/// a physical file are never selected.
		/// </summary>
		internal void MarkSelectedBackupsForRestore(BackupFile selectedBackupFile) {
			var dashboardChanged = false;
			// Only files in BackupFileChain are cleared; a file is set again below when any of its
			// sets is selected.
			BackupFileChain.ToList().ForEach(a => a.SelectedForRestore = false);
			foreach (var databaseBackupChain in DatabaseBackupChains) {
				var dataitemAlreadyFound = databaseBackupChain.BackupChain.Any(a => a.BackupFile.Equals(selectedBackupFile));
				foreach (var backupSet in databaseBackupChain.BackupChain) {
					if (backupSet.BackupFile.Equals(selectedBackupFile)) {
						// The flag starts true only when the selected file is in this chain and
						// drops at the selected file, so later sets stay unmarked.
						dataitemAlreadyFound = false;
					}
					var mark = dataitemAlreadyFound || backupSet.BackupFile.Equals(selectedBackupFile);
					if (backupSet.IsDummy || !backupSet.FoundInPhysicaFile) {
						backupSet.SelectedForRestore = false;
					} else {
						// A change on any real set counts as a dashboard change.
						if (backupSet.SelectedForRestore != mark) {
							dashboardChanged = true;
						}
						backupSet.SelectedForRestore = mark;
					}
					if (backupSet.SelectedForRestore) {
						backupSet.BackupFile.SelectedForRestore = true;
					}
				}
			}
			if (dashboardChanged) {
				// Any change invalidates the temporary restores of every database.
				DatabaseBackupChains.ForEach(a => a.HasBennRestoredAsTempDatabase = false);
			}
		}

		private void MarkAllBackupSetsAsSelected() {
			// Clears every file and set, then selects all real sets found in physical files;
			// file-level flags stay cleared here.
			BackupFiles.ForEach(a => a.SelectedForRestore = false);
			DatabaseBackupChains.ForEach(a => a.BackupChain.ToList().ForEach(c => c.SelectedForRestore = false));
			DatabaseBackupChains.ForEach(a => a.BackupChain.ToList().Where(b => !b.IsDummy && b.FoundInPhysicaFile).ToList().ForEach(c => c.SelectedForRestore = true));
		}
		
		private void UpdateBackupFileToolTips() {
			// Each file's resolution is computed against the whole merged chain.
			BackupFileChain.ToList().ForEach(a => a.UpdateResolution(BackupFileChain));
		}
	}
}
