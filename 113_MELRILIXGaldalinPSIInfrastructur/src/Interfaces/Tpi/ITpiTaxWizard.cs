using System;
using System.Collections.Generic;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Every wizard exposes its shared data through WizardData; pages read and write one instance.
    /// </summary>
    public interface IWizard
    {
        // Minimum data class variable
        IWizardData WizardData
        {
            // Read-only reference; pages change its properties, not the object.
            get;
        }
    }

    /// <summary>
    /// Wizard Data Member
    /// </summary>
    public interface IWizardData
    {
        // Mapped schema file path
        string MappedSchemaFilePath
        {
            get;
            set;
        }

        // XML Data for WS Imports
        string XmlDataContract
        {
            get;
            set;
        }

        // Common Filepath variable
        string FilePath
        {
            get;
            set;
        }

        // Excel File Worksheet
        string WorksheetName
        {
            get;
            set;
        }

        //Office Guid
        Guid OfficeGuid
        {
            get;
            set;

        }

        //Business Unit Guid
        Guid BusinessUnitGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Source-to-target column pairs chosen on the mapping page.
        /// </summary>
        Dictionary<IColumn, IColumn> MappedAttributes
        {
            get;
            set;
        }

        /// <summary>
        /// Result of schema validation, kept so later import or diagnostics steps can reuse it.
        /// </summary>
        IValidationResult SchemaValidationResult
        {
            get;
            set;

        }

        // Run Diagnostic Variable (Client Validation)
        bool RequiresRunDiagnostic
        {
            get;
            set;
        }

        // Whether any of the above variable(s) have changed
        bool HasChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Pages set this to allow or block moving forward.
        /// </summary>
        bool CanNavigateToNextPage
        {
            get;
            set;
        }

        /// <summary>
        /// When true, the run proceeds without showing UI, as in the silent-mode calls.
        /// </summary>
        bool SuppressUI
        {
            get;
            set;
        }

        // Export type
        ExportType ExportType
        {
            get;
            set;
        }

        // Clears the wizard data
        void Clear();

    }

    /// <summary>
    /// Each page is expected to follow Initialize, Validate, then Save before the wizard moves on.
    /// </summary>
    public interface IWizardPage
    {
        // Page specific load UI
        void Initialize();

        // Validates user inputs
        bool Validate();

        // Saves user inputs
        void Save();

        // Event Handler for Page specific property
        void PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e);
    }

    /// <summary>
    /// Schema map pages also handle save-template, run-diagnostics and finish; each returns whether
    /// the action succeeded.
    /// </summary>
    public interface IWizardPageForSchemaMap : IWizardPage
    {
        /// <summary>
        ///  Page specific save template functionality
        /// </summary>
        /// <returns></returns>
        bool OnSaveTemplate();

        /// <summary>
        /// Page specific run diagnostic functionality
        /// </summary>
        /// <returns></returns>
        bool OnRunDiagnostics();

        /// <summary>
        /// Page specific finish import functionality
        /// </summary>
        /// <returns></returns>
        bool OnFinish();
    }
}
