namespace Hotfix.R75.Dll
{
    /// <summary>
    /// All recognized setup scenarios as of the latest R7.5.x release supported by this assembly.
    /// Items are ordered by application maintenance release timelines.
    /// </summary>
    public enum Scenario
    {
        /// <summary>
        /// None of the Engagement modules installed.
        /// </summary>
        EngagementNotInstalled = -2,

        /// <summary>
        /// Scenario was not identified from signature check.
        /// </summary>
        Unidentified = 0,

        /// <summary>
        /// One of R6.0, R6.1, R6.2, R6.3 releases installed and probably upgraded.
        /// </summary>
        R6X,

        /// <summary>
        /// Latest R7.0 release installed and probably upgraded.
        /// </summary>
        R70,

        /// <summary>
        /// Latest R7.1 release installed and probably upgraded.
        /// </summary>
        R71,

        /// <summary>
        /// Latest R7.2 release installed and probably upgraded.
        /// </summary>
        R72,
        
        /// <summary>
        /// Latest R7.5 Q2 release installed and probably upgraded.
        /// </summary>
        R75Q2,

        /// <summary>
        /// More recent version than R7.5 Q2, with just new TS database version. Applied to basic installations as well
        /// (Admin or TS Database only installations).
        /// </summary>
        R75Q2orQ3_TSDatabaseOnly,

        /// <summary>
        /// R7.5 Q3 release, the first "gold" release targeting Microsoft Office 2016 installed and probably upgraded.
        /// </summary>
        R75Q3,

        /// <summary>
        /// R7.5 Q3 release with the first hotfix, and with new database version.
        /// </summary>
        R75Q3_Hotfix1,

        /// <summary>
        /// R7.5 Q3 release with the second hotfix, and with new database version.
        /// </summary>
        R75Q3_Hotfix2,

        /// <summary>
        /// More recent version of the R7.5 Q3 branch, either with more hotfixes, or with new database version.
        /// </summary>
        R75Q3_Future,

        /// <summary>
        /// R7.5 Q4 Version 1.0 release, the first "gold" release targeting Microsoft Office 2016 installed and probably upgraded.
        /// </summary>
        R75Q4_V1,

        /// <summary>
        /// Deployment applied to R7.5Q4V1 and (less common) R7.5Q4V2 releases, but to an Admin or TS Database only installation.
        /// </summary>
        R75Q4_V1orV2_AdminOrTSDatabase,

        /// <summary>
        /// R7.5 Q4 Version 2.0 release, the second "gold" release targeting Microsoft Office 2016 installed and probably upgraded.
        /// Note that this is not 100% correctly identified (yet), as there were no database changes between V1 and V2, so the vast
        /// majority of Engagement / Trial Balance files are identical.
        /// </summary>
        R75Q4_V2,

        /// <summary>
        /// R7.5 Q4 Version 2.1 release with the first hotfix, and with new database version.
        /// </summary>
        R75Q4_Hotfix1,

        /// <summary>
        /// R7.5 Q4 Version 2.1 release with the second hotfix, and with new database version.
        /// </summary>
        R75Q4_Hotfix2,

        /// <summary>
        /// More recent version of the R7.5 Q4 V2.1 branch, either with more hotfixes, or with new database version.
        /// </summary>
        R75Q4_Future,

        /// <summary>
        /// Confirmed new database version after the latest R7.5Q4V2.1 hotfix, probably with major new developments and a new simplified installer.
        /// </summary>
        R2017_WorkInProgress,
    }
}
