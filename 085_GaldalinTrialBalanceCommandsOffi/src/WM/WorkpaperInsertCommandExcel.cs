/*
 * Inserts the active Excel workbook as a working paper through a COM object created from a ProgID.
 * It works out a file extension from the workbook's name, or from its file format when the name
 * has no dot, and saves a copy under a GUID-named file in Excel's default file path. It then
 * passes that copy to InsertWorkPaper. A static cache keyed by workbook full name remembers the
 * new file name, trial balance worksheet name, range and period end date from a successful call,
 * so a later insert of the same workbook starts from those values. The temporary copy is deleted
 * at the end.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using Scripting;

namespace Galdalin.TrialBalance.Commands.Office.WM
{

    public static class WorkpaperInsertCommandExcel
    {
        /// <summary>
        /// Each entry holds five fields joined by character 164: workbook full name, new file name,
        /// worksheet name, worksheet range and period end date. Being static, it lasts across calls
        /// to Invoke for the life of the process.
        /// </summary>
        private static String[] iwwParameters = null;
        public static void Invoke(ICommandContextExcel commandContext)
        {
            Microsoft.Office.Interop.Excel._Application excelApp = commandContext.ExcelApp;

            dynamic eWMObiCast = null;
            String systemTitle = string.Empty;
            String excelAppName = string.Empty;
            String engagementPeriod = string.Empty;
            String sYear = string.Empty;
            String eWMFilename = string.Empty;
            String sCustomer = string.Empty;
            String sCustEngID = string.Empty;
            String sCustomerPeriodEndDate = string.Empty;
            String sTBWorksheetName = string.Empty;
            String sTBWorksheetRange = string.Empty;
            String sEngageTeamProfile = string.Empty;
            String sNewFileName = string.Empty;

            String[] arrParameters;
            bool bbFound = false;
            Int32 MyFormat;
            String myGuid;
            String sFileExtension = string.Empty;
            Int32 iReturn = 0;
            Int32 UBoundVaraiable;
            Int32 iCntr;

            // Saved so the default save format can be restored after the copy is made, since the
            // branch for names without an extension overwrites it.
            MyFormat = (int)excelApp.DefaultSaveFormat;
            // With no workbook open there is no ActiveWorkbook to copy, so nothing is done.
            if (excelApp.Workbooks.Count == 0)
                return;

            systemTitle = "Crystal Legends";
            excelAppName = excelApp.Name;

            eWMFilename = excelApp.ActiveWorkbook.FullName;
            sCustomer = "";
            sCustEngID = "";

            Int32 usplash;
            // The string literal is never empty, so this is always the index just past the last
            // dot, or 0 when the name has no dot; C:\a\Book.xlsx gives 9 + 1 = 10.
            usplash = (eWMFilename == String.Empty && "." == String.Empty) ? 0 : eWMFilename.LastIndexOf(".") + 1;
            //Determine sFileExtension to be stored on a per system/installation basis
            if (usplash > 0)
            {
                // Takes the characters after the last dot: for C:\a\Book.xlsx, Right with 14 - 10
                // = 4 yields xlsx, so the extension is .xlsx.
                sFileExtension = "." + Strings.Right(eWMFilename, eWMFilename.Length - usplash);
                // v10.00.01
                //  handle an Excel front-end that was upgraded to Excel 2007 with old 2003 documents
                if (string.CompareOrdinal(excelApp.Version, "11.0") <= 0)
                {
                    // Versions at or below 11.0, by ordinal string comparison, get .xls in place
                    // of either Open XML extension.
                    if ((sFileExtension == ".xlsx") || (sFileExtension == ".xlsm"))
                        sFileExtension = ".xls";
                }
            }
            else
            {
                // v10.00.01
                if (string.CompareOrdinal(excelApp.Version, "11.0") > 0)
                {

                    // A name with no dot gets its extension from the workbook's file format, which
                    // is copied into DefaultSaveFormat here and mapped below.
                    excelApp.DefaultSaveFormat = excelApp.ActiveWorkbook.FileFormat;
                    switch (excelApp.DefaultSaveFormat)
                    {
                        case Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook:
                            sFileExtension = ".xlsx";
                            break;
                        case Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled:
                            sFileExtension = ".xlsm";
                            break;
                        case Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel8:
                            sFileExtension = ".xls";
                            break;
                        default:
                            // Any other format ends the command with a message, before the COM
                            // object is created or any copy is written.
                            ErrorHandler.DisplayMessageBox(MessageId.WorkingPaperFailure, MsgBoxStyle.Exclamation);
                            return;
                    }
                }
                else
                {
                    sFileExtension = ".xls";
                }
            }

            // Held as dynamic, so InsertWorkPaper is resolved at run time on whatever object the
            // ProgID yields.
            eWMObiCast = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.Engagement.ComServer32.fensaTiaWMExtObj"));
            myGuid = Guid.NewGuid().ToString();
            sEngageTeamProfile = excelApp.DefaultFilePath;
            // A fresh GUID name keeps the temporary copy from clashing with files already in the
            // default file path.
            eWMFilename = Path.Combine(sEngageTeamProfile, myGuid + sFileExtension);

            // SaveCopyAs writes the copy without changing the active workbook's own FullName,
            // which the cache lookup below compares against.
            excelApp.ActiveWorkbook.SaveCopyAs(eWMFilename);

            // v10.00.01
            if (string.CompareOrdinal(excelApp.Version, "11.0") > 0)
                excelApp.DefaultSaveFormat = (Microsoft.Office.Interop.Excel.XlFileFormat)MyFormat;

            // A result of -1 is handled as an empty cache.
            UBoundVaraiable = GlobalFunctions.GetUpperBound(iwwParameters);
            if (UBoundVaraiable == -1)
            {
                // The new file name starts as the workbook name and the other ref arguments start
                // empty; InsertWorkPaper can overwrite any of them.
                sNewFileName = excelApp.ActiveWorkbook.Name;
                sCustomerPeriodEndDate = string.Empty;
                sTBWorksheetName = string.Empty;
                sTBWorksheetRange = string.Empty;

                iReturn = GaldalinConvert.ToInt32(eWMObiCast.InsertWorkPaper(systemTitle, excelAppName, sCustomer, sCustEngID, eWMFilename, ref sNewFileName, ref sCustomerPeriodEndDate, ref sTBWorksheetName, ref engagementPeriod, ref sYear, ref sTBWorksheetRange));

                if (iReturn == 0)
                {
                    // Only a zero return creates the cache, holding this workbook as its sole
                    // entry.
                    iwwParameters = new String[1] { string.Empty };
                    iwwParameters[0] = excelApp.ActiveWorkbook.FullName + Strings.Chr(164) + sNewFileName + Strings.Chr(164) + sTBWorksheetName + Strings.Chr(164) + sTBWorksheetRange + Strings.Chr(164) + sCustomerPeriodEndDate;
                }
            }
            else
            {
                bbFound = false;
                for (iCntr = 0; iCntr <= iwwParameters.GetUpperBound(0); iCntr++)
                {
                    // Entries written by this method have five fields, so indexes 1 to 4 are
                    // present.
                    arrParameters = iwwParameters[iCntr].Split(new String[] { Strings.Chr(164).ToString() }, StringSplitOptions.None);
                    if (arrParameters[0].Trim() == excelApp.ActiveWorkbook.FullName.Trim())
                    {
                        bbFound = true;
                        // v3.45
                        sNewFileName = arrParameters[1];
                        sTBWorksheetName = arrParameters[2];
                        sTBWorksheetRange = arrParameters[3];
                        sCustomerPeriodEndDate = arrParameters[4];

                        // The stored values become the starting ref arguments. On a nonzero return
                        // the entry stays unchanged and the loop keeps scanning, while bbFound
                        // stays true so no new entry is appended.
                        iReturn = Convert.ToInt32(eWMObiCast.InsertWorkPaper(systemTitle, excelAppName, sCustomer, sCustEngID, eWMFilename, ref sNewFileName, ref sCustomerPeriodEndDate, ref sTBWorksheetName, ref engagementPeriod, ref sYear, ref sTBWorksheetRange));

                        if (iReturn == 0)
                        {
                            // The entry is replaced with the values InsertWorkPaper returned
                            // through its ref arguments.
                            iwwParameters[iCntr] = excelApp.ActiveWorkbook.FullName + Strings.Chr(164) + sNewFileName + Strings.Chr(164) + sTBWorksheetName + Strings.Chr(164) + sTBWorksheetRange + Strings.Chr(164) + sCustomerPeriodEndDate;

                            break;
                        }
                    }
                }

                if (bbFound == false)
                {
                    // No cached entry matched, so this workbook starts from the same defaults as
                    // the first-ever insert.
                    sNewFileName = excelApp.ActiveWorkbook.Name;
                    sCustomerPeriodEndDate = string.Empty;
                    sTBWorksheetName = string.Empty;
                    sTBWorksheetRange = string.Empty;

                    if (eWMObiCast != null)
                    {
                        iReturn = Convert.ToInt32(eWMObiCast.InsertWorkPaper(systemTitle, excelAppName, sCustomer, sCustEngID, eWMFilename, ref sNewFileName, ref sCustomerPeriodEndDate, ref sTBWorksheetName, ref engagementPeriod, ref sYear, ref sTBWorksheetRange));
                    }
                    if (iReturn == 0)
                    {
                        // Redimensioning to upper bound + 2 adds one slot: with two entries (upper
                        // bound 1) the array becomes three long and the new entry goes at index 2.
                        iwwParameters = UpgradeHelpers.VB6.Utils.ArraysHelper.RedimPreserve(iwwParameters, new[] { iwwParameters.GetUpperBound(0) + 2 });
                        iwwParameters[iwwParameters.GetUpperBound(0)] = excelApp.ActiveWorkbook.FullName + Strings.Chr(164) + sNewFileName + Strings.Chr(164) + sTBWorksheetName + Strings.Chr(164) + sTBWorksheetRange + Strings.Chr(164) + sCustomerPeriodEndDate;
                    }
                }
            }

            // Reached on every path past the extension check, so the temporary copy is removed
            // whether or not the insert returned zero; true also deletes a read-only file.
            FileSystemObject oFSO = new FileSystemObject();
            if (oFSO.FileExists(eWMFilename))
                oFSO.DeleteFile(eWMFilename, true);
        }

    }
    
}
