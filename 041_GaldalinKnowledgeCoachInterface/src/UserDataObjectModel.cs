/*
 * Describes a user data object model as a dictionary of ObjectModalTypeProperty entries keyed by
 * string, plus settings such as rule names, workpaper save binding, diagnostic messages and
 * content fill options. The constructor sets most strings to empty, but AliasName,
 * OnGenerateDiagnostics and DefaultObjectPropertyList stay null. GetAliasName parses AliasName
 * once into a private cache and maps property names to alias names. Dispose disposes every value
 * and then empties the dictionary and the cache.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Xml;


namespace Galdalin.KnowledgeCoach.Interface
{

    public class UserDataObjectModel : Dictionary<string, ObjectModalTypeProperty>, IDisposable
    {
        #region Object Properties

        public String ID { get; set; }        
        public String BaseType { get; set; }
        public String AliasName { get; set; }
        public XmlElement RuleTemplates { get; set; }
        public String Key { get; set; }
        public String WorkpaperOwner { get; set; }
        public String OnObjectInsertRule { get; set; }
        public String OnGenerateDiagnostics { get; set; }
        public String OnObjectDeleteRule { get; set; }
        public String OnOpenBinderRule { get; set; }
        public ObjectCollectionType ObjectCollectionType { get; set; }

        public IDataBindingInfo SaveWorkpaperBindingInfo { get; set; }
        public String SaveWorkpaperRefTag { get; set; }
        public String MissingWorkpaperDiagnosticMessage { get; set; }
        public String UnnecessasryWorkpaperDiagnosticMessage { get; set; }
        public RFRetainData RFRetainData { get; set; }

        public String DefaultEmptyRow { get; set; }

        public String ContentSource { get; set; }
        public String ContentParameter { get; set; }
        public String PostContentParameter { get; set; }
        public Boolean FillContentAfterWorkpaperCreation { get; set; }

        public String ResetConditionalExpression { get; set; }

        /// <summary>
        /// This cache is filled by the first GetAliasName call that finds a non-empty AliasName.
        /// Later changes to AliasName are ignored while the cache holds any entry.
        /// </summary>
        Dictionary<String, String> AliasNameList { get; set; }

        public Dictionary<String, String> DefaultObjectPropertyList { get; set; }

        public String WorkpaperDataBindingKey { get; set; }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// DefaultObjectPropertyList is not created here, so callers must assign it before use.
        /// </summary>
        public UserDataObjectModel()
        {
            ID = String.Empty;
            BaseType = string.Empty;
            RuleTemplates = null;
            Key = String.Empty;
            DefaultEmptyRow = String.Empty;
            WorkpaperOwner = String.Empty;

            ContentSource = String.Empty;
            ContentParameter = String.Empty;
            PostContentParameter = String.Empty;
            FillContentAfterWorkpaperCreation = false;
            ResetConditionalExpression = String.Empty;

            ObjectCollectionType = ObjectCollectionType.Normal;
            AliasNameList = new Dictionary<String, String>();

            SaveWorkpaperBindingInfo = new DataBindingInfo();
            SaveWorkpaperRefTag = String.Empty;
            RFRetainData = RFRetainData.Nuetral;

            OnObjectDeleteRule = String.Empty;
            OnObjectInsertRule = string.Empty;
            OnOpenBinderRule = string.Empty;

            WorkpaperDataBindingKey = string.Empty;
            UnnecessasryWorkpaperDiagnosticMessage = string.Empty;
            MissingWorkpaperDiagnosticMessage = string.Empty;
        }

        #endregion

        #region Methods

        /// <Summary>
        /// Get the AliasName given the Property Name
        /// </Summary>
        public String GetAliasName(String name)
        {
            try
            {
                //Parse the list only if the AliasName is non-empty
                if (AliasName != null && AliasName.Trim() != String.Empty)
                {
                    //Parse the Alias only once
                    if (AliasNameList.Count == 0)
                    {
                        // For example, "Amount:Total|Date:Posted" gives AMOUNT→Total and
                        // DATE→Posted, so " amount " returns "Total". Parts without exactly one
                        // colon are skipped, and a repeated name keeps its first alias. If no part
                        // is valid, the cache stays empty and AliasName is parsed again on every
                        // call.
                        String[] aliasPropertyList = AliasName.Split('|');
                        String[] aliasPropertyTypeList = null;

                        foreach (String aliasProperty in aliasPropertyList)
                        {
                            aliasPropertyTypeList = aliasProperty.Split(':');
                            if (aliasPropertyTypeList.Length == 2 && !AliasNameList.ContainsKey(aliasPropertyTypeList[0].Trim().ToUpper()))
                                AliasNameList.Add(aliasPropertyTypeList[0].Trim().ToUpper(), aliasPropertyTypeList[1].Trim());
                        }
                    }

                    //If Match the name is there return the value else return Name
                    if (name != null && AliasNameList.ContainsKey(name.Trim().ToUpper()))
                        return AliasNameList[name.Trim().ToUpper()];
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // The name comes back unchanged, null included, when there is no alias, no match, or a
            // traced exception.
            return name;
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// An exception while disposing a value stops the loop before Clear, so the remaining
        /// entries stay in place; the exception is only traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (KeyValuePair<String, ObjectModalTypeProperty> objectModalTypeProperty in this)
                    objectModalTypeProperty.Value.Dispose();

                this.Clear();
                AliasNameList.Clear();

                SaveWorkpaperBindingInfo = null;
                RuleTemplates = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }


}
