/*
 * Turns the feature string stored in a work item into the settings the import wizard needs: client
 * or staff import type, input format, data model and window title. GetFeature is the single
 * reader, and every other getter calls it and then switches on exact, case-sensitive string
 * matches, so a name unknown to a switch falls to that switch's default. SetFeature writes a value
 * back under the client or staff key. Both keys are shared state between the methods, and the
 * client value wins whenever it is non-empty, because GetFeature checks it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Helper.Tpi
{
    /// <summary>
    /// Common methods to get the feature.
    /// </summary>
    public class TpiWorkItemHelper
    {

        /// <summary>
        /// To get the feature
        /// </summary>
        /// <param name="workItem"></param>
        /// <returns></returns>
        public static string GetFeature(WorkItem workItem)
        {
            // Starts as empty, so the method returns an empty string, not null, when neither key
            // holds text.
            string sFeature = string.Empty;
            // The as-cast turns an item that isn't a string into null, which the check below
            // treats like an empty value.
            string sClientImport = workItem.Items.Get("TpiClientImportFeature") as string;
            // The staff key is only read when the client value is null or empty. Example: client
            // "" and staff "TpiStaffImportWizardUpdateStaffXml" give the staff value, which the
            // other getters turn into Xml, UpdateStaff and None for the client type.
            if(string.IsNullOrEmpty(sClientImport))
            {
                string sStaffImport = workItem.Items.Get("TpiStaffImportFeature") as string;
                if(!string.IsNullOrEmpty(sStaffImport))
                    sFeature = sStaffImport;
            }
            else
                sFeature = sClientImport;
            return sFeature;
        }
        /// <summary>
        /// To get the client import type.
        /// </summary>
        /// <param name="workItem"></param>
        /// <returns></returns>
        public static TPI.SDK.Client.ClientImportType GetClientImportType(WorkItem workItem)
        {
            string sFeature = GetFeature(workItem);
            switch (sFeature)
            {
                // Plain, Excel, XML and data-contract variants of the same action map to one
                // import type; only the action matters here, and the format is decided in
                // GetInputType.
                case "TpiClientImportWizardAddClient":
                case "TpiClientImportWizardAddClientExcel":
                case "TpiClientImportWizardAddClientDataContract":
                case "TpiClientImportWizardAddClientXml":
                    return TPI.SDK.Client.ClientImportType.AddClient;
                case "TpiClientImportWizardUpdateClient":
                case "TpiClientImportWizardUpdateClientXml":
                case "TpiClientImportWizardUpdateClientExcel":
                case "TpiClientImportWizardUpdateClientDataContract":
                    return TPI.SDK.Client.ClientImportType.UpdateClient;
                case "TpiClientImportWizardExportClient":
                    return TPI.SDK.Client.ClientImportType.ExportClient;
                case "TpiClientImportWizardCreateTemplateXml":
                case "TpiClientImportWizardCreateTemplateExcel":
                    return TPI.SDK.Client.ClientImportType.CreateTemplate;
                // Staff features, the empty string and any unlisted name all reach this default
                // and yield None.
                default:
                    return TPI.SDK.Client.ClientImportType.None;
            }
        }
        /// <summary>
        /// To get the instance of particular model adapter from work item.
        /// </summary>
        /// <param name="workItem"></param>
        /// <returns></returns>
        public static Interfaces.Tpi.IDataImportCommon GetDataImportModel(WorkItem workItem)
        {
            string sFeature = GetFeature(workItem);
            switch (sFeature)
            {
                // Picks one of two models stored in the work item, the Excel one or the XML one,
                // depending on the feature; the export feature uses the Excel model.
                case "TpiClientImportWizardAddClient":
                case "TpiClientImportWizardAddClientExcel":
                case "TpiClientImportWizardCreateTemplateExcel":
                case "TpiClientImportWizardUpdateClient":
                case "TpiClientImportWizardUpdateClientExcel":
                    // The as-cast returns null if the stored model doesn't implement the adapter
                    // interface, so callers can get null here as well as from the default.
                    return workItem.Items["TpiExcelDataImportModel"] as Interfaces.Tpi.IDataImportAdapter;
                case "TpiClientImportWizardAddClientDataContract":
                case "TpiClientImportWizardAddClientXml":
                case "TpiClientImportWizardCreateTemplateXml":
                case "TpiClientImportWizardUpdateClientXml":
                case "TpiClientImportWizardUpdateClientDataContract":
                    return workItem.Items["TpiXmlDataImportModel"] as Interfaces.Tpi.IDataImportAdapter;
                case "TpiClientImportWizardExportClient":
                    return workItem.Items["TpiExcelDataImportModel"] as Interfaces.Tpi.IDataImportAdapter;
                // Staff features cast the same stored models to the staff adapter interface; an
                // object that doesn't implement it yields null.
                case "TpiStaffImportWizardAddStaff":
                case "TpiStaffImportWizardAddStaffExcel":
                case "TpiStaffImportWizardCreateTemplateExcel":
                case "TpiStaffImportWizardAddStaffDataContract":
                case "TpiStaffImportWizardUpdateStaffDataContract":
                case "TpiStaffImportModelAdapter":
                case "TpiStaffImportWizardUpdateStaff":
                case "TpiStaffImportWizardUpdateStaffExcel":
                case "TpiStaffImportWizardExportStaff":
                    return workItem.Items["TpiExcelDataImportModel"] as Interfaces.Tpi.IStaffDataImportAdapter;
                case "TpiStaffImportWizardAddStaffXml":
                case "TpiStaffImportWizardCreateTemplateXml":
                case "TpiStaffImportWizardUpdateStaffXml":
                    return workItem.Items["TpiXmlDataImportModel"] as Interfaces.Tpi.IStaffDataImportAdapter;
                // Unknown or empty features return null, so callers must check the result before
                // use.
                default:
                    return null;
            }
        }
        /// <summary>
        /// To Get method for input type
        /// </summary>
        /// <param name="workItem"></param>
        /// <returns></returns>

        public static InputType GetInputType(WorkItem workItem)
        {
            string sFeature = GetFeature(workItem);
            switch (sFeature)
            {
                // Besides the listed Excel features, the default also answers Excel, so export
                // features and an empty feature are treated as Excel input too.
                case "TpiClientImportWizardAddClient":
                case "TpiClientImportWizardAddClientExcel":
                case "TpiClientImportWizardCreateTemplateExcel":
                case "TpiClientImportWizardUpdateClient":
                case "TpiClientImportWizardUpdateClientExcel":
                    return InputType.Excel;
                case "TpiClientImportWizardAddClientDataContract":
                case "TpiClientImportWizardUpdateClientDataContract":
                    return InputType.DataContract;
                case "TpiStaffImportWizardAddStaff":
                case "TpiStaffImportWizardAddStaffExcel":
                case "TpiStaffImportWizardUpdateStaff":
                case "TpiStaffImportWizardUpdateStaffExcel":
                case "TpiStaffImportWizardCreateTemplateExcel":
                    return InputType.Excel;
                case "TpiStaffImportWizardAddStaffDataContract":
                case "TpiStaffImportWizardUpdateStaffDataContract":
                    return InputType.DataContract;
                case "TpiClientImportWizardAddClientXml":
                case "TpiClientImportWizardCreateTemplateXml":
                case "TpiClientImportWizardUpdateClientXml":
                case "TpiStaffImportWizardAddStaffXml":
                case "TpiStaffImportWizardUpdateStaffXml":
                case "TpiStaffImportWizardCreateTemplateXml":
                    return InputType.Xml;
                default:
                    return InputType.Excel;
            }
        }
        /// <summary>
        /// To set the Feature in the work items
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="feature"></param>
        /// <param name="entityType"></param>
        public static void SetFeature(WorkItem workItem, string feature, TpiEntityType entityType)
        {
            // A null or empty feature is ignored, so this method can't clear a stored feature.
            if (string.IsNullOrEmpty(feature))
                return;
            
            // Entity types other than Clients and Staff leave the work item unchanged.
            if (entityType == TpiEntityType.Clients)
            {
                // The value is only replaced when the key already exists; if it was never added,
                // the call does nothing and GetFeature keeps returning what it did before.
                if (workItem.Items.Contains("TpiClientImportFeature"))
                {
                    // The old entry is removed by its object and the new string is added under the
                    // same key, so the next GetFeature call sees the new value.
                    workItem.Items.Remove(workItem.Items.Get("TpiClientImportFeature"));
                    workItem.Items.Add(feature, "TpiClientImportFeature");
                }
            }
            else if (entityType == TpiEntityType.Staff)
            {
                // A staff feature set here is only seen by GetFeature while the client key is null
                // or empty, because the client value is read first.
                if (workItem.Items.Contains("TpiStaffImportFeature"))
                {
                    workItem.Items.Remove(workItem.Items.Get("TpiStaffImportFeature"));
                    workItem.Items.Add(feature, "TpiStaffImportFeature");
                }
            }
        }
        /// <summary>
        /// Gets the title
        /// </summary>
        /// <param name="workItem"> Work item</param>
        /// <returns>The tile to display</returns>
        public static string GetTitle(WorkItem workItem)
        {
            string sFeature = GetFeature(workItem);
            // This switch also knows the TpiCiu and TpiSiu feature names, which the other switches
            // in this class send to their defaults.
            switch (sFeature)
            {
                case "TpiClientImportWizardAddClient":
                    // For the plain add-client feature the title depends on a flag in the root
                    // work item: without it the add title is used, and with it the machine-level
                    // environment variable decides.
                    if (workItem.RootWorkItem.Items.Contains("LoadFromDashboard"))
                    {
                        // Read at machine scope on every call, not cached; an unset variable gives
                        // null and leads to the import title.
                        string sActiveTPIVersion = System.Environment.GetEnvironmentVariable("CCHTPI", EnvironmentVariableTarget.Machine);
                        // The comparison ignores case but needs the whole value to match; any
                        // other value, including an empty one, gives the import title.
                        if ((!string.IsNullOrEmpty(sActiveTPIVersion)) && (sActiveTPIVersion.Equals("250z", StringComparison.OrdinalIgnoreCase)))
                            return PSIConstants.TPI_CLIENT_TITLE_ADDCLIENT;
                        else
                            return PSIConstants.TPI_CLIENT_TITLE_IMPORTCLIENT;
                    }
                    else
                        return PSIConstants.TPI_CLIENT_TITLE_ADDCLIENT;
                    
                case "TpiClientImportWizardAddClientExcel":
                case "TpiClientImportWizardAddClientXml":
                case "TpiCiuAddClients":
                    return PSIConstants.TPI_CLIENT_TITLE_ADDCLIENT;
                case "TpiClientImportWizardCreateTemplateExcel":
                case "TpiClientImportWizardCreateTemplateXml":
                    return PSIConstants.TPI_CLIENT_TITLE_CREATETEMPLATE;
                case "TpiClientImportWizardUpdateClient":
                case "TpiClientImportWizardUpdateClientExcel":
                case "TpiClientImportWizardUpdateClientXml":
                case "TpiCiuUpdateClients":
                    return PSIConstants.TPI_CLIENT_TITLE_UPDATECLIENT;
                case "TpiClientImportWizardExportClient":
                case "TpiCiuExportClients":
                    return PSIConstants.TPI_CLIENT_TITLE_EXPORTCLIENT;
                
                case "TpiStaffImportWizardCreateTemplateExcel":
                case "TpiStaffImportWizardCreateTemplateXml":
                    return PSIConstants.TPI_STAFF_TITLE_CREATETEMPLATE;
                case "TpiStaffImportWizardAddStaff":
                    // Same rule as the add-client case, but keyed on the staff flag in the root
                    // work item and returning the staff titles.
                    if(workItem.RootWorkItem.Items.Contains("StaffImportLoadFromDashboard"))
                    {
                        string sActiveTPIVersion = System.Environment.GetEnvironmentVariable("CCHTPI", EnvironmentVariableTarget.Machine);
                        if ((!string.IsNullOrEmpty(sActiveTPIVersion)) && (sActiveTPIVersion.Equals("250z", StringComparison.OrdinalIgnoreCase)))
                            return PSIConstants.TPI_STAFF_TITLE_ADDSTAFF;
                        else
                            return PSIConstants.TPI_STAFF_TITLE_IMPORTSTAFF;
                    }
                    else
                        return PSIConstants.TPI_STAFF_TITLE_ADDSTAFF;
                case "TpiStaffImportWizardAddStaffExcel":
                case "TpiStaffImportWizardAddStaffXml":
                    return PSIConstants.TPI_STAFF_TITLE_ADDSTAFF;
                case "TpiStaffImportWizardUpdateStaff":
                case "TpiStaffImportWizardUpdateStaffExcel":
                case "TpiStaffImportWizardUpdateStaffXml":
                case "TpiSiuUpdateStaff":
                    return PSIConstants.TPI_STAFF_TITLE_UPDATESTAFF;
                case "TpiStaffImportWizardExportStaff":
                case "TpiSiuExportStaff":
                    return PSIConstants.TPI_STAFF_TITLE_EXPORTSTAFF;
                // Data-contract features and any unlisted name have no title and return null.
                default:
                    return null;
            }
        }
        /// <summary>
        /// Gets the staff import type
        /// </summary>
        /// <param name="workItem">WorkItem</param>
        /// <returns>StaffImportType</returns>
        public static TPI.SDK.Staff.StaffImportType GetStaffImportType(WorkItem workItem)
        {
            string sFeature = GetFeature(workItem);
            switch (sFeature)
            {
                // Mirrors GetClientImportType for staff features; every variant of one action
                // gives the same import type.
                case "TpiStaffImportWizardAddStaff":
                case "TpiStaffImportWizardAddStaffExcel":
                case "TpiStaffImportWizardAddStaffDataContract":
                case "TpiStaffImportWizardAddStaffXml":
                    return TPI.SDK.Staff.StaffImportType.AddStaff;
                case "TpiStaffImportWizardUpdateStaff":
                case "TpiStaffImportWizardUpdateStaffXml":
                case "TpiStaffImportWizardUpdateStaffExcel":
                case "TpiStaffImportWizardUpdateStaffDataContract":
                    return TPI.SDK.Staff.StaffImportType.UpdateStaff;
                case "TpiStaffImportWizardExportStaff":
                    return TPI.SDK.Staff.StaffImportType.ExportStaff;
                case "TpiStaffImportWizardCreateTemplateXml":
                case "TpiStaffImportWizardCreateTemplateExcel":
                    return TPI.SDK.Staff.StaffImportType.CreateTemplate;
                // Empty or unknown features, including every client feature, give None.
                default:
                    return TPI.SDK.Staff.StaffImportType.None;
            }
        }
    }
}
