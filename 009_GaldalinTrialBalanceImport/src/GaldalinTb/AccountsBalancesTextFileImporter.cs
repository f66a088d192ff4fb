/*
 * Writes importable accounts to an accounts text file and a balances text file in the shared temp
 * directory, then hands both paths to the legacy ASCII import for one trial balance. Callers run
 * WriteFiles before ImportFromFiles, and disposing releases both file objects.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
	internal class AccountsBalancesTextFileImporter : IDisposable
	{
		private bool _disposed;
		private AccountsTextFile _accountsTextFile;
		private BalancesTextFile _balancesTextFile;

		public AccountsBalancesTextFileImporter()
		{
			_accountsTextFile = new AccountsTextFile(CurrentUserEntity.SharedTempDir);
			_balancesTextFile = new BalancesTextFile(CurrentUserEntity.SharedTempDir);
		}

		internal void WriteFiles(List<ImportableAccount> importableAccounts)
		{
			_accountsTextFile.WriteFile(importableAccounts);
			_balancesTextFile.WriteFile(importableAccounts);
		}

		/// <summary>
		/// Does nothing unless both files exist, so calling it before WriteFiles imports nothing.
		/// The connection must be the AccessDataLayer variant, since the cast throws otherwise.
		/// </summary>
		internal void ImportFromFiles(bool append, ITrialBalanceLegacyConnection trialBalanceConnection)
		{
			if (File.Exists(_accountsTextFile.Path) && File.Exists(_balancesTextFile.Path))
				ImportConversionWizardDataCommands.XmlAsciiImport(append, _accountsTextFile.Path,
					_balancesTextFile.Path,
					((ITrialBalanceLegacyConnection<AccessDataLayer>) trialBalanceConnection).TrialBalanceIntId,
					((ITrialBalanceLegacyConnection<AccessDataLayer>) trialBalanceConnection).Connection);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The flag makes repeat calls no-ops, and the fields are nulled so each file object is
		/// disposed once.
		/// </summary>
		protected virtual void Dispose(bool ignored)
		{
			if (!_disposed)
			{
				if (_accountsTextFile != null)
				{
					((ScopeAction) _accountsTextFile).Dispose();
					_accountsTextFile = null;
				}

				if (_balancesTextFile != null)
				{
					((ScopeAction) _balancesTextFile).Dispose();
					_balancesTextFile = null;
				}

				_disposed = true;
			}
		}
	}
}
