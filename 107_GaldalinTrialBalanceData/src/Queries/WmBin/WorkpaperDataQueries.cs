/*
 * Loads workpapers from a binder's bin database, each as a Doc row optionally paired with a
 * TrialBalance row, and finds a trial balance by its guid across every bin database. Both
 * workpaper lookups send two SELECTs in one command. The Doc mapper runs on the first result set,
 * and the TrialBalance mapper runs on the second after NextResult. The guid search walks the names
 * returned by a BinDataQueries built on the same context factory, opening one bin connection per
 * name until a row matches. Each public method creates and disposes its own data context.
 */
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.TrialBalance.Data.Queries.WmBin
{
	public class WorkpaperDataQueries : IWorkpaperDataQueries
	{
		private readonly Func<ISQLWMDataContext> _dataContextFactory;
		private readonly IBinDataQueries _binDataQueries;

		public WorkpaperDataQueries(Func<ISQLWMDataContext> dataContextFactory)
		{
			_dataContextFactory = dataContextFactory;
			// The bin-name lookup is built here rather than passed in, and it shares the factory,
			// so it opens its own separate context whenever it is called.
			_binDataQueries = new BinDataQueries(_dataContextFactory);
		}

		[Log]
		public List<WorkpaperDataModels> GetAll(FileRoomGuid lfrGuid, BinderGuid binderGuid)
		{
			var ret = new List<WorkpaperDataModels>();
			// Both result sets are buffered into these lists first, so the pairing below runs
			// after the reader and connection have been disposed.
			var docDataModels = new List<DocDataModel>();
			var trialBalanceDataModels = new List<TrialBalanceDataModel>();
			using (ISQLWMDataContext dataContext = _dataContextFactory())
			{
				var binConnection = dataContext.GetBinConnection(lfrGuid, binderGuid);
				using (var cmd = new SqlCommand(
					@"
select 
    * 
from 
    Doc with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid;
select 
    * 
from 
    TrialBalance tb with (NOLOCK) 
where 
        lfrGuid = @lfrguid 
    and bid = @bid;
", binConnection))
				{
					cmd.AddWithValue("@lfrguid", lfrGuid);
					cmd.AddWithValue("@bid", binderGuid);
					using (SqlDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							var docDataModel = ToDocDataModel(reader);
							docDataModels.Add(docDataModel);
						}

						// NextResult moves to the TrialBalance query. If it returns false, no
						// trial balances are read and every workpaper keeps a null TrialBalance.
						if (reader.NextResult())
						{
							while (reader.Read())
							{
								var tbDataModel = ToTbDataModel(reader);
								trialBalanceDataModels.Add(tbDataModel);
							}
						}
					}
				}
			}

			// Pairs each doc with the first trial balance whose Did equals the doc's did. For
			// example, a doc with did X and two trial balance rows with Did X gets whichever row
			// the reader returned first, and a doc with no match gets null.
			foreach (DocDataModel doc in docDataModels)
			{
				var wpdm = new WorkpaperDataModels()
				{
					Doc = doc
				};
				ret.Add(wpdm);
				wpdm.TrialBalance = trialBalanceDataModels
					.FirstOrDefault(tb => tb.DivisionId == doc.DocumentId);
			}

			return ret;
		}

		[Log]
		public WorkpaperDataModels Get(FileRoomGuid lfrGuid,
			BinderGuid binderGuid,
			WorkpaperGuid workpaperGuid)
		{
			using (ISQLWMDataContext dataContext = _dataContextFactory())
			{
				var binConnection = dataContext.GetBinConnection(lfrGuid, binderGuid);
				using (var cmd = new SqlCommand(
					@"
select 
    * 
from 
    Doc with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid 
    and did = @did;
select 
    * 
from 
    TrialBalance with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid 
    and did = @did;
", binConnection)
				)
				{
					cmd.AddWithValue("@lfrguid", lfrGuid);
					cmd.AddWithValue("@bid", binderGuid);
					cmd.AddWithValue("@did", workpaperGuid);
					using (SqlDataReader reader = cmd.ExecuteReader())
					{
						// A missing Doc row makes the whole result null. A missing TrialBalance
						// row still returns the doc, with TrialBalance left null.
						var ret = new WorkpaperDataModels();
						if (reader.Read())
						{
							ret.Doc = ToDocDataModel(reader);
						}
						else
						{
							return null;
						}

						if (reader.NextResult())
						{
							if (reader.Read())
							{
								ret.TrialBalance = ToTbDataModel(reader);
							}
						}

						return ret;
					}
				}
			}
		}

		[Log]
		public TrialBalanceDataModel Get(TrialBalanceGuid trialBalanceGuid)
		{
			using (ISQLWMDataContext dataContext = _dataContextFactory())
			{
				// Databases are queried in the order GetAllBinDatabaseNames returns them, and the
				// first match wins. With no match in any bin, or with no bins at all, the method
				// returns null.
				foreach (string binDatabaseName in _binDataQueries.GetAllBinDatabaseNames())
				{
					var binConnection = dataContext.GetBinConnection(binDatabaseName);
					using (var cmd = new SqlCommand(
						"Select * from trialbalance (nolock) where TrialBalanceGuid = @tbguid",
						binConnection))
					{
						cmd.AddWithValue("@tbguid", trialBalanceGuid);
						using (SqlDataReader reader = cmd.ExecuteReader())
						{
							if (reader.Read())
							{
								return ToTbDataModel(reader);
							}
						}
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Maps only the four key columns. The Bid and Did columns land in BatchId and DivisionId,
		/// and GetAll compares DivisionId against DocDataModel.DocumentId.
		/// </summary>
		private TrialBalanceDataModel ToTbDataModel(SqlDataReader reader)
		{
			return new TrialBalanceDataModel()
			{
				TrialBalanceGuid = reader.GetGuid("TrialBalanceGuid"),
				BatchId = reader.GetGuid("Bid"),
				DivisionId = reader.GetGuid("Did"),
				LfrGuid = reader.GetGuid("LfrGuid"),
			};
		}

		/// <summary>
		/// Several properties read a column under a different name, such as pwd into Password,
		/// TB_ID into TrialBalanceId, ee_tbguid into TrialBalanceGuid, indx into IndexKey and tab
		/// into TabId. Renaming a column therefore means changing the string here, not the
		/// property.
		/// </summary>
		private DocDataModel ToDocDataModel(SqlDataReader reader)
		{
			return new DocDataModel()
			{
				dbflag = reader.GetInt("dbflag"),
				title = reader.GetString("title"),
				version = reader.GetDouble("version"),
				name = reader.GetString("name"),
				createdby = reader.GetGuid("createdby"),
				dtcreated = reader.GetNullableDateTime("dtcreated"),
				Password = reader.GetString("pwd"),
				BinderId = reader.GetGuid("bid"),
				LfrGuid = reader.GetGuid("LfrGuid"),
				KT_OpenedAfterRF = reader.GetBool("KT_OpenedAfterRF"),
				LastSyncFileModifiedDate = reader.GetDateTime("LastSyncFileModifiedDate"),
				LiveEditor = reader.GetGuid("LiveEditor"),
				TrialBalanceId = reader.GetString("TB_ID"),
				assignto = reader.GetGuid("assignto"),
				assigntodate = reader.GetNullableDateTime("assigntodate"),
				assigntolocation = reader.GetNullableGuid("assigntolocation"),
				checkoutby = reader.GetGuid("checkoutby"),
				checkoutlocation = reader.GetGuid("checkoutlocation"),
				deleted = reader.GetBool("deleted"),
				deletedby = reader.GetGuid("deletedby"),
				DocumentId = reader.GetGuid("did"),
				doctype = reader.GetShort("doctype"),
				dtdeleted = reader.GetNullableDateTime("dtdeleted"),
				dtmodified = reader.GetNullableDateTime("dtmodified"),
				ee_fileext = reader.GetString("ee_fileext"),
				ee_rffilepath = reader.GetString("ee_rffilepath"),
				TrialBalanceGuid = reader.GetGuid("ee_tbguid"),
				freeze = reader.GetNullableBool("freeze"),
				IndexKey = reader.GetString("indx"),
				locked = reader.GetBool("locked"),
				modifiedby = reader.GetGuid("modifiedby"),
				rollforward = reader.GetShort("rollforward"),
				se_grouplinkid = reader.GetGuid("se_grouplinkid"),
				se_paid = reader.GetNullableGuid("se_paid"),
				se_ruletype = reader.GetString("se_ruletype"),
				se_seq = reader.GetShort("se_seq"),
				se_status = reader.GetShort("se_status"),
				signature = reader.GetGuid("signature"),
				TabId = reader.GetGuid("tab")
			};
		}
	}
}
