namespace Galdalin.Engagement.Infrastructure.Enums
{
    public enum GlobalOptionIds
    {
        /// <summary>
        /// The values are fixed identifiers, not a sequence; 610 to 616 are skipped, and inserting
        /// a member must not shift existing numbers.
        /// </summary>
        GLB_OPT_ST_PROGSTEP_SHOW_DATE = 607,
        GLB_OPT_ST_PROGSTEP_NA_SHOW_INITIALS = 608,
        GLB_OPT_ST_PROGSTEP_NA_SHOW_DATE = 609,
        StrongPassword = 617,
        NumberOfReviewers = 618,
        AllowStaffChangePassword = 619,
        SendAlertForDatabaseMaintenanceReport = 620,
        SendAlertWhenDatabaseBackupsOlderThanThreshold = 621,
        LicenseApiKey = 622,
        LicenseUpdateAlert = 623,
        // Names 148 uses for the options above (aliases, so no member is renumbered).
        PrintSignoffDate = GLB_OPT_ST_PROGSTEP_SHOW_DATE,
        PrintNaInitial = GLB_OPT_ST_PROGSTEP_NA_SHOW_INITIALS,
        PrintNaDate = GLB_OPT_ST_PROGSTEP_NA_SHOW_DATE,
        StrongPasswordRule = StrongPassword,
        ApiKey = LicenseApiKey,
        // Its XML data is the SendAlertDatabaseMaintenanceAndBackupItemData (the alert e-mail recipients).
        SENDALERTDATABASEMAINTENANCEANDBACKUP = SendAlertForDatabaseMaintenanceReport,
        // Read by the licence update notification: "1" sends the alert.
        DONOTALERTVERUTILITIES = LicenseUpdateAlert,
    }
}
