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
        ResetCustomization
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
        Public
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
    public enum DrillDownStatus { Error, Success, WorkpaperNotOpen, WorkpaperNotPresent, Active, DocumentExists, Valid, None, PossibleNavigation, DrillDownSuccessful, EmptyDataFlowToken, FailedDrillDown } // Valid, None, PossibleNavigation: used by the base extension (part 120); the last three by the DataObjects part (073)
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
        // Other names of members above, listed last so that no member after them is renumbered.
        Table = DrillToTable,
    }

    public enum ElementType
    {
        /// <summary>
        /// The explicit numbers make None the default value of 0, even though it is listed last.
        /// </summary>
        Table = 1,
        Paragraph = 2,
        Picture = 3,
        None = 0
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
        ValidationError = 69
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
