using System;
using System.Linq;
using System.Xml.XPath;
using System.ComponentModel;
using System.ServiceModel;

namespace Galdalin.KnowledgeCoach.Interface
{
    public enum ObjectPropertyType
    {
        Answer,
        Comment,
        Description,
        SignOff,
        DynamicText,
        None,
        TextBox,
        Container,
        // Members the DataObjects part (073) uses, added at the end.
        Default,
        EditableBooleanInformation,
        NOT_SPECIFIED,
        Notes,
        ReadOnly,
        Response,
        UserEntered,
        lvmList,
        picturepath,
        procedureStep,
        radiobutton,
        // Other names of members above, listed last so that no member after them is renumbered.
        signOff = SignOff,
        none = None,
    }
    public enum ObjectCollectionType
    {
        Normal,
        ReadOnly,
        Form,
        UserObjectCollection,
        None,
        // Members the DataObjects part (073) uses, added at the end.
        DataTransfer,
        NotAvailable,
        Standard,
    }
    /// <summary>
    /// RecreateConditional and IncrementalConditional are numbered implicitly as 2 and 3.
    /// </summary>
    public enum TableCreationMode
    {
        RecreateTable = 0,
        Incremental = 1,
        RecreateConditional,
        IncrementalConditional
    }
    /// <summary>
    /// None is 0, so a default State is None.
    /// </summary>
    public enum State
    {
        None = 0,
        Added,
        Updated,
        Deleted,
        NotFound,
        // Members the DataObjects part (073) uses, added at the end.
        UNKNOWN,
        MODIFIED,
        UNCHANGED,
        UnReferenced,
        // Other names of members above, listed last so that no member after them is renumbered.
        ADDED = Added,
        DELETED = Deleted,
        // The names the OpenXML Word renderer (part 152) gives the row states the DataObjects part (073) sets.
        New = Added,
        Removed = Deleted,
        Customized = MODIFIED,
        Modified = MODIFIED,
        Unchanged = UNCHANGED,
    }
    public enum WorkpaperRenderState
    {
        NotYetOpen = 0,
        OpenForFirstTime = 1,
        AlreadyOpen = 2,
        // Members the DataObjects part (073) uses, added at the end.
        Initialized,
        Undefined,
    }
    /// <summary>
    /// Members are numbered implicitly from 0, with None as 0. Inserting or moving a member
    /// renumbers every member after it.
    /// </summary>
    public enum KCLicenceCheckModule
    {
        None,
        ViewKCGuidance,
        ViewTips,
        ViewContentUpdates,
        ViweAnswerEffets,
        AnswerQuestionInFloatieCell,
        AddEditClearComments,
        ResetAnswer,
        DrillDownToSourceTarget,
        ViewDiagnostics,
        DrillDownToDiagnostic,
        DeleteDiagnostic,
        PublishWorkpaper,
        SetResponseCellRollForward,
        InsertDeleteRowColumn,
        DeleteTables,
        ViewARMLinks,
        OpenWorkpaperReference,
        InsertWrokpaperReference,
        AddEditDeleteRisk,
        ViewRiskPane,
        AddCustomProgramStep,
        EditProgramStep,
        DeleteProgramStep,
        ProgramStepSignOff,
        MarkProgramStepNA,
        ConfigureProgramStepSignOff,
        RemoveProgramStepSignOff,
        ViewProgramStepPane,
        SelectProgramStep,
        DeselectProgramStep,
        ViewFilterList,
        SelectItemFromFilterList,
        AddKCTitle,
        ReleaseKCTitle,
        // Members the knowledge-coach services part (036) uses, added at the end (InsertWorkpaper is 34: no
        // number stands for it in the tree); Diagnostic names DeleteDiagnostic, which its caller guards.
        InsertWorkpaper,
        // A member the title controls (025) use, added at the end (35: no number stands for it in the tree).
        WorkingTitle,
        Diagnostic = DeleteDiagnostic,
        // Members the knowledge-coach Excel workbook (038) uses (36 and 37: no number stands for them in the tree);
        // AddRisks and AnswerEffects name the existing modules.
        RiskSummary = 36,
        Core = 37,
        AddRisks = AddEditDeleteRisk,
        AnswerEffects = ViweAnswerEffets,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        AddNewStep = 100,
        AllowProgramStepSuggestions = 101,
        CCHCAMPAIGNNAME = 102,
        Floatie = 103,
        RemoveStep = 104,
        Render = 105,
        SignOff = 106,
        Validate_PublicLogic = 107,
        WPRefernce = 108,
        others = 109,
        KBA500_EffectsOfAnswers = 110,
        KBA501_27KBA_Npane = 111,
        KBA502_27KBA_Edit_Modify = 112,
        KBA504_26KBA_Programs = 113,
        KBA505_EditingResponses = 114,
        KBA506_25_Diagnostics = 115,
        KBA506_26KBA_Diagnostics = 116,
        KBA507_25_Diagnostics = 117,
        KBA508_AddingRisks = 118,
        KBA509_27KBA_Risk_Manager = 119,
        KBA512_ProgramStepNA = 120,
        KBA514_ProgramStepSignoff = 121,
        KBA800_800Help = 122,
        KBA802_ContentUpdateDrawer = 123,
        // Names that the same part gives members above.
        KC174Module = AddRisks,
        KC299Module = RiskSummary,
        KC268Module = Core,
        ViewContextModule = AnswerEffects,
        // Names the title controls' risk, diagnostic and program-step panes (025) give modules above; GenerateExe
        // (124: no number stands for it in the tree, and it collides with no other) guards saving a specific risk.
        ManageRisks = AddEditDeleteRisk,
        AuditPlanSelectedDiagnosticDelete = DeleteDiagnostic,
        AddingProgramStepTouseControl = SelectProgramStep,
        RemovingProgramStepTouseControl = DeselectProgramStep,
        GenerateExe = 124,
        // The names the knowledge-coach Word document (013, the older form of 012's FacadeWord) gives the modules that
        // FacadeWord checks at the same places.
        AddIn = Render,
        kcWordWorkpaper = WPRefernce,
        ReviewNotes = SignOff,
        Search = Validate_PublicLogic,
        Tailoring = Floatie,
        AuditAPath = AddNewStep,
    }
    /// <summary>
    /// None is last, at 16, so a default value is UpdateSelectedProgramStep, not None.
    /// </summary>
    public enum NotificationTransactionType
    {
        UpdateSelectedProgramStep = 0,
        InsertCustomProgramStep,
        DeleteProgramStep,
        RefreshRisk,
        DeleteRisk,
        UpdateCell,
        UpdateBinderInfo,
        InsertRowInTable,
        DeleteRowInTable,
        UpdateWorkpaper,
        SignOff,
        DeleteDiagnostic,
        Undo,
        RejectChanges,
        AcceptChanges,
        ModifyList,
        None,
        After,
        // Members the DataObjects part (073) uses, added at the end.
        AddWorkPaper,
        NotifyWorkpaperDataChange,
        SaveWorkpaper,
        CreateNotificationDataChange,
        NotifyElementVisibilityChange,
    }
    /// <summary>
    /// The default, 0, is Installed; None is 2.
    /// </summary>
    public enum TitleStatus
    {
        Installed = 0,
        Released,
        None,
        NotinKCCatalouge,
        // Members the knowledge-coach services part (036) uses, added at the end (Unknown is 4: no number stands for
        // it in the tree). Course (not yet released) and Production/ACTIVE (released) name the existing states.
        Unknown,
        Course = Installed,
        Production = Released,
        ACTIVE = Released,
    }
    /// <summary>
    /// Plain sequential values 0 to 5, not bit flags. Each value names a single right, and values
    /// cannot be combined with OR.
    /// </summary>
    public enum UserRights
    {
        CanUserAcceptReject,
        CanUserSignoff,
        CanUserDeleteDiagnostics,
        CanUserOverrideRollForwardSettings,
        CanKeepProgramStepSignOff,
        CanUserCreateWP,
        // Other names of members above, used by the knowledge-coach services part (036).
        Manager = CanUserCreateWP,
        ChangeSignOff = CanKeepProgramStepSignOff,
        ChangeResponse = CanUserOverrideRollForwardSettings,
    }
    public enum RFRetainData
    {
        Nuetral,
        KeepAnswer,
        ResetAnswer,
        None,
        Retain_Always,
        // Members the DataObjects part (073) uses, added at the end.
        Accept,
        Keep,
        KeepMyLastPeriodData,
        Reject,
        Reset,
        UpdateWithOriginalData,
        WpSetting,
        // Other names of members above, used by the knowledge-coach services part (036).
        RetainAllData = KeepAnswer,
        ResetResponses = ResetAnswer,
    }
    /// <summary>
    /// None is 4, so a default RiskType is AssertionLevel.
    /// </summary>
    public enum RiskType
    {
        AssertionLevel = 0,
        FinancialLevel,
        MajorProgramLevel,
        ComplianceRequirementLevel,
        None,
        AuditAreaLevel,
        // Members the base extension (part 120) uses, added at the end; Assertion, AssertionLevelRisk,
        // Financial and FinancialLevelRisk name the existing levels.
        ProgramStepLevelSpecific,
        FinancialStatementLevel,
        Engagement,
        RelatedStatementLevel,
        Inherent,
        Assertion = AssertionLevel,
        AssertionLevelRisk = AssertionLevel,
        Financial = FinancialLevel,
        FinancialLevelRisk = FinancialLevel,
        // Members the Clarity base extension (part 150) uses, added at the end; AssertionRisk,
        // AuditArea, FinancialRisk and FinancialStatement name the existing levels.
        AssertionRisk = AssertionLevel,
        AuditArea = AuditAreaLevel,
        FinancialRisk = FinancialLevel,
        FinancialStatement = FinancialStatementLevel,
        ARMFinancialStatementAssertionRisk = 11,
        FilPlanning = 12,
        ProgramLevel = 13,
        References = 14,
        SpecificRisk = 15,
        WholeWorkpaper = 16,
        // Members the title controls (025) use (17 and 18: no number stands for them in the tree).
        Synthesis = 17,
        AssertionIssue = 18,
        // Members the knowledge-coach Excel workbook (038) uses (19 to 24: no number stands for them in the tree, and
        // these collide with no other); SpecificLevel and ComplianceRequirements name the existing levels (012 calls
        // them SpecificRisk and ComplianceRequirementRisk).
        Cumulative = 19,
        Individual = 20,
        Account = 21,
        Location = 22,
        LocationAndAccount = 23,
        RiskSummary = 24,
        SpecificLevel = SpecificRisk,
        ComplianceRequirements = ComplianceRequirementLevel,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        AcceptTitle = 100,
        CancelOut = 101,
        IndividualTaxRisk = 102,
        KBComplianceRequirement = 103,
        KBFinancialStatement = 104,
        KBMajorProgram = 105,
        KBRiskSummary = 106,
        KBSpecific = 107,
        MajorProgramCommonReqRisk = 108,
        MajorProgramRisk = 109,
        SummaryOfEngagement = 110,
        SummaryOfIndividualTaxRisk = 111,
        // Names that the same part gives members above.
        FinancialStatementLevelRisk = FinancialStatementLevel,
        MajorProgramLevelRisk = MajorProgramLevel,
        ComplianceRequirementRisk = ComplianceRequirementLevel,
        SummaryOfRisk = RiskSummary,
        // Members the title controls' risk panes (025) use: GeneralRisk and TransactionCycle (112 and 113: no number
        // stands for them in the tree, and these collide with no other); the others name levels above.
        GeneralRisk = 112,
        TransactionCycle = 113,
        MajorProgram = MajorProgramLevel,
        Compliance = ComplianceRequirementLevel,
        ComplianceRequirement = ComplianceRequirementLevel,
        FSLevelRisk = FinancialStatementLevel,
        CollectedRisks = RiskSummary,
        // Members the knowledge-coach Word document (013) uses: Audit, Process, Inspection and Control (114 to 117: no
        // number stands for them in the tree, and these collide with no other); the others name the levels that 012's
        // FacadeWord uses at the same places.
        Audit = 114,
        Process = 115,
        Inspection = 116,
        Control = 117,
        Workpaper = Account,
        MajorProgramCompanyLevel = MajorProgramRisk,
        MajorProgramReqLevel = MajorProgramCommonReqRisk,
    }
    //This enum declares the different types of Properties
    public enum PropertyState
    {
        NoCustomization,//property is not customized
        NotAvailable,
        System,//property is system PROPERTIES
        User,//property is created bby user
        CorrectLevel,
        RF,
        UserModification,
        // Members the DataObjects part (073) uses, added at the end.
        CustomisationWithReset,
        CustomisationWithoutReset,
        Default,
        Fresh,
        Modified,
        None,
        Original,
        Unchanged,
        Unset,
        UpdatedClient,
        UpdatedRFRetain,
    }
    public enum ServicePerBinder
    {
        Unknown,
        Yes,
        No,
        // Other names of members above, used by the knowledge-coach services part (036): one service per binder
        // (Yes) or one shared service for all binders (No).
        UnKnown = Unknown,
        PerBinder = Yes,
        OneServicePerBinder = Yes,
        KB = No,
        OneService = No,
    }

