/*
 * Resets the permissions of each .exe and .dll file under an install directory and logs the
 * resulting access rules. Execute first picks French or English account names from the current
 * culture. For each file it then turns off inheritance, makes Administrators the owner, strips the
 * existing rules and saves. It then adds full control for Administrators and Local System and
 * read-and-execute for Users and Authenticated Users through AddFileSecurity. After each file, the
 * rules read back from disk are appended to a timestamped text file in the install directory's
 * Common subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Globalization;


namespace GaldalinEngInstall_cs.CustomActionsFolder
{
    /// <summary>
    /// IsFrench is set inside Execute and read by the four name properties, so those names are only
    /// meaningful after Execute has set it.
    /// </summary>
    public class ServiceFileSecurity
    {
        private bool IsFrench { get; set; }

        /// <summary>
        /// Localized group name used for SetOwner, which resolves the account by name, and as a tag
        /// in Execute's Users loop.
        /// </summary>
        private string Administrators
        {
            get { return this.IsFrench ? @".\Administrateurs" : "Administrators"; }
        }

        private string System
        {
            get { return this.IsFrench ? @"AUTORITE NT\Système" : "System"; }
        }

        private string Users
        {
            get { return this.IsFrench ? @".\Utilisateurs" : "Users"; }
        }

        private string AuthenticatedUsers
        {
            get { return this.IsFrench ? @"Utilisateurs Authentifiés" : "Authenticated Users"; }
        }

        public void Execute(string strInstallDir, string strProductVersion)
        {
            string lcid, dateTimeStamp;
            string[] files, files2;

            var lngCurrentCulture = CultureInfo.CurrentCulture.LCID;
            lcid = lngCurrentCulture.ToString();
            // Only these two culture IDs select the French account names; any other culture uses
            // the English names.
            this.IsFrench = lcid == "1036" || lcid == "3084";

            // Month-day-year plus hours and minutes with no separator, so two runs in the same
            // minute share one log file and the second run appends to it.
            dateTimeStamp = DateTime.Now.ToString("MM-dd-yyyy HHmm");

            // Both searches include all subdirectories, and a missing install directory throws
            // here, before the log file is opened.
            files = Directory.GetFiles(strInstallDir, "*.exe", SearchOption.AllDirectories);
            files2 = Directory.GetFiles(strInstallDir, "*.dll", SearchOption.AllDirectories);

            // This local array hides the Users property, so the property has to be reached as
            // this.Users inside Execute. Its entries only decide which SID rule is added, so their
            // order sets the order in which the rules are added.
            string[] Users = new string[]{Administrators, this.Users, AuthenticatedUsers, System};

            // The log path is built by plain concatenation with a backslash, and the Common
            // subfolder must already exist or opening the writer throws.
            string strEventLog = strInstallDir + @"\Common\" + strProductVersion + " ProSystem fx Services Security Update " + dateTimeStamp + ".txt";

            using (StreamWriter sw = !File.Exists(strEventLog) ? new StreamWriter(strEventLog) : File.AppendText(strEventLog))
            {
                foreach (string file in files)
                {
                    FileInfo info = new FileInfo(file);
                    // The security object is edited in memory and nothing changes on disk until
                    // File.SetAccessControl writes it back.
                    FileSecurity sec = info.GetAccessControl();

                    // disable inheritance, drop inherited permissions
                    sec.SetAccessRuleProtection(true, false);

                    // set owner to our BUILTIN\Administrators
                    sec.SetOwner(new NTAccount(Administrators));

                    // clean up NTAccount entries
                    foreach (FileSystemAccessRule rule in sec.GetAccessRules(true, true, typeof(NTAccount)))
                        sec.RemoveAccessRule(rule);

                    // clean up explicit SecurityIdentifier entries
                    foreach (FileSystemAccessRule rule in sec.GetAccessRules(true, false, typeof(SecurityIdentifier)))
                        sec.RemoveAccessRule(rule);

                    // update file with changes
                    File.SetAccessControl(file, sec);

                    // recommended access control settings of generic installation 
                    foreach (String User in Users)
                    {
                        // Each of the four names matches exactly one branch, so each file gets one
                        // rule per group. The rules are added by well-known SID, so they do not
                        // depend on the localized names.
                        if (User == Administrators)
                            AddFileSecurity(file, WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl, AccessControlType.Allow);

                        if (User == System)
                            AddFileSecurity(file, WellKnownSidType.LocalSystemSid, FileSystemRights.FullControl, AccessControlType.Allow);

                        if (User == this.Users)
                            AddFileSecurity(file, WellKnownSidType.BuiltinUsersSid, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
                        
                        if (User == AuthenticatedUsers)
                            AddFileSecurity(file, WellKnownSidType.AuthenticatedUserSid, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
                    }
                    
                    //Generate permission list
                    sw.WriteLine("----Access Control List Entries for {0}---- \n", info.Name);
                    // Security is read again from disk so the log shows what was actually stored
                    // after the AddFileSecurity calls, with each identity shown as an account
                    // name.
                    foreach (FileSystemAccessRule rule in info.GetAccessControl().GetAccessRules(true, true, typeof(NTAccount)))
                    {
                        sw.WriteLine("IdentityReference: {0}", rule.IdentityReference);
                        sw.WriteLine("AccessControlType: {0}", rule.AccessControlType);
                        sw.WriteLine("FileSystemRights: {0}", rule.FileSystemRights);
                        sw.WriteLine();
                    }
                    sw.WriteLine("---------------------------");
                    // Flushing after each file keeps the log complete up to the last finished file
                    // if a later file throws.
                    sw.Flush();
                }

                // Same steps as the .exe loop; a change to one loop has to be repeated in the
                // other.
                foreach (string file in files2)
                {
                    FileInfo info = new FileInfo(file);
                    FileSecurity sec = info.GetAccessControl();

                    // disable inheritance, drop inherited permissions
                    sec.SetAccessRuleProtection(true, false);

                    // set owner to our BUILTIN\Administrators
                    sec.SetOwner(new NTAccount(Administrators));

                    // clean up NTAccount entries
                    foreach (FileSystemAccessRule rule in sec.GetAccessRules(true, true, typeof(NTAccount)))
                        sec.RemoveAccessRule(rule);

                    // clean up explicit SecurityIdentifier entries
                    foreach (FileSystemAccessRule rule in sec.GetAccessRules(true, false, typeof(SecurityIdentifier)))
                        sec.RemoveAccessRule(rule);

                    // update file with changes
                    File.SetAccessControl(file, sec);

                    // recommended access control settings of generic installation 
                    foreach (String User in Users)
                    {
                        if (User == Administrators)
                            AddFileSecurity(file, WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl, AccessControlType.Allow);

                        if (User == System)
                            AddFileSecurity(file, WellKnownSidType.LocalSystemSid, FileSystemRights.FullControl, AccessControlType.Allow);

                        if (User == this.Users)
                            AddFileSecurity(file, WellKnownSidType.BuiltinUsersSid, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
                        
                        if (User == AuthenticatedUsers)
                            AddFileSecurity(file, WellKnownSidType.AuthenticatedUserSid, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
                    }
                    
                    //Generate permission list
                    sw.WriteLine("----Access Control List Entries for {0}---- \n", info.Name);
                    foreach (FileSystemAccessRule rule in info.GetAccessControl().GetAccessRules(true, true, typeof(NTAccount)))
                    {
                        sw.WriteLine("IdentityReference: {0}", rule.IdentityReference);
                        sw.WriteLine("AccessControlType: {0}", rule.AccessControlType);
                        sw.WriteLine("FileSystemRights: {0}", rule.FileSystemRights);
                        sw.WriteLine();
                    }
                    sw.WriteLine("---------------------------");
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// Performs a full read-modify-write on disk for every call: it reads the file's current
        /// rules, adds one rule for the built-in account identified by the well-known SID, and
        /// writes them back. The domain argument is null, which the built-in SID types used here
        /// accept.
        /// </summary>
        private static void AddFileSecurity(string fileName, WellKnownSidType wellKnownSidType, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            var sid = new SecurityIdentifier(wellKnownSidType, null);
            fSecurity.AddAccessRule(new FileSystemAccessRule(sid, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }

        /// <summary>
        /// RemoveAccessRuleAll removes every rule for the account that has the same access control
        /// type, whatever the rights value passed in.
        /// </summary>
        [Obsolete("Currently done by InstallShield")]
        private static void RemoveFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            fSecurity.RemoveAccessRuleAll(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }
    }
}
