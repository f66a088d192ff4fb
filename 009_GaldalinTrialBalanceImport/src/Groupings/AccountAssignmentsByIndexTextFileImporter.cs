/*
 * Stages account-to-grouping assignments in a temporary text file and loads that file into a trial
 * balance. A caller creates the importer, calls WriteFile with the mappings, calls ImportFromFile
 * with a connection, and then disposes the importer to release the file. The file object belongs
 * to this instance, and all three steps share it.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using PostSharp.Patterns.Diagnostics;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Misc;
    using Galdalin.TrialBalance.Data.DataCommands.TbBin;
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal class AccountAssignmentsByIndexTextFileImporter : IDisposable
    {
        AccountAssignmentsByIndexTextFile _accountAssignmentsByIndexTextFile;

        /// <summary>
        /// Set on the first disposal so that a second Dispose call does nothing.
        /// </summary>
        bool _disposed = false;

        public AccountAssignmentsByIndexTextFileImporter()
        {
            try
            {
                // The file is placed in the current user's shared temp directory.
                this._accountAssignmentsByIndexTextFile = new AccountAssignmentsByIndexTextFile( BL.Entities.CurrentUserEntity.SharedTempDir );
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                this.Dispose( true );
                GC.SuppressFinalize( this );
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        [ Log(AttributeExclude = true) ]
        internal void WriteFile( List< IAccountMapping > accountMappings )
        {
            try
            {
                this._accountAssignmentsByIndexTextFile.WriteFile( accountMappings );
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        [ Log(AttributeExclude = true) ]
        internal void ImportFromFile( ITrialBalanceLegacyConnection trialBalanceConnection )
        {
            try
            {
                // When no file exists at the path, nothing is imported and no error is raised.
                if ( File.Exists( this._accountAssignmentsByIndexTextFile.Path ) )
                {
                    // Both values are read through the generic connection over AccessDataLayer, so
                    // a connection of any other type fails here with InvalidCastException.
                    ImportConversionWizardDataCommands.PasteTbImportGrouping( this._accountAssignmentsByIndexTextFile.Path, ( ( ITrialBalanceLegacyConnection< Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer > )trialBalanceConnection ).TrialBalanceIntId, ( ( ITrialBalanceLegacyConnection< Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer > )trialBalanceConnection ).Connection );
                }
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        protected virtual void Dispose( bool ignored )
        {
            try
            {
                if ( !this._disposed )
                {
                    if ( this._accountAssignmentsByIndexTextFile != null )
                    {
                        this._accountAssignmentsByIndexTextFile.Dispose();
                        // Because the field is cleared, a later WriteFile or ImportFromFile call
                        // throws NullReferenceException instead of using a disposed file.
                        this._accountAssignmentsByIndexTextFile = null;
                    }
                    this._disposed = true;
                }
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }
    }
}
