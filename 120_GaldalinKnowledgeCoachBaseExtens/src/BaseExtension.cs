/*
 * Part of a title extension that adds and removes association containers in the binder data store.
 * Each of the four delete entry points takes a row as its first argument, looks up the container
 * list for one association kind under the current title, and passes both to DeleteAssociation.
 * DeleteAssociation clears a linked flow row for affiliates and other auditors, then drops the
 * container unless it is still in use. CreateAssociationContent takes the parent row key from a
 * property argument and hands it to AppendCustomContainer, which marks the container as customized
 * and adds a user-entry row if none exists. Errors are written to the trace, and only
 * AppendCustomContainer rethrows.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleRiskExtension
    {
        /// <summary>
        /// Fixed category labels kept protected so derived extensions share the same text.
        /// </summary>
        protected const string UnNecessaryWorkPapertype = "Workpaper Unnecessary";
        protected const string MissingWorkPapertype = "Workpaper Missing";
        protected const string RiskInComplete = "Risk Incomplete";
        protected const string UnansweredQuestion = "Question Unanswered";
        protected const string PotentialError = "Potential Error";


        /// <summary>
        /// Starts as null, so any reader must check it before use.
        /// </summary>
        protected BaseWorkpaperDefinitionList CachedTitleWorkpaperDefinations = null;

        #region IKnowledgeCoachTitleExtension3

        /// <summary>
        /// Expects the row being deleted as arrParameters[0], and a null or empty array does
        /// nothing. If the first argument is not an IObject, rowData is null and the exception that
        /// follows is only traced. The bool from DeleteAssociation is dropped, so a container still
        /// in use is kept without notice.
        /// </summary>
        public virtual void DeleteSpecialist(params object[] arrParameters)
        {
            IObject rowData = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    rowData = arrParameters[0] as IObject;
                    ContainerList containerList = BinderDataStore.GetContainerList(rowData.MainObjectCollection.Container.MajorContainerList, TitleID, "SPECIALIST");
                    DeleteAssociation(rowData, containerList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as DeleteSpecialist, with the list selected by "SERVICEORGANIZATION".
        /// </summary>
        public virtual void DeleteServiceOrganization(params object[] arrParameters)
        {
            IObject rowData = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    rowData = arrParameters[0] as IObject;
                    ContainerList containerList = BinderDataStore.GetContainerList(rowData.MainObjectCollection.Container.MajorContainerList, TitleID, "SERVICEORGANIZATION");
                    DeleteAssociation(rowData, containerList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as DeleteSpecialist. The "OTHERAUDITORS" list also makes DeleteAssociation
        /// remove the row from the container's other auditors flow.
        /// </summary>
        public virtual void DeleteOtherAuditors(params object[] arrParameters)
        {
            IObject rowData = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    rowData = arrParameters[0] as IObject;
                    ContainerList containerList = BinderDataStore.GetContainerList(rowData.MainObjectCollection.Container.MajorContainerList, TitleID, "OTHERAUDITORS");
                    DeleteAssociation(rowData, containerList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as DeleteSpecialist. The "AFFILIATE" list also makes DeleteAssociation remove
        /// the row from the container's other office flow.
        /// </summary>
        public virtual void DeleteAffiliate(params object[] arrParameters)
        {
            IObject rowData = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    rowData = arrParameters[0] as IObject;
                    ContainerList containerList = BinderDataStore.GetContainerList(rowData.MainObjectCollection.Container.MajorContainerList, TitleID, "AFFILIATE");
                    DeleteAssociation(rowData, containerList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Only arrParameters[0] is read, and it must be an IObjectProperty. Its parent row key
        /// becomes the source key of the container. A null array returns early, while an empty
        /// array throws inside the try and is traced.
        /// </summary>
        protected virtual void CreateAssociationContent(string associationtype, TitleDataBindingType bindingType, string specificContentKey, params object[] arrParameters)
        {
            try
            {
                // This inner catch also absorbs the exception that AppendCustomContainer rethrows,
                // so callers of this method never see it.
                try
                {
                    if (arrParameters == null)
                    {
                        return;
                    }

                    IObjectProperty contextProp = arrParameters[0] as IObjectProperty;
                    if (contextProp != null)
                    {
                        this.AppendCustomContainer(associationtype, contextProp.MainObjectCollection.Container.MajorContainerList, contextProp.ParentPropertyList.ParentRow.Key, bindingType, specificContentKey);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Finds the container by major list, title, container name and source key. A found
        /// container is marked customized and given the binding type as its integer id. Within the
        /// content named by specificContentKey, a row keyed by sourceKey is added only when none is
        /// there, so repeated calls add no duplicate. Both key arguments of NewObject get
        /// sourceKey.
        /// </summary>
        protected virtual void AppendCustomContainer(string customContainerName, string majorContainerList, string sourceKey, TitleDataBindingType bindingType, string specificContentKey)
        {
            try
            {
                IObjectContainer objContainer = this.BinderDataStore.GetContainer(majorContainerList, this.TitleID, customContainerName, sourceKey);
                if (objContainer != null)
                {
                    objContainer.IsCustomized = true;
                    objContainer.DataBindingInfo.DataBindingTypeID = (int)bindingType;

                    IObjectCollection objCollection = objContainer.GetContent(specificContentKey);
                    if (objCollection != null)
                    {
                        IObject rowData = null;
                        rowData = objCollection.ObjectList.SearchBasedOnKey(sourceKey);
                        if (rowData == null)
                        {
                            rowData = objCollection.NewObject(sourceKey, sourceKey);
                            rowData.IsUserEntry = true;
                            objCollection.ObjectList.Add(rowData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Rethrown after tracing, so the caller decides what a failure means.
                throw;
            }
        }

        /// <summary>
        /// Returns false only when the container is still used after the flow row is removed. It
        /// returns true otherwise, including when no container matches or an exception was traced.
        /// </summary>
        protected virtual bool DeleteAssociation(IObject rowData, ContainerList containerList)
        {
            try
            {
                string k = rowData.Key;
                IObjectContainer container = containerList.GetContainerByKey(rowData.MainObjectCollection.Container.TitleID, k);
                if (container != null)
                {
                    // The list key is trimmed and uppercased before the compare, so a key such as
                    // "Affiliate " becomes "AFFILIATE" and matches.
                    if (containerList.Key.Trim().ToUpper() == "AFFILIATE".Trim().ToUpper())
                    {
                        IObjectCollection objCollection = container.GetContent("otherofficeinformationFlow");
                        IObject subObject = objCollection.ObjectList.SearchBasedOnKey(k);
                        if (subObject != null)
                        {
                            objCollection.ObjectList.Remove(subObject);
                        }
                    }
                    else if (containerList.Key.Trim().ToUpper() == "OTHERAUDITORS".Trim().ToUpper())
                    {
                        IObjectCollection objCollection = container.GetContent("otherauditorsinformationFlow");
                        IObject subObject = objCollection.ObjectList.SearchBasedOnKey(k);
                        if (subObject != null)
                        {
                            objCollection.ObjectList.Remove(subObject);
                        }
                    }

                    // The flow row is already removed at this point, so a container that stays
                    // because it is still used has still lost that row.
                    if (container.IsContainerUsed)
                    {
                        return false;
                    }
                    containerList.Remove(container);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Extension name and Extension method list
        /// </summary>
        public Dictionary<string, Action<object[]>> ExtensionRuleList
        {
            // Returns the dictionary object itself, so changes made through this property affect
            // the extension's own rule list.
            get
            {
                return m_ExtensionRuleList;
            }
        }

        /// <summary>
        /// Public const, so its value is copied into the code of any assembly that reads it, and
        /// changing it means rebuilding those assemblies.
        /// </summary>
        public const string TableLevelDiagnosticsRuleKey = "TableLevelUnAnsweredQuestionDiagnostics";
        #endregion

    }
}
