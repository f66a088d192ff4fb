/*
 * Shows the risks collected for a binder as a tree and lets the user drill into linked workpapers,
 * edit a risk or delete one. RefreshRisks fetches the risk list, sorts it into four per-level
 * lists, builds one title node with four level nodes per title, fills the level nodes that the
 * binder type calls for, then puts a placeholder under any level left empty. The level builders
 * and AddNoRiskNode share mainNodeList, which maps each level node's key to the node, so they must
 * run after AddTitleNode and before AddNoRiskNode. Node tags carry the data that the click,
 * selection, edit, delete and locate handlers read back. A notification set up in the constructor
 * triggers the same refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Galdalin.KnowledgeCoach.Services;
using DevComponents.DotNetBar.Rendering;
using DevComponents.WinForms.Drawing;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// Signature of the handler called by btnEditRisk_Click: it receives the risk level read from
    /// the deserialized detail and the raw detail string returned by ClientServices.GetRiskDetail.
    /// </summary>
    public delegate void EditRiskDetail(RiskType riskType, string riskDetail);

    public partial class CollectedRisks : UserControl
    {
        #region Private Members

        /// <summary>
        /// Created in SetNotification; its Notified event calls RefreshRisks, so the tree is
        /// rebuilt whenever the helper reports a change.
        /// </summary>
        NotificationHelper m_notificationHelper = null;

        /// <summary>
        /// Called from btnEditRisk_Click once a risk's detail has been fetched. It is a public
        /// delegate field rather than an event, so assigning it replaces any handler set before.
        /// </summary>
        public EditRiskDetail OnEditRiskDetail;
        /// <summary>
        /// Called from tvwCollectedRisks_NodeClick with the drill-down target of the clicked node's
        /// image; as a public field, an assignment replaces the earlier handler.
        /// </summary>
        public RiskDrillDown OnRiskDrillDown;
        /// <summary>
        /// Raised with false near the end of btnDeleteRisk_Click, once the user has confirmed the
        /// delete, so the host can turn off its own edit and delete buttons.
        /// </summary>
        public event EnableDisableRiskButton OnEnableDisableRiskButtons;

        /// <summary>
        /// Pane context read by every service call here (binder id, working title, workpaper
        /// instance and path, binder, title and render types); RefreshRisks updates it through
        /// CopyData.
        /// </summary>
        IInfoToRiskPane m_infoToRiskPane;

        /// <summary>
        /// Workpaper information for the binder, filled on the first GetWorkpaperName lookup and
        /// reused by every later one; RefreshRisks does not clear it.
        /// </summary>
        private WorkpaperInformationList workPaperInformationList;
        /// <summary>
        /// Per-level buckets filled from RisksList by RefreshRisks and read by the matching
        /// Add...Node builder; all four are cleared at the start of each refresh.
        /// </summary>
        CollectedRiskDetailList specificLevelRiskList = new CollectedRiskDetailList();
        CollectedRiskDetailList financialLevelRiskList = new CollectedRiskDetailList();
        CollectedRiskDetailList majorProgramLevelRiskList = new CollectedRiskDetailList();
        CollectedRiskDetailList complianceLevelRiskList = new CollectedRiskDetailList();

        /// <summary>
        /// Distinct title IDs, trimmed and upper-cased, in the order their first risk appears;
        /// AddTitleNode turns each one into a title node.
        /// </summary>
        List<string> titleList = new List<string>();
        /// <summary>
        /// Title versions from the content library, loaded once in SetControlText; AddTitleNode
        /// matches titleList entries against them to get each title's name and type.
        /// </summary>
        List<BaseTitleVersionData> cLTitleList = new List<BaseTitleVersionData>();
        /// <summary>
        /// Maps each level node's key (level prefix plus title ID, trimmed and upper-cased) to the
        /// node. Keys are unique because Dictionary.Add throws on a repeat.
        /// </summary>
        Dictionary<string, Node> mainNodeList = new Dictionary<string, Node>();

        /// <summary>
        /// Key prefixes for the four level nodes. AddNoRiskNode tells the levels apart by them; for
        /// example title ID "t1" gives the keys FRT1, SRT1, MPRT1 and CPRT1.
        /// </summary>
        private const string FRiskName = "FR";
        private const string SRiskName = "SR";
        private const string MPRiskName = "MPR";
        private const string CRiskName = "CPR";

        /// <summary>
        /// Drill-down icon put in the first cell of each clickable node;
        /// tvwCollectedRisks_NodeClick reacts only to clicks that land inside this image's bounds.
        /// </summary>
        Image drillDownImage = ResourceHelper.GetImage("drill_down_no_dropshadow");

        #endregion

        #region Public Members

        /// <summary>
        /// Latest result of ClientServices.GetCollectedRisk, replaced on every refresh that runs. A
        /// null or empty result leaves the tree empty, since no title nodes are built.
        /// </summary>
        public CollectedRiskDetailList RisksList = new CollectedRiskDetailList();

        #endregion

        /// <summary>
        /// Guards RefreshRisks: a call made while it is false returns without rebuilding.
        /// RefreshRisks sets it back to true in its finally block.
        /// </summary>
        bool bRefreshCompleted = true;

        #region Functions

        /// <summary>
        /// Builds the designer controls, loads localized text and title versions, draws the first
        /// tree, then attaches the refresh notification. Exceptions are only traced, so the control
        /// can come up with setup stopped part way.
        /// </summary>
        public CollectedRisks(IInfoToRiskPane infoToRiskPane)
        {
            using (new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    // Must run before RefreshRisks because it loads cLTitleList, which
                    // AddTitleNode searches; with that list empty no title nodes would be built.
                    SetControlText();
                    this.m_infoToRiskPane = infoToRiskPane;
                    // The argument is the very instance just stored, so CopyData inside
                    // RefreshRisks receives the object it is called on.
                    RefreshRisks(m_infoToRiskPane);
                    // Attached after the first refresh, so the initial tree is complete before a
                    // notification can start another rebuild.
                    SetNotification();
                    // A static setting of the tree library, so it applies to every AdvTree in the
                    // process, not only this one.
                    AdvTreeSettings.SelectedScrollIntoViewHorizontal = false;
                    // Change highlight color
                    var renderer = GlobalManager.Renderer as Office2007Renderer;
                    // When the global renderer is not an Office2007Renderer, returning here also
                    // skips the color changes and the SWE check of the Refresh button below.
                    if (renderer == null)
                        return;
                    var tcolorTable = renderer.ColorTable;
                    // Edits the color table of the shared global renderer, so the selection colors
                    // reach other trees drawn by it. The fill uses the same color as elementStyle2
                    // in the designer.
                    tcolorTable.AdvTree.Selection.HighlightCells.Fill = new GradientFill(Color.FromArgb(208, 217, 232), Color.FromArgb(208, 217, 232));
                    tcolorTable.AdvTree.Selection.HighlightCells.Border = new SolidBorder(Color.LightBlue);
                    tcolorTable.AdvTree.Selection.HighlightCells.InnerBorder = new SolidBorder(Color.LightBlue);
                    DevComponents.DotNetBar.RibbonPredefinedColorSchemes.ApplyOffice2007ColorTable(this);

                    // The Refresh button is hidden in the designer and shown only for the SWE
                    // render type; elsewhere rebuilds come from notifications and the edit and
                    // delete handlers.
                    if (m_infoToRiskPane.RenderType == WorkpaperRenderType.SWE)
                    {
                        btnRefresh.Visible = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// Sets the control text.
        /// </summary>
        private void SetControlText()
        {
            try
            {
                this.tvwCollectedRisks.Text = ResourceHelper.GetString("Cntl_Adv_Tree");
                this.btnEditRisk.Text = ResourceHelper.GetString("Cntl_Edit_Risk");
                this.btnDeleteRisk.Text = ResourceHelper.GetString("Cntl_Delete_Risk");
                this.btnRefresh.Text = ResourceHelper.GetString("Cntl_Refresh");
                // Also loads the content library's title versions into cLTitleList; if anything
                // above throws first, the list keeps its empty start value and no title nodes are
                // built.
                cLTitleList = ContentLibrary.ContentLibrary.GetTitleVersions();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Turns a left click on a node's drill-down image into a RiskDrillDown call. The
        /// DrillDownInfo is chosen from the node's Tag by type, wrapped in a DrillDownActionData
        /// and passed to OnRiskDrillDown.
        /// </summary>
        private void tvwCollectedRisks_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Only clicks inside the image bounds of the node's selected cell count, so
                    // clicking a node's text merely selects it.
                    if (e.Node.SelectedCell.ImageBounds.Contains(e.X, e.Y))
                    {
                        // Title, level and placeholder nodes have no Tag and association nodes
                        // carry a MajorProgramRiskAssociation, so clicking them does nothing here.
                        if (e.Node.Tag is CollectedRiskDetail || e.Node.Tag is Interface.WorkpaperDetail || e.Node.Tag is ProgramStepDetail || e.Node.Tag is DrillDownInfo || e.Node.Tag is ProgarmStepLinkItems || e.Node.Tag is CollectedMajorProgramComReqRisk)
                        {
                            RiskEventArgs riskEventArgs = new RiskEventArgs();
                            DrillDownActionData drillDownActionData = new DrillDownActionData();
                            DrillDownInfo drillDownInfo = null;

                            if (e.Node.Tag is CollectedRiskDetail)
                            {
                                // For a major-program or compliance risk the drill-down lives on
                                // an association, not the risk. The risk's association whose name
                                // equals the parent node's association name, trimmed and
                                // case-insensitive, is used; for example "MP A" matches " mp a ".
                                if (e.Node.Tag is CollectedMajorProgramComReqRisk)
                                {
                                    CollectedMajorProgramComReqRisk drillDownRisk = (CollectedMajorProgramComReqRisk) (e.Node.Tag);
                                    if (drillDownRisk != null)
                                    {
                                        foreach (MajorProgramRiskAssociation majorProgramRisk in drillDownRisk.MajorProgramRiskAssociationList)
                                        {
                                            if (majorProgramRisk.Name.Trim().ToUpper() == ((MajorProgramRiskAssociation)(e.Node.Parent.Tag)).Name.Trim().ToUpper())
                                            {
                                                drillDownInfo = majorProgramRisk.WorkpaperDrillDown;
                                                break;
                                            }
                                        }

                                    }
                                    // Falls back to the parent association node's own drill-down
                                    // when no name matched or the risk has no associations.
                                    if (drillDownInfo == null)
                                    {
                                        drillDownInfo = ((MajorProgramRiskAssociation)(e.Node.Parent.Tag)).WorkpaperDrillDown;
                                    }
                                }
                                else
                                {
                                    // Financial and specific risk nodes carry their drill-down
                                    // directly on the risk.
                                    drillDownInfo = ((CollectedRiskDetail)(e.Node.Tag)).DrillDownDetail;
                                }
                            }
                            else if (e.Node.Tag is Interface.WorkpaperDetail)
                            {
                                drillDownInfo = ((Interface.WorkpaperDetail)(e.Node.Tag)).DrillDownDetail;
                            }
                            else if (e.Node.Tag is ProgramStepDetail)
                            {
                                drillDownInfo = ((ProgramStepDetail)(e.Node.Tag)).DrillDownDetail;
                            }
                            else if (e.Node.Tag is DrillDownInfo)
                            {
                                drillDownInfo = ((DrillDownInfo)(e.Node.Tag));
                            }
                            else if (e.Node.Tag is ProgarmStepLinkItems && e.Node.Parent.Tag is DrillDownInfo)
                            {
                                // Program step nodes sit under a compliance requirement node whose
                                // Tag is that requirement's DrillDownInfo; the step's Id becomes
                                // RowId and the target type Row, so the drill-down points at the
                                // step's row in that workpaper.
                                drillDownInfo = ((DrillDownInfo)(e.Node.Parent.Tag));

                                drillDownInfo.RowId = ((ProgarmStepLinkItems)(e.Node.Tag)).Id;
                                drillDownInfo.TargetType = DrillDownTargetType.Row;
                            }

                            // Exactly one DrillDownInfo is added, so index 0 below is the one
                            // chosen above.
                            drillDownActionData.DrillDownInfoList.Add(drillDownInfo);
                            riskEventArgs.DrillDownActionData = drillDownActionData;

                            // An empty workpaper instance id shows an information message; the
                            // handler below is still called afterwards.
                            if (string.IsNullOrEmpty(drillDownActionData.DrillDownInfoList[0].WorkpaperInstanceId))
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_Missing_DrillDownWorkpaper"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            if (OnRiskDrillDown != null)
                            {
                                OnRiskDrillDown(riskEventArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// The helper is given the name Risk_ plus the workpaper instance id plus .xml (instance
        /// "42" gives Risk_42.xml) and the AutoRefreshNotification folder under the workpaper path.
        /// A failure is traced and leaves the control without notification refreshes.
        /// </summary>
        private void SetNotification()
        {
            try
            {
                m_notificationHelper = new NotificationHelper(string.Format("Risk_{0}.xml", m_infoToRiskPane.WorkpaperInstanceID), m_infoToRiskPane.WorkpaperPath + @"\AutoRefreshNotification");
                m_notificationHelper.InitializeNotification();
                m_notificationHelper.Notified += new NotificationHelper.NotifiedDelegate(m_notificationHelper_Notified);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the tree with the current pane info; failures are traced here so they do not
        /// propagate back into the notification helper.
        /// </summary>
        void m_notificationHelper_Notified()
        {
            try
            {
                using (new FunctionTimer())
                {
                    RefreshRisks(m_infoToRiskPane);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the service. Order matters: the list is fetched and every
        /// collection cleared, risks are sorted by level, AddTitleNode builds the title and level
        /// skeleton indexed by mainNodeList, the level builders chosen by binder type attach risks,
        /// and AddNoRiskNode fills levels left empty.
        /// </summary>
        public void RefreshRisks(IInfoToRiskPane infoToRiskPane)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (bRefreshCompleted)
                    {
                        bRefreshCompleted = false;
                        // The held pane info is updated from the argument before its BinderID is
                        // read for the fetch below.
                        m_infoToRiskPane.CopyData(infoToRiskPane);

                        RisksList = ClientServices.GetCollectedRisk(m_infoToRiskPane.BinderID);
                        // The tree and all derived collections are emptied first; mainNodeList in
                        // particular must be empty, since AddTitleNode adds keys with
                        // Dictionary.Add, which throws on a repeat.
                        tvwCollectedRisks.Nodes.Clear();
                        specificLevelRiskList.Clear();
                        financialLevelRiskList.Clear();
                        majorProgramLevelRiskList.Clear();
                        complianceLevelRiskList.Clear();
                        titleList.Clear();
                        mainNodeList.Clear();

                        if (RisksList != null && RisksList.Count > 0)
                        {
                            //Segregate Risks Based on Level.
                            foreach (CollectedRiskDetail collectedRiskDetail in RisksList)
                            {
                                // Title IDs are compared trimmed and upper-cased, so "t1" and " T1
                                // " count as one title; a repeat only writes a trace line.
                                if (!titleList.Contains(collectedRiskDetail.TitleID.Trim().ToUpper()))
                                {
                                    titleList.Add(collectedRiskDetail.TitleID.Trim().ToUpper());
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("Title ID Exists in the list");
                                }

                                // A risk of any other level type lands in no bucket and so never
                                // appears in the tree.
                                if (collectedRiskDetail.Type == RiskType.SpecificRisk)
                                {
                                    specificLevelRiskList.Add(collectedRiskDetail);
                                }
                                else if (collectedRiskDetail.Type == RiskType.Financial)
                                {
                                    financialLevelRiskList.Add(collectedRiskDetail);
                                }
                                else if (collectedRiskDetail.Type == RiskType.MajorProgram)
                                {
                                    // Major-program and compliance risks are stored through an
                                    // as-cast to CollectedMajorProgramComReqRisk, the type their
                                    // builders iterate with.
                                    majorProgramLevelRiskList.Add(collectedRiskDetail as CollectedMajorProgramComReqRisk);
                                }
                                else if (collectedRiskDetail.Type == RiskType.Compliance)
                                {
                                    complianceLevelRiskList.Add(collectedRiskDetail as CollectedMajorProgramComReqRisk);
                                }
                            }
                        }
                        // Builds the skeleton before any level builder runs, because each builder
                        // looks up its parent level node in mainNodeList.
                        AddTitleNode();
                        // The binder type picks the levels to fill: Title fills financial and
                        // specific, Engagement all four, MajorPrgmComReq major program and
                        // compliance, and any other type gets only the skeleton and placeholders.
                        switch (m_infoToRiskPane.BinderType)
                        {
                            case BinderType.Title:
                                AddFinancialRiskNode();
                                AddSpecificRiskNode();
                                break;

                            case BinderType.Engagement:
                                AddFinancialRiskNode();
                                AddSpecificRiskNode();
                                AddMajorProgramLevelRiskNode();
                                AddComplianceRequirementLevelRiskNode();
                                break;

                            case BinderType.MajorPrgmComReq:
                                AddMajorProgramLevelRiskNode();
                                AddComplianceRequirementLevelRiskNode();
                                break;

                            default:
                                break;
                        }
                        // Runs last: it must see which level nodes stayed empty, and the
                        // major-program and compliance builders read every existing child's Tag as
                        // a MajorProgramRiskAssociation, which an untagged placeholder added
                        // earlier could not provide.
                        AddNoRiskNode();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Reset in finally so that a refresh which threw does not block every later
                    // refresh.
                    bRefreshCompleted = true;
                }

            }
        }
        /// <summary>
        /// Add Title Node
        /// </summary>
        private void AddTitleNode()
        {
            try
            {
                // Multi-state titles are held back and added after all other titles, so they sit
                // at the end of the tree; for example titleList [MS1, C1] with MS1 multi-state
                // yields C1 first, then MS1.
                List<BaseTitleVersionData> msTitleList = new List<BaseTitleVersionData>();
                foreach (string titleID in titleList)
                {
                    // Matches the ID trimmed and case-insensitive against the content library; the
                    // first match wins, and a title with no match gets no nodes, so every builder
                    // skips its risks.
                    BaseTitleVersionData titleData = cLTitleList.
                                                         Find
                                                         (
                                                         pred =>
                                                         pred.ID.Trim().ToUpper() ==
                                                         titleID.Trim().ToUpper()
                                                         );

                    if (titleData != null)
                    {
                        if (titleData.Type != TitleType.MultiState)
                        {
                            AddTitleNode(titleData);
                        }
                        else
                        {
                            msTitleList.Add(titleData);
                        }
                    }
                }
                foreach (BaseTitleVersionData titleData in msTitleList)
                {
                    AddTitleNode(titleData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Add Title Node
        /// </summary>
        private void AddTitleNode(BaseTitleVersionData titleData)
        {
            try
            {
                // Adds one title node with four level children in fixed order: financial,
                // specific, major program, compliance. Financial and specific start visible only
                // for a Current title, the other two only for a MultiState title; a builder shows
                // a hidden level once it places a risk there.
                Node titleNode = new Node();
                titleNode.Text = titleData.ShortProductName;
                tvwCollectedRisks.Nodes.Add(titleNode);

                Node finNode = new Node();
                // The key is the level prefix plus the title ID, trimmed and upper-cased as a
                // whole, the same way the builders form their lookup keys from a risk's TitleID.
                finNode.Name = (FRiskName + titleData.ID).Trim().ToUpper();
                finNode.Text = ResourceHelper.GetString("Cntl_Fin_Risk");
                titleNode.Nodes.Add(finNode);
                finNode.Visible = (titleData.Type == TitleType.Current);
                // A key seen before makes Dictionary.Add throw; the catch traces it and this
                // title's remaining level nodes are not created.
                mainNodeList.Add(finNode.Name, finNode);

                Node specNode = new Node();
                specNode.Name = (SRiskName + titleData.ID).Trim().ToUpper();
                specNode.Text = ResourceHelper.GetString("Cntl_Spec_Risk");
                titleNode.Nodes.Add(specNode);
                specNode.Visible = (titleData.Type == TitleType.Current);
                mainNodeList.Add(specNode.Name, specNode);

                Node mpNode = new Node();
                mpNode.Name = (MPRiskName + titleData.ID).Trim().ToUpper();
                mpNode.Text = ResourceHelper.GetString("Cntl_MP_Risk");
                titleNode.Nodes.Add(mpNode);
                mpNode.Visible = (titleData.Type == TitleType.MultiState);
                mainNodeList.Add(mpNode.Name, mpNode);

                Node crNode = new Node();
                crNode.Name = (CRiskName + titleData.ID).Trim().ToUpper();
                crNode.Text = ResourceHelper.GetString("Cntl_CR_Risk");
                titleNode.Nodes.Add(crNode);
                crNode.Visible = (titleData.Type == TitleType.MultiState);
                mainNodeList.Add(crNode.Name, crNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Add No Risk Level Risk Node to Major Program Level and Compliance Requirement Level
        /// if the Major Program Level or Compliance Requirement Level does not have any risk.
        /// </summary>
        private void AddNoRiskNode()
        {
            try
            {
                Node noRiskNode = null;
                string noRiskLevelMessage = string.Empty;
                // Every level node of every title is checked, hidden ones included; a level with
                // no children gets one untagged placeholder node carrying that level's no-risk
                // text.
                foreach (KeyValuePair<string, Node> mainNode in mainNodeList)
                {
                    if (mainNode.Value.Nodes.Count == 0)
                    {
                        noRiskLevelMessage = string.Empty;
                        // The level is recognised by its key prefix; none of the four prefixes
                        // begins another, so the order of these tests does not change the result.
                        if (mainNode.Key.StartsWith(FRiskName.Trim().ToUpper()))
                        {
                            noRiskLevelMessage = ResourceHelper.GetString("Cntl_NO_Fin_Risk");
                        }
                        else if (mainNode.Key.StartsWith(SRiskName.Trim().ToUpper()))
                        {
                            noRiskLevelMessage = ResourceHelper.GetString("Cntl_NO_Spec_Risk");
                        }
                        else if (mainNode.Key.StartsWith(MPRiskName.Trim().ToUpper()))
                        {
                            noRiskLevelMessage = ResourceHelper.GetString("Cntl_NO_MP_Risk");
                        }
                        else if (mainNode.Key.StartsWith(CRiskName.Trim().ToUpper()))
                        {
                            noRiskLevelMessage = ResourceHelper.GetString("Cntl_NO_CR_Risk");
                        }

                        // A key matching none of the prefixes leaves the message empty and gets no
                        // placeholder.
                        if (noRiskLevelMessage != string.Empty)
                        {
                            noRiskNode = new Node();
                            noRiskNode.Text = noRiskLevelMessage;
                            mainNode.Value.Nodes.Add(noRiskNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Add Major Program Level Risk Node
        /// </summary>
        private void AddMajorProgramLevelRiskNode()
        {
            try
            {
                // Under each title's major program level, one node is built per association key
                // and shared by every risk with that key; under it come the risk node, an optional
                // workpaper node with its planned response, and one node per compliance
                // requirement with its program steps.
                Node workPaperNode = null;
                Node plannedResponseNode = null;
                Node majorProgramAssociationNode = null;
                Node complianceRequirementNode = null;
                Node programStepNode = null;

                foreach (CollectedMajorProgramComReqRisk riskData in majorProgramLevelRiskList)
                {
                    Node parentNode;
                    // A risk whose title has no level node, because the title was not found in the
                    // content library, leaves parentNode null and is skipped.
                    mainNodeList.TryGetValue((MPRiskName + riskData.TitleID).Trim().ToUpper(), out parentNode);
                    if (parentNode != null)
                    {
                        // Showing the level overrides the hidden start state AddTitleNode gives it
                        // for titles that are not multi-state.
                        parentNode.Visible = true;
                        foreach (MajorProgramRiskAssociation majorProgramRiskAssociation in riskData.MajorProgramRiskAssociationList)
                        {
                            majorProgramAssociationNode = null;
                            // Reuses an existing association node when keys match trimmed and
                            // case-insensitive; for example two risks both linked to key "mp1"
                            // become two children of one "mp1" node. Every child here is an
                            // association node, since placeholders are added only later.
                            foreach (Node riskNode in parentNode.Nodes)
                            {
                                if (((MajorProgramRiskAssociation)(riskNode.Tag)).Key.Trim().ToUpper() == majorProgramRiskAssociation.Key.Trim().ToUpper())
                                {
                                    majorProgramAssociationNode = riskNode;
                                    break;
                                }
                            }
                            if (majorProgramAssociationNode == null)
                            {
                                majorProgramAssociationNode = new Node();
                                majorProgramAssociationNode.Text = majorProgramRiskAssociation.Name;
                                majorProgramAssociationNode.Tag = majorProgramRiskAssociation;
                                parentNode.Nodes.Add(majorProgramAssociationNode);
                            }
                            // The label is the risk's name, or its description when the name is
                            // empty, passed through ReplaceCharForFlotie; every risk builder uses
                            // the same rule.
                            var majorProgramRiskNode = new Node { Text = riskData.Name == string.Empty ? CommonFunctions.ReplaceCharForFlotie(riskData.Description) : CommonFunctions.ReplaceCharForFlotie(riskData.Name) };
                            majorProgramRiskNode.Tag = riskData;
                            majorProgramRiskNode.Cells[0].Images.Image = drillDownImage;
                            majorProgramAssociationNode.Nodes.Add(majorProgramRiskNode);

                            workPaperNode = null;
                            // A workpaper node is added only when the association's drill-down
                            // names a workpaper instance; its label falls back to the name looked
                            // up in the binder when the drill-down has none.
                            if (!string.IsNullOrEmpty(majorProgramRiskAssociation.WorkpaperDrillDown.WorkpaperInstanceId))
                            {
                                workPaperNode = new Node();
                                workPaperNode.Text = string.IsNullOrEmpty(majorProgramRiskAssociation.WorkpaperDrillDown.WorkpaperName) ? GetWorkpaperName(majorProgramRiskAssociation.WorkpaperDrillDown.WorkpaperInstanceId) : majorProgramRiskAssociation.WorkpaperDrillDown.WorkpaperName;
                                workPaperNode.Tag = majorProgramRiskAssociation.WorkpaperDrillDown;
                                workPaperNode.Cells[0].Images.Image = drillDownImage;
                                majorProgramRiskNode.Nodes.Add(workPaperNode);
                            }

                            // The planned response node hangs under the workpaper node, so it is
                            // attached only when that node was created above; it carries the same
                            // drill-down as the workpaper node.
                            if (!string.IsNullOrEmpty(riskData.PlannedResponse))
                            {
                                plannedResponseNode = new Node();
                                plannedResponseNode.Text = ResourceHelper.GetString("Cntl_Planned_Response") + " " + riskData.PlannedResponse;
                                plannedResponseNode.Cells[0].Images.Image = drillDownImage;
                                plannedResponseNode.Tag = majorProgramRiskAssociation.WorkpaperDrillDown;
                                if (workPaperNode != null)
                                {
                                    workPaperNode.Nodes.Add(plannedResponseNode);
                                }
                            }

                            // Each compliance requirement becomes a node under the risk, tagged
                            // with its drill-down; its program step nodes are tagged with
                            // ProgarmStepLinkItems, which tvwCollectedRisks_NodeClick resolves
                            // through this parent's DrillDownInfo.
                            foreach (var auditAreaReleventAssertion in majorProgramRiskAssociation.ComplianceRequirementList)
                            {
                                complianceRequirementNode = new Node();
                                complianceRequirementNode.Text = string.IsNullOrEmpty(auditAreaReleventAssertion.WorkpaperDrillDown.WorkpaperName) ? GetWorkpaperName(auditAreaReleventAssertion.WorkpaperDrillDown.WorkpaperInstanceId) : auditAreaReleventAssertion.WorkpaperDrillDown.WorkpaperName;
                                complianceRequirementNode.Tag = auditAreaReleventAssertion.WorkpaperDrillDown;
                                complianceRequirementNode.Cells[0].Images.Image = drillDownImage;
                                majorProgramRiskNode.Nodes.Add(complianceRequirementNode);
                                foreach (ProgarmStepLinkItems programStepDetail in auditAreaReleventAssertion.CollectedProgramSteps)
                                {
                                    programStepNode = new Node();
                                    programStepNode.Text = programStepDetail.Name;
                                    programStepNode.Tag = programStepDetail;
                                    programStepNode.Cells[0].Images.Image = drillDownImage;
                                    complianceRequirementNode.Nodes.Add(programStepNode);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Add Compliance Requirement Level Risk Node
        /// </summary>
        private void AddComplianceRequirementLevelRiskNode()
        {
            try
            {
                // Same layout as the major program builder, under the compliance level: an
                // association node reused by key, then the risk, then one node per compliance
                // requirement with its program steps; no workpaper or planned response node is
                // added here.
                Node majorProgramAssociationNode = null;
                Node complianceRequirementNode = null;
                Node programStepNode = null;

                foreach (CollectedMajorProgramComReqRisk riskData in complianceLevelRiskList)
                {
                    Node parentNode;
                    // Looks up the compliance level node by the CPR prefix; a risk whose title has
                    // no such node is skipped.
                    mainNodeList.TryGetValue((CRiskName + riskData.TitleID).Trim().ToUpper(), out parentNode);
                    if (parentNode != null)
                    {
                        parentNode.Visible = true;
                        foreach (MajorProgramRiskAssociation majorProgramRiskAssociation in riskData.MajorProgramRiskAssociationList)
                        {
                            majorProgramAssociationNode = null;
                            foreach (Node riskNode in parentNode.Nodes)
                            {
                                if (((MajorProgramRiskAssociation)(riskNode.Tag)).Key.Trim().ToUpper() == majorProgramRiskAssociation.Key.Trim().ToUpper())
                                {
                                    majorProgramAssociationNode = riskNode;
                                    break;
                                }
                            }
                            if (majorProgramAssociationNode == null)
                            {
                                majorProgramAssociationNode = new Node();
                                majorProgramAssociationNode.Text = majorProgramRiskAssociation.Name;
                                majorProgramAssociationNode.Tag = majorProgramRiskAssociation;
                                parentNode.Nodes.Add(majorProgramAssociationNode);
                            }
                            var complianceRequirementRiskNode = new Node { Text = riskData.Name == string.Empty ? CommonFunctions.ReplaceCharForFlotie(riskData.Description) : CommonFunctions.ReplaceCharForFlotie(riskData.Name) };
                            complianceRequirementRiskNode.Tag = riskData;
                            complianceRequirementRiskNode.Cells[0].Images.Image = drillDownImage;
                            majorProgramAssociationNode.Nodes.Add(complianceRequirementRiskNode);

                            foreach (var auditAreaReleventAssertion in majorProgramRiskAssociation.ComplianceRequirementList)
                            {
                                complianceRequirementNode = new Node();
                                complianceRequirementNode.Text = string.IsNullOrEmpty(auditAreaReleventAssertion.WorkpaperDrillDown.WorkpaperName) ? GetWorkpaperName(auditAreaReleventAssertion.WorkpaperDrillDown.WorkpaperInstanceId) : auditAreaReleventAssertion.WorkpaperDrillDown.WorkpaperName;
                                complianceRequirementNode.Tag = auditAreaReleventAssertion.WorkpaperDrillDown;
                                complianceRequirementNode.Cells[0].Images.Image = drillDownImage;
                                complianceRequirementRiskNode.Nodes.Add(complianceRequirementNode);
                                foreach (ProgarmStepLinkItems programStepDetail in auditAreaReleventAssertion.CollectedProgramSteps)
                                {
                                    programStepNode = new Node();
                                    programStepNode.Text = programStepDetail.Name;
                                    programStepNode.Tag = programStepDetail;
                                    programStepNode.Cells[0].Images.Image = drillDownImage;
                                    complianceRequirementNode.Nodes.Add(programStepNode);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Add Financial Risk Node
        /// </summary>
        private void AddFinancialRiskNode()
        {
            try
            {
                // Each financial risk becomes a node under its title's financial level, named by
                // the risk Id. With a planned response, a node labelled with the drill-down
                // workpaper's name is added, holding a node with the planned response text; then
                // the risk's workpaper details follow through AddChildNode.
                Node plannedResponseNode = null;
                Node riskNode = null;
                // Counts the risks placed so far, so the first placed risk gets 0; the value is
                // passed to AddChildNode.
                int i = -1;

                foreach (CollectedRiskDetail riskData in financialLevelRiskList)
                {
                    Node parentNode;
                    mainNodeList.TryGetValue((FRiskName + riskData.TitleID).Trim().ToUpper(), out parentNode);
                    if (parentNode != null)
                    {
                        parentNode.Visible = true;
                        i++;
                        riskNode = new Node();
                        riskNode.Tag = riskData;
                        riskNode.Text = riskData.Name == string.Empty ? CommonFunctions.ReplaceCharForFlotie(riskData.Description) : CommonFunctions.ReplaceCharForFlotie(riskData.Name);
                        riskNode.Cells[0].Images.Image = drillDownImage;
                        riskNode.Name = riskData.Id;
                        parentNode.Nodes.Add(riskNode);

                        if (!string.IsNullOrEmpty(riskData.PlannedResponse))
                        {
                            plannedResponseNode = new Node();
                            plannedResponseNode.Tag = riskData.DrillDownDetail;
                            plannedResponseNode.Cells[0].Images.Image = drillDownImage;
                            // Uses the drill-down's workpaper name, or the name looked up by
                            // instance id when that is empty; an unknown id gives an empty label.
                            plannedResponseNode.Text = string.IsNullOrEmpty(riskData.DrillDownDetail.WorkpaperName) ? GetWorkpaperName(riskData.DrillDownDetail.WorkpaperInstanceId) : riskData.DrillDownDetail.WorkpaperName;
                            riskNode.Nodes.Add(plannedResponseNode);

                            // Both the workpaper node and this planned response node carry the
                            // risk's DrillDownDetail, so clicking either image sends the same
                            // drill-down.
                            var workPaperNode = new Node
                                {
                                    Text = ResourceHelper.GetString("Cntl_Planned_Response") + " " + riskData.PlannedResponse,
                                    Cells = { [0] = { Images = { Image = drillDownImage } } },
                                    Tag = riskData.DrillDownDetail
                                };
                            plannedResponseNode.Nodes.Add(workPaperNode);
                        }

                        // Workpaper and program step nodes are added after the planned response
                        // node, so they follow it among the risk's children.
                        if (riskData.WorkpaperDetailList != null && riskData.WorkpaperDetailList.Count > 0)
                        {
                            AddChildNode(riskNode, i, riskData);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void GetWorkPaperRowID(Node riskNode)
        {
        }
        /// <summary>
        /// Add Specific Risk Node
        /// </summary>
        private void AddSpecificRiskNode()
        {
            try
            {
                // Same as the financial builder, but under the specific level (SR prefix) and
                // without planned response nodes.
                Node riskNode = null;
                int i = -1;

                foreach (CollectedRiskDetail riskData in specificLevelRiskList)
                {
                    Node parentNode;
                    mainNodeList.TryGetValue((SRiskName + riskData.TitleID).Trim().ToUpper(), out parentNode);
                    if (parentNode != null)
                    {
                        parentNode.Visible = true;
                        i++;
                        riskNode = new Node();
                        riskNode.Tag = riskData;
                        riskNode.Text = riskData.Name == string.Empty ? CommonFunctions.ReplaceCharForFlotie(riskData.Description) : CommonFunctions.ReplaceCharForFlotie(riskData.Name);
                        riskNode.Cells[0].Images.Image = drillDownImage;
                        riskNode.Name = riskData.Id;
                        parentNode.Nodes.Add(riskNode);

                        if (riskData.WorkpaperDetailList != null && riskData.WorkpaperDetailList.Count > 0)
                        {
                            AddChildNode(riskNode, i, riskData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Adds one node per workpaper detail under the risk node, labelled by its name or, when
        /// that is empty, by the name looked up from its ID, and under each a node per program
        /// step, named by the step Id and tagged with the step.
        /// </summary>
        private void AddChildNode(Node parentNode, int nodeIndex, CollectedRiskDetail collectedRiskDetail)
        {
            try
            {
                // A null risk or parent node adds nothing.
                if (collectedRiskDetail == null || parentNode == null)
                {
                    return;
                }

                Node childNode = null;

                if (collectedRiskDetail.WorkpaperDetailList != null && collectedRiskDetail.WorkpaperDetailList.Count > 0)
                {
                    foreach (Interface.WorkpaperDetail workPaperDetail in collectedRiskDetail.WorkpaperDetailList)
                    {
                        var workpaperNode = new Node { Tag = workPaperDetail, Text = string.IsNullOrEmpty(workPaperDetail.Name) ? GetWorkpaperName(workPaperDetail.ID) : workPaperDetail.Name };
                        workpaperNode.Cells[0].Images.Image = drillDownImage;
                        parentNode.Nodes.Add(workpaperNode);

                        foreach (ProgramStepDetail programStepDetail in workPaperDetail.ProgramStepDetailList)
                        {
                            childNode = new Node();
                            childNode.Tag = programStepDetail;
                            childNode.Text = programStepDetail.Name;
                            childNode.Name = programStepDetail.Id;
                            childNode.Cells[0].Images.Image = drillDownImage;
                            workpaperNode.Nodes.Add(childNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the selected risk's full detail and hands it to OnEditRiskDetail after license,
        /// selection, title and level checks. A failed license or selection check returns without
        /// refreshing; a selected node that is not a risk falls through to the refresh.
        /// </summary>
        private void btnEditRisk_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.ManageRisks, true))
                        return;

                    if (tvwCollectedRisks == null || tvwCollectedRisks.SelectedNode == null || tvwCollectedRisks.SelectedNode.Tag == null)
                    {
                        return;
                    }
                    if (tvwCollectedRisks.SelectedNode.Tag is CollectedRiskDetail)
                    {
                        CollectedRiskDetail riskData = tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail;
                        // Only risks of the working title can be edited; a risk of another title
                        // stops here with a message.
                        if (!riskData.TitleID.IsStringEqual(m_infoToRiskPane.WorkingTitleID))
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Edit_Risk_OtherTitle"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        // CheckForValidTitle shows its own message when the risk level does not
                        // fit the working title's type.
                        if (!CheckForValidTitle((tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail).Type))
                            return;

                        BinderServices binderServices = new BinderServices();

                        string activityID = (tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail).Id;
                        RiskType riskType = (tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail).Type;
                        // The risk's own TitleID is passed, which the check above has already
                        // matched to the working title.
                        string riskDetail = ClientServices.GetRiskDetail(riskData.TitleID, m_infoToRiskPane.BinderID, null,
                                                                            null, activityID);
                        if (!string.IsNullOrEmpty(riskDetail))
                        {
                            RiskDetail collectedRiskDetail = new RiskDetail();
                            // Deserialized only to read RiskLevelType; the handler receives the
                            // raw string. An empty detail skips the handler but still refreshes.
                            collectedRiskDetail.Deserialize(riskDetail, false);

                            if (OnEditRiskDetail != null)
                            {
                                OnEditRiskDetail(collectedRiskDetail.RiskLevelType, riskDetail);
                            }
                        }
                    }
                    // Runs after OnEditRiskDetail returns, and also when the selected node was not
                    // a risk.
                    RefreshRisks(m_infoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the selected risk after a chain of checks, each of which may stop with a
        /// message: license, selection, working title, level type, editor rights and editing state
        /// of the related workpapers, default risk, user confirmation and program-step links. The
        /// tree is refreshed at the end unless a check returned early.
        /// </summary>
        private void btnDeleteRisk_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.ManageRisks, true))
                        return;

                    if (tvwCollectedRisks == null || tvwCollectedRisks.SelectedNode == null || tvwCollectedRisks.SelectedNode.Tag == null)
                    {
                        return;
                    }
                    if (tvwCollectedRisks.SelectedNode.Tag is CollectedRiskDetail)
                    {
                        if (!(tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail).TitleID.IsStringEqual(m_infoToRiskPane.WorkingTitleID))
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Edit_Risk_OtherTitle"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        if (!CheckForValidTitle((tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail).Type))
                            return;

                        string activityID = (tvwCollectedRisks.SelectedNode.Tag as CollectedRiskDetail).Id;

                        // Read before the permission checks but acted on only after them, so
                        // permission messages appear before the default-risk message.
                        bool isDefault = ClientServices.IsDefaultRisk(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, activityID);

                        string riskDetail = ClientServices.GetRiskDetail(m_infoToRiskPane.WorkingTitleID, m_infoToRiskPane.BinderID, null, null, activityID);

                        RiskDetail riskData = new RiskDetail();
                        riskData.Deserialize(riskDetail, true);

                        BinderServices binderServices = new BinderServices();

                        FlowInfo fInfo = null;
                        if (riskDetail != null)
                        {
                            // GetSourceData gives the workpaper the risk came from; when it names
                            // a workpaper instance, the editor-right and editing-state checks
                            // below are made against that workpaper.
                            fInfo = riskData.GetSourceData();
                        }

                        if ((fInfo != null) && (!string.IsNullOrEmpty(fInfo.WorkpaperInstanceID)))
                        {
                            if (!BinderServices.IsUserHasCurrentEditorRight(m_infoToRiskPane.BinderID, fInfo.WorkpaperInstanceID))
                            {
                                // The message lists the source workpaper by the index and name the
                                // binder service returns for it.
                                string wpInfo = binderServices.GetIndexAndNameOfWorkpaper(m_infoToRiskPane.BinderID, fInfo.WorkpaperInstanceID);

                                MessageBox.Show("You cannot modify risks because you are not the current editor for the following summary of risk assessment workpapers. Become the current editor before adding or editing a risk." + Environment.NewLine + wpInfo, "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }

                            // The editing-state check uses the fixed activity key
                            // PRIMARYMAJORCONTAINERLIST, the same key used for risks without a
                            // source workpaper below.
                            if (!BinderServices.IsRiskWorkpaperStateForEditing(m_infoToRiskPane.BinderID
                                                                                , m_infoToRiskPane.WorkingTitleID
                                                                                , "PRIMARYMAJORCONTAINERLIST"//activityId
                                                                                , true))
                            {
                                return;
                            }
                        }
                        else if (tvwCollectedRisks.SelectedNode.Tag is CollectedMajorProgramComReqRisk)
                        {
                            // With no source workpaper, each association of a major-program or
                            // compliance risk is checked: a missing KBA502 workpaper or a failed
                            // editing-state check stops at once, while missing editor rights are
                            // collected so one message lists every affected workpaper, one line
                            // each.
                            MajorProgramListData majorProgramList = (tvwCollectedRisks.SelectedNode.Tag as CollectedMajorProgramComReqRisk).MajorProgramRiskAssociationList;
                            string msWPInfo = string.Empty;
                            if (majorProgramList != null)
                            {
                                foreach (MajorProgramRiskAssociation majorProgramRisk in majorProgramList)
                                {
                                    if (!binderServices.IsBinderContainsKBA502(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID,
                                                                              majorProgramRisk.Key))
                                    {
                                        MessageBox.Show(
                                            "Your risk cannot be added because KBA-502S does not exist in the binder for at least one of the selected major programs. Go to New Knowledge Coach Workpaper and insert KBA-502S before adding the risk.", "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }

                                    if (!BinderServices.IsRiskWorkpaperStateForEditing(m_infoToRiskPane.BinderID
                                                                                       , m_infoToRiskPane.WorkingTitleID
                                                                                       , majorProgramRisk.Key//activityId
                                                                                       , true))
                                    {
                                        return;
                                    }

                                    if (!binderServices.IsUserHasCurrentEditorRightForKBA502(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, majorProgramRisk.Key))
                                    {
                                        string MPwpInfo = binderServices.GetIndexAndNameOfKBA502(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, majorProgramRisk.Key);

                                        msWPInfo = msWPInfo + MPwpInfo + Environment.NewLine;
                                    }
                                }

                                // Shown only when at least one association lacked editor rights,
                                // after all associations have been checked.
                                if (!string.IsNullOrEmpty(msWPInfo))
                                {
                                    MessageBox.Show("You cannot modify risks because you are not the current editor for the following summary of risk assessment workpapers. Become the current editor before adding or editing a risk." + Environment.NewLine + msWPInfo, "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }
                            }

                        }
                        else
                        {
                            // Any other risk without a source workpaper is checked against the
                            // KBA502 workpaper for PRIMARYMAJORCONTAINERLIST, first for editor
                            // rights, then for editing state.
                            if (!binderServices.IsUserHasCurrentEditorRightForKBA502(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, "PRIMARYMAJORCONTAINERLIST"))
                            {
                                string mswpInfo = binderServices.GetIndexAndNameOfKBA502(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, "PRIMARYMAJORCONTAINERLIST");

                                MessageBox.Show("You cannot modify risks because you are not the current editor for the following summary of risk assessment workpapers. Become the current editor before adding or editing a risk." + Environment.NewLine + mswpInfo, "ProSystem fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }
                            if (!BinderServices.IsRiskWorkpaperStateForEditing(m_infoToRiskPane.BinderID
                                                                               , m_infoToRiskPane.WorkingTitleID
                                                                               , "PRIMARYMAJORCONTAINERLIST"//activityId
                                                                               , true))
                            {
                                return;
                            }
                        }

                        // A default risk cannot be deleted; this test comes only after all
                        // permission checks have passed.
                        if (isDefault)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Delete_DefaultRisk"), ResourceHelper.GetMessageCaption());
                            return;
                        }

                        // Any answer other than Yes cancels, and the tree is not refreshed.
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_Delete_Risk"), ResourceHelper.GetMessageCaption(),
                                            MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }

                        // The service answers with a serialized error info about program steps
                        // linked to the risk. A type other than None is shown as a Yes/No question
                        // and only Yes deletes; a None type deletes at once.
                        string outErrorMsg = ClientServices.IsRiskLinkedInProgramSteps(m_infoToRiskPane.BinderID,
                                                                                       m_infoToRiskPane.WorkingTitleID,
                                                                                       null, null, activityID);
                        if (!string.IsNullOrEmpty(outErrorMsg))
                        {
                            ErrorInfo errorInfo = new ErrorInfo();
                            errorInfo.DeSerialize(outErrorMsg);
                            if (errorInfo.ErrorType != ErrorType.None)
                            {
                                if (MessageBox.Show(errorInfo.ErrorMessage, "ProSystem fx Knowledge Coach", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    ClientServices.DeleteRisk(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, m_infoToRiskPane.WorkpaperInstanceID, null, null, activityID);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                ClientServices.DeleteRisk(m_infoToRiskPane.BinderID, m_infoToRiskPane.WorkingTitleID, m_infoToRiskPane.WorkpaperInstanceID, null, null, activityID);
                            }
                        }
                        // Raised after the confirmed delete path and before the refresh rebuilds
                        // the tree.
                        if (OnEnableDisableRiskButtons != null)
                        {
                            OnEnableDisableRiskButtons(false); //disable edit and delete button
                        }
                    }
                    RefreshRisks(m_infoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void tvwCollectedRisks_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Edit and delete are enabled only while the selected node is tagged with a
                // CollectedRiskDetail; title, level, association, workpaper, step and placeholder
                // nodes all turn them off.
                if (((AdvTree)sender).SelectedNode == null || ((AdvTree)sender).SelectedNode.Tag == null || !(((AdvTree)sender).SelectedNode.Tag is CollectedRiskDetail))
                {
                    btnDeleteRisk.Enabled = false;
                    btnEditRisk.Enabled = false;
                }
                else if (((AdvTree)sender).SelectedNode.Tag is CollectedRiskDetail)
                {
                    btnDeleteRisk.Enabled = true;
                    btnEditRisk.Enabled = true;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Manual rebuild; the button is reachable only where the constructor made it
                    // visible.
                    RefreshRisks(m_infoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void CollectedRisks_Resize(object sender, EventArgs e)
        {
            try
            {
                // The tree is docked to the top, so its height is set to what the bottom panel
                // leaves; with the designer sizes that is 464 - 46 = 418.
                tvwCollectedRisks.Height = this.Height - pnlEditDelete.Height;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Selects the tree node of the given risk, picking the id to search by from the risk's
        /// level.
        /// </summary>
        public void LocateRiskInPane(RiskDetail riskDetail)
        {
            using (new FunctionTimer(4, riskDetail.Name))
            {
                try
                {
                    // Financial and major-program risks are found by their own Id, specific and
                    // compliance risks by the AssociatedRiskId of their first audit-area entry;
                    // with that list empty RowId stays empty and matches only a risk whose Id is
                    // empty.
                    string RowId = string.Empty;
                    if (riskDetail.RiskLevelType == RiskType.Financial)
                    {
                        RowId = riskDetail.Id;
                    }
                    else if (riskDetail.RiskLevelType == RiskType.SpecificRisk &&
                             riskDetail.AuditAreaReleventAssertionList.Count > 0)
                    {
                        RowId = riskDetail.AuditAreaReleventAssertionList[0].AssociatedRiskId;
                    }
                    else if (riskDetail.RiskLevelType == RiskType.MajorProgram)
                    {
                        RowId = riskDetail.Id;
                    }
                    else if (riskDetail.RiskLevelType == RiskType.Compliance &&
                             riskDetail.AuditAreaReleventAssertionList.Count > 0)
                    {
                        RowId = riskDetail.AuditAreaReleventAssertionList[0].AssociatedRiskId;
                    }


                    // Searches the nodes under each level node of every title, expanding each
                    // node visited; the break leaves only the inner loop, so later levels and
                    // titles are still walked.
                    foreach (Node parentNode in tvwCollectedRisks.Nodes)
                    {
                        foreach (Node levelNode in parentNode.Nodes)
                        foreach (Node node in levelNode.Nodes)
                        {
                            node.Expanded = true;
                            if (node.Tag != null && node.Tag is CollectedRiskDetail)
                            {
                                // Ids are compared exactly here, with no trimming or case change,
                                // unlike the title and association keys.
                                if (((CollectedRiskDetail)(node.Tag)).Id == RowId)
                                {
                                    // Only the title and level of the match are opened, so the
                                    // matched node is visible when it becomes selected.
                                    parentNode.Expanded = true;
                                    levelNode.Expanded = true;
                                    tvwCollectedRisks.SelectedNode = node;
                                    break;
                                }
                            }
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
        /// Locates the specified Risk Node in the Title Collected Risks Pane from Engagement,Major Program and Compliance Requirement Collected Risks Pane only.
        /// </summary>
        /// <param name="riskDetail">The risk detail.</param>
        /// <param name="riskId">The risk id for which the corresponding risk node to be located in the pane.</param>
        public void LocateRiskInPane(RiskDetail riskDetail, string riskId)
        {
            // The outer try also covers creating the FunctionTimer, which reads riskDetail.Name,
            // so a null riskDetail is traced rather than thrown.
            try
            {
                using (new FunctionTimer(4, riskDetail.Name))
                {
                    try
                    {
                        string RowId = string.Empty;
                        DrillDownInfo drillDownInfo = null;
                        // Financial and specific risks are searched by their own Id; major-program
                        // and compliance risks by the riskId argument, which is compared with
                        // drill-down row ids.
                        switch (riskDetail.RiskLevelType)
                        {
                            case RiskType.Financial:
                                RowId = riskDetail.Id;
                                break;
                            case RiskType.SpecificRisk:
                                RowId = riskDetail.Id;
                                break;
                            case RiskType.MajorProgram:
                                RowId = riskId;
                                break;
                            case RiskType.Compliance:
                                RowId = riskId;
                                break;
                        }

                        if (riskDetail.RiskLevelType == RiskType.Financial || riskDetail.RiskLevelType == RiskType.SpecificRisk)
                        {
                            // Like the other overload, but the title and level are expanded for
                            // every risk node visited, and the break leaves only the innermost
                            // loop.
                            foreach (Node parentNode in tvwCollectedRisks.Nodes)
                            {
                                foreach (Node levelNode in parentNode.Nodes)
                                foreach (Node node in levelNode.Nodes)
                                {
                                    parentNode.Expanded = true;
                                    levelNode.Expanded = true;
                                    node.Expanded = true;
                                    if (node.Tag != null && node.Tag is CollectedRiskDetail)
                                    {
                                        if (((CollectedRiskDetail)(node.Tag)).Id == RowId)
                                        {
                                            tvwCollectedRisks.SelectedNode = node;
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (riskDetail.RiskLevelType == RiskType.MajorProgram)
                        {
                            // Walks title, level, association and risk nodes; a risk node is
                            // selected when its Id equals riskDetail.Id and one of its children
                            // carries a DrillDownInfo whose RowId equals riskId, both compared
                            // trimmed and case-insensitive.
                            foreach (Node parentNode in tvwCollectedRisks.Nodes)
                            {
                                foreach (Node levelNode in parentNode.Nodes)
                                foreach (Node subParentNode in levelNode.Nodes)
                                {
                                    parentNode.Expanded = true;
                                    levelNode.Expanded = true;
                                    subParentNode.Expanded = true;
                                    if (subParentNode.Tag != null && subParentNode.Tag is MajorProgramRiskAssociation)
                                    {
                                        foreach (Node node in subParentNode.Nodes)
                                        {
                                            node.Expanded = true;
                                            if (node.Tag != null && node.Tag is CollectedRiskDetail)
                                            {
                                                foreach (Node internalnode in node.Nodes)
                                                {
                                                    drillDownInfo = internalnode.Tag is DrillDownInfo ? (DrillDownInfo)(internalnode.Tag) : null;

                                                    if (drillDownInfo != null && (drillDownInfo.RowId.Trim().ToUpper() == RowId.Trim().ToUpper()) && ((CollectedRiskDetail)(node.Tag)).Id.Trim().ToUpper() == riskDetail.Id.Trim().ToUpper())
                                                    {
                                                        tvwCollectedRisks.SelectedNode = node;
                                                        // Leaves only the loop over the risk's children; the
                                                        // search goes on through the rest of the tree, so a
                                                        // later match replaces this selection.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the name of the workpaper for the given instance id.
        /// </summary>
        /// <param name="workPaperInstanceID">The instance id of the workpaper.</param>
        /// <returns>The workpaper name for the given instance id.</returns>
        private string GetWorkpaperName(string workPaperInstanceID)
        {
            try
            {
                // The binder's workpaper list is fetched and deserialized only on the first call;
                // an empty answer still leaves an empty list, so later calls do not query the
                // service again.
                if (workPaperInformationList == null)
                {
                    BinderServices binderService = new BinderServices();

                    string workPaperInfoXml = binderService.GetAllWorkpaperInfoInBinder(m_infoToRiskPane.BinderID);

                    workPaperInformationList = new WorkpaperInformationList();

                    if (!string.IsNullOrEmpty(workPaperInfoXml))
                    {
                        workPaperInformationList.DeSerialize(workPaperInfoXml);
                    }
                }

                if (workPaperInformationList != null && workPaperInformationList.Count > 0)
                {
                    // An unknown instance id, an empty list or any failure gives an empty string,
                    // which then becomes the node's label.
                    WorkpaperInformation workPaperInformation = workPaperInformationList.GetWorkpaperByInstanceID(workPaperInstanceID);
                    if (workPaperInformation != null)
                    {
                        return workPaperInformation.WorkpaperName;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }
        /// <summary>
        /// Gets the name of the workpaper for the given workpaper detail.
        /// </summary>
        /// <param name="workPaperDetail">The workpaper details.</param>
        /// <returns>The workpaper name for the workpaper detail.</returns>
        private string GetWorkpaperName(Interface.WorkpaperDetail workPaperDetail)
        {
            try
            {
                // Prefers the detail's own Name and falls back to a lookup by its ID; a null
                // detail gives an empty string.
                if (workPaperDetail != null)
                {
                    if (!string.IsNullOrEmpty(workPaperDetail.Name))
                    {
                        return workPaperDetail.Name;
                    }

                    return GetWorkpaperName(workPaperDetail.ID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Determines whether the specific risk can be added in the current title.
        /// </summary>
        /// <param name="riskType">Mode of the risk being added.</param>
        /// <returns><c>true</c> if the specific risk type is valid for the current title type; otherwise, <c>false</c>.</returns>
        private bool CheckForValidTitle(RiskType riskType)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Financial and specific risks need a Current working title, major-program and
                    // compliance risks a MultiState one, the same split AddTitleNode uses for
                    // level visibility; any other risk type passes. A mismatch shows a message,
                    // and an exception returns false.
                    switch (riskType)
                    {
                        case RiskType.SpecificRisk:
                        case RiskType.Financial:
                            if (m_infoToRiskPane.TitleType != TitleType.Current)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_RiskTypeInvalid"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }
                            break;
                        case RiskType.MajorProgram:
                        case RiskType.Compliance:
                            if (m_infoToRiskPane.TitleType != TitleType.MultiState)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_RiskTypeInvalid"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }
                            break;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        #endregion
    }
}
