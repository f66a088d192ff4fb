using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace VSTOCleaner.Tests
{
    public class SilentCleanTests
    {
        // The program's job, from its start: "-s" finds the product's add-ins under the current user's Uninstall
        // key, writes the report and hands each uninstall string to cmd. Mono's registry lives under $HOME, so a
        // throwaway home holds the keys, and a "cmd.exe" first on PATH only records what it was asked to run.
        [Fact]
        public void SilentRunUninstallsOnlyTheProductsAddIns()
        {
            string root = Path.Combine(Path.GetTempPath(), "vstoclean" + Guid.NewGuid().ToString("N"));
            string uninstall = Path.Combine(root, "home/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/uninstall");
            AddKey(uninstall, "{a1}", "Galdalin.Ribbon.ExcelAddIn", @"C:\Program Files\VSTO\VSTOInstaller.exe /Uninstall file:///C:/x/Excel.vsto");
            AddKey(uninstall, "{a2}", "Some Other Product", @"C:\other\setup.exe /x");
            string fake = Directory.CreateDirectory(Path.Combine(root, "fake")).FullName;
            string log = Path.Combine(root, "cmd.log");
            File.WriteAllText(Path.Combine(fake, "cmd.exe"), "#!/bin/sh\nprintf '%s|' \"$@\" >> '" + log + "'\necho >> '" + log + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(fake, "cmd.exe")).WaitForExit();

            string exe = typeof(FormVSTOCleaner).Assembly.Location;
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" -s") { UseShellExecute = false, WorkingDirectory = root };
            info.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
            info.EnvironmentVariables["PATH"] = fake + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process p = Process.Start(info)) { Assert.True(p.WaitForExit(60000)); }

            string[] ran = File.ReadAllLines(log);
            Assert.Single(ran);
            // cmd gets the quoted program path as one argument, with the silent switch right after it.
            Assert.Equal("/c|C:\\Program Files\\VSTO\\VSTOInstaller.exe|/S|/Uninstall|file:///C:/x/Excel.vsto|", ran[0]);
            string dir = Path.GetDirectoryName(exe);
            foreach (string report in Directory.GetFiles(dir, "VSTOuninstall_*.txt"))
            {
                Assert.Contains("Galdalin.KnowledgeCoach.Word.vsto is not installed.", File.ReadAllText(report));
                File.Delete(report);
            }
            Directory.Delete(root, true);
        }

        private static void AddKey(string uninstall, string guid, string name, string command)
        {
            string dir = Directory.CreateDirectory(Path.Combine(uninstall, guid)).FullName;
            File.WriteAllText(Path.Combine(dir, "values.xml"),
                "<values><value name=\"DisplayName\" type=\"string\">" + name + "</value>" +
                "<value name=\"UninstallString\" type=\"string\">" + command + "</value></values>");
        }
    }
}
