/*
 * Console entry that stages the checker assembly and runs its facade in a fresh application
 * domain. Main empties a temp folder, PrepareFacadeFolder fills it from an embedded or local zip
 * or points at a debug build instead, and each spec with a facade is modelled against that folder
 * and run by a FacadeController. A failure is logged and gives exit code 1, success gives 0, each
 * after a keypress.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Galdalin.DevOps.Infrastructure;
using Galdalin.DevOps.Infrastructure.Helpers;
using Galdalin.DevOps.Infrastructure.Messages;

namespace Galdalin.AppChecker.Console
{
    internal class Program
    {
        private static readonly bool _pauseOnExit = true;
        private static readonly HotAssemblySpec[] All =
        {
            new HotAssemblySpec
            {
                AssemblyFileName = "Galdalin.AppChecker.dll",
                UrlForFutureDownload = string.Empty,
                FacadeTypeName = "Galdalin.AppChecker.Facade",
                HasFacade = true
            }
        };

        private const string ZipFileName = "Galdalin.AppChecker.zip";

        private static int Main(string[] args)
        {
            int rc;

            try
            {
                using (var tempFolder = new SelfDeletingTempFolder())
                {
                    var cmdLine = new CommandLine(args);

                    tempFolder.SuppressDelete = true; // About to fall on my sword.
                    // Deleting and recreating the folder leaves it empty, so the zip copied in
                    // next and the files extracted from it meet no leftovers.
                    Directory.Delete(tempFolder.Path, true);
                    Directory.CreateDirectory(tempFolder.Path);
                    var facadeFolder = PrepareFacadeFolder(tempFolder, cmdLine);
                    // Each AssemblyFilePath points into the folder returned above; specs with
                    // HasFacade false are skipped.
                    foreach (var assemblyModel in All
                                 .Select(spec => HotAssemblyModel.Create(spec, facadeFolder)).ToArray().Where(a => a.Spec.HasFacade))
                    {
                        var facadeController = new FacadeController(assemblyModel);
                        facadeController.ExecuteInSeparateAppDomain(args);
                    }
                }

                rc = 0;
            }
            catch (Exception ex) // Never to return to Upgrade/Launcher.
            {
                // Logging is set up only here, on failure; if that itself throws, only its message
                // reaches the console and the exit code is still 1.
                try
                {
                    Logger.Initialize(Assembly.GetExecutingAssembly().GetName().Name);
                    Logger.WriteException(ex);
                }
                catch (Exception exx) // don't leak to the launcher
                {
                    System.Console.WriteLine(exx.Message);
                }
                rc = 1;
            }

            if (_pauseOnExit)
            {
                System.Console.WriteLine("Press any key...");
                System.Console.ReadKey();
            }

            return rc;
        }

        private static string PrepareFacadeFolder(SelfDeletingTempFolder tempFolder, CommandLine cmdLine)
        {
            if (cmdLine.UseBinDebug)
            {
                const string cssPath = "\\Galdalin.AppChecker\\bin\\Debug";
                var module = Assembly.GetExecutingAssembly().Location;
                var directory = Path.GetDirectoryName(module);
                // With -binDebug the zip flags and the temp folder go unused; from a folder such
                // as X\Console\bin\Debug the result resolves three levels up to
                // X\Galdalin.AppChecker\bin\Debug.
                return Path.Combine(directory ?? ".", $"..\\..\\..{cssPath}");
            }
            var archivePath = Path.Combine(tempFolder.Path, ZipFileName);
            if (cmdLine.ResourceZip)
            {
                FileHelper.StreamByteArrayToFile(archivePath, Resources.Galdalin_AppChecker_zip); // embedded
            }
            else
            {
                // The relative source resolves against the current working directory, and
                // File.Copy throws if the zip is not there.
                File.Copy(ZipFileName, archivePath); // local
            }
            System.IO.Compression.ZipFile.ExtractToDirectory(archivePath, tempFolder.Path);
            return tempFolder.Path;
        }
    }
}
