/*
 * Turns a binder's workpapers into document templates on a background thread. Each included Word
 * .doc or Excel .xls workpaper is written as a .dot or .xlt file into two parallel output trees,
 * Eng and SA, that mirror the binder's tab hierarchy. Start connects a BackgroundWorker to the
 * form's progress and completion handlers. DoWork creates the output folders and calls
 * CreateTemplates, which loads the title XML, builds an in-memory tab/workpaper tree from the
 * local database, copies the CHM help file, prepares the two signature documents, walks the tree
 * recursively and finally saves the signature and title XML. Each workpaper's template GUIDs are
 * recorded in the title XML and read back on later runs, so regenerated templates keep them, while
 * Office work and per-workpaper results are marshalled to the form's thread through delegates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Galdalin.TorreZa.Common;
using Microsoft.Office.Interop.Excel; //Add the Microsoft Excel Object Library reference
using Word=Microsoft.Office.Interop.Word; //Add the Microsoft Word Object Library reference

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Web;
using Galdalin.CommonLibrary.Database;
using Galdalin.TorreZa.DataAccess;
using Galdalin.Engagement.DataAccess;
using Galdalin.Engagement.Ex.Helper.Resources;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TorreZa.GenerateTemplates
{
    [ComVisible(false)]
    internal class GenerateTemplatesWorker
    {

        /// <summary>
        /// Subfolder names appended to the chosen output directory: engagement templates go under
        /// one, standalone templates under the other, and both trees get the same tab subfolders.
        /// </summary>
        private const string strEngagementTmplPath = "Eng";
        private const string strStandAloneTmplPath = "SA";
        /// <summary>
        /// A workpaper becomes a template only if its docType column equals this value and its
        /// extension is DOC or XLS; AnalyzeBinderStructure skips every other row.
        /// </summary>
        private enum EngagementDocType : int
        {
            TorreZaWP = 1000,
        }

        /// <summary>
        /// Error text the form can show once the worker completes. It stays empty on success and is
        /// set by DoWork, CreatePrimaryOutputDirectories and CopyCHMFilesToFolder, where a later
        /// failure overwrites an earlier message.
        /// </summary>
        public string m_strDisplayErrorOnThreadComplete = String.Empty;
        private string m_strDirectoryFromForm = String.Empty;
        /// <summary>
        /// Set whenever the title XML changes in memory (new WPTemplates element, replaced CHM
        /// GUIDs, repaired or added KTWorkpaper entries); SaveTitleXMLToFile writes the file back
        /// only when this is true.
        /// </summary>
        private bool m_NeedSaveTitleXML;
        /// <summary>
        /// Title XML from LoadTitleXML. Its WPTemplates element holds the two CHM GUIDs and one
        /// KTWorkpaper child per workpaper with the engagement/standalone template GUID pair, which
        /// is how GUIDs are reused on the next run.
        /// </summary>
        private XmlDocument m_xmlDocTitleXML = null;
        /// <summary>
        /// Signature documents built by CreateSignatureXML, given one KTWorkpaper entry per
        /// generated template, and saved as KTType.sig; each stays null in repair-only mode or when
        /// that output is switched off in the registry.
        /// </summary>
        private XmlDocument m_xmlDocEngagementSignature = null;
        private XmlDocument m_xmlDocStandaloneSignature = null;
        /// <summary>
        /// Root KTTitle elements of the two signature documents; GenerateTemplatesFromWorkpaper
        /// touches a signature only when both the document and its root are set.
        /// </summary>
        private XmlElement m_xmlEngRootElement = null;
        private XmlElement m_xmlSARootElement = null;
        /// <summary>
        /// Delegates bound to the form's own methods so they can be run on the form's thread
        /// through Control.Invoke from the worker thread.
        /// </summary>
        private GenerateTemplatesForm.DelegateTemplateResults m_DelegateTemplateResults;
        private GenerateTemplatesForm.DelegateGenerateUsingMSOffice m_DelegateGenerateUsingMSOffice;
        private GenerateTemplatesForm m_form;
        private BackgroundWorker m_bgw = null;
        /// <summary>
        /// GUIDs naming the copied CHM files ("{GUID}.chm") and written as CHM_Guid into the
        /// signatures. AnalyzeBinderStructure replaces each with the GUID already stored in the
        /// title XML unless new GUIDs were requested or the stored value is empty or unreadable.
        /// </summary>
        private Guid m_guidNewEngageCHM = Guid.NewGuid();
        private Guid m_guidNewStandaloneCHM = Guid.NewGuid();
        /// <summary>
        /// Root of the tree built by AnalyzeBinderStructure: a synthetic tab named "Root" with an
        /// empty ID whose children are the top-level tabs and root-level workpapers.
        /// </summary>
        private TabWorkpaperInfo m_TabWorkpaperInfoObject = null;
        /// <summary>
        /// Map from workpaper GUID to template GUID, one per output, filled for every workpaper row
        /// and handed to each job configuration.
        /// </summary>
        private Dictionary<Guid, Guid> m_TemplateGuidDictionaryEngagement = null;
        private Dictionary<Guid, Guid> m_TemplateGuidDictionaryStandalone = null;
        /// <summary>
        /// Progress counters. The total counts only workpapers actually attached to the tree; done
        /// grows once per workpaper visited, read-only ones included; the read-only counter records
        /// the ones skipped.
        /// </summary>
        private int m_nKTWorkpapersTotal = 0;
        private int m_nKTWorkpapersDone = 0;
        private int m_nKTWorkpapersReadOnly = 0;

		/// <summary>
		/// Stores the form and output directory and binds the two form delegates; nothing runs
		/// until Start is called.
		/// </summary>
		[SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public GenerateTemplatesWorker(GenerateTemplatesForm form, string strDirectoryFromForm)
        {
            m_form = form;
            m_strDirectoryFromForm = strDirectoryFromForm;

            m_DelegateTemplateResults = new GenerateTemplatesForm.DelegateTemplateResults(form.OnTemplateResults);
            m_DelegateGenerateUsingMSOffice = new GenerateTemplatesForm.DelegateGenerateUsingMSOffice(form.GenerateUsingMSOffice);
        }
        /// <summary>
        /// Handlers are attached and WorkerReportsProgress is set before the first ReportProgress
        /// call, because BackgroundWorker throws InvalidOperationException when progress is
        /// reported without that flag. The initial 0 resets the form's progress before DoWork
        /// starts.
        /// </summary>
        public void Start()
        {
            m_bgw = new BackgroundWorker();
            m_bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_form.OnThreadComplete);
            m_bgw.ProgressChanged += new ProgressChangedEventHandler(m_form.OnProgressChanged);
            m_bgw.DoWork += new DoWorkEventHandler(DoWork);
            m_bgw.WorkerReportsProgress = true;
            m_bgw.WorkerSupportsCancellation = true;


            m_bgw.ReportProgress(0);
            m_bgw.RunWorkerAsync(this);
        }

        /// <summary>
        /// Only requests cancellation. The running work notices it at the CancellationPending
        /// checks in GenerateFoldersAndFiles, so the workpaper currently being processed still
        /// finishes first.
        /// </summary>
        public void Cancel()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if ((m_bgw != null) && m_bgw.IsBusy)
                    {
                        m_bgw.CancelAsync();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread. Failures reach the form only through
        /// m_strDisplayErrorOnThreadComplete, which the directory and CHM steps set before
        /// returning.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
            using (new FunctionTimer())
            {
                string strEngageDir;
                string strStandAloneDir;

                // Repair-only mode writes nothing to the output tree, so neither the folders nor
                // the remembered registry path are touched.
                if (m_form.RepairWorkpapersOnly == false)
                {
                    //Create GALDALINIntTemplate output dir
                    strEngageDir = StringUtils.AddTrailingBackslash(m_strDirectoryFromForm) + strEngagementTmplPath;
                    strStandAloneDir = StringUtils.AddTrailingBackslash(m_strDirectoryFromForm) + strStandAloneTmplPath;

                    // On failure the message is already set by CreatePrimaryOutputDirectories, so
                    // DoWork just ends and the completion handler runs.
                    if (false == CreatePrimaryOutputDirectories(strEngageDir, strStandAloneDir))
                        return;

                    // The chosen directory is remembered for the current user only after the Eng
                    // and SA folders exist.
                    KtRegistryCurrentUser.GenerateTemplatesPath = m_strDirectoryFromForm;
                }

                try
                {
                    CreateTemplates();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    m_strDisplayErrorOnThreadComplete = ex.Message;
                    return;
                }

            }
        }
		/// <summary>
		/// Creates the chosen root, then its Eng and SA subfolders. A failure at the root does not
		/// stop the second attempt, since Directory.CreateDirectory also builds missing parents.
		/// The result is false if either try block failed, and the last exception's message is kept
		/// for the form.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool CreatePrimaryOutputDirectories(string strEngageDir, string strStandAloneDir)
        {
            using (new FunctionTimer())
            {
                bool retBool = true;  //true if succeed, or false if failed.
                if (!Directory.Exists(m_strDirectoryFromForm))
                {
                    try
                    {
                        Directory.CreateDirectory(m_strDirectoryFromForm);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        m_strDisplayErrorOnThreadComplete = ex.Message;
                        retBool = false;
                    }
                }

                try
                {
                    //Create Primary template directory
                    if (!Directory.Exists(strEngageDir))
                    {
                        Directory.CreateDirectory(strEngageDir);
                    }

                    //Create Primary standalone directory
                    if (!Directory.Exists(strStandAloneDir))
                    {
                        Directory.CreateDirectory(strStandAloneDir);
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    m_strDisplayErrorOnThreadComplete = ex.Message;
                    retBool = false;
                }

                return retBool;

            }


        }
		/// <summary>
		/// The order matters. The title XML is loaded before analysis because analysis reads and
		/// extends it. Analysis settles the CHM GUIDs before the CHM copies are named after them
		/// and before the signatures get CHM_Guid. The signatures exist before generation adds
		/// entries to them, and both XML files are saved last. Progress 100 is reported whether or
		/// not the run succeeded.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool CreateTemplates()
        {
            using (new FunctionTimer())
            {
                bool retBool = false;

                try
                {
                    string strEngagementTmplOutputDir;
                    string strStandaloneTmplOutputDir;
                    string strTitleFilePath;
                    strEngagementTmplOutputDir = StringUtils.AddTrailingBackslash(m_strDirectoryFromForm) + strEngagementTmplPath;
                    strStandaloneTmplOutputDir = StringUtils.AddTrailingBackslash(m_strDirectoryFromForm) + strStandAloneTmplPath;
                    strTitleFilePath = m_form.m_strTitleFilePath;
                    // The result is not checked: a missing or unreadable title file leaves an
                    // empty XmlDocument, so no WPTemplates element is found or created, fresh
                    // template GUIDs are generated, and nothing is written back.
                    LoadTitleXML(strTitleFilePath);
                    if (AnalyzeBinderStructure())
                    {
                        // Repair-only mode short-circuits before the CHM copy; otherwise a failed
                        // copy skips all generation and saving.
                        if (m_form.RepairWorkpapersOnly || CopyCHMFilesToFolder(strEngagementTmplOutputDir, strStandaloneTmplOutputDir))
                        {
                            CreateSignatureXML();
                            GenerateFoldersAndFiles(m_TabWorkpaperInfoObject, strEngagementTmplOutputDir, strStandaloneTmplOutputDir);
                            SaveSignatureXMLToFile(strEngagementTmplOutputDir, strStandaloneTmplOutputDir);
                            SaveTitleXMLToFile(strTitleFilePath);

                            retBool = true;
                        }
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                m_bgw.ReportProgress(100);
                return retBool;
            }
        }

		/// <summary>
		/// Builds the tab/workpaper tree and the template GUID maps from the local database,
		/// creating or updating the title XML's WPTemplates data along the way. It returns false if
		/// either database query fails, no tab DataSet comes back, or anything throws, such as a
		/// malformed GUID column, a tab whose parent is not in the binder, or a duplicate workpaper
		/// ID.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool AnalyzeBinderStructure()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // GenerateFoldersAndFiles recognises this node by its empty ID plus IsTab and
                    // writes its children straight into the Eng and SA roots instead of a
                    // subfolder.
                    m_TabWorkpaperInfoObject = new TabWorkpaperInfo(Guid.Empty, "Root", System.Guid.Empty, true, "");

                    DBAccessMgr dbAccessMgr = new DBAccessMgr();
                    string strError = string.Empty;

                    //
                    // Get the list of LocalWorkpapers in the binder
                    //
                    DataSet dsLocalWPList = new DataSet();
                    if (false == dbAccessMgr.GetWorkpapersInBinder(dbAccessMgr.LocalDBServer, m_form.m_guidBinder, dbAccessMgr.CurrentProfileGuid, false, ref dsLocalWPList, out strError))
                    {
                        return false;
                    }

                    //
                    // Get the tabs in the binder
                    //
                    DataSet dsTabs = null;
                    if (false == dbAccessMgr.GetTabsInBinder(dbAccessMgr.LocalDBServer, m_form.m_guidBinder, dbAccessMgr.CurrentProfileGuid, ref dsTabs, ref strError))
                    {
                        return false;
                    }
                    if (dsTabs == null)
                    {
                        return false;
                    }


                    //
                    // Analyze DataSet DataSet tabs 
                    //
                    m_TemplateGuidDictionaryEngagement = new Dictionary<Guid, Guid>();
                    m_TemplateGuidDictionaryStandalone = new Dictionary<Guid, Guid>();
                    Dictionary<Guid, TabWorkpaperInfo> AllTheTabs = new Dictionary<Guid, TabWorkpaperInfo>();
                    SortedList<string, Guid> SortedWorkpapersList = new SortedList<string, Guid>();

                    if ((dsTabs.Tables.Count > 0) && (dsTabs.Tables[0].Rows.Count > 0))
                    {
                        foreach (DataRow dr in dsTabs.Tables[0].Rows)
                        {
                            // Display name is "index-name" when an index exists, e.g. TabIndex "A"
                            // and Name "Planning" give "A-Planning"; an empty index gives just
                            // "Planning".
                            string strIndex = dr["TabIndex"].ToString();
                            string strName = dr["Name"].ToString();
                            string strDisplayName = String.Empty;
                            if (String.IsNullOrEmpty(strIndex))
                            {
                                strDisplayName = strName;
                            }
                            else
                            {
                                strDisplayName = strIndex + "-" + strName;
                            }
                            // new Guid(string) throws on an empty or malformed Tab/ParentTab
                            // value, which lands in the outer catch and fails the whole analysis.
                            TabWorkpaperInfo tabObj = new TabWorkpaperInfo(new Guid(dr["Tab"].ToString()), strDisplayName, new Guid(dr["ParentTab"].ToString()), true, "");
                            AllTheTabs.Add(tabObj.ID, tabObj);
                        }
                    }
                    //
                    // Add the tab to the appropriate parent
                    //
                    foreach (TabWorkpaperInfo tabObj in AllTheTabs.Values)
                    {
                        if (tabObj.Parent != Guid.Empty) // If this tab has a parent, add it to the parent's children
                        {
                            TabWorkpaperInfo parentTabObj = AllTheTabs[tabObj.Parent];
                            parentTabObj.ChildItems.Add(tabObj.Name, tabObj);
                        }
                        else // If this tab has no parent, treat the top guid as empty -- will be replaced when explorer view rebuilt
                        {
                            m_TabWorkpaperInfoObject.ChildItems.Add(tabObj.Name, tabObj);
                        }
                    }

                    // Recounted here because only workpapers that end up in the tree are counted
                    // below.
                    m_nKTWorkpapersTotal = 0;
                    // Workpapers whose tab column equals this fixed ID belong to no loaded tab;
                    // they are attached directly under the root instead.
                    Guid guidTopTabParentID = new Guid("{D0AFCF60-7D0E-11D2-BAA8-0020AF740601}");
                    if ((dsLocalWPList.Tables.Count > 0) && (dsLocalWPList.Tables[0].Rows.Count > 0))
                    {
                        // Add workpapers to the parent tab.  Create files on disk when asked.
                        //Add the new guid to template
                        XmlNode xmlWPTemplates = null; //like <WPTemplates EngCHMGuid="{].." SACHMGuid="{}..>
                        // The WPTemplates lookup runs only when there is at least one workpaper
                        // row. xmlWPTemplates stays null if the title document has no
                        // GaldalinTorreZaTitle element, and then no GUID pairs are recorded in the
                        // title XML.
                        if (m_xmlDocTitleXML != null)
                        {
                            xmlWPTemplates = m_xmlDocTitleXML.SelectSingleNode("//GaldalinTorreZaTitle/WPTemplates");
                            if (xmlWPTemplates == null)
                            {
                                //
                                //Create <WPTemplate EngCHMGuid="" SACHMGuid="">...</WPTemplate> Node and Save this one to the title xml.
                                //
                                XmlNode xmlGaldalinTorreZaTitle = m_xmlDocTitleXML.SelectSingleNode("//GaldalinTorreZaTitle");
                                if (xmlGaldalinTorreZaTitle != null)
                                {
                                    GaldalinTrace.WriteLine("Create WPTemplates element...");
                                    XmlElement xmlNewWPTemplates = m_xmlDocTitleXML.CreateElement("WPTemplates");

                                    // GUIDs are stored in "B" format, braces included and
                                    // uppercased, and every XML lookup in this class builds its
                                    // query with the same format so stored and searched text
                                    // match.
                                    xmlNewWPTemplates.SetAttribute("EngCHMGuid", m_guidNewEngageCHM.ToString("B").ToUpper());
                                    xmlNewWPTemplates.SetAttribute("SACHMGuid", m_guidNewStandaloneCHM.ToString("B").ToUpper());

                                    xmlGaldalinTorreZaTitle.AppendChild(xmlNewWPTemplates);
                                    xmlWPTemplates = xmlNewWPTemplates;
                                    m_NeedSaveTitleXML = true;
                                }

                            }
                            else // <WPTemplates />
                            {
                                //If "Generate as New GUIDs" was chosen,
                                //new Engagement and Standalone CHM guids are used as for a newly created Title XML File.
                                if (m_form.m_bUseNewGUIDsToGenerate)
                                {
                                    try
                                    {
                                        GaldalinTrace.WriteLine("Remove all GUIDs from WPTemplate Node...");
                                        xmlWPTemplates.RemoveAll();

                                        ((XmlElement)xmlWPTemplates).SetAttribute("EngCHMGuid", m_guidNewEngageCHM.ToString("B").ToUpper());
                                        ((XmlElement)xmlWPTemplates).SetAttribute("SACHMGuid", m_guidNewStandaloneCHM.ToString("B").ToUpper());
                                        m_NeedSaveTitleXML = true; //Need to save the new template guid to title xml.
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                    }

                                }
                                else //Update the Title.xml WPTemplates
                                {
                                    // Reuses the stored CHM GUIDs. A missing attribute throws a
                                    // null reference and an unparsable value throws
                                    // FormatException; both land in the catch, which writes the
                                    // generated GUID instead. An empty stored GUID is replaced the
                                    // same way.
                                    Guid GuidTest = Guid.Empty;
                                    try
                                    {

                                        GuidTest = new Guid(xmlWPTemplates.Attributes["EngCHMGuid"].Value);
                                        if (GuidTest != Guid.Empty)
                                        {
                                            m_guidNewEngageCHM = GuidTest;
                                        }
                                        else
                                        {
                                            //This means that guid is empty.
                                            ((XmlElement)xmlWPTemplates).SetAttribute("EngCHMGuid", m_guidNewEngageCHM.ToString("B").ToUpper());
                                            m_NeedSaveTitleXML = true; //Need to save the new template guid to title xml.
                                        }
                                    }
                                    catch
                                    {
                                        ((XmlElement)xmlWPTemplates).SetAttribute("EngCHMGuid", m_guidNewEngageCHM.ToString("B").ToUpper());
                                        m_NeedSaveTitleXML = true; //Need to save the new template guid to title xml.
                                    }

                                    //standalone CHM GUID
                                    try
                                    {
                                        GuidTest = Guid.Empty;
                                        GuidTest = new Guid(xmlWPTemplates.Attributes["SACHMGuid"].Value);
                                        if (GuidTest != Guid.Empty)
                                        {
                                            m_guidNewStandaloneCHM = GuidTest;
                                        }
                                        else
                                        {
                                            //This means that guid is empty.
                                            ((XmlElement)xmlWPTemplates).SetAttribute("SACHMGuid", m_guidNewStandaloneCHM.ToString("B").ToUpper());
                                            m_NeedSaveTitleXML = true; //Need to save the new template guid to title xml.
                                        }
                                    }
                                    catch
                                    {
                                        ((XmlElement)xmlWPTemplates).SetAttribute("SACHMGuid", m_guidNewStandaloneCHM.ToString("B").ToUpper());
                                        m_NeedSaveTitleXML = true; //Need to save the new template guid to title xml.
                                    }

                                }
                                GaldalinTrace.WriteLine("Preserved template guid and chm guid...");
                                GaldalinTrace.WriteLine(xmlWPTemplates.OuterXml);

                            }

                        }


                        // For each workpaper row: resolve its template GUID pair, then add it to
                        // the tree if it is a live DOC/XLS workpaper.
                        foreach (DataRow dr in dsLocalWPList.Tables[0].Rows)
                        {
                            // The uppercased "did" text is used verbatim both in the XPath query
                            // and as the stored WPGuid, so a pair is found again only if the
                            // column keeps the same text form between runs.
                            string guidWP = dr["did"].ToString().ToUpper();
                            Guid gWP = new Guid(guidWP);
                            Guid gParent = new Guid(dr["tab"].ToString());

                            //search guid
                            string strNodeQuery = "//GaldalinTorreZaTitle/WPTemplates/KTWorkpaper[@WPGuid='" + guidWP + "']";
                            XmlNode xmlNodeTemplateGuid = null;
                            if (m_xmlDocTitleXML != null)
                            {
                                xmlNodeTemplateGuid = m_xmlDocTitleXML.SelectSingleNode(strNodeQuery);
                            }

                            Guid gClientTemplate = Guid.Empty;
                            Guid gStandaloneTemplate = Guid.Empty;
                            bool bNeedAddSignature = false;

                            // No stored entry: a new pair is generated and flagged so it can be
                            // recorded in the title XML if the workpaper passes the filters below.
                            if (xmlNodeTemplateGuid == null)
                            {
                                //create new guids if they are null.
                                gClientTemplate = Guid.NewGuid();
                                gStandaloneTemplate = Guid.NewGuid();
                                bNeedAddSignature = true;
                            }
                            else
                            {
                                // An entry exists but a GUID attribute is missing or invalid: a
                                // new pair is generated and written back into that same element.
                                try
                                {
                                    gClientTemplate = new Guid(xmlNodeTemplateGuid.Attributes["EngTemplateGuid"].Value);
                                    gStandaloneTemplate = new Guid(xmlNodeTemplateGuid.Attributes["SATemplateGuid"].Value);
                                }
                                catch
                                {
                                    gClientTemplate = Guid.NewGuid();
                                    gStandaloneTemplate = Guid.NewGuid();

                                    ((XmlElement)xmlNodeTemplateGuid).SetAttribute("WPGuid", guidWP);
                                    ((XmlElement)xmlNodeTemplateGuid).SetAttribute("EngTemplateGuid", gClientTemplate.ToString("B").ToUpper());
                                    ((XmlElement)xmlNodeTemplateGuid).SetAttribute("SATemplateGuid", gStandaloneTemplate.ToString("B").ToUpper());
                                    m_NeedSaveTitleXML = true; //Need to save the new template guid to title xml.
                                }
                            }

                            //save both templates guids.
                            m_TemplateGuidDictionaryEngagement.Add(gWP, gClientTemplate);
                            m_TemplateGuidDictionaryStandalone.Add(gWP, gStandaloneTemplate);

                            string sortIndex = dr["indx"].ToString();
                            string name = dr["name"].ToString();
                            // Uppercased only for the comparison below, which is case-sensitive;
                            // the original-case extension is what TabWorkpaperInfo receives and
                            // what source and target file names use.
                            string strExt = dr["ee_fileext"].ToString().ToUpper();
                            int docType = System.Convert.ToInt32(dr["docType"]);
                            string fullname = String.Empty;
                            if (String.IsNullOrEmpty(sortIndex))
                            {
                                fullname = name;
                            }
                            else
                            {
                                fullname = sortIndex + "-" + name;
                            }

                            //
                            // Skip some workpaper types
                            //
                            if (docType == (int)EngagementDocType.TorreZaWP)
                            {
                                if (String.Compare(strExt, "DOC") == 0 || String.Compare(strExt, "XLS") == 0)
                                {
                                    //
                                    // Skip deleted workpapers
                                    //
                                    if (false == System.Convert.ToBoolean(dr["deleted"]))
                                    {
                                        // New GUID pairs are written to the title XML only for
                                        // included workpapers and only when a WPTemplates element
                                        // exists.
                                        if (bNeedAddSignature)
                                        {
                                            if (xmlWPTemplates != null && m_xmlDocTitleXML != null)
                                            {
                                                XmlElement xmlArrange = m_xmlDocTitleXML.CreateElement("KTWorkpaper");
                                                xmlArrange.SetAttribute("WPGuid", guidWP);
                                                xmlArrange.SetAttribute("EngTemplateGuid", gClientTemplate.ToString("B").ToUpper());
                                                xmlArrange.SetAttribute("SATemplateGuid", gStandaloneTemplate.ToString("B").ToUpper());
                                                xmlWPTemplates.AppendChild(xmlArrange);
                                                //need to save the xml for archeve the guid pair.
                                                m_NeedSaveTitleXML = true;
                                            }
                                        }

                                        // Create workpaper only if parent tab found
                                        // Exclude non-root tab id from top workpaper list
                                        TabWorkpaperInfo wpObj = new TabWorkpaperInfo(gWP, fullname, gParent, false, System.Convert.ToString(dr["ee_fileext"]));
                                        TabWorkpaperInfo parent;
                                        // Attach under the workpaper's tab when that tab was
                                        // loaded, else under the root when its parent is the fixed
                                        // top ID. Any other workpaper stays out of the tree and
                                        // the total, though its GUIDs remain in the dictionaries.
                                        if (AllTheTabs.TryGetValue(wpObj.Parent, out parent))
                                        {
                                            parent.ChildItems.Add(wpObj.Name, wpObj);
                                            m_nKTWorkpapersTotal++;
                                        }
                                        else if (wpObj.Parent == guidTopTabParentID)
                                        {
                                            // Root-level workpapers take the empty parent ID, the
                                            // same as top-level tabs.
                                            wpObj.Parent = Guid.Empty;
                                            m_TabWorkpaperInfoObject.ChildItems.Add(wpObj.Name, wpObj);
                                            m_nKTWorkpapersTotal++;
                                        }

                                    }  // End ! Deleted
                                }  // End "DOC" or "XLS" extension

                            }

                        } // End foreach datarow
                    }  // End if dslist.Table.Rows.Count > 0;


                    // True also when the binder has no workpaper rows; the tree then has only tabs
                    // and generation creates just folders.
                    return true;

                }  // End Try
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }

        }

		/// <summary>
		/// Walks the tree depth-first, creating one folder per tab in both outputs and one job per
		/// workpaper. Cancellation is checked on entry, before each child and after the loop. The
		/// exception it throws is caught by the same call, reported as an error for that tab, and
		/// turned into false. The parent ignores the recursive result but hits its own check next,
		/// so cancellation unwinds level by level with one "User Cancelled" result per open tab.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool GenerateFoldersAndFiles(TabWorkpaperInfo tabWPInfo, string strEngCurrentPath, string strSACurrentPath)
        {
            using (new FunctionTimer(tabWPInfo.CleanName))
            {
                DsoFileWrapper dso = new DsoFileWrapper();
                if ((m_bgw != null) && m_bgw.CancellationPending)
                {
                    throw new GaldalinApplicationException("User Cancelled");
                }

                try
                {
                    int intWpVersion = 1;

                    try
                    {
                        // A title version that does not parse as an integer leaves the template
                        // version at 1.
                        intWpVersion = System.Convert.ToInt32(m_form.m_strTitleVersion);
                    }
                    catch { }


                    string strEngTabPath = string.Empty;
                    string strSATabPath = string.Empty;


                    //
                    // Create Tab Folder
                    //

                    if (m_form.RepairWorkpapersOnly == false)
                    {
                        // Outside repair-only mode, the root maps to the Eng and SA roots
                        // themselves, and every other tab to a subfolder named after its CleanName
                        // inside its parent's folders. In repair-only mode both paths stay empty.
                        if ((tabWPInfo.ID == Guid.Empty) && tabWPInfo.IsTab == true)
                        {
                            strEngTabPath = strEngCurrentPath;
                            strSATabPath = strSACurrentPath;
                        }
                        else
                        {
                            //For Engagement Folder
                            strEngTabPath = StringUtils.AddTrailingBackslash(strEngCurrentPath) + tabWPInfo.CleanName;
                            if (!Directory.Exists(strEngTabPath))
                            {
                                try
                                {
                                    Directory.CreateDirectory(strEngTabPath);
                                }
                                catch (Exception ex)
                                {
                                    // A folder that cannot be created is reported by path and the
                                    // method returns false, so that tab's whole subtree is skipped
                                    // while its siblings still run.
                                    SendTemplateResults(strEngTabPath, Resources.IDS_ERROR, ex.Message);
                                    return false;
                                }
                            }

                            //Gat Standalone foler
                            strSATabPath = StringUtils.AddTrailingBackslash(strSACurrentPath) + tabWPInfo.CleanName;
                            if (!Directory.Exists(strSATabPath))
                            {
                                try
                                {
                                    Directory.CreateDirectory(strSATabPath);
                                }
                                catch (Exception ex)
                                {
                                    SendTemplateResults(strSATabPath, Resources.IDS_ERROR, ex.Message);
                                    return false;
                                }
                            }

                        }

                    }


                    //
                    // Process Tab Guids
                    //
                    foreach (TabWorkpaperInfo child in tabWPInfo.ChildItems.Values)
                    {
                        if ((m_bgw != null) && m_bgw.CancellationPending)
                        {
                            throw new GaldalinApplicationException("User Cancelled");
                        }
                        // Sent before this child is counted, e.g. 3 of 12 workpapers done gives 3
                        // * 100 / 12 = 25 percent; it is also sent for tab children.
                        SendPercentage();

                        if (child.IsTab)
                        {
                            //
                            // Create (recursively) a subtab
                            //
                            GenerateFoldersAndFiles(child, strEngTabPath, strSATabPath);
                        }
                        else
                        {
                            //
                            // It is a Workpaper
                            //
                            m_nKTWorkpapersDone++;

                            //
                            // Get the WP out of SQL
                            //
                            string WploadFileName = String.Format("{0}{1}.{2}",
                                                                    m_form.m_strWpPath,
                                                                    child.ID.ToString("B"),
                                                                    child.FileExtension);
                            GaldalinTrace.WriteLine("************************************************************************");
                            GaldalinTrace.WriteLine("Workpaper #" + m_nKTWorkpapersDone.ToString() + " of " + m_nKTWorkpapersTotal.ToString());
                            GaldalinTrace.WriteLine(child.CleanName);
                            GaldalinTrace.WriteLine(Path.GetFileName(WploadFileName));
                            //
                            // Skip the read-only workpaper.
                            //

                            FileInfo finfo = new FileInfo(WploadFileName);
                            // In generation mode a read-only source file is skipped and only
                            // counted; repair-only mode processes it anyway.
                            if ((false == m_form.RepairWorkpapersOnly) && (finfo.Attributes & FileAttributes.ReadOnly) != 0)
                            {
                                GaldalinTrace.WriteLine("ReadOnly: " + finfo.Name);
                                m_nKTWorkpapersReadOnly++;
                            }
                            else
                            {
                                //
                                // Generate Future Template
                                //
                                GenerateTemplatesJob job = new GenerateTemplatesJob(WploadFileName);
                                // A job either repairs the source workpaper or carries up to two
                                // generate tasks, one per output the registry does not switch off.
                                if (m_form.RepairWorkpapersOnly)
                                {
                                    job.ConfigureRepairWorkpaperTask();
                                }
                                else
                                {
                                    //Engagement Output
                                    if (!KtRegistryCurrentUser.GenerateSkipEngagement)  //Output Engagement
                                    {
                                        //Engagement Ouput
                                        string strEngTargetName;
                                        strEngTargetName = ConstructTargetFilename(strEngTabPath, child.CleanName, child.FileExtension);

                                        // The standalone call below mirrors this one, using the
                                        // standalone license GUID, CHM GUID, GUID map and folder
                                        // instead of the engagement ones.
                                        job.ConfigureGenerateTemplateTask(KTApp.Engagement, //0
                                                                          child.CleanName, //1
                                                                          strEngTargetName, //2
                                                                          m_form.m_strTitle, //3
                                                                          intWpVersion, //4
                                                                          m_form.m_dtReleaseDate, //5
                                                                          m_form.m_guidTitleLicenseEngagement, //6
                                                                          m_guidNewEngageCHM, //7
                                                                          m_TemplateGuidDictionaryEngagement, //8
                                                                          m_form.m_bClearParentTitleGuid, //9
                                                                          m_form.m_bClearParentTemplateGuid);
                                    }

                                    if (!KtRegistryCurrentUser.GenerateSkipStandalone) //Output Standalone
                                    {
                                        //Standalone Ouput
                                        string strSATargetName;
                                        strSATargetName = ConstructTargetFilename(strSATabPath, child.CleanName, child.FileExtension);
                                        job.ConfigureGenerateTemplateTask(KTApp.Standalone, //0 
                                                                          child.CleanName, //1
                                                                          strSATargetName, //2
                                                                          m_form.m_strTitle, //3
                                                                          intWpVersion, //4
                                                                          m_form.m_dtReleaseDate, //5
                                                                          m_form.m_guidTitleLicenseStandalone, //6
                                                                          m_guidNewStandaloneCHM, //7
                                                                          m_TemplateGuidDictionaryStandalone, //8
                                                                          m_form.m_bClearParentTitleGuid, //9
                                                                          m_form.m_bClearParentTemplateGuid); //10

                                    }
                                }

                                // Runs validation, Office conversion and signature updates for
                                // this workpaper and reports each task's result.
                                GenerateTemplatesFromWorkpaper(job);

                            }

                        }
                    }

                    if ((m_bgw != null) && m_bgw.CancellationPending)
                    {
                        throw new GaldalinApplicationException("User Cancelled");
                    }

                    return true;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    SendTemplateResults(tabWPInfo.CleanName, Resources.IDS_ERROR, ex.Message);
                    return false;
                }
            }
        }

		/// <summary>
		/// Handles one workpaper. In generation mode, unless validation is switched off in the
		/// registry, it first requires a current validation result with zero recorded errors. It
		/// then attaches the current assembly, runs the Office step on the form's thread, and adds
		/// or renames the workpaper's signature entries. Any failure before the signature step ends
		/// up in job.SetError. Results for every task the job carries are always sent at the end.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void GenerateTemplatesFromWorkpaper(GenerateTemplatesJob job)
        {
            using (new FunctionTimer(job.WorkpaperFilename))
            {
                try
                {
                    string strErrorValidate = string.Empty;

                    if ((false == m_form.RepairWorkpapersOnly) && (false == KtRegistryCurrentUser.GenerateWithoutValidating))
                    {
                        // Both checks throw with their own message, so the job's error text says
                        // whether validation is stale or which error counts were found.
                        if (false == IsValidationResultCurrent(job, out strErrorValidate))
                        {
                            throw new GaldalinApplicationException(strErrorValidate);
                        }
                        if (GetValidationErrorCount(job, out strErrorValidate) > 0)
                        {
                            throw new GaldalinApplicationException(strErrorValidate);
                        }
                    }

                    ConvertToKt objSoCvt = new ConvertToKt();

                    objSoCvt.FileName = job.WorkpaperFilename;

                    // A non-zero return is the only failure signal checked here.
                    if (objSoCvt.AttachCurrentAssembly() != 0)
                    {
                        throw new GaldalinApplicationException("Unable to attach current assembly to source workpaper");
                    }

                    if (m_form.InvokeRequired)
                    {
                        // Invoke blocks the worker until the form's method returns, so the Office
                        // work is finished before the signature entry is written.
                        m_form.Invoke(m_DelegateGenerateUsingMSOffice, new object[] { job });
                    }

                    try
                    {
                        //Create New GALDALIN Signature File
                        if (m_xmlDocEngagementSignature != null && m_xmlEngRootElement != null)
                        {
                            XmlElement xmlArrange = null;
                            // The leading "//" searches the whole signature document, not just
                            // below the root, for an entry with this template GUID.
                            string strNewNode = "//KTTitle/KTWorkpaper[@Guid='" + job.EngagementTemplateTask.GuidWPTemplate.ToString("B").ToUpper() + "']";
                            xmlArrange = m_xmlEngRootElement.SelectSingleNode(strNewNode) as XmlElement;
                            if (xmlArrange == null)
                            {
                                xmlArrange = m_xmlDocEngagementSignature.CreateElement("KTWorkpaper");
                                xmlArrange.SetAttribute("Guid", job.EngagementTemplateTask.GuidWPTemplate.ToString("B").ToUpper());

                                m_xmlEngRootElement.AppendChild(xmlArrange);
                            }

                            //
                            // Sync the attribute values with WP name
                            //
                            xmlArrange.SetAttribute("Name", job.EngagementTemplateTask.CleanName);

                        }

                        if (m_xmlDocStandaloneSignature != null && m_xmlSARootElement != null)
                        {
                            XmlElement xmlArrange = null;
                            //for standalone CHM
                            string strNewNode = "//KTTitle/KTWorkpaper[@Guid='" + job.StandaloneTemplateTask.GuidWPTemplate.ToString("B").ToUpper() + "']";
                            xmlArrange = m_xmlSARootElement.SelectSingleNode(strNewNode) as XmlElement;
                            if (xmlArrange == null)
                            {
                                xmlArrange = m_xmlDocStandaloneSignature.CreateElement("KTWorkpaper");
                                m_xmlSARootElement.AppendChild(xmlArrange);
                                xmlArrange.SetAttribute("Guid", job.StandaloneTemplateTask.GuidWPTemplate.ToString("B").ToUpper());
                            }

                            //
                            // Sync the attribute values with WP name
                            //
                            xmlArrange.SetAttribute("Name", job.StandaloneTemplateTask.CleanName);

                        }
                    }
                    catch (Exception ex)
                    {
                        // A signature update failure is only traced; it does not mark the job as
                        // failed.
                        GaldalinTrace.WriteException(ex);
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Marks the job as failed; the results sent below carry this message.
                    job.SetError(ex.Message);
                }

                if (job.EngagementTemplateTask != null)
                {
                    job.EngagementTemplateTask.SendResults(this);
                }

                if (job.StandaloneTemplateTask != null)
                {
                    job.StandaloneTemplateTask.SendResults(this);
                }

            }
        }

		/// <summary>
		/// Counts recorded validation errors for a Word .DOC source; any other file returns 0. Each
		/// of the four integer properties adds its value when positive, and a missing property or
		/// failed conversion adds 1. For example, undefined tags 2 and other errors missing give 3,
		/// with strError "Undefined tags: 2\nOther errors: Not stored\n". Zero or negative values
		/// add nothing and no text.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static int GetValidationErrorCount(GenerateTemplatesJob job, out string strError)
        {
            using (new FunctionTimer())
            {

                int intTotalErrors = 0;
                strError = String.Empty;
                try
                {
                    if ((job.OfficeApp == MSApp.Word) && ((Path.GetExtension(job.WorkpaperFilename).ToUpper()) == ".DOC"))
                    {
                        // The i++ inside each Type assignment moves to the next slot, so the array
                        // size must equal the number of properties filled below.
                        CustomPropertyValue[] cpv = new CustomPropertyValue[4];

                        int i = 0;
                        cpv[i] = new CustomPropertyValue();
                        cpv[i].PropertyName = WorkpaperMetaData.CDP_ST_UNDEFINED_TAGS;
                        cpv[i++].Type = CustomDocPropertyType.TYPE_I4;

                        cpv[i] = new CustomPropertyValue();
                        cpv[i].PropertyName = WorkpaperMetaData.CDP_ST_INVALID_TIP_ASSOC;
                        cpv[i++].Type = CustomDocPropertyType.TYPE_I4;

                        cpv[i] = new CustomPropertyValue();
                        cpv[i].PropertyName = WorkpaperMetaData.CDP_ST_INVALID_LIST_ASSOC;
                        cpv[i++].Type = CustomDocPropertyType.TYPE_I4;

                        cpv[i] = new CustomPropertyValue();
                        cpv[i].PropertyName = WorkpaperMetaData.CDP_ST_TAG_VALIDATION_OTHER_ERRORS;
                        cpv[i++].Type = CustomDocPropertyType.TYPE_I4;



                        DsoFileWrapper dso = new DsoFileWrapper();

                        // The array is passed by ref so the wrapper can fill each entry's
                        // PropertyValue from the file's custom document properties.
                        dso.GetCustomDocumentProperties(job.WorkpaperFilename, ref cpv);

                        for (i = 0; i < cpv.Length; i++)
                        {
                            string strPropertyError = String.Empty;
                            try
                            {
                                if (cpv[i].PropertyValue != null)
                                {
                                    int nValue = System.Convert.ToInt32(cpv[i].PropertyValue);
                                    if (nValue > 0)
                                    {
                                        strPropertyError = nValue.ToString();
                                        intTotalErrors += nValue;
                                    }
                                }
                                else
                                {
                                    // We didn't have this proptery stored. We can not W/O validation data
                                    intTotalErrors++;
                                    strPropertyError = "Not stored";
                                }


                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                intTotalErrors++;
                                strPropertyError = ex.Message;
                            }
                            if (strPropertyError.Length > 0)
                            {
                                string strName = cpv[i].PropertyName;
                                if (strName == WorkpaperMetaData.CDP_ST_UNDEFINED_TAGS)
                                {
                                    strError += "Undefined tags: " + strPropertyError + "\n";
                                }
                                else if (strName == WorkpaperMetaData.CDP_ST_INVALID_TIP_ASSOC)
                                {
                                    strError += "Invalid tip association: " + strPropertyError + "\n";
                                }
                                else if (strName == WorkpaperMetaData.CDP_ST_INVALID_LIST_ASSOC)
                                {
                                    strError += "Invalid list association: " + strPropertyError + "\n";
                                }
                                else if (strName == WorkpaperMetaData.CDP_ST_TAG_VALIDATION_OTHER_ERRORS)
                                {
                                    strError += "Other errors: " + strPropertyError + "\n";
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure outside the per-property loop, such as reading the properties,
                    // adds one error and appends its message without a trailing newline.
                    GaldalinTrace.WriteException(ex);
                    intTotalErrors++;
                    strError += ex.Message;
                }

                return intTotalErrors;
            }
        }

		/// <summary>
		/// Returns true for sources other than Word .DOC files and when validation is switched off
		/// in the registry. Otherwise the stored validation date must be 0 to 60 seconds before the
		/// file's last write time: validated 10:00:00 and written 10:00:45 passes, written 10:02:00
		/// fails, and a validation later than the last write fails. A missing or unparsable date,
		/// or any exception, also fails.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private static bool IsValidationResultCurrent(GenerateTemplatesJob job, out string strError)
        {
            using (new FunctionTimer(job.WorkpaperFilename))
            {
                strError = string.Empty;
                bool blnValidationOK = false;
                try
                {
                    if ((job.OfficeApp != MSApp.Word) || ((Path.GetExtension(job.WorkpaperFilename).ToUpper()) != ".DOC"))
                    {
                        blnValidationOK = true;   // no validation for non-word
                    }
                    else if (KtRegistryCurrentUser.GenerateWithoutValidating)
                    {
                        blnValidationOK = true;
                    }
                    else
                    {
                        // The last write time is local time; the stored date is parsed with
                        // DateTime.TryParse under the current culture before the two are compared.
                        DateTime dtFileLastUpdated = File.GetLastWriteTime(job.WorkpaperFilename);

                        string strProperty = WorkpaperMetaData.CDP_ST_TAG_VALIDATION_DATE;
                        DsoFileWrapper dso = new DsoFileWrapper();
                        object oProperty = dso.GetCustomDocumentProperty(job.WorkpaperFilename, strProperty);

                        DateTime dtValidated;
                        if (oProperty != null && DateTime.TryParse(oProperty.ToString(), out dtValidated))
                        {
                            // Is validation result after last document change?
                            double seconds = dtFileLastUpdated.Subtract(dtValidated).TotalSeconds;

                            // The window allows for the file being saved just after validation
                            // stored its date; any later edit beyond a minute makes the result
                            // stale.
                            if ((seconds >= 0) && (seconds <= 60))
                            {
                                blnValidationOK = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                if (false == blnValidationOK)
                {
                    strError = "Workpaper requires validation";
                }

                return blnValidationOK;
            }

        }


		/// <summary>
		/// Builds the template path by mapping doc to dot and xls to xlt, ignoring case; e.g.
		/// folder "…\Eng\A-Planning", name "Memo" and "DOC" give "…\Eng\A-Planning\Memo.dot". Any
		/// other extension throws into the catch. Every failure is reported to the form and returns
		/// an empty string.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private string ConstructTargetFilename(string strTargetDir, string strName, string strExt)
        {
            using (new FunctionTimer("'" + strTargetDir + "', '" + strName + "', '" + strExt + "'"))
            {
                string strTarget = string.Empty;

                try
                {
                    if (String.Compare(strExt.ToLower(), "doc", true) == 0)
                    {
                        strExt = "dot"; // Convert to template
                    }
                    else if (String.Compare(strExt.ToLower(), "xls", true) == 0)
                    {
                        strExt = "xlt"; // Convert to template
                    }
                    else
                    {
                        throw new GaldalinApplicationException("Incorrect file extension: " + strExt);
                    }

                    strTarget = Path.Combine(strTargetDir, strName + "." + strExt);

                    // Constructing a FileInfo runs the framework's path checks, so a path with
                    // invalid characters throws here and is reported through the catch.
                    FileInfo fiChk = new FileInfo(strTarget);

                    // Full paths over 255 characters are reported as "Path too long" and give an
                    // empty result.
                    if (strTarget.Length > 255)
                    {
                        SendTemplateResults(strTarget, Resources.IDS_ERROR, "Path too long");
                        strTarget = string.Empty;


                    }


                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    SendTemplateResults(strTarget, Resources.IDS_ERROR, ex.Message);
                    strTarget = string.Empty;
                }

                return strTarget;
            }
        }

        /// <summary>
        /// Forwards a result row to the form only when InvokeRequired is true, i.e. when called
        /// from the worker thread. Invoke blocks until the form's handler returns, and exceptions
        /// from it are only traced.
        /// </summary>
        public void SendTemplateResults(string strWpName, string strStatus, string strMessage)
        {
            using (new FunctionTimer("'" + strWpName + "', '" + strStatus + "', '" + strMessage + "'"))
            {

                try
                {
                    if (m_form != null && m_form.InvokeRequired)
                    {
                        m_form.Invoke(m_DelegateTemplateResults, new object[] { strWpName, strStatus, strMessage });
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

            }
        }

        /// <summary>
        /// Percentage is done * 100 / total with integer division, capped at 100; any exception is
        /// only traced so progress reporting never stops the run.
        /// </summary>
        private void SendPercentage()
        {
            try
            {
                if (m_bgw != null)
                {
                    m_bgw.ReportProgress(Math.Min((m_nKTWorkpapersDone * 100) / m_nKTWorkpapersTotal, 100));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



		/// <summary>
		/// In generation mode builds one signature document per output that is not switched off in
		/// the registry. An existing KTType.sig is loaded unless new GUIDs were requested, which
		/// keeps its KTWorkpaper entries; otherwise a fresh KTTitle root is created. The root's
		/// Name, Guid (license GUID or empty), ReleaseDate, Year and CHM_Guid are then overwritten
		/// from the form and the settled CHM GUIDs.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void CreateSignatureXML()
        {
            using (new FunctionTimer())
            {
                try
                {
                    //
                    // Save out the valid tags.  Signature XML file
                    //
                    string strEngSigFile = Path.Combine(StringUtils.AddTrailingBackslash(m_strDirectoryFromForm) + strEngagementTmplPath, "KTType.sig");
                    string strStandAloneSigFile = Path.Combine(StringUtils.AddTrailingBackslash(m_strDirectoryFromForm) + strStandAloneTmplPath, "KTType.sig");

                    if (m_form.RepairWorkpapersOnly == false)
                    {
                        DateTime dt = m_form.m_dtReleaseDate;
                        int nYear = m_form.m_nTitleYear;

                        if (false == KtRegistryCurrentUser.GenerateSkipEngagement)
                        {
                            //Engagement
                            m_xmlDocEngagementSignature = new XmlDocument();
                            if (!m_form.m_bUseNewGUIDsToGenerate)
                            {
                                if (File.Exists(strEngSigFile))//Load already existing signature because we'll have to edit it if need.
                                {
                                    m_xmlDocEngagementSignature.Load(strEngSigFile);
                                    m_xmlEngRootElement = m_xmlDocEngagementSignature.SelectSingleNode("KTTitle") as XmlElement;
                                }
                            }
                            // The root field is still null either because no file was loaded or
                            // because the loaded file had no KTTitle element at its top level.
                            if (m_xmlEngRootElement == null)
                            {
                                m_xmlEngRootElement = m_xmlDocEngagementSignature.CreateElement("KTTitle");
                                m_xmlDocEngagementSignature.AppendChild(m_xmlEngRootElement);
                            }

                            m_xmlEngRootElement.SetAttribute("Name", m_form.m_strTitle);
                            if (m_form.m_guidTitleLicenseEngagement != Guid.Empty)
                            {
                                Guid gTemp = m_form.m_guidTitleLicenseEngagement;
                                m_xmlEngRootElement.SetAttribute("Guid", gTemp.ToString("B").ToUpper());
                            }
                            else
                            {
                                m_xmlEngRootElement.SetAttribute("Guid", "");
                            }
                            // ToShortDateString uses the current culture, so the stored date text
                            // follows the machine's regional settings.
                            m_xmlEngRootElement.SetAttribute("ReleaseDate", dt.ToShortDateString());
                            m_xmlEngRootElement.SetAttribute("Year", nYear.ToString());

                            m_xmlEngRootElement.SetAttribute("CHM_Guid", m_guidNewEngageCHM.ToString("B").ToUpper());
                        }

                        if (false == KtRegistryCurrentUser.GenerateSkipStandalone)
                        {
                            //StandAlone
                            m_xmlDocStandaloneSignature = new XmlDocument();
                            if (!m_form.m_bUseNewGUIDsToGenerate)
                            {
                                if (File.Exists(strStandAloneSigFile)) //Load already existing signature because we'll have to edit it if need.
                                {
                                    m_xmlDocStandaloneSignature.Load(strStandAloneSigFile);
                                    m_xmlSARootElement = m_xmlDocStandaloneSignature.SelectSingleNode("KTTitle") as XmlElement;
                                }
                            }
                            if (m_xmlSARootElement == null)
                            {
                                m_xmlSARootElement = m_xmlDocStandaloneSignature.CreateElement("KTTitle");
                                m_xmlDocStandaloneSignature.AppendChild(m_xmlSARootElement);
                            }

                            m_xmlSARootElement.SetAttribute("Name", m_form.m_strTitle);

                            if (m_form.m_guidTitleLicenseStandalone != Guid.Empty)
                            {
                                Guid gTemp = m_form.m_guidTitleLicenseStandalone;
                                m_xmlSARootElement.SetAttribute("Guid", gTemp.ToString("B").ToUpper());
                            }
                            else
                            {
                                m_xmlSARootElement.SetAttribute("Guid", "");
                            }

                            m_xmlSARootElement.SetAttribute("ReleaseDate", dt.ToShortDateString());
                            m_xmlSARootElement.SetAttribute("Year", nYear.ToString());

                            m_xmlSARootElement.SetAttribute("CHM_Guid", m_guidNewStandaloneCHM.ToString("B").ToUpper());
                        }
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

            }
        }

		/// <summary>
		/// Writes each signature document that exists as KTType.sig in its output root. An existing
		/// file is made writable and deleted first so Save can replace it. Both outputs share one
		/// try block, so an engagement failure also skips the standalone save.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void SaveSignatureXMLToFile(string strEngTemplatePath, string strSATemplatePath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_xmlDocEngagementSignature != null)
                    {
                        string strEngSigFile = Path.Combine(strEngTemplatePath, "KTType.sig");

                        FileInfo fileInfo = new FileInfo(strEngSigFile);

                        if (fileInfo.Exists)
                        {
                            if ((fileInfo.Attributes & FileAttributes.ReadOnly) != 0)
                            {
                                fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                            }

                            fileInfo.Delete();

                        }

                        m_xmlDocEngagementSignature.Save(strEngSigFile);

                    }

                    if (m_xmlDocStandaloneSignature != null)
                    {
                        string strSASigFile = Path.Combine(strSATemplatePath, "KTType.sig");

                        FileInfo fileInfo = new FileInfo(strSASigFile);

                        if (fileInfo.Exists)
                        {
                            if ((fileInfo.Attributes & FileAttributes.ReadOnly) != 0)
                            {
                                fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                            }

                            fileInfo.Delete();
                        }

                        m_xmlDocStandaloneSignature.Save(strSASigFile);

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

            }


        }




		/// <summary>
		/// Always replaces m_xmlDocTitleXML with a new document before loading, so after a missing
		/// or malformed file the field holds an empty document, not null. Returns true only when
		/// the file was loaded.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool LoadTitleXML(string strTitleFilePath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    m_xmlDocTitleXML = new XmlDocument();
                    FileInfo fileInfo = new FileInfo(strTitleFilePath);

                    if (fileInfo.Exists)
                    {
                        m_xmlDocTitleXML.Load(strTitleFilePath);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }

            }
        }

		/// <summary>
		/// Saves only an existing, writable title file and only when something changed; if the file
		/// is read-only, the new GUID pairs stay in memory and are generated afresh next run.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void SaveTitleXMLToFile(string strTitleFilePath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(strTitleFilePath);

                    //Usually, Only do when have to save
                    if ((fileInfo.Exists) && (m_NeedSaveTitleXML) && (m_xmlDocTitleXML != null) && ((fileInfo.Attributes & FileAttributes.ReadOnly) == 0))
                    {
                        m_xmlDocTitleXML.Save(strTitleFilePath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

            }
        }

        /// <summary>
        /// Copies the form's CHM file into both output roots, named after the engagement and
        /// standalone CHM GUIDs. An existing target is made writable and deleted first, since
        /// File.Copy with overwrite fails on a read-only destination. Any failure sets the form's
        /// error message and returns false, which stops CreateTemplates before generation.
        /// </summary>
        private bool CopyCHMFilesToFolder(string strEngTemplatePath, string strSATemplatePath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //Copy the CHM file to the target folders
                    string strTargetEngCHM = Path.Combine(strEngTemplatePath, m_guidNewEngageCHM.ToString("B").ToUpper() + ".chm");

                    if (File.Exists(strTargetEngCHM))//Sometimes, we may have read-only archive.chm in ("...GALDALIN\Eng\...")
                    {
                        //Remove the attribute so we can delete or overwrite it.
                        File.SetAttributes(strTargetEngCHM, File.GetAttributes(strTargetEngCHM) & ~FileAttributes.ReadOnly); 
                        File.Delete(strTargetEngCHM);

                    }

                    File.Copy(m_form.m_strCHMfile, strTargetEngCHM, true);

                            
                    string strTargetSACHM = Path.Combine(strSATemplatePath, m_guidNewStandaloneCHM.ToString("B").ToUpper() + ".chm");

                    if (File.Exists(strTargetSACHM))//Sometimes, we may have read-only archive.chm in ("...GALDALIN\SA\...") 
                    {
                        //Remove the attribute so we can delete or overwrite it.
                        File.SetAttributes(strTargetSACHM, File.GetAttributes(strTargetSACHM) & ~FileAttributes.ReadOnly); 
                        File.Delete(strTargetSACHM);

                    }
                     
                    File.Copy(m_form.m_strCHMfile, strTargetSACHM, true);



                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    m_strDisplayErrorOnThreadComplete = ex.Message;
                    return false;
                }

            }
        }


    }
}
