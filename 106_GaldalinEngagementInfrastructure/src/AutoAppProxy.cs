/*
 * Gives static access to a COM AutoApp object, created when first needed, and forwards calls to
 * it: current user, logon file room, logon computer name and workpaper freezing. The AutoApp
 * property creates the instance only when a window of a given class exists and a process named
 * PFXENGAGEMENT is found in the caller's session. Otherwise it clears the cached state and yields
 * null. The CallAutoApp helpers wrap each call. When the COM server looks stale, they drop the
 * cached instance, recreate it and retry once.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GaldalinEngagement;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.UiUtilities;
using Galdalin.CommonLibrary.Win32Api;
using Galdalin.Engagement.Infrastructure.Guids;
using Process = System.Diagnostics.Process;

namespace Galdalin.Engagement.Infrastructure
{
    public class AutoAppProxy
    {
        private static AutoApp _autoApp;
        /// <summary>
        /// Yields null when creation is skipped, so callers test it before use, as CallAutoApp
        /// does.
        /// </summary>
        private static object AutoApp
        {
            get
            {
                if (_autoApp == null)
                    CreateAutoApp();

                return _autoApp;
            }
        }

        /// <summary>
        /// Holds the engagement process signature from the last creation attempt. It is set before
        /// CreateInstance runs, so it survives a failed creation and blocks retries against that
        /// same process until ReleaseGlobalInstance clears it.
        /// </summary>
        private static ProcessSignature _previousSignature;

        private static void CreateAutoApp()
        {
            try
            {
                if (!DoesFileroomFrameWindowExist())
                {
                    GaldalinTrace.WriteLineWithContext("Fileroom window not found!");
                    ReleaseGlobalInstance();
                    return;
                }

                var autodeskProcess = GetEngagementProcess();
                if (autodeskProcess == null)
                {
                    GaldalinTrace.WriteLineWithContext("SKIPPING CREATION OF AUTO APP AS GetEngagementProcess() returned null!");
                    ReleaseGlobalInstance();
                    return;
                }

                // A match with _previousSignature can only happen when the last attempt left
                // _autoApp null. A live instance skips this method, and ReleaseGlobalInstance
                // clears both fields.
                ProcessSignature signature = new ProcessSignature(autodeskProcess);

                //if the new signature is the same as the last failed return.
                if (_previousSignature != null && signature.Equals(_previousSignature))
                {
                    GaldalinTrace.WriteLineWithContext("SKIPPING CREATION OF AUTO APP AS LAST ATTEMPT FAILED!");
                    return;
                }

                GaldalinTrace.WriteLineWithContext("Old signature - " + (_previousSignature?.ToString() ?? null));
                ReleaseGlobalInstance();
                GaldalinTrace.WriteLineWithContext("New signature - " + (signature?.ToString() ?? null));
                _previousSignature = signature;

                GaldalinTrace.WriteLineWithContext("_autoApp = new AutoApp();");
                // Creates the COM object from its CLSID through a registry-backed type lookup. If
                // this throws, the exception reaches the caller while _previousSignature stays
                // set.
                _autoApp = (AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")));
            }
            catch (Exception)
            {
                throw;
            }
        }

        [DebuggerNonUserCode]
        public static bool DoesFileroomFrameWindowExist()
        {
            try
            {
                // Looks up a top-level window by class name only, and treats any exception from
                // the interop call as not found.
                return User32.FindWindow(@"fensaTia!Client20", null) != IntPtr.Zero;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Process GetEngagementProcess()
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();
                // FirstOrDefault returns the first match in enumeration order. A PFXENGAGEMENT
                // process in another session is skipped even though its name matches.
                Process result = Process.GetProcesses().FirstOrDefault(
                    p =>
                    {
                        if (p.SessionId != currentProcess.SessionId)
                        {
                            //this is not the process we're looking for, driven by SessionId
                            return false;
                        }

                        if (p.ProcessName.ToUpper() == @"PFXENGAGEMENT")
                        {
                            return true;
                        }

                        try
                        {
                            // Falls back to the main module's file name when the process name
                            // differs. Reading MainModule can throw for processes the caller
                            // cannot inspect, and those count as no match.
                            if (Path.GetFileName(new FileInfo(p.MainModule.FileName).FullName).ToUpper() ==
                                @"PFXENGAGEMENT.EXE")
                            {
                                return true; //NOTE: WE'LL RETURN THE FIRST MATCH!
                            }
                        }
                        catch
                        {
                            return false;
                        }

                        return false;
                    });
                GaldalinTrace.WriteLineWithContext(result?.Id.ToString() ?? "(not found)");
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void ReleaseGlobalInstance()
        {
            try
            {
                _autoApp = null;
                _previousSignature = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns defaultValue when no instance exists. A stale-server exception triggers one
        /// release, recreation and retry. Any other exception, or one thrown by the retry, goes to
        /// the outer handler.
        /// </summary>
        private static T CallAutoApp<T>(Func<T> func, T defaultValue, bool traceException = true, bool rethrow = true)
        {
            T result = defaultValue;
            string functionName = Reflector.GetFunctionName();
            try
            {
                try
                {
                    if (AutoApp != null)
                        result = func.Invoke();
                }
                catch (Exception ex)
                {
                    if (IsComServerStale(ex))
                    {
                        GaldalinTrace.WriteException(ex);
                        ReleaseGlobalInstance();
                        if (AutoApp != null)
                            result = func.Invoke();
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // COM exceptions are traced even when traceException is false. With rethrow false,
                // the exception is swallowed and result stays defaultValue.
                if (traceException || ex as COMException != null)
                    GaldalinTrace.WriteException(ex);
                if (rethrow)
                    throw;
            }
            finally
            {
                // Logs the calling function and the result on both the success path and the
                // rethrow path.
                GaldalinTrace.WriteFunctionCall(functionName, $"'{result}'");
            }

            return result;
        }

        private static void CallAutoApp(Action action, bool traceException = true, bool rethrow = true)
        {
            try
            {
                try
                {
                    if (AutoApp != null)
                        action.Invoke();
                }
                catch (Exception ex)
                {
                    if (IsComServerStale(ex))
                    {
                        GaldalinTrace.WriteException(ex);
                        ReleaseGlobalInstance();
                        if (AutoApp != null)
                            action.Invoke();
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                string functionName = Reflector.GetFunctionName();
                if (traceException || ex as COMException != null)
                {
                    GaldalinTrace.WriteLineWithContext(functionName);
                    GaldalinTrace.WriteException(ex);
                }
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Treats a COMException as stale only for the four listed HRESULTs, compared as signed
        /// ints. It treats an InvalidCastException as stale only when its HResult matches the
        /// single listed value.
        /// </summary>
        private static bool IsComServerStale(Exception ex)
        {
            try
            {
                if (ex is COMException)
                {
                    var comEx = ex as COMException;
                    var result = new[]
                                {
                                    -2147417851, // server fault
                                    -2147417848, // server disconnected
                                    -2147023174, // RPC Server unavailable
                                    -2147023179 // interface unknown
                                }.Contains(comEx.ErrorCode);
                    return result;
                }
                
                if (ex is InvalidCastException)
                    return new[] { -2147467262 }.Contains(ex.HResult);

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static StaffGuid GetLogonStaffGuid()
        {
            try
            {
                // With rethrow false, a failed call yields string.Empty, which the explicit cast
                // then converts to StaffGuid.
                return (StaffGuid)CallAutoApp(() => ((AutoApp)AutoApp).GetCurrentUser(), string.Empty, rethrow: false);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static FileRoomGuid GetLogonLocalFileRoomGuid()
        {
            try
            {
                return
                    (FileRoomGuid)CallAutoApp(() => ((AutoApp)AutoApp).GetLogonLFR(), string.Empty, rethrow: false);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static string GetLogonSqlComputerName()
        {
            try
            {
                // Returns string.Empty instead of throwing when the call fails or no instance
                // exists.
                return CallAutoApp(() => ((AutoApp)AutoApp).GetLogonComputerName(), string.Empty, rethrow: false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static bool SetFreezeUnfreezeWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, bool bFreeze)
        {
            try
            {
                // Passes rethrow: true, so a failed freeze reaches the caller as an exception.
                // Both GUIDs are converted to strings through EntityGuid for the COM call.
                CallAutoApp(() => ((AutoApp)AutoApp).FreezeWorkpaper((string)(EntityGuid)binderGuid, (string)(EntityGuid)workpaperGuid, bFreeze), rethrow: true);
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
