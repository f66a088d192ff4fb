namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;

    // The base and shared data contracts of the staff service proxy, which the proxy's other files name but
    // which are not in the tree. Their schema namespaces are not known here, so only the two fault contracts
    // carry the namespaces the service contract gives them.

    [DataContract(Name = "EntityObject")]
    public class EntityObject : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }
    }

    [DataContract(Name = "Criteria")]
    public class Criteria : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }
    }

    [DataContract(Name = "SystemFaultContract", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/SystemFault")]
    public class SystemFaultContract : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }
    }

    [DataContract(Name = "ValidationFault", Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
    public class ValidationFault : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }
    }

    [DataContract(Name = "ValidationDetail", Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
    public class ValidationDetail : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }
    }

    [DataContract(Name = "BaseAddress")]
    public class BaseAddress : EntityObject
    {
    }

    [DataContract(Name = "Address")]
    public class Address : BaseAddress
    {
    }

    [DataContract(Name = "BasePhone")]
    public class BasePhone : EntityObject
    {
    }

    [DataContract(Name = "Phone")]
    public class Phone : BasePhone
    {
    }

    [DataContract(Name = "Email")]
    public class Email : EntityObject
    {
    }

    [DataContract(Name = "InstantMessenger")]
    public class InstantMessenger : EntityObject
    {
    }

    [DataContract(Name = "LookUpEntity")]
    public class LookUpEntity : EntityObject
    {
    }

    [DataContract(Name = "FirmAddressType")]
    public class FirmAddressType : EntityObject
    {
    }

    [DataContract(Name = "FirmPhoneType")]
    public class FirmPhoneType : EntityObject
    {
    }

    [DataContract(Name = "FirmInstantMessengerType")]
    public class FirmInstantMessengerType : EntityObject
    {
    }

    [DataContract(Name = "FirmInstantMessengerProvider")]
    public class FirmInstantMessengerProvider : EntityObject
    {
    }
}
