/*
 * Wizard state for client import and export. It adds a client type, which notifies listeners
 * through the base RaisePropertyChanged, and a client export criteria object created up front.
 * Clear resets the base fields first, then these two.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class ClientWizardData : WizardData, IClientWizardData
    {
        #region Implementation of IClientWizardData
        private IClientExportCriteria exportCriteria;
        private string clientType = string.Empty;

        public ClientWizardData()
        {
            this.exportCriteria = new ClientExportCriteria();
        }

        public string ClientType
        {
            get

            {
                return clientType;
            }

            set
            {
                // Assigning an equal value returns without an event, so listeners see one
                // notification per real change.
                if (clientType != value)
                {
                    clientType = value;
                    RaisePropertyChanged("ClientType");
                }
            }
        }

        public IClientExportCriteria ExportCriteria
        {
            get
            {
                return this.exportCriteria;
            }

            set
            {
                this.exportCriteria = value;
            }
        }

        public override void Clear()
        {
            base.Clear();
            ClientType = null;
            // After Clear the criteria is null rather than a fresh object, so it must be assigned
            // again before its members are read.
            ExportCriteria = null;
        }

        #endregion
    }
}
