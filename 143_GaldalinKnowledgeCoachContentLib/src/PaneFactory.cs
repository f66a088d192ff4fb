/*
 * Each public method turns a title version ID into a helper object for one kind of pane. It looks
 * up the title version data, checks that the pane's extension assembly exists in the application
 * folder, asks the content library for it when it is missing, and then passes the assembly and
 * class names to Factory to create the instance. All five methods share this shape and differ only
 * in which assembly and class properties they read and which control-file call they make. Failures
 * at any step are traced and become a null result, so callers must check for null.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.IO;


namespace Galdalin.KnowledgeCoach.ContentLibrary
{
    /// <summary>
    /// Factory class to deliver Pane objects
    /// </summary>
    public static class PaneFactory
    {
        /// <summary>
        /// Delivers an initialized program step pane helper object
        /// </summary>
        /// <returns>IProgramStepPaneHelper</returns>
        public static IProgramStepPaneHelper GetProgramStepPaneObject(string titleVersionID)
        {
            // The timer is disposed when control leaves this block, whether by the return inside
            // try, by the final null return, or after a caught exception.
            using (FunctionTimer r = new FunctionTimer())
            {
                // Exceptions from the lookup, path building, file fetch or Factory call are all
                // caught below, so failure shows up as null rather than as a thrown exception.
                try
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.GetTitleVersion(titleVersionID);
                    // An unknown ID is not traced: a null title version skips straight to the
                    // final null return.
                    if (titleVersion != null)
                    {
                        // The assembly is expected directly under the application path. For
                        // example, "C:\App" plus "Risk.dll" gives "C:\App\Risk.dll". A null
                        // assembly name makes Path.Combine throw, which lands in the catch.
                        string path = Path.Combine(CommonFunctions.GetAppPath(), titleVersion.ProgramStepPaneAssemblyName);
                        // File.Exists returns false rather than throwing for a missing or
                        // malformed path, so both cases lead to the fetch.
                        if (!File.Exists(path))
                        {
                            GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + path);
                            // The file is not checked again afterwards, so if nothing usable ends
                            // up at this path, the problem surfaces in the Factory call as a
                            // caught exception or as whatever Factory returns.
                            ContentLibrary.GetProgramStepControlFile(titleVersionID, path);
                        }
                        // Factory receives the bare assembly name, not the combined path, along
                        // with the class name to instantiate.
                        return Factory.GetProgramStepPaneObject(titleVersion.ProgramStepPaneAssemblyName, titleVersion.ProgramStepPaneClassName);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // This is reached only when the title version was not found or an exception was
                // caught.
                return null;
            }
        }

        /// <summary>
        /// Delivers an initialized risk pane helper object
        /// </summary>
        /// <returns>IRiskPaneHelper</returns>
        public static IRiskPaneHelper GetRiskPaneObject(string titleVersionID)
        {
            using (FunctionTimer r = new FunctionTimer())
            {
                try
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.GetTitleVersion(titleVersionID);
                    if (titleVersion != null)
                    {
                        // This follows the same lookup, fetch and create sequence as the program
                        // step pane, using the risk pane properties.
                        string path = Path.Combine(CommonFunctions.GetAppPath(), titleVersion.RiskPaneAssemblyName);
                        if (!File.Exists(path))
                        {
                            GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + path);
                            ContentLibrary.GetRiskControlFile(titleVersionID, path);
                        }
                        // The returned object is whatever Factory produces for these names and is
                        // not checked here.
                        return Factory.GetRiskPaneObject(titleVersion.RiskPaneAssemblyName, titleVersion.RiskPaneClassName);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Delivers an initialized tip pane helper object
        /// </summary>
        /// <returns>ITipPaneHelper</returns>
        public static ITipPaneHelper GetTipPaneObject(string titleVersionID)
        {
            using (FunctionTimer r = new FunctionTimer())
            {
                try
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.GetTitleVersion(titleVersionID);
                    if (titleVersion != null)
                    {
                        // This follows the same sequence for the tip pane, so a missing tip
                        // assembly triggers the tip control-file request.
                        string path = Path.Combine(CommonFunctions.GetAppPath(), titleVersion.TipPaneAssemblyName);
                        if (!File.Exists(path))
                        {
                            GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + path);
                            ContentLibrary.GetTipControlFile(titleVersionID, path);
                        }
                        return Factory.GetTipPaneObject(titleVersion.TipPaneAssemblyName, titleVersion.TipPaneClassName);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is traced and control falls through to the null return.
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Delivers an initialized diagnostic pane helper object
        /// </summary>
        /// <returns>IDiagnosticPaneHelper</returns>
        public static IDiagnosticPaneHelper GetDiagnosticsPaneObject(string titleVersionID)
        {
            using (FunctionTimer r = new FunctionTimer())
            {
                try
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.GetTitleVersion(titleVersionID);
                    if (titleVersion != null)
                    {
                        // This follows the same sequence using the diagnostic pane assembly and
                        // class names.
                        string path = Path.Combine(CommonFunctions.GetAppPath(), titleVersion.DiagnosticPaneAssemblyName);
                        if (!File.Exists(path))
                        {
                            GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + path);
                            ContentLibrary.GetDiagnosticControlFile(titleVersionID, path);
                        }
                        return Factory.GetDiagnosticPaneObject(titleVersion.DiagnosticPaneAssemblyName, titleVersion.DiagnosticPaneClassName);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is traced and control falls through to the null return.
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Delivers an initialized Custom PSL pane helper object
        /// </summary>
        public static ICustomPSLPaneHelper GetCustomPSLPaneObject(string titleVersionID)
        {
            using (FunctionTimer r = new FunctionTimer())
            {
                try
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.GetTitleVersion(titleVersionID);
                    if (titleVersion != null)
                    {
                        // The custom PSL pane's own assembly name decides both the existence check
                        // and the path handed to the fetch below.
                        string path = Path.Combine(CommonFunctions.GetAppPath(), titleVersion.CustomPSLPaneAssemblyName);
                        if (!File.Exists(path))
                        {
                            GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + path);
                            ContentLibrary.GetDiagnosticControlFile(titleVersionID, path);
                        }
                        // The instance is created from the custom PSL assembly and class names
                        // read from the title version.
                        return Factory.GetCustomPSLPaneObject(titleVersion.CustomPSLPaneAssemblyName, titleVersion.CustomPSLPaneClassName);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Null again signals either an unknown title version or a caught failure.
                return null;
            }
        }
    }
}
