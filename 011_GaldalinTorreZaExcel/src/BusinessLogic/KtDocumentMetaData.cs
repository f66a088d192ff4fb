/*
 * Syncs the workbook's custom document properties with the data layer's workpaper metadata in both
 * directions. PopulateCustomDocProperties reads each metadata entry's value and Office property
 * type from the workbook by name, then has the data layer populate its data again.
 * SaveCustomDocProperties first lets the data layer prepare, then writes only dirty entries back,
 * adding properties the workbook does not have yet. Both methods fetch the metadata object and the
 * property collection again on every call. Any failure not handled per entry is written to the
 * trace and shown to the user in a message box.
 */
using System;
using Galdalin.TorreZa.DataAccess;
using Microsoft.Office.Interop.Excel;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.TorreZa.Excel.Helper.Messages;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Microsoft.Office.Core;

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
    /// <summary>
    /// Provides access to and management of document custom property information for an Excel workbook and provides direct access to the tables in the DataAccess WorkpaperMetaData class.
    /// </summary>
    internal static class KtDocumentMetaData
    {
        /// <summary>
        /// Uses the Workpaper MetaData information and associates it with document custom properties.
        /// </summary>
        public static void PopulateCustomDocProperties()
        {
            using (FunctionTimer fktTimer = new FunctionTimer())
            {
                try
                {
                    WorkpaperMetaData mWorkpaperMetaData = Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData();
                    // The interop collection is cast to the Office DocumentProperties type so
                    // properties can be looked up by name and, when saving, added with an explicit
                    // Office type.
                    DocumentProperties properties = (DocumentProperties)Globals.ThisWorkbook.CustomDocumentProperties;
                    CustomPropertyValue[] item = null;
                    // The entries come back through the out parameter and are changed in place by
                    // the loop below; an empty array skips straight to PopulateMetaData.
                    mWorkpaperMetaData.GetMetaDataArray(out item);

                    foreach (CustomPropertyValue oMetaData in item)
                    {
                        try
                        {
                            // The lookup is by property name. An ArgumentException here or on the
                            // reads below skips only this entry, and the loop goes on with the
                            // next one.
                            Microsoft.Office.Core.DocumentProperty oDocumentProperty = properties[oMetaData.PropertyName];

                            // The value is copied before the type is mapped. An Office type other
                            // than the five cases below still gets its value copied, but its Type
                            // is left as it was.
                            oMetaData.PropertyValue = oDocumentProperty.Value;
                            switch (oDocumentProperty.Type)
                            {
                                case MsoDocProperties.msoPropertyTypeBoolean:
                                    oMetaData.Type = CustomDocPropertyType.CustomDocPropertyTypeBoolean;
                                    break;
                                case MsoDocProperties.msoPropertyTypeFloat:
                                    oMetaData.Type = CustomDocPropertyType.CustomDocPropertyTypeFloat;
                                    break;
                                case MsoDocProperties.msoPropertyTypeDate:
                                    oMetaData.Type = CustomDocPropertyType.CustomDocPropertyTypeDate;
                                    break;
                                case MsoDocProperties.msoPropertyTypeNumber:
                                    oMetaData.Type = CustomDocPropertyType.CustomDocPropertyTypeNumber;
                                    break;
                                case MsoDocProperties.msoPropertyTypeString:
                                    oMetaData.Type = CustomDocPropertyType.CustomDocPropertyTypeString;
                                    break;
                            }
                        }
                        catch (ArgumentException)
                        {
                            //just swallow it this means that there is meta data that is no longer valid
                        }
                    }

                    //call the datalayer and make it populate its data again
                    mWorkpaperMetaData.PopulateMetaData();
                }
                catch (Exception ex)
                {
                    // Any other exception, including one from the data layer calls, ends the
                    // method. The remaining entries are not read and PopulateMetaData is not
                    // reached.
                    GaldalinTrace.WriteException(ex);
                    // The exception text is appended directly to the resource message shown to the
                    // user.
                    ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperMetaData_UnableToPopulate + ex.Message);
                }
            }
        }

        /// <summary>
        /// Updates the document custom properties (from the DataAccess Workpaper MetaData tables) to take into account all changes made to the Workpaper MetaData objects.
        /// </summary>
        public static void SaveCustomDocProperties()
        {
            using (FunctionTimer fktTimer = new FunctionTimer())
            {
                try
                {
                    WorkpaperMetaData mWorkpaperMetaData = Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData();
                    DocumentProperties properties = (DocumentProperties)Globals.ThisWorkbook.CustomDocumentProperties;
                    CustomPropertyValue[] item = null;
                    // PrepareToSave is called before GetMetaDataArray, so the array is taken after
                    // the data layer's preparation step.
                    mWorkpaperMetaData.PrepareToSave();
                    mWorkpaperMetaData.GetMetaDataArray(out item);

                    foreach (CustomPropertyValue oMetaData in item)
                    {
                        // only add if it has changed
                        if (oMetaData.IsDirty == true)
                        {
                            // It stays null until the lookup succeeds, so the catch below can tell
                            // a missing property (still null, so it is added) from a failed
                            // assignment to an existing one (non-null), which is left without
                            // further action.
                            Microsoft.Office.Core.DocumentProperty oDocumentProperty = null;
                            try
                            {
                                oDocumentProperty = properties[oMetaData.PropertyName];

                                oDocumentProperty.Value = oMetaData.PropertyValue;
                            }
                            catch (ArgumentException)
                            {
                                //note this call will change the known enterprise properties
                                if (oDocumentProperty == null)
                                {
                                    // String is the fallback when the metadata type matches none
                                    // of the cases below.
                                    MsoDocProperties oMSOPropertyType = MsoDocProperties.msoPropertyTypeString;
                                    switch (oMetaData.Type)
                                    {
                                        case CustomDocPropertyType.CustomDocPropertyTypeBoolean:
                                            oMSOPropertyType = MsoDocProperties.msoPropertyTypeBoolean;
                                            break;
                                        case CustomDocPropertyType.CustomDocPropertyTypeFloat:
                                            oMSOPropertyType = MsoDocProperties.msoPropertyTypeFloat;
                                            break;
                                        case CustomDocPropertyType.CustomDocPropertyTypeDate:
                                            oMSOPropertyType = MsoDocProperties.msoPropertyTypeDate;
                                            break;
                                        case CustomDocPropertyType.CustomDocPropertyTypeNumber:
                                            oMSOPropertyType = MsoDocProperties.msoPropertyTypeNumber;
                                            break;
                                        case CustomDocPropertyType.CustomDocPropertyTypeString:
                                            oMSOPropertyType = MsoDocProperties.msoPropertyTypeString;
                                            break;
                                    }

                                    // Date values go to Add as a DateTime parsed from the value's
                                    // text in the current culture. A FormatException is not caught
                                    // here, so the outer handler stops the loop and later dirty
                                    // entries are not written.
                                    if (oMetaData.Type == CustomDocPropertyType.CustomDocPropertyTypeDate)
                                    {
                                        properties.Add(oMetaData.PropertyName, false, oMSOPropertyType, DateTime.Parse(oMetaData.PropertyValue.ToString()));
                                    }
                                    else
                                    {
                                        // The second argument, false, makes the property hold a
                                        // stored value instead of linking to workbook content.
                                        properties.Add(oMetaData.PropertyName, false, oMSOPropertyType, oMetaData.PropertyValue);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperMetaData_UnableToSave + ex.Message);
                }
            }
        }
    }

}
