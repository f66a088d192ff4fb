/*
 * Defines the request contracts for workstream calls that link projects, route sheets and status
 * updates to a client's work object. WorkobjectInfo and WorkobjectInfo20 carry the client and
 * work-object GUIDs. The link and route-sheet types inherit them and add options, while the two
 * UpdateStatus types hold lists of them. Types marked with both XmlRoot and DataContract use one
 * namespace, so XmlSerializer and DataContractSerializer emit the same element namespace, and only
 * DataMember properties travel under the data-contract serializer. Each ToString builds a
 * newline-separated dump of the fields its own class declares.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class WorkobjectInfo : WorkstreamBase, IWorkobjectInfo
    {
        [XmlElement]
        [DataMember]
        public Guid ClientGuid { get; set; }

        [XmlElement]
        [DataMember]
        public Guid WorkobjectGuid { get; set; }

        /// <summary>
        /// Builds two newline-separated lines with the client and work-object GUIDs. The overriding
        /// subclasses below do not call this, so their output omits these two values.
        /// </summary>
        public override String ToString()
        {
            return " ClientGuid: " + this.ClientGuid.ToString() + "\n WorkobjectGuid: " + this.WorkobjectGuid.ToString();
        }
    }

    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class LinkProjectInDC : WorkobjectInfo, ILinkProjectInDC
    {
        [DataMember]
        [XmlElement]
        public bool LinktoExternalProject { get; set; }
        [XmlElement]
        [DataMember]
        public Guid? DefaultProjectType { get; set; }
        [XmlElement]
        [DataMember]
        public Guid? ProjectMaster { get; set; }

        /// <summary>
        /// Lists only the link options. A null DefaultProjectType or ProjectMaster prints as an
        /// empty value, because Nullable ToString returns an empty string when no value is present.
        /// </summary>
        public override String ToString()
        {
            return " LinktoExternalProject: " + this.LinktoExternalProject.ToString() +
                                        "\n DefaultProjectType: " + this.DefaultProjectType.ToString() +
                                            "\n ProjectMaster: " + this.ProjectMaster.ToString();
        }
    }

    /// <summary>
    /// The binder fields here carry no XmlElement or DataMember attributes, unlike the properties
    /// of its base class.
    /// </summary>
    public class LinkProjectEngInDC : LinkProjectInDC, ILinkProjectEngInDC
    {
        public Guid? BinderID { get; set; }
        public string BinderName { get; set; }
        public DateTime? PeriodEnd { get; set; }
        public int? BinderFrequency { get; set; }

        /// <summary>
        /// Null nullable values and a null BinderName each contribute an empty string to the
        /// output.
        /// </summary>
        public override String ToString()
        {
            return " BinderID: " + this.BinderID.ToString() +
                                "\n BinderName: " + this.BinderName +
                                    "\n PeriodEnd" + this.PeriodEnd.ToString() +
                                        "\n BinderFrequency: " + this.BinderFrequency.ToString();
        }
    }

    /// <summary>
    /// Extends the link request with metadata and a prior-year work-object id.
    /// </summary>
    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class LinkProjectInExDC : LinkProjectInDC, ILinkProjectInExDC
    {
        [DataMember]
        [XmlElement]
        public MetadataBaseDataContract Metadata { get; set; }
        [DataMember]
        [XmlElement]
        public Guid? PriorYearWorkObjectId { get; set; }

        public override String ToString()
        {
            // Calls Metadata.ToString directly, so a null Metadata throws here, whereas
            // RoutesheetInExDC catches that case.
            return " PriorYearWorkObjectId: " + this.PriorYearWorkObjectId.ToString() + "\n Metadata: " + this.Metadata.ToString();
        }
    }

    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class LinkProjectReturnInfoInDC : LinkProjectInDC, ILinkProjectReturnInfoInDC
    {
        [XmlElement]
        [DataMember]
        public string ReturnID { get; set; }
        [XmlElement]
        [DataMember]
        public string ReturnVersionDescription { get; set; }

        public override String ToString()
        {
            return " ReturnID: " + this.ReturnID + "\n ReturnVersionDescription: " + this.ReturnVersionDescription;
        }
    }

    /// <summary>
    /// Derives from LinkProjectInExDC rather than LinkProjectReturnInfoInDC, so it declares its own
    /// ReturnID and ReturnVersionDescription to combine return info with metadata and the
    /// prior-year id.
    /// </summary>
    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class LinkProjectReturnInfoLinkEx : LinkProjectInExDC, ILinkProjectReturnInfoLinkExDC
    {
        [XmlElement]
        [DataMember]
        public string ReturnID { get; set; }
        [XmlElement]
        [DataMember]
        public string ReturnVersionDescription { get; set; }

        /// <summary>
        /// Prints only the return fields; the metadata and prior-year id from the base are left
        /// out.
        /// </summary>
        public override String ToString()
        {
            return " ReturnID: " + this.ReturnID + "\n ReturnVersionDescription: " + this.ReturnVersionDescription;
        }
    }

    /// <summary>
    /// The DateTime fields are non-nullable, so unset values stay at DateTime.MinValue rather than
    /// being absent.
    /// </summary>
    public class LinkProjectWriteupInDC : LinkProjectInDC, ILinkProjectWriteupInDC
    {
        public DateTime BeginningDate { get; set; }
        public DateTime FYE { get; set; }
        public Guid BusinessID { get; set; }
        public string TaxIdentifier { get; set; }

        public override String ToString()
        {
            // FYE is labelled FiscalYearEnd in the output, and the dates are formatted with the
            // current culture by DateTime.ToString().
            return " BeginningDate: " + this.BeginningDate.ToString() + "\n FiscalYearEnd: " + this.FYE.ToString() +
                    "\n BusinessID: " + this.BusinessID.ToString() + "\n TaxIdentifier: " + this.TaxIdentifier;
        }
    }

    /// <summary>
    /// Route-sheet request that adds nothing to WorkobjectInfo beyond its own type and the
    /// IRoutesheetInDC interface.
    /// </summary>
    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class RoutesheetInDC : WorkobjectInfo, IRoutesheetInDC
    {
    }

    /// <summary>
    /// Parallel to WorkobjectInfo but declared separately rather than derived from it, and it adds
    /// the list of work-object rights.
    /// </summary>
    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class WorkobjectInfo20 : WorkstreamBase, IWorkobjectInfo20
    {
        [XmlElement]
        [DataMember]
        public Guid ClientGuid { get; set; }

        [XmlElement]
        [DataMember]
        public Guid WorkobjectGuid { get; set; }

        [XmlElement]
        [DataMember]
        public List<WorkObjectRight> WorkObjectRights { get; set; }

        public override String ToString()
        {
            String strWorkObjectRights = string.Empty;

            // Concatenates each right's ToString with no separator, so two rights R1 and R2 yield
            // R1R2, and an empty list leaves the Rights line blank.
            foreach (WorkObjectRight rightName in this.WorkObjectRights)
                strWorkObjectRights = strWorkObjectRights + rightName.ToString();

            return " ClientGuid: " + this.ClientGuid.ToString() + "\n WorkobjectGuid: " + this.WorkobjectGuid.ToString() +
                                                                "\n Rights : " + strWorkObjectRights;
        }
    }

    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class RoutesheetInDC20 : WorkobjectInfo20, IRoutesheetInDC20
    {
    }

    /// <summary>
    /// Route-sheet request that adds metadata and a prior-year id on top of the rights-bearing
    /// RoutesheetInDC20.
    /// </summary>
    [XmlRoot(Namespace = "http://tax.example/galdalin.net/psi/", IsNullable = false)]
    [DataContract(Namespace = "http://tax.example/galdalin.net/psi/")]
    public class RoutesheetInExDC : RoutesheetInDC20, IRoutesheetInExDC
    {
        [XmlElement]
        [DataMember]
        public MetadataBaseDataContract Metadata { get; set; }
        [XmlElement]
        [DataMember]
        public Guid? PriorYearWorkObjectId { get; set; }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override String ToString()
        {
            string strReturn;
            // If building the text throws, for example because Metadata is null, the exception's
            // own text becomes the result, so the failure is not propagated to the caller.
            try
            {
                strReturn = " PriorYearWorkObjectId: " + this.PriorYearWorkObjectId.ToString() + "\n Metadata: " + this.Metadata.ToString();
            }
            catch (Exception ex)
            {
                strReturn = ex.ToString();
            }            

            return strReturn;
        }
    }

    /// <summary>
    /// Holds the work objects for a status update. Elements are typed by interface, so any
    /// IWorkobjectInfo subtype may appear.
    /// </summary>
    public class UpdateStatusInDC : WorkstreamBase, IUpdateStatusInDC
    {
        public List<IWorkobjectInfo> WorkobjectList { get; set; }

        public override String ToString()
        {
            string returnValueString = string.Empty;

            // Wraps the items in brackets, one per line. An empty list gives "WORKOBJECTLIST
            // [\n]", and two items a and b give "WORKOBJECTLIST [\n" + a + "\n" + b + "\n]". Item
            // ToString is virtual, so a LinkProjectInDC element prints its link options rather
            // than its GUIDs.
            returnValueString = "WORKOBJECTLIST [\n";
            foreach (IWorkobjectInfo workObjectInfo in this.WorkobjectList)
                returnValueString = returnValueString + workObjectInfo.ToString() + "\n";
            returnValueString = returnValueString + "]";

            return returnValueString;
        }
    }

    /// <summary>
    /// Same shape as UpdateStatusInDC but for IWorkobjectInfo20 items, whose output includes their
    /// rights.
    /// </summary>
    public class UpdateStatusInDC20 : WorkstreamBase, IUpdateStatusInDC20
    {        
        public List<IWorkobjectInfo20> WorkobjectList { get; set; }

        public override String ToString()
        {
            string returnValueString = string.Empty;

            returnValueString = "WORKOBJECTLIST [\n";
            foreach (IWorkobjectInfo20 workObjectInfo in this.WorkobjectList)
                returnValueString = returnValueString + workObjectInfo.ToString() + "\n";
            returnValueString = returnValueString + "]";

            return returnValueString;
        }
    }
}