    /// <summary>
    /// this enum declares the Tip category like Practice Points,Auditors alerts etc.
    /// </summary>
    public enum TipCategory
    {
        /// <summary>
        /// None is -1, which makes PracticePoints 0 and so the default value.
        /// </summary>
        None = -1,
        PracticePoints,
        AuditAlerts,
        Examples,
        OptionalWPs,
        Resources,
        ViewRules,
        ViewUpdates,
        ViewAnswerEffects,
        // The names the knowledge-coach Excel workbook (038) gives these categories, listed last.
        unknown = None,
        UpdatesForTopic = ViewUpdates,
        AnswerAffectsForTopic = ViewAnswerEffects,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        ContentChange = 100,
        Default = 101,
        IfExpression = 102,
        Main = 103,
        Rule = 104,
        Text = 105,
        // The names the knowledge-coach Word document (013) gives the categories that 012's FacadeWord shows at the
        // same places.
        Cell = Main,
        Tip = Text,
        WhatThisCalls = IfExpression,
        ContentUpdateInformation = ContentChange,
    }

    //This enum declares the different types of Rollforward GCustomization
    public enum RollForwardCustomizationCommand
    {
        None,
        Accept,
        Reject
    }
    /// <summary>
    /// This enum describes Workpaper state's discrete values.
    /// </summary>
    public enum WorkpaperState
    {
        /// <summary>
        /// Values are explicit. The initial states are 1 to 3 and the matching pending states are 4
        /// to 6, so each pending value equals its initial value plus 3 (InitialPaste 2,
        /// PendingPaste 5).
        /// </summary>
        None = 0,
        InitialRollForward = 1,
        InitialPaste = 2,
        InitialUpdateWorkpaper = 3,
        /// <summary>
        /// Pending Rollfroward Accept eg. Edit Existing Workpaper
        /// </summary>
        PendingRollForward = 4,
        /// <summary>
        /// Pending Paste Accept/Reject eg. Image not Copied from source on RF
        /// </summary>
        PendingPaste = 5,
        /// <summary>
        /// Pending Update Workpaper Accept/Reject eg. Title Not Found or TitleID Not Found.
        /// </summary>
        PendingUpdateWorkpaper = 6,
        Created,
        // Members the DataObjects part (073) uses, added at the end.
        Deleted,
        EditInProgress,
        EditInProgressPending,
        FRESH,
        Finalized,
        GENERATEDSTEPCOPY,
        New,
        NewEditInProgress,
        NewEditInProgressPending,
        NewPending,
        NewUpdateAvailable,
        Old,
        REDISTRIBUTESTEPCOPY,
        Ready,
        RolledForward,
        TRANSFERREDSTEPCOPY,
        // Members the knowledge-coach services part (036) uses, added at the end (24 to 26: no number stands for
        // them in the tree).
        NotCreatedInExtendedView,
        Normal,
        LinkTransversalNotProvided,
    }


