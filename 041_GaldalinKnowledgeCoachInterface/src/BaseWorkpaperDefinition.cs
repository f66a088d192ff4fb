/*
 * Holds the metadata of one workpaper definition and moves it between three forms. Serialize
 * writes it as a wpdefn XML element and Deserialize reads that element back. ReadMetaDataXML reads
 * a metadata document whose attribute names and flag values differ from the wpdefn element. Clone
 * makes an in-memory copy. The constructor gives most string properties an empty value and creates
 * fresh binding info, retention settings and selection lists, so these methods can call members on
 * them without null checks. Clone shares the WorkpaperReferenceDetails list with its source and
 * marks itself, so only a definition that is not a clone disposes that list in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;


namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseWorkpaperDefinition : IWorkpaperInfo, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Properties not assigned here, such as OnGenerateDiagnosticsRule,
        /// ObsoleteWorkpaperDiagnostics, BindingName, OldTitleID and WorkpaperReferenceDetails,
        /// start as null. The lists are created here so that Clone can call AddRange directly on a
        /// new instance's lists.
        /// </summary>
        public BaseWorkpaperDefinition()
        {
            ReferenceTag = string.Empty;
            WorkpaperName = string.Empty;
            InternalWorkpaperName = string.Empty;
            ReferenceName = string.Empty;
            SkeletonID = string.Empty;
            TitleID = string.Empty;
            DataBindingInfo = new DataBindingInfo();
            WorkpaperRenderType = WorkpaperRenderType.Word;
            // Guid.Empty stays until Deserialize or a caller assigns an ID, so
            // SearchBasedOnInstanceId on the list returns the first such definition when asked for
            // Guid.Empty.
            InstanceID = Guid.Empty;
            GroupID = string.Empty;
            IsCoreWorkpaper = false;
            IsInterdependentWorkpaper = false;
            SelectedDataBindings = new List<IDataBindingInfo>();
            SelectedMajorContainerListBindings = new List<IDataBindingInfo>();
            SelectedProgramSteps = new List<string>();
            DoAskForLevel2Association = false;
            Level2AssociationKey = string.Empty;
            IsExistingInBinder = false;
            
            ContentUpdateInfo = string.Empty;
            RFSettings = new DataRetentionSettings();
            CopyPasteSettings = new DataRetentionSettings();
            UpdateWorkpaperSettings = new DataRetentionSettings();
            IsWorkpaperInCompatible = false;
            WorkPaperIndex = string.Empty;
            IsTitleUpgraded = false;
            State = WorkpaperState.None;
            AnswerAffectInfo = string.Empty;
            IsCustomized = false;
            IsUsed = false;
            RFRetainData = RFRetainData.Nuetral;
            Description = string.Empty;
            // RFType 0 is what ReadMetaDataXML keeps when neither rfInclude nor rfReplace is
            // flagged.
            RFType = 0;
            ShowPSPane = false;
            WorkpaperFamily = string.Empty;
            IsInterdependentWorkpaper = false;
            // Starting at -1 rather than 0 matters for IsSecondaryCoreWorkpaper, which treats any
            // non-zero value as secondary. A core definition still at -1 therefore counts as
            // secondary until Deserialize or ReadMetaDataXML assign the value. Both of those pass
            // 0 rather than the current value to GetIntSafely.
            MajorContainerListTypeID = -1;
            OnDeleteWorkpaper = string.Empty;
            OnInsertWorkpaper = string.Empty;
            IsObsoleteInNewerVersion = false;
            ExtendedTitleIDsForLicenseCheck = string.Empty;
            AssociatedSingleInstanceBindingKey = string.Empty;
            AssociatedSingleInstanceCollectionKey = string.Empty;
        }

        #endregion Constructors

        #region Public Properties

        public string ReferenceTag { get; set; }

        public string WorkpaperName { get; set; }

        public string InternalWorkpaperName { get; set; }

        public string ReferenceName { get; set; }

        public string SkeletonID { get; set; }

        public string TitleID { get; set; }

        public string Description { get; set; }

        public IDataBindingInfo DataBindingInfo { get; set; }

        public string GroupID { get; set; }

        public WorkpaperRenderType WorkpaperRenderType { get; set; }

        public bool IsCoreWorkpaper { get; set; }

        /// <summary>
        /// Example: with IsCoreWorkpaper true, a MajorContainerListTypeID of 2 makes this true and
        /// 0 makes it false. A definition that is not core is never secondary.
        /// </summary>
        public bool IsSecondaryCoreWorkpaper
        {
            get { return IsCoreWorkpaper && MajorContainerListTypeID != 0; }
        }

        /// <summary>
        /// Primary and secondary are mutually exclusive for core definitions, and a definition that
        /// is not core is neither.
        /// </summary>
        public bool IsPrimaryCoreWorkpaper
        {
            get { return IsCoreWorkpaper && !IsSecondaryCoreWorkpaper; }
        }

        public string ContentUpdateInfo { get; set; }

        public string AnswerAffectInfo { get; set; }

        public int RFType { get; set; }

        public RFRetainData RFRetainData { get; set; }

        public string WorkPaperIndex { get; set; }

        public bool ShowPSPane { get; set; }

        public string WorkpaperFamily { get; set; }

        public bool IsInterdependentWorkpaper { get; set; }

        public string OnGenerateDiagnosticsRule { get; set; }

        public string OnDeleteWorkpaper { get; set; }

        public string OnInsertWorkpaper { get; set; }

        public int MajorContainerListTypeID { get; set; }

        public bool IsObsoleteInNewerVersion { get; set; }

        public string ObsoleteWorkpaperDiagnostics { get; set; }

        public string ExtendedTitleIDsForLicenseCheck { get; set; }

        public bool DoAskForLevel2Association { get; set; }

        public string Level2AssociationKey { get; set; }

        public string AssociatedSingleInstanceBindingKey { get; set; }

        public string AssociatedSingleInstanceCollectionKey { get; set; }

        #endregion Public Properties

        #region interface Properties

        public Guid InstanceID
        {
            get; set;
        }

        public DataRetentionSettings RFSettings
        {
            get;
            set;
        }

        public DataRetentionSettings CopyPasteSettings
        {
            get;
            set;
        }
        public DataRetentionSettings UpdateWorkpaperSettings
        {
            get;
            set;
        }

        // True on a clone, whose reference detail list belongs to the source definition.
        private bool referenceDetailsShared;

        /// <summary>
        /// When referenceDetailsShared is true, this list belongs to another definition. Dispose
        /// then only drops the reference instead of disposing the list.
        /// </summary>
        public WorkpaperReferenceDetailList WorkpaperReferenceDetails
        {
            get;
            set;
        }
        public bool NotificationDataChangeFlg { get; set; }
        public List<IDataBindingInfo> SelectedDataBindings { get; set; }
        public List<IDataBindingInfo> SelectedMajorContainerListBindings { get; set; }
        public List<string> SelectedProgramSteps { get; set; }

        public bool IsExistingInBinder { get; set; }

        public bool IsCustomized { get; set; }

        public bool IsUsed { get; set; }

        public string BindingName { get; set; } // major container list name extended on the run to the object model.

        public bool IsWorkpaperInCompatible { get; set; }

        public string GeneralErrorMessage { get; set; }

        public bool IsTitleUpgraded { get; set; }

        public WorkpaperState State { get; set; }

        public string OldTitleID { get; set; }

        #endregion interface Properties

        #region Public Methods

        /// <summary>
        /// Builds a wpdefn element in xDocument but does not append it, so the caller must add it
        /// to a parent. It returns null if xDocument is null or if any step throws; in the second
        /// case the exception is traced first. Only the attributes below are written, so
        /// OnDeleteWorkpaper, the retention settings, the selection lists and the other runtime
        /// flags do not survive a Serialize and Deserialize round trip.
        /// </summary>
        public virtual XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                if (xDocument == null)
                {
                    return null;
                }

                XmlElement xNode = xDocument.CreateElement("wpdefn");

                // The attribute names here must match the ones Deserialize reads exactly,
                // including the wpdenfid spelling.
                xNode.SetAttribute("wpdenfid", this.ReferenceTag);
                xNode.SetAttribute("wpname", this.WorkpaperName);
                xNode.SetAttribute("iwpname", this.InternalWorkpaperName);
                xNode.SetAttribute("rwpname", this.ReferenceName);
                xNode.SetAttribute("skid", this.SkeletonID);
                xNode.SetAttribute("titleid", this.TitleID);
                xNode.SetAttribute("description", this.Description);
                // If DataBindingInfo is null, for example after Dispose, this line throws and the
                // method returns null.
                xNode.SetAttribute("wpdbtype", this.DataBindingInfo.DataBindingTypeID.ToString());
                xNode.SetAttribute("wpdbkey", this.DataBindingInfo.DataBindingKey.ToString());
                xNode.SetAttribute("mjrcntrlst", this.DataBindingInfo.MajorContainerList);
                xNode.SetAttribute("mjrcntrlsttype", this.MajorContainerListTypeID.ToString());
                xNode.SetAttribute("grpid", this.GroupID);
                // Enum ToString writes the member name, which Deserialize parses back with
                // Enum.Parse ignoring case.
                xNode.SetAttribute("rendertype", this.WorkpaperRenderType.ToString());
                // The Guid's default text form is what the Guid constructor in Deserialize
                // accepts.
                xNode.SetAttribute("instanceid", this.InstanceID.ToString());
                // IsCoreWorkpaper travels under the attribute name reqd as the text True or False.
                xNode.SetAttribute("reqd", this.IsCoreWorkpaper.ToString());
                xNode.SetAttribute("cntupdtinfo", this.ContentUpdateInfo);
                xNode.SetAttribute("answeraffect", this.AnswerAffectInfo);
                xNode.SetAttribute("rftype", this.RFType.ToString());
                xNode.SetAttribute("rfretaindata", this.RFRetainData.ToString());
                xNode.SetAttribute("wpindex", this.WorkPaperIndex.ToString());
                xNode.SetAttribute("doshowpane", this.ShowPSPane.ToString());
                xNode.SetAttribute("wpfamily", this.WorkpaperFamily.ToString());
                xNode.SetAttribute("isinterwp", this.IsInterdependentWorkpaper.ToString());
                xNode.SetAttribute("wpdiagrule", this.OnGenerateDiagnosticsRule);
                xNode.SetAttribute("wpinsertrule", this.OnInsertWorkpaper);
                xNode.SetAttribute("isobs", this.IsObsoleteInNewerVersion.ToString());
                xNode.SetAttribute("auditareaps", this.Level2AssociationKey.ToString());
                return xNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Overwrites this definition's properties in place from an element written by Serialize.
        /// GetAttribute returns an empty string for a missing attribute, so missing string fields
        /// become empty. An empty or unknown rendertype, rfretaindata or instanceid makes
        /// Enum.Parse or the Guid constructor throw. The exception is then traced together with the
        /// node's XML and rethrown. Properties assigned before the failing line stay changed.
        /// </summary>
        public virtual void Deserialize(XmlElement xNode)
        {
            try
            {
                if (xNode == null)
                {
                    return;
                }

                // Dispose sets DataBindingInfo to null, so it is recreated here before its members
                // are assigned.
                if (this.DataBindingInfo == null)
                {
                    this.DataBindingInfo = new DataBindingInfo();
                }
                ReferenceTag = xNode.GetAttribute("wpdenfid");
                WorkpaperName = xNode.GetAttribute("wpname");
                InternalWorkpaperName = xNode.GetAttribute("iwpname");
                ReferenceName = xNode.GetAttribute("rwpname");
                SkeletonID = xNode.GetAttribute("skid");
                TitleID = xNode.GetAttribute("titleid");
                Description = xNode.GetAttribute("description");
                // Numeric and boolean fields go through the CommonFunctions helpers, which receive
                // the property's current value as their second argument. The string fields take
                // the raw attribute text.
                this.DataBindingInfo.DataBindingTypeID = CommonFunctions.GetIntSafely(xNode.GetAttribute("wpdbtype"), this.DataBindingInfo.DataBindingTypeID);
                this.DataBindingInfo.DataBindingKey = xNode.GetAttribute("wpdbkey");
                this.DataBindingInfo.MajorContainerList = xNode.GetAttribute("mjrcntrlst");
                GroupID = xNode.GetAttribute("grpid");
                WorkpaperRenderType = (WorkpaperRenderType)Enum.Parse(typeof(WorkpaperRenderType), xNode.GetAttribute("rendertype"), true);
                // The instanceid attribute is required: an empty or malformed value throws
                // FormatException here.
                InstanceID = new Guid(xNode.GetAttribute("instanceid"));
                IsCoreWorkpaper = CommonFunctions.GetBoolSafely(xNode.GetAttribute("reqd"), IsCoreWorkpaper);
                ContentUpdateInfo = xNode.GetAttribute("cntupdtinfo");
                AnswerAffectInfo = xNode.GetAttribute("answeraffect");
                RFType = CommonFunctions.GetIntSafely(xNode.GetAttribute("rftype"), RFType);
                RFRetainData = (RFRetainData)Enum.Parse(typeof(RFRetainData), xNode.GetAttribute("rfretaindata"), true);
                WorkPaperIndex = xNode.GetAttribute("wpindex");
                ShowPSPane = CommonFunctions.GetBoolSafely(xNode.GetAttribute("doshowpane"), ShowPSPane);
                WorkpaperFamily = xNode.GetAttribute("wpfamily");
                IsInterdependentWorkpaper = CommonFunctions.GetBoolSafely(xNode.GetAttribute("isinterwp"), IsInterdependentWorkpaper);
                OnGenerateDiagnosticsRule = xNode.GetAttribute("wpdiagrule");
                OnInsertWorkpaper = xNode.GetAttribute("wpinsertrule");
                // This is the one helper call given 0 instead of the current value, which starts
                // at -1.
                MajorContainerListTypeID = CommonFunctions.GetIntSafely(
                    xNode.GetAttribute("mjrcntrlsttype"), 0);
                IsObsoleteInNewerVersion = CommonFunctions.GetBoolSafely(xNode.GetAttribute("isobs"), IsObsoleteInNewerVersion);

                Level2AssociationKey = xNode.GetAttribute("auditareaps");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xNode.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// Always constructs a BaseWorkpaperDefinition, even when called on a subclass that does
        /// not override this method. Strings and value types are copied as they are, and
        /// DataBindingInfo and the three retention settings are copied through their own Clone
        /// methods. If any of those objects is null, as after Dispose, the exception is traced and
        /// rethrown.
        /// </summary>
        public virtual BaseWorkpaperDefinition Clone()
        {
            try
            {
                var retVal = new BaseWorkpaperDefinition
                {
                    ReferenceTag = this.ReferenceTag,
                    WorkpaperName = this.WorkpaperName,
                    InternalWorkpaperName = this.InternalWorkpaperName,
                    ReferenceName = this.ReferenceName,
                    SkeletonID = this.SkeletonID,
                    TitleID = this.TitleID,
                    Description = this.Description,
                    DataBindingInfo = this.DataBindingInfo.Clone(),
                    GroupID = this.GroupID,
                    WorkpaperRenderType = this.WorkpaperRenderType,
                    IsCoreWorkpaper = this.IsCoreWorkpaper,
                    ContentUpdateInfo = this.ContentUpdateInfo,
                    AnswerAffectInfo = this.AnswerAffectInfo,
                    RFType = this.RFType,
                    RFRetainData = this.RFRetainData,
                    WorkPaperIndex = this.WorkPaperIndex,
                    ShowPSPane = this.ShowPSPane,
                    WorkpaperFamily = this.WorkpaperFamily,
                    IsInterdependentWorkpaper = this.IsInterdependentWorkpaper,
                    OnGenerateDiagnosticsRule = this.OnGenerateDiagnosticsRule,
                    OnDeleteWorkpaper = this.OnDeleteWorkpaper,
                    OnInsertWorkpaper = this.OnInsertWorkpaper,
                    MajorContainerListTypeID = this.MajorContainerListTypeID,
                    IsObsoleteInNewerVersion = this.IsObsoleteInNewerVersion,
                    ObsoleteWorkpaperDiagnostics = this.ObsoleteWorkpaperDiagnostics,
                    ExtendedTitleIDsForLicenseCheck = this.ExtendedTitleIDsForLicenseCheck,
                    DoAskForLevel2Association = this.DoAskForLevel2Association,
                    Level2AssociationKey = this.Level2AssociationKey,
                    AssociatedSingleInstanceBindingKey = this.AssociatedSingleInstanceBindingKey,
                    AssociatedSingleInstanceCollectionKey = this.AssociatedSingleInstanceCollectionKey,

                    InstanceID = this.InstanceID,
                    RFSettings = this.RFSettings.Clone(),
                    CopyPasteSettings = this.CopyPasteSettings.Clone(),
                    UpdateWorkpaperSettings = this.UpdateWorkpaperSettings.Clone(),
                    WorkpaperReferenceDetails = this.WorkpaperReferenceDetails,//Get WP REference Details from the interop call and not returned directly from pane. so return the same list.
                    NotificationDataChangeFlg = this.NotificationDataChangeFlg
                };

                // AddRange fills the new instance's own lists, but the IDataBindingInfo items and
                // strings inside them are the same objects as in the source lists.
                retVal.SelectedDataBindings.AddRange(this.SelectedDataBindings);
                retVal.SelectedMajorContainerListBindings.AddRange(this.SelectedMajorContainerListBindings);
                retVal.SelectedProgramSteps.AddRange(this.SelectedProgramSteps);
                retVal.IsExistingInBinder = this.IsExistingInBinder;
                retVal.IsCustomized = this.IsCustomized;
                retVal.IsUsed = this.IsUsed;
                retVal.BindingName = this.BindingName;
                retVal.IsWorkpaperInCompatible = this.IsWorkpaperInCompatible;
                retVal.GeneralErrorMessage = this.GeneralErrorMessage;
                retVal.IsTitleUpgraded = this.IsTitleUpgraded;
                retVal.State = this.State;
                retVal.OldTitleID = this.OldTitleID;
                // Because the clone shares WorkpaperReferenceDetails with this definition, this
                // flag stops the clone's Dispose from disposing a list the source still uses.
                retVal.referenceDetailsShared = true;
                return retVal;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public override string ToString()
        {
            return WorkpaperName;
        }

        /// <summary>
        /// Fills properties from a metadata document whose root element carries all the attributes.
        /// A blank or whitespace-only string returns without changing anything. A null string
        /// throws at Trim. Any parse failure is traced with the input text and rethrown.
        /// </summary>
        public void ReadMetaDataXML(string xmlDocString)
        {
            try
            {
                if (xmlDocString.Trim() == string.Empty)
                    return;

                XmlDocument xWpMetaDataDoc = new XmlDocument();
                xWpMetaDataDoc.LoadXml(xmlDocString);
                // ReferenceTag is stored trimmed and upper-cased, unlike the other attributes read
                // here.
                this.ReferenceTag = xWpMetaDataDoc.DocumentElement.GetAttribute("refTag").Trim().ToUpper();
                this.WorkPaperIndex = xWpMetaDataDoc.DocumentElement.GetAttribute("wpIndex");
                this.InternalWorkpaperName = xWpMetaDataDoc.DocumentElement.GetAttribute("wpName");
                // ReferenceName is first read raw and then rebuilt with the index as a prefix, so
                // WorkPaperIndex must already be set. Example: wpIndex A-1 with referencename Cash
                // gives "A-1 Cash", and an absent referencename leaves ReferenceName empty.
                ReferenceName = xWpMetaDataDoc.DocumentElement.GetAttribute("referencename");
                this.ReferenceName = !string.IsNullOrEmpty(ReferenceName) ? this.WorkPaperIndex + " " + ReferenceName : string.Empty;
                this.Description = xWpMetaDataDoc.DocumentElement.GetAttribute("wpDescription");
                this.ContentUpdateInfo = xWpMetaDataDoc.DocumentElement.GetAttribute("contentupdate");//<!-- content update info -->
                this.AnswerAffectInfo = xWpMetaDataDoc.DocumentElement.GetAttribute("answeraffect");//<!-- answer affect info -->

                // rfReplace is checked after rfInclude, so when both are flagged RFType ends as 1.
                // When neither is flagged, RFType keeps its previous value.
                this.RFType = (xWpMetaDataDoc.DocumentElement.GetAttribute("rfInclude").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("rfInclude").IsStringEqual("TRUE"))
                    ? 0 : this.RFType;
                this.RFType = (xWpMetaDataDoc.DocumentElement.GetAttribute("rfReplace").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("rfReplace").IsStringEqual("TRUE"))
                    ? 1 : this.RFType;
                // Boolean flags accept X or TRUE. Unlike RFType, any other value, including an
                // absent attribute, sets the flag to false rather than keeping its previous value.
                this.IsCoreWorkpaper = (xWpMetaDataDoc.DocumentElement.GetAttribute("foundation").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("foundation").IsStringEqual("TRUE"));
                this.ShowPSPane = (xWpMetaDataDoc.DocumentElement.GetAttribute("showpspane").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("showpspane").IsStringEqual("TRUE"));
                this.WorkpaperFamily = xWpMetaDataDoc.DocumentElement.GetAttribute("wpFamily").Trim();
                this.GroupID = xWpMetaDataDoc.DocumentElement.GetAttribute("workpaperCategory").Trim();
                this.OnGenerateDiagnosticsRule = xWpMetaDataDoc.DocumentElement.GetAttribute("wpdiagrule").Trim();
                this.IsInterdependentWorkpaper = (xWpMetaDataDoc.DocumentElement.GetAttribute("interdependent").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("interdependent").IsStringEqual("TRUE"));
                // A missing or non-numeric majorcontainerlist is read with 0 as the fallback,
                // which the check at the end of this method then treats as the primary list.
                this.MajorContainerListTypeID = (CommonFunctions.GetIntSafely(xWpMetaDataDoc.
                    DocumentElement.GetAttribute("majorcontainerlist").Trim(), 0));
                this.OnDeleteWorkpaper = xWpMetaDataDoc.DocumentElement.GetAttribute("ondeleteworkpaper");
                this.OnInsertWorkpaper = xWpMetaDataDoc.DocumentElement.GetAttribute("oninsertworkpaper");
                this.IsObsoleteInNewerVersion = (xWpMetaDataDoc.DocumentElement.GetAttribute("isobsolete").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("isobsolete").IsStringEqual("TRUE"));
                this.ObsoleteWorkpaperDiagnostics = xWpMetaDataDoc.DocumentElement.GetAttribute("isobsoletemessage");
                this.ExtendedTitleIDsForLicenseCheck = xWpMetaDataDoc.DocumentElement.GetAttribute("extendedtitleidsforlicensecheck");
                this.DoAskForLevel2Association = (xWpMetaDataDoc.DocumentElement.GetAttribute("doaskforlevel2associationkey").IsStringEqual("X")
                    || xWpMetaDataDoc.DocumentElement.GetAttribute("doaskforlevel2associationkey").IsStringEqual("TRUE"));
                this.AssociatedSingleInstanceBindingKey = xWpMetaDataDoc.DocumentElement.GetAttribute("associatedsingleinstancebindingkey");
                this.AssociatedSingleInstanceCollectionKey = xWpMetaDataDoc.DocumentElement.GetAttribute("associatedsingleinstancecollectionkey");

                // The fallback needs both attributes already read. Example: an empty
                // workpaperCategory with wpFamily Planning gives GroupID Planning.
                if (this.GroupID.Trim() == string.Empty)
                    this.GroupID = this.WorkpaperFamily;

                // Unlike Deserialize, rfretaindata is optional here, and an absent attribute keeps
                // the previous RFRetainData.
                if (!string.IsNullOrEmpty(xWpMetaDataDoc.DocumentElement.GetAttribute("rfretaindata")))
                {
                    this.RFRetainData = (RFRetainData)Enum.Parse(typeof(RFRetainData), xWpMetaDataDoc.DocumentElement.GetAttribute("rfretaindata"), true);
                }

                // Type ID 0 binds the definition to the primary major container list name. For any
                // other ID, DataBindingInfo.MajorContainerList is left as it was.
                if (this.MajorContainerListTypeID == 0)
                    this.DataBindingInfo.MajorContainerList = "PRIMARYMAJORCONTAINERLIST";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xmlDocString);
                throw;
            }
        }

        #endregion Public Methods

        #region IDisposable Member

        /// <summary>
        /// Releases references, after which Serialize returns null and Clone throws.
        /// WorkpaperReferenceDetails is disposed only when this instance is not a clone; otherwise
        /// the list belongs to the source. A second call fails at SelectedDataBindings.Clear
        /// because the list is already null; that exception is caught and traced.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                DataBindingInfo = null;

                RFSettings = null;
                CopyPasteSettings = null;
                UpdateWorkpaperSettings = null;

                if (WorkpaperReferenceDetails != null && !referenceDetailsShared)
                {
                    WorkpaperReferenceDetails.Dispose();
                }
                WorkpaperReferenceDetails = null;
                SelectedDataBindings.Clear();
                SelectedDataBindings = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
