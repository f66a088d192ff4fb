/*
 * Business-layer query object for grouping lists that forwards calls to IGroupingListOptionsDal.
 * Most calls receive the trial balance id fixed at construction. Several methods read one scalar
 * from the first cell of the first table of the returned DataSet and convert it to int or string.
 * Names go through IWrapGlobalFunctions.EscapeForSql before they reach the data layer. GetGridData
 * gives the table to the injected translator before returning its default view. Each method
 * reports any exception to a PostSharp exception-trace aspect and rethrows it.
 */
#region Using

using System;
using System.Data;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Data.GroupingListOptions;
using Galdalin.TrialBalance.BL.Models.Integration;

#endregion

#pragma warning disable

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public class Queries : IQueryGroupingListOptions
	{
		#region Fields

		private readonly IGroupingListOptionsDal _dal;
		private readonly IWrapGlobalFunctions _globalFunctions;

		private readonly ITranslateSelectAllQueryResult _translator;
		/// <summary>
		/// Scopes every trial-balance-bound query of this instance to one trial balance, and it
		/// cannot change after construction.
		/// </summary>
		private readonly int _trialBalanceId;

		#endregion

		#region Constructors

		public Queries(int trialBalanceId, IGroupingListOptionsDal dal, ITranslateSelectAllQueryResult translator, IWrapGlobalFunctions globalFunctions)
		{
			try
			{
				_trialBalanceId = trialBalanceId;
				_dal = dal;

				_translator = translator;
				_globalFunctions = globalFunctions;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3927.OnException(mea);
				throw;
			}
		}

		#endregion

		#region Methods

		public int GetVendorYear(int groupingListId)
		{
			try
			{
				return _dal.DAL_GetVendorYear(_trialBalanceId, groupingListId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3928.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// A null dataset is treated as an error. An empty result also throws, when the first cell
		/// is indexed.
		/// </summary>
		public int GetGroupingListCount()
		{
			try
			{
				DataSet ds = _dal.DAL_GetGroupingListBySP(_trialBalanceId);
				if (ds == null) throw new Exception("data layer returned a null dataset");

				return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3929.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Unlike the other methods, this one takes the trial balance id as an argument instead of
		/// using _trialBalanceId.
		/// </summary>
		public DataSet GetGroupingListBySql(int groupingListIntId, int trialBalanceIntId)
		{
			try
			{
				return _dal.DAL_GetGroupingListBySql(groupingListIntId, trialBalanceIntId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3930.OnException(mea);
				throw;
			}
		}

		public int IsAnyUSTaxExist()
		{
			try
			{
				return _dal.IsAnyUSTaxExist(_trialBalanceId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3931.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Counts GroupingList rows whose key matches groupingListId within the current trial
		/// balance, through the data layer's shared count helper.
		/// </summary>
		public int SelectCountTableNameGrpList(int groupingListId)
		{
			try
			{
				return _dal.SelectCountTableName(_trialBalanceId, "GroupingListIntId", "GroupingList", groupingListId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3932.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Returns 0 when the data layer gives back no dataset, which GetNewGroupName treats as the
		/// name being free. The data layer receives the value returned by EscapeForSql, not the raw
		/// name.
		/// </summary>
		public int GetGroupingListCountByName(string name)
		{
			try
			{
				name = _globalFunctions.EscapeForSql(name);
				DataSet ds = _dal.DAL_GetGroupingListCountByName(_trialBalanceId, name);
				int result = 0;
				if (ds != null)
				{
					result = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
				}
				return result;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3933.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Returns null when there is no dataset or it has no tables, so callers must handle null.
		/// The translator gets the table before its DefaultView is returned, so any changes it
		/// makes show in the view.
		/// </summary>
		public DataView GetGridData()
		{
			try
			{
				DataSet ds = SelectAllGroupingList();
				if (ds == null) return null;
				if (ds.Tables.Count < 1) return null;
				DataTable dt = ds.Tables[0];

				_translator.AddM3IsSelectedColumnAndValues(dt);
				return dt.DefaultView;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3934.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// A missing dataset or an empty result makes the chained indexing throw, and that
		/// exception is reported and rethrown. A DBNull cell yields an empty string.
		/// </summary>
		public string GetGroupingNameById(int groupingListId)
		{
			try
			{
				return _dal.DAL_SelectGroupNameByID(_trialBalanceId, groupingListId).Tables[0].Rows[0][0].ToString();
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3935.OnException(mea);
				throw;
			}
		}

		public int GetMaxGroupingListId()
		{
			try
			{
				return _dal.DAL_GetMaxFieldValueGroupingList(_trialBalanceId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3936.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Runs the same count query as SelectCountTableNameGrpList, but passes the key column
		/// spelled GroupingListIntID.
		/// </summary>
		public int GetGroupingListCountById(int groupingListId)
		{
			try
			{
				return _dal.SelectCountTableName(_trialBalanceId, "GroupingListIntID", "GroupingList", groupingListId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3937.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Throws when no dataset comes back. An unknown name with an empty result throws at the
		/// row index rather than returning a sentinel id.
		/// </summary>
		public int GetGroupingListOptionsIdByName(string groupingListName)
		{
			try
			{
				groupingListName = _globalFunctions.EscapeForSql(groupingListName);
				DataSet ds = _dal.SelectIdByGrpName(_trialBalanceId, groupingListName);
				if (ds == null) throw new Exception("No dataset returned");
				return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3938.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Supplies GetGridData with every grouping list of the current trial balance.
		/// </summary>
		private DataSet SelectAllGroupingList()
		{
			try
			{
				return _dal.DAL_SelectAllGroupingList(_trialBalanceId);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder6.ExceptionTraceAspect3939.OnException(mea);
				throw;
			}
		}

		#endregion
	}
}
