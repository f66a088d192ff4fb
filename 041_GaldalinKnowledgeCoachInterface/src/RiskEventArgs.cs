using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Defines the Risk event args
    /// </summary>
    [Serializable]
    public class RiskEventArgs
    {
        /// <summary>
        /// Drill DOwn Action Data
        /// </summary>
        private DrillDownActionData drillDownActionData = new DrillDownActionData();

        /// <summary>
        /// Gets or Sets the  Drill DOwn Action Data
        /// </summary>
        public DrillDownActionData DrillDownActionData
        {
            // The field starts as a new instance, but the setter accepts null, so the getter can
            // still return null.
            get
            {
                return drillDownActionData;
            }
            set
            {
                drillDownActionData = value;
            }
        }
    }
}
