/*
 * Return fields shared by batch link result rows. The return and NG client GUIDs are nullable, and
 * FYE is kept as a string.
 */
using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IReturnDataBaseDC
    {
        Guid? ReturnGuid { get; set; }
        string ReturnId { get; set; }
        string FYE { get; set; }
        string ReturnType { get; set; }
        int TaxYear { get; set; }
        Guid? NGClientGuid { get; set; }
    }

}
