using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [Serializable]
  [DebuggerStepThrough]
  [DataContract(Name = "PortalUsage", Namespace = "http://Galdalin.Net/Portal/PortalUsage")]
  public class PortalUsage : EntityObject {
    private string clientDisplayName;

    [System.Runtime.Serialization.OptionalField()]
    private System.DateTime LastDownloadDateField;

    [System.Runtime.Serialization.OptionalField()]
    private System.DateTime LastUploadDateField;

    [System.Runtime.Serialization.OptionalField()]
    private System.DateTime LogoutDateField;

    [System.Runtime.Serialization.OptionalField()]
    private long PortalIntIDField;

    [System.Runtime.Serialization.OptionalField()]
    private string UserIDField;

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string ClientDisplayName {
      get {
        return this.clientDisplayName;
      }
      set {
        if ((object.ReferenceEquals(this.clientDisplayName, value) != true)) {
          this.clientDisplayName = value;
          this.RaisePropertyChanged("ClientDisplayName");
        }
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public System.DateTime LastDownloadDate {
      get {
        return this.LastDownloadDateField;
      }
      set {
        if ((this.LastDownloadDateField.Equals(value) != true)) {
          this.LastDownloadDateField = value;
          this.RaisePropertyChanged("LastDownloadDate");
        }
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public System.DateTime LastUploadDate {
      get {
        return this.LastUploadDateField;
      }
      set {
        if ((this.LastUploadDateField.Equals(value) != true)) {
          this.LastUploadDateField = value;
          this.RaisePropertyChanged("LastUploadDate");
        }
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public System.DateTime LogoutDate {
      get {
        return this.LogoutDateField;
      }
      set {
        if ((this.LogoutDateField.Equals(value) != true)) {
          this.LogoutDateField = value;
          this.RaisePropertyChanged("LogoutDate");
        }
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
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

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string UserID {
      get {
        return this.UserIDField;
      }
      set {
        if ((object.ReferenceEquals(this.UserIDField, value) != true)) {
          this.UserIDField = value;
          this.RaisePropertyChanged("UserID");
        }
      }
    }
  }
}
