using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Chooses the transport returned by IConfiguration.GetBinding.
    /// </summary>
    public enum BindingType { HTTP, TCP }
    public delegate void CloseForm();
    public delegate void CustomPSL();
    public delegate void DiagnosticGridMouseDoubleClickEventHandler(DiagnosticEventArgs args);
    public delegate void DiagnosticNotificationHandler(string diagnosticDrill);
    public delegate void DragDropItemDropped(string draggedItems);
    public delegate void EditClosed(bool hasChanged);
    public delegate void EnableDisableDeleteRiskButton(bool isEdit);
    public delegate void EnableDisableRiskDeleteButton(bool isEnabled);

    /// <summary>
    /// Order sets the underlying values; insert new members at the end if the numbers are stored
    /// anywhere.
    /// </summary>
    public enum ContextMenuCommands
    {
        RefreshWP,
        AddFinancialLevelRisk,
        AddAssertionLevelRisk,
        AddMajorProgramLevelRisk,
        AddComplianceRequirementLevelRisk,
        EditRisk,
        ProgramStepLibrary,
        ShowDiagnostics,
        FindDiagnostic,
        SignOff,
        AnswerEffects,
        InsertWPReference,
        CreateWPnote,
        OpenWPReference
    }

    public enum ActionType
    {
        DrillDown,
        TipInfo,
        KeepCustomization,
        ResetCustomization,
        // Members the OpenXML Word renderer (part 152) uses, added at the end; their names go into content control tags.
        Tip,
        TIP,
        DoubleClick,
        zOOM,
        Customize,
    }

    public enum BinderType
    {
        None,
        FinancialAudit,
        FinancialWithSingleAudit,
        SingleAudit,
        Unknown,
        Private,
        Independent,
        Public,
        // A member the knowledge-coach services part (036) uses, added at the end (8: no number stands for it).
        EngagementBinder,
        // A member the title controls (025) use, added at the end (9: no number stands for it).
        PCAOBObjective,
        // Members the knowledge-coach Excel workbook (038) uses, added at the end (10 and 11: no number stands for
        // them): the single-entity and group binders whose risk kinds it limits.
        SINGLE,
        GROUP,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        Audit = 100,
        BriefIndividualTax = 101,
        // The names the collected-risks pane (025) gives binders above: Title shows financial and specific risks,
        // MajorPrgmComReq major-program and compliance risks, Engagement all four. KBAScanTemplate (102: no
        // number stands for it in the tree, and it collides with no other).
        Title = FinancialAudit,
        Engagement = FinancialWithSingleAudit,
        MajorPrgmComReq = SingleAudit,
        KBAScanTemplate = 102,
    }

    public enum CustomizeStatus
    {
        Inserted,
        Updated,
        Deleted,
        None,
        Added,
        Change_NotApplied,
        Delete,
        IsAdded,
        UnChanged,
        // Members the base extension (part 120) uses, added at the end.
        New,
        N,
        // Members the DataObjects part (073) uses, added at the end.
        CUST_STATUS_ORIGINAL,
        Insert,
        IntermediateSaved,
        NULL,
        NotCustomized,
        Reviewer,
        Update,
        Include,
        // Members the OpenXML Word renderer (part 152) uses, added at the end.
        Customized,
        NoCustomization,
        taggedByUser,
        addedByUser,
        removedByUser,
        // Other names of members above, listed last so that no member after them is renumbered.
        Unchanged = UnChanged,
    }

    public enum CacheType
    {
        None,
        Expression,
        SourceTargetMap
    }

    public enum ContentFormatTypes
    {
        Text,
        OpenXML,
        RTF,
        // Members the DataObjects part (073) uses, added at the end.
        None,
        // Members the OpenXML Word renderer (part 152) uses, added at the end.
        OpenXMLText,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        Table = 100,
        // Names that the same part gives members above.
        OPENXML = OpenXML,
    }

    /// <summary>
    /// Values are explicit and not in order: SingleInstanceAuto is 0, AuditArea is 1,
    /// MutipleInstanceAuto is 4. Callers pass these as int, so the numbers must not change.
    /// </summary>
    public enum DataBindingType
    {
        SingleInstanceAuto,
        MutipleInstanceAuto = 4,
        /// <summary>
        /// Obsolete
        /// </summary>
        [Obsolete]
        AuditArea = 1,
        ExpertContainer = 12,
        SpecialistContainer = 14,
        // Members the base extension (part 120) uses, added at the end.
        AUDIT_PROGRAMS = 15,
        SERVICE_ORGANIZATION_OBSERVATIONS = 16,
        // Members the Clarity base extension (part 150) uses, added at the end.
        DiagnosticTable = 17,
        Dynamic = 18,
        MajorContainer = 19,
        // Members the DataObjects part (073) uses, added at the end.
        Create = 70,
        NoDataBinding = 71,
        TableLookup = 72,
        UseDataBindingFromGroupingWorkpaper = 73,
        // Members the knowledge-coach services part (036) uses; 74 and 75 collide with no other.
        None = 74,
        StandAlone = 75,
    }
    /// <summary>
    /// Enum defines the data source model (direct call or reflection)
    /// </summary>
    public enum DataSourceModelType
    {
        DirectCall, //new model
        ReflectionCall //data source is built as plugin dynamically
    }
    /// <summary>
    /// Enum defines the data return type
    /// </summary>
    public enum DataSourceReturnType
    {
        Data,
        Collection,
        // Members the DataObjects part (073) uses, added at the end.
        IObjectProperty,
    }
    /// <summary>
    /// Enum to check the Drill down status.
    /// </summary>
    public enum DrillDownStatus { Error, Success, WorkpaperNotOpen, WorkpaperNotPresent, Active, DocumentExists, Valid, None, PossibleNavigation, DrillDownSuccessful, EmptyDataFlowToken, FailedDrillDown, DrillDownRequired, NormalCyan = DrillDownRequired } // Valid, None, PossibleNavigation: used by the base extension (part 120); the last three by the DataObjects part (073); DrillDownRequired by the VSTO facade (012); NormalCyan: the name the knowledge-coach Word document (013) gives it
    /// <summary>
    /// Enum to check the Drill Down Type i.e. Left to right or right to left
    /// </summary>
    public enum DrillDownType { DrillSourceToTarget, DrillTargetToSource, DrillDown, Next, Previous }

    /// <summary>
    /// Added to hold the drill down target
    /// 
    /// If the drill down target in the report info is a Table we should mark the cell as EDGE
    /// If the drill down target in the report info is a Paragraph we should mark all the cells in the Table containing the DD as BORDER
    /// The DD in report info can only be a table or a paragraph.
    /// </summary>
    public enum DrillDownTargetType
    {
        DrillToTable,
        DrillToRow,
        DrillToColumn,
        DrillToCell,
        DrillToParagraph,
        DrillToWorkpaper,
        TemplateTable,
        CurrentWorkpaperInstance,
        Row,
        SelectedWorkpaperInstanceTab,
        // Members the base extension (part 120) uses, added at the end; Table names DrillToTable.
        Grid,
        CurrentCell,
        Control,
        // Members the DataObjects part (073) uses, added at the end.
        Inapp,
        // A member the roll-forward summary (008) drills down to, added at the end.
        TemplateCell,
        // Other names of members above, listed last so that no member after them is renumbered.
        Table = DrillToTable,
        Cell = DrillToCell,
        Paragraph = DrillToParagraph,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        Parameter = 100,
        TableRow = 101,
        Tickmark = 102,
        WPRow = 103,
        // The names the diagnostic grid (025) gives the cell and the table (header) targets above.
        SingleCell = DrillToCell,
        Header = DrillToTable,
    }

    public enum ElementType
    {
        /// <summary>
        /// The explicit numbers make None the default value of 0, even though it is listed last.
        /// </summary>
        Table = 1,
        Paragraph = 2,
        Picture = 3,
        None = 0,
        // Other names of members above, used by the OpenXML Word renderer (part 152).
        TABLE = Table,
        PARAGRAPH = Paragraph,
        PICTURE = Picture,
        // Members the roll-forward summary (008) tells apart (4 and 5: no number stands for them in the tree).
        TextSection = 4,
        Checklist = 5,
    }

    public enum ElementVisibleState
    {
        Visible,
        Invisible,
        NoChange,
        // Members the DataObjects part (073) uses, added at the end.
        Always,
        ELEMENT_HIDDEN,
        Hide,
        NO_CHANGE,
        SAME_STATE,
        Undefined,
        // Other names of members above, listed last so that no member after them is renumbered: the OpenXML Word
        // renderer (part 152) hides what the DataObjects part (073) marks Hide.
        Hidden = Hide,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        DELETED = 100,
        NEW = 101,
        // Names that the same part gives members above.
        VISIBLE = Visible,
        // The names the knowledge-coach Word document (013) gives the states 012 checks at the same places.
        HiddenFromStudioall = DELETED,
        HiddenFromStudio = NEW,
        ExpandReadOnly = Visible,
    }

    /// <summary>
    /// Enum which specifies Error type
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// Several names share a value and are aliases of each other: Error, Hand and Stop are 16;
        /// Exclamation and Warning are 48; Information and Asterisk are 64. These numbers match the
        /// MessageBoxIcon values of Windows Forms, so a value can be cast across.
        /// </summary>
        None = 0,
        Error = 16,
        Hand = 16,
        Stop = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Information = 64,
        Asterisk = 64,
        // Members the base extension (part 120) uses, added at the end.
        FindingTypeChange = 65,
        CurrentEditor = 66,
        Confirmation = 67,
        // Members the Clarity base extension (part 150) uses, added at the end.
        ConfirmMessage = 68,
        ValidationError = 69,
        // Members the VSTO facade (012) uses (100 onward: no number stands for them in the tree, and these collide with no other).
        NoError = 100,
        RangeInError = 101,
        RangeOutOfError = 102,
    }

    public enum ExpressionType
    {
        None,
        Node,
        Collection,
        // Members the DataObjects part (073) uses, added at the end.
        OBJECT,
        STRING,
        // Other names of members above, listed last so that no member after them is renumbered.
        COLLECTION = Collection,
    }
    /// <summary>
    /// Enum defines the Flootie Item Type
    /// </summary>
    public enum FlotieItemType
    {
        Default,
        Url,
        Checkbox,
        Radio,
        // Members the DataObjects part (073) uses, added at the end.
        LINK,
        // Members the OpenXML Word renderer (part 152) uses, added at the end.
        None,
        // Members the control library (008), the VSTO facade (012) and the workpaper document (013) use, added at the end.
        Control,
        OptionData,
        ActiveOption,
        Select,
        Project,
        RiskLink,
        ProgramStepPane,
        // 008's name for the "Add custom value" link item that 073 makes as LINK: the same member.
        Link = LINK,
    }

    public enum FlowChannel
    {
        Source,
        Target
    }

    public enum FlowType
    {
        Property,
        Row,
        PropertyConditional,
        RowConditional,
        Auditor,
        ContentOnly,
        Controld,
        CurrentYear,
        Custom,
        DataFlow,
        Diagnostics,
        FromMajorContainerFirstRow,
        FromPerviousRow,
        ImportWizard,
        Link,
        Master,
        Matter,
        Multi,
        NoFlow,
        OneTime,
        OneWay,
        Out,
        PropRowOnly,
        SigFlow,
        Source,
        TwoWay,
        // Members the base extension (part 120) uses, added at the end.
        OneToMultiple,
        Container,
        Bi,
        List,
        Uni,
        SetReference,
        FlowDataFromTargetToSource,
        FlowDataFromSourceToTarget,
        Specialist,
        Significantmatter,
        Recordstatement,
        Matters,
        Binary,
        RowWise,
        InternalFlowFromSourceToTarget,
        FromDataBinding,
        DataPaneUpdate,
        // Members the DataObjects part (073) uses, added at the end.
        Normal,
        TargetOnly,
    }
}
