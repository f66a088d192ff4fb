/*
 * Copies workpaper metadata in both directions between the data access layer's WorkpaperMetaData
 * object and the Word document's custom document properties. Both directions get the metadata
 * through Globals.ThisDocument.KTDataAccess, walk the CustomPropertyValue array that
 * GetMetaDataArray returns, and match each entry to a document property by name.
 * PopulateCustomDocProperties reads document properties into the entries and then calls
 * PopulateMetaData. SaveCustomDocProperties calls PrepareToSave first, writes back only dirty
 * entries, and creates any property the document lacks. Errors in either direction are traced and
 * shown in a message box rather than rethrown.
 */
using System;
using System.Text;
using Galdalin.TorreZa.Word.Common;
using Galdalin.CommonLibrary.Localization;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Galdalin.TorreZa.DataAccess;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// This class contains the document's MetaData
    /// </summary>
    /// <remarks>This class has been implemented as a Singleton</remarks>
    internal sealed class KtDocumentMetaData
    {
        #region Private Members and Constructors

        /// <summary>
        /// The static constructor creates this once and STDocMetaDataInstance returns it. The type
        /// holds no other state, so every call reads the document and the data access layer afresh.
        /// </summary>
        private static readonly KtDocumentMetaData m_STDocMetaDataInstance;

        static KtDocumentMetaData()
        {
            m_STDocMetaDataInstance = new KtDocumentMetaData();
        }

        public KtDocumentMetaData()
        { 
        }
        
        #endregion Private Members and Constructors

        #region Public Properties

        /// <summary>
        /// Workpaper metadata object
        /// </summary>
        public static KtDocumentMetaData STDocMetaDataInstance
        {
            get
            {
                return m_STDocMetaDataInstance;
            }
        }

        /// <summary>
        /// A reference to a WorkpaperMetadata object.
        /// </summary>
        public WorkpaperMetaData STWorkpaperMetaData
        {
            get
            {
                // Asks the data access layer on every read instead of keeping a reference, so
                // callers get whatever GetWorkpaperMetaData returns at that moment.
                return Globals.ThisDocument.KTDataAccess.GetWorkpaperMetaData();
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// This method will invoke the Populate operation of the WorkpaperMetaData object.
        /// </summary>
        public void PopulateCustomDocProperties()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    WorkpaperMetaData theWPMetaData = Globals.ThisDocument.KTDataAccess.GetWorkpaperMetaData();
                    DocumentProperties theWPMetaDataForDoc = (DocumentProperties)Globals.ThisDocument.CustomDocumentProperties;

                    // If GetMetaDataArray leaves this null, the foreach throws
                    // NullReferenceException, which the outer catch traces and reports like any
                    // other failure.
                    CustomPropertyValue[] theCustPropValues = null;
                    theWPMetaData.GetMetaDataArray(out theCustPropValues);
                    foreach (CustomPropertyValue cpv in theCustPropValues)
                    {
                        try
                        {
                            // The indexer looks the property up by name. A name the document lacks
                            // throws ArgumentException, which is caught per entry so that one
                            // missing property does not stop the others.
                            DocumentProperty theProp = theWPMetaDataForDoc[cpv.PropertyName];
                            cpv.PropertyValue = theProp.Value;
                            // Maps the Office property type onto the matching
                            // CustomDocPropertyType; a type with no case leaves cpv.Type as it
                            // was.
                            switch (theProp.Type)
                            {
                                case MsoDocProperties.msoPropertyTypeBoolean:
                                    cpv.Type = CustomDocPropertyType.PropertyTypeBoolean;
                                    break;
                                case MsoDocProperties.msoPropertyTypeNumber:
                                    cpv.Type = CustomDocPropertyType.PropertyTypeNumber;
                                    break;
                                case MsoDocProperties.msoPropertyTypeDate:
                                    cpv.Type = CustomDocPropertyType.PropertyTypeDate;
                                    break;
                                case MsoDocProperties.msoPropertyTypeFloat:
                                    cpv.Type = CustomDocPropertyType.PropertyTypeFloat;
                                    break;
                                case MsoDocProperties.msoPropertyTypeString:
                                    cpv.Type = CustomDocPropertyType.PropertyTypeString;
                                    break;
                            }
                        }
                        catch (System.ArgumentException)
                        {
                            //A meta-data attribute that the workpaper doesn't contain keeps its default value.
                            //This exception shouldn't be logged, because no harm was done.
                            continue;
                        }
                    }
                    // Runs only after the loop has copied every found value and type into the
                    // entries. If anything above throws, this call is skipped.
                    theWPMetaData.PopulateMetaData();
                }
                catch (Exception e)
                {
                    // The exception is traced and a localized resource message is shown; it is not
                    // rethrown, so callers cannot tell that population failed.
                    GaldalinTrace.WriteException(e);
                    WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_PopulateMetaData_Error);
                }
            }
        }

        /// <summary>
        /// This method will invoke the Save operation of the WorkpaperMetaData object.
        /// </summary>
        public void SaveCustomDocProperties()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    WorkpaperMetaData theWPMetaData = Globals.ThisDocument.KTDataAccess.GetWorkpaperMetaData();
                    DocumentProperties theWPMetaDataForDoc = (DocumentProperties)Globals.ThisDocument.CustomDocumentProperties;

                    CustomPropertyValue[] theCustPropValues = null;
                    // Called before GetMetaDataArray, so the array fetched next reflects the state
                    // after preparation.
                    theWPMetaData.PrepareToSave();
                    theWPMetaData.GetMetaDataArray(out theCustPropValues);
                    foreach (CustomPropertyValue cpv in theCustPropValues)
                    {
                        // Unchanged entries are skipped, so their properties are neither written
                        // nor created.
                        if (cpv.IsDirty == true)
                        {
                            // Stays null until the lookup succeeds, which is how the catch tells a
                            // missing property from a failed write.
                            DocumentProperty theProp = null;
                            try
                            {
                                theProp = theWPMetaDataForDoc[cpv.PropertyName];
                                theProp.Value = cpv.PropertyValue;
                            }
                            catch (System.ArgumentException)
                            {
                                // A failed lookup (no property yet) means the property does not
                                // exist and is created below; an ArgumentException from writing an
                                // existing property leaves the document unchanged for this value.
                                if (theProp == null)
                                {
                                    MsoDocProperties theDocProperty = default(MsoDocProperties);
                                    // Reverse of the mapping used when populating: the entry's own
                                    // type decides the Office type of the new property.
                                    switch (cpv.Type)
                                    {
                                        case CustomDocPropertyType.PropertyTypeBoolean:
                                            theDocProperty = MsoDocProperties.msoPropertyTypeBoolean;
                                            break;
                                        case CustomDocPropertyType.PropertyTypeFloat:
                                            theDocProperty = MsoDocProperties.msoPropertyTypeFloat;
                                            break;
                                        case CustomDocPropertyType.PropertyTypeNumber:
                                            theDocProperty = MsoDocProperties.msoPropertyTypeNumber;
                                            break;
                                        case CustomDocPropertyType.PropertyTypeString:
                                            theDocProperty = MsoDocProperties.msoPropertyTypeString;
                                            break;
                                        case CustomDocPropertyType.PropertyTypeDate:
                                            theDocProperty = MsoDocProperties.msoPropertyTypeDate;
                                            break;
                                    }
                                    // Date values are turned into text and parsed back with
                                    // DateTime.Parse under the current culture. A DateTime
                                    // formatted in this culture round-trips unchanged, but text
                                    // that does not parse throws FormatException, which the outer
                                    // catch reports and which stops the remaining entries.
                                    if (cpv.Type == CustomDocPropertyType.PropertyTypeDate)
                                    {
                                        theWPMetaDataForDoc.Add(cpv.PropertyName, false, theDocProperty, DateTime.Parse(cpv.PropertyValue.ToString()), null);
                                    }
                                    else
                                    {
                                        // Other types are added with the value as held; the false
                                        // and null arguments make a property that is not linked to
                                        // document content.
                                        theWPMetaDataForDoc.Add(cpv.PropertyName, false, theDocProperty, cpv.PropertyValue, null);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Unlike the populate path, the message shown is built from the exception's
                    // own text. Entries already written before the failure stay in the document.
                    GaldalinTrace.WriteException(e);
                    StringBuilder _message = new StringBuilder();
                    _message.Append("Unable to save the workpaper meta data: ");
                    _message.Append(e.Message);
                    WordMessageBox.ShowError(_message.ToString());
                }
            }
        }
        #endregion Public Methods
    }
}
