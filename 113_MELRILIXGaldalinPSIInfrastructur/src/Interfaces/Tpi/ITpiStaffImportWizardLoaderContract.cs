/*
 * Declares the entry points for staff import and export. These cover creating a staff template,
 * adding or updating staff from a template, an Excel sheet, an XML document or a serialized data
 * contract, and exporting staff.
 */
using System;
using System.Xml;
using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface ITpiStaffImportWizardLoaderContract
    {
        void CreateStaffTemplate(Int32 dataType, string createTemplateRequest, string sessionGuid);

        string AddStaffWithTemplate(string templateFilePath, string sessionGuid);

        string AddStaffWithExcel(string excelFilePath, string excelSheetName, string templateFilePath, bool silentMode, string sessionGuid);

        String AddStaffWithXml(XmlDocument xmlClientList, string templateFilePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Unlike the other add and update methods, the data-contract variants take no session
        /// GUID.
        /// </summary>
        String AddStaffWithDataContract(string serializedDataContract);

        String ExportStaff(String request, string sessionGuid);

        string UpdateStaffWithTemplate(string templateFilePath, string sessionGuid);

        string UpdateStaffWithExcel(string excelFilePath, string excelSheetName, string templateFilePath, bool silentMode, string sessionGuid);

        String UpdateStaffWithXml(XmlDocument xmlClientList, string templateFilePath, bool silentMode, string sessionGuid);

        String UpdateStaffWithDataContract(string serializedDataContract);

        /// <summary>
        /// This ExportStaff overload takes an ExportType in addition to the request and session
        /// GUID.
        /// </summary>
        String ExportStaff(string request, ExportType exportType, string sessionGuid);
    }
}
