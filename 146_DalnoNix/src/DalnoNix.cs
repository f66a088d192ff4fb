/*
 * Exposes a COM-visible entry point that runs a binder-package wizard as a modal dialog and then
 * processes the binder portfolio. It also holds the data manager that turns the binder's XML
 * description into one keyed property store. Callers must first pass the accepted word to
 * SetMagicWord, or LaunchTheWizard throws. The XML from SetWizardInitialData is copied into each
 * new wizard's data manager before Initialize parses it. Only a dialog closed with OK sends the
 * data manager to the engine for processing, and the engine's temporary workspace is cleaned up
 * afterwards. InitializeSummaryValuesDictionary reads the parsed store later and builds display
 * strings whose lines are joined with "<BR>".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

using Galdalin.Wizard.Lib;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.DataAccess;
using ipdfl=WMToKCAPILib;
using CommonTracing = Galdalin.CommonLibrary.Tracing;

namespace DalnoNix
{
    /// <summary>
    /// COM clients create this class through its parameterless constructor and reach it through the
    /// default interface named here, under the fixed GUID.
    /// </summary>
    [Guid("B6010C3A-FC4C-42BE-8986-EB33D0C01793"), 
    ComDefaultInterface(typeof(IGaldalinCreatePDFBinderPkgAPI)), 
    ComVisible(true)]
    public class GaldalinCreatePDFBinderPkgAPI :IGaldalinCreatePDFBinderPkgAPI
    {
        #region Private Members
        /// <summary>
        /// Access gate that only SetMagicWord sets, and never back to false, so once the accepted
        /// word has been given a later wrong word leaves access granted.
        /// </summary>
        private bool _allowAccess = false;
        /// <summary>
        /// Replaced on every launch, so it always refers to the most recent wizard.
        /// </summary>
        private PDFBinderPkgWizard theWizard;
        /// <summary>
        /// Reads localized strings from the resource set embedded in this assembly, for message
        /// text and the dialog caption.
        /// </summary>
        private GaldalinResManager _resMgr = 
            new GaldalinResManager("DalnoNix.Resources.ResourceFile1",
                         Assembly.GetExecutingAssembly());
        private string caption = string.Empty;
        /// <summary>
        /// Stays empty until SetWizardInitialData runs, and is handed to every wizard launched
        /// after that.
        /// </summary>
        private string _binderInfoXml = string.Empty;
        #endregion

        #region Constructor
        public GaldalinCreatePDFBinderPkgAPI()
            : base()
        {
            // The thread culture is set before the caption is looked up, so the caption comes from
            // the matching localized resources.
            GaldalinResManager.SetThreadCulture();

            caption = _resMgr.GetString("STR_CAPTION");
        }
        #endregion

        #region IGaldalinCreatePDFBinderPkgAPI Members
        /// <summary>
        /// Always raises a NotImplementedException and catches it at once, showing its message in a
        /// box and writing it to the trace instead of passing it to the caller.
        /// </summary>
        public void Testing1(object dummy)
        {
            try
            {
                throw new NotImplementedException(_resMgr.GetString("STR_ERR_NOT_IMPLEMENTED_EXCEPTION"));
            }
            catch(NotImplementedException ex)
            {
                MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK);
                CommonTracing.GaldalinTrace.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Grants access only when the argument equals the fixed accepted word. Any other word
        /// shows a localized error box, and a null argument throws a NullReferenceException that
        /// the same catch shows; no exception reaches the caller.
        /// </summary>
        public void SetMagicWord(string magicWord)
        {
            try
            {
                // CompareTo uses a culture-sensitive comparison, and 0 means the two strings are
                // equal.
                if (0 == magicWord.CompareTo("ReadOnlyBinder"))
                {
                    _allowAccess = true;
                }
                else
                {
                    // Thrown only to reach the catch below, which shows the localized message.
                    throw new Exception(_resMgr.GetString( "STR_ERR_WRONG_MAGIC_WORD"));                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK);
            }
        }

        //Set Binder Properties including General and Period
        //using the infor built in Pfe Container in XML format.
        public void SetWizardInitialData(string binderInfoXml)
        {
            // Stores the XML without checking it. Parsing waits until LaunchTheWizard calls
            // Initialize, where XML that is malformed or null fails inside a catch and is only
            // traced.
            _binderInfoXml = binderInfoXml;
        }

        /// <summary>
        /// Returns the dialog result boxed as an object. It returns null if anything after the
        /// access check throws, including errors rethrown from portfolio processing after the user
        /// pressed OK.
        /// </summary>
        public object LaunchTheWizard(object parent)
        {
            object retVal = null; 
            if (!_allowAccess)
            {
                // Sits outside the try, so a COM caller that skipped SetMagicWord gets this
                // exception instead of a null result.
                throw new Exception(_resMgr.GetString( "STR_ERR_WRONG_MAGIC_WORD"));            
            }
            try
            {
                // A null parent uses the wizard's default constructor; otherwise the parent object
                // is passed through to the wizard.
                if (parent == null)
                {
                    theWizard = new PDFBinderPkgWizard();
                }
                else
                {
                    theWizard = new PDFBinderPkgWizard(parent);
                }

                // The XML must be assigned before Initialize, because Initialize parses
                // BinderInfoXML into the binder store.
                theWizard.DataManager.BinderInfoXML = _binderInfoXml;
                theWizard.DataManager.Initialize();

                // Blocks until the user closes the modal dialog.
                DialogResult rc = theWizard.ShowDialog();

                if (rc == DialogResult.OK)
                {
                    // The engine gets the data manager only after OK, so processing sees the
                    // values as the user left them in the wizard.
                    theWizard.BPEngine.DataMgr = theWizard.DataManager;
                    ProcessBinderPortfolio(theWizard.BPEngine);                    
                }
                else
                {
                    // For any result other than OK the dialog is hidden and nothing is processed.
                    theWizard.Hide();
                }
                // On OK this is set only after processing succeeds, because a rethrown processing
                // error jumps to the catch first.
                retVal = rc;
             }
            catch (Exception ex)
            {
                CommonTracing.GaldalinTrace.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Does nothing; the wizard has already closed by the time the modal ShowDialog in
        /// LaunchTheWizard returns.
        /// </summary>
        public void CloseTheWizard(object parent)
        {
            return;
        }
        #endregion

        private void ProcessBinderPortfolio(BinderPortfolioEngine bpEngine)
        {
            // The timer label is built from the binder's general ID and name properties, which
            // read as empty strings when missing.
            using(CommonTracing.FunctionTimer ft = new CommonTracing.FunctionTimer(3, string.Format("Processing Binder: {0} - {1}", bpEngine.DataMgr.Binder.GetGeneralProp("binderID"), bpEngine.DataMgr.Binder.GetGeneralProp("binderName"))))
            {
                try
                {
                    // A failure is traced here and then rethrown to LaunchTheWizard, which traces
                    // it again and returns null.
                    bpEngine.ProcessDataForProtfolio();
                }
                catch(Exception ex)
                {
                    CommonTracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
                finally
                {
                    // The temporary workspace is cleaned up whether processing succeeds or throws.
                    // Errors from processing are traced and rethrown to the caller.
                    bpEngine.CleanupTempWorkspace();
                }
            }
        }
    }

    /// <summary>
    /// Binder Portfolio Data Manager
    /// </summary>
    public class PortfolioDataManager
    {
        #region Private Members
        /// <summary>
        /// The binder built in the constructor uses this same manager for its key prefixes, so
        /// writers and readers of the store share the same localized prefixes.
        /// </summary>
        private GaldalinResManager _resMgr =
            new GaldalinResManager("DalnoNix.Resources.ResourceFile1",
                         Assembly.GetExecutingAssembly());

        /// <summary>
        /// Created in the constructor and filled by PopulateProperties; it holds every property,
        /// workpaper and tab parsed from the XML.
        /// </summary>
        private BinderObject _binder;

        /// <summary>
        /// Rebuilt from scratch by InitializeSummaryValuesDictionary; each key names one summary
        /// field.
        /// </summary>
        private GaldalinDictionary collectionOfSummaryValues = new GaldalinDictionary();
        private List<CheckedItem> binderPropertiesList = new List<CheckedItem>();
        /// <summary>
        /// Only items with ItemChecked set add their names to the summary's index-columns value.
        /// </summary>
        private List<CheckedItem> binderIndexViewOptionsList = new List<CheckedItem>();
        /// <summary>
        /// Only checked items add their names to the summary's workpaper-options value.
        /// </summary>
        private List<CheckedItem> wpOptionList = new List<CheckedItem>();

        /// <summary>
        /// Maps the integer Type attribute of XML documents to workpaper types; Initialize fills
        /// it, and 28 is only the starting capacity.
        /// </summary>
        private Dictionary<int, DBAccessMgr.WorkpaperType> wpTypesDictionary = new Dictionary<int,DBAccessMgr.WorkpaperType>(28);

        //Files that should be copied but not converted
        private string[] _copyOnlyExtensions = {
                                                   "pdf",
                                                   "bmp",
                                                   "png",
                                                   "jpg",
                                                   "jpeg",
                                                   "gif",
                                                   "jfif",
                                                   "exif",
                                                   "tif",
                                                   "tiff",
                                                   "ppm",
                                                   "pgm",
                                                   "pbm",
                                                   "pnm",
                                                   "webp",
                                                   "tga",
                                                   "img",
                                                   "pcx",
                                                   "ecw",
                                                   "sid",
                                                   "cd5",
                                                   "fits",
                                                   "pgf",
                                                   "xcf",
                                                   "psd",
                                                   "psp",
                                                   "jpe",
                                                   "dib",
                                                   "ico",
                                                   "eps",
                                                   "pct",
                                                   "pict",
                                                   };
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the thread culture before the binder is built, so the prefixes the binder reads
        /// from resources match that culture.
        /// </summary>
        public PortfolioDataManager()
        {
            GaldalinResManager.SetThreadCulture();

            _binder = new BinderObject(_resMgr);
        }
        #endregion

        #region Public Property

        public string BindingDemo
        {
            get
            { return "Hello! demo...";}
        }

        public bool BindingDemoCheck { get; set; }

        public GaldalinResManager ResManager
        {
            get { return _resMgr; }
        }

        /// <summary>
        /// File extensions that should be copied but not converted
        /// </summary>
        public string[] CopyonlyExtensions
        {
            // Returns the field's array itself, so a change made through it shows up in this
            // instance. Entries are lower-case and have no leading dot.
            get { return _copyOnlyExtensions; }
        }

        /// <summary>
        /// In the summary, null is shown as "None", while an empty string stays empty.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// In the summary this value is prefixed with "&lt;BR&gt;", so it starts on a new line.
        /// </summary>
        public string FileName { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Must be set before Initialize, which hands it to PopulateProperties for parsing.
        /// </summary>
        public string BinderInfoXML { get; set; }

        public BinderObject Binder
        {
            get { return _binder; }
        }

        public List<CheckedItem> BinderPropertiesList
        {
            get { return binderPropertiesList; }
        }

        public List<CheckedItem> BinderIndexViewOptionsList
        {
            get { return binderIndexViewOptionsList; }
        }

        public List<CheckedItem> WPOptionList
        {
            get { return wpOptionList; }
        }

        public GaldalinDictionary SummaryValuesDictionary
        {
            get { return collectionOfSummaryValues; }
        }

        public Dictionary<int, DBAccessMgr.WorkpaperType> WpTypesDictionary
        {
            get { return wpTypesDictionary; }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Fills the type map and then parses the XML. Always returns true, because errors are only
        /// traced. A second call hits a duplicate key on the first Add, throws an ArgumentException
        /// that is traced, and skips the parsing.
        /// </summary>
        public bool Initialize()
        {
            bool retVal = true;
            try
            {
                // Steps the integer value one at a time from Query to Generic. Each value, named
                // or not, is added under its own number.
                for (DBAccessMgr.WorkpaperType wpType = DBAccessMgr.WorkpaperType.Query; wpType <= DBAccessMgr.WorkpaperType.Generic; wpType++)
                {
                    WpTypesDictionary.Add((int)wpType, wpType);
                }

                // kcSpreadSheet;
                WpTypesDictionary.Add(999,DBAccessMgr.WorkpaperType.kcSpreadsheet);

                // WPDocument:
                WpTypesDictionary.Add(1000, DBAccessMgr.WorkpaperType.WPDocument);

                // kcGroupDoc:
                WpTypesDictionary.Add(2000, DBAccessMgr.WorkpaperType.kcGroupDoc);

                // Lets an XML Type of -1 resolve to the enum value cast from -1 instead of failing
                // the lookup.
                WpTypesDictionary.Add(-1, (DBAccessMgr.WorkpaperType)(-1));

                // Parsing runs only after every Add above has succeeded; any earlier exception
                // skips it.
                Deserialize();
            }
            catch (Exception ex)
            {
                CommonTracing.GaldalinTrace.WriteException(ex); ;
            }
            return retVal;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds every summary value from the binder's current state. An exception partway
        /// through is traced and leaves only the entries added before it.
        /// </summary>
        public void InitializeSummaryValuesDictionary()
        {
            using (CommonTracing.FunctionTimer ft = new CommonTracing.FunctionTimer())
            {
                try
                {
                    // Clearing first lets the method run more than once without Add failing on
                    // keys that already exist.
                    SummaryValuesDictionary.Clear();
                    SummaryValuesDictionary.Add("ClientIDValue", Binder.GetGeneralProp("clientID"));
                    SummaryValuesDictionary.Add("ClientNameValue", Binder.GetGeneralProp("clientName"));
                    SummaryValuesDictionary.Add("BinderNameValue", Binder.GetGeneralProp("binderName"));
                    SummaryValuesDictionary.Add("BinderIDValue", Binder.GetGeneralProp("binderID"));
                    SummaryValuesDictionary.Add("BinderCurrentPeriodEndValue", Binder.GetGeneralProp("dueDate"));
                    SummaryValuesDictionary.Add("DateBinderPortfolioCreatedValue", Binder.GetGeneralProp("packageCreated"));

                    string binderProperties = string.Empty;
                    // Joins the names of checked items with "<BR>". For example, checked "A",
                    // unchecked "B" and checked "C" give "A<BR>C".
                    foreach (CheckedItem chkItem in BinderIndexViewOptionsList)
                    {
                        if (chkItem.ItemChecked)
                        {
                            if (binderProperties == string.Empty)
                            {
                                binderProperties = chkItem.Name;
                            }
                            else
                            {
                                binderProperties = binderProperties + "<BR>" + chkItem.Name;
                            }
                        }
                    }
                    SummaryValuesDictionary.Add("BinderIndexColumnsValue", binderProperties);

                    string wpList = string.Empty;
                    // Builds the same localized prefix plus colon that SetWorkpaper puts on its
                    // keys, so only workpaper entries pass the Contains test below.
                    string wpPrefix = string.Format("{0}:", ResManager.GetString("STR_WORKPAPER_TXT"));
                    // Entries come out in the dictionary's enumeration order, so the summary lists
                    // workpapers in that order.
                    foreach (string itemKey in Binder.BinderData.Keys)
                    {
                        // The "as" cast yields null for values that are not BinderDoc. The &&
                        // below reads IsSelected only after the key has passed the prefix test.
                        BinderDoc item = Binder.BinderData[itemKey] as BinderDoc;
                        // Tabs and unselected documents are left out of the workpaper list.
                        if (itemKey.Contains(wpPrefix) && item.IsSelected && !item.IsTab)
                        {
                            if (wpList == string.Empty)
                            {
                                // A non-empty index goes before the name. For example, Index "A1"
                                // and name "Cash" give "A1 Cash", while an empty index gives just
                                // "Cash".
                                if (item.Index != string.Empty)
                                {
                                    wpList = item.Index + " " + item.WpName;
                                }
                                else
                                {
                                    wpList = item.WpName;
                                }
                            }
                            else
                            {
                                if (item.Index != string.Empty)
                                {
                                    wpList = wpList + "<BR>" + item.Index + " " + item.WpName;
                                }
                                else
                                {
                                    wpList = wpList + "<BR>" + item.WpName;
                                }
                            }
                        }
                    }
                    SummaryValuesDictionary.Add("WorkpaperListValue", wpList);

                    string wpOptions = string.Empty;
                    foreach (CheckedItem chkItem in WPOptionList)
                    {
                        if (chkItem.ItemChecked)
                        {
                            if (wpOptions == string.Empty)
                            {
                                wpOptions = chkItem.Name;
                            }
                            else
                            {
                                wpOptions = wpOptions + "<BR>" + chkItem.Name;
                            }
                        }
                    }
                    SummaryValuesDictionary.Add("WorkpaperOptionsValue", wpOptions);

                    // A null FileName leaves the value as just "<BR>".
                    SummaryValuesDictionary.Add("FileNameValue", "<BR>" + FileName);
                    SummaryValuesDictionary.Add("PasswordValue", Password == null ? "None" : Password);
                }
                catch(Exception ex)
                {
                    CommonTracing.GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Adds a second catch around PopulateProperties, which already traces its own failures.
        /// </summary>
        private void Deserialize()
        {
            try
            {
                PopulateProperties();
            }
            catch (System.Exception ex)
            {
                CommonTracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Expects a root element holding binderPropertiesInfo, documentsList, specialTabsList and
        /// otherBinderInfo/kcRelated. Parsing stops at the first exception, and anything stored
        /// before it stays in the binder.
        /// </summary>
        private void PopulateProperties()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external resources such as DTDs or
                // external entities.
                doc.XmlResolver = null;
                doc.LoadXml(BinderInfoXML);

                // Child nodes whose names match none of the three groups below are ignored.
                XmlNodeList listGroups = doc.DocumentElement.SelectSingleNode("binderPropertiesInfo").ChildNodes;

                if (listGroups != null)
                {
                    foreach (XmlNode propertyNode in listGroups)
                    {
                        if (propertyNode.Name.CompareTo("generalProperties") == 0)
                        {
                            if (propertyNode.Attributes.Count > 0)
                            {
                                for (int i = 0; i < propertyNode.Attributes.Count; i++)
                                {
                                    XmlNode node = propertyNode.Attributes.Item(i);
                                    // Each attribute name becomes a property name. For example,
                                    // binderID="B7" is stored under the general prefix as
                                    // "prefix:binderID" with value "B7".
                                    Binder.SetGeneralProp(node.Name, node.Value);
                                }
                            }
                        }
                        else if (propertyNode.Name.CompareTo("periodProperties") == 0)
                        {
                            if (propertyNode.Attributes.Count > 0)
                            {
                                for (int i = 0; i < propertyNode.Attributes.Count; i++)
                                {
                                    XmlNode node = propertyNode.Attributes.Item(i);
                                    Binder.SetInformationProp(node.Name, node.Value);
                                }
                            }
                        }
                        else if (propertyNode.Name.CompareTo("informationProperties") == 0)
                        {
                            if (propertyNode.Attributes.Count > 0)
                            {
                                for (int i = 0; i < propertyNode.Attributes.Count; i++)
                                {
                                    XmlNode node = propertyNode.Attributes.Item(i);
                                    Binder.SetInformationProp(node.Name, node.Value);
                                }
                            }
                        }
                    }
                }

                // Each document must carry ID, Name, Index, Type and TabID. A missing one makes
                // GetNamedItem return null, and reading Value then throws, which ends parsing at
                // that document.
                listGroups = doc.DocumentElement.SelectSingleNode("documentsList").SelectNodes("document");

                if (listGroups != null)
                {
                    foreach (XmlNode docNode in listGroups)
                    {
                        BinderDoc item = new BinderDoc();
                        item.ID = docNode.Attributes.GetNamedItem("ID").Value;
                        item.WpName = docNode.Attributes.GetNamedItem("Name").Value;
                        item.Index = docNode.Attributes.GetNamedItem("Index").Value;
                        // A Type of exactly "1" marks the entry as a tab.
                        item.IsTab = docNode.Attributes.GetNamedItem("Type").Value.CompareTo("1") == 0;
                        item.TabGuid = docNode.Attributes.GetNamedItem("TabID").Value;
                        int docType = -1;
                        // A numeric Type is looked up in the type map: "999" gives kcSpreadsheet,
                        // and a number missing from the map throws KeyNotFoundException. A
                        // non-numeric Type leaves DocType unset.
                        if (int.TryParse(docNode.Attributes.GetNamedItem("Type").Value, out docType))
                        {
                            item.DocType = WpTypesDictionary[docType];
                        }

                        //
                        // Some doc types like kcGroupDocs don't have extensions.
                        //
                        XmlNode tmpNode = docNode.Attributes.GetNamedItem("Ext");
                        // Optional attributes overwrite the document's defaults only when they are
                        // present.
                        if (tmpNode != null)
                        {
                            item.Ext = tmpNode.Value;
                        }

						//
						// The doc may or may not have these..
						// 
						tmpNode = docNode.Attributes.GetNamedItem("locked");
						if (tmpNode != null)
						{
							// Equals is case-sensitive, so only "true" sets the flag, and "True"
							// leaves it false.
							item.IsLocked = tmpNode.Value.Equals("true");
						}

						tmpNode = docNode.Attributes.GetNamedItem("frozen");
						if (tmpNode != null)
						{
							item.IsFrozen = tmpNode.Value.Equals("true");
						}

						tmpNode = docNode.Attributes.GetNamedItem("modifiedAfterReviewed");
						if (tmpNode != null)
						{
							item.IsModifiedAfterReview = tmpNode.Value.Equals("true");
						}

						tmpNode = docNode.Attributes.GetNamedItem("preparedBy");
						if (tmpNode != null)
						{
							item.PreparedBy = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("reviewedBy");
						if (tmpNode != null)
						{
							item.ReviewedBy = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("reviewed2ndBy");
						if (tmpNode != null)
						{
							item.Reviewed2ndBy = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("reviewed3rdBy");
						if (tmpNode != null)
						{
							item.Reviewed3rdBy = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("reviewed4thBy");
						if (tmpNode != null)
						{
							item.Reviewed4thBy = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("fileModifiedDate");
						if (tmpNode != null)
						{
							item.FileModifiedDate = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("currentEditor");
						if (tmpNode != null)
						{
							item.CurrentEditor = tmpNode.Value;
						}

						tmpNode = docNode.Attributes.GetNamedItem("assignedTo");
						if (tmpNode != null)
						{
							item.AssignedTo = tmpNode.Value;
						}

                        // Stored under the workpaper prefix by ID, so a repeated ID replaces the
                        // earlier document.
                        Binder.SetWorkpaper(item.ID, item);
                    }
                }

				//
				// Special Tabs
				//
				listGroups = doc.DocumentElement.SelectSingleNode("specialTabsList").SelectNodes("specialTab");
				// Unlike documents, special tabs must have an Ext attribute, and each read here
				// throws if its attribute is missing.
				if (listGroups != null)
				{
					foreach (XmlNode docNode in listGroups)
					{
						BinderDoc item = new BinderDoc();
						item.ID = docNode.Attributes.GetNamedItem("ID").Value;
						item.WpName = docNode.Attributes.GetNamedItem("Name").Value;
						item.Index = docNode.Attributes.GetNamedItem("Index").Value;
						item.IsTab = docNode.Attributes.GetNamedItem("Type").Value.CompareTo("1") == 0;
						item.Ext = docNode.Attributes.GetNamedItem("Ext").Value;
						item.TabGuid = docNode.Attributes.GetNamedItem("TabID").Value;

						int docType = -1;
						if (int.TryParse(docNode.Attributes.GetNamedItem("Type").Value, out docType))
						{
							item.DocType = WpTypesDictionary[docType];
						}

						// Stored under the special-tab prefix, which keeps these entries separate
						// from workpapers that share the same ID.
						Binder.SetSpecialTab(item.ID, item);
					}
				}



				//
				// kcBinder Info
				//
				XmlNode infoNode = doc.DocumentElement.SelectSingleNode("otherBinderInfo").SelectSingleNode("kcRelated");
				// kcRelated and both of its attributes must exist; the flag is true only for the
				// exact string "true".
				Binder.IsKCBinder = infoNode.Attributes.GetNamedItem("isKCBinder").Value.CompareTo("true") == 0;
                Binder.KCBinderID = infoNode.Attributes.GetNamedItem("kcBinderID").Value;
            }
            catch (System.Exception ex)
            {
                CommonTracing.GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region BinderObject
        /// <summary>
        /// Keeps every general, period and information property, tab, special tab and workpaper in
        /// one dictionary. Each key is a localized category prefix, a colon and a name or ID.
        /// Setters replace any existing entry. Property getters return the value's text or an empty
        /// string, and object getters return null when the key is absent.
        /// </summary>
        public class BinderObject
        {
            #region Private data
            private GaldalinResManager _resManager;
            /// <summary>
            /// All categories share this dictionary, so its keys differ only by prefix, and
            /// InitializeSummaryValuesDictionary tells workpapers apart by that prefix.
            /// </summary>
            private Dictionary<string, object> binderDataDictionary = new Dictionary<string, object>();
            private string _portfolioPackageName = string.Empty;
            #endregion

            /// <summary>
            /// Defaults to not being a KC binder, with an empty KC binder ID, until
            /// PopulateProperties reads kcRelated.
            /// </summary>
            public BinderObject(GaldalinResManager resMgr)
                : base()
            {
                IsKCBinder = false;
                KCBinderID = string.Empty;
                _resManager = resMgr;
            }

            public string PortfolioPackageName
            {
                get { return _portfolioPackageName; }
                set { _portfolioPackageName = value; }
            }

            public bool IsKCBinder { get; set; }

            public string KCBinderID { get; set; }

            public Dictionary<string, object> BinderData
            {
                get { return binderDataDictionary; }
            }

            public string GetGeneralProp(string propertyName)
            {
                object retVal = null;

                // If the general prefix resolves to G, asking for "binderID" looks up the key
                // "G:binderID".
                string key = string.Format("{0}:{1}", _resManager.GetString("CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL"), propertyName);

                if (BinderData.TryGetValue(key, out retVal))
                {
                    return retVal.ToString();
                }
                return string.Empty;
            }

            public void SetGeneralProp(string propertyName, object value)
            {
                string key = string.Format("{0}:{1}", _resManager.GetString("CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL"), propertyName);

                // Removing and then adding replaces any existing value, so a duplicate name never
                // makes Add throw.
                if (BinderData.ContainsKey(key))
                {
                    BinderData.Remove(key);
                }
                BinderData.Add(key, value);
            }

            /// <summary>
            /// Reads only entries stored under the period prefix, and returns an empty string when
            /// the key is absent.
            /// </summary>
            public string GetPeriodProp(string propertyName)
            {
                object retVal = null;

                string key = string.Format("{0}:{1}", _resManager.GetString("CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_PERIODS"), propertyName);

                if (BinderData.TryGetValue(key, out retVal))
                {
                    return retVal.ToString();
                }
                return string.Empty;
            }

            public void SetPeriodProp(string propertyName, object value)
            {
                string key = string.Format("{0}:{1}", _resManager.GetString("CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_PERIODS"), propertyName);

                if (BinderData.ContainsKey(key))
                {
                    BinderData.Remove(key);
                }
                BinderData.Add(key, value);
            }

            /// <summary>
            /// Both periodProperties and informationProperties attributes from the XML end up under
            /// this prefix.
            /// </summary>
            public string GetInformationProp(string propertyName)
            {
                object retVal = null;

                string key = string.Format("{0}:{1}", _resManager.GetString("CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_INFORMATION"), propertyName);

                if (BinderData.TryGetValue(key, out retVal))
                {
                    return retVal.ToString();
                }
                return string.Empty;
            }

            public void SetInformationProp(string propertyName, object value)
            {
                string key = string.Format("{0}:{1}", _resManager.GetString("CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_INFORMATION"), propertyName);

                if (BinderData.ContainsKey(key))
                {
                    BinderData.Remove(key);
                }
                BinderData.Add(key, value);
            }

            /// <summary>
            /// Returns the stored object under the tab prefix, or null when no tab has that ID.
            /// </summary>
            public object GetTab(string id)
            {
                object retVal = null;

                string key = string.Format("{0}:{1}", _resManager.GetString("STR_TAB_TXT"), id);
                BinderData.TryGetValue(key, out retVal);

                return retVal;
            }

            public void SetTab(string id, object value)
            {
                string key = string.Format("{0}:{1}", _resManager.GetString("STR_TAB_TXT"), id);

                if (BinderData.ContainsKey(key))
                {
                    BinderData.Remove(key);
                }
                BinderData.Add(key, value);
            }

			/// <summary>
			/// Returns the stored object under the special-tab prefix, or null when the ID is
			/// absent.
			/// </summary>
			public object GetSpecialTab(string id)
            {
                object retVal = null;

                string key = string.Format("{0}:{1}", _resManager.GetString("STR_SPECIAL_TAB_TXT"), id);
                BinderData.TryGetValue(key, out retVal);

                return retVal;
            }

			public void SetSpecialTab(string id, object value)
            {
                string key = string.Format("{0}:{1}", _resManager.GetString("STR_SPECIAL_TAB_TXT"), id);

                if (BinderData.ContainsKey(key))
                {
                    BinderData.Remove(key);
                }
                BinderData.Add(key, value);
            }

            /// <summary>
            /// Returns the stored BinderDoc, or null when no workpaper has that ID. Callers must
            /// cast the result.
            /// </summary>
            public object GetWorkpaper(string id)
            {
                object retVal = null;

                string key = string.Format("{0}:{1}", _resManager.GetString("STR_WORKPAPER_TXT"), id);
                BinderData.TryGetValue(key, out retVal);

                return retVal;
            }

            /// <summary>
            /// The key it builds matches the prefix test in InitializeSummaryValuesDictionary,
            /// which is how workpapers reach the summary list.
            /// </summary>
            public void SetWorkpaper(string id, object value)
            {
                string key = string.Format("{0}:{1}", _resManager.GetString("STR_WORKPAPER_TXT"), id);

                if (BinderData.ContainsKey(key))
                {
                    BinderData.Remove(key);
                }
                BinderData.Add(key, value);
            }
        }
        #endregion
    }
}
