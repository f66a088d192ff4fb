/*
 * Creates workpapers in a binder through the host application interface, finds existing workpaper
 * instances, and reports binder title information. Lookups pair the short workpaper definition
 * from the content library with the binder's stored workpaper list, matching on title, reference
 * tag, major container list and data binding key. Extra context for creation goes to the host
 * through ClientServices.SetInfo keys, which are set just before CreateWorkpaper and reset to
 * empty afterwards; InsertMajorProgramWorkpaper uses this to hand its major container key on to
 * InsertWorkpaper. Every method except ApplyTemplateChanges traces and swallows exceptions,
 * returning an empty string, false, a default key or nothing. Several methods show modal message
 * boxes or dialogs and block until the user answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Interop = Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonControls.Controls;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonControls;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services.UI;
using Galdalin.KnowledgeCoach.WorkpaperManager;

namespace Galdalin.KnowledgeCoach.Services
{
    public partial class BinderServices : IKCService
    {
         /// <summary>
         /// Returns the host's workpaper information string for the binder, or an empty string if
         /// no host interface is available or any step throws. A binderID that is not a valid Guid
         /// makes the Guid constructor throw, so that also ends in an empty string.
         /// </summary>
         public string GetAllWorkpaperInfoInBinder(string binderID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    IBinderFunctionsForKC oInterop = Interop.Factory.GetHostAppIntefaceObject();
                    if (oInterop != null)
                    {
                        // Binder information is queried with "binderpath" just before the host
                        // call, the same order GetWorkpaperInstanceID uses for data binding type
                        // 4.
                        ClientServices.GetBinderInformation(binderID, "binderpath");
                        return oInterop.GetAllWorkpaperInfoWithNoAutoApp(Interop.CommonFunctions.GetLocalDBServerPath(), new Guid(binderID)); 
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Tells whether a workpaper definition needs the association path rather than plain
        /// creation. It uses the same test InsertMissingWorkpaper uses to choose between
        /// CreateWorkpaperForAssociation and CreateWorkpaper. It returns false if there is no host
        /// interface, even when the definition alone would qualify.
        /// </summary>
        public bool IsWorkpaperAssociated(string workPaperDefinitionID, string titleID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    IBinderFunctionsForKC oInterop = Interop.Factory.GetHostAppIntefaceObject();
                    string problem = string.Empty;
                    Interop.BaseWorkpaperDefinition oWpDef = null;
                    if (oInterop != null)
                    {
                        oWpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(workPaperDefinitionID, titleID);
                        if (oWpDef != null)
                        {
                            // True when the definition has any nonzero major container list type,
                            // or when its binding type is neither 0 nor 4 and its binding key is
                            // blank after trimming. Example: container type 0, binding type 2, key
                            // "  " gives true; container type 0, binding type 4, empty key gives
                            // false. The key is read only when container type is 0 and the binding
                            // type passes, so other definitions never touch it.
                            if ((oWpDef.MajorContainerListTypeID != 0) ||
                               ((oWpDef.DataBindingInfo.DataBindingTypeID != 0 && oWpDef.DataBindingInfo.DataBindingTypeID != 4) &&
                                oWpDef.DataBindingInfo.DataBindingKey.Trim() == string.Empty))
                            {
                                return true; 
                            }
                        }
                    }
                    return false;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    // Any failure, including a missing DataBindingInfo or key, is reported as "not
                    // associated".
                    return false;
                }
            }

        }
        /// <summary>
        /// Inserts a workpaper based on an existing instance. The instance's title is mapped to the
        /// primary title of its title family, and the reference tag and that title go to
        /// InsertMissingWorkpaper. Nothing happens if the instance is not found in storage.
        /// selectedWorkPaperInstanceID must parse as a Guid, or the exception is only traced.
        /// </summary>
        public void InsertMissingWorkpaper1(string binderID, string wpRefTag, string selectedWorkPaperInstanceID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    Interop.BaseWorkpaperDefinition oWpInfo = DataStorage.GetWorkpaperInfo(new BinderInfo(binderID, string.Empty, string.Empty, string.Empty),
                        new Guid(selectedWorkPaperInstanceID));
                    if (oWpInfo != null)
                    {
                        // The primary title of the family is used instead of the instance's own
                        // title, so the new workpaper is created under the family's primary title.
                        string titleID = GetPrimaryTitleAmongTitleFamily(binderID, oWpInfo.TitleID);
                        this.InsertMissingWorkpaper(binderID, wpRefTag, titleID);
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
        /// <summary>
        /// Interactive insert of one workpaper by reference tag and title. Definitions that pass
        /// the association test are created through CreateWorkpaperForAssociation after an
        /// OK/Cancel confirmation. All others are refused in a shared file room, or else created
        /// with CreateWorkpaper, followed by an offer to open the new instance. Failures from the
        /// host are only traced, and nothing happens when no host interface or no definition is
        /// found.
        /// </summary>
        public void InsertMissingWorkpaper(string binderID, string wpRefTag, string titleID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    IBinderFunctionsForKC oInterop = Interop.Factory.GetHostAppIntefaceObject();


                    string returnedID = string.Empty;
                    Interop.BaseWorkpaperDefinition oWpDef = null;
                   string problem = string.Empty;

                    if (oInterop != null)
                    {
                        oWpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);
                        if (oWpDef != null)
                        {
                            // Same condition as IsWorkpaperAssociated; keep the two in step when
                            // the rules change.
                            if ((oWpDef.MajorContainerListTypeID != 0) ||
                               ((oWpDef.DataBindingInfo.DataBindingTypeID != 0 && oWpDef.DataBindingInfo.DataBindingTypeID != 4) && 
                                oWpDef.DataBindingInfo.DataBindingKey.Trim() == string.Empty))
                            {
                                if (System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_AssociatedWP"),
                                    ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                                {
                                    // Only success is announced to the user; a false result leaves
                                    // just a trace warning with no message on screen.
                                    if (oInterop.CreateWorkpaperForAssociation(binderID, titleID))
                                    {
                                        System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_SuccessfullyInserted_JustOK"), 
                                            ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK);
                                    }
                                    else
                                    {
                                        GaldalinTrace.WriteLine("**** Warning : Failed calling Auto App: CreateWorkpaperForAssociation.");
                                    }

                                }
                                else { return; }
                            }
                            else
                            {
                                // The shared file room check applies only to this branch, so the
                                // association branch above still runs in a shared file room.
                                if (Interop.CommonFunctions.IsSharedFileRoom)
                                {
                                    System.Windows.Forms.MessageBox.Show("Knowledge Coach workpapers cannot be inserted in a shared file room",
                                        ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK);
                                    return;
                                }
                                returnedID = oInterop.CreateWorkpaper(binderID, wpRefTag, titleID);
                                // An empty or whitespace ID from the host counts as failure, and
                                // the else branch traces a warning.
                                if (returnedID.Trim() != string.Empty)
                                {
                                    GaldalinTrace.WriteLine("Workpaper Instance ID returned from Auto App : " + returnedID);
                                    
                                    // The new instance is looked up again to get its display name
                                    // for the prompt; if that lookup gives null, the user sees no
                                    // message and cannot open the workpaper from here.
                                    Interop.WorkpaperInformation oWpInfo = this.GetBinderWorkPaperInfo(returnedID, binderID);
                                    if (oWpInfo != null)
                                    {
                                        DialogResult rslt = System.Windows.Forms.MessageBox.Show(
                                            string.Format(ResourceHelper.GetString("Msg_WpRef_RefSuccessfullyInserted"), oWpInfo.WorkpaperName),
                                            ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                                        if (rslt == DialogResult.Yes)
                                        {
                                            // Opening happens only on Yes, and the same host
                                            // interface object is reused.
                                            this.OpenWorkPaperInstance(binderID, returnedID, oInterop);
                                        }
                                    }
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("**** Warning : Workpaper Instance ID is empty from Auto App.");
                                }
                            }
                        }
                        
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Starts a template update for the binder. The duplicate check runs first and can stop the
        /// process before the user is asked to close workpapers. Cancel at the close-all prompt
        /// stops the process too. The TemplateUpdate dialog gets the licence XML and this service
        /// instance. There is no exception handling here, so failures reach the caller.
        /// </summary>
        public void ApplyTemplateChanges(string binderID, string licenceXML)
        {
            if (!this.CheckAndResolveDuplicateWorkpapers(binderID))
            {
                return;
            }

            if (MessageBox.Show(ResourceHelper.GetString("Msg_UpdateWp_CloseAll"), ResourceHelper.GetMessageCaption(),
                MessageBoxButtons.OKCancel,MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            { return; }

            TemplateUpdate tu = new TemplateUpdate(binderID,licenceXML, this);
            tu.ShowDialog();
        }
        /// <summary>
        /// Returns the instance ID of a matching workpaper, creating one through the host when none
        /// exists; returns an empty string if anything throws. The branch depends on the
        /// definition's data binding type. Type 0 reuses or creates, type 4 always creates, and
        /// every other type matches on major container key and data binding key before creating. A
        /// null definition throws when its binding type is read and ends in an empty string.
        /// </summary>
        public static string InsertWorkpaper(string binderID, string wpRefTag, string titleID, string bindingNameOrWorkpaperRefName,
           string bindingKeyForProgramStepIfAny)
        {
            string wpInstanceID = string.Empty;
            try
            {
                IBinderFunctionsForKC oInterop = Factory.GetHostAppIntefaceObject();
                BaseWorkpaperDefinition wpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);
                BaseWorkpaperDefinition wpInstance = null;

                BaseWorkpaperDefinitionList wpInstanceList = DataStorage.GetWorkpapersForBinder(new BinderInfo(binderID));

                string majorProgramKey, dataBindingKey;

                switch (wpDef.DataBindingInfo.DataBindingTypeID)
                {
                    case 0://no binding
                        // The first instance with the same title and reference tag is reused, so a
                        // second copy is never created for this type.
                        wpInstance = wpInstanceList.FirstOrDefault(pred => pred.TitleID.IsStringEqual(titleID) && pred.ReferenceTag.IsStringEqual(wpRefTag));
                        if (wpInstance == null)
                        {
                            wpInstanceID = oInterop.CreateWorkpaper(binderID, wpRefTag, titleID);
                        }
                        else
                        {
                            wpInstanceID = wpInstance.InstanceID.ToString();
                        }
                        break;
                    // No search for an existing instance here; each call creates a new workpaper,
                    // with the binding name handed to the host only for the duration of the call.
                    case 4:
                        ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", bindingNameOrWorkpaperRefName);
                        wpInstanceID = oInterop.CreateWorkpaper(binderID, wpRefTag, titleID);
                        ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", string.Empty);
                        break;
                    default:
                        // Bindings always come from the "PRIMARYMAJORCONTAINERLIST" list for the
                        // definition's own reference tag, whatever major program the caller chose.
                        WorkpaperDataBindingInfoList dataBindings = ClientServices.GetDataBindings(titleID, binderID, "PRIMARYMAJORCONTAINERLIST", wpDef.ReferenceTag);
                        dataBindingKey = string.Empty;
                        foreach (var dataBind in dataBindings)
                        {
                            // The first binding whose name matches supplies the key; with no match
                            // the key stays empty.
                            if (dataBind.DataBindingName.IsStringEqual(bindingNameOrWorkpaperRefName))
                            {
                                dataBindingKey = dataBind.DataBindingKey;
                                break;
                            }
                        }
                        // Reads the container key that InsertMajorProgramWorkpaper stores before
                        // calling in here; for a direct call it is whatever that setting holds at
                        // the time.
                        majorProgramKey = ClientServices.GetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER");
                        // With no binding key, the search ignores keys: any instance under the
                        // same container with the same title and tag is reused. Example: binding
                        // "Cash" matched with key K1 reuses only an instance carrying K1, while an
                        // unmatched name reuses the first instance under the container.
                        if (string.IsNullOrEmpty(dataBindingKey))
                        {
                            wpInstance = wpInstanceList.FirstOrDefault(pred => pred.DataBindingInfo.MajorContainerList.IsStringEqual(majorProgramKey)
                           && pred.TitleID.IsStringEqual(titleID) && pred.ReferenceTag.IsStringEqual(wpRefTag));
                        }
                        else
                        {
                            wpInstance = wpInstanceList.FirstOrDefault(pred => pred.DataBindingInfo.MajorContainerList.IsStringEqual(majorProgramKey)
                            && pred.TitleID.IsStringEqual(titleID) && pred.ReferenceTag.IsStringEqual(wpRefTag) && pred.DataBindingInfo.DataBindingKey.IsStringEqual(dataBindingKey));
                        }
                       
                        if (wpInstance == null)
                        {
                            // These three settings are read by the host during CreateWorkpaper, so
                            // they must be set before the call and reset to empty right after it
                            // so later creations do not inherit them.
                            ClientServices.SetInfo("BINDINGKEYFORCREATEWORKPAPER", dataBindingKey);
                            ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", bindingNameOrWorkpaperRefName);
                            ClientServices.SetInfo("BINDINGKEYFORPROGRAMSTEPS", bindingKeyForProgramStepIfAny);
                            
                            wpInstanceID = oInterop.CreateWorkpaper(binderID, wpRefTag, titleID);

                            ClientServices.SetInfo("BINDINGKEYFORCREATEWORKPAPER", string.Empty);
                            ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", string.Empty);
                            ClientServices.SetInfo("BINDINGKEYFORPROGRAMSTEPS", string.Empty);
                        }
                        else
                        {
                            wpInstanceID = wpInstance.InstanceID.ToString();
                        }
                        break;
                }
            }
            catch (Exception exp)
            {
                 GaldalinTrace.WriteException(exp);
            }
            return wpInstanceID;
        }

        /// <summary>
        /// Turns a major program name into its major container list key by matching binding names
        /// from the primary major container list. It falls back to "PRIMARYMAJORCONTAINERLIST" when
        /// the definition is missing, its container type is -1, the name is empty, no binding
        /// matches, or an exception is thrown. The first binding whose name matches wins.
        /// </summary>
        public static string GetMajorProgramKey(string binderID, string titleID, string wpRefTag, string majorProgramName)
        {
            try
            {
                BaseWorkpaperDefinition wpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);
                if (wpDef != null)
                {
                    if (wpDef.MajorContainerListTypeID != -1 && !string.IsNullOrEmpty(majorProgramName))
                    {
                        WorkpaperDataBindingInfoList dataBindings = ClientServices.GetMajorContainerListDataBindings(titleID, binderID, "PRIMARYMAJORCONTAINERLIST", wpRefTag);
                        foreach (var dataBind in dataBindings)
                        {
                            if (dataBind.DataBindingName.IsStringEqual(majorProgramName))
                            {
                                return dataBind.MajorContainerList;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return "PRIMARYMAJORCONTAINERLIST";
        }
        /// <summary>
        /// Creates a workpaper under a named major program and returns its instance ID, or an empty
        /// string. Nothing is created when the definition's container type is -1. The major
        /// container key is passed on through MAJORCONTAINERKEYFORCREATEWORKPAPER and reset
        /// afterwards. A null definition throws on the first property read and yields an empty
        /// string.
        /// </summary>
        public static string InsertMajorProgramWorkpaper(string binderId, string wpRefTag, string titleID, string majorProgramName,
            string bindingNameOrWorkpaperRefName)
        {
            string retID = string.Empty;
            try
            {
                IBinderFunctionsForKC oInterop = Factory.GetHostAppIntefaceObject();
                if (ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID).MajorContainerListTypeID != -1)
                {
                    WorkpaperDataBindingInfoList dataBindings =
                        ClientServices.GetMajorContainerListDataBindings(titleID, binderId, "PRIMARYMAJORCONTAINERLIST", wpRefTag);
                    string majorProgramKey = string.Empty;
                    // With no matching binding name the key stays empty, and that empty key is
                    // still passed on.
                    foreach (var dataBind in dataBindings)
                    {
                        if (dataBind.DataBindingName.IsStringEqual(majorProgramName))
                        {
                            majorProgramKey = dataBind.MajorContainerList;
                            break;
                        }
                    }

                    // Without a binding name the host is called directly, so no search for an
                    // existing instance takes place. With a name, InsertWorkpaper reads the key at
                    // its major container lookup and may reuse an existing instance.
                    if (string.IsNullOrEmpty(bindingNameOrWorkpaperRefName))
                    {
                        ClientServices.SetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER", majorProgramKey);
                        retID = oInterop.CreateWorkpaper(binderId, wpRefTag, titleID);
                        ClientServices.SetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER", string.Empty);
                    }
                    else
                    {
                        ClientServices.SetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER", majorProgramKey);
                        retID = InsertWorkpaper(binderId, wpRefTag, titleID, bindingNameOrWorkpaperRefName, string.Empty);
                        ClientServices.SetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER", string.Empty);
                    }
                }
                
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return retID;
        }
        /// <summary>
        /// Lookup-only counterpart of InsertWorkpaper: returns an existing instance ID, or an empty
        /// string, and never creates anything. It returns early when the definition is missing or
        /// the binder has no stored workpapers.
        /// </summary>
        public static string GetWorkpaperInstanceID(string binderId, string wpRefTag, string titleID, string majorProgramName,string bindingNameOrWorkpaperRefName)
        {
            try
            {
                BaseWorkpaperDefinition wpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);
                if (wpDef == null)
                {
                    return string.Empty;
                }
                
                BaseWorkpaperDefinitionList wpInstanceList = DataStorage.GetWorkpapersForBinder(new BinderInfo(binderId));
                if ((wpInstanceList == null) || (wpInstanceList.Count == 0))
                {
                    return string.Empty;
                }
                BaseWorkpaperDefinition wpInstance;

                switch (wpDef.DataBindingInfo.DataBindingTypeID)
                {
                    case 0://no binding
                        wpInstance = wpInstanceList.FirstOrDefault(pred => pred.TitleID.IsStringEqual(titleID) &&
                                                    pred.ReferenceTag.IsStringEqual(wpRefTag));
                        if (wpInstance != null)
                        {
                            return wpInstance.InstanceID.ToString();
                        }
                        break;
                    // The filtered instances in binderWorkpaperMI are not used for the result. The
                    // ID comes from the host's workpaper information for the whole binder, matched
                    // on reference tag alone, so a same-tag workpaper under another title also
                    // matches.
                    case 4:
                        var binderWorkpaperMI = wpInstanceList.Where(pred => pred.TitleID.IsStringEqual(titleID) &&
                                                    pred.ReferenceTag.IsStringEqual(wpRefTag));

                        WorkpaperInformationList binderWPI = new WorkpaperInformationList();
                        ClientServices.GetBinderInformation(binderId, "binderpath");
                        binderWPI.DeSerialize(Factory.GetHostAppIntefaceObject().GetAllWorkpaperInfoWithNoAutoApp(
                            Interop.CommonFunctions.GetLocalDBServerPath(), new Guid(binderId)));

                        WorkpaperInformation wpInfo = binderWPI.FirstOrDefault(pred => pred.ReferenceTag.IsStringEqual(wpRefTag));
                        if (wpInfo != null)
                        {
                            return wpInfo.WorkpaperInstanceID;
                        }
                        break;
                    default:

                        // majorProgramName is used both as the binding list to read and as the
                        // value compared with each instance's MajorContainerList. InsertWorkpaper
                        // instead compares against the key stored in
                        // MAJORCONTAINERKEYFORCREATEWORKPAPER.
                        WorkpaperDataBindingInfoList dataBindings = ClientServices.GetDataBindings(titleID, binderId, majorProgramName, wpDef.ReferenceTag);
                        string dataBindingKey = string.Empty;
                        foreach (var dataBind in dataBindings)
                        {
                            if (dataBind.DataBindingName.IsStringEqual(bindingNameOrWorkpaperRefName))
                            {
                                dataBindingKey = dataBind.DataBindingKey;
                                break;
                            }
                        }
                        wpInstance = null;
                        // Without a binding key, only titles on the old data reference model get a
                        // key-free search. For titles on the new model nothing is searched and an
                        // empty string results.
                        if (string.IsNullOrEmpty(dataBindingKey))
                        {
                            if (!ContentLibrary.ContentLibrary.GetTitleVersion(titleID).DoesTitleUseNewDataReferenceModel)
                            {
                                wpInstance = wpInstanceList.FirstOrDefault(pred => pred.DataBindingInfo.MajorContainerList.IsStringEqual(majorProgramName)
                                                   && pred.TitleID.IsStringEqual(titleID) && pred.ReferenceTag.IsStringEqual(wpRefTag));
                            }
                        }
                        else
                        {
                            wpInstance = wpInstanceList.FirstOrDefault(pred => pred.DataBindingInfo.MajorContainerList.IsStringEqual(majorProgramName)
                                                    && pred.TitleID.IsStringEqual(titleID) && pred.ReferenceTag.IsStringEqual(wpRefTag)
                                                    && pred.DataBindingInfo.DataBindingKey.IsStringEqual(dataBindingKey));
                        }
                        
                        if (wpInstance != null)
                        {
                            return wpInstance.InstanceID.ToString();
                        }
                        
                        break;
                }
                
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return string.Empty;
        }
        /// <summary>
        /// The first entry of the binder's title list is treated as the primary title. Its version
        /// data is returned serialized, or an empty string when the binder has no titles, the
        /// version is unknown, or an exception occurs.
        /// </summary>
        public string GetBinderPrimaryTitleInfo(string binderID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    List<string> titles = DataStorage.GetBinderTitles(new BinderInfo(binderID, string.Empty, string.Empty, string.Empty));
                    if (titles.Count > 0)
                    {
                        BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetTitleVersion(titles[0]);
                        if (version != null)
                        {
                            return version.Serialize();
                        }
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Builds an XML summary of the titles used by the binder's workpapers and shows it in a
        /// BinderTitleInfo dialog. The XML is returned after the dialog closes, or an empty string
        /// on failure. The layout is a "titles" root with "corewptitles" and "noncorewptitles"
        /// children. Titles that are not installed are always listed as non-core, with " * not
        /// installed" added to the name.
        /// </summary>
        public string GetBinderTitleInfo(string binderID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    BaseWorkpaperDefinitionList wpList = DataStorage.GetWorkpapersForBinder(new BinderInfo(binderID, string.Empty, string.Empty, string.Empty));

                    List<BaseTitleVersionData> coreWPTitles = new List<BaseTitleVersionData>();
                    List<BaseTitleVersionData> noncoreWPTitles = new List<BaseTitleVersionData>();

                    XmlDocument doc = new XmlDocument();
                    XmlElement elemTitles = null;
                    XmlElement elemCoreWPTitles = null;
                    XmlElement elemNonCoreWPTitles = null;
                    BaseTitleVersionData version = null;
                    // Holds trimmed, upper-cased title IDs already written. Current and old titles
                    // share this list, so an ID appears once even if it shows up as both. Example:
                    // "abc" and "ABC " count as the same title.
                    List<string> duplicatedTitles = new List<string>();
                    
                    elemTitles = doc.CreateElement("titles");
                    elemCoreWPTitles = doc.CreateElement("corewptitles");
                    elemNonCoreWPTitles = doc.CreateElement("noncorewptitles");
                    
                    doc.AppendChild(elemTitles);
                    elemTitles.AppendChild(elemCoreWPTitles);
                    elemTitles.AppendChild(elemNonCoreWPTitles);
                    // With no workpapers the document still has both empty sections, so the dialog
                    // and the return value keep the same shape.
                    if (wpList.Count > 0)
                    {
                        foreach (BaseWorkpaperDefinition wpDef in wpList)
                        {
                            if (!duplicatedTitles.Contains(wpDef.TitleID.Trim().ToUpper()))
                            {

                                version = ContentLibrary.ContentLibrary.GetTitleVersionFromDBDirectly(wpDef.TitleID);
                                // Whether the title counts as core is decided per title from the
                                // whole workpaper list; the result is used only when the title's
                                // version is found.
                                bool bIsCoreWpExists = IsCoreWorkpaperExistsInBinderForThisTitleOnly(binderID, wpDef.TitleID, wpList);

                                if (version != null)
                                {
                                    if (bIsCoreWpExists)
                                    {
                                        elemCoreWPTitles.AppendChild((version.Serialize(doc)));
                                    }
                                    else
                                    {
                                        elemNonCoreWPTitles.AppendChild((version.Serialize(doc)));
                                    }
                                }
                                else
                                {
                                    version = ContentLibrary.ContentLibrary.GetUnknownTitleVersion(wpDef.TitleID);
                                    version.Name = version.Name + " * not installed";
                                    elemNonCoreWPTitles.AppendChild((version.Serialize(doc)));
                                }
                                duplicatedTitles.Add(wpDef.TitleID.Trim().ToUpper());
                            }
                            // A workpaper's previous title is always listed under non-core, never
                            // core, whether it is installed or not.
                            if (!string.IsNullOrEmpty(wpDef.OldTitleID) && !duplicatedTitles.Contains(wpDef.OldTitleID.Trim().ToUpper()))
                            {
                                version = ContentLibrary.ContentLibrary.GetTitleVersionFromDBDirectly(wpDef.OldTitleID);
                                if (version != null)
                                {
                                    elemNonCoreWPTitles.AppendChild((version.Serialize(doc)));
                                }
                                else
                                {
                                    version = ContentLibrary.ContentLibrary.GetUnknownTitleVersion(wpDef.OldTitleID);
                                    version.Name = version.Name + " * not installed";
                                    elemNonCoreWPTitles.AppendChild((version.Serialize(doc)));
                                }
                                duplicatedTitles.Add(wpDef.OldTitleID.Trim().ToUpper());
                            }
                        }
                    }

                    BinderTitleInfo ulv = new BinderTitleInfo(doc.OuterXml);
                    ulv.ShowDialog();
               
                    return doc.OuterXml;

                }
                catch (Exception exp)
                {
                     GaldalinTrace.WriteException(exp);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows one message listing the year and name of each title that is not available, using
        /// the unknown-title lookup. Nothing is shown for an empty list. Any exception while
        /// building the text is traced and no message appears.
        /// </summary>
        public void DisplayUnavailableTitle(List<string> unknownTitleList)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (unknownTitleList.Count() > 0)
                    {
                        StringBuilder titleSB = new StringBuilder(ResourceHelper.GetString("Msg_NoKCTitle") + Environment.NewLine + Environment.NewLine + "Missing titles:" + Environment.NewLine);
                        foreach (string unknownTitleID in unknownTitleList)
                        {
                            BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetUnknownTitleVersion(unknownTitleID);
                            titleSB.Append(version.Year + " " + version.Name + Environment.NewLine);
                        }
                        System.Windows.Forms.MessageBox.Show(titleSB.ToString(), ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Hand);
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
        /// <summary>
        /// Shows one message listing the year and name of each incompatible title. Unlike
        /// DisplayUnavailableTitle, names come from GetTitleVersion. An empty list shows nothing,
        /// and an exception while building the text is traced with no message shown.
        /// </summary>
        public void DisplayInCompatibleTitle(List<string> incomptabileTitleList)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (incomptabileTitleList.Count() > 0)
                    {
                        StringBuilder titleSB = new StringBuilder("You cannot perform any Knowledge Coach operations in this binder because the following title(s) are not supported by your application version.." + Environment.NewLine + Environment.NewLine + "Incompatible titles:" + Environment.NewLine);
                        foreach (string incTitleID in incomptabileTitleList)
                        {
                            BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetTitleVersion(incTitleID);
                            titleSB.Append(version.Year + " " + version.Name + Environment.NewLine);
                        }
                        System.Windows.Forms.MessageBox.Show(titleSB.ToString(), ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
    }
}
