/*
 * Holds delegate hooks as static properties. The import-properties delegate is stored here, while
 * the progress bar factory forwards every read and write to the infrastructure layer's
 * DelegateInstances, so both layers see one value.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ImportProperties;
using PostSharp.Patterns.Contracts;
using static Galdalin.TrialBalance.BL.Delegates;

namespace Galdalin.TrialBalance.BL
{
    public static class DelegateInstances
    {
        private static DelegateGetImportProperties _delegateGetImportProperties;
        /// <summary>
        /// Null until some caller assigns it.
        /// </summary>
        public static DelegateGetImportProperties GetImportProperties
        {
            get
            {
                return _delegateGetImportProperties;
            }
            set
            {
                _delegateGetImportProperties = value;
            }
        }

        // The progress bar hook by which 037 (in this namespace) reaches the one 117's DelegateInstances holds.
        public static Infrastructure.Delegates.DelegateProgressBarFactory ProgressBarFactory
        {
            get { return Infrastructure.DelegateInstances.ProgressBarFactory; }
            set { Infrastructure.DelegateInstances.ProgressBarFactory = value; }
        }
    }
}