    public enum ValidTargetType
    {
        None,
        ForInsertWpReference,
        ForInsertTickMark,
        /// <summary>
        /// Jumps to 5, so the values 3 and 4 name no member.
        /// </summary>
        ForPasteTBLink = 5,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        ActionTable = 100,
        WholeRow = 101,
        WholeTable = 102,
    }

    public enum TitleType
    {
        None = 0,
        Financial = 1,
        SingleAudit = 2,
        Commercial = 3,
        Standard_Binder = 4,
        Public_Binder = 5,
        ServiceTemplate = 6,
        // A member the knowledge-coach services part (036) uses; 7 collides with no other.
        PPC = 7,
        // The names the knowledge-coach Excel workbook (038) gives the financial-statement and single-audit titles.
        FSAudit = Financial,
        Single = SingleAudit,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        Lor = 100,
        Risk = 101,
        // Names that the same part gives members above.
        FinancialStatementTitle = Financial,
        SingleAuditTitle = SingleAudit,
        // The names the title controls' risk panes (025) give the titles whose financial and specific risks
        // (Current, Financial) or major-program and compliance risks (MultiState, MajorProgram) they show.
        Current = Financial,
        MultiState = SingleAudit,
        MajorProgram = SingleAudit,
        // Members the knowledge-coach Word document (013) uses (102 and 103: no number stands for them in the tree).
        AuditProcess = 102,
        Inspection = 103,
    }

