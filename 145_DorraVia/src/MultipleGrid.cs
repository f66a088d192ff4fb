/*
 * Lets the user review and edit the options of a set of selected workpapers (index, name, tab,
 * roll forward, replacement file, responses and keep/merge flags) held in an XmlDocument, then
 * writes the edits back into that same document. The constructor normalises the DOM text in place
 * and detects whether option elements are present. Load reads the DOM into a schema-typed DataSet
 * bound to the grid, fills the drop-down lists, and runs three stored procedures in turn to get
 * the bin database, the tab tree and the binder's existing documents. While the user edits,
 * CustomRowCellEdit picks a drop-down for each row, ShowingEditor refuses edits that the row's
 * type or flags forbid, RowCellStyle grays the same cells, and change handlers carry a
 * roll-forward choice into dependent cells. OK runs ValidateWPIndexAndName against tabs, binder
 * documents and the other grid rows before it serialises the DataSet back into the DOM.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.DataAccess;
using DorraVia.Helper;
using DorraVia.Helper.Messages;
using DorraVia.Helper.Resources;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace DorraVia
{
    public partial class MultipleGrid : Form, IMessageFilter
    {
        #region Declaration
        //Guid constant for Unfiled workpapers. This Guid have to match with the same GUID in SPUI.Admin.MultipleTab form
        private Guid GUID_UNFILED_WORKPAPERS = new Guid("D0AFCF60-7D0E-11D2-BAA8-0020AF740601");

        //XML DOM of the workpapers selected to be added into the binder.
        private XmlDocument m_xmlDocSelectedWPs = new XmlDocument();

        /// <summary>
        /// Shared data-access object. Load runs all three stored procedures through it against its
        /// LocalDBServer, and ValidateDataSet asks it for the current user's GUID and whether that
        /// user holds the binder rights that unlock roll-forward and keep answer/comment options.
        /// </summary>
        private DBAccessMgr m_dbAccessMgr = new DBAccessMgr();

        //Binder guid.  If the user selects a binder from the existing binder list, this is the guid of the binder they selected.
        //If the user selects or creates a new binder, this is a null GUID.
        private string m_strBinderGUID = string.Empty;

        //Last financial reporting description guid.  Only applies to AE, not TE.
        private string m_strLFRGUID = string.Empty;

        //Multiple Workpaper Template Path
        private string m_strWPTemplatePath = string.Empty;

        //Data set containing the workpapers (row) and its properties (columns).
        private DataSet m_dataSetSelectedWPs = new DataSet();

        /// <summary>
        /// Ordinals 0 to 4 match the VisibleIndex values the designer gives Index, Workpaper Name,
        /// Tab Location, Roll Forward and Replace File With; COL_COUNT is the number of those five
        /// leading columns.
        /// </summary>
        private const int COL_WPINDEX = 0;
        private const int COL_WORKPAPER_NAME = 1;
        private const int COL_TAB_LOCATION = 2;
        private const int COL_ROLL_FORWARD = 3;
        private const int COL_REPLACE_FILE_WITH = 4;
        private const int COL_COUNT = 5;

        /// <summary>
        /// Public so the bulk-edit dialogs can be flagged the same way. While it is true,
        /// PreFilterMessage ignores F1 for this form; buttonProperty_Click sets it around the modal
        /// child dialog.
        /// </summary>
        public bool m_bEditOpen = false;
        /// <summary>
        /// True when the first selectedWP element carries any of the eight option elements (see
        /// CheckForNewXMLFormat). When it is false, EnableResizeColumns hides the KT and overwrite
        /// columns and never attaches the ShowingEditor and RowCellStyle handlers, so no cell
        /// locking or graying happens at all.
        /// </summary>
        private bool m_newXMLFormat = false;

        //Bin database name returned from the database.
        private string m_strBinDBName = string.Empty;

        /// <summary>
        /// Filled by USP_Doc_Info with the documents already in the binder. ValidateWPIndexAndName
        /// matches its indx and name columns ignoring case, and reads its deleted and locked
        /// columns to decide whether an overwrite may go ahead.
        /// </summary>
        private DataSet m_dataSetWPsInBinder = new DataSet();

        /// <summary>
        /// First receives the bin database row from USP_Admin_BinSelByBinder and is then passed to
        /// USP_TabInfo. After that call, LoadTabs and the index/name check read its Tables[0] as
        /// tab rows with ParentTab, Tab, TabIndex, Name and deleted columns.
        /// </summary>
        private DataSet m_TabDataSet = new DataSet();

        /// <summary>
        /// Whether the rows are all KT, all non-KT or mixed, as set by SetDisplayMode.
        /// EnableResizeColumns reads it in the new-format branch and hides the KT-tagged columns
        /// only for ONLYNONKT.
        /// </summary>
        private DisplayColumnMode m_DisplayMode;

        #endregion Declaration

        /// <summary>
        /// Built in the constructor over the DorraVia.Helper.Resources.Resources set of the
        /// executing assembly; SetCaptionText reads every localized caption through it.
        /// </summary>
        public Galdalin.CommonLibrary.GaldalinResManager resourceMgr = null;

        #region filter message for F1
        /// <summary>
        /// Application-wide filter registered in Load. Message 0x100 is the Win32 key-down message
        /// and the low 16 bits of WParam hold the virtual key, so F1 pressed while this form is the
        /// active form and no child edit dialog is open opens help topic 608.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            Keys wParam = (Keys)((int)m.WParam & 0xFFFF);
            if (m.Msg == 0x100 && wParam == Keys.F1 && !m_bEditOpen && ActiveForm == this)
            {
                Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 608);
            }
            // Returning false lets the key continue to its normal target even after help has been
            // opened.
            return false;
        }

        #endregion filter message for F1

        #region Public methods

        /// <summary>
        /// XML DOM of selected workpapers.
        /// </summary>
        public System.Xml.XmlDocument SelectedWPDOM
        {
            // Returns the instance that was passed to the constructor. After OK,
            // WriteGridSourceData has reloaded that object with the edited rows, so the caller can
            // read the result through either reference.
            get
            {
                return m_xmlDocSelectedWPs;
            }
            set
            {
                // A document set here before Load is what ReadGridSourceData reads, but it has not
                // gone through the constructor's format detection or ValidateXMLDoc normalisation.
                m_xmlDocSelectedWPs = value;
            }
        }

        #endregion Public methods

        #region Constructors / Destructors

        /// <summary>
        /// Order matters: InitializeComponent must create the controls before SetCaptionText
        /// overwrites their designer captions, and the DOM is normalised here so that Load later
        /// reads cleaned text into the DataSet. A null xmlDoc throws from this constructor, since
        /// the first use of it sits outside any try.
        /// </summary>
        public MultipleGrid(XmlDocument xmlDoc, string strBinderGUID, string strLFRGUID, string strWPTemplatePath)
        {
            using (new FunctionTimer())
            {
                InitializeComponent();
                GaldalinResManager.SetThreadCulture();

                // Resource names such as HEADING_CAPTION and COLUMN_WPINDEX_CAPTION are looked up
                // through this manager; the base name must match the embedded resource set for the
                // captions to load.
                resourceMgr = new GaldalinResManager("DorraVia.Helper.Resources.Resources",
                                              System.Reflection.Assembly.GetExecutingAssembly());

                //Store the selected workpapers DOM
                string str = xmlDoc.InnerXml;
                str = xmlDoc.OuterXml;
                // The caller's instance is kept by reference, not copied; ValidateXMLDoc edits it
                // in place now, and WriteGridSourceData later calls LoadXml on this same object.
                m_xmlDocSelectedWPs = xmlDoc;

                m_strBinderGUID = strBinderGUID;
                m_strLFRGUID = strLFRGUID;
                m_strWPTemplatePath = strWPTemplatePath;

                // Format detection reads the raw DOM. ValidateXMLDoc only rewrites the text of
                // elements already present and adds none, so running it second does not change
                // which elements the detection saw.
                this.CheckForNewXMLFormat();
                this.ValidateXMLDoc(m_xmlDocSelectedWPs);

                // Captions are set once here; switching the thread culture after construction does
                // not relabel the form.
                this.SetCaptionText();
            }
        }

        #endregion Constructors / Destructors        

        #region Methods

        /// <summary>
        /// Doubles every single quote so a value can sit inside the quoted procedure arguments
        /// built in Load, e.g. a'b becomes a''b. A null stays null, which string.Format renders as
        /// an empty string, giving ''.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs after the constructor. The lists come first, then the DataSet (SetDisplayMode needs
        /// its Tables[0]), then three stored procedures in sequence, since the second and third run
        /// in the bin database named by the first. A failing procedure shows an error and returns,
        /// which leaves the form open without the later steps; an exception instead closes the
        /// form.
        /// </summary>
        private void FormSelectedWPsProp_Load(object sender, EventArgs e)
        {
            // Registered on each load so F1 reaches PreFilterMessage while this form is active.
            Application.AddMessageFilter(this);
            using (new FunctionTimer())
            {
                try
                {
                    // The editor item lists are filled before the grid gets its data source, so
                    // CustomRowCellEdit has populated repositories to hand out as soon as rows are
                    // drawn.
                    this.PopulateRollForwardList();
                    this.PopulateResponsesList();

                    //Populate the data set.
                    ReadGridSourceData();

                    //Depending on the selected elements, set the grid to Display Mode
                    SetDisplayMode();

                    //1. get the bin database name
                    string strSQL = string.Format("USP_Admin_BinSelByBinder '{0}','{1}'", QuoteSqlValue(m_strBinderGUID), QuoteSqlValue(m_strLFRGUID));
                    string strErrorMsg = string.Empty;
                    // A fresh DataSet on every load, so tab rows from an earlier run are never
                    // mixed into this one.
                    m_TabDataSet = new DataSet();

                    TreeNode tempNode = new TreeNode();

                    GaldalinTrace.WriteLine("Execute USP_Admin_BinSelByBinder");
                    // The first procedure runs in the LocalAdmin database. A false result from
                    // ExecuteGenericSQL is treated as failure, and its error text goes both to the
                    // trace and to the message box.
                    if (!(m_dbAccessMgr.ExecuteGenericSQL(m_dbAccessMgr.LocalDBServer, "LocalAdmin", strSQL, ref m_TabDataSet, out strErrorMsg)))
                    {
                        string str = string.Format("Unable to execute USP_Admin_BinSelByBinder.  {0}", strErrorMsg);
                        GaldalinTrace.WriteLine(str);
                        KtMessageBox.ShowError(str);
                        return;
                    }
                    // Reads the first row of the first table. An empty result throws, and the
                    // catch below turns that into an error message and Close.
                    m_strBinDBName = m_TabDataSet.Tables[0].Rows[0]["BinDBName"].ToString();
                    // An empty name would leave the next two procedure calls with no database to
                    // run in, so loading stops here.
                    if (m_strBinDBName.Length < 1)
                    {
                        string msg = "Invalid bin database name.";
                        GaldalinTrace.WriteLine(msg);
                        KtMessageBox.ShowError(msg);
                        return;
                    }

                    //2. get the tab information
                    strSQL = string.Format("USP_TabInfo '{0}','{1}'", QuoteSqlValue(m_strBinderGUID), QuoteSqlValue(m_strLFRGUID));
                    GaldalinTrace.WriteLine("Execute USP_TabInfo");
                    // USP_TabInfo runs in the bin database just found, using the same binder and
                    // LFR arguments as the first call.
                    if (!m_dbAccessMgr.ExecuteGenericSQL(m_dbAccessMgr.LocalDBServer, m_strBinDBName, strSQL, ref m_TabDataSet, out strErrorMsg))
                    {
                        string str = string.Format("Unable to execute USP_TabInfo.  {0}", strErrorMsg);
                        GaldalinTrace.WriteLine(str);
                        KtMessageBox.ShowError(str);
                        return;
                    }

                    //add "Unfiled workpaper tab to the tree.
                    tempNode.Text = Resources.TAB_UNFILED_WORKPAPERS;
                    // The unfiled node's Tag is a GUID like every loaded tab, so QueryResultValue
                    // and SelectTreeNode handle it the same way as any other node.
                    tempNode.Tag = GUID_UNFILED_WORKPAPERS;
                    treeViewTabLocation.Nodes.Add(tempNode);
                    // Guid.Empty starts the recursion at the tabs whose ParentTab is the empty
                    // GUID, i.e. the top level of the tree.
                    LoadTabs(m_TabDataSet.Tables[0].Rows, Guid.Empty, null);
                    // Sorting after loading orders every level by node text, so the unfiled node
                    // lands among the tabs in alphabetical order rather than staying first.
                    treeViewTabLocation.Sorted = true;
                    // Clears any selection so the first QueryPopUp starts with no highlighted
                    // node.
                    treeViewTabLocation.SelectedNode = null;

                    //3. get all the doc info
                    strSQL = string.Format("USP_Doc_Info '{0}','{1}'", QuoteSqlValue(m_strBinderGUID), QuoteSqlValue(m_strLFRGUID));
                    GaldalinTrace.WriteLine("Execute USP_Doc_Info");
                    // Documents go to m_dataSetWPsInBinder, kept apart from the tab data that
                    // ValidateWPIndexAndName checks separately.
                    if (!m_dbAccessMgr.ExecuteGenericSQL(m_dbAccessMgr.LocalDBServer, m_strBinDBName, strSQL, ref m_dataSetWPsInBinder, out strErrorMsg))
                    {
                        string str = string.Format("Unable to execute USP_Doc_Info.  {0}", strErrorMsg);
                        GaldalinTrace.WriteLine(str);
                        KtMessageBox.ShowError(str);
                        return;
                    }

                    // Column visibility and the ShowingEditor/RowCellStyle hookup depend on
                    // m_newXMLFormat and m_DisplayMode, so this call must follow SetDisplayMode
                    // and the binding of the data source.
                    this.EnableResizeColumns();
                    gridViewSelectedWPs.OptionsMenu.EnableColumnMenu = false;
                    // ContainsKCWp scans the bound grid rows, so the KC warning can only be
                    // decided after ReadGridSourceData.
                    if (this.ContainsKCWp())
                    {
                        labelWarning.Text = MessageResources.Msg_KC_Workpaper_Interdependent_Warning;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Fills the two responses editors. The full list offers three choices. The N/A list has
        /// one item whose text is the N/A resource but whose stored value is RSP_USE_RFS, so a row
        /// shown as N/A still keeps the same default value that ValidateDataSet writes into blank
        /// cells.
        /// </summary>
        private void PopulateResponsesList()
        {
            try
            {
                // Each ImageComboBoxItem pairs localized text with the constant in string form,
                // which is the form the row stores; -1 means the item has no image.
                this.repositoryItemImageComboBoxResponses.Items.AddRange(new object[] {
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RSP_USE_RFS, 
                                                                          ConstValues.RSP_USE_RFS.ToString(), -1),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RSP_KP_ARSP, 
                                                                          ConstValues.RSP_KP_ARSP.ToString(), -1),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RSP_RST_ARSP, 
                                                                          ConstValues.RSP_RST_ARSP.ToString(), -1)
                });
                this.repositoryItemImageComboBoxNAResponses.Items.AddRange(new object[] {
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RSP_NA, 
                                                                         ConstValues.RSP_USE_RFS.ToString(), -1)
                });
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Builds seven roll-forward drop-downs that differ only in which options they offer, from
        /// four choices down to one. Every item value is the constant as a string, matching the
        /// text stored in the rollForward column, and the shared SelectedIndexChanged handler
        /// converts the chosen value back with Convert.ToInt32.
        /// </summary>
        private void PopulateRollForwardList()
        {
            try
            {
                // The general four-option list ends with replace-with-placeholder; the KT list
                // below swaps that last option for replace-with-KT, and the NotRF variants drop
                // do-not-roll-forward.
                this.repositoryItemImageComboBoxRollForward.Items.AddRange(new object[] {
                                                                                            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_DO_NOT_RF, 
                                                                                                                                                  ConstValues.RF_DO_NOT_RF.ToString(), -1),
                                                                                            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                                  ConstValues.RF_INCLUDE_IN_RF.ToString(),
                                                                                                                                                  -1),
                                                                                            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_IN_RF,
                                                                                                                                                  ConstValues.RF_REPLACE_IN_RF.ToString(),
                                                                                                                                                  -1),
                                                                                            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_WITH_PLACEHOLDER, 
                                                                                                                                                  ConstValues.RF_REPLACE_WITH_PLACEHOLDER.ToString(),
                                                                                                                                                  -1)});
                // For Keep together Workpaper
                this.repositoryItemImageComboBoxForKT.Items.AddRange(new object[] {
                                                                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_DO_NOT_RF, 
                                                                                                                                          ConstValues.RF_DO_NOT_RF.ToString(), -1),
                                                                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                          ConstValues.RF_INCLUDE_IN_RF.ToString(), -1),
                                                                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_IN_RF, 
                                                                                                                                          ConstValues.RF_REPLACE_IN_RF.ToString(), -1),
                                                                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_WITH_KT, 
                                                                                                                                          ConstValues.RF_REPLACE_WITH_KT.ToString(), -1)
                                                                                  });

                // for manual workpapers
                this.repositoryItemImageListforManualWp.Items.AddRange(new object[] {
                                                                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_DO_NOT_RF, 
                                                                                                                                          ConstValues.RF_DO_NOT_RF.ToString(), -1),
                                                                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                          ConstValues.RF_INCLUDE_IN_RF.ToString(), -1)
                                                                                   });

                // for manual workpapers when RF cannot be set (e.g. Closing Binder) 
                this.repositoryItemListWMNotRF.Items.AddRange(new object[] {
                                                                                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                      ConstValues.RF_INCLUDE_IN_RF.ToString(), -1),
                                                                                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_IN_RF, 
                                                                                                                                      ConstValues.RF_REPLACE_IN_RF.ToString(), -1),
                                                                                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_WITH_PLACEHOLDER, 
                                                                                                                                      ConstValues.RF_REPLACE_WITH_PLACEHOLDER.ToString(),
                                                                                                                                      -1)
                                                                            });
                // for KT when disableDoNotIncludeInRF attribute is set to true
                this.repositoryItemListKTNotRF.Items.AddRange(new object[] {
                                                                                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                      ConstValues.RF_INCLUDE_IN_RF.ToString(), -1),
                                                                                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_IN_RF, 
                                                                                                                                      ConstValues.RF_REPLACE_IN_RF.ToString(), -1),
                                                                                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_WITH_KT, 
                                                                                                                                      ConstValues.RF_REPLACE_WITH_KT.ToString(), -1)
                                                                           });
                // for KC workpapers
                this.repositoryItemListKCWP.Items.AddRange(new object[] {
                                                                            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                  ConstValues.RF_INCLUDE_IN_RF.ToString(), -1),
                                                                            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_REPLACE_WITH_LKCC, 
                                                                                                                                  ConstValues.RF_REPLACE_WITH_LKCC.ToString(), -1)
                                                                        });
            
                // for manual workpapers when RF cannot be set (e.g. Closing Binder)
                this.repositoryItemListManualNotRF.Items.AddRange(new object[] {
                                                                                   new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resources.RF_INCLUDE_IN_RF, 
                                                                                                                                         ConstValues.RF_INCLUDE_IN_RF.ToString(), -1)
                                                                               });
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Only the first selectedWP child is inspected; if it has any of the eight option
        /// elements, the whole document is treated as the new format. A root with children but none
        /// named selectedWP makes SelectSingleNode return null, the next call throws, and the catch
        /// reports it, sets false and closes the form.
        /// </summary>
        private void CheckForNewXMLFormat()
        {
            try
            {
                if (m_xmlDocSelectedWPs != null && m_xmlDocSelectedWPs.DocumentElement.ChildNodes.Count > 0)
                {
                    XmlNode node = m_xmlDocSelectedWPs.DocumentElement.SelectSingleNode("selectedWP");
                    if (node.SelectSingleNode("overwrite") == null &&
                         node.SelectSingleNode("MergeRowCustomizations") == null &&
                         node.SelectSingleNode("KeepProgramSteps") == null &&
                         node.SelectSingleNode("KeepCustomProgramSteps") == null &&
                         node.SelectSingleNode("KeepModifiedProgramSteps") == null &&
                         node.SelectSingleNode("keepAnswers") == null &&
                        node.SelectSingleNode("keepComments") == null &&
                        node.SelectSingleNode("mergePriorRowCustomization") == null)
                    {
                        m_newXMLFormat = false;
                    }
                    else
                    {
                        m_newXMLFormat = true;
                    }
                }
                else
                {
                    m_newXMLFormat = false;
                }
            }
            catch (Exception exc)
            {

                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                m_newXMLFormat = false;
                this.Close();
            }
        }

        /// <summary>
        /// Read the XML DOM and store it to DataSet.
        /// </summary>
        private void ReadGridSourceData()
        {
            try
            {
                // The schema from the WPSchema resource is loaded before the data, so ReadXml maps
                // the DOM onto the columns the schema defines instead of inferring them; Tables[0]
                // is the table the grid and every helper below read.
                XmlNodeReader reader = new XmlNodeReader(m_xmlDocSelectedWPs);
                //Read XML DOM into the DataSet.
                System.IO.StringReader schema = new System.IO.StringReader(Resources.WPSchema);
                m_dataSetSelectedWPs.ReadXmlSchema(schema);
                m_dataSetSelectedWPs.ReadXml(reader);
                schema.Close();
                schema.Dispose();

                // With no table there is nothing to bind, so the dialog reports it and closes.
                if (m_dataSetSelectedWPs.Tables.Count < 1)
                {
                    KtMessageBox.ShowError("No workpaper selected");
                    this.Close();
                    return;
                }
                //Validate the Dataset to check for missing values
                ValidateDataSet(m_dataSetSelectedWPs);

                //Grid will contain the view of the data
                gridControlSelectedWPs.DataSource = m_dataSetSelectedWPs.Tables[0];
            }
            catch (Exception exc)
            {

                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Normalises the text of option elements in every selectedWP node in place, before the
        /// DataSet is built. Blank booleans get a default and non-blank values are lower-cased,
        /// e.g. True becomes true; blank rollForward and generate-option values become 0. Only
        /// elements already present are touched; ValidateDataSet fills the missing ones later. An
        /// exception is reported and ends the pass at that point, leaving later nodes as they were.
        /// </summary>
        private void ValidateXMLDoc(System.Xml.XmlDocument pDOC)
        {
            try
            {
                //Get a list of "selectedWP" nodes
                XmlNodeList wpNodeList = pDOC.DocumentElement.SelectNodes("selectedWP");

                string elementValue = null;

                //For each selectedwp element, for each attribute item, check if the values are faulty
                foreach (XmlNode node in wpNodeList)
                {
                    // Set only when the first attribute is the dot-extension attribute and its
                    // value is one of six Excel extensions, compared case-sensitively here.
                    Boolean bIsDotXlsType = false;

                    //This block is for the existing workpapers that were created before wpDotExt attribute was added
                    if (node.Attributes[0].Name == ConstValues.xmlAttrNameWPDotExt)
                    {
                        string tempDotExt = "";
                        tempDotExt = node.Attributes[0].Value;
                        if (tempDotExt == ".xlsx" ||
                                tempDotExt == ".xlt" ||
                                tempDotExt == ".xls" ||
                                tempDotExt == ".xltx" ||
                                tempDotExt == ".xltm" ||
                                tempDotExt == ".xlsm")
                        {
                            bIsDotXlsType = true;
                        }
                    }

                    //For each attribute item, check if the values are faulty
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        //if file is either xls, xlt, xlsm, xlsx, xltx, xltm then certain values are needed, otherwise various values are just not needed at all
                        //Check for the overwrite value
                        if (childNode.Name == ConstValues.xmlAttrNameWPOverwrite ||
                            childNode.Name == ConstValues.xmlAttrNameKeepAnswers ||
                            childNode.Name == ConstValues.xmlAttrNameKeepComments ||
                            childNode.Name == ConstValues.xmlAttrNameMergePriorRowCustomization)
                        {
                            // Overwrite, keep answers, keep comments and merge prior row
                            // customisation default to false when blank. This test stands apart
                            // from the else-if chain below, so these names are also tested against
                            // the later branches, which none of them match.
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                elementValue = ConstValues.XML_FALSE;
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }

                        //Check for Merge Row Customizations
                        if (childNode.Name == ConstValues.xmlAttrNameMergeRowCust ||
                            childNode.Name == ConstValues.xmlAttrNameKeepProgSteps ||
                            childNode.Name == ConstValues.xmlAttrNameKeepCustProgSteps ||
                            childNode.Name == ConstValues.xmlAttrNameKeepModProgSteps)

                        {
                            // Program-step and row-customisation flags default by file kind: blank
                            // becomes false for an Excel file and true for any other, so a
                            // non-Excel workpaper keeps its steps unless the DOM says otherwise.
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                if (bIsDotXlsType)
                                {
                                    elementValue = ConstValues.XML_FALSE;
                                }
                                else
                                {
                                    elementValue = ConstValues.XML_TRUE;
                                }
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }
                        else if (childNode.Name == ConstValues.xmlAttrNameWPRollForward)
                        {
                            //Check for the roll forward value
                            elementValue = childNode.InnerText;
                            if (elementValue == null ||
                               elementValue.Trim() == string.Empty)
                            {
                                // Blank roll forward becomes 0, so the later Convert.ToInt32 calls
                                // on this cell do not fail on an empty string.
                                childNode.InnerText = "0";
                            }
                        }
                        else if (childNode.Name == ConstValues.xmlAttrNameWPGenerateOption)
                        {
                            //Check for the respones value
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                // Blank responses also become 0; ValidateDataSet only replaces
                                // values still empty after this pass.
                                childNode.InnerText = "0";
                            }
                        }
                        else if (childNode.Name == ConstValues.xmlAttrNameCanSetRFOptions)
                        {
                            // Blank permission flags default to true here; ValidateDataSet queries
                            // user rights only when the element is missing and the column is
                            // therefore empty.
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                elementValue = ConstValues.XML_TRUE;
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }
                        else if (childNode.Name == ConstValues.xmlAttrNameDisableRFNotRF)
                        {
                            // The disable flags in this and the next branches default to false, so
                            // a blank value leaves roll forward, overwrite and tab location
                            // governed only by the type rules.
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                elementValue = ConstValues.XML_FALSE;
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }
                        else if (childNode.Name == ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions)
                        {
                            // Keep answer/comment permission, like the roll-forward one above,
                            // defaults to true when the element exists but is blank.
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                elementValue = ConstValues.XML_TRUE;
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }
                        else if (childNode.Name == ConstValues.xmlAttrNameDisableOverwrite)
                        {
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                elementValue = ConstValues.XML_FALSE;
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }

                        else if (childNode.Name == ConstValues.xmlAttrNameDisableTab)
                        {
                            elementValue = childNode.InnerText;
                            if (elementValue == null || elementValue.Trim() == string.Empty)
                            {
                                elementValue = ConstValues.XML_FALSE;
                            }
                            else
                            {
                                elementValue = elementValue.ToLower();
                            }
                            childNode.InnerText = elementValue;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Second pass over the bound table. It fills values still empty after ValidateXMLDoc,
        /// mostly for elements absent from the DOM, and derives the per-row permission flags. Rows
        /// are handled in table order, and the local status carries the roll-forward permission
        /// result into the keep answer/comment decision for the same row. An exception ends the
        /// loop for the remaining rows and is only reported.
        /// </summary>
        private void ValidateDataSet(System.Data.DataSet pDataSet)
        {
            try
            {
                System.Data.DataTable table = pDataSet.Tables[0];
                object tempObj = null;
                Boolean status = true;

                //Check for the roll forward and responses value
                foreach (System.Data.DataRow row in table.Rows)
                {

                    // Blank responses fall back to RSP_USE_RFS, stored as text like the other
                    // option values.
                    tempObj = row[ConstValues.xmlAttrNameWPGenerateOption];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameWPGenerateOption] = ConstValues.RSP_USE_RFS.ToString();
                    }

                    //This block is for the existing workpapers that were created before wpDotExt attribute was added
                    string wpType = row[ConstValues.xmlAttrNameWPType].ToString();
                    string dotExt = row[ConstValues.xmlAttrNameWPDotExt].ToString();
                    if (string.Compare(dotExt, ".xls", true) == 0 ||
                            string.Compare(dotExt, ".xlt", true) == 0 ||
                            string.Compare(dotExt, ".xlsx", true) == 0 ||
                            string.Compare(dotExt, ".xltx", true) == 0 ||
                            string.Compare(dotExt, ".xltm", true) == 0 ||
                            string.Compare(dotExt, ".xlsm", true) == 0)
                    {
                        // An Excel KC workpaper is forced to include-in-roll-forward whatever the
                        // DOM said; ShowingEditor then keeps its program-step and responses cells
                        // locked.
                        if (string.Compare(wpType, ConstValues.KCWP_WPTYPE, true) == 0)
                        {
                            row[ConstValues.xmlAttrNameWPRollForward] = ConstValues.RF_INCLUDE_IN_RF.ToString();
                        }
                    }

                    //now check for each element
                    tempObj = row[ConstValues.xmlAttrNameWPOverwrite];
                    // Each option flag below defaults to the false constant when empty, so the
                    // Convert.ToBoolean reads in ShowingEditor and RowCellStyle get a parsable
                    // value.
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameWPOverwrite] = ConstValues.XML_FALSE;
                    }
                    
                    tempObj = row[ConstValues.xmlAttrNameMergeRowCust];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameMergeRowCust] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameKeepProgSteps];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameKeepProgSteps] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameKeepCustProgSteps];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameKeepCustProgSteps] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameKeepModProgSteps];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameKeepModProgSteps] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameKeepAnswers];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameKeepAnswers] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameKeepComments];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameKeepComments] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameMergePriorRowCustomization];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameMergePriorRowCustomization] = ConstValues.XML_FALSE;
                    }

                    // Roll-forward permission: a stored value is trusted, and only an empty one
                    // triggers a rights query.
                    tempObj = row[ConstValues.xmlAttrNameCanSetRFOptions];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        // The binder GUID string is parsed here, so a value that is not a GUID
                        // throws and stops the loop. A denial also writes the string True into the
                        // responses-disable column, which ShowingEditor and RowCellStyle compare
                        // against literally.
                        Guid user = Guid.Empty;
                        user = m_dbAccessMgr.CurrentUserGuid;
                        Guid BinderGuid = new Guid(m_strBinderGUID);
                        status = m_dbAccessMgr.IsUserAuthorized(user, BinderGuid, DBAccessMgr.UserRightCategory.BindersMetaData,
                                                                        DBAccessMgr.UserRight.BindersAllow_UpdateRollforwardOptionsOnImport);
                        if (status)
                        {
                            row[ConstValues.xmlAttrNameCanSetRFOptions] = ConstValues.XML_TRUE;
                        }
                        else
                        {
                            row[ConstValues.xmlAttrNameCanSetRFOptions] = ConstValues.XML_FALSE;
                            row[ConstValues.xmlAttrNameResponsesDisable] = "True";
                        }
                    }
                    else
                    {
                        // A stored flag goes through Convert.ToBoolean, so only true or false in
                        // any case will parse; a stored false still disables responses.
                        status = Convert.ToBoolean(tempObj);
                        if (!(status))
                        {
                            row[ConstValues.xmlAttrNameResponsesDisable] = "True";
                        }
                    }

                    tempObj = row[ConstValues.xmlAttrNameDisableRFNotRF];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                            row[ConstValues.xmlAttrNameDisableRFNotRF] = ConstValues.XML_FALSE;
                        
                    }

                    // Keep answer/comment permission. When blank, a KT row gets true only if
                    // roll-forward rights were granted and the user also holds the KT keep-answer
                    // right; a non-KT row gets true, its KT columns being locked by ShowingEditor
                    // regardless. A stored value is kept unless roll-forward rights were refused,
                    // which forces false; e.g. stored true with CanSetRFOptions false ends as
                    // false.
                    tempObj = row[ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        //Check for KT workpaper in row first and then check for permissions
                        if (CheckForKTWpInRow(row))
                        {
                            if (status)
                            {
                                Guid user = Guid.Empty;
                                user = m_dbAccessMgr.CurrentUserGuid;
                                Guid BinderGuid = new Guid(m_strBinderGUID);
                                if (m_dbAccessMgr.IsUserAuthorized(user, BinderGuid, DBAccessMgr.UserRightCategory.BindersMetaData,
                                                                    DBAccessMgr.UserRight.BindersAllow_UpdateKeepAnswerAndCommentOptionForKTWPOnImport))
                                {
                                    row[ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions] = ConstValues.XML_TRUE;
                                }
                                else
                                {
                                    row[ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions] = ConstValues.XML_FALSE;
                                }
                            }
                            else
                            {
                                row[ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions] = ConstValues.XML_FALSE;
                            }
                        }
                        else
                        {
                            row[ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions] = ConstValues.XML_TRUE;
                        }
                    }
                    else
                    {
                        if (!(status))
                        {
                            row[ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions] = ConstValues.XML_FALSE;
                        }
                    }

                    // Disable flags default to false, leaving overwrite and tab location editable
                    // unless the type rules say otherwise.
                    tempObj = row[ConstValues.xmlAttrNameDisableOverwrite];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameDisableOverwrite] = ConstValues.XML_FALSE;
                    }

                    tempObj = row[ConstValues.xmlAttrNameDisableTab];
                    if (tempObj == null || tempObj.ToString() == string.Empty)
                    {
                        row[ConstValues.xmlAttrNameDisableTab] = ConstValues.XML_FALSE;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }
        /// <summary>
        /// Write the DataSet back into the XML DOM.
        /// </summary>
        private void WriteGridSourceData()
        {
            // Serialises the whole DataSet, including derived flags such as the responses-disable
            // value written by ValidateDataSet, and reloads that text into the caller's
            // XmlDocument, replacing its previous content. The element layout is whatever
            // DataSet.WriteXml produces for the schema's names. The form is then closed, and
            // buttonOK_Click assigns the OK result afterwards.
            try
            {
                System.IO.StringWriter writer = new System.IO.StringWriter();
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(writer);
                m_dataSetSelectedWPs.WriteXml(xmlWriter);
                xmlWriter.Flush();

                // LoadXml on the shared instance is what makes the edits visible to the caller;
                // assigning a new document to the field would not reach the caller's reference.
                m_xmlDocSelectedWPs.LoadXml(writer.ToString());

                Cursor.Current = Cursors.Default;

                this.Close();
            }
            catch (Exception exc)
            {                
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.Close();
            }
        }

        //Enable/Disable resizing based on conditions
        private void EnableResizeColumns()
        {
            try
            {
                if (m_xmlDocSelectedWPs == null) return;
                // Old format: the KT columns and the overwrite column are hidden and their widths
                // added to visible ones so the grid stays filled, e.g. with the designer widths
                // Workpaper Name becomes 99 + 56 + 56 = 211, Tab Location 80 + 56 = 136 and
                // Replace File With 95 + 70 - 15 = 150. No ShowingEditor or RowCellStyle handler
                // is attached in this branch.
                if (!m_newXMLFormat)
                {
                    foreach (GridColumn col in gridViewSelectedWPs.Columns)
                    {
                        if ((col.Tag != null && col.Tag.ToString() == "KT") || col.FieldName == ConstValues.FIELD_NACOLNAME_WPOVERWRITE)
                        {
                            col.Visible = false;
                        }
                    }

                    this.gridColumnWPName.Width = this.gridColumnWPName.Width + this.gridColumnOverwrite.Width +
                                                  this.gridColumnKeepAnswer.Width;
                    this.gridColumnTabLocation.Width = this.gridColumnTabLocation.Width + this.gridColumnKeepComment.Width;

                    this.gridColumnReplaceFileWith.Width = this.gridColumnReplaceFileWith.Width + this.gridColumnCustomization.Width - 15;
                }
                else
                {
                    // The same widening for an all-non-KT selection, with Tab Location at 80 + 56
                    // + 5 = 141; overwrite stays visible in the new format.
                    if (m_DisplayMode == DisplayColumnMode.ONLYNONKT)
                    {
                        foreach (GridColumn col in gridViewSelectedWPs.Columns)
                        {
                            if (col.Tag != null && col.Tag.ToString() == "KT")
                            {
                                col.Visible = false;
                            }
                        }
                        this.gridColumnWPName.Width = this.gridColumnWPName.Width + this.gridColumnOverwrite.Width +
                                                      this.gridColumnKeepAnswer.Width;
                        this.gridColumnTabLocation.Width = this.gridColumnTabLocation.Width + this.gridColumnKeepComment.Width + 5;
                    }
                    // KC columns are decided from the focused row at load time, not per row; when
                    // that row is not KC, the responses and program-step columns are hidden and no
                    // code here makes them visible again.
                    if (!CheckForKCWpInRow(gridViewSelectedWPs.FocusedRowHandle))
                    {
                        foreach (GridColumn col in gridViewSelectedWPs.Columns)
                        {
                            if (col.Tag != null && col.Tag.ToString() == "KC")
                            {
                                col.Visible = false;
                            }
                        }
                    }
                    // Handlers are attached here rather than in the designer, so cell locking and
                    // graying exist only for new-format documents.
                    gridViewSelectedWPs.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridViewSelectedWPs_ShowingEditor);
                    gridViewSelectedWPs.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewSelectedWPs_RowCellStyle);
                    // Hide replace with option for KC workpapers
                    foreach (GridColumn col in gridViewSelectedWPs.Columns)
                    {
                        // For a KC focused row, Replace File With and Overwrite are hidden as
                        // well, leaving KC rows with no file replacement or overwrite in the grid.
                        if (col.FieldName == ConstValues.FIELD_NACOLNAME_REPLACEFILE && CheckForKCWpInRow(gridViewSelectedWPs.FocusedRowHandle))
                        {
                            col.Visible = false;
                        }

                        if (col.FieldName == ConstValues.FIELD_NACOLNAME_WPOVERWRITE && CheckForKCWpInRow(gridViewSelectedWPs.FocusedRowHandle))
                        {
                            col.Visible = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Set the column display mode based on the selected WPs
        /// </summary>
        private void SetDisplayMode()
        {
            try
            {
                if (!m_newXMLFormat)
                {
                    m_DisplayMode = DisplayColumnMode.ONLYNONKT;
                }

                // Each row counts as KT when the type column is missing, its value is blank or it
                // equals the KT type; any other value counts as non-KT. Example: rows of type KT,
                // blank and KCWP give 2 and 1, so the mode is KTANDNONKT. An empty table gives 0
                // == 0 and ONLYKT; a non-numeric type throws, leaving the mode as it was.
                int affectedKTCount = 0;
                int affectedNonKTCount = 0;
                System.Data.DataTable table = m_dataSetSelectedWPs.Tables[0];

                foreach (System.Data.DataRow row in table.Rows)
                {
                    if (!(table.Columns.Contains(ConstValues.XML_ATTR_WORKPAPERTYPE)))
                    {
                        affectedKTCount = affectedKTCount + 1;
                    }
                    else if (row[ConstValues.XML_ATTR_WORKPAPERTYPE] == null || row[ConstValues.XML_ATTR_WORKPAPERTYPE].ToString() == string.Empty ||
                            Convert.ToInt32(row[ConstValues.XML_ATTR_WORKPAPERTYPE]) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KT))
                    {
                        affectedKTCount = affectedKTCount + 1;
                    }
                    else
                    {
                        affectedNonKTCount = affectedNonKTCount + 1;
                    }

                }
                if (affectedKTCount == table.Rows.Count)
                {
                    m_DisplayMode = DisplayColumnMode.ONLYKT;
                }
                else if (affectedNonKTCount == table.Rows.Count)
                {
                    m_DisplayMode = DisplayColumnMode.ONLYNONKT;
                }
                else
                {
                    m_DisplayMode = DisplayColumnMode.KTANDNONKT;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Scans visible grid rows 0 to RowCount-1 and stops at the first whose type text equals
        /// the KCWP value in integer form. Gives false when the type column is absent or any error
        /// occurs; its only use is to show the interdependency warning.
        /// </summary>
        private bool ContainsKCWp()
        {
            using (new FunctionTimer())
            {
                try
                {
                    Boolean doesContain = false;
                    if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                    {
                        int rowCount = this.gridViewSelectedWPs.RowCount;
                        for (int i = 0; i < rowCount; i++)
                        {
                            object workpaperType = gridViewSelectedWPs.GetRowCellValue(i, ConstValues.xmlAttrNameWPType);
                            if (workpaperType != null && workpaperType.ToString() == ((int)DBAccessMgr.WorkpaperType.KCWP).ToString())
                            {
                                doesContain = true;
                                break;
                            }
                        }
                    }
                    return doesContain;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
            }
        }

        /// <summary>
        /// Compares the row's type text with the KCWP number; a missing type column gives false. A
        /// null cell makes ToString throw, which is reported and yields false. Callers pass grid
        /// row handles, some obtained from visible indices through GetRowHandle.
        /// </summary>
        private bool CheckForKCWpInRow(int pRowHandle)
        {
            try
            {
                Boolean isKCWp = false;

                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    string workpaperType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPType).ToString();
                    if (workpaperType == ((int)DBAccessMgr.WorkpaperType.KCWP).ToString())
                    {
                        isKCWp = true;
                    }
                }
                else
                {
                    isKCWp = false;
                }
                return isKCWp;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        /// <summary>
        /// This checks within the given row in the datagrid, whether the wpType column
        /// has any KT value or not
        /// </summary>
        /// <returns>True - KT exists, False - KT doesn't exist</returns>
        private bool CheckForKTWpInRow(System.Data.DataRow pRow)
        {
            try
            {
                Boolean isKT = false;
                object workpaperType = null;
                // Treats a missing type column or a blank type as KT, the same rule SetDisplayMode
                // uses. This overload takes a DataRow so ValidateDataSet can use it on table rows;
                // a non-numeric type throws and gives false.
                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    workpaperType = pRow[ConstValues.xmlAttrNameWPType];
                    if (workpaperType == null || workpaperType.ToString() == string.Empty ||
                        Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KT))
                    {
                        isKT = true;
                    }
                }
                else
                {
                    isKT = true;
                }
                return isKT;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Roll-forward options are editable only when the row's CanSetRFOptions flag is true and
        /// its type is none of the eight listed types; a blank type passes. These are the same
        /// eight types that CheckTBType treats as TB types.
        /// </summary>
        private bool CheckForRFOption(int pRowHandle)
        {
            try
            {
                //disable roll forward options based on workpaper type
                object tempWPType = null;
                // Convert.ToBoolean parses the flag text that ValidateXMLDoc and ValidateDataSet
                // filled, so a blank value no longer reaches this point after loading.
                bool RFOption = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameCanSetRFOptions));
                if (RFOption && m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    tempWPType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPType);
                    if (tempWPType != null && tempWPType.ToString() != string.Empty)
                    {
                        // roll forward options cannot be set for these workpaper types
                        if (Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionUP) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LegalCurrYear) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LegalPerm)||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionNonUP)||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.TorontoTax)||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.TorontoLegal)||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CapitalTracking)||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Md5))
                        {
                            RFOption = false;
                        }
                    }
                }
                return RFOption;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Painting counterpart of ShowingEditor: it only colours cells gray, it does not block
        /// editing itself. It is called for every visible cell, so each helper call here repeats
        /// per cell; a later test can gray a cell that an earlier test left alone, never the
        /// reverse.
        /// </summary>
        private void gridViewSelectedWPs_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            try
            {
                // Roll forward and the four program-step columns are grayed when CheckForRFOption
                // refuses the row.
                if (!CheckForRFOption(e.RowHandle))
                {
                    if (e.Column.FieldName == "rollForward" ||
                        e.Column.FieldName == "MergeRowCustomizations" ||
                        e.Column.FieldName == "KeepProgramSteps" ||
                        e.Column.FieldName == "KeepCustomProgramSteps" ||
                        e.Column.FieldName == "KeepModifiedProgramSteps")
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }
                
                //Exception added for keep together workpapers.
                Boolean disableTabLocSelection = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle,ConstValues.xmlAttrNameDisableTab));
                // Tab location is grayed when the row disables tab selection or is marked to
                // overwrite, matching the edit block in ShowingEditor.
                Boolean overwrite = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, ConstValues.xmlAttrNameWPOverwrite));
                // Holds the row's KeepProgramSteps value; the LKCC branch below uses it to gate
                // the modified-steps cell, as bKeeptProgSteps does in ShowingEditor.
                Boolean mergeRowCust = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, ConstValues.xmlAttrNameKeepProgSteps));
                if ((disableTabLocSelection || overwrite)
                     && e.Column.FieldName == "tabLocation")
                {
                    e.Appearance.BackColor = Color.Gray;
                    e.Appearance.BackColor2 = Color.Gray;
                }

                Boolean disableOverwrite = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, ConstValues.xmlAttrNameDisableOverwrite));

                // Overwrite is grayed when the row's disable flag is set or its type cannot be
                // overwritten.
                if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_WPOVERWRITE)
                {
                    if (disableOverwrite || !CheckForOverwriteStateBasedOnWpType(e.RowHandle))
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }

                //Added to all Excel based workpaper (e.g. first check if Excel is allowed)
                Boolean isExcel = CheckForExcelExt(e.RowHandle);
                Boolean isKCWorkpaper = CheckForKCWpInRow(e.RowHandle);
                // Responses and program-step columns are grayed for every non-KC row and for Excel
                // KC rows, so only non-Excel KC rows show them normally.
                if (!isKCWorkpaper || (isExcel && isKCWorkpaper))
                {
                    if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_RESPONSES ||
                        e.Column.FieldName == "MergeRowCustomizations" ||
                        e.Column.FieldName == "KeepProgramSteps" ||
                        e.Column.FieldName == "KeepCustomProgramSteps" ||
                        e.Column.FieldName == "KeepModifiedProgramSteps")
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }

                if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_RESPONSES)
                {
                    object responsesDisable = null;
                    if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameResponsesDisable))
                    {
                        responsesDisable = gridViewSelectedWPs.GetRowCellValue(gridViewSelectedWPs.FocusedRowHandle, ConstValues.xmlAttrNameResponsesDisable);
                        if (responsesDisable != null && responsesDisable.ToString() == "True")
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                }

                // For KC rows, include-in-roll-forward grays all four program-step columns;
                // replace-with-LKCC grays only modified program steps, and only while
                // KeepProgramSteps is false.
                if (isKCWorkpaper)
                {
                   int rollForward= Convert.ToInt32(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, ConstValues.xmlAttrNameWPRollForward).ToString());
                    if (rollForward == ConstValues.RF_INCLUDE_IN_RF)
                    {
                        if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPMERGEROWCUST ||
                            e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPPROGRAMSTEPS ||
                            e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPCUSTOMPROGRAMSTEPS ||
                            e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS)
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                    else if (rollForward == ConstValues.RF_REPLACE_WITH_LKCC)
                    {
                        if ((e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS) && !mergeRowCust)
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                }
                // KT-tagged columns: keep answers, keep comments and merge prior customisations.
                // For a non-Excel KT row, include-in-RF grays only the merge column,
                // replace-with-KT leaves all three normal unless the keep answer/comment
                // permission is false, and any other choice grays all three. Non-KT rows and Excel
                // KT rows gray all three.
                if (e.Column.Tag != null && e.Column.Tag.ToString() == "KT")
                {
                    string tempRollForward = gridViewSelectedWPs.GetRowCellValue(e.RowHandle, ConstValues.xmlAttrNameWPRollForward).ToString();
                    bool bCanSetKeeAnswerCommentOptions = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions));
                    bool isKTWp = CheckForKTWpInRow(e.RowHandle);
                    bool isExcelTemplate = CheckForExcelExt(e.RowHandle);

                    if (isKTWp && !bCanSetKeeAnswerCommentOptions)
                    {
                        if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPANSWERS ||
                            e.Column.FieldName == ConstValues.FIELD_NACOLNAME_KEEPCOMMENTS)
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                    if (!isKTWp)
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                    else if (isKTWp && !isExcelTemplate && Convert.ToInt32(tempRollForward) == ConstValues.RF_INCLUDE_IN_RF)
                    {
                        if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_MERGEROWCUSTKT)
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                    else if (isKTWp && Convert.ToInt32(tempRollForward) != ConstValues.RF_REPLACE_WITH_KT)
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                    else if (isKTWp & isExcelTemplate)
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }
        /// <summary>
        /// This checks within the given row in the datagrid, whether the wpType column
        /// has any KT value or not
        /// </summary>
        /// <returns>True - KT exists, False - KT doesn't exist</returns>
        private bool CheckForKTWpInRow(int pRowHandle)
        {
            // Grid-handle twin of the DataRow overload, with the same rule: a missing type column
            // or a blank type counts as KT.
            try
            {
                Boolean isKT = false;
                object workpaperType = null;
                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    workpaperType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPType);
                    if (workpaperType == null || workpaperType.ToString() == string.Empty ||
                        Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KT))
                    {
                        isKT = true;
                    }
                }
                else
                {
                    isKT = true;
                }
                return isKT;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Checks for TBs, if yes then they have to have certain naming convention and content cannot come from templates since
        /// it will be gotten remotely
        /// This checks for just the TB type, filename checks, etc. are checked when is called
        /// </summary>
        /// <param name="pRowHandle"></param>
        /// <returns></returns>
        private bool CheckTBType(int pRowHandle)
        {
            // True for the eight listed types, whose names get the stricter character check in
            // ValidateWPIndexAndName. A missing type column or a blank value gives false, as does
            // any exception after the messages are shown.
            bool returnType = false;
            try
            {
                object tempWPType = null;
                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    tempWPType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPType);
                    if (tempWPType == null || tempWPType.ToString() == string.Empty)
                    {
                        returnType = false;
                    }
                    else if (Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LegalPerm) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LegalCurrYear) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionUP) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionNonUP) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CapitalTracking) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.TorontoLegal) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.TorontoTax) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Md5)
                            )
                    {
                        returnType = true;
                    }
                    else
                    {
                        returnType = false;
                    }
                }

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("error1");
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                returnType = false;
            }
            return returnType;
        }

        /// <summary>
        /// This method identifies if a workpaper can be overwritten or not based on its type
        /// </summary>
        /// <param name="pRowHandle">Current row handle</param>
        /// <returns>You can overwrite or not</returns>
        private bool CheckForOverwriteStateBasedOnWpType(int pRowHandle)
        {
            // Overwrite is allowed unless the type is one of the fifteen listed; a missing type
            // column or a blank type allows it. ShowingEditor and RowCellStyle use it to lock the
            // overwrite cell, and ValidateWPIndexAndName uses it to choose the error when a name
            // already exists in the binder.
            try
            {
                Boolean bOverwriteOption = true;
                object tempWPType = null;
                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    tempWPType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPType);
                    if (tempWPType == null || tempWPType.ToString() == string.Empty)
                    {
                        //Is null because it might be a KT, TBtype will be -1
                        bOverwriteOption = true;
                    }
                    else if (Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Unknown) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CIPriorYear) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LegalPerm) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LegalCurrYear) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionUP) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionNonUP) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.UserTrialBalState) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionTrialBalance) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.AJE) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.RJE) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Placeholders) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CapitalTracking) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.TorontoLegal) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.TorontoTax) ||
                            Convert.ToInt32(tempWPType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Md5)
                            )
                    {
                            bOverwriteOption = false;
                    }
                    else
                    {
                        bOverwriteOption = true;
                    }
                }
                return bOverwriteOption;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Cancel editing of cells that cannot be changed for the focused workpaper
        /// </summary>
        private void gridViewSelectedWPs_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // int.MinValue is the grid's invalid row handle, seen when nothing is focused;
                // there is no row to test then.
                if (gridViewSelectedWPs.FocusedRowHandle == int.MinValue)
                {
                    return;
                }
                //disable RF column based on workpaper type
                bool RFOption = CheckForRFOption(gridViewSelectedWPs.FocusedRowHandle);
                if (!RFOption && gridViewSelectedWPs.FocusedColumn.FieldName == "rollForward")
                {
                    e.Cancel = true; //gray out the rollforward
                }

                // These four values are read for the focused row through Convert, so blank text
                // would throw; the two validation passes fill every one of them beforehand.
                bool DisableTabSelection = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameDisableTab));
                bool bOverwrite = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameWPOverwrite));
                int rollForwardOption = Convert.ToInt32(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameWPRollForward));
                bool bKeeptProgSteps = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameKeepProgSteps));

                // Checking Overwrite locks the tab location cell for that row; RowCellStyle grays
                // it to match.
                if ((DisableTabSelection || bOverwrite) && gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_TABLOCATION)
                {
                    e.Cancel = true; //gray out the tablocation
                }


                // Only disable overwrite for certain types irrespective of DataAccess
                bool bDisableOverwrite = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameDisableOverwrite));

                // Overwrite cannot be edited when the row's disable flag is set or its type is one
                // of those CheckForOverwriteStateBasedOnWpType rejects.
                if (gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_WPOVERWRITE)
                {
                    if (bDisableOverwrite || !CheckForOverwriteStateBasedOnWpType(gridViewSelectedWPs.FocusedRowHandle))
                    {
                        e.Cancel = true; //gray out the overwritecolumn
                    }
                }

                //Added to all Excel based workpaper (e.g. first check if Excel is allowed)
                if (gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPMERGEROWCUST ||
                    gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPPROGRAMSTEPS ||
                    gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPCUSTOMPROGRAMSTEPS ||
                    gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS)
                
                {
                    // Program-step columns: non-KC rows are always locked. A KC row is editable
                    // only with roll-forward rights, a non-Excel file and roll forward set to
                    // replace-with-LKCC, and modified program steps additionally needs
                    // KeepProgramSteps checked. Example: a non-Excel KC row on LKCC with
                    // KeepProgramSteps false can edit three of the columns but not modified steps.
                    if (CheckForKCWpInRow(gridViewSelectedWPs.FocusedRowHandle))
                    {
                        if (!RFOption)
                        {
                           e.Cancel = true;
                        }
                        if (CheckForExcelExt(gridViewSelectedWPs.FocusedRowHandle))
                        {
                            e.Cancel = true;
                        }
                        else if (rollForwardOption != ConstValues.RF_REPLACE_WITH_LKCC)
                        {
                            e.Cancel = true;
                        }
                        else if ((rollForwardOption == ConstValues.RF_REPLACE_WITH_LKCC) &&
                                 gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS &&
                                 !bKeeptProgSteps)
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }

                // Responses: editable only for non-Excel KC rows whose responses-disable column
                // does not hold the string True.
                if (gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_RESPONSES)
                {
                    Boolean isKCWorkpaper = CheckForKCWpInRow(gridViewSelectedWPs.FocusedRowHandle);
                    Boolean isExcelTemplate = CheckForExcelExt(gridViewSelectedWPs.FocusedRowHandle);

                    object responsesDisable = null;
                    if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameResponsesDisable))
                    {
                        responsesDisable = gridViewSelectedWPs.GetRowCellValue(gridViewSelectedWPs.FocusedRowHandle, ConstValues.xmlAttrNameResponsesDisable);
                        if (responsesDisable != null && responsesDisable.ToString() == "True")
                        {
                            e.Cancel = true;
                        }
                    }

                    bool bCanSetKeeAnswerCommentOptions = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions));
                    if (isKCWorkpaper)
                    {
                        if (isExcelTemplate)
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        //not KC Workpaper
                        e.Cancel = true;
                    }
                }

                // KT-tagged columns follow the same chain as RowCellStyle, so gray cells and
                // refused editors stay in step; changing one without the other would show cells
                // that look editable but refuse input, or the reverse.
                if (gridViewSelectedWPs.FocusedColumn.Tag != null && gridViewSelectedWPs.FocusedColumn.Tag.ToString() == "KT")
                {
                    string tempRollForward = gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameWPRollForward).ToString();
                    bool bCanSetKeeAnswerCommentOptions = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions));
                    bool isKTWp = CheckForKTWpInRow(gridViewSelectedWPs.FocusedRowHandle);
                    bool isExcelTemplate = CheckForExcelExt(gridViewSelectedWPs.FocusedRowHandle);

                    if (isKTWp && !bCanSetKeeAnswerCommentOptions)
                    {
                        if (gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPANSWERS ||
                            gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_KEEPCOMMENTS)
                        {
                            e.Cancel = true;
                        }
                    }
                    if (!isKTWp )
                    {
                        e.Cancel = true;
                    }
                    else if(isKTWp && !isExcelTemplate && Convert.ToInt32(tempRollForward) == ConstValues.RF_INCLUDE_IN_RF)
                    {
                        if (gridViewSelectedWPs.FocusedColumn.FieldName == ConstValues.FIELD_NACOLNAME_MERGEROWCUSTKT)
                        {
                            e.Cancel = true;
                        }
                    }
                    else if (isKTWp && Convert.ToInt32(tempRollForward) != ConstValues.RF_REPLACE_WITH_KT)
                    {
                        e.Cancel = true;
                    }
                    else if(isKTWp & isExcelTemplate)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception exc)
            {

                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Replace the editor on rf or respones based upon WP type. 
        /// </summary>
        private void gridViewSelectedWPs_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            try
            {
                // Roll forward: rows for which CheckForManualReportPlaceholderType returns false
                // get the two-option list, or the include-only list when disableDoNotIncludeInRF
                // is true. Other rows get the KT list, the KCWP list or the general list, the KT
                // and general ones each with a narrower variant when that flag is true; KC rows
                // always get the KCWP list.
                if (e.Column.FieldName == "rollForward")
                {
                    Boolean bDisableDoNotIncludeInRF = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "disableDoNotIncludeInRF"));
                    Boolean isManual = CheckForManualReportPlaceholderType(e.RowHandle);
                    Boolean isKT = CheckForKTWpInRow(e.RowHandle);
                    Boolean isKC = CheckForKCWpInRow(e.RowHandle);

                    if (!isManual)
                    {
                        if (bDisableDoNotIncludeInRF)
                        {
                            e.RepositoryItem = this.repositoryItemListManualNotRF;
                        }
                        else
                        {
                            e.RepositoryItem = this.repositoryItemImageListforManualWp;
                        }
                    }
                    else
                    {
                        if (isKT)
                        {
                            if (bDisableDoNotIncludeInRF)
                            {
                                e.RepositoryItem = this.repositoryItemListKTNotRF;
                            }
                            else
                            {
                                e.RepositoryItem = this.repositoryItemImageComboBoxForKT;
                            }
                            
                        }
                        else if (isKC)
                        {
                            e.RepositoryItem = this.repositoryItemListKCWP;
                        }
                        else if (bDisableDoNotIncludeInRF)
                        {
                            e.RepositoryItem = this.repositoryItemListWMNotRF;
                        }
                        else
                        {
                            e.RepositoryItem = this.repositoryItemImageComboBoxRollForward;
                        }
                    }
                }
                else if (e.Column.FieldName == ConstValues.FIELD_NACOLNAME_RESPONSES)
                {
                    // Responses: the three-choice list for non-Excel KC rows, otherwise the single
                    // N/A item, so non-KC and Excel rows can only show N/A.
                    Boolean isExcelTemplate = CheckForExcelExt(e.RowHandle);
                    Boolean isKCWorkpaper = CheckForKCWpInRow(e.RowHandle);
                    bool bCanSetKeeAnswerCommentOptions = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue(ConstValues.xmlAttrNameCanSetKeepAnswerCommentOptions));

                    if (isKCWorkpaper)
                    {
                        if (isExcelTemplate)
                        {
                            e.RepositoryItem = this.repositoryItemImageComboBoxNAResponses;
                        }
                        else
                        {
                            e.RepositoryItem = this.repositoryItemImageComboBoxResponses;
                        }
                    }
                    else 
                    {
                        e.RepositoryItem = this.repositoryItemImageComboBoxNAResponses;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.m_newXMLFormat = false;
            }
        }
        /// <summary>
        /// Returns false for the seven listed types and true otherwise, including a blank type or a
        /// missing type column; CustomRowCellEdit gives the false rows the short roll-forward lists
        /// without replace options.
        /// </summary>
        private bool CheckForManualReportPlaceholderType(int pRowHandle)
        {
            try
            {
                Boolean status = true;
                object workpaperType = null;
                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPType))
                {
                    workpaperType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPType);
                    if (workpaperType == null || workpaperType.ToString() == string.Empty)
                    {
                        status = true;
                    }
                    else if (Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Unknown) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CIPriorYear) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.UserTrialBalState) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ProductionTrialBalance) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.AJE) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.RJE) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Placeholders))
                    {
                        status = false;
                    }
                }
                return status;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        #region Load the TabTree

        /// <summary>
        /// Builds the tree depth-first: each call scans every row for children of guidParentTab,
        /// adds a node under nodeParentTab, or at the root when that is null, and recurses on the
        /// new tab's GUID. Deleted tabs are skipped together with their whole subtree, since
        /// children are only reached through their parent. ParentTab must hold a Guid;
        /// Guid.CompareTo throws for other types, which is reported and returns false.
        /// </summary>
        private bool LoadTabs(DataRowCollection dataRows, Guid guidParentTab, TreeNode nodeParentTab)
        {
            using (new FunctionTimer())
            {
                try
                {
                    foreach (DataRow data in dataRows)
                    {
                        if (guidParentTab.CompareTo(data["ParentTab"]) == 0 && !bool.Parse(data["deleted"].ToString()))
                        {
                            TreeNode Node = new TreeNode();
                            string temp = string.Empty;
                            // Node text is the tab index, a space and the name, e.g. index 2 and
                            // name Cash give "2 Cash"; a blank index gives just the name.
                            if (data["TabIndex"].ToString().Length > 0)
                            {
                                temp = string.Format("{0} ", data["TabIndex"].ToString());
                            }
                            temp = temp + data["Name"].ToString();

                            Node.Text = temp;
                            // The Tag is the tab's GUID, which SelectTreeNode compares and
                            // QueryResultValue writes into the row.
                            Node.Tag = data["Tab"];

                            if (nodeParentTab == null)
                            {
                                treeViewTabLocation.Nodes.Add(Node);
                            }
                            else
                            {
                                nodeParentTab.Nodes.Add(Node);
                            }
                            //Any Children ?
                            LoadTabs(dataRows, (Guid)data["Tab"], Node);
                        }
                    }
                    return true;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
                return false;
            }
        }

        #endregion  Load the TabTree

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                // buttonCancel also carries DialogResult Cancel from the designer, so Close ends
                // the modal loop with Cancel; the caller's DOM keeps the normalised text
                // ValidateXMLDoc wrote but none of the grid edits.
                this.Close();
            }
        }

        private void treeViewTabLocation_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Enter accepts the highlighted node: closing the popup makes the editor ask
                    // QueryResultValue for its new value. Arrow keys only move the highlight,
                    // because AfterSelect closes the popup for mouse selections alone.
                    if (e.KeyCode == Keys.Return && popupContainerControlTabLocation.OwnerEdit != null)
                    {
                        popupContainerControlTabLocation.OwnerEdit.ClosePopup();
                    }
                }
                catch (Exception exc)
                {

                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// Close the Tab Tree when the user selects an item from the Tree.
        /// </summary>
        private void treeViewTabLocation_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Only mouse clicks close the popup, so keyboard browsing does not commit a value
                // on every arrow press.
                if (e.Action == TreeViewAction.ByMouse && popupContainerControlTabLocation.OwnerEdit != null)
                {
                    popupContainerControlTabLocation.OwnerEdit.ClosePopup();
                    //will always free the control before accessing the gridview
                    treeViewTabLocation.Visible = false;
                    // After each close the tree is parked, hidden, under the grid control;
                    // QueryPopUp moves it back into the popup container and shows it, so these two
                    // steps must stay paired.
                    treeViewTabLocation.Parent = gridControlSelectedWPs;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// PopUp Event Handler.
        /// </summary>
        private void repositoryItemPopupContainerEditTabLocation_QueryPopUp(object sender, CancelEventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Reattach first: AfterSelect may have moved the tree to the grid control, and
                    // the popup would otherwise open empty.
                    treeViewTabLocation.Parent = popupContainerControlTabLocation;
                    treeViewTabLocation.Visible = true;

                    DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                    // A row without a tab GUID keeps whatever node was highlighted last.
                    if (currentRow["tabGUID"] == null || currentRow["tabGUID"].ToString() == String.Empty )
                    {
                        return;
                    }
                    // A tabGUID that is not GUID text throws here and is reported; the popup still
                    // opens, since the event is not cancelled.
                    Guid currentWPTabGUID = new Guid(currentRow["tabGUID"].ToString());

                    // Try to find the current Tab in the Treeview
                    SelectTreeNode(treeViewTabLocation.Nodes, currentWPTabGUID);

                    // Select the matching root node
                    foreach (TreeNode node in treeViewTabLocation.Nodes)
                    {
                     // This loop repeats the match for top-level nodes, which SelectTreeNode has
                     // already searched first.
                     if (currentWPTabGUID.CompareTo(node.Tag) == 0)
                    {
                        treeViewTabLocation.SelectedNode = node ;
                        break;
                    }
                }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// PopUp Event Handler.
        /// </summary>
        private void repositoryItemPopupContainerEditTabLocation_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // With no selected node the editor keeps its old value and the row is not
                    // touched.
                    if (treeViewTabLocation.SelectedNode != null)
                    {
                        DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                        // The node text goes to both tabLocation and e.Value so the cell and the
                        // row agree, and the GUID is stored in tabGUID as braced "B" format text,
                        // which QueryPopUp parses again on the next open.
                        Guid newTabLocationGUID = new Guid(treeViewTabLocation.SelectedNode.Tag.ToString());
                        currentRow["tabLocation"] = e.Value = (string)treeViewTabLocation.SelectedNode.Text;
                        currentRow["tabGUID"] = newTabLocationGUID.ToString("B");
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// Recursive function to find a Node in the treeview
        /// </summary>
        /// <param name="nodesParent"></param>
        /// <param name="guidTab"></param>
        /// <returns></returns>
        private bool SelectTreeNode(TreeNodeCollection nodesParent, Guid guidTab)
        {
            // Depth-first search: the first node in tree order whose Tag equals guidTab becomes
            // the selection and the search stops. Returns false when nothing matches, leaving the
            // selection unchanged.
            try
            {
                foreach (TreeNode childNode in nodesParent)
                {
                    if (guidTab.CompareTo(childNode.Tag) == 0)
                    {
                        this.treeViewTabLocation.SelectedNode = childNode;
                        return true;
                    }
                    else if (childNode.Nodes != null && SelectTreeNode(childNode.Nodes, guidTab))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Only include WPs with uniqe index and name combinations.
        /// </summary>
        private bool ValidateWPIndexAndName()
        {
            // Checks every visible row in order and stops at the first problem, focusing that row
            // and putting the message on the relevant column; buttonOK_Click then keeps the dialog
            // open. Order per row: replacement file exists, TB-type name characters, name length,
            // name not blank, no clash with a tab, binder-document clash, then no duplicate
            // index-name pair among the other grid rows. Comparisons ignore case on trimmed text.
            using (new FunctionTimer())
            {
                int currentOverRowHandle   = this.gridViewSelectedWPs.FocusedRowHandle;

                Boolean bOverwrite = false;
                try
                {
                    int rowCount = this.gridViewSelectedWPs.RowCount;
                    for (int i = 0; i < rowCount; i++)
                    {
                        if (this.gridViewSelectedWPs.IsValidRowHandle(i))
                        {
                            Boolean isTBType = CheckTBType(this.gridViewSelectedWPs.GetRowHandle(i));
                            Boolean isKCWorkpaper = CheckForKCWpInRow(this.gridViewSelectedWPs.GetRowHandle(i));

                            String idx = this.gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns["wpIndex"]).ToString().Trim();
                            String tempWPName = this.gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns["workpaperName"]).ToString().Trim();
                            String tempFilePath = this.gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns["replaceFileWith"]).ToString().Trim();
                            String tempRF = this.gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns["rollForward"]).ToString().Trim();
                            var gridRowHandle = this.gridViewSelectedWPs.GetRowHandle(i);

                            // Replace-in-RF rows need an existing file on disk; File.Exists is
                            // false for an empty path too, so a blank replaceFileWith fails with
                            // the invalid-path message.
                            if (tempRF == ((int)ConstValues.RF_REPLACE_IN_RF).ToString() && !File.Exists(tempFilePath))
                            {
                                this.gridViewSelectedWPs.FocusedRowHandle = gridRowHandle;
                                this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["replaceFileWith"], MessageResources.Msg_RollForward_InvalidPath);
                                return false;
                            }

                            String name = this.gridViewSelectedWPs.GetRowCellValue(gridRowHandle, gridViewSelectedWPs.Columns["workpaperName"]).ToString().Trim();

                            // TB-type names may not contain a single quote, |, :, a double quote,
                            // a comma or parentheses.
                            if (isTBType)
                            {
                                if (name.Contains("'") || name.Contains("|") || name.Contains(":") || name.Contains("\"") || name.Contains(",") || name.Contains("(") || name.Contains(")"))
                                {
                                    this.gridViewSelectedWPs.FocusedRowHandle = gridRowHandle;
                                    this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_WpTBType_Name_Invalid);
                                    return false;
                                }
                            }
                            if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPOverwrite))
                            {
                                bOverwrite = Convert.ToBoolean(this.gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns[ConstValues.xmlAttrNameWPOverwrite]));
                            }

                            // Ensure Workpaper name is not over the length limit
                            if (tempWPName.Length > ConstValues.MAX_WP_NAME_LENGTH)
                            {
                                // These length checks repeat the editor checks, because values
                                // loaded from the DOM and never edited have not passed through
                                // ValidatingEditor.
                                this.gridViewSelectedWPs.FocusedRowHandle = i;
                                this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_WorkpaperName_TooLong);
                                return false;
                            }

                            //Ensure Workpaper name is not blank
                            if (tempWPName.Length < 1)
                            {
                                this.gridViewSelectedWPs.FocusedRowHandle = i;
                                this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_WorkpaperName_Required);
                                return false;
                            }

                            // Check to see if another Workpaper already exists in the tab with 
                            // the same index and name
                            foreach (DataRow row in m_TabDataSet.Tables[0].Rows)
                            {
                                // Compared against Tables[0] of m_TabDataSet, i.e. tab rows: an
                                // index and name equal to some tab's TabIndex and Name, ignoring
                                // case, is rejected.
                                if (string.Compare(idx, row["TabIndex"].ToString(), true) == 0 &&
                                    string.Compare(tempWPName, row["Name"].ToString(), true) == 0)
                                {
                                    this.gridViewSelectedWPs.TopRowIndex = i;
                                    this.gridViewSelectedWPs.FocusedRowHandle = i;
                                    this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], MessageResources.Msg_WpIndexAndName_Exists_Tab);
                                    this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_WpIndexAndName_Exists_Tab);
                                    return false;
                                }
                            }

                            //Validate each workpaper meets overwrite criteria and/or if WP exists and is marked deleted or locked
                            foreach (DataRow row in m_dataSetWPsInBinder.Tables[0].Rows)
                            {
                                // An existing binder document with the same index and name: with
                                // Overwrite checked the row passes unless that document is deleted
                                // or locked; without Overwrite it always fails, with a
                                // type-specific message when the type cannot be overwritten and a
                                // KC-specific one for KC rows.
                                if (string.Compare(idx, row["indx"].ToString(), true) == 0 &&
                                   string.Compare(tempWPName, row["name"].ToString(), true) == 0)
                                {
                                    if (bOverwrite)
                                    {
                                        // deleted and locked may be blank; only a non-blank true
                                        // value blocks the overwrite.
                                        if (row["deleted"] != null && row["deleted"].ToString() != string.Empty && Convert.ToBoolean(row["deleted"]))
                                        {
                                            this.gridViewSelectedWPs.TopRowIndex = i;
                                            this.gridViewSelectedWPs.FocusedRowHandle = i;
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder_Trash);
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder_Trash);
                                            return false;
                                        }
                                        if (row["locked"] != null && row["locked"].ToString() != string.Empty && Convert.ToBoolean(row["locked"]))
                                        {
                                            this.gridViewSelectedWPs.TopRowIndex = i;
                                            this.gridViewSelectedWPs.FocusedRowHandle = i;
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], MessageResources.Msg_Wp_Locked);
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_Wp_Locked);
                                            return false;
                                        }
                                        // continue moves on to the next binder document, so
                                        // another matching document further down can still fail
                                        // the overwrite.
                                        continue;
                                    }
                                    else
                                    {
                                        if (!CheckForOverwriteStateBasedOnWpType(this.gridViewSelectedWPs.GetRowHandle(i)))
                                        {
                                            this.gridViewSelectedWPs.TopRowIndex = i;
                                            this.gridViewSelectedWPs.FocusedRowHandle = i;
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], 
                                                                                    MessageResources.Msg_WpIndexAndName_Type_NotOverwrite);
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], 
                                                                                    MessageResources.Msg_WpIndexAndName_Type_NotOverwrite);
                                            return false;
                                        }
                                        // Index-name combination already exists and overwrite is not checked
                                        this.gridViewSelectedWPs.TopRowIndex = i;
                                        this.gridViewSelectedWPs.FocusedRowHandle = i;
                                        if (!isKCWorkpaper)
                                        {
                                           this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], 
                                                                                   MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder);
                                           this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], 
                                                                                   MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder);
                                        }
                                        else
                                        {
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], 
                                                                                    MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder_KC);
                                            this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], 
                                                                                    MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder_KC);
                                        }

                                        return false;
                                    }
                                }
                            }

                            //Check to see if another Selected Workpaper already exists
                            //with the same index and name in the grid control
                            String gridIndex = String.Empty;
                            String gridName = String.Empty;
                            // Pairwise scan against every other visible row, so a duplicate pair
                            // is reported on whichever of the two rows the outer loop reaches
                            // first.
                            for (int j = 0; j < this.gridViewSelectedWPs.RowCount; j++)
                            {
                                if (this.gridViewSelectedWPs.IsValidRowHandle(j) && j != i)
                                {
                                    gridIndex = this.gridViewSelectedWPs.GetRowCellValue(j, 
                                                                                         gridViewSelectedWPs.Columns["wpIndex"]).ToString().Trim();
                                    gridName = this.gridViewSelectedWPs.GetRowCellValue(j, 
                                                                                        gridViewSelectedWPs.Columns["workpaperName"]).ToString().Trim();
                                    if (string.Compare(idx, gridIndex, true) == 0 && string.Compare(tempWPName, gridName, true) == 0)
                                    {
                                        this.gridViewSelectedWPs.TopRowIndex = i;
                                        this.gridViewSelectedWPs.FocusedRowHandle = i;
                                        this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], MessageResources.Msg_WpIndexAndName_AlreadyExistsInGrid);
                                        this.gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], MessageResources.Msg_WpIndexAndName_AlreadyExistsInGrid);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                    // Any exception counts as a failed check, so OK keeps the dialog open.
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Write the updated properties back into the XML DOM.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The wait cursor is restored in finally, whichever path is taken.
            Cursor.Current = Cursors.WaitCursor;
            using (new FunctionTimer())
            {
                try
                {
                    // scan for duplicate wp Index and Name prior to closing
                    if (!ValidateWPIndexAndName())
                    {
                        // buttonOK carries DialogResult OK from the designer, so the result must
                        // be reset to None here or the form would close with the invalid data.
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    //Write the datagrid to the XML DOM
                    this.WriteGridSourceData();
                    // OK is assigned only after the DOM has been rewritten, so a caller that sees
                    // OK reads the edited document.
                    this.DialogResult = DialogResult.OK;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// KT rows open the file dialog in the template folder; other rows start wherever the
        /// dialog chooses. The chosen path is written into the focused cell with SetRowCellValue,
        /// and the roll-forward checks in ValidatingEditor and ValidateWPIndexAndName verify it
        /// later.
        /// </summary>
        private void repositoryItemButtonEditReplaceFileWith_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (new FunctionTimer())
            {

            OpenFileDialog dialog = new OpenFileDialog();
            if (CheckForKTWpInRow(gridViewSelectedWPs.FocusedRowHandle))
            {
            dialog.InitialDirectory = m_strWPTemplatePath;
            }
            dialog.Filter = "All files (*.*)|*.*";
            dialog.FilterIndex = 3;
            dialog.RestoreDirectory = true;

            try
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.gridViewSelectedWPs.SetRowCellValue(this.gridViewSelectedWPs.FocusedRowHandle,
                                                             this.gridViewSelectedWPs.FocusedColumn,
                                                             dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            }
        }

        /// <summary>
        /// a RF1Item combobox selection stub. When user picks one of the values, this routine will cascade the value
        /// into the "ReplaceFileWith"
        /// </summary>
        private void UpdateReplaceFileWithColumn(int nRollForward)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (gridViewSelectedWPs.FocusedRowHandle == int.MinValue)
                    {
                        return;
                    }
                // nRollForward of -1 means only refresh the column state from the stored value on
                // a focus change; any other value is a new choice that is written to the row
                // first. ReadOnly, AllowFocus and the button state are column-wide, so they are
                // reset on every focus change to fit the focused row.
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);

                // Example: choosing replace-in-RF stores that value and copies srcWPFullPath into
                // replaceFileWith if that file exists, otherwise blanks it, then unlocks the
                // column; choosing anything else stores the value, clears replaceFileWith and
                // locks the column.
                if ((currentRow[ConstValues.xmlAttrNameWPRollForward].ToString() == ((int)ConstValues.RF_REPLACE_IN_RF).ToString() && nRollForward == -1) ||
                    nRollForward == ConstValues.RF_REPLACE_IN_RF)
                {
                    if (nRollForward != -1)
                    {
                        currentRow[ConstValues.xmlAttrNameWPRollForward] = ((int)ConstValues.RF_REPLACE_IN_RF).ToString();
                        if ((currentRow["srcWPFullPath"] != null) && File.Exists(currentRow["srcWPFullPath"].ToString()))
                        {
                            currentRow["replaceFileWith"] = currentRow["srcWPFullPath"];
                        }
                        else
                        {
                            currentRow["replaceFileWith"] = string.Empty;
                        }
                    }
                    gridColumnReplaceFileWith.OptionsColumn.ReadOnly = false;
                    gridColumnReplaceFileWith.OptionsColumn.AllowFocus = true;
                    repositoryItemButtonEditReplaceFileWith.Buttons[0].Enabled = true;
                }
                else
                {
                    if (nRollForward != -1)
                    {
                        currentRow[ConstValues.xmlAttrNameWPRollForward] = nRollForward.ToString();
                        currentRow[ConstValues.FIELD_NACOLNAME_REPLACEFILE] = "";
                    }
                    gridColumnReplaceFileWith.OptionsColumn.ReadOnly = true;
                    gridColumnReplaceFileWith.OptionsColumn.AllowFocus = false;
                    repositoryItemButtonEditReplaceFileWith.Buttons[0].Enabled = false;
                }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// Keeps the KT keep/merge flags in line with a new roll-forward choice and writes nothing
        /// when given -1. The &amp;&amp; binds tighter than ||, so the first test reads (stored
        /// replace-with-KT and -1) or chosen replace-with-KT. Choosing include-in-RF, for any row
        /// type, clears merge prior customisation; any other choice except replace-with-KT also
        /// clears keep answers and keep comments.
        /// </summary>
        private void UpdateReplaceFileWithKTColumn(int nRollForward)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (gridViewSelectedWPs.FocusedRowHandle == int.MinValue)
                    {
                        return;
                    }
                    DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);

                    bool isKT = CheckForKTWpInRow(gridViewSelectedWPs.FocusedRowHandle);
                    if (currentRow[ConstValues.xmlAttrNameWPRollForward].ToString() == ConstValues.RF_REPLACE_WITH_KT.ToString() && nRollForward == -1 ||
                        nRollForward == ConstValues.RF_REPLACE_WITH_KT)
                    {
                        if (nRollForward != -1)
                        {
                            gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
                        }
                    }
                    else if (
                             (isKT && currentRow[ConstValues.xmlAttrNameWPRollForward].ToString() == ConstValues.RF_INCLUDE_IN_RF.ToString() && nRollForward == -1) ||
                             nRollForward == ConstValues.RF_INCLUDE_IN_RF)
                    {
                        if (nRollForward != -1)
                        {
                            //when user selects include in rollforward, always set "Merge row custom" to unchecked
                            currentRow[ConstValues.xmlAttrNameMergePriorRowCustomization] = false;
                            gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
                        }
                    }
                    else
                    {

                        if (nRollForward != -1)
                        {
                            // All three KT flags are cleared so a roll-forward choice that locks
                            // those columns does not leave checked values behind in the written
                            // DOM.
                            currentRow[ConstValues.xmlAttrNameKeepAnswers] = false;
                            currentRow[ConstValues.xmlAttrNameKeepComments] = false;
                            currentRow[ConstValues.xmlAttrNameMergePriorRowCustomization] = false;
                            gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
                        }

                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        #region Changevent handlers for cascading the RF1 Values into ReplaceFileWith column

        /// <summary>
        /// Both updates run with -1, so moving focus only re-applies the column-wide Replace File
        /// With lock for the new row; no values change.
        /// </summary>
        private void gridViewSelectedWPs_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                UpdateReplaceFileWithColumn(-1);
                UpdateReplaceFileWithKTColumn(-1);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Shared by all seven roll-forward editors. The chosen value goes first to Replace File
        /// With, then to the KT flags, then to the KC column locks. For non-Excel rows a value of 0
        /// clears the four program-step and row-customisation flags and any other value sets all
        /// four; RefreshRow last makes RowCellStyle repaint the dependent cells.
        /// </summary>
        private void repositoryItemImageComboBoxRollForward_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as DevExpress.XtraEditors.ImageComboBoxEdit;
                // The sender is the in-place editor, not the repository item; without a selected
                // item there is nothing to apply.
                if (editor == null || editor.SelectedItem == null)
                {
                    return;
                }
                int rf = Convert.ToInt32(((DevExpress.XtraEditors.Controls.ImageComboBoxItem)editor.SelectedItem).Value);

                UpdateReplaceFileWithColumn(rf);
                UpdateReplaceFileWithKTColumn(rf);
                UpdateCheckBoxesForKC(rf);
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);

                //For non-Excel based workpapers, update the program step and row customization options
                if (!CheckForExcelExt(gridViewSelectedWPs.FocusedRowHandle))
                {
                    if (rf == 0)
                    {
                        currentRow["KeepCustomProgramSteps"] = false;
                        currentRow["KeepModifiedProgramSteps"] = false;
                        currentRow["KeepProgramSteps"] = false;
                        currentRow["MergeRowCustomizations"] = false;
                    }
                    else
                    {
                        currentRow["KeepCustomProgramSteps"] = true;
                        currentRow["KeepModifiedProgramSteps"] = true;
                        currentRow["KeepProgramSteps"] = true;
                        currentRow["MergeRowCustomizations"] = true;
                    }
                }

                this.gridViewSelectedWPs.RefreshRow(this.gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Only for a KC focused row: unlocks the custom and modified program-step columns,
        /// column-wide, when the stored value is include-in-RF on a refresh (-1) or the new choice
        /// is replace-with-LKCC. Nothing here sets them back to read-only.
        /// </summary>
        private void UpdateCheckBoxesForKC(int nRollForward)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!CheckForKCWpInRow(gridViewSelectedWPs.FocusedRowHandle))
                    {
                        return;
                    }

                    if (gridViewSelectedWPs.FocusedRowHandle == int.MinValue)
                    {
                        return;
                    }
                    DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                    if ((currentRow[ConstValues.xmlAttrNameWPRollForward].ToString() == ConstValues.RF_INCLUDE_IN_RF.ToString() && nRollForward == -1) ||
                        nRollForward == ConstValues.RF_REPLACE_WITH_LKCC)
                    {
                        gridColumnKeepCustProgSteps.OptionsColumn.ReadOnly = false;
                        gridColumnKeepModProgSteps.OptionsColumn.ReadOnly = false;
                    }
                    
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    MessageBox.Show(exc.Message);
                }
            }
        }

        #endregion

        #region Change event handlers for updating replaceWithFile based on respones selection

        /// <summary>
        /// Wired only to the three-choice responses editor; the N/A editor has no handler, so its
        /// single item never changes the stored value.
        /// </summary>
        private void repositoryItemImageComboBoxResponses_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as DevExpress.XtraEditors.ImageComboBoxEdit;
                if (editor == null || editor.SelectedItem == null)
                {
                    return;
                }
                int responses = Convert.ToInt32(((DevExpress.XtraEditors.Controls.ImageComboBoxItem)editor.SelectedItem).Value);

                UpdateReplaceResponsesFileWithColumn(responses);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Stores a chosen responses value in the generate-option column. Both branches write the
        /// chosen value whenever it is not -1, e.g. choosing RSP_RST_ARSP stores that constant's
        /// text, and -1 writes nothing.
        /// </summary>
        private void UpdateReplaceResponsesFileWithColumn(int nResponses)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (gridViewSelectedWPs.FocusedRowHandle == int.MinValue)
                    {
                        return;
                    }
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);

                if ((currentRow[ConstValues.xmlAttrNameWPGenerateOption].ToString() == ((int)ConstValues.RSP_RST_ARSP).ToString() && nResponses == -1) ||
                    nResponses == ConstValues.RSP_KP_ARSP)
                {
                    if (nResponses != -1)
                    {
                        currentRow[ConstValues.xmlAttrNameWPGenerateOption] = ((int)ConstValues.RSP_KP_ARSP).ToString();
                    }
                }
                else
                {
                    if (nResponses != -1)
                    {
                        currentRow[ConstValues.xmlAttrNameWPGenerateOption] = nResponses.ToString();
                    }
                }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        #endregion

        /// <summary>
        /// Checks an edited value before it reaches the row. Columns are found by comparing the
        /// focused column's caption with resource captions, ignoring case, so captions set in
        /// SetCaptionText must equal these resource strings or the checks stop applying. Index and
        /// name are trimmed, and the trimmed text is what gets stored; setting Valid to false keeps
        /// the editor open with ErrorText shown.
        /// </summary>
        private void gridViewSelectedWPs_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            using (new FunctionTimer())
            {
                if (buttonCancel.Focused) //this event is raised when Cancel button is clicked in Modal dialog.  Ignore it.
                {
                    return;
                }
                try
                {
                    if (string.Compare(this.gridViewSelectedWPs.FocusedColumn.Caption, Resources.COL_CAPTION_WPINDEX, true) == 0)
                    {
                        string tempIdx = e.Value.ToString().Trim();
                        e.Value = tempIdx;
                        if (tempIdx.Length > ConstValues.MAX_WP_INDEX_LENGTH)
                        {
                            // Column errors left by a failed OK are cleared so only this editor's
                            // message shows.
                            this.gridViewSelectedWPs.ClearColumnErrors();
                            e.ErrorText = MessageResources.Msg_WpIndex_TooLong;
                            e.Valid = false;
                        }
                    }
                    else if (string.Compare(this.gridViewSelectedWPs.FocusedColumn.Caption, Resources.COL_CAPTION_WORKPAPER_NAME, true) == 0)
                    {
                        string tempName = e.Value.ToString().Trim();
                        e.Value = tempName;
                        if (tempName.Length > ConstValues.MAX_WP_NAME_LENGTH)
                        {
                            this.gridViewSelectedWPs.ClearColumnErrors();
                            e.ErrorText = MessageResources.Msg_WorkpaperName_TooLong;
                            e.Valid = false;
                        }
                        else if (tempName.Length < 1)
                        {
                            this.gridViewSelectedWPs.ClearColumnErrors();
                            e.ErrorText = MessageResources.Msg_WorkpaperName_Required;
                            e.Valid = false;
                        }
                    }
                    else if (string.Compare(this.gridViewSelectedWPs.FocusedColumn.Caption, Resources.COL_CAPTION_REPLACE_FILE_WITH, true) == 0)
                    {
                        // The path is checked only while roll forward is replace-in-RF; a blank
                        // path and a missing file get different messages.
                        if (this.gridViewSelectedWPs.GetRowCellValue(this.gridViewSelectedWPs.FocusedRowHandle, gridViewSelectedWPs.Columns["rollForward"]).ToString() == ((int)ConstValues.RF_REPLACE_IN_RF).ToString())
                        {
                            string tempPath = e.Value.ToString().Trim();
                            e.Value = tempPath;
                            if (tempPath.Length < 1)
                            {
                                e.ErrorText = MessageResources.Msg_RollForward_MustSpecifyFile;
                                e.Valid = false;
                            }
                            else if (!File.Exists(tempPath))
                            {
                                e.ErrorText = MessageResources.Msg_RollForward_InvalidPath;
                                e.Valid = false;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {

                    GaldalinTrace.WriteException(exc);
                    KtMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// Same help topic, 608, as the F1 filter; a failure here is only traced.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 608);
            }
            catch (Exception exc)
            {

                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Opens one of two bulk-edit dialogs for all selected rows. The KC dialog is chosen from
        /// the focused row alone, so a mixed selection is edited by whichever dialog matches the
        /// focused row. The rows are passed as DataRowView objects from the bound table, together
        /// with the shared tab tree and the template path.
        /// </summary>
        private void buttonProperty_Click(object sender, EventArgs e)
        {

            try
            {
                if (this.gridViewSelectedWPs.SelectedRowsCount == 0)
                {
                    return;
                }
                Boolean isKCWorkpaper = CheckForKCWpInRow(this.gridViewSelectedWPs.FocusedRowHandle);
                ArrayList pSelectedRows = GetSelectdRows();
                if (pSelectedRows != null && pSelectedRows.Count > 0)
                {
                    if (isKCWorkpaper)
                    {
                        EditMultipleOptionsforKC dlg = new EditMultipleOptionsforKC(pSelectedRows, this.treeViewTabLocation, m_strWPTemplatePath);
                        // m_bEditOpen is set on both forms while the child is modal, so
                        // PreFilterMessage skips F1 for this form.
                        this.m_bEditOpen = true;
                        dlg.m_bEditOpen = true;
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            this.m_bEditOpen = false;
                        }
                        dlg.m_bEditOpen = false;
                    }
                    else
                    {
                        EditMutipleOptions dlg = new EditMutipleOptions(pSelectedRows, this.treeViewTabLocation, m_strWPTemplatePath);
                        this.m_bEditOpen = true;
                        dlg.m_bEditOpen = true;
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            //if rollforward option selected was replace with placeholder, and filename is selected, the replacefilewith value was not being updated correctly during grid's focus change. //hence a call to this method will update the replace name
                            this.UpdateReplaceFileWithColumn(-1);
                        }
                        this.m_bEditOpen = false;
                        dlg.m_bEditOpen = false;
                    }
                    // The tab tree was handed to the dialog, so afterwards it is docked back into
                    // the popup container, filling it, and the Tab Location popup can show it
                    // again.
                    treeViewTabLocation.Location = new System.Drawing.Point(0, 0);
                    treeViewTabLocation.Scrollable = true;
                    treeViewTabLocation.Dock = DockStyle.Fill;
                    popupContainerControlTabLocation.Controls.Add(treeViewTabLocation);
                }
            }
            catch (Exception exc)
            {

                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
                this.m_newXMLFormat = false;
                this.Close();
            }
        }

        /// <summary>
        /// Turns the grid's selected row handles into the DataRowView objects behind them, skipping
        /// handles for which GetRow gives null. Returns null rather than an empty list when nothing
        /// is selected or on error.
        /// </summary>
        private ArrayList GetSelectdRows()
        {

            try
            {
                int[] numbersArray = this.gridViewSelectedWPs.GetSelectedRows();

                if (numbersArray == null || numbersArray.Length == 0)
                {
                    return null;
                }

                ArrayList rowsArray = new ArrayList();
                DataRowView row = null;
                for (int i = 0; i < numbersArray.Length; i++)
                {
                    row = (DataRowView)this.gridViewSelectedWPs.GetRow(numbersArray[i]);
                    if (row != null)
                    {
                        rowsArray.Add(row);
                    }
                }
                return rowsArray;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return null;
        }

        #region <Localization>


        /// <summary>
        /// Set the form caption
        /// </summary>
        private void SetCaptionText()
        {
            // Runs from the constructor after InitializeComponent and replaces the designer's
            // captions with localized resource strings. Only the columns listed get new captions,
            // so the responses and program-step columns keep their designer text.
            try
            {
                this.Text = this.resourceMgr.GetString("MULTIPLEWP_FORM_CAPTION");  //Selected Workpapers Properties
                this.labelHeading.Text = this.resourceMgr.GetString("HEADING_CAPTION");
                this.buttonOK.Text = this.resourceMgr.GetString("OK_CAPTION");
                this.buttonCancel.Text = this.resourceMgr.GetString("CANCEL_CAPTION");
                this.buttonHelp.Text = this.resourceMgr.GetString("HELP_CAPTION");
                this.buttonProperty.Text = this.resourceMgr.GetString("MULTIPLEOPTION_CAPTION");
                this.gridColumnWPIndex.Caption = this.resourceMgr.GetString("COLUMN_WPINDEX_CAPTION");
                this.gridColumnWPName.Caption = this.resourceMgr.GetString("COLUMN_WPNAME_CAPTION");
                this.gridColumnTabLocation.Caption = this.resourceMgr.GetString("COLUMN_TABLOCATION_CAPTION");
                this.gridColumnRollForward.Caption = this.resourceMgr.GetString("COLUMN_ROLLFORWARD_CAPTION");
                this.gridColumnReplaceFileWith.Caption = this.resourceMgr.GetString("COLUMN_REPLACEFILE_CAPTION");

                this.gridColumnOverwrite.Caption = this.resourceMgr.GetString("COLUMN_OVERWRITE_CAPTION");
                this.gridColumnKeepAnswer.Caption = this.resourceMgr.GetString("COLUMN_KEEPANS_CAPTION");
                this.gridColumnKeepComment.Caption = this.resourceMgr.GetString("COLUMN_KEEPCOMMENTS_CAPTION");
                this.gridColumnCustomization.Caption = this.resourceMgr.GetString("COLUMN_MERGECUSTOM_CAPTION");
                this.gridColumnMergeRowCust.Caption = this.resourceMgr.GetString("COLUMN_MERGEROWCUST_CAPTION");

            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }


        #endregion

        private void repositoryItemChkOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                CheckEdit checkEdit = (CheckEdit)sender;
                // The check state is written to the row at once instead of waiting for the editor
                // to post, and the repaint lets RowCellStyle gray Tab Location for an overwrite
                // row right away.
                currentRow[ConstValues.xmlAttrNameWPOverwrite] = checkEdit.Checked;
                gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        private void repositoryItemChkMergeRowCust_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                CheckEdit checkEdit = (CheckEdit)sender;
                // The same immediate write for Merge Row Customizations, so the row and the cell
                // style agree before focus leaves the cell.
                currentRow[ConstValues.FIELD_NACOLNAME_KEEPMERGEROWCUST] = checkEdit.Checked;
                gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        private void repositoryItemChkKeepProgSteps_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                CheckEdit checkEdit = (CheckEdit)sender;
                currentRow[ConstValues.FIELD_NACOLNAME_KEEPPROGRAMSTEPS] = checkEdit.Checked;
                // Checking unlocks the merge and program-step columns column-wide; unchecking also
                // clears Keep Modified Program Steps, which ShowingEditor locks for LKCC rows
                // without KeepProgramSteps.
                if (checkEdit.Checked)
                {
                    gridColumnMergeRowCust.OptionsColumn.ReadOnly = false;
                    gridColumnKeepProgSteps.OptionsColumn.ReadOnly = false;
                }
                else
                {
                    currentRow[ConstValues.FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS] = false;
                }
                gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        private void repositoryItemChkKeepCustProgSteps_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                CheckEdit checkEdit = (CheckEdit)sender;
                // Immediate write of Keep Custom Program Steps, with a repaint so dependent cell
                // colours update.
                currentRow[ConstValues.FIELD_NACOLNAME_KEEPCUSTOMPROGRAMSTEPS] = checkEdit.Checked;
                gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        private void repositoryItemChkKeepModProgSteps_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow currentRow = gridViewSelectedWPs.GetDataRow(gridViewSelectedWPs.FocusedRowHandle);
                CheckEdit checkEdit = (CheckEdit)sender;
                // Immediate write of Keep Modified Program Steps; this value has no dependents,
                // the repaint only keeps the row current.
                currentRow[ConstValues.FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS] = checkEdit.Checked;
                gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// This checks within the given row in the datagrid, whether the wpDotExt column
        /// has Excel extension value or not
        /// </summary>
        /// <returns>True - Excel Template, False - other types</returns>
        private bool CheckForExcelExt(int pRowHandle)
        {
            try
            {
                Boolean isExcel = false;
                object dotExt = null;
                // Case-insensitive match on six Excel extensions. A missing extension column
                // counts as Excel, which locks the program-step and responses cells; a null cell
                // counts as not Excel.
                if (m_dataSetSelectedWPs.Tables[0].Columns.Contains(ConstValues.xmlAttrNameWPDotExt))
                {
                    dotExt = gridViewSelectedWPs.GetRowCellValue(pRowHandle, ConstValues.xmlAttrNameWPDotExt);
                    if (dotExt != null)
                    {
                        string dotExtension = dotExt.ToString();
                        if (string.Compare(dotExtension, ".xls", true) == 0 ||
                            string.Compare(dotExtension, ".xlt", true) == 0 ||
                            string.Compare(dotExtension, ".xlsx", true) == 0 ||
                            string.Compare(dotExtension, ".xltx", true) == 0 ||
                            string.Compare(dotExtension, ".xltm", true) == 0 ||
                            string.Compare(dotExtension, ".xlsm", true) == 0)
                        {
                            isExcel = true;
                        }
                    }
                }
                else
                {
                    isExcel = true;
                }
                return isExcel;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
            return false;
        }

    }
    #endregion
}
