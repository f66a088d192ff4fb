/*
 * Lets macro code in Excel call into this assembly by method name. Each public Call method wraps a
 * private _Original helper in ApplicationEntryPoint.Invoke. That helper looks up a public method
 * of the same name on this object by reflection and invokes it with the workbook name, plus an int
 * for the ParamLong variant. The constructor records a reflection target type and runs the
 * assembly startup singleton before any call can arrive. The ExcelApplication setter stores the
 * host Excel object in ExcelInProcGlobals, which the CreateCommandContext overloads and the
 * sheet-activation handler read back when building command contexts.
 */
using System;
using System.Reflection;

using Galdalin.TrialBalance.Infrastructure;

using Appl = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Facade
{
    public partial class ExcelVbaFacade
    {
        /// <summary>
        /// Hands the user id and key to the shared state cache singleton, run through
        /// ApplicationEntryPoint.Invoke so that its exception handling applies.
        /// </summary>
        public void DiscardUserState(string userGuid, string strKey)
        {
            ApplicationEntryPoint.Invoke(() => Galdalin.CommonLibrary.StateCacheMgr.Instance.DiscardUserState(userGuid, strKey), 2);
        }
        
        /// <summary>
        /// Galdalin.Engagement.Excel.DllFacade.CallSub
        /// </summary>
        public void CallSub(string subName)
        {
            // Invoke runs the first delegate, which calls CallSub_Original, so the named sub must
            // be a public parameterless method on this object's runtime type.
            ApplicationEntryPoint.Invoke(new Action(() => CallSub_Original(subName)) ?? new Action(() => VbaFacadeReflection.ConstructFuncUsingReflection<object>(subName, this._reflectionTarget, 
                new object[] { }, (result) => result, null)), 0);
        }

        /// <summary>
        /// Galdalin.Engagement.Excel.DllFacade.CallFunctionAsBoolean
        /// </summary>
        /// <returns></returns>
        public bool CallFunctionAsBoolean(string functionName, string workbookFullName)
        {
            // Calls CallFunctionAsBoolean_Original inside Invoke with the show-error and
            // no-rethrow options, and false is passed to Invoke alongside the delegate.
            return ApplicationEntryPoint.Invoke<bool>(new Func<bool>(() =>
                CallFunctionAsBoolean_Original(functionName, workbookFullName)) ??
                new Func<bool>(() => VbaFacadeReflection.ConstructFuncUsingReflection<bool>(functionName, this._reflectionTarget, 
                    new object[] { workbookFullName }, 
                    (value) => (bool)value /* boolean */, false)),
                false, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.No, ApplicationEntryPoint.UsingContextContainer.Yes, 0);
        }

        public string CallFunctionAsString(string functionName, string workbookFullName)
        {
            // Same shape as the Boolean wrapper, with string.Empty handed to Invoke in place of
            // false.
            return ApplicationEntryPoint.Invoke<string>(new Func<string>(() =>
                CallFunctionAsString_Original(functionName, workbookFullName)) ??
                new Func<string>(() => VbaFacadeReflection.ConstructFuncUsingReflection<string>(functionName, this._reflectionTarget, 
                new object[] { workbookFullName }, 
                (value) => value.ToString() /* string formatted */, string.Empty)),
                string.Empty, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.No, ApplicationEntryPoint.UsingContextContainer.Yes, 0);
        }

        public object CallFunctionAsVariant(string functionName, string workbookFullName)
        {
            // The result stays an untyped object, so whatever the target returns (a number, a
            // string or null) passes through without conversion.
            return ApplicationEntryPoint.Invoke<object>(new Func<object>(() =>
                CallFunctionAsVariant_Original(functionName, workbookFullName)) ??
                new Func<object>(() => VbaFacadeReflection.ConstructFuncUsingReflection<object>(functionName, this._reflectionTarget, 
                    new object[] { workbookFullName }, 
                    (value) => value, null)),
                string.Empty, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.No, ApplicationEntryPoint.UsingContextContainer.Yes, 2);
        }

        public object CallFunctionAsVariantParamLong(string functionName, string workbookFullName, int nArg)
        {
            // Like CallFunctionAsVariant, but nArg is forwarded as a second argument, so the
            // target must accept a string and then an int.
            return ApplicationEntryPoint.Invoke<object>(new Func<object>(() => CallFunctionAsVariantParamLong_Original(functionName, workbookFullName, nArg)) ??
                new Func<object>(() => VbaFacadeReflection.ConstructFuncUsingReflection<object>(functionName, this._reflectionTarget, 
                    new object[] { workbookFullName, nArg }, 
                    (value) => value, null)),
                string.Empty, ConfigurableExceptionHandler.Show.Yes, ConfigurableExceptionHandler.Rethrow.No, ApplicationEntryPoint.UsingContextContainer.Yes, 0);
        }

        #region Original methods called by facade class

        /// <summary>
        /// Galdalin.Engagement.Excel.DllFacade.CallSub
        /// </summary>        
        private void CallSub_Original(string strSubName)
        {
            // GetMethod finds only public methods and throws AmbiguousMatchException if the name
            // is overloaded, so each target needs a single public definition.
            var mi = this.GetType().GetMethod(strSubName);
            if (mi != null)
            {
                // Note, no type checking or count checking on argument count...
                object[] parameterArray = { };
                // An empty argument array binds only to a parameterless method, and otherwise
                // InvokeMember throws MissingMethodException.
                this.GetType().InvokeMember(strSubName, BindingFlags.InvokeMethod, null, this, parameterArray);
            }
            else
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(1u, "**** Method not found through reflection: " + strSubName);
        }

        /// <summary>
        /// Galdalin.Engagement.Excel.DllFacade.CallFunctionAsBoolean
        /// </summary>        
        private bool CallFunctionAsBoolean_Original(string strFuncName, string workbookFullName)
        {
            bool result = default;
            var mi = this.GetType().GetMethod(strFuncName);
            if (mi != null)
            {
                object[] parameterArray = { workbookFullName };
                // This is an unboxing cast. If the target is void or returns null, InvokeMember
                // yields null and the cast throws NullReferenceException. A non-bool result throws
                // InvalidCastException instead.
                result = (bool)this.GetType().InvokeMember(strFuncName, BindingFlags.InvokeMethod, null, this, parameterArray);
            }
            else
            {
                // A missing name is traced and reported as false, so callers cannot tell it apart
                // from a real false result.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(1u, "**** Method not found through reflection: " + strFuncName);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Galdalin.Engagement.Excel.DllFacade.CallFunctionAsString
        /// </summary>        
        private string CallFunctionAsString_Original(string strFuncName, string workbookFullName)
        {
            string result;

            var mi = this.GetType().GetMethod(strFuncName);
            if (mi != null)
            {
                object[] parameterArray = { workbookFullName };
                // The as-cast turns any non-string result into null. For example, a target
                // returning the int 5 gives null, not "5". Only the not-found path yields
                // string.Empty.
                result = this.GetType().InvokeMember(strFuncName, BindingFlags.InvokeMethod, null, this, parameterArray) as string;
            }
            else
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(1u, "**** Method not found through reflection: " + strFuncName);
                return string.Empty;
            }

            return result;
        }

        private object CallFunctionAsVariant_Original(string strFuncName, string workbookFullName)
        {
            object result;

            var mi = this.GetType().GetMethod(strFuncName);
            if (mi != null)
            {
                object[] parameterArray = { workbookFullName };
                // Returns the target's value as it is, including null from a void method.
                result = this.GetType().InvokeMember(strFuncName, BindingFlags.InvokeMethod, null, this, parameterArray);
            }
            else
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(1u, "**** Method not found through reflection: " + strFuncName);
                return null;
            }

            return result;
        }

        private object CallFunctionAsVariantParamLong_Original(string strFuncName, string workbookFullName, int nArg)
        {
            object result;

            var mi = this.GetType().GetMethod(strFuncName);
            if (mi != null)
            {
                // The int is boxed into the array after the workbook name, so binding needs a
                // target whose second parameter accepts an int.
                object[] parameterArray = { workbookFullName, nArg };
                result = this.GetType().InvokeMember(strFuncName, BindingFlags.InvokeMethod, null, this, parameterArray);
            }
            else
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(1u, "**** Method not found through reflection: " + strFuncName);
                return null;
            }

            return result;
        }

        #endregion


        public ExcelVbaFacade()
        {
            // Records the reflection target type, not an instance.
            this._reflectionTarget = (typeof(ExcelVbaFacadeReflectionTargets));

            // The startup singleton must implement CommonLibrary.IStartup2. Otherwise the cast
            // throws InvalidCastException, which, like any failure in Start, escapes the
            // constructor.
            try // Triggers UI ILMerge registration of the Infrastructure!
            {
                ((CommonLibrary.IStartup2)Config.FacadeAssemblyStartup.Instance).Start();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GET|SET the Excel.Application object
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application ExcelApplication
        {
            get
            {
                try
                {
                    // Read straight from the global holder on every access, and nothing is cached
                    // in this instance.
                    return Galdalin.TrialBalance.BL.Office.ExcelInProcGlobals.ExcelApp;                    
                }
                catch (Exception ex)
                {
                    // A failure shows an error naming this accessor and returns null rather than
                    // throwing into the caller.
                    CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), ex);
                    return null;
                }
            }
            set
            {
                try
                {
                    // The application is stored first, so the optional pause below runs with it
                    // already set. A failure in either step is shown, not thrown.
                    BL.Office.ExcelInProcGlobals.ExcelApp = value;
                    // Runs on every assignment, not only the first.
                    PauseOnStartup();
                }
                catch (Exception ex)
                {
                    CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), ex);
                }
            }
        }
        /// <summary>
        /// GET whether the Excel.Application object is set
        /// </summary>
        public bool IsExcelApplicationSet
        {
            get
            {
                // Traces the unset case for diagnosis. The flag is then read a second time for the
                // return value.
                if (BL.Office.ExcelInProcGlobals.HasApplication == false)
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLineWithContext("*** ExcelInProcGlobals.HasApplication is false!", 0);
                return BL.Office.ExcelInProcGlobals.HasApplication;
            }
        }

        /// <summary>
        /// When called with a command id only, C# overload resolution picks this instance overload
        /// over the static one, because it needs no default arguments filled in. The context gets
        /// no explicit workbook or sheet.
        /// </summary>
        private BL.Office.ICommandContextExcel CreateCommandContext(BL.Enums.CommandId commandId = BL.Enums.CommandId.None)
        {
            return BL.Office.CommandContextExcel.CreateInstance(
                BL.Office.ExcelInProcGlobals.ExcelApp, TrialBalance.BL.Enums.CommandOrigin.Mschart, commandId);
        }

        /// <summary>
        /// Lets callers pin the context to a given workbook and sheet. When they are omitted, nulls
        /// are passed through.
        /// </summary>
        private static BL.Office.ICommandContextExcel CreateCommandContext(BL.Enums.CommandId commandId, Microsoft.Office.Interop.Excel._Workbook workbook = null, Microsoft.Office.Interop.Excel._Worksheet sheet = null)
        {
            return BL.Office.CommandContextExcel.CreateInstance(
                BL.Office.ExcelInProcGlobals.ExcelApp, workbook, sheet, TrialBalance.BL.Enums.CommandOrigin.Mschart, commandId);
        }

        static BL.ICommandContext CreateCommandContext(BL.Enums.CommandId commandId, string workpaperPath)
        {
            // Builds a legacy COM context from a workpaper path instead of live Excel objects,
            // fixed to the in-process Excel host and the TBFormWB location.
            return Galdalin.TrialBalance.BL.CommandContextLegacyCom.CreateInstance(
                BL.Enums.HostProcessType.ExcelInProc, TrialBalance.BL.Enums.CommandOrigin.Mschart, commandId, 
                workpaperPath, Infrastructure.TBLocation.TBFormWB);
        }

        /// <summary>
        /// On startup, optionally pause so a debugger can be attached
        /// </summary>
        static void PauseOnStartup()
        {
            try
            {
                // Stop execution for debugging alternatives
                if (Engagement.Common.WmRegistryLocalMachine.PauseExcelOnStartup)
                {
                    // Reached only when the PauseExcelOnStartup setting is true. Otherwise the
                    // method returns without any effect.
                    CommonLibrary.AppMessageBox.ShowInfo(
                        "Pausing during Excel startup." + "\r\n" + "\r\n" +
                        "Consider attaching debugger to Excel instance at this time.", "");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void appevent_SheetActivate(object sheet)
        {
            // The sheet is cast inside the lambda, so an object that is not a worksheet fails
            // within Invoke, where its handling applies, rather than before the call.
            ApplicationEntryPoint.Invoke(() => TrialBalance.Commands.Office.ExcelApplicationEvents.SheetActivate(
                        CreateCommandContext(BL.Enums.CommandId.ExcelApplication_SheetActivate), (Microsoft.Office.Interop.Excel._Worksheet)sheet), 
                        ConfigurableExceptionHandler.Show.No, 2);  // No prompt on exception
        }
    }
}
