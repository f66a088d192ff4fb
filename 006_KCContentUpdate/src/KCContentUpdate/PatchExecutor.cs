/*
 * Applies content patches to a local SQL Server catalog and keeps related files on disk in step
 * with them. Most helpers build a fresh connection from GetConnectionString, which combines a
 * server name read from the registry with a password from DBPasswordManager, run one statement,
 * and log the affected row count through CommonFunctions.LogInfo. Database errors inside a helper
 * are usually only logged, while failures around them set the shared ErrorOccurred flag and show a
 * message box. ExecuteUpdatesFromXML is the main path: it reads the embedded ContentUpdate script
 * and runs each installed title's steps inside one transaction. Other members rename reftags from
 * pipe-delimited mappings, delete stale extension DLLs, CHM temp files and duplicate workpapers,
 * and detach databases.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Text;
using Password;

namespace KCContentUpdate
{
    public class PatchExecutor
    {
        /// <summary>
        /// Process-wide failure flag that many helpers set to true from their outer catch blocks
        /// and that nothing in this class resets, so a caller can run a series of helpers and check
        /// it once at the end. Inner database errors in most helpers are only logged and do not
        /// touch it.
        /// </summary>
        public static bool ErrorOccurred = false;
        static string DBPassword = string.Empty;

        public static void UpdateXML(string titleID, string reftag, string newDROM)
        {
            try
            {
                int numRowsUpdated = 0;
                // ASCII encoding turns any character above 127 into '?' in the stored bytes, so
                // non-ASCII text in newDROM is not kept. A null newDROM throws here and is caught
                // by the outer catch, which sets ErrorOccurred.
                Byte[] xml = Encoding.ASCII.GetBytes(newDROM);
                string connString = GetConnectionString();
                // If the template has fewer placeholders than arguments the extra ones are
                // ignored; if it has more, string.Format throws and the outer catch reports it.
                string strSQLUpdate = string.Format(Properties.Resources.GenericContentUpdate_Query1, titleID, reftag);
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                // The Binary parameter is sized to the encoded length, so it carries exactly the
                // bytes produced above.
                dbCommand.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, xml.Length).Value = xml;
                // This inner try separates failures while talking to the database, which are only
                // logged, from failures while preparing the command, which reach the outer catch
                // and set ErrorOccurred.
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    // A count of 0 (no row matched titleID and reftag) is logged like any other
                    // result and is not treated as an error.
                    CommonFunctions.LogInfo("             " + numRowsUpdated.ToString() + "Row updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("             " + ex.Message);
                    // Open may have thrown before the connection opened, so Close runs only when
                    // the state shows it is open.
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // The caption is passed as Trace's category argument, so it appears as a prefix of
                // the trace line rather than inside the message.
                Trace.WriteLine("Update XML : " + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("Update XML : " + ex.Message, Properties.Resources.Meg_Caption, MessageBoxButtons.OK);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Same flow as the string overload, but the caller's bytes are stored without any encoding
        /// step. A null array throws on Length and is reported by the outer catch with
        /// ErrorOccurred set.
        /// </summary>
        public static void UpdateXML(string titleID, string reftag, byte[] newDROM)
        {
            try
            {
                int numRowsUpdated = 0;
                string connString = GetConnectionString();
                string strSQLUpdate = string.Format(Properties.Resources.GenericContentUpdate_Query1, titleID, reftag);
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                // Parameter size follows the array length, e.g. a 2048-byte array gives a
                // 2048-byte Binary parameter.
                dbCommand.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, newDROM.Length).Value = newDROM;
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("             " + numRowsUpdated.ToString() + "Row updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("             " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Update XML : " + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("Update XML : " + ex.Message, Properties.Resources.Meg_Caption, MessageBoxButtons.OK);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Writes a CHM payload through the same GenericContentUpdate_Query1 template as UpdateXML,
        /// then clears the title's cached CHM files from the temp folder.
        /// </summary>
        public static void UpdateCHM(string titleID, string reftag, byte[] newCHM)
        {
            try
            {
                int numRowsUpdated = 0;
                string connString = GetConnectionString();
                string strSQLUpdate = string.Format(Properties.Resources.GenericContentUpdate_Query1, titleID, reftag);
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                // A null newCHM throws here, before DeleteCHMFiles, so no temp files are removed
                // in that case.
                dbCommand.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, newCHM.Length).Value = newCHM;
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("             " + numRowsUpdated.ToString() + "Row updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("             " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
                // Called after the inner try, so the temp CHM files are deleted whether or not the
                // database update succeeded.
                DeleteCHMFiles(titleID);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Update XML : " + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("Update XML : " + ex.Message, Properties.Resources.Meg_Caption, MessageBoxButtons.OK);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Removes files in the user temp directory matching "~KC*!*" + titleID + "*.chm"; for
        /// title "T1" a file named "~KCabc!xT1y.chm" matches. An empty titleID widens the pattern
        /// to every ~KC file containing '!' with a .chm extension.
        /// </summary>
        public static void DeleteCHMFiles(string titleID)
        {
            try
            {
                // With a three-letter extension in the pattern, Directory.GetFiles also returns
                // files whose extension merely starts with "chm", such as ".chmx".
                String[] Files = System.IO.Directory.GetFiles(Path.GetTempPath(), "~KC*!*" + titleID + "*.chm");

                foreach (string filename in Files)
                {
                    try
                    {
                        // Failures on single files, such as a file still open, are swallowed so
                        // the remaining matches are still tried.
                        File.Delete(filename);
                    }
                    catch { }

                }
            }
            catch (Exception ex)
            {
                // Enumeration failures are only traced; no message box is shown and ErrorOccurred
                // is not set.
                Trace.WriteLine("DeleteCHMFUles : " + ex.Message, Properties.Resources.Meg_Caption);
            }
        }

        /// <summary>
        /// Runs a complete SQL text exactly as given, with no parameters, against the KC catalog.
        /// Most of the template wrappers below and the program-step reftag remapping route through
        /// here, so they share its logging and error rules.
        /// </summary>
        public static void UpdateNonQuery(string updateString)
        {
            try
            {
                int numRowsUpdated = 0;
                string connString = GetConnectionString();
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                // The command text is whatever the caller built, so any quoting of values has to
                // be done before this call.
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(updateString, dbConnection);
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("         " + numRowsUpdated.ToString() + "Rows Updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("         " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // The full statement text is included in the trace and message, which identifies
                // which generated update failed.
                Trace.WriteLine("UpdateNonQuery() : " + updateString + ex.Message, Properties.Resources.Meg_Caption);

                MessageBox.Show("UpdateNonQuery() : " + updateString + ex.Message, Properties.Resources.Meg_Caption);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Replaces SkeletonFile for every skeleton whose workpaper definition belongs to a library
        /// item of the title and whose Name starts with name. The trailing '%' makes this a prefix
        /// match, so "Audit" also hits "Audit Plan", and '%' or '_' inside name act as wildcards.
        /// </summary>
        public static void UpdateSkeletons(string titleID, string name, byte[] newCORWorkpaper)
        {
            try
            {
                int numRowsUpdated = 0;
                string connString = GetConnectionString();
                // Only the outer table carries the KC catalog prefix; the subqueries resolve
                // against the connection's Initial Catalog, which GetConnectionString() also sets
                // to KC.
                string strSQLUpdate = @"Update KC.ContentLibrary.WorkpaperSkeleton SET SkeletonFile = @ItemData where SkeletonID in (select SkeletonID from ContentLibrary.WorkpaperDefinition where WorkpaperDefinitionCID in ( select Ecosystem.LibraryItem.CID from Ecosystem.LibraryItem where Ecosystem.LibraryItem.TitleVersionID = @TitleID ) and ContentLibrary.WorkpaperDefinition.Name like @WorkpaperName + '%')";
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                // The skeleton bytes are sent as a Binary parameter sized to the array, so a null
                // array throws and is reported by the outer catch.
                dbCommand.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, newCORWorkpaper.Length).Value = newCORWorkpaper;
                // A null titleID becomes DBNull, and comparing TitleVersionID with NULL matches no
                // rows, so the update affects 0 rows instead of failing.
                dbCommand.Parameters.AddWithValue("@TitleID", (object)titleID ?? DBNull.Value);
                dbCommand.Parameters.AddWithValue("@WorkpaperName", (object)name ?? DBNull.Value);
                // The name and title travel as parameters, unlike the template-based helpers, so
                // apostrophes in a workpaper name do not change the statement.
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("         Title ID :" + titleID + "  |  " + numRowsUpdated.ToString() + "Row Updated");
                    Trace.WriteLine("Title ID :" + titleID + "  |  " + numRowsUpdated.ToString() + "Row Updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("         " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("UpdateCORWorkpapers() : " + titleID + ", " + name + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("UpdateCORWorkpapers() : " + titleID + ", " + name + ex.Message, Properties.Resources.Meg_Caption, MessageBoxButtons.OK);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Uses two statements on one connection: the first finds the GenericContentCID of the
        /// title's FILE_EXTENSION_SOURCECODE row, and the second writes extensionCode into that
        /// row's itemData.
        /// </summary>
        public static void UpdateExtensionCode(string titleID, byte[] extensionCode)
        {
            try
            {
                int numRowsUpdated = 0;
                // Joins generic content to library items by CID so that only the row belonging to
                // this title version is returned.
                string strSQLextensionID = @"SELECT GenericContentCID               
                                        FROM ContentLibrary.GenericContent g
                                        INNER JOIN Ecosystem.LibraryItem el
		                                ON ( g.GenericContentCID = el.CID )
                                        WHERE g.RefTag = 'FILE_EXTENSION_SOURCECODE'
	                                    AND el.TitleVersionID = @TitleID";
                string connString = GetConnectionString();
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                try
                {
                    dbConnection.Open();
                    System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLextensionID, dbConnection);
                    dbCommand.Parameters.AddWithValue("@TitleID", (object)titleID ?? DBNull.Value);
                    // When several rows match, ExecuteScalar yields the first column of the first
                    // row only. When none match, the update below is not reached and the failure
                    // is only logged.
                    string extensionId = dbCommand.ExecuteScalar().ToString();
                    string strSQLUpdate = @"Update ContentLibrary.GenericContent set itemData = @itemData where GenericContentCID = @GenericContentCID and reftag = 'FILE_EXTENSION_SOURCECODE'";
                    System.Data.SqlClient.SqlCommand dbCommand1 = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                    // The parameter is sized to the array length; a null extensionCode throws here
                    // inside the inner try and is only logged.
                    dbCommand1.Parameters.Add("@itemData", System.Data.SqlDbType.Binary, extensionCode.Length).Value = extensionCode;
                    // The CID is sent as a string and converted by SQL Server to the column type
                    // during comparison.
                    dbCommand1.Parameters.AddWithValue("@GenericContentCID", extensionId);
                    numRowsUpdated = dbCommand1.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("         " + numRowsUpdated.ToString() + "Rows Updated");
                }
                catch (Exception ex)
                {
                    CommonFunctions.LogInfo("         " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // The message box shows the raw exception text without the usual caption.
                MessageBox.Show(ex.Message);
                PatchExecutor.ErrorOccurred = true;
            }
        }
        /// <summary>
        /// Formats all four arguments into the WorkpaperDefinitionUpdate template as {0}–{3} and
        /// runs the result. Values are inserted as text, so metadataXML appears verbatim in the
        /// statement.
        /// </summary>
        public static void UpdateWorkpaperDefinitionReftag(string titleID, string metadataXML, string oldReftag, string newReftag)
        {
            try
            {
                int numRowsUpdated = 0;
                string connString = GetConnectionString();
                // Braces inside the argument values are harmless, because string.Format treats
                // only the template's braces as placeholders.
                string strSQLUpdate = string.Format(Properties.Resources.WorkpaperDefinitionUpdate, titleID, metadataXML, oldReftag, newReftag);
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("         " + numRowsUpdated.ToString() + "Rows Updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("         " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("UpdateNonQuery() : " + titleID + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("UpdateNonQuery() : " + titleID + ex.Message, Properties.Resources.Meg_Caption);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Same flow as UpdateWorkpaperDefinitionReftag but with the
        /// WorkpaperDefinitionBindingUpdate template; bindingType is rendered as plain decimal
        /// text, e.g. 3 becomes "3", in slot {2}.
        /// </summary>
        public static void UpdateWorkpaperDefinitionBinding(string titleID, string wpDefreftag, int bindingType, string bindingID)
        {
            try
            {
                int numRowsUpdated = 0;
                string connString = GetConnectionString();
                // Argument order fixes the placeholder meaning: {0} titleID, {1} wpDefreftag, {2}
                // bindingType, {3} bindingID.
                string strSQLUpdate = string.Format(Properties.Resources.WorkpaperDefinitionBindingUpdate, titleID, wpDefreftag, bindingType, bindingID);
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLUpdate, dbConnection);
                try
                {
                    dbConnection.Open();
                    numRowsUpdated = dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CommonFunctions.LogInfo("         " + numRowsUpdated.ToString() + "Rows Updated");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    CommonFunctions.LogInfo("         " + ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("UpdateNonQuery() : " + titleID + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("UpdateNonQuery() : " + titleID + ex.Message, Properties.Resources.Meg_Caption);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// This wrapper and the next five each format one resource template with titleID as {0}
        /// followed by their other arguments in order, then hand the text to UpdateNonQuery. They
        /// inherit its behaviour: database errors are logged, and formatting errors reach the
        /// caller.
        /// </summary>
        public static void UpdateTipInfo(string titleID, string oldReftag, string newReftag, string soruce)
        {
            string query = string.Format(Properties.Resources.TipUpdateQuery, titleID, oldReftag, newReftag, soruce);
            UpdateNonQuery(query);
        }

        public static void UpdateWorkpaperElementItemXML(string titleID, string CID, string elementID, string itemXML)
        {
            string query = string.Format(Properties.Resources.WorkpaperElementItemXmlUpdate, titleID, CID, elementID, itemXML);
            UpdateNonQuery(query);
        }

        /// <summary>
        /// Used by UpdateReview_2011Content once for each reftag returned by GetReftagListRev2010.
        /// </summary>
        public static void UpdateOtherContentHideExpression(string titleID, string reftag, string hideExpression)
        {
            string query = string.Format(Properties.Resources.OtherContentUpdate_HideExpression, titleID, reftag, hideExpression);
            UpdateNonQuery(query);
        }
        public static void UpdateProgramStepIsApplicableCondition(string titleID, string reftag, string condition)
        {
            string query = string.Format(Properties.Resources.ProgramStepUpdate_IsApplicableCondition, titleID, reftag, condition);
            UpdateNonQuery(query);
        }
        public static void UpdateProgramStepName(string titleID, string reftag, string Name)
        {
            string query = string.Format(Properties.Resources.ProgramStep_Name, titleID, reftag, Name);
            UpdateNonQuery(query);
        }
        public static void UpdateOtherContentDescription(string titleID, string reftag, string description)
        {
            string query = string.Format(Properties.Resources.OtherContentUpdate_Description, titleID, reftag, description);
            UpdateNonQuery(query);
        }

        /// <summary>
        /// Chooses the template by whether a parent reftag is given: null or empty uses
        /// OtherContentUpdate_Query1 with three arguments, otherwise OtherContentUpdate_Query2
        /// takes the parent as {3}.
        /// </summary>
        public static void UpdateOtherContentReftag(string titleID, string oldReftag, string newReftag, string parentreftag)
        {
            string query = null;
            // Called from UpdateReftagMissmatchForProcedure only after it has checked that the
            // parent reftag exists.
            if (string.IsNullOrEmpty(parentreftag))
                query = string.Format(Properties.Resources.OtherContentUpdate_Query1, titleID, oldReftag, newReftag);
            else
                query = string.Format(Properties.Resources.OtherContentUpdate_Query2, titleID, oldReftag, newReftag, parentreftag);
            UpdateNonQuery(query);
        }

        /// <summary>
        /// Gives the same result as the four-argument overload called with an empty parent.
        /// </summary>
        public static void UpdateOtherContentReftag(string titleID, string oldReftag, string newReftag)
        {
            string query = null;
            query = string.Format(Properties.Resources.OtherContentUpdate_Query1, titleID, oldReftag, newReftag);
            UpdateNonQuery(query);
        }

        /// <summary>
        /// Defaults to the KC catalog; the LocalAdmin, per-bin and master operations call the other
        /// overload with their own catalog name.
        /// </summary>
        public static string GetConnectionString()
        {
            return GetConnectionString("KC");
        }

        public static string GetConnectionString(string database)
        {
            // Builds a SQL-authentication string for a fixed named instance on the server returned
            // by GetLocalDBServerPath, e.g. "(local)\" followed by the instance name. Both the
            // registry read and the password lookup run again on every call.
            string connString = @"Data Source=" + GetLocalDBServerPath() + "\\PROFXENGAGEMENT;Initial Catalog=" + database + ";User Id=se;Password=" + GetDBPassword() + ";";
            return connString;
        }

        public static string GetDBPassword()
        {
            // Each connection string built in this class triggers a new lookup through
            // DBPasswordManager.
            return DBPasswordManager.GetPassword(null, "");
        }



        /// <summary>
        /// Returns "(local)" unless a non-blank LocalDBServer value is found under the
        /// application's HKLM key. The value is returned untrimmed, e.g. " SRV1" stays " SRV1",
        /// while "   " falls back to "(local)".
        /// </summary>
        public static string GetLocalDBServerPath()
        {
            string serverPath = "(local)";
            try
            {
                // The native key is tried first, then the Wow6432Node copy, where 32-bit
                // applications' keys are kept on 64-bit Windows.
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM");
                if (rKey == null)
                    rKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM");

                if (rKey != null)
                {
                    // The default argument supplies "(local)" when the key exists but the value
                    // name does not.
                    object rValue = rKey.GetValue("LocalDBServer", "(local)");
                    // Whitespace-only values count as missing, so the default is kept.
                    if (rValue != null && rValue.ToString().Trim().Length > 0)
                        serverPath = rValue.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetLocalDBServerPath() : " + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("GetLocalDBServerPath() : " + ex.Message, Properties.Resources.Meg_Caption, MessageBoxButtons.OK);
                PatchExecutor.ErrorOccurred = true;
            }
            // Even after a registry exception, which sets ErrorOccurred and shows a box, the
            // caller still gets "(local)" and can try to connect.
            return serverPath;
        }
        /// <summary>
        /// Reads the ExtensionDLL attribute from the root &lt;info&gt; element of every title
        /// version's ItemXML and deletes DLLs in the application folder whose names start with that
        /// file's base name. For example, "Foo.Ext.dll" deletes "Foo.Ext.dll" and "Foo.Ext.v2.dll",
        /// and also "Foo.Extra.dll".
        /// </summary>
        public static void DeleteExtensions()
        {
            try
            {
                // A missing or empty application path ends the method quietly, without logging or
                // setting ErrorOccurred.
                string appPath = CommonFunctions.GetAppPath();
                if (string.IsNullOrEmpty(appPath) || !Directory.Exists(appPath))
                    return;

                string connString = GetConnectionString();
                // CROSS APPLY on '/info' yields rows only for titles whose XML root is <info>; a
                // missing ExtensionDLL attribute gives NULL. If any ItemXML fails the XML cast,
                // the whole query fails and is only traced.
                string strSQLextensionID = @"With vDynamic AS (select extensionXml =CAST(ItemXML as XML) 
                                from Ecosystem.TitleVersion)
                                SELECT id.value('(./@ExtensionDLL)[1]', 'NVARCHAR(MAX)') as extension
                                from vDynamic
                                CROSS apply extensionXml.nodes('/info') AS t(id)";
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSQLextensionID, dbConnection);
                System.Data.SqlClient.SqlDataReader dbReader = null;
                try
                {
                    dbConnection.Open();
                    dbReader = dbCommand.ExecuteReader();
                    // With no rows, neither the "Started" message nor any deletion happens, but
                    // "Completed" is still logged.
                    if (dbReader.HasRows)
                    {
                        CommonFunctions.LogInfo("Started Deleting Extensions");
                        while (dbReader.Read())
                        {
                            // A NULL column reads back as DBNull, whose ToString is empty, so
                            // titles without an ExtensionDLL attribute are skipped here.
                            if (dbReader["extension"].ToString() != string.Empty)
                            {
                                // GetFileNameWithoutExtension also drops any folder part of the
                                // attribute, so the search always stays in appPath.
                                List<string> extensions = Directory.GetFiles(appPath, Path.GetFileNameWithoutExtension(dbReader["extension"].ToString()) + "*.dll").ToList();
                                // A failed delete stops the remaining files for this title only;
                                // the reader loop continues with the next title.
                                try
                                {
                                    foreach (string extensionFile in extensions)
                                    {
                                        File.Delete(extensionFile);
                                        CommonFunctions.LogInfo("Deleting Extension : " + extensionFile);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(ex.Message);
                                    CommonFunctions.LogInfo("Failed to delete Extension : " + dbReader["extension"].ToString());
                                }
                            }
                        }
                    }
                    dbConnection.Close();
                    CommonFunctions.LogInfo("Completed Deleting Extensions");
                }
                catch (Exception ex)
                {
                    // Query or connection failures are only traced here; ErrorOccurred stays
                    // false.
                    Trace.WriteLine(ex.Message);

                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the inner try, such as
                // CommonFunctions.GetAppPath or building the connection string throwing.
                MessageBox.Show(ex.Message);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Goes through every bin database named in LocalAdmin's Bin table and reads its doctype
        /// 2000 documents. It builds each workpaper path as root\{staffguid}\{bid}\{did}, with each
        /// GUID in braced form, and deletes the copy with the opposite Office extension: an XLSX
        /// record removes a leftover .DOCX and a DOCX record removes a leftover .XLSX.
        /// </summary>
        public static void DeleteKCDuplicateGuidWorkpapers()
        {
            try
            {
                // No workpaper root means nothing to clean; the method returns before logging its
                // start.
                string appPath = CommonFunctions.GetWorkpaperFilePath();
                if (string.IsNullOrEmpty(appPath))
                {
                    return;
                }

                CommonFunctions.LogInfo("Started Deleting KC Duplicate Guid Workpapers");

                DataSet dsBin = new DataSet();
                // The first connection only reads the list of bin catalog names and is disposed
                // before any bin is processed.
                using (SqlConnection conn = new SqlConnection(PatchExecutor.GetConnectionString("LocalAdmin")))
                {
                    conn.Open();

                    // Filling a DataSet loads all bin names into memory, so each later connection
                    // is opened without an active reader.
                    using (SqlDataAdapter dataAdapterBin = new SqlDataAdapter("SELECT BinDBName FROM Bin", conn))
                    {
                        dataAdapterBin.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                        dataAdapterBin.Fill(dsBin);
                    }
                }


                bool errorOccurred = false;

                // An exception while opening or filling a bin, such as an offline database,
                // escapes to the outer catch, which skips the remaining bins and sets
                // ErrorOccurred.
                foreach (DataRow rowBin in dsBin.Tables[0].Rows)
                {
                    DataSet ds = new DataSet();
                    // Each bin name from LocalAdmin becomes the Initial Catalog of its own
                    // connection.
                    using (SqlConnection conn = new SqlConnection(PatchExecutor.GetConnectionString(rowBin["BinDBName"].ToString())))
                    {
                        conn.Open();

                        // The three-part name [LocalAdmin]..Lfr lets each bin's Doc rows join the
                        // shared Lfr table on the same server.
                        using (SqlDataAdapter dataAdapter = new SqlDataAdapter("SELECT staffguid, bid, did, ee_fileext FROM Doc INNER JOIN [LocalAdmin]..Lfr on Doc.lfrguid = [LocalAdmin]..Lfr.lfrguid WHERE doctype = 2000", conn))
                        {
                            dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                            dataAdapter.Fill(ds);
                        }
                    }

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string filePath = string.Empty;
                        try
                        {
                            // The columns are cast to Guid, so a NULL staffguid, bid or did
                            // throws, and the row is counted as a failure in the catch below.
                            // ToString("B") gives the form
                            // "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}".
                            filePath = appPath + "\\" + ((Guid)row["staffguid"]).ToString("B") + "\\" + ((Guid)row["bid"]).ToString("B") + "\\" + ((Guid)row["did"]).ToString("B");
                            // The recorded extension is compared case-insensitively through
                            // ToUpper, e.g. "xlsx" selects the .DOCX branch. Any other extension
                            // leaves the row untouched.
                            if (row["ee_fileext"].ToString().ToUpper().CompareTo("XLSX") == 0)
                            {
                                filePath += ".DOCX";
                                if (File.Exists(filePath))
                                {
                                    // Attributes are reset to Normal first, because File.Delete
                                    // fails on read-only files.
                                    File.SetAttributes(filePath, FileAttributes.Normal);
                                    File.Delete(filePath);
                                    CommonFunctions.LogInfo("         KC Duplicate GUID Workpaper deleted :" + filePath);
                                }
                            }
                            else if (row["ee_fileext"].ToString().ToUpper().CompareTo("DOCX") == 0)
                            {
                                filePath += ".XLSX";
                                if (File.Exists(filePath))
                                {
                                    File.SetAttributes(filePath, FileAttributes.Normal);
                                    File.Delete(filePath);
                                    CommonFunctions.LogInfo("         KC Duplicate GUID Workpaper deleted :" + filePath);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // The local flag collects per-file failures, so the run continues and
                            // one summary message is shown at the end.
                            errorOccurred = true;
                            CommonFunctions.LogInfo("         FAILED TO DELETE KC DUPLICATE GUID WORKPAPER:" + filePath);
                        }
                    }
                }

                // ErrorOccurred is raised once, after every bin has been processed, if any single
                // deletion failed.
                if (errorOccurred)
                {
                    MessageBox.Show("Failed to remove at least one KC Duplicate GUID Workapper.");
                    PatchExecutor.ErrorOccurred = true;
                }


                CommonFunctions.LogInfo("Completed Deleting KC Duplicate Guid Workpapers");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Asks master for the object id of LocalAdmin's ydbversion table; COALESCE turns a missing
        /// database or table into the text "NULL", so any other value counts as present. Connection
        /// or query failures show the error and also return false.
        /// </summary>
        public static bool IsLocalAdminExists()
        {
            string fileIdentifier = string.Empty;

            SqlConnection sqlConnection = null;
            SqlCommand sqlCommand = null;
            SqlDataReader dbReader = null;
            try
            {
                // master is used because it exists even when LocalAdmin does not, so the probe can
                // still run.
                sqlConnection = new SqlConnection(PatchExecutor.GetConnectionString("master"));
                sqlConnection.Open();

                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                // 600 seconds, i.e. ten minutes, before the probe times out.
                sqlCommand.CommandTimeout = 600;
                // The VARCHAR cast lets one string column carry either the numeric id or the
                // "NULL" marker.
                sqlCommand.CommandText = "select COALESCE(CAST(object_id('Localadmin..ydbversion') AS VARCHAR(100)), 'NULL')";

                dbReader = sqlCommand.ExecuteReader();
                // The first row decides the result; the finally block still disposes the objects
                // after either return.
                while (dbReader.Read())
                {
                    fileIdentifier = dbReader.GetValue(0).ToString();
                    if (fileIdentifier == "NULL")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                CommonFunctions.LogInfo(ex.Message);
            }
            finally
            {
                if (sqlConnection != null)
                {
                    if (sqlConnection.State == System.Data.ConnectionState.Open)
                        sqlConnection.Close();
                    sqlConnection.Dispose();
                    sqlConnection = null;
                }
                if (sqlCommand != null)
                {
                    sqlCommand.Dispose();
                    sqlCommand = null;
                }
                if (dbReader != null)
                {
                    dbReader.Dispose();
                    dbReader = null;
                }
            }

            // Reached only when the query returned no row or an exception was caught.
            return false;
        }

        /// <summary>
        /// Retries DetachDatabase with 5-second pauses. Tracing count: attempts made at counts 0 to
        /// 5 each fail and sleep, and the attempt at count 6 breaks regardless, so it makes up to
        /// seven attempts and six sleeps (about 30 s). The caller gets no success indication.
        /// </summary>
        public static void DetachDatabaseMultipleTimes(string strDatabaseName)
        {
            try
            {
                int count = 0;
                while (true)
                {
                    // DetachDatabase is evaluated before the count test, so an attempt is made on
                    // every pass, including the last one.
                    if (!DetachDatabase(strDatabaseName) && count <= 5)
                    {
                        System.Threading.Thread.Sleep(5000);
                        count++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogInfo(ex.Message);
            }
        }

        public static bool DetachDatabase(string strDatabaseName)
        {
            // Connecting to master keeps this session out of the target database, so its own spid
            // is not among those killed.
            SqlConnection myConnection = new SqlConnection(GetConnectionString("master"));
            SqlCommand sCreate = null;

            try
            {
                myConnection.Open();
                sCreate = new SqlCommand();
                sCreate.Connection = myConnection;
                sCreate.CommandType = System.Data.CommandType.Text;
                // A null name becomes DBNull, DB_ID(NULL) matches no sessions, and sp_detach_db
                // then fails, returning false.
                sCreate.Parameters.AddWithValue("@DatabaseName", (object)strDatabaseName ?? DBNull.Value);
                //detach database
                sCreate.CommandText = @"
                declare @CURSOR CURSOR
		                ,@SQL	NVARCHAR(MAX)
		                ,@spid	INT
                SET @CURSOR = CURSOR
                FOR
	                select spid 
	                from master..sysprocesses 
	                where DBID = DB_ID(@DatabaseName)

                OPEN @CURSOR
                FETCH NEXT FROM @CURSOR INTO @spid
                WHILE (@@FETCH_STATUS = 0)
                BEGIN
	                SET @SQL = 'KILL ' + CAST(@spid AS VARCHAR(10))
	                EXEC(@SQL)

	                FETCH NEXT FROM @CURSOR INTO @spid
                END
                CLOSE @CURSOR
                DEALLOCATE @CURSOR";
                // Sessions have to be cleared first, because sp_detach_db fails while any
                // connection is still using the database.
                sCreate.ExecuteNonQuery();

                // The same command object is reused, so its @DatabaseName parameter is still bound
                // for the detach call.
                sCreate.CommandText = "EXEC sp_detach_db @dbname = @DatabaseName";
                sCreate.ExecuteNonQuery();

                // The return runs after the finally block has closed and disposed the connection
                // and command.
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged, not shown, so the retry loop runs without user prompts.
                CommonFunctions.LogInfo(ex.Message);
                return false;
            }
            finally
            {
                if (sCreate != null)
                {
                    sCreate.Dispose();
                    sCreate = null;
                }
                if (myConnection != null)
                {
                    if (myConnection.State == System.Data.ConnectionState.Open)
                        myConnection.Close();
                    myConnection.Dispose();
                    myConnection = null;
                }
            }
        }

        /// <summary>
        /// Returns DatabaseVersion from the first row of DatabaseInfo in KC. If the table has no
        /// rows or the query throws, it falls back to CommonFunctions.GetCurrentKCVersion.
        /// </summary>
        public static string GetKCDBVersion()
        {
            SqlConnection myConnection = null;
            SqlCommand command = null;
            try
            {
                myConnection = new SqlConnection(PatchExecutor.GetConnectionString("KC"));
                myConnection.Open();

                command = myConnection.CreateCommand();
                command.CommandText = "Select DatabaseVersion from DatabaseInfo";

                // A SQL NULL comes back as DBNull rather than null, so it takes the first branch
                // and returns an empty string.
                var version = command.ExecuteScalar();
                if (version != null)
                {
                    CommonFunctions.LogInfo("Database Version : " + version.ToString());
                    return version.ToString();
                }
                else
                {
                    // Only an empty result set reaches this branch; errors use the same fallback
                    // in the catch.
                    return CommonFunctions.GetCurrentKCVersion();
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogInfo(ex.Message);
                return CommonFunctions.GetCurrentKCVersion();
            }
            finally
            {
                if (myConnection != null)
                {
                    if (myConnection.State == System.Data.ConnectionState.Open)
                        myConnection.Close();
                    myConnection.Dispose();
                    myConnection = null;
                }
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }

        /// <summary>
        /// Applies the procedure mapping before the program-step mapping, so renames from the first
        /// are already in the database when the second checks for duplicates.
        /// </summary>
        public static void UpdateReftagMissmatchForProgrmaStepAndProcedure(string titleVersionID, string procMapping, string psMapping, string titleExtension)
        {
            UpdateReftagMissmatchForProcedure(titleVersionID, procMapping);
            UpdateReftagMissmatchForProgrmaStep(titleVersionID, psMapping);
        }

        /// <summary>
        /// procMapping holds one mapping per line with '|' separators: "old|new" or
        /// "old|new|parent". E.g. "A1|A2\r\n" gives "A1" and "A2\r", the \r is stripped, and A1 is
        /// renamed to A2 when no A2 exists for the title. An empty or null mapping does nothing.
        /// </summary>
        public static void UpdateReftagMissmatchForProcedure(string titleVersionID, string procMapping)
        {
            if (!string.IsNullOrEmpty(procMapping))
            {
                try
                {
                    // Splitting on '\n' alone leaves a trailing '\r' on the last field of each
                    // CRLF line, which the Replace calls remove. A trailing newline produces a
                    // final empty line.
                    string[] procPair = procMapping.Split('\n');
                    string[] entry;
                    string query = null;

                    for (int i = 0; i < procPair.Count(); i++)
                    {
                        // A line with fewer than two fields, including that final empty one,
                        // throws on entry[1]. The catch then stops the remaining lines and sets
                        // ErrorOccurred.
                        entry = procPair[i].Split('|');
                        // ReftagExistsQuery is expected to return a count of rows for the reftag
                        // in the title, with titleVersionID as {0} and the reftag as {1}.
                        query = string.Format(Properties.Resources.ReftagExistsQuery, titleVersionID, entry[1].Replace("\r", ""));
                        // The scalar is unboxed as int, so the template must produce an int.
                        // Two-field lines need count 0; three-field lines skip that check and are
                        // validated against the parent below.
                        if ((int)PatchExecutor.ExecuteScalar(query) == 0 || entry.Length == 3)
                        {
                            if (entry.Length == 2)
                            {

                                // Only the new reftag comes from the last field, so it is the only
                                // one that needs the \r stripped.
                                UpdateOtherContentReftag(titleVersionID, entry[0], entry[1].Replace("\r", ""));
                            }
                            //if parent tag is mentioned
                            else if (entry.Length == 3)
                            {
                                // The existence check now targets the parent: a rename with a
                                // parent only happens when that parent reftag is already present.
                                query = string.Format(Properties.Resources.ReftagExistsQuery, titleVersionID, entry[2].Replace("\r", ""));
                                if ((int)PatchExecutor.ExecuteScalar(query) > 0)
                                    UpdateOtherContentReftag(titleVersionID, entry[0], entry[1], entry[2].Replace("\r", ""));
                                else
                                    Trace.WriteLine("Parent Reftag missing: " + entry[2], Properties.Resources.Meg_Caption);
                            }
                        }
                        else
                        {
                            Trace.WriteLine("Duplicate Reftag : " + entry[1], Properties.Resources.Meg_Caption);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    PatchExecutor.ErrorOccurred = true;
                }
            }
        }

        /// <summary>
        /// Each psMapping line starts with a type code. "MM|old|new" renames a main step when new
        /// is unused. "SS|old|new|parentRef" looks up parentRef's step ID with SelectPSID: if one
        /// is found it runs ProgramStepUpdate_QueryMainToSub with that ID, otherwise
        /// ProgramStepUpdate_QuerySubToSub with parentRef itself. Lines with other type codes are
        /// ignored.
        /// </summary>
        public static void UpdateReftagMissmatchForProgrmaStep(string titleVersionID, string psMapping)
        {
            if (!string.IsNullOrEmpty(psMapping))
            {
                try
                {
                    string[] procPair = psMapping.Split('\n');
                    string[] entry;
                    string query = null;
                    string type = null;
                    string queryPS = null;

                    for (int i = 0; i < procPair.Count(); i++)
                    {
                        // Too few fields for the type's branch throws, which ends the loop through
                        // the catch and sets ErrorOccurred.
                        entry = procPair[i].Split('|');
                        type = entry[0];
                        // An empty line yields the type "", which matches no case and is skipped,
                        // so a trailing newline is harmless here.
                        switch (type)
                        {
                            case "MM":
                                // The \r from CRLF input sits on the last field, which is index 2
                                // for MM and index 3 for SS.
                                entry[2] = entry[2].Replace("\r", "");
                                query = string.Format(Properties.Resources.ReftagExistsQuery, titleVersionID, entry[2]);
                                if ((int)PatchExecutor.ExecuteScalar(query) == 0)
                                {
                                    queryPS = string.Format(Properties.Resources.ProgramStepUpdate_QueryMain
                                        , titleVersionID
                                        , entry[1]
                                        , entry[2]);
                                    UpdateNonQuery(queryPS);
                                }
                                else
                                    Trace.WriteLine("Duplicate Reftag : " + entry[2], Properties.Resources.Meg_Caption);
                                break;
                            case "SS":
                                // The \r is stripped from parentRef so it matches in SelectPSID
                                // and the update templates.
                                entry[3] = entry[3].Replace("\r", "");
                                object subID = null;
                                query = string.Format(Properties.Resources.SelectPSID
                                    , titleVersionID
                                    , entry[3]);
                                // ExecuteScalar also returns null when the lookup query fails, so
                                // a failing lookup follows the sub-to-sub branch.
                                subID = PatchExecutor.ExecuteScalar(query);
                                // A found ID means the parent is addressed by its step ID; a null
                                // result passes the parent's reftag to the other template instead.
                                if (subID != null)
                                {
                                    query = string.Format(Properties.Resources.ReftagExistsQuery, titleVersionID, entry[2]);
                                    // Equal old and new reftags bypass the duplicate check, e.g.
                                    // "SS|B2|B2|P1" runs the update even though B2 exists, which
                                    // only changes its parent.
                                    if ((int)PatchExecutor.ExecuteScalar(query) == 0 || entry[1] == entry[2])
                                    {
                                        queryPS = string.Format(Properties.Resources.ProgramStepUpdate_QueryMainToSub
                                        , titleVersionID
                                        , entry[1]
                                        , entry[2]
                                        , subID.ToString());
                                        UpdateNonQuery(queryPS);
                                    }
                                    else
                                        Trace.WriteLine("Duplicate Reftag : " + entry[2], Properties.Resources.Meg_Caption);
                                }
                                else
                                {
                                    query = string.Format(Properties.Resources.ReftagExistsQuery, titleVersionID, entry[2]);
                                    // Same duplicate rule as the branch above, applied when the
                                    // parent step ID was not found.
                                    if ((int)PatchExecutor.ExecuteScalar(query) == 0 || entry[1] == entry[2])
                                    {
                                        queryPS = string.Format(Properties.Resources.ProgramStepUpdate_QuerySubToSub
                                        , titleVersionID
                                        , entry[1]
                                        , entry[2]
                                        , entry[3]);
                                        UpdateNonQuery(queryPS);
                                    }
                                    else
                                        Trace.WriteLine("Duplicate Reftag : " + entry[2], Properties.Resources.Meg_Caption);
                                }
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    PatchExecutor.ErrorOccurred = true;
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows or the query
        /// fails inside the inner try, where the error is only traced. A SQL NULL comes back as
        /// DBNull.Value.
        /// </summary>
        public static object ExecuteScalar(string query)
        {
            Object dbReturnValue = null;
            try
            {
                string connString = GetConnectionString();
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(query, dbConnection);
                try
                {
                    dbConnection.Open();
                    // The connection is opened only for this one call and closed right after, so
                    // each lookup uses its own connection.
                    dbReturnValue = dbCommand.ExecuteScalar();
                    dbConnection.Close();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }

                // Failures while opening or executing still return normally with null; callers
                // that cast the result to int then throw.
                return dbReturnValue;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ExecuteScalar : " + ex.Message, Properties.Resources.Meg_Caption);
                MessageBox.Show("ExecuteScalar() : " + ex.Message, Properties.Resources.Meg_Caption);
                PatchExecutor.ErrorOccurred = true;
            }
            // A boxed int 0 is returned only when building the connection or command throws and
            // the outer catch has set ErrorOccurred.
            return 0;
        }
        /// <summary>
        /// Looks up a named resource and returns it as byte[], or null when no resource has that
        /// name. A resource of another type, such as a string, fails the cast, and the exception
        /// goes to the caller.
        /// </summary>
        public static byte[] GetResourceFileStream(string resourceFile)
        {
            try
            {
                // Lookup follows the resource manager's culture rules and returns null for an
                // unknown name.
                Object dataStream = Properties.Resources.ResourceManager.GetObject(resourceFile);
                byte[] s = null;
                if (dataStream != null)
                    s = (byte[])dataStream;

                return s;
            }
            catch (Exception ex)
            {
                // Rethrowing lets ExecuteUpdatesFromXML's per-title catch roll back the title that
                // asked for the resource.
                throw ex;
            }
        }
        /// <summary>
        /// Runs the patch script from the ContentUpdate resource. Its &lt;patch&gt; elements hold
        /// &lt;title id name&gt; elements, each with &lt;item type&gt; steps. For each installed
        /// title, all items plus a final rename of its title version run inside one transaction on
        /// one shared connection. A failing item rolls back that title's earlier items and rename,
        /// and processing moves on to the next title.
        /// </summary>
        public static void ExecuteUpdatesFromXML()
        {
            // One connection serves every title, so the transactions run one after another on it.
            SqlConnection sqlConnection = new SqlConnection(GetConnectionString());
            SqlTransaction trans = null;
            SqlCommand Command = null;
            // Titles are loaded on a separate connection before the try; if that fails the list is
            // empty, and every title is then logged as not installed.
            var titles = PatchExecutor.GetAllTitleVersions();
            try
            {
                sqlConnection.Open();

                // An empty script ends the method early; the finally block still closes the
                // connection.
                string updateXML = Properties.Resources.ContentUpdate;

                if (string.IsNullOrEmpty(updateXML))
                    return;
                // Malformed script XML throws here and goes to the outer catch, which sets
                // ErrorOccurred before any title runs.
                XElement rootXML = XElement.Parse(updateXML);
                var patches = rootXML.Elements("patch");
                int numRowsUpdated = 0;
                foreach (var patch in patches)
                {
                    CommonFunctions.LogInfo("---------------------------------------------------------------------------------------------------------------------------");
                    CommonFunctions.LogInfo("Patch : " + CommonFunctions.GetAttribute(patch, "date") + ", " + CommonFunctions.GetAttribute(patch, "name") + ", " + CommonFunctions.GetAttribute(patch, "description"));
                    var titleNodes = patch.Elements("title");
                    string titleID = string.Empty;
                    string newTitleName = string.Empty;
                    foreach (var leaf in titleNodes)
                    {
                        try
                        {
                            // id and name are trimmed before use, so surrounding spaces in the
                            // script do not reach the database.
                            titleID = CommonFunctions.GetAttribute(leaf, "id").Trim();
                            newTitleName = CommonFunctions.GetAttribute(leaf, "name").Trim();
                            // A title with an empty id or new name is skipped before any
                            // transaction is opened.
                            if (titleID == string.Empty || newTitleName == string.Empty)
                            {
                                CommonFunctions.LogInfo("Title ID or newName cannot be empty.");
                                continue;
                            }
                            // The installed check trims and upper-cases both sides, e.g. " abc "
                            // in the script matches an installed "ABC".
                            if (!titles.Exists(pred => (pred.ID.Trim().ToUpper() == titleID.Trim().ToUpper())))
                            {
                                CommonFunctions.LogInfo("Title " + titleID + " not installed");
                                continue;
                            }


                            // The transaction starts only after both checks, so skipped titles
                            // never open one. The name given here is reused by the rollback in the
                            // catch.
                            trans = sqlConnection.BeginTransaction("CodeLevelTransaction");
                            CommonFunctions.LogInfo("  Title : " + titleID + ", Title new name : " + newTitleName);
                            var itemNodes = leaf.Elements("item");
                            foreach (var item in itemNodes)
                            {
                                StringBuilder attrString = new StringBuilder();
                                attrString.Append("    Item=>");
                                foreach (XAttribute attr in item.Attributes())
                                    attrString.Append(attr.Name + " : " + attr.Value + ", ");
                                CommonFunctions.LogInfo(attrString.ToString());
                                // Each item gets a fresh command enlisted in the transaction,
                                // because SqlClient rejects commands without it while a local
                                // transaction is pending. A fresh command also starts with an
                                // empty parameter list, so @ItemData is never added twice.
                                Command = sqlConnection.CreateCommand();
                                Command.Transaction = trans;
                                // Type matching ignores case and surrounding spaces. A missing
                                // type attribute throws and rolls back the title, and unknown
                                // types do nothing.
                                switch (item.Attribute("type").Value.Trim().ToLower())
                                {
                                    // Shows a modal box in the middle of the run while the title's
                                    // transaction stays open.
                                    case "debug":
                                        MessageBox.Show("Debug !!!");
                                        break;
                                    // These three types share one path: a binary resource named by
                                    // resourcefile is written into the generic content row for
                                    // reftag through GenericContentUpdate_Query1.
                                    case "updatetemplatestructure":
                                    case "updatechm":
                                    case "updateextensioncode":
                                        string reftag = CommonFunctions.GetAttribute(item, "reftag");
                                        string resourceFile = CommonFunctions.GetAttribute(item, "resourcefile");
                                        if (reftag != string.Empty && resourceFile != string.Empty)
                                        {
                                            Byte[] bFileLocation = GetResourceFileStream(resourceFile);
                                            if (bFileLocation != null)
                                            {
                                                // Uses the same template and @ItemData parameter as
                                                // UpdateXML, but inside the title's transaction.
                                                string query = string.Format(Properties.Resources.GenericContentUpdate_Query1, titleID, reftag);
                                                Command.CommandText = query;
                                                Command.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, bFileLocation.Length).Value = bFileLocation;
                                                numRowsUpdated = Command.ExecuteNonQuery();
                                                CommonFunctions.LogInfo("      " + numRowsUpdated.ToString() + " Rows Updated");
                                            }
                                            // The temp CHM cleanup runs even when the resource was
                                            // not found. It cannot be undone by a later rollback
                                            // of this title.
                                            if (CommonFunctions.GetAttribute(item, "type").Trim().ToLower() == "updatechm")
                                            {
                                                DeleteCHMFiles(titleID);
                                            }
                                        }
                                        break;
                                    // The string counterpart of the binary types: a string
                                    // resource is ASCII-encoded as in the string UpdateXML
                                    // overload, so characters above 127 are stored as '?'.
                                    case "updatexml":
                                        reftag = CommonFunctions.GetAttribute(item, "reftag");
                                        resourceFile = CommonFunctions.GetAttribute(item, "resourcefile");
                                        if (reftag != string.Empty && resourceFile != string.Empty)
                                        {
                                            string strXML = Properties.Resources.ResourceManager.GetString(resourceFile);
                                            if (!string.IsNullOrEmpty(strXML))
                                            {
                                                // A missing or empty resource string skips this item
                                                // without an error, and the title still commits.
                                                Byte[] bFileLocation = Encoding.ASCII.GetBytes(strXML);
                                                if (bFileLocation != null)
                                                {
                                                    string query = string.Format(Properties.Resources.GenericContentUpdate_Query1, titleID, reftag);
                                                    Command.CommandText = query;
                                                    Command.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, bFileLocation.Length).Value = bFileLocation;
                                                    numRowsUpdated = Command.ExecuteNonQuery();
                                                    CommonFunctions.LogInfo("      " + numRowsUpdated.ToString() + " Rows Updated");
                                                }
                                            }
                                        }
                                        break;
                                    case "updateskeletons":
                                        string workpaperName = CommonFunctions.GetAttribute(item, "workpapername");
                                        resourceFile = CommonFunctions.GetAttribute(item, "resourcefile");
                                        if (workpaperName != string.Empty && resourceFile != string.Empty)
                                        {
                                            // Same prefix match on workpaper name as
                                            // UpdateSkeletons, with titleID and name bound as
                                            // parameters inside the transaction.
                                            string query = "Update KC.ContentLibrary.WorkpaperSkeleton SET SkeletonFile = @ItemData where SkeletonID in (select SkeletonID from ContentLibrary.WorkpaperDefinition where WorkpaperDefinitionCID in ( select Ecosystem.LibraryItem.CID from Ecosystem.LibraryItem where Ecosystem.LibraryItem.TitleVersionID = @TitleID ) and ContentLibrary.WorkpaperDefinition.Name like @WorkpaperName + '%')";
                                            Byte[] bFileLocation = GetResourceFileStream(resourceFile);
                                            if (bFileLocation != null)
                                            {
                                                Command.CommandText = query;
                                                Command.Parameters.Add("@ItemData", System.Data.SqlDbType.Binary, bFileLocation.Length).Value = bFileLocation;
                                                // titleID cannot be empty here, because such titles
                                                // were skipped earlier.
                                                Command.Parameters.AddWithValue("@TitleID", titleID);
                                                Command.Parameters.AddWithValue("@WorkpaperName", (object)workpaperName ?? DBNull.Value);
                                                numRowsUpdated = Command.ExecuteNonQuery();
                                                CommonFunctions.LogInfo("      " + numRowsUpdated.ToString() + " Rows Updated");
                                            }
                                        }
                                        break;
                                    // Runs the query attribute text as-is inside the title's
                                    // transaction; its row count is logged like the other items.
                                    case "updatenonquery":
                                        string query1 = CommonFunctions.GetAttribute(item, "query");
                                        if (query1 != string.Empty)
                                        {
                                            Command.CommandText = query1;
                                            numRowsUpdated = Command.ExecuteNonQuery();
                                            CommonFunctions.LogInfo("      " + numRowsUpdated.ToString() + " Rows Updated");
                                        }
                                        break;
                                    // Runs a whole string resource as one batch. It cannot contain
                                    // GO separators, because those belong to client tools and are
                                    // not T-SQL.
                                    case "updatefromsqlfile":
                                        string sqlFileName = CommonFunctions.GetAttribute(item, "resourcefile");
                                        if (sqlFileName != string.Empty)
                                        {
                                            string query2 = Properties.Resources.ResourceManager.GetString(sqlFileName);
                                            if (query2 != string.Empty)
                                            {
                                                // Statement errors throw and roll back everything
                                                // done so far for this title.
                                                Command.CommandText = query2;
                                                numRowsUpdated = Command.ExecuteNonQuery();
                                                CommonFunctions.LogInfo("      " + numRowsUpdated.ToString() + " Rows Updated");
                                            }
                                        }
                                        break;
                                    // Writes the item's text attribute to the log without touching
                                    // the database.
                                    case "log":
                                        CommonFunctions.LogInfo("      " + CommonFunctions.GetAttribute(item, "text"));
                                        break;
                                }
                                // The command is disposed after each item, so nothing from one
                                // item carries over to the next.
                                if (Command != null)
                                    Command.Dispose();
                                Command = null;
                            }
                            // The title-version rename runs last for every processed title, even
                            // one with no items, and commits or rolls back together with them.
                            CommonFunctions.LogInfo("    Update Title Version name...");
                            Command = sqlConnection.CreateCommand();
                            Command.Transaction = trans;
                            Command.CommandText = "Update EcoSystem.TitleVersion Set Name = @Name where TitleVersionID = @TitleVersionID";
                            Command.Parameters.AddWithValue("@Name", newTitleName);
                            Command.Parameters.AddWithValue("@TitleVersionID", titleID);
                            numRowsUpdated = Command.ExecuteNonQuery();
                            CommonFunctions.LogInfo("      " + numRowsUpdated.ToString() + " Rows Updated");
                            if (Command != null)
                                Command.Dispose();
                            Command = null;
                            // Committing per title lets titles finished earlier keep their changes
                            // when a later title fails.
                            trans.Commit();
                            trans.Dispose();
                            trans = null;
                        }
                        catch (Exception ex)
                        {
                            // A per-title failure is logged and rolled back but does not set
                            // ErrorOccurred; processing continues with the next title.
                            CommonFunctions.LogInfo("    " + ex.Message);
                            // Rolling back by the name passed to BeginTransaction undoes the whole
                            // transaction for this title.
                            trans.Rollback("CodeLevelTransaction");
                            trans.Dispose();
                            trans = null;
                            if (Command != null)
                                Command.Dispose();

                            Command = null;
                        }
                    }
                    CommonFunctions.LogInfo("---------------------------------------------------------------------------------------------------------------------------");
                }
            }
            catch (Exception ex)
            {
                // The outer catch only sees failures outside the per-title catch, such as opening
                // the connection or parsing the patch XML. Every such failure sets ErrorOccurred
                // and is logged; the message is shown only when a transaction was still open.
                PatchExecutor.ErrorOccurred = true;
                CommonFunctions.LogInfo(ex.Message);
                if (trans != null)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message + System.Environment.NewLine + ex.Source);
                }
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();
                trans = null;
                if (Command != null)
                    Command.Dispose();
                Command = null;
                if (sqlConnection != null)
                {
                    if (sqlConnection.State == System.Data.ConnectionState.Open)
                        sqlConnection.Close();
                    sqlConnection.Dispose();
                    sqlConnection = null;
                }
            }
        }
        /// <summary>
        /// Tries to open a KC connection up to twice, with no delay between attempts, and reports
        /// whether either open succeeded. The connection is closed straight away, so this only
        /// checks that the server is reachable and accepts the credentials.
        /// </summary>
        public static bool CheckDBConnection()
        {
            SqlConnection cnConnectDB = null;
            bool isConnected = false;
            string connString = string.Empty;
            connString = GetConnectionString();
            // GetConnectionString runs before this try, so an exception while building the string
            // reaches the caller instead of being logged.
            try
            {
                if (!string.IsNullOrEmpty(connString))
                {
                    cnConnectDB = new SqlConnection(connString);
                    cnConnectDB.Open();
                    isConnected = true;
                    CommonFunctions.LogInfo("Database connection successfull.");
                }
                else
                {
                    CommonFunctions.LogInfo("Connection string empty.");
                }
            }
            catch (Exception)
            {
                // The retry uses the same connection string, so it helps only with brief failures
                // that clear without any change.
                CommonFunctions.LogInfo("No database connection.Retrying....");
                if (!string.IsNullOrEmpty(connString))
                {
                    try
                    {
                        cnConnectDB = new SqlConnection(connString);
                        cnConnectDB.Open();
                        isConnected = true;
                    }
                    catch
                    {
                        CommonFunctions.LogInfo("Connection retry failed !!!");
                    }
                }
            }
            finally
            {
                // Only the connection from the last attempt is closed here.
                if (cnConnectDB != null && cnConnectDB.State == System.Data.ConnectionState.Open)
                    cnConnectDB.Close();
            }

            return isConnected;
        }

        /// <summary>
        /// Loads every EcoSystem.TitleVersion row into a TitleDetail. NULL columns become empty
        /// strings through DBNull.ToString. On error, the titles read so far are returned, possibly
        /// none, after the error is logged.
        /// </summary>
        public static List<TitleDetail> GetAllTitleVersions()
        {
            SqlConnection myConnection = null;
            SqlCommand command = null;
            SqlDataReader reader = null;

            List<TitleDetail> titles = new List<TitleDetail>();
            try
            {

                myConnection = new SqlConnection(GetConnectionString("KC"));
                myConnection.Open();

                command = myConnection.CreateCommand();
                // Columns are read by name, so the table must have Name, Year, TitleVersionID and
                // ItemXML; a missing one throws and ends the read.
                command.CommandText = "Select * from EcoSystem.TitleVersion";
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // ID keeps the database's text form of TitleVersionID, which
                    // ExecuteUpdatesFromXML compares case-insensitively against script ids.
                    TitleDetail itl = new TitleDetail()
                    {
                        Name = reader["Name"].ToString(),
                        Year = reader["Year"].ToString(),
                        ID = reader["TitleVersionID"].ToString(),
                        ItemXML = reader["ItemXML"].ToString()
                    };
                    titles.Add(itl);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so callers cannot tell a failed read from a table with
                // no rows.
                CommonFunctions.LogInfo(ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                    reader.Close();
                }

                if (command != null)
                {
                    command.Dispose();
                }
                if (myConnection != null)
                {
                    if (myConnection.State == System.Data.ConnectionState.Open)
                        myConnection.Close();
                    myConnection.Dispose();
                }
            }

            return titles;
        }

        /// <summary>
        /// For each title whose ItemXML root lacks KCVersionApp or KCVersionContent, or has either
        /// empty, it writes fixed values for both attributes and appends " v2" to the title name in
        /// one update. Titles with empty ItemXML are skipped.
        /// </summary>
        public static void RepairKCAppAndContentVersionInTitles()
        {
            // Titles are read before the try, so a failure there yields an empty list and the
            // method does nothing.
            List<TitleDetail> titles = PatchExecutor.GetAllTitleVersions();
            SqlCommand command = null;
            SqlConnection myConnection = new SqlConnection(GetConnectionString());
            try
            {
                myConnection.Open();
                foreach (TitleDetail title in titles)
                {
                    // A title whose XML fails to parse, or whose update fails, is logged in the
                    // inner catch and the loop continues.
                    if (!string.IsNullOrEmpty(title.ItemXML))
                    {
                        try
                        {
                            XElement xmlDoc = XElement.Parse(title.ItemXML);
                            string KCVersionApp = CommonFunctions.GetAttribute(xmlDoc, "KCVersionApp");
                            string KCVersionContent = CommonFunctions.GetAttribute(xmlDoc, "KCVersionContent");
                            // Both attributes are rewritten when either is missing, e.g. a present
                            // KCVersionApp is overwritten together with an absent
                            // KCVersionContent.
                            if (string.IsNullOrEmpty(KCVersionApp) || string.IsNullOrEmpty(KCVersionContent))
                            {
                                // SetAttributeValue adds the attribute when absent and replaces it
                                // when present, so the saved XML always carries both.
                                xmlDoc.SetAttributeValue("KCVersionApp", "6.5");
                                xmlDoc.SetAttributeValue("KCVersionContent", "1.5");
                                command = myConnection.CreateCommand();
                                command.CommandText = "Update EcoSystem.TitleVersion Set Name = @Name,ItemXML = @ItemXML where TitleVersionID = @TitleVersionID";
                                // The new name is built from the name read by GetAllTitleVersions,
                                // so a title whose Name was NULL becomes " v2".
                                command.Parameters.AddWithValue("@Name", title.Name + " v2");
                                command.Parameters.AddWithValue("@ItemXML", xmlDoc.ToString());
                                command.Parameters.AddWithValue("@TitleVersionID", (object)title.ID ?? DBNull.Value);
                                command.ExecuteNonQuery();
                                command.Dispose();
                                CommonFunctions.LogInfo("KCVersionApp and KCVersionContent is updated for title : " + title.Year + " " + title.Name);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Per-title errors are logged and do not set ErrorOccurred.
                            CommonFunctions.LogInfo(ex.Message);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most helpers, this one shows the error and then rethrows it to the caller
                // instead of setting ErrorOccurred; in practice this happens when the connection
                // cannot be opened.
                MessageBox.Show(ex.Message);
                throw ex;
            }
            finally
            {
                if (myConnection != null)
                {
                    if (myConnection.State == System.Data.ConnectionState.Open)
                        myConnection.Close();
                    myConnection.Dispose();
                }
                if (command != null)
                {
                    command.Dispose();
                }
            }
        }

        /// <summary>
        /// Applies the same hide expression to every reftag returned by GetReftagListRev2010 for
        /// one fixed title. Each update goes through UpdateNonQuery on its own connection, so there
        /// is no transaction across them, and updates made before a failure stay applied.
        /// </summary>
        public static void UpdateReview_2011Content()
        {
            try
            {
                // An empty list, from either no matches or a failed query, means no updates and no
                // error.
                List<string> reftags = GetReftagListRev2010("CDA47214-C551-4042-B445-7DFBF0132709");
                foreach (string reftag in reftags)
                {
                    UpdateOtherContentHideExpression("CDA47214-C551-4042-B445-7DFBF0132709", reftag, "[OBJECT].ID == Global.EmptyString");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                PatchExecutor.ErrorOccurred = true;
            }
        }

        /// <summary>
        /// Runs the SelectOtherContent_REV2010 template with titleID as {0} and returns the
        /// non-empty values of its reftag column in reader order. Query failures are only traced,
        /// so an empty or partial list looks the same as a title with few matches.
        /// </summary>
        public static List<string> GetReftagListRev2010(string titleID)
        {
            List<string> reftags = new List<string>();
            try
            {
                string connString = GetConnectionString();
                // titleID is formatted into the statement text, not bound as a parameter.
                string strSelect = string.Format(Properties.Resources.SelectOtherContent_REV2010, titleID);
                System.Data.SqlClient.SqlConnection dbConnection = new System.Data.SqlClient.SqlConnection(connString);
                System.Data.SqlClient.SqlCommand dbCommand = new System.Data.SqlClient.SqlCommand(strSelect, dbConnection);
                System.Data.SqlClient.SqlDataReader dbReader = null;
                try
                {
                    dbConnection.Open();
                    dbReader = dbCommand.ExecuteReader();
                    if (dbReader.HasRows)
                    {
                        while (dbReader.Read())
                        {
                            // A NULL reftag reads as an empty string through DBNull.ToString and
                            // is left out.
                            if (dbReader["reftag"].ToString() != string.Empty)
                                reftags.Add(dbReader["reftag"].ToString());
                        }
                    }

                    dbConnection.Close();
                }
                catch (Exception ex)
                {
                    // Query errors are traced but not shown, and ErrorOccurred is not set.
                    Trace.WriteLine(ex.Message);

                    if (dbConnection.State == System.Data.ConnectionState.Open)
                        dbConnection.Close();
                }


            }
            catch (Exception ex)
            {
                Trace.WriteLine("PatchExecutor.UpdateNonQuery() : " + titleID + ex.Message, Properties.Resources.Meg_Caption);

                MessageBox.Show("PatchExecutor.UpdateNonQuery() : " + titleID + ex.Message, Properties.Resources.Meg_Caption);
                PatchExecutor.ErrorOccurred = true;
            }
            return reftags;
        }

    }
}
