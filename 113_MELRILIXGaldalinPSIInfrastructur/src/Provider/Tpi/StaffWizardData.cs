/*
 * Staff wizard state that adds staff export criteria to the shared wizard fields and creates an
 * empty criteria object on construction.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class StaffWizardData : WizardData, IStaffWizardData
    {
        #region Implementation of IStaffWizardData

        private IStaffExportCriteria exportCriteria;
        public IStaffExportCriteria ExportCriteria
        {
            get
            {
                return this.exportCriteria;
            }

            set
            {
                // Unlike the string and Guid properties in WizardData, replacing the criteria
                // raises no PropertyChanged event.
                this.exportCriteria = value;
            }
        }
        #endregion

       public StaffWizardData()
        {
            this.exportCriteria = new StaffExportCriteria();
        }
    }
}
