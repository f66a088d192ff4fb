/*
 * Wraps an ICsaImport object and forwards configuration, file-opening, password and grouping-list
 * calls to it, turning its array results into lists. Create builds the wrapped object through the
 * base factory, and the private constructor hands the same object to both the base class and
 * CsaImport. Configure maps an import request onto the import option, prior periods, balance type
 * and rounding settings in one step. Close closes the wrapped object and sets CsaImport to null,
 * so every forwarding member has to be called before Close or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.ThirdParty;

namespace Galdalin.TrialBalance.Import.Csa
{
	public class CsaImportProxy : ThirdPartyImportProxy, ICsaImportProxy
	{
		private bool _disposed;

		private CsaImportProxy(ICsaImport realCsaImport) : base(realCsaImport)
		{
			CsaImport = realCsaImport;
		}

		public ICsaImport CsaImport { get; private set; }

		public string BalanceType
		{
			set => CsaImport.BalanceType = value;
		}

		public int NumPeriodsPerYear => CsaImport.NumPeriodsPerYear;

		public int PriorPeriods
		{
			set => CsaImport.PriorPeriods = value;
		}

		/// <summary>
		/// Builds a new list on each read from the wrapped object's two-column name array.
		/// </summary>
		public List<GroupingListNamePair> GroupingListNamePairs
		{
			get
			{
				var to = new List<GroupingListNamePair>();
				var arrName = CsaImport.GroupingListNamePairs;
				if (arrName != null && arrName.Length > 0)
				{
					// Each row i gives one pair, column 0 external and column 1 engagement; with
					// three rows GetUpperBound(0) is 2, so i runs 0 to 2. A null or empty array
					// yields an empty list.
					for (var i = 0; i <= arrName.GetUpperBound(0); i++)
					{
						to.Add(new GroupingListNamePair
						{
							ExternalGroupingListName = arrName[i, 0],
							EngagementGroupingListName = arrName[i, 1]
						});
					}
				}
				return to;
			}
		}

		public string CsaAccountGroupingListName()
		{
			return CsaImport.CsaAccountGroupingListName;
		}

		public List<string> GetGroupingLists()
		{
			var lstNames = CsaImport.GroupingLists;
			// A null result from the wrapped object becomes an empty list.
			return lstNames == null ? new List<string>() : lstNames.ToList();
		}

		public void InsertCsaAccountGroupingList()
		{
			CsaImport.InsertCsaAccountGroupingList();
		}

		/// <summary>
		/// Hides the base method with "new" and casts the long id to int before forwarding.
		/// </summary>
		public new bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, long trialBalanceIntId)
		{
			return ((IExternalImport) CsaImport).OpenEngagementDatabases(sqlComputerName, binDatabaseName, (int) trialBalanceIntId);
		}

		public bool IsLocked(string fileName)
		{
			return CsaImport.IsLocked(fileName);
		}

		public bool IsPasswordProtected()
		{
			return CsaImport.IsPasswordProtected();
		}

		public bool OpenCsaDatabase(string fileName)
		{
			return CsaImport.OpenCsaDatabase(fileName);
		}

		public int PromptForPassword()
		{
			return CsaImport.PromptForPassword();
		}

		public void SetImportOption(int nImportOption)
		{
			CsaImport.SetImportOption(nImportOption);
		}

		public void Configure(ICsaImportRequest request)
		{
			// Append maps to option 0 and replace to option 1.
			SetImportOption(request.Append ? 0 : 1);

			PriorPeriods = request.PriorPeriods;

			BalanceType = request.BalanceType;

			// Rounding is switched on only for a degree above zero; zero or a negative degree
			// turns it off.
			IsRounding = request.RoundingDegree > 0;
			RoundingDegree = request.RoundingDegree;
			RoundingAccountId = request.RoundingAccountId;
			RoundingAccountDescription = request.RoundingAccountDescription;
		}

		public bool OpenEngagementDatabases(ITrialBalanceEntity trialBalanceEntity)
		{
			// Takes the SQL computer name from the logged-on user rather than from a parameter.
			return ((IExternalImport) CsaImport).OpenEngagementDatabases(CurrentUserEntity.LogonSqlComputerName,
				trialBalanceEntity.DataModel.BinDatabaseName, (int) trialBalanceEntity.DataModel.TrialBalanceIntId);
		}

		public static CsaImportProxy Create(ProxyType proxyType)
		{
			var csaImport = 
				CreateRealExternalImportObject(proxyType, "Galdalin.TrialBalance.ComServer32.CSImport",
					"Galdalin.TrialBalance.BL.ImportExternal.Csa.CsaImport")
				as ICsaImport;
			return new CsaImportProxy(csaImport);
		}

		public void Close()
		{
			// The null check makes a repeated Close, or a Close after Dispose, do nothing.
			if (CsaImport != null)
			{
				((IExternalImport) CsaImport).Close();
				CsaImport = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposeManagedResources)
		{
			if (!_disposed)
			{
				// With false, the wrapped object is not closed and only the flag is set.
				if (disposeManagedResources)
				{
					Close();
				}
				_disposed = true;
			}
		}
	}
}
