/*
 * Declares the contracts that link panes, rules, risks and workpapers. Workpapers are named by
 * string instance ids, and IRuleInfo evaluates and runs its expressions through an
 * IDataReferenceEngine given per call, with an IWorkpaperInfo as context. The risk and tip helpers
 * share IPaneHelper, take their context through SetContext and report to the host through events
 * typed by the shared delegates.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Data.Common;
using System.Drawing;
using System.Xml.XPath;
using System.Runtime.InteropServices.Expando;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel.Channels;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IRefreshNotificationProvider
    {
        /// <summary>
        /// Raised through RefreshNotificationHandler, which carries the refreshed workpaper
        /// instance id and a bool; Subscribe registers one IWorkpaper at a time.
        /// </summary>
        event RefreshNotificationHandler OnRefreshWorkaper;
        void Subscribe(IWorkpaper workpaper);

    }

    /// <summary>
    /// Extends IDisposable, so holders of a rule must dispose it.
    /// </summary>
    public interface IRuleInfo:IDisposable
    {
        string RuleID { get; set; }
        List<ConditionList> ConditionalDataReferenceExpressions { get; set; }
        string ConditionalExpression { get; set; }
        string ThenActionExpression { get; set; }
        string ElseActionExpression { get; set; }
        IQueryObjectPropertyInterface QueryObjectPropertyInterface { get; set; }
        /// <summary>
        /// Execute, EvaluateCondition and the two association calls take the engine and workpaper
        /// info as arguments; only AssociateRuleAndData also takes a query interface and an
        /// isHideCondition flag.
        /// </summary>
        void Execute(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo);
        bool EvaluateCondition(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo);
        bool AssociateRuleAndData(IDataReferenceEngine dataReferenceEngine, IQueryObjectPropertyInterface queryObjectInterface, IWorkpaperInfo wpInfo, bool isHideCondition);
        bool DeAssociateRuleAndData(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo);
    }
    
    public interface IRiskDetails
    {
        /// <summary>
        /// Risk details round-trip as strings: Serialize returns one, and Deserialize reads one
        /// back with a complete flag.
        /// </summary>
        string Serialize();
        void Deserialize(string xmlNodeString, bool complete);
    }

    public interface IRiskPaneHelper : IPaneHelper
    {
        void SetContext(IInfoToRiskPane riskPane);
        /// <summary>
        /// AddRisk takes the same IInfoToRiskPane type as SetContext, while EditRisk takes the risk
        /// as a string.
        /// </summary>
        void AddRisk(IInfoToRiskPane infoToRiskPane);
        void EditRisk(string riskXML);
        void ResetRiskControl();
        /// <summary>
        /// Needs both the details object and the risk id.
        /// </summary>
        void LocateRiskInPane(IRiskDetails riskDetail, string riskID);
        void ResetupLicence();

        event RiskNodeDrillDown OnRiskNodeDrillDown;
        event EnableDisableDeleteRiskButton OnEnableDisableDeleteRiskButton;
        event RefreshWorkpaperFromAddIns OnRefreshWorkpaper;
    }
   
    public interface IRiskUserControl
    {
        /// <summary>
        /// EnableDisableRiskDeleteButton here and EnableDisableDeleteRiskButton on IRiskPaneHelper
        /// are distinct delegate types.
        /// </summary>
        event EnableDisableRiskDeleteButton OnEnableDisableRiskDeleteButton;
        event RiskAdded OnRiskAdded;
        bool IsEditMode { get; set; }
        void ResetUI();
        bool IsValueChanged();
        RiskDetail RiskDetailData { get; set; }
    }

    public interface IWorkpaperElementData : IDisposable
    {
        ElementType ElementType { get; set; }
        BaseElementTemplate ElementTemplate { get; set; }
        IBinderDataStore BinderDataStore { get; set; }
        WorkpaperDataStore Workpaper { get; set; }
        /// <summary>
        /// HideElement, LastSaveHideElement and CurrentVisibleState are independent flags beside
        /// VisibleState; nothing in the contract links them, so each must be set on its own.
        /// </summary>
        Boolean HideElement { get; set; }
        Boolean LastSaveHideElement { get; set; }
        Boolean CurrentVisibleState { get; set; }
        ElementVisibleState VisibleState { get; set; }
        /// <summary>
        /// Both ForUnitTest getters return the element's data as XElement, one full and one short.
        /// </summary>
        XElement GetElementDataForUnitTest();
        void SetExtraProperty(List<string> extraProperties);
        XElement GetShortElementDataForUnitTest();
    }

    public interface ITipPaneHelper : IPaneHelper
    {
        void SetContext(IInfoToTipPane tipInfo);
        void SetRefreshInfo(IInfoToTipPane refreshInfo);
        /// <summary>
        /// RefreshTips returns a bool, while RefreshTipsWhenNotBusy returns nothing.
        /// </summary>
        bool RefreshTips();
        void RefreshTipsWhenNotBusy();
    }

    public interface IWordCallback
    {
        TemplateTableType GetTableTemplateType(BaseTableTemplate tabletemplate);
        /// <summary>
        /// The drill-down target is named by a cell data token id string plus the action data.
        /// </summary>
        void ExecuteDrillDownAction(string cellDataTokenId, BaseActionData actionData);
    }

    public interface IWorkpaperInfo : IDisposable
    {
        string TitleID { get; set; }
        IDataBindingInfo DataBindingInfo { get; set; }
    }

    public interface IWorkpaperInformation
    {
        string WorkpaperName { get; set; }
        string WorkpaperIndex { get; set; }
        string WorkpaperInstanceID { get; set; }
    }

    /// <summary>
    /// Every identifier is get-only; WorkpaperDefinitionWithData is the only settable member.
    /// </summary>
    public interface IWorkpaper
    {
        string WorkpaperInstanceId { get; }
        string BinderId { get; }
        string TitleId { get; }
        string WorkpaperFullName { get; }
        WorkpaperDataStore WorkpaperDefinitionWithData { get; set; }
        TableRFSettingsViewStateList TableRFSettingViewStateList { get; }
    }

    public interface IWorkpaperManager
    {
        /// <summary>
        /// The skeleton is passed as a raw byte array along with the data store and binder info.
        /// </summary>
        void CreateWorkpaperInstance(WorkpaperDataStore workpaperDataStore, byte[] workpaperSkeleton,IBinderInfo binderInfo);

        void DeleteWorkpaper(IBinderInfo binderInfo, string workPaperInstanceID);

        void OpenWorkpaper(IBinderInfo binderInfo, string titleId, string workpaperInstanceId,
          string workpaperCaption, bool openPhysicalWorkpaper);

        void CopyWorkpaper(IBinderInfo binderInfo, IBinderInfo targetBinderInfo, string sourceWorkpaperInstanceID,
            string targetWorkpaperInstanceID);
        
        /// <summary>
        /// CDP values are read and written as strings by name, and the binder is given by path, not
        /// by IBinderInfo.
        /// </summary>
        string GetWorkpaperCDP(string binderPath, string workPaperInstanceID, string cdpName);

        void SetWorkpaperCDP(string binderPath, string workPaperInstanceID, string cdpName,string cdpValue);

        Boolean CreateStaticWorkpaper( string workPaperPath,string staticWorkpaperPath);

        void RefreshWorkPaperOnClosedState(IBinderInfo binderInfo, string titleId, string workpaperInstanceId);
    }

    public interface IWorkpaperTable
    {
        /// <summary>
        /// Takes an expression and a list of indexer strings and returns the resulting string.
        /// </summary>
        string ReplacewithIndex(string strExpression, List<string> Indexer);
        /// <summary>
        /// Each row id string maps to a list of non-generic ICollection, so the contract fixes no
        /// element type.
        /// </summary>
        Dictionary<string, List<System.Collections.ICollection>> RowIDAndCollectionMap { get; set; }
    }

    public interface IWPFHostCommunicator
    {
        event CloseForm OnCloseForm;
    }
    
    public interface IResouceHelper
    {
        /// <summary>
        /// Text, bitmaps and icons are all looked up by a message id string.
        /// </summary>
        string GetString(string szMessageID);

        Bitmap GetImage(string szMessageID);
        Icon GetIcon(string szMessageID);
    }
}
