using System;

namespace Galdalin.Engagement.Services.Version
{
    public class VersionService : IVersionService, IVersionClient
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The try block is empty, so disposing releases nothing and cannot throw.
        /// </summary>
        protected virtual void Dispose(Boolean ignored)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public string GetVersionOf(VersionApplicationType versionOf)
        {
            switch (versionOf)
            {
                case VersionApplicationType.WorkpaperManagement: return "2025.1.1.0000";
                case VersionApplicationType.TrialBalance: return "2025.1.1.0000";
                case VersionApplicationType.KnowledgeCoach: return "2025.1.1.0000";
                // Reached by any Int32 cast to the enum that is not one of the three members
                // above, since the socket server commands cast without checking the value.
                default: return "0.0.0.0";
            }
        }

        public string GetVersionOf(VersionDatabaseType versionOf)
        {
            switch (versionOf)
            {
                case VersionDatabaseType.WorkpaperManagementAdmin:
                case VersionDatabaseType.WorkpaperManagementBin: return "7.50.06.08";
                case VersionDatabaseType.TrialBalanceAdmin:
                case VersionDatabaseType.TrialBalanceBin:
                case VersionDatabaseType.KnowledgeCoachAdmin:
                case VersionDatabaseType.KnowledgeCoachBin: return "0.0.0.0";
                // Unlike the application lookup, an unlisted value is an error; over a socket the
                // exception ends the server command before any reply is written.
                default: throw new ArgumentOutOfRangeException("versionOf", versionOf, null);
            }
        }

        public string GetMinimumSupportedVersionOf(VersionApplicationType minimumSupportedVersionOf)
        {
            switch (minimumSupportedVersionOf)
            {
                case VersionApplicationType.WorkpaperManagement: return "2025.1.1.0000";
                case VersionApplicationType.TrialBalance: return "2025.1.1.0000";
                case VersionApplicationType.KnowledgeCoach: return "2025.1.1.0000";
                default: return "0.0.0.0";
            }
        }

        /// <summary>
        /// Same table as GetVersionOf(VersionDatabaseType), so the minimum supported and current
        /// database versions coincide for every listed type.
        /// </summary>
        public string GetMinimumSupportedVersionOf(VersionDatabaseType minimumSupportedVersionOf)
        {
            switch (minimumSupportedVersionOf)
            {
                case VersionDatabaseType.WorkpaperManagementAdmin:
                case VersionDatabaseType.WorkpaperManagementBin: return "7.50.06.08";
                case VersionDatabaseType.TrialBalanceAdmin:
                case VersionDatabaseType.TrialBalanceBin:
                case VersionDatabaseType.KnowledgeCoachAdmin:
                case VersionDatabaseType.KnowledgeCoachBin: return "0.0.0.0";
                default: throw new ArgumentOutOfRangeException("minimumSupportedVersionOf", minimumSupportedVersionOf, null);
            }
        }
    }
}