    /// <summary>
    /// Shares member names with WordElementType but not their numbers. Row is 3 here and 2 there,
    /// and Paragraph is 4 here and 3 there, so values cannot be cast between the two types.
    /// </summary>
    public enum UIElementType
    {
        None = 0,
        Table = 1,
        TableHeader = 2,
        Row = 3,
        Paragraph = 4,
        EmptyRow = 5,

        Tip = 6,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        CellData = 100,
        ExcelRange = 101,
        LineItem = 102,
        TableCell = 103,
        TableRow = 104,
        TipTableElement = 105,
        TitlePage = 106,
        WorkPaperPicture = 107,
        WorkpaperParagraphElement = 108,
        WorkpaperRow = 109,
        WorkpaperTable = 110,
        WorkpaperThTable = 111,
        // Names that the same part gives members above.
        TABLE = Table,
    }

    public enum WordElementType
    {
        None = 0,
        Table = 1,
        Row = 2,
        Paragraph = 3,
        Image = 4,
        // Names that the same part gives members above.
        NONE = None,
    }

    public enum ReferenceLinkType
    {
        None,
        Workpaper,
        ARMLink,
        // Other names of members above, used by the OpenXML Word renderer (part 152).
        WorkPaper = Workpaper,
        ARM = ARMLink,
        // Other names used by the knowledge-coach services part (036).
        WPRefTable = Workpaper,
        ARMTable = ARMLink,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        ARM_WP_REFERENCE = 100,
        // The name the knowledge-coach Word document (013) gives the reference 012 checks at the same place.
        IntralinkReference = ARM_WP_REFERENCE,
    }

