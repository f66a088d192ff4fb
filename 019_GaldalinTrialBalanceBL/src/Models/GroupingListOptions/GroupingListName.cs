/*
 * Produces free names for grouping lists and checks a proposed name before it is accepted.
 * GetNewGroupName builds candidate names from a copy or import pattern. It asks the injected
 * IQueryGroupingListOptions how many lists already carry each candidate and returns the first with
 * none. ValidateName runs a fixed sequence of private checks against the trimmed name and the
 * other rows of the row's own DataTable, and reports the first failure through the injected error
 * handler. Every method passes any exception to a PostSharp exception-trace aspect and then
 * rethrows it.
 */
#region Using

using System;
using System.Data;
using System.Globalization;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;

#endregion

#pragma warning disable

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public class GroupingListName : IGroupingListName
	{
		#region Fields

		private readonly IWrapErrorHandler _errorHandler;
		private readonly IQueryGroupingListOptions _queries;

		#endregion

		#region Enums

		/// <summary>
		/// Selects the pattern GetNewGroupName uses: Copy prefixes "Copy of", while Import keeps
		/// the old name and only adds a number suffix.
		/// </summary>
		public enum NewNameStyle
		{
			Copy,
			Import
		}

		#endregion

		#region Constructors

		public GroupingListName(IQueryGroupingListOptions queries, IWrapErrorHandler errorHandler)
		{
			try
			{
				_queries = queries;
				_errorHandler = errorHandler;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3919.OnException(mea);
				throw;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Counts i up from 1 and adds " i" only once i exceeds 1, stopping when the query count
		/// for the candidate is zero or less. With old name Sales, Copy tries "Copy of Sales", then
		/// "Copy 2 of Sales". Import tries "Sales", then "Sales 2".
		/// </summary>
		public string GetNewGroupName(string oldName, NewNameStyle style)
		{
			try
			{
				string newNameFormat = @"Copy{0} of {1}";
				if (NewNameStyle.Import == style)
				{
					// {0} is the numeric appendix and {1} the old name, so Import puts the number
					// after the name.
					newNameFormat = @"{1}{0}";
				}
				int i = 1;
				string candidateNewName;
				while (true)
				{
					string candidateNameAppendix = (i > 1) ? " " + i.ToString(CultureInfo.InvariantCulture) : string.Empty;
					candidateNewName = string.Format(newNameFormat, candidateNameAppendix, oldName);

					int queryResult = _queries.GetGroupingListCountByName(candidateNewName);

					if (queryResult <= 0) break;
					i += 1;
				}
				return candidateNewName;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3920.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Returns true only when the name passes every check. The checks run in this order: empty,
		/// reserved Consolidation, the &lt;new&gt; placeholder, length, duplicate. Only the first
		/// failure is reported, as a message box unless suppressMessages is set. A null activeRow
		/// returns false with no message, while a null newName throws at Trim.
		/// </summary>
		public bool ValidateName(DataRow activeRow, string newName, bool suppressMessages)
		{
			try
			{
				if (activeRow == null) return false;

				// Trimming here means the later checks see the name without surrounding spaces, so
				// " Sales " is checked as "Sales".
				newName = newName.Trim();

				if (IsGroupingNameEmpty(newName))
				{
					if (!suppressMessages) _errorHandler.DisplayMessageBox(MessageId.NameEmpty, MsgBoxStyle.OkOnly | MsgBoxStyle.Information);
					return false;
				}

				if (IsNameConsolidated(newName))
				{
					if (!suppressMessages) _errorHandler.DisplayMessageBox(MessageId.NameConsolidationNotAllowedAsGroupingListName, MsgBoxStyle.OkOnly | MsgBoxStyle.Critical);
					return false;
				}

				if (IsGroupingNameNew(newName))
				{
					if (!suppressMessages) _errorHandler.DisplayMessageBox(MessageId.EnterNameWithNew, MsgBoxStyle.OkOnly | MsgBoxStyle.Information);
					return false;
				}

				if (GroupingNameIsTooBig(newName))
				{
					if (!suppressMessages) _errorHandler.DisplayMessageBox(MessageId.NameTooBig, MsgBoxStyle.OkOnly | MsgBoxStyle.Information);
					return false;
				}

				if (IsDuplicateInTable(newName, activeRow))
				{
					if (!suppressMessages) _errorHandler.DisplayMessageBox(MessageId.NameDuplicate, MsgBoxStyle.OkOnly | MsgBoxStyle.Information);
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3921.OnException(mea);
				throw;
			}
		}

		private bool GroupingNameIsTooBig(string newName)
		{
			try
			{
				// Up to 64 characters are allowed, and a 65-character name fails.
				return (newName.Length > 64);
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3922.OnException(mea);
				throw;
			}
		}

		private bool IsGroupingNameNew(string newName)
		{
			try
			{
				// Exact, case-sensitive match with the placeholder text.
				return (newName == "<new>");
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3923.OnException(mea);
				throw;
			}
		}

		private bool IsGroupingNameEmpty(string newName)
		{
			try
			{
				return (string.IsNullOrWhiteSpace(newName));
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3924.OnException(mea);
				throw;
			}
		}

		/// <summary>
		/// Scans every row of the table that owns activeRow and skips activeRow itself by
		/// reference, so a row keeping its own name is not a duplicate. The comparison with GetName
		/// is case-sensitive.
		/// </summary>
		private bool IsDuplicateInTable(string newName, DataRow activeRow)
		{
			try
			{
				DataTable groupingListTable = activeRow.Table;

				for (int i = 0; i <= groupingListTable.Rows.Count - 1; i++)
				{
					DataRow currRow = groupingListTable.Rows[i];
					if ((currRow != activeRow) && (newName == currRow.GetName()))
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3925.OnException(mea);
				throw;
			}
		}

		private bool IsNameConsolidated(string newName)
		{
			try
			{
				newName = newName.Trim();
				// Upper-casing both sides makes the match case-insensitive, so "consolidation" is
				// rejected too.
				return (newName.ToUpperInvariant() == "Consolidation".ToUpperInvariant());
			}
			catch (Exception ex)
			{
				var mea = new MethodExecutionArgs(null, null);
				mea.Exception = ex;
				PostSharp.ImplementationDetails_50d6beb3.ExceptionTraceAspectHolder5.ExceptionTraceAspect3926.OnException(mea);
				throw;
			}
		}

		#endregion
	}
}
