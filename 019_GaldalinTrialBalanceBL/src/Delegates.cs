using System;

namespace Galdalin.TrialBalance.BL
{
    /// <summary>
    /// Holds delegate types rather than methods, so the class is static and only serves as a
    /// namespace for signatures shared across the business layer.
    /// </summary>
    public static class Delegates
    {
        /// <summary>
        /// Gets the client run ID and date from the input trial balance file.
        /// </summary>
        /// <param name="targetBinderGuid">The target binder Guid. Some functions test to make sure the options being saved are for the loaded binder.</param>
        /// <param name="targetTrialBalanceGuid">The target trial balance Guid. Some functions do not test for the loaded binder, but do need the correct trial balance Guid.</param>
        /// <param name="tbFile">
        /// The tb file to query.
        /// Can be a
        /// Excel file path
        /// BinderGuid
        /// TrialBalanceGuid
        /// null > use current workpaper
        /// </param>
        /// <param name="importDateTime">Pass back the date/time string.</param>
        /// <returns>The client run id.</returns>
        public delegate string DelegateGetImportProperties(string tbFile, string targetBinderGuid, ref string targetTrialBalanceGuid, ref string importDateTime);
    }
}
