/*
 * Reads, releases, unreleases and deletes title versions held in the EcoSystem.TitleVersion table,
 * and removes the extension DLLs that belong to titles. Each database method opens its own
 * connection, runs one command and disposes both, so no connection state is shared between calls.
 * GetTitleVersions and GetTitleVersion turn rows into BaseTitleVersionData objects: they blank
 * dates whose year is 1901, map the Status column and build a display name from the item XML. The
 * DeleteExtensions overloads use those objects to find DLL files in the application folder.
 * DeleteAllExtensions reads the title list first, so it has to run while the rows still exist.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.IO;

#endregion

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public static class ContentLibrary
    {
        #region Methods

        /// <summary>
        /// Sets Status to 1, which GetTitleVersions reads back as Released, and stamps both the
        /// modified and released-to-staff dates with the server's UTC time. A null id is sent as an
        /// empty string, so it matches no row and the method returns 0 rather than throwing.
        /// </summary>
        public static int ReleaseTitle(string titleVersionID)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "Update EcoSystem.TitleVersion Set Status = 1, DateModified = GETUTCDATE(), DateReleasedToStaff = GETUTCDATE() where TitleVersionID = @TitleVersionID";
                    cmd.Parameters.AddWithValue("@TitleVersionID", (object)titleVersionID ?? string.Empty);
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Upserts a row in TitleVersionDeleted with DBFLAG 0. An existing row has its flag reset,
        /// and a missing one is inserted. The return value is the row count reported for whichever
        /// branch ran, normally 1.
        /// </summary>
        public static int ReleaseFromDeletedTitleList(string titleVersionID)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append("IF EXISTS ( SELECT * FROM ECOSYSTEM.TITLEVERSIONDELETED where TITLEVERSIONID = @TitleVersionID)");
                    sql.Append(" BEGIN");
                    sql.Append(" UPDATE ECOSYSTEM.TITLEVERSIONDELETED SET DBFLAG = 0, DATEMODIFIED = GETUTCDATE() WHERE TitleVersionID = @TitleVersionID");
                    sql.Append(" END");
                    sql.Append(" ELSE");
                    sql.Append(" BEGIN");
                    sql.Append(" INSERT INTO ECOSYSTEM.TITLEVERSIONDELETED(TITLEVERSIONID, DBFLAG, DATEMODIFIED) VALUES ( @TitleVersionID, 0, GETUTCDATE() )");
                    sql.Append(" END");
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@TitleVersionID", (object)titleVersionID ?? string.Empty);
                    return cmd.ExecuteNonQuery();
                }
            }

        }


        /// <summary>
        /// Sets Status back to 0 (Installed). DateReleasedToStaff is left as it is, but the readers
        /// blank it for any Installed title, so it no longer shows.
        /// </summary>
        public static int UnReleaseTitle(string titleVersionID)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "Update EcoSystem.TitleVersion Set Status = 0, DateModified = GETUTCDATE() where TitleVersionID = @TitleVersionID";
                    cmd.Parameters.AddWithValue("@TitleVersionID", (object)titleVersionID ?? string.Empty);
                    return cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Returns one object per row in the table, or an empty list when there are none. All
        /// stored dates are converted to local time before they are formatted.
        /// </summary>
        public static List<BaseTitleVersionData> GetTitleVersions()
        {
            List<BaseTitleVersionData> titleVersions = new List<BaseTitleVersionData>();
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "Select * from Ecosystem.TitleVersion";
                    using (SqlDataReader sr = cmd.ExecuteReader())
                    {
                        while (sr.Read())
                        {
                            BaseTitleVersionData titleVersion = new BaseTitleVersionData();
                            titleVersion.ID = sr["TitleVersionID"].ToString();
                            titleVersion.Year = sr["Year"].ToString();
                            titleVersion.Name = sr["Name"].ToString();
                            titleVersion.Version = sr["Version"].ToString();
                            titleVersion.MELRILIXReleaseDate = CommonFunctions.GetDateTimeSafely(sr["MELRILIXReleaseDate"].ToString()).ToLocalTime().ToShortDateString();
                            titleVersion.MainTitleID = sr["TitleID"].ToString();

                            DateTime s = CommonFunctions.GetDateTimeSafely(sr["MELRILIXReleaseDate"].ToString());
                            // A parsed year of 1901 counts as no date, so the field is left empty
                            // rather than shown.
                            if (s.Year == 1901)
                                titleVersion.MELRILIXReleaseDate = string.Empty;

                            // Only 1 maps to Released. A value of 0, any other number or a value
                            // that cannot be read as an int all give Installed.
                            switch (CommonFunctions.GetIntSafely(sr["Status"].ToString(), 0))
                            {
                                case 0:
                                    titleVersion.Status = TitleStatus.Installed;
                                    break;
                                case 1:
                                    titleVersion.Status = TitleStatus.Released;
                                    break;
                                default:
                                    titleVersion.Status = TitleStatus.Installed;
                                    break;
                            }
                            titleVersion.DateCreated = CommonFunctions.GetDateTimeSafely(sr["DateCreated"].ToString()).ToLocalTime().ToString();

                            s = CommonFunctions.GetDateTimeSafely(sr["DateCreated"].ToString());
                            if (s.Year == 1901)
                                titleVersion.DateCreated = string.Empty;

                            titleVersion.DateReleased = CommonFunctions.GetDateTimeSafely(sr["DateReleasedToStaff"].ToString()).ToLocalTime().ToString();

                            s = CommonFunctions.GetDateTimeSafely(sr["DateReleasedToStaff"].ToString());
                            // An Installed title never shows a release date, even if a date
                            // remains from an earlier release.
                            if (s.Year == 1901 || titleVersion.Status == TitleStatus.Installed)
                                titleVersion.DateReleased = string.Empty;

                            // ReadMetaDataXML has to run before the display name is built, because
                            // ShortProductName and BuildDateTime are read from the item XML.
                            titleVersion.ReadMetaDataXML(sr["ItemXML"].ToString());
                            // For example, with Year 2010, short name Tax and release date
                            // 1/5/2010, a build time B and an Installed status, the result is
                            // "2010 Tax  1/5/2010   B *unreleased.".
                            titleVersion.ShortNameDisplay = titleVersion.Year + " " + titleVersion.ShortProductName + "  " + titleVersion.MELRILIXReleaseDate;

                            if (titleVersion.BuildDateTime.Trim() != string.Empty)
                            {
                                titleVersion.ShortNameDisplay += "   " + titleVersion.BuildDateTime;
                                titleVersion.Name += "   " + titleVersion.BuildDateTime;
                            }
                            if (titleVersion.Status != TitleStatus.Released)
                                titleVersion.ShortNameDisplay += " *unreleased.";

                            titleVersions.Add(titleVersion);
                        }
                    }
                }
                return titleVersions;
            }
        }

        /// <summary>
        /// Returns null when the id is null or empty, or when no row matches. If several rows came
        /// back, the last one read would win. Unlike GetTitleVersions, the release date is
        /// formatted without converting to local time, and DateReleased keeps the raw column text.
        /// </summary>
        public static BaseTitleVersionData GetTitleVersion(string titleVersionID)
        {
            BaseTitleVersionData titleVersion = null;
            if (!string.IsNullOrEmpty(titleVersionID))
            {
                using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
                {
                    conn.Open();
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        // Constructing the Guid throws a FormatException when the id is not in
                        // GUID form, so the query below only runs for GUID-shaped strings. The id
                        // is concatenated into the SQL text as it was passed in.
                        Guid guid = new Guid(titleVersionID);
                        cmd.CommandText = "Select * from EcoSystem.TitleVersion where TitleVersionID = '" + titleVersionID + "'";
                        using (SqlDataReader sr = cmd.ExecuteReader())
                        {
                            while (sr.Read())
                            {
                                titleVersion = new BaseTitleVersionData();
                                titleVersion.ID = sr["TitleVersionID"].ToString();
                                titleVersion.Year = sr["Year"].ToString();
                                titleVersion.Name = sr["Name"].ToString();
                                titleVersion.Version = sr["Version"].ToString();
                                titleVersion.MainTitleID = sr["TitleID"].ToString();
                                titleVersion.MELRILIXReleaseDate = CommonFunctions.GetDateTimeSafely(sr["MELRILIXReleaseDate"].ToString()).ToShortDateString();
                                // The date is re-parsed from the formatted short-date string
                                // rather than from the column, so the 1901 test depends on that
                                // string parsing back.
                                DateTime s = CommonFunctions.GetDateTimeSafely(titleVersion.MELRILIXReleaseDate);
                                
                                if (s.Year == 1901)
                                    titleVersion.MELRILIXReleaseDate = string.Empty;

                                titleVersion.Status = TitleStatus.Installed;

                                switch (CommonFunctions.GetIntSafely(sr["Status"].ToString(), 0))
                                {
                                    case 0:
                                        titleVersion.Status = TitleStatus.Installed;
                                        break;
                                    case 1:
                                        titleVersion.Status = TitleStatus.Released;
                                        break;
                                    default:
                                        titleVersion.Status = TitleStatus.Installed;
                                        break;
                                }
                                titleVersion.DateCreated = CommonFunctions.GetDateTimeSafely(sr["DateCreated"].ToString()).ToLocalTime().ToString();

                                // The local-time string is parsed again here so the same 1901 test
                                // can blank an empty creation date.
                                s = CommonFunctions.GetDateTimeSafely(titleVersion.DateCreated);
                                if (s.Year == 1901)
                                    titleVersion.DateCreated = string.Empty;

                                titleVersion.DateReleased = sr["DateReleasedToStaff"].ToString();

                                s = CommonFunctions.GetDateTimeSafely(titleVersion.DateReleased);
                                if (s.Year == 1901 || titleVersion.Status == TitleStatus.Installed)
                                    titleVersion.DateReleased = string.Empty;

                                titleVersion.ReadMetaDataXML(sr["ItemXML"].ToString());
                                titleVersion.ShortNameDisplay = titleVersion.Year + " " + titleVersion.ShortProductName + "  " + titleVersion.MELRILIXReleaseDate;

                                if (titleVersion.BuildDateTime.Trim() != string.Empty)
                                {
                                    titleVersion.ShortNameDisplay += "   " + titleVersion.BuildDateTime;
                                    titleVersion.Name += "   " + titleVersion.BuildDateTime;
                                }
                                if (titleVersion.Status != TitleStatus.Released)
                                    titleVersion.ShortNameDisplay += " *unreleased.";
                            }
                        }
                    }
                }
            }
            return titleVersion;
        }

        /// <summary>
        /// The Guid constructor throws for a malformed id before any SQL runs. Every "{1}" in the
        /// resource script is replaced with the GUID's standard lowercase hyphenated form. The
        /// result is the row count the script reports.
        /// </summary>
        public static int DeleteTitle(string titleVersionID)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {

                    Guid guid = new Guid(titleVersionID);
                    cmd.CommandText = Galdalin.KnowledgeCoach.TitleInstall.Properties.Resources.DeleteAllContentFromKCForOneSpecificTitleParam.Replace("{1}", guid.ToString());
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the resource script that removes all content. CommandTimeout is measured in
        /// seconds, so 30000 lets this long-running batch go on for more than eight hours before
        /// the client gives up.
        /// </summary>
        public static int DeleteAllTitle()
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = Galdalin.KnowledgeCoach.TitleInstall.Properties.Resources.DeleteAllContentFromKC;
                    cmd.CommandTimeout = 30000;
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes every row from TitleVersionDeleted, including rows that
        /// ReleaseFromDeletedTitleList set or inserted.
        /// </summary>
        public static int DeleteTitleVersionDeleted()
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "delete from Ecosystem.TitleVersionDeleted";
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Titles are read first and then handled one at a time. If this runs after DeleteAllTitle
        /// has removed the rows, no extensions are found.
        /// </summary>
        public static void DeleteAllExtensions()
        {
            List<BaseTitleVersionData> titlesForDeletion = ContentLibrary.GetTitleVersions();
            foreach (BaseTitleVersionData titleForDeletion in titlesForDeletion)
                ContentLibrary.DeleteExtensions(titleForDeletion);
        }

        /// <summary>
        /// An empty id returns at once. An id with no matching row gives null, which the other
        /// overload ignores. A malformed id throws from GetTitleVersion.
        /// </summary>
        public static void DeleteExtensions(string titleVersionID)
        {
            if (string.IsNullOrEmpty(titleVersionID))
                return;

            ContentLibrary.DeleteExtensions(ContentLibrary.GetTitleVersion(titleVersionID));
        }

        /// <summary>
        /// Nothing happens when the title or its ExtensionDLL name is missing, or when the
        /// application folder cannot be found.
        /// </summary>
        public static void DeleteExtensions(BaseTitleVersionData baseTitleVersionData)
        {
            if (baseTitleVersionData == null || string.IsNullOrEmpty(baseTitleVersionData.ExtensionDLL))
                return;

            string appPath = CommonFunctions.GetAppPath();
            if (string.IsNullOrEmpty(appPath) || !Directory.Exists(appPath))
                return;


            // The pattern is a prefix match. With an ExtensionDLL of Foo, both Foo.dll and
            // FooBar.dll in the top folder are deleted, but subfolders are not searched.
            List<string> extensionFilePaths = Directory.GetFiles(appPath, baseTitleVersionData.ExtensionDLL + "*.dll").ToList<string>();
            // The try wraps the whole loop, so the first file that fails to delete stops the
            // remaining deletions. Only the exception message is logged, and the caller sees no
            // error.
            try
            {
                foreach (string extensionFilePath in extensionFilePaths)
                    File.Delete(extensionFilePath);
            }
            catch (Exception exc)
            {
                CommonFunctions.AppendLog(exc.Message);
            }
        }


        #endregion Methods
    }
}
