using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Represents the method that will handle the schema map status call back 
    /// </summary>
    /// <param name="CanContinue">Can the import operation be continued</param>
    /// <param name="TotalRecords">Total Records</param>
    /// <param name="CurrentRecord">Current Record</param>
    public delegate void ImportEventHandler(ref bool CanContinue,Int32 TotalRecords, Int32 CurrentRecord);

    
    
}
