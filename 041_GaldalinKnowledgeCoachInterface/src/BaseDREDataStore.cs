using System;
using System.Collections;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Base data store. It supplies no title extension, so the reflection-based lookups here return
    /// null until a derived store overrides GetTitleExtensionObject.
    /// </summary>
    public class BaseDREDataStore : IDREBaseDataStore
    {
        /// <summary>
        /// Returns instance of Extension object.  Accepts the titleID as parameter.
        /// </summary>
        /// <param name="titleID">titleID</param>
        /// <remarks>This function is meant to derived in child class to create specific implementation.</remarks>
        public virtual IKnowledgeCoachTitleExtension GetTitleExtensionObject(string titleID)
        {
            // Null means there is no extension; the reflection callers log a message and return
            // null.
            return null;
        }

        /// <summary>
        /// Calls the method named by the source path on the title extension. With caller strings,
        /// the arguments are those strings followed by TitleID and MajorContainerList: ["a","b"]
        /// becomes ["a","b",titleID,majorContainerList]. A slot stays null when WorkPaperInfo or
        /// DataBindingInfo is missing. Without strings, the arguments are TitleID, DataBindingKey
        /// and MajorContainerList. Exceptions are logged, not thrown.
        /// </summary>
        [Obsolete]
        private object GetObjectThroughReflection(IDREParameters dreParameters, params string[] arrParameters)
        {
            object obj = null;
            object[] parameters = null;

            try
            {
                if (dreParameters != null && dreParameters.DataSourceModel != null
                    && dreParameters.DataSourceModel.SourcePath != null && dreParameters.DataSourceModel.SourcePath.MethodName != null)
                {
                    // WorkPaperInfo must be non-null by this point; a null one ends up as a logged
                    // exception.
                    obj = GetTitleExtensionObject(dreParameters.WorkPaperInfo.TitleID);
                    if (obj == null)
                    {
                        //This condition is added because GetCollection is not returning the IDREData object when the Extension file doesn't exist on the machine
                        GaldalinTrace.WriteLine("Extension object not found. It could be because it was not created due to Galdalin.KnowledgeCoach.Extension was not found in the app path. Please copy this to app path and re-run the application.");
                        return null;
                    }

                    if (arrParameters.Length != 0)
                    {
                        parameters = new object[arrParameters.Length + 2];
                        Array.Copy(arrParameters, parameters, arrParameters.Length);
                        if (dreParameters.WorkPaperInfo != null && dreParameters.WorkPaperInfo.TitleID != null)
                        {
                            parameters[arrParameters.Length] = dreParameters.WorkPaperInfo.TitleID;
                        }
                        
                        if (dreParameters.WorkPaperInfo != null && dreParameters.WorkPaperInfo.DataBindingInfo != null)
                        {
                            parameters[arrParameters.Length + 1] = dreParameters.WorkPaperInfo.DataBindingInfo.MajorContainerList;
                        }
                    }
                    else
                    {
                        parameters = new object[3];
                        parameters[0] = dreParameters.WorkPaperInfo.TitleID;
                        parameters[1] = dreParameters.WorkPaperInfo.DataBindingInfo.DataBindingKey;
                        parameters[2] = dreParameters.WorkPaperInfo.DataBindingInfo.MajorContainerList;
                    }

                    obj = CommonFunctions.ExecuteMethod(obj, dreParameters.DataSourceModel.SourcePath.MethodName, parameters);
                }
            }
            catch (Exception ex)
            {
                // Log and trace exception.
                GaldalinTrace.WriteException(ex);
            }

            return obj;
        }

        [Obsolete]
        public IDREData GetBindedData(object sourceData, string strPropertyName)
        {
            return null;
        }
        /// <summary>
        /// Reads the IDREData from title extension object and returns the same to caller
        /// </summary>
        /// <param name="dreParameters">Object containing all the related parameters</param>
        /// <param name="arrParameters">String array containing the parameters to be passed to function</param>
        /// <returns>IDREData instance from the function else null</returns>
        [Obsolete]
        public IDREData GetDataFromReflection(IDREParameters dreParameters, params string[] arrParameters)
        {
            try
            {
                object result = GetObjectThroughReflection(dreParameters, arrParameters);
                // Any result that is not an IDREData, including a collection, gives null.
                if (result != null && result is IDREData)
                    return result as IDREData;
            }
            catch (Exception ex)
            {
                // Log and trace exception.
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }
        /// <summary>
        /// Reads the collection from extension object and returns to the caller
        /// </summary>
        /// <param name="dreParameters">Object containing all the related parameters</param>
        /// <param name="arrParameters">String array containing the parameters to be passed to function</param>
        /// <returns>Instance of ICollection from the function else null</returns>
        [Obsolete]
        public System.Collections.ICollection GetCollectionFromReflection(IDREParameters dreParameters, params string[] arrParameters)
        {
            string _assemblyPath = string.Empty;
            ICollection _tempList = null;

            try
            {
                // A null parameter array returns null without calling the extension.
                if (arrParameters != null)
                {
                    object result = GetObjectThroughReflection(dreParameters, arrParameters);
                    // Results that are not collections give null.
                    if (result is System.Collections.ICollection)
                        _tempList = result as ICollection;
                }
            }
            catch (Exception ex)
            {
                // Log and trace exception.
                GaldalinTrace.WriteException(ex);
            }

            return _tempList;
        }

        /// <summary>
        /// Returns the IDREData based on the DataSourceModel path type from DREparameters.  Type of data store is based on DataSourceModel - Source.
        /// </summary>
        /// <param name="dreParameters">Parameter based on which the function to execute</param>
        /// <param name="arrParameters">String array containing function parameters</param>
        /// <returns>IDREData object, if found else null</returns>
        [Obsolete]
        public virtual IDREData GetData(IDREParameters dreParameters, params string[] arrParameters)
        {
            return null;
        }
        /// <summary>
        /// Returns collection based on collection path type from DREparameters.  Type of data store is based on DataSourceModel - Source.
        /// </summary>
        /// <param name="dreParameters">Parameter based on which the function to execute</param>
        /// <param name="arrParameters">String array containing function parameters</param>
        /// <returns>Collection object, if found else null</returns>
        [Obsolete]
        public virtual ICollection GetCollection(IDREParameters dreParameters, params string[] arrParameters)
        {
            return null;
        }

        /// <summary>
        /// This function count the number of items based on the condition supplied, it also check if the items are IDREData or collections to process further
        /// </summary>
        /// <param name="dreParameters">Parameters required for counter</param>
        /// <param name="collection">object on which count to be performed</param>
        /// <param name="arrParameters">conditional parameters</param>
        [Obsolete]
        public virtual IDREData GetCount(IDREParameters dreParameters, ICollection collection, params string[] arrParameters)
        {
            return null;
        }

        /// <summary>
        /// Takes the third comma-separated part and returns the text after its first '='. For
        /// example, "a,b,k=v" gives "v" and "a,b,k=v=w" gives "v". "aaa[key=value],bbb,ccc" gives
        /// null because "ccc" has no '='. Null or empty input gives null.
        /// </summary>
        [Obsolete]
        protected string GetExpressionPath(string strSource)
        {
            string[] strCondition = null;

            if (string.IsNullOrEmpty(strSource))
                return null;

            try
            {
                // Path is in form aaa[key=value],bbb,ccc
                strCondition = strSource.Split(new char[] { ',' });

                if (strCondition.Length > 1)
                {
                    // With exactly two parts this index is out of range; the exception is logged
                    // and null is returned.
                    strSource = strCondition[2];
                    strCondition = strSource.Split(new char[] { '=' });
                    if (strCondition.Length > 1)
                    {
                        return strCondition[1];
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }
    }
}
