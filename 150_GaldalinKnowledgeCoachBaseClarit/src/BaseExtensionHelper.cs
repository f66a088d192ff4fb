/*
 * Supports association and assertion handling with shared helpers. One helper compares a program
 * step's assertion with a relevant assertion's description. Another creates, on demand, a
 * customized container that holds a row keyed by the source row. A third unpacks the changed
 * property and old value from the params arrays that callers pass through.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension
    {
        /// <summary>
        /// Returns true only when both rows exist, both cells are present and
        /// CompareValueInFloatieString reports a match between the assertion cell and the
        /// Description cell. Any other case returns false.
        /// </summary>
        protected virtual bool VerifyAssertionMatches(IObject programStepData,IObject relevantAssertionData)
        {
            bool bFinding = false;
            try
            {
                if (programStepData != null && relevantAssertionData != null)
                {
                    IObjectProperty pspAssertion = programStepData.SearchCellsBasedOnKey("assertion");
                    IObjectProperty raDescription = relevantAssertionData.SearchCellsBasedOnKey("Description");
                    if (pspAssertion != null && raDescription != null)
                    {
                        bFinding = CommonFunctions.CompareValueInFloatieString(pspAssertion.Value, raDescription.Value);
                    }
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
            return bFinding;
        }

        /// <summary>
        /// Uses the first parameter as the changed property and its parent row's key as the source
        /// key for AppendCustomContainer. The exception that AppendCustomContainer rethrows is
        /// logged by the inner catch and does not leave this method.
        /// </summary>
        protected virtual void CreateAssociationContent(string associationtype, TitleDataBindingType bindingType, string specificContentKey, params object[] arrParameters)
        {
            try
            {
                try
                {
                    if (arrParameters == null)
                        return;

                    IObjectProperty objectProperty = arrParameters[0] as IObjectProperty;
                    if (objectProperty != null)
                    {
                        AppendCustomContainer(associationtype, objectProperty.MainObjectCollection.Container.MajorContainerList, objectProperty.ParentPropertyList.ParentRow.Key, bindingType, specificContentKey);
                    }
                }
                catch (Exception jkExc)
                {
                    GaldalinTrace.WriteException(jkExc);
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }

        }



        /// <summary>
        /// Marks the named container as customized and sets its binding type. It then makes sure
        /// the given content holds one row whose ID and key are both sourceKey. Repeated calls do
        /// not add duplicate rows.
        /// </summary>
        protected virtual void AppendCustomContainer(string customContainerName, string majorContainerList, string sourceKey, TitleDataBindingType bindingType, string specificContentKey)
        {
            try
            {
                IObjectContainer objKeyAssertionFinding = BinderDataStore.GetContainer(majorContainerList, TitleID, customContainerName, sourceKey);
                if (objKeyAssertionFinding != null)
                {
                    objKeyAssertionFinding.IsCustomized = true;
                    objKeyAssertionFinding.DataBindingInfo.DataBindingTypeID = (int)bindingType;
                    IObjectCollection itargetCollection = objKeyAssertionFinding.GetContent(specificContentKey);
                    if (itargetCollection != null)
                    {
                        IObject iTargetData = null;
                        iTargetData = itargetCollection.ObjectList.SearchBasedOnKey(sourceKey);
                        if (iTargetData == null)
                        {
                            iTargetData = itargetCollection.NewObject(sourceKey, sourceKey);
                            iTargetData.IsUserEntry = true;
                            itargetCollection.ObjectList.Add(iTargetData);
                            iTargetData.BuildRule();
                        }
                    }
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
                // Unlike the other helpers, this one rethrows after logging, so callers see the
                // failure.
                throw;
            }
        }

        /// <summary>
        /// At least two entries are needed: the first is cast to IObjectProperty (null if the cast
        /// fails) and the second gives the old value. With fewer entries, the outputs stay null and
        /// empty.
        /// </summary>
        protected virtual void GetObjectPropertyFromParams(out IObjectProperty objectProperty, out string oldValue, params object[] arrParams)
        {
            objectProperty = null;
            oldValue = string.Empty;
            try
            {
                if (arrParams != null && arrParams.Length > 1)
                {
                    objectProperty = arrParams[0] as IObjectProperty;
                    // If the second entry is null, ToString throws. The catch logs this,
                    // objectProperty keeps the value already assigned and oldValue stays empty.
                    oldValue = arrParams[1].ToString();
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
        }
    }
}
