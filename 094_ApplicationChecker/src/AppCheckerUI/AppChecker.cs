using ApplicationChecker.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Win32;
using ApplicationChecker.Enums;
using ApplicationChecker;

namespace AppCheckerUI
{
    /// <summary>
    /// Default class that contain required exposed methods to use.
    /// </summary>
    public class AppChecker
    {
        /// <summary>
        /// Explore among OS application via register key
        /// </summary>
        /// <returns> List of Application </returns>
        public List<IProgramModel> GetInstalledApplications()
        {
            List<IProgramModel> programs = new List<IProgramModel>();
            string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // Only the machine-wide view of the registry is read, so per-user installs are not
            // listed.
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(uninstallKey))
            {
                if (rk != null)
                {
                    foreach (string skName in rk.GetSubKeyNames())
                    {
                        IProgramModel programModel = new ProgramModel();
                        using (RegistryKey sk = rk.OpenSubKey(skName))
                        {
                            // Only entries having both a publisher and a display name are listed;
                            // version and install date may stay null.
                            if (sk != null && sk.GetValue("Publisher") != null && sk.GetValue("DisplayName") != null)
                            {
                                programModel.DisplayName = sk.GetValue("DisplayName") as string;
                                programModel.DisplayVersion = sk.GetValue("DisplayVersion") as string;
                                programModel.InstallDate = sk.GetValue("InstallDate") as string;
                                programModel.Publisher = sk.GetValue("Publisher") as string;

                                programs.Add(programModel);
                            }
                        }
                    }
                }
            }
            return programs;
        }

        public void SetExcelOptionsOpenKey()
        {
            List<string> subKeysList = new List<string>();
            List<int> intKeysList = new List<int>();
            // The CurVer default value holds a versioned program id; the text after its last dot
            // is the major version, so a value ending ".16" gives the key path "16.0".
            RegistryKey stringVersionRegistryKey = Registry.ClassesRoot.OpenSubKey(OfficeApplication.Excel.ToString() + ".Application\\CurVer");

            int lastDotPosition = stringVersionRegistryKey.GetValue(null).ToString().LastIndexOf(".", StringComparison.CurrentCultureIgnoreCase);
            string versionString = stringVersionRegistryKey.GetValue(null).ToString().Substring(lastDotPosition + 1);
            string optionPathOpenKey = @"Software\Microsoft\Office\" + versionString + ".0\\Excel\\Options";
            using (RegistryKey OpenSubKeyOptions = Registry.CurrentUser.OpenSubKey(optionPathOpenKey))
            {
                if (OpenSubKeyOptions != null)
                {
                    // Matching is case-insensitive, so OPEN, Open2 and names merely containing
                    // "open" are all collected.
                    subKeysList.AddRange(OpenSubKeyOptions.GetValueNames().Where(x => x.ToLower().Contains("open")));
                }
                foreach (string key in subKeysList)
                {
                    if (key.Length == 4)
                    {
                        intKeysList.Add(0);
                    }
                    else
                    {
                        // Takes the digits after the four letters, so OPEN3 gives 3; a suffix that
                        // is not a number or exceeds the Int16 range throws.
                        intKeysList.Add(Convert.ToInt16(key.Substring(4)));
                    }
                }
                if (intKeysList.Count > 0)
                {
                    subKeysList.Sort();
                    intKeysList.Sort();

                    var fensatiaXLAExists = false;
                    foreach (var option in subKeysList)
                    {
                        // The lookup is case-insensitive, so any existing entry pointing at
                        // fensatia.xla, under any OPEN number, prevents a duplicate.
                        if (OpenSubKeyOptions.GetValue(option).ToString().ToLower().Contains("fensatia.xla"))
                        {
                            fensatiaXLAExists = true;
                            break;
                        }
                    }

                    if (!fensatiaXLAExists)
                    {
                        using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(optionPathOpenKey))
                        {
                            // OPEN maps to 0, so the first free number counted from 1 is picked;
                            // with OPEN, OPEN1 and OPEN3 present this yields 2, giving OPEN2.
                            int test = Enumerable.Range(1, int.MaxValue).Except(intKeysList).First();
                            rk.SetValue("OPEN" + test.ToString(), "\"" + Paths.GetFensatiaXlaFilePath() + "\"");
                        }
                    }
                }
                else
                {
                    // With no numbered entries, the first startup entry takes the bare name OPEN;
                    // CreateSubKey also creates the Options key if it is absent.
                    using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(optionPathOpenKey))
                    {
                        rk.SetValue("OPEN", "\"" + Paths.GetFensatiaXlaFilePath() + "\"");
                    }
                }
            }

        }
    }
}
