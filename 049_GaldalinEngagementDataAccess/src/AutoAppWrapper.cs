/*
 * Forwards engagement queries and actions to a COM automation server, one static method per
 * operation. Each method creates a new instance from the same fixed CLSID, casts it to
 * GaldalinEngagement.AutoApp, makes one call and returns that call's result. Every call runs
 * inside a FunctionTimer block, and any exception is written to GaldalinTrace. Every method except
 * CloseBinder catches the exception and returns a fallback value, so a failure looks the same to
 * the caller as a genuine false, zero or empty answer. The class holds no fields, and Guid
 * arguments are converted to "B"-format strings before they cross to COM.
 */
#pragma warning disable 105
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Model;
using Galdalin.Common.CompilerServices;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.DataAccess
{
    /// <summary>
    /// Stateless static wrapper: nothing is cached between calls, so each method activates its own
    /// COM instance and the methods can be called in any order.
    /// </summary>
    class AutoAppWrapper
    {
        #region properties  
        /// <summary>
        /// Gets the current user's id from COM as a string and parses it into a Guid; returns the
        /// default Guid if activation, the call or the parsing fails.
        /// </summary>
        public static Guid GetCurrentUser()
        {

            // Disposing the timer at the end of the using block covers every exit path, including
            // the returns inside both try and catch.
            using (new FunctionTimer())
            {
                try
                {

                    // Guid's string constructor throws FormatException on unparseable text, and
                    // that exception is handled by the same catch as COM errors.
                    return new Guid(((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).GetCurrentUser());

                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return new Guid();
                }
            }


        }


        public static string GetLogonComputerName()
        {
            // Same activate, call and return pattern; an empty string is the failure value for the
            // string getters.
            using (new FunctionTimer())
            {
                try
                {

                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).GetLogonComputerName();
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return "";
                }
            }
        }

        public static string GetLogonLFR()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The COM result is returned unchanged, with no trimming or null check.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).GetLogonLFR();
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return "";
                }
            }
        }

        public static string GetCurrentUserDocPath()
        {


            using (new FunctionTimer())
            {
                try
                {

                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).GetCurrentUserDocPath();
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    return "";
                }
            }
        }

        public static bool IsFileRoomShared()
        {


            using (new FunctionTimer())
            {
                try
                {
                    // A false result here may mean the call failed rather than that the file room
                    // is not shared, as the catch below also returns false.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).IsFileRoomShared();
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    return false;
                }
            }

        }

        public static bool IsLiveEditor(Guid guidBinder, Guid guidWorkpaper)
        {


            using (new FunctionTimer())
            {
                try
                {

                    // ToString("B") gives the braced, hyphenated form in lowercase hex, e.g.
                    // "{0a1b2c3d-0000-0000-0000-000000000000}".
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).IsLiveEditor(guidBinder.ToString("B"), guidWorkpaper.ToString("B"));
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    return false;
                }
            }
        }

        public static bool ReleaseLiveEditor(Guid guidBinder, Guid guidWorkpaper)
        {

            using (new FunctionTimer())
            {
                try
                {
                    // Takes the same binder and workpaper string pair as IsLiveEditor and
                    // SetLiveEditor.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).ReleaseLiveEditor(guidBinder.ToString("B"), guidWorkpaper.ToString("B"));
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    return false;
                }
            }
        }

        public static bool SetLiveEditor(Guid guidBinder, Guid guidWorkpaper)
        {

            using (new FunctionTimer())
            {
                try
                {
                    // Passes the pair in the same order as the query method: binder first, then
                    // workpaper.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).SetLiveEditor(guidBinder.ToString("B"), guidWorkpaper.ToString("B"));
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return false;
                }

            }
        }

        public static bool IsUserAuthorized(Guid guidStaff, Guid guidBinder, int iUserRightCategory, int iUserRight)
        {


            using (new FunctionTimer())
            {
                try
                {


                    // Unlike the other methods, this one upper-cases the braced strings before the
                    // call, e.g. "{0a1b…}" becomes "{0A1B…}". The two int arguments are passed
                    // through as given.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).IsUserAuthorized(guidStaff.ToString("B").ToUpper(), guidBinder.ToString("B").ToUpper(), iUserRightCategory, iUserRight);
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return false;
                }
            }
        }


        public static string GetAppPath()
        {


            using (new FunctionTimer())
            {
                try
                {
                    // The result is held in x and converted with ToString; if COM returns null,
                    // the resulting NullReferenceException is caught and "" is returned.
                    var x = ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).GetAppPath();
                    return x.ToString();
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return "";
                }
            }
        }



        #endregion
        #region Functions

        public static bool OpenWorkPaper(Guid guidBinder, Guid guidWorkpaper)
        {

            using (new FunctionTimer())
            {

                try
                {
                    // The third argument is fixed at 1 for every caller of this wrapper; only the
                    // two Guids vary.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).OpenWorkpaper(guidBinder.ToString("B"), guidWorkpaper.ToString("B"), 1);
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return false;
                }

            }
        }

        public static bool IsBinderFinalized(Guid guidBinder)
        {

            using (new FunctionTimer())
            {
                try
                {
                    // Only the binder Guid is sent; on failure, false means "not finalized" to the
                    // caller.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).IsBinderFinalized(guidBinder.ToString("B"));
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);

                    return false;
                }

            }
        }

        #endregion
        #region Utilities
        public static bool IsWorkpaperCarbon(Guid guidBinder, Guid guidWorkpaper)
        {

            using (new FunctionTimer())
            {
                try
                {
                    // Uses the same binder and workpaper "B" strings as the live-editor calls.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).IsWorkpaperCarbon(guidBinder.ToString("B"), guidWorkpaper.ToString("B"));

                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    return false;
                }
            }

        }

        public static long GetWorkpaperType(Guid guidBinder, Guid guidWorkpaper)
        {

            using (new FunctionTimer())
            {
                try
                {
                     // The COM method maps a workpaper reference to a type code, and the value is
                     // returned as long.
                     return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).WPRefGUIDToWPType(guidBinder.ToString("B"), guidWorkpaper.ToString("B"));

                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    // -1 is the failure value, kept apart from whatever codes the COM call
                    // returns.
                    return -1;
                }
            }

        }


        /// <summary>
        /// This method is used to call Engine's PrintDocuments method to print list of workpapers to PDF
        /// </summary>
        public static short PrintDocumentsToPDF(string sListOfWPsGuids, string sSourcePath, string sDestinationPath, string sBinderGuid, string sListOfDestWpsNames, bool bRefreshFlag, bool bIncludeTickmarkSheets, bool bIncludeCustomSheets)
        {
            // All eight arguments go to COM unchanged; the Guid lists and binder id arrive here
            // already as strings.
            using (new FunctionTimer())
            {
                // Starts at 0 and stays 0 if the call throws, so 0 is what the caller sees on
                // failure.
                short iResult = 0;

                try
                {
                    iResult = ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).PrintDocumentsToPDF(sListOfWPsGuids, sSourcePath, sDestinationPath, sBinderGuid, sListOfDestWpsNames, bRefreshFlag, bIncludeTickmarkSheets, bIncludeCustomSheets);
                }
                catch (Exception E)
                {
                    // After the exception, the paths, binder, refresh flag and Guid list are
                    // traced for diagnosis. The destination names and the two sheet flags are not
                    // logged.
                    GaldalinTrace.WriteException(E);
                    GaldalinTrace.WriteLine("Source Path: " + sSourcePath);
                    GaldalinTrace.WriteLine("Destination path: " + sDestinationPath);
                    GaldalinTrace.WriteLine("Binder Guid: " + sBinderGuid);
                    GaldalinTrace.WriteLine("Refresh Flag: " + bRefreshFlag);
                    GaldalinTrace.WriteLine("List of WPs Guids: " + sListOfWPsGuids);
                }

                // The return sits outside try/catch, so both success and failure paths leave
                // through this single return.
                return iResult;
            }
        }

        /// <summary>
        /// Takes the binder id as a ready-made string and passes it through unformatted.
        /// </summary>
        public static bool CloseBinder(string binderGuid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The only wrapper without a fallback value, so a COM failure reaches the
                    // caller.
                    return ((GaldalinEngagement.AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")))).CloseBinder(binderGuid);
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    GaldalinTrace.WriteLine("Binder Guid: " + binderGuid);
                    // Rethrows with "throw;" after logging the binder id, which keeps the original
                    // stack trace and exception type for the caller.
                    throw;
                }
            }
        }
        #endregion
    }
}
