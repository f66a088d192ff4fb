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
  [DataContract(Name = "PortalExtendedDetail", Namespace = "http://Galdalin.Net/Portal/PortalExtendedDetail")]
  public class PortalExtendedDetail : EntityObject
  {
    [System.Runtime.Serialization.OptionalField()]
    private Services.PortalAdmin.PortalApproverList ApproversField;

    [System.Runtime.Serialization.OptionalField()]
    private long PortalIntIDField;

    [System.Runtime.Serialization.OptionalField()]
    private string PortalNameField;

    public string ClientName { get; set; }

    public void RaiseApproverChanged()
    {
      this.RaisePropertyChanged("Approvers");
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public Services.PortalAdmin.PortalApproverList Approvers
    {
      get
      {
        return this.ApproversField;
      }
      set
      {
        if ((object.ReferenceEquals(this.ApproversField, value) != true))
        {
          this.ApproversField = value;
          this.RaisePropertyChanged("Approvers");
        }
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public long PortalIntID
    {
      get
      {
        return this.PortalIntIDField;
      }
      set
      {
        if ((this.PortalIntIDField.Equals(value) != true))
        {
          this.PortalIntIDField = value;
          this.RaisePropertyChanged("PortalIntID");
        }
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string PortalName
    {
      get
      {
        return this.PortalNameField;
      }
      set
      {
        if ((object.ReferenceEquals(this.PortalNameField, value) != true))
        {
          this.PortalNameField = value;
          this.RaisePropertyChanged("PortalName");
        }
      }
    }
  }
}