    public enum WorkpaperRenderType
    {
        Word = 0,
        Excel,
        NotIdentified,
        Invalid,
        DOCX,
        XLSX,
        WORD,
        EXCEL,
        Native,
        // A member the collected-risks pane (025) uses (9: no number stands for it in the tree).
        SWE = 9,
        // The name the knowledge-coach Word document (013) gives the Word render type.
        Normal = Word,
    }

    /// <summary>
    /// Starts at 1, so default(TemplateCellType), which is 0, names no member. TemplateRowType
    /// below does the same.
    /// </summary>
    public enum TemplateCellType
    {
        Text = 1,
        Tip = 2,//text property
        DynamicAnswerField = 3,//for Workpaper answer
        Blank = 4,//text property
        Radio = 5,//Unused
        CheckBox = 6,//Unused
        /// <summary>
        /// For the SignOff table cells, as defined in the kcTemplate
        /// </summary>
        SignOff = 7,
        /// <summary>
        /// For Engagement level Client Info Tables
        /// </summary>
        DropDownField = 8,
        // Members the DataObjects part (073) uses, added at the end.
        None,
        SIGNOFF,
        TEXT,
        // Members the OpenXML Word renderer (part 152) uses, added at the end.
        DECORATIVE,
        LABEL_HEADER,
        LABEL,
        ROWINDEX_HEADER,
        ROWINDEX,
        UNCONSTRAINED_INPUT,
        UNCONSTRAINED_INPUT_HEADER,
        VALUE,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        Checkbox = 100,
        Currency = 101,
        DataEntry = 102,
        Dropdown = 103,
        NaCheckBox = 104,
        NumericDataEntry = 105,
        Signoff = 106,
        TextBox = 107,
        Unknown = 108,
        // Members the knowledge-coach Word document (013) uses (109 to 113: no number stands for them in the tree, and
        // these collide with no other); the others name the cell types above that 012 checks at the same places.
        ApprovedBy = 109,
        Display = 110,
        ForReview = 111,
        ProgramStep = 112,
        ReadOnlyCell = 113,
        multiselect = Checkbox,
        singleselect = Radio,
        textfreeform = TextBox,
    }

