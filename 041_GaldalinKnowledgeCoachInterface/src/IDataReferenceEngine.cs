/*
 * Declares a disposable engine that evaluates expression strings against workpaper info and
 * returns collections, IDREData, objects, expression types or data reference models. SetDataSource
 * hands it a binder data store, a DRE content library and engagement data. Further members add or
 * remove diagnostics by source expression, rule ID and type. Others register or drop objects in a
 * list that observes collection changes.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Being IDisposable, an engine should be disposed once its owner is done with it.
    /// </summary>
    public interface IDataReferenceEngine : IDisposable
    {
        System.Collections.ICollection GetCollection(string strCollectionExpression, IWorkpaperInfo workPaperInfo);

        IDREData GetDREData(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo);

        /// <summary>
        /// Overload that adds an IObject as the current object for the expression.
        /// </summary>
        IDREData GetDREData(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo, IObject currentObject);

        ICommonObject GetObject(string strObjectExpression, IWorkpaperInfo workPaperInfo);

        /// <summary>
        /// Cached variant that takes the same arguments as the two-argument GetDREData.
        /// </summary>
        IDREData GetCachedDREData(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo);

        ExpressionType GetExpressionType(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo);

        IDataReferenceModel GetDataReferenceModel(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo);

        /// <summary>
        /// AddDiagnostic and RemoveDiagnostic identify a diagnostic by source expression, rule ID
        /// and type expression. Only AddDiagnostic also carries a description and other
        /// information.
        /// </summary>
        void AddDiagnostic(string sourceDataExpression, string diagnosticRuleID, string diagnosticTypeExpression, string diagnosticDescription,
                string otherInformations, IWorkpaperInfo workPaperInfo, IQueryObjectPropertyInterface objectProperty);

        void RemoveDiagnostic(string sourceDataExpression, string diagnosticRuleID, string diagnosticTypeExpression,
                IWorkpaperInfo workPaperInfo, IQueryObjectPropertyInterface objectProperty);

        void SetDataSource(IBinderDataStore binderDataStoreDRE, IDREContentLibrary contentLibraryDRE, IDREEngagementData engagementData);

        /// <summary>
        /// Returns a plain object, so callers must cast the result; the params array lets any
        /// number of extra arguments follow.
        /// </summary>
        object ExecuteDRE(string strDataExpression, IWorkpaperInfo workPaperInfo, params object[] parameters);

        IDREData GetValueForKeyFromGlobalList(string titleID, string key);

        /// <summary>
        /// Takes an associate flag, while RemoveObjectFromObserveCollectionList drops entries by
        /// object key alone.
        /// </summary>
        void UpdateListToObserveCollectionChange(string expression, string objectKey, IWorkpaperInfo workpaperInfo, RuleInfo ruleInfo, bool bAssociate);

        void RemoveObjectFromObserveCollectionList(string objectKey);
    }
}
