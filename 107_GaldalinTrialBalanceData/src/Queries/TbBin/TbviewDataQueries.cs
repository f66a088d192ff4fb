/*
 * Reads and writes the view list rows of one trial balance over a connection obtained fresh for
 * each call. Every method builds a new data context from the injected factory, asks it for the
 * connection tied to the given model, and disposes both before returning, so calls share no
 * connection or state. GetAll runs a parameterized select, while the three methods marked obsolete
 * run stored procedures. Only InsertView writes a result back into its model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Data.Commands.TbBin;
using Galdalin.Common.TraceHelpers.Logging;
using Galdalin.Common.TraceHelpers;
using Galdalin.CommonLibrary.Data;
using PostSharp.Patterns.Model;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
	public class TbviewDataQueries : ITbviewDataQueries
	{
		/// <summary>
		/// Invoked once per operation; every method disposes the context it gets, so the factory
		/// must hand out a new one each time.
		/// </summary>
		readonly Func<ISQLTBDataContext> _dataContextFactory;


		public TbviewDataQueries(Func<ISQLTBDataContext> dataContextFactory)
		{
			_dataContextFactory = dataContextFactory;
		}

		public List<TbviewDataModel> GetAll(TrialBalanceDataModel trialBalance)
		{
			// Stays empty rather than null when the trial balance has no views.
			var result = new List<TbviewDataModel>();

			using (var dataContext = _dataContextFactory())
			using (var cmd = dataContext.GetBinConnection(trialBalance).CreateCommand())
			{
				// NOLOCK reads without shared locks, so rows from uncommitted work can appear;
				// columns are read by name below, so their order in ViewList does not matter.
				cmd.CommandText =
@"
select
    *
from
    ViewList  with (NOLOCK)
where
    TrialBalanceIntId = @1";
				cmd.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// The ViewIntId column fills TbviewIntId; the other properties take the
						// columns of the same name.
						var model = new TbviewDataModel
						{
							DoNotDeleteFlg = reader.GetString("DoNotDeleteFlg"),
							LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
							Name = reader.GetString("Name"),
							TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
							TbviewIntId = reader.GetShort("ViewIntId")
						};

						result.Add(model);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// The procedure assigns the view id and it is stored into model.TbviewIntId; callers of
		/// this method get a compile-time obsolete warning.
		/// </summary>
		[Obsolete("Please use TbviewDataCommands.InsertTbview")]
		public void InsertView(TbviewDataModel model)
		{
			using (var dataContext = this._dataContextFactory())
			using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
			{
				cmd.CommandText = "USP_TB_Bin_ViewListIns";
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
				cmd.Parameters.AddWithValue("@i_sName", model.Name);
				cmd.Parameters.AddWithValue("@i_cDoNotDeleteFlg", model.DoNotDeleteFlg);

				// The parameter is added before its name, direction and type are set, which works
				// because they are all set on the same object before ExecuteNonQuery runs.
				var outputParamIndex = cmd.CreateParameter();
				cmd.Parameters.Add(outputParamIndex);
				outputParamIndex.ParameterName = "@o_iViewIntID";
				outputParamIndex.Direction = ParameterDirection.Output;
				outputParamIndex.DbType = DbType.Int16;

				cmd.ExecuteNonQuery();

				// Unboxes the Int16 output; if the procedure leaves it unset the value is DBNull
				// and the cast throws InvalidCastException.
				model.TbviewIntId = (short)outputParamIndex.Value;
			}
		}

		/// <summary>
		/// Unlike InsertView, the caller supplies the view id, so nothing is read back after
		/// execution.
		/// </summary>
		[Obsolete("Please use TbviewDataCommands.InsertTbviewWithId")]
		public void InsertViewWithId(TbviewDataModel model)
		{
			using (var dataContext = this._dataContextFactory())
			using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
			{
				cmd.CommandText = "USP_TB_Bin_ConsViewListIns";
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
				cmd.Parameters.AddWithValue("@i_iViewIntID", model.TbviewIntId);
				cmd.Parameters.AddWithValue("@i_sName", model.Name);
				cmd.Parameters.AddWithValue("@i_cDoNotDeleteFlg", model.DoNotDeleteFlg);

				cmd.ExecuteNonQuery();

			}
		}

		[Obsolete("Please use TbviewDataCommands.UpdateTbview")]
		public void UpdateView(TbviewDataModel model)
		{
			using (var dataContext = this._dataContextFactory())
			using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
			{
				cmd.CommandText = "USP_TB_Bin_ViewListUpd";
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
				cmd.Parameters.AddWithValue("@i_iViewIntID", model.TbviewIntId);
				cmd.Parameters.AddWithValue("@i_sName", model.Name);
				// Always sends the same constant flag value, and DoNotDeleteFlg is not passed, so
				// this update cannot change that flag.
				cmd.Parameters.AddWithValue("@i_cName_ChgFlg", 'T');

				cmd.ExecuteNonQuery();
			}
		}
	}
}
