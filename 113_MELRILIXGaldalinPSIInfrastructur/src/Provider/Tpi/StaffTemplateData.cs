/*
 * Staff template that inherits the column map and its data contract serialization from
 * TemplateDataCommon. It implements IExtensibleDataObject, so data contract deserialization keeps
 * unknown elements in ExtensionData and writes them back when the object is serialized again.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    [DataContract]
    public class StaffTemplateData : TemplateDataCommon, IStaffTemplateData, IExtensibleDataObject
    {
        private ExtensionDataObject extensionData_Value;

        public StaffTemplateData()
        {
        }

        public StaffTemplateData(Dictionary<IColumn, IColumn> columns)
            : base(columns)
        { }

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionData_Value;
            }
            set
            {
                this.extensionData_Value = value;
            }
        }
    }
}
