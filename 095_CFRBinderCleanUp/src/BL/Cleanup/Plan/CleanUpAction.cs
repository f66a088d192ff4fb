/*
 * Runs database cleanup operations against the online servers through an IDataAccessLayer. The
 * server list is fetched on first use and cached for the object's lifetime, so later loops reuse
 * that list. A multi-server delete first connects to each server with a transaction, then deletes
 * on each one and commits on all. Any exception during a delete rolls back every server with an
 * open transaction and is rethrown. Reset operations touch all servers for a binder-level plan,
 * and only the problem record's server otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.DataAccess;
using CFRBinderCleanUp.ViewData;

namespace CFRBinderCleanUp.BL.Cleanup.Plan
{
	public class CleanUpAction
	{
		private IDataAccessLayer DataAccess { get; }
		/// <summary>
		/// Filled lazily by GetAllOnlineServers and empty until its first call.
		/// </summary>
		private List<Server> AllOnlineServers { get; }

		public CleanUpAction() : this(new DataAccessLayer()) { }
		public CleanUpAction(IDataAccessLayer dataAccess)
		{
			DataAccess = dataAccess;
			AllOnlineServers = new List<Server>();
		}

		private List<Server> GetAllOnlineServers()
		{
			// The fetch runs only while the cache is empty, so if the data layer returns no
			// servers the fetch is repeated on the next call.
			if (!AllOnlineServers.Any())
			{
				AllOnlineServers.AddRange(DataAccess.GetAllServers(true));
			}

			return AllOnlineServers;
		}

		private bool TryToConnectToAllServers(bool startTransaction = false)
		{
			// Every server is initialized before the first connection attempt begins.
			foreach (Server server in GetAllOnlineServers())
			{
				DataAccess.InitializeServer(server);
			}
			
			foreach (Server server in GetAllOnlineServers())
			{
				DataAccess.TryToConnect(server, startTransaction);
			}

			return true;
		}

		private bool TryToDeleteBindersOnAllServers(string bid, string lfrGuid, bool deleteBinRecords)
		{
			foreach (var server in GetAllOnlineServers())
			{
				try
				{
					if (deleteBinRecords)
					{
						// The bin-aware delete receives the Server object, while the record-only
						// delete receives just the server name.
						DataAccess.DeleteBinderWithBin(server, bid, lfrGuid);
					}
					else
					{
						DataAccess.DeleteBinderRecordOnly(server.Name, bid, lfrGuid);
					}
				}
				catch (Exception)
				{
					// The rollback covers every cached server, not only the one that threw, and
					// the original exception then reaches the caller.
					RollbackTransactions();
					throw;
				}
			}

			return true;
		}

		/// <summary>
		/// Deletes the extra records of the binder on each server listed as hosting several
		/// records. An exception rolls back open transactions on all cached online servers and is
		/// rethrown.
		/// </summary>
		public void DeleteDuplicatedBinderRecordsOnSameServer(ProblemBinder binder)
		{
			foreach (Server server in binder.ServersHostingMultipleRecords)
			{
				try
				{
					// An offline server is skipped, and later servers in the list are still
					// processed.
					if (!server.IsOnline()) continue;
					DataAccess.DeleteNonHostedBinderRecords(server.Name, binder.Bid);
				}
				catch (Exception)
				{
					RollbackTransactions();
					throw;
				}
			}
		}

		private void RollbackTransactions()
		{
			foreach (Server server in GetAllOnlineServers())
			{
				// Servers whose command has no open transaction are skipped.
				if (server.Command.Transaction != null)
					DataAccess.RollbackTran(server);
			}
		}

		private void CommitTransactions()
		{
			foreach (var server in GetAllOnlineServers())
			{
				// Commits on every cached server without checking for an open transaction.
				DataAccess.CommitTran(server);
			}
		}

		/// <summary>
		/// Connects and starts a transaction on every online server; commit is then attempted on
		/// every online server.
		/// </summary>
		public void DeleteBinderRecordFromAllServers(string bid, string lfrGuid, bool deleteBinRecords = true)
		{
			if (!TryToConnectToAllServers(true))
				return;

			if (TryToDeleteBindersOnAllServers(bid, lfrGuid, deleteBinRecords))
			{
				CommitTransactions();
			}
			else
			{
				RollbackTransactions();
			}
		}

		public void ResetDestCfr(CleanUpPlan plan)
		{
			// Example: with cached servers A and B and the record's CFR on B, a Record-level plan
			// resets only B, while a Binder-level plan resets both A and B.
			GetAllOnlineServers().FindAll(s => plan.CleanUpPlanLevel == CleanUpPlanLevel.Binder ||
			                                   s.Equals(plan.ProblemBinderRecord.Cfr.Server))
				.ForEach(s => DataAccess.ResetDestCfr(s, plan.ProblemBinder.Bid));
		}

		public void ResetCfrId(CleanUpPlan plan)
		{
			GetAllOnlineServers().FindAll(s => plan.CleanUpPlanLevel == CleanUpPlanLevel.Binder ||
			                                   s.Equals(plan.ProblemBinderRecord.Cfr.Server))
				.ForEach(s => DataAccess.ResetCfrId(s, plan.ProblemBinder.Bid));
		}

		public void DeleteBinderWithBin(Server server, string bid, string lfrGuid)
		{
			// Works on the given server alone; no commit or rollback is issued here.
			DataAccess.InitializeServer(server);
			DataAccess.TryToConnect(server);
			DataAccess.DeleteBinderWithBin(server, bid, lfrGuid);
		}
	}
}
