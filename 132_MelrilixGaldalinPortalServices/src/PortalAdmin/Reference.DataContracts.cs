/*
 * Defines three data contracts for portal administration: a collaboration template holding two
 * folder lists, a captcha holding a Guid and a markup string, and a per-module security permission
 * holding flags and identifiers. Each class follows the same pattern. Properties marked DataMember
 * carry the serialized values under their own names. ExtensionData keeps members the contract
 * doesn't know. Each setter raises PropertyChanged only when the stored value actually changes.
 * The classes hold no logic beyond this.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    /// <summary>
    /// The DataContract name and namespace fix the wire identity, so renaming the class leaves
    /// serialization unaffected, but changing either attribute value breaks compatibility with the
    /// other side.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="PortalCollaborationTemplate", Namespace="http://Galdalin.Net/Portal/PortalCollaborationTemplate")]
    public class PortalCollaborationTemplate : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// Receives members from incoming data that match no DataMember, so a read-modify-write
        /// round trip sends them back unchanged. NonSerialized keeps it out of the type's
        /// [Serializable] formatter path, which only carries the declared fields.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// OptionalField lets formatter-based deserialization accept a stream that lacks this
        /// field; it then stays null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.CollaborationFolderTemplateList CollaborationFolderTemplatesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.PortalCustomFolderList PortalCustomFoldersField;

        /// <summary>
        /// Hidden from property grids because it is opaque payload; callers normally leave it alone
        /// and only copy it along with the object.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.CollaborationFolderTemplateList CollaborationFolderTemplates {
            get {
                return this.CollaborationFolderTemplatesField;
            }
            set {
                // The comparison is by reference. Assigning the same list instance raises no
                // event, while assigning a different instance raises one even if it holds equal
                // contents. Assigning null over a list counts as a change.
                if ((object.ReferenceEquals(this.CollaborationFolderTemplatesField, value) != true)) {
                    this.CollaborationFolderTemplatesField = value;
                    this.RaisePropertyChanged("CollaborationFolderTemplates");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.PortalCustomFolderList PortalCustomFolders {
            get {
                return this.PortalCustomFoldersField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalCustomFoldersField, value) != true)) {
                    this.PortalCustomFoldersField = value;
                    this.RaisePropertyChanged("PortalCustomFolders");
                }
            }
        }

        /// <summary>
        /// Raised only from the property setters; changes to ExtensionData never raise it.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Its namespace follows the default data contract pattern built from the CLR namespace of the
    /// server-side type, unlike the two custom namespaces used by the other classes. Moving that
    /// type on either side without keeping this value breaks matching.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Captcha", Namespace="http://schemas.datacontract.org/2004/07/MELRILIX.Galdalin.Portal.BusinessLogic.Admin")]
    public class Captcha : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {

        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// Defaults to Guid.Empty when the incoming data omits it, so an empty Guid can mean either
        /// "not sent" or an actual empty value.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid GUIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XAMLField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid GUID {
            get {
                return this.GUIDField;
            }
            set {
                // Guid is a value type, so Equals compares contents. Setting the same Guid twice
                // raises the event only the first time.
                if ((this.GUIDField.Equals(value) != true)) {
                    this.GUIDField = value;
                    this.RaisePropertyChanged("GUID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string XAML {
            get {
                return this.XAMLField;
            }
            set {
                // Strings are compared by reference here, not by text. A separately built string
                // equal to the current one still raises XAML, while reassigning the same instance
                // does not.
                if ((object.ReferenceEquals(this.XAMLField, value) != true)) {
                    this.XAMLField = value;
                    this.RaisePropertyChanged("XAML");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Each instance describes one combination of portal, module and area, with four independent
    /// flags. The class itself enforces no relation between the flags, for example Edit true while
    /// View false.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SecurityGroupPermission", Namespace="http://Galdalin.Net/Portal/SecurityGroupPermission")]
    public class SecurityGroupPermission : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {

        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// Like the other bool flags, this field reads false when the member is absent from
        /// incoming data. A missing value therefore looks the same as an explicit denial.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AddField;

        /// <summary>
        /// Its setter compares with Equals rather than by reference, so an equal value assigned
        /// again raises no event.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.SecurityArea AreaCodeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DeleteField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EditField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ModuleCodeField;

        /// <summary>
        /// Holds a 64-bit identifier, while ModuleCode is a 32-bit int. Values from other code must
        /// fit these widths.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Add {
            get {
                return this.AddField;
            }
            set {
                // Example: with Add false, setting true stores it and raises "Add". Setting true
                // again fails the Equals check and raises nothing.
                if ((this.AddField.Equals(value) != true)) {
                    this.AddField = value;
                    this.RaisePropertyChanged("Add");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.SecurityArea AreaCode {
            get {
                return this.AreaCodeField;
            }
            set {
                // For a boxed comparison the result depends on SecurityArea's own Equals. The flow
                // matches the other setters: store, then raise "AreaCode".
                if ((this.AreaCodeField.Equals(value) != true)) {
                    this.AreaCodeField = value;
                    this.RaisePropertyChanged("AreaCode");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Delete {
            get {
                return this.DeleteField;
            }
            set {
                if ((this.DeleteField.Equals(value) != true)) {
                    this.DeleteField = value;
                    this.RaisePropertyChanged("Delete");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Edit {
            get {
                return this.EditField;
            }
            set {
                if ((this.EditField.Equals(value) != true)) {
                    this.EditField = value;
                    this.RaisePropertyChanged("Edit");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ModuleCode {
            get {
                return this.ModuleCodeField;
            }
            set {
                if ((this.ModuleCodeField.Equals(value) != true)) {
                    this.ModuleCodeField = value;
                    this.RaisePropertyChanged("ModuleCode");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool View {
            get {
                return this.ViewField;
            }
            set {
                if ((this.ViewField.Equals(value) != true)) {
                    this.ViewField = value;
                    this.RaisePropertyChanged("View");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Listeners receive the property name exactly as the setter passes it. These strings must
        /// stay in step with the property names for bindings to refresh.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
