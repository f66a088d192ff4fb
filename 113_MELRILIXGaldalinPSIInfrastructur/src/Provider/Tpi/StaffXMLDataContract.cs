/*
 * Staff data contract that carries its data as an XML string, alongside the template path,
 * silent-mode flag and import type from StaffDataContract.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.ExceptionLog;
using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{   
    public class StaffXMLDataContract : StaffDataContract, IStaffXMLDataContract
    {
        #region Implementation of IStaffXMLDataContract

        public string XmlData { get; set; }

        #endregion
    }
}
