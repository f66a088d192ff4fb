/*
 * Defines a stateless model class whose only member is an empty parameterless constructor.
 */
using Galdalin.TrialBalance.BL.ExcelMapping;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models
{
    public class ImportPasteFundsModel
    {
        public ImportPasteFundsModel()
        { 
        }
    }
}
