/*
 * Defines a model class that holds no state and has only an empty parameterless constructor, so
 * creating one does no work.
 */
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;
using OfficeOpenXml;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure.DataContracts;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.ExcelMapping;

namespace Galdalin.TrialBalance.BL.Models
{
    public class FundsSetupModel
    {
        public FundsSetupModel()
        {
        }
    }
}
