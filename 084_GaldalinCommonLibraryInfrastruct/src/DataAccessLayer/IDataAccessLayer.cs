/*
 * Declares a disposable data-access contract that exchanges tables as ADO.NET DataTable objects.
 * It covers connection and transaction control, reads that can be narrowed by an ISubsetPattern
 * and split into numbered sections, schema lookup, saving changes and bulk copy.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer
{
	public interface IDataAccessLayer : IDisposable
	{
		string ComputerName { get; }
		string DatabaseName { get; }

		void Connect();
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
		bool TransactionStarted { get; }

		/// <summary>
		/// Every parameter after the table name is optional and defaults to null, so a call that
		/// passes only a table name is valid.
		/// </summary>
		DataTable GetData(string tableName, ISubsetPattern subset = null, DataTable filter = null, List<string> orderByColumns = null, int? section = null);
		DataTable GetComparisonData(string tableName, List<string> comparisonColumns, ISubsetPattern subset, List<string> orderByColumns, int? section = null);
		int GetSectionCount(string tableName, ISubsetPattern subset);
		DataTable GetSchema(string tableName);
		void SaveChanges(string tableName, DataTable table);
		void CopyBulk(string tableName, DataTable table, int? section = null);
	}
}
