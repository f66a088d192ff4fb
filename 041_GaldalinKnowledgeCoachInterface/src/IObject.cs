/*
 * Describes an object linked to others by a parent key, a previous link key, child and parent
 * object lists and its owning collection. It carries a property list, visibility, deletion and
 * customization state, and rule expressions. Its methods look up properties and objects by key,
 * update the data entry cell, apply, accept or reject customization, apply RF settings, and
 * serialize the object as insert, update or delete XML nodes. The file also declares an obsolete
 * audit-program container contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IObject: ICommonObject, IQueryObjectPropertyInterface, IDisposable
    {
        //extended from IObjectDM
        string ParentKey { get; set; }
        string PrevLinkKey { get; set; }
        BaseObjectPropertyList PropertyList { get; set; }
        ObjectList ChildObjectList { get; set; }
        IObjectCollection MainObjectCollection { get; set; }
        ObjectList ParentObjectList { get; set; }
        bool IsUserEntry { get; set; }
        int Level { get; set; }
        bool IsDeleted { get; set; }
        bool IsVisible { get; set; }
        string OnObjectInsertRule { get; set; }
        string OnObjectDeleteRule { get; set; }
        string TipExpression { get; set; }
        string RuleInfoExpression { get; set; }
        bool ShowAnsChangeNotification { get; set; }
        string NotApplicableDiagnostics { get; set; }
        string HideCondition { get; set; }
        string ResetCondition { get; set; }
        IRuleInfo ResetRuleInfo { get; set; }
        BaseRuleInfoList RulesList { get; set; }
        /// <summary>
        /// CustomizationStatus has two companions, OldCustomizationStatus and
        /// InitialCustomizationStatus. All three are CustomizeStatus values and each is
        /// independently settable.
        /// </summary>
        CustomizeStatus CustomizationStatus { get; set; }
        CustomizeStatus OldCustomizationStatus { get; set; }
        CustomizeStatus InitialCustomizationStatus { get; set; }
        Boolean RFChangesApplied { get; set; }
        bool IsDefault { get; set; }
        string StyleReference { get; set; }
        bool ShowInvisibleCustomization { get; set; }

        //Methods
        void ResetAnswer();
        /// <summary>
        /// SearchCellsBasedOnKey and GetObjectProperty both take a key and return IObjectProperty.
        /// GetObjectByKey returns an IObject instead.
        /// </summary>
        IObjectProperty SearchCellsBasedOnKey(string key);
        IObjectProperty GetObjectProperty(string key);
        IObject GetObjectByKey(string key);
        IObjectProperty GetDataEntryCellProperty();
        void UpdateDataEntryCell(string strValue);
        /// <summary>
        /// The stock-row pair differs from the plain pair: the getter takes a property string, and
        /// the updater takes the property together with both a value and a value key.
        /// </summary>
        IObjectProperty GetDataEntryCellPropertyForStockRow(string property);
        void UpdateDataEntryCellForStockRow(IObjectProperty stockRowProperty, string strValue, string valueKey);
        void ApplyCustomization(IObject customizeObject);
        /// <summary>
        /// RejectCustomization and AcceptCustomization take two flags in the same order: first
        /// whether to apply RF settings, then whether to reject or accept changes.
        /// </summary>
        void RejectCustomization(bool applyRFsetting, bool rejectChanges);
        void AcceptCustomization(bool applyRFsetting, bool acceptChanges);
        void ApplyRFSettings(DataRetentionSettings rfSettings, WorkpaperState wpState);
        void BuildRule();
        /// <summary>
        /// The second flag of SetVisible extends the change to all parents and children;
        /// SetVisibleIncludingChild takes only the state.
        /// </summary>
        void SetVisible(bool visibleState, bool includeAllParentsAndChilds);
        void SetVisibleIncludingChild(bool visibleState);
        /// <summary>
        /// The three GetSerialized calls take the XmlDocument by ref and a workpaper instance GUID
        /// and return a node. The update variant also receives the updated properties explicitly.
        /// </summary>
        XmlNode GetSerializedInsert(ref XmlDocument xmlDocument, Guid workPaperInstanceID);
        XmlNode GetSerializedUpdate(ref XmlDocument xmlDocument, Guid workPaperInstanceID, List<IObjectProperty> updatedCell);
        XmlNode GetSerializedDelete(ref XmlDocument xmlDocument, Guid workPaperInstanceID);
        void ClearObjectFlowData();
        XmlNode Serialize(ref XmlDocument xmlDoc);
        bool IsPropertyValue(string cellKey, string checkValue);

        //Indicates If reset condition is set for an object.
        bool IsResetConditionSet { get; set; }
        IDREData FirstHideConditionLHS { get; set; }
        int NumberOfConditionCountInHideCondition { get; set; }
    }

    /// <summary>
    /// Marked Obsolete on the type and on each member. It adds an audit area name, object and area,
    /// three cached collections, a rule build step and a program step list to IObjectContainer.
    /// </summary>
    [Obsolete]
    public interface IObjectAuditProgramContainer: IObjectContainer
    {
        [Obsolete]
        string AuditAreaName { get; set; }
        [Obsolete]
        IObject AuditAreaObject { get; }
        [Obsolete]
        IAuditArea AuditArea { get; set; }           
        [Obsolete]
        IObjectCollection CachedProgramSteps { get; }
        [Obsolete]
        IObjectCollection CachedAssertionRisk { get; }       
        [Obsolete]
        IObjectCollection CachedAuditAreaSpecific { get; }
        [Obsolete]
        void BuildAuditAreaRelatedRules();
        [Obsolete]
        AuditAreaProgramStepsList ProgramStepList { get; set; }
    }
}
