/*
 * Shared state for the TPI import and export wizard pages. It holds the input file and sheet, the
 * XML data contract, office and business unit ids, column mappings and navigation flags. The
 * string and Guid properties raise PropertyChanged only when the stored value really changes,
 * while the remaining properties assign silently. Clear returns everything to a reset state, and
 * subclasses extend it by overriding and calling the base first.
 */
using System;
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System.ComponentModel;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class WizardData : INotifyPropertyChanged, IWizardData
    {
        private Dictionary<IColumn, IColumn> mappedAttributes;
        private string xmlDataContract=string.Empty;
        private string worksheetName=string.Empty;
        private Guid officeGuid=Guid.Empty;
        private Guid businessUnitGuid=Guid.Empty;
        /// <summary>
        /// Backing field for FilePath.
        /// </summary>
        private string staffFileName=string.Empty;

        public WizardData()
        {
            this.mappedAttributes = new Dictionary<IColumn, IColumn>();
            // A new wizard starts needing a diagnostic run and marked as changed. Clear later sets
            // RequiresRunDiagnostic to false, so a cleared wizard differs from a fresh one.
            this.RequiresRunDiagnostic = true;
            this.HasChanged = true;
        }
        #region Implementation of IWizardData

        public string MappedSchemaFilePath { get; set; }

        public string FilePath
        {
            get

            {
                return  staffFileName;
            }

            set
            {
                // Strings compare by value, so setting the same path again raises nothing. On a
                // fresh instance, assigning null over the initial empty string does raise an
                // event.
                if (staffFileName != value)
                {
                    staffFileName = value;
                    RaisePropertyChanged("FilePath");
                }
            }
        }

        public string WorksheetName
        {
            get

            {
                return worksheetName;
            }
            set
            {
                if (worksheetName != value)
                {
                    worksheetName = value;
                    RaisePropertyChanged("WorksheetName");
                }
            }
        }

        public string XmlDataContract
        {
            get

            {
                return xmlDataContract;
            }

            set
            {
                if (xmlDataContract != value)
                {
                    xmlDataContract = value;
                    RaisePropertyChanged("XmlDataContract");
                }
            }
        }
        public Guid OfficeGuid
        {
            get

            {
                return officeGuid;
            }
            set
            {
                // Guids compare by value, so setting Guid.Empty on a fresh instance raises
                // nothing, since that is already the starting value.
                if (officeGuid != value)
                {
                    officeGuid = value;
                    RaisePropertyChanged("OfficeGuid");
                }
            }
        }
        public Guid BusinessUnitGuid
        {
            get

            {
                return businessUnitGuid;
            }
            set
            {
                if (businessUnitGuid != value)
                {
                    businessUnitGuid = value;
                    RaisePropertyChanged("BusinessUnitGuid");
                }
            }
        }
        public Dictionary<IColumn, IColumn> MappedAttributes
        {
            get
            {
                return this.mappedAttributes;
            }

            set
            {
                // Assigned without notification and may become null, as Clear makes it. Code
                // reading it after Clear must check for null.
                this.mappedAttributes = value;
            }
        }

        public IValidationResult SchemaValidationResult { get; set; }
        public bool RequiresRunDiagnostic { get; set; }

        public bool HasChanged { get; set; }
        public bool SuppressUI { get; set; }
        public bool CanNavigateToNextPage { get; set; }
        public ExportType ExportType { get; set; }
        #endregion

        /// <summary>
        /// ClientWizardData overrides this and calls it first. Each notifying property reset here
        /// raises PropertyChanged if its value differs, so listeners see the reset.
        /// </summary>
        public virtual void Clear()
        {
            MappedSchemaFilePath = null;
            XmlDataContract = null;
            FilePath = null;
            WorksheetName = null;
            OfficeGuid = Guid.Empty;
            BusinessUnitGuid = Guid.Empty;
            MappedAttributes = null;
            SchemaValidationResult = null;
            RequiresRunDiagnostic = false;
            // HasChanged stays true after Clear, as in a new instance, and ExportType returns to
            // Staff whichever kind of wizard this is.
            HasChanged = true;
            CanNavigateToNextPage = false;
            SuppressUI = false;
            ExportType = ExportType.Staff;
        }


        #region "INotifyPropertyChanged Method Implementation"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. The event args carry only the name passed in,
        /// which each setter gives as a literal matching its own property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
