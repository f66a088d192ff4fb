namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the staff export criteria presenter
    /// </summary>
    public interface IStaffExportCriteriaPresenter : IExportCriteriaPresenterCommon, IPresenter
    {
        /// <summary>
        /// Saves the specified staff export criteria
        /// </summary>
        /// <param name="exportCriteria">Staff export criteria</param>
        void Save(IStaffExportCriteria exportCriteria);
    }
}