    /// <summary>
    /// No member is 0, so default(TemplateTableType) matches no name.
    /// </summary>
    public enum TemplateTableType
    {
        /// <summary>
        /// The Obsolete attribute applies only to RiskSummary; the members after it are not marked.
        /// </summary>
        [Obsolete("Following enums are not required.")]
        RiskSummary = 1,
        ProgramStep = 2,
        TailoringQuestion = 3,
        Scoping = 4,
        Mapping = 5,
        StandardQuestionAnswer = 6,
        AssertionRisk = 7,
        FianacialRisk = 8,
        AssertionRiskSummary = 9,
        FinancialRiskSummary = 10,
        RelevaltAssertion = 11,
        ListofFinancialStatementAssertions = 12,
        ListofAuditObjectivesTable = 13,
        OperatingEffectivenessofControls = 14,
        SubstantiveAnalyticalProcedures = 15,
        IssuesorFindings = 16,
        ResultsSectionModified = 17,
        ClientName = 18,
        RiskofMaterialMisstatement = 19,
        /// <summary>
        /// None is 20, not the lowest or the last value. From here down the values are not in
        /// numeric order.
        /// </summary>
        None = 20,
        SignificantMatters = 82,
        ControlDeficiency = 23,
        OtherMatters = 22,
        Specialist = 85,
        KBA101Specialist = 90,
        /// <summary>
        /// 91, the one free number between KBA101Specialist and KBA101ServiceOrg, so that it is not
        /// Specialist's 85; table types are stored by name (tttype, tbtype).
        /// </summary>
        ServiceOrg = 91,
        KBA101ServiceOrg = 92,
        BasicITcontrols = 93,
        OtherAuditorQualification = 94,
        IntervieweeInfo = 95,
        GovernanceIntervieweeInfo = 96,
        OthersIntervieweeInfo = 97,
        NonCompliance = 66,
        OperatingEffectiveness = 67,
        FinancialLevelRisk = 98,
        MajorProgramLevelRisk = 99,
        FinancialLevelProgramStepRisk = 100,
        MajorProgramLevelProgramStepRisk = 101,
        UserDefined = 21,
        // Members the base extension (part 120) uses, added at the end; ProgramSteps, FinancialRisk and
        // AssertionLevelRisk name the existing tables.
        ProgramSteps = ProgramStep,
        FinancialRisk = FianacialRisk,
        AssertionLevelRisk = AssertionRisk,
        Header = 102,
        AuditFinancialLevelRisks = 103,
        AuditProgram = 104,
        SheetElement = 105,
        Question = 106,
        // Members the Clarity base extension (part 150) uses, added at the end.
        AssociatedProgramStep = 108,
        AuditProcedures = 109,
        AuditProgramStep = 110,
        Management_Planning = 111,
        RiskMatrix = 112,
        UNKNOWN = 113,
        // Members the DataObjects part (073) uses, added at the end.
        Paragraph,
        TemplateEmpty,
        // Members the OpenXML Word renderer (part 152) uses, added at the end (116 to 119: no number stands for
        // them in the tree, and these collide with no other).
        Grid,
        Chart,
        Rollforward,
        RollforwardHistorical,
        // Member the control library (008) uses, added at the end (120: no number stands for it in the tree, and it
        // collides with no other).
        ExcelLike = 120,
        // A member the roll-forward summary (008) starts from before it knows an element's table type (121: no number
        // stands for it in the tree).
        InvalideTable = 121,
        // Other names of members above, listed last so that no member after them is renumbered.
        Unknown = UNKNOWN,
        // Members the VSTO facade (012) uses (130 onward: no number stands for them in the tree, and these collide with no other).
        ContentRKATable = 130,
        Custom = 131,
        Detail = 132,
        MajorProgramComRiskTable = 133,
        MajorProgramRiskTable = 134,
        NotFound = 135,
        PerformanceStandards = 136,
        ProgramsTable = 137,
        // Members the knowledge-coach Word document (013) uses (138 to 143: no number stands for them in the tree, and
        // these collide with no other); PROGRAM_STEP names ProgramStep, which 012 checks at the same places.
        RISK_PROGRAM = 138,
        RISK_SUMMARY = 139,
        GENERIC_RISKMATRIX = 140,
        RISK_APPROACH = 141,
        FreeForm = 142,
        SignOff = 143,
        Signoff = SignOff,
        PROGRAM_STEP = ProgramStep,
    }

    public enum TemplateRowType
    {
        TableHeader = 1,
        Question = 2,
        ProgramStep = 3,
        Text = 4,
        TableSectionHeader = 5,
        Generic = 6,
        // Members the DataObjects part (073) uses, added at the end.
        FORM,
        None,
        // Members the OpenXML Word renderer (part 152) uses, added at the end.
        COLUMN_HEADER,
        // Other names of members above, listed last so that no member after them is renumbered.
        Header = TableHeader,
        HeaderRow = TableHeader,
    }

}
