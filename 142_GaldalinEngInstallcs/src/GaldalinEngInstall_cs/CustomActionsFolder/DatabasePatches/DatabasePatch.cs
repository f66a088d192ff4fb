/*
 * Describes one SQL patch script stored as an embedded resource and decides whether it should run.
 * The constructor strips the resource prefix from the resource name and splits the rest on dots.
 * IsValidAndApplicable then checks the segment count, reads the major version from segment 0 and
 * the database name from segment 4, loads the script text, and finally compares the major version
 * with the target version. Validation fills MajorVersion, ApplyToDatabases, IsBinDatabase and
 * SqlScript as side effects, so those properties mean something only after it returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Microsoft.Deployment.WindowsInstaller;

namespace GaldalinEngInstall_cs.CustomActionsFolder.DatabasePatches
{
    public class DatabasePatch
    {
        
        public DatabasePatch(string name, string location)
        {
            Name = name;
            Location = location;
            // Cuts by length only and assumes name starts with location; e.g. prefix
            // "N.Resources." and name "N.Resources.5.a.b.c.KC.d.sql" give "5.a.b.c.KC.d.sql",
            // seven segments with the extension counted as one.
            ShortName = name.Substring(location.Length);
            ShortNameSegments = ShortName.Split('.');
            // Starts empty; each successful ValidateDatabaseName call appends to it.
            ApplyToDatabases = [];
        }

        public string              Name                { get; set; }

        public string              Location            { get; set; }

        public string              ShortName           { get; set; }

        private string             []ShortNameSegments { get; set; }

        public int                 MajorVersion        { get; set; }

        public List<string>        ApplyToDatabases    { get; set; }

        public string              SqlScript           { get; set; }

        public bool                IsBinDatabase       { get; set; }

        public bool                IsValidAndApplicable(Session session
                                                       ,string targetVersion)
        {
            // Short-circuits, so IsApplicable runs only after validation has set MajorVersion.
            return IsValidDatabasePatch(session) && IsApplicable(session,targetVersion);
        }

        private bool                IsValidDatabasePatch(Session session)
        {
            LogToSession(session, "Validating database patch...");

            try
            {
                // Stopping below seven segments keeps the later index of segment 4 in range.
                if (ShortNameSegments.Count() < 7)
                {
                    LogToSession(session,$"The format of the script name: {Name} is invalid. It contains less than eleven segments");
                    return false;
                }

                // The resource is read only after both name checks pass.
                return ValidateMajorVersion(session) 
                       && ValidateDatabaseName(session) 
                       && TryToLoadSQLScript(session);
            }
            catch (Exception ex)
            {
                LogToSession(session, "IsValidDatabasePatch(): " + ex.Message);
                return false;
            }
        }

        private bool              ValidateMajorVersion(Session session)
        {
            // E.g. first segment "5" gives MajorVersion 5; a non-numeric first segment fails the
            // patch.
            if (Int32.TryParse(ShortNameSegments[0], out int version))
                MajorVersion = version;
            else
            {
                LogToSession(session,"Major Version (1st Segment) in file name: " + Name + " is invalid.");
                return false;
            }

            return true;
        }

        private bool              ValidateDatabaseName(Session session)
        {
            LogToSession(session,"Validating Database Name for Patch");

            try
            {
                String db = ShortNameSegments[4].ToUpper();
                // Matching is case-insensitive because the segment is upper-cased first.
                switch (db)
                {
                    // KC is added alone, with no paired database.
                    case "KC":
                        LogToSession(session,"Add database for patching: ["+db+"]");
                        ApplyToDatabases.Add(db);
                        break;

                    case "LOCALADMIN":
                    case "CENTRALBIN":
                    case "CENTRALADMIN":
                    case "LOCALBIN":
                    case "TB_LOCALADMIN":
                    case "TB_CENTRALBIN":
                    case "KC_LOCALADMIN":
                    case "KC_CENTRALBIN":
                    case "TB_CENTRALADMIN":
                    case "KC_CENTRALADMIN":
                    case "TB_LOCALBIN": 
                    case "KC_LOCALBIN":
                        LogToSession(session,"Add database for patching: ["+db+"]");
                        ApplyToDatabases.Add(db);
                        // The pair is the same name with LOCAL and CENTRAL swapped, e.g.
                        // TB_LOCALADMIN also adds TB_CENTRALADMIN.
                        ApplyToDatabases.Add(RemoteDatabase(db)); // Add the 2nd database as well.
                        break;

                    default:
                        // Unknown names fail without logging.
                        return false;
                }

                // A bin patch is later run against every bin database listed in the matching admin
                // database rather than against the named database.
                IsBinDatabase = db.ToUpper().EndsWith("BIN");
                return true;
            }
            catch (Exception ex)
            {
                LogToSession(session,"Validating Database Name for Patch failed: "+ex.Message);
                return false;
            }
        }

        private bool             TryToLoadSQLScript(Session session)
        {
            LogToSession(session,"Try To Load the SQL Script");

            try
            {
                // The manifest key is the full resource name, prefix included; a missing resource
                // gives a null stream, which the InvalidOperationException turns into a logged
                // failure.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Name))
                using (StreamReader reader = new StreamReader(stream ?? throw new InvalidOperationException()))
                {
                    SqlScript = reader.ReadToEnd();
                    // A script of only whitespace counts as invalid.
                    return !String.IsNullOrWhiteSpace(SqlScript);
                }
            }
            catch (Exception ex)
            {
                LogToSession(session,"TryToLoadSQLScript() failed: "+ex.Message);
                return false;
            }
        }

        private bool             IsApplicable(Session session,string targetVersion)
        {
            LogToSession(session,"Validating if this patch is applicable to " +
                                 "the target version: " + targetVersion);

            try
            {
                Version target = new Version(targetVersion);
                // An equal or higher patch major applies: patch 5 against target 4.1.2 runs,
                // against 6.0 it is skipped; an unparsable target throws into the catch and is
                // also skipped.
                if (target.Major > MajorVersion)
                {
                    LogToSession(session,$"Major Version of the patch {MajorVersion} is lower than that of the "+
                                         $"target: {target.Major}. Hence, will be skipped.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogToSession(session,ex.Message);
                return false;
            }

            LogToSession(session, "Patch is applicable to the target version.");
            return true;
        }

        private string           RemoteDatabase(string database)
        {
            // Swaps LOCAL and CENTRAL and always returns upper case, e.g. kc_centralbin becomes
            // KC_LOCALBIN.
            return !database.ToUpper().Contains("LOCAL")
                ? database.ToUpper().Replace("CENTRAL", "LOCAL")
                : database.ToUpper().Replace("LOCAL", "CENTRAL");
        }

        public void              LogToSession(Session session,string message)
        {
            if (session != null) session.Log(message);
        }
    }
}
