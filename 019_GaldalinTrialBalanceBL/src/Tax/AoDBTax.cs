/*
 * Computes tax suffix numbers for groupings in a trial balance database reached through
 * AccessDataLayer. NeedTaxSuffixFilled checks whether any grouping still lacks a tax line.
 * FillTaxSuffixInGrouping then counts the rows under each first-level index in query order, writes
 * one GroupingIntID and count per row to a tab-delimited temporary file, and passes that file's
 * path to a stored procedure. GetNextTaxSuffix runs the check and the fill before
 * GetOpenTaxSuffix, which returns the lowest tax line not yet taken under one group.
 * UpdateTaxSuffix configures the connection from binder and workpaper guids and then fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Collections;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.CommonLibrary.DesignByContract;
using Galdalin.CommonLibrary.DependencyInjection;
using Galdalin.CommonLibrary.Engagement.BusinessLayer.Entities;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Verification;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.BusinessEntities;
using Galdalin.TrialBalance.DAL.Factory;
using Galdalin.TrialBalance.DAL.Helpers;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.DB;
using System.Runtime.InteropServices;
namespace Galdalin.TrialBalance.BL.Tax
{
    /// <summary>
    /// Holds no state, so every method works only through the AccessDataLayer passed in or the one
    /// UpdateTaxSuffix configures.
    /// </summary>
    public static class AoDBTax
    {
        #region Methods
        /// <summary>
        /// Indicates whether need to fille tax suffix in grouping or not.
        /// <param name="accessDataLayer">AoDB connection</param>
        /// <param name="groupingListId">Grouping List's Intgeger Id</param>
        /// <param name="trialBalanceIntId">TrialBalance Id (Default = 0)</param>
        /// </summary>
        /// <returns>True if fill is require else fase.</returns>
        public static bool NeedTaxSuffixFilled(AccessDataLayer accessDataLayer, int groupingListId, int trialBalanceIntId = 0)
        {
            string strSQLTags;
            // AND binds tighter than OR in SQL, so this matches either level-2 rows of the
            // grouping list whose tax line is null or 0, or level-1 rows of the trial balance
            // whose tax line is null.
            strSQLTags = "SELECT     Grouping.GroupingIntID AS UID, Grouping.FirstLevelIndex AS RootID1, " + "Grouping.SecondLevelIndex AS RootID2, Grouping.Name,  Grouping.GroupingLevel AS grpLevel, " + "Grouping.GroupingListIntID AS GroupingListID, Grouping.LineNumInTaxReturn AS TaxLine " + "FROM         Grouping INNER JOIN GroupingList " + "ON Grouping.TrialBalanceIntID = GroupingList.TrialBalanceIntID AND " + "Grouping.GroupingListIntID = GroupingList.GroupingListIntID WHERE     Grouping.GroupingLevel = 2 AND " + "Grouping.GroupingListIntID = " + groupingListId.ToString() + " AND " + "(Grouping.LineNumInTaxReturn IS NULL OR Grouping.LineNumInTaxReturn = 0) OR " + "Grouping.GroupingLevel = 1 AND Grouping.LineNumInTaxReturn IS NULL AND Grouping.TrialBalanceIntID = " + trialBalanceIntId.ToString();
            // A result set that is not at EOF has at least one such row, so a fill is needed.
            return !(accessDataLayer.GetConnDataSetCI(strSQLTags).EOF);
        }
        /// <summary>
        /// Fill tax suffix in grouping.
        /// <param name="accessDataLayer">AoDB connection</param>
        /// <param name="groupingListId">Grouping List's Intgeger Id.</param>
        /// <param name="trialBalanceIntId">TrialBalance Id (Default = 0)</param>
        /// </summary>
        /// <returns>True if successfully fill else fase.</returns>
        public static bool FillTaxSuffixInGrouping(AccessDataLayer accessDataLayer, int groupingListId, string currentUserDocPath, int trialBalanceIntId = 0)
        {
            string strSQLTags;
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper objRs;
            int iCont;
            string strRootID1 = "", strContent = "";
            Scripting.FileSystemObject objFileSystem;
            string sFSOLocalTempFolderName, sFSOLocalTempPathFileName;
            Scripting.TextStream objFSOTextStream;
            // Only grouping lists with a non-zero TaxEntityNumber are read, and the ORDER BY fixes
            // the order in which the loop below hands out counts.
            strSQLTags = "SELECT     GroupingList.TaxEntityNumber AS iTax, Grouping.GroupingListIntID AS GroupingListID, Grouping.FirstLevelIndex AS RootID1,  " + "Grouping.SecondLevelIndex AS RootID2, Grouping.GroupingLevel AS grpLevel, Grouping.LineNumInTaxReturn AS TaxLine, Grouping.GroupingIntID " + "FROM         GroupingList INNER JOIN Grouping " + "ON GroupingList.TrialBalanceIntID = Grouping.TrialBalanceIntID AND " + "GroupingList.GroupingListIntID = Grouping.GroupingListIntID Where GroupingList.TaxEntityNumber <> 0 " + " And Grouping.GroupingListIntID = " + groupingListId.ToString() + " And Grouping.trialBalanceIntID = " + trialBalanceIntId.ToString() + " ORDER BY RootID1, grpLevel, TaxLine, " + "Grouping.Sequence, RootID2";
            objRs = accessDataLayer.GetConnDataSetCI(strSQLTags);
            // With no rows there is nothing to number, and the false result makes GetNextTaxSuffix
            // return 0.
            if (objRs.EOF)
            {
                return false;
            }

            iCont = 0;
            while (!objRs.EOF)
            {
                // The count grows only while RootID1 stays the same and RootID2 has a value, and
                // resets to 0 otherwise. For example, rows under "A" with RootID2 null, "1" and
                // "2" get 0, 1 and 2, and the next row under "B" gets 0 again.
                if (strRootID1 == System.Convert.ToString(objRs["RootID1"]) && !(System.Convert.IsDBNull(objRs["RootID2"])))
                {
                    iCont++;
                }
                else
                {
                    iCont = 0;
                }

                strRootID1 = System.Convert.ToString(objRs["RootID1"]);
                // Each row adds a line of the form GroupingIntID, a tab, then the count, matching
                // the tab delimiter flag passed to the procedure.
                strContent = strContent + System.Convert.ToString(objRs["GroupingIntID"]) + "\t" + iCont.ToString() + System.Environment.NewLine;
                objRs.MoveNext();
            }
            if (string.IsNullOrEmpty(strContent))
            {
                return true;
            }

            objFileSystem = (Scripting.FileSystemObject) Activator.CreateInstance(Marshal.GetTypeFromCLSID(new System.Guid("0D43FE01-F093-11CF-8940-00A0C9054228")));
            // Each call writes into its own folder, named by a new GUID under the user's document
            // path, because the file name inside it is fixed.
            sFSOLocalTempFolderName = System.IO.Path.Combine(currentUserDocPath, GlobalFunctions.GenerateGUID());
            sFSOLocalTempPathFileName = System.IO.Path.Combine(sFSOLocalTempFolderName, "TempXMLGroupingsImportFile.txt");
            objFileSystem.CreateFolder(sFSOLocalTempFolderName);
            // If the folder was not created, the method returns true without writing the file or
            // running the procedure.
            if (!objFileSystem.FolderExists(sFSOLocalTempFolderName))
            {
                return true;
            }

            // The stream opens for writing, creates the file if needed, and TristateFalse writes
            // it as ASCII.
            objFSOTextStream = ((Scripting.IFileSystem3)objFileSystem).OpenTextFile(sFSOLocalTempPathFileName, Scripting.IOMode.ForWriting, true, Scripting.Tristate.TristateFalse);
            objFSOTextStream.Write(strContent);
            objFSOTextStream.Close();
            // Single quotes in the path are doubled so the path stays inside its SQL string
            // literal, and 'T' tells the procedure that the columns are tab-delimited.
            strSQLTags = "Exec [USP_TB_Bin_ASCiiImportGroupsTaxSuffixUpd]  @i_iTrialBalanceIntID  =" + trialBalanceIntId.ToString() + " ,@i_sFilePath ='" + sFSOLocalTempPathFileName.Replace("'", "''") + "' ,@i_cTabDelimiterFlg='T'";
            accessDataLayer.GetConnDataSetCI(strSQLTags);
            // The temporary folder and its file are removed once the procedure call returns.
            objFileSystem.DeleteFolder( sFSOLocalTempFolderName);
            return true;
        }
        /// <summary>
        /// Configures the AoDB connection and fills tax suffix in grouping.
        /// <param name="binderGuid">Backup Binder Guid</param>
        /// <param name="workpaperGuid">Working Binder's Guid</param>
        /// <param name="groupingListId">GroupingListId For the grouping where tax suffix should be updated.</param>
        /// </summary>
        /// <returns>True if successfully updated else false.</returns>
        public static bool UpdateTaxSuffix(string binderGuid, string workpaperGuid, int groupingListId)
        {
            Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer;
            int trialBalanceIntId;
            accessDataLayer = null;
            trialBalanceIntId = 0;
            // Both locals start empty, and Configure fills them through ref from the binder and
            // workpaper guids converted to their Infrastructure types.
            AoDB.Configure((Galdalin.TrialBalance.Infrastructure.BinderGuid)binderGuid, (Galdalin.TrialBalance.Infrastructure.WorkpaperGuid)workpaperGuid, ref trialBalanceIntId, ref accessDataLayer);
            // The current user's document path decides where the temporary import folder is
            // created.
            FillTaxSuffixInGrouping(accessDataLayer, groupingListId, CurrentUserEntity.DocPath, trialBalanceIntId);
            return true;
        }
        /// <summary>
        /// Gets the tax suffixes either manual or fille it if it is not filled before and get the open tax suffix.
        /// <param name="groupingListId">Grouping List's Intgeger Id.</param>
        /// <param name="groupIndex">Group Parent Index.</param>
        /// <param name="trialBalanceIntId">TrialBalance Id (Default = 0)</param>
        /// </summary>
        /// <returns>Next available open tax suffix index.</returns>
        public static int GetNextTaxSuffix(AccessDataLayer accessDataLayer, string groupingListId, string groupIndex, int trialBalanceIntId = 0)
        {
            // The fill runs only when the check finds unfilled rows. It returns false only when
            // its query has no rows, and then the method returns 0. A non-numeric groupingListId
            // makes Convert.ToInt32 throw.
            if (NeedTaxSuffixFilled(accessDataLayer, System.Convert.ToInt32(groupingListId), trialBalanceIntId) && FillTaxSuffixInGrouping(accessDataLayer, System.Convert.ToInt32(groupingListId), CurrentUserEntity.DocPath, trialBalanceIntId) == false)
            {
                return 0;
            }

            return GetOpenTaxSuffix(accessDataLayer, groupingListId, groupIndex, trialBalanceIntId);
        }
        /// <summary>
        /// Gets the open tax suffix.
        /// <param name="groupingListId">Grouping List's Intgeger Id.</param>
        /// <param name="groupIndex">Group Parent Index.</param>
        /// <param name="trialBalanceIntId">TrialBalance Id (Default = 0)</param>
        /// </summary>
        /// <returns>Next available open tax suffix index.</returns>
        public static int GetOpenTaxSuffix(AccessDataLayer accessDataLayer, string groupingListId, string groupIndex, int trialBalanceIntId = 0)
        {
            string strSQLTags;
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper objRs;
            int j;
            j = 0;
            try
            {
                // This reads only second-level rows under groupIndex, sorted by tax line. A null
                // groupIndex becomes an empty string, and quotes in it are doubled.
                strSQLTags = "SELECT Grouping.FirstLevelIndex AS RootID1, Grouping.SecondLevelIndex AS RootID2, "+"Grouping.LineNumInTaxReturn AS TaxLine, GroupingList.TaxEntityNumber as iTax, " + "Grouping.GroupingListIntID AS GroupingListID FROM         Grouping INNER JOIN GroupingList " + "ON Grouping.TrialBalanceIntID = GroupingList.TrialBalanceIntID AND " + "Grouping.GroupingListIntID = GroupingList.GroupingListIntID where Grouping.FirstLevelIndex = '" + (groupIndex ?? string.Empty).Replace("'", "''") + "'" + " and grouping.SecondLevelIndex is not null and GroupingList.TaxEntityNumber <> 0 " + "and Grouping.GroupingListIntID = " + System.Convert.ToInt32(groupingListId).ToString() + " and Grouping.TrialBalanceIntID = "+trialBalanceIntId.ToString()+ " ORDER by Grouping.LineNumInTaxReturn";
                objRs = accessDataLayer.GetConnDataSetCI(strSQLTags);
                int i = 1;

                while (!objRs.EOF)
                {
                    if (i != System.Convert.ToDouble((objRs["TaxLine"])))
                        break;
                    objRs.MoveNext();
                    i++;
                }
                // The result is copied out only after the walk ends, so a failure inside the try
                // leaves 0.
                j = i;
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }

            return j;
        }
        #endregion
    }
}
