using System.Collections.Generic;

namespace ApplicationChecker.Models
{
    /// <summary>
    /// A validation result; InvalidFiles lists the files that failed the check.
    /// </summary>
    public interface IRibbonFileValidationInfoModel
    {
        bool IsValid { get; set; }
        List<string> InvalidFiles { get; set; }
        bool IsRepairable { get; set; }
    }
}
