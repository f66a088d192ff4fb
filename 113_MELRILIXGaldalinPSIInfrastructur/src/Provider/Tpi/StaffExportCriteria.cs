/*
 * Staff-typed export criteria that inherits every member from ExportCriteria and adds none.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.ExceptionLog;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class StaffExportCriteria : ExportCriteria, IStaffExportCriteria { }
}
