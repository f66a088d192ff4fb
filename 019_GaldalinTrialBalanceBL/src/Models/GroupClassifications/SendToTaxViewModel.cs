/*
 * Holds a flag and a text description as two plain get/set properties, with no validation,
 * defaults beyond the type defaults, or change notification when either value is set.
 */
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SendToTaxViewModel
    {
        private bool trueFalse;
        private string desc;

        [Log(AttributePriority = 1)]
        public bool TrueFalse
        {
            get
            {
                return trueFalse;
            }
            set
            {
                trueFalse = value;
            }
        }

        [Log(AttributePriority = 1)]
        public string Desc
        {
            get
            {
                return desc;
            }
            set
            {
                desc = value;
            }
        }
    }
}
