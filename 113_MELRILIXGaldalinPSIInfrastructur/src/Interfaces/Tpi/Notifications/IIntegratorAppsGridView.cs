namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Notifications
{
    /// <summary>
    /// Grid listing integrator apps; AllFirmIntegratorsDisplay switches between all firm
    /// integrators and the narrower list.
    /// </summary>
    public interface IIntegratorAppsGridView
    {
        /// <summary>
        /// Puts the grid into its initial layout before any records are shown.
        /// </summary>
        void LoadDefaultView();

        /// <summary>
        /// Reloads the rows; call it after a save so the grid reflects the new or changed
        /// registration.
        /// </summary>
        void RefreshGrid();

        /// <summary>
        /// Gets or Sets wheter to display all firm integrators.
        /// </summary>
        bool AllFirmIntegratorsDisplay { get; set; }

        /// <summary>
        /// Set the the DisplayName text block in the grid.
        /// </summary>
        string DisplayName { set; }

        /// <summary>
        /// Sets the Message BOx title
        /// </summary>
        string MessageBoxTitle { set; }

        /// <summary>
        /// Moves the active row to the last record, for example after a new registration is
        /// appended.
        /// </summary>
        void SetActiveLastRecord();

        /// <summary>
        /// Keeps the active row on the record that was selected before a refresh.
        /// </summary>
        void SetActiveCurrentRecord();
    }
}
