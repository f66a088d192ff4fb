/*
 * Result of the ribbon add-in check; the constructor creates an empty InvalidFiles list so callers
 * can add names without a null check.
 */
using System.Collections.Generic;

namespace ApplicationChecker.Models
{
    public class RibbonFileValidationInfoModel : IRibbonFileValidationInfoModel
    {
        public RibbonFileValidationInfoModel()
        {
            InvalidFiles = new List<string>();
        }

        public bool IsValid { get; set; }
        public List<string> InvalidFiles { get; set; }
        public bool IsRepairable { get; set; }
    }
}
